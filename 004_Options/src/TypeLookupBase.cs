/// <summary>
/// Answers name questions (is this a type, a namespace, a resolvable name, what is its full name,
/// members, signatures, base types) by asking two ordered collections of LookupContext objects, one
/// for source contexts and one for assembly contexts, and returning the first context's positive
/// answer. Most queries go through the contexts in collection order and stop at the first hit; some
/// try assemblies first and others try sources first, so the order of each loop decides which
/// origin wins when both can answer. The type, namespace, full-name and name queries memoize their
/// results in dictionaries keyed only by the name string, and several of them also write into the
/// other caches so that a later query of a different kind can be answered without a search. The
/// caches are not tied to the context collections, so after contexts are added or replaced,
/// ClearCaches has to be called before cached answers reflect the change.
/// </summary>
internal abstract class TypeLookupBase {
    /// <summary>
    /// Empties every memo dictionary so that names answered before the contexts changed are
    /// searched again; the context collections themselves are left as they are.
    /// </summary>
    public void ClearCaches() {
        typeCache.Clear();
        sourceTypeCache.Clear();
        assemblyTypeCache.Clear();
        namespaceCache.Clear();
        sourceNamespaceCache.Clear();
        assemblyNamespaceCache.Clear();
        fullNameCache.Clear();
        sourceFullNameCache.Clear();
        assemblyFullNameCache.Clear();
        sourceNameCache.Clear();
        assemblyNameCache.Clear();
    }
    public AssemblyContextCollection AssemblyContexts => assemblyContexts;
    public SourceContextCollection SourceContexts => sourceContexts;
    /// <summary>
    /// Replaces the assembly collection with a new empty one, which is why assemblyContexts is not
    /// readonly; source contexts are kept, and cached answers stay in place until ClearCaches runs.
    /// </summary>
    public void ResetAssemblyContexts()
    {
        assemblyContexts = new AssemblyContextCollection();
    }
    /// <summary>
    /// The context's IsSource flag alone picks the target collection, and the returned value is
    /// whatever that collection's Add reports.
    /// </summary>
    public bool AddContext(LookupContext context) {
        if (context.IsSource)
            return sourceContexts.Add(context);
        else
            return assemblyContexts.Add(context);
    }
    /// <summary>
    /// The first source context whose TryGetNames succeeds supplies the list and later contexts are
    /// not asked; TryGetAssemblyNames below follows the same rule over the assembly contexts.
    /// </summary>
    public bool TryGetSourceNames(string name, int position, out System.Collections.Generic.List<string> names) {
        foreach (LookupContext context in sourceContexts.Contexts) {
            if (context.TryGetNames(name, position, out names))
                return true;
        }
        // Set here because with an empty collection the loop never assigns names, and any list
        // written by a failed context call is replaced by null, so callers must check the return
        // value before using the list.
        names = null;
        return false;
    }
    public bool TryGetAssemblyNames(string name, int position, out System.Collections.Generic.List<string> names) {
        foreach (LookupContext context in assemblyContexts.Contexts) {
            if (context.TryGetNames(name, position, out names))
                return true;
        }
        names = null;
        return false;
    }
    /// <summary>
    /// Returns the first non-null entry from the source contexts' FindDeclaredType, or null when
    /// none has it; FindSourceType and FindAssemblyType below use the same first-hit rule with
    /// FindType.
    /// </summary>
    public TypeEntry FindDeclaredSourceType(string name, int position) {
        foreach (LookupContext context in sourceContexts.Contexts) {
            TypeEntry entry = context.FindDeclaredType(name, position);
            if (entry != null)
                return entry;
        }
        return null;
    }
    public TypeEntry FindSourceType(string name, int position) {
        foreach (LookupContext context in sourceContexts.Contexts) {
            TypeEntry entry = context.FindType(name, position);
            if (entry != null)
                return entry;
        }
        return null;
    }
    public TypeEntry FindAssemblyType(string name, int position) {
        foreach (LookupContext context in assemblyContexts.Contexts) {
            TypeEntry entry = context.FindType(name, position);
            if (entry != null)
                return entry;
        }
        return null;
    }
    /// <summary>
    /// The cache key is the name only, so position reaches the contexts only on a miss, and the
    /// first answer for a name is reused for every later position. Assembly contexts are tried
    /// before source contexts, so an assembly resolution wins when both can resolve the name.
    /// </summary>
    public string ResolveFullName(string name, int position) {
        string cached;
        if (fullNameCache.TryGetValue(name, out cached))
            return cached;
        else {
            foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
                string assemblyName = assemblyContext.ResolveFullName(name, position);
                // An empty result means this context could not resolve the name and the search
                // moves on; a non-empty result is cached and returned at once.
                if (assemblyName.Length > 0) {
                    fullNameCache.Add(name, assemblyName);
                    return assemblyName;
                }
            }
            foreach (LookupContext sourceContext in sourceContexts.Contexts) {
                string sourceName = sourceContext.ResolveFullName(name, position);
                if (sourceName.Length > 0) {
                    fullNameCache.Add(name, sourceName);
                    return sourceName;
                }
            }
        }
        // Misses are cached as the empty string, so a name that failed once returns "" from the
        // cache without asking any context again. For example, ResolveFullName("Foo", 10) with no
        // match stores "Foo" -> "" and returns "".
        fullNameCache.Add(name, "");
        return "";
    }
    /// <summary>
    /// Same memo pattern as ResolveFullName but limited to source contexts with its own cache, so a
    /// source-only miss never changes the combined or assembly answers; ResolveAssemblyFullName
    /// below mirrors it for assemblies.
    /// </summary>
    public string ResolveSourceFullName(string name, int position) {
        string cached;
        if (sourceFullNameCache.TryGetValue(name, out cached))
            return cached;
        else {
            foreach (LookupContext context in sourceContexts.Contexts) {
                string fullName = context.ResolveFullName(name, position);
                if (fullName.Length > 0) {
                    sourceFullNameCache.Add(name, fullName);
                    return fullName;
                }
            }
        }
        sourceFullNameCache.Add(name, "");
        return "";
    }
    public string ResolveAssemblyFullName(string name, int position) {
        string cached;
        if (assemblyFullNameCache.TryGetValue(name, out cached))
            return cached;
        else {
            foreach (LookupContext context in assemblyContexts.Contexts) {
                string fullName = context.ResolveFullName(name, position);
                if (fullName.Length > 0) {
                    assemblyFullNameCache.Add(name, fullName);
                    return fullName;
                }
            }
        }
        assemblyFullNameCache.Add(name, "");
        return "";
    }
    /// <summary>
    /// Overload that discards the resolved name; IsAssemblyName below does the same.
    /// </summary>
    public bool IsSourceName(string name, int position) {
        string resolvedName;
        return IsSourceName(name, position, out resolvedName);
    }
    public bool IsAssemblyName(string name, int position) {
        string resolvedName;
        return IsAssemblyName(name, position, out resolvedName);
    }
    /// <summary>
    /// On a cache hit resolvedName is the key that hit (the name or its alias), not the form a
    /// context resolved it to, because the cache stores only a bool.
    /// </summary>
    public bool IsSourceName(string name, int position, out string resolvedName) {
        bool cached;
        if (sourceNameCache.TryGetValue(name, out cached)) {
            resolvedName = name;
            return cached;
        }
        else {
            // When NameAliases gives a non-empty alias, the alias is looked up in the cache and,
            // on a miss, replaces name for both the context search and the keys stored below. For
            // example, if name has alias A and A is not cached, the contexts are asked about A,
            // and A rather than the original name is cached as true or false.
            string alias = NameAliases.GetAlias(name);
            if (alias.Length > 0) {
                if (sourceNameCache.TryGetValue(alias, out cached)) {
                    resolvedName = alias;
                    return cached;
                }
                else
                    name = alias;
            }
            foreach (LookupContext context in sourceContexts.Contexts) {
                if (context.TryResolveName(name, position, out resolvedName)) {
                    // name was just confirmed absent, so this Add cannot collide; resolvedName may
                    // equal name or may have been cached earlier, and Dictionary.Add throws on a
                    // duplicate key, hence the ContainsKey guard.
                    sourceNameCache.Add(name, true);
                    if (!sourceNameCache.ContainsKey(resolvedName))
                        sourceNameCache.Add(resolvedName, true);
                    return true;
                }
            }
        }
        // The negative answer is stored under the name actually searched, which is the alias when
        // one replaced it, and resolvedName is "" on failure.
        sourceNameCache.Add(name, false);
        resolvedName = "";
        return false;
    }
    /// <summary>
    /// Same as IsSourceName over the assembly contexts but without alias substitution; the resolved
    /// form is also cached as true so that a later query using it is answered from the cache.
    /// </summary>
    public bool IsAssemblyName(string name, int position, out string resolvedName) {
        bool cached;
        if (assemblyNameCache.TryGetValue(name, out cached)) {
            resolvedName = name;
            return cached;
        }
        else {
            foreach (LookupContext context in assemblyContexts.Contexts) {
                if (context.TryResolveName(name, position, out resolvedName)) {
                    assemblyNameCache.Add(name, true);
                    if (!assemblyNameCache.ContainsKey(resolvedName))
                        assemblyNameCache.Add(resolvedName, true);
                    return true;
                }
            }
        }
        assemblyNameCache.Add(name, false);
        resolvedName = "";
        return false;
    }
    /// <summary>
    /// The first source context that supplies signatures wins, with null and false otherwise;
    /// TryGetAssemblySignatures below does the same over the assembly contexts.
    /// </summary>
    public bool TryGetSourceSignatures(string name, int position, out System.Collections.Generic.List<MethodSignature> signatures) {
        foreach (LookupContext context in sourceContexts.Contexts) {
            if (context.TryGetSignatures(name, position, out signatures))
                return true;
        }
        signatures = null;
        return false;
    }
    public bool TryGetAssemblySignatures(string name, int position, out System.Collections.Generic.List<MethodSignature> signatures) {
        foreach (LookupContext context in assemblyContexts.Contexts) {
            if (context.TryGetSignatures(name, position, out signatures))
                return true;
        }
        signatures = null;
        return false;
    }
    /// <summary>
    /// Asks assembly contexts and then source contexts, returning true on the first one that
    /// reports the member; nothing is cached, so every call queries the contexts.
    /// </summary>
    public bool HasMember(string typeName, string memberName, int position) {
        foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
            if (assemblyContext.HasMember(typeName, memberName, position))
                return true;
        }
        foreach (LookupContext sourceContext in sourceContexts.Contexts) {
            if (sourceContext.HasMember(typeName, memberName, position))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the first non-null list, assembly contexts before source contexts, or null when none
    /// has one; an empty list still counts as a hit because only null moves the search on.
    /// </summary>
    public System.Collections.Generic.List<MemberEntry> GetMembers(string typeName, string memberName, int position) {
        foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
            System.Collections.Generic.List<MemberEntry> assemblyMembers = assemblyContext.GetMembers(typeName, memberName, position);
            if (assemblyMembers != null)
                return assemblyMembers;
        }
        foreach (LookupContext sourceContext in sourceContexts.Contexts) {
            System.Collections.Generic.List<MemberEntry> sourceMembers = sourceContext.GetMembers(typeName, memberName, position);
            if (sourceMembers != null)
                return sourceMembers;
        }
        return null;
    }
    /// <summary>
    /// Like GetMembers but limited to one origin and keyed by type name alone;
    /// GetAssemblyTypeMembers below is the assembly counterpart.
    /// </summary>
    public System.Collections.Generic.List<MemberEntry> GetSourceTypeMembers(string name, int position) {
        foreach (LookupContext context in sourceContexts.Contexts) {
            System.Collections.Generic.List<MemberEntry> members = context.GetTypeMembers(name, position);
            if (members != null)
                return members;
        }
        return null;
    }
    public System.Collections.Generic.List<MemberEntry> GetAssemblyTypeMembers(string name, int position) {
        foreach (LookupContext context in assemblyContexts.Contexts) {
            System.Collections.Generic.List<MemberEntry> members = context.GetTypeMembers(name, position);
            if (members != null)
                return members;
        }
        return null;
    }
    /// <summary>
    /// Contexts match on both the full name and the simple name from TypeNameHelper.GetSimpleName.
    /// A positive answer is cached under the asked name in typeCache and under the context's
    /// matched name in the origin-specific cache, so a later IsAssemblyType or IsSourceType call
    /// with the matched name is answered from the cache.
    /// </summary>
    public bool IsType(string name) {
        bool cached;
        if (typeCache.TryGetValue(name, out cached))
            return cached;
        else {
            string simpleName = TypeNameHelper.GetSimpleName(name);
            foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
                string assemblyMatch;
                if (assemblyContext.TryMatchType(name, simpleName, out assemblyMatch)) {
                    typeCache.Add(name, true);
                    // Assembly contexts are checked first, so a name that both origins match is
                    // recorded only in assemblyTypeCache.
                    if (!assemblyTypeCache.ContainsKey(assemblyMatch))
                        assemblyTypeCache.Add(assemblyMatch, true);
                    return true;
                }
            }
            foreach (LookupContext sourceContext in sourceContexts.Contexts) {
                string sourceMatch;
                if (sourceContext.TryMatchType(name, simpleName, out sourceMatch)) {
                    typeCache.Add(name, true);
                    if (!sourceTypeCache.ContainsKey(sourceMatch))
                        sourceTypeCache.Add(sourceMatch, true);
                    return true;
                }
            }
        }
        // A negative answer goes only into typeCache; the origin-specific caches are not touched
        // by a miss here.
        typeCache.Add(name, false);
        return false;
    }
    /// <summary>Determines whether the given type is an existing type based on the referenced assemblies.</summary>
    public bool IsAssemblyMappedType(string name) {
        // A cached false in typeCache means no context of either origin matched, so no assembly
        // can either; a cached true in typeCache alone is not enough, since it may come from a
        // source context, which is why assemblyTypeCache is checked next.
        bool cached;
        if (typeCache.TryGetValue(name, out cached) && !cached)
            return false;
        else if (assemblyTypeCache.TryGetValue(name, out cached) && cached)
            return true;
        else {
            string simpleName = TypeNameHelper.GetSimpleName(name);
            foreach (LookupContext context in assemblyContexts.Contexts) {
                string match;
                if (context.TryMatchType(name, simpleName, out match)) {
                    // typeCache may already hold name from IsSourceType or IsAssemblyType, and Add
                    // would throw on a duplicate, hence the guard.
                    if (!typeCache.ContainsKey(name))
                        typeCache.Add(name, true);
                    if (!assemblyTypeCache.ContainsKey(match))
                        assemblyTypeCache.Add(match, true);
                    return true;
                }
            }
        }
        // Misses are not cached here, so a name that fails is searched again on every call.
        return false;
    }
    /// <summary>Determines whether the given type is an existing type based on the semantic model.</summary>
    public bool IsSourceType(string name) {
        // Uses HasType with the exact name rather than TryMatchType, so no simple-name matching
        // happens here. A positive answer is mirrored into typeCache, while a negative one stays
        // only in sourceTypeCache because an assembly may still define the name.
        bool cached;
        if (sourceTypeCache.TryGetValue(name, out cached))
            return cached;
        else {
            foreach (LookupContext context in sourceContexts.Contexts) {
                if (context.HasType(name)) {
                    sourceTypeCache.Add(name, true);
                    if (!typeCache.ContainsKey(name))
                        typeCache.Add(name, true);
                    return true;
                }
            }
        }
        sourceTypeCache.Add(name, false);
        return false;
    }
    /// <summary>Determines whether the given type is an existing type based on the referenced assemblies.</summary>
    public bool IsAssemblyType(string name) {
        // Assembly counterpart of IsSourceType with the same caching rules over assemblyTypeCache.
        bool cached;
        if (assemblyTypeCache.TryGetValue(name, out cached))
            return cached;
        else {
            foreach (LookupContext context in assemblyContexts.Contexts) {
                if (context.HasType(name)) {
                    assemblyTypeCache.Add(name, true);
                    if (!typeCache.ContainsKey(name))
                        typeCache.Add(name, true);
                    return true;
                }
            }
        }
        assemblyTypeCache.Add(name, false);
        return false;
    }
    /// <summary>
    /// True only when name contains a dot and the part of the stripped name before its last dot is
    /// a type according to IsType. For example, "Outer.Inner", if StripTypeDecorations leaves it
    /// unchanged, gives qualifier "Outer" and the result of IsType("Outer").
    /// </summary>
    public bool HasTypeQualifier(string name) {
        if (name.IndexOf('.') == -1)
            return false;

        string strippedName = TypeNameHelper.StripTypeDecorations(name, -1, StripOptions.None).Trim();
        if (strippedName.Length == 0)
            return false;

        // If stripping shortened the name, the character of the original at the stripped length
        // must be |, & or ^; any other character there gives false.
        if (strippedName.Length < name.Length) {
            int strippedLength = strippedName.Length;
            char next = TextHelper.GetCharAt(name, strippedLength);
            if (next != '|' && next != '&' && next != '^')          // This is for case: A & B   or  A | B   or  A ^ B
                return false;
        }

        // The stripped form may have lost the dot that the first check found, so it is checked
        // again.
        int lastDot = strippedName.LastIndexOf('.');
        if (lastDot == -1)
            return false;

        string qualifier = strippedName.Substring(0, lastDot);
        if (IsType(qualifier))
            return true;

        return false;
    }
    public bool IsNamespaceName(string name) {
        // Namespace counterpart of IsType: positives are cached under the asked name and under the
        // context's matched name in the origin-specific cache, assemblies before sources, and
        // misses only in namespaceCache.
        bool cached;
        if (namespaceCache.TryGetValue(name, out cached))
            return cached;
        else {
            string simpleName = TypeNameHelper.GetSimpleName(name);
            foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
                string assemblyMatch;
                if (assemblyContext.TryMatchNamespace(name, simpleName, out assemblyMatch)) {
                    namespaceCache.Add(name, true);
                    if (!assemblyNamespaceCache.ContainsKey(assemblyMatch))
                        assemblyNamespaceCache.Add(assemblyMatch, true);
                    return true;
                }
            }
            foreach (LookupContext sourceContext in sourceContexts.Contexts) {
                string sourceMatch;
                if (sourceContext.TryMatchNamespace(name, simpleName, out sourceMatch)) {
                    namespaceCache.Add(name, true);
                    if (!sourceNamespaceCache.ContainsKey(sourceMatch))
                        sourceNamespaceCache.Add(sourceMatch, true);
                    return true;
                }
            }
        }
        namespaceCache.Add(name, false);
        return false;
    }
    /// <summary>
    /// Source namespace check with HasNamespace on the exact name, cached by name alone; a positive
    /// answer is mirrored into namespaceCache. IsAssemblyNamespaceName below is the assembly
    /// counterpart.
    /// </summary>
    public bool IsSourceNamespaceName(string name, int position) {
        bool cached;
        if (sourceNamespaceCache.TryGetValue(name, out cached))
            return cached;
        else {
            foreach (LookupContext context in sourceContexts.Contexts) {
                if (context.HasNamespace(name)) {
                    sourceNamespaceCache.Add(name, true);
                    if (!namespaceCache.ContainsKey(name))
                        namespaceCache.Add(name, true);
                    return true;
                }
            }
        }
        sourceNamespaceCache.Add(name, false);
        return false;
    }
    public bool IsAssemblyNamespaceName(string name, int position) {
        bool cached;
        if (assemblyNamespaceCache.TryGetValue(name, out cached))
            return cached;
        else {
            foreach (LookupContext context in assemblyContexts.Contexts) {
                if (context.HasNamespace(name)) {
                    assemblyNamespaceCache.Add(name, true);
                    if (!namespaceCache.ContainsKey(name))
                        namespaceCache.Add(name, true);
                    return true;
                }
            }
        }
        assemblyNamespaceCache.Add(name, false);
        return false;
    }
    /// <summary>
    /// Consults only the assembly contexts and returns the first non-null set, or null when none
    /// has one.
    /// </summary>
    public System.Collections.Generic.HashSet<TypeReferenceEntry> GetReferencedTypes(string name, int position) {
        foreach (LookupContext context in assemblyContexts.Contexts) {
            System.Collections.Generic.HashSet<TypeReferenceEntry> types = context.GetReferencedTypes(name, position);
            if (types != null)
                return types;
        }
        return null;
    }
    /// <summary>
    /// Assembly contexts first, then source contexts; the first positive answer wins and nothing is
    /// cached.
    /// </summary>
    public bool HasMemberOfType(string name, int position, string typeName) {
        foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
            if (assemblyContext.HasMemberOfType(name, position, typeName))
                return true;
        }
        foreach (LookupContext sourceContext in sourceContexts.Contexts) {
            if (sourceContext.HasMemberOfType(name, position, typeName))
                return true;
        }
        return false;
    }
    public GenericParameterMapping MapGenericParameter(Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> baseParameters, Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> derivedParameters, string name, string nameStart, string nameEnd) {
        // The derived list is searched first, and the base list only when the derived search found
        // neither index, so at most one side of the mapping holds indexes and -1 marks every
        // unmatched slot. The bool from FindGenericParameter is not used; the out indexes carry
        // the outcome.
        int derivedIndex, derivedArgumentIndex;									// Given a base/derived generic parameter name, returns the derived/base parameter name it corresponds to.
        FindGenericParameter(derivedParameters, name, nameStart, nameEnd, out derivedIndex, out derivedArgumentIndex);       // For example, if the base has:  TBase1 TBase2 and the derived has: DerivedT1 DerivedT2 DerivedT3,
        int baseIndex = -1;                                      //  and name = "TBase2", nameStart = "IList<" nameEnd = ">", then that name is for the second generic type or method.
        int baseArgumentIndex = -1;									//	If name = "IList<TBase1>" and the derived is an IntList, then the name is the first generic type of the derived class.
        if (derivedIndex == -1 && derivedArgumentIndex == -1)					//  Otherwise, there is no corresponding generic type.  If the name is "IList<TBase2>" and the derived C# class is e.g., IntList<T>.
            FindGenericParameter(baseParameters, name, nameStart, nameEnd, out baseIndex, out baseArgumentIndex);
        return new GenericParameterMapping(derivedIndex, derivedArgumentIndex, baseIndex, baseArgumentIndex);		//  The letters could be swapped around, so derived has, TDerived1 TDerived2 TDerived3 and base has B1 B2
    }
    private bool FindGenericParameter(Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> parameters, string name, string nameStart, string nameEnd, out int parameterIndex, out int argumentIndex) {
        // Both outputs start at -1, so a null list or a list with no match returns false with both
        // still -1.
        parameterIndex = -1;
        argumentIndex = -1;
        if (parameters == null)
            return false;
        // Parameters are scanned in index order and the first match wins. For example, with
        // parameters [T, U], name "U" and an empty nameStart, if U reports IsGenericParameter,
        // then i = 1 sets parameterIndex to 1.
        for (int i = 0; i < parameters.Count; i++) {
            if (parameters[i].IsGenericParameter && nameStart.Length == 0 && name == parameters[i].Name) {
                parameterIndex = i;
                return true;
            }
            if (parameters[i].ContainsGenericParameter) {
                if (nameStart.Length > 0) {
                    // The type arguments of nameStart are parsed again for each parameter and
                    // compared only with that parameter's name; a match records argumentIndex
                    // rather than parameterIndex.
                    foreach (string argument in GenericNameParser.GetTypeArguments(nameStart)) {
                        if (argument == parameters[i].Name) {
                            argumentIndex = i;
                            return true;
                        }
                    }
                }
                else if (nameEnd.Length > 0 && name == parameters[i].Name) {
                    parameterIndex = i;
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>Determines whether the type has the specified base type.</summary>
    public bool HasBaseType(string name, out bool isInterface) {
        // isInterface starts false so that it has a value on the early returns; after the context
        // loops it holds whatever the last context called assigned.
        isInterface = false;

        string typeName, namespaceName;
        bool isValid, isGenericParameter;
        // Split may rewrite name through ref, and the contexts receive that rewritten name along
        // with the type and namespace parts.
        QualifiedNameParser.Split(ref name, out typeName, out namespaceName, out isValid, out isGenericParameter);

        if (!isValid || typeName.Length == 0) {
            return false;
        }

        // A generic type parameter is rejected before any context is asked.
        if (isGenericParameter)
            return false;								// Is generic type parameter

        // These start as null and are passed by ref through every context in turn, so whatever an
        // earlier context stores is seen by later ones.
        string resolvedName = null;
        string resolvedNamespace = null;
        string resolvedFullName = null;
        foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
            if (assemblyContext.HasBaseType(name, namespaceName, ref resolvedName, ref resolvedNamespace, ref resolvedFullName, typeName, out isInterface))
                return true;
        }
        foreach (LookupContext sourceContext in sourceContexts.Contexts) {
            if (sourceContext.HasBaseType(name, namespaceName, ref resolvedName, ref resolvedNamespace, ref resolvedFullName, typeName, out isInterface))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Source contexts are asked before assembly contexts, the reverse of HasMember; nothing is
    /// cached.
    /// </summary>
    public bool HasOverride(string typeName, string memberName, string signature, int position) {
        foreach (LookupContext sourceContext in sourceContexts.Contexts) {
            if (sourceContext.HasOverride(typeName, memberName, signature, position))
                return true;
        }

        foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
            if (assemblyContext.HasOverride(typeName, memberName, signature, position))
                return true;
        }

        return false;
    }

    public bool TryFindBaseMember(string name, out string declaringType, out string memberName, out string signature) {
        // Outputs start empty so that an invalid name or an empty set of contexts returns false
        // with empty strings; after failed context calls they hold what the last context assigned.
        declaringType = "";
        memberName = "";
        signature = "";

        string typeName, namespaceName;
        bool isValid, isGenericParameter;
        // Unlike HasBaseType, a generic parameter is not rejected here; the flag is forwarded to
        // each context instead.
        QualifiedNameParser.Split(ref name, out typeName, out namespaceName, out isValid, out isGenericParameter);

        if (!isValid || typeName.Length == 0) {
            return false;
        }

        string resolvedName = null;
        string resolvedNamespace = null;
        string resolvedFullName = null;
        // Source contexts are searched before assembly contexts, sharing the resolved values
        // through ref as in HasBaseType.
        foreach (LookupContext sourceContext in sourceContexts.Contexts) {
            if (sourceContext.TryFindBaseMember(name, namespaceName, ref resolvedName, ref resolvedNamespace, ref resolvedFullName, typeName, out declaringType, out memberName, out signature, isGenericParameter))
                return true;
        }
        foreach (LookupContext assemblyContext in assemblyContexts.Contexts) {
            if (assemblyContext.TryFindBaseMember(name, namespaceName, ref resolvedName, ref resolvedNamespace, ref resolvedFullName, typeName, out declaringType, out memberName, out signature, isGenericParameter))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Not readonly because ResetAssemblyContexts replaces this collection, while sourceContexts is
    /// only ever added to.
    /// </summary>
    protected AssemblyContextCollection assemblyContexts = new AssemblyContextCollection();
    protected readonly SourceContextCollection sourceContexts = new SourceContextCollection();

    /// <summary>
    /// Combined answer for either origin, keyed by names asked to IsType plus names confirmed by
    /// IsSourceType, IsAssemblyType and IsAssemblyMappedType.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, bool> typeCache = new System.Collections.Generic.Dictionary<string, bool>();
    /// <summary>
    /// The origin-specific type caches hold names asked directly and the matched names recorded by
    /// IsType and IsAssemblyMappedType.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, bool> sourceTypeCache = new System.Collections.Generic.Dictionary<string, bool>();
    private readonly System.Collections.Generic.Dictionary<string, bool> assemblyTypeCache = new System.Collections.Generic.Dictionary<string, bool>();
    /// <summary>
    /// The namespace caches follow the same split as the type caches, filled by IsNamespaceName and
    /// the origin-specific namespace checks.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, bool> namespaceCache = new System.Collections.Generic.Dictionary<string, bool>();
    private readonly System.Collections.Generic.Dictionary<string, bool> sourceNamespaceCache = new System.Collections.Generic.Dictionary<string, bool>();
    private readonly System.Collections.Generic.Dictionary<string, bool> assemblyNamespaceCache = new System.Collections.Generic.Dictionary<string, bool>();
    /// <summary>
    /// The full-name caches map a name to its resolved full name, with "" recording a name that no
    /// context could resolve.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, string> fullNameCache = new System.Collections.Generic.Dictionary<string, string>();
    private readonly System.Collections.Generic.Dictionary<string, string> sourceFullNameCache = new System.Collections.Generic.Dictionary<string, string>();
    private readonly System.Collections.Generic.Dictionary<string, string> assemblyFullNameCache = new System.Collections.Generic.Dictionary<string, string>();
    /// <summary>
    /// The name caches store only whether a name resolved, keyed by the searched name (the alias
    /// when one was used) and by the resolved form.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, bool> sourceNameCache = new System.Collections.Generic.Dictionary<string, bool>();
    private readonly System.Collections.Generic.Dictionary<string, bool> assemblyNameCache = new System.Collections.Generic.Dictionary<string, bool>();
}
