/*
 * Rewrites C and C++ string-function, memory-management and at( calls inside a source-text string,
 * passed by reference, into the member calls, operators or helper calls chosen by the App flags.
 * The first method walks a fixed list of function names, each in bare and std:: form. It hands
 * each name either to a small converter below (concatenation, copy, bounded copy, member call,
 * comparison, wrapper removal) or to a generic rename call. Renames that target the
 * string-functions helper set a flag, and that flag registers the helper once at the end. Every
 * step edits the same code string in place, so each later step sees the text that earlier steps
 * produced.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

static partial class _g730
{
    /// <summary>
    /// Runs the string conversions in a fixed order. Each family is guarded by a _g608._g614 call
    /// that takes the name, "std" and a count, and its body runs only when that call returns false.
    /// The count passed with each name matches how many arguments the C function takes: 1 for
    /// isxdigit and strlen, 2 for strchr and strcmp, 3 for strncpy.
    /// </summary>
    private static void Copyright_LorriVik_g751(ref string code)
    {
        // Read once. When false, only the std:: spellings are converted and bare names such as
        // strcat stay as written. The std:: spelling is tried in every case.
        bool convertUnqualified = _g620._g708("");
        // Collects whether any rename produced a call into the helper class. It is checked only
        // after all families are processed, so the helper is registered at most once however many
        // names matched.
        bool helperNeeded = false;
        // _g734 maps each function name to its replacement text. Every entry is renamed with the
        // count 1, and the bare form is renamed only when convertUnqualified is true.
        foreach (string functionName in _g734.Keys)
        {
            if (!_g608._g614(functionName, "std", 1))
            {
                if (convertUnqualified)
                {
                    _g2712.Copyright_LorriVik_g2726(ref code, functionName, _g734[functionName], 1);
                }
                _g2712.Copyright_LorriVik_g2726(ref code, "std::" + functionName, _g734[functionName], 1);
            }
        }
        if (!_g608._g614("isxdigit", "std", 1))
        {
            // The rename's bool result feeds helperNeeded. Because of the &&, the bare name is not
            // tried at all when convertUnqualified is false, so it cannot set the flag.
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "isxdigit", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".isXDigit", 1))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::isxdigit", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".isXDigit", 1))
            {
                helperNeeded = true;
            }
        }
        // The wide-character iswxdigit goes to the same isXDigit helper as isxdigit, so narrow and
        // wide calls share one target.
        if (!_g608._g614("iswxdigit", "std", 1))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "iswxdigit", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".isXDigit", 1))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::iswxdigit", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".isXDigit", 1))
            {
                helperNeeded = true;
            }
        }
        // ConvertStrCat has no outer _g614 guard; the check happens inside it with the argument
        // count. Each call rewrites at most one occurrence of the name, the first one found from
        // index 0.
        if (convertUnqualified)
        {
            ConvertStrCat(ref code, "strcat");
            ConvertStrCat(ref code, "wcscat");
            ConvertStrCat(ref code, "strcat_s");
            ConvertStrCat(ref code, "wcsncat_s");
        }
        ConvertStrCat(ref code, "std::strcat");
        ConvertStrCat(ref code, "std::wcscat");
        ConvertStrCat(ref code, "std::strcat_s");
        ConvertStrCat(ref code, "std::wcsncat_s");
        // strchr and its wide form wcschr both become calls to the helper's strChr. The same
        // pairing of narrow and wide names onto one helper repeats for strrchr, strstr and strtok
        // below.
        if (!_g608._g614("strchr", "std", 2))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "strchr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strChr", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::strchr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strChr", 2))
            {
                helperNeeded = true;
            }
        }
        if (!_g608._g614("wcschr", "std", 2))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "wcschr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strChr", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::wcschr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strChr", 2))
            {
                helperNeeded = true;
            }
        }
        // Only the first set flag among App._g24, App._g25 and App._g23 picks the comparison form,
        // tested in that order. If none is set, strcmp and wcscmp are left untouched. Only the
        // _g24 path restructures the call. The other two paths rename the function and keep its
        // argument list, so strcmp(a, b) becomes String.Compare(a, b) or string.Compare(a, b).
        if (App._g24)
        {
            if (!_g608._g614("strcmp", "std", 2))
            {
                if (convertUnqualified)
                {
                    ConvertToCompareTo(ref code, "strcmp");
                }
                ConvertToCompareTo(ref code, "std::strcmp");
            }
            if (!_g608._g614("wcscmp", "std", 2))
            {
                if (convertUnqualified)
                {
                    ConvertToCompareTo(ref code, "wcscmp");
                }
                ConvertToCompareTo(ref code, "std::wcscmp");
            }
        }
        else if (App._g25)
        {
            if (!_g608._g614("strcmp", "std", 2))
            {
                if (convertUnqualified)
                {
                    _g2712.Copyright_LorriVik_g2726(ref code, "strcmp", "String.Compare", 2);
                }
                _g2712.Copyright_LorriVik_g2726(ref code, "std::strcmp", "String.Compare", 2);
            }
            if (!_g608._g614("wcscmp", "std", 2))
            {
                if (convertUnqualified)
                {
                    _g2712.Copyright_LorriVik_g2726(ref code, "wcscmp", "String.Compare", 2);
                }
                _g2712.Copyright_LorriVik_g2726(ref code, "std::wcscmp", "String.Compare", 2);
            }
        }
        else if (App._g23)
        {
            if (!_g608._g614("strcmp", "std", 2))
            {
                if (convertUnqualified)
                {
                    _g2712.Copyright_LorriVik_g2726(ref code, "strcmp", "string.Compare", 2);
                }
                _g2712.Copyright_LorriVik_g2726(ref code, "std::strcmp", "string.Compare", 2);
            }
            if (!_g608._g614("wcscmp", "std", 2))
            {
                if (convertUnqualified)
                {
                    _g2712.Copyright_LorriVik_g2726(ref code, "wcscmp", "string.Compare", 2);
                }
                _g2712.Copyright_LorriVik_g2726(ref code, "std::wcscmp", "string.Compare", 2);
            }
        }
        // The copy family covers strcpy, wcscpy, _tcscpy and _mbscpy, each in plain and _s form.
        // ConvertStrCpy decides from the argument count which argument is the source.
        if (convertUnqualified)
        {
            ConvertStrCpy(ref code, "strcpy");
            ConvertStrCpy(ref code, "strcpy_s");
            ConvertStrCpy(ref code, "wcscpy");
            ConvertStrCpy(ref code, "wcscpy_s");
            ConvertStrCpy(ref code, "_tcscpy");
            ConvertStrCpy(ref code, "_tcscpy_s");
            ConvertStrCpy(ref code, "_mbscpy");
            ConvertStrCpy(ref code, "_mbscpy_s");
        }
        ConvertStrCpy(ref code, "std::strcpy");
        ConvertStrCpy(ref code, "std::strcpy_s");
        ConvertStrCpy(ref code, "std::wcscpy");
        ConvertStrCpy(ref code, "std::wcscpy_s");
        ConvertStrCpy(ref code, "std::_tcscpy");
        ConvertStrCpy(ref code, "std::_tcscpy_s");
        ConvertStrCpy(ref code, "std::_mbscpy");
        ConvertStrCpy(ref code, "std::_mbscpy_s");
        // Both names go to ConvertStrNCpy, which rewrites only calls with exactly three arguments
        // and leaves any other shape as written.
        if (!_g608._g614("strncpy", "std", 3))
        {
            if (convertUnqualified)
            {
                ConvertStrNCpy(ref code, "strncpy");
            }
            ConvertStrNCpy(ref code, "std::strncpy");
        }
        if (!_g608._g614("strncpy_s", "std", 3))
        {
            if (convertUnqualified)
            {
                ConvertStrNCpy(ref code, "strncpy_s");
            }
            ConvertStrNCpy(ref code, "std::strncpy_s");
        }
        // strdup(s) is replaced by its bare argument s. RemoveWrappingCall drops the name and the
        // parentheses and keeps what was inside them.
        if (!_g608._g614("strdup", "std", 1))
        {
            if (convertUnqualified)
            {
                RemoveWrappingCall(ref code, "strdup");
            }
            RemoveWrappingCall(ref code, "std::strdup");
        }
        // Length calls take a different form under each flag. The _g24 path emits s.length() and
        // the _g49 path emits s.Length without parentheses. The third path is a plain text swap of
        // "strlen(" for "len(", so the argument and its closing parenthesis stay where they are.
        if (!_g608._g614("strlen", "std", 1))
        {
            if (App._g24)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "strlen", "length", "String.valueOf", true);
                }
                ConvertToMemberCall(ref code, "std::strlen", "length", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "strlen", "Length", "System.Convert.ToString", false);
                }
                ConvertToMemberCall(ref code, "std::strlen", "Length", "System.Convert.ToString", false);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (convertUnqualified)
                {
                    code = Copyright_LorriVik_g3076._g3119(code, "strlen(", "len(", true, true);
                }
                code = Copyright_LorriVik_g3076._g3119(code, "std::strlen(", "len(", true, true);
            }
        }
        if (!_g608._g614("lstrlen", "std", 1))
        {
            if (App._g24)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "lstrlen", "length", "String.valueOf", true);
                }
                ConvertToMemberCall(ref code, "std::lstrlen", "length", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "lstrlen", "Length", "System.Convert.ToString", false);
                }
                ConvertToMemberCall(ref code, "std::lstrlen", "Length", "System.Convert.ToString", false);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (convertUnqualified)
                {
                    code = Copyright_LorriVik_g3076._g3119(code, "lstrlen(", "len(", true, true);
                }
                code = Copyright_LorriVik_g3076._g3119(code, "std::lstrlen(", "len(", true, true);
            }
        }
        if (!_g608._g614("wcslen", "std", 1))
        {
            if (App._g24)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "wcslen", "length", "String.valueOf", true);
                }
                ConvertToMemberCall(ref code, "std::wcslen", "length", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "wcslen", "Length", "System.Convert.ToString", false);
                }
                ConvertToMemberCall(ref code, "std::wcslen", "Length", "System.Convert.ToString", false);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (convertUnqualified)
                {
                    code = Copyright_LorriVik_g3076._g3119(code, "wcslen(", "len(", true, true);
                }
                code = Copyright_LorriVik_g3076._g3119(code, "std::wcslen(", "len(", true, true);
            }
        }
        // strlwr turns into a lower-casing member call under all three flags, with addParentheses
        // true. Under the str path, strlwr(s) can become s.casefold() or str(s).casefold(),
        // depending on the argument tests inside ConvertToMemberCall.
        if (!_g608._g614("strlwr", "std", 1))
        {
            if (App._g24)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "strlwr", "toLowerCase", "String.valueOf", true);
                }
                ConvertToMemberCall(ref code, "std::strlwr", "toLowerCase", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "strlwr", "ToLower", "System.Convert.ToString", true);
                }
                ConvertToMemberCall(ref code, "std::strlwr", "ToLower", "System.Convert.ToString", true);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "strlwr", "casefold", "str", true);
                }
                ConvertToMemberCall(ref code, "std::strlwr", "casefold", "str", true);
            }
        }
        if (!_g608._g614("strrchr", "std", 2))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "strrchr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strRChr", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::strrchr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strRChr", 2))
            {
                helperNeeded = true;
            }
        }
        if (!_g608._g614("wcsrchr", "std", 2))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "wcsrchr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strRChr", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::wcsrchr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strRChr", 2))
            {
                helperNeeded = true;
            }
        }
        if (!_g608._g614("strstr", "std", 2))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "strstr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strStr", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::strstr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strStr", 2))
            {
                helperNeeded = true;
            }
        }
        if (!_g608._g614("wcsstr", "std", 2))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "wcsstr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strStr", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::wcsstr", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strStr", 2))
            {
                helperNeeded = true;
            }
        }
        if (!_g608._g614("strtok", "std", 2))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "strtok", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strTok", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::strtok", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strTok", 2))
            {
                helperNeeded = true;
            }
        }
        if (!_g608._g614("wcstok", "std", 2))
        {
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "wcstok", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strTok", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::wcstok", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strTok", 2))
            {
                helperNeeded = true;
            }
        }
        // _g750 runs on both spellings before the rename. This order matters: once a strtok_s call
        // has been renamed to strTok, the name strtok_s no longer occurs in the text for _g750 to
        // find.
        if (!_g608._g614("strtok_s", "std", 2))
        {
            if (convertUnqualified)
            {
                _g750(ref code, "strtok_s");
            }
            _g750(ref code, "std::strtok_s");
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "strtok_s", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strTok", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::strtok_s", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strTok", 2))
            {
                helperNeeded = true;
            }
        }
        if (!_g608._g614("wcstok_s", "std", 2))
        {
            if (convertUnqualified)
            {
                _g750(ref code, "wcstok_s");
            }
            _g750(ref code, "std::wcstok_s");
            if (convertUnqualified && _g2712.Copyright_LorriVik_g2726(ref code, "wcstok_s", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strTok", 2))
            {
                helperNeeded = true;
            }
            if (_g2712.Copyright_LorriVik_g2726(ref code, "std::wcstok_s", HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + ".strTok", 2))
            {
                helperNeeded = true;
            }
        }
        // Mirrors the strlwr block with upper-casing members: toUpperCase(), ToUpper() and
        // upper().
        if (!_g608._g614("strupr", "std", 1))
        {
            if (App._g24)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "strupr", "toUpperCase", "String.valueOf", true);
                }
                ConvertToMemberCall(ref code, "std::strupr", "toUpperCase", "String.valueOf", true);
            }
            else if (App._g49)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "strupr", "ToUpper", "System.Convert.ToString", true);
                }
                ConvertToMemberCall(ref code, "std::strupr", "ToUpper", "System.Convert.ToString", true);
            }
            else if (App.Copyright_LorriVik_g26)
            {
                if (convertUnqualified)
                {
                    ConvertToMemberCall(ref code, "strupr", "upper", "str", true);
                }
                ConvertToMemberCall(ref code, "std::strupr", "upper", "str", true);
            }
        }
        // Registers the string-functions helper through _g3928._g3937 only if at least one rename
        // above reported a replacement.
        if (helperNeeded)
        {
            _g3928._g3937(_g3927.StringFunctionsHelper);
        }
    }
    /// <summary>
    /// Turns a concatenation call into a += statement. strcat(buf, &amp;name) becomes buf += name,
    /// because leading '&amp;' and space characters are trimmed from the source. Three-argument
    /// forms such as strcat_s(dst, n, src) drop the middle argument and give dst += src. The
    /// replaced span runs from the name through the closing parenthesis, so anything after that
    /// parenthesis, such as a semicolon, stays in place.
    /// </summary>
    static void ConvertStrCat(ref string code, string functionName)
    {
        if (Copyright_LorriVik_g3076._g3100(code, 0, functionName, true, false, true) == true)
        {
            // start is the first match from offset 0, so a second strcat in the same text is not
            // reached by this call.
            int start = Copyright_LorriVik_g3076._g3123(code, functionName, 0, true);
            int openParen = Copyright_LorriVik_g3076._g3122(code, '(', start);
            // Empty argument text, as in strcat(), leaves the call unchanged.
            string arguments = Copyright_LorriVik_g181._g187(code, openParen);
            if (arguments.Length > 0)
            {
                string[] argumentList = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(arguments, ',', false);
                if (argumentList.Length == 2)
                {
                    // The two-argument form is rewritten only when _g608._g614 returns false for
                    // the name with count 2.
                    if (!(_g608._g614(functionName, 2)))
                    {
                        int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                        // The length closeParen + 1 - start covers the name, both parentheses and
                        // everything between them. For example, start 0 and closeParen 14 replace
                        // 15 characters.
                        code = Copyright_LorriVik_g3076._g3117(code, start, closeParen + 1 - start, argumentList[0].Trim() + " += " + argumentList[1].Trim().TrimStart(new char[] { '&', ' ' }));
                        return;
                    }
                }
                else if (argumentList.Length == 3)
                {
                    // The three-argument form is used only when _g3044._g3050 accepts the name
                    // together with "_s", and when the count-3 _g614 check returns false. Argument
                    // index 2 is then taken as the source.
                    if ((_g3044._g3050(functionName, "_s")) && !(_g608._g614(functionName, 3)))
                    {
                        int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                        code = Copyright_LorriVik_g3076._g3117(code, start, closeParen + 1 - start, argumentList[0].Trim() + " += " + argumentList[2].Trim().TrimStart(new char[] { '&', ' ' }));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Replaces every one-argument call of functionName with a member access on the argument,
    /// looping until no further match is found. Each search starts one character past the previous
    /// match, so the text just written at that position is not matched again.
    /// </summary>
    static void ConvertToMemberCall(ref string code, string functionName, string memberName, string conversionFunction, bool addParentheses)
    {
        int position = -1;
        while ((position = Copyright_LorriVik_g3076._g3123(code, functionName, position + 1, true)) > -1)
        {
            // The loop returns as soon as App._g83 is set. Matches already rewritten stay
            // rewritten, and later ones are left as they were.
            if (App._g83)
            {
                return;
            }
            int openParen;
            string matchedName;
            // A result of -1 means this match is not followed by a call parenthesis. The match is
            // skipped and the search moves on. matchedName is received but not read here.
            openParen = _g3245._g3284(code, position, functionName, out matchedName);
            if (openParen > -1)
            {
                string argument = Copyright_LorriVik_g181._g187(code, openParen);
                if (argument.Length > 0)
                {
                    {
                        // Calls with more than one top-level argument are not rewritten.
                        if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(argument, ',', false).Length == 1)
                        {
                            int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                            if (Copyright_LorriVik_g2356.Copyright_LorriVik_g2361(argument) == true)
                            {
                                code = Copyright_LorriVik_g3076._g3117(code, position, closeParen + 1 - position, argument + "." + memberName + (addParentheses ? "()" : ""));
                            }
                            else if (_g3505._g3585(argument) == _g230.String)
                            {
                                code = Copyright_LorriVik_g3076._g3117(code, position, closeParen + 1 - position, argument + "." + memberName + (addParentheses ? "()" : ""));
                            }
                            else if (conversionFunction.Length > 0)
                            {
                                code = Copyright_LorriVik_g3076._g3117(code, position, closeParen + 1 - position, conversionFunction + "(" + argument + ")." + memberName + (addParentheses ? "()" : ""));
                            }
                            else
                            {
                                // With an empty conversionFunction the argument is only
                                // parenthesized, so an expression like a + b keeps its grouping,
                                // as in (a + b).length().
                                code = Copyright_LorriVik_g3076._g3117(code, position, closeParen + 1 - position, "(" + argument + ")." + memberName + (addParentheses ? "()" : ""));
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Rewrites each two-argument comparison call as
    /// String.valueOf(a).compareTo(String.valueOf(b)), wrapping both sides whatever their type.
    /// compareTo returns a negative, zero or positive int, the same sign convention strcmp uses, so
    /// tests such as strcmp(a, b) &lt; 0 keep their meaning.
    /// </summary>
    private static void ConvertToCompareTo(ref string code, string functionName)
    {
        int position = -1;
        while ((position = Copyright_LorriVik_g3076._g3123(code, functionName, position + 1, true)) > -1)
        {
            if (App._g83)
            {
                return;
            }
            string matchedName;
            int openParen = _g3245._g3284(code, position, functionName, out matchedName);
            if (openParen > -1)
            {
                string[] argumentList = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(code, openParen), ',', false);
                // Calls with any other number of arguments are skipped, and the loop continues
                // from the next match.
                if (argumentList.Length == 2)
                {
                    int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                    code = Copyright_LorriVik_g3076._g3117(code, position, closeParen + 1 - position, "String.valueOf(" + argumentList[0].Trim() + ").compareTo(String.valueOf(" + argumentList[1].Trim() + "))");
                }
            }
        }
    }
    /// <summary>
    /// Strips a one-argument wrapper call and keeps its argument. For example, p = strdup(s);
    /// becomes p = s;.
    /// </summary>
    static void RemoveWrappingCall(ref string code, string functionName)
    {
        int position = -1;
        while ((position = Copyright_LorriVik_g3076._g3123(code, functionName, position + 1, true)) > -1)
        {
            if (App._g83)
            {
                return;
            }
            // A match counts as a call only when _g3138 reports '(' at the index just past the
            // name. This excludes longer identifiers and bare mentions of the name.
            if (Copyright_LorriVik_g3076._g3138(code, position + functionName.Length) == '(')
            {
                int openParen = code.IndexOf('(', position);
                string argument = Copyright_LorriVik_g181._g187(code, openParen);
                if (argument.Length > 0)
                {
                    {
                        if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(argument, ',', false).Length == 1)
                        {
                            int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                            // The removals run from the back of the text to the front, so each
                            // earlier index stays valid. In p = strdup(s); the name is at 4, the
                            // open parenthesis at 10 and the close parenthesis at 12. Removing 12,
                            // then 10, then six characters at 4 leaves p = s;.
                            code = code.Remove(closeParen, 1);
                            code = code.Remove(openParen, 1);
                            code = code.Remove(position, functionName.Length);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same shape as ConvertStrCat, but it emits plain assignment. strcpy(dst, "abc") becomes dst =
    /// "abc", and strcpy_s(dst, 10, src) drops the size and becomes dst = src. Like ConvertStrCat,
    /// it rewrites only the first match.
    /// </summary>
    static void ConvertStrCpy(ref string code, string functionName)
    {
        if (Copyright_LorriVik_g3076._g3100(code, 0, functionName, true, false, true) == true)
        {
            int start = Copyright_LorriVik_g3076._g3123(code, functionName, 0, true);
            int openParen = Copyright_LorriVik_g3076._g3122(code, '(', start);
            string arguments = Copyright_LorriVik_g181._g187(code, openParen);
            if (arguments.Length > 0)
            {
                string[] argumentList = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(arguments, ',', false);
                if (argumentList.Length == 2)
                {
                    if (!(_g608._g614(functionName, 2)))
                    {
                        int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                        code = Copyright_LorriVik_g3076._g3117(code, start, closeParen + 1 - start, argumentList[0].Trim() + " = " + argumentList[1].Trim().TrimStart(new char[] { '&', ' ' }));
                        return;
                    }
                }
                else if (argumentList.Length == 3)
                {
                    if ((_g3044._g3050(functionName, "_s")) && !(_g608._g614(functionName, 3)))
                    {
                        int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                        code = Copyright_LorriVik_g3076._g3117(code, start, closeParen + 1 - start, argumentList[0].Trim() + " = " + argumentList[2].Trim().TrimStart(new char[] { '&', ' ' }));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns a bounded copy into a substring assignment. The source argument may carry a pointer
    /// offset, which is split off and used as the start index.
    /// </summary>
    private static void ConvertStrNCpy(ref string code, string functionName)
    {
        if (Copyright_LorriVik_g3076._g3100(code, 0, functionName, true, false, true) == true)
        {
            int start = Copyright_LorriVik_g3076._g3123(code, functionName, 0, true);
            int openParen = Copyright_LorriVik_g3076._g3122(code, '(', start);
            string arguments = Copyright_LorriVik_g181._g187(code, openParen);
            if (arguments.Length > 0)
            {
                string[] argumentList = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(arguments, ',', false);
                if (argumentList.Length == 3)
                {
                    // The source is cleaned in three steps: the '&' and space trim, then
                    // _g3245._g3318, and then the split into base and offset by _g757.
                    argumentList[1] = argumentList[1].Trim().TrimStart(new char[] { '&', ' ' });
                    argumentList[1] = _g3245._g3318(argumentList[1].Trim());
                    string source;
                    string offset;
                    // Without a '+', the whole source is the base and the offset is "0". So
                    // strncpy(a, b, 5) copies from the start of b.
                    if (!(_g757(argumentList[1], out source, out offset)))
                    {
                        source = argumentList[1];
                        offset = "0";
                    }
                    // A source that passes neither the g2361 test nor the g3106 test is wrapped in
                    // the flag's conversion call, so the substring member has a string to act on.
                    // If no flag matches, the source stays as it is.
                    if (!(Copyright_LorriVik_g2356.Copyright_LorriVik_g2361(source)) && !(Copyright_LorriVik_g3076.Copyright_LorriVik_g3106(source)))
                    {
                        if (App._g24)
                        {
                            source = "String.valueOf(" + source + ")";
                        }
                        else if (App._g49)
                        {
                            source = "System.Convert.ToString(" + source + ")";
                        }
                        else if (App.Copyright_LorriVik_g26)
                        {
                            source = "str(" + source + ")";
                        }
                    }
                    int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                    // Unlike the other converters, this one checks for a missing closing
                    // parenthesis before it edits the text.
                    if (closeParen > -1)
                    {
                        {
                            if (App._g24)
                            {
                                // With source "b + 2" and count 5, the result is "a =
                                // b.substring(2, 2 + (5))": Java's second argument is the end index.
                                code = Copyright_LorriVik_g3076._g3117(code, start, closeParen + 1 - start, argumentList[0].Trim() + " = " + source + ".substring(" + offset + ", " + offset + " + (" + argumentList[2].Trim() + "))");
                            }
                            else if (App._g49)
                            {
                                // Here the count argument is passed unchanged as the second
                                // argument. For source b + 2 and count 5 the result is a =
                                // b.Substring(2, 5).
                                code = Copyright_LorriVik_g3076._g3117(code, start, closeParen + 1 - start, argumentList[0].Trim() + " = " + source + ".Substring(" + offset + ", " + argumentList[2].Trim() + ")");
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Splits a pointer-plus-offset expression at its first '+'. For "buf + 4" it returns true with
    /// base "buf" and offset "4". For "a + b + 2" the base is "a" and the offset is "b + 2". When
    /// no '+' is present, both outputs are set to empty strings and the method returns false, so
    /// callers must supply their own defaults.
    /// </summary>
    public static bool _g757(string expression, out string baseExpression, out string offset)
    {
        int plusIndex = expression.IndexOf('+');
        if (plusIndex > -1)
        {
            string offsetText = expression.Substring(plusIndex + 1).Trim();
            offset = offsetText;
            baseExpression = expression.Substring(0, plusIndex).Trim();
            return true;
        }
        offset = "";
        baseExpression = "";
        return false;
    }
    /// <summary>
    /// Three parts run in order. First, allocation calls of the exact form name(sizeof(T)) become
    /// object-creation text. Next, free calls become null assignments or are reported. Finally, any
    /// allocation names still present are reported.
    /// </summary>
    public static void _g760(ref string code)
    {
        foreach (string functionName in _g759)
        {
            int position = -1;
            // Every occurrence of each _g759 name followed directly by "(" is visited. The
            // App._g83 check can end the whole method early.
            while ((position = Copyright_LorriVik_g3076._g3123(code, functionName + "(", position + 1, true)) > -1)
            {
                if (App._g83)
                {
                    return;
                }
                // The parenthesis found is the one at the end of the matched name( text.
                int openParen = code.IndexOf('(', position);
                int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
                if (closeParen > -1)
                {
                    string argument = Copyright_LorriVik_g181._g187(code, openParen, closeParen);
                    if (_g3044._g3048(argument, "sizeof(") == true)
                    {
                        int sizeofOpenParen = argument.IndexOf('(');
                        int sizeofCloseParen = Copyright_LorriVik_g181._g189(argument, sizeofOpenParen);
                        // The sizeof's closing parenthesis has to be the last character of the
                        // argument. Only malloc(sizeof(Node)) qualifies; malloc(sizeof(Node) * n)
                        // is left alone because its sizeof closes before the end.
                        if (sizeofCloseParen == argument.Length - 1)
                        {
                            string typeName = Copyright_LorriVik_g181._g187(argument, sizeofOpenParen, sizeofCloseParen);
                            if (typeName.Length > 0)
                            {
                                if (Copyright_LorriVik_g2356.Copyright_LorriVik_g2361(typeName) == true)
                                {
                                    if (App._g25)
                                    {
                                        // For a call wrapped as CType(malloc(sizeof(Node)), Node),
                                        // the trailing ", Node)" is removed first. It lies after
                                        // closeParen, so position and closeParen still point at
                                        // the call when the call is replaced. Only then is the
                                        // leading CType( removed, and it lies before position.
                                        if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(code, position - 1, "CType(", true, true, true) && Copyright_LorriVik_g3076._g3100(code, closeParen + 1, ", " + typeName + ")", true, true, true))
                                        {
                                            int commaIndex = code.IndexOf(',', closeParen + 1);
                                            code = code.Remove(commaIndex, (", " + typeName + ")").Length);
                                            code = Copyright_LorriVik_g3076._g3117(code, position, closeParen + 1 - position, _g2549.Copyright_LorriVik_g2586 + " " + typeName + "()");
                                            int castStart = _g3044._g3055(code, "CType(", position);
                                            code = code.Remove(castStart, "CType(".Length);
                                        }
                                        else
                                        {
                                            code = Copyright_LorriVik_g3076._g3117(code, position, closeParen + 1 - position, _g2549.Copyright_LorriVik_g2586 + " " + typeName + "()");
                                        }
                                    }
                                    else
                                    {
                                        // The replacement is the text of the _g2549 field, a
                                        // space, the type name and "()". A cast written exactly as
                                        // "(Node)" just before the call is then removed. A cast
                                        // with other text, such as a pointer star, does not match.
                                        code = Copyright_LorriVik_g3076._g3117(code, position, closeParen + 1 - position, _g2549.Copyright_LorriVik_g2586 + " " + typeName + "()");
                                        string cast = "(" + typeName + ")";
                                        if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(code, position - 1, cast, true, true, true))
                                        {
                                            int castStart = _g3044._g3055(code, cast, position);
                                            code = code.Remove(castStart, cast.Length);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Renaming std::free to free first lets one check handle both spellings.
        code = Copyright_LorriVik_g3076._g3119(code, "std::free", "free", true, true);
        if (Copyright_LorriVik_g3076._g3100(code, 0, "free(", true, false, true) == true)
        {
            bool converted = false;
            // This parenthesis is searched from the start of the whole text rather than from the
            // match.
            int openParen = code.IndexOf('(');
            int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
            if (closeParen > -1)
            {
                string argument = Copyright_LorriVik_g181._g187(code, openParen, closeParen);
                if (argument.Length > 0)
                {
                    {
                        // When the argument passes the g2361 test and _g3585 classifies it as
                        // _g230.Implicit, free(p) becomes the _g3094 prefix of the text followed
                        // by p = and the _g2549._g2592 value. This line carries over nothing after
                        // the call's closing parenthesis. A semicolon is appended except when
                        // App._g25 is set.
                        if (Copyright_LorriVik_g2356.Copyright_LorriVik_g2361(argument) == true && _g3505._g3585(argument) == _g230.Implicit)
                        {
                            converted = true;
                            code = Copyright_LorriVik_g3076._g3094(code) + argument + " = " + _g2549._g2592;
                            if (App._g25 == false)
                            {
                                code = code + ";";
                            }
                        }
                    }
                }
            }
            if (!(converted))
            {
                // A free call that could not be turned into an assignment is passed to _g2679 with
                // _g374.MemoryMgtFunction and "free" rather than rewritten.
                Copyright_LorriVik_g2656._g2679(_g374.MemoryMgtFunction, "free");
            }
            // Returning here means the allocation-name scan below never runs on text that began
            // the free branch.
            return;
        }
        else if (Copyright_LorriVik_g3076._g3100(code, 0, "hfree(", true, false, true) == true)
        {
            Copyright_LorriVik_g2656._g2679(_g374.MemoryMgtFunction, "hfree");
            return;
        }
        // std:: is stripped from each _g758 name. Any call of that name still present in the text
        // is then passed to the same reporting call with its name.
        foreach (string allocationFunction in _g758)
        {
            code = Copyright_LorriVik_g3076._g3119(code, "std::" + allocationFunction, allocationFunction, true, true);
            if (Copyright_LorriVik_g3076._g3123(code, allocationFunction + "(", 0, true) > -1)
            {
                Copyright_LorriVik_g2656._g2679(_g374.MemoryMgtFunction, allocationFunction);
            }
        }
    }
    /// <summary>
    /// Rewrites a one-argument at( call whose "at" starts at position. Under App._g25, at becomes
    /// Chars, and under App._g24 it becomes charAt. Otherwise the call turns into indexing: s.at(i)
    /// becomes s[i].
    /// </summary>
    private static void Copyright_LorriVik_g761(ref string code, int position)
    {
        if (Copyright_LorriVik_g3076._g3138(code, position + "at".Length) == '(')
        {
            int openParen = code.IndexOf('(', position);
            string argument = Copyright_LorriVik_g181._g187(code, openParen);
            // Empty arguments and a missing closing parenthesis both leave the text unchanged.
            if (argument.Length == 0)
            {
                return;
            }
            int closeParen = Copyright_LorriVik_g181._g189(code, openParen);
            if (closeParen == -1)
            {
                return;
            }
            if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(argument, ',', false).Length == 1)
            {
                if (App._g25)
                {
                    code = Copyright_LorriVik_g3076._g3117(code, position, "at".Length, "Chars");
                }
                else if (App._g24)
                {
                    code = Copyright_LorriVik_g3076._g3117(code, position, "at".Length, "charAt");
                }
                else
                {
                    // The edits run back to front so earlier indexes stay valid. In s.at(i) with
                    // position 2, the ')' at 6 becomes ']' and the '(' at 4 becomes '['. Then
                    // three characters are removed starting at 1, taking the dot and "at" and
                    // leaving s[i].
                    code = Copyright_LorriVik_g3076._g3117(code, closeParen, 1, "]");
                    code = Copyright_LorriVik_g3076._g3117(code, openParen, 1, "[");
                    code = code.Remove(position - 1, 1 + "at".Length);
                }
            }
        }
    }
}
