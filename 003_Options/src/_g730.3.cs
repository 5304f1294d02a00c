/*
 * Rewrites a single source line held in a string so that calls on a std::string variable and uses
 * of std::optional become the syntax of whichever output mode the App flags select. _g762 gets the
 * variable's name and its start and end offsets in the line, first wraps any neighbouring value
 * that _g3584 classifies as _g230.SByte in a char conversion, then reads the method name after the
 * dot and rewrites the call in place. Every edit changes the line's length, so the ref offsets are
 * searched for again after edits that shift text before or at the variable, which lets the caller
 * keep working on the same line. _g763 works on its own, first turning std::make_optional and
 * std::nullopt into dotted form and then choosing a replacement type for each std::optional in the
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

static partial class _g730
{
    /// <summary>
    /// Converts each standard library call to equivalent .x code.
    /// </summary>
    public static void _g762(ref string line, string VariableName, ref int VariableStart, ref int VariableEnd)
    {
        // Char-wrapping pass for a value joined to the string by '+' or assigned with '='. It is
        // skipped in the mode that later emits casefold, len and slice forms, so that mode never
        // gets ChrW or (char) casts.
        if (!App.Copyright_LorriVik_g26)
        {
            // This case applies when _g3140 reports '+' as the character before the variable, as
            // in "c + s" where the variable is s.
            if (VariableStart > 0 && Copyright_LorriVik_g3076._g3140(line, VariableStart - 1) == '+')
            {
                // LastIndexOf searching back from VariableStart - 1 finds that same '+' even when
                // spaces separate it from the variable.
                int characterIndex = line.LastIndexOf('+', VariableStart - 1);
                // _g3309 reads the token ending just before the '+', so in "c + s" the token is c,
                // and Trim drops the space between them.
                string type = _g3245._g3309(line, characterIndex - 1, _g3243.None).Trim();
                if (type.Length > 0 && _g3505._g3584(type) == _g230.SByte)
                {
                    // The token's offset is found relative to the '+' and is the point where the
                    // wrapped form is spliced in.
                    int index = _g3044._g3055(line, type, characterIndex);
                    if (App._g25)
                        line = line.Remove(index, type.Length).Insert(index, "ChrW(" + type + ")");
                    else if (App._g23 || App._g24)
                        line = line.Remove(index, type.Length).Insert(index, "(char)" + type);
                    // The wrap inserts text in front of the variable, so its offset is searched
                    // for again: "c + s" becomes "(char)c + s", and s moves from 4 to 10.
                    VariableStart = Copyright_LorriVik_g3076._g3123(line, VariableName, VariableStart, true);
                    VariableEnd = VariableStart + VariableName.Length;
                }
            }

            if (VariableEnd < line.Length)
            {
                // _g3138 gives the character after the variable's end, which picks between the
                // assignment case and the concatenation case.
                char nextChar = Copyright_LorriVik_g3076._g3138(line, VariableEnd);

                if (nextChar == '=')
                {
                    int equalSignIndex = line.IndexOf('=', VariableEnd);
                    // A second '=' right after the first makes this a comparison, not an
                    // assignment, so the line is left alone.
                    if (equalSignIndex + 1 < line.Length && line[equalSignIndex + 1] != '=')
                    {
                        // The whole right-hand side, with the trailing semicolon and spaces
                        // removed, is taken as the candidate value.
                        string type = line.Substring(equalSignIndex + 1).TrimStart().TrimEnd(';').TrimEnd().ToString();
                        string firstToken = _g3245._g3310("*" + type, 0, _g3243.None).Trim();
                        // The wrap only happens when the right side is a single token: for "s =
                        // c;" type and firstToken are both c, while for "s = c + d;" type is "c +
                        // d" and does not match.
                        if (type.Length > 0 && type == firstToken && _g3505._g3584(firstToken) == _g230.SByte)
                        {
                            // The value is located after the '=', so a name that also appears on
                            // the left is not the one replaced.
                            int indx = _g3044._g3053(line, firstToken, equalSignIndex + 1);
                            if (App._g23)
                                line = line.Remove(indx, firstToken.Length).Insert(indx, "((char)" + firstToken + ").ToString()");
                            else if (App._g25)
                                line = line.Remove(indx, firstToken.Length).Insert(indx, "ChrW(" + firstToken + ")");
                            else if (App._g24)
                                line = line.Remove(indx, firstToken.Length).Insert(indx, "(new Character((char)" + firstToken + ")).toString()");
                        }
                    }
                }
                else if (nextChar == '+')
                {
                    // Concatenation case, for example "s + c", where the token after the '+' is
                    // checked.
                    int plusSignIndex = line.IndexOf('+', VariableEnd);
                    string type = _g3245._g3310(line, plusSignIndex + 1, _g3243.None).Trim();
                    if (type.Length > 0 && _g3505._g3584(type) == _g230.SByte)
                    {
                        // These edits come after the variable, so VariableStart and VariableEnd
                        // stay valid and are not recomputed here.
                        int index = _g3044._g3053(line, type, plusSignIndex);
                        if (App._g25)
                            line = line.Remove(index, type.Length).Insert(index, "ChrW(" + type + ")");
                        else if (App._g23 || App._g24)
                            line = line.Remove(index, type.Length).Insert(index, "(char)" + type);
                    }
                }
            }
        }

        // Everything below needs a member access "var.method", so a variable at the end of the
        // line, or one not followed directly by '.', leaves the line as the char pass left it.
        if (VariableEnd >= line.Length)
            return;

        if (line[VariableEnd] != '.')
            return;

        int CppMethodNameStart = VariableEnd + 1;
        // The method name is read starting just past the dot, and an empty name ends processing.
        string CppMethodName = Copyright_LorriVik_g2356._g2365(line, CppMethodNameStart);
        if (CppMethodName.Length == 0)
            return;

        if (line.Contains("transform"))
        {
            // _g3044._g3045 normalises the line so it can be compared with the fixed patterns
            // below, which contain no spaces, and dropping the std:: qualifiers lets qualified and
            // unqualified calls match the same pattern.
            string difexpr = _g3044._g3045(line).TrimEnd(';').Replace("std::transform", "transform").Replace("std::tolower", "tolower").Replace("std::toupper", "toupper");
            string correctVarName = _g3044._g3045(VariableName);
            // Only the in-place form matches, where begin, end and the destination are all the
            // same variable, using either begin/end or cbegin/cend. For example
            // "std::transform(s.begin(), s.end(), s.begin(), tolower);" becomes "s =
            // s.toLowerCase();" after the prefix from _g3094.
            if (difexpr == "transform(" + correctVarName + ".begin()," + correctVarName + ".end()," + correctVarName + ".begin(),tolower)" || difexpr == "transform(" + correctVarName + ".cbegin()," + correctVarName + ".cend()," + correctVarName + ".cbegin(),tolower)")
            {
                if (App._g24)
                    line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + VariableName + ".toLowerCase();";
                else if (App._g49)
                {
                    line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + VariableName + ".ToLower()";
                    // The _g49 branch serves more than one mode, and the semicolon is added only
                    // when _g23 is also set.
                    if (App._g23)
                        line = line + ";";
                }
                else if (App.Copyright_LorriVik_g26)
                    line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + VariableName + ".casefold()";
                // The line has been replaced whole, so returning here keeps the method-name switch
                // from editing text that no longer holds the call.
                return;
            }
            else if (difexpr == "transform(" + correctVarName + ".begin()," + correctVarName + ".end()," + correctVarName + ".begin(),toupper)" || difexpr == "transform(" + correctVarName + ".cbegin()," + correctVarName + ".cend()," + correctVarName + ".cbegin(),toupper)")
            {
                if (App._g24)
                    line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + VariableName + ".toUpperCase();";
                else if (App._g49)
                {
                    line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + VariableName + ".ToUpper()";
                    if (App._g23)
                        line = line + ";";
                }
                else if (App.Copyright_LorriVik_g26)
                    line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + VariableName + ".upper()";
                return;
            }
        }

        switch (CppMethodName)
        {
            // Calls to _g2717 with last argument 1 rename the one-argument form of the method, and
            // modes with no branch leave the call unchanged.
            case "starts_with":

                if (App._g24)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "startsWith", 1);
                else if (App._g49)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "StartsWith", 1);
                else if (App.Copyright_LorriVik_g26)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "startswith", 1);
                break;
            case "ends_with":

                if (App._g24)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "endsWith", 1);
                else if (App._g49)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "EndsWith", 1);
                else if (App.Copyright_LorriVik_g26)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "endswith", 1);
                break;
            case "contains":

                if (App._g24)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "contains", 1);
                else if (App._g49)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "Contains", 1);
                else if (App.Copyright_LorriVik_g26 && VariableEnd < line.Length)
                {
                    //Python 3
                    if (Copyright_LorriVik_g3076._g3100(line, VariableEnd, ".contains(", false, true, true))
                    {
                        // Mode that emits the "in" operator, for example "s.contains(x)" becomes
                        // "x in s", and only when _g3100 confirms the text ".contains(" right
                        // after the variable.
                        int startOfParams = line.IndexOf('(', VariableEnd);
                        // _g189 gives the matching ')' for the '(' or -1, and with -1 the call is
                        // left untouched.
                        int endOfParams = Copyright_LorriVik_g181._g189(line, startOfParams);

                        if (endOfParams > -1)
                        {
                            string @params = Copyright_LorriVik_g181._g187(line, startOfParams, endOfParams);
                            if (@params.Length > 0)
                            {
                                string[] paramStrings = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(@params, ',', false);
                                // The split on ',' is done by a helper given a flag, which
                                // suggests commas nested in the argument are handled there, and
                                // the rewrite happens only when exactly one argument results.
                                if (paramStrings.Length == 1)
                                {
                                    // The span from the variable through the closing ')' is
                                    // replaced, so "s.contains(\"ab\")" becomes "\"ab\" in s".
                                    line = Copyright_LorriVik_g3076._g3117(line, VariableStart, 1 + endOfParams - VariableStart, @params + " in " + VariableName);
                                }
                            }
                        }
                    }
                }
                break;
            case "at":
                // Element access is left to _g761, which gets the offset of the method name rather
                // than of the variable.
                Copyright_LorriVik_g761(ref line, CppMethodNameStart);
                break;
            case "begin":
                // The no-argument begin call is renamed only in these two modes.
                if (App._g24)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "iterator", 0);
                else if (App._g49)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "GetEnumerator", 0);
                break;
            case "c_str":

                if (Copyright_LorriVik_g3076._g3100(line, VariableEnd, ".c_str()", false, true, true))
                {
                    // The first ')' after the variable closes "c_str()", because _g3100 already
                    // confirmed that exact text.
                    int endOfParams1 = line.IndexOf(')', VariableEnd);
                    // Removing from the dot through ')' leaves the bare variable, so
                    // "f(s.c_str())" becomes "f(s)".
                    line = line.Remove(VariableEnd, 1 + endOfParams1 - VariableEnd);
                }
                break;
            case "clear":
                // "s.clear();" becomes "s = \"\";" by replacing exactly the ".clear()" text, which
                // leaves the semicolon in place.
                if (Copyright_LorriVik_g3076._g3100(line, VariableEnd, ".clear()", false, true, true))
                    line = Copyright_LorriVik_g3076._g3117(line, VariableEnd, ".clear()".Length, " = \"\"");
                break;
            case "compare":
                // The mode that emits casefold leaves compare calls as they are, and _g764 may
                // move VariableStart and VariableEnd.
                if (!App.Copyright_LorriVik_g26)
                    _g764(ref line, CppMethodNameStart, VariableName, ref VariableStart, ref VariableEnd);
                break;
            case "empty":
                _g765(ref line, CppMethodNameStart, VariableName, ref VariableStart, ref VariableEnd);
                break;
            case "erase":
                // The text before the variable must be empty, "name =", or "X =" where X is the
                // _g3333 form of the name; anything else, such as "t = s.erase(0, 2)", counts as
                // using the result as a value, and only a message is reported.
                if (VariableStart != 0 && line.Substring(0, VariableStart).Trim().Length != 0 && line.Substring(0, VariableStart).Trim() != VariableName + " =" && line.Substring(0, VariableStart).Trim() != _g3245._g3333(Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(VariableName, 0)) + " =")
                {
                Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStandardStringEraseIfUsedAsRValue);
                }
                else
                {
                    int startOfParams = line.IndexOf('(', VariableEnd);
                    int endOfParams = Copyright_LorriVik_g181._g189(line, startOfParams);
                    // A variable name that _g3044._g3047 matches against ')' ends the erase
                    // handling without any change.
                    if (_g3044._g3047(VariableName, ')'))
                        break;
                    // The rewrite needs _g3283 to accept the text after the call's closing
                    // parenthesis, and otherwise the rvalue message is reported.
                    if (_g3245._g3283(line, endOfParams + 1))
                    {
                        if (VariableStart == 0 || line.Substring(0, VariableStart).Trim().Length == 0)
                        {
                            // A bare statement call gets "name = " put in front so the rewritten
                            // call's result is stored back in the variable.
                            line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + line.TrimStart();
                            // The search starts past the newly inserted name so it finds the one
                            // before ".erase": with VariableStart 0 and no prefix, "s.erase(0,
                            // 2);" becomes "s = s.erase(0, 2);", and the search from 1 finds s at
                            // 4.
                            VariableStart = Copyright_LorriVik_g3076._g3123(line, VariableName, VariableStart + VariableName.Length, true);
                            VariableEnd = VariableStart + VariableName.Length;
                            CppMethodNameStart = VariableEnd + 1;
                            startOfParams = line.IndexOf('(', VariableEnd);
                            endOfParams = Copyright_LorriVik_g181._g189(line, startOfParams);
                        }
                        // _g3873 rewrites the erase call itself, using the offsets that were just
                        // updated.
                        Copyright_LorriVik_g3856._g3873(ref line, VariableName, VariableStart, VariableEnd);
                    }
                    else
                    {
                        Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStandardStringEraseIfUsedAsRValue);
                    }
                }
                break;
            case "find":
                if (App._g24)
                {
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "indexOf", 1);
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "indexOf", 2);
                }
                else if (App._g49)
                {
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "IndexOf", 1);
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "IndexOf", 2);
                }
                break;
            case "insert":
                // Same rvalue guard and statement check as erase, but the message reported here is
                // the one for insert.
                if (VariableStart != 0 && line.Substring(0, VariableStart).Trim().Length != 0 && line.Substring(0, VariableStart).Trim() != VariableName + " =" && line.Substring(0, VariableStart).Trim() != _g3245._g3333(Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(VariableName, 0)) + " =")
                {
                Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStandardStringInsertIfUsedAsRValue);
                }
                else
                {
                    int startOfParams = line.IndexOf('(', VariableEnd);
                    int endOfParams = Copyright_LorriVik_g181._g189(line, startOfParams);
                    if (_g3245._g3283(line, endOfParams + 1))
                    {
                        if (VariableStart == 0 || line.Substring(0, VariableStart).Trim().Length == 0)
                        {
                            // As with erase, "name = " is put in front and every offset is found
                            // again, because the inserted text shifts the call to the right.
                            line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + line.TrimStart();
                            VariableStart = Copyright_LorriVik_g3076._g3123(line, VariableName, VariableStart + VariableName.Length, true);
                            VariableEnd = VariableStart + VariableName.Length;
                            CppMethodNameStart = VariableEnd + 1;
                            startOfParams = line.IndexOf('(', VariableEnd);
                            endOfParams = Copyright_LorriVik_g181._g189(line, startOfParams);
                        }
                        // In the _g49 mode only the two-argument form is renamed to Insert, and
                        // that happens before _g781 runs.
                        if (App._g49)
                            _g2712._g2717(ref line, VariableEnd, CppMethodName, "Insert", 2);

                        // _g781 is given the type name String or System.String for the mode, and
                        // it may update VariableStart.
                        if (App._g24)
                            Copyright_LorriVik_g781(ref line, "String", ref VariableStart, VariableEnd);
                        else if (App._g49)
                            Copyright_LorriVik_g781(ref line, "System.String", ref VariableStart, VariableEnd);
                    }
                    else
                    {
                        Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStandardStringInsertIfUsedAsRValue);
                    }
                }
                break;
            case "length":
            case "size":
                // size and length share one rewrite, so "s.size()" and "s.length()" produce the
                // same output.
                if (App._g24)
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "length", 0);
                else if (App._g49)
                    _g2712.Copyright_LorriVik_g2716(ref line, VariableEnd, CppMethodName + "()", "Length");
                else if (App.Copyright_LorriVik_g26)
                {
                    // The first ')' after the variable closes the empty argument list of size() or
                    // length().
                    int endOfParams = line.IndexOf(')', VariableEnd);
                    // For example "n = s.size();" becomes "n = len(s);".
                    line = Copyright_LorriVik_g3076._g3117(line, VariableStart, 1 + endOfParams - VariableStart, "len(" + VariableName + ")");
                    // VariableStart moves past "len(" so the offsets still point at the name: a
                    // variable that was at 0 is now at 4, and its end is at 5 for a one-letter
                    // name.
                    VariableStart = VariableStart + "len(".Length;
                    VariableEnd = VariableStart + VariableName.Length;
                }
                break;
            case "replace":
                // Same rvalue guard as erase and insert, reporting the message for replace.
                if (VariableStart != 0 && line.Substring(0, VariableStart).Trim().Length != 0 && line.Substring(0, VariableStart).Trim() != VariableName + " =" && line.Substring(0, VariableStart).Trim() != _g3245._g3333(Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(VariableName, 0)) + " =")
                {
                Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStandardStringReplaceIfUsedAsRValue);
                }
                else
                {
                    int startOfParams = line.IndexOf('(', VariableEnd);
                    int endOfParams = Copyright_LorriVik_g181._g189(line, startOfParams);
                    if (_g3245._g3283(line, endOfParams + 1))
                    {
                        if (VariableStart == 0 || line.Substring(0, VariableStart).Trim().Length == 0)
                        {
                            line = Copyright_LorriVik_g3076._g3094(line) + VariableName + " = " + line.TrimStart();
                            VariableStart = Copyright_LorriVik_g3076._g3123(line, VariableName, VariableStart + VariableName.Length, true);
                            VariableEnd = VariableStart + VariableName.Length;
                            CppMethodNameStart = VariableEnd + 1;
                            startOfParams = line.IndexOf('(', VariableEnd);
                            endOfParams = Copyright_LorriVik_g181._g189(line, startOfParams);
                        }
                        string @params = Copyright_LorriVik_g181._g187(line, startOfParams, endOfParams);
                        if (@params.Length > 0)
                        {
                            string[] commaSplit = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(@params, ',', false);
                            // Only the three-argument form (index, count, content) is rewritten,
                            // and other argument counts leave the call unchanged.
                            if (commaSplit.Length == 3)
                            {
                                string index = commaSplit[0].Trim();
                                string count = commaSplit[1].Trim();
                                string content = commaSplit[2].Trim();
                                if (App._g24)
                                {
                                    // With index "0" the kept prefix is empty: "s.replace(0, 3,
                                    // t)" becomes "(t + s.substring(3))".
                                    if (index == "0")
                                        line = line.Remove(VariableStart, 1 + endOfParams - VariableStart).Insert(VariableStart, "(" + content + " + " + VariableName + ".substring(" + count + "))");
                                    else if (_g3044._g3050(count, "- " + index))
                                    {
                                        // When count has the form "X - index", the piece kept
                                        // after the replacement starts at X; for "s.replace(2, n -
                                        // 2, t)", countWithoutExtra is "n", giving
                                        // "(s.substring(0, 2) + t + s.substring(n))".
                                        int startOfExtra = _g3044._g3055(count, "- " + index);
                                        string countWithoutExtra = count.Substring(0, startOfExtra).TrimEnd();
                                        line = line.Remove(VariableStart, 1 + endOfParams - VariableStart).Insert(VariableStart, "(" + VariableName + ".substring(0, " + index + ") + " + content + " + " + VariableName + ".substring(" + countWithoutExtra + "))");
                                    }
                                    else
                                        line = line.Remove(VariableStart, 1 + endOfParams - VariableStart).Insert(VariableStart, "(" + VariableName + ".substring(0, " + index + ") + " + content + " + " + VariableName + ".substring(" + index + " + " + count + "))");

                                    // In the general case "s.replace(2, 3, t)" becomes
                                    // "(s.substring(0, 2) + t + s.substring(2 + 3))"; then _g781
                                    // gets the type name String.
                                    Copyright_LorriVik_g781(ref line, "String", ref VariableStart, VariableEnd);
                                }
                                else if (App.Copyright_LorriVik_g26)
                                {
                                    // The slice forms follow the same three cases, so
                                    // "s.replace(0, 3, t)" becomes "(t + s[3:])".
                                    if (index == "0")
                                        line = line.Remove(VariableStart, 1 + endOfParams - VariableStart).Insert(VariableStart, "(" + content + " + " + VariableName + "[" + count + ":])");
                                    else if (_g3044._g3050(count, "- " + index))
                                    {
                                        int startOfExtra = _g3044._g3055(count, "- " + index);
                                        string countWithoutExtra = count.Substring(0, startOfExtra).TrimEnd();
                                        line = line.Remove(VariableStart, 1 + endOfParams - VariableStart).Insert(VariableStart, "(" + VariableName + "[0:" + index + "] + " + content + " + " + VariableName + "[" + countWithoutExtra + ":])");
                                    }
                                    else
                                        line = line.Remove(VariableStart, 1 + endOfParams - VariableStart).Insert(VariableStart, "(" + VariableName + "[0:" + index + "] + " + content + " + " + VariableName + "[" + index + " + " + count + ":])");

                                    // For the slice forms _g781 is given the lowercase type name
                                    // string.
                                    Copyright_LorriVik_g781(ref line, "string", ref VariableStart, VariableEnd);
                                }
                                else if (App._g49)
                                {
                                    // This mode keeps the index and count as they are:
                                    // "s.replace(2, 3, t)" becomes "s.Remove(2, 3).Insert(2, t)".
                                    line = line.Remove(VariableStart, 1 + endOfParams - VariableStart).Insert(VariableStart, VariableName + ".Remove(" + index + ", " + count + ").Insert(" + index + ", " + content + ")");

                                    Copyright_LorriVik_g781(ref line, "System.String", ref VariableStart, VariableEnd);
                                }
                            }
                        }
                    }
                    else
                    {
                        Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStandardStringReplaceIfUsedAsRValue);
                    }
                }
                break;
            case "rfind":
                // Both the one- and two-argument forms of rfind are renamed, to lastIndexOf or
                // LastIndexOf.
                if (App._g24)
                {
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "lastIndexOf", 1);
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "lastIndexOf", 2);
                }
                else if (App._g49)
                {
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "LastIndexOf", 1);
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "LastIndexOf", 2);
                }
                break;
            case "substr":
                // substr gets the same two-step renaming as rfind in these two modes.
                if (App._g24)
                {
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "substring", 1);
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "substring", 2);
                }
                else if (App._g49)
                {
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "Substring", 1);
                    _g2712._g2717(ref line, VariableEnd, CppMethodName, "Substring", 2);
                }
                else if (App.Copyright_LorriVik_g26)
                {
                    // The '(' is found with _g3122 starting at the variable's end, and its partner
                    // comes from _g189.
                    int leftParenthesis = Copyright_LorriVik_g3076._g3122(line, '(', VariableEnd);
                    int rightParenthesis = Copyright_LorriVik_g181._g189(line, leftParenthesis);
                    if (rightParenthesis > -1)
                    {
                        // Only the one-argument form becomes a slice: "s.substr(3)" becomes
                        // "s[3:]", while a two-argument substr is left unchanged.
                        string[] paramStrings = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(line, leftParenthesis, rightParenthesis), ',', false);
                        if (paramStrings.Length == 1)
                            line = Copyright_LorriVik_g3076._g3117(line, VariableEnd, 1 + rightParenthesis - VariableEnd, "[" + paramStrings[0].Trim() + ":]");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Converts each standard library call to equivalent .x code.
    /// </summary>
    public static void _g763(ref string line)
    {
        // std::make_optional and std::nullopt are rewritten to dotted form in every mode, before
        // any check that depends on the mode.
        line = Copyright_LorriVik_g3076._g3119(line, "std::make_optional", "std.make_optional", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "std::nullopt", "std.nullopt", true, true);

        // When _g620._g708("") holds, bare bad_optional_access and optional are given the std::
        // prefix so the mode-specific searches below can find them.
        if (_g620._g708(""))
        {
            line = Copyright_LorriVik_g3076._g3119(line, "bad_optional_access", "std::bad_optional_access", true, true);

            // The opening form depends on the mode, "optional(Of " under _g25 and "optional<"
            // otherwise, so the prefix is added to whichever opening that mode uses.
            if (App._g25)
                line = Copyright_LorriVik_g3076._g3119(line, "optional(Of ", "std::optional(Of ", true, true);
            else
                line = Copyright_LorriVik_g3076._g3119(line, "optional<", "std::optional<", true, true);
        }

        // Here bad_optional_access becomes System.ArgumentNullException, and each std::optional is
        // then rewritten according to its type argument.
        if (App._g49)
        {
            //std::bad_optional_access -> System.ArgumentNullException
            line = Copyright_LorriVik_g3076._g3119(line, "std::bad_optional_access", "System.ArgumentNullException", true, true);

            int indx = -1;
            // Each search starts one past the last hit; a rewritten occurrence no longer reads
            // std::optional, and one without a type argument is skipped, so the loop always moves
            // forward.
            while ((indx = Copyright_LorriVik_g3076._g3123(line, "std::optional", indx + 1, true)) > -1)
            {
                // When App._g83 is set the method returns at once and leaves the rest of the line
                // unconverted.
                if (App._g83)
                    return;

                int leftAngBracket = -1;
                int rightAngBracket = -1;
                // afterType is the offset just past "std::optional", where the type argument
                // should begin.
                int afterType = indx + "std::optional".Length;
                if (App._g25)
                {
                    //Visual Basic
                    //std::optional(Of int)
                    if (Copyright_LorriVik_g3076._g3100(line, afterType, "(Of ", true, true, true))
                    {
                        // Under _g25 the argument looks like "(Of int)", and _g189 gives the ')'
                        // that matches its opening parenthesis.
                        leftAngBracket = line.IndexOf('(', afterType);
                        rightAngBracket = Copyright_LorriVik_g181._g189(line, leftAngBracket);
                    }
                }
                else
                {
                    //std::optional<int>
                    if (Copyright_LorriVik_g3076._g3138(line, afterType) == '<')
                    {
                        // Otherwise the argument is an angle-bracket list, and the matching '>'
                        // comes from the angle-bracket matcher.
                        leftAngBracket = line.IndexOf('<', afterType);
                        rightAngBracket = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, leftAngBracket);
                    }
                }
                if (rightAngBracket > -1)
                {
                    // The bracketed text, brackets included, goes through _g2303 and is then
                    // tested by _g3579; if the test passes only the "std::optional" name becomes
                    // System.Nullable, otherwise it becomes std.optional, and in both cases the
                    // type argument is kept.
                    if (_g3505._g3579(_g2288._g2303(line.Substring(leftAngBracket, 1 + rightAngBracket - leftAngBracket))))
                        line = Copyright_LorriVik_g3076._g3117(line, indx, "std::optional".Length, "System.Nullable");
                    else
                        line = Copyright_LorriVik_g3076._g3117(line, indx, "std::optional".Length, "std.optional");
                }
            }
        }
        else if (App._g24)
        {
            //std::bad_optional_access -> java.util.NoSuchElementException
            line = Copyright_LorriVik_g3076._g3119(line, "std::bad_optional_access", "java.util.NoSuchElementException", true, true);

            int indx = -1;
            // In this mode only the "std::optional<" spelling is searched for, so an occurrence
            // without an angle-bracket argument is never rewritten.
            while ((indx = Copyright_LorriVik_g3076._g3123(line, "std::optional<", indx + 1, true)) > -1)
            {
                if (App._g83)
                    return;

                int leftAngBracket = line.IndexOf('<', indx);
                // The matching '>' is taken as the end, so a nested template in the type argument
                // is kept whole.
                int rightAngBracket = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, leftAngBracket);
                if (rightAngBracket > -1)
                {
                    // innerType is the text between the angle brackets as returned by _g2430's
                    // helper _g2466.
                    string innerType = _g2430.Copyright_LorriVik_g2466(Copyright_LorriVik_g181._g187(line, leftAngBracket, rightAngBracket));

                    // With _g3887 set and a non-empty innerType, the whole "std::optional<T>" span
                    // through '>' is replaced by innerType.
                    if (Options._g3883._g3887 && innerType.Length > 0)
                    {
                        if (innerType.Length > 0)
                            line = Copyright_LorriVik_g3076._g3117(line, indx, 1 + rightAngBracket - indx, innerType);
                        else
                            line = Copyright_LorriVik_g3076._g3117(line, indx, "std::optional".Length, "std.optional");
                    }
                    else if (Options._g3883._g3885)
                        line = Copyright_LorriVik_g3076._g3117(line, indx, "std::optional".Length, "java.util.Optional");
                    else
                        line = Copyright_LorriVik_g3076._g3117(line, indx, "std::optional".Length, "std.optional");
                }
            }
        }
    }
}
