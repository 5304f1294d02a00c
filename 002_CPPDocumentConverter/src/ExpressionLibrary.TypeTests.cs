/*
 * Decides from the raw text of an expression whether it yields a character, boolean, string or
 * numeric value under the current source and destination languages, and finds integer types from
 * shift operators or literals. InitializeKnownMembers fills shared name lists according to App
 * language flags: StringProperties, BooleanProperties, IntegerProperties,
 * StringMethodsWithArguments, StringMethodsWithoutArguments, BooleanMethods and KnownMembers. The
 * member-access tests match the ending of an expression against these lists, so they find nothing
 * until the lists have been filled. HasCharType, HasStringType and HasNumericType defer to
 * TryGetExpressionType and then check the primitive type, modifiers and suffix it reports. The
 * private tests work directly on the text, using the Brackets helpers to skip anything nested in
 * round, square, curly or angle brackets. _g3545 reports the integer type it finds and records the
 * first type found in the caller's overallType.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Windows.Forms;

internal static partial class ExpressionLibrary
{
    /// <summary>
    /// Each block runs only when its App flag holds, and entries are only appended, never cleared,
    /// so the lists reflect the flags at the time of the call. Several blocks share a flag and are
    /// split by language so that .NET, Python, VB, C++ and Java names stay grouped.
    /// </summary>
    private static void InitializeKnownMembers()
    {
        if (InvolvesDotNet)
        {
            // Name and Text go to StringProperties, which IsStringMemberAccess reads as string properties; Enabled and
            // Visible go to the list IsBooleanMemberAccess reads as boolean properties.
            StringProperties.Add("Name");
            StringProperties.Add("Text");
            BooleanProperties.Add("Enabled");
            BooleanProperties.Add("Visible");
            // The integer list gets common .NET size and position property names; Java's lowercase
            // "length" is added further down.
            IntegerProperties.Add("Capacity");
            IntegerProperties.Add("Count");
            IntegerProperties.Add("Length");
            IntegerProperties.Add("Index");
            IntegerProperties.Add("Width");
            IntegerProperties.Add("Height");
        }
        // Python's str takes its value as an argument, so it goes only to the with-arguments list
        // and not to the argument-less one.
        if (App.DestinationIsPython)
        {
            StringMethodsWithArguments.Add("str");
        }
        if (InvolvesDotNet)
        {
            // StringMethodsWithArguments holds string methods called with arguments, read by IsStringMemberAccess and IsCharacterExpression.
            StringMethodsWithArguments.Add("Substring");
            StringMethodsWithArguments.Add("Trim");
            StringMethodsWithArguments.Add("TrimEnd");
            StringMethodsWithArguments.Add("TrimStart");
            StringMethodsWithArguments.Add("ToString");
        }
        if (App.DestinationIsPython)
        {
            // Each KnownMember pairs a name with the PrimitiveType it yields and an isProperty
            // flag. Python's int and len are entered with the flag false, while find and rfind are
            // entered with it true.
            KnownMembers.Add(new KnownMember("int", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("len", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("find", PrimitiveType.Int, isProperty: true));
            KnownMembers.Add(new KnownMember("rfind", PrimitiveType.Int, isProperty: true));
        }
        if (InvolvesDotNet)
        {
            KnownMembers.Add(new KnownMember("Count", PrimitiveType.Int, isProperty: true));
            // The result width follows the name: ToInt16 gives Short, ToInt32 gives Int and
            // ToInt64 gives Long, and the ToUInt variants give the matching unsigned types.
            KnownMembers.Add(new KnownMember("ToInt16", PrimitiveType.Short, isProperty: true));
            KnownMembers.Add(new KnownMember("ToInt32", PrimitiveType.Int, isProperty: true));
            KnownMembers.Add(new KnownMember("ToInt64", PrimitiveType.Long, isProperty: true));
            KnownMembers.Add(new KnownMember("ToUInt16", PrimitiveType.UnsignedShort, isProperty: true));
            KnownMembers.Add(new KnownMember("ToUInt32", PrimitiveType.UnsignedInt, isProperty: true));
            KnownMembers.Add(new KnownMember("ToUInt64", PrimitiveType.UnsignedLong, isProperty: true));
            // The IndexOf family yields a position, so each is typed Int.
            KnownMembers.Add(new KnownMember("IndexOf", PrimitiveType.Int, isProperty: true));
            KnownMembers.Add(new KnownMember("IndexOfAny", PrimitiveType.Int, isProperty: true));
            KnownMembers.Add(new KnownMember("LastIndexOf", PrimitiveType.Int, isProperty: true));
            KnownMembers.Add(new KnownMember("LastIndexOfAny", PrimitiveType.Int, isProperty: true));
        }
        // These VB runtime functions are keyed on SourceIsVB alone. All of them yield Int and are
        // entered with isProperty false.
        if (App.SourceIsVB)
        {
            KnownMembers.Add(new KnownMember("Asc", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("AscW", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("Len", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("InStr", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("InStrRev", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("LBound", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("UBound", PrimitiveType.Int, isProperty: false));
        }
        if (App.DestinationIsPython)
        {
            // These Python string methods are argument-less. IsStringMemberAccess matches them
            // only when the call ends in "()".
            StringMethodsWithoutArguments.Add("casefold");
            StringMethodsWithoutArguments.Add("lstrip");
            StringMethodsWithoutArguments.Add("rstrip");
            StringMethodsWithoutArguments.Add("strip");
            StringMethodsWithoutArguments.Add("upper");
        }
        if (InvolvesDotNet)
        {
            // These .NET string methods are matched in their bare "()" form.
            StringMethodsWithoutArguments.Add("Trim");
            StringMethodsWithoutArguments.Add("TrimEnd");
            StringMethodsWithoutArguments.Add("TrimStart");
            StringMethodsWithoutArguments.Add("ToUpper");
            StringMethodsWithoutArguments.Add("ToLower");
            StringMethodsWithoutArguments.Add("ToString");
        }
        if (App.DestinationIsPython)
        {
            // BooleanMethods holds boolean methods; IsBooleanMemberAccess matches them only when called with arguments.
            BooleanMethods.Add("endswith");
            BooleanMethods.Add("isalpha");
            BooleanMethods.Add("isalnum");
            BooleanMethods.Add("isdigit");
            BooleanMethods.Add("islower");
            BooleanMethods.Add("isspace");
            BooleanMethods.Add("isupper");
            BooleanMethods.Add("startswith");
        }
        if (InvolvesDotNet)
        {
            // Contains, Equals, Exists, StartsWith, EndsWith and ToBoolean count as boolean only
            // when IsBooleanMemberAccess finds a non-empty argument list after them.
            BooleanMethods.Add("Contains");
            BooleanMethods.Add("Equals");
            BooleanMethods.Add("Exists");
            BooleanMethods.Add("StartsWith");
            BooleanMethods.Add("EndsWith");
            BooleanMethods.Add("ToBoolean");
        }
        if (App.DestinationIsCPlus)
        {
            // The C++ standard conversion functions are spelt with '.' in place of '::'. Each maps
            // to the integer width of its result.
            KnownMembers.Add(new KnownMember("std.stoi", PrimitiveType.Int, isProperty: false));
            KnownMembers.Add(new KnownMember("std.stoll", PrimitiveType.Long, isProperty: false));
            KnownMembers.Add(new KnownMember("std.stoul", PrimitiveType.UnsignedInt, isProperty: false));
            KnownMembers.Add(new KnownMember("std.stoull", PrimitiveType.UnsignedLong, isProperty: false));
        }
        if (App.ConvertJavaToCSharp)
        {
            // The Java-to-C# helper for current Unix time in milliseconds is typed Long.
            KnownMembers.Add(new KnownMember("DateTimeHelperClass.CurrentUnixTimeMillis", PrimitiveType.Long, isProperty: false));
        }
        if (App.ConvertCSharpToCPlus || App.ConvertToCSharp)
        {
            // Lowercase length and size are typed Int when converting C# to C++ or when converting
            // to C#.
            KnownMembers.Add(new KnownMember("length", PrimitiveType.Int, isProperty: true));
            KnownMembers.Add(new KnownMember("size", PrimitiveType.Int, isProperty: true));
        }
        if (!App.InvolvesJava)
        {
            // Everything below this return applies only when Java is involved, so an entry for any
            // other language has to be placed above it.
            return;
        }
        // Java's lowercase "length" goes into IntegerProperties as well as into KnownMembers.
        IntegerProperties.Add("length");
        KnownMembers.Add(new KnownMember("length", PrimitiveType.Int, isProperty: true));
        KnownMembers.Add(new KnownMember("size", PrimitiveType.Int, isProperty: true));
        KnownMembers.Add(new KnownMember("getLength", PrimitiveType.Int, isProperty: true));
        KnownMembers.Add(new KnownMember("Integer.valueOf", PrimitiveType.Int, isProperty: false));
        KnownMembers.Add(new KnownMember("Short.valueOf", PrimitiveType.Short, isProperty: false));
        KnownMembers.Add(new KnownMember("Long.valueOf", PrimitiveType.Long, isProperty: false));
        // parseInt, parseShort and parseLong map to Int, Short and Long. The unsigned parse names
        // below are added only when the destination is Java.
        KnownMembers.Add(new KnownMember("parseInt", PrimitiveType.Int, isProperty: true));
        KnownMembers.Add(new KnownMember("parseShort", PrimitiveType.Short, isProperty: true));
        KnownMembers.Add(new KnownMember("parseLong", PrimitiveType.Long, isProperty: true));
        if (App.DestinationIsJava)
        {
            KnownMembers.Add(new KnownMember("parseUInt", PrimitiveType.UnsignedInt, isProperty: true));
            KnownMembers.Add(new KnownMember("parseUShort", PrimitiveType.UnsignedShort, isProperty: true));
            KnownMembers.Add(new KnownMember("parseULong", PrimitiveType.UnsignedLong, isProperty: true));
        }
        KnownMembers.Add(new KnownMember("indexOf", PrimitiveType.Int, isProperty: true));
        KnownMembers.Add(new KnownMember("lastIndexOf", PrimitiveType.Int, isProperty: true));
        // "substring" goes into both string method lists, so IsStringMemberAccess matches both
        // "x.substring()" and "x.substring(1, 3)". The other Java string methods are entered only
        // in their argument-less form.
        StringMethodsWithoutArguments.Add("trim");
        StringMethodsWithoutArguments.Add("toLowerCase");
        StringMethodsWithoutArguments.Add("toUpperCase");
        StringMethodsWithoutArguments.Add("toString");
        StringMethodsWithoutArguments.Add("substring");
        StringMethodsWithArguments.Add("substring");
        // The lowercase Java boolean methods join the .NET ones in the same BooleanMethods list
        // and are matched by the same ending test.
        BooleanMethods.Add("contains");
        BooleanMethods.Add("equals");
        BooleanMethods.Add("exists");
        BooleanMethods.Add("startsWith");
        BooleanMethods.Add("endsWith");
    }

    /// <summary>
    /// Read-only views of StringProperties, StringMethodsWithoutArguments and
    /// StringMethodsWithArguments, for use outside this class. They show whatever
    /// InitializeKnownMembers has added.
    /// </summary>
    public static IReadOnlyList<string> _g3532 => StringProperties;

    public static IReadOnlyList<string> _g3533 => StringMethodsWithoutArguments;

    public static IReadOnlyList<string> _g3534 => StringMethodsWithArguments;

    /// <summary>
    /// The whole expression must equal a name in ArgumentTypedMathMethods; a call with its
    /// arguments attached does not match.
    /// </summary>
    public static bool IsArgumentTypedMathMethod(string expression)
    {
        return ArgumentTypedMathMethods.Contains(expression);
    }

    /// <summary>
    /// True only when TryGetExpressionType succeeds with negation and false both disallowed, the
    /// result's primitive type is Char, and both the modifiers and the suffix are empty. A Char
    /// result that carries any modifier gives false.
    /// </summary>
    public static bool HasCharType(string expression)
    {
        if (TryGetExpressionType(expression, out var result, out var modifiers, out var suffix, permitNegation: false, permitFalse: false) && GetPrimitiveType(result) == PrimitiveType.Char && modifiers.Length == 0 && suffix.Length == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks run in this order: plain char literals; VB char literals and Chr or ChrW calls;
    /// indexing into a string expression; VB ControlChars members; .Chars and .charAt access; .NET
    /// char case conversions. The first check that matches returns true, and if none does the
    /// result is false.
    /// </summary>
    private static bool IsCharacterExpression(string expression)
    {
        if (StringUtils.IsCharLiteral(expression))
        {
            return true;
        }
        if (App.InvolvesVB)
        {
            if (StringUtils.IsVBCharLiteral(expression))
            {
                return true;
            }
            // Case must match under App.SourceIsVB and is ignored otherwise. The qualified forms need a
            // '.' and must be strictly longer than the qualified name, so the name alone does not
            // count.
            if (StringUtils.RegionMatches(expression, 0, "ChrW", sentenceCase: false, permitEqualSign: false, ignoreCase: !App.SourceIsVB) || (expression.IndexOf('.') > -1 && expression.Length > "Microsoft.VisualBasic.Strings.ChrW".Length && StringUtils.RegionMatches(expression, 0, "Microsoft.VisualBasic.Strings.ChrW", sentenceCase: false, permitEqualSign: false, !App.SourceIsVB)) || (StringUtils.RegionMatches(expression, 0, "Chr", sentenceCase: false, permitEqualSign: false, !App.SourceIsVB) || (expression.IndexOf('.') > -1 && expression.Length > "Microsoft.VisualBasic.Strings.Chr".Length && StringUtils.RegionMatches(expression, 0, "Microsoft.VisualBasic.Strings.Chr", sentenceCase: false, permitEqualSign: false, !App.SourceIsVB))))
            {
                return true;
            }
        }
        // Under SourceIsVB a trailing ')' can also index a string, so it is accepted here as well
        // as ']'. For example, in "\"abc\"[1]" the opening bracket is at index 5 and the operand
        // is the literal "\"abc\"", which IsStringExpression accepts, so the result is true.
        if (StringUtils.TrimmedEndsWith(expression, ']') || (App.SourceIsVB && StringUtils.TrimmedEndsWith(expression, ')')))
        {
            // openBracket marks where the final bracket group opens. A value of 0 or less is refused,
            // since the indexed text before it would be empty.
            int openBracket = Brackets.FindOpeningBracket(expression, expression.Length - 1);
            if (openBracket > 0)
            {
                // operand is the indexed text; only a string operand makes the indexing yield a
                // character.
                string operand = expression.Substring(0, openBracket).TrimEnd();
                if (IsStringExpression(operand))
                {
                    // With App.SourceIsVB a trailing "(...)" can be an index or a call. If the text
                    // before it ends in a StringMethodsWithoutArguments name, the brackets are that call's argument list
                    // and the result is a whole string, not one character, so the match is
                    // refused.
                    if (App.SourceIsVB)
                    {
                        foreach (string method in StringMethodsWithoutArguments)
                        {
                            if (StringUtils.MatchesEndingAt(operand, -1, "." + method, sentenceCase: false, ignoreCase: false, permitEqualSign: false))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
        }
        // The remaining forms are all qualified names, so text without a '.' skips straight to
        // false.
        if (expression.IndexOf('.') > -1)
        {
            // The length test requires at least one character after the ControlChars prefix, so
            // the prefix alone is not a member.
            if (App.SourceIsVB && expression.Length > "Microsoft.VisualBasic.ControlChars.".Length)
            {
                // Calling ToString on a ControlChars member produces a string, so that form is
                // refused before the member test.
                if (StringUtils.TrimmedEndsWith(expression, ".ToString()"))
                {
                    return false;
                }
                // CrLf and NewLine hold two characters, so they are strings, and IsStringExpression reports
                // them as such. Every other ControlChars member counts as a character.
                if (StringUtils.RegionMatches(expression, 0, "Microsoft.VisualBasic.ControlChars.", sentenceCase: false, permitEqualSign: false, ignoreCase: false) && !StringUtils.SameText(expression, "Microsoft.VisualBasic.ControlChars.CrLf") && !StringUtils.SameText(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
                {
                    return true;
                }
            }
            // This VB indexer form is ".Chars[...]". The ')' form is tested in the next block.
            if (App.InvolvesVB && expression[expression.Length - 1] == ']')
            {
                int openBracket = Brackets.FindOpeningBracket(expression, expression.Length - 1);
                // openBracket - 1 is the last position before the opening bracket, so ".Chars" must end
                // exactly there.
                if (openBracket > -1 && StringUtils.MatchesEndingAt(expression, openBracket - 1, ".Chars", ignoreCase: true, sentenceCase: true, permitEqualSign: true))
                {
                    return true;
                }
            }
            // ".charAt(...)" under Java and ".Chars(...)" under VB select one character of a
            // string. As in the ']' case, the name must end exactly before the opening bracket.
            if (expression[expression.Length - 1] == ')')
            {
                int openBracket = Brackets.FindOpeningBracket(expression, expression.Length - 1);
                if (openBracket > -1)
                {
                    // The arguments ignoreCase: true and sentenceCase: true are passed here,
                    // unlike in the suffix tests against the name lists.
                    if (App.InvolvesJava && StringUtils.MatchesEndingAt(expression, openBracket - 1, ".charAt", ignoreCase: true, sentenceCase: true, permitEqualSign: true))
                    {
                        return true;
                    }
                    if (App.InvolvesVB && StringUtils.MatchesEndingAt(expression, openBracket - 1, ".Chars", ignoreCase: true, sentenceCase: true, permitEqualSign: true))
                    {
                        return true;
                    }
                }
                // The .NET Char, Java Character and C# char spellings of ToUpper and ToLower all
                // set isCharCaseConversion. Each prefix includes the '(' so that a longer method
                // name does not match.
                if (InvolvesDotNet && expression.IndexOf('(') > -1)
                {
                    bool isCharCaseConversion = false;
                    if (StringUtils.StartsWithString(expression, "System.Char.ToUpper(") || StringUtils.StartsWithString(expression, "System.Char.ToLower("))
                    {
                        isCharCaseConversion = true;
                    }
                    else if (StringUtils.StartsWithString(expression, "char.ToUpper(") || StringUtils.StartsWithString(expression, "char.ToLower("))
                    {
                        isCharCaseConversion = true;
                    }
                    else if (StringUtils.StartsWithString(expression, "Char.ToUpper(") || StringUtils.StartsWithString(expression, "Char.ToLower(") || StringUtils.StartsWithString(expression, "Character.ToUpper(") || StringUtils.StartsWithString(expression, "Character.ToLower("))
                    {
                        isCharCaseConversion = true;
                    }
                    if (isCharCaseConversion)
                    {
                        int openParen = expression.IndexOf('(');
                        // The first '(' must close at the very end, so the conversion is the whole
                        // expression. For "char.ToUpper(c)" the '(' is at 12 and its closing
                        // bracket is at 14, which is the last index of the 15 characters, so the
                        // result is true. "char.ToUpper(c) + s" is refused.
                        if (Brackets.FindClosingBracket(expression, openParen) == expression.Length - 1)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Removes brackets that IsEnclosedInParentheses accepts as enclosing the whole expression, and repeats so
    /// nested pairs go too. Under App.DestinationIsCPlus a leading '*' and spaces are dropped after each pass.
    /// For example, "(*(x))" ends as "x" when each wrapped form is accepted.
    /// </summary>
    private static void RemoveEnclosingParentheses(ref string expression)
    {
        // The caller's string is replaced through ref, and the loop stops at the first form that
        // IsEnclosedInParentheses rejects.
        while (LineHelper.IsEnclosedInParentheses(expression))
        {
            // Trimming after each unwrap lets a pair separated by spaces, such as "( (x) )", be
            // removed on the next pass.
            expression = expression.Substring(1, expression.Length - 2).Trim();
            if (App.DestinationIsCPlus && StringUtils.TrimmedStartsWith(expression, '*'))
            {
                expression = expression.TrimStart('*', ' ');
            }
        }
    }

    /// <summary>
    /// Index 0 is read first, so the caller must pass non-empty text. A leading '!' marks a
    /// negation and returns true at once.
    /// </summary>
    private static bool IsBooleanExpression(string expression, bool ignoreOperators)
    {
        if (expression[0] == '!')
        {
            return true;
        }
        // These VB Is... functions return true whatever ignoreOperators says.
        if (App.SourceIsVB && (StringUtils.StartsWithString(expression, "IsNothing(") || StringUtils.StartsWithString(expression, "IsDBNull(") || StringUtils.StartsWithString(expression, "IsNumeric(") || StringUtils.StartsWithString(expression, "IsError(") || StringUtils.StartsWithString(expression, "IsDate(") || StringUtils.StartsWithString(expression, "IsArray(") || StringUtils.StartsWithString(expression, "IsReference(")))
        {
            return true;
        }
        // With ignoreOperators set, only the leading '!', the VB Is... calls and boolean literals
        // can give true. All the operator scans below are skipped.
        if (!ignoreOperators)
        {
            if (App.InvolvesVB && StringUtils.StartsWithString(expression, "TypeOf "))
            {
                return true;
            }
            if (App.InvolvesCSharp || App.DestinationIsPython)
            {
                int indexOfOperator = -1;
                // The loop condition is "> 0", so a hit at index 0 ends the search just as a miss
                // does. An operator is only counted when something stands before it.
                while ((indexOfOperator = StringUtils.Find(expression, "is", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    // A hit on the last character is passed over, and the search resumes one
                    // position later.
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    // A hit counts only when three things hold. No '?' may follow outside round
                    // brackets, because otherwise the comparison is the condition of a ?: and the
                    // whole yields its branches. The operator itself must not sit inside round
                    // brackets. Under App.DestinationIsPython, no "else" may be found from the operator on, since
                    // that marks a conditional expression.
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round) && (!App.DestinationIsPython || StringUtils.IndexOfWholeWord(expression, "else", indexOfOperator, sentenceCase: true) == -1))
                    {
                        return true;
                    }
                }
            }
            if (App.InvolvesJava)
            {
                int indexOfOperator = -1;
                // instanceof is tested under Java with the same '?' and bracket rules, but without
                // the Python "else" rule.
                while ((indexOfOperator = StringUtils.Find(expression, "instanceof", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round))
                    {
                        return true;
                    }
                }
            }
            if (App.DestinationIsPython && StringUtils.StartsWithString(expression, "isinstance("))
            {
                return true;
            }
            // For C# to VB the text is searched for "is @not". For other C# or Python work it is
            // searched for "is not", with the same rules as for "is".
            if (App.ConvertCSharpToVB)
            {
                int indexOfOperator = -1;
                while ((indexOfOperator = StringUtils.Find(expression, "is @not", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int index = expression.IndexOf('?', indexOfOperator + 1);
                    if ((index <= -1 || Brackets.IsInsideBrackets(expression, index, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round))
                    {
                        return true;
                    }
                }
            }
            else if (App.InvolvesCSharp || App.DestinationIsPython)
            {
                int indexOfOperator = -1;
                while ((indexOfOperator = StringUtils.Find(expression, "is not", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round) && (!App.DestinationIsPython || StringUtils.IndexOfWholeWord(expression, "else", indexOfOperator, sentenceCase: true) == -1))
                    {
                        return true;
                    }
                }
            }
            if (App.DestinationIsPython)
            {
                int indexOfOperator = -1;
                // Python "in" counts as a comparison only when no whole-word "else" follows it, so
                // "a if x in y else b" is not taken as boolean.
                while ((indexOfOperator = StringUtils.Find(expression, "in", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round) && StringUtils.IndexOfWholeWord(expression, "else", indexOfOperator, sentenceCase: true) == -1)
                    {
                        return true;
                    }
                }
            }
            if (App.InvolvesVB)
            {
                int indexOfOperator = -1;
                // VB "Is" and "IsNot" get their own scans. Each loop resets indexOfOperator to -1
                // so that it searches from the start.
                while ((indexOfOperator = StringUtils.Find(expression, "Is", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round))
                    {
                        return true;
                    }
                }
                indexOfOperator = -1;
                while ((indexOfOperator = StringUtils.Find(expression, "IsNot", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round))
                    {
                        return true;
                    }
                }
            }
            if (App.SourceIsVB)
            {
                int indexOfOperator = -1;
                while ((indexOfOperator = StringUtils.Find(expression, '=', indexOfOperator + 1)) > 0)
                {
                    // ':=' and '=>' contain '=' but are not comparisons, and an '=' inside curly
                    // braces is passed over too. Reading indexOfOperator - 1 stays in range because the loop
                    // only runs for indexes above 0.
                    if (indexOfOperator >= expression.Length - 1 || expression[indexOfOperator - 1] == ':' || expression[indexOfOperator + 1] == '>')
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Curly))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Languages other than a VB source use "==" and "!=" for equality instead of a
                // single '='. Both scans share the '?' and round-bracket rules.
                int indexOfOperator = -1;
                while ((indexOfOperator = StringUtils.Find(expression, "==", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round))
                    {
                        return true;
                    }
                }
                indexOfOperator = -1;
                while ((indexOfOperator = StringUtils.Find(expression, "!=", indexOfOperator + 1, sentenceCase: false)) > 0)
                {
                    if (indexOfOperator >= expression.Length - 1)
                    {
                        continue;
                    }
                    int indexOfQuestionMark = expression.IndexOf('?', indexOfOperator + 1);
                    if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfOperator, BracketType.Round))
                    {
                        return true;
                    }
                }
            }
            // A '<' that FindClosingAngle pairs with a '>' is taken as an angle-bracket group
            // rather than a comparison. "<<" is skipped by stepping past its second '<', so that
            // neither half of a shift counts.
            int indexOfLessThan = -1;
            while ((indexOfLessThan = StringUtils.Find(expression, '<', indexOfLessThan + 1)) > 0)
            {
                if (indexOfLessThan >= expression.Length - 1)
                {
                    continue;
                }
                if (expression[indexOfLessThan + 1] == '<')
                {
                    indexOfLessThan++;
                    continue;
                }
                int indexOfQuestionMark = expression.IndexOf('?', indexOfLessThan + 1);
                if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfLessThan, BracketType.Round) && Brackets.FindClosingAngle(expression, indexOfLessThan) == -1)
                {
                    return true;
                }
            }
            // ">>" is skipped the same way. A '>' preceded by '=' or '-' is passed over, so "=>"
            // and "->" are not comparisons, while ">=" still counts.
            int indexOfGreaterThan = -1;
            while ((indexOfGreaterThan = StringUtils.Find(expression, '>', indexOfGreaterThan + 1)) > 0)
            {
                if (indexOfGreaterThan >= expression.Length - 1)
                {
                    continue;
                }
                if (expression[indexOfGreaterThan + 1] == '>')
                {
                    indexOfGreaterThan++;
                    continue;
                }
                // Reading the character before the '>' stays in range because the loop only runs
                // for indexes above 0.
                if (expression[indexOfGreaterThan - 1] == '=' || expression[indexOfGreaterThan - 1] == '-')
                {
                    continue;
                }
                int indexOfQuestionMark = expression.IndexOf('?', indexOfGreaterThan + 1);
                // A '>' that FindOpeningAngle pairs with an earlier '<' closes an angle-bracket
                // group and is not a comparison.
                if ((indexOfQuestionMark <= -1 || Brackets.IsInsideBrackets(expression, indexOfQuestionMark, BracketType.Round)) && !Brackets.IsInsideBrackets(expression, indexOfGreaterThan, BracketType.Round) && Brackets.FindOpeningAngle(expression, indexOfGreaterThan) == -1)
                {
                    return true;
                }
            }
        }
        // Boolean literals are tested last, after every operator scan has failed.
        if (StringUtils.IsBooleanLiteral(expression))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A boolean from a member ending: either a BooleanMethods method called with arguments, or a property
    /// name from the boolean property list. Empty input or an expression without '.' gives false.
    /// </summary>
    private static bool IsBooleanMemberAccess(string expression)
    {
        // Empty input returns before any index is read.
        if (expression.Length == 0)
        {
            return false;
        }
        if (App.DestinationIsCPlus)
        {
            // Under DestinationIsCPlus, "->" becomes "." so that pointer member access meets the
            // same suffix tests as '.' access.
            expression = expression.Replace("->", ".");
        }
        if (expression.IndexOf('.') == -1)
        {
            return false;
        }
        // A trailing ')' means a call, which is tested against BooleanMethods. Any other ending is
        // tested against the property list.
        if (expression[expression.Length - 1] == ')')
        {
            int openBracket = Brackets.FindOpeningBracket(expression, expression.Length - 1);
            // The brackets must hold something, so "x.Contains()" is not matched even though
            // Contains is in BooleanMethods.
            if (openBracket > -1 && Brackets.GetBracketContents(expression, openBracket, expression.Length - 1).Length > 0)
            {
                // callee is the text before the argument list. For "s.StartsWith(p)" it is
                // "s.StartsWith", which ends in ".StartsWith".
                string callee = expression.Substring(0, openBracket).TrimEnd();
                foreach (string method in BooleanMethods)
                {
                    // Under SourceIsVB the test uses MatchesEndingAt with ignoreCase false; other
                    // sources use TrimmedEndsWith.
                    if (App.SourceIsVB)
                    {
                        if (!StringUtils.MatchesEndingAt(callee, -1, "." + method, sentenceCase: false, ignoreCase: false, permitEqualSign: false))
                        {
                            continue;
                        }
                        return true;
                    }
                    if (StringUtils.TrimmedEndsWith(callee, "." + method))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            foreach (string property in BooleanProperties)
            {
                // Skip unless the expression ends in '.' plus this name. Under App.SourceIsVB this is
                // tested through MatchesEndingAt with case kept, otherwise by TrimmedEndsWith.
                if ((!App.SourceIsVB || !StringUtils.MatchesEndingAt(expression, -1, "." + property, sentenceCase: false, ignoreCase: false, permitEqualSign: false)) && (App.SourceIsVB || !StringUtils.TrimmedEndsWith(expression, "." + property)))
                {
                    continue;
                }
                // The matched suffix starts at the last '.', so the receiver is everything before
                // the property name. For "btn.Enabled" lastDot is 3 and the receiver is "btn".
                int lastDot = expression.LastIndexOf('.');
                string receiver = expression.Substring(0, lastDot);
                // The receiver is the text before the last '.'. The match is refused when
                // TypeRegistry.Instance._g3117 holds for it.
                if (!TypeRegistry.Instance.IsCustomType(receiver))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same pattern as HasCharType, with a String primitive type required and both modifiers and
    /// suffix empty.
    /// </summary>
    public static bool HasStringType(string expression)
    {
        if (TryGetExpressionType(expression, out var result, out var modifiers, out var suffix, permitNegation: false, permitFalse: false) && GetPrimitiveType(result) == PrimitiveType.String && modifiers.Length == 0 && suffix.Length == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A string from forms that need no member lookup: literals via IsStringLiteral, conversion and nameof
    /// calls, helper-class calls, and the vb... constants.
    /// </summary>
    private static bool IsStringExpression(string expression)
    {
        // Each test below is tied to the language flag it checks, and the first match returns
        // true.
        if (StringUtils.IsStringLiteral(expression))
        {
            return true;
        }
        // Under DestinationIsPython, any text starting with "str(" counts, with no check of where
        // its bracket closes.
        if (App.DestinationIsPython && StringUtils.StartsWithString(expression, "str("))
        {
            return true;
        }
        // "::" becomes "." before the prefix test, so "std::string(...)" and "std::wstring(...)"
        // match the dotted prefixes. The text must also end in ')'.
        if (App.DestinationIsCPlus && StringUtils.TrimmedEndsWith(expression, ')') && (StringUtils.StartsWithString(expression.Replace("::", "."), "std.string(") || StringUtils.StartsWithString(expression.Replace("::", "."), "std.wstring(")))
        {
            return true;
        }
        if (App.ConvertCSharpToVB)
        {
            // The bracket opened by NameOf must close at the last character, so "NameOf(x) & y" is
            // refused.
            if (StringUtils.StartsWithString(expression, "NameOf("))
            {
                int openParen = expression.IndexOf('(');
                if (Brackets.FindClosingBracket(expression, openParen) == expression.Length - 1)
                {
                    return true;
                }
            }
        }
        else if (App.ConvertVBtoCSharp && StringUtils.StartsWithString(expression, "nameof("))
        {
            int openParen = expression.IndexOf('(');
            if (Brackets.FindClosingBracket(expression, openParen) == expression.Length - 1)
            {
                return true;
            }
        }
        // Calls on the helper class named by HelperClasses.StringFunctionsClassName count only for
        // ChangeCharacter, StrChr, StrRChr, StrStr and StrTok. Any other member of that class
        // falls through.
        if (StringUtils.TrimmedEndsWith(expression, ')') && StringUtils.StartsWithString(expression, HelperClasses.StringFunctionsClassName))
        {
            if (StringUtils.StartsWithString(expression, HelperClasses.StringFunctionsClassName + ".ChangeCharacter("))
            {
                return true;
            }
            if (StringUtils.StartsWithString(expression, HelperClasses.StringFunctionsClassName + ".StrChr("))
            {
                return true;
            }
            if (StringUtils.StartsWithString(expression, HelperClasses.StringFunctionsClassName + ".StrRChr("))
            {
                return true;
            }
            if (StringUtils.StartsWithString(expression, HelperClasses.StringFunctionsClassName + ".StrStr("))
            {
                return true;
            }
            if (StringUtils.StartsWithString(expression, HelperClasses.StringFunctionsClassName + ".StrTok("))
            {
                return true;
            }
        }
        // The bare vb... constant names are tested only when there is no '.'. Their qualified
        // forms under Microsoft.VisualBasic.Constants are tested in the dotted branch.
        if (App.SourceIsVB)
        {
            if (expression.IndexOf('.') == -1)
            {
                if (StringUtils.SameText(expression, "vbCrLf") || StringUtils.SameText(expression, "vbNewLine") || StringUtils.SameText(expression, "vbLf") || StringUtils.SameText(expression, "vbCr") || StringUtils.SameText(expression, "vbFormFeed") || StringUtils.SameText(expression, "vbBack") || StringUtils.SameText(expression, "vbNullChar") || StringUtils.SameText(expression, "vbTab") || StringUtils.SameText(expression, "vbVerticalTab"))
                {
                    return true;
                }
            }
            else
            {
                if (StringUtils.StartsWithString(expression, "My.MyApplication"))
                {
                    // The switch compares whole strings exactly, so these My.MyApplication paths
                    // count only when nothing follows them and the case matches.
                    switch (expression)
                    {
                        case "My.MyApplication.Application.Info.AssemblyName":
                        case "My.MyApplication.Application.Info.CompanyName":
                        case "My.MyApplication.Application.Info.Description":
                        case "My.MyApplication.Application.Info.ProductName":
                        case "My.MyApplication.Application.Info.Copyright":
                        case "My.MyApplication.Application.Info.Trademark":
                        case "My.MyApplication.Application.Info.DirectoryPath":
                        case "My.MyApplication.Application.Info.StackTrace":
                        case "My.MyApplication.Application.Info.Title":
                            return true;
                    }
                }
                if (StringUtils.StartsWithString(expression, "Microsoft.VisualBasic."))
                {
                    if (StringUtils.StartsWithString(expression, "Microsoft.VisualBasic.Strings."))
                    {
                        // The identifier read by NextIdentifier after the Strings prefix picks the
                        // function. "Microsoft.VisualBasic.Strings.Left(s, 2)" matches only when
                        // NextIdentifier yields "Left".
                        switch (StringUtils.NextIdentifier(expression.Substring("Microsoft.VisualBasic.Strings.".Length)))
                        {
                            case "Left":
                            case "Trim":
                            case "Right":
                            case "RTrim":
                            case "LTrim":
                            case "LCase":
                            case "UCase":
                            case "Mid":
                                return true;
                        }
                    }
                    // These two ControlChars members hold two characters, which is why
                    // IsCharacterExpression leaves them out.
                    if (StringUtils.SameText(expression, "Microsoft.VisualBasic.ControlChars.CrLf") || StringUtils.SameText(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
                    {
                        return true;
                    }
                    // The prefix test is a quick guard; each constant must then equal the whole
                    // expression through SameText.
                    if (StringUtils.StartsWithString(expression, "Microsoft.VisualBasic.Constants.") && (StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbCrLf") || StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbNewLine") || StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbLf") || StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbCr") || StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbFormFeed") || StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbBack") || StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbNullChar") || StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbTab") || StringUtils.SameText(expression, "Microsoft.VisualBasic.Constants.vbVerticalTab")))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A string from a member ending: StringMethodsWithoutArguments calls without arguments, StringMethodsWithArguments calls with arguments,
    /// Format calls, or a StringProperties property.
    /// </summary>
    public static bool IsStringMemberAccess(string expression)
    {
        // Empty input returns false before any index is read.
        if (expression.Length == 0)
        {
            return false;
        }
        // Turns "->" into "." for the same suffix tests as in IsBooleanMemberAccess.
        if (App.DestinationIsCPlus)
        {
            expression = expression.Replace("->", ".");
        }
        // Every form tested below is a member access, so text without a '.' cannot match.
        if (expression.IndexOf('.') == -1)
        {
            return false;
        }
        // These two names end in ".Text", which is in StringProperties. They are refused here, before the
        // property test below would report them as strings.
        if ((App.SourceIsCSharp || App.SourceIsVB) && StringUtils.StartsWithString(expression, "System") && (expression == "System.Text" || expression == "System.Drawing.Text"))
        {
            return false;
        }
        if (expression[expression.Length - 1] == ')')
        {
            // These are argument-less calls to StringMethodsWithoutArguments names; calls with arguments are matched
            // against StringMethodsWithArguments further down. Trim, TrimEnd, TrimStart and ToString are in both
            // lists, so either call form is found.
            if (StringUtils.TrimmedEndsWith(expression, "()"))
            {
                foreach (string method in StringMethodsWithoutArguments)
                {
                    if (App.SourceIsVB)
                    {
                        if (!StringUtils.MatchesEndingAt(expression, -1, "." + method + "()", sentenceCase: false, ignoreCase: false, permitEqualSign: false))
                        {
                            continue;
                        }
                        return true;
                    }
                    if (StringUtils.TrimmedEndsWith(expression, "." + method + "()"))
                    {
                        return true;
                    }
                }
            }
            // A call with a non-empty argument list is tested against Format and the
            // StringMethodsWithArguments names. Empty brackets that did not match above fall
            // through to false.
            int openBracket = Brackets.FindOpeningBracket(expression, expression.Length - 1);
            if (openBracket > -1 && Brackets.GetBracketContents(expression, openBracket, expression.Length - 1).Length > 0)
            {
                string callee = expression.Substring(0, openBracket).TrimEnd();
                // Each Format spelling is tied to its language and compared exactly with the whole
                // callee. For "string.Format(\"{0}\", x)" the callee is "string.Format".
                if (App.InvolvesCSharp && callee == "string.Format")
                {
                    return true;
                }
                if (App.InvolvesVB && callee == "String.Format")
                {
                    return true;
                }
                if (App.InvolvesJava && callee == "String.format")
                {
                    return true;
                }
                // For "s.Substring(1, 2)" the callee "s.Substring" ends in ".Substring", which is
                // a StringMethodsWithArguments name.
                foreach (string method in StringMethodsWithArguments)
                {
                    if (App.SourceIsVB)
                    {
                        if (!StringUtils.MatchesEndingAt(callee, -1, "." + method, sentenceCase: false, ignoreCase: false, permitEqualSign: false))
                        {
                            continue;
                        }
                        return true;
                    }
                    if (StringUtils.TrimmedEndsWith(callee, "." + method))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            // Same suffix and receiver rule as the boolean property test. For "textBox1.Text" the
            // receiver is "textBox1", and the result is true unless IsCustomType holds for it.
            foreach (string property in StringProperties)
            {
                if ((!App.SourceIsVB || !StringUtils.MatchesEndingAt(expression, -1, "." + property, sentenceCase: false, ignoreCase: false, permitEqualSign: false)) && (App.SourceIsVB || !StringUtils.TrimmedEndsWith(expression, "." + property)))
                {
                    continue;
                }
                int lastDot = expression.LastIndexOf('.');
                string receiver = expression.Substring(0, lastDot);
                if (!TypeRegistry.Instance.IsCustomType(receiver))
                {
                    return true;
                }
            }
            // Tested only after no StringProperties property matched; either spelling must equal the whole
            // expression.
            if (InvolvesDotNet && (expression == "Environment.NewLine" || expression == "System.Environment.NewLine"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// TryGetExpressionType is called with negation and false disallowed, as in HasCharType and
    /// HasStringType.
    /// </summary>
    public static bool HasNumericType(string expression)
    {
        if (TryGetExpressionType(expression, out var result, out var modifiers, out var suffix, permitNegation: false, permitFalse: false))
        {
            if (InvolvesDotNet)
            {
                // Under InvolvesDotNet, modifiers may be present and are judged together with the result.
                // Elsewhere any modifier or suffix rules the expression out.
                if (IsPossiblyNullableNumericType(result, modifiers) && suffix.Length == 0)
                {
                    return true;
                }
            }
            else if (IsNumericType(result) && modifiers.Length == 0 && suffix.Length == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Finds an integer type from a shift operator outside brackets, or failing that from IsLiteral.
    /// For empty input it returns false with foundType None.
    /// </summary>
    private static bool _g3545(string expression, bool ignoreShifts, ref PrimitiveType overallType, out PrimitiveType foundType)
    {
        // foundType is set first, so every return leaves it defined. It stays None on each false
        // return.
        foundType = PrimitiveType.None;
        if (expression.Length == 0)
        {
            return false;
        }
        // With ignoreShifts set, only the literal test is applied.
        if (!ignoreShifts)
        {
            // The IndexOf checks avoid running the Find loops when the character does not occur at
            // all.
            if (expression.IndexOf('>') > -1)
            {
                int indexOfRightShift = -1;
                // Unlike the operator loops in IsBooleanExpression, this loop also accepts a hit at index 0.
                // Pairs inside round or square brackets belong to a sub-expression and are passed
                // over.
                while ((indexOfRightShift = StringUtils.Find(expression, ">>", indexOfRightShift + 1, sentenceCase: false)) > -1)
                {
                    // A '>>' that FindOpeningAngle pairs with an earlier '<' is taken as closing
                    // angle brackets and is passed over.
                    if (Brackets.IsInsideBrackets(expression, indexOfRightShift, BracketType.Round) || Brackets.IsInsideBrackets(expression, indexOfRightShift, BracketType.Square) || Brackets.FindOpeningAngle(expression, indexOfRightShift) != -1)
                    {
                        continue;
                    }
                    if (App.SourceIsCPlus)
                    {
                        // A '>>' right after a bare cin is stream input, not a shift. The method
                        // then returns false at once and does not look at later pairs or at
                        // IsLiteral.
                        if (expression.Substring(0, indexOfRightShift).TrimEnd() == "cin")
                        {
                            return false;
                        }
                    }
                    // A shift counts as Int whatever its operands are, and the first qualifying
                    // pair decides the result.
                    foundType = PrimitiveType.Int;
                    // overallType is only written while it is None, so across calls that share it
                    // the first type found stays. If overallType is already Int and a later
                    // literal yields Long, foundType becomes Long but overallType stays Int.
                    if (overallType == PrimitiveType.None)
                    {
                        overallType = foundType;
                    }
                    return true;
                }
            }
            if (expression.IndexOf('<') > -1)
            {
                int indexOfLeftShift = -1;
                // The left-shift scan mirrors the right-shift scan: a '<<' inside round or square
                // brackets is skipped, as is one that FindClosingAngle pairs with a '>'.
                while ((indexOfLeftShift = StringUtils.Find(expression, "<<", indexOfLeftShift + 1, sentenceCase: false)) > -1)
                {
                    if (Brackets.IsInsideBrackets(expression, indexOfLeftShift, BracketType.Round) || Brackets.IsInsideBrackets(expression, indexOfLeftShift, BracketType.Square) || Brackets.FindClosingAngle(expression, indexOfLeftShift) != -1)
                    {
                        continue;
                    }
                    foundType = PrimitiveType.Int;
                    if (overallType == PrimitiveType.None)
                    {
                        overallType = foundType;
                    }
                    return true;
                }
            }
        }
        // Reached when no shift qualified or ignoreShifts is set. The IsLiteral call on _g2653
        // sets foundType, and on success the same first-found rule applies to overallType.
        if (_g2653.IsLiteral(expression, out foundType))
        {
            if (overallType == PrimitiveType.None)
            {
                overallType = foundType;
            }
            return true;
        }
        return false;
    }
}
