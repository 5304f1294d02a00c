// The white space and C-style formatting options under the names that the White Space Formatting
// Options page (WhiteSpaceFormattingForm) reads and writes, over the options store: the keys of the
// program's options (Options/OptionsHandling.cs), kept by Formatting, ConverterOptions and FormattingOptions,
// the pointer and Python keys of CppConversionOptions and PythonSpecificCode, and the page's own LINQ and
// VB line spacing keys.
namespace Options
{
    /// <summary>
    /// Each property here is a pass-through with no state of its own. Reading it calls the getter
    /// of the option it maps to, and writing it calls that option's setter. So a value written
    /// under either name is seen at once under the other.
    /// </summary>
    internal static class WhiteSpace
    {
        /// <summary>
        /// The tab size is not stored separately. It reads and writes Formatting.IndentLength, so
        /// the tab size and the indent length are always the same number.
        /// </summary>
        public static int TabSize { get => Formatting.IndentLength; set => Formatting.IndentLength = value; }
        public static bool UseTabs { get => Formatting.UseTabs; set => Formatting.UseTabs = value; }
        public static bool SlashNLineEndings { get => ConverterOptions.SlashNLineEndings; set => ConverterOptions.SlashNLineEndings = value; }
        /// <summary>
        /// This property and the next two form the string concatenation group. The same three
        /// settings are the arguments that RenderStringConcatenationScheme takes.
        /// </summary>
        public static bool BreakConcatenatedStringLiterals { get => ConverterOptions.BreakStringConcatenation; set => ConverterOptions.BreakStringConcatenation = value; }
        public static bool ConcatenationLinesStartWithOperator { get => ConverterOptions.BreakStringConcatenationWithOperatorAtStart; set => ConverterOptions.BreakStringConcatenationWithOperatorAtStart = value; }
        public static int ConcatenationMinimumLineLength { get => ConverterOptions.BreakStringConcatenationMinimumLineLength; set => ConverterOptions.BreakStringConcatenationMinimumLineLength = value; }
        /// <summary>
        /// This property begins the control statement group, which runs through
        /// ControlStatementsRequireBothConditions. Its two int settings are forwarded to the setter
        /// unchanged, with no clamping here, so zero or negative values reach ConverterOptions as
        /// they are.
        /// </summary>
        public static bool BreakControlStatements { get => ConverterOptions.BreakControlStructures; set => ConverterOptions.BreakControlStructures = value; }
        public static bool ControlStatementsClosingParenthesisOnNewLine { get => ConverterOptions.BreakControlStructuresClosingParenthesisOnNewLine; set => ConverterOptions.BreakControlStructuresClosingParenthesisOnNewLine = value; }
        public static bool ControlStatementsFirstConditionOnNewLine { get => ConverterOptions.BreakControlStructuresFirstConditionOnNewLine; set => ConverterOptions.BreakControlStructuresFirstConditionOnNewLine = value; }
        public static bool ControlStatementsIndentClosingParenthesis { get => ConverterOptions.BreakControlStructuresIndentClosingParenthesis; set => ConverterOptions.BreakControlStructuresIndentClosingParenthesis = value; }
        public static bool ControlStatementsLinesStartWithLogicalOps { get => ConverterOptions.BreakControlStructuresLogicalOpsAtStart; set => ConverterOptions.BreakControlStructuresLogicalOpsAtStart = value; }
        public static int ControlStatementsMinimumConditions { get => ConverterOptions.BreakControlStructuresMinimumConditions; set => ConverterOptions.BreakControlStructuresMinimumConditions = value; }
        public static int ControlStatementsMinimumLineLength { get => ConverterOptions.BreakControlStructuresMinimumLineLength; set => ConverterOptions.BreakControlStructuresMinimumLineLength = value; }
        public static bool ControlStatementsRequireBothConditions { get => ConverterOptions.BreakControlStructuresRequireBothConditions; set => ConverterOptions.BreakControlStructuresRequireBothConditions = value; }
        /// <summary>
        /// Four of the method declaration settings go through ConverterOptions properties. The
        /// per-line character limit below is the exception.
        /// </summary>
        public static bool BreakMethodDeclarations { get => ConverterOptions.BreakMethodDeclarations; set => ConverterOptions.BreakMethodDeclarations = value; }
        public static bool MethodDeclarationsClosingParenthesisOnNewLine { get => ConverterOptions.BreakMethodDeclarationsClosingParenthesisOnNewLine; set => ConverterOptions.BreakMethodDeclarationsClosingParenthesisOnNewLine = value; }
        public static bool MethodDeclarationsFirstItemOnNewLine { get => ConverterOptions.BreakMethodDeclarationsFirstItemOnNewLine; set => ConverterOptions.BreakMethodDeclarationsFirstItemOnNewLine = value; }
        public static bool MethodDeclarationsIndentClosingParenthesis { get => ConverterOptions.BreakMethodDeclarationsIndentClosingParenthesis; set => ConverterOptions.BreakMethodDeclarationsIndentClosingParenthesis = value; }
        public static int MethodDeclarationsMinimumItems { get => ConverterOptions.BreakMethodDeclarationsMinimumItems; set => ConverterOptions.BreakMethodDeclarationsMinimumItems = value; }
        /// <summary>
        /// This value is read and written by key through WelvaRex rather than through a
        /// ConverterOptions property, and the getter passes 30 along with the key. The getter and
        /// setter spell the key separately, so both strings must change together. Otherwise reads
        /// and writes would go to different keys.
        /// </summary>
        public static int MaximumParameterCharactersPerLine { get => global::WelvaRex.GetInt("break_method_declarations_maximum_characters_per_line", 30); set => global::WelvaRex.SetInt("break_method_declarations_maximum_characters_per_line", value); }
        public static bool BreakMethodCalls { get => ConverterOptions.BreakMethodCalls; set => ConverterOptions.BreakMethodCalls = value; }
        public static bool MethodCallsClosingParenthesisOnNewLine { get => ConverterOptions.BreakMethodCallsClosingParenthesisOnNewLine; set => ConverterOptions.BreakMethodCallsClosingParenthesisOnNewLine = value; }
        public static bool MethodCallsFirstItemOnNewLine { get => ConverterOptions.BreakMethodCallsFirstItemOnNewLine; set => ConverterOptions.BreakMethodCallsFirstItemOnNewLine = value; }
        public static bool MethodCallsIndentClosingParenthesis { get => ConverterOptions.BreakMethodCallsIndentClosingParenthesis; set => ConverterOptions.BreakMethodCallsIndentClosingParenthesis = value; }
        public static int MethodCallsMinimumItems { get => ConverterOptions.BreakMethodCallsMinimumItems; set => ConverterOptions.BreakMethodCallsMinimumItems = value; }
        /// <summary>
        /// This key differs from the declaration key above only in its middle word. That keeps the
        /// per-line character limits for calls and for declarations as two independent values.
        /// </summary>
        public static int MaximumArgumentCharactersPerLine { get => global::WelvaRex.GetInt("break_method_calls_maximum_characters_per_line", 30); set => global::WelvaRex.SetInt("break_method_calls_maximum_characters_per_line", value); }
        /// <summary>
        /// The global:: prefix starts name lookup at the root namespace. That way
        /// CSharpToCPlusPlus.Options resolves from inside this namespace, which is itself named
        /// Options.
        /// </summary>
        public static bool PointerCharsAfterType { get => global::CSharpToCPlusPlus.Options.CppConversionOptions.PointerCharsAfterType; set => global::CSharpToCPlusPlus.Options.CppConversionOptions.PointerCharsAfterType = value; }
        /// <summary>
        /// These three settings have no typed option property. Each one goes straight to
        /// WelvaRex.GetBool or SetBool with its own key, and each getter passes false along with
        /// the key.
        /// </summary>
        public static bool StartLINQQueriesOnNewLine { get => global::WelvaRex.GetBool("start_linq_queries_on_new_line", false); set => global::WelvaRex.SetBool("start_linq_queries_on_new_line", value); }
        public static bool BreakLINQQueriesOnKeywords { get => global::WelvaRex.GetBool("break_linq_queries_on_keywords", false); set => global::WelvaRex.SetBool("break_linq_queries_on_keywords", value); }
        public static bool UseGenerousLineSpacing { get => global::WelvaRex.GetBool("use_generous_line_spacing", false); set => global::WelvaRex.SetBool("use_generous_line_spacing", value); }
        /// <summary>
        /// The Python option is reached through its full global:: path, because two namespaces
        /// named Options are in play in this file.
        /// </summary>
        public static bool PythonEnforceSpacesAroundBinaryOperators { get => global::CSharpToPython.Options.PythonSpecificCode.EnsureSpacesAroundBinaryOperators_; set => global::CSharpToPython.Options.PythonSpecificCode.EnsureSpacesAroundBinaryOperators_ = value; }
        /// <summary>
        /// The Render methods take candidate values as arguments instead of reading the stored
        /// properties, so the page can pass values it has not stored. This wrapper forwards its
        /// arguments in the same order to ConverterOptions.ControlStructureSample and returns that
        /// string. Most parameters share the type bool, so swapping two of them still compiles and
        /// would silently mix up settings in the result.
        /// </summary>
        public static string RenderControlStatementsScheme(bool breakLines, bool opsAtStart, bool firstOnNewLine, bool closingOnNewLine, bool indentClosing, int minimumConditions, int minimumLineLength) =>
            ConverterOptions.ControlStructureSample(breakLines, opsAtStart, firstOnNewLine, closingOnNewLine, indentClosing, minimumConditions, minimumLineLength);
        /// <summary>
        /// The parameter list matches the declaration group above, with maximumCharacters last. It
        /// is forwarded positionally to MethodDeclarationSample.
        /// </summary>
        public static string RenderMethodDeclarationsScheme(bool breakLines, bool firstOnNewLine, bool closingOnNewLine, bool indentClosing, int minimumItems, int maximumCharacters) =>
            ConverterOptions.MethodDeclarationSample(breakLines, firstOnNewLine, closingOnNewLine, indentClosing, minimumItems, maximumCharacters);
        /// <summary>
        /// This has the same shape as the declaration wrapper but targets MethodCallSample. Keep
        /// the two lists aligned if either sample method gains a parameter.
        /// </summary>
        public static string RenderMethodCallsScheme(bool breakLines, bool firstOnNewLine, bool closingOnNewLine, bool indentClosing, int minimumItems, int maximumCharacters) =>
            ConverterOptions.MethodCallSample(breakLines, firstOnNewLine, closingOnNewLine, indentClosing, minimumItems, maximumCharacters);
        /// <summary>
        /// This is the smallest wrapper: one switch, one operator-placement flag and one int
        /// length, forwarded in that order.
        /// </summary>
        public static string RenderStringConcatenationScheme(bool breakLines, bool operatorAtStart, int minimumLineLength) =>
            ConverterOptions.StringConcatenationSample(breakLines, operatorAtStart, minimumLineLength);
    }

    /// <summary>
    /// The brace and spacing settings follow the same pattern as WhiteSpace. Each property maps
    /// one-to-one onto a FormattingOptions member, with no default, key or conversion of its own.
    /// </summary>
    internal static class CStyle
    {
        public static bool OpenBracesOnSameLine { get => FormattingOptions.OpeningBracesOnStatementLine; set => FormattingOptions.OpeningBracesOnStatementLine = value; }
        public static bool IndentBraces { get => FormattingOptions.IndentBraces; set => FormattingOptions.IndentBraces = value; }
        /// <summary>
        /// The stored member is PlaceElseAndCatchOnSameLineAsClosingBrace. The name used here is
        /// only the page-facing alias for it.
        /// </summary>
        public static bool PlaceCertainKeywordsOnClosingBraceLine { get => FormattingOptions.PlaceElseAndCatchOnSameLineAsClosingBrace; set => FormattingOptions.PlaceElseAndCatchOnSameLineAsClosingBrace = value; }
        /// <summary>
        /// This is separate from the else/catch setting above, so the while of a do-while loop can
        /// be placed independently.
        /// </summary>
        public static bool PlaceWhileOnDoWhileClosingBraceLine { get => FormattingOptions.PlaceWhileOnSameLineAsClosingBrace; set => FormattingOptions.PlaceWhileOnSameLineAsClosingBrace = value; }
        /// <summary>
        /// Both this setting and the next are passed to RenderBracesScheme, as removeBraces and
        /// commentsAsStatements.
        /// </summary>
        public static bool RemoveBracesInSingleStatementBlocks { get => FormattingOptions.RemoveBracesForSingleStatementBlocks; set => FormattingOptions.RemoveBracesForSingleStatementBlocks = value; }
        public static bool RegardCommentsAsStatements { get => FormattingOptions.RegardCommentsAsStatements; set => FormattingOptions.RegardCommentsAsStatements = value; }
        /// <summary>
        /// This property and the three after it set spacing inside parentheses, brace initializers
        /// and brackets, and around unary operators. Together with the binary, control flow and
        /// comment settings, they make up the seven arguments of RenderSpacingScheme.
        /// </summary>
        public static bool PadParenthesisContents { get => FormattingOptions.PadParenthesisContents; set => FormattingOptions.PadParenthesisContents = value; }
        public static bool PadBraceInitializers { get => FormattingOptions.PadBraceInitializers; set => FormattingOptions.PadBraceInitializers = value; }
        public static bool PadBracketContents { get => FormattingOptions.PadBracketContents; set => FormattingOptions.PadBracketContents = value; }
        public static bool UseSpacesAroundUnaryOperators { get => FormattingOptions.UseSpacesAroundUnaryOperators; set => FormattingOptions.UseSpacesAroundUnaryOperators = value; }
        public static bool UseSpaceAfterKeywordsInControlFlow { get => FormattingOptions.UseSpacesAfterControlFlowKeywords; set => FormattingOptions.UseSpacesAfterControlFlowKeywords = value; }
        /// <summary>
        /// The member names differ here as well: the Enforce prefix on this side maps to a Use
        /// prefix in FormattingOptions.
        /// </summary>
        public static bool EnforceSpaceAfterCommentToken { get => FormattingOptions.UseSpaceAfterCommentToken; set => FormattingOptions.UseSpaceAfterCommentToken = value; }
        public static bool EnforceSpacesAroundBinaryOperators { get => FormattingOptions.UseSpacesAroundBinaryOperators; set => FormattingOptions.UseSpacesAroundBinaryOperators = value; }
        /// <summary>
        /// The arguments are passed in the order of GetBraceSample, with indentBraces first. That
        /// is not the order of the properties above, so when adding a parameter, match it against
        /// the sample method rather than against the property list.
        /// </summary>
        public static string RenderBracesScheme(bool indentBraces, bool openBraceOnSameLine, bool elseOnClosingBraceLine, bool removeBraces, bool commentsAsStatements) =>
            FormattingOptions.GetBraceSample(indentBraces, openBraceOnSameLine, elseOnClosingBraceLine, removeBraces, commentsAsStatements);
        /// <summary>
        /// Here too the order follows GetSpacingSample rather than the properties: binaryOperators
        /// comes before controlFlowKeywords and commentToken. A reordering would go unnoticed,
        /// because all seven parameters are bool.
        /// </summary>
        public static string RenderSpacingScheme(bool padParenthesis, bool padBraceInitializers, bool padBrackets, bool unaryOperators, bool binaryOperators, bool controlFlowKeywords, bool commentToken) =>
            FormattingOptions.GetSpacingSample(padParenthesis, padBraceInitializers, padBrackets, unaryOperators, binaryOperators, controlFlowKeywords, commentToken);
    }
}
