internal static partial class ExpressionLibrary
{
    /// <summary>
    /// Types a call that begins with "If(", or under App.SourceIsVB with "IIf(" or the fully qualified
    /// IIf, from its second and third arguments. Returns false when the text is not such a call.
    /// </summary>
    private static bool TryGetIfCallType(string expression, SourceLanguage target, out string resultType, out string resultSubtypes, out string resultNullable)
    {
        resultType = "";
        resultSubtypes = "";
        resultNullable = "";

        // Text without any '(' cannot be such a call, so it falls straight through to the final
        // false.
        if (expression.IndexOf('(') > -1)
        {
            bool first = false;
            // The call name is matched only at position 0, so a text such as "x = If(a, b, c)" is
            // not recognized here.
            if (StringUtils.RegionMatches(expression, 0, "If(", false, false, App.DestinationIsVB))
                first = true;
            else if (App.SourceIsVB)
            {
                if (StringUtils.RegionMatches(expression, 0, "IIf(", false, false, false))
                    first = true;
                else if (expression.IndexOf('.') > -1 && expression.Length > "Microsoft.VisualBasic.Interaction.IIf(".Length && StringUtils.RegionMatches(expression, 0, "Microsoft.VisualBasic.Interaction.IIf(", false, false, false))
                    first = true;
            }
            if (first)
            {
                // The first '(' in the text is taken as the call's own parenthesis, because every
                // accepted prefix ends in '(' and contains no earlier one.
                int openParenIdx = expression.IndexOf('(');
                // The call must span the whole text: the bracket matching the opening one has to
                // be the last character. For "If(a, b, c) + 1" the match sits at index 10 while
                // the last index is 14, so that text is rejected.
                if (Brackets.FindClosingBracket(expression, openParenIdx) == expression.Length - 1)
                {
                    // Only commas at top level split the arguments. "If(x, F(a, b), c)" therefore
                    // gives the three parts x, F(a, b) and c, not five.
                    string[] args = StringUtils.SplitAtTopLevel(Brackets.GetBracketContents(expression, openParenIdx, expression.Length - 1), ',', false);

                    // The three parts are the condition, the true branch and the false branch.
                    // Only args[1] and args[2] are typed; the condition is never examined.
                    if (args.Length == 3)
                    {
                        // App.WantsToStop is checked before each further TryGetExpressionType call; when it is set, the
                        // method gives up with false.
                        if (App.WantsToStop)
                            return false;

                        string trueResultType, trueResultTypeSub, trueResultNullable;
                        // The true branch is typed first. If it maps to Object, the method returns
                        // before the false branch is typed at all.
                        bool trueResultFound = TryGetExpressionType(args[1].Trim(), out trueResultType, out trueResultTypeSub, out trueResultNullable, false, false);

                        PrimitiveType trueResultTypeCode = GetPrimitiveType(trueResultType);
                        if (trueResultTypeCode == PrimitiveType.Object)
                        {
                            // A branch of type Object makes the whole call Object, spelled for the
                            // target language. That branch's nullable marker is kept and
                            // resultSubtypes stays empty.
                            resultType = GetTypeNameInLanguage(PrimitiveType.Object, target);
                            resultNullable = trueResultNullable;
                            return true;
                        }

                        if (App.WantsToStop)
                            return false;

                        string falseResultType, falseResultTypeSub, falseResultNullable;
                        bool falseResultFound = TryGetExpressionType(args[2].Trim(), out falseResultType, out falseResultTypeSub, out falseResultNullable, false, false);

                        PrimitiveType falseResultTypeCode = GetPrimitiveType(falseResultType);
                        if (falseResultTypeCode == PrimitiveType.Object)
                        {
                            resultType = GetTypeNameInLanguage(PrimitiveType.Object, target);
                            resultNullable = falseResultNullable;
                            return true;
                        }

                        // Merging by primitive type happens only when both branches were typed,
                        // both map to a primitive, and their nullable markers are equal. For
                        // example, a nullable branch paired with a non-nullable one skips this
                        // block and reaches the branch-copy fallback below.
                        if (trueResultFound && falseResultFound && trueResultTypeCode != PrimitiveType.None && falseResultTypeCode != PrimitiveType.None && trueResultNullable == falseResultNullable)
                        {
                            bool trueResultTypeIsNumber = IsNumericType(trueResultTypeCode), falseResultTypeIsNumber = IsNumericType(falseResultTypeCode);
                            // A numeric branch paired with a Double branch makes the result
                            // Double. An Int branch and a Double branch, for example, give Double.
                            if (trueResultTypeIsNumber && falseResultTypeCode == PrimitiveType.Double || falseResultTypeIsNumber && trueResultTypeCode == PrimitiveType.Double)
                            {
                                resultType = GetTypeNameInLanguage(PrimitiveType.Double, target);
                                resultNullable = trueResultNullable;
                                return true;
                            }
                            // This test runs only after the Double test, so a pair that meets both
                            // rules yields Double.
                            if (trueResultTypeIsNumber && falseResultTypeCode == PrimitiveType.Float || falseResultTypeIsNumber && trueResultTypeCode == PrimitiveType.Float)
                            {
                                resultType = GetTypeNameInLanguage(PrimitiveType.Float, target);
                                resultNullable = trueResultNullable;
                                return true;
                            }
                            if (trueResultTypeIsNumber && falseResultTypeIsNumber)
                            {
                                // For two numeric branches that hit neither rule above,
                                // GetWiderType picks the result, which is then spelled for the
                                // target language.
                                PrimitiveType resultTypeCode = GetWiderType(trueResultTypeCode, falseResultTypeCode);
                                resultType = GetTypeNameInLanguage(resultTypeCode, target);
                                resultNullable = trueResultNullable;
                                return true;
                            }
                            else if (trueResultTypeCode != falseResultTypeCode)
                            {
                                resultType = GetTypeNameInLanguage(PrimitiveType.Object, target);
                                resultNullable = trueResultNullable;
                                return true;
                            }
                        }

                        // The fallback copies the found branch's type string, subtypes and
                        // nullable marker unchanged, so type arguments of a generic branch
                        // survive. The true branch wins whenever it was typed.
                        if (trueResultFound)
                        {
                            resultType = trueResultType;
                            resultSubtypes = trueResultTypeSub;
                            resultNullable = trueResultNullable;
                            return true;
                        }
                        else if (falseResultFound)
                        {
                            resultType = falseResultType;
                            resultSubtypes = falseResultTypeSub;
                            resultNullable = falseResultNullable;
                            return true;
                        }

                        // A recognized call whose branches both failed to type still returns true,
                        // as Object with an empty nullable marker. Only text that is not a
                        // three-argument call of this form returns false.
                        resultType = GetTypeNameInLanguage(PrimitiveType.Object, target);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Types a "condition ? a : b" text from its two branches and never types the condition itself.
    /// unresolved is set only when the shape was accepted but neither branch could be typed. That
    /// lets a false return for an unresolved conditional be told apart from a false return for text
    /// that is not a conditional.
    /// </summary>
    private static bool TryGetConditionalType(string expression, out string resultType, out string resultSubtypes, out string resultNullable, out bool unresolved)
    {
        resultType = "";
        resultSubtypes = "";
        resultNullable = "";
        unresolved = false;
        // Only the first '?' found by StringUtils.Find is used as the operator.
        int questionMarkIdx = StringUtils.Find(expression, '?', 0);
        if (questionMarkIdx > -1)
        {
            // The colon must pair with this '?', lie after it, and have at least one character
            // after it. Otherwise the text is not treated as a conditional.
            int colonIdx = LineHelper.FindConditionalColon(expression, questionMarkIdx);
            if (colonIdx > -1 && colonIdx > questionMarkIdx && colonIdx + 1 < expression.Length)
            {
                int numStringsBeforeQuestionMark;
                // Only the out count from CountOpenLiterals for the text before the '?' is read.
                // Any nonzero value rejects the text.
                LineHelper.CountOpenLiterals(expression, questionMarkIdx, false, out numStringsBeforeQuestionMark);
                if (numStringsBeforeQuestionMark != 0)
                    return false;

                int numStringsBeforeColon;
                LineHelper.CountOpenStringLiterals(expression, colonIdx, out numStringsBeforeColon);
                if (numStringsBeforeColon != expression.Length - 1)
                    return false;

                // A leading '(' whose match closes after the colon but before the end means the
                // conditional is wrapped and followed by more text. In "(a ? b : c).X" the match
                // is at index 10, after the colon at 7 and before the last index 12, so the text
                // is rejected.
                if (expression[0] == '(')
                {
                    int closingParenIdx = Brackets.FindClosingBracket(expression, 0);
                    if (closingParenIdx > colonIdx && closingParenIdx < expression.Length - 1)
                        return false;
                }

                // This mirrors the previous check for a conditional wrapped in parentheses at the
                // end. In "x + (a ? b : c)" the opener at index 4 is after position 0 and before
                // the colon at 11, so the whole text is not typed as a conditional.
                if (expression[expression.Length - 1] == ')')
                {
                    int openParenIdx = Brackets.FindOpeningBracket(expression, expression.Length - 1);
                    if (openParenIdx < colonIdx && openParenIdx > 0)
                        return false;
                }

                if (App.WantsToStop)
                    return false;

                // The true branch is the text strictly between the '?' and the colon. The false
                // branch is everything after the colon, with surrounding spaces trimmed in both.
                string trueResult = expression.Substring(questionMarkIdx + 1, colonIdx - questionMarkIdx - 1).Trim();
                string falseResult = expression.Substring(colonIdx + 1).Trim();
                string trueResultType = "", falseResultType = "", trueResultNullable = "", falseResultNullable = "", trueResultTypeSub = "", falseResultTypeSub = "";
                bool first = TryGetExpressionType(trueResult, out trueResultType, out trueResultTypeSub, out trueResultNullable, false, false);
                if (GetPrimitiveType(trueResultType) == PrimitiveType.Object)
                {
                    // The Object name is built for App.DestinationProgrammingLanguage rather than for a target passed in.
                    resultType = GetTypeNameInLanguage(PrimitiveType.Object, App.DestinationProgrammingLanguage);
                    resultNullable = trueResultNullable;
                    return true;
                }

                if (App.WantsToStop)
                    return false;

                // Trailing ')' characters that have no opener inside the false branch are stripped
                // one at a time, so "c)" becomes "c". A balanced ending such as "F(x)" finds its
                // opener and stops the loop.
                while (StringUtils.TrimmedEndsWith(falseResult, ')'))
                {
                    if (Brackets.FindOpeningBracket(falseResult, falseResult.Length - 1) != -1)
                        break;
                    falseResult = falseResult.Remove(falseResult.Length - 1, 1);
                }

                bool second = TryGetExpressionType(falseResult, out falseResultType, out falseResultTypeSub, out falseResultNullable, false, false);
                if (GetPrimitiveType(falseResultType) == PrimitiveType.Object)
                {
                    resultType = GetTypeNameInLanguage(PrimitiveType.Object, App.DestinationProgrammingLanguage);
                    resultNullable = falseResultNullable;
                    return true;
                }

                // Unlike TryGetIfCallType, no numeric widening happens here. If the true branch
                // was typed, its type wins outright, and the false branch is used only when the
                // true branch failed.
                if (first)
                {
                    resultType = trueResultType;
                    resultSubtypes = trueResultTypeSub;
                    resultNullable = trueResultNullable;
                    return true;
                }
                else if (second)
                {
                    resultType = falseResultType;
                    resultSubtypes = falseResultTypeSub;
                    resultNullable = falseResultNullable;
                    return true;
                }

                unresolved = true;
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Types an "a ?? b" text from the right-hand operand alone; the left operand is never typed.
    /// </summary>
    private static bool TryGetNullCoalescingType(string expression, out string resultType, out string resultSubtypes, out string resultNullable)
    {
        resultType = "";
        resultSubtypes = "";
        resultNullable = "";
        // The "??" must have at least one character after it, so a text ending in "??" returns
        // false.
        int doubleQuestionMarkIdx = StringUtils.Find(expression, "??", 0, false, true);
        if (doubleQuestionMarkIdx > -1 && doubleQuestionMarkIdx + "??".Length < expression.Length)
        {
            string falseResult = expression.Substring(doubleQuestionMarkIdx + "??".Length).Trim();
            // Unmatched trailing ')' characters are stripped from the right operand, as in
            // TryGetConditionalType, so "b)" is typed as "b".
            while (StringUtils.TrimmedEndsWith(falseResult, ')'))
            {
                if (Brackets.FindOpeningBracket(falseResult, falseResult.Length - 1) != -1)
                    break;
                falseResult = falseResult.Remove(falseResult.Length - 1, 1);
            }

            if (App.WantsToStop)
                return false;

            // The outputs are exactly what TryGetExpressionType gives for the right operand. No
            // nullable marker is removed or added.
            if (TryGetExpressionType(falseResult, out resultType, out resultSubtypes, out resultNullable, false, false))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Types an expression built from binary operators. Top-level "&amp;&amp;" and "||" are checked
    /// first; after that, operators are tried in a fixed order, each splitting the text at top
    /// level and merging the types of the parts. The ref flag maybeArrayElementAccess is only ever
    /// cleared here, never set.
    /// </summary>
    private static bool TryGetOperatorExpressionType(string expression, SourceLanguage target, ref bool maybeArrayElementAccess, out string resultType, out string resultSubtypes, out string resultNullable, bool permitNegation)
    {
        resultType = "";
        resultSubtypes = "";
        resultNullable = "";

        // A SignCharacters character whose preceding character, as SafeCharAt reports it, is *, +, - or / is
        // removed before splitting. The search requires index > 0, so a character at position 0
        // stays.
        foreach (char negator in SignCharacters)
        {
            int index = -1;
            while ((index = expression.IndexOf(negator, index + 1)) > 0)
            {
                switch (StringUtils.SafeCharAt(expression, index - 1))
                {
                    case '*':
                    case '+':
                    case '-':
                    case '/':
                        // After a removal, the next IndexOf starts one past the removed position,
                        // so the character that moved into that position is not itself examined.
                        expression = expression.Remove(index, 1);
                        break;
                }
            }
        }

        // Under App.DestinationIsVB a text that starts with "&H" and has more after it is typed Int before
        // any operator split, so its '&' is never read as an operator.
        if (App.DestinationIsVB && expression.Length > 2 && StringUtils.StartsWithString(expression, "&H"))
        {
            resultType = GetTypeNameInLanguage(PrimitiveType.Int, target);
            return true;
        }

        // A top-level "&&", meaning one outside round brackets, makes the whole text Boolean
        // without typing any operand. "a > 0 && b" gives Boolean, but "F(a && b) + 1" is not
        // caught here.
        int doubleAmpersandIdx = StringUtils.Find(expression, "&&", 0, false, true);
        if (doubleAmpersandIdx > -1 && !Brackets.IsInsideBrackets(expression, doubleAmpersandIdx, BracketType.Round))
        {
            resultType = GetTypeNameInLanguage(PrimitiveType.Boolean, target);
            return true;
        }
        else
        {
            // "||" is looked at only when no top-level "&&" was found, and it gives Boolean in the
            // same way.
            int doublePipeIdx = StringUtils.Find(expression, "||", 0, false, true);
            if (doublePipeIdx > -1 && !Brackets.IsInsideBrackets(expression, doublePipeIdx, BracketType.Round))
            {
                resultType = GetTypeNameInLanguage(PrimitiveType.Boolean, target);
                return true;
            }
            else
            {
                // List order matters, because a text with several operators is split on the
                // earliest listed one that gives a type. '\\' is included only when App.ConvertCSharpToVB is
                // set.
                char[] operators;
                // The first list serves conversions to C#, Java or Python, the second C# to VB,
                // and the third every other pair. The lists differ only in order and in '\\'.
                if (App.ConvertToCSharp || App.ConvertToJava || App.ConvertToPython)
                    operators = new char[] { '-', '+', '/', '|', '^', '%', '*', '&' };
                else if (App.ConvertCSharpToVB)
                    operators = new char[] { '-', '+', '/', '\\', '*', '&', '|', '^', '%' };
                else
                    operators = new char[] { '-', '+', '/', '*', '&', '|', '^', '%' };
                foreach (char oper in operators)
                {
                    int operIdx = expression.IndexOf(oper);
                    // When an operator's first occurrence is at index 0, that operator is skipped.
                    // With App.DestinationIsPython set, a '-' right after "if" or "else" is not taken as
                    // subtraction.
                    if (operIdx > 0 && (!App.DestinationIsPython || oper != '-' || (!StringUtils.MatchesEndingAt(expression, operIdx - 1, "if", true, false, true) && !StringUtils.MatchesEndingAt(expression, operIdx - 1, "else", true, false, true))))
                    {
                        // Splitting happens only at top level. If the operator appears only inside
                        // brackets, a single part comes back and the next operator is tried.
                        string[] operands = StringUtils.SplitAtTopLevel(expression, oper, false);
                        if (operands.Length > 1)
                        {
                            // For '-', any later part that starts with '>' means the split cut
                            // through "->". "p->x" gives "p" and ">x", so '-' is skipped for that
                            // text.
                            if (oper == '-')
                            {
                                bool shouldSkip = false;
                                for (int k = 1; k < operands.Length; k++)
                                {
                                    if (StringUtils.RegionMatches(operands[k], 0, '>', true))
                                    {
                                        shouldSkip = true;
                                        break;
                                    }
                                }

                                if (shouldSkip)
                                    continue;
                            }

                            // maybeArrayElementAccess is cleared as soon as an operator splits the text into parts,
                            // whether or not a type results.
                            maybeArrayElementAccess = false;
                            bool emptyOperand = false;
                            for (int operand = 0; operand < operands.Length; operand++)
                            {
                                // An empty or blank part marks the split as having an empty
                                // operand. Only the VB '&' case below acts on that flag directly.
                                if (operands[operand].Trim().Length == 0)
                                {
                                    emptyOperand = true;
                                    break;
                                }
                            }

                            // Under App.DestinationIsVB a '&' that splits into exactly two parts, one of them
                            // empty, is typed Int.
                            if (emptyOperand && App.DestinationIsVB && oper == '&' && operands.Length == 2)
                            {
                                resultType = GetTypeNameInLanguage(PrimitiveType.Int, target);
                                return true;
                            }

                            // '&', '|' and '^' mark the operator as integral, so an untypeable
                            // operand still yields Int below. '/' is marked floating point, which
                            // only the App.SourceIsVB rule for integer division reads.
                            bool isIntegral = false, isFloatingPoint = false;
                            switch (oper)
                            {
                                case '&':
                                case '|':
                                    isIntegral = true;
                                    break;
                                case '^':
                                    isIntegral = true;
                                    break;
                                case '/':
                                    isFloatingPoint = true;
                                    break;
                            }

                            // Per-operand state: the is* flags record floating, decimal, signed
                            // and UnsignedLong operands. commonType accumulates the widened
                            // integer type, and numChars counts Char operands.
                            bool unknownOperand = false;
                            bool isFloat = false, isDouble = false, isDecimal = false, isSigned = false, isUnsignedLong = false;
                            int numChars = 0;
                            PrimitiveType commonType = PrimitiveType.None;
                            for (int operand = 0; operand < operands.Length; operand++)
                            {
                                if (App.WantsToStop)
                                    return false;

                                // permitNegation reaches TryGetExpressionType only when App.SourceIsCSharp or App.SourceIsVB is set;
                                // otherwise false is passed.
                                bool known = (App.SourceIsCSharp || App.SourceIsVB) ? TryGetExpressionType(operands[operand].Trim(), out resultType, out resultSubtypes, out resultNullable, permitNegation, false) : (!App.SourceIsCSharp && !App.SourceIsVB && TryGetExpressionType(operands[operand].Trim(), out resultType, out resultSubtypes, out resultNullable, false, false));
                                // An operand counts as known only when it was typed with no
                                // subtypes and no nullable marker. A generic or nullable operand
                                // therefore ends the scan as unknown.
                                if (known && resultSubtypes.Length == 0 && resultNullable.Length == 0)
                                {
                                    PrimitiveType operandTypeCode = GetPrimitiveType(resultType);
                                    // These early returns keep the operand's own type string as
                                    // TryGetExpressionType wrote it, without going through GetTypeNameInLanguage. A String
                                    // operand of '+' or '&' types the whole expression, and so
                                    // does any Boolean operand.
                                    if (operandTypeCode == PrimitiveType.String && (oper == '+' || oper == '&'))
                                        return true;
                                    else if (operandTypeCode == PrimitiveType.Boolean)
                                        return true;
                                    else if (operandTypeCode == PrimitiveType.Double)
                                    {
                                        isDouble = true;
                                        continue;
                                    }
                                    else if (operandTypeCode == PrimitiveType.Float)
                                    {
                                        isFloat = true;
                                        continue;
                                    }
                                    else if (operandTypeCode == PrimitiveType.Decimal)
                                    {
                                        isDecimal = true;
                                        continue;
                                    }
                                    else if (IsNumericType(operandTypeCode))
                                    {
                                        // Once a Double or Float operand has been seen, later
                                        // integer operands no longer change commonType. Integers
                                        // seen before it still widened commonType, but the Double
                                        // and Float checks below take precedence.
                                        if (isFloat || isDouble)
                                            continue;

                                        WidenCommonType(operandTypeCode, ref commonType);
                                        switch (operandTypeCode)
                                        {
                                            case PrimitiveType.SByte:
                                            case PrimitiveType.Short:
                                            case PrimitiveType.Int:
                                            case PrimitiveType.Long:
                                                isSigned = true;
                                                break;
                                            case PrimitiveType.UnsignedLong:
                                                isUnsignedLong = true;
                                                break;
                                        }
                                    }
                                    else if (operandTypeCode == PrimitiveType.Char)
                                    {
                                        // From VB source, any Char operand makes the whole
                                        // expression String, whatever operands came before it.
                                        if (App.SourceIsVB)
                                        {
                                            resultType = GetTypeNameInLanguage(PrimitiveType.String, target);
                                            return true;
                                        }
                                        else
                                            numChars++;
                                    }
                                    else if ((App.SourceIsVB && !isFloat && !isDouble && !isDecimal && commonType == PrimitiveType.None) || (!App.SourceIsVB && numChars == 0 && !isFloat && !isDouble && !isDecimal && commonType == PrimitiveType.None))
                                        return true;
                                    else
                                    {
                                        unknownOperand = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    unknownOperand = true;
                                    break;
                                }
                            }

                            // After an unknown operand, a Double seen earlier still gives Double,
                            // and an integral operator gives Int. Otherwise the break leaves the
                            // operator loop entirely, so no later operator is tried and the method
                            // returns false. An earlier Float or Decimal is not used here.
                            if (unknownOperand)
                            {
                                if (isDouble)
                                {
                                    resultType = GetTypeNameInLanguage(PrimitiveType.Double, target);
                                    return true;
                                }
                                if (!isIntegral)
                                    break;
                                resultType = GetTypeNameInLanguage(PrimitiveType.Int, target);
                                return true;
                            }

                            // The merged result follows this precedence: Double, Float, Decimal,
                            // then the App.SourceIsVB rules, then the integer common type. If nothing
                            // matches, the next operator is tried.
                            if (isDouble)
                            {
                                resultType = GetTypeNameInLanguage(PrimitiveType.Double, target);
                                return true;
                            }
                            else if (isFloat)
                            {
                                resultType = GetTypeNameInLanguage(PrimitiveType.Float, target);
                                return true;
                            }
                            else if (isDecimal)
                            {
                                resultType = GetTypeNameInLanguage(PrimitiveType.Decimal, target);
                                return true;
                            }
                            else if (App.SourceIsVB && isFloatingPoint && commonType != PrimitiveType.None)
                            {
                                // Under App.SourceIsVB, '/' on integer operands gives Double.
                                resultType = GetTypeNameInLanguage(PrimitiveType.Double, target);
                                return true;
                            }
                            else if (App.SourceIsVB && isUnsignedLong && isSigned)
                            {
                                // Under App.SourceIsVB, mixing UnsignedLong with a signed integer type
                                // gives Decimal.
                                resultType = GetTypeNameInLanguage(PrimitiveType.Decimal, target);
                                return true;
                            }
                            else if (commonType != PrimitiveType.None)
                            {
                                // commonType is whatever WidenCommonType built from the integer
                                // operands. A Char mixed with integers never reaches the all-Char
                                // rule, because commonType is already set.
                                resultType = GetTypeNameInLanguage(commonType, target);
                                return true;
                            }
                            else if (!App.SourceIsVB && numChars == operands.Length)
                            {
                                // Outside App.SourceIsVB, operands that are all Char give Int.
                                resultType = GetTypeNameInLanguage(PrimitiveType.Int, target);
                                return true;
                            }
                        }
                    }
                }

                // Reached when no operator split the text into a typed result, or when an unknown
                // operand ended the search under a non-integral operator.
                return false;
            }
        }
    }

    /// <summary>
    /// Types a query expression. The text either begins with "from", or is a parenthesized query
    /// followed by a method call that decides the result's shape. Shape flags set from the method
    /// name are applied once the source collection after "in" has been typed.
    /// </summary>
    private static bool TryGetQueryExpressionType(string expression, out string resultType, out string resultSubtypes, out string resultArray)
    {
        resultType = "";
        resultSubtypes = "";
        resultArray = "";
        // "group" must be a whole word. The last argument differs between VB and other sources,
        // and the match starts at index 0.
        int groupIdx = App.SourceIsVB ? StringUtils.IndexOfWholeWord(expression, "group", 0, false) : StringUtils.IndexOfWholeWord(expression, "group", 0, true);
        // A trailing '}' or a "group" not followed by '.' gives a sequence of unknown element
        // type. It is spelled "(Of unknown)" under App.DestinationIsVB and "<unknown>" under App.DestinationIsCSharp, and is
        // false otherwise.
        if (StringUtils.TrimmedEndsWith(expression, '}') || (groupIdx > -1 && groupIdx + "group".Length < expression.Length && expression[groupIdx + "group".Length] != '.'))
        {
            if (App.DestinationIsVB)
            {
                resultType = "System.Collections.Generic.IEnumerable";
                resultSubtypes = "(Of unknown)";
                return true;
            }
            else if (App.DestinationIsCSharp)
            {
                resultType = "System.Collections.Generic.IEnumerable";
                resultSubtypes = "<unknown>";
                return true;
            }
            return false;
        }

        // isFrom is a query at the very start. isQuery is a parenthesized "(from" text that ends
        // in ')', and is only considered when isFrom is false.
        bool isFrom = StringUtils.RegionMatches(expression, 0, "from", false, false, !App.SourceIsVB);
        bool isQuery = !isFrom && StringUtils.RegionMatches(expression, 0, "(from", false, false, !App.SourceIsVB) && StringUtils.TrimmedEndsWith(expression, ')');
        bool isParallelQuery = false, isQueryable = false;
        bool isFirstElement = false, isArray = false, isList = false;

        if (isQuery)
        {
            bool isQueryToSkip = false;
            // The opener of the final ')' gives the argument list of the trailing method. For
            // "(from x in xs select x).Count()" the identifier just before that opener is Count.
            int displayClosingIdx = Brackets.FindOpeningBracket(expression, expression.Length - 1);
            if (displayClosingIdx > -1)
            {
                string method = StringUtils.IdentifierEndingAt(expression, displayClosingIdx - 1);
                if (method.Length > 0)
                {
                    // Count, LongCount and the Boolean methods return at once, named through
                    // GetTypeName rather than GetTypeNameInLanguage with target. The other listed
                    // names only set a shape flag, and any unlisted method name returns false.
                    switch (method)
                    {
                        case "Count":
                            resultType = GetTypeName(PrimitiveType.Int);
                            return true;
                        case "LongCount":
                            resultType = GetTypeName(PrimitiveType.Long);
                            return true;
                        case "All":
                        case "Any":
                        case "Contains":
                        case "Equals":
                        case "SequenceEqual":
                            resultType = GetTypeName(PrimitiveType.Boolean);
                            return true;
                        case "AsParallel":
                            isParallelQuery = true;
                            break;
                        case "AsQueryable":
                            isQueryable = true;
                            break;
                        case "Aggregate":
                        case "ElementAt":
                        case "Max":
                        case "Min":
                        case "Single":
                        case "LastOrDefault":
                        case "ElementAtOrDefault":
                        case "FirstOrDefault":
                        case "Last":
                        case "SingleOrDefault":
                            isFirstElement = true;
                            break;
                        case "ToArray":
                            isArray = true;
                            break;
                        case "ToList":
                            isList = true;
                            break;
                        case "Concat":
                        case "DefaultIfEmpty":
                        case "Distinct":
                        case "Except":
                        case "Intersect":
                        case "Reverse":
                        case "Skip":
                        case "SkipWhile":
                        case "Take":
                        case "TakeWhile":
                        case "Union":
                        case "Where":
                        case "AsEnumerable":
                            break;
                        default:
                            return false;
                    }

                    // The expression is replaced by the contents of the bracket at position 0,
                    // which is the query inside the parentheses. The parsing below then sees text
                    // such as "from x in xs select x".
                    expression = Brackets.GetBracketContents(expression, 0);
                    if (expression.Length > 0)
                        isQueryToSkip = true;
                }
            }

            // With no method name, or with empty contents, isQuery is cleared, so such a text can
            // only continue if it also began with "from".
            if (!isQueryToSkip)
                isQuery = false;
        }

        if (isFrom || isQuery)
        {
            // The range variable is read from index 4, the length of "From", which is the same for
            // either spelling.
            int fromIdx = "From".Length;
            string var = StringUtils.IdentifierAt(expression, fromIdx);
            if (var.Length > 0)
            {
                // The search for the "in" keyword starts just past the first occurrence of the
                // variable's name, found from index 4 onward.
                int inIdx = StringUtils.IndexOfString(expression, var, fromIdx) + var.Length;
                int inKeyIdx;
                if (App.SourceIsVB)
                    inKeyIdx = StringUtils.IndexOfWholeWord(expression, "In", inIdx, true);
                else
                    inKeyIdx = StringUtils.IndexOfWholeWord(expression, "in", inIdx, true);

                if (inKeyIdx > -1)
                {
                    // collectionIdx uses the length of "In", which equals that of "in".
                    // GetExpressionAt then reads the collection expression that starts there.
                    int collectionIdx = inKeyIdx + "In".Length;
                    var substr = LineHelper.GetExpressionAt(expression, collectionIdx, OperatorPrecedence.None);
                    string type, subtypes, nullable;
                    if (TryGetExpressionType(substr, out type, out subtypes, out nullable, false, false))
                    {
                        // A collection with a nullable marker gives IEnumerable of its bare type:
                        // "(Of T)" for a VB destination, "<T>" otherwise. The shape flags are
                        // ignored in this case, so even ToList yields IEnumerable.
                        if (nullable.Length > 0)
                        {
                            resultType = "System.Collections.Generic.IEnumerable";
                            if (App.DestinationIsVB)
                                resultSubtypes = "(Of " + type + ")";
                            else
                                resultSubtypes = "<" + type + ">";
                            return true;
                        }
                        else if (subtypes.Length > 0)
                        {
                            // With type arguments, GetElementType gives the element type for element
                            // methods and ToArray, and the other shapes keep subtypes unchanged. A
                            // collection with neither a nullable marker nor type arguments returns
                            // false.
                            if (isFirstElement)
                                resultType = _g2319.GetElementType(subtypes);
                            else if (isArray)
                            {
                                resultType = _g2319.GetElementType(subtypes);
                                if (App.DestinationIsVB)
                                    resultArray = "()";
                                else
                                    resultArray = "[]";
                            }
                            else if (isList)
                            {
                                resultType = "System.Collections.Generic.List";
                                resultSubtypes = subtypes;
                            }
                            else if (isParallelQuery)
                            {
                                resultType = "System.Linq.ParallelQuery";
                                resultSubtypes = subtypes;
                            }
                            else if (isQueryable)
                            {
                                resultType = "System.Linq.IQueryable";
                                resultSubtypes = subtypes;
                            }
                            else
                            {
                                resultType = "System.Collections.Generic.IEnumerable";
                                resultSubtypes = subtypes;
                            }
                            return true;
                        }
                    }
                    else
                    {
                        // An unresolved collection still yields a sequence of unknown element
                        // type. App.DestinationIsCSharp is tested before App.DestinationIsVB here.
                        if (App.DestinationIsCSharp)
                        {
                            resultType = "System.Collections.Generic.IEnumerable";
                            resultSubtypes = "<unknown>";
                            return true;
                        }
                        else if (App.DestinationIsVB)
                        {
                            resultType = "System.Collections.Generic.IEnumerable";
                            resultSubtypes = "(Of unknown)";
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Returns false for the source and target pairs listed below, or when IsIntegral(sourceType) and
    /// IsFloating(targetType) both hold. Every other pair returns true, including any target not named
    /// below. Long to Int is always false.
    /// </summary>
    public static bool AreCompatibleTypes(PrimitiveType sourceType, PrimitiveType targetType)
    {
        // An integral source into a floating target is refused before any target-specific list is
        // consulted.
        if (IsIntegral(sourceType) && IsFloating(targetType))
            return false;
        // Each block below lists only the sources that are refused for its target. Unlisted pairs
        // pass, so Byte into Short, or SByte into Byte, returns true.
        if (targetType == PrimitiveType.SByte)
        {
            switch (sourceType)
            {
                case PrimitiveType.Int:
                case PrimitiveType.Long:
                case PrimitiveType.Short:
                case PrimitiveType.Byte:
                case PrimitiveType.UnsignedInt:
                case PrimitiveType.UnsignedLong:
                case PrimitiveType.UnsignedShort:
                    return false;
            }
        }
        else if (targetType == PrimitiveType.Byte)
        {
            switch (sourceType)
            {
                case PrimitiveType.UnsignedInt:
                case PrimitiveType.UnsignedLong:
                case PrimitiveType.UnsignedShort:
                    return false;
            }
        }
        else if (targetType == PrimitiveType.Short)
        {
            switch (sourceType)
            {
                case PrimitiveType.Int:
                case PrimitiveType.Long:
                case PrimitiveType.UnsignedInt:
                case PrimitiveType.UnsignedLong:
                case PrimitiveType.UnsignedShort:
                    return false;
            }
        }
        else if (targetType == PrimitiveType.UnsignedShort)
        {
            switch (sourceType)
            {
                case PrimitiveType.UnsignedInt:
                case PrimitiveType.UnsignedLong:
                    return false;
            }
        }
        else if (targetType == PrimitiveType.Int)
        {
            switch (sourceType)
            {
                case PrimitiveType.Long:
                case PrimitiveType.UnsignedLong:
                case PrimitiveType.UnsignedInt:
                    return false;
            }
        }
        else if (targetType == PrimitiveType.UnsignedInt)
        {
            if (sourceType == PrimitiveType.UnsignedLong)
                return false;
        }
        else if (targetType == PrimitiveType.Long && sourceType == PrimitiveType.UnsignedLong)
            return false;
        return true;
    }

    /// <summary>
    /// Recognizes indexing into a name whose declared type is DataTable. "t(0)" or "t[0]" gives
    /// DataRow. "t(0)(1)", "t.Rows(0)(1)", "t.Rows(0).Item(1)" or the ElementAtOrDefault form, each
    /// then followed by a second index, gives Object.
    /// </summary>
    private static bool TryGetDataTableIndexerType(string expression, SourceLanguage target, out string resultType)
    {
        resultType = "";

        // Square brackets are turned into round ones so both indexer syntaxes follow one path.
        // This also changes any brackets inside the arguments.
        expression = expression.Replace('[', '(').Replace(']', ')');

        if (expression[expression.Length - 1] == ')')
        {
            int openParenIdx = Brackets.FindOpeningBracket(expression, expression.Length - 1);
            if (openParenIdx == -1)
                return false;
            // toCheck is everything before the last index's parenthesis. For "t.Rows(0)(1)" it is
            // "t.Rows(0)".
            string toCheck = expression.Substring(0, openParenIdx);
            if (toCheck.Length > 0)
            {
                // A toCheck ending in ')' or ").Item" means an earlier index exists.
                // LastIndexOf(')') finds that index's closing bracket, so the text before its
                // opener is the table expression.
                if (StringUtils.TrimmedEndsWith(toCheck, ')') || StringUtils.TrimmedEndsWith(toCheck, ").Item"))
                {
                    int closeParenIdx = toCheck.LastIndexOf(')');
                    int openParen2Idx = Brackets.FindOpeningBracket(toCheck, closeParenIdx);
                    if (openParen2Idx == -1)
                        return false;
                    string toCheckPart = toCheck.Substring(0, openParen2Idx);
                    string toCheckIgnoringRows;
                    // The ".Rows" or ".AsEnumerable().ElementAtOrDefault" suffix is dropped before
                    // the lookup. "t.Rows(0)(1)" is therefore checked as "t".
                    if (StringUtils.TrimmedEndsWith(toCheckPart, ".Rows"))
                        toCheckIgnoringRows = toCheckPart.Substring(0, toCheckPart.Length - ".Rows".Length);
                    else if (StringUtils.TrimmedEndsWith(toCheckPart, ".AsEnumerable().ElementAtOrDefault"))
                        toCheckIgnoringRows = toCheckPart.Substring(0, toCheckPart.Length - ".AsEnumerable().ElementAtOrDefault".Length);
                    else
                        toCheckIgnoringRows = toCheckPart;

                    string typePart = GetDeclaredType(toCheckIgnoringRows, true);
                    if (typePart == "DataTable" || typePart == "System.Data.DataTable")
                    {
                        resultType = GetTypeNameInLanguage(PrimitiveType.Object, target);
                        return true;
                    }
                }
                else
                {
                    // With a single index, the text before it must itself be declared as
                    // DataTable. "t.Rows(0)" is checked as "t.Rows", not as "t".
                    string typePart = GetDeclaredType(toCheck, true);
                    if (typePart == "DataTable" || typePart == "System.Data.DataTable")
                    {
                        resultType = "System.Data.DataRow";
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the type named after the first space, then optional type arguments into resultSubtypes
    /// and subscripts into resultArray. With no space, the name is read from the start. Under
    /// App.SourceIsCSharp an empty name is allowed and may come from an initializer.
    /// </summary>
    private static bool TryGetDeclarationType(string declaration, out string resultType, out string resultSubtypes, out string resultArray)
    {
        resultSubtypes = "";
        resultArray = "";
        int spaceIdx = declaration.IndexOf(' ');
        // For "new int[3]" the name read after the space at index 3 is "int".
        resultType = StringUtils.IdentifierAt(declaration, spaceIdx + 1);
        if (resultType.Length == 0 && !App.SourceIsCSharp)
            return false;

        // endIdx is the index just past the name, located by searching from the space onward.
        int endIdx = StringUtils.IndexOfString(declaration, resultType, spaceIdx) + resultType.Length;
        int subscriptIdx = endIdx;

        if (endIdx < declaration.Length)
        {
            char nextChar = StringUtils.NextNonSpaceChar(declaration, endIdx);

            // Angle-bracket type arguments are stored with their brackets. "new List<int>()" gives
            // resultSubtypes "<int>", and scanning continues after the '>', where the next
            // character is '('.
            if (nextChar == '<')
            {
                int openType = declaration.IndexOf('<', endIdx);
                int closeType = Brackets.FindClosingAngle(declaration, openType);
                if (closeType == -1)
                    return false;

                resultSubtypes = declaration.Substring(openType, 1 + closeType - openType);
                // When the type arguments end the text, there is nothing more to read, so the
                // method returns with resultArray empty.
                if (closeType + 1 == declaration.Length)
                    return true;

                subscriptIdx = closeType + 1;
                nextChar = StringUtils.NextNonSpaceChar(declaration, subscriptIdx);
            }
            else if (App.InvolvesVB && nextChar == '(' && (StringUtils.RegionMatches(declaration, endIdx, "(Of ", true, true, true)))
            {
                // The "(Of …)" form under App.InvolvesVB is handled the same way, storing the whole
                // parenthesized text.
                int openType = declaration.IndexOf('(', endIdx);
                int closeType = Brackets.FindClosingBracket(declaration, openType);
                if (closeType == -1)
                    return false;

                resultSubtypes = declaration.Substring(openType, 1 + closeType - openType);
                if (closeType + 1 == declaration.Length)
                    return true;

                subscriptIdx = closeType + 1;
                nextChar = StringUtils.NextNonSpaceChar(declaration, subscriptIdx);
            }

            if (nextChar == '[')
            {
                int openSubscript = declaration.IndexOf('[', subscriptIdx);
                int closeSubscript = Brackets.FindClosing(declaration, openSubscript);
                if (closeSubscript > -1)
                {
                    // An initializer followed by another '[' is an element access on a new array,
                    // as in "new int[] {1}[0]", so the text is not read as a declaration.
                    if (closeSubscript + 1 < declaration.Length && StringUtils.NextNonSpaceChar(declaration, closeSubscript + 1) == '{')
                    {
                        int openInit = declaration.IndexOf('{', closeSubscript + 1);
                        int closeInit = Brackets.FindClosingBracket(declaration, openInit);
                        if (closeInit == -1)
                            return false;

                        if (StringUtils.NextNonSpaceChar(declaration, closeInit + 1) == '[')
                            return false;
                    }
                    string subscripts = declaration.Substring(openSubscript, 1 + closeSubscript - openSubscript);
                    // Only brackets and commas are kept, so the rank survives and sizes are
                    // dropped. "[3]" becomes "[]" and "[2,3]" becomes "[,]".
                    resultArray = StringUtils.KeepOnlyChars(subscripts, "[],");
                    if (App.SourceIsCSharp)
                    {
                        // Under App.SourceIsCSharp with no type name, the type of the first initializer
                        // element is used. Without an initializer the method returns false.
                        if (resultType.Length == 0)
                        {
                            if (closeSubscript + 1 < declaration.Length && StringUtils.NextNonSpaceChar(declaration, closeSubscript + 1) == '{')
                            {
                                int openInit = declaration.IndexOf('{', closeSubscript + 1);
                                string inside = Brackets.GetBracketContents(declaration, openInit);
                                if (inside.Length > 0)
                                {
                                    // The method returns true even if the first element cannot be
                                    // typed. resultType is then whatever TryGetExpressionType left
                                    // in it.
                                    TryGetExpressionType(StringUtils.SplitAtTopLevel(inside, ',', false)[0].Trim(), out resultType, out _, out _, false, false);
                                    return true;
                                }
                                else
                                    return false;
                            }
                            return false;
                        }
                    }
                }
            }
            else if (nextChar == '(')
            {
                // The parenthesized form covers a constructor call, or VB bounds before an
                // initializer.
                int openInit = declaration.IndexOf('(', subscriptIdx);
                int closeInit = Brackets.FindClosing(declaration, openInit);
                if (closeInit > -1)
                {
                    // A text that ends at the matching ')', such as "new List<int>()", is accepted
                    // with any type arguments already stored.
                    if (closeInit == declaration.Length - 1)
                        return true;
                    else if (StringUtils.NextNonSpaceChar(declaration, closeInit + 1) == '.')
                        return false;
                    else if (App.InvolvesVB && StringUtils.TrimmedEndsWith(declaration, '}') && closeInit + 1 < declaration.Length && StringUtils.NextNonSpaceChar(declaration, closeInit + 1) == '{')
                    {
                        int openInitialization = declaration.IndexOf('{', closeInit + 1), closeInitialization = declaration.Length - 1;
                        string initialization = Brackets.GetBracketContents(declaration, openInitialization, closeInitialization);
                        // Under App.InvolvesVB, an initializer that splitting on '=' leaves in one part
                        // holds values, so the parenthesized part becomes resultArray. With '='
                        // resultArray stays empty.
                        if (initialization.Length == 0 || StringUtils.SplitAtTopLevel(initialization, '=', false).Length == 1)
                        {
                            string typeArgs = declaration.Substring(openInit, 1 + closeInit - openInit);
                            resultArray = StringUtils.KeepOnlyChars(typeArgs, "(),");
                        }
                    }
                }
            }
        }

        // Every other shape that got this far is accepted with whatever name, subtypes and
        // subscripts were read.
        return true;
    }
}
