/*
 * Helpers on the partial TypeUtility class that classify type names and expressions held as plain
 * text, branching on the global App flags for source and target language. The namespace matchers
 * decide whether a qualified name is reachable through a list of imported namespaces. The nullable
 * helpers split generic type text with TryParseGenericType and recognise the nullable wrapper
 * names. CheckNullableComparison reports comparisons that involve a nullable name.
 * IsValueExpression runs an ordered chain of text heuristics. Besides the App flags, the only
 * shared state read is from the TypeRegistry, WideCharAliases and alias-resolution singletons.
 */
using System.Collections.Generic;

internal static partial class TypeUtility
{
    /// <summary>
    /// Returns true when qualifiedName is covered by an import. With an empty name, qualifiedName
    /// is treated as a namespace: it matches an equal import, or a dotted import that starts with
    /// qualifiedName plus a dot. With a non-empty name, qualifiedName must contain a dot and end
    /// with "." + name, and is then compared raw or alias-resolved. Visual Basic targets compare
    /// through TextFunctions; other targets use == and StringFunctions.
    /// </summary>
    private static bool MatchesImportedNamespace(string name, string qualifiedName, IReadOnlyList<string> namespaces)
{
    // A qualified name shorter than the bare name cannot end with it. A null import list means
    // nothing matches.
    if (qualifiedName.Length < name.Length)
        return false;

    if (namespaces == null)
        return false;

    foreach (string importedNamespace in namespaces)
    {
        // Empty import entries are skipped and never match.
        if (importedNamespace.Length != 0)
        {
            if (name.Length == 0)
            {
    if (App.IsVisualBasicTarget)
                {
                    if (TextFunctions.NamesEqual(importedNamespace, qualifiedName))
                        return true;
                }
                else
                {
                    if (importedNamespace == qualifiedName)
                        return true;
                }

                // When qualifiedName resolves as an alias, the prefix test below is skipped for
                // this import, so only the exact match above can succeed.
                if (ExpressionFunctions.ResolveAlias(qualifiedName).Length != 0)
                    continue;

                if (App.IsVisualBasicTarget)
                {
                    // Only imports that contain a dot get the prefix test. For example, import
                    // "System.IO" with qualifiedName "System" matches because the import starts
                    // with "System.".
                    if (importedNamespace.IndexOf('.') > -1 && TextFunctions.MatchesAt(importedNamespace, 0, qualifiedName + ".", false, false, false))
                        return true;
                }
                else
                {
                    if (importedNamespace.IndexOf('.') > -1 && StringFunctions.StartsWithText(importedNamespace, qualifiedName + "."))
                        return true;
                }
            }
            else
            {
                if (App.IsVisualBasicTarget)
                {
                    // The name must be the last segment of a dotted qualifiedName. For example,
                    // "Collections.List" qualifies for name "List", but "List" alone does not.
                    if (qualifiedName.IndexOf('.') > -1 && TextFunctions.MatchesEndingAt(qualifiedName, -1, "." + name, false, false, false))
                    {
                        // An alias resolution, when one exists, replaces the raw qualified name in
                        // the comparison against the import.
                        string resolvedName = ExpressionFunctions.ResolveAlias(qualifiedName);
                        if (resolvedName.Length == 0)
                        {
                            if (TextFunctions.NamesEqual(importedNamespace, qualifiedName) || (importedNamespace.IndexOf('.') > -1 && TextFunctions.MatchesAt(importedNamespace, 0, qualifiedName + ".", false, false, false)))
                                return true;
                        }
                        else
                        {
                            if (TextFunctions.NamesEqual(importedNamespace, resolvedName) || (importedNamespace.IndexOf('.') > -1 && TextFunctions.MatchesAt(importedNamespace, 0, resolvedName + ".", false, false, false)))
                                return true;
                        }

                        // Accepts qualifiedName that is exactly import + "." + name; the length
                        // bound rejects deeper nesting. Example: import "System.Collections" (18
                        // chars) with name "List" gives 18+4+1=23, which is >=
                        // "System.Collections.List" (23), so it is true.
                        // "System.Collections.Generic.List" (31) fails.
                        if (TextFunctions.MatchesAt(qualifiedName, 0, importedNamespace + ".", false, false, false) && importedNamespace.Length + name.Length + 1 >= qualifiedName.Length)
                            return true;
                    }
                }
                else
                {
                    if (qualifiedName.IndexOf('.') > -1 && StringFunctions.EndsWithText(qualifiedName, "." + name))
                    {
                        string resolvedName = ExpressionFunctions.ResolveAlias(qualifiedName);
                        if (resolvedName.Length == 0)
                        {
                            if (importedNamespace == qualifiedName || StringFunctions.StartsWithText(importedNamespace, qualifiedName + "."))
                                return true;
                        }
                        else
                        {
                            if (importedNamespace == resolvedName || StringFunctions.StartsWithText(importedNamespace, resolvedName + "."))
                                return true;
                        }

                        if (StringFunctions.StartsWithText(qualifiedName, importedNamespace + ".") && importedNamespace.Length + name.Length + 1 >= qualifiedName.Length)
                            return true;
                    }
                }
            }
        }
    }

    return false;
}
    /// <summary>
    /// Stricter than MatchesImportedNamespace: it uses no alias resolution and does not skip empty
    /// entries, and qualifiedName must contain a dot. With an empty name, qualifiedName must begin
    /// with some namespace plus a dot. Otherwise it must equal namespace + "." + name exactly; an
    /// empty namespace entry compares against "." + name.
    /// </summary>
    private static bool IsQualifiedByNamespace(string name, string qualifiedName, List<string> namespaces)
{
    if (qualifiedName.Length < name.Length)
        return false;

    if (namespaces == null)
        return false;

    if (qualifiedName.IndexOf('.') > -1)
    {
        foreach (string importedNamespace in namespaces)
        {
            if (name.Length == 0)
            {
                if (App.IsVisualBasicTarget)
                {
                    if (TextFunctions.MatchesAt(qualifiedName, 0, importedNamespace + ".", false, false, false))
                        return true;
                }
                else
                {
                    if (StringFunctions.StartsWithText(qualifiedName, importedNamespace + "."))
                        return true;
                }
            }
            else
            {
                if (App.IsVisualBasicTarget)
                {
                    if (TextFunctions.NamesEqual(importedNamespace + "." + name, qualifiedName))
                        return true;
                }
                else
                {
                    if (importedNamespace + "." + name == qualifiedName)
                        return true;
                }
            }
        }
    }

    return false;
}

    /// <summary>
    /// Adds the ComparisonInvolvingNullableTypeInstances error when the name spanning
    /// nameStart..nameEnd in line appears to be compared with &lt;, &lt;=, &gt; or &gt;=. The text
    /// before the name is checked first. The text after is checked only if the prefix settled
    /// nothing. Bitwise (&amp;, |, ^) or arithmetic operators set flags that block the error.
    /// Example: "if (x &gt; 5)" with name x reaches the suffix branch, finds "&gt;" with operand
    /// "5", and reports. "if (x == null)" reports nothing.
    /// </summary>
    public static void CheckNullableComparison(string line, int nameStart, int nameEnd)
{
    char currentChar;
    // '\0' stands for no character after the name.
    if (nameEnd == line.Length)
        currentChar = '\0';
    else
        currentChar = TextFunctions.CharAtOrAfter(line, nameEnd);
    // A name followed by '.', '[' or '(' is a member access, index or call, not the compared
    // value, so nothing is checked.
    switch (currentChar)
    {
        case '.':
        case '[':
        case '(':
            break;
        default:
            string prefix = line.Substring(0, nameStart).TrimEnd();
            bool hasRelationalOperator = false;
            bool hasArithmeticOperator = false;
            bool compareToConstantValue = false;

            // "&&" and "||" are excluded so logical operators are not counted as bitwise ones.
            // Later, "<<" is excluded so a shift is not taken as a comparison.
            if (StringFunctions.EndsWithChar(prefix, '&') && !StringFunctions.EndsWithText(prefix, "&&"))
            {
                hasRelationalOperator = true;
            }
            else if (StringFunctions.EndsWithChar(prefix, '|') && !StringFunctions.EndsWithText(prefix, "||"))
            {
                hasRelationalOperator = true;
            }
            else if (StringFunctions.EndsWithChar(prefix, '^'))
            {
                hasRelationalOperator = true;
            }
            else if (StringFunctions.EndsWithChar(prefix, '+') || StringFunctions.EndsWithChar(prefix, '-') || StringFunctions.EndsWithChar(prefix, '/') || StringFunctions.EndsWithChar(prefix, '*'))
            {
                hasArithmeticOperator = true;
            }
            else if (StringFunctions.EndsWithText(prefix, ">=") || StringFunctions.EndsWithText(prefix, "<=") || (StringFunctions.EndsWithChar(prefix, '<') && !StringFunctions.EndsWithText(prefix, "<<")))
            {
                compareToConstantValue = true;
            }
            else if (StringFunctions.EndsWithChar(prefix, '>'))
            {
                // A trailing '>' may close a generic argument list rather than compare. The
                // matching '<' is found, and when the text before it ends in Nullable or optional
                // the '>' is treated as part of a type. If no opening angle is found, the '>'
                // counts as a comparison.
                int gtLocation = StringFunctions.LastIndexOfText(line, ">", nameStart);
                int openAngleLocation = ParseFunctions.FindOpeningAngle(line, gtLocation);

                bool skip = false;
                if (openAngleLocation > -1)
                {
                    string prefixOfOpenAngle = line.Substring(0, openAngleLocation).TrimEnd();
                    if (StringFunctions.EndsWithText(prefixOfOpenAngle, "Nullable") || StringFunctions.EndsWithText(prefixOfOpenAngle, "optional"))
                    {
                        skip = true;
                    }
                }

                if (!skip)
                {
                    compareToConstantValue = true;
                }

            }

            // The suffix is examined only when the prefix gave no operator and text follows the
            // name.
            if (nameEnd < line.Length && !hasRelationalOperator && !compareToConstantValue && !hasArithmeticOperator)
            {
    char charActuallyBeforeName;
                if (nameStart == 0)
                    charActuallyBeforeName = '\0';
                else
                    charActuallyBeforeName = TextFunctions.CharAtOrBefore(line, nameStart - 1);
                // A name right after '.', ']' or ')' is a member of a longer expression, so its
                // suffix is not examined.
                switch (charActuallyBeforeName)
                {
                    case '.':
                    case ']':
                    case ')':
                        break;
                    default:
                        string suffix = line.Substring(nameEnd).TrimStart();
                        if (StringFunctions.StartsWithChar(suffix, '&') && !StringFunctions.StartsWithText(suffix, "&&"))
                        {
                            hasRelationalOperator = true;
                        }
                        else if (StringFunctions.StartsWithChar(suffix, '|') && !StringFunctions.StartsWithText(suffix, "||"))
                        {
                            hasRelationalOperator = true;
                        }
                        else if (StringFunctions.StartsWithChar(suffix, '^'))
                        {
                            hasRelationalOperator = true;
                        }
                        else if (StringFunctions.StartsWithChar(suffix, '+') || StringFunctions.StartsWithChar(suffix, '-') || StringFunctions.StartsWithChar(suffix, '/') || StringFunctions.StartsWithChar(suffix, '*'))
                        {
                            hasArithmeticOperator = true;
                        }
                        else
                        {
    // Longer operators are tested first so ">=" is not read as ">". "<<" is again excluded as a
    // shift.
    string operator_Renamed;
                            if (StringFunctions.StartsWithText(suffix, ">="))
                                operator_Renamed = ">=";
                            else if (StringFunctions.StartsWithChar(suffix, '>'))
                                operator_Renamed = ">";
                            else if (StringFunctions.StartsWithText(suffix, "<="))
                                operator_Renamed = "<=";
                            else if (StringFunctions.StartsWithChar(suffix, '<') && !StringFunctions.StartsWithText(suffix, "<<"))
                                operator_Renamed = "<";
                            else
                                operator_Renamed = "";

                            if (operator_Renamed.Length > 0)
                            {
                                // GetOperandAfter is given the index of the operator's last
                                // character. For example, ">=" found at index 10 passes 11. A
                                // comparison against an empty operand or the null keyword does not
                                // trigger the error.
                                int operatorLocation = StringFunctions.IndexOfText(line, operator_Renamed, nameEnd);
                                string operand = ExpressionFunctions.GetOperandAfter(line, operatorLocation + operator_Renamed.Length - 1, OperandOptions.None).Trim();
                                if (operand.Length > 0 && operand != Keywords.NullKeyword)
                                    compareToConstantValue = true;
                            }
                        }
                        break;
                }
            }

            if (compareToConstantValue)
                ConversionErrors.AddError(ErrorMessages.ComparisonInvolvingNullableTypeInstances);
            break;
    }
}

    /// <summary>
    /// For C++ sources, "::" is rewritten to "." so "std::optional" compares as "std.optional".
    /// That name counts only when App.OptionalIsNullable is set. An empty name is false.
    /// </summary>
    public static bool IsNullableTypeName(string typeName)
{
    if (typeName.Length > 0)
    {
        if (App.IsCppSource)
            typeName = typeName.Replace("::", ".");

        if (typeName == "Nullable" || typeName == "System.Nullable")
            return true;
        else if (App.OptionalIsNullable && typeName == "std.optional")
            return true;
    }
    return false;
}

    /// <summary>
    /// True when typeName parses as a generic type whose base name is a nullable wrapper according
    /// to IsNullableTypeName. Type arguments are not examined.
    /// </summary>
    public static bool IsNullableType(string typeName)
{
    {
    string memberType, typeArgs, suffix;
    if (TryParseGenericType(typeName, out memberType, out typeArgs, out suffix, false, false) && IsNullableTypeName(memberType))
        return true;
    }

    return false;
}
    /// <summary>
    /// Like the single-argument overload, but it also requires non-empty type arguments and returns
    /// the first one as underlyingType.
    /// </summary>
    public static bool IsNullableType(string typeName, out string underlyingType)
{
    // Cleared first so underlyingType is empty on every false return.
    underlyingType = "";
    {
    string memberType, typeArgs, suffix;
    if (TryParseGenericType(typeName, out memberType, out typeArgs, out suffix, false, false) && IsNullableTypeName(memberType) && typeArgs.Length > 0)
    {
        underlyingType = TypeArguments.GetArgument(typeArgs, 0);
        return true;
    }
    }

    return false;
}

    /// <summary>
    /// True for any parsed generic whose base name is not a nullable wrapper. Text that does not
    /// parse as generic is false.
    /// </summary>
    public static bool IsNonNullableGenericType(string typeName)
{
    {
    string memberType, typeArgs, suffix;
    return TryParseGenericType(typeName, out memberType, out typeArgs, out suffix, false, false) && !IsNullableTypeName(memberType);
    }
}

    /// <summary>
    /// A nullable wrapper whose first type argument passes IsValueTypeName.
    /// </summary>
    public static bool IsNullableValueType(string typeName)
{
    {
    string memberType, typeArgs, suffix;
    return TryParseGenericType(typeName, out memberType, out typeArgs, out suffix, false, false) && IsNullableTypeName(memberType) && IsValueTypeName(TypeArguments.GetArgument(typeArgs, 0));
    }
}

    /// <summary>
    /// Same test as the single-string overload, for callers that already hold the base name and the
    /// argument text separately.
    /// </summary>
    public static bool IsNullableValueType(string genericType, string typeArguments)
{
    return IsNullableTypeName(genericType) && IsValueTypeName(TypeArguments.GetArgument(typeArguments, 0));
}

    /// <summary>
    /// Splits typeName and defers to IsNativeUnderlyingType; text that does not parse as generic is
    /// false.
    /// </summary>
    public static bool HasNativeUnderlyingType(string typeName)
{
    {
    string memberType, typeArgs, suffix;
    return TryParseGenericType(typeName, out memberType, out typeArgs, out suffix, false, false) && IsNativeUnderlyingType(memberType, typeArgs);
    }
}

    public static bool IsNativeUnderlyingType(string genericType, string typeArguments)
{
    NativeType optionalType;
    return IsNativeUnderlyingType(genericType, typeArguments, out optionalType);
}
    /// <summary>
    /// With type arguments, only nullable wrappers are unwrapped to their first argument; any other
    /// generic is rejected with NativeType.None. Without arguments, genericType itself is looked
    /// up. The result and nativeType come from TryGetNativeType.
    /// </summary>
    public static bool IsNativeUnderlyingType(string genericType, string typeArguments, out NativeType nativeType)
{
    string underlyingType;
    if (typeArguments.Length > 0)
    {
        if (IsNullableTypeName(genericType))
            underlyingType = TypeArguments.GetArgument(typeArguments, 0);
        else
        {
            nativeType = NativeType.None;
            return false;
        }
    }
    else
        underlyingType = genericType;

    return TryGetNativeType(underlyingType, out nativeType);
}
    /// <summary>
    /// Uses the same unwrapping rules as IsNativeUnderlyingType, then checks for NativeType.Boolean
    /// through GetNativeType.
    /// </summary>
    public static bool IsBooleanUnderlyingType(string genericType, string typeArguments)
{
    string underlyingType;
    if (typeArguments.Length > 0)
    {
        if (IsNullableTypeName(genericType))
            underlyingType = TypeArguments.GetArgument(typeArguments, 0);
        else
            return false;
    }
    else
        underlyingType = genericType;

    return GetNativeType(underlyingType) == NativeType.Boolean;
}
    /// <summary>
    /// Uses the same unwrapping rules, checking for NativeType.Char.
    /// </summary>
    public static bool IsCharUnderlyingType(string genericType, string typeArguments)
{
    string underlyingType;
    if (typeArguments.Length > 0)
    {
        if (IsNullableTypeName(genericType))
            underlyingType = TypeArguments.GetArgument(typeArguments, 0);
        else
            return false;
    }
    else
        underlyingType = genericType;

    return GetNativeType(underlyingType) == NativeType.Char;
}

    /// <summary>
    /// Decides whether expression, found at expressionStart in line, is used as a value (true)
    /// rather than as a type or declaration name (false). The checks run in a fixed order and the
    /// first decisive rule returns, so reordering them changes results. The order is: preceding
    /// keywords, the character after, member access on a native type, struct or enum lookups, the
    /// character before, and finally the word before.
    /// </summary>
    public static bool IsValueExpression(string line, int expressionStart, string expression, bool option = false)
{
    int expressionEnd = expressionStart + expression.Length;
    string prefix;
    if (expressionStart > 0)
        prefix = line.Substring(0, expressionStart);
    else
        prefix = "";
    // Text following "new " names the type being constructed, so it is not a value.
    if (expressionStart > 0 && TextFunctions.MatchesEndingAt(prefix, -1, Keywords.NewKeyword + " ", false, false, true))
        return false;

    if (App.HandlesWideCharAlias)
    {
        // When the prefix is blank and the expression equals the wide-char alias, it is not a
        // value. When no alias exists, an expression followed by "::" is a qualifier and not a
        // value.
        string wideAlias = WideCharAliases.Instance.GetAlias();
        if (prefix.Trim().Length == 0)
        {
            if (wideAlias == expression)
                return false;
        }
        else if (wideAlias.Length == 0)
        {
            if (TextFunctions.MatchesAt(line, expressionEnd, "::", false, true, true))
                return false;
        }
    }

    if (expressionStart > 0)
    {
        if (App.IsCSharpSource)
        {
            if (TextFunctions.MatchesEndingAt(line, expressionStart - 1, "as", true, false, true))
                return false;
            if (TextFunctions.MatchesEndingAt(line, expressionStart - 1, "is", true, false, true))
                return false;

            // After "+=" or "-=", the expression is a value unless it is followed by '.'. In that
            // case the later rules decide.
            if (TextFunctions.MatchesEndingAt(line, expressionStart - 1, "+=", true, false, true) || TextFunctions.MatchesEndingAt(line, expressionStart - 1, "-=", true, false, true))
            {
                if (expressionEnd >= line.Length || line[expressionEnd] != '.')
                    return true;
            }
        }
        if (App.IsJavaSource && TextFunctions.MatchesEndingAt(line, expressionStart - 1, "instanceof", true, false, true))
            return false;
    }

    // Stays '\0' when the expression ends the line, which the later '.' test relies on.
    char charAfterExpression = '\0';
    if (expressionEnd < line.Length)
    {
        charAfterExpression = TextFunctions.CharAtOrAfter(line, expressionEnd);
        // An operator after the expression marks it as an operand. "||" and "&&" are excluded. In
        // C++, '*' and '&' may be pointer or reference declarators, so they are not decisive
        // there.
        if (charAfterExpression == '-')
            return true;
        else if (charAfterExpression == '+' || charAfterExpression == '/' || charAfterExpression == '|' && !TextFunctions.MatchesAt(line, expressionEnd, "||", true, true, true))
        {
            return true;
        }
        else if (charAfterExpression == '*' || charAfterExpression == '&' && !TextFunctions.MatchesAt(line, expressionEnd, "&&", true, true, true))
        {
            if (!App.IsCppSource)
                return true;
        }
        else if (charAfterExpression == ',')
        {
            // Outside angle brackets, a comma-separated item is a value unless the line matches a
            // language-specific exception. These are Java count-of lines that also use length, C#
            // lines with ':' that also use length or size, and Visual Basic Inherits or Implements
            // lists. Inside angle brackets the comma settles nothing.
            if (!ParseFunctions.IsWithinBrackets(line, expressionStart, GrammarSymbols.Angle))
            {
                if (App.IsJavaSource && TextFunctions.IndexOfWord(line, MemberNames.CountOfMethod, 0, true) > -1)
                {
                    if (TextFunctions.IndexOfWord(line, MemberNames.LengthProperty, 0, true) > -1 || TextFunctions.IndexOfWord(line, MemberNames.LengthFunction, 0, true) > -1)
                        return false;
                }

                if (App.IsCSharpSource && line.IndexOf(':') > -1)
                {
                    if (TextFunctions.IndexOfWord(line, MemberNames.LengthProperty, 0, true) > -1 || TextFunctions.IndexOfWord(line, MemberNames.SizeMethod, 0, true) > -1 || TextFunctions.IndexOfWord(line, MemberNames.LengthFunction, 0, true) > -1)
                        return false;
                }

                if (App.IsVisualBasicSource)
                {
                    if (TextFunctions.IndexOfWord(line, "Inherits", 0, true) > -1 || TextFunctions.IndexOfWord(line, "Implements", 0, true) > -1)
                        return false;
                }

                return true;
            }
        }
        else if (charAfterExpression == ')')
        {
            // A cast type is not a value. closingLoc is the first ')' after the expression, and
            // the expression is also rejected when that parenthesis belongs to sizeof, typeof or
            // the length-of function.
            if (CastFunctions.IsCastType(line, expression, expressionStart))
                return false;

            int closingLoc = line.IndexOf(')', expressionEnd);
            int parenStart = ParseFunctions.FindOpeningParen(line, closingLoc);
            if (parenStart > 0)
            {
                if (App.IsCppSource || App.IsCSharpSource)
                {
                    if (TextFunctions.MatchesEndingAt(line, parenStart - 1, "sizeof", true, false, true))
                        return false;
                }
                if (App.IsCSharpSource)
                {
                    if (TextFunctions.MatchesEndingAt(line, parenStart - 1, "typeof", true, false, true))
                        return false;

                    if (TextFunctions.MatchesEndingAt(line, parenStart - 1, MemberNames.LengthOfFunction, true, false, true))
                        return false;

                    // The C# count-of form is rejected only when the expression is the entire
                    // parenthesised argument.
                    if (ParseFunctions.GetTextBetween(line, parenStart, closingLoc).Trim() == expression)
                    {
                        if (TextFunctions.MatchesEndingAt(line, parenStart - 1, MemberNames.CountOfFunction, true, false, true))
                            return false;
                    }
                }
            }

            return true;
        }
        else if (charAfterExpression == '(')
        {
            // In C++, "T(" may be a constructor-style declaration. It counts as a call only when
            // not after '=' and not after return or throw; in those positions it falls through to
            // later rules. Text inside "std::function<" is a type. Other sources always treat it
            // as a call.
            if (App.IsCppSource)
            {
                if (StringFunctions.EndsWithText(prefix, "std::function<"))
                {
                    return false;
                }

                if ((expressionStart <= 0 || TextFunctions.CharAtOrBefore(line, expressionStart - 1) != '=') && (!TextFunctions.MatchesEndingAt(prefix, -1, "return ", false, false, true) && !TextFunctions.MatchesEndingAt(prefix, -1, "return (", false, false, true) && !TextFunctions.MatchesEndingAt(prefix, -1, "return(", false, false, true) && !TextFunctions.MatchesEndingAt(prefix, -1, "throw ", false, false, true) && !TextFunctions.MatchesEndingAt(prefix, -1, "throw (", false, false, true) && !TextFunctions.MatchesEndingAt(prefix, -1, "throw(", false, false, true)))
                {
                    return true;
                }

            }
            else
            {
                return true;
            }
        }
        else if (charAfterExpression == '<')
        {
            // A generic call such as "Get<int>(" is a value when the matching '>' is followed by
            // '('.
            int openTemplateLoc = line.IndexOf('<', expressionEnd);
            int closingTemplateLocation = ParseFunctions.FindClosingAngle(line, openTemplateLoc);
            if (closingTemplateLocation > -1 && closingTemplateLocation + 1 < line.Length && TextFunctions.CharAtOrAfter(line, closingTemplateLocation + 1) == '(')
                return true;
        }
        else if (charAfterExpression == '>')
        {
            // A sole template argument such as "<T>" is a type.
            if (TextFunctions.CharAtOrBefore(line, expressionStart - 1) == '<')
                return false;
        }
        else if (charAfterExpression == '=')
            return true;
        else if (charAfterExpression == '!')
            return true;
        else if (charAfterExpression == '[')
        {
            // An indexer after an operator-like character is a value. After an identifier
            // character, '<', ',', '(', '.' or nothing, the decision falls through, since it may
            // be an array type.
            if (expressionStart > 0)
            {
                char charBefore = TextFunctions.CharAtOrBefore(line, expressionStart - 1);
                switch (charBefore)
                {
                    case '\0':
                    case '<':
                    case ',':
                    case '(':
                    case '.':
                        break;
                    default:
                        if (!WordFunctions.IsLetterChar(charBefore) && !char.IsDigit(charBefore) && charBefore != '_')
                            return true;
                        break;
                }
            }
        }

    }

    // For a registered native type, a following member that the type lists means the expression
    // names the type, so false. Any other member means it is used as a value.
    if (charAfterExpression == '.')
    {
    string memberName = WordFunctions.GetWordAfter(line, expressionEnd + 1);
        NativeTypeInfo typeInfo;
        if (memberName.Length > 0 && TypeRegistry.Instance.TryGetNativeTypeInfo(expression, out typeInfo))
        {
            if (typeInfo.HasMember(memberName))
                return false;

            return true;
        }
    }

    // Registry checks apply only to unqualified names. A known struct is a value.
    if (expression.IndexOf('.') == -1)
    {
        if (TypeRegistry.Instance.IsKnownStruct(expression))
            return true;

        EnumInfo enumType;
        if (TypeRegistry.Instance.TryGetEnum(expression, out enumType))
        {
            if (expressionEnd < line.Length)
            {
        string suffix = line.Substring(expressionEnd).TrimStart();

                // For an enum, text that repeats the enum name or namespace, or a following
                // non-keyword identifier as in "Color c", marks a declaration. Otherwise the enum
                // reference is a value.
                if (TextFunctions.MatchesAt(suffix, 0, expression, false, false, true) || (enumType.Namespace.Length > 0 && TextFunctions.MatchesAt(suffix, 0, enumType.Namespace, false, false, true)))
                    return false;

                if (WordFunctions.IsIdentifierStartChar(charAfterExpression) && !Keywords.IsSourceKeyword(WordFunctions.GetWordAt(line, expressionEnd)))
                    return false;
            }
            return true;
        }
    }

    if (expressionStart > 0)
    {
        char lastCharBeforeExpr = TextFunctions.CharAtOrBefore(line, expressionStart - 1);

        // In C++, '*' or '&' (but not "&&") before the expression means dereference or address-of,
        // so it is a value.
        if (App.IsCppSource)
        {
            if (lastCharBeforeExpr == '*')
                return true;

            else if (lastCharBeforeExpr == '&' && !TextFunctions.MatchesEndingAt(line, expressionStart - 1, "&&", true, true, true))
                return true;
        }

        if (lastCharBeforeExpr == '>')
        {
            // Returns true when the text just before the matching '<' is the expression itself.
            int prevOpenTemplateLoc = line.LastIndexOf('>', expressionStart - 1);
            int closingTemplateLocation = ParseFunctions.FindOpeningAngle(line, prevOpenTemplateLoc);
            if (closingTemplateLocation > -1 && expression.Length > 0 && TextFunctions.MatchesEndingAt(line, closingTemplateLocation - 1, expression, true, true, true))
                return true;
        }
        else if (lastCharBeforeExpr == '(')
        {
            // Positions after "default(", "foreach (" and "for (" hold a type, so they return
            // false in the languages where those forms apply.
            if (App.SupportsDefaultOperator)
            {
                if (TextFunctions.MatchesEndingAt(prefix, -1, "default(", false, false, true))
                    return false;
            }

            if (App.IsCSharpSource)
            {
                if (TextFunctions.MatchesEndingAt(prefix, -1, "foreach (", false, false, true))
                    return false;
            }

            if (App.IsJavaSource || App.IsCppSource)
            {
                if (TextFunctions.MatchesEndingAt(prefix, -1, "for (", false, false, true))
                    return false;
            }
        }
        else if (lastCharBeforeExpr == ']')
            return true;
        else if (WordFunctions.IsWordChar(lastCharBeforeExpr))
        {
            // An empty preceding word gives false. Type-declaring keywords such as class or enum
            // give false, and Visual Basic access or Dim words give true.
            string prefixWord = WordFunctions.GetWordBefore(line, expressionStart - 1);
            if (prefixWord.Length == 0)
                return false;

            if (prefixWord == "class" || prefixWord == "struct" || prefixWord == "interface" || prefixWord == "enum" || prefixWord == "delegate")
                return false;
            if (App.ParsesVisualBasicDeclarations)
            {
                switch (prefixWord)
                {
                    case "Class":
                    case "Structure":
                    case "Interface":
                    case "Enum":
                    case "Delegate":
                        return false;

                    case "Protected":
                    case "Dim":
                    case "Public":
                    case "Friend":
                    case "Private":
                    case "Shadows":
                        return true;
                }
            }

            // After a target or source keyword, the expression is a value only after a built-in
            // type name, after In or in (when not followed by '.'), or after Select or Each. Any
            // other keyword gives false, and a non-keyword word gives true.
            if (Keywords.IsTargetKeyword(prefixWord))
            {
                if (IsBuiltInTypeName(prefixWord))
                    return true;
                else if (App.IsVisualBasicTarget && charAfterExpression != '.' && prefixWord == "In")
                    return true;
                else if (App.IsPythonTarget && charAfterExpression != '.' && prefixWord == "in")
                    return true;
                else if (App.IsVisualBasicTarget && prefixWord == "Select")
                    return true;
                else if (App.IsVisualBasicTarget && prefixWord == "Each")
                    return true;
                return false;
            }
            else if (Keywords.IsSourceKeyword(prefixWord))
            {
                if (IsBuiltInTypeName(prefixWord))
                    return true;
                else if (App.IsVisualBasicSource && charAfterExpression != '.' && prefixWord == "In")
                    return true;
                else if (App.IsPythonSource && charAfterExpression != '.' && prefixWord == "in")
                    return true;
                else if (App.IsVisualBasicSource && prefixWord == "Select")
                    return true;
                else if (App.IsVisualBasicSource && prefixWord == "Each")
                    return true;
                return false;
            }
            else
                return true;
        }
    }
    return false;
}

    /// <summary>
    /// Matches a candidate type name against one fixed name by suffix and reports the paired
    /// NativeType. A dotted candidate matches when it ends with "." + typeName; for example,
    /// "System.Int32" matches typeName "Int32". Unless qualifiedOnly is set, any candidate that
    /// ends with typeName also matches. Visual Basic targets compare through TextFunctions.
    /// </summary>
    private sealed class NativeTypeNameMatcher
{
    private readonly string typeName;
    private readonly NativeType nativeType;
    private readonly bool qualifiedOnly;

    public NativeTypeNameMatcher(string typeName, NativeType nativeType, bool qualifiedOnly)
    {
        this.typeName = typeName;
        this.nativeType = nativeType;
        this.qualifiedOnly = qualifiedOnly;
    }

    public bool TryMatch(string candidate, out NativeType matchedType)
    {
        if (candidate.IndexOf('.') > -1)
        {
            if (App.IsVisualBasicTarget)
            {
                if (TextFunctions.MatchesEndingAt(candidate, -1, "." + typeName, false, false, false))
                {
                    matchedType = nativeType;
                    return true;
                }
            }
            else if (StringFunctions.EndsWithText(candidate, "." + typeName))
            {
                matchedType = nativeType;
                return true;
            }
        }

        if (!qualifiedOnly)
        {
            if (App.IsVisualBasicTarget)
            {
                if (TextFunctions.MatchesEndingAt(candidate, -1, typeName, false, false, false))
                {
                    matchedType = nativeType;
                    return true;
                }
            }
            else if (StringFunctions.EndsWithText(candidate, typeName))
            {
                matchedType = nativeType;
                return true;
            }
        }

        matchedType = NativeType.None;
        return false;
    }
}

    /// <summary>
    /// String constants that each begin with the CoreTemp value followed by a type-like suffix.
    /// </summary>
    internal static class TempTypeNames
{
    public const string CoreTemp = "HelperCoreTemp";
    public const string SignedChar = "HelperCoreTempSignedChar";
    public const string UnsignedChar = "HelperCoreTempUnsignedChar";
    public const string Long = "HelperCoreTempLong";
    public const string UnsignedInt = "HelperCoreTempUnsignedInt";
    public const string UnsignedLong = "HelperCoreTempUnsignedLong";
    public const string UnsignedShort = "HelperCoreTempUnsignedShort";
}

}
