using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// Collects the headers to include in the converted files and builds
/// the include or import lines and forward declarations for them.
/// </summary>
internal static class HeaderIncludes
{
	/// <summary>
	/// A list of includes to add for snippet types, where the
	/// include will be added before the includes for other types.
	/// </summary>
	private static readonly HashSet<string> leadingIncludes = new HashSet<string>();
	/// <summary>
	/// A list of includes to add for snippet types, where the
	/// include will be added after the includes for other types.
	/// </summary>
	private static readonly HashSet<string> trailingIncludes = new HashSet<string>();
	/// <summary>
	/// A dictionary of helper classes by qualified name.
	/// </summary>
	private static readonly Dictionary<string, HelperClassProperties> helperClasses = new Dictionary<string, HelperClassProperties>();
	/// <summary>
	/// A dictionary of headers to be included.  The keys are the header names,
	/// and the values are the namespaces of the types.
	/// </summary>
	private static readonly Dictionary<string, List<string>> includes = new Dictionary<string, List<string>>();
	/// <summary>
	/// A dictionary of snippet includes by the base path of the snippet part.
	/// </summary>
	private static readonly Dictionary<string, Dictionary<string, List<string>>> snippetIncludes = new Dictionary<string, Dictionary<string, List<string>>>();
	/// <summary>
	/// A string including the base path of the current part of the snippet.
	/// </summary>
	private static string snippetBase = "";
	/// <summary>
	/// Clears the static fields in this class.
	/// </summary>
	public static void ClearStaticFields()
	{
		// snippetIncludes is not cleared here, so the includes of each snippet part survive until
		// ClearIncludes is called.
		leadingIncludes.Clear();
		trailingIncludes.Clear();
		helperClasses.Clear();
		includes.Clear();
	}
	/// <summary>
	/// Clears the base path of the current part of the snippet.
	/// </summary>
	public static void ClearSnippetBase()
	{
		snippetBase = "";
	}
	/// <summary>
	/// Clears the snippet includes dictionary.
	/// </summary>
	public static void ClearIncludes()
	{
		snippetIncludes.Clear();
	}
	/// <summary>
	/// Sets a string including the base path of the current 
	/// part of the snippet.
	/// </summary>
	/// <param name="s">String.</param>
	public static void SetSnippetBase(string s)
	{
		snippetBase = s;
	}

	/// <summary>
	/// Gets a string including the base path of the current 
	/// part of the snippet.
	/// </summary>
	public static string SnippetBase
	{
		get { return snippetBase; }
	}

	/// <summary>
	/// Adds the header of a type used in the current part of the snippet.
	/// </summary>
	/// <param name="typeName">Name of the type.</param>
	/// <param name="position">Position where the type is used.</param>
	public static void AddSnippetInclude(string typeName, int position)
	{
		// With modules, headers are imported as modules instead of included by type, so no
		// per-type header is tracked.
		if (ConversionSettings.UseModules)
			return;
		if (!Options.Current.IncludeTypeHeaders)
			return;
		if (ValueTypes.IsValueType(typeName))
			return;
		if (DeclaredTypes.Instance.IsEnum(typeName) || DeclaredTypes.Instance.IsDelegate(typeName))
			return;
		if (TypeParameters.Instance.IsTypeParameter(typeName, position))
			return;
		string headerName = TypeNames.HeaderName(typeName);
		if (headerName.Length == 0)
			return;
		string namespaceName;
		int lastDot = typeName.LastIndexOf('.');
		if (lastDot > -1)
			namespaceName = typeName.Substring(0, lastDot);
		else
			namespaceName = "";
		// A header and namespace already in the general includes is skipped, so it is not emitted
		// a second time for the snippet part.
		if (includes.ContainsKey(headerName) && includes[headerName].Contains(namespaceName))
			return;
		// A header for a type declared in the file being written is skipped, because that file
		// would otherwise include its own header.
		if (CurrentFileTypes.Contains(headerName))
			return;
		if (App.IsCSharp)
		{
			if (typeName == "var")
				return;
		}
		else if (App.IsJava && StringUtility.StartsWith(typeName, "java."))
			return;
		// Types that map to an equivalent or are already referenced need no header of their own.
		if (TypeMappings.Equivalent(typeName).Length > 0 || ReferencedTypes.Instance.Contains(typeName.Replace("::", "."), position))
			return;
		if (!snippetIncludes.ContainsKey(snippetBase))
		{
			snippetIncludes.Add(snippetBase, new Dictionary<string, List<string>>());
		}
		Dictionary<string, List<string>> baseIncludes = snippetIncludes[snippetBase];
		if (!baseIncludes.ContainsKey(headerName))
		{
			baseIncludes.Add(headerName, new List<string>());
		}
		List<string> namespaces = baseIncludes[headerName];
		// An empty namespace is added only to an empty list, and a named namespace only once. For
		// example, after "A.Foo" the list for Foo holds "A", and a later "Foo" with no namespace
		// adds nothing.
		if (!namespaces.Contains(namespaceName) && (namespaceName.Length != 0 || namespaces.Count <= 0))
		{
			namespaces.Add(namespaceName);
		}
	}

	/// <summary>
	/// Adds the header of a type, moving it out of the includes
	/// of the current part of the snippet.
	/// </summary>
	/// <param name="typeName">Name of the type.</param>
	/// <param name="position">Position where the type is used.</param>
	public static void AddInclude(string typeName, int position)
	{
		if (ConversionSettings.UseModules)
			return;
		if (!Options.Current.IncludeTypeHeaders)
			return;
		if (TypeParameters.Instance.IsTypeParameter(typeName, position))
			return;
		// Temporary, unknown and standard-library names never get a generated header.
		if (StringUtility.StartsWith(typeName, "DorbevoCoreTemp") || StringUtility.StartsWith(typeName, "unknown::") || StringUtility.StartsWith(typeName, "std::"))
			return;
		string headerName = TypeNames.HeaderName(typeName);
		if (headerName.Length == 0)
			return;
		string namespaceName;
		int lastDot = typeName.LastIndexOf('.');
		if (lastDot > -1)
			namespaceName = typeName.Substring(0, lastDot);
		else
			namespaceName = "";
		// Moving the pair out of the snippet part's set stops GetHeaderIncludes from writing the
		// same include twice when it adds both sets.
		if (snippetIncludes.ContainsKey(snippetBase) && snippetIncludes[snippetBase].ContainsKey(headerName) && snippetIncludes[snippetBase][headerName].Contains(namespaceName))
		{
			// The snippet's header key stays behind with a possibly empty list, which later emits
			// no lines for it.
			snippetIncludes[snippetBase][headerName].Remove(namespaceName);
		}
		// The removal above runs before this check, so a type of the current file is still removed
		// from the snippet set.
		if (CurrentFileTypes.Contains(headerName))
			return;
		if (TypeMappings.Equivalent(typeName).Length > 0 || ReferencedTypes.Instance.Contains(typeName.Replace("::", "."), position))
			return;
		// The same namespace rule as in AddSnippetInclude applies here.
		if (!includes.ContainsKey(headerName))
		{
			includes.Add(headerName, new List<string>());
		}
		List<string> namespaces = includes[headerName];
		if (!namespaces.Contains(namespaceName) && (namespaceName.Length != 0 || namespaces.Count <= 0))
		{
			namespaces.Add(namespaceName);
		}
	}

	/// <summary>
	/// Lets each helper class add the includes and helper classes it needs.
	/// </summary>
	public static void UpdateHelperClasses(string code, string filePath, bool inHeader, bool inSnippet, List<string> usedTypes, bool isTemplate)
	{
		// Each helper class fills the shared leading, trailing and helper-class collections, which
		// the include and declaration builders read afterwards.
		foreach (HelperClassProperties helperClass in CoreTempHelperClasses.All)
		{
			helperClass.AddIncludes(code, filePath, inHeader, inSnippet, usedTypes, isTemplate, leadingIncludes, trailingIncludes, helperClasses);
		}
	}

	/// <summary>
	/// Gets the path of a header relative to the given file path.
	/// </summary>
	private static string RelativePath(string path, string filePath)
	{
		// An empty file path means the output sits at the base, so the path is returned unchanged.
		if (filePath.Length > 0)
		{
			// If the header path starts with the file path, only the remaining part is kept.
			if (Utility.MatchesAt(path, 0, filePath, false, false, false))
			{
				return path.Substring(filePath.Length);
			}
			string basePath = NamespaceClassFilePath.CommonBasePath(path, filePath);
			if (basePath.Length > 0)
			{
				// Climbs one "../" for each '/' left in the file path after the common base. For
				// example, with base "a/", file "a/b/c.h" and header "a/d.h", one '/' remains and
				// the result is "../d.h".
				return Utility.Repeat(Utility.CountOf(filePath.Substring(basePath.Length), '/'), "../") + path.Substring(basePath.Length);
			}
			// With no common base, climbs one level for each '/' in the whole file path.
			return Utility.Repeat(Utility.CountOf(filePath, '/'), "../") + path;
		}
		else
			return path;
	}
	/// <summary>
	/// Gets the include or import lines for a header file.
	/// </summary>
	/// <param name="filePath">Full path of the output file.</param>
	/// <param name="headerAddition">Headers to add.</param>
	/// <param name="useMathDefines">True to define _USE_MATH_DEFINES.</param>
	/// <param name="notBaseSet">True if not the base set of the current part of a snippet.</param>
	/// <returns></returns>
	public static string GetHeaderIncludes(string filePath, HeaderAddition headerAddition, bool useMathDefines, bool notBaseSet)
	{
		string headers = "";
		if (useMathDefines)
		{
			// This define is written before any include, since it only takes effect if it comes
			// before the math header is first included.
			headers += "#define _USE_MATH_DEFINES\r\n";
		}
		if (leadingIncludes.Count > 0)
		{
			foreach (string filename in leadingIncludes)
			{
				if (ConversionSettings.UseModules)
				{
					headers += "import " + NamespaceClassFilePath.ModuleName(filename) + ";\r\n";
				}
				else
				{
					string path = RelativePath(filename, filePath);
					headers += "#include \"" + path + "\"\r\n";
				}
			}
		}
		if (!ConversionSettings.UseModules)
		{
			if (Options.Current.IncludeTypeHeaders)
			{
				foreach (string headerName in includes.Keys)
				{
					foreach (string namespaceName in includes[headerName])
					{
						if (namespaceName.Length > 0)
						{
							// A namespaced type's header is named namespace + "_" + type + ".h".
							string path = RelativePath(namespaceName + "_" + headerName + ".h", filePath);
							headers += "#include \"" + path + "\"\r\n";
						}
						else
						{
							string path = RelativePath(headerName + ".h", filePath);
							headers += "#include \"" + path + "\"\r\n";
						}
					}
				}
				// Only the base set of a snippet part gets the snippet part's own includes.
				if (!notBaseSet)
				{
					if (snippetIncludes.ContainsKey(snippetBase))
					{
						foreach (string headerName in snippetIncludes[snippetBase].Keys)
						{
							foreach (string namespaceName in snippetIncludes[snippetBase][headerName])
							{
								if (namespaceName.Length > 0)
								{
									string path = RelativePath(namespaceName + "_" + headerName + ".h", filePath);
									headers += "#include \"" + path + "\"\r\n";
								}
								else
								{
									string path = RelativePath(headerName + ".h", filePath);
									headers += "#include \"" + path + "\"\r\n";
								}
							}
						}
					}
				}
			}
		}
		// The header addition is applied after the type includes and before the helper-class
		// includes.
		headerAddition.Apply(ref headers);
		if (DotNetHelperClasses.IsRequired(HelperClassKind.RectangularVectors))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(RectangularVectors.FileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(RectangularVectors.FileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		if (DotNetHelperClasses.IsRequired(HelperClassKind.EventSimulation))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(HelperClasses.EventSimulationClassFileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(HelperClasses.EventSimulationClassFileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		if (DotNetHelperClasses.IsRequired(HelperClassKind.BankersRounding))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(DotNetToCPlusHelperClasses.BankersRoundingHelperClassFileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(DotNetToCPlusHelperClasses.BankersRoundingHelperClassFileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		if (DotNetHelperClasses.IsRequired(HelperClassKind.StringHelper))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(DotNetToCPlusHelperClasses.StringHelperClassFileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(DotNetToCPlusHelperClasses.StringHelperClassFileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		if (DotNetHelperClasses.IsRequired(HelperClassKind.StringBuilderHelper))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(DotNetToCPlusHelperClasses.StringBuilderHelperClassFileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(DotNetToCPlusHelperClasses.StringBuilderHelperClassFileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		if (DotNetHelperClasses.IsRequired(HelperClassKind.FileSystem))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(DotNetToCPlusHelperClasses.FileSystemHelperClassFileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(DotNetToCPlusHelperClasses.FileSystemHelperClassFileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		if (DotNetHelperClasses.IsRequired(HelperClassKind.FloatingPointToIntegerHelper))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassFileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassFileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		if (DotNetHelperClasses.IsRequired(HelperClassKind.VectorHelper))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(DotNetToCPlusHelperClasses.VectorHelperClassFileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(DotNetToCPlusHelperClasses.VectorHelperClassFileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		if (DotNetHelperClasses.IsRequired(HelperClassKind.DisposableInterface))
		{
			if (ConversionSettings.UseModules)
			{
				headers += "import " + NamespaceClassFilePath.ModuleName(DotNetToCPlusHelperClasses.DisposableInterfaceFileName) + ";\r\n";
			}
			else
			{
				string path = RelativePath(DotNetToCPlusHelperClasses.DisposableInterfaceFileName, filePath);
				headers += "#include \"" + path + "\"\r\n";
			}
		}
		// A blank line separates the includes from the code that follows, but only when there is
		// at least one include.
		if (headers.Length > 0)
		{
			headers += "\r\n";
		}
		return headers;
	}
	/// <summary>
	/// Gets the include or import lines for a source file.
	/// </summary>
	/// <param name="headerPath">Path of the header of the file.</param>
	/// <param name="filePath">Full path of the output file.</param>
	/// <returns></returns>
	public static string GetSourceIncludes(string headerPath, string filePath)
	{
		string sourceIncludes = "";
		// The precompiled header must come first, and it is skipped when modules are used.
		if (Options.Current.UsePrecompiledHeader && !ConversionSettings.UseModules)
		{
			sourceIncludes += "#include \"stdafx.h\"\r\n";
		}
		if (headerPath.Length > 0)
		{
			if (ConversionSettings.UseModules)
			{
				sourceIncludes += "import " + NamespaceClassFilePath.ModuleName(headerPath) + ";\r\n";
			}
			else
			{
				sourceIncludes += "#include \"" + headerPath + "\"\r\n";
			}
		}
		else if (App.IsSnippet)
		{
			if (ConversionSettings.UseModules)
			{
				sourceIncludes += "import snippet;\r\n";
			}
			else
			{
				sourceIncludes += "#include \"snippet.h\"\r\n";
			}
		}
		// Trailing includes are placed after the file's own header.
		if (trailingIncludes.Count > 0)
		{
			foreach (string itemFilename in trailingIncludes)
			{
				if (ConversionSettings.UseModules)
				{
					sourceIncludes += "import " + NamespaceClassFilePath.ModuleName(itemFilename) + ";\r\n";
				}
				else
				{
					string path = RelativePath(itemFilename, filePath);
					sourceIncludes += "#include \"" + path + "\"\r\n";
				}
			}
		}
		if (!ConversionSettings.UseModules)
		{
			if (Options.Current.IncludeTypeHeaders)
			{
				if (snippetIncludes.ContainsKey(snippetBase))
				{
					foreach (string headerName in snippetIncludes[snippetBase].Keys)
					{
						foreach (string namespaceName in snippetIncludes[snippetBase][headerName])
						{
							if (namespaceName.Length > 0)
							{
								string path = RelativePath(namespaceName + "_" + headerName + ".h", filePath);
								sourceIncludes += "#include \"" + path + "\"\r\n";
							}
							else
							{
								string path = RelativePath(headerName + ".h", filePath);
								sourceIncludes += "#include \"" + path + "\"\r\n";
							}
						}
					}
				}
			}
		}
		if (sourceIncludes.Length > 0)
		{
			sourceIncludes += "\r\n";
		}
		return sourceIncludes;
	}
	/// <summary>
	/// Gets forward header declarations to add to a file.
	/// </summary>
	/// <param name="includeSnippetTypes">True to declare the types of the current part of a snippet.</param>
	/// <returns></returns>
	public static string GetForwardDeclarations(bool includeSnippetTypes)
	{
		string forwardDeclarations = "";
		// Forward class declarations collected from the generated code come first.
		GeneratedCode.Collect(ref forwardDeclarations, GeneratedCodeKind.ForwardClassDeclarations);
		string headerHelperClasses = "";
		if (helperClasses.Count > 0)
		{
			foreach (string className in helperClasses.Keys)
			{
				HelperClassProperties helperClassInfo = helperClasses[className];
				headerHelperClasses += helperClassInfo.Declaration + "\r\n";
			}
		}
		if (!ConversionSettings.UseModules && includeSnippetTypes)
		{
			if (Options.Current.IncludeTypeHeaders)
			{
				if (snippetIncludes.ContainsKey(snippetBase))
				{
					foreach (string headerName in snippetIncludes[snippetBase].Keys)
					{
						foreach (string namespaceName in snippetIncludes[snippetBase][headerName])
						{
							// Each snippet part's type gets a forward declaration instead of an
							// include.
							headerHelperClasses += CoreTempHelperClasses.TypeDeclaration(namespaceName, headerName, "", false) + "\r\n";
						}
					}
				}
			}
		}
		// The generated forward declarations are returned only when there are helper-class or
		// snippet declarations. When those are empty, the result is an empty string.
		if (headerHelperClasses.Length > 0)
		{
			if (forwardDeclarations.Length > 0)
			{
				headerHelperClasses = forwardDeclarations + "\r\n" + headerHelperClasses + "\r\n";
			}
			else
				headerHelperClasses += "\r\n";
		}
		return headerHelperClasses;
	}
}
