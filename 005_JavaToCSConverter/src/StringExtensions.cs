/*
 * Extension helpers for the converter's string handling. Position-based replacements return the
 * input unchanged when the range runs past the end, and the first- and last-character tests are
 * false on an empty string. Wrappers fix ordinal or ordinal-ignore-case comparison, and
 * IndexOfFirst finds the earliest match among several candidates. Most of the helpers carry
 * DebuggerStepThrough, so the debugger steps over them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

public static partial class StringExtensions
{
    [DebuggerStepThrough]
    public static string RemoveSpaces(this string text)
    {
        // Trims surrounding whitespace, then removes every space left inside, so "  a b c " gives
        // "abc"; other inner whitespace such as tabs stays.
        return text.Trim().Replace(" ", "");
    }

    public static string ReplaceAt(this string text, int index, int length, string replacement)
    {
        // A range reaching past the end returns the text unchanged; otherwise the span is
        // replaced, so "abcdef" with index 1, length 2 and "XY" gives "aXYdef".
        if (index + length > text.Length)
            return text;
        return text.Remove(index, length).Insert(index, replacement);
    }

    public static string ReplaceAt(this string text, int index, int length, char replacement)
    {
        if (index + length > text.Length)
            return text;
        return text.Remove(index, length).Insert(index, replacement.ToString());
    }

    public static string ReplaceCharAt(this string text, int index, char replacement)
    {
        if (index >= text.Length)
            return text;
        return text.Remove(index, 1).Insert(index, replacement.ToString());
    }

    public static string ReplaceCharAt(this string text, int index, string replacement)
    {
        // An index at or past the end returns the text unchanged, and the replacement may be
        // longer than one character, so "a.b" at 1 with "::" gives "a::b".
        if (index >= text.Length)
            return text;
        return text.Remove(index, 1).Insert(index, replacement);
    }

    [DebuggerStepThrough]
    public static bool StartsWithChar(this string text, char value)
    {
        return text.Length > 0 && text[0] == value;
    }

    [DebuggerStepThrough]
    public static bool EndsWithChar(this string text, char value)
    {
        return text.Length > 0 && text[text.Length - 1] == value;
    }

    [DebuggerStepThrough]
    public static bool StartsWithOrdinal(this string text, string value)
    {
        return text.StartsWith(value, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static bool StartsWithIgnoreCase(this string text, string value)
    {
        return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    public static bool EndsWithOrdinal(this string text, string value)
    {
        return text.EndsWith(value, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static bool EndsWithIgnoreCase(this string text, string value)
    {
        return text.EndsWith(value, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    public static int IndexOfIgnoreCase(this string text, string value)
    {
        return text.IndexOf(value, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    public static int IndexOfIgnoreCase(this string text, string value, int startIndex)
    {
        return text.IndexOf(value, startIndex, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    public static int IndexOfOrdinal(this string text, string value)
    {
        return text.IndexOf(value, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static int IndexOfOrdinal(this string text, string value, int startIndex)
    {
        return text.IndexOf(value, startIndex, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static int IndexOfOrdinal(this string text, string value, int startIndex, int count)
    {
        return text.IndexOf(value, startIndex, count, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static int IndexOfFirst(this string text, int startIndex, List<string> values)
    {
        string found;
        return IndexOfFirst(text, startIndex, values, out found);
    }

    [DebuggerStepThrough]
    public static int IndexOfFirst(this string text, int startIndex, List<string> values, out string found)
    {
        found = "";
        int firstIndex = -1;
        foreach (string value in values)
        {
            // This lookup calls string.IndexOf without a StringComparison, unlike the Ordinal
            // helpers above.
            int index = text.IndexOf(value, startIndex);
            if (index > -1)
            {
                // A match at 0 cannot be beaten, so the method returns at once; this can happen
                // only when startIndex is 0.
                if (index == 0)
                {
                    found = value;
                    return index;
                }
                // Only a strictly smaller index replaces the current best, so ties keep the value
                // listed first. For example, "a+b-c" with ["-", "+"] finds "-" at 3, then "+" at
                // 1, and returns 1 with found "+". With no match, found stays "" and the result is
                // -1.
                if (firstIndex == -1 || index < firstIndex)
                {
                    firstIndex = index;
                    found = value;
                }
            }
        }
        return firstIndex;
    }

    [DebuggerStepThrough]
    public static int LastIndexOfOrdinal(this string text, string value)
    {
        return text.LastIndexOf(value, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    public static int LastIndexOfOrdinal(this string text, string value, int startIndex)
    {
        return text.LastIndexOf(value, startIndex, StringComparison.Ordinal);
    }
}
