/*
 * Turns C# operator overloads into ordinary methods, by rewriting declaration lines and by
 * rewriting each place an operator is used. GetOperatorType reads the operator kind from a
 * declaration. GetOperatorSymbol, GetMethodName and GetConversionMethodName map that kind to the
 * symbol to search for and the method name to write, with names following App.UseCamelCase.
 * ConvertOperatorUsages is the entry point for usages, and OperatorOverload.ConvertUsage calls it
 * again with each replacement it builds, so nested operators are converted recursively.
 */
using System;
using System.Collections.Generic;


    internal static class OperatorOverloads
    {

        /// <summary>
        /// Rewrites a declaration line in place; a line with no recognised operator is left
        /// unchanged. Example: "public static Vec operator +(Vec a, Vec b)" becomes "public static
        /// Vec op_add(Vec a, Vec b)" when camel case is off.
        /// </summary>
        public static void ConvertOperatorDeclaration(ref string line)
        {
            OperatorType operatorType = GetOperatorType(line);

            if (operatorType == OperatorType.OpNotConverted)
                return;

            if (operatorType == OperatorType.OpExplicitCast)
            {
                // For an explicit conversion the keyword is removed and "operator T" becomes "T
                // to_T". E.g. "public static explicit operator int(Vec v)" ends as "public static
                // int to_int(Vec v)".
                const string explicitKeyword = "explicit";
                if (CodeText.IndexOfCode(line, "operator ") < 0)
                    return;
                line = StringHelper.ReplaceWord(line, explicitKeyword + " ", "", false, true);

                int operatorIndex = CodeText.IndexOfCode(line, "operator ");

                int typeStart = operatorIndex + "operator".Length + 1;
                int parenIndex = line.IndexOf('(', typeStart);

                string parameters = Brackets.GetParameterText(line, parenIndex);
                // Only conversions with exactly one parameter are renamed; the explicit keyword
                // has already been removed either way.
                if (parameters.Length > 0 && StringHelper.SplitTopLevel(parameters, ',').Length == 1)
                {
                    // The target type is the text between "operator " and the opening parenthesis.
                    string targetType = line.Substring(typeStart, parenIndex - typeStart);
                    string conversionName = GetConversionMethodName(targetType);

                    line = CodeText.ReplaceAt(line, operatorIndex, parenIndex - operatorIndex, targetType + " " + conversionName);
                }

                return;
            }

            string methodName = GetMethodName(operatorType);

            // Every occurrence of "operator " plus the symbol in the line is replaced with the
            // method name.
            line = line.Replace("operator " + GetOperatorSymbol(operatorType), methodName);
        }

        /// <summary>
        /// The checks are ordered so longer symbols win. == and != come before !, &lt;&lt; and
        /// &lt;= before &lt;, and &gt;&gt; and &gt;= before &gt;. ++ and -- come before the + and -
        /// checks, which a plain substring search would also match. Returns OpNotConverted when
        /// nothing matches.
        /// </summary>
        public static OperatorType GetOperatorType(string line)
        {
            if (line.Contains("operator =="))
                return OperatorType.OpEquality;

            if (line.Contains("operator !="))
                return OperatorType.OpInequality;

            if (line.Contains("operator !"))
                return OperatorType.OpLogicalNot;

            if (line.Contains("operator ~"))
                return OperatorType.OpOnesComplement;

            if (line.Contains("operator ++"))
                return OperatorType.OpIncrement;

            if (line.Contains("operator --"))
                return OperatorType.OpDecrement;

            if (line.Contains("operator %"))
                return OperatorType.OpModulus;

            if (line.Contains("operator &"))
                return OperatorType.OpBitwiseAnd;

            if (line.Contains("operator |"))
                return OperatorType.OpBitwiseOr;

            if (line.Contains("operator ^"))
                return OperatorType.OpExclusiveOr;

            if (line.Contains("operator *"))
                return OperatorType.OpMultiply;

            if (line.Contains("operator /"))
                return OperatorType.OpDivision;

            if (line.Contains("operator <<"))
                return OperatorType.OpLeftShift;

            if (line.Contains("operator <="))
                return OperatorType.OpLessThanOrEqual;

            if (line.Contains("operator <"))
                return OperatorType.OpLessThan;

            if (line.Contains("operator >>"))
                return OperatorType.OpRightShift;

            if (line.Contains("operator >="))
                return OperatorType.OpGreaterThanOrEqual;

            if (line.Contains("operator >"))
                return OperatorType.OpGreaterThan;

            {
                // A + or - declaration is unary with one parameter and binary with two. Any other
                // count falls through to the later checks, ending in OpExplicitCast or
                // OpNotConverted.
                int plusIndex = CodeText.IndexOfCode(line, "operator +");
                if (plusIndex > -1)
                {
                    int plusParenIndex = line.IndexOf('(', plusIndex);

                    string plusParameters = Brackets.GetInnerText(line, plusParenIndex);
                    if (plusParameters.Length > 0)
                    {
                        string[] plusParameterList = StringHelper.SplitTopLevel(plusParameters, ',');

                        if (plusParameterList.Length == 1)
                            return OperatorType.OpUnaryPlus;

                        if (plusParameterList.Length == 2)
                            return OperatorType.OpAddition;
                    }
                }
            }

            {
                int minusIndex = CodeText.IndexOfCode(line, "operator -");
                if (minusIndex > -1)
                {
                    int minusParenIndex = line.IndexOf('(', minusIndex);

                    string minusParameters = Brackets.GetInnerText(line, minusParenIndex);
                    if (minusParameters.Length > 0)
                    {
                        string[] minusParameterList = StringHelper.SplitTopLevel(minusParameters, ',');

                        if (minusParameterList.Length == 1)
                            return OperatorType.OpUnaryNegation;

                        if (minusParameterList.Length == 2)
                            return OperatorType.OpSubtraction;
                    }
                }
            }

            // Conversion declarations are detected by the word explicit, and only after all symbol
            // checks have failed.
            if (StringHelper.IndexOfWord(line, "explicit") > -1)
                return OperatorType.OpExplicitCast;

            return OperatorType.OpNotConverted;
        }
        /// <summary>
        /// Maps an operator kind to the symbol searched for in code. + and - serve both the binary
        /// and unary kinds, and kinds without a symbol, such as casts, return an empty string.
        /// </summary>
        public static string GetOperatorSymbol(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.OpAddition:
                    return "+";

                case OperatorType.OpBitwiseAnd:
                    return "&";

                case OperatorType.OpBitwiseOr:
                    return "|";

                case OperatorType.OpDecrement:
                    return "--";

                case OperatorType.OpDivision:
                    return "/";

                case OperatorType.OpEquality:
                    return "==";

                case OperatorType.OpExclusiveOr:
                    return "^";

                case OperatorType.OpGreaterThan:
                    return ">";

                case OperatorType.OpGreaterThanOrEqual:
                    return ">=";

                case OperatorType.OpIncrement:
                    return "++";

                case OperatorType.OpInequality:
                    return "!=";

                case OperatorType.OpLeftShift:
                    return "<<";

                case OperatorType.OpLessThan:
                    return "<";

                case OperatorType.OpLessThanOrEqual:
                    return "<=";

                case OperatorType.OpLogicalNot:
                    return "!";

                case OperatorType.OpModulus:
                    return "%";

                case OperatorType.OpMultiply:
                    return "*";

                case OperatorType.OpOnesComplement:
                    return "~";

                case OperatorType.OpRightShift:
                    return ">>";

                case OperatorType.OpSubtraction:
                    return "-";

                case OperatorType.OpUnaryNegation:
                    return "-";

                case OperatorType.OpUnaryPlus:
                    return "+";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds a conversion method name from a type name, e.g. toInt with camel case or to_int
        /// without, when ToValidIdentifier leaves the type text as is.
        /// </summary>
        public static string GetConversionMethodName(string typeName)
        {
            return App.UseCamelCase ? "to" + Identifiers.ToValidIdentifier(StringHelper.CapitalizeFirst(typeName)) : "to_" + Identifiers.ToValidIdentifier(typeName);
        }
        /// <summary>
        /// Returns the method name an operator kind is renamed to, in camel case or snake case per
        /// App.UseCamelCase. Casts return an empty string because their names depend on the target
        /// type and come from GetConversionMethodName.
        /// </summary>
        public static string GetMethodName(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.OpAddition:
                    return App.UseCamelCase ? "opAdd" : "op_add";

                case OperatorType.OpBitwiseAnd:
                    return App.UseCamelCase ? "opBitwiseAnd" : "op_bitwise_and";

                case OperatorType.OpBitwiseOr:
                    return App.UseCamelCase ? "opBitwiseOr" : "op_bitwise_or";

                case OperatorType.OpDecrement:
                    return App.UseCamelCase ? "opDecrement" : "op_decrement";

                case OperatorType.OpDivision:
                    return App.UseCamelCase ? "opDivide" : "op_divide";

                case OperatorType.OpEquality:
                    return App.UseCamelCase ? "opEquals" : "op_equals";

                case OperatorType.OpExclusiveOr:
                    return App.UseCamelCase ? "opXOr" : "op_xor";

                case OperatorType.OpExplicitCast:
                    return "";

                case OperatorType.OpGreaterThan:
                    return App.UseCamelCase ? "opGreaterThan" : "op_greater_than";

                case OperatorType.OpGreaterThanOrEqual:
                    return App.UseCamelCase ? "opGreaterThanOrEquals" : "op_greater_than_or_equals";

                case OperatorType.OpIncrement:
                    return App.UseCamelCase ? "opIncrement" : "op_increment";

                case OperatorType.OpInequality:
                    return App.UseCamelCase ? "opNotEquals" : "op_not_equals";

                case OperatorType.OpLeftShift:
                    return App.UseCamelCase ? "opLeftShift" : "op_left_shift";

                case OperatorType.OpLessThan:
                    return App.UseCamelCase ? "opLessThan" : "op_less_than";

                case OperatorType.OpLessThanOrEqual:
                    return App.UseCamelCase ? "opLessThanOrEquals" : "op_less_than_or_equals";

                case OperatorType.OpLogicalNot:
                    return App.UseCamelCase ? "opLogicalNot" : "op_logical_not";

                case OperatorType.OpModulus:
                    return App.UseCamelCase ? "opMod" : "op_mod";

                case OperatorType.OpMultiply:
                    return App.UseCamelCase ? "opMultiply" : "op_multiply";

                case OperatorType.OpOnesComplement:
                    return App.UseCamelCase ? "opOnesComplement" : "op_ones_complement";

                case OperatorType.OpRightShift:
                    return App.UseCamelCase ? "opRightShift" : "op_right_shift";

                case OperatorType.OpSubtraction:
                    return App.UseCamelCase ? "opSubtract" : "op_subtract";

                case OperatorType.OpUnaryNegation:
                    return App.UseCamelCase ? "opUnaryNegation" : "op_unary_negation";

                case OperatorType.OpUnaryPlus:
                    return App.UseCamelCase ? "opUnaryPlus" : "op_unary_plus";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Runs each overload in list order over the expression that spans start to end in line.
        /// start, end and lineIndex are passed by ref, so each overload works on the positions the
        /// previous one left. It is also called again for each replacement, so operators nested
        /// inside it get converted.
        /// </summary>
        public static void ConvertOperatorUsages(ref string line, string expression, string className, List<OperatorOverload> overloads, List<string> lines, ref int lineIndex, ref int start, ref int end)
        {
            // Parentheses that wrap exactly the expression are removed first if they only group
            // it, e.g. "y = (x);" becomes "y = x;". If the opening parenthesis follows an
            // identifier letter, digit, underscore, '>', ')' or ']', it belongs to a call or cast
            // and is kept.
            if (StringHelper.PreviousNonSpaceChar(line, start - 1) == '(' && StringHelper.NextNonSpaceChar(line, end) == ')')
            {
                int openIndex = line.LastIndexOf('(', start - 1);
                bool isCallOrCast = false;

                if (openIndex - 1 > -1)
                {
                    char before = StringHelper.PreviousNonSpaceChar(line, openIndex - 1);
                    if (Identifiers.IsIdentifierLetter(before) || before == '_' || char.IsDigit(before) || before == '>' || before == ')' || before == ']')
                        isCallOrCast = true;
                }

                if (!isCallOrCast)
                {
                    int closeIndex = line.IndexOf(')', end);

                    // They are removed only if the first ')' after end matches the opening one, so
                    // text like "(x) + (y)" keeps its parentheses.
                    if (closeIndex == Brackets.FindClosing(line, openIndex))
                    {
                        // The closing parenthesis goes first so openIndex stays valid. Removing
                        // the opening one shifts the expression left by one, which is why start
                        // and end each drop by one.
                        line = line.Remove(closeIndex, 1);

                        line = line.Remove(openIndex, 1);

                        start -= 1;
                        end -= 1;
                    }
                }
            }

            foreach (OperatorOverload overload in overloads)
                overload.ConvertUsage(ref line, className, expression, overloads, lines, ref lineIndex, ref start, ref end);
        }
    }
