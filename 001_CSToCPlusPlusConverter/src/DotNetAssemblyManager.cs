/*
 * Keeps a list of assemblies opened from file paths and reads them in two passes. OpenAssembly
 * checks that the file exists and adds an entry to the caller's invalid list when a load fails.
 * AddAssembly and TryAddAssembly build the definition and keep it only when it loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace CSharpToCPlusPlus;


public class DotNetAssemblyManager
{
    private readonly List<DotNetAssemblyDefinition> _assemblies = new List<DotNetAssemblyDefinition>();

    public bool AddAssembly(string path, bool isUserAssembly, ref string error)
    {
        DotNetAssemblyDefinition assemblyDef;
        bool assemblyValid;
        assemblyDef = new DotNetAssemblyDefinition(path, isUserAssembly, out assemblyValid, ref error);
        // A failed load returns false and leaves the list untouched; error is passed through to
        // the loader.
        if (assemblyValid && assemblyDef != null)
        {
            // Contains uses the list's default equality, while ContainsAssembly compares names.
            if (!_assemblies.Contains(assemblyDef))
            {
                _assemblies.Add(assemblyDef);
            }
            return true;
        }
        return false;
    }

    internal List<DotNetAssemblyDefinition> Assemblies
    {
        get { return _assemblies; }
    }

    internal bool ContainsAssembly(DotNetAssemblyDefinition assembly)
    {
        // Two definitions with the same Name count as the same assembly.
        foreach (var currentAssembly in _assemblies)
        {
            if (currentAssembly.Name == assembly.Name)
            {
                return true;
            }
        }
        return false;
    }

    public bool TryAddAssembly(string path, bool isUserAssembly, ref string error)
    {
        if (AddAssembly(path, isUserAssembly, ref error))
        {
            return true;
        }

        return false;
    }

    public void OpenAssembly(string path, string displayName, List<AssemblyListItem> invalidAssemblies, out bool fileExists, bool isUserAssembly, ref string error)
    {
        // A missing file sets fileExists to false and adds nothing to invalidAssemblies. Only an
        // existing file that fails to load is reported there, and a null list is allowed.
        if (File.Exists(path))
        {
            fileExists = true;

            if (!AddAssembly(path, isUserAssembly, ref error))
            {
                var assemblyError = new AssemblyListItem(displayName, "", false);
                if (invalidAssemblies != null)
                {
                    invalidAssemblies.Add(assemblyError);
                }
            }
        }
        else
        {
            fileExists = false;
        }
    }

    /// <summary>
    /// Every assembly is read before any types, so type reading can see all the assemblies.
    /// An exception stops the reading and is passed on to the caller.
    /// </summary>
    public void ReadAssemblies()
    {
        try
        {
            if (_assemblies == null || _assemblies.Count == 0)
            {
                return;
            }

            foreach (var assembly in _assemblies)
            {
                assembly.ReadAssembly();
            }
            foreach (var assembly in _assemblies)
            {
                assembly.ReadTypes();
            }
            return;
        }
        catch (Exception)
        {
            throw;
        }
    }
}
