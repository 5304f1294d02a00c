/*
 * Rewrites single statements and source lines during conversion, choosing each behaviour from the
 * target-language flags on App. The static constructor fills the primitive-name array once for the
 * current target. Most methods take the statement by ref and rewrite it in place with insertions
 * and replacements, then resume scanning from a moved position so later matches see earlier edits.
 * MultilineToSingleLineComments walks a list of lines and hands each to
 * ConvertMultilineCommentLine, which carries the open-comment and #define state between calls by
 * ref. It also keeps the opening line's indentation in a static field for the lines that follow.
 * Several loops check App.CancelRequested and return at once, leaving the statement partly
 * rewritten.
 */
using System.Collections.Generic;

/// <summary>
/// Statement-level conversions shared by the conversion passes.
/// </summary>
internal static partial class StatementConversions
{
    #region Fields
    public const string AnonymousNamespaceEnd = "Dorbevo Anonymous Namespace End";
    public const string LegacyParamArray = "LegacyParamArray";
    private const string TempNullArrayName = "DorbevoTempNullArray";
    /// <summary>
    /// Prefix put ahead of comment text that keeps its multiline form; ConvertMultilineCommentLine
    /// inserts it and then moves its scan index past it.
    /// </summary>
    private const string MultilinePreserveMarker = "//Dorbevo multiline preserve";

    /// <summary>
    /// Operator characters after which CastOperandAfterOperator checks the next operand; the
    /// doubled forms "&amp;&amp;" and "||" are turned away inside that method.
    /// </summary>
    private static readonly List<char> arithmeticOperatorChars = new List<char>() { '+', '-', '*', '/', '|', '&' };
    /// <summary>
    /// Set only by the static constructor; it stays null when none of the four target checks
    /// matches.
    /// </summary>
    private static readonly string[] primitives;
    /// <summary>
    /// Leading whitespace of the line that opened a block comment that is still open; it is shared
    /// across calls so that continuation lines indented the same way keep that indentation in front
    /// of the marker.
    /// </summary>
    private static string multilineComment = "";
    private static readonly List<string> andOrOperatorList = new List<string>() { "&&", "||" };
    private static readonly List<string> aggregateKeywordList = new List<string>() { Keywords.Struct, Keywords.Class, Keywords.Enum, "union" };
    private static readonly List<string> restrictKeywordList = new List<string>() { "restrict", "__restrict__", "__restrict" };
    #endregion

    /// <summary>
    /// Runs once before the class is first used, so the App target flags must already be set by
    /// then; the checks run VB, Java, C++, then C#, and the first match wins.
    /// </summary>
    static StatementConversions()
    {
        if (App.TargetVB)
        {
            primitives = new string[] { "Boolean", "Byte", "Char", "Decimal", "Double", "Single", "Integer", "Long", "Object", "SByte", "Short", "String", "UInteger", "ULong", "UShort" };
        }
        else if (App.TargetJava)
        {
            primitives = new string[] { "boolean", "byte", "char", "double", "float", "int", "long", "sbyte", "short", "String" };
        }
        else if (App.TargetCpp)
        {
            primitives = new string[] { "bool", "byte", "char", "double", "float", "int", "long", "short", "String" };
        }
        else if (App.TargetCSharp || App.TargetCSharpVariant)
        {
            primitives = new string[] { "bool", "byte", "char", "decimal", "double", "float", "int", "long", "object", "sbyte", "short", "string", "uint", "ulong", "ushort" };
        }
    }

    #region Methods
    /// <summary>
    /// Adds a cast or value access to the operand that follows an arithmetic or bitwise operator
    /// when that operand is a wrapped variable.
    /// </summary>
    public static void CastOperandAfterOperator(ref string statement, string typeName, ref int start, ref int position)
    {
        // position is where scanning resumes after the left operand; at or past the end of the
        // statement there is no following operator to look at.
        if (position < statement.Length)
        {
            // The next non-blank character must be one of the operators; IndexOf then finds its
            // real index, skipping any whitespace in between.
            char operatorChar = StringUtilities.NextNonWhitespaceChar(statement, position);
            if (arithmeticOperatorChars.Contains(operatorChar))
            {
                int operatorPosition = statement.IndexOf(operatorChar, position);
                if (operatorPosition + 1 < statement.Length)
                {
                    // Logical "&&" and "||" are not arithmetic or bitwise, so their operands get
                    // no cast.
                    if (operatorChar == '&' && statement[operatorPosition + 1] == '&')
                    {
                        return;
                    }
                    if (operatorChar == '|' && statement[operatorPosition + 1] == '|')
                    {
                        return;
                    }
                    // The operand is read with no precedence bound and trimmed so it can be
                    // matched against the symbol table and found again in the text.
                    string operand = Expressions.GetOperandAfter(statement, operatorPosition, OperatorPrecedence.None).Trim();
                    if (SymbolTable.Current.IsWrappedVariable(operand))
                    {
                        // The search starts just past the operator so that the same name appearing
                        // earlier in the statement is not the one modified.
                        int operandPosition = TextSearch.IndexOf(statement, operand, operatorPosition + 1);
                        if (App.TargetCSharp || App.TargetCSharpVariant)
                        {
                            // In C# with typeName int, "a + b" with b wrapped becomes "a +
                            // (int)b", while a compound operand X becomes "(int)(X)".
                            if (Expressions.IsCompoundExpression(operand))
                            {
                                // The closing parenthesis goes in first, at the far end, so
                                // operandPosition still points at the operand when the opening
                                // text is inserted ahead of it.
                                statement = statement.Insert(operandPosition + operand.Length, ")");
                                statement = statement.Insert(operandPosition, "(" + typeName + ")(");
                                return;
                            }
                            statement = statement.Insert(operandPosition, "(" + typeName + ")");
                            return;
                        }
                        if (App.TargetCpp)
                        {
                            // C++ uses a functional-style conversion: operand b with typeName int
                            // becomes "int(b)", closing parenthesis inserted first for the same
                            // index reason.
                            statement = statement.Insert(operandPosition + operand.Length, ")");
                            statement = statement.Insert(operandPosition, typeName + "(");
                            return;
                        }
                        if (App.TargetJava)
                        {
                            if (Expressions.IsCompoundExpression(operand))
                            {
                                // A parenthesis is opened at start, and start and position are
                                // both moved by one so the caller's indexes still point at the
                                // same text.
                                statement = statement.Insert(start, "(");
                                start = start + 1;
                                position = position + 1;
                                // The added 1 accounts for the parenthesis just inserted at start,
                                // so the call text lands right after the operand: "(a +
                                // b).getValue()" style.
                                statement = statement.Insert(operandPosition + 1 + operand.Length, ").getValue()");
                                return;
                            }
                            // A plain Java operand b becomes "b.getValue()".
                            statement = statement.Insert(operandPosition + operand.Length, ".getValue()");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Simplifies the conditions of ternary expressions (If( calls in VB).
    /// </summary>
    public static void IfWithTernary(ref string statement)
    {
        // VB has no ?: operator, so its If( calls are found instead and their arguments split at
        // top-level commas.
        if (App.TargetVB)
        {
            int ifPosition = -1;
            // Each search resumes one past the previous match; the rewritten condition stays
            // inside the same call, so the loop keeps moving forward.
            while ((ifPosition = StringUtilities.IndexOfWord(statement, "If(", ifPosition + 1, true)) > -1)
            {
                int openPosition = statement.IndexOf('(', ifPosition);
                int closePosition = Brackets.GetClosingPosition(statement, openPosition);
                if (closePosition > -1)
                {
                    string arguments = Brackets.GetContents(statement, openPosition, closePosition);
                    if (arguments.Length > 0)
                    {
                        string[] parts = StringUtilities.SplitOutsideBrackets(arguments, ',', false);
                        // Only the three-argument form If(condition, a, b) is handled; other
                        // argument counts are skipped.
                        if (parts.Length == 3)
                        {
                            string condition = parts[0].Trim();
                            string originalCondition = condition;
                            // The text is replaced only when SimplifyCondition returns true; the
                            // original condition is kept to locate what must be replaced.
                            if (SimplifyCondition(ref condition, false))
                            {
                                // Searching from the opening parenthesis finds the condition
                                // inside this call rather than an identical text earlier in the
                                // statement.
                                int conditionPosition = TextSearch.IndexOf(statement, originalCondition, openPosition);
                                statement = StringUtilities.ReplaceAt(statement, conditionPosition, originalCondition.Length, condition);
                            }
                        }
                    }
                }
            }
            return;
        }
        // Other targets scan every '?' outside string literals.
        int questionPosition = -1;
        while ((questionPosition = StringUtilities.IndexOutsideStrings(statement, '?', questionPosition + 1)) > -1)
        {
            // Only a '?' that IsTernaryOperator accepts is handled.
            if (Expressions.IsTernaryOperator(statement, questionPosition))
            {
                // The condition is the operand before the '?', read with LogicalOrHigher as the
                // precedence bound.
                string condition = Expressions.GetOperandBefore(statement, questionPosition, OperatorPrecedence.LogicalOrHigher).Trim();
                if (condition.Length > 0)
                {
                    string originalCondition = condition;
                    if (SimplifyCondition(ref condition, false))
                    {
                        // LastIndexOf from the '?' finds the occurrence of the condition nearest
                        // before the operator.
                        int conditionPosition = TextSearch.LastIndexOf(statement, originalCondition, questionPosition);
                        statement = StringUtilities.ReplaceAt(statement, conditionPosition, originalCondition.Length, condition);
                        // The same '?' is found again after the replacement changed the
                        // statement's length, so the loop's +1 continues past it.
                        questionPosition = statement.IndexOf('?', conditionPosition + condition.Length);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts the elements of an initializer list between the given braces, recursing into nested array initializers.
    /// </summary>
    public static void ChangeInitializerStatements(ref string statement, string typeName, InitializerKind kind, int dimensions, bool isEnum, int openBracePosition, ref int closeBracePosition)
    {
        // With no type name no converter can be built, so the initializer is left as it is.
        if (typeName.Length == 0)
        {
            return;
        }
        // contents is the text between openBracePosition and its matching brace.
        string contents = Brackets.GetContents(statement, openBracePosition);
        if (contents.Length > 0)
        {
            string variableName = "";
            // One converter for the element type is reused for every element, with an empty
            // variable name.
            ValueConverter converter = new ValueConverter(typeName, variableName, "", isEnum);
            // Splitting only at top-level commas keeps nested braces and call arguments whole.
            string[] elements = StringUtilities.SplitOutsideBrackets(contents, ',', false);
            string result = "";
            bool failed = false;
            // result is rebuilt with ", " separators, so even "1,2" counts as changed once it
            // becomes "1, 2".
            for (int index = 0; index < elements.Length; index++)
            {
                if (index > 0)
                {
                    result += ", ";
                }
                string element = elements[index].Trim();
                // A nested row of a multi-dimensional array: for a 2-D array "{ {1, 2}, {3, 4} }"
                // each row "{1, 2}" is handled with dimensions reduced by one.
                if (kind == InitializerKind.ArrayType && dimensions > 1 && TextSearch.EndsWith(element, '}'))
                {
                    if (App.TargetVB)
                    {
                        if (!TextSearch.StartsWith(element, "New "))
                        {
                            // VB: row "{1, 2}" with typeName Integer and dimensions 2 becomes "New
                            // Integer() {1, 2}", since Repeat gives one "()".
                            element = "New " + typeName + StringUtilities.Repeat(dimensions - 1, "()") + " " + element;
                        }
                    }
                    else if (App.TargetCSharp && !TextSearch.StartsWith(element, "new "))
                    {
                        // C#: the same row becomes "new int[] {1, 2}"; this branch checks
                        // TargetCSharp only.
                        element = "new " + typeName + StringUtilities.Repeat(dimensions - 1, "[]") + " " + element;
                    }
                    // The element still ends with its own closing brace, so its opening brace is
                    // found from there after any prefix was added.
                    int innerClosePosition = element.Length - 1;
                    int innerOpenPosition = Brackets.GetOpeningPosition(element, innerClosePosition);
                    if (App.CancelRequested)
                    {
                        return;
                    }
                    // Recursion converts the row's elements one dimension lower and rewrites
                    // element in place before it is appended.
                    ChangeInitializerStatements(ref element, typeName, kind, dimensions - 1, isEnum, innerOpenPosition, ref innerClosePosition);
                    result += element;
                }
                else
                {
                    // A list element that starts with a brace can't be converted here, so the
                    // whole initializer is abandoned and left untouched.
                    if (kind == InitializerKind.ListType && TextSearch.StartsWith(element, '{'))
                    {
                        failed = true;
                        break;
                    }
                    // Dictionary entries must be braced pairs such as "{key, value}"; anything
                    // else abandons the whole list.
                    if (kind == InitializerKind.DictionaryType)
                    {
                        if (!TextSearch.StartsWith(element, '{') || !TextSearch.EndsWith(element, '}'))
                        {
                            failed = true;
                            break;
                        }
                    }
                    string[] pair = null;
                    string value;
                    if (kind == InitializerKind.ListType || kind == InitializerKind.ArrayType)
                    {
                        value = element;
                    }
                    else
                    {
                        // Strips the pair's outer braces: "{1, x}" gives "1, x".
                        string pairContents = Brackets.GetContents(element, 0, element.Length - 1);
                        if (pairContents.Length == 0)
                        {
                            failed = true;
                            break;
                        }
                        pair = StringUtilities.SplitOutsideBrackets(pairContents, ',', false);
                        // Exactly a key and a value are needed; more or fewer top-level commas
                        // abandon the whole list.
                        if (pair.Length != 2)
                        {
                            failed = true;
                            break;
                        }
                        // Only the value goes through the converter; the key is copied back
                        // trimmed.
                        value = pair[1].Trim();
                    }
                    converter.Convert(ref value, false);
                    if (kind == InitializerKind.ListType || kind == InitializerKind.ArrayType)
                    {
                        result += value;
                    }
                    else
                    {
                        // The pair is rebuilt without inner padding, e.g. "{ 1 , x }" becomes "{1,
                        // " + converted x + "}".
                        result = result + "{" + pair[0].Trim() + ", " + value + "}";
                    }
                }
            }
            // On failure nothing is written, so a partly converted list never reaches the
            // statement; on change, closeBracePosition is recomputed for the caller because the
            // contents' length may differ.
            if (!failed && result != contents)
            {
                // Only the text inside the braces is replaced: from just after the opening brace
                // up to, but not including, the closing one.
                statement = StringUtilities.ReplaceAt(statement, openBracePosition + 1, closeBracePosition - openBracePosition - 1, result);
                closeBracePosition = Brackets.GetClosingPosition(statement, openBracePosition);
            }
        }
    }

    /// <summary>
    /// Replaces a member access on a temporary object ("(new T(...)).member") with an access through the type name.
    /// </summary>
    public static void RemoveConstructionFromMemberAccess(ref string statement, ref string qualifier, string memberName, string typeName, ref int start, ref int qualifierEnd, ref int statementLength)
    {
        // Applies only when the qualifier begins with "(" + the New word + " " + typeName + "(",
        // i.e. a parenthesised construction of this type.
        if (TextSearch.StartsWith(qualifier, "(" + SyntaxWords.New + " " + typeName + "("))
        {
            int openPosition = qualifier.IndexOf('(');
            // The first parenthesis must close at the qualifier's last character, so the whole
            // qualifier is that one construction, as in "(new T(1))".
            if (Brackets.GetClosingPosition(qualifier, openPosition) == qualifier.Length - 1)
            {
                string replacement = typeName;
                // lengthChange is negative: qualifier "(new T(1))" has 10 characters and
                // replacement "T" has 1, giving -9, which then shifts the caller's end and length
                // indexes.
                int lengthChange = replacement.Length - qualifier.Length;
                // "qualifier.member" is replaced as a whole word by "T.member", matching the
                // qualifier exactly as written.
                statement = StringUtilities.ReplaceWholeWord(statement, qualifier + "." + memberName, replacement + "." + memberName, true, true);
                statement = StringUtilities.ReplaceWholeWord(statement, qualifier + "." + memberName, replacement + "." + memberName, true, true);
                qualifier = replacement;
                qualifierEnd = qualifierEnd + lengthChange;
                statementLength = statementLength + lengthChange;
            }
        }
    }

    /// <summary>
    /// Converts typeid expressions to typeof or GetType where possible, otherwise records a note.
    /// </summary>
    public static void ConvertTypeId(ref string statement)
    {
        // Without any '(' the statement can hold no "typeid(" call.
        if (statement.IndexOf('(') > -1)
        {
            int typeIdPosition = -1;
            while ((typeIdPosition = StringUtilities.IndexOfWord(statement, "typeid(", typeIdPosition + 1, true)) > -1)
            {
                if (App.CancelRequested)
                {
                    return;
                }
                // .NET targets: "typeid(Foo)" with Foo a known type or class becomes "typeof(Foo)"
                // in C# or "GetType(Foo)" in VB; only the keyword changes, the argument stays.
                if (App.ConvertingToDotNet)
                {
                    int openPosition = statement.IndexOf('(', typeIdPosition);
                    int closePosition = Brackets.GetClosingPosition(statement, openPosition);
                    if (closePosition > -1)
                    {
                        string argument = Brackets.GetContents(statement, openPosition, closePosition);
                        if (TypeRegistry.Current.IsType(argument) || TypeRegistry.Current.IsClass(argument))
                        {
                            if (App.TargetCSharp)
                            {
                                // "typeid" and "typeof" have the same length, so positions after
                                // the keyword are unchanged; the next search starts one past this
                                // match.
                                statement = StringUtilities.ReplaceAt(statement, typeIdPosition, "typeid".Length, "typeof");
                            }
                            else if (App.TargetVB)
                            {
                                statement = StringUtilities.ReplaceAt(statement, typeIdPosition, "typeid".Length, "GetType");
                            }
                        }
                        else
                        {
                            // An argument that is not a known type or class keeps typeid, and a
                            // note is recorded instead.
                            ConversionProgress.AddNote(NoteKind.ClassicTypeId);
                        }
                    }
                }
                else if (App.TargetJava)
                {
                    // Java and C++ targets never rewrite typeid; each occurrence only adds the
                    // note.
                    ConversionProgress.AddNote(NoteKind.ClassicTypeId);
                }
                else if (App.TargetCpp)
                {
                    ConversionProgress.AddNote(NoteKind.ClassicTypeId);
                }
            }
        }
    }

    /// <summary>
    /// Turns multiline comments into single line comments, line by line.
    /// </summary>
    public static void MultilineToSingleLineComments(List<string> lines)
    {
        CommentPreprocessor.Prepare(lines);
        // Both flags carry state from line to line and are set and cleared by
        // ConvertMultilineCommentLine through ref.
        bool inComment = false;
        bool inDefine = false;
        // index starts at -1 and is raised at the top of each pass, so "continue" still advances;
        // lines.Count is re-read each pass because the helper can insert lines.
        int index = -1;
        while (index < lines.Count - 1)
        {
            if (App.CancelRequested)
            {
                return;
            }
            ConversionProgress.Step();
            index++;
            int insertPosition = index;
            string line = lines[index].TrimEnd('\r');
            if (!inComment)
            {
                // Outside a block comment, a line that starts with a line comment needs no change.
                if (StringUtilities.StartsWithAt(line, 0, CommentMarkers.LineComment, true, true, true))
                {
                    continue;
                }
                if (line.Trim() == "/**/")
                {
                    lines[index] = "ignore";
                    continue;
                }
            }
            bool isComment;
            // insertPosition starts at the current index; the helper inserts any split-off lines
            // right after it.
            ConvertMultilineCommentLine(ref line, lines, ref insertPosition, ref inComment, ref inDefine, out isComment);
            int offset;
            // The rewritten line is stored at index moved by the offset GetLineOffset reports for
            // this position.
            ConversionProgress.GetLineOffset(lines, index, out offset);
            index += offset;
            lines[index] = line;
        }
    }

    private static void ConvertMultilineCommentLine(ref string line, List<string> lines, ref int insertPosition, ref bool inComment, ref bool inDefine, out bool isComment)
    {
        isComment = false;
        if (inComment)
        {
            int endPosition = TextSearch.IndexOf(line, "*/");
            if (endPosition > -1)
            {
                // A comment that opened on a #define line is dropped line by line, each replaced
                // by "ignore".
                if (inDefine)
                {
                    line = "ignore";
                }
                else if (App.ConvertingCppToVB || App.ConvertingCToCSharp)
                {
                    line = StringUtilities.ReplaceAt(line, endPosition, 2, "");
                    line = "//" + line;
                }
                else if (TextSearch.StartsWith(line, multilineComment))
                {
                    // A line indented at least like the opening line keeps that indentation, then
                    // the marker, then the rest of the line.
                    line = multilineComment + MultilinePreserveMarker + line.Substring(multilineComment.Length);
                }
                else
                {
                    // Otherwise the line's own leading whitespace goes ahead of the marker and the
                    // trimmed text.
                    line = StringUtilities.LeadingWhitespace(line) + MultilinePreserveMarker + line.TrimStart();
                }
                isComment = true;
                // Closing clears both flags so the next line is scanned for new comments.
                inComment = false;
                inDefine = false;
                return;
            }
            // Still inside the comment with no terminator: the same handling as above, with
            // nothing to remove.
            if (inDefine)
            {
                line = "ignore";
            }
            else if (App.ConvertingCppToVB || App.ConvertingCToCSharp)
            {
                line = "//" + line;
            }
            else if (TextSearch.StartsWith(line, multilineComment))
            {
                line = multilineComment + MultilinePreserveMarker + line.Substring(multilineComment.Length);
            }
            else
            {
                line = StringUtilities.LeadingWhitespace(line) + MultilinePreserveMarker + line.TrimStart();
            }
            isComment = true;
            return;
        }
        if (StringUtilities.IndexOutsideStrings(line, "/*", 0, false, true) > -1)
        {
            // Cleared so indentation from an earlier comment can't leak into this one.
            multilineComment = "";
            int lineCommentPosition;
            if (App.TargetVB)
            {
                lineCommentPosition = CommentMarkers.IndexOfVBComment(line);
            }
            else
            {
                lineCommentPosition = CommentMarkers.IndexOfLineComment(line);
            }
            int startPosition = -1;
            while ((startPosition = StringUtilities.IndexOutsideStrings(line, "/*", startPosition + 1, false, true)) > -1)
            {
                if (App.CancelRequested)
                {
                    return;
                }
                if (lineCommentPosition <= -1 || lineCommentPosition >= startPosition)
                {
                    bool atLineStart;
                    if (StringUtilities.StartsWithAt(line, 0, "/*", true, true, true))
                    {
                        atLineStart = true;
                    }
                    else
                    {
                        if (line[startPosition - 1] == '/')
                        {
                            return;
                        }
                        atLineStart = false;
                    }
                    int endPosition = TextSearch.IndexOf(line, "*/", startPosition + 2);
                    if (endPosition > -1 && endPosition + 2 < line.Length && StringUtilities.StartsWithAt(line, endPosition + 2, "/*", false, true, true))
                    {
                        endPosition = TextSearch.IndexOf(line, "*/", endPosition + 2);
                    }
                    // No terminator on this line: the comment continues on the lines that follow.
                    if (endPosition == -1)
                    {
                        inComment = true;
                        // A comment opening on a #define line is cut from it, and later lines of
                        // that comment become "ignore".
                        inDefine = StringUtilities.StartsWithAt(line, 0, "#define", true, true, true);
                        if (inDefine)
                        {
                            line = line.Substring(0, startPosition).TrimEnd();
                            return;
                        }
                        if (atLineStart)
                        {
                            if (App.ConvertingCppToVB || App.ConvertingCToCSharp)
                            {
                                line = "//" + line.Remove(startPosition, 2);
                            }
                            else
                            {
                                // The indentation is remembered for the continuation lines, which
                                // are compared against it.
                                multilineComment = StringUtilities.LeadingWhitespace(line);
                                line = StringUtilities.LeadingWhitespace(line) + MultilinePreserveMarker + line.TrimStart();
                                startPosition += MultilinePreserveMarker.Length;
                            }
                            isComment = true;
                        }
                        else
                        {
                            if (StringUtilities.PreviousNonWhitespaceChar(line, startPosition - 1) == '{')
                            {
                                int bracePosition = line.LastIndexOf('{', startPosition);
                                string commentText = line.Substring(startPosition);
                                // insertPosition advances before each insert so the two new lines
                                // follow the current line in order and the caller's loop later
                                // reaches them.
                                insertPosition = insertPosition + 1;
                                lines.Insert(insertPosition, StringUtilities.LeadingWhitespace(line) + "{");
                                insertPosition = insertPosition + 1;
                                lines.Insert(insertPosition, StringUtilities.LeadingWhitespace(line) + commentText);
                                line = line.Substring(0, bracePosition).TrimEnd();
                                inComment = false;
                                return;
                            }
                            if (App.ConvertingCppToVB || App.ConvertingCToCSharp)
                            {
                                line = StringUtilities.ReplaceAt(line, startPosition, 2, "//");
                            }
                            else
                            {
                                line = line.Insert(startPosition, MultilinePreserveMarker);
                                startPosition += MultilinePreserveMarker.Length;
                            }
                        }
                    }
                    else if (line.Length > endPosition + 2 && line.Substring(endPosition + 2).Trim().Length > 0)
                    {
                        if (atLineStart)
                        {
                            line = StringUtilities.LeadingWhitespace(line) + line.Substring(endPosition + 2).Trim();
                        }
                        else
                        {
                            line = line.Substring(0, startPosition) + line.Substring(endPosition + 2);
                            StringUtilities.CollapseSpaces(ref line);
                        }
                    }
                    else if (atLineStart)
                    {
                        if (App.ConvertingCppToVB || App.ConvertingCToCSharp)
                        {
                            // The terminator is removed first so startPosition, which lies before
                            // it, stays valid.
                            line = StringUtilities.ReplaceAt(line, endPosition, 2, "");
                            line = StringUtilities.ReplaceAt(line, startPosition, 2, "//");
                        }
                        else
                        {
                            line = StringUtilities.LeadingWhitespace(line) + MultilinePreserveMarker + line.TrimStart();
                            startPosition += MultilinePreserveMarker.Length;
                        }
                        isComment = true;
                    }
                    else
                    {
                        line = StringUtilities.ReplaceAt(line, endPosition, 2, "");
                        line = StringUtilities.ReplaceAt(line, startPosition, 2, "//");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the given visibility modifier, or a public or private one, to a statement that has none.
    /// </summary>
    public static void AddAccessModifier(ref string statement, string modifier, bool isPublic, bool isGlobal)
    {
        // A statement that already has an access modifier is left unchanged.
        if (!Modifiers.HasAccessModifier(statement))
        {
            // An explicit modifier takes precedence over isPublic and isGlobal and is placed after
            // the leading whitespace: "  int x;" with "protected" gives "  protected int x;".
            if (modifier.Length > 0)
            {
                statement = StringUtilities.LeadingWhitespace(statement) + modifier + " " + statement.Trim();
                return;
            }
            // C++ to VB writes the VB keywords directly; other conversions take the words from
            // Keywords.
            if (App.ConvertingCppToVB)
            {
                if (isPublic || isGlobal)
                {
                    statement = StringUtilities.LeadingWhitespace(statement) + "Public " + statement.Trim();
                    return;
                }
                statement = StringUtilities.LeadingWhitespace(statement) + "Private " + statement.Trim();
                return;
            }
            // Global declarations are made public just like public ones; everything else becomes
            // private.
            if (isPublic || isGlobal)
            {
                statement = StringUtilities.LeadingWhitespace(statement) + Keywords.Public + " " + statement.Trim();
                return;
            }
            statement = StringUtilities.LeadingWhitespace(statement) + Keywords.Private + " " + statement.Trim();
        }
    }

    /// <summary>
    /// Rewrites C-style casts, dropping pointer and reference markers and dereferences of the cast value.
    /// </summary>
    public static void ConvertCStyleCasts(ref string statement)
    {
        int openPosition = -1;
        // Every '(' outside strings is tried as the start of a cast; the search resumes one past
        // it after any rewrite.
        while ((openPosition = StringUtilities.IndexOutsideStrings(statement, '(', openPosition + 1)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }
            int closePosition = Brackets.GetClosingPosition(statement, openPosition);
            // An unmatched parenthesis ends the whole scan.
            if (closePosition == -1)
            {
                return;
            }
            // A cast needs an operand after its ')': with a trailing ';' at least two characters
            // must follow it, otherwise at least one.
            if (TextSearch.EndsWith(statement, ';'))
            {
                if (closePosition + 3 > statement.Length)
                {
                    continue;
                }
            }
            else if (closePosition + 2 > statement.Length)
            {
                continue;
            }
            string castContents = Brackets.GetContents(statement, openPosition, closePosition);
            if (castContents.Length != 0)
            {
                // Trailing '*', '&' and spaces are stripped, then other whitespace: "(char *)"
                // gives castType "char".
                string castType = castContents.TrimEnd('*', '&', ' ').TrimEnd();
                bool isCast = false;
                // A multi-word type counts as a cast when it starts with class, enum, struct or
                // const, and that word is dropped: "(const Foo*)" gives "Foo".
                if (castType.IndexOf(' ') > -1)
                {
                    if (TextSearch.StartsWith(castType, Keywords.Class + " "))
                    {
                        castType = castType.Substring(Keywords.Class.Length + 1);
                        isCast = true;
                    }
                    else if (TextSearch.StartsWith(castType, Keywords.Enum + " "))
                    {
                        castType = castType.Substring(Keywords.Enum.Length + 1);
                        isCast = true;
                    }
                    else if (TextSearch.StartsWith(castType, Keywords.Struct + " "))
                    {
                        castType = castType.Substring(Keywords.Struct.Length + 1);
                        isCast = true;
                    }
                    else if (TextSearch.StartsWith(castType, Keywords.Const + " "))
                    {
                        castType = castType.Substring(Keywords.Const.Length + 1);
                        isCast = true;
                    }
                }
                // The remaining text must parse as a type name; otherwise this parenthesis is left
                // alone.
                if (TypeParser.GetTypeName(castType, 0).Length != 0)
                {
                    if (!isCast)
                    {
                        // A single-word type counts as a cast only when marked as a pointer or
                        // reference, so "(int)x" stays while "(int*)p" is rewritten.
                        if (TextSearch.EndsWith(castContents, '*') || TextSearch.EndsWith(castContents, '&'))
                        {
                            isCast = true;
                        }
                    }
                    if (isCast)
                    {
                        // castStart begins at the '(' and may move left to take in dereferences
                        // that the rewrite removes.
                        int castStart = openPosition;
                        if (openPosition > 0)
                        {
                            char previousChar = StringUtilities.PreviousNonWhitespaceChar(statement, openPosition - 1);
                            // "*(int*)p": the dereferencing star joins the replaced span, giving
                            // "(int)p".
                            if (previousChar == '*')
                            {
                                int asteriskPosition = statement.LastIndexOf('*', openPosition - 1);
                                if (Pointers.IsDereference(statement, asteriskPosition))
                                {
                                    castStart = asteriskPosition;
                                    // Nested "*(*(T*)p)": the outer star joins the span and the
                                    // outer closing parenthesis is deleted first, since it lies
                                    // after the span, giving "(T)p".
                                    if (asteriskPosition > 0 && StringUtilities.PreviousNonWhitespaceChar(statement, asteriskPosition - 1) == '(')
                                    {
                                        int outerOpenPosition = statement.LastIndexOf('(', asteriskPosition);
                                        if (outerOpenPosition - 1 > 0 && StringUtilities.PreviousNonWhitespaceChar(statement, outerOpenPosition - 1) == '*')
                                        {
                                            int outerAsteriskPosition = statement.LastIndexOf('*', outerOpenPosition - 1);
                                            if (Pointers.IsDereference(statement, outerAsteriskPosition))
                                            {
                                                int outerClosePosition = Brackets.GetClosingPosition(statement, outerOpenPosition);
                                                if (outerClosePosition > -1)
                                                {
                                                    castStart = outerAsteriskPosition;
                                                    statement = statement.Remove(outerClosePosition, 1);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (previousChar == '(')
                            {
                                // "x = *((T*)p)": the outer star joins the span and the outer
                                // closing parenthesis is deleted, giving "x = (T)p"; the outer '('
                                // must sit at index 2 or later.
                                int outerOpenPosition = statement.LastIndexOf('(', openPosition - 1);
                                if (outerOpenPosition - 1 > 0 && StringUtilities.PreviousNonWhitespaceChar(statement, outerOpenPosition - 1) == '*')
                                {
                                    int outerAsteriskPosition = statement.LastIndexOf('*', outerOpenPosition - 1);
                                    if (Pointers.IsDereference(statement, outerAsteriskPosition))
                                    {
                                        int outerClosePosition = Brackets.GetClosingPosition(statement, outerOpenPosition);
                                        if (outerClosePosition > -1)
                                        {
                                            castStart = outerAsteriskPosition;
                                            statement = statement.Remove(outerClosePosition, 1);
                                        }
                                    }
                                }
                            }
                        }
                        // Pointer-to-char casts become string casts: "(char*)buf" gives
                        // "(string)buf" for conversions to C# and "(String)buf" for C++ to Java;
                        // other conversions leave such a cast as it is.
                        if (TextSearch.EndsWith(castContents, '*') && Pointers.IsCharType(castType))
                        {
                            if (App.ConvertingCppToCSharp || App.ConvertingCToCSharp || App.ConvertingCppCliToCSharp)
                            {
                                statement = StringUtilities.ReplaceAt(statement, castStart, 1 + closePosition - castStart, "(string)");
                            }
                            else if (App.ConvertingCppToJava)
                            {
                                statement = StringUtilities.ReplaceAt(statement, castStart, 1 + closePosition - castStart, "(String)");
                            }
                        }
                        else
                        {
                            // Any other cast keeps only the bare type: "(Foo*)p" gives "(Foo)p",
                            // and "*(Foo*)p" also gives "(Foo)p".
                            statement = StringUtilities.ReplaceAt(statement, castStart, 1 + closePosition - castStart, "(" + castType + ")");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Changes a named cast (such as reinterpret_cast&lt;T&gt;(value)) to a plain cast.
    /// </summary>
    public static void ConvertNamedCast(ref string statement, string castKeyword)
    {
        int castPosition = -1;
        // Each occurrence of the given keyword outside strings is tried, e.g. "static_cast".
        while ((castPosition = StringUtilities.IndexOutsideStrings(statement, castKeyword, castPosition + 1, false, true)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }
            // The first '<' after the keyword opens the type argument, and GetClosingAnglePosition
            // finds its matching '>'.
            int lessThanPosition = statement.IndexOf('<', castPosition);
            if (lessThanPosition != -1)
            {
                int greaterThanPosition = Brackets.GetClosingAnglePosition(statement, lessThanPosition);
                // Only when '(' follows the '>' is this treated as a cast call.
                if (greaterThanPosition != -1 && StringUtilities.NextNonWhitespaceChar(statement, greaterThanPosition + 1) == '(')
                {
                    string castType = statement.Substring(lessThanPosition + 1, greaterThanPosition - lessThanPosition - 1).Trim();
                    int openPosition = statement.IndexOf('(', greaterThanPosition + 1);
                    // A pointer cast of an address, "reinterpret_cast<T*>(&x)", drops the '&'.
                    if (TextSearch.EndsWith(castType, '*') && StringUtilities.NextNonWhitespaceChar(statement, openPosition + 1) == '&')
                    {
                        int ampersandPosition = statement.IndexOf('&', openPosition);
                        statement = statement.Remove(ampersandPosition, 1);
                    }
                    // Trailing stars and spaces are dropped from the type: "T *" gives "T".
                    castType = castType.TrimEnd(' ', '*');
                    // The closing parenthesis is found after the '&' removal so its index matches
                    // the current text.
                    int closePosition = Brackets.GetClosingPosition(statement, openPosition);
                    if (closePosition != -1)
                    {
                        string argument = Brackets.GetInnerContents(statement, openPosition, closePosition);
                        // When the argument, ignoring leading '*' and spaces, is not compound, its
                        // parentheses go: "static_cast<int>(x)" ends as "(int)x", while "(a + b)"
                        // keeps them and gives "(int)(a + b)".
                        if (!Expressions.IsCompoundExpression(argument.TrimStart('*', ' ')))
                        {
                            statement = StringUtilities.ReplaceAt(statement, openPosition, 1 + closePosition - openPosition, argument);
                        }
                        // This replacement runs after the argument edit because it lies earlier in
                        // the statement, so the argument's indexes were still valid for that first
                        // edit.
                        statement = StringUtilities.ReplaceAt(statement, castPosition, greaterThanPosition - castPosition + 1, "(" + castType + ")");
                    }
                }
            }
        }
    }
    #endregion
}
