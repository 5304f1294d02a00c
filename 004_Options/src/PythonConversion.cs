/*
 * Converts C# source text into Python text. RunMainPass walks a list of lines with a
 * ConversionState that tracks open blocks, switches, aliases, enum and method context, and pushes
 * each line through the local ConvertStatement and a long, ordered chain of rewrite helpers.
 * RunFinalPass sweeps a text a second time, making token-level substitutions (keywords, None
 * comparisons, base access, lambdas) and stripping marker strings from the whole result. The main
 * pass may insert lines ahead of its cursor and overwrites consumed lines with the sentinel
 * "ignore", which both passes skip. ConvertFragment reruns the main pass on a snippet over a clone
 * of a caller's state, kept on the static NestedStates stack for the length of the call.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds no state of its own apart from the static NestedStates stack. Each entry point takes
/// source text as a string and returns converted text, and returns the empty string when App._g58
/// becomes set during a run.
/// </summary>
internal static class PythonConversion
{
    /// <summary>
    /// Deleted from the whole output at the end of RunFinalPass, so any text the conversion tags
    /// with this prefix appears without it in the final result.
    /// </summary>
    public const string PrivatePrefix = "norbeRix";

    /// <summary>
    /// Outcome of ConvertStatement for one input line. Emit appends the rewritten line to output.
    /// Skip drops it, but keeps anything the handlers already wrote to output. Abort makes
    /// RunMainPass return the empty string at once.
    /// </summary>
    private enum LineAction
    {
        Emit,
        Skip,
        Abort
    }

    /// <summary>
    /// Converts a snippet with the main pass in nested mode. With a state given, its clone is
    /// pushed, so the snippet sees the caller's blocks, aliases and method context while its own
    /// changes land on the copy. A null state is pushed as null, which makes RunMainPass build a
    /// fresh ConversionState; inMethodBody only matters in that case. updateIndent lets the nested
    /// run still refresh _g3372._g3397 for each line.
    /// </summary>
    public static string ConvertFragment(string source, bool inMethodBody = true, PythonConversion.ConversionState state = null, bool updateIndent = false)
    {
        try
        {
            // Even a null entry is pushed, so every Push has its Pop in the finally block and a
            // nested call never removes the entry of an outer one.
            NestedStates.Push(state == null ? null : state.Clone);
            return RunMainPass(source, true, updateIndent, inMethodBody, "");
        }
        finally
        {
            // Runs on success and on exception alike. Without it, a failing nested run would leave
            // its state on top, and later nested conversions would pick that state up through
            // NestedStates.Peek.
            NestedStates.Pop();
        }
    }
    /// <summary>
    /// Mutable context carried from line to line through one main pass: open blocks and switches,
    /// alias tables, ref/out parameter names, enum and do-while bookkeeping, and flags for the
    /// enclosing member. RunMainPass creates one for each top-level run. It is passed by ref to the
    /// directive handler, so the instance in use can change at a '#' line. ResetClassState clears
    /// the per-class part when a class closes.
    /// </summary>
    internal sealed class ConversionState
    {
        /// <summary>
        /// Not initialised, so it starts out null and readers check for null first. Its lines are
        /// written to output right after the closing while of a do loop and then cleared.
        /// </summary>
        public List<string> PendingLines;
        /// <summary>
        /// One record per open construct. Class, method, control-flow and brace handling push
        /// records, and a closing brace or the end of a do loop closes them through _g3860. Count
        /// also serves as the nesting level given to several helpers, for example Count + 1 to
        /// _g1828 after every close.
        /// </summary>
        public Stack<_g3853> Blocks = new Stack<_g3853>();
        /// <summary>
        /// Filled from using directives that _g3867 marks as type aliases; when an alias name
        /// repeats, the first entry is kept. Applied to every later line at 230, and passed to
        /// _g1800 at 1228.
        /// </summary>
        public Dictionary<string, string> TypeAliases = new Dictionary<string, string>();
        public bool IsStatic;
        /// <summary>
        /// Ref and out parameter names in scope. When either list is non-empty, ConvertMethodHeader
        /// calls _g3933._g3943 for it, and statement lines pass both lists to _g3892 and _g3893 at
        /// 1125. Both lists are cleared only when a class closes.
        /// </summary>
        public List<string> OutParameters = new List<string>();
        public List<string> RefParameters = new List<string>();
        /// <summary>
        /// Takes the enum header at 710 and every member line while InEnum is set; _g3917 runs when
        /// a closing brace ends the enum. Clone does not reassign this field, so a clone shares the
        /// object with its source.
        /// </summary>
        public _g3915 EnumConverter = new _g3915();
        /// <summary>
        /// Set only for a MethodBlock header that yields method info, and null otherwise and after
        /// a class closes. While set, return statements hand their value to it at 992 for
        /// rewriting.
        /// </summary>
        public _g4014 CurrentMethod;
        /// <summary>
        /// Number of do loops currently open. A do at depth 1 uses the flag variable
        /// loop_condition, and deeper ones append the depth, so the second nested loop uses
        /// loop_condition2. Raised at the do line and lowered at its closing while.
        /// </summary>
        public int DoWhileDepth;
        /// <summary>
        /// True from an enum header until the closing brace that ends the enum. While it is set,
        /// lines go to EnumConverter instead of the member logic, and the block-statement
        /// classifier receives the flag.
        /// </summary>
        public bool InEnum;
        /// <summary>
        /// Set by ConvertMethodHeader under the InitializeComponent() test at 1593 and cleared when
        /// a class closes. Passed to the add- and remove-handler checks at 1120.
        /// </summary>
        public bool HasInitializeComponent;
        /// <summary>
        /// False at class and namespace level and true inside member bodies. Method headers set it,
        /// as does every statement form that only appears in bodies (if, for, switch, try, do and
        /// others). Property headers and class ends clear it. It decides whether a line is
        /// classified as a member declaration or converted as a statement.
        /// </summary>
        public bool InMethodBody;
        /// <summary>
        /// Set when a static constructor becomes _static_initializer. ResetClassState then writes a
        /// call to it after the class body and clears the flag.
        /// </summary>
        public bool HasStaticInitializer;
        /// <summary>
        /// Generic parameter names of the enclosing types. Class, struct and interface headers add
        /// them through _g2662._g2668, and _g2662._g2667 reads them before member headers are
        /// converted.
        /// </summary>
        public HashSet<string> TypeParameters = new HashSet<string>();
        /// <summary>
        /// Receives import-related calls while lines are converted (745, 1240, and _g840 for
        /// enums), and is handed the output at the end of a top-level run (1259). Clone shares this
        /// object with its source.
        /// </summary>
        public _g822 Imports = new _g822();
        public string PendingText = "";
        /// <summary>
        /// Both local-name dictionaries are cleared when a class closes, and Clone gives a copy its
        /// own instances.
        /// </summary>
        public Dictionary<string, int> LocalCounts = new Dictionary<string, int>();
        public Dictionary<string, int> LocalIndexes = new Dictionary<string, int>();
        /// <summary>
        /// Runs parallel to the SwitchBlock records on Blocks. Each switch line pushes a _g2647
        /// built from it, case and default handling read this stack, and a closing brace whose top
        /// block is a SwitchBlock pops it.
        /// </summary>
        public Stack<_g2647> Switches = new Stack<_g2647>();
        /// <summary>
        /// Filled from alias directives that are not type aliases. Those directive lines are
        /// dropped, and the alias is substituted into every later line at 231.
        /// </summary>
        public Dictionary<string, string> NamespaceAliases = new Dictionary<string, string>();
        /// <summary>
        /// Copy used by ConvertFragment. MemberwiseClone copies every field reference, then each
        /// listed collection is reassigned from _g1534._g400; Blocks and Switches pass a
        /// per-element selector as well. EnumConverter, CurrentMethod and Imports are not
        /// reassigned, so a copy and its source refer to the same objects for those three.
        /// </summary>
        public ConversionState Clone
        {
            get
            {
                // Value fields such as IsStatic, DoWhileDepth and InEnum, and the immutable string
                // PendingText, are fully copied by this call and need no further handling.
                PythonConversion.ConversionState copy = (PythonConversion.ConversionState)MemberwiseClone();
                copy.PendingLines = _g1534._g400<string>(PendingLines, null);
                copy.Blocks = _g1534._g400<_g3853>(Blocks, c => c._g400);
                copy.TypeAliases = _g1534._g400(TypeAliases);
                copy.OutParameters = _g1534._g400<string>(OutParameters, null);
                copy.RefParameters = _g1534._g400<string>(RefParameters, null);
                copy.TypeParameters = _g1534._g400<string>(TypeParameters, null);
                copy.LocalCounts = _g1534._g400(LocalCounts);
                copy.LocalIndexes = _g1534._g400(LocalIndexes);
                copy.Switches = _g1534._g400<_g2647>(Switches, s => s._g400);
                copy.NamespaceAliases = _g1534._g400(NamespaceAliases);
                return copy;
            }
        }
    }
    /// <summary>
    /// Static, so every conversion in the process shares it. ConvertFragment pushes and pops around
    /// each nested run, and RunMainPass only peeks, using the top entry when it is not null.
    /// </summary>
    private static readonly Stack<PythonConversion.ConversionState> NestedStates = new Stack<PythonConversion.ConversionState>();
    /// <summary>
    /// Main conversion loop. For each line it does indentation bookkeeping and sends lines that are
    /// not 'pass' and not comments to the local ConvertStatement. It then appends the resulting
    /// line, its trailing comment and any do-while follow-up text to output. isNested takes the
    /// state from NestedStates and turns off the per-file setup, the progress calls and the closing
    /// import output. fileName only reaches that setup and profiling.
    /// </summary>
    public static string RunMainPass(string source, bool isNested, bool updateIndent, bool inMethodBody, string fileName)
    {
        // Start time for the elapsed-tick figure reported to _g1852 at 1262 when profiling is on.
        int startTicks = Environment.TickCount;
        StringBuilder output = new StringBuilder();
        PythonConversion.ConversionState state;
        // A nested run works on the clone ConvertFragment pushed. A top-level run, or a nested one
        // given a null state, starts from an empty state.
        if (isNested && NestedStates.Count > 0 && NestedStates.Peek() != null)
            state = NestedStates.Peek();
        else
        {
            state = new PythonConversion.ConversionState();
            state.InMethodBody = inMethodBody;
        }
        // Both stacks live for the whole run and are handed to the directive handler on every '#'
        // line, so context it stores at one directive is still there at a later one.
        Stack<PythonConversion.ConversionState> savedStates = new Stack<PythonConversion.ConversionState>();
        Stack<_g4000> savedTypes = new Stack<_g4000>();
        // The list is edited in place as conversion goes. Handlers insert lines after the cursor
        // or overwrite later lines with "ignore", and the loop condition re-reads Count on each
        // iteration so inserted lines are visited.
        List<string> lines = new List<string>(_g3372._g3398(source));
        // The file-level calls, including _g1239 with the file name and _g590._g595 over the
        // lines, run only at top level, so a nested fragment leaves the setup of the file it
        // belongs to alone.
        if (!isNested)
        {
            _g4000._g3835._g1237();
            _g4000._g3835._g1239(fileName);
            _g1527._g1528();
            _g1527._g110();
            _g1527._g1532();
            _g590._g595(lines);
            // With both flags tested here set, a parameterless __init__ wrapper is put at the very
            // top. insertAt goes from -1 to 0, so the header lands at index 0 and the brace at 1.
            // _g3813._g3815 then inserts its lines while advancing insertAt, and the closing brace
            // follows them. InMethodBody is cleared so the inserted header is classified as a
            // member declaration.
            if (App.Copyright_LorriVik_g6 && _g3813._g3818)
            {
                state.InMethodBody = false;
                int insertAt = -1;
                ++insertAt;
                lines.Insert(insertAt, Copyright_LorriVik_g3721._g3733 + "public void __init__()");
                ++insertAt;
                lines.Insert(insertAt, Copyright_LorriVik_g3721._g3733 + "{");
                _g3813._g3815(lines, ref insertAt, Copyright_LorriVik_g3721._g3733 + Copyright_LorriVik_g3721._g3733);
                ++insertAt;
                lines.Insert(insertAt, Copyright_LorriVik_g3721._g3733 + "}");
            }
        }
        // Read once per run. When it is set, every line and the total time are reported to _g1852.
        bool profiling = _g1852._g1868;
        // lineIndex starts at -1 and is advanced at the top of the try. This way continue, Skip
        // and a caught exception all move on to the next line instead of retrying the same one.
        for (int lineIndex = -1; lineIndex < lines.Count - 1;)
        {
            // Checked before every line; once App._g58 is set, the run returns the empty string
            // without finishing.
            if (App._g58)
                return "";
            if (!isNested)
                _g2792._g2807();
            // Per-line results. ConvertStatement, being a local function, writes them through its
            // closure, and the emit code after it reads them: the trailing comment, an attribute
            // comment for local functions, the assignment flag, do-while closing data and a type
            // hint to splice in.
            string comment = "";
            string attributeComment = "";
            bool isAssignment = false;
            bool staticConstructor = false;
            bool isLocalFunction = false;
            bool closesDoWhile = false;
            bool endsDoWhile = false;
            string conditionStatement = "";
            string typeHint = "";
            try
            {
                ++lineIndex;
                int statementIndex = lineIndex;
                // A trailing carriage return is removed, so lines split from CRLF text compare and
                // trim the same as lines split from LF text.
                string line = lines[lineIndex].TrimEnd('\r');
                // "ignore" is the sentinel handlers write over lines they have consumed, for
                // example the braces of a using(null) block or a do loop's 'while (true);'.
                // RunFinalPass skips the same sentinel.
                if (line == "ignore")
                    continue;
                if (!isNested)
                    App._g3(line);
                if (profiling)
                    _g1852._g1870(line, "MainPass", fileName, isNested);
                // _g3372._g3397 is refreshed from every line at top level, and in nested runs only
                // when the caller asked for it through updateIndent.
                if (!isNested || updateIndent)
                    _g3372._g3397 = _g3372._g3394(line);
                // At top level, each non-blank line that does not start with '#' and is not
                // excluded by _g2792._g2802 has its leading whitespace replaced by the prefix
                // _g2662 computes from the line and the current state.
                if (!isNested && line.Trim().Length > 0 && !_g3372._g3402(line, 0, '#', true)
                    && !_g2792._g2802(line))
                    line = _g2662.Copyright_LorriVik_g2671(line, state) + line.TrimStart();
                // Lines that read exactly 'pass' after trimming, or that start with the comment
                // marker also used at 165, bypass conversion and are emitted as they stand.
                if (!(line.TrimStart() == "pass") && !_g3372._g3402(line, 0, Copyright_LorriVik_g321._g323, true, true, true))
                {
                    LineAction action = ConvertStatement();
                    if (action == LineAction.Abort)
                        return "";
                    if (action == LineAction.Skip)
                        continue;
                }

                // Splices the type hint in front of the first '='. With a hint of ': int', the
                // line 'count = 0' becomes 'count: int = 0'. Without any '=' the hint is appended,
                // so 'count' becomes 'count: int'.
                if (typeHint.Length > 0)
                {
                    int equalsIndex = line.IndexOf('=');
                    if (equalsIndex > -1)
                        line = line.Substring(0, equalsIndex).TrimEnd() + typeHint + " = " + line.Substring(equalsIndex + 1).TrimStart();
                    else
                        line += typeHint;
                }
                if (!isNested)
                    _g2792._g2808(output);
                // For a local function whose attribute left a comment, that comment goes on its
                // own line first, behind the indent of App._g0, commented out by _g332.
                if (isLocalFunction && attributeComment.Length > 0)
                    output.Append("\r\n" + Copyright_LorriVik_g321._g332(_g3372._g3394(App._g0) + attributeComment));
                // Lines are joined with CRLF, with no separator before the first one, and trailing
                // semicolons are removed. An emitted empty line still adds a line break.
                if (output.Length == 0)
                    output.Append(line.TrimEnd(';'));
                else
                    output.Append("\r\n" + line.TrimEnd(';'));
                if (comment.Length > 0)
                    output.Append(" " + Copyright_LorriVik_g321._g323 + comment);
                // After the closing while of a do loop, the condition statement that _g2662._g2692
                // produced is converted on its own with a fresh state and written at this line's
                // indent. Any PendingLines are then flushed and cleared.
                if (endsDoWhile)
                {
                    if (conditionStatement.Length > 0)
                    {
                        string convertedStatement = _g3372._g3394(line) + ConvertFragment(conditionStatement, true, null, false).TrimStart();
                        output.Append("\r\n" + convertedStatement);
                    }

                    if (state.PendingLines != null && state.PendingLines.Count > 0)
                    {
                        foreach (string pendingLine in state.PendingLines)
                            output.Append("\r\n" + pendingLine);
                        state.PendingLines.Clear();
                    }
                }
                // closesDoWhile is set only when the while line matched an open DoWhileBlock, and
                // _g632._g634 may clear it again at 1171. The block is then closed with the same
                // two calls a closing brace makes, except that the fourth argument of the close
                // call is false here instead of true.
                if (closesDoWhile && state.Blocks.Count > 0)
                {
                    bool closedMethod;
                    bool closedProperty;
                    bool closedClass;
                    bool closedEnum;
                    bool closedAccessor;
                    bool closedNamespace;
                    _g3860.Copyright_LorriVik_g3866(state, lines, lineIndex, false, out closedMethod, out closedProperty, out closedClass, out closedEnum, out closedAccessor, out closedNamespace);
                    _g4103._g3835._g1828(state.Blocks.Count + 1);
                }

                // Converts the current line in place and decides its fate. As a local function it
                // assigns the loop's own line, state, comment, typeHint and flags. Directives and
                // attributes are handled first. HandleBlockStatement then takes braces and
                // keyword-only statements. Any other line is classified as a member declaration
                // outside bodies, or converted as a statement inside them. A fixed series of
                // rewrite calls finishes the job.
                LineAction ConvertStatement()
                {
                    bool expandedBlock;
                    bool isBlockStatement;
                    bool skipLine;
                    bool endsWithSemicolon;
                    bool isMethod;
                    bool isProperty;
                    bool isField;
                    _g1725 kind;
                    // A line beginning with '#' is a directive. It is turned into a comment and,
                    // for region lines, may be dropped depending on the option.
                    if (_g3372._g3402(line, 0, '#', true))
                    {
                        bool removeLine;
                        ConvertPreprocessorLine(ref line, ref state, lines, lineIndex, savedStates, savedTypes, out removeLine);
                        if (removeLine)
                            return LineAction.Skip;
                        return LineAction.Emit;
                    }
                    // Blank lines skip every step below and reach the final Emit unchanged.
                    if (line.Trim().Length != 0)
                    {
                        // A line that _g1282 turns into something starting with 'fixed(' is pushed
                        // as a FixedBlock, so a later closing brace has a block to close. The line
                        // itself is emitted without further conversion, as are extern alias lines.
                        if (Copyright_LorriVik_g1281._g1287(Copyright_LorriVik_g1281._g1282(line), "fixed("))
                        {
                            state.InMethodBody = true;
                            state.Blocks.Push(new _g3853(_g3852.FixedBlock, _g3372._g3394(line)));
                            _g2792._g2815(_g583.NoEquivalentToFixedBlocks);
                        }
                        else if (_g3372._g3402(line, 0, "extern alias", true, true, true))
                            _g2792._g2815(_g583.NoEquivalentToExternAlias);
                        else
                        {
                            // From here on the line is an ordinary statement. The trailing comment
                            // is split off into comment before any rewriting, so the later steps
                            // only see code.
                            _g1527.Copyright_LorriVik_g111();
                            Copyright_LorriVik_g321._g330(ref line, out comment);
                            // When Options._g2699._g2708 is set, a trailing comment that starts
                            // with the type-hint marker is not kept as a comment. The text after
                            // the marker becomes typeHint and is spliced into the line at 148.
                            if (comment.Length > 0 && Options._g2699._g2708 && Copyright_LorriVik_g1281._g1287(comment, "Dorbevo type hint: "))
                            {
                                typeHint = comment.Substring("Dorbevo type hint: ".Length);
                                comment = "";
                            }
                            // Aliases collected from earlier using directives are substituted
                            // before any other rewriting, so every later step sees the substituted
                            // names.
                            _g4103._g3835._g1799(ref line, state.TypeAliases);
                            _g4103._g3835._g1799(ref line, state.NamespaceAliases);
                            // The three calls below are skipped only for using directives without
                            // '('. A using statement such as 'using (var s = Open())' contains '('
                            // and still goes through them.
                            if (!_g3372._g3402(line, 0, "using ", true, true, true) || line.IndexOf('(') != -1)
                            {
                                _g415._g425(ref line, lines, lineIndex);
                                _g415._g424(ref line);
                                _g849._g857(ref line, false);
                            }
                            _g1688.Copyright_LorriVik_g1716(ref line, lines, lineIndex, ref comment);
                            if (!state.InMethodBody)
                                _g1804._g1827(ref line, out expandedBlock);
                            _g3867._g3877(ref line);
                            // Attribute lines: at top level App receives the line, then the
                            // attribute is converted and may leave attributeComment; if nothing
                            // remains of the line, it is emitted empty. Non-attribute lines reach
                            // App at the else branch, again only at top level.
                            if (_g3372._g3402(line, 0, '[', true))
                            {
                                if (!isNested)
                                    App.Copyright_LorriVik_g1(line);
                                _g3867.Copyright_LorriVik_g3886(ref line, out attributeComment);
                                if (attributeComment.Length > 0)
                                {
                                    _g2792._g2815(_g583.Copyright_LorriVik_g501);
                                    _g2792._g2808(output);
                                    _g2792._g2807();
                                }
                                if (line.Trim().Length == 0)
                                    return LineAction.Emit;
                            }
                            else if (!isNested)
                                App.Copyright_LorriVik_g1(line);
                            _g1688._g1715(ref line);
                            // Braces, else, try, finally, do, break, continue, checked and unsafe
                            // are handled here. When the handler claims the line as a block
                            // statement, the member and statement logic below is bypassed.
                            HandleBlockStatement(ref line, state, out isBlockStatement, out skipLine, isNested, output, lines, lineIndex, ref comment);
                            if (skipLine)
                                return LineAction.Skip;
                            if (!isBlockStatement)
                            {
                                endsWithSemicolon = Copyright_LorriVik_g1281.Copyright_LorriVik_g1286(line, ';');
                                // A lone ';' is an empty statement. Inside a body it becomes
                                // 'pass' at the same indent, and elsewhere an empty line. The
                                // empty-loop case at 949 relies on this to give 'while (x);' a
                                // body.
                                if (endsWithSemicolon && line.Trim() == ";")
                                {
                                    if (state.InMethodBody)
                                        line = _g3372._g3394(line) + "pass";
                                    else
                                        line = "";
                                }
                                else
                                {
                                    isMethod = false;
                                    isProperty = false;
                                    isField = false;
                                    // Enum member lines go to EnumConverter, which receives output
                                    // and may ask for the line to be dropped.
                                    if (state.InEnum)
                                    {
                                        bool enumLineDone;
                                        state.EnumConverter._g3919(ref line, output, lines, lineIndex, ref comment, out enumLineDone);
                                        if (enumLineDone)
                                            return LineAction.Skip;
                                    }
                                    else if (_g4000._g3835._g2965 == _g549.InterfaceType && !state.InMethodBody)
                                    {
                                        line = line.TrimEnd();
                                        bool isTupleMember;
                                        _g1725 memberKind = _g1727._g1738(line, _g635._g640(line, lines, lineIndex), "", out isTupleMember);
                                        if (memberKind == _g1725.FieldDeclaration)
                                        {
                                            // Tuple fields are recorded as TupleField and emitted
                                            // without conversion.
                                            if (isTupleMember)
                                            {
                                                _g2792._g2815(_g583.TupleField);
                                                return LineAction.Emit;
                                            }
                                            else
                                            {
                                                _g1688.Copyright_LorriVik_g1706(ref line);
                                                bool fieldDone;
                                                _g3867._g3882(ref line, false, lines, ref statementIndex, state, out fieldDone, out typeHint);
                                                isField = true;
                                            }
                                        }
                                        else if (memberKind == _g1725.MethodHeader)
                                        {
                                            // Implicit operator declarations are commented out and
                                            // recorded rather than converted.
                                            if (line.Contains("implicit operator"))
                                            {
                                                line = Copyright_LorriVik_g321._g332(line);
                                                _g2792._g2815(_g583.OperatorOverloadNotConverted);
                                                return LineAction.Emit;
                                            }
                                            if (_g1727._g1759(line).Length == 0)
                                                line = _g3372._g3394(line) + _g650._g688 + " " + line.TrimStart();
                                            bool headerStaticConstructor;
                                            bool skipHeader;
                                            bool emitHeader;
                                            ConvertMethodHeader(ref line, state, output, lines, lineIndex, out headerStaticConstructor, out skipHeader, out emitHeader);
                                            if (skipHeader)
                                                return LineAction.Skip;
                                            if (emitHeader)
                                                return LineAction.Emit;
                                            else
                                            {
                                                line = _g3372._g3420(line, _g650._g688 + " ", "", false, true);
                                                isMethod = true;
                                            }
                                        }
                                        else
                                        {
                                            if (_g1727._g1789(line))
                                            {
                                                line = Copyright_LorriVik_g321._g332(line);
                                                return LineAction.Emit;
                                            }
                                            if (_g1727.Copyright_LorriVik_g1746(line))
                                            {
                                                line = Copyright_LorriVik_g321._g332(line); // comment out event fields
                                                _g2792._g2815(_g583.EventCannotBeConvertedToPython);
                                                return LineAction.Emit;
                                            }
                                            if (!_g1727._g1739(memberKind))
                                            {
                                                // Members returning tuples, and those matched by
                                                // _g1727._g1753, are commented out as a whole.
                                                if (_g1727._g1752(line))
                                                {
                                                    _g2792._g2815(_g583.TupleReturningMethod);
                                                    line = Copyright_LorriVik_g321._g332(line);
                                                    return LineAction.Emit;
                                                }
                                                else if (_g1727._g1753(line))
                                                {
                                                    _g2792._g2815(_g583._g1753);
                                                    line = Copyright_LorriVik_g321._g332(line);
                                                    return LineAction.Emit;
                                                }
                                                // The member is registered with _g4000 before _g3874
                                                // converts the header, and _g1238 runs afterwards.
                                                // The partial and abstract cases below use the same
                                                // order.
                                                _g4000._g3835.Copyright_LorriVik_g1251(line);
                                                _g2662._g2667(state.TypeParameters);
                                                string memberName = _g1727._g1780(line);
                                                bool commentedOut;
                                                _g1688._g1697(ref line, out commentedOut);
                                                if (commentedOut)
                                                    return LineAction.Emit;
                                                _g3852 memberBlock;
                                                bool memberIsConstructor;
                                                _g574 memberInfo;
                                                _g3867._g3874(ref line, memberName, _g4000._g3835._g2972(), true, false, false, false, out memberBlock, output, lines, lineIndex, false, out staticConstructor, out memberIsConstructor, out memberInfo, false, state);
                                                _g4000._g3835._g1238();
                                                // A header that _g3874 classifies as a property
                                                // block is dropped here.
                                                if (memberBlock == _g3852.PropertyBlock)
                                                    return LineAction.Skip;
                                                string renamedMember;
                                                // When _g4103 supplies a new name, only the text
                                                // 'name(' is replaced, so just the call-shaped
                                                // occurrence of the name is renamed.
                                                if (_g4103._g3835._g3050(out renamedMember))
                                                    line = _g3372._g3420(line, memberName + "(", renamedMember + "(", false, true);
                                                // Adds self as the first parameter. 'Area()' becomes
                                                // 'Area(self)' and 'Scale(double f)' becomes
                                                // 'Scale(self, double f)', depending on the
                                                // character _g3372 reports right after '('.
                                                int memberParen = line.IndexOf('(');
                                                if (memberParen > -1)
                                                {
                                                    if (_g3372.Copyright_LorriVik_g3441(line, memberParen + 1) == ')')
                                                        line = line.Insert(memberParen + 1, "self");
                                                    else
                                                        line = line.Insert(memberParen + 1, "self, ");
                                                }
                                                if (memberKind == _g1725.AutomaticProperty)
                                                    isProperty = true;
                                                else
                                                    isMethod = true;
                                            }
                                        }
                                    }
                                    // kind records what the member branch above produced, so the
                                    // shared rewrite steps below know which of them apply. Any
                                    // line not yet classified is classified in the else branch.
                                    if (isField)
                                        kind = _g1725.FieldDeclaration;
                                    else if (isMethod)
                                        kind = _g1725.MethodHeader;
                                    else if (isProperty)
                                        kind = _g1725.AutomaticProperty;
                                    else
                                    {
                                        // General path. Lambda parameters are converted first.
                                        // Inside bodies, or for blank lines, the line is a
                                        // statement and _g3867._g3899 rewrites it, possibly
                                        // advancing statementIndex. At member level the line is
                                        // classified by _g1727._g1738 instead.
                                        line = line.TrimEnd();
                                        _g1688._g1699(ref line);
                                        PythonConversion.ConvertLambdaParameters(ref line, state);
                                        if (state.InMethodBody || line.Trim().Length == 0)
                                        {
                                            kind = _g1725.Other;
                                            _g3867._g3899(ref line, lines, ref statementIndex, output, state, isNested);
                                        }
                                        else
                                        {
                                            // The semicolon removed earlier is added back for this
                                            // test, so _g635._g640 can tell a bodiless declaration
                                            // ending in ';' from a header followed by a block.
                                            bool hasBody = _g635._g640(line + (endsWithSemicolon ? ";" : ""), lines, lineIndex);
                                            bool isTupleField;
                                            kind = _g1727._g1738(line, hasBody, _g4000._g3835._g2972(), out isTupleField);
                                            // For an automatic property, _g632._g633 can change
                                            // the line and reclassify it through the ref kind
                                            // before the switch runs.
                                            if (kind == _g1725.AutomaticProperty)
                                                _g632._g633(ref line, ref kind, _g4000._g3835.Copyright_LorriVik_g1236);
                                            switch (kind)
                                            {
                                                default:
                                                    break;
                                                // Partial definitions lose the 'partial ' modifier.
                                                // Unlike the abstract case, self is only added when
                                                // the header has no 'static', and that check is made
                                                // before _g3874 rewrites the line.
                                                case _g1725.PartialMethodDefinition:
                                                {
                                                    _g2792._g2815(_g583.PartialMethods);
                                                    line = _g3372._g3420(line, "partial ", "", false, true);
                                                    if (_g1727._g1752(line))
                                                    {
                                                        _g2792._g2815(_g583.TupleReturningMethod);
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    else if (_g1727._g1753(line))
                                                    {
                                                        _g2792._g2815(_g583._g1753);
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    else if (_g1727._g1789(line))
                                                    {
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    _g4000._g3835.Copyright_LorriVik_g1251(line);
                                                    _g2662._g2667(state.TypeParameters);
                                                    string methodName = _g1727._g1780(line);
                                                    bool isStaticMethod = _g3372.Copyright_LorriVik_g3426(line, "static", 0, true) > -1;
                                                    _g3852 blockKind;
                                                    bool isConstructor;
                                                    _g574 methodInfo;
                                                    _g3867._g3874(ref line, methodName, _g4000._g3835._g2972(), false, true, false, false, out blockKind, output, lines, lineIndex, false, out staticConstructor, out isConstructor, out methodInfo, false, state);
                                                    _g4000._g3835._g1238();
                                                    string renamedMethod;
                                                    if (_g4103._g3835._g3050(out renamedMethod))
                                                        line = _g3372._g3420(line, methodName + "(", renamedMethod + "(", false, true);
                                                    if (!isStaticMethod)
                                                    {
                                                        int openParen = line.IndexOf('(');
                                                        if (openParen > -1)
                                                        {
                                                            if (_g3372.Copyright_LorriVik_g3441(line, openParen + 1) == ')')
                                                                line = line.Insert(openParen + 1, "self");
                                                            else
                                                                line = line.Insert(openParen + 1, "self, ");
                                                        }
                                                    }
                                                    break;
                                                }
                                                // Abstract headers follow the same exclusions as the
                                                // interface branch, lose 'abstract ' and always get
                                                // self. A result classified as a property block is
                                                // dropped.
                                                case _g1725.AbstractMethodHeader:
                                                {
                                                    if (line.Contains("implicit operator"))
                                                    {
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        _g2792._g2815(_g583.OperatorOverloadNotConverted);
                                                        return LineAction.Emit;
                                                    }
                                                    if (_g1727._g1752(line))
                                                    {
                                                        _g2792._g2815(_g583.TupleReturningMethod);
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    if (_g1727._g1753(line))
                                                    {
                                                        _g2792._g2815(_g583._g1753);
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    if (_g1727._g1789(line))
                                                    {
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    _g4000._g3835.Copyright_LorriVik_g1251(line);
                                                    _g2662._g2667(state.TypeParameters);
                                                    string methodName = _g1727._g1780(line);
                                                    _g3852 blockKind;
                                                    bool isConstructor;
                                                    _g574 methodInfo;
                                                    _g3867._g3874(ref line, methodName, _g4000._g3835._g2972(), false, true, false, false, out blockKind, output, lines, lineIndex, false, out staticConstructor, out isConstructor, out methodInfo, false, state);
                                                    _g4000._g3835._g1238();
                                                    if (blockKind == _g3852.PropertyBlock)
                                                        return LineAction.Skip;
                                                    string renamedMethod;
                                                    if (_g4103._g3835._g3050(out renamedMethod))
                                                        line = _g3372._g3420(line, methodName + "(", renamedMethod + "(", false, true);
                                                    line = _g3372._g3420(line, "abstract ", "", false, true);
                                                    int openParen = line.IndexOf('(');
                                                    if (openParen > -1)
                                                    {
                                                        if (_g3372.Copyright_LorriVik_g3441(line, openParen + 1) == ')')
                                                            line = line.Insert(openParen + 1, "self");
                                                        else
                                                            line = line.Insert(openParen + 1, "self, ");
                                                    }
                                                    break;
                                                }
                                                // Automatic properties are handled by _g3874 with
                                                // its property flag (the sixth argument) set. The
                                                // pending _g2792 text is then written to output and
                                                // the source line is dropped.
                                                case _g1725.AutomaticProperty:
                                                {
                                                    if (_g1727._g1789(line))
                                                    {
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    string propertyName = _g1727._g1780(line);
                                                    _g3852 blockKind;
                                                    bool isConstructor;
                                                    _g574 methodInfo;
                                                    _g3867._g3874(ref line, propertyName, _g4000._g3835._g2972(), false, false, true, false, out blockKind, output, lines, lineIndex, false, out staticConstructor, out isConstructor, out methodInfo, false, state);
                                                    _g2792._g2808(output);
                                                    return LineAction.Skip;
                                                }
                                                // Unmanaged API declarations are commented out and
                                                // recorded as UnmanagedDLLAccess.
                                                case _g1725.APIDeclaration:
                                                    line = Copyright_LorriVik_g321._g332(line);
                                                    _g2792._g2815(_g583.UnmanagedDLLAccess);
                                                    return LineAction.Emit;
                                                // A delegate becomes a generated class. For
                                                // parameter text '(x, y)' and argument text '(x,
                                                // y)', the output is a class with __init__(self,
                                                // method, instance) storing both values and
                                                // invoke(self, x, y). invoke calls self._method(x,
                                                // y) when no instance is stored, and
                                                // self._method(self._instance, x, y) otherwise. An
                                                // empty parameter list yields invoke(self).
                                                case _g1725.DelegateDeclaration:
                                                {
                                                    if (_g1727._g1789(line))
                                                    {
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    string delegateName = _g1727._g1768(line);
                                                    string delegateTypeArguments = _g1727._g1769(line);
                                                    _g3819 delegateInfo = _g4103._g3835._g4134(delegateName, _g2607.Copyright_LorriVik_g2616(delegateTypeArguments));
                                                    // When _g4103 has no information for the delegate
                                                    // name and type arguments, the declaration is
                                                    // emitted as it stands.
                                                    if (delegateInfo == null)
                                                        return LineAction.Emit;
                                                    string indent = _g3372._g3394(line);
                                                    string tab = Copyright_LorriVik_g3721._g3733;
                                                    output.Append("\r\n" + indent + "class " + delegateName + ":");
                                                    output.Append("\r\n" + indent + tab + "def __init__(self, method, instance):");
                                                    output.Append("\r\n" + indent + tab + tab + "self._method = method");
                                                    output.Append("\r\n" + indent + tab + tab + "self._instance = instance");
                                                    // Blank line between the generated __init__ and
                                                    // invoke.
                                                    output.Append("\r\n");
                                                    string arguments = delegateInfo._g3822.TrimStart('(').TrimEnd(')');
                                                    string parameters = delegateInfo.Copyright_LorriVik_g3821.TrimStart('(').TrimEnd(')');
                                                    if (parameters.Length > 0)
                                                    {
                                                        output.Append("\r\n" + indent + tab + "def invoke(self, " + parameters + "):");
                                                        output.Append("\r\n" + indent + tab + tab + "if self._instance is None:");
                                                        output.Append("\r\n" + indent + tab + tab + tab + "self._method(" + arguments + ")");
                                                        output.Append("\r\n" + indent + tab + tab + "else:");
                                                        output.Append("\r\n" + indent + tab + tab + tab + "self._method(self._instance, " + arguments + ")");
                                                    }
                                                    else
                                                    {
                                                        output.Append("\r\n" + indent + tab + "def invoke(self):");
                                                        output.Append("\r\n" + indent + tab + tab + "if self._instance is None:");
                                                        output.Append("\r\n" + indent + tab + tab + tab + "self._method()");
                                                        output.Append("\r\n" + indent + tab + tab + "else:");
                                                        output.Append("\r\n" + indent + tab + tab + tab + "self._method(self._instance)");
                                                    }
                                                    return LineAction.Skip;
                                                }
                                                // Headers that cannot be converted are passed with
                                                // their body to _g635._g637, or commented out when a
                                                // _g1753 match has no body. All others go to
                                                // ConvertMethodHeader, which may drop the line,
                                                // finish it, or leave it to the shared steps below.
                                                case _g1725.MethodHeader:
                                                {
                                                    if (line.Contains("implicit operator"))
                                                    {
                                                        _g635._g637(ref line, lines, lineIndex);
                                                        _g2792._g2815(_g583.OperatorOverloadNotConverted);
                                                        return LineAction.Emit;
                                                    }
                                                    if (_g1727._g1752(line))
                                                    {
                                                        _g635._g637(ref line, lines, lineIndex);
                                                        _g2792._g2815(_g583.TupleReturningMethod);
                                                        return LineAction.Emit;
                                                    }
                                                    if (_g1727._g1753(line))
                                                    {
                                                        if (hasBody)
                                                            _g635._g637(ref line, lines, lineIndex);
                                                        else
                                                            line = Copyright_LorriVik_g321._g332(line);
                                                        _g2792._g2815(_g583._g1753);
                                                        return LineAction.Emit;
                                                    }
                                                    bool skipHeader;
                                                    bool emitHeader;
                                                    ConvertMethodHeader(ref line, state, output, lines, lineIndex, out staticConstructor, out skipHeader, out emitHeader);
                                                    if (skipHeader)
                                                        return LineAction.Skip;
                                                    if (emitHeader)
                                                        return LineAction.Emit;
                                                    break;
                                                }
                                                // Collects the class name, type parameters and
                                                // constraints, base type, interfaces and the
                                                // abstract and static traits, and pushes a
                                                // ClassBlock. All of it is registered with _g4000
                                                // and _g849, field initialisers are arranged, and
                                                // the class may be renamed. _g1527._g110 runs first,
                                                // even for a header that _g635._g637 then handles.
                                                case _g1725.ClassHeader:
                                                {
                                                    _g1527._g110();
                                                    if (_g1727._g1789(line))
                                                    {
                                                        _g635._g637(ref line, lines, lineIndex);
                                                        return LineAction.Emit;
                                                    }
                                                    string className = _g1727._g1764(line);
                                                    _g1727._g1728(line, className);
                                                    List<string> typeParameters;
                                                    Dictionary<string, List<string>> constraints;
                                                    _g2607._g2633(line, out typeParameters, out constraints);
                                                    _g2662._g2668(state.TypeParameters, typeParameters);
                                                    // The header is searched for _g650._g694, the same
                                                    // text ConvertMethodHeader uses to set IsStatic.
                                                    bool isStaticClass = _g3372.Copyright_LorriVik_g3426(line, _g650._g694, 0, true) > -1;
                                                    string baseType;
                                                    int baseCount;
                                                    bool isAbstract;
                                                    bool registerMembers;
                                                    List<string> interfaces;
                                                    _g3867._g3888(ref line, state, typeParameters, out baseType, out baseCount, out isAbstract, out registerMembers, out interfaces);
                                                    state.Blocks.Push(new _g3853(_g3852.ClassBlock, _g3372._g3394(line)));
                                                    int typeParameterCount;
                                                    if (typeParameters != null)
                                                        typeParameterCount = typeParameters.Count;
                                                    else
                                                        typeParameterCount = 0;
                                                    string baseName;
                                                    string baseTypeArguments;
                                                    // Splits baseType into a name and its type
                                                    // arguments. A class without a base leaves baseName
                                                    // empty, so only the class itself is registered with
                                                    // _g849 at 633.
                                                    Copyright_LorriVik_g3091._g3129(baseType, out baseName, out baseTypeArguments);
                                                    _g4000._g3835._g4008(className, typeParameters, constraints, _g549.ClassType, typeParameterCount, false, isStaticClass, registerMembers, interfaces);
                                                    _g4000._g3835._g1242(baseName, baseTypeArguments);
                                                    _g4000._g3835._g1253(baseName, _g2607.Copyright_LorriVik_g2616(baseTypeArguments));
                                                    _g4000._g3835._g1250(interfaces);
                                                    _g849.Copyright_LorriVik_g861(className, _g2607._g2608(typeParameters));
                                                    if (baseName.Length > 0)
                                                        _g849.Copyright_LorriVik_g861(baseName, baseTypeArguments);
                                                    if (interfaces != null)
                                                        _g849._g863(interfaces);
                                                    // Runs while lineIndex still points at the header,
                                                    // because InsertFieldInitializers looks for the
                                                    // opening brace from lineIndex + 1 onward.
                                                    InsertFieldInitializers(line, lines, lineIndex);
                                                    _g2662._g2689(lines, lineIndex, false);
                                                    string pythonName;
                                                    if (Copyright_LorriVik_g431._g472(className, out pythonName))
                                                        line = _g3372._g3420(line, className, pythonName, false, true);
                                                    break;
                                                }
                                                // Same as a class but with a StructBlock. The
                                                // type-parameter count is read from _g4000 before
                                                // _g4008 registers the struct, and no base type is
                                                // involved.
                                                case _g1725.StructureHeader:
                                                {
                                                    _g1527._g110();
                                                    if (_g1727._g1789(line))
                                                    {
                                                        _g635._g637(ref line, lines, lineIndex);
                                                        return LineAction.Emit;
                                                    }
                                                    string structName = _g1727._g1765(line);
                                                    _g1727._g1728(line, structName);
                                                    List<string> typeParameters;
                                                    Dictionary<string, List<string>> constraints;
                                                    _g2607._g2633(line, out typeParameters, out constraints);
                                                    _g2662._g2668(state.TypeParameters, typeParameters);
                                                    bool isReadOnly;
                                                    List<string> interfaces;
                                                    _g3867._g3887(ref line, state, typeParameters, out isReadOnly, out interfaces);
                                                    state.Blocks.Push(new _g3853(_g3852.StructBlock, _g3372._g3394(line)));
                                                    int typeParameterCount = _g4000._g3835._g2963;
                                                    _g4000._g3835._g4008(structName, typeParameters, constraints, _g549.DotNetStructType, typeParameterCount, true, false, true, interfaces);
                                                    _g4000._g3835._g1250(interfaces);
                                                    InsertFieldInitializers(line, lines, lineIndex);
                                                    _g2662._g2689(lines, lineIndex, false);
                                                    string pythonName;
                                                    if (Copyright_LorriVik_g431._g472(structName, out pythonName))
                                                        line = _g3372._g3420(line, structName, pythonName, false, true);
                                                    break;
                                                }
                                                // Interfaces register with a type-parameter count of
                                                // zero and no interface list, get an InterfaceBlock
                                                // and no field initialisers. Members inside them
                                                // take the interface branch at 284.
                                                case _g1725.InterfaceHeader:
                                                {
                                                    if (_g1727._g1789(line))
                                                    {
                                                        _g635._g637(ref line, lines, lineIndex);
                                                        return LineAction.Emit;
                                                    }
                                                    List<string> typeParameters;
                                                    Dictionary<string, List<string>> constraints;
                                                    _g2607._g2633(line, out typeParameters, out constraints);
                                                    _g2662._g2668(state.TypeParameters, typeParameters);
                                                    string interfaceName = _g1727.Copyright_LorriVik_g1766(line);
                                                    List<string> baseInterfaces;
                                                    _g3867._g3889(ref line, state, typeParameters, out baseInterfaces);
                                                    _g4000._g3835._g4008(interfaceName, typeParameters, constraints, _g549.InterfaceType, 0, false, false, true, null);
                                                    state.Blocks.Push(new _g3853(_g3852.InterfaceBlock, _g3372._g3394(line)));
                                                    _g2662._g2689(lines, lineIndex, false);
                                                    string pythonName;
                                                    if (Copyright_LorriVik_g431._g472(interfaceName, out pythonName))
                                                        line = _g3372._g3420(line, interfaceName, pythonName, false, true);
                                                    break;
                                                }
                                                // Records are recorded as RecordsNotConverted. A
                                                // record with a body is passed to _g635._g637, and
                                                // one without a body is commented out.
                                                case _g1725.RecordHeader:
                                                    _g2792._g2815(_g583.RecordsNotConverted);
                                                    if (hasBody)
                                                    {
                                                        _g635._g637(ref line, lines, lineIndex);
                                                        return LineAction.Emit;
                                                    }
                                                    else
                                                    {
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                // Sets InEnum, so later lines take the EnumConverter
                                                // path until the closing brace ends the enum.
                                                // Imports._g840 is called for every enum header.
                                                case _g1725.EnumHeader:
                                                    state.InEnum = true;
                                                    state.Imports._g840();
                                                    state.EnumConverter._g3918(ref line, state);
                                                    break;
                                                case _g1725.EventDeclaration:
                                                    line = Copyright_LorriVik_g321._g332(line);
                                                    _g2792._g2815(_g583.EventCannotBeConvertedToPython);
                                                    return LineAction.Emit;
                                                case _g1725.ExplicitEventHeader:
                                                    _g2792._g2815(_g583.EventCannotBeConvertedToPython);
                                                    _g635._g637(ref line, lines, lineIndex);
                                                    return LineAction.Emit;
                                                // Fields with a fixed-size buffer and tuple fields
                                                // are left unconverted. A fixed-size buffer is a
                                                // line containing 'fixed' and ending in ']' once ';'
                                                // and spaces are trimmed, as in 'fixed byte
                                                // data[16];'. Other fields count as assignments and
                                                // go to _g3882, which may consume the line and
                                                // supply a type hint.
                                                case _g1725.FieldDeclaration:
                                                {
                                                    if (_g1727._g1789(line))
                                                    {
                                                        line = Copyright_LorriVik_g321._g332(line);
                                                        return LineAction.Emit;
                                                    }
                                                    else if (_g3372.Copyright_LorriVik_g3426(line, "fixed", 0, true) > -1 && Copyright_LorriVik_g1281.Copyright_LorriVik_g1286(line.TrimEnd(';', ' '), ']'))
                                                    {
                                                        _g2792._g2815(_g583.FixedSizeBuffers);
                                                        return LineAction.Emit;
                                                    }
                                                    else if (isTupleField) // assignment of tuple is in field
                                                    {
                                                        _g2792._g2815(_g583.TupleField);
                                                        return LineAction.Emit;
                                                    }
                                                    bool fieldConverted;
                                                    _g1688._g1717(ref line, out fieldConverted);
                                                    isAssignment = true;
                                                    bool fieldDone;
                                                    _g3867._g3882(ref line, false, lines, ref statementIndex, state, out fieldDone, out typeHint);
                                                    if (fieldDone)
                                                        return LineAction.Skip;
                                                    if (Options._g2699._g2708)
                                                        state.Imports.Copyright_LorriVik_g836();
                                                    break;
                                                }
                                                // Alias directives fill the alias tables. A type
                                                // alias is recorded and then judged like any other
                                                // directive. A namespace alias is recorded and its
                                                // line dropped. In both tables the first alias under
                                                // a name is kept. Remaining directives are dropped
                                                // for the namespace 'System' or when the _g1281
                                                // checks against 'System.' or 'Microsoft.' succeed,
                                                // and are emitted otherwise.
                                                case _g1725.UsingDirective:
                                                {
                                                    string usedNamespace;
                                                    string alias;
                                                    bool isTypeAlias;
                                                    bool usingDone;
                                                    _g3867.Copyright_LorriVik_g3876(ref line, out usedNamespace, out alias, out isTypeAlias, out usingDone);
                                                    if (usingDone)
                                                        return LineAction.Skip;
                                                    if (alias.Length > 0)
                                                    {
                                                        if (isTypeAlias)
                                                        {
                                                            if (!state.TypeAliases.ContainsKey(alias))
                                                                state.TypeAliases.Add(alias, usedNamespace);
                                                        }
                                                        else
                                                        {
                                                            if (!state.NamespaceAliases.ContainsKey(alias))
                                                                state.NamespaceAliases.Add(alias, usedNamespace);
                                                            return LineAction.Skip;
                                                        }
                                                    }
                                                    if (usedNamespace != "System" && !Copyright_LorriVik_g1281._g1287(usedNamespace, "System.") && !Copyright_LorriVik_g1281._g1287(usedNamespace, "Microsoft."))
                                                        return LineAction.Emit;
                                                    return LineAction.Skip;
                                                }
                                                // A dotted name is split into nested single-name
                                                // namespaces inside lines, and the original line is
                                                // dropped. For 'namespace A.B' with its block,
                                                // 'namespace A', '{', 'namespace B', '{' are
                                                // inserted before the original '{', and two '}'
                                                // lines before the original '}'. Both original
                                                // braces are then removed, the closing one first so
                                                // openBrace stays valid. Each inserted namespace
                                                // later reaches the branch at 809.
                                                case _g1725.NamespaceStatement:
                                                {
                                                    string namespaceName = _g1727._g1779(line);
                                                    if (namespaceName.IndexOf('.') > -1)
                                                    {
                                                        int openBrace = Copyright_LorriVik_g3091._g3144(lines, lineIndex + 1, true);
                                                        if (openBrace > -1 && _g3372._g3402(lines[openBrace], 0, '{', true))
                                                        {
                                                            int closeBrace = _g635.Copyright_LorriVik_g641(lines, openBrace);
                                                            if (closeBrace > -1)
                                                            {
                                                                List<string> parts = new List<string>();
                                                                int dotIndex = -1;
                                                                string rest = namespaceName;
                                                                // Splits on every dot. 'A.B.C' adds A and B inside
                                                                // the loop, and the remainder C is added after it.
                                                                for (; (dotIndex = rest.IndexOf('.', 0)) > -1; rest = rest.Substring(dotIndex + 1))
                                                                    parts.Add(rest.Substring(0, dotIndex));
                                                                parts.Add(rest);
                                                                foreach (string part in parts)
                                                                {
                                                                    // Every insert at or before closeBrace shifts it, so
                                                                    // closeBrace advances with each one. After the loop,
                                                                    // openBrace and closeBrace again point at the
                                                                    // original braces.
                                                                    lines.Insert(openBrace, "namespace " + part);
                                                                    ++openBrace;
                                                                    ++closeBrace;
                                                                    lines.Insert(openBrace, "{");
                                                                    ++openBrace;
                                                                    ++closeBrace;
                                                                    lines.Insert(closeBrace, "}");
                                                                    ++closeBrace;
                                                                }
                                                                lines.RemoveAt(closeBrace);
                                                                lines.RemoveAt(openBrace);
                                                            }
                                                        }
                                                        return LineAction.Skip;
                                                    }
                                                    // A simple namespace becomes a class of the same
                                                    // name at the line's indent, with an explanatory
                                                    // comment. It is pushed as a NamespaceBlock, so its
                                                    // closing brace ends namespace tracking at 1690.
                                                    state.Blocks.Push(new _g3853(_g3852.NamespaceBlock, _g3372._g3394(line)));
                                                    _g4000._g3835._g2969(namespaceName);
                                                    line = _g3372._g3394(line) + "class " + namespaceName + ":";
                                                    _g2662._g2689(lines, lineIndex, false);
                                                    comment = "this class replaces the original namespace '" + namespaceName + "'";
                                                    if (App.Copyright_LorriVik_g6)
                                                        _g313.Copyright_LorriVik_g316(namespaceName);
                                                    if (Copyright_LorriVik_g431._g443 != _g430.None)
                                                        Copyright_LorriVik_g431._g440(_g4000._g3835._g2978);
                                                    return LineAction.Emit;
                                                }
                                            }
                                        }
                                    }
                                    // Shared preparation for statements and fields: two rewrites,
                                    // a sizeof check and _g2662._g2677.
                                    if (kind == _g1725.Other || kind == _g1725.FieldDeclaration)
                                    {
                                        _g1688._g1703(ref line);
                                        _g3867.Copyright_LorriVik_g3906(ref line);
                                        int sizeofIndex = -1;
                                        while ((sizeofIndex = _g3372.Copyright_LorriVik_g3426(line, "sizeof(", sizeofIndex + 1, true)) > -1)
                                        {
                                            if (App._g58)
                                                return LineAction.Abort;
                                        }
                                        // The sizeof note is recorded once per line, however many
                                        // occurrences the line has.
                                        if (_g3372.Copyright_LorriVik_g3426(line, "sizeof", 0, true) > -1)
                                            _g2792._g2815(_g583.NoEquivalentToSizeOf);
                                        _g2662._g2677(ref line);
                                    }
                                    if (kind == _g1725.Other)
                                    {
                                        _g1688.Copyright_LorriVik_g1721(ref line);
                                        // Lines containing 'with {' or 'with{' are commented out
                                        // and recorded as WithExpressions.
                                        if (_g3372.Copyright_LorriVik_g3426(line, "with {", 0, true) > -1 || _g3372.Copyright_LorriVik_g3426(line, "with{", 0, true) > -1)
                                        {
                                            _g2792._g2815(_g583.WithExpressions);
                                            line = Copyright_LorriVik_g321._g332(line);
                                            return LineAction.Emit;
                                        }
                                        bool isTupleDeclaration = false;
                                        // Declarations are only recognised inside bodies. The
                                        // tuple flag is an out value of the same check, so it
                                        // stays false at member level.
                                        bool isDeclaration = ((!state.InMethodBody) ? false : Copyright_LorriVik_g3091._g3162(line, out isTupleDeclaration));
                                        _g4103._g3835._g1698(ref line, isDeclaration);
                                        bool declarationConverted;
                                        _g1688._g1717(ref line, out declarationConverted);
                                        if (isDeclaration)
                                        {
                                            isAssignment = true;
                                            if (isTupleDeclaration)
                                            {
                                                _g2792._g2815(_g583.TupleVariable);
                                                return LineAction.Emit;
                                            }
                                            // Declarations are converted with statementIndex
                                            // passed by ref, so following source lines can be
                                            // consumed. The type hint is returned for splicing at
                                            // 148.
                                            _g3867.Copyright_LorriVik_g3881(ref line, lines, ref statementIndex, state, out typeHint);
                                        }
                                        else if (_g1804._g1822(line))
                                        {
                                            // if header: the _g1804 call works on the lines around
                                            // it, _g2662._g2687 rewrites the line, ':' is appended
                                            // and an IfBlock is pushed at the line's indent. The
                                            // else-if, while and lock forms below follow the same
                                            // pattern.
                                            state.InMethodBody = true;
                                            _g1804.Copyright_LorriVik_g1836(lines, lineIndex);
                                            _g2662._g2687(ref line);
                                            line += ":";
                                            _g2662._g2689(lines, lineIndex, false);
                                            state.Blocks.Push(new _g3853(_g3852.IfBlock, _g3372._g3394(line)));
                                        }
                                        else if (_g1804._g1823(line))
                                        {
                                            state.InMethodBody = true;
                                            // 'else if' becomes 'elif' before the same steps as
                                            // for if are applied.
                                            line = _g3372._g3419(line, "else if", "elif", false, false, true);
                                            _g2662._g2687(ref line);
                                            line += ":";
                                            _g2662._g2689(lines, lineIndex, false);
                                            state.Blocks.Push(new _g3853(_g3852.ElseIfBlock, _g3372._g3394(line)));
                                        }
                                        else if (_g1804._g1825(line))
                                        {
                                            // A for header is split into its three clauses.
                                            // _g2662._g2683 then decides whether it maps to a
                                            // Python loop over a range or enumerate, or has to
                                            // become a while loop.
                                            state.InMethodBody = true;
                                            _g1804.Copyright_LorriVik_g1836(lines, lineIndex);
                                            string initializer;
                                            string condition;
                                            string iterator;
                                            _g1804.Copyright_LorriVik_g1816(line, out initializer, out condition, out iterator);
                                            bool isWhileForm;
                                            string limit;
                                            string step;
                                            string loopVariable;
                                            string startValue;
                                            string declaredType;
                                            string collection;
                                            _g2662._g2683(initializer, condition, iterator, lines, lineIndex, out isWhileForm, out limit, out step, out loopVariable, out startValue, out declaredType, out collection);
                                            // The while form may produce loopSuffix text, which is
                                            // stored on the WhileBlock. When loopSuffix is
                                            // non-empty, _g2662._g2689 is not called for this
                                            // line.
                                            if (isWhileForm)
                                            {
                                                string loopSuffix;
                                                _g2662._g2698(ref line, output, state.Blocks.Count, out loopSuffix);
                                                _g3853 whileBlock = new _g3853(_g3852.WhileBlock, _g3372._g3394(line), loopSuffix);
                                                if (loopSuffix.Length == 0)
                                                    _g2662._g2689(lines, lineIndex, false);
                                                state.Blocks.Push(whileBlock);
                                            }
                                            else
                                            {
                                                // A declared loop variable is registered with _g4103
                                                // at nesting level Blocks.Count + 1. For 'var' the
                                                // type is inferred from the start value, and 'var'
                                                // is kept when inference fails.
                                                if (declaredType.Length > 0)
                                                {
                                                    string variableType;
                                                    string genericPart;
                                                    string arrayPart;
                                                    if (declaredType == "var")
                                                    {
                                                        if (!_g3469._g148(startValue, out variableType, out genericPart, out arrayPart, false, false))
                                                            variableType = "var";
                                                    }
                                                    else
                                                        Copyright_LorriVik_g3091._g3130(declaredType, out variableType, out genericPart, out arrayPart);
                                                    _g4103._g3835._g4115(loopVariable, genericPart, arrayPart, false, variableType, false, state.Blocks.Count + 1, false);
                                                }
                                                // With loopVariable i, collection items, start '0',
                                                // step '+1' and a limit that passes the '.Count'
                                                // check, the result is 'for i, _ in
                                                // enumerate(items):'. Otherwise, start 0 and limit n
                                                // give 'for i in range(0, n):', and a step of 2
                                                // gives 'for i in range(0, n, 2):'.
                                                if (collection.Length > 0 && step == "+1" && startValue == "0" && Copyright_LorriVik_g1281._g1289(limit, ".Count"))
                                                    line = _g3372._g3394(line) + "for " + loopVariable + ", _ in enumerate(" + collection + "):";
                                                else
                                                {
                                                    line = _g3372._g3394(line) + "for " + loopVariable + " in range(" + startValue + ", " + limit;
                                                    if (step != "+1")
                                                        line = line + ", " + step;
                                                    line += "):";
                                                }
                                                _g2662._g2689(lines, lineIndex, false);
                                                state.Blocks.Push(new _g3853(_g3852.ForBlock, _g3372._g3394(line)));
                                            }
                                        }
                                        else if (_g1727._g1790(line, out bool isAwaitForEach))
                                        {
                                            // The ForEachBlock takes its indent from the line
                                            // before _g3883 rewrites it. For await foreach, 'await
                                            // ' is put in front of the converted line.
                                            state.InMethodBody = true;
                                            _g1804.Copyright_LorriVik_g1836(lines, lineIndex);
                                            _g3853 forEachBlock = new _g3853(_g3852.ForEachBlock, _g3372._g3394(line));
                                            _g3867._g3883(ref line, state.Blocks.Count);
                                            state.Blocks.Push(forEachBlock);
                                            _g2662._g2689(lines, lineIndex, false);
                                            if (isAwaitForEach)
                                                line = _g3372._g3394(line) + "await " + line.TrimStart();
                                        }
                                        else if (_g1804._g1824(line, out bool isWhileLoop, out endsDoWhile))
                                        {
                                            // Both while loops and the closing while of a do loop
                                            // arrive here; _g1804._g1824 reports which one through
                                            // isWhileLoop and endsDoWhile.
                                            state.InMethodBody = true;
                                            if (isWhileLoop)
                                            {
                                                // 'while (x);' has an empty body. The ';' is moved
                                                // to a new line one unit deeper, right after this
                                                // one, which the empty-statement rule at 265 later
                                                // turns into 'pass'.
                                                if (Copyright_LorriVik_g1281.Copyright_LorriVik_g1286(line, ';'))
                                                {
                                                    lines.Insert(lineIndex + 1, _g3372._g3394(line) + Copyright_LorriVik_g3721._g3733 + ";");
                                                    line = line.TrimEnd(';');
                                                }
                                                _g1804.Copyright_LorriVik_g1836(lines, lineIndex);
                                                state.Blocks.Push(new _g3853(_g3852.WhileBlock, _g3372._g3394(line)));
                                                _g2662._g2687(ref line);
                                                line += ":";
                                                _g2662._g2689(lines, lineIndex, false);
                                            }
                                            else if (endsDoWhile && state.Blocks.Count > 0 && state.Blocks.Peek().Copyright_LorriVik_g3856 == _g3852.DoWhileBlock)
                                            {
                                                // A while that ends a do loop assigns the condition
                                                // to the flag the do line created instead of opening
                                                // a loop. In the second nested do, with condition
                                                // text 'i < 3', the line becomes 'loop_condition2 =
                                                // i < 3'. A literal 'true' leaves the flag True, so
                                                // the line becomes the 'ignore' sentinel and the
                                                // depth is lowered there, because that return skips
                                                // 981.
                                                closesDoWhile = true;
                                                int openParen = line.IndexOf('(');
                                                if (openParen > -1)
                                                {
                                                    string loopCondition = _g512._g518(line, openParen);
                                                    if (loopCondition.Length > 0)
                                                    {
                                                        if (loopCondition == "true")
                                                        {
                                                            --state.DoWhileDepth;
                                                            line = "ignore";
                                                            return LineAction.Emit;
                                                        }
                                                        if (state.DoWhileDepth > 1)
                                                            line = _g3372._g3394(line) + "loop_condition" + state.DoWhileDepth.ToString() + " = " + loopCondition;
                                                        else
                                                            line = _g3372._g3394(line) + "loop_condition = " + loopCondition;
                                                    }
                                                }
                                                --state.DoWhileDepth;
                                            }
                                        }
                                        else if (_g3372._g3402(line, 0, _g650.Copyright_LorriVik_g691, true, false, true))
                                        {
                                            // Inside a method that CurrentMethod describes, the
                                            // returned expression is handed to it. When the call
                                            // reports a change, the line is rebuilt as the
                                            // keyword, a space, the value and ';', and the ';' is
                                            // trimmed on output.
                                            if (state.CurrentMethod != null)
                                            {
                                                int returnIndex = Copyright_LorriVik_g1281._g1292(line, _g650.Copyright_LorriVik_g691);
                                                if (returnIndex > -1)
                                                {
                                                    string returnValue = line.Substring(returnIndex + _g650.Copyright_LorriVik_g691.Length).TrimStart().TrimEnd(';', ' ');
                                                    if (state.CurrentMethod.Copyright_LorriVik_g4021(ref returnValue, "", false, false))
                                                        line = _g3372._g3394(line) + _g650.Copyright_LorriVik_g691 + " " + returnValue + ";";
                                                }
                                            }
                                        }
                                        else if (_g3372._g3402(line, 0, _g650.Copyright_LorriVik_g656, true, false, true))
                                        {
                                            // _g3867._g3873 receives the nesting level and the
                                            // lines, then a CatchBlock is pushed.
                                            _g3867._g3873(ref line, state.Blocks.Count, lines, lineIndex);
                                            _g2662._g2689(lines, lineIndex, false);
                                            state.Blocks.Push(new _g3853(_g3852.CatchBlock, _g3372._g3394(line)));
                                        }
                                        else if (_g3372._g3402(line, 0, _g650._g697, true, false, true))
                                        {
                                            // Switching on a comma-separated list is recorded as
                                            // SwitchOnTuplePattern. The unconverted line (App._g0)
                                            // is commented out and _g635._g638 is applied to the
                                            // lines. Unless the Options._g2699 setting tested at
                                            // 1016 is on, a value that passes the '()' check or is
                                            // flagged by _g4103 is first assigned to a temporary.
                                            // That assignment is converted as a fragment and
                                            // written straight to output, and the switch then
                                            // refers to the temporary.
                                            state.InMethodBody = true;
                                            int openParen = line.IndexOf('(');
                                            string switchValue = _g512._g518(line, openParen);
                                            if (_g3372._g3422(switchValue, ',', false).Length > 1)
                                            {
                                                _g2792._g2815(_g583.SwitchOnTuplePattern);
                                                line = Copyright_LorriVik_g321._g332(App._g0);
                                                _g635._g638(lines, lineIndex);
                                                return LineAction.Emit;
                                            }
                                            string indent = _g3372._g3394(line);
                                            if (!Options._g2699.Copyright_LorriVik_g2706)
                                            {
                                                if (Copyright_LorriVik_g1281._g1289(switchValue, "()") || _g4103._g3835._g3063(switchValue))
                                                {
                                                    string tempName = Copyright_LorriVik_g3721.Copyright_LorriVik_g3746;
                                                    string assignment = indent + tempName + " = " + switchValue;
                                                    output.Append("\r\n" + ConvertFragment(assignment, true, null, false));
                                                    line = indent + "switch (" + tempName + ")";
                                                }
                                            }
                                            _g3853 switchBlock = new _g3853(_g3852.SwitchBlock, indent);
                                            state.Blocks.Push(switchBlock);
                                            _g2647 switchInfo = new _g2647(line, lines, lineIndex);
                                            state.Switches.Push(switchInfo);
                                            // The switch line itself survives only when that
                                            // setting is on and switchInfo reports _g2652.
                                            // Otherwise the line is dropped, with the block and
                                            // switch record still pushed.
                                            if (Options._g2699.Copyright_LorriVik_g2706 && switchInfo._g2652)
                                                _g2662._g2670(ref line);
                                            else
                                                return LineAction.Skip;
                                        }
                                        else if (_g3372._g3402(line, 0, _g650._g655, true, false, true))
                                        {
                                            // Case labels with pattern variables, positional
                                            // patterns or 'when' are recorded. Labels ending in
                                            // ':' go to _g2662._g2695 with the switch stack, which
                                            // may consume the line.
                                            state.InMethodBody = true;
                                            bool hasPatternVariable;
                                            bool hasPositionalPattern;
                                            _g1727._g1734(line, out hasPatternVariable, out hasPositionalPattern);
                                            if (hasPatternVariable)
                                                _g2792._g2815(_g583.CasePatternVariable);
                                            else if (hasPositionalPattern)
                                                _g2792._g2815(_g583.CasePositionalPattern);
                                            else if (_g3372.Copyright_LorriVik_g3426(line, "when", 0, true) > -1)
                                                _g2792._g2815(_g583.CaseWhenKeyword);
                                            if (Copyright_LorriVik_g1281.Copyright_LorriVik_g1286(line, ':'))
                                            {
                                                bool caseDone;
                                                _g2662._g2695(ref line, state.Switches, lines, lineIndex, out caseDone);
                                                if (caseDone)
                                                    return LineAction.Skip;
                                            }
                                        }
                                        else if (Copyright_LorriVik_g1281._g1282(line) == _g650._g660 + ":")
                                        {
                                            // _g2662 receives lineIndex by ref and may move the
                                            // loop's cursor. The line is then dropped or emitted
                                            // without the later steps.
                                            state.InMethodBody = true;
                                            bool defaultDone;
                                            _g2662.Copyright_LorriVik_g2696(ref line, lines, ref lineIndex, output, state.Switches, out defaultDone);
                                            if (defaultDone)
                                                return LineAction.Skip;
                                            else
                                                return LineAction.Emit;
                                        }
                                        else if (_g3372._g3402(line, 0, "lock", true, false, true))
                                        {
                                            // lock statements are recorded as LockBlock and kept
                                            // as a pushed LockBlock, so their closing brace has a
                                            // block to close.
                                            state.InMethodBody = true;
                                            _g1804.Copyright_LorriVik_g1836(lines, lineIndex);
                                            _g2792._g2815(_g583.LockBlock);
                                            _g2662._g2689(lines, lineIndex, false);
                                            _g3853 lockBlock = new _g3853(_g3852.LockBlock, _g3372._g3394(line));
                                            state.Blocks.Push(lockBlock);
                                        }
                                        else if (_g3372._g3402(line, 0, _g650._g703, true, false, true))
                                        {
                                            // A using statement whose _g1282 form is 'using(null)'
                                            // has its braces overwritten with 'ignore', so its
                                            // body stays in place, and the using line is dropped.
                                            // Other using statements are rewritten by
                                            // _g3867._g3884 and pushed as a UsingBlock.
                                            state.InMethodBody = true;
                                            _g1688._g1714(ref line, lines, lineIndex);
                                            _g1804.Copyright_LorriVik_g1836(lines, lineIndex);
                                            bool hasBlock = _g635._g640(line, lines, lineIndex);
                                            int openBrace;
                                            int closeBrace;
                                            if (Copyright_LorriVik_g1281._g1282(line) == "using(null)")
                                            {
                                                if (hasBlock)
                                                {
                                                    openBrace = Copyright_LorriVik_g3091._g3144(lines, lineIndex + 1, true);
                                                    closeBrace = _g635.Copyright_LorriVik_g641(lines, openBrace);
                                                    if (closeBrace > -1)
                                                    {
                                                        lines[openBrace] = "ignore";
                                                        lines[closeBrace] = "ignore";
                                                    }
                                                }
                                                return LineAction.Skip;
                                            }
                                            _g3867._g3884(ref line);
                                            _g2662._g2689(lines, lineIndex, false);
                                            _g3853 usingBlock = new _g3853(_g3852.UsingBlock, _g3372._g3394(line));
                                            state.Blocks.Push(usingBlock);
                                        }
                                        else if (state.Blocks.Count > 0 && state.Blocks.Peek().Copyright_LorriVik_g3856 != _g3852.UnknownBlock && _g635._g640(line, lines, lineIndex) && _g1727.Copyright_LorriVik_g1751(line, ""))
                                        {
                                            // Local functions are only recognised inside a known
                                            // block, that is, one whose kind is not UnknownBlock.
                                            // The function is passed with its body to _g635._g637,
                                            // and isLocalFunction makes the emit code write any
                                            // attribute comment before it.
                                            _g2792._g2815(_g583.LocalFunction);
                                            _g635._g637(ref line, lines, lineIndex);
                                            isLocalFunction = true;
                                            return LineAction.Emit;
                                        }
                                        // When the _g1727 check here succeeds, the line is emitted
                                        // as it is, without the remaining rewrites.
                                        if (_g1727.Copyright_LorriVik_g1736(line))
                                            return LineAction.Emit;
                                        string classPrefix = _g4000._g3835._g1245;
                                        if (classPrefix.Length > 0)
                                            _g709._g710(ref line, classPrefix);
                                        // A 'from' that looks like a query keyword, or a match by
                                        // the _g351 check, records the LINQ note, but the line is
                                        // still converted.
                                        if (PythonConversion.ContainsLinqFrom(line) || Copyright_LorriVik_g351._g354(line))
                                            _g2792._g2815(_g583.NoEquivalentToLINQQueries);
                                        // Lines containing the goto keyword text are recorded and
                                        // emitted without the remaining rewrites; so are event
                                        // wire-ups.
                                        if (_g3372.Copyright_LorriVik_g3426(line, _g650._g673, 0, true) > -1)
                                        {
                                            _g2792._g2815(_g583.NoGoto);
                                            return LineAction.Emit;
                                        }
                                        else if (_g1727._g1735(line, _g1724.AddHandlerStatement, state.HasInitializeComponent) || _g1727._g1735(line, _g1724.RemoveHandlerStatement, state.HasInitializeComponent))
                                        {
                                            _g2792._g2815(_g583.EventWireups);
                                            return LineAction.Emit;
                                        }
                                        // Ref and out parameter names collected for the current
                                        // scope are applied to the statement before the
                                        // statement-level rewrites.
                                        _g3867._g3892(ref line, state.RefParameters);
                                        _g3867._g3893(ref line, state.OutParameters);
                                        _g3867._g3897(ref line, lines, lineIndex, state);
                                        _g3867._g3885(ref line, lines, ref statementIndex, state);
                                    }
                                    // Only kinds that carry code expressions get _g602._g618, with
                                    // the assignment flag.
                                    switch (kind)
                                    {
                                        case _g1725.Other:
                                        case _g1725.FieldDeclaration:
                                        case _g1725.AbstractMethodHeader:
                                        case _g1725.MethodHeader:
                                        case _g1725.DelegateDeclaration:
                                            _g602._g618(ref line, isAssignment);
                                            break;
                                    }
                                    if (kind == _g1725.Other || kind == _g1725.FieldDeclaration)
                                    {
                                        _g1688._g1702(ref line);
                                        if (App.Copyright_LorriVik_g6)
                                        {
                                            _g313._g319(line);
                                            if (kind == _g1725.Other)
                                                _g313._g320(line);
                                        }
                                        _g1727._g1754(line);
                                    }
                                    if (kind == _g1725.Other || kind == _g1725.FieldDeclaration)
                                    {
                                        // Replaces each _g650._g660 '(' ... ')' span with a value
                                        // from _g3950._g3952 for the single type inside. With the
                                        // keyword at index 8 and its ')' at index 20, the length 1
                                        // + 20 - 8 covers the 13 characters from 8 through 20.
                                        // Parentheses containing a comma are left alone. The
                                        // search restarts at defaultIndex + 1 on the rewritten
                                        // line.
                                        int defaultIndex = -1;
                                        while ((defaultIndex = _g3372.Copyright_LorriVik_g3426(line, _g650._g660 + "(", defaultIndex + 1, true)) > -1)
                                        {
                                            if (App._g58)
                                                return LineAction.Abort;
                                            int openParen = line.IndexOf('(', defaultIndex);
                                            int closeParen = _g512._g520(line, openParen);
                                            if (closeParen > -1)
                                            {
                                                string defaultType = _g512._g518(line, openParen, closeParen);
                                                if (defaultType.Length > 0 && _g3372._g3422(defaultType, ',', false).Length == 1)
                                                {
                                                    string defaultValue = _g3950._g3952(defaultType, "", false);
                                                    line = Copyright_LorriVik_g1281._g1283(line, defaultIndex, 1 + closeParen - defaultIndex, defaultValue);
                                                }
                                            }
                                        }
                                        // _g632._g634 may take over the statement; when it reports
                                        // true, the pending do-while close is cancelled.
                                        if (_g632._g634(ref line, lines, lineIndex, ref statementIndex, isAssignment))
                                            closesDoWhile = false;
                                        _g3867._g3902(ref line, output, lines, lineIndex, state);
                                        _g1688._g1722(ref line);
                                        string className = _g4000._g3835._g2972();
                                        // These four _g4103 passes, and the member-access passes
                                        // below, receive output and statementIndex by ref, so they
                                        // can write extra lines and consume following source
                                        // lines.
                                        _g4103._g3835._g4047(ref line, output, className, false, lines, lineIndex, ref statementIndex, isAssignment, state);
                                        _g4103._g3835._g4048(ref line, output, className, false, lines, lineIndex, ref statementIndex, isAssignment, state);
                                        _g4103._g3835._g4109(ref line, output, className, lines, ref statementIndex, isAssignment, state);
                                        _g4103._g3835._g4110(ref line, output, className, lines, ref statementIndex, isAssignment, state);
                                        _g3867._g3880(ref line);
                                        if (_g3372.Copyright_LorriVik_g3426(line, "stackalloc", 0, true) > -1)
                                            _g2792._g2815(_g583.StackAlloc);
                                        bool skipMemberAccess;
                                        _g627._g629(ref line, out skipMemberAccess);
                                        bool statementDone;
                                        _g3867._g3905(ref line, output, lines, lineIndex, state, out statementDone);
                                        if (statementDone)
                                            return LineAction.Skip;
                                        // Member-access rewriting only runs on lines containing
                                        // '.', and the skip flag from _g627._g629 turns off the
                                        // first two passes.
                                        if (line.IndexOf('.') > -1)
                                        {
                                            if (!skipMemberAccess)
                                            {
                                                _g3834._g3835._g3842(ref line, output, lines, ref statementIndex, state);
                                                _g3834._g3835._g3843(ref line, output, lines, ref statementIndex, isAssignment, className, state);
                                            }
                                            _g3834._g3835._g3844(ref line, isAssignment, className, output, lines, ref statementIndex, state);
                                        }
                                        _g4103._g3835.Copyright_LorriVik_g4066(ref line, false, className, output, lines, lineIndex, ref statementIndex, isAssignment, state);
                                        _g4103._g3835._g4067(ref line, false, className, output, lines, lineIndex, ref statementIndex, isAssignment, state);
                                        _g4103._g3835.Copyright_LorriVik_g4121(ref line, false, className, output, lines, ref statementIndex, isAssignment, state);
                                        // Only plain statements go to _g2662._g2692, which also
                                        // yields the conditionStatement emitted after a do-while
                                        // end at 166.
                                        if (kind == _g1725.Other)
                                        {
                                            _g4103._g3835._g4068(ref line, false, className, output, lines, lineIndex, ref statementIndex, isAssignment, state);
                                            _g2662._g2692(ref line, lines, lineIndex, output, endsDoWhile, out conditionStatement, state, "");
                                        }
                                        _g2662._g2674(ref line, isAssignment);
                                        Copyright_LorriVik_g351._g372(ref line);
                                        Copyright_LorriVik_g351.Copyright_LorriVik_g356(ref line);
                                        Copyright_LorriVik_g351.Copyright_LorriVik_g371(ref line);
                                        Copyright_LorriVik_g351._g370(ref line);
                                        _g2662._g2688(ref line);
                                        _g2662._g2673(ref line);
                                        _g1688._g1713(ref line);
                                        Copyright_LorriVik_g351._g369(ref line);
                                    }
                                    // Runs for every kind, including method headers and class
                                    // headers that fell through the switch.
                                    _g3867._g3870(ref line, output, lines, ref statementIndex, state);
                                    if (kind == _g1725.Other)
                                        _g3867.Copyright_LorriVik_g3901(ref line);
                                    if (kind == _g1725.Other)
                                    {
                                        // The _g4103 call runs only for top-level statements;
                                        // nested fragments leave it alone.
                                        if (!isNested)
                                            _g4103._g3835.Copyright_LorriVik_g4106();
                                        _g2662.Copyright_LorriVik_g2681(ref line);
                                        _g2662._g2682(ref line);
                                        Copyright_LorriVik_g351._g367(ref line, state);
                                        Copyright_LorriVik_g351._g373(ref line);
                                        _g1688._g1720(ref line, output, lines, lineIndex, state);
                                    }
                                    _g4103._g3835._g1800(ref line, state.TypeAliases);
                                    Copyright_LorriVik_g431._g489(ref line);
                                    if (kind == _g1725.Other || kind == _g1725.FieldDeclaration)
                                    {
                                        _g2662.Copyright_LorriVik_g2676(ref line);
                                        _g3867._g3904(ref line);
                                        _g2662._g2672(ref line);
                                    }
                                    // Imports._g843 is called once the rewritten line contains
                                    // 'math.', between the two _g351 rewrites around it.
                                    if (kind == _g1725.Other)
                                    {
                                        Copyright_LorriVik_g351._g364(ref line);
                                        if (_g3372.Copyright_LorriVik_g3426(line, "math.", 0, true) > -1)
                                            state.Imports._g843();
                                        Copyright_LorriVik_g351._g365(ref line);
                                        Copyright_LorriVik_g351.Copyright_LorriVik_g366(ref line);
                                    }
                                }
                            }
                        }
                    }
                    // Reached by every path that falls through, including blank lines and block
                    // statements that HandleBlockStatement did not mark to skip.
                    return LineAction.Emit;
                }
            }
            catch (Exception ex)
            {
                // An exception on one line is reported with the output and the exception, and the
                // loop goes on. lineIndex was already advanced, so the failing line is not retried
                // and nothing is emitted for it.
                _g2792._g2824(output, isNested, ex);
            }
        }
        // Top level only: after the last line, _g2662 writes closing text for the state and the
        // collected imports are handed the output.
        if (!isNested)
        {
            _g2662._g2669(state, output);
            state.Imports._g848(output);
        }
        if (profiling)
            _g1852._g1869(fileName, Environment.TickCount - startTicks, "MP");
        return output.ToString();
    }
    /// <summary>
    /// Second sweep over a text, line by line. Lines starting with the comment marker become '#'
    /// comments. Other lines longer than one character get literal substitutions (throw, true,
    /// false, this, null, None comparisons, base access, lambdas, global) and several helper
    /// passes. Every line then goes through the option hooks and is joined with CRLF, and marker
    /// strings and PrivatePrefix are stripped from the whole result.
    /// </summary>
    public static string RunFinalPass(string source, string fileName, bool skipLineLimit = false)
    {
        int startTicks = Environment.TickCount;
        StringBuilder output = new StringBuilder();
        List<string> lines = new List<string>(_g3372._g3398(source));
        int convertedLines = 0;
        bool profiling = _g1852._g1868;
        for (int lineIndex = -1; lineIndex < lines.Count - 1;)
        {
            if (App._g58)
                return "";
            ++lineIndex;
            int statementIndex = lineIndex;
            string line = lines[lineIndex].TrimEnd('\r');
            // Lines the main pass replaced with the sentinel are skipped here as well.
            if (line == "ignore")
                continue;
            if (profiling)
                _g1852._g1870(line, "FinalPass", fileName, false);
            _g2792._g2807();
            string comment = "";
            try
            {
                bool isCommentLine = false;
                if (line.Trim().Length != 0)
                {
                    // Single-character lines, such as a lone bracket, skip both substitution
                    // branches but still pass through _g3372._g3452 and the hooks below.
                    if (line.Trim().Length > 1)
                    {
                        // A comment line may be dropped by _g1804. Otherwise _g2985 splits its
                        // comment part off, '//' becomes '#' and Options._g2699._g2704 reformats
                        // the line. isCommentLine keeps the _g2713 and _g1642 hooks off it.
                        if (_g3372._g3402(line, 0, Copyright_LorriVik_g321._g323, true, true, true))
                        {
                            if (_g1804.Copyright_LorriVik_g1826(lines, line, lineIndex))
                                continue;
                            isCommentLine = true;
                            _g2985._g2990(ref line, ref comment);
                            line = _g3372._g3419(line, "//", "#", false, false, true);
                            line = Options._g2699._g2704(line);
                        }
                        else
                        {
                            // With skipLineLimit false and App._g4 set, each code line is counted
                            // before conversion, and App._g53 can end the pass early; the output
                            // built so far is still finished and returned.
                            if (!skipLineLimit && App._g4)
                            {
                                if (App._g53(++convertedLines, output))
                                    break;
                            }
                            App.Copyright_LorriVik_g1(line);
                            Copyright_LorriVik_g321._g330(ref line, out comment);
                            Copyright_LorriVik_g431.Copyright_LorriVik_g441(ref line);
                            // The order matters. 'null' becomes 'None' before the comparison
                            // fixes, which look for 'None'. So 'if (x == null)' becomes 'if (x ==
                            // None)' and then 'if (x is None)'. 'base(' becomes
                            // 'super().__init__(' in the same run.
                            line = _g3372._g3420(line, "throw", "raise", true, true);
                            line = _g3372._g3420(line, "true", "True", true, true);
                            line = _g3372._g3420(line, "false", "False", true, true);
                            line = _g3372._g3420(line, "this", "self", true, true);
                            line = _g3372._g3420(line, "null", "None", true, true);
                            line = _g3372._g3420(line, " == None", " is None", true, true);
                            line = _g3372._g3420(line, "== None", " is None", true, true);
                            line = _g3372._g3420(line, " != None", " is not None", true, true);
                            line = _g3372._g3420(line, "!= None", " is not None", true, true);
                            line = _g3372._g3420(line, "base(", "super().__init__(", true, true);
                            // Each _g650._g653 occurrence followed by '.' is replaced by the _g650
                            // call text plus '()' when the member name is followed by '(', and by
                            // 'self' otherwise. Followed by '[', it gets the call text plus '()',
                            // and _g2850 converts the index expression with 'get' and 'set', using
                            // the number of comma-separated indices.
                            int baseIndex = -1;
                            while ((baseIndex = _g3372.Copyright_LorriVik_g3426(line, _g650._g653, baseIndex + 1, true)) > -1)
                            {
                                // An occurrence at the very end of the line has no next character
                                // and is left unchanged.
                                if (baseIndex + _g650._g653.Length < line.Length)
                                {
                                    char nextChar = _g3372.Copyright_LorriVik_g3441(line, baseIndex + _g650._g653.Length);
                                    if (nextChar == '.')
                                    {
                                        int memberStart = baseIndex + _g650._g653.Length + 1;
                                        string memberName = _g2635._g2645(line.Substring(memberStart), 0);
                                        if (_g3372.Copyright_LorriVik_g3441(line, memberStart + memberName.Length) == '(')
                                            line = Copyright_LorriVik_g1281._g1283(line, baseIndex, _g650._g653.Length, _g650.Copyright_LorriVik_g696 + "()");
                                        else
                                            line = Copyright_LorriVik_g1281._g1283(line, baseIndex, _g650._g653.Length, "self");
                                    }
                                    else if (nextChar == '[')
                                    {
                                        int openBracket = line.IndexOf('[', baseIndex);
                                        int closeBracket = _g512._g520(line, openBracket);
                                        if (closeBracket > -1)
                                        {
                                            int indexCount = _g3372._g3422(_g512._g518(line, openBracket, closeBracket), ',', false).Length;
                                            line = Copyright_LorriVik_g1281._g1283(line, baseIndex, _g650._g653.Length, _g650.Copyright_LorriVik_g696 + "()");
                                            Copyright_LorriVik_g2846._g2850(ref line, baseIndex + ((_g650._g653 + "()").Length), indexCount, "get", "set");
                                        }
                                    }
                                }
                            }
                            line = _g3372._g3420(line, _g650.Copyright_LorriVik_g706 + " ", "", false, true);
                            _g2867._g2900(ref line);
                            _g2662._g2684(ref line);
                            Copyright_LorriVik_g3091._g3120(ref line);
                            if (_g3372._g3402(line, 0, "yield ", true, true, true)
                                && !_g3372._g3402(line, 0, "yield =", true, true, true))
                                _g2792._g2815(_g583.YieldKeyword);
                            // lambdas
                            int arrowIndex = -1;
                            // Searches for '=>' starting after the previous match. A result of 0
                            // ends the loop as well as -1, so an arrow at the very start of the
                            // line is not converted.
                            while ((arrowIndex = _g3372._g3425(line, "=>", arrowIndex + 1, false, true)) > 0)
                            {
                                if (App._g58)
                                    break;
                                // Parenthesised parameters: '(a, b = 2) => a + b' becomes 'lambda
                                // a, b = 2 : a + b'. Each parameter is split at '=', and a typed
                                // parameter (one containing a space) keeps only the name _g2635
                                // extracts. '() =>' becomes 'lambda :'.
                                if (_g3372._g3443(line, arrowIndex - 1) == ')')
                                {
                                    int closeParen = line.LastIndexOf(')', arrowIndex - 1);
                                    int openParen = _g512._g525(line, closeParen);
                                    if (openParen > -1)
                                    {
                                        string parameterList = _g512._g518(line, openParen, closeParen);
                                        if (parameterList.Length > 0)
                                        {
                                            string lambdaParameters = "";
                                            string[] parameters = _g3372._g3422(parameterList, ',', false);
                                            for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
                                            {
                                                if (parameterIndex > 0)
                                                    lambdaParameters += ", ";
                                                string parameter = parameters[parameterIndex].Trim();
                                                string parameterName, defaultValue;
                                                int equalsIndex = parameter.IndexOf('=');
                                                if (equalsIndex > -1)
                                                {
                                                    defaultValue = parameter.Substring(equalsIndex + 1).TrimStart();
                                                    parameter = parameter.Substring(0, equalsIndex).TrimEnd();
                                                }
                                                else
                                                    defaultValue = "";
                                                if (parameter.Contains(" "))
                                                    parameterName = _g2635.Copyright_LorriVik_g2641(parameter, -1);
                                                else
                                                    parameterName = parameter;
                                                if (defaultValue.Length > 0)
                                                    lambdaParameters = lambdaParameters + parameterName + " = " + defaultValue;
                                                else
                                                    lambdaParameters = lambdaParameters + parameterName;
                                            }
                                            // The length arrowIndex + 2 - openParen covers '('
                                            // through the arrow. With '(' at 10 and '=>' at 17,
                                            // nine characters are replaced.
                                            line = Copyright_LorriVik_g1281._g1283(line, openParen, arrowIndex + "=>".Length - openParen, "lambda " + lambdaParameters + " :");
                                        }
                                        else
                                            line = Copyright_LorriVik_g1281._g1283(line, openParen, arrowIndex + "=>".Length - openParen, "lambda :");
                                    }
                                }
                                else
                                {
                                    // Single parameter: 'x => x * 2' becomes 'lambda x : x * 2'.
                                    // The identifier _g2635 finds before the arrow is replaced,
                                    // from its start through '=>'.
                                    string singleParameter = _g2635._g2642(line, arrowIndex - 1);
                                    if (singleParameter.Length > 0)
                                    {
                                        int parameterStart = Copyright_LorriVik_g1281._g1294(line, singleParameter, arrowIndex - 1);
                                        line = Copyright_LorriVik_g1281._g1283(line, parameterStart, arrowIndex + "=>".Length - parameterStart, "lambda " + singleParameter + " :");
                                    }
                                }
                            }
                            // end lambdas
                            _g2662.Copyright_LorriVik_g2686(ref line);
                            Copyright_LorriVik_g2716._g2750(ref line);
                            // Whole-word 'global' becomes 'global_'.
                            line = _g3372._g3420(line, "global", "global_", true, true);
                            _g415._g418(ref line);
                            // The check here can take over the line, with statementIndex by ref,
                            // in which case nothing is appended for it.
                            if (Copyright_LorriVik_g3091._g3134(line, lines, ref statementIndex, comment))
                                continue;
                            _g2792._g2809(output);
                        }
                    }
                    line = _g3372._g3452(line);
                    if (!isCommentLine)
                        Options._g2699._g2713(ref line);
                }
                // Removes the qualifier text tested here together with its dot; lines without '.'
                // or not longer than that text are left alone.
                if (line.IndexOf('.') > -1 && line.Length > "BelmeVex".Length)
                    line = _g3372._g3420(line, "BelmeVex.", "", true, true);
                if (!isCommentLine)
                    Options._g1552._g1642(ref line, lines, lineIndex);
                _g3867._g3900(ref line);
                // Same joining as the main pass: CRLF between lines and no separator before the
                // first one.
                if (output.Length == 0)
                    output.Append(line);
                else
                    output.Append("\r\n" + line);
                // The trailing comment is re-attached with '#' and reformatted by
                // Options._g2699._g2704.
                if (comment.Length > 0)
                    output.Append(" " + Options._g2699._g2704("#" + comment));
            }
            catch
            {
                // A failure on a line is reported with the output so far, and the pass continues
                // without appending that line.
                _g2792._g2825(output);
            }
        }
        // Both marker strings are deleted from the whole text in one step, after all lines have
        // been joined.
        output.Replace("ZalviVio_", "");
        output.Replace(PrivatePrefix, "");
        if (profiling)
            _g1852._g1869(fileName, Environment.TickCount - startTicks, "FP");
        string result = output.ToString();
        // The result is handed to _g3284._g3368 by ref before the optional header is added.
        _g3284._g3368(ref result);
        // The header option text is prepended only when a file name was given and the option is
        // not empty.
        if (fileName.Length > 0 && Options._g1552.Copyright_LorriVik_g1561.Length > 0)
            return Options._g1552.Copyright_LorriVik_g1561 + result;
        return result;
    }
    /// <summary>
    /// Turns a method, constructor, finalizer, operator or static-constructor header into a def
    /// line, pushes the matching block and sets InMethodBody, IsStatic and CurrentMethod. skipLine
    /// asks the caller to drop the line, as for property blocks. emitLine asks it to emit the line
    /// without the general steps, as for bodies handed to _g635._g637, finalizers and static
    /// constructors. Otherwise the line continues through the caller's remaining steps.
    /// </summary>
    private static void ConvertMethodHeader(ref string line, PythonConversion.ConversionState state, StringBuilder output, List<string> lines, int lineIndex, out bool isStaticConstructor, out bool skipLine, out bool emitLine)
    {
        skipLine = false;
        emitLine = false;
        isStaticConstructor = false;
        // 'partial ' counts as a modifier only when no '(' comes before it, so the same text
        // inside the parameter list is left alone.
        int partialIndex = _g3372.Copyright_LorriVik_g3426(line, "partial ", 0, true);
        if (partialIndex > -1 && line.LastIndexOf('(', partialIndex) == -1)
        {
            _g2792._g2815(_g583.PartialMethods);
            line = line.Remove(partialIndex, "partial ".Length);
        }
        if (_g1727._g1789(line))
        {
            _g635._g637(ref line, lines, lineIndex);
            emitLine = true;
            return;
        }

        // The _g650 keyword and its trailing space are removed before the method is marked as a
        // body and checked for static.
        line = _g3372._g3420(line, _g650.Copyright_LorriVik_g666 + " ", "", false, true);
        state.InMethodBody = true;
        state.IsStatic = _g3372.Copyright_LorriVik_g3426(line, _g650._g694, 0, true) > -1;

        _g3852 blockKind;
        bool isOperator;
        string operatorSymbol;
        string methodName = _g1727._g1780(line, out isOperator, out operatorSymbol);
        int parameterCount;
        int optionalCount;
        bool hasParamArray;
        List<_g3964> parameters;
        _g4103._g3835.Copyright_LorriVik_g4111(line, false, out parameterCount, out optionalCount, out hasParamArray, out parameters);
        // A '~' without _g650._g682 marks a finalizer. It becomes 'def finalizer(self):' at the
        // same indent, a MethodBlock is pushed and the line is emitted.
        if (_g3372._g3425(line, '~', 0) > -1 && _g3372.Copyright_LorriVik_g3426(line, _g650._g682, 0, true) == -1)
        {
            blockKind = _g3852.MethodBlock;
            line = _g3372._g3394(line) + "def finalizer(self):";
            state.Blocks.Push(new _g3853(blockKind, _g3372._g3394(line)));
            _g2662._g2689(lines, lineIndex, false);
            emitLine = true;
            return;
        }
        _g4000._g3835.Copyright_LorriVik_g1251(line);
        _g2662._g2667(state.TypeParameters);
        bool isConstructor;
        _g574 methodInfo;
        // This call site passes true as the thirteenth argument, unlike the other _g3874 calls in
        // this class. It returns the block kind and the constructor flags that drive the rest of
        // the method.
        _g3867._g3874(ref line, methodName, _g4000._g3835._g2972(), false, false, false, false, out blockKind, output, lines, lineIndex, true, out isStaticConstructor, out isConstructor, out methodInfo, isOperator, state);
        // The overload note is recorded only for ordinary methods whose name _g4103._g3053 counts
        // more than once.
        if (!isConstructor && blockKind != _g3852.PropertyBlock && blockKind != _g3852.OperatorBlock &&
            methodName.Length > 0 && _g4103._g3835._g3053(methodName) > 1)
            _g2792._g2815(_g583.MethodOverloads);
        // 'override ' and 'sealed ' are removed, as the Python def has no counterpart for them.
        line = _g3372._g3420(line, "override ", "", false, true);
        line = _g3372._g3420(line, "sealed ", "", false, true);
        // A property block is dropped and InMethodBody cleared, since property accessors are
        // handled separately.
        if (blockKind == _g3852.PropertyBlock)
        {
            state.InMethodBody = false;
            skipLine = true;
            return;
        }
        // CurrentMethod is rebuilt for each method header from the _g574 info, and cleared for
        // every other block kind, so return rewriting at 986 only applies inside ordinary methods.
        if (methodInfo != null && blockKind == _g3852.MethodBlock)
            state.CurrentMethod = new _g4014(methodInfo._g493, methodInfo._g575, methodInfo._g494);
        else
            state.CurrentMethod = null;
        // For operator blocks the name is read again from the converted line.
        if (blockKind == _g3852.OperatorBlock)
            methodName = _g1727._g1780(line);
        bool isEntryPoint = false;
        // A static method named Main is the entry point when the unconverted line (App._g0)
        // contains 'static void Main(' or 'static int Main(' with either no parameters or exactly
        // one parameter containing '[]', such as 'string[] args'. When the option is on,
        // _g3933._g3949 receives the count, 1 or 0. Entry points keep their name.
        if (state.IsStatic && methodName == "Main")
        {
            string originalLine = App._g0;
            if (_g3372.Copyright_LorriVik_g3426(originalLine, "static void Main(", 0, true) > -1 || _g3372.Copyright_LorriVik_g3426(originalLine, "static int Main(", 0, true) > -1)
            {
                int openParen = originalLine.IndexOf('(');
                if (_g512._g520(originalLine, openParen) > -1)
                {
                    string parameterList = _g512._g518(originalLine, openParen);
                    if (parameterList.Length > 0)
                    {
                        int mainParameterCount = _g3372._g3422(parameterList, ',', false).Length;
                        if (mainParameterCount == 1 && parameterList.Contains("[]"))
                        {
                            isEntryPoint = true;
                            if (Options._g3909._g3914)
                                _g3933._g3949(mainParameterCount);
                        }
                    }
                    else
                    {
                        isEntryPoint = true;
                        if (Options._g3909._g3914)
                            _g3933._g3949(0);
                    }
                }
            }
        }
        string newName;
        _g4102 renameKind;
        // Renaming skips entry points, constructors, property and operator blocks. A rename kind
        // other than None is recorded with the old name before the header text changes.
        if (!isEntryPoint && !isConstructor && blockKind != _g3852.PropertyBlock &&
            blockKind != _g3852.OperatorBlock && _g4103._g3835._g3050(out newName, out renameKind))
        {
            if (renameKind != _g4102.None)
                _g4103._g3835._g4130(methodName, renameKind);
            line = _g3372._g3420(line, methodName, newName, false, true);
            methodName = newName;
        }
        // Non-empty ref or out name lists make _g3933._g3943 run with RefObject or OutObject
        // respectively.
        if (state.RefParameters.Count > 0)
            _g3933._g3943(_g3932.RefObject);
        if (state.OutParameters.Count > 0)
            _g3933._g3943(_g3932.OutObject);
        // The block is pushed before the static-constructor return below, so _static_initializer
        // also has a block for its closing brace.
        state.Blocks.Push(new _g3853(blockKind, _g3372._g3394(line)));
        // A static constructor becomes a static method named _static_initializer with no
        // parameters. HasStaticInitializer makes ResetClassState write a call to it once the class
        // closes.
        if (isStaticConstructor)
        {
            state.HasStaticInitializer = true;
            output.Append("\r\n" + _g3372._g3394(line) + "@staticmethod");
            line = _g3372._g3394(line) + "def _static_initializer():";
            _g2662._g2689(lines, lineIndex, false);
            emitLine = true;
            return;
        }

        // For instance constructors, the field initialisers set up by InsertFieldInitializers are
        // joined in. With exactly one constructor, _g3813._g3815 inserts the initialiser lines
        // after the opening brace. With more than one, a call to the helper method that
        // InsertFieldInitializers created is inserted instead.
        if (isConstructor && !state.IsStatic)
        {
            int braceIndex = Copyright_LorriVik_g3091._g3142(lines, lineIndex + 1);
            if (braceIndex > -1 && _g3372._g3402(lines[braceIndex], 0, '{', true))
            {
                string bodyIndent = _g3372._g3394(line);
                // When _g4000's _g2968 is above 0 and the indent is longer than one unit, one unit
                // is removed from its front; InsertFieldInitializers applies the same adjustment.
                if (_g4000._g3835._g2968 > 0 && bodyIndent.Length > Copyright_LorriVik_g3721._g3733.Length)
                    bodyIndent = bodyIndent.Substring(Copyright_LorriVik_g3721._g3733.Length);
                if (_g3813._g3817)
                {
                    _g4054 constructors = _g4103._g3835._g3017;
                    if (constructors != null)
                    {
                        if (constructors.Copyright_LorriVik_g4056 == 1)
                            _g3813._g3815(lines, ref braceIndex, bodyIndent);
                        else if (constructors.Copyright_LorriVik_g4056 > 1)
                        {
                            ++braceIndex;
                            lines.Insert(braceIndex, bodyIndent + "this." + Copyright_LorriVik_g3721._g3738 + "();");
                        }
                    }
                }
            }
        }
        // HasInitializeComponent is set when the line ends with or contains the
        // InitializeComponent() text checked by _g3372 and also contains _g650._g707.
        if (_g3372._g3403(line, -1, "InitializeComponent()", true, true, true) && _g3372.Copyright_LorriVik_g3426(line.Trim(), _g650._g707, 0, true) > -1)
            state.HasInitializeComponent = true;
        // Static members get '@staticmethod' written to output ahead of the def line, except
        // static constructors that reach here; the static modifier is removed either way.
        if (state.IsStatic)
        {
            if (!isConstructor)
                output.Append("\r\n" + _g3372._g3394(line) + "@staticmethod");
            line = _g3372._g3420(line, "static ", "", false, true);
        }
        else
        {
            // Constructors are renamed to __init__ by replacing the class name, or the method name
            // when no class name is known. 'Point(int x)' becomes '__init__(self, int x)' once
            // self is added below. A class with more than one constructor is recorded as
            // MultipleConstructors.
            if (isConstructor)
            {
                string className = _g4000._g3835._g2972();
                if (className.Length > 0)
                {
                    _g4054 constructors = _g4103._g3835._g3017;
                    if (constructors != null && constructors.Copyright_LorriVik_g4056 > 1)
                        _g2792._g2815(_g583.MultipleConstructors);
                    line = _g3372._g3420(line, className, "__init__", false, true);
                }
                else
                    line = _g3372._g3420(line, methodName, "__init__", false, true);
            }
            int selfIndex = line.IndexOf('(');
            if (selfIndex > -1)
            {
                if (_g3372.Copyright_LorriVik_g3441(line, selfIndex + 1) == ')')
                    line = line.Insert(selfIndex + 1, "self");
                else
                    line = line.Insert(selfIndex + 1, "self, ");
            }
        }
        _g2662._g2689(lines, lineIndex, false);

        // For non-constructors, _g849._g864 may change both the line and methodName, given the
        // parameter count read from the header.
        if (!isConstructor)
            _g849._g864(ref line, ref methodName, parameterCount);
    }
    /// <summary>
    /// Turns a directive into a comment line and records directives that have no counterpart. The
    /// directive handler called first receives the saved-state stacks and the state by ref, so the
    /// state in use after this call can be a different object from the one passed in.
    /// </summary>
    private static void ConvertPreprocessorLine(ref string line, ref PythonConversion.ConversionState state, List<string> lines, int lineIndex, Stack<PythonConversion.ConversionState> savedStates, Stack<_g4000> savedTypes, out bool removeLine)
    {
        removeLine = false;
        string directive = line.Trim();
        Copyright_LorriVik_g3721._g3737(directive, lines, lineIndex, savedStates, ref state, savedTypes);
        // #else, #elif and #endif are never recorded. #region and #endregion are dropped under
        // RemoveRegion, recorded under ConvertToComment and otherwise kept silently. Any other
        // directive is recorded.
        if (!Copyright_LorriVik_g1281._g1287(directive, "#else") && !Copyright_LorriVik_g1281._g1287(directive, "#elif") && !Copyright_LorriVik_g1281._g1287(directive, "#endif"))
        {
            if (Copyright_LorriVik_g1281._g1287(directive, "#region") || Copyright_LorriVik_g1281._g1287(directive, "#endregion"))
            {
                if (Options._g3909._g3912 == _g3908.RemoveRegion)
                {
                    removeLine = true;
                    return;
                }
                if (Options._g3909._g3912 == _g3908.ConvertToComment)
                    _g2792._g2815(_g583.NoPreprocessor);
            }
            else
                _g2792._g2815(_g583.NoPreprocessor);
        }
        // The result keeps the indent and puts the comment marker before the trimmed directive.
        line = _g3372._g3394(line) + Copyright_LorriVik_g321._g323 + line.Trim();
    }
    /// <summary>
    /// Classifies keyword-only and brace lines through _g1727._g1737 and handles them.
    /// isBlockStatement tells the caller to skip member and statement logic, and skipLine asks it
    /// to drop the line. Blocks are pushed for else, try, catch-all, finally, do, checked and
    /// unchecked, and closed for '}'. A brace-only line never produces text of its own.
    /// </summary>
    private static void HandleBlockStatement(ref string line, PythonConversion.ConversionState state, out bool isBlockStatement, out bool skipLine, bool isNested, StringBuilder output, List<string> lines, int lineIndex, ref string comment)
    {
        skipLine = false;
        bool isTry, isCatchAll, isFinally, isElse, isDo, isChecked, isUnchecked, isUnsafe, isOpeningBrace, isClosingBrace, isBreak, isContinue;
        _g1727._g1737(line, state.InEnum, out isBlockStatement, out isTry, out isCatchAll, out isFinally, out isElse, out isDo, out isChecked, out isUnchecked, out isUnsafe, out isOpeningBrace, out isClosingBrace, out isBreak, out isContinue);
        if (isBlockStatement)
        {
            line = line.TrimEnd();
            // An opening brace either satisfies a block record waiting for one (its _g3858 is
            // called) or, with no such record, starts an UnknownBlock that waits for its closing
            // brace. The brace line is always dropped.
            if (isOpeningBrace)
            {
                _g3853 topBlock;
                if (state.Blocks.Count > 0)
                    topBlock = state.Blocks.Peek();
                else
                    topBlock = new _g3853(_g3852.UnknownBlock, "");
                if (state.Blocks.Count == 0 || topBlock._g3857 != _g1803.WaitingForOpeningBrace)
                    state.Blocks.Push(new _g3853(_g3852.UnknownBlock, _g1803.WaitingForClosingBrace, _g3372._g3394(line)));
                else if (topBlock._g3857 == _g1803.WaitingForOpeningBrace)
                    topBlock._g3858();
                skipLine = true;
                return;
            }
            // A closing brace closes the top block through _g3860 with true as the fourth
            // argument, then resets whatever the close reports. An enum end clears InEnum, a class
            // end runs ResetClassState, a namespace end pops namespace tracking, and a method or
            // property end calls _g1527._g110.
            if (isClosingBrace)
            {
                if (state.Blocks.Count > 0)
                {
                    // The switch record is popped before the close, while the top block is still
                    // the SwitchBlock it belongs to.
                    if (state.Blocks.Peek().Copyright_LorriVik_g3856 == _g3852.SwitchBlock && state.Switches.Count > 0)
                        state.Switches.Pop();
                    bool closedMethod, closedProperty, closedClass, closedEnum, closedAccessor, closedNamespace;
                    _g3860.Copyright_LorriVik_g3866(state, lines, lineIndex, true, out closedMethod, out closedProperty, out closedClass, out closedEnum, out closedAccessor, out closedNamespace);
                    if (closedEnum)
                    {
                        state.InEnum = false;
                        state.EnumConverter._g3917();
                    }
                    else if (closedClass)
                        ResetClassState(state, line, output);
                    else if (closedNamespace)
                        _g4000._g3835._g2970();
                    else if (closedMethod || closedProperty)
                        _g1527._g110();
                    // A method, property or accessor end also calls _g4000._g2967, in addition to
                    // the reset chosen above.
                    if (closedMethod || closedProperty || closedAccessor)
                        _g4000._g3835._g2967();
                    if (!isNested)
                        _g2792._g2808(output);
                    _g3860._g3865(line, output, state.InMethodBody, ref comment);
                    _g4103._g3835._g1828(state.Blocks.Count + 1);
                    skipLine = true;
                    return;
                }
                // With no open block the brace is not marked to skip; it reaches the caller as a
                // block statement and is emitted as it stands after _g1828 is updated.
                _g4103._g3835._g1828(state.Blocks.Count + 1);
                return;
            }
            // else gets ':' and an ElseBlock, so its closing brace has a block to close.
            if (isElse)
            {
                line = line + ":";
                _g2662._g2689(lines, lineIndex, false);
                state.Blocks.Push(new _g3853(_g3852.ElseBlock, _g3372._g3394(line)));
                return;
            }
            if (isBreak)
            {
                // Stack.ToArray lists the top first, so blocks[0] is the innermost block. A break
                // directly in a switch, or in an unnamed brace block directly inside one (as in
                // 'case 1: { ... break; }'), is dropped. Other breaks are emitted as they are.
                _g3853[] blocks = state.Blocks.ToArray();
                bool insideSwitch;
                if (blocks.Length >= 1 && blocks[0].Copyright_LorriVik_g3856 == _g3852.SwitchBlock)
                    insideSwitch = true;
                else
                    insideSwitch = blocks.Length >= 2 && blocks[1].Copyright_LorriVik_g3856 == _g3852.SwitchBlock && blocks[0].Copyright_LorriVik_g3856 == _g3852.UnknownBlock;
                if (insideSwitch)
                {
                    skipLine = true;
                    return;
                }
            }
            else if (isContinue)
            {
                // When the enclosing loop block found by _g3950 carries non-empty _g3855 text,
                // that text is written at this line's indent before the continue line itself.
                _g3853 loopBlock = _g3950.Copyright_LorriVik_g3951(state.Blocks);
                if (loopBlock != null && loopBlock._g3855.Length > 0)
                {
                    output.Append("\r\n" + _g3372._g3394(line) + loopBlock._g3855.TrimStart());
                    return;
                }
            }
            else if (isTry)
            {
                // try gets ':' and a TryBlock, and marks the code as being inside a body.
                state.InMethodBody = true;
                line = line + ":";
                _g2662._g2689(lines, lineIndex, false);
                state.Blocks.Push(new _g3853(_g3852.TryBlock, _g3372._g3394(line)));
                return;
            }
            else if (isCatchAll)
            {
                // A catch-all becomes 'except:' at the same indent, with a CatchBlock pushed.
                line = _g3372._g3394(line) + "except:";
                _g2662._g2689(lines, lineIndex, false);
                state.Blocks.Push(new _g3853(_g3852.CatchBlock, _g3372._g3394(line)));
                return;
            }
            else if (isFinally)
            {
                line = line + ":";
                _g2662._g2689(lines, lineIndex, false);
                state.Blocks.Push(new _g3853(_g3852.FinallyBlock, _g3372._g3394(line)));
                return;
            }
            else if (isDo)
            {
                // A do loop opens a flag-controlled while. At depth 1 it writes 'loop_condition =
                // True' and 'while loop_condition:'; at depth 2 it writes 'loop_condition2 = True'
                // and 'while loop_condition2:'. The closing while at 962 assigns the flag.
                state.InMethodBody = true;
                _g1804.Copyright_LorriVik_g1836(lines, lineIndex);
                ++state.DoWhileDepth;
                string indent = _g3372._g3394(line);
                if (state.DoWhileDepth > 1)
                {
                    output.Append("\r\n" + indent + "loop_condition" + state.DoWhileDepth.ToString() + " = True");
                    line = indent + "while loop_condition" + state.DoWhileDepth.ToString() + ":";
                }
                else
                {
                    output.Append("\r\n" + indent + "loop_condition = True");
                    line = indent + "while loop_condition:";
                }
                // This is the only _g2662._g2689 call in this class that passes true as the third
                // argument.
                _g2662._g2689(lines, lineIndex, true);
                state.Blocks.Push(new _g3853(_g3852.DoWhileBlock, _g3372._g3394(line)));
                return;
            }
            else if (isChecked)
            {
                // checked and unchecked blocks are pushed only so their braces balance, and each
                // is recorded as having no counterpart.
                state.InMethodBody = true;
                state.Blocks.Push(new _g3853(_g3852.CheckedBlock, _g3372._g3394(line)));
                _g2792._g2815(_g583.NoCheckedBlocks);
                return;
            }
            else if (isUnchecked)
            {
                state.InMethodBody = true;
                state.Blocks.Push(new _g3853(_g3852.UncheckedBlock, _g3372._g3394(line)));
                _g2792._g2815(_g583.NoUncheckedBlocks);
                return;
            }
            else if (isUnsafe)
            {
                // An unsafe block is recorded and passed with its body to _g635._g637.
                state.InMethodBody = true;
                _g2792._g2815(_g583.CSharpUnsafeCode);
                _g635._g637(ref line, lines, lineIndex);
            }
        }
    }
    /// <summary>
    /// Converts the parameter lists of parenthesised lambdas in a main-pass line through
    /// _g3867._g3903. When the list has ref or out parameters, their names are rewritten in the
    /// lambda body as well. Lines where the _g1281 check finds '=&gt;' at the end, and lambdas with
    /// empty lists, are left alone. Returns early when App._g58 becomes set.
    /// </summary>
    private static void ConvertLambdaParameters(ref string line, PythonConversion.ConversionState state)
    {
        int arrowIndex = -1;
        while ((arrowIndex = _g3372._g3425(line, "=>", arrowIndex + 1, false, true)) > 0)
        {
            if (App._g58)
                return;
            if (_g3372._g3443(line, arrowIndex - 1) == ')')
            {
                int closeParen = line.LastIndexOf(')', arrowIndex - 1);
                int openParen = _g512._g525(line, closeParen);
                if (openParen > -1)
                {
                    string parameterList = _g512._g518(line, openParen, closeParen);
                    if (parameterList.Length > 0 && !Copyright_LorriVik_g1281._g1289(line, "=>"))
                    {
                        List<string> refParameters = new List<string>();
                        List<string> outParameters = new List<string>();
                        string convertedParameters = _g3867._g3903(parameterList, true, null, refParameters, outParameters, out int parameterCount, true, -1, state);
                        if (refParameters.Count > 0 || outParameters.Count > 0)
                        {
                            // The body after the arrow is rewritten first. It lies after
                            // closeParen, so openParen and closeParen are still valid when the
                            // parameter list is replaced at 1827.
                            string body = line.Substring(arrowIndex + "=>".Length);
                            if (refParameters.Count > 0)
                                _g3867._g3892(ref body, refParameters);
                            if (outParameters.Count > 0)
                                _g3867._g3893(ref body, outParameters);
                            line = line.Substring(0, arrowIndex) + "=>" + body;
                        }
                        line = Copyright_LorriVik_g1281._g1283(line, openParen + 1, closeParen - openParen - 1, convertedParameters);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clears per-class context when a class's closing brace is handled: method flags, current
    /// method, local-name tables and ref/out lists. It also calls _g4000._g1238 and _g1527._g1532.
    /// Type and namespace aliases and the block stack are not touched here.
    /// </summary>
    private static void ResetClassState(PythonConversion.ConversionState state, string line, StringBuilder output)
    {
        state.InMethodBody = false;
        state.IsStatic = false;
        state.HasInitializeComponent = false;
        state.PendingText = "";
        state.CurrentMethod = null;
        state.LocalIndexes.Clear();
        state.LocalCounts.Clear();
        state.RefParameters.Clear();
        state.OutParameters.Clear();

        _g4000._g3835._g1238();
        if (state.HasStaticInitializer)
        {
            // The _static_initializer() call is written after a blank line, at the indent
            // _g3372._g3455 derives from the closing line's indent and the length of one unit; the
            // flag is then cleared so the call is written once per class.
            output.Append("\r\n\r\n" + _g3372._g3455(_g3372._g3394(line), Copyright_LorriVik_g3721._g3733.Length) + "_static_initializer()");
            state.HasStaticInitializer = false;
        }
        _g1527._g1532();
    }
    /// <summary>
    /// Treats 'from' as a query keyword when _g3372 finds it with a following character other than
    /// '(', '.' or '{', and when none of the four _g4103 lookups knows 'from' as a name. 'from c in
    /// items' qualifies and 'from(' does not; a 'from' at the very end of the line does not count.
    /// </summary>
    private static bool ContainsLinqFrom(string line)
    {
        int fromIndex = _g3372.Copyright_LorriVik_g3426(line, "from", 0, true);
        if (fromIndex > -1)
        {
            int afterFrom = fromIndex + "from".Length;
            if (afterFrom < line.Length)
            {
                char nextChar = _g3372.Copyright_LorriVik_g3441(line, afterFrom);
                if (nextChar != '(' && nextChar != '.' && nextChar != '{')
                {
                    if (!_g4103._g3835._g3037("from") && !_g4103._g3835._g3043("from") &&
                        !_g4103._g3835.Copyright_LorriVik_g1111("from") && !_g4103._g3835._g3055("from"))
                        return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Prepares field-initialiser code for the class or struct whose header is at lineIndex, when
    /// _g3813._g3817 is set and an opening brace follows. With no constructors, it inserts a
    /// parameterless constructor after the brace that holds the initialisers. With more than one,
    /// it inserts a helper method holding them, which each constructor calls (1587). With exactly
    /// one, nothing is inserted here and ConvertMethodHeader injects them into that constructor.
    /// </summary>
    private static void InsertFieldInitializers(string line, List<string> lines, int lineIndex)
    {
        if (_g3813._g3817)
        {
            int insertAt = Copyright_LorriVik_g3091._g3142(lines, lineIndex + 1);
            if (insertAt > -1 && _g3372._g3402(lines[insertAt], 0, '{', true))
            {
                string indent = _g3372._g3394(line) + Copyright_LorriVik_g3721._g3733;
                if (_g4000._g3835._g2968 > 0 && indent.Length > Copyright_LorriVik_g3721._g3733.Length)
                    indent = indent.Substring(Copyright_LorriVik_g3721._g3733.Length);
                _g4054 constructors = _g4103._g3835._g3017;
                // The inserted lines are C# text placed after the header, so the main loop
                // converts them when it reaches them; the constructor line 'public Name()' later
                // becomes an __init__ definition through ConvertMethodHeader.
                if (constructors == null || constructors.Copyright_LorriVik_g4056 == 0)
                {
                    // first constructor
                    ++insertAt;
                    lines.Insert(insertAt, "");
                    ++insertAt;
                    lines.Insert(insertAt, indent + "public " + _g4000._g3835._g2972() + "()");
                    ++insertAt;
                    lines.Insert(insertAt, indent + "{");
                    _g3813._g3815(lines, ref insertAt, indent);
                    ++insertAt;
                    lines.Insert(insertAt, indent + "}");
                }
                else if (constructors != null && constructors.Copyright_LorriVik_g4056 > 1)
                {
                    // The helper is declared with the name that the constructor call at 1587 uses,
                    // so the two stay in step.
                    ++insertAt;
                    lines.Insert(insertAt, "");
                    ++insertAt;
                    lines.Insert(insertAt, indent + "public void " + Copyright_LorriVik_g3721._g3738 + "()");
                    ++insertAt;
                    lines.Insert(insertAt, indent + "{");
                    _g3813._g3815(lines, ref insertAt, indent);
                    ++insertAt;
                    lines.Insert(insertAt, indent + "}");
                }
            }
        }
    }
}
