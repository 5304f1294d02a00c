/*
 * Rewrites C++ standard-library type names in one statement string, passed by ref, into the
 * equivalent type for the selected output language. Each block picks a target name from the
 * App.OutputLanguageIs* flags and skips its rewrite when that name is empty. It first replaces the
 * std:: spelling, then, for C++ input only, bare occurrences outside literals. Template types such
 * as function, complex and array are rewritten by locating the matching angle brackets. After
 * that, Function.replaceSymbols runs, and the string iterator and size_type names are mapped last.
 * When App.abort is set, the method returns with the rewrites made so far already stored in
 * output.
 */
using System;
using System.Collections.Generic;

static class SpecialSymbols
{
    public static void replaceSymbols(ref string output)
    {
        // Gates the bare spellings throughout (pair, any, mutex, function<, complex< and so on):
        // they are rewritten only for C++ input, while the std:: forms are rewritten for any
        // input.
        bool CPlusPlus = CPlusToJava.MainClass.inputLanguageIsCPlusPlus("");

        // remove/replace miscellaneous C++ symbols:

        output = Utility.replace(output, "std::pair<", HelperClassesCPlusToJava.PairTupleClassNamePackageQualified + "<", true, true);
        if (CPlusPlus)
        {
            output = Utility.replace(output, "pair<", HelperClassesCPlusToJava.PairTupleClassNamePackageQualified + "<", true, true);
        }

        // Holds the target type for the current block and is reassigned before each block. An
        // empty value means the output language has no mapping for that type, and the block is
        // skipped.
        string newMethodType;

        if (App.OutputLanguageIsPHP || App.OutputLanguageIsPython || App.OutputLanguageIsCPlusPlus)
        {
            newMethodType = "object";
        }
        else if (App.OutputLanguageIsJava || App.OutputLanguageIsScala)
        {
            newMethodType = "Object";
        }
        else
        {
            newMethodType = "";
        }

        if (newMethodType.Length > 0)
        {
            output = Utility.replace(output, "std::any", newMethodType, true, true);
            if (CPlusPlus)
            {
                // Search pattern used by every bare-name loop: each pass resumes one past the
                // previous hit, so the loop ends even when a hit is rejected. A hit is replaced
                // only when it is outside a char or string literal and isKeywordInCurrentSubstring
                // accepts it, so larger identifiers such as "company" are not meant to be touched.
                int indexOfMethod = -1;
                while ((indexOfMethod = Utility.contains(output, "any", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    if (!CPlusToJava.MainClass.inCharLiteralOrString(output, indexOfMethod) && KeywordUtility.isKeywordInCurrentSubstring(output, indexOfMethod, "any", false))
                        output = Utility.ReplaceRange(output, indexOfMethod, "any".Length, newMethodType);
                }
            }
        }

        if (App.OutputLanguageIsJava)
            newMethodType = "java.lang.Class";
        else if (App.OutputLanguageIsCSharp)
            newMethodType = "System.Type";
        else
            newMethodType = "";

        if (newMethodType.Length > 0)
        {
            output = Utility.replace(output, "std::type_info", newMethodType, true, true);
            if (CPlusPlus)
            {
                int indexOfMethod = -1;
                while ((indexOfMethod = Utility.contains(output, "type_info", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    if (!CPlusToJava.MainClass.inCharLiteralOrString(output, indexOfMethod) && KeywordUtility.isKeywordInCurrentSubstring(output, indexOfMethod, "type_info", false))
                        output = Utility.ReplaceRange(output, indexOfMethod, "type_info".Length, newMethodType);
                }
            }
        }

        // The mutex mapping covers fewer languages than the std::any mapping above: Python and C++
        // output get no mutex replacement.
        if (App.OutputLanguageIsPHP)
        {
            newMethodType = "object";
        }
        else if (App.OutputLanguageIsJava || App.OutputLanguageIsScala)
        {
            newMethodType = "Object";
        }
        else
        {
            newMethodType = "";
        }

        if (newMethodType.Length > 0)
        {
            output = Utility.replace(output, "std::mutex", newMethodType, true, true);
            if (CPlusPlus)
            {
                int indexOfMethod = -1;
                while ((indexOfMethod = Utility.contains(output, "mutex", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    if (!CPlusToJava.MainClass.inCharLiteralOrString(output, indexOfMethod) && KeywordUtility.isKeywordInCurrentSubstring(output, indexOfMethod, "mutex", false))
                        output = Utility.ReplaceRange(output, indexOfMethod, "mutex".Length, newMethodType);
                }
            }
        }

        // The exception blocks map each C++ exception class to a per-language class, for example
        // std::invalid_argument becomes IllegalArgumentException in Java, System.ArgumentException
        // in C#, and ValueError in Python.
        if (App.OutputLanguageIsJava)
            newMethodType = "RuntimeException";
        else if (App.OutputLanguageIsCSharp)
            newMethodType = "System.Exception";
        else if (App.OutputLanguageIsPython)
            newMethodType = "Exception";
        else
            newMethodType = "";

        if (newMethodType.Length > 0)
        {
            output = Utility.replace(output, "std::exception", newMethodType, true, true);
            if (CPlusPlus)
            {
                int indexOfMethod = -1;
                while ((indexOfMethod = Utility.contains(output, "exception", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    if (!CPlusToJava.MainClass.inCharLiteralOrString(output, indexOfMethod) && KeywordUtility.isKeywordInCurrentSubstring(output, indexOfMethod, "exception", false))
                        output = Utility.ReplaceRange(output, indexOfMethod, "exception".Length, newMethodType);
                }
            }
        }

        if (App.OutputLanguageIsJava)
            newMethodType = "RuntimeException";
        else if (App.OutputLanguageIsCSharp)
            newMethodType = "System.Exception";
        else if (App.OutputLanguageIsPython)
            newMethodType = "RuntimeError";
        else
            newMethodType = "";

        if (newMethodType.Length > 0)
        {
            output = Utility.replace(output, "std::runtime_error", newMethodType, true, true);
            if (CPlusPlus)
            {
                int indexOfMethod = -1;
                while ((indexOfMethod = Utility.contains(output, "runtime_error", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    if (!CPlusToJava.MainClass.inCharLiteralOrString(output, indexOfMethod) && KeywordUtility.isKeywordInCurrentSubstring(output, indexOfMethod, "runtime_error", false))
                        output = Utility.ReplaceRange(output, indexOfMethod, "runtime_error".Length, newMethodType);
                }
            }
        }

        if (App.OutputLanguageIsJava)
            newMethodType = "IllegalArgumentException";
        else if (App.OutputLanguageIsCSharp)
            newMethodType = "System.ArgumentException";
        else if (App.OutputLanguageIsPython)
            newMethodType = "ValueError";
        else
            newMethodType = "";

        if (newMethodType.Length > 0)
        {
            output = Utility.replace(output, "std::invalid_argument", newMethodType, true, true);
            if (CPlusPlus)
            {
                int indexOfMethod = -1;
                while ((indexOfMethod = Utility.contains(output, "invalid_argument", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    if (!CPlusToJava.MainClass.inCharLiteralOrString(output, indexOfMethod) && KeywordUtility.isKeywordInCurrentSubstring(output, indexOfMethod, "invalid_argument", false))
                        output = Utility.ReplaceRange(output, indexOfMethod, "invalid_argument".Length, newMethodType);
                }
            }
        }

        if (App.OutputLanguageIsJava)
            newMethodType = "ArrayIndexOutOfBoundsException";
        else if (App.OutputLanguageIsCSharp)
            newMethodType = "System.IndexOutOfRangeException";
        else if (App.OutputLanguageIsPython)
            newMethodType = "IndexError";
        else
            newMethodType = "";

        if (newMethodType.Length > 0)
        {
            output = Utility.replace(output, "std::out_of_range", newMethodType, true, true);
            if (CPlusPlus)
            {
                int indexOfMethod = -1;
                while ((indexOfMethod = Utility.contains(output, "out_of_range", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    if (!CPlusToJava.MainClass.inCharLiteralOrString(output, indexOfMethod) && KeywordUtility.isKeywordInCurrentSubstring(output, indexOfMethod, "out_of_range", false))
                        output = Utility.ReplaceRange(output, indexOfMethod, "out_of_range".Length, newMethodType);
                }
            }
        }

        // overflow_error has no Java mapping, so for Java output it is left as written.
        if (App.OutputLanguageIsCSharp)
            newMethodType = "System.OverflowException";
        else if (App.OutputLanguageIsPython)
            newMethodType = "OverflowError";
        else
            newMethodType = "";

        if (newMethodType.Length > 0)
        {
            output = Utility.replace(output, "std::overflow_error", newMethodType, true, true);
            if (CPlusPlus)
            {
                int indexOfMethod = -1;
                while ((indexOfMethod = Utility.contains(output, "overflow_error", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    if (!CPlusToJava.MainClass.inCharLiteralOrString(output, indexOfMethod) && KeywordUtility.isKeywordInCurrentSubstring(output, indexOfMethod, "overflow_error", false))
                        output = Utility.ReplaceRange(output, indexOfMethod, "overflow_error".Length, newMethodType);
                }
            }
        }

        {
            if (App.OutputLanguageIsCSharp)
            {
                // Type aliases and using declarations are left alone, so they are not turned into
                // delegate types.
                if (!Utility.startsWith(output, 0, "typedef", true, false, true) && !Utility.startsWith(output, 0, "using", true, false, true))
                {
                    if (App.OutputLanguageIsScala)
                    {
                        if (CPlusPlus)
                            output = Utility.replace(Utility.replace(output, "@function<", "std::@function<", true, true), "std::std::@function<", "std::@function<", true, true);
                    }
                    else
                    {
                        if (CPlusPlus)
                            output = Utility.replace(Utility.replace(output, "function<", "std::function<", true, true), "std::std::function<", "std::function<", true, true);
                    }

                    int indexOfMethod = -1;
                    // The Scala flag switches the search between the "@function<" and "function<"
                    // spellings. A hit that is not rewritten still moves the search start forward
                    // by one.
                    while ((App.OutputLanguageIsScala && (indexOfMethod = Utility.contains(output, "std::@function<", indexOfMethod + 1, true)) > -1) ||
                        (!App.OutputLanguageIsScala && (indexOfMethod = Utility.contains(output, "std::function<", indexOfMethod + 1, true)) > -1))
                    {
                        if (App.abort)
                            return;

                        int indexOfLessThanSymbol = output.IndexOf('<', indexOfMethod);
                        // indexOfGreaterThanSymbol is the matching '>' for the template's '<'. A
                        // negative result, meaning no match, leaves the hit unchanged.
                        int indexOfGreaterThanSymbol = BracketUtility.indexOfMatchingAngleBracket(output, indexOfLessThanSymbol);
                        if (indexOfGreaterThanSymbol > -1)
                        {
                            // Only signature-shaped arguments, with ')' just before '>', are
                            // converted. lastIndexOfOpenParenthesis is therefore the closing ')'
                            // at indexOfGreaterThanSymbol - 1, and its matching '(' separates the
                            // return type from the parameters.
                            if (Utility.charAt(output, indexOfGreaterThanSymbol - 1) == ')')
                            {
                                int lastIndexOfOpenParenthesis = output.LastIndexOf(')', indexOfGreaterThanSymbol - 1);
                                int indexOfMatchingOpenAngleBracket = BracketUtility.indexOfMatchingOpenSymbol(output, lastIndexOfOpenParenthesis);
                                if (indexOfMatchingOpenAngleBracket > -1)
                                {
                                    string arguments = BracketUtility.substringBetween(output, indexOfMatchingOpenAngleBracket, lastIndexOfOpenParenthesis);
                                    // Trace for "std::function<int(double, char)>": returnType is
                                    // "int" and arguments is "double, char". The whole span from
                                    // 's' to '>' is replaced with "System.Func<double, char,
                                    // int>". The return type goes last, as Func requires.
                                    string returnType = output.Substring(indexOfLessThanSymbol + 1, indexOfMatchingOpenAngleBracket - indexOfLessThanSymbol - 1).Trim();
                                    // A return type equal to HelperFunctionsGeneral.statementDone
                                    // selects System.Action. It becomes bare Action when the
                                    // parameters are empty or also equal that value, and
                                    // Action<params> otherwise.
                                    if (returnType == HelperFunctionsGeneral.statementDone)
                                    {
                                        if (arguments.Length == 0 || (arguments == HelperFunctionsGeneral.statementDone))
                                            output = Utility.ReplaceRange(output, indexOfMethod, 1 + indexOfGreaterThanSymbol - indexOfMethod, "System.Action");
                                        else
                                            output = Utility.ReplaceRange(output, indexOfMethod, 1 + indexOfGreaterThanSymbol - indexOfMethod, "System.Action<" + arguments + ">");
                                    }
                                    else if (arguments.Length == 0 || (arguments == HelperFunctionsGeneral.statementDone))
                                        output = Utility.ReplaceRange(output, indexOfMethod, 1 + indexOfGreaterThanSymbol - indexOfMethod, "System.Func<" + returnType + ">");
                                    else
                                        output = Utility.ReplaceRange(output, indexOfMethod, 1 + indexOfGreaterThanSymbol - indexOfMethod, "System.Func<" + arguments + ", " + returnType + ">");
                                }
                            }
                        }
                    }
                }
            }

            if (App.OutputLanguageIsCSharp)
            {
                if (CPlusPlus)
                    output = Utility.replace(Utility.replace(output, "complex<", "std::complex<", true, true), "std::std::complex<", "std::complex<", true, true);

                int indexOfMethod = -1;
                // Every std::complex<...> is replaced whole, template arguments included, by
                // System.Numerics.Complex once its matching '>' is found.
                while ((indexOfMethod = Utility.contains(output, "std::complex<", indexOfMethod + 1, true)) > -1)
                {
                    if (App.abort)
                        return;

                    int indexOfLessThanSymbol = output.IndexOf('<', indexOfMethod);
                    int indexOfGreaterThanSymbol = BracketUtility.indexOfMatchingAngleBracket(output, indexOfLessThanSymbol);
                    if (indexOfGreaterThanSymbol > -1)
                    {
                        output = Utility.ReplaceRange(output, indexOfMethod, 1 + indexOfGreaterThanSymbol - indexOfMethod, "System.Numerics.Complex");
                    }
                }
            }

            // Strips std:: so the loop below handles "array<" in one spelling. Unlike the other
            // blocks, this runs for every input and output language.
            output = Utility.replace(output, "std::array", "array", true, true);
            int indexOfArrayTypeEquals;
            int indexOfArray = -1;
            while ((indexOfArray = Utility.contains(output, "array<", indexOfArray + 1, true)) > -1)
            {
                if (App.abort)
                    return;

                int indexOfLessThanSymbol = output.IndexOf('<', indexOfArray);
                int indexOfGreaterThanSymbol = BracketUtility.indexOfMatchingAngleBracket(output, indexOfLessThanSymbol);
                // If the '>' is not found, arguments is expected to come back empty, and the hit
                // is skipped.
                string arguments = BracketUtility.substringBetween(output, indexOfLessThanSymbol, indexOfGreaterThanSymbol);
                if (arguments.Length > 0)
                {
                    // Splits at the first comma only, giving element type and size. For
                    // "array<int, 5>" this gives "int" and " 5", and a single-argument array is
                    // left untouched.
                    var arraySplit = Utility.splitOnFirstInstanceOnly(arguments, ',', false);
                    if (arraySplit.Length == 2)
                    {
                        // Drops the size from the template, so "array<int, 5>" becomes
                        // "array<int>". Because the '<' follows "array", indexOfArray stays valid
                        // for the final rename below.
                        output = Utility.ReplaceRange(output, indexOfLessThanSymbol, 1 + indexOfGreaterThanSymbol - indexOfLessThanSymbol, "<" + arraySplit[0].Trim() + ">");
                        
                        // Declarations are reshaped only when the array type opens the statement,
                        // with only whitespace before it, and the statement ends with ';'.
                        if (HelperFunctions.EndsWith(output, ';') && output.Substring(0, indexOfArray).Trim().Length == 0)
                        {
                            string outputTrim = HelperFunctions.TrimEnd(output);
                            // Brace initialisers such as "array<int, 2> a = {{1, 2}};" lose their
                            // outer brace pair, giving "{1, 2};". The space after the removed '{'
                            // is also deleted. The check against 0 keeps the statement's first
                            // character from being removed.
                            if (HelperFunctions.EndsWith(outputTrim, "}});") || HelperFunctions.EndsWith(outputTrim, "}};"))
                            {
                                int lastCloseBrace = output.LastIndexOf('}');
                                int indexOfLastOpenBrace = BracketUtility.indexOfMatchingOpenSymbol(output, lastCloseBrace);
                                if (indexOfLastOpenBrace > 0)
                                {
                                    output = output.Remove(lastCloseBrace, 1);
                                    output = output.Remove(indexOfLastOpenBrace, 1);
                                    if (output[indexOfLastOpenBrace] == ' ')
                                        output = output.Remove(indexOfLastOpenBrace, 1);
                                }
                            }
                            else if (HelperFunctions.EndsWith(outputTrim, ");")) // vector construction
                            {
                                // Trace for "array<int,3> a = array<int,3>();": the text after '='
                                // equals the expected "array<int,3>();" with no space after the
                                // comma. The statement becomes "array<int> a = " + NewKeyword + "
                                // std::vector<int>(3);". An '=' inside parentheses does not count.
                                indexOfArrayTypeEquals = output.IndexOf('=', indexOfArray);
                                if (indexOfArrayTypeEquals > -1 && !BracketUtility.inParentheses(output, indexOfArrayTypeEquals, BracketType.Round))
                                {
                                    if (HelperFunctions.TrimEnd(output.Substring(indexOfArrayTypeEquals + 1).TrimStart()) == "array<" + arraySplit[0].Trim() + "," + arraySplit[1].Trim() + ">();")
                                        output = output.Substring(0, indexOfArrayTypeEquals).TrimEnd() + " = " + ConversionKeywords.NewKeyword + " std::vector<" + arraySplit[0].Trim() + ">(" + arraySplit[1].Trim() + ");";
                                }
                            }
                            else if (!HelperFunctions.EndsWith(outputTrim, "};"))
                            {
                                // A plain declaration without an initialiser gains one that sizes
                                // the vector. For example, "array<int, 5> a;" becomes "array<int>
                                // a = " + NewKeyword + " std::vector<int>(5);".
                                indexOfArrayTypeEquals = output.IndexOf('=', indexOfArray);
                                if (indexOfArrayTypeEquals == -1 || BracketUtility.inParentheses(output, indexOfArrayTypeEquals, BracketType.Round))
                                {
                                    output = output.TrimEnd(';', ' ') + " = " + ConversionKeywords.NewKeyword + " std::vector<" + arraySplit[0].Trim() + ">(" + arraySplit[1].Trim() + ");";
                                }
                            }
                        }
                        // Renames the leading "array" last, after the length-changing edits above,
                        // all of which fall after indexOfArray. The example above ends as
                        // "std::vector<int> a = ...".
                        output = Utility.ReplaceRange(output, indexOfArray, "array".Length, "std::vector");
                    }
                }
            }
        }

        // Runs the Function pass only after the function<, complex< and array< rewrites above have
        // finished.
        Function.replaceSymbols(ref output, CPlusPlus);

        // Every iterator name below contains "::", so the four replacements are skipped when the
        // statement has no colon.
        if (output.IndexOf(':') > -1)
        {
            if (App.OutputLanguageIsCSharp)
            {
                // The std:: qualified forms are listed before the bare forms. This way the full
                // name is replaced in one step rather than leaving "std::" in front of a replaced
                // "string::iterator".
                output = Utility.replaceKeyword(output, "std::string::iterator", "System.CharEnumerator", true, false, true);
                output = Utility.replaceKeyword(output, "string::iterator", "System.CharEnumerator", true, false, true);
                output = Utility.replaceKeyword(output, "std::string::const_iterator", "System.CharEnumerator", true, false, true);
                output = Utility.replaceKeyword(output, "string::const_iterator", "System.CharEnumerator", true, false, true);
            }
            else if (App.OutputLanguageIsCPlusPlus)
            {
                // For C++ output, all four string iterator spellings map to FooCharEnumerator,
                // used as named.
                output = Utility.replaceKeyword(output, "std::string::iterator", "FooCharEnumerator", true, false, true);
                output = Utility.replaceKeyword(output, "string::iterator", "FooCharEnumerator", true, false, true);
                output = Utility.replaceKeyword(output, "std::string::const_iterator", "FooCharEnumerator", true, false, true);
                output = Utility.replaceKeyword(output, "string::const_iterator", "FooCharEnumerator", true, false, true);
            }
        }

        // size_type becomes whatever Limits.convertType returns for VariableType.Int, so the
        // result follows the output language's int type. The bare "string::size_type" form is
        // again handled only for C++ input.
        output = Utility.replace(output, "std::string::size_type", Limits.convertType(VariableType.Int), true, true);
        if (CPlusPlus)
            output = Utility.replace(output, "string::size_type", Limits.convertType(VariableType.Int), true, true);
    }
}
