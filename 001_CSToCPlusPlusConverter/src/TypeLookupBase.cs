/*
 * Answers the type questions a converter asks while translating code: whether a name is a
 * namespace, enum, struct, qualified type or known class, which namespace or member type a name
 * has, and which overloads, enum constants or derived types exist. Each query fans out over two
 * TypeSource sets, the program's own source files and the referenced assemblies, and takes the
 * answer of the first item that has one. Many yes/no and namespace answers are memoized per key,
 * so a result stays fixed until ClearCaches or ClearQualifiedTypeCache runs. Adding or resetting
 * sources does not clear these caches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace CSharpToCPlusPlus;

public abstract class TypeLookupBase 
{
    /// <summary>
    /// Empties every memo table except qualifiedTypeCache, which has its own
    /// ClearQualifiedTypeCache. Call this after the source or reference sets change; otherwise
    /// earlier true/false and namespace answers keep being returned.
    /// </summary>
    internal void ClearCaches()
    {
        this.enumCache.Clear();
        this.referenceEnumCache.Clear();
        this.sourceEnumCache.Clear();
        this.structCache.Clear();
        this.referenceStructCache.Clear();
        this.sourceStructCache.Clear();
        this.namespaceCache.Clear();
        this.referenceNamespaceCache.Clear();
        this.sourceNamespaceCache.Clear();
        this.referenceNamespaceExistsCache.Clear();
        this.sourceNamespaceExistsCache.Clear();
    }

    public void ClearQualifiedTypeCache()
    {
        this.qualifiedTypeCache.Clear();
    }

    public SourceFileSet SourceFiles
    {
        get { return this.sourceFiles; }
    }

    public ReferenceSet References
    {
        get { return this.references; }
    }

    /// <summary>
    /// Replaces the source set with an empty one. References and all caches are kept, so answers
    /// cached from the old sources remain until ClearCaches runs.
    /// </summary>
    public void ResetSourceFiles()
    {
        this.sourceFiles = new SourceFileSet();
    }

    /// <summary>
    /// Routes a source into the reference set or the source file set by its IsReference flag. The
    /// result is whatever that set's AddTypeSource returns.
    /// </summary>
    internal bool AddTypeSource(TypeSource source)
    {
        if (source.IsReference)
        {
            return this.references.AddTypeSource(source);
        }

        return this.sourceFiles.AddTypeSource(source);
    }

    /// <summary>
    /// Only the first reference that yields names is used; lists from later references are not
    /// merged. names is null when this returns false.
    /// </summary>
    internal bool TryGetReferenceNames(string name, int position, out List<string> names)
    {
        foreach (var script in this.references.Items)
            if (script.TryGetNames(name, position, out names))
                return true;

        names = null;
        return false;
    }

    internal bool TryGetSourceNames(string name, int position, out List<string> names)
    {
        foreach (var script in this.sourceFiles.Items)
            if (script.TryGetNames(name, position, out names))
                return true;

        names = null;
        return false;
    }

    /// <summary>
    /// Searches references only, by short name. The first non-null entry wins, and null means no
    /// reference knows the name at that position.
    /// </summary>
    internal TypeEntry FindReferenceTypeByName(string name, int position)
    {
        foreach (var script in this.references.Items)
        {
            TypeEntry type = script.FindTypeByName(name, position);
            if (type != null)
                return type;
        }

        return null;
    }

    internal TypeEntry FindReferenceTypeByFullName(string name, int position)
    {
        foreach (var script in this.references.Items)
        {
            TypeEntry type = script.FindTypeByFullName(name, position);
            if (type != null)
                return type;
        }

        return null;
    }

    internal TypeEntry FindSourceTypeByFullName(string name, int position)
    {
        foreach (var script in this.sourceFiles.Items)
        {
            TypeEntry type = script.FindTypeByFullName(name, position);
            if (type != null)
                return type;
        }

        return null;
    }

    /// <summary>
    /// Combined lookup: source files first, then references, and the first non-empty namespace
    /// wins. Hits and misses are both cached under the name alone, so position has no effect once a
    /// name is cached. A miss is stored and returned as an empty string.
    /// </summary>
    internal string GetNamespace(string name, int position)
    {
        string fileNamespace;
        if (this.namespaceCache.TryGetValue(name, out fileNamespace))
            return fileNamespace;

        foreach (var script in this.sourceFiles.Items)
        {
            string namespace1 = script.GetNamespace(name, position);
            if (namespace1.Length > 0)
            {
                this.namespaceCache.Add(name, namespace1);
                return namespace1;
            }
        }
        
        foreach (var script in this.references.Items)
        {
            string namespace1 = script.GetNamespace(name, position);
            if (namespace1.Length > 0)
            {
                this.namespaceCache.Add(name, namespace1);
                return namespace1;
            }
        }

        this.namespaceCache.Add(name, "");
        return "";
    }

    /// <summary>
    /// Follows the same pattern as GetNamespace but searches only references and uses its own
    /// cache. The same name can therefore be cached differently here, in GetSourceNamespace and in
    /// GetNamespace.
    /// </summary>
    internal string GetReferenceNamespace(string name, int position)
    {
        string fileNamespace;
        if (this.referenceNamespaceCache.TryGetValue(name, out fileNamespace))
            return fileNamespace;

        foreach (var script in this.references.Items)
        {
            string namespace1 = script.GetNamespace(name, position);
            if (namespace1.Length > 0)
            {
                this.referenceNamespaceCache.Add(name, namespace1);
                return namespace1;
            }
        }

        this.referenceNamespaceCache.Add(name, "");
        return "";
    }

    internal string GetSourceNamespace(string name, int position)
    {
        string fileNamespace;
        if (this.sourceNamespaceCache.TryGetValue(name, out fileNamespace))
            return fileNamespace;

        foreach (var script in this.sourceFiles.Items)
        {
            string namespace1 = script.GetNamespace(name, position);
            if (namespace1.Length > 0)
            {
                this.sourceNamespaceCache.Add(name, namespace1);
                return namespace1;
            }
        }

        this.sourceNamespaceCache.Add(name, "");
        return "";
    }

    /// <summary>
    /// Convenience overload that discards the matched namespace name.
    /// </summary>
    internal bool IsReferenceNamespace(string name, int position)
    {
        string namespaceName;
        return this.IsReferenceNamespace(name, position, out namespaceName);
    }

    internal bool IsSourceNamespace(string name, int position)
    {
        string namespaceName;
        return this.IsSourceNamespace(name, position, out namespaceName);
    }

    /// <summary>
    /// Checks the full name against the cache, then its inner namespace from
    /// LanguageText.GetInnerNamespace. When the inner part is non-empty, the search and the cached
    /// entry use that inner part instead of the full name. On a cache hit, namespaceName is the
    /// cached key itself, not a name a script reported.
    /// </summary>
    internal bool IsReferenceNamespace(string name, int position, out string namespaceName)
    {
        bool found;
        if (this.referenceNamespaceExistsCache.TryGetValue(name, out found))
        {
            namespaceName = name;
            return found;
        }

        string innerNamespace = LanguageText.GetInnerNamespace(name);
        if (innerNamespace.Length > 0)
        {
            if (this.referenceNamespaceExistsCache.TryGetValue(innerNamespace, out found))
            {
                namespaceName = innerNamespace;
                return found;
            }

            name = innerNamespace;
        }

        foreach (var script in this.references.Items)
        {
            // A hit caches both the searched name and the namespace the script reported, so later
            // queries for either skip the scan. The ContainsKey check prevents a duplicate-key
            // exception when the two strings are equal.
            if (script.IsNamespace(name, position, out namespaceName))
            {
                this.referenceNamespaceExistsCache.Add(name, true);
                if (!this.referenceNamespaceExistsCache.ContainsKey(namespaceName))
                    this.referenceNamespaceExistsCache.Add(namespaceName, true);

                return true;
            }
        }

        this.referenceNamespaceExistsCache.Add(name, false);
        namespaceName = "";
        return false;
    }

    /// <summary>
    /// Unlike the reference version, there is no inner-namespace step; the name is searched and
    /// cached exactly as given.
    /// </summary>
    internal bool IsSourceNamespace(string name, int position, out string namespaceName)
    {
        bool found;
        if (this.sourceNamespaceExistsCache.TryGetValue(name, out found))
        {
            namespaceName = name;
            return found;
        }

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.IsNamespace(name, position, out namespaceName))
            {
                this.sourceNamespaceExistsCache.Add(name, true);
                if (!this.sourceNamespaceExistsCache.ContainsKey(namespaceName))
                    this.sourceNamespaceExistsCache.Add(namespaceName, true);

                return true;
            }
        }

        this.sourceNamespaceExistsCache.Add(name, false);
        namespaceName = "";
        return false;
    }

    /// <summary>
    /// The first reference with overloads for the name wins; overloads from other references are
    /// not combined. overloads is null on false.
    /// </summary>
    internal bool TryGetReferenceOverloads(string name, int position, out List<OverloadInfo> overloads)
    {
        foreach (var script in this.references.Items)
            if (script.TryGetOverloads(name, position, out overloads))
                return true;

        overloads = null;
        return false;
    }

    internal bool TryGetSourceOverloads(string name, int position, out List<OverloadInfo> overloads)
    {
        foreach (var script in this.sourceFiles.Items)
            if (script.TryGetOverloads(name, position, out overloads))
                return true;

        overloads = null;
        return false;
    }

    /// <summary>
    /// Checks source files first, then references, and returns true as soon as any item has the
    /// member on the type.
    /// </summary>
    internal bool HasMember(string typeName, string memberName, int position)
    {
        foreach (var script in this.sourceFiles.Items)
            if (script.HasMember(typeName, memberName, position)) return true;

        foreach (var script in this.references.Items)
            if (script.HasMember(typeName, memberName, position)) return true;

        return false;
    }

    /// <summary>
    /// Returns the first non-null list, searching sources before references; null means no item
    /// knows the constants.
    /// </summary>
    internal List<EnumConstant> GetEnumConstants(string typeName, string memberName, int position)
    {
        foreach (var script in this.sourceFiles.Items)
        {
            List<EnumConstant> enumConstants = script.GetEnumConstants(typeName, memberName, position);
            if (enumConstants != null) return enumConstants;
        }

        foreach (var script in this.references.Items)
        {
            List<EnumConstant> enumConstants = script.GetEnumConstants(typeName, memberName, position);
            if (enumConstants != null) return enumConstants;
        }

        return null;
    }

    /// <summary>
    /// Type-level enum constant lookup over references only; GetSourceEnumConstants below is the
    /// same scan over source files.
    /// </summary>
    internal List<EnumConstant> GetReferenceEnumConstants(string typeName, int position)
    {
        foreach (var script in this.references.Items)
        {
            List<EnumConstant> enumConstants = script.GetEnumConstantsForType(typeName, position);
            if (enumConstants != null) return enumConstants;
        }

        return null;
    }

    internal List<EnumConstant> GetSourceEnumConstants(string typeName, int position)
    {
        foreach (var script in this.sourceFiles.Items)
        {
            List<EnumConstant> enumConstants = script.GetEnumConstantsForType(typeName, position);
            if (enumConstants != null) return enumConstants;
        }

        return null;
    }

    /// <summary>
    /// Memoized check of whether a dotted name resolves to a type in either set. Empty or dot-free
    /// names return false without touching the cache.
    /// </summary>
    internal bool IsQualifiedType(string qualifiedName)
    {
        if (qualifiedName.Length == 0)
            return false;

        if (qualifiedName.IndexOf('.') == -1)
            return false;

        bool found;
        if (this.qualifiedTypeCache.TryGetValue(qualifiedName, out found))
            return found;

        // The original text is kept as the cache key, because QualifiedNameParser.Parse takes
        // qualifiedName by ref and the searches use whatever value it leaves.
        string identifier = qualifiedName;

        string @namespace, typeName;
        bool isTypeComplete, typeIsGeneric;
        QualifiedNameParser.Parse(ref qualifiedName, out @namespace, out typeName, out isTypeComplete, out typeIsGeneric);

        // An incomplete type, or a parse that yields no namespace part, is cached as false so the
        // parse is not repeated for that string.
        if (!isTypeComplete || @namespace.Length == 0)
        {
            this.qualifiedTypeCache.Add(identifier, false);
            return false;
        }

        // These ref values are shared across every script in both loops, so what one script stores
        // is passed on to the next script's IsQualifiedType call.
        string fileNamespace = null, scopeFileNamespace = null, scopeFileName = null;

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.IsQualifiedType(qualifiedName, typeName, @namespace, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, typeIsGeneric))
            {
                this.qualifiedTypeCache.Add(identifier, true);
                return true;
            }
        }

        foreach (var script in this.references.Items)
        {
            if (script.IsQualifiedType(qualifiedName, typeName, @namespace, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, typeIsGeneric))
            {
                this.qualifiedTypeCache.Add(identifier, true);
                return true;
            }
        }

        this.qualifiedTypeCache.Add(identifier, false);
        return false;
    }

    /// <summary>
    /// Looks an identifier up as an enum in sources, then references, and caches the outcome in
    /// enumCache. A hit also stores the out value the script reported as a key in sourceEnumCache
    /// or referenceEnumCache, which IsSourceEnum and IsReferenceEnum then read as a known enum
    /// name.
    /// </summary>
    internal bool IsEnum(string identifier)
    {
        bool found;
        if (this.enumCache.TryGetValue(identifier, out found))
            return found;

        string typeName = IdentifierParser.GetTypeName(identifier);

        foreach (var script in this.sourceFiles.Items)
        {
            string fileNamespace;
            if (script.IsEnum(identifier, typeName, out fileNamespace))
            {
                this.enumCache.Add(identifier, true);
                if (!this.sourceEnumCache.ContainsKey(fileNamespace))
                    this.sourceEnumCache.Add(fileNamespace, true);

                return true;
            }
        }

        foreach (var script in this.references.Items)
        {
            string fileNamespace;
            if (script.IsEnum(identifier, typeName, out fileNamespace))
            {
                this.enumCache.Add(identifier, true);
                if (!this.referenceEnumCache.ContainsKey(fileNamespace))
                    this.referenceEnumCache.Add(fileNamespace, true);

                return true;
            }
        }

        this.enumCache.Add(identifier, false);
        return false;
    }

    /// <summary>
    /// Source-only variant that shares enumCache with IsEnum, so a cached answer from either set is
    /// returned as is. A source hit is cached; a miss returns false without adding an entry.
    /// </summary>
    internal bool IsSourceEnumType(string identifier)
    {
        bool found;
        if (this.enumCache.TryGetValue(identifier, out found))
            return found;

        string typeName = IdentifierParser.GetTypeName(identifier);

        foreach (var script in this.sourceFiles.Items)
        {
            string fileNamespace;
            if (script.IsEnum(identifier, typeName, out fileNamespace))
            {
                this.enumCache.Add(identifier, true);
                if (!this.sourceEnumCache.ContainsKey(fileNamespace))
                    this.sourceEnumCache.Add(fileNamespace, true);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the name-only IsEnumName check on references. A hit also fills enumCache if that key is
    /// absent, so IsEnum later returns true for that exact string.
    /// </summary>
    internal bool IsReferenceEnum(string enumName)
    {
        bool found;
        if (this.referenceEnumCache.TryGetValue(enumName, out found))
            return found;

        foreach (var script in this.references.Items)
        {
            if (script.IsEnumName(enumName))
            {
                this.referenceEnumCache.Add(enumName, true);
                if (!this.enumCache.ContainsKey(enumName))
                    this.enumCache.Add(enumName, true);

                return true;
            }
        }

        this.referenceEnumCache.Add(enumName, false);
        return false;
    }

    /// <summary>
    /// Source counterpart of IsReferenceEnum, with its own cache and the same seeding of enumCache.
    /// </summary>
    internal bool IsSourceEnum(string enumName)
    {
        bool found;
        if (this.sourceEnumCache.TryGetValue(enumName, out found))
            return found;

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.IsEnumName(enumName))
            {
                this.sourceEnumCache.Add(enumName, true);
                if (!this.enumCache.ContainsKey(enumName))
                    this.enumCache.Add(enumName, true);

                return true;
            }
        }

        this.sourceEnumCache.Add(enumName, false);
        return false;
    }

    // Determines if the specified identifier is for an enum or just a field.
    internal bool IsEnumMember(string identifier)
    {
        // No period in the string means it's just an identifier (which will always be a field and not an enum).
        if (identifier.IndexOf('.') == -1)
            return false;

        // GetTreeIdentifier extracts the leading dotted identifier; an empty result leaves nothing
        // to test.
        string treeIdentifier = IdentifierParser.GetTreeIdentifier(identifier, -1, TreeOptions.None).Trim();
        if (treeIdentifier.Length == 0)
            return false;

        // If there are binary or-ed combos there will be other text after, but we don't care (just need one enum, which there will be any1
        // time there is more than 1 node for the identifier.
        if (treeIdentifier.Length < identifier.Length)
        {
            // When text follows the extracted identifier, only a bitwise |, & or ^ operator is
            // accepted, and any other next character gives false. For "Color.Red | Color.Green",
            // if the tree identifier is "Color.Red" and the next character found is '|', the check
            // continues.
            char ch = TextScanner.GetNextChar(identifier, treeIdentifier.Length);
            if (ch != '|' && ch != '&' && ch != '^')
                return false;
        }

        // Everything before the last period is the candidate enum type: "Color.Red" gives "Color",
        // and "NS.Color.Red" gives "NS.Color", which IsEnum then resolves through its cache.
        int lastPeriod = treeIdentifier.LastIndexOf('.');
        if (lastPeriod == -1)
            return false;

        string preText = treeIdentifier.Substring(0, lastPeriod);

        if (this.IsEnum(preText))
            return true;

        return false;
    }

    /// <summary>
    /// Follows the same flow as IsEnum for structs: structCache holds the combined answer, and a
    /// hit adds the script's reported out value to sourceStructCache or referenceStructCache.
    /// </summary>
    internal bool IsStruct(string identifier)
    {
        bool found;
        if (this.structCache.TryGetValue(identifier, out found))
            return found;

        string typeName = IdentifierParser.GetTypeName(identifier);

        foreach (var script in this.sourceFiles.Items)
        {
            string fileName;
            if (script.IsStruct(identifier, typeName, out fileName))
            {
                this.structCache.Add(identifier, true);
                if (!this.sourceStructCache.ContainsKey(fileName))
                    this.sourceStructCache.Add(fileName, true);

                return true;
            }
        }

        foreach (var script in this.references.Items)
        {
            string fileName;
            if (script.IsStruct(identifier, typeName, out fileName))
            {
                this.structCache.Add(identifier, true);
                if (!this.referenceStructCache.ContainsKey(fileName))
                    this.referenceStructCache.Add(fileName, true);

                return true;
            }
        }

        this.structCache.Add(identifier, false);
        return false;
    }

    /// <summary>
    /// Name-only lookup over references, cached per structName. A hit also seeds structCache, so
    /// IsStruct answers true for the same string.
    /// </summary>
    internal bool IsReferenceStruct(string structName, int position)
    {
        bool found;
        if (this.referenceStructCache.TryGetValue(structName, out found))
            return found;

        foreach (var script in this.references.Items)
        {
            if (script.IsStructName(structName))
            {
                this.referenceStructCache.Add(structName, true);
                if (!this.structCache.ContainsKey(structName))
                    this.structCache.Add(structName, true);

                return true;
            }
        }

        this.referenceStructCache.Add(structName, false);
        return false;
    }

    internal bool IsSourceStruct(string structName, int position)
    {
        bool found;
        if (this.sourceStructCache.TryGetValue(structName, out found))
            return found;

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.IsStructName(structName))
            {
                this.sourceStructCache.Add(structName, true);
                if (!this.structCache.ContainsKey(structName))
                    this.structCache.Add(structName, true);

                return true;
            }
        }

        this.sourceStructCache.Add(structName, false);
        return false;
    }

    /// <summary>
    /// Returns the first non-null set from source files only; null means no source file has derived
    /// types for the name.
    /// </summary>
    internal HashSet<DerivedTypeInfo> GetSourceDerivedTypes(string typeName, int position)
    {
        foreach (var script in this.sourceFiles.Items)
        {
            HashSet<DerivedTypeInfo> derivedTypes = script.GetDerivedTypes(typeName, position);
            if (derivedTypes != null)
                return derivedTypes;
        }

        return null;
    }

    /// <summary>
    /// Checks source files before references and stops at the first that lists the member under the
    /// type.
    /// </summary>
    internal bool IsMemberOfType(string memberName, int position, string typeName)
    {
        foreach (var script in this.sourceFiles.Items)
        {
            if (script.IsMemberOfType(memberName, position, typeName))
                return true;
        }

        foreach (var script in this.references.Items)
        {
            if (script.IsMemberOfType(memberName, position, typeName))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Finds where a name sits among Mono.Cecil generic parameters. The generic arguments
    /// collection is searched first, and the parameters collection only if neither argument index
    /// was found. Each of the four returned indexes is -1 when not found.
    /// </summary>
    internal GenericParameterIndexes GetGenericParameterIndexes(Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> genericParameters, Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> genericArguments, string name, string typeArguments, string suffix)
    {
        int genericArgsArrayIndex, genericArgsIdentifierArrayIndex;
        this.FindGenericParameterIndex(genericArguments, name, typeArguments, suffix, out genericArgsArrayIndex, out genericArgsIdentifierArrayIndex);

        int genericParamsArrayIndex = -1, genericParamsIdentifierArrayIndex = -1;
        if (genericArgsArrayIndex == -1 && genericArgsIdentifierArrayIndex == -1)
            this.FindGenericParameterIndex(genericParameters, name, typeArguments, suffix, out genericParamsArrayIndex, out genericParamsIdentifierArrayIndex);

        return new GenericParameterIndexes(genericArgsArrayIndex, genericArgsIdentifierArrayIndex, genericParamsArrayIndex, genericParamsIdentifierArrayIndex);
    }

    /// <summary>
    /// Scans in order and stops at the first match, filling at most one of the two indexes.
    /// arrayIndex marks a direct match on the entry's name; identifierArrayIndex marks a match
    /// between the entry's name and one of the pieces GenericArguments.Split returns. A null
    /// collection yields false with both indexes at -1.
    /// </summary>
    private bool FindGenericParameterIndex(Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> parameters, string name, string typeArguments, string suffix, out int arrayIndex, out int identifierArrayIndex)
    {
        arrayIndex = -1; identifierArrayIndex = -1;
        if (parameters == null)
            return false;

        for (int i = 0; i < parameters.Count; i++)
        {
            // A bare generic parameter counts only when there are no type arguments. For example,
            // name T with empty typeArguments matching the entry named T at index 1 gives
            // arrayIndex 1.
            if (parameters[i].IsGenericParameter && typeArguments.Length == 0 && name == parameters[i].Name)
            {
                arrayIndex = i;
                return true;
            }

            // For entries that contain a generic parameter: with type arguments, any split piece
            // equal to the entry's name sets identifierArrayIndex (pieces K and V match an entry
            // named V). Without type arguments, a name match counts only when a suffix is present.
            if (parameters[i].ContainsGenericParameter)
            {
                if (typeArguments.Length > 0)
                {
                    string[] genericParams = GenericArguments.Split(typeArguments);
                    foreach (var param in genericParams)
                    {
                        if (param == parameters[i].Name)
                        {
                            identifierArrayIndex = i;
                            return true;
                        }
                    }
                }
                else if (suffix.Length > 0 && name == parameters[i].Name)
                {
                    arrayIndex = i;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Parses the qualified name and rejects incomplete, namespace-less and generic types before
    /// asking sources, then references, whether the class is known. Nothing is cached, and the ref
    /// values pass from script to script.
    /// </summary>
    public bool IsKnownClass(string qualifiedName)
    {
        string @namespace, typeName;
        bool isTypeComplete, typeIsGeneric;
        QualifiedNameParser.Parse(ref qualifiedName, out @namespace, out typeName, out isTypeComplete, out typeIsGeneric);

        if (!isTypeComplete || @namespace.Length == 0)
            return false;

        if (typeIsGeneric)
            return false;

        string fileNamespace = null, scopeFileNamespace = null, scopeFileName = null;

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.IsKnownClass(qualifiedName, typeName, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, @namespace))
                return true;
        }

        foreach (var script in this.references.Items)
        {
            if (script.IsKnownClass(qualifiedName, typeName, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, @namespace))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same gating as IsKnownClass. flag stays false on every early return; otherwise it
    /// is whatever the first answering script sets.
    /// </summary>
    public bool TryGetClassFlag(string qualifiedName, out bool flag)
    {
        flag = false;

        string @namespace, typeName;
        bool isTypeComplete, typeIsGeneric;
        QualifiedNameParser.Parse(ref qualifiedName, out @namespace, out typeName, out isTypeComplete, out typeIsGeneric);

        if (!isTypeComplete || @namespace.Length == 0)
            return false;

        if (typeIsGeneric)
            return false;

        string fileNamespace = null, scopeFileNamespace = null, scopeFileName = null;

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.TryGetClassFlag(qualifiedName, typeName, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, @namespace, out flag))
                return true;
        }

        foreach (var script in this.references.Items)
        {
            if (script.TryGetClassFlag(qualifiedName, typeName, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, @namespace, out flag))
                return true;
        }

        return false;
    }

    /// <summary>
    /// References are searched before source files here.
    /// </summary>
    internal bool HasExtensionMethod(string methodName, string typeName, string typeArguments, int position)
    {
        foreach (var script in this.references.Items)
        {
            if (script.HasExtensionMethod(methodName, typeName, typeArguments, position))
                return true;
        }

        foreach (var script in this.sourceFiles.Items)
        {
            if (script.HasExtensionMethod(methodName, typeName, typeArguments, position))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Resolves the type of a member named by a qualified name. Parse splits the input, and its
    /// namespace part is what TryGetMemberTypeFromSource receives as memberName. References are
    /// tried before sources, and the ref values carry over from script to script.
    /// </summary>
    internal bool TryGetMemberType(string qualifiedName, out string typeReference, out string namespaceName, out string typeParameterList)
    {
        typeReference = "";
        namespaceName = "";
        typeParameterList = "";

        string @namespace, typeName;
        bool isTypeComplete, typeIsGeneric;
        QualifiedNameParser.Parse(ref qualifiedName, out @namespace, out typeName, out isTypeComplete, out typeIsGeneric);

        if (!isTypeComplete || @namespace.Length == 0)
            return false;

        string fileNamespace = null, scopeFileNamespace = null, scopeFileName = null;

        foreach (var script in this.references.Items)
        {
            if (this.TryGetMemberTypeFromSource(script, qualifiedName, typeName, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, @namespace, out typeReference, out namespaceName, out typeParameterList, typeIsGeneric))
                return true;
        }

        foreach (var script in this.sourceFiles.Items)
        {
            if (this.TryGetMemberTypeFromSource(script, qualifiedName, typeName, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, @namespace, out typeReference, out namespaceName, out typeParameterList, typeIsGeneric))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Asks one script for the member, then derives the three outputs from the result. If no member
    /// is found but this or an earlier FindMember call left a non-empty fileNamespace and
    /// scopeFileName, these become the element type and suffix for the LINQ table, with memberName
    /// as the method name.
    /// </summary>
    private bool TryGetMemberTypeFromSource(TypeSource script, string qualifiedName, string typeName, ref string fileNamespace, ref string scopeFileNamespace, ref string scopeFileName, string memberName, out string typeReference, out string namespaceName, out string typeParameterList, bool typeIsGeneric)
    {
        typeReference = "";
        namespaceName = "";
        typeParameterList = "";

        if (qualifiedName.Length == 0)
            return false;

        var result = script.FindMember(qualifiedName, MemberKind.None, typeName, ref fileNamespace, ref scopeFileNamespace, ref scopeFileName, memberName, typeIsGeneric, out bool found);
        if (result == null && fileNamespace != null && fileNamespace.Length > 0 && scopeFileName != null && scopeFileName.Length > 0)
        {
            if (this.TryGetLinqMethodType(memberName, fileNamespace, scopeFileName, out typeReference, out namespaceName, out typeParameterList))
                return true;
        }

        if (result != null && result.HasType)
        {
            string typeRef, namespaceString1, typeParameterList1;
            // Generic or directly found members take only the generic path. If that path fails,
            // the method returns false instead of trying the plain reference below. The |
            // evaluates both bool operands.
            if (typeIsGeneric | found)
            {
                if (result.ResultType.TryGetGenericTypeReference(qualifiedName, found, out typeRef, out namespaceString1, out typeParameterList1, false))
                {
                    typeReference = typeRef;
                    namespaceName = namespaceString1;
                    typeParameterList = typeParameterList1;
                    return true;
                }

                return false;
            }

            // Non-generic case: the reference that TryGetTypeReference builds is preferred;
            // otherwise ResultType's own TypeReference, Namespace and TypeParameterList are
            // copied. Either way, a typed result returns true.
            string typeReference1, namespaceString, typeParameters;
            if (result.ResultType.TryGetTypeReference(qualifiedName, out typeReference1, out namespaceString, out typeParameters, false))
            {
                typeReference = typeReference1;
                namespaceName = namespaceString;
                typeParameterList = typeParameters;
            }
            else
            {
                typeReference = result.ResultType.TypeReference;
                namespaceName = result.ResultType.Namespace;
                typeParameterList = result.ResultType.TypeParameterList;
            }

            return true;
        }

        return false;
    }

    // This handles cases like this:
    // Dim Count = theTypes.Where(Function(t) t.Name = Value).Count()
    private bool TryGetLinqMethodType(string methodName, string elementType, string elementSuffix, out string resultType, out string resultSuffix, out string resultTypeParameters)
    {
        // Maps a LINQ method name to its result type. Unknown names return false with all three
        // outputs empty.
        resultType = ""; resultSuffix = ""; resultTypeParameters = "";

        switch (methodName)
        {
            case "Count":
            {
                // Count, LongCount and Average map to int, long and double, using the keyword text
                // from LanguageText.
                resultType = LanguageText.GetTypeKeyword(BuiltInType.Int);
                return true;
            }
            case "LongCount":
            {
                resultType = LanguageText.GetTypeKeyword(BuiltInType.Long);
                return true;
            }
            case "Average":
            {
                resultType = LanguageText.GetTypeKeyword(BuiltInType.Double);
                return true;
            }
            // ToArray returns the element type and its suffix unchanged.
            case "ToArray":
            {
                resultType = elementType;
                resultSuffix = elementSuffix;
                return true;
            }
            case "ToList":
            {
                resultType = "System.Collections.Generic.List";
                // App.CSTOVB_FRAMEWORK selects Visual Basic generic syntax: element type Widget
                // gives "(Of Widget)" when it is set and "<Widget>" otherwise.
                if (App.CSTOVB_FRAMEWORK)
                    resultTypeParameters = "(Of " + elementType + ")";
                else
                    resultTypeParameters = "<" + elementType + ">";

                return true;
            }
            case "All":
            case "Any":
            case "Contains":
            case "SequenceEqual":
            {
                resultType = LanguageText.GetTypeKeyword(BuiltInType.Boolean);
                return true;
            }
            case "CopyToDataTable":
            {
                resultType = "System.Data.DataTable";
                return true;
            }
            // Sequence-returning operators all map to IEnumerable of the element type, with type
            // parameters built the same way as for ToList.
            case "Union":
            case "Where":
            case "Intersect":
            case "SkipWhile":
            case "TakeWhile":
            case "Concat":
            case "Except":
            case "Distinct":
            case "AsEnumerable":
            case "DefaultIfEmpty":
            case "Skip":
            case "Take":
            {
                resultType = "System.Collections.Generic.IEnumerable";
                if (App.CSTOVB_FRAMEWORK)
                    resultTypeParameters = "(Of " + elementType + ")";
                else
                    resultTypeParameters = "<" + elementType + ">";

                return true;
            }
            // Element-returning operators, Max, Min, Sum and Aggregate among them, give the
            // element type itself with no suffix or type parameters.
            case "First":
            case "Max":
            case "Min":
            case "Aggregate":
            case "ElementAt":
            case "Single":
            case "LastOrDefault":
            case "SingleOrDefault":
            case "FirstOrDefault":
            case "Last":
            case "ElementAtOrDefault":
            case "Sum":
            {
                resultType = elementType;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// sourceFiles is not readonly, so ResetSourceFiles can replace it; references is created once
    /// per instance.
    /// </summary>
    protected SourceFileSet sourceFiles = new SourceFileSet();
    protected readonly ReferenceSet references = new ReferenceSet();

    /// <summary>
    /// Memo tables are keyed by the exact string queried and remember both hits and misses.
    /// Separate reference and source tables let set-specific queries answer without scanning, while
    /// enumCache and structCache hold combined answers.
    /// </summary>
    private readonly Dictionary<string, bool> qualifiedTypeCache = new Dictionary<string, bool>();
    private readonly Dictionary<string, bool> enumCache = new Dictionary<string, bool>();
    private readonly Dictionary<string, bool> referenceEnumCache = new Dictionary<string, bool>();
    private readonly Dictionary<string, bool> sourceEnumCache = new Dictionary<string, bool>();
    private readonly Dictionary<string, bool> structCache = new Dictionary<string, bool>();
    private readonly Dictionary<string, bool> referenceStructCache = new Dictionary<string, bool>();
    private readonly Dictionary<string, bool> sourceStructCache = new Dictionary<string, bool>();
    /// <summary>
    /// Namespace memo tables store an empty string for names that have no namespace.
    /// </summary>
    private readonly Dictionary<string, string> namespaceCache = new Dictionary<string, string>();
    private readonly Dictionary<string, string> referenceNamespaceCache = new Dictionary<string, string>();
    private readonly Dictionary<string, string> sourceNamespaceCache = new Dictionary<string, string>();
    /// <summary>
    /// Existence memos for the namespace checks, written on both hits and misses.
    /// </summary>
    private readonly Dictionary<string, bool> referenceNamespaceExistsCache = new Dictionary<string, bool>();
    private readonly Dictionary<string, bool> sourceNamespaceExistsCache = new Dictionary<string, bool>();
}
