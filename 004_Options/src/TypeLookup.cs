internal abstract class TypeLookup : TypeLookupBase {
    /// <summary>
    /// Source contexts only. No caching is done, so every call walks the contexts.
    /// </summary>
    public bool SourceHasMethod(string name, int position) {
        foreach (LookupContext context in sourceContexts.Contexts) {
            if (context.HasMethod(name, position))
                return true;
        }
        return false;
    }
    public bool AssemblyHasMethod(string name, int position) {
        foreach (LookupContext context in assemblyContexts.Contexts) {
            if (context.HasMethod(name, position))
                return true;
        }
        return false;
    }
    /// <summary>Determines whether the given namespace is an existing namespace based on the referenced assemblies and the semantic model.</summary>
    public bool IsNamespace(string name) {
        string simpleName = TypeNameHelper.GetSimpleName(name);
        foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
            if (assemblyContext.MatchesNamespace(name, simpleName))
                return true;
        }
        foreach (LookupContext sourceContext in sourceContexts.Contexts) {
            if (sourceContext.MatchesNamespace(name, simpleName))
                return true;
        }
        return false;
    }
    /// <summary>Determines whether the given type is an existing type based on the semantic model.</summary>
    public bool IsSourceDefinedType(string name) {
        foreach (LookupContext context in sourceContexts.Contexts) {
            if (context.DefinesType(name))
                return true;
        }
        return false;
    }
    /// <summary>Determines whether the given type is an existing type based on the referenced assemblies.</summary>
    public bool IsAssemblyDefinedType(string name) {
        foreach (LookupContext context in assemblyContexts.Contexts) {
            if (context.DefinesType(name))
                return true;
        }
        return false;
    }
}
