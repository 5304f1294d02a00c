/*
 * Holds the type, namespace and indexer-extension tables for one .NET assembly read through
 * Mono.Cecil, and answers lookups against them. An instance is built either from a file path,
 * which loads the assembly at once, or from a name, which leaves loading until Load is called.
 * AddType, AddNamespace, AddNestedNamespace, AddTypeNameDefinition and AddExtensions fill the
 * private dictionaries. The Find, Has, TryFind and Get methods read those dictionaries back, and
 * the abstract Resolve and HasMember methods are left to derived classes. Types are indexed twice:
 * by namespace for namespace-scoped lookups, and by a name-plus-count key for FindType.
 */
using Mono.Cecil;
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;


internal abstract class AssemblyManagerBase
{
    /// <summary>
    /// Only Load sets this, and only for name-based instances, so IsLoaded stays false for an
    /// assembly opened from a path even though Assembly is already set.
    /// </summary>
    private bool _isLoaded;
    /// <summary>
    /// Protected so derived classes can set it; nothing in this class assigns it, so it is false
    /// unless they do.
    /// </summary>
    protected bool _isIgnored;
    /// <summary>
    /// True only for the name-based constructor; Load does nothing unless this is set.
    /// </summary>
    public readonly bool LoadFromName;
    public readonly string AssemblyName;
    public readonly bool IsUserAssembly;

    public abstract bool ResolveType(string name, string nameSpace, ref string qualifiedName, ref string prefix,
        ref string suffix, string context, out bool found);

    public abstract bool HasMember(string name, string nameSpace, string memberName, int argumentCount);

    public abstract bool ResolveMember(string name, string nameSpace, ref string qualifiedName, ref string prefix,
        ref string suffix, string context, out string memberType, out string memberPrefix, out string memberSuffix,
        bool isStatic);

    public bool IsValid { get; private set; }

    public AssemblyDefinition Assembly { get; private set; }

    /// <summary>
    /// Maps each namespace to the types declared in it; FindTypeInNamespace searches one list,
    /// chosen by the namespace part of a qualified name.
    /// </summary>
    private readonly Dictionary<string, List<TypeInformation>> _namespaceToTypes = new Dictionary<string, List<TypeInformation>>();
    /// <summary>
    /// The key is the type name followed by its generic parameter count, e.g. "List" with 1 gives
    /// "List1"; the first type added under a key is the one kept.
    /// </summary>
    private readonly Dictionary<string, TypeInformation> _keyToType = new Dictionary<string, TypeInformation>();
    /// <summary>
    /// Maps each key to every namespace added under it, in insertion order; TryFindNamespace walks
    /// this list.
    /// </summary>
    private readonly Dictionary<string, List<string>> _namespaces = new Dictionary<string, List<string>>();
    /// <summary>
    /// Flat set of the same namespaces, used for exact membership tests.
    /// </summary>
    private readonly HashSet<string> _namespaceSet = new HashSet<string>();
    /// <summary>
    /// Same shape as the namespace tables, but holds nested namespaces.
    /// </summary>
    private readonly Dictionary<string, List<string>> _nestedNamespaces = new Dictionary<string, List<string>>();
    private readonly HashSet<string> _nestedNamespaceSet = new HashSet<string>();
    /// <summary>
    /// Maps an owner type name to the indexer extensions found on it, grouped by name and generic
    /// parameter count.
    /// </summary>
    private readonly Dictionary<string, List<ExtensionMethod>> _extensions = new Dictionary<string, List<ExtensionMethod>>();

    /// <summary>
    /// Maps a namespace to definition names to definitions; AddTypeNameDefinition keeps the first
    /// definition for each name.
    /// </summary>
    protected readonly Dictionary<string, Dictionary<string, TypeNameDefinition>> _typeNameDefinitions =
        new Dictionary<string, Dictionary<string, TypeNameDefinition>>();

    /// <summary>
    /// Deferred form: only the name is stored, and Assembly stays null and IsValid false until Load
    /// succeeds.
    /// </summary>
    protected AssemblyManagerBase(string name)
    {
        LoadFromName = true;
        AssemblyName = name;
    }

    /// <summary>
    /// Loads the file at once. On failure isValid is false, IsValid stays false, and AssemblyName
    /// and IsUserAssembly keep their defaults, so callers must check isValid before using the
    /// instance.
    /// </summary>
    protected AssemblyManagerBase(string path, bool isUserAssembly, out bool isValid, ref string error)
    {
        LoadFromName = false;

        // if the assembly loaded successfully, store it
        Assembly = DotNetReflection.LoadAssemblyFromFile(path, ref error);
        if (Assembly != null)
        {
            AssemblyName = Assembly.Name.Name;
            IsUserAssembly = isUserAssembly;
            IsValid = true;
            isValid = true;
            return;
        }

        isValid = false;
    }

    public void Load(ref string error)
    {
        if (LoadFromName)
        {
            // IsValid mirrors the load result, but _isLoaded is set either way, so the load
            // routines that check IsLoaded do not retry an assembly that failed.
            Assembly = DotNetReflection.LoadAssemblyByName(AssemblyName, out var isValid, ref error);
            IsValid = isValid;
            _isLoaded = true;
        }
    }

    public bool IsLoaded
    {
        get { return _isLoaded; }
    }

    public bool IsLoadedFromName
    {
        get { return LoadFromName; }
    }

    public bool IsIgnored
    {
        get { return _isIgnored; }
    }

    public string Name
    {
        get { return AssemblyName; }
    }

    /// <summary>
    /// Uses the name-plus-count key, so name must match the string used when the type was added.
    /// </summary>
    public bool TryGetInterfaceNames(string name, int genericParameterCount, out List<string> interfaceNames)
    {
        TypeInformation typeInfo = FindType(name, genericParameterCount);
        if (typeInfo != null)
        {
            interfaceNames = typeInfo.InterfaceNames;
            return true;
        }

        interfaceNames = null;
        return false;
    }

    public bool TryGetTypeReferences(string name, int genericParameterCount, out List<TypeReferenceInfo> typeReferences)
    {
        TypeInformation typeInfo = FindType(name, genericParameterCount);
        if (typeInfo != null)
        {
            typeReferences = typeInfo.TypeReferences;
            return true;
        }

        typeReferences = null;
        return false;
    }

    public void AddTypeNameDefinition(string nameSpace, TypeNameDefinition definition)
    {
        if (!_typeNameDefinitions.ContainsKey(nameSpace))
        {
            _typeNameDefinitions.Add(nameSpace, new Dictionary<string, TypeNameDefinition>());
        }
        // A second definition with the same name in the same namespace is ignored.
        if (!_typeNameDefinitions[nameSpace].ContainsKey(definition.Name))
        {
            _typeNameDefinitions[nameSpace].Add(definition.Name, definition);
        }
    }

    /// <summary>
    /// Records one type: it classifies the type, attaches its interfaces and base type with their
    /// generic argument counts, and indexes it both by namespace and by the name-plus-count key.
    /// </summary>
    protected void AddType(TypeDefinition type, string name, string nameSpace, int genericParameterCount, TypeReference baseType,
        List<InterfaceImplementation> interfaces)
    {
        if (!_namespaceToTypes.ContainsKey(nameSpace))
        {
            _namespaceToTypes.Add(nameSpace, new List<TypeInformation>());
        }

        // The checks run in order, and each type gets the first kind that fits. Enums are tested
        // before value types because enums are value types too, and delegates before classes
        // because a delegate type is also a class. Primitives and anything unmatched get None.
        DotNetTypeKind kind;
        if (type.IsEnum)
        {
            kind = DotNetTypeKind.EnumType;
        }
        else if (type.IsValueType)
        {
            if (type.IsPrimitive)
            {
                kind = DotNetTypeKind.None;
            }
            else
            {
                kind = DotNetTypeKind.DotNetStructType;
            }
        }
        else if (type.IsInterface)
        {
            kind = DotNetTypeKind.InterfaceType;
        }
        else if (DotNetReflection.IsDelegate(type, nameSpace))
        {
            kind = DotNetTypeKind.DelegateType;
        }
        else if (type.IsClass)
        {
            kind = DotNetTypeKind.ClassType;
        }
        else
        {
            kind = DotNetTypeKind.None;
        }

        var typeInfo = new TypeInformation(name, genericParameterCount, kind);

        _namespaceToTypes[nameSpace].Add(typeInfo);

        if (interfaces != null && interfaces.Count > 0)
        {
            foreach (var implementation in interfaces)
            {
                // A closed generic such as IEnumerable<int> counts its arguments (1), an open
                // generic definition counts its parameters, and anything else counts 0.
                int genericArgumentCount;
                if (implementation.InterfaceType.IsGenericInstance)
                {
                    genericArgumentCount = ((GenericInstanceType)implementation.InterfaceType).GenericArguments.Count;
                }
                else if (implementation.InterfaceType.HasGenericParameters)
                {
                    genericArgumentCount = implementation.InterfaceType.GenericParameters.Count;
                }
                else
                {
                    genericArgumentCount = 0;
                }

                // Only the second output of GetTypeName is used as the interface name.
                DotNetReflection.GetTypeName(implementation.InterfaceType, out _, out var interfaceName);
                typeInfo.AddInterface(interfaceName, genericArgumentCount);
            }
        }

        // A null base type leaves the base type unset on the record.
        if (baseType != null)
        {
            int genericArgumentCount;
            if (baseType.IsGenericInstance)
            {
                genericArgumentCount = ((GenericInstanceType)baseType).GenericArguments.Count;
            }
            else if (baseType.HasGenericParameters)
            {
                genericArgumentCount = baseType.GenericParameters.Count;
            }
            else
            {
                genericArgumentCount = 0;
            }

            DotNetReflection.GetTypeName(baseType, out _, out var baseTypeName);
            typeInfo.SetBaseType(baseTypeName, genericArgumentCount);
        }

        // A later type with the same name and count can still be found through the namespace
        // table, but not through FindType.
        var viewKey = name + genericParameterCount.ToString();
        if (!_keyToType.ContainsKey(viewKey))
        {
            _keyToType.Add(viewKey, typeInfo);
        }
    }

    /// <summary>
    /// Looks the type up through the namespace table rather than the name-plus-count key, so the
    /// namespace part of name, as StringUtilities.GetNamespace extracts it, picks the list
    /// searched. Returns null when the type is unknown.
    /// </summary>
    public HashSet<BaseTypeInfo> GetBaseTypes(string name, int genericParameterCount)
    {
        var typeInfo = FindTypeInNamespace(name, genericParameterCount);
        return typeInfo?.BaseTypes;
    }

    public TypeInformation FindType(string name, int genericParameterCount)
    {
        var viewKey = name + genericParameterCount.ToString();
        if (_keyToType.TryGetValue(viewKey, out var value))
        {
            return value;
        }

        return null;
    }

    /// <summary>
    /// Narrows the search to the namespace part of name, then matches name and count within that
    /// list; an unknown namespace returns null without searching further.
    /// </summary>
    private TypeInformation FindTypeInNamespace(string name, int genericParameterCount)
    {
        var namespaceTypeName = StringUtilities.GetNamespace(name);
        if (_namespaceToTypes.TryGetValue(namespaceTypeName, out var value))
        {
            return ExtensionMethods.FindByNameAndCount(name, genericParameterCount, value);
        }

        return null;
    }

    public TypeInformation LookupType(string name, int genericParameterCount)
    {
        return FindTypeInNamespace(name, genericParameterCount);
    }

    /// <summary>
    /// Returns an empty string, not null, when the type is not found.
    /// </summary>
    public string GetTypeFullName(string name, int genericParameterCount)
    {
        var typeInfo = FindTypeInNamespace(name, genericParameterCount);
        if (typeInfo != null)
        {
            return typeInfo.Name;
        }

        return "";
    }

    public bool HasType(string name, int genericParameterCount)
    {
        return FindTypeInNamespace(name, genericParameterCount) != null;
    }

    public bool HasType(string name, int genericParameterCount, out string fullName)
    {
        var typeInfo = FindTypeInNamespace(name, genericParameterCount);
        if (typeInfo != null)
        {
            fullName = typeInfo.Name;
            return true;
        }

        fullName = "";
        return false;
    }

    /// <summary>
    /// True when StartsWithName(baseName, base name) holds for any of the type's BaseTypes; an
    /// unknown type, or one with no base types, gives false.
    /// </summary>
    public bool InheritsFrom(string name, int genericParameterCount, string baseName)
    {
        var typeInfo = FindTypeInNamespace(name, genericParameterCount);
        if (typeInfo != null)
        {
            if (typeInfo.BaseTypes != null)
            {
                foreach (var required in typeInfo.BaseTypes)
                {
                    if (ExtensionMethods.StartsWithName(baseName, required.Name))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public void AddExtensions(TypeDefinition type, string ownerName, string name)
    {
        // For a user assembly, the owner and member names may be replaced by the strong names from
        // TryGetStrongTypeName before anything is recorded.
        if (IsUserAssembly)
        {
            if (DotNetReflection.TryGetStrongTypeName(type, ownerName, name, out var strongOwnerName, out var strongName))
            {
                // used the strongly typed name instead
                ownerName = strongOwnerName;
                name = strongName;
            }
        }
        AddTypeExtensions(type, ownerName, name);

        // An interface also contributes the indexers of the interfaces it extends, all recorded
        // under the same owner and name.
        if (type.IsInterface)
        {
            foreach (var implementation in DotNetReflection.GetInterfaces(type))
            {
                // An interface that cannot be resolved, or whose resolution throws, is skipped,
                // and the remaining interfaces are still processed.
                try
                {
                    var typeDefinition = implementation.InterfaceType.Resolve();
                    if (typeDefinition != null)
                    {
                        AddTypeExtensions(typeDefinition, ownerName, name);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Records only indexed properties listed among the type's default members, e.g. an Item
    /// indexer; a type with no default members adds nothing.
    /// </summary>
    private void AddTypeExtensions(TypeDefinition type, string ownerName, string name)
    {
        var defaultMemberNames = DotNetReflection.GetDefaultMemberNames(type);
        if (defaultMemberNames.Count > 0)
        {
            foreach (var property in DotNetReflection.GetProperties(type))
            {
                if (property.HasParameters && defaultMemberNames.Contains(property.Name))
                {
                    // check if the accessor is public
                    var methodImpl = DotNetReflection.GetMethodFromPropertyValidExtensionMethod(property, out var _, out var _);
                    if (methodImpl != null)
                    {
                        // Public, protected and protected-or-internal accessors qualify, and only
                        // instance accessors are recorded.
                        if (methodImpl.IsPublic || methodImpl.IsFamily || methodImpl.IsFamilyOrAssembly)
                        {
                            if (!methodImpl.IsStatic)
                            {
                                int numParameters;
                                // An open generic definition records its own generic parameter
                                // count, while closed instances and non-generic types record 0;
                                // e.g. a definition with parameters T and U records 2.
                                if (type.IsGenericInstance)
                                {
                                    numParameters = 0;
                                }
                                else if (type.HasGenericParameters)
                                {
                                    numParameters = type.GenericParameters.Count;
                                }
                                else
                                {
                                    numParameters = 0;
                                }
                                var numArguments = property.Parameters.Count;
                                DotNetReflection.GetTypeNameFromTypeReferenceWithPrefixSuffix(property.PropertyType, out var typeName, out var typePrefix,
                                   out var typeSuffix);
                                string typeFullName;
                                // Visual Basic output wraps the prefix and suffix in generic
                                // argument syntax; otherwise the three parts are joined as they
                                // are.
                                if (App.IsVisualBasic)
                                {
                                    typeFullName = typeName + GenericSyntax.EncloseInGenericArguments(typePrefix) +
                                                StringUtilities.EncloseInGenericArgumentsNoSpaceAfterComma(typeSuffix);
                                }
                                else
                                {
                                    typeFullName = typeName + typePrefix + typeSuffix;
                                }

                                ExtensionMethod extension = null;
                                // Extensions are grouped by owner, then found by name and generic
                                // count, and a missing group or entry is created. Repeated
                                // indexers under the same key therefore become extra variations of
                                // one extension.
                                if (!_extensions.TryGetValue(ownerName, out var extensions))
                                {
                                    extensions = new List<ExtensionMethod>();
                                    _extensions.Add(ownerName, extensions);
                                }
                                else
                                {
                                    // loop through to find the extension
                                    foreach (var extensionDefinition in extensions)
                                    {
                                        if (extensionDefinition.NumParameters == numParameters &&
                                            extensionDefinition.Name == name)
                                        {
                                            extension = extensionDefinition;
                                            break;
                                        }
                                    }
                                }

                                if (extension == null)
                                {
                                    extension = new ExtensionMethod(name, numParameters);
                                    extensions.Add(extension);
                                }

                                // HasParameters was checked above, so the last parameter always
                                // exists.
                                var isDelegate = DotNetReflection.IsParameterDelegate(property.Parameters[property.Parameters.Count - 1]);

                                var returnType = DotNetReflection.GetPropertyReturnType(property.PropertyType, type);

                                // Both argument count slots get the indexer's parameter count,
                                // e.g. this[int, int] gives 2 and 2.
                                extension.AddMethod(new DefinedExtensionMethodVariation(property.Name, numArguments,
                                    numArguments, typeFullName, returnType, isDelegate, false));
                            }
                        }
                    }
                }
            }
        }
    }

    // does the extension method have the name and number of arguments?
    public bool HasExtensionMethod(string name, string ownerName, int genericParameterCount)
    {
        return _extensions.TryGetValue(ownerName, out var extensions) && ExtensionMethods.FindByNameAndCount(name, genericParameterCount, extensions) != null;
    }

    public List<DefinedExtensionMethodVariation> GetExtensionMethods(string name, string ownerName, int genericParameterCount)
    {
        if (_extensions.TryGetValue(ownerName, out var extensions))
        {
            var extension = ExtensionMethods.FindByNameAndCount(name, genericParameterCount, extensions);
            if (extension != null)
            {
                return extension.Methods;
            }
        }
        return null;
    }

    /// <summary>
    /// Derives the owner from name through TypeNameUtilities.GetOwnerName, then searches that
    /// owner's extensions using the full name; returns null when either step finds nothing.
    /// </summary>
    public List<DefinedExtensionMethodVariation> GetExtensionMethods(string name, int genericParameterCount)
    {
        var typeName = TypeNameUtilities.GetOwnerName(name, -1);
        if (_extensions.TryGetValue(typeName, out var extensions))
        {
            var extension = ExtensionMethods.FindByNameAndCount(name, genericParameterCount, extensions);
            if (extension != null)
            {
                return extension.Methods;
            }
        }
        return null;
    }

    public void AddNamespace(string nameSpace, string key)
    {
        // first time seeing this key append otherwise create
        if (_namespaces.TryGetValue(key, out var list))
        {
            // A namespace added twice under one key is appended twice to the list, while the set
            // still holds it once.
            list.Add(nameSpace);
        }
        else
        {
            _namespaces.Add(key, new List<string>() { nameSpace });
        }
        _namespaceSet.Add(nameSpace);
    }

    public bool TryFindNamespace(string name, string key, out string nameSpace)
    {
        // Candidates are tried in insertion order, and the first exact or StartsWithName match
        // wins, so an earlier shorter candidate can be returned ahead of a later exact one. No
        // match gives an empty string and false.
        if (_namespaces.TryGetValue(key, out var list))
        {
            foreach (var candidate in list)
            {
                // exact match
                if (name == candidate)
                {
                    nameSpace = candidate;
                    return true;
                }
                // partial match
                if (ExtensionMethods.StartsWithName(name, candidate))
                {
                    nameSpace = candidate;
                    return true;
                }
            }
        }
        nameSpace = "";
        return false;
    }

    public bool ContainsNamespace(string nameSpace)
    {
        return _namespaceSet.Contains(nameSpace);
    }

    public void AddNestedNamespace(string nameSpace, string key)
    {
        // first time seeing this key append otherwise create
        if (_nestedNamespaces.TryGetValue(key, out var list))
        {
            list.Add(nameSpace);
        }
        else
        {
            _nestedNamespaces.Add(key, new List<string>() { nameSpace });
        }
        _nestedNamespaceSet.Add(nameSpace);
    }

    public bool TryFindNestedNamespace(string name, string key, out string nameSpace)
    {
        // Follows the same first-match rule as TryFindNamespace.
        if (_nestedNamespaces.TryGetValue(key, out var list))
        {
            foreach (var candidate in list)
            {
                // exact match
                if (name == candidate)
                {
                    nameSpace = candidate;
                    return true;

                }
                // partial match
                if (ExtensionMethods.StartsWithName(name, candidate))
                {
                    nameSpace = candidate;
                    return true;
                }
            }
        }
        nameSpace = "";
        return false;
    }

    public bool ContainsNestedNamespace(string nameSpace)
    {
        return _nestedNamespaceSet.Contains(nameSpace);
    }

    public string GetQualifiedTypeName(string name, string definitionName)
    {
        // Finds the definition by the namespace part of name and by definitionName. It returns the
        // prefix plus suffix only when name starts with the definition's namespace, and an empty
        // string otherwise.
        var key = StringUtilities.GetNamespace(name);
        if (_typeNameDefinitions.TryGetValue(key, out var list) && list.TryGetValue(definitionName, out var definition))
        {
            if (ExtensionMethods.StartsWithName(name, definition.Namespace))
            {
                return definition.Prefix + definition.Suffix;
            }
        }
        return "";
    }

    public static bool StartsWithInvalidCharacter(string name)
    {
        // An empty name gives false; otherwise only the first character is tested, and the result
        // is true when its UTF-16 code is above 122.
        if (name.Length > 0 && Convert.ToInt32(name[0]) > 122)
        {
            return true;
        }
        return false;
    }
}
