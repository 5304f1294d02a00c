/*
 * Converts C# source text into C++ header and source text line by line, in two passes. MainPass
 * walks the input lines and classifies each one. It rewrites the line through a long chain of
 * converters, then appends the result to a header or a source StringBuilder. FinalPass later
 * rewrites and formats that text and adds the file preamble. ConvertFragment runs MainPass again
 * on a small piece of text, using a cloned ConversionState taken from a static stack. The passes
 * share one ConversionState per run, plus static contexts such as TypeContext.Current,
 * SymbolTable.Current, ScopeTracker and Warnings. Converters may also insert lines into the
 * working list ahead of the cursor, or mark lines as "ignore".
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

/// <summary>
/// Every member is static, including the fragment state stack, so all calls share the same stack
/// and the same static contexts they use.
/// </summary>
internal static class ConversionPasses
{
    /// <summary>
    /// Put in front of backing-field names by ExpandAutomaticProperty, then removed from the whole
    /// output near the end of FinalPass. It therefore exists only while a file is being converted
    /// and never appears in the finished text.
    /// </summary>
    public const string TempPrivatePrefix = "tempDorbevoPrivatePrefix";

    /// <summary>
    /// Result of the ConvertCodeLine local function inside MainPass, which tells the loop what to
    /// do with the current line.
    /// </summary>
    private enum LineOutcome
    {
        /// <summary>
        /// The line continues through the normal writing steps: access modifiers, warnings, pending
        /// attributes, appending, and then the source-file definition step.
        /// </summary>
        Emit,
        /// <summary>
        /// MainPass executes `continue`, so the line is not appended. The source-file block after
        /// the try/catch is skipped as well.
        /// </summary>
        SkipLine,
        /// <summary>
        /// Used when cancellation is seen inside the default(...) rewrite loop; MainPass then
        /// returns at once with whatever text it has built.
        /// </summary>
        Abort
    }

    /// <summary>
    /// Each ConvertFragment call pushes one entry here and pops it in its finally block. MainPass
    /// peeks the top entry when it runs as a fragment. Because ProcessMethodHeader calls
    /// ConvertFragment while an outer MainPass is still running, nested calls work: each level sees
    /// its own caller's cloned state.
    /// </summary>
    private static readonly Stack<ConversionState> StateStack = new Stack<ConversionState>();

    /// <summary>
    /// Returns only the header text produced for the fragment; the source text is thrown away. With
    /// no parentState, a null is pushed, and MainPass builds a fresh state whose InCodeBlock comes
    /// from inCode. With a parentState, the clone keeps the caller's block stack, aliases and
    /// flags, so the fragment converts as if it stood at the caller's position.
    /// </summary>
    public static string ConvertFragment(string code, bool inCode = true, ConversionState parentState = null, bool trackLines = false)
    {
        try
        {
            // The clone copies the collections, so blocks the fragment pushes or pops do not
            // change the caller's stacks. Output and Includes come from MemberwiseClone as the
            // same references, so includes found while converting the fragment are also added to
            // the caller's set.
            StateStack.Push(parentState == null ? null : parentState.Clone);
            string headerText, sourceText;
            // Passes isFragment true and separateSource false with empty file and header names. As
            // a result, the whole-file resets, status updates, include collection and source
            // splitting in MainPass are all skipped.
            MainPass(code, true, trackLines, inCode, false, out headerText, out sourceText, "", "");
            return headerText;
        }
        finally
        {
            // Runs even when MainPass throws or returns early on cancellation, which keeps the
            // stack depth matched to the number of ConvertFragment calls still active.
            StateStack.Pop();
        }
    }

    /// <summary>
    /// Converts the lines of `code` in order and splits the result into headerText and sourceText
    /// when separateSource is set. For whole files (isFragment false) it first resets the type,
    /// scope and member trackers and pre-scans every line. Each line then passes through
    /// classification and conversion in ConvertCodeLine. Lines that define a member are also
    /// written to the source builder by WriteMemberDefinition. After the loop, the include and
    /// using text is placed in front of the header, and the source includes in front of the source.
    /// Cancellation leaves both outputs empty.
    /// </summary>
    public static void MainPass(string code, bool isFragment, bool trackLines, bool startInCode, bool separateSource, out string headerText, out string sourceText, string fileName, string headerName)
    {
        headerText = "";
        sourceText = "";
        // Read only when profiling is on, to record the elapsed ticks of this pass under "MP".
        int startTicks = Environment.TickCount;
        // Starts as separateSource but is switched per type and per method. Class, struct and
        // method headers turn it off for templates when the KeepTemplatesInHeader options ask for
        // that, and closing braces switch it back to separateSource. When it is false, bodies stay
        // in the header.
        bool writeSource = separateSource;
        StringBuilder headerOutput = new StringBuilder();
        StringBuilder sourceOutput = new StringBuilder();
        // Set by ConvertStringFunctions while lines are converted, and only read after the loop by
        // BuildIncludes.
        bool needsStringHelper = false;
        // Passed by reference between WriteMemberDefinition, which saves the preprocessor context
        // into the source output, and RestorePreprocessorState, which replays it into the header
        // when output switches back.
        string preprocessorState = "";
        ConversionState state;
        StringBuilder savedOutput;
        // A fragment continues from the caller's cloned state when one was pushed. A null entry,
        // or a call with no entry at all, falls through to a fresh state.
        if (isFragment && StateStack.Count > 0 && StateStack.Peek() != null)
        {
            state = StateStack.Peek();
            // Remembered so that the cloned state's Output can point back at the caller's builder
            // after the fragment's own text has been captured in headerOutput.
            savedOutput = state.Output;
        }
        else
        {
            // A fresh state for a whole file or a parentless fragment; InCodeBlock decides whether
            // the first lines are treated as statements or as declarations.
            state = new ConversionState();
            state.InCodeBlock = startInCode;
            savedOutput = null;
        }
        // Every converter writes through state.Output, so pointing it at headerOutput makes the
        // header the starting target. WriteMemberDefinition later points it at sourceOutput, and
        // returnToHeader points it back.
        state.Output = headerOutput;
        // Both stacks are only handed to PreprocessorConverter.ConvertDirective, which also takes
        // state by reference and may therefore replace the state object used for the lines that
        // follow.
        Stack<ConversionState> stateStack = new Stack<ConversionState>();
        Stack<TypeContext> typeContexts = new Stack<TypeContext>();
        // A mutable copy of the input. Converters insert generated lines after the cursor, which
        // the loop then reaches and converts like source lines, and they overwrite lines with
        // "ignore" to drop them.
        List<string> lines = new List<string>(TextUtility.SplitLines(code));
        // Follows #if/#else nesting so that SourceFileSplitter can open and close matching
        // preprocessor blocks around text it writes to the source output.
        PreprocessorTracker preprocessorTracker = new PreprocessorTracker();
        // Only whole files reset the shared type, scope and member trackers and run the pre-scan.
        // Fragments must keep the context of the file they are embedded in.
        if (!isFragment)
        {
            // Decides whether the text declares any types. In snippet mode the smart-pointer base
            // class and its helper are added only when this is true.
            state.ContainsTypeDeclaration = CppHelpers.ContainsTypeDeclarations(lines);
            TypeContext.Current.Reset();
            TypeContext.Current.SetFileName(fileName);
            ScopeTracker.Reset();
            ScopeTracker.ResetMembers();
            ScopeTracker.BeginScope(state.Output, 0);
            // PreScanner sees every line before conversion starts, so later lines can rely on
            // whatever it gathers about the whole file.
            PreScanner.Scan(lines);
        }
        // Read once, so enabling profiling partway through a file has no effect on the current
        // pass.
        bool profiling = Profiler.Enabled;
        // Starts at -1 because the index is incremented at the top of each iteration; every
        // `continue` therefore still advances. The bound is checked against lines.Count on each
        // turn, so lines inserted during the pass are reached.
        int lineIndex = -1;
        while (lineIndex < lines.Count - 1)
        {
            // Returns with headerText and sourceText still empty, as set at the start, discarding
            // any partial output.
            if (App.CancelRequested)
            {
                return;
            }
            // Fragments normally run inside a line of an outer pass, so they leave that line's
            // pending warnings and indent alone unless trackLines asks them to manage their own.
            if (!isFragment || trackLines)
            {
                Warnings.ClearLine();
            }
            // These per-line flags are reset on every iteration and captured by ConvertCodeLine,
            // which fills them in. The code after ConvertCodeLine returns then reads them to
            // decide what else to write around the line.
            string trailingComment = "";
            bool hasPendingAttribute = false;
            string attributeText = "";
            bool isAbstract = false;
            bool returnToHeader = false;
            bool isDefinitionLine = false;
            string initializerList = "";
            bool isVariableDeclaration = false;
            bool needsCaseBrace = false;
            string templatePrefix = "";
            bool isLocalFunction = false;
            bool isDoWhileEnd = false;
            bool isGetter = false;
            bool isSetter = false;
            bool isInline = false;
            LineKind lineKind = LineKind.Other;
            // Advanced before reading, so the current line is always lines[lineIndex] even after
            // earlier iterations inserted lines.
            lineIndex++;
            // Position after which generated lines are inserted. Helpers advance it by reference
            // with each insert, so several inserted lines stay in their original order. For
            // example, ExpandAutomaticProperty moves it from the property line to each accessor
            // line in turn.
            int insertIndex = lineIndex;
            // Only a trailing carriage return is removed; other trailing spaces are kept until
            // individual converters trim them.
            string line = lines[lineIndex].TrimEnd('\r');
            try
            {
                // Lines overwritten with "ignore" by earlier conversions (for example the braces
                // of a using(nullptr) block) are dropped entirely.
                if (line == "ignore")
                {
                    continue;
                }
                // The status line is updated only for whole files, so fragment conversions do not
                // overwrite the outer file's status.
                if (!isFragment)
                {
                    App.UpdateStatus(line);
                }
                if (profiling)
                {
                    Profiler.Trace(line, "MainPass", fileName, isFragment);
                }
                // The shared current indent follows this line so that helpers writing extra lines
                // can indent them the same way.
                if (!isFragment || trackLines)
                {
                    TextUtility.CurrentIndent = TextUtility.GetIndent(line);
                }
                if (line.Length > 0)
                {
                    // When output has been switched to the source builder inside a member body,
                    // the line's indent is adjusted relative to state.MemberIndent, which was
                    // recorded when the member header was seen.
                    if (writeSource && state.Output == sourceOutput)
                    {
                        CppHelpers.AdjustSourceIndent(ref line, state.MemberIndent);
                    }
                }
                // Comment lines are not converted. The one adjustment is for a comment that sits
                // inside a property with explicit accessors but outside get and set: it is moved
                // four columns left. For example, a comment indented by 12 spaces ends up at 8.
                // Comments indented by four spaces or fewer are left unchanged.
                if (TextUtility.StartsWithAt(line, 0, CommentUtility.LineCommentMarker, true, true, true))
                {
                    if (state.InProperty && state.CurrentProperty != null && !state.CurrentProperty.IsAutomatic && !state.InGetter && !state.InSetter)
                    {
                        string trimmedComment = line.Trim();
                        int indentLength = line.Length - trimmedComment.Length;
                        if (indentLength > 4)
                        {
                            int reducedIndent = indentLength - 4;
                            line = new string(' ', reducedIndent) + trimmedComment;
                        }
                    }
                }
                else if (TextUtility.StartsWithAt(line, 0, '#', true))
                {
                    // The tracker is updated before the directive is converted, so the
                    // preprocessor nesting it records already includes this line.
                    preprocessorTracker.Track(line);
                    // Only the trimmed directive is passed; the converter may also change the
                    // state object itself, since state is passed by reference.
                    PreprocessorConverter.ConvertDirective(line.TrimStart(), lines, lineIndex, stateStack, ref state, typeContexts);
                }
                else if (line.Trim().Length != 0)
                {
                    // A fixed statement has no C++ form. It pushes a FixedBlock so that
                    // ProcessBlockKeyword later swallows its opening brace, comments out the
                    // header line, and adds a note. The body then runs as ordinary statements.
                    if (TextExtensions.StartsWithText(TextExtensions.RemoveWhitespace(line), "fixed("))
                    {
                        state.InCodeBlock = true;
                        state.Blocks.Push(new CodeBlock(BlockKind.FixedBlock, TextUtility.GetIndent(line)));
                        line = CommentUtility.CommentOut(line);
                        Warnings.Add(ConversionNote.NoFixedBlockEquivalent);
                    }
                    else if (TextUtility.StartsWithAt(line, 0, "extern alias", true, true, true))
                    {
                        // Only a note is recorded; the line itself is emitted unchanged.
                        Warnings.Add(ConversionNote.NoExternAlias);
                    }
                    else
                    {
                        // Everything else goes through the full conversion chain. SkipLine and
                        // Abort leave the loop body here, so nothing below runs for those lines.
                        LineOutcome outcome = ConvertCodeLine();
                        if (outcome == LineOutcome.SkipLine)
                        {
                            continue;
                        }
                        if (outcome == LineOutcome.Abort)
                        {
                            return;
                        }
                    }
                }

                // Lines of one character or less, such as lone braces, and comment lines skip this
                // step. The remaining lines get pointer handling, include detection and
                // access-modifier placement.
                if (line.Trim().Length > 1 && !TextUtility.StartsWithAt(line, 0, CommentUtility.LineCommentMarker, true, true, true))
                {
                    // When smart pointers are used, the pointer conversion takes the place of
                    // return tracking; TrackReturnStatement runs only when the option is off.
                    if (Options.Cpp.UseSmartPointers)
                    {
                        CppHelpers.ConvertToSmartPointers(ref line, state.Includes);
                    }
                    else
                    {
                        TrackReturnStatement(line, state);
                    }
                    // Every emitted line is scanned, so the include set grows from whatever names
                    // appear in the converted text.
                    state.Includes.Scan(line);
                    // templatePrefix is set only by the signature conversions in ConvertCodeLine.
                    // If it still carries a C# where clause, the constraint will need either
                    // concepts or type traits, depending on the option.
                    if (TextUtility.IndexOfWord(templatePrefix, "where ", 0, true) > -1)
                    {
                        if (Options.Cpp.UseConcepts)
                        {
                            state.Includes.AddConcepts();
                        }
                        else
                        {
                            state.Includes.AddTypeTraits();
                        }
                    }
                    bool isTypeDefinition = lineKind == LineKind.ClassHeader || lineKind == LineKind.StructureHeader;
                    // Receives state.Output, so it can write an access label such as "public:"
                    // into the output before the line itself is appended. The label state is kept
                    // in state.CurrentAccess.
                    CppHelpers.ApplyAccessModifier(ref line, LineClassifier.IsTypeHeader(lineKind), isTypeDefinition, lineKind == LineKind.DelegateDeclaration, isSetter || isGetter, false, state.Output, ref state.CurrentAccess);
                }
                if (!isFragment)
                {
                    // Flushing here places any notes collected for this line above the line in the
                    // header output.
                    Warnings.Flush(state.Output);
                }
                // An attribute that stayed attached to a declaration is shown in one of two ways.
                // Local functions get it as a comment, indented like the original source line.
                // Other declarations get a general note that attributes have no equivalent.
                if (hasPendingAttribute)
                {
                    if (isLocalFunction)
                    {
                        state.Output.Append("\r\n" + CommentUtility.CommentOut(TextUtility.GetIndent(App.CurrentSourceLine) + attributeText));
                    }
                    else
                    {
                        Warnings.Write(state.Output, ConversionNote.NoEquivalentToAttributes);
                    }
                }
                // LocalFunctionConverter gets the first chance to write the line. Otherwise the
                // line is appended with a CRLF separator, except for the first line of an empty
                // builder.
                if (!LocalFunctionConverter.TryWriteLine(ref line, state, writeSource))
                {
                    if (state.Output.Length == 0)
                    {
                        state.Output.Append(line);
                    }
                    else
                    {
                        state.Output.Append("\r\n" + line);
                    }
                }
                // Definition lines keep only the declaration in the header when splitting source,
                // so a semicolon ends it there. The body header is written to the source builder
                // after the catch block.
                if (writeSource && isDefinitionLine && !isFragment)
                {
                    state.Output.Append(';');
                }
                // The trailing comment removed at the start of ConvertCodeLine is reattached after
                // the converted code.
                if (trailingComment.Length > 0)
                {
                    state.Output.Append(" " + CommentUtility.LineCommentMarker + trailingComment);
                }
                // Set by case or default label conversion; an opening brace is written at the
                // indent of the innermost block, so the label's statements get their own scope.
                if (needsCaseBrace && state.Blocks.Count > 0)
                {
                    state.Output.Append("\r\n" + state.Blocks.Peek().Indent + "{");
                }
                // The "while (...);" line that ends a do loop has already been written. The
                // DoWhileBlock is now closed, and the symbol scope one level deeper than the
                // remaining stack depth is ended.
                if (isDoWhileEnd && state.Blocks.Count > 0)
                {
                    bool endedClass, endedStruct, endedMethod, endedGetter, endedSetter, endedEnum, endedInterface, endedNamespace;
                    BlockCloser.CloseBlock(state, lines, lineIndex, false, out endedClass, out endedStruct, out endedMethod, out endedGetter, out endedSetter, out endedEnum, out endedInterface, out endedNamespace, out returnToHeader);
                    SymbolTable.Current.EndScope(state.Blocks.Count + 1, state.Output);
                }

                // Converts one non-comment, non-directive line in place, using the variables of
                // the surrounding loop. The order of calls matters. Aliases are expanded before
                // any conversion and restored near the end. Declarations are classified before
                // statement rewrites, and literal and operator rewrites come last. Each early
                // return decides whether the loop writes the line (Emit) or drops it (SkipLine).
                LineOutcome ConvertCodeLine()
                {
                    // Advances the per-line counter of the scope tracker before anything on this
                    // line registers names.
                    ScopeTracker.NextLine();
                    // The trailing comment is removed first so that no converter sees text inside
                    // it. The loop appends it again after the line.
                    CommentUtility.ExtractTrailingComment(ref line, out trailingComment);
                    // All three alias maps are expanded so converters see full names. Namespace
                    // and using aliases are put back by RestoreAliases near the end; global
                    // aliases are not restored.
                    SymbolTable.Current.ApplyAliases(ref line, state.UsingAliases);
                    SymbolTable.Current.ApplyAliases(ref line, state.NamespaceAliases);
                    SymbolTable.Current.ApplyAliases(ref line, state.GlobalAliases);
                    // Lambda and generic-name conversion is skipped for using directives without
                    // parentheses, since those contain only names.
                    if (!TextUtility.StartsWithAt(line, 0, "using ", true, true, true) || line.IndexOf('(') != -1)
                    {
                        // Multi-line lambdas may read the following lines from the list, so they
                        // are handled before the single-line lambda rewrite.
                        LambdaConverter.ConvertMultiLineLambdas(ref line, lines, lineIndex);
                        LambdaConverter.ConvertLambdas(ref line);
                        GenericsConverter.ConvertGenericNames(ref line, false);
                    }
                    // Interpolated strings are rewritten before doc comments and block keywords,
                    // so later steps see ordinary expressions.
                    ExpressionConverter.ConvertInterpolatedStrings(ref line);
                    KeywordConverter.ConvertDocComments(ref line, lines, lineIndex, ref trailingComment);
                    // Single-line block forms are only split outside method bodies; inside a body
                    // InCodeBlock is true and the line is left as it is.
                    if (!state.InCodeBlock)
                    {
                        bool convertedBlock;
                        ControlFlowConverter.ConvertSingleLineBlocks(ref line, out convertedBlock);
                    }
                    // Attribute lines. Assembly-level attributes that SourceFileSplitter collects
                    // are dropped here and written after the loop. Otherwise the attribute text is
                    // split off the line so the declaration can be converted on its own.
                    if (TextUtility.StartsWithAt(line, 0, '[', true))
                    {
                        App.ScanLine(line);
                        if (SourceFileSplitter.TryCollectAttribute(line, fileName, state.CollectedAttributes))
                        {
                            return LineOutcome.SkipLine;
                        }
                        DeclarationConverter.ExtractAttributes(ref line, out attributeText);
                        // The attribute filled the whole line. A note is recorded for assembly and
                        // module attributes, and for attributes followed by a preprocessor
                        // directive other than #region. In every case attributeText is cleared and
                        // the now-empty line is emitted.
                        if (line.Trim().Length == 0)
                        {
                            string compactAttribute = TextExtensions.RemoveWhitespace(attributeText);
                            if (TextUtility.StartsWithAt(compactAttribute, 0, "[assembly:", false, false, false) || TextUtility.StartsWithAt(compactAttribute, 0, "[module:", false, false, false))
                            {
                                Warnings.Add(ConversionNote.NoEquivalentToAttributes);
                            }
                            else
                            {
                                // Looks at the next code line only to decide on the note; nothing
                                // is changed there.
                                int nextCodeLine = LineScanner.NextCodeLine(lines, lineIndex + 1);
                                if (nextCodeLine > -1 && TextUtility.StartsWithAt(lines[nextCodeLine], 0, "#", true, true, true) && !TextUtility.StartsWithAt(lines[nextCodeLine], 0, "#region", true, false, true))
                                {
                                    Warnings.Add(ConversionNote.NoEquivalentToAttributes);
                                }
                            }
                            attributeText = "";
                            return LineOutcome.Emit;
                        }
                        // An attribute on the same line as a declaration stays pending until the
                        // loop writes the line, where it becomes a comment or a note.
                        hasPendingAttribute = true;
                        // AggressiveInlining has a direct equivalent, so it becomes an inline
                        // keyword (added by ProcessMethodHeader) and no attribute note is written.
                        // The text tested here already uses "::", so it has been converted before
                        // this point.
                        if (attributeText.Contains("MethodImplOptions::AggressiveInlining"))
                        {
                            isInline = true;
                            attributeText = "";
                            hasPendingAttribute = false;
                        }
                    }
                    else if (!isFragment)
                    {
                        App.ScanLine(line);
                    }
                    // Modifiers are converted before block keywords are checked, so accessor lines
                    // such as "private get" reach ProcessBlockKeyword in their final form.
                    KeywordConverter.ConvertModifiers(ref line);
                    bool handledKeyword, skipKeywordLine;
                    // Handles accessor headers, braces, try/catch/finally, else, do, checked,
                    // unchecked and unsafe. A handled line is emitted without any of the statement
                    // conversions below, and skipKeywordLine drops it entirely.
                    ProcessBlockKeyword(ref line, state, out handledKeyword, out skipKeywordLine, isFragment, headerOutput, sourceOutput, lines, lineIndex, ref insertIndex, ref trailingComment, ref writeSource, separateSource, ref isGetter, ref isSetter, ref isDefinitionLine, ref returnToHeader, ref preprocessorState, preprocessorTracker);
                    if (skipKeywordLine)
                    {
                        return LineOutcome.SkipLine;
                    }
                    if (handledKeyword)
                    {
                        return LineOutcome.Emit;
                    }
                    // A lone semicolon is an empty statement inside a body and is kept there.
                    // Outside a body it is emptied, so only a blank line remains.
                    if (TextExtensions.EndsWithChar(line, ';') && line.Trim() == ";")
                    {
                        if (!state.InCodeBlock)
                        {
                            line = "";
                        }
                        return LineOutcome.Emit;
                    }

                    // var is replaced before the generic preprocessing and before local-function
                    // detection, so both see an explicit type.
                    KeywordConverter.ConvertVarKeyword(ref line);
                    CppHelpers.PreprocessStatement(ref line, lines, lineIndex);
                    // May insert lines through insertIndex, so it runs before any classification
                    // that could also insert after this line.
                    LocalFunctionConverter.Convert(ref line, lines, lineIndex, ref insertIndex, state);
                    bool isMethod = false;
                    bool isAutoProperty = false;
                    bool isField = false;
                    // Enum members are converted by DeclarationConverter, which may consume the
                    // pending attribute and trailing comment. A handled member is written there
                    // and the line is skipped.
                    if (state.InEnum)
                    {
                        bool enumMemberHandled;
                        DeclarationConverter.ConvertEnumMember(line, state, ref trailingComment, ref hasPendingAttribute, ref attributeText, out enumMemberHandled);
                        if (enumMemberHandled)
                        {
                            return LineOutcome.SkipLine;
                        }
                    }
                    else if (TypeContext.Current.CurrentTypeKind == TypeKind.InterfaceType && !state.InCodeBlock)
                    {
                        line = line.TrimEnd();
                        bool isTuple;
                        // Classification looks ahead when the declaration spans several lines, so
                        // a multi-line member is judged as a whole.
                        LineKind interfaceLineKind = LineClassifier.Classify(line, CommentingHelper.SpansMultipleLines(line, lines, lineIndex), "", out isTuple);
                        if (interfaceLineKind == LineKind.FieldDeclaration)
                        {
                            if (isTuple)
                            {
                                Warnings.Add(ConversionNote.TupleField);
                                return LineOutcome.Emit;
                            }
                            KeywordConverter.ConvertInterfaceField(ref line);
                            DeclarationConverter.ConvertFieldDeclaration(ref line, false);
                            isField = true;
                        }
                        else if (interfaceLineKind == LineKind.MethodHeader)
                        {
                            // An interface method without an access modifier gets "public" so that
                            // ProcessMethodHeader handles it as a public member; the word is
                            // removed again after conversion.
                            if (LineClassifier.GetAccessModifier(line).Length == 0)
                            {
                                line = TextUtility.GetIndent(line) + Keywords.Public + " " + line.TrimStart();
                            }
                            bool interfaceSkipToOutput, interfaceSkipLine;
                            ProcessMethodHeader(ref line, state, lines, lineIndex, isInline, out templatePrefix, out isAbstract, ref writeSource, separateSource, ref isDefinitionLine, ref initializerList, out interfaceSkipToOutput, out interfaceSkipLine);
                            if (interfaceSkipToOutput)
                            {
                                return LineOutcome.Emit;
                            }
                            // Removes the temporary "public" and any explicit one, and the include
                            // collection that follows sees the line without it.
                            line = TextUtility.ReplaceWord(line, Keywords.Public + " ", "", false, true);
                            if (!isFragment)
                            {
                                IncludeWriter.CollectIncludes(line, fileName, writeSource, state.Output == sourceOutput, state.DeclaredTypes, true);
                            }
                            isMethod = true;
                        }
                        else
                        {
                            if (LineClassifier.ShouldBeExcluded(line))
                            {
                                line = CommentUtility.CommentOut(line);
                                return LineOutcome.Emit;
                            }
                            if (LineClassifier.IsEvent(line))
                            {
                                Warnings.Add(ConversionNote.EventCannotBeConvertedToCPlus);
                                line = CommentUtility.CommentOut(line);
                                return LineOutcome.Emit;
                            }
                            // Type headers nested inside the interface skip this step and are
                            // classified again later in the pass.
                            if (!LineClassifier.IsTypeHeader(interfaceLineKind))
                            {
                                if (LineClassifier.IsTupleReturningMethod(line))
                                {
                                    Warnings.Add(ConversionNote.TupleReturningMethod);
                                    line = CommentUtility.CommentOut(line);
                                    return LineOutcome.Emit;
                                }
                                if (LineClassifier.IsRefReturningMethod(line))
                                {
                                    Warnings.Add(ConversionNote.RefReturningMethod);
                                    line = CommentUtility.CommentOut(line);
                                    return LineOutcome.Emit;
                                }
                                // BeginMember and EndMember bracket the signature conversion so
                                // that member-scoped lookups made during it are tied to this
                                // member.
                                TypeContext.Current.BeginMember(line);
                                bool interfacePropertyRemoved;
                                KeywordConverter.ConvertInterfaceProperty(ref line, out interfacePropertyRemoved);
                                if (interfacePropertyRemoved)
                                {
                                    return LineOutcome.Emit;
                                }
                                BlockKind memberBlockKind;
                                string memberBaseCall;
                                TypeInfo memberReturnType;
                                bool memberIsConst;
                                // Converts the signature with no type name, so the interface
                                // member is not treated as a constructor of the type.
                                DeclarationConverter.ConvertMethodSignature(ref line, lines, lineIndex, state, out memberBlockKind, "", false, false, true, false, out templatePrefix, false, out isAbstract, false, false, out memberBaseCall, out memberReturnType, out memberIsConst);
                                TypeContext.Current.EndMember();
                                string memberName = LineClassifier.GetMemberName(line);
                                string memberAccess = LineClassifier.GetAccessModifier(line);
                                // Rebuilds the line as access, virtual, then the signature, with
                                // the trailing semicolon removed. Member templates skip virtual
                                // because C++ does not allow virtual function templates. For
                                // example, "void Run();" with no access and no template becomes
                                // "public virtual void Run()", and then "public virtual void Run()
                                // = 0;" below.
                                if (memberAccess.Length > 0)
                                {
                                    line = TextUtility.ReplaceWord(line, memberAccess + " ", "", false, true);
                                    if (templatePrefix.Length == 0)
                                    {
                                        line = TextUtility.GetIndent(line) + memberAccess + " " + Keywords.Virtual + " " + line.TrimStart().TrimEnd(';');
                                    }
                                    else
                                    {
                                        line = TextUtility.GetIndent(line) + memberAccess + " " + line.TrimStart().TrimEnd(';');
                                    }
                                }
                                else if (templatePrefix.Length == 0)
                                {
                                    line = TextUtility.GetIndent(line) + Keywords.Public + " " + Keywords.Virtual + " " + line.TrimStart().TrimEnd(';');
                                }
                                else
                                {
                                    line = TextUtility.GetIndent(line) + Keywords.Public + " " + line.TrimStart().TrimEnd(';');
                                }
                                // Property members are excluded here because their accessors
                                // produce their own declarations later.
                                if (memberBlockKind != BlockKind.PropertyBlock)
                                {
                                    line += " = 0;";
                                    string renamedMember;
                                    // A pending rename for this method is applied to the declared
                                    // name followed by its opening parenthesis, so other uses of
                                    // the same text are untouched.
                                    if (SymbolTable.Current.TryGetRenamedMethod(out renamedMember))
                                    {
                                        line = TextUtility.ReplaceWord(line, memberName + "(", renamedMember + "(", false, true);
                                    }
                                }
                                if (!isFragment)
                                {
                                    IncludeWriter.CollectIncludes(line, fileName, writeSource, state.Output == sourceOutput, state.DeclaredTypes, true);
                                }
                                // Records what the interface member turned into, so that the
                                // shared code below treats it as a method or a property
                                // declaration.
                                if (interfaceLineKind == LineKind.AutomaticProperty)
                                {
                                    isAutoProperty = true;
                                }
                                else
                                {
                                    isMethod = true;
                                }
                            }
                        }
                    }

                    if (isField)
                    {
                        lineKind = LineKind.FieldDeclaration;
                    }
                    else if (isMethod)
                    {
                        lineKind = LineKind.MethodHeader;
                    }
                    else if (isAutoProperty)
                    {
                        lineKind = LineKind.AutomaticProperty;
                    }
                    else
                    {
                        // Trailing spaces are trimmed before classification so that checks on the
                        // line's end see the last real character.
                        line = line.TrimEnd();
                        // Inside a body every line is a statement; only lines outside a body are
                        // classified as declarations.
                        if (state.InCodeBlock || line.Trim().Length == 0)
                        {
                            lineKind = LineKind.Other;
                        }
                        else
                        {
                            // spansLines is also used by several cases below to decide between
                            // commenting out one line and commenting out a whole block.
                            bool spansLines = CommentingHelper.SpansMultipleLines(line, lines, lineIndex);
                            bool isTupleField;
                            lineKind = LineClassifier.Classify(line, spansLines, TypeContext.Current.CurrentTypeName(), out isTupleField);
                            // With the option set, an auto property becomes a plain field unless
                            // it has a private getter or setter. Those need accessor methods to
                            // keep their separate access, so they are expanded instead.
                            if (lineKind == LineKind.AutomaticProperty && Options.General.AutoPropertiesAsFields && TextExtensions.IndexOfText(line, "private set") == -1 && TextExtensions.IndexOfText(line, "private get") == -1)
                            {
                                AutoPropertyConverter.ConvertToField(ref line, ref lineKind, TypeContext.Current.FieldNames);
                            }
                            switch (lineKind)
                            {
                                // Partial method definitions lose the partial keyword after a
                                // note. They then get the same tuple, ref-return and exclusion
                                // checks as other methods, and their signature is converted with
                                // the current type name.
                                case LineKind.PartialMethodDefinition:
                                {
                                    Warnings.Add(ConversionNote.PartialMethods);
                                    line = TextUtility.ReplaceWord(line, "partial ", "", false, true);
                                    if (LineClassifier.IsTupleReturningMethod(line))
                                    {
                                        Warnings.Add(ConversionNote.TupleReturningMethod);
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    if (LineClassifier.IsRefReturningMethod(line))
                                    {
                                        Warnings.Add(ConversionNote.RefReturningMethod);
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    // The signature conversion runs between BeginMember and
                                    // EndMember, like every other member conversion in this pass.
                                    TypeContext.Current.BeginMember(line);
                                    BlockKind partialBlockKind;
                                    string partialBaseCall;
                                    TypeInfo partialReturnType;
                                    bool partialIsConst;
                                    DeclarationConverter.ConvertMethodSignature(ref line, lines, lineIndex, state, out partialBlockKind, TypeContext.Current.CurrentTypeName(), true, false, false, false, out templatePrefix, false, out isAbstract, false, false, out partialBaseCall, out partialReturnType, out partialIsConst);
                                    TypeContext.Current.EndMember();
                                    string partialName = LineClassifier.GetMemberName(line);
                                    string renamedPartial;
                                    // A pending rename replaces only the name followed by its
                                    // parenthesis.
                                    if (SymbolTable.Current.TryGetRenamedMethod(out renamedPartial))
                                    {
                                        line = TextUtility.ReplaceWord(line, partialName + "(", renamedPartial + "(", false, true);
                                    }
                                    break;
                                }
                                // Abstract methods get the same checks. Property-shaped abstract
                                // members are not renamed, because their accessors are produced
                                // separately.
                                case LineKind.AbstractMethodHeader:
                                {
                                    if (LineClassifier.IsTupleReturningMethod(line))
                                    {
                                        Warnings.Add(ConversionNote.TupleReturningMethod);
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    if (LineClassifier.IsRefReturningMethod(line))
                                    {
                                        Warnings.Add(ConversionNote.RefReturningMethod);
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    TypeContext.Current.BeginMember(line);
                                    BlockKind abstractBlockKind;
                                    string abstractBaseCall;
                                    TypeInfo abstractReturnType;
                                    bool abstractIsConst;
                                    DeclarationConverter.ConvertMethodSignature(ref line, lines, lineIndex, state, out abstractBlockKind, TypeContext.Current.CurrentTypeName(), true, false, false, false, out templatePrefix, false, out isAbstract, false, false, out abstractBaseCall, out abstractReturnType, out abstractIsConst);
                                    TypeContext.Current.EndMember();
                                    if (abstractBlockKind != BlockKind.PropertyBlock)
                                    {
                                        string abstractName = LineClassifier.GetMemberName(line);
                                        string renamedAbstract;
                                        if (SymbolTable.Current.TryGetRenamedMethod(out renamedAbstract))
                                        {
                                            line = TextUtility.ReplaceWord(line, abstractName + "(", renamedAbstract + "(", false, true);
                                        }
                                    }
                                    break;
                                }
                                case LineKind.AutomaticProperty:
                                {
                                    // An auto property is expanded into explicit accessors,
                                    // inserted after this line. The line itself is then dropped,
                                    // so the inserted lines are what later iterations convert.
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    bool expanded;
                                    ExpandAutomaticProperty(ref line, lines, ref insertIndex, out expanded);
                                    if (expanded)
                                    {
                                        // Warnings are flushed here because SkipLine bypasses the
                                        // loop's normal flush.
                                        Warnings.Flush(state.Output);
                                        return LineOutcome.SkipLine;
                                    }
                                    break;
                                }
                                // A P/Invoke declaration becomes an imported function declaration.
                                // The signature is converted, extern is removed next to static, a
                                // semicolon is added, and __declspec(dllimport) is placed in
                                // front. For example, "static extern int Beep(int f)" turns into
                                // "__declspec(dllimport) static int Beep(int f);" once its types
                                // are converted.
                                case LineKind.APIDeclaration:
                                {
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    BlockKind apiBlockKind;
                                    string apiBaseCall;
                                    TypeInfo apiReturnType;
                                    bool apiIsConst;
                                    DeclarationConverter.ConvertMethodSignature(ref line, lines, lineIndex, state, out apiBlockKind, "", false, false, false, false, out templatePrefix, false, out isAbstract, (TextUtility.IndexOfWord(line, Keywords.Static, 0, true) > -1), false, out apiBaseCall, out apiReturnType, out apiIsConst);
                                    line = TextUtility.ReplaceWord(line, Keywords.Static + " " + Keywords.Extern, Keywords.Static, false, true);
                                    line = TextUtility.ReplaceWord(line, Keywords.Extern + " " + Keywords.Static, Keywords.Static, false, true);
                                    line += ";";
                                    line = TextUtility.GetIndent(line) + "__declspec(dllimport) " + line.TrimStart();
                                    // The DllImport attribute text carries the library details, so
                                    // it is kept as a comment below a conversion note, and the
                                    // pending attribute is cleared so the loop does not note it
                                    // again.
                                    if (attributeText.Length > 0)
                                    {
                                        Warnings.Write(state.Output, ConversionNote.DllImportConversion);
                                        state.Output.Append("\r\n" + CommentUtility.CommentOut(attributeText.TrimStart()));
                                        hasPendingAttribute = false;
                                        attributeText = "";
                                    }
                                    string apiName = LineClassifier.GetMemberName(line);
                                    // The private flag is taken from the converted line and passed
                                    // to the name mapper together with the function name.
                                    bool apiIsPrivate = TextUtility.IndexOfWord(line, "private", 0, true) > -1;
                                    string mappedApiName;
                                    if (NameMapper.TryMapApi(apiName, apiIsPrivate, out mappedApiName))
                                    {
                                        line = TextUtility.ReplaceWord(line, apiName + "(", mappedApiName + "(", false, true);
                                    }
                                    break;
                                }
                                // A delegate becomes a std::function alias. Its qualified name is
                                // recorded as a declared type, the signature is converted, the
                                // name before the parenthesis is removed, and "delegate " becomes
                                // the alias head. For example, a line reading "delegate int
                                // Handler(int x)" becomes "using Handler = std::function<int (int
                                // x)>;".
                                case LineKind.DelegateDeclaration:
                                {
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    string delegateName = LineClassifier.GetDelegateName(line);
                                    // The nested name uses "." as separator here; the same form is
                                    // used for enums and for type headers in DeclaredTypes.
                                    state.DeclaredTypes.Add((TypeContext.Current.QualifiedTypeName.Length > 0 ? TypeContext.Current.QualifiedTypeName + "." : "") + delegateName);
                                    TypeContext.Current.BeginMember(line);
                                    BlockKind delegateBlockKind;
                                    string delegateBaseCall;
                                    TypeInfo delegateReturnType;
                                    bool delegateIsConst;
                                    DeclarationConverter.ConvertMethodSignature(ref line, lines, lineIndex, state, out delegateBlockKind, TypeContext.Current.CurrentTypeName(), false, false, false, false, out templatePrefix, true, out isAbstract, (TextUtility.IndexOfWord(line, Keywords.Static, 0, true) > -1), false, out delegateBaseCall, out delegateReturnType, out delegateIsConst);
                                    TypeContext.Current.EndMember();
                                    // The name is removed only when the line has a parameter list;
                                    // the search for it ends at that parenthesis, so the return
                                    // type is never touched.
                                    int delegateParenIndex = line.IndexOf('(');
                                    if (delegateParenIndex > -1)
                                    {
                                        int delegateNameIndex = TextExtensions.LastIndexOfWord(line, delegateName, delegateParenIndex);
                                        line = line.Remove(delegateNameIndex, delegateName.Length);
                                    }
                                    line = TextUtility.ReplaceWord(line, "delegate ", "using " + delegateName + " = std::function<", false, true);
                                    line = line.TrimEnd() + ">;";
                                    break;
                                }
                                // Tuple-returning methods are commented out as whole blocks.
                                // Ref-returning methods are commented out as a block or as one
                                // line, depending on spansLines. All other method headers go
                                // through ProcessMethodHeader, which may drop the line or send it
                                // straight to output.
                                case LineKind.MethodHeader:
                                {
                                    if (LineClassifier.IsTupleReturningMethod(line))
                                    {
                                        CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
                                        Warnings.Add(ConversionNote.TupleReturningMethod);
                                        return LineOutcome.Emit;
                                    }
                                    if (LineClassifier.IsRefReturningMethod(line))
                                    {
                                        if (spansLines)
                                        {
                                            CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
                                        }
                                        else
                                        {
                                            line = CommentUtility.CommentOut(line);
                                        }
                                        Warnings.Add(ConversionNote.RefReturningMethod);
                                        return LineOutcome.Emit;
                                    }
                                    bool methodSkipToOutput, methodSkipLine;
                                    ProcessMethodHeader(ref line, state, lines, lineIndex, isInline, out templatePrefix, out isAbstract, ref writeSource, separateSource, ref isDefinitionLine, ref initializerList, out methodSkipToOutput, out methodSkipLine);
                                    if (methodSkipLine)
                                    {
                                        return LineOutcome.SkipLine;
                                    }
                                    if (methodSkipToOutput)
                                    {
                                        return LineOutcome.Emit;
                                    }
                                    break;
                                }
                                // A class header updates a lot of state before the line is
                                // rewritten. It pushes a ClassBlock, enters the type in
                                // TypeContext, and may write a template line and insert a mutex
                                // field. It also decides writeSource for templates, records
                                // base-class details, and appends the converted base list or
                                // std::enable_shared_from_this.
                                case LineKind.ClassHeader:
                                {
                                    // Member tracking starts over for each class, so names from a
                                    // previous type do not carry over.
                                    ScopeTracker.ResetMembers();
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
                                        return LineOutcome.Emit;
                                    }
                                    string className = LineClassifier.GetClassName(line);
                                    LineClassifier.ValidateTypeName(line, className);
                                    List<string> classTypeParameters;
                                    Dictionary<string, List<string>> classConstraints;
                                    // Type parameters and their where-constraints are parsed from
                                    // the original header before ConvertClassHeader rewrites it.
                                    GenericParser.Parse(line, out classTypeParameters, out classConstraints);
                                    state.CurrentAccess = "";
                                    List<string> classBaseTypes = new List<string>();
                                    CppHelpers.RegisterTypeName(className);
                                    // Read before EnterType, so a class directly in a namespace
                                    // counts as top level here; after EnterType the same class has
                                    // nesting level 1.
                                    bool classIsTopLevel = TypeContext.Current.NestingLevel == 0;
                                    string baseClass;
                                    bool classIsStatic, classIsAbstract;
                                    string classGenericParameters, classBaseList;
                                    // Returns the base class separately from the full base list.
                                    // The base class feeds TypeContext and the symbol lookup; the
                                    // base list is what gets appended to the header line.
                                    DeclarationConverter.ConvertClassHeader(ref line, className, classIsTopLevel, out baseClass, out classIsStatic, out classIsAbstract, out classGenericParameters, classBaseTypes, out classBaseList);
                                    state.Blocks.Push(new CodeBlock(BlockKind.ClassBlock, TextUtility.GetIndent(line)));
                                    string baseName, baseGenericArguments;
                                    // Splits a generic base such as "List<int>" into name and
                                    // arguments; the argument count is used so that classes of
                                    // different arity stay apart in the lookup.
                                    LineScanner.SplitGenericName(baseClass, out baseName, out baseGenericArguments);
                                    int baseArity = GenericParser.CountArguments(baseGenericArguments);
                                    string classTemplateLine;
                                    if (classGenericParameters.Length > 0)
                                    {
                                        classTemplateLine = ConvertGenericParametersToTemplate(classGenericParameters);
                                    }
                                    else
                                    {
                                        classTemplateLine = "";
                                    }
                                    TypeContext.Current.EnterType(className, classTypeParameters, classConstraints, TypeKind.ClassType, classIsStatic, classIsAbstract, classBaseTypes, false, classTemplateLine);
                                    ClassInfo currentClass = SymbolTable.Current.CurrentClass;
                                    bool isSpecialization;
                                    string baseTypeName;
                                    ClassInfo baseInfo;
                                    string mappedClassName;
                                    // A class that uses lock gets a mutex field right after its
                                    // opening brace, unless a lock field name is already known.
                                    // The blank line is inserted first and the field at the same
                                    // index, so the field ends up above the blank. With
                                    // UseStdMutex off, only the blank line is added.
                                    if (currentClass != null && currentClass.UsesLock)
                                    {
                                        int classBraceLine = LineScanner.NextCodeLine(lines, lineIndex + 1);
                                        if (classBraceLine > -1 && TextUtility.StartsWithAt(lines[classBraceLine], 0, '{', true) && CppHelpers.LockFieldName.Length == 0)
                                        {
                                            if (LineScanner.NextCodeLine(lines, classBraceLine + 1) > -1)
                                            {
                                                lines.Insert(classBraceLine + 1, "");
                                            }
                                            if (Options.Cpp.UseStdMutex)
                                            {
                                                lines.Insert(classBraceLine + 1, TextUtility.GetIndent(line) + PreprocessorConverter.IndentUnit + "private std::mutex lock_object;");
                                            }
                                        }
                                    }
                                    // An explicit specialization is written with an empty template
                                    // parameter list; otherwise the template line built from the
                                    // generic parameters goes out above the class line.
                                    SourceFileSplitter.IsExplicitSpecialization(ref line, out isSpecialization);
                                    if (classGenericParameters.Length > 0 || isSpecialization)
                                    {
                                        if (isSpecialization)
                                        {
                                            state.Output.Append("\r\n" + TextUtility.GetIndent(line) + "template<>");
                                        }
                                        else
                                        {
                                            state.Output.Append("\r\n" + TextUtility.GetIndent(line) + classTemplateLine);
                                            if (TextUtility.IndexOfWord(classTemplateLine, "where ", 0, true) > -1)
                                            {
                                                if (Options.Cpp.UseConcepts)
                                                {
                                                    state.Includes.AddConcepts();
                                                }
                                                else
                                                {
                                                    state.Includes.AddTypeTraits();
                                                }
                                            }
                                        }
                                        // With KeepTemplatesInHeader, a generic class keeps its
                                        // bodies in the header. A non-generic class inside a
                                        // generic one also stays there, while other classes go
                                        // back to the configured split.
                                        if (Options.Cpp.KeepTemplatesInHeader)
                                        {
                                            writeSource = false;
                                        }
                                    }
                                    else if (Options.Cpp.KeepTemplatesInHeader)
                                    {
                                        // TypeContext has already entered the new class, so
                                        // IsGeneric here refers to the class stack including this
                                        // class.
                                        if (TypeContext.Current.IsGeneric)
                                        {
                                            writeSource = false;
                                        }
                                        else
                                        {
                                            writeSource = separateSource;
                                        }
                                    }
                                    TypeContext.Current.SetBaseClass(baseName, baseGenericArguments);
                                    TypeContext.Current.SetBaseArity(baseName, baseArity);
                                    TypeContext.Current.SetTypeParameters(classBaseTypes);
                                    // The base is looked up by name and arity; if it is not found,
                                    // the plain name from the header is used instead.
                                    baseInfo = SymbolTable.Current.FindClass(baseName, baseArity);
                                    if (baseInfo != null)
                                    {
                                        baseTypeName = baseInfo.Name;
                                    }
                                    else
                                    {
                                        baseTypeName = baseName;
                                    }
                                    // A base that has the same name as the previous type gets a
                                    // partial-class note in the trailing comment.
                                    if (baseTypeName.Length > 0 && TypeContext.Current.PreviousTypeName == baseTypeName)
                                    {
                                        CppHelpers.AppendPartialNote(ref trailingComment);
                                    }
                                    state.DeclaredTypes.Add(TypeContext.Current.QualifiedTypeName);
                                    if (classBaseList.Length > 0)
                                    {
                                        string convertedBaseList = DeclarationConverter.ConvertBaseList(classBaseList);
                                        line = line + " : " + convertedBaseList;
                                        // Under smart pointers a root class also derives from
                                        // std::enable_shared_from_this of itself, with its generic
                                        // parameters included. For example, "class Node" becomes
                                        // "class Node : std::enable_shared_from_this<Node>". In
                                        // snippet mode this happens only when the snippet declares
                                        // types.
                                        if (Options.Cpp.UseSmartPointers && TypeContext.Current.IsRootClass && (!App.IsSnippetMode || state.ContainsTypeDeclaration))
                                        {
                                            line = line + ", std::enable_shared_from_this<" + className + classGenericParameters + ">";
                                            state.Includes.AddMemory();
                                        }
                                    }
                                    else if (Options.Cpp.UseSmartPointers && !classIsStatic)
                                    {
                                        if (!App.IsSnippetMode || state.ContainsTypeDeclaration)
                                        {
                                            line = line + " : std::enable_shared_from_this<" + className + classGenericParameters + ">";
                                            state.Includes.AddMemory();
                                        }
                                    }
                                    // The class and its base are registered with their argument
                                    // lists so that later generic names can be converted using
                                    // them.
                                    GenericsConverter.RegisterGenericType(className, GenericParser.JoinParameters(classTypeParameters));
                                    if (baseName.Length > 0)
                                    {
                                        GenericsConverter.RegisterGenericType(baseName, baseGenericArguments);
                                    }
                                    if (classBaseTypes != null)
                                    {
                                        GenericsConverter.RegisterTypeParameters(classBaseTypes);
                                    }
                                    if (NameMapper.TryMapTypeName(className, out mappedClassName))
                                    {
                                        line = TextUtility.ReplaceWord(line, className, mappedClassName, false, true);
                                    }
                                    // NestingLevel is 1 here because EnterType has already counted
                                    // this class, so only outermost types are exported.
                                    if (ModuleOptions.UseModules && TypeContext.Current.NestingLevel == 1)
                                    {
                                        line = TextUtility.GetIndent(line) + "export " + line.TrimStart();
                                    }
                                    break;
                                }
                                case LineKind.StructureHeader:
                                {
                                    // Structs follow the class steps, with differences: there is
                                    // no lock field, no base-class lookup and no
                                    // enable_shared_from_this. A readonly struct marks the type
                                    // read-only, which later makes its instance methods const.
                                    ScopeTracker.ResetMembers();
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
                                        return LineOutcome.Emit;
                                    }
                                    string structName = LineClassifier.GetStructName(line);
                                    LineClassifier.ValidateTypeName(line, structName);
                                    List<string> structTypeParameters;
                                    Dictionary<string, List<string>> structConstraints;
                                    GenericParser.Parse(line, out structTypeParameters, out structConstraints);
                                    // Checked on the original header before ConvertStructHeader
                                    // rewrites it.
                                    bool isReadOnlyStruct = TextUtility.IndexOfWord(line, "readonly struct", 0, true) > -1;
                                    state.CurrentAccess = "";
                                    List<string> structBaseTypes = new List<string>();
                                    CppHelpers.RegisterTypeName(structName);
                                    bool structIsTopLevel = TypeContext.Current.NestingLevel == 0;
                                    string structGenericParameters, structBaseList;
                                    DeclarationConverter.ConvertStructHeader(ref line, structName, structIsTopLevel, out structGenericParameters, structBaseTypes, out structBaseList);
                                    string structTemplateLine = "";
                                    if (structGenericParameters.Length > 0)
                                    {
                                        structTemplateLine = ConvertGenericParametersToTemplate(structGenericParameters);
                                        state.Output.Append("\r\n" + TextUtility.GetIndent(line) + structTemplateLine);
                                        if (TextUtility.IndexOfWord(structTemplateLine, "where ", 0, true) > -1)
                                        {
                                            if (Options.Cpp.UseConcepts)
                                            {
                                                state.Includes.AddConcepts();
                                            }
                                            else
                                            {
                                                state.Includes.AddTypeTraits();
                                            }
                                        }
                                        // Same header rule as for classes: generic structs, or any
                                        // struct nested in a generic type, keep their bodies in
                                        // the header when the option is set.
                                        if (Options.Cpp.KeepTemplatesInHeader)
                                        {
                                            writeSource = false;
                                        }
                                    }
                                    else if (Options.Cpp.KeepTemplatesInHeader)
                                    {
                                        if (TypeContext.Current.IsGeneric)
                                        {
                                            writeSource = false;
                                        }
                                        else
                                        {
                                            writeSource = separateSource;
                                        }
                                    }
                                    // The block is pushed after the template line has been
                                    // written, and before EnterType.
                                    state.Blocks.Push(new CodeBlock(BlockKind.StructBlock, TextUtility.GetIndent(line)));
                                    TypeContext.Current.EnterType(structName, structTypeParameters, structConstraints, TypeKind.DotNetStructType, false, false, structBaseTypes, true, structTemplateLine);
                                    TypeContext.Current.SetTypeParameters(structBaseTypes);
                                    if (isReadOnlyStruct)
                                    {
                                        TypeContext.Current.MarkReadOnly();
                                    }
                                    state.DeclaredTypes.Add(TypeContext.Current.QualifiedTypeName);
                                    if (structBaseList.Length > 0)
                                    {
                                        structBaseList = DeclarationConverter.ConvertBaseList(structBaseList);
                                        line = line + " : " + structBaseList;
                                    }
                                    string mappedStructName;
                                    if (NameMapper.TryMapTypeName(structName, out mappedStructName))
                                    {
                                        line = TextUtility.ReplaceWord(line, structName, mappedStructName, false, true);
                                    }
                                    if (ModuleOptions.UseModules && TypeContext.Current.NestingLevel == 1)
                                    {
                                        line = TextUtility.GetIndent(line) + "export " + line.TrimStart();
                                    }
                                    break;
                                }
                                case LineKind.InterfaceHeader:
                                {
                                    // Interfaces reset the access label, write a template line
                                    // when generic, push an InterfaceBlock and enter the type as
                                    // abstract. Their members are then handled by the interface
                                    // branch above until the closing brace exits the type.
                                    state.CurrentAccess = "";
                                    List<string> interfaceTypeParameters;
                                    Dictionary<string, List<string>> interfaceConstraints;
                                    // Parsed before the exclusion check, unlike classes and
                                    // structs, but the parsed values are only used if the
                                    // interface is kept.
                                    GenericParser.Parse(line, out interfaceTypeParameters, out interfaceConstraints);
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
                                        return LineOutcome.Emit;
                                    }
                                    string interfaceName = LineClassifier.GetInterfaceName(line);
                                    CppHelpers.RegisterTypeName(interfaceName);
                                    bool interfaceIsTopLevel = TypeContext.Current.NestingLevel == 0;
                                    string interfaceGenericParameters, interfaceBaseList;
                                    DeclarationConverter.ConvertInterfaceHeader(ref line, interfaceName, interfaceIsTopLevel, out interfaceGenericParameters, out interfaceBaseList);
                                    string mappedInterfaceName;
                                    if (interfaceGenericParameters.Length > 0)
                                    {
                                        string interfaceTemplateLine = ConvertGenericParametersToTemplate(interfaceGenericParameters);
                                        state.Output.Append("\r\n" + TextUtility.GetIndent(line) + interfaceTemplateLine);
                                        if (TextUtility.IndexOfWord(interfaceTemplateLine, "where ", 0, true) > -1)
                                        {
                                            if (Options.Cpp.UseConcepts)
                                            {
                                                state.Includes.AddConcepts();
                                            }
                                            else
                                            {
                                                state.Includes.AddTypeTraits();
                                            }
                                        }
                                    }
                                    state.Blocks.Push(new CodeBlock(BlockKind.InterfaceBlock, TextUtility.GetIndent(line)));
                                    // Entered with the abstract flag set and no base types, so
                                    // base interfaces are known only from the converted base list
                                    // on the line.
                                    TypeContext.Current.EnterType(interfaceName, interfaceTypeParameters, interfaceConstraints, TypeKind.InterfaceType, false, true, new List<string>(), false, "");
                                    state.DeclaredTypes.Add(TypeContext.Current.QualifiedTypeName);
                                    if (interfaceBaseList.Length > 0)
                                    {
                                        interfaceBaseList = DeclarationConverter.ConvertBaseList(interfaceBaseList);
                                        line = line + " : " + interfaceBaseList;
                                    }
                                    if (NameMapper.TryMapTypeName(interfaceName, out mappedInterfaceName))
                                    {
                                        line = TextUtility.ReplaceWord(line, interfaceName, mappedInterfaceName, false, true);
                                    }
                                    if (ModuleOptions.UseModules && TypeContext.Current.NestingLevel == 1)
                                    {
                                        line = TextUtility.GetIndent(line) + "export " + line.TrimStart();
                                    }
                                    break;
                                }
                                case LineKind.RecordHeader:
                                {
                                    // Records have no conversion. The declaration is commented
                                    // out, as a whole block when it spans lines.
                                    Warnings.Add(ConversionNote.RecordsNotConverted);
                                    if (spansLines)
                                    {
                                        CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
                                        return LineOutcome.Emit;
                                    }
                                    line = CommentUtility.CommentOut(line);
                                    return LineOutcome.Emit;
                                }
                                case LineKind.EnumHeader:
                                {
                                    // InEnum routes the following lines to ConvertEnumMember until
                                    // the closing brace clears it in ProcessBlockKeyword.
                                    state.InEnum = true;
                                    state.EnumName = LineClassifier.GetEnumName(line);
                                    DeclarationConverter.ConvertEnumHeader(ref line, state.EnumName);
                                    state.Blocks.Push(new CodeBlock(BlockKind.EnumBlock, TextUtility.GetIndent(line)));
                                    // Enums do not enter TypeContext, so the current qualified
                                    // name is that of the enclosing type, and the export check
                                    // below uses nesting level 0 for an enum declared directly in
                                    // a namespace.
                                    state.DeclaredTypes.Add((TypeContext.Current.QualifiedTypeName.Length > 0 ? TypeContext.Current.QualifiedTypeName + "." : "") + state.EnumName);
                                    if (ModuleOptions.UseModules && TypeContext.Current.NestingLevel == 0)
                                    {
                                        line = TextUtility.GetIndent(line) + "export " + line.TrimStart();
                                    }
                                    break;
                                }
                                case LineKind.EventDeclaration:
                                {
                                    // Event declarations are converted before the exclusion check
                                    // and then emitted at once, without the general statement
                                    // rewrites.
                                    KeywordConverter.ConvertEventDeclaration(ref line, lines, lineIndex);
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    DeclarationConverter.ConvertEventField(ref line);
                                    return LineOutcome.Emit;
                                }
                                case LineKind.ExplicitEventHeader:
                                {
                                    // Events with explicit add and remove bodies are commented out
                                    // as whole blocks.
                                    Warnings.Add(ConversionNote.EventCannotBeConvertedToCPlus);
                                    CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
                                    return LineOutcome.Emit;
                                }
                                case LineKind.FieldDeclaration:
                                {
                                    // Field declarations mark the line as a variable declaration,
                                    // which changes how the array, initializer and property
                                    // converters below treat it.
                                    if (LineClassifier.ShouldBeExcluded(line))
                                    {
                                        line = CommentUtility.CommentOut(line);
                                        return LineOutcome.Emit;
                                    }
                                    isVariableDeclaration = true;
                                    // A fixed-size buffer field such as "fixed int data[16];" only
                                    // loses "fixed " and is emitted at once, since the bracket
                                    // form already suits C++.
                                    if (TextUtility.IndexOfWord(line, "fixed", 0, true) > -1 && TextExtensions.EndsWithChar(line.TrimEnd(';', ' '), ']'))
                                    {
                                        line = TextUtility.ReplaceWord(line, "fixed ", "", false, true);
                                        return LineOutcome.Emit;
                                    }
                                    // Tuple fields stay as written, with a note.
                                    if (isTupleField)
                                    {
                                        Warnings.Add(ConversionNote.TupleField);
                                        return LineOutcome.Emit;
                                    }
                                    bool fieldConstRemoved;
                                    // Static fields may have their initializer split off into
                                    // inserted lines through insertIndex.
                                    KeywordConverter.ConvertConstKeyword(ref line, out fieldConstRemoved);
                                    if (TextUtility.IndexOfWord(line, Keywords.Static, 0, true) > -1)
                                    {
                                        CppHelpers.SplitStaticFieldInitializer(ref line, ref insertIndex, lines);
                                    }
                                    DeclarationConverter.ConvertFieldDeclaration(ref line, false);
                                    break;
                                }
                                case LineKind.UsingDirective:
                                {
                                    bool ignoreDirective;
                                    string usingTarget;
                                    bool isTypeAlias;
                                    string extraLine;
                                    // Converts the directive and updates the three alias maps. It
                                    // reports whether the directive should be dropped, whether it
                                    // defines a type alias, and an extra line to write with it.
                                    DeclarationConverter.ConvertUsingDirective(ref line, state.UsingAliases, state.NamespaceAliases, state.GlobalAliases, out ignoreDirective, out usingTarget, out isTypeAlias, out extraLine);
                                    if (ignoreDirective)
                                    {
                                        return LineOutcome.SkipLine;
                                    }
                                    // Both the directive and its extra line are checked against
                                    // the excluded usings.
                                    if (SourceFileSplitter.IsExcludedUsing(line) || SourceFileSplitter.IsExcludedUsing(extraLine))
                                    {
                                        return LineOutcome.SkipLine;
                                    }
                                    if (isTypeAlias)
                                    {
                                        IncludeWriter.CollectIncludes(line, fileName, writeSource, state.Output == sourceOutput, state.DeclaredTypes, false);
                                    }
                                    // When splitting source, a typedef or using alias whose name
                                    // is never used as a type in this file is kept out of the
                                    // header. It is still written to the source output below.
                                    bool aliasUnused = false;
                                    if (writeSource && isTypeAlias && !TextUtility.StartsWithAt(line, 0, CommentUtility.BlockCommentMarker, true, true, true))
                                    {
                                        if (TextUtility.StartsWithAt(line, 0, "typedef", true, true, true))
                                        {
                                            // The alias name is taken right after "typedef"; in
                                            // the using form it is the last identifier before the
                                            // semicolon. "::" is turned into "." first so the name
                                            // lookup sees dotted names.
                                            string typedefName = IdentifierHelper.GetIdentifierAfter(line.Replace("::", ".").TrimStart().Substring("typedef".Length), 0);
                                            if (!SymbolTable.Current.IsTypeUsed(typedefName, fileName))
                                            {
                                                aliasUnused = true;
                                            }
                                        }
                                        else if (TextUtility.StartsWithAt(line, 0, "using", true, true, true))
                                        {
                                            string aliasName = IdentifierHelper.GetIdentifierBefore(line.Replace("::", ".").TrimEnd(';', ' '), -1);
                                            if (!SymbolTable.Current.IsTypeUsed(aliasName, fileName))
                                            {
                                                aliasUnused = true;
                                            }
                                        }
                                    }
                                    // Directives also go into the source output, wrapped so that
                                    // the current preprocessor conditions surround them there as
                                    // well.
                                    if (writeSource && !TextUtility.StartsWithAt(line, 0, CommentUtility.LineCommentMarker, true, true, true))
                                    {
                                        SourceFileSplitter.BeginPreprocessorBlock(sourceOutput, preprocessorTracker);
                                        sourceOutput.Append("\r\n" + line);
                                        if (extraLine.Length > 0)
                                        {
                                            sourceOutput.Append("\r\n" + extraLine);
                                        }
                                        SourceFileSplitter.EndPreprocessorBlock(sourceOutput, preprocessorTracker);
                                    }
                                    // The extra line is written to the current output before the
                                    // directive itself, which the loop appends afterwards.
                                    if (extraLine.Length > 0)
                                    {
                                        state.Output.Append("\r\n" + extraLine);
                                    }
                                    if (aliasUnused)
                                    {
                                        return LineOutcome.SkipLine;
                                    }
                                    NameMapper.ApplyRenames(ref line);
                                    return LineOutcome.Emit;
                                }
                                case LineKind.NamespaceStatement:
                                {
                                    // The name is everything after the keyword, so "namespace A.B"
                                    // gives "A.B", which is entered into TypeContext and pushed as
                                    // a NamespaceBlock.
                                    state.NamespaceName = line.Trim().Substring("namespace".Length).Trim();
                                    TypeContext.Current.EnterNamespace(state.NamespaceName);
                                    if (NameMapper.Mode != RenameMode.None)
                                    {
                                        NameMapper.SetNamespace(TypeContext.Current.NamespacePath);
                                    }
                                    state.Blocks.Push(new CodeBlock(BlockKind.NamespaceBlock, TextUtility.GetIndent(line)));
                                    // Dots become scope operators, so "namespace A.B" becomes
                                    // "namespace A::B".
                                    line = line.Replace(".", "::");
                                    // Without source splitting, the line goes to the header only.
                                    // With splitting, the namespace line and an opening brace are
                                    // also written to the source output. The separator before them
                                    // is one CRLF when nested more than one level deep, otherwise
                                    // a blank line.
                                    if (!writeSource)
                                    {
                                        return LineOutcome.Emit;
                                    }
                                    string namespaceSeparator;
                                    if (TypeContext.Current.NamespaceDepth > 1)
                                    {
                                        namespaceSeparator = "\r\n";
                                    }
                                    else
                                    {
                                        namespaceSeparator = "\r\n\r\n";
                                    }
                                    sourceOutput.Append(namespaceSeparator + line + "\r\n" + TextUtility.GetIndent(line) + "{");
                                    return LineOutcome.Emit;
                                }
                            }
                        }
                    }

                    // From here on, statements and fields get the general rewrites. Each group is
                    // limited to the line kinds it applies to, and the order of groups matters.
                    if (lineKind == LineKind.Other || lineKind == LineKind.FieldDeclaration)
                    {
                        KeywordConverter.ConvertNullable(ref line);
                    }
                    if (lineKind == LineKind.Other)
                    {
                        // Local declarations may insert lines after this one through insertIndex.
                        DeclarationConverter.ConvertLocalDeclarations(ref line, lines, ref insertIndex, state, isFragment);
                        KeywordConverter.ConvertThrowExpressions(ref line);
                        // with-expressions have no equivalent and are commented out with a note.
                        if (TextUtility.IndexOfWord(line, "with {", 0, true) > -1 || TextUtility.IndexOfWord(line, "with{", 0, true) > -1)
                        {
                            Warnings.Add(ConversionNote.WithExpressions);
                            line = CommentUtility.CommentOut(line);
                            return LineOutcome.Emit;
                        }
                        bool isTupleDeclaration = false;
                        bool isLocalDeclaration;
                        // A line counts as a local declaration only inside a body.
                        if (state.InCodeBlock && LineScanner.IsLocalDeclaration(line, out isTupleDeclaration))
                        {
                            isLocalDeclaration = true;
                        }
                        else
                        {
                            isLocalDeclaration = false;
                        }
                        // Declaration types are converted before const handling, so the const
                        // check sees the converted type.
                        SymbolTable.Current.ConvertDeclarationTypes(ref line, isLocalDeclaration);
                        bool localConstRemoved;
                        KeywordConverter.ConvertConstKeyword(ref line, out localConstRemoved);
                        // Local declarations are converted as variables. Tuple declarations are
                        // left as written with a note.
                        if (isLocalDeclaration)
                        {
                            isVariableDeclaration = true;
                            if (isTupleDeclaration)
                            {
                                Warnings.Add(ConversionNote.TupleVariable);
                                return LineOutcome.Emit;
                            }
                            DeclarationConverter.ConvertLocalVariable(ref line, state, lines, lineIndex);
                        }
                        else if (ControlFlowConverter.IsIfStatement(line))
                        {
                            // if, else-if, for and foreach headers push their block kinds, so the
                            // closing brace can be matched later. EnsureBraces is called first so
                            // the body has braces even when the source had a single statement.
                            state.InCodeBlock = true;
                            ControlFlowConverter.EnsureBraces(lines, lineIndex);
                            state.Blocks.Push(new CodeBlock(BlockKind.IfBlock, TextUtility.GetIndent(line)));
                        }
                        else if (ControlFlowConverter.IsElseIf(line))
                        {
                            state.InCodeBlock = true;
                            state.Blocks.Push(new CodeBlock(BlockKind.ElseIfBlock, TextUtility.GetIndent(line)));
                        }
                        else if (ControlFlowConverter.IsFor(line))
                        {
                            state.InCodeBlock = true;
                            ControlFlowConverter.EnsureBraces(lines, lineIndex);
                            // The header conversion receives the current block depth as its
                            // nesting level.
                            DeclarationConverter.ConvertForHeader(ref line, state.Blocks.Count);
                            CodeBlock forBlock = new CodeBlock(BlockKind.ForBlock, TextUtility.GetIndent(line));
                            state.Blocks.Push(forBlock);
                        }
                        else
                        {
                            bool isAwaitForEach;
                            if (LineClassifier.IsForEach(line, out isAwaitForEach))
                            {
                                state.InCodeBlock = true;
                                // await foreach loses "await" during conversion, so the foreach
                                // converter sees a plain loop; a note is added and "await" is put
                                // back in front afterwards.
                                if (isAwaitForEach)
                                {
                                    line = TextUtility.ReplaceWord(line, "await ", "", false, true);
                                    Warnings.Add(ConversionNote.NoEquivalentToAwait);
                                }
                                ControlFlowConverter.EnsureBraces(lines, lineIndex);
                                DeclarationConverter.ConvertForEachHeader(ref line, state.Blocks.Count);
                                CodeBlock forEachBlock = new CodeBlock(BlockKind.ForEachBlock, TextUtility.GetIndent(line));
                                state.Blocks.Push(forEachBlock);
                                if (isAwaitForEach)
                                {
                                    line = TextUtility.GetIndent(line) + "await " + line.TrimStart();
                                }
                            }
                            else
                            {
                                bool isWhile, isLoopEnd;
                                // IsWhile separates a while loop header from the "while (...)"
                                // that ends a do loop. Only the second case, when the innermost
                                // block is a DoWhileBlock, sets isDoWhileEnd.
                                if (ControlFlowConverter.IsWhile(line, out isWhile, out isLoopEnd))
                                {
                                    state.InCodeBlock = true;
                                    if (isWhile)
                                    {
                                        // A loop with an empty body such as "while (Step());"
                                        // becomes "while (Step())", and an indented ";" line is
                                        // inserted after it as the body before braces are ensured.
                                        if (TextExtensions.EndsWithChar(line, ';'))
                                        {
                                            lines.Insert(lineIndex + 1, TextUtility.GetIndent(line) + PreprocessorConverter.IndentUnit + ";");
                                            line = line.TrimEnd(';');
                                        }
                                        ControlFlowConverter.EnsureBraces(lines, lineIndex);
                                        string whileCondition;
                                        // The loop condition is stored in the WhileBlock for use
                                        // when the block is closed.
                                        CppHelpers.GetWhileCondition(line, out whileCondition);
                                        CodeBlock whileBlock = new CodeBlock(BlockKind.WhileBlock, TextUtility.GetIndent(line), whileCondition);
                                        state.Blocks.Push(whileBlock);
                                    }
                                    else if (isLoopEnd && state.Blocks.Count > 0 && state.Blocks.Peek().Kind == BlockKind.DoWhileBlock)
                                    {
                                        isDoWhileEnd = true;
                                    }
                                }
                                else if (TextUtility.StartsWithAt(line, 0, Keywords.Return, true, false, true))
                                {
                                    // return statements are converted using the method's return
                                    // converter. For example, "return x;" keeps the form "return
                                    // <converted x>;", with the indent kept and spacing
                                    // normalized.
                                    if (state.ReturnConverter != null)
                                    {
                                        int returnIndex = TextExtensions.IndexOfText(line, Keywords.Return);
                                        if (returnIndex > -1)
                                        {
                                            string returnValue = line.Substring(returnIndex + Keywords.Return.Length).TrimStart().TrimEnd(';', ' ');
                                            if (state.ReturnConverter.TryConvert(ref returnValue, false))
                                            {
                                                line = TextUtility.GetIndent(line) + Keywords.Return + " " + returnValue + ";";
                                            }
                                        }
                                    }
                                }
                                else if (TextUtility.StartsWithAt(line, 0, Keywords.Catch, true, false, true))
                                {
                                    // A typed catch header is converted and pushes a CatchBlock; a
                                    // bare catch is handled in ProcessBlockKeyword instead.
                                    DeclarationConverter.ConvertCatchHeader(ref line, state, lines, lineIndex);
                                    state.Blocks.Push(new CodeBlock(BlockKind.CatchBlock, TextUtility.GetIndent(line)));
                                }
                                else if (TextUtility.StartsWithAt(line, 0, Keywords.Case, true, false, true))
                                {
                                    state.InCodeBlock = true;
                                    bool hasPatternVariable, hasPositionalPattern;
                                    // Pattern forms that C++ case labels cannot express only add
                                    // notes. The label text itself is converted by the innermost
                                    // block.
                                    LineClassifier.AnalyzeCasePattern(line, out hasPatternVariable, out hasPositionalPattern);
                                    if (hasPatternVariable)
                                    {
                                        Warnings.Add(ConversionNote.CasePatternVariable);
                                    }
                                    else if (hasPositionalPattern)
                                    {
                                        Warnings.Add(ConversionNote.CasePositionalPattern);
                                    }
                                    else if (TextUtility.IndexOfWord(line, "when", 0, true) > -1)
                                    {
                                        Warnings.Add(ConversionNote.CaseWhenKeyword);
                                    }
                                    // A relational pattern such as "case > 5:" is found by looking
                                    // at the first character after the keyword.
                                    int caseValueIndex = TextExtensions.IndexOfText(line, Keywords.Case) + Keywords.Case.Length;
                                    if (TextUtility.StartsWithAt(line, caseValueIndex, '<', true) || TextUtility.StartsWithAt(line, caseValueIndex, '>', true))
                                    {
                                        Warnings.Add(ConversionNote.CaseStatementRelationalPattern);
                                    }
                                    // Case fallthrough may need inserted lines, so this runs
                                    // before the label is converted.
                                    CppHelpers.ProcessCaseFallthrough(line, lines, lineIndex, ref insertIndex);
                                    if (state.Blocks.Count > 0)
                                    {
                                        state.Blocks.Peek().ConvertCaseLabel(ref line, state, lines, lineIndex, ref needsCaseBrace);
                                    }
                                }
                                else if (TextUtility.StartsWithAt(line, 0, Keywords.Switch, true, false, true))
                                {
                                    // A switch on several values at once (a tuple) is commented
                                    // out together with its body, using the original source line.
                                    // Other switches push a SwitchBlock that converts the header,
                                    // and the block can be suppressed.
                                    state.InCodeBlock = true;
                                    int switchParenIndex = line.IndexOf('(');
                                    string switchExpression = BracketMatcher.GetContents(line, switchParenIndex);
                                    if (TextUtility.SplitOutsideBrackets(switchExpression, ',', false).Length > 1)
                                    {
                                        Warnings.Add(ConversionNote.SwitchOnTuplePattern);
                                        line = CommentUtility.CommentOut(App.CurrentSourceLine);
                                        CommentingHelper.CommentOutFollowingBlock(lines, lineIndex);
                                        return LineOutcome.Emit;
                                    }
                                    CodeBlock switchBlock = new CodeBlock(BlockKind.SwitchBlock, TextUtility.GetIndent(line));
                                    state.Blocks.Push(switchBlock);
                                    switchBlock.InitializeSwitch(ref line, switchExpression, lines, lineIndex);
                                    // Goto statements that target case labels in the switch body
                                    // are renumbered using the counter reset per method in
                                    // ProcessMethodHeader.
                                    KeywordConverter.ConvertSwitchGotos(lines, lineIndex, ref state.SwitchCounter);
                                    if (switchBlock.Suppressed)
                                    {
                                        return LineOutcome.Emit;
                                    }
                                }
                                else if (TextExtensions.RemoveWhitespace(line) == Keywords.Default + ":")
                                {
                                    state.InCodeBlock = true;
                                    if (state.Blocks.Count > 0)
                                    {
                                        bool defaultHandled;
                                        // The innermost block converts the default label and may
                                        // take over writing it.
                                        state.Blocks.Peek().ConvertDefaultLabel(ref line, state, ref needsCaseBrace, out defaultHandled);
                                        if (defaultHandled)
                                        {
                                            return LineOutcome.Emit;
                                        }
                                    }
                                }
                                else if (TextUtility.StartsWithAt(line, 0, "lock", true, false, true))
                                {
                                    // lock blocks get a scoped lock inside their braces when
                                    // std::mutex is used, and the lock line itself is dropped.
                                    // lock(this) locks the known lock field, or lock_object, which
                                    // matches the field inserted at the class header. Without
                                    // std::mutex, only a note is added and the line is emitted.
                                    state.InCodeBlock = true;
                                    ControlFlowConverter.EnsureBraces(lines, lineIndex);
                                    CodeBlock lockBlock = new CodeBlock(BlockKind.LockBlock, TextUtility.GetIndent(line));
                                    state.Blocks.Push(lockBlock);
                                    if (Options.Cpp.UseStdMutex)
                                    {
                                        // The scoped lock is added only when the opening brace
                                        // follows and the lock's parentheses close; otherwise the
                                        // line falls through and is emitted.
                                        int lockBraceLine = LineScanner.NextNonBlankLine(lines, lineIndex + 1, true);
                                        if (lockBraceLine > -1 && TextUtility.StartsWithAt(lines[lockBraceLine], 0, '{', true))
                                        {
                                            int lockOpenParen = line.IndexOf('(');
                                            int lockCloseParen = BracketMatcher.FindClosing(line, lockOpenParen);
                                            if (lockCloseParen > -1)
                                            {
                                                string lockTarget = BracketMatcher.GetContents(line, lockOpenParen, lockCloseParen);
                                                string lockIndent;
                                                if (lockTarget == Keywords.This)
                                                {
                                                    string lockField = CppHelpers.LockFieldName;
                                                    if (lockField.Length > 0)
                                                    {
                                                        lockTarget = lockField;
                                                    }
                                                    else
                                                    {
                                                        lockTarget = "lock_object";
                                                    }
                                                }
                                                // When bodies go to the source output, the inserted
                                                // statement is indented one extra level.
                                                if (writeSource)
                                                {
                                                    lockIndent = TextUtility.GetIndent(line) + PreprocessorConverter.IndentUnit + PreprocessorConverter.IndentUnit;
                                                }
                                                else
                                                {
                                                    lockIndent = TextUtility.GetIndent(line) + PreprocessorConverter.IndentUnit;
                                                }
                                                if (Options.Cpp.UseStdMutex)
                                                {
                                                    lines.Insert(lockBraceLine + 1, lockIndent + "std::scoped_lock<std::mutex> lock(" + lockTarget + ");");
                                                }
                                                return LineOutcome.SkipLine;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Warnings.Add(ConversionNote.MultithreadLocking);
                                    }
                                }
                                else if (TextUtility.StartsWithAt(line, 0, Keywords.Using, true, false, true))
                                {
                                    // A using statement is converted, and the result decides what
                                    // happens. If it becomes "using(nullptr)", its braces are
                                    // marked "ignore" and the line is dropped. Otherwise a
                                    // UsingBlock holding the cleanup text is pushed, already
                                    // marked as opened, and the setup text is written directly.
                                    state.InCodeBlock = true;
                                    KeywordConverter.ConvertUsingStatement(ref line, lines, lineIndex);
                                    ControlFlowConverter.EnsureBraces(lines, lineIndex);
                                    int usingDeclarationEnd;
                                    // usingDeclarationEnd receives where the declaration ends, and
                                    // ConvertUsingBlock reads from that point.
                                    bool usingSpansLines = CommentingHelper.SpansMultipleLines(line, lines, lineIndex, out usingDeclarationEnd);
                                    if (TextExtensions.RemoveWhitespace(line) == "using(nullptr)")
                                    {
                                        if (usingSpansLines)
                                        {
                                            int usingOpenLine = LineScanner.NextNonBlankLine(lines, lineIndex + 1, true);
                                            int usingCloseLine = CommentingHelper.FindBlockEnd(lines, usingOpenLine);
                                            if (usingCloseLine > -1)
                                            {
                                                lines[usingOpenLine] = "ignore";
                                                lines[usingCloseLine] = "ignore";
                                            }
                                        }
                                        return LineOutcome.SkipLine;
                                    }
                                    string usingSetup, usingCleanup;
                                    DeclarationConverter.ConvertUsingBlock(line, usingDeclarationEnd, lines, out usingSetup, out usingCleanup);
                                    CodeBlock usingBlock = new CodeBlock(BlockKind.UsingBlock, TextUtility.GetIndent(line), usingCleanup);
                                    state.Blocks.Push(usingBlock);
                                    // Marked as opened at once; ProcessBlockKeyword still swallows
                                    // the brace line of a UsingBlock that is not yet waiting for
                                    // its closing brace.
                                    usingBlock.MarkOpened();
                                    Warnings.Flush(state.Output);
                                    if (usingSetup.Length > 0)
                                    {
                                        state.Output.Append(usingSetup);
                                    }
                                    // The setup text already in the output replaces the using
                                    // line.
                                    return LineOutcome.SkipLine;
                                }
                                else if (!TextExtensions.EndsWithText(line, "=>") && CommentingHelper.SpansMultipleLines(line, lines, lineIndex) && LineClassifier.IsMethodHeader(line, ""))
                                {
                                    // A multi-line method header found inside a body is a local
                                    // function. It is commented out as a block, and the loop then
                                    // writes its attribute as a comment.
                                    Warnings.Add(ConversionNote.LocalFunction);
                                    CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
                                    isLocalFunction = true;
                                    return LineOutcome.Emit;
                                }
                            }
                        }
                    }

                    // Array type syntax is rewritten for statements, fields and every signature
                    // kind; isVariableDeclaration tells the converter whether a declaration is
                    // being made.
                    if (lineKind == LineKind.Other || lineKind == LineKind.FieldDeclaration || lineKind == LineKind.AbstractMethodHeader || lineKind == LineKind.MethodHeader || lineKind == LineKind.DelegateDeclaration)
                    {
                        ArrayConverter.ConvertArrayTypes(ref line, isVariableDeclaration);
                    }
                    if (lineKind == LineKind.Other || lineKind == LineKind.FieldDeclaration)
                    {
                        KeywordConverter.ConvertRefOut(ref line);
                    }
                    if (lineKind == LineKind.Other)
                    {
                        string deconstructed;
                        // Deconstruction needs C++17 structured bindings. An empty result means
                        // nothing more is written for this line beyond what the converter
                        // produced.
                        if (DeconstructionConverter.TryConvert(line, out deconstructed))
                        {
                            if (deconstructed.Length <= 0)
                            {
                                return LineOutcome.Emit;
                            }
                            line = deconstructed;
                            Warnings.Add(ConversionNote.DecompositionDeclarationRequiresCPlus17);
                        }
                        // A using-static class set in TypeContext lets unqualified calls to its
                        // members be qualified on this line.
                        string staticUsingClass = TypeContext.Current.UsingStaticClass;
                        if (staticUsingClass.Length > 0)
                        {
                            StaticUsingConverter.Apply(ref line, staticUsingClass);
                        }
                        // Collection initializers may write to state.Output directly, which is why
                        // the builder is passed.
                        ExpressionConverter.ConvertCollectionInitializers(ref line, isVariableDeclaration, state.Output);
                        ExpressionConverter.ConvertStringFunctions(ref line, state.Includes, ref needsStringHelper);
                        ExpressionConverter.ConvertMathFunctions(ref line, state.Includes);
                        ExpressionConverter.ConvertTypeOf(ref line);
                        ExpressionConverter.ConvertIsOperator(ref line);
                        ExpressionConverter.ConvertAsOperator(ref line);
                        ExpressionConverter.ConvertNullCoalescing(ref line);
                        // Inside an operator that has been turned into a member, the parameter
                        // standing for the instance is replaced by "this" everywhere on the line.
                        if (state.InOperator && state.OperatorThisParameter.Length > 0)
                        {
                            line = TextUtility.ReplaceWord(line, state.OperatorThisParameter, Keywords.This, true, true);
                        }
                        // In value types, member access is adjusted before the special-statement
                        // check below.
                        if (TypeContext.Current.IsValueType)
                        {
                            CppHelpers.ConvertStructMemberAccess(ref line);
                        }
                        if (CppHelpers.TryConvertSpecialStatement(ref line))
                        {
                            return LineOutcome.Emit;
                        }
                        // Assigning to an event field subscribes to it instead. For example,
                        // "Clicked = OnClick;" becomes "Clicked += OnClick;" when Clicked is a
                        // known event field, by inserting "+" before the first "=".
                        int equalsIndex = line.IndexOf('=');
                        if (equalsIndex > -1)
                        {
                            string assignmentTarget = line.Substring(0, equalsIndex).Trim();
                            if (IdentifierHelper.IsIdentifier(assignmentTarget) && SymbolTable.Current.IsEventField(assignmentTarget))
                            {
                                line = line.Insert(equalsIndex, "+");
                            }
                        }
                        // ConvertStatement may turn the line into "ignore", which is then emitted
                        // as it stands.
                        SymbolTable.Current.ConvertStatement(ref line, state);
                        if (line == "ignore")
                        {
                            return LineOutcome.Emit;
                        }
                        // Handler wiring (+= or -= on events) only adds a note and leaves the
                        // statement unchanged; inside InitializeComponent the check is told so.
                        if (LineClassifier.IsStatementOfKind(line, StatementKind.AddHandlerStatement, state.InInitializeComponent) || LineClassifier.IsStatementOfKind(line, StatementKind.RemoveHandlerStatement, state.InInitializeComponent))
                        {
                            Warnings.Add(ConversionNote.EventWireups);
                            return LineOutcome.Emit;
                        }
                        DeclarationConverter.ConvertThrowStatement(ref line, state);
                        KeywordConverter.ConvertTypeKeywords(ref line, lineKind);
                    }
                    // Null literals are converted for every line kind, before include collection
                    // sees the line.
                    CppHelpers.ConvertNullLiterals(ref line);
                    // Include collection runs only for whole files; method headers are marked so
                    // their parameter and return types are counted as declaration uses.
                    if (!isFragment)
                    {
                        IncludeWriter.CollectIncludes(line, fileName, writeSource, state.Output == sourceOutput, state.DeclaredTypes, lineKind == LineKind.MethodHeader);
                    }
                    // Member, property and indexer rewrites may move the statement into inserted
                    // lines. When they do, they leave the line empty and it is dropped.
                    if (lineKind == LineKind.Other || lineKind == LineKind.FieldDeclaration)
                    {
                        ExpressionConverter.ConvertConditionalAccess(ref line);
                        DeclarationConverter.ConvertNewArrays(ref line);
                        DeclarationConverter.ConvertObjectInitializers(ref line, lines, lineIndex, state);
                        DeclarationConverter.ConvertCastExpressions(ref line);
                        if (TextUtility.IndexOfWord(line, "stackalloc", 0, true) > -1)
                        {
                            Warnings.Add(ConversionNote.StackAllocKeyword);
                        }
                        DeclarationConverter.ConvertSizeOf(ref line);
                        DeclarationConverter.ConvertDelegateInvocations(ref line, state);
                        PropertyConverter.Current.ConvertPropertyAssignments(ref line, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        bool splitDeclaration;
                        DeclarationConverter.ConvertMultiDeclaration(ref line, lines, lineIndex, state, out splitDeclaration);
                        if (splitDeclaration)
                        {
                            return LineOutcome.SkipLine;
                        }
                        // Event operations handled here skip the property compound-assignment and
                        // property-read rewrites.
                        bool eventHandled;
                        EventConverter.Convert(ref line, out eventHandled);
                        if (!eventHandled)
                        {
                            PropertyConverter.Current.ConvertCompoundAssignments(ref line, lines, lineIndex, state);
                            PropertyConverter.Current.ConvertPropertyReads(ref line, isVariableDeclaration, state, lines, lineIndex);
                        }
                        // The current type name is read once for the property, indexer and
                        // method-call rewrites on this line.
                        string currentTypeName = TypeContext.Current.CurrentTypeName();
                        SymbolTable.Current.ConvertPropertyAccess(ref line, currentTypeName, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        if (line.Length == 0)
                        {
                            return LineOutcome.SkipLine;
                        }
                        SymbolTable.Current.ConvertIndexerAccess(ref line, currentTypeName, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        if (line.Length == 0)
                        {
                            return LineOutcome.SkipLine;
                        }
                        SymbolTable.Current.ConvertMethodCalls(ref line, currentTypeName, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        if (line.Length == 0)
                        {
                            return LineOutcome.SkipLine;
                        }
                    }
                    if (lineKind == LineKind.Other)
                    {
                        SymbolTable.Current.ConvertLocalAssignments(ref line, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        if (line.Length == 0)
                        {
                            return LineOutcome.SkipLine;
                        }
                    }
                    else if (lineKind == LineKind.MethodHeader)
                    {
                        // Method headers also get method-call conversion, which covers calls
                        // inside default parameter values and similar text on the header line.
                        SymbolTable.Current.ConvertMethodCalls(ref line, TypeContext.Current.CurrentTypeName(), isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                    }
                    // Unsupported constructs are checked before casts, static and enum access,
                    // pointer access and string methods are rewritten. Object creation and new
                    // expressions come last in this group.
                    if (lineKind == LineKind.Other || lineKind == LineKind.FieldDeclaration)
                    {
                        LineClassifier.CheckUnsupported(line);
                        ExpressionConverter.ConvertCasts(ref line);
                        AutoPropertyConverter.ConvertPropertyUsage(ref line, lines, lineIndex, ref insertIndex, isVariableDeclaration);
                        string typeNameForMembers = TypeContext.Current.CurrentTypeName();
                        SymbolTable.Current.ConvertStaticMemberAccess(ref line, typeNameForMembers, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        SymbolTable.Current.ConvertEnumAccess(ref line, typeNameForMembers, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        SymbolTable.Current.ConvertPointerAccess(ref line, typeNameForMembers, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        SymbolTable.Current.ConvertStringMethods(ref line, typeNameForMembers, isVariableDeclaration, lines, lineIndex, ref insertIndex, state);
                        KeywordConverter.ConvertObjectCreation(ref line);
                        ExpressionConverter.ConvertNewExpressions(ref line);
                    }
                    // Member access operators are converted for every line kind, after the group
                    // above has qualified static and enum access.
                    CppHelpers.ConvertMemberAccessOperators(ref line);
                    if (lineKind == LineKind.Other || lineKind == LineKind.FieldDeclaration || lineKind == LineKind.MethodHeader || lineKind == LineKind.AbstractMethodHeader || lineKind == LineKind.APIDeclaration || lineKind == LineKind.DelegateDeclaration || lineKind == LineKind.EventDeclaration || lineKind == LineKind.PartialMethodDefinition)
                    {
                        DeclarationConverter.ConvertPointerTypes(ref line);
                    }
                    if (lineKind == LineKind.Other || lineKind == LineKind.FieldDeclaration)
                    {
                        KeywordConverter.ConvertBuiltInTypes(ref line);
                        DeclarationConverter.ConvertMemberReferences(ref line, state);
                        ExpressionConverter.ConvertArrayLength(ref line);
                        int defaultIndex = -1;
                        // Replaces each default(T) with the default value for T. For example, "x =
                        // default(int);" becomes "x = " plus the value GetDefaultValue returns for
                        // int, then ";". The search restarts one past the previous match, so every
                        // occurrence is visited, and contents with more than one top-level part
                        // are left unchanged.
                        while ((defaultIndex = TextUtility.IndexOfWord(line, Keywords.Default + "(", defaultIndex + 1, true)) > -1)
                        {
                            if (App.CancelRequested)
                            {
                                return LineOutcome.Abort;
                            }
                            int defaultOpenParen = line.IndexOf('(', defaultIndex);
                            int defaultCloseParen = BracketMatcher.FindClosing(line, defaultOpenParen);
                            string defaultType = BracketMatcher.GetContents(line, defaultOpenParen);
                            // Empty parentheses are skipped, so C# default(...) forms that take no
                            // type are left unchanged.
                            if (defaultType.Length > 0 && TextUtility.SplitOutsideBrackets(defaultType, ',', false).Length == 1)
                            {
                                string defaultValue = CppHelpers.GetDefaultValue(defaultType, "", false);
                                line = TextExtensions.ReplaceRange(line, defaultIndex, 1 + defaultCloseParen - defaultIndex, defaultValue);
                            }
                        }
                    }
                    // Aliases are restored in the reverse of the order they were applied at the
                    // start; global aliases stay expanded.
                    SymbolTable.Current.RestoreAliases(ref line, state.NamespaceAliases);
                    SymbolTable.Current.RestoreAliases(ref line, state.UsingAliases);
                    // Configured renames are applied after alias restoration, so a rename is
                    // applied to the alias text as it appears on the finished line.
                    NameMapper.ApplyRenames(ref line);
                    if (lineKind == LineKind.Other || lineKind == LineKind.FieldDeclaration)
                    {
                        CppHelpers.ConvertStringLiterals(ref line);
                        // this references are only converted for whole files, because a fragment
                        // may be a base-call argument where this has another meaning.
                        if (!isFragment)
                        {
                            CppHelpers.ConvertThisReferences(ref line, state.IsConstructor);
                        }
                        ExpressionConverter.ConvertEqualityOperators(ref line);
                        ExpressionConverter.ConvertCompoundAssignments(ref line);
                        ExpressionConverter.ConvertIncrementOperators(ref line);
                    }
                    // Goto statements may write extra text to state.Output and read later lines;
                    // only statements get this.
                    if (lineKind == LineKind.Other)
                    {
                        KeywordConverter.ConvertGotoStatements(ref line, state.Output, lines, lineIndex, state);
                    }
                    // Last change to the line before it is returned for writing.
                    CppHelpers.FinalizeLine(ref line);
                    return LineOutcome.Emit;
                }
            }
            catch (Exception ex)
            {
                // An exception on one line is reported into the current output and the loop moves
                // on to the next line. The line's pending output is not appended, but the
                // definition step below still runs with the flags set so far.
                Warnings.ReportException(state.Output, isFragment, ex);
            }
            // After each line, a member definition line also sends its header to the source output
            // and leaves state.Output pointing there for the body. A returnToHeader set by a
            // closing brace points state.Output back at the header and restores the saved
            // preprocessor context.
            if (writeSource && !isFragment)
            {
                if (isDefinitionLine)
                {
                    // The initializer list is scanned for includes separately, because it is
                    // appended only in the source output.
                    state.Includes.Scan(initializerList);
                    WriteMemberDefinition(ref line, state, sourceOutput, initializerList, isAbstract, templatePrefix, ref preprocessorState, preprocessorTracker);
                }
                else if (returnToHeader)
                {
                    state.Output = headerOutput;
                    SourceFileSplitter.RestorePreprocessorState(ref preprocessorState, headerOutput, preprocessorTracker);
                }
            }
        }
        // Assembly-level attributes collected during the pass are written once, at the end of the
        // current output.
        if (!isFragment)
        {
            SourceFileSplitter.WriteAttributes(state.CollectedAttributes, state.Output);
        }
        string includesText = "";
        string sourceIncludesText = "";
        string usingsText = "";
        if (!isFragment)
        {
            // Includes and usings are computed only for whole files, once all lines have added to
            // the include set.
            includesText = IncludeWriter.BuildIncludes(headerName, state.Includes, needsStringHelper, writeSource);
            usingsText = IncludeWriter.BuildUsings(writeSource);
            if (writeSource)
            {
                // In snippet mode the source includes are written only if some text actually went
                // to the source output.
                if (!App.IsSnippetMode || sourceOutput.Length != 0)
                {
                    sourceIncludesText = IncludeWriter.BuildSourceIncludes(fileName, headerName);
                }
            }
        }
        // Restores the cloned state's output target for fragments that inherited one.
        if (isFragment && savedOutput != null)
        {
            state.Output = savedOutput;
        }
        // Leading line breaks are trimmed only when a prefix is placed in front, so the prefix is
        // followed directly by the first line.
        if (sourceIncludesText.Length > 0)
        {
            sourceText = sourceIncludesText + sourceOutput.ToString().TrimStart('\r', '\n');
        }
        else
        {
            sourceText = sourceOutput.ToString();
        }
        if (includesText.Length > 0 || usingsText.Length > 0)
        {
            headerText = includesText + usingsText + headerOutput.ToString().TrimStart('\r', '\n');
        }
        else
        {
            headerText = headerOutput.ToString();
        }
        // Elapsed time is recorded under "MP" per file name.
        if (profiling)
        {
            Profiler.Record(fileName, Environment.TickCount - startTicks, "MP");
        }
    }

    public static string FinalPass(string code, bool isSourceFile, string fileName, bool ignoreLineLimit = false)
    {
        int startTicks = Environment.TickCount;
        StringBuilder output = new StringBuilder();
        string pendingComment = "";
        // Set by SplitControlStatement when the next line must continue this one. The next line
        // then sets joinToPrevious and is appended without a line break.
        bool joinNextLine = false;
        List<string> lines = new List<string>(TextUtility.SplitLines(code));
        int lineCount = 0;
        // Turned on after a "public:", "protected:" or "private:" line and off at the next line
        // starting with "{". While on, ConvertInlineMemberAccess is skipped.
        bool afterAccessLabel = false;
        bool profiling = Profiler.Enabled;
        // Set by the string literal suffix conversion; it decides whether a source file gets the
        // std::literals using directive.
        bool usesStringLiterals = false;
        int lineIndex = -1;
        string result;
        // lines may gain and lose entries through merges, and the "ignore" markers let later
        // iterations skip lines consumed earlier.
        while (lineIndex < lines.Count - 1)
        {
            if (App.CancelRequested)
            {
                return "";
            }
            lineIndex++;
            int insertIndex = lineIndex;
            string line = lines[lineIndex].TrimEnd('\r');
            // Lines marked by earlier steps, such as the line after a template header, are not
            // processed again.
            if (line == "ignore")
            {
                continue;
            }
            if (profiling)
            {
                Profiler.Trace(line, "FinalPass", fileName, false);
            }
            // Warnings are cleared per line, so notes flushed below belong only to this line.
            Warnings.ClearLine();
            // Per-line values for joining, enum lines, trailing comments and a template follower
            // line; all are reset on each iteration.
            bool joinToPrevious = false;
            bool isEnumBody = false;
            string trailingComment = "";
            string templateFollower = "";
            try
            {
                bool isComment = false;
                if (line.Trim().Length != 0)
                {
                    bool skipProcessing = false;
                    // Lines of one character, such as braces, skip literal conversion and
                    // control-statement splitting.
                    if (line.Trim().Length > 1)
                    {
                        StringLiteralConverter.Convert(ref line);
                        if (joinNextLine)
                        {
                            joinToPrevious = true;
                            joinNextLine = false;
                        }
                        // May split a control statement, return a comment to write after the line,
                        // ask for this line to be left alone, and ask for the next line to be
                        // joined to it.
                        ControlFlowConverter.SplitControlStatement(ref line, out pendingComment, out skipProcessing, out joinNextLine);
                        if (!skipProcessing && TextUtility.StartsWithAt(line, 0, CommentUtility.LineCommentMarker, true, true, true))
                        {
                            // Some comment lines are removed entirely, as IsRemovableComment
                            // decides from the surrounding lines.
                            if (ControlFlowConverter.IsRemovableComment(lines, line, lineIndex))
                            {
                                continue;
                            }
                            // Commented-out static_assert lines are restored as code. For example,
                            // "    //static_assert(x);" becomes "    static_assert(x);", because
                            // every leading slash is removed.
                            if (TextUtility.StartsWithAt(line, 0, CommentUtility.LineCommentMarker + "static_assert", true, true, true))
                            {
                                line = TextUtility.GetIndent(line) + line.TrimStart().TrimStart('/');
                            }
                            else
                            {
                                isComment = true;
                            }
                        }
                    }
                    if (!skipProcessing)
                    {
                        if (!isComment)
                        {
                            // Only code lines update the access-label tracking; comments never
                            // toggle it.
                            if (!afterAccessLabel && line.IndexOf(':') > -1 && (TextUtility.StartsWithAt(line, 0, "public:", true, true, true) || TextUtility.StartsWithAt(line, 0, "protected:", true, true, true) || TextUtility.StartsWithAt(line, 0, "private:", true, true, true)))
                            {
                                afterAccessLabel = true;
                            }
                            else if (afterAccessLabel && TextUtility.StartsWithAt(line, 0, '{', true))
                            {
                                afterAccessLabel = false;
                            }
                        }
                        // Code lines of more than one character that are not directives get the
                        // full rewrite chain. Comments and directives skip it.
                        if (line.Trim().Length > 1 && !isComment && !TextUtility.StartsWithAt(line, 0, '#', true))
                        {
                            // In limited editions, only code lines count toward the limit. When it
                            // is reached, the loop stops and the text produced so far is kept.
                            if (!ignoreLineLimit && App.IsLimitedEdition)
                            {
                                lineCount = lineCount + 1;
                                if (App.LineLimitReached(lineCount, output))
                                {
                                    break;
                                }
                            }
                            App.ScanLine(line);
                            // The trailing comment is removed before rewrites and appended after
                            // the line, formatted, at the end of the iteration.
                            CommentUtility.ExtractTrailingComment(ref line, out trailingComment);
                            if (trailingComment.Length > 0)
                            {
                                CppHelpers.ProcessTrailingComment(ref line, lines, lineIndex, ref trailingComment);
                            }
                            // Unless the option keeps it, IDisposable is renamed to Disposable in
                            // both the qualified and the plain form.
                            if (!Options.General.KeepIDisposable)
                            {
                                line = TextUtility.ReplaceWord(line, "System::IDisposable", "Disposable", true, true);
                                line = TextUtility.ReplaceWord(line, "IDisposable", "Disposable", true, true);
                            }
                            // A single-line enum with its braces skips the rest of the rewrites
                            // and the formatting below.
                            if (TextExtensions.StartsWithText(line, Keywords.Enum + " ") && line.IndexOf('{') > -1)
                            {
                                isEnumBody = true;
                            }
                            else
                            {
                                // Any "=>" still outside strings means a lambda was not converted;
                                // only a note is added.
                                if (TextUtility.IndexOfOutsideStrings(line, "=>", 0, false, true) > -1)
                                {
                                    Warnings.Add(ConversionNote.LambdaExpressionCouldNotBeConverted);
                                }
                                // A line that continues on the next one is merged there, and this
                                // iteration writes nothing.
                                if (LineScanner.TryMergeContinuation(line, lines, ref insertIndex, trailingComment))
                                {
                                    continue;
                                }
                                // A template line and the line it applies to are written together.
                                // The next line is written right after this one and marked "ignore",
                                // so it is not processed a second time.
                                if (TextUtility.StartsWithAt(line, 0, "template", true, false, true) && lineIndex + 1 < lines.Count && CppHelpers.IsTemplateContinuation(lines[lineIndex + 1]))
                                {
                                    string nextLine = lines[lineIndex + 1].TrimEnd('\r');
                                    nextLine = TextUtility.NormalizeLine(nextLine);
                                    templateFollower = nextLine;
                                    lines[lineIndex + 1] = "ignore";
                                }
                                // Operator declarations and calls are rewritten before redundant
                                // parentheses are removed.
                                OperatorConverter.Convert(ref line);
                                LineScanner.RemoveRedundantParentheses(ref line);
                                // sealed and unsafe are removed at the start of lines that are not
                                // declaration headers.
                                if (!LineClassifier.IsDeclarationHeader(line))
                                {
                                    line = TextUtility.ReplaceWordAt(line, Keywords.Sealed + " ", "", true, false, true);
                                    line = TextUtility.ReplaceWordAt(line, Keywords.Unsafe + " ", "", true, false, true);
                                }
                                // yield statements (but not assignments to a variable named yield)
                                // only add a note.
                                if (TextUtility.StartsWithAt(line, 0, "yield ", true, true, true) && !TextUtility.StartsWithAt(line, 0, "yield =", true, true, true))
                                {
                                    Warnings.Add(ConversionNote.YieldKeyword);
                                }
                                ExpressionConverter.ConvertVerbatimStrings(ref line, lines, lineIndex);
                                SourceFileSplitter.ConvertAttributes(ref line, lines, lineIndex);
                                CppHelpers.ConvertNullChecks(ref line);
                                CppHelpers.ConvertStringFormatting(ref line);
                                CppHelpers.ConvertCharLiterals(ref line);
                                CppHelpers.ConvertArrayInitializers(ref line, lines, lineIndex);
                                SourceFileSplitter.ConvertExportedNames(ref line, lines, lineIndex);
                                SourceFileSplitter.ConvertPragmas(ref line, lines, lineIndex);
                                // A line consumed by one of the conversions above is dropped here.
                                if (line == "ignore")
                                {
                                    continue;
                                }
                                CppHelpers.ConvertPointerMembers(ref line);
                                CppHelpers.ConvertBooleanLiterals(ref line);
                                CppHelpers.ConvertStringLiteralSuffixes(ref line, ref usesStringLiterals);
                                ReservedWords.ConvertReservedWords(ref line);
                                SourceFileSplitter.ConvertForwardDeclarations(ref line, lines, lineIndex);
                                // Inline member access is converted only outside an access-label
                                // section.
                                if (!afterAccessLabel)
                                {
                                    CppHelpers.ConvertInlineMemberAccess(ref line);
                                }
                                LambdaConverter.FinalizeLambdas(ref line);
                                // C# digit separators "_" become C++ separators "'", so 1_000
                                // becomes 1'000.
                                LineScanner.ConvertDigitSeparators(ref line, '_', '\'');
                                // Notes collected for this line are written above it.
                                Warnings.Flush(output);
                            }
                        }
                        // Brace style and spacing apply only to code, comment conversion applies
                        // only to comments, and NormalizeLine and final renames apply to both.
                        // Enum lines skip all of these.
                        if (!isEnumBody)
                        {
                            if (!isComment)
                            {
                                Options.Formatting.ApplyBraceStyle(ref line, lines, lineIndex, false);
                            }
                            if (isComment)
                            {
                                CommentConverter.Convert(ref line, ref trailingComment);
                            }
                            line = TextUtility.NormalizeLine(line);
                            if (!isComment)
                            {
                                Options.Formatting.ApplySpacing(ref line);
                            }
                            NameMapper.ApplyFinalRenames(ref line);
                        }
                    }
                }
                // The global-scope marker is replaced by "::" wherever it qualifies a name; the
                // checks skip lines that could not contain it.
                if (line.IndexOf(':') > -1 && line.Length > "DorbevoGlobalScope".Length)
                {
                    line = TextUtility.ReplaceWord(line, "DorbevoGlobalScope::", "::", true, true);
                }
                // Comments are formatted here, after the marker replacement, and their text
                // converted.
                if (isComment)
                {
                    line = Options.Formatting.FormatComment(line);
                    CppHelpers.ConvertCommentText(ref line);
                }
                DeclarationConverter.FinalizeDeclaration(ref line);
                // Code lines may be merged with following lines by the formatter. When that
                // happens, lineIndex is moved past them and nothing is written in this iteration.
                if (!isComment && !isEnumBody && !TextUtility.StartsWithAt(line, 0, '#', true))
                {
                    if (Options.Formatting.CollectStatistics)
                    {
                        Options.Formatting.Collect(line, lines, lineIndex);
                    }
                    bool merged;
                    Options.Formatting.MergeLines(ref line, lines, ref lineIndex, out merged);
                    if (merged)
                    {
                        continue;
                    }
                    // Comment options are applied to code lines that were not merged.
                    Options.Comments.ApplyToLine(ref line, lines, lineIndex);
                }
                // The first line, or a line joined to the previous one, goes in without a line
                // break.
                if (output.Length == 0 || joinToPrevious)
                {
                    output.Append(line);
                }
                else
                {
                    output.Append("\r\n" + line);
                }
                // A trailing comment takes precedence. The pending comment from
                // SplitControlStatement is written only when there is no trailing comment, and it
                // is cleared once written.
                if (trailingComment.Length > 0)
                {
                    output.Append(" " + Options.Formatting.FormatComment(CommentUtility.LineCommentMarker + trailingComment));
                }
                else if (pendingComment.Length > 0)
                {
                    output.Append(" " + pendingComment);
                    pendingComment = "";
                }
                // The line after a template header, taken earlier and marked "ignore", is written
                // directly below it.
                if (templateFollower.Length > 0)
                {
                    output.Append("\r\n" + templateFollower);
                }
            }
            catch (Exception)
            {
                // A failing line is reported in the output and skipped, and the loop continues.
                Warnings.ReportFailure(output);
            }
        }
        // Temporary markers are removed from the whole text, so backing-field names lose their
        // prefix here.
        output.Replace("DorbevoTempFlag_", "");
        output.Replace(TempPrivatePrefix, "");
        // Whole files end with a line break; snippets are left as they are.
        if (!App.IsSnippetMode && !TextExtensions.EndsWithText(output.ToString(), "\r\n"))
        {
            output.Append("\r\n");
        }
        // The string-literals using directive goes only into source files that use literal
        // suffixes, placed before any header text added below.
        if (isSourceFile)
        {
            if (usesStringLiterals)
            {
                output.Insert(0, "using namespace std::literals::string_literals;\r\n\r\n");
            }
        }
        result = output.ToString();
        // The cleaner runs before the file header, module line and guard are added, so those are
        // never passed through it.
        OutputCleaner.Clean(ref result);
        if (profiling)
        {
            Profiler.Record(fileName, Environment.TickCount - startTicks, "FP");
        }
        // Header files and source files have separate header comment options.
        if (!isSourceFile && Options.Comments.FileHeader.Length > 0)
        {
            result = Options.Comments.FileHeader + result;
        }
        else if (isSourceFile && Options.Comments.SourceFileHeader.Length > 0)
        {
            result = Options.Comments.SourceFileHeader + result;
        }
        // Module output places the module declaration first, above the file header. Snippets use a
        // fixed module name and get a note when no exported class is present. Files use a module
        // name derived from the file name.
        if (ModuleOptions.UseModules)
        {
            if (App.IsSnippetMode)
            {
                if (TextExtensions.IndexOfText(result, "export class ") == -1)
                {
                    result = "//" + Options.Comments.ModuleNote + CppHelpers.ModuleNoteSuffix + "\r\n\r\n" + result;
                }
                result = "export module snippet;\r\n\r\n" + result;
            }
            else
            {
                result = "export module " + PathHelper.GetModuleName(fileName) + ";\r\n\r\n" + result;
            }
        }
        else if (!App.IsSnippetMode && !isSourceFile)
        {
            if (Options.Cpp.UsePragmaOnce)
            {
                result = "#pragma once\r\n\r\n" + result;
            }
            else
            {
                result = CppHelpers.AddIncludeGuard(result, fileName);
            }
        }
        return result;
    }

    /// <summary>
    /// Clears the per-method flags when a method block closes, so the lines after it are treated as
    /// declarations again. It then starts a new scope one level deeper than the remaining block
    /// stack and ends the member in TypeContext.
    /// </summary>
    private static void ResetMethodState(ConversionState state)
    {
        state.InCodeBlock = false;
        state.MethodName = "";
        state.IsStaticMember = false;
        state.ReturnConverter = null;
        state.InProperty = false;
        state.InGetter = false;
        state.InSetter = false;
        state.InOperator = false;
        state.OperatorThisParameter = "";
        state.IsConstructor = false;
        state.CurrentProperty = null;
        state.InInitializeComponent = false;
        ScopeTracker.BeginScope(state.Output, state.Blocks.Count + 1);
        TypeContext.Current.EndMember();
    }

    /// <summary>
    /// Converts a method, constructor, operator or property header and sets up state for its body.
    /// It rewrites the signature and decides whether the body goes to the source output. It detects
    /// constructors, static constructors and Main, and builds the initializer list from base or
    /// this calls and member initializers. It also sets the return converter and pushes the
    /// member's block. skipToOutput sends the line out as it stands; skipLine drops it.
    /// </summary>
    private static void ProcessMethodHeader(ref string line, ConversionState state, List<string> lines, int lineIndex, bool isInline, out string templatePrefix, out bool isAbstract, ref bool writeSource, bool separateSource, ref bool isDefinitionLine, ref string initializerList, out bool skipToOutput, out bool skipLine)
    {
        skipToOutput = false;
        templatePrefix = "";
        isAbstract = false;
        skipLine = false;
        // partial is removed only when it comes before any parenthesis, so it is a modifier and
        // not part of a parameter.
        int partialIndex = TextUtility.IndexOfWord(line, "partial ", 0, true);
        if (partialIndex > -1 && line.LastIndexOf('(', partialIndex) == -1)
        {
            Warnings.Add(ConversionNote.PartialMethods);
            line = line.Remove(partialIndex, "partial ".Length);
        }
        // Excluded members are commented out as whole blocks and written without further
        // conversion.
        if (LineClassifier.ShouldBeExcluded(line))
        {
            CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
            skipToOutput = true;
            return;
        }
        int parameterStart, parameterEnd;
        // The parameter range is taken from the text before signature conversion. parameterStart
        // is later passed to ConvertGenericMethod.
        LineClassifier.GetParameterRange(line, LineClassifier.GetParameterList(line), out parameterStart, out parameterEnd);
        line = TextUtility.ReplaceWord(line, Keywords.Extern + " ", "", false, true);
        state.InCodeBlock = true;
        // IsStaticMember decides the const suffix, the static-constructor path, the virtual
        // keyword on accessors and the static prefix in WriteMemberDefinition.
        state.IsStaticMember = TextUtility.IndexOfWord(line, Keywords.Static, 0, true) > -1;
        // Both counters start over for each method, so generated names and switch gotos are
        // numbered per method.
        state.TempCounter = 0;
        state.SwitchCounter = 0;
        bool isDispose = false;
        bool callsThis;
        BlockKind blockKind;
        string baseCall;
        TypeInfo returnType;
        bool isConstMethod, isMain;
        // For classes that need a destructor, a Dispose method with owned pointers gets delete
        // statements inserted after its opening brace. A statement is skipped when the body
        // already calls Dispose on the same name. For example, "delete buffer;" is skipped if the
        // body contains "buffer.Dispose();". insertAt grows with each insert, so the deletes keep
        // their order.
        if (CppHelpers.ClassNeedsDestructor && TextExtensions.EndsWithText(line, "void Dispose()"))
        {
            isDispose = true;
            if (CppHelpers.HasOwnedPointers)
            {
                int openBraceLine = LineScanner.NextNonBlankLine(lines, lineIndex + 1, true);
                if (openBraceLine > -1 && TextUtility.StartsWithAt(lines[openBraceLine], 0, '{', true))
                {
                    string bodyIndent = TextUtility.GetIndent(line) + PreprocessorConverter.IndentUnit;
                    int insertAt = openBraceLine;
                    List<string> deleteStatements = SymbolTable.Current.DeleteStatements;
                    if (deleteStatements != null)
                    {
                        List<string> disposeCalls = new List<string>();
                        CommentingHelper.FindLinesContaining(lines, ".Dispose()", openBraceLine + 1, false, false, disposeCalls);
                        for (int callIndex = 0; callIndex < disposeCalls.Count; callIndex++)
                        {
                            // Each found call is trimmed and loses its semicolon, so it compares
                            // equal to the "name.Dispose()" text built below.
                            disposeCalls[callIndex] = disposeCalls[callIndex].Trim().TrimEnd(';');
                        }
                        foreach (string deleteStatement in deleteStatements)
                        {
                            int deleteIndex = TextUtility.IndexOfWord(deleteStatement, "delete", 0, true);
                            string deletedName = deleteStatement.Substring(deleteIndex + "delete".Length).Trim().TrimEnd(';');
                            if (!disposeCalls.Contains(deletedName + ".Dispose()"))
                            {
                                insertAt++;
                                lines.Insert(insertAt, bodyIndent + deleteStatement);
                            }
                        }
                    }
                }
            }
        }
        // Ensures an access label before the first member of a type. If EnsureAccessSection writes
        // none, the type is still marked as done by the second check, so only the first member can
        // ever add one.
        if (!TypeContext.Current.AccessSectionWritten && CppHelpers.EnsureAccessSection(state.Output, ref state.CurrentAccess, TextUtility.GetIndent(line)))
        {
            TypeContext.Current.MarkAccessSectionWritten();
        }
        if (!TypeContext.Current.AccessSectionWritten)
        {
            TypeContext.Current.MarkAccessSectionWritten();
        }
        // Member begin and end bracket the signature conversion; EndMember runs in
        // ResetMethodState when the body closes.
        TypeContext.Current.BeginMember(line);
        // A this(...) call in the header means the constructor delegates, so member initializers
        // are not extracted for it below.
        callsThis = TextUtility.IndexOfWord(line, Keywords.This + "(", 0, true) > -1 || TextUtility.IndexOfWord(line, Keywords.This + " (", 0, true) > -1;
        DeclarationConverter.ConvertMethodSignature(ref line, lines, lineIndex, state, out blockKind, TypeContext.Current.CurrentTypeName(), false, false, false, true, out templatePrefix, false, out isAbstract, state.IsStaticMember, isDispose, out baseCall, out returnType, out isConstMethod);
        // With KeepTemplateMethodsInHeader, generic methods keep their bodies in the header, and
        // so do methods of generic types when templates stay there. Other methods go back to the
        // configured split.
        if (Options.Cpp.KeepTemplateMethodsInHeader)
        {
            if (templatePrefix.Length > 0)
            {
                writeSource = false;
            }
            else if (Options.Cpp.KeepTemplatesInHeader && TypeContext.Current.IsGeneric)
            {
                writeSource = false;
            }
            else
            {
                writeSource = separateSource;
            }
        }
        state.MethodName = LineClassifier.GetMemberName(line);
        // A constructor is a method block whose name equals the current type name.
        state.IsConstructor = blockKind == BlockKind.MethodBlock && state.MethodName.Length > 0 && state.MethodName == TypeContext.Current.CurrentTypeName();
        isMain = false;
        // Only "public static void Main(" or "public static int Main(", outside interfaces, with
        // no parameters or a single array<std::wstring> parameter counts as Main. With
        // ConvertMainArguments the array becomes a vector reference: if the name found is args,
        // the list becomes "std::vector<std::wstring> &args". The entry point is then registered.
        if (!state.IsConstructor && TypeContext.Current.CurrentTypeKind != TypeKind.InterfaceType && state.IsStaticMember && state.MethodName == "Main")
        {
            if (line.Contains("public static void Main(") || line.Contains("public static int Main("))
            {
                int parenOpen = line.IndexOf('(');
                int parenClose = BracketMatcher.FindClosing(line, parenOpen);
                if (parenClose > -1)
                {
                    bool hasArguments = false;
                    string parameters = BracketMatcher.GetContents(line, parenOpen);
                    if (parameters.Length == 0)
                    {
                        isMain = true;
                    }
                    else if (parameters.Length > 0 && TextUtility.SplitOutsideBrackets(parameters, ',', false).Length == 1 && TextExtensions.StartsWithText(parameters, "array<std::wstring>"))
                    {
                        isMain = true;
                        hasArguments = true;
                    }
                    if (isMain && Options.Cpp.ConvertMainArguments)
                    {
                        if (hasArguments)
                        {
                            string argumentsName = IdentifierHelper.GetIdentifierBefore(parameters, -1);
                            string newParameters = "std::vector<std::wstring> &" + argumentsName;
                            line = TextExtensions.ReplaceRange(line, parenOpen + 1, parenClose - parenOpen - 1, newParameters);
                        }
                        MainFunctionConverter.Register(hasArguments);
                    }
                }
            }
        }
        string mappedConstructorName;
        // Constructors follow the type's mapped name.
        if (state.IsConstructor && NameMapper.TryMapTypeName(state.MethodName, out mappedConstructorName))
        {
            line = TextUtility.ReplaceWord(line, state.MethodName, mappedConstructorName, false, true);
        }
        // Abstract members become pure virtual.
        if (isAbstract)
        {
            line = line + " " + Keywords.PureSpecifier;
        }
        // A static constructor is handed to ConvertStaticConstructor and its header is dropped.
        // The flags are cleared so the following lines are not treated as an instance constructor
        // body.
        if (state.IsConstructor && state.IsStaticMember)
        {
            CppHelpers.ConvertStaticConstructor(line, lines, lineIndex);
            skipLine = true;
            state.InCodeBlock = false;
            state.IsStaticMember = false;
            state.IsConstructor = false;
            return;
        }
        string renamedMethod;
        MethodRenameReason renameReason;
        // Ordinary methods take a pending rename, and the reason is registered so that calls can
        // be renamed too; Main, constructors, properties and operators keep their names.
        if (!isMain && !state.IsConstructor && blockKind != BlockKind.PropertyBlock && blockKind != BlockKind.OperatorBlock && SymbolTable.Current.TryGetRenamedMethod(out renamedMethod, out renameReason))
        {
            if (renameReason != MethodRenameReason.None)
            {
                SymbolTable.Current.RegisterRename(state.MethodName, renameReason);
            }
            line = TextUtility.ReplaceWord(line, state.MethodName, renamedMethod, false, true);
            state.MethodName = renamedMethod;
        }
        // The return converter built from the declared type is used by every return statement in
        // the body. With AdjustReturnTypes, generic return types are adjusted first.
        if (returnType != null)
        {
            string genericPart = returnType.GenericPart;
            string typeName = returnType.Name;
            string suffix = returnType.Suffix;
            if (Options.Cpp.AdjustReturnTypes && genericPart.Length > 0)
            {
                CppHelpers.AdjustReturnType(ref genericPart, ref typeName, ref suffix);
            }
            state.ReturnConverter = new ReturnValueConverter(typeName, suffix, genericPart);
        }
        else
        {
            state.ReturnConverter = null;
        }
        // A base or this call becomes the constructor's initializer list. Its arguments are
        // converted by a nested fragment pass with the current state. The target is then the base
        // type name with dots as "::", or the current type name. For example, "base(x)" in a class
        // deriving from "Shapes.Shape" gives " : Shapes::Shape(" plus the converted x and ")".
        if (baseCall.Length > 0)
        {
            bool callsBase = false;
            bool callsOwnConstructor = false;
            if (TextExtensions.StartsWithText(baseCall, Keywords.Base))
            {
                if (TypeContext.Current.BaseClassName.Length == 0)
                {
                    Warnings.Add(ConversionNote.NoBaseClassDetermined);
                }
                else
                {
                    callsBase = true;
                }
            }
            else if (TypeContext.Current.CurrentTypeName().Length == 0)
            {
                // When the calling type is unknown, only a note is added, and the call text is
                // used unconverted.
                Warnings.Add(ConversionNote.NoCurrentClassDetermined);
            }
            else
            {
                callsOwnConstructor = true;
            }
            if ((callsBase || callsOwnConstructor) && baseCall.IndexOf('(') > -1)
            {
                string convertedCall = ConvertFragment(baseCall, true, state, false);
                // The arguments are taken from the last parenthesis pair of the converted text, so
                // the converted callee name is replaced by the resolved one.
                int closeParen = convertedCall.LastIndexOf(')');
                int openParen = BracketMatcher.FindOpening(convertedCall, closeParen);
                if (openParen > -1)
                {
                    string arguments = BracketMatcher.GetContents(convertedCall, openParen);
                    if (callsBase)
                    {
                        baseCall = TypeContext.Current.BaseTypeName.Replace(".", "::") + "(" + arguments + ")";
                    }
                    else if (callsOwnConstructor)
                    {
                        baseCall = TypeContext.Current.CurrentTypeName() + "(" + arguments + ")";
                    }
                }
            }
            // The call text goes into the initializer list even when no conversion applied.
            initializerList = " : " + baseCall;
        }
        // Member templates cannot be virtual in C++, so virtual is removed from template headers.
        if (templatePrefix.Length > 0)
        {
            line = TextUtility.ReplaceWord(line, Keywords.Virtual + " ", "", false, true);
        }
        // Instance constructors inside a type move leading member assignments from their body into
        // the initializer list, after any base call. Delegating constructors are left alone, since
        // C++ does not allow other initializers next to a delegating call.
        if (state.IsConstructor && TypeContext.Current.NestingLevel > 0 && !state.IsStaticMember)
        {
            int blockEnd = CommentingHelper.FindBlockEnd(lines, lineIndex);
            if (blockEnd > -1 && !callsThis)
            {
                string memberInitializers;
                CppHelpers.ExtractMemberInitializers(ref line, lines, lineIndex + 1, blockEnd, out memberInitializers);
                if (memberInitializers.Length > 0)
                {
                    if (initializerList.Length > 0)
                    {
                        initializerList = initializerList + ", " + memberInitializers;
                    }
                    else
                    {
                        initializerList = " : " + memberInitializers;
                    }
                }
            }
        }
        // Operators set InOperator. When an instance parameter was identified, static is removed,
        // and ConvertCodeLine replaces that parameter with this in the body.
        if (blockKind == BlockKind.OperatorBlock)
        {
            state.InOperator = true;
            if (state.OperatorThisParameter.Length > 0)
            {
                line = TextUtility.ReplaceWord(line, Keywords.Static + " ", "", false, true);
            }
        }
        // Every member except a property header is a definition line. The header keeps a
        // declaration, and the body header goes to the source output. MemberIndent is used to
        // adjust the indent of body lines in the source.
        if (blockKind != BlockKind.PropertyBlock)
        {
            isDefinitionLine = true;
            state.MemberIndent = TextUtility.GetIndent(line);
        }
        if (blockKind == BlockKind.PropertyBlock)
        {
            state.InProperty = true;
        }
        // When bodies stay in the header, the initializer list is appended here; otherwise
        // WriteMemberDefinition appends it in the source output.
        if (initializerList.Length > 0 && !writeSource)
        {
            line = line + initializerList;
        }
        // The block kind chosen by the signature conversion decides how the closing brace ends
        // this member.
        state.Blocks.Push(new CodeBlock(blockKind, TextUtility.GetIndent(line)));
        if (!state.IsConstructor)
        {
            GenericsConverter.ConvertGenericMethod(ref line, ref state.MethodName, parameterStart);
        }
        // Instance methods of readonly structs, or methods flagged const, get a const suffix.
        // Static members, constructors, property headers and lines already ending in const are
        // excluded.
        if ((TypeContext.Current.IsReadOnly || isConstMethod) && !state.IsStaticMember && !state.IsConstructor && blockKind != BlockKind.PropertyBlock && !TextExtensions.EndsWithText(line, " const"))
        {
            line = line + " const";
        }
        // Default parameter conversion may read following lines.
        if (Options.General.ConvertDefaultParameters)
        {
            ExpressionConverter.ConvertDefaultParameters(ref line, lines, lineIndex);
        }
        // Set from the AggressiveInlining attribute found in ConvertCodeLine.
        if (isInline)
        {
            line = TextUtility.GetIndent(line) + "inline " + line.TrimStart();
        }
        // A void InitializeComponent method marks its body, so that event wiring checks inside it
        // are told.
        if (TextUtility.ContainsAt(line, -1, "InitializeComponent()", true, true, true) && TextUtility.IndexOfWord(line.Trim(), Keywords.Void, 0, true) > -1)
        {
            state.InInitializeComponent = true;
        }
    }

    /// <summary>
    /// Turns an auto property into an explicit property, written as new lines after the current
    /// one. The property line is then dropped by the caller. For example, "public int Count { get;
    /// set; }" is followed by its declaration, an opening brace, a get block returning the prefixed
    /// backing field, a set block assigning "value" to it, and a closing brace. Each line later
    /// goes through the normal property path.
    /// </summary>
    private static void ExpandAutomaticProperty(ref string line, List<string> lines, ref int insertIndex, out bool expanded)
    {
        // The accessor list is the text between the first brace and its match; only whether get
        // and set appear is taken from it.
        int openBrace = line.IndexOf('{');
        int closeBrace = BracketMatcher.FindClosing(line, openBrace);
        bool hasGet, hasSet;
        LineClassifier.GetAccessors(line.Substring(openBrace, 1 + closeBrace - openBrace), out hasGet, out hasSet);
        // The declaration keeps the text before the brace and is taken before readonly is removed
        // from line.
        string declaration = line.Substring(0, openBrace).TrimEnd();
        line = TextUtility.ReplaceWord(line, "readonly ", "", false, true);
        string propertyName = IdentifierHelper.GetIdentifierBefore(declaration, -1);
        string backingField, mappedName, indent;
        // An explicitly implemented name such as "IList.Count" is shortened to "Count" and made
        // public, replacing private or adding public.
        if (propertyName.IndexOf('.') > -1)
        {
            string shortName = IdentifierHelper.GetLastSegment(propertyName, -1);
            line = TextUtility.ReplaceWord(line, propertyName, shortName, false, true);
            declaration = TextUtility.ReplaceWord(declaration, propertyName, shortName, false, true);
            propertyName = shortName;
            if (LineClassifier.HasPrivateModifier(line))
            {
                line = TextUtility.ReplaceWord(line, Keywords.Private, Keywords.Public, false, true);
                declaration = TextUtility.ReplaceWord(declaration, Keywords.Private, Keywords.Public, false, true);
            }
            else
            {
                line = TextUtility.GetIndent(line) + Keywords.Public + " " + line.TrimStart();
                declaration = TextUtility.GetIndent(declaration) + Keywords.Public + " " + declaration.TrimStart();
            }
        }
        // The backing field uses the mapped member name when one exists. Otherwise it is the
        // temporary prefix plus the name, with a leading "@" dropped and C++ keywords escaped
        // first.
        if (NameMapper.TryMapMember(propertyName, true, out mappedName))
        {
            backingField = mappedName;
        }
        else if (TextExtensions.StartsWithChar(propertyName, '@'))
        {
            if (ReservedWords.IsCppKeyword(propertyName.TrimStart('@')))
            {
                backingField = TempPrivatePrefix + Options.Naming.EscapeKeyword(propertyName.TrimStart('@'));
            }
            else
            {
                backingField = TempPrivatePrefix + propertyName.TrimStart('@');
            }
        }
        else
        {
            backingField = TempPrivatePrefix + propertyName;
        }
        indent = TextUtility.GetIndent(line);
        // Outside any type, a backing field line built from the property line is inserted first.
        if (TypeContext.Current.QualifiedTypeName.Length == 0)
        {
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, SymbolTable.Current.BuildBackingField(line));
        }
        // Each insert advances insertIndex, so the declaration, braces and accessors end up in
        // writing order.
        insertIndex = insertIndex + 1;
        lines.Insert(insertIndex, declaration);
        insertIndex = insertIndex + 1;
        lines.Insert(insertIndex, indent + "{");
        // A get-only property gets only the get block, and a set-only property only the set block.
        if (hasGet)
        {
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, indent + PreprocessorConverter.IndentUnit + "get");
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, indent + PreprocessorConverter.IndentUnit + "{");
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, indent + PreprocessorConverter.IndentUnit + PreprocessorConverter.IndentUnit + "return " + backingField + ";");
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, indent + PreprocessorConverter.IndentUnit + "}");
        }
        if (hasSet)
        {
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, indent + PreprocessorConverter.IndentUnit + "set");
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, indent + PreprocessorConverter.IndentUnit + "{");
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, indent + PreprocessorConverter.IndentUnit + PreprocessorConverter.IndentUnit + backingField + " = value;");
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, indent + PreprocessorConverter.IndentUnit + "}");
        }
        insertIndex = insertIndex + 1;
        lines.Insert(insertIndex, indent + "}");
        expanded = true;
    }

    /// <summary>
    /// Writes a member's header to the source output, qualified with the enclosing type scope, and
    /// leaves state.Output pointing at the source for the body. Destructors get the scope in front
    /// of "~", and operators get it in front of "operator". Other members get it in front of their
    /// name, with an extra property or Indexer scope for accessors. For example, with ScopePrefix
    /// "Widget::", "int Size()" becomes "int Widget::Size()", and a getter of property Count
    /// becomes "... Widget::Count::get(...)".
    /// </summary>
    private static void WriteMemberDefinition(ref string line, ConversionState state, StringBuilder sourceOutput, string initializerList, bool isAbstract, string templatePrefix, ref string preprocessorState, PreprocessorTracker preprocessorTracker)
    {
        // From here on, body lines converted by MainPass go to the source until a closing brace
        // sets returnToHeader.
        state.Output = sourceOutput;
        line = line.TrimStart();
        // Read before declaration-only keywords are removed, so an existing static on the header
        // is known.
        bool isStatic = TextUtility.StartsWithAt(line, 0, "static ", true, true, true);
        CppHelpers.RemoveDeclarationOnlyKeywords(ref line);
        string scopePrefix = TypeContext.Current.ScopePrefix;
        if (TextExtensions.StartsWithChar(line, '~'))
        {
            line = scopePrefix + line;
        }
        else if (state.Blocks.Count > 0 && state.Blocks.Peek().Kind == BlockKind.OperatorBlock)
        {
            line = TextUtility.ReplaceWord(line, Keywords.Operator, scopePrefix + Keywords.Operator, false, true);
        }
        else
        {
            // The return type is qualified for everything except a constructor, whose line starts
            // with the type name and "(".
            if (!TextUtility.StartsWithAt(line, 0, TypeContext.Current.CurrentTypeName() + "(", true, true, true))
            {
                CppHelpers.QualifyReturnType(ref line);
            }
            if (state.InProperty && state.CurrentProperty != null)
            {
                // Accessors of an indexer are scoped under "Indexer::"; other accessors under the
                // property name.
                if (state.CurrentProperty.IndexerParameters.Length > 0)
                {
                    scopePrefix += "Indexer::";
                }
                else
                {
                    scopePrefix = scopePrefix + state.CurrentProperty.Name + "::";
                }
                // Accessors of a static property get "static" in front when the header lacks it.
                if (!isStatic && state.IsStaticMember)
                {
                    line = "static " + line;
                }
            }
            int openParen = line.IndexOf('(');
            if (openParen > -1)
            {
                // Default arguments belong only in the declaration, so they are removed from the
                // definition.
                SourceFileSplitter.RemoveDefaultArguments(ref line, openParen);
                string memberName = IdentifierHelper.GetIdentifierBefore(line, openParen - 1);
                // The scope prefix goes in front of the identifier just before the first
                // parenthesis.
                line = TextUtility.ReplaceWord(line, memberName + "(", scopePrefix + memberName + "(", false, true);
                if (initializerList.Length > 0)
                {
                    CppHelpers.ConvertMemberAccessOperators(ref initializerList);
                    line = line + initializerList;
                }
                // For abstract members, everything from the last "=" on is removed from the
                // definition header.
                if (isAbstract)
                {
                    int equalsIndex = line.LastIndexOf('=');
                    if (equalsIndex > -1)
                    {
                        line = line.Substring(0, equalsIndex).TrimEnd();
                    }
                }
            }
        }
        sourceOutput.Append("\r\n");
        // The preprocessor context is saved first, so the definition appears under the same
        // conditions as its declaration.
        SourceFileSplitter.SavePreprocessorState(ref preprocessorState, sourceOutput, preprocessorTracker);
        // A class template line comes before the member template line, matching C++ out-of-class
        // definitions of members of templates.
        if (TypeContext.Current.TemplatePrefix.Length > 0)
        {
            sourceOutput.Append("\r\n" + TypeContext.Current.TemplatePrefix);
        }
        if (templatePrefix.Length > 0)
        {
            sourceOutput.Append("\r\n" + templatePrefix);
        }
        Warnings.Flush(sourceOutput);
        // Inside a namespace the line is written with the splitter's namespace prefix.
        if (TypeContext.Current.NamespaceDepth > 0)
        {
            sourceOutput.Append("\r\n" + SourceFileSplitter.NamespacePrefix + line);
            return;
        }
        sourceOutput.Append("\r\n" + line);
    }

    /// <summary>
    /// Handles lines made only of a block keyword or brace. Accessor headers with optional access,
    /// add and remove get their own checks. Other keywords are classified by ClassifyBlockKeyword.
    /// Braces open or close blocks, and keywords push their block kinds. handled false sends the
    /// line back for general conversion; skipLine drops it.
    /// </summary>
    private static void ProcessBlockKeyword(ref string line, ConversionState state, out bool handled, out bool skipLine, bool isFragment, StringBuilder headerOutput, StringBuilder sourceOutput, List<string> lines, int lineIndex, ref int insertIndex, ref string trailingComment, ref bool writeSource, bool separateSource, ref bool isGetter, ref bool isSetter, ref bool isDefinitionLine, ref bool returnToHeader, ref string preprocessorState, PreprocessorTracker preprocessorTracker)
    {
        handled = false;
        skipLine = false;
        bool isAdd = false;
        bool isRemove = false;
        bool isTry = false;
        bool isCatch = false;
        bool isFinally = false;
        bool isElse = false;
        bool isDo = false;
        bool isChecked = false;
        bool isUnchecked = false;
        bool isUnsafe = false;
        bool isOpenBrace = false;
        bool isCloseBrace = false;
        bool isBreak = false;
        bool isOther = false;
        // The keyword is the trimmed line without trailing semicolons, so "private set;" becomes
        // "private set".
        string keyword = line.TrimEnd(';', ' ').Trim();
        // Accessor keywords are ignored inside enums, where get or set can be member names.
        if (!state.InEnum && keyword == Keywords.Get)
        {
            isGetter = true;
            handled = true;
        }
        else if (!state.InEnum && TextUtility.IndexOfWord(keyword, Keywords.Get, 0, true) > -1)
        {
            // Only private, protected, internal and "internal protected" getters count. Other
            // combinations containing get are left unhandled and continue through ConvertCodeLine.
            bool isGetAccessor = false;
            if (keyword == Keywords.Private + " " + Keywords.Get)
            {
                isGetAccessor = true;
            }
            else if (keyword == Keywords.Protected + " " + Keywords.Get)
            {
                isGetAccessor = true;
            }
            else if (keyword == Keywords.Internal + " " + Keywords.Get)
            {
                isGetAccessor = true;
            }
            else if (keyword == Keywords.Internal + " " + Keywords.Protected + " " + Keywords.Get)
            {
                isGetAccessor = true;
            }
            if (isGetAccessor)
            {
                isGetter = true;
                handled = true;
            }
        }
        else if (!state.InEnum && keyword == Keywords.Set)
        {
            isSetter = true;
            handled = true;
        }
        else if (!state.InEnum && TextUtility.IndexOfWord(keyword, Keywords.Set, 0, true) > -1)
        {
            bool isSetAccessor = false;
            if (keyword == Keywords.Private + " " + Keywords.Set)
            {
                isSetAccessor = true;
            }
            else if (keyword == Keywords.Protected + " " + Keywords.Set)
            {
                isSetAccessor = true;
            }
            else if (keyword == Keywords.Internal + " " + Keywords.Set)
            {
                isSetAccessor = true;
            }
            else if (keyword == Keywords.Internal + " " + Keywords.Protected + " " + Keywords.Set)
            {
                isSetAccessor = true;
            }
            if (isSetAccessor)
            {
                isSetter = true;
                handled = true;
            }
        }
        else if (!state.InEnum && keyword == "add")
        {
            isAdd = true;
            handled = true;
        }
        else if (!state.InEnum && keyword == "remove")
        {
            isRemove = true;
            handled = true;
        }
        else
        {
            // Everything that is not an accessor or an event accessor is classified here. handled
            // reports whether the line is a block keyword at all.
            LineClassifier.ClassifyBlockKeyword(line, state.InEnum, out handled, out isTry, out isCatch, out isFinally, out isElse, out isDo, out isChecked, out isUnchecked, out isUnsafe, out isOpenBrace, out isCloseBrace, out isBreak, out isOther);
        }
        // Lines that are not block keywords return at once, so ConvertCodeLine continues with
        // them.
        if (!handled)
        {
            return;
        }
        line = line.TrimEnd();
        // Accessor headers are converted before the access and type are added by the getter and
        // setter steps below.
        if (isGetter || isSetter)
        {
            DeclarationConverter.ConvertAccessorHeader(ref line, false);
        }
        // Accessors and event accessors are definition lines; their bodies go to the source output
        // when splitting.
        if (isGetter || isSetter || isAdd || isRemove)
        {
            isDefinitionLine = true;
            state.MemberIndent = TextUtility.GetIndent(line);
        }
        // An opening brace either belongs to the innermost block or opens an anonymous one. Fixed,
        // checked, unchecked and using blocks drop their brace line, since their code was already
        // replaced. A block waiting for its brace is marked opened. Any other brace pushes an
        // unknown block waiting for its closing brace.
        if (isOpenBrace)
        {
            CodeBlock currentBlock;
            if (state.Blocks.Count > 0)
            {
                currentBlock = state.Blocks.Peek();
            }
            else
            {
                currentBlock = new CodeBlock(BlockKind.UnknownBlock, "");
            }
            // currentBlock is a throwaway unknown block when the stack is empty, so these checks
            // never touch a real block in that case.
            if (state.Blocks.Count > 0 && currentBlock.State != BraceState.WaitingForClosingBrace)
            {
                if (currentBlock.Kind == BlockKind.FixedBlock || currentBlock.Kind == BlockKind.CheckedBlock || currentBlock.Kind == BlockKind.UncheckedBlock)
                {
                    currentBlock.MarkOpened();
                    skipLine = true;
                    return;
                }
            }
            if (state.Blocks.Count > 0 && currentBlock.State != BraceState.WaitingForClosingBrace && currentBlock.Kind == BlockKind.UsingBlock)
            {
                currentBlock.MarkOpened();
                skipLine = true;
                return;
            }
            // With no blocks, or when the top block is not waiting for an opening brace, the brace
            // opens an anonymous block.
            if (state.Blocks.Count == 0 || currentBlock.State != BraceState.WaitingForOpeningBrace)
            {
                state.Blocks.Push(new CodeBlock(BlockKind.UnknownBlock, BraceState.WaitingForClosingBrace, TextUtility.GetIndent(line)));
                return;
            }
            currentBlock.MarkOpened();
            // When a class or struct body opens, member lines queued by the symbol table are
            // inserted right after the brace, followed by a blank line, and the queue is cleared.
            if (currentBlock.Kind == BlockKind.ClassBlock || currentBlock.Kind == BlockKind.StructBlock)
            {
                List<string> pendingMemberLines = SymbolTable.Current.PendingMemberLines;
                if (pendingMemberLines != null && pendingMemberLines.Count > 0)
                {
                    foreach (string pendingMemberLine in pendingMemberLines)
                    {
                        insertIndex = insertIndex + 1;
                        lines.Insert(insertIndex, pendingMemberLine);
                    }
                    insertIndex = insertIndex + 1;
                    lines.Insert(insertIndex, "");
                    SymbolTable.Current.ClearPendingMemberLines();
                }
            }
            return;
        }
        // A closing brace closes the innermost block. CloseBlock reports what kind of block ended
        // and whether output should return to the header. The code then closes the member, type,
        // enum or namespace state that goes with it. The brace line is dropped from MainPass's own
        // append; the calls here receive line and state.Output.
        if (isCloseBrace)
        {
            if (state.Blocks.Count > 0)
            {
                bool endedClass, endedStruct, endedMethod, endedGetter, endedSetter, endedEnum, endedInterface, endedNamespace;
                // A struct or class that never wrote an access label gets one before it closes.
                BlockCloser.CloseBlock(state, lines, lineIndex, true, out endedClass, out endedStruct, out endedMethod, out endedGetter, out endedSetter, out endedEnum, out endedInterface, out endedNamespace, out returnToHeader);
                if ((endedClass || endedStruct) && !TypeContext.Current.AccessSectionWritten && CppHelpers.EnsureAccessSection(state.Output, ref state.CurrentAccess, TextUtility.GetIndent(line) + PreprocessorConverter.IndentUnit))
                {
                    TypeContext.Current.MarkAccessSectionWritten();
                }
                // A struct with field initializers and no default constructor gets one. Each field
                // starts with its type's default value, except that nullptr defaults are left out
                // under smart pointers. For example, fields count and rate give "S() : count(...),
                // rate(...)" with an empty body; if no field remains, "S() = default;" is written
                // instead.
                if (endedStruct && SymbolTable.Current.HasFieldInitializers && !SymbolTable.Current.HasDefaultConstructor)
                {
                    List<FieldInfo> instanceFields = SymbolTable.Current.InstanceFields;
                    string fieldInitializers = "";
                    foreach (FieldInfo field in instanceFields)
                    {
                        string defaultValue = CppHelpers.GetDefaultValue(field.Type.Name, field.Type.ArraySuffix, false);
                        if (defaultValue != Keywords.Nullptr || !Options.Cpp.UseSmartPointers)
                        {
                            if (fieldInitializers.Length > 0)
                            {
                                fieldInitializers += ", ";
                            }
                            fieldInitializers = fieldInitializers + field.Name + "(" + defaultValue + ")";
                        }
                    }
                    if (fieldInitializers.Length > 0)
                    {
                        state.Output.Append("\r\n\r\n" + TextUtility.GetIndent(line) + PreprocessorConverter.IndentUnit + TypeContext.Current.CurrentTypeName() + "() : " + fieldInitializers + "\r\n" + TextUtility.GetIndent(line) + "{\r\n" + TextUtility.GetIndent(line) + "}");
                    }
                    else
                    {
                        state.Output.Append("\r\n\r\n" + TextUtility.GetIndent(line) + PreprocessorConverter.IndentUnit + TypeContext.Current.CurrentTypeName() + "() = default;");
                    }
                }
                // Closing a method clears its state and restores writeSource for the type the
                // method belonged to.
                if (endedMethod)
                {
                    ResetMethodState(state);
                    if (Options.Cpp.KeepTemplateMethodsInHeader)
                    {
                        if (Options.Cpp.KeepTemplatesInHeader && TypeContext.Current.IsGeneric)
                        {
                            writeSource = false;
                        }
                        else
                        {
                            writeSource = separateSource;
                        }
                    }
                }
                else if (endedGetter)
                {
                    state.InGetter = false;
                }
                else if (endedSetter)
                {
                    state.InSetter = false;
                }
                else if (endedClass || endedStruct || endedEnum || endedInterface)
                {
                    // Class, struct, enum and interface definitions end with a semicolon in C++,
                    // so ";" is added after the brace.
                    line = line + ";";
                    if (endedEnum)
                    {
                        state.InEnum = false;
                        state.EnumName = "";
                    }
                }
                // A derived non-root class under smart pointers gets a shared-from-this helper
                // typed for its base, written before the type is exited.
                if (endedClass && Options.Cpp.UseSmartPointers && TypeContext.Current.BaseTypeName.Length > 0 && !TypeContext.Current.IsRootClass)
                {
                    if (!App.IsSnippetMode || state.ContainsTypeDeclaration)
                    {
                        state.Includes.AddMemory();
                        string baseTypeName = TypeContext.Current.BaseTypeName;
                        DeclarationConverter.ConvertPointerTypes(ref baseTypeName);
                        CppHelpers.WriteSharedFromThisHelper(TextUtility.GetIndent(line), state.Output, TypeContext.Current.CurrentTypeName(), baseTypeName, lines, lineIndex);
                    }
                }
                if (endedClass || endedStruct || endedInterface)
                {
                    state.CurrentAccess = "";
                }
                // Classes and structs reset member tracking. Interfaces exit their type here,
                // while classes and structs exit theirs further down, after the scope has ended.
                if (endedClass || endedStruct)
                {
                    ScopeTracker.ResetMembers();
                }
                else if (endedInterface)
                {
                    TypeContext.Current.ExitType();
                }
                else if (endedNamespace && TypeContext.Current.NamespaceDepth > 0)
                {
                    // A closing namespace brace also goes to the source output, and the namespace
                    // name returns to the enclosing one, or to empty at the top.
                    if (writeSource)
                    {
                        sourceOutput.Append("\r\n" + line);
                    }
                    TypeContext.Current.ExitNamespace();
                    if (TypeContext.Current.NamespaceDepth > 0)
                    {
                        state.NamespaceName = TypeContext.Current.CurrentNamespace();
                    }
                    else
                    {
                        state.NamespaceName = "";
                    }
                }
                if (!isFragment)
                {
                    Warnings.Flush(state.Output);
                }
                // The symbol scope one level deeper than the remaining blocks ends, which may
                // write cleanup code into the output.
                SymbolTable.Current.EndScope(state.Blocks.Count + 1, state.Output);
                BlockCloser.AppendClosingComment(line, state.Output, ref trailingComment);
                // The type is exited only after scope end and closing comment, so both still see
                // the closing type's name. writeSource is then set again for the enclosing type.
                if (endedClass || endedStruct)
                {
                    TypeContext.Current.ExitType();
                    if (Options.Cpp.KeepTemplatesInHeader)
                    {
                        if (TypeContext.Current.IsGeneric)
                        {
                            writeSource = false;
                        }
                        else
                        {
                            writeSource = separateSource;
                        }
                    }
                }
                // When the source output was active and the block's end returns to the header,
                // output switches back and the source's preprocessor block is closed.
                if (writeSource && !isFragment)
                {
                    if (returnToHeader)
                    {
                        state.Output = headerOutput;
                        SourceFileSplitter.RestorePreprocessorState(ref preprocessorState, headerOutput, preprocessorTracker);
                        SourceFileSplitter.EndPreprocessorBlock(sourceOutput, preprocessorTracker);
                    }
                }
                skipLine = true;
                return;
            }
            // A closing brace with no open block only ends the scope and is emitted as it stands.
            SymbolTable.Current.EndScope(state.Blocks.Count + 1, state.Output);
            return;
        }
        // A break belongs to the nearest known block. The stack array lists the innermost block
        // first, and unknown blocks are passed over. If that block is suppressed, as a switch can
        // be, the break is dropped.
        if (state.Blocks.Count > 0)
        {
            if (isBreak)
            {
                CodeBlock enclosingBlock = null;
                CodeBlock[] blocks = state.Blocks.ToArray();
                for (int blockIndex = 0; blockIndex < blocks.Length; blockIndex++)
                {
                    if (blocks[blockIndex].Kind != BlockKind.UnknownBlock)
                    {
                        enclosingBlock = blocks[blockIndex];
                        break;
                    }
                }
                if (enclosingBlock != null && enclosingBlock.Suppressed)
                {
                    skipLine = true;
                    return;
                }
            }
        }
        // else, try, catch and finally push their block kinds. A bare catch becomes "catch(...)",
        // the C++ catch-all.
        if (isElse)
        {
            state.Blocks.Push(new CodeBlock(BlockKind.ElseBlock, TextUtility.GetIndent(line)));
            return;
        }
        if (isTry)
        {
            state.InCodeBlock = true;
            state.Blocks.Push(new CodeBlock(BlockKind.TryBlock, TextUtility.GetIndent(line)));
            return;
        }
        if (isCatch)
        {
            line = line + "(...)";
            state.Blocks.Push(new CodeBlock(BlockKind.CatchBlock, TextUtility.GetIndent(line)));
            return;
        }
        if (isFinally)
        {
            state.Blocks.Push(new CodeBlock(BlockKind.FinallyBlock, TextUtility.GetIndent(line)));
            return;
        }
        // A getter marks the body state and pushes a GetBlock. When the property's type is known,
        // the line is rebuilt as access, optional virtual, the return type and "get(" with the
        // indexer parameters. For example, a non-generic int property gives the form "int" plus
        // the formatted pointer suffix plus "get()". override or a pure specifier follows when the
        // property has them.
        if (isGetter)
        {
            state.InCodeBlock = true;
            state.InGetter = true;
            state.InSetter = false;
            state.Blocks.Push(new CodeBlock(BlockKind.GetBlock, TextUtility.GetIndent(line)));
            if (state.CurrentProperty != null && state.CurrentProperty.TypeName.Length > 0)
            {
                string baseType, arrayPart, genericPart;
                LineScanner.ParseTypeName(state.CurrentProperty.TypeName, out baseType, out arrayPart, out genericPart);
                // An access modifier written on the accessor is used and marks the property's
                // access as used. Otherwise the class's current access is used when the property
                // asks for it.
                string getterAccess = CppHelpers.ExtractAccessModifier(line);
                if (getterAccess.Length == 0)
                {
                    if (state.CurrentProperty.UseClassAccess)
                    {
                        getterAccess = state.CurrentAccess;
                    }
                }
                else
                {
                    state.CurrentProperty.MarkAccessUsed();
                }
                // Generic property types are rebuilt from their parts and returned through a
                // formatted "*" suffix; other types use the stored pointer suffix and have dots
                // replaced by "::".
                if (genericPart.Length > 0)
                {
                    string getterType = CppHelpers.BuildGenericTypeName(baseType, genericPart, arrayPart, state.CurrentProperty.PointerSuffix);
                    line = TextUtility.GetIndent(line) + (getterAccess.Length == 0 ? "" : getterAccess + " ") + (AccessorNeedsVirtual(state) ? Keywords.Virtual + " " : "") + getterType + CppHelpers.FormatPointerSuffix("*") + Keywords.Get + "(" + state.CurrentProperty.IndexerParameters + ")";
                }
                else
                {
                    line = TextUtility.GetIndent(line) + (getterAccess.Length == 0 ? "" : getterAccess + " ") + (AccessorNeedsVirtual(state) ? Keywords.Virtual + " " : "") + state.CurrentProperty.TypeName.Replace(".", "::") + CppHelpers.FormatPointerSuffix(state.CurrentProperty.PointerSuffix) + Keywords.Get + "(" + state.CurrentProperty.IndexerParameters + ")";
                }
                if (state.CurrentProperty.IsOverride)
                {
                    line = line + " " + Keywords.Override;
                }
                if (state.CurrentProperty.IsAbstract)
                {
                    line = line + " " + Keywords.PureSpecifier;
                    return;
                }
            }
        }
        else if (isSetter)
        {
            // A setter pushes a SetBlock and becomes "void set(" with the indexer parameters
            // followed by a value parameter. It also registers "value" as a local with the
            // property's type, so statements in the body convert uses of value correctly.
            state.InCodeBlock = true;
            state.InGetter = false;
            state.InSetter = true;
            state.Blocks.Push(new CodeBlock(BlockKind.SetBlock, TextUtility.GetIndent(line)));
            if (state.CurrentProperty != null && state.CurrentProperty.TypeName.Length > 0)
            {
                string baseType, arrayPart, genericPart;
                LineScanner.ParseTypeName(state.CurrentProperty.TypeName, out baseType, out arrayPart, out genericPart);
                // The full type name is parsed only to pass its base type to the registered local.
                string fullBaseType, fullArrayPart, fullGenericPart;
                LineScanner.ParseTypeName(state.CurrentProperty.FullTypeName, out fullBaseType, out fullArrayPart, out fullGenericPart);
                string setterParameters, setterAccess;
                // Generic types are passed through the formatted "*" suffix. Other types are
                // passed as chosen by GetParameterPassing: const, by reference, or with the stored
                // pointer suffix. Strings and large value types are flagged first.
                if (genericPart.Length > 0)
                {
                    string setterType = CppHelpers.BuildGenericTypeName(baseType, genericPart, arrayPart, state.CurrentProperty.PointerSuffix);
                    setterParameters = (state.CurrentProperty.IndexerParameters.Length == 0 ? "" : state.CurrentProperty.IndexerParameters + ", ") + setterType + CppHelpers.FormatPointerSuffix("*") + Keywords.Value;
                }
                else
                {
                    bool isString = state.CurrentProperty.TypeName == "std::wstring";
                    bool isLargeValue = !isString && CppHelpers.IsLargeValueType(baseType, arrayPart);
                    bool passAsConst, passByReference;
                    CppHelpers.GetParameterPassing(baseType, isString, isLargeValue, false, false, true, false, out passAsConst, out passByReference);
                    setterParameters = (state.CurrentProperty.IndexerParameters.Length == 0 ? "" : state.CurrentProperty.IndexerParameters + ", ") + (passAsConst ? "const " : "") + state.CurrentProperty.TypeName.Replace(".", "::") + CppHelpers.FormatPointerSuffix(passByReference ? "&" : state.CurrentProperty.PointerSuffix) + Keywords.Value;
                }
                setterAccess = CppHelpers.ExtractAccessModifier(line);
                if (setterAccess.Length == 0)
                {
                    if (state.CurrentProperty.UseClassAccess)
                    {
                        setterAccess = state.CurrentAccess;
                    }
                }
                else
                {
                    state.CurrentProperty.MarkAccessUsed();
                }
                line = TextUtility.GetIndent(line) + (setterAccess.Length == 0 ? "" : setterAccess + " ") + (AccessorNeedsVirtual(state) ? Keywords.Virtual + " " : "") + Keywords.Void + " " + Keywords.Set + "(" + setterParameters + ")";
                if (state.CurrentProperty.IsOverride)
                {
                    line = line + " " + Keywords.Override;
                }
                if (state.CurrentProperty.IsAbstract)
                {
                    line = line + " " + Keywords.PureSpecifier;
                }
                // Registered at the current block depth, so the local goes out of scope when the
                // setter's block ends.
                SymbolTable.Current.AddLocal(Keywords.Value, baseType, false, state.Blocks.Count, false, arrayPart, genericPart, false, false, false, false, false, fullBaseType, false, false);
                return;
            }
        }
        else
        {
            // do pushes a DoWhileBlock, which the matching "while (...);" line closes in MainPass.
            if (isDo)
            {
                state.InCodeBlock = true;
                ControlFlowConverter.EnsureBraces(lines, lineIndex);
                state.Blocks.Push(new CodeBlock(BlockKind.DoWhileBlock, TextUtility.GetIndent(line)));
                return;
            }
            // checked and unchecked are commented out; their braces are dropped by the
            // opening-brace handling above, and their bodies are converted as ordinary statements.
            if (isChecked)
            {
                state.InCodeBlock = true;
                state.Blocks.Push(new CodeBlock(BlockKind.CheckedBlock, TextUtility.GetIndent(line)));
                line = CommentUtility.CommentOut(line);
                return;
            }
            if (isUnchecked)
            {
                state.InCodeBlock = true;
                state.Blocks.Push(new CodeBlock(BlockKind.UncheckedBlock, TextUtility.GetIndent(line)));
                line = CommentUtility.CommentOut(line);
                return;
            }
            // unsafe blocks are commented out in full, with a note.
            if (isUnsafe)
            {
                state.InCodeBlock = true;
                Warnings.Add(ConversionNote.CSharpUnsafeCode);
                CommentingHelper.CommentOutBlock(ref line, lines, lineIndex);
            }
        }
    }

    /// <summary>
    /// Accessors are virtual only for instance properties that are virtual or abstract; static
    /// properties or an unknown property give false.
    /// </summary>
    private static bool AccessorNeedsVirtual(ConversionState state)
    {
        if (state.IsStaticMember || state.CurrentProperty == null)
        {
            return false;
        }
        return state.CurrentProperty.IsVirtual || state.CurrentProperty.IsAbstract;
    }

    /// <summary>
    /// Turns a generic parameter list into a C++ template head, keeping any text after the closing
    /// angle bracket. For example, "&lt;T, out U&gt; where T : class" becomes "template&lt;typename
    /// T, typename U&gt; where T : class", with a variance note. Because the where text is kept,
    /// callers check the result for "where " to add constraint includes.
    /// </summary>
    private static string ConvertGenericParametersToTemplate(string genericParameters)
    {
        // Without a matching angle bracket the input is returned unchanged.
        int closeIndex = BracketMatcher.FindClosingAngle(genericParameters, 0);
        if (closeIndex == -1)
        {
            return genericParameters;
        }
        string rest;
        if (genericParameters.Length > closeIndex + 1)
        {
            rest = genericParameters.Substring(closeIndex + 1);
        }
        else
        {
            rest = "";
        }
        string templateParameters = "";
        // Parameters are split only at top-level commas, so nested generic arguments stay
        // together.
        string[] parts = TextUtility.SplitOutsideBrackets(genericParameters.Substring(1, closeIndex - 1), ',', false);
        for (int partIndex = 0; partIndex < parts.Length; partIndex++)
        {
            parts[partIndex] = parts[partIndex].Trim();
            // in and out variance modifiers are removed after a note, keeping the text after the
            // first space.
            if (TextExtensions.StartsWithText(parts[partIndex], "out ") || TextExtensions.StartsWithText(parts[partIndex], "in "))
            {
                Warnings.Add(ConversionNote.GenericCovarianceContravariance);
                int spaceIndex = parts[partIndex].IndexOf(' ');
                parts[partIndex] = parts[partIndex].Substring(spaceIndex + 1);
            }
            if (partIndex > 0)
            {
                templateParameters += ", ";
            }
            templateParameters = templateParameters + "typename " + parts[partIndex].Trim();
        }
        return "template<" + templateParameters + ">" + rest;
    }

    /// <summary>
    /// Reports return, yield return, break and continue to the symbol table or block closer, so
    /// cleanup code can be written before the statement. The returned value is passed along, for
    /// example "x + 1" from "return x + 1;". Other lines are ignored.
    /// </summary>
    private static void TrackReturnStatement(string line, ConversionState state)
    {
        // Trailing semicolons and spaces are removed, so "return;" compares equal to "return".
        string statement = line.TrimStart().TrimEnd(';', ' ');
        // A bare return is tested before the general return prefix, so it passes an empty value.
        if (statement == "return")
        {
            SymbolTable.Current.WriteReturnCleanup(state.Blocks.Count, state.Output, !state.InLambda, "", false);
            return;
        }
        // The value is everything after the keyword. Cleanup is told whether the statement is
        // outside a lambda.
        if (TextUtility.StartsWithAt(statement, 0, "return", false, false, true))
        {
            string returnValue = statement.Substring("return".Length).TrimStart();
            SymbolTable.Current.WriteReturnCleanup(state.Blocks.Count, state.Output, !state.InLambda, returnValue, false);
            return;
        }
        // yield return is handled like return, with or without a value.
        if (statement == Keywords.YieldReturn)
        {
            SymbolTable.Current.WriteReturnCleanup(state.Blocks.Count, state.Output, !state.InLambda, "", false);
            return;
        }
        if (TextUtility.StartsWithAt(statement, 0, Keywords.YieldReturn, false, false, true))
        {
            string yieldValue = statement.Substring(Keywords.YieldReturn.Length).TrimStart();
            SymbolTable.Current.WriteReturnCleanup(state.Blocks.Count, state.Output, !state.InLambda, yieldValue, false);
            return;
        }
        // break and continue leave a loop, which the block closer handles.
        if (statement == Keywords.Break || statement == Keywords.Continue)
        {
            BlockCloser.HandleLoopExit(state);
        }
    }

    /// <summary>
    /// All mutable state of one conversion run. It holds the output target, the block stack, alias
    /// maps, include set, declared types, the current method and property, and flags for the kind
    /// of body being converted. MainPass creates it, ConvertFragment clones it, and
    /// PreprocessorConverter may swap it by reference.
    /// </summary>
    internal sealed class ConversionState
    {
        /// <summary>
        /// The builder converters write to. It starts at the header, switches to the source for
        /// member bodies, and is shared with clones.
        /// </summary>
        public StringBuilder Output;
        /// <summary>
        /// Reset per method in ProcessMethodHeader and advanced by goto conversion in switch
        /// bodies.
        /// </summary>
        public int SwitchCounter;
        /// <summary>
        /// Reset per method; used by converters for per-method numbering.
        /// </summary>
        public int TempCounter;
        public bool IsStaticMember;
        /// <summary>
        /// The property whose accessors are being converted. The getter and setter headers take
        /// their type, pointer suffix, indexer parameters and virtual, override and abstract flags
        /// from it.
        /// </summary>
        public PropertyInfo CurrentProperty;
        /// <summary>
        /// Built from the method's return type and used for each return statement in the body;
        /// cleared when the method ends.
        /// </summary>
        public ReturnValueConverter ReturnConverter;
        /// <summary>
        /// Set for whole files; in snippet mode it gates enable_shared_from_this and the
        /// shared-from-this helper.
        /// </summary>
        public bool ContainsTypeDeclaration;
        /// <summary>
        /// Passed negated to return cleanup, so returns inside lambdas are reported as such.
        /// </summary>
        public bool InLambda;
        public bool IsConstructor;
        public bool InEnum;
        public bool InGetter;
        public bool InInitializeComponent;
        /// <summary>
        /// While true, ConvertCodeLine treats every line as a statement and skips declaration
        /// classification; ResetMethodState clears it when a method closes.
        /// </summary>
        public bool InCodeBlock;
        public bool InOperator;
        public bool InProperty;
        public bool InSetter;

        /// <summary>
        /// Returns a copy for fragment conversion. Blocks, alias maps, collected attributes,
        /// declared types and the current property are copied. Output, Includes and ReturnConverter
        /// keep the same references.
        /// </summary>
        public ConversionState Clone
        {
            get
            {
                // MemberwiseClone copies every field, including flags and strings, before the
                // collection fields are replaced with copies.
                ConversionState copy = (ConversionState)MemberwiseClone();
                // Each block is cloned on its own, so fragment changes to block state do not reach
                // the caller's blocks.
                copy.Blocks = CloneHelper.Clone<CodeBlock>(Blocks, new Func<CodeBlock, CodeBlock>((CodeBlock block) =>
                {
                    return block.Clone;
                }));
                copy.UsingAliases = CloneHelper.Clone<string, string>(UsingAliases);
                copy.NamespaceAliases = CloneHelper.Clone<string, string>(NamespaceAliases);
                copy.CollectedAttributes = CloneHelper.Clone<string>(CollectedAttributes, null);
                copy.DeclaredTypes = CloneHelper.Clone<string>(DeclaredTypes, null);
                // The property is cloned only when set, so a clone of a state with no property
                // keeps null.
                if (CurrentProperty != null)
                {
                    copy.CurrentProperty = CurrentProperty.Clone;
                }
                copy.GlobalAliases = CloneHelper.Clone<string, string>(GlobalAliases);
                return copy;
            }
        }

        /// <summary>
        /// Open blocks, innermost on top. Braces, headers and keywords push and close them, and the
        /// stack depth sets scope levels.
        /// </summary>
        public Stack<CodeBlock> Blocks = new Stack<CodeBlock>();
        public Dictionary<string, string> UsingAliases = new Dictionary<string, string>();
        public Dictionary<string, string> NamespaceAliases = new Dictionary<string, string>();
        public List<string> CollectedAttributes = new List<string>();
        /// <summary>
        /// The access label last written for the current type; reset to empty at each type header
        /// and type end.
        /// </summary>
        public string CurrentAccess = "";
        public List<string> DeclaredTypes = new List<string>();
        public string MethodName = "";
        public string NamespaceName = "";
        public string EnumName = "";
        /// <summary>
        /// Includes gathered from scanned lines and feature checks; turned into include text after
        /// the main loop.
        /// </summary>
        public IncludeSet Includes = new IncludeSet();
        /// <summary>
        /// Indent of the last definition line, used to adjust body indent when lines go to the
        /// source output.
        /// </summary>
        public string MemberIndent = "";
        /// <summary>
        /// Name of the operator parameter that stands for the instance; replaced by this inside
        /// operator bodies.
        /// </summary>
        public string OperatorThisParameter = "";
        /// <summary>
        /// Expanded on every line at the start of ConvertCodeLine and, unlike the other two alias
        /// maps, never restored.
        /// </summary>
        public Dictionary<string, string> GlobalAliases = new Dictionary<string, string>();

        public ConversionState()
        {
        }
    }
}
