/*
 * Indexes the public types and members of one .NET assembly, read through Mono.Cecil, so the
 * converter can resolve names against it. An instance is built either from a system assembly name,
 * which is opened later by Load, or from a file path, which is opened at once. ExtractTypes must
 * run before ExtractMembers: it fills typesByShortName and typesByKey through AddType, and
 * ExtractMembers skips any type that FindTypeExact cannot find there. The abstract OnTypeFound and
 * OnTypeMembers hooks let subclasses fill the member, static, extension, scoped and alias tables
 * through the protected Add methods. The public Find, Has, Get and Import methods then read those
 * tables by short name, scope or exact key, and use NameMatcher to choose among candidates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
namespace CSharpToCPlusPlus;

/// <summary>
/// Base for assembly readers; subclasses decide what counts as a member and feed it back through
/// AddMember, AddScopedMember, AddExtensionMember, AddStaticMember and AddTypeAlias.
/// </summary>
internal abstract class AssemblyReference
{
    /// <summary>
    /// Set only by Load, and only for system assemblies, so IsLoaded stays false for an instance
    /// built from a file path even when that load succeeded.
    /// </summary>
    private bool loaded;
    /// <summary>
    /// Set at the end of ExtractTypes for system assemblies only; a cancelled run returns before
    /// this point and leaves it false.
    /// </summary>
    private bool typesExtracted;
    private readonly string assemblyName;
    protected readonly bool isSystemAssembly;
    protected readonly bool useAlternateNames;
    /// <summary>
    /// Short type name to every type registered under it; several full names or generic arities can
    /// share one short name, and FindTypeCore picks among them with NameMatcher.
    /// </summary>
    private readonly Dictionary<string, List<ReferencedType>> typesByShortName = new Dictionary<string, List<ReferencedType>>();
    /// <summary>
    /// Only this index and secondaryNameIndex follow App.IgnoreCase; every other dictionary in the
    /// class uses the default case-sensitive string comparer.
    /// </summary>
    protected readonly Dictionary<string, List<ReferencedMember>> primaryNameIndex;
    protected readonly Dictionary<string, List<ReferencedMember>> secondaryNameIndex;
    /// <summary>
    /// Exact index keyed by the full name with the generic parameter count appended as text, so a
    /// full name such as "A.List" with one parameter becomes the key "A.List1".
    /// </summary>
    private readonly Dictionary<string, ReferencedType> typesByKey = new Dictionary<string, ReferencedType>();
    /// <summary>
    /// Module names grouped by scope for TryGetModuleName; moduleNames keeps the same names with no
    /// scope for the plain membership test in IsModuleName.
    /// </summary>
    private readonly Dictionary<string, List<string>> moduleNamesByScope = new Dictionary<string, List<string>>();
    private readonly HashSet<string> moduleNames = new HashSet<string>();
    /// <summary>
    /// Same pairing as the module tables: a per-scope list for matched lookup and a flat set for
    /// IsNestedTypeName.
    /// </summary>
    private readonly Dictionary<string, List<string>> nestedTypeNamesByScope = new Dictionary<string, List<string>>();
    private readonly HashSet<string> nestedTypeNames = new HashSet<string>();
    /// <summary>
    /// Indexer sets keyed by the declaring type's short name; each set in a list belongs to one
    /// full name and generic arity.
    /// </summary>
    private readonly Dictionary<string, List<IndexerSet>> indexerSetsByShortName = new Dictionary<string, List<IndexerSet>>();
    /// <summary>
    /// Per scope, named values keyed by NamedValue.Key; AddNamedValue keeps only the first value
    /// added for a key.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, NamedValue>> namedValuesByScope = new Dictionary<string, Dictionary<string, NamedValue>>();
    /// <summary>
    /// Members keyed by DeclaringTypeName, the table FindMember searches.
    /// </summary>
    protected readonly Dictionary<string, List<ReferencedMember>> membersByTypeName = new Dictionary<string, List<ReferencedMember>>();
    private readonly Dictionary<string, List<TypeAlias>> typeAliasesByShortName = new Dictionary<string, List<TypeAlias>>();
    private readonly HashSet<string> typeAliasNames = new HashSet<string>();
    /// <summary>
    /// The scoped, extension and static tables are keyed by a scope string, and
    /// ImportMatchingMembers reads all three for one scope.
    /// </summary>
    private readonly Dictionary<string, List<ReferencedMember>> scopedMembers = new Dictionary<string, List<ReferencedMember>>();
    private readonly Dictionary<string, List<ReferencedMember>> extensionMembers = new Dictionary<string, List<ReferencedMember>>();
    protected readonly Dictionary<string, List<ReferencedMember>> staticMembers = new Dictionary<string, List<ReferencedMember>>();
    public bool LoadFallbackUsed { get; private set; }
    protected AssemblyDefinition Assembly { get; private set; }
    /// <summary>
    /// Called once for each type ExtractTypes accepts, right after AddType has registered it.
    /// </summary>
    protected abstract void OnTypeFound(TypeDefinition type, string shortName, string fullName, int genericParameterCount);
    /// <summary>
    /// Called by ExtractMembers with the type already found by exact key; inherited is true only
    /// when the members come from an interface that an interface type lists.
    /// </summary>
    protected abstract void OnTypeMembers(TypeDefinition type, ReferencedType referencedType, string shortName, string fullName, Mono.Collections.Generic.Collection<GenericParameter> genericParameters, int genericParameterCount, bool inherited);
    /// <summary>
    /// System-assembly form: only the name is kept here, and Assembly stays null until Load is
    /// called.
    /// </summary>
    protected AssemblyReference(string name)
    {
        isSystemAssembly = true;
        assemblyName = name;
        // The comparer is fixed at construction, so changing App.IgnoreCase afterwards does not
        // affect these two indexes.
        if (App.IgnoreCase)
        {
            primaryNameIndex = new Dictionary<string, List<ReferencedMember>>(StringComparer.OrdinalIgnoreCase);
            secondaryNameIndex = new Dictionary<string, List<ReferencedMember>>(StringComparer.OrdinalIgnoreCase);
        }
        else
        {
            primaryNameIndex = new Dictionary<string, List<ReferencedMember>>();
            secondaryNameIndex = new Dictionary<string, List<ReferencedMember>>();
        }
    }
    /// <summary>
    /// File form: the assembly is loaded right away, and succeeded reports whether that worked; on
    /// failure the error text comes back through error and assemblyName stays null.
    /// </summary>
    protected AssemblyReference(string path, bool alternateNames, out bool succeeded, ref string error)
    {
        isSystemAssembly = false;
        if (App.IgnoreCase)
        {
            primaryNameIndex = new Dictionary<string, List<ReferencedMember>>(StringComparer.OrdinalIgnoreCase);
            secondaryNameIndex = new Dictionary<string, List<ReferencedMember>>(StringComparer.OrdinalIgnoreCase);
        }
        else
        {
            primaryNameIndex = new Dictionary<string, List<ReferencedMember>>();
            secondaryNameIndex = new Dictionary<string, List<ReferencedMember>>();
        }
        Assembly = CecilHelper.LoadAssemblyFromFile(path, ref error);
        // The assembly's own name replaces the path as assemblyName, and alternate names are
        // enabled only when the load worked.
        if (Assembly != null)
        {
            assemblyName = Assembly.Name.Name;
            useAlternateNames = alternateNames;
            succeeded = true;
        }
        else
            succeeded = false;
    }
    /// <summary>
    /// Does nothing for file-based instances, which loaded in the constructor; for system ones it
    /// records whether the loader had to fall back, and marks the instance loaded even if Assembly
    /// comes back null.
    /// </summary>
    public void Load(ref string error)
    {
        if (isSystemAssembly)
        {
            Assembly = CecilHelper.LoadAssemblyByName(assemblyName, out bool fallbackUsed, ref error);
            LoadFallbackUsed = fallbackUsed;
            loaded = true;
        }
    }
    public bool IsLoaded { get { return loaded; } }
    public bool IsSystemAssembly { get { return isSystemAssembly; } }
    public bool TypesExtracted { get { return typesExtracted; } }
    public string AssemblyName { get { return assemblyName; } }
    /// <summary>
    /// First pass: registers every accepted type by name, tells the subclass about it, and records
    /// it in the global type registry; an exception for one type skips only that type.
    /// </summary>
    public void ExtractTypes()
    {
        try
        {
            if (Assembly != null)
            {
                foreach (TypeDefinition type in CecilHelper.GetTypes(Assembly))
                {
                    // Cancelling stops the scan where it is, leaving the types seen so far
                    // registered and typesExtracted unset.
                    if (App.CancelRequested)
                        return;
                    // Non-public types are never indexed, so later lookups cannot find them.
                    if (type.IsNotPublic)
                        continue;
                    try
                    {
                        // For user assemblies only, types whose name starts with a character code
                        // above 122 ('z') are skipped; system assemblies are not filtered this
                        // way.
                        if (!isSystemAssembly && IsObfuscatedName(type.Name))
                            continue;
                        string shortName, fullName;
                        CecilHelper.GetNames(type, out shortName, out fullName);
                        // An empty full name from GetNames means the type cannot be named, so it
                        // is skipped before any table is touched.
                        if (fullName.Length == 0)
                            continue;
                        int genericParameterCount;
                        // A generic instance counts as arity 0 and only an open generic definition
                        // reports its parameter count; ExtractMembers and ExtractIndexersCore
                        // compute the count the same way so the exact keys line up.
                        if (type.IsGenericInstance)
                            genericParameterCount = 0;
                        else if (type.HasGenericParameters)
                            genericParameterCount = type.GenericParameters.Count;
                        else
                            genericParameterCount = 0;
                        // Enums are passed no interface list, so AddType records no interfaces for
                        // them.
                        AddType(type, fullName, shortName, genericParameterCount, type.BaseType, type.IsEnum ? null : CecilHelper.GetInterfaceList(type));
                        OnTypeFound(type, shortName, fullName, genericParameterCount);
                        string namespaceName, nameInNamespace;
                        TypeDefinition outermostType = CecilHelper.GetOutermostType(type);
                        // The namespace is taken from the outermost declaring type, because a
                        // nested type carries its namespace there; Substring skips the namespace
                        // plus one separator character, so a full name such as "A.B.Outer.Inner"
                        // with namespace "A.B" gives "Outer.Inner".
                        if (outermostType != null && outermostType.Namespace != null && outermostType.Namespace.Length > 0)
                        {
                            namespaceName = outermostType.Namespace;
                            nameInNamespace = fullName.Substring(namespaceName.Length + 1);
                        }
                        else
                        {
                            namespaceName = "";
                            nameInNamespace = fullName;
                        }
                        // Every accepted type is recorded globally under this assembly's name, and
                        // then added to either the system or the user type list depending on how
                        // the instance was built.
                        TypeRegistry.RegisterAssemblyType(namespaceName, nameInNamespace, assemblyName);
                        if (isSystemAssembly)
                            SystemTypes.Add(namespaceName, nameInNamespace, type.IsEnum);
                        else
                            UserTypes.Add(namespaceName, "", nameInNamespace, "", "", type.IsEnum, null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        // Reached after a normal finish or after a swallowed exception, but not after a cancel
        // return.
        if (isSystemAssembly)
            typesExtracted = true;
    }
    /// <summary>
    /// Second pass over the same types with the same filters, handing each one to OnTypeMembers so
    /// subclasses can index its members; it depends on ExtractTypes having already filled
    /// typesByKey.
    /// </summary>
    public void ExtractMembers()
    {
        try
        {
            if (Assembly != null)
            {
                foreach (TypeDefinition type in CecilHelper.GetTypes(Assembly))
                {
                    if (App.CancelRequested)
                        return;
                    if (type.IsNotPublic)
                        continue;
                    try
                    {
                        if (!isSystemAssembly && IsObfuscatedName(type.Name))
                            continue;
                        string shortName, fullName;
                        CecilHelper.GetNames(type, out shortName, out fullName);
                        if (fullName.Length == 0)
                            continue;
                        Mono.Collections.Generic.Collection<GenericParameter> genericParameters;
                        int genericParameterCount;
                        if (type.IsGenericInstance)
                        {
                            genericParameters = null;
                            genericParameterCount = 0;
                        }
                        else if (type.HasGenericParameters)
                        {
                            genericParameters = type.GenericParameters;
                            genericParameterCount = genericParameters.Count;
                        }
                        else
                        {
                            genericParameters = null;
                            genericParameterCount = 0;
                        }
                        // A type missing from the exact index, for example one whose base name
                        // could not be resolved in AddType, is skipped here and gets no members.
                        ReferencedType referencedType = FindTypeExact(fullName, genericParameterCount);
                        if (referencedType == null)
                            continue;
                        // When alternate names apply, the type is also registered under them, with
                        // no base type or interfaces, and its members are indexed under the
                        // alternate names first and then again under the usual names below.
                        if (useAlternateNames && CecilHelper.TryGetAlternateNames(type, shortName, fullName, out string alternateShortName, out string alternateFullName))
                        {
                            if (type.HasGenericParameters)
                            {
                                AddType(type, alternateFullName, alternateShortName, type.GenericParameters.Count, null, null);
                            }
                            else
                            {
                                AddType(type, alternateFullName, alternateShortName, 0, null, null);
                            }
                            OnTypeMembers(type, referencedType, alternateShortName, alternateFullName, genericParameters, genericParameterCount, false);
                        }
                        OnTypeMembers(type, referencedType, shortName, fullName, genericParameters, genericParameterCount, false);
                        // For an interface, members of each interface it lists are added under
                        // this interface's own names with inherited set to true, so lookups on the
                        // derived interface also find them.
                        if (type.IsInterface)
                        {
                            foreach (InterfaceImplementation implementation in CecilHelper.GetInterfaces(type))
                            {
                                try
                                {
                                    TypeDefinition interfaceType = CecilHelper.Resolve(implementation.InterfaceType);
                                    if (interfaceType != null)
                                        OnTypeMembers(interfaceType, referencedType, shortName, fullName, genericParameters, genericParameterCount, true);
                                }
                                catch { }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// True only for a single, unambiguous method match; an ambiguous result is reported as false
    /// even though FindMember may have returned a member.
    /// </summary>
    public bool HasMethod(string name, string qualifier, ref string resultPrefix, ref string resultType, ref string resultSuffix, string typeName)
    {
        ReferencedMember member = FindMember(name, MemberKind.Methods, qualifier, ref resultPrefix, ref resultType, ref resultSuffix, typeName, false, out bool ambiguous);
        // ambiguous holds the output of the last Matches call FindMember made, which is the
        // matching one when a member was found.
        if (ambiguous)
            return false;
        if (member != null)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Like HasMethod but for properties, and also reports whether the matched property is
    /// read-only; isReadOnly stays false whenever the result is false.
    /// </summary>
    public bool HasProperty(string name, string qualifier, ref string resultPrefix, ref string resultType, ref string resultSuffix, string typeName, out bool isReadOnly)
    {
        isReadOnly = false;
        ReferencedMember member = FindMember(name, MemberKind.Properties, qualifier, ref resultPrefix, ref resultType, ref resultSuffix, typeName, false, out bool ambiguous);
        if (ambiguous)
            return false;
        if (member != null)
        {
            isReadOnly = member.IsReadOnly;
            return true;
        }
        else
            return false;
    }
    /// <summary>
    /// Unlike HasMethod, ambiguity is ignored here; the first matching member that has a type
    /// decides, and with allowPointer a pointer type counts as a value-type member.
    /// </summary>
    public bool IsValueTypeMember(string name, string qualifier, string typeName, ref string resultPrefix, ref string resultType, ref string resultSuffix, bool allowPointer)
    {
        ReferencedMember member = FindMember(name, MemberKind.None, qualifier, ref resultPrefix, ref resultType, ref resultSuffix, typeName, allowPointer, out bool ambiguous);
        if (member != null && member.HasType)
        {
            if (allowPointer && member.Type.IsPointer)
                return true;
            else
                return member.Type.IsValueType;
        }
        return false;
    }
    /// <summary>
    /// Members accumulate per declaring type in the order the subclass adds them, and FindMember
    /// returns the first that matches, so that order decides ties.
    /// </summary>
    protected void AddMember(ReferencedMember member)
    {
        if (membersByTypeName.TryGetValue(member.DeclaringTypeName, out List<ReferencedMember> members))
            members.Add(member);
        else
            membersByTypeName.Add(member.DeclaringTypeName, new List<ReferencedMember>() { member });
    }
    protected void AddScopedMember(string scope, ReferencedMember member)
    {
        if (scopedMembers.TryGetValue(scope, out List<ReferencedMember> members))
            members.Add(member);
        else
            scopedMembers.Add(scope, new List<ReferencedMember>() { member });
    }
    /// <summary>
    /// The skip flag lets a caller compute the member and still leave it out; static members follow
    /// the same rule.
    /// </summary>
    protected void AddExtensionMember(string scope, ReferencedMember member, bool skip)
    {
        if (!skip)
        {
            if (extensionMembers.TryGetValue(scope, out List<ReferencedMember> members))
                members.Add(member);
            else
                extensionMembers.Add(scope, new List<ReferencedMember>() { member });
        }
    }
    protected void AddStaticMember(string scope, ReferencedMember member, bool skip)
    {
        if (!skip)
        {
            if (staticMembers.TryGetValue(scope, out List<ReferencedMember> members))
                members.Add(member);
            else
                staticMembers.Add(scope, new List<ReferencedMember>() { member });
        }
    }
    /// <summary>
    /// Returns true whenever the exact type exists, even if its interface list is null or empty.
    /// </summary>
    public bool TryGetInterfaceNames(string fullName, int genericParameterCount, out List<string> interfaceNames)
    {
        interfaceNames = null;
        ReferencedType type = FindTypeExact(fullName, genericParameterCount);
        if (type != null)
        {
            interfaceNames = type.InterfaceNames;
            return true;
        }
        return false;
    }
    /// <summary>
    /// As with interfaces, success means only that the type exists; the parameter list itself may
    /// be null.
    /// </summary>
    public bool TryGetTypeParameters(string fullName, int genericParameterCount, out List<TypeParameterInfo> typeParameters)
    {
        typeParameters = null;
        ReferencedType type = FindTypeExact(fullName, genericParameterCount);
        if (type != null)
        {
            typeParameters = type.TypeParameters;
            return true;
        }
        return false;
    }
    /// <summary>
    /// A second value with a key already present in the scope is ignored, so the first one added
    /// wins.
    /// </summary>
    public void AddNamedValue(string scope, NamedValue value)
    {
        if (!namedValuesByScope.ContainsKey(scope))
            namedValuesByScope.Add(scope, new Dictionary<string, NamedValue>());
        if (!namedValuesByScope[scope].ContainsKey(value.Key))
            namedValuesByScope[scope].Add(value.Key, value);
    }
    /// <summary>
    /// Builds a ReferencedType with a category, interfaces and base type, adds it under its short
    /// name, and then under its exact key.
    /// </summary>
    protected void AddType(TypeDefinition type, string fullName, string shortName, int genericParameterCount, TypeReference baseType, List<InterfaceImplementation> interfaces)
    {
        if (!typesByShortName.ContainsKey(shortName))
            typesByShortName.Add(shortName, new List<ReferencedType>());
        TypeCategory category;
        // Enum is tested before the value-type branch and delegate before class, so each type
        // lands in the most specific category; primitive value types and anything left over get
        // None.
        if (type.IsEnum)
            category = TypeCategory.EnumType;
        else if (type.IsValueType)
        {
            if (type.IsPrimitive)
                category = TypeCategory.None;
            else
                category = TypeCategory.DotNetStructType;
        }
        else if (type.IsInterface)
            category = TypeCategory.InterfaceType;
        else if (CecilHelper.IsDelegate(type, shortName))
            category = TypeCategory.DelegateType;
        else if (type.IsClass)
            category = TypeCategory.ClassType;
        else
            category = TypeCategory.None;
        ReferencedType referencedType = new ReferencedType(fullName, genericParameterCount, category);
        typesByShortName[shortName].Add(referencedType);
        // Each listed interface keeps its own arity: argument count for a closed generic,
        // parameter count for an open one, otherwise 0; interfaces with an empty full name are
        // dropped.
        if (interfaces != null && interfaces.Count > 0)
        {
            foreach (InterfaceImplementation implementation in interfaces)
            {
                int interfaceParameterCount;
                if (implementation.InterfaceType.IsGenericInstance)
                    interfaceParameterCount = ((GenericInstanceType)implementation.InterfaceType).GenericArguments.Count;
                else if (implementation.InterfaceType.HasGenericParameters)
                    interfaceParameterCount = implementation.InterfaceType.GenericParameters.Count;
                else
                    interfaceParameterCount = 0;
                CecilHelper.GetNames(implementation.InterfaceType, out string interfaceShortName, out string interfaceFullName);
                if (interfaceFullName.Length != 0)
                    referencedType.AddInterface(interfaceFullName, interfaceParameterCount);
            }
        }
        if (baseType != null)
        {
            int baseParameterCount;
            if (baseType.IsGenericInstance)
                baseParameterCount = ((GenericInstanceType)baseType).GenericArguments.Count;
            else if (baseType.HasGenericParameters)
                baseParameterCount = baseType.GenericParameters.Count;
            else
                baseParameterCount = 0;
            CecilHelper.GetNames(baseType, out string baseShortName, out string baseFullName);
            // Returning here leaves the type in the short-name index but never adds it to
            // typesByKey, so FindTypeExact and ExtractMembers will not see it.
            if (baseFullName.Length == 0)
                return;
            referencedType.SetBaseType(baseFullName, baseParameterCount);
        }
        // Duplicate keys keep the first type registered; the later one stays reachable only
        // through the short-name index.
        string key = fullName + genericParameterCount;
        if (!typesByKey.ContainsKey(key))
            typesByKey.Add(key, referencedType);
    }
    /// <summary>
    /// Looks the type up by short name plus NameMatcher, not by exact key, and returns null when
    /// none matches.
    /// </summary>
    public HashSet<AncestorType> GetAncestors(string name, int genericParameterCount)
    {
        ReferencedType type = FindTypeCore(name, genericParameterCount);
        if (type != null)
            return type.Ancestors;
        return null;
    }
    /// <summary>
    /// Builds the key the same way AddType does, so the full name and count must match exactly.
    /// </summary>
    public ReferencedType FindTypeExact(string fullName, int genericParameterCount)
    {
        string key = fullName + genericParameterCount.ToString();
        if (typesByKey.TryGetValue(key, out ReferencedType type))
            return type;
        return null;
    }
    /// <summary>
    /// The short name picks the candidate list; NameMatcher then chooses within it using the given
    /// name and arity, so a partly qualified name can still match.
    /// </summary>
    private ReferencedType FindTypeCore(string name, int genericParameterCount)
    {
        string key = NameHelper.GetShortName(name);
        if (typesByShortName.TryGetValue(key, out List<ReferencedType> types))
            return NameMatcher.FindMatch(name, genericParameterCount, types);
        return null;
    }
    public ReferencedType FindType(string name, int genericParameterCount)
    {
        return FindTypeCore(name, genericParameterCount);
    }
    public string GetTypeFullName(string name, int genericParameterCount)
    {
        ReferencedType type = FindTypeCore(name, genericParameterCount);
        if (type != null)
            return type.FullName;
        return "";
    }
    public bool HasType(string name, int genericParameterCount)
    {
        return FindTypeCore(name, genericParameterCount) != null;
    }
    public bool HasType(string name, int genericParameterCount, out string fullName)
    {
        ReferencedType type = FindTypeCore(name, genericParameterCount);
        if (type != null)
        {
            fullName = type.FullName;
            return true;
        }
        fullName = "";
        return false;
    }
    /// <summary>
    /// Compares ancestorName against each ancestor's full name with NameMatcher; an unknown type or
    /// one with no ancestor set gives false.
    /// </summary>
    public bool InheritsFrom(string name, int genericParameterCount, string ancestorName)
    {
        ReferencedType type = FindTypeCore(name, genericParameterCount);
        if (type != null)
        {
            if (type.Ancestors != null)
            {
                foreach (AncestorType ancestor in type.Ancestors)
                {
                    if (NameMatcher.NamesMatch(ancestorName, ancestor.FullName))
                        return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Uses the alternate names instead of the given ones when they apply, then collects indexers
    /// from the type and, for an interface, from each interface it lists, all under the same names.
    /// </summary>
    public void ExtractIndexers(TypeDefinition type, string shortName, string fullName)
    {
        if (useAlternateNames && CecilHelper.TryGetAlternateNames(type, shortName, fullName, out string alternateShortName, out string alternateFullName))
        {
            shortName = alternateShortName;
            fullName = alternateFullName;
        }
        ExtractIndexersCore(type, shortName, fullName);
        if (type.IsInterface)
        {
            foreach (InterfaceImplementation implementation in CecilHelper.GetInterfaces(type))
            {
                try
                {
                    TypeDefinition interfaceType = CecilHelper.Resolve(implementation.InterfaceType);
                    if (interfaceType != null)
                        ExtractIndexersCore(interfaceType, shortName, fullName);
                }
                catch { }
            }
        }
    }
    /// <summary>
    /// Only properties that take parameters and whose name is among the type's default member names
    /// count as indexers.
    /// </summary>
    private void ExtractIndexersCore(TypeDefinition type, string shortName, string fullName)
    {
        List<string> defaultMemberNames = CecilHelper.GetDefaultMemberNames(type);
        // A type with no default member names contributes no indexers at all.
        if (defaultMemberNames.Count > 0)
        {
            foreach (PropertyDefinition property in CecilHelper.GetProperties(type))
            {
                if (property.HasParameters && defaultMemberNames.Contains(property.Name))
                {
                    MethodDefinition accessor = CecilHelper.GetAccessor(property, out bool canRead, out bool canWrite);
                    if (accessor != null)
                    {
                        // The accessor must be public, family or family-or-assembly and not
                        // static; the others are left out.
                        if (accessor.IsPublic || accessor.IsFamily || accessor.IsFamilyOrAssembly)
                        {
                            if (!accessor.IsStatic)
                            {
                                int genericParameterCount;
                                if (type.IsGenericInstance)
                                    genericParameterCount = 0;
                                else if (type.HasGenericParameters)
                                    genericParameterCount = type.GenericParameters.Count;
                                else
                                    genericParameterCount = 0;
                                CecilHelper.SplitTypeName(property.PropertyType, out string typePrefix, out string typeName, out string typeSuffix);
                                string propertyTypeName;
                                // With App.IgnoreCase the core type name is mapped and the array
                                // suffix converted; otherwise the three parts are joined as Cecil
                                // split them.
                                if (App.IgnoreCase)
                                    propertyTypeName = typePrefix + TypeMapper.MapTypeName(typeName) + NameHelper.ConvertArraySuffix(typeSuffix);
                                else
                                    propertyTypeName = typePrefix + typeName + typeSuffix;
                                IndexerSet indexerSet = null;
                                // One IndexerSet per full name and arity is shared across calls,
                                // so indexers from a type and from its listed interfaces land in
                                // the same set.
                                if (!indexerSetsByShortName.TryGetValue(shortName, out List<IndexerSet> indexerSets))
                                {
                                    indexerSets = new List<IndexerSet>();
                                    indexerSetsByShortName.Add(shortName, indexerSets);
                                }
                                else
                                {
                                    foreach (IndexerSet existing in indexerSets)
                                    {
                                        if (existing.GenericParameterCount == genericParameterCount && existing.FullName == fullName)
                                        {
                                            indexerSet = existing;
                                            break;
                                        }
                                    }
                                }
                                if (indexerSet == null)
                                {
                                    indexerSet = new IndexerSet(fullName, genericParameterCount);
                                    indexerSets.Add(indexerSet);
                                }
                                // HasParameters was checked above, so the last parameter always
                                // exists here.
                                bool hasParamArray = CecilHelper.IsParamArray(property.Parameters[property.Parameters.Count - 1]);
                                int returnKind = CecilHelper.GetReturnKind(property.PropertyType, type);
                                int parameterCount = property.Parameters.Count;
                                // Counts parameters without an optional flag and raises a count of
                                // 0 to 1, so an indexer whose two parameters are both optional
                                // still reports one required argument.
                                int requiredParameterCount = 0;
                                foreach (ParameterDefinition parameter in property.Parameters)
                                {
                                    if (!parameter.IsOptional)
                                        requiredParameterCount++;
                                }
                                if (requiredParameterCount == 0)
                                    requiredParameterCount = 1;
                                // With App.IgnoreCase a property named "_Default" is also stored
                                // as "Item", giving two entries with the same shape.
                                if (App.IgnoreCase && property.Name == "_Default")
                                    indexerSet.Add(new IndexerInfo("Item", parameterCount, requiredParameterCount, propertyTypeName, returnKind, hasParamArray, false));
                                indexerSet.Add(new IndexerInfo(property.Name, parameterCount, requiredParameterCount, propertyTypeName, returnKind, hasParamArray, false));
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The caller supplies the short name used as the key; NameMatcher then picks the set by full
    /// name and arity.
    /// </summary>
    public bool HasIndexers(string name, string shortName, int genericParameterCount)
    {
        if (indexerSetsByShortName.TryGetValue(shortName, out List<IndexerSet> indexerSets))
        {
            if (NameMatcher.FindMatch(name, genericParameterCount, indexerSets) != null)
                return true;
        }
        return false;
    }
    public List<IndexerInfo> GetIndexers(string name, string shortName, int genericParameterCount)
    {
        if (indexerSetsByShortName.TryGetValue(shortName, out List<IndexerSet> indexerSets))
        {
            IndexerSet indexerSet = NameMatcher.FindMatch(name, genericParameterCount, indexerSets);
            if (indexerSet != null)
                return indexerSet.Indexers;
        }
        return null;
    }
    /// <summary>
    /// Same lookup as GetIndexers, but the key is derived from name by TypeNameHelper.GetSimpleName
    /// instead of being passed in.
    /// </summary>
    public List<IndexerInfo> GetIndexersForName(string name, int genericParameterCount)
    {
        string key = TypeNameHelper.GetSimpleName(name, -1);
        if (indexerSetsByShortName.TryGetValue(key, out List<IndexerSet> indexerSets))
        {
            IndexerSet indexerSet = NameMatcher.FindMatch(name, genericParameterCount, indexerSets);
            if (indexerSet != null)
                return indexerSet.Indexers;
        }
        return null;
    }
    /// <summary>
    /// The scoped list keeps duplicates, while the flat set holds each name once.
    /// </summary>
    public void AddModuleName(string name, string scope)
    {
        if (moduleNamesByScope.TryGetValue(scope, out List<string> names))
            names.Add(name);
        else
            moduleNamesByScope.Add(scope, new List<string>() { name });
        moduleNames.Add(name);
    }
    /// <summary>
    /// Candidates are tried in the order added; an exact string match or a NameMatcher match
    /// returns that candidate, and an empty string comes back on failure.
    /// </summary>
    public bool TryGetModuleName(string name, string scope, out string matchedName)
    {
        if (moduleNamesByScope.TryGetValue(scope, out List<string> names))
        {
            foreach (var candidate in names)
            {
                if (name == candidate || NameMatcher.NamesMatch(name, candidate))
                {
                    matchedName = candidate;
                    return true;
                }
            }
        }
        matchedName = "";
        return false;
    }
    public bool IsModuleName(string name)
    {
        return moduleNames.Contains(name);
    }
    public void AddNestedTypeName(string name, string scope)
    {
        if (nestedTypeNamesByScope.TryGetValue(scope, out List<string> names))
            names.Add(name);
        else
            nestedTypeNamesByScope.Add(scope, new List<string>() { name });
        nestedTypeNames.Add(name);
    }
    public bool TryGetNestedTypeName(string name, string scope, out string matchedName)
    {
        if (nestedTypeNamesByScope.TryGetValue(scope, out List<string> names))
        {
            foreach (var candidate in names)
            {
                if (name == candidate || NameMatcher.NamesMatch(name, candidate))
                {
                    matchedName = candidate;
                    return true;
                }
            }
        }
        matchedName = "";
        return false;
    }
    public bool IsNestedTypeName(string name)
    {
        return nestedTypeNames.Contains(name);
    }
    /// <summary>
    /// Only the first character is checked: a code above 122 ('z') gives true, and an empty name
    /// gives false.
    /// </summary>
    public static bool IsObfuscatedName(string name)
    {
        if (name.Length > 0 && Convert.ToInt32(name[0]) > 122)
            return true;
        return false;
    }
    /// <summary>
    /// Imports every static, extension and scoped member and named value in one scope whose name
    /// matches, in that order; returns true when at least one matched.
    /// </summary>
    public bool ImportMatchingMembers(string name, string scope, string context, int parameterCount)
    {
        string matchedName = "";
        // A candidate must pass the StringHelper.IndexOf test, have exactly parameterCount
        // parameters and not be an override before NameMatcher is consulted.
        if (staticMembers.TryGetValue(scope, out List<ReferencedMember> staticList))
        {
            foreach (var member in staticList)
            {
                if (!member.IsOverride && StringHelper.IndexOf(member.Name, name) > -1 && member.ParameterCount == parameterCount)
                {
                    bool matches;
                    // The first NameMatcher hit fixes matchedName, and from then on, across all
                    // four groups, only candidates with exactly that name are imported, so
                    // overloads of one name are all taken while other matching names are not.
                    if (matchedName.Length > 0)
                    {
                        if (member.Name == matchedName)
                            matches = true;
                        else
                            matches = false;
                    }
                    else if (NameMatcher.NamesMatch(name, member.Name))
                    {
                        matches = true;
                        matchedName = member.Name;
                    }
                    else
                        matches = false;
                    if (matches)
                        ConversionSession.Current.ImportStaticMember(member, context, isSystemAssembly);
                }
            }
        }
        // Extension members use the same filters and the same fixed name as the static members
        // above.
        if (extensionMembers.TryGetValue(scope, out List<ReferencedMember> extensionList))
        {
            foreach (var member in extensionList)
            {
                if (!member.IsOverride && StringHelper.IndexOf(member.Name, name) > -1 && member.ParameterCount == parameterCount)
                {
                    bool matches;
                    if (matchedName.Length > 0)
                    {
                        if (member.Name == matchedName)
                            matches = true;
                        else
                            matches = false;
                    }
                    else if (NameMatcher.NamesMatch(name, member.Name))
                    {
                        matches = true;
                        matchedName = member.Name;
                    }
                    else
                        matches = false;
                    if (matches)
                        ConversionSession.Current.ImportExtensionMember(member, context, isSystemAssembly);
                }
            }
        }
        // Scoped members are not filtered on IsOverride, unlike the static and extension groups.
        if (scopedMembers.TryGetValue(scope, out List<ReferencedMember> scopedList))
        {
            foreach (var member in scopedList)
            {
                if (StringHelper.IndexOf(member.Name, name) > -1 && member.ParameterCount == parameterCount)
                {
                    bool matches;
                    if (matchedName.Length > 0)
                    {
                        if (member.Name == matchedName)
                            matches = true;
                        else
                            matches = false;
                    }
                    else if (NameMatcher.NamesMatch(name, member.Name))
                    {
                        matches = true;
                        matchedName = member.Name;
                    }
                    else
                        matches = false;
                    if (matches)
                        ConversionSession.Current.ImportScopedMember(member, context, isSystemAssembly);
                }
            }
        }
        // Named values are compared by OwnerName and have no parameter count check.
        if (namedValuesByScope.TryGetValue(scope, out Dictionary<string, NamedValue> namedValues))
        {
            foreach (KeyValuePair<string, NamedValue> entry in namedValues)
            {
                var namedValue = entry.Value;
                if (StringHelper.IndexOf(namedValue.OwnerName, name) > -1)
                {
                    bool matches;
                    if (matchedName.Length > 0)
                    {
                        if (namedValue.OwnerName == matchedName)
                            matches = true;
                        else
                            matches = false;
                    }
                    else if (NameMatcher.NamesMatch(name, namedValue.OwnerName))
                    {
                        matches = true;
                        matchedName = namedValue.OwnerName;
                    }
                    else
                        matches = false;
                    if (matches)
                        ConversionSession.Current.ImportNamedValue(namedValue);
                }
            }
        }
        return matchedName.Length > 0;
    }
    /// <summary>
    /// Finds the first member of typeName that accepts name, kind and qualifier, writing the
    /// matched type parts into the ref strings; an empty table or empty name returns null at once.
    /// </summary>
    public ReferencedMember FindMember(string name, MemberKind kind, string qualifier, ref string resultPrefix, ref string resultType, ref string resultSuffix, string typeName, bool allowPointer, out bool ambiguous)
    {
        ambiguous = false;
        if (membersByTypeName.Count == 0)
            return null;
        if (name.Length == 0)
            return null;
        // If typeName is not a key, one retry is made with GlobalNames.GlobalPrefix removed, but
        // only when typeName starts with that prefix and is longer than it.
        if (!membersByTypeName.TryGetValue(typeName, out List<ReferencedMember> members))
        {
            string globalPrefix = GlobalNames.GlobalPrefix;
            int prefixLength = globalPrefix.Length;
            if (typeName.Length > prefixLength && StringHelper.StartsWith(typeName, globalPrefix))
            {
                if (!membersByTypeName.TryGetValue(typeName.Substring(prefixLength), out members))
                    return null;
            }
            else
                return null;
        }
        // Member access separators are folded into dots, so "a->b::c" is matched as "a.b.c".
        name = name.Replace("->", ".").Replace("::", ".");
        for (int index = 0; index < members.Count; index++)
        {
            if (members[index].Matches(name, typeName, qualifier, kind, allowPointer, ref resultPrefix, ref resultType, ref resultSuffix, out ambiguous))
                return members[index];
        }
        return null;
    }
    /// <summary>
    /// Checks whether any extension member in the scope is declared by exactly typeName, using an
    /// ordinal string comparison.
    /// </summary>
    public bool HasExtensionMember(string typeName, string scope)
    {
        if (extensionMembers.TryGetValue(scope, out List<ReferencedMember> members))
        {
            foreach (var member in members)
            {
                if (member.DeclaringTypeName == typeName)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same test, also returning the first matching member's type as prefix, name and suffix joined
    /// together.
    /// </summary>
    public bool HasExtensionMember(string typeName, string scope, out string memberType)
    {
        if (extensionMembers.TryGetValue(scope, out List<ReferencedMember> members))
        {
            foreach (var member in members)
            {
                if (member.DeclaringTypeName == typeName)
                {
                    memberType = member.Type.Prefix + member.Type.Name + member.Type.Suffix;
                    return true;
                }
            }
        }
        memberType = "";
        return false;
    }
    /// <summary>
    /// Aliases are grouped by short name for lookup, and each alias's full name is also kept in a
    /// flat set for IsTypeAliasName.
    /// </summary>
    protected void AddTypeAlias(string shortName, TypeAlias alias)
    {
        if (typeAliasesByShortName.TryGetValue(shortName, out List<TypeAlias> aliases))
            aliases.Add(alias);
        else
        {
            typeAliasesByShortName.Add(shortName, new List<TypeAlias>());
            typeAliasesByShortName[shortName].Add(alias);
        }
        typeAliasNames.Add(alias.FullName);
    }
    /// <summary>
    /// The short form of name selects the scope, key selects the value, and the owner must still
    /// match name by NameMatcher; the result is the prefix followed by the value, or an empty
    /// string.
    /// </summary>
    public string GetNamedValue(string name, string key)
    {
        string shortName = NameHelper.GetShortName(name);
        if (namedValuesByScope.TryGetValue(shortName, out Dictionary<string, NamedValue> namedValues))
        {
            if (namedValues.TryGetValue(key, out NamedValue namedValue))
            {
                if (NameMatcher.NamesMatch(name, namedValue.OwnerName))
                    return namedValue.Prefix + namedValue.Value;
            }
        }
        return "";
    }
    /// <summary>
    /// Requires the exact generic arity; among aliases with that arity, the first whose full name
    /// equals name or matches it by NameMatcher wins.
    /// </summary>
    public TypeAlias FindTypeAlias(string name, int genericParameterCount)
    {
        string shortName = NameHelper.GetShortName(name);
        if (typeAliasesByShortName.TryGetValue(shortName, out List<TypeAlias> aliases))
        {
            foreach (var alias in aliases)
            {
                if (alias.GenericParameterCount == genericParameterCount)
                {
                    if (alias.FullName == name || NameMatcher.NamesMatch(name, alias.FullName))
                        return alias;
                }
            }
        }
        return null;
    }
    public bool IsTypeAliasName(string name)
    {
        return typeAliasNames.Contains(name);
    }
    public bool HasTypeAlias(string name, int genericParameterCount) { return HasTypeAlias(name, genericParameterCount, out string fullName); }
    public bool HasTypeAlias(string name, int genericParameterCount, out string fullName)
    {
        string shortName = NameHelper.GetShortName(name);
        if (typeAliasesByShortName.TryGetValue(shortName, out List<TypeAlias> aliases))
        {
            foreach (var alias in aliases)
            {
                // A count of -1 accepts any arity; otherwise it must equal the alias's count, and
                // fullName is empty when nothing matches.
                if (genericParameterCount == -1 || alias.GenericParameterCount == genericParameterCount)
                {
                    if (alias.FullName == name || NameMatcher.NamesMatch(name, alias.FullName))
                    {
                        fullName = alias.FullName;
                        return true;
                    }
                }
            }
        }
        fullName = "";
        return false;
    }
}
