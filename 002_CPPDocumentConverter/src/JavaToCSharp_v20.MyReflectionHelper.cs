/*
 * Works out which type a cast or conversion expression produces, and decides whether a type name
 * matches a candidate name. TryGetCastType tries a fixed sequence of forms, each gated by App
 * flags: " as " casts, Convert.To calls, lowercase parse calls, Parse calls, parenthesized casts,
 * angle-bracket casts and keyword conversion calls. The first form it recognizes decides the
 * result, and call forms count only when EndsWithCallArguments confirms that the call closes at
 * the end of the text. FindMatch and TypeNamesMatch normalize both sides first, then try looser
 * comparisons in turn: equality, MatchesWithNamespace, _g3609 and then _g3608. These comparisons
 * read the namespace state in _g3983._g3984.
 */
using System;
using System.Collections.Generic;

internal static partial class TypeNameMatcher
{
    /// <summary>
    /// Returns true and fills the three outputs when the text is recognized as a cast. A false
    /// result does not mean typeName is empty: a call form can set typeName and still fail the
    /// closing-parenthesis test.
    /// </summary>
    private static bool TryGetCastType(string expression, out string typeName, out string typeArguments, out string typeSuffix)
    {
        // The outputs start empty so every return path leaves them defined. Later blocks test
        // typeName.Length > 0 to learn whether one of their prefixes matched.
        typeName = "";
        typeArguments = "";
        typeSuffix = "";

        if (App._g52)
        {
            // Searching for " as " with its spaces keeps identifiers such as "base" or "hash" from
            // matching. When the hit is accepted, the trimmed text after it, for example
            // "List<int>" from "x as List<int>", is split by _g3179._g3219.
            int asIndex = Copyright_LorriVik_g3001._g3055(expression, " as ", 0, true);
            if (asIndex > -1 && !_g165._g184(expression, asIndex, _g163.Round))
            {
                _g3179._g3219(expression.Substring(asIndex + " as ".Length).Trim(), out typeName, out typeArguments, out typeSuffix);
                return true;
            }
        }

        // Every remaining form needs a '('. An expression without one, including the empty string,
        // returns here, and this also makes the later read of expression[0] safe.
        if (expression.IndexOf('(') == -1)
            return false;

        // Substring drops exactly the length of "System.", so this step is correct only when the
        // guarding call has accepted that prefix.
        if (_g3528 && expression.IndexOf('.') > -1 && _g2979._g2985(expression, "System."))
            expression = expression.Substring("System.".Length);

        if (expression.IndexOf('.') > -1 && _g3528)
        {
            if (StartsWithAny(expression, "Convert.To", "System.Convert.To"))
            {
                // For "Convert.ToInt32(s)", ".To" is found at index 7, so reading starts at index
                // 8. The switch labels expect the method name from there, such as "ToInt32".
                int toIndex = _g2979._g2990(expression, ".To");
                switch (_g2389._g2398(expression, toIndex + 1))
                {
                    // A name that isn't listed leaves typeName empty, so control falls through to
                    // the later forms rather than returning.
                    case "ToString": typeName = _g3569(_g212.String); break;
                    case "ToBoolean": typeName = _g3569(_g212.Boolean); break;
                    case "ToDouble": typeName = _g3569(_g212.Double); break;
                    case "ToSingle": typeName = _g3569(_g212.Float); break;
                    case "ToChar": typeName = _g3569(_g212.Char); break;
                    case "ToDateTime": typeName = _g3569(_g212.Date); break;
                    case "ToDecimal": typeName = _g3569(_g212.Decimal); break;
                    case "ToInt32": typeName = _g3569(_g212.Int); break;
                    case "ToInt16": typeName = _g3569(_g212.Short); break;
                    case "ToInt64": typeName = _g3569(_g212.Long); break;
                    case "ToByte": typeName = _g3569(_g212.Byte); break;
                    case "ToSByte": typeName = _g3569(_g212.SByte); break;
                    case "ToUInt32": typeName = _g3569(_g212.UnsignedInt); break;
                    case "ToUInt16": typeName = _g3569(_g212.UnsignedShort); break;
                    case "ToUInt64": typeName = _g3569(_g212.UnsignedLong); break;
                }
                // A recognized conversion counts only if its argument list runs to the end. A call
                // followed by more text, such as a member access, makes the whole method return
                // false.
                if (typeName.Length > 0)
                    return EndsWithCallArguments(expression);
            }
        }

        // This block runs only under its App flag and when ".parse" is present. The prefixes below
        // include the '(' so that only whole method names match.
        if (App.Copyright_LorriVik_g46 && expression.IndexOf('.') > -1 && _g2979._g2990(expression, ".parse") > -1)
        {
            // In this chain and the ones below, the first prefix that matches decides the type.
            if (StartsWithAny(expression, "Boolean.parseBoolean(")) typeName = _g3569(_g212.Boolean);
            else if (StartsWithAny(expression, "Double.parseDouble(")) typeName = _g3569(_g212.Double);
            else if (StartsWithAny(expression, "Float.parseFloat(")) typeName = _g3569(_g212.Float);
            else if (StartsWithAny(expression, "Integer.parseInt(")) typeName = _g3569(_g212.Int);
            else if (StartsWithAny(expression, "Short.parseShort(")) typeName = _g3569(_g212.Short);
            else if (StartsWithAny(expression, "Long.parseLong(")) typeName = _g3569(_g212.Long);
            else if (StartsWithAny(expression, "UInteger.parseUInt(")) typeName = _g3569(_g212.UnsignedInt);
            else if (StartsWithAny(expression, "UShort.parseUShort(")) typeName = _g3569(_g212.UnsignedShort);
            else if (StartsWithAny(expression, "ULong.parseULong(")) typeName = _g3569(_g212.UnsignedLong);
            else if (StartsWithAny(expression, "Byte.parseByte(")) typeName = _g3569(_g212.Byte);
            else if (StartsWithAny(expression, "SByte.parseSByte(")) typeName = _g3569(_g212.SByte);

            if (typeName.Length > 0)
                return EndsWithCallArguments(expression);
        }

        // Each target type accepts both its keyword spelling and its type-name spelling, for
        // example "int.Parse(" and "Int32.Parse(".
        if (expression.IndexOf('.') > -1 && _g2979._g2990(expression, ".Parse") > -1)
        {
            if (StartsWithAny(expression, "bool.Parse(", "Boolean.Parse(")) typeName = _g3569(_g212.Boolean);
            else if (StartsWithAny(expression, "double.Parse(", "Double.Parse(")) typeName = _g3569(_g212.Double);
            else if (StartsWithAny(expression, "float.Parse(", "Single.Parse(")) typeName = _g3569(_g212.Float);
            else if (StartsWithAny(expression, "char.Parse(", "Char.Parse(")) typeName = _g3569(_g212.Char);
            else if (StartsWithAny(expression, "Date.Parse(", "DateTime.Parse(")) typeName = _g3569(_g212.Date);
            else if (StartsWithAny(expression, "decimal.Parse(", "Decimal.Parse(")) typeName = _g3569(_g212.Decimal);
            else if (StartsWithAny(expression, "int.Parse(", "Integer.Parse(", "Int32.Parse(")) typeName = _g3569(_g212.Int);
            else if (StartsWithAny(expression, "short.Parse(", "Short.Parse(", "Int16.Parse(")) typeName = _g3569(_g212.Short);
            else if (StartsWithAny(expression, "long.Parse(", "Long.Parse(", "Int64.Parse(")) typeName = _g3569(_g212.Long);
            else if (StartsWithAny(expression, "byte.Parse(", "Byte.Parse(")) typeName = _g3569(_g212.Byte);
            else if (StartsWithAny(expression, "sbyte.Parse(", "SByte.Parse(")) typeName = _g3569(_g212.SByte);
            else if (StartsWithAny(expression, "uint.Parse(", "UInteger.Parse(", "UInt32.Parse(")) typeName = _g3569(_g212.UnsignedInt);
            else if (StartsWithAny(expression, "ushort.Parse(", "UShort.Parse(", "UInt16.Parse(")) typeName = _g3569(_g212.UnsignedShort);
            else if (StartsWithAny(expression, "ulong.Parse(", "ULong.Parse(", "UInt64.Parse(")) typeName = _g3569(_g212.UnsignedLong);
            else if (App._g45)
            {
                // This inner chain under App._g45 is consulted only after every prefix in the
                // outer chain has failed.
                if (StartsWithAny(expression, "int.Parse(")) typeName = _g3569(_g212.Int);
                else if (StartsWithAny(expression, "short.Parse(")) typeName = _g3569(_g212.Short);
                else if (StartsWithAny(expression, "DorbevoCoreTempLong.Parse(")) typeName = _g3569(_g212.Long);
                else if (StartsWithAny(expression, "DorbevoCoreTempUnsignedChar.Parse(")) typeName = _g3569(_g212.Byte);
                else if (StartsWithAny(expression, "DorbevoCoreTempSignedChar.Parse(")) typeName = _g3569(_g212.SByte);
                else if (StartsWithAny(expression, "DorbevoCoreTempUnsignedInt.Parse(")) typeName = _g3569(_g212.UnsignedInt);
                else if (StartsWithAny(expression, "DorbevoCoreTempUnsignedShort.Parse(")) typeName = _g3569(_g212.UnsignedShort);
                else if (StartsWithAny(expression, "DorbevoCoreTempUnsignedLong.Parse(")) typeName = _g3569(_g212.UnsignedLong);
            }

            // Same end-of-call requirement as the Convert.To case.
            if (typeName.Length > 0)
                return EndsWithCallArguments(expression);
        }

        // Parenthesized cast such as "(int)x". The expression is non-empty here, because the '('
        // check above returned on empty text.
        if (expression[0] == '(')
        {
            // If no matching ')' is found, or the ')' is the last character (for example "(a +
            // b)"), nothing follows to be cast.
            int closeIndex = _g165._g173(expression, 0);
            if (closeIndex == -1 || closeIndex == expression.Length - 1)
                return false;

            // Trailing '*', '&' and spaces are trimmed, so "(char*)p" yields "char" while the
            // pointer marks stay out of the type name.
            string castType = _g165.Copyright_LorriVik_g171(expression, 0, closeIndex).TrimEnd('*', '&', ' ');
            if (castType.Length > 0)
            {
                // Array brackets are removed only for the base-type test: "int[]" is tested as
                // "int".
                string withoutArray = castType[castType.Length - 1] == ']'
                    ? castType.Substring(0, _g165._g178(castType, castType.Length - 1)).TrimEnd()
                    : castType;
                if (withoutArray.Length > 0)
                {
                    // Generic arguments are removed the same way, so "List<int>" is tested as
                    // "List", and _g2389._g2394 must accept that base name.
                    string baseType = withoutArray[withoutArray.Length - 1] == '>'
                        ? withoutArray.Substring(0, _g165.Copyright_LorriVik_g196(withoutArray, withoutArray.Length - 1)).TrimEnd()
                        : withoutArray;
                    if (_g2389._g2394(baseType))
                    {
                        // The operand after the parentheses must come back unchanged from
                        // _g3179._g3243 once trimmed. Otherwise the text is treated as something
                        // other than a plain cast.
                        string operand = expression.Substring(closeIndex + 1).Trim();
                        if (operand != _g3179._g3243(operand, -1, _g3177.None).Trim())
                            return false;
                        // The full castType is split, so array and generic parts still reach
                        // typeArguments and typeSuffix.
                        _g3179._g3219(castType, out typeName, out typeArguments, out typeSuffix);
                        return true;
                    }
                }
            }
        }

        // Both angle-bracket cast prefixes contain '<' and '_', so these checks cheaply skip most
        // expressions.
        if (App._g45 && expression.IndexOf('<') > -1 && expression.IndexOf('_') > -1)
        {
            if (StartsWithAny(expression, "static_cast<", "dynamic_cast<"))
            {
                int openAngle = expression.IndexOf('<');
                int closeAngle = _g165._g195(expression, openAngle);
                // The character right after the closing '>' must be '('. Otherwise, as when the
                // angle search reaches the end of the text, the method returns false.
                if (closeAngle == expression.Length || Copyright_LorriVik_g3001._g3070(expression, closeAngle + 1) != '(')
                    return false;
                // The parenthesized operand must close at the last character. Any trailing text
                // rejects the cast.
                int openParen = expression.IndexOf('(', closeAngle + 1);
                if (openParen == -1 || _g165._g173(expression, openParen) != expression.Length - 1)
                    return false;
                // The type is taken from inside the angle brackets with trailing '*' and spaces
                // trimmed, so "static_cast<Foo*>(p)" yields "Foo".
                _g3179._g3219(_g165.Copyright_LorriVik_g171(expression, openAngle, closeAngle).TrimEnd('*', ' '), out typeName, out typeArguments, out typeSuffix);
                return true;
            }
        }

        if (App._g49)
        {
            // These conversions take the type as their second argument, as in "CType(x, Integer)".
            if (StartsWithAny(expression, "CType(", "DirectCast(", "TryCast(", "CTypeDynamic("))
            {
                int openParen = expression.IndexOf('(');
                if (openParen == -1)
                    return false;
                // As with the other call forms, the call must close at the last character.
                int closeParen = _g165._g173(expression, openParen);
                if (closeParen != expression.Length - 1)
                    return false;
                string arguments = _g165.Copyright_LorriVik_g171(expression, openParen, closeParen);
                if (arguments.Length > 0)
                {
                    // The type comes from the second part only when the split yields exactly two
                    // parts. Otherwise none of the single-argument prefixes below match these
                    // names, so the method ends up returning false.
                    string[] parts = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(arguments, ',', false);
                    if (parts.Length == 2)
                    {
                        _g3179._g3219(parts[1].Trim(), out typeName, out typeArguments, out typeSuffix);
                        return true;
                    }
                }
            }

            // Single-argument conversion keywords, each mapped to one fixed built-in type through
            // _g3569.
            if (StartsWithAny(expression, "CStr(")) typeName = _g3569(_g212.String);
            else if (StartsWithAny(expression, "CObj(")) typeName = _g3569(_g212.Object);
            else if (StartsWithAny(expression, "CBool(")) typeName = _g3569(_g212.Boolean);
            else if (StartsWithAny(expression, "CDbl(")) typeName = _g3569(_g212.Double);
            else if (StartsWithAny(expression, "CSng(")) typeName = _g3569(_g212.Float);
            else if (StartsWithAny(expression, "CChar(")) typeName = _g3569(_g212.Char);
            else if (StartsWithAny(expression, "CDate(")) typeName = _g3569(_g212.Date);
            else if (StartsWithAny(expression, "CDec(")) typeName = _g3569(_g212.Decimal);
            else if (StartsWithAny(expression, "CInt(")) typeName = _g3569(_g212.Int);
            else if (StartsWithAny(expression, "CShort(")) typeName = _g3569(_g212.Short);
            else if (StartsWithAny(expression, "CLng(")) typeName = _g3569(_g212.Long);
            else if (StartsWithAny(expression, "CByte(")) typeName = _g3569(_g212.Byte);
            else if (StartsWithAny(expression, "CSByte(")) typeName = _g3569(_g212.SByte);
            else if (StartsWithAny(expression, "CUInt(")) typeName = _g3569(_g212.UnsignedInt);
            else if (StartsWithAny(expression, "CUShort(")) typeName = _g3569(_g212.UnsignedShort);
            else if (StartsWithAny(expression, "CULng(")) typeName = _g3569(_g212.UnsignedLong);

            if (typeName.Length > 0)
                return EndsWithCallArguments(expression);
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first prefix that _g2979._g2985 accepts. An empty prefix list gives
    /// false.
    /// </summary>
    private static bool StartsWithAny(string expression, params string[] prefixes)
    {
        foreach (string prefix in prefixes)
        {
            if (_g2979._g2985(expression, prefix))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the first '(' in the text, so true means the call opened there closes exactly at the
    /// last character.
    /// </summary>
    private static bool EndsWithCallArguments(string expression)
    {
        int openParen = expression.IndexOf('(');
        if (openParen == -1)
            return false;
        return _g165._g173(expression, openParen) == expression.Length - 1;
    }

    /// <summary>
    /// Under the matching App flags, dotted names with a "System." or "java." prefix are returned
    /// unchanged without a lookup. Any other name goes to _g4084._g3984._g3105 with scopeId. A hit
    /// returns the matched entry's _g797, and a miss returns the input unchanged.
    /// </summary>
    public static string ResolveTypeName(string typeName, int scopeId)
    {
        if (typeName.IndexOf('.') > -1)
        {
            if ((App._g52 || App._g49) && _g2979._g2985(typeName, "System."))
                return typeName;
            if (App.Copyright_LorriVik_g51 && _g2979._g2985(typeName, "java."))
                return typeName;
        }

        _g4022 match;
        if (_g4084._g3984._g3105(typeName, scopeId, out match))
            return match._g797;
        return typeName;
    }

    /// <summary>
    /// An empty name returns default(T). Only the query is normalized before the direct key lookup,
    /// while keys are normalized inside each loop.
    /// </summary>
    public static T FindMatch<T>(string typeName, Dictionary<string, T> candidates)
    {
        if (typeName.Length == 0)
            return default(T);

        NormalizeName(ref typeName);

        T value;
        if (candidates.TryGetValue(typeName, out value))
            return value;

        // Each pass scans every key before the next, looser pass begins, so a stricter match
        // anywhere beats a looser one. Within a pass, the first key in the dictionary's
        // enumeration order wins.
        foreach (string key in candidates.Keys)
        {
            string candidate = key;
            NormalizeCandidate(ref candidate);
            if (MatchesWithNamespace(typeName, candidate, _g3983._g3984._g2797))
                return candidates[key];
        }

        foreach (string key in candidates.Keys)
        {
            string candidate = key;
            NormalizeCandidate(ref candidate);
            if (_g3609(typeName, candidate, _g3983._g3984._g2782))
                return candidates[key];
        }

        foreach (string key in candidates.Keys)
        {
            string candidate = key;
            NormalizeCandidate(ref candidate);
            if (_g3608(typeName, candidate, _g787.Copyright_LorriVik_g806))
                return candidates[key];
        }

        return default(T);
    }

    /// <summary>
    /// Items whose _g362 differs from scopeId are skipped, unless scopeId is -1, which accepts
    /// every item.
    /// </summary>
    public static T FindMatch<T>(string typeName, int scopeId, List<T> candidates) where T : Copyright_LorriVik_g3766
    {
        if (typeName.Length == 0)
            return default(T);

        NormalizeName(ref typeName);

        // The first pass is plain equality, or the comparison _g3030 when App._g40 is set. The
        // later passes mirror the dictionary overload, and the first item to pass wins.
        foreach (T item in candidates)
        {
            if (scopeId == -1 || item._g362 == scopeId)
            {
                string candidate = item._g797;
                NormalizeCandidate(ref candidate);
                if (App._g40)
                {
                    if (Copyright_LorriVik_g3001._g3030(typeName, candidate))
                        return item;
                }
                else if (typeName == candidate)
                {
                    return item;
                }
            }
        }

        foreach (T item in candidates)
        {
            if (scopeId == -1 || item._g362 == scopeId)
            {
                string candidate = item._g797;
                NormalizeCandidate(ref candidate);
                if (MatchesWithNamespace(typeName, candidate, _g3983._g3984._g2797))
                    return item;
            }
        }

        foreach (T item in candidates)
        {
            if (scopeId == -1 || item._g362 == scopeId)
            {
                string candidate = item._g797;
                NormalizeCandidate(ref candidate);
                if (_g3609(typeName, candidate, _g3983._g3984._g2782))
                    return item;
            }
        }

        foreach (T item in candidates)
        {
            if (scopeId == -1 || item._g362 == scopeId)
            {
                string candidate = item._g797;
                NormalizeCandidate(ref candidate);
                if (_g3608(typeName, candidate, _g787.Copyright_LorriVik_g806))
                    return item;
            }
        }

        return default(T);
    }

    /// <summary>
    /// "::" and "-&gt;" become ".", so "A::B" is compared as "A.B". The leading
    /// "DorbevoGlobalScope." is removed, so "DorbevoGlobalScope.Foo" becomes "Foo".
    /// </summary>
    private static void NormalizeName(ref string name)
    {
        if (App._g50)
            name = name.Replace("::", ".").Replace("->", ".");

        if (!App._g42 && name.IndexOf('.') > -1 && name.Length > "DorbevoGlobalScope".Length && _g2979._g2985(name, "DorbevoGlobalScope."))
            name = name.Substring("DorbevoGlobalScope.".Length);
    }

    /// <summary>
    /// Applies the same steps as NormalizeName to the candidate side. Both sides must end up in the
    /// same form, or equal names written with "::" on one side only would not compare equal.
    /// </summary>
    private static void NormalizeCandidate(ref string name)
    {
        if (App._g50)
            name = name.Replace("::", ".").Replace("->", ".");

        if (!App._g42 && name.IndexOf('.') > -1 && name.Length > "DorbevoGlobalScope".Length && _g2979._g2985(name, "DorbevoGlobalScope."))
            name = name.Substring("DorbevoGlobalScope.".Length);
    }

    /// <summary>
    /// Runs the same comparison ladder as the list overload of FindMatch, but for a single pair and
    /// with no scope filter.
    /// </summary>
    public static bool TypeNamesMatch(string name, string candidate)
    {
        NormalizeName(ref name);
        NormalizeCandidate(ref candidate);

        if (App._g40 ? Copyright_LorriVik_g3001._g3030(name, candidate) : name == candidate)
            return true;
        if (MatchesWithNamespace(name, candidate, _g3983._g3984._g2797))
            return true;
        if (_g3609(name, candidate, _g3983._g3984._g2782))
            return true;
        if (_g3608(name, candidate, _g787.Copyright_LorriVik_g806))
            return true;
        return false;
    }

    /// <summary>
    /// _g3564 returning default(_g212) counts as "not built in", so two unrecognized names never
    /// match each other here.
    /// </summary>
    private static bool SameBuiltInType(string first, string second)
    {
        _g212 type = _g3564(first);
        return type != default(_g212) && _g3564(second) == type;
    }

    /// <summary>
    /// When App._g42 is set and excludedPrefix is not null, a qualified name that passes the _g2985
    /// test with excludedPrefix + "." is rejected before the final test with "." + candidate.
    /// Passing null skips that rejection.
    /// </summary>
    private static bool MatchesQualified(string qualified, string candidate, string excludedPrefix)
    {
        if (App._g40)
        {
            return Copyright_LorriVik_g3001._g3030(qualified, candidate)
                || Copyright_LorriVik_g3001._g3032(qualified, -1, "." + candidate, false, false, false);
        }

        if (qualified == candidate)
            return true;
        if (App._g42 && excludedPrefix != null && _g2979._g2985(qualified, excludedPrefix + "."))
            return false;
        return _g2979._g2987(qualified, "." + candidate);
    }

    /// <summary>
    /// The namespace-based checks run only when candidate is at least as long as name. In every
    /// case, the built-in type comparison at the end is the fallback.
    /// </summary>
    private static bool MatchesWithNamespace(string name, string candidate, string currentNamespace)
    {
        if (candidate.Length >= name.Length)
        {
            if (App._g42 && candidate.IndexOf('.') > -1 && candidate == "java.lang." + name)
                return true;

            // With an empty name, a match means candidate is the current namespace itself or one
            // of its leading segments.
            if (name.Length == 0)
            {
                if (App._g40)
                {
                    if (Copyright_LorriVik_g3001._g3030(currentNamespace, candidate))
                        return true;
                    if (currentNamespace.IndexOf('.') > -1 && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(currentNamespace, 0, candidate + ".", false, false, false))
                        return true;
                }
                else
                {
                    if (currentNamespace == candidate)
                        return true;
                    if (currentNamespace.IndexOf('.') > -1 && _g2979._g2985(currentNamespace, candidate + "."))
                        return true;
                }
            }
            else if (currentNamespace.Length == 0)
            {
                if (App._g40)
                {
                    if (name.IndexOf('.') > -1 && Copyright_LorriVik_g3001._g3032(name, -1, "." + candidate, false, false, false))
                        return true;
                }
                else if (name.IndexOf('.') > -1 && _g2979._g2987(name, "." + candidate))
                {
                    return true;
                }
            }
            else if (currentNamespace.IndexOf('.') > -1)
            {
                // For a dotted namespace, the segments are walked, and each is tried as a
                // qualifier placed before name.
                string[] segments;
                string rootNamespace = "";
                if (App._g42)
                {
                    rootNamespace = _g3983._g3984._g2794;
                    if (rootNamespace.Length > 0)
                    {
                        string subNamespace = _g3983._g3984._g2789;
                        if (subNamespace.Length > 0)
                        {
                            // Dots in the root namespace become '*' before the split and are
                            // restored afterwards, so the root stays one segment. Root "a.b" with
                            // sub "c.d" gives "a*b.c.d", then ["a*b","c","d"], and then
                            // ["a.b","c","d"].
                            segments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(rootNamespace.Replace('.', '*') + "." + subNamespace, '.', false);
                            segments[0] = segments[0].Replace('*', '.');
                        }
                        else
                        {
                            segments = new string[] { rootNamespace };
                        }
                    }
                    else
                    {
                        segments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(currentNamespace, '.', false);
                    }
                }
                else
                {
                    segments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(currentNamespace, '.', false);
                }

                string prefix = "";
                // For namespace "a.b.c" and name "b.X", where the segment test holds only for "b",
                // the forms tried in order are "a.b.X", "a.b.X" again, "a.b.b.X" and "a.b.c.b.X".
                for (int i = 0; i < segments.Length; i++)
                {
                    bool startsWithSegment = App._g40
                        ? Copyright_LorriVik_g3001._g3030(name, segments[i]) || name.IndexOf('.') > -1 && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(name, 0, segments[i] + ".", false, false, false)
                        : name == segments[i] || name.IndexOf('.') > -1 && _g2979._g2985(name, segments[i] + ".");

                    if (startsWithSegment)
                    {
                        if (MatchesQualified(prefix + name, candidate, rootNamespace))
                            return true;

                        // The last segment never grows the prefix when it matches, because nothing
                        // follows it to try.
                        if (i < segments.Length - 1)
                        {
                            prefix = prefix + segments[i] + ".";
                            if (MatchesQualified(prefix + name, candidate, rootNamespace))
                                return true;
                        }
                    }
                    else
                    {
                        prefix = prefix + segments[i] + ".";
                        if (MatchesQualified(prefix + name, candidate, null))
                            return true;
                    }
                }
            }
            else
            {
                if (App._g40 && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(name, 0, currentNamespace + ".", false, false, false) && Copyright_LorriVik_g3001._g3032(name, -1, "." + candidate, false, false, false))
                    return true;
                if (!App._g40 && _g2979._g2985(name, currentNamespace + ".") && _g2979._g2987(name, "." + candidate))
                    return true;
                if (MatchesQualified(currentNamespace + "." + name, candidate, null))
                    return true;
            }
        }

        // An empty name never reaches the built-in comparison, so it matches only through the
        // namespace cases above.
        return name.Length > 0 && SameBuiltInType(name, candidate);
    }
}
