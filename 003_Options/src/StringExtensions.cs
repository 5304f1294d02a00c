using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

/*
This class contains extension methods for working with strings.
*/
public static class StringExtensions
{
    /// <summary>
    /// Removes every space character, including inner ones, not just leading and trailing ones;
    /// tabs inside the string are kept.
    /// </summary>
    [DebuggerStepThrough]
    public static string TrimAndRemoveSpaces(this string text)
    {
        // Trim and remove all spaces.
        return text.Trim().Replace(" ", "");
    }

    /// <summary>
    /// The length check makes this return false on an empty string instead of throwing; a null
    /// string still throws.
    /// </summary>
    [DebuggerStepThrough]
    public static bool StartsWithChar(this string text, char value)
    {
        // Returns true if the string starts with the character.
        return text.Length > 0 && text[0] == value;
    }

    [DebuggerStepThrough]
    public static bool EndsWithChar(this string text, char value)
    {
        // Returns true if the string ends with the character.
        return text.Length > 0 && text[text.Length - 1] == value;
    }

    /// <summary>
    /// Ordinal comparison avoids culture-specific matching, which the parameterless
    /// StartsWith(string) would apply.
    /// </summary>
    [DebuggerStepThrough]
    public static bool StartsWithOrdinal(this string text, string value)
    {
        // Returns true if the string starts with the string.
        return text.StartsWith(value, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static bool StartsWithIgnoreCase(this string text, string value)
    {
        // Returns true if the string starts with the string, regardless of case.
        return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    public static bool EndsWithOrdinal(this string text, string value)
    {
        // Returns true if the string ends with the string.
        return text.EndsWith(value, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static bool EndsWithIgnoreCase(this string text, string value)
    {
        // Returns true if the string ends with the string, regardless of case.
        return text.EndsWith(value, StringComparison.OrdinalIgnoreCase);
    }

    // Returns the index of the string, regardless of case.
    [DebuggerStepThrough]
    public static int IndexOfIgnoreCase(this string text, string value)
    {
        return text.IndexOf(value, StringComparison.OrdinalIgnoreCase);
    }

    // Returns the index of the string starting from startIndex, regardless of case.
    [DebuggerStepThrough]
    public static int IndexOfIgnoreCase(this string text, string value, int startIndex)
    {
        return text.IndexOf(value, startIndex, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    public static int IndexOfOrdinal(this string text, string value)
    {
        // Purpose: Return the index of the string.
        return text.IndexOf(value, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static int IndexOfOrdinal(this string text, string value, int startIndex)
    {
        // Purpose: Return the index of the string starting from startIndex.
        return text.IndexOf(value, startIndex, StringComparison.Ordinal);
    }

    /// <summary>
    /// count is the length of the searched window, not an end index; startIndex + count must not go
    /// past the string length or IndexOf throws.
    /// </summary>
    [DebuggerStepThrough]
    public static int IndexOfOrdinal(this string text, string value, int startIndex, int count)
    {
        // Purpose: Return the index of the string starting from startIndex and ending at startIndex + count.
        return text.IndexOf(value, startIndex, count, StringComparison.Ordinal);
    }

    // Finds the first instance of any string from a list and returns its index.
    [DebuggerStepThrough]
    public static int IndexOfFirst(this string text, int startIndex, List<string> values)
    {
        string foundValue;
        return text.IndexOfFirst(startIndex, values, out foundValue);
    }

    // Finds the first instance of any string from a list and returns its index.
    [DebuggerStepThrough]
    public static int IndexOfFirst(this string text, int startIndex, List<string> values, out string foundValue)
    {
        foundValue = "";
        int firstIndex = -1;
        foreach (string value in values)
        {
            // This overload uses the current culture, not ordinal comparison like the helpers
            // above, so results can differ for some characters.
            int index = text.IndexOf(value, startIndex);
            if (index > -1)
            {
                // A match at index 0 cannot be beaten, so the search stops early; other matches
                // keep the smallest index, and ties go to the value listed first.
                if (index == 0)
                {
                    foundValue = value;
                    return index;
                }
                else if (firstIndex == -1 || index < firstIndex)
                {
                    firstIndex = index;
                    foundValue = value;
                }
            }
        }

        return firstIndex;
    }

    [DebuggerStepThrough]
    public static int LastIndexOfOrdinal(this string text, string value)
    {
        // Returns the index in the string of the last instance of the seek term.
        return text.LastIndexOf(value, StringComparison.Ordinal);
    }

    /// <summary>
    /// startIndex is where the backward search begins, so only matches that end at or before it are
    /// found.
    /// </summary>
    [DebuggerStepThrough]
    public static int LastIndexOfOrdinal(this string text, string value, int startIndex)
    {
        // Returns the index in the string of the last instance of the seek term.
        return text.LastIndexOf(value, startIndex, StringComparison.Ordinal);
    }
}
