using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Windows.Forms;

internal static partial class _g3489
{
    /// <summary>
    /// Appends the name lists for each language flag that is set; it never clears them first. The
    /// readers test "." plus each name as a suffix, so each entry is a bare member name or a dotted
    /// call path.
    /// </summary>
    private static void Copyright_LorriVik_g3531()
    {
        if (_g3528)
        {
            // Name and Text go to _g3508, which _g3543 reads as string properties; Enabled and
            // Visible go to the list _g3540 reads as boolean properties.
            _g3508.Add("Name");
            _g3508.Add("Text");
            Copyright_LorriVik_g3511.Add("Enabled");
            Copyright_LorriVik_g3511.Add("Visible");
            Copyright_LorriVik_g3506.Add("Capacity");
            Copyright_LorriVik_g3506.Add("Count");
            Copyright_LorriVik_g3506.Add("Length");
            Copyright_LorriVik_g3506.Add("Index");
            Copyright_LorriVik_g3506.Add("Width");
            Copyright_LorriVik_g3506.Add("Height");
        }
        if (App.DestinationIsPython)
        {
            _g3510.Add("str");
        }
        if (_g3528)
        {
            // _g3510 holds string methods called with arguments, read by _g3543 and _g3537.
            _g3510.Add("Substring");
            _g3510.Add("Trim");
            _g3510.Add("TrimEnd");
            _g3510.Add("TrimStart");
            _g3510.Add("ToString");
        }
        if (App.DestinationIsPython)
        {
            _g3507.Add(new _g3524("int", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("len", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("find", PrimitiveType.Int, isProperty: true));
            _g3507.Add(new _g3524("rfind", PrimitiveType.Int, isProperty: true));
        }
        if (_g3528)
        {
            _g3507.Add(new _g3524("Count", PrimitiveType.Int, isProperty: true));
            _g3507.Add(new _g3524("ToInt16", PrimitiveType.Short, isProperty: true));
            _g3507.Add(new _g3524("ToInt32", PrimitiveType.Int, isProperty: true));
            _g3507.Add(new _g3524("ToInt64", PrimitiveType.Long, isProperty: true));
            _g3507.Add(new _g3524("ToUInt16", PrimitiveType.UnsignedShort, isProperty: true));
            _g3507.Add(new _g3524("ToUInt32", PrimitiveType.UnsignedInt, isProperty: true));
            _g3507.Add(new _g3524("ToUInt64", PrimitiveType.UnsignedLong, isProperty: true));
            _g3507.Add(new _g3524("IndexOf", PrimitiveType.Int, isProperty: true));
            _g3507.Add(new _g3524("IndexOfAny", PrimitiveType.Int, isProperty: true));
            _g3507.Add(new _g3524("LastIndexOf", PrimitiveType.Int, isProperty: true));
            _g3507.Add(new _g3524("LastIndexOfAny", PrimitiveType.Int, isProperty: true));
        }
        if (App.SourceIsVB)
        {
            _g3507.Add(new _g3524("Asc", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("AscW", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("Len", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("InStr", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("InStrRev", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("LBound", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("UBound", PrimitiveType.Int, isProperty: false));
        }
        if (App.DestinationIsPython)
        {
            _g3509.Add("casefold");
            _g3509.Add("lstrip");
            _g3509.Add("rstrip");
            _g3509.Add("strip");
            _g3509.Add("upper");
        }
        if (_g3528)
        {
            _g3509.Add("Trim");
            _g3509.Add("TrimEnd");
            _g3509.Add("TrimStart");
            _g3509.Add("ToUpper");
            _g3509.Add("ToLower");
            _g3509.Add("ToString");
        }
        if (App.DestinationIsPython)
        {
            // _g3512 holds boolean methods; _g3540 matches them only when called with arguments.
            _g3512.Add("endswith");
            _g3512.Add("isalpha");
            _g3512.Add("isalnum");
            _g3512.Add("isdigit");
            _g3512.Add("islower");
            _g3512.Add("isspace");
            _g3512.Add("isupper");
            _g3512.Add("startswith");
        }
        if (_g3528)
        {
            _g3512.Add("Contains");
            _g3512.Add("Equals");
            _g3512.Add("Exists");
            _g3512.Add("StartsWith");
            _g3512.Add("EndsWith");
            _g3512.Add("ToBoolean");
        }
        if (App.DestinationIsCPlus)
        {
            _g3507.Add(new _g3524("std.stoi", PrimitiveType.Int, isProperty: false));
            _g3507.Add(new _g3524("std.stoll", PrimitiveType.Long, isProperty: false));
            _g3507.Add(new _g3524("std.stoul", PrimitiveType.UnsignedInt, isProperty: false));
            _g3507.Add(new _g3524("std.stoull", PrimitiveType.UnsignedLong, isProperty: false));
        }
        if (App.ConvertJavaToCSharp)
        {
            _g3507.Add(new _g3524("DateTimeHelperClass.CurrentUnixTimeMillis", PrimitiveType.Long, isProperty: false));
        }
        if (App.ConvertCSharpToCPlus || App.ConvertToCSharp)
        {
            _g3507.Add(new _g3524("length", PrimitiveType.Int, isProperty: true));
            _g3507.Add(new _g3524("size", PrimitiveType.Int, isProperty: true));
        }
        // Everything below this return is registered only when the flag tested here is set.
        // Entries for any other language must be added above this line, or they are never
        // registered.
        if (!App.InvolvesJava)
        {
            return;
        }
        // substring goes into both string method lists, so the call counts as a string with or
        // without arguments.
        Copyright_LorriVik_g3506.Add("length");
        _g3507.Add(new _g3524("length", PrimitiveType.Int, isProperty: true));
        _g3507.Add(new _g3524("size", PrimitiveType.Int, isProperty: true));
        _g3507.Add(new _g3524("getLength", PrimitiveType.Int, isProperty: true));
        _g3507.Add(new _g3524("Integer.valueOf", PrimitiveType.Int, isProperty: false));
        _g3507.Add(new _g3524("Short.valueOf", PrimitiveType.Short, isProperty: false));
        _g3507.Add(new _g3524("Long.valueOf", PrimitiveType.Long, isProperty: false));
        _g3507.Add(new _g3524("parseInt", PrimitiveType.Int, isProperty: true));
        _g3507.Add(new _g3524("parseShort", PrimitiveType.Short, isProperty: true));
        _g3507.Add(new _g3524("parseLong", PrimitiveType.Long, isProperty: true));
        // The unsigned parse names are added only when this second flag is set as well.
        if (App.DestinationIsJava)
        {
            _g3507.Add(new _g3524("parseUInt", PrimitiveType.UnsignedInt, isProperty: true));
            _g3507.Add(new _g3524("parseUShort", PrimitiveType.UnsignedShort, isProperty: true));
            _g3507.Add(new _g3524("parseULong", PrimitiveType.UnsignedLong, isProperty: true));
        }
        _g3507.Add(new _g3524("indexOf", PrimitiveType.Int, isProperty: true));
        _g3507.Add(new _g3524("lastIndexOf", PrimitiveType.Int, isProperty: true));
        _g3509.Add("trim");
        _g3509.Add("toLowerCase");
        _g3509.Add("toUpperCase");
        _g3509.Add("toString");
        _g3509.Add("substring");
        _g3510.Add("substring");
        _g3512.Add("contains");
        _g3512.Add("equals");
        _g3512.Add("exists");
        _g3512.Add("startsWith");
        _g3512.Add("endsWith");
    }

    /// <summary>
    /// These are read-only views over the same lists, so entries the filling method adds later show
    /// through.
    /// </summary>
    public static IReadOnlyList<string> _g3532 => _g3508;

    public static IReadOnlyList<string> _g3533 => _g3509;

    public static IReadOnlyList<string> _g3534 => _g3510;

    public static bool _g3535(string expression)
    {
        return _g3513.Contains(expression);
    }

    public static bool Copyright_LorriVik_g3536(string expression)
    {
        // The parse runs with negation and the false form both disallowed. A character needs the
        // parsed type to map to Char with no modifiers and no suffix left over.
        if (_g3120(expression, out var result, out var modifiers, out var suffix, permitNegation: false, permitFalse: false) && _g3564(result) == PrimitiveType.Char && modifiers.Length == 0 && suffix.Length == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decides whether an expression yields one character. The tests run in this order, and the
    /// first hit wins: a literal, a Chr or ChrW call, indexing of a string, a ControlChars member,
    /// .Chars or .charAt, then a char ToUpper or ToLower call.
    /// </summary>
    private static bool _g3537(string expression)
    {
        if (StringUtils._g3033(expression))
        {
            return true;
        }
        if (App.InvolvesVB)
        {
            if (StringUtils._g3034(expression))
            {
                return true;
            }
            // Case must match under App._g40 and is ignored otherwise. The qualified forms need a
            // '.' and must be strictly longer than the qualified name, so the name alone does not
            // count.
            if (StringUtils.Copyright_LorriVik_g3031(expression, 0, "ChrW", sentenceCase: false, permitEqualSign: false, ignoreCase: !App.SourceIsVB) || (expression.IndexOf('.') > -1 && expression.Length > "Microsoft.VisualBasic.Strings.ChrW".Length && StringUtils.Copyright_LorriVik_g3031(expression, 0, "Microsoft.VisualBasic.Strings.ChrW", sentenceCase: false, permitEqualSign: false, !App.SourceIsVB)) || (StringUtils.Copyright_LorriVik_g3031(expression, 0, "Chr", sentenceCase: false, permitEqualSign: false, !App.SourceIsVB) || (expression.IndexOf('.') > -1 && expression.Length > "Microsoft.VisualBasic.Strings.Chr".Length && StringUtils.Copyright_LorriVik_g3031(expression, 0, "Microsoft.VisualBasic.Strings.Chr", sentenceCase: false, permitEqualSign: false, !App.SourceIsVB))))
            {
                return true;
            }
        }
        if (StringUtils._g2984(expression, ']') || (App.SourceIsVB && StringUtils._g2984(expression, ')')))
        {
            // num marks where the final bracket group opens. A value of 0 or less is refused,
            // since the indexed text before it would be empty.
            int num = _g165._g178(expression, expression.Length - 1);
            if (num > 0)
            {
                // p is the indexed operand; only a string operand makes the indexing yield a
                // character.
                string p = expression.Substring(0, num).TrimEnd();
                if (_g3542(p))
                {
                    // With App._g40 a trailing "(...)" can be an index or a call. If the text
                    // before it ends in a _g3509 name, the brackets are that call's argument list
                    // and the result is a whole string, not one character, so the match is
                    // refused.
                    if (App.SourceIsVB)
                    {
                        foreach (string item in _g3509)
                        {
                            if (StringUtils._g3032(p, -1, "." + item, sentenceCase: false, ignoreCase: false, permitEqualSign: false))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
        }
        if (expression.IndexOf('.') > -1)
        {
            if (App.SourceIsVB && expression.Length > "Microsoft.VisualBasic.ControlChars.".Length)
            {
                // A ControlChars member followed by .ToString() is a string. It is refused before
                // the prefix test below would call it a character.
                if (StringUtils._g2987(expression, ".ToString()"))
                {
                    return false;
                }
                // CrLf and NewLine hold two characters, so they are strings, and _g3542 reports
                // them as such. Every other ControlChars member counts as a character.
                if (StringUtils.Copyright_LorriVik_g3031(expression, 0, "Microsoft.VisualBasic.ControlChars.", sentenceCase: false, permitEqualSign: false, ignoreCase: false) && !StringUtils._g3030(expression, "Microsoft.VisualBasic.ControlChars.CrLf") && !StringUtils._g3030(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
                {
                    return true;
                }
            }
            if (App.InvolvesVB && expression[expression.Length - 1] == ']')
            {
                int num2 = _g165._g178(expression, expression.Length - 1);
                // num2 - 1 is the last position before the opening bracket, so ".Chars" must end
                // exactly there.
                if (num2 > -1 && StringUtils._g3032(expression, num2 - 1, ".Chars", ignoreCase: true, sentenceCase: true, permitEqualSign: true))
                {
                    return true;
                }
            }
            if (expression[expression.Length - 1] == ')')
            {
                int num3 = _g165._g178(expression, expression.Length - 1);
                if (num3 > -1)
                {
                    if (App.InvolvesJava && StringUtils._g3032(expression, num3 - 1, ".charAt", ignoreCase: true, sentenceCase: true, permitEqualSign: true))
                    {
                        return true;
                    }
                    if (App.InvolvesVB && StringUtils._g3032(expression, num3 - 1, ".Chars", ignoreCase: true, sentenceCase: true, permitEqualSign: true))
                    {
                        return true;
                    }
                }
                if (_g3528 && expression.IndexOf('(') > -1)
                {
                    bool flag = false;
                    if (StringUtils._g2985(expression, "System.Char.ToUpper(") || StringUtils._g2985(expression, "System.Char.ToLower("))
                    {
                        flag = true;
                    }
                    else if (StringUtils._g2985(expression, "char.ToUpper(") || StringUtils._g2985(expression, "char.ToLower("))
                    {
                        flag = true;
                    }
                    else if (StringUtils._g2985(expression, "Char.ToUpper(") || StringUtils._g2985(expression, "Char.ToLower(") || StringUtils._g2985(expression, "Character.ToUpper(") || StringUtils._g2985(expression, "Character.ToLower("))
                    {
                        flag = true;
                    }
                    if (flag)
                    {
                        int n = expression.IndexOf('(');
                        // The bracket opened after the method name must close at the last
                        // character. "char.ToUpper(c) + s" fails this test and is not taken as a
                        // character.
                        if (_g165._g173(expression, n) == expression.Length - 1)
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
    /// Removes brackets that _g3252 accepts as enclosing the whole expression, and repeats so
    /// nested pairs go too. Under App._g45 a leading '*' and spaces are dropped after each pass.
    /// For example, "(*(x))" ends as "x" when each wrapped form is accepted.
    /// </summary>
    private static void _g3538(ref string expression)
    {
        while (_g3179._g3252(expression))
        {
            expression = expression.Substring(1, expression.Length - 2).Trim();
            if (App.DestinationIsCPlus && StringUtils._g2983(expression, '*'))
            {
                expression = expression.TrimStart('*', ' ');
            }
        }
    }

    /// <summary>
    /// Decides whether an expression is boolean. It checks for a leading '!', Is... calls, and type
    /// tests, membership and comparisons at top level. Each search loop restarts one past its last
    /// hit.
    /// </summary>
    private static bool _g3539(string expression, bool ignoreOperators)
    {
        // Expects a non-empty expression; index 0 is read without a length check.
        if (expression[0] == '!')
        {
            return true;
        }
        if (App.SourceIsVB && (StringUtils._g2985(expression, "IsNothing(") || StringUtils._g2985(expression, "IsDBNull(") || StringUtils._g2985(expression, "IsNumeric(") || StringUtils._g2985(expression, "IsError(") || StringUtils._g2985(expression, "IsDate(") || StringUtils._g2985(expression, "IsArray(") || StringUtils._g2985(expression, "IsReference(")))
        {
            return true;
        }
        if (!ignoreOperators)
        {
            if (App.InvolvesVB && StringUtils._g2985(expression, "TypeOf "))
            {
                return true;
            }
            if (App.InvolvesCSharp || App.DestinationIsPython)
            {
                int num = -1;
                // The search loops run while the hit index is above 0, so a word at position 0
                // ends the search: a binary operator needs a left operand. A hit at the last
                // character has no right operand and is skipped.
                while ((num = StringUtils._g3054(expression, "is", num + 1, sentenceCase: false)) > 0)
                {
                    if (num >= expression.Length - 1)
                    {
                        continue;
                    }
                    int num2 = expression.IndexOf('?', num + 1);
                    // A hit counts only when three things hold. No '?' may follow outside round
                    // brackets, because otherwise the comparison is the condition of a ?: and the
                    // whole yields its branches. The operator itself must not sit inside round
                    // brackets. Under App._g48, no "else" may be found from the operator on, since
                    // that marks a conditional expression.
                    if ((num2 <= -1 || _g165._g184(expression, num2, BracketType.Round)) && !_g165._g184(expression, num, BracketType.Round) && (!App.DestinationIsPython || StringUtils._g3055(expression, "else", num, sentenceCase: true) == -1))
                    {
                        return true;
                    }
                }
            }
            if (App.InvolvesJava)
            {
                int num3 = -1;
                while ((num3 = StringUtils._g3054(expression, "instanceof", num3 + 1, sentenceCase: false)) > 0)
                {
                    if (num3 >= expression.Length - 1)
                    {
                        continue;
                    }
                    int num4 = expression.IndexOf('?', num3 + 1);
                    if ((num4 <= -1 || _g165._g184(expression, num4, BracketType.Round)) && !_g165._g184(expression, num3, BracketType.Round))
                    {
                        return true;
                    }
                }
            }
            if (App.DestinationIsPython && StringUtils._g2985(expression, "isinstance("))
            {
                return true;
            }
            if (App.ConvertCSharpToVB)
            {
                int num5 = -1;
                while ((num5 = StringUtils._g3054(expression, "is @not", num5 + 1, sentenceCase: false)) > 0)
                {
                    if (num5 >= expression.Length - 1)
                    {
                        continue;
                    }
                    int index = expression.IndexOf('?', num5 + 1);
                    if ((index <= -1 || _g165._g184(expression, index, BracketType.Round)) && !_g165._g184(expression, num5, BracketType.Round))
                    {
                        return true;
                    }
                }
            }
            else if (App.InvolvesCSharp || App.DestinationIsPython)
            {
                int num6 = -1;
                while ((num6 = StringUtils._g3054(expression, "is not", num6 + 1, sentenceCase: false)) > 0)
                {
                    if (num6 >= expression.Length - 1)
                    {
                        continue;
                    }
                    int num7 = expression.IndexOf('?', num6 + 1);
                    if ((num7 <= -1 || _g165._g184(expression, num7, BracketType.Round)) && !_g165._g184(expression, num6, BracketType.Round) && (!App.DestinationIsPython || StringUtils._g3055(expression, "else", num6, sentenceCase: true) == -1))
                    {
                        return true;
                    }
                }
            }
            if (App.DestinationIsPython)
            {
                int num8 = -1;
                while ((num8 = StringUtils._g3054(expression, "in", num8 + 1, sentenceCase: false)) > 0)
                {
                    if (num8 >= expression.Length - 1)
                    {
                        continue;
                    }
                    int num9 = expression.IndexOf('?', num8 + 1);
                    if ((num9 <= -1 || _g165._g184(expression, num9, BracketType.Round)) && !_g165._g184(expression, num8, BracketType.Round) && StringUtils._g3055(expression, "else", num8, sentenceCase: true) == -1)
                    {
                        return true;
                    }
                }
            }
            if (App.InvolvesVB)
            {
                int num10 = -1;
                while ((num10 = StringUtils._g3054(expression, "Is", num10 + 1, sentenceCase: false)) > 0)
                {
                    if (num10 >= expression.Length - 1)
                    {
                        continue;
                    }
                    int num11 = expression.IndexOf('?', num10 + 1);
                    if ((num11 <= -1 || _g165._g184(expression, num11, BracketType.Round)) && !_g165._g184(expression, num10, BracketType.Round))
                    {
                        return true;
                    }
                }
                num10 = -1;
                while ((num10 = StringUtils._g3054(expression, "IsNot", num10 + 1, sentenceCase: false)) > 0)
                {
                    if (num10 >= expression.Length - 1)
                    {
                        continue;
                    }
                    int num12 = expression.IndexOf('?', num10 + 1);
                    if ((num12 <= -1 || _g165._g184(expression, num12, BracketType.Round)) && !_g165._g184(expression, num10, BracketType.Round))
                    {
                        return true;
                    }
                }
            }
            if (App.SourceIsVB)
            {
                int num13 = -1;
                while ((num13 = StringUtils._g3054(expression, '=', num13 + 1)) > 0)
                {
                    // ':=' and '=>' contain '=' but are not comparisons, and an '=' inside curly
                    // braces is passed over too. Reading num13 - 1 stays in range because the loop
                    // only runs for indexes above 0.
                    if (num13 >= expression.Length - 1 || expression[num13 - 1] == ':' || expression[num13 + 1] == '>')
                    {
                        continue;
                    }
                    int num14 = expression.IndexOf('?', num13 + 1);
                    if ((num14 <= -1 || _g165._g184(expression, num14, BracketType.Round)) && !_g165._g184(expression, num13, BracketType.Round) && !_g165._g184(expression, num13, BracketType.Curly))
                    {
                        return true;
                    }
                }
            }
            else
            {
                int num15 = -1;
                while ((num15 = StringUtils._g3054(expression, "==", num15 + 1, sentenceCase: false)) > 0)
                {
                    if (num15 >= expression.Length - 1)
                    {
                        continue;
                    }
                    int num16 = expression.IndexOf('?', num15 + 1);
                    if ((num16 <= -1 || _g165._g184(expression, num16, BracketType.Round)) && !_g165._g184(expression, num15, BracketType.Round))
                    {
                        return true;
                    }
                }
                num15 = -1;
                while ((num15 = StringUtils._g3054(expression, "!=", num15 + 1, sentenceCase: false)) > 0)
                {
                    if (num15 >= expression.Length - 1)
                    {
                        continue;
                    }
                    int num17 = expression.IndexOf('?', num15 + 1);
                    if ((num17 <= -1 || _g165._g184(expression, num17, BracketType.Round)) && !_g165._g184(expression, num15, BracketType.Round))
                    {
                        return true;
                    }
                }
            }
            int num18 = -1;
            while ((num18 = StringUtils._g3054(expression, '<', num18 + 1)) > 0)
            {
                if (num18 >= expression.Length - 1)
                {
                    continue;
                }
                // The first '<' of a '<<' pair is a shift, not a comparison. Stepping one further
                // makes the next search start after the pair, so the second '<' is not read on its
                // own.
                if (expression[num18 + 1] == '<')
                {
                    num18++;
                    continue;
                }
                int num19 = expression.IndexOf('?', num18 + 1);
                if ((num19 <= -1 || _g165._g184(expression, num19, BracketType.Round)) && !_g165._g184(expression, num18, BracketType.Round) && _g165._g195(expression, num18) == -1)
                {
                    return true;
                }
            }
            int num20 = -1;
            while ((num20 = StringUtils._g3054(expression, '>', num20 + 1)) > 0)
            {
                if (num20 >= expression.Length - 1)
                {
                    continue;
                }
                if (expression[num20 + 1] == '>')
                {
                    num20++;
                    continue;
                }
                // '=>' and '->' end in '>' but are not comparisons.
                if (expression[num20 - 1] == '=' || expression[num20 - 1] == '-')
                {
                    continue;
                }
                int num21 = expression.IndexOf('?', num20 + 1);
                if ((num21 <= -1 || _g165._g184(expression, num21, BracketType.Round)) && !_g165._g184(expression, num20, BracketType.Round) && _g165.Copyright_LorriVik_g196(expression, num20) == -1)
                {
                    return true;
                }
            }
        }
        // This test is reached also when ignoreOperators is set; in that case only the leading
        // '!', the Is... calls and this test apply.
        if (StringUtils._g3035(expression))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A boolean from a member ending: either a _g3512 method called with arguments, or a property
    /// name from the boolean property list. Empty input or an expression without '.' gives false.
    /// </summary>
    private static bool _g3540(string expression)
    {
        if (expression.Length == 0)
        {
            return false;
        }
        // Turns "->" into ".", so member access written with an arrow is matched by the same
        // '.'-based suffix tests.
        if (App.DestinationIsCPlus)
        {
            expression = expression.Replace("->", ".");
        }
        if (expression.IndexOf('.') == -1)
        {
            return false;
        }
        if (expression[expression.Length - 1] == ')')
        {
            int num = _g165._g178(expression, expression.Length - 1);
            // The text between the brackets must not be empty, so an argument-less call is never
            // matched against these names.
            if (num > -1 && _g165._g170(expression, num, expression.Length - 1).Length > 0)
            {
                string p = expression.Substring(0, num).TrimEnd();
                foreach (string item in _g3512)
                {
                    if (App.SourceIsVB)
                    {
                        if (!StringUtils._g3032(p, -1, "." + item, sentenceCase: false, ignoreCase: false, permitEqualSign: false))
                        {
                            continue;
                        }
                        return true;
                    }
                    if (StringUtils._g2987(p, "." + item))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            foreach (string item2 in Copyright_LorriVik_g3511)
            {
                // Skip unless the expression ends in '.' plus this name. Under App._g40 this is
                // tested through _g3032 with case kept, otherwise by _g2987.
                if ((!App.SourceIsVB || !StringUtils._g3032(expression, -1, "." + item2, sentenceCase: false, ignoreCase: false, permitEqualSign: false)) && (App.SourceIsVB || !StringUtils._g2987(expression, "." + item2)))
                {
                    continue;
                }
                int length = expression.LastIndexOf('.');
                string text = expression.Substring(0, length);
                // The receiver is the text before the last '.'. The match is refused when
                // _g4084._g3984._g3117 holds for it.
                if (!_g4084._g3984._g3105(text))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static bool Copyright_LorriVik_g3541(string expression)
    {
        if (_g3120(expression, out var result, out var modifiers, out var suffix, permitNegation: false, permitFalse: false) && _g3564(result) == PrimitiveType.String && modifiers.Length == 0 && suffix.Length == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A string from forms that need no member lookup: literals via _g3037, conversion and nameof
    /// calls, helper-class calls, and the vb... constants.
    /// </summary>
    private static bool _g3542(string expression)
    {
        if (StringUtils._g3037(expression))
        {
            return true;
        }
        if (App.DestinationIsPython && StringUtils._g2985(expression, "str("))
        {
            return true;
        }
        // '::' is read as '.', so "std::string(" and "std.string(" both match; the expression must
        // end in ')'.
        if (App.DestinationIsCPlus && StringUtils._g2984(expression, ')') && (StringUtils._g2985(expression.Replace("::", "."), "std.string(") || StringUtils._g2985(expression.Replace("::", "."), "std.wstring(")))
        {
            return true;
        }
        if (App.ConvertCSharpToVB)
        {
            if (StringUtils._g2985(expression, "NameOf("))
            {
                // NameOf counts only when its bracket closes at the last character, so the call
                // spans the whole expression.
                int num = expression.IndexOf('(');
                if (_g165._g173(expression, num) == expression.Length - 1)
                {
                    return true;
                }
            }
        }
        else if (App.ConvertVBtoCSharp && StringUtils._g2985(expression, "nameof("))
        {
            int num2 = expression.IndexOf('(');
            if (_g165._g173(expression, num2) == expression.Length - 1)
            {
                return true;
            }
        }
        if (StringUtils._g2984(expression, ')') && StringUtils._g2985(expression, HelperClasses.StringFunctionsClassName))
        {
            if (StringUtils._g2985(expression, HelperClasses.StringFunctionsClassName + ".ChangeCharacter("))
            {
                return true;
            }
            if (StringUtils._g2985(expression, HelperClasses.StringFunctionsClassName + ".StrChr("))
            {
                return true;
            }
            if (StringUtils._g2985(expression, HelperClasses.StringFunctionsClassName + ".StrRChr("))
            {
                return true;
            }
            if (StringUtils._g2985(expression, HelperClasses.StringFunctionsClassName + ".StrStr("))
            {
                return true;
            }
            if (StringUtils._g2985(expression, HelperClasses.StringFunctionsClassName + ".StrTok("))
            {
                return true;
            }
        }
        if (App.SourceIsVB)
        {
            if (expression.IndexOf('.') == -1)
            {
                if (StringUtils._g3030(expression, "vbCrLf") || StringUtils._g3030(expression, "vbNewLine") || StringUtils._g3030(expression, "vbLf") || StringUtils._g3030(expression, "vbCr") || StringUtils._g3030(expression, "vbFormFeed") || StringUtils._g3030(expression, "vbBack") || StringUtils._g3030(expression, "vbNullChar") || StringUtils._g3030(expression, "vbTab") || StringUtils._g3030(expression, "vbVerticalTab"))
                {
                    return true;
                }
            }
            else
            {
                if (StringUtils._g2985(expression, "My.MyApplication"))
                {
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
                if (StringUtils._g2985(expression, "Microsoft.VisualBasic."))
                {
                    if (StringUtils._g2985(expression, "Microsoft.VisualBasic.Strings."))
                    {
                        switch (StringUtils._g2398(expression.Substring("Microsoft.VisualBasic.Strings.".Length)))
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
                    // These are the two ControlChars members that the character test leaves out;
                    // here they are taken as strings.
                    if (StringUtils._g3030(expression, "Microsoft.VisualBasic.ControlChars.CrLf") || StringUtils._g3030(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
                    {
                        return true;
                    }
                    if (StringUtils._g2985(expression, "Microsoft.VisualBasic.Constants.") && (StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbCrLf") || StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbNewLine") || StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbLf") || StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbCr") || StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbFormFeed") || StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbBack") || StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbNullChar") || StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbTab") || StringUtils._g3030(expression, "Microsoft.VisualBasic.Constants.vbVerticalTab")))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A string from a member ending: _g3509 calls without arguments, _g3510 calls with arguments,
    /// Format calls, or a _g3508 property.
    /// </summary>
    public static bool _g3543(string expression)
    {
        if (expression.Length == 0)
        {
            return false;
        }
        // Turns "->" into "." for the same suffix tests as in _g3540.
        if (App.DestinationIsCPlus)
        {
            expression = expression.Replace("->", ".");
        }
        if (expression.IndexOf('.') == -1)
        {
            return false;
        }
        // These two names end in ".Text", which is in _g3508. They are refused here, before the
        // property test below would report them as strings.
        if ((App.SourceIsCSharp || App.SourceIsVB) && StringUtils._g2985(expression, "System") && (expression == "System.Text" || expression == "System.Drawing.Text"))
        {
            return false;
        }
        if (expression[expression.Length - 1] == ')')
        {
            // These are argument-less calls to _g3509 names; calls with arguments are matched
            // against _g3510 further down. Trim, TrimEnd, TrimStart and ToString are in both
            // lists, so either call form is found.
            if (StringUtils._g2987(expression, "()"))
            {
                foreach (string item in _g3509)
                {
                    if (App.SourceIsVB)
                    {
                        if (!StringUtils._g3032(expression, -1, "." + item + "()", sentenceCase: false, ignoreCase: false, permitEqualSign: false))
                        {
                            continue;
                        }
                        return true;
                    }
                    if (StringUtils._g2987(expression, "." + item + "()"))
                    {
                        return true;
                    }
                }
            }
            int num = _g165._g178(expression, expression.Length - 1);
            if (num > -1 && _g165._g170(expression, num, expression.Length - 1).Length > 0)
            {
                string text = expression.Substring(0, num).TrimEnd();
                // Each Format spelling is recognised only under the flag it is tied to.
                if (App.InvolvesCSharp && text == "string.Format")
                {
                    return true;
                }
                if (App.InvolvesVB && text == "String.Format")
                {
                    return true;
                }
                if (App.InvolvesJava && text == "String.format")
                {
                    return true;
                }
                foreach (string item2 in _g3510)
                {
                    if (App.SourceIsVB)
                    {
                        if (!StringUtils._g3032(text, -1, "." + item2, sentenceCase: false, ignoreCase: false, permitEqualSign: false))
                        {
                            continue;
                        }
                        return true;
                    }
                    if (StringUtils._g2987(text, "." + item2))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            foreach (string item3 in _g3508)
            {
                if ((!App.SourceIsVB || !StringUtils._g3032(expression, -1, "." + item3, sentenceCase: false, ignoreCase: false, permitEqualSign: false)) && (App.SourceIsVB || !StringUtils._g2987(expression, "." + item3)))
                {
                    continue;
                }
                int length = expression.LastIndexOf('.');
                string text2 = expression.Substring(0, length);
                if (!_g4084._g3984._g3105(text2))
                {
                    return true;
                }
            }
            // Tested only after no _g3508 property matched; either spelling must equal the whole
            // expression.
            if (_g3528 && (expression == "Environment.NewLine" || expression == "System.Environment.NewLine"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An integer needs a successful parse whose result and modifiers pass the checks below, with
    /// no suffix left over.
    /// </summary>
    public static bool _g3544(string expression)
    {
        if (_g3120(expression, out var result, out var modifiers, out var suffix, permitNegation: false, permitFalse: false))
        {
            if (_g3528)
            {
                // Under _g3528, modifiers may be present and are judged together with the result.
                // Elsewhere any modifier or suffix rules the expression out.
                if (Copyright_LorriVik_g3616(result, modifiers) && suffix.Length == 0)
                {
                    return true;
                }
            }
            else if (_g3550(result) && modifiers.Length == 0 && suffix.Length == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Finds an integer type from a shift operator outside brackets, or failing that from _g2657.
    /// For empty input it returns false with foundType None.
    /// </summary>
    private static bool _g3545(string expression, bool ignoreShifts, ref PrimitiveType overallType, out PrimitiveType foundType)
    {
        foundType = PrimitiveType.None;
        if (expression.Length == 0)
        {
            return false;
        }
        if (!ignoreShifts)
        {
            if (expression.IndexOf('>') > -1)
            {
                int num = -1;
                // Unlike the operator loops in _g3539, this loop also accepts a hit at index 0.
                // Pairs inside round or square brackets belong to a sub-expression and are passed
                // over.
                while ((num = StringUtils._g3054(expression, ">>", num + 1, sentenceCase: false)) > -1)
                {
                    if (_g165._g184(expression, num, BracketType.Round) || _g165._g184(expression, num, BracketType.Square) || _g165.Copyright_LorriVik_g196(expression, num) != -1)
                    {
                        continue;
                    }
                    if (App.SourceIsCPlus)
                    {
                        int length = num;
                        // A '>>' right after a bare cin is stream input, not a shift. The method
                        // then returns false at once and does not look at later pairs or at
                        // _g2657.
                        if (expression.Substring(0, length).TrimEnd() == "cin")
                        {
                            return false;
                        }
                    }
                    foundType = PrimitiveType.Int;
                    // overallType keeps the first type any call reported; later calls only fill
                    // foundType.
                    if (overallType == PrimitiveType.None)
                    {
                        overallType = foundType;
                    }
                    return true;
                }
            }
            if (expression.IndexOf('<') > -1)
            {
                int num2 = -1;
                while ((num2 = StringUtils._g3054(expression, "<<", num2 + 1, sentenceCase: false)) > -1)
                {
                    if (_g165._g184(expression, num2, BracketType.Round) || _g165._g184(expression, num2, BracketType.Square) || _g165._g195(expression, num2) != -1)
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
        if (_g2653._g2657(expression, out foundType))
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
