/*
 * Keeps per-type lists of output nodes, answers type-category questions, and rewrites lines to
 * swap type names for replacement text and back again. AddNodeForCurrentType files each node under
 * the type named by ConversionContext.Current, and TryGetNodeStorage reads those lists back.
 * ApplyTypeNameReplacements and RestoreTypeNames take the same key-to-replacement dictionary. The
 * first writes replacements into a line and the second turns replacement text back into keys. On
 * class or interface declaration lines, both change only the text after the declared name.
 */
namespace CSharpToCPlusPlus;
internal abstract class CommonOutputTypeConversions : TypeConversionsBase
{
    /// <summary>
    /// Empties every stored list before AddToNodeStorage runs, so nodes from an earlier pass do not
    /// stay alongside the new ones.
    /// </summary>
    protected void ClearAndAddToNodeStorage()
    {
        nodeStorage.Clear();
        AddToNodeStorage();
    }

    public void AddNodeForCurrentType(string node)
    {
        // Nodes are grouped by the type now being converted. The first node for a type creates its
        // list, and later nodes are appended in call order, duplicates included.
        string declaringType = ConversionContext.Current.CurrentTypeName;
        if (!nodeStorage.ContainsKey(declaringType))
            nodeStorage.Add(declaringType, new System.Collections.Generic.List<string>());

        nodeStorage[declaringType].Add(node);
    }

    public bool TryGetNodeStorage(string typeName, out System.Collections.Generic.List<string> nodes)
    {
        // A type with no stored list gives null here, and that becomes a false return.
        nodes = DictionaryHelper.GetValueOrDefault<System.Collections.Generic.List<string>>(typeName, nodeStorage);
        return nodes != null;
    }

    public bool IsClassOrInterfaceType(string typeName)
    {
        // Names that IdentifierHelper.IsIdentifier rejects are answered false without consulting
        // the known-type table.
        if (!IdentifierHelper.IsIdentifier(typeName))
            return false;

        KnownTypeInfo typeInfo;
        // Only the class and interface categories count here, and DotNetStructType is left to
        // IsStructType.
        return (TryGetKnownType(typeName, out typeInfo) && (typeInfo.Category == TypeCategory.ClassType || typeInfo.Category == TypeCategory.InterfaceType));
    }

    public bool IsStructType(string typeName)
    {
        if (!IdentifierHelper.IsIdentifier(typeName))
            return false;

        KnownTypeInfo typeInfo;
        return TryGetKnownType(typeName, out typeInfo) && typeInfo.Category == TypeCategory.DotNetStructType;
    }

    public void ApplyTypeNameReplacements(ref string line, System.Collections.Generic.Dictionary<string, string> replacements)
    {
        if (replacements.Count == 0)
            return;

        // Lines holding namespace or enum as a whole word are returned unchanged.
        if (StringHelper.IndexOfWord(line, "namespace", 0, true) > -1)
            return;
        if (StringHelper.IndexOfWord(line, "enum", 0, true) > -1)
            return;

        string keyword = "";

        // The keywords are tried in the order class, interface, struct, and the first one found
        // decides how the line is split.
        int keywordIndex = StringHelper.IndexOfWord(line, "class", 0, true);
        if (keywordIndex > -1)
            keyword = "class";
        else
        {
            keywordIndex = StringHelper.IndexOfWord(line, "interface", 0, true);
            if (keywordIndex > -1)
                keyword = "interface";
            else
            {
                keywordIndex = StringHelper.IndexOfWord(line, "struct", 0, true);
                if (keywordIndex > -1)
                    keyword = "struct";
            }
        }

        if (keywordIndex > -1)
        {
            int afterKeyword = keywordIndex + keyword.Length;
            if (afterKeyword < line.Length)
            {
                string typeName = IdentifierHelper.GetNextIdentifier(line, afterKeyword);
                if (typeName.Length > 0)
                {
                    // afterTypeName points just past the declared name. Splitting there keeps the
                    // declared name itself from being replaced, so only the base list is
                    // rewritten.
                    int afterTypeName = TokenHelper.IndexOfToken(line, typeName, afterKeyword) + typeName.Length;
                    // When the declared name ends the line, there is no base list and the line
                    // stays as it is.
                    if (afterTypeName < line.Length)
                    {
                        string declarationPart = line.Substring(0, afterTypeName);
                        string basePart = line.Substring(afterTypeName);

                        // Special handling:  These are parts of a 'base class' identifier, not separate identifiers:
                        //	public class z : System.Data.Common.DbParameter, System.Collections.ICloneable, System.ICloneable
                        //                           ^                    ^                            ^

                        foreach (string key in replacements.Keys)
                        {
                            // "key::" becomes "key." before the key is replaced, so the qualifier
                            // ends up after the replacement text. For example, with Foo mapped to
                            // R, "Foo::Bar" becomes "Foo.Bar" and then "R.Bar".
                            basePart = StringHelper.ReplaceWholeWord(basePart, key + "::", key + ".", true, true);
                            basePart = StringHelper.ReplaceWholeWord(basePart, key, replacements[key], true, true);
                        }

                        line = declarationPart + basePart;
                    }
                }
            }

            // Declaration lines return here, so the general loop below never runs on them.
            return;
        }

        foreach (string key in replacements.Keys)
        {
            int index = -1;
            // The search starts again just past the inserted text of the last match, and the line
            // may have changed in length by then.
            while ((index = StringHelper.IndexOfWord(line, key, index + 1, true)) > -1)
            {
                // Each IndexOfWord hit is checked again with WordBoundary.IsWholeWordAt. A hit
                // that fails is skipped, and the search resumes one character later.
                if (WordBoundary.IsWholeWordAt(line, index, key, false))
                {
                    int afterKey = index + key.Length;
                    // The "::" after the key is rewritten first, while afterKey still points at
                    // it; replacing the key first would shift its position.
                    if (afterKey < line.Length && StringHelper.MatchesAt(line, afterKey, "::", false, true, true))
                        line = StringHelper.ReplaceAt(line, afterKey, "::".Length, ".");
                    line = StringHelper.ReplaceAt(line, index, key.Length, replacements[key]);
                    // For example, with Foo mapped to Bar.Baz, the line "Foo::X y" becomes "Foo.X
                    // y" and then "Bar.Baz.X y". index becomes 0+7-1=6, so the next search starts
                    // at 7, past the inserted text, and a key inside the replacement is not
                    // matched again.
                    index += replacements[key].Length - 1;
                }
            }
        }
    }

    /// <summary>
    /// Reverses the replacements. Unlike ApplyTypeNameReplacements, it does not skip namespace
    /// lines and does not treat struct as a declaration keyword, so such lines go through the
    /// whole-line loop.
    /// </summary>
    public void RestoreTypeNames(ref string line, System.Collections.Generic.Dictionary<string, string> replacements)
    {
        if (replacements.Count == 0)
            return;

        if (StringHelper.IndexOfWord(line, "enum", 0, true) > -1)
            return;

        string keyword = "";

        int keywordIndex = StringHelper.IndexOfWord(line, "class", 0, true);
        if (keywordIndex > -1)
            keyword = "class";
        else
        {
            keywordIndex = StringHelper.IndexOfWord(line, "interface", 0, true);
            if (keywordIndex > -1)
                keyword = "interface";
        }

        if (keywordIndex > -1)
        {
            int afterKeyword = keywordIndex + keyword.Length;
            if (afterKeyword < line.Length)
            {
                string typeName = IdentifierHelper.GetNextIdentifier(line, afterKeyword);
                if (typeName.Length > 0)
                {
                    int afterTypeName = TokenHelper.IndexOfToken(line, typeName, afterKeyword) + typeName.Length;
                    if (afterTypeName < line.Length)
                    {
                        string declarationPart = line.Substring(0, afterTypeName);
                        string basePart = line.Substring(afterTypeName);

                        foreach (string key in replacements.Keys)
                        {
                            basePart = StringHelper.ReplaceWholeWord(basePart, replacements[key], key, true, true);
                            // With UsesDoubleColonQualifier set, the "::" spelling of a
                            // replacement is also mapped back; for example, "Bar.Baz" is also
                            // sought as "Bar::Baz".
                            if (App.UsesDoubleColonQualifier)
                                basePart = StringHelper.ReplaceWholeWord(basePart, replacements[key].Replace(".", "::"), 
                                    key, true, true);
                        }

                        line = declarationPart + basePart;
                    }
                }
            }

            return;
        }

        foreach (string key in replacements.Keys)
        {
            // Every whole-word occurrence of the replacement turns back into its key, with no
            // position tracking needed since each key is simply substituted in.
            line = StringHelper.ReplaceWholeWord(line, replacements[key], key, true, true);
            if (App.UsesDoubleColonQualifier)
                line = StringHelper.ReplaceWholeWord(line, replacements[key].Replace(".", "::"), key, true, true);
        }
    }

    public bool IsEnumDeclaration(string typeName)
    {
        TypeDeclarationInfo declaration = FindTypeDeclaration(typeName, false, out bool isOutsideScope, out bool isAmbiguous);
        // Either flag forces false even when a declaration was found; both out values are already
        // set, so the non-short-circuit | is harmless.
        if (isOutsideScope | isAmbiguous)
            return false;

        return declaration != null && declaration.IsEnum;
    }

    public string GetFullTypeName(string typeName)
    {
        if (TrySplitTypeName(typeName, out string prefix, out string coreName, out string suffix))
            return prefix + coreName + suffix;

        // A failed split gives an empty string rather than null.
        return System.String.Empty;
    }

    /// <summary>
    /// Keyed by the type name taken from ConversionContext, with each list holding node text in
    /// insertion order; only ClearAndAddToNodeStorage empties it.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> nodeStorage = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
    protected CommonOutputTypeConversions()
    {
    }
}
