/*
 * Rewrites C++ standard-library idioms inside converted source text into forms for the chosen
 * target language, chosen through the App.ConvertTo* flags. numeric_limits<T>::member() calls
 * become a member access on T, string/number conversion calls and the ato*, exit, polar and delay
 * calls are renamed to target functions, and any_cast calls become cast expressions. rand, srand,
 * random and randomize calls are redirected to a random-number support class, and that class is
 * registered with SupportClassesHelper. Every method takes the text by ref and reassigns it, so
 * each step scans the output of the step before it. The loops check App.CancelConversion and
 * return early, leaving any edits already made in place.
 */
using System;

internal static partial class CPlusPlus_Standard_Misc_Methods
{
    #region Public Methods

    #region "numeric_limits"

    /// <summary>
    /// Worked example for a C# target, "std::numeric_limits&lt;int&gt;::max()": the std:: prefix is
    /// removed, leaving a 26-character call. '&lt;' is at 14 and '&gt;' at 18, "::" is at 19, "max"
    /// is read from 21, and "()" is at 24–25. The span 0..25 is replaced with "int.MaxValue".
    /// Targets other than C# and Java get no replacement, because replStr stays empty for them.
    /// </summary>
    public static void replaceNumericLimits(ref string sourceCode)
    {
        // Removing the std:: qualifier first means the loop below only has to search for the bare
        // name.
        sourceCode = AlroTro.replace(sourceCode, "std::numeric_limits", "numeric_limits", true, true);

        // Starting at -1 makes the first search begin at 0, and each later search resumes one past
        // the previous match.
        int startIndex = -1;
        while ((startIndex = AlroTro.indexOf(sourceCode, "numeric_limits", startIndex + 1, true)) > -1)
        {
            // The text is shared by ref, so cancelling here keeps whatever rewrites were already
            // applied.
            if (App.CancelConversion)
            {
                return;
            }

            // For a VB target the template argument is expected in "(Of T)" form; other targets
            // need '<' directly after the name.
            if (App.ConvertToVB ? AlroTro.startsWith(sourceCode, startIndex + "numeric_limits".Length, "(Of ", false, true, true) : AlroTro.charAt(sourceCode, startIndex + "numeric_limits".Length) == '<')
            {
                // The check above confirmed the bracket follows the name directly, so the first
                // '(' or '<' from startIndex is that bracket.
                int leftParenthIndex = App.ConvertToVB ? sourceCode.IndexOf('(', startIndex) : sourceCode.IndexOf('<', startIndex);
                // A bracket-aware search for the matching closer; the guard below handles the -1
                // result when none is found.
                int rightParenthIndex = App.ConvertToVB ? ParsingHelper.findClosingParenth(sourceCode, leftParenthIndex) : ParsingHelper.findClosingAngleBracket(sourceCode, leftParenthIndex);
                // Only the static-member form with "::" right after the closing bracket is
                // handled; a plain numeric_limits<T> used as a type is skipped.
                if (rightParenthIndex > -1 && rightParenthIndex + 1 < sourceCode.Length && AlroTro.startsWith(sourceCode, rightParenthIndex + 1, "::", false, true, true))
                {
                    String templateType = ParsingHelper.getStringBetween(sourceCode, leftParenthIndex, rightParenthIndex);
                    if (App.ConvertToVB)
                    {
                        // In VB the bracket contents begin with "Of ", so "(Of Integer)" gives "Of
                        // Integer" and then "Integer".
                        templateType = templateType.Substring("Of ".Length);
                    }

                    // Adding 3 skips the closing bracket and the two colons, landing on the first
                    // character of the member name.
                    String memberName = IdentifierHelper.getIdentifierAt(sourceCode, rightParenthIndex + 3);
                    int memberNameIndex = rightParenthIndex + 3 + memberName.Length;
                    // Only zero-argument calls written as "()" are rewritten; members written
                    // without the parentheses stay as they are.
                    if (AlroTro.startsWith(sourceCode, memberNameIndex, "()", false, true, true))
                    {
                        // This is the ')' of the "()" just matched, so it marks the end of the
                        // whole expression.
                        int endParenth = sourceCode.IndexOf(')', memberNameIndex);

                        // An empty replStr means the member/target combination is unsupported, and
                        // the text is left unchanged.
                        String replStr = "";
                        bool addNegative = false;

                        if (memberName.Equals("max"))
                        {
                            if (App.ConvertToCSharp)
                            {
                                replStr = "MaxValue";
                            }
                            else if (App.ConvertToJava)
                            {
                                replStr = "MAX_VALUE";
                            }
                        }
                        else if (memberName.Equals("min"))
                        {
                            // In C++, numeric_limits<T>::min() for floating types is the smallest
                            // positive normalized value, not the most negative one. For that
                            // reason only non-floating types are mapped to MinValue/MIN_VALUE, and
                            // float/double min() is left unchanged.
                            CPlusPlus_CTypes theType = CPlusPlus_CTypes_Conversion.toCPlusPlus_CTypes(templateType);
                            // Any type value other than Double or Float takes this integer branch.
                            if (theType != CPlusPlus_CTypes.Double && theType != CPlusPlus_CTypes.Float) // integer type
                            {
                                if (App.ConvertToCSharp)
                                {
                                    replStr = "MinValue";
                                }
                                else if (App.ConvertToJava)
                                {
                                    replStr = "MIN_VALUE";
                                }
                            }
                        }
                        else if (memberName.Equals("lowest"))
                        {
                            // C#'s MinValue on floating types is the most negative finite value,
                            // which matches lowest() for every type, so no type check is needed
                            // for C#.
                            if (App.ConvertToCSharp)
                            {
                                replStr = "MinValue";
                            }
                            else if (App.ConvertToJava) // convert to Java
                            {
                                // Java's MIN_VALUE on Float and Double is the smallest positive
                                // value. Floating lowest() is therefore written as negated
                                // MAX_VALUE instead, giving "-" + templateType + ".MAX_VALUE".
                                CPlusPlus_CTypes theType = CPlusPlus_CTypes_Conversion.toCPlusPlus_CTypes(templateType);
                                if (theType == CPlusPlus_CTypes.Double || theType == CPlusPlus_CTypes.Float)
                                {
                                    addNegative = true;
                                    replStr = "MAX_VALUE";
                                }
                                else // integer type
                                {
                                    replStr = "MIN_VALUE";
                                }
                            }
                        }
                        else if (memberName.Equals("infinity"))
                        {
                            // infinity() maps to the positive-infinity constant of the template
                            // type for C# and Java.
                            if (App.ConvertToCSharp)
                            {
                                replStr = "PositiveInfinity";
                            }
                            else if (App.ConvertToJava) // convert to Java
                            {
                                replStr = "POSITIVE_INFINITY";
                            }
                        }

                        // The replaced span runs from the start of the name through the closing
                        // ')', covering the template argument, "::", the member and "()". The new
                        // text begins with the type, not with "numeric_limits", so the next search
                        // does not match it again at the same place.
                        if (replStr.Length > 0)
                        {
                            sourceCode = AlroTro.replace(sourceCode, startIndex, endParenth + 1 - startIndex, (addNegative ? "-" : "") + templateType + "." + replStr);
                        }
                    }
                } // if (rightParenthIndex
            } // if (sourceCode)
        } // while
    } // method

    #endregion

    #region numeric conversions replacements

    /// <summary>
    /// Each supported function is handled in its own block that runs only when
    /// MethodCallHelper.isMethodCalledWithNoNamespaceQualifier returns false for that name with one
    /// argument. When the std namespace is in use, bare names are first given a std:: prefix, so
    /// one qualified replacement per target covers both spellings. Only Java, Python and C# targets
    /// get a replacement; other targets keep the std:: form.
    /// </summary>
    public static void replaceStringNumericFunctions(ref string sourceCode)
    {
        // Computed once and reused by every function block below.
        bool usingStdNamespace = NamespaceHelper.usesNamespace("");

        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("to_string", 1))
        {
            if (usingStdNamespace)
            {
                // Qualifying the bare name here lets the single std::to_string replacement below
                // catch calls that were written without std::.
                sourceCode = AlroTro.replace(sourceCode, "to_string", "std::to_string", true, true);
            }
            if (App.ConvertToJava)
            {
                // Maps one-argument std::to_string to String.valueOf for Java, str for Python and
                // System.Convert.ToString for C#.
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::to_string", "String.valueOf", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::to_string", "str", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::to_string", "System.Convert.ToString", 1);
            }
        }

        // to_wstring uses the same targets as to_string.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("to_wstring", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "to_wstring", "std::to_wstring", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::to_wstring", "String.valueOf", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::to_wstring", "str", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::to_wstring", "System.Convert.ToString", 1);
            }
        }

        // stoi maps to Integer.parseInt for Java, int for Python and System.Convert.ToInt32 for
        // C#.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("stoi", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "stoi", "std::stoi", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoi", "Integer.parseInt", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoi", "int", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoi", "System.Convert.ToInt32", 1);
            }
        }

        // stol uses the same targets as stoi in all three languages.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("stol", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "stol", "std::stol", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stol", "Integer.parseInt", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stol", "int", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stol", "System.Convert.ToInt32", 1);
            }
        }

        // stoll maps to Long.parseLong for Java and System.Convert.ToInt64 for C#; Python uses int
        // for every integer parse.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("stoll", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "stoll", "std::stoll", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoll", "Long.parseLong", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoll", "int", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoll", "System.Convert.ToInt64", 1);
            }
        }

        // stoul maps to Integer.parseInt for Java and System.Convert.ToUInt32 for C#.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("stoul", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "stoul", "std::stoul", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoul", "Integer.parseInt", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoul", "int", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoul", "System.Convert.ToUInt32", 1);
            }
        }

        // stoull maps to Long.parseLong for Java and System.Convert.ToUInt64 for C#.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("stoull", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "stoull", "std::stoull", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoull", "Long.parseLong", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoull", "int", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stoull", "System.Convert.ToUInt64", 1);
            }
        }

        // stof maps to Float.parseFloat for Java, float for Python and System.Convert.ToSingle for
        // C#.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("stof", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "stof", "std::stof", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stof", "Float.parseFloat", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stof", "float", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stof", "System.Convert.ToSingle", 1);
            }
        }

        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("stod", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "stod", "std::stod", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stod", "Double.parseDouble", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stod", "float", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stod", "System.Convert.ToDouble", 1);
            }
        }

        // stold uses the same targets as stod.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("stold", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "stold", "std::stold", true, true);
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stold", "Double.parseDouble", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stold", "float", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::stold", "System.Convert.ToDouble", 1);
            }
        }
    }

    /// <summary>
    /// First rewrites std::any_cast&lt;T&gt;(x) calls into cast expressions. It then renames polar
    /// (C# only), exit, atof, atoi, atol, atoll and delay calls to target functions. Finally it
    /// redirects rand, srand, random and randomize to the random-number support class, registering
    /// that class only when a matching call is present in the text.
    /// </summary>
    private static void replaceMiscStandardFunctions(ref string sourceCode)
    {
        // Qualifying any_cast here lets the loop below search only for the std:: spelling.
        if (NamespaceHelper.usesNamespace("any_cast"))
        {
            sourceCode = AlroTro.replace(sourceCode, "any_cast", "std::any_cast", true, true);
        }

        int startIndex = -1;
        // The literal searched for depends on the target: "std::any_cast(Of " for VB,
        // "std::any_cast<" otherwise.
        while (App.ConvertToVB ? (startIndex = AlroTro.indexOf(sourceCode, "std::any_cast(Of ", startIndex + 1, true)) > -1 : (startIndex = AlroTro.indexOf(sourceCode, "std::any_cast<", startIndex + 1, true)) > -1)
        {
            if (App.CancelConversion)
            {
                return;
            }

            // For VB the first '(' after the match is the one opening "(Of", since no other '('
            // occurs inside "std::any_cast".
            int leftParenthIndex = App.ConvertToVB ? sourceCode.IndexOf('(', startIndex) : sourceCode.IndexOf('<', startIndex);
            int rightParenthIndex = App.ConvertToVB ? ParsingHelper.findClosingParenth(sourceCode, leftParenthIndex) : ParsingHelper.findClosingAngleBracket(sourceCode, leftParenthIndex);
            // Only call forms with '(' immediately after the type's closing bracket are converted;
            // anything else is skipped and the search moves on.
            if (rightParenthIndex > -1 && AlroTro.charAt(sourceCode, rightParenthIndex + 1) == '(')
            {
                // include parenthesis in extracted string so any spaces will be included
                String newCastType = CPlusPlus_Cast_Conversion.convertCPlusPlusCastType(sourceCode.Substring(leftParenthIndex, rightParenthIndex + 1 - leftParenthIndex));
                // An empty result from convertCPlusPlusCastType means the type could not be
                // converted, so the call is left as it is.
                if (newCastType.Length > 0)
                {
                    int start = sourceCode.IndexOf('(', rightParenthIndex + 1);
                    int end = ParsingHelper.findClosingParenth(sourceCode, start);
                    if (end > -1)
                    {
                        // This is the argument text between the call's parentheses; an empty
                        // argument list leaves the call unchanged.
                        String nameAndArgStr = ParsingHelper.getStringBetween(sourceCode, start, end);
                        if (nameAndArgStr.Length > 0)
                        {
                            // The span from the start of "std::any_cast" through the call's ')'
                            // becomes "(" + newCastType + ")" followed by the argument text. The
                            // result starts with '(', so the next search, which begins at
                            // startIndex + 1, does not match it again.
                            sourceCode = AlroTro.replace(sourceCode, startIndex, 1 + end - startIndex, "(" + newCastType + ")" + nameAndArgStr);
                        }
                    }
                }
            }
        }

        // This is the same namespace check used in replaceStringNumericFunctions, now reused by
        // every block below.
        bool usingStdNamespace = NamespaceHelper.usesNamespace("");

        // polar with two arguments is handled only for C#, where it maps to
        // System.Numerics.Complex.FromPolarCoordinates.
        if (App.ConvertToCSharp && !MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("polar", "std", 2))
        {
            if (usingStdNamespace)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "polar", "System.Numerics.Complex.FromPolarCoordinates", 2);
            }
            MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::polar", "System.Numerics.Complex.FromPolarCoordinates", 2);
        }

        // The exit block first rewrites the EXIT_FAILURE and EXIT_SUCCESS arguments to the
        // literals 1 and 0 as text. It then renames the call itself.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("exit", "std", 1))
        {
            if (usingStdNamespace)
            {
                // below converts an exit argument, but the replaceMethodWithNamespaceQualifier() will convert the source below
                sourceCode = AlroTro.replace(sourceCode, "exit(EXIT_FAILURE", "exit(1", true, true);
                sourceCode = AlroTro.replace(sourceCode, "exit(EXIT_SUCCESS", "exit(0", true, true);
            }
            // The qualified spellings are normalized whether or not the std namespace is in use,
            // and for every target, including ones whose call is not renamed below.
            sourceCode = AlroTro.replace(sourceCode, "std::exit(EXIT_FAILURE", "std::exit(1", true, true);
            sourceCode = AlroTro.replace(sourceCode, "std::exit(EXIT_SUCCESS", "std::exit(0", true, true);
            // Unlike the numeric functions, bare calls here are renamed directly, without first
            // adding a std:: prefix.
            if (usingStdNamespace)
            {
                if (App.ConvertToJava)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "exit", "System.exit", 1);
                }
                else if (App.ConvertToPython)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "exit", "sys.exit", 1);
                }
                else if (App.ConvertToCSharp)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "exit", "Environment.Exit", 1);
                }
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::exit", "System.exit", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::exit", "sys.exit", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::exit", "Environment.Exit", 1);
            }
        }

        // atof, atoi, atol and atoll follow the same pattern as exit: bare names are renamed when
        // the namespace is in use, then qualified names are renamed for every case.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("atof", "std", 1))
        {
            if (usingStdNamespace)
            {
                if (App.ConvertToJava)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atof", "Double.parseDouble", 1);
                }
                else if (App.ConvertToPython)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atof", "float", 1);
                }
                else if (App.ConvertToCSharp)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atof", "System.Convert.ToDouble", 1);
                }
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atof", "Double.parseDouble", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atof", "float", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atof", "System.Convert.ToDouble", 1);
            }
        }

        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("atoi", "std", 1))
        {
            if (usingStdNamespace)
            {
                if (App.ConvertToJava)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atoi", "Integer.parseInt", 1);
                }
                else if (App.ConvertToPython)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atoi", "int", 1);
                }
                else if (App.ConvertToCSharp)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atoi", "System.Convert.ToInt32", 1);
                }
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atoi", "Integer.parseInt", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atoi", "int", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atoi", "System.Convert.ToInt32", 1);
            }
        }

        // atol uses the same 32-bit targets as atoi.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("atol", "std", 1))
        {
            if (usingStdNamespace)
            {
                if (App.ConvertToJava)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atol", "Integer.parseInt", 1);
                }
                else if (App.ConvertToPython)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atol", "int", 1);
                }
                else if (App.ConvertToCSharp)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atol", "System.Convert.ToInt32", 1);
                }
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atol", "Integer.parseInt", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atol", "int", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atol", "System.Convert.ToInt32", 1);
            }
        }

        // atoll maps to Long.parseLong for Java, int for Python and System.Convert.ToInt64 for C#.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("atoll", "std", 1))
        {
            if (usingStdNamespace)
            {
                if (App.ConvertToJava)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atoll", "Long.parseLong", 1);
                }
                else if (App.ConvertToPython)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atoll", "int", 1);
                }
                else if (App.ConvertToCSharp)
                {
                    MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "atoll", "System.Convert.ToInt64", 1);
                }
            }
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atoll", "Long.parseLong", 1);
            }
            else if (App.ConvertToPython)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atoll", "int", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::atoll", "System.Convert.ToInt64", 1);
            }
        }

        // delay has no std:: form; it is renamed for Java and C# only, and other targets keep the
        // call unchanged.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("delay", 1))
        {
            if (App.ConvertToJava)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "delay", "Thread.sleep", 1);
            }
            else if (App.ConvertToCSharp)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "delay", "System.Threading.Thread.Sleep", 1);
            }
        }

        // The zero-argument rand is redirected to the support class's nextNumber for every target.
        // The presence check on "std::rand(" makes the rename and the RandomNumbersHelper
        // registration happen only when a call actually exists.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("rand", "std", 0))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "rand", "std::rand", true, true);
            }
            if (AlroTro.indexOf(sourceCode, "std::rand(", 0, true) > -1)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::rand", HelperClassesCPlusToJava.RandomNumberClassNamePackageQualified + ".nextNumber", 0);
                // Registering the helper is what makes the support class available to the
                // converted output; the rename alone only changes call text.
                SupportClassesHelper.addClassLibraryInfo(CPlusPlus_SupportClasses.RandomNumbersHelper);
            }
        }

        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("srand", "std", 1))
        {
            if (usingStdNamespace)
            {
                sourceCode = AlroTro.replace(sourceCode, "srand", "std::srand", true, true);
            }
            // Like the rand check above, this searches the whole text for "std::srand(", so both
            // the rewrite and the helper registration apply wherever the call appears.
            if (AlroTro.indexOf(sourceCode, "std::srand(", 0, true) > -1)
            {
                // The single seed argument carries over to the support class's seed call.
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "std::srand", HelperClassesCPlusToJava.RandomNumberClassNamePackageQualified + ".seed", 1);
                SupportClassesHelper.addClassLibraryInfo(CPlusPlus_SupportClasses.RandomNumbersHelper);
            }
        }

        // One-argument random(n) has no std:: form and is redirected to the same nextNumber name
        // as rand, keeping its one argument.
        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("random", 1))
        {
            if (AlroTro.indexOf(sourceCode, "random(", 0, true) > -1)
            {
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "random", HelperClassesCPlusToJava.RandomNumberClassNamePackageQualified + ".nextNumber", 1);
                SupportClassesHelper.addClassLibraryInfo(CPlusPlus_SupportClasses.RandomNumbersHelper);
            }
        }

        if (!MethodCallHelper.isMethodCalledWithNoNamespaceQualifier("randomize", 0))
        {
            // As with srand, this is a search through the whole text.
            if (AlroTro.indexOf(sourceCode, "randomize(", 0, true) > -1)
            {
                // Zero-argument randomize maps to seed with no arguments, alongside srand.
                MethodReplacementHelper.replaceMethodWithNamespaceQualifier(ref sourceCode, "randomize", HelperClassesCPlusToJava.RandomNumberClassNamePackageQualified + ".seed", 0);
                SupportClassesHelper.addClassLibraryInfo(CPlusPlus_SupportClasses.RandomNumbersHelper);
            }
        }
    }

    #endregion

    #endregion

    #region Private Methods
    /// <summary>
    /// For each occurrence of methodName followed directly by '(' whose argument list splits into
    /// exactly three parts, only the first two arguments are kept. For example, "name(a, b , c)"
    /// becomes "name(a, b)", with each kept argument trimmed and joined by ", ". Calls with any
    /// other argument count, or with empty parentheses, are left unchanged.
    /// </summary>
    private static void replacePairMethods(ref string sourceCode, String methodName)
    {
        int startIndex = -1;
        // Searching restarts one past each match. A rewritten call has two arguments, so it would
        // not be rewritten again even if matched.
        while ((startIndex = AlroTro.indexOf(sourceCode, methodName, startIndex + 1, true)) > -1)
        {
            if (App.CancelConversion)
            {
                return;
            }

            // Only a '(' immediately after the name counts as a call; a name followed by a space
            // or another character is skipped.
            if (AlroTro.charAt(sourceCode, startIndex + methodName.Length) == '(')
            {
                int leftParenthIndex = sourceCode.IndexOf('(', startIndex);
                int rightParenthIndex = ParsingHelper.findClosingParenth(sourceCode, leftParenthIndex);
                if (rightParenthIndex > -1)
                {
                    String argsStr = ParsingHelper.getStringBetween(sourceCode, leftParenthIndex, rightParenthIndex);
                    // Empty parentheses give an empty string, so calls with no arguments are
                    // skipped before splitting.
                    if (argsStr.Length > 0)
                    {
                        String[] args = AlroTro.split(argsStr, ',', false);
                        // The split is on every comma found by AlroTro.split, so the count of
                        // three depends on how that helper treats commas nested inside inner calls
                        // or templates.
                        if (args.Length == 3)
                        {
                            String replStr = "(";
                            // Stopping at 2 drops args[2]; the third argument's text does not
                            // appear anywhere in the result.
                            for (int i = 0; i < 2; i++)
                            {
                                if (i > 0)
                                {
                                    replStr += ", ";
                                }
                                replStr += args[i].Trim();
                            }
                            replStr += ")";

                            // Only the parenthesized argument list is replaced, so the method name
                            // before it is kept as it was.
                            sourceCode = AlroTro.replace(sourceCode, leftParenthIndex, 1 + rightParenthIndex - leftParenthIndex, replStr);
                        }
                    }
                }
            }
        }
    }
    #endregion
}
