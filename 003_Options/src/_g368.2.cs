/*
 * Runs a second cleanup pass over C++ source text, one line at a time, and rewrites, drops or
 * reports many C++ constructs: module and export syntax, fixed-width type names, string npos
 * constants, global "::" qualifiers, explicit operator [] calls, array declarators and template
 * spellings. _g415 drives the pass by walking a mutable list of lines with a single index. Any
 * step may set later entries to "ignore" or insert new lines ahead of the index, and the same walk
 * then skips or converts them. _g414 and _g419 use the same "ignore" convention: the first blanks
 * the rest of a header up to its end marker, and the second folds backslash-continued preprocessor
 * lines into their first line. State shared across calls lives in App fields: _g84, checked in the
 * long loops, cancels the work, _g2 keeps the line being converted for error output, and _g14,
 * _g12, _g13 and _g34 choose the output spellings.
 */
#pragma warning disable IDE1006 // Naming Styles

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal static partial class _g368 {
    /// <summary>
    /// Marks every line after the interrupted statement as "ignore" up to the "Dorbevo Process
    /// Only End" marker, so the rest of the current header is dropped from output; returns at the
    /// marker without touching it.
    /// </summary>
    private static void _g414(string statement, List<string> lines, int index, StringBuilder result, Stack<FileInfo> files) {
        int lineIndex;
        // Scanning starts at the line after the interrupted statement. If no end marker follows,
        // every remaining line becomes "ignore" and no warning is written.
        for (lineIndex = index + 1; lineIndex < lines.Count; lineIndex++) {
            // Only carriage returns and zero-width spaces are trimmed before _g3029 compares the
            // line with the end marker, so other trailing whitespace still takes part in the
            // match.
            if (_g3023._g3029(lines[lineIndex].TrimEnd(new char[] { '\r', '\u200B' }), "Dorbevo Process Only End")) {
                // With an empty file stack there is no file name to report, so the method returns
                // at the marker without writing any explanation.
                if (files.Count > 0) {
                    string fileName = files.Peek().Name;
                    // The warning goes right after the marker. The four Insert calls below use
                    // lineIndex + 2 to lineIndex + 5, so they follow whatever this call placed at
                    // lineIndex + 1 and keep their written order.
                    _g2622.Copyright_LorriVik_g2646(lines, lineIndex + 1, Copyright_LorriVik_g2621.Warning, "Statement interrupted by a preprocessor statement:");
                    lines.Insert(lineIndex + 2, App._g8 + "The original statement from the file " + fileName + " starts with:");
                    // Only the statement's leading whitespace is removed; the rest is quoted as it
                    // came in.
                    lines.Insert(lineIndex + 3, App._g8 + _g3768.Copyright_LorriVik_g3776 + statement.TrimStart());
                    lines.Insert(lineIndex + 4, App._g8 + "Preprocessor-interrupted statements cannot be handled by this converter.");
                    lines.Insert(lineIndex + 5, App._g8 + "The remainder of the header file " + fileName + " is ignored.");
                }
                return;
            }
            // Lines are overwritten rather than removed, so indices held by the caller stay valid.
            // The main pass drops "ignore" entries without emitting anything.
            lines[lineIndex] = "ignore";
        }
    }

    public static string _g415(string source, bool flag, string sourceName) {
        // Used only to log the elapsed time at the end.
        int startTicks = Environment.TickCount;
        // The lines from _g3075 are copied into a list that this method edits in place while
        // walking it.
        List<string> lines = new List<string>(_g3055._g3075(source));
        bool inBlock;
        // inBlock is a single flag, not a depth. It is set when a class-like header opens a block
        // outside any block, and it is cleared by the next line that is just "}" or "};", even if
        // that brace closes a nested block.
        inBlock = false;
        StringBuilder result = new StringBuilder();
        string line = "";
        // Declared outside the loop so the comment split off a line survives until the append
        // step. It is reset before each split and again after it is written.
        string trailingComment = "";
        // Starting at -1 and incrementing at the top of the try means every continue still
        // advances. With three lines, index takes 0, 1 and 2, and then the loop ends.
        int index = -1;
        // Read once, so changing the logging flag during the pass has no effect on this call.
        bool logging = Copyright_LorriVik_g1136._g1148;
        while (index < lines.Count - 1) {
            // Cancellation discards all output built so far instead of returning a partial result.
            if (App._g84) {
                return "";
            }
            _g2622.Copyright_LorriVik_g2636();
            try {
                index++;
                // This copy of the index is passed by ref to _g982._g1010 below. That call can
                // move its own position without changing which line the loop reads next.
                int currentIndex = index;
                // Only carriage returns are trimmed, so indentation and trailing spaces remain
                // part of the line.
                line = lines[index].TrimEnd(new char[] { '\r' });
                // An exact "ignore" entry is dropped entirely; no blank line is left in its place.
                if (line == "ignore") {
                    continue;
                }

                if (logging) {
                    Copyright_LorriVik_g1136._g1150(line, "CleanupPassTwo", sourceName, false);
                }

                // Blank lines, and lines that start with App._g8 after their indentation, skip
                // every rewrite and go straight to the append step. _g3078 at offset 0 serves
                // throughout as this after-indentation prefix test, and the TrimStart().Substring
                // calls below rely on it.
                if (line.Trim().Length != 0 && !_g3055._g3078(line, 0, App._g8, true, true, true)) {
                    trailingComment = "";
                    // The code part stays in line, and the comment text comes back through
                    // trailingComment to be written after the converted code.
                    _g3223._g3280(ref line, out trailingComment);
                    // A line that is only "{" passes through unchanged.
                    if (line.Trim() != "{") {
                        if (line.Trim() == "}" || line.Trim() == "};") {
                            if (inBlock) {
                                inBlock = false;
                            }
                        }
                        else {
                            // Saved before any rewrite so the catch can echo the line as it stood
                            // when conversion began.
                            App._g2 = line;
                            // Preprocessor lines skip every C++ rewrite below and are emitted as
                            // they are, except a bare "#".
                            if (line.TrimStart()[0] == '#') {
                                // A bare "#" produces no code line. Only its trailing comment, if
                                // any, is written, on a line of its own.
                                if (line.Trim() == "#") {
                                    if (trailingComment.Length > 0) {
                                        result.Append("\r\n" + App._g8 + trailingComment);
                                        trailingComment = "";
                                    }

                                    continue;
                                }
                            }
                            else {
                                // Token-pasting "##" is removed from ordinary lines before any
                                // other test runs.
                                line = _g3055.Copyright_LorriVik_g3096(line, "##", "", true, true, true);
                                // Every "if constexpr" is reported. However, the rewrite to a
                                // plain if matches only the form with no space before the opening
                                // parenthesis.
                                if (_g3055.Copyright_LorriVik_g3101(line, "if constexpr", 0, true) > -1) {
                                    _g2622._g2644(_g344.IfConstexpr);
                                    line = _g3055._g3097(line, "if constexpr(", "if (", false, true);
                                }

                                // The three-way comparison operator is only reported; the line
                                // itself is not changed.
                                if (_g3055._g3100(line, "<=>", 0, false, true) > -1) {
                                    _g2622._g2644(_g344.SpaceshipOperator);
                                }

                                // Module declarations and exported using lines are dropped with no
                                // output at all.
                                if (_g3055._g3078(line, 0, "export module ", true, true, true)) {
                                    continue;
                                }

                                if (_g3055._g3078(line, 0, "export using ", true, true, true)) {
                                    continue;
                                }

                                // "export class" is cut to "class" only when the line also passes
                                // the ';' test that is applied to the block end line further down.
                                if (_g3055._g3078(line, 0, "export class ", true, true, true) && _g3023.Copyright_LorriVik_g3026(line, ';')) {
                                    line = _g3055._g3097(line, "export class ", "class ", false, true);
                                }

                                // Only the leading "export " is removed, so "export namespace a {"
                                // becomes "namespace a {".
                                if (_g3055._g3078(line, 0, "export namespace ", true, true, true)) {
                                    line = _g3055._g3097(line, "export ", "", false, true);
                                }

                                // A line that is just "export" is dropped.
                                if (line.TrimStart() == "export") {
                                    continue;
                                }

                                // Lines with coroutine keywords go to _g3268, the same call used
                                // below for static_assert and using enum lines. The feature is
                                // reported, and none of the rewrites in the else branch run for
                                // these lines.
                                if (_g3055.Copyright_LorriVik_g3101(line, "co_await", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "co_return", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "co_yield", 0, true) > -1) {
                                    line = _g3223._g3268(line);
                                    _g2622._g2644(_g344.CPlus20Coroutines);
                                }
                                else {
                                    if (_g3055._g3078(line, 0, "(void)", true, true, true)) {
                                        // _g3073 supplies the line's leading part, as in every
                                        // rebuild below. So "  (void)f();" keeps its indentation
                                        // and becomes "  f();".
                                        line = _g3055._g3073(line) + line.TrimStart().Substring("(void)".Length);
                                    }

                                    if (_g3055._g3078(line, 0, "using namespace ", true, true, true)) {
                                        // The name is the text after the keywords, with trailing
                                        // ';' and spaces removed, so "using namespace std;" gives
                                        // "std".
                                        string nsName = line.TrimStart().Substring("using namespace ".Length).TrimEnd(new char[] { ';', ' ' });
                                        if (nsName == "std") {
                                            // _g375 belongs to the partial class, so this records
                                            // for other code that the std namespace was imported.
                                            _g375 = true;
                                        }

                                        // Using directives for Platform and for the listed Windows
                                        // namespaces are dropped from the output.
                                        if (nsName == "Platform") {
                                            continue;
                                        }

                                        if (nsName.IndexOf(':') > -1) {
                                            if (nsName == "Windows::Foundation" || nsName == "Windows::Foundation::Collections" || nsName == "Windows::Foundation::Metadata" || nsName == "Windows::UI::Xaml::Data" || nsName == "Windows::UI::Xaml::Interop") {
                                                continue;
                                            }
                                        }
                                    }

                                    bool matched;
                                    int openIndex;
                                    // _g1024 reports whether it found an opening position for a
                                    // construct that starts on this line, and returns that
                                    // position in openIndex. Both block rewrites below depend on
                                    // this result.
                                    matched = _g1019._g1024(line, lines, index, out openIndex);
                                    // For a line passing _g588._g642, the outcome depends on its
                                    // tag. If the line holds the struct or enum tag (the tags
                                    // chosen for typedefs below), it loses the _g1070 word plus a
                                    // space. Otherwise the block's opening and closing lines
                                    // become "ignore" and this line is dropped, so only the block
                                    // body survives.
                                    if (matched && _g588._g642(line)) {
                                        if (_g3055.Copyright_LorriVik_g3101(line, _g1070._g1077, 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, _g1070._g1115, 0, true) > -1) {
                                            line = _g3055._g3097(line, _g1070.Copyright_LorriVik_g1086 + " ", "", false, true);
                                        }
                                        else {
                                            int closeIndex = _g1019._g1025(lines, openIndex);
                                            // When _g1025 finds no matching close it returns -1.
                                            // Nothing is marked in that case, and the line
                                            // continues through the other rewrites.
                                            if (closeIndex > -1) {
                                                lines[openIndex] = "ignore";
                                                lines[closeIndex] = "ignore";
                                                continue;
                                            }
                                        }
                                    }

                                    int blockStart;
                                    // Runs only outside a block, for a line that opened a
                                    // construct and passes _g588._g594, the same test that selects
                                    // the class tag for typedefs below.
                                    if (!inBlock && matched && _g588._g594(line)) {
                                        // The block is rewritten only if three things hold: the
                                        // option flag on Options._g819 is set, _g2320._g2330
                                        // consumes the whole trimmed line, and a start position is
                                        // found again into blockStart.
                                        if (Options._g819.Copyright_LorriVik_g821 && _g2320._g2330(line.Trim(), 0).Length == line.Trim().Length && _g1019._g1024(line, lines, index, out blockStart)) {
                                            int blockEnd = _g1019._g1025(lines, blockStart);
                                            // The block's closing line must end in ';'. If it does
                                            // not, or if any test above fails, the line only sets
                                            // inBlock.
                                            if (blockEnd > -1 && _g3023.Copyright_LorriVik_g3026(lines[blockEnd].TrimEnd(), ';')) {
                                                // value holds the previous member's value text,
                                                // starting from "-1". A member without '=' gets the
                                                // _g2708 helper's result for that text. With "A = 5,
                                                // B", A is written as "constexpr int A = 5;" and
                                                // value becomes "5", so B gets the helper's result
                                                // for "5".
                                                string value = "-1";
                                                // count places the constants at blockEnd + 1,
                                                // blockEnd + 2 and so on, keeping member order.
                                                // Because every insertion lands after blockEnd, the
                                                // j loop's bounds and blockEnd itself stay valid.
                                                int count = 0;
                                                for (int j = blockStart + 1; j < blockEnd; j++) {
                                                    string memberLine = lines[j].Trim();
                                                    if (memberLine.Length > 0) {
                                                        string memberComment;
                                                        // A member line's comment is split off once. It is
                                                        // attached only to the first constant built from
                                                        // that line, because memberComment is cleared after
                                                        // use.
                                                        _g3223._g3280(ref memberLine, out memberComment);

                                                        string[] parts = _g3055._g3099(memberLine, ',', false);
                                                        for (int k = 0; k < parts.Length; k++) {
                                                            if (parts[k].Trim().Length > 0) {
                                                                string member = parts[k].Trim().TrimEnd(new char[] { ',' });
                                                                count++;
                                                                string newLine;
                                                                int eqPos = member.IndexOf('=');
                                                                if (eqPos > -1) {
                                                                    value = member.Substring(eqPos + 1).Trim();
                                                                    // The member text already carries its "= value", so
                                                                    // it is written unchanged after the type.
                                                                    newLine = _g3055._g3073(line) + "constexpr int " + member + ";";
                                                                }
                                                                else {
                                                                    value = _g2708.Copyright_LorriVik_g2746(value);
                                                                    newLine = _g3055._g3073(line) + "constexpr int " + member + " = " + value + ";";
                                                                }

                                                                if (memberComment.Length > 0) {
                                                                    newLine = newLine + " //" + memberComment;
                                                                    memberComment = "";
                                                                }

                                                                // Inserted lines sit after the current index, so
                                                                // this same loop later reads and converts them like
                                                                // any other line.
                                                                lines.Insert(blockEnd + count, newLine);
                                                            }
                                                        }

                                                        // Each non-empty member line becomes "ignore" once
                                                        // its constants are queued. Empty lines inside the
                                                        // block are left as they are.
                                                        lines[j] = "ignore";
                                                    }
                                                }

                                                lines[blockEnd] = "ignore";
                                                lines[blockStart] = "ignore";
                                                // The header line is dropped as well, so the
                                                // generated constants are all that remains of the
                                                // block.
                                                continue;
                                            }
                                        }

                                        // Reached when the block is not converted. While the flag
                                        // is set, the operator [] rewrite below is skipped, until
                                        // the block closes.
                                        inBlock = true;
                                    }

                                    // Each of these helpers takes the line by ref and may rewrite
                                    // it. _g434 below can also turn the line into "ignore", which
                                    // is checked right after it.
                                    _g432(ref line);
                                    _g420(ref line);
                                    // The underscore check skips five replacement scans on lines
                                    // that cannot hold any of these spellings.
                                    if (line.IndexOf('_') > -1) {
                                        line = _g3055._g3097(line, "__try", "try", true, true);
                                        line = _g3055._g3097(line, "__finally", "finally", true, true);
                                        line = _g3055._g3097(line, "__typeof", "typeof", true, true);
                                        line = _g3055._g3097(line, "__inline", "inline", true, true);
                                        line = _g3055._g3097(line, "__forceinline", "forceinline", true, true);
                                    }

                                    _g452._g480(ref line);
                                    _g429(ref line, '*');
                                    _g429(ref line, '&');

                                    Copyright_LorriVik_g436(ref line);
                                    _g435(ref line);

                                    // Every npos spelling contains ':', so lines without one skip
                                    // these scans. Each qualified form is replaced before its
                                    // shorter tail, so "std::string::npos" becomes "-1" as a whole
                                    // rather than having its tail matched first.
                                    if (line.IndexOf(':') > -1) {
                                        line = _g3055._g3097(line, "std::string::npos", "-1", true, true);
                                        line = _g3055._g3097(line, "string::npos", "-1", true, true);
                                        line = _g3055._g3097(line, "std::wstring::npos", "-1", true, true);
                                        line = _g3055._g3097(line, "wstring::npos", "-1", true, true);
                                        line = _g3055._g3097(line, "std::u16string::npos", "-1", true, true);
                                        line = _g3055._g3097(line, "u16string::npos", "-1", true, true);
                                    }

                                    _g434(ref line);

                                    if (line == "ignore") {
                                        continue;
                                    }

                                    // The two interface marker lines go through _g3268 and skip
                                    // every other rewrite in this branch.
                                    if (line.IndexOf('_') > -1 && (line.Trim() == "BEGIN_INTERFACE" || line.Trim() == "END_INTERFACE")) {
                                        line = _g3223._g3268(line);
                                    }
                                    else {
                                        // Fixed-width type names are mapped to built-in C++ types.
                                        // For example, "int64 n;" becomes "long long n;" and
                                        // "uint16 w;" becomes "unsigned short w;".
                                        line = _g3055._g3097(line, "int8", "signed char", true, true);
                                        line = _g3055._g3097(line, "int16", "short", true, true);
                                        line = _g3055._g3097(line, "int32", "int", true, true);
                                        line = _g3055._g3097(line, "int64", "long long", true, true);
                                        line = _g3055._g3097(line, "char16", "wchar_t", true, true);

                                        line = _g3055._g3097(line, "float32", "float", true, true);
                                        line = _g3055._g3097(line, "float64", "double", true, true);

                                        line = _g3055._g3097(line, "uint8", "unsigned char", true, true);
                                        line = _g3055._g3097(line, "uint16", "unsigned short", true, true);
                                        line = _g3055._g3097(line, "uint32", "unsigned int", true, true);
                                        line = _g3055._g3097(line, "uint64", "unsigned long long", true, true);

                                        line = line.Replace("optional <", "optional<");

                                        _g433(ref line);
                                        Copyright_LorriVik_g416(ref line);

                                        _g430(ref line);
                                        Copyright_LorriVik_g441(ref line);

                                        // _g3939 receives the line by value and its result is
                                        // discarded, so it cannot change the line here.
                                        if (!Options._g2477._g2487) {
                                            _g3937._g3939(line);
                                        }

                                        _g442(ref line);
                                        _g440(ref line);
                                        Copyright_LorriVik_g701._g709(ref line);
                                        _g443(ref line);
                                        if (line.IndexOf(':') > -1) {
                                            line = _g3055._g3097(line, "System::Void", "void", true, true);
                                        }

                                        // A line that is exactly "main()" gets an explicit return
                                        // type. Here and below, the App._g14 branch uses the words
                                        // Integer, Friend and Me, as Visual Basic spells them.
                                        if (line.Trim() == "main()") {
                                            if (App._g14) {
                                                line = _g3055._g3073(line) + "Integer main()";
                                            }
                                            else {
                                                line = _g3055._g3073(line) + "int main()";
                                            }
                                        }

                                        // The comparisons are against the whole _g3024 form of the
                                        // line. A line with anything after the condition, such as
                                        // an opening brace, keeps its numeric condition.
                                        if (line.IndexOf('(') > -1) {
                                            string funcName = _g3023._g3024(line);
                                            if (funcName == "if(1)") {
                                                line = _g3055._g3073(line) + "if (true)";
                                            }
                                            else if (funcName == "if(0)") {
                                                line = _g3055._g3073(line) + "if (false)";
                                            }
                                            else if (funcName == "elseif(1)") {
                                                line = _g3055._g3073(line) + "else if (true)";
                                            }
                                            else if (funcName == "elseif(0)") {
                                                line = _g3055._g3073(line) + "else if (false)";
                                            }
                                            else if (funcName == "while(1)") {
                                                line = _g3055._g3073(line) + "while (true)";
                                            }
                                            else if (funcName == "while(0)") {
                                                line = _g3055._g3073(line) + "while (false)";
                                            }
                                        }

                                        // currentIndex is passed by ref together with the list, so
                                        // this call can look at the following lines while the loop
                                        // index stays unchanged.
                                        _g982._g1010(ref line, lines, ref currentIndex);

                                        // These two calls can change the comment to be appended,
                                        // write into result directly, or set the line to "ignore",
                                        // in which case it is dropped.
                                        Copyright_LorriVik_g421(ref line, ref trailingComment);
                                        _g422(ref line, result);

                                        if (line == "ignore") {
                                            continue;
                                        }

                                        // Only the two exact alignment macro forms, each with a
                                        // trailing space, are removed, and only on typedef lines.
                                        if (_g3055.Copyright_LorriVik_g3101(line, "typedef", 0, true) > -1) {
                                            line = _g3055._g3097(line, "_CRT_ALIGN(16) ", "", false, true);
                                            line = _g3055._g3097(line, "_CRT_ALIGN(8) ", "", false, true);
                                        }
                                        // The access-word rewrite in _g418 is skipped when
                                        // App._g15 is set.
                                        if (!App._g15) {
                                            _g418(ref line);
                                        }

                                        if (_g3055.Copyright_LorriVik_g3101(line, "static_assert(", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "static_assert (", 0, true) > -1) {
                                            line = _g3223._g3268(line);
                                            _g2622._g2644(_g344.StaticAssert);
                                        }

                                        int virtPos;
                                        // Only the first "constexpr virtual" is handled, by
                                        // removing "constexpr ". So "constexpr virtual int f();"
                                        // becomes "virtual int f();".
                                        virtPos = _g3055.Copyright_LorriVik_g3101(line, "constexpr virtual", 0, true);
                                        if (virtPos > -1) {
                                            line = line.Remove(virtPos, "constexpr ".Length);
                                            _g2622._g2644(_g344.ConstexprVirtual);
                                        }

                                        int nsPos;
                                        // "inline namespace a {" loses "inline " and becomes
                                        // "namespace a {".
                                        nsPos = _g3055.Copyright_LorriVik_g3101(line, "inline namespace ", 0, true);
                                        if (nsPos > -1) {
                                            line = line.Remove(nsPos, "inline ".Length);
                                            _g2622._g2644(_g344.InlineNamespaces);
                                        }

                                        int alignPos;
                                        // The whole alignas specifier is removed, up to its
                                        // matching parenthesis. In "alignas(16) int x;" the close
                                        // is at index 10, so 11 characters go and " int x;"
                                        // remains. An unbalanced specifier is neither removed nor
                                        // reported.
                                        alignPos = _g3055.Copyright_LorriVik_g3101(line, "alignas(", 0, true);
                                        if (alignPos > -1) {
                                            int parenPos = line.IndexOf('(', alignPos);
                                            int closePos = Copyright_LorriVik_g151._g159(line, parenPos);
                                            if (closePos > -1) {
                                                line = line.Remove(alignPos, 1 + closePos - alignPos);
                                                _g2622._g2644(_g344.AlignAs);
                                            }
                                        }

                                        int alignofPos;
                                        // alignof is reported when its parentheses balance, but it
                                        // stays in the line.
                                        alignofPos = _g3055.Copyright_LorriVik_g3101(line, "alignof(", 0, true);
                                        if (alignofPos > -1) {
                                            int parenPos = line.IndexOf('(', alignofPos);
                                            if (Copyright_LorriVik_g151._g159(line, parenPos) > -1) {
                                                _g2622._g2644(_g344.AlignOf);
                                            }
                                        }

                                        // These steps give "=&", "->" and "::" one fixed spacing.
                                        // The scope scan below then sees the character actually
                                        // written before each "::".
                                        line = _g3055.Copyright_LorriVik_g3096(line, " =& ", " = &", true, false, true);
                                        line = _g3055.Copyright_LorriVik_g3096(line, " =&", " = &", true, false, true);

                                        line = _g3055.Copyright_LorriVik_g3096(line, "-> ", "->", true, false, true);
                                        line = _g3055.Copyright_LorriVik_g3096(line, " ->", "->", true, false, true);

                                        line = _g3055.Copyright_LorriVik_g3096(line, ":: ", "::", true, false, true);

                                        int colonPos = -1;
                                        // Scans each "::" outside strings and comments. A leading
                                        // "::", or one after certain characters, becomes
                                        // "DorbevoGlobalScope.", and one after whitespace loses
                                        // that whitespace. Each replacement changes the line's
                                        // length, and the scan carries on from colonPos + 1.
                                        while ((colonPos = _g3055._g3100(line, "::", colonPos + 1, false, true)) > -1) {
                                            if (App._g84) {
                                                return "";
                                            }

                                            Boolean isGlobal = false;
                                            Boolean isNamespace = false;

                                            // A "::" at the very start of the line has no
                                            // qualifier and is treated as global.
                                            if (colonPos == 0) {
                                                //   Global scope.
                                                isGlobal = true;
                                            } else if (_g3055._g3079(line, colonPos - 1, App._g67, true, false, true)) {
                                                isGlobal = true;
                                            } else if (_g3055._g3079(line, colonPos - 1, App.Copyright_LorriVik_g66, true, false, true)) {
                                                isGlobal = true;
                                            } else {
                                                // When the character before "::", as _g3118 reports
                                                // it, is neither an identifier character nor a
                                                // digit, that character decides the case. For
                                                // example, "x = ::f();" has '=' there and gets the
                                                // global prefix.
                                                char prevChar = _g3055._g3118(line, colonPos - 1);
                                                if (!_g2320._g2323(prevChar) && !char.IsDigit(prevChar)) {
                                                    // After a ')', the matching '(' is looked up. The
                                                    // qualifier counts as global only if the character
                                                    // before that '(' is not an identifier character, a
                                                    // digit or '>', so a call or template result
                                                    // followed by "::" keeps its "::".
                                                    if (prevChar == ')') {
                                                        int parenPos = line.LastIndexOf(')', colonPos - 1);
                                                        int openParenPos = Copyright_LorriVik_g151._g164(line, parenPos);
                                                        if (openParenPos > -1 && openParenPos > 0) {
                                                            char charBeforeParen = _g3055._g3118(line, openParenPos - 1);
                                                            if (!_g2320._g2323(charBeforeParen) && !char.IsDigit(charBeforeParen) && charBeforeParen != '>') {
                                                                isGlobal = true;
                                                            }
                                                        }
                                                    }
                                                    else if (prevChar != '_' && prevChar != '>' && prevChar != ']') {
                                                        isGlobal = true;
                                                    }
                                                }
                                                else if (char.IsWhiteSpace(line[colonPos - 1])) {
                                                    isNamespace = true;
                                                }
                                            }

                                            if (isGlobal) {
                                                // _g3095 replaces a range given as start and length,
                                                // here the two colons, with the global-scope prefix.
                                                // The prefix holds no "::", so it is not matched
                                                // again.
                                                line = _g3055._g3095(line, colonPos, 2, "DorbevoGlobalScope.");
                                            }
                                            else if (isNamespace) {
                                                line = _g3055._g3095(line, colonPos - 1, 1, "");
                                            }
                                        }

                                        if (line.IndexOf(':') > -1) {
                                            // Joins "::" and a following '~' in either spacing.
                                            line = _g3055.Copyright_LorriVik_g3096(line, ":: ~", "::~", true, false, true);
                                            line = _g3055.Copyright_LorriVik_g3096(line, "::~ ", "::~", true, false, true);
                                        }

                                        _g438(ref line);
                                        // Every "!!" is removed, so "!!x" becomes "x".
                                        line = _g3055.Copyright_LorriVik_g3096(line, "!!", "", true, true, true);
                                        // A space is put between this _g1070 word and a '~'
                                        // written directly after it.
                                        line = _g3055._g3097(line, _g1070.Copyright_LorriVik_g1126 + "~", _g1070.Copyright_LorriVik_g1126 + " ~", false, true);

                                        if (_g3055.Copyright_LorriVik_g3101(line, "using enum", 0, true) > -1) {
                                            _g2622._g2644(_g344.UsingEnum);
                                            line = _g3223._g3268(line);
                                        }
                                        else {
                                            // isComment and matched together gate both the typedef
                                            // tagging and the operator [] rewrite below.
                                            bool isComment = matched && _g588._g623(line, "", true);
                                            // The tag tests run in the order struct, enum, union,
                                            // class. The first that holds picks the tag passed
                                            // with the list and index to _g3459; if none holds,
                                            // the line is not changed here.
                                            if (matched && !isComment && _g3055._g3078(line, 0, "typedef", true, false, true)) {
                                                Boolean isStruct = _g588._g618(line);
                                                Boolean isEnum = !isStruct && _g588._g619(line);
                                                Boolean isUnion = !isStruct && !isEnum && _g588._g622(line);
                                                Boolean isClass = !isStruct && !isEnum && !isUnion && _g588._g594(line);
                                                if (isStruct || isEnum || isUnion || isClass) {
                                                    string tag;
                                                    if (isStruct)
                                                        tag = _g1070._g1077;
                                                    else if (isEnum)
                                                        tag = _g1070._g1115;
                                                    else if (isClass)
                                                        tag = _g1070._g1084;
                                                    else
                                                        tag = "union";

                                                    Copyright_LorriVik_g3456._g3459(ref line, lines, index, tag);
                                                }
                                            }

                                            // Each character from _g412 written right after this
                                            // _g1070 word gets a space before it.
                                            if (_g3023._g3032(line, _g1070._g1102) > -1) {
                                                foreach (char op in _g412) {
                                                    line = _g3055.Copyright_LorriVik_g3096(line, _g1070._g1102 + op.ToString(), _g1070._g1102 + " " + op.ToString(), true, false, true);
                                                }

                                                // Explicit operator [] calls are rewritten only
                                                // outside a class-like block and only when isComment
                                                // is false.
                                                if (!isComment && !inBlock) {
                                                    int operPos = -1;
                                                    // The condition is > 0, so a match at the line's
                                                    // first character ends the scan. Each later search
                                                    // resumes one past the previous match.
                                                    while ((operPos = _g3055._g3100(line, "operator []", operPos + 1, false, true)) > 0) {
                                                        if (App._g84) {
                                                            return "";
                                                        }

                                                        // Only a match with nothing before it ('\0'), or one
                                                        // reached through '.', "->" or "::", is rewritten.
                                                        // Any other preceding character moves on to the next
                                                        // match.
                                                        char prevChar = _g3055._g3118(line, operPos - 1);
                                                        switch (prevChar) {
                                                            case '\0':
                                                            case '.':
                                                            case '>':
                                                            case ':':
                                                                break;
                                                            default:
                                                                continue;
                                                        }

                                                        int bracketEndPos = line.IndexOf(']', operPos);
                                                        // The closing ']' must not be the last character and
                                                        // must be followed directly by '(', so an "operator
                                                        // []" that is not called is left alone.
                                                        if (bracketEndPos < (line.Length - 1) && _g3055.Copyright_LorriVik_g3116(line, (bracketEndPos + 1)) == '(') {
                                                            int parenPos = line.IndexOf('(', bracketEndPos + 1);
                                                            int closePos = Copyright_LorriVik_g151._g159(line, parenPos);
                                                            if (closePos > -1) {
                                                                // The text inside the call's parentheses becomes the
                                                                // index, and the range from the access through the
                                                                // closing parenthesis is replaced. For example, "x =
                                                                // p->operator [](3);" becomes "x = p[3];".
                                                                string indexExpr = Copyright_LorriVik_g151._g157(line, parenPos, closePos);
                                                                // With nothing before it, the call is on the current
                                                                // object, so it becomes this[...] or, for App._g14,
                                                                // Me[...].
                                                                if (prevChar == 0) {
                                                                    if (App._g14) {
                                                                        line = _g3055._g3095(line, operPos, 1 + closePos - operPos, "Me[" + indexExpr + "]");
                                                                    }
                                                                    else {
                                                                        line = _g3055._g3095(line, operPos, 1 + closePos - operPos, "this[" + indexExpr + "]");
                                                                    }
                                                                }
                                                                else if (prevChar == '>') {
                                                                    int arrowPos = _g3023._g3034(line, "->", operPos);
                                                                    if (arrowPos > -1)
                                                                        line = _g3055._g3095(line, arrowPos, 1 + closePos - arrowPos, "[" + indexExpr + "]");
                                                                }
                                                                else if (prevChar == '.') {
                                                                    // The dot found searching backward from the match
                                                                    // introduces the call, so "a.operator [](i)" becomes
                                                                    // "a[i]".
                                                                    int dotPos = line.LastIndexOf('.', operPos);
                                                                    line = _g3055._g3095(line, dotPos, 1 + closePos - dotPos, "[" + indexExpr + "]");
                                                                }
                                                                else if (prevChar == ':') {
                                                                    int dblColonPos = _g3023._g3034(line, "::", operPos);
                                                                    if (dblColonPos > -1)
                                                                        line = _g3055._g3095(line, dblColonPos, 1 + closePos - dblColonPos, "[" + indexExpr + "]");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // delete parens on constructors used in array brackets
                                            if (line.IndexOf(']') > -1) {
                                                // "] ()" is closed up first so both spellings are
                                                // caught by the "]()" scan.
                                                line = _g3055.Copyright_LorriVik_g3096(line, "] ()", "]()", true, false, true);
                                                int bracketPos = -1;
                                                while ((bracketPos = _g3055._g3100(line, "]()", bracketPos + 1, false, true)) > -1) {
                                                    if (App._g84) {
                                                        return "";
                                                    }

                                                    int afterPos = bracketPos + "]()".Length;
                                                    // The "()" after ']' is removed unless another ']'
                                                    // comes just before, nothing follows the "()", or a
                                                    // '-' follows it. So "p = new T[4]();" becomes "p =
                                                    // new T[4];".
                                                    if (_g3055._g3118(line, bracketPos - 1) != ']' && afterPos < line.Length && _g3055.Copyright_LorriVik_g3116(line, afterPos) != '-') {
                                                        line = line.Remove(bracketPos + 1, "()".Length);
                                                    }
                                                }
                                            }

                                            int tempPos = -1;
                                            // Each '<' that has a matching closer is checked. A
                                            // '<' without a match ends the scan for the whole
                                            // line.
                                            while ((tempPos = _g3055._g3100(line, '<', tempPos + 1)) > -1) {
                                                if (App._g84) {
                                                    return "";
                                                }
                                                int closeAnglePos = Copyright_LorriVik_g151.Copyright_LorriVik_g181(line, tempPos);
                                                if (closeAnglePos == -1)
                                                    break;

                                                // The argument list is rebuilt only when " const" is
                                                // found before this list's closer.
                                                int constPos = _g3023._g3032(line, " const", tempPos);
                                                if (constPos > -1 && constPos < closeAnglePos) {
                                                    // The arguments are split on commas, trimmed,
                                                    // stripped of a trailing " const" and rejoined with
                                                    // ", ". So "vector<int const>" becomes
                                                    // "vector<int>".
                                                    string[] args = _g3055._g3099(Copyright_LorriVik_g151.Copyright_LorriVik_g156(line, tempPos, closeAnglePos), ',', false);
                                                    string newStr = "";
                                                    for (int a = 0; a < args.Length; a++) {
                                                        if (a > 0)
                                                            newStr += ", ";

                                                        string arg = args[a].Trim();
                                                        if (_g3023._g3029(arg, " const"))
                                                            arg = arg.Substring(0, arg.Length - " const".Length);

                                                        newStr += arg;
                                                    }

                                                    // Only the text between the angle brackets is
                                                    // replaced, so the next search from tempPos + 1
                                                    // continues inside the rebuilt list.
                                                    line = _g3055._g3095(line, tempPos + 1, closeAnglePos - tempPos - 1, newStr);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                _g2622._g2637(result);
                // CRLF goes only between entries, so lines "a" and "b" give "a\r\nb", with no
                // leading break.
                if (result.Length == 0) {
                    result.Append(line);
                }
                else {
                    result.Append("\r\n" + line);
                }

                // A split-off comment stays on the same output line, after a space and the App._g8
                // prefix.
                if (trailingComment.Length > 0) {
                    result.Append(" " + App._g8 + trailingComment);
                    trailingComment = "";
                }
            }
            catch {
                // App._g2 holds the line as saved before its rewrites, so the output shows the
                // line as it was when conversion began.
                _g2622._g2645(result, Copyright_LorriVik_g2621.ToDo, "The following line could not be converted:");
                result.Append("\r\n" + App._g2);
            }
        }

        if (logging) {
            // Logs the elapsed milliseconds for the pass under the source name.
            Copyright_LorriVik_g1136._g1149(sourceName, Environment.TickCount - startTicks, "CP2");
        }

        return result.ToString();
    }

    /// <summary>
    /// Moves an array suffix out of a parenthesised declarator written as ")[". Each match needs a
    /// matching '(' and ']', and ']' must be followed by ';', '=', ',', ')' or the end of the text.
    /// The word before the '(' must also pass _g2320._g2325, after '*' and spaces are trimmed and a
    /// leading _g1070 word is removed. For "int (*p)[10];" the else branch removes ')', '*' and '('
    /// and puts back a space, giving "int  p[10];" before _g3103 runs.
    /// </summary>
    private static void Copyright_LorriVik_g416(ref string text) {
        text = _g3055.Copyright_LorriVik_g3096(text, ") [", ")[", true, false, true);

        int pos = -1;
        while ((pos = _g3055._g3100(text, ")[", pos + 1, false, true)) > -1) {
            if (App._g84) {
                return;
            }
            int openParenPos = Copyright_LorriVik_g151._g164(text, pos);
            if (openParenPos > -1) {
                // The character right after '(' is saved before any removal, because a '*' or '&'
                // there is deleted together with the parentheses.
                char afterParen = _g3055.Copyright_LorriVik_g3116(text, openParenPos + 1);

                int bracketPos = text.IndexOf('[', pos);
                int bracketEndPos = Copyright_LorriVik_g151._g179(text, bracketPos);
                if (bracketEndPos > -1) {
                    char nextChar;
                    if (bracketEndPos == text.Length - 1)
                        nextChar = '\0';
                    else
                        nextChar = _g3055.Copyright_LorriVik_g3116(text, bracketEndPos + 1);

                    // A match followed by any other character is skipped, and the search moves to
                    // the next ")[".
                    switch (nextChar) {
                        case ';':
                        case '=':
                        case ',':
                        case ')':
                        case '\0':
                            break;
                        default:
                            continue;
                    }

                    // Inside a parameter list, the last '(' or a later ',' bounds the word. For
                    // "void g(int x, int (*a)[3])" the word checked is "int".
                    string name = text.Substring(0, openParenPos).Trim();
                    int parenPos = name.LastIndexOf('(');
                    if (parenPos > -1) {
                        int commaPos = name.LastIndexOf(',');
                        if (commaPos > parenPos)
                            name = name.Substring(commaPos + 1).TrimStart();
                        else
                            name = name.Substring(parenPos + 1).TrimStart();
                    }

                    name = name.TrimEnd(new char[] { '*', ' ' });
                    if (_g3023._g3027(name, _g1070._g1078 + " "))
                        name = name.Substring((_g1070._g1078 + " ").Length);

                    if (_g2320._g2325(name)) {
                        // This branch handles a ')' just before the ")[" match, as in "int
                        // (*f())[10];". The array part is cut out, passed through _g3089, and
                        // inserted where the outer '(' was, giving "int " followed by that form
                        // and " f();".
                        if (_g3055._g3118(text, pos - 1) == ')' || _g3023._g3029(_g3023._g3024(text.Substring(0, pos)), ")" + _g1070._g1078)) {
                            string varPart = text.Substring(bracketPos, 1 + bracketEndPos - bracketPos);
                            text = text.Remove(bracketPos, varPart.Length);
                            varPart = _g3055._g3089(varPart, "[,]");

                            // Removals run right to left (')' at pos, then the '*' or '&', then
                            // '('), so openParenPos stays valid at every step.
                            text = text.Remove(pos, 1);
                            if (afterParen == '&' || afterParen == '*') {
                                int charPos = text.IndexOf(afterParen, openParenPos + 1);
                                text = text.Remove(charPos, 1);
                            }

                            text = text.Remove(openParenPos, 1);
                            text = text.Insert(openParenPos, varPart + " ");
                        }
                        else {
                            text = text.Remove(pos, 1);
                            if (afterParen == '&' || afterParen == '*') {
                                int charPos = text.IndexOf(afterParen, openParenPos + 1);
                                text = text.Remove(charPos, 1);
                            }

                            text = text.Remove(openParenPos, 1);
                            // A space is inserted only if the character now at the old '('
                            // position is not already a space.
                            if (text[openParenPos] != ' ')
                                text = text.Insert(openParenPos, " ");
                        }

                        _g3055._g3103(ref text);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps brace initialisers in parentheses. First, each _g374 marker directly followed by '{'
    /// is removed and its brace group is wrapped, so the marker followed by "{1, 2}" becomes "({1,
    /// 2})". Then each other '{' that follows a '&gt;', or that follows an identifier character,
    /// digit or '_' and passes _g170, is either wrapped or has its braces turned into parentheses.
    /// </summary>
    private static void _g417(ref string text) {
        //   Convert DorbevoBraceInitializer{} to ().

        int pos = -1;
        while ((pos = _g3023._g3032(text, _g374, pos + 1)) > -1) {
            if (App._g84) {
                return;
            }
            int afterPos = pos + _g374.Length;
            if (afterPos < text.Length && _g3055.Copyright_LorriVik_g3116(text, afterPos) == '{') {
                int openBracePos = text.IndexOf('{', afterPos);
                int closeBracePos = Copyright_LorriVik_g151._g159(text, openBracePos);
                if (closeBracePos > -1) {
                    // The ')' is inserted first and the '(' next, and the marker, which lies
                    // before both, is removed last. This way the brace positions found above stay
                    // valid for each edit.
                    text = text.Insert(closeBracePos + 1, ")");
                    text = text.Insert(openBracePos, "(");
                    text = text.Remove(pos, _g374.Length);
                }
            }
        }

        int bracePos = -1;
        while ((bracePos = _g3055._g3100(text, '{', bracePos + 1)) > -1) {
            if (App._g84) {
                return;
            }

            char prevChar = _g3055._g3118(text, bracePos - 1);

            Boolean closingAngle = prevChar == '>';
            Boolean validChar = !closingAngle && _g2320._g2323(prevChar) || char.IsDigit(prevChar) || prevChar == '_';

            if (closingAngle || (validChar && Copyright_LorriVik_g151._g170(text, bracePos, _g149.Round))) {
                //   Bypass struct definitions.
                if (_g3055.Copyright_LorriVik_g3101(text, "struct", 0, true) > -1) {
                    break;
                }

                int closePos = Copyright_LorriVik_g151._g159(text, bracePos);
                if (closePos > -1) {
                    // This case applies after a '>' when the brace is not directly followed by '{'
                    // and _g3024 of the text before it ends in ">>". The braces themselves are
                    // then replaced by parentheses, keeping their contents.
                    if (closingAngle && _g3055.Copyright_LorriVik_g3116(text, bracePos + 1) != '{' && _g3023._g3029(_g3023._g3024(text.Substring(0, bracePos).TrimEnd()), ">>")) {
                        text = _g3055._g3095(text, bracePos, 1, "(");
                        text = _g3055._g3095(text, closePos, 1, ")");
                    }
                    else {
                        string preExpression = _g3223._g3295(text, bracePos, Copyright_LorriVik_g3221.None);
                        // Otherwise the brace group is kept and wrapped, so "{1}" becomes "({1})".
                        // The exception is when the expression from _g3295 is non-empty and _g3025
                        // holds for it with '.'.
                        if (preExpression.Length <= 0 || !_g3023._g3025(preExpression, '.')) {
                            text = text.Insert(closePos + 1, ")");
                            text = text.Insert(bracePos, "(");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a _g1070 keyword with the access word for the output
    /// language. The word is "Friend" for App._g14, "internal" for App._g12 or App._g34, and
    /// "public" for App._g13; if none of these is set, the text is not changed. For App._g14, each
    /// key of _g403 is also replaced by its value at its first occurrence.
    /// </summary>
    private static void _g418(ref string text) {
        string replacement;
        if (App._g14)
            replacement = "Friend";
        else if (App._g12 || App._g34)
            replacement = "internal";
        else if (App._g13)
            replacement = "public";
        else
            return;

        int pos = _g3055.Copyright_LorriVik_g3101(text, _g1070.Copyright_LorriVik_g1106, 0, true);
        if (pos > -1) {
            int afterPos = pos + _g1070.Copyright_LorriVik_g1106.Length;
            // The keyword is replaced only if a character follows it and that character is not
            // ':'. The character before it, per _g3118, must be neither ':' nor ','; at position 0
            // this test is skipped.
            if (afterPos < text.Length && _g3055.Copyright_LorriVik_g3116(text, afterPos) != ':') {
                Boolean isValid;
                if (pos == 0) {
                    isValid = true;
                }
                else {
                    char ch = _g3055._g3118(text, pos - 1);
                    if (ch != ':' && ch != ',') {
                        isValid = true;
                    }
                    else {
                        isValid = false;
                    }
                }

                if (isValid) {
                    text = _g3055._g3095(text, pos, _g1070.Copyright_LorriVik_g1106.Length, replacement);
                }
            }
        }

        if (App._g14) {
            foreach (string key in _g403.Keys) {
                // Only the first occurrence of each key is considered. It uses the same test on
                // the preceding character, with no check of what follows.
                int keyPos = _g3055.Copyright_LorriVik_g3101(text, key, 0, true);
                if (keyPos > -1) {
                    Boolean isValid;
                    if (keyPos == 0) {
                        isValid = true;
                    }
                    else {
                        char ch = _g3055._g3118(text, keyPos - 1);
                        if (ch != ':' && ch != ',') {
                            isValid = true;
                        }
                        else {
                            isValid = false;
                        }
                    }

                    if (isValid) {
                        text = _g3055._g3095(text, keyPos, key.Length, _g403[key]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Merges preprocessor lines that end in a backslash with the lines after them, then cuts block
    /// comments out of the merged line. For example, "#define A 1 \" followed by "+ 2" becomes
    /// "#define A 1 + 2", and the second entry becomes "ignore". A continued line is merged only
    /// into a '#' line above it, and the last list entry is never examined.
    /// </summary>
    public static void _g419(List<string> lines) {
        //   Merge lines containing a continuation character within lines.
        //   Also remove comments within these statements.

        int i = -1;
        while (i < lines.Count - 1) {
            if (App._g84) {
                return;
            }
            i++;
            if (i < lines.Count - 1 && _g3055._g3078(lines[i], 0, '#', true)) {
                // _g3294 is applied to every '#' line before the backslash test, whether or not
                // the line continues.
                lines[i] = _g3223._g3294(lines[i]);
                if (_g3055._g3079(lines[i], -1, '\\', true)) {
                    int j = i;
                    // Each round cuts at the last backslash and appends the next entry, so a chain
                    // of continued lines collapses into line i. The j bound stops at the end of
                    // the list.
                    while (_g3055._g3079(lines[i], -1, '\\', true) && j < lines.Count - 1) {
                        int index = lines[i].LastIndexOf('\\');
                        j++;
                        lines[i] = lines[i].Substring(0, index) + lines[j];
                        // Absorbed entries become "ignore" instead of being removed, so i and the
                        // list length stay unchanged. The outer loop later passes over them
                        // because "ignore" does not start with '#'.
                        lines[j] = "ignore";
                    }

                    int commentPos = -1;
                    while ((commentPos = _g3055._g3100(lines[i], "/*", commentPos + 1, false, true)) > -1) {
                        int endPos = _g3023._g3032(lines[i], "*/", commentPos);
                        if (endPos > -1) {
                            lines[i] = lines[i].Substring(0, commentPos) + lines[i].Substring(endPos + 2);
                        }
                    }
                }
            }
        }
    }
}
