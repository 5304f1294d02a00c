public static class IdentifierUtility
{
    /// <summary>
    /// Characters that can never appear in a target member. '.' and '@' are left out on purpose,
    /// because other rules here handle them.
    /// </summary>
    private static readonly char[] InvalidIdentifierChars = new char[] { ' ', '{', '}', '[', ']', '(', 
	')', '=', ',', '/', '<', '>', '+', '*', '-', ';', ':', '"', '^', '~', '#', '%', '&', 
	'|', '\'', '\\', '?', '!', '`' };

    [System.Diagnostics.DebuggerStepThrough]
    internal static bool IsIdentifierStart(char character)
    {
        //Return true if the char is a beginning of an identifier.
        if (IsLetterChar(character))
        {
            return true;
        }
        if (character == '_')
        {
            return true;
        }
        // '@' may start an identifier but cannot continue one, because IsIdentifierChar does not
        // accept it.
        if (character == '@')
        {
            return true;
        }
        return false;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static bool IsIdentifierChar(char character)
    {
        //Return true if the char is a valid part of an identifier.

        if (IsLetterChar(character) || char.IsDigit(character) || character == '_')
        {
            return true;
        }

        return false;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static bool IsLetterChar(char character)
    {
        if (character == '\0')
        {
            return false;
        }

        // '$' is treated as a letter, so it may start or continue an identifier.
        if (character == '$')
        {
            return true;
        }

        // Any char above 0x7F counts as a letter, whatever its Unicode category.
        if (character > 0x7F)
        {
            return true;
        }

        if (char.IsLetter(character))
        {
            return true;
        }

        return false;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public static bool IsValidIdentifier(string identifier)
    {
        //Return true if the given target identifier can be a valid match.

        //Don't allow identifiers to begin with a digit.
        if (identifier.Length == 0 || char.IsDigit(identifier[0]))
        {
            return false;
        }

        // With this flag set, "::" and "->" become '.', so the '@' and character checks see C++
        // qualified names as dotted.
        if (App._g55)
        {
            //C++ namespace and pointer operators need to match the converted code that uses a period.
            identifier = identifier.Replace("::", ".").Replace("->", ".");
        }

        //An '@' is only allowed at the start of a member.
        int atIndex = identifier.LastIndexOf('@');
        // Only the last '@' is checked, and it must come first or right after a '.'.
        if (atIndex > 0 && identifier[atIndex - 1] != '.')
        {
            return false;
        }

        //The target members cannot contain these characters.
        if (identifier.Trim().IndexOfAny(InvalidIdentifierChars) > -1)
        {
            return false;
        }

        return true;
    }

    public static string GetRightIdentifier(string line, int endIndex = -1)
    {
        //Returns the first element from the right side of the provided line of code.

        if (endIndex == -1)
        {
            endIndex = line.Length - 1;
        }

        int end = -1;
        //Skip the whitespace on the right side.
        for (int index = endIndex; index > -1; index--)
        {
            if (line[index] != ' ' && line[index] != '\t' && line[index] != '\r' && line[index] != '\n')
            {
                //We found the end of the member.
                end = index;
                break;
            }
        }

        if (end == -1)
        {
            return "";
        }
        //Now look for the beginning of the last element on the right side.
        for (int start = end; start > -1; start--)
        {
            // A '@' ends the scan and is kept, so "x @a" gives "@a".
            if (line[start] == '@')
            {
                return line.Substring(start, 1 + end - start);
            }
            else if (!IsLetterChar(line[start]) && !char.IsDigit(line, start) && line[start] != '_')
            {
                // When end equals start, the last non-space char is a non-identifier char, and the
                // result is empty.
                if (end > start)
                {
                    return line.Substring(start + 1, end - start);
                }
                else
                {
                    return "";
                }
            }
        }

        // Reaching here means the scan hit index 0 with identifier chars only, so the whole
        // trimmed prefix is the identifier.
        if (end == line.Length - 1)
        {
            return line;
        }
        else
        {
            return line.Substring(0, end + 1);
        }
    }

    public static string GetRightQualifiedIdentifier(string line, int endIndex = -1)
    {
        //Returns the first qualified element from the right side of the provided line of code.

        if (endIndex == -1)
        {
            endIndex = line.Length - 1;
        }

        int end = -1;
        //Skip the whitespace on the right side.
        for (int index = endIndex; index > -1; index--)
        {
            if (line[index] != ' ' && line[index] != '\t' && line[index] != '\r' && line[index] != '\n')
            {
                //We found the end of the member.
                end = index;
                break;
            }
        }

        if (end == -1)
        {
            return "";
        }
        //Now look for the beginning of the last element on the right side.
        for (int start = end; start > -1; start--)
        {
            // '.' is kept in the name, and in C++ mode so are '::' and '->'. The index skips the
            // operator's first char, and the for loop then moves past it.
            if (!IsLetterChar(line[start]) && !char.IsDigit(line[start]) && line[start] != '_')
            {
                if (App._g55)
                {
                    //C++ namespace and pointer operators need to match the converted code that uses a period.

                    if (start > 0 && line[start - 1] == ':' && line[start] == ':')
                    {
                        //We found a C++ '::' operator.
                        start -= 1;
                    }
                    else if (start > 0 && line[start - 1] == '-' && line[start] == '>')
                    {
                        //We found a C++ '->' operator.
                        start -= 1;
                    }
                    else if (line[start] == '@')
                    {
                        //Include a leading '@'.
                        if (start > 1 && line[start - 1] != '.' && (line[start - 2] != ':' || line[start - 1] != ':') && (line[start - 2] != '-' || line[start - 1] != '>'))
                        {
                            return line.Substring(start, 1 + end - start);
                        }
                    }
                    else if (start > 0 && line[start] == '.')
                    {
                        //Periods are part of the qualified name.
                    }
                    else
                    {
                        if (end > start)
                        {
                            return line.Substring(start + 1, end - start);
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
                else if (line[start] == '@')
                {
                    //Include a leading '@'.
                    if (start > 1 && line[start - 1] != '.')
                    {
                        return line.Substring(start, 1 + end - start);
                    }
                }
                else if (start > 0 && line[start] == '.')
                {
                    //Periods are part of the qualified name.
                }
                else
                {
                    if (end > start)
                    {
                        return line.Substring(start + 1, end - start);
                    }
                    else
                    {
                        return "";
                    }
                }
            }
        }

        if (end == line.Length - 1)
        {
            return line;
        }
        else
        {
            return line.Substring(0, end + 1);
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    public static bool HasMemberAccessBefore(string line, int index)
    {
        // Index 0 has nothing before it. The two-char C++ operators are only checked when the flag
        // is set and there is room for them.
        if (index > 0)
        {
            if (line[index - 1] == '.')
            {
                return true;
            }
            else if (index > 1 && App._g55)
            {
                if (line[index - 2] == ':' && line[index - 1] == ':')
                {
                    return true;
                }
                else if (line[index - 2] == '-' && line[index - 1] == '>')
                {
                    return true;
                }
            }
        }

        return false;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public static bool HasMemberAccessBefore(string line, int index, out int operatorIndex)
    {
        if (index > 0)
        {
            if (line[index - 1] == '.')
            {
                operatorIndex = index - 1;
                return true;
            }
            else if (index > 1 && App._g55)
            {
                if (line[index - 2] == ':' && line[index - 1] == ':')
                {
                    // Points to the first char of the two-char operator.
                    operatorIndex = index - 2;
                    return true;
                }
                else if (line[index - 2] == '-' && line[index - 1] == '>')
                {
                    operatorIndex = index - 2;
                    return true;
                }
            }
        }

        operatorIndex = -1;
        return false;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public static string GetIdentifierAt(string line, int startIndex = 0)
    {

        //Return the identifier that begins at the start.

        //See if this is the start of the identifier.
        int start = -1;
        for (int index = startIndex; index < line.Length; index++)
        {
            // Only spaces and tabs are skipped here, not line breaks.
            if (line[index] != ' ' && line[index] != '\t')
            {
                //We found the start of the member.
                start = index;
                break;
            }
        }

        if (start == -1)
        {
            return "";
        }
        else if (!IsIdentifierStart(line[start]))
        {
            //This is not the start of the identifier.
            return "";
        }
        else
        {

            for (int position = start + 1; position < line.Length; position++)
            {
                if (!IsLetterChar(line[position]) && !char.IsDigit(line[position]) && line[position] != '_')
                {
                    return line.Substring(start, position - start);
                }
            }

            if (start == 0)
            {
                return line;
            }
            else
            {
                return line.Substring(start);
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    public static string GetQualifiedIdentifierAt(string line, int startIndex = 0)
    {
        //Return the whole member name from the start, including any "." members.

        //See if this is the start of the identifier.
        int start = -1;
        for (int index = startIndex; index < line.Length; index++)
        {
            if (line[index] != ' ' && line[index] != '\t')
            {
                //We found the start of the member.
                start = index;
                break;
            }
        }

        if (start == -1)
        {
            return "";
        }
        else if (!IsIdentifierStart(line[start]))
        {
            //This is not the start of the identifier.
            return "";
        }
        else
        {

            bool afterSeparator = false;
            for (int position = start + 1; position < line.Length; position++)
            {
                if (!IsLetterChar(line[position]) && !char.IsDigit(line[position]) && line[position] != '_')
                {
                    // After a separator, '@' is allowed once, so "a.@b" stays whole. Otherwise an
                    // '@' ends the name.
                    if (!afterSeparator || line[position] != '@')
                    {
                        if (line[position] == '.')
                        {
                            afterSeparator = true;
                            continue;
                        }
                        else if (App._g55 && position < line.Length - 1)
                        {
                            if (line[position] == ':' && line[position + 1] == ':')
                            {
                                afterSeparator = true;
                                position += 1;
                                continue;
                            }
                            else if (line[position] == '-' && line[position + 1] == '>')
                            {
                                afterSeparator = true;
                                position += 1;
                                continue;
                            }
                            return line.Substring(start, position - start);
                        }
                        else
                        {
                            return line.Substring(start, position - start);
                        }
                    }
                }
                // Any identifier char or an allowed '@' clears the flag, so "a.@@b" stops at the
                // second '@'.
                afterSeparator = false;
            }

            if (start == 0)
            {
                return line;
            }
            else
            {
                return line.Substring(start);
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static string GetIdentifierChars(string text)
    {
        //Return only the valid identifier characters from the string.

        string result = "";
        for (int index = 0; index < text.Length; index++)
        {
            if (IsLetterChar(text[index]) || char.IsDigit(text[index]) || text[index] == '_')
            {
                // Builds the result by joining strings one char at a time, which costs quadratic
                // time on long input.
                result += text[index];
            }
        }
        return result;
    }
}
