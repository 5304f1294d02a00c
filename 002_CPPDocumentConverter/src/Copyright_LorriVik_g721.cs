using System;

internal static partial class Copyright_LorriVik_g721
{
    /// <summary>
    /// Converts ten std number/string conversion functions, to_string through stold, and each block
    /// follows the same order. It first qualifies the bare name with std:: when the namespace is in
    /// use, then renames std::name for the first target flag that is set. Prefixing first means one
    /// rename per target covers both spellings. If none of the three flags is set, the bare name is
    /// still left prefixed with std::.
    /// </summary>
    public static void _g739(ref string code)
    {
        // Computed once with an empty argument and reused by every block; _g740 calls the same
        // method with "any_cast" instead.
        bool usesStdNamespace = Copyright_LorriVik_g611._g699("");

        // The block is skipped when _g599._g605 returns true for to_string with count 1; the same
        // count 1 is passed to every rename in this method.
        if (!_g599._g605("to_string", 1))
        {
            if (usesStdNamespace)
            {
                // Both true flags are passed on every prefixing call in this file; the prefixed
                // form is what the target renames below search for.
                code = Copyright_LorriVik_g3026._g3069(code, "to_string", "std::to_string", true, true);
            }

            if (App._g24)
            {
                // The _g24 replacements are Java library calls: String.valueOf, Integer.parseInt,
                // Long.parseLong, Float.parseFloat and Double.parseDouble.
                _g2650._g2664(ref code, "std::to_string", "String.valueOf", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::to_string", "str", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::to_string", "System.Convert.ToString", 1);
            }
        }

        // to_wstring converts exactly like to_string; no separate wide-string form is produced for
        // any target.
        if (!_g599._g605("to_wstring", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "to_wstring", "std::to_wstring", true, true);
            }

            if (App._g24)
            {
                _g2650._g2664(ref code, "std::to_wstring", "String.valueOf", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::to_wstring", "str", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::to_wstring", "System.Convert.ToString", 1);
            }
        }

        if (!_g599._g605("stoi", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "stoi", "std::stoi", true, true);
            }

            if (App._g24)
            {
                _g2650._g2664(ref code, "std::stoi", "Integer.parseInt", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::stoi", "int", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::stoi", "System.Convert.ToInt32", 1);
            }
        }

        if (!_g599._g605("stol", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "stol", "std::stol", true, true);
            }

            // stol shares Integer.parseInt, int and ToInt32 with stoi; only stoll and stoull widen
            // to Long.parseLong and ToInt64 or ToUInt64.
            if (App._g24)
            {
                _g2650._g2664(ref code, "std::stol", "Integer.parseInt", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::stol", "int", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::stol", "System.Convert.ToInt32", 1);
            }
        }

        if (!_g599._g605("stoll", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "stoll", "std::stoll", true, true);
            }

            if (App._g24)
            {
                _g2650._g2664(ref code, "std::stoll", "Long.parseLong", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::stoll", "int", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::stoll", "System.Convert.ToInt64", 1);
            }
        }

        if (!_g599._g605("stoul", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "stoul", "std::stoul", true, true);
            }

            if (App._g24)
            {
                // For _g24 the unsigned stoul maps to the same Integer.parseInt as stoi, while
                // _g49 keeps the unsigned ToUInt32.
                _g2650._g2664(ref code, "std::stoul", "Integer.parseInt", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::stoul", "int", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::stoul", "System.Convert.ToUInt32", 1);
            }
        }

        if (!_g599._g605("stoull", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "stoull", "std::stoull", true, true);
            }

            if (App._g24)
            {
                _g2650._g2664(ref code, "std::stoull", "Long.parseLong", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::stoull", "int", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::stoull", "System.Convert.ToUInt64", 1);
            }
        }

        if (!_g599._g605("stof", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "stof", "std::stof", true, true);
            }

            if (App._g24)
            {
                _g2650._g2664(ref code, "std::stof", "Float.parseFloat", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::stof", "float", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::stof", "System.Convert.ToSingle", 1);
            }
        }

        if (!_g599._g605("stod", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "stod", "std::stod", true, true);
            }

            if (App._g24)
            {
                _g2650._g2664(ref code, "std::stod", "Double.parseDouble", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::stod", "float", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::stod", "System.Convert.ToDouble", 1);
            }
        }

        // stold maps exactly like stod for every target.
        if (!_g599._g605("stold", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "stold", "std::stold", true, true);
            }

            if (App._g24)
            {
                _g2650._g2664(ref code, "std::stold", "Double.parseDouble", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::stold", "float", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::stold", "System.Convert.ToDouble", 1);
            }
        }
    }

    /// <summary>
    /// Handles any_cast, polar, exit, the ato* parsers, delay and the rand/random family. any_cast
    /// calls are rewritten into cast expressions by a scan. polar, exit and ato* rename the bare
    /// name directly when the namespace is in use, rather than prefixing it first, so each needs
    /// two renames. If App._g83 is set on any pass of the any_cast scan, the method returns and
    /// none of the later conversions run.
    /// </summary>
    private static void _g740(ref string code)
    {
        // Here "any_cast" is passed instead of the empty argument used elsewhere, so the bare name
        // is qualified only when _g699 returns true for it.
        if (Copyright_LorriVik_g611._g699("any_cast"))
        {
            code = Copyright_LorriVik_g3026._g3069(code, "any_cast", "std::any_cast", true, true);
        }

        // Starts at -1 so the first search begins at 0; each later search starts one past the
        // previous match, so a match that is not rewritten is skipped rather than found again.
        int castIndex = -1;
        // App._g25 selects the search text "std::any_cast(Of " with a parenthesised type list;
        // otherwise the angle-bracket form "std::any_cast<" is searched. The assignment inside the
        // condition keeps castIndex at the found position.
        while ((App._g25 && (castIndex = Copyright_LorriVik_g3026._g3073(code, "std::any_cast(Of ", castIndex + 1, true)) > -1) ||
            (!App._g25 && (castIndex = Copyright_LorriVik_g3026._g3073(code, "std::any_cast<", castIndex + 1, true)) > -1))
        {
            // Checked once per match, so a long input can be abandoned between rewrites; the text
            // keeps whatever rewrites were already made.
            if (App._g83)
                return;

            int openIndex;
            int closeIndex;
            if (App._g25)
            {
                // The search text itself contains the bracket, so IndexOf from castIndex finds it;
                // _g180 gives the matching close for a parenthesis and _g202 for an angle bracket,
                // and -1 ends handling of this match.
                openIndex = code.IndexOf('(', castIndex);
                closeIndex = _g172._g180(code, openIndex);
            }
            else
            {
                openIndex = code.IndexOf('<', castIndex);
                closeIndex = _g172._g202(code, openIndex);
            }

            // A type list counts as a call only when the character _g3088 reports at closeIndex +
            // 1 is '('; other uses are left alone.
            if (closeIndex > -1 && Copyright_LorriVik_g3026._g3088(code, closeIndex + 1) == '(')
            {
                string castType = Copyright_LorriVik_g2346.Copyright_LorriVik_g2361(code.Substring(openIndex, 1 + closeIndex - openIndex));
                if (castType.Length > 0)
                {
                    // The argument list is searched from just after the type list, and a -1 from
                    // _g180 for it skips the rewrite.
                    int argumentsOpen = code.IndexOf('(', closeIndex + 1);
                    int argumentsClose = _g172._g180(code, argumentsOpen);
                    if (argumentsClose > -1)
                    {
                        // An empty argument text also skips the rewrite, so such a call keeps its
                        // std::any_cast form.
                        string arguments = _g172._g178(code, argumentsOpen, argumentsClose);
                        if (arguments.Length > 0)
                        {
                            // Replaces everything from the start of std::any_cast through the
                            // argument list's closing parenthesis with "(" + castType + ")"
                            // followed by the _g178 text. The new text no longer starts with
                            // std::any_cast, so the next search moves past it.
                            code = Copyright_LorriVik_g3026._g3067(code, castIndex, 1 + argumentsClose - castIndex, "(" + castType + ")" + arguments);
                        }
                    }
                }
            }
        }

        // Read after the any_cast scan and shared by all remaining conversions in this method.
        bool usesStdNamespace = Copyright_LorriVik_g611._g699("");

        if (App._g49)
        {
            // polar is converted only for _g49; every other target leaves polar as written.
            if (!_g599._g605("polar", "std", 2))
            {
                if (usesStdNamespace)
                {
                    // The bare name is renamed directly instead of being prefixed first, so each
                    // spelling needs its own rename.
                    _g2650._g2664(ref code, "polar", "System.Numerics.Complex.FromPolarCoordinates", 2);
                }
                _g2650._g2664(ref code, "std::polar", "System.Numerics.Complex.FromPolarCoordinates", 2);
            }
        }

        if (!_g599._g605("exit", "std", 1))
        {
            if (usesStdNamespace)
            {
                // The EXIT_FAILURE and EXIT_SUCCESS macros become the literals 1 and 0 only where
                // they follow "exit(" directly, and this happens before the call itself is
                // renamed.
                code = Copyright_LorriVik_g3026._g3069(code, "exit(EXIT_FAILURE", "exit(1", true, true);
                code = Copyright_LorriVik_g3026._g3069(code, "exit(EXIT_SUCCESS", "exit(0", true, true);
            }
            // The std:: spellings get the same literal substitution whether or not the namespace
            // is in use.
            code = Copyright_LorriVik_g3026._g3069(code, "std::exit(EXIT_FAILURE", "std::exit(1", true, true);
            code = Copyright_LorriVik_g3026._g3069(code, "std::exit(EXIT_SUCCESS", "std::exit(0", true, true);

            if (usesStdNamespace)
            {
                // The bare exit rename runs before the std::exit rename, so both spellings end up
                // as the same call: System.exit, sys.exit or Environment.Exit.
                if (App._g24)
                {
                    _g2650._g2664(ref code, "exit", "System.exit", 1);
                }
                else if (App.Copyright_LorriVik_g26)
                {
                    _g2650._g2664(ref code, "exit", "sys.exit", 1);
                }
                else if (App._g49)
                {
                    _g2650._g2664(ref code, "exit", "Environment.Exit", 1);
                }
            }
            if (App._g24)
            {
                _g2650._g2664(ref code, "std::exit", "System.exit", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::exit", "sys.exit", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::exit", "Environment.Exit", 1);
            }
        }

        // atof, atoi, atol and atoll follow the exit pattern without macro handling: a bare rename
        // when the namespace is in use, then the std:: rename, each mapped by width as in _g739.
        if (!_g599._g605("atof", "std", 1))
        {
            if (usesStdNamespace)
            {
                if (App._g24)
                {
                    _g2650._g2664(ref code, "atof", "Double.parseDouble", 1);
                }
                else if (App.Copyright_LorriVik_g26)
                {
                    _g2650._g2664(ref code, "atof", "float", 1);
                }
                else if (App._g49)
                {
                    _g2650._g2664(ref code, "atof", "System.Convert.ToDouble", 1);
                }
            }
            if (App._g24)
            {
                _g2650._g2664(ref code, "std::atof", "Double.parseDouble", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::atof", "float", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::atof", "System.Convert.ToDouble", 1);
            }
        }

        if (!_g599._g605("atoi", "std", 1))
        {
            if (usesStdNamespace)
            {
                if (App._g24)
                {
                    _g2650._g2664(ref code, "atoi", "Integer.parseInt", 1);
                }
                else if (App.Copyright_LorriVik_g26)
                {
                    _g2650._g2664(ref code, "atoi", "int", 1);
                }
                else if (App._g49)
                {
                    _g2650._g2664(ref code, "atoi", "System.Convert.ToInt32", 1);
                }
            }
            if (App._g24)
            {
                _g2650._g2664(ref code, "std::atoi", "Integer.parseInt", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::atoi", "int", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::atoi", "System.Convert.ToInt32", 1);
            }
        }

        if (!_g599._g605("atol", "std", 1))
        {
            if (usesStdNamespace)
            {
                if (App._g24)
                {
                    _g2650._g2664(ref code, "atol", "Integer.parseInt", 1);
                }
                else if (App.Copyright_LorriVik_g26)
                {
                    _g2650._g2664(ref code, "atol", "int", 1);
                }
                else if (App._g49)
                {
                    _g2650._g2664(ref code, "atol", "System.Convert.ToInt32", 1);
                }
            }
            if (App._g24)
            {
                _g2650._g2664(ref code, "std::atol", "Integer.parseInt", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::atol", "int", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::atol", "System.Convert.ToInt32", 1);
            }
        }

        if (!_g599._g605("atoll", "std", 1))
        {
            if (usesStdNamespace)
            {
                if (App._g24)
                {
                    _g2650._g2664(ref code, "atoll", "Long.parseLong", 1);
                }
                else if (App.Copyright_LorriVik_g26)
                {
                    _g2650._g2664(ref code, "atoll", "int", 1);
                }
                else if (App._g49)
                {
                    _g2650._g2664(ref code, "atoll", "System.Convert.ToInt64", 1);
                }
            }
            if (App._g24)
            {
                _g2650._g2664(ref code, "std::atoll", "Long.parseLong", 1);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                _g2650._g2664(ref code, "std::atoll", "int", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "std::atoll", "System.Convert.ToInt64", 1);
            }
        }

        if (!_g599._g605("delay", 1))
        {
            if (App._g24)
            {
                _g2650._g2664(ref code, "delay", "Thread.sleep", 1);
            }
            else if (App._g49)
            {
                _g2650._g2664(ref code, "delay", "System.Threading.Thread.Sleep", 1);
            }
        }

        // rand is checked with count 0, matching the 0 passed to its rename. After prefixing, the
        // rename and helper registration happen only when "std::rand(" occurs, so text without a
        // rand call adds no helper.
        if (!_g599._g605("rand", "std", 0))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "rand", "std::rand", true, true);
            }
            if (Copyright_LorriVik_g3026._g3073(code, "std::rand(", 0, true) > -1)
            {
                // This rename does not depend on the target: every target gets the generated class
                // named by HelperClassesCPlusToCSharp.RandomNumberClassName.
                _g2650._g2664(ref code, "std::rand", HelperClassesCPlusToCSharp.RandomNumberClassName + ".NextNumber", 0);
                // The same RandomNumbersHelper is registered by each of the four random blocks
                // that finds a call.
                _g3834._g3843(_g3833.RandomNumbersHelper);
            }
        }

        if (!_g599._g605("srand", "std", 1))
        {
            if (usesStdNamespace)
            {
                code = Copyright_LorriVik_g3026._g3069(code, "srand", "std::srand", true, true);
            }
            // Like the rand check above, the whole text is searched for the call.
            if (Copyright_LorriVik_g3026._g3073(code, "std::srand(", 0, true) > -1)
            {
                // srand maps to Seed with count 1, while randomize below maps to the same Seed
                // with count 0, and random maps to NextNumber with count 1.
                _g2650._g2664(ref code, "std::srand", HelperClassesCPlusToCSharp.RandomNumberClassName + ".Seed", 1);
                _g3834._g3843(_g3833.RandomNumbersHelper);
            }
        }

        if (!_g599._g605("random", 1))
        {
            // random and randomize are never qualified with std::; they are searched and renamed
            // only in their bare form, and _g605 is asked without "std".
            if (Copyright_LorriVik_g3026._g3073(code, "random(", 0, true) > -1)
            {
                _g2650._g2664(ref code, "random", HelperClassesCPlusToCSharp.RandomNumberClassName + ".NextNumber", 1);
                _g3834._g3843(_g3833.RandomNumbersHelper);
            }
        }

        // randomize is checked with count 0 and renamed with 0, as rand is.
        if (!_g599._g605("randomize", 0))
        {
            if (Copyright_LorriVik_g3026._g3073(code, "randomize(", 0, true) > -1)
            {
                _g2650._g2664(ref code, "randomize", HelperClassesCPlusToCSharp.RandomNumberClassName + ".Seed", 0);
                _g3834._g3843(_g3833.RandomNumbersHelper);
            }
        }
    }

    /// <summary>
    /// Scans for calls of functionName and, where the argument text splits on commas into exactly
    /// three parts, keeps only the first two, trimmed and joined with ", ". For parts "buf", "
    /// delim" and " ctx", the list becomes "(buf, delim)". _g742 uses it on strtok_s and wcstok_s
    /// just before renaming them with count 2. Calls with any other part count, empty argument text
    /// or no matching close parenthesis are left unchanged.
    /// </summary>
    private static void Copyright_LorriVik_g741(ref string code, string functionName)
    {
        int index = -1;
        // Each search starts one past the last hit; a rewrite changes only text after the name, so
        // the name stays at index and the next search moves beyond it.
        while ((index = Copyright_LorriVik_g3026._g3073(code, functionName, index + 1, true)) > -1)
        {
            if (App._g83)
                return;

            // Only a name followed by '(' at the position _g3088 checks is treated as a call;
            // other occurrences are passed over.
            if (Copyright_LorriVik_g3026._g3088(code, index + functionName.Length) == '(')
            {
                int openIndex = code.IndexOf('(', index);
                int closeIndex = _g172._g180(code, openIndex);
                if (closeIndex > -1)
                {
                    string arguments = _g172._g178(code, openIndex, closeIndex);
                    if (arguments.Length > 0)
                    {
                        string[] parts = Copyright_LorriVik_g3026.Copyright_LorriVik_g3071(arguments, ',', false);
                        // Exactly three parts are required; a two-argument call already has the
                        // shape the later StrTok rename is given and is skipped.
                        if (parts.Length == 3)
                        {
                            string newArguments = "(";
                            for (int i = 0; i < 2; i++)
                            {
                                if (i > 0)
                                {
                                    newArguments += ", ";
                                }
                                // Only parts 0 and 1 are copied, so the third argument is dropped.
                                newArguments += parts[i].Trim();
                            }
                            newArguments += ")";

                            // Replaces from the opening through the closing parenthesis, keeping
                            // the function name in front.
                            code = Copyright_LorriVik_g3026._g3067(code, openIndex, 1 + closeIndex - openIndex, newArguments);
                        }
                    }
                }
            }
        }
    }

    private static void ConvertToCompareTo(ref string code, string functionName)
    {
        int index = -1;
        while ((index = Copyright_LorriVik_g3026._g3073(code, functionName, index + 1, true)) > -1)
        {
            if (App._g83)
                return;

            if (Copyright_LorriVik_g3026._g3088(code, index + functionName.Length) == '(')
            {
                int openIndex = code.IndexOf('(', index);
                int closeIndex = _g172._g180(code, openIndex);
                if (closeIndex > -1)
                {
                    string[] parts = Copyright_LorriVik_g3026.Copyright_LorriVik_g3071(_g172._g178(code, openIndex, closeIndex), ',', false);
                    // The replacement no longer starts with functionName, so the next search from
                    // index + 1 cannot find the same call again.
                    if (parts.Length == 2)
                        code = Copyright_LorriVik_g3026._g3067(code, index, 1 + closeIndex - index, "String.valueOf(" + parts[0].Trim() + ").compareTo(String.valueOf(" + parts[1].Trim() + "))");
                }
            }
        }
    }

    private static void _g742(ref string code)
    {
        bool usesStdNamespace = Copyright_LorriVik_g611._g699("");
        // Set only from the boolean result of _g2664 for renames to StringFunctionsClassName
        // members; renames to ordinary library calls never set it.
        bool helperNeeded = false;

        // Every key of _g725 is checked with count 1 and renamed to its table value, the bare form
        // first when the namespace is in use, then the std:: form.
        foreach (string function in _g725.Keys)
        {
            if (!_g599._g605(function, "std", 1))
            {
                if (usesStdNamespace)
                {
                    // The bare rename uses the same table value as the std:: rename, so both
                    // spellings map to one target.
                    _g2650._g2664(ref code, function, _g725[function], 1);
                }
                _g2650._g2664(ref code, "std::" + function, _g725[function], 1);
            }
        }

        if (!_g599._g605("isxdigit", "std", 1))
        {
            // The && short-circuits, so the bare rename is not even attempted without the
            // namespace; isxdigit and iswxdigit share IsXDigit.
            if (usesStdNamespace && _g2650._g2664(ref code, "isxdigit", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".IsXDigit", 1))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::isxdigit", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".IsXDigit", 1))
            {
                helperNeeded = true;
            }
        }
        if (!_g599._g605("iswxdigit", "std", 1))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "iswxdigit", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".IsXDigit", 1))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::iswxdigit", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".IsXDigit", 1))
            {
                helperNeeded = true;
            }
        }

        // The four cat names strcat, wcscat, strcat_s and wcsncat_s go to _g743 without any _g605
        // check.
        if (usesStdNamespace)
        {
            _g743(ref code, "strcat");
            _g743(ref code, "wcscat");
            _g743(ref code, "strcat_s");
            _g743(ref code, "wcsncat_s");
        }
        _g743(ref code, "std::strcat");
        _g743(ref code, "std::wcscat");
        _g743(ref code, "std::strcat_s");
        _g743(ref code, "std::wcsncat_s");

        // strchr and wcschr both map to StrChr with count 2; strrchr/wcsrchr, strstr/wcsstr and
        // strtok/wcstok below share StrRChr, StrStr and StrTok in the same way.
        if (!_g599._g605("strchr", "std", 2))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "strchr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrChr", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::strchr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrChr", 2))
            {
                helperNeeded = true;
            }
        }

        if (!_g599._g605("wcschr", "std", 2))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "wcschr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrChr", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::wcschr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrChr", 2))
            {
                helperNeeded = true;
            }
        }

        // For the _g24 target, the two-argument strcmp becomes a compareTo call rather than a
        // plain rename.
        if (App._g24)
        {
            if (!_g599._g605("strcmp", "std", 2))
            {
                if (usesStdNamespace)
                {
                    ConvertToCompareTo(ref code, "strcmp");
                }
                ConvertToCompareTo(ref code, "std::strcmp");
            }

            if (!_g599._g605("wcscmp", "std", 2))
            {
                if (usesStdNamespace)
                {
                    ConvertToCompareTo(ref code, "wcscmp");
                }
                ConvertToCompareTo(ref code, "std::wcscmp");
            }
        }
        else if (App._g25)
        {
            // The _g25 target uses String.Compare and _g23 the lowercase string.Compare. These
            // flags differ from those checked elsewhere in this method, and when none of _g24,
            // _g25 or _g23 is set, strcmp and wcscmp are left unchanged.
            if (!_g599._g605("strcmp", "std", 2))
            {
                if (usesStdNamespace)
                {
                    _g2650._g2664(ref code, "strcmp", "String.Compare", 2);
                }
                _g2650._g2664(ref code, "std::strcmp", "String.Compare", 2);
            }

            if (!_g599._g605("wcscmp", "std", 2))
            {
                if (usesStdNamespace)
                {
                    _g2650._g2664(ref code, "wcscmp", "String.Compare", 2);
                }
                _g2650._g2664(ref code, "std::wcscmp", "String.Compare", 2);
            }
        }
        else if (App._g23)
        {
            if (!_g599._g605("strcmp", "std", 2))
            {
                if (usesStdNamespace)
                {
                    _g2650._g2664(ref code, "strcmp", "string.Compare", 2);
                }
                _g2650._g2664(ref code, "std::strcmp", "string.Compare", 2);
            }

            if (!_g599._g605("wcscmp", "std", 2))
            {
                if (usesStdNamespace)
                {
                    _g2650._g2664(ref code, "wcscmp", "string.Compare", 2);
                }
                _g2650._g2664(ref code, "std::wcscmp", "string.Compare", 2);
            }
        }

        if (usesStdNamespace)
        {
            Copyright_LorriVik_g746(ref code, "strcpy");
            Copyright_LorriVik_g746(ref code, "strcpy_s");
            Copyright_LorriVik_g746(ref code, "wcscpy");
            Copyright_LorriVik_g746(ref code, "wcscpy_s");
            Copyright_LorriVik_g746(ref code, "_tcscpy");
            Copyright_LorriVik_g746(ref code, "_tcscpy_s");
            Copyright_LorriVik_g746(ref code, "_mbscpy");
            Copyright_LorriVik_g746(ref code, "_mbscpy_s");
        }
        Copyright_LorriVik_g746(ref code, "std::strcpy");
        Copyright_LorriVik_g746(ref code, "std::strcpy_s");
        Copyright_LorriVik_g746(ref code, "std::wcscpy");
        Copyright_LorriVik_g746(ref code, "std::wcscpy_s");
        Copyright_LorriVik_g746(ref code, "std::_tcscpy");
        Copyright_LorriVik_g746(ref code, "std::_tcscpy_s");
        Copyright_LorriVik_g746(ref code, "std::_mbscpy");
        Copyright_LorriVik_g746(ref code, "std::_mbscpy_s");

        // strncpy and strncpy_s are checked with count 3 and passed to _g747.
        if (!_g599._g605("strncpy", "std", 3))
        {
            if (usesStdNamespace)
            {
                _g747(ref code, "strncpy");
            }
            _g747(ref code, "std::strncpy");
        }
        if (!_g599._g605("strncpy_s", "std", 3))
        {
            if (usesStdNamespace)
            {
                _g747(ref code, "strncpy_s");
            }
            _g747(ref code, "std::strncpy_s");
        }

        // strdup goes to _g745 with count 1; stricmp (count 2) and strncmp (count 3) go to the two
        // _g1002 methods.
        if (!_g599._g605("strdup", "std", 1))
        {
            if (usesStdNamespace)
            {
                _g745(ref code, "strdup");
            }
            _g745(ref code, "std::strdup");
        }

        if (!_g599._g605("stricmp", "std", 2))
        {
            if (usesStdNamespace)
            {
                _g1002.Copyright_LorriVik_g1011(ref code, "stricmp");
            }
            _g1002.Copyright_LorriVik_g1011(ref code, "std::stricmp");
        }
        if (!_g599._g605("strncmp", "std", 3))
        {
            if (usesStdNamespace)
            {
                _g1002._g1012(ref code, "strncmp");
            }
            _g1002._g1012(ref code, "std::strncmp");
        }

        if (!_g599._g605("strlen", "std", 1))
        {
            if (App._g24)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "strlen", "length", "String.valueOf", true);
                }
                _g744(ref code, "std::strlen", "length", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "strlen", "Length", "System.Convert.ToString", false);
                }
                _g744(ref code, "std::strlen", "Length", "System.Convert.ToString", false);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (usesStdNamespace)
                {
                    code = Copyright_LorriVik_g3026._g3069(code, "strlen(", "len(", true, true);
                }
                code = Copyright_LorriVik_g3026._g3069(code, "std::strlen(", "len(", true, true);
            }
        }
        if (!_g599._g605("lstrlen", "std", 1))
        {
            if (App._g24)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "lstrlen", "length", "String.valueOf", true);
                }
                _g744(ref code, "std::lstrlen", "length", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "lstrlen", "Length", "System.Convert.ToString", false);
                }
                _g744(ref code, "std::lstrlen", "Length", "System.Convert.ToString", false);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (usesStdNamespace)
                {
                    code = Copyright_LorriVik_g3026._g3069(code, "lstrlen(", "len(", true, true);
                }
                code = Copyright_LorriVik_g3026._g3069(code, "std::lstrlen(", "len(", true, true);
            }
        }
        if (!_g599._g605("wcslen", "std", 1))
        {
            if (App._g24)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "wcslen", "length", "String.valueOf", true);
                }
                _g744(ref code, "std::wcslen", "length", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "wcslen", "Length", "System.Convert.ToString", false);
                }
                _g744(ref code, "std::wcslen", "Length", "System.Convert.ToString", false);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (usesStdNamespace)
                {
                    code = Copyright_LorriVik_g3026._g3069(code, "wcslen(", "len(", true, true);
                }
                code = Copyright_LorriVik_g3026._g3069(code, "std::wcslen(", "len(", true, true);
            }
        }

        if (!_g599._g605("strlwr", "std", 1))
        {
            if (App._g24)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "strlwr", "toLowerCase", "String.valueOf", true);
                }
                _g744(ref code, "std::strlwr", "toLowerCase", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "strlwr", "ToLower", "System.Convert.ToString", true);
                }
                _g744(ref code, "std::strlwr", "ToLower", "System.Convert.ToString", true);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "strlwr", "casefold", "str", true);
                }
                _g744(ref code, "std::strlwr", "casefold", "str", true);
            }
        }

        if (!_g599._g605("strrchr", "std", 2))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "strrchr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrRChr", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::strrchr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrRChr", 2))
            {
                helperNeeded = true;
            }
        }

        if (!_g599._g605("wcsrchr", "std", 2))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "wcsrchr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrRChr", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::wcsrchr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrRChr", 2))
            {
                helperNeeded = true;
            }
        }

        if (!_g599._g605("strstr", "std", 2))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "strstr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrStr", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::strstr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrStr", 2))
            {
                helperNeeded = true;
            }
        }

        if (!_g599._g605("wcsstr", "std", 2))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "wcsstr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrStr", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::wcsstr", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrStr", 2))
            {
                helperNeeded = true;
            }
        }

        if (!_g599._g605("strtok", "std", 2))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "strtok", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrTok", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::strtok", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrTok", 2))
            {
                helperNeeded = true;
            }
        }

        if (!_g599._g605("wcstok", "std", 2))
        {
            if (usesStdNamespace && _g2650._g2664(ref code, "wcstok", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrTok", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::wcstok", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrTok", 2))
            {
                helperNeeded = true;
            }
        }

        if (!_g599._g605("strtok_s", "std", 2))
        {
            if (usesStdNamespace)
            {
                Copyright_LorriVik_g741(ref code, "strtok_s");
            }
            Copyright_LorriVik_g741(ref code, "std::strtok_s");

            if (usesStdNamespace && _g2650._g2664(ref code, "strtok_s", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrTok", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::strtok_s", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrTok", 2))
            {
                helperNeeded = true;
            }
        }

        if (!_g599._g605("wcstok_s", "std", 2))
        {
            if (usesStdNamespace)
            {
                Copyright_LorriVik_g741(ref code, "wcstok_s");
            }
            Copyright_LorriVik_g741(ref code, "std::wcstok_s");

            if (usesStdNamespace && _g2650._g2664(ref code, "wcstok_s", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrTok", 2))
            {
                helperNeeded = true;
            }
            if (_g2650._g2664(ref code, "std::wcstok_s", HelperClassesCPlusToCSharp.StringFunctionsClassName + ".StrTok", 2))
            {
                helperNeeded = true;
            }
        }

        // strupr mirrors strlwr, using toUpperCase, ToUpper and upper.
        if (!_g599._g605("strupr", "std", 1))
        {
            if (App._g24)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "strupr", "toUpperCase", "String.valueOf", true);
                }
                _g744(ref code, "std::strupr", "toUpperCase", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "strupr", "ToUpper", "System.Convert.ToString", true);
                }
                _g744(ref code, "std::strupr", "ToUpper", "System.Convert.ToString", true);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (usesStdNamespace)
                {
                    _g744(ref code, "strupr", "upper", "str", true);
                }
                _g744(ref code, "std::strupr", "upper", "str", true);
            }
        }

        // One registration covers every StringFunctionsClassName rename above; when none
        // succeeded, the helper is not added.
        if (helperNeeded == true)
        {
            _g3834._g3843(_g3833.StringFunctionsHelper);
        }
    }
}
