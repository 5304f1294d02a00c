/*
 * Works on converted source held as a list of statement lines, finding blocks by counting braces
 * and then rewriting, searching, hiding or moving the lines of a block. Every walk skips blank
 * lines and lines starting with the comment marker when deciding structure. It strips a trailing
 * comment before handing a line to a BraceCounter, and it stops on the line where the counter
 * reports the block closed. Dropped lines are overwritten with the marker "ignore" rather than
 * removed, so indexes held by callers stay valid. The search methods share one matching rule:
 * exact text, token prefix or token containment.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class InternalUtil
{
    /// <summary>
    /// Written over lines that are dropped. The walks that move or extract lines skip any line
    /// equal to it.
    /// </summary>
    private const string IgnoredStatement = "ignore";

    #region Block Detection

    /// <summary>
    /// True for any statement whose first character is '}', whatever follows it.
    /// </summary>
    public static bool IsWhereDeclaration(string statement)
    {
        return StringUtil.StartsWith(statement, '}');
    }

    /// <summary>
    /// Decides whether the statement is a header whose body begins on a later line. A statement
    /// ending in ';' is never a header. Otherwise the next non-blank line after lineIndex must
    /// begin with a '{' token, and its index is returned in braceLineIndex; -1 is returned whenever
    /// the answer is false. Unlike the overload below, a statement that itself ends with '{' does
    /// not count here.
    /// </summary>
    public static bool OpensBlock(string statement, List<string> ancestorStatements, int lineIndex, out int braceLineIndex)
    {
        if (StringUtil.EndsWith(statement, ';'))
        {
            braceLineIndex = -1;
            return false;
        }

        var nextIndex = LineUtil.NextNonBlankLineIndex(ancestorStatements, lineIndex + 1, true);
        // The IndexOf check is a cheap filter, so the token-aware StartsWith runs only on lines
        // that contain a brace at all.
        if (nextIndex > -1 && ancestorStatements[nextIndex].IndexOf('{') > -1 && TokenUtil.StartsWith(ancestorStatements[nextIndex], 0, '{', true))
        {
            braceLineIndex = nextIndex;
            return true;
        }

        braceLineIndex = -1;
        return false;
    }

    /// <summary>
    /// Same test without the brace index, but it also returns true when the statement itself ends
    /// with '{', as in "if (x) {".
    /// </summary>
    public static bool OpensBlock(string statement, List<string> ancestorStatements, int lineIndex)
    {
        if (StringUtil.EndsWith(statement, ';'))
        {
            return false;
        }

        var nextIndex = LineUtil.NextNonBlankLineIndex(ancestorStatements, lineIndex + 1, true);
        if (nextIndex > -1 && ancestorStatements[nextIndex].IndexOf('{') > -1 && TokenUtil.StartsWith(ancestorStatements[nextIndex], 0, '{', true))
        {
            return true;
        }

        // Reached only when no following line opens with '{'.
        return StringUtil.EndsWith(statement, '{');
    }

    public static int FindBlockEnd(List<string> statements, int startIndex)
    {
        var braces = new BraceCounter();
        for (int j = startIndex; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length == 0 || StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                continue;
            }

            // Stripping the trailing comment keeps braces written inside the comment from changing
            // the count.
            string comment;
            StatementUtil.RemoveComment(ref next, out comment);
            bool closed;
            if (braces.Process(next, out closed) && closed)
            {
                return j;
            }
        }

        return -1;
    }

    #endregion

    #region Declaration Methods

    /// <summary>
    /// Replaces the statement with its extracted form, then extracts the declaration that follows
    /// it through the end of that declaration's block.
    /// </summary>
    public static void ExtractWhereClause(ref string statement, List<string> ancestorStatements, int lineIndex)
    {
        statement = StatementUtil.ExtractedStatement(statement);

        PlaceNextDeclarationInAncestorsBag(ancestorStatements, lineIndex);
    }

    /// <summary>
    /// Applies StatementUtil.ExtractedStatement to each line after lineIndex until the declaration
    /// ends. The end is either the line where the brace counter reports a closed block, or the
    /// first line the counter does not process while its depth is still zero. Blank and
    /// comment-only lines inside the range are converted too. If neither end is found, every
    /// remaining line is converted.
    /// </summary>
    public static void PlaceNextDeclarationInAncestorsBag(List<string> ancestorStatements, int lineIndex)
    {
        var braces = new BraceCounter();
        for (int j = lineIndex + 1; j < ancestorStatements.Count; j++)
        {
            var next = ancestorStatements[j].Trim();

            if (next.Length > 0 && !StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                // The continue bypasses the conversion at the bottom of the loop, so lines already
                // holding the marker stay as they are.
                if (next == IgnoredStatement)
                {
                    continue;
                }

                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
                bool closed;
                if (braces.Process(next, out closed))
                {
                    if (closed)
                    {
                        ancestorStatements[j] = StatementUtil.ExtractedStatement(ancestorStatements[j]);
                        return;
                    }
                }
                else if (braces.Depth == 0)
                {
                    ancestorStatements[j] = StatementUtil.ExtractedStatement(ancestorStatements[j]);
                    return;
                }
            }

            // Reached for blank and comment lines, and for lines inside the block that do not
            // close it.
            ancestorStatements[j] = StatementUtil.ExtractedStatement(ancestorStatements[j]);
        }
    }

    /// <summary>
    /// Same walk as PlaceNextDeclarationInAncestorsBag, but each line in the range becomes a
    /// commented statement instead of an extracted one. The ignore marker is again left untouched.
    /// </summary>
    public static void ExtractCommentStatementsAndDeclaration(List<string> ancestorStatements, int lineIndex)
    {
        var braces = new BraceCounter();
        for (int j = lineIndex + 1; j < ancestorStatements.Count; j++)
        {
            var next = ancestorStatements[j].Trim();

            if (next.Length > 0 && !StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                if (next == IgnoredStatement)
                {
                    continue;
                }

                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
                bool closed;
                if (braces.Process(next, out closed))
                {
                    if (closed)
                    {
                        ancestorStatements[j] = StatementUtil.CommentedStatement(ancestorStatements[j]);
                        return;
                    }
                }
                else if (braces.Depth == 0)
                {
                    ancestorStatements[j] = StatementUtil.CommentedStatement(ancestorStatements[j]);
                    return;
                }
            }

            ancestorStatements[j] = StatementUtil.CommentedStatement(ancestorStatements[j]);
        }
    }

    #endregion

    #region Search Methods

    /// <summary>
    /// Searches from startIndex for the first line matching target and returns true with its index.
    /// exactMatch compares the whole cleaned line. prefixMatch, used only when exactMatch is false,
    /// tests whether the line begins with target as a token. With neither flag, target may appear
    /// anywhere as a token. The search stops with false on the line where the brace counter reports
    /// the block closed, unless ignoreBlockEnd is set, in which case it runs to the end of the
    /// list. In prefix mode excludedPrefix must be non-null; an empty value disables it.
    /// </summary>
    public static bool FindInBlock(List<string> statements, string target, int startIndex, bool exactMatch, bool prefixMatch, out int foundIndex, string excludedPrefix, bool ignoreBlockEnd)
    {
        // A startIndex past the last line returns false at once, since statements[startIndex]
        // below would otherwise be out of range.
        if (startIndex > statements.Count - 1)
        {
            foundIndex = -1;
            return false;
        }

        var braces = CreateBraceCounter(statements[startIndex]);
        for (int j = startIndex; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length == 0 || StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                continue;
            }

            // In prefix mode the trailing comment stays on the line, since a prefix test reads
            // only the start of the line.
            if (!prefixMatch)
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
            }

            // Leading attributes are stripped for exact and prefix matching, so a line carrying an
            // attribute can still match a target without one. A target that itself begins with '['
            // keeps them, so it can match the attribute line.
            if ((exactMatch || prefixMatch) && StringUtil.StartsWith(next, '[') && !StringUtil.StartsWith(target, '['))
            {
                AttributeUtil.RemoveAttributes(ref next);
            }

            if (exactMatch)
            {
                if (next == target)
                {
                    foundIndex = j;
                    return true;
                }
            }
            else if (prefixMatch)
            {
                // Example: target "public" with excludedPrefix "public static" accepts "public
                // void F()" but rejects "public static void F()".
                if (TokenUtil.StartsWith(next, 0, target, false, false, true) && (excludedPrefix.Length == 0 || !TokenUtil.StartsWith(next, 0, excludedPrefix, false, false, true)))
                {
                    foundIndex = j;
                    return true;
                }
            }
            else if (TokenUtil.IndexOf(next, target, 0, false, true) > -1)
            {
                foundIndex = j;
                return true;
            }

            // The match test runs before the brace check, so the line that closes the block can
            // itself be returned as a match.
            bool closed;
            if (!ignoreBlockEnd && braces.Process(next, out closed) && closed)
            {
                foundIndex = -1;
                return false;
            }
        }

        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Same search with several targets. On each line the targets are tried in array order and the
    /// first match returns that line, so the earliest matching line wins, not the earliest target.
    /// Unlike the single-target overload, attributes are stripped from any line starting with '['
    /// in exact or prefix mode, and there is no excluded prefix.
    /// </summary>
    public static bool FindInBlock(List<string> statements, string[] targets, int startIndex, bool exactMatch, bool prefixMatch, out int foundIndex, bool ignoreBlockEnd)
    {
        if (startIndex > statements.Count - 1)
        {
            foundIndex = -1;
            return false;
        }

        var braces = CreateBraceCounter(statements[startIndex]);
        for (int j = startIndex; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length == 0 || StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                continue;
            }

            if (!prefixMatch)
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
            }

            if ((exactMatch || prefixMatch) && StringUtil.StartsWith(next, '['))
            {
                AttributeUtil.RemoveAttributes(ref next);
            }

            foreach (string target in targets)
            {
                bool isMatch;
                if (exactMatch)
                {
                    isMatch = next == target;
                }
                else if (prefixMatch)
                {
                    isMatch = TokenUtil.StartsWith(next, 0, target, false, false, true);
                }
                else
                {
                    isMatch = TokenUtil.IndexOf(next, target, 0, false, true) > -1;
                }

                if (isMatch)
                {
                    foundIndex = j;
                    return true;
                }
            }

            bool closed;
            if (!ignoreBlockEnd && braces.Process(next, out closed) && closed)
            {
                foundIndex = -1;
                return false;
            }
        }

        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Adds to matches the original, untrimmed text of every line in the block that matches target
    /// under FindInBlock's rules, appending to whatever the list already holds. Here the block-end
    /// check runs before the match test, so the closing line is never collected. There is no option
    /// to scan past the block end.
    /// </summary>
    public static void CollectMatchesInBlock(List<string> statements, string target, int startIndex, bool exactMatch, bool prefixMatch, List<string> matches)
    {
        if (startIndex > statements.Count - 1)
        {
            return;
        }

        var braces = CreateBraceCounter(statements[startIndex]);
        for (int j = startIndex; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length == 0 || StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                continue;
            }

            if (!prefixMatch)
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
            }

            if ((exactMatch || prefixMatch) && StringUtil.StartsWith(next, '[') && !StringUtil.StartsWith(target, '['))
            {
                AttributeUtil.RemoveAttributes(ref next);
            }

            bool closed;
            if (braces.Process(next, out closed) && closed)
            {
                return;
            }

            if (IsMatch(next, target, exactMatch, prefixMatch))
            {
                matches.Add(statements[j]);
            }
        }
    }

    /// <summary>
    /// Like CollectMatchesInBlock, but records indexes. The brace counter always starts at depth 1,
    /// as if startIndex were already inside an open block, so the closing brace of that enclosing
    /// block ends the scan. A startIndex past the end adds nothing.
    /// </summary>
    public static void CollectMatchIndexesInBlock(List<string> statements, string target, int startIndex, bool exactMatch, bool prefixMatch, List<int> matchIndexes)
    {
        var braces = new BraceCounter(1);
        for (int j = startIndex; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length == 0 || StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                continue;
            }

            if (!prefixMatch)
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
            }

            if ((exactMatch || prefixMatch) && StringUtil.StartsWith(next, '[') && !StringUtil.StartsWith(target, '['))
            {
                AttributeUtil.RemoveAttributes(ref next);
            }

            bool closed;
            if (braces.Process(next, out closed) && closed)
            {
                return;
            }

            if (IsMatch(next, target, exactMatch, prefixMatch))
            {
                matchIndexes.Add(j);
            }
        }
    }

    /// <summary>
    /// Like FindInBlock, but each line passes through StringUtil.Normalize before comparison while
    /// target is used as given, so target must already be in normalized form for exact and prefix
    /// matches. Lines shorter than target are rejected before normalizing, as are lines whose first
    /// character differs from target's in exact and prefix mode. The brace check still runs for
    /// rejected lines.
    /// </summary>
    public static bool FindNormalizedInBlock(List<string> statements, string target, int startIndex, bool exactMatch, bool prefixMatch, out int foundIndex, string excludedPrefix, bool ignoreBlockEnd)
    {
        if (startIndex > statements.Count - 1)
        {
            foundIndex = -1;
            return false;
        }

        var braces = CreateBraceCounter(statements[startIndex]);
        for (int j = startIndex; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length == 0 || StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                continue;
            }

            if (!prefixMatch)
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
            }

            if ((exactMatch || prefixMatch) && StringUtil.StartsWith(next, '[') && !StringUtil.StartsWith(target, '['))
            {
                AttributeUtil.RemoveAttributes(ref next);
            }

            // The length and first-character tests run on the raw trimmed line, as cheap filters
            // ahead of the Normalize calls.
            if (next.Length >= target.Length)
            {
                if (exactMatch)
                {
                    if (next[0] == target[0] && StringUtil.Normalize(next) == target)
                    {
                        foundIndex = j;
                        return true;
                    }
                }
                else if (prefixMatch)
                {
                    if (next[0] == target[0] && TokenUtil.StartsWith(StringUtil.Normalize(next), 0, target, false, true, true)
                        && (excludedPrefix.Length == 0 || !TokenUtil.StartsWith(StringUtil.Normalize(next), 0, excludedPrefix, false, true, true)))
                    {
                        foundIndex = j;
                        return true;
                    }
                }
                else if (TokenUtil.IndexOf(StringUtil.Normalize(next), target, 0, true, true) > -1)
                {
                    foundIndex = j;
                    return true;
                }
            }

            bool closed;
            if (!ignoreBlockEnd && braces.Process(next, out closed) && closed)
            {
                foundIndex = -1;
                return false;
            }
        }

        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Multi-target form of FindNormalizedInBlock. On each line the targets are tried in array
    /// order, and any target longer than the line is skipped. As in the other multi-target search,
    /// attributes are stripped whenever the line starts with '['.
    /// </summary>
    public static bool FindNormalizedInBlock(List<string> statements, string[] targets, int startIndex, bool exactMatch, bool prefixMatch, out int foundIndex, bool ignoreBlockEnd)
    {
        if (startIndex > statements.Count - 1)
        {
            foundIndex = -1;
            return false;
        }

        var braces = CreateBraceCounter(statements[startIndex]);
        for (int j = startIndex; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length == 0 || StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                continue;
            }

            if (!prefixMatch)
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
            }

            if ((exactMatch || prefixMatch) && StringUtil.StartsWith(next, '['))
            {
                AttributeUtil.RemoveAttributes(ref next);
            }

            foreach (string target in targets)
            {
                if (next.Length < target.Length)
                {
                    continue;
                }

                bool isMatch;
                if (exactMatch)
                {
                    isMatch = next[0] == target[0] && StringUtil.Normalize(next) == target;
                }
                else if (prefixMatch)
                {
                    isMatch = next[0] == target[0] && TokenUtil.StartsWith(StringUtil.Normalize(next), 0, target, false, true, true);
                }
                else
                {
                    isMatch = TokenUtil.IndexOf(StringUtil.Normalize(next), target, 0, true, true) > -1;
                }

                if (isMatch)
                {
                    foundIndex = j;
                    return true;
                }
            }

            bool closed;
            if (!ignoreBlockEnd && braces.Process(next, out closed) && closed)
            {
                foundIndex = -1;
                return false;
            }
        }

        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Used by both collect methods. It applies exact, then prefix, then token containment, in the
    /// same order as the find methods, but does no attribute or comment handling of its own.
    /// </summary>
    private static bool IsMatch(string statement, string target, bool exactMatch, bool prefixMatch)
    {
        if (exactMatch)
        {
            return statement == target;
        }

        if (prefixMatch)
        {
            return TokenUtil.StartsWith(statement, 0, target, false, false, true);
        }

        return TokenUtil.IndexOf(statement, target, 0, false, true) > -1;
    }

    /// <summary>
    /// When the first statement ends with ';', the search starts inside a block rather than at a
    /// header. The counter is then seeded with 1, so the closing brace of that enclosing block ends
    /// the search. Otherwise it starts at the default depth and waits for the header's own brace to
    /// open.
    /// </summary>
    private static BraceCounter CreateBraceCounter(string firstStatement)
    {
        if (TokenUtil.EndsWith(firstStatement, -1, ';', true))
        {
            return new BraceCounter(1);
        }

        return new BraceCounter();
    }

    #endregion

    #region Ignore and Move Methods

    /// <summary>
    /// Replaces the current statement with the ignore marker, then marks its whole following block,
    /// hiding a header together with its body.
    /// </summary>
    public static void IgnoreStatementAndBlock(ref string statement, List<string> ancestorStatements, int lineIndex)
    {
        statement = IgnoredStatement;
        IgnoreBlock(ancestorStatements, lineIndex);
    }

    /// <summary>
    /// Overwrites every line after lineIndex with the ignore marker, blank and comment lines
    /// included. It stops at the line where the counter reports the block closed, or at the first
    /// line it does not process at depth zero. If neither is found, all remaining lines are marked.
    /// </summary>
    public static void IgnoreBlock(List<string> ancestorStatements, int lineIndex)
    {
        var braces = new BraceCounter();
        for (int j = lineIndex + 1; j < ancestorStatements.Count; j++)
        {
            var next = ancestorStatements[j].Trim();
            if (next.Length > 0 && !StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
                bool closed;
                if (braces.Process(next, out closed))
                {
                    if (closed)
                    {
                        ancestorStatements[j] = IgnoredStatement;
                        return;
                    }
                }
                else if (braces.Depth == 0)
                {
                    ancestorStatements[j] = IgnoredStatement;
                    return;
                }
            }

            ancestorStatements[j] = IgnoredStatement;
        }
    }

    /// <summary>
    /// Moves the block starting at startIndex, header included, into movedStatements in order, and
    /// marks each moved line with the ignore marker in statements. Lines already ignored are
    /// neither moved nor counted.
    /// </summary>
    public static void MoveBlock(List<string> statements, int startIndex, List<string> movedStatements)
    {
        var braces = new BraceCounter();
        for (int j = startIndex; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length > 0 && next != IgnoredStatement && !StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
                bool closed;
                if (braces.Process(next, out closed))
                {
                    if (closed)
                    {
                        movedStatements.Add(statements[j]);
                        statements[j] = IgnoredStatement;
                        return;
                    }
                }
                else if (j > startIndex && braces.Depth == 0)
                {
                    movedStatements.Add(statements[j]);
                    statements[j] = IgnoredStatement;
                    return;
                }
            }

            if (next != IgnoredStatement)
            {
                movedStatements.Add(statements[j]);
                statements[j] = IgnoredStatement;
            }
        }
    }

    /// <summary>
    /// Variant for a header held outside the list. The statement is moved first and replaced by the
    /// marker, then the walk starts at lineIndex + 1. The depth-zero rule can end it on that first
    /// line.
    /// </summary>
    public static void MoveBlock(ref string statement, List<string> statements, int lineIndex, List<string> movedStatements)
    {
        movedStatements.Add(statement);
        statement = IgnoredStatement;

        var braces = new BraceCounter();
        for (int j = lineIndex + 1; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length > 0 && next != IgnoredStatement && !StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
                bool closed;
                if (braces.Process(next, out closed))
                {
                    if (closed)
                    {
                        movedStatements.Add(statements[j]);
                        statements[j] = IgnoredStatement;
                        return;
                    }
                }
                else if (braces.Depth == 0)
                {
                    movedStatements.Add(statements[j]);
                    statements[j] = IgnoredStatement;
                    return;
                }
            }

            if (next != IgnoredStatement)
            {
                movedStatements.Add(statements[j]);
                statements[j] = IgnoredStatement;
            }
        }
    }

    /// <summary>
    /// Discards the closing index.
    /// </summary>
    public static void MoveBlockBody(List<string> statements, int lineIndex, List<string> bodyStatements)
    {
        int closingIndex;
        MoveBlockBody(statements, lineIndex, bodyStatements, out closingIndex);
    }

    /// <summary>
    /// Moves the lines inside the block after lineIndex into bodyStatements and marks them ignored.
    /// The block's own opening line and its closing line are marked ignored but not moved.
    /// closingIndex receives the closing line's index, or stays -1 if the block never closes.
    /// Example: after the header "if (a)" with following lines "{", "f();", "}", bodyStatements
    /// gains only "f();" and closingIndex is the index of "}".
    /// </summary>
    public static void MoveBlockBody(List<string> statements, int lineIndex, List<string> bodyStatements, out int closingIndex)
    {
        closingIndex = -1;

        var braces = new BraceCounter();
        for (int j = lineIndex + 1; j < statements.Count; j++)
        {
            var next = statements[j].Trim();
            if (next.Length > 0 && !StringUtil.StartsWithText(next, StatementUtil.CommentMarker))
            {
                string comment;
                StatementUtil.RemoveComment(ref next, out comment);
                bool closed;
                if (braces.Process(next, out closed))
                {
                    if (closed)
                    {
                        closingIndex = j;
                        statements[j] = IgnoredStatement;
                        return;
                    }

                    // An opening line is dropped only when it leaves the depth at 1, which is the
                    // block's own brace. Braces of nested blocks reach depth 2 or more and stay in
                    // the body.
                    if ((next == "{" || StringUtil.EndsWith(next, '{')) && braces.Depth == 1)
                    {
                        statements[j] = IgnoredStatement;
                        continue;
                    }
                }
            }

            // Compares the trimmed, comment-stripped text, so lines already holding the marker are
            // not moved again.
            if (next != IgnoredStatement)
            {
                bodyStatements.Add(statements[j]);
                statements[j] = IgnoredStatement;
            }
        }
    }

    #endregion
}
