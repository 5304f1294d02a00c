/*
 * Splits code lines into code and trailing comment, builds comment lines with the source or target
 * marker, and blanks or comments out line ranges in a list of lines. The finder methods scan each
 * occurrence of the active marker and return the first one not inside a string or literal, and the
 * split methods cut the line at that position. CommentMarker starts equal to SourceCommentMarker
 * but is public and writable, so every search here follows whatever value it holds at call time.
 */
using System;
using System.Collections.Generic;

public static partial class CommentHelper
{
    public static string CommentMarker;
    public static readonly string SourceCommentMarker;
    public static readonly string TargetCommentMarker;
    /// <summary>
    /// Both markers are fixed here before first use, and CommentMarker copies the source marker so
    /// searches default to source syntax.
    /// </summary>
    static CommentHelper()
    {
        SourceCommentMarker = "//";
        TargetCommentMarker = "//";
        CommentMarker = SourceCommentMarker;
    }
    internal static int FindCommentStart(string line)
    {
        // Starting at -1 makes the first search begin at index 0; once no unquoted marker remains,
        // IndexOf yields -1, the loop exits and -1 is the result.
        int num = -1;
        while ((num = StringHelper.IndexOf(line, CommentMarker, num + 1)) > -1)
        {
            if (!TextSearch.IsInsideString(line, num))
                return num;
        }
        return num;
    }
    internal static int FindSourceCommentStart(string line)
    {
        int num = -1;
        while ((num = StringHelper.IndexOf(line, CommentMarker, num + 1)) > -1)
        {
            if (!TextSearch.IsInsideLiteral(line, num))
            {
                // For the single-quote marker on Visual Basic source, a quote inside angle
                // brackets is kept only when the quotes up to and including the next '>' are odd
                // in number; an even count returns -1. If no '>' is found, the substring is empty,
                // the count is 0 and -1 is returned.
                if (App.SourceIsVisualBasic && CommentMarker == "'" && BracketHelper.IsInsideBrackets(line, num, BracketKind.Angle))
                {
                    int num2 = TextSearch.IndexOfCode(line, '>', num);
                    if (TextSearch.CountOccurrences(line.Substring(0, num2 + 1), "'") % 2 == 0)
                        return -1;
                    return num;
                }
                else
                    return num;
            }
        }
        return num;
    }
    public static void SplitComment(ref string line, out string comment)
    {
        comment = "";
        if (StringHelper.IndexOf(line, CommentMarker) == -1)
            return;
    
        // A line that begins with the marker is left whole, so full-line comments are not split.
        if (TextSearch.StartsWithAt(line, 0, CommentMarker, true, true, true))
            return;
    
        int num = FindCommentStart(line);
        if (num > -1)
        {
            // The comment drops the marker and trailing whitespace, and the code keeps its text
            // with trailing spaces trimmed; e.g. "x = 1; // hi" gives line "x = 1;" and comment "
            // hi".
            comment = line.Substring(num + CommentMarker.Length).TrimEnd(Array.Empty<char>());
            line = line.Substring(0, num).TrimEnd(' ');
        }
    }
    public static void SplitSourceComment(ref string line, out string comment)
    {
        comment = "";
        if (App.SourceIsVisualBasic && CommentMarker == "'")
        {
            int num = -1;
            while ((num = TextSearch.IndexOfWord(line, " REM ", num + 1, true)) > -1)
            {
                if (!TextSearch.IsInsideLiteral(line, num))
                {
                    // The REM form is checked first and returns at once, so the marker search
                    // below is skipped; this comment text is not trimmed.
                    comment = line.Substring(num + " REM ".Length);
                    line = line.Substring(0, num).TrimEnd(' ');
                    return;
                }
            }
        }
        if (StringHelper.IndexOf(line, CommentMarker) == -1)
            return;
    
        if (TextSearch.StartsWithAt(line, 0, CommentMarker, true, true, true))
            return;
    
        int num2 = FindSourceCommentStart(line);
        if (num2 > -1)
        {
            comment = line.Substring(num2 + CommentMarker.Length).TrimEnd(Array.Empty<char>());
            line = line.Substring(0, num2).TrimEnd(' ');
        }
    }
    internal static void IgnorePrecedingComments(List<string> lines, int index)
    {
        // Walks upward from the line above index and overwrites each consecutive comment line with
        // "ignore", stopping at the first line that is not a target comment.
        for (int i = index - 1; i > -1; i--)
        {
            if (!TextSearch.StartsWithAt(lines[i], 0, TargetCommentMarker, true, true, true))
                break;
            lines[i] = "ignore";
        }
    }
    public static string ToTargetComment(string text)
    {
        return TargetCommentMarker + TextSearch.FormatCommentText(text);
    }
    public static string ToSourceComment(string text)
    {
        return SourceCommentMarker + TextSearch.FormatCommentText(text);
    }
    public static void CommentOutDirectiveBlock(List<string> lines, int index)
    {
        // Depth starts at 1 for the directive at index. A nested #if raises it and #endif lowers
        // it, and the loop stops at the #endif that brings it to 0 or at an #elif/#else at depth
        // 1; the stopping line stays uncommented. E.g. "#if A", "#if B", "x", "#endif", "#endif":
        // depth goes to 2, drops to 1 at the inner #endif, which is commented along with x, and
        // reaches 0 at the last line, which stops the loop.
        int num = 1;
        for (int i = index + 1; i < lines.Count; i++)
        {
            string text = StringHelper.TrimText(lines[i]);
            if (StringHelper.StartsWith(text, "#if"))
                num++;
            else if (StringHelper.StartsWith(text, "#endif"))
            {
                num--;
                if (num == 0)
                    break;
            }
            else if ((StringHelper.StartsWith(text, "#elif") || StringHelper.StartsWith(text, "#else")) && num == 1)
                break;
            lines[i] = SourceCommentMarker + lines[i];
        }
    }
}
