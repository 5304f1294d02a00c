/*
 * Runs one pass over a list of C and C++ source lines and builds the converted text line by line,
 * for the target language that the App flags select. Each line is trimmed, has its trailing
 * comment split off, and may be joined with lines it continues on or into. It is then
 * macro-expanded and handed, in a fixed order, to the directive, template, declaration, #define,
 * typedef and namespace stages; each stage either finishes the line or leaves it for the next one.
 * The pass edits the caller's list as it goes: it inserts split-off lines, marks absorbed lines
 * "ignore", and writes expanded lines back so they are read again. Finished lines are joined with
 * CRLF, and a line that throws is emitted as it was read, under a to-do note.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static partial class _g398
{
    /// <summary>
    /// Returns the converted text. It returns an empty string if App._g83 becomes set during the
    /// pass, and the result of _g484 if a declaration needs code the pass cannot supply. The
    /// caller's lines list is edited in place. hasTopLevelCode is only ever set to true here and
    /// never cleared, so its starting value comes from the caller. styleOptions is used without a
    /// null check; macroTracker may be null, and then macro expansion, macro registration and the
    /// conditional-level notifications are all skipped.
    /// </summary>
    internal static string _g443(List<string> lines, bool applyLineFilter, bool extraFlag, string fileName, string extraText, ref bool hasTopLevelCode, _g2934 styleOptions, _g2909 macroTracker)
    {
        // Start time in milliseconds. When the timing flag is on, the end of the method subtracts
        // this value to report how long the pass took.
        int TickCount = Environment.TickCount;
        // Depth of the #if blocks opened by the directive lines seen so far. It goes up on each
        // #if line and down after each #endif line, and it is passed to the style and macro
        // trackers so they know which conditional level a branch or definition belongs to.
        int nestLvl = 0;

        // Replaces the static list with a new empty one on every call, so nothing gathered for an
        // earlier input is left in it.
        Copyright_LorriVik_g431 = new List<_g398.Copyright_LorriVik_g426>();
        _g2895._g2904();

        StringBuilder converted = new StringBuilder();
        // Shared across lines rather than per line: it is passed to _g455 and to the declaration
        // converter, and whatever they push stays on it for the following lines.
        Stack<string> roundBracketsNestedMethodClosureContinuation = new Stack<string>();
        // While this is set, lineStart holds a partial statement waiting for the next code line.
        // That line is appended to it after a space. Blank lines, #include lines and comment-only
        // lines that come in between are dropped rather than emitted.
        bool cacheLineUntilCalledInShuntingYard = false;
        string lineStart = "";
        // Set between a Process Only Suspend Start marker and its Suspend End marker. It remembers
        // that ignore mode was paused, so the Suspend End marker turns ignore mode back on.
        bool suspendIgnoringLines = false;
        // Ignore mode does not skip conversion. It stops lines from flagging top-level code,
        // suppresses the escaped-question-mark warning and the error fallback, and is passed to
        // the macro and typedef registration calls. Some bail-out paths clear it instead of ending
        // the pass.
        bool ignoreRemainingLines = false;
        // Set when a line passes both _g620._g632 and _g1045._g1050, and cleared by the first
        // later line that trims to "}" or "};", with no depth count. It is passed to _g482 and
        // _g455, and it stops the directive check that can end the pass while a line is being
        // cached.
        bool skipBlockActive = false;
        // Number of following lines that the declaration converter has already joined into an
        // earlier line; it is set by reference in the call below. Each of those lines uses up one
        // count and skips continuation linking, so it is not joined a second time.
        int lineStartCounter = 0;
        // Passed to the macro tracker on every expansion round. It is kept when the pass steps
        // back to re-read an expanded line, and cleared only after a round leaves the line
        // unchanged, so the tracker sees the entries from earlier rounds on the same source line.
        HashSet<string> preprocessingChanges = new HashSet<string>();
        // Updated by reference in _g477 on brace lines and read by every style-option call.
        int originalCommentsCounter = 0;

        // The namespace stack and the type stack below are pushed when namespace or struct/class
        // lines are tracked near the end of the pass. _g477 receives both on brace lines, and
        // their _g424 values go to every style call.
        _g398._g418<_g398._g415> namespaceStack = new _g398._g418<_g398._g415>();
        _g398._g418<_g398.Copyright_LorriVik_g416> templateStack = new _g398._g418<_g398.Copyright_LorriVik_g416>();

        #region Mark Original File Boundaries

        // When the option is on and a file name is given, two comment lines carrying the file name
        // are added, one at the start of the list and one at the end. For fileName "a.h" the first
        // line is the comment marker followed by the start text and "a.h". Like any comment-only
        // line they are emitted unchanged, unless a line is being cached at that point.
        if (Options._g850._g867 && (fileName.Length > 0))
        {
            lines.Insert(0, _g138._g140 + "Dorbevo Original File Option Start:" + fileName);
            lines.Add(_g138._g140 + "Dorbevo Original File Option End:" + fileName);
        }

        #endregion

        // The timing flag is read once, so the per-line log calls and the closing report use the
        // same setting even if the flag changes during the pass.
        bool flag = _g1158._g1174;
        // Starts at -1 because the counter is incremented at the top of the try block, so every
        // continue, including one after an exception, moves on to the next line. The loop reads
        // lines.Count on every turn, so lines inserted during the pass are visited. To re-read the
        // current line, the code decrements the counter before continue.
        int strCounter = -1;

        while (strCounter < lines.Count - 1)
        {
            // Checked at the start of every line and inside the macro expansion loop. Returning an
            // empty string throws away everything converted so far.
            if (App._g83)
            {
                return "";
            }

            Copyright_LorriVik_g2656.Copyright_LorriVik_g2671();
            // Holds the trailing comment split off a code line. It is cleared for each line and
            // added back after the converted text, unless a branch drops it or moves it into a
            // generated definition.
            string singleLineComment = "";

            try
            {
                strCounter++;
                // Insertion point for lines split off the current one. It starts at the current
                // index and moves up by one with each insert, so several inserted lines stay in
                // their original order directly after this line and are processed next.
                int addedLinesCounter = strCounter;
                // Only trailing carriage returns and zero-width spaces are trimmed here; a
                // carriage return inside the line is split off below.
                string currentLine = lines[strCounter].TrimEnd(new char[] { '\r', '\u200B' });

                // Lines overwritten with "ignore" were already folded into a joined concept
                // statement, so they are skipped without producing output.
                if (currentLine == "ignore")
                {
                    continue;
                }
                // Drops one character from a line that the ";;" check matches, unless the check at
                // its last index says otherwise; for example "x = 1;;" becomes "x = 1;".
                if (_g3044._g3050(currentLine, ";;") && !Copyright_LorriVik_g3076._g3129(currentLine, currentLine.Length - 1))
                {
                    currentLine = currentLine.Substring(0, currentLine.Length - 1);
                }
                // A carriage return inside the line splits it in two. The text after the first one
                // is inserted as the next line and the text before it is kept; for example
                // "a;\rb;" is processed as "a;" now and "b;" next.
                int crIndex = currentLine.IndexOf('\r');
                if (crIndex > -1)
                {
                    addedLinesCounter++;
                    lines.Insert(addedLinesCounter, currentLine.Substring(crIndex + 1));
                    currentLine = currentLine.Substring(0, crIndex);
                }

                if (flag)
                {
                    _g1158.Copyright_LorriVik_g1176(currentLine, "CleanupPassOne", fileName, false);
                }

                _g3764.Copyright_LorriVik_g3786(ref currentLine);

                #region Handle Line Continuation Linking

                bool LineContinuationLink;
                // A line already joined by the declaration converter uses up one count and is
                // marked as linked, which keeps it out of continuation linking below.
                if (lineStartCounter > 0)
                {
                    lineStartCounter--;
                    LineContinuationLink = true;
                }
                else
                {
                    LineContinuationLink = false;
                }

                #endregion

                #region Replace Tabs

                // For a comment-only line, only tabs in the leading whitespace are replaced with
                // _g3764._g3773, so "\t// a\tb" keeps the tab between a and b. Any other line has
                // its tabs replaced through the helper with the flags shown.
                if (Copyright_LorriVik_g3076._g3100(currentLine, 0, _g138._g140, true, true, true))
                {
                    if (_g3044._g3053(currentLine, "\t") > -1)
                    {
                        int endOfWhitespace = currentLine.Length - currentLine.TrimStart().Length;
                        currentLine = currentLine.Substring(0, endOfWhitespace).Replace("\t", _g3764._g3773) + currentLine.Substring(endOfWhitespace);
                    }
                }
                else
                {
                    currentLine = Copyright_LorriVik_g3076._g3118(currentLine, "\t", _g3764._g3773, true, false, true);
                }

                #endregion

                #region Handle Process Only Markers

                // Marks the Process Only End line. Ignore mode is cleared only at the end of the
                // pass for that line, so the marker line itself is still handled in ignore mode.
                bool startingComment = false;

                // At most one marker acts on a line, in this order: Start (only outside ignore
                // mode), Suspend End (only while suspended), End (only in ignore mode), Suspend
                // Start (only in ignore mode, and found with EndsWith rather than _g3044._g3050),
                // then Header File End.
                if ((!ignoreRemainingLines) && _g3044._g3050(currentLine, "Dorbevo Process Only Start"))
                {
                    ignoreRemainingLines = true;
                }
                else if (suspendIgnoringLines && _g3044._g3050(currentLine, "Dorbevo Process Only Suspend End"))
                {
                    suspendIgnoringLines = false;
                    ignoreRemainingLines = true;
                }
                else if (ignoreRemainingLines && _g3044._g3050(currentLine, "Dorbevo Process Only End"))
                {
                    startingComment = true;
                }
                else if (ignoreRemainingLines && currentLine.EndsWith("Dorbevo Process Only Suspend Start"))
                {
                    ignoreRemainingLines = false;
                    suspendIgnoringLines = true;
                }
                else if (_g3044._g3050(currentLine, "Dorbevo Header File End"))
                {
                    // The Header File End line is dropped completely and never reaches the output.
                    continue;
                }

                #endregion

                bool lineComplete = false;

                #region Handle Comments

                // Comment-only lines are finished in this branch. They never reach macro expansion
                // or conversion; only their comment marker may be rewritten.
                if (Copyright_LorriVik_g3076._g3100(currentLine, 0, _g138._g140, true, true, true))
                {
                    // For the App._g25 target, a "///" line becomes "'''", while a "////" line and
                    // any other comment line have the _g140 marker swapped for the _g138 marker.
                    if (App._g25)
                    {
                        if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "///", true, true, true))
                        {
                            if (!Copyright_LorriVik_g3076._g3100(currentLine, 0, "////", true, true, true))
                            {
                                currentLine = Copyright_LorriVik_g3076._g3118(currentLine, "///", "'''", false, false, true);
                            }
                            else
                            {
                                currentLine = Copyright_LorriVik_g3076._g3118(currentLine, _g138._g140, _g138.Copyright_LorriVik_g141, false, false, true);
                            }
                        }
                        else
                        {
                            currentLine = Copyright_LorriVik_g3076._g3118(currentLine, _g138._g140, _g138.Copyright_LorriVik_g141, false, false, true);
                        }
                    }

                    // For the App._g24 target, a line starting with the output marker followed by
                    // '#' is rebuilt from the value _g3094 returns for it, a '/', and the trimmed
                    // text.
                    if ((App._g24) && (Copyright_LorriVik_g3076._g3100(currentLine, 0, _g138.Copyright_LorriVik_g141 + "#", true, true, true)))
                    {
                        currentLine = Copyright_LorriVik_g3076._g3094(currentLine) + "/" + currentLine.TrimStart();
                    }

                    // A comment-only line that arrives while a partial statement is cached is
                    // dropped, so it never appears in the output.
                    if (cacheLineUntilCalledInShuntingYard)
                    {
                        continue;
                    }
                    lineComplete = true;
                }
                else
                {
                    // App._g15 keeps the line as it was before its comment is split off. The error
                    // fallback emits this value, and several later branches restore the line from
                    // it.
                    App._g15 = currentLine;

                    if (App._g25)
                    {
                        // The trailing comment is moved into singleLineComment so the later stages
                        // see only code. Which splitter is used depends on the target flag.
                        _g138._g144(ref currentLine, out singleLineComment);
                    }
                    else
                    {
                        _g138._g145(ref currentLine, out singleLineComment);
                    }

                    _g3245._g3335(ref currentLine, '\'', '_');
                }

                #endregion

                #region Line Continuation Linking

                // Runs only for code lines that were not already joined by the declaration
                // converter. The _g3880 call gets the list and the index so it can look at the
                // lines that follow.
                if (!lineComplete && (LineContinuationLink == false))
                {
                    Copyright_LorriVik_g3856._g3880(ref currentLine, lines, strCounter);

                    // Completes a cached statement. A cached "int x =" followed by "    5;"
                    // becomes "int x = 5;". Blank lines and #include lines in between are skipped
                    // and the line stays cached until real code arrives.
                    if (cacheLineUntilCalledInShuntingYard)
                    {
                        if (currentLine.Trim().Length == 0)
                        {
                            continue;
                        }
                        if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "#include", true, true, true))
                        {
                            continue;
                        }
                        currentLine = lineStart + " " + currentLine.TrimStart();

                        cacheLineUntilCalledInShuntingYard = false;
                        lineStart = "";
                        App._g15 = currentLine;
                    }

                    int attribMarkerIndex = -1;
                    // Removes each __attribute__ followed by "((" from the marker through the
                    // matching closing parenthesis. For "void f() __attribute__((noreturn));" the
                    // span from the marker to the second ')' is cut, leaving "void f() ;". Each
                    // search starts one character after the last hit, and the loop stops once that
                    // position would pass the end of the line.
                    while ((attribMarkerIndex = Copyright_LorriVik_g3076._g3123(currentLine, "__attribute__", attribMarkerIndex + 1, true)) > -1)
                    {
                        if (Copyright_LorriVik_g3076._g3100(currentLine, attribMarkerIndex + "__attribute__".Length, "((", true, true, true))
                        {
                            int attributeStart = currentLine.IndexOf('(', attribMarkerIndex);
                            int attributeEnd = Copyright_LorriVik_g181._g189(currentLine, attributeStart);
                            if (attributeEnd > -1)
                            {
                                currentLine = currentLine.Remove(attribMarkerIndex, 1 + attributeEnd - attribMarkerIndex);
                                if (attribMarkerIndex + 1 > currentLine.Length - 1)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // A line that trims to "{;" keeps the value _g3094 returns for it and ends in
                    // a bare "{".
                    if (currentLine.Trim() == "{;")
                    {
                        currentLine = Copyright_LorriVik_g3076._g3094(currentLine) + "{";
                    }

                    // Closes the gap in "} ;" so later checks for "};" match.
                    currentLine = currentLine.Replace("} ;", "};");

                    Copyright_LorriVik_g3076._g3125(ref currentLine);
                    _g3245._g3322(ref currentLine);

                    // With applyLineFilter set, _g3323 can finish the line, so nothing after this
                    // point changes it.
                    if (applyLineFilter && _g3245._g3323(ref currentLine))
                    {
                        lineComplete = true;
                    }
                }

                #endregion

                #region Process Non-Empty Line

                if (!lineComplete && currentLine.Trim().Length != 0)
                {
                    // A line made only of spaces and null characters passes the first trim check,
                    // so nulls are trimmed here too and such a line is emitted as an empty line.
                    string trimmedResult = currentLine.Trim().Trim('\0');
                    if (trimmedResult.Length == 0)
                    {
                        currentLine = "";
                    }
                    else
                    {
                        bool preserveMacroContent = false;
                        // Directive lines: #include lines are dropped, _g3867 may rewrite or
                        // remove the directive, and any directive that does not become a comment
                        // is marked for the #define and conditional handling further down.
                        if (Copyright_LorriVik_g3076._g3100(currentLine, 0, '#', true))
                        {
                            Copyright_LorriVik_g3076._g3125(ref currentLine);

                            #region Skip #include Directives

                            if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "#include", true, true, true))
                            {
                                // #include lines produce no output.
                                continue;
                            }
                            #endregion

                            #region Macro Removals and Replacements

                            Copyright_LorriVik_g3856._g3867(ref currentLine);
                            // _g3867 returns "ignore" for a directive it removes; that line is
                            // skipped without output.
                            if (currentLine == "ignore")
                            {
                                continue;
                            }
                            if (Copyright_LorriVik_g3076._g3100(currentLine, 0, _g138.Copyright_LorriVik_g141, true, true, true))
                            {
                                lineComplete = true;
                            }
                            else
                            {
                                preserveMacroContent = true;
                            }

                            #endregion
                        }

                        if (!lineComplete)
                        {
                            #region Expand Macros

                            if ((!Copyright_LorriVik_g3076._g3100(currentLine, 0, "#define ", true, true, true)) &&
                                ((!App._g24 && !App.Copyright_LorriVik_g26 && !App._g45) ||
                                (!Copyright_LorriVik_g3076._g3100(currentLine, 0, "#undefine ", true, true, true))) &&
                                (!Copyright_LorriVik_g3076._g3100(currentLine, 0, "#undef ", true, true, true)) &&
                                ((App._g25 && !Copyright_LorriVik_g3076._g3100(currentLine, 0, "#If", true, true, true) &&
                                !Copyright_LorriVik_g3076._g3100(currentLine, 0, "#ElseIf ", true, true, true)) ||
                                (!App._g25 && !Copyright_LorriVik_g3076._g3100(currentLine, 0, "#if", true, true, true) &&
                                !Copyright_LorriVik_g3076._g3100(currentLine, 0, "#elif ", true, true, true))))
                            {
                                string originalMacroContent = currentLine;
                                bool modificationOccurred = false;

                                if (macroTracker != null)
                                {
                                    // Repeats the tracker's two expansion steps until a round in
                                    // which neither reports a change, so macros produced by an
                                    // earlier expansion are expanded as well. The cancel flag is
                                    // checked on every round.
                                    while (true)
                                    {
                                        if (App._g83)
                                        {
                                            return "";
                                        }
                                        macroTracker._g2929(ref currentLine, preprocessingChanges, out bool tempflag);
                                        if (tempflag)
                                        {
                                            modificationOccurred = true;
                                        }
                                        macroTracker._g2930(ref currentLine, preprocessingChanges, out bool tempflag3);
                                        if (tempflag3)
                                        {
                                            modificationOccurred = true;
                                        }
                                        if (!tempflag && !tempflag3)
                                        {
                                            break;
                                        }
                                    }
                                }
                                _g2895.Copyright_LorriVik_g2906(ref currentLine);

                                // When expansion changed the text, the expanded line is written
                                // back into the list with its comment re-attached using the _g140
                                // marker. The counter then steps back so the new text goes through
                                // the whole pass again, from comment splitting onwards. A typedef
                                // line also has its "##" tokens removed first.
                                if (modificationOccurred && (currentLine != originalMacroContent))
                                {
                                    if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "typedef ", true, true, true))
                                    {
                                        currentLine = Copyright_LorriVik_g3076._g3118(currentLine, "##", "", true, true, true);
                                    }
                                    if (singleLineComment.Length > 0)
                                    {
                                        lines[strCounter] = currentLine + " " + _g138._g140 + singleLineComment;
                                    }
                                    else
                                    {
                                        lines[strCounter] = currentLine;
                                    }
                                    strCounter--;
                                    continue;
                                }

                                // Reached only after expansion leaves the line unchanged, which
                                // ends the set of recorded changes for this source line.
                                preprocessingChanges.Clear();
                            }

                            #endregion

                            // Directives marked above skip the declaration and brace stages and go
                            // straight to the #define and conditional handling.
                            if (!preserveMacroContent)
                            {
                                #region Line Transform Methods

                                _g482(ref currentLine, skipBlockActive);
                                // Removes the space before the colon after the three keywords held
                                // in _g1096, so "X :" becomes "X:" before declaration parsing.
                                currentLine = Copyright_LorriVik_g3076._g3119(currentLine, Copyright_LorriVik_g1096._g1134 + " :", Copyright_LorriVik_g1096._g1134 + ":", false, true);
                                currentLine = Copyright_LorriVik_g3076._g3119(currentLine, Copyright_LorriVik_g1096._g1132 + " :", Copyright_LorriVik_g1096._g1132 + ":", false, true);
                                currentLine = Copyright_LorriVik_g3076._g3119(currentLine, Copyright_LorriVik_g1096._g1133 + " :", Copyright_LorriVik_g1096._g1133 + ":", false, true);

                                #region Handle template keyword

                                string nextLine = "";
                                // Looks ahead from the next line using _g3300. The stripped text
                                // of that line is used for the concept test, for the
                                // string-literal join and for deciding whether to cache, and -1
                                // means no such line exists.
                                int tmpStrCounter = _g3245._g3300(lines, strCounter + 1, true);
                                if (tmpStrCounter > -1)
                                {
                                    nextLine = lines[tmpStrCounter].Trim();
                                    if (App._g25)
                                    {
                                        _g138._g144(ref nextLine, out _);
                                    }
                                    else
                                    {
                                        _g138._g145(ref nextLine, out _);
                                    }
                                }
                                if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "template", true, true, true))
                                {
                                    // A template header whose next line matches "concept " is not
                                    // converted. A warning is recorded, the header is turned into
                                    // a comment, and the concept lines are joined into one
                                    // commented line.
                                    if (Copyright_LorriVik_g3076._g3138(currentLine.TrimStart(), "template".Length) == '<')
                                    {
                                        if ((tmpStrCounter > -1) && _g3044._g3048(nextLine, "concept "))
                                        {
                                            Copyright_LorriVik_g2656._g2679(_g374.ConceptsNotConverted);

                                            currentLine = _g138._g147(currentLine);

                                            string line = _g138._g140;
                                            // Joins the concept lines, starting at the lookahead
                                            // line, onto the comment marker until a line ends with
                                            // ';' and the check at the joined text's last
                                            // character passes. Every absorbed line after the
                                            // first is marked "ignore". No space is inserted, so
                                            // "concept S =" and "  sizeof(T) < 4;" become the
                                            // marker plus "concept S =sizeof(T) < 4;", stored at
                                            // the first concept line.
                                            for (int lineIndex = tmpStrCounter; lineIndex < lines.Count; lineIndex++)
                                            {
                                                string tempLast = lines[lineIndex].TrimEnd();
                                                if (lineIndex > tmpStrCounter)
                                                {
                                                    line = line + tempLast.TrimStart();
                                                }
                                                else
                                                {
                                                    line = line + tempLast;
                                                }
                                                if (lineIndex > tmpStrCounter)
                                                {
                                                    lines[lineIndex] = "ignore";
                                                }
                                                if (_g3044._g3047(tempLast, ';') && !Copyright_LorriVik_g181._g200(line, line.Length - 1, _g179.Curly))
                                                {
                                                    lines[tmpStrCounter] = line;
                                                    break;
                                                }
                                            }

                                            lineComplete = true;
                                        }
                                        else
                                        {
                                            // Every other template header goes to _g478, which may
                                            // change the line, the lookahead text and index, and
                                            // the comment.
                                            _g478(ref currentLine, lines, strCounter, ref nextLine, ref tmpStrCounter, ref singleLineComment);
                                        }
                                    }
                                }

                                #endregion

                                if (!lineComplete)
                                {
                                    // Parses the line as a declaration. lineEndsWithSemicolon
                                    // decides below whether the line is cached and joined with the
                                    // next one. declIndex picks the method conversion.
                                    // parenLastCharIndex enables the check for declarations that
                                    // need more lines.
                                    _g455(ref currentLine, nextLine, lines, strCounter, ref tmpStrCounter, roundBracketsNestedMethodClosureContinuation, skipBlockActive, out bool lineEndsWithSemicolon, out int declIndex, out int parenLastCharIndex);

                                    // On the last line of the list there is nothing left to join,
                                    // so the line is turned into a comment under an InvalidSyntax
                                    // warning and is not cached.
                                    if ((lineEndsWithSemicolon == true) && (strCounter == lines.Count - 1))
                                    {
                                        Copyright_LorriVik_g2656._g2679(_g374.InvalidSyntax);
                                        currentLine = _g138._g147(currentLine);
                                        lineEndsWithSemicolon = false;
                                    }

                                    #region Handle Declarations Needing More Lines

                                    if (lineEndsWithSemicolon && (parenLastCharIndex > -1))
                                    {
                                        // When _g475 returns true it has taken over the line, and
                                        // it may move the counter by reference, so the line is not
                                        // emitted here. When it reports needMoreCode instead,
                                        // ignore mode is switched off and _g444 runs; outside
                                        // ignore mode the whole pass ends with App._g85 and the
                                        // result of _g484.
                                        if (_g475(currentLine, lines, ref strCounter, parenLastCharIndex, out bool needMoreCode))
                                        {
                                            if (singleLineComment.Length > 0)
                                            {
                                                singleLineComment = "";
                                            }
                                            Copyright_LorriVik_g2656._g2672(converted);
                                            continue;
                                        }
                                        else if (needMoreCode)
                                        {
                                            if (ignoreRemainingLines)
                                            {
                                                ignoreRemainingLines = false;
                                                _g444(currentLine, lines, strCounter);
                                                continue;
                                            }
                                            App._g85(currentLine.TrimStart(), fileName);
                                            return _g484(currentLine.TrimStart(), fileName);
                                        }
                                    }

                                    #endregion

                                    #region Handle Method Declaration and Invocation Conversion

                                    if (declIndex > -1)
                                    {
                                        // Method declarations and calls are converted here. The
                                        // converter may join following lines and report how many
                                        // it took through lineStartCounter, and it shares the
                                        // closure stack with _g455.
                                        _g1008.Copyright_LorriVik_g1011(ref currentLine, declIndex, lines, strCounter, ref lineStartCounter, ref singleLineComment, roundBracketsNestedMethodClosureContinuation);
                                    }
                                    else if ((lines.Count > strCounter + 1) && (nextLine.Length > 0))
                                    {
                                        #region Cache Lines Continuing On The Next Line

                                        // A line marked as continuing is cached and joined with
                                        // the next code line on a later turn, and its own comment
                                        // is discarded.
                                        if (lineEndsWithSemicolon)
                                        {
                                            // If the next code line is not directly below, the
                                            // first line _g3298 finds after this one is checked.
                                            // When it is an #if, #elif, #else, #endif or #define
                                            // directive, the statement cannot be joined across it,
                                            // so this takes the same ignore-mode or end-the-pass
                                            // path as above.
                                            if (tmpStrCounter > strCounter + 1)
                                            {
                                                int lookaheadLineNumber = _g3245._g3298(lines, strCounter + 1);
                                                string lookAheadLine = _g3044._g3045(lines[lookaheadLineNumber]);
                                                if (_g3044.Copyright_LorriVik_g3046(lookAheadLine, '#') && !skipBlockActive)
                                                {
                                                    if ((_g3044._g3048(lookAheadLine, "#if")) ||
                                                        (_g3044._g3048(lookAheadLine, "#elif")) ||
                                                        (_g3044._g3048(lookAheadLine, "#else")) ||
                                                        (_g3044._g3048(lookAheadLine, "#endif")) ||
                                                        (_g3044._g3048(lookAheadLine, "#define")))
                                                    {
                                                        if (ignoreRemainingLines)
                                                        {
                                                            ignoreRemainingLines = false;
                                                            _g444(currentLine, lines, strCounter);
                                                            cacheLineUntilCalledInShuntingYard = false;
                                                            lineStart = "";
                                                            continue;
                                                        }
                                                        App._g85(currentLine.TrimStart(), fileName);
                                                        return _g484(currentLine.TrimStart(), fileName);
                                                    }
                                                }
                                            }

                                            // Adjacent string literals are joined with " + ", so a
                                            // cached "\"ab\"" followed by "\"cd\";" becomes
                                            // "\"ab\" + \"cd\";".
                                            if (_g3044._g3050(currentLine, "\"") && _g3044._g3048(nextLine, "\""))
                                            {
                                                currentLine += " + ";
                                            }

                                            cacheLineUntilCalledInShuntingYard = true;

                                            lineStart = currentLine;
                                            if (singleLineComment.Length > 0)
                                            {
                                                singleLineComment = "";
                                            }
                                            Copyright_LorriVik_g2656._g2672(converted);
                                            continue;
                                        }
                                        else
                                        {
                                            // A line that does not continue clears any cached
                                            // state, so a stale lineStart is never joined onto
                                            // later code.
                                            cacheLineUntilCalledInShuntingYard = false;
                                            lineStart = "";
                                        }
                                        #endregion
                                    }

                                    #endregion

                                    if (currentLine.TrimStart() == "using namespace std;")
                                    {
                                        // Sets the static _g405 flag when the line is exactly
                                        // "using namespace std;" after its leading whitespace is
                                        // trimmed.
                                        _g405 = true;
                                    }

                                    #region Curly Bracket Style Transformations

                                    _g3245._g3287(ref currentLine);

                                    if (skipBlockActive)
                                    {
                                        // The skip block ends at the first line that trims to "}"
                                        // or "};", even if a nested block closes there.
                                        if (currentLine.Trim() == "};" || currentLine.Trim() == "}")
                                        {
                                            skipBlockActive = false;
                                        }
                                    }
                                    else if (_g620._g632(currentLine))
                                    {
                                        if (_g1045._g1050(currentLine, lines, strCounter))
                                        {
                                            skipBlockActive = true;
                                        }
                                    }

                                    // A bare "{", or a line _g1046 accepts, is finished by _g477,
                                    // which receives the namespace and type stacks and updates the
                                    // comment counter.
                                    if ((currentLine.Trim() == "{") || _g1045.Copyright_LorriVik_g1046(currentLine.Trim()))
                                    {
                                        _g477(ref currentLine, styleOptions, ref originalCommentsCounter, namespaceStack, templateStack, lines, strCounter);
                                        lineComplete = true;
                                    }
                                    #endregion
                                }

                                #endregion
                            }
                        }

                        if (!lineComplete)
                        {
                            #region Handle #define Conversions

                            // App._g15 now holds the transformed line, so the later restore points
                            // bring back this version rather than the raw input.
                            App._g15 = currentLine;

                            if (!Copyright_LorriVik_g3076._g3100(currentLine, 0, "#define", true, true, true))
                            {
                                _g448(ref currentLine);
                            }

                            if (App._g23)
                            {
                                Copyright_LorriVik_g2736._g2787(ref currentLine);
                            }

                            // Handles directive lines kept by the directive branch. It keeps the
                            // #if depth current and converts #define lines, and it finishes the
                            // line whether or not it was a #define.
                            if (preserveMacroContent)
                            {
                                string ifOrifdefDirective, elseDirective, preprocessConditionalIfDirective, EndifPrefix;
                                if (App._g25)
                                {
                                    ifOrifdefDirective = "#If";
                                    elseDirective = "#Else";
                                    preprocessConditionalIfDirective = "#ElseIf";
                                    EndifPrefix = "#End If";
                                }
                                else
                                {
                                    ifOrifdefDirective = "#if";
                                    elseDirective = "#else";
                                    preprocessConditionalIfDirective = "#elif";
                                    EndifPrefix = "#endif";
                                }

                                // For "#if A", then "#else", then "#endif", the depth goes to 1,
                                // the style tracker and the macro tracker are told level 1 twice,
                                // and the depth drops back to 0 after the #endif.
                                if (Copyright_LorriVik_g3076._g3100(currentLine, 0, ifOrifdefDirective, true, true, true))
                                {
                                    nestLvl++;
                                }
                                else if (Copyright_LorriVik_g3076._g3100(currentLine, 0, preprocessConditionalIfDirective, true, true, true) ||
                                    (currentLine.Trim() == elseDirective))
                                {
                                    styleOptions._g2948(nestLvl);
                                    if (macroTracker != null)
                                    {
                                        macroTracker._g2925(nestLvl);
                                        macroTracker.Copyright_LorriVik_g2926(nestLvl);
                                    }
                                }
                                else if (Copyright_LorriVik_g3076._g3100(currentLine, 0, EndifPrefix, true, true, true))
                                {
                                    styleOptions._g2948(nestLvl);
                                    if (macroTracker != null)
                                    {
                                        macroTracker._g2925(nestLvl);
                                        macroTracker.Copyright_LorriVik_g2926(nestLvl);
                                    }
                                    nestLvl--;
                                }

                                if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "#define ", true, true, true))
                                {
                                    #region Convert #define

                                    // When the option is on, defines of TRUE as 1 and FALSE as 0
                                    // are dropped; the comparison uses _g3044._g3045's form of the
                                    // line.
                                    if (Options._g850._g854)
                                    {
                                        string defineStmt = _g3044._g3045(currentLine);
                                        if ((defineStmt == "#defineTRUE1") ||
                                            (defineStmt == "#defineFALSE0"))
                                        {
                                            continue;
                                        }
                                    }

                                    // Takes the text after "#define "; the helper picks the macro
                                    // name from its start. For "#define SIZE 10", with SIZE as the
                                    // name, the value part becomes "10".
                                    int defineCGIndex = _g3044._g3053(currentLine, "#define ");
                                    string defineVarMultiLine = currentLine.Substring(defineCGIndex + "#define ".Length).Trim();

                                    string defineVarSpaceSep = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(defineVarMultiLine, 0);

                                    // When _g447 accepts the define, the line is reset to App._g15
                                    // and kept as it is.
                                    if (_g447(defineVarMultiLine, defineVarSpaceSep, macroTracker, ignoreRemainingLines, nestLvl, false))
                                    {
                                        if (currentLine != App._g15)
                                        {
                                            currentLine = App._g15;
                                        }
                                    }
                                    else if (defineVarMultiLine == defineVarSpaceSep)
                                    {
                                        if (macroTracker != null)
                                        {
                                            macroTracker._g2927(defineVarSpaceSep, "", ignoreRemainingLines, nestLvl, false, false);
                                        }
                                    }
                                    else
                                    {
                                        string accessModifier;
                                        if (App._g25) accessModifier = "Public"; else accessModifier = "public";

                                        string defineValuePart = defineVarMultiLine.Substring(defineVarSpaceSep.Length).Trim();

                                        string definition = "";
                                        if (defineValuePart.Length > 0)
                                        {
                                            bool declareAndDefineVariable = false;
                                            // Runs the style transforms on the value before it is
                                            // classified.
                                            styleOptions._g2949(ref defineValuePart, false, Copyright_LorriVik_g441(namespaceStack, templateStack), originalCommentsCounter, namespaceStack._g424, templateStack._g424);

                                            if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3106(defineValuePart) || _g470(ref defineValuePart))
                                            {
                                                declareAndDefineVariable = true;
                                                if (App._g42 || App._g47)
                                                {
                                                    definition = accessModifier + " const string " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                }
                                                else if (App._g39)
                                                {
                                                    definition = accessModifier + " Const " + defineVarSpaceSep + " As String = " + defineValuePart;
                                                }
                                                else if (App.Copyright_LorriVik_g41)
                                                {
                                                    definition = accessModifier + " static final String " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                }
                                                else if (App._g43)
                                                {
                                                    definition = defineVarSpaceSep + " = " + defineValuePart;
                                                }
                                            }
                                            else if (Copyright_LorriVik_g3076._g3102(defineValuePart))
                                            {
                                                declareAndDefineVariable = true;
                                                if (App._g42 || App._g47)
                                                {
                                                    definition = accessModifier + " const char " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                }
                                                else if (App._g39)
                                                {
                                                    definition = accessModifier + " Const " + defineVarSpaceSep + " As Char = " + defineValuePart;
                                                }
                                                else if (App.Copyright_LorriVik_g41)
                                                {
                                                    definition = accessModifier + " static final char " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                }
                                                else if (App._g43)
                                                {
                                                    definition = defineVarSpaceSep + " = " + defineValuePart;
                                                }
                                            }
                                            else if (Copyright_LorriVik_g2736._g2775(defineValuePart))
                                            {
                                                declareAndDefineVariable = true;
                                                string constantType = _g3505.Copyright_LorriVik_g3581(Copyright_LorriVik_g2736._g2797(defineValuePart, out _));
                                                if (App._g42 || App._g47)
                                                {
                                                    definition = accessModifier + " const " + constantType + " " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                }
                                                else if (App._g39)
                                                {
                                                    definition = accessModifier + " Const " + defineVarSpaceSep + " As " + constantType + " = " + defineValuePart;
                                                }
                                                else if (App.Copyright_LorriVik_g41)
                                                {
                                                    definition = accessModifier + " static final " + constantType + " " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                }
                                                else if (App._g43)
                                                {
                                                    definition = defineVarSpaceSep + " = " + defineValuePart;
                                                }
                                            }
                                            else
                                            {
                                                // When containsOtherChars is false, none of the
                                                // suffix or cast tests below run, so the value can
                                                // only reach the double branch (if it contains '.')
                                                // or the int branch.
                                                bool containsOtherChars = Copyright_LorriVik_g3076._g3110(defineValuePart, "+-*/%() .0123456789");
                                                bool doubleFlag = false;
                                                bool floatFlag = false;
                                                bool longFlag = false;
                                                bool uintishFlag = false;
                                                bool intishFlag = false;
                                                bool shortFlag = false;

                                                if (containsOtherChars)
                                                {
                                                    doubleFlag = Copyright_LorriVik_g2736._g2739(defineValuePart);

                                                    // Suffixes are tested longest first, and each test
                                                    // also requires the text before the suffix to
                                                    // contain only digits, '-' and '.'. For example
                                                    // "5ULL" gives long with "5", "5UL" or "5LU" gives
                                                    // uint-ish, "5U" gives uint-ish, "5LL" gives
                                                    // int-ish, "5L" gives the short flag, and "1.5F" is
                                                    // typed as float with its F kept.
                                                    if (!doubleFlag)
                                                    {
                                                        if ((Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(defineValuePart, -1, "F", false, true, false)) &&
                                                            (!Copyright_LorriVik_g3076._g3110(defineValuePart.Substring(0, defineValuePart.Length - 1), "-.0123456789")))
                                                        {
                                                            floatFlag = true;
                                                        }
                                                        else if ((Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(defineValuePart, -1, "ULL", false, true, false)) &&
                                                            (!Copyright_LorriVik_g3076._g3110(defineValuePart.Substring(0, defineValuePart.Length - 3), "-.0123456789")))
                                                        {
                                                            longFlag = true;
                                                            defineValuePart = defineValuePart.Substring(0, defineValuePart.Length - 3);
                                                        }
                                                        else if ((Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(defineValuePart, -1, "UL", false, true, false) ||
                                                            Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(defineValuePart, -1, "LU", false, true, false)) &&
                                                            (!Copyright_LorriVik_g3076._g3110(defineValuePart.Substring(0, defineValuePart.Length - 2), "-.0123456789")))
                                                        {
                                                            uintishFlag = true;
                                                            defineValuePart = defineValuePart.Substring(0, defineValuePart.Length - 2);
                                                        }
                                                        else if ((Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(defineValuePart, -1, "U", false, true, false)) &&
                                                            (!Copyright_LorriVik_g3076._g3110(defineValuePart.Substring(0, defineValuePart.Length - 1), "-.0123456789")))
                                                        {
                                                            uintishFlag = true;
                                                            defineValuePart = defineValuePart.Substring(0, defineValuePart.Length - 1);
                                                        }
                                                        else if ((Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(defineValuePart, -1, "LL", false, true, false)) &&
                                                            (!Copyright_LorriVik_g3076._g3110(defineValuePart.Substring(0, defineValuePart.Length - 2), "-.0123456789")))
                                                        {
                                                            intishFlag = true;
                                                            defineValuePart = defineValuePart.Substring(0, defineValuePart.Length - 2);
                                                        }
                                                        else if ((Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(defineValuePart, -1, "L", false, true, false)) &&
                                                                    (!Copyright_LorriVik_g3076._g3110(defineValuePart.Substring(0, defineValuePart.Length - 1), "-.0123456789")))
                                                        {
                                                            shortFlag = true;
                                                            defineValuePart = defineValuePart.Substring(0, defineValuePart.Length - 1);
                                                        }
                                                        else if (_g3044.Copyright_LorriVik_g3046(defineValuePart, '('))
                                                        {
                                                            if ((_g3044._g3048(defineValuePart, "(unsigned long long)")) &&
                                                                (defineValuePart != "(unsigned long long)"))
                                                            {
                                                                string tempStr = defineValuePart.Substring("(unsigned long long)".Length);
                                                                if (!Copyright_LorriVik_g3076._g3110(tempStr, "-0123456789"))
                                                                {
                                                                    longFlag = true;
                                                                    defineValuePart = tempStr;
                                                                }
                                                            }
                                                            else if ((_g3044._g3048(defineValuePart, "(unsigned long)")) &&
                                                                (defineValuePart != "(unsigned long)"))
                                                            {
                                                                string tempStr2 = defineValuePart.Substring("(unsigned long)".Length);
                                                                if (!Copyright_LorriVik_g3076._g3110(tempStr2, "-0123456789"))
                                                                {
                                                                    uintishFlag = true;
                                                                    defineValuePart = tempStr2;
                                                                }
                                                            }
                                                            else if ((_g3044._g3048(defineValuePart, "(unsigned)")) &&
                                                                    (defineValuePart != "(unsigned)"))
                                                            {
                                                                string tempStr3 = defineValuePart.Substring("(unsigned)".Length);
                                                                if (!Copyright_LorriVik_g3076._g3110(tempStr3, "-0123456789"))
                                                                {
                                                                    uintishFlag = true;
                                                                    defineValuePart = tempStr3;
                                                                }
                                                            }
                                                            else if ((_g3044._g3048(defineValuePart, "(long long)")) &&
                                                                    (defineValuePart != "(long long)"))
                                                            {
                                                                string tempStr4 = defineValuePart.Substring("(long long)".Length);
                                                                if (!Copyright_LorriVik_g3076._g3110(tempStr4, "-0123456789"))
                                                                {
                                                                    intishFlag = true;
                                                                    defineValuePart = tempStr4;
                                                                }
                                                            }
                                                            else if ((_g3044._g3048(defineValuePart, "(long)")) &&
                                                                    (defineValuePart != "(long)"))
                                                            {
                                                                string tempStr5 = defineValuePart.Substring("(long)".Length);
                                                                if (!Copyright_LorriVik_g3076._g3110(tempStr5, "-0123456789"))
                                                                {
                                                                    shortFlag = true;
                                                                    defineValuePart = tempStr5;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // A value that matched no numeric pattern is
                                                // registered with the tracker as an expression
                                                // macro, and the line is reset to App._g15 and kept.
                                                if (!doubleFlag && !floatFlag && !longFlag && !uintishFlag && !intishFlag && !shortFlag && containsOtherChars)
                                                {
                                                    if (macroTracker != null)
                                                    {
                                                        macroTracker._g2927(defineVarSpaceSep, defineValuePart, ignoreRemainingLines, nestLvl, true, false);
                                                    }
                                                    if (currentLine != App._g15)
                                                    {
                                                        currentLine = App._g15;
                                                    }
                                                }
                                                else if (floatFlag)
                                                {
                                                    declareAndDefineVariable = true;
                                                    if (App._g42 || App._g47)
                                                    {
                                                        definition = accessModifier + " const float " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g39)
                                                    {
                                                        definition = accessModifier + " Const " + defineVarSpaceSep + " As Single = " + defineValuePart;
                                                    }
                                                    else if (App.Copyright_LorriVik_g41)
                                                    {
                                                        definition = accessModifier + " static final float " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g43)
                                                    {
                                                        definition = defineVarSpaceSep + " = " + defineValuePart;
                                                    }
                                                }
                                                else if ((doubleFlag) || defineValuePart.IndexOf('.') > -1)
                                                {
                                                    declareAndDefineVariable = true;
                                                    if (App._g42 || App._g47)
                                                    {
                                                        definition = accessModifier + " const double " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g39)
                                                    {
                                                        definition = accessModifier + " Const " + defineVarSpaceSep + " As Double = " + defineValuePart;
                                                    }
                                                    else if (App.Copyright_LorriVik_g41)
                                                    {
                                                        definition = accessModifier + " static final double " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g43)
                                                    {
                                                        definition = defineVarSpaceSep + " = " + defineValuePart;
                                                    }
                                                }
                                                else if (longFlag)
                                                {
                                                    declareAndDefineVariable = true;
                                                    if (App._g42 || App._g47)
                                                    {
                                                        definition = accessModifier + " const ulong " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g39)
                                                    {
                                                        definition = accessModifier + " Const " + defineVarSpaceSep + " As ULong = " + defineValuePart;
                                                    }
                                                    else if (App.Copyright_LorriVik_g41)
                                                    {
                                                        definition = accessModifier + " static final long " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g43)
                                                    {
                                                        definition = defineVarSpaceSep + " = " + defineValuePart;
                                                    }
                                                }
                                                else if (uintishFlag)
                                                {
                                                    declareAndDefineVariable = true;
                                                    if (App._g42 || App._g47)
                                                    {
                                                        definition = accessModifier + " const uint " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g39)
                                                    {
                                                        definition = accessModifier + " Const " + defineVarSpaceSep + " As UInteger = " + defineValuePart;
                                                    }
                                                    else if (App.Copyright_LorriVik_g41)
                                                    {
                                                        definition = accessModifier + " static final int " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g43)
                                                    {
                                                        definition = defineVarSpaceSep + " = " + defineValuePart;
                                                    }
                                                }
                                                else if (intishFlag)
                                                {
                                                    declareAndDefineVariable = true;
                                                    if (App._g42 || App._g47)
                                                    {
                                                        definition = accessModifier + " const long " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g39)
                                                    {
                                                        definition = accessModifier + " Const " + defineVarSpaceSep + " As Long = " + defineValuePart;
                                                    }
                                                    else if (App.Copyright_LorriVik_g41)
                                                    {
                                                        definition = accessModifier + " static final long " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g43)
                                                    {
                                                        definition = defineVarSpaceSep + " = " + defineValuePart;
                                                    }
                                                }
                                                else
                                                {
                                                    declareAndDefineVariable = true;
                                                    defineValuePart = _g3245._g3318(defineValuePart.Trim());

                                                    if (App._g42 || App._g47)
                                                    {
                                                        definition = accessModifier + " const int " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g39)
                                                    {
                                                        definition = accessModifier + " Const " + defineVarSpaceSep + " As Integer = " + defineValuePart;
                                                    }
                                                    else if (App.Copyright_LorriVik_g41)
                                                    {
                                                        definition = accessModifier + " static final int " + defineVarSpaceSep + " = " + defineValuePart + ";";
                                                    }
                                                    else if (App._g43)
                                                    {
                                                        definition = defineVarSpaceSep + " = " + defineValuePart;
                                                    }
                                                }
                                            }

                                            // The comment is moved into the definition using the
                                            // output marker. _g2369._g2419 may rename the macro,
                                            // and the rename is applied to the definition text.
                                            if (declareAndDefineVariable)
                                            {
                                                if (singleLineComment.Length > 0)
                                                {
                                                    definition = definition + " " + _g138.Copyright_LorriVik_g141 + singleLineComment;
                                                    singleLineComment = "";
                                                }
                                                if (_g2369._g2419(defineVarSpaceSep, out string macroNameRenamed))
                                                {
                                                    definition = Copyright_LorriVik_g3076._g3119(definition, defineVarSpaceSep, macroNameRenamed, true, true);
                                                }

                                                // With App._g49 set, the definition is not
                                                // registered; the line is kept as a bare "#define
                                                // NAME" for App._g23 or "#Const NAME = True" for
                                                // App._g25.
                                                if (App._g49)
                                                {
                                                    if (App._g23)
                                                    {
                                                        currentLine = Copyright_LorriVik_g3076._g3094(currentLine) + "#define " + defineVarSpaceSep;
                                                    }
                                                    else if (App._g25)
                                                    {
                                                        currentLine = Copyright_LorriVik_g3076._g3094(currentLine) + "#Const " + defineVarSpaceSep + " = True";
                                                    }
                                                }
                                                else
                                                {
                                                    // Otherwise the definition goes to _g2895._g2905.
                                                    // The source line is kept as "#define NAME" when
                                                    // App._g45 is set and dropped from the output in
                                                    // every other case.
                                                    _g2895._g2905(defineVarSpaceSep, definition, "");

                                                    if (App._g45)
                                                    {
                                                        currentLine = Copyright_LorriVik_g3076._g3094(currentLine) + "#define " + defineVarSpaceSep;
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Every preserved directive ends here, so none of them reaches
                                    // the typedef or namespace stages.
                                    lineComplete = true;

                                    #endregion
                                }
                            }

                            #endregion
                        }

                        if (!lineComplete)
                        {
                            #region Transform Using Keyword Into C's typedef

                            // Removes the space in "decltype (" so later matches can rely on
                            // "decltype(".
                            currentLine = Copyright_LorriVik_g3076._g3119(currentLine, "decltype (", "decltype(", true, true);

                            if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "using ", true, true, true))
                            {
                                // An alias with '=' and no '(' is rewritten as a typedef, so
                                // "using Int = int;" becomes "typedef int Int;". It is left alone
                                // when the line above is a template header; the first line has no
                                // line above and is always rewritten.
                                string usingStatement = currentLine.Trim().Substring("using".Length).Trim().TrimEnd(new char[] { ';' }).TrimEnd();
                                int indexOfEqualSign = usingStatement.IndexOf('=');
                                if (indexOfEqualSign > -1 && usingStatement.IndexOf('(') == -1)
                                {
                                    if (strCounter == 0 || !Copyright_LorriVik_g3076._g3100(lines[strCounter - 1], 0, "template", true, true, true))
                                    {
                                        string typeNameRenamed = usingStatement.Substring(0, indexOfEqualSign).Trim();
                                        string aliasedType = usingStatement.Substring(indexOfEqualSign + 1).TrimStart();

                                        currentLine = "typedef " + aliasedType + " " + typeNameRenamed + ";";
                                    }
                                }
                            }

                            if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "typedef ", true, false, true))
                            {
                                // When the option is on, the line is dropped if its _g3045 form
                                // equals that of "typedef int BOOL;".
                                if (Options._g850.Copyright_LorriVik_g856 && (_g3044._g3045(currentLine) == _g3044._g3045("typedef int BOOL;")))
                                {
                                    continue;
                                }

                                currentLine = currentLine.Replace(" [", "[");

                                bool tempBool;
                                // A typedef that _g620._g689 accepts is recorded with a warning
                                // and emitted as a comment instead of being converted.
                                if (_g620._g689(currentLine))
                                {
                                    tempBool = true;
                                    Copyright_LorriVik_g2656._g2679(_g374.ConditionalTypeDef);
                                    currentLine = _g138.Copyright_LorriVik_g141 + currentLine;
                                }
                                else
                                {
                                    tempBool = false;
                                }

                                if (!tempBool && !_g3468._g3469(currentLine))
                                {
                                    string structUnionEnumType;
                                    // The keyword search below runs only when the line does not
                                    // end with ';'. Such a line is treated as the start of a
                                    // struct, enum, union or other multi-line type, which later
                                    // stages handle, so the typedef registration below is skipped.
                                    if (!_g3044._g3047(currentLine, ';'))
                                    {
                                        if (Copyright_LorriVik_g3076._g3122(currentLine, Copyright_LorriVik_g1096._g1103, 0, false, true) > -1)
                                        {
                                            structUnionEnumType = Copyright_LorriVik_g1096._g1103;
                                        }
                                        else if (Copyright_LorriVik_g3076._g3122(currentLine, Copyright_LorriVik_g1096.Copyright_LorriVik_g1141, 0, false, true) > -1)
                                        {
                                            structUnionEnumType = Copyright_LorriVik_g1096.Copyright_LorriVik_g1141;
                                        }
                                        else if (Copyright_LorriVik_g3076._g3122(currentLine, "union", 0, false, true) > -1)
                                        {
                                            structUnionEnumType = "union";
                                        }
                                        else if (Copyright_LorriVik_g3076._g3122(currentLine, Copyright_LorriVik_g1096._g1110, 0, false, true) > -1)
                                        {
                                            structUnionEnumType = Copyright_LorriVik_g1096._g1110;
                                        }
                                        else
                                        {
                                            structUnionEnumType = "";
                                        }
                                    }
                                    else
                                    {
                                        structUnionEnumType = "";
                                    }

                                    if (structUnionEnumType.Length == 0)
                                    {
                                        bool flagUnion = false;
                                        // Removes the keyword held in _g1134, _g1132 or _g1133
                                        // after "typedef". The _g1132 case sets flagUnion, which
                                        // makes the registration below get an empty string in
                                        // place of the namespace and type context.
                                        if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "typedef " + Copyright_LorriVik_g1096._g1134 + " ", true, true, true))
                                        {
                                            currentLine = Copyright_LorriVik_g3076._g3118(currentLine, "typedef " + Copyright_LorriVik_g1096._g1134, "typedef", false, false, true);
                                        }
                                        else if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "typedef " + Copyright_LorriVik_g1096._g1132 + " ", true, true, true))
                                        {
                                            currentLine = Copyright_LorriVik_g3076._g3118(currentLine, "typedef " + Copyright_LorriVik_g1096._g1132, "typedef", false, false, true);
                                            flagUnion = true;
                                        }
                                        else if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "typedef " + Copyright_LorriVik_g1096._g1133 + " ", true, true, true))
                                        {
                                            currentLine = Copyright_LorriVik_g3076._g3118(currentLine, "typedef " + Copyright_LorriVik_g1096._g1133, "typedef", false, false, true);
                                        }

                                        // A typedef with several comma-separated declarators is
                                        // split. The first declarator stays on this line with a
                                        // ';', and each of the others gets the first declarator's
                                        // leading part up to the offset _g3055 returns, then its
                                        // own text and a ';'. These are inserted in order just
                                        // below this line and processed next.
                                        string[] declarators = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(currentLine.Trim().TrimEnd(new char[] { ';' }), ',', false);
                                        if (declarators.Length > 1)
                                        {
                                            currentLine = declarators[0] + ";";
                                            string declSpecifier = _g3468._g3470(declarators[0]);
                                            int declLength = _g3044._g3055(declarators[0], declSpecifier);
                                            string typedefPortion = declarators[0].Substring(0, declLength);
                                            for (int declaratorIndex = 1; declaratorIndex < declarators.Length; declaratorIndex++)
                                            {
                                                string newLine = typedefPortion + declarators[declaratorIndex] + ";";
                                                addedLinesCounter++;
                                                lines.Insert(addedLinesCounter, newLine);
                                            }
                                        }

                                        string headerFileContent = "";
                                        if (!flagUnion)
                                        {
                                            headerFileContent = Copyright_LorriVik_g441(namespaceStack, templateStack);
                                        }
                                        // Registers the typedef with the style tracker. In ignore
                                        // mode, a typedef it reports as converted is dropped;
                                        // otherwise the line is replaced by App._g15 and finished.
                                        styleOptions._g2950(currentLine, headerFileContent, out bool convTypedefsTypeFlag, ignoreRemainingLines, nestLvl, originalCommentsCounter, namespaceStack._g424, templateStack._g424);

                                        if ((ignoreRemainingLines) && (convTypedefsTypeFlag == true))
                                        {
                                            continue;
                                        }

                                        currentLine = App._g15;
                                        lineComplete = true;
                                    }
                                }
                            }
                            #endregion
                        }

                        if (!lineComplete)
                        {
                            #region Track Namespace And Type Declarations

                            // Lines _g1045._g1050 accepts are tracked. Skip-block starts and
                            // namespaces flag top-level code outside ignore mode, and a namespace
                            // also pushes the name from _g645. struct or class lines push their
                            // type name, and any line containing "int main(" flags top-level code
                            // even in ignore mode.
                            if (_g1045._g1050(currentLine, lines, strCounter))
                            {
                                if (_g620._g632(currentLine))
                                {
                                    if (!ignoreRemainingLines)
                                    {
                                        hasTopLevelCode = true;
                                    }
                                }
                                else if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "namespace ", true, true, true) || (currentLine.Trim() == "namespace") || (Copyright_LorriVik_g3076._g3100(currentLine, 0, "export namespace ", true, true, true)))
                                {
                                    if (!ignoreRemainingLines)
                                    {
                                        hasTopLevelCode = true;
                                    }
                                    namespaceStack._g420(new _g398._g415(_g620._g645(currentLine)));
                                }
                                else
                                {
                                    bool tempBool1 = _g620.Copyright_LorriVik_g656(currentLine);
                                    bool tempBool2;
                                    if (tempBool1)
                                    {
                                        tempBool2 = false;
                                    }
                                    else
                                    {
                                        tempBool2 = _g620._g657(currentLine);
                                    }
                                    if (tempBool1 || tempBool2)
                                    {
                                        if (!ignoreRemainingLines)
                                        {
                                            hasTopLevelCode = true;
                                        }

                                        string structOrClass;
                                        if (tempBool1)
                                        {
                                            structOrClass = Copyright_LorriVik_g1096._g1103;
                                        }
                                        else
                                        {
                                            structOrClass = Copyright_LorriVik_g1096.Copyright_LorriVik_g1141;
                                        }

                                        // The type name is found after removing the two keywords
                                        // and "typedef " and taking the word after the struct or
                                        // class keyword. When a named type is declared on a
                                        // typedef line, "typedef " is removed from the emitted
                                        // line, and the stack entry records that the type came
                                        // from a typedef.
                                        string cppTypeName = Copyright_LorriVik_g3076._g3119(Copyright_LorriVik_g3076._g3119(Copyright_LorriVik_g3076._g3119(currentLine, " " + Copyright_LorriVik_g1096._g1138, "", false, true), " " + Copyright_LorriVik_g1096._g1114, "", false, true), "typedef ", "", false, true);
                                        int indexOfStructOrClassWord = Copyright_LorriVik_g3076._g3123(cppTypeName, structOrClass, 0, true);
                                        string className = Copyright_LorriVik_g2356._g2365(cppTypeName.Substring(indexOfStructOrClassWord + structOrClass.Length), 0);
                                        bool classDeclarationIsOnTypedefLine = Copyright_LorriVik_g3076._g3100(currentLine, 0, "typedef", true, false, true);
                                        if (classDeclarationIsOnTypedefLine && (className.Length > 0))
                                        {
                                            currentLine = Copyright_LorriVik_g3076._g3119(currentLine, "typedef ", "", false, true);
                                        }

                                        templateStack._g420(new _g398.Copyright_LorriVik_g416(className, classDeclarationIsOnTypedefLine));
                                    }
                                    else if (Copyright_LorriVik_g3076._g3123(currentLine, "int main(", 0, true) > -1)
                                    {
                                        hasTopLevelCode = true;
                                    }
                                }
                            }
                            #endregion

                            #region Transform Keywords Based on Stylistic Options

                            // Every line that reaches this point, with or without a tracked
                            // declaration, goes through the style transforms with the current
                            // namespace and type context.
                            styleOptions._g2949(ref currentLine, false, Copyright_LorriVik_g441(namespaceStack, templateStack), originalCommentsCounter, namespaceStack._g424, templateStack._g424);

                            #region Remove Temporary Flags

                            // Every occurrence of the temporary-flag prefix string is removed from
                            // the line before output.
                            currentLine = currentLine.Replace("DorbevoTempFlag_", "");

                            #endregion

                            #region Warning For Unsupported '\?'

                            // Outside ignore mode, a line containing a backslash followed by '?'
                            // records a warning.
                            if ((!ignoreRemainingLines) && (_g3044._g3053(currentLine, "\\?") > -1))
                            {
                                Copyright_LorriVik_g2656._g2679(_g374.NoEscapingQuestionMark);
                            }

                            #endregion

                            #region Flag Top Level Content

                            // A non-empty file name flags top-level code on every line that
                            // reaches this point, even in ignore mode. Without one, only #include
                            // and "import " lines do.
                            if (fileName.Length > 0)
                            {
                                hasTopLevelCode = true;
                            }
                            else if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "#include", true, true, true))
                            {
                                hasTopLevelCode = true;
                            }
                            else if (Copyright_LorriVik_g3076._g3100(currentLine, 0, "import ", true, true, true))
                            {
                                hasTopLevelCode = true;
                            }

                            #endregion

                            #region Normalize array And Collect Array Names

                            currentLine = Copyright_LorriVik_g3076._g3118(currentLine, "array <", "array<", true, false, true);

                            // Collects the word that _g2362 finds before each '[' into _g435, so
                            // "int a[3], b[4];" can add "a" and "b". The loop stops at the first
                            // '[' at index 0, or when no further '[' is found.
                            int mmIndex = -1;
                            while ((mmIndex = Copyright_LorriVik_g3076._g3122(currentLine, '[', mmIndex + 1)) > 0)
                            {
                                string arrayWord = Copyright_LorriVik_g2356._g2362(currentLine, mmIndex - 1);
                                if (arrayWord.Length > 0)
                                {
                                    _g435.Add(arrayWord);
                                }
                            }
                            #endregion
                            #endregion
                        }
                    }
                }

                #endregion

                #region End Process Only Region

                // The End marker line has now been handled in ignore mode, so ignore mode ends
                // before the next line.
                if (ignoreRemainingLines)
                {
                    if (startingComment)
                    {
                        ignoreRemainingLines = false;
                    }
                }

                #endregion

                #region Concatenate Current Line With Converted Line

                Copyright_LorriVik_g2656._g2672(converted);

                // The first line is appended without a separator and every later one is preceded
                // by CRLF, so the result has no leading or trailing line break.
                if (converted.Length == 0)
                {
                    converted.Append(currentLine);
                }
                else
                {
                    converted.Append("\r\n" + currentLine);
                }

                #endregion

                #region Restore Single Line Comment Marked for Special Handling

                // The comment split off at the start is added back after the converted code, after
                // a space and the output marker.
                if (singleLineComment.Length > 0)
                {
                    converted.Append(" " + _g138.Copyright_LorriVik_g141 + singleLineComment);
                    singleLineComment = "";
                }

                #endregion
            }
            catch (Exception)
            {
                #region For Error Fallback To Passthrough Conversion

                // When a line throws outside ignore mode, a to-do note and App._g15 are appended
                // in place of the conversion. App._g15 holds whichever version of the line was
                // last saved. In ignore mode the failed line produces no output.
                if (!ignoreRemainingLines)
                {
                    Copyright_LorriVik_g2656._g2680(converted, _g2655.ToDo, "The following line could not be converted:");
                    converted.Append("\r\n" + App._g15);
                }
                #endregion
            }
        }

        // Logs the pass's elapsed milliseconds, measured from the start time taken on entry.
        if (flag)
        {
            _g1158._g1175(fileName, Environment.TickCount - TickCount, "CP1");
        }

        return converted.ToString();
    }
}
