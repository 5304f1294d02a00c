/*
 * Static helpers for analysing lines of source code: prefix, suffix and whole-word searches,
 * literal detection, quote-aware splitting, counting and replacement, and indentation changes. The
 * static constructor builds the shared word-break set and the split-protection arrays from the App
 * language flags before any method runs. IsWordBreak, StartsWith, EndsWith and the token helpers
 * test word boundaries against that set. Literal awareness comes from IsInString, IsInChar,
 * IndexOfDoubleQuote and IndexOfSingleQuote, which the search, count and split methods call to
 * pass over text inside quotes. Two static dictionaries persist between calls: comma-split results
 * keyed by input string, emptied by ClearStringTokenArrayDictionary, and cached upper-case forms
 * of chars used by the case-insensitive StartsWith and EndsWith.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static partial class StringMethods
{
    /// <summary>
    /// CR holds the line feed '\n' and LF holds the carriage return '\r'. ReadLines splits on CR
    /// when the text contains it and falls back to LF otherwise.
    /// </summary>
    public const char CR = '\n';
    public const char LF = '\r';
    /// <summary>
    /// Two-char sequence that EliminateDoubleSpacesOutsideQuotes looks for to find where its space
    /// collapsing stops.
    /// </summary>
    public const string CR_LF = "\r\n";
    public const string Tab = "\t";
    public const string DoubleQuote = "\"";
    public const char DoubleQuote_Char = '"';
    /// <summary>
    /// Membership tests on this set decide word boundaries in IsWordBreak, StartsWith, EndsWith,
    /// GetFirstToken and GetLastToken. It is filled once, by the static constructor.
    /// </summary>
    private static readonly HashSet<char> WordBreakChars = new HashSet<char>(); // A set containing the word break chars (used to determine word breaks for searching words).
    private static readonly char[] WordBreakChars_CharArray; // The word break chars (used to determine word breaks for searching words).
    /// <summary>
    /// Backing field of UC_File_Name. It may stay null until the getter first reads it, and the
    /// getter then replaces null with an empty string.
    /// </summary>
    private static string FileName;
    /// <summary>
    /// Set to true by the UC_File_Name setter on every assignment, including an assignment of null.
    /// The getter leaves it unchanged.
    /// </summary>
    private static bool FileName_PropertyHasBeenAssigned = false;
    /// <summary>
    /// Runs once before any member of the class is used, so the split-protection arrays and the
    /// word-break set are ready for every method below. The static readonly array fields can only
    /// be assigned here or in their initializers.
    /// </summary>
    static StringMethods()
    {
        // When App.CodeIsVB is false, each array also lists the single quote, so
        // SplitWithQuoteProtection jumps over char literals. Element 0 of each array is the split
        // char that array serves: ',', ';', '.', '+' or ' '.
        if (!App.CodeIsVB)
        {
            /// <summary>Single quotes delimit char literals here, so they are protected as well.</summary>
            WordBreakChars_SplitWithQuoteProtection_1 = new char[] {',', '<', '[', '{', '(', '"', '\''};
            WordBreakChars_SplitWithQuoteProtection_2 = new char[] {';', '<', '[', '{', '(', '"', '\''};
            WordBreakChars_SplitWithQuoteProtection_3 = new char[] {'.', '<', '[', '{', '(', '"', '\''};
            WordBreakChars_SplitWithQuoteProtection_4 = new char[] {'+', '<', '[', '{', '(', '"', '\''};
            WordBreakChars_SplitWithQuoteProtection_5 = new char[] {' ', '<', '[', '{', '(', '"', '\''};
        }
        else
        {
            // The VB arrays leave out the single quote, so for these five split chars an
            // apostrophe does not start a protected region when App.CodeIsVB is set.
            WordBreakChars_SplitWithQuoteProtection_1 = new char[] {',', '<', '[', '{', '(', '"'};
            WordBreakChars_SplitWithQuoteProtection_2 = new char[] {';', '<', '[', '{', '(', '"'};
            WordBreakChars_SplitWithQuoteProtection_3 = new char[] {'.', '<', '[', '{', '(', '"'};
            WordBreakChars_SplitWithQuoteProtection_4 = new char[] {'+', '<', '[', '{', '(', '"'};
            WordBreakChars_SplitWithQuoteProtection_5 = new char[] {' ', '<', '[', '{', '(', '"'};
        }

        /// <summary>The word break chars (used to determine word breaks for searching words):</summary>
        string wordBreakChars;
        // The two strings differ only in the backslash, which counts as a word break when
        // App.UsingVB is set. This flag is checked separately from App.CodeIsVB used above.
        if (App.UsingVB)
        {
            wordBreakChars = "\n\r\t {}[]().=,/\\<>+*-;:\"~^|?'!&%";
        }
        else
        {
            wordBreakChars = "\n\r\t {}[]().=,/<>+*-;:\"~^|?'!&%";
        }
        // The set and the array are both built from the same string, so they hold the same
        // characters.
        foreach (char c in wordBreakChars)
            WordBreakChars.Add(c);
        WordBreakChars_CharArray = wordBreakChars.ToCharArray();
    }


    /// <summary>
    /// Empties the cache that SplitWithQuoteProtection fills for comma splits. Without this call,
    /// entries accumulate for each distinct input string split on ','.
    /// </summary>
    public static void ClearStringTokenArrayDictionary()
    {
        StringMethods.StringTokenArrayDictionary.Clear();
    }


    /// <summary>
    /// Scans from the left and returns the prefix before the first char that is neither a space nor
    /// a tab. For a tab, two spaces and then x, it returns the tab and the two spaces. An empty
    /// string, or one made only of spaces and tabs, returns an empty string because the loop
    /// finishes without reaching a non-indent char.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetIndent(string value)
    {

        /// <summary>Returns the initial indentation of value. Tabs and spaces are included.</summary>
        for (var i = 0; i < value.Length; i++)
        {
            if (value[i] != ' ' && value[i] != '	')
            {
                return value.Substring(0, i);
            }
        }

        return "";
    }


    /// <summary>
    /// The getter turns a null backing field into an empty string, so readers always get a non-null
    /// value. The setter stores the value as given and sets FileName_PropertyHasBeenAssigned.
    /// </summary>
    public static string UC_File_Name
    {
        get
        {
            if (FileName == null)
                FileName = "";
            return FileName;
        }
        set
        {
            FileName = value;
            FileName_PropertyHasBeenAssigned = true;
        }
    }


    /// <summary>
    /// If the text holds any '\n', it is split on that char alone, so lines ended by a carriage
    /// return and line feed keep the carriage return at their end. Only text without '\n' is split
    /// on '\r'. Text with neither char yields a one-element array holding the whole value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string[] ReadLines(string value)
    {
        if (value.IndexOf(CR) > -1)
            return value.Split(CR);
        return value.Split(LF);
    }


    /// <summary>
    /// Walks left from index - 1 and flips the flag for each consecutive backslash, stopping at the
    /// first other char; an odd run means the char at index is escaped. A quote preceded by one
    /// backslash gives true, and a quote preceded by two backslashes gives false. Index 0 has
    /// nothing before it and returns false.
    /// </summary>
    public static bool IsPrecededByEscape(string value, int index)
    {
        /// <summary>find out if c is found inside an escape sequence</summary>
        bool count = false;
        if (index > 0)
        {
            for (int i = index - 1; i >= 0; i--)
            {
                if (value[i] != '\\')
                    break;
                count = !count;
            }
        }
        return count;
    }


    /// <summary>Performs an ordinal comparison of two string objects and</summary>
    /// <summary>returns true if they differ only in case.</summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool NotEqualsIgnoreCase(string value1, string value2)
    {
        // Example: Foo and foo give true. foo and foo give false because they are equal. foo and
        // bar give false because they differ by more than case.
        return value1 != value2 && string.Equals(value1, value2, StringComparison.OrdinalIgnoreCase);
    }


    /// <summary>Performs an ordinal comparison of two string objects and</summary>
    /// <summary>returns a value indicating whether they are equal.</summary>
    /// <summary>NOTE: This method is case insensitive.</summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool EqualsIgnoreCase(string value1, string value2)
    {
        return string.Equals(value1, value2, StringComparison.OrdinalIgnoreCase);
    }


    /// <summary>
    /// Returns whether the first char at or after startIndex equals searchValue, skipping spaces
    /// and tabs first when removeWhitespace is set. Without removeWhitespace, only
    /// value[startIndex] is compared. An empty value, a remainder that is all spaces and tabs, or a
    /// startIndex at or past the end returns false.
    /// </summary>
    public static bool StartsWith(string value, int startIndex, char searchValue, bool removeWhitespace)
    {
        if (value.Length == 0)
        {
            return false;
        }

        for (var i = startIndex; i < value.Length; i++)
        {
            if (removeWhitespace && (value[i] == ' ' || value[i] == '	'))
                continue;

            return value[i] == searchValue;
        }


        return false;
    }


    /// <summary>
    /// Matches searchValue char by char from startIndex, with j walking searchValue. When
    /// removeWhitespace is set, leading spaces and tabs are skipped only until the first
    /// non-whitespace char; after that, trim is off and every char must match. Example: two spaces
    /// then int x, searched for int, skips the spaces, matches at 2 to 4 and returns true because
    /// the following space is a word break. Two spaces then integer returns false because 'e' and
    /// 't' are both word chars.
    /// </summary>
    public static bool StartsWith(string value, int startIndex, string searchValue, bool removeWhitespace, bool ignoreWordBreak = false, bool useOrdinalComparison = true)
    {
        /// <summary>NOTE: With useOrdinalComparison set to false this is a case-insensitive version of string.StartsWith().</summary>

        int value_Len = value.Length;
        int searchValue_Len = searchValue.Length;
        // Quick reject when fewer chars remain after startIndex than searchValue has.
        if (value_Len - startIndex < searchValue_Len)
        {
            return false;
        }

        int j = 0;
        bool trim = removeWhitespace;
        for (var i = startIndex; i < value_Len; i++)
        {
            if (trim)
            {
                if (value[i] == ' ' || value[i] == '	')
                    continue;
                // Skipped whitespace shortens what remains, so the length test is repeated at the
                // first non-whitespace char.
                if (value_Len - i < searchValue_Len)
                    return false;
                trim = false;
            }

            // When ordinal comparison is off, a mismatching pair still matches only if one char is
            // upper case, the other is lower case, and the lower one upper-cased equals the upper
            // one. Any other mismatch, such as two different digits or punctuation marks, returns
            // false.
            if (value[i] != searchValue[j])
            {
                if (useOrdinalComparison)
                    return false;

                if (char.IsUpper(value[i]))
                {
                    if (char.IsLower(searchValue[j]))
                    {
                        char ch;
                        // The upper-case form of the lower-case char comes from the shared cache.
                        // On a miss it is computed with char.ToUpper and stored, and Add is only
                        // reached after TryGetValue has reported the key absent.
                        if (!StringMethods.UpperCaseConversionDict.TryGetValue(searchValue[j], out ch))
                        {
                            ch = char.ToUpper(searchValue[j]);
                            StringMethods.UpperCaseConversionDict.Add(searchValue[j], ch);
                        }

                        if (ch != value[i])
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (char.IsLower(value[i]))
                {
                    if (char.IsUpper(searchValue[j]))
                    {
                        char ch;
                        if (!StringMethods.UpperCaseConversionDict.TryGetValue(value[i], out ch))
                        {
                            ch = char.ToUpper(value[i]);
                            StringMethods.UpperCaseConversionDict.Add(value[i], ch);
                        }

                        if (ch != searchValue[j])
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            j++;
            // All of searchValue has matched at this point. With ignoreWordBreak the prefix match
            // is enough; otherwise the match must end at a word boundary.
            if (j == searchValue_Len)
            {
                if (ignoreWordBreak)
                {
                    return true;
                }
                else /// <summary>make sure the string doesn't just start with the search value but starts with the search value as its own word.</summary>
                {
                    /// <summary>the next char must be a word break char or there must be no more characters in the string.</summary>
                    if (i + 1 < value_Len)
                    {
                        // The check also passes when searchValue's own last char is a word break.
                        // A search for x( therefore matches at the start of x(y even though 'y' is
                        // a word char.
                        if (!WordBreakChars.Contains(searchValue[searchValue_Len - 1]) && !WordBreakChars.Contains(value[i + 1]))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }

        // Reached, for example, when everything after startIndex is whitespace that was skipped.
        return false;
    }


    /// <summary>
    /// Mirror of the char StartsWith that walks backward; a startIndex of -1 means the last char.
    /// With removeTrailing, spaces, tabs, '\r' and '\n' are skipped before the comparison. A
    /// startIndex beyond the last index returns false. An empty value with -1 runs no loop and also
    /// returns false.
    /// </summary>
    public static bool EndsWith(string value, int startIndex, char searchValue, bool removeTrailing)
    {

        if (startIndex > value.Length - 1)
        {
            return false;
        }
        if (startIndex == -1)
            startIndex = value.Length - 1;

        for (var i = startIndex; i >= 0; i--)
        {
            if (removeTrailing && (value[i] == ' ' || value[i] == '	' || value[i] == '\r' || value[i] == '\n'))
                continue;

            return value[i] == searchValue;
        }


        return false;
    }


    /// <summary>
    /// Compares backward, with j walking searchValue from its last char to its first, after
    /// optionally skipping trailing spaces, tabs, '\r' and '\n'. Case-insensitive mode uses the
    /// same upper/lower pairing rule and shared cache as StartsWith. Example: x = foo; searched for
    /// ; with -1 matches the final ';'. It returns true once j reaches 0, because ';' is itself a
    /// word break.
    /// </summary>
    public static bool EndsWith(string value, int startIndex, string searchValue, bool removeTrailing, bool ignoreWordBreak = false, bool useOrdinalComparison = true)
    {
        /// <summary>NOTE: With useOrdinalComparison set to false this is a case-insensitive version of string.EndsWith().</summary>

        if (startIndex > value.Length - 1)
        {
            return false;
        }
        if (startIndex == -1)
            startIndex = value.Length - 1;

        int searchValue_Len = searchValue.Length;
        // At least searchValue.Length chars must lie from index 0 through startIndex. Unlike
        // StartsWith, there is no second length test after trailing whitespace is skipped; running
        // out of chars simply ends the loop and returns false.
        if (startIndex + 1 < searchValue_Len)
        {
            return false;
        }
        int j = searchValue_Len - 1;
        bool trim = removeTrailing;
        for (var i = startIndex; i >= 0; i--)
        {
            if (trim)
            {
                if (value[i] == ' ' || value[i] == '	' || value[i] == '\r' || value[i] == '\n')
                    continue;
                trim = false;
            }

            if (value[i] != searchValue[j])
            {
                if (useOrdinalComparison)
                    return false;

                if (char.IsUpper(value[i]))
                {
                    if (char.IsLower(searchValue[j]))
                    {
                        char ch;
                        if (!StringMethods.UpperCaseConversionDict.TryGetValue(searchValue[j], out ch))
                        {
                            ch = char.ToUpper(searchValue[j]);
                            StringMethods.UpperCaseConversionDict.Add(searchValue[j], ch);
                        }

                        if (ch != value[i])
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (char.IsLower(value[i]))
                {
                    if (char.IsUpper(searchValue[j]))
                    {
                        char ch;
                        if (!StringMethods.UpperCaseConversionDict.TryGetValue(value[i], out ch))
                        {
                            ch = char.ToUpper(value[i]);
                            StringMethods.UpperCaseConversionDict.Add(value[i], ch);
                        }

                        if (ch != searchValue[j])
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // j reaching 0 means the first char of searchValue matched at i, so the whole search
            // value has matched.
            if (j == 0)
            {
                if (ignoreWordBreak)
                {
                    return true;
                }
                else /// <summary>make sure the string doesn't just end in the search value but ends in the search value as its own word.</summary>
                {
                    /// <summary>the previous char must be a word break char or there must be no more characters in the string.</summary>
                    if (i - 1 >= 0)
                    {
                        // Mirrors the StartsWith rule on the left side: the match counts as a word
                        // if searchValue starts with a word-break char or the char before the
                        // match is one.
                        if (!WordBreakChars.Contains(searchValue[0]) && !WordBreakChars.Contains(value[i - 1]))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            j--;
        }


        return false;
    }


    /// <summary>
    /// Recognizes a quoted char literal by its shape only. Both ends must be single quotes, and the
    /// inner part must be one char or a backslash plus one char. Longer forms are accepted for
    /// escaped digits under C++ or Java, and for certain escape letters described below. Null, or a
    /// string shorter than two chars, returns false.
    /// </summary>
    public static bool IsChar(string value)
    {
        if (value == null)
        {
            return false;
        }
        if (value.Length < 2)
        {
            return false;
        }
        if (value[0] == '\'' && value[value.Length - 1] == '\'')
        {
            // && binds tighter than ||, so the backslash test applies only to the length-4 case.
            // Length 3 is a single char between quotes.
            if (value.Length == 3 || value.Length == 4 && value[1] == '\\')
            {
                return true;
            }

            /// <summary>Check escaped digit sequences.</summary>
            if (App.UsingCPlusPlus || App.UsingJava)
            {
                /// <summary>length 6: three digits</summary>
                if (value.Length == 6 && CharMethods.IsDigit(value[2]) && CharMethods.IsDigit(value[3]) && CharMethods.IsDigit(value[4]) && value[5] == '\'')
                {
                    return true;
                }

                /// <summary>length 5: two digits</summary>
                if (value.Length == 5 && CharMethods.IsDigit(value[2]) && CharMethods.IsDigit(value[3]) && value[4] == '\'')
                {
                    return true;
                }

                /// <summary>length 4: one digit</summary>
                if (value.Length == 4 && CharMethods.IsDigit(value[2]) && value[3] == '\'')
                {
                    return true;
                }
            }

            // For literals longer than four chars, only value[2] is inspected. 'u' is accepted in
            // every language, '0' in every language except C#, and 'x' or 'U' in every language
            // except Java. The chars after it are not checked.
            if (value.Length > 4)
            {
                if (value[2] == 'u') /// <summary>unicode escape, regardless of the number of hex chars.</summary>
                {
                    return true;
                }

                if (!App.UsingCS && value[2] == '0') /// <summary>this could be an octal escape</summary>
                {
                    return true;
                }

                if (!App.UsingJava)
                {
                    if (value[2] == 'x' || value[2] == 'U') /// <summary>this is a hex prefix</summary>
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Trims first, then accepts a three-char quoted string followed by c or C, as in "a"c. Under
    /// App.UsingVB it also accepts a bare three-char quoted string, four quotes with or without the
    /// suffix, and a quote, two backslashes and a quote, with or without the suffix. Null or
    /// whitespace-only input returns false.
    /// </summary>
    public static bool IsVBCharLiteral(string value)
    {
        if (value == null)
        {
            return false;
        }
        value = value.Trim();
        if (value.Length == 0)
        {
            return false;
        }

        /// <summary>Check for a one char string followed by the char suffix.</summary>
        if (value.Length == 4 && (value[value.Length - 1] == 'c' || value[value.Length - 1] == 'C') && IsString(value.Substring(0, 3)))
        {
            return true;
        }

        if (App.UsingVB)
        {
            // value.Length is 3 here, so Substring(0, 3) is the whole string and IsString decides
            // the result.
            if (value.Length == 3 && IsString(value.Substring(0, 3)))
            {
                return true;
            }
            if (value.Length == 5 && (value[value.Length - 1] == 'c' || value[value.Length - 1] == 'C') && value.Substring(0, 4) == "\"\"\"\"")
            {
                return true;
            }
            if (value.Length == 4 && value == "\"\"\"\"")
            {
                return true;
            }
            if (value.Length == 5 && (value[value.Length - 1] == 'c' || value[value.Length - 1] == 'C') && value.Substring(0, 4) == "\"\\\\\"")
            {
                return true;
            }
            if (value.Length == 4 && value == "\"\\\\\"")
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Null and empty return false. VB compares against true and false without regard to case.
    /// Python accepts the lowercase and capitalized spellings. All other languages accept only the
    /// lowercase words. The exact text is tested, so surrounding spaces make the result false.
    /// </summary>
    public static bool IsBool(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }

        if (App.UsingVB)
        {
            if (EqualsIgnoreCase(value, "true"))
            {
                return true;
            }
            if (EqualsIgnoreCase(value, "false"))
            {
                return true;
            }

            return false;
        }


        if (App.UsingPython)
        {
            if (value == "true" || value == "True")
            {
                return true;
            }
            if (value == "false" || value == "False")
            {
                return true;
            }

            return false;
        }

        if (value == "true")
        {
            return true;
        }
        if (value == "false")
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Example: "ab" with its quotes gives true. "a" + "b" gives false because IndexOfDoubleQuote
    /// finds the closing quote at index 2, not at the last index. A lone quote char gives false
    /// because the search starts after index 0 and returns -1.
    /// </summary>
    public static bool IsString(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }

        /// <summary>The string must start with a '"' and its closing '"' must be the last character.</summary>
        return value[0] == '"' && value[value.Length - 1] == '"' && IndexOfDoubleQuote(value, 0) == value.Length - 1;
    }


    /// <summary>
    /// Recursive check. A value quoted at both ends is split on '+' outside literals and brackets,
    /// and every trimmed part must itself be a literal, so concatenations of literals pass.
    /// App.AbortRequested ends the check with false. A single part is then checked for stray inner
    /// quotes: VB needs each inner quote to be doubled, and other languages need a preceding
    /// backslash.
    /// </summary>
    public static bool IsStringLiteral(string value)
    {
        if (value == null || value.Length == 0)
        {
            return false;
        }
        if (value[0] == '"' && value[value.Length - 1] == '"')
        {
            if (value.Length > 2)
            {
                // Quoted '+' chars are protected by the split, so "a+b" with its quotes stays one
                // part and goes on to the inner-quote check instead of recursing.
                string[] tempStringArray6 = SplitWithQuoteProtection(value, '+');
                if (tempStringArray6.Length > 1)
                {
                    foreach (string s in tempStringArray6)
                    {
                        if (App.AbortRequested)
                        {
                            return false;
                        }
                        if (!IsStringLiteral(s.Trim()))
                        {
                            return false;
                        }
                    }
                    return true;
                }

                /// <summary>Check for the empty string written as a doubled quote.</summary>
                if (App.UsingVB && value == "\"\"\"\"")
                {
                    return true;
                }

                /// <summary>Make sure this doesn't have internal quotes.</summary>
                var val = value.Substring(1, value.Length - 2);
                // pos starts at -1 so that the first search covers index 0 of val, the text
                // between the outer quotes.
                int pos = -1;
                while ((pos = (val.IndexOf('"', pos + 1))) > -1)
                {
                    if (App.UsingVB)
                    {
                        /// <summary>A doubled quote represents " within a string.</summary>
                        if (pos < val.Length - 1)
                        {
                            // The next char must also be a quote. pos++ moves past the pair so its
                            // second quote is not tested again.
                            if (val[pos + 1] == '"')
                            {
                                pos++; /// skip the next " because we know it is part of an "" sequence.
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else if (pos > 0 && val[pos - 1] != '\\')
                    {
                        return false; /// a " was found inside the string without a preceding \ which means they are unbalanced.
                    }
                }
                return true;
            }
            return true; /// This is an empty string literal.
        }
        return false;
    }


    /// <summary>
    /// Removes at most one trailing occurrence, so a;; with ';' becomes a;. An empty value is
    /// returned unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string RemoveTrailingChar(string value, char charToRemove)
    {
        if (value.Length > 0)
        {
            if (value[value.Length - 1] == charToRemove)
                value = value.Remove(value.Length - 1, 1);
        }
        return value;
    }


    /// <summary>
    /// Upper-cases only the first char, using char.ToUpper, which follows the current culture. Null
    /// and empty are returned as they are.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string ToUpperFirstChar(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        if (value.Length == 1)
        {
            return value.ToUpper();
        }
        return char.ToUpper(value[0]) + value.Substring(1);
    }


    /// <summary>
    /// Lower-cases only the first char, using the current culture. Null and empty are returned as
    /// they are.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string ToLowerFirstChar(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        if (value.Length == 1)
        {
            return value.ToLower();
        }
        return char.ToLower(value[0]) + value.Substring(1);
    }


    /// <summary>
    /// Returns true as soon as any char of value is missing from expectedChars; an empty value
    /// returns false. Example: 12a checked against the ten digits gives true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool HasUnexpectedChars(string value, string expectedChars)
    {
        for (var i = 0; i < value.Length; i++)
        {
            if (expectedChars.IndexOf(value[i]) == -1)
                return true;
        }
        return false;
    }


    /// <summary>Removes every character that is not one of the expected characters.</summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string RemoveUnexpectedChars(string value, string expectedChars)
    {
        // Walks from the end so that removing a char does not shift the indices still to be
        // visited. Each Remove builds a new string. Example: 1a2b with expectedChars 12 becomes
        // 12.
        string newString = value;
        for (var i = newString.Length - 1; i > -1; i--)
        {
            if (expectedChars.IndexOf(newString[i]) == -1)
                newString = newString.Remove(i, 1);
        }

        return newString;
    }


    /// <summary>
    /// Returns the string literal that opens value, quotes included, skipping VB doubled quotes or
    /// backslash-escaped quotes. A value that does not start with a quote returns just its first
    /// char, and one with no closing quote returns the whole value. value must be non-empty because
    /// value[0] is read first. Example: "ab" + c returns "ab" with its quotes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetStringOpeningBoundary(string value)
    {
        if (value[0] != '"')
        {
            return value[0].ToString();
        }
        int pos = 0;
        if (App.CodeIsVB)
        {
            while ((pos = value.IndexOf('"', pos + 1)) > -1)
            {
                /// <summary>A doubled quote represents " within a string.</summary>
                if (pos < value.Length - 1 && value[pos + 1] == '"')
                {
                    pos++; /// skip the next " because we know it is part of an "" sequence.
                    continue;
                }
                else
                {
                    return value.Substring(0, pos + 1);
                }
            }
        }
        else
        {
            while ((pos = value.IndexOf('"', pos + 1)) > -1)
            {
                if (!IsEscapeCharacter(value, pos))
                {
                    return value.Substring(0, pos + 1);
                }
            }
        }

        return value;
    }


    /// <summary>
    /// Returns the line at lineIndex with its trailing '\r' chars removed and with whatever
    /// CommentMethods.LineHasComments strips through its ref parameter; the comment text itself is
    /// discarded. An index at or past the end, or any exception raised along the way, gives an
    /// empty string.
    /// </summary>
    public static string GetLineWithoutCommentFromList(List<string> codeLines, int lineIndex)
    {
        try
        {
            if (lineIndex < codeLines.Count)
            {
                string line = codeLines[lineIndex].TrimEnd('\r');
                string comment;
                CommentMethods.LineHasComments(ref line, out comment);
                return line;
            }
        }
        catch
        {
        }

        return "";
    }


    /// <summary>
    /// Uses the same odd-run backslash count as IsPrecededByEscape, without the index guard; at
    /// index 0 the loop runs zero times and returns false. The quote search and boundary methods
    /// use it to tell an escaped quote from a real one.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool IsEscapeCharacter(string value, int index)
    {
        /// <summary>Counts back to find out if c is found inside an escape sequence like "\\"."</summary>

        bool count = false;
        for (int i = index - 1; i > -1; i--)
        {
            if (value[i] != '\\')
                break;
            else
                count = !count;
        }

        return count;
    }


    /// <summary>
    /// Walks back from the final quote to the quote that opens the last literal and returns the
    /// text from there to the end, so x = "ab" returns "ab" with its quotes. A value not ending in
    /// a quote returns an empty string. A value whose only quote is its last char returns the whole
    /// value, because LastIndexOf then finds nothing. value must be non-empty.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetStringClosingBoundary(string value)
    {
        if (value[value.Length - 1] != '"')
        {
            return "";
        }
        int pos = value.Length - 1;
        if (App.CodeIsVB)
        {
            while ((pos = value.LastIndexOf('"', pos - 1)) > -1)
            {
                /// <summary>A doubled quote represents " within a string.</summary>
                if (pos > 0 && value[pos - 1] == '"')
                {
                    // A quote preceded by another quote is half of a VB doubled pair. pos-- moves
                    // onto the first quote of the pair, so the next LastIndexOf starts left of
                    // both.
                    pos--; /// skip the previous " because we know it is part of an "" sequence.
                    continue;
                }
                else
                {
                    return value.Substring(pos);
                }
            }
        }
        else
        {
            while ((pos = value.LastIndexOf('"', pos - 1)) > -1)
            {
                // A quote preceded by an odd run of backslashes is escaped, so the backward search
                // continues to its left.
                if (!IsEscapeCharacter(value, pos))
                {
                    return value.Substring(pos);
                }
            }
        }

        return value;
    }


    /// <summary>
    /// Searches backward, strictly before startIndex, for a quote that is not part of a VB doubled
    /// pair and not backslash-escaped. When no quote qualifies it returns 0, the same value as a
    /// quote found at index 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int LastIndexOfDoubleQuote(string value, int startIndex)
    {
        int pos = startIndex;
        if (App.CodeIsVB)
        {
            while ((pos = value.LastIndexOf('"', pos - 1)) > -1)
            {
                /// <summary>A doubled quote represents " within a string.</summary>
                if (pos > 0 && value[pos - 1] == '"')
                {
                    pos--; /// skip the previous " because we know it is part of an "" sequence.
                    continue;
                }
                else
                {
                    return pos;
                }
            }
        }
        else
        {
            while ((pos = (value.LastIndexOf('"', pos - 1))) > -1)
            {
                if (IsEscapeCharacter(value, pos))
                {
                    pos--;
                }
                else
                {
                    return pos;
                }
            }
        }

        return 0;
    }


    /// <summary>
    /// Replaces length chars at index with newValue. If the span runs past the end, value is
    /// returned unchanged. Example: abcdef, 2, 2, X gives abXef.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string ReplaceAtIndex(string value, int index, int length, string newValue)
    {
        if (index + length > value.Length)
        {
            return value;
        }
        return value.Remove(index, length).Insert(index, newValue);
    }


    /// <summary>
    /// Each later search resumes at index + newValue.Length, so text just inserted is not searched
    /// again; replacing a with aa therefore stops instead of growing forever. Matching follows
    /// SearchForFirstInstanceOfString, so literal skipping applies, and word-break rules apply
    /// unless ignoreWordBreak is set.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string SearchAndReplace(string value, string searchValue, string newValue, bool replaceMultiple, bool ignoreWordBreak = false, bool useOrdinalComparison = true)
    {
        /// <summary>NOTE: Matches inside string and char literals are skipped.</summary>
        int index = SearchForFirstInstanceOfString(value, searchValue, 0, ignoreWordBreak, useOrdinalComparison);
        if (index > -1)
        {
            if (replaceMultiple)
            {
                do
                {
                    value = value.Remove(index, searchValue.Length).Insert(index, newValue);
                    index = SearchForFirstInstanceOfString(value, searchValue, index + newValue.Length, ignoreWordBreak, useOrdinalComparison);
                }
                while (index > -1);
                return value;
            }
            else
            {
                return value.Remove(index, searchValue.Length).Insert(index, newValue);
            }
        }

        return value;
    }


    /// <summary>
    /// Same replace loop as SearchAndReplace, but matches come from
    /// SearchForFirstInstanceOfIdentifier. Occurrences after '.', and after '::' or '-&gt;' in C++,
    /// are left alone.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string SearchAndReplaceIdentifier(string value, string searchValue, string newValue, bool replaceMultiple, bool useOrdinalComparison = true)
    {
        int index = SearchForFirstInstanceOfIdentifier(value, searchValue, 0, useOrdinalComparison);
        if (index > -1)
        {
            if (replaceMultiple)
            {
                do
                {
                    value = value.Remove(index, searchValue.Length).Insert(index, newValue);
                    index = SearchForFirstInstanceOfIdentifier(value, searchValue, index + newValue.Length, useOrdinalComparison);
                }
                while (index > -1);
                return value;
            }
            else
            {
                return value.Remove(index, searchValue.Length).Insert(index, newValue);
            }
        }

        return value;
    }


    /// <summary>
    /// Same replace loop, but matches come from SearchForFirstInstanceIncludingLiterals, which does
    /// not skip matches inside string or char literals. Both flags must be passed explicitly.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string SearchAndReplaceIncludingLiterals(string value, string searchValue, string newValue, bool replaceMultiple, bool ignoreWordBreak, bool useOrdinalComparison)
    {
        int index = SearchForFirstInstanceIncludingLiterals(value, searchValue, 0, ignoreWordBreak, useOrdinalComparison);
        if (index > -1)
        {
            if (replaceMultiple)
            {
                do
                {
                    value = value.Remove(index, searchValue.Length).Insert(index, newValue);
                    index = SearchForFirstInstanceIncludingLiterals(value, searchValue, index + newValue.Length, ignoreWordBreak, useOrdinalComparison);
                }
                while (index > -1);
                return value;
            }
            else
            {
                return value.Remove(index, searchValue.Length).Insert(index, newValue);
            }
        }

        return value;
    }


    /// <summary>
    /// Splits value on splitChar outside string and char literals, outside (), [] and {}, and
    /// outside &lt;&gt; pairs unless includeWordBreakChars is set. Pieces keep their spaces. An
    /// empty value gives an empty array, and a value without splitChar gives a one-element array.
    /// Example with ',': a,"x,y",b yields a, "x,y" and b, because the quote at index 2 makes pos
    /// jump to the closing quote at index 6.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string[] SplitWithQuoteProtection(string value, char splitChar, bool includeWordBreakChars = false)
    {
        if (value.Length == 0)
        {
            return new string[] { };
        }
        if (value.IndexOf(splitChar) == -1)
        {
            return new string[] {value};
        }

        List<string> stringList = null;
        bool createList = false;

        /// <summary>CACHING: This means we are splitting the words of a parameter list (because no word break chars are used.)</summary>
        string[] ss;
        // Comma splits without includeWordBreakChars are cached by input string. A copy is
        // returned so that a caller who edits its array cannot change the cached one.
        if (splitChar == ',' && !includeWordBreakChars && StringMethods.StringTokenArrayDictionary.TryGetValue(value, out ss))
        {
            string[] splitTokens1 = new string[ss.Length];
            ss.CopyTo(splitTokens1, 0);
            return splitTokens1;
        }

        /// <summary>Quotes and opening braces are included in the search so that their contents are not split.</summary>
        char[] wordBreaks;
        if (splitChar == ',')
        {
            wordBreaks = StringMethods.WordBreakChars_SplitWithQuoteProtection_1;
        }
        else if (splitChar == ';')
        {
            wordBreaks = StringMethods.WordBreakChars_SplitWithQuoteProtection_2;
        }
        else if (splitChar == '.')
        {
            wordBreaks = StringMethods.WordBreakChars_SplitWithQuoteProtection_3;
        }
        else if (splitChar == '+')
        {
            wordBreaks = StringMethods.WordBreakChars_SplitWithQuoteProtection_4;
        }
        else if (splitChar == ' ')
        {
            wordBreaks = StringMethods.WordBreakChars_SplitWithQuoteProtection_5;
        }
        else
        {
            // Any other split char gets a fresh array with the same protective chars, including
            // the single quote whatever the language. Results for it are not cached.
            wordBreaks = new char[] {splitChar, '<', '[', '{', '(', '"', '\''};
        }


        int numBegin = 0;
        int pos = -1;
        // The first condition keeps IndexOfAny from being started past the last index after a jump
        // to a closing quote or brace.
        while (pos + 1 < value.Length && (pos = value.IndexOfAny(wordBreaks, pos + 1)) > -1) /// stop looking and return if the search goes outside the string.
        {
            /// <summary>protect special characters inside of string and char literals</summary>
            if (value[pos] == '\'')
            {
                // Jumps to the closing quote of a char literal. When IndexOfSingleQuote does not
                // recognize the literal shape it returns -1 and the loop ends, so everything from
                // numBegin becomes the last piece.
                pos = StringMethods.IndexOfSingleQuote(value, pos);
                if (pos != -1)
                {
                    continue;
                }

                break;
            }

            if (value[pos] == '"')
            {
                // String literals work the same way: pos moves to the closing quote found by
                // IndexOfDoubleQuote, and an unclosed string ends the splitting.
                pos = StringMethods.IndexOfDoubleQuote(value, pos);
                if (pos != -1)
                {
                    continue;
                }

                break;
            }

            if (value[pos] == '<')
            {
                // With includeWordBreakChars set, '<' is neither jumped over nor split on, and the
                // search simply continues past it. If GetClosingAngleBrace returns -1, the '<' is
                // also just passed.
                if (!includeWordBreakChars)
                {
                    int angleBraceEnd = -1;
                    angleBraceEnd = BraceMethods.GetClosingAngleBrace(value, pos);
                    if (angleBraceEnd != -1)
                    {
                        pos = angleBraceEnd;
                    }
                }
                continue;
            }
            else if (value[pos] == '(' || value[pos] == '[' || value[pos] == '{')
            {
                // pos moves to the index GetClosingBrace returns. A result of -1 ends the loop and
                // leaves the rest as the final piece.
                pos = BraceMethods.GetClosingBrace(value, pos);
                if (pos != -1)
                {
                    continue;
                }
                break;
            }

            string temp = value.Substring(numBegin, pos - numBegin); /// Do not use .Trim() because some split values rely on the spaces. I.e. struct names.
            // The list is created lazily. Inputs whose split chars all lie inside protected
            // regions therefore return a one-element array without allocating it.
            if (!createList)
            {
                stringList = new List<string>();
                createList = true;
            }
            stringList.Add(temp); /// add the value
            numBegin = pos + 1; /// increment past the next value
        }

        string[] splitTokens;
        if (createList)
        {
            // The text after the last separator becomes the final piece. It is empty when value
            // ends in splitChar, so a, gives a and an empty string.
            stringList.Add(value.Substring(numBegin));
            splitTokens = stringList.ToArray();
        }
        else
        {
            splitTokens = new string[] {value};
        }

        /// <summary>CACHING: This means we are splitting the words of a parameter list (because no word break chars are used.)</summary>
        if (splitChar == ',' && !includeWordBreakChars)
        {
            string[] cache = new string[splitTokens.Length];
            splitTokens.CopyTo(cache, 0);
            // The key is known to be absent because the lookup above missed, so Add does not meet
            // a duplicate. A separate copy is stored so that the returned array stays the caller's
            // own.
            StringMethods.StringTokenArrayDictionary.Add(value, cache);
        }

        return splitTokens;
    }


    /// <summary>
    /// Finds the first searchValue at or after startIndex that lies outside string literals and,
    /// except under App.CodeIsVB, outside char literals. The quote IndexOf tests before each
    /// literal check skip the costlier scan when no quote occurs before the match. A negative
    /// startIndex, a null char search value or a startIndex past the end returns -1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int SearchForFirstInstanceOfString(string value, char searchValue, int startIndex = 0)
    {
        /// <summary>NOTE: Matches inside string and char literals are skipped.</summary>
        if (startIndex < 0 || searchValue == 0)
        {
            return -1;
        }
        if (value.Length < startIndex + 1)
        {
            return -1;
        }

        var indexFound = value.IndexOf(searchValue, startIndex);
        if (indexFound == -1)
        {
            return -1;
        }

        while (true)
        {
            /// <summary>NOTE: This block of code was added to protect any special characters that are inside string and char literals.</summary>
            if (value.IndexOf('"', 0, indexFound) > -1 && IsInString(value, indexFound))
            {
                /// <summary>special characters were found inside a string</summary>
            }
            else if (!App.CodeIsVB && value.IndexOf('\'', 0, indexFound) > -1 && IsInChar(value, indexFound))
            {
                /// <summary>special characters were found inside of a char</summary>
            }
            else
            {
                return indexFound;
            }

            if (value.Length < indexFound + 1 )
            {
                return -1;
            }

            // Resumes one past the rejected match so that the next occurrence can be tested.
            indexFound = value.IndexOf(searchValue, indexFound + 1);
            if (indexFound == -1)
            {
                return -1;
            }
        }
    }


    /// <summary>
    /// Finds the first whole-word match at or after startIndex, using ordinal or ordinal
    /// ignore-case comparison, that lies outside literals. A rejected candidate resumes at
    /// indexFound + searchValue.Length, so overlapping matches are not tried. Example: in aaa, a
    /// search for aa rejects index 0 for its word break; with only one char left after it, the
    /// method returns -1.
    /// </summary>
    public static int SearchForFirstInstanceOfString(string value, string searchValue, int startIndex = 0, bool ignoreWordBreak = false, bool useOrdinalComparison = true)
    {
        /// <summary>NOTE: With useOrdinalComparison set to false the search is case-insensitive.</summary>
        /// <summary>NOTE: This method checks for word breaks unless ignoreWordBreak is set.</summary>
        /// <summary>Matches inside string and char literals are skipped.</summary>
        if (startIndex < 0 || searchValue.Length == 0)
        {
            return -1;
        }
        if (value.Length < startIndex + searchValue.Length)
        {
            return -1;
        }

        int indexFound;

        if (useOrdinalComparison)
        {
            indexFound = value.IndexOf(searchValue, startIndex, StringComparison.Ordinal);
        }
        else
        {
            indexFound = value.IndexOf(searchValue, startIndex, StringComparison.OrdinalIgnoreCase);
        }

        if (indexFound == -1)
        {
            return -1;
        }

        while (true)
        {
            if (ignoreWordBreak || IsWordBreak(value, searchValue, indexFound))
            {
                /// <summary>found a valid instance of the search value.</summary>
                /// <summary>NOTE: This block of code was added to protect any special characters that are inside string and char literals.</summary>
                if (value.IndexOf('"', 0, indexFound) > -1 && IsInString(value, indexFound))
                {
                    /// <summary>special characters were found inside a string</summary>
                }
                else if (!App.CodeIsVB && value.IndexOf('\'', 0, indexFound) > -1 && IsInChar(value, indexFound))
                {
                    /// <summary>special characters were found inside of a char</summary>
                }
                else
                {
                    return indexFound;
                }
            }

            /// <summary>continue searching for another instance of the search value.</summary>
            int index = indexFound + searchValue.Length;
            // Stops when fewer chars remain than searchValue needs, since IndexOf could not match
            // there.
            if (value.Length < index + searchValue.Length)
            {
                return -1;
            }

            if (useOrdinalComparison)
            {
                indexFound = value.IndexOf(searchValue, index, StringComparison.Ordinal);
            }
            else
            {
                indexFound = value.IndexOf(searchValue, index, StringComparison.OrdinalIgnoreCase);
            }
            if (indexFound == -1)
            {
                return -1;
            }
        }
    }


    /// <summary>
    /// The '.' test comes before IsWordBreak because '.' is itself a word-break char. Without it,
    /// x.foo would pass as a word match for foo.
    /// </summary>
    public static int SearchForFirstInstanceOfIdentifier(string value, string searchValue, int startIndex = 0, bool useOrdinalComparison = true)
    {
        /// <summary>NOTE: Like SearchForFirstInstanceOfString, but matches preceded by '.' (and by '::' or '->' in C++) are skipped.</summary>
        if (startIndex < 0 || searchValue.Length == 0)
        {
            return -1;
        }
        if (value.Length < startIndex + searchValue.Length)
        {
            return -1;
        }

        int indexFound;

        if (useOrdinalComparison)
        {
            indexFound = value.IndexOf(searchValue, startIndex, StringComparison.Ordinal);
        }
        else
        {
            indexFound = value.IndexOf(searchValue, startIndex, StringComparison.OrdinalIgnoreCase);
        }

        if (indexFound == -1)
        {
            return -1;
        }

        while (true)
        {
            if (indexFound > 0 && value[indexFound - 1] == '.')
            {
                /// <summary>member access</summary>
            }
            else if (IsWordBreak(value, searchValue, indexFound))
            {
                if (value.IndexOf('"', 0, indexFound) > -1 && IsInString(value, indexFound))
                {
                    /// <summary>special characters were found inside a string</summary>
                }
                else if (!App.CodeIsVB && value.IndexOf('\'', 0, indexFound) > -1 && IsInChar(value, indexFound))
                {
                    /// <summary>special characters were found inside of a char</summary>
                }
                else if (App.CodeIsCPlusPlus && indexFound > 1 && ((value[indexFound - 2] == ':' && value[indexFound - 1] == ':') || (value[indexFound - 2] == '-' && value[indexFound - 1] == '>')))
                {
                    /// <summary>qualified or member access</summary>
                }
                else
                {
                    return indexFound;
                }
            }

            /// <summary>continue searching for another instance of the search value.</summary>
            int index = indexFound + searchValue.Length;
            if (value.Length < index + searchValue.Length)
            {
                return -1;
            }

            if (useOrdinalComparison)
            {
                indexFound = value.IndexOf(searchValue, index, StringComparison.Ordinal);
            }
            else
            {
                indexFound = value.IndexOf(searchValue, index, StringComparison.OrdinalIgnoreCase);
            }
            if (indexFound == -1)
            {
                return -1;
            }
        }
    }


    /// <summary>
    /// Private helper for SearchAndReplaceIncludingLiterals. It uses the same search and resume
    /// rule as SearchForFirstInstanceOfString but has no literal test, so matches inside quotes are
    /// returned too.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    private static int SearchForFirstInstanceIncludingLiterals(string value, string searchValue, int startIndex, bool ignoreWordBreak, bool useOrdinalComparison)
    {
        if (startIndex < 0 || searchValue.Length == 0)
        {
            return -1;
        }
        if (value.Length < startIndex + searchValue.Length)
        {
            return -1;
        }

        int indexFound;

        if (useOrdinalComparison)
        {
            indexFound = value.IndexOf(searchValue, startIndex, StringComparison.Ordinal);
        }
        else
        {
            indexFound = value.IndexOf(searchValue, startIndex, StringComparison.OrdinalIgnoreCase);
        }

        if (indexFound == -1)
        {
            return -1;
        }

        while (true)
        {
            if (ignoreWordBreak || IsWordBreak(value, searchValue, indexFound))
            {
                return indexFound;
            }

            int index = indexFound + searchValue.Length;
            if (value.Length < index + searchValue.Length)
            {
                return -1;
            }

            if (useOrdinalComparison)
            {
                indexFound = value.IndexOf(searchValue, index, StringComparison.Ordinal);
            }
            else
            {
                indexFound = value.IndexOf(searchValue, index, StringComparison.OrdinalIgnoreCase);
            }
            if (indexFound == -1)
            {
                return -1;
            }
        }
    }


    /// <summary>
    /// Collapses each run of two or more spaces to a single space, outside string literals and only
    /// before the first CR_LF. Trailing spaces are trimmed first, and the search starts after the
    /// leading spaces so indentation is kept. Example: a, four spaces, b becomes a, one space, b,
    /// because each removal deletes one space and the next search restarts at the same pos.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static void EliminateDoubleSpacesOutsideQuotes(ref string value)
    {
        value = value.TrimEnd(' ');
        if (value.Length == 0)
        {
            return;
        }
        // Count of leading spaces. The scan starts there, so the indent is not collapsed.
        int numSpacesLeft = value.Length - value.TrimStart(' ').Length;
        /// <summary>NOTE: Only eliminate double spaces before the first line break.</summary>
        int posComment = value.IndexOf(CR_LF, StringComparison.Ordinal);

        int pos = numSpacesLeft;
        while ((pos = value.IndexOf("  ", pos, StringComparison.Ordinal)) > -1)
        {
            // Runs that begin after the first CR_LF are left as they are.
            if (posComment > -1 && pos > posComment)
            {
                break;
            }

            // Inside a string the run is kept and pos moves on by one char. Each step re-runs
            // IsInString from the start of value.
            if (IsInString(value, pos))
            {
                pos++;
            }
            else
            {
                value = value.Remove(pos, 1);
            }
        }
    }


    /// <summary>
    /// Backward counterpart of the char SearchForFirstInstanceOfString. A startIndex of -1 starts
    /// at the last char, and other negative values return -1. A candidate rejected because it is
    /// inside a string, or inside a char literal outside VB, makes the search resume one char to
    /// its left. A rejected candidate at index 0 ends the search with -1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int SearchForLastInstanceOfString(string value, char searchValue, int startIndex = -1)
    {
        /// <summary>NOTE: The default parameter for startIndex means</summary>
        /// <summary>the search starts at the end of the string.</summary>

        if (startIndex == -1)
        {
            startIndex = value.Length - 1;
        }
        else if (startIndex < 0)
        {
            return -1;
        }

        if (searchValue == 0)
        {
            return -1;
        }
        if (value.Length < startIndex)
        {
            return -1;
        }

        int indexFound = value.LastIndexOf(searchValue, startIndex);
        if (indexFound == -1)
        {
            return -1;
        }

        while (true)
        {
            /// <summary>NOTE: This block of code was added to protect any special characters that are inside string and char literals.</summary>
            if (value.IndexOf('"', 0, indexFound) > -1 && IsInString(value, indexFound))
            {
                /// <summary>special characters were found inside a string</summary>
            }
            else if (!App.CodeIsVB && value.IndexOf('\'', 0, indexFound) > -1 && IsInChar(value, indexFound))
            {
                /// <summary>special characters were found inside of a char</summary>
            }
            else
            {
                return indexFound;
            }

            if (indexFound <= 0)
            {
                break;
            }

            indexFound = value.LastIndexOf(searchValue, indexFound - 1);
            if (indexFound == -1)
            {
                return -1;
            }
        }

        return -1;
    }


    /// <summary>
    /// Backward whole-word search outside literals. LastIndexOf with a startIndex only finds
    /// matches that end at or before startIndex, which is why a startIndex below searchValue.Length
    /// - 1 returns -1 at once. After a rejection, the next search ends at indexFound - 1, so
    /// matches overlapping the rejected one are not tried.
    /// </summary>
    public static int SearchForLastInstanceOfString(string value, string searchValue, int startIndex = -1, bool useOrdinalComparison = true)
    {
        /// <summary>NOTE: With useOrdinalComparison set to false the search is case-insensitive.</summary>
        /// <summary>NOTE: This method checks for word breaks.</summary>
        /// <summary>Matches inside string and char literals are skipped.</summary>
        if (startIndex == -1)
        {
            startIndex = value.Length - 1;
        }
        else if (startIndex < 0)
        {
            return -1;
        }
        if (searchValue.Length == 0)
        {
            return -1;
        }
        if (startIndex < searchValue.Length - 1)
        {
            return -1;
        }
        if (value.Length < startIndex)
        {
            return -1;
        }

        int indexFound;
        if (useOrdinalComparison)
        {
            indexFound = value.LastIndexOf(searchValue, startIndex, StringComparison.Ordinal);
        }
        else
        {
            indexFound = value.LastIndexOf(searchValue, startIndex, StringComparison.OrdinalIgnoreCase);
        }
        if (indexFound == -1)
        {
            return -1;
        }

        while (true)
        {
            /// <summary>Found a valid instance of the find value.</summary>
            if (IsWordBreak(value, searchValue, indexFound))
            {
                /// <summary>NOTE: This block of code was added to protect any special characters that are inside string and char literals.</summary>
                if (value.IndexOf('"', 0, indexFound) > -1 && IsInString(value, indexFound))
                {
                    /// <summary>special characters were found inside a string</summary>
                }
                else if (!App.CodeIsVB && value.IndexOf('\'', 0, indexFound) > -1 && IsInChar(value, indexFound))
                {
                    /// <summary>special characters were found inside of a char</summary>
                }
                else
                {
                    return indexFound;
                }
            }

            /// <summary>Continue searching for another instance of the search value.</summary>
            if (indexFound <= 0)
            {
                break;
            }
            int index = indexFound - 1;
            if (index < searchValue.Length - 1)
            {
                return -1;
            }
            if (value.Length < index)
            {
                return -1;
            }

            if (useOrdinalComparison)
            {
                indexFound = value.LastIndexOf(searchValue, index, StringComparison.Ordinal);
            }
            else
            {
                indexFound = value.LastIndexOf(searchValue, index, StringComparison.OrdinalIgnoreCase);
            }

            if (indexFound == -1)
            {
                return -1;
            }
        }

        return -1;
    }


    /// <summary>
    /// Backward version of SearchForFirstInstanceOfIdentifier, with the same start rules as
    /// SearchForLastInstanceOfString. The '.' test again comes before IsWordBreak because '.'
    /// counts as a word break.
    /// </summary>
    public static int SearchForLastInstanceOfIdentifier(string value, string searchValue, int startIndex = -1, bool useOrdinalComparison = true)
    {
        /// <summary>NOTE: Like SearchForLastInstanceOfString, but matches preceded by '.' (and by '::' or '->' in C++) are skipped.</summary>
        if (startIndex == -1)
        {
            startIndex = value.Length - 1;
        }
        else if (startIndex < 0)
        {
            return -1;
        }
        if (searchValue.Length == 0)
        {
            return -1;
        }
        if (startIndex < searchValue.Length - 1)
        {
            return -1;
        }
        if (value.Length < startIndex)
        {
            return -1;
        }

        int indexFound;
        if (useOrdinalComparison)
        {
            indexFound = value.LastIndexOf(searchValue, startIndex, StringComparison.Ordinal);
        }
        else
        {
            indexFound = value.LastIndexOf(searchValue, startIndex, StringComparison.OrdinalIgnoreCase);
        }
        if (indexFound == -1)
        {
            return -1;
        }

        while (true)
        {
            /// <summary>Found a valid instance of the finding value.</summary>
            if (indexFound > 0 && value[indexFound - 1] == '.') /// this is a member access
            {
                /// <summary>member access</summary>
            }
            else if (IsWordBreak(value, searchValue, indexFound))
            {
                /// <summary>NOTE: This block of code was added to protect any special characters that are inside string and char literals.</summary>
                if (value.IndexOf('"', 0, indexFound) > -1 && IsInString(value, indexFound))
                {
                    /// <summary>special characters were found inside a string</summary>
                }
                else if (!App.CodeIsVB && value.IndexOf('\'', 0, indexFound) > -1 && IsInChar(value, indexFound))
                {
                    /// <summary>special characters were found inside of a char</summary>
                }
                else if (App.CodeIsCPlusPlus && indexFound > 1 && ((value[indexFound - 2] == ':' && value[indexFound - 1] == ':') || (value[indexFound - 2] == '-' && value[indexFound - 1] == '>')))
                {
                }
                else
                {
                    return indexFound;
                }
            }

            /// <summary>Continue searching for another instance of the search value.</summary>

            if (indexFound <= 0)
            {
                break;
            }

            int index = indexFound - 1;
            if (index < searchValue.Length - 1)
            {
                return -1;
            }
            if (value.Length < index)
            {
                return -1;
            }

            if (useOrdinalComparison)
            {
                indexFound = value.LastIndexOf(searchValue, index, StringComparison.Ordinal);
            }
            else
            {
                indexFound = value.LastIndexOf(searchValue, index, StringComparison.OrdinalIgnoreCase);
            }

            if (indexFound == -1)
            {
                return -1;
            }
        }

        return -1;
    }


    /// <summary>
    /// Decides from the neighbouring chars whether pos sits inside a char literal; pos must have a
    /// char on each side. Three shapes are recognized: pos is a backslash right after a single
    /// quote, pos is the char after such a backslash, or pos has a single quote on both sides.
    /// Example: in c = '\n'; the pos of n has a backslash before it, a quote two chars back and a
    /// quote after it, so the result is true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool IsInChar(string value, int pos)
    {
        /// <summary>'\\' is a valid char containing a \ after the 1st ' so we add 3.</summary>
        /// <summary>'x' is a valid char containing a letter or digit after the 1st ' so we add 2.</summary>

        if (pos - 1 > -1 && pos + 1 < value.Length)
        {
            if (value[pos] == '\\')
            {
                if (value[pos - 1] == '\'')
                {
                    // A hex, '0' or unicode prefix after the backslash is accepted once three more
                    // chars exist, without locating the closing quote.
                    if (pos + 3 < value.Length)
                    {
                        if (value[pos + 1] == 'x' || value[pos + 1] == '0' || value[pos + 1] == 'u' || value[pos + 1] == 'U')
                        {
                            return true;
                        }
                    }

                    /// <summary>Escaped digit sequences.</summary>
                    if (App.UsingCPlusPlus || App.UsingJava)
                    {
                        /// <summary>three digits</summary>
                        if (pos + 4 < value.Length && CharMethods.IsDigit(value[pos + 1]) && CharMethods.IsDigit(value[pos + 2]) && CharMethods.IsDigit(value[pos + 3]) && value[pos + 4] == '\'')
                        {
                            return true;
                        }

                        /// <summary>two digits</summary>
                        if (pos + 3 < value.Length && CharMethods.IsDigit(value[pos + 1]) && CharMethods.IsDigit(value[pos + 2]) && value[pos + 3] == '\'')
                        {
                            return true;
                        }

                        /// <summary>one digit</summary>
                        if (pos + 2 < value.Length && CharMethods.IsDigit(value[pos + 1]) && value[pos + 2] == '\'')
                        {
                            return true;
                        }
                    }

                    if (pos + 2 < value.Length && value[pos + 2] == '\'')
                    {
                        return true;
                    }
                }
            }
            else if (value[pos - 1] == '\\')
            {
                if (pos - 2 > -1 && value[pos - 2] == '\'')
                {
                    if (pos + 2 < value.Length)
                    {
                        if (value[pos] == 'x' || value[pos] == '0' || value[pos] == 'u' || value[pos] == 'U')
                        {
                            return true;
                        }
                    }

                    if (value[pos + 1] == '\'')
                    {
                        return true;
                    }
                }
            }
            else if (value[pos - 1] == '\'' && value[pos + 1] == '\'')
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Counts the unescaped double quotes before pos, toggling t for each; an odd count means pos
    /// is inside a string. A quote flanked by single quotes is a char literal and is not counted.
    /// VB doubled quotes toggle twice and leave the state unchanged. Example: in s = "a b" + c, 'b'
    /// follows one quote and gives true, while 'c' follows two and gives false.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool IsInString(string value, int pos)
    {
        if (value.IndexOf('"', 0, pos) > -1)
        {
            bool t = false;
            int i = -1;
            while ((i = (value.IndexOf('"', i + 1))) > -1 && i < pos)
            {
                if (!IsEscapeCharacter(value, i))
                {
                    if (i > 0 && i < value.Length - 1 && value[i - 1] == '\'' && value[i + 1] == '\'')
                    {
                        /// <summary>a '"' char literal</summary>
                    }
                    else
                    {
                        t = !t;
                    }
                }
            }

            return t;
        }
        return false;
    }


    /// <summary>
    /// Counts only quotes after searchStart; the first index examined is searchStart + 1, so pass
    /// -1 to start at index 0. The result can be negated. There is no early exit, so with no quotes
    /// before pos it returns false, or true when returnInverseResults is set.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool IsInString(string value, int pos, int searchStart, bool returnInverseResults)
    {
        bool t = false;
        int i = searchStart;
        while ((i = (value.IndexOf('"', i + 1))) > -1 && i < pos)
        {
            if (!IsEscapeCharacter(value, i))
            {
                if (i > 0 && i < value.Length - 1 && value[i - 1] == '\'' && value[i + 1] == '\'')
                {
                    /// <summary>a '"' char literal</summary>
                }
                else
                {
                    t = !t;
                }
            }
        }

        if (returnInverseResults)
        {
            return !t;
        }
        return t;
    }


    /// <summary>
    /// Runs the char-literal test first, then the string test; a hit on either returns true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool IsInCharOrString(string value, int pos)
    {
        if (IsInChar(value, pos))
        {
            return true;
        }
        if (IsInString(value, pos))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Gives the same result as IsInCharOrString, with the IsInString loop written out inline.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool IsInCharOrStringLiteral(string value, int pos)
    {
        if (IsInChar(value, pos))
        {
            return true;
        }
        if (value.IndexOf('"', 0, pos) > -1)
        {
            bool t = false;
            int i = -1;
            while ((i = (value.IndexOf('"', i + 1))) > -1 && i < pos)
            {
                if (!IsEscapeCharacter(value, i))
                {
                    if (i > 0 && i < value.Length - 1 && value[i - 1] == '\'' && value[i + 1] == '\'')
                    {
                        /// <summary>a '"' char literal</summary>
                    }
                    else
                    {
                        t = !t;
                    }
                }
            }

            return t;
        }
        return false;
    }


    /// <summary>
    /// Finds the last single quote before startIndex. If that quote is preceded by a backslash, it
    /// returns the quote before that one instead, which may be -1. The pos &gt; 1 guard keeps pos -
    /// 2 from going negative.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int LastIndexOfSingleQuote(string value, int startIndex)
    {
        int pos = value.LastIndexOf('\'', startIndex - 1);
        if (pos > -1)
        {
            if (pos > 1 && value[pos - 1] == '\\')
            {
                return value.LastIndexOf('\'', pos - 2);
            }
            else
            {
                return pos;
            }
        }

        return -1;
    }


    /// <summary>
    /// Given pos at an opening single quote, returns the index of its closing quote according to
    /// the literal's shape. A single char gives pos + 2, and a backslash plus one char gives pos +
    /// 3. Hex, '0' and unicode escapes give the next quote at or after pos + 2. Escaped digits
    /// under C++ or Java give the quote after one to three digits. Any other shape, such as 'ab',
    /// returns -1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int IndexOfSingleQuote(string value, int pos)
    {
        if (pos + 1 < value.Length && value[pos + 1] == '\\')
        {
            if (pos + 2 < value.Length)
            {
                if (value[pos + 2] == 'x' || value[pos + 2] == '0' || value[pos + 2] == 'u' || value[pos + 2] == 'U')
                {
                    return value.IndexOf('\'', pos + 2);
                }
            }

            /// <summary>Escaped digit sequences.</summary>
            if (App.UsingCPlusPlus || App.UsingJava)
            {
                /// <summary>three digits</summary>
                if (pos + 5 < value.Length && CharMethods.IsDigit(value[pos + 2]) && CharMethods.IsDigit(value[pos + 3]) && CharMethods.IsDigit(value[pos + 4]) && value[pos + 5] == '\'')
                {
                    return value.IndexOf('\'', pos + 2);
                }

                /// <summary>two digits</summary>
                if (pos + 4 < value.Length && CharMethods.IsDigit(value[pos + 2]) && CharMethods.IsDigit(value[pos + 3]) && value[pos + 4] == '\'')
                {
                    return value.IndexOf('\'', pos + 2);
                }

                /// <summary>one digit</summary>
                if (pos + 3 < value.Length && CharMethods.IsDigit(value[pos + 2]) && value[pos + 3] == '\'')
                {
                    return value.IndexOf('\'', pos + 2);
                }
            }

            if (pos + 3 < value.Length && value[pos + 3] == '\'')
            {
                return pos + 3;
            }
        }
        else if (pos + 2 < value.Length && value[pos + 2] == '\'')
        {
            return pos + 2;
        }

        return -1;
    }


    /// <summary>
    /// Returns the next closing quote strictly after startIndex, or -1 if there is none. It skips
    /// backslash-escaped quotes or, under App.CodeIsVB, doubled quotes. VB example: in "a""b" with
    /// startIndex 0, the quote at 2 pairs with the one at 3, so the search resumes at 4 and returns
    /// 5.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int IndexOfDoubleQuote(string value, int startIndex)
    {
        int pos = startIndex;
        if (App.CodeIsVB)
        {
            while ((pos = value.IndexOf('"', pos + 1)) > -1)
            {
                /// <summary>A doubled quote represents " within a string.</summary>
                if (pos < value.Length - 1 && value[pos + 1] == '"')
                {
                    pos++; /// skip the next " because we know it is part of an "" sequence.
                    continue;
                }
                else
                {
                    return pos;
                }
            }
        }
        else
        {
            while ((pos = value.IndexOf('"', pos + 1)) > -1)
            {
                if (!IsEscapeCharacter(value, pos))
                {
                    return pos;
                }
            }
        }

        return -1;
    }


    /// <summary>
    /// Counts whole-word, case-sensitive matches of word outside literals. When a word match lies
    /// inside a string, pos jumps to that string's closing quote so the rest of the string is
    /// skipped in one step; an unclosed string ends the count. Outside VB, a match inside a char
    /// literal is not counted. Each search starts one char after the previous match, so overlapping
    /// candidates are tested.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int CountWordInstances(string value, string word)
    {
        /// <summary>Counts whole-word instances outside string and char literals.</summary>
        if (value.Length == 0)
        {
            return 0;
        }

        int count = 0;
        int pos = -1;
        while (true)
        {
            if (value.Length < pos + 1)
            {
                return count;
            }
            pos = value.IndexOf(word, pos + 1, StringComparison.Ordinal);
            if (pos <= -1)
            {
                break;
            }
            if (IsWordBreak(value, word, pos))
            {
                if (IsInString(value, pos))
                {
                    pos = IndexOfDoubleQuote(value, pos);
                    if (pos != -1)
                    {
                        continue;
                    }
                    break;
                }

                if (App.CodeIsVB)
                {
                    count++;
                }
                else if (!IsInChar(value, pos))
                {
                    count++;
                }
            }
        }

        return count;
    }


    /// <summary>
    /// Works like CountWordInstances for a single char, without word-break rules. Example: a,
    /// "b,c", d with ',' counts 2, because the comma inside the string is skipped by jumping to the
    /// string's closing quote.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int CountCharInstances(string value, char searchValue)
    {
        /// <summary>Counts instances outside string and char literals.</summary>
        if (value.Length == 0)
        {
            return 0;
        }

        int count = 0;
        int pos = -1;
        while (true)
        {
            pos = value.IndexOf(searchValue, pos + 1);
            if (pos <= -1)
            {
                break;
            }
            if (IsInString(value, pos))
            {
                pos = IndexOfDoubleQuote(value, pos);
                if (pos != -1)
                {
                    continue;
                }
                break;
            }

            if (App.CodeIsVB)
            {
                count++;
            }
            else if (!IsInChar(value, pos))
            {
                count++;
            }
        }

        return count;
    }


    /// <summary>
    /// Example: counting ')' from 0 in )) )x gives 3. The whitespace in between is passed over, and
    /// the x ends the count. A startIndex that lands on a different non-whitespace char returns 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int CountConsecutiveChars(string value, char searchValue, int startIndex)
    {
        /// <summary>Counts the instances of searchValue from startIndex on, ignoring whitespace, up to the first other char.</summary>
        int count = 0;
        for (var i = startIndex; i < value.Length; i++)
        {
            if (value[i] == searchValue)
            {
                count++;
            }
            else if (!char.IsWhiteSpace(value[i]))
            {
                break;
            }
        }

        return count;
    }


    /// <summary>
    /// Returns the null char when only whitespace, or nothing, follows startIndex.
    /// char.IsWhiteSpace also treats '\r' and '\n' as whitespace.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static char GetNextNonWhitespaceChar(string value, int startIndex)
    {
        for (var i = startIndex; i < value.Length; i++)
        {
            if (!char.IsWhiteSpace(value[i]))
            {
                return value[i];
            }
        }

        return '\0';
    }


    /// <summary>
    /// Index form of GetNextNonWhitespaceChar; returns -1 when no such char is found.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static int GetNextNonWhitespaceIndex(string value, int startIndex)
    {
        for (var i = startIndex; i < value.Length; i++)
        {
            if (!char.IsWhiteSpace(value[i]))
            {
                return i;
            }
        }

        return -1;
    }


    /// <summary>
    /// Walks left from startIndex inclusive, which must be below value.Length. Returns the null
    /// char if only whitespace lies at or before it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static char GetPreviousNonWhitespaceChar(string value, int startIndex)
    {
        for (var i = startIndex; i > -1; i--)
        {
            if (!char.IsWhiteSpace(value[i]))
            {
                return value[i];
            }
        }

        return '\0';
    }


    /// <summary>
    /// Trims leading whitespace, then returns the text up to the first whitespace char. For two
    /// spaces followed by foo bar it returns foo, and an all-whitespace value returns an empty
    /// string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetFirstWord(string value)
    {
        value = value.TrimStart();
        for (var i = 0; i < value.Length; i++)
        {
            if (char.IsWhiteSpace(value[i]))
            {
                return value.Substring(0, i);
            }
        }

        return value;
    }


    /// <summary>
    /// Trims trailing whitespace, then returns what follows the last whitespace char. A value
    /// without inner whitespace is returned whole, trimmed.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetLastWord(string value)
    {
        value = value.TrimEnd();
        for (var i = value.Length - 1; i > -1; i--)
        {
            if (char.IsWhiteSpace(value[i]))
            {
                return value.Substring(i + 1);
            }
        }

        return value;
    }


    /// <summary>
    /// '.' is excluded from the break chars so that dotted names stay whole:
    /// System.Console.WriteLine(x) gives System.Console.WriteLine. A value that starts with a
    /// word-break char, such as (a), gives an empty string, as does a blank value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetFirstToken(string value)
    {
        /// <summary>Returns the text up to the first word break char other than '.'.</summary>
        value = value.TrimStart();
        if (value.Length == 0)
        {
            return "";
        }

        int length = value.Length;
        for (var i = 0; i <= value.Length - 1; i++)
        {
            if (WordBreakChars.Contains(value[i]) && value[i] != '.')
            {
                length = i;
                break;
            }
        }

        if (length == 0)
        {
            return "";
        }
        return value.Substring(0, length).Trim();
    }


    /// <summary>
    /// Example: in x = a.b the last break char other than '.' is the space at index 3, so length is
    /// 7 - 1 - 3 = 3 and the result is a.b. A value ending in a break char, such as a;, gives an
    /// empty string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetLastToken(string value)
    {
        /// <summary>Returns the text after the last word break char other than '.'.</summary>
        value = value.TrimEnd();
        if (value.Length == 0)
        {
            return "";
        }

        int length = value.Length;
        for (var i = value.Length - 1; i > -1; i--)
        {
            if (WordBreakChars.Contains(value[i]) && value[i] != '.')
            {
                length = value.Length - 1 - i;
                break;
            }
        }

        if (length == 0)
        {
            return "";
        }
        return value.Substring(value.Length - length, length).Trim();
    }


    /// <summary>
    /// A match fails on the left when the char before it and the first char of searchValue are both
    /// word chars. It fails on the right when the char after it and the last char of searchValue
    /// are both word chars. A side at the start or end of value always passes. Example: foo is a
    /// word in foo(bar) but not in food. A searchValue that starts with a break char, like +=,
    /// passes the left test whatever precedes it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool IsWordBreak(string value, string searchValue, int index)
    {
        /// <summary>True if the match at index is not joined to surrounding word characters.</summary>
        if (index > 0 && !WordBreakChars.Contains(searchValue[0]) && !WordBreakChars.Contains(value[index - 1]))
        {
            return false;
        }
        if (index + searchValue.Length < value.Length && !WordBreakChars.Contains(searchValue[searchValue.Length - 1]) && !WordBreakChars.Contains(value[index + searchValue.Length]))
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Builds the result by repeated concatenation. A count of 0 or less returns an empty string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string Repeat(int count, string value)
    {
        string result = "";
        for (var i = 1; i <= count; i++)
        {
            result += value;
        }

        return result;
    }


    /// <summary>
    /// Starts at lineIndex itself and skips empty or whitespace-only lines. If no such line
    /// follows, it returns an empty string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetIndentOfNextNonBlankLine(List<string> codeLines, int lineIndex)
    {
        for (var i = lineIndex; i < codeLines.Count; i++)
        {
            if (codeLines[i].Trim().Length > 0)
            {
                return GetIndent(codeLines[i]);
            }
        }

        return "";
    }


    /// <summary>
    /// Concatenates IndentSettings.IndentUnit level times. A level of 0 or less gives an empty
    /// string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetIndentation(int level)
    {
        string indent = "";
        for (var i = 1; i <= level; i++)
        {
            indent += IndentSettings.IndentUnit;
        }

        return indent;
    }


    /// <summary>
    /// Acts only when Options.Formatting.UseTabs is set and IndentUnit occurs anywhere in value.
    /// Each IndentUnit within the leading whitespace then becomes a tab, and the rest of the line
    /// is kept. With a four-space unit, six leading spaces become one tab and two spaces.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string ConvertLeadingIndentToTabs(string value)
    {
        if (Options.Formatting.UseTabs && value.IndexOf(IndentSettings.IndentUnit, StringComparison.Ordinal) > -1)
        {
            int indentLength = value.Length - value.TrimStart().Length;
            if (indentLength > 0)
            {
                return value.Substring(0, indentLength).Replace(IndentSettings.IndentUnit, "\t") + value.Substring(indentLength);
            }
        }

        return value;
    }


    /// <summary>
    /// Lines that are blank, or that LineMethods.StartsWithChar reports as starting with '#', are
    /// returned unchanged. When the indent shrinks, a line indented deeper than oldIndent loses
    /// oldIndent.Length leading chars and gains newIndent, keeping its extra depth; other lines get
    /// exactly newIndent. Example with old eight spaces and new four: twelve spaces become eight,
    /// and eight become four. When the indent grows, the line is padded on the left with spaces by
    /// the difference. Equal lengths change nothing.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string ChangeIndent(string line, string oldIndent, string newIndent)
    {
        if (line.Trim().Length == 0)
        {
            return line;
        }
        if (LineMethods.StartsWithChar(line, '#'))
        {
            return line;
        }

        int indentLength = GetIndent(line).Length;
        if (oldIndent.Length > newIndent.Length)
        {
            if (indentLength > oldIndent.Length)
            {
                return newIndent + line.Substring(oldIndent.Length);
            }
            return newIndent + line.TrimStart();
        }
        if (oldIndent.Length < newIndent.Length)
        {
            int difference = newIndent.Length - oldIndent.Length;
            return line.PadLeft(line.Length + difference, ' ');
        }

        return line;
    }


    /// <summary>
    /// Returns the indent beyond baseIndent when line starts with it. With a base of four spaces
    /// and a line of six spaces then x, the result is two spaces. Otherwise, or when the indent is
    /// not longer than the base, it returns an empty string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string GetExtraIndent(string baseIndent, string line)
    {
        if (line.StartsWith(baseIndent, StringComparison.Ordinal))
        {
            string indent = GetIndent(line);
            if (indent.Length > baseIndent.Length)
            {
                return indent.Substring(baseIndent.Length);
            }
        }

        return "";
    }


    /// <summary>
    /// Removes the first length chars only when value is at least that long and those chars are all
    /// whitespace. Otherwise value is returned unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string RemoveLeadingWhitespace(string value, int length)
    {
        if (value.Length >= length && value.Substring(0, length).Trim().Length == 0)
        {
            return value.Remove(0, length);
        }

        return value;
    }


    /// <summary>
    /// Inserts a space at index only when neither the char at index nor the one before it is a
    /// space. Index 0 does nothing, and index must be below value.Length because value[index] is
    /// read.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static void InsertSpaceAt(ref string value, int index)
    {
        if (index > 0 && value[index] != ' ' && value[index - 1] != ' ')
        {
            value = value.Insert(index, " ");
        }
    }


    /// <summary>CACHING: This means we are splitting the words of a parameter list (because no word break chars are used.)</summary>

    private static readonly Dictionary<string, string[]> StringTokenArrayDictionary = new Dictionary<string, string[]>();

    /// <summary>The chars searched for by SplitWithQuoteProtection for each split char.</summary>
    private static readonly char[] WordBreakChars_SplitWithQuoteProtection_1;
    /// <summary>
    /// Arrays _1 to _5 serve ',', ';', '.', '+' and ' ', in that order. Each starts with its split
    /// char, followed by the opening brackets and quotes that SplitWithQuoteProtection jumps over.
    /// </summary>
    private static readonly char[] WordBreakChars_SplitWithQuoteProtection_2;
    private static readonly char[] WordBreakChars_SplitWithQuoteProtection_3;
    private static readonly char[] WordBreakChars_SplitWithQuoteProtection_4;
    private static readonly char[] WordBreakChars_SplitWithQuoteProtection_5;
    /// <summary>Caches upper case conversions of chars.</summary>
    private static readonly Dictionary<char, char> UpperCaseConversionDict = new Dictionary<char, char>();
}
