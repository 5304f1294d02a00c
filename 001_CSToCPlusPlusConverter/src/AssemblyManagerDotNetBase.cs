/*
 * Adds to the base assembly tables a third namespace index, for full namespaces, built and
 * searched the same way as the namespace and nested namespace tables. Both constructors only pass
 * their arguments through to the base class.
 */
using System.Collections.Generic;
using Mono.Cecil;
namespace CSharpToCPlusPlus;


internal abstract class AssemblyManagerDotNetBase : AssemblyManagerBase
{
    private readonly Dictionary<string, List<string>> _fullNamespaces = new Dictionary<string, List<string>>();

    private readonly HashSet<string> _fullNamespaceSet = new HashSet<string>();

    protected AssemblyManagerDotNetBase(string name) : base(name)
    {
    }

    protected AssemblyManagerDotNetBase(string path, bool isUserAssembly, out bool isValid, ref string error) : base(path, isUserAssembly, out isValid, ref error)
    {
    }

    public void AddFullNamespace(string nameSpace, string key)
    {
        // first time seeing this key append otherwise create
        if (_fullNamespaces.TryGetValue(key, out var list))
        {
            list.Add(nameSpace);
        }
        else
        {
            _fullNamespaces.Add(key, new List<string>() { nameSpace });
        }
        // The list may hold a namespace more than once under a key, while the set holds each
        // namespace once.
        _fullNamespaceSet.Add(nameSpace);
    }

    public bool ContainsFullNamespace(string nameSpace)
    {
        return _fullNamespaceSet.Contains(nameSpace);
    }

    public bool HasFullNamespace(string name, string key)
    {
        // Returns true at the first candidate under key that equals name or that name starts with,
        // as StartsWithName judges; an unknown key gives false.
        if (_fullNamespaces.TryGetValue(key, out var list))
        {
            foreach (var ns in list)
            {
                // exact match
                if (name == ns)
                {
                    return true;
                }
                // partial match
                if (ExtensionMethods.StartsWithName(name, ns))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
