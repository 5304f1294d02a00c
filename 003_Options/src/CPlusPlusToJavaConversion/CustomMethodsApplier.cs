/*
 * Rewrites one C++ expression string into its Java form. The constructor reads the target type
 * from the base class once and turns it into flags. Apply first sends the parts before and after
 * an operator back through itself via CustomizeSubExpressions. It then tries a fixed series of
 * rewrites and returns true at the first one that changes the string. HandleExprPart2 finds either
 * a sizeof operand or the operand before a position inside a larger expression, runs Apply on it
 * and splices the result back. It then moves the caller's indices by the change in length.
 */
using System;
using System.Collections.Generic;

namespace CPlusPlusToJavaConversion
{
    internal class CustomMethodsApplier : AllFilesBase
    {
        /// <summary>
        /// When set, a leading '&amp;' is stripped; when clear, a leading '*' is stripped. It also
        /// turns on the 0-to-null and cast-with-address rewrites.
        /// </summary>
        private readonly bool _passByReference;
        private readonly bool _unsigned;
        private readonly BuiltInType _unsignedType;
        /// <summary>
        /// Set only for array types whose C++ type resolves to char, so that string literals can
        /// become char arrays.
        /// </summary>
        private readonly bool _isChar;
        private readonly bool _hasUnsignedType;
        private readonly bool _isSTLVectorOrSTLMap;
        /// <summary>
        /// Set only in the integral-type branch of the constructor. It gates the integral and
        /// unsigned helpers in Apply.
        /// </summary>
        private readonly bool _isIntegralTypeOrPointerOrString;

        public CustomMethodsApplier(string originalCode, string currentCode, string namespaceName, bool passByReference) : base(originalCode, currentCode, namespaceName)
        {
            _passByReference = passByReference;
            // The branches exclude each other: an array type never sets the integral or container
            // flags, because only the first matching branch runs.
            if (_arrayDimensions.Length > 0)
            {
                if (_discoveredTypes.GetCPlusPlusTypeFromString(_currentCode) == PrimitiveTypes.Char)
                {
                    _isChar = true;
                }
            }
            else if (_type == PrimitiveTypes.Object)
            {
                // Needs a non-empty converted type and current code equal to the Java alternative
                // of vector, map or unordered_map.
                if (_convertedType.Length > 0 && (_currentCode == STLContainerUtility.GetJavaAlternative(STLContainer.STLVector) || _currentCode == STLContainerUtility.GetJavaAlternative(STLContainer.STLMap) || _currentCode == STLContainerUtility.GetJavaAlternative(STLContainer.STLUnorderedMap)))
                {
                    _isSTLVectorOrSTLMap = true;
                }
            }
            else if (_discoveredTypes.IsIntegralType(_type))
            {
                _isIntegralTypeOrPointerOrString = true;
                // True only for SByte or Byte; Apply uses it to put a cast before character
                // literals.
                _unsigned = _type == PrimitiveTypes.SByte || _type == PrimitiveTypes.Byte;
                // _unsignedType is filled only when the lookup succeeds, and _hasUnsignedType
                // records that, so the unsigned rewrite is tried only with a valid type.
                _hasUnsignedType = UnsignedTypes.TryGetUnsignedEquivalent(_type, out _unsignedType);
            }
        }

        /// <summary>
        /// Applies the Java code equivalent to the expression.
        /// </summary>
        public bool Apply(ref string expr, bool isPointer)
        {
            // First, customize subexpressions
            if (CustomizeSubExpressions(ref expr))
                return true;

            // Only one prefix removal applies per call. With pass-by-reference, '&x' becomes 'x';
            // otherwise '*p' becomes 'p' and Apply returns right away.
            if (_passByReference)
            {
                if (StringExtensions.StartsWith(expr, '&'))
                {
                    expr = expr.Remove(0, 1);
                    return true;
                }
            }
            else if (StringExtensions.StartsWith(expr, '*'))
            {
                expr = expr.Remove(0, 1);
                return true;
            }

            // A literal 0 for a reference or string target becomes 'null'.
            if (_passByReference || _type == PrimitiveTypes.String)
            {
                if (expr == "0")
                {
                    expr = "null";
                    return true;
                }

                if (StringExtensions.StartsWith(expr, '('))
                {
                    // The expression is wrapped in an assignment so the cast detector can parse
                    // it, starting at the opening paren. The character at newIndex + 1 in the
                    // wrapped code is then checked for '&'.
                    string code = "x = " + expr + ";";
                    int priorSpaceCount = code.IndexOf('(');
                    int newIndex;
                    if (PerformAssignmentVisitor.IsCastExpression(ref code, priorSpaceCount, out newIndex, out _, out _))
                    {
                        // A cast followed by a single '&' loses that '&' in the original expr,
                        // e.g. '(Foo)&bar' becomes '(Foo)bar'. A '&&' at that spot is left
                        // unchanged.
                        if (newIndex + 1 < code.Length && TranslationUtility.GetChar(code, newIndex + 1) == '&')
                        {
                            int openParen = ParenUtility.GetClosingParen(expr, 0);
                            int indexOfAnd = expr.IndexOf('&', openParen + 1);
                            if (TranslationUtility.GetChar(expr, indexOfAnd + 1) != '&')
                            {
                                expr = expr.Remove(indexOfAnd, 1);
                                return true;
                            }
                        }
                    }
                }
            }

            // A character literal for a byte-sized target gets an explicit cast to the current
            // code, e.g. with current code T, 'a' becomes (T)'a'.
            if (_unsigned && StringExtensions.StartsWith(expr, '\''))
            {
                expr = "(" + _currentCode + ")" + expr;
                return true;
            }

            if (_isIntegralTypeOrPointerOrString)
            {
                // The integral helpers run first. The unsigned rewrite is skipped for pointers.
                if (CustomIntegralTypeMethodApplier.TryApply(ref expr, _currentCode, _type, isPointer))
                    return true;

                if (_hasUnsignedType && !isPointer && UnsignedTypes.TryApplyUnsigned(ref expr, _unsignedType))
                    return true;
            }
            else if (_type == PrimitiveTypes.Float)
            {
                // A valid floating literal gets Java's float suffix, e.g. 1.5 becomes 1.5F.
                if (NumericValidation.ValidateFloatingPoint(expr))
                {
                    expr = expr + "F";
                    return true;
                }

                // An expression matching the cast-to-variable pattern is read through getValue().
                // It is wrapped in parentheses first when NeedsParentheses says so, so the call
                // binds to the whole expression.
                if (CodeAnalyzer.Instance.IsCastToVariablePatternMatch(expr))
                {
                    if (ParenMath.NeedsParentheses(expr))
                    {
                        expr = "(" + expr + ").getValue()";
                    }
                    else
                    {
                        expr = expr + ".getValue()";
                    }
                    return true;
                }
            }
            else if (_isChar)
            {
                // For char arrays a string literal becomes an array, e.g. "abc" becomes
                // "abc".toCharArray().
                if (TranslationUtility.IsStringLiteral(expr))
                {
                    expr = expr + ".toCharArray()";
                    return true;
                }
            }
            else if (_type == PrimitiveTypes.Boolean)
            {
                if (CustomIntegralTypeMethodApplier.TryApplyToBool(ref expr, isPointer))
                    return true;
            }
            else if (_isSTLVectorOrSTLMap)
            {
                if (CustomSTLVectorMethodApplier.TryApply(ref expr, _convertedType, _currentCode))
                    return true;
            }

            // nullopt becomes null when nullable conversion is on and the target allows null. It
            // becomes Optional.empty() when method conversion is on. Otherwise only '::' is
            // replaced, so std::nullopt becomes std.nullopt. The bare form matches only when the
            // Optional feature is enabled.
            if (_convertToOptional)
            {
                if (expr == "std::nullopt" || OptionalSupport.IsEnabled("Optional") && expr == "nullopt")
                {
                    if (Options.Conversion.ConvertOptionalToNullable && _allowsNull)
                    {
                        expr = "null";
                    }
                    else if (Options.Conversion.ConvertOptionalToNullableMethods)
                    {
                        expr = "java.util.Optional.empty()";
                    }
                    else
                    {
                        expr = expr.Replace("::", ".");
                    }
                    return true;
                }

                if (StringExtensions.StartsWith(expr, "std::make_optional(") || OptionalSupport.IsEnabled("Optional") && StringExtensions.StartsWith(expr, "make_optional"))
                {
                    // The text between the first '(' and its matching ')' is taken out. If no
                    // closing paren is found, nothing returns here and the expression goes on to
                    // the brace step. For example, std::make_optional(x) becomes x, (x) or
                    // java.util.Optional.of(x), depending on the options.
                    int openParen = expr.IndexOf('(');
                    int closeParen = ParenUtility.GetClosingParen(expr, openParen);
                    if (closeParen > -1)
                    {
                        string inside = ParenUtility.CopyFromTo(expr, openParen, closeParen);
                        if (Options.Conversion.ConvertOptionalToNullable && _allowsNull)
                        {
                            if (ParenMath.NeedsParentheses(inside))
                            {
                                expr = "(" + inside + ")";
                            }
                            else
                            {
                                expr = inside;
                            }
                        }
                        else if (Options.Conversion.ConvertOptionalToNullableMethods)
                        {
                            expr = "java.util.Optional.of(" + inside + ")";
                        }
                        else
                        {
                            expr = expr.Replace("::", ".");
                        }
                        return true;
                    }
                }
            }

            // A brace initializer, bare or after a cast to the C++ or Java type name, is passed to
            // Dimensions as a '= ...' statement. The text after the first '=' is taken back as the
            // new expression.
            string trimmedStart = StringExtensions.TrimStart(expr);
            string javaTypeString = LanguageConversions.GetJavaTypeString(_currentCode, -1);
            if (StringExtensions.Contains(expr, '}'))
            {
                if (StringExtensions.StartsWith(expr, '{') || StringExtensions.StartsWith(trimmedStart, "(" + _currentCode + "){") || StringExtensions.StartsWith(trimmedStart, "(" + javaTypeString + "){"))
                {
                    string statement = "= " + expr;
                    // When the current code contains '.', the Java type string is used instead if
                    // the discovered types report an unsized collection for it.
                    if (_currentCode.IndexOf('.') > -1)
                    {
                        if (_discoveredTypes.HasUnsizedCollection(javaTypeString, _currentCode))
                        {
                            CustomIntegralTypeMethodApplier.Dimensions(ref statement, 0, javaTypeString, _convertedType, _arrayDimensions);
                        }
                        else
                        {
                            CustomIntegralTypeMethodApplier.Dimensions(ref statement, 0, _currentCode, _convertedType, _arrayDimensions);
                        }
                    }
                    else
                    {
                        CustomIntegralTypeMethodApplier.Dimensions(ref statement, 0, _currentCode, _convertedType, _arrayDimensions);
                    }

                    string trimmedStatement = statement.Substring(statement.IndexOf('=') + 1).TrimStart();
                    // Only a real change counts, so an initializer that Dimensions leaves as it
                    // was makes Apply return false.
                    if (trimmedStatement != expr)
                    {
                        expr = trimmedStatement;
                        return true;
                    }
                }
            }

            // No rewrite applied; expr is unchanged.
            return false;
        }

        /// <summary>
        /// Splits expr around an operator, skips numeric parts and runs Apply on the suffix, then
        /// on the prefix. Replacing the suffix first keeps the prefix index priorSpaceCount2 valid
        /// when the suffix lies after it. A true result makes Apply stop before its own rewrites.
        /// </summary>
        private bool CustomizeSubExpressions(ref string expr)
        {
            if (ParenMath.TryGetSuffixIndex(expr, out int priorSpaceCount2, out string nonOpExpr, out int suffixIndex, out string suffix))
            {
                bool changed = false;
                if (! ParenMath.IsNumeric(suffix))
                {
                    int origSuffixLength = suffix.Length;
                    if (Apply(ref suffix, false))
                    {
                        changed = true;
                        expr = TranslationUtility.Replace(expr, suffixIndex, origSuffixLength, suffix);
                    }
                }

                bool changedPrefix = false;
                if (! ParenMath.IsNumeric(nonOpExpr))
                {
                    int origPrefixLength = nonOpExpr.Length;
                    if (Apply(ref nonOpExpr, false))
                    {
                        changedPrefix = true;
                        expr = TranslationUtility.Replace(expr, priorSpaceCount2, origPrefixLength, nonOpExpr);
                    }
                }

                if (changedPrefix || changed)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns at once when the character just before priorSpaceCount is ')'. When a sizeof
        /// operand is found at position, it is rewritten in place and the indices are left as they
        /// were. Otherwise, unless position holds '.', the operand before priorSpaceCount is
        /// rewritten as a pointer. Both indices then shift by the length change: a 5-character
        /// operand rewritten to 3 characters moves each by -2.
        /// </summary>
        public void HandleExprPart2(ref string expr, ref int priorSpaceCount, ref int position)
        {
            if (priorSpaceCount > 0 && TranslationUtility.CharAt(expr, priorSpaceCount - 1) == ')')
            {
                return;
            }

            if (position < expr.Length)
            {
                string sizeofOp = ParenMath.GetPartiallyQualifiedSizeOfContents(expr, position, out bool isPointer);
                if (sizeofOp.Length > 0)
                {
                    int index = StringExtensions.IndexOf(expr, sizeofOp, position) + sizeofOp.Length;
                    string prefix = ParenMath.ProcessUntilEndingRightParen(expr, index - 1, EndingSpaces.None).Trim();
                    int prefixLength = prefix.Length;
                    // An empty operand is left alone.
                    if (prefixLength == 0)
                    {
                        return;
                    }
                    int indexPrefix = StringExtensions.IndexOf(expr, prefix, index);
                    if (Apply(ref prefix, isPointer))
                    {
                        expr = TranslationUtility.Replace(expr, indexPrefix, prefixLength, prefix);
                    }
                    return;
                }
            }

            if (priorSpaceCount > 0)
            {
                if (position < expr.Length && TranslationUtility.GetChar(expr, position) == '.')
                {
                    return;
                }

                string nonOpPart = ParenMath.GetNonOpExpr2(expr, priorSpaceCount);
                if (nonOpPart.Length > 0)
                {
                    // The search runs backwards from priorSpaceCount - 1, so the match nearest the
                    // position is found.
                    int nonOpPartIndex = StringExtensions.LastIndexOf(expr, nonOpPart, priorSpaceCount - 1);
                    string nonOpPartExpr = ParenMath.ProcessExpressionUntilEndingRightParen(expr, nonOpPartIndex, EndingSpaces.None).Trim();
                    int nonOpPartLength = nonOpPartExpr.Length;
                    if (nonOpPartLength == 0)
                    {
                        return;
                    }
                    int indexNonOpPartExpr = StringExtensions.LastIndexOf(expr, nonOpPartExpr, nonOpPartIndex);
                    if (Apply(ref nonOpPartExpr, true))
                    {
                        expr = TranslationUtility.Replace(expr, indexNonOpPartExpr, nonOpPartLength, nonOpPartExpr);
                        priorSpaceCount = priorSpaceCount + (nonOpPartExpr.Length - nonOpPartLength);
                        position = position + (nonOpPartExpr.Length - nonOpPartLength);
                    }
                }
            }
        }
    }
}
