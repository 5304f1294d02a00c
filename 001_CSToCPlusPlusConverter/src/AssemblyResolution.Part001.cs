// What the assembly resolution dialog (frmAssemblyResolution) works with: the references that a
// project conversion could not resolve, the cache that the user's assemblies are read into (with
// Mono.Cecil), the paths chosen for each project and the assemblies ignored for all conversions.
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

internal sealed class UnresolvedReference
{
    private readonly string name;
    private readonly string path;
    private readonly bool isFramework;

    public UnresolvedReference(string name, string path, bool isFramework)
    {
        this.name = name;
        this.path = path;
        this.isFramework = isFramework;
    }

    public void GetDetails(out string name, out string path, out bool isFramework)
    {
        name = this.name;
        path = this.path;
        isFramework = this.isFramework;
    }
}

internal sealed class ConversionEngine
{
    public static readonly ConversionEngine Instance = new ConversionEngine();
    public readonly AssemblyCache AssemblyCache = new AssemblyCache();
    public AssemblyCache Converter => AssemblyCache;
}

internal sealed class AssemblyCache
{
    private readonly Dictionary<string, AssemblyDefinition> assemblies = new Dictionary<string, AssemblyDefinition>(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<string, List<string>> sdkAssemblyFileNames = new Dictionary<string, List<string>>();

    public void ClearAssemblyCache() => assemblies.Clear();

    public void ClearSDKCache() => sdkAssemblyFileNames.Clear();

    /// <summary>
    /// The .dll file names of an SDK's folder, read once until the SDK cache is cleared.
    /// </summary>
    public List<string> AssemblyFileNames(string folder)
    {
        if (!sdkAssemblyFileNames.ContainsKey(folder))
        {
            sdkAssemblyFileNames.Add(folder, System.IO.Directory.GetFiles(folder, "*.dll").Select(System.IO.Path.GetFileName).OrderBy(name => name).ToList());
        }
        return sdkAssemblyFileNames[folder];
    }

    /// <summary>
    /// Reads the assembly at the path into the cache under its name; a file that is no assembly
    /// leaves the cache as it was and, when errors are reported, says why in errors; a file that
    /// can't be opened throws.
    /// </summary>
    public bool TryLoadAssembly(string path, bool isFramework, ref string errors, bool reportErrors)
    {
        try
        {
            AssemblyDefinition assembly = AssemblyDefinition.ReadAssembly(path);
            assemblies[assembly.Name.Name] = assembly;
            return true;
        }
        catch (BadImageFormatException ex)
        {
            if (reportErrors)
            {
                errors = "The assembly " + path + " could not be read: " + ex.Message;
            }
            return false;
        }
    }
}

internal static class ProjectSettings
{
    public static void SetAssemblyPath(string project, string assemblyName, string path) =>
        UserSettings.SetString("assembly_path|" + project + "|" + assemblyName, path);
}

internal static class AppSettings
{
    public static string LastAssemblyFolder
    {
        get => UserSettings.GetString("last_assembly_folder", "");
        set => UserSettings.SetString("last_assembly_folder", value);
    }
}

public static partial class WelvaRex
{
    private static List<string> IgnoredAssemblies => GetString("ignored_assemblies", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();

    public static bool IsIgnoredAssembly(string assemblyName) => IgnoredAssemblies.Contains(assemblyName);

    public static void IgnoreAssemblyForAllConversions(string assemblyName)
    {
        if (!IsIgnoredAssembly(assemblyName))
        {
            SetString("ignored_assemblies", string.Join(";", IgnoredAssemblies.Concat(new[] { assemblyName })));
        }
    }
}
