/*
 * Walks a list of source lines to find, comment out, uncomment, mark or move the block that
 * follows a given line, using a fresh BraceCounter in each walk to tell where that block ends.
 * Braces are counted on a trimmed copy of each line, and blank lines and lines starting with
 * LineComments.CommentToken are never counted. The literal "ignore" marks a consumed line: the
 * ignore and extract methods write it, and the comment, uncomment and extract walks pass over
 * lines that already hold it. The search methods stop at the block's end unless told to search
 * past it, and report -1 when nothing matches.
 */
using System.Collections.Generic;

internal static class BlockLines
{
    /// <summary>
    /// Only how the line starts is checked, so a line such as "} else {" also qualifies.
    /// </summary>
    public static bool IsClosingBraceLine(string line)
    {
        return StringHelper.StartsWithChar(line, '}');
    }

    /// <summary>
    /// The caller's line variable receives the commented header, while lines[index] itself is not
    /// written by this method.
    /// </summary>
    public static void CommentOutBlock(ref string line, List<string> lines, int index)
    {
        line = LineComments.CommentOut(line);
        CommentOutFollowingBlock(lines, index);
    }

    /// <summary>
    /// Walks from the line after index with a counter starting at zero and comments out each line
    /// it passes until the block ends. Example: after "if (a)", the lines "{", "x();", "}" are all
    /// commented and the walk stops at "}". After "if (a)" followed directly by "x();", only that
    /// statement is commented, because no brace raised the depth.
    /// </summary>
    public static void CommentOutFollowingBlock(List<string> lines, int index)
    {
        BraceCounter braces = new BraceCounter();
        for (int lineIndex = index + 1; lineIndex < lines.Count; ++lineIndex)
        {
            // Blank lines and whole-line comments are not examined; they are only commented out by
            // the final step, so they never end the walk.
            string line = lines[lineIndex].Trim();
            if (line.Length > 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                // A line already holding the "ignore" marker is skipped entirely and is not
                // commented out.
                if (line == "ignore")
                {
                    continue;
                }

                string dummy;
                // Only the trimmed copy goes through SplitTrailingComment before counting; the
                // stored line keeps its full text and is commented out as a whole.
                LineComments.SplitTrailingComment(ref line, out dummy);
                bool blockClosed;
                // When CountBraces returns true and reports the block closed, this line is the
                // last one commented and the walk ends.
                if (braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        lines[lineIndex] = LineComments.CommentOut(lines[lineIndex]);
                        break;
                    }
                }
                else if (braces.Depth == 0)
                {
                    // A line for which CountBraces returns false while the depth is still zero is
                    // taken as a single-statement body, so it is commented and the walk ends
                    // there.
                    lines[lineIndex] = LineComments.CommentOut(lines[lineIndex]);
                    break;
                }
            }

            // Every other line passed on the way, including blank lines, comment lines and the
            // opening brace, is commented out here.
            lines[lineIndex] = LineComments.CommentOut(lines[lineIndex]);
        }
    }

    /// <summary>
    /// Counterpart of CommentOutFollowingBlock for lines that are already commented. Every line up
    /// to and including the one that closes the block is uncommented in the list, and the same
    /// single-statement stop applies.
    /// </summary>
    public static void UncommentFollowingBlock(List<string> lines, int index)
    {
        BraceCounter braces = new BraceCounter();
        for (int lineIndex = index + 1; lineIndex < lines.Count; ++lineIndex)
        {
            // Each line is inspected in uncommented form so the braces inside the commented-out
            // block can be counted; the "ignore" test below also uses this uncommented text.
            string line = LineComments.Uncomment(lines[lineIndex]).Trim();
            if (line.Length > 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                if (line == "ignore")
                {
                    continue;
                }

                string dummy;
                LineComments.SplitTrailingComment(ref line, out dummy);
                bool blockClosed;
                if (braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        lines[lineIndex] = LineComments.Uncomment(lines[lineIndex]);
                        break;
                    }
                }
                else if (braces.Depth == 0)
                {
                    // As when commenting, a first code line at depth zero for which CountBraces
                    // returns false is treated as a one-statement block and ends the walk.
                    lines[lineIndex] = LineComments.Uncomment(lines[lineIndex]);
                    break;
                }
            }

            lines[lineIndex] = LineComments.Uncomment(lines[lineIndex]);
        }
    }

    /// <summary>
    /// Decides whether the block for the line at index opens on the next non-blank line, returning
    /// that line's index in braceIndex. A line ending in ';' never starts a block. A header such as
    /// "if (a) {" is accepted only if the next non-blank line also begins with '{'; the overload
    /// without braceIndex also accepts a header ending in '{'.
    /// </summary>
    public static bool StartsBlock(string line, List<string> lines, int index, out int braceIndex)
    {
        if (StringHelper.EndsWithChar(line, ';'))
        {
            braceIndex = -1;
            return false;
        }

        int nextIndex = LineSearch.FindNextNonBlankLine(lines, index + 1, true);
        // The IndexOf test is a cheap filter before MatchesAt checks for the brace at position 0
        // of that line.
        if (nextIndex > -1 && lines[nextIndex].IndexOf('{') > -1 && TextHelper.MatchesAt(lines[nextIndex], 0, '{', true))
        {
            braceIndex = nextIndex;
            return true;
        }

        braceIndex = -1;
        return false;
    }

    /// <summary>
    /// Same test without reporting the brace line, plus one more case: a header whose own text ends
    /// in '{' also starts a block. The ';' check still comes first, so a statement line is rejected
    /// before either test.
    /// </summary>
    public static bool StartsBlock(string line, List<string> lines, int index)
    {
        if (StringHelper.EndsWithChar(line, ';'))
        {
            return false;
        }

        int nextIndex = LineSearch.FindNextNonBlankLine(lines, index + 1, true);
        if (nextIndex > -1 && lines[nextIndex].IndexOf('{') > -1 && TextHelper.MatchesAt(lines[nextIndex], 0, '{', true))
        {
            return true;
        }

        if (StringHelper.EndsWithChar(line, '{'))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counting starts at startIndex itself, so the start line's own braces count. The result is
    /// the index of the line where CountBraces reports the block closed, or -1 if the list ends
    /// first. Example: "void F()", "{", "x();", "}" with startIndex 0 gives 3.
    /// </summary>
    public static int FindBlockEnd(List<string> lines, int startIndex)
    {
        BraceCounter braces = new BraceCounter();
        for (int lineIndex = startIndex; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length != 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                string dummy;
                LineComments.SplitTrailingComment(ref line, out dummy);
                bool blockClosed;
                if (braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        return lineIndex;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns in foundIndex the first line from startIndex, inclusive, that matches target, or -1.
    /// exactMatch compares the whole trimmed line and wins if both flags are set. prefixMatch
    /// compares the start of the line. With neither flag, target is searched for as a word with
    /// IndexOfWord. With prefixMatch, a line that also begins with a non-empty excludedPrefix is
    /// passed over, so target "public" with excludedPrefix "public static" skips "public static int
    /// X;" and finds "public int Y;".
    /// </summary>
    public static bool FindInBlock(List<string> lines, string target, int startIndex, bool exactMatch, bool prefixMatch, out int foundIndex, string excludedPrefix, bool searchPastBlock)
    {
        BraceCounter braces;
        // A start line ending in ';' is taken as already inside a block, so the counter is seeded
        // with 1 and the enclosing closing brace ends the search. Any other start line is counted
        // from zero, so its own braces open the block.
        if (startIndex <= lines.Count - 1 && TextHelper.MatchesFromEnd(lines[startIndex], -1, ';', true))
        {
            braces = new BraceCounter(1);
        }
        else
        {
            braces = new BraceCounter();
        }

        for (int lineIndex = startIndex; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length != 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                // With prefixMatch the trailing comment is kept, since only the line's start is
                // compared; the brace count below then sees that comment text as well.
                if (!prefixMatch)
                {
                    string dummy;
                    LineComments.SplitTrailingComment(ref line, out dummy);
                }

                // Leading attributes are dropped so a line such as "[Obsolete] void F()" can match
                // the target "void F()". When the target itself starts with '[', they are kept so
                // they can be part of the match.
                if ((exactMatch || prefixMatch) && StringHelper.StartsWithChar(line, '[') && !StringHelper.StartsWithChar(target, '['))
                {
                    AttributeHelper.RemoveLeadingAttributes(ref line);
                }

                if (exactMatch)
                {
                    // The length test is a quick reject before the full string comparison.
                    if (line.Length == target.Length && line == target)
                    {
                        foundIndex = lineIndex;
                        return true;
                    }
                }
                else if (prefixMatch)
                {
                    if (TextHelper.MatchesAt(line, 0, target, false, false, true))
                    {
                        if (excludedPrefix.Length > 0)
                        {
                            if (!TextHelper.MatchesAt(line, 0, excludedPrefix, false, false, true))
                            {
                                foundIndex = lineIndex;
                                return true;
                            }
                        }
                        else
                        {
                            foundIndex = lineIndex;
                            return true;
                        }
                    }
                }
                else if (TextHelper.IndexOfWord(line, target, 0, false, true) > -1)
                {
                    foundIndex = lineIndex;
                    return true;
                }

                bool blockClosed;
                // Braces are counted after the match tests, so the line that closes the block can
                // still match. With searchPastBlock set, counting is skipped and the search runs
                // to the end of the list.
                if (!searchPastBlock && braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        foundIndex = -1;
                        return false;
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Several-target form of FindInBlock. On each line the targets are tried in array order and
    /// the first hit wins. There is no excluded prefix.
    /// </summary>
    public static bool FindInBlock(List<string> lines, string[] targets, int startIndex, bool exactMatch, bool prefixMatch, out int foundIndex, bool searchPastBlock)
    {
        BraceCounter braces;
        if (startIndex <= lines.Count - 1 && TextHelper.MatchesFromEnd(lines[startIndex], -1, ';', true))
        {
            braces = new BraceCounter(1);
        }
        else
        {
            braces = new BraceCounter();
        }

        for (int lineIndex = startIndex; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length != 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                if (!prefixMatch)
                {
                    string dummy;
                    LineComments.SplitTrailingComment(ref line, out dummy);
                }

                // Unlike the single-target form, attributes are removed from a line starting with
                // '[' whatever the targets start with.
                if ((exactMatch || prefixMatch) && StringHelper.StartsWithChar(line, '['))
                {
                    AttributeHelper.RemoveLeadingAttributes(ref line);
                }

                if (exactMatch)
                {
                    for (int targetIndex = 0; targetIndex < targets.Length; ++targetIndex)
                    {
                        if (line.Length == targets[targetIndex].Length && line == targets[targetIndex])
                        {
                            foundIndex = lineIndex;
                            return true;
                        }
                    }
                }
                else if (prefixMatch)
                {
                    for (int targetIndex = 0; targetIndex < targets.Length; ++targetIndex)
                    {
                        if (TextHelper.MatchesAt(line, 0, targets[targetIndex], false, false, true))
                        {
                            foundIndex = lineIndex;
                            return true;
                        }
                    }
                }
                else
                {
                    for (int targetIndex = 0; targetIndex < targets.Length; ++targetIndex)
                    {
                        if (TextHelper.IndexOfWord(line, targets[targetIndex], 0, false, true) > -1)
                        {
                            foundIndex = lineIndex;
                            return true;
                        }
                    }
                }

                bool blockClosed;
                if (!searchPastBlock && braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        foundIndex = -1;
                        return false;
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Appends to matches the original, untrimmed text of every matching line from startIndex to
    /// the block's end. Entries already in the list are kept, so repeated calls accumulate. Braces
    /// are counted before matching here, so the line that closes the block is never tested. There
    /// is no option to search past the block.
    /// </summary>
    public static void CollectMatchingLines(List<string> lines, string target, int startIndex, bool exactMatch, bool prefixMatch, List<string> matches)
    {
        BraceCounter braces;
        if (startIndex <= lines.Count - 1 && TextHelper.MatchesFromEnd(lines[startIndex], -1, ';', true))
        {
            braces = new BraceCounter(1);
        }
        else
        {
            braces = new BraceCounter();
        }

        for (int lineIndex = startIndex; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length != 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                if (!prefixMatch)
                {
                    string dummy;
                    LineComments.SplitTrailingComment(ref line, out dummy);
                }

                if ((exactMatch || prefixMatch) && StringHelper.StartsWithChar(line, '[') && !StringHelper.StartsWithChar(target, '['))
                {
                    AttributeHelper.RemoveLeadingAttributes(ref line);
                }

                bool blockClosed;
                if (braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        break;
                    }
                }

                if (exactMatch)
                {
                    // There is no length pre-check here, only plain equality on the trimmed,
                    // attribute-stripped line.
                    if (line == target)
                    {
                        matches.Add(lines[lineIndex]);
                    }
                }
                else if (prefixMatch)
                {
                    if (TextHelper.MatchesAt(line, 0, target, false, false, true))
                    {
                        matches.Add(lines[lineIndex]);
                    }
                }
                else if (TextHelper.IndexOfWord(line, target, 0, false, true) > -1)
                {
                    matches.Add(lines[lineIndex]);
                }
            }
        }
    }

    /// <summary>
    /// Like CollectMatchingLines but records line indexes. The counter is always seeded with 1
    /// whatever the start line ends with, so the start line is treated as already inside the block.
    /// </summary>
    public static void CollectMatchingLineIndexes(List<string> lines, string target, int startIndex, bool exactMatch, bool prefixMatch, List<int> matches)
    {
        BraceCounter braces = new BraceCounter(1);
        for (int lineIndex = startIndex; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length != 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                if (!prefixMatch)
                {
                    string dummy;
                    LineComments.SplitTrailingComment(ref line, out dummy);
                }

                if ((exactMatch || prefixMatch) && StringHelper.StartsWithChar(line, '[') && !StringHelper.StartsWithChar(target, '['))
                {
                    AttributeHelper.RemoveLeadingAttributes(ref line);
                }

                bool blockClosed;
                if (braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        break;
                    }
                }

                if (exactMatch)
                {
                    if (line == target)
                    {
                        matches.Add(lineIndex);
                    }
                }
                else if (prefixMatch)
                {
                    if (TextHelper.MatchesAt(line, 0, target, false, false, true))
                    {
                        matches.Add(lineIndex);
                    }
                }
                else if (TextHelper.IndexOfWord(line, target, 0, false, true) > -1)
                {
                    matches.Add(lineIndex);
                }
            }
        }
    }

    /// <summary>
    /// Variant of FindInBlock that compares target with RemoveSpaces applied to the line in all
    /// three modes. target must therefore be given in the form RemoveSpaces produces. The
    /// IndexOfWord and MatchesAt calls also pass different flag values than in FindInBlock.
    /// </summary>
    public static bool FindNormalizedInBlock(List<string> lines, string target, int startIndex, bool exactMatch, bool prefixMatch, out int foundIndex, string excludedPrefix, bool searchPastBlock)
    {
        // The start line is read below to seed the counter, so an out-of-range startIndex returns
        // false at once instead of indexing past the list.
        if (startIndex > lines.Count - 1)
        {
            foundIndex = -1;
            return false;
        }

        BraceCounter braces;
        if (TextHelper.MatchesFromEnd(lines[startIndex], -1, ';', true))
        {
            braces = new BraceCounter(1);
        }
        else
        {
            braces = new BraceCounter();
        }

        for (int lineIndex = startIndex; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length != 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                if (!prefixMatch)
                {
                    string dummy;
                    LineComments.SplitTrailingComment(ref line, out dummy);
                }

                if ((exactMatch || prefixMatch) && StringHelper.StartsWithChar(line, '[') && !StringHelper.StartsWithChar(target, '['))
                {
                    AttributeHelper.RemoveLeadingAttributes(ref line);
                }

                // Removing spaces can only shorten the line, so a trimmed line already shorter
                // than target cannot match in any mode. For example, a 5-character line is never
                // compared with an 8-character target.
                if (line.Length >= target.Length)
                {
                    if (exactMatch)
                    {
                        // Comparing first characters is a cheap reject before the space-free copy
                        // is built; the line is trimmed, so its first character is not whitespace.
                        if (line[0] == target[0] && StringHelper.RemoveSpaces(line) == target)
                        {
                            foundIndex = lineIndex;
                            return true;
                        }
                    }
                    else if (prefixMatch)
                    {
                        if (line[0] == target[0] && TextHelper.MatchesAt(StringHelper.RemoveSpaces(line), 0, target, false, true, true))
                        {
                            // The excluded prefix is also compared against the space-free line, so
                            // it must be written in the same form.
                            if (excludedPrefix.Length > 0)
                            {
                                if (!TextHelper.MatchesAt(StringHelper.RemoveSpaces(line), 0, excludedPrefix, false, true, true))
                                {
                                    foundIndex = lineIndex;
                                    return true;
                                }
                            }
                            else
                            {
                                foundIndex = lineIndex;
                                return true;
                            }
                        }
                    }
                    else if (TextHelper.IndexOfWord(StringHelper.RemoveSpaces(line), target, 0, true, true) > -1)
                    {
                        foundIndex = lineIndex;
                        return true;
                    }
                }

                bool blockClosed;
                if (!searchPastBlock && braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        foundIndex = -1;
                        return false;
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Several-target form of FindNormalizedInBlock. Each target gets the same length and
    /// first-character tests in array order, and the first hit wins. There is no excluded prefix.
    /// </summary>
    public static bool FindNormalizedInBlock(List<string> lines, string[] targets, int startIndex, bool exactMatch, bool prefixMatch, out int foundIndex, bool searchPastBlock)
    {
        if (startIndex > lines.Count - 1)
        {
            foundIndex = -1;
            return false;
        }

        BraceCounter braces;
        if (TextHelper.MatchesFromEnd(lines[startIndex], -1, ';', true))
        {
            braces = new BraceCounter(1);
        }
        else
        {
            braces = new BraceCounter();
        }

        for (int lineIndex = startIndex; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length != 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                if (!prefixMatch)
                {
                    string dummy;
                    LineComments.SplitTrailingComment(ref line, out dummy);
                }

                if ((exactMatch || prefixMatch) && StringHelper.StartsWithChar(line, '['))
                {
                    AttributeHelper.RemoveLeadingAttributes(ref line);
                }

                for (int targetIndex = 0; targetIndex < targets.Length; ++targetIndex)
                {
                    if (line.Length >= targets[targetIndex].Length)
                    {
                        if (exactMatch)
                        {
                            if (line[0] == targets[targetIndex][0] && StringHelper.RemoveSpaces(line) == targets[targetIndex])
                            {
                                foundIndex = lineIndex;
                                return true;
                            }
                        }
                        else if (prefixMatch)
                        {
                            if (line[0] == targets[targetIndex][0] && TextHelper.MatchesAt(StringHelper.RemoveSpaces(line), 0, targets[targetIndex], false, true, true))
                            {
                                foundIndex = lineIndex;
                                return true;
                            }
                        }
                        else if (TextHelper.IndexOfWord(StringHelper.RemoveSpaces(line), targets[targetIndex], 0, true, true) > -1)
                        {
                            foundIndex = lineIndex;
                            return true;
                        }
                    }
                }

                bool blockClosed;
                if (!searchPastBlock && braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        foundIndex = -1;
                        return false;
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Replaces the caller's header line with the "ignore" marker and marks the following block the
    /// same way. As with CommentOutBlock, lines[index] itself is not written here.
    /// </summary>
    public static void IgnoreBlock(ref string line, List<string> lines, int index)
    {
        line = "ignore";
        IgnoreFollowingBlock(lines, index);
    }

    /// <summary>
    /// Follows the same walk and single-statement stop as CommentOutFollowingBlock, but each line
    /// passed is overwritten with "ignore", so its text is lost instead of being commented.
    /// </summary>
    public static void IgnoreFollowingBlock(List<string> lines, int index)
    {
        BraceCounter braces = new BraceCounter();

        for (int lineIndex = index + 1; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length > 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                string dummy;
                LineComments.SplitTrailingComment(ref line, out dummy);
                bool blockClosed;
                if (braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        lines[lineIndex] = "ignore";
                        break;
                    }
                }
                else if (braces.Depth == 0)
                {
                    lines[lineIndex] = "ignore";
                    break;
                }
            }

            lines[lineIndex] = "ignore";
        }
    }

    /// <summary>
    /// Moves the block starting at startIndex, header line included, into extracted and replaces
    /// each moved line in lines with "ignore". Blank and comment lines inside the span are moved
    /// too.
    /// </summary>
    public static void ExtractBlock(List<string> lines, int startIndex, List<string> extracted)
    {
        BraceCounter braces = new BraceCounter();

        for (int lineIndex = startIndex; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length > 0 && line != "ignore" && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                string dummy;
                LineComments.SplitTrailingComment(ref line, out dummy);
                bool blockClosed;
                if (braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        extracted.Add(lines[lineIndex]);
                        lines[lineIndex] = "ignore";
                        break;
                    }
                }
                else if (lineIndex > startIndex && braces.Depth == 0)
                {
                    // The lineIndex > startIndex condition keeps the header, whose text leaves the
                    // depth at zero, from ending the walk. A later line that reaches this point is
                    // a one-statement body and is the last line moved.
                    extracted.Add(lines[lineIndex]);
                    lines[lineIndex] = "ignore";
                    break;
                }
            }

            // Lines already holding "ignore" are neither added nor rewritten; the test uses the
            // trimmed copy of the line.
            if (line != "ignore")
            {
                extracted.Add(lines[lineIndex]);
                lines[lineIndex] = "ignore";
            }
        }
    }

    /// <summary>
    /// Same as the other ExtractBlock, except the header comes from the caller's currentLine. It is
    /// added first and the variable is set to "ignore". The walk starts at index + 1, so the
    /// depth-zero stop needs no start-line exception.
    /// </summary>
    public static void ExtractBlock(ref string currentLine, List<string> lines, int index, List<string> extracted)
    {
        extracted.Add(currentLine);

        currentLine = "ignore";

        BraceCounter braces = new BraceCounter();

        for (int lineIndex = index + 1; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length > 0 && line != "ignore" && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            {
                string dummy;
                LineComments.SplitTrailingComment(ref line, out dummy);
                bool blockClosed;
                if (braces.CountBraces(line, out blockClosed))
                {
                    if (blockClosed)
                    {
                        extracted.Add(lines[lineIndex]);
                        lines[lineIndex] = "ignore";
                        break;
                    }
                }
                else if (braces.Depth == 0)
                {
                    extracted.Add(lines[lineIndex]);
                    lines[lineIndex] = "ignore";
                    break;
                }
            }

            if (line != "ignore")
            {
                extracted.Add(lines[lineIndex]);
                lines[lineIndex] = "ignore";
            }
        }
    }

    /// <summary>
    /// Convenience form that discards the end index.
    /// </summary>
    public static void ExtractBlockBody(List<string> lines, int index, List<string> body)
    {
        int dummy1;

        ExtractBlockBody(lines, index, body, out dummy1);
    }

    /// <summary>
    /// Moves the lines inside the block after lines[index] into body. Lines ending in '{' after
    /// which the depth is 1, and the closing line, become "ignore" without being added. endIndex
    /// gets the closing line's index, or stays -1 if the block never closes. Example: after "void
    /// F()", the lines "{", "x();", "}" give body ["x();"] and endIndex index + 3. There is no
    /// depth-zero stop, so lines before the first brace are added too.
    /// </summary>
    public static void ExtractBlockBody(List<string> lines, int index, List<string> body, out int endIndex)
    {
        endIndex = -1;
        BraceCounter braces = new BraceCounter();
        for (int lineIndex = index + 1; lineIndex < lines.Count; ++lineIndex)
        {
            string line = lines[lineIndex].Trim();
            if (line.Length > 0 && !StringHelper.StartsWithText(line, LineComments.CommentToken))
            { 
                string dummy;

                LineComments.SplitTrailingComment(ref line, out dummy);
                bool blockClosed;
                if (braces.CountBraces(line, out blockClosed))
                {
                    // End of scope.
                    if (blockClosed)
                    {
                        endIndex = lineIndex;
                        // The closing line is marked but, unlike in ExtractBlock, not added to
                        // body.
                        lines[lineIndex] = "ignore";
                        break;
                    }

                    // Scope within scope.
                    if (line == "{" || StringHelper.EndsWithChar(line, '{'))
                    {
                        // Only an opening line at depth 1 belongs to the outer block; deeper ones,
                        // such as a nested "if (a) {", stay in body.
                        if (braces.Depth == 1)
                        {
                            lines[lineIndex] = "ignore";
                            continue;
                        }
                    }
                }
            }
                 
            // Lines already holding "ignore" are not added.
            if (line != "ignore")
            {
                body.Add(lines[lineIndex]);
                lines[lineIndex] = "ignore";
            }
        }
    }
}
