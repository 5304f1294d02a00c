/*
 * Treats code statements as plain strings and answers questions about them by scanning characters:
 * where an operand starts or ends, which operator sits at an index, whether a line declares a
 * variable or field, where a ternary's branches lie, and where preprocessor branches or the next
 * real statement line are. Almost every step branches on App flags for the source and target
 * language, so the same call can give different answers in different conversion modes. Operator
 * precedence comes from nested operator lists filled once by the static constructor;
 * GetLeftOperand and GetRightOperand pick a list from the operator at the index and walk past any
 * operator in it, and many other helpers build on those two. Methods taking a List<string> edit it
 * in place by inserting, removing or re-indenting lines, so indexes the caller holds shift after
 * the call. GetPrecedingOperand stores results in OperandCache, which only ClearCache empties.
 */
using System;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// Contains methods that operate on input strings representing code statements during conversion.
/// </summary>
internal static partial class StatementHelper
{
    /// <summary>
    /// Each precedence list from here down is filled in Initialize by copying the list it builds on
    /// and appending its own operators, so a looser group also holds the operators of the list it
    /// copies. SkipOperatorForward and SkipOperatorBackward walk past any operator in the chosen
    /// list, which is how the right operand of '+' comes to include "b * c" while the left operand
    /// of '*' stops at the '+'.
    /// </summary>
    private static readonly List<string> UnaryOperators = [];
    private static readonly List<string> MultiplicativeOperators = [];
    private static readonly List<string> VbIntegerDivisionOperators = [];
    private static readonly List<string> VbModulusOperators = [];
    private static readonly List<string> AdditiveOperators = [];
    private static readonly List<string> ShiftOperators = [];
    private static readonly List<string> RelationalOperators = [];
    private static readonly List<string> EqualityOperators = [];
    private static readonly List<string> BitwiseOperators = [];
    private static readonly List<string> LogicalOperators = [];
    /// <summary>
    /// Maps the code text with the position appended as a decimal string to the operand
    /// GetPrecedingOperand found there. Entries are added on each miss and stay until ClearCache
    /// runs.
    /// </summary>
    private static readonly Dictionary<string, string> OperandCache = new Dictionary<string, string>();

    /// <summary>
    /// Runs Initialize once, before the first use of the class, so the operator lists reflect the
    /// App language flags at that moment; a later change of those flags does not refill them here.
    /// </summary>
    static StatementHelper()
    {
        Initialize();
    }

    private static void Initialize()
    {
        // Unary operators head every chain. The multiplicative set depends on the mode: a VB
        // target gets only "*" and "/" here, with "\" and "Mod" held in the two VB-only lists
        // below, while VB output that is not a VB target also gets "\" and "%".
        UnaryOperators.AddRange(["!", "~", "++", "--"]);
        MultiplicativeOperators.AddRange(UnaryOperators);
        if (App.IsVbTarget)
            MultiplicativeOperators.AddRange(["*", "/"]);
        else if (App.IsVbOutput)
            MultiplicativeOperators.AddRange(["*", "/", @"\", "%"]);
        else
            MultiplicativeOperators.AddRange(["*", "/", "%"]);
        // The integer-division and modulus lists extend the multiplicative list, and no later list
        // copies them, so AdditiveOperators, built from MultiplicativeOperators, holds neither "\"
        // nor "Mod" for a VB target. Example for a VB target: VbModulusOperators holds the four
        // unary operators, "*", "/", "\", "Mod" and "%".
        VbIntegerDivisionOperators.AddRange(MultiplicativeOperators);
        VbIntegerDivisionOperators.Add(@"\");
        VbModulusOperators.AddRange(VbIntegerDivisionOperators);
        VbModulusOperators.AddRange(["Mod", "%"]);
        AdditiveOperators.AddRange(MultiplicativeOperators);
        AdditiveOperators.AddRange(["+", "-"]);
        ShiftOperators.AddRange(AdditiveOperators);
        // The shift level includes ">>>" in every mode, so an operand taken at shift precedence or
        // looser walks past it as well.
        ShiftOperators.AddRange(["<<", ">>", ">>>"]);
        RelationalOperators.AddRange(ShiftOperators);
        RelationalOperators.AddRange(["<", "<=", ">", ">="]);
        EqualityOperators.AddRange(RelationalOperators);
        // From here on a VB target adds its word operators at each level: "<>", "Is" and "IsNot"
        // for equality, "And", "Or" and "Xor" for bitwise, "AndAlso" and "OrElse" for logical; the
        // C-style forms stay in those lists as well.
        if (App.IsVbTarget)
            EqualityOperators.AddRange(["==", "!=", "<>", "Is", "IsNot"]);
        else
            EqualityOperators.AddRange(["==", "!="]);
        BitwiseOperators.AddRange(EqualityOperators);
        if (App.IsVbTarget)
            BitwiseOperators.AddRange(["&", "|", "^", "And", "Or", "Xor"]);
        else
            BitwiseOperators.AddRange(["&", "|", "^"]);
        LogicalOperators.AddRange(BitwiseOperators);
        // LogicalOperators is the widest list: it contains the whole chain from UnaryOperators
        // through BitwiseOperators, so LogicalOrHigher, which GetRightOperand infers for a plain
        // '=' and the ternary helpers pass explicitly, crosses all of them.
        if (App.IsVbTarget)
            LogicalOperators.AddRange(["&&", "||", "AndAlso", "OrElse"]);
        else
            LogicalOperators.AddRange(["&&", "||"]);
    }

    /// <summary>
    /// Characters ContainsOperator looks for; a statement holding any one of them, even a lone '='
    /// or '?', counts as containing an operator.
    /// </summary>
    private static readonly char[] OperatorChars = ['=', '/', '<', '>', '+', '*', '-', '^', '~', '&', '|', '\\', '?', '!'];

    /// <summary>
    /// Empties the memo filled by GetPrecedingOperand; until this runs, the static dictionary keeps
    /// every entry added for the life of the process.
    /// </summary>
    public static void ClearCache()
    {
        OperandCache.Clear();
    }
    /// <summary>
    /// Tests a type name against DotNetCollectionTypes through TypeMatcher.Matches: a full name
    /// such as "System.Collections.Generic.List" matches, and so does a bare name like "List"
    /// unless its entry requires the full name, as IList and IDictionary do. The comparison is
    /// exact, so a name still carrying type arguments, such as "List&lt;int&gt;", does not match.
    /// </summary>
    public static bool IsDotNetCollectionType(string typeName)
    {
        // A C++ target writes namespaces with "::", so "System::Collections::Generic::Dictionary"
        // is rewritten with dots before it is compared with the dotted entries.
        if (App.IsCppTarget)
            typeName = typeName.Replace("::", ".");

        foreach (TypeMatcher opType in DotNetCollectionTypes)
        {
            if (opType.Matches(typeName))
                return true;
        }

        return false;
    }
    /// <summary>
    /// Same test against the java.util entries; every Java entry accepts its bare name, so
    /// "ArrayList" matches as well as "java.util.ArrayList".
    /// </summary>
    public static bool IsJavaCollectionType(string typeName)
    {
        // Here only the C++-to-Java mode turns "::" into dots.
        if (App.IsCppToJava)
            typeName = typeName.Replace("::", ".");

        foreach (TypeMatcher opType in JavaCollectionTypes)
        {
            if (opType.Matches(typeName))
                return true;
        }

        return false;
    }
    /// <summary>
    /// The Python entries are "list" and "dict"; their simple name equals their full name, so just
    /// those exact strings match.
    /// </summary>
    public static bool IsPythonCollectionType(string typeName)
    {
        foreach (TypeMatcher opType in PythonCollectionTypes)
        {
            if (opType.Matches(typeName))
                return true;
        }

        return false;
    }
    /// <summary>
    /// No "::" rewrite happens here. "std::map" matches exactly; its simple name was computed by
    /// GetSimpleTypeName when the list was built, which yields "map" only if App.IsCppSyntax was
    /// true at that moment, so a bare "map" matches only in that case.
    /// </summary>
    public static bool IsCppCollectionType(string typeName)
    {
        foreach (TypeMatcher opType in CppCollectionTypes)
        {
            if (opType.Matches(typeName))
                return true;
        }

        return false;
    }
    /// <summary>
    /// Runs a chain of textual checks and returns true at the first that passes: boolean literal,
    /// null keyword, arithmetic made only of digits and a few symbols, numeric expression, string
    /// or VB character literal, decimal, hex, octal or binary number, a few well-known constant
    /// members, and finally names the symbol table marks as constant. Example: "(1 + 2) * 3" passes
    /// at the character-set check, while "Color.Red" is true only if Session.Symbols reports it as
    /// a constant.
    /// </summary>
    public static bool IsConstantExpression(string code)
    {
        // Trimming first lets the exact comparisons below, such as the one with Keywords.Null,
        // ignore surrounding spaces.
        code = code.Trim();

        if (CodeText.IsBooleanLiteral(code))
            return true;

        if (code == Keywords.Null)
            return true;

        // HasOtherChars is false when the text holds nothing beyond digits, '.', space, + - * / (
        // ) | and &, so a flag combination of numeric literals such as "1 | 4" is accepted here
        // without further parsing.
        if (!CodeText.HasOtherChars(code, ".0123456789 +-*/()|&"))
            return true;

        if (CodeText.IsNumericExpression(code))
            return true;

        if (CodeText.IsStringLiteral(code))
            return true;

        if (App.IsVbSyntax && CodeText.IsVbCharLiteral(code))
            return true;

        if (Numbers.IsNumber(code))
            return true;

        if (Numbers.IsHex(code))
            return true;

        if (Numbers.IsOctal(code))
            return true;

        if (Numbers.IsBinary(code))
            return true;

        // Outside VB-target mode a dotted name ending in Missing.Value, Type.Missing or
        // IntPtr.Zero is accepted by its ending alone, so "System.Reflection.Missing.Value" passes
        // without a symbol lookup.
        if (!App.IsVbTarget && code.IndexOf('.') > -1)
        {
            if (TextUtil.EndsWithText(code, "Missing.Value") || TextUtil.EndsWithText(code, "Type.Missing") || TextUtil.EndsWithText(code, "IntPtr.Zero"))
                return true;
        }
        
        // For a VB target the word Or becomes '|', so "A Or B" takes the same flag-combination
        // path as "A | B" below.
        if (App.IsVbTarget)
            code = CodeText.ReplaceWord(code, "Or", "|", true, true);

        // A '|' combination is constant when each part, split outside brackets, is a constant
        // member; one unknown part makes the whole expression non-constant. Example: "Read |
        // Write" needs both names known to Session.Symbols as constants.
        if (code.IndexOf('|') > -1)
        {
            string[] strs = CodeText.SplitOutsideBrackets(code, '|', false);
            
            foreach (string str in strs)
            {
                if (!IsConstantMember(str.Trim()))
                    return false;
            }
            
            return true;
        }
        
        if (IsConstantMember(code))
            return true;

        return false;
    }

    /// <summary>
    /// Asks Session.Symbols only; literal forms are covered by the earlier checks in
    /// IsConstantExpression.
    /// </summary>
    private static bool IsConstantMember(string code)
    {
        if (Session.Symbols.IsConstant(code))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Finds the start of the operand that ends before the given position.
    /// </summary>
    public static void FindOperandStart(string code, int position, bool stopAtAssignment, out int start)
    {
        // Walks left from position one delimiter at a time. A ')' or ']' is jumped to its opening
        // bracket so a call or index stays in the operand; '=' stops the walk only with
        // stopAtAssignment and only when it is not part of "==", "!=", "<=" or ">="; any other
        // delimiter stops it with start just after it. Example: "y = f(a) + b", position 11,
        // stopAtAssignment: ')' at 7 jumps to '(' at 5, then '=' at 2 is found, and since a space
        // follows it start is 4, the 'f'.
        start = -1;
        int index = position;

        char[] openingDelimiters;
        
        if (stopAtAssignment)
            openingDelimiters = ['(', '[', ']', ')', ',', '?', ':', '{', '}', '='];
        else
            openingDelimiters = ['(', '[', ']', ')', ',', '?', ':', '{', '}'];
        
        int countingStart = index;
        
        // Each pass searches strictly left of countingStart, and countingStart moves to the
        // bracket opening or comparison character just handled, so the loop ends at index 0 or
        // when no delimiter remains.
        while (countingStart > 0 && (index = code.LastIndexOfAny(openingDelimiters, countingStart - 1)) > -1)
        {
            if (App.IsCancelled)
                return;

            if (index >= countingStart)
                break;
            
            // For VB source, a Select keyword found between the delimiter and the current end
            // takes priority: the operand starts right after "Select", or one further when a space
            // follows.
            if (App.IsVbSource)
            {
                int selectIndex = CodeText.IndexOfWord(code, "Select", index, true);
                
                if (selectIndex > -1 && selectIndex < countingStart)
                {
                    int possibleColonIndex = selectIndex + "select".Length;
                    
                    if (code[possibleColonIndex] == ' ')
                    {
                        start = possibleColonIndex + 1;
                        return;
                    }
                    else
                    {
                        start = possibleColonIndex;
                        return;
                    }
                }
            }

            char ch = code[index];

            if (stopAtAssignment && ch == '=')
            {
                // The '=' of a two-character comparison is not an assignment; stepping index back
                // one makes the next search begin before the operator's first character, so "a <=
                // b" is walked past as a whole.
                if (index > 0)
                {
                    if (code[index - 1] == '!' || code[index - 1] == '=' || code[index - 1] == '<' || code[index - 1] == '>')
                    {
                        index--;
                        countingStart = index;
                        continue;
                    }
                }

                // An assignment '=' ends the walk; the operand starts one past it, or two past it
                // when a space follows, so "x = y" yields the index of 'y'. The character after
                // '=' has to exist, which holds whenever position lies beyond the '='.
                if (code[index + 1] == ' ')
                {
                    start = index + 2;
                    return;
                }
                else
                {
                    start = index + 1;
                    return;
                }
            }
            else if (ch == ')' || ch == ']')
            {
                if (ch == ')')
                {
                    int indexStart = Brackets.FindOpening(code, index);

                    // In VB output, parentheses preceded by Function or Sub are a lambda's
                    // parameter list, so the operand starts after the closing ')' and leaves out
                    // the lambda header. Example: in "Function(x) x * 2" the operand begins right
                    // after ")".
                    if (App.IsVbOutput)
                    {
                        string functionString = Identifiers.GetWordBefore(code, indexStart - 1);
                        
                        if (functionString == "Function" || functionString == "Sub")
                        {
                            start = index + 1;
                            return;
                        }
                    }
                        
                    index = indexStart;
                }
                else if (ch == ']')
                    index = Brackets.FindOpening(code, index);

                // A bracket group reaching back to index 0 leaves nothing to its left, so the loop
                // ends and the keyword prefixes below decide the start.
                if (index == 0)
                    break;
                
                countingStart = index;
                continue;
            }

            // Any remaining delimiter, such as '(', '[', ',', '?', ':' or a brace, opens the
            // operand's context; start is the next index, which may hold a space.
            start = index + 1;
            return;
        }

        // Reached when no delimiter bounds the operand. A leading statement keyword is stepped
        // over: start is the leading-whitespace length plus the keyword length plus one for the
        // following space.
        if (App.IsVbSource && CodeText.StartsWithAt(code, 0, "yield return", true, false, false))
        {
            start = code.Length - code.TrimStart().Length + "yield return".Length + 1;
            return;
        }
        
        if (CodeText.StartsWithAt(code, 0, "if", true, false, true))
        {
            start = code.Length - code.TrimStart().Length + "if".Length + 1;
        }
        else if (CodeText.StartsWithAt(code, 0, "else if", true, false, true))
        {
            start = code.Length - code.TrimStart().Length + "else if".Length + 1;
        }
        else if (CodeText.StartsWithAt(code, 0, "return", true, false, true))
        {
            // Example: for "    return x + 1" the leading whitespace is 4 and "return" is 6 long,
            // so start is 4 + 6 + 1 = 11, the 'x'.
            start = code.Length - code.TrimStart().Length + "return".Length + 1;
        }
        else if (CodeText.StartsWithAt(code, 0, "throw", true, false, true))
        {
            start = code.Length - code.TrimStart().Length + "throw".Length + 1;
        }
        else
        {
            // No keyword prefix: the operand starts at the first non-whitespace character.
            start = code.Length - code.TrimStart().Length;
        }
    }

    /// <summary>
    /// Finds the next ':' using CodeText.IndexOfCode, returning -1 when no colon qualifies. In C++
    /// syntax a colon that is half of "::" is passed over, so only a single colon, such as a
    /// ternary's or a label's, is returned.
    /// </summary>
    public static int FindColon(string code, int position)
    {
        if (App.IsCppSyntax)
        {
            // Skip the :: scope operator.
            int index = position;

            while ((index = CodeText.IndexOfCode(code, ':', index + 1)) > -1)
            {
                // When the next character is also ':', index moves to that second colon and the
                // search resumes after it; in "c ? std::max(a, b) : d" the colon before d is
                // returned.
                if ((index + 1 < code.Length) && (code[index + 1] == ':'))
                {
                    index++;
                    continue;
                }
                else
                    break;
            }

            return index;
        }
        else
            return CodeText.IndexOfCode(code, ':', position);
    }

    /// <summary>
    /// This method searches forward for the end of the operand that starts after the given position.
    /// </summary>
    public static void FindOperandEnd(string code, int position, out int end)
    {
        // Walks right from the character after position. '(', '[' and string literals, plus '{'
        // for a C# target, are jumped over as units; the first ']', ')', ',', '}' or ':' outside
        // them, or '{' for other targets, ends the operand at the index before it, and C++ "::" is
        // passed. Example: "f(x, y) + g, z" with position -1: '(' at 1 jumps to ')' at 6, then ','
        // at 11 gives end 10, covering "f(x, y) + g".
        end = -1;
        int index = position;

        char[] openingDelimiters = ['[', '(', ']', ')', ',', '"', '{', '}', ':'];
        int searchingStart = index;

        // The test index > searchingStart stops the loop when IndexOfAny returns -1;
        // searchingStart moves right to the last character consumed by each pass.
        while (code.Length > searchingStart + 1 && (index = code.IndexOfAny(openingDelimiters, searchingStart + 1)) > searchingStart)
        {
            if (App.IsCancelled)
                return;

            char ch = code[index];

            if (App.IsCppSyntax && ch == ':' && index + 1 < code.Length && code[index + 1] == ':')
            {
                // Both colons of "::" are consumed by moving searchingStart to the second one.
                searchingStart = index + 1;
            }
            else
            {
                if (ch == '(' || ch == '[' || ch == '"' || App.IsCSharpTarget && ch == '{')
                {
                    // Brackets jump to their closing partner via Brackets.FindClosing; a string
                    // literal is measured with CodeText.GetStringLiteral on the rest of the text,
                    // and index moves to its last character.
                    if (ch == '(')
                        index = Brackets.FindClosing(code, index);
                    else if (ch == '[')
                        index = Brackets.FindClosing(code, index);
                    else if (ch == '"')
                        index += CodeText.GetStringLiteral(code.Substring(index)).Length - 1;
                    else if (ch == '{')
                        index = Brackets.FindClosing(code, index);

                    // An unmatched bracket or a literal running past the end leaves no usable end,
                    // so the loop stops and the fallback below uses the end of the text.
                    if (index < 0 || index >= code.Length)
                        break;
                    
                    searchingStart = index;
                    continue;
                }

                end = index - 1;
                return;
            }
        }

        // No terminating delimiter: the operand runs to the last character. In VB output a
        // trailing " Then" is left out; for "If a = b Then" (length 13) end is 13 - 5 - 1 = 7, the
        // 'b'.
        if (App.IsVbOutput)
        {
            if (CodeText.EndsWithAt(code, code.Length - 1, " Then", true, true, true))
                end = code.Length - " Then".Length - 1;
            else
                end = code.Length - 1;
        }
        else
            end = code.Length - 1;
    }

    public static void SimplifyNullComparisons(ref string code)
    {
        if (App.IsVbOutput)
        {
            // Handle Nothing.
            if (TextUtil.IndexOfText(code, "Nothing") > -1)
            {
                code = CodeText.ReplaceText(code, "IsNot Nothing = True", "IsNot Nothing", true, false, true);
                code = CodeText.ReplaceText(code, "Is Nothing = True", "Is Nothing", true, false, true);
                code = CodeText.ReplaceText(code, "IsNot Nothing = False", "Is Nothing", true, false, true);
                code = CodeText.ReplaceText(code, "Is Nothing = False", "IsNot Nothing", true, false, true);
            }
        }
        else
        {
            // Handle null.
            if (code.IndexOf('=') > -1 && TextUtil.IndexOfText(code, "null") > -1)
            {
                code = CodeText.ReplaceText(code, "!= null == true", "!= null", true, false, true);
                code = CodeText.ReplaceText(code, "== null == true", "== null", true, false, true);
                code = CodeText.ReplaceText(code, "!= null == false", "== null", true, false, true);
                code = CodeText.ReplaceText(code, "== null == false", "!= null", true, false, true);
            }
        }
    }

    public static int FindNextBraceAtSameDepth(string code, int position)
    {
        int index = position;
        int depth = Brackets.GetDepth(code, position);

        while ((index = CodeText.IndexOfCode(code, '{', index + 1)) > -1)
        {
            if (depth == Brackets.GetDepth(code, index))
            {
                int newIndex = CodeText.IndexOfWord(code, Keywords.New, position + 1, true);
                if (newIndex <= -1 || newIndex >= index || Brackets.GetDepth(code, newIndex) != Brackets.GetDepth(code, index))
                    break;
                
                index = -1;
                break;
            }
        }

        return index;
    }

    public static void RemoveRange(List<string> lines, int first, int last)
    {
        for (int i = first; i <= last; i++)
            lines.RemoveAt(first);
    }

    public static bool IsTernaryAt(string code, int position)
    {
        string startOperator = GetRightOperand(code, position, OperatorGroup.LogicalOrHigher);
        
        if (startOperator.Length > 0)
        {
            int startOperatorIndex = TextUtil.IndexOfText(code, startOperator, position + 1);
            if (startOperatorIndex + startOperator.Length < code.Length)
            {
                if (CodeText.NextNonSpaceChar(code, startOperatorIndex + startOperator.Length) == ':')
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This method detects a ternary expression in a statement.
    /// </summary>
    public static bool TryParseTernary(string code, out int trueIndex, out string trueValue, out int falseIndex, out string falseValue)
    {
        int questionMarkIndex = CodeText.IndexOfCode(code, '?', 0);

        string input1 = GetLeftOperand(code, questionMarkIndex, OperatorGroup.LogicalOrHigher).Trim();
        if (input1.Length > 0)
        {
            if (CodeText.StartsWithAt(code, 0, input1, true, true, true))
            {
                string output1 = GetRightOperand(code, questionMarkIndex, OperatorGroup.LogicalOrHigher).Trim();
                if (output1.Length > 0)
                {
                    int colonIndex = TextUtil.IndexOfText(code, output1, questionMarkIndex + 1);
                    int nextCharIndex = colonIndex + output1.Length;
                    if (nextCharIndex < code.Length)
                    {
                        if (CodeText.NextNonSpaceChar(code, nextCharIndex) == ':')
                        {
                            int wordIndex = code.IndexOf(':', nextCharIndex);
                            string input2 = GetRightOperand(code, wordIndex, OperatorGroup.LogicalOrHigher).Trim();
                            if (input2.Length > 0)
                            {
                                trueIndex = colonIndex;
                                trueValue = output1;
                                falseIndex = TextUtil.IndexOfText(code, input2, wordIndex + 1);
                                falseValue = input2;
                                return true;
                            }
                        }
                    }
                }
            }
        }

        trueIndex = -1;
        trueValue = "";
        falseIndex = -1;
        falseValue = "";

        return false;
    }

    /// <summary>
    /// This method checks whether the text between two positions is enclosed in parentheses.
    /// </summary>
    public static bool IsEnclosedInParens(string code, int start, int end)
    {
        if (start - 1 > 0 && code[start - 1] == '(' && end < code.Length && code[end] == ')')
        {
            if (start - 1 == 0)
                return true;

            char ch = CodeText.PreviousNonSpaceChar(code, start - 2);

            if (!Identifiers.IsIdentifierChar(ch) && ch != ')' && ch != '>')
                return true;
        }
            
        return false;
    }
    
    public static bool IsStandaloneOperand(string code, int start, int end)
    {
        if (start == 0)
            return false;

        char ch = CodeText.PreviousNonSpaceChar(code, start - 1);

        if (end < code.Length)
        {
            if (ch == '(' || ch == '[' || ch == ',')
            {
                char ch2 = CodeText.NextNonSpaceChar(code, end);

                if (ch2 == ',' || ch2 == ')' || ch2 == ']')
                    return true;
            }
        }
        else if (ch == '=')
        {
            int indexOfEqualSign = code.LastIndexOf('=', start - 1);
            
            if (indexOfEqualSign - 1 > 0 && code[indexOfEqualSign - 1] != '=' && code[indexOfEqualSign - 1] != '!')
                return true;
        }
            
        return false;
    }

    public static bool IsLastOperand(string code, int position)
    {
        if (position == -1)
            return false;
            
        if (position == code.TrimEnd([';', ' ']).Length)
            return true;

        if (GetRightOperand(code, position, OperatorGroup.None).Trim().Length == code.Substring(position + 1).TrimStart().TrimEnd([';', ' ']).Length)
            return true;

        return false;
    }

    public static int FindCallParen(string code, int start, string name)
    {
        return FindCallParen(code, start, name, out _);
    }

    public static int FindCallParen(string code, int start, string name, out string typeArguments)
    {
        typeArguments = "";
        int index = start + name.Length;

        if (index < code.Length)
        {
            bool retrieveKeyword = false;
            char nextChar = CodeText.NextNonSpaceChar(code, index);
            if (nextChar == '<')
            {
                int startIndex = code.IndexOf('<', index);
                int lastIndex = Brackets.FindClosingAngle(code, startIndex);
                if (lastIndex == -1)
                    return -1;

                if (lastIndex == code.Length - 1)
                    return -1;

                retrieveKeyword = true;
                typeArguments = code.Substring(startIndex, 1 + lastIndex - startIndex);
                nextChar = CodeText.NextNonSpaceChar(code, lastIndex + 1);
            }

            if (nextChar == '(')
            {
                int parenIndex = code.IndexOf('(', index);
                if (App.IsVbSyntax && !retrieveKeyword)
                {
                    if (CodeText.StartsWithAt(code, parenIndex, "(Of ", false, false, true))
                    {
                        int endParenIndex = Brackets.FindClosing(code, parenIndex);
                        if (endParenIndex == -1)
                            return -1;

                        if (endParenIndex + 1 < code.Length && CodeText.NextNonSpaceChar(code, endParenIndex + 1) == '(')
                        {
                            typeArguments = code.Substring(parenIndex, 1 + endParenIndex - parenIndex);
                            return code.IndexOf('(', endParenIndex + 1);
                        }

                        return -1;
                    }
                    else
                        return parenIndex;
                }

                return parenIndex;
            }

            return -1;
        }
        return -1;
    }

    /// <summary>
    /// This method splits the generic and non-generic types.
    /// </summary>
    public static void SplitGenericType(string type, out string name, out string typeArguments)
    {
        if (App.IsCppSyntax)
            type = type.TrimEnd(['*', ' ']);

        if (TextUtil.EndsWithChar(type, '>'))
        {
            int index = type.IndexOf('<');
            if (index == -1)
            {
                name = type;
                typeArguments = "";
                return;
            }
            name = type.Substring(0, index).TrimEnd();
            typeArguments = type.Substring(index);
            return;
        }
        
        if (App.IsVbSyntax && TextUtil.EndsWithChar(type, ')'))
        {
            int index = type.IndexOf('(');
            if (index == -1)
            {
                name = type;
                typeArguments = "";
                return;
            }
            name = type.Substring(0, index).TrimEnd();
            typeArguments = type.Substring(index);
            return;
        }

        name = type;
        typeArguments = "";
    }
    /// <summary>
    /// This method splits a type into its name, its generic part and its trailing part.
    /// </summary>
    /// <param name="baseType">The type information without the generic or trailing part.</param>
    /// <param name="genericPart">The generic type arguments.</param>
    /// <param name="rest">The trailing brackets or VB method parameters.</param>
    public static void SplitTypeParts(string type, out string baseType, out string genericPart, out string rest)
    {
        genericPart = "";
        rest = "";

        type = type.Trim();
        
        if (type.Length == 0)
        {
            baseType = "";
            return;
        }
        
        if (App.IsVbSyntax && type[type.Length - 1] == ')')
        {
            int endIndex = Brackets.FindMatchingOpening(type, type.Length - 1);
            if (endIndex > -1)
            {
                if (endIndex == 0)
                {
                    baseType = type;
                    return;
                }
                    
                baseType = type.Substring(0, endIndex).TrimEnd();
                
                if (CodeText.StartsWithAt(type, endIndex, "(Of ", true, true, true))
                {
                    int parenIndex = Brackets.FindClosing(type, endIndex);
                    genericPart = type.Substring(endIndex, 1 + parenIndex - endIndex);
                    if (parenIndex < type.Length - 1 && CodeText.NextNonSpaceChar(type, parenIndex + 1) == '(')
                        rest = type.Substring(parenIndex + 1).TrimStart();
                }
                else
                {
                    baseType = type.Substring(0, endIndex).TrimEnd();
                    rest = type.Substring(endIndex);
                }
            }
            else
                baseType = type;
            return;
        }
            
        string str;

        if (type[type.Length - 1] == ']')
        {
            int endIndex = Brackets.FindMatchingOpening(type, type.Length - 1);
            if (endIndex > -1)
            {
                rest = type.Substring(endIndex);
                str = type.Substring(0, endIndex).TrimEnd();
            }
            else
                str = type;
        }
        else
            str = type;

        int lastGreaterThanIndex = str.LastIndexOf('>');
        
        if (lastGreaterThanIndex > 0)
        {
            if (App.IsCppSyntax && str[lastGreaterThanIndex - 1] == '-')
            {
                baseType = str;
                return;
            }

            int startIndex = Brackets.FindOpeningAngle(str, lastGreaterThanIndex);
            
            if (startIndex > -1)
            {
                string mostTypeInfo = str.Substring(0, startIndex).TrimEnd();
                string genericTypeInfo = str.Substring(startIndex);
                genericPart = genericTypeInfo;
                baseType = mostTypeInfo;
            }
            else
                baseType = str;
        }
        else
            baseType = str;
    }
    public static void RemoveSpaceBeforeParen(ref string code)
    {
        int openParenIndex = -1;
        while ((openParenIndex = CodeText.IndexOfCode(code, '(', openParenIndex + 1)) > 1)
        {
            if (code[openParenIndex - 1] != ' ')
            {
                if (App.IsVbTarget && CodeText.EndsWithAt(code.Substring(0, openParenIndex), -1, "Of", false, false, true))
                {
                    code = code.Insert(openParenIndex, " ");
                    openParenIndex++;
                }
            }
            else if (Identifiers.IsLetter(code[openParenIndex - 2]) || char.IsDigit(code[openParenIndex - 2]) || code[openParenIndex - 2] == '_')
            {
                string opString = code.Substring(0, openParenIndex).Trim();
                
                // Keep the space after control statements and operators.
                if (App.IsVbTarget)
                {
                    if (code[openParenIndex - 2] != '$')
                    {
                        switch (opString)
                        {
                            case "If":
                            case "ElseIf":
                            case "Do While":
                            case "While":
                            case "Do Until":
                            case "Loop Until":
                            case "Loop While":
                            case "Using":
                            case "For":
                            case "For Each":
                            case "Select Case":
                            case "Select":
                            case "Case":
                            case "Return":
                            case "Throw":
                            case "Yield":
                                continue;
                        }
                        
                        if (CodeText.EndsWithAt(opString, -1, "In", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "To", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "Step", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "Not", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, "Is", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "IsNot", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "TypeOf", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, "As", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "And", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "AndAlso", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, "Or", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "OrElse", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "Xor", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, "Mod", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, "Of", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, "Where", false, false, false) || 
                            CodeText.EndsWithAt(opString, -1, "Select", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, "Group", false, false, false) || 
                            CodeText.EndsWithAt(opString, -1, "By", false, false, false) || 
                            CodeText.EndsWithAt(opString, -1, "On", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, "Equals", false, false, false))
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    switch (opString)
                    {
                        case "if":
                        case "else if":
                        case "while":
                        case "for":
                        case "switch":
                        case "case":
                        case "catch":
                        case "return":
                        case "throw":
                            continue;
                    }

                    if (TextUtil.EndsWithText(opString, "while"))
                        continue;

                    if (App.IsCSharpTarget)
                    {
                        switch (opString)
                        {
                            case "using":
                            case "foreach":
                            case "lock":
                            case "fixed":
                            case "yield":
                            case "yield return":
                            case "when":
                            case "public":
                            case "protected":
                            case "private":
                            case "internal":
                            case "static":
                            case "readonly":
                            case "virtual":
                            case "override":
                            case "abstract":
                            case "sealed":
                                continue;
                        }

                        if (TextUtil.EndsWithText(opString, " in") || CodeText.EndsWithAt(opString, -1, " as", false, false, true) || CodeText.EndsWithAt(opString, -1, " is", false, false, true) || CodeText.EndsWithAt(opString, -1, " where", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, " select", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, " group", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, " by", false, false, true) || 
                            CodeText.EndsWithAt(opString, -1, " on", false, false, true) ||
                            CodeText.EndsWithAt(opString, -1, " equals", false, false, true))
                        {
                            continue;
                        }
                    }
                    else if (App.IsJavaTarget)
                    {
                        if (opString == "try" || opString == "assert" || CodeText.EndsWithAt(opString, -1, " instanceof", false, false, true))
                            continue;
                    }
                }

                code = code.Remove(openParenIndex - 1, 1);
                openParenIndex--;
            }
        }
    }

    public static bool TransposeAssignment(ref string code, string value, string name, int position)
    {
        if (CodeText.StartsWithAt(code, position, name + "=", true, true, true))
        {
            int wordIndex = TextUtil.IndexOfText(code, name, position);
            code = CodeText.ReplaceAt(code, wordIndex, name.Length + 1, "= " + value + " " + name + " ");
            code = CodeText.ReplaceText(code, " " + name + "  ", " " + name + " ", false, false, true);
            
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// This method puts code blocks using curly braces on lines of their own, if not already on lines of their own.
    /// </summary>
    private static bool ExpandBraces(string code, List<string> lines, ref int lineIndex, string comment)
    {
        if (CodeText.IndexOfCode(code, "{}", 0, false, true) > -1 || CodeText.IndexOfCode(code, "{ }", 0, false, true) > -1)
            return false;

        if (CodeText.IndexOfCode(code, '{', 0) > -1 && (CodeText.IndexOfCode(code, "}}", 0, false, true) > -1 || CodeText.IndexOfCode(code, "} }", 0, false, true) > -1))
        {
            string originalCode = code;
            List<int> insertionIndexes = [];
            
            try
            {
                string indents = CodeText.GetIndent(code);
                int index = -1;
                int countNum = 0;
                int lastIndex = -1;

                while ((index = code.IndexOfAny(['{', '}'], index + 1)) > -1)
                {
                    if (code.Substring(0, index).TrimStart().Length == 0 || CodeText.IsInsideLiteral(code, index))
                        continue;
                    
                    if (code[index] == '{')
                    {
                        bool closingSymbolFound = false;
                        
                        int nextBraceIndex = index;
                        while ((nextBraceIndex = code.IndexOfAny(['{', '}'], nextBraceIndex + 1)) > -1)
                        {
                            if (!CodeText.IsInsideLiteral(code, nextBraceIndex))
                            {
                                if (code[nextBraceIndex] == '}')
                                    closingSymbolFound = true;
                                
                                break;                                
                            }
                        }

                        string previousIndents = CodeText.GetIndentation(countNum);

                        if (closingSymbolFound)
                        {
                            index = nextBraceIndex;
                            lastIndex = nextBraceIndex;
                            
                            if (nextBraceIndex + 1 >= code.Length || CodeText.NextNonSpaceChar(code, nextBraceIndex + 1) != ',')
                                continue;

                            int commaIndex = code.IndexOf(',', nextBraceIndex + 1);

                            if (commaIndex + 1 >= code.Length)
                                continue;

                            code = code.Substring(0, commaIndex + 1) + "\r\n" + indents + previousIndents + code.Substring(commaIndex + 1).TrimStart();
                        }
                        else
                        {
                            countNum++;

                            string newIndents = CodeText.GetIndentation(countNum);
                            
                            if (App.IsVbOutput)
                                code = code.Substring(0, index + 1) + "\r\n" + indents + newIndents + code.Substring(index + 1).TrimStart();
                            else
                                code = code.Substring(0, index).TrimEnd() + "\r\n" + indents + previousIndents + "{\r\n" + indents + newIndents + code.Substring(index + 1).TrimStart();                            
                        
                            index = CodeText.IndexOfCode(code, '{', lastIndex + 1);
                        }
                    }
                    else
                    {
                        countNum--;

                        char nextChar;

                        if (index + 1 < code.Length)
                            nextChar = CodeText.NextNonSpaceChar(code, index + 1);
                        else
                            nextChar = '\0';

                        if (nextChar == ';' || nextChar == ')' || nextChar == '\0')
                        {
                            string closingIndents = CodeText.GetIndentation(countNum - 1);
                            code = code.Substring(0, index).TrimEnd() + "\r\n" + indents + closingIndents + code.Substring(index);
                            break;
                        }
                        else
                        {
                            string closingIndents = CodeText.GetIndentation(countNum);

                            if (nextChar == ',')
                            {
                                int commaIndex = code.IndexOf(',', index + 1);
                                if (commaIndex == code.Length - 1)
                                {
                                    code = code.Substring(0, index).TrimEnd() + "\r\n" + indents + closingIndents + "},";
                                }
                                else
                                {
                                    code = code.Substring(0, index).TrimEnd() + "\r\n" + indents + closingIndents + "},\r\n" + indents + closingIndents + code.Substring(commaIndex + 1).TrimStart();
                                }
                            }
                            else
                            {
                                if (index == code.Length - 1)
                                {
                                    code = code.Substring(0, index).TrimEnd() + "\r\n" + indents + closingIndents + "}";
                                }
                                else
                                {
                                    string remainder = code.Substring(index + 1).TrimStart();
                                    if (TextUtil.StartsWithChar(remainder, '.'))
                                        code = code.Substring(0, index).TrimEnd() + "\r\n" + indents + closingIndents + "}" + remainder;
                                    else
                                        code = code.Substring(0, index).TrimEnd() + "\r\n" + indents + closingIndents + "}\r\n" + indents + closingIndents + remainder;
                                }
                            }
                            
                            index = CodeText.IndexOfCode(code, '}', lastIndex + 1);
                        }
                    }
                    lastIndex = index;
                }

                if (code.Length != originalCode.Length)
                {
                    // Insert the revised statements into the code line by line.

                    string[] splitLines = CodeText.SplitLines(code);

                    for (int n = 0; n < splitLines.Length; n++)
                    {
                        lineIndex++;

                        if (n == splitLines.Length - 1)
                        {
                            if (comment.Length > 0)
                                lines.Insert(lineIndex, splitLines[n] + " " + Comments.Marker + comment);
                            else
                                lines.Insert(lineIndex, splitLines[n]);
                        }
                        else
                        {
                            lines.Insert(lineIndex, splitLines[n]);
                        }

                        insertionIndexes.Add(lineIndex);
                    }

                    return true;
                }
            }
            catch
            {
                if (insertionIndexes.Count > 0)
                {
                    foreach (int insertedIndex in insertionIndexes)
                        lines.RemoveAt(insertedIndex);
                }
            }
        }

        return false;
    }

    public static bool ExpandInitializer(string code, List<string> lines, ref int lineIndex, string comment)
    {
        int index = CodeText.IndexOfCode(code, '{', 0);
        if (index > -1)
        {
            int index2 = Brackets.FindClosing(code, index);
            if (index2 > -1)
            {
                if (App.IsCSharpTarget && CodeText.EndsWithAt(code, index - 1, "is", true, false, true))
                    return false;

                if (App.IsCSharpSource)
                {
                    // Check for LINQ.
                    string str1 = code.Substring(0, index).TrimEnd();
                    if (TextUtil.EndsWithText(str1, "on new") || TextUtil.EndsWithText(str1, "equals new"))
                        return false;
                    
                    if (CodeText.StartsWithAt(code, index2 + 1, " into ", false, true, true))
                        return false;
                }

                // Expand a multiple initialization statement.
                // var str = new string[6] { "1", "2", "3", "4", "5", "6" };

                string multipleElement = Brackets.GetContents(code, index);

                if (multipleElement.Length > 0)
                {
                    string[] str2 = CodeText.SplitOutsideBrackets(multipleElement, ',', false);
                    if (str2.Length > 1)
                    {
                        // Check for "new Point { X = 283, Y = 400 }" or "new ClassName { VariableName = VariableValue }"
                        if (CodeText.StartsWithAt(str2[0], 0, Keywords.New + " ", true, true, true) || 
                            (App.IsVbSource && (CodeText.EndsWithAt(code, index - 1, "With", true, false, true) || CodeText.IndexOfCode(str2[0], '=', 0) > -1))
                            || (App.IsCSharpSource && CodeText.IndexOfCode(str2[0], '=', 0) > -1))
                        {
                            // Prepare for the transformation.
                            string str3 = code.Substring(index2).TrimStart();
                            string str4 = CodeText.GetIndent(code);

                            // Insert the statements.
                            lineIndex++;
                            lines.Insert(lineIndex, code.Substring(0, index).TrimEnd());
                            lineIndex++;
                            lines.Insert(lineIndex, str4 + "{");

                            for (int n3 = 0; n3 < str2.Length; n3++)
                            {
                                lineIndex++;
                                if (n3 < str2.Length - 1)
                                    lines.Insert(lineIndex, str4 + CodeFormat.Indent + str2[n3].Trim() + ",");
                                else
                                    lines.Insert(lineIndex, str4 + CodeFormat.Indent + str2[n3].Trim());
                            }

                            lineIndex++;
                            lines.Insert(lineIndex, str4 + str3);
                            return true;
                        }
                    }
                }
            }
        }

        return ExpandBraces(code, lines, ref lineIndex, comment);
    }

    /// <summary>
    /// This method searches for a string within a list of strings.
    /// </summary>
    /// <param name="text">A string to be searched.</param>
    /// <param name="start">This is the index to start searching from.</param>
    /// <param name="range">This denotes the range.</param>
    /// <returns>Returns a bool if the value was found.</returns>
    public static bool FindStatement(List<string> lines, string text, int start, int range, bool exactMatch, bool startsWith, out int foundIndex)
    {
        int count = 0;

        for (int i = start; i < lines.Count; i++)
        {
            string str2 = lines[i].Trim();
            count++;

            if (count > range)
                break;

            if (str2.Length == 0 || TextUtil.StartsWithText(str2, Comments.LinePrefix))
                continue;

            if (!startsWith)
            {
                Comments.Split(ref str2, out _);
            }

            if (App.IsCSharpTarget || App.AllowsDoubleSuffix)
            {
                // Strip off leading attributes.

                if ((exactMatch || startsWith) && TextUtil.StartsWithChar(str2, '[') && !TextUtil.StartsWithChar(text, '['))
                {
                    int offset = str2.IndexOf('[');
                    int parenIndex = Brackets.FindClosing(str2, offset);
                    if (parenIndex > -1)
                    {
                        if (parenIndex == str2.Length - 1)
                        {
                            str2 = "";
                            continue;
                        }

                        str2 = str2.Substring(parenIndex + 1);
                    }
                }
            }
            
            if (exactMatch)
            {
                if (App.IsVbTarget)
                {
                    if (CodeText.EqualsIgnoreCase(str2, text))
                    {
                        foundIndex = i;
                        return true;
                    }
                }
                else if (str2.Length == text.Length && str2 == text)
                {
                    foundIndex = i;
                    return true;
                }
            }
            else if (startsWith)
            {
                if (CodeText.StartsWithAt(str2, 0, text, false, false, !App.IsVbTarget))
                {
                    foundIndex = i;
                    return true;
                }
            }
            else if (CodeText.IndexOfCode(str2, text, 0, false, !App.IsVbTarget) > -1)
            {
                foundIndex = i;
                return true;
            }
        }
        
        foundIndex = -1;
        return false;
    }
    public static void SpaceAssignment(ref string code, string name)
    {
        if (code.IndexOf('=') > -1 && TextUtil.IndexOfText(code, name) > -1)
        {
            code = CodeText.ReplaceText(code, name + " =", name + " = ", true, false, true);
            code = CodeText.ReplaceText(code, name + "=", name + " = ", true, false, true);
            code = CodeText.ReplaceText(code, name + " =  ", name + " = ", true, false, true);
            code = CodeText.ReplaceText(code, name + " = =", name + " ==", true, false, true);
            code = CodeText.ReplaceText(code, name + " = >", name + " =>", true, false, true);
            code = CodeText.ReplaceText(code, name + " ==", name + " == ", true, false, true);
            code = CodeText.ReplaceText(code, name + " ==  ", name + " == ", true, false, true);
        }
    }
    public static void CompactAssignment(ref string code, string name)
    {
        if (code.IndexOf('=') > -1 && TextUtil.IndexOfText(code, name) > -1)
        {
            code = CodeText.ReplaceText(code, name + " = ", name + "=", true, false, true);
            code = CodeText.ReplaceText(code, name + " =", name + "=", true, false, true);
            code = CodeText.ReplaceText(code, name + "= ", name + "=", true, false, true);
        }
    }
    /// <summary>
    /// This method strips the generic part and the qualifier off a type name.
    /// </summary>
    public static string GetSimpleTypeName(string typeName)
    {
        if (App.IsCppSyntax)
            typeName = typeName.Replace("::", ".");

        if (TextUtil.EndsWithChar(typeName, '>'))
        {
            int index = Brackets.FindOpeningAngle(typeName, typeName.Length - 1);
            if (index > -1)
                typeName = typeName.Substring(0, index).TrimEnd();
        }
        else if (App.IsVbSyntax && TextUtil.EndsWithChar(typeName, ')'))
        {
            int index = Brackets.FindOpening(typeName, typeName.Length - 1);
            if (index > -1)
                typeName = typeName.Substring(0, index).TrimEnd();
        }

        int index2 = typeName.LastIndexOf('.');
        if (index2 > -1)
            return typeName.Substring(index2 + 1);

        return typeName;
    }

    /// <summary>
    /// This method tests whether an expression assigns a value to an identifier.
    /// </summary>
    public static bool IsAssignmentExpression(string code)
    {
        if (code.Length > 0 && code[0] == '(')
            code = code.Substring(1).TrimStart();

        string identifier = Identifiers.GetTypeName(code, 0);

        if (Identifiers.IsIdentifier(identifier))
        {
            int index = TextUtil.IndexOfText(code, identifier) + identifier.Length;

            if (CodeText.StartsWithAt(code, index, '=', true))
            {
                int index2 = code.IndexOf('=', index);

                if (code[index2 + 1] != '=')
                    return true;
            }
        }

        return false;
    }

    public static bool FindConditionalBranch(List<string> lines, int start)
    {
        return FindConditionalBranch(lines, start, out _, out _);
    }

    /// <summary>
    /// This method searches for the #else or #elif of the current conditional compilation block.
    /// </summary>
    /// <param name="start">This is the starting point to search.</param>
    /// <param name="elseIndex">The index where the #else is located.</param>
    /// <param name="elifIndex">The index where the #elif is located.</param>
    public static bool FindConditionalBranch(List<string> lines, int start, out int elseIndex, out int elifIndex)
    {
        elseIndex = -1;
        elifIndex = -1;
        int count = 0;

        int index = start;

        if (App.IsVbSyntax)
        {
            for (; index < lines.Count; index++)
            {
                string str2 = lines[index].Trim();
                if (TextUtil.StartsWithChar(str2, '#'))
                {
                    if (TextUtil.StartsWithText(str2, "#If") || TextUtil.StartsWithText(str2, "#if"))
                    {
                        count++;
                    }
                    else if (TextUtil.StartsWithText(str2, "#End If") || TextUtil.StartsWithText(str2, "#endif"))
                    {
                        if (count == 0)
                            return false;

                        count--;
                    }
                    else if (count == 0)
                    {
                        if (TextUtil.StartsWithText(str2, "#ElseIf") || TextUtil.StartsWithText(str2, "#elif"))
                        {
                            elifIndex = index;
                            return true;
                        }
                        else if (TextUtil.StartsWithText(str2, "#Else") || TextUtil.StartsWithText(str2, "#else"))
                        {
                            elseIndex = index;
                            return true;
                        }
                    }
                }
            }
        }
        else
        {
            while (index < lines.Count)
            {
                string str2 = TextUtil.RemoveWhitespace(lines[index]);
                
                if (TextUtil.StartsWithChar(str2, '#'))
                {
                    if (TextUtil.StartsWithText(str2, "#if"))
                    {
                        count++;
                    }
                    else if (TextUtil.StartsWithText(str2, "#endif"))
                    {
                        if (count == 0)
                            return false;

                        count--;
                    }
                    else if (count == 0)
                    {
                        if (TextUtil.StartsWithText(str2, "#else"))
                        {
                            elseIndex = index;
                            return true;
                        }
                        else if (TextUtil.StartsWithText(str2, "#elif"))
                        {
                            elifIndex = index;
                            return true;
                        }
                    }
                }

                index++;
            }
        }
        
        return false;
    }

    public static int FindEndIf(List<string> lines, int start)
    {
        int count = 1;

        for (int i = start + 1; i < lines.Count; i++)
        {
            string str2 = lines[i].Trim();
            
            if (App.IsVbTarget)
            {
                if (CodeText.StartsWithAt(str2, 0, "#If", false, false, false))
                {
                    count++;
                    continue;
                }
                else if (CodeText.StartsWithAt(str2, 0, "#End If", false, false, false))
                {
                    count--;

                    if (count == 0)
                        return i;

                    continue;
                }
            }
            else if (App.IsVbSource || App.IsVbInput)
            {
                if (TextUtil.StartsWithText(str2, "#If") || TextUtil.StartsWithText(str2, "#if"))
                {
                    count++;
                    continue;
                }
                else if (TextUtil.StartsWithText(str2, "#End If") || TextUtil.StartsWithText(str2, "#endif"))
                {
                    count--;

                    if (count == 0)
                        return i;

                    continue;
                }
            }
            else if (TextUtil.StartsWithText(str2, "#if"))
            {
                count++;
                continue;
            }
            else if (TextUtil.StartsWithText(str2, "#endif"))
            {
                count--;

                if (count == 0)
                    return i;
            }
        }

        return -1;
    }

    public static int FindNextCodeLine(List<string> lines, int start)
    {
        for (int n = start; n < lines.Count; n++)
        {
            if (lines[n].Trim().Length > 0 && !CodeText.StartsWithAt(lines[n], 0, Comments.LinePrefix, true, true, true) && lines[n] != "ignore")
                return n;
        }

        return -1;
    }

    public static int FindNextNonEmptyLine(List<string> lines, int start)
    {
        for (int n = start; n < lines.Count; n++)
        {
            if (lines[n].Trim().Length > 0 && lines[n] != "ignore")
                return n;
        }

        return -1;
    }

    public static int FindNextStatementLine(List<string> lines, int start, bool skipAlternatives = true)
    {
        for (int n = start; n < lines.Count; n++)
        {
            string str3 = lines[n].Trim();

            if (str3.Length > 0 && !TextUtil.StartsWithText(str3, Comments.LinePrefix) && lines[n] != "ignore")
            {
                if (str3[0] != '#')
                    return n;

                if (skipAlternatives)
                {
                    if (App.IsVbSyntax)
                    {
                        if (TextUtil.StartsWithText(str3, "#Else") || TextUtil.StartsWithText(str3, "#else") || TextUtil.StartsWithText(str3, "#elif"))
                        {
                            int count3 = 0;

                            while (n + 1 < lines.Count)
                            {
                                n++;

                                if (CodeText.StartsWithAt(lines[n], 0, "#If", true, true, true) || CodeText.StartsWithAt(lines[n], 0, "#if", true, true, true))
                                {
                                    count3++;
                                }
                                else if (CodeText.StartsWithAt(lines[n], 0, "#End If", true, true, true) || CodeText.StartsWithAt(lines[n], 0, "#endif", true, true, true))
                                {
                                    if (count3 == 0)
                                        break;

                                    count3--;
                                }
                            }
                        }
                    }
                    else if (TextUtil.StartsWithText(TextUtil.RemoveWhitespace(str3), "#else") || TextUtil.StartsWithText(TextUtil.RemoveWhitespace(str3), "#elif"))
                    {
                        int count3 = 0;

                        while (n + 1 < lines.Count)
                        {
                            n++;

                            if (TextUtil.StartsWithText(TextUtil.RemoveWhitespace(lines[n]), "#if"))
                            {
                                count3++;
                            }
                            else if (TextUtil.StartsWithText(TextUtil.RemoveWhitespace(lines[n]), "#endif"))
                            {
                                if (count3 == 0)
                                    break;

                                count3--;
                            }
                        }
                    }
                }
            }
        }

        return -1;
    }

    public static int FindPreviousCodeLine(List<string> lines, int start)
    {
        for (int n = start; n > -1; n--)
        {
            string str = lines[n].Trim();
            if (str.Length > 0 && !TextUtil.StartsWithText(str, Comments.LinePrefix) && lines[n] != "ignore")
            {
                if (App.IsVbTarget)
                    return n;

                if (TextUtil.EndsWithText(str, "*/"))
                    return -1;

                return n;
            }
        }

        return -1;
    }

    public static int FindPreviousStatementLine(List<string> lines, int start)
    {
        for (int n = start; n > -1; n--)
        {
            string str3 = lines[n].Trim();

            if (str3.Length > 0 && !TextUtil.StartsWithText(str3, Comments.LinePrefix) && lines[n] != "ignore")
            {
                if (App.IsVbTarget)
                {
                    if (str3[0] != '#')
                        return n;
                }
                else
                {
                    if (TextUtil.EndsWithText(str3, "*/"))
                        return -1;

                    if (str3[0] != '#')
                        return n;
                }
            }
        }

        return -1;
    }

    public static bool WrapForMemberAccess(ref string code, ref int start, ref int openIndex, out int wrapStart, out int wrapEnd)
    {
        wrapStart = -1;
        wrapEnd = -1;

        int closeIndex = Brackets.FindClosing(code, openIndex);
        
        if (closeIndex == -1 || closeIndex == code.Length - 1)
            return false;
        
        if (start > 0 && CodeText.PreviousNonSpaceChar(code, start - 1) == '(' && CodeText.NextNonSpaceChar(code, closeIndex + 1) == ')')
        {
            int endParenIndex = code.IndexOf(')', closeIndex + 1); 

            if (endParenIndex < code.Length - 1 && code[endParenIndex + 1] == '.')
            {
                wrapStart = code.LastIndexOf('(', start - 1);
                wrapEnd = endParenIndex;
                return true;
            }
        }
        else if (code[closeIndex + 1] == '.')
        {
            code = code.Insert(closeIndex, ")");
            code = code.Insert(start, "(");
            wrapStart = start;
            wrapEnd = closeIndex + 2;
            start++;
            openIndex++;
            return true;
        }
            
        return false;
    }

    public static void ExpandEmptyInitializer(ref string code, int indentLevel)
    {
        if (indentLevel > 1)
        {
            // Empty initialization statement has braces directly after the initialization code.
            bool ends = CodeText.EndsWithAt(code, -1, ';', true);

            if (TextUtil.EndsWithText(TextUtil.RemoveWhitespace(code), "{}" + (ends ? ";" : "")))
            {
                int lastOpenIndex = code.LastIndexOf('{');
                code = code.Substring(0, lastOpenIndex) + CodeText.Repeat(indentLevel, "{") + CodeText.Repeat(indentLevel, "}") + (ends ? ";" : "");
            }
        }
    }

    public static bool ContainsOperator(string code)
    {
        Literals.Mask(ref code);

        if (code.Trim().IndexOfAny(OperatorChars) > -1)
            return true;

        return false;
    }

    public static string GetComparisonBefore(string code, int position)
    {
        string prevInput = code.Substring(0, position).TrimEnd();

        if (prevInput.Length > 0)
        {
            if (TextUtil.EndsWithText(prevInput, "=="))
                return "==";

            if (TextUtil.EndsWithText(prevInput, "<="))
                return "<=";

            if (TextUtil.EndsWithChar(prevInput, '<'))
                return "<";

            if (TextUtil.EndsWithText(prevInput, ">="))
                return ">=";

            if (TextUtil.EndsWithChar(prevInput, '>'))
            {
                if (Brackets.FindOpeningAngle(code, code.LastIndexOf('>', position - 1)) == -1)
                    return ">";
            }
            else if (TextUtil.EndsWithText(prevInput, "!="))
                return "!=";
        }

        return "";
    }

    public static string GetOperatorAt(string code, int position, out bool isComparison)
    {
        isComparison = false;

        if (position < code.Length)
        {
            char ch = CodeText.NextNonSpaceChar(code, position);
            string inValue = code.Substring(position).TrimStart();

            if (ch == '=')
            {
                int nextIndex = code.IndexOf('=', position) + 1;
                if (CodeText.NextNonSpaceChar(code, nextIndex) == '=')
                {
                    isComparison = true;
                    return "==";
                }

                return "=";
            }

            if (ch == '!' && TextUtil.StartsWithText(inValue, "!="))
            {
                isComparison = true;
                return "!=";
            }

            if (ch == '<')
            {
                int operatorIndex = code.IndexOf('<', position) + 1;
                char nextChar = CodeText.NextNonSpaceChar(code, operatorIndex);
                if (nextChar == '=')
                {
                    isComparison = true;
                    return "<=";
                }

                if (nextChar != '<')
                {
                    isComparison = true;
                    return "<";
                }
            }
            else if (ch == '>')
            {
                int operatorIndex = code.IndexOf('>', position) + 1;
                char nextChar = CodeText.NextNonSpaceChar(code, operatorIndex);
                if (nextChar == '=')
                {
                    isComparison = true;
                    return ">=";
                }

                if (nextChar != '>')
                {
                    isComparison = true;
                    return ">";
                }
            }
            else
            {
                if (ch == '+' && TextUtil.StartsWithText(inValue, "+="))
                    return "+=";

                if (ch == '-' && TextUtil.StartsWithText(inValue, "-="))
                    return "-=";

                if (ch == '*' && TextUtil.StartsWithText(inValue, "*="))
                    return "*=";

                if (ch == '/' && TextUtil.StartsWithText(inValue, "/="))
                    return "/=";

                if (ch == '|' && TextUtil.StartsWithText(inValue, "|="))
                    return "|=";

                if (ch == '&' && TextUtil.StartsWithText(inValue, "&="))
                    return "&=";
            }
        }

        return "";
    }

    public static string CompactDirective(string code)
    {
        while (CodeText.StartsWithAt(code, 0, "# ", true, true, true))
            code = CodeText.ReplaceText(code, "# ", "#", false, false, true);

        return code;
    }

    /// <summary>
    /// This method gets the operand to the left of a certain index.
    /// </summary>
    /// <param name="opIndex">The index of an operator.</param>
    /// <param name="group">Denotes a narrower search for certain operators.</param>
    public static string GetLeftOperand(string code, int opIndex, OperatorGroup group = OperatorGroup.None)
    {
        if (opIndex <= 0)
            return "";

        bool isPow = false;

        if (group == OperatorGroup.None)
        {
            if (opIndex >= code.Length)
            {
                group = OperatorGroup.UnaryOps;
            }
            else if (code[opIndex] == '*' || code[opIndex] == '/')
            {
                group = OperatorGroup.MultiplicativeOrHigher;
            }
            else if (code[opIndex] == '%')
            {
                if (App.IsVbTarget)
                    group = OperatorGroup.VBModulusOrHigher;
                else
                    group = OperatorGroup.MultiplicativeOrHigher;
            }
            else if (App.IsVbTarget && code[opIndex] == '\\')
            {
                group = OperatorGroup.VBIntegerDivisionOrHigher;
            }
            else if (App.IsVbOutput && code[opIndex] == '\\')
            {
                group = OperatorGroup.MultiplicativeOrHigher;
            }
            else if (code[opIndex] == '+' && (opIndex + 1 >= code.Length || code[opIndex + 1] != '+'))
            {
                group = OperatorGroup.AdditiveOrHigher;
            }
            else if (App.IsCppSyntax && code[opIndex] == '-' && opIndex + 1 < code.Length && code[opIndex + 1] == '>')
            {
                group = OperatorGroup.None;
            }
            else if (code[opIndex] == '-' && (opIndex + 1 >= code.Length || code[opIndex + 1] != '-'))
            {
                group = OperatorGroup.AdditiveOrHigher;
            }
            else if (code[opIndex] == '&' && opIndex + 1 < code.Length)
            {
                if (code[opIndex + 1] == '&')
                    group = OperatorGroup.LogicalOrHigher;
                else
                    group = OperatorGroup.BitwiseOrHigher;
            }
            else if (code[opIndex] == '|' && opIndex + 1 < code.Length)
            {
                if (code[opIndex + 1] == '|')
                    group = OperatorGroup.LogicalOrHigher;
                else
                    group = OperatorGroup.BitwiseOrHigher;
            }
            else if (code[opIndex] == '^' && (opIndex + 1 >= code.Length || code[opIndex + 1] != '^'))
            {
                isPow = true;
                group = OperatorGroup.BitwiseOrHigher;
            }
            else if (code[opIndex] == '=' && opIndex + 1 < code.Length)
            {
                if (code[opIndex + 1] == '=')
                    group = OperatorGroup.EqualityOrHigher;
                else
                    group = OperatorGroup.LogicalOrHigher;
            }
            else if (code[opIndex] == '!' && opIndex + 1 < code.Length && code[opIndex + 1] == '=')
            {
                group = OperatorGroup.EqualityOrHigher;
            }
            else if (code[opIndex] == '<' && opIndex + 1 < code.Length)
            {
                if (code[opIndex + 1] == '<')
                    group = OperatorGroup.BitShiftsOrHigher;
                else if (App.IsVbSyntax && code[opIndex + 1] == '>')
                    group = OperatorGroup.EqualityOrHigher;
                else
                    group = OperatorGroup.RelationalOrHigher;

            }
            else if (code[opIndex] == '>' && opIndex + 1 < code.Length)
            {
                if (code[opIndex + 1] == '>')
                    group = OperatorGroup.BitShiftsOrHigher;
                else
                    group = OperatorGroup.RelationalOrHigher;
            }
        }
        else if (code[opIndex] == '^' && (opIndex + 1 >= code.Length || !(code[opIndex + 1] == '^')))
        {
            isPow = true;
        }

        var testChar = CodeText.PreviousNonSpaceChar(code, opIndex - 1);

        switch (testChar)
        {
            case ')':
            case ']':
            case '}':
            case var ch when char.IsDigit(ch):
            case '"':
            case '\'':
            case var letter when Identifiers.IsLetter(letter):
            case '_':
            case '>':
                break;
            default:
                return "";
        }
        
        bool unsignedWordFound = false;
        int strIndex = opIndex;
        int index = -1;
        char lastMark = '\0';

        while (true)
        {
            strIndex = code.LastIndexOf(testChar, strIndex - 1);

            if (testChar == ')')
            {
                strIndex = Brackets.FindOpening(code, strIndex);
                
                if (strIndex == -1)
                    return "";

                if (SkipOperatorBackward(code, group, isPow, ref strIndex))
                {
                    if (strIndex < 0)
                    {
                        index = 0;
                        break;
                    }
                    
                    lastMark = code[strIndex];
                    goto End;
                }

                lastMark = '(';
                goto End;
            }

            if (testChar == ']')
            {
                strIndex = Brackets.FindMatchingOpening(code, strIndex);
                if (strIndex == -1)
                    return "";

                lastMark = '[';
                goto End;
            }

            if (testChar == '}')
            {
                strIndex = Brackets.FindOpening(code, strIndex);
                if (strIndex == -1)
                    return "";

                lastMark = '{';
                goto End;
            }

            if (testChar == '.')
            {
                lastMark = testChar;
                goto End;
            }

            if (App.IsCppSyntax && testChar == ':')
            {
                if (strIndex - 1 > -1 && code[strIndex - 1] == ':')
                {
                    lastMark = ':';
                    strIndex--;
                    goto End;
                }

                index = strIndex + 1;
                break;
            }

            if (testChar == '>')
            {
                if (App.IsVbSyntax && strIndex - 1 > -1 && code[strIndex - 1] == '<')
                {
                    index = strIndex + 1;
                    break;
                }

                if (App.IsCppSyntax && strIndex - 1 > 0 && code[strIndex - 1] == '-')
                {
                    lastMark = '-';
                    strIndex--;
                }

                if ((App.IsJavaToCpp || App.IsJavaToVb || App.IsJavaToCSharp) && strIndex - 1 > 0 && code[strIndex - 1] == '-')
                {
                    lastMark = '-';
                    strIndex--;
                    goto End;
                }
                
                if (!App.IsJavaToCpp && !App.IsJavaToVb && strIndex - 1 > 0 && code[strIndex - 1] == '=')
                {
                    lastMark = '=';
                    strIndex--;
                    goto End;
                }

                int lessThanIndex;
                if ((lessThanIndex = Brackets.FindOpeningAngle(code, strIndex)) > -1)
                {
                    strIndex = lessThanIndex;
                    lastMark = '<';
                    goto End;
                }

                index = strIndex + 1;
                break;
            }

            if (Identifiers.IsLetter(testChar) || testChar == '_' || char.IsDigit(testChar))
            {
                string str2 = Identifiers.GetIdentifierBefore(code, strIndex);

                if (char.IsDigit(testChar) && str2.Length > 0 && char.IsDigit(str2[0]))
                {
                    str2 = Numbers.GetNumberBefore(code.Substring(0, strIndex + 1));
                }
                else if (lastMark != '.' && lastMark != '\0' && lastMark != '[')
                {
                    if (!App.IsCppSyntax || (lastMark != ':' && lastMark != '-'))
                    {
                        if (!App.IsCppSyntax || lastMark != '<' || (str2 != "static_cast" && str2 != "dynamic_cast"))
                        {
                            // The identifier is a keyword followed by the operand.
                            if (Keywords.IsKeyword(str2) && str2 != Keywords.This && str2 != Keywords.Base && str2 != Keywords.Null && str2 != Keywords.True && str2 != Keywords.False && !Keywords.IsTypeName(str2))
                            {
                                index = strIndex + 2;
                                break;
                            }
                        }
                    }
                }

                strIndex = strIndex - str2.Length + 1;

                if (SkipOperatorBackward(code, group, isPow, ref strIndex))
                {
                    if (strIndex < 0)
                    {
                        index = 0;
                        break;
                    }
                    
                    lastMark = code[strIndex];
                }
                else
                {
                    unsignedWordFound = true;
                    lastMark = code[strIndex];
                }
                
                if ((str2.Length > 0 && str2[0] == '.') || (App.IsCppSyntax && str2.Length > 2 && str2.Substring(0, 2) == "::"))
                {
                    unsignedWordFound = false;
                }
            }
            else if (testChar == '"')
            {
                string str2 = CodeText.GetStringLiteralBackward(code.Substring(0, strIndex + 1));
                strIndex = strIndex - str2.Length + 1;
                if (SkipOperatorBackward(code, group, isPow, ref strIndex))
                {
                    if (strIndex > code.Length - 1)
                    {
                        index = code.Length - 1;
                        break;
                    }
                    
                    lastMark = code[strIndex];
                    goto End;
                }

                index = strIndex;
                break;
            }
            else if (testChar == '\'')
            {
                int validTextIndex = CodeText.FindCharLiteralStart(code, strIndex);
                
                if (validTextIndex <= -1)
                    goto End;

                strIndex = validTextIndex;

                if (SkipOperatorBackward(code, group, isPow, ref strIndex))
                {
                    if (strIndex > code.Length - 1)
                    {
                        index = code.Length - 1;
                        break;
                    }
                    
                    lastMark = code[strIndex];
                    goto End;
                }

                index = validTextIndex;
                break;
            }
            else
            {
                index = strIndex + 1;
                if (code[index] == ' ')
                    index++;
                
                break;
            }

            End:
            if (strIndex == 0)
            {
                index = strIndex;
                break;
            }
            testChar = CodeText.PreviousNonSpaceChar(code, strIndex - 1);
            if (testChar == 0)
            {
                index = strIndex;
                break;
            }
            
            if (unsignedWordFound)
            {
                if (Identifiers.IsLetter(testChar) || testChar == '_')
                {
                    if (testChar == 'w' && CodeText.EndsWithAt(code, strIndex - 1, Keywords.New, true, true, true))
                    {
                        index = strIndex - 1 - Keywords.New.Length;
                        break;
                    }
                    
                    index = strIndex;
                    break;
                }
                
                if (testChar == ')')
                {
                    if (!App.IsVbOutput)
                        goto End2;
                        
                    int closingSubOrFunctionParen = code.LastIndexOf(')', strIndex - 1);
                    if (closingSubOrFunctionParen > -1)
                    {
                        int openParenIndex = Brackets.FindOpening(code, closingSubOrFunctionParen);
                        
                        if (openParenIndex > -1 && (CodeText.EndsWithAt(code, openParenIndex - 1, "Function", true, true, true) || 
                            CodeText.EndsWithAt(code, openParenIndex - 1, "Sub", true, true, true)))
                        {
                            index = strIndex;
                            break;
                        }
                    }

                    goto End2;
                }

                if (testChar is ']' or '}' or '>')
                {
                    index = strIndex;
                    break;
                }
                
                End2:
                unsignedWordFound = false;
            }
        }

        if (index > -1)
        {
            if (code[index] == '(' && group == OperatorGroup.None)
            {
                string str2 = code.Substring(index, opIndex - index);
                int parenIndex = Brackets.FindClosing(str2, 0);
                if (parenIndex > -1 && parenIndex < str2.TrimEnd().Length - 1 && str2[parenIndex + 1] != '.' && str2[parenIndex + 1] != '[' && str2[parenIndex + 1] != '(' && (!App.IsCppSyntax || str2[parenIndex + 1] != ':') && (!App.IsCppSyntax || str2[parenIndex + 1] != '-'))
                    return str2.Substring(parenIndex + 1);
            }
            return code.Substring(index, opIndex - index);            
        }

        return "";
    }

    /// <summary>
    /// This method gets the operand to the right of a certain index.
    /// </summary>
    public static string GetRightOperand(string code, int opIndex, OperatorGroup group = OperatorGroup.None)
    {
        if (opIndex == code.Length - 1)
            return "";

        bool isPow = false;

        if (group == OperatorGroup.None)
        {
            if (opIndex < 0)
            {
                group = OperatorGroup.UnaryOps;
            }
            else if (code[opIndex] == '!' || code[opIndex] == '~')
            {
                group = OperatorGroup.UnaryOps;
            }
            else if (code[opIndex] == '*' || code[opIndex] == '/')
            {
                group = OperatorGroup.MultiplicativeOrHigher;
            }
            else if (code[opIndex] == '%')
            {
                if (App.IsVbTarget)
                    group = OperatorGroup.VBModulusOrHigher;
                else
                    group = OperatorGroup.MultiplicativeOrHigher;
            }
            else if (App.IsVbTarget && code[opIndex] == '\\')
            {
                group = OperatorGroup.VBIntegerDivisionOrHigher;
            }
            else if (App.IsVbOutput && code[opIndex] == '\\')
            {
                group = OperatorGroup.MultiplicativeOrHigher;
            }
            else if ((code[opIndex] == '+' && (opIndex <= 0 || (code[opIndex - 1] != '+'))) || 
                     (code[opIndex] == '-' && (opIndex <= 0 || (code[opIndex - 1] != '-'))))
            {
                group = OperatorGroup.AdditiveOrHigher;
            }
            else if (code[opIndex] == '&' && opIndex > 0)
            {
                if (code[opIndex - 1] == '&')
                    group = OperatorGroup.LogicalOrHigher;
                else
                    group = OperatorGroup.BitwiseOrHigher;
            }
            else if (code[opIndex] == '|' && opIndex > 0)
            {
                if (code[opIndex - 1] == '|')
                    group = OperatorGroup.LogicalOrHigher;
                else
                    group = OperatorGroup.BitwiseOrHigher;
            }
            else if (code[opIndex] == '^' && (opIndex <= 0 || !(code[opIndex - 1] == '^')))
            {
                isPow = true;
                group = OperatorGroup.BitwiseOrHigher;
            }
            else if (code[opIndex] == '=' && opIndex > 0)
            {
                if (code[opIndex - 1] == '<' || code[opIndex - 1] == '>')
                    group = OperatorGroup.RelationalOrHigher;
                else if (code[opIndex - 1] == '=' || code[opIndex - 1] == '!')
                    group = OperatorGroup.EqualityOrHigher;
                else
                    group = OperatorGroup.LogicalOrHigher;
            }
            else if (code[opIndex] == '<' && opIndex > 0)
            {
                if (code[opIndex - 1] == '<')
                    group = OperatorGroup.BitShiftsOrHigher;
                else
                    group = OperatorGroup.RelationalOrHigher;

            }
            else if (code[opIndex] == '>')
            {
                if (opIndex > 0 && code[opIndex - 1] == '>')
                    group = OperatorGroup.BitShiftsOrHigher;
                else if (App.IsVbSyntax && opIndex > 0 && code[opIndex - 1] == '<')
                    group = OperatorGroup.EqualityOrHigher;
                else if (App.IsCppSyntax && opIndex > 0 && code[opIndex - 1] == '-')
                    group = OperatorGroup.None;
                else
                    group = OperatorGroup.RelationalOrHigher;
            }
            else if (App.IsVbSyntax)
            {
                string inputStr = code.Substring(0, opIndex).TrimEnd();

                if (CodeText.EndsWithAt(inputStr, -1, "And", false, false, true) || 
                    CodeText.EndsWithAt(inputStr, -1, "Or", false, false, true))
                {
                    group = OperatorGroup.BitwiseOrHigher;
                }
                else if (CodeText.EndsWithAt(inputStr, -1, "AndAlso", false, false, true) || 
                         CodeText.EndsWithAt(inputStr, -1, "OrElse", false, false, true))
                {
                    group = OperatorGroup.LogicalOrHigher;
                }
                else if (CodeText.EndsWithAt(inputStr, -1, "Xor", false, false, true))
                {
                    group = OperatorGroup.LogicalOrHigher;
                }
            }
        }
        else if (code[opIndex] == '^' && (opIndex <= 0 || !(code[opIndex - 1] == '^')))
        {
            isPow = true;
        }
        
        // Get the first character
        var testChar = CodeText.NextNonSpaceChar(code, opIndex + 1);

        int ternaryDepth = 0;
        
        switch (testChar)
        {
            case '(':
            case '[':
            case '{':
            case var ch when char.IsDigit(ch):
            case '-':
            case '!':
            case '~':    
            case var letter when Identifiers.IsLetter(letter):
            case '"':
            case '\'':
            case '@':
            case '_':
                break;
            case '&' when App.IsVbSyntax:
            case '&' when App.IsCppSyntax:
                break;
            default:
                return "";
        }

        int index = opIndex;
        int endIndex = -1;
        char lastMark = '\0';
        bool ofParenFound = false;
        bool angleBraceFound = false;
        
        while (true)
        {
            bool ofParenFoundNow = false;
            bool angleBraceFoundNow = false;

            index = code.IndexOf(testChar, index + 1);
            if (testChar == '(')
            {
                if (App.IsVbSyntax)
                {
                    if (CodeText.StartsWithAt(code, index, "(Of ", true, true, true))
                    {
                        ofParenFound = true;
                        ofParenFoundNow = true;
                    }
                }

                index = Brackets.FindClosing(code, index);
                if (index == -1)
                    return "";

                if (App.IsCSharpSource)
                {
                    // Check for a LINQ clause.
                    if (index + 1 < code.Length)
                    {
                        string inputStr = code.Substring(index + 1).TrimStart();

                        if (CodeText.StartsWithAt(inputStr, 0, "where", false, false, false) || 
                            CodeText.StartsWithAt(inputStr, 0, "select", false, false, false) || 
                            CodeText.StartsWithAt(inputStr, 0, "join", false, false, false) || 
                            CodeText.StartsWithAt(inputStr, 0, "group", false, false, false) || 
                            CodeText.StartsWithAt(inputStr, 0, "order by", false, false, false) || 
                            CodeText.StartsWithAt(inputStr, 0, "let", false, false, false))
                        {
                            endIndex = index;
                            goto End2;
                        }
                        
                        if (CodeText.StartsWithAt(inputStr, 0, "from", false, false, false))
                        {
                            if (inputStr.Length <= "from".Length || CodeText.NextNonSpaceChar(inputStr, "from".Length) != '{')
                            {
                                endIndex = index;
                                goto End2;
                            }
                        }
                    }
                }

                if (SkipOperatorForward(code, group, isPow, ref index))
                {
                    if (index < code.Length)
                        lastMark = code[index];
                }
                else
                    lastMark = ')';
            }
            else if (testChar == '[')
            {
                index = Brackets.FindClosingSquare(code, index);
                if (index == -1)
                    return "";

                if (SkipOperatorForward(code, group, isPow, ref index))
                {
                    if (index < code.Length)
                        lastMark = code[index];
                }
                else
                    lastMark = ']';
                
                if (App.IsCSharpSyntax && CodeText.StartsWithAt(code, index + 1, " as ", false, true, true))
                {
                    index = index + " as ".Length;
                    string typeName = Identifiers.GetTypeName(code, index);
                    if (typeName.Length > 0)
                        index = index + typeName.Length;
                }
                else if (App.IsPythonTarget && CodeText.StartsWithAt(code, index + 1, " in ", false, true, true))
                {
                    index = index + " in ".Length;
                    string typeName = Identifiers.GetTypeName(code, index);
                    if (typeName.Length > 0)
                        index = index + typeName.Length;
                }
                else if (App.IsPythonTarget && CodeText.StartsWithAt(code, index + 1, " not in ", false, true, true))
                {
                    index = index + " not in ".Length;
                    string typeName = Identifiers.GetTypeName(code, index);
                    if (typeName.Length > 0)
                        index = index + typeName.Length;
                }
                else if (App.IsPythonTarget && CodeText.StartsWithAt(code, index + 1, " is not ", false, true, true))
                {
                    index = index + " is not ".Length;
                    string typeName = Identifiers.GetTypeName(code, index);
                    if (typeName.Length > 0)
                        index = index + typeName.Length;
                }
                else if ((App.IsCSharpSyntax || App.IsPythonTarget) && CodeText.StartsWithAt(code, index + 1, " is ", false, true, true))
                {
                    index = index + " is ".Length;
                    string typeName = Identifiers.GetTypeName(code, index);
                    if (typeName.Length > 0)
                        index = index + typeName.Length;
                }
                else if (App.IsJavaSyntax && CodeText.StartsWithAt(code, index + 1, " instanceof ", false, true, true))
                {
                    index = index + " instanceof ".Length;
                    string typeName = Identifiers.GetTypeName(code, index);
                    if (typeName.Length > 0)
                        index = index + typeName.Length;
                }
            }
            else if (testChar == '{')
            {
                index = Brackets.FindClosing(code, index);
                if (index == -1)
                    return "";
                if (SkipOperatorForward(code, group, isPow, ref index))
                {
                    if (index < code.Length)
                        lastMark = code[index];
                }
                else
                    lastMark = '}';
            }
            else
            {
                int closingIndex;
                if (testChar == '<')
                {
                    if ((closingIndex = Brackets.FindClosingAngle(code, index)) > -1)
                    {
                        angleBraceFound = true;
                        angleBraceFoundNow = true;
                        index = closingIndex;
                        lastMark = '>';
                        goto End;
                    }
                }

                if (testChar == '.')
                    lastMark = testChar;
                else if (lastMark == 0 && (testChar == '-' || testChar == '+'))
                {
                    lastMark = testChar;
                    goto End;
                }
                else if (lastMark == 0 && (testChar == '!' || testChar == '~'))
                {
                    lastMark = testChar;
                    goto End;
                }
                else if (Identifiers.IsLetter(testChar) || testChar == '_' || (testChar == '@' && (lastMark == 0 || lastMark == '.')))
                {
                    string str2 = code.Substring(index);
                    
                    if (TextUtil.StartsWithText(str2, Keywords.New + " "))
                        index = index + (Keywords.New + " ").Length;
                    else if (App.IsVbTarget && TextUtil.StartsWithTextIgnoreCase(str2, "Await "))
                        index = index + "Await ".Length;
                    else if (App.IsVbSource && TextUtil.StartsWithText(str2, "Await "))
                        index = index + "await ".Length;
                    else if ((App.IsCSharpSource || App.IsCSharpTarget) && TextUtil.StartsWithText(str2, "await "))
                        index = index + "await ".Length;
                    else if (App.IsCSharpTarget && TextUtil.StartsWithText(str2, "throw " + Keywords.New + " "))
                        index = index + ("throw " + Keywords.New + " ").Length;
                    else if (App.IsVbSyntax && (TextUtil.StartsWithText(str2, "From {") || TextUtil.StartsWithText(str2, "From{")))
                    {
                        int braceIndex = code.IndexOf('{', index);
                        int closingBraceIndex = Brackets.FindClosing(code, braceIndex);
                        if (closingBraceIndex > -1)
                        {
                            endIndex = closingBraceIndex;
                            goto End2;
                        }
                    }
                    else if (App.IsVbSyntax && TextUtil.StartsWithText(str2, "AddressOf "))
                        index = index + "AddressOf ".Length;
                    else if (App.IsVbSyntax && TextUtil.StartsWithText(str2, "TypeOf "))
                        index = index + "TypeOf ".Length;
                    else if (lastMark == ']' || (angleBraceFound && lastMark == '>') || (ofParenFound && lastMark == ')'))
                    {
                        endIndex = index - 1;
                        if (code[endIndex] != ' ')
                            goto End2;

                        endIndex--;
                        goto End2;
                    }
                    
                    string str3 = Identifiers.GetTypeName(code, index);

                    if (lastMark == ')')
                    {
                        if (Keywords.IsKeyword(str3) && str3 != Keywords.This && str3 != Keywords.Base && str3 != Keywords.Null && str3 != Keywords.True && str3 != Keywords.False)
                        {
                            endIndex = index - 1;
                            if (code[endIndex] != ' ')
                                goto End2;

                            endIndex--;
                            goto End2;
                        }

                        // Check for a LINQ query clause.
                        if (App.IsCSharpSource || App.IsVbSource)
                        {
                            int fromIndex = CodeText.IndexOfWord(code, "from", 0, true);
                            if (fromIndex == -1)
                                fromIndex = CodeText.IndexOfWord(code, "From", 0, true);
                            
                            if (fromIndex > -1 && fromIndex < index && (CodeText.StartsWithAt(code, index, "orderby", true, false, true) || CodeText.StartsWithAt(code, index, "Order By", true, false, true) || Keywords.IsLinqOperator(str3) || Keywords.IsSequenceMethod(str3)))
                            {
                                endIndex = index - 1;
                                if (code[endIndex] != ' ')
                                    goto End2;

                                endIndex--;
                                goto End2;
                            }
                        }
                    }

                    index = index + str3.Length - 1;

                    if (index + 1 < code.Length)
                    {
                        if (CodeText.NextNonSpaceChar(code, index + 1) == '<')
                        {
                            int index3 = code.IndexOf('<', index + 1);

                            if (App.IsVbSyntax)
                            {
                                if (index3 + 1 >= code.Length || CodeText.NextNonSpaceChar(code, index3 + 1) != '>')
                                {
                                    closingIndex = Brackets.FindClosingAngle(code, index3);
                                    if (closingIndex > -1)
                                    {
                                        index = closingIndex;
                                        lastMark = '>';
                                    }
                                }
                            }
                            else
                            {
                                closingIndex = Brackets.FindClosingAngle(code, index3);
                                if (closingIndex > -1)
                                {
                                    index = closingIndex;
                                    lastMark = '>';
                                }
                            }
                        }
                        else if (App.IsCSharpSyntax && CodeText.StartsWithAt(code, index + 1, " as ", false, true, true))
                        {
                            index = index + " as ".Length;
                            str3 = Identifiers.GetTypeName(code, index);
                            if (str3.Length > 0)
                                index = index + str3.Length;
                        }
                        else if (App.IsPythonTarget && CodeText.StartsWithAt(code, index + 1, " in ", false, true, true))
                        {
                            index = index + " in ".Length;
                            str3 = Identifiers.GetTypeName(code, index);
                            if (str3.Length > 0)
                                index = index + str3.Length;
                        }
                        else if (App.IsPythonTarget && CodeText.StartsWithAt(code, index + 1, " not in ", false, true, true))
                        {
                            index = index + " not in ".Length;
                            str3 = Identifiers.GetTypeName(code, index);
                            if (str3.Length > 0)
                                index = index + str3.Length;
                        }
                        else if (App.IsPythonTarget && CodeText.StartsWithAt(code, index + 1, " is not ", false, true, true))
                        {
                            index = index + " is not ".Length;
                            str3 = Identifiers.GetTypeName(code, index);
                            if (str3.Length > 0)
                                index = index + str3.Length;
                        }
                        else if ((App.IsCSharpSyntax || App.IsPythonTarget) && CodeText.StartsWithAt(code, index + 1, " is ", false, true, true))
                        {
                            index = index + " is ".Length;
                            str3 = Identifiers.GetTypeName(code, index);
                            if (str3.Length > 0)
                                index = index + str3.Length;
                        }
                        else if (App.IsJavaSyntax && CodeText.StartsWithAt(code, index + 1, " instanceof ", false, true, true))
                        {
                            index = index + " instanceof ".Length;
                            str3 = Identifiers.GetTypeName(code, index);
                            if (str3.Length > 0)
                                index = index + str3.Length;
                        }
                    }

                    if (SkipOperatorForward(code, group, isPow, ref index))
                    {
                        if (index < code.Length)
                            lastMark = code[index];
                    }
                    else if (index + 1 < code.Length)
                    {
                        char nextChar = CodeText.NextNonSpaceChar(code, index + 1);
                        
                        if (App.IsCppSyntax && group == OperatorGroup.None)
                        {
                            if (nextChar == '&' || nextChar == '*')
                            {
                                endIndex = index;
                                goto End2;
                            }
                        }
                        
                        if (Identifiers.IsTerminator(nextChar))
                        {
                            endIndex = index;
                            goto End2;
                        }
                        
                        lastMark = code[index];
                    }
                }
                else if (testChar == '0' && index < code.Length - 1 && char.ToUpper(code[index + 1]) == 'X')
                {
                    index += Numbers.GetHexLength(code.Substring(index)) - 1;

                    if (index + 1 < code.Length && code[index + 1] == '.')
                    {
                        lastMark = code[index];
                        testChar = '.';
                        continue;
                    }

                    if (index + 1 < code.Length && (ternaryDepth > 0 || (group == OperatorGroup.LogicalOrHigher && CodeText.NextNonSpaceChar(code, index + 1) == '?'))) {}
                    else if (SkipOperatorForward(code, group, isPow, ref index))
                    {
                        if (index < code.Length)
                            lastMark = code[index];
                    }
                    else
                    {
                        endIndex = index;
                        goto End2;
                    }
                }
                else if ((App.IsVbSyntax || App.IsCppSyntax) && testChar == '&' && index + 1 < code.Length && code[index + 1] != '&')
                {
                    bool newIndexFound = false;
                    
                    if (App.IsVbSyntax)
                    {
                        int valLength;
                        
                        if (char.ToUpper(code[index + 1]) == 'H')
                            valLength = Numbers.GetVbHexLength(code.Substring(index));
                        else if (char.ToUpper(code[index + 1]) == 'O')
                            valLength = Numbers.GetVbOctalLength(code.Substring(index));
                        else if (char.ToUpper(code[index + 1]) == 'B')
                            valLength = Numbers.GetVbBinaryLength(code.Substring(index));
                        else
                            valLength = -1;

                        if (valLength <= 0)
                        {
                            if (App.IsCppSyntax)
                                goto handleOtherAmpersand;

                            endIndex = index - 1;
                            if (code[endIndex] != ' ')
                                goto End2;

                            endIndex--;
                            goto End2;
                        }

                        newIndexFound = true;
                        index += valLength - 1;
                        
                        if (index + 1 < code.Length && code[index + 1] == '.')
                        {
                            lastMark = code[index];
                            testChar = '.';
                            continue;
                        }

                        if (index + 1 < code.Length && (ternaryDepth > 0 || (group == OperatorGroup.LogicalOrHigher && CodeText.NextNonSpaceChar(code, index + 1) == '?'))) {}
                        else if (SkipOperatorForward(code, group, isPow, ref index))
                        {
                            if (index < code.Length)
                                lastMark = code[index];
                        }
                        else
                        {
                            endIndex = index;
                            goto End2;
                        }
                    }

                    handleOtherAmpersand:
                    
                    if (App.IsCppSyntax && !newIndexFound)
                    {
                        string str3 = Identifiers.GetTypeName(code, index + 1);

                        if (str3.Length > 0)
                        {
                            if (index == opIndex + 1 || code.Substring(opIndex + 1, index - opIndex - 1) == " " || Session.Symbols.IsVariable(str3))
                            {
                                if (index < code.Length)
                                    lastMark = code[index];
                                
                                index++;
                                goto End;
                            }
                        }

                        if (index == 0)
                            return "";
                        
                        endIndex = index - 1;
                        
                        if (code[endIndex] != ' ')
                            goto End2;

                        endIndex--;
                        goto End2;
                    }
                }
                else if (char.IsDigit(testChar) || ((testChar == '-' || testChar == '+') && (lastMark == 0 || lastMark == '=' || lastMark == '<' || lastMark == '>')))
                {
                    // This is the beginning of a number.
                    index += Numbers.GetNumber(code.Substring(index)).Length - 1;

                    if (index + 1 < code.Length && code[index + 1] == '.')
                    {
                        testChar = '.';
                        lastMark = code[index];
                        continue;
                    }
                    
                    if (index + 1 < code.Length && (ternaryDepth > 0 || (group == OperatorGroup.LogicalOrHigher && CodeText.NextNonSpaceChar(code, index + 1) == '?'))) { }
                    else if (SkipOperatorForward(code, group, isPow, ref index))
                    {
                        if (index < code.Length)
                            lastMark = code[index];
                    }
                    else
                    {
                        endIndex = index;
                        goto End2;
                    }
                }
                else if (testChar == '"')
                {
                    index += CodeText.GetStringLiteral(code.Substring(index)).Length - 1;

                    bool newIndexFound = false;
                    
                    if (index + 1 < code.Length)
                    {
                        if (App.IsVbSyntax && char.ToUpper(code[index + 1]) == 'C')
                            index++;
                        
                        if (index + 1 < code.Length)
                        {
                            if (code[index + 1] == '.')
                                newIndexFound = true;
                            else if (App.IsVbSyntax && code[index + 1] == '(')
                                newIndexFound = true;
                            else if (code[index + 1] == '[')
                                newIndexFound = true;
                            else if (ternaryDepth > 0)
                                newIndexFound = true;
                            else if (group == OperatorGroup.LogicalOrHigher && CodeText.NextNonSpaceChar(code, index + 1) == '?')
                                newIndexFound = true;
                            else if (SkipOperatorForward(code, group, isPow, ref index))
                                newIndexFound = true;
                            else if (App.IsPythonTarget && CodeText.StartsWithAt(code, index + 1, " in ", false, true, true))
                            {
                                newIndexFound = true;
                                index = index + " in ".Length;
                                string str1 = Identifiers.GetTypeName(code, index);
                                if (str1.Length > 0)
                                    index = index + str1.Length;
                            }
                            else if (App.IsPythonTarget && CodeText.StartsWithAt(code, index + 1, " not in ", false, true, true))
                            {
                                newIndexFound = true;
                                index = index + " not in ".Length;
                                string str1 = Identifiers.GetTypeName(code, index);
                                if (str1.Length > 0)
                                    index = index + str1.Length;
                            }
                        }
                    }
                    
                    if (newIndexFound)
                    {
                        if (index < code.Length)
                            lastMark = code[index];
                    }
                    else
                    {
                        endIndex = index;
                        goto End2;
                    }
                }
                else if (testChar == '\'')
                {
                    int validTextIndex = CodeText.FindCharLiteralEnd(code, index);

                    if (validTextIndex <= -1)
                        goto End;

                    index = validTextIndex;

                    if (index + 1 < code.Length && code[index + 1] == '.')
                    {
                        testChar = '.';
                        lastMark = code[index];
                        continue;
                    }
                    
                    if (index + 1 < code.Length && (ternaryDepth > 0 || (group == OperatorGroup.LogicalOrHigher && CodeText.NextNonSpaceChar(code, index + 1) == '?'))) { }
                    else if (SkipOperatorForward(code, group, isPow, ref index))
                    {
                        if (index < code.Length)
                            lastMark = code[index];
                    }
                    else
                    {
                        endIndex = index;
                        goto End2;
                    }
                }
                else if (testChar == '?' && group == OperatorGroup.LogicalOrHigher)
                {
                    ternaryDepth++;
                    index = code.IndexOf('?', index);

                    if (index < code.Length)
                        lastMark = code[index];
                }
                else if (testChar == ':' && ternaryDepth > 0)
                {
                    ternaryDepth--;
                    index = code.IndexOf(':', index);

                    if (index < code.Length)
                        lastMark = code[index];
                }
                else if (App.IsCppSyntax && testChar == ':' && index + 1 < code.Length && code[index + 1] == ':')
                {
                    lastMark = ':';
                    index++;
                }
                else if (App.IsCppSyntax && testChar == '-' && index + 1 < code.Length && code[index + 1] == '>')
                {
                    lastMark = '>';
                    index++;
                }
                else if ((App.IsJavaToCpp || App.IsJavaToVb || App.IsJavaToCSharp) && testChar == '-' && index + 1 < code.Length && code[index + 1] == '>')
                {
                    lastMark = '>';
                    index++;
                }
                else if (!App.IsJavaToCpp && !App.IsJavaToVb && testChar == '=' && index + 1 < code.Length && code[index + 1] == '>')
                {
                    lastMark = '>';
                    index++;
                }
                else
                {
                    endIndex = index - 1;
                    if (code[endIndex] != ' ')
                        goto End2;

                    endIndex--;
                    goto End2;
                }
            }

            End:
            if (index >= code.Length - 1)
            {
                endIndex = code.Length - 1;
                goto End2;
            }

            if (!ofParenFoundNow)
                ofParenFound = false;

            if (!angleBraceFoundNow)
                angleBraceFound = false;

            testChar = CodeText.NextNonSpaceChar(code, index + 1);
            
            if (testChar == 0)
                break;
        }

        endIndex = index;
        
        End2:
        if (endIndex > -1)
            return code.Substring(opIndex + 1, endIndex - opIndex);

        return "";
    }

    private static bool SkipOperatorForward(string code, OperatorGroup group, bool isPow, ref int index)
    {
        if (group == OperatorGroup.None)
            return false;

        if (index + 1 < code.Length)
        {
            List<string> operators = GetOperators(group);
            
            if (operators != null)
            {
                string inputStr = code.Substring(index + 1).TrimStart();

                foreach (string op in operators)
                {
                    if (isPow && op == "|")
                        continue;
                
                    if (CodeText.StartsWithAt(inputStr, 0, op, false, false, true))
                    {
                        if (op == "!" && TextUtil.StartsWithText(inputStr, "!="))
                            continue;

                        if (op == "*" && TextUtil.StartsWithText(inputStr, "*="))
                            continue;

                        if (op == "/" && TextUtil.StartsWithText(inputStr, "/="))
                            continue;

                        if (App.IsVbSyntax && op == "\\" && TextUtil.StartsWithText(inputStr, "\\="))
                            continue;

                        if (op == "%" && TextUtil.StartsWithText(inputStr, "%="))
                            continue;

                        if (op == "+" && (TextUtil.StartsWithText(inputStr, "++") || TextUtil.StartsWithText(inputStr, "+=")))
                            continue;
                        
                        if ((App.IsJavaToCpp || App.IsJavaToVb || App.IsJavaToCSharp) && op == "-" && TextUtil.StartsWithText(inputStr, "->"))
                            continue;
                        
                        if (op == "-" && (TextUtil.StartsWithText(inputStr, "--") || TextUtil.StartsWithText(inputStr, "-=")))
                            continue;

                        if (op == "<" && (TextUtil.StartsWithText(inputStr, "<<") || TextUtil.StartsWithText(inputStr, "<=")))
                            continue;

                        if (App.IsVbTarget && op == "<" && TextUtil.StartsWithText(inputStr, "<>"))
                            continue;

                        if (op == ">" && (TextUtil.StartsWithText(inputStr, ">>") || TextUtil.StartsWithText(inputStr, ">=")))
                            continue;

                        if (op == "&" && (TextUtil.StartsWithText(inputStr, "&=") || TextUtil.StartsWithText(inputStr, "&&")))
                            continue;

                        if (op == "|" && (TextUtil.StartsWithText(inputStr, "|=") || TextUtil.StartsWithText(inputStr, "||")))
                            continue;

                        if (op == "^" && TextUtil.StartsWithText(inputStr, "^="))
                            continue;

                        if (op == "=" && TextUtil.StartsWithText(inputStr, "=="))
                            continue;

                        int searchValueIndex = TextUtil.IndexOfText(code, op, index + 1);
                        index = searchValueIndex + op.Length - 1;
                        return true;
                    }
                }
            }
        }
        
        return false;
    }

    private static bool SkipOperatorBackward(string code, OperatorGroup group, bool isPow, ref int index)
    {
        if (group == OperatorGroup.None)
            return false;

        if (index > 0)
        {
            List<string> operators = GetOperators(group);

            if (operators != null)
            {
                string prevInput = code.Substring(0, index).TrimEnd();

                foreach (string op in operators)
                {
                    if (isPow && op == "|")
                        continue;
                
                    if (CodeText.EndsWithAt(prevInput, -1, op, false, false, true))
                    {
                        if (op == "=")
                        {
                            if (TextUtil.EndsWithText(prevInput, "!=") || TextUtil.EndsWithText(prevInput, "+=") || TextUtil.EndsWithText(prevInput, "-=") || TextUtil.EndsWithText(prevInput, "*=") || TextUtil.EndsWithText(prevInput, "/=") || 
                                (App.IsVbSyntax && TextUtil.EndsWithText(prevInput, "\\=")) || TextUtil.EndsWithText(prevInput, "&=") || TextUtil.EndsWithText(prevInput, "|=") || TextUtil.EndsWithText(prevInput, "^=") || TextUtil.EndsWithText(prevInput, "<=") || 
                                TextUtil.EndsWithText(prevInput, ">=") || TextUtil.EndsWithText(prevInput, "%="))
                                continue;
                        }
                        else if (op == "+" && TextUtil.EndsWithText(prevInput, "++") || op == "-" && TextUtil.EndsWithText(prevInput, "--") || op == "<" && TextUtil.EndsWithText(prevInput, "<<") || op == ">" && TextUtil.EndsWithText(prevInput, ">>") ||
                                 (App.IsVbTarget && op == ">" && TextUtil.EndsWithText(prevInput, "<>")) || op == ">" && Brackets.FindOpeningAngle(prevInput, prevInput.Length - 1) > -1 || op == "&" && TextUtil.EndsWithText(prevInput, "&&") || op == "|" && TextUtil.EndsWithText(prevInput, "||"))
                            continue;

                        int opIndex = TextUtil.LastIndexOfText(code, op, index);

                        // Avoid returning a pointer's star location.
                        if (App.IsCppTarget && op == "*")
                        {
                            string str1 = code.Substring(0, opIndex).TrimEnd();
                            
                            if (TextUtil.EndsWithChar(str1, '>'))
                            {
                                int index1 = Brackets.FindOpeningAngle(str1, str1.Length - 1);

                                if (index1 > -1 && index1 > 0 && Identifiers.IsIdentifier(str1.Substring(0, index1).TrimEnd()))
                                    continue;
                            }
                        }
                        
                        index = opIndex;
                        return true;
                    }
                }
            }
        }
        
        return false;
    }

    private static List<string> GetOperators(OperatorGroup group)
    {
        switch (group)
        {
            case OperatorGroup.UnaryOps:
                return UnaryOperators;
            case OperatorGroup.MultiplicativeOrHigher:
                return MultiplicativeOperators;
            case OperatorGroup.VBIntegerDivisionOrHigher:
                return VbIntegerDivisionOperators;
            case OperatorGroup.VBModulusOrHigher:
                return VbModulusOperators;
            case OperatorGroup.AdditiveOrHigher:
                return AdditiveOperators;
            case OperatorGroup.BitShiftsOrHigher:
                return ShiftOperators;
            case OperatorGroup.RelationalOrHigher:
                return RelationalOperators;
            case OperatorGroup.EqualityOrHigher:
                return EqualityOperators;
            case OperatorGroup.BitwiseOrHigher:
                return BitwiseOperators;
            case OperatorGroup.LogicalOrHigher:
                return LogicalOperators;
            default:
                return null;
        }
    }
    public static bool IsVariableDeclaration(string code)
    {
        code = code.Trim().TrimEnd([';', ' ']);

        if (App.IsVbToCpp)
        {
            if (CodeText.StartsWithAt(code, 0, "Return", false, false, true) || 
                CodeText.StartsWithAt(code, 0, "Throw", false, false, true))
                return false;
        }

        if (CodeText.StartsWithAt(code, 0, "return", false, false, true) || 
            CodeText.StartsWithAt(code, 0, "throw", false, false, true))
            return false;

        if (TextUtil.StartsWithText(code, "break ") || TextUtil.StartsWithText(code, "continue ") || TextUtil.StartsWithText(code, "case ") || (App.IsCppTarget && CodeText.StartsWithAt(code, 0, "delete", true, false, true)))
            return false;

        if (App.IsVbToCpp)
            Literals.MaskVb(ref code);
        else
            Literals.Mask(ref code);

        if (CodeText.IndexOfWord(code, "transient", 0, true) == 0)
            code = code.Substring("transient".Length + 1);

        if (CodeText.IndexOfWord(code, "final", 0, true) == 0)
            code = code.Substring("final".Length + 1);
        
        int equalIndex = CodeText.IndexOfCode(code, '=', 0);
        
        if (equalIndex > -1 && !Brackets.IsInside(code, equalIndex, BracketType.Round))
            code = code.Substring(0, equalIndex).TrimEnd();

        bool isArray;
        string arraySuffix;

        // Handle an array definition statement.
        if (TextUtil.EndsWithChar(code, ']'))
        {
            int openIndex = Brackets.FindMatchingOpening(code, code.Length - 1);
            isArray = true;
            arraySuffix = code.Substring(openIndex).Trim();
            code = code.Substring(0, openIndex).TrimEnd();
        }
        else
        {
            isArray = false;
            arraySuffix = "";
        }

        string firstWord = Identifiers.GetTypeName(code, 0);

        if (firstWord.Length == 0)
            return false;

        string typeName;
        int spaceIndex;

        if (isArray)
        {
            typeName = firstWord + arraySuffix;
            code = CodeText.ReplaceText(code, firstWord, typeName, false, false, true);
            spaceIndex = CodeText.IndexOfCode(code, ' ', 0);
        }
        else if (CodeText.NextNonSpaceChar(code, firstWord.Length) == '[')
        {
            int openIndex = code.IndexOf('[');
            int closeIndex = Brackets.FindClosingSquare(code, openIndex);

            if (closeIndex > -1)
            {
                typeName = code.Substring(0, 1 + closeIndex);
                spaceIndex = CodeText.IndexOfCode(code, ' ', closeIndex);
            }
            else
                return false;
        }
        else
        {
            typeName = firstWord;
            spaceIndex = CodeText.IndexOfCode(code, ' ', 0);
        }

        if (spaceIndex != typeName.Length)
            return false;

        string name = Identifiers.GetIdentifier(code, spaceIndex + 1);
        
        if (CodeText.IndexOfCode(code, ' ', spaceIndex + 1) == -1)
        {
            // string s | bool b
            if (code == typeName + " " + name)
                return true;

            // ex. x, y
            if (TextUtil.StartsWithText(code, typeName + " " + name + ","))
                return true;
            
            return false;
        }

        if (TextUtil.StartsWithText(code, typeName + " " + name + " ="))
            return true;
        
        if (TextUtil.StartsWithText(code, typeName + " " + name + ",") || TextUtil.StartsWithText(code, typeName + " " + name + " ,"))
            return true;
        
        return false;
    }
    
    /// <summary>
    /// This method tests whether an input string contains a statement that defines a local variable.
    /// </summary>
    /// <param name="isMemberPointer">This is true when a pointer to a member is used.</param>
    /// <param name="isRValueReference">This is true when an r-value reference is used.</param>
    public static bool IsLocalDeclaration(string code, out bool isMemberPointer, out bool isRValueReference)
    {
        isMemberPointer = false;
        isRValueReference = false;

        code = code.Trim();

        if (App.IsVbInput)
        {
            if (TextUtil.StartsWithText(code, "Return "))
                return false;

            if (code == "Return")
                return false;
        }
        else
        {
            if (!TextUtil.EndsWithChar(code, ';'))
            {
                string text3 = TextUtil.RemoveWhitespace(code);
                
                // Lambda C++ statements end without the ; character.
                if (CodeText.IndexOfCode(text3, "=[", 0, false, true) > -1)
                {
                    if (TextUtil.EndsWithChar(code, ')') || TextUtil.EndsWithChar(code, ']') || TextUtil.EndsWithText(text3, ")mutable") || TextUtil.IndexOfText(text3, ")->") > -1)
                        return true;
                }
                
                return false;
            }

            if (TextUtil.StartsWithText(code, "return "))
                return false;

            if (code == "return" || code == "return;")
                return false;
        }

        if (TextUtil.StartsWithText(code, "goto ") || TextUtil.StartsWithText(code, "throw ") || TextUtil.StartsWithText(code, "else "))
            return false;

        if (App.IsJavaSource && TextUtil.StartsWithText(code, "assert "))
            return false;

        if (CodeText.StartsWithAt(code, 0, "for", false, false, true))
            return false;

        if (CodeText.StartsWithAt(code, 0, "delete", false, false, true))
            return false;
            
        if (App.IsVbInput)
            Literals.MaskVb(ref code);
        else
            Literals.Mask(ref code);

        if (CodeText.StartsWithAt(code, 0, "decltype(", true, true, true))
            return true;

        if (code.TrimEnd([';']) == GetRightOperand(code, -1))
            return false;
        
        Modifiers.RemoveAccessModifiers(ref code);

        if (!App.IsVbOutput && CodeText.StartsWithAt(code, 0, "static ", true, true, true))
            code = code.Substring("static".Length).TrimStart();

        if (CodeText.StartsWithAt(code, 0, "const", false, false, true))
        {
            string str2 = Identifiers.GetTypeName(code, "const".Length);
            
            if (TextUtil.StartsWithText(TextUtil.RemoveWhitespace(code), "const" + str2 + "="))
                return true;
        }

        if (TextUtil.StartsWithChar(code, '*') || TextUtil.StartsWithChar(code, '&'))
            return false;
        
        if (CodeText.StartsWithAt(code, 0, "void", false, false, true))
            return false;

        Modifiers.RemoveInlineSpecifier(ref code);
            
        Modifiers.RemoveConstQualifier(ref code, false);
        Modifiers.RemoveTypeQualifiers(ref code, false, false);

        code = CodeText.ReplaceWord(code, "volatile ", "", false, true);
            
        Modifiers.RemoveCallingConvention(ref code);

        code = CodeText.ReplaceWord(code, "extern ", "", false, true);
        code = CodeText.ReplaceWord(code, "constexpr ", "", false, true);

        if (App.IsVbOutput)
            code = CodeText.ReplaceWord(code, "static ", "", false, true);

        // get the first word (including generic type brackets)
        string str4 = Identifiers.GetTypeName(code, 0);

        if (str4 == "decltype" && CodeText.NextNonSpaceChar(code, str4.Length) == '(')
            return true;

        int index3;

        if (CodeText.NextNonSpaceChar(code, str4.Length) == '[' || TextUtil.StartsWithText(TextUtil.RemoveWhitespace(code.Substring(str4.Length)), "*["))
        {
            int openIndex = code.IndexOf('[');
            int closeIndex = Brackets.FindClosingSquare(code, openIndex);
            
            if (closeIndex > -1)
            {
                if (!Identifiers.IsTerminator(CodeText.NextNonSpaceChar(code, closeIndex + 1)))
                    return false;
                
                index3 = CodeText.IndexOfCode(code, ' ', closeIndex);
            }
            else
                return false;
        }
        else
        {
            // Add space between int and *.
            if (str4.Length + 1 < code.Length)
            {
                if (code[str4.Length] == '&' || code[str4.Length] == '*')
                    code = code.Insert(str4.Length, " ");
            }
                
            index3 = CodeText.IndexOfCode(code, ' ', 0);

            if (index3 != str4.Length)
                return false;
        }

        string str7 = code.Substring(index3 + 1).Trim();
        
        if (TextUtil.StartsWithText(str7, "&&"))
        {
            isRValueReference = true;
            return true;
        }
        else if (TextUtil.IndexOfText(str7, "::*") > -1)
        {
            isMemberPointer = true;
            return true;
        }
        
        str7 = str7.TrimStart('*', '&', ' ');
        
        string str8 = Identifiers.GetIdentifier(str7, 0);

        if (str8.Length == 0)
            return false;

        char nextChar = CodeText.NextNonSpaceChar(str7, str8.Length);
        if (nextChar == '=' || App.IsVbOutput && nextChar == '\0' || !App.IsVbOutput && nextChar == ';' || nextChar == ',' || nextChar == '(' || nextChar == '[')
            return true;

        return false;
    }

    public static bool IsFieldDeclaration(string code, out bool isFunctionPointer)
    {
        isFunctionPointer = false;
        code = code.Trim();

        if (CodeText.StartsWithAt(code, 0, "goto", false, false, true) || 
            CodeText.StartsWithAt(code, 0, "throw", false, false, true) || 
            CodeText.StartsWithAt(code, 0, "await", false, false, true) || 
            CodeText.StartsWithAt(code, 0, "return", false, false, true) || 
            (App.IsVbOutput && CodeText.StartsWithAt(code, 0, "Return", false, false, true)) || 
            CodeText.StartsWithAt(code, 0, "yield", false, false, true) || 
            (App.IsCppTarget && CodeText.StartsWithAt(code, 0, "delete", false, false, true)))
        {
            return false;
        }

        if (TextUtil.StartsWithText(code, "ref readonly "))
            code = code.Substring("ref readonly ".Length);
        else if (TextUtil.StartsWithText(code, "readonly ref "))
            code = code.Substring("readonly ref ".Length);
        else if (TextUtil.StartsWithText(code, "ref "))
            code = code.Substring("ref ".Length);

        if (App.IsVbSource)
            Literals.MaskVb(ref code);
        else
            Literals.Mask(ref code);

        if (CodeText.IndexOfWord(code, "const", 0, true) == 0)
            code = code.Substring("const".Length + 1);

        if (TextUtil.StartsWithChar(code, '('))
        {
            int openIndex = code.IndexOf('(');
            int closeIndex = Brackets.FindClosing(code, openIndex);
            
            if (closeIndex > -1 && closeIndex + 1 < code.Length)
            {
                if (CodeText.NextNonSpaceChar(code, closeIndex + 1) == '=')
                    return false;

                string str1 = Identifiers.GetTypeName(code, closeIndex + 1);

                if (str1.Length > 0)
                {
                    int index1 = TextUtil.IndexOfText(code, str1, closeIndex + 1) + str1.Length;
                    if (index1 + 1 == code.Length || CodeText.NextNonSpaceChar(code, index1) == '=')
                    {
                        isFunctionPointer = true;
                        return true;
                    }
                }
                
                return false;
            }
        }

        string itemType = Identifiers.GetTypeName(code, 0);
        
        int num5;
        string str3;
        int index2;

        if (CodeText.NextNonSpaceChar(code, itemType.Length) == '[')
        {
            int openIndex = code.IndexOf('[');
            int closeIndex = Brackets.FindClosingSquare(code, openIndex);
            
            if (closeIndex > -1)
            {
                str3 = code.Substring(0, 1 + closeIndex);
                index2 = CodeText.IndexOfCode(code, ' ', closeIndex);
            }
            else
                return false;
        }
        else
        {
            str3 = itemType;
            index2 = CodeText.IndexOfCode(code, ' ', 0);
        }

        if (index2 != str3.Length)
            return false;
            
        num5 = CodeText.IndexOfCode(code, '=', index2);
        
        if (num5 > -1 && code[num5 - 1] != ' ')
            code = code.Insert(num5, " ");

        string name = Identifiers.GetIdentifier(code, index2 + 1);

        if (CodeText.IndexOfCode(code, ' ', index2 + 1) == -1)
        {
            if (code.TrimEnd([';']) == str3 + " " + name)
                return true;

            if (TextUtil.StartsWithText(code, str3 + " " + name + ","))
                return true;

            return false;
        }

        if (TextUtil.StartsWithText(code, str3 + " " + name + " ="))
            return true;

        if (TextUtil.StartsWithText(code, str3 + " " + name + ",") || TextUtil.StartsWithText(code, str3 + " " + name + " ,"))
            return true;

        return false;
    }

    public static bool IsParenthesized(string code)
    {
        if (code.Length > 1 && code[0] == '(' && Brackets.FindClosing(code, 0) == code.Length - 1)
            return true;

        return false;
    }

    public static string RemoveOuterParens(string code)
    {
        if (IsParenthesized(code))
            return code.Substring(1, code.Length - 2);

        return code;
    }

    public static bool IsComplexExpression(string code)
    {
        code = code.Trim();
        
        // Exclude identifiers, literal strings / numbers, and method invocations
        if (Identifiers.IsIdentifier(code) || 
            Numbers.IsNumber(code) || 
            (App.IsVbSyntax && CodeText.IsVbCharLiteral(code)) || 
            CodeText.IsStringLiteral(code) || 
            CodeText.IsMethodInvocation(code))
        {
            return false;
        }

        if (IsParenthesized(code.Trim()))
            return false;

        if (TextUtil.EndsWithChar(code, ')'))
        {
            int endParenIndex = Brackets.FindMatchingOpening(code, code.Length - 1);
            
            if (endParenIndex > 0)
            {
                string str2 = code.Substring(0, endParenIndex).Trim();
                
                if (TextUtil.EndsWithChar(str2, '>'))
                {
                    int lessThanIndex = Brackets.FindOpeningAngle(str2, str2.Length - 1);
                    
                    if (lessThanIndex > -1 && Identifiers.IsIdentifier(str2.Substring(0, lessThanIndex).TrimEnd()))
                        return false;
                }
                else if (Identifiers.IsIdentifier(str2))
                {
                    return false;
                }
            }
        }
        else if (TextUtil.EndsWithChar(code, ']'))
        {
            int endBraceIndex = Brackets.FindMatchingOpening(code, code.Length - 1);
            
            if (endBraceIndex > 0 && Identifiers.IsIdentifier(code.Substring(0, endBraceIndex).Trim()))
                return false;
        }

        return true;
    }
    public static string SquareToRoundBrackets(string code)
    {
        if (code.Length > 0)
            return code.Replace('[', '(').Replace(']', ')');

        return code;
    }
    public static string RoundToSquareBrackets(string code)
    {
        if (code.Length > 0)
            return code.Replace('(', '[').Replace(')', ']');

        return code;
    }

    /// <summary>
    /// This method cleans up statements with dangling '.' characters.
    /// </summary>
    public static void RemoveDanglingDots(ref string code)
    {
        int index = -1;

        while ((index = CodeText.IndexOfCode(code, " .", index + 1, false, true)) > 0)
        {
            var testChar = CodeText.PreviousNonSpaceChar(code, index - 1);
            
            if (Identifiers.IsIdentifierChar(testChar) || testChar == ')' || testChar == ']')
            {
                var lastIndex = code.LastIndexOf(testChar, index - 1);
                code = code.Substring(0, lastIndex + 1) + code.Substring(index + 1);
            }
        }

        int index2 = -1;
        while ((index2 = CodeText.IndexOfCode(code, ". ", index2 + 1, false, true)) > 0)
        {
            if (index2 + 2 < code.Length && CodeText.PreviousNonSpaceChar(code, index2 - 1) != '.')
            {
                char testChar = CodeText.NextNonSpaceChar(code, index2 + 2);
                if (Identifiers.IsTerminator(testChar))
                {
                    int num5 = code.IndexOf(testChar, index2 + 2);
                    code = code.Substring(0, index2 + 1) + code.Substring(num5);
                }
            }
        }
    }

    /// <summary>
    /// This method comments out a line that starts with ".." or holds only dots and spaces.
    /// </summary>
    public static bool CommentOutDotsLine(ref string code)
    {
        if (code.Length > 0)
        {
            if (CodeText.StartsWithAt(code, 0, "..", true, true, true) ||
                !CodeText.HasOtherChars(code.Trim(), ". "))
            {
                code = CodeText.GetIndent(code) + Comments.Marker + code.TrimStart();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This method adds an else block around the code statements from the given index.
    /// </summary>
    /// <param name="lines">The code statements read from the input code files.</param>
    public static void AddElseBlock(StringBuilder output, List<string> lines, int lineIndex, string indent)
    {
        Blocks.Normalize(lines, lineIndex);
        
        int num = Blocks.FindEnd(lines, lineIndex);
        if (num == -1)
            return;

        if (App.IsVbOutput)
        {
            output.Append("\r\n" + indent + "Else");
        }
        else if (App.IsPythonTarget)
        {
            output.Append("\r\n" + indent + "else:");
        }
        else
        {
            output.Append("\r\n" + indent + "else");
            output.Append("\r\n" + indent + "{");
        }

        // Indent the inner block of code.
        for (int n = lineIndex; n <= num; n++)
        {
            lines[n] = CodeFormat.Indent + lines[n];
        }

        // Close out the control statement.
        if (App.IsVbTarget)
            lines.Insert(num + 1, indent + "End If");
        else
            lines.Insert(num + 1, indent + "}");
    }

    public static void AddElseBlock(List<string> lines, int lineIndex, string indent)
    {
        Blocks.Normalize(lines, lineIndex);
        int num = Blocks.FindEnd(lines, lineIndex);
        
        if (num == -1)
            return;

        if (App.IsVbTarget)
            lines[lineIndex] = indent + "If " + lines[lineIndex].TrimStart().Substring("ElseIf".Length).TrimStart();
        else
            lines[lineIndex] = indent + "if " + lines[lineIndex].TrimStart().Substring("else if".Length).TrimStart();

        if (App.IsVbTarget)
            lines.Insert(lineIndex, indent + "Else");
        else
            lines.Insert(lineIndex, indent + "else");

        num++;
        
        if (!App.IsVbTarget)
        {
            lines.Insert(lineIndex + 1, indent + "{");
            num++;
        }

        // Indent the inner block of code.
        for (int n = lineIndex + 1; n <= num; n++)
        {
            lines[n] = CodeFormat.Indent + lines[n];
        }

        // Close out the control statement.
        if (App.IsVbTarget)
            lines.Insert(num + 1, indent + "End If");
        else
            lines.Insert(num + 1, indent + "}");
    }

    public static bool TryGetAssignedVariable(string code, int position, out string variable)
    {
        variable = "";
        
        if (position == 0)
            return false;
        
        char testChar = CodeText.PreviousNonSpaceChar(code, position - 1);

        switch (testChar)
        {
            case '=':
            {
                int equalIndex = code.LastIndexOf('=', position - 1);
                if (equalIndex > 0 && code[equalIndex - 1] != '=' && code[equalIndex - 1] != '!' && code[equalIndex - 1] != '<' && code[equalIndex - 1] != '>')
                {
                    string volume1 = GetLeftOperand(code, equalIndex).Trim();
                    if (volume1.Length > 0)
                    {
                        variable = volume1;
                        return true;
                    }
                }

                break;
            }
            case '?':
            {
                int questionIndex = code.LastIndexOf('?', position - 1);
                string condition = GetLeftOperand(code, questionIndex);

                if (condition.Length > 0)
                {
                    int conditionIndex = TextUtil.LastIndexOfText(code, condition, questionIndex - 1);
                    
                    if (CodeText.PreviousNonSpaceChar(code, conditionIndex - 1) == '=')
                    {
                        int equalIndex = code.LastIndexOf('=', conditionIndex - 1);
                        
                        if (equalIndex > 0 && code[equalIndex - 1] != '=' && code[equalIndex - 1] != '!' && code[equalIndex - 1] != '<' && code[equalIndex - 1] != '>')
                        {
                            string volume3 = GetLeftOperand(code, equalIndex).Trim();
                            
                            if (volume3.Length > 0)
                            {
                                variable = volume3;
                                return true;
                            }
                        }
                    }
                }

                break;
            }
            case ':':
            {
                int colonIndex = code.LastIndexOf(':', position - 1);
                string input1 = GetLeftOperand(code, colonIndex);
                
                if (input1.Length > 0)
                {
                    int num = TextUtil.LastIndexOfText(code, input1, colonIndex - 1);
                    if (CodeText.PreviousNonSpaceChar(code, num - 1) == '?')
                    {
                        int num4 = code.LastIndexOf('?', num - 1);
                        string condition = GetLeftOperand(code, num4);
                    
                        if (condition.Length > 0)
                        {
                            int num5 = TextUtil.LastIndexOfText(code, condition, num4 - 1);
                            
                            if (CodeText.PreviousNonSpaceChar(code, num5 - 1) == '=')
                            {
                                int equalIndex = code.LastIndexOf('=', num5 - 1);
                                
                                if (equalIndex > 0 && code[equalIndex - 1] != '=' && code[equalIndex - 1] != '!' && code[equalIndex - 1] != '<' && code[equalIndex - 1] != '>')
                                {
                                    string volume1 = GetLeftOperand(code, equalIndex).Trim();
                                    
                                    if (volume1.Length > 0)
                                    {
                                        variable = volume1;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }

                break;
            }
            default:
                return false;
        }
        return false;
    }

    public static BlockKind GetVbBlockKind(string code)
    {
        string str = code.TrimStart();
        
        if (CodeText.StartsWithAt(str, 0, "If", false, false, true))
            return BlockKind.IfBlock;
        
        if (CodeText.StartsWithAt(str, 0, "ElseIf", false, false, true))
            return BlockKind.ElseIfBlock;
        
        if (CodeText.StartsWithAt(str, 0, "For", false, false, true))
            return BlockKind.ForBlock;
        
        if (CodeText.StartsWithAt(str, 0, "Do While", false, false, true))
            return BlockKind.WhileBlock;
        
        if (CodeText.StartsWithAt(str, 0, "Loop While", false, false, true))
            return BlockKind.DoWhileBlock;
        
        if (CodeText.StartsWithAt(str, 0, "Select Case", false, false, true))
            return BlockKind.SwitchBlock;

        return BlockKind.NoBlock;
    }

    public static BlockKind GetBlockKind(string code, bool noBlockForOther)
    {
        string str = code.TrimStart();

        if (CodeText.StartsWithAt(str, 0, "if", false, false, true))
            return BlockKind.IfBlock;

        if (CodeText.StartsWithAt(str, 0, "else if", false, false, true))
            return BlockKind.ElseIfBlock;
        
        if (CodeText.StartsWithAt(str, 0, "for", false, false, true))
            return BlockKind.ForBlock;

        if (App.IsCSharpOutput && CodeText.StartsWithAt(str, 0, "foreach", false, false, true))
            return BlockKind.ForBlock;

        if (CodeText.StartsWithAt(str, 0, "while", false, false, true))
            return BlockKind.WhileBlock;

        if (CodeText.StartsWithAt(TextUtil.RemoveWhitespace(str), 0, "}while", false, false, true))
            return BlockKind.DoWhileBlock;

        if (CodeText.StartsWithAt(str, 0, "switch", false, false, true))
            return BlockKind.SwitchBlock;

        if (noBlockForOther)
            return BlockKind.NoBlock;

        return BlockKind.OtherBlock;
    }
    public static BlockKind GetStatementBlockKind(string code)
    {
        string str1 = code.TrimStart();
        
        if (CodeText.StartsWithAt(str1, 0, "if", false, false, true))
            return BlockKind.IfBlock;

        if (CodeText.StartsWithAt(str1, 0, "else if", false, false, true))
            return BlockKind.ElseIfBlock;
        
        if (CodeText.StartsWithAt(str1, 0, "for", false, false, true))
            return BlockKind.ForBlock;        

        if (App.IsCSharpOutput && CodeText.StartsWithAt(str1, 0, "foreach", false, false, true))
            return BlockKind.ForBlock;

        if (Blocks.IsWhile(code, out bool isWhile, out _))
        {
            if (isWhile)
                return BlockKind.WhileBlock;

            return BlockKind.DoWhileBlock;
        }

        if (CodeText.StartsWithAt(str1, 0, Statements.Switch, false, false, true))
            return BlockKind.SwitchBlock;

        if (TextUtil.EndsWithChar(code, ';'))
            return BlockKind.NoBlock;

        return BlockKind.OtherBlock;
    }

    public static void HandleBlock(ref string line, BlockKind kind, StringBuilder output, string header, 
        List<string> lines, int lineIndex, ref bool elseAdded, ref bool handled, string prefix = "")
    {
    }
    /// <summary>
    /// This method appends the header of a control statement block.
    /// </summary>
    /// <param name="line">A statement representing the beginning of a block.</param>
    /// <param name="kind">The type of control statement block.</param>
    /// <param name="output">The converted output.</param>
    /// <param name="header">The block header to append.</param>
    /// <param name="lines">The current list of code statements.</param>
    /// <param name="lineIndex">The index of the current statement.</param>
    /// <param name="elseAdded">Set to true when an else block was added.</param>
    /// <param name="loopStatement">A statement inserted at the end of a loop block.</param>
    /// <param name="prefix">Text placed before the header.</param>
    public static void AppendBlockHeader(ref string line, BlockKind kind, StringBuilder output, string header, List<string> lines, int lineIndex, ref bool elseAdded, string loopStatement = "", string prefix = "")
    {
        string indent = CodeText.GetIndent(line);

        // Special handling.
        if (kind == BlockKind.ElseIfBlock && lines != null)
        {
            AddElseBlock(output, lines, lineIndex, indent);
            if (App.IsPythonTarget && TextUtil.StartsWithText(line.TrimStart(), "elif"))
            {
                line = indent + CodeFormat.Indent + "if " +
                    line.TrimStart().Substring("elif".Length).TrimStart();
            }
            else if (App.IsVbOutput && TextUtil.StartsWithText(line.TrimStart(), "ElseIf"))
            {
                line = indent + CodeFormat.Indent + "If " +
                      line.TrimStart().Substring("ElseIf".Length).TrimStart();
            }
            else if (TextUtil.StartsWithText(line.TrimStart(), "else if"))
            {
                line = indent + CodeFormat.Indent + "if " +
                      line.TrimStart().Substring("else if".Length).TrimStart();
            }

            elseAdded = true;
        }
        else if (kind == BlockKind.WhileBlock && loopStatement.Length > 0 && lines != null)
        {
            Blocks.Normalize(lines, lineIndex);
            int index1 = Blocks.FindLoopEnd(lines, lineIndex);
            if (index1 > -1)
                lines.Insert(index1, indent + CodeFormat.Indent + loopStatement);
        }
        else if (kind == BlockKind.ForBlock && loopStatement.Length > 0 && lines != null)
        {
            Blocks.Normalize(lines, lineIndex);
            int num1 = Blocks.FindForEnd(lines, lineIndex);
            if (num1 > -1)
                lines.Insert(num1, indent + CodeFormat.Indent + loopStatement);
        }

        output.Append("\r\n" + indent + prefix + (kind == BlockKind.ElseIfBlock || kind == BlockKind.DoWhileBlock ? CodeFormat.Indent : "") + header);
    }

    /// <summary>
    /// This method inserts a statement into the block that starts at the given line.
    /// </summary>
    public static void InsertIntoBlock(ref string line, BlockKind kind, List<string> lines, int lineIndex, string statement, ref bool returnRewritten, bool addElse = true)
    {
        string str = line.TrimStart();
        bool flag = kind == BlockKind.NoBlock && CodeText.StartsWithAt(str, 0, Keywords.Return, false, false, true);

        string text;
        if (App.IsCppTarget)
        {
            text = CodeText.DefaultIndent;
        }
        else
        {
            text = CodeText.GetIndent(line);
        }

        statement = text + ((kind == BlockKind.IfBlock || kind == BlockKind.ElseIfBlock || kind == BlockKind.WhileBlock || kind == BlockKind.ForBlock) ? CodeFormat.Indent : "") + statement;

        int index = lineIndex + 1;

        if (!App.IsVbTarget)
        {
            int num1 = FindNextStatementLine(lines, index);
            if (num1 > -1 && CodeText.StartsWithAt(lines[num1], 0, '{', true))
                index = num1 + 1;
        }

        lines.Insert(index, statement);
        
        if (flag)
        {
            string str1 = CodeFormat.ResultVariable;
            if (App.IsCSharpOutput)
                line = CodeText.GetIndent(line) + "var " + str1 + " = " +
                      str.Substring("return".Length).TrimStart();
            else if (App.IsJavaScriptTarget)
                line = CodeText.GetIndent(line) + "var " + str1 + " = " +
                      str.Substring("return".Length).TrimStart();
            else if (App.IsCppTarget)
                line = CodeText.GetIndent(line) + "auto " + str1 + " = " +
                      str.Substring("return".Length).TrimStart();
            else if (App.IsVbOutput)
                line = CodeText.GetIndent(line) + "Dim " + str1 + " = " +
                      str.Substring("Return".Length).TrimStart();
            else if (App.IsPythonTarget)
                line = CodeText.GetIndent(line) + str1 + " = " +
                      str.Substring("return".Length).TrimStart();
            else if (App.IsTypeScriptTarget)
                line = CodeText.GetIndent(line) + "var " + str1 + " = " +
                      str.Substring("return".Length).TrimStart();

            string text2 = text + Keywords.Return + " " + str1;
            if (!App.IsVbTarget)
                text2 += ";";

            index++;
            lines.Insert(index, text2);
            returnRewritten = true;
        }
        else if (kind == BlockKind.WhileBlock)
        {
            Blocks.Normalize(lines, lineIndex);
            int index1 = Blocks.FindLoopEnd(lines, lineIndex);
            if (index1 > -1)
            {
                statement = CodeText.RemoveLeadingChars(statement, CodeFormat.Indent.Length);
                lines.Insert(index1 + 1, statement);
            }
        }
        else if (kind == BlockKind.ForBlock)
        {
            Blocks.Normalize(lines, lineIndex);
            int index1 = Blocks.FindForEnd(lines, lineIndex);
            if (index1 > -1)
            {
                statement = CodeText.RemoveLeadingChars(statement, CodeFormat.Indent.Length);
                lines.Insert(index1 + 1, statement);
            }
        }
        else if (kind == BlockKind.IfBlock || kind == BlockKind.ElseIfBlock)
        {
            Blocks.Normalize(lines, lineIndex);
            int num1 = Blocks.FindEnd(lines, lineIndex);

            if (num1 <= -1)
            {
                return;
            }

            bool flag1 = false;

            for (int index1 = lineIndex + 1; index1 < num1; index1++)
            {
                string str2 = lines[index1].Trim();

                // Snip off the comment if any.
                Comments.Split(ref str2, out _);
                
                if (Blocks.IsNestedBlockStart(str2))
                {
                    int num2 = Blocks.FindEnd(lines, index1);
                    if (num2 <= -1)
                        break;

                    index1 = num2;
                    continue;
                }

                if (addElse && Blocks.IsElseIf(str2))
                {
                    AddElseBlock(lines, index1, CodeText.GetIndent(lines[index1]));

                    lines.Insert(index1 + 2, statement);
                    flag1 = true;
                    break;
                }

                if (addElse && str2 == "else")
                {
                    Blocks.Normalize(lines, index1);
                    int num2 = FindNextStatementLine(lines, index1 + 1);

                    if (num2 > -1)
                    {
                        if (CodeText.StartsWithAt(lines[num2], 0, '{', true))
                            lines.Insert(num2 + 1, statement);

                        flag1 = true;
                        break;
                    }
                }
            }

            if (addElse && !flag1)
            {
                if (App.IsVbTarget)
                {
                    lines.Insert(num1, text + "Else");
                    lines.Insert(num1 + 1, statement);
                }
                else
                {
                    lines.Insert(num1 + 1, text + "else");
                    lines.Insert(num1 + 2, text + "{");
                    lines.Insert(num1 + 3, statement);
                    lines.Insert(num1 + 4, text + "}");
                }
            }
        }
    }

    /// <summary>
    /// This method joins the parts of a stack into a dotted name, bottom first.
    /// </summary>
    /// <param name="parts">The stack to reverse.</param>
    public static string JoinNamespace(Stack<string> parts)
    {
        if (parts != null && parts.Count > 0)
        {
            string[] array = new string[parts.Count];
            parts.CopyTo(array, 0);
            string str = "";
            for (int index = array.Length - 1; index > -1; --index)
            {
                if (str.Length == 0)
                    str = array[index];
                else if (array[index].Length > 0)
                    str = str + "." + array[index];
            }
            return str;
        }
        return "";
    }

    /// <summary>
    /// This method returns the namespace one level up.
    /// </summary>
    /// <param name="name">An input namespace.</param>
    /// <returns>The namespace without its last part.</returns>
    public static string GetParentNamespace(string name)
    {
        int startIndex = name.Length;

        do
        {
            startIndex = name.LastIndexOf('.', startIndex - 1);
            if (startIndex == -1)
                return "";
        }
        while (Brackets.IsInside(name, startIndex, BracketType.Round) || Brackets.IsInside(name, startIndex, BracketType.Square));

        if (startIndex > 0)
            return name.Substring(0, startIndex).TrimStart();
        else
            return "";
    }

    /// <summary>
    /// This method gets the operand before a member access at the given position.
    /// </summary>
    /// <param name="code">The entire input statement.</param>
    /// <param name="position">The index of the member access.</param>
    public static string GetPrecedingOperand(string code, int position)
    {
        string str3;
        if (OperandCache.TryGetValue(code + position.ToString(), out str3))
            return str3;

        string lastType;
        
        if (App.IsCppSyntax)
        {
            if (code[position - 1] == ':' && code[position - 2] == ':')
            {
                lastType = GetLeftOperand(code, position - 2).Trim();
            }
            else if (code[position - 1] == '>' && code[position - 2] == '-')
            {
                lastType = GetLeftOperand(code, position - 2).Trim();
            }
            else if (App.IsCppToCSharp)
            {
                if (position - 2 > 0 && code[position - 2] == '?')
                {
                    lastType = GetLeftOperand(code, position - 2).Trim();
                }
                else
                {
                    lastType = GetLeftOperand(code, position - 1).Trim();
                }
            }
            else
            {
                lastType = GetLeftOperand(code, position - 1).Trim();
            }
        }
        else if (App.IsCSharpToVb || App.IsVbSource || App.IsCSharpToPython || App.IsVbToCSharp)
        {
            if (position - 2 > 0 && code[position - 2] == '?')
            {
                lastType = GetLeftOperand(code, position - 2).Trim();
            }
            else
            {
                lastType = GetLeftOperand(code, position - 1).Trim();
            }
        }
        else
        {
            lastType = GetLeftOperand(code, position - 1).Trim();
        }
        
        if (TextUtil.StartsWithChar(lastType, '('))
        {
            int parenIndex = Brackets.FindClosing(lastType, 0);
            
            if (parenIndex == lastType.Length - 1)
            {
                OperandCache.Add(code + position.ToString(), lastType);
                return lastType;
            }
            
            if (lastType[parenIndex + 1] == '.')
            {
                OperandCache.Add(code + position.ToString(), lastType);
                return lastType;
            }

            OperandCache.Add(code + position.ToString(), lastType);
            return lastType.Substring(parenIndex + 1).TrimStart();
        }

        if (TextUtil.StartsWithText(lastType, Keywords.New + " "))
            lastType = lastType.Substring(Keywords.New.Length + 1);

        OperandCache.Add(code + position.ToString(), lastType);
        return lastType;
    }

    public static void RemoveDigitSeparators(ref string code, char separator, char replacement)
    {
        int index1 = -1;
        while ((index1 = CodeText.IndexOfCode(code, separator, index1 + 1)) > -1)
        {
            if (index1 > 1)
            {
                if (index1 == code.Length - 1)
                    return;

                bool isNumber = true;
                bool hasLetters = false;
                bool isHex = false;
                for (int index2 = index1 - 1; index2 > 0; --index2)
                {
                    char ch = code[index2];

                    if (ch != replacement)
                    {
                        if (separator == '\'' && ch == '\\')
                        {
                            isNumber = false;
                            break;
                        }
                        else if (!char.IsDigit(ch))
                        {
                            if (index2 == index1 - 1 && !char.IsDigit(ch) && ch != replacement && Numbers.HexDigits.IndexOf(ch) == -1)
                            {
                                if (ch != 'x' && ch != 'X' || (index2 <= 0 || code[index2 - 1] != '0'))
                                {
                                    isNumber = false;
                                    break;
                                }
                            }

                            if (!Identifiers.IsLetter(ch))
                                break;
                            
                            if (Numbers.HexDigits.IndexOf(ch) == -1)
                            {
                                if (App.IsVbInput || App.IsVbToPython)
                                {
                                    switch (ch)
                                    {
                                        case 'H':
                                        case 'X':
                                        case 'h':
                                        case 'x':
                                            if (index2 > 0 && (code[index2 - 1] == '&' || code[index2 - 1] == '0'))
                                            {
                                                if (index2 - 1 == 0)
                                                {
                                                    isHex = true;
                                                    break;
                                                }
                                                else
                                                {
                                                    char ch2 = code[index2 - 2];
                                                    if (!Identifiers.IsLetter(ch2) && ch2 != '_' && !char.IsDigit(ch2))
                                                    {
                                                        isHex = true;
                                                        break;
                                                    }
                                                }
                                            }

                                            break;
                                    }
                                }
                                else
                                {
                                    if (ch == 'X' || ch == 'x')
                                    {
                                        if (index2 > 0 && code[index2 - 1] == '0')
                                        {
                                            if (index2 - 1 == 0)
                                            {
                                                isHex = true;
                                            }
                                            else
                                            {
                                                char ch2 = code[index2 - 2];
                                                if (!Identifiers.IsLetter(ch2) && ch2 != '_' && !char.IsDigit(ch2))
                                                    isHex = true;
                                            }
                                        }
                                    }
                                }

                                if (isHex)
                                    break;
                                
                                isNumber = false;
                                break;
                            }
                            
                            // Check for a binary numeric value.
                            bool isBinary = false;
                            
                            if (ch == 'B' || ch == 'b')
                            {
                                if ((App.IsVbInput || App.IsVbToPython) && (index2 > 0 && (code[index2 - 1] == '&' || code[index2 - 1] == '0')) || (!App.IsVbInput && !App.IsVbToPython && index2 > 0 && code[index2 - 1] == '0'))
                                {
                                    if (index2 - 1 == 0)
                                    {
                                        isBinary = true;
                                    }
                                    else
                                    {
                                        char ch2 = code[index2 - 2];
                                        
                                        if (!Identifiers.IsLetter(ch2) && ch2 != '_' && !char.IsDigit(ch2))
                                            isBinary = true;
                                    }
                                }
                            }

                            if (isBinary)
                                break;
                                
                            hasLetters = true;
                        }
                    }
                }

                if (hasLetters && !isHex)
                    isNumber = false;

                bool canRemove = isNumber;

                if (isNumber)
                {
                    for (int n = index1 + 1; n < code.Length; n++)
                    {
                        char ch = code[n];
                        
                        if (ch != separator)
                        {
                            if (Identifiers.IsLetter(ch))
                            {
                                if (!isHex && (ch == 'f' || ch == 'F' || App.AllowsDoubleSuffix && (ch == 'd' || ch == 'D')) || (ch == 'l' || ch == 'L' || ch == 'u' || ch == 'U') || 
                                    App.AllowsDecimalSuffix && !isHex && (ch == 'm' || ch == 'M') || App.IsVbInput && (!isHex && (ch == 'r' || ch == 'R') || (ch == 'i' || ch == 'I' || ch == 's' || ch == 'S')))
                                {
                                    break;
                                }

                                if (isHex && Numbers.HexDigits.IndexOf(ch) > -1)
                                    continue;
                                
                                canRemove = false;
                                break;
                            }
                            
                            if (!char.IsDigit(ch))
                            {
                                if (n != index1 + 1)
                                    break;

                                canRemove = false;
                                break;
                            }
                        }
                    }

                    if (canRemove)
                    {
                        if (replacement == 0)
                        {
                            code = code.Remove(index1, 1);
                            index1--;
                        }
                        else
                            code = CodeText.ReplaceAt(code, index1, 1, replacement.ToString());
                    }
                }

                if (!isNumber || !canRemove)
                {
                    do
                    {
                        ++index1;
                    } while (index1 != code.Length && (Identifiers.IsLetter(code[index1]) || (char.IsDigit(code[index1]) || code[index1] == '.') || code[index1] == '_'));
                }
            }
        }
    }

    /// <summary>
    /// This method tests whether a character can be part of an operator.
    /// </summary>
    public static bool IsOperatorChar(char ch)
    {
        switch (ch)
        {
            case '!':
            case '%':
            case '&':
            case '*':
            case '+':
            case '-':
            case '/':
            case '<':
            case '=':
            case '>':
            case '^':
            case '|':
            case '~':
                return true;
            default:
                return false;
        }
    }
    private class TypeMatcher
    {
        private readonly string fullName = "";
        private readonly string simpleName = "";
        private readonly bool fullNameOnly = false;

        public TypeMatcher(string name, bool requireFullName)
        {
            fullName = name;
            simpleName = StatementHelper.GetSimpleTypeName(fullName);
            fullNameOnly = requireFullName;
        }

        public bool Matches(string name)
        {
            if (fullName == name)
                return true;
            
            if (simpleName == name)
            {
                if (fullNameOnly)
                    return false;

                return true;
            }
            
            return false;
        }
    }
    
    private static readonly List<TypeMatcher> DotNetCollectionTypes = [
        new TypeMatcher("System.Collections.Generic.List", false),
        new TypeMatcher("System.Collections.Generic.IList", true),
        new TypeMatcher("System.Collections.Generic.Dictionary", false),
        new TypeMatcher("System.Collections.Generic.IDictionary", true),
        new TypeMatcher("System.Collections.Generic.SortedDictionary", false),
        new TypeMatcher("System.Collections.ObjectModel.Collection", false),
        new TypeMatcher("System.Collections.Concurrent.ConcurrentDictionary", false)
    ];

    private static readonly List<TypeMatcher> JavaCollectionTypes = [
        new TypeMatcher("java.util.AbstractList", false),
        new TypeMatcher("java.util.ArrayList", false),
        new TypeMatcher("java.util.List", false),
        new TypeMatcher("java.util.Vector", false),
        new TypeMatcher("java.util.Collection", false),
        new TypeMatcher("java.util.Map", false),
        new TypeMatcher("java.util.HashMap", false),
        new TypeMatcher("java.util.Hashtable", false),
        new TypeMatcher("java.util.EnumMap", false),
        new TypeMatcher("java.util.TreeMap", false)
    ];

    private static readonly List<TypeMatcher> PythonCollectionTypes = [
        new TypeMatcher("list", false),
        new TypeMatcher("dict", false)
    ];

    private static readonly List<TypeMatcher> CppCollectionTypes = [
        new TypeMatcher("std::map", false),
        new TypeMatcher("std::unordered_map", false),
        new TypeMatcher("std::vector", false)
    ];
}
