// The .NET SDKs and shared assemblies that the assumed assemblies dialog (frmAssumedAssemblies)
// edits: the SDKs of project conversions, each with the assemblies resolved for its projects, and
// the assemblies assumed for snippet and folder conversions, kept in the options file; and the
// assembly files that this machine's .NET folders hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// One .NET Core project SDK. It holds the SDK name, the folder under dotnet\shared that
/// GetDotNetCoreSDKAssemblyFileNames looks in, and the assembly file names resolved for it.
/// </summary>
internal sealed class DotNetCoreSDKInfo
{
    public DotNetCoreSDKInfo(string sdkName, string sdkDirectory)
    {
        SdkName = sdkName;
        SdkDirectory = sdkDirectory;
    }

    public string SdkName { get; }
    public string SdkDirectory { get; }
    /// <summary>
    /// Get-only, so callers edit this list in place. The DotNetCoreSDKInfos getter fills it from
    /// the third '|' field, and SaveDotNetCoreSDKInfos writes it back joined with ','.
    /// </summary>
    public List<string> RuntimeAssemblyReferences { get; } = new List<string>();
}

/// <summary>
/// A .NET Framework project SDK has no folder of its own. SaveDotNetFrameworkSDKInfos writes its
/// middle field empty, as in "name||a.dll,b.dll".
/// </summary>
internal sealed class DotNetFrameworkSDKInfo
{
    public DotNetFrameworkSDKInfo(string sdkName) => SdkName = sdkName;

    public string SdkName { get; }
    public List<string> RuntimeAssemblyReferences { get; } = new List<string>();
}

/// <summary>
/// Each SDK is stored as name|folder|assembly,assembly and the SDKs are separated by ';'. The
/// standard SDKs are always in the lists.
/// </summary>
internal static class CSToCppConverter
{
    /// <summary>
    /// Each pair is an SDK name and its shared framework folder. Both desktop SDKs use
    /// Microsoft.WindowsDesktop.App. These go after the stored SDKs with no assemblies, so a stored
    /// entry of the same name takes their place.
    /// </summary>
    private static readonly string[][] RequiredCoreSDKs =
    {
        new[] { "Microsoft.NET.Sdk", "Microsoft.NETCore.App" },
        new[] { "Microsoft.NET.Sdk - WindowsForms", "Microsoft.WindowsDesktop.App" },
        new[] { "Microsoft.NET.Sdk - WPF", "Microsoft.WindowsDesktop.App" },
        new[] { "Microsoft.NET.Sdk.Web", "Microsoft.AspNetCore.App" }
    };

    /// <summary>
    /// Entries are split on ';', with empty ones dropped, then each entry on '|'. The getters read
    /// fields 0 to 2, so every entry needs the three fields that the Save methods always write.
    /// </summary>
    private static IEnumerable<string[]> ReadSDKs(string key) =>
        WelvaRex.GetString(key, "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(sdk => sdk.Split('|'));

    /// <summary>
    /// An empty string gives an empty list, and empty items are dropped: "a.dll,,b.dll" gives
    /// [a.dll, b.dll].
    /// </summary>
    private static List<string> ReadAssemblies(string assemblies) => assemblies.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

    public static Dictionary<string, DotNetCoreSDKInfo> DotNetCoreSDKInfos
    {
        get
        {
            var infos = new Dictionary<string, DotNetCoreSDKInfo>();
            // The dictionary is rebuilt on every get, so edits to what it returns last only
            // through SaveDotNetCoreSDKInfos. If two entries share a name, the first one wins.
            // Example: stored "Microsoft.NET.Sdk|Microsoft.NETCore.App|System.Runtime.dll" keeps
            // that entry with one assembly, the required Microsoft.NET.Sdk is then skipped, and
            // the other three required SDKs are added with empty lists.
            foreach (string[] sdk in ReadSDKs("dotnetcore_project_sdks").Concat(RequiredCoreSDKs.Select(required => new[] { required[0], required[1], "" })))
            {
                if (!infos.ContainsKey(sdk[0]))
                {
                    infos.Add(sdk[0], new DotNetCoreSDKInfo(sdk[0], sdk[1]));
                    infos[sdk[0]].RuntimeAssemblyReferences.AddRange(ReadAssemblies(sdk[2]));
                }
            }
            return infos;
        }
    }

    public static Dictionary<string, DotNetFrameworkSDKInfo> DotNetFrameworkSDKInfos
    {
        get
        {
            var infos = new Dictionary<string, DotNetFrameworkSDKInfo>();
            // Microsoft.NET.Sdk is added last, with no folder and no assemblies, so it is always
            // present unless a stored entry of that name came first.
            foreach (string[] sdk in ReadSDKs("dotnetframework_project_sdks").Append(new[] { "Microsoft.NET.Sdk", "", "" }))
            {
                if (!infos.ContainsKey(sdk[0]))
                {
                    infos.Add(sdk[0], new DotNetFrameworkSDKInfo(sdk[0]));
                    infos[sdk[0]].RuntimeAssemblyReferences.AddRange(ReadAssemblies(sdk[2]));
                }
            }
            return infos;
        }
    }

    /// <summary>
    /// This is the same freshly built dictionary as DotNetCoreSDKInfos, seen read-only.
    /// </summary>
    public static IReadOnlyDictionary<string, DotNetCoreSDKInfo> DotNetCoreDefaultSDKInfos => DotNetCoreSDKInfos;

    /// <summary>
    /// A stored name that is not among the SDKs falls back to Microsoft.NET.Sdk. That lookup cannot
    /// miss, because RequiredCoreSDKs always adds that name.
    /// </summary>
    public static DotNetCoreSDKInfo DefaultDotNetCoreSDK =>
        DotNetCoreSDKInfos.TryGetValue(WelvaRex.GetString("dotnetcore_snippet_and_folder_sdk", "Microsoft.NET.Sdk"), out var sdk) ? sdk : DotNetCoreSDKInfos["Microsoft.NET.Sdk"];

    public static void SetDefaultDotNetCoreSDKInfo(string sdkName) => WelvaRex.SetString("dotnetcore_snippet_and_folder_sdk", sdkName);

    public static List<string> ResolvedDotNetCoreAssemblyFileNames => ReadAssemblies(WelvaRex.GetString("snippet_and_folder_assemblies", ""));

    /// <summary>
    /// An empty list stores "", which ResolvedDotNetCoreAssemblyFileNames reads back as an empty
    /// list.
    /// </summary>
    public static void SetResolvedDotNetCoreAssemblyFileNames(List<string> fileNames) => WelvaRex.SetString("snippet_and_folder_assemblies", string.Join(",", fileNames));

    /// <summary>
    /// Entries are written in the dictionary's Values order, and the required SDKs are written too.
    /// After a save, they come back from the stored string with whatever assemblies they had.
    /// </summary>
    public static void SaveDotNetCoreSDKInfos(Dictionary<string, DotNetCoreSDKInfo> infos) =>
        WelvaRex.SetString("dotnetcore_project_sdks", string.Join(";", infos.Values.Select(sdk => sdk.SdkName + "|" + sdk.SdkDirectory + "|" + string.Join(",", sdk.RuntimeAssemblyReferences))));

    public static void SaveDotNetFrameworkSDKInfos(Dictionary<string, DotNetFrameworkSDKInfo> infos) =>
        WelvaRex.SetString("dotnetframework_project_sdks", string.Join(";", infos.Values.Select(sdk => sdk.SdkName + "||" + string.Join(",", sdk.RuntimeAssemblyReferences))));
}

internal static partial class Program
{
    /// <summary>
    /// The .NET Core shared framework folder, or "" when this machine has none.
    /// </summary>
    public static string DotNetCoreProjectSdkFolder
    {
        get
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "dotnet", "shared");
            // Callers test Length to tell "" apart from a real folder.
            return Directory.Exists(folder) ? folder : "";
        }
    }

    /// <summary>
    /// This is the running runtime's directory. The assembly cache reads it once and keeps it until
    /// ClearSDKCache.
    /// </summary>
    public static IReadOnlyList<string> DotNetFrameworkAssemblyFileNames => AssemblyFileNames(RuntimeEnvironment.GetRuntimeDirectory());

    /// <summary>
    /// The assemblies of the SDK's shared framework, in its latest version folder.
    /// </summary>
    public static IReadOnlyList<string> GetDotNetCoreSDKAssemblyFileNames(string sdkName, string sdkDirectory)
    {
        string folder = Path.Combine(DotNetCoreProjectSdkFolder, sdkDirectory);
        // The Length test comes first: with no shared folder, Path.Combine would yield the bare
        // sdkDirectory, which Directory.Exists would check against the current directory. The
        // newest folder is the last one in string order, so "6.0.5" and "8.0.1" pick 8.0.1. With
        // no subfolders, the SDK folder itself is read.
        return DotNetCoreProjectSdkFolder.Length > 0 && Directory.Exists(folder)
            ? AssemblyFileNames(Directory.GetDirectories(folder).OrderBy(version => version).LastOrDefault() ?? folder)
            : new List<string>();
    }

    /// <summary>
    /// This returns the cache's own list, sorted by file name, so changing it changes what later
    /// calls see until ClearSDKCache.
    /// </summary>
    private static List<string> AssemblyFileNames(string folder) => ConversionEngine.Instance.AssemblyCache.AssemblyFileNames(folder);
}

internal static class SdkValidator
{
    /// <summary>
    /// The prefix test is ordinal and case-sensitive: "Microsoft.NET.Sdk.Web" and
    /// "Microsoft.NET.Sdk - WPF" pass, and "microsoft.net.sdk" does not.
    /// </summary>
    public static bool LooksLikeDotNetSdk(string sdkName) => sdkName.StartsWith("Microsoft.NET.Sdk", StringComparison.Ordinal);
}

// The dialog that adds a .NET Core project SDK: the SDK name and its shared framework folder.
internal sealed class frmAddCoreSDK : CSharpToPython.frmNetCoreSDK
{
    public frmAddCoreSDK(List<string> existingSDKs) : base(existingSDKs)
    {
    }

    /// <summary>
    /// NewCoreSDKFolder yields the base dialog's SDKName, and NewCoreSDKDirectory yields its
    /// SDKFolder.
    /// </summary>
    public string NewCoreSDKFolder => SDKName;
    public string NewCoreSDKDirectory => SDKFolder;
}

namespace CSharpToCPlusPlus.Options
{
    public static class GlobalInstance
    {
        internal static DotNetAssemblyReferenceType DefaultAssemblyReferenceTarget
        {
            // The option is stored as an int, and the cast does not check the range, so any stored
            // number passes through. An unset option reads as 0.
            get => (DotNetAssemblyReferenceType)WelvaRex.GetInt("default_assembly_reference_target", 0);
            set => WelvaRex.SetInt("default_assembly_reference_target", (int)value);
        }
    }
}
