/// <summary>
/// Rewrites a single C++ expression string so it fits a declared target type, reporting whether
/// anything changed. The constructor sorts the type once into flags: indirection to char, a vector
/// or map with template arguments and no specialization, or a numeric specialization with byte and
/// suffix handling. Convert tries its rewrites in a fixed order, stops at the first that applies
/// and returns false when none does. FixClassName feeds the parts of a cast expression back into
/// Convert, and FixStringThis finds the operand beside a member access in a longer string, converts
/// it and splices it back.
/// </summary>
internal class StringNumericConverter : StringNumberConverter
{
    private readonly bool restructuredPrototype;
    private readonly bool isByteType;
    private readonly bool isChar;
    private readonly bool hasChar;
    private readonly ValType id;
    private readonly bool isInteger;
    private readonly bool hasAssignmentStringEnd;
    /// <summary>
    /// The branches are exclusive and checked in order, so a type with indirection gets no numeric
    /// flags and hasChar is set only when there is no specialization; isInteger is set whenever
    /// TypeRoutines.IsNumberType accepts the specialization.
    /// </summary>
    public StringNumericConverter(string typeName, string variableName, string restructuredTypeName, bool restructuredPrototype) : base(typeName, variableName, restructuredTypeName)
    {
        this.restructuredPrototype = restructuredPrototype;
        if (IndirectionStr.Length > 0)
        {
            if (TypeRoutines.GetValType(this.restructuredTypeName) == StandardValType.Char)
            {
                isChar = true;
            }
        }
        else if (Generic_specialization_index == StandardValType.None)
        {
            if (TemplateArgs.Length > 0 && (this.restructuredTypeName == CSMethodToCallItem.GetName(CSType.STLVector) || this.restructuredTypeName == CSMethodToCallItem.GetName(CSType.STLMap) || this.restructuredTypeName == CSMethodToCallItem.GetName(CSType.STLUnorderedMap)))
            {
                hasChar = true;
            }
        }
        else if (TypeRoutines.IsNumberType(Generic_specialization_index))
        {
            isInteger = true;
            isByteType = Generic_specialization_index == StandardValType.SByte || Generic_specialization_index == StandardValType.Byte;
            // id is written by ConvertingTemplateArgument and is read only when
            // hasAssignmentStringEnd is true.
            hasAssignmentStringEnd = ConvertingFloat.ConvertingTemplateArgument(Generic_specialization_index, out id);
        }
    }

    public bool Convert(ref string ternaryExprStr, bool ternaryIsNegated)
    {
        // Cast expressions are handled first, by recursing into their parts.
        if (FixClassName(ref ternaryExprStr))
        {
            return true;
        }

        // Strips one leading address-of for restructured prototypes and one leading dereference
        // otherwise; for example "*p" becomes "p".
        if (restructuredPrototype)
        {
            if (StringRoutines.StartsWith(ternaryExprStr, '&'))
            {
                ternaryExprStr = ternaryExprStr.Remove(0, 1);
                return true;
            }
        }
        else
        {
            if (StringRoutines.StartsWith(ternaryExprStr, '*'))
            {
                ternaryExprStr = ternaryExprStr.Remove(0, 1);
                return true;
            }
        }

        // Applies only to restructured prototypes or string specializations; a literal 0 becomes
        // null.
        if (restructuredPrototype || Generic_specialization_index == StandardValType.String)
        {
            // Handle "&" on a cast expression:
            if (ternaryExprStr == "0")
            {
                ternaryExprStr = "null";
                return true;
            }
            else if (StringRoutines.StartsWith(ternaryExprStr, '('))
            {
                // The expression is wrapped as an assignment so the cast finder sees statement
                // context; its positions then refer to str, so the cast's end is found again in
                // the original string before a single '&' after it is removed, while "&&" is kept.
                // For example "(Foo)&bar" becomes "(Foo)bar".
                string str = "x = " + ternaryExprStr + ";";
                int pos = str.IndexOf('(');
                int endOfCast;
                string restOfStr0, type;
                if (VBCastingConverter.FindFirstC_StyleCast(ref str, pos, out endOfCast, out restOfStr0, out type) && endOfCast + 1 < str.Length && StringFunctions.CharAt(str, endOfCast + 1) == '&')
                {
                    endOfCast = CaseUtil.FindCloseParen(ternaryExprStr, 0);
                    int andPos = ternaryExprStr.IndexOf('&', endOfCast + 1);
                    if (StringFunctions.CharAt(ternaryExprStr, andPos + 1) != '&')
                    {
                        ternaryExprStr = ternaryExprStr.Remove(andPos, 1);
                        return true;
                    }
                }
            }
        }

        // A character literal for a byte type gets an explicit cast, so "'a'" becomes "(T)'a'"
        // where T is restructuredTypeName.
        if (isByteType && StringRoutines.StartsWith(ternaryExprStr, '\''))
        {
            ternaryExprStr = "(" + restructuredTypeName + ")" + ternaryExprStr;
            return true;
        }

        if (isInteger)
        {
            // The integer postfix is tried first; the assignment suffix is tried only when the
            // expression is not negated.
            if (StringConversionRoutines.FixIntegerPostfix(ref ternaryExprStr, restructuredTypeName, Generic_specialization_index, ternaryIsNegated))
            {
                return true;
            }
            if (hasAssignmentStringEnd && !ternaryIsNegated)
            {
                if (ConvertingFloat.AddAssignmentStringEnd(ref ternaryExprStr, id))
                {
                    return true;
                }
            }
        }
        else if (Generic_specialization_index == StandardValType.Float)
        {
            // A floating literal such as "1.5" becomes "1.5F"; otherwise an expression meeting the
            // casting condition gets ".getValue()", wrapped in parentheses when needed, so "a + b"
            // becomes "(a + b).getValue()".
            if (CSMathConverter.IsFloatingNumber(ternaryExprStr))
            {
                ternaryExprStr = ternaryExprStr + "F";
                return true;
            }
            else if (CPPFieldExpressionConverter.Instance.CastingCodeCondition(ternaryExprStr))
            {
                if(ExpressionRoutines.NeedsParentheses(ternaryExprStr))
                {
                    ternaryExprStr = "(" + ternaryExprStr + ").getValue()";
                }
                else
                {
                    ternaryExprStr = ternaryExprStr + ".getValue()";
                }
                return true;
            }
        }
        else if (isChar)
        {
            // For a type with indirection to char, a string literal is turned into a char array.
            if (StringFunctions.IsStringLiteral(ternaryExprStr))
            {
                ternaryExprStr = ternaryExprStr + ".toCharArray()";
                return true;
            }
        }
        else if (Generic_specialization_index == StandardValType.Boolean)
        {
            if (StringConversionRoutines.FixBoolean(ref ternaryExprStr, ternaryIsNegated))
            {
                return true;
            }
        }
        else if (hasChar)
        {
            // Vector and map types hand their template arguments to the stream read/write
            // replacement.
            if (CSStreamIOConverter.ReplaceReadWriteMethods(ref ternaryExprStr, TemplateArgs, restructuredTypeName))
            {
                return true;
            }
        }

        if(IsOptional)
        {
            // Unqualified nullopt matches only when ParentClassTree.UsingNamespace("") holds.
            // Options are checked in priority order: null for reference types when
            // InitObjectsToNull is on, then an empty Java Optional, else "::" becomes ".", so
            // "std::nullopt" turns into "std.nullopt".
            if (ternaryExprStr == "std::nullopt" || ParentClassTree.UsingNamespace("") && ternaryExprStr == "nullopt")
            {
                if (Options.Current.InitObjectsToNull && IsReferenceType)
                {
                    ternaryExprStr = "null";
                }
                else if (Options.Current.UseJavaOptional)
                {
                    ternaryExprStr = "java.util.Optional.empty()";
                }
                else
                {
                    ternaryExprStr = ternaryExprStr.Replace("::", ".");
                }
                return true;
            }
            else if (StringRoutines.StartsWith(ternaryExprStr, "std::make_optional(") || (ParentClassTree.UsingNamespace("") && StringRoutines.StartsWith(ternaryExprStr, "make_optional")))
            {
                int leftParen = ternaryExprStr.IndexOf('(');
                // With no closing parenthesis, make_optional is left as it is and the later rules
                // still run; otherwise the argument is unwrapped, wrapped in Optional.of, or kept
                // with "::" changed to ".", in the same option order as nullopt.
                int rightParen = CaseUtil.FindCloseParen(ternaryExprStr, leftParen);
                if(rightParen > -1)
                {
                    string argStr = CaseUtil.GetArg(ternaryExprStr, leftParen, rightParen);
                    if (Options.Current.InitObjectsToNull && IsReferenceType)
                    {
                        if(ExpressionRoutines.NeedsParentheses(argStr))
                        {
                            ternaryExprStr = "(" + argStr + ")";
                        }
                        else
                        {
                            ternaryExprStr = argStr;
                        }
                    }
                    else if (Options.Current.UseJavaOptional)
                    {
                        ternaryExprStr = "java.util.Optional.of(" + argStr + ")";
                    }
                    else
                    {
                        ternaryExprStr = ternaryExprStr.Replace("::", ".");
                    }
                    return true;
                }
            }
        }

        string compactExprStr = StringRoutines.RemoveSpaces(ternaryExprStr), unqualifiedTypeName = NameUtil.GetUnqualifiedName(restructuredTypeName, -1);
        // Brace initializers are handled only when the text holds '}' and starts with '{' or with
        // "(Type){" using the full or unqualified type name, compared with spaces removed.
        if (StringRoutines.Contains(ternaryExprStr, '}'))
        {
            if (StringRoutines.StartsWith(ternaryExprStr, '{') || StringRoutines.StartsWith(compactExprStr, "(" + restructuredTypeName + "){") || StringRoutines.StartsWith(compactExprStr, "(" + unqualifiedTypeName + "){"))
            {
                // The "= " prefix gives ConvertInitializer an assignment to work on; afterwards
                // everything after the first '=' is taken back, trimmed.
                string initStr = "= " + ternaryExprStr;
                if (restructuredTypeName.IndexOf('.') > -1)
                {
                    // For a dotted type name the unqualified name is used when
                    // TypeRoutines.NamesMatch accepts it, else the full name.
                    if (TypeRoutines.NamesMatch(unqualifiedTypeName, restructuredTypeName))
                    {
                        StringConversionRoutines.ConvertInitializer(ref initStr, 0, unqualifiedTypeName, TemplateArgs, IndirectionStr);
                    }
                    else
                    {
                        StringConversionRoutines.ConvertInitializer(ref initStr, 0, restructuredTypeName, TemplateArgs, IndirectionStr);
                    }
                }
                else
                {
                    StringConversionRoutines.ConvertInitializer(ref initStr, 0, restructuredTypeName, TemplateArgs, IndirectionStr);
                }
                var convert = initStr.Substring(initStr.IndexOf('=') + 1).TrimStart();
                // Reports a change only when the text differs, so an initializer that came back
                // the same falls through to false.
                if (convert != ternaryExprStr)
                {
                    ternaryExprStr = convert;
                    return true;
                }
            }
        }

        return false;
    }

    private bool FixClassName(ref string ternaryExprStr)
    {
        int left;
        string nsName;
        int beginArgs;
        string argsStr;
        // IsCastExpr splits the expression into a name part at left and an argument part at
        // beginArgs; each non-empty part is converted with negation off and spliced back at its
        // own offset, arguments first.
        if (ExpressionRoutines.IsCastExpr(ternaryExprStr, out left, out nsName, out beginArgs, out argsStr))
        {
            bool firstChanged = false;
            if (!ExpressionRoutines.IsNullOrEmpty(argsStr))
            {
                int oldLength = argsStr.Length;
                if (Convert(ref argsStr, false))
                {
                    firstChanged = true;
                    ternaryExprStr = StringFunctions.Replace(ternaryExprStr, beginArgs, oldLength, argsStr);
                }
            }
            bool secondChanged = false;
            if (!ExpressionRoutines.IsNullOrEmpty(nsName))
            {
                int oldLength = nsName.Length;
                if (Convert(ref nsName, false))
                {
                    secondChanged = true;
                    ternaryExprStr = StringFunctions.Replace(ternaryExprStr, left, oldLength, nsName);
                }
            }
            if (secondChanged || firstChanged)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Does nothing when the character just before methodCallPos is ')'. Otherwise it first looks
    /// for an arrow or dot before memberMethodRefPos and converts the operand after it, returning
    /// without moving the positions; failing that, it converts the operand before an arrow that
    /// follows methodCallPos.
    /// </summary>
    public void FixStringThis(ref string returnStr, ref int methodCallPos, ref int memberMethodRefPos)
    {
        if (methodCallPos > 0 && StringFunctions.CharAtOrBefore(returnStr, methodCallPos - 1) == ')')
        {
            return;
        }
        if (memberMethodRefPos < returnStr.Length)
        {
            bool isNegated;
            string opStr = ExpressionRoutines.FindPrecedingArrowOrDot(returnStr, memberMethodRefPos, out isNegated);
            if (opStr.Length > 0)
            {
                int thisBeginPos = StringRoutines.Find(returnStr, opStr, memberMethodRefPos) + opStr.Length;
                string castExpr = ExpressionRoutines.GetRemainderAfterChars(returnStr, thisBeginPos - 1, CPPCastData.None).Trim();
                int castLength = castExpr.Length;
                // An empty operand leaves the string untouched.
                if (castLength == 0)
                {
                    return;
                }
                int castPos = StringRoutines.Find(returnStr, castExpr, thisBeginPos);
                // The negation reported by FindPrecedingArrowOrDot is passed on, so the integer
                // and boolean rules see it.
                if (Convert(ref castExpr, isNegated))
                {
                    returnStr = StringFunctions.Replace(returnStr, castPos, castLength, castExpr);
                }
                return;
            }
        }
        if (methodCallPos > 0)
        {
            // A dot at memberMethodRefPos ends the search here.
            if(memberMethodRefPos < returnStr.Length && StringFunctions.CharAt(returnStr, memberMethodRefPos) == '.')
            {
                return;
            }

            string opStr = ExpressionRoutines.FindFollowingArrow(returnStr, methodCallPos);
            if (opStr.Length > 0)
            {
                int thatBeginPos = StringRoutines.ReverseFind(returnStr, opStr, methodCallPos - 1);
                string castExpr = ExpressionRoutines.GetRemainderBeforeChars(returnStr, thatBeginPos, CPPCastData.None).Trim();
                int castLength = castExpr.Length;
                if (castLength == 0)
                {
                    return;
                }
                int castPos = StringRoutines.ReverseFind(returnStr, castExpr, thatBeginPos);
                // This path always treats the operand as negated.
                if (Convert(ref castExpr, true))
                {
                    returnStr = StringFunctions.Replace(returnStr, castPos, castLength, castExpr);
                    // Both positions shift by the change in length so they keep pointing at the
                    // same text; if "*p" (2 characters) becomes "p", the change is -1 and a
                    // methodCallPos of 10 becomes 9.
                    methodCallPos = methodCallPos + (castExpr.Length - castLength);
                    memberMethodRefPos = memberMethodRefPos + (castExpr.Length - castLength);
                }
            }
        }
    }
}
