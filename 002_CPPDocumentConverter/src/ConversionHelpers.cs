/*
 * Rewrites single lines of C++ source text into C#, Java or Python text, with the target picked by
 * the App flags. Most methods take the line by ref and edit it in place. They find their spans
 * with bracket matching and code-aware search helpers, and often loop over every occurrence while
 * keeping a search index valid across edits. ConvertComments drives ConvertCommentLine over a
 * whole list of lines. It carries block-comment state from line to line in ref flags and in the
 * static preservedIndent, and lets the helper insert new lines that the loop visits next. Several
 * loops check App.CancelRequested and return early, leaving the line partly rewritten.
 */
using System;
using System.Collections.Generic;

internal static partial class ConversionHelpers
{
    public const string AnonymousNamespaceEndMarker = "Dorbevo Anonymous Namespace End";

    public const string LegacyParamArrayMarker = "LegacyParamArray";
    private const string TempNullArrayMarker = "DorbevoTempNullArray";
    /// <summary>
    /// Operators that count as pointer arithmetic after an expression in
    /// InsertPointerArithmeticCast; a doubled '&amp;' or '|' is rejected there, so only the single
    /// bitwise forms qualify.
    /// </summary>
    private static readonly System.Collections.Generic.List<char> ArithmeticOperatorChars = new System.Collections.Generic.List<char>() {'+', '-', '*', '/', '|', '&'};
    /// <summary>
    /// Assigned only by the static constructor below, from whichever target flag is set; if none of
    /// the three flags is set it stays null.
    /// </summary>
    private static readonly string[] PrimitiveTypeNames;

    /// <summary>
    /// Name that InsertFunctorCall splices in as ".name"; snake case for Python, camel case
    /// otherwise. It is fixed when the type is first initialized, so the App target flags must
    /// already be set by then.
    /// </summary>
    public static readonly string FunctorMethodName = App.IsPython ? "functor_method" : "functorMethod";
    private static string preservedIndent = "";
    private static readonly System.Collections.Generic.List<string> LogicalOperators = new System.Collections.Generic.List<string>() { "&&", "||" };
    private static readonly System.Collections.Generic.List<string> AggregateKeywords = new System.Collections.Generic.List<string>() {Keywords.EnumKeyword, Keywords.ClassKeyword, Keywords.StructKeyword, "union"};
    private static readonly System.Collections.Generic.List<string> RestrictKeywords = new System.Collections.Generic.List<string>() {"restrict", "__restrict__", "__restrict"};

    /// <summary>
    /// Runs once per process, so switching the target language later does not change
    /// PrimitiveTypeNames.
    /// </summary>
    static ConversionHelpers()
    {
        if (App.IsJava)
        {
            PrimitiveTypeNames = new string[] { "boolean", "byte", "char", "double", "float", "int", "long", "sbyte", "short", "String" };
        }
        else if (App.IsPython)
        {
            PrimitiveTypeNames = new string[] { "bool", "byte", "char", "double", "float", "int", "long", "short", "String" };
        }
        else if (App.IsCSharp)
        {
            PrimitiveTypeNames = new string[] { "bool", "byte", "char", "decimal", "double", "float", "int", "long", "object", "sbyte", "short", "string", "uint", "ulong", "ushort" };
        }
    }

    /// <summary>
    /// The match test uses the trimmed line at keyword.Length, so the keyword must start the
    /// trimmed line. For example, keyword "vector" and line "vector&lt;int*&gt; v" give
    /// templateArguments "&lt;int&gt;" and line "vector v". A following "::" pulls the nested name
    /// in too: "Foo&lt;T&gt;::Bar x" gives "&lt;T&gt;::Bar" and "Foo x". With no '&lt;' right after
    /// the keyword, templateArguments is "" and the line is untouched.
    /// </summary>
    public static void ExtractTemplateArguments(ref string line, string keyword, out string templateArguments)
    {
        if (StringHelper.MatchesAt(line.TrimStart(), keyword.Length, '<'))
        {
            // The first '<' in the untrimmed line is taken as the opening bracket; leading
            // whitespace does not matter because '<' cannot occur in it.
            int openIndex = line.IndexOf('<');
            int closeIndex = BracketHelper.MatchingAngleBracket(line, openIndex);
            if (StringHelper.MatchesAt(line, closeIndex + 1, "::"))
            {
                string nestedName = ExpressionHelper.ExpressionAfter(line, closeIndex + "::".Length, OperatorLevel.UnaryOps);
                // endIndex is the position just past the nested name, searched only from the
                // closing '>' onward so an earlier equal identifier is not matched.
                int endIndex = TextSearch.IndexOfCode(line, nestedName, closeIndex) + nestedName.Length;
                templateArguments = line.Substring(openIndex, endIndex - openIndex);
                line = line.Remove(openIndex, endIndex - openIndex);
            }
            else
            {
                templateArguments = line.Substring(openIndex, 1 + closeIndex - openIndex);
                line = line.Remove(openIndex, 1 + closeIndex - openIndex);
            }

            // Pointer and reference marks are stripped from the whole argument text, nested
            // arguments included, so "<Foo*, Bar&>" becomes "<Foo, Bar>".
            templateArguments = templateArguments.Replace("*", "");
            templateArguments = templateArguments.Replace("&", "");
        }
        else
        {
            templateArguments = "";
        }
    }

    /// <summary>
    /// The line, once trimmed and stripped of ';', must begin with typeName, because that many
    /// characters are cut off before splitting on top-level commas. For "int a, b = 2;" with
    /// typeName "int", the declarators are "a" and " b = 2". "b" goes onto a new line after the
    /// current one as "int b = 2;" with modifiers and template arguments. The current line becomes
    /// "int a;". lineIndex ends on the last inserted line, so the caller's loop continues after the
    /// new lines.
    /// </summary>
    public static void SplitMultipleDeclarations(ref string line, string typeName, string templateArguments, bool isStatic, bool isConst, bool isVolatile, List<string> lines, ref int lineIndex)
    {
        // Commas inside nested brackets, such as in "f(1, 2)" initializers, are not split points.
        string[] declarators = StringHelper.SplitOutsideNesting(line.Trim().TrimEnd(';').Substring(typeName.Length), ',');

        // A single declarator leaves both the line and lineIndex unchanged.
        if (declarators.Length > 1)
        {
            string modifiers = "";
            if (isStatic)
            {
                modifiers = Keywords.StaticKeyword + " ";
            }

            if (isConst)
            {
                modifiers = modifiers + Keywords.ConstKeyword + " ";
            }

            if (isVolatile)
            {
                modifiers += "volatile ";
            }

            for (int index = 1; index < declarators.Length; index++)
            {
                lineIndex++;
                string declarator = declarators[index].Trim();
                string declaration = StringHelper.LinePrefix + modifiers + typeName + templateArguments + " " + declarator + ";";
                // A declarator that already carries its own const word drops the const modifier,
                // so the line does not say const twice.
                if (isConst && StringHelper.IndexOfWord(declarator, Keywords.ConstKeyword, 0) > -1)
                {
                    declaration = StringHelper.ReplaceWord(declaration, Keywords.ConstKeyword + " ", "");
                }

                lines.Insert(lineIndex, declaration);
            }

            line = StringHelper.LinePrefix + typeName + " " + declarators[0].Trim() + ";";
        }
    }

    /// <summary>
    /// position is the index just past a callable expression, and it must be at least 1. If the
    /// expression ends in ')', the method name goes before the matching '(': for "f(x)" with
    /// position 4, the '(' at index 1 gives "f.functorMethod(x)". Otherwise the name goes at
    /// position, unless a '.' member access or an '=' assignment follows. At end of line nothing is
    /// inserted.
    /// </summary>
    public static void InsertFunctorCall(ref string line, int position)
    {
        if (line[position - 1] == ')')
        {
            int openIndex = BracketHelper.MatchingOpenParenthesis(line, position - 1);
            if (openIndex > -1)
            {
                line = line.Insert(openIndex, "." + FunctorMethodName);
            }
        }
        else
        {
            if (position < line.Length && line[position] != '.' && StringHelper.NextNonSpaceChar(line, position) != '=')
            {
                line = line.Insert(position, "." + FunctorMethodName);
            }
        }
    }

    /// <summary>
    /// Returns true only after replacing the prefix text at prefixIndex with the class name.
    /// memberIndex must point at the '.' after the prefix. For example, prefix "obj" with a static
    /// field "count" turns "obj.count = 1" into "ClassName.count = 1". A member that the
    /// SymbolTable cannot find, or that is not static, leaves the line unchanged and returns false.
    /// </summary>
    public static bool QualifyStaticMemberAccess(ref string line, string prefix, ClassInfo classInfo, int prefixIndex, int memberIndex)
    {
        if (memberIndex < line.Length && StringHelper.MatchesAt(line, memberIndex, '.'))
        {
            string memberName = IdentifierHelper.IdentifierAt(line, memberIndex + 1);
            if (memberName.Length > 0)
            {
                int memberStart = TextSearch.IndexOfCode(line, memberName, memberIndex + 1);
                // A '(' after the member name means a method call. Any other next character means
                // a field access.
                if (StringHelper.NextNonSpaceChar(line, memberStart + memberName.Length) == '(')
                {
                    int openIndex = line.IndexOf('(', memberStart + memberName.Length);
                    int closeIndex = BracketHelper.MatchingCloseBracket(line, openIndex);

                    if (closeIndex > -1)
                    {
                        string methodCall = line.Substring(memberStart, 1 + closeIndex - memberStart);
                        // The lookup key is the class name plus the full call text, arguments
                        // included, for example "Klass.run(a, b)".
                        MethodSymbol method = SymbolTable.Instance.FindMethod(classInfo.Name + "." + methodCall, true);
                        if (method != null && method.IsStatic)
                        {
                            line = TextSearch.ReplaceRange(line, prefixIndex, prefix.Length, classInfo.Name);
                            return true;
                        }
                    }
                }
                else
                {
                    FieldSymbol field = SymbolTable.Instance.FindField(classInfo.Name + "." + memberName);
                    if (field != null && field.IsStatic)
                    {
                        line = TextSearch.ReplaceRange(line, prefixIndex, prefix.Length, classInfo.Name);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// startIndex and endIndex bound the left operand. If the operand after the following
    /// arithmetic operator is a pointer, it is wrapped for the target. With castType "int", "a + p"
    /// becomes "a + (int)p" in C#, "a + p.getValue()" in Java and "a + int(p)" in Python. Java can
    /// insert a '(' at startIndex, so both ref indices move by one to keep bounding the same text.
    /// </summary>
    public static void InsertPointerArithmeticCast(ref string line, string castType, ref int startIndex, ref int endIndex)
    {
        if (endIndex < line.Length)
        {
            char operatorChar = StringHelper.NextNonSpaceChar(line, endIndex);
            if (ArithmeticOperatorChars.Contains(operatorChar))
            {
                int operatorIndex = line.IndexOf(operatorChar, endIndex);
                if (operatorIndex + 1 < line.Length)
                {
                    if (operatorChar == '&' && line[operatorIndex + 1] == '&')
                    {
                        // "&&" and "||" are logical operators, not arithmetic, so nothing is cast.
                        return;
                    }

                    if (operatorChar == '|' && line[operatorIndex + 1] == '|')
                    {
                        return;
                    }

                    string operand = ExpressionHelper.ExpressionAfter(line, operatorIndex, OperatorLevel.None).Trim();
                    if (SymbolTable.Instance.IsPointer(operand))
                    {
                        int operandIndex = TextSearch.IndexOfCode(line, operand, operatorIndex + 1);
                        if (App.IsCSharp)
                        {
                            // A compound operand is wrapped whole, so the cast applies to all of
                            // it: "(int)(q + 1)".
                            if (ExpressionHelper.NeedsParentheses(operand))
                            {
                                line = line.Insert(operandIndex + operand.Length, ")");
                                line = line.Insert(operandIndex, "(" + castType + ")(");
                            }
                            else
                            {
                                line = line.Insert(operandIndex, "(" + castType + ")");
                            }
                        }
                        else if (App.IsJava)
                        {
                            if (ExpressionHelper.NeedsParentheses(operand))
                            {
                                // The opening parenthesis goes at startIndex, which lies before
                                // the operand, so the closing text is placed one character later
                                // than operandIndex + operand.Length.
                                line = line.Insert(startIndex, "(");
                                startIndex = startIndex + 1;
                                endIndex = endIndex + 1;
                                line = line.Insert(operandIndex + 1 + operand.Length, ").getValue()");
                            }
                            else
                            {
                                line = line.Insert(operandIndex + operand.Length, ".getValue()");
                            }
                        }
                        else if (App.IsPython)
                        {
                            // The closing parenthesis is inserted first, so operandIndex is still
                            // valid for the opening insert.
                            line = line.Insert(operandIndex + operand.Length, ")");
                            line = line.Insert(operandIndex, castType + "(");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each '?' outside literals that IsConditionalOperator accepts has the condition before it
    /// passed to TryConvertConditionOperand. A rewritten condition is replaced in place at its last
    /// occurrence before the '?'. The search then moves to the '?' after the new condition text,
    /// and the next round starts one past it, so the same operator is not converted twice.
    /// </summary>
    public static void ConvertConditionalOperands(ref string line)
    {
        int questionIndex = -1;
        while ((questionIndex = StringHelper.IndexOfOutsideLiterals(line, '?', questionIndex + 1)) > -1)
        {
            if (ExpressionHelper.IsConditionalOperator(line, questionIndex))
            {
                // The condition reaches back only through operators at or above the
                // bitwise-and-logical-or level.
                string condition = ExpressionHelper.ExpressionBefore(line, questionIndex, OperatorLevel.BitwiseAndLogicalOrHigher).Trim();
                if (condition.Length > 0)
                {
                    string originalCondition = condition;
                    if (TryConvertConditionOperand(ref condition, false))
                    {
                        int conditionIndex = TextSearch.LastIndexOfCode(line, originalCondition, questionIndex);
                        line = TextSearch.ReplaceRange(line, conditionIndex, originalCondition.Length, condition);
                        questionIndex = line.IndexOf('?', conditionIndex + condition.Length);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the elements between the brace at openIndex and closeIndex, one by one, with an
    /// InitializerConverter built for elementType. An empty elementType or empty braces do nothing.
    /// For an array of rank above 1, each nested "{...}" element is converted by recursion at rank
    /// - 1. In C#, "{1, 2}" in an int rank-2 array first becomes "new int[] {1, 2}". List and
    /// dictionary shapes the code does not handle abandon the whole list and leave the line
    /// unchanged.
    /// </summary>
    public static void ConvertInitializerList(ref string line, string elementType, CollectionKind kind, int rank, bool elementIsPointer, int openIndex, ref int closeIndex)
    {
        if (elementType.Length == 0)
        {
            return;
        }

        string content = BracketHelper.InnerText(line, openIndex);
        if (content.Length > 0)
        {
            string emptyText = "";
            InitializerConverter converter = new InitializerConverter(elementType, emptyText, "", elementIsPointer);
            string[] elements = StringHelper.SplitOutsideNesting(content, ',');
            string result = "";
            bool abandoned = false;
            for (int index = 0; index < elements.Length; index++)
            {
                if (index > 0)
                {
                    result += ", ";
                }

                string element = elements[index].Trim();
                string[] pairParts;
                string value;
                // The rank test keeps recursion from going past the innermost level, where
                // elements are plain values again.
                if (kind == CollectionKind.ArrayType && rank > 1 && TextSearch.EndsWithChar(element, '}'))
                {
                    if (App.IsCSharp && !TextSearch.StartsWithText(element, "new "))
                    {
                        element = "new " + elementType + StringHelper.Repeat(rank - 1, "[]") + " " + element;
                    }

                    int innerClose = element.Length - 1;
                    int innerOpen = BracketHelper.MatchingOpenParenthesis(element, innerClose);
                    // A cancel returns before the recursive call, with nothing written back.
                    if (App.CancelRequested)
                    {
                        return;
                    }

                    // innerOpen and innerClose are relative to the element string, not to the
                    // line, because the recursion rewrites only the element.
                    ConvertInitializerList(ref element, elementType, kind, rank - 1, elementIsPointer, innerOpen, ref innerClose);
                    result += element;
                }
                else
                {
                    // A braced element inside a list means nested lists, which are not converted
                    // here.
                    if (kind == CollectionKind.ListType && TextSearch.StartsWithChar(element, '{'))
                    {
                        abandoned = true;
                        break;
                    }
                    else if (kind == CollectionKind.DictionaryType)
                    {
                        // Every dictionary element must be a braced pair, such as "{1, x}".
                        if (!TextSearch.StartsWithChar(element, '{') || !TextSearch.EndsWithChar(element, '}'))
                        {
                            abandoned = true;
                            break;
                        }
                    }

                    pairParts = null;
                    if (kind == CollectionKind.ListType || kind == CollectionKind.ArrayType)
                    {
                        value = element;
                    }
                    else
                    {
                        // The braces of the pair are cut off and the rest is split on top-level
                        // commas. Anything other than exactly two parts abandons the list. Only
                        // the value is converted, and the key is copied back trimmed: "{1, x}"
                        // becomes "{1, " + converted x + "}".
                        string pairText = BracketHelper.InnerText(element, 0, element.Length - 1);
                        if (pairText.Length > 0)
                        {
                            pairParts = StringHelper.SplitOutsideNesting(pairText, ',');
                            if (pairParts.Length == 2)
                            {
                                value = pairParts[1].Trim();
                            }
                            else
                            {
                                abandoned = true;
                                break;
                            }
                        }
                        else
                        {
                            abandoned = true;
                            break;
                        }
                    }

                    converter.ConvertElement(ref value);
                    if (kind == CollectionKind.ListType || kind == CollectionKind.ArrayType)
                    {
                        result += value;
                    }
                    else
                    {
                        result = result + "{" + pairParts[0].Trim() + ", " + value + "}";
                    }
                }
            }

            // The line is written back only when every element was handled and the text changed.
            // closeIndex is then recomputed, because the new text may be shorter or longer and the
            // caller uses it to continue after the list.
            if (!abandoned && result != content)
            {
                line = TextSearch.ReplaceRange(line, openIndex + 1, closeIndex - openIndex - 1, result);
                closeIndex = BracketHelper.MatchingCloseBracket(line, openIndex);
            }
        }
    }

    /// <summary>
    /// Handles an expression of the form "(new T(...))" that wraps the whole expression, followed
    /// by ".memberName". The expression is replaced by the bare type name so the member is reached
    /// through the type. Example: expression "(new Foo(1))" (12 chars) with typeName "Foo" gives
    /// "Foo.member", lengthChange = 3 - 12 = -9, and both ref indices move by -9.
    /// </summary>
    public static void SimplifyConstructorCall(ref string line, ref string expression, string memberName, string typeName, ref int startIndex, ref int endIndex)
    {
        if (TextSearch.StartsWithText(expression, "(" + CppKeywords.NewOperatorKeyword + " " + typeName + "("))
        {
            int openIndex = expression.IndexOf('(');
            // The first '(' must close at the last character, so "(new Foo(1)).x + (y)" style
            // expressions whose outer parentheses end early are left alone.
            if (BracketHelper.MatchingCloseBracket(expression, openIndex) == expression.Length - 1)
            {
                string replacement = typeName;
                int lengthChange = replacement.Length - expression.Length;
                line = StringHelper.ReplaceWord(line, expression + "." + memberName, replacement + "." + memberName);
                line = StringHelper.ReplaceWord(line, expression + "." + memberName, replacement + "." + memberName);
                expression = replacement;
                startIndex = startIndex + lengthChange;
                endIndex = endIndex + lengthChange;
            }
        }
    }

    /// <summary>
    /// Each "typeid(" word is visited once, because the search resumes one past the last hit. In
    /// C#, typeid becomes typeof when the bracketed argument is a built-in type or a known class;
    /// otherwise a ClassicTypeId note is added. Java and Python add that note for every occurrence
    /// and keep the text. "typeid" and "typeof" have the same length, so later indices stay valid
    /// after the replacement.
    /// </summary>
    public static void ConvertTypeId(ref string line)
    {
        // Without any '(' the line cannot contain "typeid(", so the loop is skipped.
        if (line.IndexOf('(') > -1)
        {
            int typeIdIndex = -1;
            while ((typeIdIndex = StringHelper.IndexOfWord(line, "typeid(", typeIdIndex + 1)) > -1)
            {
                if (App.CancelRequested)
                {
                    return;
                }

                if (App.IsCSharp)
                {
                    int openIndex = line.IndexOf('(', typeIdIndex);
                    int closeIndex = BracketHelper.MatchingCloseBracket(line, openIndex);

                    if (closeIndex > -1)
                    {
                        string argument = BracketHelper.InnerText(line, openIndex, closeIndex);
                        if (TypeTable.Instance.IsBuiltInType(argument) || TypeTable.Instance.IsKnownClass(argument))
                        {
                            if (App.IsCSharp)
                            {
                                line = TextSearch.ReplaceRange(line, typeIdIndex, "typeid".Length, "typeof");
                            }
                        }
                        else
                        {
                            ConversionNotes.AddNote(NoteKind.ClassicTypeId);
                        }
                    }
                }
                else if (App.IsJava)
                {
                    ConversionNotes.AddNote(NoteKind.ClassicTypeId);
                }
                else if (App.IsPython)
                {
                    ConversionNotes.AddNote(NoteKind.ClassicTypeId);
                }
            }
        }
    }

    public static void ConvertComments(System.Collections.Generic.List<string> lines)
    {
        ContinuationJoiner.Join(lines);
        bool inBlockComment = false;
        bool inDefineComment = false;
        int lineIndex = -1;
        while (lineIndex < lines.Count - 1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            ConversionNotes.CheckProgress();
            lineIndex++;
            int insertIndex = lineIndex;
            // Only a trailing '\r' is removed. The converted line replaces the original, so
            // Windows line ends are dropped from lines that reach the write-back.
            string line = lines[lineIndex].TrimEnd('\r');

            if (!inBlockComment)
            {
                if (StringHelper.MatchesAt(line, 0, CommentHelper.LineCommentMarker))
                {
                    continue;
                }
                else if (line.Trim() == "/**/")
                {
                    lines[lineIndex] = "ignore";
                    continue;
                }
            }

            bool isCommentLine;
            ConvertCommentLine(ref line, lines, ref insertIndex, ref inBlockComment, ref inDefineComment, out isCommentLine);
            int insertedCount;
            // Any pending note lines are inserted into the list. The converted text is then
            // written insertedCount slots further down, where the code expects the current line to
            // have moved.
            ConversionNotes.InsertPendingLines(lines, lineIndex, out insertedCount);
            lineIndex += insertedCount;
            lines[lineIndex] = line;
        }
    }

    private static void ConvertCommentLine(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex, ref bool inBlockComment, ref bool inDefineComment, out bool isCommentLine)
    {
        isCommentLine = false;
        if (inBlockComment)
        {
            int endIndex = TextSearch.IndexOfCode(line, "*/");
            if (endIndex > -1)
            {
                if (inDefineComment)
                {
                    line = "ignore";
                }
                else if (App.IsPython)
                {
                    line = line.Remove(endIndex, 2);
                    line = "//" + line;
                }
                else if (TextSearch.StartsWithText(line, preservedIndent))
                {
                    line = preservedIndent + "//Dorbevo multiline preserve" + line.Substring(preservedIndent.Length);
                }
                else
                {
                    line = StringHelper.LeadingWhitespace(line) + "//Dorbevo multiline preserve" + line.TrimStart();
                }

                isCommentLine = true;
                inBlockComment = false;
                inDefineComment = false;
                return;
            }

            if (inDefineComment)
            {
                line = "ignore";
            }
            else if (App.IsPython)
            {
                line = "//" + line;
            }
            else if (TextSearch.StartsWithText(line, preservedIndent))
            {
                line = preservedIndent + "//Dorbevo multiline preserve" + line.Substring(preservedIndent.Length);
            }
            else
            {
                line = StringHelper.LeadingWhitespace(line) + "//Dorbevo multiline preserve" + line.TrimStart();
            }

            isCommentLine = true;
            return;
        }

        if (StringHelper.IndexOfOutsideLiterals(line, "/*", 0, false) > -1)
        {
            preservedIndent = "";

            int lineCommentIndex = CommentHelper.IndexOfLineComment(line);
            int startIndex = -1;
            while ((startIndex = StringHelper.IndexOfOutsideLiterals(line, "/*", startIndex + 1, false)) > -1)
            {
                if (App.CancelRequested)
                {
                    return;
                }

                if (lineCommentIndex <= -1 || lineCommentIndex >= startIndex)
                {
                    bool startsLine;
                    if (StringHelper.MatchesAt(line, 0, "/*"))
                    {
                        startsLine = true;
                    }
                    else
                    {
                        if (line[startIndex - 1] == '/')
                        {
                            return;
                        }
                        startsLine = false;
                    }

                    int endIndex = TextSearch.IndexOfCode(line, "*/", startIndex + 2);

                    if (endIndex > -1 && endIndex + 2 < line.Length && StringHelper.MatchesAt(line, endIndex + 2, "/*", false))
                    {
                        endIndex = TextSearch.IndexOfCode(line, "*/", endIndex + 2);
                    }

                    if (endIndex == -1)
                    {
                        inBlockComment = true;
                        // The define flag makes the continuation lines of this comment become
                        // "ignore", and the #define keeps only its text before the comment.
                        inDefineComment = StringHelper.MatchesAt(line, 0, "#define");
                        if (inDefineComment)
                        {
                            line = line.Substring(0, startIndex).TrimEnd();
                            return;
                        }
                        else if (startsLine)
                        {
                            if (App.IsPython)
                            {
                                line = "//" + line.Remove(startIndex, 2);
                            }
                            else
                            {
                                preservedIndent = StringHelper.LeadingWhitespace(line);
                                line = StringHelper.LeadingWhitespace(line) + "//Dorbevo multiline preserve" + line.TrimStart();
                                startIndex += "//Dorbevo multiline preserve".Length;
                            }

                            isCommentLine = true;
                        }
                        else
                        {
                            if (StringHelper.PreviousNonSpaceChar(line, startIndex - 1) == '{')
                            {
                                int braceIndex = line.LastIndexOf('{', startIndex);
                                string commentText = line.Substring(startIndex);
                                lineIndex = lineIndex + 1;
                                lines.Insert(lineIndex, StringHelper.LeadingWhitespace(line) + "{");
                                lineIndex = lineIndex + 1;
                                lines.Insert(lineIndex, StringHelper.LeadingWhitespace(line) + commentText);
                                line = line.Substring(0, braceIndex).TrimEnd();
                                inBlockComment = false;
                                return;
                            }
                            else
                            {
                                if (App.IsPython)
                                {
                                    line = TextSearch.ReplaceRange(line, startIndex, 2, "//");
                                }
                                else
                                {
                                    line = line.Insert(startIndex, "//Dorbevo multiline preserve");
                                    startIndex += "//Dorbevo multiline preserve".Length;
                                }
                            }
                        }
                    }
                    else if (line.Length > endIndex + 2 && line.Substring(endIndex + 2).Trim().Length > 0)
                    {
                        if (startsLine)
                        {
                            line = StringHelper.LeadingWhitespace(line) + line.Substring(endIndex + 2).Trim();
                        }
                        else
                        {
                            line = line.Substring(0, startIndex) + line.Substring(endIndex + 2);
                            StringHelper.CollapseSpaces(ref line);
                        }
                    }
                    else if (startsLine)
                    {
                        if (App.IsPython)
                        {
                            line = line.Remove(endIndex, 2);
                            line = TextSearch.ReplaceRange(line, startIndex, 2, "//");
                        }
                        else
                        {
                            line = StringHelper.LeadingWhitespace(line) + "//Dorbevo multiline preserve" + line.TrimStart();
                            startIndex += "//Dorbevo multiline preserve".Length;
                        }

                        isCommentLine = true;
                    }
                    else
                    {
                        line = line.Remove(endIndex, 2);
                        line = TextSearch.ReplaceRange(line, startIndex, 2, "//");
                    }
                }
            }
        }
    }

    /// <summary>
    /// A line that already has a declaration keyword is left as is. Otherwise the given keyword is
    /// put first; with no keyword, a constant or static declaration gets the constant keyword and
    /// any other gets the variable keyword. Leading whitespace is kept and inner text is trimmed.
    /// </summary>
    public static void AddDeclarationKeyword(ref string line, string keyword, bool isConstant, bool isStatic)
    {
        if (!DeclarationHelper.HasDeclarationKeyword(line))
        {
            if (keyword.Length > 0)
            {
                line = StringHelper.LeadingWhitespace(line) + keyword + " " + line.Trim();
            }
            else if (isConstant || isStatic)
            {
                line = StringHelper.LeadingWhitespace(line) + Keywords.ConstantDeclarationKeyword + " " + line.Trim();
            }
            else
            {
                line = StringHelper.LeadingWhitespace(line) + Keywords.VariableDeclarationKeyword + " " + line.Trim();
            }
        }
    }

    /// <summary>
    /// Each '(' outside literals whose content starts with an identifier is treated as a cast when
    /// it has a class/struct/enum/const prefix (which is dropped) or ends in '*' or '&amp;'.
    /// "(Foo*)" becomes "(Foo)", and a char pointer becomes "(string)" or "(String)". Example: "x =
    /// (Foo*)p;" becomes "x = (Foo)p;". A dereference just before the cast is absorbed into it:
    /// "*(int*)p" and "*(*(int*)p)" both become "(int)p".
    /// </summary>
    public static void ConvertCStyleCasts(ref string line)
    {
        int openIndex = -1;
        while ((openIndex = StringHelper.IndexOfOutsideLiterals(line, '(', openIndex + 1)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            int closeIndex = BracketHelper.MatchingCloseBracket(line, openIndex);
            if (closeIndex == -1)
            {
                // A '(' with no match ends all further conversion of the line.
                return;
            }

            // Something must follow the ')': at least one character, or two when the line ends in
            // ';'. Otherwise this '(' cannot start a cast and is skipped.
            int requiredLength = TextSearch.EndsWithChar(line, ';') ? closeIndex + 3 : closeIndex + 2;
            if (requiredLength > line.Length)
            {
                continue;
            }

            string castText = BracketHelper.InnerText(line, openIndex, closeIndex);
            if (castText.Length != 0)
            {
                // Trailing '*', '&' and spaces are dropped from the cast type, so "const char *"
                // gives "const char" before the prefix check.
                string typeName = castText.TrimEnd(new char[] { '*', '&', ' ' }).TrimEnd();
                bool isCast = false;
                // Only a type that still contains a space can carry one of the four prefixes; only
                // the first matching prefix is removed.
                if (typeName.IndexOf(' ') > -1)
                {
                    if (TextSearch.StartsWithText(typeName, Keywords.ClassKeyword + " "))
                    {
                        typeName = typeName.Substring(Keywords.ClassKeyword.Length + 1);
                        isCast = true;
                    }
                    else if (TextSearch.StartsWithText(typeName, Keywords.StructKeyword + " "))
                    {
                        typeName = typeName.Substring(Keywords.StructKeyword.Length + 1);
                        isCast = true;
                    }
                    else if (TextSearch.StartsWithText(typeName, Keywords.EnumKeyword + " "))
                    {
                        typeName = typeName.Substring(Keywords.EnumKeyword.Length + 1);
                        isCast = true;
                    }
                    else if (TextSearch.StartsWithText(typeName, Keywords.ConstKeyword + " "))
                    {
                        typeName = typeName.Substring(Keywords.ConstKeyword.Length + 1);
                        isCast = true;
                    }
                }

                if (IdentifierHelper.IdentifierAt(typeName, 0).Length != 0)
                {
                    if (!isCast)
                    {
                        if (TextSearch.EndsWithChar(castText, '*') || TextSearch.EndsWithChar(castText, '&'))
                        {
                            isCast = true;
                        }
                    }

                    if (isCast)
                    {
                        int replaceStart = openIndex;
                        if (openIndex > 0)
                        {
                            char previousChar = StringHelper.PreviousNonSpaceChar(line, openIndex - 1);
                            if (previousChar == '*')
                            {
                                int starIndex = line.LastIndexOf('*', openIndex - 1);
                                if (PointerHelper.IsDereference(line, starIndex))
                                {
                                    replaceStart = starIndex;

                                    // For the nested form "*(*(T*)p)", the outer dereference and
                                    // the outer '(' are absorbed and the outer ')' is deleted.
                                    // That ')' lies after closeIndex, so deleting it leaves
                                    // closeIndex valid for the replacement below.
                                    if (starIndex > 0 && StringHelper.PreviousNonSpaceChar(line, starIndex - 1) == '(')
                                    {
                                        int outerOpen = line.LastIndexOf('(', starIndex);

                                        if (outerOpen - 1 > 0 && StringHelper.PreviousNonSpaceChar(line, outerOpen - 1) == '*')
                                        {
                                            int outerStar = line.LastIndexOf('*', outerOpen - 1);
                                            if (PointerHelper.IsDereference(line, outerStar))
                                            {
                                                int outerClose = BracketHelper.MatchingCloseBracket(line, outerOpen);
                                                if (outerClose > -1)
                                                {
                                                    replaceStart = outerStar;
                                                    line = line.Remove(outerClose, 1);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (previousChar == '(')
                            {
                                // The form "*((T*)p)": the outer dereference becomes the start of
                                // the replacement, and the redundant outer ')' is removed.
                                int outerOpen = line.LastIndexOf('(', openIndex - 1);
                                if (outerOpen - 1 > 0 && StringHelper.PreviousNonSpaceChar(line, outerOpen - 1) == '*')
                                {
                                    int outerStar = line.LastIndexOf('*', outerOpen - 1);
                                    if (PointerHelper.IsDereference(line, outerStar))
                                    {
                                        int outerClose = BracketHelper.MatchingCloseBracket(line, outerOpen);
                                        if (outerClose > -1)
                                        {
                                            replaceStart = outerStar;
                                            line = line.Remove(outerClose, 1);
                                        }
                                    }
                                }
                            }
                        }

                        // The '*' test uses the original cast text, so "(char*)" and "(const
                        // char*)" both map to the string type, but "(char&)" does not.
                        if (TextSearch.EndsWithChar(castText, '*') && PointerHelper.IsCharType(typeName))
                        {
                            if (App.IsCSharp || App.IsPython)
                            {
                                line = TextSearch.ReplaceRange(line, replaceStart, 1 + closeIndex - replaceStart, "(string)");
                            }
                            else if (App.IsJava)
                            {
                                line = TextSearch.ReplaceRange(line, replaceStart, 1 + closeIndex - replaceStart, "(String)");
                            }
                        }
                        else
                        {
                            line = TextSearch.ReplaceRange(line, replaceStart, 1 + closeIndex - replaceStart, "(" + typeName + ")");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// castOperator is the name of a C++ cast keyword that is followed by "&lt;T&gt;(arg)".
    /// Example: "static_cast&lt;int&gt;(x)" becomes "(int)x". For a pointer target, a leading
    /// '&amp;' on the argument is removed, so "reinterpret_cast&lt;Foo*&gt;(&amp;bar)" becomes
    /// "(Foo)bar". A name with no '&lt;' after it, or no '(' after the closing '&gt;', is left
    /// unchanged.
    /// </summary>
    public static void ConvertCastOperator(ref string line, string castOperator)
    {
        int operatorIndex = -1;
        while ((operatorIndex = StringHelper.IndexOfOutsideLiterals(line, castOperator, operatorIndex + 1, false)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            int angleOpen = line.IndexOf('<', operatorIndex);
            if (angleOpen != -1)
            {
                int angleClose = BracketHelper.MatchingAngleBracket(line, angleOpen);
                if (angleClose != -1 && StringHelper.NextNonSpaceChar(line, angleClose + 1) == '(')
                {
                    string targetType = line.Substring(angleOpen + 1, angleClose - angleOpen - 1).Trim();
                    int argumentOpen = line.IndexOf('(', angleClose + 1);

                    if (TextSearch.EndsWithChar(targetType, '*') && StringHelper.NextNonSpaceChar(line, argumentOpen + 1) == '&')
                    {
                        int addressIndex = line.IndexOf('&', argumentOpen);
                        line = line.Remove(addressIndex, 1);
                    }

                    targetType = targetType.TrimEnd(new char[] {' ', '*'});
                    int argumentClose = BracketHelper.MatchingCloseBracket(line, argumentOpen);

                    if (argumentClose != -1)
                    {
                        string argument = BracketHelper.InnerExpression(line, argumentOpen, argumentClose);
                        // The argument's parentheses are dropped only when the argument, ignoring
                        // leading '*' and spaces, does not need them; "static_cast<int>(a + b)"
                        // keeps them and becomes "(int)(a + b)".
                        if (!ExpressionHelper.NeedsParentheses(argument.TrimStart(new char[] { '*', ' ' })))
                        {
                            // The argument is rewritten before the operator text, because it lies
                            // later in the line, so operatorIndex and angleClose are still valid
                            // for the second replacement.
                            line = TextSearch.ReplaceRange(line, argumentOpen, 1 + argumentClose - argumentOpen, argument);
                        }

                        line = TextSearch.ReplaceRange(line, operatorIndex, angleClose - operatorIndex + 1, "(" + targetType + ")");
                    }
                }
            }
        }
    }

}
