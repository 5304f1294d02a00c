/// <summary>
/// Replaces one type name in converted text with its converted name, trying the simple name first,
/// then the name with "::" separators, then the qualified token.
/// </summary>
internal sealed class QualifiedTypeNameReplacer
{
    private readonly string m_Namespace;
    private readonly string m_ValueToFind;
    private readonly string m_Token;
    private readonly string m_ReplacementForToken;

    public QualifiedTypeNameReplacer(string p_Namespace, string valueToFind, string token, string replacementForToken)
    {
        m_Namespace = p_Namespace;
        m_ValueToFind = valueToFind;
        m_Token = token;
        m_ReplacementForToken = replacementForToken;
    }
    /// <summary>
    /// Returns the replacement for an unqualified name only when the type is visible without a
    /// qualifier, and returns "" for primitive types. A dotted value always gets the replacement.
    /// </summary>
    public string GetReplacement(string value)
    {
        if (value.IndexOf('.') == -1)
        {
            if (TypeCatalog.Current.IsPrimitiveType(value))
                return "";
            else if (m_Namespace == "java.lang") // Java automatically imports types from the java.lang package.
                return m_ReplacementForToken;
            else if (App.IsAlternateEdition && Options.AlternateEdition.ImportsUtilPackage && m_Namespace == "java.util")
                return m_ReplacementForToken;
            else if (TypeScope.IsNestedTypeInScope(value, m_ValueToFind)) // The inner/nested type will be in scope due to inheritance.
                return m_ReplacementForToken;
            else
                return "";
        }
        return m_ReplacementForToken;
    }

    public void ReplaceIn(ref string result)
    {
        if (result.Contains(m_Token))
        {
            // An empty replacement would delete every match, so nothing is replaced in that case.
            if (m_ReplacementForToken.Length == 0)
                return;

            // Process/replace the simple type name first (this could incorrectly replace the wrong type, ** however that is very unlikely **).
            int i = -1;
            // After a replacement the search resumes past the inserted text, so a replacement
            // that still contains the searched word is not matched again inside its own text.
            while ((i = TextUtilities.IndexOfWord(result, m_ValueToFind, i + 1, true)) > -1)
            {
                if (App.IsCancelled)
                    return;

                char c = TextUtilities.NextNonSpaceChar(result, i + m_ValueToFind.Length);
                // A following '.' or ':' means the match is only the head of a longer qualified
                // name, so it is left alone.
                if (c != '.' && c != ':')
                {
                    result = StringExtras.ReplaceRange(result, i, m_ValueToFind.Length, m_ReplacementForToken);
                    i += m_ReplacementForToken.Length - 1;
                    if (App.IsAlternateEdition)
                        UsedTypeNames.Add(m_ReplacementForToken);
                }
            }

            // Also process/replace the type name as if it's nested within its original type name.
            if (m_ValueToFind.IndexOf('.') > -1)
            {
                // For example, "Outer.Inner" becomes "Outer::Inner", the form a nested type takes
                // after conversion.
                string valueToFind = m_ValueToFind.Replace(".", "::");
                int j = -1;
                while ((j = TextUtilities.IndexOfWord(result, valueToFind, j + 1, true)) > -1)
                {
                    if (App.IsCancelled)
                        return;

                    char c = TextUtilities.NextNonSpaceChar(result, j + valueToFind.Length);
                    if (c != '.' && c != ':')
                    {
                        result = StringExtras.ReplaceRange(result, j, valueToFind.Length, m_ReplacementForToken);
                        j += m_ReplacementForToken.Length - 1;
                        if (App.IsAlternateEdition)
                            UsedTypeNames.Add(m_ReplacementForToken);
                    }
                }
            }

            // Now, process/replace the qualified type name.
            int k = -1;
            // The qualified token is handled last, so the shorter forms above are already in their
            // final state.
            while ((k = TextUtilities.IndexOfWord(result, m_Token, k + 1, true)) > -1)
            {
                if (App.IsCancelled)
                    return;

                char c = TextUtilities.NextNonSpaceChar(result, k + m_Token.Length);
                if (c != '.' && c != ':') // just in case the type name is contained within the Token
                    if (!TypeCatalog.Current.IsPrimitiveType(m_Token))
                        if (!TypeScope.IsInScopeWithoutQualifier(result, k, m_Token, false)) // will this type be in scope without the type name qualifier?
                        {
                            result = StringExtras.ReplaceRange(result, k, m_Token.Length, m_ReplacementForToken);
                            if (App.IsAlternateEdition)
                                UsedTypeNames.Add(m_ReplacementForToken);
                        }
            }
        }
    }
}
