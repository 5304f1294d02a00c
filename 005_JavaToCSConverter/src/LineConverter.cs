/*
 * Converts Java-style source text into C++ text in two passes. MainPass walks the source lines
 * with an index that helpers can move and that inserted lines shift. Each line goes through the
 * local ConvertStatement chain and is then appended to ConversionState.Output, which can point at
 * the header text or at a separate implementation text while a method definition is written. A
 * ConversionState carries the block stack, method flags, includes and name replacements from line
 * to line, and ConvertFragment shares a parent state through a static stack for nested
 * conversions. FinalPass runs over MainPass output, folds marked chained-constructor calls into
 * initializer lists, maps type names and adds file prefixes. Both passes skip lines whose text is
 * exactly "ignore".
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class LineConverter {

    /// <summary>
    /// Marker text. ConvertMethodHeader appends it to a constructor header's comment when the
    /// chained this(...) or base(...) call contains a lambda or an anonymous class. FinalPass finds
    /// it in the comment, removes it and appends the chained call to the header as " : call".
    /// </summary>
    private const string ChainedConstructorNote = "Converter note: chained constructor call";

    /// <summary>
    /// Converts a piece of code by running MainPass in fragment mode and returns only the main
    /// text; the implementation text is discarded. With a non-null parentState, MainPass reuses
    /// that state, so the fragment sees and changes the caller's blocks, method flags and
    /// replacements. With null, MainPass builds a fresh state whose InsideMethod is taken from
    /// insideMethod.
    /// </summary>
    public static string ConvertFragment(string code, bool insideMethod = true, LineConverter.ConversionState parentState = null, bool trackIndentation = false) {
        try {
            // Pushed even when null so the Pop in finally always balances it. A null on top makes
            // MainPass build a new state instead of reusing one.
            stateStack.Push(parentState);

            string convertedText;
            string implementationText;

            // separateHeader is false and both file names are empty, so a fragment never splits
            // its output and every step guarded by !isFragment is skipped.
            MainPass(code, true, trackIndentation, insideMethod, false, out convertedText, out implementationText, "", "");

            return convertedText;
        } finally {
            // Runs even when MainPass throws or returns early on the cancel flag, so the stack
            // never keeps a stale state.
            stateStack.Pop();
        }
    }

    /// <summary>
    /// Converts source into mainText and implementationText. Each line is pre-processed, passed
    /// through ConvertStatement, which returns true to drop it, and otherwise appended to
    /// state.Output with its comment re-attached. Method headers can route the body into
    /// implementationFileText through WriteMethodDefinition until a closing brace asks for the main
    /// text back. After the loop the namespace is closed, file start and end texts are added for
    /// full files, and a fragment hands the parent state its Output back.
    /// </summary>
    public static void MainPass(string source, bool isFragment, bool trackIndentation, bool insideMethod, bool separateHeader, out string mainText, out string implementationText, string fileName, string headerFileName) {
        // Both outputs are set first, so a return on the cancel flag inside the loop leaves them
        // empty.
        mainText = "";
        implementationText = "";

        int tickCount = Environment.TickCount;
        // Starts as separateHeader. Class headers, method headers and closing braces turn it off
        // or set it back to separateHeader, so splitting is decided per class and per method.
        bool splitImplementation = separateHeader;
        StringBuilder cppTextFile = new StringBuilder();
        StringBuilder implementationFileText = new StringBuilder();
        // Passed by ref to a rewrite helper inside ConvertStatement and later to the file-start
        // builder.
        bool literalsUsed = false;
        _g530 typeOptions = new _g530();
        // Set by ConvertPackage. While true, non-fragment lines get one extra indent unit when
        // _g2693 is above zero, WriteMethodDefinition indents definitions, and CloseNamespace
        // writes the closing braces.
        bool namespaceOpen = false;
        ConversionState state;
        StringBuilder parentOutput;

        // Only a fragment with a non-null state on the stack reuses it. parentOutput keeps that
        // state's buffer so it can be restored at the end, because Output is pointed at this
        // pass's own buffer right below.
        if (isFragment && stateStack.Count > 0 && stateStack.Peek() != null) {
            state = stateStack.Peek();
            parentOutput = state.Output;
        } else {
            state = new ConversionState();

            state.InsideMethod = insideMethod;

            parentOutput = null;
        }

        // All appends from this pass go to the local buffer until WriteMethodDefinition points
        // Output at implementationFileText.
        state.Output = cppTextFile;

        // The list is changed during the loop: steps insert lines after the current index (lock
        // lines, close calls, outer-instance assignments, overloads) and overwrite lines with
        // "ignore" so a later iteration skips them.
        List<string> sourceFileLines = new List<string>(_g2728._g2754(source));

        // Only a full file runs this setup and computes SharedFromThisNeeded from all of its
        // lines; a fragment runs inside the setup of the pass that called it.
        if (!isFragment) {
            state.SharedFromThisNeeded = Copyright_LorriVik_g811._g822(sourceFileLines);

            _g3830.Copyright_LorriVik_g3831._g585();

            _g685.Copyright_LorriVik_g686();
            _g685._g687();
            _g685._g689(state.Output, 0);
        }

        // When set, every line is reported under "MainPass" and the elapsed ticks of the whole
        // pass under "MP".
        bool showDetailedPassTimes = Copyright_LorriVik_g1111._g1127;
        // Starts at -1 because it is incremented at the top of each iteration. Helpers take it by
        // ref and may move it; HandleBraceLine sets it one back so the same position is read again
        // after lines were removed there.
        int num = -1;

        // The bound is read again on every iteration because lines can be inserted while the loop
        // runs.
        while (num < sourceFileLines.Count - 1) {
            // Checked before each line; when set, MainPass returns with both outputs still empty.
            if (App._g58) {
                return;
            }

            if (!isFragment) {
                _g2517._g2532();
            }

            // Per-line flags reset on each iteration. ConvertStatement captures and sets them, and
            // the output steps below read them after it returns.
            string commentText = "";
            bool restoreMainOutput = false;
            bool methodHeaderConverted = false;
            string initializerList = "";
            bool hasBodyContent = false;
            bool namespaceStarted = false;
            string methodNotes = "";
            bool addOpeningBrace = false;
            bool doWhileEnded = false;

            _g2284 objectType = _g2284.Other;

            num++;
            // A second cursor that is passed by ref to helpers and to EndMethod; unlike num it
            // does not drive the loop.
            int oldIndex = num;

            // Any carriage return left over from splitting the source is removed before the text
            // is examined.
            string trimmedLine = sourceFileLines[num].TrimEnd('\r');

            //returns true when the line is to be dropped
            bool ConvertStatement() {
                // Captures trimmedLine, num, oldIndex and the per-line flags of the loop and
                // changes them in place. The order is fixed: split off the comment, apply
                // replacements, handle special lines, brace lines and lone semicolons, records and
                // anonymous classes, enum and interface members, then classify declarations and
                // run the rewrite chain. A false return keeps the line as it now stands, including
                // lines that were commented out along the way.
                _g685._g688();

                // The trailing comment goes into commentText first, so the rewrites below see code
                // only; the loop appends the comment again after the line is written.
                _g112.Copyright_LorriVik_g121(ref trimmedLine, out commentText);
                // The state's type replacements are applied before its member replacements, and
                // both run before any other step sees the line.
                _g3944.Copyright_LorriVik_g3831._g2380(ref trimmedLine, state.TypeReplacements);
                _g3944.Copyright_LorriVik_g3831._g2380(ref trimmedLine, state.MemberReplacements);

                if (!isFragment) {
                    App.Copyright_LorriVik_g1(trimmedLine);
                }

                // When this check returns true, the line is handed with the lines list to a second
                // helper and dropped from the output.
                if (_g2253._g2260(ref trimmedLine, sourceFileLines, num)) {
                    Copyright_LorriVik_g811.Copyright_LorriVik_g891(trimmedLine, sourceFileLines, num);
                    return true;
                }

                // Runs only outside method bodies; its second output is ignored.
                if (!state.InsideMethod) {
                    _g1028.Copyright_LorriVik_g1051(ref trimmedLine, out _);
                }

                bool isAnnotationDefinition;

                // Sets state.OverrideAnnotation, which AddVirtualOrOverride reads to avoid adding
                // the override token twice. The interface, native and abstract converters reset it
                // after use, and EndMethod resets it when a method closes.
                _g2253._g2272(ref trimmedLine, isFragment, state.InsideEnum, out _, out state.OverrideAnnotation, out isAnnotationDefinition, out _);

                // An annotation type definition is recorded as a note, commented out and kept with
                // no further conversion.
                if (isAnnotationDefinition) {
                    _g2517._g2540(_g255.AnnotationDefinitions);

                    //comment out the annotation definition
                    _g343._g345(ref trimmedLine, sourceFileLines, num);

                    return false;
                }

                if (!isFragment) {
                    App.Copyright_LorriVik_g1(trimmedLine);
                }

                bool isBraceLine;
                bool skipLine;

                // May move num, switch state.Output and change splitImplementation. skipLine drops
                // the line; isBraceLine keeps it with no further conversion.
                HandleBraceLine(ref trimmedLine, state, out isBraceLine, out skipLine, isFragment, cppTextFile, implementationFileText, sourceFileLines, ref num, ref oldIndex, ref commentText, out restoreMainOutput, ref splitImplementation, separateHeader, namespaceOpen);

                if (skipLine) {
                    return true;
                }

                if (isBraceLine) {
                    return false;
                }

                // A statement that is only ";" is blanked outside methods and kept inside them;
                // either way nothing else is done to it.
                if (_g650._g655(trimmedLine, ';') && trimmedLine.Trim() == ";") {
                    if (!state.InsideMethod) {
                        trimmedLine = "";
                    }
                    return false;
                }

                _g2238._g2244(trimmedLine, sourceFileLines, num);

                bool recordConverted;
                // A true return drops the line; recordConverted keeps the converted line with no
                // further steps.
                if (_g2253.Copyright_LorriVik_g2281(ref trimmedLine, sourceFileLines, ref num, out recordConverted)) {
                    return true;
                }

                if (recordConverted) {
                    return false;
                }

                // Skipped inside an enum body unless a method there is being converted.
                if (!state.InsideEnum || state.InsideMethod) {
                    Copyright_LorriVik_g811._g825(ref trimmedLine, sourceFileLines, num);
                }

                // Gets oldIndex by ref and the whole state, so it may move the second cursor.
                _g3777.Copyright_LorriVik_g3781(ref trimmedLine, sourceFileLines, num, ref oldIndex, state);

                // trimmedLine is reassigned from a call given "->" and "=>"; FinalPass makes the
                // mirror call with "=>" and "->", so every step in between sees the "=>" form.
                trimmedLine = _g2728._g2775(trimmedLine, "->", "=>", true, false, true);

                // Lines starting with "import " skip these four rewrites and reach the
                // ImportStatement case unchanged.
                if (!_g2728._g2758(trimmedLine, 0, "import ", true, true, true)) {
                    Copyright_LorriVik_g2501.Copyright_LorriVik_g2511(ref trimmedLine, sourceFileLines, num);
                    Copyright_LorriVik_g2501._g2510(ref trimmedLine);

                    _g669._g677(ref trimmedLine, false);
                    _g3725._g3769(ref trimmedLine, state.Includes);
                }

                string className;
                string baseClasses;
                int bracePos;
                int startPos;
                int endPos;

                // This check reports a class body opened on this line, with the class name, base
                // list, brace position and a line range. Such a line is either turned into a
                // lambda header or passed to _g502._g510; when neither works it is commented out,
                // noted as an anonymous inner class that could not be converted, and kept.
                if (_g502._g508(trimmedLine, sourceFileLines, num, out className, out baseClasses, out bracePos, out startPos, out endPos)) {
                    bool convertedToLambda = false;

                    string lambdaParameters;

                    // With the option on and both checks passing, the line is cut at bracePos and
                    // "[&] (" + lambdaParameters + ")" is appended; for lambdaParameters "int x"
                    // the new tail is "[&] (int x)".
                    if (Options.Copyright_LorriVik_g3681._g3690 && _g140._g155(className) && _g2253.Copyright_LorriVik_g2271(sourceFileLines, startPos, endPos, out lambdaParameters)) {
                        trimmedLine = trimmedLine.Substring(0, bracePos) + "[&] (" + lambdaParameters + ")";

                        convertedToLambda = true;
                    }

                    if (!convertedToLambda && !_g502._g510(ref trimmedLine, state.InsideMethod, state.IsStaticMethod, state.TypeReplacements, state.MemberReplacements, className, baseClasses, sourceFileLines, num, bracePos)) {
                        _g343._g345(ref trimmedLine, sourceFileLines, num);

                        _g2517._g2540(_g255.AnonymousInnerClassCouldNotBeConverted);

                        return false;
                    }
                }

                // Set only by ConvertInterfaceMember. When true, the whole classification and
                // rewrite chain below is skipped and only the common final steps run.
                bool conversionMade = false;

                // Lines inside an enum body go to the state's EnumConverter; its skip flag drops
                // the line and its handled flag keeps it as converted.
                if (state.InsideEnum) {
                    bool skipEnumLine = false;
                    bool enumLineHandled = false;

                    state.EnumConverter.Copyright_LorriVik_g3696(ref trimmedLine, state, sourceFileLines, num, ref commentText, ref skipEnumLine, ref enumLineHandled);

                    if (skipEnumLine) {
                        return true;
                    }

                    if (enumLineHandled) {
                        return false;
                    }
                } else if (_g3830.Copyright_LorriVik_g3831._g2690 == _g218.InterfaceType && !state.InsideMethod) {
                    //interface members become pure virtual
                    ConvertInterfaceMember(ref trimmedLine, state, sourceFileLines, num, ref methodNotes, out conversionMade);

                    // Full files report the interface member line, whether output currently goes
                    // to the implementation text, the declared types and whether the member was
                    // converted.
                    if (!isFragment) {
                        _g987._g999(trimmedLine, fileName, splitImplementation, ReferenceEquals(state.Output, implementationFileText), state.DeclaredTypes, conversionMade);
                    }
                }

                if (!conversionMade) {
                    // Trailing whitespace is removed before the line is classified.
                    trimmedLine = trimmedLine.TrimEnd();

                    // Inside a method, or on a blank line, the kind is Other, so method bodies
                    // never reach the header converters below.
                    if (state.InsideMethod || trimmedLine.Trim().Length == 0) {
                        objectType = _g2284.Other;
                    } else {
                        // The classifier is given the line, the result of _g343._g348 for this
                        // position and the current class name.
                        objectType = Copyright_LorriVik_g2286._g2302(trimmedLine, _g343._g348(trimmedLine, sourceFileLines, num), _g3830.Copyright_LorriVik_g3831._g2697());

                        // Each header kind has its own converter. RecordHeader, ImportStatement
                        // and PackageStatement end ConvertStatement inside the switch; all other
                        // kinds fall through to the shared rewrites below.
                        switch (objectType) {
                            case _g2284.AbstractMethodHeader:
                                ConvertAbstractMethodHeader(ref trimmedLine, state, sourceFileLines, num, ref methodNotes);
                                break;
                            case _g2284.APIDeclaration:
                                ConvertNativeDeclaration(ref trimmedLine, state, sourceFileLines, num, ref methodNotes);
                                break;
                            case _g2284.MethodHeader:
                                ConvertMethodHeader(ref trimmedLine, state, sourceFileLines, num, ref splitImplementation, separateHeader, ref methodHeaderConverted, ref commentText, ref methodNotes, ref initializerList);
                                break;
                            case _g2284.ClassHeader:
                                ConvertClassHeader(ref trimmedLine, state, sourceFileLines, num, separateHeader, ref splitImplementation, ref commentText);
                                break;
                            case _g2284.InterfaceHeader:
                                ConvertInterfaceHeader(ref trimmedLine, state, sourceFileLines, num);
                                break;
                            case _g2284.RecordHeader:
                                // Records are not converted: a note is recorded and the line is
                                // commented out and kept.
                                _g2517._g2540(_g255.RecordsNotConverted);
                                _g343._g345(ref trimmedLine, sourceFileLines, num);
                                return false;
                            case _g2284.EnumHeader:
                                // From here until the enum's closing brace, where HandleBraceLine
                                // clears InsideEnum, lines are routed to EnumConverter at the top
                                // of this function.
                                state.InsideEnum = true;
                                state.EnumConverter._g3695(ref trimmedLine, state);
                                break;
                            case _g2284.FieldDeclaration:
                                // Looks for _g358._g402, the same token whose presence sets
                                // IsStaticMethod in ConvertMethodHeader; only fields that contain
                                // it go through this helper.
                                if (_g2728._g2782(trimmedLine, _g358._g402, 0, true) > -1) {
                                    Copyright_LorriVik_g811.Copyright_LorriVik_g826(ref trimmedLine, ref oldIndex, sourceFileLines);
                                }

                                _g3650.Copyright_LorriVik_g3651(ref trimmedLine, _g3830.Copyright_LorriVik_g3831._g2697(), false, false, out _);

                                // Marks the line as carrying a body for the many rewrite helpers
                                // below that take hasBodyContent.
                                hasBodyContent = true;

                                // Moves the oldIndex cursor on for the field.
                                _g502._g509(sourceFileLines, ref oldIndex);

                                break;
                            case _g2284.ImportStatement:
                                bool importHandled;

                                // When the import step reports the line handled it is dropped;
                                // otherwise it gets one last call and is kept, skipping all later
                                // steps.
                                _g3650.Copyright_LorriVik_g3666(ref trimmedLine, state, splitImplementation, implementationFileText, typeOptions, fileName, out importHandled);

                                if (importHandled) {
                                    return true;
                                }

                                _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g2396(ref trimmedLine);

                                return false;
                            case _g2284.PackageStatement:
                                // The package line becomes a namespace header; namespaceStarted
                                // makes the loop append "{" after it.
                                ConvertPackage(ref trimmedLine, state, splitImplementation, implementationFileText, isFragment, ref namespaceOpen, ref namespaceStarted);

                                return false;
                        }
                    }

                    // Ordinary statements are dispatched by their leading keyword; most
                    // control-flow heads set InsideMethod, so a body seen without its method
                    // header is still treated as method code.
                    if (objectType == _g2284.Other) {
                        // A local class declaration is noted, commented out and kept.
                        if (_g2728._g2758(trimmedLine, 0, _g358._g365, true, false, true)) {
                            _g2517._g2540(_g255.LocalClasses);
                            _g343._g345(ref trimmedLine, sourceFileLines, num);
                            return false;
                        }

                        // Lines starting with "assert" get their own rewrite and then continue
                        // through the shared steps.
                        if (_g2728._g2758(trimmedLine, 0, "assert", true, false, true)) {
                            _g2253._g2259(ref trimmedLine);
                        } else if (state.InsideMethod && _g2907._g2978(trimmedLine)) {
                            hasBodyContent = true;

                            _g3650._g3653(ref trimmedLine, state, sourceFileLines, num);
                        } else if (_g1028.Copyright_LorriVik_g1046(trimmedLine)) {
                            // An if head marks method code, has its condition passed through
                            // ConvertConditionToBool, and pushes an IfBlock with the line's prefix
                            // so its braces can be matched later.
                            state.InsideMethod = true;
                            _g1028._g1060(sourceFileLines, num);

                            ConvertConditionToBool(ref trimmedLine);

                            _g3624 ifBlock = new _g3624(_g3623.IfBlock, state, _g2728._g2750(trimmedLine));

                            state.Blocks.Push(ifBlock);
                        } else if (_g1028._g1047(trimmedLine)) {
                            state.InsideMethod = true;

                            ConvertConditionToBool(ref trimmedLine);

                            state.Blocks.Push(new _g3624(_g3623.ElseIfBlock, state, _g2728._g2750(trimmedLine)));
                        } else if (_g1028._g1049(trimmedLine)) {
                            // A for head is rewritten by ConvertForHeader, which also pushes the
                            // ForBlock.
                            _g1028._g1060(sourceFileLines, num);

                            ConvertForHeader(ref trimmedLine, state, sourceFileLines, num);
                        } else {
                            bool isWhile;
                            bool isDoWhileEnd;

                            // The helper tells a while head apart from the end of a do-while; both
                            // cases mark method code.
                            if (_g1028._g1048(trimmedLine, out isWhile, out isDoWhileEnd)) {
                                state.InsideMethod = true;

                                if (isWhile) {
                                    ConvertConditionToBool(ref trimmedLine);

                                    // A while whose head ends in ";" has an empty body. A new line
                                    // made of the head's prefix, one indent unit and ";" is
                                    // inserted after it and the ";" is removed from the head, so
                                    // "while (next());" becomes "while (next())" followed by a
                                    // line holding only ";".
                                    if (_g650._g655(trimmedLine, ';')) {
                                        sourceFileLines.Insert(num + 1, _g2728._g2750(trimmedLine) + _g3480._g3492 + ";");

                                        trimmedLine = trimmedLine.TrimEnd(';');
                                    }

                                    _g1028._g1060(sourceFileLines, num);

                                    string negationConverted;
                                    Copyright_LorriVik_g811._g914(trimmedLine, out negationConverted);

                                    // The WhileBlock keeps the text that _g914 produced for the
                                    // head so later block handling can use it.
                                    _g3624 whileBlock = new _g3624(_g3623.WhileBlock, negationConverted, state, _g2728._g2750(trimmedLine));

                                    Copyright_LorriVik_g3721._g3722(ref trimmedLine, sourceFileLines, num);

                                    state.Blocks.Push(whileBlock);
                                } else if (isDoWhileEnd) {
                                    ConvertConditionToBool(ref trimmedLine);

                                    if (state.Blocks.Count > 0 && state.Blocks.Peek()._g3630 == _g3623.DoWhileBlock) {
                                        doWhileEnded = true;
                                    }
                                }
                            } else if (_g2728._g2758(trimmedLine, 0, _g358._g399, true, false, true)) {
                                // Return values are rewritten only after ConvertMethodHeader has
                                // stored a ReturnType. The value is the text after the keyword
                                // with spaces and ";" trimmed, so "   return x ;" yields "x"; when
                                // ReturnType._g3939 changes it the line is rebuilt as prefix,
                                // keyword, space, value and ";".
                                if (state.ReturnType != null) {
                                    int returnPos = _g650.Copyright_LorriVik_g661(trimmedLine, _g358._g399);
                                    if (returnPos > -1) {
                                        string returnValue = trimmedLine.Substring(returnPos + _g358._g399.Length).TrimStart().TrimEnd(';', ' ');

                                        if (state.ReturnType._g3939(ref returnValue, false)) {
                                            trimmedLine = _g2728._g2750(trimmedLine) + _g358._g399 + " " + returnValue + ";";
                                        }
                                    }
                                }
                            } else if (_g2728._g2758(trimmedLine, 0, _g358._g364, true, false, true)) {
                                // A catch head is converted and a CatchBlock is pushed.
                                _g3650._g3667(ref trimmedLine, state);

                                state.Blocks.Push(new _g3624(_g3623.CatchBlock, state, _g2728._g2750(trimmedLine)));
                            } else if (_g2728._g2758(trimmedLine, 0, _g358._g363, true, false, true)) {
                                // Lines starting with the _g358._g363 token are handed to the top
                                // block, which may ask for an opening brace through
                                // addOpeningBrace.
                                state.InsideMethod = true;

                                Copyright_LorriVik_g811._g827(trimmedLine, sourceFileLines, num, ref oldIndex);

                                _g2253._g2255(ref trimmedLine);

                                if (state.Blocks.Count > 0) {
                                    state.Blocks.Peek()._g3639(ref trimmedLine, state, sourceFileLines, num, ref addOpeningBrace);
                                }
                            } else if (_g2728._g2758(trimmedLine, 0, _g358._g405, true, false, true)) {
                                state.InsideMethod = true;

                                // The SwitchBlock is pushed before _g3638 runs. If its _g3634 flag
                                // is then set, the line is kept without further conversion.
                                _g3624 switchBlock = new _g3624(_g3623.SwitchBlock, state, _g2728._g2750(trimmedLine));
                                state.Blocks.Push(switchBlock);

                                switchBlock._g3638(ref trimmedLine, sourceFileLines, num);

                                if (switchBlock._g3634) {
                                    return false;
                                }
                            } else if (_g650.Copyright_LorriVik_g651(trimmedLine) == _g358._g368 + ":") {
                                state.InsideMethod = true;

                                if (state.Blocks.Count > 0) {
                                    bool caseHandled;
                                    state.Blocks.Peek()._g3640(ref trimmedLine, state, ref addOpeningBrace, out caseHandled);

                                    if (caseHandled) {
                                        return false;
                                    }
                                }
                            } else if (_g650._g655(trimmedLine, ':') && Copyright_LorriVik_g2166.Copyright_LorriVik_g2171(trimmedLine.TrimEnd(':').Trim())) {
                                state.LastLabel = trimmedLine.TrimEnd(':').TrimEnd();

                                return true;
                            } else if (_g2728._g2758(trimmedLine, 0, _g358._g362 + " ", true, false, true)) {
                                trimmedLine = _g2728._g2775(trimmedLine, _g358._g362, "goto", false, false, true);
                                trimmedLine = trimmedLine.TrimEnd(';').TrimEnd() + Copyright_LorriVik_g2286._g2330 + ";";
                            } else if (_g2728._g2758(trimmedLine, 0, _g358._g367 + " ", true, false, true)) {
                                trimmedLine = _g2728._g2775(trimmedLine, _g358._g367, "goto", false, false, true);
                                trimmedLine = trimmedLine.TrimEnd(';').TrimEnd() + Copyright_LorriVik_g2286._g2329 + ";";
                            } else if (_g2728._g2758(trimmedLine, 0, "synchronized", true, false, true)) {
                                state.InsideMethod = true;

                                _g3624 lockBlock = new _g3624(_g3623.LockBlock, state, _g2728._g2750(trimmedLine));

                                state.Blocks.Push(lockBlock);

                                // With the option on and a "{" line after the head, a
                                // std::scoped_lock line for the object inside the head's
                                // parentheses is inserted as the first line of the block.
                                if (Options._g923.Copyright_LorriVik_g946) {
                                    //encapsulate this block within a scoped lock
                                    int openBraceIndex = _g2907._g2959(sourceFileLines, num + 1);

                                    if (openBraceIndex > -1 && _g2728._g2758(sourceFileLines[openBraceIndex], 0, '{', true)) {
                                        int parensPos = trimmedLine.IndexOf('(');
                                        int parensEndPos = Copyright_LorriVik_g181._g189(trimmedLine, parensPos);

                                        if (parensEndPos > -1) {
                                            string lockObject = Copyright_LorriVik_g181._g187(trimmedLine, parensPos, parensEndPos);
                                            string lineToInsert;

                                            if (lockObject == _g358.Copyright_LorriVik_g406) {
                                                string lockField = Copyright_LorriVik_g811._g837;

                                                if (lockField.Length > 0) {
                                                    lockObject = lockField;
                                                } else {
                                                    lockObject = "lock_object";
                                                }
                                            }

                                            // The inserted line takes the head's prefix plus two
                                            // indent units when splitting and one unit otherwise.
                                            if (splitImplementation) {
                                                lineToInsert = _g2728._g2750(trimmedLine) + _g3480._g3492 + _g3480._g3492;
                                            } else {
                                                lineToInsert = _g2728._g2750(trimmedLine) + _g3480._g3492;
                                            }

                                            sourceFileLines.Insert(openBraceIndex + 1, lineToInsert + "std::scoped_lock<std::mutex> lock(" + lockObject + ");");

                                            // The synchronized head itself is dropped; the brace
                                            // and the inserted lock line carry the block.
                                            return true;
                                        }
                                    }
                                } else {
                                    // Without the option the head is kept as it is and a note
                                    // about multithreaded locking is recorded.
                                    _g2517._g2540(_g255.MultithreadLocking);
                                }
                            } else if (_g2728._g2758(trimmedLine, 0, _g358._g410, true, false, true) && _g650.Copyright_LorriVik_g656(_g650.Copyright_LorriVik_g651(trimmedLine), _g358._g410 + "(")) {
                                state.InsideMethod = true;

                                // The try-with-resources block is pushed open unless a brace line
                                // follows, which the brace handling then skips and marks opened;
                                // the header line is dropped. The resource declarations are
                                // written straight to Output in its place.
                                if (_g343._g348(trimmedLine, sourceFileLines, num)) {
                                    string resourceDeclarations;

                                    // The resource declarations come back as finished text; they
                                    // are written to Output below in place of the dropped head.
                                    _g3650._g3654(trimmedLine, sourceFileLines, num, state, out resourceDeclarations, out _);

                                    _g3624 resourceBlock = new _g3624(_g3623.TryWithResourceManagementBlock, state, _g2728._g2750(trimmedLine));
                                    state.Blocks.Push(resourceBlock);

                                    int tryBraceIndex = _g2907._g2959(sourceFileLines, num + 1);
                                    // With no "{" line after the head, the block is marked opened
                                    // at once, because no brace line will do it.
                                    if (tryBraceIndex == -1 || !_g2728._g2758(sourceFileLines[tryBraceIndex], 0, '{', true)) {
                                        resourceBlock._g3635();
                                    }

                                    _g2517._g2533(state.Output);

                                    if (resourceDeclarations.Length > 0) {
                                        state.Output.Append(resourceDeclarations);
                                    }

                                    return true;
                                }
                            }
                        }

                        // Full files give this helper the output buffer and state as well as the
                        // line.
                        if (!isFragment) {
                            _g2253._g2257(ref trimmedLine, state.Output, sourceFileLines, num, state);
                        }

                        // When a user-defined base file name is set, every ordinary line is
                        // checked against it.
                        string userDefinedBaseFile = _g3830.Copyright_LorriVik_g3831._g590;
                        if (userDefinedBaseFile.Length > 0) {
                            _g485.Copyright_LorriVik_g486(ref trimmedLine, userDefinedBaseFile);
                        }

                        // A true return keeps the line as it now stands and skips the rest of the
                        // chain.
                        if (Copyright_LorriVik_g811._g870(ref trimmedLine)) {
                            return false;
                        }

                        _g3725._g3740(ref trimmedLine, typeOptions.Copyright_LorriVik_g531);
                        _g3650.Copyright_LorriVik_g3676(ref trimmedLine);
                    }

                    // Ordinary statements and fields share the rewrites below; each group repeats
                    // the kind test because the groups differ, such as the next one, which also
                    // takes method and abstract method headers.
                    if (objectType == _g2284.Other || objectType == _g2284.FieldDeclaration) {
                        bool interfaceConverted;

                        // When this step converts the line it is kept with no further rewriting.
                        _g2253._g2258(ref trimmedLine, out interfaceConverted);

                        if (interfaceConverted) {
                            return false;
                        }

                        _g3725._g3738(ref trimmedLine, typeOptions.Copyright_LorriVik_g531);
                        _g3725._g3737(ref trimmedLine, typeOptions.Copyright_LorriVik_g531, hasBodyContent, state.Output);
                        _g3725._g3742(ref trimmedLine);
                        _g3725.Copyright_LorriVik_g3741(ref trimmedLine, typeOptions._g537);
                        // May set literalsUsed, which MainPass passes to the file-start builder at
                        // the end.
                        _g3725._g3744(ref trimmedLine, typeOptions._g535, state.Includes, ref literalsUsed);
                        _g3725._g3745(ref trimmedLine);
                    }

                    if (objectType == _g2284.Other || objectType == _g2284.FieldDeclaration || objectType == _g2284.AbstractMethodHeader || objectType == _g2284.MethodHeader) {
                        _g513._g483(ref trimmedLine, hasBodyContent);
                    }

                    if (objectType == _g2284.Other || objectType == _g2284.FieldDeclaration) {
                        _g2253._g2265(ref trimmedLine);
                        _g3650._g3670(ref trimmedLine);
                        _g3725.Copyright_LorriVik_g3751(ref trimmedLine);
                    }

                    // Runs for every kind that reached the classification step.
                    Copyright_LorriVik_g811._g875(ref trimmedLine);

                    if (!isFragment) {
                        // Full files report every line with whether it is a method header, the
                        // same report interface members make above.
                        _g987._g999(trimmedLine, fileName, splitImplementation, ReferenceEquals(state.Output, implementationFileText), state.DeclaredTypes, objectType == _g2284.MethodHeader);
                    }

                    if (objectType == _g2284.Other || objectType == _g2284.FieldDeclaration) {
                        _g3650._g3655(ref trimmedLine);
                        _g3650.Copyright_LorriVik_g3661(ref trimmedLine, sourceFileLines, num, state);

                        // Text containing ".class" is only noted; the line is not changed here.
                        if (_g2728.Copyright_LorriVik_g2781(trimmedLine, ".class", 0, false, true) > -1) {
                            _g2517._g2540(_g255.NoEquivalentToClassMethod);
                        }

                        _g3650._g3669(ref trimmedLine);
                        _g3650._g3665(ref trimmedLine);
                    }

                    // Each of the following helpers may empty the line; an emptied line is dropped
                    // at once, so later helpers never see empty text. The fourth helper runs for
                    // Other lines only.
                    if (objectType == _g2284.Other || objectType == _g2284.FieldDeclaration) {
                        string currentClass = _g3830.Copyright_LorriVik_g3831._g2697();

                        _g3944.Copyright_LorriVik_g3831._g3895(ref trimmedLine, currentClass, hasBodyContent);

                        if (trimmedLine.Length == 0) {
                            return true;
                        }

                        _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g3896(ref trimmedLine, currentClass, hasBodyContent);

                        if (trimmedLine.Length == 0) {
                            return true;
                        }

                        _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g3971(ref trimmedLine, currentClass, hasBodyContent);

                        if (trimmedLine.Length == 0) {
                            return true;
                        }

                        if (objectType == _g2284.Other) {
                            _g3944.Copyright_LorriVik_g3831._g3897(ref trimmedLine, currentClass, hasBodyContent);

                            if (trimmedLine.Length == 0) {
                                return true;
                            }
                        }

                        _g3944.Copyright_LorriVik_g3831._g2383(ref trimmedLine, false);
                        _g3944.Copyright_LorriVik_g3831._g2382(ref trimmedLine, false);

                        _g3944.Copyright_LorriVik_g3831._g3877(ref trimmedLine, currentClass, hasBodyContent);
                        _g3944.Copyright_LorriVik_g3831._g3878(ref trimmedLine, currentClass, hasBodyContent);
                        _g3944.Copyright_LorriVik_g3831._g3968(ref trimmedLine, currentClass, hasBodyContent);
                        _g3944.Copyright_LorriVik_g3831._g3969(ref trimmedLine, currentClass, hasBodyContent);
                    }

                    if (objectType == _g2284.Other || objectType == _g2284.FieldDeclaration) {
                        _g3725._g3747(ref trimmedLine);
                    }

                    // Runs for every kind that reached the classification step, fields and headers
                    // included.
                    _g140._g153(ref trimmedLine, hasBodyContent);

                    _g3725.Copyright_LorriVik_g3736(ref trimmedLine);

                    Copyright_LorriVik_g811._g863(ref trimmedLine);
                }

                // Runs for every line that got this far, including converted interface members and
                // enum lines that were not handled.
                _g3650.Copyright_LorriVik_g3671(ref trimmedLine);

                if (objectType == _g2284.Other || objectType == _g2284.FieldDeclaration) {
                    _g2253.Copyright_LorriVik_g2276(ref trimmedLine);
                    _g3650._g3662(ref trimmedLine, state);
                }

                _g2179._g2237(ref trimmedLine);
                // The type replacements are applied once more, here by a different call than at
                // the start.
                _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g2381(ref trimmedLine, state.TypeReplacements);
                _g3725._g3748(ref trimmedLine);

                if (objectType == _g2284.Other || objectType == _g2284.FieldDeclaration) {
                    Copyright_LorriVik_g811._g848(ref trimmedLine);

                    if (!isFragment) {
                        // Full files only; the call receives whether the current method is a
                        // constructor.
                        Copyright_LorriVik_g811.Copyright_LorriVik_g896(ref trimmedLine, state.IsConstructor);
                    }
                }

                // Wildcard generics written as "<?" or "< ?" are only noted; the text is left as
                // it is.
                if (_g2728.Copyright_LorriVik_g2781(trimmedLine, "<?", 0, false, true) > -1 || _g2728.Copyright_LorriVik_g2781(trimmedLine, "< ?", 0, false, true) > -1) {
                    _g2517._g2540(_g255.WildcardGenerics);
                }

                if (!isFragment) {
                    Copyright_LorriVik_g811._g849(ref trimmedLine);
                }

                // The same final call the import path makes before keeping its line.
                _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g2396(ref trimmedLine);

                return false;
            }

            try {
                // Lines overwritten with "ignore" by an earlier step are never converted or
                // written.
                if (trimmedLine == "ignore") {
                    continue;
                }

                if (!isFragment) {
                    App._g3(trimmedLine);
                }

                if (showDetailedPassTimes) {
                    Copyright_LorriVik_g1111._g1129(trimmedLine, "MainPass", fileName, isFragment);
                }

                // A fragment updates this shared value only when its caller asked to track
                // indentation.
                if (!isFragment || trackIndentation) {
                    _g2728._g2753 = _g2728._g2750(trimmedLine);
                }

                if (!isFragment && trimmedLine.Length > 0) {
                    // Inside an open namespace each non-empty line gets one indent unit in front,
                    // before conversion.
                    if (_g3830.Copyright_LorriVik_g3831._g2693 > 0 && namespaceOpen) {
                        trimmedLine = _g3480._g3492 + trimmedLine;
                    }

                    // Lines going to the implementation text are passed with the indent stored by
                    // ConvertMethodHeader.
                    if (splitImplementation && ReferenceEquals(state.Output, implementationFileText)) {
                        Copyright_LorriVik_g811._g872(ref trimmedLine, state.MethodIndent);
                    }
                }

                // Lines starting with _g112._g114, the prefix used to re-attach comments below,
                // and blank lines skip the statement chain.
                if (!_g2728._g2758(trimmedLine, 0, _g112._g114, true, true, true) && trimmedLine.Trim().Length != 0) {
                    if (ConvertStatement()) {
                        continue;
                    }
                }

                // Only lines longer than one character get these steps. A commented static_assert
                // only registers an include; any other line goes through exit tracking or its
                // replacement helper, is registered for includes, and then gets the access
                // specifier step with its kind.
                if (trimmedLine.Trim().Length > 1) {
                    if (_g2728._g2758(trimmedLine, 0, _g112._g114, true, true, true)) {
                        if (_g2728._g2758(trimmedLine, 0, _g112._g114 + "static_assert", true, true, true)) {
                            state.Includes._g308();
                        }
                    } else {
                        // The same option that adds enable_shared_from_this in ConvertClassHeader
                        // swaps TrackExitStatement for this helper.
                        if (Options._g923._g984) {
                            Copyright_LorriVik_g811._g894(ref trimmedLine, state.Includes);
                        } else {
                            TrackExitStatement(trimmedLine, state);
                        }

                        state.Includes._g312(trimmedLine);

                        bool isTypeHeader = objectType == _g2284.ClassHeader || objectType == _g2284.InterfaceHeader;

                        Copyright_LorriVik_g811.Copyright_LorriVik_g871(ref trimmedLine, Copyright_LorriVik_g2286._g2318(objectType), isTypeHeader, false, false, false, state.Output, ref state.AccessSpecifier);
                    }
                }

                if (!isFragment) {
                    _g2517._g2533(state.Output);
                }

                // The helper may take the line over; otherwise it is appended, with "\r\n" in
                // front unless the buffer is still empty.
                if (!_g3777._g3782(ref trimmedLine, state, splitImplementation)) {
                    if (state.Output.Length == 0) {
                        state.Output.Append(trimmedLine);
                    } else {
                        state.Output.Append("\r\n" + trimmedLine);
                    }
                }

                // When a method header is split, the line in the main text gets ";" and becomes a
                // declaration, and WriteMethodDefinition writes the definition into the
                // implementation text below.
                if (splitImplementation && methodHeaderConverted && !isFragment) {
                    state.Output.Append(';');
                }

                // The comment split off at the start is re-attached after any ";" added above.
                if (commentText.Length > 0) {
                    state.Output.Append(" " + _g112._g114 + commentText);
                }

                // A block handler asked for an opening brace; it is written on its own line after
                // the top block's _g3627 prefix.
                if (addOpeningBrace && state.Blocks.Count > 0) {
                    state.Output.Append("\r\n" + state.Blocks.Peek()._g3627 + "{");
                }

                // A package line opens the namespace body in both outputs when splitting, matching
                // the two closing braces CloseNamespace writes.
                if (namespaceStarted) {
                    state.Output.Append("\r\n{");

                    if (splitImplementation) {
                        implementationFileText.Append("\r\n{");
                    }
                }

                // The end of a do-while closes its block here, after the while line was written,
                // and may ask for the main text back.
                if (doWhileEnded && state.Blocks.Count > 0) {
                    Copyright_LorriVik_g3641._g3649(state, sourceFileLines, num, false, out _, out _, out _, out _, out restoreMainOutput);

                    _g3944.Copyright_LorriVik_g3831._g1052(state.Blocks.Count + 1, state.Output);
                }

                // In the mode that FinalPass turns into "export module snippet", an Other line
                // with nothing after it ends the code: a lone method block gets its closing brace
                // and EndMethod, otherwise the cursor step for fields runs.
                if (objectType == _g2284.Other && !isFragment && App.Copyright_LorriVik_g6 && _g2907._g2959(sourceFileLines, num + 1) == -1) {
                    if (state.InsideMethod && state.Blocks.Count == 1 && state.Blocks.Peek()._g3630 == _g3623.MethodBlock) {
                        state.Output.Append("\r\n}");
                        EndMethod(state, sourceFileLines, ref oldIndex);
                    } else {
                        _g502._g509(sourceFileLines, ref oldIndex);
                    }
                }
            } catch (Exception ex) {
                // An exception on one line is handed to _g2517._g2549 with the output and the loop
                // goes on with the next line; the steps after the catch still run for this line.
                _g2517._g2549(state.Output, isFragment, ex);
            }

            // Runs after the line was written, so the declaration ending in ";" is in the main
            // text before Output is switched to the implementation text for the definition and the
            // body that follows.
            if (splitImplementation && methodHeaderConverted && !isFragment) {
                state.Includes._g312(initializerList);

                WriteMethodDefinition(ref trimmedLine, state, implementationFileText, initializerList, methodNotes, namespaceOpen);
            }

            // A closed method or class asked for the main text again; fragments never switch.
            if (splitImplementation && restoreMainOutput && !isFragment) {
                state.Output = cppTextFile;
            }
        }

        if (!isFragment) {
            // Closes a namespace still open at the end of the file.
            CloseNamespace(namespaceOpen, state.Output, splitImplementation, implementationFileText);
        }

        string fileTextStart = "";
        string includesAndNamespace = "";
        string fileTextEnd = "";
        // File start and end texts are built only for full files.
        if (!isFragment) {
            fileTextStart = _g987._g1000(headerFileName, state.Includes, literalsUsed, splitImplementation);
            fileTextEnd = _g987._g1003(splitImplementation);
            if (splitImplementation) {
                // The include and namespace preface for the implementation text is added unless
                // that text is empty in the mode used for snippets.
                if (!App.Copyright_LorriVik_g6 || implementationFileText.Length != 0) {
                    includesAndNamespace = _g987._g1002(fileName, headerFileName);
                }
            }
        }

        // The parent state's buffer is restored, so the caller's later appends go where they went
        // before the fragment ran.
        if (isFragment && parentOutput != null) {
            state.Output = parentOutput;
        }

        // Every append starts with "\r\n", so the body's leading line breaks are trimmed when a
        // preface is placed in front of it.
        if (includesAndNamespace.Length > 0) {
            implementationText = includesAndNamespace + implementationFileText.ToString().TrimStart('\r', '\n');
        } else {
            implementationText = implementationFileText.ToString();
        }

        if (fileTextStart.Length > 0 || fileTextEnd.Length > 0) {
            // The body is trimmed the same way when a start or end text is present.
            mainText = fileTextStart + fileTextEnd + cppTextFile.ToString().TrimStart('\r', '\n');
        } else {
            mainText = cppTextFile.ToString();
        }

        if (showDetailedPassTimes) {
            Copyright_LorriVik_g1111._g1128(fileName, Environment.TickCount - tickCount, "MP");
        }
    }

    /// <summary>
    /// Writes the closing brace of an open namespace to the main output and, when splitting, to the
    /// implementation text. It does nothing when no namespace is open and leaves namespaceOpen for
    /// the caller to set.
    /// </summary>
    private static void CloseNamespace(bool namespaceOpen, StringBuilder output, bool splitImplementation, StringBuilder implementationFileText) {
        if (!namespaceOpen) {
            return;
        }

        output.Append("\r\n}"); // closing brace for namespace
        if (splitImplementation) {
            implementationFileText.Append("\r\n}"); // closing brace for namespace
        }
    }

    /// <summary>
    /// Runs over MainPass output line by line and builds the final file text. Lines of two
    /// characters or more go through comment handling, the access-specifier tracking,
    /// chained-constructor folding, type-name mappings and a chain of rewrites; option steps then
    /// run for everything except namespace heads. Afterwards it adds a trailing line break, the
    /// string-literals using directive, user prefixes and either module or include-guard text.
    /// </summary>
    public static string FinalPass(string source, bool isImplementationFile, string fileName, bool suppressLimitCheck = false) {
        int tickCount = Environment.TickCount;

        StringBuilder cppFileText = new StringBuilder();
        // Filled by _g1028._g1054 for a line; it is appended after that line only when the line
        // has no comment of its own, and then cleared.
        string pendingComment = "";
        // Set by _g1028._g1054; the next line of two characters or more is then appended to the
        // previous one without a line break.
        bool joinNextLine = false;
        List<string> sourceFileLines = new List<string>(_g2728._g2754(source));

        // Counts only code lines of two characters or more that are not comments and do not start
        // with "#". With App._g4 set and no suppression, App._g53 gets the running count and can
        // stop the loop.
        int convertedLineCount = 0;
        // Becomes true after a "public:", "protected:" or "private:" line and false again at the
        // next line starting with "{"; while true, the _g909 rewrite is skipped.
        bool afterAccessSpecifier = false;

        bool showDetailedPassTimes = Copyright_LorriVik_g1111._g1127;
        bool stringLiteralsUsed = false;
        int num = -1;
        string result;

        while (num < sourceFileLines.Count - 1) {
            if (App._g58) {
                // On the cancel flag the whole result is empty.
                return "";
            }

            num++;
            // A second cursor the look-ahead helper may move when it consumes lines.
            int lookAheadIndex = num;

            string line = sourceFileLines[num].TrimEnd('\r');

            if (line == "ignore") {
                continue;
            }

            if (showDetailedPassTimes) {
                Copyright_LorriVik_g1111._g1129(line, "FinalPass", fileName, false);
            }
            _g2517._g2532();

            bool appendToPreviousLine = false;
            bool namespaceHeader = false;
            string commentText = "";

            try {
                bool isComment = false;
                bool skipConversion = false;

                if (line.Trim().Length != 0) {
                    // Lone braces and other one-character lines skip this block.
                    if (line.Trim().Length > 1) {
                        _g3185._g3188(ref line);

                        // A pending join is taken by this line and cleared before _g1054 may ask
                        // for a new one.
                        if (joinNextLine) {
                            appendToPreviousLine = true;
                            joinNextLine = false;
                        }

                        _g1028._g1054(ref line, out pendingComment, out skipConversion, out joinNextLine);

                        // A comment line may be dropped by _g1028._g1050. A commented
                        // static_assert is rebuilt from the line's prefix and its text with the
                        // leading '/' characters removed, so it becomes code again; other comment
                        // lines are marked as comments.
                        if (!skipConversion && _g2728._g2758(line, 0, _g112._g114, true, true, true)) {
                            if (_g1028._g1050(sourceFileLines, line, num)) {
                                continue;
                            }

                            if (_g2728._g2758(line, 0, _g112._g114 + "static_assert", true, true, true)) {
                                line = _g2728._g2750(line) + line.TrimStart().TrimStart('/');
                            } else {
                                isComment = true;
                            }
                        }
                    }

                    if (!skipConversion) {
                        if (!isComment) {
                            // The ':' test is a cheap filter before the three access-specifier
                            // checks.
                            if (!afterAccessSpecifier && line.IndexOf(':') > -1 && (_g2728._g2758(line, 0, "public:", true, true, true) || _g2728._g2758(line, 0, "protected:", true, true, true) || _g2728._g2758(line, 0, "private:", true, true, true))) {
                                afterAccessSpecifier = true;
                            } else if (afterAccessSpecifier && _g2728._g2758(line, 0, '{', true)) {
                                afterAccessSpecifier = false;
                            }
                        }

                        // Only code lines of two characters or more that do not start with "#" are
                        // counted and rewritten.
                        if (line.Trim().Length > 1 && !isComment && !_g2728._g2758(line, 0, '#', true)) {
                            if (!suppressLimitCheck && App._g4) {
                                if (App._g53(++convertedLineCount, cppFileText)) {
                                    break;
                                }
                            }

                            App.Copyright_LorriVik_g1(line);
                            _g112.Copyright_LorriVik_g121(ref line, out commentText);

                            if (commentText.Length > 0) {
                                // When the line has a comment, this helper may change both the
                                // line and the comment.
                                Copyright_LorriVik_g811._g880(ref line, sourceFileLines, num, ref commentText);
                            }

                            if (_g650.Copyright_LorriVik_g656(line, _g358.Copyright_LorriVik_g386 + " ") && line.IndexOf('{') > -1) {
                                namespaceHeader = true;
                            } else {
                                // The look-ahead helper may consume this line and those after it,
                                // in which case nothing is written here.
                                if (_g2907.Copyright_LorriVik_g2951(line, sourceFileLines, ref lookAheadIndex, commentText)) {
                                    continue;
                                }

                                // Folds a chained constructor call into the header line. The
                                // marker is removed, the first line after the header's "{" is
                                // taken as the call, and any comment on the call is merged into
                                // the header's comment with " - ".
                                if (commentText.Contains(ChainedConstructorNote)) {
                                    commentText = commentText.Replace(ChainedConstructorNote, "");

                                    int openBraceIndex = _g2907._g2959(sourceFileLines, num + 1);
                                    if (openBraceIndex > -1 && _g2728._g2758(sourceFileLines[openBraceIndex], 0, '{', true)) {
                                        int callIndex = _g2907._g2959(sourceFileLines, openBraceIndex + 1);
                                        if (callIndex > -1) {
                                            string chainedCall = sourceFileLines[callIndex].Trim();
                                            string callComment;

                                            _g112.Copyright_LorriVik_g121(ref chainedCall, out callComment);

                                            if (callComment.Length > 0) {
                                                if (commentText.Trim().Length == 0) {
                                                    commentText = callComment;
                                                } else {
                                                    commentText = commentText + " - " + callComment;
                                                }
                                            }

                                            // A call holding "[&]" and not ending in ";" spans
                                            // several lines. Following trimmed lines, with their
                                            // comments split off, are joined to it and set to
                                            // "ignore" until _g189 finds an end for the
                                            // parenthesis at parensPos; text after it is put back
                                            // on the last consumed line unless it is only ";", and
                                            // the call is cut after the parenthesis.
                                            if (!_g650._g655(chainedCall, ';') && _g2728.Copyright_LorriVik_g2781(chainedCall, "[&]", 0, false, true) > -1) {
                                                int parensPos = chainedCall.IndexOf('(');
                                                int parensEndPos = Copyright_LorriVik_g181._g189(chainedCall, parensPos);

                                                if (parensEndPos == -1) {
                                                    for (int nextIndex = callIndex + 1; nextIndex < sourceFileLines.Count; nextIndex++) {
                                                        string nextLine = sourceFileLines[nextIndex].Trim();

                                                        _g112.Copyright_LorriVik_g121(ref nextLine, out _);

                                                        chainedCall += nextLine;
                                                        sourceFileLines[nextIndex] = "ignore";

                                                        parensEndPos = Copyright_LorriVik_g181._g189(chainedCall, parensPos);

                                                        if (parensEndPos > -1) {
                                                            if (parensEndPos + 1 < chainedCall.Length) {
                                                                string remainder = chainedCall.Substring(parensEndPos + 1);

                                                                if (remainder.Trim() != ";") {
                                                                    sourceFileLines[nextIndex] = _g2728._g2750(nextLine) + remainder;
                                                                }
                                                            }

                                                            chainedCall = chainedCall.Substring(0, parensEndPos + 1);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            // For header "Foo(int a)" and call "Foo(a, 0);" the
                                            // header becomes "Foo(int a) : Foo(a, 0)", and the
                                            // call's own line is set to "ignore".
                                            line = line + " : " + chainedCall.TrimEnd(';', ' ');
                                            sourceFileLines[callIndex] = "ignore";
                                        }
                                    }
                                }

                                // Unless option _g3685 is set, the qualified Closeable name loses
                                // its java::io prefix.
                                if (!Options.Copyright_LorriVik_g3681._g3685) {
                                    line = _g2728.Copyright_LorriVik_g2776(line, "java::io::Closeable", "Closeable", true, true);
                                }

                                // OptionalInt and OptionalDouble become std::optional of int and
                                // double, and OptionalLong a std::optional of a named long type;
                                // the plain and the java::util-qualified spellings each get a
                                // call.
                                line = _g2728.Copyright_LorriVik_g2776(line, "OptionalInt", "std::optional<int>", true, true);
                                line = _g2728.Copyright_LorriVik_g2776(line, "java::util::OptionalInt", "std::optional<int>", true, true);
                                line = _g2728.Copyright_LorriVik_g2776(line, "OptionalLong", "std::optional<DorbevoCoreTempLong>", true, true);
                                line = _g2728.Copyright_LorriVik_g2776(line, "java::util::OptionalLong", "std::optional<DorbevoCoreTempLong>", true, true);
                                line = _g2728.Copyright_LorriVik_g2776(line, "OptionalDouble", "std::optional<double>", true, true);
                                line = _g2728.Copyright_LorriVik_g2776(line, "java::util::OptionalDouble", "std::optional<double>", true, true);

                                // Mirror of the call in MainPass, made after the steps that needed
                                // the other form.
                                line = _g2728._g2775(line, "=>", "->", true, false, true);

                                // When a "template" line is followed by a line _g860 accepts, that
                                // next line is written to the output at once, ahead of the
                                // template line that is appended later in this iteration, and its
                                // slot is set to "ignore".
                                if (_g2728._g2758(line, 0, "template", true, false, true) && num + 1 < sourceFileLines.Count && Copyright_LorriVik_g811._g860(sourceFileLines[num + 1])) {
                                    string followingLine = sourceFileLines[num + 1].TrimEnd('\r');
                                    followingLine = _g2728._g2808(followingLine);
                                    cppFileText.Append("\r\n" + followingLine);
                                    sourceFileLines[num + 1] = "ignore";
                                }

                                _g2398._g2432(ref line);
                                _g2592._g2625(ref line);
                                _g2907._g2937(ref line);
                                _g3725._g904(ref line);
                                Copyright_LorriVik_g811._g904(ref line);
                                Copyright_LorriVik_g811._g905(ref line);
                                Copyright_LorriVik_g811._g907(ref line);
                                Copyright_LorriVik_g811._g910(ref line, sourceFileLines, num);

                                // _g910 may turn the line into "ignore", which then is not
                                // written.
                                if (line == "ignore") {
                                    continue;
                                }

                                Copyright_LorriVik_g811._g895(ref line);
                                Copyright_LorriVik_g811._g892(ref line);
                                Copyright_LorriVik_g811._g903(ref line, ref stringLiteralsUsed);

                                // Skipped while the tracked position is after an access specifier
                                // and before the next "{".
                                if (!afterAccessSpecifier) {
                                    Copyright_LorriVik_g811._g909(ref line);
                                }

                                Copyright_LorriVik_g2501._g2504(ref line);
                                _g2907._g2995(ref line, '_', '\'');
                                _g2517._g2533(cppFileText);
                            }
                        }

                        if (!namespaceHeader) {
                            if (!isComment) {
                                // Comment lines skip this option step and _g1105; namespace heads
                                // skip the whole block.
                                Options._g1072._g1087(ref line, sourceFileLines, num, false);
                            }

                            line = _g2728._g2808(line);

                            if (!isComment) {
                                Options._g1072._g1105(ref line);
                            }

                            if (isComment) {
                                bool commentHandled;

                                // A comment line the helper handles is not written here.
                                _g2253._g2280(line, cppFileText, sourceFileLines, num, out commentHandled);

                                if (commentHandled) {
                                    continue;
                                }
                            }

                            _g2179._g2189(ref line);
                        }
                    }
                }

                // The length test skips lines too short to hold the fixed global scope prefix;
                // where present, that prefix becomes a bare "::".
                if (line.IndexOf(':') > -1 && line.Length > "DorbevoGlobalScope".Length) {
                    line = _g2728.Copyright_LorriVik_g2776(line, "DorbevoGlobalScope::", "::", true, true);
                }

                // Comment lines get their own option rewrite and helper.
                if (isComment) {
                    line = Options._g1072._g1104(line);
                    Copyright_LorriVik_g811._g893(ref line);
                }

                if (!isComment && !namespaceHeader) {
                    if (Options._g1072._g1080 && !namespaceHeader) {
                        Options._g1072.Copyright_LorriVik_g1081(line, sourceFileLines, num);
                    }

                    bool skipLine;
                    // This option step may move num past lines it consumed and may ask to skip the
                    // current one.
                    Options._g1072._g1088(ref line, sourceFileLines, ref num, out skipLine);

                    if (skipLine) {
                        continue;
                    }

                    Options._g712._g802(ref line, sourceFileLines, num);
                }

                // The helper may write the line itself or drop it, in which case the normal append
                // is skipped.
                if (_g2238.Copyright_LorriVik_g2251(line, cppFileText)) {
                    continue;
                }

                // A joined line goes onto the previous one without a line break, as does the first
                // line of the file.
                if (cppFileText.Length == 0 || appendToPreviousLine) {
                    cppFileText.Append(line);
                } else {
                    cppFileText.Append("\r\n" + line);
                }

                // A comment split off this line wins over a pending one; the pending comment is
                // cleared only when it is used.
                if (commentText.Length > 0) {
                    cppFileText.Append(" " + Options._g1072._g1104(_g112._g114 + commentText));
                } else if (pendingComment.Length > 0) {
                    cppFileText.Append(" " + pendingComment);
                    pendingComment = "";
                }
            } catch {
                // Any exception on a line is handed to _g2517._g2550 with the text built so far,
                // and the loop moves on.
                _g2517._g2550(cppFileText);
            }
        }

        // A trailing line break is added unless the snippet mode flag is set or the text already
        // ends with one.
        if (!App.Copyright_LorriVik_g6 && !_g650._g658(cppFileText.ToString(), "\r\n")) {
            cppFileText.Append("\r\n");
        }

        // The using directive for std string literals is added only to implementation files and
        // only when a rewrite reported a string literal.
        if (isImplementationFile) {
            if (stringLiteralsUsed) {
                cppFileText.Insert(0, "using namespace std::literals::string_literals;\r\n\r\n");
            }
        }

        result = cppFileText.ToString();
        _g2720._g2724(ref result);

        if (showDetailedPassTimes) {
            Copyright_LorriVik_g1111._g1128(fileName, Environment.TickCount - tickCount, "FP");
        }

        // Options hold one user prefix for header files and one for implementation files; an empty
        // prefix adds nothing.
        if (!isImplementationFile && Options._g712._g717.Length > 0) {
            result = Options._g712._g717 + result;
        } else if (isImplementationFile && Options._g712._g719.Length > 0) {
            result = Options._g712._g719 + result;
        }

        if (Copyright_LorriVik_g126._g134) {
            if (App.Copyright_LorriVik_g6) {
                if (_g650.Copyright_LorriVik_g661(result, "export class ") == -1) {
                    result = "//" + Options._g712._g727 + Copyright_LorriVik_g811._g888 + "\r\n\r\n" + result;
                }
                result = "export module snippet;\r\n\r\n" + result;
            } else {
                result = "export module " + Copyright_LorriVik_g1131._g1140(fileName) + ";\r\n\r\n" + result;
            }
        } else if (!App.Copyright_LorriVik_g6 && !isImplementationFile) {
            if (Options._g923._g968) {
                result = "#pragma once\r\n\r\n" + result;
            } else {
                result = Copyright_LorriVik_g811.Copyright_LorriVik_g851(result, fileName);
            }
        }

        return result;
    }

    /// <summary>
    /// Clears every per-method flag when a method closes, so the next lines are treated as
    /// class-level code. It is called from a method block's closing brace and from the
    /// end-of-snippet path in MainPass, and passes Blocks.Count + 1 as the depth for the output
    /// helper.
    /// </summary>
    private static void EndMethod(ConversionState state, List<string> sourceFileLines, ref int lineIndex) {
        state.InsideMethod = false;
        state.IsStaticMethod = false;
        state.OverrideAnnotation = false;
        state.ReturnType = null;
        state.IsConstructor = false;
        _g685._g689(state.Output, state.Blocks.Count + 1);
        _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g586();
        _g502._g509(sourceFileLines, ref lineIndex);
    }

    /// <summary>
    /// Converts a method or constructor header and opens its MethodBlock. It sets the per-method
    /// state, converts the signature with _g3658, which also reports IsConstructor, notes and
    /// return type, and decides whether this method is split. For constructors it moves chained
    /// this(...) or base(...) calls and field initializers into initializerList and may add an
    /// outer-instance parameter. Other methods get virtual or override handling. Lines it inserts
    /// into sourceFileLines become part of the body that follows.
    /// </summary>
    private static void ConvertMethodHeader(ref string line, ConversionState state, List<string> sourceFileLines, int index, ref bool splitImplementation, bool separateHeader, ref bool methodHeaderConverted, ref string commentText, ref string methodNotes, ref string initializerList) {
        state.InsideMethod = true;
        // Static means the header contains _g358._g402; the same flag later removes a token from
        // the header and keeps the outer-instance parameter off.
        state.IsStaticMethod = _g2728._g2782(line, _g358._g402, 0, true) > -1;
        state.MethodCounter = 0;

        bool isCloseMethod = false;

        // In a "void close()" method, each delete statement from the list whose matching close
        // call is missing is inserted at the start of the body. For "delete res;" the derived call
        // is "res.close();"; if no such trimmed call exists, "delete res;" is inserted after the
        // brace. insertIndex grows with each insert so the statements keep list order.
        if (Copyright_LorriVik_g811._g844 && line.Contains("void close()")) {
            isCloseMethod = true;

            if (Copyright_LorriVik_g811._g833 && _g3830.Copyright_LorriVik_g3831._g2689 > 0) {
                int openBraceIndex = _g2907._g2959(sourceFileLines, index + 1);

                if (openBraceIndex > -1 && _g2728._g2758(sourceFileLines[openBraceIndex], 0, '{', true)) {
                    string bodyIndent = _g2728._g2750(line) + _g3480._g3492;
                    int insertIndex = openBraceIndex;
                    List<string> deleteStatements = _g3944.Copyright_LorriVik_g3831._g830;

                    if (deleteStatements != null) {
                        List<string> existingCloseCalls = new List<string>();

                        _g343.Copyright_LorriVik_g351(sourceFileLines, "close", openBraceIndex + 1, false, false, existingCloseCalls);

                        for (int i = 0; i < existingCloseCalls.Count; i++) {
                            existingCloseCalls[i] = existingCloseCalls[i].Trim();
                        }

                        foreach (string deleteStatement in deleteStatements) {
                            string closeCall = deleteStatement.Substring("delete".Length).TrimStart().TrimEnd(';', ' ') + ".close();";

                            if (!existingCloseCalls.Contains(closeCall)) {
                                insertIndex++;
                                sourceFileLines.Insert(insertIndex, bodyIndent + deleteStatement);
                            }
                        }
                    }
                }
            }
        }

        // While _g3847 is false, _g834 gets the output and access specifier, and _g3848 then runs
        // from whichever of these two branches reaches it first.
        if (!_g3830.Copyright_LorriVik_g3831._g3847 && Copyright_LorriVik_g811._g834(state.Output, ref state.AccessSpecifier, _g2728._g2750(line))) {
            _g3830.Copyright_LorriVik_g3831._g3848();
        }

        if (!_g3830.Copyright_LorriVik_g3831._g3847) {
            _g3830.Copyright_LorriVik_g3831._g3848();
        }

        _g3830.Copyright_LorriVik_g3831._g599(line);

        bool needsOverloads;
        int parameterCount;
        _g245 returnTypeInfo;

        // Converts the signature in place and reports notes, whether overloads are needed, the
        // parameter count, whether it is a constructor and the return type.
        _g3650._g3658(ref line, sourceFileLines, index, _g3830.Copyright_LorriVik_g3831._g2697(), false, false, state.Output, true, out methodNotes, state.OverrideAnnotation, out needsOverloads, out parameterCount, out state.IsConstructor, out returnTypeInfo, _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g3856, state.Includes, isCloseMethod);

        // With option _g980, a method with notes is kept whole in the header, as are methods while
        // _g978 and _g3849 are set; otherwise splitting goes back to separateHeader.
        // HandleBraceLine applies the same rule when the method closes.
        if (Options._g923._g980) {
            if (methodNotes.Length > 0) {
                splitImplementation = false;
            } else if (Options._g923._g978 && _g3830.Copyright_LorriVik_g3831._g3849) {
                splitImplementation = false;
            } else {
                splitImplementation = separateHeader;
            }
        }

        string methodName = Copyright_LorriVik_g2286._g2325(line);
        bool isMainWithArguments = false;

        // A static "public static void main(" whose single parameter contains
        // "array<std::wstring>" counts as main with arguments. With option _g929, the parameter
        // list is replaced by "std::vector<std::wstring> &" and the name _g2173 returns, and
        // _g469._g474 is called.
        if (state.IsStaticMethod && methodName == "main" && _g2728._g2758(line, 0, "public static void main(", true, true, true)) {
            int parensPos = line.IndexOf('(');
            int parensEndPos = Copyright_LorriVik_g181._g189(line, parensPos);

            if (parensEndPos > -1) {
                string parameters = Copyright_LorriVik_g181._g187(line, parensPos);

                if (parameters.Length > 0 && _g2728._g2778(parameters, ',', false).Length == 1 && _g650.Copyright_LorriVik_g656(parameters, "array<std::wstring>")) {
                    isMainWithArguments = true;

                    if (Options._g923._g929) {
                        string argumentsName = Copyright_LorriVik_g2166._g2173(parameters, -1);
                        string newParameters = "std::vector<std::wstring> &" + argumentsName;

                        line = _g650._g652(line, parensPos + 1, parensEndPos - parensPos - 1, newParameters);
                        _g469._g474(true);
                    }
                }
            }
        }

        string newMethodName;
        _g3943 renameKind;

        // Main with arguments and constructors are never renamed. Otherwise a new name from the
        // lookup is written over the old one, and a non-None rename kind is recorded first.
        if (!isMainWithArguments && !state.IsConstructor && _g3944.Copyright_LorriVik_g3831._g2865(out newMethodName, out renameKind)) {
            if (renameKind != _g3943.None) {
                _g3944.Copyright_LorriVik_g3831._g3972(methodName, renameKind);
            }

            line = _g2728.Copyright_LorriVik_g2776(line, methodName, newMethodName, false, true);
            methodName = newMethodName;
        }

        // The stored ReturnType is what the return-statement rewrite in ConvertStatement uses;
        // without return type info it is cleared. With option _g974 and generics, the three parts
        // may be adjusted first.
        if (returnTypeInfo != null) {
            string returnGenerics = returnTypeInfo.Copyright_LorriVik_g166;
            string returnTypeName = returnTypeInfo._g165;
            string returnTypeSuffix = returnTypeInfo.Copyright_LorriVik_g246;

            if (Options._g923._g974 && returnGenerics.Length > 0) {
                Copyright_LorriVik_g811._g887(ref returnGenerics, ref returnTypeName, ref returnTypeSuffix);
            }

            state.ReturnType = new _g3934(returnTypeName, returnTypeSuffix, returnGenerics);
        } else {
            state.ReturnType = null;
        }

        bool isFinalizer = false;
        string memberInitializers = "";
        bool chainsToThis = false;

        // Constructor handling, skipped when the current class name equals the fixed name _g890.
        if (state.IsConstructor && _g3830.Copyright_LorriVik_g3831._g2697() != Copyright_LorriVik_g811._g890) {
            string renamedClass;

            if (_g2179._g2220(methodName, out renamedClass)) {
                line = _g2728.Copyright_LorriVik_g2776(line, methodName, renamedClass, false, true);
            }

            int openBraceIndex = _g2907._g2959(sourceFileLines, index + 1);

            if (openBraceIndex > -1 && _g2728._g2758(sourceFileLines[openBraceIndex], 0, '{', true)) {
                // An outer instance is passed only by non-static constructors and only when _g3859
                // is set.
                bool passOuterInstance = !state.IsStaticMethod && _g3830.Copyright_LorriVik_g3831._g3859;
                int firstStatementIndex = _g2907._g2959(sourceFileLines, openBraceIndex + 1);
                string firstStatement = sourceFileLines[firstStatementIndex].Trim();
                string statementIndent;

                // For an empty body whose first line is "}", inserted statements go one indent
                // unit deeper than that brace; otherwise they take the first statement's prefix.
                if (firstStatement == "}") {
                    statementIndent = _g2728._g2750(sourceFileLines[firstStatementIndex]) + _g3480._g3492;
                } else {
                    statementIndent = _g2728._g2750(sourceFileLines[firstStatementIndex]);
                }

                chainsToThis = _g650.Copyright_LorriVik_g656(firstStatement, _g358.Copyright_LorriVik_g406 + "(");

                int lastInsertIndex;
                bool chainsToBase = !chainsToThis && _g650.Copyright_LorriVik_g656(firstStatement, "base(");

                if (chainsToThis || chainsToBase) {
                    lastInsertIndex = firstStatementIndex;

                    bool hasLambda = _g2728.Copyright_LorriVik_g2781(firstStatement, "->", 0, false, true) > -1;
                    bool hasAnonymousClass = !hasLambda && _g502._g508(firstStatement, sourceFileLines, firstStatementIndex, out _, out _, out _, out _, out _);

                    // A chained call holding a lambda or anonymous class is left in the body for
                    // FinalPass, which the marker tells to fold it in. Here only the keyword is
                    // replaced, by the class name for this(...) or by _g588 for base(...) when
                    // _g589 is not empty.
                    if (hasLambda || hasAnonymousClass) {
                        commentText = commentText + ChainedConstructorNote;

                        if (chainsToThis) {
                            if (_g3830.Copyright_LorriVik_g3831._g2697().Length > 0) {
                                firstStatement = _g2728.Copyright_LorriVik_g2776(firstStatement, _g358.Copyright_LorriVik_g406, _g3830.Copyright_LorriVik_g3831._g2697(), false, true);
                                sourceFileLines[firstStatementIndex] = firstStatement;
                            }
                        } else if (chainsToBase && _g3830.Copyright_LorriVik_g3831._g589.Length > 0) {
                            firstStatement = _g2728.Copyright_LorriVik_g2776(firstStatement, "base", _g3830.Copyright_LorriVik_g3831._g588, false, true);
                            sourceFileLines[firstStatementIndex] = firstStatement;
                        }
                    } else if (chainsToThis) {
                        // The outer instance name goes first in the call's argument list: alone
                        // when the list is empty, otherwise followed by ", ".
                        if (passOuterInstance) {
                            int callParensPos = firstStatement.IndexOf('(');

                            if (Copyright_LorriVik_g181.Copyright_LorriVik_g186(firstStatement, callParensPos).Length == 0) {
                                firstStatement = firstStatement.Insert(callParensPos + 1, _g2253._g2262);
                            } else {
                                firstStatement = firstStatement.Insert(callParensPos + 1, _g2253._g2262 + ", ");
                            }
                        }

                        // Without a current class the chained call is only noted and kept in the
                        // header comment. Otherwise it is converted as a fragment, the keyword
                        // becomes the class name, its comment is merged, and it becomes
                        // initializerList without its ";". Both paths set the original line to
                        // "ignore".
                        if (_g3830.Copyright_LorriVik_g3831._g2697().Length == 0) {
                            _g2517._g2540(_g255.NoCurrentClassCanBeDetermined);

                            if (commentText.Length > 0) {
                                commentText = commentText + " - " + firstStatement;
                            } else {
                                commentText = firstStatement;
                            }
                        } else {
                            // The fragment runs with this method's state, so state.Output points
                            // at the fragment buffer only for the length of this call.
                            firstStatement = ConvertFragment(firstStatement, true, state, false);
                            firstStatement = _g2728.Copyright_LorriVik_g2776(firstStatement, _g358.Copyright_LorriVik_g406, _g3830.Copyright_LorriVik_g3831._g2697(), false, true);

                            string callComment;
                            _g112.Copyright_LorriVik_g121(ref firstStatement, out callComment);

                            if (commentText.Length > 0) {
                                commentText = commentText + " - " + callComment;
                            } else {
                                commentText = callComment;
                            }

                            initializerList = " : " + firstStatement.TrimEnd(';', ' ');
                        }

                        sourceFileLines[firstStatementIndex] = "ignore";
                    } else if (chainsToBase) {
                        if (passOuterInstance) {
                            // When a base class is found and its call does not already start with
                            // the outer instance name, the arguments are run through _g2383 inside
                            // a "x = new Base..." creation text, and the part from its first '('
                            // is put back after "base".
                            _g247 baseClass = _g3944.Copyright_LorriVik_g3831._g2844(_g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706, _g3830.Copyright_LorriVik_g3831._g2688);

                            if (baseClass != null) {
                                int callParensPos = firstStatement.IndexOf('(');
                                string callArguments = firstStatement.Substring(callParensPos);

                                if (!_g2728._g2758(callArguments, 1, _g2253._g2262, true, true, true)) {
                                    string creation = "x = new " + baseClass._g250 + baseClass.Copyright_LorriVik_g251 + callArguments;

                                    _g3944.Copyright_LorriVik_g3831._g2383(ref creation, false);

                                    int creationParensPos = creation.IndexOf('(');

                                    if (creationParensPos > -1) {
                                        firstStatement = _g2728._g2750(firstStatement) + "base" + creation.Substring(creationParensPos);
                                        sourceFileLines[firstStatementIndex] = firstStatement;
                                    }
                                }
                            }
                        }

                        // Without a known base class the call is noted, "base" is turned back into
                        // "super", and the statement is kept in the header comment.
                        if (_g3830.Copyright_LorriVik_g3831._g589.Length == 0) {
                            _g2517._g2540(_g255.NoBaseClassCanBeDetermined);

                            firstStatement = _g2728.Copyright_LorriVik_g2776(firstStatement, "base", "super", false, true);

                            if (commentText.Length > 0) {
                                commentText = commentText + " - " + firstStatement;
                            } else {
                                commentText = firstStatement;
                            }
                        } else {
                            firstStatement = ConvertFragment(firstStatement, true, state, false);
                            firstStatement = _g2728.Copyright_LorriVik_g2776(firstStatement, "base", _g3830.Copyright_LorriVik_g3831._g588, false, true);

                            string callComment;
                            _g112.Copyright_LorriVik_g121(ref firstStatement, out callComment);

                            if (commentText.Length > 0) {
                                commentText = commentText + " - " + callComment;
                            } else {
                                commentText = callComment;
                            }

                            initializerList = " : " + firstStatement.TrimEnd(';', ' ');
                        }

                        sourceFileLines[firstStatementIndex] = "ignore";
                    }
                } else {
                    // With no chained call, a base class whose info has _g632 set gets " :
                    // Base(outer)" as its initializer, with the argument from _g2264.
                    if (passOuterInstance) {
                        _g247 baseClass = _g3944.Copyright_LorriVik_g3831._g2844(_g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706, _g3830.Copyright_LorriVik_g3831._g2688);

                        if (baseClass != null) {
                            Copyright_LorriVik_g3886 baseClassInfo = _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g2831(baseClass._g250);

                            if (baseClassInfo != null && baseClassInfo._g632) {
                                string outerArgument = _g2253._g2264(baseClass._g248, _g3830.Copyright_LorriVik_g3831._g2700);
                                initializerList = " : " + baseClass._g248 + "(" + outerArgument + ")";
                            }
                        }
                    }

                    // With no chained call, inserted statements start right after the "{"; with
                    // one, they go after the chained statement.
                    lastInsertIndex = openBraceIndex;
                }

                // Adds the outer instance parameter when the header lacks it: a std::shared_ptr
                // form when option _g985 accepts "*", a type with the "*" suffix from _g857
                // otherwise. A "this.name = name;" line is inserted into the body, the field is
                // registered, and a blank line follows when either helper flag is set.
                if (passOuterInstance) {
                    int headerParensPos = line.IndexOf('(');
                    string headerParameters = Copyright_LorriVik_g181._g187(line, headerParensPos);

                    if (_g650.Copyright_LorriVik_g661(headerParameters, _g2253._g2262) == -1) {
                        string outerGenerics = _g3830.Copyright_LorriVik_g3831._g595;
                        string pointerKind = "*";
                        string outerParameter;

                        if (Options._g923._g985(pointerKind)) {
                            outerParameter = "std::shared_ptr<" + _g3830.Copyright_LorriVik_g3831._g2700.Replace(".", "::") + outerGenerics + "> " + _g2253._g2262;
                        } else {
                            outerParameter = _g3830.Copyright_LorriVik_g3831._g2700 + outerGenerics + Copyright_LorriVik_g811._g857(pointerKind) + _g2253._g2262;
                        }

                        if (headerParameters.Length == 0) {
                            line = line.Insert(headerParensPos + 1, outerParameter);
                        } else {
                            line = line.Insert(headerParensPos + 1, outerParameter + ", ");
                        }

                        lastInsertIndex++;
                        sourceFileLines.Insert(lastInsertIndex, _g2728._g2750(line) + _g3480._g3492 + "this." + _g2253._g2262 + " = " + _g2253._g2262 + ";");

                        _g3944.Copyright_LorriVik_g3831._g3957(_g2253._g2262, _g3830.Copyright_LorriVik_g3831._g2700, 0, false, outerGenerics, "", false, _g3830.Copyright_LorriVik_g3831._g2700, false, false, false, false, false);

                        if (_g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g3976 || _g3944.Copyright_LorriVik_g3831._g3977) {
                            lastInsertIndex++;
                            sourceFileLines.Insert(lastInsertIndex, "");
                        }
                    }
                }

                // Non-static constructors get a call to _g3480._g3497 inserted unless they chain
                // to this(...); pending member initializers are taken here.
                if (!state.IsStaticMethod) {
                    if (!chainsToThis && _g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g3976) {
                        lastInsertIndex++;
                        sourceFileLines.Insert(lastInsertIndex, statementIndent + _g3480._g3497 + "();");
                    }

                    if (_g3944.Copyright_LorriVik_g3831._g3977) {
                        memberInitializers = _g3944.Copyright_LorriVik_g3831._g3978;
                    }
                }
            }

            // Inside a type, a non-static constructor that does not chain to this(...) has field
            // initializers from its body moved after any chained call in initializerList.
            if (_g3830.Copyright_LorriVik_g3831._g2689 > 0 && !state.IsStaticMethod) {
                _g3830.Copyright_LorriVik_g3831._g3854();

                int closingBraceIndex = _g343._g349(sourceFileLines, index);

                if (closingBraceIndex > -1 && !chainsToThis) {
                    string fieldInitializers;

                    Copyright_LorriVik_g811.Copyright_LorriVik_g866(ref line, sourceFileLines, index + 1, closingBraceIndex, out fieldInitializers);

                    if (fieldInitializers.Length > 0) {
                        if (initializerList.Length > 0) {
                            initializerList = initializerList + ", " + fieldInitializers;
                        } else {
                            initializerList = " : " + fieldInitializers;
                        }
                    }
                }
            }
        } else if (methodName == "finalize" && _g3830.Copyright_LorriVik_g3831._g2697().Length > 0) {
            isFinalizer = true;

            if (_g650._g658(line, " override")) {
                line = line.Substring(0, line.Length - " override".Length);
            }

            _g2517._g2540(_g255.Finalizer);
        }

        if (state.IsStaticMethod) {
            line = _g2728.Copyright_LorriVik_g2776(line, _g358.Copyright_LorriVik_g376 + " ", "", false, true);
        } else if (!state.IsConstructor && !isFinalizer && !line.Contains("public ~") && !line.Contains("virtual ~")) {
            AddVirtualOrOverride(ref line, state, methodName, false);
            _g669._g684(ref line, ref methodName, parameterCount);
        }

        // Tells the loop to end the header with ";" and write the definition when splitting;
        // MethodIndent is later used on lines going to the implementation text.
        methodHeaderConverted = true;
        state.MethodIndent = _g2728._g2750(line);

        // Member initializers come after explicit ones and are dropped when the constructor chains
        // to this(...).
        if (memberInitializers.Length > 0 && !chainsToThis) {
            if (initializerList.Length > 0) {
                initializerList = initializerList + ", " + memberInitializers;
            } else {
                initializerList = " : " + memberInitializers;
            }
        }

        // The list goes on the header only when not splitting; otherwise WriteMethodDefinition
        // puts it on the definition.
        if (initializerList.Length > 0 && !splitImplementation) {
            line = line + initializerList;
        }

        if (needsOverloads) {
            // Overloads are generated into the lines with the header's prefix, one unit deeper
            // when splitting.
            _g2253.Copyright_LorriVik_g2266(methodName, state.IsStaticMethod, sourceFileLines, index, _g2728._g2750(line) + (splitImplementation ? _g3480._g3492 : ""));
        }

        state.Blocks.Push(new _g3624(_g3623.MethodBlock, state, _g2728._g2750(line)));
    }

    /// <summary>
    /// Points state.Output at the implementation text, so the method body that follows is written
    /// there, and writes the definition head. Lines where _g654 finds '~' only get the class
    /// qualifier in front. Other lines, after _g854 unless they start with the class name and "(",
    /// have "name(" replaced by qualifier plus "name(": with qualifier "Foo::", "int size()"
    /// becomes "int Foo::size()", and the initializer list follows.
    /// </summary>
    private static void WriteMethodDefinition(ref string line, ConversionState state, StringBuilder implementationFileText, string initializerList, string methodNotes, bool namespaceOpen) {
        state.Output = implementationFileText;
        line = line.TrimStart();
        Copyright_LorriVik_g811._g845(ref line);

        string classQualifier = _g3830.Copyright_LorriVik_g3831._g3850;

        if (_g650._g654(line, '~')) {
            line = classQualifier + line;
        } else {
            if (!_g2728._g2758(line, 0, _g3830.Copyright_LorriVik_g3831._g2697() + "(", true, true, true)) {
                Copyright_LorriVik_g811._g854(ref line);
            }

            int parensPos = line.IndexOf('(');

            if (parensPos > -1) {
                string methodName = Copyright_LorriVik_g2166._g2173(line, parensPos - 1);
                line = _g2728.Copyright_LorriVik_g2776(line, methodName + "(", classQualifier + methodName + "(", false, true);

                if (initializerList.Length > 0) {
                    Copyright_LorriVik_g811._g863(ref initializerList);
                    line = line + initializerList;
                }
            }
        }

        // A blank line, then the optional _g3846 text and method notes, then the definition with
        // one indent unit when a namespace is open.
        implementationFileText.Append("\r\n");

        if (_g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g3846.Length > 0) {
            implementationFileText.Append("\r\n" + _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g3846);
        }

        if (methodNotes.Length > 0) {
            implementationFileText.Append("\r\n" + methodNotes);
        }

        _g2517._g2533(implementationFileText);
        implementationFileText.Append("\r\n" + ExtraIndent(namespaceOpen) + line);
    }

    /// <summary>
    /// Handles a line the classifier calls a brace line: opening and closing braces, block
    /// continuations, and else, try, finally and do heads. skipLine drops the line, and returning
    /// with skipLine false keeps it; a closing brace can switch Output back to the main text and
    /// change splitImplementation.
    /// </summary>
    private static void HandleBraceLine(ref string line, ConversionState state, out bool isBraceLine, out bool skipLine, bool isFragment, StringBuilder mainFileText, StringBuilder implementationFileText, List<string> sourceFileLines, ref int index, ref int lookAheadIndex, ref string commentText, out bool restoreMainOutput, ref bool splitImplementation, bool separateHeader, bool namespaceOpen) {
        skipLine = false;
        restoreMainOutput = false;

        bool isTry;
        bool isFinally;
        bool isElse;
        bool isDo;
        bool isOpeningBrace;
        bool isClosingBrace;
        bool isBlockContinuation;

        Copyright_LorriVik_g2286._g2294(line, state.InsideEnum, out isBraceLine, out isTry, out isFinally, out isElse, out isDo, out isOpeningBrace, out isClosingBrace, out isBlockContinuation, out _);

        if (!isBraceLine) {
            return;
        }

        line = line.TrimEnd();

        // A "{" is matched against the top block, or against a temporary UnknownBlock when the
        // stack is empty.
        if (isOpeningBrace) {
            _g3624 currentBlock;

            if (state.Blocks.Count > 0) {
                currentBlock = state.Blocks.Peek();
            } else {
                currentBlock = new _g3624(_g3623.UnknownBlock, state, _g2728._g2750(line));
            }

            // A try-with-resources block that is still waiting for its brace consumes it, because
            // its header already wrote the opening.
            if (state.Blocks.Count > 0 && currentBlock._g3633 != _g1027.WaitingForClosingBrace && currentBlock._g3630 == _g3623.TryWithResourceManagementBlock) {
                currentBlock._g3635();
                skipLine = true;
                return;
            }

            // A brace that no block is waiting for is checked by _g2311. If it matches, lines are
            // removed by one of two helpers and index moves back one so the loop reads the same
            // position again; otherwise an UnknownBlock already waiting for its closing brace is
            // pushed.
            if (state.Blocks.Count == 0 || currentBlock._g3633 != _g1027.WaitingForOpeningBrace) {
                if (Copyright_LorriVik_g2286.Copyright_LorriVik_g2311(sourceFileLines, index, state.InsideMethod || _g3830.Copyright_LorriVik_g3831._g2690 == _g218.InterfaceType || state.InsideEnum)) {
                    if (_g3830.Copyright_LorriVik_g3831._g3855) {
                        _g2253._g2275(sourceFileLines, index);
                    } else {
                        List<string> removedLines = new List<string>();
                        _g2253._g2274(sourceFileLines, index, removedLines);
                    }

                    index = index - 1;
                    skipLine = true;
                    return;
                }

                state.Blocks.Push(new _g3624(_g3623.UnknownBlock, _g1027.WaitingForClosingBrace, state, _g2728._g2750(line)));
                return;
            }

            // The waiting block is marked opened and the brace line is kept.
            currentBlock._g3635();
            return;
        }

        if (isClosingBrace) {
            if (state.Blocks.Count > 0) {
                bool classEnded;
                bool methodEnded;
                bool enumEnded;
                bool interfaceEnded;

                // _g3649 reports whether a class, method, enum or interface ended and whether
                // Output should return to the main text.
                Copyright_LorriVik_g3641._g3649(state, sourceFileLines, index, true, out classEnded, out methodEnded, out enumEnded, out interfaceEnded, out restoreMainOutput);

                if (classEnded && !_g3830.Copyright_LorriVik_g3831._g3847 && Copyright_LorriVik_g811._g834(state.Output, ref state.AccessSpecifier, _g2728._g2750(line) + _g3480._g3492)) {
                    _g3830.Copyright_LorriVik_g3831._g3848();
                }

                // A closed method resets the method flags and re-applies the split rule that
                // ConvertMethodHeader used.
                if (methodEnded) {
                    EndMethod(state, sourceFileLines, ref lookAheadIndex);

                    if (Options._g923._g980) {
                        if (Options._g923._g978 && _g3830.Copyright_LorriVik_g3831._g3849) {
                            splitImplementation = false;
                        } else {
                            splitImplementation = separateHeader;
                        }
                    }
                } else if (classEnded || enumEnded || interfaceEnded) {
                    // A type body ends with "};". An enum finishes here: InsideEnum is cleared,
                    // EnumConverter is given the main text, and the brace line is dropped.
                    line = line + ";";

                    if (enumEnded) {
                        Copyright_LorriVik_g3641._g3648(line, sourceFileLines, index, state.Output, ref commentText);
                        state.InsideEnum = false;
                        state.EnumConverter._g3694(line, state, mainFileText);
                        skipLine = true;
                        return;
                    }
                }

                if (classEnded || interfaceEnded) {
                    state.AccessSpecifier = "";
                }

                // When a class closes, extra members may be written before its brace: the
                // enable_shared_from_this code from _g897, the output of _g3979, and, unless
                // _g3853 is set, a public default constructor with the member initializers from
                // _g3978 and a call to _g3480._g3497 in its body.
                if (classEnded) {
                    _g685._g687();

                    if (_g650.Copyright_LorriVik_g661(_g3830.Copyright_LorriVik_g3831._g2697(), _g502._g505) == -1) {
                        _g502._g507();
                    }

                    if (Options._g923._g984 && _g3830.Copyright_LorriVik_g3831._g588.Length > 0 && !_g3830.Copyright_LorriVik_g3831._g3845) {
                        if (!App.Copyright_LorriVik_g6 || state.SharedFromThisNeeded) {
                            state.Includes._g309();

                            string baseClass = _g3830.Copyright_LorriVik_g3831._g588;
                            _g3650.Copyright_LorriVik_g3671(ref baseClass);

                            Copyright_LorriVik_g811._g897(_g2728._g2750(line), state.Output, _g3830.Copyright_LorriVik_g3831._g2697(), baseClass, sourceFileLines, index);
                        }
                    }

                    _g3944.Copyright_LorriVik_g3831._g3979(line, mainFileText, implementationFileText, splitImplementation, ExtraIndent(namespaceOpen));

                    if (!_g3830.Copyright_LorriVik_g3831._g3853) {
                        if (_g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g3976 || _g3944.Copyright_LorriVik_g3831._g3977) {
                            string classIndent = _g2728._g2750(line);

                            state.Output.Append("\r\n\r\npublic:");
                            state.Output.Append("\r\n" + classIndent + _g3480._g3492 + _g3830.Copyright_LorriVik_g3831._g2697() + "()");

                            if (_g3944.Copyright_LorriVik_g3831._g3977) {
                                state.Output.Append(" : " + _g3944.Copyright_LorriVik_g3831._g3978);
                            }

                            state.Output.Append("\r\n" + classIndent + _g3480._g3492 + "{");

                            if (_g3944.Copyright_LorriVik_g3831.Copyright_LorriVik_g3976) {
                                state.Output.Append("\r\n" + classIndent + _g3480._g3492 + _g3480._g3492 + _g3480._g3497 + "();");
                            }

                            state.Output.Append("\r\n" + classIndent + _g3480._g3492 + "}");
                        }
                    }
                }

                if (!isFragment) {
                    _g2517._g2533(state.Output);
                }

                // The closing line is handed to _g3648 with the output and comment, and the loop
                // then drops it through skipLine.
                _g3944.Copyright_LorriVik_g3831._g1052(state.Blocks.Count + 1, state.Output);
                Copyright_LorriVik_g3641._g3648(line, sourceFileLines, index, state.Output, ref commentText);

                if (classEnded || interfaceEnded) {
                    _g3830.Copyright_LorriVik_g3831._g2692();
                }

                // With option _g978, splitting for the next class starts from _g3849 again.
                if (classEnded && Options._g923._g978) {
                    if (_g3830.Copyright_LorriVik_g3831._g3849) {
                        splitImplementation = false;
                    } else {
                        splitImplementation = separateHeader;
                    }
                }

                if (splitImplementation && restoreMainOutput && !isFragment) {
                    state.Output = mainFileText;
                }

                skipLine = true;
                return;
            }

            // A "}" with no open block only gets the depth call and is kept as a line.
            _g3944.Copyright_LorriVik_g3831._g1052(state.Blocks.Count + 1, state.Output);
            return;
        }

        // A continuation line is dropped when the nearest block that is not an UnknownBlock has
        // its _g3634 flag set.
        if (state.Blocks.Count > 0 && isBlockContinuation) {
            _g3624 pendingBlock = null;
            _g3624[] blocks = state.Blocks.ToArray();

            for (int i = 0; i < blocks.Length; i++) {
                if (blocks[i]._g3630 != _g3623.UnknownBlock) {
                    pendingBlock = blocks[i];
                    break;
                }
            }

            if (pendingBlock != null && pendingBlock._g3634) {
                skipLine = true;
                return;
            }
        }

        // else, try, finally and do heads push their own block kinds; try and do also mark method
        // code.
        if (isElse) {
            state.Blocks.Push(new _g3624(_g3623.ElseBlock, state, _g2728._g2750(line)));
            return;
        }

        if (isTry) {
            state.InsideMethod = true;
            state.Blocks.Push(new _g3624(_g3623.TryBlock, state, _g2728._g2750(line)));
            return;
        }

        if (isFinally) {
            state.Blocks.Push(new _g3624(_g3623.FinallyBlock, state, _g2728._g2750(line)));
            return;
        }

        if (isDo) {
            state.InsideMethod = true;
            _g1028._g1060(sourceFileLines, index);
            state.Blocks.Push(new _g3624(_g3623.DoWhileBlock, state, _g2728._g2750(line)));
        }
    }

    private static void ConvertForHeader(ref string line, ConversionState state, List<string> sourceFileLines, int index) {
        state.InsideMethod = true;

        int parensPos = line.IndexOf('(');
        _g3624 forBlock;

        if (_g2728.Copyright_LorriVik_g2781(Copyright_LorriVik_g181.Copyright_LorriVik_g186(line, parensPos), ';', 0) > -1) {
            string initializer;

            _g1028._g1040(line, out initializer, out _, out _);

            string variableName;
            string declaredType;

            _g1028._g1042(initializer, out variableName, out declaredType);

            // Nothing is redeclared when there is no declared type or _g2852 already knows the
            // variable.
            if (declaredType.Length > 0 && !_g3944.Copyright_LorriVik_g3831._g2852(variableName)) {
                string typeName;
                string generics;

                _g2907._g2947(declaredType, out typeName, out generics, out _);

                bool usesVar;
                string cppType;
                string cppDeclaration;

                // For "var", the type is inferred from the text after '='; with no '=' or a failed
                // inference, the declaration is "auto".
                if (typeName == "var") {
                    usesVar = true;

                    int equalsPos = initializer.IndexOf('=');

                    if (equalsPos > -1) {
                        string inferredType;
                        string inferredGenerics;

                        if (_g3202._g2848(initializer.Substring(equalsPos + 1).Trim(), out inferredType, out inferredGenerics, out _, false, true)) {
                            typeName = inferredType;
                            cppType = _g3980._g3985(typeName);
                            generics = inferredGenerics;
                        } else {
                            cppType = "auto";
                        }
                    } else {
                        cppType = "auto";
                    }
                } else {
                    usesVar = false;
                    cppType = _g3980._g3985(typeName);

                    // For types _g154 accepts, cppType and generics may be adjusted from the
                    // initial value, starting at '='.
                    if (_g140._g154(typeName)) {
                        int equalsPos = initializer.IndexOf('=');

                        if (equalsPos > -1) {
                            string initialValue = initializer.Substring(equalsPos);
                            _g3725._g3765(ref cppType, ref generics, initialValue);
                        }
                    }
                }

                // The variable is registered at depth Blocks.Count + 1, which is the depth the
                // ForBlock pushed at the end of this method will have.
                _g3944.Copyright_LorriVik_g3831._g3957(variableName, cppType, state.Blocks.Count + 1, false, generics, "", false, typeName, false, false, false, false, false);

                if (usesVar) {
                    cppDeclaration = "auto ";
                } else {
                    // Explicit types use std::shared_ptr when option _g985 accepts the pointer
                    // kind, otherwise the type with generics and the pointer suffix.
                    string pointerKind = Copyright_LorriVik_g811._g858(cppType, false);

                    if (Options._g923._g985(pointerKind)) {
                        cppDeclaration = "std::shared_ptr<" + cppType.Replace(".", "::") + generics + "> ";
                    } else {
                        cppDeclaration = cppType + generics + Copyright_LorriVik_g811._g857(pointerKind);
                    }
                }

                // The declared type followed by a space is replaced by the new declaration text,
                // so "var" becomes "auto " and other types get the form chosen above.
                line = _g2728.Copyright_LorriVik_g2776(line, declaredType + " ", cppDeclaration, false, true);
            }

            Copyright_LorriVik_g3721._g3723(ref line, sourceFileLines, index, false);
        } else {
            line = _g2728.Copyright_LorriVik_g2776(line, _g358.Copyright_LorriVik_g376 + " ", "", false, true);

            string replacementLine;

            _g3650._g3660(ref line, state.Blocks.Count, out replacementLine);
            Copyright_LorriVik_g3721._g3723(ref line, sourceFileLines, index, true);

            if (replacementLine.Length > 0) {
                line = replacementLine;
            }
        }

        forBlock = new _g3624(_g3623.ForBlock, state, _g2728._g2750(line));
        state.Blocks.Push(forBlock);
    }

    private static void ConvertInterfaceMember(ref string line, ConversionState state, List<string> sourceFileLines, int index, ref string methodNotes, out bool converted) {
        converted = false;

        _g2284 memberType = Copyright_LorriVik_g2286._g2302(line, _g343._g348(line, sourceFileLines, index), "");

        if (Copyright_LorriVik_g2286._g2333(memberType)) {
            return;
        }

        line = line.TrimEnd();

        if (memberType == _g2284.FieldDeclaration) {
            if (_g2728._g2782(line, _g358.Copyright_LorriVik_g376, 0, true) == -1) {
                line = _g2728._g2750(line) + _g358.Copyright_LorriVik_g376 + " " + line.TrimStart();
            }

            if (_g2728._g2782(line, _g358._g402, 0, true) == -1) {
                line = _g2728._g2750(line) + _g358._g402 + " " + line.TrimStart();
            }
        } else if (memberType == _g2284.MethodHeader) {
            if (Copyright_LorriVik_g2286.Copyright_LorriVik_g2316(line).Length == 0) {
                line = _g2728._g2750(line) + _g358.Copyright_LorriVik_g396 + " " + line.TrimStart();
            }

            if (Copyright_LorriVik_g2286._g2299(line, sourceFileLines, index)) {
                line = _g2728.Copyright_LorriVik_g2776(line, _g358._g368 + " ", "", false, true);
            }
        } else if (memberType == _g2284.Other) {
            converted = true;

            if (line.Contains(_g358.Copyright_LorriVik_g396)) {
                line = _g2728.Copyright_LorriVik_g2776(line, _g358.Copyright_LorriVik_g396 + " ", "", false, true);
            }

            if (line.Contains(_g358._g359)) {
                line = _g2728.Copyright_LorriVik_g2776(line, _g358._g359 + " ", "", false, true);
            }

            // Method context is set before the signature conversion and cleared after it, and the
            // override flag is reset.
            _g3830.Copyright_LorriVik_g3831._g599(line);

            _g3650._g3658(ref line, sourceFileLines, index, "", false, true, state.Output, false, out methodNotes, state.OverrideAnnotation, out _, out _, out _, out _, _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g3856, state.Includes, false);

            _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g586();
            state.OverrideAnnotation = false;

            // The _g358._g414 token is added only when the conversion returned no notes.
            if (methodNotes.Length == 0) {
                line = _g2728._g2750(line) + _g358.Copyright_LorriVik_g396 + " " + _g358._g414 + " " + line.TrimStart().TrimEnd(';');
            } else {
                line = _g2728._g2750(line) + _g358.Copyright_LorriVik_g396 + " " + line.TrimStart().TrimEnd(';');
            }

            line = line + " = 0;";
        }
    }

    /// <summary>
    /// Turns a package line into a namespace head. The package keyword is replaced by the namespace
    /// token, dots become "::" and the trailing ";" goes, so "package a.b.c;" ends as the namespace
    /// token followed by "a::b::c". A namespace already open is closed first, and namespaceStarted
    /// makes MainPass write the opening brace.
    /// </summary>
    private static void ConvertPackage(ref string line, ConversionState state, bool splitImplementation, StringBuilder implementationFileText, bool isFragment, ref bool namespaceOpen, ref bool namespaceStarted) {
        if (App.Copyright_LorriVik_g6) {
            _g513._g524();
        }

        string packageName = Copyright_LorriVik_g2286._g2324(line);
        _g3830.Copyright_LorriVik_g3831._g2694(packageName);

        // Package mapping runs only when the mapping mode is not None.
        if (_g2179.Copyright_LorriVik_g2191 != _g2178.None) {
            _g2179._g2188(packageName);
        }

        line = _g2728.Copyright_LorriVik_g2776(line, _g358._g393, _g358.Copyright_LorriVik_g386, false, true);
        line = line.TrimStart();

        if (!isFragment) {
            CloseNamespace(namespaceOpen, state.Output, splitImplementation, implementationFileText);
        }

        // Set after closing the previous namespace so the close call still sees the old value.
        namespaceOpen = true;

        line = line.Replace(".", "::");
        line = line.TrimEnd(';', ' ');

        // The implementation text gets the same head; MainPass writes its brace.
        if (splitImplementation) {
            implementationFileText.Append("\r\n" + line);
        }

        namespaceStarted = true;
    }

    /// <summary>
    /// Converts an interface head. A sealed interface becomes a plain one without its permits
    /// clause, so "public sealed interface Shape permits A, B" becomes "public interface Shape".
    /// With option _g3690, a functional interface with a body becomes a "std::function" alias;
    /// otherwise the interface is registered and an InterfaceBlock is pushed with its base list.
    /// </summary>
    private static void ConvertInterfaceHeader(ref string line, ConversionState state, List<string> sourceFileLines, int index) {
        state.AccessSpecifier = "";

        int sealedPos = _g2728._g2782(line, "sealed interface", 0, true);

        if (sealedPos > -1) {
            _g2517._g2540(_g255.SealedInterface);
            line = line.Remove(sealedPos, "sealed ".Length);

            int permitsPos = _g2728._g2782(line, "permits", 0, true);

            if (permitsPos > -1) {
                line = line.Substring(0, permitsPos).TrimEnd();
            }
        }

        string interfaceName = Copyright_LorriVik_g2286._g2314(line);
        string qualifiedName;
        string outerClass = _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706;

        if (outerClass.Length > 0) {
            qualifiedName = outerClass + "." + interfaceName;
        } else {
            qualifiedName = interfaceName;
        }

        bool convertedToFunction = false;
        string returnType;
        string parameterTypes;

        if (Options.Copyright_LorriVik_g3681._g3690 && _g140._g155(qualifiedName, out _, out returnType, out parameterTypes)) {
            int openBraceIndex = _g2907._g2959(sourceFileLines, index + 1);

            // The alias is used only when a "{" line follows and _g349 finds its end; _g355 is
            // then called for the head's index.
            if (openBraceIndex > -1 && sourceFileLines[openBraceIndex].IndexOf('{') > -1 && _g2728._g2758(sourceFileLines[openBraceIndex], 0, '{', true) && _g343._g349(sourceFileLines, openBraceIndex) > -1) {
                _g343._g355(sourceFileLines, index);

                // A head ending in '>' has a template line written before the alias.
                if (_g650._g655(line, '>')) {
                    int genericsPos = Copyright_LorriVik_g181._g194(line, line.Length - 1);

                    if (genericsPos > -1) {
                        string templateLine = _g3650._g3657(line.Substring(genericsPos), sourceFileLines, index);
                        state.Output.Append("\r\n" + _g2728._g2750(line) + templateLine);
                    }
                }

                // An empty return type falls back to _g358._g415.
                line = _g2728._g2750(line) + _g358.Copyright_LorriVik_g411 + " " + interfaceName + " = std::function<" + (returnType.Length > 0 ? returnType : _g358._g415) + "(" + parameterTypes + ")>;";
                convertedToFunction = true;
            }
        }

        // The declared name is qualified with the outer type and "." when nested.
        state.DeclaredTypes.Add((_g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706.Length > 0 ? _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706 + "." : "") + interfaceName);

        if (!convertedToFunction) {
            List<string> genericParameters;
            Dictionary<string, List<string>> genericConstraints;

            _g2138._g2162(sourceFileLines[index], out genericParameters, out genericConstraints);

            // Top level means no enclosing type, or depth 1 inside an interface in snippet mode.
            bool isTopLevel = _g3830.Copyright_LorriVik_g3831._g2689 == 0 || App.Copyright_LorriVik_g6 && _g3830.Copyright_LorriVik_g3831._g2689 == 1 && _g3830.Copyright_LorriVik_g3831._g2690 == _g218.InterfaceType;

            Copyright_LorriVik_g811.Copyright_LorriVik_g846(interfaceName);

            string templatePrefix;
            string baseInterfaces;

            _g3650._g3674(ref line, isTopLevel, out templatePrefix, out baseInterfaces);
            _g3830.Copyright_LorriVik_g3831._g3844(interfaceName, genericParameters, genericConstraints, _g218.InterfaceType, "", false, false, false, new List<string>());

            // A non-empty template prefix is written before the head.
            if (templatePrefix.Length > 0) {
                string templateLine = _g3650._g3657(templatePrefix, sourceFileLines, index);
                state.Output.Append("\r\n" + _g2728._g2750(line) + templateLine);
            }

            state.Blocks.Push(new _g3624(_g3623.InterfaceBlock, state, _g2728._g2750(line)));

            if (baseInterfaces.Length > 0) {
                _g3650._g3655(ref baseInterfaces);
                line = line + " : " + baseInterfaces;
            }
        }

        string renamedInterface;

        if (_g2179._g2220(interfaceName, out renamedInterface)) {
            line = _g2728.Copyright_LorriVik_g2776(line, interfaceName, renamedInterface, false, true);
        }

        // In module mode, types at depth 1 get "export " in front of their text.
        if (Copyright_LorriVik_g126._g134 && _g3830.Copyright_LorriVik_g3831._g2689 == 1) {
            line = _g2728._g2750(line) + "export " + line.TrimStart();
        }
    }

    /// <summary>
    /// Converts a class head and opens its ClassBlock. Generics produce a template line, the class
    /// and its base and interfaces are registered, and an inheritance list is built with an
    /// optional enable_shared_from_this base. Nested non-static classes are handled by _g2263, and
    /// a class needing a lock gets a std::mutex field inserted after its brace.
    /// </summary>
    private static void ConvertClassHeader(ref string line, ConversionState state, List<string> sourceFileLines, int index, bool separateHeader, ref bool splitImplementation, ref string commentText) {
        _g685._g687();

        int nonSealedPos = _g2728._g2782(line, "non-sealed ", 0, true);

        // non-sealed is removed and noted.
        if (nonSealedPos > -1) {
            _g2517._g2540(_g255.NonSealedClass);
            line = line.Remove(nonSealedPos, "non-sealed ".Length);
        }

        List<string> genericParameters;
        Dictionary<string, List<string>> genericConstraints;

        _g2138._g2162(sourceFileLines[index], out genericParameters, out genericConstraints);

        state.AccessSpecifier = "";

        string className = Copyright_LorriVik_g2286._g2312(line);
        Copyright_LorriVik_g811.Copyright_LorriVik_g846(className);

        bool isTopLevel = _g3830.Copyright_LorriVik_g3831._g2689 == 0 || App.Copyright_LorriVik_g6 && _g3830.Copyright_LorriVik_g3831._g2689 == 1 && _g3830.Copyright_LorriVik_g3831._g2690 == _g218.InterfaceType;
        List<string> interfaces = new List<string>();
        string baseClass;
        string genericArguments;
        bool isFinal;
        bool isStatic;

        _g3650._g3673(ref line, isTopLevel, out baseClass, out genericArguments, interfaces, out _, out isFinal, out _, out isStatic);

        string templateLine = "";

        // A generic class has its template line written before the head and never splits under
        // option _g978; a non-generic class splits according to _g3849.
        if (genericArguments.Length > 0) {
            templateLine = _g3650._g3657(genericArguments, sourceFileLines, index);

            if (templateLine.Length > 0) {
                state.Output.Append("\r\n" + _g2728._g2750(line) + templateLine);

                if (_g3725._g3730(templateLine)) {
                    state.Includes.Copyright_LorriVik_g311();
                }
            }

            if (Options._g923._g978) {
                splitImplementation = false;
            }
        } else if (Options._g923._g978) {
            if (_g3830.Copyright_LorriVik_g3831._g3849) {
                splitImplementation = false;
            } else {
                splitImplementation = separateHeader;
            }
        }

        // The block is pushed before the class is registered and its base is resolved.
        state.Blocks.Push(new _g3624(_g3623.ClassBlock, state, _g2728._g2750(line)));

        _g3830.Copyright_LorriVik_g3831._g3844(className, genericParameters, genericConstraints, _g218.ClassType, templateLine, isFinal, isStatic, className.Contains(_g502._g505), interfaces);

        string baseName;
        string baseGenerics;

        _g2907.Copyright_LorriVik_g2946(baseClass, out baseName, out baseGenerics);

        _g3830.Copyright_LorriVik_g3831._g587(baseName, baseGenerics);
        _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g601(baseName, _g2138._g2147(baseGenerics));
        _g3830.Copyright_LorriVik_g3831._g597(interfaces);

        // A base equal to the _g2700 name changes the header comment through _g879.
        if (baseClass.Length > 0 && _g3830.Copyright_LorriVik_g3831._g2700 == baseClass) {
            Copyright_LorriVik_g811._g879(ref commentText);
        }

        _g669.Copyright_LorriVik_g681(className, _g2138._g2139(genericParameters));

        if (baseClass.Length > 0) {
            _g669.Copyright_LorriVik_g681(baseName, baseGenerics);
        }

        _g669._g683(interfaces);

        // Nested classes that are not static and not the _g890 class go through _g2263.
        if (!isTopLevel && !isStatic && className != Copyright_LorriVik_g811._g890) {
            _g2253._g2263(line, className, sourceFileLines, index, baseClass);
        }

        state.DeclaredTypes.Add(_g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g2706);

        if (isFinal) {
            line = line + " " + _g358.Copyright_LorriVik_g376;
        }

        // The list is base, then enable_shared_from_this when allowed, then interfaces joined by
        // ", ". Base "Base" with interfaces I1 and I2 and the option off gives " : Base, I1, I2";
        // without a base and with the option on it gives " : std::enable_shared_from_this<Foo>,
        // I1, I2".
        string inheritance = "";

        if (baseClass.Length > 0) {
            inheritance = inheritance + " : " + baseClass;

            // In snippet mode the shared base is added only when SharedFromThisNeeded is set; with
            // a base class it also needs _g3845.
            if (Options._g923._g984 && _g3830.Copyright_LorriVik_g3831._g3845 && (!App.Copyright_LorriVik_g6 || state.SharedFromThisNeeded)) {
                inheritance = inheritance + ", std::enable_shared_from_this<" + className + genericArguments + ">";
                state.Includes._g309();
            }
        } else if (Options._g923._g984) {
            if (!App.Copyright_LorriVik_g6 || state.SharedFromThisNeeded) {
                inheritance = inheritance + " : std::enable_shared_from_this<" + className + genericArguments + ">";
                state.Includes._g309();
            }
        }

        if (interfaces.Count > 0) {
            string interfaceList = "";

            foreach (string interfaceName in interfaces) {
                if (interfaceList.Length == 0) {
                    interfaceList = interfaceName;
                } else {
                    interfaceList = interfaceList + ", " + interfaceName;
                }
            }

            if (inheritance.Length > 0) {
                inheritance += ", ";
            } else {
                inheritance = " : ";
            }

            inheritance += interfaceList;
        }

        if (inheritance.Length > 0) {
            _g3650._g3655(ref inheritance);
            line = line + inheritance;
        }

        string renamedClass;

        if (_g2179._g2220(className, out renamedClass)) {
            line = _g2728.Copyright_LorriVik_g2776(line, className, renamedClass, false, true);
        }

        Copyright_LorriVik_g3886 classInfo = _g3944.Copyright_LorriVik_g3831._g2829;

        if (classInfo != null && classInfo._g3887) {
            int openBraceIndex = _g2907._g2959(sourceFileLines, index + 1);

            if (openBraceIndex > -1 && _g2728._g2758(sourceFileLines[openBraceIndex], 0, '{', true) && Copyright_LorriVik_g811._g837.Length == 0) {
                if (_g2907._g2959(sourceFileLines, openBraceIndex + 1) > -1) {
                    sourceFileLines.Insert(openBraceIndex + 1, "");
                }

                if (Options._g923.Copyright_LorriVik_g946) {
                    sourceFileLines.Insert(openBraceIndex + 1, _g2728._g2750(line) + _g3480._g3492 + "private std::mutex lock_object;");
                }
            }
        }

        if (Copyright_LorriVik_g126._g134 && _g3830.Copyright_LorriVik_g3831._g2689 == 1) {
            line = _g2728._g2750(line) + "export " + line.TrimStart();
        }
    }

    /// <summary>
    /// Converts a native declaration. The ";" is removed for the signature conversion and put back,
    /// "native " is removed, a note and a comment line are written to Output ahead of it, and
    /// "__declspec(dllimport) " is put in front.
    /// </summary>
    private static void ConvertNativeDeclaration(ref string line, ConversionState state, List<string> sourceFileLines, int index, ref string methodNotes) {
        line = line.TrimEnd(';', ' ');

        _g3650._g3658(ref line, sourceFileLines, index, "", false, false, state.Output, false, out methodNotes, state.OverrideAnnotation, out _, out _, out _, out _, _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g3856, state.Includes, false);

        state.OverrideAnnotation = false;

        line = line + ";";
        line = _g2728.Copyright_LorriVik_g2776(line, "native ", "", false, true);

        _g2517.Copyright_LorriVik_g2541(state.Output, _g255.JavaNativeDeclarationConvertedViaDeclspec);
        state.Output.Append("\r\n" + _g112._g123(App._g0));

        line = _g2728._g2750(line) + "__declspec(dllimport) " + line.TrimStart();
    }

    /// <summary>
    /// Converts a body-less method head with the abstract flag set, adds virtual or override
    /// handling in its abstract form, and renames only text matching "name(".
    /// </summary>
    private static void ConvertAbstractMethodHeader(ref string line, ConversionState state, List<string> sourceFileLines, int index, ref string methodNotes) {
        _g3830.Copyright_LorriVik_g3831._g599(line);

        _g3650._g3658(ref line, sourceFileLines, index, _g3830.Copyright_LorriVik_g3831._g2697(), true, false, state.Output, false, out methodNotes, state.OverrideAnnotation, out _, out _, out _, out _, _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g3856, state.Includes, false);

        state.OverrideAnnotation = false;

        string methodName = Copyright_LorriVik_g2286._g2325(line);

        AddVirtualOrOverride(ref line, state, methodName, true);

        _g3830.Copyright_LorriVik_g3831.Copyright_LorriVik_g586();

        string newMethodName;

        if (_g3944.Copyright_LorriVik_g3831._g2865(out newMethodName)) {
            line = _g2728.Copyright_LorriVik_g2776(line, methodName + "(", newMethodName + "(", false, true);
        }
    }

    private static bool OverridesBaseMethod(string methodLine, string methodName) {
        List<_g3867> baseMethods = _g3830.Copyright_LorriVik_g3831._g3852;

        if (baseMethods != null && baseMethods.Count > 0) {
            int parameterCount;
            List<_g3785> parameterTypes;

            _g3944.Copyright_LorriVik_g3831._g3960(methodLine, out parameterCount, out _, out _, out parameterTypes);

            foreach (_g3867 baseMethod in baseMethods) {
                if (!baseMethod.Copyright_LorriVik_g146 && baseMethod._g142 == methodName && baseMethod._g145 == parameterCount && _g3944.Copyright_LorriVik_g3831._g2842(parameterTypes, baseMethod._g615)) {
                    return true;
                }
            }
        }

        return false;
    }

    private static void AddVirtualOrOverride(ref string line, ConversionState state, string methodName, bool isAbstract) {
        bool overridesBase = false;

        if (OverridesBaseMethod(App._g2, methodName)) {
            overridesBase = true;
        }

        if (!isAbstract && _g2728._g2782(line, _g358.Copyright_LorriVik_g376, 0, true) > -1) {
            if (overridesBase) {
                if (!state.OverrideAnnotation) {
                    line = line + " " + _g358._g392;
                }

                if (_g3830.Copyright_LorriVik_g3831._g2680 == 0) {
                    line = _g2728._g2750(line) + _g358._g414 + " " + line.TrimStart();
                }
            } else {
                line = _g2728.Copyright_LorriVik_g2776(line, " " + _g358.Copyright_LorriVik_g376, "", false, true);
            }
        } else if (overridesBase) {
            if (!state.OverrideAnnotation) {
                if (isAbstract) {
                    line = line.TrimEnd(';') + " " + _g358._g392 + ";";
                } else {
                    line = line + " " + _g358._g392;
                }
            }

            if (!isAbstract && _g3830.Copyright_LorriVik_g3831._g2680 == 0) {
                line = _g2728._g2750(line) + _g358._g414 + " " + line.TrimStart();
            }
        } else if (!_g3830.Copyright_LorriVik_g3831._g3855 && !isAbstract && _g2728._g2782(line, _g358._g394, 0, true) == -1 && !_g3830.Copyright_LorriVik_g3831._g3857 && _g3830.Copyright_LorriVik_g3831._g2680 == 0) {
            line = _g2728._g2750(line) + _g358._g414 + " " + line.TrimStart();
        }
    }

    /// <summary>
    /// Reports exits to cleanup helpers: "return" and the _g358._g407 token, bare or with a value,
    /// go with the block depth and the inverse of ExitCleanupDisabled; "return x + 1;" passes "x +
    /// 1". Lone _g358._g362 and _g358._g367 statements go to the block helper.
    /// </summary>
    private static void TrackExitStatement(string line, ConversionState state) {
        string statement = line.TrimStart().TrimEnd(';', ' ');

        if (statement == "return") {
            _g3944.Copyright_LorriVik_g3831._g829(state.Blocks.Count, state.Output, !state.ExitCleanupDisabled, "", false);
            return;
        }

        if (_g2728._g2758(statement, 0, "return", false, false, true)) {
            string returnValue = statement.Substring("return".Length).TrimStart();
            _g3944.Copyright_LorriVik_g3831._g829(state.Blocks.Count, state.Output, !state.ExitCleanupDisabled, returnValue, false);
            return;
        }

        if (statement == _g358._g407) {
            _g3944.Copyright_LorriVik_g3831._g829(state.Blocks.Count, state.Output, !state.ExitCleanupDisabled, "", false);
            return;
        }

        if (_g2728._g2758(statement, 0, _g358._g407, false, false, true)) {
            string thrownValue = statement.Substring(_g358._g407.Length).TrimStart();
            _g3944.Copyright_LorriVik_g3831._g829(state.Blocks.Count, state.Output, !state.ExitCleanupDisabled, thrownValue, false);
            return;
        }

        if (statement == _g358._g362 || statement == _g358._g367) {
            Copyright_LorriVik_g3641._g829(state);
        }
    }

    /// <summary>
    /// Replaces the text inside the first parentheses when _g3942 rewrites it as Boolean. For "if
    /// (x)", parensPos is 3 and parensEndPos 5, so one character at index 4 is replaced.
    /// </summary>
    private static void ConvertConditionToBool(ref string line) {
        int parensPos = line.IndexOf('(');
        int parensEndPos = Copyright_LorriVik_g181._g189(line, parensPos);

        if (parensEndPos > -1) {
            string condition = Copyright_LorriVik_g181._g187(line, parensPos, parensEndPos).Trim();

            if (_g3934._g3942(ref condition, _g217.Boolean)) {
                line = _g650._g652(line, parensPos + 1, parensEndPos - parensPos - 1, condition);
            }
        }
    }

    /// <summary>
    /// One indent unit inside an open namespace, otherwise nothing.
    /// </summary>
    private static string ExtraIndent(bool namespaceOpen) {
        if (namespaceOpen) {
            return _g3480._g3492;
        }

        return "";
    }

    /// <summary>
    /// Static, so it is shared by every call in the process; ConvertFragment pushes and pops it,
    /// and MainPass only reads its top in fragment mode.
    /// </summary>
    private static readonly Stack<LineConverter.ConversionState> stateStack = new Stack<LineConverter.ConversionState>();

    /// <summary>
    /// State carried from line to line during one MainPass and shared by the fragments it converts.
    /// </summary>
    internal sealed class ConversionState {
        /// <summary>
        /// Current target buffer; WriteMethodDefinition points it at the implementation text, and
        /// closing braces and fragments point it back.
        /// </summary>
        public StringBuilder Output;
        /// <summary>
        /// Reset to zero by each method head.
        /// </summary>
        public int MethodCounter;
        public bool IsStaticMethod;
        /// <summary>
        /// Set from a method head's return type, cleared by EndMethod; read by the return-statement
        /// rewrite.
        /// </summary>
        public _g3934 ReturnType;
        public bool OverrideAnnotation;
        /// <summary>
        /// Computed once per full file; in snippet mode it gates the enable_shared_from_this base.
        /// </summary>
        public bool SharedFromThisNeeded;
        /// <summary>
        /// Passed inverted to the exit cleanup helper.
        /// </summary>
        public bool ExitCleanupDisabled;
        public bool IsConstructor;
        public bool InsideEnum;
        public bool InsideMethod;
        /// <summary>
        /// Open blocks, innermost on top; brace handling and the control-flow heads push blocks,
        /// and block depths are read from its count.
        /// </summary>
        public Stack<_g3624> Blocks = new Stack<_g3624>();
        /// <summary>
        /// Applied to every line at the start of ConvertStatement, and the type replacements once
        /// more near the end.
        /// </summary>
        public Dictionary<string, string> TypeReplacements = new Dictionary<string, string>();
        public string AccessSpecifier = "";
        public List<string> DeclaredTypes = new List<string>();
        public Copyright_LorriVik_g3691 EnumConverter = new Copyright_LorriVik_g3691();
        public Copyright_LorriVik_g271 Includes = new Copyright_LorriVik_g271();
        /// <summary>
        /// Prefix of the current method head, used on lines going to the implementation text.
        /// </summary>
        public string MethodIndent = "";
        /// <summary>
        /// Last label seen; label lines are dropped after storing it.
        /// </summary>
        public string LastLabel = "";
        public Dictionary<string, string> MemberReplacements = new Dictionary<string, string>();
    }
}
