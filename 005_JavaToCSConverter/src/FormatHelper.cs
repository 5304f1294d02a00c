/*
 * Collects the include or import lines and forward declarations placed at the top of generated C++
 * headers and sources. During conversion, UnknownCode.Apply fills the header and source include
 * sets and the unknown-code items. AddConversionInclude and AddClassHeaderInclude record
 * package-derived includes; the first is stored under the current conversion name, which is empty
 * until SetCurrentConversionName is called. GetHeaderIncludes, GetSourceIncludes and
 * GetForwardDeclarations later turn this state into CRLF-terminated text, emitting import
 * statements instead of #include when C++ modules are on. Clear, ClearConversionIncludes and
 * ClearCurrentConversionName each reset a different part of the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


static class FormatHelper
{
	/// <summary>
	/// Leaves conversionIncludes and the current conversion name untouched; those have their own
	/// reset methods.
	/// </summary>
	public static void Clear()
	{
		headerIncludes.Clear();
		sourceIncludes.Clear();
		unknownCodeItems.Clear();
		classHeaderIncludes.Clear();
	}

	public static void ClearCurrentConversionName()
	{
		currentConversionName = "";
	}

	public static void ClearConversionIncludes()
	{
		conversionIncludes.Clear();
	}

	public static void SetCurrentConversionName(string conversionName)
	{
		currentConversionName = conversionName;
	}

	public static string CurrentConversionName
	{
		get
		{
			return currentConversionName;
		}
	}

	/// <summary>
	/// Records a package include for the current conversion only when modules are off and package
	/// includes are enabled. Names are skipped if they are ignored or declared types, handled
	/// externally, already in the class header includes, built in, "var" for C# sources, or start
	/// with "java." for Java sources.
	/// </summary>
	public static void AddConversionInclude(string localNameSpace, int source)
	{
		if (FolderConversion.UseCppModules)
		{
			return;
		}
		if (Options.Includes.AddIncludesForPackages)
		{
			if (IgnoredTypes.Contains(localNameSpace))
			{
				return;
			}
			if (DeclaredTypes.Instance.ContainsClass(localNameSpace) || DeclaredTypes.Instance.ContainsEnum(localNameSpace))
			{
				return;
			}
			if (ExternalTypes.Instance.Handles(localNameSpace, source))
			{
				return;
			}

			string pkg = PackageHelper.GetPackageName(localNameSpace);

			if (pkg.Length > 0)
			{
				string name = "";
				// name is everything before the last dot: "com.acme.util.Widget" gives
				// "com.acme.util", and a name without a dot gives "".
				int k = localNameSpace.LastIndexOf('.');
				if (k > -1)
				{
					name = localNameSpace.Substring(0, k);
				}

				if (classHeaderIncludes.ContainsKey(pkg) && classHeaderIncludes[pkg].Contains(name))
				{
					return;
				}

				if (!BuiltInTypes.IsBuiltIn(pkg))
				{
					if (App.SourceIsCSharp)
					{
						if (localNameSpace == "var")
						{
							return;
						}
					}
					else if (App.SourceIsJava)
					{
						if (StringSearch.StartsWith(localNameSpace, "java."))
						{
							return;
						}
					}

					if (!conversionIncludes.ContainsKey(currentConversionName))
					{
						conversionIncludes.Add(currentConversionName, new Dictionary<string, List<string>>());
					}
					if (!conversionIncludes[currentConversionName].ContainsKey(pkg))
					{
						conversionIncludes[currentConversionName].Add(pkg, new List<string>());
					}
					if (!conversionIncludes[currentConversionName][pkg].Contains(name))
					{
						// An empty name is stored only as the first entry for a package. Later
						// empty names are dropped, while non-empty names are still added after it.
						if (name.Length != 0 || conversionIncludes[currentConversionName][pkg].Count <= 0)
						{
							conversionIncludes[currentConversionName][pkg].Add(name);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Records a package include for class header files; unlike AddConversionInclude it skips no
	/// ignored or declared types and checks the "java." prefix for every source language. Names
	/// starting with DorbevoCoreTemp, unknown:: or std:: are skipped.
	/// </summary>
	public static void AddClassHeaderInclude(string localNameSpace, int source)
	{
		if (FolderConversion.UseCppModules)
		{
			return;
		}
		if (Options.Includes.AddIncludesForPackages)
		{
			if (ExternalTypes.Instance.Handles(localNameSpace, source))
			{
				return;
			}

			if (StringSearch.StartsWith(localNameSpace, "DorbevoCoreTemp") || StringSearch.StartsWith(localNameSpace, "unknown::") || StringSearch.StartsWith(localNameSpace, "std::"))
			{
				return;
			}

			string pkg = PackageHelper.GetPackageName(localNameSpace);
			if (pkg.Length > 0)
			{
				string name = "";
				int k = localNameSpace.LastIndexOf('.');
				if (k > -1)
				{
					name = localNameSpace.Substring(0, k);
				}

				// Removing the matching conversion include means the same file is included once,
				// from the class header, rather than from both places.
				if (conversionIncludes.ContainsKey(currentConversionName) && conversionIncludes[currentConversionName].ContainsKey(pkg) && conversionIncludes[currentConversionName][pkg].Contains(name))
				{
					conversionIncludes[currentConversionName][pkg].Remove(name);
				}

				if (!BuiltInTypes.IsBuiltIn(pkg))
				{
					if (StringSearch.StartsWith(localNameSpace, "java."))
					{
						return;
					}

					if (!classHeaderIncludes.ContainsKey(pkg))
					{
						classHeaderIncludes.Add(pkg, new List<string>());
					}
					if (!classHeaderIncludes[pkg].Contains(name))
					{
						if (name.Length != 0 || classHeaderIncludes[pkg].Count <= 0)
						{
							classHeaderIncludes[pkg].Add(name);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Every registered UnknownCode gets the same arguments plus the three shared collections,
	/// which Apply may add to.
	/// </summary>
	public static void ApplyUnknownCode(string snippet, string context, bool temporaryIfFalse, bool nonModified, List<string> variablesToAppend, bool nosemicolon)
	{
		foreach (UnknownCode uc in UnknownCodeRegistry.Items)
		{
			uc.Apply(snippet, context, temporaryIfFalse, nonModified, variablesToAppend, nosemicolon, headerIncludes, sourceIncludes, unknownCodeItems);
		}
	}

	/// <summary>
	/// Output order is: the math define, headerIncludes, class header package includes, conversion
	/// package includes (only when forClassHeaderFile is false), the helper set's own includes,
	/// then one line per used helper file.
	/// </summary>
	public static string GetHeaderIncludes(string outputDirectoryPath, CppHelperSet javaCPPHelpers, bool includeRoundDecl, bool forClassHeaderFile)
	{
		string fileIncludes = "";

		//#define _USE_MATH_DEFINES made the Math PI and such work properly
		if (includeRoundDecl)
		{
			fileIncludes += "#define _USE_MATH_DEFINES\r\n";
		}

		if (headerIncludes.Count > 0)
		{
			foreach (string include in headerIncludes)
			{
				if (FolderConversion.UseCppModules)
				{
					fileIncludes += "import " + FileUtility.ToModuleName(include) + ";\r\n";
				}
				else
				{
					string includeCs = GetRelativeIncludePath(include, outputDirectoryPath);
					fileIncludes += "#include \"" + includeCs + "\"\r\n";
				}
			}
		}

		// Package includes are written only in #include mode. A non-empty name becomes name + "_"
		// + pkg + ".h", so name "com.acme" with pkg "Widget" gives com.acme_Widget.h; an empty
		// name gives Widget.h.
		if (!FolderConversion.UseCppModules && Options.Includes.AddIncludesForPackages)
		{
			foreach (string pkg in classHeaderIncludes.Keys)
			{
				foreach (string name in classHeaderIncludes[pkg])
				{
					if (name.Length > 0)
					{
						string include = GetRelativeIncludePath(name + "_" + pkg + ".h", outputDirectoryPath);
						fileIncludes += "#include \"" + include + "\"\r\n";
					}
					else
					{
						string include = GetRelativeIncludePath(pkg + ".h", outputDirectoryPath);
						fileIncludes += "#include \"" + include + "\"\r\n";
					}
				}
			}

			// Class header files never get the per-conversion includes, which belong to the
			// conversion's own output.
			if (!forClassHeaderFile && conversionIncludes.ContainsKey(currentConversionName))
			{
				foreach (string pkg in conversionIncludes[currentConversionName].Keys)
				{
					foreach (string name in conversionIncludes[currentConversionName][pkg])
					{
						if (name.Length > 0)
						{
							string include = GetRelativeIncludePath(name + "_" + pkg + ".h", outputDirectoryPath);
							fileIncludes += "#include \"" + include + "\"\r\n";
						}
						else
						{
							string include = GetRelativeIncludePath(pkg + ".h", outputDirectoryPath);
							fileIncludes += "#include \"" + include + "\"\r\n";
						}
					}
				}
			}
		}

		// The helper set appends its includes to fileIncludes in place through the ref parameter.
		javaCPPHelpers.AddIncludes(ref fileIncludes);

		// Each helper marked as used adds exactly one import or #include line, always in this
		// fixed order.
		if (HelperUsage.IsUsed(HelperType.ArrayHelper))
		{
			if (FolderConversion.UseCppModules)
			{
				fileIncludes += "import " + FileUtility.ToModuleName(ArrayHelper.FileName) + ";\r\n";
			}
			else
			{
				string include = GetRelativeIncludePath(ArrayHelper.FileName, outputDirectoryPath);
				fileIncludes += "#include \"" + include + "\"\r\n";
			}
		}

		if (HelperUsage.IsUsed(HelperType.ExceptionHelper))
		{
			if (FolderConversion.UseCppModules)
			{
				fileIncludes += "import " + FileUtility.ToModuleName(ExceptionHelper.FileName) + ";\r\n";
			}
			else
			{
				string include = GetRelativeIncludePath(ExceptionHelper.FileName, outputDirectoryPath);
				fileIncludes += "#include \"" + include + "\"\r\n";
			}
		}

		if (HelperUsage.IsUsed(HelperType.BankersRounding))
		{
			if (FolderConversion.UseCppModules)
			{
				fileIncludes += "import " + FileUtility.ToModuleName(HelperClassesJavaToCPlus.BankersRoundingHelperClassFileName) + ";\r\n";
			}
			else
			{
				string include = GetRelativeIncludePath(HelperClassesJavaToCPlus.BankersRoundingHelperClassFileName, outputDirectoryPath);
				fileIncludes += "#include \"" + include + "\"\r\n";
			}
		}

		if (HelperUsage.IsUsed(HelperType.StringHelper))
		{
			if (FolderConversion.UseCppModules)
			{
				fileIncludes += "import " + FileUtility.ToModuleName(HelperClassesJavaToCPlus.StringHelperClassFileName) + ";\r\n";
			}
			else
			{
				string include = GetRelativeIncludePath(HelperClassesJavaToCPlus.StringHelperClassFileName, outputDirectoryPath);
				fileIncludes += "#include \"" + include + "\"\r\n";
			}
		}

		if (HelperUsage.IsUsed(HelperType.StringBuilderHelper))
		{
			if (FolderConversion.UseCppModules)
			{
				fileIncludes += "import " + FileUtility.ToModuleName(HelperClassesJavaToCPlus.StringBuilderHelperClassFileName) + ";\r\n";
			}
			else
			{
				string include = GetRelativeIncludePath(HelperClassesJavaToCPlus.StringBuilderHelperClassFileName, outputDirectoryPath);
				fileIncludes += "#include \"" + include + "\"\r\n";
			}
		}

		if (HelperUsage.IsUsed(HelperType.FileSystem))
		{
			if (FolderConversion.UseCppModules)
			{
				fileIncludes += "import " + FileUtility.ToModuleName(HelperClassesJavaToCPlus.FileSystemHelperClassFileName) + ";\r\n";
			}
			else
			{
				string include = GetRelativeIncludePath(HelperClassesJavaToCPlus.FileSystemHelperClassFileName, outputDirectoryPath);
				fileIncludes += "#include \"" + include + "\"\r\n";
			}
		}

		if (HelperUsage.IsUsed(HelperType.VectorHelper))
		{
			if (FolderConversion.UseCppModules)
			{
				fileIncludes += "import " + FileUtility.ToModuleName(HelperClassesJavaToCPlus.VectorHelperClassFileName) + ";\r\n";
			}
			else
			{
				string include = GetRelativeIncludePath(HelperClassesJavaToCPlus.VectorHelperClassFileName, outputDirectoryPath);
				fileIncludes += "#include \"" + include + "\"\r\n";
			}
		}

		if (HelperUsage.IsUsed(HelperType.CloseableInterface))
		{
			if (FolderConversion.UseCppModules)
			{
				fileIncludes += "import " + FileUtility.ToModuleName(HelperClassesJavaToCPlus.CloseableInterfaceFileName) + ";\r\n";
			}
			else
			{
				string include = GetRelativeIncludePath(HelperClassesJavaToCPlus.CloseableInterfaceFileName, outputDirectoryPath);
				fileIncludes += "#include \"" + include + "\"\r\n";
			}
		}

		// A blank line separates the include block from what follows, added only when some include
		// was written.
		if (fileIncludes.Length > 0)
		{
			fileIncludes += "\r\n";
		}

		return fileIncludes;
	}

	/// <summary>
	/// Turns a path into one usable from the output folder; an empty output path returns the input
	/// unchanged.
	/// </summary>
	private static string GetRelativeIncludePath(string projectDependentFilePath, string outputDirectoryPath)
	{
		if (outputDirectoryPath.Length > 0)
		{
			if (PathText.StartsWithAt(projectDependentFilePath, 0, outputDirectoryPath, false, false, false))
			{
				// A path inside the output folder just loses that prefix: output "gen/" and
				// "gen/util/x.h" give "util/x.h".
				return projectDependentFilePath.Substring(outputDirectoryPath.Length);
			}
			else
			{
				string commonStartPath = FileUtility.GetCommonStartPath(projectDependentFilePath, outputDirectoryPath);
				if (commonStartPath.Length > 0)
				{
					// Climbs one level per '/' left in the output path after the common start:
					// output "a/b/c/" and "a/x/y.h" with common start "a/" give "../../x/y.h".
					// Only '/' is counted, not '\'.
					return PathText.Repeat(PathText.CountOccurrences(outputDirectoryPath.Substring(commonStartPath.Length), '/'), "../") + projectDependentFilePath.Substring(commonStartPath.Length);
				}
				else
				{
					// With no common start, it climbs one level for every '/' in the whole output
					// path.
					return PathText.Repeat(PathText.CountOccurrences(outputDirectoryPath, '/'), "../") + projectDependentFilePath;
				}
			}
		}
		return projectDependentFilePath;
	}

	/// <summary>
	/// Output order is: the precompiled header, the file's own header (or the snippet header when
	/// converting a snippet without one), sourceIncludes, then the current conversion's package
	/// includes.
	/// </summary>
	public static string GetSourceIncludes(string headerName, string outputDirectoryPath)
	{
		string ret = "";
		if (Options.Includes.UsePrecompiledHeader && !FolderConversion.UseCppModules)
		{
			ret += "#include \"stdafx.h\"\r\n";
		}

		if (headerName.Length > 0)
		{
			if (FolderConversion.UseCppModules)
			{
				ret += "import " + FileUtility.ToModuleName(headerName) + ";\r\n";
			}
			else
			{
				ret += "#include \"" + headerName + "\"\r\n";
			}
		}
		else if (App.IsSnippetConversion)
		{
			if (FolderConversion.UseCppModules)
			{
				ret += "import snippet;\r\n";
			}
			else
			{
				ret += "#include \"snippet.h\"\r\n";
			}
		}

		if (sourceIncludes.Count > 0)
		{
			foreach (string include in sourceIncludes)
			{
				if (FolderConversion.UseCppModules)
				{
					ret += "import " + FileUtility.ToModuleName(include) + ";\r\n";
				}
				else
				{
					string includeCs = GetRelativeIncludePath(include, outputDirectoryPath);
					ret += "#include \"" + includeCs + "\"\r\n";
				}
			}
		}

		if (!FolderConversion.UseCppModules && Options.Includes.AddIncludesForPackages && conversionIncludes.ContainsKey(currentConversionName))
		{
			foreach (string pkg in conversionIncludes[currentConversionName].Keys)
			{
				foreach (string name in conversionIncludes[currentConversionName][pkg])
				{
					if (name.Length > 0)
					{
						string include = GetRelativeIncludePath(name + "_" + pkg + ".h", outputDirectoryPath);
						ret += "#include \"" + include + "\"\r\n";
					}
					else
					{
						string include = GetRelativeIncludePath(pkg + ".h", outputDirectoryPath);
						ret += "#include \"" + include + "\"\r\n";
					}
				}
			}
		}

		if (ret.Length > 0)
		{
			ret += "\r\n";
		}

		return ret;
	}

	/// <summary>
	/// Combines forward class declarations from ConversionState with unknown-code declarations and,
	/// when includename is set, a forward declaration for each recorded package name.
	/// </summary>
	public static string GetForwardDeclarations(bool includename)
	{
		string ret = "";

		ConversionState.AppendItems(ref ret, ConversionMode.ForwardClassDeclarations);

		string uc = "";
		if (unknownCodeItems.Count > 0)
		{
			foreach (string key in unknownCodeItems.Keys)
			{
				UnknownCode f = unknownCodeItems[key];
				uc = uc + f.Declaration + "\r\n";
			}
		}

		// Uses the same package map as the include methods, so each stored name produces one
		// declaration line from UnknownCodeRegistry.
		if (!FolderConversion.UseCppModules & includename && Options.Includes.AddIncludesForPackages && conversionIncludes.ContainsKey(currentConversionName))
		{
			foreach (string pkg in conversionIncludes[currentConversionName].Keys)
			{
				foreach (string name in conversionIncludes[currentConversionName][pkg])
				{
					uc = uc + UnknownCodeRegistry.ForwardDeclaration(name, pkg, "", false) + "\r\n";
				}
			}
		}

		// The class declarations in ret are returned only when uc has content; if there are no
		// unknown-code or package declarations, the result is empty even when ret was filled.
		if (uc.Length > 0)
		{
			if (ret.Length > 0)
			{
				uc = ret + "\r\n" + uc + "\r\n";
			}
			else
			{
				uc += "\r\n";
			}
		}

		return uc;
	}

	/// <summary>
	/// Header-side include paths added by UnknownCode.Apply; as a set, each path appears once.
	/// </summary>
	private static readonly HashSet<string> headerIncludes = new HashSet<string>();
	
	/// <summary>
	/// Source-side include paths added by UnknownCode.Apply.
	/// </summary>
	private static readonly HashSet<string> sourceIncludes = new HashSet<string>();
	
	/// <summary>
	/// Unknown-code entries whose Declaration text is written as forward declarations.
	/// </summary>
	private static readonly Dictionary<string, UnknownCode> unknownCodeItems = new Dictionary<string, UnknownCode>();
	
	/// <summary>
	/// Package to names needed by class header files; shared by every conversion until Clear is
	/// called.
	/// </summary>
	private static readonly Dictionary<string, List<string>> classHeaderIncludes = new Dictionary<string, List<string>>();
		
	/// <summary>
	/// Conversion name to package to names, so each conversion's source and header get only the
	/// includes recorded for it.
	/// </summary>
	private static readonly Dictionary<string, Dictionary<string, List<string>>> conversionIncludes = new Dictionary<string, Dictionary<string, List<string>>>();
	
	/// <summary>
	/// Key into conversionIncludes for the conversion in progress; "" until set.
	/// </summary>
	private static string currentConversionName = "";
}
