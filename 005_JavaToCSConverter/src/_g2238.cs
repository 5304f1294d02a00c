/*
 * Converts Java source text line by line into reformatted target lines, steered by flags on App.
 * The static constructor builds the keyword set and the parse-method and wrapper-type tables.
 * _g2243 walks a mutable list of lines and asks FindSplitPosition whether each statement is split
 * or joined with the next line. It then applies many in-line rewrites and appends each result to
 * one output. _g2244 turns arrow-form switch arms in the same list into labelled cases. Text
 * blocks are cut out by ExtractTextBlock into the static textBlocks table under numbered
 * placeholders, which ElvaLin_g2251 expands and ElvaLin_g821 clears; lines set to "ignore" are the
 * shared marker the main loop skips.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Every member is static, so the lookup tables and the text-block table are shared by all callers
/// in the process; the lookup tables are built once, and the text-block table keeps its entries
/// until ElvaLin_g821 runs.
/// </summary>
internal static class _g2238
{
    /// <summary>
    /// Keywords that EscapeKeywords prefixes with '@'. It holds every entry of _g2398._g2425 that
    /// is not also in _g2398.ElvaLin_g2426, and being a set, a keyword listed twice is stored once.
    /// </summary>
    private static readonly HashSet<string> escapableKeywords;
    /// <summary>
    /// Maps a placeholder name to the converted lines of one text block: the first piece carries
    /// the opening delimiter and the last the closing one. ExtractTextBlock fills it,
    /// ElvaLin_g2251, _g2250 and _g2252 read it, and only ElvaLin_g821 empties it.
    /// </summary>
    private static readonly Dictionary<string, List<string>> textBlocks;
    /// <summary>
    /// Maps a Java wrapper type name to its nullable target form. It is assigned only when
    /// App.ElvaLin_g16 or App._g17 is set, and the App.ElvaLin_g16 branch wins when both are.
    /// </summary>
    private static readonly Dictionary<string, string> nullableTypeMappings;
    /// <summary>
    /// Maps Java integer parse calls to a Parse form. It is assigned only under App.ElvaLin_g16,
    /// and ConvertWrapperTypes reads it only under that same flag. Its keys also match the switch
    /// that picks a System.Convert method when a radix is passed.
    /// </summary>
    private static readonly Dictionary<string, string> parseMethodMappings;
    /// <summary>
    /// Characters at which the final scan in FindSplitPosition stops. Both quote characters are
    /// included so that a whole string or char literal can be stepped over, and a ';' or brace
    /// inside a literal never becomes a split point.
    /// </summary>
    private static char[] statementDelimiters;

    /// <summary>
    /// Runs once, before first use. The keyword set is built in every case, while the two mapping
    /// tables depend on the App flags read at that moment; changing those flags later does not
    /// rebuild them.
    /// </summary>
    static _g2238()
    {
        escapableKeywords = new HashSet<string>();
        textBlocks = new Dictionary<string, List<string>>();
        // The order in this array does not matter to the scan, which uses IndexOfAny to find the
        // earliest of them.
        statementDelimiters = new char[] { '"', '\'', ';', '}', '{', '[', '(' };
        foreach (string keyword in _g2398._g2425)
        {
            if (!_g2398.ElvaLin_g2426.Contains(keyword))
            {
                escapableKeywords.Add(keyword);
            }
        }
        // Both branches give the same eight wrapper names different targets. One branch yields
        // System.Nullable forms, with sbyte for Byte. The other yields optional forms, with
        // DorbevoCore temp names for Long and Byte, which ConvertWrapperTypes later prefixes with
        // std::.
        if (App.ElvaLin_g16)
        {
            parseMethodMappings = new Dictionary<string, string>()
            {
                { "Byte.parseByte", "sbyte.Parse"},
                { "Integer.parseInt", "int.Parse"},
                { "Long.parseLong", "long.Parse"},
                { "Short.parseShort", "short.Parse"},
            };

            nullableTypeMappings = new Dictionary<string, string>()
            {
                {"Character", "System.Nullable<char>"},
                {"Float", "System.Nullable<float>"},
                {"Boolean", "System.Nullable<bool>"},
                {"Double", "System.Nullable<double>"},
                {"Integer", "System.Nullable<int>"},
                {"Long", "System.Nullable<long>"},
                {"Short", "System.Nullable<short>"},
                {"Byte", "System.Nullable<sbyte>"}
            };
        }
        else if (App._g17)
        {
            nullableTypeMappings = new Dictionary<string, string>()
            {
                {"Character", "optional<wchar_t>"},
                {"Float", "optional<float>"},
                {"Boolean", "optional<bool>"},
                {"Double", "optional<double>"},
                {"Integer", "optional<int>"},
                {"Long", "optional<DorbevoCoreTempLong>"},
                {"Short", "optional<short>"},
                {"Byte", "optional<DorbevoCoreTempSignedChar>"},
            };
        }
    }

    /// <summary>
    /// Empties the text-block table. Placeholder numbers come from the table's count, so after
    /// clearing they restart at DorbevoTextBlockTemp0, and blocks from earlier passes can no longer
    /// be expanded by ElvaLin_g2251 or matched by _g2252.
    /// </summary>
    public static void ElvaLin_g821()
    {
        textBlocks.Clear();
    }

    /// <summary>
    /// Returns the converted lines joined by \r\n with no trailing separator, or an empty string as
    /// soon as App._g58 is seen. codeLineCount is the final list size minus blank and comment
    /// lines, and it stays 0 on an early return. splitDeclarations lets _g2907._g2987 take over a
    /// line, skipKeywordEscaping turns off the '@' escaping, and fileName only labels profiling
    /// records.
    /// </summary>
    public static string _g2243(string source, out int codeLineCount, bool splitDeclarations, bool reserved, string fileName, bool skipKeywordEscaping = false)
    {
        // Start time for the profiling total written at the end; Environment.TickCount counts
        // milliseconds.
        int startTicks = Environment.TickCount;
        codeLineCount = 0;
        // _g2720._g2723 receives the source by reference before it is split, so every later step
        // sees its result.
        _g2720._g2723(ref source);
        // The lines are copied into a List because the loop inserts lines, appends them and
        // overwrites them with "ignore" while it is still walking the list.
        List<string> lines = new List<string>(_g2728._g2754(source));
        // This per-line hook runs only when _g3058._g2720 has entries. Lines that are empty once a
        // trailing \r is removed are not offered, and a line is replaced only when ElvaLin_g2721
        // returns true.
        if (_g3058._g2720.Count > 0)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].TrimEnd(new char[] { '\r' }).Length > 0)
                {
                    string replacedLine = lines[i];
                    if (_g2720.ElvaLin_g2721(ref replacedLine))
                    {
                        lines[i] = replacedLine;
                    }
                }
            }
        }

        // _g3650._g3677 receives the whole list before any single line is processed.
        _g3650._g3677(lines);

        StringBuilder output = new StringBuilder();
        int blankLineCount = 0;
        int commentLineCount = 0;

        // Holds the prefix that _g2728._g2750 gives for each line that opens a brace.
        // FindSplitPosition pushes on an opening brace and pops on a closing one, never below
        // empty, and _g1028._g1030 receives the same stack.
        Stack<string> indentStack = new Stack<string>();
        // While this is set, pendingLine holds a statement that has no end yet. The next non-blank
        // code line is appended to it after a space, and comment lines met in between are dropped
        // and not counted.
        bool joinWithNextLine = false;
        string pendingLine = "";
        // Set when ElvaLin_g2286.ElvaLin_g2306 and _g343._g348 both accept a line. While it is
        // set, FindSplitPosition treats trailing commas, arrows and braces differently.
        bool inSpecialBlock = false;

        // Number of following lines, set through _g1028._g1030, that skip the cleanup block:
        // text-block extraction, joining, modifier order and declaration splitting.
        int linesToSkip = 0;

        // When the two comment markers differ, whole-line comments have _g112._g113 swapped for
        // _g112._g114. _g112._g114 is also the marker used when a trailing comment is put back.
        bool commentMarkersDiffer = (_g112._g113 != _g112._g114);

        bool profiling = ElvaLin_g1111._g1127;

        // The index starts at -1 and is advanced at the top of the try, so every continue and
        // every caught exception still moves on to the next line. The bound is read on each pass
        // because the list grows while the loop runs.
        int lineIndex = -1;
        while (lineIndex < lines.Count - 1)
        {
            if (App._g58)
            {
                return "";
            }

            _g2517._g2532();
            // Reset for each line so that a trailing comment is never carried onto a later line.
            string trailingComment = "";
            try
            {
                lineIndex++;
                // Position after which pieces split off from this line are inserted. It advances
                // with each insertion so that later pieces keep their order.
                int insertIndex = lineIndex;
                // Zero-width spaces at the end of the line are removed along with carriage
                // returns.
                string line = lines[lineIndex].TrimEnd(new char[] { '\r', '\u200B' });
                // Lines marked by _g2244, FindSplitPosition or ExtractTextBlock are skipped: they
                // are not output and not counted as blank or comment lines.
                if (line == "ignore")
                {
                    continue;
                }

                // A doubled final semicolon loses its last character unless _g2728._g2788 accepts
                // that position. For example, "x = 1;;" becomes "x = 1;".
                if (_g650._g658(line, ";;"))
                {
                    if (!_g2728._g2788(line, line.Length - 1))
                    {
                        line = line.Substring(0, line.Length - 1);
                    }
                }

                // A carriage return still inside the line splits it. The part after it is inserted
                // as the next line and handled on the next pass; for example, "a();\rb();" keeps
                // "a();" now and inserts "b();".
                int carriageReturnIndex = line.IndexOf('\r');
                if (carriageReturnIndex > -1)
                {
                    insertIndex++;
                    lines.Insert(insertIndex, line.Substring(carriageReturnIndex + 1));
                    line = line.Substring(0, carriageReturnIndex);
                }

                if (profiling)
                {
                    ElvaLin_g1111._g1129(line, "CleanupPass", fileName, false);
                }

                _g3480._g3507(ref line);

                bool skipCleanup;
                // Lines handed on by a split skip the cleanup block, but they still go through
                // splitting and all the rewrites below.
                if (linesToSkip > 0)
                {
                    linesToSkip--;
                    skipCleanup = true;
                }
                else
                {
                    skipCleanup = false;
                }

                // In a whole-line comment, only tabs in the leading indentation are swapped for
                // _g3480._g3492, so tabs inside the comment text are kept. A code line instead
                // goes through _g2728._g2775 as a whole.
                if (_g2728._g2758(line, 0, _g112._g113, true, true, true))
                {
                    if (_g650.ElvaLin_g661(line, "\t") > -1)
                    {
                        int indentLength = line.Length - line.TrimStart().Length;
                        line = line.Substring(0, indentLength).Replace("\t", _g3480._g3492) + line.Substring(indentLength);
                    }
                }
                else
                {
                    line = _g2728._g2775(line, "\t", _g3480._g3492, true, false, true);
                }

                bool declarationsSplit = false;
                if (_g2728._g2758(line, 0, _g112._g113, true, true, true))
                {
                    if (commentMarkersDiffer)
                    {
                        line = _g2728._g2775(line, _g112._g113, _g112._g114, false, false, true);
                    }
                    // A comment line met while a statement is being joined is dropped and not
                    // counted, which keeps the joined statement in one piece.
                    if (joinWithNextLine)
                    {
                        continue;
                    }
                    commentLineCount++;
                }
                else
                {
                    App.ElvaLin_g1(line);
                    // The trailing comment is taken off here and put back just before output, so
                    // none of the rewrites below see comment text.
                    _g112.ElvaLin_g121(ref line, out trailingComment);
                    if (!skipCleanup)
                    {
                        // Text blocks are replaced by a placeholder before joining happens. The
                        // lines they covered are therefore already "ignore" when the loop reaches
                        // them.
                        ExtractTextBlock(ref line, lines, lineIndex);
                        if (!App._g17)
                        {
                            _g2592._g2645(ref line);
                        }
                        // Worked example of joining: pendingLine "foo(a," and the line "  b);"
                        // give "foo(a, b);". Blank lines keep the join pending and are dropped.
                        if (joinWithNextLine)
                        {
                            if (line.Trim().Length == 0)
                            {
                                continue;
                            }
                            else
                            {
                                line = pendingLine + " " + line.Trim();
                                joinWithNextLine = false;
                                pendingLine = "";
                            }
                        }
                        // A brace followed by a stray semicolon keeps its prefix from
                        // _g2728._g2750 and loses the semicolon.
                        if (line.Trim() == "{;")
                        {
                            line = _g2728._g2750(line) + "{";
                        }
                        line = _g2728._g2775(line, "} ;", "};", true, true, true);
                        NormalizeModifierOrder(ref line);
                        _g2728._g2784(ref line);
                        _g2907.ElvaLin_g2986(ref line);
                        // When _g2907._g2987 splits the declarations, blank counting, splitting
                        // and every rewrite below are skipped, and the line goes straight to
                        // output.
                        if (splitDeclarations && _g2907._g2987(ref line))
                        {
                            declarationsSplit = true;
                        }
                        else
                        {
                            App.ElvaLin_g1(line);
                        }
                    }

                    if (!declarationsSplit)
                    {
                        if (line.Trim().Length == 0)
                        {
                            blankLineCount++;
                        }
                        else if (line.Trim().Trim(new char[] { '\0' }).Length == 0)
                        {
                            line = "";
                            blankLineCount++;
                        }
                        else
                        {
                            // nextLine is the trimmed code of the line at the index that
                            // _g2907._g2959 returns from the next position, with its own trailing
                            // comment removed. It stays empty when that index is -1, and it is
                            // only read, never written back.
                            string nextLine = "";
                            int nextLineIndex = _g2907._g2959(lines, lineIndex + 1);
                            if (nextLineIndex > -1)
                            {
                                nextLine = lines[nextLineIndex].Trim();
                                string nextLineComment;
                                _g112.ElvaLin_g121(ref nextLine, out nextLineComment);
                            }
                            bool incomplete;
                            int splitPosition;
                            int openBracePosition;
                            // FindSplitPosition may rewrite line, merge later lines into it and
                            // mark them "ignore", or move a trailing brace into the next line. It
                            // reports either a split point or that the line is incomplete.
                            FindSplitPosition(ref line, nextLine, lines, lineIndex, ref nextLineIndex, indentStack, inSpecialBlock, out incomplete, out splitPosition, out openBracePosition);
                            if (incomplete)
                            {
                                // An incomplete last line has nothing to join with. Unless it is a
                                // lone comma, InvalidSyntax is raised through _g2517._g2540, the
                                // line goes through _g112._g123, and it is output as complete.
                                if (lineIndex == lines.Count - 1)
                                {
                                    if (!line.Trim().Equals(","))
                                    {
                                        _g2517._g2540(_g255.InvalidSyntax);
                                        line = _g112._g123(line);
                                        incomplete = false;
                                    }
                                }
                            }

                            // With a split point, the line is handed, together with its trailing
                            // comment and the indent stack, to _g1028._g1030, which can also raise
                            // linesToSkip.
                            if (splitPosition > -1)
                            {
                                _g1028._g1030(ref line, splitPosition, lines, lineIndex, ref linesToSkip, ref trailingComment, indentStack);
                            }
                            else if (lines.Count > (lineIndex + 1))
                            {
                                if (nextLine.Length > 0)
                                {
                                    // An incomplete line that has code after it is held back
                                    // instead of output. Its trailing comment is discarded,
                                    // _g2517._g2533 receives the output, and the loop moves on.
                                    if (incomplete)
                                    {
                                        joinWithNextLine = true;
                                        pendingLine = line;
                                        if (trailingComment.Length > 0)
                                        {
                                            trailingComment = "";
                                        }
                                        _g2517._g2533(output);
                                        continue;
                                    }
                                    else
                                    {
                                        joinWithNextLine = false;
                                        pendingLine = "";
                                    }
                                }
                            }

                            _g2907._g2948(ref line);
                            _g2907._g2927(ref line);
                            // Inside the block, a lone "}" leaves it. A line ending in ';' also
                            // leaves it, unless ElvaLin_g2286._g2317 or _g2907._g2978 accepts the
                            // line, or ElvaLin_g181._g200 places that semicolon inside curly
                            // brackets.
                            if (inSpecialBlock)
                            {
                                if (line.Trim() == "}")
                                {
                                    inSpecialBlock = false;
                                }
                                else if (_g2728._g2759(line, -1, ';', true))
                                {
                                    if (!ElvaLin_g2286._g2317(line) && !_g2907._g2978(line))
                                    {
                                        if (!ElvaLin_g181._g200(line, line.TrimEnd().Length - 1, _g179.Curly))
                                        {
                                            inSpecialBlock = false;
                                        }
                                    }
                                }
                            }
                            else if (ElvaLin_g2286.ElvaLin_g2306(line))
                            {
                                if (_g343._g348(line, lines, lineIndex))
                                {
                                    inSpecialBlock = true;
                                }
                            }
                            App.ElvaLin_g1(line);

                            // Lines that are only an opening or closing brace skip every rewrite
                            // below.
                            if (!line.Trim().Equals("{"))
                            {
                                if (!line.Trim().Equals("}"))
                                {
                                    line = _g2728._g2775(line, ".super.", ".this.", true, false, true);
                                    _g2253.ElvaLin_g2261(ref line);
                                    // A compound unsigned right shift becomes a plain assignment.
                                    // For "x >>>= 3;", the operands "x" and "3" are found on
                                    // either side of the operator. The span from the start of "x"
                                    // to the end of "3" is handed to _g650._g652 with "x = x >>>
                                    // 3", giving "x = x >>> 3;".
                                    int shiftAssignIndex = _g2728.ElvaLin_g2781(line, ">>>=", 0, false, true);
                                    if (shiftAssignIndex > -1)
                                    {
                                        string leftOperand = _g2907.ElvaLin_g2971(line, shiftAssignIndex, _g2905.None).Trim();

                                        string rightOperand = _g2907._g2972(line, shiftAssignIndex + ">>>=".Length - 1, _g2905.None).Trim();

                                        int leftStart = _g650._g663(line, leftOperand, shiftAssignIndex);
                                        int rightEnd = _g650.ElvaLin_g661(line, rightOperand, shiftAssignIndex) + rightOperand.Length;
                                        line = _g650._g652(line, leftStart, rightEnd - leftStart, leftOperand + " = " + leftOperand + " >>> " + rightOperand);
                                    }

                                    // _g1028._g1055 can insert lines after this one, moving
                                    // insertIndex forward.
                                    _g1028._g1055(ref line, lines, ref insertIndex);

                                    // Each group is guarded by a cheap IndexOf, so lines without
                                    // '=', '>' or '-' skip all of its calls. In each triple the
                                    // tight pattern comes first. For an input such as "a ==true"
                                    // it leaves a doubled space, which the two-space pattern
                                    // straight after collapses.
                                    if (line.IndexOf('=') > -1)
                                    {
                                        line = _g2728._g2775(line, "==true", " == true", true, true, true);
                                        line = _g2728._g2775(line, "  == true", " == true", true, true, true);
                                        line = _g2728._g2775(line, " ==true", " == true", true, true, true);

                                        line = _g2728._g2775(line, "!=true", " != true", true, true, true);
                                        line = _g2728._g2775(line, "  != true", " != true", true, true, true);
                                        line = _g2728._g2775(line, " !=true", " != true", true, true, true);

                                        line = _g2728._g2775(line, "==false", " == false", true, true, true);
                                        line = _g2728._g2775(line, "  == false", " == false", true, true, true);
                                        line = _g2728._g2775(line, " ==false", " == false", true, true, true);

                                        line = _g2728._g2775(line, "!=false", " != false", true, true, true);
                                        line = _g2728._g2775(line, "  != false", " != false", true, true, true);
                                        line = _g2728._g2775(line, " !=false", " != false", true, true, true);

                                        line = _g2728._g2775(line, "==null", " == null", true, true, true);
                                        line = _g2728._g2775(line, "  == null", " == null", true, true, true);
                                        line = _g2728._g2775(line, " ==null", " == null", true, true, true);

                                        line = _g2728._g2775(line, "!=null", " != null", true, true, true);
                                        line = _g2728._g2775(line, "  != null", " != null", true, true, true);
                                        line = _g2728._g2775(line, " !=null", " != null", true, true, true);

                                        line = _g2728._g2775(line, "size()==0", "size() == 0", true, true, true);
                                        line = _g2728._g2775(line, "size() ==0", "size() == 0", true, true, true);
                                        line = _g2728._g2775(line, "size()== 0", "size() == 0", true, true, true);
                                        line = _g2728._g2775(line, "size()!=0", "size() != 0", true, true, true);
                                        line = _g2728._g2775(line, "size() !=0", "size() != 0", true, true, true);
                                        line = _g2728._g2775(line, "size()!= 0", "size() != 0", true, true, true);

                                        line = _g2728._g2775(line, "length==0", "length == 0", true, true, true);
                                        line = _g2728._g2775(line, "length ==0", "length == 0", true, true, true);
                                        line = _g2728._g2775(line, "length== 0", "length == 0", true, true, true);
                                        line = _g2728._g2775(line, "length!=0", "length != 0", true, true, true);
                                        line = _g2728._g2775(line, "length !=0", "length != 0", true, true, true);
                                        line = _g2728._g2775(line, "length!= 0", "length != 0", true, true, true);
                                    }
                                    if (line.IndexOf('>') > -1)
                                    {
                                        line = _g2728._g2775(line, "size()>0", "size() > 0", true, true, true);
                                        line = _g2728._g2775(line, "size() >0", "size() > 0", true, true, true);
                                        line = _g2728._g2775(line, "size()> 0", "size() > 0", true, true, true);
                                        line = _g2728._g2775(line, "length>0", "length > 0", true, true, true);
                                        line = _g2728._g2775(line, "length >0", "length > 0", true, true, true);
                                        line = _g2728._g2775(line, "length> 0", "length > 0", true, true, true);
                                    }
                                    if (line.IndexOf('-') > -1)
                                    {
                                        line = _g2728._g2775(line, ".size()-1", ".size() - 1", true, false, true);
                                        line = _g2728._g2775(line, ".size()- 1", ".size() - 1", true, false, true);
                                        line = _g2728._g2775(line, ".size() -1", ".size() - 1", true, false, true);
                                    }

                                    // Existing '@' characters are doubled before keyword escaping
                                    // runs, so the '@' prefixes that EscapeKeywords adds
                                    // afterwards stay single.
                                    line = _g2728._g2775(line, "@", "@@", true, true, true);

                                    if (!skipKeywordEscaping)
                                    {
                                        EscapeKeywords(ref line);
                                    }

                                    _g3185._g3187(ref line);

                                    // Enumeration type uses, with or without a space before '<',
                                    // are all given the java.util.Iterator< form. Lines without
                                    // the word skip all four calls.
                                    if (_g650.ElvaLin_g661(line, "Enumeration") > -1)
                                    {
                                        line = _g2728.ElvaLin_g2776(line, "java.util.Enumeration<", "java.util.Iterator<", true, true);
                                        line = _g2728.ElvaLin_g2776(line, "java.util.Enumeration <", "java.util.Iterator<", true, true);
                                        line = _g2728.ElvaLin_g2776(line, "Enumeration<", "java.util.Iterator<", true, true);
                                        line = _g2728.ElvaLin_g2776(line, "Enumeration <", "java.util.Iterator<", true, true);
                                    }

                                    ElvaLin_g811.ElvaLin_g831(ref line);
                                    ElvaLin_g811._g832(ref line);
                                    _g3650._g3664(ref line);

                                    _g2728._g2784(ref line);

                                    // Earlier rewrites can turn the whole line into the "ignore"
                                    // marker, and such a line is dropped here.
                                    if (line == "ignore")
                                    {
                                        continue;
                                    }

                                    // Removes a wildcard type argument after "Class". In "Class<?>
                                    // c", '<' is at 5 and '?' at 6, and the next character is the
                                    // '>' at 7, so Remove(5, 3) leaves "Class c". A match that
                                    // ElvaLin_g2166._g2174 accepts is skipped when
                                    // ElvaLin_g2441._g2452 reports a qualifier other than
                                    // java.lang.
                                    int classIndex = -1;
                                    while ((classIndex = _g2728.ElvaLin_g2781(line, "Class", classIndex + 1, false, true)) > -1)
                                    {
                                        if (App._g58)
                                        {
                                            return "";
                                        }

                                        if (ElvaLin_g2166._g2174(line, classIndex))
                                        {
                                            if (ElvaLin_g2441._g2452(line, classIndex) != "java.lang")
                                            {
                                                continue;
                                            }
                                        }

                                        int afterClass = classIndex + "class".Length;
                                        if (_g2728._g2797(line, afterClass) == '<')
                                        {
                                            int openAngle = line.IndexOf('<', afterClass);
                                            if (_g2728._g2797(line, openAngle + 1) == '?')
                                            {
                                                int wildcard = line.IndexOf('?', openAngle + 1);
                                                int closeAngle;
                                                if (_g2728._g2797(line, wildcard + 1) == '>')
                                                {
                                                    closeAngle = line.IndexOf('>', wildcard + 1);
                                                }
                                                else if (_g2728._g2758(line, wildcard + 1, _g358._g373, true, true, true))
                                                {
                                                    closeAngle = ElvaLin_g181.ElvaLin_g211(line, openAngle);
                                                }
                                                else
                                                {
                                                    closeAngle = -1;
                                                }
                                                if (closeAngle > -1)
                                                {
                                                    line = line.Remove(openAngle, 1 + (closeAngle - openAngle));
                                                    _g2728._g2784(ref line);
                                                }
                                            }
                                        }
                                    }

                                    _g3725.ElvaLin_g3746(ref line);

                                    ConvertWrapperTypes(ref line);

                                    // Imports of java.lang types are dropped by continuing, which
                                    // skips the output append: the wildcard, Math, StrictMath,
                                    // System, Thread and Class. Qualified uses lose the package
                                    // prefix, and StrictMath is folded into Math. java.lang.Class
                                    // is shortened only under App.ElvaLin_g16.
                                    if (line.IndexOf('.') > -1)
                                    {
                                        if (_g650.ElvaLin_g661(line, "java.lang.") > -1)
                                        {
                                            if (_g650.ElvaLin_g656(line.TrimStart(), "import java.lang.*"))
                                            {
                                                continue;
                                            }
                                            if (line.Trim() == "import java.lang.Math;")
                                            {
                                                continue;
                                            }
                                            line = _g2728.ElvaLin_g2776(line, "java.lang.Math", "Math", true, true);
                                            if (line.Trim() == "import java.lang.StrictMath;")
                                            {
                                                continue;
                                            }
                                            line = _g2728.ElvaLin_g2776(line, "java.lang.StrictMath", "Math", true, true);
                                            line = _g2728.ElvaLin_g2776(line, "StrictMath.", "Math.", true, true);
                                            if (line.Trim() == "import java.lang.System;")
                                            {
                                                continue;
                                            }
                                            line = _g2728.ElvaLin_g2776(line, "java.lang.System", "System", true, true);
                                            if (line.Trim() == "import java.lang.Thread;")
                                            {
                                                continue;
                                            }
                                            line = _g2728.ElvaLin_g2776(line, "java.lang.Thread", "Thread", true, true);
                                            if (line.Trim() == "import java.lang.Class;")
                                            {
                                                continue;
                                            }
                                            if (App.ElvaLin_g16)
                                            {
                                                line = _g2728.ElvaLin_g2776(line, "java.lang.Class", "Class", true, true);
                                            }
                                        }
                                    }

                                    // A space before the final semicolon is removed, so "foo() ;"
                                    // becomes "foo();". A line holding only " ;" is left as it is.
                                    if (_g650._g658(line, " ;"))
                                    {
                                        if (!line.Trim().Equals(";"))
                                        {
                                            line = line.Substring(0, line.Length - 2) + ";";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // _g2517._g2533 receives the output before each append. The first line goes in
                // bare and every later one is prefixed with \r\n, so the result has no trailing
                // line break.
                _g2517._g2533(output);

                if (output.Length == 0)
                {
                    output.Append(line);
                }
                else
                {
                    output.Append("\r\n" + line);
                }
                // The comment taken off earlier comes back after one space and _g112._g114.
                if (trailingComment.Length > 0)
                {
                    output.Append(" " + _g112._g114 + trailingComment);
                    trailingComment = "";
                }
            }
            catch
            {
                _g2517.ElvaLin_g2541(output, ElvaLin_g2516.Task, "The following line could not be converted:");
                output.Append("\r\n" + App._g0);
            }
        }

        // This uses the final list size, so lines inserted during the pass and "ignore" lines are
        // both included. For example, 10 lines with 2 blank and 3 comment lines give 5.
        codeLineCount = lines.Count - (blankLineCount + commentLineCount);

        // _g1128 receives the elapsed milliseconds under the "CP" tag.
        if (profiling)
        {
            ElvaLin_g1111._g1128(fileName, Environment.TickCount - startTicks, "CP");
        }

        return output.ToString();
    }

    /// <summary>
    /// Rewrites a switch whose arms use arrows into colon-labelled cases, in place in lines, when
    /// the line at index begins with _g358._g405. The body runs from the line _g2907._g2959 finds
    /// after the header to the partner _g343._g349 gives for it. Nothing changes if a case or
    /// default lacks an arrow, or if no arm is a single statement. Otherwise the original body
    /// becomes "ignore" and the new lines are inserted right after the opening line, ahead of the
    /// marked ones.
    /// </summary>
    public static void _g2244(string line, List<string> lines, int index)
    {
        if (_g2728._g2758(line, 0, _g358._g405, true, false, true))
        {
            int openBraceIndex = _g2907._g2959(lines, index + 1);
            if (openBraceIndex > -1)
            {
                int closeBraceIndex = _g343._g349(lines, openBraceIndex);
                if (closeBraceIndex > -1)
                {
                    List<string> caseLabels = new List<string>();
                    List<List<string>> caseBodies = new List<List<string>>();
                    List<string> defaultBody = new List<string>();

                    bool hasSingleStatementCase = false;
                    bool canConvert = true;

                    // Every generated body line is indented by this prefix plus one _g3480._g3492
                    // step.
                    string indent = _g2728._g2750(line);

                    for (int i = index + 1; i < closeBraceIndex; i++)
                    {
                        string caseLine = lines[i].Trim();
                        // Lines beginning with _g112._g115 are passed over before any case test.
                        // Lines that are neither case nor default, such as the opening brace, are
                        // passed over too.
                        if (!_g2728._g2758(caseLine, 0, _g112._g115, true, true, true))
                        {
                            string comment;
                            _g112.ElvaLin_g121(ref caseLine, out comment);
                            bool isCase = false;
                            bool isDefault = false;
                            int labelStart = -1;
                            if (_g2728._g2758(caseLine, 0, _g358._g363, true, false, true))
                            {
                                isCase = true;
                                labelStart = _g650.ElvaLin_g661(caseLine, _g358._g363) + _g358._g363.Length;
                            }
                            else if (_g2728._g2758(caseLine, 0, _g358._g368, true, false, true))
                            {
                                isDefault = true;
                                labelStart = _g650.ElvaLin_g661(caseLine, _g358._g368) + _g358._g368.Length;
                            }

                            if (isCase | isDefault)
                            {
                                // A case or default without an arrow stops the rewrite, so a
                                // switch that mixes both forms is left as written.
                                int arrowIndex = _g2728.ElvaLin_g2781(caseLine, "->", 0, false, true);
                                if (arrowIndex > -1)
                                {
                                    if (isCase)
                                    {
                                        // The label is the text between the keyword and the arrow.
                                        // An arm with "1, 2" before its arrow yields one label
                                        // line for each value when the new lines are inserted.
                                        string label = caseLine.Substring(labelStart, arrowIndex - labelStart).Trim();
                                        caseLabels.Add(label);
                                        caseBodies.Add(new List<string>());
                                    }

                                    // A single-statement arm keeps its statement, with its comment
                                    // reattached after _g112._g114, and gains a _g358._g362 line
                                    // after it.
                                    if (_g650._g655(caseLine, ';'))
                                    {
                                        hasSingleStatementCase = true;
                                        string statement = caseLine.Substring(arrowIndex + "->".Length).TrimStart();
                                        if (comment.Length > 0)
                                        {
                                            statement = statement + " " + _g112._g114 + comment;
                                        }
                                        if (isCase)
                                        {
                                            caseBodies[caseBodies.Count - 1].Add(indent + _g3480._g3492 + statement);
                                            caseBodies[caseBodies.Count - 1].Add(indent + _g3480._g3492 + _g358._g362 + ";");
                                        }
                                        else
                                        {
                                            defaultBody.Add(indent + _g3480._g3492 + statement);
                                            defaultBody.Add(indent + _g3480._g3492 + _g358._g362 + ";");
                                        }
                                        continue;
                                    }

                                    int blockStart;
                                    // An arrow case whose block is not found stops the whole
                                    // rewrite.
                                    if (!_g343._g348(caseLine, lines, i, out blockStart))
                                    {
                                        canConvert = false;
                                        break;
                                    }

                                    int blockEnd = _g343._g349(lines, blockStart);
                                    if (blockEnd > -1)
                                    {
                                        // Block arms are copied line by line, and only the opening
                                        // and closing brace lines are re-indented; inner lines
                                        // keep their own indent. A blank line and a _g358._g362
                                        // line two steps deep are added straight after the line
                                        // before the closing brace, so they land inside the block.
                                        for (int j = blockStart; j <= blockEnd; j++)
                                        {
                                            string blockLine = lines[j];
                                            if (j == blockStart || j == blockEnd)
                                            {
                                                blockLine = indent + _g3480._g3492 + blockLine.TrimStart();
                                            }
                                            if (isCase)
                                            {
                                                caseBodies[caseBodies.Count - 1].Add(blockLine);
                                            }
                                            else
                                            {
                                                defaultBody.Add(blockLine);
                                            }
                                            if (j == blockEnd - 1)
                                            {
                                                if (isCase)
                                                {
                                                    caseBodies[caseBodies.Count - 1].Add("");
                                                    caseBodies[caseBodies.Count - 1].Add(indent + _g3480._g3492 + _g3480._g3492 + _g358._g362 + ";");
                                                }
                                                else
                                                {
                                                    defaultBody.Add("");
                                                    defaultBody.Add(indent + _g3480._g3492 + _g3480._g3492 + _g358._g362 + ";");
                                                }
                                            }
                                        }
                                        // The outer loop resumes after the block, so the block's
                                        // inner lines are never tested as labels.
                                        i = blockEnd;
                                        continue;
                                    }

                                    canConvert = false;
                                    break;
                                }

                                canConvert = false;
                                break;
                            }
                        }
                    }

                    if (hasSingleStatementCase & canConvert && caseLabels.Count == caseBodies.Count)
                    {
                        // Original body lines are overwritten with "ignore" instead of being
                        // removed, which keeps every index valid while new lines go in after the
                        // opening line. For example, arms for 1 and 2 calling f() plus a default
                        // calling g() give a label line for 1, one for 2, the f line and its
                        // break, then the default label, the g line and its break.
                        for (int i = openBraceIndex + 1; i < closeBraceIndex; i++)
                        {
                            lines[i] = "ignore";
                        }

                        int insertIndex = openBraceIndex;
                        for (int i = 0; i < caseLabels.Count; i++)
                        {
                            foreach (string label in _g2728._g2778(caseLabels[i], ',', false))
                            {
                                insertIndex++;
                                lines.Insert(insertIndex, indent + _g358._g363 + " " + label.Trim() + ":");
                            }

                            foreach (string bodyLine in caseBodies[i])
                            {
                                insertIndex++;
                                lines.Insert(insertIndex, bodyLine);
                            }
                        }

                        // The default arm is always placed last, wherever it stood in the original
                        // switch.
                        if (defaultBody.Count > 0)
                        {
                            insertIndex++;
                            lines.Insert(insertIndex, indent + _g358._g368 + ":");

                            foreach (string bodyLine in defaultBody)
                            {
                                insertIndex++;
                                lines.Insert(insertIndex, bodyLine);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prefixes each keyword in escapableKeywords with '@' through _g2728._g2775. It then takes the
    /// prefix off again for System.in in every mode, for System.out under App.ElvaLin_g16 and for
    /// delete under App._g17. The '@' check skips those calls when the line holds no '@' at all.
    /// </summary>
    private static void EscapeKeywords(ref string line)
    {
        foreach (string keyword in escapableKeywords)
        {
            line = _g2728._g2775(line, keyword, "@" + keyword, true, false, true);
        }

        if (line.IndexOf('@') > -1)
        {
            line = _g2728._g2775(line, "System.@in", "System.in", true, false, true);
            if (App.ElvaLin_g16)
            {
                line = _g2728._g2775(line, "System.@out", "System.out", true, false, true);
            }
            else if (App._g17)
            {
                line = _g2728._g2775(line, "@delete", "delete", true, false, true);
            }
        }
    }

    /// <summary>
    /// Moves each access modifier ahead of an adjacent modifier from the second list by swapping
    /// pairs written as other-then-access. Whole passes repeat until one changes nothing. Each swap
    /// only moves an access modifier to the left, so the loop ends. With modifiers X and Y and
    /// access modifier A, "X Y A" becomes "X A Y" and then "A X Y".
    /// </summary>
    private static void NormalizeModifierOrder(ref string line)
    {
        string[] accessModifiers = new string[]
        {
            _g358._g394,
            _g358._g395,
            _g358.ElvaLin_g396
        };

        string[] otherModifiers = new string[]
        {
            _g358._g402,
            _g358.ElvaLin_g376,
            _g358._g359
        };

        bool changed = true;
        string previous = line;

        while (changed)
        {
            if (App._g58)
            {
                return;
            }
            for (int i = 0; i < accessModifiers.Length; i++)
            {
                for (int j = 0; j < otherModifiers.Length; j++)
                {
                    line = _g2728.ElvaLin_g2776(line, otherModifiers[j] + " " + accessModifiers[i], accessModifiers[i] + " " + otherModifiers[j], false, true);
                }
            }
            if (line != previous)
            {
                changed = true;
                previous = line;
            }
            else
            {
                changed = false;
            }
        }
    }

    /// <summary>
    /// Decides how _g2243 treats one code line. It sets splitPosition to the index where the line
    /// is to be divided, or sets incomplete when the statement goes on in the next line; returning
    /// with neither means the line stands alone. It keeps indentStack in step with braces, and in
    /// the special block it may merge later lines into line. openBracePosition is set only together
    /// with incomplete, to an unmatched '{' found by the final scan.
    /// </summary>
    private static void FindSplitPosition(ref string line, string nextLine, List<string> lines, int index, ref int nextLineIndex, Stack<string> indentStack, bool inSpecialBlock, out bool incomplete, out int splitPosition, out int openBracePosition)
    {
        incomplete = false;
        splitPosition = -1;
        openBracePosition = -1;

        string trimmed = line.TrimStart();

        // A lone "{" records the indent of its line and is never split.
        if (trimmed == "{")
        {
            indentStack.Push(_g2728._g2750(line));
            return;
        }
        else if (trimmed == "}" || trimmed == "};")
        {
            if (indentStack.Count > 0)
            {
                indentStack.Pop();
            }
            return;
        }
        else if (_g650._g654(trimmed, '{'))
        {
            indentStack.Push(_g2728._g2750(line));
            splitPosition = line.IndexOf('{');
            return;
        }
        else
        {
            // In the special block, a trailing comma before a line holding only ';' is removed
            // along with trailing spaces. For example, "RED," followed by ";" gives "RED".
            if (inSpecialBlock)
            {
                if (_g650._g655(line, ','))
                {
                    if (nextLine.Trim().Equals(";"))
                    {
                        line = line.TrimEnd(new char[] { ',', ' ' });
                        trimmed = line.TrimStart();
                    }
                }
            }
        }

        // Two annotation lines in a row are joined, unless the first ends in ';', or, inside the
        // special block, in ','.
        if (_g650._g654(trimmed, '@'))
        {
            if (_g650._g654(nextLine, '@'))
            {
                if (!_g650._g655(trimmed, ';'))
                {
                    if (!inSpecialBlock || !_g650._g655(trimmed, ','))
                    {
                        incomplete = true;
                        return;
                    }
                }
            }

            // Walks each parenthesised group after the annotation name. An unmatched '(' or a ')'
            // that ends the line makes the line incomplete. A group followed by '@' means another
            // annotation comes next, and scanning resumes after it; any other character ends the
            // walk, and the checks below continue.
            int atIndex = line.IndexOf('@');
            string annotationName = ElvaLin_g2166._g2175(line, atIndex + 1);
            if (_g2728._g2797(line, atIndex + annotationName.Length + 1) == '(')
            {
                int openParen = -1;
                int lastCloseParen = -1;
                while ((openParen = _g2728.ElvaLin_g2781(line, '(', lastCloseParen + 1)) > -1)
                {
                    if (App._g58)
                    {
                        return;
                    }
                    int closeParen = ElvaLin_g181._g189(line, openParen);
                    if (closeParen == -1)
                    {
                        incomplete = true;
                        return;
                    }
                    if (closeParen == line.Length - 1)
                    {
                        incomplete = true;
                        return;
                    }
                    if (_g2728._g2797(line, closeParen + 1) != '@')
                    {
                        break;
                    }
                    else
                    {
                        lastCloseParen = closeParen;
                    }
                }
            }
        }

        // A line opening with '}' closes one level. With more text after the brace, "};" splits
        // after the semicolon and other text splits at the brace. A following "while" is the
        // exception: "} while (x);" is not split here, while "} else {" splits at the '}' index.
        if (_g650._g654(trimmed, '}'))
        {
            if (indentStack.Count > 0)
            {
                indentStack.Pop();
            }
            int closeBrace = line.IndexOf('}');
            if (closeBrace < line.Length - 1)
            {
                if (_g2728._g2797(trimmed, 1) == ';')
                {
                    splitPosition = closeBrace + 1;
                    return;
                }
                else if (!_g2728._g2758(line.Substring(closeBrace + 1).TrimStart(), 0, "while", false, false, true))
                {
                    splitPosition = closeBrace;
                    return;
                }
            }
        }

        if (inSpecialBlock)
        {
            // A line ending with an arrow is merged with the lines after it. Each is trimmed,
            // joined without spaces and marked "ignore" until the joined text ends in ',' or ';'
            // outside round and curly brackets. If no such end is found, every later line has been
            // marked and line itself is unchanged.
            if (_g650._g658(line, "->"))
            {
                string joined = line;

                for (int i = index + 1; i < lines.Count; i++)
                {
                    joined += lines[i].Trim();
                    lines[i] = "ignore";

                    if (_g650._g655(joined, ',') || _g650._g655(joined, ';'))
                    {
                        if (!ElvaLin_g181._g200(joined, joined.Length - 1, _g179.Round) && !ElvaLin_g181._g200(joined, joined.Length - 1, _g179.Curly))
                        {
                            line = joined;
                            return;
                        }
                    }
                }
            }
            else
            {
                // An unmatched '{' pulls in the following lines, each after a space and marked
                // "ignore", until ElvaLin_g181._g189 finds its partner.
                int openBrace = line.IndexOf('{');
                if (openBrace > -1)
                {
                    if (ElvaLin_g181._g189(line, openBrace) == -1)
                    {
                        string joined = line;

                        for (int i = index + 1; i < lines.Count; i++)
                        {
                            joined = joined + " " + lines[i].Trim();
                            lines[i] = "ignore";

                            if (ElvaLin_g181._g189(joined, openBrace) > -1)
                            {
                                line = joined;
                                return;
                            }
                        }
                    }
                }
            }

            // A next line that opens with '{' makes this line incomplete.
            if (_g2728._g2758(nextLine, 0, '{', true))
            {
                incomplete = true;
                return;
            }

            // A '}' whose partner is not on this line is cut off with everything after it. The cut
            // text goes to the front of the next code line, after its prefix, or becomes a new
            // last line. For example, "GREEN }" keeps "GREEN", and the next line gains "}" in
            // front.
            int closeBraceIndex = _g2728.ElvaLin_g2781(line, '}', 0);
            if (closeBraceIndex > -1)
            {
                if (ElvaLin_g181._g194(line, closeBraceIndex) == -1)
                {
                    string remainder = line.Substring(closeBraceIndex);
                    line = line.Substring(0, closeBraceIndex).TrimEnd();
                    if (nextLineIndex > -1)
                    {
                        lines[nextLineIndex] = _g2728._g2750(lines[nextLineIndex]) + remainder + lines[nextLineIndex].TrimStart();
                    }
                    else
                    {
                        lines.Add(remainder);
                    }
                }
            }

            // Several top-level entries split at the first separating comma. For "A, B", the first
            // part is "A", so the comma search starts at 1 and finds the comma at index 1.
            string[] parts = _g2728._g2778(line, ',', false);

            if (parts.Length > 1)
            {
                int commaIndex = line.IndexOf(',', parts[0].Length);
                splitPosition = commaIndex;
                return;
            }

            // A line ending in a comma outside round brackets is complete, and so is a line
            // followed by a lone "}".
            if (_g650._g655(trimmed, ','))
            {
                if (!ElvaLin_g181._g200(trimmed, trimmed.Length - 1, _g179.Round))
                {
                    return;
                }
            }

            if (nextLine == "}")
            {
                return;
            }
        }

        // A next line beginning with _g358._g408 and a space continues this statement. It makes
        // the line incomplete unless the next line ends with ';', in which case
        // ElvaLin_g2286._g2309 decides.
        if (_g650.ElvaLin_g656(nextLine, _g358._g408 + " "))
        {
            if (_g650._g655(nextLine, ';'))
            {
                if (ElvaLin_g2286._g2309(line, ""))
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
        bool splitAfterParentheses = false;

        // The first word picks one of two modes. keywordLength splits right after a keyword or
        // label, and splitAfterParentheses splits after a parenthesised header. _g358._g410 uses
        // the header form when _g650._g651 of the line starts with it plus '('; _g358._g370 does
        // when _g358._g382 follows it; and synchronized does only when '(' follows.
        string firstWord = ElvaLin_g2166.ElvaLin_g2176(trimmed, 0);

        if (firstWord == _g358._g369)
        {
            keywordLength = _g358._g369.Length;
        }
        else if (firstWord == _g358._g410)
        {
            if (_g650.ElvaLin_g656(_g650.ElvaLin_g651(line), _g358._g410 + "("))
            {
                splitAfterParentheses = true;
            }
            else
            {
                keywordLength = _g358._g410.Length;
            }
        }
        else if (firstWord == _g358._g377)
        {
            keywordLength = _g358._g377.Length;
        }
        else if (firstWord == _g358._g370)
        {
            if (_g2728._g2758(trimmed, _g358._g370.Length, _g358._g382, true, false, true))
            {
                splitAfterParentheses = true;
            }
            else
            {
                keywordLength = _g358._g370.Length;
            }
        }
        else if (firstWord == _g358._g382 || firstWord == _g358._g378 || firstWord == _g358.ElvaLin_g416)
        {
            splitAfterParentheses = true;
        }
        else if (firstWord == _g358._g405 || firstWord == _g358._g364)
        {
            splitAfterParentheses = true;
        }
        else if (firstWord == "synchronized")
        {
            int afterKeyword = _g650.ElvaLin_g661(line, "synchronized") + "synchronized".Length;
            if (afterKeyword < line.Length)
            {
                if (_g2728._g2797(line, afterKeyword) == '(')
                {
                    splitAfterParentheses = true;
                }
            }
        }
        else if (_g2728._g2758(trimmed, 0, _g358._g363, false, false, true))
        {
            int colonIndex = _g2728.ElvaLin_g2781(line, ':', 0);
            if (colonIndex > -1)
            {
                keywordLength = line.Substring(0, colonIndex + 1).Trim().Length;
            }
        }
        else if (line.IndexOf(':') > -1)
        {
            int colonIndex = _g2728.ElvaLin_g2781(trimmed, ':', 0);
            if (colonIndex > -1)
            {
                int questionIndex = trimmed.IndexOf('?');
                if (questionIndex == -1 || questionIndex > colonIndex)
                {
                    if ((colonIndex == trimmed.Length - 1) || (trimmed.Length > colonIndex + 1 && trimmed[colonIndex + 1] != ':'))
                    {
                        if (ElvaLin_g2166.ElvaLin_g2171(trimmed.Substring(0, colonIndex).TrimEnd()))
                        {
                            keywordLength = colonIndex + 1;
                        }
                    }
                }
            }
        }

        if (splitAfterParentheses)
        {
            // If the first '(' has a partner, the split falls on that ')'. Otherwise the header
            // counts as unfinished, with one exception: the last ')' pair follows a type name
            // preceded by _g358._g387, and a '{' ends this line or starts the next. Then the line
            // splits before a same-line '{' and is complete.
            int openParen = line.IndexOf('(');

            if (openParen > -1)
            {
                int closeParen = ElvaLin_g181._g189(line, openParen);
                if (closeParen > -1 && closeParen < line.Length)
                {
                    splitPosition = closeParen;
                    return;
                }

                bool braceOnNextLine = false;
                int lastCodeIndex = -1;
                if (_g650._g655(line, '{'))
                {
                    lastCodeIndex = line.Length - 2;
                }
                else if (_g650._g654(nextLine, '{'))
                {
                    lastCodeIndex = line.Length - 1;
                    braceOnNextLine = true;
                }

                if (lastCodeIndex > -1)
                {
                    if (_g2728._g2799(line, lastCodeIndex) == ')')
                    {
                        int lastCloseParen = line.LastIndexOf(')');
                        int matchingOpen = ElvaLin_g181._g194(line, lastCloseParen);
                        if (matchingOpen > -1)
                        {
                            string typeName = ElvaLin_g2166._g2173(line, matchingOpen - 1);
                            if (typeName.Length > 0)
                            {
                                int typeIndex = _g650._g663(line, typeName, matchingOpen);
                                if (_g2728._g2759(line, typeIndex - 1, _g358._g387, true, false, true))
                                {
                                    if (!braceOnNextLine)
                                    {
                                        splitPosition = line.Length - 2;
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }

                incomplete = true;
                return;
            }
            else
            {
                // A header keyword line with no '(' is incomplete unless it ends with ';', in
                // which case the delimiter scan below decides.
                if (!_g650._g655(line, ';'))
                {
                    incomplete = true;
                    return;
                }
            }
        }
        else if (keywordLength > 0)
        {
            // Splits at the keyword's last character or at the label's colon. With a prefix 4 long
            // and a label text 7 long, the split is 4 + 7 - 1 = 10, the colon. A keyword or label
            // with nothing after it is complete.
            if (trimmed.Length > keywordLength)
            {
                splitPosition = _g2728._g2750(line).Length + keywordLength - 1;
            }
            return;
        }

        int position = -1;

        // Scans the delimiters from left to right. String and char literals are stepped over
        // through _g2728._g2793 and _g2792, and an unterminated literal makes the line incomplete.
        // A ';' before the end splits there, while a final ';' ends the check with the line
        // complete. Brackets jump to their partners, so only top-level delimiters decide.
        while (position < line.Length - 1 && (position = line.IndexOfAny(statementDelimiters, position + 1)) > -1)
        {
            if (App._g58)
            {
                return;
            }
            if (line[position] == '"')
            {
                position = _g2728._g2793(line, position);
                if (position == -1)
                {
                    incomplete = true;
                    return;
                }
            }
            else if (line[position] == '\'')
            {
                position = _g2728._g2792(line, position);
                if (position == -1)
                {
                    incomplete = true;
                    return;
                }
            }
            else
            {
                if (line[position] == ';')
                {
                    if (position < line.Length - 1)
                    {
                        splitPosition = position;
                    }
                    return;
                }
                else if (line[position] == '}')
                {
                    if (position < line.Length - 1)
                    {
                        if (!_g2728._g2758(line, position + 1, _g358.ElvaLin_g416, true, false, true))
                        {
                            splitPosition = position - 1;
                            return;
                        }
                    }
                }
                else if (line[position] == '{')
                {
                    // Outside the special block, a '{' not preceded by '=' or ']' (as an array
                    // initializer would be) splits just before the brace.
                    if (!inSpecialBlock)
                    {
                        char previous = _g2728._g2799(line, position - 1);
                        if (previous != '=' && previous != ']')
                        {
                            splitPosition = position - 1;
                            return;
                        }
                    }

                    int bracePosition = position;
                    position = ElvaLin_g181._g189(line, position);
                    // For an unmatched '{', a "new T(...)" with text before it on the line is
                    // complete, unless the next line starts with '}'; a final '{' on that line
                    // moves the split to just before it. Any other unmatched '{' is recorded in
                    // openBracePosition, and the line is incomplete.
                    if (position == -1)
                    {
                        if (_g650._g655(line, ')') || _g650._g658(line, "){") || _g650._g658(line, ") {"))
                        {
                            int lastCloseParen = line.LastIndexOf(')');
                            int matchingOpen = ElvaLin_g181._g194(line, lastCloseParen);
                            if (matchingOpen > -1)
                            {
                                string beforeArguments;

                                // Generic arguments before the '(' are stepped over, so "new
                                // Foo<Bar>(x) {" still finds Foo as the name before "new".
                                if (_g2728._g2759(line, matchingOpen - 1, '>', true))
                                {
                                    int closeAngle = line.LastIndexOf('>', matchingOpen - 1);
                                    int openAngle = ElvaLin_g181._g194(line, closeAngle);
                                    if (openAngle > -1)
                                    {
                                        beforeArguments = line.Substring(0, openAngle).TrimEnd();
                                    }
                                    else
                                    {
                                        beforeArguments = "";
                                    }
                                }
                                else
                                {
                                    beforeArguments = line.Substring(0, matchingOpen).TrimEnd();
                                }

                                if (beforeArguments.Length > 0 && !_g650._g654(nextLine, '}'))
                                {
                                    string typeName = ElvaLin_g2166._g2173(beforeArguments, -1);
                                    if (typeName.Length > 0)
                                    {
                                        int typeIndex = beforeArguments.Length - typeName.Length;
                                        if (_g650._g658(beforeArguments.Substring(0, typeIndex).TrimEnd(), "new"))
                                        {
                                            if (_g650._g655(line, '{'))
                                            {
                                                splitPosition = line.Length - 2;
                                            }
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        openBracePosition = bracePosition;
                        incomplete = true;
                        return;
                    }
                }
                else if (line[position] == '[')
                {
                    // An unmatched '[' makes the line incomplete.
                    position = ElvaLin_g181._g209(line, position);
                    if (position == -1)
                    {
                        incomplete = true;
                        return;
                    }
                }
                else if (line[position] == '(')
                {
                    // An unmatched '(' usually makes the line incomplete, with these exceptions.
                    // An arrow that ends the line, with '{' on the next line, is complete. A next
                    // line starting with "switch" forces incomplete. A line ending in an arrow and
                    // '{', where the first arrow after the '(' is also the last on the line,
                    // splits before the brace. A header ending at ')' with a brace on this or the
                    // next line is complete after "switch" or a "new T(...)".
                    int openParen = position;
                    int closeParen = ElvaLin_g181._g189(line, position);
                    position = closeParen;
                    if (position == -1)
                    {
                        if (_g650._g654(nextLine, '{'))
                        {
                            if (_g650._g658(line, "->"))
                            {
                                if (_g650.ElvaLin_g661(line, "->", openParen) == (line.Length - "->".Length))
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (_g2728._g2758(nextLine, 0, "switch", false, false, true))
                            {
                                incomplete = true;
                                return;
                            }
                            else
                            {
                                if (_g650._g655(line, '{'))
                                {
                                    if (_g650._g658(line, "-> {") || _g650._g658(line, "->{"))
                                    {
                                        if (_g650.ElvaLin_g661(line, "->", openParen) == _g650._g663(line, "->"))
                                        {
                                            splitPosition = line.Length - 2;
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        if (_g650._g655(line, ')') || _g650._g658(line, "){") || _g650._g658(line, ") {"))
                        {
                            if (_g650._g655(line, '{') || _g650._g654(nextLine, '{'))
                            {
                                int lastCloseParen = line.LastIndexOf(')');
                                int matchingOpen = ElvaLin_g181._g194(line, lastCloseParen);
                                if (matchingOpen > -1)
                                {
                                    if (_g2728._g2759(line.Substring(0, matchingOpen).TrimEnd(), -1, "switch", true, false, true))
                                    {
                                        if (_g650._g655(line, '{'))
                                        {
                                            splitPosition = line.Length - 2;
                                        }
                                        return;
                                    }

                                    string beforeArguments;
                                    if (_g2728._g2759(line, matchingOpen - 1, '>', true))
                                    {
                                        int closeAngle = line.LastIndexOf('>', matchingOpen - 1);
                                        int openAngle = ElvaLin_g181._g194(line, closeAngle);
                                        if (openAngle > -1)
                                        {
                                            beforeArguments = line.Substring(0, openAngle).TrimEnd();
                                        }
                                        else
                                        {
                                            beforeArguments = "";
                                        }
                                    }
                                    else
                                    {
                                        beforeArguments = line.Substring(0, matchingOpen).TrimEnd();
                                    }

                                    if (beforeArguments.Length > 0 && !_g650._g654(nextLine, '}'))
                                    {
                                        string typeName = ElvaLin_g2166._g2173(beforeArguments, -1);
                                        if (typeName.Length > 0)
                                        {
                                            int typeIndex = beforeArguments.Length - typeName.Length;
                                            if (_g650._g658(beforeArguments.Substring(0, typeIndex).TrimEnd(), "new"))
                                            {
                                                // When the type sits inside curly brackets, the
                                                // "new" form counts only if the '{' that
                                                // ElvaLin_g181._g188 reports for the line end does
                                                // not come straight after an arrow.
                                                if (ElvaLin_g181._g200(beforeArguments, typeIndex, _g179.Curly))
                                                {
                                                    int enclosingBrace = ElvaLin_g181._g188(line, line.Length - 1, _g179.Curly);
                                                    if (enclosingBrace > -1)
                                                    {
                                                        if (!_g2728._g2759(line, enclosingBrace - 1, "->", true, true, true))
                                                        {
                                                            if (_g650._g655(line, '{'))
                                                            {
                                                                splitPosition = line.Length - 2;
                                                            }
                                                            return;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (_g650._g655(line, '{'))
                                                    {
                                                        splitPosition = line.Length - 2;
                                                    }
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
                    else
                    {
                        // With a matched '(', the arguments are searched for lambdas. An arrow
                        // followed by a parenthesised part and then '{' splits after that ')', and
                        // an arrow followed directly by '{' splits just before the brace. After
                        // that, any '{' inside the arguments that comes straight after ')' splits
                        // before it.
                        int arrowIndex = openParen;
                        while (true)
                        {
                            arrowIndex = _g2728.ElvaLin_g2781(line, "->", arrowIndex + 1, false, true);
                            if (!(arrowIndex > -1 && arrowIndex < closeParen))
                            {
                                break;
                            }
                            if (App._g58)
                            {
                                return;
                            }
                            char afterArrow = _g2728._g2797(line, arrowIndex + "->".Length);
                            if (afterArrow == '(')
                            {
                                int innerOpen = line.IndexOf('(', arrowIndex);
                                int innerClose = ElvaLin_g181._g189(line, innerOpen);
                                if (innerClose > -1)
                                {
                                    if (_g2728._g2797(line, innerClose + 1) == '{')
                                    {
                                        splitPosition = innerClose;
                                        return;
                                    }
                                }
                            }
                            else if (afterArrow == '{')
                            {
                                int lambdaBrace = line.IndexOf('{', arrowIndex + "->".Length);
                                splitPosition = lambdaBrace - 1;
                                return;
                            }
                        }

                        int braceIndex = openParen;
                        while (true)
                        {
                            braceIndex = _g2728.ElvaLin_g2781(line, "{", braceIndex + 1, false, true);
                            if (!(braceIndex > -1 && braceIndex < position))
                            {
                                break;
                            }
                            if (App._g58)
                            {
                                return;
                            }
                            if (braceIndex > 0 && (_g2728._g2799(line, braceIndex - 1) == ')'))
                            {
                                splitPosition = braceIndex - 1;
                                return;
                            }
                        }
                    }
                }
            }
        }

        // No top-level ';' was met. The line stays complete only in two cases: before a '{' line,
        // unless it ends in ']' or '=', or before a '}' line when it holds no '{'. Otherwise the
        // next line is joined, so "int x = a +" followed by "b;" is incomplete.
        if (_g650._g654(nextLine, '{'))
        {
            if (_g650._g655(trimmed, ']'))
            {
                incomplete = true;
                return;
            }
            else if (_g650._g655(trimmed, '='))
            {
                incomplete = true;
                return;
            }
        }
        else if (_g650._g654(nextLine, '}'))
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

    /// <summary>
    /// Rewrites Java wrapper-type uses on one line in a fixed order. java.lang qualifiers go first,
    /// so later steps see bare names, and Boolean.TRUE and FALSE become literals. Under
    /// App.ElvaLin_g16, the static parse, toString and valueOf members get .NET names. Last, when
    /// Options.ElvaLin_g3681._g3683 is on, the remaining wrapper names take forms from
    /// nullableTypeMappings.
    /// </summary>
    private static void ConvertWrapperTypes(ref string line)
    {
        if (line.IndexOf('.') > -1 && _g650.ElvaLin_g661(line, "java.lang.") > -1)
        {
            line = _g2728.ElvaLin_g2776(line, "java.lang.Boolean", "Boolean", true, true);
            line = _g2728.ElvaLin_g2776(line, "java.lang.Double", "Double", true, true);
            line = _g2728.ElvaLin_g2776(line, "java.lang.Integer", "Integer", true, true);
            line = _g2728.ElvaLin_g2776(line, "java.lang.Long", "Long", true, true);
            line = _g2728.ElvaLin_g2776(line, "java.lang.Short", "Short", true, true);
            line = _g2728.ElvaLin_g2776(line, "java.lang.Character", "Character", true, true);
            line = _g2728.ElvaLin_g2776(line, "java.lang.Float", "Float", true, true);
            line = _g2728.ElvaLin_g2776(line, "java.lang.Byte", "Byte", true, true);
        }
        if (line.IndexOf('.') > -1)
        {
            line = _g2728.ElvaLin_g2776(line, "Boolean.TRUE", "true", true, true);
            line = _g2728.ElvaLin_g2776(line, "Boolean.FALSE", "false", true, true);
        }
        if (App.ElvaLin_g16)
        {
            if (line.IndexOf('.') > -1)
            {
                line = _g2728.ElvaLin_g2776(line, "Boolean.parseBoolean", "bool.Parse", true, true);
                line = _g2728.ElvaLin_g2776(line, "Double.parseDouble", "double.Parse", true, true);
                line = _g2728.ElvaLin_g2776(line, "Float.parseFloat", "float.Parse", true, true);

                line = _g2728.ElvaLin_g2776(line, "Boolean.toString", "System.Convert.ToString", true, true);
                line = _g2728.ElvaLin_g2776(line, "Boolean.valueOf", "System.Convert.ToBoolean", true, true);

                line = _g2728.ElvaLin_g2776(line, "Byte.toString", "System.Convert.ToString", true, true);
                line = _g2728.ElvaLin_g2776(line, "Byte.valueOf", "System.Convert.ToSByte", true, true);

                line = _g2728.ElvaLin_g2776(line, "Character.toString", "System.Convert.ToString", true, true);
                line = _g2728.ElvaLin_g2776(line, "Character.valueOf", "System.Convert.ToChar", true, true);

                line = _g2728.ElvaLin_g2776(line, "Double.toString", "System.Convert.ToString", true, true);
                line = _g2728.ElvaLin_g2776(line, "Double.valueOf", "System.Convert.ToDouble", true, true);

                line = _g2728.ElvaLin_g2776(line, "Float.toString", "System.Convert.ToString", true, true);
                line = _g2728.ElvaLin_g2776(line, "Float.valueOf", "System.Convert.ToSingle", true, true);

                line = _g2728.ElvaLin_g2776(line, "Integer.toString", "System.Convert.ToString", true, true);
                line = _g2728.ElvaLin_g2776(line, "Integer.valueOf", "System.Convert.ToInt32", true, true);

                line = _g2728.ElvaLin_g2776(line, "Long.toString", "System.Convert.ToString", true, true);
                line = _g2728.ElvaLin_g2776(line, "Long.valueOf", "System.Convert.ToInt64", true, true);

                line = _g2728.ElvaLin_g2776(line, "Short.toString", "System.Convert.ToString", true, true);
                line = _g2728.ElvaLin_g2776(line, "Short.valueOf", "System.Convert.ToInt16", true, true);
            }

            // A parse call with one argument takes the mapped Parse name. With a second argument
            // that is literally 2, 8, 10 or 16, it becomes the matching System.Convert method,
            // which accepts those bases; any other radix leaves the call as it is. Only the name
            // is replaced, so "Integer.parseInt(s, 16)" becomes "System.Convert.ToInt32(s, 16)".
            // Each search restarts one past the last match, so an unchanged call is not visited
            // twice.
            foreach (string parseMethod in parseMethodMappings.Keys)
            {
                int callIndex = -1;
                while ((callIndex = _g2728._g2782(line, parseMethod + "(", callIndex + 1, true)) > -1)
                {
                    if (App._g58)
                    {
                        return;
                    }
                    int openParen = line.IndexOf('(', callIndex);
                    int closeParen = ElvaLin_g181._g189(line, openParen);
                    if (closeParen > -1)
                    {
                        string[] arguments = _g2728._g2778(ElvaLin_g181._g187(line, openParen, closeParen), ',', false);
                        if (arguments.Length == 1)
                        {
                            line = _g650._g652(line, callIndex, parseMethod.Length, parseMethodMappings[parseMethod]);
                        }
                        else if (arguments.Length == 2)
                        {
                            string radix = arguments[1].Trim();

                            if (radix == "2" || radix == "8" || radix == "10" || radix == "16")
                            {
                                string convertMethod = "";

                                switch (parseMethod)
                                {
                                    case "Byte.parseByte": convertMethod = "ToSByte"; break;
                                    case "Integer.parseInt": convertMethod = "ToInt32"; break;
                                    case "Long.parseLong": convertMethod = "ToInt64"; break;
                                    case "Short.parseShort": convertMethod = "ToInt16"; break;
                                }

                                if (convertMethod.Length > 0)
                                {
                                    line = _g650._g652(line, callIndex, parseMethod.Length, "System.Convert." + convertMethod);
                                }
                            }
                        }
                    }
                }
            }
        }

        if (Options.ElvaLin_g3681._g3683)
        {
            // Visits every match of each wrapper name that _g2728._g2782 reports. A method
            // reference such as "Integer::parseInt" has the name and "::" replaced by the result
            // of _g140._g159 followed by '.'. Elsewhere, unless _g3202._g3332 returns true, a name
            // not followed by '.' is replaced; a "..." suffix still counts as not followed.
            // "Integer x" becomes "System.Nullable<int> x", while "Integer.MAX_VALUE" is kept.
            foreach (string wrapperType in nullableTypeMappings.Keys)
            {
                int typeIndex = -1;
                while ((typeIndex = _g2728._g2782(line, wrapperType, typeIndex + 1, true)) > -1)
                {
                    if (App._g58)
                    {
                        return;
                    }
                    if (!Options.ElvaLin_g3681._g3683)
                    {
                        break;
                    }
                    // Under App._g17, the optional forms gain the std:: namespace prefix.
                    string replacement = App._g17 ? "std::" + nullableTypeMappings[wrapperType] : nullableTypeMappings[wrapperType];
                    if ((_g2728._g2797(line, typeIndex + wrapperType.Length) == ':') && _g2728._g2758(line, typeIndex + wrapperType.Length, "::", false, true, true))
                    {
                        string primitiveType = _g140._g159(wrapperType);
                        line = _g650._g652(line, typeIndex, wrapperType.Length + "::".Length, primitiveType + ".");
                    }
                    else if (!_g3202._g3332(line, typeIndex, wrapperType, false))
                    {
                        int afterType = typeIndex + wrapperType.Length;
                        if (afterType == line.Length || _g2728._g2758(line, afterType, "...", false, true, true) || line[afterType] != '.')
                        {
                            // Inside angle brackets, with Options._g2337._g2339 on, the name takes
                            // the _g140._g159 result instead of a nullable form.
                            if (Options._g2337._g2339 && ElvaLin_g181._g200(line, typeIndex, _g179.Angle))
                            {
                                line = _g650._g652(line, typeIndex, wrapperType.Length, _g140._g159(wrapperType));
                            }
                            else
                            {
                                line = _g650._g652(line, typeIndex, wrapperType.Length, replacement);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a line that ends with an opening triple quote. The first pass records the smallest
    /// indent of non-empty lines up to the closing line, escapes bare quotes and finds the closing
    /// delimiter. The opening delimiter is then swapped for a numbered placeholder. The second pass
    /// strips the common indent, turns escapes into the target's literal form, stores the pieces in
    /// textBlocks, marks the consumed lines "ignore" and appends any text after the closing
    /// delimiter to line.
    /// </summary>
    private static void ExtractTextBlock(ref string line, List<string> lines, int index)
    {
        if (_g2728._g2759(line, -1, "\"\"\"", true, true, true))
        {
            // Longest run of adjacent quotes seen so far, starting at 2. Each longer run is passed
            // to _g2728._g2805 as its length plus one, together with a quote character.
            int longestQuoteRun = 2;

            // For example, content lines indented 8 and 12 with the closing delimiter at 8 give 8,
            // so the line indented 12 keeps four leading spaces. Empty lines do not count.
            int minimumIndent = -1;

            int closingLineIndex = -1;

            for (int lineIndex = index + 1; lineIndex < lines.Count; lineIndex++)
            {
                string text = lines[lineIndex].TrimEnd();
                string indent = _g2728._g2750(text);
                if (text.Length > 0 && minimumIndent == -1)
                {
                    minimumIndent = indent.Length;
                }
                else if (text.Length > 0 && indent.Length < minimumIndent)
                {
                    minimumIndent = indent.Length;
                }

                // The first triple quote that _g2728._g2755 does not flag marks the closing line.
                // The escaping loop below stops when it reaches that delimiter.
                int closingIndex = -1;
                while ((closingIndex = _g650.ElvaLin_g661(text, "\"\"\"", closingIndex + 1)) > -1)
                {
                    if (!_g2728._g2755(text, closingIndex))
                    {
                        closingLineIndex = lineIndex;
                        break;
                    }
                }

                int quoteIndex = -1;
                while ((quoteIndex = text.IndexOf('"', quoteIndex + 1)) > -1)
                {
                    if (closingLineIndex > -1)
                    {
                        if (quoteIndex == closingIndex)
                        {
                            break;
                        }
                    }
                    // A quote not flagged by _g2728._g2755 gets a backslash in front of it.
                    // closingIndex moves with each insert so that it keeps pointing at the
                    // delimiter.
                    if (!_g2728._g2755(text, quoteIndex))
                    {
                        text = text.Insert(quoteIndex, "\\");
                        quoteIndex++;
                        if (closingLineIndex > -1)
                        {
                            closingIndex++;
                        }
                    }
                    int lastIndex;
                    if (closingLineIndex > -1)
                    {
                        lastIndex = closingIndex - 1;
                    }
                    else
                    {
                        lastIndex = text.Length - 1;
                    }
                    // Counts the run of quotes starting here, escaping each one that needs it, and
                    // stops at the first non-quote or at the delimiter. quoteIndex and lastIndex
                    // both move with each inserted backslash.
                    int quoteRun = 1;
                    for (int i = quoteIndex + 1; i <= lastIndex; i++)
                    {
                        if (text[i] == '"')
                        {
                            if (!_g2728._g2755(text, i))
                            {
                                text = text.Insert(i, "\\");
                                quoteIndex++;
                                i++;
                                lastIndex++;
                                if (closingLineIndex > -1)
                                {
                                    closingIndex++;
                                }
                            }
                            quoteRun++;
                        }
                        else if (text[i] == '\\')
                        {
                            // A backslash at the end of the line ends the run. When the next
                            // character is the closing quote, the run stops so the delimiter is
                            // not counted as content.
                            if (i + 1 < text.Length && text[i + 1] == '"')
                            {
                                if (i + 1 == closingIndex)
                                {
                                    break;
                                }
                                else
                                {
                                    if (_g2728._g2755(text, i + 1))
                                    {
                                        quoteRun++;
                                        i++;
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (quoteRun > longestQuoteRun)
                    {
                        longestQuoteRun = quoteRun;
                        _g2728._g2805((quoteRun + 1), "\"");
                    }
                }

                // The escaped text is written back so that the second pass reads it.
                lines[lineIndex] = text;

                if (closingLineIndex > -1)
                {
                    break;
                }
            }

            int openingIndex = _g650._g663(line, "\"\"\"");
            // The count of blocks already stored makes each placeholder unique until _g821 clears
            // the table. For example, the third block in a pass becomes DorbevoTextBlockTemp2.
            string placeholder = "DorbevoTextBlockTemp" + textBlocks.Count.ToString();
            textBlocks.Add(placeholder, new List<string>());
            line = _g650._g652(line, openingIndex, "\"\"\"".Length, placeholder);

            // Second pass over the content lines, closing line included. Only lines indented by at
            // least minimumIndent are cut, so a shorter blank line is kept whole.
            for (int lineIndex = index + 1; lineIndex <= closingLineIndex; lineIndex++)
            {
                string text = lines[lineIndex].TrimEnd();
                if (_g2728._g2750(text).Length >= minimumIndent)
                {
                    text = text.Substring(minimumIndent);
                }
                // A \s escape becomes one space when _g2728._g2755 flags its 's'.
                int spaceEscapeIndex = -1;
                while ((spaceEscapeIndex = _g650.ElvaLin_g661(text, "\\s", spaceEscapeIndex + 1)) > -1)
                {
                    if (_g2728._g2755(text, spaceEscapeIndex + 1))
                    {
                        text = _g650._g652(text, spaceEscapeIndex, "\\s".Length, " ");
                    }
                }
                // Escaped quotes take the target's form. Under App.ElvaLin_g16 they are doubled,
                // as a verbatim string needs, so a word escaped earlier in the first pass ends up
                // between doubled quotes. Under App._g17 without App._g18 the backslash is
                // dropped, and under App._g18 they stay escaped.
                int escapedQuoteIndex = -1;
                while ((escapedQuoteIndex = text.IndexOf("\\\"", escapedQuoteIndex + 1)) > -1)
                {
                    if (_g2728._g2755(text, escapedQuoteIndex + 1))
                    {
                        if (App.ElvaLin_g16)
                        {
                            text = _g650._g652(text, escapedQuoteIndex, 2, "\"\"");
                        }
                        else if (!App._g18 && App._g17)
                        {
                            text = text.Remove(escapedQuoteIndex, 1);
                            escapedQuoteIndex--;
                        }
                    }
                }
                // The closing line adds the target's closing delimiter, and any text after the
                // triple quote goes back onto line, so a closing line of three quotes and ';'
                // leaves the placeholder followed by ';'. When the closing line is also the first
                // content line, the piece carries both delimiters.
                if (lineIndex == closingLineIndex)
                {
                    if (!App._g18)
                    {
                        text = text.Replace("\\\\", "\\");
                    }
                    int closingIndex = _g650._g663(text, "\"\"\"");
                    line = line + text.Substring(closingIndex + "\"\"\"".Length);
                    string content = text.Substring(0, closingIndex);
                    if (App.ElvaLin_g16)
                    {
                        if (lineIndex == index + 1)
                        {
                            textBlocks[placeholder].Add("@\"" + content + "\"");
                        }
                        else
                        {
                            textBlocks[placeholder].Add(content + "\"");
                        }
                    }
                    else if (App._g18)
                    {
                        if (lineIndex == index + 1)
                        {
                            textBlocks[placeholder].Add("\"\"\"" + content + "\"\"\"");
                        }
                        else
                        {
                            textBlocks[placeholder].Add(content + "\"\"\"");
                        }
                    }
                    else if (App._g17)
                    {
                        if (lineIndex == index + 1)
                        {
                            textBlocks[placeholder].Add("LR\"(" + content + ")\"");
                        }
                        else
                        {
                            textBlocks[placeholder].Add(content + ")\"");
                        }
                    }
                }
                else
                {
                    // A single unescaped backslash at the end of a line joins it to the next
                    // without a line break. It is replaced by closing the literal, a '+', and
                    // opening a new one, so the stored pieces form one concatenated expression.
                    // Doubled backslashes are reduced to one except under App._g18.
                    bool endsWithContinuation = false;
                    if (_g650._g655(text, '\\') && !_g2728._g2755(text, text.Length - 1))
                    {
                        endsWithContinuation = true;
                    }
                    if (!App._g18)
                    {
                        text = text.Replace("\\\\", "\\");
                    }
                    if (App.ElvaLin_g16)
                    {
                        if (endsWithContinuation)
                        {
                            text = text.Substring(0, text.Length - 1) + "\" + @\"";
                        }
                        if (lineIndex == index + 1)
                        {
                            textBlocks[placeholder].Add("@\"" + text);
                        }
                        else
                        {
                            textBlocks[placeholder].Add(text);
                        }
                    }
                    else if (App._g18)
                    {
                        if (endsWithContinuation)
                        {
                            text = text.Substring(0, text.Length - 1) + "\"\"\" + \"\"\"";
                        }
                        if (lineIndex == index + 1)
                        {
                            textBlocks[placeholder].Add("\"\"\"" + text);
                        }
                        else
                        {
                            textBlocks[placeholder].Add(text);
                        }
                    }
                    else if (App._g17)
                    {
                        if (endsWithContinuation)
                        {
                            text = text.Substring(0, text.Length - 1) + ")\" + LR\"(";
                        }
                        if (lineIndex == index + 1)
                        {
                            textBlocks[placeholder].Add("LR\"(" + text);
                        }
                        else
                        {
                            textBlocks[placeholder].Add(text);
                        }
                    }
                }

                // Each consumed line, the closing one included, is marked so that _g2243 skips it.
                lines[lineIndex] = "ignore";
            }
        }
    }

    /// <summary>
    /// The placeholder names currently stored, in the dictionary's own enumeration order.
    /// </summary>
    public static IEnumerable<string> _g2250
    {
        get
        {
            return textBlocks.Keys;
        }
    }

    /// <summary>
    /// Expands every stored placeholder found in text into output and reports whether any was
    /// found. Each match appends \r\n, the text before it, and the block's lines joined by \r\n,
    /// and the search goes on in the rest. With DorbevoTextBlockTemp0 holding @"a and b", the text
    /// x = DorbevoTextBlockTemp0; appends \r\nx = @"a, then \r\nb", then the trailing ';'. Nothing
    /// is appended when no placeholder matches.
    /// </summary>
    public static bool ElvaLin_g2251(string text, StringBuilder output)
    {
        bool found = false;
        foreach (string placeholder in textBlocks.Keys)
        {
            int placeholderIndex;
            while ((placeholderIndex = _g2728._g2782(text, placeholder, 0, true)) > -1)
            {
                found = true;
                output.Append("\r\n" + text.Substring(0, placeholderIndex));
                int blockLineCount = textBlocks[placeholder].Count;
                for (int i = 0; i < blockLineCount; i++)
                {
                    if (i > 0)
                    {
                        output.Append("\r\n");
                    }
                    output.Append(textBlocks[placeholder][i]);
                }
                int afterPlaceholder = placeholderIndex + placeholder.Length;
                // A placeholder at the very end of the text leaves nothing more to search, so the
                // loop for that placeholder stops.
                if (afterPlaceholder == text.Length)
                {
                    text = "";
                    break;
                }
                text = text.Substring(afterPlaceholder);
            }
        }
        // The text after the last placeholder is written only when something matched.
        if (found)
        {
            output.Append(text);
        }
        return found;
    }

    /// <summary>
    /// True only for an exact placeholder name, not for text that merely contains one.
    /// </summary>
    public static bool _g2252(string text)
    {
        return textBlocks.ContainsKey(text);
    }
}
