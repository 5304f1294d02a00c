/*
 * Works out the type a source expression converts to, and finds declared types and named elements
 * by loosely matched names. TryGetCastType tries one family of conversion forms after another and
 * returns at the first one that fits: the C# ' as ' form, Convert.To calls, Java and .NET parse
 * calls, parenthesised casts, C++ static_cast/dynamic_cast, and VB conversion functions. App flags
 * for the source language gate most of these families. On the lookup side, NormalizeName and
 * NormalizeKey bring both sides into the same form, then an exact match is tried before three
 * looser comparisons in a fixed order: first part, after dot, last part. Both FindByName forms and
 * TypeNamesMatch share that order, so changing it changes all three.
 */
using System.Collections.Generic;

internal static partial class TypeNameResolver
{
    /// <summary>
    /// Returns true with the target type in the out parameters when the whole expression is a
    /// conversion. All three outs start empty, and for the fixed-name conversions only typeName is
    /// filled, from TypeKeyword, while prefix and suffix stay empty. Most branches also require the
    /// call's closing bracket to be the final character, so 'CInt(x) + 1' is rejected.
    /// </summary>
    private static bool TryGetCastType(string expression, out string typeName, out string typePrefix, out string typeSuffix)
    {
        typeName = "";
        typePrefix = "";
        typeSuffix = "";

        // The C# ' as ' form is checked before the bracket test below because 'obj as Foo' has no
        // '(' at all. An ' as ' inside round brackets, as in 'f(x as Y)', belongs to an inner
        // expression and is skipped.
        if (App.CSharpSource)
        {
            int vbAsPos = CodeStrings.IndexOfCode(expression, " as ", 0, true);
            if (vbAsPos > -1 && !Brackets.IsInsideBrackets(expression, vbAsPos, BracketKind.Round))
            {
                // Everything after ' as ' is taken as the type, so 'obj as Foo' gives 'Foo', split
                // into name, prefix and suffix.
                TypeParser.SplitQualifiedType(expression.Substring(vbAsPos + " as ".Length).Trim(), out typeName, out typePrefix, out typeSuffix);
                return true;
            }
        }

        // Every remaining form needs a round bracket, so expressions without one, the empty string
        // included, stop here. This also keeps the expression[0] read further down in range.
        if (expression.IndexOf('(') == -1)
            return false;

        if (App.CSharpLikeSource || App.VBLikeSource)
        {
            // Dropping a leading 'System.' lets 'System.Convert.ToInt32(x)' and
            // 'System.Int32.Parse(s)' reach the same prefix checks as their short forms.
            if (expression.IndexOf('.') > -1 && StringUtils.StartsWith(expression, "System."))
                expression = expression.Substring("System.".Length);
        }

        if (expression.IndexOf('.') > -1)
        {
            if (App.CSharpLikeSource || App.VBLikeSource)
            {
                if (StringUtils.StartsWith(expression, "Convert.To"))
                {
                    int pos = expression.IndexOf('.');
                    // The identifier after the first dot picks the primitive. Any other Convert
                    // method leaves typeName empty, and control falls through to the later checks.
                    switch (Identifiers.GetIdentifierAt(expression, pos + 1))
                    {
                        case "ToString": typeName = TypeKeyword(PrimitiveType.String); break;
                        case "ToBoolean": typeName = TypeKeyword(PrimitiveType.Boolean); break;
                        case "ToDouble": typeName = TypeKeyword(PrimitiveType.Double); break;
                        case "ToSingle": typeName = TypeKeyword(PrimitiveType.Float); break;
                        case "ToChar": typeName = TypeKeyword(PrimitiveType.Char); break;
                        case "ToDateTime": typeName = TypeKeyword(PrimitiveType.Date); break;
                        case "ToDecimal": typeName = TypeKeyword(PrimitiveType.Decimal); break;
                        case "ToInt32": typeName = TypeKeyword(PrimitiveType.Int); break;
                        case "ToInt16": typeName = TypeKeyword(PrimitiveType.Short); break;
                        case "ToInt64": typeName = TypeKeyword(PrimitiveType.Long); break;
                        case "ToByte": typeName = TypeKeyword(PrimitiveType.Byte); break;
                        case "ToSByte": typeName = TypeKeyword(PrimitiveType.SByte); break;
                        case "ToUInt32": typeName = TypeKeyword(PrimitiveType.UnsignedInt); break;
                        case "ToUInt16": typeName = TypeKeyword(PrimitiveType.UnsignedShort); break;
                        case "ToUInt64": typeName = TypeKeyword(PrimitiveType.UnsignedLong); break;
                    }
                    if (typeName.Length > 0)
                    {
                        int pos2 = expression.IndexOf('(');

                        if (pos2 == -1)
                            return false;

                        // The call must span the rest of the expression. For 'Convert.ToInt32(a) +
                        // b' the matching ')' is not the last character, so false is returned.
                        if (Brackets.FindClosingBracket(expression, pos2) != expression.Length - 1)
                            return false;

                        return true;
                    }

                }
            }
        }

        // Java parse methods map to a primitive by their exact class prefix. The '.parse' test
        // skips the prefix chain for expressions that hold no such call.
        if (App.JavaSource && expression.IndexOf('.') > -1 && StringUtils.IndexOf(expression, ".parse") > -1)
        {
            if (StringUtils.StartsWith(expression, "Boolean.parseBoolean("))
                typeName = TypeKeyword(PrimitiveType.Boolean);
            else if (StringUtils.StartsWith(expression, "Double.parseDouble("))
                typeName = TypeKeyword(PrimitiveType.Double);
            else if (StringUtils.StartsWith(expression, "Float.parseFloat("))
                typeName = TypeKeyword(PrimitiveType.Float);
            else if (StringUtils.StartsWith(expression, "Integer.parseInt("))
                typeName = TypeKeyword(PrimitiveType.Int);
            else if (StringUtils.StartsWith(expression, "Short.parseShort("))
                typeName = TypeKeyword(PrimitiveType.Short);
            else if (StringUtils.StartsWith(expression, "Long.parseLong("))
                typeName = TypeKeyword(PrimitiveType.Long);
            else if (StringUtils.StartsWith(expression, "UInteger.parseUInt("))
                typeName = TypeKeyword(PrimitiveType.UnsignedInt);
            else if (StringUtils.StartsWith(expression, "UShort.parseUShort("))
                typeName = TypeKeyword(PrimitiveType.UnsignedShort);
            else if (StringUtils.StartsWith(expression, "ULong.parseULong("))
                typeName = TypeKeyword(PrimitiveType.UnsignedLong);
            else if (StringUtils.StartsWith(expression, "Byte.parseByte("))
                typeName = TypeKeyword(PrimitiveType.Byte);
            else if (StringUtils.StartsWith(expression, "SByte.parseSByte("))
                typeName = TypeKeyword(PrimitiveType.SByte);

            if (typeName.Length > 0)
            {
                int pos = expression.IndexOf('(');

                if (pos == -1)
                    return false;

                if (Brackets.FindClosingBracket(expression, pos) != expression.Length - 1)
                    return false;

                return true;

            }
        }

        // .NET-style Parse calls are recognised in keyword or class spelling, so 'int.Parse(s)'
        // and 'Int32.Parse(s)' both give the Int keyword. No App flag guards this block, so it
        // applies to every source language.
        if (expression.IndexOf('.') > -1 && StringUtils.IndexOf(expression, ".Parse") > -1)
        {
            if (StringUtils.StartsWith(expression, "bool.Parse(") || StringUtils.StartsWith(expression, "Boolean.Parse("))
                typeName = TypeKeyword(PrimitiveType.Boolean);
            else if (StringUtils.StartsWith(expression, "double.Parse(") || StringUtils.StartsWith(expression, "Double.Parse("))
                typeName = TypeKeyword(PrimitiveType.Double);
            else if (StringUtils.StartsWith(expression, "float.Parse(") || StringUtils.StartsWith(expression, "Single.Parse("))
                typeName = TypeKeyword(PrimitiveType.Float);
            else if (StringUtils.StartsWith(expression, "char.Parse(") || StringUtils.StartsWith(expression, "Char.Parse("))
                typeName = TypeKeyword(PrimitiveType.Char);
            else if (StringUtils.StartsWith(expression, "Date.Parse(") || StringUtils.StartsWith(expression, "DateTime.Parse("))
                typeName = TypeKeyword(PrimitiveType.Date);
            else if (StringUtils.StartsWith(expression, "decimal.Parse(") || StringUtils.StartsWith(expression, "Decimal.Parse("))
                typeName = TypeKeyword(PrimitiveType.Decimal);
            else if (StringUtils.StartsWith(expression, "int.Parse(") || StringUtils.StartsWith(expression, "Integer.Parse(") || StringUtils.StartsWith(expression, "Int32.Parse("))
                typeName = TypeKeyword(PrimitiveType.Int);
            else if (StringUtils.StartsWith(expression, "short.Parse(") || StringUtils.StartsWith(expression, "Short.Parse(") || StringUtils.StartsWith(expression, "Int16.Parse("))
                typeName = TypeKeyword(PrimitiveType.Short);
            else if (StringUtils.StartsWith(expression, "long.Parse(") || StringUtils.StartsWith(expression, "Long.Parse(") || StringUtils.StartsWith(expression, "Int64.Parse("))
                typeName = TypeKeyword(PrimitiveType.Long);
            else if (StringUtils.StartsWith(expression, "byte.Parse(") || StringUtils.StartsWith(expression, "Byte.Parse("))
                typeName = TypeKeyword(PrimitiveType.Byte);
            else if (StringUtils.StartsWith(expression, "sbyte.Parse(") || StringUtils.StartsWith(expression, "SByte.Parse("))
                typeName = TypeKeyword(PrimitiveType.SByte);
            else if (StringUtils.StartsWith(expression, "uint.Parse(") || StringUtils.StartsWith(expression, "UInteger.Parse(") || StringUtils.StartsWith(expression, "UInt32.Parse("))
                typeName = TypeKeyword(PrimitiveType.UnsignedInt);
            else if (StringUtils.StartsWith(expression, "ushort.Parse(") || StringUtils.StartsWith(expression, "UShort.Parse(") || StringUtils.StartsWith(expression, "UInt16.Parse("))
                typeName = TypeKeyword(PrimitiveType.UnsignedShort);
            else if (StringUtils.StartsWith(expression, "ulong.Parse(") || StringUtils.StartsWith(expression, "ULong.Parse(") || StringUtils.StartsWith(expression, "UInt64.Parse("))
                typeName = TypeKeyword(PrimitiveType.UnsignedLong);

            else if (App.CppSource)
            {
                // This is reached only when none of the general prefixes matched. "int.Parse(" and
                // "short.Parse(" are already caught above, so in practice only the
                // Dorbevo-prefixed names can match here.
                if (StringUtils.StartsWith(expression, "int.Parse("))
                    typeName = TypeKeyword(PrimitiveType.Int);
                else if (StringUtils.StartsWith(expression, "short.Parse("))
                    typeName = TypeKeyword(PrimitiveType.Short);
                else if (StringUtils.StartsWith(expression, "DorbevoCoreTempLong.Parse("))
                    typeName = TypeKeyword(PrimitiveType.Long);
                else if (StringUtils.StartsWith(expression, "DorbevoCoreTempUnsignedChar.Parse("))
                    typeName = TypeKeyword(PrimitiveType.Byte);
                else if (StringUtils.StartsWith(expression, "DorbevoCoreTempSignedChar.Parse("))
                    typeName = TypeKeyword(PrimitiveType.SByte);
                else if (StringUtils.StartsWith(expression, "DorbevoCoreTempUnsignedInt.Parse("))
                    typeName = TypeKeyword(PrimitiveType.UnsignedInt);
                else if (StringUtils.StartsWith(expression, "DorbevoCoreTempUnsignedShort.Parse("))
                    typeName = TypeKeyword(PrimitiveType.UnsignedShort);
                else if (StringUtils.StartsWith(expression, "DorbevoCoreTempUnsignedLong.Parse("))
                    typeName = TypeKeyword(PrimitiveType.UnsignedLong);
            }

            // As in the other families, 'int.Parse(s).ToString()' fails here, because the first
            // '(' closes before the end of the expression.
            if (typeName.Length > 0)
            {
                int pos = expression.IndexOf('(');

                if (pos == -1)
                    return false;

                if (Brackets.FindClosingBracket(expression, pos) != expression.Length - 1)
                    return false;

                return true;
            }
        }

        // Parenthesised cast such as '(int)x': the bracket opened at index 0 closes at index 4,
        // and the text between the brackets is the candidate type.
        if (expression[0] == '(')
        {
            int pos = Brackets.FindClosingBracket(expression, 0);
            if (pos == -1)
                return false;

            // '(a + b)' with nothing after its closing bracket is a grouping, not a cast.
            if (pos == expression.Length - 1)
                return false;

            // Trailing pointer and reference marks are trimmed, so '(char*)p' tests 'char'. This
            // trimmed text, not the bare name below, is what later gets split into the outs.
            string vbPossibleCType = Brackets.GetBetween(expression, 0, pos).TrimEnd(new char[] { '*', '&', ' ' });
            if (vbPossibleCType.Length > 0)
            {
                string vbPossibleCTypeNonArray;
                // For an array cast such as '(int[])o', the part before the last '[' is tested.
                if (vbPossibleCType[vbPossibleCType.Length - 1] == ']')
                {
                    var vbPos = Brackets.FindOpeningSquareBracket(vbPossibleCType, vbPossibleCType.Length - 1);
                    vbPossibleCTypeNonArray = vbPossibleCType.Substring(0, vbPos).TrimEnd();
                }
                else
                {
                    vbPossibleCTypeNonArray = vbPossibleCType;
                }

                if (vbPossibleCTypeNonArray.Length > 0)
                {
                    string vbPossibleCTypeNonGeneric;
                    // For a generic cast such as '(List<int>)o', only 'List' has to be an
                    // identifier.
                    if (vbPossibleCTypeNonArray[vbPossibleCTypeNonArray.Length - 1] == '>')
                    {
                        var vbPos = Brackets.FindOpeningAngleBracket(vbPossibleCTypeNonArray, vbPossibleCTypeNonArray.Length - 1);
                        vbPossibleCTypeNonGeneric = vbPossibleCTypeNonArray.Substring(0, vbPos).TrimEnd();
                    }
                    else
                    {
                        vbPossibleCTypeNonGeneric = vbPossibleCTypeNonArray;
                    }

                    // Only a plain identifier counts once the array and generic parts are removed,
                    // so '(a + b)*c' fails because 'a + b' is not one.
                    if (Identifiers.IsIdentifier(vbPossibleCTypeNonGeneric))
                    {
                        string vbRemainder = expression.Substring(pos + 1).Trim();
                        // If ConvertAmbiguousTypes would rewrite the text after the bracket, the
                        // expression is not taken as a cast and false is returned.
                        if (vbRemainder != TypeParser.ConvertAmbiguousTypes(vbRemainder, -1, AmbiguityOptions.None).Trim())
                            return false;

                        // vbPossibleCType still holds any array or generic part, so
                        // SplitQualifiedType sees the full type, for example 'List<int>'.
                        TypeParser.SplitQualifiedType(vbPossibleCType, out typeName, out typePrefix, out typeSuffix);

                        return true;
                    }
                }
            }
        }

        // The '<' and '_' tests skip C++ expressions that cannot contain static_cast or
        // dynamic_cast.
        if (App.CppSource && expression.IndexOf('<') > -1 && expression.IndexOf('_') > -1)
        {
            if (StringUtils.StartsWith(expression, "static_cast<") || StringUtils.StartsWith(expression, "dynamic_cast<"))
            {
                int pos = expression.IndexOf('<');
                var pos2 = Brackets.FindClosingAngleBracket(expression, pos);
                // After the '>', the next non-space character must be '('. In
                // 'static_cast<Foo*>(p)' that holds, and the call's bracket must then close at the
                // end of the expression.
                if (pos2 == expression.Length || CodeStrings.NextNonSpaceChar(expression, pos2 + 1) != '(')
                    return false;

                int pos3 = expression.IndexOf('(', pos2 + 1);

                if (pos3 == -1)
                    return false;

                if (Brackets.FindClosingBracket(expression, pos3) != expression.Length - 1)
                    return false;

                // The type between the angle brackets, 'Foo*', is trimmed to 'Foo'. Unlike the
                // parenthesised cast, only '*' and spaces are trimmed here, not '&'.
                TypeParser.SplitQualifiedType(Brackets.GetBetween(expression, pos, pos2).TrimEnd(new char[] { '*', ' ' }), out typeName, out typePrefix, out typeSuffix);

                return true;
            }
        }

        if (App.VBSource)
        {
            if (StringUtils.StartsWith(expression, "CType(") || StringUtils.StartsWith(expression, "DirectCast(") || StringUtils.StartsWith(expression, "TryCast(") || StringUtils.StartsWith(expression, "CTypeDynamic("))
            {
                int pos = expression.IndexOf('(');
                if (pos == -1)
                    return false;

                int pos2 = Brackets.FindClosingBracket(expression, pos);
                if (pos2 != expression.Length - 1)
                    return false;

                string vbExpressionAndCType = Brackets.GetBetween(expression, pos, pos2);

                if (vbExpressionAndCType.Length > 0)
                {
                    // 'CType(x, Integer)' yields the contents 'x, Integer'. Splitting only at
                    // top-level commas keeps 'CType(f(a, b), T)' as two parts, and the second part
                    // is the type. Any other part count falls through to the function list below,
                    // which none of these prefixes match, so false follows.
                    var vbExpressionAndCTypeParts = CodeStrings.SplitTopLevel(vbExpressionAndCType, ',', false);
                    if (vbExpressionAndCTypeParts.Length == 2)
                    {
                        TypeParser.SplitQualifiedType(vbExpressionAndCTypeParts[1].Trim(), out typeName, out typePrefix, out typeSuffix);

                        return true;
                    }
                }
            }

            // Fixed VB conversion functions map to a primitive by name, so 'CLng(x)' gives the
            // Long keyword.
            if (StringUtils.StartsWith(expression, "CStr("))
                typeName = TypeKeyword(PrimitiveType.String);
            else if (StringUtils.StartsWith(expression, "CObj("))
                typeName = TypeKeyword(PrimitiveType.Object);
            else if (StringUtils.StartsWith(expression, "CBool("))
                typeName = TypeKeyword(PrimitiveType.Boolean);
            else if (StringUtils.StartsWith(expression, "CDbl("))
                typeName = TypeKeyword(PrimitiveType.Double);
            else if (StringUtils.StartsWith(expression, "CSng("))
                typeName = TypeKeyword(PrimitiveType.Float);
            else if (StringUtils.StartsWith(expression, "CChar("))
                typeName = TypeKeyword(PrimitiveType.Char);
            else if (StringUtils.StartsWith(expression, "CDate("))
                typeName = TypeKeyword(PrimitiveType.Date);
            else if (StringUtils.StartsWith(expression, "CDec("))
                typeName = TypeKeyword(PrimitiveType.Decimal);
            else if (StringUtils.StartsWith(expression, "CInt("))
                typeName = TypeKeyword(PrimitiveType.Int);
            else if (StringUtils.StartsWith(expression, "CShort("))
                typeName = TypeKeyword(PrimitiveType.Short);
            else if (StringUtils.StartsWith(expression, "CLng("))
                typeName = TypeKeyword(PrimitiveType.Long);
            else if (StringUtils.StartsWith(expression, "CByte("))
                typeName = TypeKeyword(PrimitiveType.Byte);
            else if (StringUtils.StartsWith(expression, "CSByte("))
                typeName = TypeKeyword(PrimitiveType.SByte);
            else if (StringUtils.StartsWith(expression, "CUInt("))
                typeName = TypeKeyword(PrimitiveType.UnsignedInt);
            else if (StringUtils.StartsWith(expression, "CUShort("))
                typeName = TypeKeyword(PrimitiveType.UnsignedShort);
            else if (StringUtils.StartsWith(expression, "CULng("))
                typeName = TypeKeyword(PrimitiveType.UnsignedLong);

            // Same whole-expression bracket check as the other fixed-name families, so 'CStr(a) &
            // b' is rejected.
            if (typeName.Length > 0)
            {
                int pos = expression.IndexOf('(');

                if (pos == -1)
                    return false;

                if (Brackets.FindClosingBracket(expression, pos) != expression.Length - 1)
                    return false;

                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// The two types match only when the first maps to a primitive and the second maps to the same
    /// one. Two non-primitive names never count as the same, even when identical, because None on
    /// the first side returns false at once.
    /// </summary>
    private static bool HaveSamePrimitiveType(string firstType, string secondType)
    {
        var vb1 = GetPrimitiveType(firstType);

        if (vb1 == PrimitiveType.None)
            return false;

        var vb2 = GetPrimitiveType(secondType);
        if (vb2 == vb1)
            return true;

        return false;
    }

    /// <summary>
    /// Resolves a name through the type registry for the given scope and returns the declared name
    /// found, or the input unchanged when nothing is found. Qualified names under 'System.' in C#
    /// or VB sources, or under 'java.' for a Java target, are returned as written with no registry
    /// lookup.
    /// </summary>
    public static string ResolveTypeName(string typeName, int scopeId)
    {
        if (typeName.IndexOf('.') > -1)
        {
            if (App.CSharpSource || App.VBSource)
            { if (StringUtils.StartsWith(typeName, "System.")) return typeName; }
            if (App.JavaTarget)
            { if (StringUtils.StartsWith(typeName, "java.")) return typeName; }
        }

        DeclaredType vbType;
        if (TypeRegistry.GlobalScope.TryFindType(typeName, scopeId, out vbType))
            return vbType.Name;

        return typeName;
    }

    /// <summary>
    /// An empty name gives default(T) at once. The normalised name is first tried as an exact
    /// dictionary key; keys are not normalised for that lookup. Each later pass normalises every
    /// key and tries first-part, then after-dot, then last-part comparison. Within a pass the first
    /// key the dictionary enumerates wins, and a stronger kind of match on any key beats a weaker
    /// match on a key enumerated earlier.
    /// </summary>
    public static T FindByName<T>(string name, Dictionary<string, T> items)
    {
        if (name.Length == 0)
            return default(T);

        NormalizeName(ref name);

        T vbValue;
        if (items.TryGetValue(name, out vbValue))
            return vbValue;

        foreach (var vbKey in items.Keys)
        {
            string vbKey2 = vbKey;
            NormalizeKey(ref vbKey2);
            // The value is read with the original key, because vbKey2 is only the normalised copy
            // used for comparing.
            if (MatchesFirstPart(name, vbKey2, ScopeNames.Comparison.First))
                return items[vbKey];
        }

        foreach (var vbKey in items.Keys)
        {
            string vbKey2 = vbKey;
            NormalizeKey(ref vbKey2);
            if (MatchesAfterDot(name, vbKey2, ScopeNames.Comparison.AfterDot))
                return items[vbKey];
        }

        foreach (var vbKey in items.Keys)
        {
            string vbKey2 = vbKey;
            NormalizeKey(ref vbKey2);
            if (MatchesLastPart(name, vbKey2, TypeMatch.Last))
                return items[vbKey];
        }

        return default(T);
    }

    /// <summary>
    /// List form of the lookup, limited to elements whose ScopeId equals scopeId, or open to all
    /// elements when scopeId is -1. It makes four passes in list order: exact or prefix, then first
    /// part, after dot, and last part. An empty name gives default(T).
    /// </summary>
    public static T FindByName<T>(string name, int scopeId, List<T> items) where T : NamedElement
    {
        if (name.Length == 0)
            return default(T);

        NormalizeName(ref name);

        foreach (var vbValue in items)
        {
            if (scopeId == -1 || vbValue.ScopeId == scopeId)
            {
                string vbKey = vbValue.Name;
                NormalizeKey(ref vbKey);

                // With App.PrefixTypeMatching set, the first pass uses CodeStrings.MatchesPrefix
                // instead of string equality, so it can accept a key that is not identical to the
                // name.
                if (App.PrefixTypeMatching)
                {
                    if (CodeStrings.MatchesPrefix(name, vbKey))
                        return vbValue;
                }
                else
                {
                    if (name == vbKey)
                        return vbValue;
                }
            }
        }

        // Each later pass runs only when no in-scope element matched in an earlier pass, so a
        // weaker match late in the list never beats a stronger one.
        foreach (var vbValue in items)
        {
            if (scopeId == -1 || vbValue.ScopeId == scopeId)
            {
                string vbKey = vbValue.Name;
                NormalizeKey(ref vbKey);
                if (MatchesFirstPart(name, vbKey, ScopeNames.Comparison.First))
                    return vbValue;
            }
        }

        foreach (var vbValue in items)
        {
            if (scopeId == -1 || vbValue.ScopeId == scopeId)
            {
                string vbKey = vbValue.Name;
                NormalizeKey(ref vbKey);
                if (MatchesAfterDot(name, vbKey, ScopeNames.Comparison.AfterDot))
                    return vbValue;
            }
        }

        foreach (var vbValue in items)
        {
            if (scopeId == -1 || vbValue.ScopeId == scopeId)
            {
                string vbKey = vbValue.Name;
                NormalizeKey(ref vbKey);
                if (MatchesLastPart(name, vbKey, TypeMatch.Last))
                    return vbValue;
            }
        }

        return default(T);
    }
    /// <summary>
    /// Names and keys get the same normalisation, so "A::B", "A-&gt;B" and "A.B" compare equal
    /// under C++ scoping. "DorbevoGlobalScope.A" becomes "A" unless the global scope is kept.
    /// </summary>
    private static void NormalizeName(ref string name)
    {
        if (App.CppScoping)
            name = name.Replace("::", ".").Replace("->", ".");

        // With App.KeepGlobalScope off, a name that starts with the global-scope prefix and a dot
        // loses both, so the prefixed and unqualified spellings of a name compare equal.
        if (!App.KeepGlobalScope && name.IndexOf('.') > -1 && name.Length > "DorbevoGlobalScope".Length && StringUtils.StartsWith(name, "DorbevoGlobalScope."))
            name = name.Substring("DorbevoGlobalScope.".Length);
    }
    /// <summary>
    /// Applies exactly the steps of NormalizeName to a stored key. The two must stay identical, or
    /// names and keys would be compared in different forms.
    /// </summary>
    private static void NormalizeKey(ref string key)
    {
        if (App.CppScoping)
            key = key.Replace("::", ".").Replace("->", ".");

        if (!App.KeepGlobalScope && key.IndexOf('.') > -1 && key.Length > "DorbevoGlobalScope".Length && StringUtils.StartsWith(key, "DorbevoGlobalScope."))
            key = key.Substring("DorbevoGlobalScope.".Length);
    }
    /// <summary>
    /// Tells whether two type names refer to the same type using the steps FindByName uses:
    /// normalise both, then test exact equality, first part, after dot and last part. firstName
    /// takes the role of the searched name and secondName that of the stored key.
    /// </summary>
    public static bool TypeNamesMatch(string firstName, string secondName)
    {
        NormalizeName(ref firstName);
        NormalizeKey(ref secondName);

        if (firstName == secondName)
            return true;

        if (MatchesFirstPart(firstName, secondName, ScopeNames.Comparison.First))
            return true;

        if (MatchesAfterDot(firstName, secondName, ScopeNames.Comparison.AfterDot))
            return true;

        if (MatchesLastPart(firstName, secondName, TypeMatch.Last))
            return true;

        return false;
    }
}
