/// <summary>
/// Tracks which types belong to which namespaces, which namespaces are brought in with using
/// directives, and the shorter names through which child namespaces of those can be written. Every
/// name is stored with dots, converting "::" on the way in. AddUsingNamespace derives shortcuts
/// from the types already registered, so AddType calls for child namespaces must come first.
/// ExpandShortcuts then rewrites a "::"-qualified short name in a line to the full namespace when
/// the type named after it is registered there.
/// </summary>
internal static class NamespaceManager {
    private static readonly System.Collections.Generic.List<string> usedNamespaces = new System.Collections.Generic.List<string>();
    private static readonly System.Collections.Generic.Dictionary<string, NamespaceManager.TypeSet> namespaceTypes = new System.Collections.Generic.Dictionary<string, NamespaceManager.TypeSet>();
    private static readonly System.Collections.Generic.List<NamespaceManager.NamespaceShortcut> namespaceShortcuts = new System.Collections.Generic.List<NamespaceManager.NamespaceShortcut>();
    private static bool NamespaceContainsType(string typeName, string namespaceName) {
        return namespaceTypes.ContainsKey(namespaceName) && namespaceTypes[namespaceName].Contains(typeName);
    }
    /// <summary>
    /// Only namespaces with at least one registered type can be found. For example, for "A" with
    /// "A.B.C" known, the result holds "B.C".
    /// </summary>
    private static System.Collections.Generic.List<string> GetChildNamespaces(string namespaceName) {
        System.Collections.Generic.List<string> children = new System.Collections.Generic.List<string>();
        foreach (string knownNamespace in namespaceTypes.Keys) {
            if (ElvaLin_g3076._g3100(knownNamespace, 0, namespaceName + ".", false, true, true)) {
                children.Add(knownNamespace.Substring(namespaceName.Length + 1));
            }
        }
        return children;
    }
    /// <summary>
    /// For example, using "A::B" with "A.B.C" known records "A.B" and adds a shortcut from "C" to
    /// "A.B.C". Registering a namespace twice adds a second list entry and a second set of
    /// shortcuts.
    /// </summary>
    public static void AddUsingNamespace(string namespaceName) {
        usedNamespaces.Add(namespaceName.Replace("::", "."));
        string fullName;
        System.Collections.Generic.List<string> children = GetChildNamespaces(namespaceName.Replace("::", "."));
        for (int i = 0; i < children.Count; i++) {
            fullName = namespaceName.Replace("::", ".") + "." + children[i];
            NamespaceManager.NamespaceShortcut shortcut = new NamespaceManager.NamespaceShortcut(children[i], fullName);
            namespaceShortcuts.Add(shortcut);
        }
    }
    /// <summary>
    /// Lines without "::" (when _g3044._g3053 returns -1) are left unchanged without trying any
    /// shortcut.
    /// </summary>
    public static void ExpandShortcuts(ref string line) {
        if (_g3044._g3053(line, "::") == -1) {
            return;
        }
        for (int i = 0; i < namespaceShortcuts.Count; i++) {
            namespaceShortcuts[i].Apply(ref line);
        }
    }
    public static void ClearUsings() {
        usedNamespaces.Clear();
        namespaceShortcuts.Clear();
    }
    /// <summary>
    /// Rebuilds the type table, seeded with the System.Collections.Generic types listed in
    /// ElvaLin_g3021._g3029. Usings and shortcuts are kept until ClearUsings is called.
    /// </summary>
    public static void Reset() {
        namespaceTypes.Clear();
        if (!namespaceTypes.ContainsKey("System.Collections.Generic")) {
            namespaceTypes.Add("System.Collections.Generic", new NamespaceManager.TypeSet());
            foreach (string typeName in ElvaLin_g3021._g3029) {
                namespaceTypes["System.Collections.Generic"].Add(typeName);
            }
        }
    }
    public static bool IsKnownNamespace(string namespaceName) {
        return namespaceTypes.ContainsKey(namespaceName.Replace("::", "."));
    }
    /// <summary>
    /// Types without a namespace are not recorded.
    /// </summary>
    public static void AddType(string namespaceName, string typeName) {
        if (namespaceName == null || namespaceName.Length == 0) {
            return;
        }
        namespaceName = namespaceName.Replace("::", ".");
        typeName = typeName.Replace("::", ".");
        if (!namespaceTypes.ContainsKey(namespaceName)) {
            namespaceTypes.Add(namespaceName, new NamespaceManager.TypeSet());
        }
        namespaceTypes[namespaceName].Add(typeName);
    }
    public static bool IsUsedNamespace(string namespaceName) {
        return usedNamespaces.Contains(namespaceName.Replace("::", "."));
    }
    /// <summary>
    /// Returns the live list, so changes made by a caller change the recorded usings.
    /// </summary>
    public static System.Collections.Generic.List<string> UsedNamespaces {
        get {
            return usedNamespaces;
        }
    }
    private class TypeSet {
        public void Add(string typeName) {
            if (!types.Contains(typeName)) {
                types.Add(typeName);
            }
        }
        public bool Contains(string typeName) {
            return types.Contains(typeName);
        }
        private readonly System.Collections.Generic.HashSet<string> types = new System.Collections.Generic.HashSet<string>();
        public TypeSet() {
        }
    }
    private class NamespaceShortcut {
        private readonly string partialName;
        private readonly string fullName;
        public NamespaceShortcut(string partialName, string fullName) {
            this.partialName = partialName;
            this.fullName = fullName;
        }
        /// <summary>
        /// Searches for the partial name in '::' form followed by '::', so "C.D" is searched as
        /// "C::D::". Hits are skipped when ElvaLin_g4136._g4015._g3192 or _g3208 is true for the
        /// partial name.
        /// </summary>
        public void Apply(ref string line) {
            int index = -1;
            while ((index = ElvaLin_g3076._g3123(line, partialName.Replace(".", "::") + "::", index + 1, true)) > -1) {
                if (App._g83) {
                    return;
                }
                if (!ElvaLin_g4136._g4015._g3192(partialName) && !ElvaLin_g4136._g4015._g3208(partialName)) {
                    int qualifierEnd = index + partialName.Replace(".", "::").Length;
                    // Reads the name after the qualifier and cuts it at any further '::', so
                    // "C::T::Inner" checks T.
                    string typeName = ElvaLin_g2356.ElvaLin_g2366(line, qualifierEnd + "::".Length);
                    int separatorIndex = _g3044._g3053(typeName, "::");
                    if (separatorIndex > -1) {
                        typeName = typeName.Substring(0, separatorIndex);
                    }
                    if (NamespaceManager.NamespaceContainsType(typeName.Replace("::", "."), fullName)) {
                        // For example, with full name "A.B.C" and line "C::T x", the line becomes
                        // "A::B::C::T x". The index goes from 0 to 6, so the next search starts at
                        // 7, the '::' after the inserted name.
                        line = ElvaLin_g3076._g3117(line, index, partialName.Replace(".", "::").Length, fullName.Replace(".", "::"));
                        index += fullName.Replace(".", "::").Length - 1;
                    }
                }
            }
        }
    }
}
