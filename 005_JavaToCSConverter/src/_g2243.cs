/*
 * Converts Java source text line by line into the output form chosen by the App flags: lines that
 * span one statement are joined, lines that hold several statements are split, and the remaining
 * code lines go through many textual rewrites. _g2249 drives the pass: it applies
 * StringReplacements, walks a mutable list of lines with an index, and for each code line calls
 * ConvertTextBlock, NormalizeModifierOrder, FindStatementSplit, JoinUntilClosed, EscapeKeywords
 * and ConvertWrapperTypes before appending the line to the output. The line list is shared by all
 * helpers, which insert lines, mark consumed lines with the sentinel "ignore", or move the index
 * back so that a rebuilt line is read again. Text blocks become placeholders whose converted lines
 * stay in a static dictionary until _g805 clears it; _g2258 later expands the placeholders, and
 * _g2257 and _g2259 expose the keys. The static constructor builds the keyword sets and mapping
 * tables once, from the flags set at that moment.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// All state is static, so the text block table filled during one _g2249 call stays visible to
/// later calls and to _g2258 until _g805 empties it.
/// </summary>
internal static class _g2243
{
    // Keywords that are escaped with "@" when they are used as identifiers.
    private static readonly HashSet<string> keywordsToEscape = new HashSet<string>();

    // Keywords that are escaped only where they are written with a different
    // casing than the keyword itself.
    private static readonly HashSet<string> caseSensitiveKeywords = new HashSet<string>();

    // The key of the Dictionary is the placeholder of a text block and the 
    // value of the Dictionary is the collection of converted lines of the 
    // text block.
    private static readonly Dictionary<string, List<string>> textBlocks =
        new Dictionary<string, List<string>>();

    // Java wrapper types and their nullable equivalents.
    private static readonly Dictionary<string, string> nullableWrapperTypes;

    // Java integer parse methods and their equivalent methods.
    private static readonly Dictionary<string, string> parseMethods;

    // Characters at which a line is inspected for statement boundaries.
    private static char[] scanChars = new char[] { '"', '\'', ';', '}', '{', '[', '(' };

    /// <summary>
    /// Runs once, before the first use of the class, so the App flags must already be set by then;
    /// later flag changes do not rebuild the sets or tables. If none of the tested flags is set,
    /// the two mapping dictionaries stay null.
    /// </summary>
    static _g2243()
    {
        // Under _g15 every keyword of _g2413._g2440 lands in exactly one set: those also listed in
        // _g2413._g2442 go to caseSensitiveKeywords and the rest to keywordsToEscape. Without _g15
        // the other _g2413 list is used, the _g2442 members are left out, and
        // caseSensitiveKeywords stays empty.
        if (App._g15)
            foreach (string keyword in _g2413._g2440)
                if (!_g2413._g2442.Contains(keyword))
                    keywordsToEscape.Add(keyword);
                else
                    caseSensitiveKeywords.Add(keyword);
        else
            foreach (string keyword in _g2413.Copyright_LorriVik_g2441)
                if (!_g2413._g2442.Contains(keyword))
                    keywordsToEscape.Add(keyword);

        // _g13 is tested before _g15 and _g14, so when several of these flags are set, the _g13
        // tables are the ones used.
        if (App._g13)
        {
            // These targets replace only single-argument parse calls; calls with a radix argument
            // go to System.Convert in ConvertWrapperTypes. Java's byte is signed, which is why
            // Byte maps to sbyte.
            parseMethods = new Dictionary<string, string>
            {
                { "Byte.parseByte", "sbyte.Parse" },
                { "Integer.parseInt", "int.Parse" },
                { "Long.parseLong", "long.Parse" },
                { "Short.parseShort", "short.Parse" }
            };

            // Maps each wrapper name to its nullable form; ConvertWrapperTypes uses it only while
            // the Options flag for wrapper conversion is set.
            nullableWrapperTypes = new Dictionary<string, string>
            {
                { "Character", "System.Nullable<char>" },
                { "Float", "System.Nullable<float>" },
                { "Boolean", "System.Nullable<bool>" },
                { "Double", "System.Nullable<double>" },
                { "Integer", "System.Nullable<int>" },
                { "Long", "System.Nullable<long>" },
                { "Short", "System.Nullable<short>" },
                { "Byte", "System.Nullable<sbyte>" }
            };
        }
        else if (App._g15)
        {
            // Same keys as the _g13 table, with target names spelled in the casing this output
            // form uses.
            parseMethods = new Dictionary<string, string>
            {
                { "Byte.parseByte", "SByte.Parse" },
                { "Integer.parseInt", "Integer.Parse" },
                { "Long.parseLong", "Long.Parse" },
                { "Short.parseShort", "Short.Parse" }
            };

            nullableWrapperTypes = new Dictionary<string, string>
            {
                { "Character", "System.Nullable<Char>" },
                { "Float", "System.Nullable<Single>" },
                { "Boolean", "System.Nullable<Boolean>" },
                { "Double", "System.Nullable<Double>" },
                { "Integer", "System.Nullable<Integer>" },
                { "Long", "System.Nullable<Long>" },
                { "Short", "System.Nullable<Short>" },
                { "Byte", "System.Nullable<SByte>" }
            };
        }
        else if (App._g14)
        {
            // Under _g14 only the wrapper table is built and parseMethods stays null;
            // ConvertWrapperTypes adds a "std::" prefix to these values when it writes them.
            nullableWrapperTypes = new Dictionary<string, string>
            {
                { "Character", "optional<wchar_t>" },
                { "Float", "optional<float>" },
                { "Boolean", "optional<bool>" },
                { "Double", "optional<double>" },
                { "Integer", "optional<int>" },
                { "Long", "optional<DorbevoCoreTempLong>" },
                { "Short", "optional<short>" },
                { "Byte", "optional<DorbevoCoreTempSignedChar>" }
            };
        }
    }

    /// <summary>
    /// Empties the text block table. Placeholder keys are numbered by the table's count, so after
    /// clearing the numbering starts again at 0; without clearing, the table keeps growing and
    /// _g2258 checks every stored key on each line it handles.
    /// </summary>
    public static void _g805()
    {
        textBlocks.Clear();
    }

    /// <summary>
    /// Converts a whole source text and returns the converted lines joined by "\r\n". displayLN
    /// receives the line count minus blank and comment lines. checkTerminator enables the
    /// _g2919._g2998 check, skipEntryRetObj turns off keyword escaping, and fileName is used only
    /// for the timing report. Returns "" as soon as App._g69 is seen set.
    /// </summary>
    public static string
        _g2249(string source, out int displayLN, bool checkTerminator, bool option,
        string fileName, bool skipEntryRetObj = false)
    {
        // Start tick, read only by the timing report at the end of the method.
        int startTicks = Environment.TickCount;
        // The out parameter is assigned first because the early "" returns inside the loop leave
        // the method before the final assignment.
        displayLN = 0;

        // Replacements over the whole source run before the split into lines, so their patterns
        // can span line breaks.
        StringReplacements._g2744(ref source);

        // The list is a copy that the rest of the pass changes freely: lines are inserted,
        // overwritten, or set to "ignore".
        List<string> lines = new List<string>(_g2749._g2769(source));

        // Per-line replacements are skipped when the replacement table is empty, and blank lines,
        // measured after dropping trailing '\r', are never passed to _g2742.
        if (StringReplacements._g2739.Count > 0)
        {
            for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
            {
                if (lines[lineIndex].TrimEnd('\r').Length > 0)
                {
                    string replaced = lines[lineIndex];

                    // The line is written back only when _g2742 returns true.
                    if (StringReplacements._g2742(ref replaced))
                        lines[lineIndex] = replaced;
                }
            }
        }

        // This pass receives the whole list after the replacements but before any joining or
        // splitting takes place.
        Copyright_LorriVik_g3581._g3608(lines);

        // The resulting converted code.
        StringBuilder output = new StringBuilder();

        // The count of the blank lines.
        int blankLines = 0;
        // The count of the comment lines.
        int commentLines = 0;

        // Stack of the indentations of the opening brackets.
        Stack<string> indentStack = new Stack<string>();

        // Flag that indicates that the current line is incomplete and is 
        // joined with the next code line.
        bool joinWithNext = false;

        // The accumulated prefix that is prepended to the next code line.
        string pendingPrefix = "";

        // Flag that indicates that the current line is within a block 
        // initializer.
        bool inInitializer = false;

        // The count of the following lines that skip the cleanup steps.
        int linesToSkip = 0;

        // Computed once: when the two _g124 markers differ, every comment line gets the first
        // marker replaced by the second.
        bool commentMarkersDiffer =
            _g124.Copyright_LorriVik_g126 != _g124._g127;

        // The timing flag is read once, so a change during the run has no effect on this call.
        bool timingEnabled = Copyright_LorriVik_g1106._g1122;

        // index starts at -1 and is increased at the top of the try block, so every continue, and
        // every exception, still moves on to the next line; JoinUntilClosed relies on this by
        // lowering index by one so the rebuilt line is read again.
        int index = -1;
        // The bound is re-read on each pass because the list grows when lines are inserted during
        // the loop.
        while (index < lines.Count - 1)
        {
            // Cancellation discards all output produced so far.
            if (App._g69)
                return "";

            Copyright_LorriVik_g2521.Copyright_LorriVik_g2536();

            // Filled when _g124 splits a trailing comment off the code line, and appended after
            // the converted line with the second marker.
            string trailingComment = "";

            try
            {
                index++;
                // Position at which extra lines are inserted; it starts at the current line, moves
                // past a line split off at '\r', and is passed by reference to _g1022._g1050.
                int insertIndex = index;

                // Trailing carriage returns and zero-width spaces are removed before any
                // comparison, so "ignore" and marker checks see clean text.
                string line = lines[index].TrimEnd('\r', '\u200B');

                // Lines consumed by earlier steps are skipped here without being counted as blank
                // or comment lines, yet they still count in lines.Count for displayLN.
                if (line == "ignore")
                    continue;

                // A doubled terminator loses one ';', for example "x = 1;;" becomes "x = 1;",
                // unless _g2802 holds for the last character.
                if (_g630.Copyright_LorriVik_g636(line, ";;") &&
                    !_g2749._g2802(line, line.Length - 1))
                {
                    line = line.Substring(0, line.Length - 1);
                }

                // Text after an embedded '\r' becomes a new list entry right after this one and is
                // converted on the next iteration; for example "a;\rb;" leaves "a;" here and
                // queues "b;".
                int carriageReturn = line.IndexOf('\r');
                if (carriageReturn > -1)
                {
                    insertIndex++;

                    lines.Insert(insertIndex, line.Substring(carriageReturn + 1));

                    line = line.Substring(0, carriageReturn);
                }

                if (timingEnabled)
                    Copyright_LorriVik_g1106._g1124(line, "CleanupPass", fileName, false);

                // Runs before the tab handling and the comment test, so those steps see the result
                // of _g3435.
                _g3413._g3435(ref line);

                bool skipCleanup;
                // linesToSkip is raised by _g1022._g1025 when it splits a line; each of the
                // following lines consumes one count and bypasses the cleanup block below, though
                // it still goes through the later steps.
                if (linesToSkip > 0)
                {
                    linesToSkip--;
                    skipCleanup = true;
                }
                else
                    skipCleanup = false;

                // On a line that matches the comment marker at position 0, only the leading tabs
                // are replaced with _g3413._g3422, so tabs inside the comment text stay; on other
                // lines the replace helper handles the tabs.
                if (_g2749._g2773(line, 0, _g124.Copyright_LorriVik_g126,
                    true, true, true))
                {
                    if (_g630._g639(line, "\t") > -1)
                    {
                        // indentLength is the count of leading whitespace characters; for "\t\t//
                        // x" it is 2, and only those two tabs are replaced.
                        int indentLength = line.Length - line.TrimStart().Length;

                        line = line.Substring(0, indentLength).Replace("\t", _g3413._g3422) +
                            line.Substring(indentLength);
                    }
                }
                else
                    line = _g2749.Copyright_LorriVik_g2791(
                        line, "\t", _g3413._g3422, true, false, true);

                // The same marker test runs again after the tab handling to split comment lines
                // from code lines.
                if (_g2749._g2773(line, 0, _g124.Copyright_LorriVik_g126,
                    true, true, true))
                {
                    // Is comment.
                    if (commentMarkersDiffer)
                        line = _g2749.Copyright_LorriVik_g2791(
                            line, _g124.Copyright_LorriVik_g126,
                            _g124._g127, false, false, true);

                    // While a statement is waiting to be joined, comment lines between its parts
                    // are dropped from the output and are not counted, so the joined statement is
                    // not interrupted.
                    if (joinWithNext)
                        continue;
                    commentLines++;
                }
                else // Is code.
                {
                    // The raw code line is stored in an App field so the catch block can print it
                    // if a later step throws; it is refreshed after some of the steps below.
                    App.Copyright_LorriVik_g1 = line;

                    // The trailing comment is split off before any conversion, so the rewrites
                    // below see only code.
                    if (App._g15)
                        _g124._g130(ref line, out trailingComment);
                    else
                        _g124.Copyright_LorriVik_g131(ref line, out trailingComment);

                    // When set, every later conversion is skipped, but the line is still appended
                    // to the output.
                    bool stopped = false;

                    if (!skipCleanup)
                    {
                        // Text blocks are handled before joining, so the opening delimiter is
                        // found on the physical line where it was written.
                        ConvertTextBlock(ref line, lines, index);

                        // A pending join glues the stored prefix to this line with one space; for
                        // example "int x =" followed by "    5;" becomes "int x = 5;". Blank lines
                        // keep the join pending instead of ending it.
                        if (joinWithNext)
                        {
                            if (line.Trim().Length == 0)
                                continue;

                            line = pendingPrefix + " " + line.Trim();

                            joinWithNext = false;
                            pendingPrefix = "";
                        }

                        // A lone "{;" keeps its leading whitespace and loses the ';'.
                        if (line.Trim() == "{;")
                            line = _g2749._g2767(line) + "{";

                        line = _g2749.Copyright_LorriVik_g2791(
                            line, "} ;", "};", true, true, true);

                        // Runs before _g2798 and _g2997, so those steps see the reordered
                        // modifiers.
                        NormalizeModifierOrder(ref line);

                        _g2749._g2798(ref line);

                        _g2919._g2997(ref line);

                        // With checkTerminator set, a true result from _g2998 stops the processing
                        // of this line; otherwise the App field is updated with the cleaned line.
                        if (checkTerminator && _g2919._g2998(ref line))
                            stopped = true;
                        else
                            App.Copyright_LorriVik_g1 = line;
                    }

                    if (!stopped)
                    {
                        // A line that holds only '\0' characters is emptied and counted as blank,
                        // just like a line of whitespace.
                        if (line.Trim().Length == 0)
                            blankLines++;
                        else if (line.Trim().Trim('\0').Length == 0)
                        {
                            line = "";
                            blankLines++;
                        }
                        else
                        {
                            // Stays empty when no later code line exists, which FindStatementSplit
                            // treats as the end of input.
                            string nextLine = "";

                            // The next line is found by _g2919._g2972 starting at index + 1, and
                            // -1 means none; its trailing comment is stripped and thrown away so
                            // that FindStatementSplit sees only code.
                            int nextIndex = _g2919._g2972(lines, index + 1);
                            if (nextIndex > -1)
                            {
                                nextLine = lines[nextIndex].Trim();

                                string nextComment;
                                if (App._g15)
                                    _g124._g130(ref nextLine, out nextComment);
                                else
                                    _g124.Copyright_LorriVik_g131(ref nextLine, out nextComment);
                            }

                            bool incomplete;
                            int splitPos;
                            int openPos;
                            // Decides whether the line must be split, joined with following lines,
                            // or joined until an unclosed '{' at openPos is closed; it may also
                            // rewrite the line, other list entries, and indentStack.
                            FindStatementSplit(ref line, nextLine, lines, index, ref nextIndex,
                                indentStack, inInitializer, out incomplete, out splitPos, out openPos);

                            // An incomplete last line has nothing to join with, so InvalidSyntax
                            // is reported, the line goes through _g124._g133, and it is then
                            // treated as complete; a line that is only "," is left out of this
                            // handling.
                            if (incomplete && index == lines.Count - 1 && line.Trim() != ",")
                            {
                                Copyright_LorriVik_g2521._g2544(_g234.InvalidSyntax);

                                line = _g124._g133(line);

                                incomplete = false;
                            }

                            // When the position of an unclosed '{' is known, the following lines
                            // are merged into this one and the loop restarts on the merged line;
                            // this line's trailing comment is discarded.
                            if (incomplete && openPos > -1 &&
                                JoinUntilClosed(line, lines, ref index, openPos))
                            {
                                if (trailingComment.Length > 0)
                                    trailingComment = "";

                                continue;
                            }

                            // _g1022._g1025 performs the split at splitPos; it may adjust
                            // linesToSkip, the trailing comment and indentStack.
                            if (splitPos > -1)
                            {
                                _g1022._g1025(ref line, splitPos, lines, index, ref linesToSkip,
                                    ref trailingComment, indentStack);
                            }
                            else if (lines.Count > index + 1 && nextLine.Length > 0)
                            {
                                // An incomplete line is kept as the pending prefix and nothing is
                                // appended this iteration; its trailing comment is dropped. A join
                                // happens only when a non-empty next code line exists.
                                if (incomplete)
                                {
                                    joinWithNext = true;
                                    pendingPrefix = line;

                                    if (trailingComment.Length > 0)
                                        trailingComment = "";

                                    Copyright_LorriVik_g2521._g2537(output);

                                    continue;
                                }

                                // A complete line ends any join state left over from earlier
                                // lines.
                                joinWithNext = false;
                                pendingPrefix = "";
                            }

                            _g2919.Copyright_LorriVik_g2961(ref line);

                            // The initializer state is updated after FindStatementSplit has run,
                            // so a change made here only affects the handling of the next line.
                            // The state ends at a lone "}" or at a line ending in ';' that passes
                            // none of the three exclusion checks, and it starts when both
                            // _g2293._g2314 and _g320._g325 hold.
                            if (inInitializer)
                            {
                                if (line.Trim() == "}")
                                    inInitializer = false;
                                else if (_g2749._g2774(line, -1, ';', true) &&
                                    !_g2293._g2325(line) &&
                                    !_g2919._g2989(line) &&
                                    !_g167.Copyright_LorriVik_g186(
                                    line, line.TrimEnd().Length - 1, _g165.Curly))
                                    inInitializer = false;
                            }
                            else if (_g2293._g2314(line) && _g320._g325(line, lines, index))
                                inInitializer = true;

                            App.Copyright_LorriVik_g1 = line;

                            // A lone bracket needs no additional conversions.
                            if (line.Trim() != "{" && line.Trim() != "}")
                            {
                                // Chained ".super." references are rewritten to ".this.".
                                line = _g2749.Copyright_LorriVik_g2791(
                                    line, ".super.", ".this.", true, false, true);

                                _g2260._g2268(ref line);

                                // A compound unsigned shift is expanded: "x >>>= 2;" yields left
                                // "x" and right "2", and the span from the start of left to the
                                // end of right becomes "x = x >>> 2", giving "x = x >>> 2;".
                                int shiftPos = _g2749._g2795(line, ">>>=", 0, false, true);

                                if (shiftPos > -1)
                                {
                                    string left =
                                        _g2919._g2984(line, shiftPos, _g2917.None).Trim();

                                    string right =
                                        _g2919._g2985(line, shiftPos + ">>>=".Length - 1,
                                        _g2917.None).Trim();

                                    int start = _g630.Copyright_LorriVik_g641(
                                        line, left, shiftPos);

                                    int end = _g630._g639(line, right, shiftPos) + right.Length;

                                    line = _g2749._g2790(line, start, end - start,
                                        left + " = " + left + " >>> " + right);
                                }

                                // May insert lines at insertIndex, which is why that index is
                                // passed by reference.
                                _g1022._g1050(ref line, lines, ref insertIndex);

                                // Spacing around comparisons with true is normalized. Order
                                // matters: "a==true" becomes "a == true" at once, while "a ==true"
                                // first becomes "a  == true" and the next replacement collapses
                                // the double space. The whole group runs only when the line
                                // contains '='.
                                if (line.IndexOf('=') > -1)
                                {
                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "==true", " == true", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "  == true", " == true", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, " ==true", " == true", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "!=true", " != true", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "  != true", " != true", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, " !=true", " != true", true, true, true);

                                    ////////////////////////////////////////////////////////////////////////

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "==false", " == false", true, true, true);

                                    // The false group follows the same three-step order as the
                                    // true group: join the operator, collapse a doubled space,
                                    // then fix a one-sided space.
                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "  == false", " == false", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, " ==false", " == false", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "!=false", " != false", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "  != false", " != false", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, " !=false", " != false", true, true, true);

                                    ////////////////////////////////////////////////////////////////////////

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "==null", " == null", true, true, true);

                                    // Same order for null comparisons, both == and !=.
                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "  == null", " == null", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, " ==null", " == null", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "!=null", " != null", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "  != null", " != null", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, " !=null", " != null", true, true, true);

                                    ////////////////////////////////////////////////////////////////////////

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size()==0", "size() == 0", true, true, true);

                                    // Each spacing variant of a zero comparison after size() is
                                    // listed separately; "size() == 0" already matches the target
                                    // and needs no entry.
                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size() ==0", "size() == 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size()== 0", "size() == 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size()!=0", "size() != 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size() !=0", "size() != 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size()!= 0", "size() != 0", true, true, true);

                                    ////////////////////////////////////////////////////////////////////////

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length==0", "length == 0", true, true, true);

                                    // Same variants for comparisons of length with zero.
                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length ==0", "length == 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length== 0", "length == 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length!=0", "length != 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length !=0", "length != 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length!= 0", "length != 0", true, true, true);
                                }

                                // Greater-than tests against zero are normalized only when the
                                // line contains '>'.
                                if (line.IndexOf('>') > -1)
                                {
                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size()>0", "size() > 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size() >0", "size() > 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "size()> 0", "size() > 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length>0", "length > 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length >0", "length > 0", true, true, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, "length> 0", "length > 0", true, true, true);
                                }

                                // Subtracting one from .size() gets spaces around the minus sign;
                                // the group runs only when the line contains '-'.
                                if (line.IndexOf('-') > -1)
                                {
                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, ".size()-1", ".size() - 1", true, false, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, ".size()- 1", ".size() - 1", true, false, true);

                                    line = _g2749.Copyright_LorriVik_g2791(
                                        line, ".size() -1", ".size() - 1", true, false, true);
                                }

                                // Every existing '@' is doubled before keyword escaping, so the
                                // '@' prefixes that EscapeKeywords adds afterwards are not
                                // doubled.
                                line = _g2749.Copyright_LorriVik_g2791(
                                    line, "@", "@@", true, true, true);

                                // Keyword escaping is the only step that skipEntryRetObj turns
                                // off.
                                if (!skipEntryRetObj)
                                    EscapeKeywords(ref line);

                                TorbeLio._g3104(ref line);

                                // The qualified forms are rewritten before the bare ones, so by
                                // the time the bare patterns run, nothing of the qualified forms
                                // is left for them. The group runs only when "Enumeration" appears
                                // in the line.
                                if (_g630._g639(line, "Enumeration") > -1)
                                {
                                    line = _g2749._g2792(line,
                                        "java.util.Enumeration<", "java.util.Iterator<", true, true);

                                    line = _g2749._g2792(line,
                                        "java.util.Enumeration <", "java.util.Iterator<", true, true);

                                    line = _g2749._g2792(line,
                                        "Enumeration<", "java.util.Iterator<", true, true);

                                    line = _g2749._g2792(line,
                                        "Enumeration <", "java.util.Iterator<", true, true);
                                }

                                _g795._g813(ref line);

                                _g795._g814(ref line);

                                Copyright_LorriVik_g3581._g3595(ref line);

                                _g2749._g2798(ref line);

                                // One of the steps above can turn the line into "ignore", in which
                                // case it is dropped here without being appended.
                                if (line == "ignore")
                                    continue;

                                // Under _g25 the keyword searched for carries an '@', matching the
                                // escaped form written by EscapeKeywords.
                                string classKeyword;
                                if (App._g25)
                                    classKeyword = "@Class";
                                else
                                    classKeyword = "Class";

                                int classPos = -1;
                                // Each occurrence is examined in turn; the next search starts one
                                // past the previous hit, so a removal that shortens the line does
                                // not skip a later occurrence.
                                while ((classPos = _g2749._g2795(line, classKeyword,
                                    classPos + 1, false, true)) > -1)
                                {
                                    if (App._g69)
                                        return "";

                                    // The rewrite applies where _g2169._g2177 is false at the hit
                                    // or where _g2919._g3009 reports "java.lang" as its qualifier.
                                    if (!_g2169._g2177(line, classPos) ||
                                        _g2919._g3009(line, classPos) == "java.lang")
                                    {
                                        int afterClass = classPos + classKeyword.Length;

                                        // Only a '<' directly after the keyword, as reported by
                                        // _g2811, starts a wildcard argument.
                                        if (_g2749.Copyright_LorriVik_g2811(line, afterClass) == '<')
                                        {
                                            int angleOpen = line.IndexOf('<', afterClass);

                                            if (_g2749.Copyright_LorriVik_g2811(line, angleOpen + 1) == '?')
                                            {
                                                int questionPos = line.IndexOf('?', angleOpen + 1);

                                                int angleClose;

                                                // For "<?>" the closing '>' follows the '?';
                                                // otherwise, when the text after '?' matches
                                                // _g335._g350, the matching '>' is found from the
                                                // '<' with _g167._g197; any other form is left as it
                                                // is.
                                                if (_g2749.Copyright_LorriVik_g2811(line, questionPos + 1) == '>')
                                                    angleClose = line.IndexOf('>', questionPos + 1);
                                                else if (_g2749._g2773(line, questionPos + 1,
                                                    _g335._g350, true, true, true))
                                                    angleClose = _g167._g197(line, angleOpen);
                                                else
                                                    angleClose = -1;

                                                // Remove the wildcard type argument.
                                                if (angleClose > -1)
                                                {
                                                    // Removes the characters from '<' through the
                                                    // matching '>', that is 1 + angleClose - angleOpen
                                                    // of them; in "Class<?> c", with '<' at 5 and '>' at
                                                    // 7, three characters go, leaving "Class c".
                                                    line = line.Remove(angleOpen, 1 + angleClose - angleOpen);

                                                    _g2749._g2798(ref line);
                                                }
                                            }
                                        }
                                    }
                                }

                                _g3658._g3695(ref line);

                                // Runs after the java.lang imports above it in the order of steps
                                // but before the import handling below, so both see the same line.
                                ConvertWrapperTypes(ref line);

                                // Import lines for the listed java.lang types are dropped through
                                // continue, so they produce no output and are not counted as
                                // blank; qualified uses are shortened to the bare type name.
                                if (line.IndexOf('.') > -1 && _g630._g639(line, "java.lang.") > -1)
                                {
                                    if (_g630._g634(line.TrimStart(), "import java.lang.*"))
                                        continue;

                                    if (line.Trim() == "import java.lang.Math;")
                                        continue;
                                    line = _g2749._g2792(line, "java.lang.Math", "Math", true, true);

                                    if (line.Trim() == "import java.lang.StrictMath;")
                                        continue;
                                    // StrictMath maps to Math both when qualified and when bare,
                                    // so calls on either class end up on Math.
                                    line = _g2749._g2792(line, "java.lang.StrictMath", "Math", true, true);

                                    line = _g2749._g2792(line, "StrictMath.", "Math.", true, true);

                                    if (line.Trim() == "import java.lang.System;")
                                        continue;
                                    line = _g2749._g2792(line, "java.lang.System", "System", true, true);

                                    if (line.Trim() == "import java.lang.Thread;")
                                        continue;
                                    line = _g2749._g2792(line, "java.lang.Thread", "Thread", true, true);

                                    // For the Class type the handling depends on the flag: under
                                    // _g15 the escaped "@Class" forms are matched, under _g13 the
                                    // qualifier is removed, and under any other flag only the
                                    // import line is dropped while qualified uses stay.
                                    if (App._g15)
                                    {
                                        if (line.Trim() == "import java.lang.@Class;")
                                            continue;
                                        line = _g2749._g2792(line, "java.lang.@Class", "@Class", true, true);
                                    }
                                    else
                                    {
                                        if (line.Trim() == "import java.lang.Class;")
                                            continue;
                                        if (App._g13)
                                            line = _g2749._g2792(line, "java.lang.Class", "Class", true, true);
                                    }
                                }

                                // A space before the final ';' is removed, for example "foo() ;"
                                // becomes "foo();"; a line that is only ";" is kept as it is.
                                if (_g630.Copyright_LorriVik_g636(line, " ;") &&
                                    line.Trim() != ";")
                                {
                                    line = line.Substring(0, line.Length - 2) + ";";
                                }
                            }
                        }
                    }
                }

                // Called just before each append, and also before the continue taken for a pending
                // join.
                Copyright_LorriVik_g2521._g2537(output);

                // The first appended line gets no separator, so the output does not start with
                // "\r\n".
                if (output.Length == 0)
                    output.Append(line);
                else
                    output.Append("\r\n" + line);

                // The trailing comment is written back with the second marker and then cleared so
                // it cannot be written again.
                if (trailingComment.Length > 0)
                {
                    output.Append(" " + _g124._g127 + trailingComment);

                    trailingComment = "";
                }
            }
            catch
            {
                Copyright_LorriVik_g2521._g2545(output, _g2520.ToDo,
                    "The following line could not be converted:");

                output.Append("\r\n" + App.Copyright_LorriVik_g1);
            }
        }

        // Inserted lines and lines marked "ignore" are included in lines.Count; for example 10
        // entries with 2 blank and 3 comment lines give 5.
        displayLN = lines.Count - (blankLines + commentLines);

        // Reports the elapsed ticks for the file under the tag "CP".
        if (timingEnabled)
            Copyright_LorriVik_g1106._g1123(fileName,
                Environment.TickCount - startTicks, "CP");

        return output.ToString();
    }

    // Joins the following lines into the current line until the bracket 
    // opened at "openPos" is closed. The joined lines are marked "ignore" 
    // and the index is moved back so the joined line is processed again.
    private static bool JoinUntilClosed(
        string line, List<string> lines, ref int index, int openPos)
    {
        // The joined text starts from the converted current line; every following line that is
        // neither a comment nor "ignore" is added after one space, with its trailing comment
        // stripped and lost.
        StringBuilder joined = new StringBuilder(line);

        for (int following = index + 1; following < lines.Count; following++)
        {
            if (App._g69)
                return false;

            string text = lines[following].Trim();

            // Comment lines are detected by their first characters with _g124._g125 and are left
            // out of the join.
            if (!_g630._g634(text, _g124._g125) && text != "ignore")
            {
                string comment;
                _g124.Copyright_LorriVik_g131(ref text, out comment);

                joined.Append(" " + text);

                // Each '}' that is at the start of the added text, or that _g167._g180 cannot
                // match within that text, may be the brace that closes openPos; _g167._g175 on the
                // joined text confirms it.
                if (text.IndexOf('}') > -1)
                {
                    int bracePos = -1;
                    while ((bracePos = text.IndexOf('}', bracePos + 1)) > -1)
                    {
                        if (App._g69)
                            return false;

                        if (bracePos == 0 || _g167._g180(text, bracePos) == -1)
                        {
                            if (_g167._g175(joined.ToString(), openPos) > -1)
                            {
                                for (int joinedIndex = index + 1; joinedIndex <= following; joinedIndex++)
                                {
                                    lines[joinedIndex] = "ignore";
                                }

                                lines[index] = joined.ToString();

                                index = index - 1;

                                return true;
                            }
                        }
                    }
                }
            }
        }

        // On failure or cancellation the list and index are left unchanged, so the caller treats
        // the line like any other incomplete line.
        return false;
    }

    // Converts arrow-style switch cases into classic cases with "break;".
    public static void
        Copyright_LorriVik_g2251(string line,
        List<string> lines, int index)
    {
        // Rewrites only a line that begins with _g335._g382; the block is bounded by the next code
        // line found after it and the end that _g320 finds for that start, and nothing changes
        // unless every case can be converted.
        if (_g2749._g2773(line, 0, _g335._g382, true, false, true))
        {
            int initializerStart = _g2919._g2972(lines, index + 1);

            if (initializerStart > -1)
            {
                int initializerEnd = _g320.Copyright_LorriVik_g326(lines, initializerStart);

                if (initializerEnd > -1)
                {
                    // The labels of each case.
                    List<string> caseLabels = new List<string>();

                    // The body lines of each case.
                    List<List<string>> caseBodies = new List<List<string>>();

                    // The body lines of the default case.
                    List<string> defaultBody = new List<string>();

                    // The rewrite is applied only when at least one case uses the single-statement
                    // form after the arrow.
                    bool hasSingleLineCase = false;

                    // Any case that cannot be handled sets this flag to false and stops the scan,
                    // leaving the lines untouched.
                    bool convertible = true;

                    // Case labels are written with the indent of the switch line, and bodies with
                    // one extra _g3413._g3422.
                    string indent = _g2749._g2767(line);

                    for (int lineIndex = index + 1; lineIndex < initializerEnd; lineIndex++)
                    {
                        string text = lines[lineIndex].Trim();

                        // Comment lines inside the switch are skipped, and a code line's trailing
                        // comment is split off first so the ';' test below sees only code.
                        if (!_g2749._g2773(text, 0, _g124._g125, true, true, true))
                        {
                            string comment;
                            _g124.Copyright_LorriVik_g131(ref text, out comment);

                            bool isCase = false;
                            bool isDefault = false;
                            int labelStart = -1;

                            // labelStart points just past the case or default keyword, so the
                            // label text runs from there to the arrow.
                            if (_g2749._g2773(text, 0, _g335._g340, true, false, true))
                            {
                                isCase = true;

                                labelStart = _g630._g639(text, _g335._g340) + _g335._g340.Length;
                            }
                            else if (_g2749._g2773(text, 0, _g335._g345, true, false, true))
                            {
                                isDefault = true;

                                labelStart = _g630._g639(text, _g335._g345) + _g335._g345.Length;
                            }

                            if (isCase || isDefault)
                            {
                                // A case or default without "->" cannot be converted, so the whole
                                // rewrite is abandoned.
                                int arrowPos = _g2749._g2795(text, "->", 0, false, true);

                                if (arrowPos > -1)
                                {
                                    if (isCase)
                                    {
                                        // The label text between keyword and arrow is kept as one
                                        // string, for example "1, 2" from "case 1, 2 -> f();"; it
                                        // is split at commas only when the lines are written out.
                                        string labels = text.Substring(labelStart, arrowPos - labelStart).Trim();

                                        caseLabels.Add(labels);

                                        caseBodies.Add(new List<string>());
                                    }

                                    // Single statement after the arrow.
                                    if (_g630._g633(text, ';'))
                                    {
                                        // The statement after the arrow becomes one body line
                                        // followed by a line of _g335._g339 and ';', for example
                                        // "case 1 -> f();" gives a body line "f();" and the
                                        // terminator line.
                                        hasSingleLineCase = true;

                                        string statement = text.Substring(arrowPos + "->".Length).TrimStart();

                                        // The trailing comment is reattached after the statement
                                        // with the second marker.
                                        if (comment.Length > 0)
                                            statement = statement + " " + _g124._g127 + comment;

                                        if (isCase)
                                        {
                                            caseBodies[caseBodies.Count - 1].Add(
                                                indent + _g3413._g3422 + statement);

                                            caseBodies[caseBodies.Count - 1].Add(
                                                indent + _g3413._g3422 + _g335._g339 + ";");

                                            continue;
                                        }

                                        defaultBody.Add(indent + _g3413._g3422 + statement);

                                        defaultBody.Add(indent + _g3413._g3422 + _g335._g339 + ";");

                                        continue;
                                    }

                                    int blockStart;
                                    // When _g320._g325 does not find the case's block, the whole
                                    // rewrite is abandoned.
                                    if (!_g320._g325(text, lines, lineIndex, out blockStart))
                                    {
                                        convertible = false;
                                        break;
                                    }

                                    // The block is copied line by line; only its first and last
                                    // lines are re-indented to one level below the switch, while
                                    // the inner lines keep their own indentation.
                                    int blockEnd = _g320.Copyright_LorriVik_g326(lines, blockStart);

                                    if (blockEnd > -1)
                                    {
                                        for (int blockIndex = blockStart; blockIndex <= blockEnd; blockIndex++)
                                        {
                                            string blockLine = lines[blockIndex];

                                            if (blockIndex == blockStart || blockIndex == blockEnd)
                                            {
                                                blockLine = indent + _g3413._g3422 + blockLine.TrimStart();
                                            }

                                            if (isCase)
                                                caseBodies[caseBodies.Count - 1].Add(blockLine);
                                            else
                                                defaultBody.Add(blockLine);

                                            // Add the "break;" before the closing bracket.
                                            if (blockIndex == blockEnd - 1)
                                            {
                                                // The terminator goes in before the closing line,
                                                // two _g3422 steps deeper than the switch, with a
                                                // blank line before it unless _g25 is set.
                                                if (isCase)
                                                {
                                                    if (!App._g25)
                                                        caseBodies[caseBodies.Count - 1].Add("");

                                                    caseBodies[caseBodies.Count - 1].Add(
                                                        indent + _g3413._g3422 + _g3413._g3422 + _g335._g339 + ";");
                                                }
                                                else
                                                {
                                                    if (!App._g25)
                                                        defaultBody.Add("");

                                                    defaultBody.Add(
                                                        indent + _g3413._g3422 + _g3413._g3422 + _g335._g339 + ";");
                                                }
                                            }
                                        }

                                        // The scan continues after the block, so the block's own
                                        // lines are never read as case lines.
                                        lineIndex = blockEnd;
                                        continue;
                                    }

                                    // A block whose end cannot be found makes the whole switch
                                    // unconvertible.
                                    convertible = false;
                                    break;
                                }

                                convertible = false;
                                break;
                            }
                        }
                    }

                    // The old lines are replaced only when at least one single-statement case
                    // exists, no case failed, and every label has a body.
                    if (hasSingleLineCase && convertible && caseLabels.Count == caseBodies.Count)
                    {
                        // Lines between the bracket lines are marked "ignore" while both bracket
                        // lines stay; new lines are inserted right after the opening bracket,
                        // pushing the old lines down.
                        for (int oldIndex = initializerStart + 1; oldIndex < initializerEnd; oldIndex++)
                        {
                            lines[oldIndex] = "ignore";
                        }

                        // Insert the converted cases after the opening bracket.
                        int insertAt = initializerStart;

                        for (int caseIndex = 0; caseIndex < caseLabels.Count; caseIndex++)
                        {
                            // Each comma-separated label gets its own line, and all of them share
                            // the body that follows; for example "1, 2" gives two stacked case
                            // lines before one body.
                            foreach (string label in _g2749._g2794(caseLabels[caseIndex], ',', false))
                            {
                                insertAt++;

                                lines.Insert(insertAt,
                                    indent + _g335._g340 + " " + label.Trim() + ":");
                            }

                            foreach (string bodyLine in caseBodies[caseIndex])
                            {
                                insertAt++;

                                lines.Insert(insertAt, bodyLine);
                            }
                        }

                        // The default case is written after all other cases, wherever it stood in
                        // the original.
                        if (defaultBody.Count > 0)
                        {
                            insertAt++;

                            lines.Insert(insertAt, indent + _g335._g345 + ":");

                            foreach (string bodyLine in defaultBody)
                            {
                                insertAt++;

                                lines.Insert(insertAt, bodyLine);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prefixes '@' to keyword occurrences in the line; under _g15 each match is checked against
    /// exception lists first, under the other flags the replace helper handles every keyword of the
    /// set.
    /// </summary>
    private static void EscapeKeywords(ref string line)
    {
        foreach (string keyword in keywordsToEscape)
        {
            if (App._g15)
            {
                int keywordPos = -1;

                // After a match at p is replaced, the word begins at p + 1; keywordPos++ makes the
                // next search start at p + 2, past the word just escaped, so it is not matched
                // again.
                while ((keywordPos = _g2749._g2795(line, keyword, keywordPos + 1, false, false)) > -1)
                {
                    if (App._g69)
                        return;

                    string found = line.Substring(keywordPos, keyword.Length);

                    // The text actually found is compared, so these exact spellings are never
                    // prefixed.
                    if (found == "Object" ||
                        found == "String" ||
                        found == "Integer" ||
                        found == "get" ||
                        found == "set")
                        continue;

                    line = _g2749._g2790(line, keywordPos, keyword.Length, "@" + found);

                    keywordPos++;
                }
            }
            else
            {
                line = _g2749.Copyright_LorriVik_g2791(
                    line, keyword, "@" + keyword, true, false, true);
            }
        }

        // The case-sensitive set is filled only under _g15; a match spelled exactly like the
        // keyword, or like one of the listed type names, is skipped, so only other spellings of
        // the keyword get the '@'.
        if (App._g15)
            foreach (string keyword in caseSensitiveKeywords)
            {
                int keywordPos = -1;

                while ((keywordPos = _g2749._g2795(line, keyword, keywordPos + 1, false, false)) > -1)
                {
                    if (App._g69)
                        return;

                    string found = line.Substring(keywordPos, keyword.Length);

                    if (found == keyword ||
                        found == "Short" ||
                        found == "Long" ||
                        found == "Double" ||
                        found == "Boolean" ||
                        found == "Char" ||
                        found == "Byte")
                        continue;

                    line = _g2749._g2790(line, keywordPos, keyword.Length, "@" + found);

                    keywordPos++;
                }
            }

        // Some escapes are undone for specific members: "System.@in" is always restored,
        // "System.@out" under the two flags checked here, and "@delete" under _g14.
        if (line.IndexOf('@') > -1)
        {
            line = _g2749.Copyright_LorriVik_g2791(line, "System.@in",
                "System.in", true, false, true);

            if (App.Copyright_LorriVik_g36 || App._g32)
                line = _g2749.Copyright_LorriVik_g2791(line, "System.@out",
                    "System.out", true, false, true);
            else if (App._g14)
                line = _g2749.Copyright_LorriVik_g2791(line, "@delete",
                    "delete", true, false, true);
        }
    }

    /// <summary>
    /// Moves each modifier of the first array in front of any modifier of the second array that
    /// directly precedes it, repeating whole passes until the line stops changing; with
    /// second-array word S and first-array words F1 and F2, "S F1 F2" becomes "F1 S F2" and then
    /// "F1 F2 S".
    /// </summary>
    private static void NormalizeModifierOrder(ref string line)
    {
        string[] firstModifiers = new string[] { _g335.Copyright_LorriVik_g371, _g335._g372, _g335._g373 };
        string[] secondModifiers = new string[] { _g335._g379, _g335._g353, _g335.Copyright_LorriVik_g336 };

        bool changed = true;

        string previous = line;
        // A single pass can expose a new adjacent pair, so passes repeat until one pass leaves the
        // line unchanged, or until cancellation.
        while (changed)
        {
            if (App._g69)
                return;

            for (int first = 0; first < firstModifiers.Length; first++)
            {
                for (int second = 0; second < secondModifiers.Length; second++)
                {
                    line = _g2749._g2792(line,
                        secondModifiers[second] + " " + firstModifiers[first],
                        firstModifiers[first] + " " + secondModifiers[second],
                        false, true);
                }
            }

            if (line != previous)
            {
                changed = true;
                previous = line;
            }
            else
                changed = false;
        }
    }

    // Determines where the line is split into separate statements 
    // ("splitPos"), whether the line is incomplete without the following 
    // line(s) ("incomplete") and the position of an unclosed opening 
    // bracket ("openPos").
    private static void
        FindStatementSplit(ref string line, string nextLine,
        List<string> lines, int index, ref int nextIndex, Stack<string> indentStack,
        bool inInitializer, out bool incomplete,
        out int splitPos, out int openPos)
    {
        // By default nothing is split, the line is complete, and there is no unclosed bracket.
        incomplete = false;
        splitPos = -1;
        openPos = -1;

        string trimmed = line.TrimStart();

        // A lone "{" records its indentation on the stack and needs nothing else.
        if (trimmed == "{")
        {
            indentStack.Push(_g2749._g2767(line));
            return;
        }

        // A lone closing brace pops one entry; an empty stack is tolerated, and nothing is popped
        // in that case.
        if (trimmed == "}" || trimmed == "};")
        {
            if (indentStack.Count > 0)
                indentStack.Pop();

            return;
        }

        // Text after a leading '{' is split off at the brace position, and the brace's indentation
        // is pushed.
        if (_g630._g632(trimmed, '{'))
        {
            indentStack.Push(_g2749._g2767(line));
            splitPos = line.IndexOf('{');
            return;
        }

        // Inside an initializer, a trailing comma before a line that is only ";" is removed
        // together with any trailing spaces, so "B," becomes "B".
        if (inInitializer &&
            _g630._g633(line, ',') &&
            nextLine.Trim() == ";")
        {
            line = line.TrimEnd(',', ' ');
            trimmed = line.TrimStart();
        }

        // Annotation.
        if (_g630._g632(trimmed, '@'))
        {
            // An annotation with no ';' that is followed by another annotation line is joined with
            // it, unless inside an initializer the line ends with ','.
            if (_g630._g632(nextLine, '@') && !_g630._g633(trimmed, ';'))
            {
                if (!inInitializer || !_g630._g633(trimmed, ','))
                {
                    incomplete = true;
                    return;
                }
            }

            int atPos = line.IndexOf('@');

            string annotationName = _g2169._g2178(line, atPos + 1);

            // When the annotation name is followed by '(', each parenthesized group is matched in
            // turn; an unclosed group, or a group that closes at the last character so the
            // annotation stands alone, marks the line incomplete.
            if (_g2749.Copyright_LorriVik_g2811(line,
                atPos + annotationName.Length + 1) == '(')
            {
                int argumentsOpen;
                int argumentsClose = -1;

                while ((argumentsOpen = _g2749._g2795(line, '(', argumentsClose + 1)) > -1)
                {
                    if (App._g69)
                        return;

                    int matchingClose = _g167._g175(line, argumentsOpen);

                    if (matchingClose == -1)
                    {
                        incomplete = true;
                        return;
                    }

                    if (matchingClose == line.Length - 1)
                    {
                        incomplete = true;
                        return;
                    }

                    // The walk continues only while the character after the group, as reported by
                    // _g2811, is '@', that is while another annotation follows on the same line.
                    if (_g2749.Copyright_LorriVik_g2811(line, matchingClose + 1) != '@')
                        break;

                    argumentsClose = matchingClose;
                }
            }
        }

        // A line starting with '}' pops one indentation; if more text follows, "};" splits after
        // the ';', a following "while" keeps the line whole, and anything else splits at the
        // brace, for example "} else {".
        if (_g630._g632(trimmed, '}'))
        {
            if (indentStack.Count > 0)
                indentStack.Pop();

            int bracePos = line.IndexOf('}');

            if (bracePos < line.Length - 1)
            {
                if (_g2749.Copyright_LorriVik_g2811(trimmed, 1) == ';')
                {
                    splitPos = bracePos + 1;
                    return;
                }

                // A "do ... while" keeps the "while" on the line.
                if (!_g2749._g2773(line.Substring(bracePos + 1).TrimStart(), 0,
                    "while", false, false, true))
                {
                    splitPos = bracePos;
                    return;
                }
            }
        }

        if (inInitializer)
        {
            // Inside an initializer a line ending in "->" takes the following trimmed lines with
            // no separator, marking each "ignore", until the text ends in ',' or ';' outside round
            // and curly brackets; "x ->" plus "f()," gives "x ->f(),".
            if (_g630.Copyright_LorriVik_g636(line, "->"))
            {
                string joined = line;

                for (int following = index + 1; following < lines.Count; following++)
                {
                    joined += lines[following].Trim();
                    lines[following] = "ignore";

                    if (_g630._g633(joined, ',') || _g630._g633(joined, ';'))
                    {
                        if (!_g167.Copyright_LorriVik_g186(joined,
                            joined.Length - 1, _g165.Round) &&
                            !_g167.Copyright_LorriVik_g186(joined,
                            joined.Length - 1, _g165.Curly))
                        {
                            line = joined;
                            return;
                        }
                    }
                }
            }

            // A next line starting with '{' opens the value of this entry, so the two lines are
            // joined.
            if (_g2749._g2773(nextLine, 0, '{', true))
            {
                incomplete = true;
                return;
            }

            // A '}' with no matching '{' earlier on the line is moved to the front of the next
            // code line after its indentation, or appended as a new last line; "a, b }" followed
            // by "  ;" leaves "a, b" and "  };".
            int closingBrace = _g2749._g2795(line, '}', 0);

            if (closingBrace > -1 && _g167._g180(line, closingBrace) == -1)
            {
                string rest = line.Substring(closingBrace);

                line = line.Substring(0, closingBrace).TrimEnd();

                if (nextIndex > -1)
                    lines[nextIndex] =
                        _g2749._g2767(lines[nextIndex]) + rest + lines[nextIndex].TrimStart();
                else
                    lines.Add(rest);
            }

            // With several comma-separated parts, the split is at the first ',' found from the
            // length of the first part onward; a first part of length 7 starts the search at index
            // 7.
            string[] parts = _g2749._g2794(line, ',', false);
            if (parts.Length > 1)
            {
                splitPos = line.IndexOf(',', parts[0].Length);
                return;
            }

            // Inside an initializer, a line ending in ',' outside round brackets, or followed by a
            // line that is exactly "}", is complete as it stands.
            if ((_g630._g633(trimmed, ',') &&
                !_g167.Copyright_LorriVik_g186(trimmed, trimmed.Length - 1, _g165.Round)) ||
                nextLine == "}")
                return;
        }

        // When the next line starts with _g335._g385 and a space, the two are joined if the next
        // line has no ';' at its end, or if it does and _g2293._g2317 holds for this line.
        if (_g630._g634(nextLine, _g335._g385 + " "))
        {
            if (_g630._g633(nextLine, ';'))
            {
                if (_g2293._g2317(line, ""))
                {
                    incomplete = true;
                    return;
                }
            }
            else
            {
                incomplete = true;
                return;
            }
        }

        int keywordLength = 0;
        bool isStatement = false;

        // The first word decides whether the line is a keyword whose split falls right after it
        // (keywordLength) or a statement with a parenthesized head (isStatement).
        string firstWord = _g2169._g2179(trimmed, 0);

        if (firstWord == _g335.Copyright_LorriVik_g346)
            keywordLength = _g335.Copyright_LorriVik_g346.Length;
        else if (firstWord == _g335._g387)
        {
            // The _g387 keyword counts as a statement only when it is directly followed by '('
            // once the line is passed through _g631; otherwise the split falls after the keyword.
            if (_g630._g634(_g630.Copyright_LorriVik_g631(line), _g335._g387 + "("))
                isStatement = true;
            else
                keywordLength = _g335._g387.Length;
        }
        else if (firstWord == _g335._g354)
            keywordLength = _g335._g354.Length;
        else if (firstWord == _g335._g347)
        {
            // The _g347 keyword followed by _g359 is a statement; standing alone it is split after
            // the keyword.
            if (_g2749._g2773(trimmed, _g335._g347.Length, _g335._g359, true, false, true))
                isStatement = true;
            else
                keywordLength = _g335._g347.Length;
        }
        else if (firstWord == _g335._g359 ||
            firstWord == _g335._g355 ||
            firstWord == _g335._g393)
            isStatement = true;
        else if (firstWord == _g335._g382 ||
            firstWord == _g335.Copyright_LorriVik_g341)
            isStatement = true;
        else if (firstWord == "synchronized")
        {
            int afterKeyword = _g630._g639(line, "synchronized") + "synchronized".Length;

            // "synchronized" counts as a statement only when the character right after the word is
            // '('; as a modifier it falls through to the scan below.
            if (afterKeyword < line.Length &&
                _g2749.Copyright_LorriVik_g2811(line, afterKeyword) == '(')
                isStatement = true;
        }
        else if (_g2749._g2773(trimmed, 0, _g335._g340, false, false, true))
        {
            // A case label splits after its colon: for "    case 1: x();" keywordLength is 7
            // ("case 1:"), and splitPos is 4 + 7 - 1 = 10, the colon.
            int colonPos = _g2749._g2795(line, ':', 0);

            if (colonPos > -1)
                keywordLength = line.Substring(0, colonPos + 1).Trim().Length;
        }
        // A label.
        else if (line.IndexOf(':') > -1)
        {
            // A label needs an identifier before its ':', per _g2169._g2174, with no '?' before
            // the colon, which would make it a ternary, and no second ':' after it; "outer: for"
            // gives keywordLength 6.
            int labelColon = _g2749._g2795(trimmed, ':', 0);

            if (labelColon > -1)
            {
                // Exclude the ternary operator.
                int questionPos = trimmed.IndexOf('?');
                if (questionPos == -1 || questionPos > labelColon)
                {
                    // Exclude "::".
                    if (labelColon == trimmed.Length - 1 || trimmed[labelColon + 1] != ':')
                    {
                        if (_g2169._g2174(trimmed.Substring(0, labelColon).TrimEnd()))
                            keywordLength = labelColon + 1;
                    }
                }
            }
        }

        if (isStatement)
        {
            // A statement's head ends at the ')' matching its first '('; for "if (a) b();"
            // splitPos is that ')'.
            int parenPos = line.IndexOf('(');

            if (parenPos > -1)
            {
                int parenEnd = _g167._g175(line, parenPos);

                if (parenEnd > -1 && parenEnd < line.Length)
                {
                    splitPos = parenEnd;
                    return;
                }

                // An unclosed head that ends in ')' before a '{' on this line, or before a '{'
                // starting the next line, is checked for _g335._g364 written in front of the name
                // before the matching '('; in that case the line is complete, split before the '{'
                // when it is on this line.
                bool braceOnNextLine = false;
                int checkPos = -1;

                if (_g630._g633(line, '{'))
                    checkPos = line.Length - 2;
                else if (_g630._g632(nextLine, '{'))
                {
                    checkPos = line.Length - 1;
                    braceOnNextLine = true;
                }

                if (checkPos > -1 && _g2749._g2813(line, checkPos) == ')')
                {
                    int lastParen = line.LastIndexOf(')');
                    int matchingParen = _g167._g180(line, lastParen);

                    if (matchingParen > -1)
                    {
                        string name = _g2169.Copyright_LorriVik_g2176(line, matchingParen - 1);

                        if (name.Length > 0)
                        {
                            int namePos = _g630.Copyright_LorriVik_g641(line, name, matchingParen);

                            if (_g2749._g2774(line, namePos - 1, _g335._g364, true, false, true))
                            {
                                if (!braceOnNextLine)
                                    splitPos = line.Length - 2;

                                return;
                            }
                        }
                    }
                }

                // Any other unclosed head needs the following lines.
                incomplete = true;
                return;
            }

            // A statement keyword without parentheses is complete only when the line ends with
            // ';'.
            if (!_g630._g633(line, ';'))
            {
                incomplete = true;
                return;
            }
        }
        else if (keywordLength > 0)
        {
            // Nothing is split when the keyword is all that the line holds.
            if (trimmed.Length > keywordLength)
                splitPos = _g2749._g2767(line).Length + keywordLength - 1;

            return;
        }

        int scanPos = -1;

        // The scan jumps between the characters in scanChars; string and character literals are
        // skipped as whole units, so their contents never count as brackets or terminators.
        while (scanPos < line.Length - 1 &&
            (scanPos = line.IndexOfAny(scanChars, scanPos + 1)) > -1)
        {
            if (App._g69)
                return;

            if (line[scanPos] == '"')
            {
                scanPos = _g2749._g2807(line, scanPos);

                // An unterminated literal can only continue on a later line, so the line is
                // incomplete.
                if (scanPos == -1)
                {
                    incomplete = true;
                    return;
                }
            }
            else if (line[scanPos] == '\'')
            {
                scanPos = _g2749.Copyright_LorriVik_g2806(line, scanPos);

                if (scanPos == -1)
                {
                    incomplete = true;
                    return;
                }
            }
            else if (line[scanPos] == ';')
            {
                // The first ';' outside literals ends the statement; a split is needed only when
                // text follows it.
                if (scanPos < line.Length - 1)
                    splitPos = scanPos;

                return;
            }
            else if (line[scanPos] == '}')
            {
                // A '}' followed by more text is split just before it, unless _g335._g393 comes
                // right after it.
                if (scanPos < line.Length - 1 &&
                    !_g2749._g2773(line, scanPos + 1, _g335._g393, true, false, true))
                {
                    splitPos = scanPos - 1;
                    return;
                }
            }
            else if (line[scanPos] == '{')
            {
                // Outside an initializer, only an array initializer stays on the line.
                if (!inInitializer)
                {
                    // Outside an initializer, a '{' directly preceded by '=' or ']' is an array
                    // initializer and stays on the line, as in "new int[]{1}"; any other '{' is
                    // split just before it.
                    char beforeBrace = _g2749._g2813(line, scanPos - 1);

                    if (beforeBrace != '=' && beforeBrace != ']')
                    {
                        splitPos = scanPos - 1;
                        return;
                    }
                }

                int blockOpen = scanPos;

                // A closed block is skipped as a whole and the scan goes on after its '}'.
                scanPos = _g167._g175(line, scanPos);

                if (scanPos == -1)
                {
                    // An unclosed '{' after a closing ')' may belong to an anonymous class: the
                    // name before the last parameter list is found, skipping generic arguments,
                    // and checked for "new" in front of it.
                    if (_g630._g633(line, ')') ||
                        _g630.Copyright_LorriVik_g636(line, "){") ||
                        _g630.Copyright_LorriVik_g636(line, ") {"))
                    {
                        int parenClose = line.LastIndexOf(')');

                        int parenOpen = _g167._g180(line, parenClose);
                        if (parenOpen > -1)
                        {
                            string prefix;

                            // Skip generic type arguments before the parameter list.
                            if (_g2749._g2774(line, parenOpen - 1, '>', true))
                            {
                                // Generic arguments before the parentheses are skipped, so "x =
                                // new Foo<Bar>() {" leaves the prefix "x = new Foo".
                                int angleClose = line.LastIndexOf('>', parenOpen - 1);

                                int angleOpen = _g167._g180(line, angleClose);

                                if (angleOpen > -1)
                                    prefix = line.Substring(0, angleOpen).TrimEnd();
                                else
                                    prefix = "";
                            }
                            else
                            {
                                prefix = line.Substring(0, parenOpen).TrimEnd();
                            }

                            if (prefix.Length > 0 && !_g630._g632(nextLine, '}'))
                            {
                                string typeName = _g2169.Copyright_LorriVik_g2176(prefix, -1);

                                if (typeName.Length > 0)
                                {
                                    // typeStart is the start of the name within the prefix: for "x
                                    // = new Foo" (11 characters) and "Foo" it is 8, and the text
                                    // before it ends with "new".
                                    int typeStart = prefix.Length - typeName.Length;

                                    // Anonymous class creation.
                                    if (_g630.Copyright_LorriVik_g636(
                                        prefix.Substring(0, typeStart).TrimEnd(), "new"))
                                    {
                                        // An anonymous class body opening on this line is split
                                        // before the '{'; either way the body's lines are
                                        // converted one by one.
                                        if (_g630._g633(line, '{'))
                                            splitPos = line.Length - 2;

                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // Any other unclosed '{' is reported through openPos so the caller can merge
                    // lines with JoinUntilClosed.
                    openPos = blockOpen;
                    incomplete = true;
                    return;
                }
            }
            else if (line[scanPos] == '[')
            {
                // '[' is matched with _g167._g195; an unclosed one marks the line incomplete.
                scanPos = _g167._g195(line, scanPos);

                if (scanPos == -1)
                {
                    incomplete = true;
                    return;
                }
            }
            else if (line[scanPos] == '(')
            {
                int roundOpen = scanPos;

                int roundClose = _g167._g175(line, scanPos);

                scanPos = roundClose;

                if (scanPos == -1)
                {
                    // A lambda whose "->" ends the line, found at or after the unclosed '(', with
                    // its body starting on the next line is left complete so the body lines are
                    // converted one by one.
                    if (_g630._g632(nextLine, '{'))
                    {
                        // A lambda whose body starts on the next line.
                        if (_g630.Copyright_LorriVik_g636(line, "->") &&
                            _g630._g639(line, "->", roundOpen) == line.Length - "->".Length)
                            return;
                    }
                    else if (_g2749._g2773(nextLine, 0, "switch", false, false, true))
                    {
                        incomplete = true;
                        return;
                    }

                    if (_g630._g633(line, ')') ||
                        _g630.Copyright_LorriVik_g636(line, "){") ||
                        _g630.Copyright_LorriVik_g636(line, ") {"))
                    {
                        if (_g630._g633(line, '{') || _g630._g632(nextLine, '{'))
                        {
                            int lastClose = line.LastIndexOf(')');
                            int lastOpen = _g167._g180(line, lastClose);
                            if (lastOpen > -1)
                            {
                                // A parameter list preceded by "switch" is a switch head inside an
                                // unclosed call; the line is complete, split before a trailing
                                // '{'.
                                if (_g2749._g2774(line.Substring(0, lastOpen).TrimEnd(), -1, "switch",
                                    true, false, true))
                                {
                                    if (_g630._g633(line, '{'))
                                        splitPos = line.Length - 2;

                                    return;
                                }

                                string callPrefix;

                                // Skip generic type arguments before the parameter list.
                                if (_g2749._g2774(line, lastOpen - 1, '>', true))
                                {
                                    int genericClose = line.LastIndexOf('>', lastOpen - 1);

                                    int genericOpen = _g167._g180(line, genericClose);

                                    if (genericOpen > -1)
                                        callPrefix = line.Substring(0, genericOpen).TrimEnd();
                                    else
                                        callPrefix = "";
                                }
                                else
                                {
                                    callPrefix = line.Substring(0, lastOpen).TrimEnd();
                                }

                                if (callPrefix.Length > 0 && !_g630._g632(nextLine, '}'))
                                {
                                    string calledName = _g2169.Copyright_LorriVik_g2176(callPrefix, -1);

                                    if (calledName.Length > 0)
                                    {
                                        int nameStart = callPrefix.Length - calledName.Length;

                                        // Anonymous class creation.
                                        if (_g630.Copyright_LorriVik_g636(
                                            callPrefix.Substring(0, nameStart).TrimEnd(), "new"))
                                        {
                                            // When the name is enclosed in curly brackets, the '{'
                                            // that encloses the end of the line is located; if it
                                            // is not preceded by "->", the body belongs to an
                                            // anonymous class rather than a lambda.
                                            if (_g167.Copyright_LorriVik_g186(
                                                callPrefix, nameStart, _g165.Curly))
                                            {
                                                int bodyOpen = _g167._g174(line, line.Length - 1, _g165.Curly);

                                                // Ensure that it's not dealing with a lambda.
                                                if (bodyOpen > -1 &&
                                                    !_g2749._g2774(line, bodyOpen - 1, "->", true, true, true))
                                                {
                                                    if (_g630._g633(line, '{'))
                                                        splitPos = line.Length - 2;

                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                if (_g630._g633(line, '{'))
                                                    splitPos = line.Length - 2;

                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    incomplete = true;
                    return;
                }

                // Lambdas within the parentheses.
                for (int arrow = _g2749._g2795(line, "->", roundOpen + 1, false, true);
                    arrow > -1 && arrow < roundClose;
                    arrow = _g2749._g2795(line, "->", arrow + 1, false, true))
                {
                    if (App._g69)
                        return;

                    char afterArrow = _g2749.Copyright_LorriVik_g2811(line, arrow + "->".Length);

                    if (afterArrow == '(')
                    {
                        int lambdaParensOpen = line.IndexOf('(', arrow);

                        int lambdaParensClose = _g167._g175(line, lambdaParensOpen);

                        if (lambdaParensClose > -1 &&
                            _g2749.Copyright_LorriVik_g2811(line, lambdaParensClose + 1) == '{')
                        {
                            splitPos = lambdaParensClose;
                            return;
                        }
                    }
                    else if (afterArrow == '{')
                    {
                        int lambdaBody = line.IndexOf('{', arrow + "->".Length);

                        splitPos = lambdaBody - 1;
                        return;
                    }
                }

                // Blocks that follow a closing parenthesis within the parentheses.
                for (int brace = _g2749._g2795(line, "{", roundOpen + 1, false, true);
                    brace > -1 && brace < scanPos;
                    brace = _g2749._g2795(line, "{", brace + 1, false, true))
                {
                    if (App._g69)
                        return;

                    if (brace > 0 && _g2749._g2813(line, brace - 1) == ')')
                    {
                        splitPos = brace - 1;
                        return;
                    }
                }
            }
        }

        // No terminator was found on the line. A next line starting with '{' joins the line only
        // when it ends with ']' or '=', as in "int[] a =" followed by "{"; a next line starting
        // with '}' joins it only when the line contains '{'; any other next line, the empty one
        // included, joins it.
        if (_g630._g632(nextLine, '{'))
        {
            if (_g630._g633(trimmed, ']'))
            {
                incomplete = true;
                return;
            }
            else if (_g630._g633(trimmed, '='))
            {
                incomplete = true;
                return;
            }
        }
        else if (_g630._g632(nextLine, '}'))
        {
            if (line.IndexOf('{') > -1)
            {
                incomplete = true;
                return;
            }
        }
        else
        {
            incomplete = true;
            return;
        }
    }

    // Converts the Java wrapper types and their static methods.
    private static void ConvertWrapperTypes(ref string line)
    {
        // Qualified wrapper names lose their java.lang prefix; the group runs only when the line
        // contains both a '.' and "java.lang.".
        if (line.IndexOf('.') > -1 && _g630._g639(line, "java.lang.") > -1)
        {
            line = _g2749._g2792(line, "java.lang.Boolean", "Boolean", true, true);

            line = _g2749._g2792(line, "java.lang.Double", "Double", true, true);

            line = _g2749._g2792(line, "java.lang.Integer", "Integer", true, true);

            line = _g2749._g2792(line, "java.lang.Long", "Long", true, true);

            line = _g2749._g2792(line, "java.lang.Short", "Short", true, true);

            line = _g2749._g2792(line, "java.lang.Character", "Character", true, true);

            line = _g2749._g2792(line, "java.lang.Float", "Float", true, true);

            line = _g2749._g2792(line, "java.lang.Byte", "Byte", true, true);
        }

        // The boolean constants become literals, so "Boolean.TRUE" becomes "true".
        if (line.IndexOf('.') > -1)
        {
            line = _g2749._g2792(line, "Boolean.TRUE", "true", true, true);

            line = _g2749._g2792(line, "Boolean.FALSE", "false", true, true);
        }

        // Under the flag tested here, parse, toString and valueOf calls are rewritten; Byte goes
        // to ToSByte, keeping Java's signed byte.
        if (App.Copyright_LorriVik_g36)
        {
            if (line.IndexOf('.') > -1)
            {
                if (App._g15)
                {
                    line = _g2749._g2792(line, "Boolean.parseBoolean", "Boolean.Parse", true, true);

                    line = _g2749._g2792(line, "Double.parseDouble", "Double.Parse", true, true);

                    line = _g2749._g2792(line, "Float.parseFloat", "Single.Parse", true, true);
                }
                else if (App._g13)
                {
                    line = _g2749._g2792(line, "Boolean.parseBoolean", "bool.Parse", true, true);

                    line = _g2749._g2792(line, "Double.parseDouble", "double.Parse", true, true);

                    line = _g2749._g2792(line, "Float.parseFloat", "float.Parse", true, true);
                }

                line = _g2749._g2792(line, "Boolean.toString", "System.Convert.ToString", true, true);

                line = _g2749._g2792(line, "Boolean.valueOf", "System.Convert.ToBoolean", true, true);

                line = _g2749._g2792(line, "Byte.toString", "System.Convert.ToString", true, true);

                line = _g2749._g2792(line, "Byte.valueOf", "System.Convert.ToSByte", true, true);

                line = _g2749._g2792(line, "Character.toString", "System.Convert.ToString", true, true);

                line = _g2749._g2792(line, "Character.valueOf", "System.Convert.ToChar", true, true);

                line = _g2749._g2792(line, "Double.toString", "System.Convert.ToString", true, true);

                line = _g2749._g2792(line, "Double.valueOf", "System.Convert.ToDouble", true, true);

                line = _g2749._g2792(line, "Float.toString", "System.Convert.ToString", true, true);

                line = _g2749._g2792(line, "Float.valueOf", "System.Convert.ToSingle", true, true);

                line = _g2749._g2792(line, "Integer.toString", "System.Convert.ToString", true, true);

                line = _g2749._g2792(line, "Integer.valueOf", "System.Convert.ToInt32", true, true);

                line = _g2749._g2792(line, "Long.toString", "System.Convert.ToString", true, true);

                line = _g2749._g2792(line, "Long.valueOf", "System.Convert.ToInt64", true, true);

                line = _g2749._g2792(line, "Short.toString", "System.Convert.ToString", true, true);

                line = _g2749._g2792(line, "Short.valueOf", "System.Convert.ToInt16", true, true);
            }

            // Each parse call is found by its name followed by '('; after a rewrite the search
            // resumes one character past the start of the call.
            foreach (string method in parseMethods.Keys)
            {
                int methodPos = -1;

                while ((methodPos = _g2749.Copyright_LorriVik_g2796(line,
                    method + "(", methodPos + 1, true)) > -1)
                {
                    if (App._g69)
                        return;

                    int argumentsOpen = line.IndexOf('(', methodPos);

                    int argumentsClose = _g167._g175(line, argumentsOpen);

                    if (argumentsClose > -1)
                    {
                        string[] arguments = _g2749._g2794(
                            _g167._g173(line, argumentsOpen, argumentsClose), ',', false);

                        // One argument maps to the table's target; two arguments with a literal
                        // radix of 2, 8, 10 or 16 become a System.Convert call that keeps both
                        // arguments, so "Integer.parseInt(s, 16)" becomes
                        // "System.Convert.ToInt32(s, 16)"; any other radix leaves the call
                        // unchanged.
                        if (arguments.Length == 1)
                            line = _g2749._g2790(line, methodPos, method.Length, parseMethods[method]);
                        else if (arguments.Length == 2)
                        {
                            // Parsing with a radix.
                            string radix = arguments[1].Trim();

                            if (radix == "2" ||
                                radix == "8" ||
                                radix == "10" ||
                                radix == "16")
                            {
                                string convertMethod;
                                switch (method)
                                {
                                case "Byte.parseByte":
                                    convertMethod = "ToSByte";
                                    break;
                                case "Integer.parseInt":
                                    convertMethod = "ToInt32";
                                    break;
                                case "Long.parseLong":
                                    convertMethod = "ToInt64";
                                    break;
                                case "Short.parseShort":
                                    convertMethod = "ToInt16";
                                    break;
                                default:
                                    convertMethod = "";
                                    break;
                                }

                                if (convertMethod.Length > 0)
                                    line = _g2749._g2790(line, methodPos, method.Length,
                                        "System.Convert." + convertMethod);
                            }
                        }
                    }
                }
            }
        }

        // Wrapper types become nullable types only while this Options flag is set; it is checked
        // again inside the loop.
        if (Options._g3612.Copyright_LorriVik_g3616)
        {
            foreach (string wrapper in nullableWrapperTypes.Keys)
            {
                int wrapperPos = -1;
                while ((wrapperPos = _g2749.Copyright_LorriVik_g2796(line,
                    wrapper, wrapperPos + 1, true)) > -1)
                {
                    if (App._g69)
                        return;

                    if (!Options._g3612.Copyright_LorriVik_g3616)
                        break;

                    // When _g14 is set, the "std::" prefix is added to every replacement that is
                    // not a type argument or method reference.
                    string replacement = App._g14 ?
                        "std::" + nullableWrapperTypes[wrapper] : nullableWrapperTypes[wrapper];

                    // Method reference.
                    if (_g2749.Copyright_LorriVik_g2811(line, wrapperPos + wrapper.Length) == ':' &&
                        _g2749._g2773(line, wrapperPos + wrapper.Length, "::", false, true, true))
                    {
                        // A method reference replaces the wrapper together with "::"
                        // (wrapper.Length + 2 characters) by _g2293._g2345's name and '.', so
                        // "Integer::valueOf" becomes that name followed by ".valueOf".
                        string typeName = _g2293._g2345(wrapper);

                        line = _g2749._g2790(line, wrapperPos, wrapper.Length + "::".Length,
                            typeName + ".");
                    }
                    else if (_g2577._g2580(line, wrapperPos, wrapper, false))
                    {
                        int afterWrapper = wrapperPos + wrapper.Length;

                        // Not followed by a member access (a varargs "..." is allowed).
                        if (afterWrapper == line.Length ||
                            _g2749._g2773(line, afterWrapper, "...", false, true, true) ||
                            line[afterWrapper] != '.')
                        {
                            // Type argument.
                            if (Options._g2352._g2354 &&
                                _g167.Copyright_LorriVik_g186(line, wrapperPos, _g165.Angle))
                            {
                                // A wrapper inside angle brackets, with Options._g2352._g2354 set,
                                // gets _g2345's name instead of the nullable form, as in a type
                                // argument like List<Integer>.
                                line = _g2749._g2790(line, wrapperPos, wrapper.Length,
                                    _g2293._g2345(wrapper));
                            }
                            else
                            {
                                // Elsewhere the nullable form is written, so under _g13 "Integer
                                // x" becomes "System.Nullable<int> x".
                                line = _g2749._g2790(line, wrapperPos, wrapper.Length, replacement);
                            }
                        }
                    }
                }
            }
        }
    }

    // Replaces a Java text block ("""...""") with a placeholder and stores
    // the converted lines of the text block under that placeholder. The
    // lines of the text block are marked "ignore".
    private static void ConvertTextBlock(ref string line,
        List<string> lines, int index)
    {
        // Runs only when the line ends with the three-quote opening delimiter.
        if (_g2749._g2774(line, -1, "\"\"\"", true, true, true))
        {
            // maxQuotes tracks the longest run of quotes seen, starting at 2; minIndent stays -1
            // until the first non-blank line; closingLine stays -1 until the delimiter is found.
            int maxQuotes = 2;
            int minIndent = -1;
            int closingLine = -1;

            // Each following line is escaped in place until the line holding the closing delimiter
            // has been handled.
            for (int lineIndex = index + 1; lineIndex < lines.Count; lineIndex++)
            {
                string text = lines[lineIndex].TrimEnd();

                string indent = _g2749._g2767(text);

                // minIndent is the smallest indentation among non-blank lines, the closing line
                // included; indents of 8 and 4 give 4.
                if (text.Length > 0 && minIndent == -1)
                    minIndent = indent.Length;
                else if (text.Length > 0 && indent.Length < minIndent)
                    minIndent = indent.Length;

                // Find the closing delimiter.
                int closingPos = -1;
                // The first three-quote sequence on the line for which _g2770 is false is the
                // closing delimiter.
                while ((closingPos = _g630._g639(text, "\"\"\"", closingPos + 1)) > -1)
                {
                    if (!_g2749._g2770(text, closingPos))
                    {
                        closingLine = lineIndex;

                        break;
                    }
                }

                // Escape the quotes within the text block.
                int quotePos = -1;
                // Every bare quote before the delimiter gets a backslash; each inserted backslash
                // moves closingPos along so it still points at the delimiter.
                while ((quotePos = text.IndexOf('"', quotePos + 1)) > -1)
                {
                    if (closingLine > -1 && quotePos == closingPos)
                        break;

                    // Skip any preexistent escaped quotes.
                    if (!_g2749._g2770(text, quotePos))
                    {
                        text = text.Insert(quotePos, "\\");
                        quotePos++;

                        if (closingLine > -1)
                            closingPos++;
                    }

                    int scanEnd;

                    if (closingLine > -1)
                        scanEnd = closingPos - 1;
                    else
                        scanEnd = text.Length - 1;

                    // The run after an escaped quote is counted up to scanEnd: bare quotes are
                    // escaped and counted, already-escaped quotes are counted, and any other
                    // character ends the run.
                    int quoteCount = 1;

                    for (int scanPos = quotePos + 1; scanPos <= scanEnd; scanPos++)
                    {
                        if (text[scanPos] == '"')
                        {
                            // Skip any preexistent escaped quotes.
                            if (!_g2749._g2770(text, scanPos))
                            {
                                text = text.Insert(scanPos, "\\");
                                quotePos++;
                                scanPos++;
                                scanEnd++;

                                if (closingLine > -1)
                                    closingPos++;
                            }

                            quoteCount++;
                        }
                        else
                        {
                            if (text[scanPos] != '\\' ||
                                scanPos + 1 >= text.Length ||
                                text[scanPos + 1] != '"' ||
                                scanPos + 1 == closingPos)
                                break;

                            if (_g2749._g2770(text, scanPos + 1))
                            {
                                quoteCount++;
                                scanPos++;
                            }
                        }
                    }

                    // Only a run longer than the longest so far updates maxQuotes.
                    if (quoteCount > maxQuotes)
                    {
                        maxQuotes = quoteCount;

                        _g2749._g2819(quoteCount + 1, "\"");
                    }
                }

                // The escaped text is written back, so the pass below reads the escaped form.
                lines[lineIndex] = text;

                if (closingLine > -1)
                    break;
            }

            // The last three-quote sequence on the opening line is replaced by a key made of a
            // fixed prefix and the current count, so the first block stored gets suffix 0 and the
            // next 1.
            int markerPos = _g630.Copyright_LorriVik_g641(line, "\"\"\"");

            // Keys stay unique only because the table just grows until _g805; Dictionary.Add
            // throws if a key already exists.
            string key = "DorbevoTextBlockTemp" + textBlocks.Count.ToString();

            textBlocks.Add(key, new List<string>());

            line = _g2749._g2790(line, markerPos, "\"\"\"".Length, key);

            // If no closing delimiter was found, closingLine is -1, so nothing is stored and the
            // placeholder maps to an empty list.
            for (int blockLine = index + 1; blockLine <= closingLine; blockLine++)
            {
                string content = lines[blockLine].TrimEnd();

                // Common indentation is removed only from lines indented at least minIndent.
                // Blank lines do not count toward minIndent and are kept as they are.
                if (_g2749._g2767(content).Length >= minIndent)
                    content = content.Substring(minIndent);

                // The "\s" escape is a space.
                int spacePos = -1;
                // A "\s" escape becomes a space only where _g2770 holds for the character after
                // the backslash.
                while ((spacePos = _g630._g639(content, "\\s", spacePos + 1)) > -1)
                {
                    if (_g2749._g2770(content, spacePos + 1))
                    {
                        content = _g2749._g2790(content, spacePos, "\\s".Length, " ");
                    }
                }

                // Escaped quotes take the form the output literal needs: a doubled quote under
                // _g13, _g32 or _g15, the backslash removed under _g14, and left as it is under
                // the remaining flag; so say "hi" becomes say ""hi"" under _g13.
                int escapePos = -1;
                while ((escapePos = content.IndexOf("\\\"", escapePos + 1)) > -1)
                {
                    if (_g2749._g2770(content, escapePos + 1))
                    {
                        if (App._g13 || App._g32)
                            content = _g2749._g2790(content, escapePos, 2, "\"\"");
                        else if (!App.Copyright_LorriVik_g6)
                        {
                            if (App._g14)
                            {
                                content = content.Remove(escapePos, 1);

                                escapePos--;
                            }
                            else if (App._g15)
                                content = _g2749._g2790(content, escapePos, 2, "\"\"");
                        }
                    }
                }

                // Text after the closing delimiter is appended to the placeholder line, so a
                // closing line of three quotes and ';' turns "s = KEY" into "s = KEY;".
                if (blockLine == closingLine)
                {
                    if (!App.Copyright_LorriVik_g6)
                        content = content.Replace("\\\\", "\\");

                    int endPos = _g630.Copyright_LorriVik_g641(content, "\"\"\"");

                    line = line + content.Substring(endPos + "\"\"\"".Length);

                    string lastContent = content.Substring(0, endPos);

                    // The last chunk closes the literal in the form of the output; when the block
                    // has just one line, the opening part is added to the same entry.
                    if (App._g13 || App._g32)
                    {
                        if (blockLine == index + 1)
                            textBlocks[key].Add("@\"" + lastContent + "\"");
                        else
                            textBlocks[key].Add(lastContent + "\"");
                    }
                    else if (App.Copyright_LorriVik_g6)
                    {
                        if (blockLine == index + 1)
                            textBlocks[key].Add("\"\"\"" + lastContent + "\"\"\"");
                        else
                            textBlocks[key].Add(lastContent + "\"\"\"");
                    }
                    else if (App._g14)
                    {
                        if (blockLine == index + 1)
                            textBlocks[key].Add("LR\"(" + lastContent + ")\"");
                        else
                            textBlocks[key].Add(lastContent + ")\"");
                    }
                    else if (App._g15)
                    {
                        if (blockLine == index + 1)
                            textBlocks[key].Add("\"" + lastContent + "\"");
                        else
                            textBlocks[key].Add(lastContent + "\"");
                    }
                }
                else
                {
                    // A trailing "\" joins the line with the next one.
                    bool continues = false;

                    // A trailing backslash that is not itself escaped continues the line; it is
                    // found before doubled backslashes are collapsed.
                    if (_g630._g633(content, '\\') &&
                        !_g2749._g2770(content, content.Length - 1))
                        continues = true;

                    if (!App.Copyright_LorriVik_g6)
                        content = content.Replace("\\\\", "\\");

                    if (App._g13 || App._g32)
                    {
                        // A continued line closes the current literal and concatenates a new one,
                        // so "abc\" becomes abc" + @" and the next line carries on the same text.
                        if (continues)
                            content = content.Substring(0, content.Length - 1) + "\" + @\"";

                        if (blockLine == index + 1)
                            textBlocks[key].Add("@\"" + content);
                        else
                            textBlocks[key].Add(content);
                    }
                    else if (App.Copyright_LorriVik_g6)
                    {
                        if (continues)
                            content = content.Substring(0, content.Length - 1) + "\"\"\" + \"\"\"";

                        if (blockLine == index + 1)
                            textBlocks[key].Add("\"\"\"" + content);
                        else
                            textBlocks[key].Add(content);
                    }
                    else if (App._g14)
                    {
                        if (continues)
                            content = content.Substring(0, content.Length - 1) + ")\" + LR\"(";

                        if (blockLine == index + 1)
                            textBlocks[key].Add("LR\"(" + content);
                        else
                            textBlocks[key].Add(content);
                    }
                    else if (App._g15)
                    {
                        // Under _g15 the concatenation uses '&' instead of '+'.
                        if (continues)
                            content = content.Substring(0, content.Length - 1) + "\" & \"";

                        if (blockLine == index + 1)
                            textBlocks[key].Add("\"" + content);
                        else
                            textBlocks[key].Add(content);
                    }
                }

                // Consumed lines become "ignore", so _g2249 skips them; they still count in its
                // displayLN total.
                lines[blockLine] = "ignore";
            }
        }
    }

    /// <summary>
    /// Returns a live view of the dictionary's keys, so an enumeration must finish before another
    /// text block is added, since Dictionary key enumeration throws after a change.
    /// </summary>
    public static IEnumerable<string> _g2257
    {
        get { return textBlocks.Keys; }
    }

    // Replaces the text block placeholders within the line with the 
    // converted text block lines.
    public static bool _g2258(string line, StringBuilder output)
    {
        // For each placeholder found, the text before it is appended after "\r\n", then the stored
        // lines joined by "\r\n", and the search goes on in the rest; with stored lines @"a and
        // b", "s = KEY0;" yields "\r\ns = @\"a\r\nb\";". When nothing matches, nothing is appended
        // and false is returned.
        bool found = false;

        foreach (string key in textBlocks.Keys)
        {
            int keyPos;

            // The search always restarts at 0 because the line is cut down to the text after each
            // placeholder.
            while ((keyPos = _g2749.Copyright_LorriVik_g2796(line, key, 0, true)) > -1)
            {
                found = true;

                output.Append("\r\n" + line.Substring(0, keyPos));

                for (int blockLineIndex = 0; blockLineIndex < textBlocks[key].Count; blockLineIndex++)
                {
                    if (blockLineIndex > 0)
                        output.Append("\r\n");

                    output.Append(textBlocks[key][blockLineIndex]);
                }

                int afterKey = keyPos + key.Length;

                // A placeholder at the very end leaves an empty remainder, so the loop stops, and
                // later keys are searched in "".
                if (afterKey == line.Length)
                {
                    line = "";
                    break;
                }

                line = line.Substring(afterKey);
            }
        }

        // The remaining text is appended only when at least one placeholder was expanded.
        if (found)
            output.Append(line);

        return found;
    }

    public static bool _g2259(string key)
    {
        // True when the key was stored by ConvertTextBlock since the last _g805 call.
        return textBlocks.ContainsKey(key);
    }
}
