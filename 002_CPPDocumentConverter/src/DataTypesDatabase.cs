/*
 * Keeps the symbol tables a conversion consults to answer questions about names: types grouped by
 * category and indexed by name plus type parameter count, variables and members grouped by owning
 * class name, the current method's local variables, and which classes befriend which. Lookups
 * resolve a name relative to ConversionState.Current (current class, parent class, active
 * namespaces) and App options, using a container named Globals when no class is current. The Match
 * methods split a possibly qualified, possibly indexed expression and use CheckScopeQualifier to
 * decide whether to search the current class or every class. They report through out flags whether
 * indexing maps to a fixed-size or helper array, and the data-type and enum queries build on those
 * results. Derived classes fill the protected tables, while three caches keyed by the raw
 * expression text remember hits and misses until ClearLookupCaches or ClearVariableLookupCache
 * empties them.
 */
using System;
using System.Collections.Generic;

abstract class DataTypesDatabase
{
    /// <summary>
    /// Variable entries keyed by owning class name; Globals is the key for variables outside a
    /// class, and FindVariableInScope also looks up namespace names here. The constructor chooses
    /// the key comparer.
    /// </summary>
    protected readonly Dictionary<string, List<VariableMember>> VariablesByClass;
    protected readonly Dictionary<string, List<VariableMember>> SecondaryVariablesByClass;
    /// <summary>
    /// Member entries (functions and properties) keyed by owning class name, scanned in list order
    /// so the first matching entry wins.
    /// </summary>
    protected readonly Dictionary<string, List<ClassMember>> MembersByClass;
    protected readonly Dictionary<string, List<ClassMember>> SecondaryMembersByClass;
    /// <summary>
    /// Maps a friend's name to the set of class names that declared it a friend, so looking up the
    /// current class key yields the classes whose members the current class may reach.
    /// </summary>
    private readonly Dictionary<string, HashSet<string>> friendClasses = new Dictionary<string, HashSet<string>>();
    /// <summary>
    /// Types grouped by a category key. FindType only searches the bucket NameParser.GetCategoryKey
    /// gives for the requested name, so a type must be filed under that same key by AddType's
    /// caller to be found.
    /// </summary>
    protected readonly Dictionary<string, List<TypeEntry>> TypesByCategory = new Dictionary<string, List<TypeEntry>>();
    /// <summary>
    /// Types keyed by full name with the type parameter count appended as decimal text; for
    /// example, Pair with 2 parameters is stored under Pair2. When two types produce the same key,
    /// the first one added is kept.
    /// </summary>
    private readonly Dictionary<string, TypeEntry> typesByNameAndArity = new Dictionary<string, TypeEntry>();
    /// <summary>
    /// Locals of the code being converted. MatchVariable checks them before class variables when a
    /// name has no qualifier, so a local shadows a class variable of the same name.
    /// </summary>
    protected readonly List<VariableMember> LocalVariables = new List<VariableMember>();
    private readonly HashSet<string> excludedNames = new HashSet<string>();
    /// <summary>
    /// Cache for FindVariable, and the next field for FindMember, keyed by the name exactly as
    /// passed and storing null for misses too. The key ignores the current class, so an entry made
    /// while one class is current is also returned while another is current. Names added to the
    /// tables afterwards also stay unseen until ClearLookupCaches runs.
    /// </summary>
    private readonly Dictionary<string, VariableMember> variableCache = new Dictionary<string, VariableMember>();
    private readonly Dictionary<string, ClassMember> memberCache = new Dictionary<string, ClassMember>();
    /// <summary>
    /// Cache for the three-out MatchVariable, keyed by the unsplit expression and holding the
    /// matched variable and both array flags. It is consulted regardless of App.NoLookupCache and
    /// is emptied only by ClearVariableLookupCache.
    /// </summary>
    private readonly Dictionary<string, VariableLookupResult> variableLookupCache = new Dictionary<string, VariableLookupResult>();

    protected DataTypesDatabase()
    {
        // Visual Basic identifiers are case-insensitive, so when converting to it the four
        // class-keyed tables match class names ignoring case. The type tables, friend table and
        // caches keep ordinal, case-sensitive keys in every mode.
        if (App.ToVisualBasic)
        {
            VariablesByClass = new Dictionary<string, List<VariableMember>>(StringComparer.OrdinalIgnoreCase);
            SecondaryVariablesByClass = new Dictionary<string, List<VariableMember>>(StringComparer.OrdinalIgnoreCase);
            MembersByClass = new Dictionary<string, List<ClassMember>>(StringComparer.OrdinalIgnoreCase);
            SecondaryMembersByClass = new Dictionary<string, List<ClassMember>>(StringComparer.OrdinalIgnoreCase);
        }
        else
        {
            VariablesByClass = new Dictionary<string, List<VariableMember>>();
            SecondaryVariablesByClass = new Dictionary<string, List<VariableMember>>();
            MembersByClass = new Dictionary<string, List<ClassMember>>();
            SecondaryMembersByClass = new Dictionary<string, List<ClassMember>>();
        }
    }

    /// <summary>
    /// Empties the type, friend and class tables. LocalVariables, the excluded names and all three
    /// lookup caches are left as they are, so cached results survive until the matching Clear
    /// method is also called.
    /// </summary>
    protected void ClearDatabase()
    {
        friendClasses.Clear();
        TypesByCategory.Clear();
        typesByNameAndArity.Clear();
        VariablesByClass.Clear();
        SecondaryVariablesByClass.Clear();
        MembersByClass.Clear();
        SecondaryMembersByClass.Clear();
    }

    /// <summary>
    /// Empties only the FindVariable and FindMember caches; MatchVariable's cache is emptied
    /// separately by ClearVariableLookupCache.
    /// </summary>
    public void ClearLookupCaches()
    {
        variableCache.Clear();
        memberCache.Clear();
    }

    public void ClearVariableLookupCache()
    {
        variableLookupCache.Clear();
    }

    // Types

    public List<TypeEntry> Types
    {
        // Builds a new flat list on each read. Categories come in dictionary enumeration order,
        // and each category's types come in the order AddType appended them. Changing the returned
        // list does not change the database.
        get
        {
            var Types = new List<TypeEntry>();

            foreach (var Category in TypesByCategory.Keys)
                foreach (var t2 in TypesByCategory[Category])
                    Types.Add(t2);

            return Types;
        }
    }

    public TypeEntry CurrentType
    {
        get
        {
            if (TypesByCategory.Count == 0)
                return null;

            // Looks up the current class name plus its type parameter count; for example, class
            // Map with 2 parameters looks up Map2. Having no types at all, or no current class,
            // yields null before any lookup.
            string className = ConversionState.Current.CurrentClass;
            if (className.Length == 0)
                return null;

            TypeEntry t2;
            if (typesByNameAndArity.TryGetValue(className + ConversionState.Current.CurrentTypeParameterCount.ToString(), out t2))
                return t2;

            return null;
        }
    }

    public void AddType(string category, TypeEntry t)
    {
        // Every call appends to the category list, even for a type already present, while the
        // name-and-arity index below records only the first type for each key.
        if (TypesByCategory.TryGetValue(category, out var TypeList))
            TypeList.Add(t);
        else
            TypesByCategory.Add(category, new List<TypeEntry> { t });

        var Name = t.FullName + t.TypeParameterCount;
        if (!typesByNameAndArity.ContainsKey(Name))
            typesByNameAndArity.Add(Name, t);
    }

    public TypeEntry FindType(string name)
    {
        return FindType(name, -1);
    }

    public TypeEntry FindType(string name, int typeParameterCount)
    {
        return FindType(name, typeParameterCount, out _);
    }

    public TypeEntry FindType(string name, int typeParameterCount, out string fullName)
    {
        // With no types at all, the lookup is skipped and fullName is empty. The one- and
        // two-argument overloads pass -1 as the type parameter count.
        if (TypesByCategory.Count == 0)
        {
            fullName = "";
            return null;
        }

        // Only the category bucket for this name is searched, and TypeHelper.FindByName chooses
        // within it. fullName reports the found type's FullName, which can differ from the text
        // asked for.
        var categoryKey = NameParser.GetCategoryKey(name);
        if (TypesByCategory.TryGetValue(categoryKey, out var TypeList))
        {
            var Type = TypeHelper.FindByName(name, typeParameterCount, TypeList);
            if (Type != null)
            {
                fullName = Type.FullName;
                return Type;
            }
        }

        fullName = "";
        return null;
    }

    public TypeEntry FindTypeExact(string name)
    {
        return FindTypeExact(name, -1);
    }

    public TypeEntry FindTypeExact(string name, int typeParameterCount)
    {
        // With -1, the category bucket is scanned and the first type whose FullName equals name
        // exactly is returned, whatever its arity. With a concrete count, the name-and-arity index
        // is used; for example, name Pair and count 2 look up key Pair2.
        if (typeParameterCount == -1)
        {
            if (TypesByCategory.Count == 0)
                return null;

            var categoryKey = NameParser.GetCategoryKey(name);
            if (TypesByCategory.TryGetValue(categoryKey, out var TypeList))
                foreach (var t in TypeList)
                    if (typeParameterCount == -1 || t.TypeParameterCount == typeParameterCount)
                        if (t.FullName == name)
                            return t;
        }
        else
        {
            if (typesByNameAndArity.TryGetValue(name + typeParameterCount, out var type))
                return type;
        }

        return null;
    }

    public bool TypeExists(string name)
    {
        return FindType(name, -1) != null;
    }

    public bool TypeExists(string name, out TypeEntry type)
    {
        type = FindType(name);
        return type != null;
    }

    public bool TypeExists(string name, int typeParameterCount)
    {
        return FindType(name, typeParameterCount) != null;
    }

    public bool TypeExists(string name, int typeParameterCount, out TypeEntry type)
    {
        type = FindType(name, typeParameterCount);
        return type != null;
    }

    public bool ExactTypeExists(string name, int typeParameterCount)
    {
        return FindTypeExact(name, typeParameterCount) != null;
    }

    public List<MemberReference> GetTypeMembers(string name, int typeParameterCount)
    {
        return null;
    }

    public void AddMemberNames(List<MemberReference> members, List<string> names)
    {
    }

    public bool HasTypeMember(string name, int typeParameterCount, string memberName)
    {
        return false;
    }

    public void AddTypeMembers(string name, int typeParameterCount, HashSet<MemberReference> members)
    {
    }

    public void AddInheritedTypeMembers(string name, int typeParameterCount, HashSet<MemberReference> members)
    {
    }

    public void RenameType(string name, string newName)
    {
    }

    public bool HasMethod(string name, int typeParameterCount, string memberName, int parameterCount)
    {
        return false;
    }

    public bool HasStaticMethod(string name, int typeParameterCount, string memberName, int parameterCount)
    {
        return false;
    }

    /// <summary>
    /// Decides whether two parameter lists describe the same signature. Two null lists match, a
    /// null and a non-null list do not, lists of different length never match, and two empty lists
    /// match.
    /// </summary>
    public bool ParametersMatch(List<ParameterEntry> parameters, List<ParameterEntry> otherParameters)
    {
        if (parameters == null && otherParameters == null)
            return true;

        if (parameters == null || otherParameters == null)
            return false;

        if (parameters.Count == otherParameters.Count)
        {
            if (parameters.Count > 0)
                for (int i = 0; i < parameters.Count; i++)
                {
                    // Modifiers must be textually equal, while template arguments and type names
                    // get the looser comparison below.
                    if (parameters[i].Modifiers != otherParameters[i].Modifiers)
                        return false;

                    // Template argument texts that differ are compared argument by argument. Both
                    // must be non-empty; their outer brackets are stripped and they are split on
                    // top-level commas into the same count. Each trimmed pair must then pass
                    // TypesMatch, which recurses into nested arguments.
                    if (parameters[i].TemplateArguments != otherParameters[i].TemplateArguments)
                    {
                        if (parameters[i].TemplateArguments.Length == 0 || otherParameters[i].TemplateArguments.Length == 0)
                            return false;

                        var arguments = TemplateHelper.StripBrackets(parameters[i].TemplateArguments);
                        var otherArguments = TemplateHelper.StripBrackets(otherParameters[i].TemplateArguments);

                        var TrimmedArray = StringHelper.SplitTopLevel(arguments, ',', false);
                        var sourceArray = StringHelper.SplitTopLevel(otherArguments, ',', false);
                        if (TrimmedArray.Length != sourceArray.Length)
                            return false;

                        for (int j = 0; j < TrimmedArray.Length; j++)
                            if (!TypesMatch(TrimmedArray[j].Trim(), sourceArray[j].Trim()))
                                return false;
                    }

                    // Differing type names match only when the shorter one is a qualified match of
                    // the longer under TypeHelper.IsQualifiedMatch, with the shorter passed first.
                    // Names of equal length that differ, such as Foo and Bar, fail without that
                    // call.
                    if (parameters[i].TypeName != otherParameters[i].TypeName)
                    {
                        if (parameters[i].TypeName.Length > otherParameters[i].TypeName.Length)
                        {
                            if (!TypeHelper.IsQualifiedMatch(otherParameters[i].TypeName, parameters[i].TypeName))
                                return false;
                        }
                        else if (otherParameters[i].TypeName.Length > parameters[i].TypeName.Length)
                        {
                            if (!TypeHelper.IsQualifiedMatch(parameters[i].TypeName, otherParameters[i].TypeName))
                                return false;
                        }
                        else
                            return false;
                    }
                }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares two written types recursively. Like ParametersMatch, names of equal length that
    /// differ never match.
    /// </summary>
    private bool TypesMatch(string type, string otherType)
    {
        // Each written type is split by NameParser into its base name, template argument text and
        // modifier text, and these parts are compared in the same order ParametersMatch uses for a
        // parameter's fields.
        NameParser.SplitType(type, out var name, out var templateArguments, out var modifiers);
        NameParser.SplitType(otherType, out var otherName, out var otherTemplateArguments, out var otherModifiers);

        if (modifiers != otherModifiers)
            return false;

        if (templateArguments != otherTemplateArguments)
        {
            if (templateArguments.Length == 0 || otherTemplateArguments.Length == 0)
                return false;

            var arguments = TemplateHelper.StripBrackets(templateArguments);
            var otherArguments = TemplateHelper.StripBrackets(otherTemplateArguments);

            var TrimmedArray = StringHelper.SplitTopLevel(arguments, ',', false);
            var sourceArray = StringHelper.SplitTopLevel(otherArguments, ',', false);
            if (TrimmedArray.Length != sourceArray.Length)
                return false;

            for (int k = 0; k < TrimmedArray.Length; k++)
                if (!TypesMatch(TrimmedArray[k].Trim(), sourceArray[k].Trim()))
                    return false;
        }

        if (name != otherName)
        {
            if (name.Length > otherName.Length)
            {
                if (!TypeHelper.IsQualifiedMatch(otherName, name))
                    return false;
            }
            else if (otherName.Length > name.Length)
            {
                if (!TypeHelper.IsQualifiedMatch(name, otherName))
                    return false;
            }
            else
                return false;
        }

        return true;
    }

    public MemberReference GetMember(string name, int typeParameterCount)
    {
        return null;
    }

    public bool IsEnumType(string name)
    {
        // True only when the name resolves through FindType with any arity and that type's kind is
        // enum.
        return TypeExists(name, out var Type) && Type.Kind == TypeKind.EnumType;
    }

    public string GetDataType(string name)
    {
        // Excluded names have no type. A variable is tried before a member, but an expression
        // ending in a call, such as list.size(), goes straight to the member lookup.
        if (IsExcluded(name))
            return "";

        if (!IsMethodCall(name))
        {
            string variableType = GetVariableDataType(name);
            if (variableType.Length > 0)
                return variableType;
        }

        string memberType = GetMemberDataType(name);
        if (memberType.Length > 0)
            return memberType;

        return "";
    }

    public bool IsExcluded(string name)
    {
        if (excludedNames.Contains(name))
            return true;

        return false;
    }

    public bool TryGetDataType(string name, out string dataType, out string templateArguments, out string modifiers)
    {
        // Uses the same order as GetDataType but also returns template arguments and modifiers. On
        // failure, all three outputs are empty strings.
        if (IsExcluded(name))
        {
            dataType = "";
            templateArguments = "";
            modifiers = "";
            return false;
        }

        if (!IsMethodCall(name) && TryGetVariableDataType(name, out dataType, out templateArguments, out modifiers))
            return true;

        if (TryGetMemberDataType(name, out dataType, out templateArguments, out modifiers))
            return true;

        dataType = "";
        templateArguments = "";
        modifiers = "";
        return false;
    }

    public bool TryGetDeclaredDataType(string name, out string dataType, out string templateArguments, out string modifiers)
    {
        dataType = "";
        templateArguments = "";
        modifiers = "";

        return false;
    }

    private bool IsMethodCall(string expression)
    {
        // Only text ending in ) can be a call, so an indexed name such as a[2] is not one. An
        // unmatched closing parenthesis also means no call, as does finding .at just before the
        // opening parenthesis, as judged by StringHelper.IsTextBefore.
        if (expression.Length > 0 && expression[expression.Length - 1] == ')')
        {
            int openParenPos = BracketHelper.FindOpeningParen(expression, expression.Length - 1);
            if (openParenPos > -1)
                if (!StringHelper.IsTextBefore(expression, openParenPos - 1, ".at", false, true, true))
                    return true;
        }

        return false;
    }

    public VariableMember FindLocal(string name)
    {
        // Returns the first local whose original or new name equals name, ignoring leading @
        // characters on both sides, so @count matches a local named count. A non-identifier or an
        // empty list gives null without scanning.
        if (LocalVariables.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
                for (int t = 0; t < LocalVariables.Count; t++)
                    if (LocalVariables[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }) || LocalVariables[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                        return LocalVariables[t];

        return null;
    }

    public bool IsLocal(string name)
    {
        if (FindLocal(name) != null)
            return true;

        return false;
    }

    public bool IsLocalArray(string name)
    {
        var local = FindLocal(name);
        return local != null && local.TypeInfo.IsArray;
    }

    public bool IsUnrenamedLocal(string name)
    {
        // True only for a local that has no new name and whose original name matches; a renamed
        // local is reported by IsRenamedLocal, which compares new names only.
        if (LocalVariables.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
                for (int t = 0; t < LocalVariables.Count; t++)
                    if (LocalVariables[t].NewName.Length == 0 && LocalVariables[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                        return true;

        return false;
    }

    public bool IsRenamedLocal(string name)
    {
        if (LocalVariables.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
                for (int t = 0; t < LocalVariables.Count; t++)
                    if (LocalVariables[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                        return true;

        return false;
    }

    public bool IsLocalNewNameTaken(string name, string newName)
    {
        // Reports whether newName is already the new name of a different local, one whose original
        // name is not name, so giving name that new name would make two locals share it. A local
        // whose own new name is newName does not count.
        if (LocalVariables.Count > 0)
            if (IdentifierHelper.IsIdentifier(newName))
                for (int t = 0; t < LocalVariables.Count; t++)
                    if (LocalVariables[t].NewName.TrimStart(new[] { '@' }) == newName.TrimStart(new[] { '@' }) && LocalVariables[t].Name.TrimStart(new[] { '@' }) != name.TrimStart(new[] { '@' }))
                        return true;

        return false;
    }

    public VariableMember FindVariable(string name)
    {
        // Cache hits return at once, including misses cached as null, unless App.NoLookupCache
        // turns the cache off.
        if (!App.NoLookupCache)
            if (variableCache.TryGetValue(name, out var Cached))
                return Cached;

        if (VariablesByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var ClassName = ConversionState.Current.CurrentClass;
                // Code outside any class is looked up under the Globals key.
                if (ClassName.Length == 0)
                    ClassName = "Globals";

                if (VariablesByClass.TryGetValue(ClassName, out var MemberList))
                {
                    string Value;
                    // A leading this. or base. prefix, spelled as in Keywords, is removed before
                    // comparing, so this.count is compared as count. The cache still stores the
                    // result under the full text.
                    if (TextHelper.StartsWithText(name, Keywords.ThisKeyword + "."))
                        Value = name.Substring(Keywords.ThisKeyword.Length + 1);
                    else if (TextHelper.StartsWithText(name, Keywords.BaseKeyword + "."))
                        Value = name.Substring(Keywords.BaseKeyword.Length + 1);
                    else
                        Value = name;

                    // The first entry whose original or new name matches wins, with leading @
                    // ignored as in FindLocal.
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].Name.TrimStart(new[] { '@' }) == Value.TrimStart(new[] { '@' }) || MemberList[t].NewName.TrimStart(new[] { '@' }) == Value.TrimStart(new[] { '@' }))
                        {
                            if (!App.NoLookupCache)
                                variableCache.Add(name, MemberList[t]);

                            return MemberList[t];
                        }
                }
            }

        // A miss is cached as null, so a variable added to the tables later is not found under
        // this name until ClearLookupCaches runs.
        if (!App.NoLookupCache)
            variableCache.Add(name, null);

        return null;
    }

    public bool VariableExists(string name, out bool isStatic)
    {
        // isStatic is false both for an instance variable and for an unknown name, so only the
        // return value tells them apart.
        var variable = FindVariable(name);
        if (variable != null)
        {
            isStatic = variable.IsStatic;
            return true;
        }

        isStatic = false;
        return false;
    }

    public bool VariableExists(string name)
    {
        if (FindVariable(name) != null)
            return true;

        return false;
    }

    public bool VariableExists(string name, out VariableMember variable)
    {
        variable = FindVariable(name);
        if (variable != null)
            return true;

        return false;
    }

    public bool IsRenamedVariable(string name)
    {
        // Unlike FindVariable, this uses the current class name as it is, with no Globals key, no
        // cache and no this. or base. stripping. Only new names are compared.
        if (VariablesByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var className = ConversionState.Current.CurrentClass;
                if (VariablesByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                            return true;
            }

        return false;
    }

    public bool IsRenamedVariable(string name, out VariableMember variable)
    {
        if (VariablesByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var className = ConversionState.Current.CurrentClass;
                if (VariablesByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                        {
                            variable = MemberList[t];
                            return true;
                        }
            }

        variable = null;
        return false;
    }

    public bool IsUnrenamedVariable(string name)
    {
        // Matches only an entry without a new name whose original name equals name, with leading @
        // ignored.
        if (VariablesByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var className = ConversionState.Current.CurrentClass;
                if (VariablesByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].NewName.Length == 0 && MemberList[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                            return true;
            }

        return false;
    }

    public bool IsUnrenamedVariable(string name, out VariableMember variable)
    {
        if (VariablesByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var className = ConversionState.Current.CurrentClass;
                if (VariablesByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].NewName.Length == 0 && MemberList[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                        {
                            variable = MemberList[t];
                            return true;
                        }
            }

        variable = null;
        return false;
    }

    public bool IsRenamedStaticVariable(string className, string newName)
    {
        // Searches the named class rather than the current one and considers only static
        // variables, comparing their new names.
        if (VariablesByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(newName))
                if (VariablesByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].IsStatic && MemberList[t].NewName.TrimStart(new[] { '@' }) == newName.TrimStart(new[] { '@' }))
                            return true;

        return false;
    }

    public bool VariableInScope(string name)
    {
        if (FindVariableInScope(name) != null)
            return true;

        return false;
    }

    VariableMember FindVariableInScope(string name)
    {
        // Walks the active namespaces in order and returns the first variable whose original or
        // new name matches. An empty namespace entry stands for the global container. That
        // container is the root namespace itself when App.GlobalsInRootNamespace is set; otherwise
        // it is the root plus .Globals, so root App gives App.Globals. With no root namespace it
        // is plain Globals. Locals and the current class are not searched here.
        if (VariablesByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
                foreach (var NameSpace in ConversionState.Current.ActiveNamespaces)
                {
                    string className;

                    if (NameSpace.Length == 0)
                        if (ConversionState.Current.RootNamespace.Length > 0)
                            if (App.GlobalsInRootNamespace)
                                className = ConversionState.Current.RootNamespace;
                            else
                                className = ConversionState.Current.RootNamespace + ".Globals";
                        else
                            className = "Globals";
                    else
                        className = NameSpace;

                    if (VariablesByClass.TryGetValue(className, out var MemberList))
                        for (int t = 0; t < MemberList.Count; t++)
                            if (MemberList[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }) || MemberList[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                                return MemberList[t];
                }

        return null;
    }

    public ClassMember CurrentFunction
    {
        get
        {
            // Finds the entry of the current class, or of Globals outside a class, whose stored
            // source signature equals App.CurrentSignature with surrounding whitespace trimmed.
            // Entries with an empty signature never match, and the list is scanned on every read.
            if (MembersByClass.Count > 0)
            {
                var className = ConversionState.Current.CurrentClass;
                if (className.Length == 0)
                    className = "Globals";

                if (MembersByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].SourceSignature.Length > 0 && MemberList[t].SourceSignature == App.CurrentSignature.Trim())
                            return MemberList[t];
            }

            return null;
        }
    }

    public bool TryGetCurrentFunctionNewName(out string newName)
    {
        // Returns false both when no current function is found and when one is found without a new
        // name; newName is empty in both cases.
        var function = CurrentFunction;
        if (function != null)
        {
            newName = function.NewName;
            return newName.Length > 0;
        }

        newName = "";
        return false;
    }

    public bool TryGetCurrentFunctionNewName(out string newName, out MemberModifier modifier)
    {
        // Here the modifier is reported only together with a non-empty new name; otherwise it is
        // MemberModifier.None.
        var function = CurrentFunction;
        if (function != null)
            if (function.NewName.Length > 0)
            {
                newName = function.NewName;
                modifier = function.Modifier;
                return true;
            }

        newName = "";
        modifier = MemberModifier.None;
        return false;
    }

    public bool TryGetVariableNewName(string name, out string newName, out MemberModifier modifier)
    {
        // Goes through FindVariable, so its cache and this. or base. stripping apply. When the
        // variable exists but is not renamed, modifier still carries the variable's modifier while
        // the result is false.
        var variable = FindVariable(name);
        if (variable != null)
        {
            modifier = variable.Modifier;
            newName = variable.NewName;
            return newName.Length > 0;
        }

        modifier = MemberModifier.None;
        newName = "";
        return false;
    }

    public bool IsRenamedStaticMember(string className, string newName)
    {
        // Searches the named class and considers only static members, comparing their new names
        // with leading @ ignored.
        if (MembersByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(newName))
                if (MembersByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].IsStatic && MemberList[t].NewName.TrimStart(new[] { '@' }) == newName.TrimStart(new[] { '@' }))
                            return true;

        return false;
    }

    public int CountMembers(string name)
    {
        if (MembersByClass.Count == 0)
            return 0;

        // Counts every entry of the current class whose original or new name matches, hidden
        // members included; for example, two entries named print give 2. The current class name is
        // used as it is, without the Globals key.
        var className = ConversionState.Current.CurrentClass;
        int Count = 0;

        if (MembersByClass.TryGetValue(className, out var MemberList))
            for (int t = 0; t < MemberList.Count; t++)
                if (MemberList[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }) || MemberList[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                    Count++;

        return Count;
    }

    public ClassMember FindMember(string name)
    {
        // Works like FindVariable over the member table, with its own cache and the same this. or
        // base. stripping, but skips hidden members.
        if (!App.NoLookupCache)
            if (memberCache.TryGetValue(name, out var Cached))
                return Cached;

        if (MembersByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var ClassName = ConversionState.Current.CurrentClass;
                if (ClassName.Length == 0)
                    ClassName = "Globals";

                if (MembersByClass.TryGetValue(ClassName, out var MemberList))
                {
                    string Value;
                    if (TextHelper.StartsWithText(name, Keywords.ThisKeyword + "."))
                        Value = name.Substring(Keywords.ThisKeyword.Length + 1);
                    else if (TextHelper.StartsWithText(name, Keywords.BaseKeyword + "."))
                        Value = name.Substring(Keywords.BaseKeyword.Length + 1);
                    else
                        Value = name;

                    for (int t = 0; t < MemberList.Count; t++)
                        if (!MemberList[t].IsHidden)
                            if (MemberList[t].Name.TrimStart(new[] { '@' }) == Value.TrimStart(new[] { '@' }) || MemberList[t].NewName.TrimStart(new[] { '@' }) == Value.TrimStart(new[] { '@' }))
                            {
                                if (!App.NoLookupCache)
                                    memberCache.Add(name, MemberList[t]);

                                return MemberList[t];
                            }
                }
            }

        // Misses are cached as null, as in FindVariable, until ClearLookupCaches runs.
        if (!App.NoLookupCache)
            memberCache.Add(name, null);

        return null;
    }

    public bool MemberExists(string name)
    {
        if (FindMember(name) != null)
            return true;

        return false;
    }

    public bool IsUnrenamedMember(string name)
    {
        // Unlike FindMember, hidden members are considered here, and the current class name is
        // used without the Globals key.
        if (MembersByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var className = ConversionState.Current.CurrentClass;
                if (MembersByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].NewName.Length == 0 && MemberList[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                            return true;
            }

        return false;
    }

    public bool IsUnrenamedMember(string name, out ClassMember member)
    {
        if (MembersByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var className = ConversionState.Current.CurrentClass;
                if (MembersByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].NewName.Length == 0 && MemberList[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                        {
                            member = MemberList[t];
                            return true;
                        }
            }

        member = null;
        return false;
    }

    public bool IsRenamedMember(string name)
    {
        // Only new names are compared, with hidden members included and leading @ ignored.
        if (MembersByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var className = ConversionState.Current.CurrentClass;
                if (MembersByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                            return true;
            }

        return false;
    }

    public bool IsRenamedMember(string name, out ClassMember member)
    {
        if (MembersByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
            {
                var className = ConversionState.Current.CurrentClass;
                if (MembersByClass.TryGetValue(className, out var MemberList))
                    for (int t = 0; t < MemberList.Count; t++)
                        if (MemberList[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                        {
                            member = MemberList[t];
                            return true;
                        }
            }

        member = null;
        return false;
    }

    public bool MemberInScope(string name)
    {
        if (FindMemberInScope(name) != null)
            return true;

        return false;
    }

    ClassMember FindMemberInScope(string name)
    {
        // Uses the same namespace walk and global-container mapping as FindVariableInScope, but
        // skips hidden members.
        if (MembersByClass.Count > 0)
            if (IdentifierHelper.IsIdentifier(name))
                foreach (var NameSpace in ConversionState.Current.ActiveNamespaces)
                {
                    string className;

                    if (NameSpace.Length == 0)
                        if (ConversionState.Current.RootNamespace.Length > 0)
                            if (App.GlobalsInRootNamespace)
                                className = ConversionState.Current.RootNamespace;
                            else
                                className = ConversionState.Current.RootNamespace + ".Globals";
                        else
                            className = "Globals";
                    else
                        className = NameSpace;

                    if (MembersByClass.TryGetValue(className, out var MemberList))
                        for (int t = 0; t < MemberList.Count; t++)
                            if (!MemberList[t].IsHidden)
                                if (MemberList[t].Name.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }) || MemberList[t].NewName.TrimStart(new[] { '@' }) == name.TrimStart(new[] { '@' }))
                                    return MemberList[t];
                }

        return null;
    }

    public List<string> GetInstanceVariableNames(string className)
    {
        // Returns the original names of variables that are neither static nor const. The list is
        // created only when the first such variable is found, so an unknown class and a class with
        // none both give null, never an empty list.
        if (VariablesByClass.Count > 0)
            if (VariablesByClass.TryGetValue(className, out var MemberList))
            {
                List<string> Names = null;

                for (int t = 0; t < MemberList.Count; t++)
                    if (!MemberList[t].IsStatic && !MemberList[t].IsConst)
                    {
                        if (Names == null)
                            Names = new List<string>();

                        Names.Add(MemberList[t].Name);
                    }

                return Names;
            }

        return null;
    }

    public List<string> GetInstanceFunctionNames(string className)
    {
        // Follows the same null-or-non-empty contract as GetInstanceVariableNames, for functions
        // that are neither static nor hidden.
        if (MembersByClass.Count > 0)
            if (MembersByClass.TryGetValue(className, out var MemberList))
            {
                List<string> Names = null;

                for (int t = 0; t < MemberList.Count; t++)
                    if (MemberList[t].IsFunction && !MemberList[t].IsStatic && !MemberList[t].IsHidden)
                    {
                        if (Names == null)
                            Names = new List<string>();

                        Names.Add(MemberList[t].Name);
                    }

                return Names;
            }

        return null;
    }

    public bool IsPlainVariable(string name)
    {
        // A variable reached through indexing that maps to a fixed-size array or needs a helper
        // array is not plain, even though it was matched.
        var Variable = MatchVariable(name, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (MapToFixedSizeArray || ForceHelperArray)
            return false;

        if (Variable != null)
            return true;

        return false;
    }

    public bool IsPlainFunction(string name)
    {
        // Matches with access checks on. A match that needs fixed-size or helper array handling is
        // rejected, and only members flagged as functions count.
        var Member = MatchMember(name, true, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (MapToFixedSizeArray || ForceHelperArray)
            return false;

        if (Member != null && Member.IsFunction)
            return true;

        return false;
    }

    public string GetTemplateArgument(string name, int index)
    {
        // A variable is tried before a member, and when both fail the result is empty.
        // TemplateHelper.GetArgument picks the argument at index from the returned template
        // argument text.
        if (name.Length == 0)
            return "";

        if (TryGetVariableDataType(name, out _, out var TemplateArguments, out _) || TryGetMemberDataType(name, out _, out TemplateArguments, out _))
            return TemplateHelper.GetArgument(TemplateArguments, index);

        return "";
    }

    public string GetMemberTemplateArgument(string name, int index)
    {
        return "";
    }

    public string GetTemplateArguments(string name)
    {
        if (name.Length == 0)
            return "";

        if (TryGetVariableDataType(name, out _, out var TemplateArguments, out _) || TryGetMemberDataType(name, out _, out TemplateArguments, out _))
            return TemplateArguments;

        return "";
    }

    public bool TryGetMemberDataType(string name, out string dataType, out string templateArguments, out string modifiers)
    {
        dataType = "";
        templateArguments = "";
        modifiers = "";

        // Only properties yield a type here; a matched function, like no match, leaves the outputs
        // empty and returns false.
        var Member = MatchMember(name, true, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (Member != null && Member.IsProperty)
        {
            // Indexed access that maps to a fixed-size array or needs a helper array yields the
            // element type when TypeInfo can supply one, and otherwise the declared type.
            if (MapToFixedSizeArray || ForceHelperArray)
            {
                if (Member.TypeInfo.TryGetArrayElementType(name, ForceHelperArray, out var ElementType, out var ElementTemplateArguments, out var ElementModifiers))
                {
                    dataType = ElementType;
                    templateArguments = ElementTemplateArguments;
                    modifiers = ElementModifiers;
                }
                else
                {
                    dataType = Member.TypeInfo.TypeName;
                    templateArguments = Member.TypeInfo.TemplateArguments;
                    modifiers = Member.TypeInfo.Modifiers;
                }
            }
            else
            {
                // Otherwise TypeInfo.TryResolveType gets the first chance. If it declines, the
                // declared type is used, and when its template arguments come from the owner, the
                // owner's arguments replace the declared ones.
                if (!Member.TypeInfo.TryResolveType(name, out dataType, out templateArguments, out modifiers, false))
                {
                    dataType = Member.TypeInfo.TypeName;
                    templateArguments = Member.TypeInfo.TemplateArguments;
                    modifiers = Member.TypeInfo.Modifiers;
                    if (Member.TypeInfo.TemplateArgumentsFromOwner)
                        ApplyOwnerTemplateArguments(name, ref templateArguments);
                }
            }
            return true;
        }

        return false;
    }

    void ApplyOwnerTemplateArguments(string name, ref string templateArguments)
    {
        // Only a dotted name has an owner. The owner text from NameParser.GetQualifier is looked
        // up again through GetTemplateArguments, so it is itself resolved as a variable or member.
        // Its template arguments replace the current ones only when they are non-empty.
        if (name.IndexOf('.') > -1)
        {
            var owner = NameParser.GetQualifier(name);

            var ownerTemplateArguments = GetTemplateArguments(owner);
            if (ownerTemplateArguments.Length > 0)
                templateArguments = ownerTemplateArguments;
        }
    }

    public bool TryGetStaticMemberDataType(string name, out string dataType, out string templateArguments, out string modifiers)
    {
        dataType = "";
        templateArguments = "";
        modifiers = "";
        return false;
    }

    public bool TryGetVariableDataType(string name, out string dataType, out string templateArguments, out string modifiers)
    {
        dataType = "";
        templateArguments = "";
        modifiers = "";

        // MatchVariable also covers locals, so this answers for locals as well as class variables.
        // The branches mirror TryGetMemberDataType, except that every matched variable counts, not
        // only properties.
        var Variable = MatchVariable(name, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (Variable != null)
        {
            if (MapToFixedSizeArray || ForceHelperArray)
            {
                if (Variable.TypeInfo.TryGetArrayElementType(name, ForceHelperArray, out var ElementType, out var ElementTemplateArguments, out var ElementModifiers))
                {
                    dataType = ElementType;
                    templateArguments = ElementTemplateArguments;
                    modifiers = ElementModifiers;
                }
                else
                {
                    dataType = Variable.TypeInfo.TypeName;
                    templateArguments = Variable.TypeInfo.TemplateArguments;
                    modifiers = Variable.TypeInfo.Modifiers;
                    // When no element type is available, a string accessed as a forced helper
                    // array is reported with a character type instead.
                    AdjustHelperArrayElementType(ref dataType, modifiers, name, ForceHelperArray);
                }
            }
            else
            {
                if (!Variable.TypeInfo.TryResolveType(name, out dataType, out templateArguments, out modifiers, false))
                {
                    dataType = Variable.TypeInfo.TypeName;
                    templateArguments = Variable.TypeInfo.TemplateArguments;
                    modifiers = Variable.TypeInfo.Modifiers;
                    if (Variable.TypeInfo.TemplateArgumentsFromOwner)
                        ApplyOwnerTemplateArguments(name, ref templateArguments);
                }
            }
            return true;
        }

        return false;
    }

    public bool TryGetLocalDataType(string name, out string dataType, out string templateArguments, out string modifiers)
    {
        dataType = "";
        templateArguments = "";
        modifiers = "";
        return false;
    }

    void AdjustHelperArrayElementType(ref string dataType, string modifiers, string name, bool forceHelperArray, bool useNativeCharName = false)
    {
        // Changes nothing unless a helper array is forced, there are no modifiers and the basic
        // type is String. With useNativeCharName the name is Char for Visual Basic, wchar_t for
        // C++ and char otherwise. Without it, TypeHelper.GetTypeName supplies the name for
        // BasicType.Char, and the only call here leaves the option false.
        if (forceHelperArray)
            if (modifiers.Length == 0)
                if (TypeHelper.GetBasicType(dataType) == BasicType.String)
                {
                    if (useNativeCharName)
                    {
                        if (App.ToVisualBasic)
                            dataType = "Char";
                        else if (App.ToCpp)
                            dataType = "wchar_t";
                        else
                            dataType = "char";
                    }
                    else
                        dataType = TypeHelper.GetTypeName(BasicType.Char);
                }
    }

    public bool IsInstanceMember(string name)
    {
        // Matches without access checks and ignores both array flags.
        var Member = MatchMember(name);
        return Member != null && !Member.IsStatic;
    }

    public string GetMemberDataType(string name)
    {
        // An empty result means no property matched; functions never produce a type here.
        if (TryGetMemberDataType(name, out var DataType, out _, out _))
            return DataType;

        return "";
    }

    public string GetVariableDataType(string name)
    {
        if (TryGetVariableDataType(name, out var DataType, out _, out _))
            return DataType;

        return "";
    }

    public bool IsFunctionCall(string name)
    {
        // Any matched member that is not a property counts as a call target, provided the access
        // needs no fixed-size or helper array.
        var Member = MatchMember(name, true, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (MapToFixedSizeArray || ForceHelperArray)
            return false;

        return Member != null && !Member.IsProperty;
    }

    public bool IsKnownMember(string name)
    {
        // Access is not checked here, so forceHelperArray stays false, and only a fixed-size array
        // mapping reported by the name split can reject the match.
        var Member = MatchMember(name, false, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (MapToFixedSizeArray || ForceHelperArray)
            return false;

        if (Member != null)
            return true;

        return false;
    }

    public bool IsKnownMember(string name, out ClassMember member)
    {
        // member keeps the matched entry even when false is returned because of the array flags.
        member = MatchMember(name, false, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (MapToFixedSizeArray || ForceHelperArray)
            return false;

        if (member != null)
            return true;

        return false;
    }

    public bool IsStaticMember(string name)
    {
        // As in IsKnownMember, access is not checked, so only a fixed-size mapping can turn a
        // static match into false.
        var Member = MatchMember(name, false, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (MapToFixedSizeArray || ForceHelperArray)
            return false;

        return Member != null && Member.IsStatic;
    }

    public bool IsEnumExpression(string text)
    {
        // Takes the leading expression of text. If text continues after it, the character
        // StringHelper.GetNextChar finds there must be |, & or ^, so a bitwise combination is
        // judged by its leading operand; any other continuation means not an enum expression.
        var expression = NameParser.GetLeadingExpression(text, -1, ParseOptions.None).Trim();
        if (expression.Length == 0)
            return false;

        if (expression.Length < text.Length)
        {
            int ReducedLength = expression.Length;
            var c2 = StringHelper.GetNextChar(text, ReducedLength);
            if (c2 != '|' && c2 != '&' && c2 != '^')
                return false;
        }

        if (TextHelper.StartsWithChar(expression, '('))
        {
            // A cast whose closing parenthesis is not the last character, such as (Color)value,
            // counts when the parenthesised text is a plain identifier naming an enum type.
            int CloseParenPos = BracketHelper.FindClosingParen(expression, 0);
            if (CloseParenPos > -1)
                if (CloseParenPos != expression.Length - 1)
                {
                    var castType = BracketHelper.GetInnerText(expression, 0, CloseParenPos);
                    if (IdentifierHelper.IsIdentifier(castType))
                        if (IsEnumType(castType))
                            return true;
                }
        }

        // A matched variable decides the answer alone. An indexed access mapped to a fixed-size
        // array asks whether the element type is an enum, and otherwise the variable's own type is
        // asked. Only when no variable matches are property members tried the same way.
        var Variable = MatchVariable(expression, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (Variable != null)
        {
            if (MapToFixedSizeArray)
                return Variable.TypeInfo.IsEnumElement;
            else
                return Variable.TypeInfo.IsEnum;
        }

        var Member = MatchMember(expression, true, out MapToFixedSizeArray, out ForceHelperArray);
        if (Member != null)
            if (Member.IsProperty)
            {
                if (MapToFixedSizeArray)
                    return Member.TypeInfo.IsEnumElement;
                else
                    return Member.TypeInfo.IsEnum;
            }

        return false;
    }

    void CheckScopeQualifier(bool hasQualifier, string qualifier, bool haveEntries, ref string qualifierType, ref string qualifierTemplateArguments, ref string qualifierModifiers, out bool useCurrentScope)
    {
        // Sets useCurrentScope when the name should be looked up in the current class's table
        // rather than by searching every class. Checks run in order and the first decisive one
        // wins. Having no entries at all gives false; no qualifier, this or base gives true; a
        // qualifier containing ). gives false; and a qualifier naming the current or parent class
        // gives true.
        useCurrentScope = false;

        if (haveEntries)
        {
            if (!hasQualifier)
            {
                useCurrentScope = true;
                return;
            }

            if (qualifier == Keywords.ThisKeyword || qualifier == Keywords.BaseKeyword)
            {
                useCurrentScope = true;
                return;
            }

            if (TextHelper.IndexOfText(qualifier, ").") > -1)
            {
                useCurrentScope = false;
                return;
            }

            if (IsCurrentClass(qualifier))
            {
                useCurrentScope = true;
                return;
            }

            if (IsCurrentParentClass(qualifier))
            {
                useCurrentScope = true;
                return;
            }

            // Otherwise the qualifier's data type is resolved, and an unresolved qualifier gives
            // false. The three ref values are written only from this step on, so callers that pass
            // null can later tell whether it ran.
            if (!TypeHelper.TryGetDataType(qualifier, out qualifierType, out qualifierTemplateArguments, out qualifierModifiers, false, false))
            {
                useCurrentScope = false;
                return;
            }

            string className = ConversionState.Current.CurrentClass;
            if (qualifierType == className)
            {
                useCurrentScope = true;
                return;
            }

            // Outside C++, a nested current class such as Outer.Inner is also in scope when the
            // qualifier's type is Outer. A type that is a qualified match of the current class
            // counts too, and anything else ends with false.
            if (!App.ToCpp && className.IndexOf('.') > -1)
                if (TextHelper.StartsWithText(className, qualifierType + "."))
                {
                    useCurrentScope = true;
                    return;
                }

            if (TypeHelper.IsQualifiedMatch(qualifierType, className))
            {
                useCurrentScope = true;
                return;
            }
        }
    }

    bool IsCurrentClass(string name)
    {
        var className = ConversionState.Current.CurrentClass;
        // && binds tighter than ||: the result is true when name equals the current class, or when
        // the current class is dotted and ends in a dot plus name, so Inner matches Outer.Inner.
        return name == className || className.IndexOf('.') > -1 && TextHelper.EndsWithText(className, "." + name);
    }

    bool IsCurrentParentClass(string name)
    {
        var className = ConversionState.Current.CurrentParentClass;
        // Uses the same test as IsCurrentClass, against the parent class name.
        return name == className || className.IndexOf('.') > -1 && TextHelper.EndsWithText(className, "." + name);
    }

    public void AddFriendDeclaration(string declaration)
    {
        // Outside a class nothing is recorded. The friend's name is the identifier
        // IdentifierHelper.GetLastIdentifier picks after trailing semicolons and spaces are
        // trimmed, and the current class is added to that friend's set.
        var currentClass = ConversionState.Current.GetCurrentClassName();
        if (currentClass.Length > 0)
        {
            var friendName = IdentifierHelper.GetLastIdentifier(declaration.TrimEnd(new[] { ';', ' ' }), -1);
            if (friendName.Length > 0)
            {
                if (!friendClasses.ContainsKey(friendName))
                    friendClasses.Add(friendName, new HashSet<string>());

                if (!friendClasses[friendName].Contains(currentClass))
                    friendClasses[friendName].Add(currentClass);
            }
        }
    }

    public void AddFriendAlias(string alias, string name)
    {
        // Adds alias to the first friend set found that contains name, then stops, so at most one
        // friend's set gains the alias. Nothing happens when no set contains name.
        foreach (var Key in friendClasses.Keys)
            foreach (var c in friendClasses[Key])
                if (c == name)
                {
                    if (!friendClasses[Key].Contains(alias))
                        friendClasses[Key].Add(alias);

                    return;
                }
    }

    public HashSet<string> FriendsOfCurrentClass
    {
        get
        {
            // Keyed by CurrentClassKey. The stored set itself is returned, so changes a caller
            // makes reach the database; null means no class has declared the current one a friend.
            if (friendClasses.ContainsKey(ConversionState.Current.CurrentClassKey))
                return friendClasses[ConversionState.Current.CurrentClassKey];

            return null;
        }
    }

    public bool IsFriendOfCurrentClass(string name)
    {
        // MatchMember and MatchVariable call this with the qualifier's type, which stays null when
        // CheckScopeQualifier did not resolve it. A friend found here makes them search the
        // qualifier type's own table instead of the current class's.
        var Friends = FriendsOfCurrentClass;
        if (Friends != null)
            foreach (var Friend in Friends)
                if (Friend == name)
                    return true;

        return false;
    }

    public ClassMember MatchMember(string expression)
    {
        return MatchMember(expression, false);
    }

    public ClassMember MatchMember(string expression, bool checkAccess)
    {
        return MatchMember(expression, checkAccess, out _, out _);
    }

    /// <summary>
    /// Resolves an expression such as count, obj.count or grid[1, 2] to a member entry. When
    /// checkAccess is set, each candidate's indexing must fit its shape, which also yields
    /// forceHelperArray. On a null result, the out flags still hold whatever the split and the last
    /// examined candidate set.
    /// </summary>
    public ClassMember MatchMember(string expression, bool checkAccess, out bool mapToFixedSizeArray, out bool forceHelperArray)
    {
        mapToFixedSizeArray = false;
        forceHelperArray = false;

        if (expression.Length == 0)
            return null;

        if (IsExcluded(expression))
            return null;

        string MemberName, Qualifier;
        bool HasQualifier;
        // SplitQualifiedName may rewrite expression, which is passed by ref, and reports whether
        // indexing maps the member to a fixed-size array.
        MatchingHelper.SplitQualifiedName(ref expression, out MemberName, out Qualifier, out HasQualifier, out mapToFixedSizeArray);
        if (MemberName.Length == 0)
            return null;

        string QualifierType = null;
        string QualifierTemplateArguments = null;
        string QualifierModifiers = null;
        CheckScopeQualifier(HasQualifier, Qualifier, MembersByClass != null && MembersByClass.Count > 0, ref QualifierType, ref QualifierTemplateArguments, ref QualifierModifiers, out var UseCurrentScope);

        if (UseCurrentScope)
        {
            List<ClassMember> MemberList = null;

            string ClassName;

            // When the current class is a friend of the qualifier's type, that type's table is
            // searched instead of the current class's.
            if (IsFriendOfCurrentClass(QualifierType))
                ClassName = QualifierType;
            else
            {
                ClassName = ConversionState.Current.CurrentClass;
                if (ClassName.Length == 0)
                    ClassName = "Globals";
            }

            // The entries are copied into a new list before the scan.
            if (MembersByClass.ContainsKey(ClassName))
            {
                if (MemberList == null)
                    MemberList = new List<ClassMember>();

                MemberList.AddRange(MembersByClass[ClassName]);
            }

            if (MemberList != null)
                for (int t = 0; t < MemberList.Count; t++)
                {
                    // With access checks, a scalar member must be accessed validly as a scalar,
                    // and an array member must be indexed in a way its dimensions, jagged
                    // conversion and array kind allow. Either check may set forceHelperArray, and
                    // a failing candidate is skipped.
                    if (checkAccess)
                        if (MemberList[t].IsScalar)
                        {
                            if (!MatchingHelper.IsValidAccess(expression, MemberName, out forceHelperArray))
                                continue;
                        }
                        else
                        {
                            if (!MatchingHelper.IsValidArrayAccess(expression, MemberList[t].Dimensions, MemberList[t].RectangularToJagged, MemberList[t].DeclaredType.ArrayKind, out forceHelperArray))
                                continue;
                        }

                    // A helper-array access cannot target a property whose type does not support
                    // helper arrays.
                    if (!forceHelperArray || !MemberList[t].IsProperty || MemberList[t].TypeInfo.SupportsHelperArray)
                    {
                        // Names are compared exactly here, without the @ trimming FindMember does,
                        // and the new name is tried only when one is set.
                        bool MemberNameMatches = MemberList[t].Name == MemberName;

                        if (!MemberNameMatches && MemberList[t].NewName.Length > 0)
                            MemberNameMatches = MemberList[t].NewName == MemberName;

                        // A static member reached through a qualifier that is neither the current
                        // nor the parent class name is skipped, even though scope resolution led
                        // here.
                        if (MemberNameMatches)
                            if (HasQualifier && MemberList[t].IsStatic && !IsCurrentClass(Qualifier) && !IsCurrentParentClass(Qualifier))
                                continue;
                            else
                            {
                                // For an array placed in a rectangular array type, the index list
                                // after the member's name is split on top-level commas and checked
                                // by ArrayHelper.IsIndexMismatch, and a mismatch skips the
                                // candidate. For Visual Basic this applies only to rectangular
                                // indexing; otherwise it also covers jagged indexing of an
                                // unqualified name.
                                if (MemberList[t].Dimensions > 0 && MemberList[t].PlacedInRectangularArrayType != null)
                                {
                                    int position = NameParser.FindIdentifier(expression, 0, MemberList[t].Name);
                                    if (position > -1)
                                    {
                                        string Indexes = BracketHelper.GetInnerText(expression, position);
                                        if (Indexes.Length > 0)
                                            if (App.ToVisualBasic && MemberList[t].UsesRectangularIndexing || !App.ToVisualBasic && (MemberList[t].UsesRectangularIndexing || !HasQualifier && MemberList[t].UsesJaggedIndexing))
                                                if (ArrayHelper.IsIndexMismatch(StringHelper.SplitTopLevel(Indexes, ',', false), MemberList[t].Dimensions, MemberList[t].DeclaredType, MemberList[t].PlacedInRectangularArrayType))
                                                    continue;
                                    }
                                }

                                return MemberList[t];
                            }
                    }
                }
        }
        else if (HasQualifier)
        {
            // Qualified names outside the current scope are searched across every class's table,
            // in dictionary order.
            if (MembersByClass.Count == 0)
                return null;

            foreach (var Key in MembersByClass.Keys)
                foreach (var Member in MembersByClass[Key])
                {
                    bool MemberNameMatches = MemberName == Member.Name;

                    if (!MemberNameMatches && Member.NewName.Length > 0)
                        MemberNameMatches = Member.NewName == MemberName;

                    if (MemberNameMatches)
                    {
                        if (checkAccess)
                            if (Member.IsScalar)
                            {
                                if (!MatchingHelper.IsValidAccess(expression, MemberName, out forceHelperArray))
                                    continue;
                            }
                            else
                            {
                                if (!MatchingHelper.IsValidArrayAccess(expression, Member.Dimensions, Member.RectangularToJagged, Member.DeclaredType.ArrayKind, out forceHelperArray))
                                    continue;
                            }

                        if (!forceHelperArray || !Member.IsProperty || Member.TypeInfo.SupportsHelperArray)
                        {
                            bool QualifierTypeMatches = false;

                            // A static member matches when the qualifier names its type scope.
                            // Instance members, and in Visual Basic static ones too, match when
                            // the qualifier's data type names the member's type scope; that type
                            // is resolved once and reused for later candidates.
                            if (Member.IsStatic && TypeHelper.IsQualifiedMatch(Qualifier, Member.OurTypeScope))
                                QualifierTypeMatches = true;
                            else if (!Member.IsStatic || App.ToVisualBasic)
                            {
                                if (QualifierType == null)
                                    TypeHelper.TryGetDataType(Qualifier, out QualifierType, out QualifierTemplateArguments, out QualifierModifiers, false, false);

                                if (QualifierType.Length > 0)
                                {
                                    // The candidate is skipped when one side has template
                                    // arguments and the other does not, such as a member of a
                                    // template type reached through a qualifier without template
                                    // arguments. For Java and Visual Basic, the presence of
                                    // modifiers must agree as well.
                                    if (Member.TemplateParameterCount > 0 && QualifierTemplateArguments.Length == 0 || Member.TemplateParameterCount == 0 && QualifierTemplateArguments.Length > 0 || (App.ToJava || App.ToVisualBasic) && (Member.DeclaredType.Modifiers.Length > 0 && QualifierModifiers.Length == 0 || Member.DeclaredType.Modifiers.Length == 0 && QualifierModifiers.Length > 0))
                                        continue;

                                    if (TypeHelper.IsQualifiedMatch(QualifierType, Member.OurTypeScope))
                                        QualifierTypeMatches = true;
                                }
                            }

                            if (QualifierTypeMatches)
                            {
                                if (Member.Dimensions > 0 && Member.PlacedInRectangularArrayType != null)
                                {
                                    // The separators -> and :: become dots so the text
                                    // Qualifier.Name can be found, and the rewritten expression is
                                    // kept for later candidates. Only rectangular indexing is
                                    // checked for mismatched indexes here.
                                    expression = expression.Replace("->", ".").Replace("::", ".");
                                    int position = NameParser.FindIdentifier(expression, 0, Qualifier + "." + Member.Name);
                                    if (position > -1)
                                    {
                                        string Indexes = BracketHelper.GetInnerText(expression, position);
                                        if (Indexes.Length > 0)
                                            if (Member.UsesRectangularIndexing)
                                                if (ArrayHelper.IsIndexMismatch(StringHelper.SplitTopLevel(Indexes, ',', false), Member.Dimensions, Member.DeclaredType, Member.PlacedInRectangularArrayType))
                                                    continue;
                                    }
                                }

                                return Member;
                            }
                        }
                    }
                }
        }

        return null;
    }

    public VariableMember MatchVariable(string name)
    {
        // Unlike the three-out overload, this returns null when the access needs a fixed-size
        // array mapping or a helper array.
        var Variable = MatchVariable(name, out var MapToFixedSizeArray, out var ForceHelperArray);
        if (MapToFixedSizeArray || ForceHelperArray)
            return null;

        if (Variable != null)
            return Variable;

        return null;
    }

    public VariableMember MatchVariable(string name, out bool mapToFixedSizeArray, out bool forceHelperArray)
    {
        mapToFixedSizeArray = false;
        forceHelperArray = false;

        if (name.Length == 0)
            return null;

        // The cache is keyed by the expression before splitting and is used even when
        // App.NoLookupCache is set. A hit also restores both array flags.
        if (variableLookupCache.TryGetValue(name, out var Cached))
        {
            mapToFixedSizeArray = Cached.MapToFixedSizeArray;
            forceHelperArray = Cached.ForceHelperArray;
            return Cached.Member;
        }

        if (IsExcluded(name))
        {
            variableLookupCache.Add(name, new VariableLookupResult(null, mapToFixedSizeArray, forceHelperArray));
            return null;
        }

        string OriginalName = name;

        string VariableName, Qualifier;
        bool HasQualifier;
        MatchingHelper.SplitQualifiedName(ref name, out VariableName, out Qualifier, out HasQualifier, out mapToFixedSizeArray);
        if (VariableName.Length == 0)
        {
            variableLookupCache.Add(OriginalName, new VariableLookupResult(null, mapToFixedSizeArray, forceHelperArray));
            return null;
        }

        // When TryGetHelperArrayUsage fails, the lookup ends with null and nothing is cached, so
        // the same text is worked out again on the next call.
        if (!MatchingHelper.TryGetHelperArrayUsage(name, out forceHelperArray))
            return null;

        // An unqualified name is checked against locals first, by exact name only. A local whose
        // type cannot back a helper array is passed over when one is forced.
        if (!HasQualifier)
            if (LocalVariables != null)
                for (int t = 0; t < LocalVariables.Count; t++)
                    if (!forceHelperArray || LocalVariables[t].TypeInfo.SupportsHelperArray)
                        if (LocalVariables[t].Name == VariableName || LocalVariables[t].NewName == VariableName)
                        {
                            variableLookupCache.Add(OriginalName, new VariableLookupResult(LocalVariables[t], mapToFixedSizeArray, forceHelperArray));
                            return LocalVariables[t];
                        }

        string QualifierType = null;
        string QualifierTemplateArguments = null;
        string QualifierModifiers = null;
        CheckScopeQualifier(HasQualifier, Qualifier, VariablesByClass != null && VariablesByClass.Count > 0, ref QualifierType, ref QualifierTemplateArguments, ref QualifierModifiers, out var UseCurrentScope);
        if (UseCurrentScope)
        {
            List<VariableMember> MemberList = null;

            string ClassName;

            if (IsFriendOfCurrentClass(QualifierType))
                ClassName = QualifierType;
            else
            {
                ClassName = ConversionState.Current.CurrentClass;
                if (ClassName.Length == 0)
                    ClassName = "Globals";
            }

            if (VariablesByClass.ContainsKey(ClassName))
            {
                if (MemberList == null)
                    MemberList = new List<VariableMember>();

                MemberList.AddRange(VariablesByClass[ClassName]);
            }

            if (MemberList != null)
                for (int t = 0; t < MemberList.Count; t++)
                    if (!forceHelperArray || MemberList[t].TypeInfo.SupportsHelperArray)
                        if (MemberList[t].Name == VariableName || MemberList[t].NewName == VariableName)
                            if (!MemberList[t].IsStatic && !MemberList[t].IsConst || !HasQualifier || IsCurrentClass(Qualifier) || IsCurrentParentClass(Qualifier))
                            {
                                variableLookupCache.Add(OriginalName, new VariableLookupResult(MemberList[t], mapToFixedSizeArray, forceHelperArray));
                                return MemberList[t];
                            }
        }
        else if (HasQualifier)
        {
            // As after a failed helper-array check, an empty table returns null without caching.
            if (VariablesByClass.Count == 0)
                return null;

            foreach (var ClassName in VariablesByClass.Keys)
                foreach (var Member in VariablesByClass[ClassName])
                    if (!forceHelperArray || Member.TypeInfo.SupportsHelperArray)
                        if (VariableName == Member.Name || VariableName == Member.NewName)
                        {
                            // Static and const variables match when the qualifier names their type
                            // scope, such as Config.MaxSize with type scope Config. Instance
                            // variables, and in Visual Basic static and const ones too, match
                            // through the qualifier's data type, which TypeHelper.GetDataType
                            // resolves once and later candidates reuse.
                            if (Member.IsStatic || Member.IsConst)
                            {
                                if (TypeHelper.IsQualifiedMatch(Qualifier, Member.OurTypeScope))
                                {
                                    variableLookupCache.Add(OriginalName, new VariableLookupResult(Member, mapToFixedSizeArray, forceHelperArray));
                                    return Member;
                                }
                            }

                            if (!Member.IsStatic && !Member.IsConst || App.ToVisualBasic)
                            {
                                if (QualifierType == null)
                                    QualifierType = TypeHelper.GetDataType(Qualifier, false);

                                if (QualifierType.Length > 0)
                                    if (TypeHelper.IsQualifiedMatch(QualifierType, Member.OurTypeScope))
                                    {
                                        variableLookupCache.Add(OriginalName, new VariableLookupResult(Member, mapToFixedSizeArray, forceHelperArray));
                                        return Member;
                                    }
                            }
                        }
        }

        // A miss is cached with the flags as they stand, so a repeated lookup gets the same flags
        // back.
        variableLookupCache.Add(OriginalName, new VariableLookupResult(null, mapToFixedSizeArray, forceHelperArray));

        return null;
    }

    public List<TypeEntry> GetBaseTypes(TypeEntry t)
    {
        return null;
    }

    /// <summary>
    /// Immutable record of one MatchVariable outcome, letting a cache hit reproduce both out flags
    /// as well as the variable, or null for a miss.
    /// </summary>
    private sealed class VariableLookupResult
    {
        public readonly VariableMember Member;

        public readonly bool MapToFixedSizeArray;
        public readonly bool ForceHelperArray;

        public VariableLookupResult(VariableMember member, bool mapToFixedSizeArray, bool forceHelperArray)
        {
            Member = member;
            MapToFixedSizeArray = mapToFixedSizeArray;
            ForceHelperArray = forceHelperArray;
        }
    }
}
