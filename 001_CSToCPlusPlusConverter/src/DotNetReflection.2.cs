/*
 * Finds .NET system and referenced assemblies on disk, reads them with Mono.Cecil, and answers
 * questions about the types inside them, such as class names, generic arity, base chains, param
 * arrays and default values. The static constructor records the Windows, GAC and shared dotnet
 * folders once, and the lookup methods build paths from those roots. Each cache comes as a pair,
 * one for .NET Framework and one for .NET Core, and IsDotNetFrameworkApp or IsNetCoreApp picks
 * which pair a call reads and writes. InitializeProjectFiles scans project XML text for Reference,
 * COMReference and ProjectReference elements and sends each one down a chain of folder searches.
 * That chain ends in a set of system assembly names and a list of ProjectFilePath entries for
 * references it could not resolve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Mono.Cecil;
using Mono.Collections.Generic;
namespace CSharpToCPlusPlus;

public static class DotNetReflection
{
	/// <summary>
	/// Filled by get_other_system_folder_info with the text between the first "_" and the following
	/// "__" in the loaded System assembly's path. It stays empty when that pattern is absent, and
	/// TryGetSystemAssemblyLocation then takes the first version subfolder it lists.
	/// </summary>
	private static string _systemDirectoryVersionFolder = "";
	/// <summary>
	/// Holds the SystemRoot environment variable. If that variable is unset, the value is null, and
	/// string concatenation turns Global_Assembly_Folder into just "\assembly".
	/// </summary>
	private static readonly string Windows_Folders;
	private static readonly string Global_Assembly_Folder;
	/// <summary>
	/// Both GAC lookups walk these in this order, so a GAC_MSIL copy is found before a GAC_64 or
	/// GAC copy.
	/// </summary>
	private static readonly string[] Global_Assembly_Subfolders =
		{"GAC_MSIL", "GAC_64", "GAC"};
	/// <summary>
	/// The folder directly above the GAC subfolder that holds the loaded System assembly. It is
	/// empty when no such assembly is found, and
	/// FindCommonLanguageRuntimeLibraryNameWithVersionNumber then skips its first probe.
	/// </summary>
	private static string CLR_Runtime_Folder_Version = "";
	/// <summary>
	/// Set to the ProgramFiles variable plus "\dotnet\shared". Each child of that folder is a
	/// runtime family, and each family folder holds version folders.
	/// </summary>
	private static readonly string Entity_Framework_Folder;

	/// <summary>
	/// Keyed by AssemblyDefinition.FullName. Lookups in TryReadSystemReferenceAssembly also accept
	/// a short name that matches the text before the key's first comma.
	/// </summary>
	private static Dictionary<string, AssemblyDefinition>
		_cachedSystemAssembliesForDotNetFramework =
			new Dictionary<string, AssemblyDefinition>();
	private static Dictionary<string, AssemblyDefinition>
		_cachedSystemAssembliesForDotNetCore =
			new Dictionary<string, AssemblyDefinition>();

	/// <summary>
	/// An immutable pair of short and full type name, stored per TypeReference by
	/// GetClassNameForTypeReference.
	/// </summary>
	private class TypeDefinitionInfo
	{
		public readonly string ClassName;
		public readonly string FullFrameworkTypeName;

		public TypeDefinitionInfo(string className, string fullFrameworkTypeName)
		{
			ClassName = className;
			FullFrameworkTypeName = fullFrameworkTypeName;
		}
	}

	/// <summary>
	/// The per-target caches for GetClassNameForTypeReference. Keeping the two targets apart means
	/// a change of TargetFramework never returns names computed under the other target.
	/// </summary>
	private static Dictionary<TypeReference, TypeDefinitionInfo> _cachedTypeNamesForDotNetFramework =
		new Dictionary<TypeReference, TypeDefinitionInfo>();
	private static Dictionary<TypeReference, TypeDefinitionInfo> _cachedTypeNamesForDotNetCore =
		new Dictionary<TypeReference, TypeDefinitionInfo>();
	
	/// <summary>
	/// The per-target caches for GetClassNameInformation. Each entry holds the class name, the
	/// generic argument text and the array indicator.
	/// </summary>
	private static Dictionary<TypeReference, DorbevoTypeReference> _cachedTypeRefName_ClassNameFullFrameworkTypeNameTypeParameterDefs_ForDotNetFramework =
		new Dictionary<TypeReference, DorbevoTypeReference>();
	private static Dictionary<TypeReference, DorbevoTypeReference> _cachedTypeRefName_ClassNameFullFrameworkTypeNameTypeParameterDefs_ForDotNetCore =
		new Dictionary<TypeReference, DorbevoTypeReference>();

	/// <summary>
	/// These cache the answer of IsParamArrayParameterDefinition, true or false, per parameter and
	/// per target.
	/// </summary>
	private static Dictionary<ParameterDefinition, bool>
		_cachedIsParamArrayParameterDefinition_ForDotNetFramework =
			new Dictionary<ParameterDefinition, bool>();
	private static Dictionary<ParameterDefinition, bool>
		_cachedIsParamArrayParameterDefinition_ForDotNetCore =
			new Dictionary<ParameterDefinition, bool>();

	/// <summary>
	/// The settings key that LastAssemblyResolutionFolder uses to read and write through TorbeLio.
	/// </summary>
	private const string SETTING_NAME_FOR_LAST_ASSEMBLY_RESOLUTION_FOLDER = "Last Assembly Resolution Folder";

	/// <summary>
	/// Runs once, before the first use of the class. Readonly folder fields can only be assigned
	/// here or in their initializers.
	/// </summary>
	static DotNetReflection()
	{
		ExceptionUtility.LogInitializationProgress("+ get system folders");

		// Get the name of the Windows folder.
		Windows_Folders = Environment.GetEnvironmentVariable("SystemRoot");

		// Runs before Global_Assembly_Folder is set. That is enough, because it reads only
		// Global_Assembly_Subfolders, and static field initializers have already filled that
		// field.
		get_other_system_folder_info();

		// The Windows GAC root. TryGetSystemAssemblyLocation and
		// FindCommonLanguageRuntimeLibraryNameWithVersionNumber probe it after
		// CLR_Runtime_Folder_Version, unless the two strings are equal.
		Global_Assembly_Folder = Windows_Folders + "\\assembly";
		// The shared runtime root that EntityAssemblyVersionFolders enumerates for .NET Core
		// lookups.
		Entity_Framework_Folder = Environment.GetEnvironmentVariable("ProgramFiles") + "\\dotnet\\shared";

		ExceptionUtility.LogInitializationProgress("- get system folders");
	}

	private static void get_other_system_folder_info()
	{
		// Get the system assemblies in the current domain.
		var assemblies = AppDomain.CurrentDomain.GetAssemblies();
		foreach (var assembly in assemblies)
		{
			if (!isAssemblyFolderIgnoredForCacheRefresh(assembly.FullName))
			{
				string className = assembly.GetName().Name;
				// The mscorlib test never changes the outcome, since the name must also equal
				// "System".
				if (className != "mscorlib" && className == "System")
				{
					string location = assembly.Location;
					// The separators on both sides keep this from matching names such as
					// "System.Core". The index marks the end of the GAC subfolder path.
					int index = location.IndexOf(System.IO.Path.DirectorySeparatorChar + "System" + System.IO.Path.DirectorySeparatorChar);
					if (index > -1)
					{
						string assemblyFolder = location.Substring(0, index);
						foreach (string subFolderStr in Global_Assembly_Subfolders)
						{
							if (assemblyFolder.EndsWith(System.IO.Path.DirectorySeparatorChar + subFolderStr))
							{
								// Removes the separator and the matched subfolder name from the
								// end. For example, "X:\root\GAC_MSIL" becomes "X:\root".
								CLR_Runtime_Folder_Version = assemblyFolder.Substring(0, assemblyFolder.Length - (System.IO.Path.DirectorySeparatorChar + subFolderStr).Length);
								break;
							}
						}
						// strPost starts at "\System\...", so the version folder name is the first
						// text in it that has underscores.
						string strPost = location.Substring(index);
						// GAC version folders have the form <runtime>_<version>__<token>. The
						// version is the text between the first single underscore and the double
						// underscore. If the first "_" found is itself part of "__", then
						// firstIndex equals secondIndex and nothing is stored.
						int secondIndex = strPost.IndexOf("__");
						if (secondIndex > -1)
						{
							int firstIndex = strPost.IndexOf("_");
							if (firstIndex > -1 && firstIndex < secondIndex)
							{
								_systemDirectoryVersionFolder = strPost.Substring(firstIndex + 1, secondIndex - firstIndex - 1);
							}
						}
					}
				}
			}
		}
	}

	public static string SYSTEM_MSCORLIB_ASSEMBLY_NAME
	{
		get
		{
			return "mscorlib";
		}
	}
	public static string SYSTEM_PRIVATE_CORE_LIB_ASSEMBLY_NAME
	{
		get
		{
			return "System.Private.CoreLib";
		}
	}

	/// <summary>
	/// Builds a new list on each access, so callers can change it freely. The Visual Basic
	/// compatibility assembly is added only while App.IsConvertingFromVB is set.
	/// </summary>
	public static List<string> DotNetFramework_ASSEMBLY_NAMES
	{
		get
		{
			List<string> assemblyNames = new List<string>(new string[] {SYSTEM_MSCORLIB_ASSEMBLY_NAME, "System", "PresentationCore", "PresentationFramework", "System.Configuration", "System.Core", "System.Data", "System.Data.DataSetExtensions", "System.Drawing", "System.EnterpriseServices", "System.Linq", "System.Numerics", "System.Web", "System.Web.Mobile", "System.Web.Mvc", "System.Web.Services", "System.Windows.Forms", "System.Windows.Presentation", "System.Xml", "WindowsBase"});
			if (App.IsConvertingFromVB)
			{
				assemblyNames.Add("Microsoft.VisualBasic.Compatibility");
			}
			return assemblyNames;
		}
	}

	/// <summary>
	/// Also builds a new list on each access. It holds the core library and the other assembly
	/// names that the .NET Core path treats as system assemblies.
	/// </summary>
	public static List<string> DotNetCore_ASSEMBLY_NAMES
	{
		get
		{
				return new List<string>(new string[]
				{
					SYSTEM_PRIVATE_CORE_LIB_ASSEMBLY_NAME, "PresentationCore", "PresentationFramework", "System.Configuration", "System.Data.Common", 
					"System.Data.DataSetExtensions", "System.Drawing", "System.Linq.Expressions", "System.Linq.Parallel", "System.Net.Http", 
					"System.Private.Xml", "System.Runtime", "System.Web", "System.Windows.Forms", "System.Windows.Presentation", 
					"System.Xml", "WindowsBase"
				});
		}
	}

	/// <summary>
	/// Trims the name through AssemblyNameUtility and hands it back through ref, so callers keep
	/// the trimmed form. It returns true as soon as a folder &lt;root&gt;\&lt;GAC
	/// subfolder&gt;\&lt;name&gt; exists. The check is only for the directory; it does not look for
	/// a dll inside it.
	/// </summary>
	public static bool FindCommonLanguageRuntimeLibraryNameWithVersionNumber(ref string assemblyName)
	{
		assemblyName = AssemblyNameUtility.TrimAssemblyName(assemblyName);

		if (CLR_Runtime_Folder_Version.Length > 0)
		{
			foreach (string subFolderStr in Global_Assembly_Subfolders)
			{
				if (Directory.Exists(CLR_Runtime_Folder_Version + System.IO.Path.DirectorySeparatorChar + subFolderStr + System.IO.Path.DirectorySeparatorChar + assemblyName))
				{
					return true;
				}
			}
		}

		// The Windows GAC root is skipped when it equals the runtime root, because the first loop
		// has already probed it.
		if (Global_Assembly_Folder != CLR_Runtime_Folder_Version)
		{
			foreach (string subFolderStr in Global_Assembly_Subfolders)
			{
				if (Directory.Exists(Global_Assembly_Folder + System.IO.Path.DirectorySeparatorChar + subFolderStr + System.IO.Path.DirectorySeparatorChar + assemblyName))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// In unit tests a test flag decides the answer; otherwise Options.Current.TargetFramework
	/// does. When neither this nor IsDotNetFrameworkApp is true, the cache branches in this class
	/// read and store nothing.
	/// </summary>
	internal static bool IsNetCoreApp
	{
		get
		{
				if (CommonConversions.RunningFromUnitTests)
				{
					return CommonConversions.IsNetCoreAppForUnitTests;
				}
				return Options.Current.TargetFramework == DotNetFrameworkEnum.DotNetCore;
		}
	}
	internal static bool IsDotNetFrameworkApp
	{
		get
		{
				if (CommonConversions.RunningFromUnitTests)
				{
					return CommonConversions.IsDotNetFrameworkAppForUnitTests;
				}
				return Options.Current.TargetFramework == DotNetFrameworkEnum.DotNetFramework;
		}
	}

	/// <summary>
	/// Lists, for each runtime family under the shared folder, that family's chosen version folder.
	/// It reads the disk on each access. Families ending in Microsoft.NETCore.App or
	/// Microsoft.NET.App are inserted at the front once the list has entries. For example, the
	/// order AspNetCore, NETCore, WindowsDesktop yields NETCore first, so the core runtime is
	/// searched first.
	/// </summary>
	private static List<string> EntityAssemblyVersionFolders
	{
		get
		{
			List<string> folderList = new List<string>();

			foreach (string subDir in Directory.GetDirectories(Entity_Framework_Folder))
			{
				string ver = getDefaultFolderForEntityAssemblyFolders(subDir);
				if (ver.Length > 0)
				{
					// When the list is still empty, a core family falls through to Add, which also
					// leaves it first.
					if (folderList.Count > 0 && subDir.EndsWith("Microsoft.NETCore.App"))
					{
						folderList.Insert(0, ver);
					}
					else if (folderList.Count > 0 && subDir.EndsWith("Microsoft.NET.App"))
					{
						folderList.Insert(0, ver);
					}
					else
					{
						folderList.Add(ver);
					}
				}
			}

			return folderList;
		}
	}

	/// <summary>
	/// Returns true only when a dll with this name exists in one of the shared runtime version
	/// folders and Mono.Cecil can read it. The name is trimmed and handed back through ref.
	/// </summary>
	public static bool FindAssemblyName(ref string assemblyName)
	{
		assemblyName = AssemblyNameUtility.TrimAssemblyName(assemblyName);

		string dllName = getEntityAssemblyLocationByAssemblyName(assemblyName);
		return dllName.Length > 0 && !isLegacy32FrameworkPEFile(dllName);
	}

	/// <summary>
	/// Tries the folders in EntityAssemblyVersionFolders order, so the first folder that holds
	/// &lt;name&gt;.dll wins. Returns "" when none does.
	/// </summary>
	private static string getEntityAssemblyLocationByAssemblyName(string assemblyName)
	{
		foreach (string assemblyFolder in EntityAssemblyVersionFolders)
		{
			string assemblyLocation = assemblyFolder + "\\" + assemblyName + ".dll";
			if (File.Exists(assemblyLocation))
			{
				return assemblyLocation;
			}
		}
		return "";
	}

	public static string FolderForEntityAssemblies
	{
		get
		{
			return Entity_Framework_Folder;
		}
	}

	/// <summary>
	/// Picks one version folder under a runtime family folder and returns its full path, or "" when
	/// the family folder has no subfolders. A "-preview" suffix is removed before versions are
	/// compared. For example, with 6.0.5, 8.0.1 and 9.0.0-preview-x in that order, the result is
	/// 8.0.1.
	/// </summary>
	private static string getDefaultFolderForEntityAssemblyFolders(string folder)
	{
		string defaultFolder = "";
		string currentVersion = "";

		foreach (string subDir in Directory.GetDirectories(folder))
		{
			// Only the text after the last backslash is taken as the version. A path with no
			// backslash is skipped.
			int length = subDir.LastIndexOf('\\');
			if (length > -1)
			{
				string version = subDir.Substring(length + 1);

				// Check for a preview version, which would have the format _version_-preview-_date_.
				int indexOfPreview = version.IndexOf("-preview");
				bool preview = indexOfPreview > -1;
				if (preview)
				{
					version = version.Substring(0, indexOfPreview);
				}

				// The first folder seen becomes the default even if it is a preview. A later
				// preview folder never replaces the default, so with 9.0.0-preview listed first
				// and then 8.0.1, the preview is kept, because 8.0.1 is not higher than 9.0.0.
				if (defaultFolder.Length == 0)
				{
					defaultFolder = subDir;
					currentVersion = version;
				}
				else if (!preview && isHighestVersion(version, currentVersion))
				{
					defaultFolder = subDir;
					currentVersion = version;
				}
			}
		}

		return defaultFolder;
	}

	/// <summary>
	/// Compares dotted version strings one number at a time, recursing while the leading numbers
	/// are equal. Examples: "10.0.0" against "9.0.3" gives true. Equal strings give false. "8.0.1"
	/// against "8.0" gives true, but "8.0" against "8.0.1" gives false. Any part that is not a
	/// number gives false.
	/// </summary>
	private static bool isHighestVersion(string assemblyVersion, string currentVersion)
	{
		// This branch handles an assemblyVersion that still has more parts to compare.
		int firstIndex = assemblyVersion.IndexOf('.');
		if (firstIndex > -1)
		{
			int firstNum;
			if (int.TryParse(assemblyVersion.Substring(0, firstIndex), out firstNum))
			{
				int indexCur = currentVersion.IndexOf('.');
				if (indexCur > -1)
				{
					int firstCurNum;
					if (int.TryParse(currentVersion.Substring(0, indexCur), out firstCurNum))
					{
						if (firstNum > firstCurNum)
						{
							return true;
						}
						else if (firstNum == firstCurNum)
						{
							// Recurse
							return isHighestVersion(assemblyVersion.Substring(firstIndex + 1), currentVersion.Substring(indexCur + 1));
						}
					}
				}
				else
				{
					// currentVersion has run out of parts while assemblyVersion still has more. An
					// equal number here counts as higher, because assemblyVersion is the longer
					// version.
					int firstCurNum;
					if (int.TryParse(currentVersion, out firstCurNum))
					{
						if (firstNum > firstCurNum)
						{
							return true;
						}
						else if (firstNum == firstCurNum)
						{
							return true;
						}
					}
				}
			}
		}
		else
		{
			// assemblyVersion is down to its last part, so only a strictly greater number returns
			// true, whatever follows in currentVersion.
			int firstNum;
			if (int.TryParse(assemblyVersion, out firstNum))
			{
				int indexCur = currentVersion.IndexOf('.');
				if (indexCur > -1)
				{
					int firstCurNum;
					if (int.TryParse(currentVersion.Substring(0, indexCur), out firstCurNum))
					{
						if (firstNum > firstCurNum)
						{
							return true;
						}
					}
				}
				else
				{
					int firstCurNum;
					if (int.TryParse(currentVersion, out firstCurNum))
					{
						if (firstNum > firstCurNum)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A C# static class appears in metadata as a class that is both abstract and sealed, and this
	/// test checks exactly that.
	/// </summary>
	internal static bool IsClassStatic(TypeDefinition classDef)
	{
		return classDef.IsClass && classDef.IsSealed && classDef.IsAbstract;
	}

	/// <summary>
	/// Returns true when the given top-level name and arity already match the search. Otherwise it
	/// walks the resolved base classes below System.Object, then every declared and inherited
	/// interface. Names come from GetClassNameForTypeReference with the backtick arity removed, so
	/// typeToSearchFor is given without a backtick and its arity is passed separately. For example,
	/// "System.Collections.Generic.List" with 1 matches a base of List&lt;int&gt;.
	/// </summary>
	internal static bool DoesClassImplementType(TypeDefinition TypeDef, string topLevelBaseType, int numberGenericParams, string typeToSearchFor, int numberOfGenericArgumentsForTypeToSearchFor)
	{
		if (topLevelBaseType == typeToSearchFor && numberGenericParams == numberOfGenericArgumentsForTypeToSearchFor)
		{
			return true;
		}
		
		#region Check base types

		TypeDefinition baseType = TypeDef;
		if (baseType.BaseType != null && baseType.BaseType.FullName != "System.Object")
		{
			// Walk the chain of base classes.
			try
			{
				// Resolve yields the definition, so the arity compared below is the definition's
				// count of generic parameters. A base that cannot be resolved ends the walk. Any
				// exception is swallowed, so the interface check still runs.
				TypeDefinition currentBaseType = baseType.BaseType.Resolve();
				while (currentBaseType != null)
				{
					string baseClassName, baseFullClassName;
					GetClassNameForTypeReference(currentBaseType, out baseClassName, out baseFullClassName);
					// An empty full name stops the base walk, and the search moves on to
					// interfaces.
					if (baseFullClassName.Length == 0)
					{
						break;
					}

					int numOfGenericArgs;
					if (currentBaseType.HasGenericParameters)
					{
						numOfGenericArgs = currentBaseType.GenericParameters.Count;
					}
					else
					{
						numOfGenericArgs = 0;
					}
					if (baseFullClassName == typeToSearchFor && numOfGenericArgs == numberOfGenericArgumentsForTypeToSearchFor)
					{
						return true;
					}

					// Moves one level up the chain. The walk stops at System.Object or at a type
					// with no base.
					baseType = currentBaseType;
					if (baseType.BaseType != null && baseType.BaseType.FullName != "System.Object")
					{
						currentBaseType = baseType.BaseType.Resolve();
					}
					else
					{
						break;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Check base interface types

		// This list includes interfaces inherited from base classes, not only the ones TypeDef
		// declares itself.
		List<InterfaceImplementation> BaseInterfaceTypes = GetBaseInterfaceTypes(TypeDef);
		if (BaseInterfaceTypes != null)
		{
			foreach (InterfaceImplementation baseIntDec in BaseInterfaceTypes)
			{
				string className, fullClassName;
				GetClassNameForTypeReference(baseIntDec.InterfaceType, out className, out fullClassName);
				if (fullClassName.Length > 0)
				{
					int numOfGenericArgs;
					// For a constructed interface such as IEnumerable<int>, the arity is the
					// number of type arguments, here 1. For an open definition it is the number of
					// generic parameters.
					if (baseIntDec.InterfaceType.IsGenericInstance)
					{
						numOfGenericArgs = ((GenericInstanceType) baseIntDec.InterfaceType).GenericArguments.Count;
					}
					else if (baseIntDec.InterfaceType.HasGenericParameters)
					{
						numOfGenericArgs = baseIntDec.InterfaceType.GenericParameters.Count;
					}
					else
					{
						numOfGenericArgs = 0;
					}
					if (fullClassName == typeToSearchFor && numOfGenericArgs == numberOfGenericArgumentsForTypeToSearchFor)
					{
						return true;
					}
				}
			}
		}

		#endregion

		return false;
	}

	/// <summary>
	/// C# marks a class that declares extension methods with ExtensionAttribute. Any exception
	/// while reading attributes gives false.
	/// </summary>
	internal static bool HasExtensionAttribute(TypeDefinition typeDef)
	{
		try
		{
			if (typeDef.HasCustomAttributes)
			{
				foreach (CustomAttribute attrib in typeDef.CustomAttributes)
				{
					if (attrib.AttributeType.FullName == "System.Runtime.CompilerServices.ExtensionAttribute")
					{
						return true;
					}
				}
			}
		}
		catch
		{
		}

		return false;
	}

	/// <summary>
	/// The same check for a single method, which C# also marks with ExtensionAttribute when it is
	/// an extension method.
	/// </summary>
	internal static bool HasExtensionAttribute(MethodDefinition methodDef)
	{
		try
		{
			if (methodDef.HasCustomAttributes)
			{
				foreach (CustomAttribute attrib in methodDef.CustomAttributes)
				{
					if (attrib.AttributeType.FullName == "System.Runtime.CompilerServices.ExtensionAttribute")
					{
						return true;
					}
				}
			}
		}
		catch
		{
		}

		return false;
	}

	/// <summary>
	/// A C# params parameter carries ParamArrayAttribute in metadata. The answer is cached for the
	/// current target once it is known, both when it is true and when it is false. An exception
	/// while reading attributes falls through and is cached as false.
	/// </summary>
	internal static bool IsParamArrayParameterDefinition(ParameterDefinition paramDef)
	{
		try
		{
			bool isParamArray;
			// This reads as (Framework and found) or (Core and found). Only the cache of the
			// active target is consulted.
			if (IsDotNetFrameworkApp && _cachedIsParamArrayParameterDefinition_ForDotNetFramework.TryGetValue(paramDef, out isParamArray) || IsNetCoreApp && _cachedIsParamArrayParameterDefinition_ForDotNetCore.TryGetValue(paramDef, out isParamArray))
			{
				return isParamArray;
			}
			if (paramDef.HasCustomAttributes)
			{
				// The parameter is a ParamArray if it has a ParamArray attribute.
				foreach (CustomAttribute attrib in paramDef.CustomAttributes)
				{
					if (attrib.AttributeType.FullName == "System.ParamArrayAttribute")
					{
						if (IsDotNetFrameworkApp)
						{
							_cachedIsParamArrayParameterDefinition_ForDotNetFramework.Add(paramDef, true);
						}
						else if (IsNetCoreApp)
						{
							_cachedIsParamArrayParameterDefinition_ForDotNetCore.Add(paramDef, true);
						}
						return true;
					}
				}
			}
		}
		catch
		{
		}

		// This point is reached when no attribute matched or when reading failed. A cache miss is
		// the only way here, so Add does not meet a key that is already present.
		if (IsDotNetFrameworkApp)
		{
			_cachedIsParamArrayParameterDefinition_ForDotNetFramework.Add(paramDef, false);
		}
		else if (IsNetCoreApp)
		{
			_cachedIsParamArrayParameterDefinition_ForDotNetCore.Add(paramDef, false);
		}

		return false;
	}

	/// <summary>
	/// Persisted through TorbeLio under the key SETTING_NAME_FOR_LAST_ASSEMBLY_RESOLUTION_FOLDER.
	/// The getter returns "" when no value is stored. Both resolution chains below use this folder
	/// after the bin and obj search.
	/// </summary>
	public static string LastAssemblyResolutionFolder
	{
		get
		{
			return TorbeLio.TryReadValue(SETTING_NAME_FOR_LAST_ASSEMBLY_RESOLUTION_FOLDER, "");
		}
		set
		{
			TorbeLio.TrySaveValue(SETTING_NAME_FOR_LAST_ASSEMBLY_RESOLUTION_FOLDER, value);
		}
	}

	/// <summary>
	/// Uses plain, case-sensitive substring tests on a display name, path or reference string.
	/// Because of the "CSharp" test, any name that contains it, for example "Microsoft.CSharp",
	/// counts as ignored.
	/// </summary>
	internal static bool isAssemblyFolderIgnoredForCacheRefresh(string assemblyDisplayName)
	{
		// Slashes in the product name are replaced by spaces before it is compared.
		if (assemblyDisplayName.Contains("Microsoft.VisualStudio") || assemblyDisplayName.Contains("vshost") || assemblyDisplayName.Contains("Microsoft.Build") || assemblyDisplayName.Contains(App.ProductName.Replace('/', ' ')) || assemblyDisplayName.Contains("CSharp"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks up only an exact key. Keys are assembly full names, not file paths, whatever the
	/// parameter is called. Returns null on a miss or when neither target is active.
	/// </summary>
	internal static AssemblyDefinition TryGetCachedSystemReferenceAssembly(string filePath)
	{
		if (IsDotNetFrameworkApp)
		{
			if (_cachedSystemAssembliesForDotNetFramework.ContainsKey(filePath))
			{
				return _cachedSystemAssembliesForDotNetFramework[filePath];
			}
		}
		else if (IsNetCoreApp)
		{
			if (_cachedSystemAssembliesForDotNetCore.ContainsKey(filePath))
			{
				return _cachedSystemAssembliesForDotNetCore[filePath];
			}
		}
		return null;
	}
	/// <summary>
	/// Searches GAC folders of the form
	/// &lt;root&gt;\&lt;subfolder&gt;\&lt;name&gt;\&lt;versionFolder&gt;\&lt;name&gt;.dll and
	/// returns the first file that exists. Subfolder kinds form the outer loop and roots the inner
	/// one, so GAC_MSIL in both roots is tried before GAC_64 in either. assemblyLocation is "" when
	/// the method returns false.
	/// </summary>
	private static bool TryGetSystemAssemblyLocation(string assemblyName, out string assemblyLocation)
	{
		assemblyLocation = "";

		bool found = false;
		for (int i = 0; i < Global_Assembly_Subfolders.Length; i++)
		{
			List<string> folders;
			// When the runtime root and the Windows GAC root are the same folder, it is probed
			// only once.
			if (CLR_Runtime_Folder_Version != Global_Assembly_Folder)
			{
				folders = new List<string>(new string[] {CLR_Runtime_Folder_Version, Global_Assembly_Folder});
			}
			else
			{
				folders = new List<string>(new string[] {CLR_Runtime_Folder_Version});
			}

			foreach (string pathStr in folders)
			{
				string directory = pathStr + System.IO.Path.DirectorySeparatorChar + Global_Assembly_Subfolders[i] + System.IO.Path.DirectorySeparatorChar + assemblyName;
				if (Directory.Exists(directory))
				{
					string[] subDirs = Directory.GetDirectories(directory);
					if (subDirs != null && subDirs.Length >= 1)
					{
						// Check if we need to avoid taking the default version of the Windows assembly, but instead want a specific version.
						string use_this_folder = "";
						// A version is chosen only when there are several version folders and a
						// system version is known. Otherwise the first folder listed is used.
						if (subDirs.Length > 1 && _systemDirectoryVersionFolder.Length > 0)
						{
							foreach (string subDir in subDirs)
							{
								if (assemblyName == "Microsoft.VisualBasic.Compatibility")
								{
									if (_systemDirectoryVersionFolder == "4.0.0.0" && subDir.Contains("10.0.0.0"))
									{
										use_this_folder = subDir;
										break;
									}
									continue;
								}
								if (subDir.Contains(_systemDirectoryVersionFolder))
								{
									use_this_folder = subDir;
									break;
								}
							}
						}
						if (use_this_folder.Length == 0)
						{
							// This is the fallback when no folder matched the system version, or
							// when no comparison was made.
							use_this_folder = subDirs[0];
						}
						// If the chosen version folder lacks the dll, the search moves on to the
						// next root or subfolder kind. It does not try the other version folders.
						string dllName = use_this_folder + System.IO.Path.DirectorySeparatorChar + assemblyName + ".dll";
						if (File.Exists(dllName))
						{
							assemblyLocation = dllName;
							found = true;
							break;
						}
					}
				}
			}

			if (found)
			{
				break;
			}
		}
		return found;
	}
	private static bool TryGetEntityAssemblyLocation(string assemblyName, out string assemblyLocation)
	{
		assemblyLocation = getEntityAssemblyLocationByAssemblyName(assemblyName);
		return assemblyLocation.Length > 0;
	}

	/// <summary>
	/// Tries a full Mono.Cecil read and discards the result. Any failure, including a missing or
	/// unreadable file, returns true, not only a legacy 32-bit image.
	/// </summary>
	public static bool isLegacy32FrameworkPEFile(string filePath)
	{
		try
		{
			AssemblyDefinition.ReadAssembly(filePath);
			return false;
		}
		catch
		{
			return true;
		}
	}

	/// <summary>
	/// True only when the dll exists in a shared runtime folder and Mono.Cecil cannot read it.
	/// </summary>
	public static bool isSystemAssemblyOnA32BitSystem(string assemblyName)
	{
		string assemblyLocation = getEntityAssemblyLocationByAssemblyName(assemblyName);
		return assemblyLocation.Length > 0 && isLegacy32FrameworkPEFile(assemblyLocation);
	}

	/// <summary>
	/// Returns null for an empty name or an ignored one. It then scans the active cache, reads from
	/// disk by target (the GAC for .NET Framework, the shared runtime folders for .NET Core), and
	/// caches the result by its full name. foundFile becomes true once a path is located, even if
	/// the read then throws. Exceptions are added to assemblyMessages instead of being thrown.
	/// </summary>
	internal static AssemblyDefinition TryReadSystemReferenceAssembly(string assemblyName, out bool foundFile, ref string assemblyMessages)
	{
		foundFile = false;
		if (assemblyName.Length == 0)
		{
			return null;
		}
		if (isAssemblyFolderIgnoredForCacheRefresh(assemblyName))
		{
			return null;
		}

		if (IsDotNetFrameworkApp)
		{
			foreach (string key in _cachedSystemAssembliesForDotNetFramework.Keys)
			{
				// Check if the key is the full assemblyName because it includes the version information or just the short name without version information.
				if (key == assemblyName || key.StartsWith(assemblyName + ","))
				{
					return _cachedSystemAssembliesForDotNetFramework[key];
				}
			}
		}
		else if (IsNetCoreApp)
		{
			foreach (string key in _cachedSystemAssembliesForDotNetCore.Keys)
			{
				// Check if the key is the full assemblyName because it includes the version information or just the short name without version information.
				if (key == assemblyName || key.StartsWith(assemblyName + ","))
				{
					return _cachedSystemAssembliesForDotNetCore[key];
				}
			}
		}

		AssemblyDefinition assemblyDef = null;
		try
		{
			string filePath;
			// The two targets use different locators. A name found only in the other target's
			// folders returns null here, with foundFile left false.
			if (IsDotNetFrameworkApp)
			{
				if (TryGetSystemAssemblyLocation(assemblyName, out filePath))
				{
					foundFile = true;
					assemblyDef = AssemblyDefinition.ReadAssembly(filePath);
					if (assemblyDef != null && !_cachedSystemAssembliesForDotNetFramework.ContainsKey(assemblyDef.FullName))
					{
						_cachedSystemAssembliesForDotNetFramework.Add(assemblyDef.FullName, assemblyDef);
					}
				}
			}
			else if (IsNetCoreApp)
			{
				if (TryGetEntityAssemblyLocation(assemblyName, out filePath))
				{
					foundFile = true;
					assemblyDef = AssemblyDefinition.ReadAssembly(filePath);
					if (assemblyDef != null && !_cachedSystemAssembliesForDotNetCore.ContainsKey(assemblyDef.FullName))
					{
						_cachedSystemAssembliesForDotNetCore.Add(assemblyDef.FullName, assemblyDef);
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Messages are joined with CRLF. The first message gets no leading separator.
			if (assemblyMessages.Length > 0)
			{
				assemblyMessages = assemblyMessages + "\r\n";
			}
			assemblyMessages = assemblyMessages + "Assembly inspection failed for system assembly " + assemblyName + " with exception: " + ex.Message;
		}
		return assemblyDef;
	}

	/// <summary>
	/// Uses the same cache scan as TryReadSystemReferenceAssembly, then branches on the form of the
	/// input. A full assembly name is looked up in the GAC by its short name. A string with a slash
	/// or backslash is read as a file path if the file exists. Anything else returns null. Every
	/// assembly that is read is cached under its full name, so a later call with that full name
	/// hits the cache.
	/// </summary>
	internal static AssemblyDefinition TryReadUserAssemblyPath(string assemblyPath, ref string assemblyMessages)
	{
		if (assemblyPath.Length == 0)
		{
			return null;
		}
		if (isAssemblyFolderIgnoredForCacheRefresh(assemblyPath))
		{
			return null;
		}

		if (IsDotNetFrameworkApp)
		{
			foreach (string key in _cachedSystemAssembliesForDotNetFramework.Keys)
			{
				// Check if the key is the full assemblyName because it includes the version information or just the short name without version information.
				if (key == assemblyPath || key.StartsWith(assemblyPath + ","))
				{
					return _cachedSystemAssembliesForDotNetFramework[key];
				}
			}
		}
		else if (IsNetCoreApp)
		{
			foreach (string key in _cachedSystemAssembliesForDotNetCore.Keys)
			{
				// Check if the key is the full assemblyName because it includes the version information or just the short name without version information.
				if (key == assemblyPath || key.StartsWith(assemblyPath + ","))
				{
					return _cachedSystemAssembliesForDotNetCore[key];
				}
			}
		}

		AssemblyDefinition assemblyDef = null;
		try
		{
			// A failure in the full-name branch is swallowed by the inner catch and so adds no
			// text to assemblyMessages. Only failures in the path branch are reported.
			if (isFullAssemblyName(assemblyPath))
			{
				try
				{
					string fullFilePath;
					if (TryGetSystemAssemblyLocation(shortNameForFullAssemblyName(assemblyPath), out fullFilePath))
					{
						assemblyDef = AssemblyDefinition.ReadAssembly(fullFilePath);
						if (assemblyDef != null)
						{
							if (IsDotNetFrameworkApp)
							{
								if (!_cachedSystemAssembliesForDotNetFramework.ContainsKey(assemblyDef.FullName))
								{
									_cachedSystemAssembliesForDotNetFramework.Add(assemblyDef.FullName, assemblyDef);
								}
							}
							else if (IsNetCoreApp)
							{
								if (!_cachedSystemAssembliesForDotNetCore.ContainsKey(assemblyDef.FullName))
								{
									_cachedSystemAssembliesForDotNetCore.Add(assemblyDef.FullName, assemblyDef);
								}
							}
						}
					}
				}
				catch
				{
				}
			}
			else if (assemblyPath.Contains("\\") || assemblyPath.IndexOf('/') > -1)
			{
				// A path to a file that does not exist returns null with no message.
				if (File.Exists(assemblyPath))
				{
					assemblyDef = AssemblyDefinition.ReadAssembly(assemblyPath);
					if (assemblyDef != null)
					{
						if (IsDotNetFrameworkApp)
						{
							if (!_cachedSystemAssembliesForDotNetFramework.ContainsKey(assemblyDef.FullName))
							{
								_cachedSystemAssembliesForDotNetFramework.Add(assemblyDef.FullName, assemblyDef);
							}
						}
						else if (IsNetCoreApp)
						{
							if (!_cachedSystemAssembliesForDotNetCore.ContainsKey(assemblyDef.FullName))
							{
								_cachedSystemAssembliesForDotNetCore.Add(assemblyDef.FullName, assemblyDef);
							}
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			if (assemblyMessages.Length > 0)
			{
				assemblyMessages = assemblyMessages + "\r\n";
			}
			assemblyMessages = assemblyMessages + "Assembly inspection failed for " + assemblyPath + " with exception: " + ex.Message;
		}
		return assemblyDef;
	}
	public static bool isFullAssemblyName(string assemblyName)
	{
		return assemblyName.Contains("Version") && assemblyName.Contains("Culture") && assemblyName.Contains("PublicKeyToken");
	}
	public static string shortNameForFullAssemblyName(string assemblyName)
	{
		int indexOfComma = assemblyName.IndexOf(',');
		if (indexOfComma > -1)
		{
			return assemblyName.Substring(0, indexOfComma).TrimEnd();
		}
		return assemblyName;
	}

	/// <summary>
	/// Removes backtick arity markers and generic arguments from a type name, keeping the nested
	/// names that follow a slash. Examples: "Ns.Outer`1/Inner`1" gives "Ns.Outer.Inner";
	/// "Ns.Foo`1&lt;System.Int32&gt;" gives "Ns.Foo"; "Ns.Outer`1.Inner&lt;T&gt;" gives
	/// "Ns.Outer.Inner". A '+' is not treated as a separator, so "A`1+B`1" gives "A". A name with
	/// no backtick comes back with only the slash replaced.
	/// </summary>
	internal static string getClassNameFromFirstIndexOfTilde(string assemblyName)
	{
		try
		{
			// The type can be a generic declaration.
			assemblyName = assemblyName.Replace('/', '.');
			if (assemblyName.IndexOf('`') > -1)
			{
				string strippedAssemblyName = assemblyName;
				string nameWithGenericArguments = "";
				int index = -1;
				// On the first pass the text before the backtick still includes the namespace.
				// Later passes add one nested name each.
				while ((index = strippedAssemblyName.IndexOf('`')) > -1)
				{
					if (nameWithGenericArguments.Length > 0)
					{
						nameWithGenericArguments += ".";
					}
					nameWithGenericArguments += strippedAssemblyName.Substring(0, index);

					// Both searches start at the backtick, so dots in the namespace before it do
					// not count.
					int genericArgIndex = strippedAssemblyName.IndexOf('<', index);
					int partIndex = strippedAssemblyName.IndexOf('.', index);
					// No further dot, or a dot that lies only inside the generic argument list,
					// means no nested name follows, so the name gathered so far is the result.
					if (partIndex <= -1 || genericArgIndex != -1 && partIndex >= genericArgIndex)
					{
						return nameWithGenericArguments;
					}
					// A dot before the '<' means a nested name follows. The text between the dot
					// and the '<' is added, and removeGenericAssemblyName removes any arity marker
					// left inside it.
					if (partIndex < genericArgIndex)
					{
						nameWithGenericArguments = nameWithGenericArguments + "." + strippedAssemblyName.Substring(partIndex + 1, genericArgIndex - partIndex - 1);
						nameWithGenericArguments = removeGenericAssemblyName(nameWithGenericArguments);
						return nameWithGenericArguments;
					}

					// Keeps only the part after the dot, so the next pass finds that part's own
					// backtick.
					strippedAssemblyName = strippedAssemblyName.Substring(partIndex + 1);
				}
				// Reached when the remainder has no backtick. For example, "Ns.Outer`1/Inner"
				// leaves "Inner" and gives "Ns.Outer.Inner".
				nameWithGenericArguments = nameWithGenericArguments + "." + strippedAssemblyName;
				return nameWithGenericArguments;
			}
			return assemblyName;
		}
		catch
		{
			// Rethrows unchanged, so callers see the original exception.
			throw;
		}
	}

	/// <summary>
	/// True for a class whose base class has the short name "MulticastDelegate", or when the caller
	/// passes "Delegate" as clsName. The base name comes through the type-name cache.
	/// </summary>
	internal static bool IsDelegate(TypeDefinition TypeDef, string clsName)
	{
		if (TypeDef.IsClass)
		{
			string baseClassName, fullBaseClassName;
			GetBaseClassNameInformation(TypeDef, out baseClassName, out fullBaseClassName);
			return baseClassName == "MulticastDelegate" || clsName == "Delegate";
		}
		return false;
	}

	/// <summary>
	/// For an interface whose short name starts with "_", gives the name without the underscore and
	/// rebuilds the full name with it. For example, "_Foo" and "Ns._Foo" give "Foo" and "Ns.Foo".
	/// Without a dot the full name is "" but the result is still true. In every other case both
	/// outputs are "".
	/// </summary>
	internal static bool IsImplement(TypeDefinition TypeDef, string shortClassName, string fullClassNameStripped, out string shortClassNameStripped, out string fullClassNameImplemented)
	{
		if (TypeDef.IsInterface && shortClassName.StartsWith("_"))
		{
			shortClassNameStripped = shortClassName.Substring(1);

			int index = fullClassNameStripped.LastIndexOf('.');
			if (index > -1)
			{
				fullClassNameImplemented = fullClassNameStripped.Substring(0, index) + "." + shortClassNameStripped;
			}
			else
			{
				fullClassNameImplemented = "";
			}
			return true;
		}

		shortClassNameStripped = "";
		fullClassNameImplemented = "";
		return false;
	}

	/// <summary>
	/// Removes each backtick arity marker from Key. Examples: "Dictionary`2&lt;K,V&gt;" gives
	/// "Dictionary&lt;K,V&gt;"; "Outer`1.Inner" gives "Outer.Inner"; "List`1" gives "List".
	/// </summary>
	private static string removeGenericAssemblyName(string Key)
	{
		Key = Key.Replace('/', '.');
		int index;
		// Every branch below removes the backtick it found, so the loop always ends.
		while ((index = Key.IndexOf('`')) > -1)
		{
			int genericArgIndex = Key.IndexOf('<', index + 1);
			if (genericArgIndex > -1)
			{
				int partIndex = Key.IndexOf('.', index + 1);
				if (partIndex == -1 || partIndex > genericArgIndex)
				{
					// Remove the type parameters.
					Key = Key.Remove(index, genericArgIndex - index);
				}
				else if (partIndex < genericArgIndex)
				{
					// Handle the scenario where a containing class contains the . separator followed by the generic declaration.
					// Remove the type parameters up to the ., which is not inside a generic type parameter template:
					// For example: EntityDataReader`2+NextResultFunction[[System.Data.Entity.Core.Common.Internal.Materialization.EntityCommandDefinition],[System.Data.DataRecord]].Invoke
					Key = Key.Remove(index, partIndex - index);
				}
			}
			else
			{
				int partIndex = Key.IndexOf('.', index + 1);
				if (partIndex > -1)
				{
					Key = Key.Remove(index, partIndex - index);
				}
				else
				{
					// No '<' and no following dot means the marker is at the end, so all of it is
					// cut off.
					Key = Key.Substring(0, index);
				}
			}
		}

		return Key;
	}
	/// <summary>
	/// Splits a type reference into a class name without arity, the generic argument text, and an
	/// array indicator. Despite its name, RetFullClassName holds only the "&lt;...&gt;" argument
	/// part, and it is "" for non-generic types. The results are cached for the active target
	/// before the final trim of '&amp;'. A cache hit returns the values exactly as they were
	/// stored.
	/// </summary>
	internal static void GetClassNameInformation(TypeReference TypeRef, out string RetClassName, out string RetFullClassName, out string RetArrayIndicator)
	{
		RetFullClassName = "";
		RetArrayIndicator = "";

		DorbevoTypeReference typeCache;
		// The same precedence as the other caches: only the active target's dictionary is
		// consulted.
		if (IsDotNetFrameworkApp && _cachedTypeRefName_ClassNameFullFrameworkTypeNameTypeParameterDefs_ForDotNetFramework.TryGetValue(TypeRef, out typeCache) || IsNetCoreApp && _cachedTypeRefName_ClassNameFullFrameworkTypeNameTypeParameterDefs_ForDotNetCore.TryGetValue(TypeRef, out typeCache))
		{
			RetClassName = typeCache.ClassName;
			RetFullClassName = typeCache.FullFrameworkTypeName;
			RetArrayIndicator = typeCache.ArrayIndicator;
			return;
		}

		// The type name will be a full type name with a namespace and it could be a nested type with one or more namespaces instead of +.
		string FullName = TypeRef.FullName;
		// Nested types use '/' in Mono.Cecil full names. A trailing '&' marks a by-reference type
		// and is dropped before the name is parsed.
		FullName = FullName.Replace('/', '.');
		FullName = FullName.TrimEnd('&');

		string CompleteClassName;

		// Handle the strange scenario of having generic array parameter types.  Remove the array indicator.
		// For example, Foo`2+Bar[]+Foo`2+Bar[,]+Foo`2+Bar[,,][[T -> !0, U -> !1]]
		if (FullName[FullName.Length - 1] == ']')
		{
			// The array indicator is the text from the index TypeUtility.lastIndexOf returns to
			// the end. The trimmed text before it becomes the name that is parsed next.
			int Index = TypeUtility.lastIndexOf(FullName, FullName.Length - 1);
			if (Index > -1)
			{
				RetArrayIndicator = FullName.Substring(Index);
				CompleteClassName = FullName.Substring(0, Index).TrimEnd();
			}
			else
			{
				CompleteClassName = FullName;
			}
		}
		else
		{
			CompleteClassName = FullName;
		}

		if (CompleteClassName.IndexOf('`') > -1)
		{
			// Example type name incoming:
			// System.Collections.Generic.IEnumerator`1
			// System.Collections.Generic.KeyValuePair`2
			// System.Linq.Parallel.IEnumerableMergeHelper`1+MergeExecutor`1
			// System.Collections.Generic.KeyValuePair`2[System.Guid, System.Data.Entity.Infrastructure.DbEntityEntry]
			RetClassName = getClassNameFromFirstIndexOfTilde(CompleteClassName);
			// Mono.Cecil writes a generic instance as "Ns.Foo`1<System.Int32>". So for
			// "System.Collections.Generic.KeyValuePair`2<System.String,System.Int32>" the argument
			// part becomes "<System.String,System.Int32>", and any arity markers inside it are
			// removed.
			int Index = CompleteClassName.IndexOf('<');
			if (Index > -1)
			{
				RetFullClassName = CompleteClassName.Substring(Index);
				RetFullClassName = removeGenericAssemblyName(RetFullClassName);
			}
			else if (TypeRef.IsGenericInstance)
			{
				// Handle examples like "AddObtainedResourceDelegate"
				GenericInstanceType decl = (GenericInstanceType) TypeRef;
				// Built from each argument's Name, which is the short name, not the full name. Two
				// arguments give "<A, B>", and the length check keeps a comma out before the first
				// one.
				RetFullClassName = "<";
				foreach (TypeReference Arg in decl.GenericArguments)
				{
					if (RetFullClassName.Length > 1)
					{
						RetFullClassName = RetFullClassName + ", ";
					}
					RetFullClassName = RetFullClassName + Arg.Name;
				}
				RetFullClassName = RetFullClassName + ">";
			}
			else if (TypeRef.HasGenericParameters)
			{
				// An open generic definition such as "System.Collections.Generic.List`1" has no
				// '<' in its full name, so the parameter names are listed instead, giving "<T>".
				RetFullClassName = "<";
				foreach (TypeReference Arg in TypeRef.GenericParameters)
				{
					if (RetFullClassName.Length > 1)
					{
						RetFullClassName = RetFullClassName + ", ";
					}
					RetFullClassName = RetFullClassName + Arg.Name;
				}
				RetFullClassName = RetFullClassName + ">";
			}
		}
		else
		{
			RetClassName = CompleteClassName;
		}

		// Add is reached only after a cache miss for the same target, so the key is new.
		if (IsDotNetFrameworkApp)
		{
			_cachedTypeRefName_ClassNameFullFrameworkTypeNameTypeParameterDefs_ForDotNetFramework.Add(TypeRef, new DorbevoTypeReference(RetClassName, RetFullClassName, RetArrayIndicator));
		}
		else if (IsNetCoreApp)
		{
			_cachedTypeRefName_ClassNameFullFrameworkTypeNameTypeParameterDefs_ForDotNetCore.Add(TypeRef, new DorbevoTypeReference(RetClassName, RetFullClassName, RetArrayIndicator));
		}

		// There might be some scenarios where the type is passed by reference (Type&).  No need to indicate this with the type name for conversions.
		RetClassName = RetClassName.TrimEnd('&');
	}

	/// <summary>
	/// Turns a parameter's default constant into source text. No constant gives
	/// CommonStuff.DEFAULT_EMPTY_STRING. A string or char value is wrapped in double quotes, so the
	/// char a becomes "a". Missing and DateTime values depend on the App flags. True and False
	/// become lowercase. Any other value is its ToString text. An exception also yields the empty
	/// default.
	/// </summary>
	internal static string TryGetConstantValueFromParamDef(ParameterDefinition paramDef)
	{
		string DefaultValue;
		try
		{
			if (paramDef.Constant == null)
			{
				DefaultValue = CommonStuff.DEFAULT_EMPTY_STRING;
			}
			else
			{
				string paramName;
				// For generic parameter types the arity marker is removed, so the comparisons
				// below work on plain names.
				if (paramDef.ParameterType.HasGenericParameters)
				{
					paramName = getClassNameFromFirstIndexOfTilde(paramDef.ParameterType.ToString().Replace('/', '.')).TrimEnd('&');
				}
				else
				{
					paramName = paramDef.ParameterType.ToString().Replace('/', '.').TrimEnd('&');
				}
				// The name is compared after '/' has become '.' and a trailing '&' has been
				// removed, so by-reference string and char parameters are also quoted.
				if (paramName == "System.String" || paramName == "System.Char")
				{
					DefaultValue = "\"" + paramDef.Constant.ToString() + "\"";
				}
				else if (paramDef.Constant.ToString() == "System.Reflection.Missing")
				{
					// With neither flag set, a Missing default produces the empty default, as if
					// there were no default.
					if (App.AddMissingKeywordsInCS || App.IsConvertingToVB)
					{
						DefaultValue = "System.Reflection.Missing.Value";
					}
					else
					{
						DefaultValue = CommonStuff.DEFAULT_EMPTY_STRING;
					}
				}
				else if (!App.SkipDateTimeConversions && paramName == "System.DateTime")
				{
					// The constant's text either goes into a System.DateTime.Parse call or is only
					// quoted, depending on the flags.
					if (App.AddMissingKeywordsInCS || App.IsConvertingToVB)
					{
						DefaultValue = "System.DateTime.Parse(\"" + paramDef.Constant.ToString() + "\")";
					}
					else
					{
						DefaultValue = "\"" + paramDef.Constant.ToString() + "\"";
					}
				}
				else
				{
					// Boolean constants print as "True" or "False", so they are lowercased to C#
					// literals. Other values are copied unchanged.
					string valueStr = paramDef.Constant.ToString();
					if (valueStr == "True")
					{
						valueStr = "true";
					}
					else if (valueStr == "False")
					{
						valueStr = "false";
					}
					DefaultValue = valueStr;
				}
			}
		}
		catch
		{
			DefaultValue = CommonStuff.DEFAULT_EMPTY_STRING;
		}

		return DefaultValue;
	}

	/// <summary>
	/// Sets both flags, then returns the getter when it exists, otherwise the setter. The result is
	/// null when the property has neither.
	/// </summary>
	internal static MethodDefinition GetPropertyTypeInformationByAccessType(PropertyDefinition property, out bool hasGetAccessor, out bool hasSetAccessor)
	{
		hasGetAccessor = false;
		hasSetAccessor = false;

		MethodDefinition getMethod = property.GetMethod;
		if (getMethod != null)
		{
			hasGetAccessor = true;
		}
		MethodDefinition setMethod = property.SetMethod;
		if (setMethod != null)
		{
			hasSetAccessor = true;
		}

		if (hasGetAccessor)
		{
			return getMethod;
		}
		return setMethod;
	}

	/// <summary>
	/// Get the Type's index in the declaring type's generic parameters.
	/// If this Type is class-level generic type parameter, we can
	/// replace it with the corresponding generic type argument.
	/// </summary>
	/// <param name="type">Type</param>
	/// <param name="typeDefDeclaring">Target</param>
	/// <returns>Index of the Type in the "typeDefDeclaring"</returns>
	internal static int GetGenericTypeParameterIndex(TypeReference type, TypeDefinition typeDefDeclaring)
	{
		// Returns -1 when type is not a generic parameter or when no parameter of the declaring
		// type matches. Parameters are matched by FullName.
		if (type.IsGenericParameter)
		{
			foreach (GenericParameter gp in typeDefDeclaring.GenericParameters)
			{
				if (gp.FullName == type.FullName)
				{
					return gp.Position;
				}
			}
		}
		return -1;
	}
	/// <summary>
	/// Get the Type's index in the declaring method's generic parameters.
	/// If this Type is method-level generic type parameter, we can
	/// replace it with the corresponding generic type argument.
	/// </summary>
	/// <param name="type">Type</param>
	/// <param name="methodDefDeclaring">Target</param>
	/// <returns>Index of the Type in the "methodDefDeclaring"</returns>
	internal static int GetGenericMethodParameterIndex(TypeReference type, MethodDefinition methodDefDeclaring)
	{
		// Follows the same rule as the type version: -1 when type is not a generic parameter or
		// when no method parameter matches its FullName.
		if (type.IsGenericParameter)
		{
			foreach (GenericParameter gp in methodDefDeclaring.GenericParameters)
			{
				if (gp.FullName == type.FullName)
				{
					return gp.Position;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Lists the type's own properties followed by those of each base class that can be resolved,
	/// recursing until it reaches System.Object. Nothing is removed, so an overridden property
	/// appears once per level. A resolution failure is swallowed, and the list holds whatever was
	/// gathered before it.
	/// </summary>
	internal static List<PropertyDefinition> GetPropertyDefinitions(this TypeDefinition definition)
	{
		// Cast and Select return each element unchanged, so this only copies the Mono.Cecil
		// collection into a new list.
		var results = new List<PropertyDefinition>(definition.Properties.Cast<PropertyDefinition>().Select(property => property));
		if (definition.BaseType != null && definition.BaseType.FullName != "System.Object")
		{
			try
			{
				TypeDefinition baseDefinition = definition.BaseType.Resolve();
				if (baseDefinition != null)
				{
					results.AddRange(GetPropertyDefinitions(baseDefinition));
				}
			}
			catch (Exception)
			{
			}
		}
		return results;
	}

	/// <summary>
	/// Uses the same recursion as GetPropertyDefinitions: the type's own methods first, then those
	/// of each resolvable base, with no removal of overrides.
	/// </summary>
	internal static List<MethodDefinition> GetMethodDefinitions(this TypeDefinition definition)
	{
		var results = new List<MethodDefinition>(definition.Methods.Cast<MethodDefinition>().Select(method => method));
		if (definition.BaseType != null && definition.BaseType.FullName != "System.Object")
		{
			try
			{
				TypeDefinition baseDefinition = definition.BaseType.Resolve();
				if (baseDefinition != null)
				{
					results.AddRange(GetMethodDefinitions(baseDefinition));
				}
			}
			catch (Exception)
			{
			}
		}
		return results;
	}

	/// <summary>
	/// Uses the same recursion for fields, the derived type's fields coming before those of its
	/// bases.
	/// </summary>
	internal static List<FieldDefinition> GetFieldDefinitions(this TypeDefinition definition)
	{
		var results = new List<FieldDefinition>(definition.Fields.Cast<FieldDefinition>().Select(field => field));
		if (definition.BaseType != null && definition.BaseType.FullName != "System.Object")
		{
			try
			{
				TypeDefinition baseDefinition = definition.BaseType.Resolve();
				if (baseDefinition != null)
				{
					results.AddRange(GetFieldDefinitions(baseDefinition));
				}
			}
			catch (Exception)
			{
			}
		}
		return results;
	}

	/// <summary>
	/// Uses the same recursion for events, the derived type's events coming before those of its
	/// bases.
	/// </summary>
	internal static List<EventDefinition> GetEventDefinitions(this TypeDefinition definition)
	{
		var results = new List<EventDefinition>(definition.Events.Cast<EventDefinition>().Select(eventDefinition => eventDefinition));
		if (definition.BaseType != null && definition.BaseType.FullName != "System.Object")
		{
			try
			{
				TypeDefinition baseDefinition = definition.BaseType.Resolve();
				if (baseDefinition != null)
				{
					results.AddRange(GetEventDefinitions(baseDefinition));
				}
			}
			catch (Exception)
			{
			}
		}
		return results;
	}

	/// <summary>
	/// Lists only the interfaces the type itself declares. GetBaseInterfaceTypes is the version
	/// that includes inherited ones.
	/// </summary>
	internal static List<InterfaceImplementation> GetInterfaceDefinitions(this TypeDefinition definition)
	{
		return new List<InterfaceImplementation>(definition.Interfaces.Cast<InterfaceImplementation>().Select(subInterface => subInterface));
	}

	/// <summary>
	/// Lists the declared interfaces first, then interfaces from base classes (recursively) whose
	/// full type names are not already in the list. When a derived type and a base both list the
	/// same interface, the derived type's entry is the one kept.
	/// </summary>
	internal static List<InterfaceImplementation> GetBaseInterfaceTypes(this TypeDefinition definition)
	{
		var results = new List<InterfaceImplementation>(definition.Interfaces.Cast<InterfaceImplementation>().Select(interfaceImplementation => interfaceImplementation));
		if (definition.BaseType != null && definition.BaseType.FullName != "System.Object")
		{
			try
			{
				TypeDefinition baseDefinition = definition.BaseType.Resolve();
				if (baseDefinition != null)
				{
					foreach (InterfaceImplementation baseImplementation in GetBaseInterfaceTypes(baseDefinition))
					{
						// Each inherited interface is compared only with entries already in
						// results, which includes inherited ones added earlier in this loop.
						bool exists = false;
						foreach (InterfaceImplementation interfaceImplementation in results)
						{
							if (Mixin.TypeFullName(interfaceImplementation.InterfaceType) == Mixin.TypeFullName(baseImplementation.InterfaceType))
							{
								exists = true;
								break;
							}
						}
						if (!exists)
						{
							results.Add(baseImplementation);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
		return results;
	}

	/// <summary>
	/// Gathers the names given in DefaultMemberAttribute (C# emits "Item" for a type with an
	/// indexer) from the type and then its base classes. Duplicates are removed within one type but
	/// not between a type and its bases. Any exception gives the names gathered so far.
	/// </summary>
	internal static List<string> GetListOfDefaultMemberAttributeNames(TypeDefinition definition)
	{
		List<string> names = new List<string>();

		try
		{
			if (definition.HasCustomAttributes)
			{
				foreach (CustomAttribute attrib in definition.CustomAttributes)
				{
					if (attrib.AttributeType.FullName == "System.Reflection.DefaultMemberAttribute")
					{
						foreach (Mono.Cecil.CustomAttributeArgument namesList in attrib.ConstructorArguments)
						{
							string name = namesList.Value.ToString();
							if (!names.Contains(name))
							{
								names.Add(name);
							}
						}
						// Only the first DefaultMemberAttribute on a type is read.
						break;
					}
				}
			}
			if (definition.BaseType != null && definition.BaseType.FullName != "System.Object")
			{
				try
				{
					TypeDefinition baseDefinition = definition.BaseType.Resolve();
					if (baseDefinition != null)
					{
						// The recursion stops at System.Object or at a base that cannot be
						// resolved. A failure here leaves the derived type's names in place.
						List<string> result = GetListOfDefaultMemberAttributeNames(baseDefinition);
						if (result.Count > 0)
						{
							names.AddRange(result);
						}
					}
				}
				catch
				{
				}
			}
		}
		catch
		{
		}

		return names;
	}

	/// <summary>
	/// Follows DeclaringType up to the outermost containing type. A top-level type returns itself.
	/// </summary>
	internal static TypeDefinition GetTypeDefinition(this TypeDefinition definition)
	{
		TypeDefinition baseDefinition = definition;
		while (baseDefinition.DeclaringType != null)
		{
			baseDefinition = baseDefinition.DeclaringType;
		}
		return baseDefinition;
	}

	/// <summary>
	/// Collects the main module's public top-level types, plus their nested types and those types'
	/// nested types when they are not private. Nesting deeper than two levels is not included.
	/// Setting App.IsConversionMonitorStopped makes it return the partial collection at once.
	/// </summary>
	internal static Collection<TypeDefinition> GetAllProjectAssemblyTypes(this AssemblyDefinition definition)
	{
		Collection<TypeDefinition> allTypes = new Collection<TypeDefinition>();
		foreach (TypeDefinition typeDef in definition.MainModule.Types)
		{
			if (App.IsConversionMonitorStopped)
			{
				return allTypes;
			}

			// Top-level types with no public visibility, along with everything nested in them, are
			// skipped.
			if (!typeDef.IsNotPublic)
			{
				allTypes.Add(typeDef);
				foreach (TypeDefinition nestedTypeDef in typeDef.NestedTypes)
				{
					if (App.IsConversionMonitorStopped)
					{
						return allTypes;
					}

					// Skip nested private types.
					if (!nestedTypeDef.IsNotPublic && !nestedTypeDef.IsNestedPrivate)
					{
						allTypes.Add(nestedTypeDef);
						foreach (TypeDefinition doubleNestedTypeDef in nestedTypeDef.NestedTypes)
						{
							if (App.IsConversionMonitorStopped)
							{
								return allTypes;
							}

							// Skip nested private types.
							if (!doubleNestedTypeDef.IsNotPublic && !doubleNestedTypeDef.IsNestedPrivate)
							{
								allTypes.Add(doubleNestedTypeDef);
							}
						}
					}
				}
			}
		}
		return allTypes;
	}

	/// <summary>
	/// Records system assembly names in additionalSystemAssembliesOrTypesUsed. Each reference that
	/// cannot be resolved is added to projFilesToConvert, and warnings are added to
	/// warningMessages. Reference and COMReference elements are handled by getLocalReferenceInfo.
	/// ProjectReference elements are handled here: the method finds the referenced project's name
	/// and output assembly name, then tries bin and obj, the last resolution folder and TorbeLio in
	/// that order.
	/// </summary>
	public static void InitializeProjectFiles(string projectDir, string inputStr, List<ProjectFilePath> projFilesToConvert, List<string> assemblySearchFolders, HashSet<string> additionalSystemAssembliesOrTypesUsed, bool buildTypeSystem, ref string warningMessages)
	{
		// The set is cleared first, so the result reflects only this project text, and the
		// Contains test just below is always false.
		additionalSystemAssembliesOrTypesUsed.Clear();

		// System.Core is always recorded when the type system is not being built.
		if (!buildTypeSystem && !additionalSystemAssembliesOrTypesUsed.Contains("System.Core"))
		{
			additionalSystemAssembliesOrTypesUsed.Add("System.Core");
		}

		int index = -1;

		// When the loop ends, the failing IndexOf leaves index at -1. That lets the COMReference
		// loop start from the beginning without a reset.
		while((index = inputStr.IndexOf("<Reference Include", index + 1)) > -1)
		{
			getLocalReferenceInfo(inputStr, index, false, projectDir, assemblySearchFolders, projFilesToConvert, additionalSystemAssembliesOrTypesUsed, buildTypeSystem, ref warningMessages);
		}

		// The COMReference scan uses the same helper with isCOMReference set, which changes the
		// file-name prefix and the entry that is added when nothing is found.
		while((index = inputStr.IndexOf("<COMReference Include", index + 1)) > -1)
		{
			getLocalReferenceInfo(inputStr, index, true, projectDir, assemblySearchFolders, projFilesToConvert, additionalSystemAssembliesOrTypesUsed, buildTypeSystem, ref warningMessages);
		}

		// The search position is reset so the ProjectReference scan also starts at the beginning
		// of the text.
		index = -1;
		while((index = inputStr.IndexOf("<ProjectReference Include", index + 1)) > -1)
		{
			string projName = "";
			string refStr;
			// An element with a closing tag is expected to name the project in a <Name> child. A
			// self-closing element gives the name only through its Include path.
			int endIndex = inputStr.IndexOf("</ProjectReference>", index);
			if (endIndex > -1)
			{
				refStr = inputStr.Substring(index, endIndex - index);
				refStr = CommonConversions.removeNewLinesFromSubstring(refStr);

				// This is simple <Name>.
				int posOfNameStr = refStr.IndexOf("<Name>");
				if (posOfNameStr > -1)
				{
					int posOfNameStrEnd = refStr.IndexOf("</Name>", posOfNameStr);
					if (posOfNameStrEnd > -1)
					{
						int startIndex = posOfNameStr + "<Name>".Length;
						projName = refStr.Substring(startIndex, posOfNameStrEnd - startIndex);
					}
				}
			}
			else
			{
				// The self-closing form: the slice ends at the first "/>" after the element start.
				endIndex = inputStr.IndexOf("/>", index);
				refStr = inputStr.Substring(index, endIndex - index);
				refStr = CommonConversions.removeNewLinesFromSubstring(refStr);

				// This is inside the Include portion.
				int posOfLangStr = refStr.IndexOf(".vbproj");
				// The project name is the file name before ".vbproj" or ".csproj". The lookup
				// prefers ".vbproj".
				if (posOfLangStr == -1)
				{
					posOfLangStr = refStr.IndexOf(".csproj");
				}
				if (posOfLangStr > -1)
				{
					// The name starts after the last backslash or quote before the extension, so
					// Include="..\Lib\Lib.csproj" gives "Lib".
					int posOfStartOfFilename = refStr.LastIndexOfAny(new char[]{'\\', '"'}, posOfLangStr);
					if (posOfStartOfFilename > -1)
					{
						projName = refStr.Substring(posOfStartOfFilename + 1, posOfLangStr - posOfStartOfFilename - 1);
					}
				}
			}
			if (!string.IsNullOrEmpty(projName))
			{
				string assemblyName = projName;

				// Check if the reference is across a directory.
				int includeEquals = refStr.IndexOf('"');
				// The first quote in the slice opens the Include value, because the slice starts
				// at "<ProjectReference Include".
				if (includeEquals > -1)
				{
					int includeEnd = refStr.IndexOf('"', includeEquals + 1);
					string assemblyPath;
					if (includeEnd > -1)
					{
						// Despite its name, start is the length of the quoted value.
						int start = includeEnd - includeEquals - 1;
						assemblyPath = refStr.Substring(includeEquals + 1, start);
						// Only paths that contain ".." are rebuilt. The directory part is resolved
						// against projectDir through FileUtility.getFullPath, and the file name is
						// added back after a separator.
						if (assemblyPath.Contains(".."))
						{
							int slashIndex = assemblyPath.LastIndexOf('\\');
							if (slashIndex == -1)
							{
								slashIndex = assemblyPath.LastIndexOf('/');
							}
							if (slashIndex > -1)
							{
								string firstPart = assemblyPath.Substring(0, slashIndex);
								string lastPart = assemblyPath.Substring(slashIndex + 1);
								assemblyPath = FileUtility.getFullPath(projectDir, firstPart) + System.IO.Path.DirectorySeparatorChar + lastPart;
							}
						}
						// Try to get the assembly name from the file.
						if (File.Exists(assemblyPath))
						{
							// When the referenced project file can be read, its <AssemblyName>
							// value replaces the project name as the name of the output file to
							// look for.
							string fileStr;
							FileUtility.readFileContentsUsingEncodingFromFile(assemblyPath, out fileStr);
							int assemblyNameIndex = fileStr.IndexOf("<AssemblyName>");
							if (assemblyNameIndex > -1)
							{
								int assemblyNameIndexEnd = fileStr.IndexOf("</AssemblyName", assemblyNameIndex);
								if (assemblyNameIndexEnd > -1)
								{
									int startIndex = assemblyNameIndex + "<AssemblyName>".Length;
									assemblyName = fileStr.Substring(startIndex, assemblyNameIndexEnd - startIndex).Trim();
									assemblyName = CommonConversions.removeNewLinesFromSubstring(assemblyName);
								}
							}
						}
					}
				}

				// The newest bin or obj build output is tried first, the .dll before the .exe.
				if (!getFullAssemblyReferenceName(projectDir, projName, assemblyName + ".dll", projFilesToConvert, ref warningMessages) && !getFullAssemblyReferenceName(projectDir, projName, assemblyName + ".exe", projFilesToConvert, ref warningMessages))
				{
					// Next come the last resolution folder, then TorbeLio's lookup. Each continue
					// moves on to the next ProjectReference once an assembly is accepted.
					if (LastAssemblyResolutionFolder.Length > 0 && Directory.Exists(LastAssemblyResolutionFolder))
					{
						string fileName = LastAssemblyResolutionFolder + System.IO.Path.DirectorySeparatorChar + assemblyName + ".dll";
						bool foundIt;
						FoundAssemblyLocation.tryGetAssemblyByPath(fileName, projName, projFilesToConvert, out foundIt, false, ref warningMessages);
						if (foundIt)
						{
							continue;
						}
						string fileNameExe = LastAssemblyResolutionFolder + System.IO.Path.DirectorySeparatorChar + assemblyName + ".exe";
						bool foundItExe;
						FoundAssemblyLocation.tryGetAssemblyByPath(fileNameExe, projName, projFilesToConvert, out foundItExe, false, ref warningMessages);
						if (foundItExe)
						{
							continue;
						}
					}
					// Tried only after the bin and obj outputs and the last resolution folder have
					// failed.
					string appFile = TorbeLio.CheckForUserAssemblyStrInApp(projectDir, projName);
					if (appFile.Length > 0)
					{
						bool foundIt;
						FoundAssemblyLocation.tryGetAssemblyByPath(appFile, projName, projFilesToConvert, out foundIt, false, ref warningMessages);
						if (foundIt)
						{
							continue;
						}
					}
					// Nothing was found, so the project is recorded under its project name with an
					// empty assembly name and the COM flag off.
					ProjectFilePath foundProjectFilePath = new ProjectFilePath("", projName, false);
					projFilesToConvert.Add(foundProjectFilePath);
				}
			}
		}
	}

	/// <summary>
	/// Resolves one Reference or COMReference element. First the short name is checked as a system
	/// assembly for the current mode. If it is not one, the method tries, in order: a GAC lookup by
	/// full name, the search folders, the newest bin or obj output, the last resolution folder and
	/// TorbeLio. A ProjectFilePath is added only when all of these fail.
	/// </summary>
	private static void getLocalReferenceInfo(string inputStr, int index, bool isCOMReference, string rootProjectDir, List<string> assemblySearchFolders, List<ProjectFilePath> projFilesToConvert, HashSet<string> accumulatorForSystemRefenceAssembliesAndDynamicTypes, bool buildTypeSystem, ref string warningMessages)
	{
		string sysRef;
		if (isCOMReference)
		{
			sysRef = "<COMReference Include";
		}
		else
		{
			sysRef = "<Reference Include";
		}
		// refStr is the Include text taken from the element that starts at index.
		string refStr = CommonConversions.tryGetInformationFromXMLNode(inputStr, sysRef, index);

		// Any version, culture or token details after the first comma are dropped.
		string dllName = shortNameForFullAssemblyName(refStr);

		// Each lookup trims dllName through its ref parameter, so the trimmed form is the one
		// recorded here and used by every later step. The && operators make sure that only the
		// check for the current mode runs.
		if (!buildTypeSystem && FindCommonLanguageRuntimeLibraryNameWithVersionNumber(ref dllName))
		{
			if (!accumulatorForSystemRefenceAssembliesAndDynamicTypes.Contains(dllName))
			{
				accumulatorForSystemRefenceAssembliesAndDynamicTypes.Add(dllName);
			}
		}
		else if (buildTypeSystem && FindAssemblyName(ref dllName))
		{
			if (!accumulatorForSystemRefenceAssembliesAndDynamicTypes.Contains(dllName))
			{
				accumulatorForSystemRefenceAssembliesAndDynamicTypes.Add(dllName);
			}
		}
		else
		{
			// Ignore Microsoft dev-tool assemblies.
			if (DotNetReflection.isAssemblyFolderIgnoredForCacheRefresh(refStr))
			{
				return;
			}

			// A full assembly name gets one chance through
			// FoundAssemblyLocation.tryGetSystemAssemblyInformation before the file searches.
			if (isFullAssemblyName(refStr) && FoundAssemblyLocation.tryGetSystemAssemblyInformation(refStr, isCOMReference, ref warningMessages))
			{
				return;
			}

			// COM references are looked for under an "Interop." prefixed file name, while dllName
			// stays unprefixed for reporting.
			string dllPrefixName;
			if (isCOMReference)
			{
				dllPrefixName = "Interop." + dllName;
			}
			else
			{
				dllPrefixName = dllName;
			}

			bool foundFile = false;
			// Folders are tried in list order, the .dll before the .exe in each folder. The first
			// hit stops the search.
			foreach (string assemblySearchFolder in assemblySearchFolders)
			{
				string dllFile = assemblySearchFolder + System.IO.Path.DirectorySeparatorChar + dllPrefixName + ".dll";
				FoundAssemblyLocation.tryGetAssemblyByPath(dllFile, dllName, projFilesToConvert, out foundFile, isCOMReference, ref warningMessages);
				if (foundFile)
				{
					break;
				}
				string exeFile = assemblySearchFolder + System.IO.Path.DirectorySeparatorChar + dllPrefixName + ".exe";
				FoundAssemblyLocation.tryGetAssemblyByPath(exeFile, dllName, projFilesToConvert, out foundFile, isCOMReference, ref warningMessages);
				if (foundFile)
				{
					break;
				}
			}
			if (foundFile)
			{
				return;
			}

			// Uses the newest file under the project's obj or bin folder, the .dll before the
			// .exe.
			if (getFullAssemblyReferenceName(rootProjectDir, dllName, dllPrefixName + ".dll", projFilesToConvert, ref warningMessages))
			{
				return;
			}
			if (getFullAssemblyReferenceName(rootProjectDir, dllName, dllPrefixName + ".exe", projFilesToConvert, ref warningMessages))
			{
				return;
			}

			// Next, check the folder where assemblies were last resolved.
			if (LastAssemblyResolutionFolder.Length > 0 && Directory.Exists(LastAssemblyResolutionFolder))
			{
				// The last folder where assemblies were resolved is tried with the same prefix and
				// extension order.
				string dllFile = LastAssemblyResolutionFolder + System.IO.Path.DirectorySeparatorChar + dllPrefixName + ".dll";
				bool foundIt;
				FoundAssemblyLocation.tryGetAssemblyByPath(dllFile, dllName, projFilesToConvert, out foundIt, isCOMReference, ref warningMessages);
				if (foundIt)
				{
					return;
				}
				string exeFile = LastAssemblyResolutionFolder + System.IO.Path.DirectorySeparatorChar + dllPrefixName + ".exe";
				bool foundItExe;
				FoundAssemblyLocation.tryGetAssemblyByPath(exeFile, dllName, projFilesToConvert, out foundItExe, isCOMReference, ref warningMessages);
				if (foundItExe)
				{
					return;
				}
			}
			// This TorbeLio lookup takes the unprefixed name.
			string appFile = TorbeLio.CheckForUserAssemblyStrInApp(rootProjectDir, dllName);
			if (appFile.Length > 0)
			{
				bool foundIt;
				FoundAssemblyLocation.tryGetAssemblyByPath(appFile, dllName, projFilesToConvert, out foundIt, isCOMReference, ref warningMessages);
				if (foundIt)
				{
					return;
				}
			}

			// Add the project or Interop project since it wasn't found.
			ProjectFilePath foundProjectFilePath = new ProjectFilePath(dllName, "", isCOMReference);
			// The unresolved reference is recorded by assembly name, with the COM flag kept so it
			// can be handled later.
			projFilesToConvert.Add(foundProjectFilePath);
		}
	}

	/// <summary>
	/// Searches the obj and then the bin subtree of the project folder for dllPrefixFileName, and
	/// keeps the copy with the latest UTC write time. Only that one file goes to
	/// tryGetAssemblyByPath. If it is rejected, the result is false and the other copies are not
	/// tried. An empty project folder gives false at once.
	/// </summary>
	private static bool getFullAssemblyReferenceName(string rootProjectDir, string dllName, string dllPrefixFileName, List<ProjectFilePath> projFilesToConvert, ref string warningMessages)
	{
		if (rootProjectDir.Length > 0)
		{
			string assemblyFolder = "";

			// Find the newest matching file in the project's obj and bin folders.
			string objDir = rootProjectDir + System.IO.Path.DirectorySeparatorChar + "obj";
			// Despite its name, assemblyFolder holds the full path of the best file found so far.
			List<string> dirsToIterate = new List<string>();
			FileUtility.iterateSubDirectoriesFindingExistingFile(objDir, dllPrefixFileName, dirsToIterate);
			foreach (string dll in dirsToIterate)
			{
				// A later candidate replaces the current best only if it is strictly newer. At
				// equal times the earlier one stays, so an obj copy beats a bin copy.
				if (isThisDllFileNewerThanPreviousExistingDllFile(dll, assemblyFolder))
				{
					assemblyFolder = dll;
				}
			}
			List<string> dirsToIterate1 = new List<string>();
			FileUtility.iterateSubDirectoriesFindingExistingFile(rootProjectDir + System.IO.Path.DirectorySeparatorChar + "bin", dllPrefixFileName, dirsToIterate1);
			foreach (string dll in dirsToIterate1)
			{
				if (isThisDllFileNewerThanPreviousExistingDllFile(dll, assemblyFolder))
				{
					assemblyFolder = dll;
				}
			}
			if (assemblyFolder.Length > 0)
			{
				bool foundIt;
				// A COM reference reaching here is still passed as a non-COM reference.
				FoundAssemblyLocation.tryGetAssemblyByPath(assemblyFolder, dllName, projFilesToConvert, out foundIt, false, ref warningMessages);
				if (foundIt)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// A missing file is never newer. With no previous file, any existing file wins. Otherwise the
	/// UTC last write times are compared.
	/// </summary>
	private static bool isThisDllFileNewerThanPreviousExistingDllFile(string dllFile, string previousDllFile)
	{
		if (File.Exists(dllFile))
		{
			if (previousDllFile.Length == 0)
			{
				return true;
			}
			DateTime dllFileWriteTime = File.GetLastWriteTimeUtc(dllFile);
			DateTime previousDllFileWriteTime = File.GetLastWriteTimeUtc(previousDllFile);
			if (dllFileWriteTime > previousDllFileWriteTime)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Returns the short and full names with backtick arity removed. For List&lt;int&gt;, "List`1"
	/// gives "List", and "System.Collections.Generic.List`1&lt;System.Int32&gt;" gives
	/// "System.Collections.Generic.List". Results are cached per TypeReference for the active
	/// target.
	/// </summary>
	internal static void GetClassNameForTypeReference(TypeReference TypeRef, out string RetClassName, out string RetFullClassName)
	{
		TypeDefinitionInfo definitionInfo;
		if (IsDotNetFrameworkApp && _cachedTypeNamesForDotNetFramework.TryGetValue(TypeRef, out definitionInfo) || IsNetCoreApp && _cachedTypeNamesForDotNetCore.TryGetValue(TypeRef, out definitionInfo))
		{
			RetClassName = definitionInfo.ClassName;
			RetFullClassName = definitionInfo.FullFrameworkTypeName;
			return;
		}

		// Names of non-generic types are used as they are. Only generic instances and generic
		// definitions go through arity removal.
		if (TypeRef.IsGenericInstance || TypeRef.HasGenericParameters)
		{
			RetClassName = getClassNameFromFirstIndexOfTilde(TypeRef.Name);
		}
		else
		{
			RetClassName = TypeRef.Name;
		}

		if (TypeRef.IsGenericInstance || TypeRef.HasGenericParameters)
		{
			RetFullClassName = getClassNameFromFirstIndexOfTilde(TypeRef.FullName);
		}
		else
		{
			RetFullClassName = TypeRef.FullName;
		}

		// Only the full name has its '/' nesting separators replaced, so "Ns.Outer/Inner" becomes
		// "Ns.Outer.Inner".
		RetFullClassName = RetFullClassName.Replace('/', '.');

		if (IsDotNetFrameworkApp)
		{
			_cachedTypeNamesForDotNetFramework.Add(TypeRef, new TypeDefinitionInfo(RetClassName, RetFullClassName));
		}
		else if (IsNetCoreApp)
		{
			_cachedTypeNamesForDotNetCore.Add(TypeRef, new TypeDefinitionInfo(RetClassName, RetFullClassName));
		}
	}

	/// <summary>
	/// A type with no base type, such as an interface or System.Object, gives two empty strings.
	/// </summary>
	private static void GetBaseClassNameInformation(TypeDefinition TypeDef, out string retClassName, out string retFullClassName)
	{
		TypeReference typeRef = TypeDef.BaseType;
		if (typeRef != null)
		{
			GetClassNameForTypeReference(typeRef, out retClassName, out retFullClassName);
		}
		else
		{
			retClassName = "";
			retFullClassName = "";
		}
	}

	/// <summary>
	/// True when any declared or inherited interface is a constructed IEnumerable`1. Only the Name
	/// is compared, so the namespace is not checked, and the non-generic IEnumerable does not
	/// count.
	/// </summary>
	internal static bool IsIEnumerableTypeSubInterface(TypeDefinition TypeDef)
	{
		foreach (InterfaceImplementation BaseInterfaceType in TypeDef.GetBaseInterfaceTypes())
		{
			// In Mono.Cecil, an interface written as IEnumerable<T> on a generic class is a
			// generic instance whose argument is T, so it passes this test.
			if (BaseInterfaceType.InterfaceType.IsGenericInstance && BaseInterfaceType.InterfaceType.Name == "IEnumerable`1")
			{
				return true;
			}
		}
		return false;
	}

	internal static bool IsIQueryableTypeSubInterface(TypeDefinition TypeDef)
	{
		foreach (InterfaceImplementation BaseInterfaceType in TypeDef.GetBaseInterfaceTypes())
		{
			if (BaseInterfaceType.InterfaceType.IsGenericInstance && BaseInterfaceType.InterfaceType.Name == "IQueryable`1")
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// isOut is set only for a parameter flagged Out, not In and with no marshaling info, and byRef
	/// is then false even though the type is by-reference. Every other parameter, including [In,
	/// Out] ref, reports byRef from its type and isOut false.
	/// </summary>
	internal static void GetParameterPassingInfo(ParameterDefinition paramDef, out bool byRef, out bool isOut)
	{
		// A C# out parameter carries the Out flag. A C# ref parameter does not, so it takes the
		// byRef path.
		if (paramDef.IsOut && !paramDef.IsIn && !paramDef.HasFieldMarshal)
		{
			isOut = true;
			byRef = false;
		}
		else
		{
			isOut = false;
			byRef = paramDef.ParameterType.IsByReference;
		}
	}

	/// <summary>
	/// Checks whether a parameter's type uses one of the class generic parameters (first pass) or
	/// method generic parameters (second pass), and returns at the first match. The container
	/// indices are set when the parameter type is the generic parameter itself. The accessor
	/// indices are set when the generic parameter appears inside paramFullName. On true exactly one
	/// of the four outputs is non-negative; on false all are -1.
	/// </summary>
	internal static bool DoesParameterBelongToGeneric(ParameterDefinition paramDef, string paramShortName, string paramFullName, string paramTypeName, Collection<GenericParameter> genericTypeParameterDefs, Collection<GenericParameter> genericMethodParameterDefs, out int typeContainerClassTypeIndex, out int paramAccessorClassTypeIndex, out int typeContainerMethodArgumentIndex, out int paramAccessorMethodArgumentIndex)
	{
		typeContainerClassTypeIndex = -1;
		typeContainerMethodArgumentIndex = -1;
		paramAccessorClassTypeIndex = -1;
		paramAccessorMethodArgumentIndex = -1;

		// 0 -> class generic definition; 1 -> method generic definition
		for (int i = 0; i < 2; i++)
		{
			Collection<GenericParameter> genericParameterDefs;
			if (i == 0)
			{
				genericParameterDefs = genericTypeParameterDefs;
			}
			else
			{
				genericParameterDefs = genericMethodParameterDefs;
			}
			// A null collection is skipped, so callers can pass null for a method that is not
			// generic or a type that is not generic.
			if (genericParameterDefs != null)
			{
				// Class parameters are checked before method parameters, so a name that both
				// declare resolves to the class index.
				for (int j = 0; j < genericParameterDefs.Count; j++)
				{
					// The generic type parameter is contained in the type container definition. Examples, IInterface{T} or System.Collections.Generic.IEnumerator<T>
					// If the type parameter itself is simple, just compare names.
					if (paramDef.ParameterType.IsGenericParameter && paramFullName.Length == 0 && paramShortName == genericParameterDefs[j].Name)
					{
						if (i == 0)
						{
							typeContainerClassTypeIndex = j;
						}
						else
						{
							typeContainerMethodArgumentIndex = j;
						}
						return true;
					}
					// The parameter type contains 1 or more generic parameter types.  Examples:
					// System.Collections.Generic.List[[T -> !0, System.Data.Entity.Core.Common.Internal.Materialization.Shaper.ResultBinding+TypeElementData]]
					// ResultBinding+TypeElementData[[Elem -> !0]]+ResultBinding[[Elem -> !0]]+Bindings+SecondNextRowBinding[[Entity -> !0, Elem -> !1]]
					// ResultBinding+TypeData[[Elem -> !0]]+ResultBinding[[Elem -> !0]]+Bindings+SourceMembersBinding[[Entity -> !0, Elem -> !1]]
					else if (paramDef.ParameterType.ContainsGenericParameter)
					{
						// Container does contain generic type. Examples, IInterface{T} or System.Collections.Generic.IEnumerator<T>
						if (paramFullName.Length > 0)
						{
							// The name from TemplateTypeUtility.getTypeNameFromTemplateTypeName,
							// after trailing commas and brackets are removed, must equal the
							// generic parameter's name exactly.
							if (TemplateTypeUtility.getTypeNameFromTemplateTypeName(paramFullName).TrimEnd(',', '[', ']') == genericParameterDefs[j].Name)
							{
								if (i == 0)
								{
									paramAccessorClassTypeIndex = j;
								}
								else
								{
									paramAccessorMethodArgumentIndex = j;
								}
								return true;
							}
						}
						else if (paramTypeName.Length > 0)
						{
							// With no full name but a type name, the short name alone decides the
							// match, as for a plain generic parameter.
							if (paramShortName == genericParameterDefs[j].Name)
							{
								if (i == 0)
								{
									typeContainerClassTypeIndex = j;
								}
								else
								{
									typeContainerMethodArgumentIndex = j;
								}
								return true;
							}
						}
						else
						{
							// With neither a full nor a type name, the short name counts only for
							// ref or out parameters.
							bool isOut;
							bool byRef;
							GetParameterPassingInfo(paramDef, out byRef, out isOut);
							if ((byRef || isOut) && paramShortName == genericParameterDefs[j].Name)
							{
								if (i == 0)
								{
									typeContainerClassTypeIndex = j;
								}
								else
								{
									typeContainerMethodArgumentIndex = j;
								}
								return true;
							}
						}
					}
				}
			}
		}

		// Neither pass matched, so all four indices stay at -1.
		return false;
	}
}
