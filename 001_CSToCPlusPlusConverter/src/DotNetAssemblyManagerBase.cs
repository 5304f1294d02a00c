/*
 * Tracks the known .NET assemblies by name, chooses which ones to load for the current mode, and
 * reads them on a background thread. Initialize must run first: it fills the name tables from the
 * two TorbeLio name lists and adds the base entries that AddBaseAssemblies indexes directly.
 * DotNetReflection.IsUsingMonoToken selects the plain tables and IsUsingMonoGameToken the
 * converted ones. Each Load method clears _assemblies, adds the base assemblies and then its own
 * set, loads any not yet loaded, and hands the valid ones to StartReading, after which callers
 * poll IsReadFinished.
 */
using System;
using System.Collections.Generic;
using System.Threading;
namespace CSharpToCPlusPlus;


public class DotNetAssemblyManagerBase
{
    /// <summary>
    /// StartReading sets this and the worker thread reads it; it is null when the last request had
    /// nothing valid to read.
    /// </summary>
    private List<DotNetAssemblyDefinition> _assembliesToRead;
    /// <summary>
    /// The worker thread writes this and callers poll it; it is set to false before the thread
    /// starts and to true when the thread ends, whether or not reading failed.
    /// </summary>
    private bool _readFinished;

    /// <summary>
    /// Every Load method rebuilds this list, with the base assemblies first and then the chosen
    /// set.
    /// </summary>
    private readonly List<DotNetAssemblyDefinition> _assemblies = new List<DotNetAssemblyDefinition>();
    /// <summary>
    /// Caches definitions by name; entries persist across loads, so an assembly loaded once is
    /// reused and not loaded again.
    /// </summary>
    private readonly Dictionary<string, DotNetAssemblyDefinition> _nameToAssembly = new Dictionary<string, DotNetAssemblyDefinition>();
    private readonly Dictionary<string, DotNetAssemblyDefinition> _nameToConvertedAssembly = new Dictionary<string, DotNetAssemblyDefinition>();
    /// <summary>
    /// Holds the set used by LoadSelectedAssemblies and LoadAllAssemblies; when LoadAssemblyNames
    /// fills both tables, the values are the same objects as in _nameToAssembly.
    /// </summary>
    private readonly Dictionary<string, DotNetAssemblyDefinition> _selectedAssemblies = new Dictionary<string, DotNetAssemblyDefinition>();
    private readonly Dictionary<string, DotNetAssemblyDefinition> _selectedConvertedAssemblies = new Dictionary<string, DotNetAssemblyDefinition>();

    // key is the lower case assembly name
    private readonly Dictionary<string, string> _lowerCaseNames = new Dictionary<string, string>();
    private readonly Dictionary<string, string> _lowerCaseConvertedNames = new Dictionary<string, string>();

    public void Initialize()
    {
        DebugLog.Write("+ initialize assembly manager");

        LoadAssemblyNames();
        LoadConvertedAssemblyNames();

        // Added after the list load so the base entries exist even when the TorbeLio lists omit
        // them; AddBaseAssemblies would throw KeyNotFoundException on a missing key.
        if (!_nameToAssembly.ContainsKey(DotNetReflection.MONO))
        {
            _nameToAssembly.Add(DotNetReflection.MONO, new DotNetAssemblyDefinition(DotNetReflection.MONO));
        }

        if (!_nameToAssembly.ContainsKey("System"))
        {
            _nameToAssembly.Add("System", new DotNetAssemblyDefinition("System"));
        }

        if (!_nameToConvertedAssembly.ContainsKey(DotNetReflection.Mscorlib))
        {
            _nameToConvertedAssembly.Add(DotNetReflection.Mscorlib, new DotNetAssemblyDefinition(DotNetReflection.Mscorlib));
        }

        DebugLog.Write("- initialize assembly manager");
    }

    internal List<DotNetAssemblyDefinition> Assemblies
    {
        get { return _assemblies; }
    }

    internal bool ContainsAssembly(DotNetAssemblyDefinition assembly)
    {
        // Compares by Name, so a second definition object with the same name is treated as already
        // present.
        foreach (var currentAssembly in _assemblies)
        {
            if (currentAssembly.Name == assembly.Name)
            {
                return true;
            }
        }
        return false;
    }

    public string GetDotNetName(string name)
    {
        // Maps any casing to the spelling in the active mode's name list, e.g. "system.xml"
        // returns "System.Xml" when the list holds that spelling. Unknown names, and all names
        // when neither mode is active, come back unchanged.
        if (DotNetReflection.IsUsingMonoToken)
        {
            if (_lowerCaseNames.TryGetValue(name.ToLower(), out var value))
            {
                return value;
            }

            return name;
        }

        if (DotNetReflection.IsUsingMonoGameToken)
        {
            if (_lowerCaseConvertedNames.TryGetValue(name.ToLower(), out var value))
            {
                return value;
            }

            return name;
        }

        return name;
    }

    private void LoadAssemblyNames()
    {
        // Clearing first makes a repeat call rebuild the tables from the current name list.
        if (_selectedAssemblies.Count > 0 || _nameToAssembly.Count > 0 || _lowerCaseNames.Count > 0)
        {
            _selectedAssemblies.Clear();
            _nameToAssembly.Clear();
            _lowerCaseNames.Clear();
        }

        foreach (var dotnetAssembly in TorbeLio.DotNetAssemblyNames)
        {
            // The same definition object goes into both the name table and the selected table.
            var assembly = new DotNetAssemblyDefinition(dotnetAssembly);
            if (!_nameToAssembly.ContainsKey(dotnetAssembly))
            {
                _nameToAssembly.Add(dotnetAssembly, assembly);
            }

            if (!_selectedAssemblies.ContainsKey(dotnetAssembly))
            {
                _selectedAssemblies.Add(dotnetAssembly, assembly);
            }

            // The first spelling seen for a lowercase name is the one kept.
            if (!_lowerCaseNames.ContainsKey(dotnetAssembly.ToLower()))
            {
                _lowerCaseNames.Add(dotnetAssembly.ToLower(), dotnetAssembly);
            }
        }
    }

    private void LoadConvertedAssemblyNames()
    {
        // Follows the same steps as LoadAssemblyNames, over the converted list and tables.
        if (_selectedConvertedAssemblies.Count > 0 || _nameToConvertedAssembly.Count > 0 || _lowerCaseConvertedNames.Count > 0)
        {
            _selectedConvertedAssemblies.Clear();
            _nameToConvertedAssembly.Clear();
            _lowerCaseConvertedNames.Clear();
        }

        foreach (var assembly in TorbeLio.ConvertedAssemblyNames)
        {
            var assembly2 = new DotNetAssemblyDefinition(assembly);
            if (!_nameToConvertedAssembly.ContainsKey(assembly))
            {
                _nameToConvertedAssembly.Add(assembly, assembly2);
            }

            if (!_selectedConvertedAssemblies.ContainsKey(assembly))
            {
                _selectedConvertedAssemblies.Add(assembly, assembly2);
            }

            if (!_lowerCaseConvertedNames.ContainsKey(assembly.ToLower()))
            {
                _lowerCaseConvertedNames.Add(assembly.ToLower(), assembly);
            }
        }
    }

    public void ResetSelectedAssemblies()
    {
        // Rebuilds the selection from TorbeLio.DotNetAssemblyNames, reusing cached definitions and
        // creating any that are missing, then removes any key outside that list, so only base
        // names stay selected.
        _selectedAssemblies.Clear();
        var baseAssemblies = new HashSet<string>();
        foreach (var assembly in TorbeLio.DotNetAssemblyNames)
        {
            baseAssemblies.Add(assembly);
            if (!_selectedAssemblies.ContainsKey(assembly))
            {
                if (!_nameToAssembly.ContainsKey(assembly))
                {
                    _nameToAssembly.Add(assembly, new DotNetAssemblyDefinition(assembly));
                }
                _selectedAssemblies.Add(assembly, _nameToAssembly[assembly]);
            }
        }
        var assemblyKeys = new List<string>();
        foreach (var key in _selectedAssemblies.Keys)
        {
            if (!baseAssemblies.Contains(key))
            {
                assemblyKeys.Add(key);
            }
        }
        foreach (var key in assemblyKeys)
        {
            _selectedAssemblies.Remove(key);
        }
    }

    public void ResetSelectedConvertedAssemblies()
    {
        // Follows the same steps as ResetSelectedAssemblies, over the converted list and tables.
        _selectedConvertedAssemblies.Clear();
        var baseConvertedAssemblies = new HashSet<string>();
        foreach (var assembly in TorbeLio.ConvertedAssemblyNames)
        {
            baseConvertedAssemblies.Add(assembly);
            if (!_selectedConvertedAssemblies.ContainsKey(assembly))
            {
                if (!_nameToConvertedAssembly.ContainsKey(assembly))
                {
                    _nameToConvertedAssembly.Add(assembly, new DotNetAssemblyDefinition(assembly));
                }

                _selectedConvertedAssemblies.Add(assembly, _nameToConvertedAssembly[assembly]);
            }
        }
        var assemblyKeys = new List<string>();
        foreach (var key in _selectedConvertedAssemblies.Keys)
        {
            if (!baseConvertedAssemblies.Contains(key))
            {
                assemblyKeys.Add(key);
            }
        }
        foreach (var key in assemblyKeys)
        {
            _selectedConvertedAssemblies.Remove(key);
        }
    }

    public void LoadSelectedAssemblies(ref string error, bool reload = false)
    {
        // Loading runs on the calling thread and reading on the new one; error is passed to each
        // Load call.
        _assemblies.Clear();

        AddBaseAssemblies();

        if (DotNetReflection.IsUsingMonoToken)
        {
            foreach (var name in _selectedAssemblies.Keys)
            {
                // Skips a selected assembly whose name matches one already added, such as a base
                // assembly.
                if (!ContainsAssembly(_selectedAssemblies[name]))
                {
                    _assemblies.Add(_selectedAssemblies[name]);
                }
            }


        }
        else if (DotNetReflection.IsUsingMonoGameToken)
        {
            foreach (var name in _selectedConvertedAssemblies.Keys)
            {
                if (!ContainsAssembly(_selectedConvertedAssemblies[name]))
                {
                    _assemblies.Add(_selectedConvertedAssemblies[name]);
                }
            }

        }

        var validAssemblies = new List<DotNetAssemblyDefinition>();
        foreach (var assembly in _assemblies)
        {
            // Definitions already loaded, including ones that failed earlier, are not loaded
            // again.
            if (!assembly.IsLoaded)
            {
                assembly.Load(ref error);
            }

            // Invalid or ignored assemblies stay in _assemblies but are not passed on for reading.
            if (!assembly.IsIgnored && assembly.IsValid)
            {
                validAssemblies.Add(assembly);
            }
        }

        StartReading(validAssemblies);
    }

    public void LoadProjectAssemblies(ref string error)
    {
        // Loads the base assemblies plus the project's assembly names, each normalised through
        // GetDotNetName and added to the active mode's cache when it is new.
        _assemblies.Clear();

        AddBaseAssemblies();

        if (App.IsVisualBasic && DotNetReflection.IsUsingMonoToken)
        {
            // In the Mono mode, Visual Basic projects also get this compatibility assembly when
            // its name is in the cache.
            if (_nameToAssembly.ContainsKey("Microsoft.VisualBasic.Compatibility"))
            {
                _assemblies.Add(_nameToAssembly["Microsoft.VisualBasic.Compatibility"]);
            }
        }

        foreach (var name in ConvertedProject.Current.NetAssemblies)
        {
            var fixedname = GetDotNetName(name);

            if (DotNetReflection.IsUsingMonoToken)
            {
                if (!_nameToAssembly.ContainsKey(fixedname))
                {
                    _nameToAssembly.Add(fixedname, new DotNetAssemblyDefinition(fixedname));
                }
                if (!ContainsAssembly(_nameToAssembly[fixedname]))
                {
                    _assemblies.Add(_nameToAssembly[fixedname]);
                }

            }
            else if (DotNetReflection.IsUsingMonoGameToken)
            {
                if (!_nameToConvertedAssembly.ContainsKey(fixedname))
                {
                    _nameToConvertedAssembly.Add(fixedname, new DotNetAssemblyDefinition(fixedname));
                }
                if (!ContainsAssembly(_nameToConvertedAssembly[fixedname]))
                {
                    _assemblies.Add(_nameToConvertedAssembly[fixedname]);
                }

            }

        }

        var validAssemblies = new List<DotNetAssemblyDefinition>();
        foreach (var assembly in _assemblies)
        {
            if (!assembly.IsLoaded)
            {
                assembly.Load(ref error);
            }

            if (!assembly.IsIgnored && assembly.IsValid)
            {
                validAssemblies.Add(assembly);
            }
        }

        StartReading(validAssemblies);
    }

    private void AddBaseAssemblies()
    {
        // Indexes the caches directly, so Initialize must have added these keys; with neither mode
        // active, nothing is added.
        if (DotNetReflection.IsUsingMonoToken)
        {
            _assemblies.Add(_nameToAssembly[DotNetReflection.MONO]);

            _assemblies.Add(_nameToAssembly["System"]);
        }

        else if (DotNetReflection.IsUsingMonoGameToken)
        {
            _assemblies.Add(_nameToConvertedAssembly[DotNetReflection.Mscorlib]);
        }

    }

    public void LoadAllAssemblies(ref string error)
    {
        // Works like LoadSelectedAssemblies, but first adds any selected name missing from the
        // cache.
        _assemblies.Clear();

        AddBaseAssemblies();

        if (DotNetReflection.IsUsingMonoToken)
        {
            foreach (var name in _selectedAssemblies.Keys)
            {
                if (!_nameToAssembly.ContainsKey(name))
                {
                    _nameToAssembly.Add(name, new DotNetAssemblyDefinition(name));
                }

                if (!ContainsAssembly(_selectedAssemblies[name]))
                {
                    _assemblies.Add(_selectedAssemblies[name]);
                }
            }
        }
        else if (DotNetReflection.IsUsingMonoGameToken)
        {
            foreach (var name in _selectedConvertedAssemblies.Keys)
            {
                if (!_nameToConvertedAssembly.ContainsKey(name))
                {
                    _nameToConvertedAssembly.Add(name, new DotNetAssemblyDefinition(name));
                }

                if (!ContainsAssembly(_selectedConvertedAssemblies[name]))
                {
                    _assemblies.Add(_selectedConvertedAssemblies[name]);
                }
            }
        }


        var validAssemblies = new List<DotNetAssemblyDefinition>();
        foreach (var assembly in _assemblies)
        {
            if (!assembly.IsLoaded)
            {
                assembly.Load(ref error);
            }

            if (!assembly.IsIgnored && assembly.IsValid)
            {
                validAssemblies.Add(assembly);
            }
        }

        StartReading(validAssemblies);
    }

    public bool IsReadFinished()
    {
        return _readFinished;
    }

    private void StartReading(List<DotNetAssemblyDefinition> assemblies)
    {
        // Starts a new thread only when there is something to read; otherwise _readFinished keeps
        // its previous value, which is false before any read has run.
        if (assemblies != null && assemblies.Count > 0)
        {
            _readFinished = false;
            _assembliesToRead = assemblies;

			// The thread reads the shared _assembliesToRead field, so a later StartReading call
			// replaces the list that field refers to.
			Thread thread = new Thread(new ThreadStart(ReadAssemblies));
			thread.Start();

        }
        else
        {
            _assembliesToRead = null;
        }
    }

    public bool HasAssembliesToRead
    {
        get { return _assembliesToRead != null && _assembliesToRead.Count > 0; }
    }

    // assembly read from disk
    private void ReadAssemblies()
    {
        // All assemblies are read before any of their types, so each type pass can see every
        // assembly. An exception ends both passes without being reported, and the finally block
        // still marks the read finished.
        try
        {
            if (_assembliesToRead == null || _assembliesToRead.Count == 0)
            {
                return;
            }

            foreach (var assembly in _assembliesToRead)
            {
                assembly.ReadAssembly();
            }
            foreach (var assembly in _assembliesToRead)
            {
                assembly.ReadTypes();
            }
            return;
        }
        catch (Exception)
        {
            return;
        }
        finally
        {
            _readFinished = true;
        }
    }
}
