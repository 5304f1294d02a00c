using System;
using System.Collections.Generic;

/// <summary>
/// The string functions under the names that the preprocessor pass calls.
/// </summary>
internal static partial class StringUtils
{
    /// <summary>
    /// True when find stands at start, after any white space when sentenceCase (skip white space) is set; permitEqualSign is the match-case flag.
    /// </summary>
    public static bool RegionMatches(string text, int start, string find, bool sentenceCase, bool permitEqualSign, bool ignoreCase) =>
        MatchesAt(text, start, find, sentenceCase, permitEqualSign, ignoreCase);

    public static bool RegionMatches(string text, int start, char find, bool skipWhiteSpace) =>
        RegionMatches(text, start, find.ToString(), skipWhiteSpace, true, true);

    /// <summary>
    /// The white space that the line starts with.
    /// </summary>
    public static string GetIndent(string line) => line.Substring(0, line.Length - line.TrimStart().Length);

    public static string[] SplitLines(string text) => text.Replace("\r\n", "\n").Split('\n');

    /// <summary>
    /// Steps a scanner over string and character literals: true when text[i] opens, stands in or
    /// closes one (an escaped character in it is stepped over too), so the scanner goes on to the
    /// next character; quote holds the open literal's quote, '\0' outside.
    /// </summary>
    public static bool InLiteral(string text, ref int i, ref char quote)
    {
        char c = text[i];
        if (quote != '\0')
        {
            if (c == '\\')
                i++;
            else if (c == quote)
                quote = '\0';
            return true;
        }
        if (c == '"' || c == '\'')
        {
            quote = c;
            return true;
        }
        return false;
    }

    public static bool SameText(string first, string second) => string.Equals(first, second, StringComparison.OrdinalIgnoreCase);

    public static string ReplaceWholeWords(string text, string find, string replacement, bool matchCase, bool wholeWord) =>
        Replace(text, find, replacement, matchCase, wholeWord, true);

    /// <summary>
    /// The first whole-word occurrence at or after start: a word character at either end of find
    /// must not touch another one.
    /// </summary>
    public static int IndexOfWholeWord(string text, string find, int start, bool sentenceCase)
    {
        if (start > text.Length)
        {
            return -1;
        }
        for (int index = text.IndexOf(find, start, sentenceCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase); index > -1;
            index = index + 1 > text.Length - find.Length ? -1 : text.IndexOf(find, index + 1, sentenceCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
        {
            if ((index == 0 || !IsWordChar(find[0]) || !IsWordChar(text[index - 1])) && (index + find.Length == text.Length || !IsWordChar(find[find.Length - 1]) || !IsWordChar(text[index + find.Length])))
            {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// The last occurrence before start; a start of -1 searches the whole text.
    /// </summary>
    public static int LastIndexOfString(string text, string find, int start, bool matchCase)
    {
        if (start == -1)
        {
            start = text.Length - 1;
        }
        return start < 0 ? -1 : text.LastIndexOf(find, start, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A directive line with its trailing white space and line continuation removed.
    /// </summary>
    public static void _g3057(ref string line) => line = line.TrimEnd().TrimEnd('\\').TrimEnd();

    /// <summary>
    /// The first character at or after start that is not white space, or '\0'.
    /// </summary>
    public static char NextNonSpaceChar(string text, int start)
    {
        for (int i = start; i < text.Length; i++)
        {
            if (!char.IsWhiteSpace(text[i]))
            {
                return text[i];
            }
        }
        return '\0';
    }

    public static bool StartsWithString(string text, string start) => text.StartsWith(start, StringComparison.Ordinal);

    /// <summary>
    /// True when the line ends with the marker text.
    /// </summary>
    public static bool TrimmedEndsWith(string line, string marker) => line.TrimEnd().EndsWith(marker, StringComparison.Ordinal);

    public static int IndexOfString(string text, string find) => text.IndexOf(find, StringComparison.Ordinal);

    /// <summary>
    /// The identifier that starts at start, or "".
    /// </summary>
    public static string IdentifierAt(string text, int start)
    {
        int end = start;
        while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
        {
            end++;
        }
        return text.Substring(start, end - start);
    }
}

internal static partial class StringUtils
{
    public static int LastIndexOf(string text, string find, int startIndex) => text.LastIndexOf(find, startIndex, StringComparison.Ordinal);

    public static bool Contains(string text, char find) => text.IndexOf(find) > -1;

    /// <summary>
    /// The text without white space.
    /// </summary>
    public static string Clean(string text) => new string(Array.FindAll(text.ToCharArray(), c => !char.IsWhiteSpace(c)));

    public static bool StartsWithChar(string text, char start) => text.Length > 0 && text[0] == start;
}

internal static partial class StringUtils
{
    public static int IndexOfIgnoreCase(string text, string find) => text.IndexOf(find, StringComparison.OrdinalIgnoreCase);
}

internal static partial class StringUtils
{
    public static int ToInt(string text) => int.Parse(text.Trim());

    public static bool EndsWithOrdinal(string text, string end) => EndsWith(text, end);
}

/// <summary>
/// Names and member expressions compared without regard to case.
/// </summary>
internal static partial class ExpressionUtil
{
    public static int GetHashCodeIgnoreCase(string name) => StringComparer.OrdinalIgnoreCase.GetHashCode(name);
}
