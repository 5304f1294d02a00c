/*
 * Runs a line-by-line first cleanup pass over C and C++ source text and returns the kept lines
 * joined with CRLF. The text is split into a mutable list, and a loop walks it with an index it
 * can step back; steps may insert lines, overwrite consumed ones with the sentinel "ignore", or
 * rewrite a line and queue it for another pass. Preprocessor lines drive include handling,
 * include-guard removal, macro registration and expansion, and turning object-like #define values
 * into constants in one of several target forms. Typedef and using aliases go to the alias table,
 * while namespace and class stacks supply the scope strings. State carries across lines: a stored
 * continuation line, the process-only marker flags, the #if nesting level, brace depth and an
 * include-guard flag. Cancellation and some template cases end the pass early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal static partial class _g368
{
    /// <summary>Performs the first cleanup pass over the code, line by line.
    /// </summary>
    /// <returns>The cleaned up code.</returns>
    public static string _g413(string code, out int lineCount,
    bool stripLines, bool isHeaderFile, string originalFileName, string currentFileName, ref bool sawCodeStructure,
    List<string> fileNames, Copyright_LorriVik_g2906 typeAliases,
    Copyright_LorriVik_g2881 macros)
    {
        // Start tick for the optional timing report at the end; Environment.TickCount counts
        // milliseconds, so the reported duration is the elapsed milliseconds of this pass.
        int t0 = Environment.TickCount;
        // The out value must be assigned before any of the early returns below, which all leave it
        // at 0; only the normal exit at the end computes the real count.
        lineCount = 0;
        // Nesting depth of #if blocks seen so far; it is passed with every alias and macro
        // registration and to the table calls made on #elif, #else and #endif, and it drops by one
        // on each #endif.
        int conditionalLevel = 0;
        // Replaces the class-level list with a new empty one at the start of every call, so
        // nothing collected by an earlier call remains in it.
        _g400 = new List<_g395>();
        StringReplacements._g3050(ref code);
        // The pass works on a mutable list: later steps insert lines after the current one,
        // overwrite consumed entries with "ignore" and rewrite entries in place, and the loop
        // re-reads lines.Count on every iteration.
        List<string> lines = new List<string>(_g3055._g3075(code));
        _g2867.Copyright_LorriVik_g2876();
        _g409(lines);
        StringBuilder sb = new StringBuilder();
        // These four counters are subtracted from lines.Count at the end to give lineCount; blank
        // lines and brace lines are counted only outside a process-only region, while every line
        // inside a region adds to convertingLineCount.
        int blankLineCount = 0;
        int commentLineCount = 0;
        int curlyBraceCount = 0;
        // Stack handed on to the template helpers; this method itself never reads it.
        Stack<string> ifdefList = new Stack<string>();
        // Continuation state: while isMultilineConversionStoreLine is set, storedLine holds the
        // text gathered so far and the next non-blank code line is appended to it before any other
        // work. canTrimEnd picks a direct join without a space instead of a single-space join, and
        // it also keeps tabs from being expanded on the line being joined in.
        bool isMultilineConversionStoreLine = false;
        bool canTrimEnd = false;
        string storedLine = "";
        // Process-only marker state: converting is true inside a region, conversionStarted marks a
        // region that is currently suspended, and isProcessLine flags the End marker so converting
        // is cleared only after that line has been written.
        bool converting = false;
        bool conversionStarted = false;
        bool isProcessLine = false;
        int convertingLineCount = 0;
        // One FileInfo per nested include; the include calls receive the stack, and a Header File
        // End marker pops it.
        Stack<System.IO.FileInfo> nestedFilesReference = new Stack<System.IO.FileInfo>();
        bool isEnumMultipleLine = false;
        // Number of upcoming lines that bypass the editing steps; the template helper sets it
        // through a ref parameter and each line counts it down by one.
        int skipCount = 0;
        // Set on the line recognised as an include-guard #ifndef; the next non-comment line that
        // reaches the preprocessor checks copies it into afterIncludeGuard and clears it, so only
        // that one line is registered with the after-guard flag.
        bool includeGuardFound = false;
        // Name set shared by the macro expansion calls; it is cleared only after a line has been
        // expanded without being re-queued, so it survives the re-processing of a re-queued line
        // at the same index.
        HashSet<string> expandedNames = new HashSet<string>();
        // braceDepth is changed by the brace handler and, together with the namespace and class
        // stacks, is passed to every alias substitution and registration below.
        int braceDepth = 0;
        _g387<_g384> namespaces = new _g387<_g384>();
        _g387<_g385> classes = new _g387<_g385>();
        // When the option is on and a file name is known, marker lines carrying the file name are
        // added at the start and end; both begin with the input comment token, so they go through
        // the comment-line branch like any other comment.
        if (Options._g819.Copyright_LorriVik_g836 && originalFileName.Length > 0)
        {
            lines.Insert(0, App._g7 + "Dorbevo Original File Option Start:" + originalFileName);
            lines.Add(App._g7 + "Dorbevo Original File Option End:" + originalFileName);
        }
        // Read once per call; when set, each line is reported to the timing recorder and the total
        // time is reported at the end.
        bool withTimes = Copyright_LorriVik_g1136._g1148;
        // The index starts at -1 and is advanced at the top of the body, so "continue" moves on,
        // and stepping i back before a skip makes the loop visit the same index again. The bound
        // uses the current lines.Count because lines are inserted while looping.
        for (int i = -1; i < lines.Count - 1; )
        {
            // Cancellation check before each line: returns an empty result and leaves lineCount at
            // 0.
            if (App._g84)
                return "";
            _g2622.Copyright_LorriVik_g2636();
            // Reset for every line; it receives the comment split off the code part and is
            // re-attached after the line is written, or moved into generated constant code.
            string trailingComment = "";
            // Catch exception from an unexpected unforseen event:
            try {
            ++i;
            // Position after which extra lines produced from this line are inserted; each
            // insertion advances it, so several inserted pieces keep their order.
            int indexEditStart = i;
            // Trailing carriage returns and zero-width spaces are removed first, so the
            // end-of-line tests below see the real last character.
            string line = lines[i].TrimEnd('\r', '\u200B');
            // Entries overwritten with this sentinel by earlier steps produce no output and change
            // no counter, although they still count in lines.Count for lineCount.
            if (line == "ignore")
                continue;
            // A doubled semicolon at the end is reduced to one, so "x = 1;;" becomes "x = 1;",
            // unless _g3107 returns true for the last character.
            if (_g3023._g3029(line, ";;") && !_g3055._g3107(line, line.Length - 1))
                line = line.Substring(0, line.Length - 1);
            // A carriage return still present after the trim lies inside the line: the text after
            // it is inserted as the next line and only the text before it is processed now, so
            // "a", CR, "b" leaves "a" here and queues "b".
            int indexCr = line.IndexOf('\r');
            if (indexCr > -1)
            {
                ++indexEditStart;
                lines.Insert(indexEditStart, line.Substring(indexCr + 1));
                line = line.Substring(0, indexCr);
            }
            if (withTimes)
                Copyright_LorriVik_g1136._g1150(line, "CleanupPassOne", originalFileName, false);
            _g3768._g3788(ref line);
            bool skipEdit;
            // While skipCount was positive at the start of this line, the editing steps guarded by
            // skipEdit are bypassed, but the other checks still run.
            if (skipCount > 0)
            {
                --skipCount;
                skipEdit = true;
            }
            else
                skipEdit = false;
            // Comment lines get tabs replaced only in their leading whitespace, so tabs inside the
            // comment text stay; code lines get every tab replaced, except a line being joined
            // onto a backslash continuation with canTrimEnd set.
            if (_g3055._g3078(line, 0, App._g7, true, true, true))
            {
                if (_g3023._g3032(line, "\t") > -1)
                {
                    // Length of the leading whitespace; for two tabs followed by a comment this is
                    // 2, and only those two characters are expanded to the indent unit.
                    int lastSpaceIndex = line.Length - line.TrimStart().Length;
                    line = line.Substring(0, lastSpaceIndex).Replace("\t",
                    _g3768.Copyright_LorriVik_g3776) + line.Substring(lastSpaceIndex);
                }
            }
            else if (!canTrimEnd)
                line = _g3055.Copyright_LorriVik_g3096(line, "\t",
                _g3768.Copyright_LorriVik_g3776, true, false, true);
            // Marker handling is one else-if chain, so a line triggers at most one marker, and the
            // order of tests decides which state change wins.
            isProcessLine = false;
            if (!converting && _g3023._g3029(line, "Dorbevo Process Only Start"))
            {
                converting = true;
            }
            else if (conversionStarted && _g3023._g3029(line,
            "Dorbevo Process Only Suspend End"))
            {
                conversionStarted = false;
                converting = true;
            }
            else if (converting && _g3023._g3029(line, "Dorbevo Process Only End"))
            {
                isProcessLine = true;
            }
            else if (converting && line.EndsWith("Dorbevo Process Only Suspend Start"))
            {
                converting = false;
                conversionStarted = true;
            }
            else if (_g3023._g3029(line, "Dorbevo Header File End")) {
                if (nestedFilesReference.Count > 0)
                    nestedFilesReference.Pop();
                continue; }
            // Every line that reaches this point while converting adds one here, comment lines
            // included.
            if (converting)
                ++convertingLineCount;
            if (_g3055._g3078(line, 0, App._g7, true, true, true))
            {
                // For the target spelled with #If and ''' comments, "///" documentation comments
                // become ''' comments, while "////" and ordinary comments have the input comment
                // token swapped for the output one.
                if (App._g14)
                {
                    if (_g3055._g3078(line, 0, "///", true, true, true))
                    {
                        if (!_g3055._g3078(line, 0, "////", true, true, true))
                            line = _g3055.Copyright_LorriVik_g3096(line, "///", "'''", false, false, true);
                        else
                            line = _g3055.Copyright_LorriVik_g3096(line,
                            App._g7, App._g8, false, false, true);
                    }
                    else
                        line = _g3055.Copyright_LorriVik_g3096(line,
                        App._g7, App._g8, false, false, true);
                }
                // A backslash ending a line comment splices the next line into the comment, so the
                // backslash and trailing spaces are removed and the next line is prefixed with
                // "//" unless it already starts with it.
                if (_g3055._g3079(line, -1, '\\', true))
                {
                    line = line.TrimEnd('\\', ' ');
                    if (i + 1 < lines.Count &&
                    !_g3023._g3027(lines[i + 1], "//"))
                        lines[i + 1] = "//" + lines[i + 1];
                }
                // With App._g13 set, a comment line whose text starts with "#" right after the
                // output token gets an extra "/" in front of its trimmed text, placed after the
                // leading part returned by _g3073.
                if (App._g13 && _g3055._g3078(
                line, 0, App._g8 + "#", true, true, true))
                    line = _g3055._g3073(line) +
                    "/" + line.TrimStart();
                // Comment lines met while a continuation is being collected are dropped without
                // being written or counted.
                if (isMultilineConversionStoreLine)
                    continue;
                ++commentLineCount;
            }
            else
            {
                // The do/while(false) block lets any step leave with "break": with skipLine false
                // the current line is still written, with skipLine true it is discarded.
                bool skipLine = false;
                do
                {
                    // App._g2 is refreshed at several points so the catch block can report the
                    // latest form of the line.
                    App._g2 = line;
                    // The trailing comment is split off with the splitter for the active target,
                    // so the code steps below only see code; it is put back when the line is
                    // written.
                    if (App._g14)
                        _g3223._g3279(ref line, out trailingComment);
                    else
                        _g3223._g3280(ref line, out trailingComment);
                    _g3223.Copyright_LorriVik_g3321(ref line, '\'', '_');
                    if (!skipEdit)
                    {
                        // Only while editing is allowed does _g3874 get the line together with the
                        // full list and the current index.
                        _g3850._g3874(ref line, lines, i);
                        // A line continuing a stored construct: a blank one is skipped and the
                        // stored text stays waiting for the next line.
                        if (isMultilineConversionStoreLine)
                        {
                            if (line.Trim().Length == 0)
                            {
                                skipLine = true;
                                break;
                            }
                            if (canTrimEnd)
                            {
                                line = storedLine + line;
                                if (_g3023._g3029(line, "*/"))
                                {
                                    int index5 = _g3055._g3100(line, "/*", 0, false, true);
                                    if (index5 > -1)
                                    {
                                        line = _g3055._g3095(line, line.Length - 2, 2, "");
                                        line = _g3055._g3095(line, index5, 2, "//");
                                    }
                                }
                                if (App._g14)
                                    _g3223._g3279(ref line,
                                    out trailingComment);
                                else
                                    _g3223._g3280(ref line,
                                    out trailingComment);
                            }
                            else
                            {
                                // An #include arriving as a continuation goes to the include call
                                // with its flag set true; the slot becomes "ignore" and the index
                                // steps back so the loop revisits it, while the stored state is
                                // left in place. A cancelled include ends the pass with an empty
                                // result.
                                if (_g3055._g3078(line, 0, "#include", true, true, true)) {
                                    bool cancelled;
                                    _g2298._g2314(ref line,
                                    lines, i, originalFileName, currentFileName, converting, nestedFilesReference,
                                    out cancelled, true, fileNames);
                                    if (cancelled)
                                    {
                                        App._g90();
                                        return "";
                                    }
                                    lines[i] = "ignore";
                                    --i;
                                    skipLine = true;
                                    break;
                                }
                                // Ordinary continuations are joined with one space: stored
                                // "#define A" and a next line of "   1" become "#define A 1".
                                line = storedLine + " " + line.TrimStart();
                            }
                            // The stored state is cleared once it has been used, so the combined
                            // line goes through the rest of the pass as one line.
                            isMultilineConversionStoreLine = false;
                            storedLine="";
                            canTrimEnd = false;
                            App._g2 = line;
                        }
                        // GCC-style __attribute__((...)) blocks are cut out: the match of the
                        // first "(" is found and everything from the keyword through it is
                        // removed. For "int f() __attribute__((noreturn));" the keyword starts at
                        // 8 and the match is at 32, so 25 characters go and "int f() ;" remains. A
                        // keyword without "((" or without a match is passed over.
                        int indexOfAttributes = -1;
                        while ((indexOfAttributes = _g3055.Copyright_LorriVik_g3101(line,
                        "__attribute__", indexOfAttributes + 1, true)) > -1)
                        {
                            if (_g3055._g3078(line, indexOfAttributes + "__attribute__".Length,
                            "((", true, true, true)) {
                                int indexOfOpen = line.IndexOf('(', indexOfAttributes);
                                int indexOfClose = Copyright_LorriVik_g151._g159(line, indexOfOpen);
                                if (indexOfClose > -1)
                                {
                                    // Remove the __attribute__ from the code:
                                    line = line.Remove(indexOfAttributes, 1 + indexOfClose -
                                    indexOfAttributes);
                                    // Return to the same location in the code, if still possible, else
                                    // stop checking for attributes:
                                    if (indexOfAttributes + 1 > line.Length - 1)
                                        break;
                                }
                            }
                        }
                        // A line that is only "{;" becomes "{" after its leading part, and "} ;"
                        // anywhere becomes "};".
                        if (line.Trim() == "{;")
                            line = _g3055._g3073(line) + "{";
                        line = line.Replace("} ;", "};");
                        _g3055._g3103(ref line);
                        _g3223._g3308(ref line);
                        // With stripLines set, a true result from _g3309 ends the per-line work
                        // early, but the line is still written.
                        if (stripLines && _g3223._g3309(ref line))
                            break;
                    }
                    // Blank lines are written as they are and, outside a region, add to
                    // blankLineCount; a line made only of whitespace and NUL characters is written
                    // as an empty line.
                    if (line.Trim().Length == 0)
                    {
                        if (!converting)
                            ++blankLineCount;
                        break;
                    }
                    else if (line.Trim().Trim('\0').Length == 0)
                    {
                        line = "";
                        if (!converting)
                            ++blankLineCount;
                        break;
                    }
                    // Several #define directives on one line are split apart: each round cuts at
                    // the position the helper reports, inserts the tail with this line's leading
                    // part directly after this line, and keeps the head, so the pieces are
                    // processed in turn. "x; #define A 1" becomes "x;" followed by "#define A 1".
                    while (_g3055._g3104(line.TrimStart(), "#define", -1, true) > 0)
                    {
                        int indexOfHash = _g3055._g3104(line, "#define", -1, true);
                        string newLine = _g3055._g3073(line) + line.Substring(indexOfHash).Trim();
                        lines.Insert(i + 1, newLine);
                        line = line.Substring(0, indexOfHash).TrimEnd();
                        App._g2 = line;
                    }
                    // The guard flag from the previous code line is captured for the #define
                    // registrations below and cleared, so it applies to one line only.
                    bool afterIncludeGuard = includeGuardFound;
                    includeGuardFound = false;
                    bool isPreprocessorLine = false;
                    // Preprocessor lines: _DEBUG is renamed to DEBUG first, and either of the two
                    // handlers may consume the line, in which case it is discarded.
                    if (_g3055._g3078(line, 0, '#', true))
                    {
                        line = _g3055._g3097(line, "_DEBUG", "DEBUG", true, true);
                        bool handled;
                        Copyright_LorriVik_g2861._g2863(line, lines,
                        i, out handled);
                        if (handled)
                        {
                            skipLine = true;
                            break;
                        }
                        Copyright_LorriVik_g2861._g2864(line, lines,
                        i, out handled);
                        if (handled)
                        {
                            skipLine = true;
                            break;
                        }
                        // The guard name comes from "#ifndef NAME" or from the compacted form
                        // "#if!defined(NAME)", so "#if !defined( FOO_H )" yields FOO_H; any other
                        // directive gives an empty name and skips the guard check.
                        string ifndefVariableName;
                        if (_g3055._g3078(line, 0, "#ifndef ", true, true, true))
                            ifndefVariableName = line.TrimStart().Substring(
                            "#ifndef ".Length).Trim();
                        else if (_g3023._g3027(_g3023._g3024(line), "#if!defined(")) {
                            ifndefVariableName = _g3023._g3024(line).Substring(
                            "#if!defined(".Length).TrimEnd(')').Trim();
                        } else
                            ifndefVariableName = "";
                        if (ifndefVariableName.Length > 0)
                        {
                            // _g3284 looks up the line index from i + 1 that is compared with
                            // "#define NAME"; -1 skips the check.
                            int indexOfDefine = _g3223._g3284(lines, i + 1);
                            if (indexOfDefine > -1)
                            {
                                string nextLine = lines[indexOfDefine].Trim();
                                if (_g3023._g3027(nextLine, "#define"))
                                {
                                    // The candidate #define is normalised the same way as code
                                    // lines before the exact comparison, so a tab between
                                    // "#define" and the name still matches.
                                    nextLine = _g3055.Copyright_LorriVik_g3096(nextLine,
                                    "\t", _g3768.Copyright_LorriVik_g3776,
                                    true, false, true);
                                    _g3055._g3103(ref nextLine);
                                    // "#define NAME" exactly is a guard define; "#define NAME
                                    // value" counts as a conflicting define. Either one marks the
                                    // guard as found.
                                    bool isDefine = nextLine == "#define " + ifndefVariableName;
                                    bool conflictingDefine = !isDefine && _g3023._g3027(
                                    nextLine, "#define " + ifndefVariableName + " ");
                                    if (isDefine || conflictingDefine)
                                    {
                                        int indexOfEndif = _g3223._g3283(lines, i);
                                        includeGuardFound = true;
                                        // The guard is removed when its #endif directly follows
                                        // the #define, when no #endif is found, or when _g3282
                                        // returns false for the lines after the #define. The
                                        // #endif and a bare #define then become "ignore" and the
                                        // #ifndef is dropped, while a #define with a value stays
                                        // so it is still registered. Otherwise the #ifndef is
                                        // handled as an ordinary conditional.
                                        if (indexOfEndif == indexOfDefine + 1 || indexOfEndif == -1 ||
                                        !_g3223._g3282(lines, indexOfDefine + 1)) {
                                            if (indexOfEndif != -1)
                                                lines[indexOfEndif] = "ignore";
                                            if (isDefine)
                                                lines[indexOfDefine] = "ignore";
                                            skipLine = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // A directive ending in a backslash starts a continuation: it is stored
                        // without the backslash and trailing spaces, and nothing is written until
                        // the next line has been joined on.
                        if (_g3055._g3079(line, -1, '\\', true))
                        {
                            isMultilineConversionStoreLine = true;
                            storedLine = line.TrimEnd('\\', ' ');
                            skipLine = true;
                            break;
                        }
                        else if (line.Trim() == "#pragma once")
                        {
                            skipLine = true;
                            break;
                        }
                        _g3055._g3103(ref line);
                        // Include lines get macro constants and function macros expanded without
                        // the shared name set, and the temporary flag suffix removed, before the
                        // include call reads them; cancelling in that call ends the whole pass
                        // with an empty result.
                        if (_g3055._g3078(line, 0, "#include", true, true, true))
                        {
                            bool cancelled;
                            if (macros != null) {
                                bool expandedConstants;
                                macros.Copyright_LorriVik_g2901(ref line, null,
                                out expandedConstants);
                                bool expandedFunctions;
                                macros._g2902(ref line, null,
                                out expandedFunctions);
                            }
                            // File include names can't have the temporary workaround string in them:
                            _g2867._g2879(ref line);
                            line = line.Replace("DorbevoTempFlag_", "");
                            _g2298._g2314(ref line, lines,
                            i, originalFileName, currentFileName, converting, nestedFilesReference,
                            out cancelled, false, fileNames);
                            if (cancelled)
                            {
                                App._g90();
                                return "";
                            }
                        }
                        else {
                            // Blocks opened by "#if 0" or "#elif 0" are handed with the line list
                            // and index to _g514.
                            if (line.Trim() == "#if 0" || line.Trim() == "#elif 0")
                                _g452._g514(lines, i);
                            _g3850.Copyright_LorriVik_g3861(ref line);
                            // #error lines leave the pass here and are written without the later
                            // steps.
                            if (_g3055._g3078(line, 0, "#error", true, true, true))
                                break;
                        }
                        // The calls above may turn the line into the sentinel, which is then
                        // discarded; a line that now starts with the output comment token is
                        // written without further work.
                        if (line == "ignore")
                        {
                            skipLine = true;
                            break;
                        }
                        if (_g3055._g3078(line, 0, App._g8, true, true,
                        true))
                            break;
                        // Marks the line for the conditional-level tracking and #define handling
                        // further down and keeps it out of the declaration steps.
                        isPreprocessorLine = true;
                    }
                    // Macro expansion runs on every line except #define, #undef and #if or #elif
                    // in the spelling of the active target; "#undefine " lines are excluded only
                    // when App._g13, App._g15 or App._g34 is set.
                    if (!_g3055._g3078(line, 0, "#define ", true, true, true))
                        if (!App._g13 && !App._g15 && !App._g34 || !_g3055._g3078(
                        line, 0, "#undefine ", true, true, true))
                            if (!_g3055._g3078(line, 0, "#undef ", true, true, true))
                                if (App._g14 && !_g3055._g3078(
                                line, 0, "#If", true, true, true) && !_g3055._g3078(line, 0,
                                "#ElseIf ", true, true, true) || !App._g14 &&
                                !_g3055._g3078(line, 0, "#if", true, true, true) && !_g3055._g3078(
                                line, 0, "#elif ", true, true, true))
                                {
                                    string originalLine = line;
                                    bool checkDecl = false;
                                    if (macros != null)
                                    {
                                        bool expandedConstants;
                                        bool expandedFunctions;
                                        // Constant and function-like macros are expanded in rounds
                                        // until a round changes nothing, since one expansion can
                                        // bring in another macro name; the cancel flag is checked
                                        // before each round.
                                        do
                                        {
                                            if (App._g84)
                                                return "";
                                            macros.Copyright_LorriVik_g2901(ref line,
                                            expandedNames,
                                            out expandedConstants);
                                            if (expandedConstants)
                                                checkDecl = true;
                                            macros._g2902(ref line,
                                            expandedNames,
                                            out expandedFunctions);
                                            if (expandedFunctions)
                                                checkDecl = true;
                                        } while (expandedConstants ||
                                        expandedFunctions);
                                    }
                                    _g2867._g2878(ref line);
                                    // If any expansion changed the line, the result is written
                                    // back into lines[i] with its trailing comment and the index
                                    // steps back, so the expanded text goes through the whole pass
                                    // again from the top; inside a typedef the "##" paste
                                    // operators are removed first.
                                    if (checkDecl && line != originalLine)
                                    {
                                        if (_g3055._g3078(line, 0, "typedef ", true, true, true))
                                            line = _g3055.Copyright_LorriVik_g3096(line,
                                            "##", "", true, true, true);
                                        if (trailingComment.Length > 0)
                                            lines[i] = line + " " + App._g7 +
                                            trailingComment;
                                        else
                                            lines[i] = line;
                                        --i;
                                        skipLine = true;
                                        break;
                                    }
                                    // Reached only when the line was not re-queued, so the name
                                    // set is kept across a re-queued line and its second pass.
                                    expandedNames.Clear();
                                }
                    if (!isPreprocessorLine)
                    {
                        // Non-directive lines get the line call that takes the multi-line enum
                        // state first.
                        Copyright_LorriVik_g451(ref line, isEnumMultipleLine);
                        // Removes the space between each of three keywords held by _g1070 and a
                        // following colon, so "K :" becomes "K:".
                        line = _g3055._g3097(line, _g1070._g1108 + " :", _g1070._g1108 + ":", false, true);
                        line = _g3055._g3097(line, _g1070.Copyright_LorriVik_g1106 + " :",
                        _g1070.Copyright_LorriVik_g1106 + ":", false, true);
                        line = _g3055._g3097(line, _g1070._g1107 + " :", _g1070._g1107 + ":", false, true);
                        // The next code line is found from i + 1 and stripped of its trailing
                        // comment; when there is none, nextLine stays empty and nextLineIndex is
                        // -1.
                        string nextLine = "";
                        int nextLineIndex = _g3223.Copyright_LorriVik_g3286(
                        lines, i + 1, true);
                        if (nextLineIndex > -1)
                        {
                            nextLine = lines[nextLineIndex].Trim();
                            string nextLineComment;
                            if (App._g14)
                                _g3223._g3279(ref nextLine,
                                out nextLineComment);
                            else
                                _g3223._g3280(ref nextLine,
                                out nextLineComment);
                        }
                        bool startsWithTemplate;
                        int templateIndex, semicolonIndex;
                        // A line starting with "template" whose next non-space character is "<" is
                        // treated as a template head.
                        if (_g3055._g3078(line, 0, "template", true, true, true) && _g3055.Copyright_LorriVik_g3116(
                        line.TrimStart(), "template".Length) == '<') {
                            // A template head followed by a "concept " line is reported as not
                            // converted and rewritten by _g3268; the concept lines from
                            // nextLineIndex onward are joined into one comment line until a line
                            // ends in ";" outside braces, and the joined-in lines after the first
                            // become "ignore".
                            if (nextLineIndex > -1 &&
                            _g3023._g3027(nextLine, "concept "))
                            {
                                _g2622._g2644(_g344.ConceptsNotConverted);
                                line = _g3223._g3268(line);
                                string newLine = App._g7;
                                for (int j = nextLineIndex; j < lines.Count;
                                j++)
                                {
                                    string line1 = lines[j].TrimEnd();
                                    if (j > nextLineIndex)
                                        newLine = newLine + line1.TrimStart();
                                    else
                                        newLine = newLine + line1;
                                    if (j > nextLineIndex)
                                        lines[j] = "ignore";
                                    if (_g3023.Copyright_LorriVik_g3026(line1, ';') &&
                                    !Copyright_LorriVik_g151._g170(newLine, newLine.Length - 1, _g149.Curly)) {
                                        lines[nextLineIndex] = newLine;
                                        break;
                                    }
                                }
                                // Leaves the do block, so the rewritten template head is still
                                // written.
                                break;
                            }
                            else
                                _g447(ref line, lines, i, ref nextLine,
                                ref nextLineIndex, ref trailingComment);
                        }
                        // _g424 inspects the line with its following line and reports whether it
                        // starts a template and where a template position and a semicolon lie; -1
                        // means not found.
                        _g424(ref line, nextLine, lines, i, ref nextLineIndex,
                        ifdefList, isEnumMultipleLine, out startsWithTemplate, out templateIndex,
                        out semicolonIndex);
                        // A template start on the last line has nothing to continue with, so it is
                        // reported as invalid syntax and rewritten by _g3268.
                        if (startsWithTemplate && i == lines.Count - 1)
                        {
                            _g2622._g2644(_g344.InvalidSyntax);
                            line = _g3223._g3268(line);
                            startsWithTemplate = false;
                        }
                        if (startsWithTemplate && semicolonIndex > -1)
                        {
                            bool isForwardDeclaration;
                            // _g444 receives i by reference and may move the loop index; when it
                            // returns true the line is dropped together with its trailing comment.
                            if (_g444(line, lines, ref i,
                            semicolonIndex, out isForwardDeclaration))
                            {
                                if (trailingComment.Length > 0)
                                    trailingComment = "";
                                _g2622._g2637(sb);
                                skipLine = true;
                                break;
                            }
                            else if (isForwardDeclaration)
                            {
                                if (converting)
                                {
                                    converting = false;
                                    _g414(line, lines, i, sb, nestedFilesReference);
                                    skipLine = true;
                                    break;
                                }
                                else
                                {
                                    App.Copyright_LorriVik_g86(line.TrimStart(),
                                    originalFileName);
                                    return _g2924._g2929(line.TrimStart(), originalFileName);
                                }
                            }
                        }
                        // When a template position was found, _g985 takes the rest of the line and
                        // may set skipCount to keep the following lines from being edited.
                        if (templateIndex > -1)
                            _g982._g985(ref line, templateIndex, lines,
                            i, ref skipCount, ref trailingComment,
                            ifdefList);
                        else if (lines.Count > i + 1 && nextLine.Length > 0)
                        {
                            if (startsWithTemplate)
                            {
                                // When comment or blank lines lie between them and the first line
                                // after this one is an #if, #elif, #else, #endif or #define
                                // outside a multi-line enum, the join is abandoned: inside a
                                // region conversion stops and _g414 takes over, outside one the
                                // pass returns early.
                                if (nextLineIndex > i + 1)
                                {
                                    int indexOfDefinition = _g3223._g3284(lines, i + 1);
                                    string stringDefinitionStart = _g3023._g3024(
                                    lines[indexOfDefinition]);
                                    if (_g3023._g3025(stringDefinitionStart, '#') && !
                                    isEnumMultipleLine)
                                    {
                                        if (
                                        _g3023._g3027(stringDefinitionStart, "#if") || _g3023._g3027(
                                        stringDefinitionStart, "#elif") || _g3023._g3027(
                                        stringDefinitionStart, "#else") || _g3023._g3027(
                                        stringDefinitionStart, "#endif") || _g3023._g3027(
                                        stringDefinitionStart, "#define")) {
                                            if (converting)
                                            {
                                                converting = false;
                                                _g414(line, lines, i, sb,
                                                nestedFilesReference);
                                                isMultilineConversionStoreLine = false;
                                                storedLine = "";
                                                canTrimEnd = false;
                                                skipLine = true;
                                                break;
                                            }
                                            else
                                            {
                                                App.Copyright_LorriVik_g86(line.TrimStart(
                                                ), originalFileName);
                                                return _g2924._g2929(line.TrimStart(), originalFileName);
                                            }
                                        }
                                    }
                                }
                                // A line ending in a quote whose next line starts with a quote
                                // gets " + ", so split string literals are concatenated: "ab"
                                // followed by "cd"; becomes "ab" +  "cd"; after the single-space
                                // join.
                                if (_g3023._g3029(line, "\""))
                                {
                                    if (_g3023._g3027(
                                    nextLine, "\""))
                                        line += " + ";
                                } else if (_g3023.Copyright_LorriVik_g3026(line, '\\'))
                                {
                                    if (App._g14 && _g3055._g3109(
                                    line, line.Length - 1) || !App._g14 && _g3055._g3108(
                                    line, line.Length - 1))
                                    {
                                        canTrimEnd = true;
                                        line = line.Substring(0, line.Length - 1);
                                    }
                                    else if (_g3055._g3118(line, line.Length - 2) == Convert.ToChar(
                                    "\""))
                                        line = line.TrimEnd('\\',
                                        ' ') + " + ";
                                    else
                                        line = line.TrimEnd('\\');
                                }
                                // The line is held in storedLine and its trailing comment is
                                // dropped; _g2637 writes into sb before the line is skipped.
                                isMultilineConversionStoreLine = true;
                                storedLine = line;
                                if (trailingComment.Length > 0)
                                    trailingComment = "";
                                _g2622._g2637(sb);
                                skipLine = true;
                                break;
                            }
                            else
                            {
                                // Leftover continuation state is cleared when this line does not
                                // start a template.
                                isMultilineConversionStoreLine = false;
                                storedLine="";
                                canTrimEnd = false;
                            }
                        }
                        // Seeing "using namespace std;" sets the class-level flag _g375.
                        if (line.TrimStart() == "using namespace std;")
                            _g375 = true;
                        _g3223.Copyright_LorriVik_g3266(ref line);
                        // Multi-line enum state ends on a line that is only "}" or "};" and begins
                        // when both _g594 and _g1024 accept the line.
                        if (isEnumMultipleLine)
                        {
                            if (line.Trim() == "};" || line.Trim() == "}")
                                isEnumMultipleLine = false;
                        }
                        else if (_g588._g594(line) && _g1019._g1024(line, lines, i))
                            isEnumMultipleLine = true;
                        // An opening-brace line, or one accepted by _g1020, adds to
                        // curlyBraceCount outside a region, goes to the brace handler with
                        // braceDepth and the scope stacks, and is then written.
                        if (line.Trim() == "{" || _g1019._g1020(line.Trim()))
                        {
                            if (!converting)
                                ++curlyBraceCount;
                            Copyright_LorriVik_g446(ref line, typeAliases, ref braceDepth,
                            namespaces, classes, lines, i);
                            break;
                        }
                    }
                    App._g2 = line;
                    // Every line except a #define gets _g417; with App._g12 set, _g2759 runs as
                    // well.
                    if (!_g3055._g3078(line, 0, "#define", true, true, true))
                        _g417(ref line);
                    if (App._g12)
                        _g2708._g2759(ref line);
                    // On #if the level rises; on #elif, #else and #endif the alias and macro
                    // tables are told the current level first, and #endif lowers it only
                    // afterwards, so those calls see the level of the block being closed.
                    if (isPreprocessorLine) {
                        string stringIf, stringElse, stringElseif, stringEndif;
                        if (App._g14)
                        {
                            stringIf = "#If";
                            stringElse = "#Else";
                            stringElseif = "#ElseIf";
                            stringEndif = "#End If";
                        }
                        else
                        {
                            stringIf = "#if";
                            stringElse = "#else";
                            stringElseif = "#elif";
                            stringEndif = "#endif";
                        }
                        if (_g3055._g3078(line, 0, stringIf, true, true, true))
                            ++conditionalLevel;
                        else if (_g3055._g3078(line, 0, stringElseif, true, true, true) || line.Trim() == stringElse)
                        {
                            typeAliases._g2920(conditionalLevel);
                            if (macros != null)
                            {
                                macros._g2897(conditionalLevel);
                                macros._g2898(conditionalLevel);
                            }
                        }
                        else if (_g3055._g3078(line, 0, stringEndif, true, true, true))
                        {
                            typeAliases._g2920(conditionalLevel);
                            if (macros != null)
                            {
                                macros._g2897(conditionalLevel);
                                macros._g2898(conditionalLevel);
                            }
                            --conditionalLevel;
                        }
                        // #define lines end in one of three ways: registered as a macro, turned
                        // into a constant, or written unchanged.
                        if (_g3055._g3078(line, 0, "#define ", true, true, true))
                        {
                            // With this option on, "#define TRUE 1" and "#define FALSE 0" are
                            // discarded, compared with all whitespace removed.
                            if (Options._g819._g823) {
                                string compactLine = _g3023._g3024(line);
                                if (compactLine == "#defineTRUE1" ||
                                compactLine == "#defineFALSE0")
                                {
                                    skipLine = true;
                                    break;
                                }
                            }
                            // defineVariableInitCode is the trimmed text after "#define ", and
                            // defineVariableName is the name read from its start by _g2330.
                            int indexOfDefineType = _g3023._g3032(line, "#define ");
                            string defineVariableInitCode = line.Substring(indexOfDefineType +
                            "#define ".Length).Trim();
                            string defineVariableName = _g2320._g2330(defineVariableInitCode,
                            0);
                            // indexOfParenthesis holds where the name occurs; a "(" right after
                            // the name marks a function-like macro. For "#define SQR(x) ((x)*(x))"
                            // the name is at 0, "(" at 3 and its match at 5.
                            int indexOfParenthesis = _g3055._g3100(defineVariableInitCode,
                            defineVariableName, 0, false, true);
                            bool macroHandled = false;
                            if (indexOfParenthesis + defineVariableName.Length <
                            defineVariableInitCode.Length && _g3055.Copyright_LorriVik_g3116(
                            defineVariableInitCode, indexOfParenthesis + defineVariableName.Length) ==
                            '(') {
                                int indexOfOpenParenthesis = defineVariableInitCode.IndexOf('(');
                                int indexOfCloseParenthesis = Copyright_LorriVik_g151._g159(defineVariableInitCode,
                                indexOfOpenParenthesis);
                                // The function form is used when the first "(" directly follows
                                // the name or when something follows its match.
                                if (indexOfCloseParenthesis > -1 && (indexOfOpenParenthesis ==
                                indexOfParenthesis + defineVariableName.Length ||
                                indexOfCloseParenthesis + 1 < defineVariableInitCode.Length))
                                {
                                    // With function-macro support on, the parameters are split on
                                    // commas and trimmed; "..." marks a variadic macro, and a
                                    // parameter found as a substring of the body marks the body as
                                    // using parameters. For SQR, x occurs in "((x)*(x))".
                                    if (Options._g819._g840)
                                    {
                                        string macroValueString = defineVariableInitCode.Substring(
                                        indexOfCloseParenthesis + 1).Trim();
                                        bool isVariableArgsMacro = false;
                                        string macroFunctionArgsString = Copyright_LorriVik_g151.Copyright_LorriVik_g156(
                                        defineVariableInitCode, indexOfOpenParenthesis,
                                        indexOfCloseParenthesis);
                                        bool macroFunctionUsesArgs = false;
                                        string[] macroFunctionArgs;
                                        if (macroFunctionArgsString.Trim().Length > 0)
                                        {
                                            macroFunctionArgs = _g3055._g3099(macroFunctionArgsString,
                                            ',', false);
                                            for (int j = 0; j < macroFunctionArgs.Length; ++j)
                                            {
                                                macroFunctionArgs[j] = macroFunctionArgs[j].Trim();
                                                if (macroFunctionArgs[j] == "...")
                                                    isVariableArgsMacro = true;
                                                else if (macroValueString.Contains(macroFunctionArgs[j
                                                ]))
                                                    macroFunctionUsesArgs = true;
                                            }
                                        }
                                        else
                                            macroFunctionArgs = null;
                                        // An empty body is registered as it is; a body that uses a
                                        // parameter, or a macro with an empty parameter list, is
                                        // registered after every occurrence of its own name in the
                                        // body gets the temporary flag suffix, which is removed
                                        // again before output. A body that uses none of its
                                        // parameters is not handled here and continues to the
                                        // constant handling below.
                                        if (macroValueString.Length == 0)
                                        {
                                            if (macros != null)
                                                macros._g2900(defineVariableName, macroFunctionArgs,
                                                macroValueString, isVariableArgsMacro, converting,
                                                conditionalLevel, afterIncludeGuard);
                                            line = App._g2;
                                            macroHandled = true;
                                        }
                                        else if (macroFunctionUsesArgs || macroFunctionArgs == null) {
                                            macroValueString = _g3055._g3097(macroValueString,
                                            defineVariableName, defineVariableName +
                                            "DorbevoTempFlag_", true, true);
                                            if (macros != null)
                                                macros._g2900(defineVariableName, macroFunctionArgs,
                                                macroValueString, isVariableArgsMacro, converting,
                                                conditionalLevel, afterIncludeGuard);
                                            line = App._g2;
                                            macroHandled = true;
                                        }
                                    }
                                    else
                                    {
                                        // With function-macro support off, the directive is
                                        // reported when that option is set and is otherwise
                                        // written as it is.
                                        if (Options._g819._g842)
                                            _g2622._g2644(
                                            _g344.DefineMacroIgnored);
                                        macroHandled = true;
                                    }
                                }
                            }
                            if (macroHandled)
                                break;
                            else if (defineVariableInitCode == defineVariableName) {
                                if (macros != null)
                                    macros._g2899(defineVariableName, "", converting, conditionalLevel,
                                    false, afterIncludeGuard);
                                break;
                            }
                            // Constants inside a scope that classes._g392 reports as private
                            // become an in-place "static constexpr" line; the others use the
                            // access word in the casing of the target.
                            bool isPrivate = classes._g392;
                            string accessModifier;
                            if (App._g14)
                            {
                                if (isPrivate)
                                    accessModifier = "Private";
                                else
                                    accessModifier = "Public";
                            }
                            else if (isPrivate)
                                accessModifier = "private";
                            else
                                accessModifier = "public";
                            // defineValue is everything after the name; an empty value stops here
                            // and the directive is written as it is.
                            string defineValue = defineVariableInitCode.Substring(
                            defineVariableName.Length).Trim();
                            string constantInitCode = "";
                            if (defineValue.Length <= 0)
                                break;
                            bool isConstantDeclaration = false;
                            string initCodeComment = "";
                            // Type aliases in the value are replaced using the current scope
                            // string, brace depth and stack states before the value is classified.
                            typeAliases.Copyright_LorriVik_g2921(ref defineValue, false,
                            _g408(namespaces, classes), braceDepth, namespaces._g393, classes._g393);
                            // Values are classified in order: string (by _g3084 or _g439),
                            // character, a type that _g2747 recognises, then numbers. Each class
                            // produces either initCodeComment for a private scope or
                            // constantInitCode in one of the target forms: "const" with a
                            // semicolon, "Const ... As", "static final", or a plain "name =
                            // value".
                            if (_g3055._g3084(defineValue) || _g439(ref defineValue))
                            {
                                isConstantDeclaration = true;
                                if (isPrivate)
                                {
                                    if (App.Copyright_LorriVik_g31 ||
                                    App._g32 || App.Copyright_LorriVik_g36)
                                        initCodeComment = "static constexpr string " +
                                        defineVariableName + " = " + defineValue + ";";
                                    else
                                        initCodeComment = "static constexpr String " +
                                        defineVariableName + " = " + defineValue + ";";
                                }
                                else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                    constantInitCode = accessModifier + " const string " +
                                    defineVariableName + " = " + defineValue + ";";
                                else if (App._g28)
                                    constantInitCode = accessModifier + " Const " +
                                    defineVariableName + " As String = " + defineValue;
                                else if (App._g30)
                                    constantInitCode = accessModifier + " static final String " +
                                    defineVariableName + " = " + defineValue + ";";
                                else if (App._g32)
                                    constantInitCode = defineVariableName + " = " + defineValue;
                            }
                            else if (_g3055._g3080(defineValue))
                            {
                                isConstantDeclaration = true;
                                if (isPrivate)
                                {
                                    if (App._g28)
                                        initCodeComment = "static constexpr Char " +
                                        defineVariableName + " = " + defineValue + ";";
                                    else
                                        initCodeComment = "static constexpr char " +
                                        defineVariableName + " = " + defineValue + ";";
                                }
                                else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                    constantInitCode = accessModifier + " const char " +
                                    defineVariableName + " = " + defineValue + ";";
                                else if (App._g28)
                                    constantInitCode = accessModifier + " Const " +
                                    defineVariableName + " As Char = " + defineValue;
                                else if (App._g30)
                                    constantInitCode = accessModifier + " static final char " +
                                    defineVariableName + " = " + defineValue + ";";
                                else if (App._g32)
                                    constantInitCode = defineVariableName + " = " + defineValue;
                            }
                            else if (_g2708._g2747(defineValue)) {
                                isConstantDeclaration = true;
                                bool typeErased;
                                string constantType = _g3492._g3567(_g2708._g2769(defineValue, out typeErased));
                                if (isPrivate)
                                    initCodeComment = "static constexpr " + constantType + " " +
                                    defineVariableName + " = " + defineValue +
                                    ";";
                                else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                    constantInitCode = accessModifier + " const " + constantType + " " +
                                    defineVariableName + " = " + defineValue +
                                    ";";
                                else if (App._g28)
                                    constantInitCode = accessModifier + " Const " + defineVariableName + " As " + constantType + " = " + defineValue;
                                else if (App._g30)
                                    constantInitCode = accessModifier + " static final " + constantType + " " +
                                    defineVariableName + " = " + defineValue +
                                    ";";
                                else if (App._g32)
                                    constantInitCode = defineVariableName + " = " + defineValue;
                            }
                            else
                            {
                                // The suffix and cast checks below run only when hasValidMath is
                                // set. Suffixes are tried longest first, ULL before UL or LU
                                // before U, and LL before L, because "10ULL" also ends in "LL" and
                                // "L"; a U suffix counts as UL, and an F suffix is detected but
                                // left on the value.
                                bool hasValidMath = _g3055._g3088(defineValue,
                                "+-*/%() .0123456789");
                                bool isInt = false, isFloat = false,
                                isULL = false, isUL = false, isLL = false,
                                isL = false;
                                // Most likely would be constant by now, but must go
                                // through this process to remove the type suffix, if any:
                                if (hasValidMath)
                                {
                                    isInt = _g2708.Copyright_LorriVik_g2711(defineValue);
                                    if (!isInt)
                                    {
                                        // Each suffix is accepted only when _g3088 returns false
                                        // for the rest of the value against "-.0123456789";
                                        // "10ULL" gives the rest "10", so defineValue becomes "10"
                                        // with isULL set.
                                        if (_g3055._g3079(defineValue, -1, "F", false, true,
                                        false) && !_g3055._g3088(defineValue.Substring(0,
                                        defineValue.Length - 1), "-.0123456789"))
                                            isFloat = true;
                                        else if (_g3055._g3079(defineValue, -1, "ULL",
                                        false, true, false) && !
                                        _g3055._g3088(defineValue.Substring(0,
                                        defineValue.Length - 3), "-.0123456789")) {
                                            isULL = true;
                                            defineValue = defineValue.Substring(0,
                                            defineValue.Length - 3);
                                        } else if ((_g3055._g3079(defineValue, -1,
                                        "UL", false, true, false) || _g3055._g3079(
                                        defineValue, -1, "LU", false, true, false)) && !
                                        _g3055._g3088(defineValue.Substring(0,
                                        defineValue.Length - 2), "-.0123456789")) {
                                            isUL = true;
                                            defineValue = defineValue.Substring(0,
                                            defineValue.Length - 2);
                                        } else if (_g3055._g3079(defineValue, -1,
                                        "U", false, true, false) && !
                                        _g3055._g3088(defineValue.Substring(0,
                                        defineValue.Length - 1), "-.0123456789")) {
                                            isUL = true;
                                            defineValue = defineValue.Substring(0,
                                            defineValue.Length - 1);
                                        } else if (_g3055._g3079(defineValue, -1,
                                        "LL", false, true, false) && !
                                        _g3055._g3088(defineValue.Substring(0,
                                        defineValue.Length - 2), "-.0123456789")) {
                                            isLL = true;
                                            defineValue = defineValue.Substring(0,
                                            defineValue.Length - 2);
                                        } else if (_g3055._g3079(defineValue, -1,
                                        "L", false, true, false) && !
                                        _g3055._g3088(defineValue.Substring(0,
                                        defineValue.Length - 1), "-.0123456789")) {
                                            isL = true;
                                            defineValue = defineValue.Substring(0,
                                            defineValue.Length - 1);
                                        } else if (_g3023._g3025(defineValue, '(')) {
                                            if (_g3023._g3027(defineValue, "(unsigned long long)") && defineValue !=
                                            "(unsigned long long)")
                                            {
                                                string newValue = defineValue.Substring(
                                                "(unsigned long long)".Length);
                                                if (!_g3055._g3088(newValue, "-0123456789")) {
                                                    isULL = true;
                                                    defineValue = newValue;
                                                }
                                            }
                                            else if (_g3023._g3027(defineValue, "(unsigned long)") && defineValue !=
                                            "(unsigned long)")
                                            {
                                                string newValue = defineValue.Substring(
                                                "(unsigned long)".Length);
                                                if (!_g3055._g3088(newValue, "-0123456789")) {
                                                    isUL = true;
                                                    defineValue = newValue;
                                                }
                                            }
                                            else if (_g3023._g3027(defineValue, "(unsigned)") &&
                                            defineValue != "(unsigned)") {
                                                string newValue = defineValue.Substring(
                                                "(unsigned)".Length);
                                                if (!_g3055._g3088(newValue, "-0123456789")) {
                                                    isUL = true;
                                                    defineValue = newValue;
                                                }
                                            } else if (_g3023._g3027(defineValue, "(long long)") && defineValue !=
                                            "(long long)") {
                                                string newValue = defineValue.Substring(
                                                "(long long)".Length);
                                                if (!_g3055._g3088(newValue, "-0123456789")) {
                                                    isLL = true;
                                                    defineValue = newValue;
                                                }
                                            } else if (_g3023._g3027(defineValue, "(long)") &&
                                            defineValue != "(long)") {
                                                string newValue = defineValue.Substring(
                                                "(long)".Length);
                                                if (!_g3055._g3088(newValue, "-0123456789")) {
                                                    isL = true;
                                                    defineValue = newValue;
                                                }
                                            }
                                        }
                                    }
                                }
                                // When no suffix or cast was found while hasValidMath is set, the
                                // value is registered as a value macro with the after-guard flag
                                // and no constant is produced.
                                if (!isInt && !isFloat && !isULL && !isUL && !isLL &&
                                !isL && hasValidMath)
                                {
                                    if (macros != null)
                                        macros._g2899(defineVariableName, defineValue,
                                        converting, conditionalLevel, true, afterIncludeGuard);
                                    line = App._g2;
                                }
                                else if (isFloat)
                                {
                                    isConstantDeclaration = true;
                                    if (isPrivate)
                                    {
                                        if (App._g28)
                                            initCodeComment = "static constexpr Single " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                        else
                                            initCodeComment = "static constexpr float " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                    }
                                    else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                        constantInitCode = accessModifier + " const float " + defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g28)
                                        constantInitCode = accessModifier + " Const " +
                                        defineVariableName + " As Single = " + defineValue;
                                    else if (App._g30)
                                        constantInitCode = accessModifier + " static final float " +
                                        defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g32)
                                        constantInitCode = defineVariableName + " = " + defineValue;
                                }
                                else if (isInt || defineValue.IndexOf('.') > -1)
                                {
                                    isConstantDeclaration = true;
                                    if (isPrivate)
                                    {
                                        if (App._g28)
                                            initCodeComment = "static constexpr Double " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                        else
                                            initCodeComment = "static constexpr double " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                    }
                                    else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                        constantInitCode = accessModifier + " const double " + defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g28)
                                        constantInitCode = accessModifier + " Const " +
                                        defineVariableName + " As Double = " + defineValue;
                                    else if (App._g30)
                                        constantInitCode = accessModifier + " static final double " +
                                        defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g32)
                                        constantInitCode = defineVariableName + " = " + defineValue;
                                }
                                else if (isULL)
                                {
                                    isConstantDeclaration = true;
                                    if (isPrivate)
                                    {
                                        if (App.Copyright_LorriVik_g31 || App._g32 || App.Copyright_LorriVik_g36)
                                            initCodeComment = "static constexpr ulong " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                        else if (App._g28)
                                            initCodeComment = "static constexpr ULong " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                        else if (App._g30)
                                            initCodeComment = "static constexpr long " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                    }
                                    else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                        constantInitCode = accessModifier + " const ulong " + defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g28)
                                        constantInitCode = accessModifier + " Const " +
                                        defineVariableName + " As ULong = " + defineValue;
                                    else if (App._g30)
                                        constantInitCode = accessModifier + " static final long " +
                                        defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g32)
                                        constantInitCode = defineVariableName + " = " + defineValue;
                                }
                                else if (isUL)
                                {
                                    isConstantDeclaration = true;
                                    if (isPrivate)
                                    {
                                        if (App._g28)
                                            initCodeComment = "static constexpr UInteger " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                        else if (App._g30)
                                            initCodeComment = "static constexpr int " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                        else
                                            initCodeComment = "static constexpr uint " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                    }
                                    else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                        constantInitCode = accessModifier + " const uint " + defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g28)
                                        constantInitCode = accessModifier + " Const " +
                                        defineVariableName + " As UInteger = " + defineValue;
                                    else if (App._g30)
                                        constantInitCode = accessModifier + " static final int " +
                                        defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g32)
                                        constantInitCode = defineVariableName + " = " + defineValue;
                                }
                                else if (isLL) {
                                    isConstantDeclaration = true;
                                    if (isPrivate)
                                    {
                                        if (App._g28)
                                            initCodeComment = "static constexpr Long " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                        else
                                            initCodeComment = "static constexpr long " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                    }
                                    else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                        constantInitCode = accessModifier + " const long " + defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g28)
                                        constantInitCode = accessModifier + " Const " +
                                        defineVariableName + " As Long = " + defineValue;
                                    else if (App._g30)
                                        constantInitCode = accessModifier + " static final long " +
                                        defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g32)
                                        constantInitCode = defineVariableName + " = " + defineValue;
                                }
                                else
                                {
                                    isConstantDeclaration = true;
                                    defineValue = _g3223._g3304(defineValue.Trim());
                                    if (isPrivate)
                                    {
                                        if (App._g28)
                                            initCodeComment = "static constexpr Integer " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                        else
                                            initCodeComment = "static constexpr int " +
                                            defineVariableName + " = " + defineValue +
                                            ";";
                                    }
                                    else if (App.Copyright_LorriVik_g31 || App.Copyright_LorriVik_g36)
                                        constantInitCode = accessModifier + " const int " + defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g28)
                                        constantInitCode = accessModifier + " Const " +
                                        defineVariableName + " As Integer = " + defineValue;
                                    else if (App._g30)
                                        constantInitCode = accessModifier + " static final int " +
                                        defineVariableName + " = " + defineValue +
                                        ";";
                                    else if (App._g32)
                                        constantInitCode = defineVariableName + " = " + defineValue;
                                }
                            }
                            // A value that produced no constant leaves the directive to be written
                            // as it is.
                            if (!isConstantDeclaration)
                                break;
                            string engagedLine;
                            // In a private scope the directive line is replaced in place by
                            // initCodeComment after its leading part, or after one indent unit
                            // when there is none, and nothing is stored.
                            if (isPrivate && initCodeComment.Length > 0)
                            {
                                engagedLine = _g3055._g3073(line);
                                if (engagedLine.Length == 0)
                                    engagedLine = _g3768.Copyright_LorriVik_g3776;
                                line = engagedLine + initCodeComment;
                                break;
                            }
                            else if (trailingComment.Length > 0) {
                                constantInitCode += " " + App._g8 + trailingComment;
                                trailingComment = "";
                            }
                            string caseSensePrefix;
                            // When _g2384 supplies a prefix for the name, occurrences of the name
                            // in the constant code are replaced by that prefix.
                            if (_g2334._g2384(defineVariableName, out caseSensePrefix))
                                constantInitCode = _g3055._g3097(constantInitCode,
                                defineVariableName, caseSensePrefix, true, true);
                            // With App._g38 set the constant code is not stored and the line
                            // becomes "#define NAME" or, without App._g12, "#Const NAME = True".
                            // Otherwise the code is stored through _g2877 and the line is reduced
                            // to "#define NAME" under App._g34 or dropped.
                            if (App._g38)
                            {
                                if (App._g12)
                                {
                                    line = _g3055._g3073(line) +
                                    "#define " + defineVariableName;
                                    break;
                                }
                                else
                                {
                                    line = _g3055._g3073(line) +
                                    "#Const " + defineVariableName + " = True";
                                    break;
                                }
                            }
                            else
                            {
                                _g2867._g2877(defineVariableName, constantInitCode, "");
                                if (App._g34)
                                {
                                    line = _g3055._g3073(line) +
                                    "#define " + defineVariableName;
                                    break;
                                }
                                skipLine = true;
                                break;
                            }
                        }
                    }
                    // "decltype (" is tightened to "decltype(" on every line that reaches here.
                    line = _g3055._g3097(line, "decltype (", "decltype(", true, true);
                    // An alias "using New = Old;" without parentheses and not directly after a
                    // template line is rewritten as a typedef, so "using Size = unsigned int;"
                    // becomes "typedef unsigned int Size;".
                    if (_g3055._g3078(line, 0, "using ", true, true, true))
                    {
                        string declaration =
                        line.Trim().Substring("using".Length).Trim().TrimEnd(';').TrimEnd();
                        int equalIndex = declaration.IndexOf('=');
                        if (equalIndex > -1 && declaration.IndexOf('(') == -1)
                        {
                            // The i == 0 test keeps lines[i - 1] from being read before the first
                            // line.
                            if (i == 0 || !_g3055._g3078(lines[i - 1], 0, "template", true, true, true))
                            {
                                string newName = declaration.Substring(0, equalIndex).Trim();
                                string oldName = declaration.Substring(equalIndex + 1).TrimStart();
                                line = "typedef " + oldName + " " + newName + ";";
                            }
                        }
                    }
                    if (_g3055._g3078(line, 0, "typedef ", true, false, true))
                    {
                        // With this option on, "typedef int BOOL;" is discarded, compared with all
                        // whitespace removed.
                        if (Options._g819._g825 && _g3023._g3024(line) == _g3023._g3024(
                        "typedef int BOOL;"))
                        {
                            skipLine = true;
                            break;
                        }
                        line = line.Replace(" [", "[");
                        bool unconverted;
                        // A typedef flagged by _g653 is reported and commented out with the output
                        // token, and is not registered.
                        if (_g588._g653(line))
                        {
                            unconverted = true;
                            _g2622._g2644(_g344.ConditionalTypeDef);
                            line = App._g8 + line;
                        }
                        else
                            unconverted = false;
                        if (!unconverted && !Copyright_LorriVik_g3456._g3457(line))
                        {
                            string foundKeyword;
                            // A typedef that does not end in ";" continues on later lines; when it
                            // names one of the aggregate keywords it is left here for the
                            // structure tracking below.
                            if (!_g3023.Copyright_LorriVik_g3026(line, ';'))
                            {
                                if (_g3055._g3100(line, _g1070._g1077, 0, false,
                                true) > -1)
                                    foundKeyword = _g1070._g1077;
                                else if (_g3055._g3100(line, _g1070._g1115,
                                0, false, true) > -1)
                                    foundKeyword = _g1070._g1115;
                                else if (_g3055._g3100(line, "union", 0, false, true) > -1)
                                    foundKeyword = "union";
                                else if (_g3055._g3100(line, _g1070._g1084, 0,
                                false, true) > -1)
                                    foundKeyword = _g1070._g1084;
                                else
                                    foundKeyword = "";
                            }
                            else
                                foundKeyword = "";
                            // A single-line typedef has one of three keywords removed after
                            // "typedef"; the _g1106 keyword also marks a function pointer, which
                            // is registered without a scope designation.
                            if (foundKeyword.Length == 0)
                            {
                                bool functionPtr = false;
                                if (_g3055._g3078(line, 0, "typedef " + _g1070._g1108 + " ", true, true, true))
                                    line = _g3055.Copyright_LorriVik_g3096(line,
                                    "typedef " + _g1070._g1108, "typedef", false, false, true);
                                else if (_g3055._g3078(line, 0, "typedef " +
                                _g1070.Copyright_LorriVik_g1106 + " ", true, true, true))
                                {
                                    line = _g3055.Copyright_LorriVik_g3096(line,
                                    "typedef " + _g1070.Copyright_LorriVik_g1106, "typedef", false, false, true);
                                    functionPtr = true;
                                }
                                else if (_g3055._g3078(line, 0, "typedef " +
                                _g1070._g1107 + " ", true, true, true))
                                    line = _g3055.Copyright_LorriVik_g3096(line,
                                    "typedef " + _g1070._g1107, "typedef", false, false, true);
                                // A comma list declares several names: this line keeps the first
                                // declaration, and each later name gets a typedef line built from
                                // the first declaration's text up to the position _g3034 reports
                                // for the type from _g3458, inserted after this line in order.
                                string[] typedefNames = _g3055._g3099(
                                line.Trim().TrimEnd(';'), ',', false);
                                if (typedefNames.Length > 1)
                                {
                                    line = typedefNames[0] + ";";
                                    string originalType =
                                    Copyright_LorriVik_g3456._g3458(typedefNames[0]
                                    );
                                    int index1 =
                                    _g3023._g3034(typedefNames[0], originalType);
                                    string copyPrefix = typedefNames[0].Substring(0, index1);
                                    for (int j = 1; j < typedefNames.Length; ++j)
                                    {
                                        string newTypedef = copyPrefix + typedefNames[j] + ";";
                                        ++indexEditStart;
                                        lines.Insert(indexEditStart, newTypedef);
                                    }
                                }
                                string scopeDesignation = "";
                                if (!functionPtr)
                                    scopeDesignation = _g408(namespaces, classes);
                                bool registered;
                                // The alias is registered with scope, region state, conditional
                                // level, brace depth and stack states; inside a region a
                                // registered typedef is dropped, otherwise the line is reloaded
                                // from App._g2 and written.
                                typeAliases._g2922(line,
                                scopeDesignation, out registered,
                                converting, conditionalLevel, braceDepth, namespaces._g393,
                                classes._g393);
                                if (converting && registered)
                                {
                                    skipLine = true;
                                    break;
                                }
                                line = App._g2;
                                break;
                            }
                        }
                    }
                    // Lines accepted by _g1024 update the structure state: an enum-type line or a
                    // namespace sets sawCodeStructure outside a region, and namespaces and structs
                    // or classes are pushed onto their stacks, which feed the scope strings used
                    // above.
                    if (_g1019._g1024(line, lines, i))
                    {
                        if (_g588._g594(line))
                        {
                            if (!converting)
                                sawCodeStructure = true;
                        }
                        else if (_g3055._g3078(line, 0, "namespace ", true, true, true) || line.Trim() == "namespace" || _g3055._g3078(line, 0, "export namespace ", true, true, true))
                        {
                            if (!converting)
                                sawCodeStructure = true;
                            // The pushed namespace record carries the name that _g607 reads from
                            // the line.
                            namespaces._g389(new _g384(
                            _g588._g607(line)));
                        }
                        else
                        {
                            bool isStruct = _g588._g618(line);
                            bool isClass;
                            if (isStruct)
                                isClass = false;
                            else
                                isClass = _g588._g619(line);
                            if (isStruct | isClass)
                            {
                                if (!converting)
                                    sawCodeStructure = true;
                                string typeWord;
                                if (isStruct)
                                    typeWord = _g1070._g1077;
                                else
                                    typeWord = _g1070._g1115;
                                // The struct or class name is read after the type word in a copy
                                // with two keywords and "typedef " removed; a named typedef struct
                                // or class also has "typedef " removed from the line itself, and
                                // the pushed record keeps whether it was a typedef.
                                string n = _g3055._g3097(_g3055._g3097(_g3055._g3097(line,
                                " " + _g1070._g1112, "", false, true), " " +
                                _g1070._g1088, "", false, true), "typedef ", "", false,
                                true);
                                int structStart = _g3055.Copyright_LorriVik_g3101(
                                n, typeWord, 0, true);
                                string className = _g2320._g2329(n.Substring(
                                structStart + typeWord.Length), 0);
                                bool isTypedef = _g3055._g3078(line, 0, "typedef", true,
                                false, true);
                                if (isTypedef && className.Length > 0)
                                    line = _g3055._g3097(line, "typedef ", "", false, true);
                                classes._g389(new _g385(className, isTypedef));
                            }
                            else if (_g3055.Copyright_LorriVik_g3101(line, "int main(", 0, true) >
                            -1)
                                sawCodeStructure = true;
                        }
                    }
                    // Every line that reaches here gets alias substitution with the current scope,
                    // and the temporary flag suffix added to macro bodies is removed.
                    typeAliases.Copyright_LorriVik_g2921(ref line, false,
                    _g408(namespaces, classes), braceDepth, namespaces._g393, classes._g393);
                    line = line.Replace("DorbevoTempFlag_", "");
                    // A backslash-question-mark escape outside a region is reported.
                    if (!converting && _g3023._g3032(line, "\\?") > -1)
                        _g2622._g2644(_g344.NoEscapingQuestionMark);
                    // sawCodeStructure is set by every line that reaches here when
                    // originalFileName is non-empty, and otherwise only by #include or import
                    // lines.
                    if (originalFileName.Length > 0)
                        sawCodeStructure = true;
                    else if (_g3055._g3078(line, 0, "#include", true, true, true))
                        sawCodeStructure = true;
                    else if (_g3055._g3078(line, 0, "import ", true, true, true))
                        sawCodeStructure = true;
                    line = _g3055.Copyright_LorriVik_g3096(line, "array <", "array<", true, false, true);
                    // For each "[" found after position 0, the name that _g2326 reads before it is
                    // added to the class-level collection _g404.
                    int indexOfArray = -1;
                    while ((indexOfArray = _g3055._g3100(line, '[', indexOfArray + 1)) > 0)
                    {
                        string arrayName =
                        _g2320.Copyright_LorriVik_g2326(line, indexOfArray - 1);
                        if (arrayName.Length > 0)
                            _g404.Add(arrayName);
                    }
                } while (false);
                if (skipLine)
                    continue;
            }
            // The End marker line has now been processed as part of the region, so conversion ends
            // only here.
            if (converting)
            {
                if (isProcessLine)
                    converting = false;
            }
            // _g2637 writes into sb before each line; lines are joined with CRLF, and no newline
            // is added after the last one.
            _g2622._g2637(sb);
            if (sb.Length == 0)
                sb.Append(line);
            else
                sb.Append("\r\n" + line);
            // The trailing comment returns after the code behind the output comment token.
            if (trailingComment.Length > 0) {
                sb.Append(" " + App._g8 +
                trailingComment);
                trailingComment = "";
            }
            } catch { if (!converting)
            { _g2622._g2645(sb, Copyright_LorriVik_g2621.ToDo, "The following line could not be converted:"); sb.Append("\r\n" + App._g2); } } }
        // For example, 120 list entries with 20 blank, 10 comment, 5 brace and no region lines
        // give 85; sentinel entries and inserted lines are part of lines.Count.
        lineCount = (
            lines.Count - (blankLineCount + convertingLineCount + curlyBraceCount + commentLineCount));
        // The total elapsed milliseconds for the pass are reported under the tag CP1.
        if (withTimes)
            Copyright_LorriVik_g1136._g1149(originalFileName,
            Environment.TickCount - t0, "CP1");
        return sb.ToString();
    }
}
