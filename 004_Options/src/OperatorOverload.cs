/*
 * Rewrites one line of source so that each use of an overloaded operator on a given operand
 * becomes a method call, either a static call on the declaring class or an instance call on the
 * operand. Each instance stands for one overload of that class, and its constructors fix the
 * operator kind, the method name and whether calls are static. For binary operators ConvertUsage
 * first handles a symbol right after the operand, then one right before it. For unary operators it
 * handles a prefix or a postfix use. It hands each replacement back to
 * OperatorOverloads.ConvertOperatorUsages so operators nested inside it are rewritten too, and it
 * shares the line, the operand span and the line index with that caller by ref.
 */
using System;
using System.Collections.Generic;


    internal sealed class OperatorOverload
    {
        /// <summary>
        /// Type text of an explicit cast, set only by the string constructor; it is used to rebuild
        /// the "(type)" text looked for before the operand.
        /// </summary>
        private readonly string castType;
        public readonly OperatorType Operator;
        public readonly bool IsStatic;
        /// <summary>
        /// Parsed form of the cast type; like castType, it is left null by the other two
        /// constructors.
        /// </summary>
        public readonly ParsedType CastTypeInfo;
        /// <summary>
        /// For casts this comes from the target type; for other operators it comes from the
        /// operator kind or from the caller.
        /// </summary>
        public readonly string MethodName;

        /// <summary>
        /// Used for operators whose method name follows the scheme in
        /// OperatorOverloads.GetMethodName; usages built from it are always static calls.
        /// </summary>
        public OperatorOverload(OperatorType operatorType)
        {
            Operator = operatorType;
            MethodName = OperatorOverloads.GetMethodName(Operator);
            IsStatic = true;
        }
        /// <summary>
        /// Used for an explicit conversion to castTypeName; the method name is built from that
        /// type, e.g. to_int for int when camel case is off and ToValidIdentifier leaves the name
        /// as is.
        /// </summary>
        public OperatorOverload(string castTypeName)
        {
            Operator = OperatorType.OpExplicitCast;
            MethodName = OperatorOverloads.GetConversionMethodName(castTypeName);
            castType = castTypeName;
            CastTypeInfo = TypeHelper.ParseType(castTypeName);
            IsStatic = true;
        }
        /// <summary>
        /// Lets the caller pick the method name and whether usages become instance calls of the
        /// form operand.method(...).
        /// </summary>
        public OperatorOverload(OperatorType operatorType, string methodName, bool isStatic)
        {
            Operator = operatorType;
            MethodName = methodName;
            IsStatic = isStatic;
        }

        /// <summary>
        /// Rewrites the use of this operator around the operand text that spans start to end in
        /// line, where className is the class that declares the overload. On return, start and end
        /// mark where the operand now sits in the rewritten line, so the caller can keep scanning.
        /// lines and lineIndex are only touched when a postfix increment or decrement has to be
        /// split into its own statement.
        /// </summary>
        public void ConvertUsage(ref string line, string className, string operand, List<OperatorOverload> overloads, List<string> lines, ref int lineIndex, ref int start, ref int end)
        {
            if (Operator == OperatorType.OpExplicitCast)
            {
                // A cast can only come before the operand, so nothing happens when the operand
                // opens the line.
                if (start > 0)
                {
                    string castText = "(" + castType + ")";

                    // Example: with castType int and operand f, "(int)f" is replaced, from the
                    // cast's opening parenthesis to the end of the operand, by
                    // className.to_int(f), named as the naming option dictates.
                    if (StringHelper.TextEndsAt(line, start - 1, castText))
                    {
                        int castIndex = CodeText.LastIndexOfCode(line, castText, start - 1);

                        line = CodeText.ReplaceAt(line, castIndex, end - castIndex, className + "." + MethodName + "(" + operand + ")");
                    }
                }

                return;
            }

            string symbol = OperatorOverloads.GetOperatorSymbol(Operator);
            string methodName = MethodName;

            // Binary operators try two cases in turn: a symbol after the operand, where the
            // operand is the left argument, and a symbol before it, where the operand is the right
            // argument.
            switch (Operator)
            {
                case OperatorType.OpAddition:
                case OperatorType.OpBitwiseAnd:
                case OperatorType.OpBitwiseOr:
                case OperatorType.OpDivision:
                case OperatorType.OpEquality:
                case OperatorType.OpExclusiveOr:
                case OperatorType.OpGreaterThan:
                case OperatorType.OpGreaterThanOrEqual:
                case OperatorType.OpInequality:
                case OperatorType.OpLeftShift:
                case OperatorType.OpLessThan:
                case OperatorType.OpLessThanOrEqual:
                case OperatorType.OpModulus:
                case OperatorType.OpMultiply:
                case OperatorType.OpRightShift:
                case OperatorType.OpSubtraction:
                {
                    bool convertRight;
                    // Only a symbol that starts exactly at end counts. The kinds listed next may
                    // also be compound assignments such as +=, and Expressions.TryConvertCompound
                    // finishes the job when it succeeds.
                    if (StringHelper.TextStartsAt(line, end, symbol))
                    {
                        convertRight = true;

                        switch (Operator)
                        {
                            case OperatorType.OpAddition:
                            case OperatorType.OpBitwiseAnd:
                            case OperatorType.OpBitwiseOr:
                            case OperatorType.OpDivision:
                            case OperatorType.OpExclusiveOr:
                            case OperatorType.OpLeftShift:
                            case OperatorType.OpModulus:
                            case OperatorType.OpMultiply:
                            case OperatorType.OpRightShift:
                            case OperatorType.OpSubtraction:

                                if (Expressions.TryConvertCompound(ref line, operand, symbol, end))
                                    return;

                                break;
                        }

                        // A bare > or < also matches the start of >>, >=, <<, <= or <>, which
                        // belong to other operators, so those are not converted here.
                        if (convertRight && Operator == OperatorType.OpGreaterThan)
                        {
                            if (StringHelper.TextStartsAt(line, end, ">>") || StringHelper.TextStartsAt(line, end, ">="))
                                convertRight = false;
                        }

                        else

                        if (convertRight && Operator == OperatorType.OpLessThan)
                        {
                            if (StringHelper.TextStartsAt(line, end, "<<") || StringHelper.TextStartsAt(line, end, "<=") || StringHelper.TextStartsAt(line, end, "<>"))
                                convertRight = false;
                        }

                        else

                        if (convertRight && Operator == OperatorType.OpIncrement)

                        {
                            if (StringHelper.TextStartsAt(line, end, "++"))
                                convertRight = false;
                        }

                        else

                        if (convertRight && Operator == OperatorType.OpSubtraction)
                        {
                            if (StringHelper.TextStartsAt(line, end, "--"))
                                convertRight = false;
                        }
                    }

                    else
                    {
                        convertRight = false;
                    }

                    if (convertRight)
                    {
                        // operandStart is the first index after the symbol, where the right
                        // operand begins.
                        int operandStart = CodeText.IndexOfCode(line, symbol, end) + symbol.Length;

                        bool removedAsterisk;
                        // A '*' straight after the symbol is deleted from the line before the
                        // operand is read. removedAsterisk lets the next step also drop
                        // parentheses that wrap the whole right operand.
                        if (operandStart < line.Length && StringHelper.NextNonSpaceChar(line, operandStart) == '*')
                        {
                            int asteriskIndex = line.IndexOf('*', operandStart);
                            line = line.Remove(asteriskIndex, 1);
                            removedAsterisk = true;
                        }

                        else
                        {
                            removedAsterisk = false;
                        }

                        string rightOperand = Expressions.GetRightOperand(line, operandStart - 1, OperandOptions.None);

                        if (Operator == OperatorType.OpIncrement && TypeHelper.IsLiteral(rightOperand.Trim()))
                            return;

                        if (rightOperand.Length > 0)
                        {
                            if (removedAsterisk && StringHelper.TextStartsAt(rightOperand, 0, '(') && StringHelper.TextEndsAt(rightOperand, -1, ')'))
                            {
                                int openIndex = line.IndexOf('(', operandStart - 1);

                                int closeIndex = Brackets.FindClosing(line, openIndex);

                                // The parentheses go only when the opening one and its match
                                // enclose exactly the trimmed operand, so an operand like "(a) *
                                // (b)", which merely starts and ends with parentheses, stays
                                // intact.
                                if (1 + closeIndex - openIndex == rightOperand.Trim().Length)
                                {
                                    int innerOpen = rightOperand.IndexOf('(');
                                    int innerClose = rightOperand.LastIndexOf(')');

                                    rightOperand = rightOperand.Remove(innerClose, 1);

                                    rightOperand = rightOperand.Remove(innerOpen, 1);

                                    // The closing parenthesis is removed first so that openIndex
                                    // still points at the right character.
                                    line = line.Remove(closeIndex, 1);
                                    line = line.Remove(openIndex, 1);
                                }
                            }

                            // Comparisons against null are left as written.
                            if ((Operator == OperatorType.OpEquality || Operator == OperatorType.OpInequality) && rightOperand.Trim() == "null")
                                return;

                            // operandEnd is the last index of the right operand, found by
                            // searching for its text from operandStart.
                            int operandEnd = CodeText.IndexOfCode(line, rightOperand, operandStart) + rightOperand.Length - 1;

                            string replacement;
                            // Example: with className Vec and method op_add, "a + b" becomes
                            // Vec.op_add(a, b) for static calls, or a.op_add(b) for instance
                            // calls.
                            if (IsStatic)
                                replacement = className + "." + methodName + "(" + operand + ", " + rightOperand.Trim() + ")";
                            else
                                replacement = operand + "." + methodName + "(" + rightOperand.Trim() + ")";

                            line = CodeText.ReplaceAt(line, start, operandEnd + 1 - start, replacement);

                            // With App.SkipNestedConversion set, operators inside the new call's
                            // arguments are left unconverted.
                            if (App.SkipNestedConversion)
                                return;

                            int nestedStart = start;
                            int nestedEnd = start + replacement.Length;
                            int originalStart = nestedStart;

                            // The replacement is run through every overload again, so an
                            // expression like a + b * c is fully rewritten. If that pass strips
                            // parentheses around the replacement, nestedStart moves, and start is
                            // shifted by the same amount.
                            OperatorOverloads.ConvertOperatorUsages(ref line, replacement, className, overloads, lines, ref lineIndex, ref nestedStart, ref nestedEnd);

                            if (originalStart != nestedStart)
                                start += nestedStart - originalStart;

                            int previousStart = start;

                            // The operand is searched again forward from start, or backwards from
                            // the old start if it is no longer ahead. end is then set just past it
                            // for the caller's next step.
                            start = StringHelper.IndexOfWord(line, operand, start);

                            if (start == -1)
                                start = StringHelper.LastIndexOfWord(line, operand, previousStart);

                            end = start + operand.Length;
                        }
                    }

                    // Second case: the symbol ends just before the operand, so the operand is the
                    // right argument. This is only tried for static overloads.
                    if (start > 0 && StringHelper.TextEndsAt(line, start - 1, symbol) && IsStatic)
                    {
                        bool convertLeft = true;

                        if (end < line.Length)
                        {
                            // An operand followed by (, . or [ is only the head of a longer call,
                            // member or index expression, so it is not rewritten.
                            switch (StringHelper.NextNonSpaceChar(line, end))
                            {
                                case '(':
                                case '.':
                                case '[':

                                    convertLeft = false;

                                    break;
                            }
                        }

                        if (convertLeft && Operator == OperatorType.OpGreaterThan)
                        {
                            if (StringHelper.TextEndsAt(line, start - 1, ">>") || StringHelper.TextEndsAt(line, start - 1, ">="))
                                convertLeft = false;
                        }

                        else

                        if (convertLeft && Operator == OperatorType.OpLessThan)
                        {
                            if (StringHelper.TextEndsAt(line, start - 1, "<<") || StringHelper.TextEndsAt(line, start - 1, "<=") || StringHelper.TextEndsAt(line, start - 1, "<>"))
                                convertLeft = false;
                        }

                        else

                        if (convertLeft && Operator == OperatorType.OpIncrement)
                        {
                            if (StringHelper.TextEndsAt(line, start - 1, "++"))
                                convertLeft = false;
                        }

                        else

                        if (convertLeft && Operator == OperatorType.OpSubtraction)
                        {
                            if (StringHelper.TextEndsAt(line, start - 1, "--"))
                                convertLeft = false;
                        }

                        if (!convertLeft)
                            return;

                        // symbolIndex is the last code occurrence of the symbol before the
                        // operand, and the left operand is read leftward from there.
                        int symbolIndex = CodeText.LastIndexOfCode(line, symbol, start - 1);

                        string leftOperand = Expressions.GetLeftOperand(line, symbolIndex, OperandOptions.None);

                        if (Operator == OperatorType.OpIncrement && TypeHelper.IsLiteral(leftOperand.Trim()))
                            return;

                        if (leftOperand.Length <= 0)
                            return;

                        if ((Operator == OperatorType.OpEquality || Operator == OperatorType.OpInequality) && leftOperand.Trim() == "null")
                            return;

                        // The replaced span runs from the start of the left operand to the end of
                        // the operand, e.g. "a - x" with operand x becomes Vec.op_subtract(a, x).
                        int leftStart = CodeText.LastIndexOfCode(line, leftOperand, start);

                        int rightEnd = start + operand.Length;

                        string leftReplacement;
                        if (IsStatic)
                            leftReplacement = className + "." + methodName + "(" + leftOperand.Trim() + ", " + operand + ")";
                        else
                            leftReplacement = operand + "." + methodName + "(" + leftOperand.Trim() + ")";

                        line = CodeText.ReplaceAt(line, leftStart, rightEnd - leftStart, leftReplacement);

                        if (App.SkipNestedConversion)
                            return;

                        int leftNestedStart = leftStart;
                        int leftNestedEnd = leftStart + leftReplacement.Length;

                        // As on the right side, the replacement is converted again for nested
                        // operators, then start and end are moved back onto the operand.
                        OperatorOverloads.ConvertOperatorUsages(ref line, leftReplacement, className, overloads, lines, ref lineIndex, ref leftNestedStart, ref leftNestedEnd);

                        start = StringHelper.IndexOfWord(line, operand, leftStart);

                        if (start == -1)
                            start = StringHelper.LastIndexOfWord(line, operand, leftStart);

                        end = start + operand.Length;
                    }
                }
                break;

                // A symbol directly before the operand is a prefix use. Otherwise, ++ and -- after
                // the operand are handled as postfix.
                case OperatorType.OpDecrement:
                case OperatorType.OpIncrement:
                case OperatorType.OpLogicalNot:
                case OperatorType.OpOnesComplement:
                case OperatorType.OpUnaryNegation:
                case OperatorType.OpUnaryPlus:
                {
                    if (StringHelper.TextEndsAt(line, start - 1, symbol))
                    {
                        // A following . or [ means the prefix applies to a member or element of
                        // the operand, not to the operand itself.
                        switch (StringHelper.NextNonSpaceChar(line, end))
                        {
                            case '.':
                            case '[':

                                return;
                        }

                        // A + or - that is really the tail of ++ or -- belongs to the increment or
                        // decrement overload instead.
                        if (Operator == OperatorType.OpUnaryPlus)
                        {
                            if (StringHelper.TextEndsAt(line, start - 1, "++"))
                                return;
                        }

                        else

                        if (Operator == OperatorType.OpUnaryNegation)
                        {
                            if (StringHelper.TextEndsAt(line, start - 1, "--"))
                                return;
                        }

                        int symbolStart = CodeText.LastIndexOfCode(line, symbol, start);

                        // A + or - preceded by an identifier letter, digit, underscore, ) or ] is
                        // binary, as in a - x, and is left to the binary case.
                        if (Operator == OperatorType.OpUnaryNegation || Operator == OperatorType.OpUnaryPlus)
                        {
                            if (symbolStart > 0)
                            {
                                char before = StringHelper.PreviousNonSpaceChar(line, symbolStart - 1);
                                if (Identifiers.IsIdentifierLetter(before) || char.IsDigit(before) || before == '_' || before == ')' || before == ']')
                                    return;
                            }
                        }

                        // Example: "-v" becomes Vec.op_unary_negation(v) for static calls or
                        // v.op_unary_negation() otherwise. The replaced span starts at the symbol.
                        if (IsStatic)
                            line = CodeText.ReplaceAt(line, symbolStart, end - symbolStart, className + "." + methodName + "(" + operand + ")");

                        else
                            line = CodeText.ReplaceAt(line, symbolStart, end - symbolStart, operand + "." + methodName + "()");

                        start = StringHelper.IndexOfWord(line, operand, symbolStart);

                        end = start + operand.Length;

                        return;
                    }
                    else

                    if (Operator == OperatorType.OpDecrement || Operator == OperatorType.OpIncrement)
                    {
                        // Postfix ++ or -- is handled only when lines is supplied, because one
                        // path inserts a new line into it.
                        if (StringHelper.TextStartsAt(line, end, symbol) && lines != null)
                        {
                            int postfixIndex = CodeText.IndexOfCode(line, symbol, end);

                            // If the statement is nothing but the operand and the postfix, like
                            // "x++;", the whole line is replaced by the call, keeping its
                            // indentation.
                            if (line.Remove(postfixIndex, symbol.Length).Trim().TrimEnd(';') == operand)
                            {
                                string statement;
                                if (IsStatic)
                                    statement = StringHelper.GetIndentation(line) + className + "." + methodName + "(" + operand + ");";
                                else
                                    statement = StringHelper.GetIndentation(line) + operand + "." + methodName + "();";

                                if (IsStatic)
                                {
                                    line = statement;

                                    start = StringHelper.IndexOfWord(line, operand, start);

                                    end = start + operand.Length;
                                }
                                else
                                    line = statement;

                                return;
                            }

                            // In a line starting with for, a ';' before the operand marks its
                            // third clause, and there the postfix use is replaced in place by the
                            // call expression.
                            if (StringHelper.TextStartsAt(line, 0, "for", true, false, true) && StringHelper.PreviousNonSpaceChar(line, start - 1) == ';')
                            {
                                int afterSymbol = postfixIndex + symbol.Length;

                                if (IsStatic)
                                {
                                    line = CodeText.ReplaceAt(line, start, afterSymbol - start, className + "." + methodName + "(" + operand + ")");

                                    start = StringHelper.IndexOfWord(line, operand, start);

                                    end = start + operand.Length;
                                }
                                else
                                    line = CodeText.ReplaceAt(line, start, afterSymbol - start, operand + "." + methodName + "()");

                                return;
                            }

                            string trimmedLine = line.TrimStart();

                            // Postfix uses in other if, else if, while or for headers cannot be
                            // moved into a separate statement. They are only recorded as a
                            // conversion note and left as written.
                            if (StringHelper.TextStartsAt(trimmedLine, 0, "if", false, false, true) || StringHelper.TextStartsAt(trimmedLine, 0, "else if", false, false, true) || StringHelper.TextStartsAt(trimmedLine, 0, "while", false, false, true) || StringHelper.TextStartsAt(trimmedLine, 0, "for", false, false, true))
                            {
                                ConversionNotes.Add(ConversionNote.CallsToPostIncrementAndPostIncrementInControlStatements);

                                return;
                            }

                            // Otherwise the postfix symbol is dropped from the line, and a call
                            // statement is inserted into lines at lineIndex + 1, with lineIndex
                            // advanced to it. E.g. if "y = x++;" is the line at index 4, it
                            // becomes "y = x;" and the call is inserted at index 5, so it runs
                            // after the value is read.
                            lineIndex += 1;

                            int insertIndex = lineIndex;

                            line = line.Remove(postfixIndex, symbol.Length);

                            string callStatement;
                            if (IsStatic)
                                callStatement = StringHelper.IndentString + className + "." + methodName + "(" + operand + ");";
                            else
                                callStatement = StringHelper.IndentString + operand + "." + methodName + "();";

                            lines.Insert(insertIndex, callStatement);
                        }
                    }
                }
                break;
            }
        }
    }
