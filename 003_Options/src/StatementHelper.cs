/*
 * Reshapes source code held as a List<string> of lines: it finds where statements, if/else chains
 * and blocks end, splits and re-indents lines, puts braces around braceless bodies, and parses
 * small pieces such as assignments, declarations, for headers, type expressions and casts. Most
 * extent searches feed each trimmed, comment-stripped line to a fresh StatementTracker and stop
 * when it reports the statement ended. Behaviour branches on App language flags, and long loops
 * poll App.CancelRequested and return early. Many methods insert into or overwrite the shared
 * lines list, so an index a caller holds past the edit point shifts afterwards, and lines that are
 * emptied are overwritten with the text "ignore".
 */
using System.Collections.Generic;

internal static partial class StatementHelper
{
    /// <summary>
    /// ExtractMultilineMarker looks for this marker. At the start of a line it flags the line as
    /// preserved, and later in a line it splits off what follows. Its form without leading slashes
    /// is also stripped from anywhere in the line.
    /// </summary>
    public const string MultilinePreserveMarker = "//Dorbevo multiline preserve";

    /// <summary>
    /// Searches the statement starting at startIndex for the first line whose trailing comment
    /// contains text, and gives that line's index in foundIndex. Blank lines and whole-line
    /// comments are skipped, so only comments that follow code count. The scan stops when the
    /// tracker reports the statement ended, or when a later line is not taken up by the tracker
    /// while its depth is zero. A startIndex past the end gives false and -1.
    /// </summary>
    public static bool FindCommentInStatement(List<string> lines, string text, int startIndex, out int foundIndex)
    {
        if (startIndex > lines.Count - 1)
        {
            foundIndex = -1;
            return false;
        }

        // One tracker follows the whole scan, so its brace depth carries from line to line.
        StatementTracker tracker = new StatementTracker(2);

        for (int i = startIndex; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || StringHelper.StartsWithText(line, CommentHelper.LineCommentStart))
                continue;

            // The comment is cut off before the tracker sees the line, so braces or semicolons
            // inside comment text are not counted.
            CommentHelper.SplitComment(ref line, out string comment);
            // The break on an ended statement comes before the comment test below, so the line
            // that closes the statement is never searched itself.
            if (tracker.Process(line, out bool ended))
            {
                if (ended)
                    break;
            }
            else if (i > startIndex && tracker.Depth == 0)
                break;
            if (comment.Length > 0 && TextHelper.FindOutside(comment, text, 0, false, true) > -1)
            {
                foundIndex = i;
                return true;
            }
        }
        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Reports whether the code line found by PreviousCodeLine before index starts with if, else,
    /// for or while, or with foreach when the C# target is active. Index 0, or no earlier code
    /// line, gives false. Only the keyword at the start is tested, not whether that header ends
    /// with a brace.
    /// </summary>
    public static bool FollowsBracelessHeader(List<string> lines, int index)
    {
        if (index > 0)
        {
            int previous = LineHelper.PreviousCodeLine(lines, index - 1);
            if (previous > -1)
            {
                string previousLine = lines[previous].Trim();
                // The && binds tighter than ||, so foreach needs App.CSharpTarget while if, else,
                // for and while match for every target.
                if (TextHelper.MatchesAt(previousLine, 0, Keywords.If, false, false, true) || TextHelper.MatchesAt(previousLine, 0, Keywords.Else, false, false, true) || TextHelper.MatchesAt(previousLine, 0, Keywords.For, false, false, true) || (App.CSharpTarget && TextHelper.MatchesAt(previousLine, 0, Keywords.ForEach, false, false, true) || TextHelper.MatchesAt(previousLine, 0, Keywords.While, false, false, true)))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Cuts line after splitIndex: the head, up to and including splitIndex, stays in line, and the
    /// trimmed rest is inserted at lineIndex + 1 with an indent chosen from the shapes of head and
    /// rest. insertedCount counts inserted lines, pendingComment is attached to the moved text and
    /// then cleared, and indentStack supplies the indent for a rest that starts with '}'. When the
    /// line above is not a braceless header, "    a(); b();" split at the first ';' leaves "
    /// a();" and inserts "    b();" at the same indent.
    /// </summary>
    public static void SplitLineAfter(ref string line, int splitIndex, List<string> lines, int lineIndex, ref int insertedCount, ref string pendingComment, Stack<string> indentStack)
    {
        // Nothing is split when splitIndex is -1 or points at the last character, because there
        // would be no rest to move.
        if (splitIndex <= -1 || splitIndex >= line.Length - 1)
            return;

        // The count is raised before the while check and lowered again inside it, so it stays
        // unchanged when nothing is inserted.
        insertedCount++;
        string rest = line.Substring(splitIndex + 1).TrimStart();
        // A while header whose rest is only ";" keeps its empty-body semicolon on the same line.
        if (rest.TrimEnd() == ";" && TextHelper.MatchesAt(line, 0, Keywords.While, true, false, true))
        {
            insertedCount--;
            return;
        }
        line = line.Substring(0, splitIndex + 1).TrimEnd();
        // The chain below picks the indent of the new line, and the first matching rule wins, so
        // its order matters. A head ending in '{' indents one unit. A rest starting with case,
        // default: or else steps back one unit. A head ending in ';' (or ',' for Java) keeps the
        // same indent, and a case or default label ending in ':' indents. A head that matches none
        // of these rules and does not end a statement is treated as a header, and its body moves
        // one unit in.
        bool indent;
        bool outdent = false;
        bool closesBlock = false;
        if (StringHelper.StartsWithChar(rest, '}'))
        {
            closesBlock = true;
            indent = false;
        }
        else if (StringHelper.EndsWithChar(line, '{'))
            indent = true;
        else if (StringHelper.StartsWithChar(rest, '{'))
            indent = false;
        else if (StringHelper.EndsWithChar(line, '}'))
            indent = false;
        else if (App.JavaTarget && rest.Contains("->") && (TextHelper.MatchesAt(rest, 0, Keywords.Case, true, false, true) || TextHelper.MatchesAt(rest, 0, Keywords.Default, true, false, true)))
            indent = false;
        else if (TextHelper.MatchesAt(rest, 0, Keywords.Case + " ", true, true, true) || TextHelper.MatchesAt(rest, 0, Keywords.Default + ":", true, true, true))
        {
            // Classic case and default labels sit one unit left of the statements before them, so
            // the rest steps back. A Java arrow case, tested just above, keeps the head's indent
            // instead.
            outdent = true;
            indent = false;
        }
        else if (TextHelper.MatchesAt(rest, 0, Keywords.Else + " ", true, true, true) || rest.Trim() == Keywords.Else)
        {
            // An else after the split-off head belongs to the header above that head, so it also
            // steps back one unit.
            outdent = true;
            indent = false;
        }
        else if (StringHelper.EndsWithChar(line, ';'))
            indent = false;
        else if (App.JavaTarget && StringHelper.EndsWithChar(line, ','))
            indent = false;
        else if (StringHelper.EndsWithChar(line, ':'))
        {
            // Only a case or default label ending in ':' indents what follows. Other heads ending
            // in ':' keep the same indent.
            if (TextHelper.MatchesAt(line, 0, Keywords.Case + " ", true, true, true) || TextHelper.MatchesAt(line, 0, Keywords.Default, true, true, true))
                indent = true;
            else
                indent = false;
        }
        else if (StatementInfo.EndsStatement(line))
            indent = false;
        else
            indent = true;

        // When the head is the single body of a braceless header on the previous line, a rest that
        // would keep the head's indent is stepped back to the header's level. With a four-space
        // Indentation.Unit, after "if (a)" with head "    x();", the rest "y();" is inserted with
        // no indent.
        if (!indent && !outdent && lineIndex > 0 && StatementInfo.IsBracelessHeader(lines[lineIndex - 1]))
            outdent = true;

        // The pending comment goes with the last piece of the split, so it stays at the end of the
        // original text.
        if (pendingComment.Length > 0)
        {
            rest = rest + " " + CommentHelper.TrailingCommentStart + pendingComment;
            pendingComment = "";
        }

        // A rest starting with '}' takes the indent on top of indentStack. The stack is only
        // peeked, so its contents are left to the caller. With an empty stack the rest falls
        // through to the ordinary placement with indent off.
        if (closesBlock && indentStack.Count > 0)
        {
            lines.Insert(lineIndex + 1, indentStack.Peek() + rest);
            return;
        }
        if (outdent)
        {
            // One unit is removed from the head's indent, and an indent no longer than one unit
            // becomes empty. With a four-space unit, eight spaces become four and four become
            // none.
            string indentText = TextHelper.GetIndent(line);
            if (indentText.Length > Indentation.Unit.Length)
                indentText = TextHelper.RemoveIndent(indentText, Indentation.Unit.Length);
            else
                indentText = "";
            lines.Insert(lineIndex + 1, indentText + rest);
            return;
        }
        // Ordinary placement uses the head's indent, plus one unit when indent is set.
        lines.Insert(lineIndex + 1, TextHelper.GetIndent(line) + (indent ? Indentation.Unit : "") + rest);
    }

    /// <summary>
    /// Collects the text between each pair of square brackets in order, with "-1" standing for
    /// empty brackets, so "int[3][]" gives "3" and "-1". An unclosed bracket ends the scan.
    /// </summary>
    public static List<string> GetArrayDimensions(string text)
    {
        List<string> dimensions = new List<string>();
        int open = text.IndexOf('[');
        while (open > -1)
        {
            int close = BracketHelper.FindClose(text, open);
            if (close > -1)
            {
                string size = BracketHelper.Between(text, open, close);
                if (size.Length == 0)
                    size = "-1";
                dimensions.Add(size);

                // Once the pair closes at the last character there is nothing left to search.
                if (close == text.Length - 1)
                    open = -1;
                else
                    open = text.IndexOf('[', close);
            }
            else
                open = -1;
        }
        return dimensions;
    }

    public static void SplitBlockCommentEnds(List<string> lines)
    {
        // index starts at -1 and is raised at the top of the loop, so the continue below still
        // advances. lines.Count is read again on each pass, so lines inserted below are visited
        // too.
        int index = -1;
        while (index < lines.Count - 1)
        {
            if (App.CancelRequested)
                return;

            index++;
            if (TextHelper.MatchesAt(lines[index], 0, "//", true, true, true))
                continue;

            int end = -1;
            while (end + 1 < lines[index].Length && lines[index].TrimEnd().Length > 0 && (end = TextHelper.FindOutside(lines[index].TrimEnd(), "*/", end + 1, false, true)) > -1)
            {
                if (App.CancelRequested)
                    return;

                if (end < lines[index].TrimEnd().Length - 2 && lines[index][end + 2] != '/')
                {
                    int start = StringHelper.LastIndexOfText(lines[index], "/*", end);
                    if (start > 0 && lines[index].Substring(0, start).Trim().Length > 0)
                    {
                        lines[index] = lines[index].Substring(0, start) + lines[index].Substring(end + 2);
                        end = start;
                    }
                    else
                    {
                        lines.Insert(index + 1, TextHelper.GetIndent(lines[index]) + lines[index].Substring(end + 2).TrimStart());
                        lines[index] = lines[index].Substring(0, end + 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts the blocks still open after the lines from startIndex to endIndex, counting both
    /// braced blocks and bodies of braceless headers. A '{' line pushes a braced entry. A code line
    /// that comes right after a line IsBracelessHeader accepts pushes an unbraced entry. A '}' line
    /// pops the braced entry along with any unbraced entries below it. Blank lines, lines starting
    /// with CommentHelper.CommentStart and lines starting with '#' are ignored.
    /// </summary>
    public static int GetBracelessDepth(List<string> lines, int startIndex, int endIndex)
    {
        Stack<bool> blocks = new Stack<bool>();
        // afterHeader is set from IsBracelessHeader after each non-brace code line and cleared by
        // a '{', so a braced header does not also push an unbraced entry.
        bool afterHeader = false;

        for (int i = startIndex; i <= endIndex; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || StringHelper.StartsWithText(line, CommentHelper.CommentStart) || StringHelper.StartsWithText(line, "#"))
                continue;

            if (StringHelper.StartsWithChar(line, '{'))
            {
                blocks.Push(true);
                afterHeader = false;
            }
            else if (StringHelper.StartsWithChar(line, '}'))
            {
                if (blocks.Count > 0)
                {
                    blocks.Pop();
                    // A closing brace also closes the braceless bodies that enclosed the braced
                    // block, so their unbraced entries are popped together with it.
                    while (blocks.Count > 0 && !blocks.Peek())
                        blocks.Pop();
                }
            }
            else
            {
                if (afterHeader)
                    blocks.Push(false);
                afterHeader = StatementInfo.IsBracelessHeader(line);
            }
        }
        // Unbraced entries are removed only by a later '}'. If IsBracelessHeader accepts "if (a)"
        // and "if (b)", the lines "if (a)", "if (b)", "x();" return 2.
        return blocks.Count;
    }

    /// <summary>
    /// Returns the index of the last line of the if/else if/else chain whose if header is at
    /// headerIndex. Each branch body is either a single line or a braced block that runs until the
    /// tracker reports it ended. After a body, a line starting "else if(" (spaces ignored) opens
    /// another branch, a line that is exactly the else keyword opens the final branch, and any
    /// other code line ends the chain. The final else body returns as soon as it ends, and running
    /// out of lines returns the last chain line seen.
    /// </summary>
    public static int FindIfChainEnd(List<string> lines, int headerIndex)
    {
        bool expectBody = true;
        bool inBlock = false;
        bool bodyDone = false;
        bool inElse = false;
        int lastIndex = headerIndex;

        // The tracker is fed every code line, including one-line bodies, so its state stays in
        // step across branches.
        StatementTracker tracker = new StatementTracker();
        for (int i = headerIndex + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || StringHelper.StartsWithText(line, CommentHelper.LineCommentStart))
                continue;

            CommentHelper.SplitComment(ref line, out string comment);

            tracker.Process(line, out bool ended);
            // Inside a braced body only the tracker's end signal matters, and the line that closes
            // the block finishes the body.
            if (inBlock)
            {
                if (ended)
                {
                    inBlock = false;
                    if (inElse)
                        return i;
                    bodyDone = true;
                }
            }
            else if (expectBody || inElse)
            {
                expectBody = false;
                // A body line that is "{" or ends with '{' opens a braced body. Any other line is
                // a one-line body.
                if (line == "{" || StringHelper.EndsWithChar(line, '{'))
                {
                    inBlock = true;
                }
                else
                {
                    if (inElse)
                        return i;
                    bodyDone = true;
                }
            }
            else if (bodyDone)
            {
                // Spaces are removed from both sides, so "else if (x)" and "else if(x)" both
                // compare as "elseif(" and match.
                if (StringHelper.StartsWithText(StringHelper.RemoveSpaces(line), StringHelper.RemoveSpaces("else if(")))
                    expectBody = true;
                else if (line == Keywords.Else)
                    inElse = true;
                else
                    return lastIndex;
            }

            // lastIndex moves only on lines the chain takes in, so returning it at an unrelated
            // line gives the end of the previous branch, not that line. Skipped blank and comment
            // lines never move it.
            lastIndex = i;
        }
        return lastIndex;
    }

    public static int FindStatementEnd(List<string> lines, int headerIndex)
    {
        return FindStatementEnd(lines, headerIndex, out bool singleStatement);
    }

    /// <summary>
    /// Finds the last line of the statement or block governed by the header at headerIndex. If
    /// Process returns false for the first code line after the header, that line is a one-line
    /// body: its index is returned and singleStatement is set. Otherwise lines are fed on until the
    /// tracker reports the block ended. If no end is found, the last code line seen is returned, or
    /// headerIndex when no code line follows.
    /// </summary>
    public static int FindStatementEnd(List<string> lines, int headerIndex, out bool singleStatement)
    {
        singleStatement = false;

        StatementTracker tracker = new StatementTracker();
        int lastIndex = headerIndex;

        bool started = false;
        for (int i = headerIndex + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || StringHelper.StartsWithText(line, CommentHelper.LineCommentStart))
                continue;

            CommentHelper.SplitComment(ref line, out string comment);

            if (tracker.Process(line, out bool ended))
            {
                if (ended)
                    return i;
            }
            else if (!started)
            {
                singleStatement = true;
                return i;
            }
            // After the first code line, a false result from Process no longer ends the search, so
            // plain statements inside a braced body are passed over.
            if (!started)
                started = true;
            lastIndex = i;
        }
        return lastIndex;
    }

    /// <summary>
    /// Does what the three-argument FindStatementEnd does, without reporting whether the end was a
    /// one-line body.
    /// </summary>
    public static int FindNextStatementEnd(List<string> lines, int headerIndex)
    {
        StatementTracker tracker = new StatementTracker();
        int lastIndex = headerIndex;

        bool started = false;
        for (int i = headerIndex + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();

            if (line.Length == 0 || StringHelper.StartsWithText(line, CommentHelper.LineCommentStart))
                continue;

            CommentHelper.SplitComment(ref line, out string comment);

            if (tracker.Process(line, out bool ended))
            {
                if (ended)
                    return i;
            }
            else if (!started)
            {
                return i;
            }
            if (!started)
                started = true;
            lastIndex = i;
        }
        return lastIndex;
    }

    /// <summary>
    /// Tells whether the code line before index is a statement that is not a control header. A '{'
    /// line above gives false, and a '}' line above is stepped over to the code line before it.
    /// Case and default labels give false. Otherwise the line, with its comment removed, must fail
    /// IsControlHeader. With no earlier code line the result is false.
    /// </summary>
    public static bool IsAfterBracelessStatement(string line, List<string> lines, int index)
    {
        int previous = LineHelper.PreviousCodeLine(lines, index - 1);
        if (previous > -1)
        {
            if (TextHelper.MatchesAt(lines[previous], 0, '{', true))
                return false;
            if (TextHelper.MatchesAt(lines[previous], 0, '}', true))
                previous = LineHelper.PreviousCodeLine(lines, previous - 1);
            if (!TextHelper.MatchesAt(lines[previous], 0, Keywords.Case, true, false, true) && !TextHelper.MatchesAt(lines[previous], 0, Keywords.Default, true, false, true))
            {
                string previousLine = lines[previous];
                CommentHelper.SplitComment(ref previousLine, out string comment);
                if (!StatementInfo.IsControlHeader(previousLine))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Walks upward from the line before index to find the '{' line that opens the block containing
    /// index. It returns -1 if none is found or cancellation is requested. Only lines starting with
    /// a brace change the depth, which starts at 1. For lines "{", "a();", "{", "}", "b();" and
    /// index 4, depth goes 2, 1, 1, 0, and 0 is returned.
    /// </summary>
    public static int FindBlockStart(List<string> lines, int index)
    {
        int current = index - 1;
        bool found = false;
        int depth = 1;

        for (; current > -1; current--)
        {
            if (App.CancelRequested)
                return -1;

            // IndexOf rules out lines with no brace at all before MatchesAt looks at the start of
            // the line.
            if (lines[current].IndexOf('{') > -1 && TextHelper.MatchesAt(lines[current], 0, '{', true))
                depth -= 1;
            else if (lines[current].IndexOf('}') > -1 && TextHelper.MatchesAt(lines[current], 0, '}', true))
                depth += 1;

            if (depth == 0)
            {
                found = true;
                break;
            }
        }
        if (found)
            return current;
        return -1;
    }

    /// <summary>
    /// Maps a four-digit hexadecimal character code to the letter of its short backslash escape,
    /// ignoring letter case, so "000a" gives 'n' and "0009" gives 't'. Any other code gives '\0',
    /// meaning there is no short escape.
    /// </summary>
    public static char GetEscapeLetter(string code)
    {
        switch (code.ToUpper())
        {
            case "000D":
                return 'r';
            case "000A":
                return 'n';
            case "000C":
                return 'f';
            case "000B":
                return 'v';
            case "0009":
                return 't';
            case "0008":
                return 'b';
            default:
                return '\0';
        }
    }

    /// <summary>
    /// Splits a C-style for header into its initializer, condition and increment, each trimmed,
    /// using the first '(' outside strings and the semicolons SplitOutside accepts. For "for (int i
    /// = 0; i &lt; n; i++)" the parts are "int i = 0", "i &lt; n" and "i++". A header with no '('
    /// or without exactly three parts, such as "for (x : xs)", leaves all three empty.
    /// </summary>
    public static void SplitForHeader(string header, out string initializer, out string condition, out string increment)
    {
        initializer = "";
        condition = "";
        increment = "";

        int open = TextHelper.FindOutside(header, '(', 0);
        if (open == -1)
            return;

        string[] parts = TextHelper.SplitOutside(BracketHelper.ContentsFrom(header, open), ';', false);
        if (parts.Length != 3)
            return;

        initializer = parts[0].Trim();
        condition = parts[1].Trim();
        increment = parts[2].Trim();
    }

    /// <summary>
    /// Short form that never treats the statement as a call and discards the pointer and call
    /// flags.
    /// </summary>
    public static void ParseAssignment(string statement, bool withType, out string target, out string type, out string value)
    {
        ParseAssignment(statement, withType, false, out target, out type, out value, out bool isPointer, out bool isCall);
    }

    /// <summary>
    /// Splits a simple statement into target, optional type and value. Increments and decrements
    /// become plain sums: "i++" and "i += 1" give target "i" and value "i + 1", while "i--" and "i
    /// -= 1" give "i - 1". Otherwise the first '=' divides target from value. With no '=', a
    /// pointer-source single-argument constructor call can be reported through isCall. Anything
    /// else comes back with an empty target and the whole trimmed statement as value.
    /// </summary>
    public static void ParseAssignment(string statement, bool withType, bool allowCall, out string target, out string type, out string value, out bool isPointer, out bool isCall)
    {
        isPointer = false;
        type = "";
        isCall = false;

        if (StringHelper.EndsWithText(statement.TrimEnd(), "++"))
        {
            int operatorIndex = StringHelper.IndexOfText(statement, "++");
            target = statement.Substring(0, operatorIndex).Trim();
            value = target + " + 1";
        }
        else if (StringHelper.EndsWithText(StringHelper.RemoveSpaces(statement), "+=1"))
        {
            // The "+=1" test runs on the statement with spaces removed, so only a literal 1
            // matches. "x += 10" ends with "=10" and falls through to the general '=' split.
            int operatorIndex = StringHelper.IndexOfText(statement, "+=");
            target = statement.Substring(0, operatorIndex).Trim();
            value = target + " + 1";
        }
        else if (StringHelper.EndsWithText(statement.TrimEnd(), "--"))
        {
            int operatorIndex = StringHelper.IndexOfText(statement, "--");
            target = statement.Substring(0, operatorIndex).Trim();
            value = target + " - 1";
        }
        else if (StringHelper.EndsWithText(StringHelper.RemoveSpaces(statement), "-=1"))
        {
            int operatorIndex = StringHelper.IndexOfText(statement, "-=");
            target = statement.Substring(0, operatorIndex).Trim();
            value = target + " - 1";
        }
        else
        {
            int equalsIndex;

            equalsIndex = statement.IndexOf('=');
            if (equalsIndex == -1)
            {
                // A pointer-source declaration such as "Foo* p(bar)" with one argument is read as
                // a constructor call. The value is "bar" and the target comes from WordEndingAt on
                // the text before '('. With withType, the type is the first word when the
                // declaration, with trailing stars and spaces removed, still holds a space. This
                // result is used only when withType found a type or allowCall is set, and
                // isPointer follows any '*' in the declaration.
                if (App.PointerSource && StringHelper.EndsWithChar(statement, ')'))
                {
                    int open = BracketHelper.FindOpen(statement, statement.Length - 1);
                    if (open > -1)
                    {
                        string arguments = BracketHelper.Between(statement, open, statement.Length - 1);
                        if (arguments.Length > 0 && TextHelper.SplitOutside(arguments, ',', false).Length == 1)
                        {
                            value = arguments;
                            string declaration = statement.Substring(0, open).TrimEnd();
                            target = IdentifierHelper.WordEndingAt(declaration, -1);
                            if (withType && declaration.TrimEnd(new char[] { '*', ' ' }).IndexOf(' ') > -1)
                                type = IdentifierHelper.WordStartingAt(declaration, 0);
                            if (withType && type.Length > 0 || allowCall)
                            {
                                isPointer = declaration.IndexOf('*') > -1;
                                isCall = true;
                                return;
                            }
                        }
                    }
                }
                // With no '=' and no call taken, there is no target, only a value.
                target = "";
                value = statement.Trim();
                return;
            }

            value = statement.Substring(equalsIndex + 1).Trim();

            string left = statement.Substring(0, equalsIndex).Trim();

            if (withType)
            {
                // The last space splits type from target, so "unsigned int x" keeps "unsigned int"
                // as the type. For "int *p" with App.PointerSource set, the type is "int",
                // isPointer is set from the leading '*' of "*p", and the target is stripped to
                // "p".
                int space = left.LastIndexOf(' ');
                if (space > -1)
                {
                    type = left.Substring(0, space).Trim();
                    if (StringHelper.EndsWithChar(type, '*'))
                        isPointer = true;
                    if (App.CppLikeSource)
                        type = type.TrimEnd(new char[] { '*', ' ' });
                    target = left.Substring(space + 1).Trim();
                    if (App.PointerSource || App.CSharpTarget)
                    {
                        if (StringHelper.StartsWithChar(target, '*'))
                            isPointer = true;
                    }

                    if (App.CppSource || App.PointerSource)
                    {
                        target = target.TrimStart(new char[] { '*', ' ' });
                    }
                }
                else
                    target = left;
            }
            else
                target = left;
        }
    }

    /// <summary>
    /// Splits the left side of the first '=' into type and name at its last space, dropping
    /// trailing '*' from the type for C++-like sources. "List&lt;int&gt; xs = a" gives type
    /// "List&lt;int&gt;" and name "xs". When that last space lies inside angle brackets, as in
    /// "Map&lt;A, B&gt; = y", the type is empty and the name is the whole left side. With no '=',
    /// both outputs are empty.
    /// </summary>
    public static void ParseDeclaration(string statement, out string name, out string type)
    {
        int equalsIndex = statement.IndexOf('=');
        if (equalsIndex == -1)
        {
            name = "";
            type = "";
            return;
        }

        string left = statement.Substring(0, equalsIndex).Trim();

        int space = left.LastIndexOf(' ');
        if (space > -1 && !BracketHelper.IsInside(left, space, BracketKind.Angle))
        {
            if (App.CppLikeSource)
                type = left.Substring(0, space).Trim().TrimEnd(new char[] { '*', ' ' });
            else
                type = left.Substring(0, space).Trim().TrimEnd();

            name = left.Substring(space + 1).Trim();
            return;
        }
        type = "";
        name = left;
    }

    /// <summary>
    /// Pulls the type expression from the end of text, choosing a case by its last non-space
    /// character. A trailing ']' keeps the brackets together with the word before them, including a
    /// generic list when '&gt;' precedes them, or, for the C# target, a parenthesised tuple when
    /// ')' does. A trailing '&gt;', or any other ending, takes the word before the end with a
    /// leading "new " removed. For the VB target, a trailing ')' is handled separately. The text
    /// must hold at least one non-space character.
    /// </summary>
    public static string GetTypeExpression(string text)
    {
        text = text.TrimEnd(new char[] { ' ' });

        if (text[text.Length - 1] == ']')
        {
            int open = BracketHelper.FindOpenSquare(text, text.Length - 1);
            string beforeBracket = text.Substring(0, open);
            if (TextHelper.MatchesBefore(beforeBracket, -1, '>', true))
            {
                int close = beforeBracket.LastIndexOf('>');

                int genericOpen = BracketHelper.FindOpen(beforeBracket, close);
                if (genericOpen > -1)
                {
                    // When the character before '<' is a space, one space is kept between the word
                    // and the generic list.
                    bool spaced = text[genericOpen - 1] == ' ';
                    return IdentifierHelper.WordEndingAt(beforeBracket.Substring(0, genericOpen), -1) + (spaced ? " " : "") + text.Substring(genericOpen);
                }
                // Returns "" when no opening bracket is found for the generic list or the tuple.
                return "";
            }
            else if (App.CSharpTarget && TextHelper.MatchesBefore(beforeBracket, -1, ')', true))
            {
                int close = beforeBracket.LastIndexOf(')');
                int parenOpen = BracketHelper.FindOpen(beforeBracket, close);
                if (parenOpen > -1)
                    return beforeBracket.Substring(parenOpen).TrimEnd() + text.Substring(open);
                return "";
            }
            else
            {
                // The same spacing rule applies to a plain array type: one space is kept if the
                // text had a space before '['.
                bool spaced = text[open - 1] == ' ';
                return IdentifierHelper.WordEndingAt(beforeBracket, -1) + (spaced ? " " : "") + text.Substring(open);
            }
        }
        else if (text[text.Length - 1] == '>')
        {
            string word = LineHelper.WordBefore(text, text.Length, ScanOptions.None);
            if (StringHelper.StartsWithText(word, LanguageWords.New + " "))
                word = word.Substring((LanguageWords.New + " ").Length);
            return word;
        }
        else if (App.VbTarget && text[text.Length - 1] == ')')
        {
            int open = BracketHelper.FindOpen(text, text.Length - 1);
            if (open == -1)
                return "";
            else if (TextHelper.MatchesAt(text, open, "(Of ", false, true, true))
            {
                string word = LineHelper.WordBefore(text, text.Length, ScanOptions.None);
                if (StringHelper.StartsWithText(word, LanguageWords.New + " "))
                    word = word.Substring((LanguageWords.New + " ").Length);
                return word;
            }
            // For the VB target, a trailing group "(Of ...)" yields the word before the end. Any
            // other parenthesised tail is returned itself, from '(' to the end.
            return text.Substring(open, text.Length - open);
        }
        else
        {
            string word = LineHelper.WordBefore(text, text.Length, ScanOptions.None);
            if (StringHelper.StartsWithText(word, LanguageWords.New + " "))
                word = word.Substring((LanguageWords.New + " ").Length);
            return word;
        }
    }

    /// <summary>
    /// Drops the header at index together with the braces of the block it governs, keeping the
    /// body. The header is replaced through line by "ignore". The line where the tracker reports
    /// the block ended, and a '{' line at tracker depth 1, are overwritten with "ignore". Every
    /// other code line on the way is outdented by Options.Current.IndentSize, while skipped blank
    /// and whole-line comment lines keep their indent.
    /// </summary>
    public static void RemoveStatement(ref string line, List<string> lines, int index)
    {
        line = "ignore";
        StatementTracker tracker = new StatementTracker();
        for (int i = index + 1; i < lines.Count; i++)
        {
            string current = lines[i].Trim();

            if (current.Length == 0 || StringHelper.StartsWithText(current, CommentHelper.LineCommentStart))
                continue;

            CommentHelper.SplitComment(ref current, out string comment);

            if (tracker.Process(current, out bool ended))
            {
                if (ended)
                {
                    lines[i] = "ignore";
                    return;
                }
                else if (current == "{" || StringHelper.EndsWithChar(current, '{'))
                {
                    // Only the brace that opens the outer block is dropped. Braces of nested
                    // blocks at greater depth stay and are outdented like the body.
                    if (tracker.Depth == 1)
                    {
                        lines[i] = "ignore";
                        continue;
                    }
                }
            }

            lines[i] = TextHelper.RemoveIndent(lines[i], Options.Current.IndentSize);
        }
    }

    /// <summary>
    /// Tells whether typeName at position in text is the type of a cast. In the parenthesised form
    /// the name must sit alone between '(' and ')', and the character after ')' must begin an
    /// operand. What precedes '(' must be the start of text, the word return, or a character that
    /// is not a letter, digit or underscore. "x = (int) y" passes, while "f(int) y" fails because a
    /// letter precedes '('. The C# form "as T?" and a C++ "_cast&lt;" before the name also count.
    /// The name must not end the text.
    /// </summary>
    public static bool IsParenthesizedCast(string text, string typeName, int position)
    {
        if (position + typeName.Length < text.Length)
        {
            if (TextHelper.PreviousNonSpace(text, position - 1) == '(' && TextHelper.NextNonSpace(text, position + typeName.Length) == ')')
            {
                int open = text.LastIndexOf('(', position - 1);
                int close = text.IndexOf(')', position + typeName.Length);

                if (close + 1 < text.Length)
                {
                    char next = TextHelper.NextNonSpace(text, close + 1);
                    // An operand can start with an identifier character, a digit, a quote or '('.
                    // Anything else after ')' means the parentheses are not read as a cast.
                    if (IdentifierHelper.IsIdentifierChar(next) || char.IsDigit(next) || next == '"' || next == '(')
                    {
                        if (open == 0)
                            return true;
                        else
                        {
                            char previous = TextHelper.PreviousNonSpace(text, open - 1);
                            if (IdentifierHelper.IsLetter(previous))
                            {
                                if (TextHelper.MatchesBefore(text, open - 1, LanguageWords.Return, true, false, true))
                                    return true;
                            }
                            else if (!char.IsDigit(previous) && previous != '_')
                                return true;
                        }
                    }
                }
            }
            else if (App.CSharpTarget && text[position + typeName.Length] == '?')
            {
                if (TextHelper.MatchesBefore(text, position - 1, " as ", false, true, true))
                    return true;
            }
            if (App.CppSource || App.CliSource)
            {
                if (position > 0)
                {
                    string before = text.Substring(0, position).TrimEnd();
                    if (before.Length > 0 && before[before.Length - 1] == '<')
                    {
                        if (StringHelper.EndsWithText(before, "_cast<"))
                            return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True for a line starting with "if(" once spaces are removed, such as "if (x)" or "  if(x)
    /// y();".
    /// </summary>
    public static bool IsIfStatement(string line)
    {
        return line.IndexOf('(') > -1 && StringHelper.StartsWithText(StringHelper.RemoveSpaces(line.TrimStart()), "if(");
    }

    /// <summary>
    /// True only for "else if (" or "else if(" at the start of the line, the single-space and
    /// no-space forms.
    /// </summary>
    public static bool IsElseIfStatement(string line)
    {
        return line.IndexOf('(') > -1 && (TextHelper.MatchesAt(line, 0, "else if (", true, true, true) || TextHelper.MatchesAt(line, 0, "else if(", true, true, true));
    }

    /// <summary>
    /// Tells a do-while tail such as "} while (x);", reported through isDoWhileEnd, from a while
    /// header such as "while (x)", reported through isWhileLoop. Both need a '(', and spaces are
    /// ignored in the test. The tail test comes first, and a line that starts with '}' can never
    /// count as a loop header.
    /// </summary>
    public static bool IsWhileStatement(string line, out bool isWhileLoop, out bool isDoWhileEnd)
    {
        isWhileLoop = false;
        isDoWhileEnd = false;

        if (line.IndexOf('(') == -1)
            return false;

        string compact = StringHelper.RemoveSpaces(line.TrimStart());

        if (line.IndexOf('}') > -1 && StringHelper.StartsWithText(compact, "}while"))
        {
            isDoWhileEnd = true;
            return true;
        }
        if (StringHelper.StartsWithText(compact, "while("))
        {
            isWhileLoop = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only for a for header that ends with ')', so "for (...) {" or a header with its body on
    /// the same line gives false.
    /// </summary>
    public static bool IsForStatement(string line)
    {
        return line.IndexOf('(') > -1 && line[line.Length - 1] == ')' && StringHelper.StartsWithText(StringHelper.RemoveSpaces(line.TrimStart()), "for(");
    }

    /// <summary>
    /// Inserts line just after the '{' that opens the block following lines[index], and reports
    /// whether it did. lines[index] itself is left in place. This needs an earlier and a later
    /// line, a previous line that neither ends with ';' nor starts with "//", and a next line
    /// starting with '{'. With App.KeepDirectiveComments set, lines starting "//#" or "///#" are
    /// never moved.
    /// </summary>
    public static bool InsertAfterOpeningBrace(List<string> lines, string line, int index)
    {
        if (index > 0 && index + 1 < lines.Count)
        {
            if (!App.KeepDirectiveComments || !TextHelper.MatchesAt(line, 0, "//#", true, true, true))
            {
                if (!App.KeepDirectiveComments || !TextHelper.MatchesAt(line, 0, "///#", true, true, true))
                {
                    if (!TextHelper.MatchesBefore(lines[index - 1], -1, ';', true) && !TextHelper.MatchesAt(lines[index - 1], 0, "//", true, true, true))
                    {
                        if (TextHelper.MatchesAt(lines[index + 1], 0, '{', true))
                        {
                            lines.Insert(index + 2, line);
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Drops the semicolon after a closing brace when the line is just "};" or its '}' has no
    /// opening brace earlier on the same line. A block-closing "};" becomes "}", while "int[] a = {
    /// 1 };" keeps its semicolon. trimmed is set whenever this case applies.
    /// </summary>
    public static void TrimBlockSemicolon(ref string line, out bool trimmed)
    {
        trimmed = false;
        if (TextHelper.MatchesBefore(line, -1, "};", true, true, true))
        {
            if (line.Trim().Length == 2 || BracketHelper.FindOpen(line.Trim(), line.Trim().Length - 2) == -1)
            {
                trimmed = true;
                line = line.TrimEnd(new char[] { ';' });
            }
        }
    }

    /// <summary>
    /// Removes every variable recorded at line or later. Walking backwards keeps RemoveAt from
    /// shifting entries not yet visited.
    /// </summary>
    public static void RemoveVariablesFrom(int line, List<VariableInfo> variables)
    {
        for (int i = variables.Count - 1; i >= 0; i--)
        {
            if (variables[i].Line >= line)
                variables.RemoveAt(i);
        }
    }

    /// <summary>
    /// Handles MultilinePreserveMarker on one line. At the start of the line, the indent is
    /// normalised, the marker removed and isPreserved set. Later in the line, everything after the
    /// marker goes to trailing and the line is cut before it. Finally, any leftover marker text
    /// without its leading slashes is removed. Lines of at most one character after trimming are
    /// returned unchanged.
    /// </summary>
    public static void ExtractMultilineMarker(ref string line, out string trailing, out bool isPreserved, out bool reserved)
    {
        trailing = "";
        isPreserved = false;
        reserved = false;

        if (line.Trim().Length <= 1)
            return;

        if (TextHelper.MatchesAt(line, 0, MultilinePreserveMarker, true, true, true))
        {
            // The indent is normalised first, and the marker is then cut from the start of the
            // trimmed text while that indent is kept.
            line = TextHelper.NormalizeIndent(line);
            line = TextHelper.GetIndent(line) + line.TrimStart().Substring(MultilinePreserveMarker.Length);
            isPreserved = true;
        }
        else
        {
            int markerIndex = StringHelper.IndexOfText(line, MultilinePreserveMarker);

            if (markerIndex > -1)
            {
                trailing = line.Substring(markerIndex).Substring(MultilinePreserveMarker.Length);
                line = line.Substring(0, markerIndex).TrimEnd();
            }
        }
        line = TextHelper.ReplaceText(line, MultilinePreserveMarker.TrimStart(new char[] { '/' }), "", true, false, true);
    }

    /// <summary>
    /// Tidies spacing in one line through plain text replacements. It spaces "=new", "return(" and
    /// "throw(", closes up spaces inside brackets and before commas, and drops a trailing comma
    /// before '}'. It also rejoins split operators, separates "++" and "--" from a following
    /// comparison, and completes "2." as "2.0" for pointer sources and Java. A space is added after
    /// '&gt;' or ']' when an identifier follows. A chained "a = b += c" is reduced, and for VB
    /// sources this can insert a line after the current one and advance index.
    /// </summary>
    public static void NormalizeSpacing(ref string line, List<string> lines, ref int index)
    {
        if (line.IndexOf('=') > -1)
        {
            line = TextHelper.ReplaceText(line, " =new ", " = new ", true, false, true);
            line = TextHelper.ReplaceText(line, "=new ", " = new ", true, false, true);

            // For the C# target, the space that the replacements above put into "??=new" is taken
            // back out.
            if (App.CSharpTarget)
                line = TextHelper.ReplaceText(line, "?? = new", "??= new", true, false, true);
        }

        if (line.IndexOf('(') > -1)
        {
            // "return(x)" and "throw(x)" get a space before the first '(', giving "return (x)".
            if (TextHelper.MatchesAt(line, 0, "return(", true, true, true) || TextHelper.MatchesAt(line, 0, "throw(", true, true, true))
            {
                int open = line.IndexOf('(');
                line = line.Insert(open, " ");
            }
        }

        line = TextHelper.ReplaceText(line, "< =", "<=", true, false, true);
        line = TextHelper.ReplaceText(line, "> =", ">=", true, false, true);
        line = TextHelper.ReplaceText(line, ") (", ")(", true, false, true);
        line = TextHelper.ReplaceText(line, "( ", "(", true, false, true);

        // Each " )" outside strings loses its space unless only whitespace comes before it. "f(a
        // )" becomes "f(a)", while a line that is just an indented ")" keeps its indent.
        int spaceBeforeParen = -1;
        while ((spaceBeforeParen = TextHelper.FindOutside(line, " )", spaceBeforeParen + 1, false, true)) > -1)
        {
            if (line.Substring(0, spaceBeforeParen).Trim().Length > 0)
            {
                line = line.Remove(spaceBeforeParen, 1);
            }
        }
        line = TextHelper.ReplaceText(line, "] [", "][", true, false, true);
        line = TextHelper.ReplaceText(line, "[ ", "[", true, false, true);
        line = TextHelper.ReplaceText(line, " ]", "]", true, false, true);
        line = TextHelper.ReplaceText(line, ", ]", ",]", true, false, true);
        line = TextHelper.ReplaceText(line, "[ ]", "[]", true, false, true);
        line = TextHelper.ReplaceText(line, ") [", ")[", true, false, true);
        line = TextHelper.ReplaceText(line, " ,", ",", true, false, true);
        line = TextHelper.ReplaceText(line, ",}", "}", true, false, true);
        line = TextHelper.ReplaceText(line, ", }", "}", true, false, true);

        // Pointer sources rejoin "+ +", "- -", "+ =", "- =" and "> >", and split "+++" into "+ ++"
        // and "---" into "- --".
        if (App.PointerSource)
        {
            line = TextHelper.ReplaceText(line, "+ +", "++", true, false, true);
            line = TextHelper.ReplaceText(line, "- -", "--", true, false, true);
            line = TextHelper.ReplaceText(line, "+ =", "+=", true, false, true);
            line = TextHelper.ReplaceText(line, "- =", "-=", true, false, true);
            line = TextHelper.ReplaceText(line, "+++", "+ ++", true, false, true);
            line = TextHelper.ReplaceText(line, "---", "- --", true, false, true);
            line = TextHelper.ReplaceText(line, "> >", ">>", true, false, true);
        }
        else if (App.CSharpTarget)
        {
            line = TextHelper.ReplaceText(line, "+ =", "+=", true, false, true);
            line = TextHelper.ReplaceText(line, "- =", "-=", true, false, true);
            // For the C# target, "++=" and "--=" are pulled apart into "++ =" and "-- =".
            line = TextHelper.ReplaceText(line, "++=", "++ =", true, false, true);
            line = TextHelper.ReplaceText(line, "--=", "-- =", true, false, true);
        }

        // These splits keep a trailing "++" or "--" apart from a following '>', '<', '=' or '!',
        // so "i-->0" becomes "i-- >0".
        line = TextHelper.ReplaceText(line, "-->", "-- >", true, false, true);
        line = TextHelper.ReplaceText(line, "++>", "++ >", true, false, true);
        line = TextHelper.ReplaceText(line, "--<", "-- <", true, false, true);
        line = TextHelper.ReplaceText(line, "++<", "++ <", true, false, true);
        line = TextHelper.ReplaceText(line, "--=", "-- =", true, false, true);
        line = TextHelper.ReplaceText(line, "--!", "-- !", true, false, true);
        line = TextHelper.ReplaceText(line, "++=", "++ =", true, false, true);
        line = TextHelper.ReplaceText(line, "++!", "++ !", true, false, true);

        // Looks for the first compound assignment, checking "+=", then "-=", "*=" and "/=" in that
        // order, and then examines any plain '=' before it.
        int compoundIndex = StringHelper.IndexOfText(line, "+=");
        if (compoundIndex == -1)
            compoundIndex = StringHelper.IndexOfText(line, "-=");
        if (compoundIndex == -1)
            compoundIndex = StringHelper.IndexOfText(line, "*=");
        if (compoundIndex == -1)
            compoundIndex = StringHelper.IndexOfText(line, "/=");

        if (compoundIndex > -1)
        {
            string beforeOperator = line.Substring(0, compoundIndex);
            int equalsIndex = beforeOperator.IndexOf('=');
            if (equalsIndex > -1 && equalsIndex + 1 < line.Length)
            {
                string left = beforeOperator.Substring(0, equalsIndex).Trim();
                string right = beforeOperator.Substring(equalsIndex + 1).Trim();

                // When the same name sits on both sides of that earlier '=', the extra assignment
                // is dropped, so "x = x += 1" becomes "x += 1".
                if (left == right)
                    line = TextHelper.GetIndent(line) + left + " " + line.Substring(compoundIndex);
                else if (App.VbSource && IdentifierHelper.IsIdentifier(left) && IdentifierHelper.IsIdentifier(right) && !BracketHelper.IsInside(line, equalsIndex, BracketKind.Round) && !BracketHelper.IsInside(line, compoundIndex, BracketKind.Round))
                {
                    // For VB sources with two plain identifiers outside parentheses, "a = b += 1"
                    // is split. The line becomes "b += 1", "a = b;" is inserted right after it,
                    // and index is moved onto the inserted line.
                    int rightIndex = StringHelper.IndexOfText(line, right, equalsIndex + 1);
                    line = TextHelper.GetIndent(line) + line.Substring(rightIndex);
                    index += 1;
                    lines.Insert(index, TextHelper.GetIndent(line) + left + " = " + right + ";");
                }
            }
        }

        // For pointer sources and Java, a number ending in a bare '.' gets a 0 after the dot, so
        // "2." becomes "2.0" and "3.f" becomes "3.0f". The search starts at position 1, so
        // line[dot - 1] is valid. A dot at the very end stops the pass, and so does a Java import
        // line.
        if (App.PointerSource || App.JavaTarget)
        {
            int dot = 0;
            while ((dot = TextHelper.FindOutside(line, '.', dot + 1)) > 0)
            {
                if (App.CancelRequested)
                    return;
                if (dot + 1 == line.Length)
                    break;
                if (char.IsDigit(line[dot - 1]))
                {
                    string number = LineHelper.WordBefore(line, dot, ScanOptions.None);
                    if (number.Length != 0 && NumberHelper.IsNumber(number))
                    {
                        char next = line[dot + 1];
                        if (next == 'f' || next == 'F')
                        {
                            char afterSuffix = dot + 2 < line.Length ? line[dot + 2] : ' ';
                            if (!char.IsDigit(afterSuffix) && afterSuffix != '(' && afterSuffix != '[' && !IdentifierHelper.IsIdentifierChar(afterSuffix) && NumberHelper.IsNumber(LineHelper.WordBefore(line, dot, ScanOptions.None)))
                            {
                                if (App.JavaTarget && TextHelper.MatchesAt(line, 0, "import ", true, true, true))
                                    break;

                                line = line.Insert(dot + 1, "0");
                            }
                        }
                        else if (!char.IsDigit(next) && !IdentifierHelper.IsIdentifierChar(next))
                        {
                            if (App.JavaTarget && TextHelper.MatchesAt(line, 0, "import ", true, true, true))
                                break;

                            line = line.Insert(dot + 1, "0");
                        }
                    }
                }
            }
        }
        // A space before the final semicolon is removed, so "x = 1 ;" becomes "x = 1;", unless the
        // line is only a semicolon.
        if (StringHelper.EndsWithText(line, " ;") && line.Trim() != ";")
        {
            line = line.TrimEnd(new char[] { ';' }).TrimEnd() + ";";
        }
        // A '>' outside strings that is directly followed by an identifier character gets a space
        // after it, so "List<int>x" becomes "List<int> x".
        int angle = -1;
        while ((angle = TextHelper.FindOutside(line, '>', angle + 1)) > -1)
        {
            if (App.CancelRequested)
                return;
            if (angle + 1 < line.Length && IdentifierHelper.IsIdentifierChar(line[angle + 1]))
            {
                line = line.Insert(angle + 1, " ");
            }
        }

        // The same is done after ']' for the Java and C# targets, turning "int[]a" into "int[] a".
        if (App.JavaTarget || App.CSharpTarget)
        {
            int bracket = -1;
            while ((bracket = TextHelper.FindOutside(line, ']', bracket + 1)) > -1)
            {
                if (App.CancelRequested)
                    return;
                if (bracket + 1 < line.Length && IdentifierHelper.IsIdentifierChar(line[bracket + 1]))
                {
                    line = line.Insert(bracket + 1, " ");
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the first "== 0" at or after end, relative to the span from start to end. A '!'
    /// just before the span is folded in: "if (!x == 0)" with x at 5 becomes "if (x &gt; 0)", and
    /// start and end each move back one. They move back one more when that leaves a double space
    /// before start. Without a '!', a further comparison with a boolean literal is folded. "x == 0
    /// == false" becomes "x &gt; 0", and "x == 0 == true" becomes "x == 0".
    /// </summary>
    public static void InvertZeroComparison(ref string text, ref int start, ref int end)
    {
        int comparison = StringHelper.IndexOfText(text, "== 0", end);
        if (start > 0 && TextHelper.PreviousNonSpace(text, start - 1) == '!')
        {
            // The "==" is replaced before the '!' is removed. It lies after the span, so the
            // shorter text does not move the '!' position found next.
            text = TextHelper.ReplaceAt(text, comparison, 2, ">");
            int bang = text.LastIndexOf('!', start - 1);
            text = text.Remove(bang, 1);
            start = start - 1;
            end = end - 1;
            if (TextHelper.MatchesBefore(text, start - 1, "  ", false, true, true))
            {
                text = text.Remove(start - 1, 1);
                start = start - 1;
                end = end - 1;
            }
        }
        else
        {
            // afterZero points just past "== 0", which is where a further boolean comparison is
            // looked for.
            int afterZero = comparison + "== 0".Length;

            // VB and VB-like sources spell the literals with a capital letter, as False and True.
            if (App.VbSource || App.VbLikeSource)
            {
                if (TextHelper.MatchesAt(text, afterZero, "== False", true, true, true))
                {
                    int literalEnd = StringHelper.IndexOfText(text, "False", afterZero) + "False".Length;
                    text = TextHelper.ReplaceAt(text, comparison, literalEnd - comparison, "> 0");
                }
                else if (TextHelper.MatchesAt(text, afterZero, "== True", true, true, true))
                {
                    int literalEnd = StringHelper.IndexOfText(text, "True", afterZero) + "True".Length;
                    text = TextHelper.ReplaceAt(text, comparison, literalEnd - comparison, "== 0");
                }
            }
            else
            {
                if (TextHelper.MatchesAt(text, afterZero, "== false", true, true, true))
                {
                    int literalEnd = StringHelper.IndexOfText(text, "false", afterZero) + "false".Length;
                    text = TextHelper.ReplaceAt(text, comparison, literalEnd - comparison, "> 0");
                }
                else if (TextHelper.MatchesAt(text, afterZero, "== true", true, true, true))
                {
                    int literalEnd = StringHelper.IndexOfText(text, "true", afterZero) + "true".Length;
                    text = TextHelper.ReplaceAt(text, comparison, literalEnd - comparison, "== 0");
                }
            }
        }
    }

    /// <summary>
    /// Detects an assignment written inside a condition. The span from start to end must follow '('
    /// and be followed by an '=' that is not "==", App.NoInlineAssignments must be off, and a text
    /// starting with for is excluded. open is the nearest '(' before start, and close is what
    /// BracketHelper.FindClose returns for it. For "if ((c = next()) != 0)" with c as the span,
    /// open and close surround "c = next()".
    /// </summary>
    public static bool IsAssignmentInCondition(string text, int start, int end, out int open, out int close)
    {
        open = -1;
        close = -1;

        if (!App.NoInlineAssignments && start > 0 && TextHelper.PreviousNonSpace(text, start - 1) == '(' && end < text.Length && TextHelper.NextNonSpace(text, end) == '=' && !TextHelper.MatchesAt(text, end, "==", true, true, true))
        {
            open = text.LastIndexOf('(', start - 1);
            close = BracketHelper.FindClose(text, open);
            if (close > -1 && !TextHelper.MatchesAt(text, 0, Keywords.For, true, false, true))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Removes only the first variable with the given name. Later entries with the same name stay.
    /// </summary>
    public static void RemoveVariable(string name, List<VariableInfo> variables)
    {
        for (int i = 0; i < variables.Count; i++)
        {
            if (variables[i].Name == name)
            {
                variables.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Decides whether the parentheses opening at openIndex form a cast "(Type) operand". On
    /// success, closeIndex is the ')' position, castType is the cleaned type, and operand is the
    /// word LineHelper.WordAfter finds after ')'. On failure, closeIndex is -1. In order, the steps
    /// clean the type, check what precedes '(', check the type's shape, and then check the operand.
    /// text is passed by ref because a few language cases rewrite it. "x = (int)y;" with openIndex
    /// 4 gives true, close 8, castType "int" and operand "y".
    /// </summary>
    public static bool TryParseCast(ref string text, int openIndex, out int closeIndex, out string castType, out string operand)
    {
        closeIndex = -1;
        castType = "";
        operand = "";

        if (openIndex == -1)
            return false;

        int close = BracketHelper.FindClose(text, openIndex);
        if (close == -1)
            return false;

        // At least one character must follow ')', because the operand comes from there.
        if (close + 2 > text.Length)
            return false;

        castType = BracketHelper.Between(text, openIndex, close);
        if (castType.Length == 0)
            return false;

        // "(*)" in pointer sources and "(Of ...)" in VB sources are not casts.
        if (App.PointerSource && castType == "*")
            return false;

        if (App.VbSource && StringHelper.StartsWithText(castType, "Of "))
            return false;

        // isPointer records a trailing '*' before C++-like cleanup strips '*', '&' and spaces from
        // the end of the type.
        bool isPointer;
        if (App.PointerSource)
            isPointer = StringHelper.EndsWithChar(castType, '*');
        else
            isPointer = false;

        if (App.CppLikeSource)
            castType = castType.TrimEnd(new char[] { '*', '&', ' ' });

        // A single leading class, struct, enum or const is removed from a pointer-source type.
        // With C++-like cleanup as well, "(const Foo*)" is checked as "Foo".
        if (App.PointerSource && castType.IndexOf(' ') > -1)
        {
            if (StringHelper.StartsWithText(castType, "class "))
                castType = castType.Substring("class".Length + 1);
            else if (StringHelper.StartsWithText(castType, "struct "))
                castType = castType.Substring("struct".Length + 1);
            else if (StringHelper.StartsWithText(castType, "enum "))
                castType = castType.Substring("enum".Length + 1);
            else if (StringHelper.StartsWithText(castType, "const "))
                castType = castType.Substring("const".Length + 1);
        }

        // followsOperator is set when '(' follows '(', ',', '=' or '?', and it skips the keyword
        // check on the operand at the end.
        bool followsOperator = false;
        char previous = '\0';

        if (openIndex != 0)
        {
            previous = TextHelper.PreviousNonSpace(text, openIndex - 1);

            switch (previous)
            {
                case '(':
                case ',':
                case '=':
                case '?':
                    followsOperator = true;
                    break;
                // A ']' before '(' rejects the cast, and so does a digit. A '>' rejects it too
                // when BracketHelper.FindOpenAngle finds the angle bracket it closes.
                case ']':
                    return false;
                case '>':
                    int angleClose = text.LastIndexOf('>', openIndex - 1);
                    if (BracketHelper.FindOpenAngle(text, angleClose) > -1)
                        return false;
                    break;
                // After ')', only the C# and Java targets accept a cast, and only when the earlier
                // parenthesised group is preceded by Function or Sub. Any other ')' rejects it.
                case ')':
                    if (App.CSharpTarget || App.JavaTarget)
                    {
                        int parenClose = text.LastIndexOf(')', openIndex);
                        int parenOpen = BracketHelper.FindOpen(text, parenClose);
                        if (parenOpen > -1)
                        {
                            string word = IdentifierHelper.WordEndingAt(text, parenOpen - 1);
                            if (word != "Function" && word != "Sub")
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                default:
                    // A letter before '(' means a word is there. A keyword such as return still
                    // allows a cast, while other words reject it. For the C# target, the words
                    // where, by, equals and group also pass, and with the VB target also set,
                    // every word passes. The C++/CLI and script targets accept any word.
                    if (IdentifierHelper.IsLetter(previous))
                    {
                        string word = IdentifierHelper.WordEndingAt(text, openIndex - 1);
                        if (App.CSharpTarget)
                        {
                            if (!App.VbTarget && !LanguageWords.IsKeyword(word) && word != "where" && word != "by" && word != "equals" && word != "group")
                                return false;
                        }
                        else if (!App.CppCliTarget && !App.ScriptTarget && !LanguageWords.IsKeyword(word))
                            return false;
                    }
                    else if (char.IsDigit(previous))
                        return false;
                    break;
            }
        }

        // The type must be one word, a word followed by a single [...] that ends the type, a VB
        // "(Of ...)" generic, a generic with a closing '>', or, for the C# target, a parenthesised
        // tuple. Outside Java, when removing spaces leaves just the first word, castType is cut
        // down to that word.
        string firstWord = IdentifierHelper.WordStartingAt(castType, 0);
        string compactType = StringHelper.RemoveSpaces(castType);

        bool isType = false;
        if (castType == firstWord)
        {
            isType = true;
        }
        else if (!App.JavaTarget && compactType == firstWord)
        {
            if (App.PointerSource)
            {
                // In pointer sources, a pointer to Char is reported as String.
                if (isPointer && compactType == "Char")
                    firstWord = "String";
            }
            isType = true;
            castType = firstWord;
        }
        else if (StringHelper.StartsWithText(compactType, firstWord + "["))
        {
            int bracketOpen = castType.IndexOf('[');
            int bracketClose = BracketHelper.FindCloseSquare(castType, bracketOpen);
            if (bracketClose > -1 && bracketClose == castType.Length - 1)
                isType = true;
        }
        else if (App.VbSource && StringHelper.StartsWithText(compactType, firstWord + "(Of"))
        {
            // The VB "(Of ...)" list may end the type, or be followed by '.', by a trailing [...],
            // or, for the C++/CLI target, by ':'.
            int genericOpen = StringHelper.IndexOfText(castType, "(Of");
            int genericClose = BracketHelper.FindClose(castType, genericOpen);
            if (genericClose > -1)
            {
                if (genericClose == castType.Length - 1)
                    isType = true;
                else
                {
                    char after = TextHelper.NextNonSpace(castType, genericClose + 1);
                    if (after == '.')
                        isType = true;
                    else if (App.CppCliTarget && after == ':')
                        isType = true;
                    else if (after == '[')
                    {
                        int bracketOpen = castType.IndexOf('[', genericClose);
                        int bracketClose = BracketHelper.FindCloseSquare(castType, bracketOpen);
                        if (bracketClose > -1 && bracketClose == castType.Length - 1)
                            isType = true;
                    }
                }
            }
        }
        else if (StringHelper.StartsWithText(compactType, firstWord + "<") && BracketHelper.FindCloseAngle(compactType, compactType.IndexOf('<')) > -1)
            isType = true;
        else if (App.CSharpTarget && firstWord.Length == 0 && StringHelper.StartsWithChar(castType, '(') && StringHelper.EndsWithChar(castType, ')'))
            isType = true;

        if (!isType)
            return false;

        // For VB sources, ") &H" is closed up to ")&H" in text itself, so a hexadecimal literal
        // sits right after the cast.
        if (App.VbSource)
            text = TextHelper.ReplaceText(text, ") &H", ")&H", true, true, false);

        char next = TextHelper.NextNonSpace(text, close + 1);
        // A number written with a leading dot after the cast gets a 0, so "(float).5" becomes
        // "(float)0.5".
        if (next == '.')
        {
            int dot = text.IndexOf('.', close);
            if (char.IsDigit(text[dot + 1]))
                text = text.Insert(dot, "0");
        }
        else
        {
            // A '!' after ')' rejects the cast, and so do "->" and "::" for C++-like sources.
            if (next == '!')
                return false;

            if (App.CppLikeSource)
            {
                if (next == '-')
                {
                    int dash = text.IndexOf('-', close + 1);
                    if (TextHelper.MatchesAt(text, dash, "->", false, true, true))
                        return false;
                }
                else if (next == ':')
                {
                    int colon = text.IndexOf(':', close + 1);
                    if (TextHelper.MatchesAt(text, colon, "::", false, true, true))
                        return false;
                }
            }
        }

        // For the C++/CLI target, a '*' right after ')' is removed from text, so "(Foo)*p" becomes
        // "(Foo)p".
        if (App.CppCliTarget && close + 1 < text.Length && TextHelper.NextNonSpace(text, close + 1) == '*')
        {
            int star = text.IndexOf('*', close + 1);
            text = text.Remove(star, 1);
        }

        // For VB sources with no word after ')', only a "(Sub(" or "(Function(" lambda is
        // accepted, or, for pointer sources, a "([&" capture, and the rest of the text becomes the
        // operand. An operand starting with To or Mod rejects the cast, and an empty operand
        // rejects it for other sources.
        operand = LineHelper.WordAfter(text, close, ScanOptions.None);
        if (App.VbSource)
        {
            if (operand.Length == 0)
            {
                string remainder = text.Substring(close + 1);
                if (StringHelper.StartsWithText(remainder, "(Sub(") || StringHelper.StartsWithText(remainder, "(Function("))
                    operand = remainder;
                else if (App.PointerSource && StringHelper.StartsWithText(remainder, "([&"))
                    operand = remainder;
                else
                    return false;
            }
            else if (TextHelper.MatchesAt(operand, 0, "To", true, false, true) || TextHelper.MatchesAt(operand, 0, "Mod", true, false, true))
                return false;
        }
        else if (operand.Length == 0)
            return false;

        // An operand that begins with " -" rejects the cast.
        if (StringHelper.StartsWithText(operand, " -"))
            return false;

        // Unless '(' followed an operator, an operand that is a keyword of the active source or
        // target language rejects the cast. The exceptions are new, null, this and base, plus
        // AddressOf for VB sources. An operand starting with Where always rejects here.
        if (!followsOperator)
        {
            string operandWord = IdentifierHelper.WordStartingAt(operand, 0);
            if (operandWord == "Where")
                return false;
            bool isKeyword;
            if (App.VbSource && LanguageWords.IsVbKeyword(operandWord))
                isKeyword = true;
            else if (App.VbLikeSource && LanguageWords.IsVbLikeKeyword(operandWord))
                isKeyword = true;
            else if (App.CppLikeSource && LanguageWords.IsCppKeyword(operandWord))
                isKeyword = true;
            else if (App.KeywordTarget && LanguageWords.IsTargetKeyword(operandWord))
                isKeyword = true;
            else
                isKeyword = false;

            if (isKeyword && operandWord != LanguageWords.New && operandWord != LanguageWords.Null && operandWord != LanguageWords.This && operandWord != LanguageWords.Base)
            {
                if (App.VbSource)
                {
                    if (operandWord != "AddressOf")
                        return false;
                }
                else
                    return false;
            }
        }
        closeIndex = close;
        return true;
    }

    /// <summary>
    /// Wraps the body of the braceless control header at headerIndex in a '{' line and a '}' line
    /// at the header's indent, recursing into nested if headers, else branches and lambdas. The
    /// loop walks the code lines after the header, with pending holding the kinds of nested headers
    /// met before a statement ends the body. hasBraces means the body was already braced, and
    /// needsBraces means braces must be added. After the loop, pending headers are resolved, braces
    /// are inserted, and for an if header each following branch is braced. Where both braces are
    /// inserted, '}' goes in first, so headerIndex + 1 stays right for '{'.
    /// </summary>
    public static void AddBracesToBlock(List<string> lines, int headerIndex)
    {
        // A header on the last line has no body to wrap.
        if (headerIndex == lines.Count - 1)
            return;
        Stack<string> pending = new Stack<string>();
        bool needsBraces = false;
        bool hasBraces = false;

        int index = headerIndex;

        // isDo marks a do header, whose closing brace must join its while tail instead of taking a
        // line of its own.
        bool isDo = TextHelper.MatchesAt(lines[headerIndex], 0, "do", true, false, true);

        while ((index = LineHelper.NextCodeLine(lines, index + 1, true)) > -1)
        {
            if (App.CancelRequested)
                return;

            string line = lines[index].Trim();
            // A line that BlockHelper.EndsBlock accepts, with no nested header pending, leaves the
            // body empty, so an empty brace pair is added around nothing.
            if (BlockHelper.EndsBlock(line) && pending.Count == 0)
            {
                string indent = TextHelper.GetIndent(lines[headerIndex]);
                lines.Insert(index, indent + "}");
                lines.Insert(headerIndex + 1, indent + "{");
                return;
            }

            // A '{' line is skipped to its closing brace. Without a pending header, the header was
            // already braced. For a do header, a separate while line after the '}' is merged into
            // it as "} while (...);", keeping any comment, and the while line is overwritten with
            // "ignore".
            if (StringHelper.StartsWithChar(line, '{'))
            {
                index = BlockHelper.FindClosingBrace(lines, index);
                if (index == -1)
                    return;
                if (pending.Count == 0)
                {
                    hasBraces = true;
                    if (isDo && !StringHelper.StartsWithText(StringHelper.RemoveSpaces(lines[index]), "}while("))
                    {
                        int whileIndex = LineHelper.NextCodeLine(lines, index + 1, true);
                        if (whileIndex > -1 && TextHelper.MatchesAt(lines[whileIndex], 0, "while", true, false, true))
                        {
                            string closingLine = lines[index].TrimEnd();

                            CommentHelper.SplitComment(ref closingLine, out string comment);

                            lines[index] = closingLine + " " + lines[whileIndex].Trim() + (comment.Length > 0 ? " " + CommentHelper.CommentStart + comment : "");
                            lines[whileIndex] = "ignore";
                        }
                    }
                    break;
                }
                else
                {
                    // This branch handles a nested header's braced block. After try, the scan
                    // carries on through catch and finally lines. A "} while(" line that closes a
                    // header other than do is split into "}" and a line holding the while part,
                    // both at the brace line's indent.
                    string kind = pending.Count > 0 ? pending.Peek() : "";
                    if (kind == "try")
                    {
                        int nextIndex = LineHelper.NextCodeLine(lines, index + 1, true);
                        if (nextIndex == -1)
                        {
                            needsBraces = true;
                            break;
                        }
                        if (!TextHelper.MatchesAt(lines[nextIndex], 0, "catch", true, false, true) && !TextHelper.MatchesAt(lines[nextIndex], 0, "finally", true, false, true))
                        {
                            break;
                        }
                        index = nextIndex;
                        continue;
                    }
                    if (kind == "do" || !StringHelper.StartsWithText(StringHelper.RemoveSpaces(lines[index]), "}while("))
                        break;
                    string closingIndent = TextHelper.GetIndent(lines[index]);
                    lines.Insert(index + 1, closingIndent + lines[index].TrimStart().TrimStart(new char[] { '}', ' ' }));
                    lines[index] = closingIndent + "}";
                    break;
                }
            }

            CommentHelper.SplitComment(ref line, out string lineComment);

            // A line opens a lambda when it ends with "=>" or "->", is a pointer-source
            // "[...](...)" header, or, for the Java and lambda targets, has a function(...) that
            // does not start the line. The body is the next code line's braced block. Braces go
            // around everything up to the first line ending with ';' from that block's end on, and
            // the method then recurses on the same header. It returns once a lambda is seen,
            // whether or not braces were added.
            bool lambdaStart = false;
            if (StringHelper.EndsWithText(line, "=>"))
                lambdaStart = true;
            else if (StringHelper.EndsWithText(line, "->"))
                lambdaStart = true;
            else if (App.PointerSource && StringHelper.EndsWithChar(line, ')'))
            {
                int open = BracketHelper.FindOpen(line, line.Length - 1);
                if (open > -1 && TextHelper.PreviousNonSpace(line, open - 1) == ']')
                    lambdaStart = true;
            }
            if (App.JavaTarget || App.LambdaTarget)
            {
                if (StringHelper.EndsWithChar(line, ')'))
                {
                    int open = BracketHelper.FindOpen(line, line.Length - 1);
                    if (open > -1 && !TextHelper.MatchesAt(line, 0, Keywords.Function, false, false, true) && TextHelper.MatchesBefore(line, open - 1, Keywords.Function, true, false, true))
                    {
                        lambdaStart = true;
                    }
                }
            }
            if (lambdaStart)
            {
                int bodyStart = LineHelper.NextCodeLine(lines, index + 1, true);
                if (bodyStart > -1)
                {
                    int bodyEnd = BlockHelper.FindClosingBrace(lines, bodyStart);
                    if (bodyEnd > -1)
                    {
                        int statementEnd = -1;

                        for (int i = bodyEnd; i < lines.Count; i++)
                        {
                            if (TextHelper.MatchesBefore(lines[i], -1, ';', true))
                            {
                                statementEnd = i;
                                break;
                            }
                        }
                        if (statementEnd > -1)
                        {
                            string lambdaIndent = TextHelper.GetIndent(lines[headerIndex]);
                            lines.Insert(statementEnd + 1, lambdaIndent + "}");
                            lines.Insert(headerIndex + 1, lambdaIndent + "{");
                            AddBracesToBlock(lines, headerIndex);
                        }
                    }
                }
                return;
            }

            // A line ending with ';' finishes the scan. With no pending header it is the single
            // body statement, so braces are needed. Otherwise it is the last statement of the
            // innermost nested header.
            if (StringHelper.EndsWithChar(line, ';'))
            {
                if (pending.Count == 0)
                    needsBraces = true;
                break;
            }
            else if (TextHelper.MatchesAt(line, 0, "if", false, false, true))
            {
                // A nested if is braced first by recursion, so the scan then meets its '{' and
                // jumps to its closing brace.
                pending.Push("if");
                if (App.CancelRequested)
                    return;
                AddBracesToBlock(lines, index);
            }
            else if (line == "do")
                pending.Push("do");
            else if (App.JavaTarget)
            {
                // Java checks for try by the keyword at the start of the line, while other targets
                // need a line that is exactly try. Every other header is pushed as "other".
                if (TextHelper.MatchesAt(line, 0, "try", false, false, true))
                    pending.Push("try");
                else
                    pending.Push("other");
            }
            else if (line == "try")
                pending.Push("try");
            else
                pending.Push("other");
        }

        // When neither case was found, pending headers are resolved from the innermost one. A do
        // is extended over its "while (...);" line. An if is extended over any else or else if
        // branch, which is braced by recursion first so that its closing brace can be found.
        // Reaching the end of the lines sets needsBraces, and an else branch that got no braces
        // returns without adding any.
        if (!needsBraces && !hasBraces)
        {
            while (pending.Count > 0)
            {
                string kind = pending.Pop();

                if (kind == "do")
                {
                    int whileIndex = LineHelper.NextCodeLine(lines, index + 1, true);
                    if (whileIndex == -1)
                    {
                        needsBraces = true;
                        break;
                    }

                    string whileLine = lines[whileIndex].Trim();

                    CommentHelper.SplitComment(ref whileLine, out string whileComment);

                    if (TextHelper.MatchesAt(whileLine, 0, "while", false, false, true) && StringHelper.EndsWithChar(whileLine, ';'))
                    {
                        index = whileIndex;
                    }
                }
                else if (kind == "if")
                {
                    int elseIndex = LineHelper.NextCodeLine(lines, index + 1, true);
                    if (elseIndex == -1)
                    {
                        needsBraces = true;
                        break;
                    }
                    if (TextHelper.MatchesAt(lines[elseIndex], 0, "else", true, false, true))
                    {
                        if (App.CancelRequested)
                            return;
                        AddBracesToBlock(lines, elseIndex);

                        int braceIndex = LineHelper.NextCodeLine(lines, elseIndex + 1, true);

                        if (braceIndex > -1 && TextHelper.MatchesAt(lines[braceIndex], 0, '{', true))
                        {
                            index = BlockHelper.FindClosingBrace(lines, braceIndex);
                            if (index == -1)
                                return;

                            if (TextHelper.MatchesAt(lines[elseIndex], 0, "else if", true, false, true))
                                pending.Push("if");
                        }
                        else
                            return;
                    }
                }
            }
            // When every pending header has been resolved, the outer body ends at index and needs
            // braces.
            if (pending.Count == 0)
                needsBraces = true;
        }

        // The '}' goes after the body's last line at index, with two exceptions. For a do header,
        // "} " is put in front of its "while (...);" line. For C# or pointer sources, when an #if
        // block opens inside the body, the '}' goes after that directive block ends. '{' is
        // inserted after the header last, once the later insert is done.
        if (needsBraces)
        {
            string blockIndent = TextHelper.GetIndent(lines[headerIndex]);

            if (isDo)
            {
                int whileIndex = LineHelper.NextCodeLine(lines, index + 1, true);
                if (whileIndex > -1)
                {
                    string whileLine = lines[whileIndex];

                    CommentHelper.SplitComment(ref whileLine, out string whileComment);

                    if (TextHelper.MatchesAt(whileLine, 0, "while", true, false, true) && TextHelper.MatchesBefore(whileLine, -1, ';', true))
                    {
                        whileLine = TextHelper.GetIndent(whileLine) + "} " + whileLine.TrimStart();
                        lines[whileIndex] = whileLine + (whileComment.Length > 0 ? " " + CommentHelper.CommentStart + whileComment : "");
                    }
                }
            }
            else if (App.JavaTarget)
                lines.Insert(index + 1, blockIndent + "}");
            else if (App.CSharpTarget || App.PointerSource)
            {
                if (index > headerIndex + 1)
                {
                    int directiveIndex = LineHelper.NextDirectiveLine(lines, headerIndex + 1);
                    if (directiveIndex > -1 && directiveIndex < index)
                    {
                        if (App.VbSource && StringHelper.StartsWithText(lines[directiveIndex], "#If") || !App.VbSource && StringHelper.StartsWithText(lines[directiveIndex], "#if"))
                        {
                            int directiveEnd = LineHelper.DirectiveBlockEnd(lines, directiveIndex);
                            lines.Insert(directiveEnd + 1, blockIndent + "}");
                        }
                        else
                            lines.Insert(index + 1, blockIndent + "}");
                    }
                    else
                        lines.Insert(index + 1, blockIndent + "}");
                }
                else
                    lines.Insert(index + 1, blockIndent + "}");
            }

            lines.Insert(headerIndex + 1, blockIndent + "{");
        }

        // For an if header, each following branch is braced in turn. An "else if" continues the
        // loop with that branch as the header, and an else is braced as the last branch. Outside
        // Java, if an #if, #elif or #else line (VB #If or #Else) follows the else block, and the
        // next code line after it starts with else, the loop continues from that else as well.
        if (TextHelper.MatchesAt(lines[headerIndex], 0, "if", true, false, true))
        {
            bool repeat;
            // repeat is cleared on each pass and set only when another branch remains, so the loop
            // ends at the last branch or when a closing brace cannot be found.
            do
            {
                repeat = false;
                int braceIndex = LineHelper.NextCodeLine(lines, headerIndex + 1, true);
                if (braceIndex > -1 && TextHelper.MatchesAt(lines[braceIndex], 0, '{', true))
                {
                    int closeIndex = BlockHelper.FindClosingBrace(lines, braceIndex);
                    if (closeIndex > -1)
                    {
                        int elseIndex = LineHelper.NextCodeLine(lines, closeIndex + 1, false);
                        if (elseIndex > -1)
                        {
                            string elseLine = lines[elseIndex].TrimStart();
                            if (TextHelper.MatchesAt(elseLine, 0, "else if", false, false, true))
                            {
                                AddBracesToBlock(lines, elseIndex);
                                headerIndex = elseIndex;
                                repeat = true;
                            }
                            else if (TextHelper.MatchesAt(elseLine, 0, "else", false, false, true))
                            {
                                AddBracesToBlock(lines, elseIndex);
                                if (!App.JavaTarget)
                                {
                                    int elseEnd = BlockHelper.FindClosingBrace(lines, elseIndex + 1);
                                    if (elseEnd + 1 < lines.Count)
                                    {
                                        string followingLine = lines[elseEnd + 1].TrimStart();
                                        bool isDirective;

                                        if (App.VbSource)
                                            isDirective = StringHelper.StartsWithText(followingLine, "#If") || StringHelper.StartsWithText(followingLine, "#Else");
                                        else
                                            isDirective = StringHelper.StartsWithText(followingLine, "#if") || StringHelper.StartsWithText(followingLine, "#elif") || StringHelper.StartsWithText(followingLine, "#else");

                                        if (isDirective)
                                        {
                                            int nextIndex = LineHelper.NextCodeLine(lines, elseEnd + 1, false);

                                            if (nextIndex > -1 && TextHelper.MatchesAt(lines[nextIndex].TrimStart(), 0, "else", false, false, true))
                                            {
                                                headerIndex = elseIndex;
                                                repeat = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (App.CancelRequested)
                    return;
            } while (repeat);
        }
    }
}
