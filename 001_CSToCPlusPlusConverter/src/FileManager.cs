/*
 * Holds the assemblies added by path and resolves their locations on a background thread. Each add
 * builds a BaseAssemblyInfo and keeps it only when it was found. File-based adds can also record a
 * deduplicated ParserErrors entry when the add fails. BeginAssemblyFilesLookup runs two passes
 * over every kept assembly, matching resources and then setting paths, and
 * IsAssemblySearchComplete reports when a lookup has finished.
 */
using System;
using System.Threading;

using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace CSharpToCPlusPlus;

public sealed class FileManager
{
    /// <summary>
    /// Returns true for any found assembly, even one already in the list; an assembly that was not
    /// found is dropped and returns false.
    /// </summary>
    public bool AddAssembly(string path, bool autoInitialize, ref string errors, bool isExplicit = true)
    {
        bool found;
        BaseAssemblyInfo assemblyInfo = new BaseAssemblyInfo(path, autoInitialize, out found, ref errors);
        if (found && assemblyInfo != null)
        {
            if (!_assemblies.Contains(assemblyInfo))
            {
                _assemblies.Add(assemblyInfo);
            }
            return true;
        }
        return false;
    }

    internal List<BaseAssemblyInfo> AssemblyList => _assemblies;

    internal bool ContainsEquivalent(BaseAssemblyInfo assemblyInfo)
    {
        foreach (BaseAssemblyInfo nextItem in _assemblies)
        {
            if (nextItem.NameWithoutVersion == assemblyInfo.NameWithoutVersion)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same as AddAssembly with the explicit flag set.
    /// </summary>
    public bool TryAddAssembly(string path, bool autoInitialize, ref string errors)
    {
        if (AddAssembly(path, autoInitialize, ref errors, true))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A missing file only sets fileExists to false and adds no error. A file that exists but fails
    /// to load is recorded under assemblyName with an empty version and a non-system flag, and only
    /// when reporting is on and a list is given.
    /// </summary>
    public void AddAssemblyFile(string path, string assemblyName, List<ParserErrors> errorsToReport, out bool fileExists, bool autoInitialize, ref string errors, bool reportErrors = true)
    {
        if (File.Exists(path))
        {
            fileExists = true;
            if (!AddAssembly(path, autoInitialize, ref errors, true))
            {
                if (reportErrors && errorsToReport != null)
                {
                    ParserErrors.AddErrorWithDedupe(errorsToReport, assemblyName, "", false);
                    return;
                }
            }
        }
        else
        {
            fileExists = false;
        }
    }

    public bool IsAssemblySearchComplete()
    {
        return _assemblySearchDone;
    }

    /// <summary>
    /// Has no count of running lookups, so when several overlap, the first thread to finish sets
    /// the done flag to true.
    /// </summary>
    public void BeginAssemblyFilesLookup()
    {
        _assemblySearchDone = false;
        Thread assembliesLookup = new Thread(new ThreadStart(FindAllReferences));
        assembliesLookup.Start();
    }

    #region Finding all Assembly References

    /// <summary>
    /// Runs on the lookup thread over every stored assembly. SetPath runs only after
    /// FindMatchingResources has run for all of them. Whatever happens, the finally block sets the
    /// done flag, even on an empty list or an exception.
    /// </summary>
    private void FindAllReferences()
    {
        _assemblySearchDone = false;

        try
        {
            if (_assemblies == null || _assemblies.Count == 0)
            {
                return;
            }

            // Get all resources.
            foreach (BaseAssemblyInfo info in _assemblies)
            {
                info.FindMatchingResources();
            }

            // Set the paths from the matching resources.
            foreach (BaseAssemblyInfo info in _assemblies)
            {
                info.SetPath();
            }
        }
        catch (Exception)
        {
            return;
        }
        finally
        {
            _assemblySearchDone = true;
        }
    }

    #endregion

    #region Member Data

    private readonly List<BaseAssemblyInfo> _assemblies = new List<BaseAssemblyInfo>();

    // The conversion state.
    private bool _assemblySearchDone;

    #endregion
}
