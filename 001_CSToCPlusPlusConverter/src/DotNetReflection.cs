/*
 * Finds .NET reference assemblies on this machine and loads them with Mono.Cecil. For .NET
 * Framework it looks in the GAC roots, for .NET Core in the dotnet shared-framework version
 * folders, and for package references in the NuGet package folder located through
 * project.assets.json. It also supplies name, member and parameter helpers over Cecil types. All
 * state is static: the static constructor fixes the root paths, and the assembly caches and
 * per-type memo tables are split by target, picked through ConvertingDotNetFrameworkCode and
 * ConvertingDotNetCoreCode. CheckForProjectReferences scans project-file text and resolves each
 * reference through a chain of fallbacks, while GetReflectedParameters combines the type-name,
 * generic-index, direction, default-value and params helpers into one parameter list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Cecil;
using Mono.Collections.Generic;
namespace CSharpToCPlusPlus;

public static class DotNetReflection
{
    /// <summary>
    /// Assembly and SDK labels used as plain string keys. The WindowsForms and WPF labels are
    /// compared with the output-type argument of GetReferenceAssembliesFromPackageSdkFolderPath,
    /// and the NETCore.App and WindowsDesktop.App names are folder names under the shared-framework
    /// folder.
    /// </summary>
    public const string Assembly_Name_mscorlib = "mscorlib";
    public const string SystemPrivateCoreLib_Name = "System.Private.CoreLib";
    public const string Microsoft_Net_Sdk_Name = "Microsoft.NET.Sdk";
    public const string Microsoft_NetCore_App_Name = "Microsoft.NETCore.App";
    public const string Microsoft_Net_Sdk_WindowsForms_Name = "Microsoft.NET.Sdk - WindowsForms";
    public const string Microsoft_WindowsDesktop_App_Name = "Microsoft.WindowsDesktop.App";
    public const string Microsoft_Net_Sdk_Wpf_Name = "Microsoft.NET.Sdk - WPF";
    public const string Microsoft_WindowsDesktop_App_WindowsForms_Name = "Microsoft.WindowsDesktop.App";
    public const string Microsoft_Net_Sdk_Web_Name = "Microsoft.NET.Sdk.Web";
    public const string Microsoft_AspNetCore_App_Name = "Microsoft.AspNetCore.App";

    /// <summary>
    /// Stays empty until INIT_SystemAssemblies runs from the static constructor.
    /// FindLocationTargetedReferenceAssemblyAtProjectPath tests its length before searching, so an
    /// empty root is never probed.
    /// </summary>
    private static string Reflection_GACRootPath = "";
    /// <summary>
    /// Version text that FindSystemAssemblyReferenceFilePath_OnPC looks for inside GAC
    /// version-folder names when an assembly has more than one version folder. An empty value turns
    /// that preference off, and the first folder is used instead.
    /// </summary>
    private static string FrameworkMajorAssemblyVersion = "";

    private static readonly string SystemRoot;
    private static readonly string LegacyGACRootPath;
    /// <summary>
    /// The order sets the search priority: GAC_MSIL is tried first, then GAC_64, then plain GAC,
    /// each across every root before the next folder name is tried.
    /// </summary>
    private static readonly string[] GAC_Folder_Names = { "GAC_MSIL", "GAC_64", "GAC" };
    private static readonly string DotNetSharedFolderPath;
    private static readonly string NuGetPackagesFolderPath;

    /// <summary>
    /// Loaded .NET Framework assemblies, keyed by AssemblyDefinition.FullName, the display name
    /// with Version, Culture and PublicKeyToken parts. ReadAssembly matches a key either exactly or
    /// by its simple name followed by a comma.
    /// </summary>
    private static readonly Dictionary<string, AssemblyDefinition> Reflection_Net_Assemblies = new Dictionary<string, AssemblyDefinition>();
    /// <summary>
    /// The .NET Core counterpart of the Framework cache. Assemblies loaded while Core is targeted
    /// go here, so the two targets never share a cached definition.
    /// </summary>
    private static readonly Dictionary<string, AssemblyDefinition> Net_Core_Assemblies = new Dictionary<string, AssemblyDefinition>();
    /// <summary>
    /// Memo tables keyed by the Cecil objects themselves, one per target, for
    /// GetSearchableTypeName, GetTypeNameParts and IsParamArrayParameter. Entries are only added,
    /// never removed, and nothing is cached when neither target flag is true.
    /// </summary>
    private static readonly Dictionary<TypeReference, FullName_And_Name> FrameworkSearchableTypeNames = new Dictionary<TypeReference, FullName_And_Name>();
    private static readonly Dictionary<TypeReference, FullName_And_Name> CoreSearchableTypeNames = new Dictionary<TypeReference, FullName_And_Name>();
    private static readonly Dictionary<TypeReference, TypeNameParts> FrameworkTypeNameParts = new Dictionary<TypeReference, TypeNameParts>();
    private static readonly Dictionary<TypeReference, TypeNameParts> CoreTypeNameParts = new Dictionary<TypeReference, TypeNameParts>();
    private static readonly Dictionary<ParameterDefinition, bool> FrameworkParamArrayParameters = new Dictionary<ParameterDefinition, bool>();
    private static readonly Dictionary<ParameterDefinition, bool> CoreParamArrayParameters = new Dictionary<ParameterDefinition, bool>();

    /// <summary>
    /// Key under which UserSettings persists the folder the user last picked for resolving an
    /// assembly.
    /// </summary>
    private const string LastAssemblyResolutionFolderSettingName = "last_assembly_resolution_folder";

    /// <summary>
    /// Runs once, before the first use of any member. The paths must be set before
    /// INIT_SystemAssemblies because that method builds on SystemRoot. If an environment variable
    /// is missing, GetEnvironmentVariable returns null and the string concatenation treats it as
    /// empty, so SystemRoot missing gives a root of just "\assembly".
    /// </summary>
    static DotNetReflection()
    {
        DebugLog.WriteLine("+ DotNetReflection constructor");

        SystemRoot = Environment.GetEnvironmentVariable("SystemRoot");
        LegacyGACRootPath = SystemRoot + "\\assembly";
        DotNetSharedFolderPath = Environment.GetEnvironmentVariable("ProgramFiles") + "\\dotnet\\shared";
        NuGetPackagesFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\.nuget\\packages";

        INIT_SystemAssemblies();

        DebugLog.WriteLine("- DotNetReflection constructor");
    }

    private static void INIT_SystemAssemblies()
    {
        FrameworkMajorAssemblyVersion = "4.0.0.0";
        Reflection_GACRootPath = SystemRoot + "\\Microsoft.Net\\assembly";
    }

    /// <summary>
    /// Returns full DLL paths from shared\&lt;packageSdkFolderName&gt;\&lt;newest version&gt;, with
    /// some assemblies excluded by output type. For example, with subfolders 6.0.5 and 8.0.1 under
    /// WindowsDesktop.App, every DLL in 8.0.1 is read. A missing SDK folder yields an empty list
    /// rather than an exception.
    /// </summary>
    public static IReadOnlyList<string> GetReferenceAssembliesFromPackageSdkFolderPath(string csharpOutputType, string packageSdkFolderName)
    {
        List<string> result = new List<string>();

        string path = DotNetSharedFolderPath + Path.DirectorySeparatorChar + packageSdkFolderName;

        if (Directory.Exists(path))
        {
            string AssembliesFolderPath = FindLatestVersionFolderPathInSdkFolder(path);

            if (AssembliesFolderPath.Length == 0) // If a standard .Net version x.x folder search found nothing, then just use the base Microsoft.NETCore.App or Microsoft.WindowsDesktop.App folder DLLs:
                AssembliesFolderPath = path;

            // The search is not recursive: only DLLs directly in the chosen folder are listed.
            string[] dllFilePaths = Directory.GetFiles(AssembliesFolderPath, "*.dll");

            if (dllFilePaths != null && dllFilePaths.Length >= 1)
            {
                foreach (string dllFilePath in dllFilePaths)
                {
                    FileInfo dllFileInfo = new FileInfo(dllFilePath);

                    // Cuts the ".dll" extension off the file name, so "System.Xml.dll" gives
                    // "System.Xml" for the name checks below.
                    string assemblyName = dllFileInfo.Name.Substring(0, dllFileInfo.Name.Length - ".dll".Length);

                    if (assemblyName == SystemPrivateCoreLib_Name)
                        continue;
                    // Each candidate is fully read by Cecil just to check that it loads, so this
                    // loop costs one assembly read per DLL. Files with api-ms-win in their path
                    // are rejected without reading.
                    if (InspectionErrorOccurredWithSystemAssembly(dllFilePath))
                        continue;

                    // For Windows Forms output, the WPF-side assemblies in this list are dropped,
                    // and so is every assembly whose name starts with "Presentation".
                    if (csharpOutputType == Microsoft_Net_Sdk_WindowsForms_Name)
                    {
                        switch (assemblyName)
                        {
                            case "ReachFramework":
                            case "System.Printing":
                            case "System.Windows.Controls.Ribbon":
                            case "System.Windows.Input.Manipulations":
                            case "System.Windows.Presentation":
                            case "UIAutomationClient":
                            case "UIAutomationClientSideProviders":
                            case "UIAutomationProvider":
                            case "UIAutomationTypes":
                            case "System.Xaml":
                            case "WindowsBase":
                                continue;

                            default:
                                break;
                        }

                        if (StringHelper.StartsWithOrdinal(assemblyName, "Presentation"))
                            continue;
                    }
                    else if (csharpOutputType == Microsoft_Net_Sdk_Wpf_Name)
                    {
                        switch (assemblyName)
                        {
                            case "System.Design":
                            case "System.Drawing":
                            case "System.Windows.Forms.Analyzers":
                            case "System.Windows.Forms.Analyzers.CSharp":
                            case "System.Windows.Forms.Design.Editors":
                            case "System.Windows.Forms.Primitives":
                            case "System.Windows.Forms":
                            case "System.Drawing.Common":
                            case "System.Drawing.Design":
                            case "System.Windows.Forms.Design":
                            case "Microsoft.VisualBasic.Forms":
                            case "Microsoft.VisualBasic":
                                continue;

                            default:
                                break;
                        }
                    }

                    result.Add(dllFilePath);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns simple assembly names, not paths. It starts from seven fixed names and adds one name
    /// per GAC_MSIL assembly folder that has a version folder whose path contains "\v4". The name
    /// comes from the first DLL in the first such version folder, and the list is sorted before it
    /// is returned.
    /// </summary>
    public static IReadOnlyList<string> AllReferenceAssembliesOfNetRuntime
    {
        get
        {
            List<string> result = new List<string>()
            {
                "PresentationCore",
                "System.Data",
                "System.Data.OracleClient",
                "System.EnterpriseServices",
                "System.Printing",
                "System.Transactions",
                "System.Web"
            };

            string GAC_MSIL_folderPath = Reflection_GACRootPath + Path.DirectorySeparatorChar + "GAC_MSIL";

            if (Directory.Exists(GAC_MSIL_folderPath))
            {
                string[] GAC_MSIL_subFolderPaths = Directory.GetDirectories(GAC_MSIL_folderPath);
                if (GAC_MSIL_subFolderPaths != null)
                {
                    foreach (string GAC_MSIL_subFolderPath in GAC_MSIL_subFolderPaths)
                    {
                        // Each path here still contains its parent assembly folder, so the "\v4"
                        // test looks at the whole path below the GAC root.
                        foreach (string GAC_MSIL_subFolder_subFolderPath in System.IO.Directory.GetDirectories(GAC_MSIL_subFolderPath))
                        {
                            if (GAC_MSIL_subFolder_subFolderPath.Contains("" + Path.DirectorySeparatorChar + "v4"))
                            {
                                string[] dllFilePaths = Directory.GetFiles(GAC_MSIL_subFolder_subFolderPath, "*.dll");

                                // Every branch below ends in break, so at most one version folder
                                // per assembly is examined. A version folder with no DLL stops the
                                // search for that assembly entirely.
                                if (dllFilePaths == null || dllFilePaths.Length < 1)
                                    break;

                                FileInfo dllFileInfo = new FileInfo(dllFilePaths[0]);

                                string assemblyName = dllFileInfo.Name.Substring(0, dllFileInfo.Name.Length - ".dll".Length);

                                // "System" and names already present, including the seven seeded
                                // ones, are not added twice.
                                if (assemblyName == "System" || result.Contains(assemblyName))
                                    break;

                                result.Add(assemblyName);
                                break;
                            }
                        }
                    }
                }
            }

            result.Sort();

            return result;
        }
    }

    /// <summary>
    /// Fixed list of Framework reference names with no file-system check. The Visual Basic
    /// compatibility assembly is appended only while App.FIELD_On_ConvertingVisualBasicAssembly is
    /// set, so the result can differ between calls.
    /// </summary>
    public static IReadOnlyList<string> AllTargetedReferenceAssembliesOfFramework
    {
        get
        {
            List<string> result = new List<string>()
            {
                "PresentationCore",
                "PresentationFramework",
                "System.Configuration",
                "System.Core",
                "System.Data",
                "System.Data.DataSetExtensions",
                "System.Drawing",
                "System.EnterpriseServices",
                "System.Linq",
                "System.Numerics",
                "System.Web",
                "System.Web.Mobile",
                "System.Web.Mvc",
                "System.Web.Services",
                "System.Windows.Forms",
                "System.Windows.Presentation",
                "System.Xml",
                "WindowsBase"
            };

            if (App.FIELD_On_ConvertingVisualBasicAssembly)
                result.Add("Microsoft.VisualBasic.Compatibility");

            return result;
        }
    }

    /// <summary>
    /// Builds full paths to a fixed set of DLLs in the newest NETCore.App version folder, without
    /// checking that each file exists. Returns an empty list when the shared folder is missing or
    /// has no version subfolder.
    /// </summary>
    public static IReadOnlyList<string> TargetedNetCoreRuntimeFolderDLLs
    {
        get
        {
            string baseRuntimeProgramFilesFolderPath = DotNetSharedFolderPath + Path.DirectorySeparatorChar + Microsoft_NetCore_App_Name;

            if (Directory.Exists(baseRuntimeProgramFilesFolderPath))
            {
                string runtimeProgramFilesFolderSubVersionNumberPath = FindLatestVersionFolderPathInSdkFolder(baseRuntimeProgramFilesFolderPath);

                if (runtimeProgramFilesFolderSubVersionNumberPath.Length == 0)
                    return new List<string>();

                List<string> result = new List<string>();

                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Configuration.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Data.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Data.Common.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Data.DataSetExtensions.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Linq.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Linq.Expressions.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Linq.Parallel.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Net.Http.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Private.Xml.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Runtime.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Runtime.Numerics.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Web.dll");
                result.Add(runtimeProgramFilesFolderSubVersionNumberPath + Path.DirectorySeparatorChar + "System.Xml.dll");

                return result;
            }

            return new List<string>();
        }
    }

    /// <summary>
    /// Same pattern as TargetedNetCoreRuntimeFolderDLLs, but over the newest WindowsDesktop.App
    /// version folder, listing the Windows Forms and drawing DLLs.
    /// </summary>
    public static IReadOnlyList<string> TargetDesktopWindowsFormsOnDotNetCoreFolderDLLs
    {
        get
        {
            string baseWindowsDesktopProgramFilesFolderPath = DotNetSharedFolderPath + Path.DirectorySeparatorChar + Microsoft_WindowsDesktop_App_Name;

            if (Directory.Exists(baseWindowsDesktopProgramFilesFolderPath))
            {
                string latestWindowsDesktopProgramFilesSubVersionNumberFilesPath = FindLatestVersionFolderPathInSdkFolder(baseWindowsDesktopProgramFilesFolderPath);

                if (latestWindowsDesktopProgramFilesSubVersionNumberFilesPath.Length == 0)
                    return new List<string>();

                List<string> result = new List<string>();

                result.Add(latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Design.dll");
                result.Add(latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Drawing.dll");
                result.Add(latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Drawing.Common.dll");
                result.Add(latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Drawing.Design.dll");
                result.Add(latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Windows.Forms.dll");
                result.Add(latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Windows.Forms.Primitives.dll");

                result.Add(latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Windows.Forms.Design.dll");

                return result;
            }

            return new List<string>();
        }
    }

    /// <summary>
    /// Same pattern again over WindowsDesktop.App, listing the WPF DLLs (Presentation*,
    /// System.Xaml, WindowsBase).
    /// </summary>
    public static IReadOnlyList<string> TargetDesktopForWpfOnDotNetCoreFolderDLLs
    {
        get
        {
            string baseWindowsDesktopProgramFilesFolderPath = DotNetSharedFolderPath + Path.DirectorySeparatorChar + Microsoft_WindowsDesktop_App_Name;

            if (Directory.Exists(baseWindowsDesktopProgramFilesFolderPath))
            {
                string latestWindowsDesktopProgramFilesSubVersionNumberFilesPath = FindLatestVersionFolderPathInSdkFolder(baseWindowsDesktopProgramFilesFolderPath);

                if (latestWindowsDesktopProgramFilesSubVersionNumberFilesPath.Length == 0)
                    return new List<string>();

                List<string> result = new List<string>()
                {
                    latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "PresentationCore.dll",

                    latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "PresentationFramework.dll",

                    latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "PresentationUI.dll",

                    latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Windows.Presentation.dll",

                    latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "System.Xaml.dll",

                    latestWindowsDesktopProgramFilesSubVersionNumberFilesPath + Path.DirectorySeparatorChar + "WindowsBase.dll"
                };

                return result;
            }

            return new List<string>();
        }
    }

    /// <summary>
    /// The name is passed through the FileNames helper and the result is written back to the caller
    /// through ref, even when false is returned. True means a folder named after the assembly
    /// exists under some GAC folder name of either root. Only the folder is checked, not a DLL
    /// inside it.
    /// </summary>
    internal static bool FindLocationTargetedReferenceAssemblyAtProjectPath(ref string referenceAssembly)
    {
        referenceAssembly = MainForm.Instance.FileNames.RemoveTrailingDotCSfromFileName(referenceAssembly);

        if (Reflection_GACRootPath.Length > 0)
        {
            foreach (string net_assembly_subfolder in GAC_Folder_Names)
            {
                if (Directory.Exists(Reflection_GACRootPath + Path.DirectorySeparatorChar + net_assembly_subfolder + Path.DirectorySeparatorChar + referenceAssembly))
                    return true;
            }
        }

        // The legacy root is searched only when it differs from the main root, which after
        // INIT_SystemAssemblies it does.
        if (LegacyGACRootPath != Reflection_GACRootPath)
        {
            foreach (string net_assembly_subfolder in GAC_Folder_Names)
            {
                if (Directory.Exists(LegacyGACRootPath + Path.DirectorySeparatorChar + net_assembly_subfolder + Path.DirectorySeparatorChar + referenceAssembly))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A project conversion overrides the global option. Both this and
    /// ConvertingDotNetFrameworkCode can be false; then the per-target caches below are neither
    /// read nor filled.
    /// </summary>
    internal static bool ConvertingDotNetCoreCode
    {
        get
        {
            if (ProjectConversion.Instance.IsProjectConversion)
                return ProjectConversion.Instance.TargetsDotNetCore;

            return Options.Current.TargetPlatform == DotNetPlatform.DotNetCore;
        }
    }

    internal static bool ConvertingDotNetFrameworkCode
    {
        get
        {
            if (ProjectConversion.Instance.IsProjectConversion)
                return ProjectConversion.Instance.TargetsDotNetFramework;

            return Options.Current.TargetPlatform == DotNetPlatform.DotNetFramework;
        }
    }

    /// <summary>
    /// Maps each simple assembly name to one DLL path across all newest shared-framework version
    /// folders. Folders are taken in SharedFrameworkVersionFolderPaths order and the first file
    /// seen for a name wins, so a NETCore.App copy beats a same-named DLL in another framework.
    /// </summary>
    internal static Dictionary<string, string> AllNetCoreAssembliesForMonoCecil
    {
        get
        {
            Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); // Mono.Cecil must be case insensitive or it ends up adding, and reading, the same ASM under several different file path cases

            foreach (string dotNetPackagesRootFolder in SharedFrameworkVersionFolderPaths)
            {
                foreach (string absoluteDllFilePath in System.IO.Directory.GetFiles(dotNetPackagesRootFolder))
                {
                    FileInfo fileInfo = new FileInfo(absoluteDllFilePath);
                    if (string.Equals(Path.GetExtension(fileInfo.FullName), ".dll", StringComparison.OrdinalIgnoreCase))
                    {
                        string assemblyName = Path.GetFileNameWithoutExtension(fileInfo.Name);
                        if (!result.ContainsKey(assemblyName))
                        {
                            // Names starting with a lower-case letter are left out, except
                            // mscorlib and netstandard.
                            if (Char.IsUpper(assemblyName[0]) || assemblyName == Assembly_Name_mscorlib || assemblyName == "netstandard")
                            {
                                result.Add(assemblyName, fileInfo.FullName);
                            }
                        }
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// One entry per framework folder under dotnet\shared: the newest version subfolder of each.
    /// The list is rebuilt from the disk on every access. Example: AspNetCore.App\8.0.1,
    /// NETCore.App\8.0.1 and WindowsDesktop.App\8.0.1 come out as NETCore.App first, then the other
    /// two.
    /// </summary>
    private static List<string> SharedFrameworkVersionFolderPaths
    {
        get
        {
            List<string> packagesFolderPaths = new List<string>();

            if (!Directory.Exists(DotNetSharedFolderPath))
                return packagesFolderPaths;

            string[] directoryPaths = Directory.GetDirectories(DotNetSharedFolderPath);

            if (directoryPaths != null)
            {
                foreach (string directoryPath in directoryPaths)
                {
                    string newestVersionFolderPath = FindLatestVersionFolderPathInSdkFolder(directoryPath);

                    // A framework folder with no version sub-folder is skipped; later frameworks
                    // are still listed.
                    if (newestVersionFolderPath.Length == 0)
                        continue;

                    // NETCore.App is moved to the front when it is not first already, so every
                    // lookup that walks this list checks the base runtime before ASP.NET or
                    // desktop frameworks.
                    if (packagesFolderPaths.Count > 0 && StringHelper.EndsWithOrdinal(directoryPath, Microsoft_NetCore_App_Name))
                        packagesFolderPaths.Insert(0, newestVersionFolderPath);
                    else
                        packagesFolderPaths.Add(newestVersionFolderPath);
                }
            }

            return packagesFolderPaths;
        }
    }

    /// <summary>
    /// The name is normalised as in the Framework variant and written back through ref. True needs
    /// both a matching DLL in a shared version folder and a successful Cecil read of it.
    /// </summary>
    internal static bool FindLocationNetCoreReferenceAssemblyAtProjectPath(ref string referenceAssembly)
    {
        referenceAssembly = MainForm.Instance.FileNames.RemoveTrailingDotCSfromFileName(referenceAssembly);

        string referenceReturnFilePath = FindNetCoreAssemblyFilePath(referenceAssembly);

        return referenceReturnFilePath.Length > 0 && !InspectionErrorOccurredWithSystemAssembly(referenceReturnFilePath);
    }

    /// <summary>
    /// Returns the first &lt;folder&gt;\&lt;name&gt;.dll that exists, in
    /// SharedFrameworkVersionFolderPaths order. It returns "" rather than null when nothing is
    /// found, so callers test Length.
    /// </summary>
    private static string FindNetCoreAssemblyFilePath(string assemblyName)
    {
        foreach (string versionFolderPath in SharedFrameworkVersionFolderPaths)
        {
            string filePath = versionFolderPath + "\\" + assemblyName + ".dll";

            if (File.Exists(filePath))
                return filePath;
        }

        return "";
    }

    public static string NetCoreSharedFolderPath
    {
        get
        {
            return DotNetSharedFolderPath;
        }
    }

    /// <summary>
    /// Picks the subfolder with the highest version number. Any "-preview" tail is cut off before
    /// comparing, and preview folders never replace the current pick. The first subfolder listed is
    /// always taken as the starting candidate, even a preview. Example: 6.0.5, 8.0.0-preview.3,
    /// 7.0.2 gives 6.0.5, then the preview is skipped, then 7.0.2 wins. No subfolders gives "".
    /// Directory.GetDirectories throws on a missing folder, so callers check existence first.
    /// </summary>
    public static string FindLatestVersionFolderPathInSdkFolder(string directoryPath)
    {
        string result = "";
        string resultVersionFolderName = "";

        string[] subDirectoryPaths = Directory.GetDirectories(directoryPath);

        foreach (string subDirectoryPath in subDirectoryPaths)
        {
            // Subfolder paths without a backslash are skipped.
            int startIndexOfLastPathSlash = subDirectoryPath.LastIndexOf('\\');
            if (startIndexOfLastPathSlash > -1)
            {
                string subDirectoryPathFileNameWithVersionNumber = subDirectoryPath.Substring(startIndexOfLastPathSlash + 1);

                int previewSuffixStartIndex = StringHelper.IndexOfOrdinal(subDirectoryPathFileNameWithVersionNumber, "-preview");
                bool isPreview = previewSuffixStartIndex > -1;

                if (isPreview)
                {
                    subDirectoryPathFileNameWithVersionNumber = subDirectoryPathFileNameWithVersionNumber.Substring(0, previewSuffixStartIndex);
                }

                // result keeps the full path, while resultVersionFolderName keeps the cut-down
                // name that later candidates are compared against.
                if (result.Length == 0)
                {
                    result = subDirectoryPath;
                    resultVersionFolderName = subDirectoryPathFileNameWithVersionNumber;
                }
                else
                {
                    if (!isPreview && IsHigherVersion(subDirectoryPathFileNameWithVersionNumber, resultVersionFolderName))
                    {
                        result = subDirectoryPath;
                        resultVersionFolderName = subDirectoryPathFileNameWithVersionNumber;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Compares dot-separated numbers left to right and recurses on the remainder while the leading
    /// numbers are equal. "8.0.1" against "8.0.0" gives 8=8, then 0=0, then 1&gt;0, so true.
    /// "10.0.0" against "9.0.5" is true because the parts are compared as numbers, not text. Equal
    /// versions give false, and any part that is not a number gives false.
    /// </summary>
    private static bool IsHigherVersion(string subDirectoryPathFileNameWithVersionNumber, string versionCompareString)
    {
        int startIndex = subDirectoryPathFileNameWithVersionNumber.IndexOf('.');

        if (startIndex > -1)
        {
            int majorVersionNumberNeeded;

            if (int.TryParse(subDirectoryPathFileNameWithVersionNumber.Substring(0, startIndex), out majorVersionNumberNeeded))
            {
                int startIndexInCompareString = versionCompareString.IndexOf('.');

                if (startIndexInCompareString > -1)
                {
                    int majorVersionNumberToBeat;

                    if (int.TryParse(versionCompareString.Substring(0, startIndexInCompareString), out majorVersionNumberToBeat))
                    {
                        if (majorVersionNumberNeeded > majorVersionNumberToBeat)
                            return true;
                        else if (majorVersionNumberNeeded == majorVersionNumberToBeat)
                            return IsHigherVersion(subDirectoryPathFileNameWithVersionNumber.Substring(startIndex + 1), versionCompareString.Substring(startIndexInCompareString + 1));
                    }
                }
                else // A version such as "3.0.8" is preferred over a plain "3"
                {
                    int majorVersionNumberToBeat;

                    if (int.TryParse(versionCompareString, out majorVersionNumberToBeat) && majorVersionNumberNeeded >= majorVersionNumberToBeat)
                        return true;
                }
            }
        }
        else
        {
            int majorVersionNumberNeeded;
            if (int.TryParse(subDirectoryPathFileNameWithVersionNumber, out majorVersionNumberNeeded))
            {
                int startIndexInCompareString = versionCompareString.IndexOf('.');

                if (startIndexInCompareString > -1)
                {
                    int majorVersionNumberToBeat;

                    if (int.TryParse(versionCompareString.Substring(0, startIndexInCompareString), out majorVersionNumberToBeat) && majorVersionNumberNeeded > majorVersionNumberToBeat)
                        return true;
                }
                else
                {
                    int majorVersionNumberToBeat;

                    if (int.TryParse(versionCompareString, out majorVersionNumberToBeat) && majorVersionNumberNeeded > majorVersionNumberToBeat)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A C# static class appears in metadata as a class that is both abstract and sealed; this test
    /// relies on that flag combination.
    /// </summary>
    internal static bool IsStaticClass(TypeDefinition typeDefinition)
    {
        return typeDefinition.IsClass && typeDefinition.IsSealed && typeDefinition.IsAbstract;
    }

    /// <summary>
    /// True if the searched name and arity already equal the desired ones. Otherwise it walks the
    /// resolved base-type chain, then every interface including inherited ones, comparing the
    /// backtick-free full name and the generic count. Example: searching for System.Attribute
    /// (arity 0) from Foo : BarAttribute checks BarAttribute, then System.Attribute, and matches.
    /// </summary>
    internal static bool AttributeIsMatch(TypeDefinition typeDefinition, string searchAttributeFullName, int searchGenericParameterCountFullNameSuffix, string desiredAttributeFullName, int desiredAttributeGenericParameterCountFullNameSuffix)
    {
        if (searchAttributeFullName == desiredAttributeFullName && searchGenericParameterCountFullNameSuffix == desiredAttributeGenericParameterCountFullNameSuffix)
            return true;

        TypeDefinition compareTypeDefinition = typeDefinition;
        if (compareTypeDefinition.BaseType != null && compareTypeDefinition.BaseType.FullName != "System.Object")
        {
            try
            {
                // The walk ends when a base cannot be resolved, when its name comes back empty, or
                // after the last base before System.Object. Any exception is swallowed and the
                // interface check still runs.
                while (ResolveTypeDefinition(compareTypeDefinition.BaseType) is TypeDefinition baseTypeDefinition)
                {
                    GetSearchableTypeName(baseTypeDefinition, out _, out string baseTypeFullDefinitionName);
                    if (baseTypeFullDefinitionName.Length <= 0)
                        break;

                    int genericParameterCountToBeat = baseTypeDefinition.HasGenericParameters ? baseTypeDefinition.GenericParameters.Count : 0;

                    if (baseTypeFullDefinitionName == desiredAttributeFullName &&
                        genericParameterCountToBeat == desiredAttributeGenericParameterCountFullNameSuffix)
                    {
                        return true;
                    }

                    compareTypeDefinition = baseTypeDefinition;

                    if (compareTypeDefinition.BaseType == null || compareTypeDefinition.BaseType.FullName == "System.Object")
                        break;
                }
            }
            catch (Exception) { }
        }

        List<InterfaceImplementation> interfaceImplementationCollection = AllInterfaceImplementations(typeDefinition);

        if (interfaceImplementationCollection != null)
        {
            foreach (InterfaceImplementation interfaceImplementation in interfaceImplementationCollection)
            {
                GetSearchableTypeName(interfaceImplementation.InterfaceType, out _, out string interfaceFullName);

                if (interfaceFullName.Length > 0)
                {
                    int genericParameterCountToBeat;
                    // For a constructed interface such as IList<int> the arity is its argument
                    // count; for an open one it is its parameter count.
                    if (interfaceImplementation.InterfaceType.IsGenericInstance)
                        genericParameterCountToBeat = ((GenericInstanceType)interfaceImplementation.InterfaceType).GenericArguments.Count;
                    else if (interfaceImplementation.InterfaceType.HasGenericParameters)
                        genericParameterCountToBeat = interfaceImplementation.InterfaceType.GenericParameters.Count;
                    else
                        genericParameterCountToBeat = 0;

                    if (interfaceFullName == desiredAttributeFullName && genericParameterCountToBeat == desiredAttributeGenericParameterCountFullNameSuffix)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Extension methods make C# put ExtensionAttribute on the declaring static class. Only the
    /// attribute's name text is compared, and any exception while reading attributes yields false.
    /// </summary>
    internal static bool IsExtensionClass(TypeDefinition typeDefinition)
    {
        try
        {
            if (typeDefinition.HasCustomAttributes)
            {
                foreach (CustomAttribute customAttribute in typeDefinition.CustomAttributes)
                {
                    if (customAttribute.AttributeType.FullName == "System.Runtime.CompilerServices.ExtensionAttribute")
                        return true;
                }
            }
        }
        catch { }

        return false;
    }

    /// <summary>
    /// Same attribute-name test as IsExtensionClass, applied to a single method.
    /// </summary>
    internal static bool IsExtensionMethod(MethodDefinition methodDefinition)
    {
        try
        {
            if (methodDefinition.HasCustomAttributes)
            {
                foreach (CustomAttribute customAttribute in methodDefinition.CustomAttributes)
                {
                    if (customAttribute.AttributeType.FullName == "System.Runtime.CompilerServices.ExtensionAttribute")
                        return true;
                }
            }
        }
        catch { }

        return false;
    }

    /// <summary>
    /// Detects a C# params parameter by its ParamArrayAttribute and memoises the answer in the
    /// table for the current target. Both true and false results are stored, so each
    /// ParameterDefinition is inspected at most once per target. When neither target flag is set,
    /// nothing is stored.
    /// </summary>
    internal static bool IsParamArrayParameter(ParameterDefinition parameterDefinition)
    {
        try
        {
            bool isParams;
            if ((ConvertingDotNetFrameworkCode && FrameworkParamArrayParameters.TryGetValue(parameterDefinition, out isParams)) || (ConvertingDotNetCoreCode && CoreParamArrayParameters.TryGetValue(parameterDefinition, out isParams)))
                return isParams;

            if (parameterDefinition.HasCustomAttributes)
            {
                foreach (var customAttribute in parameterDefinition.CustomAttributes)
                {
                    if (customAttribute.AttributeType.FullName == "System.ParamArrayAttribute")
                    {
                        if (ConvertingDotNetFrameworkCode)
                            FrameworkParamArrayParameters.Add(parameterDefinition, true);
                        else if (ConvertingDotNetCoreCode)
                            CoreParamArrayParameters.Add(parameterDefinition, true);

                        return true;
                    }
                }
            }
        }
        catch { }

        // Reached both when no attribute matched and when reading the attributes threw, so either
        // case is cached as false.
        if (ConvertingDotNetFrameworkCode)
            FrameworkParamArrayParameters.Add(parameterDefinition, false);
        else if (ConvertingDotNetCoreCode)
            CoreParamArrayParameters.Add(parameterDefinition, false);

        return false;
    }

    /// <summary>
    /// Read and written through UserSettings under LastAssemblyResolutionFolderSettingName, so the
    /// value persists between runs. An unset value reads as "", which FindInRememberedFolders
    /// treats as no folder.
    /// </summary>
    public static string LastAssemblyResolutionFolder
    {
        get => UserSettings.GetString(LastAssemblyResolutionFolderSettingName, "");
        set => UserSettings.SetString(LastAssemblyResolutionFolderSettingName, value);
    }

    /// <summary>
    /// True means the reference is skipped. That covers the listed tool prefixes, the product name
    /// with '/' replaced by a space, and any name containing "CSharp" anywhere. So
    /// "Microsoft.CSharp, Version=..." is filtered out as well. All tests are case-sensitive.
    /// </summary>
    private static bool FilterOutDevelopmentAssemblyReferences(string fullAssemblyName)
    {
        if (StringHelper.StartsWithOrdinal(fullAssemblyName, "Microsoft.VisualStudio") ||
            StringHelper.StartsWithOrdinal(fullAssemblyName, "vshost") ||
            StringHelper.StartsWithOrdinal(fullAssemblyName, "Microsoft.Build") ||
            StringHelper.StartsWithOrdinal(fullAssemblyName, App.ProductName.Replace('/', ' ')) ||
            fullAssemblyName.Contains("CSharp"))
            return true;

        return false;
    }

    /// <summary>
    /// Exact-key lookup in the current target's cache, unlike ReadAssembly's prefix match. It
    /// returns null both for assemblies not yet loaded and when neither target flag is set.
    /// </summary>
    public static AssemblyDefinition ReferenceToAssemblyDefinition(string fullAssemblyName)
    {
        if (ConvertingDotNetFrameworkCode)
        {
            if (Reflection_Net_Assemblies.TryGetValue(fullAssemblyName, out var assemblyDefinition))
                return assemblyDefinition;
        }
        else
        {
            if (ConvertingDotNetCoreCode && Net_Core_Assemblies.TryGetValue(fullAssemblyName, out var assemblyDefinition))
                return assemblyDefinition;
        }

        return null;
    }

    public static string GACRootUsedForSystemAssembly => Reflection_GACRootPath;

    private static bool FindSystemAssemblyReferenceFilePath_OnPC(string referenceAssemblyFilePath, out string returnReferenceFilePath)
    {
        returnReferenceFilePath = "";
        bool targetCorrectFilePathIsFound = false;

        for (int i = 0; i < GAC_Folder_Names.Length; i++)
        {
            List<string> GAC_RootPathsList;

            if (LegacyGACRootPath != Reflection_GACRootPath)
                GAC_RootPathsList = new List<string> { Reflection_GACRootPath, LegacyGACRootPath };
            else
                GAC_RootPathsList = new List<string> { Reflection_GACRootPath };

            foreach (string GAC_RootPath in GAC_RootPathsList)
            {
                string folderPath = GAC_RootPath + Path.DirectorySeparatorChar + GAC_Folder_Names[i] + Path.DirectorySeparatorChar + referenceAssemblyFilePath;

                if (Directory.Exists(folderPath))
                {
                    string[] subDirectoryStrings = Directory.GetDirectories(folderPath);

                    if (subDirectoryStrings != null && subDirectoryStrings.Length >= 1)
                    {
                        string pathOfMainDllToDesiredVersion = "";

                        if (subDirectoryStrings.Length > 1 && FrameworkMajorAssemblyVersion.Length > 0)
                        {
                            foreach (string subDirectoryString in subDirectoryStrings)
                            {
                                if (referenceAssemblyFilePath == "Microsoft.VisualBasic.Compatibility")
                                {
                                    if (FrameworkMajorAssemblyVersion != "4.0.0.0" || !subDirectoryString.Contains("10.0.0.0"))
                                        continue;

                                    pathOfMainDllToDesiredVersion = subDirectoryString;

                                    break;
                                }

                                if (subDirectoryString.Contains(FrameworkMajorAssemblyVersion))
                                {
                                    pathOfMainDllToDesiredVersion = subDirectoryString;

                                    break;
                                }
                            }
                        }

                        if (pathOfMainDllToDesiredVersion.Length == 0)
                            pathOfMainDllToDesiredVersion = subDirectoryStrings[0];

                        string filePath = pathOfMainDllToDesiredVersion + Path.DirectorySeparatorChar + referenceAssemblyFilePath + ".dll";

                        if (File.Exists(filePath))
                        {
                            returnReferenceFilePath = filePath;
                            targetCorrectFilePathIsFound = true;

                            // This break leaves only the root loop; the check after it also ends
                            // the outer loop over GAC folder names.
                            break;
                        }
                    }
                }
            }

            if (targetCorrectFilePathIsFound)
                break;
        }

        return targetCorrectFilePathIsFound;
    }

    private static bool FindNetCoreReferenceAssemblyFilePath_OnPC(string referenceAssemblyFileName, out string returnReferenceFilePath)
    {
        returnReferenceFilePath = FindNetCoreAssemblyFilePath(referenceAssemblyFileName);

        return returnReferenceFilePath.Length > 0;
    }

    /// <summary>
    /// True means the assembly should not be used. Paths containing "api-ms-win" are rejected
    /// without reading. Anything else is read completely by Cecil and rejected if any exception
    /// occurs. The assembly that was read is not cached.
    /// </summary>
    private static bool InspectionErrorOccurredWithSystemAssembly(string assemblyPath)
    {
        if (StringHelper.IndexOfOrdinal(assemblyPath, "api-ms-win") > -1)
            return true;

        try
        {
            AssemblyDefinition.ReadAssembly(assemblyPath);
            return false;
        }
        catch
        {
            return true;
        }
    }

    /// <summary>
    /// Resolves a simple or full assembly name for the current target. First it tries the cache,
    /// where "System.Xml" matches the key "System.Xml, Version=..." but not "System.Xml.Linq, ..."
    /// because the comma is required. Then it tries the GAC or the shared folders, caching the
    /// result under its FullName. isSystemAssembly is set only on that disk path, so a cache hit
    /// leaves it false. Returns null on an empty name, a filtered name, no file, or a failure.
    /// </summary>
    internal static AssemblyDefinition ReadAssembly(string assemblyPathOrName, out bool isSystemAssembly, ref string readAssemblyInspectionErrorMessages)
    {
        isSystemAssembly = false;

        if (assemblyPathOrName.Length == 0)
            return null;

        if (FilterOutDevelopmentAssemblyReferences(assemblyPathOrName))
            return null;

        AssemblyDefinition result;

        if (ConvertingDotNetFrameworkCode)
        {
            foreach (string assemblyFullNameKey in Reflection_Net_Assemblies.Keys)
            {
                if (assemblyFullNameKey == assemblyPathOrName || StringHelper.StartsWithOrdinal(assemblyFullNameKey, assemblyPathOrName + ","))
                    return Reflection_Net_Assemblies[assemblyFullNameKey];
            }
        }
        else if (ConvertingDotNetCoreCode)
        {
            foreach (string assemblyFullNameKey in Net_Core_Assemblies.Keys)
            {
                if (assemblyFullNameKey == assemblyPathOrName || StringHelper.StartsWithOrdinal(assemblyFullNameKey, assemblyPathOrName + ","))
                    return Net_Core_Assemblies[assemblyFullNameKey];
            }
        }

        result = null;

        try
        {
            string assemblyFilePath;
            if (ConvertingDotNetFrameworkCode)
            {
                if (FindSystemAssemblyReferenceFilePath_OnPC(assemblyPathOrName, out assemblyFilePath))
                {
                    isSystemAssembly = true;

                    result = AssemblyDefinition.ReadAssembly(assemblyFilePath);

                    if (result != null && !Reflection_Net_Assemblies.ContainsKey(result.FullName))
                        Reflection_Net_Assemblies.Add(result.FullName, result);
                }
            }
            else if (ConvertingDotNetCoreCode && FindNetCoreReferenceAssemblyFilePath_OnPC(assemblyPathOrName, out assemblyFilePath))
            {
                isSystemAssembly = true;

                result = AssemblyDefinition.ReadAssembly(assemblyFilePath);

                if (result != null && !Net_Core_Assemblies.ContainsKey(result.FullName))
                    Net_Core_Assemblies.Add(result.FullName, result);
            }
        }
        catch (Exception ex)
        {
            // Failures are appended to the caller's message text, one per line, instead of being
            // thrown.
            if (readAssemblyInspectionErrorMessages.Length > 0)
                readAssemblyInspectionErrorMessages += "\r\n";
            readAssemblyInspectionErrorMessages += "Assembly inspection failed for system assembly " + assemblyPathOrName + " with exception: " + ex.Message;
        }

        return result;
    }

    /// <summary>
    /// Path-or-display-name variant. It checks the cache the same way, then follows one of two
    /// routes. A full display name is cut to its simple name and looked up through the GAC search
    /// only, whatever the target, and exceptions on that route are swallowed without a message. A
    /// string containing '\' or '/' is read as a file if it exists. A bare simple name matches
    /// neither route and returns null.
    /// </summary>
    internal static AssemblyDefinition ReadAssembly(string assemblyFilePath, ref string readAssemblyInspectionErrorMessages)
    {
        if (assemblyFilePath.Length == 0)
            return null;

        if (FilterOutDevelopmentAssemblyReferences(assemblyFilePath))
            return null;

        AssemblyDefinition result;

        if (ConvertingDotNetFrameworkCode)
        {
            foreach (string assemblyFilePathKey in Reflection_Net_Assemblies.Keys)
            {
                if (assemblyFilePathKey == assemblyFilePath || StringHelper.StartsWithOrdinal(assemblyFilePathKey, assemblyFilePath + ","))
                    return Reflection_Net_Assemblies[assemblyFilePathKey];
            }
        }
        else if (ConvertingDotNetCoreCode)
        {
            foreach (string assemblyFilePathKey in Net_Core_Assemblies.Keys)
            {
                if (assemblyFilePathKey == assemblyFilePath || StringHelper.StartsWithOrdinal(assemblyFilePathKey, assemblyFilePath + ","))
                    return Net_Core_Assemblies[assemblyFilePathKey];
            }
        }

        result = null;

        try
        {
            if (IsFullyQualifiedAssemblyName(assemblyFilePath))
            {
                try
                {
                    if (FindSystemAssemblyReferenceFilePath_OnPC(FullPathWithoutAssemblyNamingConvention(assemblyFilePath), out string assemblyPath))
                    {
                        result = AssemblyDefinition.ReadAssembly(assemblyPath);

                        if (result != null)
                        {
                            if (ConvertingDotNetFrameworkCode)
                            {
                                if (!Reflection_Net_Assemblies.ContainsKey(result.FullName))
                                    Reflection_Net_Assemblies.Add(result.FullName, result);
                            }
                            else if (ConvertingDotNetCoreCode && !Net_Core_Assemblies.ContainsKey(result.FullName))
                                Net_Core_Assemblies.Add(result.FullName, result);
                        }
                    }
                }
                catch { }
            }
            else if (assemblyFilePath.Contains("\\") || assemblyFilePath.IndexOf('/') > -1)
            {
                if (File.Exists(assemblyFilePath))
                {
                    result = AssemblyDefinition.ReadAssembly(assemblyFilePath);

                    if (result != null)
                    {
                        if (ConvertingDotNetFrameworkCode)
                        {
                            if (!Reflection_Net_Assemblies.ContainsKey(result.FullName))
                                Reflection_Net_Assemblies.Add(result.FullName, result);
                        }
                        else if (ConvertingDotNetCoreCode && !Net_Core_Assemblies.ContainsKey(result.FullName))
                            Net_Core_Assemblies.Add(result.FullName, result);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            if (readAssemblyInspectionErrorMessages.Length > 0)
                readAssemblyInspectionErrorMessages += "\r\n";
            readAssemblyInspectionErrorMessages += "Assembly inspection failed for " + assemblyFilePath + " with exception: " + ex.Message;
        }

        return result;
    }

    internal static bool IsFullyQualifiedAssemblyName(string assemblyName)
    {
        return assemblyName.Contains("Version") && assemblyName.Contains("Culture") && assemblyName.Contains("PublicKeyToken");
    }

    internal static string FullPathWithoutAssemblyNamingConvention(string fullPathHybrid)
    {
        int commaIndex = fullPathHybrid.IndexOf(',');

        if (commaIndex > -1)
            return fullPathHybrid.Substring(0, commaIndex).TrimEnd();
        return fullPathHybrid;
    }

    /// <summary>
    /// Turns a Cecil type name into a dotted name without arity markers or generic argument list.
    /// "System.Collections.Generic.List`1&lt;System.Int32&gt;" gives
    /// "System.Collections.Generic.List". "Dictionary`2/KeyCollection" becomes
    /// "Dictionary`2.KeyCollection", and the loop then yields "Dictionary.KeyCollection". Names
    /// without a backtick only get '/' replaced by '.'.
    /// </summary>
    internal static string TargetedNameOfCoreTypeRef(string fullyQualifiedTypeName)
    {
        try
        {
            fullyQualifiedTypeName = fullyQualifiedTypeName.Replace('/', '.');

            if (fullyQualifiedTypeName == null)
                return "";
            else if (fullyQualifiedTypeName.IndexOf('`') > -1)
            {
                string remainingUnevaluatedFullyQualifiedTypeName = fullyQualifiedTypeName;
                string fullTargetedNameOrNamespaceQualifiedName = "";

                int firstBackTickSymbolIndex = -1;
                while ((firstBackTickSymbolIndex = remainingUnevaluatedFullyQualifiedTypeName.IndexOf('`')) > -1)
                {
                    if (fullTargetedNameOrNamespaceQualifiedName.Length > 0)
                        fullTargetedNameOrNamespaceQualifiedName += '.';

                    fullTargetedNameOrNamespaceQualifiedName += remainingUnevaluatedFullyQualifiedTypeName.Substring(0, firstBackTickSymbolIndex);

                    int lesserThanSymbolIndex = remainingUnevaluatedFullyQualifiedTypeName.IndexOf('<', firstBackTickSymbolIndex);
                    int dotSymbolIndex = remainingUnevaluatedFullyQualifiedTypeName.IndexOf('.', firstBackTickSymbolIndex);
                    // No dot after the marker, or a dot only inside the argument list, means the
                    // generic type is the last part, so the name built so far is the answer.
                    if (dotSymbolIndex <= -1 || (lesserThanSymbolIndex != -1 && dotSymbolIndex >= lesserThanSymbolIndex))
                        return fullTargetedNameOrNamespaceQualifiedName;

                    // A nested generic such as "Outer`1.Inner`1<T>" appends "Inner`1" and lets
                    // RemoveBackTickSuffixes strip the rest, giving "Outer.Inner".
                    if (dotSymbolIndex < lesserThanSymbolIndex)
                    {
                        fullTargetedNameOrNamespaceQualifiedName += "." + remainingUnevaluatedFullyQualifiedTypeName.Substring(dotSymbolIndex + 1, lesserThanSymbolIndex - dotSymbolIndex - 1);

                        return RemoveBackTickSuffixes(fullTargetedNameOrNamespaceQualifiedName);
                    }

                    remainingUnevaluatedFullyQualifiedTypeName = remainingUnevaluatedFullyQualifiedTypeName.Substring(dotSymbolIndex + 1);
                }

                fullTargetedNameOrNamespaceQualifiedName += "." + remainingUnevaluatedFullyQualifiedTypeName;

                return fullTargetedNameOrNamespaceQualifiedName;
            }

            return fullyQualifiedTypeName;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// True for a class whose direct base has the short searchable name MulticastDelegate, or when
    /// the caller's own baseTypeName is "Delegate". Non-classes always give false.
    /// </summary>
    internal static bool IsClassDelegateType(TypeDefinition typeDefinition, string baseTypeName)
    {
        if (typeDefinition.IsClass)
        {
            GetBaseTypeSearchableName(typeDefinition, out string baseTypeNameOther, out _);

            return baseTypeNameOther == "MulticastDelegate" || baseTypeName == "Delegate";
        }

        return false;
    }

    /// <summary>
    /// For an interface and a property name starting with '_', it returns true with the name minus
    /// the underscore. It also builds the namespace of the search type plus that name. Example:
    /// "_Count" with "MyLib.Module1" gives "Count" and "MyLib.Count". A search type without a dot
    /// gives "" for the second output. Otherwise both outputs are "" and the result is false.
    /// </summary>
    internal static bool DetermineIfVBModulePropertyIsConst(TypeDefinition typeDefinition, string searchPropertyName, string searchParameterDataTypeFullNameTypeInclusive, out string AccessorFullTypeName, out string propertyFullTypeName)
    {
        if (typeDefinition.IsInterface && StringHelper.StartsWithChar(searchPropertyName, '_'))
        {
            AccessorFullTypeName = searchPropertyName.Substring(1);

            int endIndexOfNamespace = searchParameterDataTypeFullNameTypeInclusive.LastIndexOf('.');

            if (endIndexOfNamespace > -1)
                propertyFullTypeName = searchParameterDataTypeFullNameTypeInclusive.Substring(0, endIndexOfNamespace) + '.' + AccessorFullTypeName;
            else
                propertyFullTypeName = "";

            return true;
        }

        AccessorFullTypeName = "";
        propertyFullTypeName = "";

        return false;
    }

    /// <summary>
    /// Removes every arity marker while keeping argument lists and nesting.
    /// "&lt;List`1&lt;System.Int32&gt;&gt;" gives "&lt;List&lt;System.Int32&gt;&gt;", and
    /// "Outer`1.Inner`2" gives "Outer.Inner`2" and then "Outer.Inner". Each pass deletes one
    /// backtick, so the loop ends.
    /// </summary>
    private static string RemoveBackTickSuffixes(string fullyQualifiedTypeName)
    {
        fullyQualifiedTypeName = fullyQualifiedTypeName.Replace('/', '.');

        int firstBackTickSymbolIndex;

        while ((firstBackTickSymbolIndex = fullyQualifiedTypeName.IndexOf('`')) > -1)
        {
            int angleStartBracketIndex = fullyQualifiedTypeName.IndexOf('<', firstBackTickSymbolIndex + 1);
            if (angleStartBracketIndex > -1)
            {
                int innerClassDotSymbolIndex = fullyQualifiedTypeName.IndexOf('.', firstBackTickSymbolIndex + 1);
                // The marker runs up to the '<' when no dot comes before it, or up to the next dot
                // when a nested type name follows first.
                if (innerClassDotSymbolIndex == -1 || innerClassDotSymbolIndex > angleStartBracketIndex)
                {
                    fullyQualifiedTypeName = fullyQualifiedTypeName.Remove(firstBackTickSymbolIndex, angleStartBracketIndex - firstBackTickSymbolIndex);
                }
                else if (innerClassDotSymbolIndex < angleStartBracketIndex)
                {
                    fullyQualifiedTypeName = fullyQualifiedTypeName.Remove(firstBackTickSymbolIndex, innerClassDotSymbolIndex - firstBackTickSymbolIndex);
                }
            }
            else
            {
                int innerClassDotSymbolIndex = fullyQualifiedTypeName.IndexOf('.', firstBackTickSymbolIndex + 1);
                if (innerClassDotSymbolIndex > -1)
                {
                    fullyQualifiedTypeName = fullyQualifiedTypeName.Remove(firstBackTickSymbolIndex, innerClassDotSymbolIndex - firstBackTickSymbolIndex);
                }
                else
                {
                    fullyQualifiedTypeName = fullyQualifiedTypeName.Substring(0, firstBackTickSymbolIndex);
                }
            }
        }

        return fullyQualifiedTypeName;
    }

    #region Mono.Cecil Supplemental Methods
    /// <summary>
    /// Splits a type's full name into the name without arity, the generic-argument text and the
    /// array suffix, and memoises the result per target. Example:
    /// "System.Collections.Generic.List`1&lt;System.String&gt;[]&amp;" loses the '&amp;', then
    /// yields suffix "[]", name "System.Collections.Generic.List" and arguments
    /// "&lt;System.String&gt;".
    /// </summary>
    internal static void GetTypeNameParts(TypeReference typeReference, out string typeName, out string genericArguments, out string arraySuffix)
    {
        genericArguments = "";
        arraySuffix = "";

        TypeNameParts cachedParts;
        if ((ConvertingDotNetFrameworkCode && FrameworkTypeNameParts.TryGetValue(typeReference, out cachedParts)) || (ConvertingDotNetCoreCode && CoreTypeNameParts.TryGetValue(typeReference, out cachedParts)))
        {
            typeName = cachedParts.Name;
            genericArguments = cachedParts.GenericArguments;
            arraySuffix = cachedParts.ArraySuffix;

            return;
        }

        string fullName = typeReference.FullName;

        fullName = fullName.Replace('/', '.');
        // By-reference types end in '&' in Cecil's full name; trimming it first lets ref T and T
        // be treated alike.
        fullName = fullName.TrimEnd('&');

        string typeNameWithoutSuffix;

        if (fullName[fullName.Length - 1] == ']')
        {
            // Matching back from the final ']' keeps the whole array suffix, including brackets
            // inside it, together in arraySuffix.
            int openingSquareBracketIndex = BracketHelper.FindMatchingOpeningSquareBracket(fullName, fullName.Length - 1);
            if (openingSquareBracketIndex > -1)
            {
                arraySuffix = fullName.Substring(openingSquareBracketIndex);
                typeNameWithoutSuffix = fullName.Substring(0, openingSquareBracketIndex).TrimEnd();
            }
            else
            {
                typeNameWithoutSuffix = fullName;
            }
        }
        else
        {
            typeNameWithoutSuffix = fullName;
        }

        if (typeNameWithoutSuffix.IndexOf('`') > -1)
        {
            typeName = TargetedNameOfCoreTypeRef(typeNameWithoutSuffix);

            int angleStartBracketIndex = typeNameWithoutSuffix.IndexOf('<');
            if (angleStartBracketIndex > -1)
            {
                genericArguments = typeNameWithoutSuffix.Substring(angleStartBracketIndex);
                genericArguments = RemoveBackTickSuffixes(genericArguments);
            }
            else if (typeReference.IsGenericInstance)
            {
                GenericInstanceType genericInstanceType = (GenericInstanceType)typeReference;
                genericArguments = "<";
                foreach (TypeReference genericArgument in genericInstanceType.GenericArguments)
                {
                    if (genericArguments.Length > 1)
                        genericArguments += ", ";
                    genericArguments += genericArgument.Name;
                }
                genericArguments += ">";
            }
            else if (typeReference.HasGenericParameters)
            {
                genericArguments = "<";
                foreach (TypeReference genericParameter in typeReference.GenericParameters)
                {
                    if (genericArguments.Length > 1)
                        genericArguments += ", ";
                    genericArguments += genericParameter.Name;
                }
                genericArguments += ">";
            }
        }
        else
        {
            typeName = typeNameWithoutSuffix;
        }

        if (ConvertingDotNetFrameworkCode)
            FrameworkTypeNameParts.Add(typeReference, new TypeNameParts(typeName, genericArguments, arraySuffix));
        else if (ConvertingDotNetCoreCode)
            CoreTypeNameParts.Add(typeReference, new TypeNameParts(typeName, genericArguments, arraySuffix));

        typeName = typeName.TrimEnd('&');
    }

    /// <summary>
    /// Renders an optional parameter's constant as source text for the current output language.
    /// Strings and chars are wrapped in double quotes around the raw constant text. Missing becomes
    /// Missing.Value for C# or Visual Basic. DateTime becomes a Parse call or a quoted string for
    /// non-C++ outputs, and "True"/"False" become lower case. A null constant or any exception
    /// yields CodeConstants.DefaultValueNotFound.
    /// </summary>
    internal static string DefaultValueOfParameter(ParameterDefinition parameterDefinition)
    {
        string result;

        try
        {
            if (parameterDefinition.Constant == null)
                return CodeConstants.DefaultValueNotFound;

            string parameterTypeName;
            if (parameterDefinition.ParameterType.HasGenericParameters)
                parameterTypeName = TargetedNameOfCoreTypeRef(parameterDefinition.ParameterType.ToString().Replace('/', '.')).TrimEnd('&');
            else
                parameterTypeName = parameterDefinition.ParameterType.ToString().Replace('/', '.').TrimEnd('&');

            if (parameterTypeName == "System.String" || parameterTypeName == "System.Char")
                result = "\"" + parameterDefinition.Constant.ToString() + "\"";
            else if (parameterDefinition.Constant.ToString() == "System.Reflection.Missing")
            {
                if (App.OutputIsCSharp || App.OutputIsVisualBasic)
                    result = "System.Reflection.Missing.Value";
                else
                    result = CodeConstants.DefaultValueNotFound;
            }
            else if (!App.OutputIsCpp && parameterTypeName == "System.DateTime")
            {
                if (App.OutputIsCSharp || App.OutputIsVisualBasic)
                    result = "System.DateTime.Parse(\"" + parameterDefinition.Constant.ToString() + "\")";
                else
                    result = "\"" + parameterDefinition.Constant.ToString() + "\"";
            }
            else
            {
                string constantValue = parameterDefinition.Constant.ToString();
                if (constantValue == "True")
                    constantValue = "true";
                else if (constantValue == "False")
                    constantValue = "false";

                result = constantValue;
            }
        }
        catch
        {
            result = CodeConstants.DefaultValueNotFound;
        }

        return result;
    }

    /// <summary>
    /// Returns the getter when there is one, otherwise the setter, and null for a property with
    /// neither. The two flags always report both accessors independently of which one is returned.
    /// </summary>
    internal static MethodDefinition FirstAccessorMethodDefinitionOfProperty(PropertyDefinition propertyDefinition, out bool propertyHasGetter, out bool propertyHasSetter)
    {
        propertyHasGetter = false;
        propertyHasSetter = false;

        MethodDefinition getterMethod = propertyDefinition.GetMethod;
        if (getterMethod != null)
        {
            propertyHasGetter = true;
        }

        MethodDefinition setterMethod = propertyDefinition.SetMethod;
        if (setterMethod != null)
        {
            propertyHasSetter = true;
        }

        if (propertyHasGetter)
            return getterMethod;

        return setterMethod;
    }

    /// <summary>
    /// Position of the type's generic parameter whose full name equals the reference's, or -1 when
    /// the reference is not a generic parameter or no name matches.
    /// </summary>
    internal static int GenericParameterIndex(TypeReference typeReference, TypeDefinition typeDefinition)
    {
        if (typeReference.IsGenericParameter)
        {
            foreach (var genericParameter in typeDefinition.GenericParameters)
            {
                if (genericParameter.FullName == typeReference.FullName)
                    return genericParameter.Position;
            }
        }

        return -1;
    }

    /// <summary>
    /// Same as the type overload but over the method's own generic parameters.
    /// </summary>
    internal static int GenericParameterIndex(TypeReference typeReference, MethodDefinition methodDefinition)
    {
        if (typeReference.IsGenericParameter)
        {
            foreach (var genericParameter in methodDefinition.GenericParameters)
            {
                if (genericParameter.FullName == typeReference.FullName)
                    return genericParameter.Position;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the short and the qualified name with arity and argument list removed, and memoises
    /// both per target. "IEnumerable`1" with full name
    /// "System.Collections.Generic.IEnumerable`1&lt;System.String&gt;" gives "IEnumerable" and
    /// "System.Collections.Generic.IEnumerable". Nested separators become dots in the qualified
    /// name.
    /// </summary>
    internal static void GetSearchableTypeName(TypeReference typeReference, out string typeNameUnqualified, out string typeReferenceNameQualified)
    {
        FullName_And_Name cachedNames;
        if ((ConvertingDotNetFrameworkCode && FrameworkSearchableTypeNames.TryGetValue(typeReference, out cachedNames)) || (ConvertingDotNetCoreCode && CoreSearchableTypeNames.TryGetValue(typeReference, out cachedNames)))
        {
            typeNameUnqualified = cachedNames.Name;
            typeReferenceNameQualified = cachedNames.FullName;

            return;
        }

        if (typeReference.IsGenericInstance || typeReference.HasGenericParameters)
            typeNameUnqualified = TargetedNameOfCoreTypeRef(typeReference.Name);
        else
            typeNameUnqualified = typeReference.Name;

        if (typeReference.IsGenericInstance || typeReference.HasGenericParameters)
            typeReferenceNameQualified = TargetedNameOfCoreTypeRef(typeReference.FullName);
        else
            typeReferenceNameQualified = typeReference.FullName;

        typeReferenceNameQualified = typeReferenceNameQualified.Replace('/', '.');

        if (ConvertingDotNetFrameworkCode)
            FrameworkSearchableTypeNames.Add(typeReference, new FullName_And_Name(typeNameUnqualified, typeReferenceNameQualified));
        else if (ConvertingDotNetCoreCode)
            CoreSearchableTypeNames.Add(typeReference, new FullName_And_Name(typeNameUnqualified, typeReferenceNameQualified));
    }

    /// <summary>
    /// A type with no base, such as System.Object or an interface, gives two empty names.
    /// </summary>
    private static void GetBaseTypeSearchableName(TypeDefinition typeDefinition, out string baseTypeName, out string baseTypeFullName)
    {
        TypeReference baseType = typeDefinition.BaseType;
        if (baseType != null)
        {
            GetSearchableTypeName(baseType, out baseTypeName, out baseTypeFullName);
            return;
        }

        baseTypeName = "";
        baseTypeFullName = "";
    }

    /// <summary>
    /// Looks at own and inherited interfaces, matching only constructed IEnumerable`1 instances by
    /// short name, whatever their namespace.
    /// </summary>
    internal static bool ImplementsGenericIEnumerable(TypeDefinition typeDefinition)
    {
        foreach (InterfaceImplementation interfaceImplementation in AllInterfaceImplementations(typeDefinition))
        {
            if (interfaceImplementation.InterfaceType.IsGenericInstance && interfaceImplementation.InterfaceType.Name == "IEnumerable`1")
                return true;
        }

        return false;
    }

    /// <summary>
    /// Same test as ImplementsGenericIEnumerable, for IQueryable`1.
    /// </summary>
    internal static bool ImplementsGenericIQueryable(TypeDefinition typeDefinition)
    {
        foreach (InterfaceImplementation interfaceImplementation in AllInterfaceImplementations(typeDefinition))
        {
            if (interfaceImplementation.InterfaceType.IsGenericInstance && interfaceImplementation.InterfaceType.Name == "IQueryable`1")
                return true;
        }

        return false;
    }

    /// <summary>
    /// Out is reported only for [Out] without [In], and then isByRef stays false even though the
    /// type is by-reference. So C# out int gives isOut true and isByRef false. Ref int, and in int
    /// with its [In] flag, give isByRef true.
    /// </summary>
    internal static void GetParameterDirection(ParameterDefinition parameterDefinition, out bool isByRef, out bool isOut)
    {
        if (parameterDefinition.IsOut && !parameterDefinition.IsIn)
        {
            isOut = true;
            isByRef = false;
            return;
        }

        isOut = false;
        isByRef = parameterDefinition.ParameterType.IsByReference;
    }

    /// <summary>
    /// Looks for the generic parameter that a method parameter uses. Pass 0 searches the type's
    /// parameters and pass 1 the method's, so type parameters win. It returns at the first hit and
    /// sets only one of the four outputs, leaving the rest at -1. A null collection skips its pass.
    /// </summary>
    internal static bool FindGenericParameterIndex(ParameterDefinition parameterDefinition, string typeName, string genericArguments, string arraySuffix, Collection<GenericParameter> typeGenericParameters, Collection<GenericParameter> methodGenericParameters, out int typeGenericParameterIndex, out int typeGenericArgumentIndex, out int methodGenericParameterIndex, out int methodGenericArgumentIndex)
    {
        typeGenericParameterIndex = -1;
        typeGenericArgumentIndex = -1;
        methodGenericParameterIndex = -1;
        methodGenericArgumentIndex = -1;

        for (int pass = 0; pass < 2; pass++)
        {
            Collection<GenericParameter> genericParameters;
            if (pass == 0)
                genericParameters = typeGenericParameters;
            else
                genericParameters = methodGenericParameters;

            if (genericParameters == null)
                continue;

            for (int i = 0; i < genericParameters.Count; i++)
            {
                // A bare T: the parameter type is itself a generic parameter, has no argument
                // text, and its name equals the parameter name.
                if (parameterDefinition.ParameterType.IsGenericParameter && genericArguments.Length == 0 && typeName == genericParameters[i].Name)
                {
                    if (pass == 0)
                        typeGenericParameterIndex = i;
                    else
                        methodGenericParameterIndex = i;

                    return true;
                }

                // T[], ref T and generic types built on T are not generic parameters themselves
                // but contain one. They are told apart by which part GetTypeNameParts filled in.
                if (parameterDefinition.ParameterType.ContainsGenericParameter)
                {
                    if (genericArguments.Length > 0)
                    {
                        // The argument text must reduce to exactly the parameter name after the
                        // helper removes the brackets and trailing ',', '[' and ']' are trimmed.
                        if (TypeNameHelper.RemoveAngleBrackets(genericArguments).TrimEnd(',', '[', ']') == genericParameters[i].Name)
                        {
                            if (pass == 0)
                                typeGenericArgumentIndex = i;
                            else
                                methodGenericArgumentIndex = i;

                            return true;
                        }
                    }
                    else if (arraySuffix.Length > 0)
                    {
                        if (typeName == genericParameters[i].Name)
                        {
                            if (pass == 0)
                                typeGenericParameterIndex = i;
                            else
                                methodGenericParameterIndex = i;

                            return true;
                        }
                    }
                    else
                    {
                        // With no arguments and no array suffix, only ref or out T still counts,
                        // because GetTypeNameParts has already trimmed the '&' so that typeName
                        // equals the parameter name.
                        GetParameterDirection(parameterDefinition, out bool isByRef, out bool isOut);
                        if ((isByRef | isOut) && typeName == genericParameters[i].Name)
                        {
                            if (pass == 0)
                                typeGenericParameterIndex = i;
                            else
                                methodGenericParameterIndex = i;

                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Cecil's Resolve goes first. When that returns null, it tries the loaded-assembly cache under
    /// the string form of the reference's scope, then looks the type up by full name in that
    /// assembly's main module. The result is null if both fail. Resolve can throw, which is why the
    /// callers in this class wrap it in try blocks.
    /// </summary>
    internal static TypeDefinition ResolveTypeDefinition(TypeReference typeReference)
    {
        TypeDefinition result = typeReference.Resolve();

        if (result == null)
        {
            AssemblyDefinition assemblyDefinition = ReferenceToAssemblyDefinition(typeReference.Scope.ToString());
            if (assemblyDefinition != null)
                result = assemblyDefinition.MainModule.GetType(typeReference.FullName);
        }

        return result;
    }

    /// <summary>
    /// Collects own properties first, then those of each resolved base, stopping at System.Object
    /// or an unresolvable base. For C : B : A the order is C, B, A. Overridden members appear once
    /// per level, and an exception while adding a base keeps what was already gathered.
    /// </summary>
    internal static List<PropertyDefinition> AllProperties(this TypeDefinition typeDefinition)
    {
        List<PropertyDefinition> result = new List<PropertyDefinition>(typeDefinition.Properties);

        if (typeDefinition.BaseType != null && typeDefinition.BaseType.FullName != "System.Object")
        {
            try
            {
                TypeDefinition baseTypeDefinition = ResolveTypeDefinition(typeDefinition.BaseType);
                if (baseTypeDefinition != null)
                    result.AddRange(AllProperties(baseTypeDefinition));
            }
            catch (Exception) { }
        }

        return result;
    }

    /// <summary>
    /// Same base-chain collection as AllProperties, over methods.
    /// </summary>
    internal static List<MethodDefinition> AllMethods(this TypeDefinition typeDefinition)
    {
        List<MethodDefinition> result = new List<MethodDefinition>(typeDefinition.Methods);

        if (typeDefinition.BaseType != null && typeDefinition.BaseType.FullName != "System.Object")
        {
            try
            {
                TypeDefinition baseTypeDefinition = ResolveTypeDefinition(typeDefinition.BaseType);
                if (baseTypeDefinition != null)
                    result.AddRange(AllMethods(baseTypeDefinition));
            }
            catch (Exception) { }
        }

        return result;
    }

    /// <summary>
    /// Same base-chain collection as AllProperties, over fields.
    /// </summary>
    internal static List<FieldDefinition> AllFields(this TypeDefinition typeDefinition)
    {
        List<FieldDefinition> result = new List<FieldDefinition>(typeDefinition.Fields);

        if (typeDefinition.BaseType != null && typeDefinition.BaseType.FullName != "System.Object")
        {
            try
            {
                TypeDefinition baseTypeDefinition = ResolveTypeDefinition(typeDefinition.BaseType);
                if (baseTypeDefinition != null)
                    result.AddRange(AllFields(baseTypeDefinition));
            }
            catch (Exception) { }
        }

        return result;
    }

    /// <summary>
    /// Same base-chain collection as AllProperties, over events.
    /// </summary>
    internal static List<EventDefinition> AllEvents(this TypeDefinition typeDefinition)
    {
        List<EventDefinition> result = new List<EventDefinition>(typeDefinition.Events);

        if (typeDefinition.BaseType != null && typeDefinition.BaseType.FullName != "System.Object")
        {
            try
            {
                TypeDefinition baseTypeDefinition = ResolveTypeDefinition(typeDefinition.BaseType);
                if (baseTypeDefinition != null)
                    result.AddRange(AllEvents(baseTypeDefinition));
            }
            catch (Exception) { }
        }

        return result;
    }

    /// <summary>
    /// Only the interfaces listed on this type, copied into a new list so callers can change it
    /// freely.
    /// </summary>
    internal static List<InterfaceImplementation> DirectInterfaceImplementations(this TypeDefinition typeDefinition)
    {
        return new List<InterfaceImplementation>(typeDefinition.Interfaces);
    }

    /// <summary>
    /// Own interfaces first, then each interface from the resolved base chain whose TypeFullName
    /// text is not already in the list, so a derived type's entry wins over its base's. Duplicates
    /// within the type's own list are not removed.
    /// </summary>
    internal static List<InterfaceImplementation> AllInterfaceImplementations(this TypeDefinition typeDefinition)
    {
        List<InterfaceImplementation> result = new List<InterfaceImplementation>(typeDefinition.Interfaces);

        if (typeDefinition.BaseType != null && typeDefinition.BaseType.FullName != "System.Object")
        {
            try
            {
                TypeDefinition baseTypeDefinition = ResolveTypeDefinition(typeDefinition.BaseType);
                if (baseTypeDefinition != null)
                {
                    foreach (InterfaceImplementation baseInterfaceImplementation in AllInterfaceImplementations(baseTypeDefinition))
                    {
                        bool alreadyAdded = false;
                        foreach (InterfaceImplementation interfaceImplementation in result)
                        {
                            if (interfaceImplementation.InterfaceType.TypeFullName() == baseInterfaceImplementation.InterfaceType.TypeFullName())
                            {
                                alreadyAdded = true;
                                break;
                            }
                        }

                        if (!alreadyAdded)
                            result.Add(baseInterfaceImplementation);
                    }
                }
            }
            catch (Exception) { }
        }

        return result;
    }

    /// <summary>
    /// Names from DefaultMemberAttribute, which C# places on types with an indexer (usually
    /// "Item"). Only the first such attribute on each type is read, and base-type names are
    /// appended without de-duplication against this type's names. Any exception gives whatever was
    /// gathered so far.
    /// </summary>
    internal static List<string> DefaultMemberNames(TypeDefinition typeDefinition)
    {
        List<string> result = new List<string>();

        try
        {
            if (typeDefinition.HasCustomAttributes)
            {
                foreach (CustomAttribute customAttribute in typeDefinition.CustomAttributes)
                {
                    if (customAttribute.AttributeType.FullName == "System.Reflection.DefaultMemberAttribute")
                    {
                        foreach (CustomAttributeArgument constructorArgument in customAttribute.ConstructorArguments)
                        {
                            string memberName = constructorArgument.Value.ToString();
                            if (!result.Contains(memberName))
                                result.Add(memberName);
                        }

                        break;
                    }
                }
            }

            if (typeDefinition.BaseType != null && typeDefinition.BaseType.FullName != "System.Object")
            {
                try
                {
                    TypeDefinition baseTypeDefinition = ResolveTypeDefinition(typeDefinition.BaseType);
                    if (baseTypeDefinition != null)
                    {
                        List<string> baseMemberNames = DefaultMemberNames(baseTypeDefinition);
                        if (baseMemberNames.Count > 0)
                            result.AddRange(baseMemberNames);
                    }
                }
                catch { }
            }
        }
        catch { }

        return result;
    }

    /// <summary>
    /// Follows DeclaringType links up to the top: for A/B/C it returns A, and a top-level type
    /// returns itself.
    /// </summary>
    internal static TypeDefinition OutermostDeclaringType(this TypeDefinition typeDefinition)
    {
        TypeDefinition result = typeDefinition;

        while (result.DeclaringType != null)
            result = result.DeclaringType;

        return result;
    }

    /// <summary>
    /// Returns top-level public types from the main module only, plus their nested types two levels
    /// deep; deeper nesting is not visited. For nested types the IsNotPublic test lets every
    /// visibility pass, so IsNestedPrivate is what excludes them. A cancel request returns the
    /// partial collection at once.
    /// </summary>
    internal static Collection<TypeDefinition> GetAllAssemblyPublicTypes(this AssemblyDefinition assemblyDefinition)
    {
        Collection<TypeDefinition> allTypesCollection = new Collection<TypeDefinition>();

        foreach (TypeDefinition typeDefinition in assemblyDefinition.MainModule.Types)
        {
            if (App.CancelRequested)
                return allTypesCollection;
            if (!typeDefinition.IsNotPublic)
            {
                allTypesCollection.Add(typeDefinition);

                foreach (TypeDefinition nestedTypeDefinition in typeDefinition.NestedTypes)
                {
                    if (App.CancelRequested)
                        return allTypesCollection;
                    if (!nestedTypeDefinition.IsNotPublic && !nestedTypeDefinition.IsNestedPrivate)
                    {
                        allTypesCollection.Add(nestedTypeDefinition);

                        foreach (TypeDefinition nestedNestedTypeDefinition in nestedTypeDefinition.NestedTypes)
                        {
                            if (App.CancelRequested)
                                return allTypesCollection;
                            if (!nestedNestedTypeDefinition.IsNotPublic && !nestedNestedTypeDefinition.IsNestedPrivate)
                                allTypesCollection.Add(nestedNestedTypeDefinition);
                        }
                    }
                }
            }
        }

        return allTypesCollection;
    }
    #endregion

    /// <summary>
    /// Clears error, then scans the project text for package references, then Reference and
    /// COMReference elements, then project references. Each step adds to the same references list
    /// and error string.
    /// </summary>
    public static void CheckForProjectReferences(string projectFolderPath, string text, List<AssemblyReference> references, List<string> referenceFolderPaths, out string error)
    {
        error = "";

        CheckForPackageReferences(projectFolderPath, text, ref error, references);
        CheckForReferenceElements(projectFolderPath, text, ref error, references, referenceFolderPaths);
        CheckForProjectReferenceElements(projectFolderPath, text, ref error, references, false);
    }

    /// <summary>
    /// For each PackageReference it reads Include and, only if it appears before the element's
    /// "/&gt;", Version. The scan stops entirely at an element with no "/&gt;" after it. It then
    /// searches obj\project.assets.json as text to find the package's DLLs. If that adds none, it
    /// falls back to project output folders, then remembered folders, and finally records the
    /// package as unresolved.
    /// </summary>
    private static void CheckForPackageReferences(string projectFolderPath, string text, ref string error, List<AssemblyReference> references)
    {
        int index = -1;
        while ((index = StringHelper.IndexOfOrdinal(text, "<PackageReference Include", index + 1)) > -1)
        {
            string includeString = ProjectConversion.Instance.GetAttributeValueAfter(text, "<PackageReference Include", index);

            int endBracketIndex = StringHelper.IndexOfOrdinal(text, "/>", index);
            if (endBracketIndex == -1)
                return;

            int versionIndex = StringHelper.IndexOfOrdinal(text, "Version", index);
            string expectedVersionNumber;
            if (versionIndex > -1 && versionIndex < endBracketIndex)
                expectedVersionNumber = ProjectConversion.Instance.GetAttributeValueAfter(text, "Version", versionIndex);
            else
                expectedVersionNumber = "";

            string projectDotAssetsFilePath = projectFolderPath + "\\obj\\project.assets.json";

            if (System.IO.File.Exists(projectDotAssetsFilePath))
            {
                FileHelper.ReadAllText(projectDotAssetsFilePath, out string projectDotAssetsFileData);
                // Text before "libraries" is treated as the targets section. The lookup key must
                // appear after it, as "Name/Version" or, without a version, the first "Name/"
                // entry.
                int librariesStartIndex = StringHelper.IndexOfOrdinal(projectDotAssetsFileData, "\"libraries\":");
                if (librariesStartIndex > -1)
                {
                    string targetsProjectAssetData = projectDotAssetsFileData.Substring(0, librariesStartIndex);

                    int packageVersionPathIndex;
                    if (expectedVersionNumber.Length > 0)
                        packageVersionPathIndex = StringHelper.IndexOfOrdinal(projectDotAssetsFileData, "\"" + includeString + "/" + expectedVersionNumber + "\"", librariesStartIndex);
                    else
                        packageVersionPathIndex = StringHelper.IndexOfOrdinal(projectDotAssetsFileData, "\"" + includeString + "/", librariesStartIndex);

                    if (packageVersionPathIndex > -1)
                    {
                        // The package's "path" value counts only if it appears before the first
                        // '}' after the key. Its slashes become backslashes to form the folder
                        // under the NuGet package root.
                        int librariesVersionPathEndingCurlyBracketIndex = projectDotAssetsFileData.IndexOf('}', packageVersionPathIndex);

                        if (librariesVersionPathEndingCurlyBracketIndex > -1)
                        {
                            int pathListingStartIndex = StringHelper.IndexOfOrdinal(projectDotAssetsFileData, "\"path\":", packageVersionPathIndex);
                            if (pathListingStartIndex > -1 && pathListingStartIndex < librariesVersionPathEndingCurlyBracketIndex)
                            {
                                int commaAfterPathIndex = projectDotAssetsFileData.IndexOf(',', pathListingStartIndex);
                                if (commaAfterPathIndex > -1)
                                {
                                    int colonBeforePathIndex = projectDotAssetsFileData.IndexOf(':', pathListingStartIndex);
                                    string pathListingValue = projectDotAssetsFileData.Substring(colonBeforePathIndex + 1, commaAfterPathIndex - colonBeforePathIndex - 1).Trim();

                                    if (StringHelper.StartsWithChar(pathListingValue, '\"') && StringHelper.EndsWithChar(pathListingValue, '\"'))
                                    {
                                        string packageFolderPath = pathListingValue.Substring(1, pathListingValue.Length - 2).Replace("/", "\\");

                                        int filesListingStartIndex = StringHelper.IndexOfOrdinal(projectDotAssetsFileData, "\"files\":", packageVersionPathIndex);
                                        if (filesListingStartIndex > -1)
                                        {
                                            int filesListingEndIndex = projectDotAssetsFileData.IndexOf(']', filesListingStartIndex);
                                            if (filesListingEndIndex > -1)
                                            {
                                                string filesListing = projectDotAssetsFileData.Substring(filesListingStartIndex, filesListingEndIndex - filesListingStartIndex);
                                                HashSet<string> addedFileNames = new HashSet<string>();

                                                int dllIndex = -1;
                                                while ((dllIndex = StringHelper.IndexOfOrdinal(filesListing, ".dll", dllIndex + 1)) > -1)
                                                {
                                                    int startQuoteIndex = filesListing.LastIndexOf('"', dllIndex);
                                                    if (startQuoteIndex > -1)
                                                    {
                                                        int endQuoteIndex = filesListing.IndexOf('"', dllIndex);
                                                        if (endQuoteIndex > -1)
                                                        {
                                                            // The DLL entry is the quoted text around the ".dll"
                                                            // hit. Example: "lib/net6.0/Foo.Bar.dll" in package
                                                            // path "foo.bar/1.2.3" gives
                                                            // .nuget\packages\foo.bar\1.2.3\lib\net6.0\Foo.Bar.dll.
                                                            string relativeDllPath = filesListing.Substring(startQuoteIndex + 1, endQuoteIndex - startQuoteIndex - 1);
                                                            // Only files also named in the targets section are
                                                            // used, and each file name is added once per
                                                            // package.
                                                            if (targetsProjectAssetData.Contains(relativeDllPath))
                                                            {
                                                                string dllFilePath = NuGetPackagesFolderPath + "\\" + packageFolderPath + "\\" + relativeDllPath.Replace("/", "\\");
                                                                if (System.IO.File.Exists(dllFilePath))
                                                                {
                                                                    string dllFileName = new FileInfo(dllFilePath).Name;
                                                                    if (!addedFileNames.Contains(dllFileName))
                                                                    {
                                                                        addedFileNames.Add(dllFileName);
                                                                        string ignoredError = "";
                                                                        // The reference list is passed as null and the error
                                                                        // goes to a throwaway string, so failures on this
                                                                        // route do not reach the caller's error.
                                                                        MainForm.Instance.ReferencesManager.AddReferenceIfValid(dllFilePath, includeString, null, out bool _, false, ref ignoredError, false);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // At least one DLL added from the package folder
                                                // skips the fallback chain for this package.
                                                if (addedFileNames.Count > 0)
                                                    continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!FindInProjectOutputFolders(projectFolderPath, includeString, includeString + ".dll", references, ref error) &&
                !FindInRememberedFolders(projectFolderPath, includeString, includeString, false, references, ref error, false))
                AssemblyReference.AddUnresolved(references, includeString, "", false);
        }
    }

    /// <summary>
    /// Handles both ProjectReference forms. With a closing tag the project name comes from its
    /// &lt;Name&gt; child. In the self-closing form it is the file name before .vbproj, .csproj or
    /// .fsproj, so "..\Lib\Lib.csproj" gives "Lib". Elements without a name are skipped. Referenced
    /// projects are scanned recursively with isReferencedProject true.
    /// </summary>
    private static void CheckForProjectReferenceElements(string projectFolderPath, string text, ref string error, List<AssemblyReference> references, bool isReferencedProject = false)
    {
        int referenceIndex = -1;
        while ((referenceIndex = StringHelper.FindOrdinal(text, "<ProjectReference Include", referenceIndex + 1)) > -1)
        {
            string matchingProjectName = "";
            string referenceIncludeString;

            int endReferenceIndex = StringHelper.FindOrdinal(text, "</ProjectReference>", referenceIndex);

            if (endReferenceIndex > -1)
            {
                // Inside a referenced project, references marked PrivateAssets All are skipped.
                if (isReferencedProject)
                {
                    int privateAssetsIndex = StringHelper.FindOrdinal(text, "PrivateAssets>All</PrivateAssets>", referenceIndex);
                    if (privateAssetsIndex > -1 && privateAssetsIndex < endReferenceIndex)
                        continue;
                }

                referenceIncludeString = text.Substring(referenceIndex, endReferenceIndex - referenceIndex);
                referenceIncludeString = ProjectConversion.Instance.RemoveXMLComments(referenceIncludeString);

                int matchingAssemblyIndex = StringHelper.FindOrdinal(referenceIncludeString, "<Name>", 0);
                if (matchingAssemblyIndex > -1)
                {
                    int matchingAssemblyEndIndex = StringHelper.FindOrdinal(referenceIncludeString, "</Name>", matchingAssemblyIndex);
                    if (matchingAssemblyEndIndex > -1)
                    {
                        int startIndex = matchingAssemblyIndex + "<Name>".Length;
                        matchingProjectName = referenceIncludeString.Substring(startIndex, matchingAssemblyEndIndex - startIndex);
                    }
                }
            }
            else
            {
                endReferenceIndex = StringHelper.IndexOfOrdinal(text, "/>", referenceIndex);

                if (isReferencedProject)
                {
                    int privateAssetsIndex = StringHelper.FindOrdinal(text, "PrivateAssets=\"All\"", referenceIndex);
                    if (privateAssetsIndex > -1 && privateAssetsIndex < endReferenceIndex)
                        continue;
                }

                referenceIncludeString = text.Substring(referenceIndex, endReferenceIndex - referenceIndex);
                referenceIncludeString = ProjectConversion.Instance.RemoveXMLComments(referenceIncludeString);

                int projectExtensionIndex = StringHelper.FindOrdinal(referenceIncludeString, ".vbproj");

                if (projectExtensionIndex == -1)
                    projectExtensionIndex = StringHelper.FindOrdinal(referenceIncludeString, ".csproj");

                if (projectExtensionIndex == -1)
                    projectExtensionIndex = StringHelper.FindOrdinal(referenceIncludeString, ".fsproj");

                if (projectExtensionIndex > -1)
                {
                    int fileNameStartIndex = referenceIncludeString.LastIndexOfAny(new[] { '/', '\\', '"' }, projectExtensionIndex);
                    if (fileNameStartIndex > -1)
                        matchingProjectName = referenceIncludeString.Substring(fileNameStartIndex + 1, projectExtensionIndex - fileNameStartIndex - 1);
                }
            }

            if (matchingProjectName.Length == 0)
                continue;

            if (isReferencedProject)
            {
                bool matchSkip = false;
                // A project already listed among the merged project items is not resolved again.
                foreach (MergedProjectItem mergedProjectItem in MainForm.Instance.ReferencesManager.MergedProjectItems)
                {
                    if (mergedProjectItem.ProjectName == matchingProjectName)
                    {
                        matchSkip = true;
                        break;
                    }
                }
                if (matchSkip)
                    continue;
            }

            string matchingAssemblyName = matchingProjectName;

            // The first quoted string in the element is the project path. A path containing ".."
            // is rebuilt from the current project folder, keeping the file name.
            int includeStartQuoteIndex = referenceIncludeString.IndexOf('"');
            if (includeStartQuoteIndex > -1)
            {
                int includeEndQuoteIndex = referenceIncludeString.IndexOf('"', includeStartQuoteIndex + 1);
                if (includeEndQuoteIndex > -1)
                {
                    int length = includeEndQuoteIndex - includeStartQuoteIndex - 1;
                    string referencedProjectFilePath = referenceIncludeString.Substring(includeStartQuoteIndex + 1, length).Replace('/', Path.DirectorySeparatorChar);

                    if (referencedProjectFilePath.Contains(".."))
                    {
                        int lastSeparatorIndex = referencedProjectFilePath.LastIndexOf(Path.DirectorySeparatorChar);
                        if (lastSeparatorIndex > -1)
                        {
                            string relativeFolderPath = referencedProjectFilePath.Substring(0, lastSeparatorIndex);
                            string projectFileName = referencedProjectFilePath.Substring(lastSeparatorIndex + 1);
                            referencedProjectFilePath = FileHelper.CombineRelativePath(projectFolderPath, relativeFolderPath) + Path.DirectorySeparatorChar + projectFileName;
                        }
                    }

                    if (File.Exists(referencedProjectFilePath))
                    {
                        FileHelper.ReadAllText(referencedProjectFilePath, out string referencedProjectText);

                        // An <AssemblyName> in the referenced project replaces the project name as
                        // the file name searched for; the project name is still used for lookups
                        // and the unresolved entry.
                        int assemblyNameIndex = StringHelper.IndexOfOrdinal(referencedProjectText, "<AssemblyName>");
                        if (assemblyNameIndex > -1)
                        {
                            int assemblyNameEndIndex = StringHelper.IndexOfOrdinal(referencedProjectText, "</AssemblyName", assemblyNameIndex);
                            if (assemblyNameEndIndex > -1)
                            {
                                int startIndex = assemblyNameIndex + "<AssemblyName>".Length;
                                matchingAssemblyName = referencedProjectText.Substring(startIndex, assemblyNameEndIndex - startIndex).Trim();
                                matchingAssemblyName = ProjectConversion.Instance.RemoveXMLComments(matchingAssemblyName);
                            }
                        }

                        FileInfo referencedProjectFileInfo = new FileInfo(referencedProjectFilePath);
                        // Recursion uses the referenced project's own folder and text, so its
                        // references are handled before this one is resolved.
                        CheckForProjectReferenceElements(referencedProjectFileInfo.DirectoryName, referencedProjectText, ref error, references, true);
                    }
                }
            }

            // Output folders of the current project are searched for a .dll, then an .exe, before
            // remembered folders. An unresolved entry is recorded by project name.
            if (!FindInProjectOutputFolders(projectFolderPath, matchingProjectName, matchingAssemblyName + ".dll", references, ref error) &&
                !FindInProjectOutputFolders(projectFolderPath, matchingProjectName, matchingAssemblyName + ".exe", references, ref error) &&
                !FindInRememberedFolders(projectFolderPath, matchingProjectName, matchingAssemblyName, true, references, ref error, false))
                AssemblyReference.AddUnresolved(references, "", matchingProjectName, false);
        }
    }

    /// <summary>
    /// All Reference elements are handled before any COMReference element.
    /// </summary>
    private static void CheckForReferenceElements(string projectFolderPath, string text, ref string error, List<AssemblyReference> references, List<string> referenceFolderPaths)
    {
        int index = -1;
        while ((index = StringHelper.FindOrdinal(text, "<Reference Include", index + 1)) > -1)
        {
            CheckForReference(text, index, false, projectFolderPath, referenceFolderPaths, references, ref error);
        }

        int comIndex = -1;
        while ((comIndex = StringHelper.FindOrdinal(text, "<COMReference Include", comIndex + 1)) > -1)
        {
            CheckForReference(text, comIndex, true, projectFolderPath, referenceFolderPaths, references, ref error);
        }
    }

    /// <summary>
    /// Resolves one Reference or COMReference. System assemblies found for the target only go into
    /// SystemReferenceNames, without duplicates, and nothing is added to references. Other
    /// references try the hint path, then the same file name under bin\Debug, then the full name,
    /// then each reference folder (.dll then .exe), then output folders, then remembered folders.
    /// It returns at the first success and otherwise records the reference as unresolved.
    /// </summary>
    private static void CheckForReference(string text, int index, bool isCOMReference, string projectFolderPath, List<string> referenceFolderPaths, List<AssemblyReference> references, ref string error)
    {
        string referenceIncludeString;
        if (isCOMReference)
            referenceIncludeString = ProjectConversion.Instance.GetAttributeValueAfter(text, "<COMReference Include", index);
        else
            referenceIncludeString = ProjectConversion.Instance.GetAttributeValueAfter(text, "<Reference Include", index);

        string referenceHintPathString = "";

        int endReferenceIndex;
        if (isCOMReference)
            endReferenceIndex = StringHelper.IndexOfOrdinal(text, "</COMReference>", index);
        else
            endReferenceIndex = StringHelper.IndexOfOrdinal(text, "</Reference>", index);

        // A hint path counts only when it appears before the element's closing tag. A self-closing
        // element gets none.
        if (endReferenceIndex > -1)
        {
            int hintPathIndex = StringHelper.IndexOfOrdinal(text, "<HintPath>", index);
            if (hintPathIndex > -1 && hintPathIndex < endReferenceIndex)
                referenceHintPathString = ProjectConversion.Instance.GetElementValueAfter(text, "<HintPath>", hintPathIndex);
        }

        string assemblyName = FullPathWithoutAssemblyNamingConvention(referenceIncludeString);

        if (ProjectConversion.Instance.TargetsDotNetFramework && FindLocationTargetedReferenceAssemblyAtProjectPath(ref assemblyName))
        {
            if (!ProjectConversion.Instance.SystemReferenceNames.Contains(assemblyName))
                ProjectConversion.Instance.SystemReferenceNames.Add(assemblyName);
        }
        else if (ProjectConversion.Instance.TargetsDotNetCore && FindLocationNetCoreReferenceAssemblyAtProjectPath(ref assemblyName))
        {
            if (!ProjectConversion.Instance.SystemReferenceNames.Contains(assemblyName))
                ProjectConversion.Instance.SystemReferenceNames.Add(assemblyName);
        }
        else
        {
            // Filtered tool references are dropped silently, without an unresolved entry.
            if (FilterOutDevelopmentAssemblyReferences(referenceIncludeString))
                return;

            if (referenceHintPathString.Length > 0 && StringHelper.EndsWithOrdinal(referenceHintPathString, ".dll"))
            {
                if (referenceHintPathString.Contains(".."))
                    referenceHintPathString = FileHelper.CombineRelativePath(projectFolderPath, referenceHintPathString);

                MainForm.Instance.ReferencesManager.AddReferenceIfValid(referenceHintPathString, assemblyName, references, out bool addedFromHintPath, isCOMReference, ref error, true);
                if (addedFromHintPath)
                    return;

                string binDebugFolderPath = projectFolderPath + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + "Debug";
                FileInfo hintPathFileInfo = new FileInfo(referenceHintPathString);
                if (FileHelper.FindFile(binDebugFolderPath, hintPathFileInfo.Name, out string binDebugFilePath))
                {
                    MainForm.Instance.ReferencesManager.AddReferenceIfValid(binDebugFilePath, assemblyName, references, out bool addedFromBinDebug, isCOMReference, ref error, true);
                    if (addedFromBinDebug)
                        return;
                }
            }

            if (IsFullyQualifiedAssemblyName(referenceIncludeString) && MainForm.Instance.ReferencesManager.AddFullyQualifiedReference(referenceIncludeString, isCOMReference, ref error))
                return;

            // COM references are looked up as the "Interop." wrapper file, for example
            // Interop.Foo.dll for Foo.
            string assemblyFileNameWithoutExtension;
            if (isCOMReference)
                assemblyFileNameWithoutExtension = "Interop." + assemblyName;
            else
                assemblyFileNameWithoutExtension = assemblyName;

            if (referenceFolderPaths.Count > 0)
            {
                bool found = false;
                foreach (string referenceFolderPath in referenceFolderPaths)
                {
                    string dllFilePath = referenceFolderPath + Path.DirectorySeparatorChar + assemblyFileNameWithoutExtension + ".dll";
                    MainForm.Instance.ReferencesManager.AddReferenceIfValid(dllFilePath, assemblyName, references, out bool addedDll, isCOMReference, ref error, true);
                    if (addedDll)
                    {
                        found = true;
                        break;
                    }

                    string exeFilePath = referenceFolderPath + Path.DirectorySeparatorChar + assemblyFileNameWithoutExtension + ".exe";
                    MainForm.Instance.ReferencesManager.AddReferenceIfValid(exeFilePath, assemblyName, references, out bool addedExe, isCOMReference, ref error, true);
                    if (addedExe)
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                    return;
            }

            if (FindInProjectOutputFolders(projectFolderPath, assemblyName, assemblyFileNameWithoutExtension + ".dll", references, ref error))
                return;

            if (FindInProjectOutputFolders(projectFolderPath, assemblyName, assemblyFileNameWithoutExtension + ".exe", references, ref error))
                return;

            if (FindInRememberedFolders(projectFolderPath, assemblyName, assemblyFileNameWithoutExtension, true, references, ref error, isCOMReference))
                return;

            AssemblyReference.AddUnresolved(references, assemblyName, "", isCOMReference);
        }
    }

    /// <summary>
    /// The path remembered for this project and assembly is tried first. Then the last folder
    /// chosen by the user is tried for &lt;name&gt;.dll and, only when alsoTryExe is set,
    /// &lt;name&gt;.exe. False means none of them could be added.
    /// </summary>
    private static bool FindInRememberedFolders(string projectFolderPath, string assemblyName, string assemblyFileNameWithoutExtension, bool alsoTryExe, List<AssemblyReference> references, ref string error, bool isCOMReference)
    {
        string rememberedAssemblyPath = UserSettings.FindAssemblyPathForProject(projectFolderPath, assemblyName);

        if (rememberedAssemblyPath.Length > 0)
        {
            MainForm.Instance.ReferencesManager.AddReferenceIfValid(rememberedAssemblyPath, assemblyName, references, out bool addedRemembered, isCOMReference, ref error, true);
            if (addedRemembered)
                return true;
        }

        string lastFolderPath = LastAssemblyResolutionFolder;

        if (lastFolderPath.Length > 0 && Directory.Exists(lastFolderPath))
        {
            string dllFilePath = lastFolderPath + Path.DirectorySeparatorChar + assemblyFileNameWithoutExtension + ".dll";
            MainForm.Instance.ReferencesManager.AddReferenceIfValid(dllFilePath, assemblyName, references, out bool addedDll, isCOMReference, ref error, true);
            if (addedDll)
                return true;

            if (alsoTryExe)
            {
                string exeFilePath = lastFolderPath + Path.DirectorySeparatorChar + assemblyFileNameWithoutExtension + ".exe";
                MainForm.Instance.ReferencesManager.AddReferenceIfValid(exeFilePath, assemblyName, references, out bool addedExe, isCOMReference, ref error, true);
                if (addedExe)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Collects every match under obj and then bin and tries only the newest by last write time.
    /// Because a later file must be strictly newer, an obj file wins a tie. If adding the newest
    /// fails, older copies are not tried, and an empty project folder gives false.
    /// </summary>
    private static bool FindInProjectOutputFolders(string projectFolderPath, string assemblyName, string assemblyFileName, List<AssemblyReference> references, ref string error)
    {
        if (projectFolderPath.Length > 0)
        {
            string newestFilePath = "";

            List<string> objFilePaths = new List<string>();
            FileHelper.FindFiles(projectFolderPath + Path.DirectorySeparatorChar + "obj", assemblyFileName, objFilePaths);
            foreach (string objFilePath in objFilePaths)
            {
                if (IsNewerFile(objFilePath, newestFilePath))
                    newestFilePath = objFilePath;
            }

            List<string> binFilePaths = new List<string>();
            FileHelper.FindFiles(projectFolderPath + Path.DirectorySeparatorChar + "bin", assemblyFileName, binFilePaths);
            foreach (string binFilePath in binFilePaths)
            {
                if (IsNewerFile(binFilePath, newestFilePath))
                    newestFilePath = binFilePath;
            }

            if (newestFilePath.Length > 0)
            {
                MainForm.Instance.ReferencesManager.AddReferenceIfValid(newestFilePath, assemblyName, references, out bool added, false, ref error, true);
                if (added)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Any existing file beats an empty current path; otherwise the UTC write times decide. A
    /// missing candidate always gives false.
    /// </summary>
    private static bool IsNewerFile(string candidateFilePath, string currentFilePath)
    {
        if (File.Exists(candidateFilePath))
        {
            if (currentFilePath.Length == 0)
                return true;

            DateTime candidateWriteTime = File.GetLastWriteTimeUtc(candidateFilePath);
            DateTime currentWriteTime = File.GetLastWriteTimeUtc(currentFilePath);

            return candidateWriteTime > currentWriteTime;
        }

        return false;
    }

    /// <summary>
    /// Builds one ReflectedParameter per parameter. It returns null, not an empty list, for no
    /// parameters, and null for the whole list if any parameter is a function pointer. Example:
    /// (int a, string b = "x", params object[] rest) counts a and rest as required, 2, then removes
    /// the params one, giving 1 with hasParamArray true.
    /// </summary>
    internal static List<ReflectedParameter> GetReflectedParameters(Collection<ParameterDefinition> parameterDefinitions, Collection<GenericParameter> typeGenericParameters, Collection<GenericParameter> methodGenericParameters, out int requiredParameterCount, out bool hasParamArray)
    {
        requiredParameterCount = 0;

        if (parameterDefinitions == null || parameterDefinitions.Count == 0)
        {
            hasParamArray = false;
            return null;
        }

        hasParamArray = false;

        List<ReflectedParameter> result = new List<ReflectedParameter>();

        foreach (ParameterDefinition parameterDefinition in parameterDefinitions)
        {
            if (parameterDefinition.ParameterType.IsFunctionPointer)
                return null;

            if (!parameterDefinition.IsOptional)
                requiredParameterCount++;

            // The array suffix and generic-argument text are kept apart from the name, which alone
            // goes through TypeNameConverter.ConvertTypeName.
            GetTypeNameParts(parameterDefinition.ParameterType, out string typeName, out string genericArguments, out string arraySuffix);

            FindGenericParameterIndex(parameterDefinition, typeName, genericArguments, arraySuffix, typeGenericParameters, methodGenericParameters, out int typeGenericParameterIndex, out int typeGenericArgumentIndex, out int methodGenericParameterIndex, out int methodGenericArgumentIndex);
            GenericParameterPositions genericParameterPositions = new GenericParameterPositions(typeGenericParameterIndex, typeGenericArgumentIndex, methodGenericParameterIndex, methodGenericArgumentIndex);

            GetParameterDirection(parameterDefinition, out bool isByRef, out bool isOut);

            string defaultValue;
            if (parameterDefinition.IsOptional)
                defaultValue = DefaultValueOfParameter(parameterDefinition);
            else
                defaultValue = "";

            bool isParamArray;
            if (IsParamArrayParameter(parameterDefinition))
            {
                isParamArray = true;
                hasParamArray = true;
                requiredParameterCount--;
            }
            else
                isParamArray = false;

            result.Add(new ReflectedParameter(parameterDefinition.Name, TypeNameConverter.ConvertTypeName(typeName), arraySuffix, genericArguments, defaultValue, isByRef, isOut, genericParameterPositions, isParamArray));
        }

        return result;
    }

    /// <summary>
    /// Memo entry for GetSearchableTypeName. The constructor takes the short name first and the
    /// full name second.
    /// </summary>
    private sealed class FullName_And_Name
    {
        public readonly string Name;
        public readonly string FullName;

        public FullName_And_Name(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }
    }
}
