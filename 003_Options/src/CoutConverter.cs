/// <summary>
/// Rewrites C++ console-output statements line by line, turning cout member calls and &lt;&lt;
/// insertion chains into print or printf calls and recording notes for features it cannot carry
/// over. ConvertLine normalizes wcout and put calls for the current target, then tries
/// ConvertMemberCall and, failing that, ConvertInsertion; either success applies
/// NoteCollector.ClearLine to output and sets handled. The formatting fields are static and shared:
/// setf, unsetf, flags, width, precision and stream manipulators update them, and they keep their
/// values from one converted line to the next until Reset restores the defaults. ConvertInsertion
/// reads them when it picks the printf conversion character, width, precision and alignment for
/// each printed operand.
/// </summary>
internal static class CoutConverter {
    /// <summary>
    /// Once true, printed operands go through printf with a built format instead of a plain print;
    /// it is set by width, precision, flag and most manipulator handling, and cleared only by Reset
    /// or an unrecognised parameterized manipulator.
    /// </summary>
    private static bool usesFormatting;
    /// <summary>
    /// Field width for the next printed operand, where 0 means no width goes into the format; after
    /// setw it is set back to 0 once the following operand has been emitted.
    /// </summary>
    private static int width;
    /// <summary>
    /// Digits passed as precision to the format; 0 leaves the precision out.
    /// </summary>
    private static int precision;
    /// <summary>
    /// These start true so a fresh state formats values as decimal; decimalBase is tested first
    /// when the conversion is chosen, so while it stays set the flags after it are never reached.
    /// </summary>
    private static bool decimalBase = true, fixedNotation = true;
    /// <summary>
    /// Base, notation and boolalpha flags act as one group: setting any of them clears the whole
    /// group through ClearBaseFlags, while leftAligned and upperCase sit outside that group.
    /// </summary>
    private static bool hexBase, leftAligned, scientificNotation, upperCase, boolAlpha, octalBase;

    /// <summary>
    /// Restores the field-initializer defaults so a new conversion does not inherit flags, width or
    /// precision left over from earlier lines.
    /// </summary>
    public static void Reset() {
        usesFormatting = false;
        width = 0;
        precision = 0;
        decimalBase = true;
        fixedNotation = true;
        hexBase = false;
        leftAligned = false;
        scientificNotation = false;
        upperCase = false;
        boolAlpha = false;
        octalBase = false;
    }

    /// <summary>
    /// line is rewritten in place by the wcout and put renaming even when handled ends false; lines
    /// receives the generated statements after lineIndex, and wrapInBlock asks for braces around
    /// them.
    /// </summary>
    public static void ConvertLine(ref string line, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineIndex, bool wrapInBlock, out bool handled) {
        handled = false;
        // Folds wide output into the cout spelling so every later match only has to look for cout
        // and std::cout.
        line = StringHelper.ReplaceWholeWord(line, "wcout", "cout", true, true);
        line = StringHelper.ReplaceWholeWord(line, "std::wcout", "cout", true, true);
        // put writes a single character, so it maps to the target's write call that adds no
        // newline.
        if (App.IsCSharpTarget || App.IsCppCliTarget) {
            FunctionRenamer.RenameCall(ref line, "cout.put", "System.Console.Write", 1);
            FunctionRenamer.RenameCall(ref line, "std::cout.put", "System.Console.Write", 1);
        } else if (App.IsJavaTarget) {
            FunctionRenamer.RenameCall(ref line, "cout.put", "System.out.print", 1);
            FunctionRenamer.RenameCall(ref line, "std::cout.put", "System.out.print", 1);
        } else if (App.IsPythonTarget) {
            // Depending on NamespaceTracker, a bare cout.put is qualified first so the check below
            // only has to recognise the std:: form.
            if (NamespaceTracker.IsUsingNamespace("")) {
                line = StringHelper.ReplaceWholeWord(line, "cout.put", "std::cout.put", true, true);
            }
            // With exactly one non-empty argument, end = "" is inserted before the closing
            // parenthesis so no newline follows the character, e.g. std::cout.put(c); becomes
            // std::cout.put(c, end = "");.
            if (TextHelper.StartsWithText(line.TrimStart(), "std::cout.put(")) {
                // Because the trimmed line starts with std::cout.put(, the first '(' in the line
                // is that call's opening parenthesis.
                int openIndex = line.IndexOf('(');
                int closeIndex = ParenthesisHelper.FindClosing(line, openIndex);
                if (closeIndex > -1) {
                    string argumentText = ParenthesisHelper.GetContents(line, openIndex, closeIndex);
                    if (argumentText.Length > 0 && StringHelper.SplitTopLevel(argumentText, ',', false).Length == 1) {
                        TextHelper.RemoveFirst(line, "std::cout.put");
                        line = line.Insert(closeIndex, ", end = \"\"");
                    }
                }
            }
        }
        // Member calls are tried before insertion chains; a line matching either is treated as
        // fully converted.
        if (ConvertMemberCall(line)) {
            NoteCollector.ClearLine(output);
            handled = true;
            return;
        }
        if (ConvertInsertion(line, lines, lineIndex, wrapInBlock)) {
            NoteCollector.ClearLine(output);
            handled = true;
            return;
        }
    }

    /// <summary>
    /// Splits a flag expression on top-level | and applies each flag as set or cleared; e.g.
    /// "ios::hex | ios::uppercase" with set true clears the group, sets hexBase, adds the uppercase
    /// note and sets upperCase. Unrecognised names are ignored.
    /// </summary>
    private static void ApplyIosFlags(string flags, bool set) {
        foreach (string flag in StringHelper.SplitTopLevel(flags, '|', false)) {
            switch (flag.Trim()) {
            case "ios::boolalpha":
            case "std::ios::boolalpha":
                // Setting a grouped flag first clears the others so only one decides the
                // conversion; unsetting touches only the named flag, which can leave the group
                // empty and the conversion character '\0'.
                if (set) {
                    ClearBaseFlags();
                }
                boolAlpha = set;
                break;
            case "ios::dec":
            case "std::ios::dec":
                if (set) {
                    ClearBaseFlags();
                }
                decimalBase = set;
                break;
            case "ios::fixed":
            case "std::ios::fixed":
                if (set) {
                    ClearBaseFlags();
                }
                fixedNotation = set;
                break;
            case "ios::hex":
            case "std::ios::hex":
                if (set) {
                    ClearBaseFlags();
                }
                hexBase = set;
                break;
            // Flags with no equivalent here only add a note and leave the state alone, whether set
            // or cleared.
            case "ios::internal":
            case "std::ios::internal":
                NoteCollector.AddNote(ConversionNote.CoutInternal);
                break;
            case "ios::left":
            case "std::ios::left":
                leftAligned = set;
                break;
            case "ios::oct":
            case "std::ios::oct":
                if (set) {
                    ClearBaseFlags();
                }
                octalBase = set;
                break;
            case "ios::right":
            case "std::ios::right":
                // right is the inverse of left, so unsetting right turns left alignment on.
                leftAligned = !set;
                break;
            case "ios::scientific":
            case "std::ios::scientific":
                if (set) {
                    ClearBaseFlags();
                }
                scientificNotation = set;
                break;
            case "ios::showbase":
            case "std::ios::showbase":
                NoteCollector.AddNote(ConversionNote.CoutShowBase);
                break;
            case "ios::showpoint":
            case "std::ios::showpoint":
                NoteCollector.AddNote(ConversionNote.CoutShowPoint);
                break;
            case "ios::showpos":
            case "std::ios::showpos":
                NoteCollector.AddNote(ConversionNote.CoutShowPos);
                break;
            case "ios::unitbuf":
            case "std::ios::unitbuf":
                NoteCollector.AddNote(ConversionNote.CoutUnitBuf);
                break;
            case "ios::uppercase":
            case "std::ios::uppercase":
                NoteCollector.AddNote(ConversionNote.CoutUppercase);
                upperCase = set;
                break;
            }
        }
    }

    /// <summary>
    /// Handles a single-argument call on cout such as cout.width(8) or cout.setf(ios::hex) and
    /// returns true when it updated the state or added a note; false sends the line on to insertion
    /// handling. The std:: normalisation here changes only this local copy.
    /// </summary>
    private static bool ConvertMemberCall(string line) {
        line = StringHelper.ReplaceWholeWord(line, "std::cout", "cout", true, true);
        int memberIndex = StringHelper.IndexOfWord(line, "cout.", 0, true);
        if (memberIndex == -1) {
            return false;
        }
        string memberName = IdentifierHelper.GetIdentifierAt(line, memberIndex + "cout.".Length);
        // The argument list comes from the first '(' outside quotes after the member, so an empty
        // call such as cout.flush() is left unhandled.
        int openIndex = StringHelper.IndexOfOutsideQuotes(line, '(', memberIndex);
        if (openIndex == -1) {
            return false;
        }
        string argumentText = ParenthesisHelper.GetContents(line, openIndex);
        if (argumentText.Length == 0) {
            return false;
        }
        string[] arguments = StringHelper.SplitTopLevel(argumentText, ',', false);
        // Two-argument setf is only noted and declined; every other count except one is declined
        // too.
        if (arguments.Length == 2 && memberName == "setf") {
            NoteCollector.AddNote(ConversionNote.CallsToSetfUsingTwoArgs);
            return false;
        }
        if (arguments.Length != 1) {
            return false;
        }
        switch (memberName) {
        case "setf":
            ApplyIosFlags(arguments[0].Trim(), true);
            usesFormatting = true;
            break;
        case "unsetf":
            ApplyIosFlags(arguments[0].Trim(), false);
            usesFormatting = true;
            break;
        // flags replaces the whole flag set, so the group, alignment and uppercase are cleared
        // before the argument's flags are set.
        case "flags":
            ClearBaseFlags();
            leftAligned = false;
            upperCase = false;
            ApplyIosFlags(arguments[0].Trim(), true);
            usesFormatting = true;
            break;
        case "width":
            int newWidth;
            // A non-numeric width such as cout.width(n) keeps the old width but still switches on
            // formatted output.
            if (int.TryParse(arguments[0].Trim(), out newWidth)) {
                width = newWidth;
            }
            usesFormatting = true;
            break;
        case "precision":
            int newPrecision;
            if (int.TryParse(arguments[0].Trim(), out newPrecision)) {
                precision = newPrecision;
            }
            usesFormatting = true;
            break;
        // fill is only noted and does not switch on formatted output.
        case "fill":
            NoteCollector.AddNote(ConversionNote.CoutFillFunction);
            break;
        default:
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clears fixedNotation, scientificNotation and boolAlpha as well as the numeric bases;
    /// leftAligned and upperCase keep their values.
    /// </summary>
    private static void ClearBaseFlags() {
        decimalBase = false;
        fixedNotation = false;
        hexBase = false;
        scientificNotation = false;
        boolAlpha = false;
        octalBase = false;
    }

    /// <summary>
    /// Splits a cout &lt;&lt; chain into one print statement per value, inserted into lines after
    /// lineIndex, while manipulators only change the shared state. For example cout &lt;&lt;
    /// setw(5) &lt;&lt; x &lt;&lt; endl; yields a printf of x using width 5 and a print of "\n".
    /// Returns false for lines that are not insertion chains or when cancellation is requested.
    /// </summary>
    private static bool ConvertInsertion(string line, System.Collections.Generic.List<string> lines, int lineIndex, bool wrapInBlock) {
        // Spaces are removed before matching so both cout << x and cout<<x are recognised.
        if (TextHelper.StartsWithText(TextHelper.RemoveSpaces(line), "cout<<") || TextHelper.StartsWithText(TextHelper.RemoveSpaces(line), "std::cout<<")) {
            string indent = StringHelper.CurrentIndent;
            int operatorIndex = -1;
            string operand;
            // Each generated line goes one position further down, starting just below the source
            // line, so the statements keep the chain's order.
            int insertOffset = 1;
            // The opening brace needs both block braces and wrapInBlock, while the closing brace
            // at the end depends on wrapInBlock alone.
            if (App.UseBlockBraces) {
                if (wrapInBlock) {
                    lines.Insert(lineIndex + insertOffset, indent + "{");
                    insertOffset++;
                }
            }
            // Width from setw lasts for one printed operand: the next pass marks it used and the
            // pass after that sets width back to 0. In cout << setw(5) << x << y, x gets width 5
            // and y none.
            bool widthPending = false, widthUsed = false;
            // Each pass finds the next << outside quotes, starting just past the previous one.
            while ((operatorIndex = StringHelper.IndexOfOutsideQuotes(line, "<<", operatorIndex + 1, false, true)) > -1) {
                if (App.CancelRequested) {
                    return false;
                }
                if (widthPending) {
                    if (widthUsed) {
                        widthUsed = false;
                        widthPending = false;
                        width = 0;
                    } else {
                        widthUsed = true;
                    }
                }
                // A << inside round brackets, as in cout << (a << 2), belongs to an operand and is
                // skipped.
                if (!ParenthesisHelper.IsInsideBrackets(line, operatorIndex, BracketKind.Round)) {
                    int nextIndex = operatorIndex;
                    // The operand ends at the next << outside round brackets, or runs to the end
                    // of the line with the semicolon trimmed.
                    while ((nextIndex = StringHelper.IndexOfOutsideQuotes(line, "<<", nextIndex + 1, false, true)) > -1 && ParenthesisHelper.IsInsideBrackets(line, nextIndex, BracketKind.Round)) {
                        if (App.CancelRequested) {
                            return false;
                        }
                    }
                    if (nextIndex > -1) {
                        operand = line.Substring(operatorIndex + 2, nextIndex - operatorIndex - 2).Trim();
                    } else {
                        operand = line.Substring(operatorIndex + 2).Trim().TrimEnd(new char[]{';'});
                    }
                    // Starts true so recognised manipulators produce no output; only values to
                    // print and endl or ends clear it.
                    bool isManipulator = true;
                    switch (operand) {
                    case "boolalpha":
                    case "cout.boolalpha":
                    case "std::cout.boolalpha":
                    case "std::boolalpha":
                        ClearBaseFlags();
                        boolAlpha = true;
                        usesFormatting = true;
                        break;
                    case "dec":
                    case "cout.dec":
                    case "std::cout.dec":
                    case "std::dec":
                        ClearBaseFlags();
                        decimalBase = true;
                        usesFormatting = true;
                        break;
                    case "endl":
                    case "cout.endl":
                    case "std::cout.endl":
                    case "std::endl":
                        // endl becomes a newline value printed like any other operand, spelled for
                        // the target language.
                        if (App.IsVisualBasicTarget) {
                            operand = "ControlChars.Lf";
                        } else {
                            operand = "\"\\n\"";
                        }
                        isManipulator = false;
                        break;
                    case "ends":
                    case "cout.ends":
                    case "std::cout.ends":
                    case "std::ends":
                        if (App.IsVisualBasicTarget) {
                            operand = "vbNullChar";
                        } else {
                            operand = "\"\\0\"";
                        }
                        isManipulator = false;
                        break;
                    case "fixed":
                    case "cout.fixed":
                    case "std::cout.fixed":
                    case "std::fixed":
                        ClearBaseFlags();
                        fixedNotation = true;
                        usesFormatting = true;
                        break;
                    case "flush":
                    case "cout.flush":
                    case "std::cout.flush":
                    case "std::flush":
                        NoteCollector.AddNote(ConversionNote.CoutFlush);
                        break;
                    case "hex":
                    case "cout.hex":
                    case "std::cout.hex":
                    case "std::hex":
                        ClearBaseFlags();
                        hexBase = true;
                        usesFormatting = true;
                        break;
                    case "internal":
                    case "cout.internal":
                    case "std::cout.internal":
                    case "std::internal":
                        NoteCollector.AddNote(ConversionNote.CoutInternal);
                        break;
                    case "left":
                    case "cout.left":
                    case "std::cout.left":
                    case "std::left":
                        leftAligned = true;
                        usesFormatting = true;
                        break;
                    case "noboolalpha":
                    case "cout.noboolalpha":
                    case "std::cout.noboolalpha":
                    case "std::noboolalpha":
                        boolAlpha = false;
                        usesFormatting = true;
                        break;
                    case "noshowbase":
                    case "cout.noshowbase":
                    case "std::cout.noshowbase":
                    case "std::noshowbase":
                        NoteCollector.AddNote(ConversionNote.CoutNoShowBase);
                        break;
                    case "noshowpoint":
                    case "cout.noshowpoint":
                    case "std::cout.noshowpoint":
                    case "std::noshowpoint":
                        NoteCollector.AddNote(ConversionNote.CoutNoShowPoint);
                        break;
                    case "noshowpos":
                    case "cout.noshowpos":
                    case "std::cout.noshowpos":
                    case "std::noshowpos":
                        NoteCollector.AddNote(ConversionNote.CoutNoShowPos);
                        break;
                    case "nounitbuf":
                    case "cout.nounitbuf":
                    case "std::cout.nounitbuf":
                    case "std::nounitbuf":
                        NoteCollector.AddNote(ConversionNote.CoutNoUnitBuf);
                        break;
                    case "nouppercase":
                    case "cout.nouppercase":
                    case "std::cout.nouppercase":
                    case "std::nouppercase":
                        NoteCollector.AddNote(ConversionNote.CoutNoUppercase);
                        upperCase = false;
                        break;
                    case "oct":
                    case "cout.oct":
                    case "std::cout.oct":
                    case "std::oct":
                        ClearBaseFlags();
                        octalBase = true;
                        usesFormatting = true;
                        break;
                    case "right":
                    case "cout.right":
                    case "std::cout.right":
                    case "std::right":
                        leftAligned = false;
                        usesFormatting = true;
                        break;
                    case "scientific":
                    case "cout.scientific":
                    case "std::cout.scientific":
                    case "std::scientific":
                        ClearBaseFlags();
                        scientificNotation = true;
                        usesFormatting = true;
                        break;
                    case "showbase":
                    case "cout.showbase":
                    case "std::cout.showbase":
                    case "std::showbase":
                        NoteCollector.AddNote(ConversionNote.CoutShowBase);
                        break;
                    case "showpoint":
                    case "cout.showpoint":
                    case "std::cout.showpoint":
                    case "std::showpoint":
                        NoteCollector.AddNote(ConversionNote.CoutShowPoint);
                        break;
                    case "showpos":
                    case "cout.showpos":
                    case "std::cout.showpos":
                    case "std::showpos":
                        NoteCollector.AddNote(ConversionNote.CoutShowPos);
                        break;
                    case "unitbuf":
                    case "cout.unitbuf":
                    case "std::cout.unitbuf":
                    case "std::unitbuf":
                        NoteCollector.AddNote(ConversionNote.CoutUnitBuf);
                        break;
                    case "uppercase":
                    case "cout.uppercase":
                    case "std::cout.uppercase":
                    case "std::uppercase":
                        NoteCollector.AddNote(ConversionNote.CoutUppercase);
                        upperCase = true;
                        break;
                    // Operands not matched by name are checked by leading identifier for a
                    // parameterized manipulator; anything else is an ordinary value to print.
                    default:
                        bool isParameterizedManipulator;
                        bool isSetBase = false, isSetFill = false;
                        switch (IdentifierHelper.GetLeadingIdentifier(operand, 0)) {
                        case "setiosflags":
                        case "std::setiosflags":
                        case "resetiosflags":
                        case "std::resetiosflags":
                        case "setprecision":
                        case "std::setprecision":
                        case "setw":
                        case "std::setw":
                            isParameterizedManipulator = true;
                            break;
                        case "setbase":
                        case "std::setbase":
                            isParameterizedManipulator = true;
                            isSetBase = true;
                            break;
                        case "setfill":
                        case "std::setfill":
                            isParameterizedManipulator = true;
                            isSetFill = true;
                            break;
                        default:
                            isParameterizedManipulator = false;
                            break;
                        }
                        // setbase and setfill are only noted and produce no output.
                        if (isSetBase) {
                            NoteCollector.AddNote(ConversionNote.CoutSetBase);
                        } else if (isSetFill) {
                            NoteCollector.AddNote(ConversionNote.CoutSetFill);
                        } else if (isParameterizedManipulator) {
                            usesFormatting = true;
                            string argument = "";
                            int openIndex = StringHelper.IndexOfOutsideQuotes(operand, '(', 0);
                            if (openIndex > -1) {
                                string[] arguments = StringHelper.SplitTopLevel(ParenthesisHelper.GetContents(operand, openIndex), ',', false);
                                // Without exactly one argument this leaves the switch with
                                // isManipulator still true, so nothing is emitted and only
                                // usesFormatting has changed.
                                if (arguments.Length != 1) {
                                    break;
                                }
                                argument = arguments[0].Trim();
                            }
                            if (TextHelper.StartsWithText(operand, "setiosflags") || TextHelper.StartsWithText(operand, "std::setiosflags")) {
                                ApplyIosFlags(argument, true);
                            } else if (TextHelper.StartsWithText(operand, "resetiosflags") || TextHelper.StartsWithText(operand, "std::resetiosflags")) {
                                ApplyIosFlags(argument, false);
                            } else if (TextHelper.StartsWithText(operand, "setprecision") || TextHelper.StartsWithText(operand, "std::setprecision")) {
                                int newPrecision;
                                if (int.TryParse(argument, out newPrecision)) {
                                    precision = newPrecision;
                                }
                            } else if (TextHelper.StartsWithText(operand, "setw") || TextHelper.StartsWithText(operand, "std::setw")) {
                                int newWidth;
                                if (int.TryParse(argument, out newWidth)) {
                                    // Only a parsed setw arms widthPending; a non-numeric setw
                                    // argument leaves width unchanged.
                                    width = newWidth;
                                    widthPending = true;
                                }
                            } else {
                                usesFormatting = false;
                                isManipulator = false;
                            }
                        } else {
                            isManipulator = false;
                        }
                        break;
                    }
                    // Values go through printf once any formatting was requested, on this line or
                    // an earlier one, and through a plain print otherwise.
                    if (!isManipulator) {
                        if (usesFormatting) {
                            char conversion;
                            // The first set flag in this order picks the conversion: d, f, x, e,
                            // b, o, with upperCase choosing X or E; e.g. after << hex << uppercase
                            // it is X. Since decimalBase starts true, a value after only setw(5)
                            // uses d.
                            if (decimalBase) {
                                conversion = 'd';
                            } else if (fixedNotation) {
                                conversion = 'f';
                            } else if (hexBase) {
                                if (upperCase) {
                                    conversion = 'X';
                                } else {
                                    conversion = 'x';
                                }
                            } else if (scientificNotation) {
                                if (upperCase) {
                                    conversion = 'E';
                                } else {
                                    conversion = 'e';
                                }
                            } else if (boolAlpha) {
                                conversion = 'b';
                            } else if (octalBase) {
                                conversion = 'o';
                            } else {
                                conversion = '\0';
                            }
                            // Width and precision are passed as empty strings when 0 so the format
                            // leaves them out; the fourth argument is always false here.
                            string format = FormatSpecifier.Build(width > 0 ? width.ToString() : "", conversion, precision > 0 ? precision.ToString() : "", false, leftAligned);
                            format = "\"" + format + "\"";
                            // Leading * and spaces are stripped from the operand before it is
                            // placed in the call.
                            lines.Insert(lineIndex + insertOffset, indent + "System.out.printf(" + format + ", " + operand.TrimStart('*', ' ') + ");");
                        } else {
                            lines.Insert(lineIndex + insertOffset, indent + "System.out.print(" + operand.TrimStart('*', ' ') + ");");
                        }
                        insertOffset++;
                    }
                }
            }
            if (wrapInBlock) {
                if (App.IsVisualBasicTarget) {
                    lines.Insert(lineIndex + insertOffset, indent + "}");
                } else {
                    // Outside Visual Basic the closing brace goes one IndentUnit left of the
                    // current indent, or stays at the current indent when that is no longer than
                    // one unit.
                    string outerIndent = indent.Length > IndentSettings.IndentUnit.Length ? indent.Substring(0, indent.Length - IndentSettings.IndentUnit.Length) : indent;
                    lines.Insert(lineIndex + insertOffset, outerIndent + "}");
                }
                insertOffset++;
            }
            return true;
        }
        return false;
    }
}
