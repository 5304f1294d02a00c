/*
 * Keeps a registry of identifiers whose qualification must be corrected, each with one or more
 * qualifier and namespace pairs, and rewrites text to use the right qualifier.
 * AddMisqualifiedIdentifier fills the registry. FindIdentifierNameAndCorrectQualification scans
 * text for each registered name and, through FindQualification, picks the pair that fits the
 * current namespace or the scope written before the name. The registry is static and lives until
 * Reset, which ToolUtilities.InitializeConversionData calls.
 */
using System.Collections.Generic;
using CodeModel;

internal static class MisqualifiedIdentifiers
{
    /// <summary>
    /// Maps an identifier name to every distinct qualifier and namespace pair recorded for it. List
    /// order decides ties in FindQualification.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<WrongIdentifierQualification>> MisqualifiedIdentifierNames = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<WrongIdentifierQualification>>();
    public static void Reset()
    {
        MisqualifiedIdentifierNames.Clear();
    }

    public static void AddMisqualifiedIdentifier(string qualifier, string identifierName, string nameSpace)
    {
        // Duplicate pairs are dropped, so each pair appears at most once per name.
        if (MisqualifiedIdentifierNames.ContainsKey(identifierName))
        {
            foreach (WrongIdentifierQualification w in MisqualifiedIdentifierNames[identifierName])
            {
                if (w.IsSameAs(qualifier, nameSpace))
                {
                    return;
                }
            }
        }
        else
        {
            MisqualifiedIdentifierNames.Add(identifierName, new System.Collections.Generic.List<WrongIdentifierQualification>());
        }

        MisqualifiedIdentifierNames[identifierName].Add(new WrongIdentifierQualification(qualifier, nameSpace));
    }

    public static void FindIdentifierNameAndCorrectQualification(ref string theText, bool addUsing, string parentNamespace, string currentClassName)
    {
        foreach (string identifierName in MisqualifiedIdentifierNames.Keys)
        {
            // Only the first occurrence found decides the scope and the namespace check for this
            // name.
            int index = TextTools.FindToken(theText, identifierName, 0, false, true);
            if (index != -1)
            {
                string scope;
                int beginning;
                // When a token precedes the name, the token before that one is taken as the scope.
                // A name that is itself a namespace, with or without that scope, is left alone.
                if (Tokens.PrecededWithToken(theText, index, out beginning))
                {
                    scope = Tokens.LastTokenBefore(theText, beginning - 1);
                    if (ProgramData.IsNamespaceName(scope + "." + identifierName))
                    {
                        continue;
                    }
                }
                else
                {
                    scope = "";
                    if (ProgramData.IsNamespaceName(identifierName))
                    {
                        continue;
                    }
                }

                WrongIdentifierQualification nameMatch;
                bool inParentScope;
                nameMatch = FindQualification(identifierName, Scanning.ProgramData.CurrentNamespace, parentNamespace, scope, out inParentScope);
                // No change is made when no pair fits, or when the qualifier is the class
                // currently being written, since the name needs no qualifier there.
                if (nameMatch != null && nameMatch.Qualifier != currentClassName)
                {
                    string nameSpace = nameMatch.NameSpace;
                    string qualifier = nameMatch.Qualifier;
                    // The name is prefixed with its qualifier, then qualifier.name( is turned back
                    // into name(, so calls stay unqualified. In Java-named output an import line
                    // is restored to the bare name.
                    theText = TextTools.ReplaceToken(theText, identifierName, qualifier + "." + identifierName, true, true);
                    theText = TextTools.ReplaceToken(theText, qualifier + "." + identifierName + "(", identifierName + "(", true, true);
                    if (App.JavaNames && TextTools.StartsWithToken(theText, 0, Keywords.Import, true, true, true))
                    {
                        theText = TextTools.ReplaceToken(theText, qualifier + "." + identifierName, identifierName, false, true);
                    }

                    // With a namespace, scope::name or namespace::name becomes
                    // namespace.qualifier.name, and calls are again reduced to namespace.name(.
                    // Finally any qualifier::name becomes qualifier.name.
                    if (nameSpace.Length > 0)
                    {
                        if (inParentScope)
                        {
                            theText = TextTools.ReplaceToken(theText, scope + "::" + identifierName, nameSpace + "." + qualifier + "." + identifierName, true, true);
                        }
                        else
                        {
                            theText = TextTools.ReplaceToken(theText, nameSpace + "::" + identifierName, nameSpace + "." + qualifier + "." + identifierName, true, true);
                        }

                        theText = TextTools.ReplaceToken(theText, nameSpace + "." + qualifier + "." + identifierName + "(", nameSpace + "." + identifierName + "(", true, true);
                    }

                    theText = TextTools.ReplaceScopedToken(theText, qualifier + "::" + identifierName, qualifier + "." + identifierName, true, false, true);
                }
            }
        }
    }

    /// <summary>
    /// Chooses a pair for theName in two passes. The first pass returns the earliest pair whose
    /// namespace equals the full current namespace or givenScope, or names a function or variable
    /// declared in givenScope's scope data; that last case sets inParentScope. The second pass
    /// returns the earliest pair with no namespace or with the parent namespace. Example: parent
    /// "A" and current "B" give full namespace "A.B". Returns null when neither pass matches;
    /// theName must be a registered key.
    /// </summary>
    private static WrongIdentifierQualification FindQualification(string theName, string currentNamespace, string parentNamespace, string givenScope, out bool inParentScope)
    {
        inParentScope = false;
        string fullNamespace;
        if (parentNamespace.Length > 0)
        {
            fullNamespace = parentNamespace + "." + currentNamespace;
        }
        else
        {
            fullNamespace = currentNamespace;
        }

        foreach (WrongIdentifierQualification candidate in MisqualifiedIdentifierNames[theName])
        {
            if (candidate.NameSpace == fullNamespace)
            {
                return candidate;
            }

            if (givenScope.Length > 0 && candidate.NameSpace.Length > 0)
            {
                if (candidate.NameSpace == givenScope)
                {
                    return candidate;
                }

                ScopeData scopeData;
                if (ProgramData.TryGetScope(givenScope, out scopeData))
                {
                    List<FunctionVariableDeclarationData> declarations = scopeData.Declarations;
                    if (declarations != null)
                    {
                        foreach (FunctionVariableDeclarationData declaration in declarations)
                        {
                            if (candidate.NameSpace == declaration.FunctionName || candidate.NameSpace == declaration.VariableName || candidate.NameSpace == declaration.EmbellishedName)
                            {
                                inParentScope = true;
                                return candidate;
                            }
                        }
                    }
                }
            }
        }

        foreach (WrongIdentifierQualification candidate in MisqualifiedIdentifierNames[theName])
        {
            if (candidate.NameSpace.Length == 0 || candidate.NameSpace == parentNamespace)
            {
                return candidate;
            }
        }

        return null;
    }

    /// <summary>
    /// Equality is by both strings, and IsSameAs is what keeps the registry free of duplicates.
    /// </summary>
    private class WrongIdentifierQualification
    {
        public readonly string Qualifier;
        public readonly string NameSpace;
        public WrongIdentifierQualification(string qualifier, string nameSpace)
        {
            this.Qualifier = qualifier;
            this.NameSpace = nameSpace;
        }

        public bool IsSameAs(string qualifier, string nameSpace)
        {
            return this.Qualifier == qualifier && this.NameSpace == nameSpace;
        }
    }

}
