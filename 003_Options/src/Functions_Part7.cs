/*
 * Rewrites one C++ source line in place when it calls a standard algorithm over a whole container,
 * from _name.begin() or cbegin() to _name.end(). The call is replaced with the target language's
 * member call or built-in equivalent. The single method narrows the match in stages: the enclosing
 * parenthesis, the begin argument, the algorithm name to the left of the parenthesis, and then the
 * shape of the remaining arguments and any comparison after the call. After a rewrite it resets
 * pos and pos2 to the new location of _name so the caller's offsets match the changed line. A
 * mismatch found before the rewrite returns with line, pos and pos2 untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static partial class Functions
{
    /// <summary>
    /// pos and pos2 bracket the occurrence of _name in line, with pos2 ending up at pos plus the
    /// length of _name. All three are passed by reference because a successful rewrite replaces the
    /// line and moves the name.
    /// </summary>
    private static void fixSTLAlgorithmMethods(ref string line, string _name, ref int pos, ref int pos2)
    {
        // Acts only when _name sits directly inside an opening parenthesis, i.e. the container is
        // the first argument of a call. The guard also requires pos to be at least 2.
        if (pos - 1 > 0 && line.PreviousChar(pos - 1) == '(')
        {
            // The last '(' at or before pos is taken as the algorithm call's own parenthesis. When
            // no matching close parenthesis is found (-1), nothing is converted.
            int openParen = line.LastIndexOf('(', pos);
            int closeParen = line.FindMatchingCloseParen(openParen);
            if (closeParen > -1)
            {
                int newPos;
                // Skips past the begin accessor. Any text other than ".begin()" is measured as
                // ".cbegin()", so newPos lands just after the first argument.
                if (line.IsTextAt(pos2, ".begin()", false, true, true))
                    newPos = pos2 + ".begin()".Length;
                else
                    newPos = pos2 + ".cbegin()".Length;
                // A comma right after the begin accessor confirms a second argument follows.
                // middle records that comma so the second argument can later be cut out between
                // middle and closeParen.
                if (line.NextChar(newPos) == ',')
                {
                    int middle = line.IndexOf(',', newPos);
                    // methodName holds everything before the parenthesis, so it can include
                    // leading code such as "if (std::find". That is why find and the other
                    // algorithms are matched by their ending, while reverse and sort are compared
                    // whole and match only when the call starts the statement.
                    string methodName = line.Substring(0, openParen).Trim();
                    if (methodName.IsTextEndingAt(-1, "std::find", false, false, true) || methodName.IsTextEndingAt(-1, "find", false, false, true))
                    {
                        // Only the membership-test idiom is converted, a find result compared with
                        // != against the same container's end().
                        if (line.IsTextAt(closeParen + 1, "!=", true, true, true))
                        {
                            int rightEnd = line.IndexOf("!=", closeParen + 1) + "!=".Length;
                            if (line.IsTextAt(rightEnd, _name + ".end()", true, true, true))
                            {
                                string param = line.GetParenContents(openParen, closeParen);
                                if (param.Length > 0)
                                {
                                    string[] delimitedParam = param.SplitText(',', false);
                                    // Requires exactly three arguments, with the second being this
                                    // container's end(); the third is the value searched for.
                                    if (delimitedParam.Length == 3 && delimitedParam[1].Trim() == _name + ".end()")
                                    {
                                        string value = delimitedParam[2].Trim();
                                        // The std:: form is searched first so the namespace prefix
                                        // is removed along with the name.
                                        int start = line.LastIndexOf("std::find", openParen);
                                        if (start == -1)
                                            start = line.LastIndexOf("find", openParen);
                                        if (start == -1)
                                            return;
                                        // The removed span runs from the algorithm name through
                                        // the trailing "_name.end()". For example, "if
                                        // (std::find(v.begin(), v.end(), x) != v.end())" becomes
                                        // "if (v.contains(x))" for Java or "if (x in v)" for
                                        // Python.
                                        int end = line.IndexOf(".end()", rightEnd) + ".end()".Length;
                                        if (App.IsJava)
                                            line = line.Remove(start, end - start).Insert(start, _name + ".contains(" + value + ")");
                                        else if (App.IsDotNetLanguage)
                                            line = line.Remove(start, end - start).Insert(start, _name + ".Contains(" + value + ")");
                                        else if (App.IsPython)
                                            line = line.Remove(start, end - start).Insert(start, value + " in " + _name);
                                        // The old offsets no longer point at _name after the
                                        // rewrite, so they are recomputed from the new line.
                                        pos = line.GetPosOfBeginningOfMethodCalled(_name, 0, true);
                                        pos2 = pos + _name.Length;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else if (methodName == "std::reverse" || methodName == "reverse")
                    {
                        if (line.IsTextAt(0, "std::reverse", true, true, true) || line.IsTextAt(0, "reverse", true, true, true))
                        {
                            // The call must end the statement, ignoring trailing semicolons and
                            // spaces, and its second argument must be this container's end(), so
                            // sub-ranges are left alone.
                            if (closeParen != line.TrimEnd(';', ' ').Length - 1 || line.Substring(middle + 1, closeParen - middle - 1).Trim() != _name + ".end()")
                                return;
                            // The whole line is replaced and only its indentation is kept; the VB
                            // form carries no semicolon.
                            if (App.IsJava)
                                line = line.GetIndentation() + "java.util.Collections.reverse(" + _name + ");";
                            else if (App.IsVB)
                                line = line.GetIndentation() + _name + ".Reverse()";
                            else if (App.IsCSharp)
                                line = line.GetIndentation() + _name + ".Reverse();";
                            else if (App.IsPython)
                                line = line.GetIndentation() + _name + ".reverse()";
                            pos = line.GetPosOfBeginningOfMethodCalled(_name, 0, true);
                            pos2 = pos + _name.Length;
                            return;
                        }
                    }
                    else if (methodName == "std::sort" || methodName == "sort")
                    {
                        if (line.IsTextAt(0, "std::sort", true, true, true) || line.IsTextAt(0, "sort", true, true, true))
                        {
                            if (closeParen != line.TrimEnd(';', ' ').Length - 1)
                                return;
                            // param is everything after the first comma, i.e. the end argument
                            // plus any comparator.
                            string param = line.Substring(middle + 1, closeParen - middle - 1).Trim();
                            // Dropping the std:: prefix lets both spellings of the comparator
                            // match the checks below.
                            param = param.ReplaceText("std::less", "less", false, true);
                            param = param.ReplaceText("std::greater", "greater", false, true);
                            // Contains is used so template arguments still match. For example,
                            // "std::sort(v.begin(), v.end(), std::less<int>());" gives param
                            // "v.end(), less<int>()" and becomes "v.Sort();" in C#.
                            if (param == _name + ".end()" || param.Contains(_name + ".end(), less"))
                            {
                                if (App.IsJava)
                                    line = line.GetIndentation() + "java.util.Collections.sort(" + _name + ");";
                                else if (App.IsVB)
                                    line = line.GetIndentation() + _name + ".Sort()";
                                else if (App.IsCSharp)
                                    line = line.GetIndentation() + _name + ".Sort();";
                                else if (App.IsPython)
                                    line = line.GetIndentation() + _name + ".sort()";
                                pos = line.GetPosOfBeginningOfMethodCalled(_name, 0, true);
                                pos2 = pos + _name.Length;
                                return;
                            }
                            else if (param.Contains(_name + ".end(), greater"))
                            {
                                // Descending order: Java passes reverseOrder, and the .NET targets
                                // negate CompareTo in a lambda. Python has no branch here, so its
                                // line stays as it was while pos and pos2 are still recomputed.
                                if (App.IsJava)
                                    line = line.GetIndentation() + "java.util.Collections.sort(" + _name + ", java.util.Collections.reverseOrder());";
                                else if (App.IsVB)
                                    line = line.GetIndentation() + _name + ".Sort(Function(a, b) -1 * a.CompareTo(b))";
                                else if (App.IsCSharp)
                                    line = line.GetIndentation() + _name + ".Sort((a, b) => -1 * a.CompareTo(b));";
                                pos = line.GetPosOfBeginningOfMethodCalled(_name, 0, true);
                                pos2 = pos + _name.Length;
                                return;
                            }

                            // Any other comparator is accepted only when param splits into exactly
                            // two parts, the end argument and the comparator.
                            string[] delimitedParam = param.SplitText(',', false);
                            if (delimitedParam.Length != 2)
                                return;
                            string comparator = delimitedParam[1].Trim();

                            // The comparator text is passed through unchanged, and a warning is
                            // recorded that the compare parameter has no exact equivalent.
                            line = line.GetIndentation() + "java.util.Collections.sort(" + _name + ", " + comparator + ");";
                            Warnings.FunctionNotEquivalent(Message.NoEquivalentToCompareParameterOfStandardSort);
                            pos = line.GetPosOfBeginningOfMethodCalled(_name, 0, true);
                            pos2 = pos + _name.Length;
                            return;
                        }
                    }
                    else if (methodName.IsTextEndingAt(-1, "std::min_element", false, false, true) || methodName.IsTextEndingAt(-1, "min_element", false, false, true))
                    {
                        // Only the two-argument form is converted, where the text after the comma
                        // is exactly this container's end().
                        string param = line.Substring(middle + 1, closeParen - middle - 1).Trim();
                        if (param == _name + ".end()")
                        {
                            int start = line.LastIndexOf("std::min_element", openParen);
                            if (start == -1)
                                start = line.LastIndexOf("min_element", openParen);
                            if (start == -1)
                                return;
                            // Removes from the algorithm name through the close parenthesis
                            // inclusive, hence the count 1 + closeParen - start.
                            if (App.IsJava)
                                line = line.Remove(start, 1 + closeParen - start).Insert(start, _name + ".first()");
                            else if (App.IsDotNetLanguage)
                                line = line.Remove(start, 1 + closeParen - start).Insert(start, _name + ".Min()");
                            else if (App.IsPython)
                                line = line.Remove(start, 1 + closeParen - start).Insert(start, "min(" + _name + ")");
                            // The C++ result is an iterator that is usually dereferenced, while
                            // the replacement yields the value itself, so a '*' directly before
                            // the call is dropped. For example, "x = *std::min_element(v.begin(),
                            // v.end());" becomes "x = v.Min();".
                            if (start > 0 && line[start - 1] == '*')
                            {
                                line = line.Remove(start - 1, 1);
                                start--;
                            }
                            // The search for _name starts at start, which already accounts for the
                            // removed '*'.
                            pos = line.GetPosOfBeginningOfMethodCalled(_name, start, true);
                            pos2 = pos + _name.Length;
                            return;
                        }
                    }
                    else if (methodName.IsTextEndingAt(-1, "std::max_element", false, false, true) || methodName.IsTextEndingAt(-1, "max_element", false, false, true))
                    {
                        // Mirrors the min_element branch, producing last(), Max() or max().
                        string param = line.Substring(middle + 1, closeParen - middle - 1).Trim();
                        if (param == _name + ".end()")
                        {
                            int start = line.LastIndexOf("std::max_element", openParen);
                            if (start == -1)
                                start = line.LastIndexOf("max_element", openParen);
                            if (start == -1)
                                return;
                            if (App.IsJava)
                                line = line.Remove(start, 1 + closeParen - start).Insert(start, _name + ".last()");
                            else if (App.IsDotNetLanguage)
                                line = line.Remove(start, 1 + closeParen - start).Insert(start, _name + ".Max()");
                            else if (App.IsPython)
                                line = line.Remove(start, 1 + closeParen - start).Insert(start, "max(" + _name + ")");
                            if (start > 0 && line[start - 1] == '*')
                            {
                                line = line.Remove(start - 1, 1);
                                start--;
                            }
                            pos = line.GetPosOfBeginningOfMethodCalled(_name, start, true);
                            pos2 = pos + _name.Length;
                            return;
                        }
                    }
                    else if (App.IsDotNetLanguage)
                    {
                        // These three algorithms are converted only for .NET targets; for other
                        // languages the line is left unchanged.
                        if (methodName.IsTextEndingAt(-1, "std::for_each", false, false, true) || methodName.IsTextEndingAt(-1, "for_each", false, false, true))
                        {
                            string param = line.GetParenContents(openParen, closeParen);
                            if (param.Length > 0)
                            {
                                string[] delimitedParam = param.SplitText(',', false);
                                if (delimitedParam.Length == 3 && delimitedParam[1].Trim() == _name + ".end()")
                                {
                                    string action = delimitedParam[2].Trim();
                                    int start = line.LastIndexOf("std::for_each", openParen);
                                    if (start == -1)
                                        start = line.LastIndexOf("for_each", openParen);
                                    if (start == -1)
                                        return;
                                    // For example, "std::for_each(v.begin(), v.end(), f);" becomes
                                    // "v.ForEach(f);", since the call is cut through the close
                                    // parenthesis and the rest of the line is kept.
                                    line = line.Remove(start, 1 + closeParen - start).Insert(start, _name + ".ForEach(" + action + ")");
                                    pos = line.GetPosOfBeginningOfMethodCalled(_name, 0, true);
                                    pos2 = pos + _name.Length;
                                    return;
                                }
                            }
                        }
                        else if (methodName.IsTextEndingAt(-1, "std::find_if", false, false, true) || methodName.IsTextEndingAt(-1, "find_if", false, false, true))
                        {
                            // A find_if result compared with != against end() asks whether any
                            // element matches the predicate, which maps to Exists.
                            if (line.IsTextAt(closeParen + 1, "!=", true, true, true))
                            {
                                int rightEnd = line.IndexOf("!=", closeParen + 1) + "!=".Length;
                                if (line.IsTextAt(rightEnd, _name + ".end()", true, true, true))
                                {
                                    string param = line.GetParenContents(openParen, closeParen);
                                    if (param.Length > 0)
                                    {
                                        string[] delimitedParam = param.SplitText(',', false);
                                        if (delimitedParam.Length == 3 && delimitedParam[1].Trim() == _name + ".end()")
                                        {
                                            string value = delimitedParam[2].Trim();
                                            int start = line.LastIndexOf("std::find_if", openParen);
                                            if (start == -1)
                                                start = line.LastIndexOf("find_if", openParen);
                                            if (start == -1)
                                                return;
                                            int end = line.IndexOf(".end()", rightEnd) + ".end()".Length;
                                            line = line.Remove(start, end - start).Insert(start, _name + ".Exists(" + value + ")");
                                            pos = line.GetPosOfBeginningOfMethodCalled(_name, 0, true);
                                            pos2 = pos + _name.Length;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        else if (methodName.IsTextEndingAt(-1, "std::count_if", false, false, true) || methodName.IsTextEndingAt(-1, "count_if", false, false, true))
                        {
                            // A count_if result equal to the container's size() means every
                            // element satisfies the predicate, which maps to TrueForAll.
                            if (line.IsTextAt(closeParen + 1, "==", true, true, true))
                            {
                                int rightEnd = line.IndexOf("==", closeParen + 1) + "==".Length;
                                if (line.IsTextAt(rightEnd, _name + ".size()", true, true, true))
                                {
                                    string param = line.GetParenContents(openParen, closeParen);
                                    if (param.Length > 0)
                                    {
                                        string[] delimitedParam = param.SplitText(',', false);
                                        if (delimitedParam.Length == 3 && delimitedParam[1].Trim() == _name + ".end()")
                                        {
                                            string value = delimitedParam[2].Trim();
                                            int start = line.LastIndexOf("std::count_if", openParen);
                                            if (start == -1)
                                                start = line.LastIndexOf("count_if", openParen);
                                            if (start == -1)
                                                return;
                                            // The removed span ends after ".size()", so "if
                                            // (std::count_if(v.begin(), v.end(), p) == v.size())"
                                            // becomes "if (v.TrueForAll(p))".
                                            int end = line.IndexOf(".size()", rightEnd) + ".size()".Length;
                                            line = line.Remove(start, end - start).Insert(start, _name + ".TrueForAll(" + value + ")");
                                            pos = line.GetPosOfBeginningOfMethodCalled(_name, 0, true);
                                            pos2 = pos + _name.Length;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
