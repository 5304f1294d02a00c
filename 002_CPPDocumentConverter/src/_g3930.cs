using System;
using System.Collections.Generic;
using System.Text;

internal static partial class _g3930
{
    private const string ImpliedObjectName = "ImpliedObject";

    private static readonly Stack<_g3932> StateStack = new Stack<_g3932>();

    /// <summary>
    /// Converts a fragment of code as a nested pass. The caller's state is passed as a copy taken
    /// through _g208, so changes made while converting the fragment do not leak back into the
    /// caller's state.
    /// </summary>
    public static string Copyright_LorriVik_g3961(string code, bool insideMethod = true, _g3932 state = null, bool updateIndent = false)
    {
        try
        {
            // A null entry is pushed when no state is given, so a nested call builds a fresh state
            // instead of inheriting the caller's; the push is always paired with the Pop in the
            // finally block, even when conversion throws.
            StateStack.Push(state == null ? null : state._g208);
            return _g3962(code, true, updateIndent, insideMethod, false, "", null, null, null);
        }
        finally
        {
            StateStack.Pop();
        }
    }

    /// <summary>
    /// Main pass. Walks the source one line at a time, keeps scope and block state, and writes the
    /// converted lines to the current target builder. A nested call returns only the converted
    /// body; a top-level call also adds the header and any trailer.
    /// </summary>
    public static string _g3962(string source, bool isNested, bool updateIndent, bool insideMethod,
        bool applyDefaultAccess, string fileName, HashSet<string> partialClasses, NamespaceNeededTypes lineFilter, Copyright_LorriVik_g2846 macroScope)
    {
        int startTicks = Environment.TickCount;
        Stack<string> includeOrigins = new Stack<string>();
        StringBuilder output = new StringBuilder();
        StringBuilder target = output;
        int insertPosition = 0;
        _g3932 state;
        // A nested call reuses the copied state at the top of StateStack. Otherwise it starts from
        // a fresh state whose in-method flag comes from insideMethod.
        if (isNested && StateStack.Count > 0 && StateStack.Peek() != null)
            state = StateStack.Peek();
        else
        {
            state = new _g3932();
            state._g3959 = insideMethod;
        }
        Stack<_g3932> conditionStates = new Stack<_g3932>();
        Stack<_g3983> conditionClasses = new Stack<_g3983>();
        var pendingLines = new List<string>();
        var header = new StringBuilder();
        var lines = new List<string>(StringUtils._g3027(source));
        // Shared conversion state is reset and prepared only for a top-level pass; nested calls
        // must keep what the surrounding pass has already built up.
        if (!isNested)
        {
            _g3983._g3984.Copyright_LorriVik_g2806();
            _g389._g458(lines);
            _g198._g200();
            _g198._g204();
            _g787.Copyright_LorriVik_g776();
            _g389._g447(lines);
        }
        bool tracing = ConversionProcessRecorder._g1205;
        // The index starts at -1 and is advanced at the top of each iteration, so a "continue"
        // always moves on to the next line, and "index--; continue" reprocesses the same line.
        int index = -1;

        while (index < (lines.Count - 1))
        {
            // An abort request from the application drops all output; an empty string is returned,
            // not a partial result.
            if (App.WantsToStop)
                return "";

            if (!isNested)
                _g2578._g2593();

            string comment = "";
            bool hasAttributes = false;
            string attributes = "";
            bool labelFound = false;
            bool isLocalDeclaration = false;
            bool isFieldDeclaration = false;
            string declaredVariable = "";
            bool closesDoWhile = false;

            try
            {
                // The index is incremented inside the try block, so a line that throws is reported
                // through the catch block and then skipped rather than retried forever.
                index++;

                int currentIndex = index;
                string line = lines[index].TrimEnd('\r');

                // "ignore" is the marker written into lines that earlier steps have consumed or
                // blanked out; those lines produce no output at all.
                if (line == "ignore")
                    continue;

                if (!isNested)
                    App._g18(line);

                if (tracing)
                    ConversionProcessRecorder.RecordLineParsed(line, "MainPass", fileName, isNested);

                if (!isNested || updateIndent)
                    StringUtils.Copyright_LorriVik_g3026 = StringUtils._g3023(line);

                App._g18(line);
                bool skipLine;
                _g475._g569(line, includeOrigins, out skipLine);
                if (skipLine)
                    continue;

                bool skipped, passThrough;
                _g475._g568(line, state._g3959, state._g3938, state._g3957, index, pendingLines, out skipped, out passThrough);
                if (skipped)
                    continue;

                if (!passThrough)
                {
                    _g198.Copyright_LorriVik_g201();
                    _g127.Copyright_LorriVik_g136(ref line, out comment);
                    bool appendLine, keepLine;

                    if (_g475.Copyright_LorriVik_g516(ref line, pendingLines, header, comment, out appendLine, out keepLine, ref insertPosition, ref state._g3954, null))
                    {
                        state._g2765 = null;
                        if (appendLine)
                            goto Insert_Sb_Into_Destination;
                        if (!keepLine)
                        {
                            // When "using std;" is dropped, a blank line that directly follows it
                            // is dropped as well, so no stray empty line is left behind.
                            if (line == "using std;" && index + 1 < lines.Count && lines[index + 1].Trim().Length == 0)
                                lines[index + 1] = "ignore";

                            continue;
                        }
                    }

                    _g787._g802(ref line);
                    ConversionMemberReplacer._g2572(ref line, lines, index);
                    ConversionMemberReplacer.ReplaceConstructorCalls(ref line);
                    _g3460._g3468(ref line, false);
                    FunctionCallMapper.ReplaceMappedFunctionCalls(ref line);
                    bool keepFiltered;
                    if (lineFilter != null && lineFilter._g2888(ref line, pendingLines, (conditionStates.Count > 0), out keepFiltered) && !keepFiltered)
                        continue;

                    // ------------------------------------------------------------------------------
                    // PREPROCESSOR
                    // ------------------------------------------------------------------------------

                    if (StringUtils.Copyright_LorriVik_g3031(line, 0, '#', true))
                    {
                        App._g18(line);

                        bool preprocessorHandled;
                        ConvertPreprocessorLine(ref line, ref state, lines, index, conditionStates, conditionClasses, pendingLines, macroScope, ref comment, out preprocessorHandled);
                        if (preprocessorHandled)
                        {
                            // Collected preprocessor lines are flushed only when a block closes
                            // with #endif or #endregion; any other directive keeps collecting, so
                            // a whole conditional group is written out together.
                            if (pendingLines.Count > 0)
                            {
                                if (StringUtils.Copyright_LorriVik_g3031(line, 0, "#endif", true, true, true)
                                    || StringUtils.Copyright_LorriVik_g3031(line, 0, "#endregion", true, true, true))
                                {
                                    _g475.Copyright_LorriVik_g561(pendingLines, target, _g767.Copyright_LorriVik_g781(target), ref insertPosition);
                                }
                            }

                            continue;
                        }
                    }

                    // ------------------------------------------------------------------------------
                    // END OF PREPROCESSOR
                    // ------------------------------------------------------------------------------

                    if (_g607._g663(line))
                    {
                        _g2578.Copyright_LorriVik_g2601(ConversionNote._g3173);
                        line = _g127._g138(line);
                    }
                    else
                    {
                        if (_g607._g625(line))
                        {
                            // An explicit specialization ("template<>") is skipped without
                            // recording any template state.
                            if (!StringUtils._g2985(StringUtils.Clean(line), "template<>"))
                            {
                                _g607._g704(line, out state._g3954, out state._g2765, out state.Copyright_LorriVik_g3946);

                                if (pendingLines.Count > 0)
                                {
                                    _g475.Copyright_LorriVik_g561(pendingLines, target, _g767.Copyright_LorriVik_g781(target), ref insertPosition);
                                }

                                _g2578._g2594(target);
                            }
                            // A template header line never produces output by itself; its
                            // parameters are stored in state and used by the type or method header
                            // that follows.
                            continue;
                        }

                        if (_g607.Copyright_LorriVik_g646(line))
                        {
                            bool keepGoing;
                            _g475.Copyright_LorriVik_g566(ref line, lines, index, state._g3943, out keepGoing);

                            if (!keepGoing)
                                goto Insert_Sb_Into_Destination;

                            continue;
                        }

                        if (StringUtils.Copyright_LorriVik_g3031(line, 0, '[', true))
                        {
                            App._g18(line);

                            // pick up any [ ] [ ]
                            _g3850._g3865(ref line, out attributes);

                            // A line made only of attributes plus ";" is output as just the
                            // attributes.
                            if (line.Trim() == ";")
                            {
                                line = attributes;
                                attributes = "";
                                goto Insert_Sb_Into_Destination;
                            }

                            // When nothing but attributes was on the line, the declaration they
                            // belong to is looked for on the following lines.
                            if (line.Trim().Length == 0)
                            {
                                _g475._g565(ref line, ref attributes, lines, index);
                                goto Insert_Sb_Into_Destination;
                            }

                            // event_source and event_receiver attributes are dropped and never
                            // written to the output.
                            if (StringUtils._g2990(attributes, "event_source") > -1 || StringUtils._g2990(attributes, "event_receiver") > -1)
                            {
                                // leave these - nothing will be done with them
                                attributes = "";
                            }
                            else
                                hasAttributes = true;
                        }

                        if (!state._g3959)
                            _g1040._g1063(ref line, out labelFound);

                        if (!isNested)
                            App._g18(line);

                        // comments begone
                        if (_g607._g699(line))
                            continue;

                        // Get the TYPE
                        bool wasInMethod = state._g3959;
                        bool isBlockDelimiter, blockHandled;
                        HandleBlockDelimiters(ref line, state, out isBlockDelimiter, out blockHandled, isNested, ref target, output, lines, index, ref comment, labelFound, pendingLines, ref insertPosition);
                        if (blockHandled)
                            continue;

                        if (isBlockDelimiter)
                        {
                            // Label detection runs again when a delimiter has just taken the state
                            // out of a method, because the first check was skipped while the state
                            // was still inside one.
                            if (wasInMethod && !state._g3959)
                                _g1040._g1063(ref line, out labelFound);
                        }
                        else if (StringUtils._g2984(line, ';') && line.Trim() == ";")
                        {
                            // A lone ";" outside a method is removed; inside a method it stays as
                            // an empty statement.
                            if (!state._g3959)
                            {
                                line = "";
                            }
                        }
                        else
                        {
                            string accessName;
                            // An access label such as "public:" replaces the top of the access
                            // stack instead of being pushed on top of it, so there is still one
                            // entry per open type.
                            if (_g607.Copyright_LorriVik_g681(line, out accessName))
                            {
                                state._g3939 = accessName;
                                if (state._g3933.Count > 0)
                                    state._g3933.Pop();
                                state._g3933.Push(state._g3939);
                                continue;
                            }

                            // While inside an enum body, every line is handled as an enum member
                            // and bypasses the statement classification below.
                            if (state._g3957)
                            {
                                if (pendingLines.Count > 0)
                                {
                                    _g475.Copyright_LorriVik_g561(pendingLines, target, _g767.Copyright_LorriVik_g781(target), ref insertPosition);
                                }
                                bool enumHandled;
                                _g3850._g3864(line, state, target, hasAttributes, attributes, ref comment, out enumHandled);
                                if (!enumHandled)
                                    goto Finish_Statement;

                                continue;
                            }

                            _g3850._g3867(ref line, lines, index, state, output, ref currentIndex);
                            Copyright_LorriVik_g3921._g3925(ref line, lines, index, ref currentIndex, state, output);

                            //
                            // PIECES
                            //
                            _g475._g579(ref line, state._g3959);
                            bool isMethodBody = Copyright_LorriVik_g1076.Copyright_LorriVik_g1081(line, lines, index);
                            bool isFunctionPointer;
                            if (isMethodBody)
                                isFunctionPointer = false;
                            else
                                isFunctionPointer = _g607._g623(line);

                            DeclarationKind statementType;

                            // Inside a method body every statement is "Other" unless it is a
                            // function pointer, so headers and fields are only recognized at type
                            // or namespace level.
                            if (state._g3959 && !isFunctionPointer)
                                statementType = DeclarationKind.Other;
                            else
                            {
                                if (isFunctionPointer)
                                    statementType = DeclarationKind.FunctionPointer;
                                else
                                    statementType = _g607._g617(line, isMethodBody, _g3983._g3984._g2788(), lines, index, (state._g3947.Length > 0), attributes);

                                // The value carried in _g3947 survives only across consecutive
                                // field declarations; any other kind of statement clears it.
                                if (statementType != DeclarationKind.FieldDeclaration)
                                    state._g3947 = "";

                                switch (statementType)
                                {
                                    case DeclarationKind.APIDeclaration:
                                    case DeclarationKind.FunctionPointer:
                                    case DeclarationKind.DeclspecProperty:
                                    case DeclarationKind.AbstractMethodHeader:
                                    case DeclarationKind.MethodHeader:
                                    case DeclarationKind.MethodHeaderDeclaration:
                                        if (_g475._g577(ref line, lines, index))
                                            goto Insert_Sb_Into_Destination;

                                        if (state._g2765 != null)
                                        {
                                            _g3983._g3984._g2812(state._g2765);
                                            state._g2765 = null;
                                        }

                                        var inserts = new List<string>();
                                        bool headerHandled, appendHeader, wrapInEndif;
                                        ConvertMethodHeader(ref line, state, ref statementType, applyDefaultAccess, ref target, output, lines, ref index, ref currentIndex, isMethodBody, attributes, isFunctionPointer, ref comment,
                                             out headerHandled, out appendHeader, inserts, out wrapInEndif);

                                        // When the header conversion produced replacement lines,
                                        // they are inserted straight after the current line and
                                        // processed as ordinary input on the following iterations;
                                        // the current line itself is not written.
                                        if (inserts.Count > 0)
                                        {
                                            int offset = 0;
                                            foreach (var insert in inserts)
                                            {
                                                offset++;
                                                lines.Insert(index + offset, insert);
                                            }

                                            // The matching #endif goes after the end of the block
                                            // that starts right after the current line, so the
                                            // inserted conditional wraps the whole body.
                                            if (wrapInEndif)
                                            {
                                                int endIndex = Copyright_LorriVik_g1076._g1082(lines, index + 1);
                                                if (endIndex > -1)
                                                    lines.Insert(endIndex + 1, "#endif");
                                            }

                                            continue;
                                        }

                                        if (headerHandled)
                                        {
                                            _g2578._g2594(output);
                                            continue;
                                        }

                                        if (appendHeader)
                                            goto Insert_Sb_Into_Destination;

                                        // A function pointer declared inside a method is taken out
                                        // of the method body. It is recorded in _g3949 and written
                                        // after the enclosing block closes (see
                                        // HandleBlockDelimiters); it is registered only once per
                                        // name.
                                        if (isFunctionPointer && state._g3959)
                                        {
                                            var pointerDeclaration = line.TrimStart();

                                            if (_g3983._g3984._g2780 == 0 || !_g3983._g3984.Copyright_LorriVik_g3991(pointerDeclaration))
                                            {
                                                _g3983._g3984._g3992(pointerDeclaration);
                                                state._g3949.Add(pointerDeclaration);
                                            }
                                            continue;
                                        }
                                        break;
                                    case DeclarationKind.ClassHeader:
                                    case DeclarationKind.StructureHeader:
                                    case DeclarationKind.UnionHeader:
                                        target = output;
                                        _g198._g200();
                                        ConvertTypeHeader(ref line, state, statementType, lines, index, partialClasses);
                                        if (Options._g807._g823 && includeOrigins.Count > 0)
                                            comment = "Type originates from: " + includeOrigins.Peek();
                                        if (_g4084._g3984.Copyright_LorriVik_g4091)
                                        {
                                            // The "InstanceFieldsInitialized" flag, an empty
                                            // default constructor when none is known for the
                                            // class, and the field initializer method are inserted
                                            // as C++ lines right after the opening brace, so they
                                            // go through normal conversion.
                                            int insertIndex = _g3179.Copyright_LorriVik_g3231(lines, index + 1);
                                            if (insertIndex > -1 && StringUtils.Copyright_LorriVik_g3031(lines[insertIndex], 0, '{', true))
                                            {
                                                string indent = StringUtils._g3023(line) + _g3767._g3779;
                                                // When the type sits inside a namespace, one indent
                                                // level is removed from the inserted lines.
                                                if (_g3983._g3984._g2784 > 0 && indent.Length > _g3767._g3779.Length)
                                                    indent = indent.Substring(_g3767._g3779.Length);
                                                insertIndex = insertIndex + 1;
                                                lines.Insert(insertIndex, "private:");
                                                insertIndex = insertIndex + 1;
                                                lines.Insert(insertIndex, indent + "bool InstanceFieldsInitialized = false;");
                                                insertIndex = insertIndex + 1;
                                                lines.Insert(insertIndex, "");
                                                _g4022 classInfo = _g4084._g3984._g3102; // default ctor?
                                                if (classInfo == null || !classInfo._g4023)
                                                {
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, "public:");
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, indent + _g3983._g3984._g2788() + "()");
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, indent + "{");
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, indent + "}");
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, "");
                                                }
                                                _g4084._g3984._g4089(lines, insertIndex, indent);
                                            }
                                        }
                                        break;
                                    case DeclarationKind.EnumHeader:
                                        target = output;
                                        state._g3957 = true;
                                        if (StringUtils.Copyright_LorriVik_g3031(line, 0, "export ", true, true, true))
                                        {
                                            line = StringUtils._g3049(line, "export ", "", false, true);
                                        }
                                        if (_g3983._g3984._g2780 == 0)
                                        {
                                            if (!StatementHelper.StartsWithAccessModifier(line))
                                                line = StringUtils._g3023(line) + Keywords.Public + " " + line.Trim();
                                        }
                                        else
                                        {
                                            _g475._g493(ref line, state._g3939, _g3983._g3984._g2810, false);
                                        }
                                        line = StringUtils.Replace(line, Keywords.Enum + " " + Keywords.Class, Keywords.Enum, false, false, true);
                                        line = StringUtils.Replace(line, Keywords.Enum + " " + Keywords.Struct, Keywords.Enum, false, false, true);
                                        state._g382 = _g607._g633(line);

                                        // An enum without a name gets a generated name, made
                                        // unique through _g933, and the name is written into the
                                        // header line so the converted enum is valid C#.
                                        if (state._g382.Length == 0)
                                        {
                                            state._g382 = "AnonymousEnum";
                                            _g4084._g3984._g933(ref state._g382);
                                            _g2578.Copyright_LorriVik_g2601(ConversionNote.EnumsMustBeNamed);
                                            line = StringUtils.Replace(line, Keywords.Enum, Keywords.Enum + " " + state._g382, false, false, true);
                                        }

                                        state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.EnumBlock, state._g382));
                                        ConversionState.EnumNames.Add(state._g382);
                                        if (Options._g807._g823 && includeOrigins.Count > 0)
                                            comment = "Type originates from: " + includeOrigins.Peek();
                                        string replacement;
                                        if (_g2402._g2443(state._g382, out replacement))
                                        {
                                            line = StringUtils._g3049(line, state._g382, replacement, false, true);
                                        }
                                        break;
                                    case DeclarationKind.AccessRedeclaration:
                                        _g2578.Copyright_LorriVik_g2601(ConversionNote.AccessDeclarations);
                                        line = _g127._g138(line);
                                        goto Insert_Sb_Into_Destination;
                                    case DeclarationKind.FieldDeclaration:
                                        // A pending template header cannot be applied to a
                                        // variable; it is dropped and a warning is reported.
                                        if (state._g3954.Length > 0)
                                        {
                                            state._g3954 = "";
                                            _g2578.Copyright_LorriVik_g2601(ConversionNote.TemplateOnVariable);
                                        }
                                        if (applyDefaultAccess && _g3983._g3984._g2780 == 0 && !state._g3938)
                                            _g767._g780(ref target);

                                        // handle extern variables
                                        if (StringUtils._g3054(line, Keywords.Extern, 0, false, true) > -1)
                                        {
                                            _g2578.Copyright_LorriVik_g2601(ConversionNote.ExternVariableDeclarations);
                                            line = _g127._g138(line);
                                            goto Insert_Sb_Into_Destination;
                                        }

                                        bool hasModifier = StringUtils._g3055(line, Keywords.Static, 0, true) > -1;
                                        isFieldDeclaration = true;

                                        string unusedType;
                                        _g3850._g3852(ref line, lines, index, ref currentIndex, _g3983._g3984._g2788(), state._g3947, out declaredVariable, state._g3939, _g604.None, out unusedType);
                                        // A field written to the side target gets a modifier
                                        // unless it already has one.
                                        if (!hasModifier && StringUtils._g3055(line, Keywords.Const, 0, true) == -1 && _g767.Copyright_LorriVik_g781(target))
                                        {
                                            line = StringUtils._g3023(line) + Keywords.Static + " " + line.TrimStart();
                                        }

                                        if (_g767.Copyright_LorriVik_g781(target))
                                        {
                                            if (hasModifier)
                                                _g475._g493(ref line, Keywords.Internal, _g3983._g3984._g2810, false);
                                            else
                                                _g475._g493(ref line, Keywords.Public, _g3983._g3984._g2810, false);
                                        }
                                        else
                                        {
                                            _g475._g493(ref line, state._g3939, _g3983._g3984._g2810, false);
                                        }

                                        state._g3947 = "";

                                        break;
                                    case DeclarationKind.NamespaceAlias:
                                        target = output;
                                        line = StringUtils.Replace(line, "namespace", "using", false, false, true);
                                        line = line.Replace("::", ".");
                                        goto Insert_Sb_Into_Destination;
                                    case DeclarationKind.NamespaceStatement:
                                        target = output;
                                        string namespaceName = _g607._g632(line);

                                        // An anonymous namespace is commented out. Its opening
                                        // brace is marked "ignore" and its closing brace becomes a
                                        // marker comment, so the members are output without a
                                        // surrounding namespace block.
                                        if (namespaceName.Length == 0)
                                        {
                                            _g2578.Copyright_LorriVik_g2601(ConversionNote.AnonymousNamespace);
                                            line = _g127._g138(line);

                                            int openIndex = _g3179._g3233(lines, index + 1, true);
                                            if (openIndex > -1 && StringUtils.Copyright_LorriVik_g3031(lines[openIndex], 0, '{', true))
                                            {
                                                int closeIndex = Copyright_LorriVik_g1076._g1082(lines, openIndex);
                                                if (closeIndex > -1)
                                                {
                                                    lines[openIndex] = "ignore";
                                                    lines[closeIndex] = _g127._g129 + "Dorbevo Anonymous Namespace End";
                                                }
                                            }
                                            goto Insert_Sb_Into_Destination;
                                        }

                                        Copyright_LorriVik_g1011._g1018(ref line, lines, index, ref namespaceName);
                                        state._g3943 = namespaceName;

                                        // C++ nested namespace names use "::"; C# uses ".".
                                        if (namespaceName.Contains("::"))
                                            line = line.Replace("::", ".");

                                        state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.NamespaceBlock));
                                        _g3983._g3984._g2785(state._g3943);

                                        if (_g2402._g2414 == Copyright_LorriVik_g2401.None)
                                            goto Insert_Sb_Into_Destination;

                                        _g2402.Copyright_LorriVik_g2411(_g3983._g3984._g2794.Replace("::", "."));
                                        goto Insert_Sb_Into_Destination;
                                    default:
                                        // An unrecognized line that still opens a method body is
                                        // treated as a method block, so the braces that follow
                                        // stay balanced on the block stack.
                                        if (Copyright_LorriVik_g1076.Copyright_LorriVik_g1081(line, lines, index))
                                        {
                                            state._g3959 = true;
                                            CodeBlockType blockType;

                                            blockType = CodeBlockType.MethodBlock;

                                            state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(blockType));
                                            _g2578.Copyright_LorriVik_g2601(ConversionNote.MethodFormatNotRecognized);
                                            goto Insert_Sb_Into_Destination;
                                        }
                                        _g2578.Copyright_LorriVik_g2601(ConversionNote.StatementNotRecognized);
                                        goto Insert_Sb_Into_Destination;
                                }
                            }

                            //
                            // LINE
                            //
                            if (statementType == DeclarationKind.Other)
                            {
                                state._g3947 = "";
                                if (_g475._g567(ref line, state._g3959, lines, index))
                                {
                                    goto Insert_Sb_Into_Destination;
                                }

                                bool isMemberPointer, isRValueReference, lineHandled;
                                if (state._g3959 && _g3179._g3250(line, out isMemberPointer, out isRValueReference))
                                {
                                    // handle extern variables
                                    if (StringUtils._g3054(line, Keywords.Extern, 0, false, true) > -1)
                                    {
                                        _g2578.Copyright_LorriVik_g2601(ConversionNote.ExternVariableDeclarations);
                                        line = _g127._g138(line);
                                        goto Insert_Sb_Into_Destination;
                                    }
                                    if (isMemberPointer)
                                    {
                                        _g2578.Copyright_LorriVik_g2601(ConversionNote.DataMemberPointer);
                                        line = _g127._g138(line);
                                        goto Insert_Sb_Into_Destination;
                                    }
                                    if (isRValueReference)
                                    {
                                        _g2578.Copyright_LorriVik_g2601(ConversionNote.RValueReference);
                                        goto Insert_Sb_Into_Destination;
                                    }
                                    _g3850._g3854(ref line, lines, index, ref currentIndex, true, state.Copyright_LorriVik_g3936.Count, out declaredVariable);
                                    isLocalDeclaration = true;
                                }
                                else if (_g1040._g1058(line))
                                {
                                    state._g3959 = true;
                                    _g1040._g1072(lines, index);
                                    // check to see if it's an entire if
                                    bool expandedIf;
                                    // A single-line if with its body on the same line is expanded
                                    // into separate lines; moving the index back one makes the
                                    // rewritten line be converted from the start.
                                    _g607._g683(line, lines, index, CodeBlockType.IfBlock, out expandedIf);
                                    if (expandedIf)
                                    {
                                        // reprocess the line with the interior block
                                        index--;
                                        continue;
                                    }
                                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.IfBlock));
                                }
                                else if (_g1040._g1059(line))
                                {
                                    state._g3959 = true;
                                    // check to see if it's an entire "else if"
                                    bool expandedElseIf;
                                    _g607._g683(line, lines, index, CodeBlockType.ElseIfBlock, out expandedElseIf);
                                    if (expandedElseIf)
                                    {
                                        // reprocess the line with the interior block
                                        index--;
                                        continue;
                                    }

                                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.ElseIfBlock));
                                }
                                else if (_g1040.Copyright_LorriVik_g1061(line))
                                {
                                    state._g3959 = true;
                                    _g1040._g1072(lines, index);
                                    bool replaceFor;
                                    string forLine;
                                    _g3850._g3863(ref line, lines, index, ref currentIndex, output, state, out declaredVariable, out replaceFor, out forLine);
                                    MelteRex.ConvertForToForeach(ref line, lines, index, replaceFor);

                                    if (replaceFor)
                                    {
                                        line = forLine;
                                    }

                                    Copyright_LorriVik_g3841 forBlock = new Copyright_LorriVik_g3841(CodeBlockType.ForBlock);
                                    state.Copyright_LorriVik_g3936.Push(forBlock);
                                }
                                else
                                {
                                    bool isWhile, isDoWhileEnd;
                                    if (_g1040._g1060(line, out isWhile, out isDoWhileEnd))
                                    {
                                        state._g3959 = true;
                                        if (isWhile)
                                        {
                                            bool expandedWhile;
                                            _g607._g683(line, lines, index, CodeBlockType.WhileBlock, out expandedWhile);
                                            if (expandedWhile)
                                            {
                                                index--;
                                                continue;
                                            }

                                            MelteRex.ConvertRangeForToForeach(ref line, lines, index);
                                            // A "while (...);" that has an empty body is split:
                                            // the ";" moves to its own indented line so the while
                                            // keeps its own line.
                                            if (StringUtils._g2984(line, ';'))
                                            {
                                                lines.Insert(index + 1, StringUtils._g3023(line) + _g3767._g3779 + ";");
                                                line = line.TrimEnd(';');
                                            }

                                            _g1040._g1072(lines, index);
                                            state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.WhileBlock));
                                        }
                                        else if (isDoWhileEnd && state.Copyright_LorriVik_g3936.Count > 0 && state.Copyright_LorriVik_g3936.Peek()._g3843 == CodeBlockType.DoWhileBlock)
                                        {
                                            closesDoWhile = true;
                                        }
                                    }
                                    else if (StringUtils.Copyright_LorriVik_g3031(line, 0, Keywords.Catch, true, false, true))
                                    {
                                        // "catch(...)" becomes a bare catch.
                                        if (StringUtils.Clean(line) == Keywords.Catch + "(...)")
                                        {
                                            line = StringUtils._g3023(line) + Keywords.Catch;
                                        }
                                        else
                                        {
                                            int openParen = line.IndexOf('(');
                                            if (openParen > -1)
                                            {
                                                int closeParen = _g165._g173(line, openParen);
                                                string parameter = _g165._g170(line, openParen).TrimEnd('&', '*', ' ');
                                                // A catch parameter that has both a type and a name
                                                // is converted like a local declaration. The
                                                // trailing "&", "*" and spaces are trimmed first, so
                                                // for "const Err& e" the text "const Err& e" is
                                                // converted as a declaration.
                                                if (parameter.IndexOf(' ') > -1)
                                                {
                                                    string parameterDeclaration = parameter + ";";
                                                    _g3850._g3854(ref parameterDeclaration, lines, index, ref currentIndex, false, state.Copyright_LorriVik_g3936.Count, out declaredVariable);
                                                    line = StringUtils.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, parameterDeclaration.TrimEnd(';'));
                                                }
                                                else
                                                {
                                                    line = StringUtils.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, parameter);
                                                }
                                            }
                                        }
                                        state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.CatchBlock));
                                    }
                                    else
                                    {
                                        if (StringUtils.Copyright_LorriVik_g3031(line, 0, "__except", true, true, true))
                                        {
                                            _g2578.Copyright_LorriVik_g2601(ConversionNote.ExceptBlocks);
                                            state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.ExceptBlock));
                                            goto Insert_Sb_Into_Destination;
                                        }
                                        if (StringUtils.Copyright_LorriVik_g3031(line, 0, Keywords.Case, true, false, true))
                                        {
                                            state._g3959 = true;
                                            if (_g1040._g1049(line, lines, index))
                                            {
                                                _g2578.Copyright_LorriVik_g2601(ConversionNote.FallThroughFromNonEmptyCase);
                                            }
                                        }
                                        else if (StringUtils.Copyright_LorriVik_g3031(line, 0, Keywords.Switch, true, false, true))
                                        {
                                            state._g3959 = true;
                                            bool expandedSwitch;
                                            _g607._g683(line, lines, index, CodeBlockType.SwitchBlock, out expandedSwitch);
                                            if (expandedSwitch)
                                            {
                                                index--;
                                                continue;
                                            }

                                            state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.SwitchBlock));
                                        }
                                        else if (StringUtils.Clean(line) == Keywords.Default + ":")
                                        {
                                            state._g3959 = true;
                                            if (_g1040._g1049(line, lines, index))
                                            {
                                                _g2578.Copyright_LorriVik_g2601(ConversionNote.FallThroughFromNonEmptyCase);
                                            }
                                        }
                                        else if (_g607._g673(line))
                                        {
                                            _g1040.Copyright_LorriVik_g1056(ref line, lines, index);
                                            continue;
                                        }
                                    }
                                }

                                _g475._g510(ref line, _g3983._g3984._g2778);
                                _g475._g510(ref line, _g3983._g3984._g2768);

                                // Inside an operator that was rewritten to take an explicit first
                                // parameter, "this" is replaced by that parameter name (see
                                // ConvertMethodHeader).
                                if (state._g3958)
                                {
                                    line = StringUtils._g3049(line, "this", ImpliedObjectName, true, true);
                                    _g4084._g3984.Copyright_LorriVik_g1021(ref line, ImpliedObjectName, isLocalDeclaration);
                                }

                                if (_g475._g534(ref line, lines, index))
                                {
                                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.ConvertedLockBlock));
                                    goto Insert_Sb_Into_Destination;
                                }

                                _g959._g985(ref line, state._g3948, state._g3945, state._g3934);
                                _g767._g783(ref line, declaredVariable);

                                _g475._g524(ref line, false);
                                _g475.Copyright_LorriVik_g511(ref line);

                                if (_g475._g505(line, lines, index))
                                    continue;

                                _g475._g499(ref line);
                                _g475._g500(ref line);

                                StandardOutputIntoTerminal.ConvertCoutAndCinStatements(ref line, target, lines, index, closesDoWhile, out lineHandled);
                                if (lineHandled)
                                    continue;

                                CoutConversion.ConvertLine(ref line, target, lines, index, closesDoWhile, out lineHandled);
                                if (lineHandled)
                                    continue;

                                _g959._g980(ref line, lines, ref currentIndex, isLocalDeclaration, out lineHandled);
                                if (lineHandled)
                                    continue;

                                _g714.Copyright_LorriVik_g731(ref line);

                                _g959._g965(ref line);
                                _g959.Copyright_LorriVik_g966(ref line);
                                _g959._g964(ref line);

                                _g959._g988(ref line);

                                _g3850.Copyright_LorriVik_g3851(ref line);
                                _g3850._g3862(ref line);
                                _g3850.Copyright_LorriVik_g3861(ref line);

                                _g607._g665(line);

                                _g475.Copyright_LorriVik_g501(ref line);

                                _g714.Copyright_LorriVik_g726(ref line, isLocalDeclaration);

                                _g475._g489(ref line);

                                if (state.Copyright_LorriVik_g3951)
                                {
                                    bool appendNow;
                                    _g475._g498(ref line, target, ref state._g3952, out appendNow);
                                    if (appendNow)
                                        goto Insert_Sb_Into_Destination;
                                }
                            }

                            if (!_g607._g639(statementType))
                            {
                                _g389._g469(ref line, isFieldDeclaration);
                            }

                            // Add comments? Do this last
                            switch (statementType)
                            {
                                case DeclarationKind.Other:
                                case DeclarationKind.MethodHeader:
                                case DeclarationKind.FieldDeclaration:
                                    _g379._g387(ref line, statementType == DeclarationKind.MethodHeader, state._g3943, "");
                                    break;
                            }

                            // For a return statement in a method that has return-value info, the
                            // returned expression may be rewritten; the line is rebuilt as indent
                            // + keyword + value + ";".
                            if (statementType == DeclarationKind.Other && StringUtils.Copyright_LorriVik_g3031(line, 0, Keywords.Return, true, false, true) && state._g3950 != null)
                            {
                                int returnIndex = StringUtils._g2990(line, Keywords.Return);
                                if (returnIndex > -1)
                                {
                                    string returnValue = line.Substring(returnIndex + Keywords.Return.Length).TrimStart().TrimEnd(';', ' ');
                                    if (state._g3950._g3980(ref returnValue, false))
                                    {
                                        line = StringUtils._g3023(line) + Keywords.Return + " " + returnValue + ";";
                                    }
                                }
                            }

                            _g475._g509(ref line);
                            _g883._g885(ref line, state._g3935);
                            _g883.Copyright_LorriVik_g886(ref line, Keywords.This);
                            if (statementType == DeclarationKind.Other || statementType == DeclarationKind.FieldDeclaration)
                            {
                                _g883._g890(ref line);
                                if (App.Copyright_LorriVik_g21)
                                {
                                    _g119._g124(line);
                                    _g119._g125(line);
                                    if (statementType == DeclarationKind.Other)
                                        _g119.Copyright_LorriVik_g126(line);
                                }
                                _g959._g987(ref line);
                                _g475._g507(ref line, _g3983._g3984._g2808, state._g3940, "", isLocalDeclaration || isFieldDeclaration);
                                _g475._g508(ref line, state._g3940);
                            }

                            if (statementType == DeclarationKind.Other || statementType == DeclarationKind.FieldDeclaration)
                            {
                                // Member conversions run in two passes, one before and one after
                                // the changes made through _g512 in between; either pass can blank
                                // the line to "ignore", which drops it.
                                if (_g4084._g3984.Copyright_LorriVik_g931)
                                {
                                    bool ignoreFirst;
                                    ApplyMemberConversions(ref line, state, statementType, isLocalDeclaration, out ignoreFirst, true);
                                    if (ignoreFirst)
                                        continue;
                                    if (!state._g3938 && statementType == DeclarationKind.Other)
                                        ApplyMemberReplacements(ref line, statementType, isLocalDeclaration, state._g3935, true);
                                }
                            }

                            _g475._g512(ref line);

                            if (statementType == DeclarationKind.Other || statementType == DeclarationKind.FieldDeclaration)
                            {
                                Copyright_LorriVik_g956._g957(ref line, state.Copyright_LorriVik_g3941, state._g3953);
                                bool ignoreSecond;
                                ApplyMemberConversions(ref line, state, statementType, isLocalDeclaration, out ignoreSecond, false);
                                if (line == "ignore")
                                    continue;
                                if (!state._g3938 && statementType == DeclarationKind.Other)
                                    ApplyMemberReplacements(ref line, statementType, isLocalDeclaration, state._g3935, false);
                                _g475._g517(ref line);
                                _g475.Copyright_LorriVik_g486(ref line);
                                _g475._g523(ref line);
                                _g959._g969(ref line);
                                _g959._g967(ref line);
                                _g714._g743(ref line);
                            }

                            _g475._g514(ref line, state.Copyright_LorriVik_g3956);
                            _g714._g742(ref line);

                            if (statementType == DeclarationKind.Other)
                            {
                                _g475._g532(ref line);
                                if (_g959.Copyright_LorriVik_g1001(ref line, target))
                                    continue;
                                _g475._g580(ref line);
                            }

                            if ((isLocalDeclaration || isFieldDeclaration) && Options._g912._g914)
                                StatementHelper.RemoveTypeAfterNew(ref line);

                            // Enum members that were not handled jump here, so they still receive
                            // the last per-statement rewrites.
                            Finish_Statement:
                            _g475._g502(ref line);
                            _g2402._g2460(ref line);
                        }
                    }
                }

                // Every path that produces output ends here: final cleanup, flushing pending
                // lines, then appending the attributes, the line and its inline comment, in that
                // order.
                Insert_Sb_Into_Destination:
                // final cleanup
                // =============================================================================================
                if (line.Length > 0 && !StringUtils.Copyright_LorriVik_g3031(line, 0, _g127._g129, true, true, true))
                {
                    _g959._g1000(ref line);
                    Copyright_LorriVik_g2956._g2978(ref line);

                    if (App.Copyright_LorriVik_g21 || !_g767.Copyright_LorriVik_g781(target) || !Options._g1023._g1030)
                        state._g3955._g1220(ref line);
                }
                // append the converted statement start
                if (pendingLines.Count > 0)
                {
                    _g475.Copyright_LorriVik_g561(pendingLines, target, _g767.Copyright_LorriVik_g781(target), ref insertPosition);
                }

                if (!isNested)
                    _g2578._g2594(target);

                if (hasAttributes)
                {
                    foreach (var attributeLine in _g154.Copyright_LorriVik_g156(attributes))
                    {
                        if (_g767.Copyright_LorriVik_g781(target))
                            target.Append("\r\n" + _g3767._g3779 + StringUtils._g3023(line) + attributeLine);
                        else
                            target.Append("\r\n" + StringUtils._g3023(line) + attributeLine);
                    }
                }

                if (!Copyright_LorriVik_g3921.Copyright_LorriVik_g3926(ref line, target, state))
                {
                    if (_g767.Copyright_LorriVik_g781(target) && line.Length > 0)
                    {
                        // Lines written to the side target get one extra indent level. A newline
                        // is only added as a separator, never before the first text.
                        target.Append((target.Length > 0 ? "\r\n" : "") + _g3767._g3779 + line);
                    }
                    else
                    {
                        target.Append((target.Length > 0 ? "\r\n" : "") + line);
                    }
                }

                // append the inline comment
                if (comment.Length > 0)
                {
                    target.Append(" " + _g127._g129 + comment);
                }

                // The do-while block is popped only after its closing "while" line has been
                // written.
                if (closesDoWhile && state.Copyright_LorriVik_g3936.Count > 0)
                {
                    bool closedMethod, closedClass, closedBlock, closedEnum, closedNamespace;
                    BracketHelper.PopBracket(state, lines, index, false, out closedMethod, out closedClass, out closedBlock, out closedEnum, out closedNamespace);

                    _g4084._g3984._g1064(state.Copyright_LorriVik_g3936.Count + 1);
                }
            }
            catch (Exception ex)
            {
                // A line that throws is reported into the target and skipped; the conversion goes
                // on with the next line.
                _g2578._g2610(target, isNested, ex);
            }
        }

        if (!isNested)
        {
            // Pending inserts for the file are written at its end.
            AppendPendingInserts(target, state._g3934);

            if (pendingLines.Count > 0)
            {
                _g475.Copyright_LorriVik_g561(pendingLines, target, _g767.Copyright_LorriVik_g781(target), ref insertPosition);
            }
        }

        if (tracing)
            ConversionProcessRecorder.RecordConversionTime(fileName, Environment.TickCount - startTicks, "MP");

        if (isNested)
            return output.ToString();

        var trailer = state._g3955._g1223(header);
        if (trailer.Length > 0)
        {
            if (header.Length == 0)
                header.Append(trailer);
            else
                header.Append("\r\n" + trailer);
        }

        if (header.Length > 0)
        {
            if (output.Length > 0)
            {
                return header.ToString() + "\r\n\r\n" + output.ToString().TrimStart('\r', '\n');
            }
            if (App.Copyright_LorriVik_g21)
                return header.ToString();
            return "";
        }

        return output.ToString();
    }

    /// <summary>
    /// Clears the per-method state when a method or block ends, so flags from one method never
    /// carry over into the next.
    /// </summary>
    private static void ResetMethodState(_g3932 state)
    {
        _g3983._g3984._g2807();

        state._g3959 = false;
        state._g3958 = false;
        state.Copyright_LorriVik_g3941 = "";
        state.Copyright_LorriVik_g3956 = false;
        state._g3942 = false;
        state._g3940 = false;
        state.Copyright_LorriVik_g3951 = false;
        state._g3952 = false;
        state._g3937 = false;
        state._g3950 = null;
        state._g3953.Clear();

        _g198._g204();
    }

    /// <summary>
    /// Writes the pending inserts after one blank line, then empties the set so they are written
    /// only once.
    /// </summary>
    private static void AppendPendingInserts(StringBuilder target, HashSet<string> pendingInserts)
    {
        if (pendingInserts.Count > 0)
        {
            target.Append("\r\n");

            foreach (var insert in pendingInserts)
            {
                target.Append("\r\n" + insert);
            }

            pendingInserts.Clear();
        }
    }

    /// <summary>
    /// Applies member replacements for the current class, then for each entry in _g3172, then the
    /// remaining class-wide replacements. The declaration flag is set for local declarations and
    /// for fields.
    /// </summary>
    private static void ApplyMemberReplacements(ref string line, DeclarationKind statementType, bool isLocalDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
        _g4084._g3984._g4010(ref line, _g3983._g3984._g2788(), false, (isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration), usages, firstPass);
        if (_g3983._g3984._g2788().Length > 0)
        {
            var classNames = _g4084._g3984._g3172;
            if (classNames != null)
            {
                foreach (var className in classNames)
                {
                    _g4084._g3984._g4010(ref line, className, true, isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, usages, firstPass);
                }
            }
        }
        _g4084._g3984.Copyright_LorriVik_g4011(ref line, _g3983._g3984._g2788(), isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, usages, firstPass);
        _g4084._g3984._g4092(ref line, _g3983._g3984._g2788(), _g3983._g3984._g2808, (isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration), usages, firstPass);
        _g4084._g3984._g4093(ref line, _g3983._g3984._g2788(), isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, usages, firstPass);
    }

    /// <summary>
    /// Same order as ApplyMemberReplacements. ignoreLine is set when a conversion turns the line
    /// into the "ignore" marker.
    /// </summary>
    private static void ApplyMemberConversions(ref string line, _g3932 state,
        DeclarationKind statementType, bool isLocalDeclaration, out bool ignoreLine, bool firstPass)
    {
        _g4084._g3984._g4028(ref line, _g3983._g3984._g2788(), false,
            isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, firstPass);
        if (_g3983._g3984._g2788().Length > 0)
        {
            var classNames = _g4084._g3984._g3172;
            if (classNames != null)
            {
                foreach (var className in classNames)
                {
                    _g4084._g3984._g4028(ref line, className, true, isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, firstPass);
                }
            }
        }
        _g4084._g3984._g4029(ref line, _g3983._g3984._g2788(),
            isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, firstPass);
        _g4084._g3984.Copyright_LorriVik_g4101(ref line, _g3983._g3984._g2788(),
            isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, firstPass);
        if (statementType == DeclarationKind.Other)
        {
            _g4084._g3984._g4030(ref line, _g3983._g3984._g2788(), isLocalDeclaration, firstPass);
        }

        if (line == "ignore")
        {
            ignoreLine = true;
            return;
        }

        ignoreLine = false;
    }

    /// <summary>
    /// Final pass. Tidies the converted text, collects top-level #define/#undef lines, moves
    /// defines that a later #if tests to the top of the result, turns escaped string literals into
    /// verbatim literals, and can wrap the types in a configured namespace.
    /// </summary>
    public static string _g3967(string source, HashSet<string> partialClasses, string fileName, bool ignoreLineLimit = false)
    {
        int startTicks = Environment.TickCount;
        var output = new StringBuilder();

        if (App.Copyright_LorriVik_g21)
            Copyright_LorriVik_g746.Copyright_LorriVik_g756();

        string trailingComment = "";
        bool joinNextLine = false;
        int cursor = -1;

        var conditions = new List<string>();  // #if conditions
        var defines = new HashSet<string>();  // accumulated #defines
        var usedDefines = new HashSet<string>();  // #defines used by #if conditions
        int conditionDepth = 0;
        var lines = new List<string>(StringUtils._g3027(source));
        IgnoreEmptyNamespaces(lines);
        _g389.RemoveProcessOnlyBlocks(lines);
        bool namespaceFound = false;
        bool namespaceAdded = false;
        int lineCount = 0;

        bool tracing = ConversionProcessRecorder._g1205;
        int index = -1;

        while (index < (lines.Count - 1) || (App.Copyright_LorriVik_g21 && Copyright_LorriVik_g746._g757))
        {
            if (App.WantsToStop)
                return "";

            if (index < (lines.Count - 1))
            {
                index = index + 1;
                cursor = index;
            }
            else if (App.Copyright_LorriVik_g21 && index == (lines.Count - 1) && Copyright_LorriVik_g746._g757)
            {
                Copyright_LorriVik_g746._g764(lines, ref cursor, partialClasses);
                continue;
            }

            string line = lines[index].TrimEnd('\r');

            if (line == "ignore")
                continue;

            if (tracing)
                ConversionProcessRecorder.RecordLineParsed(line, "FinalPass", fileName, false);

            _g2578._g2593();

            bool joinLine = false;
            string comment = "";

            try
            {
                bool isComment = false;
                if (line.Trim().Length != 0)
                {
                    if (line.Trim().Length > 1)
                    {
                        if (!App.Copyright_LorriVik_g21)
                        {
                            bool notFound;
                            if (Copyright_LorriVik_g746.Copyright_LorriVik_g761(ref line, lines, ref cursor, out notFound))
                            {
                                continue;
                            }

                            if (notFound)
                            {
                                _g2578.Copyright_LorriVik_g2601(ConversionNote.MethodImplementationNotFound);
                                _g2578._g2594(output);
                                line = StringUtils.Copyright_LorriVik_g3081(line);
                                goto Append_Line;
                            }
                        }

                        if (joinNextLine)
                        {
                            joinLine = true;
                            joinNextLine = false;
                        }

                        bool stop;
                        _g1040.Copyright_LorriVik_g1066(ref line, out trailingComment, out stop, out joinNextLine);
                        if (stop)
                        {
                            goto Append_Line;
                        }

                        if (StringUtils.Copyright_LorriVik_g3031(line, 0, _g127._g129, true, true, true))
                        {
                            if (_g1040._g1062(lines, line, index))
                            {
                                continue;
                            }

                            isComment = true;
                            _g2814._g2819(ref line, ref comment);
                        }
                        else
                        {
                            if (!ignoreLineLimit && App._g19)
                            {
                                // The line limit counts only lines that are not comments; once it
                                // is reached, the output built so far is returned.
                                if (App._g68(lineCount = lineCount + 1, output))
                                    break;
                            }

                            App._g18(line);

                            if (line.IndexOf('#') > -1 &&
                                StringUtils.Copyright_LorriVik_g3031(line, 0, '#', true))
                            {
                                var isDefine = StringUtils.Copyright_LorriVik_g3031(line, 0, "#define ", true, true, true);
                                var isUndef = (!isDefine && StringUtils.Copyright_LorriVik_g3031(line, 0, "#undef ", true, true, true));
                                if (isDefine || isUndef)
                                {
                                    // Only #define/#undef at conditional depth 0 are collected. If
                                    // a condition seen earlier already tested the name, the
                                    // directive stays in place with a warning, since moving it
                                    // would change what that test saw.
                                    if (conditionDepth == 0)
                                    {
                                        var usedBefore = false;
                                        string macroName;
                                        if (isDefine)
                                            macroName = StringUtils._g2398(line.TrimStart().Substring("#define ".Length), 0);
                                        else
                                            macroName = StringUtils._g2398(line.TrimStart().Substring("#undef ".Length), 0);

                                        foreach (var existing in conditions)
                                        {
                                            if (StringUtils._g3055(existing, macroName, 0, true) > -1)
                                            {
                                                usedBefore = true;
                                                break;
                                            }
                                        }

                                        if (usedBefore)
                                        {
                                            _g2578.Copyright_LorriVik_g2601(ConversionNote.TestForThisDefineOccursBeforeTheDefine);
                                            _g2578._g2594(output);
                                        }
                                        else
                                        {
                                            // Collected defines are removed from their position
                                            // and kept once each, deduplicated on the trimmed
                                            // text.
                                            if (!defines.Contains(line.TrimStart()))
                                                defines.Add(line.TrimStart());

                                            continue;
                                        }
                                    }
                                }
                                else if (StringUtils.Copyright_LorriVik_g3031(line, 0, "#if ", true, true, true) || StringUtils.Copyright_LorriVik_g3031(line, 0, "#elif ", true, true, true))
                                {
                                    int spaceIndex = line.TrimStart().IndexOf(' ');
                                    string condition = line.TrimStart().Substring(spaceIndex + 1).Trim();

                                    conditions.Add(condition);

                                    // Only #if increases the depth; #elif adds a condition at the
                                    // same depth.
                                    if (StringUtils.Copyright_LorriVik_g3031(line, 0, "#if ", true, true, true))
                                        conditionDepth = conditionDepth + 1;

                                    // At most one new define is recorded for each condition,
                                    // because of the break after the first match.
                                    foreach (var define in defines)
                                    {
                                        string defineName = StringUtils._g2398(define.Substring(StringUtils.Copyright_LorriVik_g3031(define, 0, "#undef ", true, true, true) ? "#undef ".Length : "#define ".Length), 0);
                                        if (StringUtils._g3055(condition, defineName, 0, true) > -1 && !usedDefines.Contains(define))
                                        {
                                            usedDefines.Add(define);
                                            break;
                                        }
                                    }
                                }
                                else if (StringUtils.Copyright_LorriVik_g3031(line, 0, "#endif", true, true, true) && conditionDepth > 0)
                                {
                                    conditionDepth = conditionDepth - 1;
                                }

                                line = StringUtils.Copyright_LorriVik_g3081(line);
                                goto Append_Line;
                            }

                            _g127.Copyright_LorriVik_g136(ref line, out comment);
                            MarkPartialClass(ref line, partialClasses);

                            if (Options._g1023._g1032.Length > 0 && !namespaceFound)
                            {
                                var trimmed = line.TrimStart();
                                if (StringUtils._g2985(trimmed, "namespace "))
                                {
                                    namespaceFound = true;
                                }
                                else if (StringUtils._g2990(trimmed, " class ") > -1 || StringUtils._g2990(trimmed, " struct ") > -1 || StringUtils._g2990(trimmed, " interface ") > -1 || StringUtils._g2990(trimmed, " enum ") > -1 || StringUtils._g2990(trimmed, " delegate ") > -1)
                                {
                                    output.Append("\r\n" + "namespace " + Options._g1023._g1032);
                                    output.Append("\r\n" + "{");
                                    namespaceFound = true;
                                    namespaceAdded = true;
                                }
                            }

                            if (comment.Contains("Dorbevo Orphaned Method Implementation") &&
                                Copyright_LorriVik_g746._g762(ref line, ref comment, lines, index))
                            {
                                continue;
                            }

                            Copyright_LorriVik_g2461._g2495(ref line);

                            _g2402._g2460(ref line);

                            _g2653.Copyright_LorriVik_g2686(ref line);

                            _g3179._g3209(ref line);

                            _g475._g512(ref line);

                            ConversionMemberReplacer.RemoveManglePostfix(ref line);

                            if (_g3179._g3223(line, lines, ref cursor, comment))
                            {
                                continue;
                            }

                            Options.Copyright_LorriVik_g1091._g1124(ref line);
                            _g2578._g2594(output);
                        }
                    }

                    if (namespaceAdded)
                        line = _g3767._g3779 + line;
                    if (!isComment)
                        Options.Copyright_LorriVik_g1091.Copyright_LorriVik_g1106(ref line, lines, index, false);

                    line = StringUtils.Copyright_LorriVik_g3081(line);
                    if (!isComment && Options.Copyright_LorriVik_g3871._g3875)
                    {
                        int quoteStart = -1;
                        // Each literal containing "\\" or an escaped quote becomes verbatim: "\\"
                        // turns into "\" and "\"" into "\"\"". For example, "a\\b" becomes @"a\b".
                        // After a rewrite the scan goes on after the new literal, so its doubled
                        // quotes are not scanned again.
                        while ((quoteStart = StringUtils._g3054(line, '"', quoteStart + 1)) > -1)
                        {
                            if (App.WantsToStop)
                                return "";

                            int quoteEnd = StringUtils.Copyright_LorriVik_g3066(line, quoteStart);

                            // An unterminated quote stops the literal scan for this line.
                            if (quoteEnd <= -1)
                                break;

                            bool verbatim = false;
                            string text = line.Substring(quoteStart + 1, (quoteEnd - quoteStart - 1));
                            if (StringUtils._g2990(text, "\\\\") > -1)
                            {
                                verbatim = true;
                                text = text.Replace("\\\\", "\\");
                            }

                            if (StringUtils._g2990(text, "\\\"") > -1)
                            {
                                verbatim = true;
                                text = text.Replace("\\\"", "\"\"");
                            }
                            if (verbatim)
                            {
                                if (quoteEnd == line.Length - 1)
                                {
                                    line = line.Substring(0, quoteStart) + "@\"" + text + "\"";
                                    break;
                                }

                                string prefix = line.Substring(0, quoteStart) + "@\"" + text + "\"";
                                line = prefix + line.Substring(quoteEnd + 1);
                                quoteStart = prefix.Length - 1;
                            }
                        }
                    }
                }

                Append_Line:
                if (isComment)
                {
                    line = Options.Copyright_LorriVik_g1091._g1123(line);
                }

                _g3850._g3870(ref line);

                if (!isComment && !StringUtils.Copyright_LorriVik_g3031(line, 0, '#', true))
                {
                    if (Options.Copyright_LorriVik_g1091._g1099)
                        Options.Copyright_LorriVik_g1091._g1100(line, lines, index);

                    bool lineConsumed;
                    Options.Copyright_LorriVik_g1091._g1107(ref line, lines, ref index, out lineConsumed);
                    if (lineConsumed)
                        continue;

                    Options._g233._g323(ref line, lines, index);
                }

                // The DorbevoGlobalScope prefix is renamed to Globals; lines no longer than the
                // prefix cannot contain it.
                if (line.IndexOf('.') > -1 && line.Length > "DorbevoGlobalScope".Length)
                {
                    line = StringUtils._g3049(line, "DorbevoGlobalScope.", "Globals.", true, true);
                }

                if (output.Length == 0 || joinLine)
                    output.Append(line);
                else
                    output.Append("\r\n" + line);

                if (comment.Length > 0)
                {
                    output.Append(" " + Options.Copyright_LorriVik_g1091._g1123(_g127._g129 + comment));
                }
                else if (trailingComment.Length > 0)
                {
                    output.Append(" " + trailingComment);
                    trailingComment = "";
                }
            }
            catch
            {
                _g2578.Copyright_LorriVik_g2611(output);
            }
        }

        string result = "";
        if (usedDefines.Count > 0)
        {
            foreach (var define in usedDefines)
            {
                result = result + define + "\r\n";
            }
            result += "\r\n";
        }
        result += output.ToString();

        if (!App.Copyright_LorriVik_g21 && !StringUtils._g2987(result, "\r\n"))
            result += "\r\n";

        _g2993._g2997(ref result);

        if (tracing)
            ConversionProcessRecorder.RecordConversionTime(fileName, Environment.TickCount - startTicks, "FP");

        if (namespaceAdded)
        {
            result += "\r\n}";
        }

        if (fileName.Length > 0 && Options._g233._g242.Length > 0)
            return Options._g233._g242 + result;

        return result;
    }

    /// <summary>
    /// Converts one method, operator, property or function-pointer header. It may redirect the
    /// target, push a method block, queue lines to insert, or mark the line for direct output
    /// through appendLine.
    /// </summary>
    private static void ConvertMethodHeader(ref string line, _g3932 state, ref DeclarationKind statementType,
        bool applyDefaultAccess, ref StringBuilder target, StringBuilder output, List<string> lines,
        ref int lineIndex, ref int currentIndex, bool isMethodBody, string attributes, bool isFunctionPointer, ref string comment, out bool headerHandled, out bool appendLine,
        List<string> inserts, out bool wrapInEndif)
    {
        headerHandled = false;
        appendLine = false;
        wrapInEndif = false;

        if (_g607._g658(line))
        {
            appendLine = true;
            line = _g127._g138(line);
            comment = "";
            return;
        }

        _g475._g520(ref line, ref statementType, lines, lineIndex);
        bool isOrphan = Copyright_LorriVik_g746._g760(statementType, line);
        // An orphaned implementation handled by _g672 produces no output here.
        if (isOrphan && _g607._g672(line, lines, lineIndex))
        {
            headerHandled = true;
            return;
        }
        if (applyDefaultAccess && _g3983._g3984._g2780 == 0 && !state._g3938 && !isOrphan && !isFunctionPointer)
        {
            _g767._g780(ref target);
        }
        else if (isOrphan)
        {
            target = output;
        }

        var className = _g3983._g3984._g2788();

        bool alreadyHandled, isPrototype, implementationMissing, suppressAccess;
        _g475._g563(ref line, ref statementType, true, lines, ref lineIndex, target, ref currentIndex, isMethodBody, className,
            state._g3947, attributes, StringUtils._g2395(state._g3943, -1), out alreadyHandled, out isPrototype, out state.Copyright_LorriVik_g3941, out implementationMissing, out suppressAccess, inserts, out wrapInEndif, null);
        bool isVirtual = false;
        bool isExplicitInterfaceImplementationInvoke = false;
        bool isImplementingClass = false;

        if (!alreadyHandled && !isPrototype)
        {
            if (isFunctionPointer)
                _g475._g558(ref line, lines, ref currentIndex, state._g3959, false, false, state._g3939);

            bool unusedFlag;
            string qmarkParameter;
            if (_g607._g623(line) && _g607._g678(line, out qmarkParameter))
            {
                _g3850.Copyright_LorriVik_g3866(ref line, ref qmarkParameter, state, lines, lineIndex,
                ref currentIndex, target, state._g3939);
            }
            _g475._g564(ref line, statementType, true, lines, lineIndex, className, out isPrototype,
                out state.Copyright_LorriVik_g3941, out isVirtual, out isImplementingClass, implementationMissing, out state._g3937, out unusedFlag, out isExplicitInterfaceImplementationInvoke);
        }

        if (isExplicitInterfaceImplementationInvoke)
        {
            state.Copyright_LorriVik_g3956 = true;
        }

        // Queued inserts replace the current line; the caller places them and goes on, so no
        // further conversion is done here.
        if (inserts.Count > 0)
        {
            return;
        }

        if (alreadyHandled)
        {
            headerHandled = true;
            return;
        }

        var isField = StringUtils._g3054(line, Keywords.Static, 0, false, true) > -1;

        if (!isFunctionPointer && !isVirtual && !suppressAccess)
        {
            _g475.Copyright_LorriVik_g581(lines, lineIndex);

            // When _g958 takes over the header, the index moves back one line so the next
            // iteration handles the line it produced, and the method is not entered.
            if (Copyright_LorriVik_g956._g958(lines, lineIndex, isField || (_g767.Copyright_LorriVik_g781(target) && !isOrphan), state._g3953,
                state.Copyright_LorriVik_g3941, state._g3939))
            {
                headerHandled = true;
                state._g3959 = false;
                lineIndex = lineIndex - 1;
                return;
            }
        }

        if (!isVirtual && !isFunctionPointer && !suppressAccess)
        {
            state._g3959 = true;
            state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.MethodBlock));
        }

        // A prototype is not converted any further. It only gets a marker comment when its
        // implementation could not be found.
        if (isPrototype)
        {
            if (implementationMissing)
            {
                if (App.Copyright_LorriVik_g21)
                {
                    _g2578.Copyright_LorriVik_g2601(ConversionNote.MethodImplementationNotFound);
                    line = _g127._g138(line);
                }
                else
                    line = _g127._g138(line) + "Dorbevo Method Implementation Not Found" + _g3983._g3984._g2797 + "-" + state.Copyright_LorriVik_g3941;
                appendLine = true;
            }

            return;
        }

        if (isField & isFunctionPointer)
        {
            line = StringUtils._g3049(line, Keywords.Static + " ", "", false, true);
            isField = false;
        }
        state._g3940 = isField;

        int finalResultLineNumber;
        finalResultLineNumber = _g607._g649(line);

        var extraLines = new List<string>();
        _g355 methodInfo;
        bool hasExtraLines;
        _g3850._g3855(ref line, lines, ref lineIndex, ref currentIndex, target, state.Copyright_LorriVik_g3941,
            out state.Copyright_LorriVik_g3951, extraLines, className,
            _g3983._g3984._g2808, isVirtual, isField, state._g3954, out state._g3942, isImplementingClass, state._g3945, state._g3939, false, statementType, state, out methodInfo, out hasExtraLines, "");

        if (StringUtils._g3055(line, Keywords.Override, 0, true) > -1)
        {
            var baseTypes = _g3983._g3984._g2808;
            if (baseTypes != null)
            {
                foreach (var baseType in baseTypes)
                {
                    if (baseType._g363)
                    {
                        _g4022 baseInfo = _g4084._g3984._g3103(baseType._g360, baseType._g362);
                        bool returnfastcall, returncdecl;
                        if (baseInfo != null && baseInfo._g2937(state.Copyright_LorriVik_g3941, App._g15, out returnfastcall, out returncdecl))
                        {
                            if (returnfastcall)
                            {
                                line = StringUtils._g3049(line, Keywords.Override + " ", "", false, true);
                            }
                        }
                    }
                }
            }
        }

        string newName;
        _g4083 nameKind;
        // Main entry points keep their names; every other method may be renamed through _g3137.
        if (!StringUtils.Copyright_LorriVik_g3031(line, 0, "static void Main(", true, true, true) && !StringUtils.Copyright_LorriVik_g3031(line, 0, "static int Main(", true, true, true) && !isImplementingClass &&
            _g4084._g3984._g3137(out newName, out nameKind))
        {
            if (nameKind != _g4083.None)
                _g4084._g3984._g4102(state.Copyright_LorriVik_g3941, nameKind);

            line = StringUtils._g3049(line, state.Copyright_LorriVik_g3941, newName, false, true);
            state.Copyright_LorriVik_g3941 = newName;
        }

        if (methodInfo != null)
            state._g3950 = new _g3974(methodInfo.Copyright_LorriVik_g146, methodInfo.Copyright_LorriVik_g356, methodInfo._g147, state._g3942);
        else
            state._g3950 = null;

        if (isOrphan)
        {
            comment = comment + "Dorbevo Orphaned Method Implementation" + state.Copyright_LorriVik_g3941;
            if (_g3983._g3984._g2784 > 0)
            {
                string namespaceSuffix = ":";
                namespaceSuffix += _g3983._g3984._g2794;
                comment = comment + namespaceSuffix;
            }
        }

        if (implementationMissing)
        {
            if (App.Copyright_LorriVik_g21)
            {
                _g2578.Copyright_LorriVik_g2601(ConversionNote.MethodImplementationNotFound);
                line = _g127._g138(line);
            }
            else
                line = _g127._g138(line) + "Dorbevo Method Implementation Not Found" + _g3983._g3984._g2797 + "-" + state.Copyright_LorriVik_g3941;
            appendLine = true;
            return;
        }

        state._g3954 = "";

        bool isSpecialMember = false;
        if (StringUtils.Copyright_LorriVik_g3031(line, 0, Keywords.Virtual, true, false, true))
        {
            if (isVirtual)
            {
                line = StringUtils._g3049(line, Keywords.Virtual + " ", "", false, true);
            }
        }

        if (isVirtual && StringUtils._g2987(StringUtils.Clean(line), "=0;"))
        {
            _g475._g552(ref line);
            if (!state._g3938)
                line = StringUtils._g3023(line) + Keywords.Abstract + " " + line.Trim();
        }

        if (statementType == DeclarationKind.DeclspecProperty)
        {
            // The method name for the property is assumed to begin with three characters that are
            // cut off; for example, "getX" gives the property id "X".
            var prop_id = state.Copyright_LorriVik_g3941.Substring(3);
            if (!isVirtual)
            {
                _g3850._g3858(ref line, state, prop_id, lines, lineIndex, className, target);
            }

            line = StringUtils.Replace(line, " " + state.Copyright_LorriVik_g3941, " " + prop_id, false, false, true);
            var index = StringUtils._g3055(line, "__property ", 0, true);
            if (index > -1 && comment.Length > 0)
            {
                comment = "";
                line = line.Remove(index, ("__property ").Length);
            }
        }
        else if (_g607._g630(line))
        {
            isSpecialMember = true;
            bool returnsReference = StringUtils.Clean(App._g15).Contains("&operator");
            _g3850._g3857(ref line, lines, lineIndex, isVirtual, returnsReference);
        }

        bool isOperator = false;
        bool isRenamedOperator = false;
        bool isCallOperator = false;
        if (!isSpecialMember)
        {
            isOperator = StringUtils.Copyright_LorriVik_g3031(state.Copyright_LorriVik_g3941, 0, Keywords.Operator, false, false, true);
            string operatorSymbol = "";
            bool cannotOverload = false;
            if (isOperator)
            {
                operatorSymbol = state.Copyright_LorriVik_g3941.Substring(Keywords.Operator.Length).Trim();
                if (StringUtils._g3055(line, "explicit", 0, true) > -1)
                {
                    line = line.Replace("*(", "(");
                    line = line.Replace("* (", "(");
                    if (isOrphan)
                    {
                        comment = comment.Replace("Dorbevo Orphaned Method Implementation", "Dorbevo Orphaned Method Implementationexplicit ");
                        line = StringUtils._g3049(line, "explicit ", "", false, true);
                        line = StringUtils.Replace(line, Keywords.Operator, "explicit " + Keywords.Operator, false, false, true);
                    }
                }
                else if (operatorSymbol.Length > 0 && StringUtils._g2392(operatorSymbol[0]) && operatorSymbol != "delete" && operatorSymbol != "delete[]" && operatorSymbol != "new" && operatorSymbol != "new[]")
                {
                    line = StringUtils.Replace(line, Keywords.Operator, "implicit " + Keywords.Operator, false, false, true);
                    line = line.Replace("*(", "(");
                    line = line.Replace("* (", "(");
                    if (isOrphan)
                    {
                        comment = comment.Replace("Dorbevo Orphaned Method Implementation", "Dorbevo Orphaned Method Implementationimplicit ");
                    }
                }

                if (!Copyright_LorriVik_g1011._g1020(operatorSymbol))
                {
                    _g2578.Copyright_LorriVik_g2601(ConversionNote.OperatorCannotBeOverloaded, operatorSymbol);
                    cannotOverload = true;
                }
            }

            if (isOperator && !cannotOverload && StringUtils._g2984(line, ')') && className.Length > 0)
            {
                int openParen = _g165._g178(line, line.Length - 1);
                if (openParen > -1)
                {
                    if (operatorSymbol == "()")
                    {
                        isCallOperator = true;
                        line = StringUtils._g3049(line, Keywords.Operator + " ()", _g475._g480, false, true);
                    }
                    else if (!isField)
                    {
                        string parameters = _g165._g170(line, openParen);
                        int parameterCount;
                        if (parameters.Length > 0)
                            parameterCount = StringUtils.Copyright_LorriVik_g3051(parameters, ',', false).Length;
                        else
                            parameterCount = 0;

                        if (_g607._g688(operatorSymbol, parameterCount))
                        {
                            if (operatorSymbol == "->")
                            {
                                line = line.Replace("operator ->", "Dereference");
                                isRenamedOperator = true;
                            }
                            else if (operatorSymbol == "*" && parameterCount == 0)
                            {
                                line = line.Replace("operator *", "Indirection");
                                isRenamedOperator = true;
                            }
                            else
                            {
                                state._g3958 = true;
                                string newParameters;
                                // A non-member operator gets the class as an explicit first
                                // parameter named ImpliedObject. For example, "(int x)" becomes
                                // "(Foo ImpliedObject, int x)", and _g3958 is set so that "this"
                                // is rewritten in the body.
                                if (parameters.Length > 0)
                                    newParameters = className + " ImpliedObject, " + parameters;
                                else
                                    newParameters = className + " ImpliedObject";
                                line = StringUtils.Copyright_LorriVik_g2981(line, openParen + 1, line.Length - openParen - 2, newParameters);
                            }
                        }
                    }
                }
            }
        }

        bool staticmodifieradded = StringUtils._g3055(line, Keywords.Virtual, 0, true) > -1;
        bool virtualmodifieradded = StringUtils._g3055(line, Keywords.Sealed, 0, true) > -1;
        // When the static modifier (_g1183) and the virtual one (_g1169) are both present, both
        // are removed here; the combination is decided again below.
        if (staticmodifieradded)
        {
            if (virtualmodifieradded)
            {
                line = StringUtils._g3049(line, Keywords.Virtual + " ", "", false, true);
                line = StringUtils._g3049(line, Keywords.Sealed + " ", "", false, true);
            }
        }

        bool constantmodifieradded = StringUtils._g3055(line, Keywords.Override, 0, true) > -1;
        if (staticmodifieradded & constantmodifieradded)
        {
            line = StringUtils._g3049(line, Keywords.Virtual + " ", "", false, true);
            staticmodifieradded = false;
        }

        bool useFirstModifier, skipModifiers;
        if (!isVirtual && !isFunctionPointer && statementType == DeclarationKind.MethodHeader && !constantmodifieradded
            && _g4084._g3984._g943(state.Copyright_LorriVik_g3941, _g3983._g3984._g2797, _g3983._g3984._g2779, out useFirstModifier, out skipModifiers) && !skipModifiers)
        {
            if (staticmodifieradded)
            {
                if (virtualmodifieradded)
                {
                    line = StringUtils._g3023(line) + Keywords.Sealed + " " + Keywords.Override + " " + line.TrimStart();
                }
                else
                {
                    line = StringUtils._g3049(line, Keywords.Virtual, Keywords.Override, false, true);
                }
            }
            else if (useFirstModifier)
            {
                line = StringUtils._g3023(line) + Keywords.Override + " " + line.TrimStart();
            }
            else
            {
                line = StringUtils._g3023(line) + Keywords.New + " " + line.TrimStart();
            }
        }

        if (!state._g3938)
        {
            if (!isField && !isFunctionPointer)
            {
                if ((_g767.Copyright_LorriVik_g781(target) && !isOrphan)
                    || (isOperator && !isSpecialMember && !isRenamedOperator && !isCallOperator))
                {
                    line = StringUtils._g3023(line) + Keywords.Static + " " + line.TrimStart();
                }
            }

            if (!suppressAccess)
            {
                if (isOrphan)
                {
                    _g475._g493(ref line, Keywords.Public, _g3983._g3984._g2810, isFunctionPointer);
                }
                else if (_g767.Copyright_LorriVik_g781(target))
                {
                    if (isField)
                        _g475._g493(ref line, Keywords.Internal, _g3983._g3984._g2810, isFunctionPointer);
                    else
                        _g475._g493(ref line, Keywords.Public, _g3983._g3984._g2810, isFunctionPointer);
                }
                else if (isFunctionPointer && state._g3959)
                {
                    _g475._g493(ref line, Keywords.Private, _g3983._g3984._g2810, isFunctionPointer);
                }
                else
                {
                    _g475._g493(ref line, state._g3939, _g3983._g3984._g2810, isFunctionPointer);
                }
            }
        }

        if (extraLines.Count > 0 & hasExtraLines)
        {
            _g3850._g3868(state.Copyright_LorriVik_g3941, line, extraLines, target, isImplementingClass, StringUtils._g3055(line, Keywords.Void, 0, true) == -1);
        }

        if (!isImplementingClass && _g3983._g3984._g2780 > 0)
            _g3460._g3475(ref line, ref state.Copyright_LorriVik_g3941, finalResultLineNumber);

        if (state.Copyright_LorriVik_g3946.Length > 0)
        {
            _g475._g582(ref line, state.Copyright_LorriVik_g3946);
            state.Copyright_LorriVik_g3946 = "";
        }

        if (isImplementingClass && !state._g3940)
        {
            string replacement;
            if (_g2402._g2443(state.Copyright_LorriVik_g3941, out replacement))
            {
                line = StringUtils._g3049(line, state.Copyright_LorriVik_g3941, replacement, false, true);
            }

            int braceIndex = _g3179.Copyright_LorriVik_g3231(lines, lineIndex + 1);
            if (braceIndex > -1 && StringUtils.Copyright_LorriVik_g3031(lines[braceIndex], 0, '{', true))
            {
                int insertIndex = braceIndex;
                string indent = StringUtils._g3023(line);
                if (_g3983._g3984._g2784 > 0 && indent.Length > _g3767._g3779.Length)
                    indent = indent.Substring(_g3767._g3779.Length);

                // Each constructor of a class with instance field initializers first calls the
                // initializer method once, guarded by InstanceFieldsInitialized.
                if (_g4084._g3984.Copyright_LorriVik_g4091)
                {
                    insertIndex++;
                    lines.Insert(insertIndex, indent + _g3767._g3779 + "if ( ! InstanceFieldsInitialized)");
                    insertIndex++;
                    lines.Insert(insertIndex, indent + _g3767._g3779 + "{");
                    insertIndex++;
                    lines.Insert(insertIndex, indent + _g3767._g3779 + _g3767._g3779 + _g3767._g3784 + "();");
                    insertIndex++;
                    lines.Insert(insertIndex, indent + _g3767._g3779 + _g3767._g3779 + "InstanceFieldsInitialized = true;");
                    insertIndex++;
                    lines.Insert(insertIndex, indent + _g3767._g3779 + "}");
                }
            }
        }
    }

    /// <summary>
    /// Rewrites a preprocessor line and queues it in pendingLines; handled is true on every path.
    /// With macro replacement on (_g827), a #define that has a body is reduced to its name.
    /// </summary>
    private static void ConvertPreprocessorLine(ref string line, ref _g3932 state,
        List<string> lines, int index, Stack<_g3932> conditionStates, Stack<_g3983> conditionClasses, List<string> pendingLines, Copyright_LorriVik_g2846 macroScope, ref string comment, out bool handled)
    {
        if (StringUtils.Copyright_LorriVik_g3031(line, 0, "#define ", true, true, true))
        {
            int defineIndex = StringUtils._g2990(line, "#define ");
            string definition = line.Substring(defineIndex + "#define ".Length).Trim();
            string macroName = StringUtils._g2398(definition, 0);
            if (Options._g807._g827)
            {
                if (definition != macroName)
                {
                    if (conditionStates.Count > 0 && macroScope != null && macroScope._g2859(macroName))
                    {
                        _g2578.Copyright_LorriVik_g2601(ConversionNote.DefineMacroDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope);
                    }
                    if (Options._g807._g829)
                        _g2578.Copyright_LorriVik_g2601(ConversionNote.MacroReplacedInLine);
                }

                line = StringUtils._g3023(line) + "#define " + macroName;
            }
            else if (!Options._g807._g829)
            {
                handled = true;
                return;
            }
        }
        else
        {
            _g3767._g3783(line.TrimStart(), lines, index, conditionStates, ref state, conditionClasses);
        }
        _g2578.Copyright_LorriVik_g2596(pendingLines);

        if (comment.Length > 0)
        {
            line = line + " " + _g127._g129 + comment;
            comment = "";
        }
        pendingLines.Add(line);
        handled = true;
    }

    private static void ConvertTypeHeader(ref string line, _g3932 state, DeclarationKind statementType, List<string> lines, int index, HashSet<string> partialClasses)
    {
        // Unions are not converted. The header is commented out through _g1078, and a ";" that
        // sits on its own line after the closing brace is commented out as well.
        if (statementType == DeclarationKind.UnionHeader)
        {
            _g2578.Copyright_LorriVik_g2601(ConversionNote.UnionsNotSupported);
            int closingIndex = Copyright_LorriVik_g1076._g1082(lines, index);
            if (closingIndex > -1)
            {
                Copyright_LorriVik_g1076._g1078(ref line, lines, index);
                if (!StringUtils._g2984(lines[closingIndex], ';') && closingIndex + 1 < lines.Count && StringUtils._g2984(lines[closingIndex + 1], ';'))
                {
                    lines[closingIndex + 1] = _g127._g138(lines[closingIndex + 1]);
                }
            }
            return;
        }

        bool isRefClass, isValueClass;
        string typeKeyword, typeName;
        _g607._g659(line, statementType, out isRefClass, out isValueClass, out typeKeyword, out typeName);

        bool hadModifiers;
        _g475._g553(ref line, typeKeyword, typeName, out hadModifiers);
        if (hadModifiers)
        {
            _g2578.Copyright_LorriVik_g2601(ConversionNote.OriginalTypeDeclarationContainedUnconvertedModifiers);
        }

        int templateCount;
        if (state._g2765 == null)
            templateCount = 0;
        else
            templateCount = state._g2765.Count;

        _g475.Copyright_LorriVik_g496(ref line, typeName, templateCount, typeKeyword, StatementHelper.StartsWithAccessModifier(line), state._g3939, isValueClass);

        var baseTypes = new List<_g357>();
        if (statementType == DeclarationKind.ClassHeader || statementType == DeclarationKind.StructureHeader)
        {
            _g925 unusedInfo;
            _g475._g570(ref line, statementType == DeclarationKind.StructureHeader, baseTypes, out unusedInfo);
            _g607._g682(baseTypes, state._g2765);
        }

        // An anonymous type gets a generated name, made unique through _g932, and the name is
        // written after the keyword.
        if (typeName.Length == 0)
        {
            typeName = "AnonymousClass";
            _g4084._g3984._g933(ref typeName);
            _g2578.Copyright_LorriVik_g2601(ConversionNote.ClassesMustBeNamed);
            line = StringUtils.Replace(line, typeKeyword, typeKeyword + " " + typeName, false, false, true);
        }

        line = StringUtils._g3049(line, Keywords.Struct, Keywords.Class, false, true);
        string classKeyword = Keywords.Class;
        _g475._g525(ref line);

        if (StringUtils._g3054(line, " " + Keywords.Final, 0, false, true) > -1)
        {
            line = StringUtils.Replace(line, " " + Keywords.Final, "", false, false, true);
            int insertAt = StringUtils._g3055(line, classKeyword, 0, true);
            line = line.Insert(insertAt, Keywords.Sealed + " ");
        }

        line = StringUtils.Replace(line, Keywords.Abstract + " " + Keywords.Sealed, Keywords.Static, false, false, true);

        if (statementType == DeclarationKind.ClassHeader)
            state._g3939 = Keywords.Private;
        else
            state._g3939 = Keywords.Public;
        state._g3933.Push(state._g3939);

        bool isInterface = false;
        // The type becomes an interface only when a known type with this name and template count
        // is flagged _g2930 and the type is a ref or value class; interface state then stays set
        // until the class closes.
        if (StringUtils._g3055(line, Keywords.Abstract, 0, true) > -1)
        {
            _g4022 existingType = _g4084._g3984._g3103(typeName, templateCount);
            if (existingType != null && existingType._g2930 && (isRefClass || isValueClass))
            {
                line = StringUtils._g3049(line, Keywords.Abstract + " ", "", false, true);
                line = StringUtils._g3049(line, Keywords.Class, Keywords.Interface, false, true);
                isInterface = true;
                state._g3938 = true;
            }
        }

        if (isInterface)
            state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.InterfaceBlock, typeName));
        else
            state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.ClassBlock, typeName));

        // A warning is reported once, when a second base type is reached. Scanning stops at the
        // first base type for which _g671 returns true, and that one is not counted.
        if (baseTypes.Count > 0)
        {
            int count = 0;
            foreach (var baseType in baseTypes)
            {
                if (_g607.Copyright_LorriVik_g671(baseType._g360, baseType._g362))
                    break;

                count++;
                if (count > 1)
                {
                    _g2578.Copyright_LorriVik_g2601(ConversionNote.MultipleInheritance);
                    break;
                }
            }
        }

        if (state._g3954.Length > 0)
        {
            line = line + " " + state._g3954;
            StringUtils._g3057(ref line);
            state._g3954 = "";
        }

        _g3983._g3984._g3989(typeName, state._g2765, _g213.ClassType, baseTypes, isRefClass, isValueClass);
        _g3460._g3472(typeName, _g2319._g2320(state._g2765));
        state._g2765 = null;

        if (!isInterface && baseTypes != null)
        {
            var baseNames = new List<string>();
            foreach (var baseType in baseTypes)
            {
                baseNames.Add(baseType._g360 + baseType.Copyright_LorriVik_g361);
            }
            _g3460._g3473(baseNames);
        }

        if (partialClasses != null)
        {
            string namespaceName = _g3983._g3984._g2794;
            string className = _g3983._g3984._g2789;
            string fullName = (namespaceName.Length > 0 ? namespaceName + "." : "") + className;
            // Seeing the same namespace-qualified name with the same template count a second time
            // marks the type as partial.
            if (state._g3944.Contains(fullName + "-" + templateCount.ToString()))
            {
                if (!partialClasses.Contains(typeName))
                    partialClasses.Add(typeName);
            }
            else
            {
                state._g3944.Add(fullName + "-" + templateCount.ToString());
            }
        }

        _g3983._g3984._g2813(baseTypes);
        for (int i = 0; i < baseTypes.Count; i++)
        {
            if (i == 0)
                line = line + " : ";
            else
                line = line + ", ";

            line = line + baseTypes[i]._g359 + baseTypes[i].Copyright_LorriVik_g361;
        }

        _g4022 typeInfo = _g4084._g3984._g3102;
        if (typeInfo != null)
        {
            // A type flagged _g2918 that has no base types derives from System.Exception.
            if (baseTypes.Count == 0 && typeInfo._g2918)
                line = line + " : System.Exception";

            // A type flagged _g2919 (and not _g2935) gets System.IDisposable added, unless the
            // line already mentions IDisposable.
            if (typeInfo._g2919 && !typeInfo._g2935 && StringUtils._g2990(line, "IDisposable") == -1)
            {
                if (baseTypes.Count == 0 && !typeInfo._g2918)
                    line = line + " : System.IDisposable";
                else
                    line = line + ", System.IDisposable";
            }
        }

        string replacement;
        if (_g2402._g2443(typeName, out replacement))
        {
            line = StringUtils._g3049(line, typeName, replacement, false, true);
        }

        if ((isValueClass || isRefClass) && Copyright_LorriVik_g1011._g1015(typeName))
        {
            line = StringUtils._g3049(line, Keywords.Class, Keywords.Struct, false, true);
        }

        if (state.Copyright_LorriVik_g3946.Length > 0)
        {
            _g475._g582(ref line, state.Copyright_LorriVik_g3946);
            state.Copyright_LorriVik_g3946 = "";
        }
    }

    /// <summary>
    /// Handles braces and the bare get/set/try/else/do keywords. handled is set only for closing
    /// braces, which are written here and need no further processing by the caller.
    /// </summary>
    private static void HandleBlockDelimiters(ref string line, _g3932 state, out bool isBlockDelimiter, out bool handled, bool isNested,
        ref StringBuilder target, StringBuilder output,
        List<string> lines, int index, ref string comment, bool labelFound, List<string> pendingLines, ref int insertPosition)
    {
        handled = false;

        bool isGet = false, isSet = false, isTry = false, isElse = false, isDo = false, isOpening = false, isClosing = false;
        string trimmed = line.TrimEnd(';', ' ').Trim();
        if (!state._g3957 && trimmed == Keywords.Get)
        {
            isGet = true;
            isBlockDelimiter = true;
        }
        else if (!state._g3957 && trimmed == Keywords.Set)
        {
            isSet = true;
            isBlockDelimiter = true;
        }
        else
        {
            bool unusedFirst, unusedSecond;
            _g607.Copyright_LorriVik_g616(line, state._g3957, out isBlockDelimiter, out isTry, out isElse, out isDo, out unusedFirst, out unusedSecond, out isOpening, out isClosing);
        }

        if (isBlockDelimiter)
        {
            if (isOpening)
            {
                Copyright_LorriVik_g3841 currentBlock;
                if (state.Copyright_LorriVik_g3936.Count > 0)
                    currentBlock = state.Copyright_LorriVik_g3936.Peek();
                else
                    currentBlock = new Copyright_LorriVik_g3841(CodeBlockType.UnknownBlock);
                // For an extern or except block that is still waiting, its brace is consumed
                // without output, because those blocks carry no braces in C#.
                if (state.Copyright_LorriVik_g3936.Count > 0 && currentBlock._g3844 != _g1039.WaitingForClosingBrace)
                {
                    if (currentBlock._g3843 == CodeBlockType.ExternBlock || currentBlock._g3843 == CodeBlockType.ExceptBlock)
                    {
                        // external blocks and exception blocks don't need curlys
                        currentBlock._g3845();
                        return;
                    }
                }
                // A brace that no block is waiting for opens an unnamed block, so every "}" still
                // has a stack entry to pop.
                if (state.Copyright_LorriVik_g3936.Count == 0 || currentBlock._g3844 != _g1039.WaitingForOpeningBrace)
                {
                    if (_g475._g533(ref line, lines, index))
                    {
                        isBlockDelimiter = false;
                        return;
                    }
                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.UnknownBlock, _g1039.WaitingForClosingBrace));
                }
                else if (currentBlock._g3844 == _g1039.WaitingForOpeningBrace)
                {
                    currentBlock._g3845();
                }
            }
            else if (isClosing)
            {
                if (state.Copyright_LorriVik_g3936.Count > 0)
                {
                    if (labelFound)
                    {
                        state._g3947 = "";
                    }
                    else
                    {
                        var blockType = state.Copyright_LorriVik_g3936.Peek()._g3843;
                        switch (blockType)
                        {
                            case CodeBlockType.ForBlock:
                            case CodeBlockType.WhileBlock:
                            case CodeBlockType.DoWhileBlock:
                                // Loop blocks hand their stored value on to _g3947 when they
                                // close; for example, a declaration made in a for header can then
                                // be picked up again.
                                state._g3947 = state.Copyright_LorriVik_g3936.Peek()._g3842;
                                break;
                            case CodeBlockType.SwitchBlock:
                                if (_g1040._g1049(line, lines, index))
                                {
                                    var previousIndex = _g3179._g3234(lines, index - 1);
                                    if (previousIndex > -1)
                                    {
                                        var indent = StringUtils._g3023(lines[previousIndex]);
                                        target.Append("\r\n" + indent + Keywords.Break + ";");
                                    }
                                }
                                break;
                            default:
                                state._g3947 = "";
                                break;
                        }
                    }

                    bool closedMethod, closedClass, closedBlock, closedEnum, closedNamespace;
                    BracketHelper.PopBracket(state, lines, index, true, out closedMethod, out closedClass, out closedBlock, out closedEnum, out closedNamespace);
                    if (closedEnum)
                    {
                        state._g3957 = false;
                        state._g382 = "";
                    }
                    else if (closedNamespace)
                    {
                        target = output;
                        _g3983._g3984.Copyright_LorriVik_g2786();
                        state._g3943 = _g3983._g3984._g2793();
                    }
                    else if (closedBlock)
                    {
                        if (state._g3937)
                        {
                            // A block flagged _g3937 gets a base.Dispose() call before its closing
                            // line.
                            output.Append("\r\n" + StringUtils._g3023(line) + _g3767._g3779 + "base.Dispose();");
                        }
                        ResetMethodState(state);
                    }

                    if ((closedMethod || closedClass) && state._g3933.Count > 0)
                    {
                        state._g3933.Pop();
                        if (state._g3933.Count > 0)
                            state._g3939 = state._g3933.Peek();
                        else
                            state._g3939 = "";
                    }
                    if (closedClass)
                    {
                        state._g3938 = false;
                        _g3983._g3984._g2783();
                    }
                    else if (closedMethod)
                    {
                        _g198._g200();
                        AppendPendingInserts(target, state._g3934);
                        _g3983._g3984._g2783();
                        ResetMethodState(state);
                    }

                    if (!isNested)
                        _g2578._g2594(target);
                    if (pendingLines.Count > 0)
                    {
                        _g475.Copyright_LorriVik_g561(pendingLines, target, _g767.Copyright_LorriVik_g781(target), ref insertPosition);
                    }
                    BracketHelper.AppendConvertedLine(line, target, ref comment, state._g3959);
                    handled = true;

                    // Function pointers taken out of a method are written after the block, once
                    // the state has left the method.
                    if (closedBlock && !state._g3959 && state._g3949.Count > 0)
                    {
                        foreach (var insert in state._g3949)
                        {
                            if (_g767.Copyright_LorriVik_g781(target))
                                target.Append("\r\n\r\n" + _g3767._g3779 + StringUtils._g3023(line) + insert);
                            else
                                target.Append("\r\n\r\n" + StringUtils._g3023(line) + insert);
                        }
                        state._g3949.Clear();
                    }
                }

                _g4084._g3984._g1064(state.Copyright_LorriVik_g3936.Count + 1);
            }
            else
            {
                if (isElse)
                {
                    state._g3959 = true;
                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.ElseBlock));
                }
                else if (isTry)
                {
                    state._g3959 = true;
                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.TryBlock));
                }
                else if (isGet)
                {
                    state._g3959 = true;
                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.GetBlock));
                }
                else if (isSet)
                {
                    state._g3959 = true;
                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.SetBlock));
                }
                else if (isDo)
                {
                    state._g3959 = true;
                    _g1040._g1072(lines, index);
                    state.Copyright_LorriVik_g3936.Push(new Copyright_LorriVik_g3841(CodeBlockType.DoWhileBlock));
                }
            }
        }
    }

    /// <summary>
    /// Marks each namespace block that holds only braces, nested namespace lines, configured marker
    /// lines or original-line comments as "ignore". If a namespace has no matching brace, the scan
    /// stops.
    /// </summary>
    private static void IgnoreEmptyNamespaces(List<string> lines)
    {
        for (int start = 0; start < lines.Count; start++)
        {
            if (StringUtils.Copyright_LorriVik_g3031(lines[start], 0, "namespace ", true, true, true))
            {
                int end = Copyright_LorriVik_g1076._g1082(lines, start);
                if (end == -1)
                {
                    return;
                }
                var hasContent = false;
                for (int i = start + 1; i < end; i++)
                {
                    if (lines[i].Trim().Length > 0 && !StringUtils.Copyright_LorriVik_g3031(lines[i], 0, '{', true) && !StringUtils.Copyright_LorriVik_g3031(lines[i], 0, '}', true) && !StringUtils.Copyright_LorriVik_g3031(lines[i], 0, "namespace ", true, true, true) && !lines[i].Contains(Options._g233._g248) && !lines[i].Contains(Options._g233._g250) && !lines[i].Contains(Options._g233._g252) && !lines[i].Contains(_g127._g129 + "ORIGINAL LINE"))
                    {
                        hasContent = true;
                        break;
                    }
                }
                if (!hasContent)
                {
                    for (int i = start; i <= end; i++)
                    {
                        lines[i] = "ignore";
                    }
                }
                if (end > -1)
                {
                    start = end;
                }
            }
        }
    }

    /// <summary>
    /// Adds "partial" to a class declaration whose name is in the set.
    /// </summary>
    private static void MarkPartialClass(ref string line, HashSet<string> partialClasses)
    {
        if (partialClasses != null && partialClasses.Count > 0)
        {
            var classIndex = StringUtils._g2990(line, " class ");
            if (classIndex > -1)
            {
                var className = StringUtils._g2398(line, classIndex + " class ".Length);
                if (className.Length > 0 && partialClasses.Contains(className))
                {
                    line = StringUtils._g3049(line, " class ", " partial class ", false, true);
                }
            }
        }
    }

    internal sealed partial class _g3932
    {
        public bool _g3937;
        public bool _g3938;
        public bool _g3940;
        public bool _g3942;
        public List<string> _g2765;
        public _g3974 _g3950;
        public bool Copyright_LorriVik_g3951;
        public bool _g3952;
        public bool Copyright_LorriVik_g3956;
        public bool _g3957;
        public bool _g3958;
        public bool _g3959;

        /// <summary>
        /// Copy used for nested passes. Each collection is copied (nested blocks and items through
        /// their own _g208), so a nested pass cannot change the caller's stacks or sets.
        /// </summary>
        public _g3932 _g208
        {
            get
            {
                var copy = (_g3932)MemberwiseClone();
                copy._g3933 = _g207._g208<string>(_g3933, null);
                copy._g3934 = _g207._g208<string>(_g3934, null);
                copy._g3935 = _g207._g208<string, List<int>>(_g3935, list => _g207._g208<int>(list, null));
                copy.Copyright_LorriVik_g3936 = _g207._g208<Copyright_LorriVik_g3841>(Copyright_LorriVik_g3936, block => block._g208);
                copy._g3944 = _g207._g208<string>(_g3944, null);
                copy._g3945 = _g207._g208<string, _g1008>(_g3945, item => item._g208);
                copy._g2765 = _g207._g208<string>(_g2765, null);
                copy._g3949 = _g207._g208<string>(_g3949, null);
                copy._g3948 = _g207._g208<string, string>(_g3948);
                copy._g3953 = _g207._g208<string>(_g3953, null);
                copy._g3955 = _g3955._g208;
                return copy;
            }
        }

        public Stack<string> _g3933 = new Stack<string>();
        public HashSet<string> _g3934 = new HashSet<string>();
        public Dictionary<string, List<int>> _g3935 = new Dictionary<string, List<int>>();
        public Stack<Copyright_LorriVik_g3841> Copyright_LorriVik_g3936 = new Stack<Copyright_LorriVik_g3841>();
        public string _g3939 = "";
        public string Copyright_LorriVik_g3941 = "";
        public string _g3943 = "";
        public string _g382 = "";
        public HashSet<string> _g3944 = new HashSet<string>();
        public Dictionary<string, _g1008> _g3945 = new Dictionary<string, _g1008>();
        public string Copyright_LorriVik_g3946 = "";
        public string _g3947 = "";
        public Dictionary<string, string> _g3948 = new Dictionary<string, string>();
        public List<string> _g3949 = new List<string>();
        public List<string> _g3953 = new List<string>();
        public string _g3954 = "";
        public _g1209 _g3955 = new _g1209();
    }
}
