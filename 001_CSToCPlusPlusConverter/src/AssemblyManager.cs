/*
 * Keeps the name-to-assembly tables for both kinds of conversion, .NET Framework and .NET Core,
 * and uses them to build the list of assemblies a conversion must load. Initialize fills the
 * framework tables from NetFrameworkReferences.References and the core tables from the files of
 * NetFrameworkReferences.FirstInfo. One of the Initialize*Assemblies methods then picks from those
 * tables into _mandatoryAssemblyInfo. Entries whose path is still unknown are handed to a
 * background thread for a search. The ConversionOptions flags decide which set of tables each step
 * reads, and the same BaseAssemblyInfo objects are shared between the tables and the mandatory
 * list.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Resources;
using System.Threading;
namespace CSharpToCPlusPlus;

public sealed class AssemblyManager
{
    /// <summary>
    /// List the background thread walks; it is replaced on each BeginAssemblyFilesLookup call and
    /// set to null when that call gets nothing to search.
    /// </summary>
    private List<BaseAssemblyInfo> _assembliesToLookup;
    /// <summary>
    /// Volatile so polling threads see the worker's final write; it turns true only when
    /// _activeSearches drops back to zero.
    /// </summary>
    private volatile bool _assemblySearchDone;
    private readonly object _searchLock = new object();
    /// <summary>
    /// Count of lookup threads started but not finished, changed only under _searchLock.
    /// </summary>
    private int _activeSearches;

    /// <summary>
    /// Assemblies chosen for the current conversion, with no two sharing a NameWithoutVersion;
    /// exposed read-only through AssemblyList.
    /// </summary>
    private readonly List<BaseAssemblyInfo> _mandatoryAssemblyInfo = new List<BaseAssemblyInfo>();
    /// <summary>
    /// Framework names currently in effect, keyed by exact spelling; _allCppPortAssemblyMaps keeps
    /// every name ever seen so the same info object is reused when a name comes back.
    /// </summary>
    private readonly Dictionary<string, BaseAssemblyInfo> _cppPortAssemblyMaps = new Dictionary<string, BaseAssemblyInfo>();
    /// <summary>
    /// Core counterparts of the two port maps, filled from the installed framework's files rather
    /// than the reference list.
    /// </summary>
    private readonly Dictionary<string, BaseAssemblyInfo> _cppMockAssemblyMaps = new Dictionary<string, BaseAssemblyInfo>();
    private readonly Dictionary<string, BaseAssemblyInfo> _allCppPortAssemblyMaps = new Dictionary<string, BaseAssemblyInfo>();
    private readonly Dictionary<string, BaseAssemblyInfo> _allCppMockAssemblyMaps = new Dictionary<string, BaseAssemblyInfo>();
    /// <summary>
    /// Lower-cased name to its canonical spelling, used by GetDotNetCoreName for case-insensitive
    /// lookups; the first spelling added for a name wins.
    /// </summary>
    private readonly Dictionary<string, string> _lowerNameCaseMap = new Dictionary<string, string>();
    private readonly Dictionary<string, string> _dotNetCoreLowerNameCaseMap = new Dictionary<string, string>();

    /// <summary>
    /// Must run before any Initialize*Assemblies call, since InitializeCppPortInfo reads keys that
    /// only these two steps seed.
    /// </summary>
    public void Initialize()
    {
        DiagnosticsHelper.DisplayTimeSpan("+ InitializeAssemblyManager");
        InitializeMappedAssemblies();
        InitializeDotNetCoreAssemblies();
        DiagnosticsHelper.DisplayTimeSpan("- InitializeAssemblyManager");
    }

    internal IReadOnlyList<BaseAssemblyInfo> AssemblyList => _mandatoryAssemblyInfo;

    /// <summary>
    /// Linear scan comparing NameWithoutVersion, so two infos for the same assembly at different
    /// versions count as equal.
    /// </summary>
    internal bool ContainsEquivalent(BaseAssemblyInfo assemblyInfo)
    {
        foreach (BaseAssemblyInfo nextItem in _mandatoryAssemblyInfo)
        {
            if (nextItem.NameWithoutVersion == assemblyInfo.NameWithoutVersion)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps a name to its canonical spelling for the active conversion kind. For example, in
    /// framework mode "SYSTEM" lowers to "system" and comes back as "System". Unknown names, or
    /// neither mode set, return the input unchanged.
    /// </summary>
    public string GetDotNetCoreName(string name)
    {
        if (ConversionOptions.ConvertingDotNetFrameworkCode)
        {
            if (_lowerNameCaseMap.TryGetValue(name.ToLower(), out string frameworkName))
            {
                return frameworkName;
            }
            else
            {
                return name;
            }
        }
        else if (ConversionOptions.ConvertingDotNetCoreCode)
        {
            if (_dotNetCoreLowerNameCaseMap.TryGetValue(name.ToLower(), out string dotNetCoreName))
            {
                return dotNetCoreName;
            }
            else
            {
                return name;
            }
        }
        else
        {
            return name;
        }
    }

    private void InitializeMappedAssemblies()
    {
        // Clearing lets Initialize run again without Add throwing on duplicate keys.
        if (_cppPortAssemblyMaps.Count > 0 || _allCppPortAssemblyMaps.Count > 0 || _lowerNameCaseMap.Count > 0)
        {
            _cppPortAssemblyMaps.Clear();
            _allCppPortAssemblyMaps.Clear();
            _lowerNameCaseMap.Clear();
        }

        // mscorlib and System are seeded first, so if the reference list repeats them the seeded
        // instances are kept.
        string mscorlibName = "mscorlib";
        BaseAssemblyInfo mscorlibInfo = new BaseAssemblyInfo(mscorlibName);
        _allCppPortAssemblyMaps.Add(mscorlibName, mscorlibInfo);
        _cppPortAssemblyMaps.Add(mscorlibName, mscorlibInfo);
        _lowerNameCaseMap.Add(mscorlibName.ToLower(), mscorlibName);
        string systemName = "System";
        BaseAssemblyInfo systemInfo = new BaseAssemblyInfo(systemName);
        _allCppPortAssemblyMaps.Add(systemName, systemInfo);
        _cppPortAssemblyMaps.Add(systemName, systemInfo);
        _lowerNameCaseMap.Add(systemName.ToLower(), systemName);

        // Duplicate names in the reference list are skipped, so the first occurrence's info object
        // is the one stored.
        foreach (string mockAssemblyName in NetFrameworkReferences.References)
        {
            BaseAssemblyInfo mockAssemblyInfo = new BaseAssemblyInfo(mockAssemblyName);
            if (!_allCppPortAssemblyMaps.ContainsKey(mockAssemblyName))
            {
                _allCppPortAssemblyMaps.Add(mockAssemblyName, mockAssemblyInfo);
            }
            if (!_cppPortAssemblyMaps.ContainsKey(mockAssemblyName))
            {
                _cppPortAssemblyMaps.Add(mockAssemblyName, mockAssemblyInfo);
            }
            if (!_lowerNameCaseMap.ContainsKey(mockAssemblyName.ToLower()))
            {
                _lowerNameCaseMap.Add(mockAssemblyName.ToLower(), mockAssemblyName);
            }
        }
    }

    private void InitializeDotNetCoreAssemblies()
    {
        if (_cppMockAssemblyMaps.Count > 0 || _allCppMockAssemblyMaps.Count > 0 || _dotNetCoreLowerNameCaseMap.Count > 0)
        {
            _cppMockAssemblyMaps.Clear();
            _allCppMockAssemblyMaps.Clear();
            _dotNetCoreLowerNameCaseMap.Clear();
        }

        string systemPrivateCoreLibName = "System.Private.CoreLib";
        BaseAssemblyInfo systemPrivateCoreLibInfo = new BaseAssemblyInfo(systemPrivateCoreLibName);
        _allCppMockAssemblyMaps.Add(systemPrivateCoreLibName, systemPrivateCoreLibInfo);
        _cppMockAssemblyMaps.Add(systemPrivateCoreLibName, systemPrivateCoreLibInfo);
        _dotNetCoreLowerNameCaseMap.Add(systemPrivateCoreLibName.ToLower(), systemPrivateCoreLibName);

        // With no installed framework, only System.Private.CoreLib is mapped.
        InstalledDotNetCoreFramework installedFramework = NetFrameworkReferences.FirstInfo;
        if (installedFramework != null)
        {
            foreach (string file in installedFramework.Files)
            {
                var sourceFile = new FileInfo(file);
                // Drops the last four characters of the file name, so System.Runtime.dll becomes
                // System.Runtime; this assumes every file name ends in ".dll".
                var mockAssemblyName = sourceFile.Name.Substring(0, sourceFile.Name.Length - ".dll".Length);
                BaseAssemblyInfo mockAssemblyInfo = new BaseAssemblyInfo(mockAssemblyName);
                if (!_allCppMockAssemblyMaps.ContainsKey(mockAssemblyName))
                {
                    _allCppMockAssemblyMaps.Add(mockAssemblyName, mockAssemblyInfo);
                }
                if (!_cppMockAssemblyMaps.ContainsKey(mockAssemblyName))
                {
                    _cppMockAssemblyMaps.Add(mockAssemblyName, mockAssemblyInfo);
                }
                if (!_dotNetCoreLowerNameCaseMap.ContainsKey(mockAssemblyName.ToLower()))
                {
                    _dotNetCoreLowerNameCaseMap.Add(mockAssemblyName.ToLower(), mockAssemblyName);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the current framework map from the reference list, reusing or creating the shared
    /// object in _allCppPortAssemblyMaps for each name. After this, mscorlib and System are present
    /// only if the list names them, but InitializeCppPortInfo still adds them from the all-names
    /// map.
    /// </summary>
    public void InitializeCppPortMaps()
    {
        _cppPortAssemblyMaps.Clear();
        HashSet<string> transformationProjectAssemblyNames = new HashSet<string>();
        foreach (string transformationProjectAssemblyName in NetFrameworkReferences.References)
        {
            transformationProjectAssemblyNames.Add(transformationProjectAssemblyName);
            if (!_cppPortAssemblyMaps.ContainsKey(transformationProjectAssemblyName))
            {
                if (!_allCppPortAssemblyMaps.ContainsKey(transformationProjectAssemblyName))
                {
                    _allCppPortAssemblyMaps.Add(transformationProjectAssemblyName, new BaseAssemblyInfo(transformationProjectAssemblyName));
                }
                _cppPortAssemblyMaps.Add(transformationProjectAssemblyName, _allCppPortAssemblyMaps[transformationProjectAssemblyName]);
            }
        }
        // Remove types that aren't included in the newer version.
        List<string> typesToRemove = new List<string>();
        foreach (string key in _cppPortAssemblyMaps.Keys)
        {
            if (!transformationProjectAssemblyNames.Contains(key))
            {
                typesToRemove.Add(key);
            }
        }
        foreach (string typeToRemove in typesToRemove)
        {
            _cppPortAssemblyMaps.Remove(typeToRemove);
        }
    }

    /// <summary>
    /// Core version of InitializeCppPortMaps, taking its names from the installed framework's file
    /// list in the same way as InitializeDotNetCoreAssemblies.
    /// </summary>
    public void InitializeCppMockMaps()
    {
        _cppMockAssemblyMaps.Clear();
        HashSet<string> transformationProjectAssemblyNames = new HashSet<string>();
        InstalledDotNetCoreFramework installedFramework = NetFrameworkReferences.FirstInfo;
        if (installedFramework != null)
        {
            foreach (string file in installedFramework.Files)
            {
                var sourceFile = new FileInfo(file);
                var transformationProjectAssemblyName = sourceFile.Name.Substring(0, sourceFile.Name.Length - ".dll".Length);
                transformationProjectAssemblyNames.Add(transformationProjectAssemblyName);
                if (!_cppMockAssemblyMaps.ContainsKey(transformationProjectAssemblyName))
                {
                    if (!_allCppMockAssemblyMaps.ContainsKey(transformationProjectAssemblyName))
                    {
                        _allCppMockAssemblyMaps.Add(transformationProjectAssemblyName, new BaseAssemblyInfo(transformationProjectAssemblyName));
                    }
                    _cppMockAssemblyMaps.Add(transformationProjectAssemblyName, _allCppMockAssemblyMaps[transformationProjectAssemblyName]);
                }
            }
        }
        // Remove types that aren't included in the newer version.
        List<string> typesToRemove = new List<string>();
        foreach (string key in _cppMockAssemblyMaps.Keys)
        {
            if (!transformationProjectAssemblyNames.Contains(key))
            {
                typesToRemove.Add(key);
            }
        }
        foreach (string typeToRemove in typesToRemove)
        {
            _cppMockAssemblyMaps.Remove(typeToRemove);
        }
    }

    /// <summary>
    /// Picks every assembly in the current port or mock map, with the core libraries first, and
    /// skips any whose NameWithoutVersion is already listed. It then resolves paths and starts the
    /// background search for whatever is still missing. Path-resolution messages build up in
    /// errors.
    /// </summary>
    public void InitializeReferenceAssemblies(out string errors)
    {
        errors = "";
        _mandatoryAssemblyInfo.Clear();
        InitializeCppPortInfo();
        if (ConversionOptions.ConvertingDotNetFrameworkCode)
        {
            foreach (string key in _cppPortAssemblyMaps.Keys)
            {
                if (!ContainsEquivalent(_cppPortAssemblyMaps[key]))
                {
                    _mandatoryAssemblyInfo.Add(_cppPortAssemblyMaps[key]);
                }
            }
        }
        else if (ConversionOptions.ConvertingDotNetCoreCode)
        {
            foreach (string key in _cppMockAssemblyMaps.Keys)
            {
                if (!ContainsEquivalent(_cppMockAssemblyMaps[key]))
                {
                    _mandatoryAssemblyInfo.Add(_cppMockAssemblyMaps[key]);
                }
            }
        }

        // Only infos that are outside the compilation get a FindFullPath attempt; those still not
        // found and marked searchable go to the background thread.
        List<BaseAssemblyInfo> assembliesToLookup = new List<BaseAssemblyInfo>();
        foreach (BaseAssemblyInfo info in _mandatoryAssemblyInfo)
        {
            if (!info.IsInCompilation)
            {
                info.FindFullPath(ref errors);
            }
            if (!info.IsAssemblyFound && info.CanBeSearched)
            {
                assembliesToLookup.Add(info);
            }
        }
        BeginAssemblyFilesLookup(assembliesToLookup);
    }

    /// <summary>
    /// Like InitializeReferenceAssemblies, but the list comes from the project's own assembly
    /// references rather than from every mapped assembly. Each name is first normalized with
    /// GetDotNetCoreName, and an unmapped name gets a new entry in the all-names map so later calls
    /// reuse it.
    /// </summary>
    public void InitializeCppPortAssemblies(out string errors)
    {
        errors = "";
        _mandatoryAssemblyInfo.Clear();
        InitializeCppPortInfo();
        // Added right after the core libraries when the app asks for it and the name is known;
        // later duplicates are then filtered by ContainsEquivalent.
        if (App.IncludeVisualBasicCompatibility && ConversionOptions.ConvertingDotNetFrameworkCode && _allCppPortAssemblyMaps.ContainsKey("Microsoft.VisualBasic.Compatibility"))
        {
            _mandatoryAssemblyInfo.Add(_allCppPortAssemblyMaps["Microsoft.VisualBasic.Compatibility"]);
        }

        foreach (string assemblyName in ProjectConverter.Instance.AssemblyReferenceNames)
        {
            string assemblyNameToUse = GetDotNetCoreName(assemblyName);
            if (ConversionOptions.ConvertingDotNetFrameworkCode)
            {
                if (!_allCppPortAssemblyMaps.ContainsKey(assemblyNameToUse))
                {
                    _allCppPortAssemblyMaps.Add(assemblyNameToUse, new BaseAssemblyInfo(assemblyNameToUse));
                }
                if (!ContainsEquivalent(_allCppPortAssemblyMaps[assemblyNameToUse]))
                {
                    _mandatoryAssemblyInfo.Add(_allCppPortAssemblyMaps[assemblyNameToUse]);
                }
            }
            else if (ConversionOptions.ConvertingDotNetCoreCode)
            {
                if (!_allCppMockAssemblyMaps.ContainsKey(assemblyNameToUse))
                {
                    _allCppMockAssemblyMaps.Add(assemblyNameToUse, new BaseAssemblyInfo(assemblyNameToUse));
                }
                if (!ContainsEquivalent(_allCppMockAssemblyMaps[assemblyNameToUse]))
                {
                    _mandatoryAssemblyInfo.Add(_allCppMockAssemblyMaps[assemblyNameToUse]);
                }
            }
        }

        List<BaseAssemblyInfo> assembliesToLookup = new List<BaseAssemblyInfo>();
        foreach (BaseAssemblyInfo info in _mandatoryAssemblyInfo)
        {
            if (!info.IsInCompilation)
            {
                info.FindFullPath(ref errors);
            }
            if (!info.IsAssemblyFound && info.CanBeSearched)
            {
                assembliesToLookup.Add(info);
            }
        }
        BeginAssemblyFilesLookup(assembliesToLookup);
    }

    /// <summary>
    /// Seeds the mandatory list with the core libraries for the active mode; the dictionary indexer
    /// throws KeyNotFoundException if Initialize has not seeded these keys.
    /// </summary>
    private void InitializeCppPortInfo()
    {
        if (ConversionOptions.ConvertingDotNetFrameworkCode)
        {
            _mandatoryAssemblyInfo.Add(_allCppPortAssemblyMaps["mscorlib"]);
            _mandatoryAssemblyInfo.Add(_allCppPortAssemblyMaps["System"]);
        }
        else if (ConversionOptions.ConvertingDotNetCoreCode)
        {
            _mandatoryAssemblyInfo.Add(_allCppMockAssemblyMaps["System.Private.CoreLib"]);
        }
    }

    /// <summary>
    /// Same selection as InitializeReferenceAssemblies, but it also makes sure each current key has
    /// an entry in the all-names map.
    /// </summary>
    public void InitializeAllReferenceAssemblies(out string errors)
    {
        errors = "";
        _mandatoryAssemblyInfo.Clear();
        InitializeCppPortInfo();
        if (ConversionOptions.ConvertingDotNetFrameworkCode)
        {
            foreach (string key in _cppPortAssemblyMaps.Keys)
            {
                if (!_allCppPortAssemblyMaps.ContainsKey(key))
                {
                    _allCppPortAssemblyMaps.Add(key, new BaseAssemblyInfo(key));
                }
                if (!ContainsEquivalent(_cppPortAssemblyMaps[key]))
                {
                    _mandatoryAssemblyInfo.Add(_cppPortAssemblyMaps[key]);
                }
            }
        }
        else if (ConversionOptions.ConvertingDotNetCoreCode)
        {
            foreach (string key in _cppMockAssemblyMaps.Keys)
            {
                if (!_allCppMockAssemblyMaps.ContainsKey(key))
                {
                    _allCppMockAssemblyMaps.Add(key, new BaseAssemblyInfo(key));
                }
                if (!ContainsEquivalent(_cppMockAssemblyMaps[key]))
                {
                    _mandatoryAssemblyInfo.Add(_cppMockAssemblyMaps[key]);
                }
            }
        }

        List<BaseAssemblyInfo> assembliesToLookup = new List<BaseAssemblyInfo>();
        foreach (BaseAssemblyInfo info in _mandatoryAssemblyInfo)
        {
            if (!info.IsInCompilation)
            {
                info.FindFullPath(ref errors);
            }
            if (!info.IsAssemblyFound && info.CanBeSearched)
            {
                assembliesToLookup.Add(info);
            }
        }
        BeginAssemblyFilesLookup(assembliesToLookup);
    }

    /// <summary>
    /// Stays false while any started lookup is still running; before any lookup has started it
    /// returns the field's default of false.
    /// </summary>
    public bool IsAssemblySearchComplete()
    {
        return _assemblySearchDone;
    }

    /// <summary>
    /// With a non-empty list, it raises the active count and clears the done flag under the lock
    /// before starting the thread, so a caller polling right away sees the search as unfinished.
    /// With a null or empty list, no thread starts and the done flag keeps its current value.
    /// </summary>
    private void BeginAssemblyFilesLookup(List<BaseAssemblyInfo> assembliesToLookup)
    {
        if (assembliesToLookup != null && assembliesToLookup.Count > 0)
        {
            _assembliesToLookup = assembliesToLookup;
            lock (_searchLock)
            {
                _activeSearches++;
                _assemblySearchDone = false;
            }
            Thread assembliesLookup = new Thread(new ThreadStart(FindAllReferences));
            assembliesLookup.Start();
            return;
        }
        _assembliesToLookup = null;
    }

    /// <summary>
    /// The worker never resets _assembliesToLookup, so this stays true after the search ends; use
    /// IsAssemblySearchComplete to find out whether it has finished.
    /// </summary>
    public bool AssemblyLookupInProgress => _assembliesToLookup != null && _assembliesToLookup.Count > 0;

    /// <summary>
    /// Runs on the lookup thread. It does two passes so that SetPath runs only after every entry
    /// has had FindMatchingResources. An exception skips the remaining work, but the finally block
    /// still lowers the active count.
    /// </summary>
    private void FindAllReferences()
    {
        // Also cleared before the thread starts, so a poll made just after the start sees false.
        _assemblySearchDone = false;
        try
        {
            if (_assembliesToLookup == null || _assembliesToLookup.Count == 0)
            {
                return;
            }

            foreach (BaseAssemblyInfo info in _assembliesToLookup)
            {
                info.FindMatchingResources();
            }

            foreach (BaseAssemblyInfo info in _assembliesToLookup)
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
            lock (_searchLock)
            {
                // With overlapping lookups, only the last one to finish marks the search as done;
                // for example, two started and one finished leaves the count at 1 and the flag
                // false.
                if (--_activeSearches == 0)
                {
                    _assemblySearchDone = true;
                }
            }
        }
    }
}
