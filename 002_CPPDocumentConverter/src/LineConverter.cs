/*
 * Converts C++ source text into C# text in two passes over a mutable list of lines.
 * ConvertCPlusCode runs the main pass. It walks the list with a cursor and sorts each line into
 * one of several kinds: preprocessor directive, template header, using directive, attribute, brace
 * or block keyword, access specifier, enum member, declaration or statement. Each rewritten line
 * is appended to a StringBuilder. The helpers ConvertMethodHeader, ConvertTypeHeader,
 * ConvertPreprocessorLine and HandleBlockDelimiters share one LineConverterFields object that
 * tracks open blocks, current access and method and enum state, and they may insert or overwrite
 * lines ahead of the cursor so generated C++ text is converted on later iterations. Nested calls
 * continue from a cloned state kept on a static stack. ConvertCPlusCodeFinalPass then runs over
 * main-pass output: it tracks defines and conditions, wraps code in a default namespace, makes
 * verbatim strings and applies per-line final options.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class LineConverter
{
    /// <summary>
    /// Text that replaces "this" in the bodies of operators given an explicit first parameter.
    /// ConvertMethodHeader builds that parameter from the same literal word, so the constant and
    /// that literal must stay equal or the rewritten body would name a parameter that does not
    /// exist.
    /// </summary>
    private const string ImpliedObjectName = "ImpliedObject";

    /// <summary>
    /// Because the stack is static, every nested conversion started during another conversion
    /// pushes on top of the same stack. The long overload only peeks at the top entry, so the
    /// innermost call always sees the state its own caller pushed.
    /// </summary>
    private static readonly Stack<LineConverterFields> StateStack = new Stack<LineConverterFields>();

    /// <summary>
    /// Converts a fragment of code as a nested pass. The caller's state is passed as a copy taken
    /// through Clone, so changes made while converting the fragment do not leak back into the
    /// caller's state.
    /// </summary>
    public static string ConvertCPlusCode(string code, bool insideMethod = true, LineConverterFields state = null, bool updateIndent = false)
    {
        // The try/finally pops the entry even when the conversion throws or returns early on a
        // stop request, so an outer pass never peeks at a state left behind by a finished nested
        // call.
        try
        {
            // A null entry is pushed when no state is supplied. The long overload then treats
            // Peek() as null and builds a fresh LineConverterFields with InsideMethod taken from
            // insideMethod; when a state is supplied, that argument is ignored and the copy's own
            // InsideMethod is used.
            StateStack.Push(state == null ? null : state.Clone);
            // The nested flag is always true here, with no default access, no file name, no
            // partial-class set, no line filter and no macro scope. The call therefore skips the
            // per-file resets, per-line note writing and import header, and returns only the
            // converted body text.
            return ConvertCPlusCode(code, true, updateIndent, insideMethod, false, "", null, null, null);
        }
        finally
        {
            StateStack.Pop();
        }
    }

    /// <summary>
    /// Main pass. The cursor index is advanced inside the per-line try, so every `continue` moves
    /// on to the next line and `index--` followed by `continue` reprocesses a line a helper has
    /// just rewritten. Lines that helpers insert after the cursor extend the loop because its bound
    /// is re-read on each iteration. Flow ends either by `continue` (the line is dropped or was
    /// written by a helper) or at the Insert_Sb_Into_Destination label, where the line and its
    /// comment and attributes are written. A top-level call returns header text plus body; a nested
    /// call returns only the body.
    /// </summary>
    public static string ConvertCPlusCode(string source, bool isNested, bool updateIndent, bool insideMethod,
        bool applyDefaultAccess, string fileName, HashSet<string> partialClasses, NamespaceNeededTypes lineFilter, MacroDefinitions macroScope)
    {
        // Start time for the trace record written at the end. Subtracting two
        // Environment.TickCount values in the default unchecked context gives the elapsed
        // milliseconds.
        int startTicks = Environment.TickCount;
        // Filled and emptied by TrackIncludedFile as include boundaries pass. Its top entry names
        // the file that class and enum headers came from when the origin-note option is on.
        Stack<string> includeOrigins = new Stack<string>();
        StringBuilder output = new StringBuilder();
        // target is where lines are written; output is what is returned. BeginGlobalsClass can
        // redirect target, because it takes it by ref, and class, enum and namespace headers point
        // it back at output.
        StringBuilder target = output;
        // Write position that HandleCommentLine and every FlushPendingLines call share by ref. It
        // carries over from line to line so queued text lands where the last flush left off.
        int insertPosition = 0;
        LineConverterFields state;
        // A nested pass with a stacked state carries on from that copy, so block depth, access and
        // method flags match the point the fragment came from.
        if (isNested && StateStack.Count > 0 && StateStack.Peek() != null)
            state = StateStack.Peek();
        else
        {
            state = new LineConverterFields();
            state.InsideMethod = insideMethod;
        }
        // conditionStates is handed to the conditional-directive tracker. A non-zero count means
        // the cursor is inside a conditional region; the line filter receives that fact, and
        // ConvertPreprocessorLine uses it to warn about defines.
        Stack<LineConverterFields> conditionStates = new Stack<LineConverterFields>();
        // Class and namespace contexts saved alongside conditionStates by the
        // conditional-directive tracker.
        Stack<ClassAndNamespace> conditionClasses = new Stack<ClassAndNamespace>();
        // Queue of text lines, mostly preprocessor and comment lines, that is not written at once.
        // It is flushed before the current line is written, before enum members and template
        // notes, on #endif or #endregion, when a block closes, and at the end of a top-level pass.
        var pendingLines = new List<string>();
        // Text placed before the body in the final result. HandleCommentLine and
        // ImportTracker.GetImports add to it.
        var header = new StringBuilder();
        // A List rather than an array, so helpers can insert generated lines after the cursor.
        // Helpers can also overwrite lines with the "ignore" marker, which drops a line without
        // shifting any indices.
        var lines = new List<string>(StringUtils.SplitLines(source));
        // Only a top-level pass resets the shared singletons and pre-scans macros. A nested pass
        // runs inside an outer conversion and must keep that conversion's class, note and
        // definition state.
        if (!isNested)
        {
            ClassAndNamespace.Current.Reset();
            Macros.ClearPendingProperties(lines);
            LineState.Clear();
            LineState.ResetCoutFormatting();
            Definitions.Reset();
            Macros.ConvertFileLines(lines);
        }
        bool tracing = ConversionProcessRecorder.Enabled;
        // The cursor starts at -1 and is pre-incremented. For a three-line source, iterations run
        // with index 0, 1 and 2; the loop test then finds 2 < 2 false, unless lines were inserted
        // meanwhile.
        int index = -1;

        while (index < (lines.Count - 1))
        {
            // A stop request abandons the pass and returns an empty string. Partial output is
            // discarded, and the public overload's finally still pops its stack entry.
            if (App.WantsToStop)
                return "";

            if (!isNested)
                NoteCollector.StartLine();

            // Per-line values, reset on every iteration. comment holds the inline comment split
            // off the line, attributes holds leading bracket attributes, and the declaration flags
            // steer later conversion steps.
            string comment = "";
            bool hasAttributes = false;
            string attributes = "";
            bool labelFound = false;
            bool isLocalDeclaration = false;
            bool isFieldDeclaration = false;
            string declaredVariable = "";
            // Set when a "} while (...);" line ends an open do block. The block is then closed
            // only after the line has been written.
            bool closesDoWhile = false;

            try
            {
                // The cursor moves before any conversion runs, so a line that throws is logged by
                // the catch and the next iteration moves past it instead of retrying it.
                index++;

                // Copy of the cursor handed by ref to converters that read ahead. Changes they
                // make to it do not move the loop; only ConvertMethodHeader, which also takes
                // index by ref, and the explicit `index--` steps do that.
                int currentIndex = index;
                // Trailing carriage returns are removed so CRLF input compares equal to literal
                // tests such as the "ignore" marker and "using std;".
                string line = lines[index].TrimEnd('\r');

                // "ignore" is the drop marker that this code and its helpers write over lines they
                // have consumed or replaced.
                if (line == "ignore")
                    continue;

                if (!isNested)
                    App._g18(line);

                if (tracing)
                    ConversionProcessRecorder.RecordLineParsed(line, "MainPass", fileName, isNested);

                // Only a top-level pass, or a nested pass that asks for it, takes its indent from
                // the current line; other nested fragments keep the indent of the calling pass.
                if (!isNested || updateIndent)
                    StringUtils.CurrentIndent = StringUtils.GetIndent(line);

                App._g18(line);
                bool skipLine;
                // Keeps includeOrigins in step with the include boundaries it meets and can ask
                // for the boundary line itself to be dropped.
                CodeConversions.TrackIncludedFile(line, includeOrigins, out skipLine);
                if (skipLine)
                    continue;

                bool skipped, passThrough;
                // skipped drops the line. passThrough leaves it untouched: the whole conversion
                // block below is bypassed and the line goes straight to the final write.
                CodeConversions.HandleSpecialLine(line, state.InsideMethod, state.InsideInterface, state.InsideEnum, index, pendingLines, out skipped, out passThrough);
                if (skipped)
                    continue;

                if (!passThrough)
                {
                    // The inline comment is split off before any rewriting, so no conversion
                    // alters comment text. It is added back after the line at the end of the
                    // iteration.
                    LineState.BeginLine();
                    LineComments.SplitOffComment(ref line, out comment);
                    bool appendLine, keepLine;

                    // A true result means the line was recognised as comment-like, and any
                    // template parameters collected so far are discarded. appendLine writes the
                    // line at once, keepLine false drops it, and keepLine true lets conversion
                    // carry on.
                    if (CodeConversions.HandleCommentLine(ref line, pendingLines, header, comment, out appendLine, out keepLine, ref insertPosition, ref state.TemplateDeclaration, null))
                    {
                        state.TemplateTypeParameters = null;
                        if (appendLine)
                            goto Insert_Sb_Into_Destination;
                        if (!keepLine)
                        {
                            // When "using std;" is dropped and the next line is blank, that blank
                            // line is dropped too, so no empty gap is left where the directive
                            // was.
                            if (line == "using std;" && index + 1 < lines.Count && lines[index + 1].Trim().Length == 0)
                                lines[index + 1] = "ignore";

                            continue;
                        }
                    }

                    // Text replacements run before the line is classified, so every test below
                    // sees definitions, constructor calls, types and mapped function calls already
                    // rewritten.
                    Definitions.ReplaceDefinitions(ref line);
                    ConversionMemberReplacer._g2572(ref line, lines, index);
                    ConversionMemberReplacer.ReplaceConstructorCalls(ref line);
                    TypeReplacer._g3468(ref line, false);
                    FunctionCallMapper.ReplaceMappedFunctionCalls(ref line);
                    bool keepFiltered;
                    // The optional filter gets one chance at each line. The line is dropped only
                    // when the filter both handled it and chose not to keep it.
                    if (lineFilter != null && lineFilter.HandleLine(ref line, pendingLines, (conditionStates.Count > 0), out keepFiltered) && !keepFiltered)
                        continue;

                    // ------------------------------------------------------------------------------
                    // PREPROCESSOR
                    // ------------------------------------------------------------------------------

                    if (StringUtils.RegionMatches(line, 0, '#', true))
                    {
                        App._g18(line);

                        bool preprocessorHandled;
                        // state is passed by ref so the conditional-directive tracker can swap in
                        // another state object at directive boundaries. As ConvertPreprocessorLine
                        // is written, handled is always true, so a '#' line never reaches the
                        // statement conversions below.
                        ConvertPreprocessorLine(ref line, ref state, lines, index, conditionStates, conditionClasses, pendingLines, macroScope, ref comment, out preprocessorHandled);
                        if (preprocessorHandled)
                        {
                            if (pendingLines.Count > 0)
                            {
                                // Queued directives are normally written in front of the next
                                // written line. On #endif or #endregion they are flushed at once
                                // so the closing directive is not held back behind later code.
                                if (StringUtils.RegionMatches(line, 0, "#endif", true, true, true)
                                    || StringUtils.RegionMatches(line, 0, "#endregion", true, true, true))
                                {
                                    CodeConversions.FlushPendingLines(pendingLines, target, OutputState.IsOutsideClass(target), ref insertPosition);
                                }
                            }

                            continue;
                        }
                    }

                    // ------------------------------------------------------------------------------
                    // END OF PREPROCESSOR
                    // ------------------------------------------------------------------------------

                    if (CodeAnalysis.IsUnsupportedStatement(line))
                    {
                        // The unsupported statement is commented out and skips all conversions. It
                        // still reaches the final write, where the cleanup step leaves commented
                        // lines alone.
                        NoteCollector.AddNote(ConversionNote._g3173);
                        line = LineComments.CommentOut(line);
                    }
                    else
                    {
                        if (CodeAnalysis.IsTemplateDeclaration(line))
                        {
                            // "template<>" explicit-specialisation headers are dropped with no
                            // state recorded. Any other template header is parsed into
                            // TemplateDeclaration, TemplateTypeParameters and PendingTemplateText,
                            // which the next type or method header uses up; the header line itself
                            // is never written.
                            if (!StringUtils.StartsWithString(StringUtils.Clean(line), "template<>"))
                            {
                                CodeAnalysis.ConvertTemplateDeclaration(line, out state.TemplateDeclaration, out state.TemplateTypeParameters, out state.PendingTemplateText);

                                if (pendingLines.Count > 0)
                                {
                                    CodeConversions.FlushPendingLines(pendingLines, target, OutputState.IsOutsideClass(target), ref insertPosition);
                                }

                                // Notes are written here because a template header never reaches
                                // the normal write step.
                                NoteCollector.WriteNotes(target);
                            }
                            continue;
                        }

                        if (CodeAnalysis.IsUsingDirective(line))
                        {
                            bool keepGoing;
                            // When keepGoing comes back false, the rewritten directive is written;
                            // when it comes back true, the directive is dropped.
                            CodeConversions.HandleUsingDirective(ref line, lines, index, state.CurrentNamespace, out keepGoing);

                            if (!keepGoing)
                                goto Insert_Sb_Into_Destination;

                            continue;
                        }

                        if (StringUtils.RegionMatches(line, 0, '[', true))
                        {
                            App._g18(line);

                            // pick up any [ ] [ ]
                            DeclarationConversions.ExtractLeadingAttributes(ref line, out attributes);

                            // The leading attributes have been split off. If only ";" is left, the
                            // attribute text becomes the whole line and is written without the
                            // separate attribute lines.
                            if (line.Trim() == ";")
                            {
                                line = attributes;
                                attributes = "";
                                goto Insert_Sb_Into_Destination;
                            }

                            // When nothing but the attributes was on the line,
                            // ConvertAttributeLine may combine them with later lines, and its
                            // result is written.
                            if (line.Trim().Length == 0)
                            {
                                CodeConversions.ConvertAttributeLine(ref line, ref attributes, lines, index);
                                goto Insert_Sb_Into_Destination;
                            }

                            // event_source and event_receiver attributes are discarded. Any other
                            // attribute is written on its own line above the converted statement
                            // by the write step.
                            if (StringUtils.IndexOfString(attributes, "event_source") > -1 || StringUtils.IndexOfString(attributes, "event_receiver") > -1)
                            {
                                // leave these - nothing will be done with them
                                attributes = "";
                            }
                            else
                                hasAttributes = true;
                        }

                        if (!state.InsideMethod)
                            StatementTests.FindLabel(ref line, out labelFound);

                        if (!isNested)
                            App._g18(line);

                        // comments begone
                        if (CodeAnalysis.IsIgnoredLine(line))
                            continue;

                        // Get the TYPE
                        bool wasInMethod = state.InsideMethod;
                        // Braces and block keywords such as else, try, do, get and set are handled
                        // first. target is passed by ref because closing a namespace points it
                        // back at output.
                        bool isBlockDelimiter, blockHandled;
                        HandleBlockDelimiters(ref line, state, out isBlockDelimiter, out blockHandled, isNested, ref target, output, lines, index, ref comment, labelFound, pendingLines, ref insertPosition);
                        // blockHandled is set when a closing brace closed a tracked block.
                        // HandleBlockDelimiters has then already written the brace and its
                        // comment.
                        if (blockHandled)
                            continue;

                        if (isBlockDelimiter)
                        {
                            if (wasInMethod && !state.InsideMethod)
                                StatementTests.FindLabel(ref line, out labelFound);
                        }
                        else if (StringUtils.TrimmedEndsWith(line, ';') && line.Trim() == ";")
                        {
                            // A lone ";" outside a method, such as one left after a closing brace,
                            // becomes empty. Inside a method it is kept as an empty statement.
                            if (!state.InsideMethod)
                            {
                                line = "";
                            }
                        }
                        else
                        {
                            string accessName;
                            // Access lines replace the top entry of AccessSpecifiers instead of
                            // pushing, so the stack depth keeps matching the open classes. For
                            // example, "public:" inside a class whose stack holds [private] leaves
                            // [public]. The line itself is dropped, because C# puts access on each
                            // member.
                            if (CodeAnalysis.IsAccessSpecifier(line, out accessName))
                            {
                                state.CurrentAccess = accessName;
                                if (state.AccessSpecifiers.Count > 0)
                                    state.AccessSpecifiers.Pop();
                                state.AccessSpecifiers.Push(state.CurrentAccess);
                                continue;
                            }

                            // Inside an enum, every non-brace line is an enum member. Queued lines
                            // are flushed first to keep their order. A member the converter does
                            // not handle jumps to Finish_Statement and gets only library-call and
                            // rename conversion.
                            if (state.InsideEnum)
                            {
                                if (pendingLines.Count > 0)
                                {
                                    CodeConversions.FlushPendingLines(pendingLines, target, OutputState.IsOutsideClass(target), ref insertPosition);
                                }
                                bool enumHandled;
                                DeclarationConversions.ConvertEnumMembers(line, state, target, hasAttributes, attributes, ref comment, out enumHandled);
                                if (!enumHandled)
                                    goto Finish_Statement;

                                continue;
                            }

                            // These helpers can read ahead; they receive currentIndex by ref.
                            DeclarationConversions._g3867(ref line, lines, index, state, output, ref currentIndex);
                            SpecialLines.ConvertLambdas(ref line, lines, index, ref currentIndex, state, output);

                            //
                            // PIECES
                            //
                            CodeConversions.RemoveStorageSpecifiers(ref line, state.InsideMethod);
                            // Computed once and reused both by the function-pointer test and by
                            // GetLineType, since a method definition is never treated as a
                            // function pointer.
                            bool isMethodBody = BlockSearch.IsMethodDefinition(line, lines, index);
                            bool isFunctionPointer;
                            if (isMethodBody)
                                isFunctionPointer = false;
                            else
                                isFunctionPointer = CodeAnalysis.IsFunctionPointer(line);

                            DeclarationKind statementType;

                            // Inside a method, every line is a statement (Other) except a
                            // function-pointer declaration. Outside a method, the line is
                            // classified as a declaration.
                            if (state.InsideMethod && !isFunctionPointer)
                                statementType = DeclarationKind.Other;
                            else
                            {
                                if (isFunctionPointer)
                                    statementType = DeclarationKind.FunctionPointer;
                                else
                                    statementType = CodeAnalysis.GetLineType(line, isMethodBody, ClassAndNamespace.Current.CurrentClassName(), lines, index, (state.PendingTypeName.Length > 0), attributes);

                                // The value carried in PendingTypeName survives only across consecutive
                                // field declarations; any other kind of statement clears it.
                                if (statementType != DeclarationKind.FieldDeclaration)
                                    state.PendingTypeName = "";

                                // Declaration kinds either jump straight to the write step or
                                // break out with line rewritten for the common conversions further
                                // down.
                                switch (statementType)
                                {
                                    case DeclarationKind.APIDeclaration:
                                    case DeclarationKind.FunctionPointer:
                                    case DeclarationKind.DeclspecProperty:
                                    case DeclarationKind.AbstractMethodHeader:
                                    case DeclarationKind.MethodHeader:
                                    case DeclarationKind.MethodHeaderDeclaration:
                                        // Some declarations are rewritten in place by the skip
                                        // check and then written without header conversion.
                                        if (CodeConversions.IsSkippedDeclaration(ref line, lines, index))
                                            goto Insert_Sb_Into_Destination;

                                        // Template parameters from a preceding template header are
                                        // given to ClassAndNamespace and then cleared, so they
                                        // apply to this one method only.
                                        if (state.TemplateTypeParameters != null)
                                        {
                                            ClassAndNamespace.Current.SetTemplateParameters(state.TemplateTypeParameters);
                                            state.TemplateTypeParameters = null;
                                        }

                                        var inserts = new List<string>();
                                        bool headerHandled, appendHeader, wrapInEndif;
                                        ConvertMethodHeader(ref line, state, ref statementType, applyDefaultAccess, ref target, output, lines, ref index, ref currentIndex, isMethodBody, attributes, isFunctionPointer, ref comment,
                                             out headerHandled, out appendHeader, inserts, out wrapInEndif);

                                        if (inserts.Count > 0)
                                        {
                                            int offset = 0;
                                            foreach (var insert in inserts)
                                            {
                                                offset++;
                                                lines.Insert(index + offset, insert);
                                            }

                                            if (wrapInEndif)
                                            {
                                                // The search starts at the first inserted line. An
                                                // "#endif" is placed after the closing brace of the
                                                // block that follows it when one is found.
                                                int endIndex = BlockSearch.FindClosingBraceLine(lines, index + 1);
                                                if (endIndex > -1)
                                                    lines.Insert(endIndex + 1, "#endif");
                                            }

                                            continue;
                                        }

                                        // The header converter has fully dealt with the line. Its
                                        // notes go to output, not target, and the line is dropped.
                                        if (headerHandled)
                                        {
                                            NoteCollector.WriteNotes(output);
                                            continue;
                                        }

                                        if (appendHeader)
                                            goto Insert_Sb_Into_Destination;

                                        // A function pointer declared inside a method is taken out
                                        // of the method body. It is recorded in PendingFunctionPointers and written
                                        // after the enclosing block closes (see
                                        // HandleBlockDelimiters); it is registered only once per
                                        // name.
                                        if (isFunctionPointer && state.InsideMethod)
                                        {
                                            var pointerDeclaration = line.TrimStart();

                                            // At class depth 0 the duplicate check is not made, so
                                            // every occurrence is queued. Inside a class, a
                                            // declaration already registered on ClassAndNamespace
                                            // is neither registered nor queued again. The line is
                                            // dropped in both cases.
                                            if (ClassAndNamespace.Current.ClassDepth == 0 || !ClassAndNamespace.Current.HasFunctionPointer(pointerDeclaration))
                                            {
                                                ClassAndNamespace.Current.AddFunctionPointer(pointerDeclaration);
                                                state.PendingFunctionPointers.Add(pointerDeclaration);
                                            }
                                            continue;
                                        }
                                        break;
                                    case DeclarationKind.ClassHeader:
                                    case DeclarationKind.StructureHeader:
                                    case DeclarationKind.UnionHeader:
                                        // A type header ends any redirection to a globals class
                                        // and clears per-line state before the header is
                                        // rewritten.
                                        target = output;
                                        LineState.Clear();
                                        ConvertTypeHeader(ref line, state, statementType, lines, index, partialClasses);
                                        if (Options.Preprocessing.IncludeOriginalFileNotes && includeOrigins.Count > 0)
                                            comment = "Type originates from: " + includeOrigins.Peek();
                                        // When the registry reports instance field initializers,
                                        // C++ text is inserted right after the class's opening
                                        // brace: an InstanceFieldsInitialized flag under
                                        // "private:", and, if no default constructor is known, an
                                        // empty one under "public:". The main loop converts this
                                        // text like source lines.
                                        if (TypeRegistry.Instance.HasInstanceFieldInitializers)
                                        {
                                            int insertIndex = LineHelper.NextCodeLine(lines, index + 1);
                                            if (insertIndex > -1 && StringUtils.RegionMatches(lines[insertIndex], 0, '{', true))
                                            {
                                                // The indent is one unit deeper than the header,
                                                // reduced by one unit inside a namespace. For
                                                // example, with a four-space unit and a header
                                                // indented four spaces inside a namespace, eight
                                                // spaces are trimmed back to four.
                                                string indent = StringUtils.GetIndent(line) + Indentation.Indent;
                                                if (ClassAndNamespace.Current.NamespaceDepth > 0 && indent.Length > Indentation.Indent.Length)
                                                    indent = indent.Substring(Indentation.Indent.Length);
                                                // The inserted access lines are C++ text, so the
                                                // access-specifier branch processes them and they
                                                // set CurrentAccess for the members that follow.
                                                insertIndex = insertIndex + 1;
                                                lines.Insert(insertIndex, "private:");
                                                insertIndex = insertIndex + 1;
                                                lines.Insert(insertIndex, indent + "bool InstanceFieldsInitialized = false;");
                                                insertIndex = insertIndex + 1;
                                                lines.Insert(insertIndex, "");
                                                TypeInfo classInfo = TypeRegistry.Instance.CurrentType; // default ctor?
                                                // A null current type is treated as having no
                                                // default constructor, so the empty constructor is
                                                // generated.
                                                if (classInfo == null || !classInfo.HasDefaultConstructor)
                                                {
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, "public:");
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, indent + ClassAndNamespace.Current.CurrentClassName() + "()");
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, indent + "{");
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, indent + "}");
                                                    insertIndex = insertIndex + 1;
                                                    lines.Insert(insertIndex, "");
                                                }
                                                // insertIndex now points at the last line inserted,
                                                // so the initializer lines go after the generated
                                                // members.
                                                TypeRegistry.Instance.InsertInstanceFieldInitializers(lines, insertIndex, indent);
                                            }
                                        }
                                        break;
                                    case DeclarationKind.EnumHeader:
                                        target = output;
                                        // InsideEnum stays set until HandleBlockDelimiters sees
                                        // the enum block close. Until then every non-brace line
                                        // goes to ConvertEnumMembers.
                                        state.InsideEnum = true;
                                        if (StringUtils.RegionMatches(line, 0, "export ", true, true, true))
                                        {
                                            line = StringUtils.ReplaceWholeWords(line, "export ", "", false, true);
                                        }
                                        // A top-level enum gets public when it has no modifier. A
                                        // nested enum gets the access currently in force in its
                                        // class.
                                        if (ClassAndNamespace.Current.ClassDepth == 0)
                                        {
                                            if (!StatementHelper.StartsWithAccessModifier(line))
                                                line = StringUtils.GetIndent(line) + Keywords.Public + " " + line.Trim();
                                        }
                                        else
                                        {
                                            CodeConversions.AddAccessModifier(ref line, state.CurrentAccess, ClassAndNamespace.Current.InStruct, false);
                                        }
                                        // "enum class" and "enum struct" both become a plain enum,
                                        // since C# enums are already scoped.
                                        line = StringUtils.Replace(line, Keywords.Enum + " " + Keywords.Class, Keywords.Enum, false, false, true);
                                        line = StringUtils.Replace(line, Keywords.Enum + " " + Keywords.Struct, Keywords.Enum, false, false, true);
                                        // The name may be empty. For example, "enum { A, B }" has
                                        // no name and is named just below.
                                        state.EnumName = CodeAnalysis.GetEnumName(line);

                                        // An enum without a name gets a generated name, made
                                        // unique through MakeUniqueName, and the name is written into the
                                        // header line so the converted enum is valid C#.
                                        if (state.EnumName.Length == 0)
                                        {
                                            state.EnumName = "AnonymousEnum";
                                            TypeRegistry.Instance.MakeUniqueName(ref state.EnumName);
                                            NoteCollector.AddNote(ConversionNote.EnumsMustBeNamed);
                                            line = StringUtils.Replace(line, Keywords.Enum, Keywords.Enum + " " + state.EnumName, false, false, true);
                                        }

                                        // The block is labelled with the enum's name and the name
                                        // is recorded in ConversionState.EnumNames. Both keep the
                                        // name as it stood before the rename below.
                                        state.Blocks.Push(new CodeBlock(CodeBlockType.EnumBlock, state.EnumName));
                                        ConversionState.EnumNames.Add(state.EnumName);
                                        if (Options.Preprocessing.IncludeOriginalFileNotes && includeOrigins.Count > 0)
                                            comment = "Type originates from: " + includeOrigins.Peek();
                                        string replacement;
                                        // The rename is applied only to the written header; the
                                        // block label and EnumNames keep the C++ name.
                                        if (TypeRenames.TryGetRenamedType(state.EnumName, out replacement))
                                        {
                                            line = StringUtils.ReplaceWholeWords(line, state.EnumName, replacement, false, true);
                                        }
                                        break;
                                    case DeclarationKind.AccessRedeclaration:
                                        NoteCollector.AddNote(ConversionNote.AccessDeclarations);
                                        line = LineComments.CommentOut(line);
                                        goto Insert_Sb_Into_Destination;
                                    case DeclarationKind.FieldDeclaration:
                                        // A template header before a variable cannot be carried
                                        // over. It is discarded with a note so it does not attach
                                        // to a later declaration.
                                        if (state.TemplateDeclaration.Length > 0)
                                        {
                                            state.TemplateDeclaration = "";
                                            NoteCollector.AddNote(ConversionNote.TemplateOnVariable);
                                        }
                                        // With default access on, a field at class depth 0 outside
                                        // an interface is redirected into a globals class, because
                                        // C# has no free variables.
                                        if (applyDefaultAccess && ClassAndNamespace.Current.ClassDepth == 0 && !state.InsideInterface)
                                            OutputState.BeginGlobalsClass(ref target);

                                        // handle extern variables
                                        if (StringUtils.Find(line, Keywords.Extern, 0, false, true) > -1)
                                        {
                                            // extern declarations only refer to a definition
                                            // elsewhere, so they are commented out with a note and
                                            // written.
                                            NoteCollector.AddNote(ConversionNote.ExternVariableDeclarations);
                                            line = LineComments.CommentOut(line);
                                            goto Insert_Sb_Into_Destination;
                                        }

                                        // Whether the field was declared static is measured before
                                        // ConvertVariableDeclaration rewrites the line.
                                        bool hasModifier = StringUtils.IndexOfWholeWord(line, Keywords.Static, 0, true) > -1;
                                        isFieldDeclaration = true;

                                        string unusedType;
                                        DeclarationConversions.ConvertVariableDeclaration(ref line, lines, index, ref currentIndex, ClassAndNamespace.Current.CurrentClassName(), state.PendingTypeName, out declaredVariable, state.CurrentAccess, _g604.None, out unusedType);
                                        // Outside a class, fields that are neither static nor
                                        // const become static. Access is then internal for fields
                                        // that were declared static and public for the rest: "int
                                        // count;" ends up public static, while "static int count;"
                                        // ends up internal static.
                                        if (!hasModifier && StringUtils.IndexOfWholeWord(line, Keywords.Const, 0, true) == -1 && OutputState.IsOutsideClass(target))
                                        {
                                            line = StringUtils.GetIndent(line) + Keywords.Static + " " + line.TrimStart();
                                        }

                                        if (OutputState.IsOutsideClass(target))
                                        {
                                            if (hasModifier)
                                                CodeConversions.AddAccessModifier(ref line, Keywords.Internal, ClassAndNamespace.Current.InStruct, false);
                                            else
                                                CodeConversions.AddAccessModifier(ref line, Keywords.Public, ClassAndNamespace.Current.InStruct, false);
                                        }
                                        else
                                        {
                                            CodeConversions.AddAccessModifier(ref line, state.CurrentAccess, ClassAndNamespace.Current.InStruct, false);
                                        }

                                        // PendingTypeName has been used by
                                        // ConvertVariableDeclaration and is cleared so it does not
                                        // leak into the next line.
                                        state.PendingTypeName = "";

                                        break;
                                    case DeclarationKind.NamespaceAlias:
                                        target = output;
                                        // A namespace alias becomes a using alias. For example,
                                        // "namespace fs = a::b;" becomes "using fs = a.b;".
                                        line = StringUtils.Replace(line, "namespace", "using", false, false, true);
                                        line = line.Replace("::", ".");
                                        goto Insert_Sb_Into_Destination;
                                    case DeclarationKind.NamespaceStatement:
                                        target = output;
                                        string namespaceName = CodeAnalysis.GetNamespaceName(line);

                                        // For an anonymous namespace, the header is commented out,
                                        // its opening brace is marked "ignore" and its closing
                                        // brace becomes a marker comment, so its members are
                                        // converted at the enclosing level.
                                        if (namespaceName.Length == 0)
                                        {
                                            NoteCollector.AddNote(ConversionNote.AnonymousNamespace);
                                            line = LineComments.CommentOut(line);

                                            int openIndex = LineHelper.NextStatementLine(lines, index + 1, true);
                                            if (openIndex > -1 && StringUtils.RegionMatches(lines[openIndex], 0, '{', true))
                                            {
                                                int closeIndex = BlockSearch.FindClosingBraceLine(lines, openIndex);
                                                if (closeIndex > -1)
                                                {
                                                    lines[openIndex] = "ignore";
                                                    lines[closeIndex] = LineComments.CommentStartString + "Dorbevo Anonymous Namespace End";
                                                }
                                            }
                                            goto Insert_Sb_Into_Destination;
                                        }

                                        // Nested namespace headers can be merged into one name
                                        // here, and namespaceName is updated to match.
                                        Copyright_LorriVik_g1011.CombineNestedNamespaces(ref line, lines, index, ref namespaceName);
                                        state.CurrentNamespace = namespaceName;

                                        // A C++17 style header such as "namespace a::b" is written
                                        // as "namespace a.b".
                                        if (namespaceName.Contains("::"))
                                            line = line.Replace("::", ".");

                                        // The namespace block is pushed and entered before the
                                        // line is written, so members that follow see the new
                                        // namespace.
                                        state.Blocks.Push(new CodeBlock(CodeBlockType.NamespaceBlock));
                                        ClassAndNamespace.Current.EnterNamespace(state.CurrentNamespace);

                                        // When TypeRenames._g2414 is None, the namespace is not
                                        // registered with TypeRenames; the header is written
                                        // either way.
                                        if (TypeRenames._g2414 == Copyright_LorriVik_g2401.None)
                                            goto Insert_Sb_Into_Destination;

                                        TypeRenames.AddNamespace(ClassAndNamespace.Current.FullNamespaceName.Replace("::", "."));
                                        goto Insert_Sb_Into_Destination;
                                    default:
                                        // The declaration kind was not recognised but the line
                                        // starts a method body. The method block is entered
                                        // anyway, so the body's lines are converted as statements,
                                        // and a note is added.
                                        if (BlockSearch.IsMethodDefinition(line, lines, index))
                                        {
                                            state.InsideMethod = true;
                                            CodeBlockType blockType;

                                            blockType = CodeBlockType.MethodBlock;

                                            state.Blocks.Push(new CodeBlock(blockType));
                                            NoteCollector.AddNote(ConversionNote.MethodFormatNotRecognized);
                                            goto Insert_Sb_Into_Destination;
                                        }
                                        // Any other unrecognised declaration is written unchanged
                                        // with a note.
                                        NoteCollector.AddNote(ConversionNote.StatementNotRecognized);
                                        goto Insert_Sb_Into_Destination;
                                }
                            }

                            //
                            // LINE
                            //
                            if (statementType == DeclarationKind.Other)
                            {
                                // Statements never carry a pending type name across lines.
                                state.PendingTypeName = "";
                                // Statements that IsHandledStatement rewrites in full are written
                                // at once, skipping every statement conversion below.
                                if (CodeConversions.IsHandledStatement(ref line, state.InsideMethod, lines, index))
                                {
                                    goto Insert_Sb_Into_Destination;
                                }

                                bool isMemberPointer, isRValueReference, lineHandled;
                                // Local declarations inside a method: extern ones and data-member
                                // pointers are commented out, and rvalue references are noted but
                                // written unchanged. The rest go through ConvertLocalDeclaration
                                // and are flagged so later steps treat them as declarations.
                                if (state.InsideMethod && LineHelper.IsCppDeclaration(line, out isMemberPointer, out isRValueReference))
                                {
                                    // handle extern variables
                                    if (StringUtils.Find(line, Keywords.Extern, 0, false, true) > -1)
                                    {
                                        NoteCollector.AddNote(ConversionNote.ExternVariableDeclarations);
                                        line = LineComments.CommentOut(line);
                                        goto Insert_Sb_Into_Destination;
                                    }
                                    if (isMemberPointer)
                                    {
                                        NoteCollector.AddNote(ConversionNote.DataMemberPointer);
                                        line = LineComments.CommentOut(line);
                                        goto Insert_Sb_Into_Destination;
                                    }
                                    if (isRValueReference)
                                    {
                                        NoteCollector.AddNote(ConversionNote.RValueReference);
                                        goto Insert_Sb_Into_Destination;
                                    }
                                    DeclarationConversions.ConvertLocalDeclaration(ref line, lines, index, ref currentIndex, true, state.Blocks.Count, out declaredVariable);
                                    isLocalDeclaration = true;
                                }
                                else if (StatementTests.IsIfStatement(line))
                                {
                                    // An if header puts the pass inside a method and gets braces
                                    // ensured. When SplitTrailingStatement breaks a one-line "if
                                    // (a) b();" into separate lines, the cursor steps back so the
                                    // rewritten header is processed again.
                                    state.InsideMethod = true;
                                    StatementTests.EnsureBraces(lines, index);
                                    // check to see if it's an entire if
                                    bool expandedIf;
                                    CodeAnalysis.SplitTrailingStatement(line, lines, index, CodeBlockType.IfBlock, out expandedIf);
                                    if (expandedIf)
                                    {
                                        // reprocess the line with the interior block
                                        index--;
                                        continue;
                                    }
                                    // The IfBlock waits for its opening brace;
                                    // HandleBlockDelimiters switches its status when the brace
                                    // arrives.
                                    state.Blocks.Push(new CodeBlock(CodeBlockType.IfBlock));
                                }
                                else if (StatementTests.IsElseIfStatement(line))
                                {
                                    state.InsideMethod = true;
                                    // check to see if it's an entire "else if"
                                    bool expandedElseIf;
                                    // else-if headers are split like if headers, but EnsureBraces
                                    // is not called for them.
                                    CodeAnalysis.SplitTrailingStatement(line, lines, index, CodeBlockType.ElseIfBlock, out expandedElseIf);
                                    if (expandedElseIf)
                                    {
                                        // reprocess the line with the interior block
                                        index--;
                                        continue;
                                    }

                                    state.Blocks.Push(new CodeBlock(CodeBlockType.ElseIfBlock));
                                }
                                else if (StatementTests.IsForStatement(line))
                                {
                                    state.InsideMethod = true;
                                    StatementTests.EnsureBraces(lines, index);
                                    bool replaceFor;
                                    string forLine;
                                    // The for header is rewritten and may report a complete
                                    // replacement line in forLine. The for-to-foreach step runs
                                    // before that replacement is applied.
                                    DeclarationConversions.ConvertForLoopHeader(ref line, lines, index, ref currentIndex, output, state, out declaredVariable, out replaceFor, out forLine);
                                    MelteRex.ConvertForToForeach(ref line, lines, index, replaceFor);

                                    if (replaceFor)
                                    {
                                        line = forLine;
                                    }

                                    CodeBlock forBlock = new CodeBlock(CodeBlockType.ForBlock);
                                    state.Blocks.Push(forBlock);
                                }
                                else
                                {
                                    bool isWhile, isDoWhileEnd;
                                    // isWhile marks a while header. isDoWhileEnd marks the "}
                                    // while (...);" that ends a do block.
                                    if (StatementTests.IsWhileStatement(line, out isWhile, out isDoWhileEnd))
                                    {
                                        state.InsideMethod = true;
                                        if (isWhile)
                                        {
                                            bool expandedWhile;
                                            CodeAnalysis.SplitTrailingStatement(line, lines, index, CodeBlockType.WhileBlock, out expandedWhile);
                                            if (expandedWhile)
                                            {
                                                index--;
                                                continue;
                                            }

                                            MelteRex.ConvertRangeForToForeach(ref line, lines, index);
                                            // A while header ending in ';' has an empty body. The
                                            // ';' is moved onto its own indented line inserted
                                            // next, so "while (x--);" becomes "while (x--)"
                                            // followed by "    ;".
                                            if (StringUtils.TrimmedEndsWith(line, ';'))
                                            {
                                                lines.Insert(index + 1, StringUtils.GetIndent(line) + Indentation.Indent + ";");
                                                line = line.TrimEnd(';');
                                            }

                                            StatementTests.EnsureBraces(lines, index);
                                            state.Blocks.Push(new CodeBlock(CodeBlockType.WhileBlock));
                                        }
                                        else if (isDoWhileEnd && state.Blocks.Count > 0 && state.Blocks.Peek().Type == CodeBlockType.DoWhileBlock)
                                        {
                                            // Only counts as a do-while end when the innermost
                                            // open block is a DoWhileBlock; otherwise the line
                                            // goes through the normal statement conversions.
                                            closesDoWhile = true;
                                        }
                                    }
                                    else if (StringUtils.RegionMatches(line, 0, Keywords.Catch, true, false, true))
                                    {
                                        // "catch(...)" becomes a bare "catch", which catches every
                                        // exception in C#.
                                        if (StringUtils.Clean(line) == Keywords.Catch + "(...)")
                                        {
                                            line = StringUtils.GetIndent(line) + Keywords.Catch;
                                        }
                                        else
                                        {
                                            int openParen = line.IndexOf('(');
                                            if (openParen > -1)
                                            {
                                                int closeParen = Brackets.FindClosingBracket(line, openParen);
                                                // The parameter loses any trailing '&', '*' and
                                                // spaces. A parameter that still contains a space
                                                // has a type and a name and is converted as a local
                                                // declaration with a temporary ';'. Otherwise only
                                                // the type is written back: "catch (Error&)" becomes
                                                // "catch (Error)".
                                                string parameter = Brackets.GetBracketContents(line, openParen).TrimEnd('&', '*', ' ');
                                                if (parameter.IndexOf(' ') > -1)
                                                {
                                                    string parameterDeclaration = parameter + ";";
                                                    DeclarationConversions.ConvertLocalDeclaration(ref parameterDeclaration, lines, index, ref currentIndex, false, state.Blocks.Count, out declaredVariable);
                                                    line = StringUtils.ReplaceAt(line, openParen + 1, closeParen - openParen - 1, parameterDeclaration.TrimEnd(';'));
                                                }
                                                else
                                                {
                                                    line = StringUtils.ReplaceAt(line, openParen + 1, closeParen - openParen - 1, parameter);
                                                }
                                            }
                                        }
                                        state.Blocks.Push(new CodeBlock(CodeBlockType.CatchBlock));
                                    }
                                    else
                                    {
                                        // __except blocks get a note and an ExceptBlock.
                                        // HandleBlockDelimiters lets that block type take its
                                        // opening brace without pairing.
                                        if (StringUtils.RegionMatches(line, 0, "__except", true, true, true))
                                        {
                                            NoteCollector.AddNote(ConversionNote.ExceptBlocks);
                                            state.Blocks.Push(new CodeBlock(CodeBlockType.ExceptBlock));
                                            goto Insert_Sb_Into_Destination;
                                        }
                                        if (StringUtils.RegionMatches(line, 0, Keywords.Case, true, false, true))
                                        {
                                            state.InsideMethod = true;
                                            // A case label that follows a non-empty case with no
                                            // break gets a fall-through note, since C# rejects
                                            // implicit fall-through.
                                            if (StatementTests.IsFallThroughFromNonEmptyCase(line, lines, index))
                                            {
                                                NoteCollector.AddNote(ConversionNote.FallThroughFromNonEmptyCase);
                                            }
                                        }
                                        else if (StringUtils.RegionMatches(line, 0, Keywords.Switch, true, false, true))
                                        {
                                            state.InsideMethod = true;
                                            bool expandedSwitch;
                                            CodeAnalysis.SplitTrailingStatement(line, lines, index, CodeBlockType.SwitchBlock, out expandedSwitch);
                                            if (expandedSwitch)
                                            {
                                                index--;
                                                continue;
                                            }

                                            state.Blocks.Push(new CodeBlock(CodeBlockType.SwitchBlock));
                                        }
                                        else if (StringUtils.Clean(line) == Keywords.Default + ":")
                                        {
                                            state.InsideMethod = true;
                                            if (StatementTests.IsFallThroughFromNonEmptyCase(line, lines, index))
                                            {
                                                NoteCollector.AddNote(ConversionNote.FallThroughFromNonEmptyCase);
                                            }
                                        }
                                        else if (CodeAnalysis.IsCompoundStatement(line))
                                        {
                                            // A compound statement is split by
                                            // SplitCompoundStatement, and the current line is not
                                            // written in this iteration.
                                            StatementTests.SplitCompoundStatement(ref line, lines, index);
                                            continue;
                                        }
                                    }
                                }

                                // The current namespace and class qualifiers are stripped from
                                // statements, so "Ns::Cls::x" style references to the enclosing
                                // scope read as plain names.
                                CodeConversions.RemoveQualifier(ref line, ClassAndNamespace.Current.NamespaceQualifier);
                                CodeConversions.RemoveQualifier(ref line, ClassAndNamespace.Current.ClassQualifier);

                                // In an operator given an explicit first parameter, "this" becomes
                                // that parameter's name. For example, "this->x" becomes
                                // "ImpliedObject->x" before the arrow conversions run.
                                if (state.UsesImpliedObject)
                                {
                                    line = StringUtils.ReplaceWholeWords(line, "this", ImpliedObjectName, true, true);
                                    TypeRegistry.Instance.Copyright_LorriVik_g1021(ref line, ImpliedObjectName, isLocalDeclaration);
                                }

                                // A lock-guard statement becomes a lock block. The
                                // ConvertedLockBlock pushed here is closed by the matching closing
                                // brace.
                                if (CodeConversions.ConvertLockGuard(ref line, lines, index))
                                {
                                    state.Blocks.Push(new CodeBlock(CodeBlockType.ConvertedLockBlock));
                                    goto Insert_Sb_Into_Destination;
                                }

                                // Applies per-method reference-parameter data. Anything it queues
                                // in PendingInserts is written when the method closes.
                                MiscConversions._g985(ref line, state._g3948, state.ReferenceParameters, state.PendingInserts);
                                // declaredVariable is the name reported by the declaration
                                // conversion above, or empty.
                                OutputState.ApplyPendingDeclaration(ref line, declaredVariable);

                                CodeConversions.ConvertDeclarationTypes(ref line, false);
                                CodeConversions.ConvertNewExpressions(ref line);

                                // A statement that has no C# counterpart is dropped.
                                if (CodeConversions.IsRemovedStatement(line, lines, index))
                                    continue;

                                CodeConversions.ConvertDeleteStatements(ref line);
                                CodeConversions.ConvertPointerOperators(ref line);

                                // The cout/cin converter, the other cout converter and the
                                // special-statement converter each may write the line themselves.
                                // In that case the pass moves on without the normal write.
                                StandardOutputIntoTerminal.ConvertCoutAndCinStatements(ref line, target, lines, index, closesDoWhile, out lineHandled);
                                if (lineHandled)
                                    continue;

                                CoutConversion.ConvertLine(ref line, target, lines, index, closesDoWhile, out lineHandled);
                                if (lineHandled)
                                    continue;

                                MiscConversions.ConvertSpecialStatement(ref line, lines, ref currentIndex, isLocalDeclaration, out lineHandled);
                                if (lineHandled)
                                    continue;

                                StatementConversions.Copyright_LorriVik_g731(ref line);

                                MiscConversions.ConvertArrowOperators(ref line);
                                MiscConversions.ConvertMathCalls(ref line);
                                MiscConversions._g964(ref line);

                                MiscConversions.ConvertStreams(ref line);

                                DeclarationConversions.Copyright_LorriVik_g3851(ref line);
                                DeclarationConversions._g3862(ref line);
                                DeclarationConversions.Copyright_LorriVik_g3861(ref line);

                                CodeAnalysis.CheckLine(line);

                                CodeConversions.ConvertArrays(ref line);

                                StatementConversions.Copyright_LorriVik_g726(ref line, isLocalDeclaration);

                                CodeConversions.ConvertStringOperations(ref line);

                                // For methods whose return needs special handling, a return line
                                // may be written at once, with SpecialReturnHandled updated by
                                // ref.
                                if (state.MethodHasSpecialReturn)
                                {
                                    bool appendNow;
                                    CodeConversions.ConvertReturnStatement(ref line, target, ref state.SpecialReturnHandled, out appendNow);
                                    if (appendNow)
                                        goto Insert_Sb_Into_Destination;
                                }
                            }

                            // Macro replacement is skipped for the declaration kinds that
                            // IsExcludedFromMacroReplacement lists.
                            if (!CodeAnalysis.IsExcludedFromMacroReplacement(statementType))
                            {
                                Macros.ConvertStatement(ref line, isFieldDeclaration);
                            }

                            // Add comments? Do this last
                            switch (statementType)
                            {
                                // Property conversion runs for statements, fields and method
                                // headers that came back from ConvertMethodHeader without being
                                // diverted.
                                case DeclarationKind.Other:
                                case DeclarationKind.MethodHeader:
                                case DeclarationKind.FieldDeclaration:
                                    PropertyConversions.ConvertProperty(ref line, statementType == DeclarationKind.MethodHeader, state.CurrentNamespace, "");
                                    break;
                            }

                            if (statementType == DeclarationKind.Other && StringUtils.RegionMatches(line, 0, Keywords.Return, true, false, true) && state.MethodReturnConversion != null)
                            {
                                // Only statements that start with return and sit in a method with
                                // a return conversion get here. The value between "return" and the
                                // final ';' is converted; for example, "return x;" passes "x", and
                                // the line is rebuilt only when the conversion reports a change.
                                int returnIndex = StringUtils.IndexOfString(line, Keywords.Return);
                                if (returnIndex > -1)
                                {
                                    string returnValue = line.Substring(returnIndex + Keywords.Return.Length).TrimStart().TrimEnd(';', ' ');
                                    if (state.MethodReturnConversion.ConvertReturnValue(ref returnValue, false))
                                    {
                                        line = StringUtils.GetIndent(line) + Keywords.Return + " " + returnValue + ";";
                                    }
                                }
                            }

                            // Operator, file-scope-variable and this-reference conversions run for
                            // every kind of line that reaches this point.
                            CodeConversions.ConvertOperators(ref line);
                            GenericConversions.ConvertFileScopeVariables(ref line, state.DefinedFileScopeVariables);
                            GenericConversions.ConvertThisReferences(ref line, Keywords.This);
                            // Statement-end and base-class-call conversions apply only to
                            // statements and fields, not to headers.
                            if (statementType == DeclarationKind.Other || statementType == DeclarationKind.FieldDeclaration)
                            {
                                GenericConversions._g890(ref line);
                                // Diagnostic recording of lines, types and statements is switched
                                // on by an App flag.
                                if (App.Copyright_LorriVik_g21)
                                {
                                    Diagnostics.RecordLine(line);
                                    Diagnostics.RecordTypes(line);
                                    if (statementType == DeclarationKind.Other)
                                        Diagnostics.RecordStatements(line);
                                }
                                MiscConversions._g987(ref line);
                                CodeConversions.ConvertBaseClassCalls(ref line, ClassAndNamespace.Current.BaseClasses, state.IsStaticMethod, "", isLocalDeclaration || isFieldDeclaration);
                                CodeConversions.ConvertStatementEnd(ref line, state.IsStaticMethod);
                            }

                            if (statementType == DeclarationKind.Other || statementType == DeclarationKind.FieldDeclaration)
                            {
                                // Member conversions run in two passes, one before and one after
                                // the changes made through ConvertLiterals in between; either pass can blank
                                // the line to "ignore", which drops it.
                                if (TypeRegistry.Instance.Copyright_LorriVik_g931)
                                {
                                    // First member-conversion pass. A line turned into "ignore" is
                                    // dropped here.
                                    bool ignoreFirst;
                                    ApplyMemberConversions(ref line, state, statementType, isLocalDeclaration, out ignoreFirst, true);
                                    if (ignoreFirst)
                                        continue;
                                    if (!state.InsideInterface && statementType == DeclarationKind.Other)
                                        ApplyMemberReplacements(ref line, statementType, isLocalDeclaration, state.DefinedFileScopeVariables, true);
                                }
                            }

                            // Literal conversion runs between the two member passes, for every
                            // declaration kind.
                            CodeConversions.ConvertLiterals(ref line);

                            if (statementType == DeclarationKind.Other || statementType == DeclarationKind.FieldDeclaration)
                            {
                                ArrayConversions.ConvertLocalArrays(ref line, state.MethodName, state._g3953);
                                bool ignoreSecond;
                                // Second member pass. The drop check tests the line text itself
                                // rather than ignoreSecond; both are set together by
                                // ApplyMemberConversions.
                                ApplyMemberConversions(ref line, state, statementType, isLocalDeclaration, out ignoreSecond, false);
                                if (line == "ignore")
                                    continue;
                                if (!state.InsideInterface && statementType == DeclarationKind.Other)
                                    ApplyMemberReplacements(ref line, statementType, isLocalDeclaration, state.DefinedFileScopeVariables, false);
                                CodeConversions.ConvertReferences(ref line);
                                CodeConversions.ConvertNullChecks(ref line);
                                CodeConversions.ConvertSizeOf(ref line);
                                MiscConversions._g969(ref line);
                                MiscConversions._g967(ref line);
                                StatementConversions._g743(ref line);
                            }

                            // Call-operator conversion runs for every kind;
                            // state.IsExplicitInterfaceImplementationInvoke controls how the calls
                            // are rewritten.
                            CodeConversions.ConvertCallOperatorCalls(ref line, state.IsExplicitInterfaceImplementationInvoke);
                            StatementConversions._g742(ref line);

                            if (statementType == DeclarationKind.Other)
                            {
                                CodeConversions.ConvertThrowString(ref line);
                                // When a statement becomes a delegate, TryConvertDelegate writes
                                // it to target itself.
                                if (MiscConversions.TryConvertDelegate(ref line, target))
                                    continue;
                                CodeConversions.ConvertMoveAndSwapCalls(ref line);
                            }

                            // With target-typed new on, the repeated type after new is removed
                            // from declarations only.
                            if ((isLocalDeclaration || isFieldDeclaration) && Options._g912.UseTargetTypedNew)
                                StatementHelper.RemoveTypeAfterNew(ref line);

                            Finish_Statement:
                            CodeConversions.ConvertLibraryCalls(ref line);
                            TypeRenames.ApplyRenames(ref line);
                        }
                    }
                }

                // Reached by normal flow, by passThrough lines and by every goto above. Empty
                // lines and commented-out lines skip the cleanup and import recording.
                Insert_Sb_Into_Destination:
                // final cleanup
                // =============================================================================================
                if (line.Length > 0 && !StringUtils.RegionMatches(line, 0, LineComments.CommentStartString, true, true, true))
                {
                    MiscConversions.ConvertFinalLine(ref line);
                    Copyright_LorriVik_g2956._g2978(ref line);

                    // Imports are recorded unless the line goes to a globals target while the
                    // single-globals-file option is on; the App flag overrides that exception.
                    if (App.Copyright_LorriVik_g21 || !OutputState.IsOutsideClass(target) || !Options._g1023.KeepGlobalsInASingleFile)
                        state.ImportTracker.RecordImports(ref line);
                }
                // append the converted statement start
                if (pendingLines.Count > 0)
                {
                    // Queued lines are flushed before the current line, so preprocessor and
                    // comment lines keep their place ahead of the code that followed them.
                    CodeConversions.FlushPendingLines(pendingLines, target, OutputState.IsOutsideClass(target), ref insertPosition);
                }

                // Only a top-level pass writes notes per line; a nested pass leaves its notes for
                // the caller to write.
                if (!isNested)
                    NoteCollector.WriteNotes(target);

                if (hasAttributes)
                {
                    // Each attribute goes on its own line above the statement, at the statement's
                    // indent plus one unit when the target is outside a class.
                    foreach (var attributeLine in _g154.Copyright_LorriVik_g156(attributes))
                    {
                        if (OutputState.IsOutsideClass(target))
                            target.Append("\r\n" + Indentation.Indent + StringUtils.GetIndent(line) + attributeLine);
                        else
                            target.Append("\r\n" + StringUtils.GetIndent(line) + attributeLine);
                    }
                }

                // TryWriteLine may write the line itself. Otherwise a line break goes before the
                // line only when target already has text, so output never starts with a blank
                // line. Outside a class a non-empty line gets one extra indent unit.
                if (!SpecialLines.TryWriteLine(ref line, target, state))
                {
                    if (OutputState.IsOutsideClass(target) && line.Length > 0)
                    {
                        target.Append((target.Length > 0 ? "\r\n" : "") + Indentation.Indent + line);
                    }
                    else
                    {
                        target.Append((target.Length > 0 ? "\r\n" : "") + line);
                    }
                }

                // append the inline comment
                if (comment.Length > 0)
                {
                    // The inline comment split off earlier is put back after the converted text on
                    // the same line.
                    target.Append(" " + LineComments.CommentStartString + comment);
                }

                // The "} while (...);" line has been written, so the do block is now closed
                // through PopBracket, and the block depth is set as the closing-brace path does.
                if (closesDoWhile && state.Blocks.Count > 0)
                {
                    bool closedMethod, closedClass, closedBlock, closedEnum, closedNamespace;
                    BracketHelper.PopBracket(state, lines, index, false, out closedMethod, out closedClass, out closedBlock, out closedEnum, out closedNamespace);

                    TypeRegistry.Instance.SetBlockDepth(state.Blocks.Count + 1);
                }
            }
            catch (Exception ex)
            {
                // An exception on one line is logged into target and the loop carries on with the
                // next line.
                NoteCollector.LogException(target, isNested, ex);
            }
        }

        if (!isNested)
        {
            // At the end of a top-level pass, inserts still pending and queued lines are written,
            // so nothing queued is lost.
            AppendPendingInserts(target, state.PendingInserts);

            if (pendingLines.Count > 0)
            {
                CodeConversions.FlushPendingLines(pendingLines, target, OutputState.IsOutsideClass(target), ref insertPosition);
            }
        }

        if (tracing)
            ConversionProcessRecorder.RecordConversionTime(fileName, Environment.TickCount - startTicks, "MP");

        // A nested pass returns only its body; the header and import block belong to the top-level
        // result.
        if (isNested)
            return output.ToString();

        // The import block built by ImportTracker goes after any header text already collected,
        // separated by one line break.
        var trailer = state.ImportTracker.GetImports(header);
        if (trailer.Length > 0)
        {
            if (header.Length == 0)
                header.Append(trailer);
            else
                header.Append("\r\n" + trailer);
        }

        // With a header, the result is the header, a blank line, and the body with leading line
        // breaks trimmed. With a header but no body, the header is returned only when the App flag
        // is set; otherwise the result is empty.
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
    /// Clears everything that belongs to one method. HandleBlockDelimiters calls it when a block or
    /// a method closes, so the next method starts with no leftover name, return conversion,
    /// special-return flags or destructor flag.
    /// </summary>
    private static void ResetMethodState(LineConverterFields state)
    {
        ClassAndNamespace.Current.ClearMethodState();

        state.InsideMethod = false;
        state.UsesImpliedObject = false;
        state.MethodName = "";
        state.IsExplicitInterfaceImplementationInvoke = false;
        state._g3942 = false;
        state.IsStaticMethod = false;
        state.MethodHasSpecialReturn = false;
        state.SpecialReturnHandled = false;
        state.IsDestructor = false;
        state.MethodReturnConversion = null;
        // Per-method list read by ConvertLocalArrays and IsArrayInitializerDefinition. It is
        // emptied so entries from one method do not match names in the next.
        state._g3953.Clear();

        LineState.ResetCoutFormatting();
    }

    /// <summary>
    /// Writes each queued insert on its own line after one blank line, then empties the set so the
    /// same text is not written twice. The order is the set's enumeration order.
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
    /// Applies member replacements for the current class, then for each entry in BaseClassNames, then the
    /// remaining class-wide replacements. The declaration flag is set for local declarations and
    /// for fields.
    /// </summary>
    private static void ApplyMemberReplacements(ref string line, DeclarationKind statementType, bool isLocalDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
        TypeRegistry.Instance.ConvertMemberReferences(ref line, ClassAndNamespace.Current.CurrentClassName(), false, (isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration), usages, firstPass);
        // Base-class replacements are tried only inside a class, and a null BaseClassNames list is
        // skipped.
        if (ClassAndNamespace.Current.CurrentClassName().Length > 0)
        {
            var classNames = TypeRegistry.Instance.BaseClassNames;
            if (classNames != null)
            {
                foreach (var className in classNames)
                {
                    TypeRegistry.Instance.ConvertMemberReferences(ref line, className, true, isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, usages, firstPass);
                }
            }
        }
        // After the current class and its bases, local-member, type-member and enum-member
        // references are converted in that order, each with the same declaration flag and pass
        // marker.
        TypeRegistry.Instance.ConvertLocalMemberReferences(ref line, ClassAndNamespace.Current.CurrentClassName(), isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, usages, firstPass);
        TypeRegistry.Instance.ConvertTypeMemberReferences(ref line, ClassAndNamespace.Current.CurrentClassName(), ClassAndNamespace.Current.BaseClasses, (isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration), usages, firstPass);
        TypeRegistry.Instance.ConvertEnumMemberReferences(ref line, ClassAndNamespace.Current.CurrentClassName(), isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, usages, firstPass);
    }

    /// <summary>
    /// Runs the qualified-name conversions for the current class, then for each base class, then
    /// local and static names, and statement names for plain statements only. ignoreLine reports
    /// whether any of them turned the line into the "ignore" drop marker; the caller drops such a
    /// line.
    /// </summary>
    private static void ApplyMemberConversions(ref string line, LineConverterFields state,
        DeclarationKind statementType, bool isLocalDeclaration, out bool ignoreLine, bool firstPass)
    {
        TypeRegistry.Instance.ConvertQualifiedNames(ref line, ClassAndNamespace.Current.CurrentClassName(), false,
            isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, firstPass);
        if (ClassAndNamespace.Current.CurrentClassName().Length > 0)
        {
            var classNames = TypeRegistry.Instance.BaseClassNames;
            if (classNames != null)
            {
                foreach (var className in classNames)
                {
                    TypeRegistry.Instance.ConvertQualifiedNames(ref line, className, true, isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, firstPass);
                }
            }
        }
        TypeRegistry.Instance.ConvertQualifiedLocalNames(ref line, ClassAndNamespace.Current.CurrentClassName(),
            isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, firstPass);
        TypeRegistry.Instance.ConvertQualifiedStaticNames(ref line, ClassAndNamespace.Current.CurrentClassName(),
            isLocalDeclaration || statementType == DeclarationKind.FieldDeclaration, firstPass);
        // Statement-level qualified names only apply to plain statements, where isLocalDeclaration
        // decides how a declaration on the line is treated.
        if (statementType == DeclarationKind.Other)
        {
            TypeRegistry.Instance.ConvertQualifiedStatementNames(ref line, ClassAndNamespace.Current.CurrentClassName(), isLocalDeclaration, firstPass);
        }

        if (line == "ignore")
        {
            ignoreLine = true;
            return;
        }

        ignoreLine = false;
    }

    /// <summary>
    /// Final pass over main-pass output. It walks the lines with the same "ignore" marker
    /// convention and, when the App flag is set, keeps going after the last line to append pending
    /// method implementations. Top-level #define and #undef lines are collected and dropped.
    /// Defines tested by an #if are put back at the top of the result. Each remaining line gets the
    /// final conversions, optional default-namespace wrapping and verbatim-string rewriting. When
    /// ignoreLineLimit is false, App may end the pass early after a number of code lines.
    /// </summary>
    public static string ConvertCPlusCodeFinalPass(string source, HashSet<string> partialClasses, string fileName, bool ignoreLineLimit = false)
    {
        int startTicks = Environment.TickCount;
        var output = new StringBuilder();

        // Pending method implementations are reset at the start of each file only when the App
        // flag is set.
        if (App.Copyright_LorriVik_g21)
            MethodImplementations.Reset();

        // A trailing comment reported by ExtractInlineComment. It is written after the line unless
        // that line has its own comment, and ExtractInlineComment overwrites it each time it runs.
        string trailingComment = "";
        // Set when ExtractInlineComment reports that the next line continues this one. The next
        // line that reaches that call is then appended without a line break.
        bool joinNextLine = false;
        // Position handed by ref to helpers that read ahead or append lines. The loop itself
        // advances index.
        int cursor = -1;

        // Text of every #if and #elif condition seen so far, later #defines are checked against
        // it.
        var conditions = new List<string>();  // #if conditions
        // #define and #undef lines taken out of the output at nesting depth 0, each kept once.
        var defines = new HashSet<string>();  // accumulated #defines
        // The defines that some later #if or #elif condition names. Only these are written back,
        // at the top of the result.
        var usedDefines = new HashSet<string>();  // #defines used by #if conditions
        // Depth of #if nesting. #define and #undef lines are collected only at depth 0; deeper
        // ones stay in place.
        int conditionDepth = 0;
        var lines = new List<string>(StringUtils.SplitLines(source));
        // Namespaces with no real content are blanked before the loop, so they never reach the
        // namespace or indent logic below.
        IgnoreEmptyNamespaces(lines);
        Macros.RemoveProcessOnlyBlocks(lines);
        bool namespaceFound = false;
        bool namespaceAdded = false;
        // Counts code lines for the App line limit; comments and blank lines are not counted.
        int lineCount = 0;

        bool tracing = ConversionProcessRecorder.Enabled;
        int index = -1;

        // Once the last line is done, the loop keeps running while the App flag is set and
        // implementations are pending. AppendPending adds them to lines, and the next iteration
        // moves the cursor onto them.
        while (index < (lines.Count - 1) || (App.Copyright_LorriVik_g21 && MethodImplementations.HasPending))
        {
            if (App.WantsToStop)
                return "";

            if (index < (lines.Count - 1))
            {
                index = index + 1;
                cursor = index;
            }
            else if (App.Copyright_LorriVik_g21 && index == (lines.Count - 1) && MethodImplementations.HasPending)
            {
                MethodImplementations.AppendPending(lines, ref cursor, partialClasses);
                continue;
            }

            string line = lines[index].TrimEnd('\r');

            // Lines blanked by IgnoreEmptyNamespaces or by helpers are skipped before any note or
            // trace is recorded.
            if (line == "ignore")
                continue;

            if (tracing)
                ConversionProcessRecorder.RecordLineParsed(line, "FinalPass", fileName, false);

            NoteCollector.StartLine();

            bool joinLine = false;
            string comment = "";

            try
            {
                bool isComment = false;
                // Blank lines skip every conversion and go straight to the append step. Lines with
                // one visible character, such as a lone brace, skip the inner conversions but
                // still get namespace indent, the final line conversion and FinalizeLine.
                if (line.Trim().Length != 0)
                {
                    if (line.Trim().Length > 1)
                    {
                        // Without the App flag, a method whose implementation could not be found
                        // was marked in the main pass. HandleMissingImplementation may consume
                        // that line. If it reports notFound, a note is written and the line is
                        // appended as it is.
                        if (!App.Copyright_LorriVik_g21)
                        {
                            bool notFound;
                            if (MethodImplementations.HandleMissingImplementation(ref line, lines, ref cursor, out notFound))
                            {
                                continue;
                            }

                            if (notFound)
                            {
                                NoteCollector.AddNote(ConversionNote.MethodImplementationNotFound);
                                NoteCollector.WriteNotes(output);
                                line = StringUtils.FinalizeLine(line);
                                goto Append_Line;
                            }
                        }

                        // The flag set by the previous line's inline-comment split applies to this
                        // line only, then is cleared.
                        if (joinNextLine)
                        {
                            joinLine = true;
                            joinNextLine = false;
                        }

                        bool stop;
                        // ExtractInlineComment separates the trailing comment and may ask for the
                        // line to be appended with no further conversion.
                        StatementTests.ExtractInlineComment(ref line, out trailingComment, out stop, out joinNextLine);
                        if (stop)
                        {
                            goto Append_Line;
                        }

                        // Comment lines either are dropped when _g1062 returns true or are
                        // converted as comments, which keeps them out of all the code conversions
                        // below.
                        if (StringUtils.RegionMatches(line, 0, LineComments.CommentStartString, true, true, true))
                        {
                            if (StatementTests._g1062(lines, line, index))
                            {
                                continue;
                            }

                            isComment = true;
                            SpecialCaseLines.ConvertComment(ref line, ref comment);
                        }
                        else
                        {
                            // When the App line limit applies, _g68 gets each new code-line count;
                            // a true result stops the loop, and the output built so far is still
                            // finished normally.
                            if (!ignoreLineLimit && App._g19)
                            {
                                if (App._g68(lineCount = lineCount + 1, output))
                                    break;
                            }

                            App._g18(line);

                            // Preprocessor lines get special bookkeeping and then skip the
                            // remaining code conversions.
                            if (line.IndexOf('#') > -1 &&
                                StringUtils.RegionMatches(line, 0, '#', true))
                            {
                                var isDefine = StringUtils.RegionMatches(line, 0, "#define ", true, true, true);
                                var isUndef = (!isDefine && StringUtils.RegionMatches(line, 0, "#undef ", true, true, true));
                                if (isDefine || isUndef)
                                {
                                    // A top-level #define or #undef is kept in place, with a note,
                                    // when its macro name appears as a whole word in an earlier
                                    // #if or #elif condition, since moving it would change that
                                    // test. For example, "#if FOO" followed by "#define FOO 1"
                                    // keeps the define and adds the note.
                                    if (conditionDepth == 0)
                                    {
                                        var usedBefore = false;
                                        string macroName;
                                        if (isDefine)
                                            macroName = StringUtils.NextIdentifier(line.TrimStart().Substring("#define ".Length), 0);
                                        else
                                            macroName = StringUtils.NextIdentifier(line.TrimStart().Substring("#undef ".Length), 0);

                                        foreach (var existing in conditions)
                                        {
                                            if (StringUtils.IndexOfWholeWord(existing, macroName, 0, true) > -1)
                                            {
                                                usedBefore = true;
                                                break;
                                            }
                                        }

                                        if (usedBefore)
                                        {
                                            NoteCollector.AddNote(ConversionNote.TestForThisDefineOccursBeforeTheDefine);
                                            NoteCollector.WriteNotes(output);
                                        }
                                        else
                                        {
                                            // Otherwise the directive is recorded once and dropped
                                            // from the output; it comes back at the top of the
                                            // result only if a later condition names it.
                                            if (!defines.Contains(line.TrimStart()))
                                                defines.Add(line.TrimStart());

                                            continue;
                                        }
                                    }
                                }
                                else if (StringUtils.RegionMatches(line, 0, "#if ", true, true, true) || StringUtils.RegionMatches(line, 0, "#elif ", true, true, true))
                                {
                                    // The condition is everything after the first space. For
                                    // example, "#if defined(A) && B" gives "defined(A) && B".
                                    // #elif adds its condition but does not change the depth.
                                    int spaceIndex = line.TrimStart().IndexOf(' ');
                                    string condition = line.TrimStart().Substring(spaceIndex + 1).Trim();

                                    conditions.Add(condition);

                                    if (StringUtils.RegionMatches(line, 0, "#if ", true, true, true))
                                        conditionDepth = conditionDepth + 1;

                                    // The first recorded define that this condition names and that
                                    // is not yet marked used is marked used; the break means at
                                    // most one define is marked per condition line.
                                    foreach (var define in defines)
                                    {
                                        string defineName = StringUtils.NextIdentifier(define.Substring(StringUtils.RegionMatches(define, 0, "#undef ", true, true, true) ? "#undef ".Length : "#define ".Length), 0);
                                        if (StringUtils.IndexOfWholeWord(condition, defineName, 0, true) > -1 && !usedDefines.Contains(define))
                                        {
                                            usedDefines.Add(define);
                                            break;
                                        }
                                    }
                                }
                                else if (StringUtils.RegionMatches(line, 0, "#endif", true, true, true) && conditionDepth > 0)
                                {
                                    // #endif lowers the depth but never below zero, so an
                                    // unmatched #endif cannot make later defines count as nested.
                                    conditionDepth = conditionDepth - 1;
                                }

                                line = StringUtils.FinalizeLine(line);
                                goto Append_Line;
                            }

                            // The inline comment is split off before the code conversions, so they
                            // never rewrite comment text.
                            LineComments.SplitOffComment(ref line, out comment);
                            // Classes the main pass found declared more than once are marked
                            // partial here.
                            MarkPartialClass(ref line, partialClasses);

                            // With a default namespace set, the first line that starts with
                            // "namespace " ends the search. Otherwise the first line containing "
                            // class ", " struct ", " interface ", " enum " or " delegate " (with a
                            // space before it, as after an access modifier) opens the default
                            // namespace just before it.
                            if (Options._g1023.DefaultNamespace.Length > 0 && !namespaceFound)
                            {
                                var trimmed = line.TrimStart();
                                if (StringUtils.StartsWithString(trimmed, "namespace "))
                                {
                                    namespaceFound = true;
                                }
                                else if (StringUtils.IndexOfString(trimmed, " class ") > -1 || StringUtils.IndexOfString(trimmed, " struct ") > -1 || StringUtils.IndexOfString(trimmed, " interface ") > -1 || StringUtils.IndexOfString(trimmed, " enum ") > -1 || StringUtils.IndexOfString(trimmed, " delegate ") > -1)
                                {
                                    output.Append("\r\n" + "namespace " + Options._g1023.DefaultNamespace);
                                    output.Append("\r\n" + "{");
                                    namespaceFound = true;
                                    namespaceAdded = true;
                                }
                            }

                            // Lines carrying the orphaned-implementation marker that
                            // ConvertMethodHeader puts in comments may be moved by
                            // HandleOrphanedImplementation, in which case they are not written
                            // here.
                            if (comment.Contains("Dorbevo Orphaned Method Implementation") &&
                                MethodImplementations.HandleOrphanedImplementation(ref line, ref comment, lines, index))
                            {
                                continue;
                            }

                            // Final code conversions run in a fixed order: keywords, renames,
                            // _g2653 and LineHelper rewriting, literals, then removal of mangled
                            // postfixes.
                            TargetKeywords._g2495(ref line);

                            TypeRenames.ApplyRenames(ref line);

                            _g2653.Copyright_LorriVik_g2686(ref line);

                            LineHelper._g3209(ref line);

                            CodeConversions.ConvertLiterals(ref line);

                            ConversionMemberReplacer.RemoveManglePostfix(ref line);

                            // When _g3223 returns true, the line is not written here.
                            if (LineHelper._g3223(line, lines, ref cursor, comment))
                            {
                                continue;
                            }

                            Options.FinalPass._g1124(ref line);
                            NoteCollector.WriteNotes(output);
                        }
                    }

                    // Once the default namespace has been opened, every non-blank line that
                    // follows is indented one unit, including lone braces.
                    if (namespaceAdded)
                        line = Indentation.Indent + line;
                    if (!isComment)
                        Options.FinalPass.ConvertLine(ref line, lines, index, false);

                    line = StringUtils.FinalizeLine(line);
                    // Verbatim-string rewriting: each literal that contains an escaped backslash
                    // or an escaped quote gets an @ prefix. Escaped backslashes become single ones
                    // and escaped quotes become doubled quotes; for example, "C:\\dir" becomes
                    // @"C:\dir". Literals without those escapes are left alone.
                    if (!isComment && Options.Copyright_LorriVik_g3871.ConvertToVerbatimStrings)
                    {
                        int quoteStart = -1;
                        while ((quoteStart = StringUtils.Find(line, '"', quoteStart + 1)) > -1)
                        {
                            if (App.WantsToStop)
                                return "";

                            // A literal with no closing quote ends the scan for this line.
                            int quoteEnd = StringUtils.FindClosingQuote(line, quoteStart);

                            if (quoteEnd <= -1)
                                break;

                            bool verbatim = false;
                            string literalContents = line.Substring(quoteStart + 1, (quoteEnd - quoteStart - 1));
                            if (StringUtils.IndexOfString(literalContents, "\\\\") > -1)
                            {
                                verbatim = true;
                                literalContents = literalContents.Replace("\\\\", "\\");
                            }

                            if (StringUtils.IndexOfString(literalContents, "\\\"") > -1)
                            {
                                verbatim = true;
                                literalContents = literalContents.Replace("\\\"", "\"\"");
                            }
                            if (verbatim)
                            {
                                // A literal that ends the line is rebuilt and the scan ends there.
                                if (quoteEnd == line.Length - 1)
                                {
                                    line = line.Substring(0, quoteStart) + "@\"" + literalContents + "\"";
                                    break;
                                }

                                string prefix = line.Substring(0, quoteStart) + "@\"" + literalContents + "\"";
                                line = prefix + line.Substring(quoteEnd + 1);
                                // prefix ends with the new closing quote, so setting quoteStart to
                                // its index makes the next search begin after the rewritten
                                // literal.
                                quoteStart = prefix.Length - 1;
                            }
                        }
                    }
                }

                // Reached by normal flow, by directive lines, by lines that ExtractInlineComment
                // stops, and by missing-implementation lines.
                Append_Line:
                if (isComment)
                {
                    line = Options.FinalPass.ConvertComment(line);
                }

                // Runs for every line that gets this far, comments and directives included.
                DeclarationConversions._g3870(ref line);

                // Multi-line final conversions apply only to code lines. ConvertMultiLine may
                // consume the line and move index, taken by ref, past lines it has merged.
                if (!isComment && !StringUtils.RegionMatches(line, 0, '#', true))
                {
                    if (Options.FinalPass._g1099)
                        Options.FinalPass._g1100(line, lines, index);

                    bool lineConsumed;
                    Options.FinalPass.ConvertMultiLine(ref line, lines, ref index, out lineConsumed);
                    if (lineConsumed)
                        continue;

                    Options._g233._g323(ref line, lines, index);
                }

                // The DorbevoGlobalScope prefix is renamed to Globals; lines no longer than the
                // prefix cannot contain it.
                if (line.IndexOf('.') > -1 && line.Length > "DorbevoGlobalScope".Length)
                {
                    // Rewrites only "DorbevoGlobalScope." followed by a member, so a bare scope
                    // name without a dot is left as it is.
                    line = StringUtils.ReplaceWholeWords(line, "DorbevoGlobalScope.", "Globals.", true, true);
                }

                // The first line and any line joined to the previous one are appended without a
                // leading line break.
                if (output.Length == 0 || joinLine)
                    output.Append(line);
                else
                    output.Append("\r\n" + line);

                // A line's own comment takes priority; a pending trailing comment is written only
                // when the line has none.
                if (comment.Length > 0)
                {
                    output.Append(" " + Options.FinalPass.ConvertComment(LineComments.CommentStartString + comment));
                }
                else if (trailingComment.Length > 0)
                {
                    output.Append(" " + trailingComment);
                    trailingComment = "";
                }
            }
            catch
            {
                // A line that throws is logged and not appended, and the loop continues.
                NoteCollector.LogError(output);
            }
        }

        string result = "";
        // The used defines go first, one per line, then a blank line. For example, one used
        // "#define A" gives "#define A\r\n\r\n" in front of the body.
        if (usedDefines.Count > 0)
        {
            foreach (var define in usedDefines)
            {
                result = result + define + "\r\n";
            }
            result += "\r\n";
        }
        result += output.ToString();

        // Without the App flag, the result always ends with a line break before the global
        // replacements run.
        if (!App.Copyright_LorriVik_g21 && !StringUtils.TrimmedEndsWith(result, "\r\n"))
            result += "\r\n";

        StringReplacements.Apply(ref result);

        if (tracing)
            ConversionProcessRecorder.RecordConversionTime(fileName, Environment.TickCount - startTicks, "FP");

        // The closing brace for the default namespace is added after the replacements and the
        // trailing line break, so it is the last text of the result.
        if (namespaceAdded)
        {
            result += "\r\n}";
        }

        // Text for the top of files is added only when a file name was given, so fragment
        // conversions without a name never get it.
        if (fileName.Length > 0 && Options._g233.AddToTopOfFiles.Length > 0)
            return Options._g233.AddToTopOfFiles + result;

        return result;
    }

    /// <summary>
    /// Converts a method, operator, property or function-pointer header and sets the method state
    /// for the body that follows. The caller reads the out flags. inserts holds lines to put after
    /// the cursor, and the header is then dropped. headerHandled means the header is consumed, and
    /// appendLine means it should be written at once. When none of these is set, the rewritten
    /// header comes back in line for the common conversions. When a body follows, MethodName,
    /// InsideMethod, a MethodBlock, IsStaticMethod and MethodReturnConversion are set for it.
    /// </summary>
    private static void ConvertMethodHeader(ref string line, LineConverterFields state, ref DeclarationKind statementType,
        bool applyDefaultAccess, ref StringBuilder target, StringBuilder output, List<string> lines,
        ref int lineIndex, ref int currentIndex, bool isMethodBody, string attributes, bool isFunctionPointer, ref string comment, out bool headerHandled, out bool appendLine,
        List<string> inserts, out bool wrapInEndif)
    {
        headerHandled = false;
        appendLine = false;
        wrapInEndif = false;

        // A header that cannot be converted is commented out and written at once. Its inline
        // comment is cleared because the commented line already carries the text.
        if (CodeAnalysis.IsUnconvertibleMethod(line))
        {
            appendLine = true;
            line = LineComments.CommentOut(line);
            comment = "";
            return;
        }

        // Old-style parameter lists are rewritten first, and the declaration kind may change with
        // them.
        CodeConversions.ConvertOldStyleParameters(ref line, ref statementType, lines, lineIndex);
        bool isOrphan = MethodImplementations.IsOrphanedDefinition(statementType, line);
        // An orphaned implementation handled by IsDuplicateDefinition produces no output here.
        if (isOrphan && CodeAnalysis.IsDuplicateDefinition(line, lines, lineIndex))
        {
            // An orphaned implementation that IsDuplicateDefinition reports as a duplicate is
            // consumed without output.
            headerHandled = true;
            return;
        }
        // Non-orphan, non-pointer headers at class depth 0 with default access on go into the
        // globals class. Orphans are written to output, because the final pass moves them using
        // the marker added below.
        if (applyDefaultAccess && ClassAndNamespace.Current.ClassDepth == 0 && !state.InsideInterface && !isOrphan && !isFunctionPointer)
        {
            OutputState.BeginGlobalsClass(ref target);
        }
        else if (isOrphan)
        {
            // An orphan is a definition outside its class body, identified by IsOrphanedDefinition
            // from the declaration kind and the line.
            target = output;
        }

        var className = ClassAndNamespace.Current.CurrentClassName();

        bool alreadyHandled, isPrototype, implementationMissing, suppressAccess;
        // ParseMethodHeader takes the cursor by ref and may move it past lines it consumes; the
        // main loop then resumes from there. It also sets MethodName and the prototype,
        // missing-implementation and suppress-access flags that decide the rest of this method.
        CodeConversions.ParseMethodHeader(ref line, ref statementType, true, lines, ref lineIndex, target, ref currentIndex, isMethodBody, className,
            state.PendingTypeName, attributes, StringUtils.IdentifierEndingAt(state.CurrentNamespace, -1), out alreadyHandled, out isPrototype, out state.MethodName, out implementationMissing, out suppressAccess, inserts, out wrapInEndif, null);
        bool isVirtual = false;
        bool isExplicitInterfaceImplementationInvoke = false;
        bool isImplementingClass = false;

        // The signature is converted only for real definitions: not for headers ParseMethodHeader
        // fully handled, and not for prototypes.
        if (!alreadyHandled && !isPrototype)
        {
            if (isFunctionPointer)
                CodeConversions.ConvertFunctionPointerHeader(ref line, lines, ref currentIndex, state.InsideMethod, false, false, state.CurrentAccess);

            bool unusedFlag;
            string qmarkParameter;
            if (CodeAnalysis.IsFunctionPointer(line) && CodeAnalysis.TryGetFunctionPointerType(line, out qmarkParameter))
            {
                DeclarationConversions.ConvertFunctionPointerDeclaration(ref line, ref qmarkParameter, state, lines, lineIndex,
                ref currentIndex, target, state.CurrentAccess);
            }
            CodeConversions.ConvertMethodSignature(ref line, statementType, true, lines, lineIndex, className, out isPrototype,
                out state.MethodName, out isVirtual, out isImplementingClass, implementationMissing, out state.IsDestructor, out unusedFlag, out isExplicitInterfaceImplementationInvoke);
        }

        if (isExplicitInterfaceImplementationInvoke)
        {
            state.IsExplicitInterfaceImplementationInvoke = true;
        }

        // Inserted lines take priority. The caller inserts them and drops the header, and any
        // state set above stays in place for them.
        if (inserts.Count > 0)
        {
            return;
        }

        if (alreadyHandled)
        {
            headerHandled = true;
            return;
        }

        // isField is true when the header contains the static keyword. It decides IsStaticMethod
        // and the access given outside a class.
        var isField = StringUtils.Find(line, Keywords.Static, 0, false, true) > -1;

        if (!isFunctionPointer && !isVirtual && !suppressAccess)
        {
            CodeConversions.IsPropertyDefinition(lines, lineIndex);

            // When IsArrayInitializerDefinition takes over the header, the index moves back one line so the next
            // iteration handles the line it produced, and the method is not entered.
            if (ArrayConversions.IsArrayInitializerDefinition(lines, lineIndex, isField || (OutputState.IsOutsideClass(target) && !isOrphan), state._g3953,
                state.MethodName, state.CurrentAccess))
            {
                // When the header is taken over as an array initializer, the method is not entered
                // and the cursor steps back one line, so the main loop's next increment returns to
                // this index and converts the line that was produced.
                headerHandled = true;
                state.InsideMethod = false;
                lineIndex = lineIndex - 1;
                return;
            }
        }

        // A method block is entered for every header that is not virtual, not a function pointer
        // and not access-suppressed; this happens before the prototype check.
        if (!isVirtual && !isFunctionPointer && !suppressAccess)
        {
            state.InsideMethod = true;
            state.Blocks.Push(new CodeBlock(CodeBlockType.MethodBlock));
        }

        // Prototypes stop here. A prototype whose implementation is missing is commented out and
        // written; without the App flag it carries a marker with the full class name and method
        // name, which the final pass's HandleMissingImplementation acts on.
        if (isPrototype)
        {
            if (implementationMissing)
            {
                if (App.Copyright_LorriVik_g21)
                {
                    NoteCollector.AddNote(ConversionNote.MethodImplementationNotFound);
                    line = LineComments.CommentOut(line);
                }
                else
                    line = LineComments.CommentOut(line) + "Dorbevo Method Implementation Not Found" + ClassAndNamespace.Current.FullClassName + "-" + state.MethodName;
                appendLine = true;
            }

            return;
        }

        // A static function-pointer header loses static and is no longer counted as a static
        // member.
        if (isField & isFunctionPointer)
        {
            line = StringUtils.ReplaceWholeWords(line, Keywords.Static + " ", "", false, true);
            isField = false;
        }
        state.IsStaticMethod = isField;

        int finalResultLineNumber;
        // The value from _g649 is taken from the header before the main conversion and is passed
        // to the type-replacer step near the end.
        finalResultLineNumber = CodeAnalysis._g649(line);

        var extraLines = new List<string>();
        _g355 methodInfo;
        bool hasExtraLines;
        // The main header rewrite. It fills MethodHasSpecialReturn, the return metadata in
        // methodInfo, _g3942 and any default-argument overload lines in extraLines.
        DeclarationConversions.ConvertMethodHeader(ref line, lines, ref lineIndex, ref currentIndex, target, state.MethodName,
            out state.MethodHasSpecialReturn, extraLines, className,
            ClassAndNamespace.Current.BaseClasses, isVirtual, isField, state.TemplateDeclaration, out state._g3942, isImplementingClass, state.ReferenceParameters, state.CurrentAccess, false, statementType, state, out methodInfo, out hasExtraLines, "");

        // When the base-type check returns true and reports returnfastcall for this method name,
        // override is removed from the header. Only base types whose _g363 flag is set are
        // checked.
        if (StringUtils.IndexOfWholeWord(line, Keywords.Override, 0, true) > -1)
        {
            var baseTypes = ClassAndNamespace.Current.BaseClasses;
            if (baseTypes != null)
            {
                foreach (var baseType in baseTypes)
                {
                    if (baseType._g363)
                    {
                        TypeInfo baseInfo = TypeRegistry.Instance.FindType(baseType.Name, baseType.TemplateArity);
                        bool returnfastcall, returncdecl;
                        if (baseInfo != null && baseInfo._g2937(state.MethodName, App.CurrentLine, out returnfastcall, out returncdecl))
                        {
                            if (returnfastcall)
                            {
                                line = StringUtils.ReplaceWholeWords(line, Keywords.Override + " ", "", false, true);
                            }
                        }
                    }
                }
            }
        }

        string newName;
        RenameKind nameKind;
        // Main entry points keep their names; every other method may be renamed through TryGetRenamedMethod.
        if (!StringUtils.RegionMatches(line, 0, "static void Main(", true, true, true) && !StringUtils.RegionMatches(line, 0, "static int Main(", true, true, true) && !isImplementingClass &&
            TypeRegistry.Instance.TryGetRenamedMethod(out newName, out nameKind))
        {
            // The rename is recorded for later lookups only when its kind is not None. The name is
            // replaced in the header and in MethodName either way.
            if (nameKind != RenameKind.None)
                TypeRegistry.Instance.RegisterRenamedMethod(state.MethodName, nameKind);

            line = StringUtils.ReplaceWholeWords(line, state.MethodName, newName, false, true);
            state.MethodName = newName;
        }

        // Return statements in the body are converted through this object. It is null when the
        // header converter gave no method info.
        if (methodInfo != null)
            state.MethodReturnConversion = new ReturnConversion(methodInfo.Copyright_LorriVik_g146, methodInfo.Copyright_LorriVik_g356, methodInfo._g147, state._g3942);
        else
            state.MethodReturnConversion = null;

        // The orphan marker and method name are appended to the comment, plus ":" and the full
        // namespace inside a namespace; for example, Foo in namespace A becomes marker + "Foo:A".
        // The final pass looks for this marker.
        if (isOrphan)
        {
            comment = comment + "Dorbevo Orphaned Method Implementation" + state.MethodName;
            if (ClassAndNamespace.Current.NamespaceDepth > 0)
            {
                string namespaceSuffix = ":";
                namespaceSuffix += ClassAndNamespace.Current.FullNamespaceName;
                comment = comment + namespaceSuffix;
            }
        }

        // A definition whose implementation is missing is commented out and written at once, with
        // the same marker rule as prototypes.
        if (implementationMissing)
        {
            if (App.Copyright_LorriVik_g21)
            {
                NoteCollector.AddNote(ConversionNote.MethodImplementationNotFound);
                line = LineComments.CommentOut(line);
            }
            else
                line = LineComments.CommentOut(line) + "Dorbevo Method Implementation Not Found" + ClassAndNamespace.Current.FullClassName + "-" + state.MethodName;
            appendLine = true;
            return;
        }

        // The template declaration applies to this header only and is cleared so it does not reach
        // the next declaration.
        state.TemplateDeclaration = "";

        bool isSpecialMember = false;
        // virtual is removed only when the header starts with it and the converter reported the
        // method as virtual.
        if (StringUtils.RegionMatches(line, 0, Keywords.Virtual, true, false, true))
        {
            if (isVirtual)
            {
                line = StringUtils.ReplaceWholeWords(line, Keywords.Virtual + " ", "", false, true);
            }
        }

        // A pure virtual method, one ending "=0;" after cleaning, loses the pure specifier and
        // becomes abstract, except inside an interface where members are abstract by default.
        if (isVirtual && StringUtils.TrimmedEndsWith(StringUtils.Clean(line), "=0;"))
        {
            CodeConversions.RemovePureSpecifier(ref line);
            if (!state.InsideInterface)
                line = StringUtils.GetIndent(line) + Keywords.Abstract + " " + line.Trim();
        }

        if (statementType == DeclarationKind.DeclspecProperty)
        {
            // The property name is the method name without its first three characters; for
            // example, a MethodName of getValue gives Value. Accessor conversion runs only for
            // non-virtual headers.
            var prop_id = state.MethodName.Substring(3);
            if (!isVirtual)
            {
                DeclarationConversions.ConvertPropertyAccessor(ref line, state, prop_id, lines, lineIndex, className, target);
            }

            line = StringUtils.Replace(line, " " + state.MethodName, " " + prop_id, false, false, true);
            // "__property " is removed only when the line also has an inline comment, and that
            // comment is then cleared.
            var index = StringUtils.IndexOfWholeWord(line, "__property ", 0, true);
            if (index > -1 && comment.Length > 0)
            {
                comment = "";
                line = line.Remove(index, ("__property ").Length);
            }
        }
        else if (CodeAnalysis.IsOperatorMethod(line))
        {
            // Operators recognised by IsOperatorMethod are converted by ConvertOperatorMethod. It
            // is told whether the source line returned a reference, which is detected by
            // "&operator" in the cleaned current line.
            isSpecialMember = true;
            bool returnsReference = StringUtils.Clean(App.CurrentLine).Contains("&operator");
            DeclarationConversions.ConvertOperatorMethod(ref line, lines, lineIndex, isVirtual, returnsReference);
        }

        bool isOperator = false;
        bool isRenamedOperator = false;
        bool isCallOperator = false;
        if (!isSpecialMember)
        {
            // Operators not handled above are recognised by a MethodName that starts with the
            // operator keyword. The symbol is the rest of the name; for example, "operator+" gives
            // "+".
            isOperator = StringUtils.RegionMatches(state.MethodName, 0, Keywords.Operator, false, false, true);
            string operatorSymbol = "";
            bool cannotOverload = false;
            if (isOperator)
            {
                operatorSymbol = state.MethodName.Substring(Keywords.Operator.Length).Trim();
                // An explicit conversion operator loses the pointer star before its parameter
                // list. For an orphan, "explicit" is moved from the line into the marker and
                // placed directly before the operator keyword.
                if (StringUtils.IndexOfWholeWord(line, "explicit", 0, true) > -1)
                {
                    line = line.Replace("*(", "(");
                    line = line.Replace("* (", "(");
                    if (isOrphan)
                    {
                        comment = comment.Replace("Dorbevo Orphaned Method Implementation", "Dorbevo Orphaned Method Implementationexplicit ");
                        line = StringUtils.ReplaceWholeWords(line, "explicit ", "", false, true);
                        line = StringUtils.Replace(line, Keywords.Operator, "explicit " + Keywords.Operator, false, false, true);
                    }
                }
                else if (operatorSymbol.Length > 0 && StringUtils.IsIdentifierStart(operatorSymbol[0]) && operatorSymbol != "delete" && operatorSymbol != "delete[]" && operatorSymbol != "new" && operatorSymbol != "new[]")
                {
                    // A named conversion operator such as "operator bool", whose symbol starts
                    // like an identifier but is not new or delete, becomes implicit.
                    line = StringUtils.Replace(line, Keywords.Operator, "implicit " + Keywords.Operator, false, false, true);
                    line = line.Replace("*(", "(");
                    line = line.Replace("* (", "(");
                    if (isOrphan)
                    {
                        comment = comment.Replace("Dorbevo Orphaned Method Implementation", "Dorbevo Orphaned Method Implementationimplicit ");
                    }
                }

                // Operators C# cannot overload get a note, and their parameters are left
                // unchanged.
                if (!Copyright_LorriVik_g1011.CanBeOverloaded(operatorSymbol))
                {
                    NoteCollector.AddNote(ConversionNote.OperatorCannotBeOverloaded, operatorSymbol);
                    cannotOverload = true;
                }
            }

            // Parameter rewriting needs a header that ends with ')' and a known class. The
            // parameter count comes from splitting the bracket contents on top-level commas; for
            // example, "(int a, Map<int, int> b)" counts 2.
            if (isOperator && !cannotOverload && StringUtils.TrimmedEndsWith(line, ')') && className.Length > 0)
            {
                int openParen = Brackets.FindOpeningBracket(line, line.Length - 1);
                if (openParen > -1)
                {
                    // The call operator becomes a named invoke method, and call sites are
                    // rewritten to match by ConvertCallOperatorCalls.
                    if (operatorSymbol == "()")
                    {
                        isCallOperator = true;
                        line = StringUtils.ReplaceWholeWords(line, Keywords.Operator + " ()", CodeConversions.InvokeMethodName, false, true);
                    }
                    else if (!isField)
                    {
                        string parameters = Brackets.GetBracketContents(line, openParen);
                        int parameterCount;
                        if (parameters.Length > 0)
                            parameterCount = StringUtils.SplitAtTopLevel(parameters, ',', false).Length;
                        else
                            parameterCount = 0;

                        if (CodeAnalysis._g688(operatorSymbol, parameterCount))
                        {
                            // Member "->" and unary "*" are renamed to Dereference and Indirection
                            // and stay instance methods. Any other member operator that _g688
                            // accepts becomes static with an explicit first parameter.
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
                                state.UsesImpliedObject = true;
                                string newParameters;
                                // A non-member operator gets the class as an explicit first
                                // parameter named ImpliedObject. For example, "(int x)" becomes
                                // "(Foo ImpliedObject, int x)", and UsesImpliedObject is set so that "this"
                                // is rewritten in the body.
                                if (parameters.Length > 0)
                                    newParameters = className + " ImpliedObject, " + parameters;
                                else
                                    newParameters = className + " ImpliedObject";
                                // Everything between the opening parenthesis and the final ')' is
                                // replaced. For example, "operator+(const Foo& o)" in class Foo
                                // becomes "operator+(Foo ImpliedObject, const Foo& o)".
                                line = StringUtils.ReplaceAt(line, openParen + 1, line.Length - openParen - 2, newParameters);
                            }
                        }
                    }
                }
            }
        }

        // staticmodifieradded is true when the line contains virtual, and virtualmodifieradded
        // when it contains sealed. When both appear, both keywords are removed.
        bool staticmodifieradded = StringUtils.IndexOfWholeWord(line, Keywords.Virtual, 0, true) > -1;
        bool virtualmodifieradded = StringUtils.IndexOfWholeWord(line, Keywords.Sealed, 0, true) > -1;
        if (staticmodifieradded)
        {
            if (virtualmodifieradded)
            {
                line = StringUtils.ReplaceWholeWords(line, Keywords.Virtual + " ", "", false, true);
                line = StringUtils.ReplaceWholeWords(line, Keywords.Sealed + " ", "", false, true);
            }
        }

        // constantmodifieradded is true when override is present. With virtual also present,
        // virtual is dropped, since C# does not allow both.
        bool constantmodifieradded = StringUtils.IndexOfWholeWord(line, Keywords.Override, 0, true) > -1;
        if (staticmodifieradded & constantmodifieradded)
        {
            line = StringUtils.ReplaceWholeWords(line, Keywords.Virtual + " ", "", false, true);
            staticmodifieradded = false;
        }

        bool useFirstModifier, skipModifiers;
        // A method that HidesBaseMethod reports as hiding a base method gets a modifier. Virtual
        // plus sealed becomes "sealed override", virtual alone is replaced by override, otherwise
        // override or new is added as the registry indicates. Virtual, pointer and overriding
        // headers are excluded.
        if (!isVirtual && !isFunctionPointer && statementType == DeclarationKind.MethodHeader && !constantmodifieradded
            && TypeRegistry.Instance.HidesBaseMethod(state.MethodName, ClassAndNamespace.Current.FullClassName, ClassAndNamespace.Current.TemplateParameters, out useFirstModifier, out skipModifiers) && !skipModifiers)
        {
            if (staticmodifieradded)
            {
                if (virtualmodifieradded)
                {
                    line = StringUtils.GetIndent(line) + Keywords.Sealed + " " + Keywords.Override + " " + line.TrimStart();
                }
                else
                {
                    line = StringUtils.ReplaceWholeWords(line, Keywords.Virtual, Keywords.Override, false, true);
                }
            }
            else if (useFirstModifier)
            {
                line = StringUtils.GetIndent(line) + Keywords.Override + " " + line.TrimStart();
            }
            else
            {
                line = StringUtils.GetIndent(line) + Keywords.New + " " + line.TrimStart();
            }
        }

        // Outside interfaces, non-static non-pointer methods become static when written outside a
        // class and not orphaned, and plain operators always do, since C# operators must be
        // static.
        if (!state.InsideInterface)
        {
            if (!isField && !isFunctionPointer)
            {
                if ((OutputState.IsOutsideClass(target) && !isOrphan)
                    || (isOperator && !isSpecialMember && !isRenamedOperator && !isCallOperator))
                {
                    line = StringUtils.GetIndent(line) + Keywords.Static + " " + line.TrimStart();
                }
            }

            if (!suppressAccess)
            {
                // Access: orphans get public; members outside a class get internal when static and
                // public otherwise; function pointers inside a method get private; everything else
                // gets the access currently in force.
                if (isOrphan)
                {
                    CodeConversions.AddAccessModifier(ref line, Keywords.Public, ClassAndNamespace.Current.InStruct, isFunctionPointer);
                }
                else if (OutputState.IsOutsideClass(target))
                {
                    if (isField)
                        CodeConversions.AddAccessModifier(ref line, Keywords.Internal, ClassAndNamespace.Current.InStruct, isFunctionPointer);
                    else
                        CodeConversions.AddAccessModifier(ref line, Keywords.Public, ClassAndNamespace.Current.InStruct, isFunctionPointer);
                }
                else if (isFunctionPointer && state.InsideMethod)
                {
                    CodeConversions.AddAccessModifier(ref line, Keywords.Private, ClassAndNamespace.Current.InStruct, isFunctionPointer);
                }
                else
                {
                    CodeConversions.AddAccessModifier(ref line, state.CurrentAccess, ClassAndNamespace.Current.InStruct, isFunctionPointer);
                }
            }
        }

        // Default-argument overloads are generated only when the header converter produced lines
        // and reported them. Non-void methods are told to return the result.
        if (extraLines.Count > 0 & hasExtraLines)
        {
            DeclarationConversions.AddDefaultArgumentOverloads(state.MethodName, line, extraLines, target, isImplementingClass, StringUtils.IndexOfWholeWord(line, Keywords.Void, 0, true) == -1);
        }

        // For ordinary members inside a class, the type replacer may update the header and
        // MethodName using the value kept earlier.
        if (!isImplementingClass && ClassAndNamespace.Current.ClassDepth > 0)
            TypeReplacer._g3475(ref line, ref state.MethodName, finalResultLineNumber);

        // Text left from a template header is applied to this method and cleared.
        if (state.PendingTemplateText.Length > 0)
        {
            CodeConversions.ApplyTemplateText(ref line, state.PendingTemplateText);
            state.PendingTemplateText = "";
        }

        // For non-static implementing-class headers, the name may be renamed. When field
        // initializers exist, a guard is inserted after the opening brace: an "if ( !
        // InstanceFieldsInitialized)" block that calls the initializer method and sets the flag,
        // so the generated initializers run once per instance.
        if (isImplementingClass && !state.IsStaticMethod)
        {
            string replacement;
            if (TypeRenames.TryGetRenamedType(state.MethodName, out replacement))
            {
                line = StringUtils.ReplaceWholeWords(line, state.MethodName, replacement, false, true);
            }

            int braceIndex = LineHelper.NextCodeLine(lines, lineIndex + 1);
            if (braceIndex > -1 && StringUtils.RegionMatches(lines[braceIndex], 0, '{', true))
            {
                int insertIndex = braceIndex;
                string indent = StringUtils.GetIndent(line);
                if (ClassAndNamespace.Current.NamespaceDepth > 0 && indent.Length > Indentation.Indent.Length)
                    indent = indent.Substring(Indentation.Indent.Length);

                if (TypeRegistry.Instance.HasInstanceFieldInitializers)
                {
                    insertIndex++;
                    lines.Insert(insertIndex, indent + Indentation.Indent + "if ( ! InstanceFieldsInitialized)");
                    insertIndex++;
                    lines.Insert(insertIndex, indent + Indentation.Indent + "{");
                    insertIndex++;
                    lines.Insert(insertIndex, indent + Indentation.Indent + Indentation.Indent + Indentation.InitializeInstanceFieldsName + "();");
                    insertIndex++;
                    lines.Insert(insertIndex, indent + Indentation.Indent + Indentation.Indent + "InstanceFieldsInitialized = true;");
                    insertIndex++;
                    lines.Insert(insertIndex, indent + Indentation.Indent + "}");
                }
            }
        }
    }

    /// <summary>
    /// Rewrites a preprocessor line and queues it in pendingLines; handled is true on every path.
    /// With macro replacement on (ExpandMacros), a #define that has a body is reduced to its name.
    /// </summary>
    private static void ConvertPreprocessorLine(ref string line, ref LineConverterFields state,
        List<string> lines, int index, Stack<LineConverterFields> conditionStates, Stack<ClassAndNamespace> conditionClasses, List<string> pendingLines, MacroDefinitions macroScope, ref string comment, out bool handled)
    {
        // #define lines are handled apart from every other directive.
        if (StringUtils.RegionMatches(line, 0, "#define ", true, true, true))
        {
            int defineIndex = StringUtils.IndexOfString(line, "#define ");
            string definition = line.Substring(defineIndex + "#define ".Length).Trim();
            string macroName = StringUtils.NextIdentifier(definition, 0);
            if (Options.Preprocessing.ExpandMacros)
            {
                // A define with a body, such as "#define MAX 10", is reduced to "#define MAX". A
                // note is added when the same macro is already defined in macroScope inside a
                // conditional region, and another when _g829 is set.
                if (definition != macroName)
                {
                    if (conditionStates.Count > 0 && macroScope != null && macroScope.IsDefined(macroName))
                    {
                        NoteCollector.AddNote(ConversionNote.DefineMacroDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope);
                    }
                    if (Options.Preprocessing._g829)
                        NoteCollector.AddNote(ConversionNote.MacroReplacedInLine);
                }

                line = StringUtils.GetIndent(line) + "#define " + macroName;
            }
            else if (!Options.Preprocessing._g829)
            {
                // With macro expansion off and _g829 off, the define is dropped without being
                // queued; notes are not moved to pendingLines on this path.
                handled = true;
                return;
            }
        }
        else
        {
            // Every other directive goes through the conditional-directive tracker, which can save
            // or restore state and class context and can replace state through its ref parameter.
            Indentation.TrackConditionalDirective(line.TrimStart(), lines, index, conditionStates, ref state, conditionClasses);
        }
        // Notes are queued ahead of the directive, so they come out before it when the queue is
        // flushed.
        NoteCollector.WriteToLines(pendingLines);

        // An inline comment is joined back onto the directive text because the line is queued
        // rather than written by the caller's write step.
        if (comment.Length > 0)
        {
            line = line + " " + LineComments.CommentStartString + comment;
            comment = "";
        }
        pendingLines.Add(line);
        handled = true;
    }

    /// <summary>
    /// Rewrites a class, struct or union header into a C# type header. It opens the class block and
    /// access scope, registers the class and its bases with ClassAndNamespace and TypeReplacer,
    /// records repeated declarations as partial, and appends base types, an exception base or
    /// IDisposable. Template state collected from a preceding template header is used up here.
    /// </summary>
    private static void ConvertTypeHeader(ref string line, LineConverterFields state, DeclarationKind statementType, List<string> lines, int index, HashSet<string> partialClasses)
    {
        // Unions are not converted. The header is commented out through CommentOutUnion, and a ";" that
        // sits on its own line after the closing brace is commented out as well.
        if (statementType == DeclarationKind.UnionHeader)
        {
            NoteCollector.AddNote(ConversionNote.UnionsNotSupported);
            // Union lines are commented out only when the closing brace is found; otherwise only
            // the note is added.
            int closingIndex = BlockSearch.FindClosingBraceLine(lines, index);
            if (closingIndex > -1)
            {
                BlockSearch.CommentOutUnion(ref line, lines, index);
                // A ';' on its own line after a closing brace that lacks one is commented out too,
                // so no stray statement is left behind the union.
                if (!StringUtils.TrimmedEndsWith(lines[closingIndex], ';') && closingIndex + 1 < lines.Count && StringUtils.TrimmedEndsWith(lines[closingIndex + 1], ';'))
                {
                    lines[closingIndex + 1] = LineComments.CommentOut(lines[closingIndex + 1]);
                }
            }
            return;
        }

        bool isRefClass, isValueClass;
        string typeKeyword, typeName;
        // ParseTypeHeader reports the keyword, the name and whether the header is a ref or value
        // class; the later interface and struct decisions use these.
        CodeAnalysis.ParseTypeHeader(line, statementType, out isRefClass, out isValueClass, out typeKeyword, out typeName);

        bool hadModifiers;
        // Modifiers with no C# counterpart are removed, with a note that they were dropped.
        CodeConversions.RemoveTypeModifiers(ref line, typeKeyword, typeName, out hadModifiers);
        if (hadModifiers)
        {
            NoteCollector.AddNote(ConversionNote.OriginalTypeDeclarationContainedUnconvertedModifiers);
        }

        // The template count is the number of template parameters, or 0 without a template header.
        // It is part of the type lookups and the partial-class key below.
        int templateCount;
        if (state.TemplateTypeParameters == null)
            templateCount = 0;
        else
            templateCount = state.TemplateTypeParameters.Count;

        CodeConversions.ConvertTypeModifiers(ref line, typeName, templateCount, typeKeyword, StatementHelper.StartsWithAccessModifier(line), state.CurrentAccess, isValueClass);

        var baseTypes = new List<BaseTypeReference>();
        if (statementType == DeclarationKind.ClassHeader || statementType == DeclarationKind.StructureHeader)
        {
            _g925 unusedInfo;
            // Base lists are parsed only for classes and structs, and are removed from the line
            // here to be rebuilt later.
            CodeConversions.ParseBaseClasses(ref line, statementType == DeclarationKind.StructureHeader, baseTypes, out unusedInfo);
            CodeAnalysis._g682(baseTypes, state.TemplateTypeParameters);
        }

        // A nameless type gets a unique generated name written into the header, since C# types
        // must be named.
        if (typeName.Length == 0)
        {
            typeName = "AnonymousClass";
            TypeRegistry.Instance.MakeUniqueName(ref typeName);
            NoteCollector.AddNote(ConversionNote.ClassesMustBeNamed);
            line = StringUtils.Replace(line, typeKeyword, typeKeyword + " " + typeName, false, false, true);
        }

        // struct becomes class here; a ref or value class may become struct again at the end.
        line = StringUtils.ReplaceWholeWords(line, Keywords.Struct, Keywords.Class, false, true);
        string classKeyword = Keywords.Class;
        CodeConversions.RemoveQualifiers(ref line);

        // A trailing final becomes sealed in front of the class keyword; for example, "class Foo
        // final" becomes "sealed class Foo".
        if (StringUtils.Find(line, " " + Keywords.Final, 0, false, true) > -1)
        {
            line = StringUtils.Replace(line, " " + Keywords.Final, "", false, false, true);
            int insertAt = StringUtils.IndexOfWholeWord(line, classKeyword, 0, true);
            line = line.Insert(insertAt, Keywords.Sealed + " ");
        }

        // "abstract sealed" becomes static.
        line = StringUtils.Replace(line, Keywords.Abstract + " " + Keywords.Sealed, Keywords.Static, false, false, true);

        // Default member access follows C++: private for classes, public for structs. It is pushed
        // as a new AccessSpecifiers entry that the class's closing brace pops.
        if (statementType == DeclarationKind.ClassHeader)
            state.CurrentAccess = Keywords.Private;
        else
            state.CurrentAccess = Keywords.Public;
        state.AccessSpecifiers.Push(state.CurrentAccess);

        bool isInterface = false;
        // The type becomes an interface only when a known type with this name and template count
        // is flagged IsPureAbstract and the type is a ref or value class; interface state then stays set
        // until the class closes.
        if (StringUtils.IndexOfWholeWord(line, Keywords.Abstract, 0, true) > -1)
        {
            // The lookup uses both the name and the template count, so Foo and Foo<T> are found
            // separately.
            TypeInfo existingType = TypeRegistry.Instance.FindType(typeName, templateCount);
            if (existingType != null && existingType.IsPureAbstract && (isRefClass || isValueClass))
            {
                line = StringUtils.ReplaceWholeWords(line, Keywords.Abstract + " ", "", false, true);
                line = StringUtils.ReplaceWholeWords(line, Keywords.Class, Keywords.Interface, false, true);
                isInterface = true;
                state.InsideInterface = true;
            }
        }

        // The block is labelled with the C++ type name, before any rename.
        if (isInterface)
            state.Blocks.Push(new CodeBlock(CodeBlockType.InterfaceBlock, typeName));
        else
            state.Blocks.Push(new CodeBlock(CodeBlockType.ClassBlock, typeName));

        // A multiple-inheritance note is added when two bases come before the first interface. For
        // bases A, B the note is added; for A, IFoo, B the scan stops at IFoo and no note is
        // added.
        if (baseTypes.Count > 0)
        {
            int count = 0;
            foreach (var baseType in baseTypes)
            {
                if (CodeAnalysis.IsInterfaceName(baseType.Name, baseType.TemplateArity))
                    break;

                count++;
                if (count > 1)
                {
                    NoteCollector.AddNote(ConversionNote.MultipleInheritance);
                    break;
                }
            }
        }

        // The converted template declaration follows the type name.
        if (state.TemplateDeclaration.Length > 0)
        {
            line = line + " " + state.TemplateDeclaration;
            StringUtils._g3057(ref line);
            state.TemplateDeclaration = "";
        }

        ClassAndNamespace.Current.AddClass(typeName, state.TemplateTypeParameters, ClassKind.ClassType, baseTypes, isRefClass, isValueClass);
        TypeReplacer._g3472(typeName, _g2319.ToCommaSeparated(state.TemplateTypeParameters));
        // Template parameters are cleared so they cannot apply to a later header.
        state.TemplateTypeParameters = null;

        if (!isInterface && baseTypes != null)
        {
            var baseNames = new List<string>();
            foreach (var baseType in baseTypes)
            {
                baseNames.Add(baseType.Name + baseType.TemplateArguments);
            }
            TypeReplacer._g3473(baseNames);
        }

        // Each type is keyed as full name, "-" and template count, for example "N.Foo-0". A second
        // header with the same key adds the type name to partialClasses, which the final pass's
        // MarkPartialClass reads.
        if (partialClasses != null)
        {
            string namespaceName = ClassAndNamespace.Current.FullNamespaceName;
            string className = ClassAndNamespace.Current.InnermostClassName;
            string fullName = (namespaceName.Length > 0 ? namespaceName + "." : "") + className;
            if (state.DeclaredTypes.Contains(fullName + "-" + templateCount.ToString()))
            {
                if (!partialClasses.Contains(typeName))
                    partialClasses.Add(typeName);
            }
            else
            {
                state.DeclaredTypes.Add(fullName + "-" + templateCount.ToString());
            }
        }

        // Base types are written from their converted names and template arguments. Bases A and B
        // give " : A, B".
        ClassAndNamespace.Current.SetBaseClasses(baseTypes);
        for (int i = 0; i < baseTypes.Count; i++)
        {
            if (i == 0)
                line = line + " : ";
            else
                line = line + ", ";

            line = line + baseTypes[i].ConvertedName + baseTypes[i].TemplateArguments;
        }

        TypeInfo typeInfo = TypeRegistry.Instance.CurrentType;
        if (typeInfo != null)
        {
            // A type flagged DerivesFromException that has no base types derives from System.Exception.
            if (baseTypes.Count == 0 && typeInfo.DerivesFromException)
                line = line + " : System.Exception";

            // A type flagged HasDestructor (and not _g2935) gets System.IDisposable added, unless the
            // line already mentions IDisposable.
            if (typeInfo.HasDestructor && !typeInfo._g2935 && StringUtils.IndexOfString(line, "IDisposable") == -1)
            {
                // IDisposable starts the base list when there are no bases and no exception base;
                // otherwise it is added after them.
                if (baseTypes.Count == 0 && !typeInfo.DerivesFromException)
                    line = line + " : System.IDisposable";
                else
                    line = line + ", System.IDisposable";
            }
        }

        // The rename changes only the written header; the block label, class registration and
        // partial-class key keep the C++ name.
        string replacement;
        if (TypeRenames.TryGetRenamedType(typeName, out replacement))
        {
            line = StringUtils.ReplaceWholeWords(line, typeName, replacement, false, true);
        }

        // A ref or value class that ConvertsToStruct accepts becomes a struct.
        if ((isValueClass || isRefClass) && Copyright_LorriVik_g1011.ConvertsToStruct(typeName))
        {
            line = StringUtils.ReplaceWholeWords(line, Keywords.Class, Keywords.Struct, false, true);
        }

        if (state.PendingTemplateText.Length > 0)
        {
            CodeConversions.ApplyTemplateText(ref line, state.PendingTemplateText);
            state.PendingTemplateText = "";
        }
    }

    /// <summary>
    /// Reads get and set lines outside enums and classifies brace lines through ClassifyBraceLine.
    /// An opening brace either switches the innermost waiting block to wait for its closing brace
    /// or opens an anonymous block. A closing brace closes the innermost block, resets enum,
    /// namespace, method or class state as reported, writes the brace itself and sets handled.
    /// else, try, get, set and do push their block types for the brace that follows.
    /// </summary>
    private static void HandleBlockDelimiters(ref string line, LineConverterFields state, out bool isBlockDelimiter, out bool handled, bool isNested,
        ref StringBuilder target, StringBuilder output,
        List<string> lines, int index, ref string comment, bool labelFound, List<string> pendingLines, ref int insertPosition)
    {
        handled = false;

        bool isGet = false, isSet = false, isTry = false, isElse = false, isDo = false, isOpening = false, isClosing = false;
        // Trailing ';' and spaces are ignored, so "get;" and "set ;" count as accessor keywords.
        string trimmed = line.TrimEnd(';', ' ').Trim();
        if (!state.InsideEnum && trimmed == Keywords.Get)
        {
            isGet = true;
            isBlockDelimiter = true;
        }
        else if (!state.InsideEnum && trimmed == Keywords.Set)
        {
            isSet = true;
            isBlockDelimiter = true;
        }
        else
        {
            bool unusedFirst, unusedSecond;
            CodeAnalysis.ClassifyBraceLine(line, state.InsideEnum, out isBlockDelimiter, out isTry, out isElse, out isDo, out unusedFirst, out unusedSecond, out isOpening, out isClosing);
        }

        if (isBlockDelimiter)
        {
            if (isOpening)
            {
                CodeBlock currentBlock;
                if (state.Blocks.Count > 0)
                    currentBlock = state.Blocks.Peek();
                else
                    currentBlock = new CodeBlock(CodeBlockType.UnknownBlock);
                // Extern and except blocks take their opening brace without pairing checks and
                // return at once. The brace itself is written by the caller.
                if (state.Blocks.Count > 0 && currentBlock.Status != BlockStatus.WaitingForClosingBrace)
                {
                    if (currentBlock.Type == CodeBlockType.ExternBlock || currentBlock.Type == CodeBlockType.ExceptBlock)
                    {
                        // external blocks and exception blocks don't need curlys
                        currentBlock.WaitForClosingBrace();
                        return;
                    }
                }
                // A brace with no block waiting for it, such as a bare scope, opens an anonymous
                // block already waiting for its closing brace. If MergeFollowingLockLine merges a
                // following lock line into it instead, the line is no longer treated as a
                // delimiter and the caller converts it as a statement.
                if (state.Blocks.Count == 0 || currentBlock.Status != BlockStatus.WaitingForOpeningBrace)
                {
                    if (CodeConversions.MergeFollowingLockLine(ref line, lines, index))
                    {
                        isBlockDelimiter = false;
                        return;
                    }
                    state.Blocks.Push(new CodeBlock(CodeBlockType.UnknownBlock, BlockStatus.WaitingForClosingBrace));
                }
                else if (currentBlock.Status == BlockStatus.WaitingForOpeningBrace)
                {
                    // A block pushed by a header (if, for, method, class) now waits for its
                    // closing brace.
                    currentBlock.WaitForClosingBrace();
                }
            }
            else if (isClosing)
            {
                if (state.Blocks.Count > 0)
                {
                    // A label on the closing line clears PendingTypeName; otherwise the rule
                    // depends on the type of block being closed.
                    if (labelFound)
                    {
                        state.PendingTypeName = "";
                    }
                    else
                    {
                        var blockType = state.Blocks.Peek().Type;
                        switch (blockType)
                        {
                            case CodeBlockType.ForBlock:
                            case CodeBlockType.WhileBlock:
                            case CodeBlockType.DoWhileBlock:
                                // Loop blocks hand their stored value on to PendingTypeName when they
                                // close; for example, a declaration made in a for header can then
                                // be picked up again.
                                state.PendingTypeName = state.Blocks.Peek().Label;
                                break;
                            case CodeBlockType.SwitchBlock:
                                // Closing a switch whose last case falls through inserts "break;"
                                // before the brace, at the indent of the preceding code line,
                                // since C# requires the last section to end.
                                if (StatementTests.IsFallThroughFromNonEmptyCase(line, lines, index))
                                {
                                    var previousIndex = LineHelper.PreviousCodeLine(lines, index - 1);
                                    if (previousIndex > -1)
                                    {
                                        var indent = StringUtils.GetIndent(lines[previousIndex]);
                                        target.Append("\r\n" + indent + Keywords.Break + ";");
                                    }
                                }
                                break;
                            default:
                                state.PendingTypeName = "";
                                break;
                        }
                    }

                    bool closedMethod, closedClass, closedBlock, closedEnum, closedNamespace;
                    // PopBracket reports which kind of block the brace closed; the flags drive the
                    // cleanup that follows.
                    BracketHelper.PopBracket(state, lines, index, true, out closedMethod, out closedClass, out closedBlock, out closedEnum, out closedNamespace);
                    if (closedEnum)
                    {
                        state.InsideEnum = false;
                        state.EnumName = "";
                    }
                    else if (closedNamespace)
                    {
                        // Leaving a namespace points target back at output and sets
                        // CurrentNamespace to the enclosing namespace.
                        target = output;
                        ClassAndNamespace.Current.ExitNamespace();
                        state.CurrentNamespace = ClassAndNamespace.Current.GetNamespace();
                    }
                    else if (closedBlock)
                    {
                        // With the destructor flag set, "base.Dispose();" is appended to output
                        // before the closing brace is written.
                        if (state.IsDestructor)
                        {
                            // A block flagged IsDestructor gets a base.Dispose() call before its closing
                            // line.
                            output.Append("\r\n" + StringUtils.GetIndent(line) + Indentation.Indent + "base.Dispose();");
                        }
                        ResetMethodState(state);
                    }

                    // Closing a method or class restores the access of the enclosing scope, or
                    // empty when none is left.
                    if ((closedMethod || closedClass) && state.AccessSpecifiers.Count > 0)
                    {
                        state.AccessSpecifiers.Pop();
                        if (state.AccessSpecifiers.Count > 0)
                            state.CurrentAccess = state.AccessSpecifiers.Peek();
                        else
                            state.CurrentAccess = "";
                    }
                    if (closedClass)
                    {
                        state.InsideInterface = false;
                        ClassAndNamespace.Current.ExitClass();
                    }
                    else if (closedMethod)
                    {
                        // Closing a method writes pending inserts before the brace and clears
                        // method state.
                        LineState.Clear();
                        AppendPendingInserts(target, state.PendingInserts);
                        ClassAndNamespace.Current.ExitClass();
                        ResetMethodState(state);
                    }

                    if (!isNested)
                        NoteCollector.WriteNotes(target);
                    if (pendingLines.Count > 0)
                    {
                        CodeConversions.FlushPendingLines(pendingLines, target, OutputState.IsOutsideClass(target), ref insertPosition);
                    }
                    // The brace is written here with its comment, so the caller skips its own
                    // write.
                    BracketHelper.AppendConvertedLine(line, target, ref comment, state.InsideMethod);
                    handled = true;

                    // Function pointers taken out of a finished method body are written after its
                    // closing brace, each after a blank line, and then cleared.
                    if (closedBlock && !state.InsideMethod && state.PendingFunctionPointers.Count > 0)
                    {
                        foreach (var insert in state.PendingFunctionPointers)
                        {
                            if (OutputState.IsOutsideClass(target))
                                target.Append("\r\n\r\n" + Indentation.Indent + StringUtils.GetIndent(line) + insert);
                            else
                                target.Append("\r\n\r\n" + StringUtils.GetIndent(line) + insert);
                        }
                        state.PendingFunctionPointers.Clear();
                    }
                }

                // Block depth is set to the count plus one, even when no block was open.
                TypeRegistry.Instance.SetBlockDepth(state.Blocks.Count + 1);
            }
            else
            {
                // Block keywords put the pass inside a method and push a block that waits for its
                // opening brace. do also gets braces ensured.
                if (isElse)
                {
                    state.InsideMethod = true;
                    state.Blocks.Push(new CodeBlock(CodeBlockType.ElseBlock));
                }
                else if (isTry)
                {
                    state.InsideMethod = true;
                    state.Blocks.Push(new CodeBlock(CodeBlockType.TryBlock));
                }
                else if (isGet)
                {
                    state.InsideMethod = true;
                    state.Blocks.Push(new CodeBlock(CodeBlockType.GetBlock));
                }
                else if (isSet)
                {
                    state.InsideMethod = true;
                    state.Blocks.Push(new CodeBlock(CodeBlockType.SetBlock));
                }
                else if (isDo)
                {
                    state.InsideMethod = true;
                    StatementTests.EnsureBraces(lines, index);
                    state.Blocks.Push(new CodeBlock(CodeBlockType.DoWhileBlock));
                }
            }
        }
    }

    /// <summary>
    /// Blanks namespaces with no real content by overwriting every line from the header to its
    /// closing brace with "ignore". Lines that count as no content are blank lines, braces, nested
    /// namespace headers, process-only markers, lines containing _g252, and comment-marker lines. A
    /// namespace that holds only empty nested namespaces is therefore blanked whole.
    /// </summary>
    private static void IgnoreEmptyNamespaces(List<string> lines)
    {
        for (int start = 0; start < lines.Count; start++)
        {
            if (StringUtils.RegionMatches(lines[start], 0, "namespace ", true, true, true))
            {
                int end = BlockSearch.FindClosingBraceLine(lines, start);
                if (end == -1)
                {
                    // A namespace with no closing brace ends the scan; namespaces after it are
                    // left as they are.
                    return;
                }
                var hasContent = false;
                for (int i = start + 1; i < end; i++)
                {
                    if (lines[i].Trim().Length > 0 && !StringUtils.RegionMatches(lines[i], 0, '{', true) && !StringUtils.RegionMatches(lines[i], 0, '}', true) && !StringUtils.RegionMatches(lines[i], 0, "namespace ", true, true, true) && !lines[i].Contains(Options._g233.ProcessOnlyStartMarker) && !lines[i].Contains(Options._g233.ProcessOnlyEndMarker) && !lines[i].Contains(Options._g233._g252) && !lines[i].Contains(LineComments.CommentStartString + "ORIGINAL LINE"))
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
                    // Scanning resumes after the closing brace, so namespaces nested inside a
                    // namespace with content are not checked separately.
                    start = end;
                }
            }
        }
    }

    /// <summary>
    /// Turns the first " class " on a line into " partial class " when the name after it is in the
    /// set built by ConvertTypeHeader. An empty or null set leaves the line unchanged.
    /// </summary>
    private static void MarkPartialClass(ref string line, HashSet<string> partialClasses)
    {
        if (partialClasses != null && partialClasses.Count > 0)
        {
            var classIndex = StringUtils.IndexOfString(line, " class ");
            if (classIndex > -1)
            {
                var className = StringUtils.NextIdentifier(line, classIndex + " class ".Length);
                if (className.Length > 0 && partialClasses.Contains(className))
                {
                    line = StringUtils.ReplaceWholeWords(line, " class ", " partial class ", false, true);
                }
            }
        }
    }

    internal sealed partial class LineConverterFields
    {
        /// <summary>
        /// Set by the signature conversion. A block that closes with this flag set gets a
        /// base.Dispose() call before its brace; ResetMethodState clears it.
        /// </summary>
        public bool IsDestructor;
        /// <summary>
        /// Set when ConvertTypeHeader turns a class into an interface and cleared when a class
        /// closes. While set, access modifiers, abstract and member replacements are skipped.
        /// </summary>
        public bool InsideInterface;
        /// <summary>
        /// True when the method header contained static. It is passed to base-class-call and
        /// statement-end conversion.
        /// </summary>
        public bool IsStaticMethod;
        /// <summary>
        /// Filled by the header conversion in ConvertMethodHeader, passed into ReturnConversion,
        /// and cleared by ResetMethodState.
        /// </summary>
        public bool _g3942;
        /// <summary>
        /// Parameters from the last template header, or null. A method or type header uses them up,
        /// and their count is the template arity in type lookups.
        /// </summary>
        public List<string> TemplateTypeParameters;
        /// <summary>
        /// Converts return values in the current method; null outside methods or when no method
        /// info was produced.
        /// </summary>
        public ReturnConversion MethodReturnConversion;
        /// <summary>
        /// Set by the header conversion. When true, return lines go through ConvertReturnStatement,
        /// which updates SpecialReturnHandled.
        /// </summary>
        public bool MethodHasSpecialReturn;
        public bool SpecialReturnHandled;
        /// <summary>
        /// Set once a header reports an explicit-interface invoke; it controls how call-operator
        /// calls are rewritten until ResetMethodState clears it.
        /// </summary>
        public bool IsExplicitInterfaceImplementationInvoke;
        public bool InsideEnum;
        /// <summary>
        /// Set for operators given an explicit first parameter, so "this" in the body becomes that
        /// parameter's name.
        /// </summary>
        public bool UsesImpliedObject;
        /// <summary>
        /// Whether lines are converted as statements rather than declarations. Block keywords and
        /// method headers set it, and closing a method resets it.
        /// </summary>
        public bool InsideMethod;

        /// <summary>
        /// Copy used for nested passes. Each collection is copied (nested blocks and items through
        /// their own Clone), so a nested pass cannot change the caller's stacks or sets.
        /// </summary>
        public LineConverterFields Clone
        {
            get
            {
                // MemberwiseClone copies the value fields and strings. Each collection is then
                // replaced with a copy, but MethodReturnConversion is not replaced, so the copy
                // shares that object with the caller's state.
                var copy = (LineConverterFields)MemberwiseClone();
                copy.AccessSpecifiers = ObjectCloner.Clone<string>(AccessSpecifiers, null);
                copy.PendingInserts = ObjectCloner.Clone<string>(PendingInserts, null);
                copy.DefinedFileScopeVariables = ObjectCloner.Clone<string, List<int>>(DefinedFileScopeVariables, list => ObjectCloner.Clone<int>(list, null));
                copy.Blocks = ObjectCloner.Clone<CodeBlock>(Blocks, block => block.Clone);
                copy.DeclaredTypes = ObjectCloner.Clone<string>(DeclaredTypes, null);
                copy.ReferenceParameters = ObjectCloner.Clone<string, _g1008>(ReferenceParameters, item => item.Clone);
                copy.TemplateTypeParameters = ObjectCloner.Clone<string>(TemplateTypeParameters, null);
                copy.PendingFunctionPointers = ObjectCloner.Clone<string>(PendingFunctionPointers, null);
                copy._g3948 = ObjectCloner.Clone<string, string>(_g3948);
                copy._g3953 = ObjectCloner.Clone<string>(_g3953, null);
                copy.ImportTracker = ImportTracker.Clone;
                return copy;
            }
        }

        /// <summary>
        /// One entry per open class; the top entry is the access currently in force. It is pushed
        /// by ConvertTypeHeader, its top is replaced by access lines, and it is popped on close.
        /// </summary>
        public Stack<string> AccessSpecifiers = new Stack<string>();
        /// <summary>
        /// Lines to write at method close or at the end of a top-level pass. As a set, identical
        /// lines are written once.
        /// </summary>
        public HashSet<string> PendingInserts = new HashSet<string>();
        /// <summary>
        /// Keyed by name with a list of ints; used by file-scope-variable conversion and by member
        /// replacements.
        /// </summary>
        public Dictionary<string, List<int>> DefinedFileScopeVariables = new Dictionary<string, List<int>>();
        /// <summary>
        /// Open blocks, innermost on top. Headers push blocks that wait for an opening brace;
        /// closing braces pop them.
        /// </summary>
        public Stack<CodeBlock> Blocks = new Stack<CodeBlock>();
        /// <summary>
        /// Current access keyword, or empty outside any class.
        /// </summary>
        public string CurrentAccess = "";
        public string MethodName = "";
        public string CurrentNamespace = "";
        public string EnumName = "";
        /// <summary>
        /// Keys of the form full type name, "-", template count. A repeated key marks the type as
        /// partial.
        /// </summary>
        public HashSet<string> DeclaredTypes = new HashSet<string>();
        public Dictionary<string, _g1008> ReferenceParameters = new Dictionary<string, _g1008>();
        /// <summary>
        /// Text from a template header, applied to the next type or method header and then cleared.
        /// </summary>
        public string PendingTemplateText = "";
        /// <summary>
        /// Type name carried between consecutive field declarations; loop blocks set it from their
        /// label when they close.
        /// </summary>
        public string PendingTypeName = "";
        /// <summary>
        /// Passed to MiscConversions._g985 for each statement; cloned for nested passes.
        /// </summary>
        public Dictionary<string, string> _g3948 = new Dictionary<string, string>();
        /// <summary>
        /// Function-pointer declarations taken out of a method body, written after that block
        /// closes.
        /// </summary>
        public List<string> PendingFunctionPointers = new List<string>();
        /// <summary>
        /// Per-method list passed to array conversions; ResetMethodState clears it.
        /// </summary>
        public List<string> _g3953 = new List<string>();
        /// <summary>
        /// Converted template header text, consumed by the next type or method header. A field
        /// declaration discards it with a note.
        /// </summary>
        public string TemplateDeclaration = "";
        /// <summary>
        /// Collects imports from written lines. At the end of a top-level pass they become the
        /// block placed after the header.
        /// </summary>
        public ImportTracker ImportTracker = new ImportTracker();
    }
}
