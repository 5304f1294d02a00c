/*
 * Rewrites single C++ source lines, passed by reference, into C#, Java or Python form according to
 * the App target flags. It covers asserts, deletes, using lines, function-style casts, member
 * access operators, references qualified by base or enclosing class names, template default values
 * and implicit boolean conditions. Type facts come from TypeInference and TypeDatabase, and
 * bracket matching from ParenthesisHelper. Most scanning loops check App.CancelRequested and
 * return with the line partly rewritten. ConvertConditionToBoolean hands conditions to the
 * recursive ConvertToBooleanExpression, and ConvertUsing hands function aliases to
 * ConvertFunctionTypeAlias and adds import lines to the caller's StringBuilder.
 */
namespace CppToCSharp.CodeConverter.Extensions;

using Converter;
using System;
using System.Collections.Generic;
using System.Text;
using StringHelpers;

internal static partial class StatementConversion
{
    //----------------------------------------------------------------------------------------------------
    public static bool ConvertAssert(ref string line) //assert
    {
        // Java and Python share one path because both have an assert statement; C# gets a
        // Debug.Assert call in the branch below.
        if (App.TargetIsJava || App.TargetIsPython)
        {
            // Only the call form qualifies: in the trimmed line, the character right after the
            // keyword must be '(', so leading indentation does not shift the check.
            if ((line.MatchesAt(0, "assert", true, true) || line.MatchesAt(0, "assert".ToUpper(), true, true)) && line.TrimStart().CharAt("assert".Length) == '(')
            {
                int openParenPos = line.IndexOf('(');
                int closeParenPos = ParenthesisHelper.FindClosingParenthesis(line, openParenPos);
                // The closing parenthesis must be the second-to-last character, so 'assert(x >
                // 0);' qualifies, while a line with more text after the call, or with no final
                // character after ')', is left unchanged.
                if (closeParenPos > -1 && closeParenPos == line.Length - 2)
                {
                    string condition = ParenthesisHelper.GetTextInParentheses(line, openParenPos, closeParenPos);
                    // A message argument, as in 'assert(p, msg)', splits into two top-level parts
                    // and is rejected, so the method returns false with the line untouched.
                    if (condition.Length > 0 && condition.SplitTopLevel(',').Length == 1)
                    {
                        // Indentation is kept; both targets get the same string, so Python output
                        // also ends in ';'.
                        line = line.GetIndentation() + "assert " + condition + ";";
                        return true;
                    }
                }
            }
        }
        else if (line.MatchesAt(0, "assert", true, true) || line.MatchesAt(0, "assert".ToUpper(), true, true))
        {
            if (line.TrimStart().CharAt("assert".Length) == '(')
            {
                int openParenPos = line.IndexOf('(');
                int closeParenPos = ParenthesisHelper.FindClosingParenthesis(line, openParenPos);
                if (closeParenPos > -1 && closeParenPos == line.Length - 2)
                {
                    string condition = ParenthesisHelper.GetTextInParentheses(line, openParenPos, closeParenPos);
                    if (condition.Length > 0 && condition.SplitTopLevel(',').Length == 1)
                    {
                        // Example: '    assert(n >= 0);' becomes '
                        // System.Diagnostics.Debug.Assert(n >= 0);'.
                        line = line.GetIndentation() + "System.Diagnostics.Debug.Assert(" + condition + ");";
                        return true;
                    }
                }
            }
        }
        // The line is assigned only on the success paths, so false means it was not changed.
        return false;
    }

    //----------------------------------------------------------------------------------------------------
    public static void ConvertBaseClassReferences(ref string line, List<BaseClassInfo> baseClasses, bool isStaticContext, string baseClassName, bool rightSideOnly)
    {
        if (baseClasses == null)
            return;

        // Static code has no base instance to refer to, so nothing is rewritten there.
        if (isStaticContext)
            return;

        // Walks the direct bases in list order; each one is rewritten on the line, and then its
        // own bases are handled by the recursive call at the end of the loop body.
        for (int classIndex = 0; classIndex < baseClasses.Count; classIndex++)
        {
            string classUnderConversion = baseClasses[classIndex].Name;
            string templateArguments = baseClasses[classIndex].TemplateArguments;

            // On the first entry this compares against the parameter, which on recursion is the
            // class whose bases these are; after that baseClassName holds the previous entry, so a
            // name repeated back to back is processed once.
            if (classUnderConversion == baseClassName)
                continue;

            baseClassName = classUnderConversion;

            // The this->-qualified form goes first; if the shorter pattern ran first,
            // 'this->Base::f' would become 'this->Base.f' and the this-> prefix would no longer
            // match.
            line = line.ReplaceText("this->" + baseClassName + "::", baseClassName + ".", true, false, true);
            line = line.ReplaceText(baseClassName + "::", baseClassName + ".", true, false, true);
            // Templated bases may also be written with their arguments, as in 'Base<T>::f', which
            // collapses to 'Base.f' as well.
            if (templateArguments.Length > 0)
            {
                line = line.ReplaceText("this->" + baseClassName + templateArguments + "::", baseClassName + ".", true, false, true);
                line = line.ReplaceText(baseClassName + templateArguments + "::", baseClassName + ".", true, false, true);
            }
            ClassData classConversionData;
            // Indexing through the base name, 'Base[i]', becomes TargetKeywords.Base followed by
            // '[', but only when the name is not a namespace.
            if (!TypeDatabase.Instance.IsNamespace(baseClassName))
            {
                // With rightSideOnly, only the text after the first '=' is changed, so the
                // assignment target keeps its form; a line without '=' is not changed here.
                if (rightSideOnly)
                {
                    int equalsPos = line.IndexOf('=');
                    if (equalsPos > -1)
                    {
                        string rightSide = line.Substring(equalsPos + 1);
                        rightSide = rightSide.ReplaceText(baseClassName + "[", TargetKeywords.Base + "[", true, false, true);
                        line = line.Substring(0, equalsPos + 1) + rightSide;
                    }
                }
                else
                    line = line.ReplaceText(baseClassName + "[", TargetKeywords.Base + "[", true, false, true);
            }

            // Pass 1 handles address-of forms '&Base.' and pass 2 plain 'Base.'; the plain pattern
            // also occurs inside '&Base.', so pass 1 runs first to take the '&' along.
            for (int pass = 1; pass <= 2; pass++)
            {
                string targetStr;
                if (pass == 1)
                    targetStr = "&" + baseClassName + ".";
                else
                    targetStr = baseClassName + ".";

                int matchPos = -1;
                // The search resumes one character past the previous match, because each
                // replacement changes the line's length.
                while ((matchPos = line.IndexOfWord(targetStr, matchPos + 1)) > -1)
                {
                    if (App.CancelRequested)
                        return;

                    string memberName = line.GetIdentifierAt(matchPos + targetStr.Length);

                    // afterNamePos is the index just past the member name, found by searching for
                    // the name from the end of the prefix.
                    int afterNamePos = StringUtility.IndexOfText(line, memberName, matchPos + targetStr.Length) + memberName.Length;
                    // Operator calls are turned into operator expressions: 'Base.operator==(x)'
                    // becomes TargetKeywords.Base followed by ' == x', with the operator text and
                    // the argument text joined by spaces.
                    if (memberName == CppKeywords.Operator)
                    {
                        if (afterNamePos < line.Length)
                        {
                            int openParenIdx;
                            if (line.CharAt(afterNamePos) == '(')
                            {
                                // For the call operator the name is followed by '()'; any other
                                // '(' right after the keyword is skipped. The argument list then
                                // starts at the next '(' after that pair, and nameStr becomes
                                // '()'.
                                if (!line.MatchesAt(afterNamePos, "()", true, true))
                                    continue;
                                int cp = StringUtility.IndexOfText(line, "()", afterNamePos);
                                openParenIdx = line.IndexOf('(', cp + 1);
                            }
                            else
                                openParenIdx = line.IndexOf('(', afterNamePos);
                            string nameStr = line.Substring(afterNamePos, openParenIdx - afterNamePos).Trim();

                            int closeParenPos = ParenthesisHelper.FindClosingParenthesis(line, openParenIdx);
                            string arguments = ParenthesisHelper.GetTextInParentheses(line, openParenIdx, closeParenPos);
                            // The replaced range runs from the match start, including any '&' in
                            // pass 1, through the closing parenthesis of the arguments.
                            line = line.ReplaceRange(matchPos, 1 + closeParenPos - matchPos, TargetKeywords.Base + " " + nameStr + " " + arguments);
                        }
                    }
                    else if (afterNamePos < line.Length && line.CharAt(afterNamePos) == '(')
                    {
                        // For ordinary calls the argument count selects the overload checked in
                        // TypeDatabase: an empty list counts as zero, and 'f(a, g(b, c))' counts
                        // as two because only top-level commas split.
                        int openParenPos = line.IndexOf('(', afterNamePos);
                        string arguments = ParenthesisHelper.GetTextInParentheses(line, openParenPos);
                        int parameterCount;
                        if (arguments.Length == 0)
                            parameterCount = 0;
                        else
                            parameterCount = arguments.SplitTopLevel(',').Length;

                        if (TypeDatabase.Instance.IsInstanceMethod(memberName, parameterCount, baseClassName))
                        {
                            // Only the qualifying prefix, with its '&' in pass 1, is replaced; the
                            // member name and the call stay as they are.
                            line = line.ReplaceRange(matchPos, targetStr.Length, TargetKeywords.Base + ".");
                        }
                    }
                    else if (TypeDatabase.Instance.IsInstanceMethod(memberName, baseClassName) || TypeDatabase.Instance.IsInstanceField(memberName, baseClassName))
                    {
                        // Non-call uses qualify when the name is a known instance method or
                        // instance field of the base; anything else found in pass 1 only loses its
                        // '&', so '&Base.X' for a non-instance member becomes 'Base.X'.
                        line = line.ReplaceRange(matchPos, targetStr.Length, TargetKeywords.Base + ".");
                    }
                    else if (pass == 1)
                        line = line.ReplaceRange(matchPos, targetStr.Length, targetStr.TrimStart('&'));
                }
            }

            // The base is looked up with its template arguments split into a list; when
            // TypeDatabase has no data for it, the walk ends for this branch.
            classConversionData = TypeDatabase.Instance.GetClassData(baseClassName, TemplateHelper.SplitArguments(templateArguments));
            if (classConversionData != null)
            {
                List<BaseClassInfo> indirectBaseClasses = classConversionData.BaseClasses;
                if (indirectBaseClasses != null)
                {
                    if (App.CancelRequested)
                        return;

                    // Recurses with this base as the name to skip, so indirect bases are also
                    // rewritten on the same line; the cancel check before it stops deep
                    // hierarchies early.
                    ConvertBaseClassReferences(ref line, indirectBaseClasses, isStaticContext, baseClassName, rightSideOnly);
                }
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public static void ConvertEnclosingTypeReferences(ref string line, bool isStaticContext)
    {
        // An empty converted name means there is no enclosing class to resolve, so the method
        // returns at once.
        string enclosingType = ClassConversionFinalization.ClassConversion.GetConvertedTypeName();
        if (enclosingType.Length == 0)
            return;

        if (isStaticContext)
            return;

        // 'Outer::' becomes 'Outer.' so that the two passes below can find member accesses.
        line = line.ReplaceText(enclosingType + "::", enclosingType + ".", true, false, true);

        // Same two-pass scheme as ConvertBaseClassReferences, but the prefix becomes
        // TargetKeywords.This and there is no operator branch: inside Widget, 'Widget::Resize(w,
        // h)' with a two-parameter instance method Resize becomes TargetKeywords.This followed by
        // '.Resize(w, h)'.
        for (int pass = 1; pass <= 2; pass++)
        {
            string targetStr;
            if (pass == 1)
                targetStr = "&" + enclosingType + ".";
            else
                targetStr = enclosingType + ".";

            int matchPos = -1;
            while ((matchPos = line.IndexOfWord(targetStr, matchPos + 1)) > -1)
            {
                if (App.CancelRequested)
                    return;

                string memberName = line.GetIdentifierAt(matchPos + targetStr.Length);
                int afterNamePos = StringUtility.IndexOfText(line, memberName, matchPos + targetStr.Length) + memberName.Length;
                if (afterNamePos < line.Length && line.CharAt(afterNamePos) == '(')
                {
                    int openParenPos = line.IndexOf('(', afterNamePos);
                    string arguments = ParenthesisHelper.GetTextInParentheses(line, openParenPos);
                    int parameterCount;
                    if (arguments.Length == 0)
                        parameterCount = 0;
                    else
                        parameterCount = arguments.SplitTopLevel(',').Length;

                    // When the check fails for a call nothing changes, not even a leading '&' in
                    // pass 1, because the '&'-stripping branch is not reached.
                    if (TypeDatabase.Instance.IsInstanceMethod(memberName, parameterCount, enclosingType))
                    {
                        line = line.ReplaceRange(matchPos, targetStr.Length, TargetKeywords.This + ".");
                    }
                }
                else if (TypeDatabase.Instance.IsInstanceMethod(memberName, enclosingType) || TypeDatabase.Instance.IsInstanceField(memberName, enclosingType))
                {
                    // Non-call member uses are rewritten only for known instance methods or
                    // instance fields of the enclosing type.
                    line = line.ReplaceRange(matchPos, targetStr.Length, TargetKeywords.This + ".");
                }
                else if (pass == 1)
                    line = line.ReplaceRange(matchPos, targetStr.Length, targetStr.TrimStart('&'));
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public static void FixNestedTypeReferences(ref string line)
    {
        int pos = -1;
        // Visits each '(' in code text from left to right; the '> 0' test also ends the loop on a
        // '(' at index 0.
        while ((pos = line.IndexOfCode('(', pos + 1)) > 0)
        {
            if (App.CancelRequested)
                return;

            int closeParenPos = ParenthesisHelper.FindClosingParenthesis(line, pos);
            if (closeParenPos > -1)
            {
                string text = ParenthesisHelper.GetTextInParentheses(line, pos, closeParenPos);
                // Only a single top-level item that TypeDatabase knows as a nested type name
                // qualifies.
                if (text.Length > 0 && text.SplitTopLevel(',').Length == 1 && TypeDatabase.Instance.IsNestedTypeName(text))
                {
                    // Example: in 'x = Outer(Outer.Inner);' the text becomes 'Outer::Inner' and
                    // outerTypeName 'Outer'; since 'Outer' stands right before '(', the range
                    // 'Outer(Outer.Inner)' is replaced, giving 'x = Outer::Inner;'.
                    text = text.Replace(".", "::");

                    int separatorPos = StringUtility.LastIndexOfText(text, "::");
                    if (separatorPos > -1)
                    {
                        string outerTypeName = text.Substring(0, separatorPos);
                        if (line.MatchesBefore(pos - 1, outerTypeName, true, true, true))
                        {
                            // The last occurrence of the outer name before the '(' is taken as the
                            // start of the replaced range, which runs through the closing
                            // parenthesis.
                            int outerTypePos = StringUtility.LastIndexOfText(line, outerTypeName, pos);
                            line = line.ReplaceRange(outerTypePos, 1 + closeParenPos - outerTypePos, text);
                        }
                    }
                }
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public static void ConvertTemplateDefaultValues(ref string line, List<string> templateParameters)
    {
        // A null list means there are no template parameters, and the line is left unchanged.
        if (templateParameters != null)
        {
            foreach (string templateParameter in templateParameters)
            {
                // For each parameter T, the value-initialization 'T()' is replaced as a whole word
                // by 'default(T)' in C#, 'null' in Java or 'None' in Python.
                if (App.TargetIsCSharp)
                    line = line.ReplaceWord(templateParameter + "()", "default(" + templateParameter + ")", true, true);
                else if (App.TargetIsJava)
                    line = line.ReplaceWord(templateParameter + "()", "null", true, true);
                else if (App.TargetIsPython)
                    line = line.ReplaceWord(templateParameter + "()", "None", true, true);
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public static void ConvertFunctionStyleCasts(ref string line)
    {
        // For each type name in _g120, C++ functional casts 'T(x)' are rewritten into the C-style
        // form '(T)x'.
        for (int typeIndex = 0; typeIndex < _g120.Length; typeIndex++)
        {
            // Closing the gap first lets 'T (x)' be found by the 'T(' search below.
            line = line.ReplaceText(_g120[typeIndex] + " (", _g120[typeIndex] + "(", true, false, true);

            int pos = -1;
            while ((pos = line.IndexOfWord(_g120[typeIndex] + "(", pos + 1)) > -1)
            {
                if (App.CancelRequested)
                    return;

                string s1 = line.Substring(0, pos).TrimEnd();
                // A type directly inside a function signature such as 'function<int(int)>' is a
                // return type, not a cast, and is skipped.
                if (s1.EndsWithText("std::function<") || s1.EndsWithText("function<"))
                    continue;

                // openParenPos is the '(' right after the type name, since each match starts at
                // pos and ends with that parenthesis.
                int openParenPos = pos + _g120[typeIndex].Length;
                int closeParenPos = ParenthesisHelper.FindClosingParenthesis(line, openParenPos);
                if (closeParenPos > -1)
                {
                    string text = ParenthesisHelper.GetTextInParentheses(line, openParenPos, closeParenPos);
                    // Empty parentheses, as in 'T()', and the text '*' inside them are left alone.
                    if (text.Length > 0 && text != "*")
                    {
                        // scopeResolution is set when the identifier just before the type is
                        // TargetKeywords.Std, that is, a std-qualified type.
                        bool scopeResolution = line.GetIdentifierBefore(pos - 1) == TargetKeywords.Std;

                        // A string-category type wrapping a string literal is dropped entirely:
                        // 'string("abc")' becomes '"abc"', and when std-qualified, the qualifier
                        // and the one character after it are removed as well.
                        if (TypeInference.GetTypeCategory(_g120[typeIndex]) == TypeCategory.String && text.IsStringLiteral())
                        {
                            line = line.ReplaceRange(pos, 1 + closeParenPos - pos, text);
                            if (scopeResolution)
                            {
                                int qualifierPos = StringUtility.LastIndexOfText(line, TargetKeywords.Std, pos);
                                line = line.Remove(qualifierPos, TargetKeywords.Std.Length + 1);
                            }
                        }
                        else if (!scopeResolution)
                        {
                            // Std-qualified non-literal casts are left unchanged. For a simple
                            // operand, 'int(x)' first loses both parentheses ('intx'), then gains
                            // ')' at openParenPos and '(' at pos, giving '(int)x'; a compound
                            // operand keeps its own: 'int(a + b)' becomes '(int)(a + b)'.
                            if (!ExpressionHelper.IsCompoundExpression(text))
                            {
                                // The closing parenthesis goes first so that openParenPos, which
                                // lies before it, stays valid.
                                line = line.Remove(closeParenPos, 1);  //remove last parenthesis
                                line = line.Remove(openParenPos, 1);  //remove first parenthesis
                            }

                            // Inserting at openParenPos before inserting at pos keeps pos valid
                            // for the second insert, since pos lies before openParenPos.
                            line = line.Insert(openParenPos, ")");
                            line = line.Insert(pos, "(");

                        }
                    }
                }
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public static void ConvertMemberAccessOperators(ref string line)
    {
        // Runs first, so '(*p).x' is already reduced to 'p.x' before '::' and '->' are rewritten.
        RemoveDereferenceParentheses(ref line);

        int pos = -1;
        while ((pos = line.IndexOfCode("::", pos + 1)) > -1)
        {
            if (App.CancelRequested)
                return;

            if (pos > 0)
            {
                // A qualifier ending in an identifier character, a digit, '>', ']' or ')' turns
                // '::' into '.', so 'Map<K>::Entry' becomes 'Map<K>.Entry'; anything else,
                // including a leading global '::Sleep(1)', simply loses the '::'.
                if (IdentifierHelper.IsIdentifierChar(line[pos - 1]) || char.IsDigit(line[pos - 1]) || line[pos - 1] == '_' || line[pos - 1] == '>' || line[pos - 1] == ']' || line[pos - 1] == ')')
                {
                    string s1 = line.Substring(0, pos);
                    // Two cases keep '::': a Java java.io.File prefix, and a qualifier that
                    // MatchesBefore reports as std.
                    if (!(App.TargetIsJava && s1.EndsWithText("java.io.File")) && !s1.MatchesBefore(-1, "std", false, false, true))
                        line = line.ReplaceRange(pos, 2, ".");
                }
                else
                    line = line.Remove(pos, 2);
            }
            else
                line = line.Remove(pos, 2);
        }

        // After the '::' pass, every '->' becomes '.'.
        line = line.ReplaceText("->", ".", true, false, true);

        // Restores 'operator ->' for that operator's name, which the previous step turned into
        // 'operator .'.
        line = line.ReplaceWord(CppKeywords.Operator + " .", CppKeywords.Operator + " ->", false, true);
    }

    //----------------------------------------------------------------------------------------------------
    private static void RemoveDereferenceParentheses(ref string line)
    {
        // Normalizes spacing so '( *p ) .x' can be matched by the '(*' search and the '.' check
        // below.
        line = line.ReplaceText("( *", "(*", true, false, true);
        line = line.ReplaceText(") .", ").", true, false, true);

        int pos = -1;
        while ((pos = line.IndexOfCode("(*", pos + 1)) > -1)
        {
            if (App.CancelRequested)
                return;

            int closeParenPos = ParenthesisHelper.FindClosingParenthesis(line, pos);
            // Only groups followed directly by '.' qualify; a bare '(*p)' or '(*p)->x' is not
            // changed.
            if (closeParenPos > -1 && line.Length > closeParenPos + 1 && line[closeParenPos + 1] == '.')
            {
                int startPos = pos + 2;
                string inner = line.Substring(startPos, closeParenPos - startPos).Trim();

                string dereferenced;
                // A trailing call is looked through to its callee: for '(*get(i)).x' the checked
                // text is 'get'.
                if (inner.EndsWithChar(')'))
                {
                    int innerOpenParenPos = ParenthesisHelper.FindOpeningParenthesis(inner, inner.Length - 1);
                    // An unmatched inner parenthesis ends the whole scan, not just this group.
                    if (innerOpenParenPos <= -1)
                        break;
                    dereferenced = inner.Substring(0, innerOpenParenPos).TrimEnd();
                }
                else
                    dereferenced = inner;

                // Only a plain identifier is unwrapped: '(*p).x' becomes 'p.x' and '(*get(i)).x'
                // becomes 'get(i).x'.
                if (dereferenced.IsIdentifier())
                {
                    // The ')' is removed before the '(*' so that closeParenPos, which lies after
                    // it, is still correct.
                    line = line.Remove(closeParenPos, 1);
                    line = line.Remove(pos, 2);
                }
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public static void ConvertDelete(ref string line, bool disposeObject)
    {
        if (line.MatchesAt(0, "delete", true, false, true))
        {
            string deletedObject;
            bool isArray = false;

            bool markNull;
            // 'delete[] buf;' sets isArray and takes the text after ']' as the object;
            // 'delete(...)' forms return untouched; otherwise the text after 'delete' is used,
            // without its ';'.
            if (line.RemoveWhitespace().StartsWithText("delete[]"))
            {
                isArray = true;
                int closingBracketPos = line.IndexOf(']');
                deletedObject = line.Substring(closingBracketPos + 1).Trim().TrimEnd(';');
            }
            else if (line.RemoveWhitespace().StartsWithText("delete("))
            {
                return;
            }
            else
            {
                int deletePos = StringUtility.IndexOfText(line, "delete");
                deletedObject = line.Substring(deletePos + "delete".Length).Trim().TrimEnd(';');
            }

            markNull = false;
            // Even when disposeObject is false, an object whose inferred type TypeDatabase marks
            // as IsDisposable still gets the dispose form; markNull records that case.
            if (!disposeObject)
            {
                string name1;
                string unused1;
                string unused2;

                if (TypeInference.TryGetExpressionType(deletedObject, out name1, out unused1, out unused2, false, false)
                    && TypeDatabase.Instance.GetClassData(name1) is { IsDisposable: true })
                    markNull = true;
            }

            if (disposeObject || markNull)
            {
                string indent = line.GetIndentation();

                // Arrays go to the array helper's delete method for every target, and the helper
                // class is registered through HelperClassUsage.Require.
                if (isArray)
                {
                    HelperClassUsage.Require(HelperClassKind.ArrayHelper);
                    line = indent + HelperClasses.ArrayHelperClassName + "::" + HelperClasses.DeleteArrayMethodName + "(" + deletedObject + ");";
                }
                else if (App.TargetIsJava)
                {
                    // 'delete this' calls close() directly; other objects get a null guard,
                    // matching C++ where deleting a null pointer does nothing, and the output
                    // spans several lines joined by CRLF.
                    if (deletedObject == "this")
                        line = indent + deletedObject + ".close();";
                    else
                        line = indent + "if (" + deletedObject + " != null)\r\n" + indent + "{\r\n" + indent + CSharpCodingConventions.Indent + deletedObject + ".close();\r\n" + indent + "}";
                }
                else if (App.TargetIsPython)
                {
                    if (deletedObject == "this")
                        line = indent + deletedObject + ".close()";
                    else
                        line = indent + "if " + deletedObject + " is not None:\r\n" + indent + CSharpCodingConventions.Indent + deletedObject + ".close()";
                }
                else if (App.TargetIsCSharp)
                {
                    // C# uses Dispose() with the same null guard: 'delete conn;' becomes 'if (conn
                    // != null)' followed by a braced block holding 'conn.Dispose();'.
                    if (deletedObject == "this")
                        line = indent + deletedObject + ".Dispose();";
                    else
                        line = indent + "if (" + deletedObject + " != null)\r\n" + indent + "{\r\n" + indent + CSharpCodingConventions.Indent + deletedObject + ".Dispose();\r\n" + indent + "}";
                }
            }
            else
            {
                // Other deletes become assignments that clear the reference: 'delete p;' yields 'p
                // = null;' in C# and Java, or 'p = None' in Python.
                if (App.TargetIsPython)
                    line = line.GetIndentation() + deletedObject + " = None";
                else if (App.TargetIsJava || App.TargetIsCSharp)
                    line = line.GetIndentation() + deletedObject + " = null;";
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public static bool ConvertFunctionTypeAlias(ref string line, string aliasText)
    {
        // aliasText is the text after 'using', such as 'Handler = void(*)(int)'; without any '('
        // it is not a function type.
        int pos = aliasText.IndexOf('(');
        if (pos == -1)
            return false;

        // openingSquareBracePos holds the position of '='; the text before it is the alias name
        // and the text after it is the aliased type.
        int openingSquareBracePos = aliasText.IndexOf('=');
        if (openingSquareBracePos > -1)
        {
            string aliasName = aliasText.Substring(0, openingSquareBracePos).Trim();
            string aliasedType = aliasText.Substring(openingSquareBracePos + 1).TrimStart();
            // A bare 'function' word is qualified, so 'Cb = function<void(int)>' yields 'typedef
            // std::function<void(int)> Cb;'.
            aliasedType = aliasedType.ReplaceWord("function", "std::function", true, true);

            if (aliasedType.StartsWithText("std::function"))
            {
                line = line.GetIndentation() + "typedef " + aliasedType + " " + aliasName + ";";
                return true;
            }

            // Otherwise the alias name is inserted before the ')' matching the first '(': 'Handler
            // = void(*)(int)' becomes 'void(*Handler)(int)', written as 'typedef
            // void(*Handler)(int);'.
            int closeParenPos = ParenthesisHelper.FindClosingParenthesis(aliasText, pos);
            if (closeParenPos > -1)
            {
                aliasText = aliasText.Insert(closeParenPos, aliasName);

                string type = aliasText.Substring(openingSquareBracePos + 1).TrimStart();
                line = line.GetIndentation() + "typedef " + type + ";";
                return true;
            }
        }

        // False when there is no '=' or the first '(' has no match; the line is then unchanged.
        return false;
    }

    //----------------------------------------------------------------------------------------------------
    public static bool ConvertUsing(ref string line, List<string> pendingLines, StringBuilder usingLines, string trailingComment, out bool commentedOut, out bool isFunctionTypeAlias, ref int lineIndex, ref string templateDeclaration, List<string> javaImports = null)
    {
        // True means the line was a using form this method dealt with, whether rewritten,
        // commented out or left to produce nothing; commentedOut and isFunctionTypeAlias tell the
        // caller which.
        commentedOut = false;
        isFunctionTypeAlias = false;

        // A typedef under conditional compilation is kept only as a commented-out line, with a
        // conversion note.
        if (ConditionalCompilation.IsConditionalTypedef(line))
        {
            commentedOut = true;
            ConversionNotes.Add(ConversionNote.ConditionalTypeDef);
            line = CommentMarkers.CommentOutPrefix + line;
            return true;
        }

        if (line.MatchesAt(0, "using ", true, true))
        {
            bool usingNamespace;
            // usingNamespace is false for a 'using namespace X' directive, which is rewritten to
            // 'using X', and true for every other using line, such as 'using Foo::Bar;'.
            if (line.MatchesAt(0, "using namespace ", true, true))
            {
                line = line.ReplaceText("using namespace", "using", true, false, true);
                usingNamespace = false;
            }
            else
                usingNamespace = true;

            // text is everything after 'using' without the ';': 'using namespace Foo::Bar;' gives
            // 'Foo::Bar'.
            string text = line.Trim().Substring("using".Length).Trim().TrimEnd(';').TrimEnd();

            // A non-function alias that follows a template declaration has no equivalent: it is
            // marked commented out, the pending template declaration is cleared, and a note is
            // added.
            if (templateDeclaration.Length > 0 && text.IndexOf('(') == -1)
            {
                commentedOut = true;
                templateDeclaration = "";
                ConversionNotes.Add(ConversionNote.NoEquivalentToCPlusTemplatesAliases);
                return true;
            }

            // A plain alias 'X = Y' without parentheses is reported as handled, with nothing added
            // to usingLines.
            if (text.IndexOf('=') > -1 && text.IndexOf('(') == -1)
                return true;

            // Function-type aliases are rewritten in place as typedef lines.
            if (ConvertFunctionTypeAlias(ref line, text))
            {
                isFunctionTypeAlias = true;
                return true;
            }

            // Namespace directives are recorded with NamespaceTracker before any import text is
            // built.
            if (!usingNamespace)
                NamespaceTracker.AddUsedNamespace(text);

            // Using declarations that reach a member through a base class, named by converted or
            // full name, with or without template arguments, are commented out with a note.
            if (usingNamespace && ClassConversionFinalization.ClassConversion.BaseClasses != null)
            {
                foreach (BaseClassInfo baseClass in ClassConversionFinalization.ClassConversion.BaseClasses)
                {
                    if (text.StartsWithText(baseClass.ConvertedName + "::"))
                    {
                        ConversionNotes.Add(ConversionNote.NoEquivalentToUsingDeclarationsWhichOperateOnBaseClassMembers);
                        commentedOut = true;
                        return true;
                    }

                    if (text.StartsWithText(baseClass.FullName + "::"))
                    {
                        ConversionNotes.Add(ConversionNote.NoEquivalentToUsingDeclarationsWhichOperateOnBaseClassMembers);
                        commentedOut = true;
                        return true;
                    }

                    if (baseClass.TemplateArguments.Length > 0)
                    {
                        if (text.StartsWithText(baseClass.ConvertedName + baseClass.TemplateArguments + "::"))
                        {
                            ConversionNotes.Add(ConversionNote.NoEquivalentToUsingDeclarationsWhichOperateOnBaseClassMembers);
                            commentedOut = true;
                            return true;
                        }

                        if (text.StartsWithText(baseClass.FullName + baseClass.TemplateArguments + "::"))
                        {
                            ConversionNotes.Add(ConversionNote.NoEquivalentToUsingDeclarationsWhichOperateOnBaseClassMembers);
                            commentedOut = true;
                            return true;
                        }
                    }
                }
            }

            // Nothing is emitted for std or std:: names, though the method still reports them as
            // handled.
            if (text != "std" && !text.StartsWithText("std::"))
            {
                // Pending lines are flushed into usingLines first, so the new import comes after
                // them.
                if (pendingLines.Count > 0)
                    AppendPendingLines(pendingLines, usingLines, false, ref lineIndex);

                string importLine = "";
                // Declarations become 'import X;' in Java, 'import X' in Python, and in C# an
                // alias named by the last part, so 'using Foo::Bar;' gives 'using Bar = Foo.Bar;';
                // a C# declaration without '::' yields nothing. Java targets need a non-null
                // javaImports list here and below.
                if (usingNamespace)
                {
                    if (App.TargetIsJava)
                    {
                        importLine = "import " + text + ";";
                        javaImports.Add(importLine);
                    }
                    else if (App.TargetIsPython)
                        importLine = "import " + text;
                    else if (App.TargetIsCSharp)
                    {
                        int index = text.LastIndexOfText("::");
                        if (index > -1)
                        {
                            string s1 = text.Substring(index + 2);
                            if (App.TargetIsCSharp)
                                importLine = "using " + s1 + " = " + text + ";";
                        }
                        else
                            return true;
                    }
                }
                else if (App.TargetIsCSharp)
                    importLine = "using " + text + ";";
                else if (App.TargetIsJava)
                {
                    importLine = "import " + text + ".*;";
                    javaImports.Add(importLine);
                }
                else if (App.TargetIsPython)
                    importLine = "from " + text + " import *";

                // Every '::' becomes '.', so 'using namespace Foo::Bar;' gives 'using Foo.Bar;' in
                // C#, 'import Foo.Bar.*;' in Java or 'from Foo.Bar import *' in Python.
                importLine = importLine.Replace("::", ".");
                // An import already present in usingLines is not appended again; entries are
                // separated by CRLF, and a trailing comment stays on the same line as its import.
                if (usingLines.ToString().IndexOfCode(importLine) == -1)
                {
                    if (usingLines.Length == 0)
                        usingLines.Append(importLine);
                    else
                        usingLines.Append("\r\n" + importLine);

                    if (trailingComment.Length > 0)
                        usingLines.Append(" " + CommentMarkers.CommentStart + trailingComment);
                }
            }
            return true;
        }
        return false;
    }

    //----------------------------------------------------------------------------------------------------
    public static void ConvertConditionToBoolean(ref string line)
    {
        // Python conditions have no parentheses: for 'if count:' the condition is the text after
        // the first space, with the trailing ':' and spaces trimmed.
        if (App.TargetIsPython)
        {
            string trimStr = line.TrimStart();
            if (trimStr.StartsWithText("if ") || trimStr.StartsWithText("elif ") || trimStr.StartsWithText("while "))
            {
                int pos = trimStr.IndexOf(' ');
                string condition = trimStr.Substring(pos).TrimStart().TrimEnd(':', ' ');
                string originalCondition = condition;
                // A result that only appends ' is not None' is discarded, so the line keeps the
                // bare condition.
                if (ConvertToBooleanExpression(ref condition, false) && condition != originalCondition + " is not None")
                {
                    // The first whole-word occurrence of the original condition is replaced.
                    int conditionPos = line.IndexOfWord(originalCondition, 0, true);
                    line = line.ReplaceRange(conditionPos, originalCondition.Length, condition);
                }
            }
        }
        else
        {
            // Other targets need a '(' and a line that, with whitespace removed, starts with if(,
            // elseif(, while( or }while(; the first '(' on the line opens the condition.
            int openParenPos = line.IndexOf('(');
            if (openParenPos == -1)
                return;

            string compactLine = line.RemoveWhitespace();
            if (compactLine.StartsWithText("if(") || compactLine.StartsWithText("elseif(") || compactLine.StartsWithText("while(") || compactLine.StartsWithText("}while("))
            {
                int closeParenPos = ParenthesisHelper.FindClosingParenthesis(line, openParenPos);
                if (closeParenPos > -1)
                {
                    string condition = ParenthesisHelper.GetTextInParentheses(line, openParenPos, closeParenPos);
                    if (ConvertToBooleanExpression(ref condition, false))
                    {
                        // Only the text between the parentheses is replaced: 'if (count)' with an
                        // int count becomes 'if (count != 0)'.
                        line = line.ReplaceRange(openParenPos + 1, closeParenPos - openParenPos - 1, condition);
                    }
                }
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    public static bool ConvertToBooleanExpression(ref string expression, bool skipIntegerComparison)
    {
        // The literals 0 and 1 map straight to false and true.
        if (expression == "0")
        {
            expression = "false";
            return true;
        }
        if (expression == "1")
        {
            expression = "true";
            return true;
        }

        // Kept so that a failed conversion restores the input, undoing the outer-parenthesis
        // stripping below.
        string oldText = expression;

        string exprType; string templateArgs; string suffix;
        // Everything else depends on the inferred type; when inference fails or the suffix is
        // non-empty, the expression is restored and false is returned.
        if (TypeInference.TryGetExpressionType(expression, out exprType, out templateArgs, out suffix, false, false)
            && suffix.Length == 0)
        {
            switch (TypeInference.GetTypeCategory(exprType))
            {
                case TypeCategory.Boolean:
                {
                    // For boolean expressions the outer parentheses are stripped so '(a && b)' can
                    // be split, and they are put back on success.
                    bool wasParenthesized;
                    if (ExpressionHelper.IsEnclosedInParentheses(expression))
                    {
                        expression = expression.Substring(1, expression.Length - 2);
                        wasParenthesized = true;
                    }
                    else
                        wasParenthesized = false;

                    bool anyReplaced = false;

                    int operatorPos = -1;
                    // Only the first top-level operator from _g518 is split on, with the nesting
                    // check skipping any inside parentheses; the right side starts two characters
                    // after it, and the recursive calls handle any further operators in the right
                    // side.
                    while ((operatorPos = StringUtility.IndexOfAny(expression, operatorPos + 1, _g518, out var logicalOperator)) > 0)
                    {
                        if (ParenthesisHelper.GetNestingLevel(expression, operatorPos) != 0)
                            continue;

                        string s1 = expression.Substring(0, operatorPos).TrimEnd();
                        if (ConvertToBooleanExpression(ref s1, skipIntegerComparison))
                            anyReplaced = true;

                        string s2 = expression.Substring(operatorPos + 2).TrimStart();
                        if (ConvertToBooleanExpression(ref s2, skipIntegerComparison))
                            anyReplaced = true;

                        // The expression is rebuilt only if either side changed, with single
                        // spaces around the operator: 'a || b' with ints a and b becomes 'a != 0
                        // || b != 0'.
                        if (anyReplaced)
                            expression = s1 + " " + logicalOperator + " " + s2;

                        break;
                    }

                    if (anyReplaced)
                    {
                        if (wasParenthesized)
                            expression = "(" + expression + ")";
                        return true;
                    }

                    // A leading '!' is left as it is when the operand's class defines its own
                    // negation operator.
                    if (expression.MatchesAt(0, '!', true))
                    {
                        string operand = expression.Substring(1);

                        bool specialOperatorFound = false;
                        string operandTypeName; string operandTemplateArgs; string operandSuffix;
                        if (TypeInference.TryGetExpressionType(operand, out operandTypeName, out operandTemplateArgs, out operandSuffix, false, false)
                            && TypeDatabase.Instance.GetClassData(operandTypeName, TemplateHelper.SplitArguments(operandTemplateArgs)) is { HasNegationOperator: true })
                        {
                            specialOperatorFound = true;
                        }

                        if (!specialOperatorFound)
                        {
                            int negationPos = expression.IndexOf('!');
                            string s1 = expression.Substring(negationPos + 1).TrimStart();
                            if (ConvertToBooleanExpression(ref s1, skipIntegerComparison))
                            {
                                // Negating a converted comparison flips it instead of adding '!':
                                // '!count' converts the operand to 'count != 0', and cutting at
                                // the last '!' gives 'count == 0'; likewise ' is not None' becomes
                                // ' is None' in Python and '!= ' plus TargetKeywords.Null becomes
                                // '== ' plus it.
                                if (s1.EndsWithText("!= 0"))
                                {
                                    int notEqualsPos = s1.LastIndexOf('!');
                                    expression = s1.Substring(0, notEqualsPos) + "== 0";
                                }
                                else if (App.TargetIsPython && s1.EndsWithText(" is not None"))
                                {
                                    int notEqualsPos = s1.LastIndexOf(" is not ");
                                    expression = s1.Substring(0, notEqualsPos) + " is None";
                                }
                                else if (s1.EndsWithText("!= " + TargetKeywords.Null))
                                {
                                    int notEqualsPos = s1.LastIndexOf('!');
                                    expression = s1.Substring(0, notEqualsPos) + "== " + TargetKeywords.Null;
                                }
                                else
                                    expression = "!" + s1;

                                if (wasParenthesized)
                                    expression = "(" + expression + ")";
                                return true;
                            }
                        }
                    }

                    // Reached when the boolean expression needed no change; it falls through to
                    // the restore at the end.
                    break;
                }
                // Integer types compare against zero, with compound expressions parenthesized
                // first: 'a & mask' becomes '(a & mask) != 0'. With skipIntegerComparison set,
                // this case does not match and the expression is restored.
                case TypeCategory integerCategory when !skipIntegerComparison && TypeInference.IsIntegerCategory(integerCategory):
                {
                    if (ExpressionHelper.IsCompoundExpression(expression))
                        expression = "(" + expression + ") != 0";
                    else
                        expression = expression + " != 0";

                    return true;
                }
                case TypeCategory.Char:
                {
                    // Char values compare against the NUL character, written as '\0' in the
                    // output.
                    expression = expression + " != '\\0'";
                    return true;
                }
                case TypeCategory.String:
                {
                    // String-category values are tested against null, or None in Python.
                    if (App.TargetIsPython)
                        expression = expression + " is not None";
                    else
                        expression = expression + " != " + TargetKeywords.Null;
                    return true;
                }
                case TypeCategory.Null:
                {
                    // In the TypeCategory.Null case, enums are compared through their integer
                    // value: '(int)e != 0' in C# or 'e.getValue() != 0' in Java.
                    if (TypeDatabase.Instance.IsEnum(exprType))
                    {
                        if (App.TargetIsCSharp)
                        {
                            if (ExpressionHelper.IsCompoundExpression(expression))
                                expression = "(int)(" + expression + ") != 0";
                            else
                                expression = "(int)" + expression + " != 0";
                        }
                        else if (App.TargetIsJava)
                        {
                            if (ExpressionHelper.IsCompoundExpression(expression))
                                expression = "(" + expression + ").getValue() != 0";
                            else
                                expression = expression + ".getValue() != 0";
                        }
                        return true;
                    }

                    // An optional of a value type becomes 'x.HasValue' in C#; Java returns true
                    // with the expression unchanged, and other targets break out to the restore.
                    if (exprType == "optional" || exprType == "std::optional")
                    {
                        if (TypeInference.IsValueType(TemplateHelper.GetFirstArgument(templateArgs)))
                        {
                            if (App.TargetIsCSharp)
                                expression = expression + ".HasValue";
                            else if (!App.TargetIsJava)
                                break;
                            return true;
                        }
                    }

                    // Other types, including those with no class data, are tested against null
                    // unless their class declares a bool conversion; then the expression is kept
                    // and false is returned.
                    ClassData classConversionData = TypeDatabase.Instance.GetClassData(exprType);
                    if (classConversionData is not { HasBoolConversion: true })
                    {
                        if (App.TargetIsPython)
                            expression = expression + " is not None";
                        else
                            expression = expression + " != " + TargetKeywords.Null;

                        return true;
                    }
                    break;
                }
            }
        }

        // This is the only false return, so a false result always leaves the expression as it came
        // in, including any parentheses stripped above.
        expression = oldText;
        return false;
    }
}
