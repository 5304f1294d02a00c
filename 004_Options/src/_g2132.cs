/*
 * Rewrites single lines of C#-style source into Python syntax, and sometimes edits the surrounding
 * list of lines as well. It has one static method per construct: generic arguments, logical
 * operators, assignments inside expressions, casts, null and this comparisons, integer division,
 * modulo, ternaries, for loops, increments and switch statements. Most methods take the line by
 * ref and edit it in place, scanning for an operator and restarting the search after each rewrite
 * so that shifted text is looked at again. Several loops poll App._g69 and return early with a
 * partly converted line when it is set. Switch conversion keeps state across calls in the _g2124
 * object on top of the switches stack: case lines record their conditions there and the default
 * line reads them back. Constructs that cannot be converted are reported through _g2237._g2260
 * with a _g440 value.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class _g2132
{
    /// <summary>
    /// Placeholder call name. _g2138 leaves an "end" assignment untouched when the line contains
    /// this name followed by "(", and _g2148 replaces the name with print.
    /// </summary>
    public const string _g2133 = "python_print";

    public const string _g2134 = "_";

    public const string _g2135 = "_static_initializer";

    // Removes '<...>' segments that are directly followed by '(', '.', ')' or '['.
    public static void Copyright_LorriVik_g2136(ref string line)
    {
        // Starting at -1 makes the first search begin at index 0. After each match the search
        // resumes one past the '<', so the character that moved into that slot after a removal is
        // not examined again.
        int i = -1;
        while ((i = _g2782._g2828(line, '<', i + 1)) > -1)
        {
            // closingIndex is the position _g374._g404 returns for the '<' at i. A value of -1
            // leaves the '<' in place.
            int closingIndex = _g374._g404(line, i);
            // Requiring closingIndex to be below Length - 1 guarantees that closingIndex + 1 is a
            // valid index for the character lookup that follows.
            if ((closingIndex > -1) && (closingIndex < (line.Length - 1))) //skip the end
            {
                char nextChar = _g2782._g2844(line, closingIndex + 1);
                if (nextChar == '(')
                {
                    // When App._g12 is set, a segment is kept if the text ending at i - 1 is
                    // const_cast or reinterpret_cast; in every other case it is removed. For
                    // "Foo<int>(x)", i is 3 and closingIndex is 7, so 1 + 7 - 3 = 5 characters are
                    // removed and "Foo(x)" remains.
                    if ((!App._g12) || (!(_g2782._g2807(line, i - 1, "const_cast", true, false) || _g2782._g2807(line, i - 1, "reinterpret_cast", true, false))))
                    {
                        line = line.Remove(i, 1 + closingIndex - i);
                    }
                }
                else if ((nextChar == '.') || (nextChar == ')') || (nextChar == '['))
                {
                    // A member access, closing paren or indexer after the segment removes it
                    // without the cast-name check, so "List<int>.Count" becomes "List.Count".
                    line = line.Remove(i, 1 + closingIndex - i);
                }
            }
        }
    }

    // Convert || to the Python or operator, && to the Python and operator, and ! to the Python not operator.
    public static void _g2137(ref string line)
    {
        // Padding " and " with spaces works whether or not the source had spaces. "a&&b" becomes
        // "a and b", while "a && b" first becomes "a  and  b" and the next two replacements shrink
        // both double spaces back to one.
        line = _g2782._g2824(line, "&&", " and ", true, false); // Need a separate replacement for cases where the user doesn't use whitespace around the operator.
        line = _g2782._g2824(line, "  and", " and", true, false); // Convert 'and' converted from '&&' down to single whitespace using this technique (need to convert to double whitespace due to previous line, then back to single whitespace).
        line = _g2782._g2824(line, "and  ", "and ", true, false);
        line = _g2782._g2824(line, "||", " or ", true, false); // Need a separate replacement for cases where the user doesn't use whitespace around the operator.
        line = _g2782._g2824(line, "  or", " or", true, false); // Convert 'or' converted from '||' down to single whitespace using this technique (need to convert to double whitespace due to previous line, then back to single whitespace).
        line = _g2782._g2824(line, "or  ", "or ", true, false);
        line = _g2782._g2824(line, "! ", "!", true, false); // Remove space between NOT operator and the operand.

        // Second pass: every '!' still present becomes Python not, either directly before a
        // parenthesis or by wrapping its operand.
        int i = -1;
        while ((i = _g2782._g2828(line, '!', i + 1)) > -1)
        {
            // For "!(a or b)" only the single character is replaced, giving "not(a or b)".
            if (line[i + 1] == '(')
            {
                // If the NOT operator is followed immediately by an open paren, there's no need for explicit grouping.
                line = _g2782._g2823(line, i, 1, "not");
            }
            else
            {
                // conditionStr is the operand text _g2540._g2605 returns for the '!' at i. When it
                // is empty, the '!' stays and the search moves on from i + 1.
                string conditionStr = _g2540._g2605(line, i, _g2538.None);
                if (conditionStr.Length > 0)
                {
                    // idx marks where the operand ends, computed as the '!' position plus the
                    // operand length. It decides whether anything other than a terminator follows
                    // the operand.
                    int idx = i + conditionStr.Length;
                    // An operand that runs to the end of the line, or is followed only by a final
                    // ';' or ':', needs no grouping. For "if !done:" with operand "done", i is 3
                    // and idx is 7, which equals Length - 2 with ':' last, so the result is "if
                    // not done:".
                    if ((idx == (line.Length - 1)) || ((idx == (line.Length - 2)) && ((line[line.Length - 1] == ';') || (line[line.Length - 1] == ':'))))
                    {
                        line = _g2782._g2823(line, i, 1, "not ");
                    }
                    else
                    {
                        // Otherwise the '!' and its operand are replaced together by a
                        // parenthesised not, so that later operators are not pulled under it. With
                        // operand "a", "!a and b" becomes "(not a) and b", replacing 1 + idx - i =
                        // 2 characters.
                        line = _g2782._g2823(line, i, 1 + idx - i, "(not " + conditionStr.Trim() + ")");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns '=' signs that sit inside conditions into ':='. The line is walked from right to left,
    /// and the rightmost plain top-level '=' is kept as the statement's own assignment. An '=' is
    /// converted when the line starts with while, do or if, or when the _g372.Round or _g372.Square
    /// check flags its position. With firstOnly false, an '=' left of the kept one is also
    /// converted when it or the kept one is compound, so "a = b = c" stays a chained assignment.
    /// </summary>
    public static void _g2138(ref string line, bool firstOnly)
    {
        // Any "++" or "--" on the line leaves it unchanged here; _g2157 rewrites those operators.
        if ((_g2782._g2828(line, "++", 0, false, true) > -1) || (_g2782._g2828(line, "--", 0, false, true) > -1))
        {
            return;

        }

        bool foundAssignment = false;
        bool foundFirstCompoundAssignment = false;
        int i = line.Length; // Start at the rear and work our way to the front.
        // Because the scan runs backwards, a replacement at i only shifts text to the right of i,
        // which has already been handled. The next search from i - 1 therefore still lands on
        // unvisited positions.
        while ((i = _g2782._g2832(line, '=', i - 1)) > -1)
        {
            bool is_Direct_Assignment = false;
            string operandStr;
            // An '=' at index 0 has no preceding character, so operandStr is set to empty instead
            // of reading Substring(-1, 2).
            if (i == 0)
            {
                operandStr = "";
            }
            else if ((line.Substring(i - 1, 2) == "==") || (line.Substring(i - 1, 2) == "!="))
            {
                // For "a == b" the second '=' is found at 3. Stepping i back to 2 makes the next
                // search start at 1, which is past the first '='.
                i--; // move before both chars of the two char equality or inequality operator.
                continue;
            }
            else if (_g2782._g2844(line, i + 1) == '>')
            {
                // this is a lambda. No need to convert anything.
                continue;
            }
            else
            {
                // operandStr holds the character before '=' plus the '=' itself, so compound
                // operators such as "+=" and the comparisons below can be recognised from two
                // characters.
                operandStr = line.Substring(i - 1, 2);
                // ":=" is an assignment that has already been converted, and "<=" and ">=" are
                // comparisons, so none of them counts as an assignment.
                if (operandStr == ":=" || operandStr == "<=" || operandStr == ">=")
                {
                    continue;
                }
            }
            
            // In lines that start with while or do, every remaining '=' is converted, whatever the
            // tracking state below says.
            if (_g2782.Copyright_LorriVik_g2806(line, 0, "while", true, false))
            {
                is_Direct_Assignment = true;
            }
            else if (_g2782.Copyright_LorriVik_g2806(line, 0, "do", true, false))
            {
                is_Direct_Assignment = true;
            }
            else if (_g374._g393(line, i, _g372.Round))
            {
                if (!(_g2782._g2807(line, i - 1, "end", true, false) && (Copyright_LorriVik_g981._g990(line, _g2133 + "(") > -1)))
                {
                    is_Direct_Assignment = true;
                }
            }
            else if (_g2782.Copyright_LorriVik_g2806(line, 0, "if", true, false))
            {
                is_Direct_Assignment = true;
            }
            else if (_g374._g393(line, i, _g372.Square))
            {
                is_Direct_Assignment = true;
            }
            else if (foundAssignment)
            {
                // foundAssignment means a top-level assignment further right has already been
                // kept. With firstOnly set, any further '=' to its left is left untouched.
                if (firstOnly) // only convert the first one if requested.
                {
                    continue;
                }
                else if (foundFirstCompoundAssignment)
                {
                    // Once the kept rightmost assignment is compound, every top-level '=' further
                    // left is converted.
                    is_Direct_Assignment = true;
                }
                else if (IsCompoundAssignment(operandStr))
                {
                    // A compound operator to the left of a plain kept assignment is converted too.
                    // Two plain ones, as in "a = b = c", stay a chained assignment.
                    is_Direct_Assignment = true;
                }
            }
            else
            {
                // The first top-level '=' met from the right is kept as the statement's own
                // assignment. Whether it is compound decides how the ones to its left are treated.
                foundAssignment = true;
                if (IsCompoundAssignment(operandStr))
                {
                    foundFirstCompoundAssignment = true;
                }
            }

            if (is_Direct_Assignment)
            {
                // When Options._g2164._g2168 is set, the '=' is replaced by ":=". Otherwise
                // _g440.AssignmentsWithinExpressionsNotConverted is reported and the method stops
                // at the first such '=', leaving everything to its left unchanged.
                if (Options._g2164._g2168)
                {
                    line = _g2782._g2823(line, i, 1, ":=");
                }
                else
                {
                    _g2237._g2260(_g440.AssignmentsWithinExpressionsNotConverted);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Recognises seven two-character operators. The argument always has the character before '='
    /// as its first character.
    /// </summary>
    private static bool IsCompoundAssignment(string op)
    {
        return (op == "+=") || (op == "-=") || (op == "*=") || (op == "/=") || (op == "%=") || (op == "&=") || (op == "|=");
    }

    // Converts C# casts into Python conversion calls or removes them.
    public static void _g2140(ref string line)
    {
        // i is not advanced after a rewrite, so the search restarts at the same position and the
        // text just produced, including nested casts, is examined again. i moves on only when
        // nothing is rewritten at that position.
        int i = 0;
        while ((i = _g2782._g2828(line, '(', i)) > -1)
        {
            // When App._g69 is set the loop returns at once, leaving casts after i unconverted.
            if (App._g69)
            {
                return;
            }

            // _g1287._g1319 decides whether the '(' at i opens a cast. It gives the index of the
            // closing ')', the type text in prefix and the operand in castedObj, and it may also
            // rewrite line through ref.
            if (_g1287._g1319(ref line, i, out int rightIndex, out string prefix, out string castedObj))
            {
                // afterTail is one past the operand, found by searching for castedObj from
                // rightIndex. For "(int)x + 1" with castedObj "x", rightIndex is 4 and "x" sits at
                // 5, so afterTail is 6 and "(int)x" becomes "int(x)".
                int afterTail = Copyright_LorriVik_g981._g990(line, castedObj, rightIndex) + castedObj.Length;
                switch (prefix)
                {
                    case "bool": case "System.Boolean": case "Boolean":
                        line = _g2782._g2823(line, i, afterTail - i, "bool(" + castedObj.Trim() + ")");
                        continue;
                    case "float": case "double": case "System.Single": case "Single": case "System.Double": case "Double":
                        line = _g2782._g2823(line, i, afterTail - i, "float(" + castedObj.Trim() + ")");
                        continue;
                    case "String": case "string": case "str":
                        line = _g2782._g2823(line, i, afterTail - i, "str(" + castedObj.Trim() + ")");
                        continue;
                    case "int": case "long": case "short": case "byte": case "System.Int32": case "Int32": case "System.Int64": case "Int64": case "System.Int16": case "Int16": case "sbyte": case "System.SByte": case "SByte": case "System.Byte": case "Byte":
                        // When "int(" ends right before i, an outer conversion already exists. The
                        // inner cast then loses only its 1 + rightIndex - i characters of
                        // parenthesised type, and its operand stays inside the outer int(.
                        if (_g2782._g2807(line, i - 1, "int(", true, false))
                        {
                            // If there are two nested casts, e.g. (int) ( (char) delim ), remove the inner one.
                            line = line.Remove(i, 1 + rightIndex - i);
                            continue;
                        }
                        // char literals cast to int need to convert to their code point:
                        if (Copyright_LorriVik_g2871._g2914(castedObj))
                        {
                            line = _g2782._g2823(line, i, afterTail - i, "ord(" + castedObj.Trim() + ")");
                        }
                        else
                        {
                            line = _g2782._g2823(line, i, afterTail - i, "int(" + castedObj.Trim() + ")");
                        }
                        continue;
                    case "char": case "System.Char": case "Char":
                        if (Copyright_LorriVik_g2871.Copyright_LorriVik_g156(castedObj, out string content, out _, out string afterContentRemainder, false, false))
                        {
                            if (Copyright_LorriVik_g2871.Copyright_LorriVik_g2936(content) && (afterContentRemainder.Length == 0))
                            {
                                line = _g2782._g2823(line, i, afterTail - i, "chr(" + castedObj.Trim() + ")");
                            }
                            else
                            {
                                line = line.Remove(i, 1 + rightIndex - i);
                            }
                        }
                        else
                        {
                            ++i;
                        }
                        continue;
                    default:
                        // If the cast has only a space after it and before the operand, there's no need to keep the extra space post-conversion:
                        if ((rightIndex + 1 < line.Length) && (line[rightIndex + 1] == ' '))
                        {
                            line = line.Remove(rightIndex + 1, 1);
                        }
                        line = line.Remove(i, 1 + rightIndex - i);// Remove Casting
                        continue;
                }
            }
            ++i;
        }
    }
    /// <summary>
    /// Characters that stop the keyword-on-the-left branch of ConvertEqualityComparison when found
    /// directly before the null or this keyword.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<char> PrecedingOperatorChars = new System.Collections.Generic.HashSet<char>() { '+', '-', '!', '~', '*', '/', '%', '<', '>' };
    /// <summary>
    /// Operators around which _g2150 groups relational comparisons, searched in list order.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> EqualityOperators = new System.Collections.Generic.List<string>() { "==", "!=" }; // don't use '<=' and '>=' here
    // Converts '==' and '!=' comparisons against 'null' or 'this' into the Python 'is' and 'is not' operators.
    public static void Copyright_LorriVik_g2141(ref string line)
    {
        // Two passes run, first over "null" and then over "this". Each search starts after the
        // keyword start that _g2144 may have moved through ref, so inserted text does not cause
        // the same keyword to be found twice.
        int i = -1;
        while ((i = _g2782._g2829(line, "null", i + 1, true)) > -1)
        {
            if (App._g69)
            {
                return;
            }

            // j is one past the keyword, so a "null" found at 5 gives j = 9.
            int j = i + "null".Length;
            _g2144(ref line, "null", ref i, ref j);
        }

        i = -1;
        while ((i = _g2782._g2829(line, "this", i + 1, true)) > -1)
        {
            if (App._g69)
            {
                return;
            }

            int j = i + "this".Length;
            _g2144(ref line, "this", ref i, ref j);
        }
    }

    /// <summary>
    /// Tries two layouts for one keyword and one operator: the keyword before the operator, then an
    /// operand before the operator with the keyword after it. Spaces are inserted around the
    /// operator before the checks run. The finally block therefore restores line, keywordStart and
    /// keywordEnd whenever no replacement was made, including after every early return.
    /// </summary>
    private static void ConvertEqualityComparison(ref string line, string keyword, string op, string replacement, ref int keywordStart, ref int keywordEnd)
    {
        int length = op.Length;
        string currLine = line;
        bool modified = false;

        int origStart = keywordStart;
        int origEnd = keywordEnd;

        try
        {
            if (keywordEnd < line.Length)
            {
                if (_g2782.Copyright_LorriVik_g2806(line, keywordEnd, op, true, true))
                {
                    int index = Copyright_LorriVik_g981._g990(line, op, keywordEnd);
                    // Makes sure spaces surround op, so "null==x" becomes "null == x" before the
                    // operand is read.
                    if (line[index - 1] != ' ')
                    {
                        line = line.Insert(index, " ");
                        ++index;
                    }
                    // The check index < Length - length keeps index + length inside the string
                    // before that character is read.
                    if (index < line.Length - length)
                    {
                        if (line[index + length] != ' ')
                        {
                            line = line.Insert(index + length, " ");
                        }
                    }
                    // The right operand is read starting from the last character of op.
                    string currOperand = _g2540._g2605(line, index + length - 1, _g2538.None).Trim();
                    if (currOperand.Length == 0)
                    {
                        return;
                    }
                    bool is_Str_Literal = Copyright_LorriVik_g2871.Copyright_LorriVik_g156(currOperand, out string str_Content, out string curr_OperandLiteralAfter, out string curr_OperandLiteralRemainder, false, false);
                    if (is_Str_Literal && (curr_OperandLiteralAfter.Length == 0) && (curr_OperandLiteralRemainder.Length == 0) && Copyright_LorriVik_g2871._g2940(str_Content))
                    {
                        return;
                    }

                    // A character from PrecedingOperatorChars directly before the keyword, as in
                    // "!this == x", leaves the comparison unchanged.
                    if (keywordStart > 0)
                    {
                        char charBehind = _g2782.Copyright_LorriVik_g2846(line, keywordStart - 1);
                        if (PrecedingOperatorChars.Contains(charBehind))
                        {
                            return;
                        }
                    }

                    // If _g2540._g2628 yields a non-empty part of the operand and
                    // _g3567._g3238._g142 accepts it, nothing changes.
                    string dottedBehind = _g2540._g2628(currOperand);
                    if (dottedBehind.Length > 0)
                    {
                        if (_g3567._g3238._g142(dottedBehind))
                        {
                            return;
                        }
                    }

                    // modified is set before the replacement, so the finally block keeps every
                    // edit made from this point on.
                    modified = true;
                    if (replacement.Length > 0)
                    {
                        line = _g2782._g2823(line, index, length, replacement);
                    }

                    // With a replacement other than "is not", the negation becomes a "not " placed
                    // before the keyword. index and both keyword positions then move right by
                    // those four characters.
                    if ((op == "!=") && (replacement != "is not"))
                    {
                        string transferString = "not " + keyword;
                        int deltaSize = "not ".Length;
                        line = _g2782._g2823(line, keywordStart, keyword.Length, transferString);
                        index += deltaSize;
                        keywordStart = keywordStart + deltaSize;
                        keywordEnd = keywordEnd + deltaSize;
                    }
                }
            }
            // Second layout: op ends right before the keyword, as in "x == null", checked
            // backwards from keywordStart - 1.
            if (_g2782._g2807(line, keywordStart - 1, op, true, true))
            {
                // index is the start of op, found by _g992 from keywordStart.
                int index = Copyright_LorriVik_g981._g992(line, op, keywordStart);
                if (keywordEnd < line.Length)
                {
                    char ch = _g2782._g2844(line, keywordEnd);
                    // A '.' or '[' after the keyword, as in "a == this.b", means the keyword
                    // begins a longer expression, so nothing changes.
                    if ((ch == '.') || (ch == '['))
                    {
                        return;
                    }
                }
                if (index > 0)
                {
                    // A space inserted before op also pushes the keyword one place right, so both
                    // keyword positions are incremented.
                    if (line[index - 1] != ' ')
                    {
                        line = line.Insert(index, " ");
                        ++index;
                        keywordStart = keywordStart + 1;
                        keywordEnd = keywordEnd + 1;
                    }
                }
                string currOperand = _g2540._g2604(line, index - 1, _g2538.None).Trim();
                bool is_Str_Literal = Copyright_LorriVik_g2871.Copyright_LorriVik_g156(currOperand, out string str_Content, out string curr_OperandLiteralAfter, out string curr_OperandLiteralRemainder, false, false);
                if (is_Str_Literal && (curr_OperandLiteralAfter.Length == 0) && (curr_OperandLiteralRemainder.Length == 0) && Copyright_LorriVik_g2871._g2940(str_Content))
                {
                    return;
                }
                // A left operand that contains '(' and that _g1287._g1319 parses as a cast whose
                // type _g2940 accepts is also left alone. The call works on the local copy
                // currOperand, not on line.
                if (Copyright_LorriVik_g981._g983(currOperand, '(') && _g1287._g1319(ref currOperand, 0, out _, out string castType, out _))
                {
                    if (Copyright_LorriVik_g2871._g2940(castType))
                    {
                        return;
                    }
                }
                // A missing space after op is inserted, which again moves the keyword right by
                // one.
                if (line[index + length] != ' ')
                {
                    line = line.Insert(index + length, " ");
                    keywordStart = keywordStart + 1;
                    keywordEnd = keywordEnd + 1;
                }
                // The _g2628 and _g142 test applies only to this; null comparisons skip it.
                if (keyword != "null")
                {
                    string dottedBehind = _g2540._g2628(currOperand);
                    if (dottedBehind.Length > 0)
                    {
                        if (_g3567._g3238._g142(dottedBehind))
                        {
                            return;
                        }
                    }
                }
                modified = true;
                if (replacement.Length > 0)
                {
                    line = _g2782._g2823(line, index, length, replacement);
                    int deltaSize;
                    // The keyword shifts by the length difference between op and its replacement:
                    // 0 for "==" to "is" and 4 for "!=" to "is not". In "x != null" the keyword
                    // start moves from 5 to 9, matching "x is not null".
                    if (replacement.Length > length)
                    {
                        deltaSize = replacement.Length - length;
                    }
                    else
                    {
                        deltaSize = length - replacement.Length;
                    }
                    keywordStart = keywordStart + deltaSize;
                    keywordEnd = keywordEnd + deltaSize;
                }
                if (op == "!=")
                {
                    if (replacement != "is not")
                    {
                        // Puts "not " before the left operand, which is located by searching
                        // backwards from index.
                        int s = _g2782._g2832(line, currOperand, index, true);
                        line = _g2782._g2823(line, s, currOperand.Length, "not " + currOperand);
                        int deltaSize = "not ".Length;
                        keywordStart = keywordStart + deltaSize;
                        keywordEnd = keywordEnd + deltaSize;
                    }
                }
            }
        }
        finally
        {
            // Restoring all three values undoes the spaces inserted by a failed attempt, so
            // callers see either a converted line or the unchanged one.
            if (!modified)
            {
                line = currLine;
                keywordStart = origStart;
                keywordEnd = origEnd;
            }
        }
    }

    /// <summary>
    /// Returns at once when the line contains neither "==" nor "!=". Otherwise it tries "==" to
    /// "is" first and then "!=" to "is not", and the second attempt starts from the keyword
    /// positions the first one left. For "if x != null:" the first attempt finds no "==" beside the
    /// keyword and restores the line, and the second produces "if x is not null:".
    /// </summary>
    public static void _g2144(ref string line, string keyword, ref int keywordStart, ref int keywordEnd)
    {
        if ((Copyright_LorriVik_g981._g990(line, "==") == -1) && (Copyright_LorriVik_g981._g990(line, "!=") == -1))
        {
            return;
        }

        ConvertEqualityComparison(ref line, keyword, "==", "is", ref keywordStart, ref keywordEnd);
        ConvertEqualityComparison(ref line, keyword, "!=", "is not", ref keywordStart, ref keywordEnd);
    }

    // Because integer division produces a float in Python, we need to add an explicit truncation, e.g. math.trunc(x / y).
    public static void _g2145(ref string line)
    {
        // Each '/' is examined in turn. Float casts and float-parsing calls among the operands are
        // rewritten as float(...). Truncation is added only when both operands are literals
        // accepted by _g2928; any other pair of plain operands only produces a
        // _g440.PossibleIntegerDivision notice.
        int i = -1;
        while ((i = _g2782._g2828(line, '/', i + 1)) > -1)
        {
            if (App._g69)
            {
                return;
            }

            // isAssignment marks "/=", which later rebuilds the whole line as an assignment.
            bool isAssignment = (((i + 1) < line.Length) && (line[i + 1] == '='));
            // An empty left operand, such as for a '/' at the start of the line, leaves that '/'
            // alone.
            string baseLeftOperand = _g2540._g2604(line, i, _g2538.None).Trim();
            if (baseLeftOperand.Length == 0)
            {
                continue;
            }

            // leftOperandIndex is where the left operand begins, found by searching backwards from
            // the '/'.
            int leftOperandIndex = Copyright_LorriVik_g981._g992(line, baseLeftOperand, i);

            // A C-style float or double cast on the left becomes float(...), so "(float)a" turns
            // into "float(a)". No truncation is added in that case, and the loop moves on to the
            // next '/'.
            if (Copyright_LorriVik_g981._g985(baseLeftOperand, "(float)"))
            {
                string afterCast = baseLeftOperand.Substring("(float)".Length).TrimStart(Array.Empty<char>());
                string rep = "float(" + afterCast + ")";
                line = _g2782._g2823(line, leftOperandIndex, baseLeftOperand.Length, rep);
            }
            else if (Copyright_LorriVik_g981._g985(baseLeftOperand, "(double)"))
            {
                string afterCast = baseLeftOperand.Substring("(double)".Length).TrimStart(Array.Empty<char>());
                string rep = "float(" + afterCast + ")";
                line = _g2782._g2823(line, leftOperandIndex, baseLeftOperand.Length, rep);
            }
            else
            {
                // A float-parsing call that forms the whole operand keeps its argument list and is
                // renamed to "float", so "Float.parseFloat(s)" becomes "float(s)".
                if (Copyright_LorriVik_g981._g985(baseLeftOperand, "Float.parseFloat(") || Copyright_LorriVik_g981._g985(baseLeftOperand, "Double.parseDouble(") || Copyright_LorriVik_g981._g985(baseLeftOperand, "Float.valueOf(") || Copyright_LorriVik_g981._g985(baseLeftOperand, "Double.valueOf("))
                {
                    // The match of the first '(' must be the operand's last character, so a call
                    // followed by more text, such as "Float.valueOf(a).x", is not renamed.
                    if (_g374._g382(baseLeftOperand, baseLeftOperand.IndexOf('(')) == baseLeftOperand.Length - 1)
                    {
                        int openPIndex = line.IndexOf('(', leftOperandIndex);
                        line = _g2782._g2823(line, leftOperandIndex, openPIndex - leftOperandIndex, "float");
                        continue;
                    }
                }

                bool leftIsNotLiteral;
                if (Copyright_LorriVik_g2871.Copyright_LorriVik_g156(baseLeftOperand, out string leftContent, out _, out _, false, false))
                {
                    if (!Copyright_LorriVik_g2871._g2928(leftContent))
                    {
                        continue;
                    }
                    leftIsNotLiteral = false;
                }
                else
                {
                    leftIsNotLiteral = true;
                }

                // find right operand now:
                string rightOperand;
                // For "/=" the right operand is read starting at the '=', so the '=' is not taken
                // as part of the operand.
                if (line[i + 1] == '=')
                {
                    rightOperand = _g2540._g2605(line, i + 1, _g2538.None).Trim();
                }
                else
                {
                    rightOperand = _g2540._g2605(line, i, _g2538.None).Trim();
                }
                if (rightOperand.Length > 0)
                {
                    // The tests below use the text _g2540._g2613 returns for the right operand.
                    // rightOperand itself still defines the span that gets replaced.
                    string rightOperandWithoutIntCasting = _g2540._g2613(rightOperand);
                    int rightOperandIndex = Copyright_LorriVik_g981._g990(line, rightOperand, i);
                    if (Copyright_LorriVik_g981._g985(rightOperandWithoutIntCasting, "(float)"))
                    {
                        string afterCast = rightOperandWithoutIntCasting.Substring("(float)".Length).TrimStart(Array.Empty<char>());
                        string rep = "float(" + afterCast + ")";
                        line = _g2782._g2823(line, rightOperandIndex, rightOperand.Length, rep);
                    }
                    else if (Copyright_LorriVik_g981._g985(rightOperandWithoutIntCasting, "(double)"))
                    {
                        string afterCast = rightOperandWithoutIntCasting.Substring("(double)".Length).TrimStart(Array.Empty<char>());
                        string rep = "float(" + afterCast + ")";
                        line = _g2782._g2823(line, rightOperandIndex, rightOperand.Length, rep);
                    }
                    else
                    {
                        if (Copyright_LorriVik_g981._g985(rightOperandWithoutIntCasting, "Float.parseFloat(") || Copyright_LorriVik_g981._g985(rightOperandWithoutIntCasting, "Double.parseDouble(") || Copyright_LorriVik_g981._g985(rightOperandWithoutIntCasting, "Float.valueOf(") || Copyright_LorriVik_g981._g985(rightOperandWithoutIntCasting, "Double.valueOf("))
                        {
                            if (_g374._g382(rightOperandWithoutIntCasting, rightOperandWithoutIntCasting.IndexOf('(')) == rightOperandWithoutIntCasting.Length - 1)
                            {
                                int openPIndex = line.IndexOf('(', rightOperandIndex);
                                line = _g2782._g2823(line, rightOperandIndex, openPIndex - rightOperandIndex, "float");
                                continue;
                            }
                        }

                        bool rightIsNotLiteral;
                        if (Copyright_LorriVik_g2871.Copyright_LorriVik_g156(rightOperandWithoutIntCasting, out string rightContent, out _, out _, false, false))
                        {
                            if (!Copyright_LorriVik_g2871._g2928(rightContent))
                            {
                                continue;
                            }
                            rightIsNotLiteral = false;
                        }
                        else
                        {
                            rightIsNotLiteral = true;
                        }

                        // Truncation is inserted only when both sides are accepted literals.
                        // Otherwise the line stays as it is, apart from the notice.
                        if (leftIsNotLiteral || rightIsNotLiteral)
                        {
                            _g2237._g2260(_g440.PossibleIntegerDivision);
                        }
                        else
                        {
                            int afterTail = rightOperandIndex + rightOperand.Length;
                            if (isAssignment)
                            {
                                // For "/=" the whole line is rebuilt from its indentation as "left
                                // = math.trunc(left / float(right))".
                                line = _g2782._g2800(line) + baseLeftOperand + " = math.trunc(" + baseLeftOperand + " / float(" + rightOperandWithoutIntCasting + "))";
                                // i is set to the length of the rebuilt text up to "float(", so
                                // the next search starts inside the right operand, past the new
                                // '/'.
                                i = (_g2782._g2800(line) + baseLeftOperand + " = math.trunc(" + baseLeftOperand + " / float(").Length;
                            }
                            else
                            {
                                line = _g2782._g2823(line, leftOperandIndex, afterTail - leftOperandIndex, "math.trunc(" + baseLeftOperand + " / float(" + rightOperandWithoutIntCasting + "))");
                                // The inserted "math.trunc(" moves the '/' right by 11 characters,
                                // so adding 12 puts the next search past it. For "7 / 2", the '/'
                                // at 2 ends up at 13 in "math.trunc(7 / float(2))", and the search
                                // resumes at 15.
                                i = i + "math.trunc(".Length + 1;
                            }
                        }
                    }
                }
            }
        }
    }

    // Converts modulo assignments and the modulo operator into math.fmod calls.
    public static void Copyright_LorriVik_g2146(ref string line)
    {
        // A "%=" is first expanded into a plain assignment so that the loop below converts its
        // '%'. "x %= 3" becomes "x = x %  3", and then "x = math.fmod(x, 3)" when the operands are
        // read as x and 3.
        int i = _g2782._g2828(line, "%=", 0, false, true);
        if (i > -1)
        {
            string colonLeftOperand = line.Substring(0, i).Trim();
            string colonRightOperand = line.Substring(i + "%=".Length);
            line = _g2782._g2800(line) + colonLeftOperand + " = " + colonLeftOperand + " % " + colonRightOperand;
        }

        i = -1;
        // Each '%' with an operand on both sides becomes math.fmod(left, right), covering the span
        // from the start of the left operand to the end of the right one. A '%' missing either
        // operand is skipped.
        while ((i = _g2782._g2828(line, '%', i + 1)) > -1)
        {
            string leftOperand = _g2540._g2604(line, i, _g2538.None);
            string rightOperand = _g2540._g2605(line, i, _g2538.None);
            if ((leftOperand.Length > 0) && (rightOperand.Length > 0))
            {
                int leftOperandIndex = Copyright_LorriVik_g981._g992(line, leftOperand, i);
                int afterTail = Copyright_LorriVik_g981._g990(line, rightOperand, i) + rightOperand.Length;
                line = _g2782._g2823(line, leftOperandIndex, afterTail - leftOperandIndex, "math.fmod(" + leftOperand.Trim() + ", " + rightOperand.Trim() + ")");
            }
        }
    }

    /// <summary>
    /// Decides whether a C# for header can become a Python range. On success failed stays false and
    /// identifier, varType, assignment, upperBound and step are filled in, with step as signed text
    /// such as "+1" or "-2". Any unsupported form sets failed and returns. The bound is also
    /// checked for writes in the lines that follow the header.
    /// </summary>
    public static void _g2147(string initializer, string condition, string increment, List<string> lines, int lineIndex, out bool failed, out string upperBound, out string step, out string identifier, out string varType, out string assignment)
    {
        // initializer, condition, increment: the parts of the for statement.
        // lines: lines of the for statement; lineIndex: line number of the for statement.
        // failed: if we had an issue processing.
        // upperBound: the upper range | range(0, upper)
        // step: the step | range(0, 100, step)
        // identifier: the identifier we're using.

        failed = false;
        // Every output is set to empty first, so each early return leaves all of them defined.
        upperBound = "";
        step = "";
        identifier = "";
        varType = "";
        assignment = "";

        if (initializer.Length == 0)
        {
            failed = true;
            return;
        }

        char[] singleChars = new char[] { '<', '>' };
        char[] singleDoublePipeChars = new char[] { '&', '|', '^' };
        // Conditions combined with '&', '|' or '^', and conditions containing neither '<' nor '>',
        // are rejected.
        if ((condition.Length == 0) || (condition.IndexOfAny(singleDoublePipeChars) > -1) || (condition.IndexOfAny(singleChars) == -1))
        {
            failed = true;
            return;
        }

        string maybeIdentifier = "";
        // "<=" is tried before "<" and ">=" before ">", so a two-character operator is not cut in
        // half. maybeIdentifier is the text to the right of the operator, which is the bound: for
        // "i < n" it is "n".
        int i = _g2782._g2828(condition, "<=", 0, false, true);
        if (i > -1)
        {
            maybeIdentifier = condition.Substring(i + 2).Trim();
        }
        else
        {
            i = _g2782._g2828(condition, "<", 0, false, true);
            if (i > -1)
            {
                maybeIdentifier = condition.Substring(i + 1).Trim();
            }
            else
            {
                i = _g2782._g2828(condition, ">=", 0, false, true);
                if (i > -1)
                {
                    maybeIdentifier = condition.Substring(i + 2).Trim();
                }
                else
                {
                    i = _g2782._g2828(condition, ">", 0, false, true);
                    if (i > -1)
                    {
                        maybeIdentifier = condition.Substring(i + 1).Trim();
                    }
                }
            }
        }

        if (maybeIdentifier.Length > 0)
        {
            if (!_g2540.Copyright_LorriVik_g2566(maybeIdentifier))
            {
                if (_g3567._g3238._g2487(maybeIdentifier))
                {
                    int bodyStartIndex = _g1287.Copyright_LorriVik_g1296(lines, lineIndex);
                    if (bodyStartIndex > -1)
                    {
                        bool modifiedLocalCheckPassed = false;
                        for (int j = lineIndex + 2; j < bodyStartIndex; j++)
                        {
                            string line = lines[j].Trim();
                            if ((line.Length > 0) && !Copyright_LorriVik_g981._g985(line, _g273.Copyright_LorriVik_g276))
                            {
                                _g273._g280(ref line, out _);
                                int k = -1;
                                while ((k = _g2782._g2829(line, maybeIdentifier, k + 1, true)) > -1)
                                {
                                    int after_IdentifierIndex = k + maybeIdentifier.Length;
                                    if (after_IdentifierIndex < line.Length)
                                    {
                                        // An '=' right after the bound counts as a write unless
                                        // the next character is '=' or '!'. The continue
                                        // statements inside the switch continue the enclosing
                                        // while loop, so "n == 0" simply moves on to the next
                                        // occurrence.
                                        if (_g2782._g2844(line, after_IdentifierIndex) == '=')
                                        {
                                            int assignmentOpIndex = line.IndexOf('=', after_IdentifierIndex);
                                            switch (_g2782._g2844(line, assignmentOpIndex + 1))
                                            {
                                                case '!':
                                                    continue;
                                                case '=':
                                                    continue;
                                            }
                                            modifiedLocalCheckPassed = true;
                                            break;
                                        }
                                        string afterIdentifier = line.Substring(after_IdentifierIndex).TrimStart(Array.Empty<char>());
                                        // "n++" and "n--" count as writes, as do compound
                                        // assignments such as "n -= 1", which are checked below.
                                        if (Copyright_LorriVik_g981._g985(afterIdentifier, "++") || Copyright_LorriVik_g981._g985(afterIdentifier, "--"))
                                        {
                                            modifiedLocalCheckPassed = true;
                                            break;
                                        }
                                        if (afterIdentifier.Length > 1)
                                        {
                                            if (afterIdentifier[1] == '=')
                                            {
                                                if ((afterIdentifier[0] == '+') || (afterIdentifier[0] == '-') || (afterIdentifier[0] == '*') || (afterIdentifier[0] == '/') || (afterIdentifier[0] == '|') || (afterIdentifier[0] == '&') || (afterIdentifier[0] == '^') || (afterIdentifier[0] == '%'))
                                                {
                                                    modifiedLocalCheckPassed = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                if (modifiedLocalCheckPassed)
                                {
                                    break; // abort if body is deemed to be modifying the for's identifier.
                                }
                            }
                        }
                        // A bound written in the scanned lines cannot serve as a fixed range end,
                        // so the loop is rejected.
                        if (modifiedLocalCheckPassed)
                        {
                            // The bound is modified inside of the body.
                            failed = true;
                            return;
                        }
                    }
                }
                else
                {
                    failed = true;
                    return;
                }
            }
        }

        // An initializer with more than one comma-separated part, or with no '=', is rejected.
        string[] conditionElements = _g2782._g2827(initializer, ',', false);
        if (conditionElements.Length > 1)
        {
            failed = true;
            return;
        }
        if (conditionElements[0].Trim().IndexOf("=") == -1)
        {
            failed = true;
            return;
        }

        // Get for loop underlying variable.
        _g1287.Copyright_LorriVik_g1301(conditionElements[0].Trim(), true, out identifier, out assignment, out varType);

        // Get the upper range.
        bool gt_ToGo;
        // A condition that starts with the identifier and '<' counts upwards. For "<=" the bound
        // goes through _g2317._g2355; for "<" the text after the operator is used as it stands, so
        // "i < 10" gives "10".
        if (_g2782.Copyright_LorriVik_g2806(condition, 0, identifier + " <", true, false) || _g2782.Copyright_LorriVik_g2806(condition, 0, identifier + "<", true, false))
        {
            gt_ToGo = true;
            int opIndex = condition.IndexOf("<");
            if (condition[opIndex + 1] == '=')
            {
                string end_Range = condition.Substring(opIndex + 2).Trim();
                upperBound = _g2317._g2355(end_Range);
            }
            else
            {
                upperBound = condition.Substring(opIndex + 1).Trim();
            }
        }
        else if (_g2782.Copyright_LorriVik_g2806(condition, 0, identifier + " >", true, false) || _g2782.Copyright_LorriVik_g2806(condition, 0, identifier + ">", true, false))
        {
            // A condition using '>' counts downwards, and a ">=" bound passes through
            // _g2317._g2354 instead.
            gt_ToGo = false;
            int opIndex = condition.IndexOf(">");
            if (condition[opIndex + 1] == '=')
            {
                string end_Range = condition.Substring(opIndex + 2).Trim();
                upperBound = _g2317._g2354(end_Range);
            }
            else
            {
                upperBound = condition.Substring(opIndex + 1).Trim();
            }
        }
        else
        {
            // A condition that does not start with the loop identifier, such as "10 > i", is
            // rejected.
            failed = true;
            return;
        }

        // Get the step.
        string compactIncrement = increment.Replace(" ", "");
        if (increment.Length == 0)
        {
            failed = true;
            return;
        }
        if (_g2782._g2827(increment, ',', false).Length > 1)
        {
            failed = true;
            return;
        }
        if (gt_ToGo)
        {
			// Unit steps are accepted in four spellings, but the direction must match the
			// comparison. "i--" with a '<' condition therefore falls through every case below and
			// ends with failed set.
			if ((compactIncrement == (identifier + "++")) || (compactIncrement == ("++" + identifier)) || (compactIncrement == (identifier + "=" + identifier + "+1")) || (compactIncrement == (identifier + "+=1")))
			{
				step = "+1";
				return;
			}
		}
        if (!gt_ToGo)
        {
			if ((compactIncrement == (identifier + "--")) || (compactIncrement == ("--" + identifier)) || (compactIncrement == (identifier + "=" + identifier + "-1")) || (compactIncrement == (identifier + "-=1")))
			{
				step = "-1";
				return;
			}
		}

        // Other step sizes are read from the increment with its spaces kept. "i += 2" gives "2"
        // and "i = i + k" gives "k"; decreasing forms get a "-" prefix, so "i -= 2" gives "-2".
        if (gt_ToGo && _g2782.Copyright_LorriVik_g2806(compactIncrement, 0, identifier + "+=", true, false))
        {
            int opIndex = increment.IndexOf("+=");
            step = increment.Substring(opIndex + 2).Trim();
            return;
        }

        if (gt_ToGo && _g2782.Copyright_LorriVik_g2806(compactIncrement, 0, identifier + "=" + identifier + "+", true, false))
        {
            int opIndex = increment.IndexOf("+");
            step = increment.Substring(opIndex + 1).Trim();
            return;
        }

        if (!gt_ToGo && _g2782.Copyright_LorriVik_g2806(compactIncrement, 0, identifier + "-=", true, false))
        {
            int opIndex = increment.IndexOf("-=");
            step = "-" + increment.Substring(opIndex + 2).Trim();
            return;
        }

        if (!gt_ToGo && _g2782.Copyright_LorriVik_g2806(compactIncrement, 0, identifier + "=" + identifier + "-", true, false))
        {
            int opIndex = increment.IndexOf("-");
            step = "-" + increment.Substring(opIndex + 1).Trim();
            return;
        }

        // Any increment not matched above, such as "i *= 2", rejects the loop.
        failed = true;
    }

    // Replaces the print placeholder with Python's print and normalizes its end argument.
    public static void _g2148(ref string line)
    {
        // Only lines containing the print placeholder are touched. The name becomes print, and an
        // end = "" argument is rewritten with single quotes.
        if (Copyright_LorriVik_g981._g990(line, _g2133) > -1)
        {
            line = _g2782._g2825(line, _g2133, "print", true, true);
            line = _g2782._g2825(line, "end = \"\"", "end = ''", true, true);
        }
    }

    // Need explicit grouping around expressions with < or > compared with other relational operators (e.g. headerLine > -1 && headerLine < InsertPosition) because in Python comparison operators with the same precedence get chained and thus become invalid with expressions in between: e.g. headerLine > -1 >= True --not valid.
    public static void _g2150(ref string line)
    {
        // For each "==" and "!=", the operand on either side is read at the
        // _g2538.RelationalOrHigher level. It is wrapped in parentheses when it contains '<' or
        // '>' and _g2540._g2612 rejects it. With operands read as "x < 0" and "y > 1", "x < 0 == y
        // > 1" ends up grouped as (x < 0) == (y > 1), apart from spacing.
        foreach (string op in EqualityOperators)
        {
            int opIndex = -1;
            while ((opIndex = _g2782._g2828(line, op, opIndex + 1, false, true)) > -1)
            {
                string leftOp = _g2540._g2604(line, opIndex, _g2538.RelationalOrHigher);
                if ((_g2782._g2828(leftOp, '>', 0) > -1) || (_g2782._g2828(leftOp, '<', 0) > -1))
                {
                    if (!_g2540._g2612(leftOp.Trim()))
                    {
                        int index = Copyright_LorriVik_g981._g992(line, leftOp, opIndex);
                        line = _g2782._g2823(line, index, leftOp.Length, "(" + leftOp.Trim() + ") ");
                        // The wrap inserts text before op, so op's position is searched again
                        // starting from the old opIndex.
                        opIndex = Copyright_LorriVik_g981._g990(line, op, opIndex);
                    }
                }

                // Same for when the relational comparison is the right operand: e.g. if ('0' <= ch && ch <= '7')
                string rightOp = _g2540._g2605(line, opIndex + op.Length - 1, _g2538.RelationalOrHigher);
                if ((_g2782._g2828(rightOp, '>', 0) > -1) || (_g2782._g2828(rightOp, '<', 0) > -1))
                {
                    if (!_g2540._g2612(rightOp.Trim()))
                    {
                        // When App._g18 is set, a right operand containing "(<" or "(>" is not
                        // wrapped; when it is not set, every matching operand is wrapped.
                        if (!App._g18 || !rightOp.Contains("(<") && !rightOp.Contains("(>"))
                        {
                            int index = Copyright_LorriVik_g981._g990(line, rightOp, opIndex + op.Length);
                            line = _g2782._g2823(line, index, rightOp.Length, " (" + rightOp.Trim() + ")");
                        }
                    }
                }
            }
        }
    }

    // Remove obsolete parentheses surrounding if statement conditions or catch blocks beginning a line.
    public static void Copyright_LorriVik_g2151(ref string line)
    {
        // Only the first '(' is considered, and only when its match is the last character of the
        // line. For "if(x > 0)" both parentheses are removed, giving "ifx > 0", and the space
        // inserted at i turns that into "if x > 0".
        int i = line.IndexOf('(');
        if (i > -1)
        {
            int closeIndex = _g374._g382(line, i);
            if (closeIndex == (line.Length - 1))
            {
                line = line.Remove(closeIndex, 1);
                line = line.Remove(i, 1);
                if (line[i - 1] != ' ')
                {
                    line = line.Insert(i, " ");
                }
            }
        }
    }

    // Convert the C# ternary operator into a Python conditional expression.
    public static void _g2152(ref string line)
    {
        if (_g2782._g2828(line, '?', 0) == -1)
        {
            return;
        }

        int i;
        // Each pass takes the rightmost remaining '?' and the first ':' after it, so nested
        // ternaries are rewritten from the right. The replaced span always includes that '?'.
        while ((i = _g2782._g2832(line, '?', line.Length - 1)) > -1)
        {
            int j = _g2782._g2828(line, ':', i);
            // The ':' is replaced first. Because j lies after i, the positions of the condition
            // and of the first branch do not move.
            line = _g2782._g2823(line, j, 1, " else ");
            string conditionalExpr = line.Substring(i + 1, j - i - 1);
            // expressionStart comes from _g2540._g2568 and marks where the condition before the
            // '?' begins.
            _g2540._g2568(line, i, true, out int expressionStart);
            string condition = line.Substring(expressionStart, i - expressionStart).Trim();
            // The replaced span stops right before the inserted " else ", e.g. "c ? a : b" becomes
            // "a if c else b".
            line = _g2782._g2823(line, expressionStart, j - expressionStart, conditionalExpr.Trim() + " if " + condition + " ");
            _g2782.Copyright_LorriVik_g2831(ref line);
        }
    }

    // Python requires that a block contain a statement.
    public static void _g2153(List<string> lines, int lineIndex)
    {
        // When the line after lineIndex found by _g2540._g2593 starts with '{' and the next one
        // found starts with '}', a "pass" line is inserted before the '}'. It uses that line's
        // indentation plus _g3104._g3113, so the Python block is not empty.
        int i = _g2540._g2593(lines, lineIndex + 1);
        if (i > -1 && _g2782.Copyright_LorriVik_g2806(lines[i], 0, '{', true))
        {
            int j = _g2540._g2593(lines, i + 1);
            if (j > -1 && _g2782.Copyright_LorriVik_g2806(lines[j], 0, '}', true))
            {
                lines.Insert(j, _g2782._g2800(lines[j]) + _g3104._g3113 + "pass");
            }
        }
    }

    // Assumes at least one open bracket is passed in.
    public static string _g2154(string brackets)
    {
        int length = 1 + _g2782.Copyright_LorriVik_g2841(brackets, "][");
        return _g2782._g2852(length, "[") + _g2782._g2852(length, "]");
    }

    // Initializes multidimensional arrays.
    public static string _g2155(string lengthList, string initialValue)
    {
        // One '[' is emitted for each comma-separated length.
        string[] lengths = _g2782._g2827(lengthList, ',', false);
        string result = _g2782._g2852(lengths.Length, "[");

        bool allZeroed = true;
        for (int i = 0; i < lengths.Length; i++)
        {
            if (lengths[i].Trim() != "0")
            {
                allZeroed = false;
                break;
            }
        }
        // When every length is "0", only the nested empty brackets are returned, so "0, 0" gives
        // "[[]]" and initialValue goes unused.
        if (allZeroed)
        {
            return result + _g2782._g2852(lengths.Length, "]");
        }

        result = result + initialValue;

        // Lengths are applied from last to first. For a single length "5" with initialValue "None"
        // the result is "[None for _ in range(5)]".
        for (int i = lengths.Length - 1; i >= 0; i--)
        {
            // One comprehension is added for each length, e.g. "2, 3" gives "[[v for _ in
            // range(3)] for _ in range(2)]", so the first length is the outer list.
            result = result + " for _ in range(" + lengths[i].Trim() + ")]";
        }
        return result;
    }

    // Decides from the text following an increment or decrement operator how the operator should be converted.
    private static void CheckIncrementContext(string line, int operatorIndex, out bool potentialCopyVar, out bool conditionFound)
    {
        // On every path exactly one output is true: potentialCopyVar sends the operator to prefix
        // handling and conditionFound sends it to postfix handling. An operator with no room after
        // it is postfix, as in "i++", where 1 + 2 reaches the length 3.
        if (operatorIndex + 2 >= line.Length)
        {
            conditionFound = true;
            potentialCopyVar = false;
            return;
        }
        string conditionStr = line.Substring(operatorIndex + 2).Trim();
        if ((conditionStr.Length > 0) && _g2112._g2113(conditionStr[0]))
        {
            if (_g2174.Copyright_LorriVik_g2191(_g2112._g2122(conditionStr, 0)))
            {
                potentialCopyVar = false;
                conditionFound = true;
                return;
            }
            potentialCopyVar = true;
            conditionFound = false;
            return;
        }
        conditionFound = true;
        potentialCopyVar = false;
    }

    // Converts C#'s increment and decrement notations.
    public static void _g2157(ref string line, List<string> lines, int lineIndex, StringBuilder extracted, bool lowBoundsCheck, out string suffixStatement, out bool signForStatement, string outerIdentifier = "")
    {
        // lowBoundsCheck: low array bounds check is on, so the for statement must use a start range of 0.
        // outerIdentifier: the identifier of an outer for loop.
        suffixStatement = "";
        signForStatement = false;

        // process all assignment increments first --the assignment increment may appear anywhere in the line, not just at the end:
        foreach (string s in new string[] { "+", "-" })
        {
            int i = -1;
            while ((i = _g2782._g2828(line, s + "=", i + 1, false, true)) > -1)
            {
                if (App._g69)
                {
                    return;
                }

                int afterOpIndex = i + (s + "=").Length;
                // A "+= 1" or "-= 1" that closes a parenthesised group is first turned into prefix
                // form so the loops below handle it. If _g2112._g2117 accepts "x", the group "(x
                // += 1)" at the start of a line becomes "++x". When a character accepted by
                // _g2112._g2114 precedes the parenthesis, as in "f(x += 1)", only the inside is
                // replaced, giving "f(++x)".
                if ((afterOpIndex < line.Length) && (_g2782._g2844(line, afterOpIndex) == '1'))
                {
                    int j = line.IndexOf('1', i);
                    if (((j + 1) < line.Length) && (_g2782._g2844(line, j + 1) == ')'))
                    {
                        int k = line.IndexOf(')', i);
                        int openp_index = _g374._g387(line, k);
                        if (openp_index > -1)
                        {
                            // castedOut is the trimmed text between the opening parenthesis and
                            // the operator.
                            string castedOut = line.Substring(openp_index + 1, i - openp_index - 1).Trim();
                            if (_g2112._g2117(castedOut))
                            {
                                if ((openp_index > 0) && _g2112._g2114(line[openp_index - 1]))
                                {
                                    line = _g2782._g2823(line, openp_index + 1, k - openp_index - 1, s + s + castedOut);
                                }
                                else
                                {
                                    line = _g2782._g2823(line, openp_index, 1 + k - openp_index, s + s + castedOut);
                                }
                            }
                        }
                    }
                }
            }
        }

        int pIndex = -1;
        // CheckIncrementContext classifies each "++": prefix ones go to ConvertPrefixOperator and
        // postfix ones to ConvertPostfixOperator. Either of those may record a notice or move the
        // increment out of the line.
        while ((pIndex = _g2782._g2828(line, "++", pIndex + 1, false, true)) > -1)
        {
            if (App._g69)
            {
                return;
            }

            CheckIncrementContext(line, pIndex, out bool potential_Copyvar, out bool is_Condition_Found);
            if (potential_Copyvar)
            {
                ConvertPrefixOperator(ref line, pIndex, '+', lines, lineIndex, extracted, ref signForStatement, outerIdentifier);
            }
            else if (is_Condition_Found)
            {
                ConvertPostfixOperator(ref line, pIndex, '+', lines, lineIndex, lowBoundsCheck, ref suffixStatement);
            }
        }

        // Conversions insert " += 1" with its own leading space, so a space already before the
        // operator would leave two; this collapses them. The same is done for "-= 1" after the
        // decrement pass.
        line = _g2782._g2824(line, "  += 1", " += 1", true, false);

        int mIndex = -1;
        while ((mIndex = _g2782._g2828(line, "--", mIndex + 1, false, true)) > -1)
        {
            if (App._g69)
            {
                return;
            }

            CheckIncrementContext(line, mIndex, out bool potential_Copyvar, out bool is_Condition_Found);
            if (potential_Copyvar)
            {
                ConvertPrefixOperator(ref line, mIndex, '-', lines, lineIndex, extracted, ref signForStatement, outerIdentifier);
            }
            else if (is_Condition_Found)
            {
                ConvertPostfixOperator(ref line, mIndex, '-', lines, lineIndex, lowBoundsCheck, ref suffixStatement);
            }
        }

        line = _g2782._g2824(line, "  -= 1", " -= 1", true, false);
        return;
    }

    /// <summary>
    /// Handles "++x" and "--x". A standalone statement becomes "x += 1", and a for header gets the
    /// increment in place. In any other expression, the increment is moved out through
    /// _g2540._g2625 into extracted and reported as _g440.ExtractedAssignmentWithinExpression.
    /// </summary>
    private static void ConvertPrefixOperator(ref string line, int operatorIndex, char operatorChar, List<string> lines, int lineIndex, StringBuilder extracted, ref bool signForStatement, string outerIdentifier = "")
    {
        if (operatorIndex > 0)
        {
            string leftWhitespaceTrimmed = line.Substring(0, operatorIndex).TrimEnd(Array.Empty<char>());
            // Text before the operator that contains "&&", "||", "and" or "or" leaves the line
            // unchanged with a _g440.AssignmentsWithinExpressionsNotConverted notice.
            if (leftWhitespaceTrimmed.Contains("&&") || leftWhitespaceTrimmed.Contains("||"))
            {
                _g2237._g2260(_g440.AssignmentsWithinExpressionsNotConverted);
                return;
            }
            if ((_g2782._g2829(leftWhitespaceTrimmed, "and", 0, true) > -1) || (_g2782._g2829(leftWhitespaceTrimmed, "or", 0, true) > -1))
            {
                _g2237._g2260(_g440.AssignmentsWithinExpressionsNotConverted);
                return;
            }
        }

        string operand = _g2540._g2605(line, operatorIndex + 1, _g2538.None).Trim();
        if (operand.Length > 0)
        {
            string trimmedLine = line.TrimStart(Array.Empty<char>());
            string searchFor = operatorChar.ToString() + operatorChar.ToString();
            if (searchFor + Copyright_LorriVik_g981._g982(operand) + ";" == Copyright_LorriVik_g981._g982(trimmedLine))
            {
                line = _g2782._g2800(line) + operand + " " + operatorChar.ToString() + "= 1";
                return;
            }
            else if (_g2782.Copyright_LorriVik_g2806(trimmedLine, 0, "for", false, false))
            {
                // In a for header the increment is placed after the operand and the operator is
                // removed. "...; ++i)" first becomes "...; ++i += 1)" and then "...; i += 1)".
                int outerLoopMatchIndex = Copyright_LorriVik_g981._g990(line, operand, operatorIndex);
                if (outerLoopMatchIndex > -1)
                {
                    line = line.Insert(outerLoopMatchIndex + operand.Length, " " + operatorChar.ToString() + "= 1");
                    line = line.Remove(operatorIndex, 2);
                    return;
                }
            }
            else
            {
                bool transferSuccess = false;
                // Extraction is allowed in two cases. The first is when the _g982 form of the line
                // ends with the operator and operand and the character before the operator is '='.
                // The second is when the operand's first occurrence on the line is the one right
                // after this operator. A repeated operand earlier on the line gives a notice
                // instead.
                if (Copyright_LorriVik_g981._g987(Copyright_LorriVik_g981._g982(trimmedLine), searchFor + operand) && (_g2782.Copyright_LorriVik_g2846(line, operatorIndex - 1) == '='))
                {
                    transferSuccess = true;
                }
                else
                {
                    int assignmentOpIndex = Copyright_LorriVik_g981._g990(line, operand, operatorIndex);
                    if (assignmentOpIndex > -1)
                    {
                        int tempIndex = _g2782._g2829(line, operand, 0, true);
                        if (tempIndex == assignmentOpIndex)
                        {
                            transferSuccess = true;
                        }
                        else
                        {
                            _g2237._g2260(_g440.AssignmentsWithinExpressionsNotConverted);
                        }
                    }
                }
                if (transferSuccess)
                {
                    // The operator is removed, and "x += 1" is handed to _g2540._g2625 together
                    // with the opening-brace information from _g2623.
                    line = line.Remove(operatorIndex, 2);
                    string assignmentIncrement = operand + " " + operatorChar.ToString() + "= 1";
                    _g2539 openingBrace = _g2540._g2623(line);
                    _g2540._g2625(ref line, openingBrace, extracted, assignmentIncrement, lines, lineIndex, ref signForStatement, assignmentIncrement, outerIdentifier);
                    _g2237._g2260(_g440.ExtractedAssignmentWithinExpression);
                }
            }
        }
    }

    /// <summary>
    /// Makes the same decisions for "x++" and "x--", reading the operand to the left. A standalone
    /// "x++;" becomes "x += 1;", keeping its semicolon here, and a for header gets the same
    /// replacement. Extraction from other expressions requires lines to be non-null.
    /// </summary>
    private static void ConvertPostfixOperator(ref string line, int operatorIndex, char operatorChar, List<string> lines, int lineIndex, bool lowBoundsCheck, ref string suffixStatement)
    {
        if (operatorIndex > 0)
        {
            string leftWhitespaceTrimmed = line.Substring(0, operatorIndex).TrimEnd(Array.Empty<char>());
            if (leftWhitespaceTrimmed.Contains("&&") || leftWhitespaceTrimmed.Contains("||"))
            {
                _g2237._g2260(_g440.AssignmentsWithinExpressionsNotConverted);
                return;
            }
            if ((_g2782._g2829(leftWhitespaceTrimmed, "and", 0, true) > -1) || (_g2782._g2829(leftWhitespaceTrimmed, "or", 0, true) > -1))
            {
                _g2237._g2260(_g440.AssignmentsWithinExpressionsNotConverted);
                return;
            }
        }

        string operand = _g2540._g2604(line, operatorIndex, _g2538.None).Trim();
        if (operand.Length > 0)
        {
            string trimmedLine = line.TrimStart(Array.Empty<char>());
            string searchFor = operatorChar.ToString() + operatorChar.ToString();
            if (Copyright_LorriVik_g981._g982(operand) + searchFor + ";" == Copyright_LorriVik_g981._g982(trimmedLine))
            {
                line = _g2782._g2823(line, operatorIndex, 2, " " + operatorChar.ToString() + "= 1");
                return;
            }
            else if (_g2782.Copyright_LorriVik_g2806(trimmedLine, 0, "for", false, false))
            {
                line = _g2782._g2823(line, operatorIndex, 2, " " + operatorChar.ToString() + "= 1");
                return;
            }
            else if (lines != null)
            {
                bool transferSuccess = false;
                int operandIndex = _g2782._g2832(line, operand, operatorIndex, true);
                // Extraction is allowed in two cases. The first is when the operand is preceded by
                // '=' and the line ends with the operand and operator. The second is when the
                // operand does not occur again after this occurrence. Otherwise a notice is
                // recorded and the line stays unchanged.
                if ((operandIndex > 0) && Copyright_LorriVik_g981._g987(Copyright_LorriVik_g981._g982(trimmedLine), operand + searchFor) && (_g2782.Copyright_LorriVik_g2846(line, operandIndex - 1) == '='))
                {
                    transferSuccess = true;
                }
                else if (operandIndex > -1)
                {
                    if (_g2782._g2829(line, operand, operandIndex + operand.Length, true) == -1) // If the identifier does not appear anywhere else on the line...
                    {
                        transferSuccess = true;
                    }
                    else
                    {
                        _g2237._g2260(_g440.AssignmentsWithinExpressionsNotConverted);
                    }
                }
                if (transferSuccess)
                {
                    line = line.Remove(operatorIndex, 2);
                    string assignmentIncrement = operand + " " + operatorChar.ToString() + "= 1;";
                    if (lowBoundsCheck)
                    {
                        suffixStatement = assignmentIncrement;
                    }
                    else
                    {
                        bool unusedFlag = false;
                        _g2539 openingBrace = _g2540._g2623(line);
                        _g2540.Copyright_LorriVik_g2626(ref line, openingBrace, lines, lineIndex, assignmentIncrement, ref unusedFlag, true);
                    }
                    _g2237._g2260(_g440.ExtractedAssignmentWithinExpression);
                }
            }
        }
    }

    // Convert switch cases into python IFs.
    public static void _g2160(ref string line, Stack<_g2124> switches, List<string> lines, int lineIndex, out bool skipLine)
    {
        // Builds an if or elif line from one case label, using the _g2124 on top of switches.
        // Conditions of cases that fall through are kept pending and ORed into the next condition
        // emitted. _g2130 records every condition emitted so that the default line can negate
        // them. With no switch on the stack, the line comes back with only its trailing ':'
        // removed.
        skipLine = false;

        line = line.TrimEnd(new char[] { ':' });
        if (switches.Count > 0)
        {
            _g2124 switchObj = switches.Peek();

            int i = line.IndexOf("case");
            string switchCaseCondition = line.Substring(i + "case".Length).Trim();

            if (App.Copyright_LorriVik_g6 && (switchObj._g2125.Length > 0) && (switchCaseCondition.Length > 0))
            {
                if (switchCaseCondition.IndexOf('.') == -1)
                {
                    switchCaseCondition = switchObj._g2125 + "." + switchCaseCondition;
                }
            }

            string cnd;
            if (App.Copyright_LorriVik_g6 && (switchObj.Copyright_LorriVik_g2126 || Copyright_LorriVik_g2871._g2919(switchCaseCondition)))
            {
                cnd = switchObj._g2127 + ".equals(" + switchCaseCondition + ")";
            }
            else if (Copyright_LorriVik_g981._g983(switchCaseCondition, '<') || Copyright_LorriVik_g981._g983(switchCaseCondition, '>'))
            {
                cnd = switchObj._g2127 + " " + switchCaseCondition;
            }
            else
            {
                cnd = switchObj._g2127 + " == " + switchCaseCondition;
            }

            // "if" starts a new chain when no case has been emitted yet (_g2129 false) or when
            // every recorded condition is still pending; otherwise "elif" continues the chain.
            // _g2128 supplies the indentation.
            if (!switchObj._g2129)
            {
                line = switchObj._g2128 + "if ";
            }
            else if (switchObj.Copyright_LorriVik_g2131.Count > 0 && (switchObj.Copyright_LorriVik_g2131.Count == switchObj._g2130.Count))
            {
                line = switchObj._g2128 + "if ";
            }
            else
            {
                line = switchObj._g2128 + "elif ";
            }

            if (switchObj.Copyright_LorriVik_g2131.Count > 0)
            {
                foreach (string pendingCondition in switchObj.Copyright_LorriVik_g2131)
                {
                    // Pending conditions are joined with " or " in front of the current one, each
                    // wrapped in parentheses when _g2540._g2614 accepts it. For "case 1:" directly
                    // followed by "case 2:", when _g2614 accepts neither, the second label gives
                    // "if x == 1 or x == 2:".
                    if (_g2540._g2614(pendingCondition))
                    {
                        line = line + "(" + pendingCondition + ") or ";
                    }
                    else
                    {
                        line = line + pendingCondition + " or ";
                    }
                }
                if (_g2540._g2614(cnd))
                {
                    line = line + "(" + cnd + ")";
                }
                else
                {
                    line = line + cnd;
                }
            }
            else
            {
                line = line + cnd;
            }

            // Handle empty vs non-empty case bodies.
            bool emptyCaseBlock = false;
            bool hasDefaultBlock = false;
            bool caseBreaks = false;
            bool sawNonDefaultCode = false;
            for (int j = lineIndex + 1; j < lines.Count; j++)
            {
                string curr_Line = lines[j].Trim();
                if (curr_Line.StartsWith(_g273.Copyright_LorriVik_g276))
                {
                    continue;
                }
                _g273._g280(ref curr_Line, out _);
                if (_g2782.Copyright_LorriVik_g2806(curr_Line, 0, "case", false, false))
                {
                    emptyCaseBlock = true;
                    break;
                }
                if (curr_Line.Replace(" ", "") == "default:")
                {
                    hasDefaultBlock = true;
                    break;
                }
                if (curr_Line.Length > 0)
                {
                    if (curr_Line == "break;")
                    {
                        caseBreaks = true;
                        break;
                    }
                    // We saw some code not initiated by default or case.
                    sawNonDefaultCode = true;
                    // NOTE: We do not break here, since we need to see if a break follows.
                }
            }
            // A label followed directly by default, with no code between them, produces no line,
            // and its condition is not recorded.
            if (hasDefaultBlock && !sawNonDefaultCode)
            {
                skipLine = true;
                return;
            }
            switchObj._g2130.Add(cnd);
            if (caseBreaks)
            {
                // The case body ends with a break: start a new if chain and replace the break with a pass statement.
                switchObj.Copyright_LorriVik_g2131.Clear();
                int k = _g2540._g2593(lines, lineIndex + 1);
                if (k > -1 && (lines[k].Trim() == "break;"))
                {
                    lines[k] = _g2782._g2800(lines[k]) + "pass";
                }
            }
            else
            {
                // Without a break the condition stays pending. If the body is empty because
                // another case follows directly, no line is produced now, and the next label emits
                // the combined condition.
                switchObj.Copyright_LorriVik_g2131.Add(cnd);
                if (emptyCaseBlock && !sawNonDefaultCode)
                {
                    skipLine = true;
                    return;
                }
            }

            // Once the first case has been emitted, later labels can use elif.
            switchObj._g2129 = true;
            line = line + ":";
        }
    }

    /// <summary>
    /// Handles the default label. Lines starting with _g507._g512 right after it are replaced by
    /// "ignore". If there are none, HoistTrailingCases moves later case lines in front of the
    /// default and the current line is skipped so those are processed first. An empty default,
    /// whose next line is "break;", is skipped. Otherwise the default becomes "else:", an "if"
    /// negating the non-pending conditions when cases fall through into it, or "if True:" when no
    /// case came before it.
    /// </summary>
    public static void Copyright_LorriVik_g2161(ref string line, List<string> lines, ref int lineIndex, StringBuilder output, Stack<_g2124> switches, out bool skipLine)
    {
        skipLine = false;

        int openBraceIndex = _g2540._g2593(lines, lineIndex + 1);
        if (openBraceIndex > -1)
        {
            bool undottedCaseCondition = false;
            for (int j = openBraceIndex; _g2782.Copyright_LorriVik_g2806(lines[j], 0, _g507._g512, true, false); j++)
            {
                undottedCaseCondition = true;
                lines[j] = "ignore";
            }
            if (!undottedCaseCondition)
            {
                if (HoistTrailingCases(lines, lineIndex))
                {
                    // lineIndex moves back by one because the hoisted lines are inserted at the
                    // old lineIndex; a caller that then advances by one lands on the first of
                    // them.
                    lineIndex = lineIndex - 1;
                    skipLine = true;
                    return;
                }
            }
        }
        if (openBraceIndex > -1)
        {
            if (lines[openBraceIndex].Trim() == "break;")
            {
                skipLine = true;
                return;
            }
        }
        if (switches.Count > 0)
        {
            _g2124 switchObj = switches.Peek();
            if (switchObj._g2129)
            {
                if (switchObj.Copyright_LorriVik_g2131.Count > 0)
                {
                    // With conditions "x == 1" and "x == 2" recorded and "x == 2" pending, the
                    // result is "if x != 1:". When every condition is pending, "if True:" is used
                    // instead.
                    string conditionChecked = "";
                    for (int j = 0; j < switchObj._g2130.Count; j++)
                    {
                        string curr_Op = switchObj._g2130[j];
                        if (!switchObj.Copyright_LorriVik_g2131.Contains(curr_Op))
                        {
                            if (j > 0)
                            {
                                conditionChecked = conditionChecked + " and ";
                            }
                            conditionChecked = conditionChecked + curr_Op.Replace("==", "!=");
                        }
                    }
                    // A line break is appended to output before this replacement line.
                    output.Append("\r\n");
                    if (conditionChecked.Length == 0)
                    {
                        line = switchObj._g2128 + "if True:";
                    }
                    else
                    {
                        line = switchObj._g2128 + "if " + conditionChecked + ":";
                    }
                }
                else
                {
                    line = switchObj._g2128 + "else:";
                }
            }
            else
            {
                // When the default comes before any case, "if True:" is written straight to output
                // and the default line itself is skipped.
                output.Append("\r\n" + switchObj._g2128 + "if True:");
                skipLine = true;
                return;
            }
        }
    }

    private static bool HoistTrailingCases(List<string> lines, int lineIndex)
    {
        Copyright_LorriVik_g366 popIndicatorTracker = new Copyright_LorriVik_g366(1);
        List<string> pops = new List<string>();
        bool stillInCasePart = false;
        for (int j = lineIndex + 1; j < lines.Count; j++)
        {
            string trimmedLine = lines[j].Trim();
            // Blank lines and lines starting with _g273._g274 are neither tracked nor moved.
            if ((trimmedLine.Length == 0) || Copyright_LorriVik_g981._g985(trimmedLine, _g273._g274))
            {
                continue;
            }
            _g273._g280(ref trimmedLine, out _);
            if (popIndicatorTracker._g370(trimmedLine, out bool is_Pop_Indicator))
            {
                if (is_Pop_Indicator)
                {
                    break;
                }
            }
            if (popIndicatorTracker._g369 == 1)
            {
                if (_g2782.Copyright_LorriVik_g2806(trimmedLine, 0, _g507._g512, false, false))
                {
                    stillInCasePart = true;
                }
            }
            if (stillInCasePart)
            {
                pops.Add(lines[j]);
                lines[j] = "ignore";
            }
        }
        if (pops.Count > 0)
        {
            int insertionIndex = lineIndex - 1;
            for (int k = 0; k < pops.Count; k++)
            {
                insertionIndex++;
                lines.Insert(insertionIndex, pops[k]);
            }
            return true;
        }
        return false;
    }

    // Converts a for loop header into a while loop: declarations go before the loop and incrementers into its body.
    public static void _g2163(ref string line, StringBuilder output, int lineIndex, out string incrementers)
    {
        // _g1287._g1300 splits the header into declarations, condition and increments.
        _g1287._g1300(line, out string whileDeclarations, out string whileCondition, out string whileIncrements);
        string WhitespaceAmt = _g2782._g2800(line);

        // Place all declaration statements before the while loop.
        if (whileDeclarations.Length > 0)
        {
            string str = "";
            string refersEndian = "";
            string[] splitDeclarations = _g2782._g2827(whileDeclarations, ',', false);
            for (int i = 0; i < splitDeclarations.Length; i++)
            {
                _g1287.Copyright_LorriVik_g1301(splitDeclarations[i], true, out string varName, out string assignment, out string varType);
                if (i == 0 && assignment.Length > 0)
                {
                    refersEndian = assignment;
                }
                if (refersEndian.Length > 0 && _g3567._g3238._g2487(varName))
                {
                    str = str + "\r\n" + WhitespaceAmt + varName + " = " + varType;
                }
                else
                {
                    if (refersEndian.Length > 0)
                    {
                        string possibleNewKeyword, newObjLeft, newObjRight;
                        _g2540.Copyright_LorriVik_g2581(refersEndian, out possibleNewKeyword, out newObjLeft, out newObjRight);
                        _g3567._g3238._g3582(varName, newObjLeft, newObjRight, false, possibleNewKeyword, false, lineIndex, false);
                    }
                    if (varName.Length > 0)
                    {
                        str = str + "\r\n" + WhitespaceAmt + varName + " = " + varType;
                    }
                    else
                    {
                        str = str + "\r\n" + WhitespaceAmt + varType;
                    }
                }
            }
            // The declarations go into output ahead of the while line, each starting with "\r\n".
            output.Append(str);
        }

        incrementers = "";
        if (whileIncrements.Length > 0)
        {
            // Transfer incrementers into the body of the while loop.
            foreach (string loopIter in _g2782._g2827(whileIncrements, ',', false))
            {
                string incrementer1 = loopIter.Trim();
                if (Copyright_LorriVik_g981._g987(incrementer1, "++"))
                {
                    incrementer1 = incrementer1.TrimEnd(new char[] { '+', ' ' }) + " += 1";
                }
                else if (Copyright_LorriVik_g981._g987(incrementer1, "--"))
                {
                    incrementer1 = incrementer1.TrimEnd(new char[] { '-', ' ' }) + " -= 1";
                }
                else if (Copyright_LorriVik_g981._g985(incrementer1, "++"))
                {
                    incrementer1 = incrementer1.TrimStart(new char[] { '+', ' ' }) + " += 1";
                }
                else if (Copyright_LorriVik_g981._g985(incrementer1, "--"))
                {
                    incrementer1 = incrementer1.TrimStart(new char[] { '-', ' ' }) + " -= 1";
                }
                incrementers = incrementers + "\r\n" + WhitespaceAmt + _g3104._g3113 + incrementer1;
            }
        }

        // An empty condition, as in "for (;;)", gives "while True:".
        if (whileCondition.Length == 0)
        {
            line = WhitespaceAmt + "while True";
        }
        else
        {
            line = WhitespaceAmt + "while " + whileCondition;
        }
        line = line + ":";
    }
}
