/*
 * Classifies expression text, without evaluating it, as a character, a string, a boolean condition
 * or a boolean member access, with separate rules for each App language flag.
 * InitializeKnownMembers fills shared lists of member names that yield strings, bools or ints,
 * choosing entries by which App flags are set. The list-based checks see only what has been added
 * by then. The predicates mostly look at the text's last member: ElvaLin_g181 helpers find the
 * bracket group that ends the text, and the part before it is matched against those lists.
 * IsCharacterExpression calls IsStringExpression to judge the object being indexed, and the VB
 * ControlChars rules in the two agree on which constants are strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal static partial class _g3505
{
    /// <summary>
    /// Appends names to the shared lists according to the App flags. Nothing is cleared or
    /// de-duplicated, so calling it again adds every name again. The suffix loops in this file
    /// return at the first match, so repeated entries do not change their results.
    /// </summary>
    private static void InitializeKnownMembers()
    {
        if (App._g48 || App._g53)
        {
            // a property or field of these .NET classes returns a string:
            _g3525.Add("Name"); // System.IO.DirectoryInfo and System.IO.FileInfo
            _g3525.Add("Text"); // System.Windows.Forms.Control and TreeNode

            // a property or field of these .NET classes returns a bool:
            _g3528.Add("Enabled"); // System.Windows.Forms.Control
            _g3528.Add("Visible"); // System.Windows.Forms.Control

            // a property or field of these .NET classes returns an int:
            _g3523.Add("Capacity"); // StringBuilder
            _g3523.Add("Count"); // Array, ICollection, List, etc.
            _g3523.Add("Length"); // Array, StringBuilder, Memory<T>, ReadOnlyMemory<T>, and Span<T>
            _g3523.Add("Index"); // System.Text.RegularExpressions.Match
            _g3523.Add("Width"); // Size and Rectangle
            _g3523.Add("Height");
        }

        if (App._g43)
        {
            _g3527.Add("str");
        }

        if (App._g48 || App._g53)
        {
            // methods of these .NET classes return a string:
            _g3527.Add("Substring"); // String
            _g3527.Add("Trim"); // String
            _g3527.Add("TrimEnd"); // String
            _g3527.Add("TrimStart"); // String
            _g3527.Add("ToString"); // String, Int32, Regex, FileInfo, etc.
        }

        if (App._g43)
        {
            // methods of these Python classes return an int:
            _g3524.Add(new _g3537("int", _g230.Int, false));
            _g3524.Add(new _g3537("len", _g230.Int, false));
            _g3524.Add(new _g3537("find", _g230.Int, true)); // str
            _g3524.Add(new _g3537("rfind", _g230.Int, true)); // str
        }

        if (App._g48 || App._g53)
        {
            // the methods of these .NET classes return an int:
            _g3524.Add(new _g3537("Count", _g230.Int, true)); // Enumerable
            // Each entry carries its own type: ToInt16 maps to Short and ToUInt64 to UnsignedLong,
            // and only ToInt32 maps to Int.
            _g3524.Add(new _g3537("ToInt16", _g230.Short, true)); // Convert
            _g3524.Add(new _g3537("ToInt32", _g230.Int, true)); // Convert
            _g3524.Add(new _g3537("ToInt64", _g230.Long, true)); // Convert
            _g3524.Add(new _g3537("ToUInt16", _g230.UnsignedShort, true)); // Convert
            _g3524.Add(new _g3537("ToUInt32", _g230.UnsignedInt, true)); // Convert
            _g3524.Add(new _g3537("ToUInt64", _g230.UnsignedLong, true)); // Convert
            _g3524.Add(new _g3537("IndexOf", _g230.Int, true)); // String
            _g3524.Add(new _g3537("IndexOfAny", _g230.Int, true)); // String
            _g3524.Add(new _g3537("LastIndexOf", _g230.Int, true)); // String
            _g3524.Add(new _g3537("LastIndexOfAny", _g230.Int, true)); // String
        }

        if (App._g35)
        {
            // functions of string-manipulation library Microsoft.VisualBasic.Strings return an int:
            _g3524.Add(new _g3537("Asc", _g230.Int, false));
            _g3524.Add(new _g3537("AscW", _g230.Int, false));
            _g3524.Add(new _g3537("Len", _g230.Int, false));
            _g3524.Add(new _g3537("InStr", _g230.Int, false));
            _g3524.Add(new _g3537("InStrRev", _g230.Int, false));
            _g3524.Add(new _g3537("LBound", _g230.Int, false));
            _g3524.Add(new _g3537("UBound", _g230.Int, false));
        }

        if (App._g43)
        {
            // methods of these Python classes return a string:
            ElvaLin_g3526.Add("casefold");
            ElvaLin_g3526.Add("lstrip");
            ElvaLin_g3526.Add("rstrip");
            ElvaLin_g3526.Add("strip");
            ElvaLin_g3526.Add("upper");
        }

        if (App._g48 || App._g53)
        {
            // methods of these .NET classes return a string:
            ElvaLin_g3526.Add("Trim"); // string
            ElvaLin_g3526.Add("TrimEnd"); // string
            ElvaLin_g3526.Add("TrimStart"); // string
            ElvaLin_g3526.Add("ToUpper"); // string
            ElvaLin_g3526.Add("ToLower"); // string
            ElvaLin_g3526.Add("ToString"); // object
        }

        if (App._g43)
        {
            // methods of these Python classes return a bool:
            _g3529.Add("endswith"); // str
            _g3529.Add("isalpha"); // str
            _g3529.Add("isalnum"); // str
            _g3529.Add("isdigit"); // str
            _g3529.Add("islower"); // str
            _g3529.Add("isspace"); // str
            _g3529.Add("isupper"); // str
            _g3529.Add("startswith"); // str
        }

        if (App._g48 || App._g53)
        {
            // methods of these .NET classes return a bool:
            _g3529.Add("Contains"); // IList, IDictionary
            _g3529.Add("Equals"); // object
            _g3529.Add("Exists"); // List
            _g3529.Add("StartsWith"); // string
            _g3529.Add("EndsWith"); // string
        }

        if (App._g40)
        {
            // functions of the namespace std return a value of the primitive type with the corresponding name:
            _g3524.Add(new _g3537("std.stoi", _g230.Int, false));
            _g3524.Add(new _g3537("std.stoll", _g230.Long, false));
            _g3524.Add(new _g3537("std.stoul", _g230.UnsignedInt, false));
            _g3524.Add(new _g3537("std.stoull", _g230.UnsignedLong, false));
        }

        if (App._g50)
        {
            _g3524.Add(new _g3537("DateTimeHelperClass.CurrentUnixTimeMillis", _g230.Long, false));
        }

        if (App._g52 || App._g49)
        {
            // "length" and "size" are added here with the same arguments the App.ElvaLin_g56 block
            // uses, so with both flags set _g3524 holds each of them twice.
            _g3524.Add(new _g3537("length", _g230.Int, true));
            _g3524.Add(new _g3537("size", _g230.Int, true));
        }

        if (App.ElvaLin_g56)
        {
            // a property or field of these Java classes is an integer:
            _g3523.Add("length"); // array

            // methods of these Java classes return an int:
            _g3524.Add(new _g3537("length", _g230.Int, true)); // String
            _g3524.Add(new _g3537("size", _g230.Int, true)); // Collection
            _g3524.Add(new _g3537("getLength", _g230.Int, true));
            _g3524.Add(new _g3537("Integer.valueOf", _g230.Int, false));
            _g3524.Add(new _g3537("Short.valueOf", _g230.Short, false));
            _g3524.Add(new _g3537("Long.valueOf", _g230.Long, false));
            _g3524.Add(new _g3537("parseInt", _g230.Int, true));
            _g3524.Add(new _g3537("parseShort", _g230.Short, true));
            _g3524.Add(new _g3537("parseLong", _g230.Long, true));
            if (App.ElvaLin_g41)
            {
                _g3524.Add(new _g3537("parseUInt", _g230.UnsignedInt, true));
                _g3524.Add(new _g3537("parseUShort", _g230.UnsignedShort, true));
                _g3524.Add(new _g3537("parseULong", _g230.UnsignedLong, true));
            }
            _g3524.Add(new _g3537("indexOf", _g230.Int, true));
            _g3524.Add(new _g3537("lastIndexOf", _g230.Int, true));

            // methods of these Java classes return a string:
            ElvaLin_g3526.Add("trim"); // String
            ElvaLin_g3526.Add("toLowerCase"); // String
            ElvaLin_g3526.Add("toUpperCase"); // String
            ElvaLin_g3526.Add("toString"); // String, StringBuilder, Integer, Calendar, List, etc.
            // "substring" goes into ElvaLin_g3526 and into _g3527. _g3555 therefore recognises
            // s.substring() in its "()" pass and s.substring(1) in its argument-group pass.
            ElvaLin_g3526.Add("substring");

            _g3527.Add("substring");

            // methods of these Java classes return a boolean:
            _g3529.Add("contains"); // List, Set, Queue
            _g3529.Add("equals"); // Object
            _g3529.Add("exists");
            _g3529.Add("startsWith"); // String
            _g3529.Add("endsWith"); // String
        }
    }

    /// <summary>
    /// Returns the list field itself, not a copy, so readers see later additions made by
    /// InitializeKnownMembers.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<string> _g3544
    {
        get { return _g3525; }
    }

    /// <summary>
    /// Exposes the names that _g3555 tests only in the parameterless "()" form.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<string> _g3545
    {
        get { return ElvaLin_g3526; }
    }

    /// <summary>
    /// Exposes the names that _g3555 tests on the callee in front of an argument group.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<string> ElvaLin_g3546
    {
        get { return _g3527; }
    }

    /// <summary>
    /// True only when _g3530 contains this exact text. Unlike the other predicates here, no
    /// parentheses are removed and no suffix is matched first.
    /// </summary>
    public static bool _g3547(string expression)
    {
        return _g3530.Contains(expression);
    }

    /// <summary>
    /// _g3188 splits the text into a type, an initializer and a conditional-variable
    /// initialization. The &amp;&amp; chain reads Type only after _g3188 returns true, and it
    /// accepts only a type that ElvaLin_g3576 maps to _g230.Char with both initializer parts empty.
    /// </summary>
    public static bool _g3548(string expression)
    {
        string Type, initializer, conditionalVariableInitialization;
        if (_g3188(expression, out Type, out initializer, out conditionalVariableInitialization, false, false) && ElvaLin_g3576(Type).Equals(_g230.Char) && initializer.Length == 0 && conditionalVariableInitialization.Length == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the checks in order and returns at the first one that decides. They are: a
    /// character-typed object, a Chr/ChrW call, an element taken by a trailing bracket group from a
    /// string, a ControlChars constant, a .Chars or .charAt element, and a whole Char
    /// ToUpper/ToLower call.
    /// </summary>
    private static bool IsCharacterExpression(string expression)
    {
        // object is a character because it has a character type:
        if (ElvaLin_g3076._g3102(expression))
        {
            return true;
        }

        // object is a character because it is the result of Chr or ChrW:
        if (App._g54)
        {
            // Under App._g54, Chr and ChrW count either unqualified or with the
            // Microsoft.VisualBasic.Strings prefix. The qualified forms are tried only when the
            // text has a dot and is longer than that prefix. The last _g3100 argument is
            // !App._g35, so that flag changes how the name is matched.
            if (ElvaLin_g3076._g3103(expression) || ElvaLin_g3076._g3100(expression, 0, "ChrW", false, false, !App._g35) || (expression.IndexOf('.') > -1 && expression.Length > "Microsoft.VisualBasic.Strings.ChrW".Length && ElvaLin_g3076._g3100(expression, 0, "Microsoft.VisualBasic.Strings.ChrW", false, false, !App._g35)) || ElvaLin_g3076._g3100(expression, 0, "Chr", false, false, !App._g35) || (expression.IndexOf('.') > -1 && expression.Length > "Microsoft.VisualBasic.Strings.Chr".Length && ElvaLin_g3076._g3100(expression, 0, "Microsoft.VisualBasic.Strings.Chr", false, false, !App._g35)))
            {
                return true;
            }
        }

        // object is a character because it is an element of a string or a match:
        if (_g3044._g3047(expression, ']') || (App._g35 && _g3044._g3047(expression, ')')))
        {
            int indexAfterEnclosingFirstChosenDelimiter = ElvaLin_g181._g194(expression, expression.Length - 1);
            // A result of 0 would leave nothing before the group and -1 means no match, so only
            // positive values go on.
            if (indexAfterEnclosingFirstChosenDelimiter > 0)
            {
                string rest = expression.Substring(0, indexAfterEnclosingFirstChosenDelimiter).TrimEnd();
                if (IsStringExpression(rest))
                {
                    // Under App._g35 the same parenthesised shape is also a call. When rest ends
                    // with a name such as ".Trim", the group holds arguments and the whole result
                    // is a string rather than one element.
                    if (App._g35)
                    {
                        // object is not a character because the last function has a string return type:
                        foreach (string function in ElvaLin_g3526)
                        {
                            if (ElvaLin_g3076.ElvaLin_g3101(rest, -1, "." + function, false, false, false))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
        }

        // Every remaining check needs a member access, so text with no '.' ends as not a
        // character.
        if (expression.IndexOf('.') > -1)
        {
            // Text ending in ".ToString()" is rejected first, so a converted constant is a string.
            // After that, any ControlChars member counts as a character except CrLf and NewLine,
            // which are strings. The length guard keeps the bare namespace prefix from matching.
            if (App._g35 && expression.Length > "Microsoft.VisualBasic.ControlChars.".Length)
            {
                if (_g3044._g3050(expression, ".ToString()"))
                {
                    return false;
                }
                if (ElvaLin_g3076._g3100(expression, 0, "Microsoft.VisualBasic.ControlChars.", false, false, false) && !ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.ControlChars.CrLf") && !ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
                {
                    return true;
                }
            }
            // object is a character because it is an element of a string:
            if (App._g54 && expression[expression.Length - 1] == ']')
            {
                int indexAfterEnclosingFirstChosenDelimiter = ElvaLin_g181._g194(expression, expression.Length - 1);
                if (indexAfterEnclosingFirstChosenDelimiter > -1 && ElvaLin_g3076.ElvaLin_g3101(expression, indexAfterEnclosingFirstChosenDelimiter - 1, ".Chars", true, true, true))
                {
                    return true;
                }
            }
            // object is a character because it is an element of a string or a match:
            if (expression[expression.Length - 1] == ')')
            {
                int indexAfterEnclosingFirstChosenDelimiter = ElvaLin_g181._g194(expression, expression.Length - 1);
                if (indexAfterEnclosingFirstChosenDelimiter > -1)
                {
                    if (App.ElvaLin_g56 && ElvaLin_g3076.ElvaLin_g3101(expression, indexAfterEnclosingFirstChosenDelimiter - 1, ".charAt", true, true, true))
                    {
                        return true;
                    }
                    if (App._g54 && ElvaLin_g3076.ElvaLin_g3101(expression, indexAfterEnclosingFirstChosenDelimiter - 1, ".Chars", true, true, true))
                    {
                        return true;
                    }
                }
                if (App._g48 || App._g53)
                {
                    if (expression.IndexOf('(') > -1)
                    {
                        // Any of the three spellings of the type sets the flag; they all lead to
                        // the same span test below.
                        bool functionReturnsCharType = false;
                        if (_g3044._g3048(expression, "System.Char.ToUpper(") || _g3044._g3048(expression, "System.Char.ToLower("))
                        {
                            functionReturnsCharType = true;
                        }
                        else if (_g3044._g3048(expression, "char.ToUpper(") || _g3044._g3048(expression, "char.ToLower("))
                        {
                            functionReturnsCharType = true;
                        }
                        else if (_g3044._g3048(expression, "Char.ToUpper(") || _g3044._g3048(expression, "Char.ToLower(") || _g3044._g3048(expression, "Character.ToUpper(") || _g3044._g3048(expression, "Character.ToLower("))
                        {
                            functionReturnsCharType = true;
                        }
                        if (functionReturnsCharType)
                        {
                            // The first '(' opens the call itself, and _g189 finds its partner.
                            // The call is the whole text only if that partner is the last
                            // character. "char.ToUpper(c)" closes at 14, its end, so it is a
                            // character. "char.ToUpper(c).ToString()" also closes at 14, before
                            // its end, so it falls through to false.
                            int indexOfOpenParen = expression.IndexOf('(');
                            int indexOfCloseParen = ElvaLin_g181._g189(expression, indexOfOpenParen);
                            if (indexOfCloseParen > -1 && indexOfCloseParen == expression.Length - 1)
                            {
                                // object is a character because it is the whole result of ToUpper or ToLower of a character
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Strips one outer pair per pass while _g3245._g3317 accepts the text, then trims spaces. Each
    /// pass shortens the text by at least two characters, so the loop ends. Only the caller's
    /// variable changes, through ref.
    /// </summary>
    private static void RemoveEnclosingParentheses(ref string expression)
    {
        while (_g3245._g3317(expression))
        {
            expression = expression.Substring(1, expression.Length - 2).Trim();
            // Under App._g40 a leading '*' is dropped together with any further '*' and spaces. So
            // "((*p))" becomes "(*p)" on the first pass, and then "*p", which is reduced to "p".
            if (App._g40 && _g3044.ElvaLin_g3046(expression, '*'))
            {
                expression = expression.TrimStart('*', ' ');
            }
        }
    }

    /// <summary>
    /// Reads expression[0] first, so the text must not be empty. A leading '!' or one of the listed
    /// VB Is... calls decides at once. When ignoreOperators is false, the method then scans for
    /// type tests and comparison operators.
    /// </summary>
    private static bool IsConditionExpression(string expression, bool ignoreOperators)
    {
        if (expression[0] == '!')
        {
            return true;
        }
        if (App._g35 && (_g3044._g3048(expression, "IsNothing(") || _g3044._g3048(expression, "IsDBNull(") || _g3044._g3048(expression, "IsNumeric(") || _g3044._g3048(expression, "IsError(") || _g3044._g3048(expression, "IsDate(") || _g3044._g3048(expression, "IsArray(") || _g3044._g3048(expression, "IsReference(")))
        {
            return true;
        }

        if (!ignoreOperators)
        {
            if (App._g54 && _g3044._g3048(expression, "TypeOf "))
            {
                return true;
            }

            int indexOfConditionalOperator, indexOfConditionalOperator2;

            if (App._g57 || App._g43)
            {
                indexOfConditionalOperator = -1;
                // Every operator scan follows one pattern. _g3122 returns the next match at or
                // after the start index, and the loop stops on -1 or on a match at index 0, where
                // nothing comes before the operator. A match counts only if it is not the last
                // character and _g200 does not place it inside round brackets. The next '?' after
                // it must also be absent or inside round brackets. So "a == b ? x : y" finds "=="
                // at 2, then a top-level '?' at 7, and rejects that match.
                while ((indexOfConditionalOperator = ElvaLin_g3076._g3122(expression, "is", indexOfConditionalOperator + 1, false, true)) > 0)
                {
                    if (indexOfConditionalOperator < expression.Length - 1)
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator, _g179.Round))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // The negated forms are exclusive: App._g22 searches "is @not", and only when that
            // flag is off do App._g38 or App._g43 search "is not".
            if (App._g22)
            {
                indexOfConditionalOperator = -1;
                while ((indexOfConditionalOperator = ElvaLin_g3076._g3122(expression, "is @not", indexOfConditionalOperator + 1, false, true)) > 0)
                {
                    if (indexOfConditionalOperator < expression.Length - 1)
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator, _g179.Round))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else if (App._g38 || App._g43)
            {
                indexOfConditionalOperator = -1;
                while ((indexOfConditionalOperator = ElvaLin_g3076._g3122(expression, "is not", indexOfConditionalOperator + 1, false, true)) > 0)
                {
                    if (indexOfConditionalOperator < expression.Length - 1)
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator, _g179.Round))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            if (App._g43) // Python
            {
                // The same scan on "in" makes membership tests count as conditions.
                indexOfConditionalOperator = -1;
                while ((indexOfConditionalOperator = ElvaLin_g3076._g3122(expression, "in", indexOfConditionalOperator + 1, false, true)) > 0)
                {
                    if (indexOfConditionalOperator < expression.Length - 1)
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator, _g179.Round))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            if (App._g35)
            {
                indexOfConditionalOperator = -1;
                // Under App._g35 a single '=' is the comparison. The scan skips ":=" and "=>" by
                // looking at the neighbouring characters, and skips any '=' that _g200 places
                // inside curly braces. The match index is at least 1, so reading the character
                // before it stays in range.
                while ((indexOfConditionalOperator = ElvaLin_g3076._g3122(expression, '=', indexOfConditionalOperator + 1)) > 0)
                {
                    if (indexOfConditionalOperator < expression.Length - 1 && expression[indexOfConditionalOperator - 1] != ':' && expression[indexOfConditionalOperator + 1] != '>') // not ":=" or "=>"
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator, _g179.Round) && !ElvaLin_g181._g200(expression, indexOfConditionalOperator, _g179.Curly))
                            {
                                return true;
                            }
                        }
                    }
                }

                indexOfConditionalOperator2 = -1;
                while ((indexOfConditionalOperator2 = ElvaLin_g3076._g3122(expression, "Is", indexOfConditionalOperator2 + 1, false, true)) > 0)
                {
                    if (indexOfConditionalOperator2 < expression.Length - 1)
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator2 + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator2, _g179.Round))
                            {
                                return true;
                            }
                        }
                    }
                }

                int indexOfNot = -1;
                while ((indexOfNot = ElvaLin_g3076._g3122(expression, "IsNot", indexOfNot + 1, false, true)) > 0)
                {
                    if (indexOfNot < expression.Length - 1)
                    {
                        int z = expression.IndexOf('?', indexOfNot + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfNot, _g179.Round))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                indexOfConditionalOperator2 = -1;
                // For other flag settings, equality is "==" and inequality "!=", and both use the
                // same acceptance test as the other scans.
                while ((indexOfConditionalOperator2 = ElvaLin_g3076._g3122(expression, "==", indexOfConditionalOperator2 + 1, false, true)) > 0)
                {
                    if (indexOfConditionalOperator2 < expression.Length - 1)
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator2 + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator2, _g179.Round))
                            {
                                return true;
                            }
                        }
                    }
                }

                int indexOfNotEqual = -1;
                while ((indexOfNotEqual = ElvaLin_g3076._g3122(expression, "!=", indexOfNotEqual + 1, false, true)) > 0)
                {
                    if (indexOfNotEqual < expression.Length - 1)
                    {
                        int z = expression.IndexOf('?', indexOfNotEqual + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfNotEqual, _g179.Round))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            indexOfConditionalOperator = -1;
            // '<' is scanned for every language. On "<<" the index moves past the second '<' so
            // the next search starts after it. "<=" still counts, and a match is also dropped
            // unless ElvaLin_g211 returns -1 for it.
            while ((indexOfConditionalOperator = ElvaLin_g3076._g3122(expression, '<', indexOfConditionalOperator + 1)) > 0)
            {
                if (indexOfConditionalOperator < expression.Length - 1)
                {
                    if (expression[indexOfConditionalOperator + 1] == '<')
                    {
                        // skip the shift operator "<<"
                        indexOfConditionalOperator++;
                    }
                    else
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator, _g179.Round) && ElvaLin_g181.ElvaLin_g211(expression, indexOfConditionalOperator) == -1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            int indexOfConditionalOperator3 = -1;
            // '>' skips ">>" the same way. It ignores "=>" and "->" by checking the previous
            // character, which exists because the index is above 0. ">=" still counts, since only
            // the following character is compared with '>'.
            while ((indexOfConditionalOperator3 = ElvaLin_g3076._g3122(expression, '>', indexOfConditionalOperator3 + 1)) > 0)
            {
                if (indexOfConditionalOperator3 < expression.Length - 1)
                {
                    if (expression[indexOfConditionalOperator3 + 1] == '>')
                    {
                        // skip the shift operator ">>"
                        indexOfConditionalOperator3++;
                    }
                    else if (expression[indexOfConditionalOperator3 - 1] != '=' && expression[indexOfConditionalOperator3 - 1] != '-') // not "=>" and not "->"
                    {
                        int z = expression.IndexOf('?', indexOfConditionalOperator3 + 1);
                        if (z <= -1 || ElvaLin_g181._g200(expression, z, _g179.Round))
                        {
                            if (!ElvaLin_g181._g200(expression, indexOfConditionalOperator3, _g179.Round) && ElvaLin_g181._g212(expression, indexOfConditionalOperator3) == -1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        // This runs even when ignoreOperators is true, so _g3104 alone can still make the text a
        // condition.
        if (ElvaLin_g3076._g3104(expression))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decides from the last member whether the text yields a bool: either a call named in _g3529,
    /// or a property access ending in a _g3528 name. Empty text returns false before the last
    /// character is read.
    /// </summary>
    private static bool IsBooleanMemberAccess(string expression)
    {
        if (expression.Length == 0)
        {
            return false;
        }

        if (App._g40)
        {
            // Turning "->" into "." lets an indirect access like p->name match the same "." suffix
            // tests as p.name.
            expression = expression.Replace("->", "."); // convert C++ indirect member selection to direct member selection
        }

        // if it has a function or member access operator then it is a boolean if its last member returns a boolean:
        if (expression.IndexOf('.') == -1)
        {
            return false;
        }

        if (expression[expression.Length - 1] == ')')
        {
            int indexAfterEnclosingFirstChosenDelimiter = ElvaLin_g181._g194(expression, expression.Length - 1);
            // For a call, the final group must pass the non-empty _g187 check, and the callee text
            // before it must end with "." plus a _g3529 name. The App._g35 branch does this with
            // ElvaLin_g3101 anchored at the end (-1), and the others use the _g3050 suffix test.
            if (indexAfterEnclosingFirstChosenDelimiter > -1 && ElvaLin_g181._g187(expression, indexAfterEnclosingFirstChosenDelimiter, expression.Length - 1).Length > 0)
            {
                string rest = expression.Substring(0, indexAfterEnclosingFirstChosenDelimiter).TrimEnd();
                foreach (string function in _g3529)
                {
                    if (App._g35)
                    {
                        if (ElvaLin_g3076.ElvaLin_g3101(rest, -1, "." + function, false, false, false))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (_g3044._g3050(rest, "." + function))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        else
        {
            // The matched suffix contains the last '.', so LastIndexOf splits off the receiver.
            // The result is true only if ElvaLin_g4136._g4015._g3185 rejects that receiver; for
            // "button1.Visible" it tests "button1".
            foreach (string property in _g3528)
            {
                if (App._g35 && ElvaLin_g3076.ElvaLin_g3101(expression, -1, "." + property, false, false, false) || (!App._g35 && _g3044._g3050(expression, "." + property)))
                {
                    int indexOfMemberOperator = expression.LastIndexOf('.');
                    string rest = expression.Substring(0, indexOfMemberOperator);
                    if (!ElvaLin_g4136._g4015._g3185(rest))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// This is the same split-and-check as _g3548, but the type must map to _g230.String.
    /// </summary>
    public static bool _g3553(string expression)
    {
        string Type, initializer, conditionalVariableInitialization;
        if (_g3188(expression, out Type, out initializer, out conditionalVariableInitialization, false, false) && ElvaLin_g3576(Type).Equals(_g230.String) && initializer.Length == 0 && conditionalVariableInitialization.Length == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recognises a string by the shape of the text: a literal per ElvaLin_g3076.ElvaLin_g3106, a
    /// str( call, a std::string or std::wstring construction, a whole nameof call, or under
    /// App._g35 a known My.MyApplication or Microsoft.VisualBasic member. It does not consult the
    /// name lists, unlike _g3555.
    /// </summary>
    private static bool IsStringExpression(string expression)
    {
        // if it has a string-literal or a char literal then it is a string if it is surrounded by quote marks:

        if (ElvaLin_g3076.ElvaLin_g3106(expression))
        {
            return true;
        }

        // if it has a string function that has a string return value then it is a string:
        if (App._g43 && _g3044._g3048(expression, "str("))
        {
            return true;
        }

        // For App._g40 the text must end with ')' and, once "::" is rewritten to ".", begin with
        // std.string( or std.wstring(, so "std::string(buf)" matches. expression itself is left
        // unchanged.
        if (App._g40 && _g3044._g3047(expression, ')')) // C++
        {
            if (_g3044._g3048(expression.Replace("::", "."), "std.string("))
            {
                return true;
            }
            if (_g3044._g3048(expression.Replace("::", "."), "std.wstring("))
            {
                return true;
            }
        }

        // App._g22 checks NameOf, and only when it is off does App.ElvaLin_g21 check nameof. In
        // both cases _g189 must close the first '(' at the last character, so "nameof(a) + f(b)"
        // is rejected: its first group closes at 8.
        if (App._g22)
        {
            if (_g3044._g3048(expression, "NameOf("))
            {
                int indexOfOpenParen = expression.IndexOf('(');
                int indexAfterEnclosingFirstChosenDelimiter = ElvaLin_g181._g189(expression, indexOfOpenParen);
                if (indexAfterEnclosingFirstChosenDelimiter == expression.Length - 1)
                {
                    // object is a string because it is NameOf(...)
                    return true;
                }
            }
        }
        else if (App.ElvaLin_g21 && _g3044._g3048(expression, "nameof("))
        {
            int indexOfOpenParen = expression.IndexOf('(');
            int indexAfterEnclosingFirstChosenDelimiter = ElvaLin_g181._g189(expression, indexOfOpenParen);
            if (indexAfterEnclosingFirstChosenDelimiter == expression.Length - 1)
            {
                // object is a string because it is nameof(...)
                return true;
            }
        }

        // if it has a member access operator then it is a string if its type is string:
        if (App._g35 && expression.IndexOf('.') > -1)
        {
            // Any text beginning with My.MyApplication is settled here: only the exact Info
            // members listed return true, and every other one returns false without trying the
            // later checks.
            if (_g3044._g3048(expression, "My.MyApplication"))
            {
                switch (expression)
                {
                    case "My.MyApplication.Application.Info.AssemblyName":
                    case "My.MyApplication.Application.Info.CompanyName":
                    case "My.MyApplication.Application.Info.Copyright":
                    case "My.MyApplication.Application.Info.Description":
                    case "My.MyApplication.Application.Info.DirectoryPath":
                    case "My.MyApplication.Application.Info.ProductName":
                    case "My.MyApplication.Application.Info.StackTrace":
                    case "My.MyApplication.Application.Info.Title":
                    case "My.MyApplication.Application.Info.Trademark":
                        // member access on the .NET property My.MyApplication.Info:
                        return true;
                }
                return false;
            }
            if (_g3044._g3048(expression, "Microsoft.VisualBasic."))
            {
                // Only the extracted function name is compared. Left, Right, Mid, the trims and
                // the case conversions yield strings, while other Strings functions such as Len
                // fall through to false.
                if (_g3044._g3048(expression, "Microsoft.VisualBasic.Strings."))
                {
                    // remove namespace, class name, and dot separators, to get the method name:
                    string methodName = ElvaLin_g2356._g2365(expression.Substring("Microsoft.VisualBasic.Strings.".Length), 0);
                    switch (methodName)
                    {
                        case "Left":
                        case "Right":
                        case "Mid":
                        case "Trim":
                        case "RTrim":
                        case "LTrim":
                        case "UCase":
                        case "LCase":
                            // function of the string-manipulation library Microsoft.VisualBasic.Strings returns a string:
                            return true;
                    }
                }
                else
                {
                    // These are the two ControlChars members that IsCharacterExpression excludes,
                    // which keeps the two predicates from both claiming the same constant.
                    if (ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.ControlChars.CrLf") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
                    {
                        // constant of Microsoft.VisualBasic.ControlChars is a string:
                        return true;
                    }
                    if (_g3044._g3048(expression, "Microsoft.VisualBasic.Constants."))
                    {
                        if (ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbCrLf") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbNewLine") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbLf") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbCr") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbFormFeed") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbBack") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbNullChar") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbTab") || ElvaLin_g3076._g3099(expression, "Microsoft.VisualBasic.Constants.vbVerticalTab"))
                        {
                            // constant of the string-manipulation library Microsoft.VisualBasic.Constants returns a string:
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Judges whether the text is a string by its last member. It accepts a parameterless call
    /// named in ElvaLin_g3526, an exact Format callee, a call named in _g3527, a _g3525 property on
    /// a receiver that _g3185 rejects, or Environment.NewLine. A '.' is required, so a bare call
    /// such as Trim() is never accepted.
    /// </summary>
    public static bool _g3555(string expression)
    {
        if (expression.Length == 0)
        {
            return false;
        }

        if (App._g40)
        {
            expression = expression.Replace("->", "."); // convert C++ indirect member selection to direct member selection
        }

        // if it has a function or member access operator then it is a string if it has a function that has a string return type:

        if (expression.IndexOf('.') == -1)
        {
            return false;
        }

        // These namespaces end in ".Text", which would otherwise match the Text property name that
        // App._g48 puts into _g3525.
        if (App._g48 && _g3044._g3048(expression, "System"))
        {
            if (expression == "System.Text" || expression == "System.Drawing.Text")
            {
                // namespace names, not string members
                return false;
            }
        }

        if (expression[expression.Length - 1] == ')')
        {
            // Calls ending in "()" are tried first, with the empty parentheses kept in the suffix,
            // so "name.Trim()" matches ".Trim()".
            if (_g3044._g3050(expression, "()"))
            {
                foreach (string function in ElvaLin_g3526)
                {
                    if (App._g35)
                    {
                        if (ElvaLin_g3076.ElvaLin_g3101(expression, -1, "." + function + "()", false, false, false))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (_g3044._g3050(expression, "." + function + "()"))
                        {
                            return true;
                        }
                    }
                }
            }

            // The final group must pass the non-empty _g187 check, and rest is the callee text
            // before it. The three Format callees must match rest exactly, each under its own App
            // flag, so a longer qualified callee is not caught here.
            int indexAfterEnclosingFirstChosenDelimiter = ElvaLin_g181._g194(expression, expression.Length - 1);
            if (indexAfterEnclosingFirstChosenDelimiter > -1 && ElvaLin_g181._g187(expression, indexAfterEnclosingFirstChosenDelimiter, expression.Length - 1).Length > 0)
            {
                string rest = expression.Substring(0, indexAfterEnclosingFirstChosenDelimiter).TrimEnd();
                if (App._g57 && rest == "string.Format")
                {
                    return true;
                }
                if (App._g54 && rest == "String.Format")
                {
                    return true;
                }
                if (App.ElvaLin_g56 && rest == "String.format")
                {
                    return true;
                }

                // For example, "s.Substring(1, 2)" gives rest "s.Substring", which ends with
                // ".Substring" once App._g48 or App._g53 has added that name to _g3527.
                foreach (string function in _g3527)
                {
                    if (App._g35)
                    {
                        if (ElvaLin_g3076.ElvaLin_g3101(rest, -1, "." + function, false, false, false))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (_g3044._g3050(rest, "." + function))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        else
        {
            // This uses the same receiver test as IsBooleanMemberAccess with the _g3525 names, so
            // "dir.Name" is a string unless _g3185 accepts "dir".
            foreach (string property in _g3525)
            {
                if (App._g35 && ElvaLin_g3076.ElvaLin_g3101(expression, -1, "." + property, false, false, false) || (!App._g35 && _g3044._g3050(expression, "." + property)))
                {
                    int indexOfMemberOperator = expression.LastIndexOf('.');
                    string rest = expression.Substring(0, indexOfMemberOperator);
                    if (!ElvaLin_g4136._g4015._g3185(rest))
                    {
                        return true;
                    }
                }
            }
            if (App._g48 || App._g53)
            {
                // Environment.NewLine matches only as the whole text, with or without the System
                // prefix.
                if (expression == "Environment.NewLine" || expression == "System.Environment.NewLine")
                {
                    return true;
                }
            }
        }
        return false;
    }
}
