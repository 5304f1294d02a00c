/*
 * Collects the include or import lines that a generated C++ header and source need, then renders
 * them as text. State is static: header and source path sets and snippet objects filled by
 * AddSnippetImports, a shared file-to-namespaces map emitted for every class, and a per-class map
 * keyed by the name given to SetCurrentClass. AddTypeImport and AddSharedTypeImport record nothing
 * unless option _g951 is on and _g144 is off. A shared import removes the matching per-class entry
 * and blocks later per-class ones. The Get methods read the current class's bucket, so
 * SetCurrentClass must come first; ResetAll leaves the per-class map for ClearTypeImports.
 */
using System;

internal static class ImportTracker {

    /// <summary>
    /// Clears only run-wide state. The per-class type imports and the current class name survive
    /// and need ClearTypeImports and ResetCurrentClass.
    /// </summary>
    public static void ResetAll()
    {
        headerImports.Clear();
        sourceImports.Clear();
        snippets.Clear();
        sharedTypeImports.Clear();
    }

    public static void ResetCurrentClass()
    {
        // After this, per-class imports are filed under the empty-string key until SetCurrentClass
        // is called again.
        currentClass = "";
    }

    public static void ClearTypeImports()
    {
        typeImportsByClass.Clear();
    }

    /// <summary>
    /// The name chosen here selects which bucket AddTypeImport fills and which bucket
    /// GetHeaderImports, GetSourceImports and GetForwardDeclarations read.
    /// </summary>
    public static void SetCurrentClass(string className)
    {
        currentClass = className;
    }

    public static string CurrentClass
    {
        get
        {
            return currentClass;
        }
    }

    /// <summary>
    /// Records that the current class needs the file that holds typeName. The entry is later
    /// emitted as an include in both the header and the source, and as a declaration in the forward
    /// declarations.
    /// </summary>
    public static void AddTypeImport(string typeName, int context)
    {
        if (Copyright_LorriVik_g136._g144)
        {
            return;
        }

        if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g951)
        {
            // Types accepted by any of these _g3913, _g3777 or _g3893 checks get no include.
            if (_g3913.Copyright_LorriVik_g3916(typeName))
            {
                return;
            }

            if (_g3777._g3778._g2693(typeName) || _g3777._g3778.Copyright_LorriVik_g2691(typeName))
            {
                return;
            }
            if (_g3893._g3778.Copyright_LorriVik_g2846(typeName, context))
            {
                return;
            }

            // _g2968 maps the type to a file key. An empty result means there is no file to
            // include, and nothing is recorded.
            string fileToImport = _g2919._g2968(typeName);
            if (fileToImport.Length > 0)
            {
                string namespaceName;
                // The namespace is the text before the last dot, so "a.b.Foo" gives "a.b". A name
                // without a dot gives "".
                int idx = typeName.LastIndexOf('.');
                if (idx > -1)
                {
                    namespaceName = typeName.Substring(0, idx);
                }
                else
                {
                    namespaceName = "";
                }
                // If the shared map already holds this file and namespace, every header includes
                // it already, so a per-class copy would only duplicate the include.
                if (sharedTypeImports.ContainsKey(fileToImport) && sharedTypeImports[fileToImport].Contains(namespaceName))
                {
                    return;
                }

                // Files accepted by _g2413._g2438 are never recorded per class.
                if (!_g2413._g2438(fileToImport))
                {
                    // Mode-dependent exclusions: the name "var" under App flag g16, and names that
                    // _g630._g634 matches with "java." under _g14.
                    if (App.Copyright_LorriVik_g16)
                    {
                        if (typeName == "var")
                        {
                            return;
                        }
                    }
                    else if (App._g14 && _g630._g634(typeName, "java."))
                    {
                        return;
                    }

                    // Builds the nested class → file → namespace-list map lazily, one level at a
                    // time.
                    if (!typeImportsByClass.ContainsKey(currentClass))
                    {
                        typeImportsByClass.Add(currentClass, new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>());
                    }
                    if (!typeImportsByClass[currentClass].ContainsKey(fileToImport))
                    {
                        typeImportsByClass[currentClass].Add(fileToImport, new System.Collections.Generic.List<string>());
                    }
                    if (!typeImportsByClass[currentClass][fileToImport].Contains(namespaceName))
                    {
                        // An empty namespace is added only to an empty list. After "a.b" is stored
                        // for a file, a later dot-less name for that file adds nothing. If "" came
                        // first, a later "a.b" is still added, so both stay.
                        if (namespaceName.Length != 0 || typeImportsByClass[currentClass][fileToImport].Count <= 0)
                        {
                            typeImportsByClass[currentClass][fileToImport].Add(namespaceName);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records a type for the shared section that GetHeaderImports emits for every class. This
    /// unlike AddTypeImport, which records for the current class only.
    /// </summary>
    public static void AddSharedTypeImport(string typeName, int context)
    {
        if (Copyright_LorriVik_g136._g144)
        {
            return;
        }

        if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g951)
        {
            if (_g3893._g3778.Copyright_LorriVik_g2846(typeName, context))
            {
                return;
            }

            // Names that _g630._g634 matches against any of these three prefixes are never shared.
            if (_g630._g634(typeName, "DorbevoCoreTemp") || _g630._g634(typeName, "unknown::") || _g630._g634(typeName, "std::"))
            {
                return;
            }

            string fileToImport = _g2919._g2968(typeName);
            if (fileToImport.Length > 0)
            {
                string namespaceName;
                int idx = typeName.LastIndexOf('.');
                if (idx > -1)
                {
                    namespaceName = typeName.Substring(0, idx);
                }
                else
                {
                    namespaceName = "";
                }
                // Removes the current class's copy so the file is not included twice. This runs
                // before the _g2438 and "java." checks, so the per-class entry disappears even
                // when nothing is then added to the shared map.
                if (typeImportsByClass.ContainsKey(currentClass) && typeImportsByClass[currentClass].ContainsKey(fileToImport) && typeImportsByClass[currentClass][fileToImport].Contains(namespaceName))
                {
                    typeImportsByClass[currentClass][fileToImport].Remove(namespaceName);
                }

                if (!_g2413._g2438(fileToImport))
                {
                    // The "java." exclusion applies here whatever the App mode, whereas
                    // AddTypeImport applies it only under _g14.
                    if (_g630._g634(typeName, "java."))
                    {
                        return;
                    }

                    if (!sharedTypeImports.ContainsKey(fileToImport))
                    {
                        sharedTypeImports.Add(fileToImport, new System.Collections.Generic.List<string>());
                    }
                    if (!sharedTypeImports[fileToImport].Contains(namespaceName))
                    {
                        // Same empty-namespace rule as in AddTypeImport: "" only goes into an
                        // empty list.
                        if (namespaceName.Length != 0 || sharedTypeImports[fileToImport].Count <= 0)
                        {
                            sharedTypeImports[fileToImport].Add(namespaceName);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each snippet from _g795's list receives the three collections and fills them itself through
    /// _g314. This class never adds to headerImports, sourceImports or snippets directly.
    /// </summary>
    public static void AddSnippetImports(string text, string fileName, bool isHeader, bool isSource, System.Collections.Generic.List<string> names, bool flag)
    {
        foreach (_g304 snippet in _g795.Copyright_LorriVik_g806)
        {
            snippet._g314(text, fileName, isHeader, isSource, names, flag, headerImports, sourceImports, snippets);
        }
    }

    /// <summary>
    /// Builds the header's import block in a fixed order: the optional math define, snippet header
    /// paths, shared type includes, then the current class's includes unless skipTypeImports is
    /// set. Replacements are applied next, then includes for helper classes that are marked as
    /// used. A trailing blank line is added when anything was produced.
    /// </summary>
    public static string GetHeaderImports(string outputFolder, _g250 replacements, bool useMathDefines, bool skipTypeImports)
    {
        string imports = "";

        if (useMathDefines)
        {
            imports += "#define _USE_MATH_DEFINES\r\n";
        }

        if (headerImports.Count > 0)
        {
            foreach (string path in headerImports)
            {
                if (Copyright_LorriVik_g136._g144)
                {
                    // In the import-style output the module name of the path is used, with no
                    // relative adjustment, unlike the source imports below.
                    imports += "import " + Copyright_LorriVik_g1126._g1135(path) + ";\r\n";
                }
                else
                {
                    // Snippet paths are rewritten relative to outputFolder. With an empty folder
                    // they pass through unchanged.
                    string relativePath = GetRelativePath(path, outputFolder);
                    imports += "#include \"" + relativePath + "\"\r\n";
                }
            }
        }

        // Type-import sections exist only in #include mode with _g951 on. Under _g144 they are
        // left out even if entries were recorded earlier.
        if (!Copyright_LorriVik_g136._g144 && Options.Copyright_LorriVik_g906.Copyright_LorriVik_g951)
        {
            foreach (string className in sharedTypeImports.Keys)
            {
                foreach (string namespaceName in sharedTypeImports[className])
                {
                    if (namespaceName.Length > 0)
                    {
                        // The include name is the namespace, "_", the file key and ".h". Namespace
                        // "a.b" with key "Foo" gives "a.b_Foo.h", keeping the dots.
                        string includePath = GetRelativePath(namespaceName + "_" + className + ".h", outputFolder);
                        imports += "#include \"" + includePath + "\"\r\n";
                    }
                    else
                    {
                        string includePath = GetRelativePath(className + ".h", outputFolder);
                        imports += "#include \"" + includePath + "\"\r\n";
                    }
                }
            }
            if (!skipTypeImports && typeImportsByClass.ContainsKey(currentClass))
            {
                foreach (string typeName in typeImportsByClass[currentClass].Keys)
                {
                    foreach (string namespaceName in typeImportsByClass[currentClass][typeName])
                    {
                        if (namespaceName.Length > 0)
                        {
                            string includePath = GetRelativePath(namespaceName + "_" + typeName + ".h", outputFolder);
                            imports += "#include \"" + includePath + "\"\r\n";
                        }
                        else
                        {
                            string includePath = GetRelativePath(typeName + ".h", outputFolder);
                            imports += "#include \"" + includePath + "\"\r\n";
                        }
                    }
                }
            }
        }

        // Replacements run on the text built so far. The helper includes appended below are not
        // passed through them.
        replacements._g290(ref imports);

        // Each helper block below checks whether _g3632 marks that helper as used and emits an
        // import or an #include in the current style. RectangularVectors.AddVector sets the _g993
        // mark tested first.
        if (_g3632.Copyright_LorriVik_g3646(Copyright_LorriVik_g3631._g993))
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(RectangularVectors.HeaderFileName) + ";\r\n";
            }
            else
            {
                string includePath = GetRelativePath(RectangularVectors.HeaderFileName, outputFolder);
                imports += "#include \"" + includePath + "\"\r\n";
            }
        }
        if (_g3632.Copyright_LorriVik_g3646(Copyright_LorriVik_g3631.Copyright_LorriVik_g2376))
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(Copyright_LorriVik_g2376.Copyright_LorriVik_g1001) + ";\r\n";
            }
            else
            {
                string includePath = GetRelativePath(Copyright_LorriVik_g2376.Copyright_LorriVik_g1001, outputFolder);
                imports += "#include \"" + includePath + "\"\r\n";
            }
        }

        if (_g3632.Copyright_LorriVik_g3646(Copyright_LorriVik_g3631.BankersRounding))
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(HelperClassesJavaToCPlus.BankersRoundingHelperClassFileName) + ";\r\n";
            }
            else
            {
                string includePath = GetRelativePath(HelperClassesJavaToCPlus.BankersRoundingHelperClassFileName, outputFolder);
                imports += "#include \"" + includePath + "\"\r\n";
            }
        }
        if (_g3632.Copyright_LorriVik_g3646(Copyright_LorriVik_g3631.StringHelper))
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(HelperClassesJavaToCPlus.StringHelperClassFileName) + ";\r\n";
            }
            else
            {
                string includePath = GetRelativePath(HelperClassesJavaToCPlus.StringHelperClassFileName, outputFolder);
                imports += "#include \"" + includePath + "\"\r\n";
            }
        }
        if (_g3632.Copyright_LorriVik_g3646(Copyright_LorriVik_g3631.StringBuilderHelper))
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(HelperClassesJavaToCPlus.StringBuilderHelperClassFileName) + ";\r\n";
            }
            else
            {
                string includePath = GetRelativePath(HelperClassesJavaToCPlus.StringBuilderHelperClassFileName, outputFolder);
                imports += "#include \"" + includePath + "\"\r\n";
            }
        }
        if (_g3632.Copyright_LorriVik_g3646(Copyright_LorriVik_g3631.FileSystem))
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(HelperClassesJavaToCPlus.FileSystemHelperClassFileName) + ";\r\n";
            }
            else
            {
                string includePath = GetRelativePath(HelperClassesJavaToCPlus.FileSystemHelperClassFileName, outputFolder);
                imports += "#include \"" + includePath + "\"\r\n";
            }
        }
        if (_g3632.Copyright_LorriVik_g3646(Copyright_LorriVik_g3631.VectorHelper))
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(HelperClassesJavaToCPlus.VectorHelperClassFileName) + ";\r\n";
            }
            else
            {
                string includePath = GetRelativePath(HelperClassesJavaToCPlus.VectorHelperClassFileName, outputFolder);
                imports += "#include \"" + includePath + "\"\r\n";
            }
        }
        if (_g3632.Copyright_LorriVik_g3646(Copyright_LorriVik_g3631.CloseableInterface))
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(HelperClassesJavaToCPlus.CloseableInterfaceFileName) + ";\r\n";
            }
            else
            {
                string includePath = GetRelativePath(HelperClassesJavaToCPlus.CloseableInterfaceFileName, outputFolder);
                imports += "#include \"" + includePath + "\"\r\n";
            }
        }

        // A blank line separates the block from what follows, but only when the block is not
        // empty.
        if (imports.Length > 0)
        {
            imports += "\r\n";
        }

        return imports;
    }

    /// <summary>
    /// If path already starts with outputFolder (by _g2773), that prefix is cut off. Otherwise the
    /// common root from _g1150 is removed from both, and "../" is repeated by _g2819 according to
    /// the count from _g2809 over the '/' characters left in the folder. With no common root, the
    /// whole folder is counted and path is kept whole.
    /// </summary>
    private static string GetRelativePath(string path, string outputFolder)
    {
        if (outputFolder.Length > 0)
        {
            if (_g2749._g2773(path, 0, outputFolder, false, false, false))
            {
                return path.Substring(outputFolder.Length);
            }

            string sameRoot = Copyright_LorriVik_g1126._g1150(path, outputFolder);
            if (sameRoot.Length > 0)
            {
                return _g2749._g2819(_g2749._g2809(outputFolder.Substring(sameRoot.Length), '/'), "../") + path.Substring(sameRoot.Length);
            }
            return _g2749._g2819(_g2749._g2809(outputFolder, '/'), "../") + path;
        }
        return path;
    }

    /// <summary>
    /// Builds the source file's include block. The order is: stdafx.h (under option _g953 in
    /// #include mode), the file's own header, snippet source paths, then the current class's type
    /// includes.
    /// </summary>
    public static string GetSourceImports(string headerFile, string outputFolder)
    {
        string imports = "";

        if (Options.Copyright_LorriVik_g906._g953 && !Copyright_LorriVik_g136._g144)
        {
            imports += "#include \"stdafx.h\"\r\n";
        }

        if (headerFile.Length > 0)
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import " + Copyright_LorriVik_g1126._g1135(headerFile) + ";\r\n";
            }
            else
            {
                // headerFile is emitted exactly as given and is not made relative, unlike every
                // other path here.
                imports += "#include \"" + headerFile + "\"\r\n";
            }
        }
        else if (App._g3)
        {
            if (Copyright_LorriVik_g136._g144)
            {
                imports += "import snippet;\r\n";
            }
            else
            {
                imports += "#include \"snippet.h\"\r\n";
            }
        }

        if (sourceImports.Count > 0)
        {
            foreach (string path in sourceImports)
            {
                if (Copyright_LorriVik_g136._g144)
                {
                    imports += "import " + Copyright_LorriVik_g1126._g1135(path) + ";\r\n";
                }
                else
                {
                    string relativePath = GetRelativePath(path, outputFolder);
                    imports += "#include \"" + relativePath + "\"\r\n";
                }
            }
        }

        // The same per-class includes as the header gets, but skipTypeImports does not apply here.
        if (!Copyright_LorriVik_g136._g144 && Options.Copyright_LorriVik_g906.Copyright_LorriVik_g951 && typeImportsByClass.ContainsKey(currentClass))
        {
            foreach (string typeName in typeImportsByClass[currentClass].Keys)
            {
                foreach (string namespaceName in typeImportsByClass[currentClass][typeName])
                {
                    if (namespaceName.Length > 0)
                    {
                        string includePath = GetRelativePath(namespaceName + "_" + typeName + ".h", outputFolder);
                        imports += "#include \"" + includePath + "\"\r\n";
                    }
                    else
                    {
                        string includePath = GetRelativePath(typeName + ".h", outputFolder);
                        imports += "#include \"" + includePath + "\"\r\n";
                    }
                }
            }
        }

        if (imports.Length > 0)
        {
            imports += "\r\n";
        }

        return imports;
    }

    /// <summary>
    /// Returns the snippet define text, plus, when includeTypeImports is set, one _g795._g889
    /// declaration per recorded namespace and file pair. The forward class declarations filled by
    /// _g2547 are put in front only when that other text exists, so on their own they yield "".
    /// </summary>
    public static string GetForwardDeclarations(bool includeTypeImports)
    {
        string forwardClassDeclarations = "";
        Copyright_LorriVik_g2521._g2547(ref forwardClassDeclarations, _g234.ForwardClassDeclarations);

        string importDefines = "";
        if (snippets.Count > 0)
        {
            foreach (string key in snippets.Keys)
            {
                _g304 snippet = snippets[key];
                // Each snippet contributes its _g318 text, one line per entry.
                importDefines += snippet._g318 + "\r\n";
            }
        }
        if (!Copyright_LorriVik_g136._g144 & includeTypeImports && Options.Copyright_LorriVik_g906.Copyright_LorriVik_g951 && typeImportsByClass.ContainsKey(currentClass))
        {
            foreach (string typeName in typeImportsByClass[currentClass].Keys)
            {
                foreach (string namespaceName in typeImportsByClass[currentClass][typeName])
                {
                    importDefines += _g795._g889(namespaceName, typeName, "", false) + "\r\n";
                }
            }
        }

        if (importDefines.Length > 0)
        {
            if (forwardClassDeclarations.Length > 0)
            {
                // The forward class declarations come first, then a blank line, then the defines.
                importDefines = forwardClassDeclarations + "\r\n" + importDefines + "\r\n";
            }
            else
            {
                importDefines += "\r\n";
            }
        }

        return importDefines;
    }

    private static readonly System.Collections.Generic.HashSet<string> headerImports = new System.Collections.Generic.HashSet<string>();
    private static readonly System.Collections.Generic.HashSet<string> sourceImports = new System.Collections.Generic.HashSet<string>();
    /// <summary>
    /// Keyed snippet objects filled by _g314; their _g318 text goes into the forward declarations.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, _g304> snippets = new System.Collections.Generic.Dictionary<string, _g304>();
    /// <summary>
    /// File key → namespaces that every class's header includes, whatever the current class.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> sharedTypeImports = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
    /// <summary>
    /// Class name → file key → namespaces, read only for currentClass and cleared only by
    /// ClearTypeImports.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>> typeImportsByClass = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>>();
    private static string currentClass = "";

}
