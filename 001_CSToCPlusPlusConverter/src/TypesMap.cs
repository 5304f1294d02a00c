/*
 * Keeps the converter's symbol tables for one conversion and answers type, inheritance and member
 * questions from them. The tables cover declared types, the variables and methods of each type,
 * the current method's locals, and which files import which names. Most member lookups read the
 * caller's position from ConversionContext.Instance (current type and arity, base type, enclosing
 * types, namespace), so the same text can resolve differently depending on where conversion
 * stands. Member resolution splits an expression into qualifier and name, then ResolveQualifier
 * decides whether to search the current type or every type, and candidates are filtered by kind,
 * argument shape and indexability. Three memo tables are keyed only by the looked-up text, so
 * results persist until ClearMemberCaches or ClearResolvedVariables empties them.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// Within this class the member maps and LocalVariables are only read or cleared. Entries reach
/// them through the protected fields. Types are added through AddType.
/// </summary>
internal abstract class TypesMap
{
    /// <summary>
    /// Keyed by the type name that ConversionContext reports as CurrentTypeName, or by the current
    /// namespace plus "." plus the base type name. Searches walk each list in insertion order and
    /// take the first match.
    /// </summary>
    protected readonly Dictionary<string, List<VariableMember>> VariablesByType;
    /// <summary>
    /// This map and MethodsByName are only cleared in this class; every lookup shown here goes
    /// through the by-type maps.
    /// </summary>
    protected readonly Dictionary<string, List<VariableMember>> VariablesByName;
    protected readonly Dictionary<string, List<MethodMember>> MethodsByType;
    protected readonly Dictionary<string, List<MethodMember>> MethodsByName;
    /// <summary>
    /// Maps an imported name to the set of file names whose import lines ended in it. Filled by
    /// RegisterImport, extended by CopyImports, and read for the current namespace by
    /// ImportingFiles.
    /// </summary>
    private readonly Dictionary<string, HashSet<string>> _importingFiles = new Dictionary<string, HashSet<string>>();
    /// <summary>
    /// Buckets every registered type under its simple name, including entries that share a full
    /// name, so FindType can choose among same-named candidates.
    /// </summary>
    protected readonly Dictionary<string, List<TypeEntry>> TypesByName = new Dictionary<string, List<TypeEntry>>();
    /// <summary>
    /// Keyed by FullName with the arity appended as text. Only the first entry registered under a
    /// key is kept, so a later duplicate is reachable only through TypesByName.
    /// </summary>
    private readonly Dictionary<string, TypeEntry> _typesByFullName = new Dictionary<string, TypeEntry>();
    /// <summary>
    /// Searched before any type member when an unqualified name is resolved, so a local hides a
    /// field or property of the same name.
    /// </summary>
    protected readonly List<VariableMember> LocalVariables = new List<VariableMember>();
    /// <summary>
    /// Memo of names that IsSystemName has classified as System-qualified. Neither ClearMaps nor
    /// either cache-clearing method empties it, so entries last for the object's lifetime.
    /// </summary>
    private readonly HashSet<string> _systemNames = new HashSet<string>();
    /// <summary>
    /// Caches FindVariable results by the exact text passed in, including a null entry for a miss.
    /// FindMethod uses the method cache the same way. Neither is used while App.DisableLookupCache
    /// is set.
    /// </summary>
    private readonly Dictionary<string, VariableMember> _variableCache = new Dictionary<string, VariableMember>();
    private readonly Dictionary<string, MethodMember> _methodCache = new Dictionary<string, MethodMember>();
    /// <summary>
    /// Memo for ResolveVariable keyed by the original expression text. It stores misses as entries
    /// with a null Variable, so repeated failing lookups stay cheap.
    /// </summary>
    private readonly Dictionary<string, ResolvedVariable> _resolvedVariables = new Dictionary<string, ResolvedVariable>();

    /// <summary>
    /// Visual Basic identifiers ignore case, so only in that mode do the four member maps use
    /// OrdinalIgnoreCase. The type maps, caches and import table compare ordinally in every mode.
    /// App.IsVisualBasic is read once here, so a later change to it does not change the comparers.
    /// </summary>
    protected TypesMap()
    {
        if (App.IsVisualBasic)
        {
            VariablesByType = new Dictionary<string, List<VariableMember>>(StringComparer.OrdinalIgnoreCase);
            VariablesByName = new Dictionary<string, List<VariableMember>>(StringComparer.OrdinalIgnoreCase);
            MethodsByType = new Dictionary<string, List<MethodMember>>(StringComparer.OrdinalIgnoreCase);
            MethodsByName = new Dictionary<string, List<MethodMember>>(StringComparer.OrdinalIgnoreCase);
            return;
        }
        VariablesByType = new Dictionary<string, List<VariableMember>>();
        VariablesByName = new Dictionary<string, List<VariableMember>>();
        MethodsByType = new Dictionary<string, List<MethodMember>>();
        MethodsByName = new Dictionary<string, List<MethodMember>>();
    }

    /// <summary>
    /// Empties the type, member and import tables but leaves LocalVariables, _systemNames and the
    /// three memo tables untouched. Callers refilling the maps also need ClearMemberCaches and
    /// ClearResolvedVariables, or stale cached members from the old maps are still returned.
    /// </summary>
    protected void ClearMaps()
    {
        _importingFiles.Clear();
        TypesByName.Clear();
        _typesByFullName.Clear();
        VariablesByType.Clear();
        VariablesByName.Clear();
        MethodsByType.Clear();
        MethodsByName.Clear();
    }

    /// <summary>
    /// Cache keys hold only the name passed in, not the current type. A member found while
    /// converting one type is therefore returned for the same name in another type until this runs.
    /// </summary>
    public void ClearMemberCaches()
    {
        _variableCache.Clear();
        _methodCache.Clear();
    }

    /// <summary>
    /// Needed whenever LocalVariables, the member maps or the current type change, because each
    /// memo entry records a member, or a miss, for an expression text alone.
    /// </summary>
    public void ClearResolvedVariables()
    {
        _resolvedVariables.Clear();
    }

    /// <summary>
    /// Builds a new flat list on each read by walking every simple-name bucket. Order follows
    /// dictionary enumeration, and duplicates sharing a full name all appear.
    /// </summary>
    public List<TypeEntry> Types
    {
        get
        {
            List<TypeEntry> types = new List<TypeEntry>();
            foreach (string key in TypesByName.Keys)
            {
                foreach (TypeEntry type in TypesByName[key])
                {
                    types.Add(type);
                }
            }
            return types;
        }
    }

    /// <summary>
    /// Looks up the current type by the same composite key AddType builds. For example,
    /// CurrentTypeName "Ns.Box" with CurrentTypeArity 1 reads key "Ns.Box1". Returns null when
    /// nothing is registered, when there is no current type name, or when the key is absent.
    /// </summary>
    public TypeEntry CurrentType
    {
        get
        {
            if (TypesByName.Count == 0)
            {
                return null;
            }
            string typeName = ConversionContext.Instance.CurrentTypeName;
            if (typeName.Length == 0)
            {
                return null;
            }
            TypeEntry type;
            if (_typesByFullName.TryGetValue(typeName + ConversionContext.Instance.CurrentTypeArity.ToString(), out type))
            {
                return type;
            }
            return null;
        }
    }

    /// <summary>
    /// Always appends to the simple-name bucket, but registers the full key only once. For an entry
    /// with FullName "A.Map" and Arity 2 the key is "A.Map2"; a second entry with the same key is
    /// kept in the bucket only.
    /// </summary>
    public void AddType(string simpleName, TypeEntry type)
    {
        List<TypeEntry> types;
        if (TypesByName.TryGetValue(simpleName, out types))
        {
            types.Add(type);
        }
        else
        {
            TypesByName.Add(simpleName, new List<TypeEntry> { type });
        }
        string fullKey = type.FullName + type.Arity.ToString();
        if (!_typesByFullName.ContainsKey(fullKey))
        {
            _typesByFullName.Add(fullKey, type);
        }
    }

    /// <summary>
    /// Passes arity -1, the same value the other arity-less overloads here use.
    /// </summary>
    public TypeEntry FindType(string name)
    {
        return FindType(name, -1);
    }

    public TypeEntry FindType(string name, int arity)
    {
        string fullName;
        return FindType(name, arity, out fullName);
    }

    /// <summary>
    /// Narrows candidates to the bucket for the simple name that NameUtility.GetSimpleName
    /// extracts. TypeHelper.FindBestMatch then picks among them using the full text and arity.
    /// fullName is the chosen entry's FullName, or "" when nothing matches or no types are
    /// registered.
    /// </summary>
    public TypeEntry FindType(string name, int arity, out string fullName)
    {
        if (TypesByName.Count == 0)
        {
            fullName = "";
            return null;
        }
        string simpleName = NameUtility.GetSimpleName(name);
        List<TypeEntry> candidates;
        if (TypesByName.TryGetValue(simpleName, out candidates))
        {
            TypeEntry type = TypeHelper.FindBestMatch<TypeEntry>(name, arity, candidates);
            if (type != null)
            {
                fullName = type.FullName;
                return type;
            }
        }
        fullName = "";
        return null;
    }

    public TypeEntry FindTypeExact(string name)
    {
        return FindTypeExact(name, -1);
    }

    /// <summary>
    /// Two modes. With arity -1 it scans the simple-name bucket for an entry whose FullName equals
    /// name exactly, and the first one wins. With any other arity it is a direct lookup of name
    /// plus arity text in _typesByFullName, so name must be the full name.
    /// </summary>
    public TypeEntry FindTypeExact(string name, int arity)
    {
        if (arity == -1)
        {
            if (TypesByName.Count == 0)
            {
                return null;
            }
            string simpleName = NameUtility.GetSimpleName(name);
            List<TypeEntry> candidates;
            if (TypesByName.TryGetValue(simpleName, out candidates))
            {
                foreach (TypeEntry candidate in candidates)
                {
                    if (candidate.FullName == name)
                    {
                        return candidate;
                    }
                }
            }
        }
        else
        {
            TypeEntry type;
            if (_typesByFullName.TryGetValue(name + arity.ToString(), out type))
            {
                return type;
            }
        }
        return null;
    }

    /// <summary>
    /// These TypeExists overloads all go through the FindType best-match search, not the exact one.
    /// Only TypeExistsExact uses FindTypeExact.
    /// </summary>
    public bool TypeExists(string name)
    {
        return FindType(name, -1) != null;
    }

    public bool TypeExists(string name, out TypeEntry type)
    {
        type = FindType(name, -1);
        return type != null;
    }

    public bool TypeExists(string name, int arity)
    {
        return FindType(name, arity) != null;
    }

    public bool TypeExists(string name, int arity, out TypeEntry type)
    {
        type = FindType(name, arity);
        return type != null;
    }

    public bool TypeExistsExact(string name, int arity)
    {
        return FindTypeExact(name, arity) != null;
    }

    /// <summary>
    /// Resolves through FindType, so a loosely written name still finds the type. Returns null both
    /// for an unknown type and for a type whose BaseTypes is null.
    /// </summary>
    public List<TypeReference> GetBaseTypes(string name, int arity)
    {
        TypeEntry type = FindType(name, arity);
        if (type != null)
        {
            return type.BaseTypes;
        }
        return null;
    }

    /// <summary>
    /// Walks base types depth-first and appends each resolved full name once. The names list
    /// doubles as the visited set that stops the recursion revisiting a type. A base that FindType
    /// cannot resolve is appended under its written name and not expanded further. A null baseTypes
    /// list adds nothing.
    /// </summary>
    public void CollectBaseTypeNames(List<TypeReference> baseTypes, List<string> names)
    {
        if (baseTypes == null)
        {
            return;
        }
        foreach (TypeReference baseType in baseTypes)
        {
            string fullName;
            TypeEntry type = FindType(baseType.Name, baseType.Arity, out fullName);
            if (type != null)
            {
                if (!names.Contains(fullName))
                {
                    names.Add(fullName);
                    // Cancellation returns with the names gathered so far, leaving the list
                    // partial but valid.
                    if (App.IsCancelled)
                    {
                        return;
                    }
                    CollectBaseTypeNames(type.BaseTypes, names);
                }
            }
            else
            {
                names.Add(baseType.Name);
            }
        }
    }

    /// <summary>
    /// Answers whether ancestorName appears anywhere above typeName, through BaseTypes first and
    /// then BaseClass, recursing into project types and also asking LibraryTypes for bases outside
    /// the project. A type is never reported as inheriting from itself. An unknown typeName and a
    /// cancelled run both yield false.
    /// </summary>
    public bool InheritsFrom(string typeName, int arity, string ancestorName)
    {
        if (typeName == ancestorName)
        {
            return false;
        }
        TypeEntry type = FindType(typeName, arity);
        if (type != null)
        {
            if (type.BaseTypes != null)
            {
                foreach (TypeReference baseType in type.BaseTypes)
                {
                    // NamesMatch is tried in both argument orders, so either side may be the
                    // shorter, less qualified spelling.
                    if (TypeHelper.NamesMatch(ancestorName, baseType.ResolvedName) || TypeHelper.NamesMatch(baseType.ResolvedName, ancestorName))
                    {
                        return true;
                    }
                    // Skipping a base written with the same name as the type, or with the type's
                    // own qualified name, keeps a self-reference from recursing forever.
                    if (baseType.Name != typeName)
                    {
                        if (App.IsCancelled)
                        {
                            return false;
                        }
                        if (baseType.QualifiedName != type.QualifiedName)
                        {
                            if (InheritsFrom(baseType.ResolvedName, baseType.Arity, ancestorName))
                            {
                                return true;
                            }
                            if (LibraryTypes.Instance.InheritsFrom(baseType.ResolvedName, baseType.Arity, ancestorName))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            // The base class is checked after the base type list, with the same self-reference
            // guard and the same library fallback.
            if (type.BaseClass != null)
            {
                if (App.IsCancelled)
                {
                    return false;
                }
                if (type.BaseClass.QualifiedName != type.QualifiedName)
                {
                    if (InheritsFrom(type.BaseClass.ResolvedName, type.BaseClass.Arity, ancestorName))
                    {
                        return true;
                    }
                    if (LibraryTypes.Instance.InheritsFrom(type.BaseClass.ResolvedName, type.BaseClass.Arity, ancestorName))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Adds every base type reference reachable from typeName into ancestors, recursing through
    /// project types found by FindType. The HashSet keeps a reference from being stored twice. A
    /// reference is added before its own bases are visited, so on cancellation the set holds what
    /// was reached so far.
    /// </summary>
    public void CollectAncestors(string typeName, int arity, HashSet<TypeReference> ancestors)
    {
        TypeEntry type = FindType(typeName, arity);
        if (type != null)
        {
            if (type.BaseTypes != null)
            {
                foreach (TypeReference baseType in type.BaseTypes)
                {
                    ancestors.Add(baseType);
                    if (App.IsCancelled)
                    {
                        return;
                    }
                    if (baseType.QualifiedName != type.QualifiedName)
                    {
                        CollectAncestors(baseType.ResolvedName, baseType.Arity, ancestors);
                    }
                }
            }
            if (type.BaseClass != null)
            {
                if (App.IsCancelled)
                {
                    return;
                }
                if (type.BaseClass.QualifiedName != type.QualifiedName)
                {
                    CollectAncestors(type.BaseClass.ResolvedName, type.BaseClass.Arity, ancestors);
                }
            }
        }
    }

    /// <summary>
    /// Same walk as CollectAncestors, but each level uses FindTypeExact. The resolved names and
    /// arities must therefore identify types precisely, or that branch stops.
    /// </summary>
    public void CollectAncestorsExact(string typeName, int arity, HashSet<TypeReference> ancestors)
    {
        TypeEntry type = FindTypeExact(typeName, arity);
        if (type != null)
        {
            if (type.BaseTypes != null)
            {
                foreach (TypeReference baseType in type.BaseTypes)
                {
                    ancestors.Add(baseType);
                    if (App.IsCancelled)
                    {
                        return;
                    }
                    if (baseType.QualifiedName != type.QualifiedName)
                    {
                        CollectAncestorsExact(baseType.ResolvedName, baseType.Arity, ancestors);
                    }
                }
            }
            if (type.BaseClass != null)
            {
                if (App.IsCancelled)
                {
                    return;
                }
                if (type.BaseClass.QualifiedName != type.QualifiedName)
                {
                    CollectAncestorsExact(type.BaseClass.ResolvedName, type.BaseClass.Arity, ancestors);
                }
            }
        }
    }

    /// <summary>
    /// Records a base type on the entry for the current type, and does nothing when there is no
    /// current type or the name is empty. The argument count comes from typeArguments and is passed
    /// with the name to TypeHelper.GetFullTypeName to build the full name stored in the new
    /// TypeReference.
    /// </summary>
    public void AddBaseTypeToCurrent(string name, string typeArguments)
    {
        TypeEntry type = CurrentType;
        if (type == null)
        {
            return;
        }
        if (name.Length > 0)
        {
            int argumentCount = typeArguments.Length > 0 ? GenericsHelper.CountTypeArguments(typeArguments) : 0;
            string fullName = TypeHelper.GetFullTypeName(name, argumentCount);
            type.AddBaseType(new TypeReference(NameUtility.GetSimpleName(name), name, fullName, typeArguments));
        }
    }

    /// <summary>
    /// Follows only the BaseClass chain, not implemented interfaces. The first step uses the
    /// best-match FindType and later steps use exact lookups. Every level must have the requested
    /// arity and a base class whose arity equals ancestorArity, or the walk stops with false.
    /// </summary>
    public bool ClassInheritsFrom(string typeName, int arity, string ancestorName, int ancestorArity)
    {
        if (typeName == ancestorName)
        {
            return false;
        }
        TypeEntry type = FindType(typeName, arity);
        if (type != null && type.BaseClass != null && type.Arity == arity && type.BaseClass.Arity == ancestorArity)
        {
            if (TypeHelper.NamesMatch(ancestorName, type.BaseClass.ResolvedName) || TypeHelper.NamesMatch(type.BaseClass.ResolvedName, ancestorName))
            {
                return true;
            }
            // A base class written with the type's own name is not followed, which stops a
            // self-reference from recursing.
            if (type.BaseClass.Name != typeName)
            {
                if (App.IsCancelled)
                {
                    return false;
                }
                return ClassInheritsFromExact(type.BaseClass.ResolvedName, type.BaseClass.Arity, ancestorName, ancestorArity);
            }
        }
        return false;
    }

    /// <summary>
    /// Exact-lookup form used for each step after the first. The same arity rules and
    /// self-reference guard apply.
    /// </summary>
    public bool ClassInheritsFromExact(string typeName, int arity, string ancestorName, int ancestorArity)
    {
        if (typeName == ancestorName)
        {
            return false;
        }
        TypeEntry type = FindTypeExact(typeName, arity);
        if (type != null && type.BaseClass != null && type.Arity == arity && type.BaseClass.Arity == ancestorArity)
        {
            if (TypeHelper.NamesMatch(ancestorName, type.BaseClass.ResolvedName) || TypeHelper.NamesMatch(type.BaseClass.ResolvedName, ancestorName))
            {
                return true;
            }
            if (type.BaseClass.Name != typeName)
            {
                if (App.IsCancelled)
                {
                    return false;
                }
                return ClassInheritsFromExact(type.BaseClass.ResolvedName, type.BaseClass.Arity, ancestorName, ancestorArity);
            }
        }
        return false;
    }

    /// <summary>
    /// Compares two parameter lists position by position. Both null counts as a match, and only one
    /// null as a mismatch. Counts must be equal. At each position the array suffixes must be
    /// identical, type arguments must match element-wise, and differing type names must be
    /// reconciled through NamesMatch.
    /// </summary>
    public bool ParametersMatch(List<ParameterEntry> first, List<ParameterEntry> second)
    {
        if (first == null && second == null)
        {
            return true;
        }
        if (first == null || second == null)
        {
            return false;
        }
        if (first.Count == second.Count)
        {
            if (first.Count > 0)
            {
                for (int i = 0; i < first.Count; i++)
                {
                    if (first[i].ArraySuffix != second[i].ArraySuffix)
                    {
                        return false;
                    }
                    // Type argument strings that differ textually can still match. Both must be
                    // non-empty, and after stripping the angle brackets and splitting on top-level
                    // commas, the parts must match pairwise through TypesMatch. A generic
                    // parameter against a non-generic one is a mismatch.
                    if (first[i].TypeArguments != second[i].TypeArguments)
                    {
                        if (first[i].TypeArguments.Length == 0 || second[i].TypeArguments.Length == 0)
                        {
                            return false;
                        }
                        string firstArguments = GenericsHelper.StripAngleBrackets(first[i].TypeArguments);
                        string secondArguments = GenericsHelper.StripAngleBrackets(second[i].TypeArguments);
                        string[] firstParts = StringSplitter.SplitOutsideBrackets(firstArguments, ',', false);
                        string[] secondParts = StringSplitter.SplitOutsideBrackets(secondArguments, ',', false);
                        if (firstParts.Length != secondParts.Length)
                        {
                            return false;
                        }
                        for (int j = 0; j < firstParts.Length; j++)
                        {
                            if (!TypesMatch(firstParts[j].Trim(), secondParts[j].Trim()))
                            {
                                return false;
                            }
                        }
                    }
                    // Differing names match only when the shorter one, given first to NamesMatch,
                    // is accepted against the longer. For example, "List" against
                    // "Collections.List" goes to NamesMatch("List", "Collections.List"). Two
                    // different names of equal length never match.
                    if (first[i].TypeName != second[i].TypeName)
                    {
                        if (first[i].TypeName.Length > second[i].TypeName.Length)
                        {
                            if (!TypeHelper.NamesMatch(second[i].TypeName, first[i].TypeName))
                            {
                                return false;
                            }
                        }
                        else if (second[i].TypeName.Length > first[i].TypeName.Length)
                        {
                            if (!TypeHelper.NamesMatch(first[i].TypeName, second[i].TypeName))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recursive comparison of two type strings, each split by NameUtility.SplitType into name,
    /// type arguments and suffix. It applies the same rules as ParametersMatch: identical suffixes,
    /// element-wise matching type arguments, and name reconciliation through NamesMatch with the
    /// shorter name first.
    /// </summary>
    private bool TypesMatch(string first, string second)
    {
        string firstName, firstArguments, firstSuffix;
        NameUtility.SplitType(first, out firstName, out firstArguments, out firstSuffix);
        string secondName, secondArguments, secondSuffix;
        NameUtility.SplitType(second, out secondName, out secondArguments, out secondSuffix);
        if (firstSuffix != secondSuffix)
        {
            return false;
        }
        if (firstArguments != secondArguments)
        {
            if (firstArguments.Length == 0 || secondArguments.Length == 0)
            {
                return false;
            }
            string firstInner = GenericsHelper.StripAngleBrackets(firstArguments);
            string secondInner = GenericsHelper.StripAngleBrackets(secondArguments);
            string[] firstParts = StringSplitter.SplitOutsideBrackets(firstInner, ',', false);
            string[] secondParts = StringSplitter.SplitOutsideBrackets(secondInner, ',', false);
            if (firstParts.Length != secondParts.Length)
            {
                return false;
            }
            for (int i = 0; i < firstParts.Length; i++)
            {
                if (!TypesMatch(firstParts[i].Trim(), secondParts[i].Trim()))
                {
                    return false;
                }
            }
        }
        if (firstName != secondName)
        {
            if (firstName.Length > secondName.Length)
            {
                if (!TypeHelper.NamesMatch(secondName, firstName))
                {
                    return false;
                }
            }
            else if (secondName.Length == firstName.Length || !TypeHelper.NamesMatch(firstName, secondName))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Best-match lookup. Null means the type is unknown or has no recorded base class.
    /// </summary>
    public TypeReference GetBaseClass(string name, int arity)
    {
        TypeEntry type = FindType(name, arity);
        if (type != null)
        {
            return type.BaseClass;
        }
        return null;
    }

    /// <summary>
    /// Uses the best-match lookup, so a partly qualified name can still be recognised as an enum.
    /// </summary>
    public bool IsEnum(string name)
    {
        TypeEntry type;
        return TypeExists(name, out type) && type.Kind == TypeKind.EnumType;
    }

    /// <summary>
    /// Returns the type name of a variable, or failing that of a method's return type, or "" when
    /// neither resolves. System-qualified names are rejected first. Text ending in ')' skips the
    /// variable lookup, since only a method can be called.
    /// </summary>
    public string GetMemberType(string expression)
    {
        if (IsSystemName(expression))
        {
            return "";
        }
        string methodType;
        if (!IsCall(expression))
        {
            string variableType = GetVariableType(expression);
            if (variableType.Length > 0)
            {
                return variableType;
            }
        }
        methodType = GetMethodReturnType(expression);
        if (methodType.Length > 0)
        {
            return methodType;
        }
        return "";
    }

    /// <summary>
    /// A name counts as System-qualified when it contains a dot and starts with "System." followed
    /// by at least one more character. For example "System.Math" qualifies, while "System" and
    /// "System." do not. Positive answers are remembered in _systemNames; negative ones are
    /// recomputed each call.
    /// </summary>
    public bool IsSystemName(string name)
    {
        if (_systemNames.Contains(name))
        {
            return true;
        }
        if (name.IndexOf('.') > -1 && name.Length > "System.".Length && StringUtility.StartsWithOrdinal(name, "System."))
        {
            _systemNames.Add(name);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same order as GetMemberType: System names fail, non-call text tries the variable type, then
    /// the method return type. All three outputs are "" on failure.
    /// </summary>
    public bool TryGetMemberType(string expression, out string typeName, out string typeArguments, out string arraySuffix)
    {
        if (IsSystemName(expression))
        {
            typeName = "";
            typeArguments = "";
            arraySuffix = "";
            return false;
        }
        if (!IsCall(expression) && TryGetVariableType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return true;
        }
        if (TryGetMethodType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return true;
        }
        typeName = "";
        typeArguments = "";
        arraySuffix = "";
        return false;
    }

    /// <summary>
    /// Converted counterpart of TryGetMemberType. It yields the target-language spellings from the
    /// Converted type fields, with the same rejection of System names and the same
    /// variable-then-method order.
    /// </summary>
    public bool TryGetConvertedMemberType(string expression, out string typeName, out string typeArguments, out string arraySuffix)
    {
        typeName = "";
        typeArguments = "";
        arraySuffix = "";
        if (IsSystemName(expression))
        {
            typeName = "";
            typeArguments = "";
            arraySuffix = "";
            return false;
        }
        if (!IsCall(expression) && TryGetConvertedVariableType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return true;
        }
        if (TryGetConvertedMethodType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the last character, so expression must be non-empty. Every caller in this class
    /// reaches it only after that has been ensured or an earlier call has already read the text.
    /// </summary>
    private bool IsCall(string expression)
    {
        if (expression[expression.Length - 1] == ')')
        {
            return true;
        }
        return false;
    }

    public VariableMember FindLocalVariable(string name)
    {
        if (LocalVariables.Count > 0 && Identifier.IsValid(name))
        {
            for (int i = 0; i < LocalVariables.Count; i++)
            {
                if (LocalVariables[i].Name.TrimStart('@') == name.TrimStart('@') || LocalVariables[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                {
                    return LocalVariables[i];
                }
            }
        }
        return null;
    }

    public bool IsLocalVariable(string name)
    {
        if (FindLocalVariable(name) != null)
        {
            return true;
        }
        return false;
    }

    public bool IsLocalArray(string name)
    {
        VariableMember variable = FindLocalVariable(name);
        return variable != null && variable.Type.IsArray;
    }

    /// <summary>
    /// True only for a local that has no converted name and whose source name matches, ignoring
    /// leading '@'.
    /// </summary>
    public bool IsUnrenamedLocal(string name)
    {
        if (LocalVariables.Count > 0 && Identifier.IsValid(name))
        {
            for (int i = 0; i < LocalVariables.Count; i++)
            {
                if (LocalVariables[i].ConvertedName.Length == 0 && LocalVariables[i].Name.TrimStart('@') == name.TrimStart('@'))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when some local's converted name matches, ignoring leading '@'. The source name is not
    /// consulted.
    /// </summary>
    public bool IsRenamedLocal(string name)
    {
        if (LocalVariables.Count > 0 && Identifier.IsValid(name))
        {
            for (int i = 0; i < LocalVariables.Count; i++)
            {
                if (LocalVariables[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Detects a clash: a different local, by source name, already uses convertedName. For example,
    /// if local "a" was renamed "x", asking ("b", "x") gives true and asking ("a", "x") gives
    /// false.
    /// </summary>
    public bool IsLocalNameTaken(string originalName, string convertedName)
    {
        if (LocalVariables.Count > 0 && Identifier.IsValid(convertedName))
        {
            for (int i = 0; i < LocalVariables.Count; i++)
            {
                if (LocalVariables[i].ConvertedName.TrimStart('@') == convertedName.TrimStart('@') && LocalVariables[i].Name.TrimStart('@') != originalName.TrimStart('@'))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Searches only the current type's variables and matches source or converted name. Hits and
    /// misses are cached under the exact text given, so "this.x" and "x" get separate entries.
    /// </summary>
    public VariableMember FindVariable(string name)
    {
        VariableMember cached;
        if (!App.DisableLookupCache && _variableCache.TryGetValue(name, out cached))
        {
            return cached;
        }
        if (VariablesByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<VariableMember> variables;
            if (VariablesByType.TryGetValue(typeName, out variables))
            {
                string memberName;
                // A leading "this." or "base." is dropped before matching. For example
                // "this.count" is compared as "count", while the cache still uses "this.count" as
                // its key.
                if (StringUtility.StartsWithOrdinal(name, Keywords.ThisKeyword + "."))
                {
                    memberName = name.Substring(Keywords.ThisKeyword.Length + 1);
                }
                else if (StringUtility.StartsWithOrdinal(name, Keywords.BaseKeyword + "."))
                {
                    memberName = name.Substring(Keywords.BaseKeyword.Length + 1);
                }
                else
                {
                    memberName = name;
                }
                for (int i = 0; i < variables.Count; i++)
                {
                    if (variables[i].Name.TrimStart('@') == memberName.TrimStart('@') || variables[i].ConvertedName.TrimStart('@') == memberName.TrimStart('@'))
                    {
                        if (!App.DisableLookupCache)
                        {
                            _variableCache.Add(name, variables[i]);
                        }
                        return variables[i];
                    }
                }
            }
        }
        // A miss is cached as null too, so later calls for the same text return null without
        // searching until ClearMemberCaches runs.
        if (!App.DisableLookupCache)
        {
            _variableCache.Add(name, null);
        }
        return null;
    }

    /// <summary>
    /// These IsVariable overloads share FindVariable and its cache. They differ only in what they
    /// pass back; the isStatic form reports false when nothing is found.
    /// </summary>
    public bool IsVariable(string name, out bool isStatic)
    {
        VariableMember variable = FindVariable(name);
        if (variable != null)
        {
            isStatic = variable.IsStatic;
            return true;
        }
        isStatic = false;
        return false;
    }

    public bool IsVariable(string name)
    {
        if (FindVariable(name) != null)
        {
            return true;
        }
        return false;
    }

    public bool IsVariable(string name, out VariableMember variable)
    {
        variable = FindVariable(name);
        if (variable != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Searches the current type only and matches converted names alone, ignoring leading '@'.
    /// Unlike FindVariable it neither strips "this." nor uses the cache.
    /// </summary>
    public bool IsRenamedVariable(string name)
    {
        if (VariablesByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<VariableMember> variables;
            if (VariablesByType.TryGetValue(typeName, out variables))
            {
                for (int i = 0; i < variables.Count; i++)
                {
                    if (variables[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsRenamedVariable(string name, out VariableMember variable)
    {
        if (VariablesByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<VariableMember> variables;
            if (VariablesByType.TryGetValue(typeName, out variables))
            {
                for (int i = 0; i < variables.Count; i++)
                {
                    if (variables[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                    {
                        variable = variables[i];
                        return true;
                    }
                }
            }
        }
        variable = null;
        return false;
    }

    /// <summary>
    /// True for a current-type variable that has no converted name and whose source name matches,
    /// ignoring leading '@'.
    /// </summary>
    public bool IsUnrenamedVariable(string name)
    {
        if (VariablesByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<VariableMember> variables;
            if (VariablesByType.TryGetValue(typeName, out variables))
            {
                for (int i = 0; i < variables.Count; i++)
                {
                    if (variables[i].ConvertedName.Length == 0 && variables[i].Name.TrimStart('@') == name.TrimStart('@'))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsUnrenamedVariable(string name, out VariableMember variable)
    {
        if (VariablesByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<VariableMember> variables;
            if (VariablesByType.TryGetValue(typeName, out variables))
            {
                for (int i = 0; i < variables.Count; i++)
                {
                    if (variables[i].ConvertedName.Length == 0 && variables[i].Name.TrimStart('@') == name.TrimStart('@'))
                    {
                        variable = variables[i];
                        return true;
                    }
                }
            }
        }
        variable = null;
        return false;
    }

    /// <summary>
    /// Uses the typeName given rather than the current type, and considers only static variables
    /// whose converted name matches, ignoring leading '@'.
    /// </summary>
    public bool HasStaticVariable(string typeName, string convertedName)
    {
        List<VariableMember> variables;
        if (VariablesByType.Count > 0 && Identifier.IsValid(convertedName) && VariablesByType.TryGetValue(typeName, out variables))
        {
            for (int i = 0; i < variables.Count; i++)
            {
                if (variables[i].IsStatic && variables[i].ConvertedName.TrimStart('@') == convertedName.TrimStart('@'))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsVariableInScope(string name)
    {
        if (FindVariableInScope(name) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks ConversionContext's enclosing type names in the order it yields them and returns the
    /// first variable matching by source or converted name. A nearer enclosing type can therefore
    /// hide an outer one only if it comes first in that sequence.
    /// </summary>
    private VariableMember FindVariableInScope(string name)
    {
        if (VariablesByType.Count > 0 && Identifier.IsValid(name))
        {
            foreach (string typeName in ConversionContext.Instance.EnclosingTypeNames)
            {
                List<VariableMember> variables;
                if (VariablesByType.TryGetValue(typeName, out variables))
                {
                    for (int i = 0; i < variables.Count; i++)
                    {
                        if (variables[i].Name.TrimStart('@') == name.TrimStart('@') || variables[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                        {
                            return variables[i];
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the method whose Key equals App.CurrentMethodKey after trimming, within the current
    /// type's list. Methods with an empty Key are never chosen, so an empty current key finds
    /// nothing.
    /// </summary>
    public MethodMember CurrentMethod
    {
        get
        {
            if (MethodsByType.Count > 0)
            {
                string typeName = ConversionContext.Instance.CurrentTypeName;
                List<MethodMember> methods;
                if (MethodsByType.TryGetValue(typeName, out methods))
                {
                    for (int i = 0; i < methods.Count; i++)
                    {
                        if (methods[i].Key.Length > 0 && methods[i].Key == App.CurrentMethodKey.Trim())
                        {
                            return methods[i];
                        }
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Returns false when the current method is unknown, and also when it is known but has no
    /// converted name; in that case the empty converted name is passed back.
    /// </summary>
    public bool TryGetCurrentMethodName(out string convertedName)
    {
        MethodMember method = CurrentMethod;
        if (method != null)
        {
            convertedName = method.ConvertedName;
            return convertedName.Length > 0;
        }
        convertedName = "";
        return false;
    }

    public bool TryGetCurrentMethodName(out string convertedName, out RenameKind renameKind)
    {
        MethodMember method = CurrentMethod;
        if (method != null && method.ConvertedName.Length > 0)
        {
            convertedName = method.ConvertedName;
            renameKind = method.RenameKind;
            return true;
        }
        convertedName = "";
        renameKind = RenameKind.None;
        return false;
    }

    /// <summary>
    /// Finds the variable through the cached FindVariable. It returns true only when a converted
    /// name exists, but passes back the rename kind of any variable found.
    /// </summary>
    public bool TryGetVariableConvertedName(string name, out string convertedName, out RenameKind renameKind)
    {
        VariableMember variable = FindVariable(name);
        if (variable != null)
        {
            renameKind = variable.RenameKind;
            convertedName = variable.ConvertedName;
            return convertedName.Length > 0;
        }
        renameKind = RenameKind.None;
        convertedName = "";
        return false;
    }

    /// <summary>
    /// Checks the given type, not the current one, for a static method whose converted name
    /// matches, ignoring leading '@'.
    /// </summary>
    public bool HasStaticMethod(string typeName, string convertedName)
    {
        List<MethodMember> methods;
        if (MethodsByType.Count > 0 && Identifier.IsValid(convertedName) && MethodsByType.TryGetValue(typeName, out methods))
        {
            for (int i = 0; i < methods.Count; i++)
            {
                if (methods[i].IsStatic && methods[i].ConvertedName.TrimStart('@') == convertedName.TrimStart('@'))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts current-type methods whose source or converted name matches, ignoring leading '@',
    /// which gives the number of overloads. Constructors are not excluded here. Zero results when
    /// no methods are registered or the type has none.
    /// </summary>
    public int CountMethods(string name)
    {
        if (MethodsByType.Count == 0)
        {
            return 0;
        }
        string typeName = ConversionContext.Instance.CurrentTypeName;
        int count = 0;
        List<MethodMember> methods;
        if (MethodsByType.TryGetValue(typeName, out methods))
        {
            for (int i = 0; i < methods.Count; i++)
            {
                if (methods[i].Name.TrimStart('@') == name.TrimStart('@') || methods[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Current-type method lookup with the same "this."/"base." stripping and null-on-miss caching
    /// as FindVariable. It uses its own cache, so a variable and a method of the same name do not
    /// collide.
    /// </summary>
    public MethodMember FindMethod(string name)
    {
        MethodMember cached;
        if (!App.DisableLookupCache && _methodCache.TryGetValue(name, out cached))
        {
            return cached;
        }
        if (MethodsByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<MethodMember> methods;
            if (MethodsByType.TryGetValue(typeName, out methods))
            {
                string memberName;
                if (StringUtility.StartsWithOrdinal(name, Keywords.ThisKeyword + "."))
                {
                    memberName = name.Substring(Keywords.ThisKeyword.Length + 1);
                }
                else if (StringUtility.StartsWithOrdinal(name, Keywords.BaseKeyword + "."))
                {
                    memberName = name.Substring(Keywords.BaseKeyword.Length + 1);
                }
                else
                {
                    memberName = name;
                }
                for (int i = 0; i < methods.Count; i++)
                {
                    // Constructors are skipped, so a call using the type's own name does not
                    // resolve to a constructor here.
                    if (!methods[i].IsConstructor)
                    {
                        if (methods[i].Name.TrimStart('@') == memberName.TrimStart('@') || methods[i].ConvertedName.TrimStart('@') == memberName.TrimStart('@'))
                        {
                            if (!App.DisableLookupCache)
                            {
                                _methodCache.Add(name, methods[i]);
                            }
                            return methods[i];
                        }
                    }
                }
            }
        }
        if (!App.DisableLookupCache)
        {
            _methodCache.Add(name, null);
        }
        return null;
    }

    public bool IsMethod(string name)
    {
        if (FindMethod(name) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for a current-type method that has no converted name and whose source name matches,
    /// ignoring leading '@'.
    /// </summary>
    public bool IsUnrenamedMethod(string name)
    {
        if (MethodsByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<MethodMember> methods;
            if (MethodsByType.TryGetValue(typeName, out methods))
            {
                for (int i = 0; i < methods.Count; i++)
                {
                    if (methods[i].ConvertedName.Length == 0 && methods[i].Name.TrimStart('@') == name.TrimStart('@'))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsUnrenamedMethod(string name, out MethodMember method)
    {
        if (MethodsByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<MethodMember> methods;
            if (MethodsByType.TryGetValue(typeName, out methods))
            {
                for (int i = 0; i < methods.Count; i++)
                {
                    if (methods[i].ConvertedName.Length == 0 && methods[i].Name.TrimStart('@') == name.TrimStart('@'))
                    {
                        method = methods[i];
                        return true;
                    }
                }
            }
        }
        method = null;
        return false;
    }

    /// <summary>
    /// Matches converted names only, ignoring leading '@', within the current type.
    /// </summary>
    public bool IsRenamedMethod(string name)
    {
        if (MethodsByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<MethodMember> methods;
            if (MethodsByType.TryGetValue(typeName, out methods))
            {
                for (int i = 0; i < methods.Count; i++)
                {
                    if (methods[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsRenamedMethod(string name, out MethodMember method)
    {
        if (MethodsByType.Count > 0 && Identifier.IsValid(name))
        {
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<MethodMember> methods;
            if (MethodsByType.TryGetValue(typeName, out methods))
            {
                for (int i = 0; i < methods.Count; i++)
                {
                    if (methods[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                    {
                        method = methods[i];
                        return true;
                    }
                }
            }
        }
        method = null;
        return false;
    }

    public bool IsMethodInScope(string name)
    {
        if (FindMethodInScope(name) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans enclosing types in the order ConversionContext yields them, skipping constructors, and
    /// returns the first method matching by source or converted name.
    /// </summary>
    private MethodMember FindMethodInScope(string name)
    {
        if (MethodsByType.Count > 0 && Identifier.IsValid(name))
        {
            foreach (string typeName in ConversionContext.Instance.EnclosingTypeNames)
            {
                List<MethodMember> methods;
                if (MethodsByType.TryGetValue(typeName, out methods))
                {
                    for (int i = 0; i < methods.Count; i++)
                    {
                        if (!methods[i].IsConstructor)
                        {
                            if (methods[i].Name.TrimStart('@') == name.TrimStart('@') || methods[i].ConvertedName.TrimStart('@') == name.TrimStart('@'))
                            {
                                return methods[i];
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Collects source names of the type's non-static, non-constant variables. Null rather than an
    /// empty list is returned when the type has no entry or none qualify, so callers must check for
    /// null.
    /// </summary>
    public List<string> GetInstanceVariableNames(string typeName)
    {
        List<VariableMember> variables;
        if (VariablesByType.Count > 0 && VariablesByType.TryGetValue(typeName, out variables))
        {
            List<string> names = null;
            for (int i = 0; i < variables.Count; i++)
            {
                if (!variables[i].IsStatic && !variables[i].IsConstant)
                {
                    if (names == null)
                    {
                        names = new List<string>();
                    }
                    names.Add(variables[i].Name);
                }
            }
            return names;
        }
        return null;
    }

    /// <summary>
    /// Collects source names of the type's methods that report IsFunction and are neither static
    /// nor constructors. As with GetInstanceVariableNames, null stands for "none".
    /// </summary>
    public List<string> GetInstanceFunctionNames(string typeName)
    {
        List<MethodMember> methods;
        if (MethodsByType.Count > 0 && MethodsByType.TryGetValue(typeName, out methods))
        {
            List<string> names = null;
            for (int i = 0; i < methods.Count; i++)
            {
                if (methods[i].IsFunction && !methods[i].IsStatic && !methods[i].IsConstructor)
                {
                    if (names == null)
                    {
                        names = new List<string>();
                    }
                    names.Add(methods[i].Name);
                }
            }
            return names;
        }
        return null;
    }

    /// <summary>
    /// True only when the text resolves to a variable used as a plain reference. The same variable
    /// followed by a call or an index, such as "items[0]", gives false.
    /// </summary>
    public bool IsKnownVariable(string expression)
    {
        VariableMember variable;
        bool isInvoked, isIndexed;
        variable = ResolveVariable(expression, out isInvoked, out isIndexed);
        if (isInvoked | isIndexed)
        {
            return false;
        }
        if (variable != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resolves with argument matching, then accepts only a method reported as a function and used
    /// without a call or index.
    /// </summary>
    public bool IsKnownFunction(string expression)
    {
        MethodMember method;
        bool isInvoked, isIndexed;
        method = ResolveMethod(expression, true, out isInvoked, out isIndexed);
        if (isInvoked | isIndexed)
        {
            return false;
        }
        if (method != null && method.IsFunction)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes the type arguments of whichever resolves first, the variable or the method's return
    /// type, and returns the one at index through GenericsHelper. Returns "" when the expression is
    /// empty or nothing resolves.
    /// </summary>
    public string GetTypeArgument(string expression, int index)
    {
        if (expression.Length == 0)
        {
            return "";
        }
        string typeName, typeArguments, arraySuffix;
        if (TryGetVariableType(expression, out typeName, out typeArguments, out arraySuffix) || TryGetMethodType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return GenericsHelper.GetTypeArgument(typeArguments, index);
        }
        return "";
    }

    /// <summary>
    /// Converted form of GetTypeArgument. It reads target-language type arguments and also rejects
    /// System-qualified names up front.
    /// </summary>
    public string GetConvertedTypeArgument(string expression, int index)
    {
        if (expression.Length == 0)
        {
            return "";
        }
        if (IsSystemName(expression))
        {
            return "";
        }
        string typeName, typeArguments, arraySuffix;
        if (TryGetConvertedVariableType(expression, out typeName, out typeArguments, out arraySuffix) || TryGetConvertedMethodType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return GenericsHelper.GetTypeArgument(typeArguments, index);
        }
        return "";
    }

    /// <summary>
    /// Returns the full type argument text of the variable or method return type, or "" when
    /// nothing resolves.
    /// </summary>
    public string GetTypeArguments(string expression)
    {
        if (expression.Length == 0)
        {
            return "";
        }
        string typeName, typeArguments, arraySuffix;
        if (TryGetVariableType(expression, out typeName, out typeArguments, out arraySuffix) || TryGetMethodType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return typeArguments;
        }
        return "";
    }

    /// <summary>
    /// Resolves a method with argument matching and succeeds whenever it has a return type. For a
    /// called or indexed expression it asks the return type for the element type; for a plain
    /// reference it asks for the type as used by the expression. If either request fails it falls
    /// back to the stored return type as declared.
    /// </summary>
    public bool TryGetMethodType(string expression, out string typeName, out string typeArguments, out string arraySuffix)
    {
        typeName = "";
        typeArguments = "";
        arraySuffix = "";
        MethodMember method;
        bool isInvoked, isIndexed;
        method = ResolveMethod(expression, true, out isInvoked, out isIndexed);
        if (method != null && method.HasReturnType)
        {
            if (isInvoked | isIndexed)
            {
                string elementName, elementArguments, elementSuffix;
                if (method.Type.TryGetElementType(expression, isIndexed, out elementName, out elementArguments, out elementSuffix, false))
                {
                    typeName = elementName;
                    typeArguments = elementArguments;
                    arraySuffix = elementSuffix;
                }
                else
                {
                    typeName = method.Type.TypeName;
                    typeArguments = method.Type.TypeArguments;
                    arraySuffix = method.Type.ArraySuffix;
                }
            }
            else
            {
                string resolvedName, resolvedArguments, resolvedSuffix;
                if (method.Type.TryGetType(expression, out resolvedName, out resolvedArguments, out resolvedSuffix, false))
                {
                    typeName = resolvedName;
                    typeArguments = resolvedArguments;
                    arraySuffix = resolvedSuffix;
                }
                else
                {
                    typeName = method.Type.TypeName;
                    typeArguments = method.Type.TypeArguments;
                    arraySuffix = method.Type.ArraySuffix;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same steps as TryGetMethodType, passing true to request converted spellings. The fallback
    /// uses ConvertedTypeName and ConvertedTypeArguments, and the array suffix is shared between
    /// both spellings.
    /// </summary>
    public bool TryGetConvertedMethodType(string expression, out string typeName, out string typeArguments, out string arraySuffix)
    {
        typeName = "";
        typeArguments = "";
        arraySuffix = "";
        MethodMember method;
        bool isInvoked, isIndexed;
        method = ResolveMethod(expression, true, out isInvoked, out isIndexed);
        if (method != null && method.HasReturnType)
        {
            if (isInvoked | isIndexed)
            {
                string elementName, elementArguments, elementSuffix;
                if (method.Type.TryGetElementType(expression, isIndexed, out elementName, out elementArguments, out elementSuffix, true))
                {
                    typeName = elementName;
                    typeArguments = elementArguments;
                    arraySuffix = elementSuffix;
                }
                else
                {
                    typeName = method.Type.ConvertedTypeName;
                    typeArguments = method.Type.ConvertedTypeArguments;
                    arraySuffix = method.Type.ArraySuffix;
                }
            }
            else
            {
                string resolvedName, resolvedArguments, resolvedSuffix;
                if (method.Type.TryGetType(expression, out resolvedName, out resolvedArguments, out resolvedSuffix, true))
                {
                    typeName = resolvedName;
                    typeArguments = resolvedArguments;
                    arraySuffix = resolvedSuffix;
                }
                else
                {
                    typeName = method.Type.ConvertedTypeName;
                    typeArguments = method.Type.ConvertedTypeArguments;
                    arraySuffix = method.Type.ArraySuffix;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Variable counterpart of TryGetMethodType. The element type is tried for called or indexed
    /// use and the used type otherwise, with the declared type as fallback. It returns true
    /// whenever a variable resolves, even when only the fallback fills the outputs.
    /// </summary>
    public bool TryGetVariableType(string expression, out string typeName, out string typeArguments, out string arraySuffix)
    {
        typeName = "";
        typeArguments = "";
        arraySuffix = "";
        VariableMember variable;
        bool isInvoked, isIndexed;
        variable = ResolveVariable(expression, out isInvoked, out isIndexed);
        if (variable != null)
        {
            if (isInvoked | isIndexed)
            {
                string elementName, elementArguments, elementSuffix;
                if (variable.Type.TryGetElementType(expression, isIndexed, out elementName, out elementArguments, out elementSuffix, false))
                {
                    typeName = elementName;
                    typeArguments = elementArguments;
                    arraySuffix = elementSuffix;
                }
                else
                {
                    typeName = variable.Type.TypeName;
                    typeArguments = variable.Type.TypeArguments;
                    arraySuffix = variable.Type.ArraySuffix;
                    // The element type was unavailable, so indexing a plain string is mapped to
                    // its character type here.
                    AdjustIndexedStringType(ref typeName, arraySuffix, expression, isIndexed, false);
                }
            }
            else
            {
                string resolvedName, resolvedArguments, resolvedSuffix;
                if (variable.Type.TryGetType(expression, out resolvedName, out resolvedArguments, out resolvedSuffix, false))
                {
                    typeName = resolvedName;
                    typeArguments = resolvedArguments;
                    arraySuffix = resolvedSuffix;
                }
                else
                {
                    typeName = variable.Type.TypeName;
                    typeArguments = variable.Type.TypeArguments;
                    arraySuffix = variable.Type.ArraySuffix;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Converted counterpart of TryGetVariableType. It falls back to the converted names and
    /// applies the converted character mapping for indexed strings.
    /// </summary>
    public bool TryGetConvertedVariableType(string expression, out string typeName, out string typeArguments, out string arraySuffix)
    {
        typeName = "";
        typeArguments = "";
        arraySuffix = "";
        VariableMember variable;
        bool isInvoked, isIndexed;
        variable = ResolveVariable(expression, out isInvoked, out isIndexed);
        if (variable != null)
        {
            if (isInvoked | isIndexed)
            {
                string elementName, elementArguments, elementSuffix;
                if (variable.Type.TryGetElementType(expression, isIndexed, out elementName, out elementArguments, out elementSuffix, true))
                {
                    typeName = elementName;
                    typeArguments = elementArguments;
                    arraySuffix = elementSuffix;
                }
                else
                {
                    typeName = variable.Type.ConvertedTypeName;
                    typeArguments = variable.Type.ConvertedTypeArguments;
                    arraySuffix = variable.Type.ArraySuffix;
                    AdjustIndexedStringType(ref typeName, arraySuffix, expression, isIndexed, true);
                }
            }
            else
            {
                string resolvedName, resolvedArguments, resolvedSuffix;
                if (variable.Type.TryGetType(expression, out resolvedName, out resolvedArguments, out resolvedSuffix, true))
                {
                    typeName = resolvedName;
                    typeArguments = resolvedArguments;
                    arraySuffix = resolvedSuffix;
                }
                else
                {
                    typeName = variable.Type.ConvertedTypeName;
                    typeArguments = variable.Type.ConvertedTypeArguments;
                    arraySuffix = variable.Type.ArraySuffix;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only an indexed, non-array string changes. For converted output the name becomes "Char" for
    /// Visual Basic, "wchar_t" for C++ and "char" otherwise; for source-side output it becomes
    /// TypeHelper's name for the built-in char type. Every other case leaves typeName as it was.
    /// </summary>
    private void AdjustIndexedStringType(ref string typeName, string arraySuffix, string expression, bool isIndexed, bool converted = false)
    {
        if (isIndexed && arraySuffix.Length == 0 && TypeHelper.GetBuiltInType(typeName) == BuiltInType.String)
        {
            if (converted)
            {
                if (App.IsVisualBasic)
                {
                    typeName = "Char";
                    return;
                }
                if (App.IsCPlusPlus)
                {
                    typeName = "wchar_t";
                    return;
                }
                typeName = "char";
                return;
            }
            typeName = TypeHelper.GetTypeName(BuiltInType.Char);
        }
    }

    /// <summary>
    /// Resolves without argument matching, so any method of that name in scope counts. True only
    /// when the method found is not static.
    /// </summary>
    public bool IsInstanceMethod(string expression)
    {
        MethodMember method;
        bool isInvoked, isIndexed;
        method = ResolveMethod(expression, false, out isInvoked, out isIndexed);
        return method != null && !method.IsStatic;
    }

    /// <summary>
    /// Returns just the type name from TryGetMethodType, or "" when the text is not a method with a
    /// return type.
    /// </summary>
    public string GetMethodReturnType(string expression)
    {
        string typeName, typeArguments, arraySuffix;
        if (TryGetMethodType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return typeName;
        }
        return "";
    }

    public string GetVariableType(string expression)
    {
        string typeName, typeArguments, arraySuffix;
        if (TryGetVariableType(expression, out typeName, out typeArguments, out arraySuffix))
        {
            return typeName;
        }
        return "";
    }

    /// <summary>
    /// True only for a method with no return type used without a call or index. Unknown text gives
    /// false.
    /// </summary>
    public bool IsVoidMethod(string expression)
    {
        MethodMember method;
        bool isInvoked, isIndexed;
        method = ResolveMethod(expression, true, out isInvoked, out isIndexed);
        if (isInvoked | isIndexed)
        {
            return false;
        }
        return method != null && !method.HasReturnType;
    }

    /// <summary>
    /// True when the text names a method without calling or indexing it, which is how a method
    /// group passed as a value appears. Argument matching is off, so overloads are not told apart.
    /// </summary>
    public bool IsMethodReference(string expression)
    {
        MethodMember method;
        bool isInvoked, isIndexed;
        method = ResolveMethod(expression, false, out isInvoked, out isIndexed);
        if (isInvoked | isIndexed)
        {
            return false;
        }
        if (method != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test as the overload above, but also passes back whatever method ResolveMethod found,
    /// even when the result is false because the text was called or indexed.
    /// </summary>
    public bool IsMethodReference(string expression, out MethodMember method)
    {
        bool isInvoked, isIndexed;
        method = ResolveMethod(expression, false, out isInvoked, out isIndexed);
        if (isInvoked | isIndexed)
        {
            return false;
        }
        if (method != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Like IsMethodReference, additionally requiring the method to be static.
    /// </summary>
    public bool IsStaticMethodReference(string expression)
    {
        MethodMember method;
        bool isInvoked, isIndexed;
        method = ResolveMethod(expression, false, out isInvoked, out isIndexed);
        if (isInvoked | isIndexed)
        {
            return false;
        }
        return method != null && method.IsStatic;
    }

    /// <summary>
    /// Decides whether the leading operand of a flags-style expression is a flags enum. Any text
    /// after the operand must begin with '|', '&amp;' or '^'. A cast to an enum type counts at
    /// once. Otherwise the operand is resolved as a variable, then as a method with a return type.
    /// </summary>
    public bool IsFlagsEnumExpression(string expression)
    {
        string operand = NameUtility.GetLeadingExpression(expression, -1, ExpressionOptions.None).Trim();
        if (operand.Length == 0)
        {
            return false;
        }
        bool isInvoked, isIndexed;
        VariableMember variable;
        MethodMember method;
        // For example, with "mode | Options.Read" the operand is "mode" and the next non-space
        // character is '|', so the check goes on. With "mode + 1" it stops with false.
        if (operand.Length < expression.Length)
        {
            int operandLength = operand.Length;
            char next = StringSplitter.NextNonSpaceChar(expression, operandLength);
            if (next != '|' && next != '&' && next != '^')
            {
                return false;
            }
        }
        // Detects a leading cast. For "(Options)value" the first closing parenthesis is not the
        // final character, so the enclosed text "Options" is tested as an enum. A fully
        // parenthesised operand such as "(a | b)" has its closing parenthesis at the end and is
        // not treated as a cast.
        if (StringUtility.ContainsChar(operand, '('))
        {
            int closeIndex = Brackets.FindClosingParenthesis(operand, 0);
            if (closeIndex > -1 && closeIndex != operand.Length - 1)
            {
                string castType = Brackets.GetEnclosedText(operand, 0, closeIndex);
                if (Identifier.IsValid(castType) && EnumTypes.IsEnum(castType))
                {
                    return true;
                }
            }
        }
        variable = ResolveVariable(operand, out isInvoked, out isIndexed);
        if (variable != null)
        {
            // A called or indexed operand uses the element's flags status rather than the declared
            // type's, since the result of the call or index is what takes part in the operation.
            if (isInvoked)
            {
                return variable.Type.IsFlagsEnumElement;
            }
            return variable.Type.IsFlagsEnum;
        }
        method = ResolveMethod(operand, true, out isInvoked, out isIndexed);
        if (method != null && method.HasReturnType)
        {
            if (isInvoked)
            {
                return method.Type.IsFlagsEnumElement;
            }
            return method.Type.IsFlagsEnum;
        }
        return false;
    }

    /// <summary>
    /// Decides whether an access should be looked up among the current type's members. Unqualified
    /// names, "this"/"base", the current or outer type name, and a parsed qualifier equal to,
    /// enclosing, or NamesMatch-compatible with the current type all count. The ref outputs carry
    /// the parsed qualifier to callers so they need not parse it again; they stay null when parsing
    /// was never reached.
    /// </summary>
    private void ResolveQualifier(bool isQualified, string qualifier, bool hasMembers, ref string qualifierType, ref string qualifierTypeArguments, ref string qualifierArraySuffix, out bool inCurrentType)
    {
        inCurrentType = false;
        if (hasMembers)
        {
            if (!isQualified)
            {
                inCurrentType = true;
                return;
            }
            if (qualifier == Keywords.ThisKeyword || qualifier == Keywords.BaseKeyword)
            {
                inCurrentType = true;
                return;
            }
            // A qualifier containing ")." is the result of a call, whose type is not the current
            // one, so the lookup goes to the qualified search.
            if (StringUtility.IndexOfOrdinal(qualifier, ").") > -1)
            {
                inCurrentType = false;
                return;
            }
            if (IsCurrentTypeName(qualifier))
            {
                inCurrentType = true;
                return;
            }
            if (IsOuterTypeName(qualifier))
            {
                inCurrentType = true;
                return;
            }
            if (!TypeHelper.ParseType(qualifier, out qualifierType, out qualifierTypeArguments, out qualifierArraySuffix, false, false))
            {
                inCurrentType = false;
                return;
            }
            string currentTypeName = ConversionContext.Instance.CurrentTypeName;
            if (qualifierType == currentTypeName)
            {
                inCurrentType = true;
                return;
            }
            // Outside C++ output, a qualifier naming an enclosing type also counts. For example,
            // current type "Outer.Inner" starts with "Outer.", so a qualifier of "Outer" selects
            // the current type.
            if (!App.IsCPlusPlus && currentTypeName.IndexOf('.') > -1 && StringUtility.StartsWithOrdinal(currentTypeName, qualifierType + "."))
            {
                inCurrentType = true;
                return;
            }
            if (TypeHelper.NamesMatch(qualifierType, currentTypeName))
            {
                inCurrentType = true;
                return;
            }
        }
    }

    /// <summary>
    /// Matches the exact current type name, or its last segments after a dot. For example "Inner"
    /// and "Outer.Inner" both match current type "Ns.Outer.Inner".
    /// </summary>
    private bool IsCurrentTypeName(string name)
    {
        string currentTypeName = ConversionContext.Instance.CurrentTypeName;
        return name == currentTypeName || currentTypeName.IndexOf('.') > -1 && StringUtility.EndsWithOrdinal(currentTypeName, "." + name);
    }

    /// <summary>
    /// Same suffix rule applied to ConversionContext's outer type name.
    /// </summary>
    private bool IsOuterTypeName(string name)
    {
        string outerTypeName = ConversionContext.Instance.OuterTypeName;
        return name == outerTypeName || outerTypeName.IndexOf('.') > -1 && StringUtility.EndsWithOrdinal(outerTypeName, "." + name);
    }

    /// <summary>
    /// Records that the current file imports the name taken from the import line's last identifier,
    /// after trimming trailing ';' and spaces. Nothing is recorded when there is no current file
    /// name or no identifier. The set ignores repeats.
    /// </summary>
    public void RegisterImport(string importLine)
    {
        string fileName = ConversionContext.Instance.GetCurrentFileName();
        if (fileName.Length > 0)
        {
            string importedName = Identifier.GetLastIdentifier(importLine.TrimEnd(';', ' '), -1);
            if (importedName.Length > 0)
            {
                if (!_importingFiles.ContainsKey(importedName))
                {
                    _importingFiles.Add(importedName, new HashSet<string>());
                }
                if (!_importingFiles[importedName].Contains(fileName))
                {
                    _importingFiles[importedName].Add(fileName);
                }
            }
        }
    }

    /// <summary>
    /// Adds newFileName to the first import set that contains existingFileName, then returns at
    /// once. Only one imported name gains the new file, and the immediate return means the set is
    /// not enumerated again after being changed.
    /// </summary>
    public void CopyImports(string newFileName, string existingFileName)
    {
        foreach (string importedName in _importingFiles.Keys)
        {
            foreach (string fileName in _importingFiles[importedName])
            {
                if (fileName == existingFileName)
                {
                    if (!_importingFiles[importedName].Contains(newFileName))
                    {
                        _importingFiles[importedName].Add(newFileName);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Looks up the import set under the current namespace name and returns it as stored. Null
    /// means no file imported that name.
    /// </summary>
    public HashSet<string> ImportingFiles
    {
        get
        {
            if (_importingFiles.ContainsKey(ConversionContext.Instance.CurrentNamespaceName))
            {
                return _importingFiles[ConversionContext.Instance.CurrentNamespaceName];
            }
            return null;
        }
    }

    /// <summary>
    /// True when fileName is in the import set for the current namespace; false when there is no
    /// such set.
    /// </summary>
    public bool IsImportedBy(string fileName)
    {
        HashSet<string> files = ImportingFiles;
        if (files != null)
        {
            foreach (string file in files)
            {
                if (file == fileName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Resolves without argument matching and discards the call and index flags.
    /// </summary>
    public MethodMember ResolveMethod(string expression)
    {
        return ResolveMethod(expression, false);
    }

    public MethodMember ResolveMethod(string expression, bool matchArguments)
    {
        bool isInvoked, isIndexed;
        return ResolveMethod(expression, matchArguments, out isInvoked, out isIndexed);
    }

    /// <summary>
    /// Splits the expression, then searches either the current type's own methods followed by its
    /// base type's methods, or, for other qualifiers, every registered type's methods. The first
    /// candidate that survives the name, argument, indexing, static-access and overload checks is
    /// returned. Because the own list comes first, an own method wins over a base method with the
    /// same name.
    /// </summary>
    public MethodMember ResolveMethod(string expression, bool matchArguments, out bool isInvoked, out bool isIndexed)
    {
        isInvoked = false;
        isIndexed = false;
        if (expression.Length == 0)
        {
            return null;
        }
        if (IsSystemName(expression))
        {
            return null;
        }
        string name, qualifier;
        bool isQualified;
        // Split may rewrite expression in place. All later argument searches work on that
        // rewritten text.
        MemberAccessParser.Split(ref expression, out name, out qualifier, out isQualified, out isInvoked);
        if (name.Length == 0)
        {
            return null;
        }
        string qualifierType = null;
        string qualifierTypeArguments = null;
        string qualifierArraySuffix = null;
        bool inCurrentType;
        ResolveQualifier(isQualified, qualifier, MethodsByType != null && MethodsByType.Count > 0, ref qualifierType, ref qualifierTypeArguments, ref qualifierArraySuffix, out inCurrentType);
        if (inCurrentType)
        {
            bool staticOnly = false;
            List<MethodMember> candidates = null;
            string typeName = ConversionContext.Instance.CurrentTypeName;
            List<MethodMember> ownMethods;
            if (MethodsByType.TryGetValue(typeName, out ownMethods))
            {
                if (candidates == null)
                {
                    candidates = new List<MethodMember>();
                }
                candidates.AddRange(ownMethods);
            }
            // The base type's methods are stored under the bare base name at namespace depth 0,
            // and under the current namespace plus "." plus that name otherwise.
            string baseTypeName = ConversionContext.Instance.BaseTypeName;
            if (baseTypeName.Length > 0)
            {
                if (ConversionContext.Instance.NamespaceDepth == 0)
                {
                    typeName = baseTypeName;
                }
                else
                {
                    typeName = ConversionContext.Instance.CurrentNamespace + "." + baseTypeName;
                }
                List<MethodMember> baseMethods;
                if (MethodsByType.TryGetValue(typeName, out baseMethods))
                {
                    if (candidates == null)
                    {
                        candidates = new List<MethodMember>();
                    }
                    // For Java and Visual Basic, when the current type contributed no methods,
                    // only static base methods are accepted from the combined list.
                    if (App.IsJava || App.IsVisualBasic)
                    {
                        if (candidates.Count == 0)
                        {
                            staticOnly = true;
                        }
                    }
                    candidates.AddRange(baseMethods);
                }
            }
            if (candidates != null)
            {
                for (int i = 0; i < candidates.Count; i++)
                {
                    MethodMember candidate = candidates[i];
                    // With matchArguments, a property accessor must appear in property-access form
                    // and any other method must accept the written argument count, counting
                    // optionals and a param array. Both checks also set isIndexed for the indexing
                    // test below.
                    if (matchArguments)
                    {
                        if (candidate.IsPropertyAccessor)
                        {
                            if (!MemberAccessParser.IsPropertyAccess(expression, name, out isIndexed))
                            {
                                continue;
                            }
                        }
                        else if (!MemberAccessParser.MatchesArguments(expression, candidate.ParameterCount, candidate.OptionalParameterCount, candidate.Details.HasParamArray, out isIndexed))
                        {
                            continue;
                        }
                    }
                    // An indexed use is acceptable only for a method with no return type or one
                    // whose return type is indexable.
                    if (!isIndexed || !candidate.HasReturnType || candidate.Type.IsIndexable)
                    {
                        bool nameMatches = candidate.Name == name;
                        if (!nameMatches && candidate.IsPropertyAccessor)
                        {
                            nameMatches = AccessorNames.StripPrefix(candidate.Name) == name;
                        }
                        if (!nameMatches && candidate.ConvertedName.Length > 0)
                        {
                            nameMatches = candidate.ConvertedName == name;
                        }
                        if (nameMatches)
                        {
                            if (!staticOnly || candidate.IsStatic)
                            {
                                // A static method reached through a qualifier is accepted here
                                // only when the qualifier names the current or outer type.
                                // Instance methods and unqualified calls pass.
                                if (!(candidate.IsStatic & isQualified) || IsCurrentTypeName(qualifier) || IsOuterTypeName(qualifier))
                                {
                                    // When the method has typed parameters, the argument text
                                    // after its name is normalised against them. Any normalisation
                                    // mismatch rejects the candidate at once.
                                    if (candidate.ParameterCount > 0 && candidate.ParameterTypes != null)
                                    {
                                        int position = NameUtility.IndexOfIdentifier(expression, 0, candidate.Name);
                                        if (position > -1)
                                        {
                                            string arguments = Brackets.GetEnclosedText(expression, position);
                                            if (arguments.Length > 0)
                                            {
                                                List<int> argumentPositions;
                                                bool mismatch;
                                                ArgumentMatcher.Normalize(ref arguments, candidate.ParameterCount, candidate.ParameterTypes, out argumentPositions, out mismatch);
                                                // The signature comparison runs only for overloaded
                                                // methods in Visual Basic. In other languages it
                                                // also runs for unqualified calls to methods with
                                                // optional parameters. A mismatch moves on to the
                                                // next candidate.
                                                if (mismatch || (App.IsVisualBasic && candidate.IsOverloaded || !App.IsVisualBasic && (candidate.IsOverloaded || !isQualified && candidate.HasOptionalParameters)) && SignatureComparer.Mismatches(StringSplitter.SplitOutsideBrackets(arguments, ',', false), candidate.ParameterCount, candidate.Details, candidate.ParameterTypes))
                                                {
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    return candidate;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (isQualified)
        {
            // Qualifier names some other type or expression, so every type's methods are scanned
            // in dictionary order. Name matching works as in the current-type branch.
            if (MethodsByType.Count == 0)
            {
                return null;
            }
            foreach (string typeKey in MethodsByType.Keys)
            {
                foreach (MethodMember candidate in MethodsByType[typeKey])
                {
                    bool nameMatches = name == candidate.Name;
                    if (!nameMatches && candidate.IsPropertyAccessor)
                    {
                        nameMatches = AccessorNames.StripPrefix(candidate.Name) == name;
                    }
                    if (!nameMatches && candidate.ConvertedName.Length > 0)
                    {
                        nameMatches = candidate.ConvertedName == name;
                    }
                    if (nameMatches)
                    {
                        if (matchArguments)
                        {
                            if (candidate.IsPropertyAccessor)
                            {
                                if (!MemberAccessParser.IsPropertyAccess(expression, name, out isIndexed))
                                {
                                    continue;
                                }
                            }
                            else if (!MemberAccessParser.MatchesArguments(expression, candidate.ParameterCount, candidate.OptionalParameterCount, candidate.Details.HasParamArray, out isIndexed))
                            {
                                continue;
                            }
                        }
                        if (!isIndexed || !candidate.HasReturnType || candidate.Type.IsIndexable)
                        {
                            bool typeMatches = false;
                            // A static candidate matches when the qualifier itself names its
                            // declaring type. Instance candidates, and in Visual Basic static ones
                            // too, are matched through the qualifier's parsed type.
                            if (candidate.IsStatic && TypeHelper.NamesMatch(qualifier, candidate.DeclaringType))
                            {
                                typeMatches = true;
                            }
                            else if (!candidate.IsStatic || App.IsVisualBasic)
                            {
                                if (qualifierType == null)
                                {
                                    TypeHelper.ParseType(qualifier, out qualifierType, out qualifierTypeArguments, out qualifierArraySuffix, false, false);
                                }
                                if (qualifierType.Length > 0)
                                {
                                    // Genericity must agree: a generic declaring type needs type
                                    // arguments in the qualifier and a non-generic one must have
                                    // none. For example qualifier "List<int>" cannot match a
                                    // declaring type of arity 0. Java and Visual Basic also
                                    // require array-ness to agree.
                                    if (candidate.DeclaringTypeArity > 0 && qualifierTypeArguments.Length == 0 || candidate.DeclaringTypeArity == 0 && qualifierTypeArguments.Length > 0 || (App.IsJava || App.IsVisualBasic) && (candidate.Details.ArraySuffix.Length > 0 && qualifierArraySuffix.Length == 0 || candidate.Details.ArraySuffix.Length == 0 && qualifierArraySuffix.Length > 0))
                                    {
                                        continue;
                                    }
                                    if (TypeHelper.NamesMatch(qualifierType, candidate.DeclaringType))
                                    {
                                        typeMatches = true;
                                    }
                                }
                            }
                            if (typeMatches)
                            {
                                if (candidate.ParameterCount > 0 && candidate.ParameterTypes != null)
                                {
                                    // C++ member and scope operators are normalised to '.' so the
                                    // text "qualifier.Name" can be found before its argument list
                                    // is read.
                                    expression = expression.Replace("->", ".").Replace("::", ".");
                                    int position = NameUtility.IndexOfIdentifier(expression, 0, qualifier + "." + candidate.Name);
                                    if (position > -1)
                                    {
                                        string arguments = Brackets.GetEnclosedText(expression, position);
                                        if (arguments.Length > 0)
                                        {
                                            List<int> argumentPositions;
                                            bool mismatch;
                                            ArgumentMatcher.Normalize(ref arguments, candidate.ParameterCount, candidate.ParameterTypes, out argumentPositions, out mismatch);
                                            if (mismatch || candidate.IsOverloaded && SignatureComparer.Mismatches(StringSplitter.SplitOutsideBrackets(arguments, ',', false), candidate.ParameterCount, candidate.Details, candidate.ParameterTypes))
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                }
                                return candidate;
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a variable only for a plain reference; a called or indexed use yields null even when
    /// the variable exists.
    /// </summary>
    public VariableMember ResolveVariable(string expression)
    {
        VariableMember variable;
        bool isInvoked, isIndexed;
        variable = ResolveVariable(expression, out isInvoked, out isIndexed);
        if (isInvoked | isIndexed)
        {
            return null;
        }
        if (variable != null)
        {
            return variable;
        }
        return null;
    }

    /// <summary>
    /// Resolves a variable for an expression and reports whether it was called or indexed. Locals
    /// are tried first for unqualified names, then current and base type members or, for other
    /// qualifiers, every type's static, constant and instance members. Most outcomes, hits and
    /// misses alike, are memoised under the original text together with both flags.
    /// </summary>
    public VariableMember ResolveVariable(string expression, out bool isInvoked, out bool isIndexed)
    {
        isInvoked = false;
        isIndexed = false;
        if (expression.Length == 0)
        {
            return null;
        }
        ResolvedVariable resolved;
        // A memo hit restores both flags as well as the variable, so a remembered miss still
        // reports how the text was used.
        if (_resolvedVariables.TryGetValue(expression, out resolved))
        {
            isInvoked = resolved.IsInvoked;
            isIndexed = resolved.IsIndexed;
            return resolved.Variable;
        }
        if (IsSystemName(expression))
        {
            _resolvedVariables.Add(expression, new ResolvedVariable(null, isInvoked, isIndexed));
            return null;
        }
        // Split can rewrite expression, so the untouched text is kept as the memo key that later
        // calls will look up.
        string originalExpression = expression;
        string name, qualifier;
        bool isQualified;
        MemberAccessParser.Split(ref expression, out name, out qualifier, out isQualified, out isInvoked);
        if (name.Length == 0)
        {
            _resolvedVariables.Add(originalExpression, new ResolvedVariable(null, isInvoked, isIndexed));
            return null;
        }
        // Returns null without a memo entry, so the same text is split again on the next call.
        if (!MemberAccessParser.IsValidAccess(expression, out isIndexed))
        {
            return null;
        }
        string qualifierType, qualifierTypeArguments, qualifierArraySuffix;
        bool inCurrentType;
        // Locals match only by exact source or converted name here, with no '@' trimming. An
        // indexed use needs an indexable local type.
        if (!isQualified && LocalVariables != null)
        {
            for (int i = 0; i < LocalVariables.Count; i++)
            {
                if (!isIndexed || LocalVariables[i].Type.IsIndexable)
                {
                    if (LocalVariables[i].Name == name || LocalVariables[i].ConvertedName == name)
                    {
                        _resolvedVariables.Add(originalExpression, new ResolvedVariable(LocalVariables[i], isInvoked, isIndexed));
                        return LocalVariables[i];
                    }
                }
            }
        }
        qualifierType = null;
        qualifierTypeArguments = null;
        qualifierArraySuffix = null;
        ResolveQualifier(isQualified, qualifier, VariablesByType != null && VariablesByType.Count > 0, ref qualifierType, ref qualifierTypeArguments, ref qualifierArraySuffix, out inCurrentType);
        if (inCurrentType)
        {
            List<VariableMember> candidates = null;
            bool staticOnly = false;
            string typeName = ConversionContext.Instance.CurrentTypeName;
            // With App.MapSettingsClass set, members of a type ending in ".Properties.Settings"
            // are looked up under the name without ".Properties". For example
            // "App.Properties.Settings" becomes "App.Settings".
            if (App.MapSettingsClass && StringUtility.EndsWithOrdinal(typeName, ".Properties.Settings"))
            {
                typeName = typeName.Replace(".Properties.", ".");
            }
            List<VariableMember> ownVariables;
            if (VariablesByType.TryGetValue(typeName, out ownVariables))
            {
                if (candidates == null)
                {
                    candidates = new List<VariableMember>();
                }
                candidates.AddRange(ownVariables);
            }
            string baseTypeName = ConversionContext.Instance.BaseTypeName;
            if (baseTypeName.Length > 0)
            {
                if (ConversionContext.Instance.NamespaceDepth == 0)
                {
                    typeName = baseTypeName;
                }
                else
                {
                    typeName = ConversionContext.Instance.CurrentNamespace + "." + baseTypeName;
                }
                List<VariableMember> baseVariables;
                if (VariablesByType.TryGetValue(typeName, out baseVariables))
                {
                    if (candidates == null)
                    {
                        candidates = new List<VariableMember>();
                    }
                    if (App.IsJava || App.IsVisualBasic)
                    {
                        if (candidates.Count == 0)
                        {
                            staticOnly = true;
                        }
                    }
                    candidates.AddRange(baseVariables);
                }
            }
            if (candidates != null)
            {
                for (int i = 0; i < candidates.Count; i++)
                {
                    if (!isIndexed || candidates[i].Type.IsIndexable)
                    {
                        if (candidates[i].Name == name || candidates[i].ConvertedName == name)
                        {
                            if (!staticOnly || candidates[i].IsStatic)
                            {
                                // Instance, non-constant members always pass. Static and constant
                                // members pass only when unqualified or qualified by the current
                                // or outer type name.
                                if (!candidates[i].IsStatic && !candidates[i].IsConstant || (!isQualified || IsCurrentTypeName(qualifier) || IsOuterTypeName(qualifier)))
                                {
                                    _resolvedVariables.Add(originalExpression, new ResolvedVariable(candidates[i], isInvoked, isIndexed));
                                    return candidates[i];
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (isQualified)
        {
            // Static and constant members match when the qualifier names their declaring type.
            // Instance members, and in Visual Basic any member, match when the type
            // TypeHelper.GetDeclaredType gives for the qualifier names the declaring type.
            if (VariablesByType.Count == 0)
            {
                return null;
            }
            foreach (string typeKey in VariablesByType.Keys)
            {
                foreach (VariableMember candidate in VariablesByType[typeKey])
                {
                    if (!isIndexed || candidate.Type.IsIndexable)
                    {
                        if (name == candidate.Name || name == candidate.ConvertedName)
                        {
                            if (candidate.IsStatic || candidate.IsConstant)
                            {
                                if (TypeHelper.NamesMatch(qualifier, candidate.DeclaringType))
                                {
                                    _resolvedVariables.Add(originalExpression, new ResolvedVariable(candidate, isInvoked, isIndexed));
                                    return candidate;
                                }
                            }
                            if (!candidate.IsStatic && !candidate.IsConstant || App.IsVisualBasic)
                            {
                                if (qualifierType == null)
                                {
                                    qualifierType = TypeHelper.GetDeclaredType(qualifier, false);
                                }
                                if (qualifierType.Length > 0 && TypeHelper.NamesMatch(qualifierType, candidate.DeclaringType))
                                {
                                    _resolvedVariables.Add(originalExpression, new ResolvedVariable(candidate, isInvoked, isIndexed));
                                    return candidate;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Records the miss so the same expression is not resolved again until
        // ClearResolvedVariables runs.
        _resolvedVariables.Add(originalExpression, new ResolvedVariable(null, isInvoked, isIndexed));
        return null;
    }

    /// <summary>
    /// Lists base classes from nearest to farthest, excluding the starting type. For example, for C
    /// deriving from B deriving from A it returns [B, A]. The walk stops at a base naming the type
    /// itself, at a base that cannot be resolved, and on cancellation, returning what it has. A
    /// null type gives an empty list.
    /// </summary>
    public List<TypeEntry> GetBaseClassChain(TypeEntry type)
    {
        List<TypeEntry> chain = new List<TypeEntry>();
        if (type == null)
        {
            return chain;
        }
        TypeEntry current = type;
        while (current.BaseClass != null)
        {
            if (App.IsCancelled)
            {
                return chain;
            }
            if (current.FullName == current.BaseClass.ResolvedName)
            {
                return chain;
            }
            // Each step resolves through ProjectTypes.Instance with an exact name and arity, not
            // through this object's maps.
            current = ProjectTypes.Instance.FindTypeExact(current.BaseClass.ResolvedName, current.BaseClass.Arity);
            if (current == null)
            {
                break;
            }
            chain.Add(current);
        }
        return chain;
    }

    /// <summary>
    /// Memo entry for ResolveVariable. A null Variable records a miss while keeping the call and
    /// index flags that were computed.
    /// </summary>
    private sealed class ResolvedVariable
    {
        public readonly VariableMember Variable;
        public readonly bool IsInvoked;
        public readonly bool IsIndexed;

        public ResolvedVariable(VariableMember variable, bool isInvoked, bool isIndexed)
        {
            Variable = variable;
            IsInvoked = isInvoked;
            IsIndexed = isIndexed;
        }
    }
}
