/*
 * Rewrites C# member uses of dictionaries, arrays, lists, linked lists and vectors, found in a
 * string of code, into C++ standard-library forms. Every converter takes the code by ref with
 * startIndex at the container expression and endIndex just past it, since each check looks for
 * text such as ".Count" starting at endIndex. Each method tries its patterns in a fixed order and
 * usually returns at the first that matches, so longer patterns such as "Count == 0" must come
 * before shorter ones such as "Count". After a rewrite the indices are moved back onto the
 * container name, or past all the rewritten text, so the caller's scan does not land inside
 * replaced text. The vector and list converters finish by falling into the shared list helper.
 */
using System.Collections.Generic;
using System.Text;

namespace CSToCppConverter
{
    internal static partial class CSharpContainersGenerics
    {
        /// <summary>
        /// dictionaryName is the dictionary expression as written, and typeArguments is appended to
        /// std::unordered_map to build the iterator type for TryGetValue. generatedCode,
        /// scopeStartIndexForHoistedCode and headerCode are only passed on to the hoisting and
        /// insertion helpers that TryGetValue needs.
        /// </summary>
        public static void ConvertDictionaryStatements(ref string code, string dictionaryName, string typeArguments, List<string> generatedCode, int scopeStartIndexForHoistedCode, StringBuilder headerCode, ref int startIndex, ref int endIndex)
        {
            // An assignment to the dictionary is tried before any member pattern, and a successful
            // conversion ends the method.
            if (ExpressionConverter.ConvertAssignment(ref code, ref startIndex, ref endIndex, "empty"))
            return;

            // Add is mapped to emplace; the trailing count is passed through to the helper as
            // given.
            if (Helpers.ConvertClassName(ref code, endIndex, "Add", "emplace", 2))
            return;

            // The option chooses between a direct contains() call and the find/end comparison
            // built below.
            if (Options.Current.UseContainsForDictionaries)
            {
            if (Helpers.ConvertClassName(ref code, endIndex, "ContainsKey", "contains", 1))
            return;
            }
            else if (endIndex < code.Length && code.MatchesAt(endIndex, ".ContainsKey(", false, true, true))
            {
            // Locates the opening paren of ContainsKey so its argument list can be cut out whole.
            int parenIndex = code.IndexOf('(', endIndex);

            // If no matching close paren is found, nothing is rewritten here and the method goes
            // on to the later patterns instead of returning.
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            // A negated test is folded into an equality with end(): in "if (!m.ContainsKey(x))"
            // the '!' sits at startIndex - 1, and everything from it through the close paren
            // becomes "m.find(x) == m.end()".
            if (startIndex - 1 > 0 && code.CharAt(startIndex - 1) == '!')
            {
            // Because the character just before startIndex is '!', this search finds exactly that
            // position.
            int startOfNOT = code.LastIndexOf('!', startIndex - 1);

            code = code.Replace(startOfNOT, 1 + closeParenIndex - startOfNOT, dictionaryName + ".find(" + parameter + ") == " + dictionaryName + ".end()");

            // The replacement begins with the dictionary name, so both indices are reset onto that
            // name at the start of the rewritten text.
            startIndex = startOfNOT;
            endIndex = startIndex + dictionaryName.Length;
            }
            else
            code = code.Replace(endIndex, 1 + closeParenIndex - endIndex, ".find(" + parameter + ") != " + dictionaryName + ".end()");


            // Reached only after a rewrite; a non-negated call keeps the name and replaces from
            // endIndex, giving "m.find(x) != m.end()".
            return;
            }
            }

            // Order matters: "Count == 0" is tried before "Count" so an emptiness test becomes
            // empty() rather than a size comparison.
            if (Helpers.ConvertClassName(ref code, endIndex, "Remove", "erase"))
            return;
            if (Helpers.ConvertClassName(ref code, endIndex, "Count == 0", "empty()"))
            return;
            if (Helpers.ConvertClassName(ref code, endIndex, "Count", "size()"))
            return;
            if (Helpers.ConvertClassName(ref code, endIndex, "Clear()", "clear()"))
            return;
            if (Helpers.ConvertClassName(ref code, endIndex, "GetEnumerator()", "begin()"))
            return;

            // TryGetValue is split into three parts: an iterator declaration placed ahead of the
            // statement, a comparison of that iterator with end() in place of the call, and an
            // assignment of the found value.
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".TryGetValue(", false, true, true))
            {
            int iterParenOpen = code.IndexOf('(', endIndex);
            int iterParenClose = code.GetCloseParenOfParameterListStartingAt(iterParenOpen);

            if (iterParenClose > -1)
            {
            string parameters = ParameterLists.GetInnerText(code, iterParenOpen, iterParenClose);

            if (parameters.Length > 0)
            {
            // Splitting only at top-level commas keeps commas inside nested calls or generic
            // arguments within a single argument.
            string[] parms = parameters.SplitAtTopLevel(',', false);
            if (parms.Length == 2)
            {
            string key = parms[0].Trim();
            string value = parms[1].Trim();

            // Drops "out" and the one character after it, so "out v" becomes "v".
            if (StringFunctions.BeginsWith(value, "out"))
            value = value.Substring("out".Length + 1).Trim();

            // For dictionary "m", key "k" and typeArguments "<int, std::string>", this yields
            // "std::unordered_map<int, std::string>::const_iterator m_iterator = m.find(k);".
            string iteratorName = dictionaryName + "_iterator";
            string iteratorDeclaration = "std::unordered_map" + typeArguments + "::const_iterator " + iteratorName + " = " + dictionaryName + ".find(" + key + ");";
            LambdaContext lambdaContext;
            // Both branches hoist code out of an enclosing lambda; the non-C++11 branch passes
            // false as the extra argument.
            if (App.ConvertCSharpToCPlusPlus11)
            {
            lambdaContext = CSharpStatementConverter.HoistCodeOutOfCurrentLambda(code);
            }
            else
            {
            lambdaContext = CSharpStatementConverter.HoistCodeOutOfCurrentLambda(code, false);
            }

            // Set only after the call site has been rewritten, so it is always assigned before
            // use.
            string replacementValueAssignment;
            // When only whitespace precedes the dictionary name, the statement begins with the
            // call; its text is replaced whole by the leading whitespace plus the iterator
            // declaration.
            if (code.Substring(0, startIndex).Trim().Length == 0)
            code = code.GetLeadingWhitespace() + iteratorDeclaration;
            else
            {
                // Otherwise the declaration is inserted through the helper for the active C++
                // mode, and the call itself is then turned into an iterator comparison.
                bool allStatementsInLoopHeader = false;
                if (App.ConvertCSharpToCPlusPlus11)
                {
                    CSharpStatementConverter.InsertIteratorDeclarationCpp11(ref code, lambdaContext, headerCode, iteratorDeclaration, generatedCode, scopeStartIndexForHoistedCode, ref allStatementsInLoopHeader, "", "");
                }
                else
                {
                    bool declareInsideElseClause = false;
                    CSharpStatementConverter.InsertIteratorDeclaration(ref code, lambdaContext, headerCode, iteratorDeclaration, generatedCode, scopeStartIndexForHoistedCode, ref declareInsideElseClause, ref allStatementsInLoopHeader, "");
                }

            // A negated call: the '!' is removed and startIndex, endIndex and iterParenClose are
            // each moved left by one so they still point at the same characters.
            if (code.CharAt(startIndex - 1) == '!')
            {
            int startOfNot = code.LastIndexOf('!', startIndex - 1);
            code = code.Remove(startOfNot, 1);

            startIndex = startIndex - 1;
            endIndex = endIndex - 1;
            iterParenClose--;

            if (code[startOfNot] == ' ')
            {
            code = code.Remove(startOfNot, 1);
            startIndex = startIndex - 1;
            endIndex = endIndex - 1;
            iterParenClose--;
            }

            // The negated form becomes "m_iterator == m.end()", replacing the text from the name
            // through the close paren.
            code = code.Replace(startIndex, 1 + iterParenClose - startIndex, iteratorName + " == " + dictionaryName + ".end()");
            }
            else
            {
            // The plain form becomes "m_iterator != m.end()", meaning the key was found.
            code = code.Replace(startIndex, 1 + iterParenClose - startIndex, iteratorName + " != " + dictionaryName + ".end()");
            }
            }

            // For value "v" this is "v = m_iterator->second;", placed by the helper below; the
            // dummy flag it returns is not used.
            replacementValueAssignment = value + " = " + iteratorName + "->second;";

            bool dummy = false;
            CSharpStatementConverter.InsertReplacementStatement(ref code, lambdaContext, generatedCode, scopeStartIndexForHoistedCode, replacementValueAssignment, ref dummy, true);

            }
            }
            }
            }
        }

        /// <summary>
        /// Arrays are treated as vectors, and multidimensional arrays as nested vectors reached by
        /// repeated [0] indexing.
        /// </summary>
        public static void ConvertArrayStatements(ref string code, string arrayName, ref int startIndex, ref int endIndex)
        {
            if (ExpressionConverter.ConvertAssignment(ref code, ref startIndex, ref endIndex, "empty"))
            return;

            // "Length == 0" is tried before "Length" so an emptiness test becomes empty().
            if (Helpers.ConvertClassName(ref code, endIndex, "Length == 0", "empty()"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "GetEnumerator()", "begin()"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "Length", "size()"))
            return;

            // GetLength(0) becomes a plain ".size()" call. A literal dimension n greater than 0
            // gets a guarded nested size, and any other argument leaves the text unchanged,
            // although the method still returns.
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".GetLength(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            if (parameters.Length == 1)
            {
            if (parameter == "0")
            {
            code = code.Replace(endIndex, 1 + closeParenIndex - endIndex, ".size()");
            }
            else if (CSharpUtilities.IsValidInteger(parameter))
            {
            int numberOfDimensions = CSharpUtilities.ToInt(parameter);

            // For GetLength(2) on "a" the condition is "(a.size() == 0 || a[0].size() == 0)", so
            // the result is "((a.size() == 0 || a[0].size() == 0) ? 0 : a[0][0].size())". For n =
            // 1 it is "(a.size() == 0 ? 0 : a[0].size())". The guard ensures each [0] is only
            // evaluated on a non-empty vector.
            if (numberOfDimensions > 0)
            {
            // Create comparison for all dimensions except the last.

            string condition = arrayName + ".size() == 0";
            for (int i = 1; i < numberOfDimensions; i++)
            condition = condition + " || " + arrayName + Extensions.Repeat(i, "[0]") + ".size() == 0";

            if (numberOfDimensions > 1)
            condition = "(" + condition + ")";

            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "(" + condition + " ? 0 : " + arrayName + Extensions.Repeat(numberOfDimensions, "[0]") + ".size())");

            // The replacement now starts with "(", so the array name is found again as a whole
            // word to reset the indices.
            startIndex = StringFunctions.IndexOfWholeWord(code, arrayName, startIndex);
            endIndex = startIndex + arrayName.Length;
            }
            }
            }
            }
            }

            return;
            }

            // Built in the same way as GetLength, but yields size() - 1 and -1 for an empty
            // dimension; GetUpperBound(1) on "a" becomes "(a.size() == 0 ? -1 : a[0].size() - 1)".
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".GetUpperBound(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            if (parameters.Length == 1)
            {
            if (parameter == "0")
            {
            code = code.Replace(endIndex, 1 + closeParenIndex - endIndex, ".size() - 1");
            }
            else if (CSharpUtilities.IsValidInteger(parameter))
            {
            int numberOfDimensions = CSharpUtilities.ToInt(parameter);

            if (numberOfDimensions > 0)
            {
            // Create comparison for all dimensions except the last.
            string condition = arrayName + ".size() == 0";

            for (int i = 1; i < numberOfDimensions; i++)
            condition = condition + " || " + arrayName + Extensions.Repeat(i, "[0]") + ".size() == 0";

            if (numberOfDimensions > 1)
            condition = "(" + condition + ")";

            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "(" + condition + " ? -1 : " + arrayName + Extensions.Repeat(numberOfDimensions, "[0]") + ".size() - 1)");

            startIndex = StringFunctions.IndexOfWholeWord(code, arrayName, startIndex);
            endIndex = startIndex + arrayName.Length;
            }
            }
            }
            }
            }

            return;
            }

            // A vector has no lower-bound counterpart, so only a could-not-convert note is written
            // and the code is left as it is.
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".GetLowerBound", false, true, true))
            {
            CommentWriter.WriteCouldNotConvert(ConversionProblem.NoEquivalentToGetLowerBoundForVector);
            return;
            }

            // Here the array is the argument rather than the receiver: "Array.Sort(" must end just
            // before startIndex, and the array must be the only argument. "Array.Sort(a)" becomes
            // "std::sort(a.begin(), a.end())", replacing from "System" when that prefix is
            // present.
            if (startIndex > 0 && Extensions.MatchesEndingAt(code, startIndex - 1, "Array.Sort(", false, true, true))
            {
            // Searching back from startIndex finds the paren that opens the Sort argument list.
            int parenIndex = code.LastIndexOf('(', startIndex);

            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);
            if (closeParenIndex > -1)
            {
            if (ParameterLists.GetInnerText(code, parenIndex, closeParenIndex) == arrayName)
            {
            int startOfReplaceRange;
            if (Extensions.MatchesEndingAt(code, startIndex - 1, "System.Array.Sort(", false, true, true))
            startOfReplaceRange = StringFunctions.LastIndexOfWholeWord(code, "System", startIndex);
            else
            startOfReplaceRange = StringFunctions.LastIndexOfWholeWord(code, "Array", startIndex);

            code = code.Replace(startOfReplaceRange, 1 + closeParenIndex - startOfReplaceRange, "std::sort(" + arrayName + ".begin(), " + arrayName + ".end())");
            }
            }
            }

            // Converted only when the array is the first, source argument; there is no return
            // after the Sort case, so this check also runs.
            if (startIndex > 0 && Extensions.MatchesEndingAt(code, startIndex - 1, "Array.Copy(", false, true, true))
            {
            int parenIndex = code.LastIndexOf('(', startIndex);

            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            int startOfReplaceRange;
            if (Extensions.MatchesEndingAt(code, startIndex - 1, "System.Array.Copy(", false, true, true))
            startOfReplaceRange = StringFunctions.LastIndexOfWholeWord(code, "System", startIndex);
            else
            startOfReplaceRange = StringFunctions.LastIndexOfWholeWord(code, "Array", startIndex);

            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);
            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            // With three arguments, "Array.Copy(src, dst, n)" becomes "std::copy_n(src.begin(), n,
            // dst.begin())". With five, "Array.Copy(src, 2, dst, 0, n)" becomes
            // "std::copy_n(src.begin() + 2, n, dst.begin())", because an offset written as "0" is
            // left out.
            if ((parameters.Length == 3) && (parameters[0].Trim() == arrayName)) // this implementation of Array.Copy matches this 3-parameter version: public static void Array.Copy (Some.Array sourceArray, Some.Array destinationArray, long length)
            code = code.Replace(startOfReplaceRange, 1 + closeParenIndex - startOfReplaceRange, "std::copy_n(" + parameters[0].Trim() + ".begin(), " + parameters[2].Trim() + ", " + parameters[1].Trim() + ".begin())");
            else if ((parameters.Length == 5) && (parameters[0].Trim() == arrayName)) // this implementation of Array.Copy matches this 5-parameter version: public static void Array.Copy (Some.Array sourceArray, long sourceIndex, Some.Array destinationArray, long destinationIndex, long length)
            code = code.Replace(startOfReplaceRange, 1 + closeParenIndex - startOfReplaceRange, "std::copy_n(" + parameters[0].Trim() + ".begin()" + (parameters[1].Trim() == "0" ? "" : " + " + parameters[1].Trim()) + ", " + parameters[4].Trim() + ", " + parameters[2].Trim() + ".begin()" + (parameters[3].Trim() == "0" ? "" : " + " + parameters[3].Trim()) + ")");
            }
            }
            }
        }

        /// <summary>
        /// Prefixes each whole-word Action and Func with "System.", scanning from one past each
        /// hit.
        /// </summary>
        public static void ConvertActionAndFuncStatements(ref string code)
        {
            int i = -1;
            while ((i = code.IndexOf("Action", i + 1, true)) > -1)
            if (Helpers.IsWholeWordAt(code, i, "Action", false))
            code = code.Replace(i, "Action".Length, "System.Action");

            i = -1;
            while ((i = code.IndexOf("Func", i + 1, true)) > -1)
            if (Helpers.IsWholeWordAt(code, i, "Func", false))
            code = code.Replace(i, "Func".Length, "System.Func");
        }

        /// <summary>
        /// Checks for the C++ scope form "System::", so it applies to text that has already been
        /// converted. Action is matched with or without type arguments, while Func must be followed
        /// by '&lt;'.
        /// </summary>
        public static bool GetUsesNativeDotNetSystemFuncOrAction(string param)
        {
            return param.IndexOf("System::Action", 0, true) > -1 || param.IndexOf("System::Func<", 0, true) > -1;
        }

        /// <summary>
        /// For lists, Add maps to insert; everything else goes to the shared list helper.
        /// </summary>
        public static void ConvertListStatements(ref string code, string listName, ref int startIndex, ref int endIndex)
        {
            if (Helpers.ConvertClassName(ref code, endIndex, "Add", "insert"))
            return;

            ConvertStatementsCommonToListAndLinkedList(ref code, listName, ref startIndex, ref endIndex);
        }

        /// <summary>
        /// Same mapping as for lists: Add becomes insert, and everything else goes to the shared
        /// helper.
        /// </summary>
        public static void ConvertLinkedListStatements(ref string code, string linkListName, ref int startIndex, ref int endIndex)
        {
            if (Helpers.ConvertClassName(ref code, endIndex, "Add", "insert"))
            return;

            ConvertStatementsCommonToListAndLinkedList(ref code, linkListName, ref startIndex, ref endIndex);
        }

        /// <summary>
        /// Returns true once a pattern is recognised, even when a malformed argument list means
        /// nothing was rewritten. Returns false only when nothing matched.
        /// </summary>
        private static bool ConvertStatementsCommonToListAndLinkedList(ref string code, string listName, ref int startIndex, ref int endIndex)
        {
            if (Helpers.ConvertClassName(ref code, endIndex, "GetEnumerator()", "begin()"))
            return true;

            if (Helpers.ConvertClassName(ref code, endIndex, "Clear()", "clear()"))
            return true;

            // The result is not checked: "ToList().Count" is reduced to "Count" so the two Count
            // patterns below can convert it.
            Helpers.ConvertClassName(ref code, endIndex, "ToList().Count", "Count");

            if (Helpers.ConvertClassName(ref code, endIndex, "Count == 0", "empty()"))
            return true;

            if (Helpers.ConvertClassName(ref code, endIndex, "Count", "size()"))
            return true;

            // Reverse takes no arguments, so the first ')' after endIndex closes it. "l.Reverse()"
            // becomes "std::reverse(l.begin(), l.end())", and the indices move to the end of the
            // code.
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".Reverse()", false, true, true))
            {
            int closeParenIndex = code.IndexOf(')', endIndex);

            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "std::reverse(" + listName + ".begin(), " + listName + ".end())");
            startIndex = code.Length - 1;
            endIndex = code.Length;
            return true;
            }

            // With a single argument, "l.Contains(x)" becomes "std::find(l.begin(), l.end(), x) !=
            // l.end()".
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".Contains(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            if (parameters.Length == 1)
            {
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "std::find(" + listName + ".begin(), " + listName + ".end(), " + parameter + ") != " + listName + ".end()");

            startIndex = code.Length - 1;
            endIndex = code.Length;
            }
            }
            }

            return true;
            }

            // With no argument this becomes a plain std::sort. With one comparer argument, a
            // could-not-convert note is recorded and the comparer is still passed unchanged as the
            // third argument. Other argument counts return true with no change, and an unmatched
            // paren falls through to the later patterns.
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".Sort(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length == 0)
            {
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "std::sort(" + listName + ".begin(), " + listName + ".end())");

            startIndex = code.Length - 1;
            endIndex = code.Length;
            }
            else if (parameter.SplitAtTopLevel(',', false).Length == 1) // Sort(IComparer<T>)
            {
            CommentWriter.WriteCouldNotConvert(ConversionProblem.NoEquivalentToCompareParameterOfSort);
            string comparer = parameter;

            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "std::sort(" + listName + ".begin(), " + listName + ".end(), " + comparer + ")");

            startIndex = code.Length - 1;
            endIndex = code.Length;
            }

            return true;
            }
            }

            // With a single argument, "l.ForEach(f)" becomes "std::for_each(l.begin(), l.end(),
            // f)".
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".ForEach(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            if (parameters.Length == 1)
            {
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "std::for_each(" + listName + ".begin(), " + listName + ".end(), " + parameter + ")");

            startIndex = code.Length - 1;
            endIndex = code.Length;
            }
            }
            }

            return true;
            }

            // With a single argument, "l.Exists(p)" becomes "std::find_if(l.begin(), l.end(), p)
            // != l.end()".
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".Exists(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            if (parameters.Length == 1)
            {
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "std::find_if(" + listName + ".begin(), " + listName + ".end(), " + parameter + ") != " + listName + ".end()");

            startIndex = code.Length - 1;
            endIndex = code.Length;
            }
            }
            }

            return true;
            }

            // TrueForAll counts the matching elements and compares the count with the size:
            // "l.TrueForAll(p)" becomes "std::count_if(l.begin(), l.end(), p) == l.size()".
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".TrueForAll(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            if (parameters.Length == 1)
            {
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, "std::count_if(" + listName + ".begin(), " + listName + ".end(), " + parameter + ") == " + listName + ".size()");

            startIndex = code.Length - 1;
            endIndex = code.Length;
            }
            }
            }

            return true;
            }

            return false;
        }

        /// <summary>
        /// When the option treats lists like arrays, the array conversions run first without
        /// returning, and the vector patterns then see the code and indices as they left them.
        /// </summary>
        public static void ConvertVectorStatements(ref string code, string listName, ref int startIndex, ref int endIndex)
        {
            if (Options.Current.ConvertListsLikeArrays)
            ConvertArrayStatements(ref code, listName, ref startIndex, ref endIndex);

            if (ExpressionConverter.ConvertAssignment(ref code, ref startIndex, ref endIndex, "empty"))
            return;

            // Add maps to push_back, unlike ConvertListStatements, which maps it to insert.
            if (Helpers.ConvertClassName(ref code, endIndex, "Add", "push_back"))
            return;

            // Only a single argument is handled, and only when neither the list nor the argument
            // contains ')'. Compound expressions are wrapped in parens, so "v.AddRange(w)" becomes
            // "v.insert(v.end(), w.begin(), w.end())".
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".AddRange(", false, true, true))
            {
            if (listName.IndexOf(')') == -1)
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0 && parameter.SplitAtTopLevel(',', false).Length == 1 && parameter.IndexOf(')') == -1)
            {
            bool listNeedsParens = CSharpStatementConverter.IsCompoundExpression(listName);
            bool rangeNeedsParens = CSharpStatementConverter.IsCompoundExpression(parameter);
            string list = listNeedsParens ? "(" + listName + ")" : listName;
            string range = rangeNeedsParens ? "(" + parameter + ")" : parameter;

            code = code.Replace(endIndex, 1 + closeParenIndex - endIndex, ".insert(" + list + ".end(), " + range + ".begin(), " + range + ".end())");
            }
            }
            }

            return;
            }

            // Registers the vector helper class, then replaces from startIndex so the list becomes
            // the helper's first argument, as in "indexOf(v, x)" or "indexOf(v, x, start)" on that
            // class.
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".IndexOf(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            if (parameters.Length == 1 || parameters.Length == 2)
            {
            HelperClassUsage.Require(HelperClass.VectorHelper);

            if (parameters.Length == 1)
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, DotNetToCPlusHelperClasses.VectorHelperClassName + "::indexOf(" + listName + ", " + parameters[0].Trim() + ")");
            else
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, DotNetToCPlusHelperClasses.VectorHelperClassName + "::indexOf(" + listName + ", " + parameters[0].Trim() + ", " + parameters[1].Trim() + ")");
            }
            }
            }

            return;
            }

            // Same as IndexOf, but calls the helper's lastIndexOf with one or two arguments.
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".LastIndexOf(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string parameter = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (parameter.Length > 0)
            {
            string[] parameters = parameter.SplitAtTopLevel(',', false);

            if (parameters.Length == 1 || parameters.Length == 2)
            {
            HelperClassUsage.Require(HelperClass.VectorHelper);

            if (parameters.Length == 1)
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, DotNetToCPlusHelperClasses.VectorHelperClassName + "::lastIndexOf(" + listName + ", " + parameters[0].Trim() + ")");
            else
            code = code.Replace(startIndex, 1 + closeParenIndex - startIndex, DotNetToCPlusHelperClasses.VectorHelperClassName + "::lastIndexOf(" + listName + ", " + parameters[0].Trim() + ", " + parameters[1].Trim() + ")");
            }
            }
            }

            return;
            }

            // Still in C# form here, since Count has not yet been converted on this path. An index
            // of "v.Count - 1" (whitespace ignored) becomes pop_back(), as does its paren-indexer
            // form. "0" becomes "erase(v.begin())", and any other index i becomes "erase(v.begin()
            // + i)".
            if (endIndex < code.Length && code.MatchesAt(endIndex, ".RemoveAt(", false, true, true))
            {
            int parenIndex = code.IndexOf('(', endIndex);
            int closeParenIndex = code.GetCloseParenOfParameterListStartingAt(parenIndex);

            if (closeParenIndex > -1)
            {
            string index = ParameterLists.GetInnerText(code, parenIndex, closeParenIndex);

            if (index.Length > 0 && index.SplitAtTopLevel(',', false).Length == 1)
            {
            if (StringFunctions.RemoveWhitespace(index) == listName + ".Count-1")
            code = code.Replace(endIndex, 1 + closeParenIndex - endIndex, ".pop_back()");
            else if (App.UsesParenthesesForIndexers && StringFunctions.RemoveWhitespace(index) == listName.Replace('[', '(').Replace(']', ')') + ".Count-1")
            code = code.Replace(endIndex, 1 + closeParenIndex - endIndex, ".pop_back()");
            else if (index == "0")
            code = code.Replace(endIndex, 1 + closeParenIndex - endIndex, ".erase(" + listName + ".begin())");
            else
            code = code.Replace(endIndex, 1 + closeParenIndex - endIndex, ".erase(" + listName + ".begin() + " + index + ")");
            }
            }

            return;
            }

            // First and Last map to front and back; the trailing count is passed through as given.
            if (Helpers.ConvertClassName(ref code, endIndex, "First", "front", 0))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "Last", "back", 0))
            return;

            // Removes the space between the list name and an indexer bracket, so "v [" becomes
            // "v[".
            code = code.ReplaceAll(listName + " [", listName + "[", true, false, true);

            if (endIndex < code.Length && code.MatchesAt(endIndex, ".Capacity", false, true, true))
            {
            // endIndex + 1 skips the dot; the Capacity property is rewritten onto the reserve and
            // capacity methods.
            Helpers.ConvertPropertyToAccessorMethods(ref code, "Capacity", "reserve", "capacity", endIndex + 1);
            return;
            }

            // Anything not matched above goes to the shared list conversions, whose result is
            // ignored here.
            ConvertStatementsCommonToListAndLinkedList(ref code, listName, ref startIndex, ref endIndex);
        }

        /// <summary>
        /// Covers linked-list members such as AddFirst, RemoveLast and First.Value, mapping each to
        /// the C++ front/back member, and maps Remove to remove before falling back to the shared
        /// list helper.
        /// </summary>
        public static void ConvertListAndLinkedListStatements(ref string code, string containerName, ref int startIndex, ref int endIndex)
        {
            if (ExpressionConverter.ConvertAssignment(ref code, ref startIndex, ref endIndex, "empty"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "AddLast", "push_back"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "AddFirst", "push_front"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "RemoveLast()", "pop_back()"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "RemoveFirst()", "pop_front()"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "Last.Value", "back()"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "First.Value", "front()"))
            return;

            if (Helpers.ConvertClassName(ref code, endIndex, "Remove", "remove"))
            return;

            ConvertStatementsCommonToListAndLinkedList(ref code, containerName, ref startIndex, ref endIndex);
        }
    }
}
