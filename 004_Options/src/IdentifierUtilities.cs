using System;
using System.Diagnostics;
using System.Linq;

public static class IdentifierUtilities
{
    /// <summary>
    /// Characters that make a string an expression rather than a plain identifier; '.' and '@' are
    /// absent so qualified and verbatim names still pass.
    /// </summary>
    private static readonly char[] ExpressionCharacters = { ' ', '{', '}', '[', ']', '(', ')', '=', ',', '/', '<', '>',
        '+', '*', '-', ';', ':', '\"', '^', '~', '#', '%', '&', '|', '\'', '\\', '?', '!', '`' };

    [DebuggerStepThrough]
    internal static Boolean IsValidIdentifierStartCharacter(Char character)
    {
        // This method checks if the specified character is valid as the initial character in an Identifier.
        return IsValidIdentifierCharacter(character) ||
            // Valid identifier characters include the underscore character.
            character == '_' ||
            // The '@' character prefixes a verbatim identifier.
            character == '@';
    }

    [DebuggerStepThrough]
    internal static Boolean IsValidIdentifierCharacterOrDigit(Char character)
    {
        // Unlike IsValidIdentifierCharacter, this also accepts digits and '_', which may appear
        // after the first character.
        return IsValidIdentifierCharacter(character) || Char.IsDigit(character) || character == '_';
    }

    [DebuggerStepThrough]
    internal static Boolean IsValidIdentifierCharacter(Char character)
    {
        if (character == '\0')
        { return false; } // null character

        if (character == '$')
        {
            return true;
        }

        // Every non-ASCII character is accepted without a letter check, so non-ASCII punctuation
        // also counts as an identifier character.
        if (character > 127)
        {
            // Accept characters outside the ASCII table.
            return true;
        }

        return Char.IsLetter(character);
    }

    [DebuggerStepThrough]
    public static bool IsIdentifierExpression(string input)
    {
        if (input.Length == 0)
            return false;

        if (char.IsDigit(input[0]))
            return false;

        // Folding "::" and "->" into '.' lets the '@' check below treat all three accessors alike,
        // and stops ':', '-' and '>' from being rejected as expression characters.
        if (App.UsesCppMemberAccess)
            input = input.Replace("::", ".").Replace("->", ".");

        int atIndex = input.LastIndexOf('@');
        // An '@' is accepted only at the start or right after a member access, so "a@b" fails
        // while "@a" and "a.@b" pass.
        if (atIndex > 0 && input[atIndex - 1] != '.')
            return false;

        // Leading and trailing spaces are trimmed first, so " x " counts as an identifier but "a
        // b" does not.
        if (input.Trim().IndexOfAny(ExpressionCharacters) > -1)
            return false;

        return true;
    }

    [DebuggerStepThrough]
    public static string GetIdentifierBefore(string text, int endIndex = -1)
    {
        // -1 means "scan from the end"; any other value must be a valid index into text or
        // indexing throws.
        if (endIndex == -1)
            endIndex = text.Length - 1;

        // Get index of last non-withspace character.
        int nonWhitespaceIndex = -1;
        for (int i = endIndex; i > -1; i--)
        {
            if (text[i] != ' '
                && text[i] != '\t'
                && text[i] != '\r'
                && text[i] != '\n')
            {
                nonWhitespaceIndex = i;
                break;
            }
        }
        if (nonWhitespaceIndex == -1)
            return "";

        // Get Identifier reference from backwards.
        for (int i = nonWhitespaceIndex; i > -1; i--)
        {
            // Scanning stops at the first '@' met going backwards and includes it, so "x@ab" gives
            // "@ab".
            if (text[i] == '@')
            {
                // Pick-Up Leading '@' Character.
                return text.Substring(i, 1 + nonWhitespaceIndex - i);
            }
            else if (!IsValidIdentifierCharacter(text[i])
                && !Char.IsDigit(text, i)
                && text[i] != '_')
            {
                // Stop At Non-Identifier Character.
                if (nonWhitespaceIndex > i)
                {
                    // For "a + foo" ending at 'o' (index 6), i stops at the space (index 3) and
                    // this returns the 3 characters "foo".
                    return text.Substring(i + 1, nonWhitespaceIndex - i);
                }
                else
                    return "";
            }
        }

        // There is one or no leading character.
        if (nonWhitespaceIndex == text.Length - 1)
            return text;
        else
            return text.Substring(0, nonWhitespaceIndex + 1);
    }

    // Returns the qualified member or type reference that ends at or before the given index.
    [DebuggerStepThrough]
    public static string GetReferenceBefore(string text, int endIndex = -1)
    {
        if (endIndex == -1)
            endIndex = text.Length - 1;

        // Get index of last non-withspace character.
        int nonWhitespaceIndex = -1;
        for (int i = endIndex; i > -1; i--)
        {
            if (text[i] != ' '
                && text[i] != '\t'
                && text[i] != '\r'
                && text[i] != '\n')
            {
                nonWhitespaceIndex = i;
                break;
            }
        }
        if (nonWhitespaceIndex == -1)
            return "";

        // Get Identifier reference from backwards.
        for (int i = nonWhitespaceIndex; i > -1; i--)
        {
            // Identifier characters extend the reference; only the other characters below decide
            // whether the scan goes on or stops.
            if (!IsValidIdentifierCharacter(text[i])
                && !Char.IsDigit(text[i])
                && text[i] != '_')
            {
                if (App.UsesCppMemberAccess)
                {
                    // i is decremented here and again by the loop, stepping over both characters
                    // of "::" or "->" so the scan continues into the qualifier.
                    if (i > 0 && text[i - 1] == ':' && text[i] == ':')
                    {
                        // Pick-Up "::" Characters.
                        i--;
                    }
                    else if (i > 0 && text[i - 1] == '-' && text[i] == '>')
                    {
                        // Pick-Up "->" Characters.
                        i--;
                    }
                    else if (text[i] == '@')
                    {
                        // A leading '@' ends the reference unless a member access sits right
                        // before it; then the scan goes on so "a::@b" stays whole. At i 0 or 1 the
                        // check fails and the scan continues, so an '@' at the start is included
                        // by the end-of-text return.
                        if (i > 1 && text[i - 1] != '.'
                            && ((text[i - 2] != ':' || text[i - 1] != ':')
                                && (text[i - 2] != '-' || text[i - 1] != '>')))
                        {
                            // Pick-Up Leading '@' Character.
                            return text.Substring(i, 1 + nonWhitespaceIndex - i);
                        }
                        else
                            // Continue Processing.
                            continue;
                    }
                    else if (i > 0 && text[i] == '.')
                        // Continue Processing Past The Member Access Operator.
                        continue;
                    else
                    {
                        // Stop At Non-Identifier Character.
                        if (nonWhitespaceIndex > i)
                        {
                            return text.Substring(i + 1, nonWhitespaceIndex - i);
                        }
                        else
                            return "";
                    }

                }
                else if (text[i] == '@')
                {
                    // An '@' at index 0 or 1 also continues here, unlike GetIdentifierBefore which
                    // returns at once.
                    if (i > 1 && text[i - 1] != '.')
                    {
                        // Pick-Up Leading '@' Character.
                        return text.Substring(i, 1 + nonWhitespaceIndex - i);
                    }
                    else
                        // Continue Processing.
                        continue;
                }
                else if (i > 0 && text[i] == '.')
                    // Continue Processing Past The Member Access Operator.
                    continue;
                else
                {
                    // Stop At Non-Identifier Character.
                    if (nonWhitespaceIndex > i)
                    {
                        // For "x = a.b" ending at 'b' (index 6), the '.' is passed over and the
                        // scan stops at the space (index 3), giving "a.b".
                        return text.Substring(i + 1, nonWhitespaceIndex - i);
                    }
                    else
                        return "";
                }
            }
        }

        // There is one or no leading character.
        if (nonWhitespaceIndex == text.Length - 1)
            return text;
        else
            return text.Substring(0, nonWhitespaceIndex + 1);
    }

    [DebuggerStepThrough]
    public static bool HasSingleMemberAccessorPriorTo(string text, int index)
    {
        // Only the characters right before index are checked; whitespace between the accessor and
        // index makes this return false.
        if (index > 0)
        {
            if (text[index - 1] == '.')
                return true;
            else if (index > 1 && App.UsesCppMemberAccess)
            {
                if (text[index - 2] == ':'
                    && text[index - 1] == ':')
                {
                    return true;
                }
                else if (text[index - 2] == '-'
                    && text[index - 1] == '>')
                {
                    return true;
                }
            }
        }
        return false;
    }

    [DebuggerStepThrough]
    public static bool HasSingleMemberAccessorPriorTo(string text, int index, out int memberAccessIndex)
    {
        if (index > 0)
        {
            if (text[index - 1] == '.')
            {
                memberAccessIndex = index - 1;
                return true;
            }
            else if (index > 1 && App.UsesCppMemberAccess)
            {
                if (text[index - 2] == ':'
                    && text[index - 1] == ':')
                {
                    // Points at the first character of the two-character accessor, so
                    // memberAccessIndex is index - 2 for "::" and "->".
                    memberAccessIndex = index - 2;
                    return true;
                }
                else if (text[index - 2] == '-'
                    && text[index - 1] == '>')
                {
                    memberAccessIndex = index - 2;
                    return true;
                }
            }
        }

        memberAccessIndex = -1;
        return false;
    }

    [DebuggerStepThrough]
    public static string GetIdentifierAfter(string text, int startIndex = 0)
    {
        // Get index of first non-withspace character.
        int nonWhitespaceIndex = -1;
        // Only spaces and tabs are skipped here, unlike the backward scans that also skip line
        // breaks.
        for (int i = startIndex; i < text.Length; i++)
        {
            if (text[i] != ' '
                && text[i] != '\t')
            {
                nonWhitespaceIndex = i;
                break;
            }
        }
        if (nonWhitespaceIndex == -1)
            return "";

        // Check if first non-whitespace character is valid for an Identifier.
        if (!IsValidIdentifierStartCharacter(text[nonWhitespaceIndex]))
            return "";

        // Get Identifier reference from index of first non-whitespace character.
        for (int i = nonWhitespaceIndex + 1; i < text.Length; i++)
        {
            if (!IsValidIdentifierCharacter(text[i])
                && !Char.IsDigit(text[i])
                && text[i] != '_')
            {
                return text.Substring(nonWhitespaceIndex, i - nonWhitespaceIndex);
            }
        }

        // There is one or no trailing character.
        if (nonWhitespaceIndex == 0)
            return text;
        else
            return text.Substring(nonWhitespaceIndex);
    }

    // Returns the qualified member or type reference that starts at or after the given index.
    [DebuggerStepThrough]
    public static string GetReferenceAfter(string text, int startIndex = 0)
    {
        // Get index of first non-withspace character.
        int nonWhitespaceIndex = -1;
        for (int i = startIndex; i < text.Length; i++)
        {
            if (text[i] != ' '
                && text[i] != '\t')
            {
                nonWhitespaceIndex = i;
                break;
            }
        }
        if (nonWhitespaceIndex == -1)
            return "";

        // Check if first non-whitespace character is valid for an Identifier.
        if (!IsValidIdentifierStartCharacter(text[nonWhitespaceIndex]))
            return "";

        // Get Identifier reference from index of first non-whitespace character.
        bool afterGetUnscopedName = false;
        for (int i = nonWhitespaceIndex + 1; i < text.Length; i++)
        {
            if (!IsValidIdentifierCharacter(text[i])
                && !Char.IsDigit(text[i])
                && text[i] != '_')
            {
                // '@' is only kept right after an accessor, so in "a.@b" the '@' joins the
                // reference while in "a@b" it ends it.
                if (afterGetUnscopedName && text[i] == '@')
                {
                    // Keep Processing Over '@' Character And Unscoped Name Reference.
                }
                else if (text[i] == '.')
                {
                    afterGetUnscopedName = true;
                    continue;
                }
                else if (App.UsesCppMemberAccess && i < text.Length - 1)
                {
                    if (text[i] == ':'
                        && text[i + 1] == ':')
                    {
                        // Keep Processing Over "::" Characters And Unscoped Name Reference.
                        afterGetUnscopedName = true;
                        i++;
                        continue;
                    }
                    else if (text[i] == '-' && text[i + 1] == '>')
                    {
                        // Keep Processing Over "->" Characters And  Unscoped Name Reference.
                        afterGetUnscopedName = true;
                        i++;
                        continue;
                    }
                    else
                        return text.Substring(nonWhitespaceIndex, i - nonWhitespaceIndex);
                }
                else
                    return text.Substring(nonWhitespaceIndex, i - nonWhitespaceIndex);

            }
            // Any identifier character clears the flag, so an '@' further on no longer counts as
            // directly after an accessor.
            afterGetUnscopedName = false;
        }

        // There is one or no trailing character.
        if (nonWhitespaceIndex == 0)
            return text;
        else
            return text.Substring(nonWhitespaceIndex);
    }

    [DebuggerStepThrough]
    internal static string GetCSharpMemberReferenceInText(string text)
    {
        // Keep Only Identifier Characters And Digits
        string newString = "";
        for (int i = 0; i < text.Length; i++)
        {
            // The result can be empty when text holds no identifier characters or digits; '.' and
            // other separators are dropped, so "a.b" gives "ab".
            if (IsValidIdentifierCharacter(text[i]) || Char.IsDigit(text[i]) || text[i] == '_')
                newString += text[i];
        }

        return newString;
    }
}
