/*
 * Collects and renders the #include or import lines and class declarations that a generated C++
 * header or source file needs. CollectIncludes fills the header-include set, the source-include
 * set and the type-declaration map from every converted type. AddDependentSdkInclude records SDK
 * headers for every generated header, and AddFileDependentSdkInclude records them only for the
 * file named by SetCurrentFile; each is keyed by header name and by the namespace part of the
 * symbol. GetHeaderIncludes, GetSourceIncludes and GetClassDeclarations read this shared static
 * state, so the current file must be set and the collections filled before they run. Reset leaves
 * the per-file map alone; only ClearFileDependentIncludes empties it.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class IncludeManager
{
    /// <summary>
    /// Header paths gathered by CollectIncludes. Because this is a set, each path is written once,
    /// in the set's enumeration order.
    /// </summary>
    private static readonly HashSet<string> _headerIncludes = new HashSet<string>();
    private static readonly HashSet<string> _sourceIncludes = new HashSet<string>();
    /// <summary>
    /// Declarations keyed by name. GetClassDeclarations writes each value's Declaration text.
    /// </summary>
    private static readonly Dictionary<string, ConvertedType> _typeDeclarations = new Dictionary<string, ConvertedType>();
    /// <summary>
    /// Maps an SDK header name to the namespace keys it is needed for. These entries go into every
    /// header that GetHeaderIncludes builds. An empty key stands for a symbol that has no period.
    /// </summary>
    private static readonly Dictionary<string, List<string>> _dependentSdkIncludes = new Dictionary<string, List<string>>();
    /// <summary>
    /// Has the same shape as _dependentSdkIncludes, with one inner map per output file name. Only
    /// the entry for _currentFile is ever read or written.
    /// </summary>
    private static readonly Dictionary<string, Dictionary<string, List<string>>> _fileDependentSdkIncludes = new Dictionary<string, Dictionary<string, List<string>>>();
    /// <summary>
    /// Key into _fileDependentSdkIncludes. The empty string is used as an ordinary key when no file
    /// has been set.
    /// </summary>
    private static string _currentFile = "";

    /// <summary>
    /// Clears only the global collections. _currentFile and the per-file SDK map have their own
    /// reset methods.
    /// </summary>
    public static void Reset()
    {
        _headerIncludes.Clear();
        _sourceIncludes.Clear();
        _typeDeclarations.Clear();
        _dependentSdkIncludes.Clear();
    }

    public static void ResetCurrentFile()
    {
        _currentFile = "";
    }

    public static void ClearFileDependentIncludes()
    {
        _fileDependentSdkIncludes.Clear();
    }

    public static void SetCurrentFile(string fileName)
    {
        _currentFile = fileName;
    }

    public static string CurrentFile
    {
        get
        {
            return _currentFile;
        }
    }

    /// <summary>
    /// Records an SDK header needed only by the current file. It skips value types, local classes
    /// and enums, generic parameters in scope at lineNumber, symbols with no SDK include name,
    /// standard headers, aliased or declared types, and anything already recorded globally under
    /// the same key. Nothing is recorded when modules are on or the option is off.
    /// </summary>
    public static void AddFileDependentSdkInclude(string symbol, int lineNumber)
    {
        if (OutputSettings.UseModules)
        {
            return;
        }

        if (Options.Current.IncludeDependentSdkHeaders)
        {
            if (ValueTypes.IsValueType(symbol))
            {
                return;
            }

            if (LocalTypes.Instance.ContainsClass(symbol) || LocalTypes.Instance.ContainsEnum(symbol))
            {
                return;
            }

            if (GenericParameters.Instance.IsGenericParameter(symbol, lineNumber))
            {
                return;
            }

            string dependentSDKIncludeFile = SdkTypes.GetIncludeName(symbol);

            if (dependentSDKIncludeFile.Length > 0)
            {
                string key;
                // The key is everything before the last period. For example, "A.B.C" gives "A.B",
                // and "C" gives "".
                int lastPeriodIndex = symbol.LastIndexOf('.');
                if (lastPeriodIndex > -1)
                {
                    key = symbol.Substring(0, lastPeriodIndex);
                }
                else
                {
                    key = "";
                }

                // A global entry is already written into every header, so adding the same header
                // and key per file would duplicate the include.
                if (_dependentSdkIncludes.ContainsKey(dependentSDKIncludeFile) && _dependentSdkIncludes[dependentSDKIncludeFile].Contains(key))
                {
                    return;
                }

                if (!StandardLibrary.IsStandardHeader(dependentSDKIncludeFile))
                {
                    if (App.IsCSharpSource)
                    {
                        if (symbol == "var")
                        {
                            return;
                        }
                    }
                    else if (App.IsJavaSource && TextHelper.StartsWithOrdinal(symbol, "java."))
                    {
                        return;
                    }

                    // Aliased types and types declared in the converted code at this line need no
                    // SDK header. The "::" separators are turned into "." to match the
                    // declared-type lookup.
                    if (TypeAliases.GetAlias(symbol).Length > 0 || DeclaredTypes.Instance.Contains(symbol.Replace("::", "."), lineNumber))
                    {
                        return;
                    }

                    // Creates the file's map and the header's list on first use, so the indexers
                    // below cannot throw.
                    if (!_fileDependentSdkIncludes.ContainsKey(_currentFile))
                    {
                        _fileDependentSdkIncludes.Add(_currentFile, new Dictionary<string, List<string>>());
                    }

                    if (!_fileDependentSdkIncludes[_currentFile].ContainsKey(dependentSDKIncludeFile))
                    {
                        _fileDependentSdkIncludes[_currentFile].Add(dependentSDKIncludeFile, new List<string>());
                    }

                    // Adds the key unless it is already listed. An empty key is also dropped once
                    // the list has any entry. For example, with ["A.B"] already listed, "" is not
                    // added. A namespaced key is still added after an empty one.
                    if (!_fileDependentSdkIncludes[_currentFile][dependentSDKIncludeFile].Contains(key) && !(key.Length == 0 && _fileDependentSdkIncludes[_currentFile][dependentSDKIncludeFile].Count > 0))
                    {
                        _fileDependentSdkIncludes[_currentFile][dependentSDKIncludeFile].Add(key);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records an SDK header that every generated header should include. Unlike the per-file
    /// version, it does not check for value types or local types. Symbols with the listed prefixes
    /// are never recorded.
    /// </summary>
    public static void AddDependentSdkInclude(string symbol, int lineNumber)
    {
        if (OutputSettings.UseModules)
        {
            return;
        }

        if (Options.Current.IncludeDependentSdkHeaders)
        {
            if (GenericParameters.Instance.IsGenericParameter(symbol, lineNumber))
            {
                return;
            }

            if (TextHelper.StartsWithOrdinal(symbol, "DorbevoCoreTemp") || TextHelper.StartsWithOrdinal(symbol, "unknown::") || TextHelper.StartsWithOrdinal(symbol, "std::"))
            {
                return;
            }

            string dependentSDKIncludeFile = SdkTypes.GetIncludeName(symbol);

            if (dependentSDKIncludeFile.Length > 0)
            {
                string key;
                int lastPeriodIndex = symbol.LastIndexOf('.');
                if (lastPeriodIndex > -1)
                {
                    key = symbol.Substring(0, lastPeriodIndex);
                }
                else
                {
                    key = "";
                }

                // Promoting a header and key to the global map removes the same pair from the
                // current file's map, so the header does not include it twice. This removal
                // happens before the standard-header and alias checks below.
                if (_fileDependentSdkIncludes.ContainsKey(_currentFile) && _fileDependentSdkIncludes[_currentFile].ContainsKey(dependentSDKIncludeFile) && _fileDependentSdkIncludes[_currentFile][dependentSDKIncludeFile].Contains(key))
                {
                    _fileDependentSdkIncludes[_currentFile][dependentSDKIncludeFile].Remove(key);
                }

                if (!StandardLibrary.IsStandardHeader(dependentSDKIncludeFile))
                {
                    if (TypeAliases.GetAlias(symbol).Length > 0 || DeclaredTypes.Instance.Contains(symbol.Replace("::", "."), lineNumber))
                    {
                        return;
                    }

                    if (!_dependentSdkIncludes.ContainsKey(dependentSDKIncludeFile))
                    {
                        _dependentSdkIncludes.Add(dependentSDKIncludeFile, new List<string>());
                    }

                    // Applies the same rule for empty keys as the per-file method: "" is added
                    // only to an empty list.
                    if (!_dependentSdkIncludes[dependentSDKIncludeFile].Contains(key) && !(key.Length == 0 && _dependentSdkIncludes[dependentSDKIncludeFile].Count > 0))
                    {
                        _dependentSdkIncludes[dependentSDKIncludeFile].Add(key);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each converted type adds its own entries to the three shared collections. The results build
    /// up across calls until Reset.
    /// </summary>
    public static void CollectIncludes(string fileName, string folder, bool isHeader, bool isSnippet, List<string> namespaces, bool isPartial)
    {
        foreach (ConvertedType type in TypeConverter.ConvertedTypes)
        {
            type.CollectIncludes(fileName, folder, isHeader, isSnippet, namespaces, isPartial, _headerIncludes, _sourceIncludes, _typeDeclarations);
        }
    }

    /// <summary>
    /// Builds the include block in a fixed order. First comes the optional math define, then
    /// collected headers, then global SDK headers, then the current file's SDK headers unless
    /// excludeFileDependencies is set. After that come the unit's own includes, then one line for
    /// each helper that has been used. Lines end in \r\n.
    /// </summary>
    public static string GetHeaderIncludes(string folder, CodeUnit unit, bool useMathDefines, bool excludeFileDependencies)
    {
        string includeFiles = "";

        // The define comes first so that it is in effect before any header that reads it is
        // included.
        if (useMathDefines)
        {
            includeFiles += "#define _USE_MATH_DEFINES\r\n";
        }

        if (_headerIncludes.Count > 0)
        {
            foreach (string header in _headerIncludes)
            {
                // In module mode each header becomes an import of its module name, and no relative
                // path is computed.
                if (OutputSettings.UseModules)
                {
                    includeFiles += "import " + PathHelper.GetModuleName(header) + ";\r\n";
                }
                else
                {
                    string newHeader = IncludeManager.GetRelativePath(header, folder);
                    includeFiles += "#include \"" + newHeader + "\"\r\n";
                }
            }
        }

        // SDK headers are written only as #include lines, so they are left out entirely in module
        // mode.
        if (!OutputSettings.UseModules && Options.Current.IncludeDependentSdkHeaders)
        {
            foreach (string dependentSDKInclude in _dependentSdkIncludes.Keys)
            {
                foreach (string pathKey in _dependentSdkIncludes[dependentSDKInclude])
                {
                    if (pathKey.Length > 0)
                    {
                        // The file name is the key, an underscore, the header name and ".h". For
                        // example, key "A.B" with header "X" gives "A.B_X.h", while an empty key
                        // gives "X.h".
                        string newHeader = IncludeManager.GetRelativePath(pathKey + "_" + dependentSDKInclude + ".h", folder);
                        includeFiles += "#include \"" + newHeader + "\"\r\n";
                    }
                    else
                    {
                        string newHeader = IncludeManager.GetRelativePath(dependentSDKInclude + ".h", folder);
                        includeFiles += "#include \"" + newHeader + "\"\r\n";
                    }
                }
            }

            // These per-file entries come from the map for _currentFile. The caller can leave them
            // out with excludeFileDependencies.
            if (!excludeFileDependencies && _fileDependentSdkIncludes.ContainsKey(_currentFile))
            {
                foreach (string dependentSDKInclude in _fileDependentSdkIncludes[_currentFile].Keys)
                {
                    foreach (string pathKey in _fileDependentSdkIncludes[_currentFile][dependentSDKInclude])
                    {
                        if (pathKey.Length > 0)
                        {
                            string newHeader = IncludeManager.GetRelativePath(pathKey + "_" + dependentSDKInclude + ".h", folder);
                            includeFiles += "#include \"" + newHeader + "\"\r\n";
                        }
                        else
                        {
                            string newHeader = IncludeManager.GetRelativePath(dependentSDKInclude + ".h", folder);
                            includeFiles += "#include \"" + newHeader + "\"\r\n";
                        }
                    }
                }
            }
        }

        // The unit adds its own includes here, after the SDK headers and before the helper
        // headers.
        unit.AppendIncludes(ref includeFiles);

        // Each helper block below is written only if HelperUsage marked that helper as used during
        // conversion. The order of these blocks sets the include order.
        if (HelperUsage.IsUsed(HelperKind.GeneralHelper))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(GeneralHelper.HeaderFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(GeneralHelper.HeaderFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.RectangularArrays))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(RectangularArraysHelper.HeaderFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(RectangularArraysHelper.HeaderFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.EventSimulation))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(HelperClassesCSharpToCPlus.EventSimulationClassFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(HelperClassesCSharpToCPlus.EventSimulationClassFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.BankersRounding))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(DotNetToCPlusHelperClasses.BankersRoundingHelperClassFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(DotNetToCPlusHelperClasses.BankersRoundingHelperClassFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.StringHelper))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(DotNetToCPlusHelperClasses.StringHelperClassFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(DotNetToCPlusHelperClasses.StringHelperClassFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.StringBuilderHelper))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(DotNetToCPlusHelperClasses.StringBuilderHelperClassFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(DotNetToCPlusHelperClasses.StringBuilderHelperClassFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.FileSystem))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(DotNetToCPlusHelperClasses.FileSystemHelperClassFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(DotNetToCPlusHelperClasses.FileSystemHelperClassFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.FloatingPointToIntegerHelper))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.VectorHelper))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(DotNetToCPlusHelperClasses.VectorHelperClassFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(DotNetToCPlusHelperClasses.VectorHelperClassFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        if (HelperUsage.IsUsed(HelperKind.DisposableInterface))
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(DotNetToCPlusHelperClasses.DisposableInterfaceFileName) + ";\r\n";
            }
            else
            {
                string newHeader = IncludeManager.GetRelativePath(DotNetToCPlusHelperClasses.DisposableInterfaceFileName, folder);
                includeFiles += "#include \"" + newHeader + "\"\r\n";
            }
        }

        // A trailing blank line separates the block from the code that follows. With nothing
        // collected, the result stays "".
        if (includeFiles.Length > 0)
        {
            includeFiles += "\r\n";
        }

        return includeFiles;
    }

    /// <summary>
    /// Makes path relative to folder, which is split on '/'. If path starts with folder, the folder
    /// prefix is removed. Otherwise one "../" is added for each '/' in the part of folder beyond
    /// the common origin, followed by path minus that origin. An empty folder returns path
    /// unchanged.
    /// </summary>
    private static string GetRelativePath(string path, string folder)
    {
        if (folder.Length > 0)
        {
            if (StringUtilities.MatchesAt(path, 0, folder, false, false, false))
            {
                return path.Substring(folder.Length);
            }

            string commonPathOrigin = PathHelper.GetCommonPathOrigin(path, folder);
            if (commonPathOrigin.Length > 0)
            {
                // For example, folder "src/a/" and path "src/b/x.h" with common origin "src/"
                // leave "a/", which has one '/', so the result is "../b/x.h".
                return StringUtilities.Repeat(StringUtilities.CountOccurrences(folder.Substring(commonPathOrigin.Length), '/'), "../") + path.Substring(commonPathOrigin.Length);
            }
            else
            {
                // With no common origin, one "../" is added for each '/' in the whole folder.
                return StringUtilities.Repeat(StringUtilities.CountOccurrences(folder, '/'), "../") + path;
            }
        }

        return path;
    }

    /// <summary>
    /// Builds the source file's include block in this order: the precompiled header (not in module
    /// mode), then the file's own header, or the snippet header when there is none and
    /// App.IsSnippet is set. The collected source includes follow, then the current file's SDK
    /// headers. Global SDK headers are not written here.
    /// </summary>
    public static string GetSourceIncludes(string headerFile, string folder)
    {
        string includeFiles = "";

        if (Options.Current.UsePrecompiledHeader && !OutputSettings.UseModules)
        {
            includeFiles += "#include \"stdafx.h\"\r\n";
        }

        if (headerFile.Length > 0)
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import " + PathHelper.GetModuleName(headerFile) + ";\r\n";
            }
            else
            {
                // headerFile is written as given and is not passed through GetRelativePath, unlike
                // the other entries.
                includeFiles += "#include \"" + headerFile + "\"\r\n";
            }
        }
        else if (App.IsSnippet)
        {
            if (OutputSettings.UseModules)
            {
                includeFiles += "import snippet;\r\n";
            }
            else
            {
                includeFiles += "#include \"snippet.h\"\r\n";
            }
        }

        if (_sourceIncludes.Count > 0)
        {
            foreach (string header in _sourceIncludes)
            {
                if (OutputSettings.UseModules)
                {
                    includeFiles += "import " + PathHelper.GetModuleName(header) + ";\r\n";
                }
                else
                {
                    string newHeader = IncludeManager.GetRelativePath(header, folder);
                    includeFiles += "#include \"" + newHeader + "\"\r\n";
                }
            }
        }

        if (!OutputSettings.UseModules && Options.Current.IncludeDependentSdkHeaders && _fileDependentSdkIncludes.ContainsKey(_currentFile))
        {
            foreach (string dependentSDKInclude in _fileDependentSdkIncludes[_currentFile].Keys)
            {
                foreach (string pathKey in _fileDependentSdkIncludes[_currentFile][dependentSDKInclude])
                {
                    if (pathKey.Length > 0)
                    {
                        string newHeader = IncludeManager.GetRelativePath(pathKey + "_" + dependentSDKInclude + ".h", folder);
                        includeFiles += "#include \"" + newHeader + "\"\r\n";
                    }
                    else
                    {
                        string newHeader = IncludeManager.GetRelativePath(dependentSDKInclude + ".h", folder);
                        includeFiles += "#include \"" + newHeader + "\"\r\n";
                    }
                }
            }
        }

        if (includeFiles.Length > 0)
        {
            includeFiles += "\r\n";
        }

        return includeFiles;
    }

    /// <summary>
    /// Joins the Declaration text of each collected type and, when asked, a declaration for each of
    /// the current file's SDK header and key pairs. Forward declarations are placed in front only
    /// when there is at least one class declaration. Otherwise the result is "" even if forward
    /// declarations exist.
    /// </summary>
    public static string GetClassDeclarations(bool includeDependentSdkClasses)
    {
        string forwardDeclarations = "";
        DeclarationWriter.AppendForwardDeclarations(ref forwardDeclarations, TypeDeclarations.ForwardClassDeclarations);

        string classDeclarations = "";
        if (_typeDeclarations.Count > 0)
        {
            foreach (string name in _typeDeclarations.Keys)
            {
                ConvertedType type = _typeDeclarations[name];
                classDeclarations += type.Declaration + "\r\n";
            }
        }

        if (!OutputSettings.UseModules && includeDependentSdkClasses && Options.Current.IncludeDependentSdkHeaders && _fileDependentSdkIncludes.ContainsKey(_currentFile))
        {
            foreach (string dependentSDKInclude in _fileDependentSdkIncludes[_currentFile].Keys)
            {
                foreach (string pathKey in _fileDependentSdkIncludes[_currentFile][dependentSDKInclude])
                {
                    // One declaration is written for each key, including the empty key.
                    classDeclarations += TypeConverter.GetDependentSdkClassDeclaration(pathKey, dependentSDKInclude, "", false) + "\r\n";
                }
            }
        }

        if (classDeclarations.Length > 0)
        {
            if (forwardDeclarations.Length > 0)
            {
                classDeclarations = forwardDeclarations + "\r\n" + classDeclarations + "\r\n";
            }
            else
            {
                classDeclarations += "\r\n";
            }
        }

        return classDeclarations;
    }
}
