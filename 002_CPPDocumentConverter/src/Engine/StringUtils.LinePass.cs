// The string functions under the names that the line pass (LineConverter) calls.
using System;

internal static partial class StringUtils
{
    /// <summary>
    /// The indentation of the line being converted.
    /// </summary>
    public static string CurrentIndent = "";

    public static int Find(string text, char find, int start) => start > text.Length ? -1 : text.IndexOf(find, start);

    public static bool IsIdentifierStart(char c) => char.IsLetter(c) || c == '_';

    /// <summary>
    /// The quote that closes the string literal opening at start; -1 if none.
    /// </summary>
    public static int FindClosingQuote(string text, int start)
    {
        for (int i = start + 1; i < text.Length; i++)
        {
            if (text[i] == '\\') i++;
            else if (text[i] == text[start]) return i;
        }
        return -1;
    }

    /// <summary>
    /// A finished line: no white space at its end, its indentation in tabs when the options say so.
    /// </summary>
    public static string FinalizeLine(string line) => StringMethods.ConvertLeadingIndentToTabs(line.TrimEnd());
}
