using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The string functions under the names that the declaration, line and type passes call.
/// </summary>
internal static partial class StringUtils
{
    public static string ReplaceAt(string text, int start, int length, string replacement) =>
        text.Remove(start, length).Insert(start, replacement);

    public static bool TrimmedStartsWith(string text, char start) => StartsWithChar(text.TrimStart(), start);

    public static bool TrimmedEndsWith(string text, char end)
    {
        text = text.TrimEnd();
        return text.Length > 0 && text[text.Length - 1] == end;
    }

    public static int IndexOfString(string text, string find, int start) => text.IndexOf(find, start, StringComparison.Ordinal);

    /// <summary>
    /// True when find ends at position end (-1: the end of text), after any white space when sentenceCase is set.
    /// </summary>
    public static bool MatchesEndingAt(string text, int end, string find, bool sentenceCase, bool permitEqualSign, bool ignoreCase)
    {
        if (end == -1 || end >= text.Length)
        {
            end = text.Length - 1;
        }
        while (sentenceCase && end >= 0 && char.IsWhiteSpace(text[end]))
        {
            end--;
        }
        return MatchesAt(text, end + 1 - find.Length, find, false, permitEqualSign, ignoreCase);
    }

    /// <summary>
    /// A string literal: quoted, with an optional L or @ prefix.
    /// </summary>
    public static bool IsStringLiteral(string text)
    {
        text = text.Trim().TrimStart('L', '@');
        return text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"';
    }

    /// <summary>
    /// Splits at each separator that is outside brackets, template angles and literals.
    /// </summary>
    public static string[] SplitAtTopLevel(string text, char separator, bool trim)
    {
        var parts = new List<string>();
        int depth = 0, start = 0;
        char quote = '\0';
        for (int i = 0; i < text.Length; i++)
        {
            if (InLiteral(text, ref i, ref quote))
            {
                continue;
            }
            char c = text[i];
            if (c == '(' || c == '[' || c == '{' || (c == '<' && separator == ','))
            {
                depth++;
            }
            else if ((c == ')' || c == ']' || c == '}' || (c == '>' && separator == ',')) && depth > 0)
            {
                depth--;
            }
            else if (c == separator && depth == 0)
            {
                parts.Add(text.Substring(start, i - start));
                start = i + 1;
            }
        }
        parts.Add(text.Substring(start));
        return trim ? parts.ConvertAll(part => part.Trim()).ToArray() : parts.ToArray();
    }

    /// <summary>
    /// The first occurrence at or after start; sentenceCase (as callers name it) ignores case, as a
    /// loose match does.
    /// </summary>
    public static int Find(string text, string find, int start, bool sentenceCase, bool ordinal = true) =>
        start > text.Length ? -1 : text.IndexOf(find, start, sentenceCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

    /// <summary>
    /// The last whole-word occurrence at or before start (-1: the whole text).
    /// </summary>
    public static int LastIndexOfWord(string text, string find, int start, bool matchCase)
    {
        for (int index = LastIndexOfString(text, find, start, matchCase); index > -1; index = index == 0 ? -1 : LastIndexOfString(text, find, index - 1, matchCase))
        {
            if ((index == 0 || !IsWordChar(text[index - 1])) && (index + find.Length == text.Length || !IsWordChar(text[index + find.Length])))
            {
                return index;
            }
        }
        return -1;
    }

    public static char SafeCharAt(string text, int index) => index >= 0 && index < text.Length ? text[index] : '\0';

    /// <summary>
    /// The line moved from one indentation to another: the part of its indentation beyond
    /// oldIndent is kept.
    /// </summary>
    public static string ReplaceLeadingWhitespace(string line, string oldIndent, string newIndent) =>
        newIndent + (line.StartsWith(oldIndent, StringComparison.Ordinal) ? line.Substring(oldIndent.Length) : line.TrimStart());

    /// <summary>
    /// The identifier that ends at end (-1: the end of text), after any white space.
    /// </summary>
    public static string IdentifierEndingAt(string text, int end)
    {
        if (end == -1 || end >= text.Length)
        {
            end = text.Length - 1;
        }
        while (end >= 0 && char.IsWhiteSpace(text[end]))
        {
            end--;
        }
        int start = end;
        while (start >= 0 && IsWordChar(text[start]))
        {
            start--;
        }
        return text.Substring(start + 1, end - start);
    }

    /// <summary>
    /// The identifier that starts at start, after any white space.
    /// </summary>
    public static string NextIdentifier(string text, int start = 0)
    {
        while (start < text.Length && char.IsWhiteSpace(text[start]))
        {
            start++;
        }
        return IdentifierAt(text, start);
    }
}

internal static partial class LineComments
{
    public const string CommentStartString = CPlusPlusToCSharpConverter.CommentSymbols.DoubleSlash;

    public const string CommentPrefix = CPlusPlusToCSharpConverter.CommentSymbols.DoubleSlash;
}

internal static partial class NoteCollector
{
    /// <summary>
    /// True when the line is a conversion note that WriteNote wrote.
    /// </summary>
    public static bool IsConversionNoteLine(string line)
    {
        foreach (NoteCategory category in Enum.GetValues(typeof(NoteCategory)))
        {
            if (line.TrimStart().StartsWith(LineComments.CommentDesignator + " " + Options.Instance.MessageTag(category), StringComparison.Ordinal))
            {
                return true;
            }
        }
        return false;
    }
}

internal static partial class StringUtils
{
    /// <summary>
    /// The text repeated count times.
    /// </summary>
    public static string Repeat(int count, string text) => count <= 0 ? "" : new StringBuilder().Insert(0, text, count).ToString();

    /// <summary>
    /// The characters of text that are among keep, in order.
    /// </summary>
    public static string KeepOnlyChars(string text, string keep) => new string(Array.FindAll(text.ToCharArray(), c => keep.IndexOf(c) > -1));

    /// <summary>
    /// A character literal ('x', L'x').
    /// </summary>
    public static bool IsCharLiteral(string text) => System.Text.RegularExpressions.Regex.IsMatch(text.Trim(), @"^[LuU]?'(\\.[^']*|[^'\\])'$");

    /// <summary>
    /// A VB character literal ("x"c).
    /// </summary>
    public static bool IsVBCharLiteral(string text) => System.Text.RegularExpressions.Regex.IsMatch(text.Trim(), @"^""([^""]|"""")""[cC]$");

    /// <summary>
    /// A boolean literal.
    /// </summary>
    public static bool IsBooleanLiteral(string text) => text.Trim() == "true" || text.Trim() == "false" || text.Trim() == "True" || text.Trim() == "False";

    /// <summary>
    /// A valid identifier.
    /// </summary>
    public static bool IsIdentifier(string text) => text.Length > 0 && (char.IsLetter(text[0]) || text[0] == '_') && IdentifierAt(text, 0) == text;
}

internal static partial class StringUtils
{
    public static bool IsIdentifierChar(char c) => IsWordChar(c);

    /// <summary>
    /// A word starts at position.
    /// </summary>
    public static bool _g2397(string text, int position) => position == 0 || !IsWordChar(text[position - 1]);
}
