/// <summary>
/// Builds lookup tables from a .NET assembly read with Mono.Cecil, then uses them to recognise and
/// rewrite references to that assembly's types and members in source text.
/// LoadDotNetAssemblyTableData is the first pass over the public types: it records type references,
/// enum base types, interfaces, nested types and delegate signatures, and registers each type with
/// the shared conversion types. LoadDotNetAssemblyMemberTableData is the second pass: it finds each
/// type's entry and uses LoadTypeMembers to fill per-name tables of properties, methods and fields,
/// plus per-namespace tables. The Convert*, Is*, GetExpressionType and AddTypeMembersToScope
/// methods only read these tables. Most of these lookups go through FindMemberEntry, which picks
/// one entry by member name, qualifier and call arguments.
/// </summary>
internal class ConversionTable : ConversionTableBase
{
    //hashtables to store the data
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>> _PropertyTable = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>>();
    /// <summary>
    /// Method entries keyed by method name, holding only methods that return a value.
    /// ConvertMethodReference reads it and takes the first entry that IsExpressionType matches.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>> _MethodTable = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>>();
    /// <summary>
    /// Interface entries keyed by namespace name. IsInterfaceType passes this table to
    /// InterfaceRoutines.ContainsInterface to match a name together with its type parameter count.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<InterfaceEntry>> _InterfaceTable = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<InterfaceEntry>>();
    /// <summary>
    /// Maps an enum's full name to the primitive type under it. If a name is seen twice, the first
    /// entry stays. GetEnumBaseType reads it.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, SupportedPrimitiveTypes> _TypeTable = new System.Collections.Generic.Dictionary<string, SupportedPrimitiveTypes>();
    /// <summary>
    /// Call rewrite data for non-protected methods with at least one parameter, keyed by method
    /// name. ConvertMethodWithParameters tries each entry in order and stops at the first one that
    /// matches.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ReplaceData>> _ReplaceDataTable = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ReplaceData>>();
    /// <summary>
    /// Delegate signatures built from each delegate's Invoke method, keyed by namespace.
    /// GetDelegateEntry and IsDelegate search the list for the namespace they derive from the full
    /// name.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MethodEntry>> _MethodEntryTable = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MethodEntry>>();
    /// <summary>
    /// Full names of every delegate passed to SaveDelegateEntry. IsDelegateType checks only this
    /// set, so it ignores type parameter counts.
    /// </summary>
    private readonly System.Collections.Generic.HashSet<string> _FoundTypeReferences = new System.Collections.Generic.HashSet<string>();
    /// <summary>
    /// Field entries keyed by field name, used by ConvertFieldReference. As in the property table,
    /// String fields are skipped when this table is the library.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>> _FieldTable = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>>();
    /// <summary>
    /// Every non-protected property, field and method entry that passed its filters, keyed by name.
    /// FindMemberEntry searches only this table, so it finds nothing until the member pass has run.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>> _MemberTable = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>>();
    /// <summary>
    /// Fields per namespace, then per field name. Only the first entry for a name within a
    /// namespace is kept, so a field with the same name in a second type of that namespace is not
    /// stored here.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, MemberEntry>> _FieldLookupLevel1 = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, MemberEntry>>();
    /// <summary>
    /// Non-abstract properties per namespace, then per property name. The first entry wins, as in
    /// the field lookup. HasProperty and AddTypeMembersToScope read it.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, MemberEntry>> _FieldLookupLevel2 = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, MemberEntry>>();
    /// <summary>
    /// Non-abstract methods per namespace, kept as a list so overloads and same-named methods of
    /// different types all stay. AddTypeMembersToScope reads it.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>> _FieldLookupLevel3 = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberEntry>>();

	/// <summary>
	/// Passes the file name to the base class and builds nothing itself. The Load methods fill the
	/// tables later.
	/// </summary>
	public ConversionTable(string fileName) :
		base(fileName)
	{
	}

	/// <summary>
	/// Forwards everything to the base constructor. success and message come back from there
	/// unchanged.
	/// </summary>
	public ConversionTable(string fileName, bool classLibraryRemoveBackingFieldNames, out bool success, ref string message) :
		base(fileName, classLibraryRemoveBackingFieldNames, out success, ref message)
	{
	}

    //loads the types from a .NET assembly
    public void LoadDotNetAssemblyTableData()
    {
        // Any exception during enumeration ends the pass quietly. It still reaches the isLibrary
        // check below, unlike the early returns.
        try
        {
            if (assemblyDefinition == null)
            {
                // With no assembly loaded there is nothing to read. This return skips the
                // isBaseLibraryLoaded flag at the end.
                return;
            }
            foreach (Mono.Cecil.TypeDefinition typeDefinition in DotNetReflection.GetLoadedTypesForAssembly(assemblyDefinition))
            {
                if (App.isBeingCanceledByBackgroundThread == true)
                {
                    // A cancellation requested by the background thread stops the pass at once.
                    // Types already processed stay in the tables, and the library-loaded flag is
                    // not set.
                    return;
                }
                // Only public types are loaded. Non-public types contribute no references, entries
                // or conversion types.
                if (! typeDefinition.IsNotPublic)
                {
                    // Each type has its own try, so an exception on one type skips only that type
                    // and the loop goes on to the next.
                    try
                    {
                        // Names that appliesTo rejects are filtered only for non-library tables.
                        // The library table keeps all of its public types.
                        if (! isLibrary && appliesTo.IsUnsupportedName(typeDefinition.Name))
                        {
                            continue;
                        }
                        //these could all be empty strings for certain types
                        string namespaceName;
                        string fullName;
                        DotNetReflection.GetNamespaceAndFullName(typeDefinition, out namespaceName, out fullName);
                        // GetNamespaceAndFullName can give an empty full name. Such a type cannot
                        // be keyed, so it is skipped.
                        if (fullName.Length == 0)
                        {
                            continue;
                        }
                        // A generic instance counts as having 0 type parameters, a generic
                        // definition uses its parameter count, and any other type counts 0. For
                        // example, a definition with parameters T and U gives 2.
                        int typeParamCount = typeDefinition.IsGenericInstance ? 0 : (typeDefinition.HasGenericParameters ? typeDefinition.GenericParameters.Count : 0);
                        //save the type reference to keep track of included references
                        SaveTypeReference(typeDefinition, fullName, namespaceName, typeParamCount, typeDefinition.BaseType, typeDefinition.IsEnum ? null : DotNetReflection.GetFullNameOfDeclaringType(typeDefinition));
                        //save the type so the type entries can be linked later
                        SaveType(typeDefinition, fullName, namespaceName, typeParamCount);
                        string declaringNamespaceName;
                        string unqualifiedTypeName;
                        // The name handed to AddConversionType is split by the namespace of the
                        // declaring type that GetDeclaringType returns, not by namespaceName.
                        Mono.Cecil.TypeDefinition declaringTypeDefinition = DotNetReflection.GetDeclaringType(typeDefinition);
                        if (declaringTypeDefinition != null)
                        {
                            if (declaringTypeDefinition.Namespace != null && declaringTypeDefinition.Namespace.Length > 0)
                            {
                                declaringNamespaceName = declaringTypeDefinition.Namespace;
                                // Strips the namespace and its dot. With declaring namespace "A.B"
                                // (length 3) and full name "A.B.Outer.Inner", Substring(4) gives
                                // "Outer.Inner". This assumes fullName starts with that namespace.
                                unqualifiedTypeName = fullName.Substring(declaringNamespaceName.Length + 1);
                            }
                            else
                            {
                                declaringNamespaceName = "";
                                // With an empty namespace there is nothing to strip, so the full
                                // name is used as it is.
                                unqualifiedTypeName = fullName;
                            }
                        }
                        else
                        {
                            declaringNamespaceName = "";
                            // When GetDeclaringType returns null, the type is registered with an
                            // empty namespace and its full name.
                            unqualifiedTypeName = fullName;
                        }
                        //save the type to the proper type sets and collections in the base, to resolve identifier references
                        convTypes.AddConversionType(declaringNamespaceName, unqualifiedTypeName, tableName);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
        // The base-library flag is set only when the loop ran to the end or stopped on an
        // exception. The null-assembly and cancellation returns above never reach this line.
        if (isLibrary)
        {
            isBaseLibraryLoaded = true;
        }
    }
    
    /// <summary>
    /// The second pass. It walks the same public types as LoadDotNetAssemblyTableData with the same
    /// filters, but loads members instead of types. Any type for which GetTypeEntry finds no entry
    /// is skipped.
    /// </summary>
    public void LoadDotNetAssemblyMemberTableData()
    {
        // An exception outside a single type's processing ends the whole pass, and nothing is
        // reported.
        try
        {
            if (assemblyDefinition == null)
            {
                return;
            }
            foreach (Mono.Cecil.TypeDefinition typeDefinition in DotNetReflection.GetLoadedTypesForAssembly(assemblyDefinition))
            {
                if (App.isBeingCanceledByBackgroundThread == true)
                {
                    // Cancellation returns here, so member tables may end up loaded for only some
                    // types.
                    return;
                }
                if (! typeDefinition.IsNotPublic)
                {
                    try
                    {
                        // Uses the same unsupported-name filter as the type pass, so a type
                        // skipped there is also skipped here.
                        if (! isLibrary && appliesTo.IsUnsupportedName(typeDefinition.Name))
                        {
                            continue;
                        }
                        //these could all be empty strings for certain types
                        string namespaceName;
                        string fullName;
                        DotNetReflection.GetNamespaceAndFullName(typeDefinition, out namespaceName, out fullName);
                        if (fullName.Length == 0)
                        {
                            continue;
                        }
                        // genericParams stays null unless the type is a generic definition.
                        // LoadTypeMembers passes it on to return-type and parameter semantics, so
                        // generic type parameters can be recognised there.
                        Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> genericParams;
                        int typeParamCount;
                        if (typeDefinition.IsGenericInstance)
                        {
                            genericParams = null;
                            typeParamCount = 0;
                        }
                        else if (typeDefinition.HasGenericParameters)
                        {
                            genericParams = typeDefinition.GenericParameters;
                            typeParamCount = genericParams.Count;
                        }
                        else
                        {
                            genericParams = null;
                            typeParamCount = 0;
                        }
                        // Looks the entry up by full name and parameter count. LoadTypeMembers
                        // adds static member identifiers to this entry.
                        TypeEntry typeEntry = GetTypeEntry(fullName, typeParamCount);
                        if (typeEntry == null)
                        {
                            continue;
                        }
                        string unQualifiedName;
                        string qualifier;
                        // When qualified names are wanted and a namespace-qualified form exists,
                        // the members are loaded a second time under that qualifier and
                        // unqualified name. Callers can then find them either way. The normal load
                        // at the next step still happens.
                        if (loadQualifiedNames && DotNetReflection.GetNamespaceQualifiedType(typeDefinition, namespaceName, fullName, out qualifier, out unQualifiedName))
                        {
                            if (typeDefinition.HasGenericParameters)
                            {
                                // Records a reference for the qualified form with no base type and
                                // no declaring type, keeping the generic parameter count so
                                // generic and non-generic forms stay distinct.
                                SaveTypeReference(typeDefinition, unQualifiedName, qualifier, typeDefinition.GenericParameters.Count, null, null);
                            }
                            else
                            {
                                SaveTypeReference(typeDefinition, unQualifiedName, qualifier, 0, null, null);
                            }
                            LoadTypeMembers(typeDefinition, typeEntry, qualifier, unQualifiedName, genericParams, typeParamCount, false);
                        }
                        // The normal load, keyed by the type's own namespace and full name. It
                        // runs whether or not the qualified load above happened.
                        LoadTypeMembers(typeDefinition, typeEntry, namespaceName, fullName, genericParams, typeParamCount, false);
                        // Interfaces also receive the members of the interfaces they extend. Each
                        // resolved parent is loaded under this interface's namespace and full
                        // name, so members reached through it are found under the derived
                        // interface.
                        if (typeDefinition.IsInterface)
                        {
                            //add the entries for any member being inherited from an interface
                            foreach (Mono.Cecil.InterfaceImplementation interfaceImplementation in DotNetReflection.GetNestedInterfaceReferences(typeDefinition))
                            {
                                // A failure to resolve or load one inherited interface is caught,
                                // and the other parents are still processed.
                                try
                                {
                                    // Resolve can return null when the defining assembly is not
                                    // available. Such an interface is skipped.
                                    Mono.Cecil.TypeDefinition interfaceDef = interfaceImplementation.InterfaceType.Resolve();
                                    if (interfaceDef != null)
                                    {
                                        LoadTypeMembers(interfaceDef, typeEntry, namespaceName, fullName, genericParams, typeParamCount, true);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
    }
    
    //saves information about the type
    private void SaveType(Mono.Cecil.TypeDefinition typeDefinition, string fullName, string namespaceName, int typeParamCount)
    {
        // The branches below are exclusive for the type kind, but the delegate check after them
        // runs for every type.
        if (typeDefinition.IsEnum)
        {
            // Reads the enum's underlying type through Cecil and maps its full name to a supported
            // primitive, for later use by GetEnumBaseType.
            SupportedPrimitiveTypes enumBaseType = TypeRoutines.GetSupportedPrimitiveType(Mono.Cecil.Mixin.GetEnumUnderlyingType(typeDefinition).FullName);
            SaveTypeEntry(fullName, namespaceName);
            
            // If an enum full name is met twice, the first base type is kept and the Add cannot
            // throw on the duplicate key.
            if (!_TypeTable.ContainsKey(fullName))
                _TypeTable.Add(fullName, enumBaseType);
            
            if (! isLibrary)
            {
                //save the enum members so they can be looked up by other types
                foreach (Mono.Cecil.FieldDefinition member in typeDefinition.Fields)
                {
                    // value__ is the instance field that holds an enum's value in the runtime. It
                    // is not one of the named constants, so it is not registered as an identifier.
                    if (! member.Name.Equals("value__"))
                    {
                        // Registers each constant of a non-library enum as an identifier that
                        // other types can look up without the enum name.
                        ConvTypes.Current.AddEnumOrSharedIdentifier(member.Name, namespaceName, fullName);
                    }
                }
            }
        }
        else if (typeDefinition.IsValueType)
        {
            //if this is a struct, then save the namespace and type
            if (! typeDefinition.IsPrimitive)
            {
                SaveStructTypeReference(fullName, namespaceName);
                SaveConstructorForValueType(typeDefinition, namespaceName, fullName);
            }
        }
        else if (typeDefinition.IsInterface)
        {
            // Interfaces are recorded through the same class-reference path as classes, and are
            // also added to _InterfaceTable under their namespace.
            SaveClassTypeReference(fullName, namespaceName);
            InterfaceEntry interfaceEntry = new InterfaceEntry(fullName, typeParamCount);
            if (! _InterfaceTable.ContainsKey(namespaceName))
            {
                _InterfaceTable.Add(namespaceName, new System.Collections.Generic.List<InterfaceEntry>());
            }
            _InterfaceTable[namespaceName].Add(interfaceEntry);
            SaveConstructorForValueType(typeDefinition, namespaceName, fullName);
        }
        else if (typeDefinition.IsClass)
        {
            // In the library, System.String gets no class reference, constructor entry or nested
            // types. Every other class, and String in a non-library table, goes through this
            // branch.
            if (! isLibrary || (fullName != "System.String"))
            {
                SaveClassTypeReference(fullName, namespaceName);
                SaveConstructorForValueType(typeDefinition, namespaceName, fullName);
                //save nested type references
                Mono.Collections.Generic.Collection<Mono.Cecil.TypeDefinition> nestedTypes = typeDefinition.NestedTypes;
                if (nestedTypes != null)
                {
                    TypeEntry typeEntry;
                    // Generic instances and generic definitions both look up the entry with the
                    // caller's typeParamCount. Other classes always use 0.
                    if (typeDefinition.IsGenericInstance)
                    {
                        typeEntry = GetTypeEntry(fullName, typeParamCount);
                    }
                    else if (typeDefinition.HasGenericParameters)
                    {
                        typeEntry = GetTypeEntry(fullName, typeParamCount);
                    }
                    else
                    {
                        typeEntry = GetTypeEntry(fullName, 0);
                    }
                    if (typeEntry != null)
                    {
                        foreach (Mono.Cecil.TypeDefinition nestedType in nestedTypes)
                        {
                            // Only nested types that are public and not nested-private are added
                            // to the type entry by their simple name.
                            if (! nestedType.IsNotPublic && ! nestedType.IsNestedPrivate)
                            {
                                typeEntry.AddNestedType(nestedType.Name);
                            }
                        }
                    }
                }
            }
        }
        //check if this is a delegate
        if (DotNetReflection.IsDelegate(typeDefinition, namespaceName))
        {
            //find the "Invoke" method
            Mono.Cecil.MethodDefinition invokeDef = null;
            // A delegate's signature is taken from its Invoke method. The first method with that
            // name is used, and if there is none, no delegate entry is saved.
            foreach (Mono.Cecil.MethodDefinition method in typeDefinition.Methods)
            {
                if (method.Name == "Invoke")
                {
                    invokeDef = method;
                    break;
                }
            }
            if (invokeDef != null)
            {
                //get the signature info from the "Invoke" method
                System.Collections.Generic.List<AutoScopedVariableEntry> firstScopedVarsToInsert = new System.Collections.Generic.List<AutoScopedVariableEntry>();
                Mono.Collections.Generic.Collection<Mono.Cecil.ParameterDefinition> parameters = invokeDef.Parameters;
                // The return type is compared by its simple Cecil name, so only a type whose Name
                // is exactly "Void" counts as no return value.
                bool hasReturnType = invokeDef.ReturnType.Name != "Void";
                int paramCount = parameters != null ? parameters.Count : 0;
	            int requiredParamCount = 0;
                string paramsOutput = "(";
                string paramsInput = "(";
                string fullSignature = (hasReturnType ? invokeDef.ReturnType.Name : "void") + " invoke(";
                if (parameters != null)
                {
                    // Despite its name, this flag turns true after the first parameter has been
                    // written, so every later parameter gets a ", " separator in all three
                    // strings.
                    bool firstParam = false;
                    foreach (Mono.Cecil.ParameterDefinition param in parameters)
                    {
                        if (! param.IsOptional)
                        {
                            // Parameters not marked optional are counted as required. Unlike
                            // GetFirstScopeVarsToInsert, a params array is not subtracted here.
                            requiredParamCount += 1;
                        }
                        string outType;
                        string fullName2;
                        string arraySpecifier;
                        DotNetReflection.GetFullNameAndArraySpecifier(param.ParameterType, out outType, out fullName2, out arraySpecifier);
                        // The parameter text joins the three pieces that
                        // GetFullNameAndArraySpecifier returns, then a space and the name. For
                        // Invoke(a, b), paramsInput ends as "(a, b)", and fullSignature starts
                        // with the return type's simple name or "void", followed by " invoke(".
                        string fullParamType = outType + fullName2 + arraySpecifier + " " + param.Name;
                        if (firstParam)
                        {
                            paramsOutput += ", " + fullParamType;
                            fullSignature += ", " + fullParamType;
                            paramsInput += ", " + param.Name;
                        }
                        else
                        {
                            paramsOutput += fullParamType;
                            fullSignature += fullParamType;
                            paramsInput += param.Name;
                            firstParam = true;
                        }
                        // Each Invoke parameter also becomes a scoped variable with no default
                        // value, no ref or out, default semantics and no params flag.
                        firstScopedVarsToInsert.Add(new AutoScopedVariableEntry(param.Name, outType, arraySpecifier, fullName2, "", false, false, new ExpressionSemantics(), false));
                    }
                }
                paramsOutput += ")";
                paramsInput += ")";
                fullSignature += ")";
                string typeParams = "";
                // Builds the type parameter list from the type's own generic parameters. For T and
                // U the text becomes "<T, U>", because a comma is added whenever the text already
                // holds more than "<".
                if (typeParamCount > 0)
                {
                    typeParams += "<";
                    foreach (Mono.Cecil.GenericParameter typeParam in typeDefinition.GenericParameters)
                    {
                        if (typeParams != "<")
                        {
                            typeParams += ", ";
                        }
                        typeParams += typeParam.Name;
                    }
                    typeParams += ">";
                }
                
                // The entry is saved under the delegate's namespace, and its full name is added to
                // _FoundTypeReferences at the same time.
                SaveDelegateEntry(namespaceName, new MethodEntry(fullName, typeParamCount, hasReturnType, typeParams, paramsOutput, paramsInput, fullSignature, paramCount, requiredParamCount, firstScopedVarsToInsert));
            }
        }
    }
    
    /// <summary>
    /// Fills the member tables for one type. Properties and methods are skipped for enums and
    /// fields for interfaces. Keyword names get an "@" prefix. Protected members are stored only in
    /// the per-namespace lookups, while other members also go into the per-name tables used for
    /// conversion.
    /// </summary>
    private void LoadTypeMembers(Mono.Cecil.TypeDefinition typeDefinition, TypeEntry typeEntry, string namespaceName, string fullName, Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> typeParams, int typeParamCount, bool isForInheritedInterface)
    {
        // Properties
        if (! typeDefinition.IsEnum)
        {
            // Names that GetPropertyMethods returns. Together with HasParameters, the test below
            // decides which properties count as indexers.
            System.Collections.Generic.List<string> propertyMethods = DotNetReflection.GetPropertyMethods(typeDefinition);
            foreach (Mono.Cecil.PropertyDefinition property in DotNetReflection.GetProperties(typeDefinition))
            {
                //skip properties that have parameters
                if (! propertyMethods.Contains(property.Name) || ! property.HasParameters)
                {
                    if (! isLibrary && appliesTo.IsUnsupportedName(property.Name))
                    {
                        continue;
                    }
                    bool isGet;
                    bool isSet;
                    // GetPropertyMethod picks an accessor and reports whether a getter and a
                    // setter exist. That accessor's access level, static flag and abstract flag
                    // then stand for the whole property.
                    Mono.Cecil.MethodDefinition method = DotNetReflection.GetPropertyMethod(property, out isGet, out isSet);
                    if (method != null)
                    {
                        // Accepts public, protected and protected internal accessors. Any other
                        // access level leaves the property out of every table.
                        if (method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly)
                        {
                            // public || protected || internal protected
                            string name;
                            // A property whose name is a keyword or a reserved identifier is
                            // stored with a leading "@", so a property named "class" is keyed as
                            // "@class" in all tables.
                            if (KeywordRoutines.IsKeyword(property.Name) || KeywordRoutines.IsReservedIdentifier(property.Name))
                            {
                                name = "@" + property.Name;
                            }
                            else
                            {
                                name = property.Name;
                            }
                            string outType;
                            string fullName2;
                            string arraySpecifier;
                            DotNetReflection.GetFullNameAndArraySpecifier(property.PropertyType, out outType, out fullName2, out arraySpecifier);
                            bool isStatic = method.IsStatic;
						    bool isFamily = method.IsFamily;
                            try
                            {
                                // A rank of -1 is passed for properties, which FindMemberEntry
                                // later reads from ExpressionSemantics.ArrayRank.
                                ExpressionSemantics es = new ExpressionSemantics(DotNetReflection.GetExpressionSemantic(property.PropertyType, typeDefinition), -1);
                                MemberEntry propertyMemberEntry = new MemberEntry(MemberType.Properties, name, outType, isFamily, isStatic, fullName, typeParamCount, isGet, isSet, fullName2, arraySpecifier, null, 0, es, false, isLibrary, method.IsAbstract);
                                // Abstract properties are passed in but not stored in the
                                // per-namespace property lookup. This call happens before the
                                // protected check, so protected properties do reach that lookup.
                                SavePropertyEntry(namespaceName, propertyMemberEntry, method.IsAbstract);
                                if (isFamily)
                                {
                                    // A protected property stops here. It reaches neither
                                    // _MemberTable nor _PropertyTable, nor the type entry's
                                    // identifiers.
                                    continue;
                                }
                                SaveMemberEntryByName(propertyMemberEntry);
                                if (isStatic)
                                {
                                    // Only static properties are added as identifiers of the type
                                    // entry. They are tagged Language for the library table and
                                    // Base otherwise.
                                    typeEntry.AddPropertyIdentifier(name, arraySpecifier, isLibrary ? ConversionType.Language : ConversionType.Base);
                                }
                                // Library String properties still enter _MemberTable above but are
                                // kept out of _PropertyTable. ConvertPropertyReference therefore
                                // never rewrites them.
                                if ((! isLibrary) || (fullName != "System.String"))
                                {
                                    System.Collections.Generic.List<MemberEntry> memberEntries;
                                    // New names get a one-item list. Later types with a property
                                    // of the same name add to that list instead of replacing it.
                                    if (_PropertyTable.TryGetValue(name, out memberEntries))
                                    {
                                        memberEntries.Add(propertyMemberEntry);
                                    }
                                    else
                                    {
                                        _PropertyTable.Add(name, new System.Collections.Generic.List<MemberEntry>() { propertyMemberEntry });
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }
        //methods

        //only get methods here, not properties, events, or constructors
        if (! typeDefinition.IsEnum)
        {
            // GetMethods gives the methods considered here. The check below also drops
            // constructors and special-name methods such as property or event accessors.
            System.Collections.Generic.List<Mono.Cecil.MethodDefinition> methods = DotNetReflection.GetMethods(typeDefinition);
            // These two lists collect this type's parameterised methods so they can be handed to
            // the table set together after the loop.
            System.Collections.Generic.List<MemberEntry> methodEntriesWithParams = new System.Collections.Generic.List<MemberEntry>();
            System.Collections.Generic.List<ReplaceData> replaceDataWithParams = new System.Collections.Generic.List<ReplaceData>();
            for (int i = 0; i < methods.Count; i++)
            {
                if (methods[i].IsPublic || methods[i].IsFamily || methods[i].IsFamilyOrAssembly)
                {
                    // public || protected || internal protected
	                if (! methods[i].IsConstructor && ! methods[i].IsSpecialName)
	                {
                        // Methods whose names IsBasicOperator flags are skipped. The one exception
                        // is ToString on System.Convert in the library table, which is kept.
                        if ((! StringRoutines.IsBasicOperator(methods[i].Name)) || (isLibrary && (fullName == "System.Convert") && (methods[i].Name == "ToString")))
	                    {
                            // The unsupported-name filter applies only to non-library tables. The
                            // continue moves on to the next method index.
                            if (! isLibrary && appliesTo.IsUnsupportedName(methods[i].Name))
                            {
                                continue;
                            }
                            string name;
			                // Keyword method names are escaped with "@" as for properties, so all
			                // later tables and identifiers use the escaped name.
			                if (KeywordRoutines.IsKeyword(methods[i].Name) || KeywordRoutines.IsReservedIdentifier(methods[i].Name))
			                {
				                name = "@" + methods[i].Name;
			                }
			                else
			                {
				                name = methods[i].Name;
			                }
                            // In the library table, System.Math methods that
                            // IsNonOperatorMathFunction flags are left out. All other methods
                            // pass.
                            if (! isLibrary || (fullName != "System.Math") || ! TypeRoutines.IsNonOperatorMathFunction(name))
                            {
		                        bool isFamily = methods[i].IsFamily;
		                        // Void is detected by the simple name "Void". Methods without a
		                        // return value keep empty type strings and null semantics.
		                        bool hasReturnType = methods[i].ReturnType.Name != "Void";
                                string returnOutType;
                                string returnFullName;
                                string returnTypeArraySpec;
		                        if (hasReturnType)
		                        {
			                        DotNetReflection.GetFullNameAndArraySpecifier(methods[i].ReturnType, out returnOutType, out returnFullName, out returnTypeArraySpec);
		                        }
		                        else
		                        {
			                        returnOutType = "";
			                        returnFullName = "";
			                        returnTypeArraySpec = "";
		                        }
		                        Mono.Collections.Generic.Collection<Mono.Cecil.ParameterDefinition> parameters = methods[i].Parameters;
		                        Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> gParamsOfMethod = methods[i].GenericParameters;
		                        ExpressionSemantics es;
		                        if (hasReturnType)
		                        {
			                        // Return semantics take both the type's and the method's
			                        // generic parameters, so a return type of T or of a method
			                        // parameter can be recognised.
			                        es = ConversionTableSet.Current.GetReturnExpressionSemantics(typeParams, gParamsOfMethod, returnOutType, returnFullName, returnTypeArraySpec);
		                        }
		                        else
		                        {
			                        es = null;
		                        }
		                        //save the parameter signature list and some flags for parameters with types that need generic type resolution
                                System.Collections.Generic.List<AutoScopedVariableEntry> firstScopedVarsToInsert1;
                                int requiredParamCount1;
                                bool containsTypeParams;
		                        // Builds the parameter list and counts, and reports whether a
		                        // params array is present (containsTypeParams).
		                        firstScopedVarsToInsert1 = GetFirstScopeVarsToInsert(parameters, gParamsOfMethod, typeParams, out requiredParamCount1, out containsTypeParams);
                                MemberEntry methodEntry = new MemberEntry(MemberType.Methods, name, returnOutType, isFamily, methods[i].IsStatic, fullName, typeParamCount, false, false, returnFullName, returnTypeArraySpec, firstScopedVarsToInsert1, requiredParamCount1, es, hasReturnType, isLibrary, methods[i].IsAbstract);
				                        // Every accepted method, protected or not, is saved to the
				                        // per-namespace method lookup unless it is abstract.
				                        SaveMethodEntry(namespaceName, methodEntry, methods[i].IsAbstract);
		                        if (! isFamily)
		                        {
                                    // Only methods with a return value enter _MethodTable and the
                                    // list passed to the table set.
                                    if (hasReturnType)
			                        {
				                        // Methods that return an array, and every method named
				                        // ToString, are kept out of _MemberTable, so
				                        // FindMemberEntry will not resolve them.
				                        if ((! methods[i].ReturnType.IsArray) && (name != "ToString"))
				                        {
					                        SaveMemberEntryByName(methodEntry);
				                        }
                                        System.Collections.Generic.List<MemberEntry> memberEntries;
                                        if (_MethodTable.TryGetValue(name, out memberEntries))
                                        {
                                            memberEntries.Add(methodEntry);
                                        }
                                        else
                                        {
                                            _MethodTable.Add(name, new System.Collections.Generic.List<MemberEntry>() { methodEntry });
                                        }
                                        if (parameters.Count > 0)
                                        {
                                            methodEntriesWithParams.Add(methodEntry);
                                        }
			                        }
		                            // Only static methods are added to the type entry, with both
		                            // total and required parameter counts, so calls through the
		                            // type name can be matched.
		                            if (methodEntry.IsShared)
		                            {
			                            typeEntry.AddMethodIdentifier(name, hasReturnType, methodEntry.ParamCount, requiredParamCount1, returnTypeArraySpec, isLibrary ? ConversionType.Language : ConversionType.Base);
		                            }
                                    // Each non-protected method with parameters, whether it
                                    // returns a value or not, gets a ReplaceData entry for
                                    // ConvertMethodWithParameters.
                                    if (parameters.Count > 0)
                                    {
                                        try
                                        {
                                            // In the library table, System.Convert methods whose
                                            // name starts with the identifier "To" get no rewrite
                                            // data. The continue goes to the next method.
                                            if (isLibrary && (fullName == "System.Convert") && IdentifierRoutines.StartsWithIdentifier(name, "To"))
                                            {
                                                continue;
                                            }
                                            // The type parameter count here comes straight from
                                            // the type definition rather than from typeParamCount,
                                            // so it can differ for generic instances.
                                            ReplaceData replace = new ReplaceData(name, namespaceName, fullName, typeDefinition.HasGenericParameters ? typeDefinition.GenericParameters.Count : 0, hasReturnType, methods[i].IsStatic, parameters.Count, requiredParamCount1, firstScopedVarsToInsert1, containsTypeParams);
                                            replaceDataWithParams.Add(replace);
                                            System.Collections.Generic.List<ReplaceData> tableReplaceData;
                                            // Overloads with the same name add to one list, which
                                            // ConvertMethodWithParameters scans in this order.
                                            if (_ReplaceDataTable.TryGetValue(name, out tableReplaceData))
                                            {
                                                tableReplaceData.Add(replace);
                                            }
                                            else
                                            {
                                                _ReplaceDataTable.Add(name, new System.Collections.Generic.List<ReplaceData>() { replace });
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
		                        }
                            }
                        }
                    }
                }
            }
            // Both lists are handed to the shared table set after all methods of the type have
            // been processed, even when they are empty.
            ConversionTableSet.Current.AddMethodEntriesToDictionaryPropertyTable(replaceDataWithParams);
            ConversionTableSet.Current.AddMethodEntriesToDictionaryPropertyTable(methodEntriesWithParams);
        }
        // Fields
        if (! typeDefinition.IsInterface)
        {
            // Interfaces are skipped because they carry no fields. For enums the constants are
            // loaded here as fields.
            foreach (Mono.Cecil.FieldDefinition member in DotNetReflection.GetFields(typeDefinition))
            {
                // Special-name fields are excluded, which includes an enum's value__ field.
                if (! member.IsSpecialName)
                {
                    if (member.IsPublic || member.IsFamily || member.IsFamilyOrAssembly)
                    {
                        // public || protected || internal protected
                        if (! isLibrary && appliesTo.IsUnsupportedName(member.Name))
                        {
                            continue;
                        }
                        string name;
		                // Field names that clash with keywords get the same "@" escape as
		                // properties and methods.
		                if (KeywordRoutines.IsKeyword(member.Name) || KeywordRoutines.IsReservedIdentifier(member.Name))
		                {
			                name = "@" + member.Name;
		                }
		                else
		                {
			                name = member.Name;
		                }
                        string outType;
		                string fullName2;
		                string arraySpecifier;
		                DotNetReflection.GetFullNameAndArraySpecifier(member.FieldType, out outType, out fullName2, out arraySpecifier);
                        bool isFamily = member.IsFamily;
                        // Fields use rank -1 in their semantics and are stored with no parameters,
                        // no getter or setter flags and never abstract.
                        ExpressionSemantics es = new ExpressionSemantics(DotNetReflection.GetExpressionSemantic(member.FieldType, typeDefinition), -1);
                        MemberEntry fieldMemberEntry = new MemberEntry(MemberType.Fields, name, outType, isFamily, member.IsStatic, fullName, typeParamCount, false, false, fullName2, arraySpecifier, null, 0, es, false, isLibrary, false);
                        // Protected fields are stored in the per-namespace field lookup before the
                        // protected check below returns.
                        SaveFieldEntry(namespaceName, fieldMemberEntry);
                        if (isFamily)
                        {
                            continue;
                        }
                        SaveMemberEntryByName(fieldMemberEntry);
                        // Static fields become identifiers of the type entry, so they can be
                        // resolved through the type name alone.
                        if (fieldMemberEntry.IsShared)
                        {
                            typeEntry.AddFieldIdentifier(name, arraySpecifier, isLibrary ? ConversionType.Language : ConversionType.Base);
                        }
                        // Library String fields are kept out of _FieldTable, which matches the
                        // property handling above.
                        if ((! isLibrary) || (fullName != "System.String"))
                        {
                            System.Collections.Generic.List<MemberEntry> memberEntries;
                            if (_FieldTable.TryGetValue(name, out memberEntries))
                            {
                                memberEntries.Add(fieldMemberEntry);
                            }
                            else
                            {
                                _FieldTable.Add(name, new System.Collections.Generic.List<MemberEntry>() { fieldMemberEntry });
                            }
                        }
                    }
                }
            }
        }
    }
    
    //gets the list of scoped variables to insert after an overload insertion (the parameters of the method)
    private System.Collections.Generic.List<AutoScopedVariableEntry> GetFirstScopeVarsToInsert(Mono.Collections.Generic.Collection<Mono.Cecil.ParameterDefinition> parameters, Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> gParamsOfMethod, Mono.Collections.Generic.Collection<Mono.Cecil.GenericParameter> typeParams, out int requiredParamCount, out bool containsTypeParams)
    {
        // Returns null when the parameter collection is null, and an empty list for a method with
        // no parameters. requiredParamCount is 0 in both cases.
        requiredParamCount = 0;
        if (parameters == null)
        {
            containsTypeParams = false;
            return null;
        }
        containsTypeParams = false;
        System.Collections.Generic.List<AutoScopedVariableEntry> firstScopedVarsToInsert = new System.Collections.Generic.List<AutoScopedVariableEntry>();
        // For (int a, int b = 0, params object[] c): a adds 1, b is optional and adds 0, c adds 1
        // and then its params attribute subtracts 1. The result is a required count of 1 and
        // containsTypeParams set to true.
        foreach (Mono.Cecil.ParameterDefinition paramDefinition in parameters)
        {
            if (! paramDefinition.IsOptional)
            {
                requiredParamCount += 1;
            }
            string outType;
            string fullName;
            string arraySpecifier;
            DotNetReflection.GetFullNameAndArraySpecifier(paramDefinition.ParameterType, out outType, out fullName, out arraySpecifier);
            //get the semantic data needed to get the correct array initializer for this parameter
            int expSem;
            int arrayRankSize;
            int toBeDetermined;
            int numDims;
		    // The parameter's expression semantic, array rank, dimension count and a
		    // to-be-determined value come from DotNetReflection. Both method and type generic
		    // parameters are passed in, so type-parameter parameters can be flagged.
		    DotNetReflection.GetExpressionSemanticAndRanks(paramDefinition, outType, fullName, arraySpecifier, gParamsOfMethod, typeParams, out expSem, out arrayRankSize, out toBeDetermined, out numDims);
            ExpressionSemantics es = new ExpressionSemantics(expSem, arrayRankSize, toBeDetermined, numDims);
            bool isByRef;
            bool isOut;
            DotNetReflection.GetIsByRefAndIsOutParameterDefinitionAttributes(paramDefinition, out isByRef, out isOut);
            string strDefaultValue;
            if (paramDefinition.IsOptional)
            {
                // Default value text is read only for optional parameters. Required ones get an
                // empty string.
                strDefaultValue = DotNetReflection.GetDefaultValue(paramDefinition);
            }
            else
            {
                strDefaultValue = "";
            }
            bool isParams;
            if (DotNetReflection.GetParamsAttributePresent(paramDefinition))
            {
                isParams = true;
                // Despite its name, containsTypeParams reports a params array, not generic type
                // parameters. The caller passes it on to ReplaceData.
                containsTypeParams = true;
                // A params array may receive no arguments, so it is taken back out of the required
                // count.
                requiredParamCount -= 1;
            }
            else
            {
                isParams = false;
            }
            AutoScopedVariableEntry autoVarEntry = new AutoScopedVariableEntry(paramDefinition.Name, outType, arraySpecifier, fullName, strDefaultValue, isByRef, isOut, es, isParams);
            firstScopedVarsToInsert.Add(autoVarEntry);
        }
        return firstScopedVarsToInsert;
    }

    public bool IsInterfaceType(string interfaceName, int typeParamCount)
    {
        // Compares both the name and the generic parameter count against the interfaces stored per
        // namespace.
        return InterfaceRoutines.ContainsInterface(interfaceName, typeParamCount, _InterfaceTable);
    }

    /// <summary>
    /// Tries each parameterised method with this name in load order. The first ReplaceData that
    /// matches and rewrites the call ends the search with true. It returns false if the name is
    /// unknown or nothing matches.
    /// </summary>
    public bool ConvertMethodWithParameters(ref string code, System.Text.StringBuilder output, System.Collections.Generic.List<string> errorsList, ref int errorCount, bool converting, string namespaceName, System.Collections.Generic.Dictionary<string, int> currentScopeVarListEntriesToAdd, System.Collections.Generic.Dictionary<string, int> blankCurrentScopeVarListEntriesToAdd, string methodName, int currentStrIndex, int commentOpenIndex, ParameterParsing.MethodParameterModifiers modifier)
    {
        System.Collections.Generic.List<ReplaceData> replaceDataCollection;
        if (_ReplaceDataTable.TryGetValue(methodName, out replaceDataCollection))
        {
            foreach (ReplaceData data in replaceDataCollection)
            {
                // FoundMatchingEntry receives code by ref and the output and error lists, so a
                // match can change the code and record errors before true comes back.
                if (data.FoundMatchingEntry(ref code, currentStrIndex, namespaceName, converting, output, errorsList, ref errorCount, currentScopeVarListEntriesToAdd, blankCurrentScopeVarListEntriesToAdd, isLibrary, commentOpenIndex, modifier))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds the first property with this name that IsExpressionType sees at currentStrIndex and
    /// rewrites it. For non-library tables a writable property may first be turned into an
    /// assignment through its setter.
    /// </summary>
    public bool ConvertPropertyReference(ref string code, bool isStatement, string namespaceName, System.Text.StringBuilder output, System.Collections.Generic.List<string> errorsList, ref int errorCount, string propertyName, ref int currentStrIndex)
    {
        System.Collections.Generic.List<MemberEntry> propertyEntries;
        if (_PropertyTable.TryGetValue(propertyName, out propertyEntries))
        {
            foreach (MemberEntry propertyEntry in propertyEntries)
            {
                string replacement;
                string arguments;
                int posStartReplace;
                int posEndReplace;
                // IsExpressionType matches against the entry's owning type, static flag, type
                // parameter count and required parameter count. It returns the replacement text
                // and the start and end positions to replace.
                if (ExpressionParsing.IsExpressionType(code, propertyEntry.Name, currentStrIndex, Semantics.Global, propertyEntry.IsShared, propertyEntry.TypeName, propertyEntry.TypeParamCount, null, out replacement, out arguments, namespaceName, out posStartReplace, out posEndReplace, propertyEntry.RequiredParamCount, isStatement, isLibrary ? ConversionType.Language : ConversionType.Base, null, false, false))
                {
                    int originalStart = posStartReplace;
                    if (isLibrary)
                    {
                        // Library properties are replaced directly, with the flag false and no
                        // arguments, and no getter or setter handling.
                        propertyEntry.TypeInfo.ReplaceInCode(ref code, replacement, false, ref posStartReplace, ref posEndReplace, "", errorsList, ref errorCount);
                    }
                    else
                    {
                        string setterName;
                        if (propertyEntry.IsWritable)
                        {
                            string typeText = propertyEntry.TypeInfo.OutType + propertyEntry.TypeInfo.FullName + propertyEntry.TypeInfo.ArraySpecifier;
                            // For writable properties an assignment to the property is converted
                            // with the getter and setter formats. The type text joins the
                            // property's out type, full name and array specifier.
                            PropertyConversion.ConvertPropertyAssignment(ref code, propertyEntry.Name, ref posStartReplace, ref currentStrIndex, ref posEndReplace, replacement, propertyEntry.TypeInfo.GetterFormat, propertyEntry.TypeInfo.SetterFormat, errorsList, ref errorCount, output, typeText);
                        }
                        if (propertyEntry.IsWritable)
                        {
                            setterName = Accessors.GetSetterName(propertyEntry.Name);
                        }
                        else
                        {
                            setterName = "";
                        }
                        // If a writable property's setter name now stands at currentStrIndex, the
                        // assignment was already rewritten and no further replacement is made.
                        // Otherwise the plain reference is replaced.
                        if (!(propertyEntry.IsWritable && ParseRoutines.ContainsTokenAt(code, currentStrIndex, setterName, false, true, true)))
                        {
                            propertyEntry.TypeInfo.ReplaceInCode(ref code, replacement, true, ref posStartReplace, ref posEndReplace, "", errorsList, ref errorCount);
                        }
                    }
                    // Moves the scan index by as far as the replacement moved its start. If
                    // posStartReplace went from 10 to 14, currentStrIndex grows by 4.
                    currentStrIndex += posStartReplace - originalStart;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Rewrites the first method entry with this name that IsExpressionType matches at
    /// currentStrIndex. The call passes the entry's parameter list and whether it takes a variable
    /// argument count.
    /// </summary>
    public bool ConvertMethodReference(ref string code, bool isStatement, string namespaceName, System.Text.StringBuilder output, System.Collections.Generic.List<string> errorsList, ref int errorCount, string methodName, ref int currentStrIndex)
    {
        System.Collections.Generic.List<MemberEntry> methodEntries;
        if (_MethodTable.TryGetValue(methodName, out methodEntries))
        {
            foreach (MemberEntry methodEntry in methodEntries)
            {
                string replacement;
                string arguments;
                int posStartReplace;
                int posEndReplace;
                if (ExpressionParsing.IsExpressionType(code, methodEntry.Name, currentStrIndex, Semantics.Global, methodEntry.IsShared, methodEntry.TypeName, methodEntry.TypeParamCount, null, out replacement, out arguments, namespaceName, out posStartReplace, out posEndReplace, methodEntry.RequiredParamCount, isStatement, isLibrary ? ConversionType.Language : ConversionType.Base, methodEntry.FirstScopedVarsToInsert, methodEntry.HasVariableParameters, false))
                {
                    // When the match gave no argument text but the method has parameters, the
                    // arguments are read from the code between currentStrIndex and the end of the
                    // match.
                    if (arguments.Length == 0 && methodEntry.ParamCount > 0)
                    {
                        arguments = ArgumentRoutines.GetArgumentList(code, currentStrIndex, posEndReplace, methodEntry.FirstScopedVarsToInsert);
                    }
                    int originalStart = posStartReplace;
                    methodEntry.TypeInfo.ReplaceInCode(ref code, replacement, true, ref posStartReplace, ref posEndReplace, arguments, errorsList, ref errorCount);
                    // Shifts the scan index by however far ReplaceInCode moved the start, as in
                    // ConvertPropertyReference.
                    currentStrIndex += posStartReplace - originalStart;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Rewrites the first field entry with this name that IsFieldExpression matches. No arguments
    /// are passed, and the replacement is made with the flag false.
    /// </summary>
    public bool ConvertFieldReference(ref string code, bool isStatement, string namespaceName, System.Text.StringBuilder output, System.Collections.Generic.List<string> errorsList, ref int errorCount, string fieldName, ref int currentStrIndex)
    {
        System.Collections.Generic.List<MemberEntry> fieldEntries;
        if (_FieldTable.TryGetValue(fieldName, out fieldEntries))
        {
            foreach (MemberEntry fieldEntry in fieldEntries)
            {
                string replacement;
                int posStartReplace;
                int posEndReplace;
                if (ExpressionParsing.IsFieldExpression(code, fieldEntry.Name, currentStrIndex, Semantics.Global, fieldEntry.IsShared, fieldEntry.TypeName, fieldEntry.TypeParamCount, null, out replacement, namespaceName, out posStartReplace, out posEndReplace, isStatement, isLibrary ? ConversionType.Language : ConversionType.Base, false))
                {
                    int originalStart = posStartReplace;
                    fieldEntry.TypeInfo.ReplaceInCode(ref code, replacement, false, ref posStartReplace, ref posEndReplace, "", errorsList, ref errorCount);
                    currentStrIndex += posStartReplace - originalStart;
                    return true;
                }
            }
        }
        return false;
    }

    public SupportedPrimitiveTypes GetEnumBaseType(string typeName)
    {
        // Returns whatever LookupByTypeName gives for a name that is not an enum recorded in
        // _TypeTable.
        return TypeRoutines.LookupByTypeName<SupportedPrimitiveTypes>(typeName, _TypeTable);
    }

    /// <summary>
    /// Reports whether the member reached through the qualifier has a value type. When generics are
    /// being resolved, a member typed by a type parameter also counts as a value type.
    /// </summary>
    public bool IsValueTypeMember(string code, string qualifier, string memberName, ref string qualifierOutType, ref string qualifierFullName, ref string qualifierArraySpecifier, bool resolveGenerics)
    {
        bool isIndexed;
        // MemberType.None lets FindMemberEntry accept properties, fields or methods. The qualifier
        // type arguments may be filled in by that call.
        MemberEntry memberEntry = FindMemberEntry(code, MemberType.None, qualifier, ref qualifierOutType, ref qualifierFullName, ref qualifierArraySpecifier, memberName, resolveGenerics, out isIndexed);
        if (memberEntry != null && memberEntry.HasTypeInfo)
        {
            if (resolveGenerics && memberEntry.TypeInfo.IsTypeParameter)
            {
                return true;
            }
            return memberEntry.TypeInfo.IsValueType;
        }
        return false;
    }

    /// <summary>
    /// Like the override of IsProperty below, but also returns the property's out type. It returns
    /// false for indexed references and when no property matches.
    /// </summary>
    public bool IsProperty(string code, string qualifier, ref string qualifierOutType, ref string qualifierFullName, ref string qualifierArraySpecifier, string propertyName, out bool isWritable, out string propertyType)
    {
        isWritable = false;
        propertyType = "";
        bool isIndexed;
        MemberEntry memberEntry = FindMemberEntry(code, MemberType.Properties, qualifier, ref qualifierOutType, ref qualifierFullName, ref qualifierArraySpecifier, propertyName, false, out isIndexed);
        // An indexed reference is never treated as a plain property, even when an entry was found.
        if (isIndexed)
        {
            return false;
        }
        if (memberEntry != null)
        {
            isWritable = memberEntry.IsWritable;
            propertyType = memberEntry.TypeInfo.OutType;
            return true;
        }
        return false;
    }

    //saves the signature of a delegate type, keyed by namespace
    private void SaveDelegateEntry(string namespaceName, MethodEntry delegateEntry)
    {
        // Delegates are grouped by namespace. Equal entries are not checked for, so a delegate
        // saved twice appears twice.
        System.Collections.Generic.List<MethodEntry> delegateEntries;
        if (_MethodEntryTable.TryGetValue(namespaceName, out delegateEntries))
        {
            delegateEntries.Add(delegateEntry);
        }
        else
        {
            _MethodEntryTable.Add(namespaceName, new System.Collections.Generic.List<MethodEntry>());
            _MethodEntryTable[namespaceName].Add(delegateEntry);
        }
        _FoundTypeReferences.Add(delegateEntry.FullName);
    }

    /// <summary>
    /// Looks up a delegate's Invoke signature. The entry must have exactly typeParamCount type
    /// parameters, and its name must equal fullName or match it by IsSameTypeName.
    /// </summary>
    public MethodEntry GetDelegateEntry(string fullName, int typeParamCount)
    {
        string namespaceName = NameRoutines.GetQualifierPart(fullName);
        System.Collections.Generic.List<MethodEntry> delegateEntries;
        if (_MethodEntryTable.TryGetValue(namespaceName, out delegateEntries))
        {
            foreach (MethodEntry delegateEntry in delegateEntries)
            {
                if (delegateEntry.TypeParamCount == typeParamCount)
                {
                    if (delegateEntry.FullName == fullName || TypeRoutines.IsSameTypeName(fullName, delegateEntry.FullName))
                    {
                        return delegateEntry;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Checks only the set of delegate full names, with no namespace split and no parameter count.
    /// </summary>
    public bool IsDelegateType(string fullName)
    {
        return _FoundTypeReferences.Contains(fullName);
    }

    /// <summary>
    /// Convenience form of IsDelegate that discards the matched delegate name.
    /// </summary>
    public bool IsDelegate(string fullName, int typeParamCount)
    {
        string delegateName;
        return IsDelegate(fullName, typeParamCount, out delegateName);
    }

    public bool IsDelegate(string fullName, int typeParamCount, out string delegateName)
    {
        string namespaceName = NameRoutines.GetQualifierPart(fullName);
        System.Collections.Generic.List<MethodEntry> delegateEntries;
        if (_MethodEntryTable.TryGetValue(namespaceName, out delegateEntries))
        {
            foreach (MethodEntry delegateEntry in delegateEntries)
            {
                // A typeParamCount of -1 accepts a delegate with any number of type parameters.
                // Any other value must match exactly.
                if (typeParamCount == -1 || delegateEntry.TypeParamCount == typeParamCount)
                {
                    if (delegateEntry.FullName == fullName || TypeRoutines.IsSameTypeName(fullName, delegateEntry.FullName))
                    {
                        // Returns the stored full name of the delegate, which may be spelled
                        // differently from the fullName the caller passed in when IsSameTypeName
                        // matched.
                        delegateName = delegateEntry.FullName;
                        return true;
                    }
                }
            }
        }
        // On failure the out name is an empty string, never null.
        delegateName = "";
        return false;
    }

    /// <summary>
    /// Adds the entry to the list for its name, or starts a new list. Duplicates are kept, and
    /// FindMemberEntry tries them in insertion order.
    /// </summary>
    private void SaveMemberEntryByName(MemberEntry memberEntry)
    {
        System.Collections.Generic.List<MemberEntry> memberEntries;
        if (_MemberTable.TryGetValue(memberEntry.Name, out memberEntries))
        {
            memberEntries.Add(memberEntry);
            return;
        }
        _MemberTable.Add(memberEntry.Name, new System.Collections.Generic.List<MemberEntry>() { memberEntry });
    }

    private void SaveFieldEntry(string namespaceName, MemberEntry fieldEntry)
    {
        // Creates the namespace's dictionary on first use. After that, only the first field with a
        // given name in the namespace is stored.
        if (! _FieldLookupLevel1.ContainsKey(namespaceName))
        {
            _FieldLookupLevel1.Add(namespaceName, new System.Collections.Generic.Dictionary<string, MemberEntry>());
        }
        if (! _FieldLookupLevel1[namespaceName].ContainsKey(fieldEntry.Name))
        {
            _FieldLookupLevel1[namespaceName].Add(fieldEntry.Name, fieldEntry);
        }
    }

    private void SavePropertyEntry(string namespaceName, MemberEntry propertyEntry, bool isAbstract)
    {
        // Abstract properties are never stored here, so AddTypeMembersToScope and HasProperty do
        // not see them.
        if (! isAbstract)
        {
            if (! _FieldLookupLevel2.ContainsKey(namespaceName))
            {
                _FieldLookupLevel2.Add(namespaceName, new System.Collections.Generic.Dictionary<string, MemberEntry>());
            }
            if (! _FieldLookupLevel2[namespaceName].ContainsKey(propertyEntry.Name))
            {
                _FieldLookupLevel2[namespaceName].Add(propertyEntry.Name, propertyEntry);
            }
        }
    }

    private void SaveMethodEntry(string namespaceName, MemberEntry methodEntry, bool isAbstract)
    {
        // Abstract methods are left out. All others, overloads included, are appended to the
        // namespace's list.
        if (! isAbstract)
        {
            System.Collections.Generic.List<MemberEntry> methodEntries;
            if (_FieldLookupLevel3.TryGetValue(namespaceName, out methodEntries))
            {
                methodEntries.Add(methodEntry);
                return;
            }
            _FieldLookupLevel3.Add(namespaceName, new System.Collections.Generic.List<MemberEntry>() { methodEntry });
        }
    }

    /// <summary>
    /// True only when FindMemberEntry finds a method for this qualifier and the reference is not
    /// indexed.
    /// </summary>
    public bool IsMethod(string code, string qualifier, ref string qualifierOutType, ref string qualifierFullName, ref string qualifierArraySpecifier, string methodName)
    {
        bool isIndexed;
        MemberEntry memberEntry = FindMemberEntry(code, MemberType.Methods, qualifier, ref qualifierOutType, ref qualifierFullName, ref qualifierArraySpecifier, methodName, false, out isIndexed);
        if (isIndexed)
        {
            return false;
        }
        if (memberEntry != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Override of the base property check. It has the same rules as the overload above but does
    /// not return the property type.
    /// </summary>
    public override bool IsProperty(string code, string qualifier, ref string qualifierOutType, ref string qualifierFullName, ref string qualifierArraySpecifier, string propertyName, out bool isWritable)
    {
        isWritable = false;
        bool isIndexed;
        MemberEntry memberEntry = FindMemberEntry(code, MemberType.Properties, qualifier, ref qualifierOutType, ref qualifierFullName, ref qualifierArraySpecifier, propertyName, false, out isIndexed);
        if (isIndexed)
        {
            return false;
        }
        if (memberEntry != null)
        {
            isWritable = memberEntry.IsWritable;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks only the non-abstract property lookup for the namespace. It is false when the
    /// namespace has no properties at all.
    /// </summary>
    public bool HasProperty(string propertyName, string namespaceName)
    {
        System.Collections.Generic.Dictionary<string, MemberEntry> propertyEntries;
        return _FieldLookupLevel2.TryGetValue(namespaceName, out propertyEntries) && propertyEntries.ContainsKey(propertyName);
    }

    //adds the members of the matching type in the namespace to the given scope
    public override bool AddTypeMembersToScope(string typeName, string namespaceName, string scopeName, int typeParamCount)
    {
        // The first member whose type IsSameTypeName accepts fixes matchedTypeName. Every later
        // match in all four sections must then have exactly that type name.
        string matchedTypeName = "";
        System.Collections.Generic.List<MemberEntry> methodEntries;
        System.Collections.Generic.Dictionary<string, MemberEntry> propertyEntries;
        System.Collections.Generic.Dictionary<string, MemberEntry> fieldEntries;
        System.Collections.Generic.Dictionary<string, VariableEntry> variableEntries;
        // Methods come first. Protected methods are skipped, and the identifier check plus the
        // parameter count pre-filter entries before the type-name match.
        if (_FieldLookupLevel3.TryGetValue(namespaceName, out methodEntries))
        {
            foreach (MemberEntry methodEntry in methodEntries)
            {
                if (! methodEntry.IsProtected)
                {
                    // IndexOfIdentifier acts as a cheap test that typeName appears in the entry's
                    // type name, before the stricter comparison below.
                    if (IdentifierRoutines.IndexOfIdentifier(methodEntry.TypeName, typeName) > -1 && methodEntry.TypeParamCount == typeParamCount)
                    {
                        bool isMatch;
                        if (matchedTypeName.Length > 0)
                        {
                            isMatch = methodEntry.TypeName == matchedTypeName;
                        }
                        else if (TypeRoutines.IsSameTypeName(typeName, methodEntry.TypeName))
                        {
                            isMatch = true;
                            matchedTypeName = methodEntry.TypeName;
                        }
                        else
                        {
                            isMatch = false;
                        }
                        if (isMatch)
                        {
                            // Each matching method is imported into the named scope through
                            // ConvTypes, along with whether this table is the library.
                            ConvTypes.Current.AddImportedMethod(methodEntry, scopeName, isLibrary);
                        }
                    }
                }
            }
        }
        // Properties follow with the same filters. Abstract properties were never stored, so they
        // cannot be imported.
        if (_FieldLookupLevel2.TryGetValue(namespaceName, out propertyEntries))
        {
            foreach (System.Collections.Generic.KeyValuePair<string, MemberEntry> pair in propertyEntries)
            {
                MemberEntry propertyEntry = pair.Value;
                if (! propertyEntry.IsProtected && IdentifierRoutines.IndexOfIdentifier(propertyEntry.TypeName, typeName) > -1 && propertyEntry.TypeParamCount == typeParamCount)
                {
                    bool isMatch;
                    if (matchedTypeName.Length > 0)
                    {
                        isMatch = propertyEntry.TypeName == matchedTypeName;
                    }
                    else if (TypeRoutines.IsSameTypeName(typeName, propertyEntry.TypeName))
                    {
                        isMatch = true;
                        matchedTypeName = propertyEntry.TypeName;
                    }
                    else
                    {
                        isMatch = false;
                    }
                    if (isMatch)
                    {
                        ConvTypes.Current.AddImportedProperty(propertyEntry, scopeName, isLibrary);
                    }
                }
            }
        }
        // Fields are matched the same way but without a protected filter, so protected fields
        // saved per namespace can be imported.
        if (_FieldLookupLevel1.TryGetValue(namespaceName, out fieldEntries))
        {
            foreach (System.Collections.Generic.KeyValuePair<string, MemberEntry> pair in fieldEntries)
            {
                MemberEntry fieldEntry = pair.Value;
                if (IdentifierRoutines.IndexOfIdentifier(fieldEntry.TypeName, typeName) > -1 && fieldEntry.TypeParamCount == typeParamCount)
                {
                    bool isMatch;
                    if (matchedTypeName.Length > 0)
                    {
                        isMatch = fieldEntry.TypeName == matchedTypeName;
                    }
                    else if (TypeRoutines.IsSameTypeName(typeName, fieldEntry.TypeName))
                    {
                        isMatch = true;
                        matchedTypeName = fieldEntry.TypeName;
                    }
                    else
                    {
                        isMatch = false;
                    }
                    if (isMatch)
                    {
                        ConvTypes.Current.AddImportedField(fieldEntry, scopeName, isLibrary);
                    }
                }
            }
        }
        // Variables come from the base class's variableTable and are matched only by type name.
        // Type parameter counts are not compared.
        if (variableTable.TryGetValue(namespaceName, out variableEntries))
        {
            foreach (System.Collections.Generic.KeyValuePair<string, VariableEntry> pair in variableEntries)
            {
                VariableEntry variableEntry = pair.Value;
                if (IdentifierRoutines.IndexOfIdentifier(variableEntry.TypeName, typeName) > -1)
                {
                    bool isMatch;
                    if (matchedTypeName.Length > 0)
                    {
                        isMatch = variableEntry.TypeName == matchedTypeName;
                    }
                    else if (TypeRoutines.IsSameTypeName(typeName, variableEntry.TypeName))
                    {
                        isMatch = true;
                        matchedTypeName = variableEntry.TypeName;
                    }
                    else
                    {
                        isMatch = false;
                    }
                    if (isMatch)
                    {
                        ConvTypes.Current.AddImportedVariable(variableEntry);
                    }
                }
            }
        }
        // True when at least one member or variable of a matching type was imported.
        return matchedTypeName.Length > 0;
    }

    /// <summary>
    /// Gets the type of the member reached through the qualifier as out type, full name and array
    /// specifier. On every path that returns false, all three stay empty.
    /// </summary>
    public override bool GetExpressionType(string code, string qualifier, ref string qualifierOutType, ref string qualifierFullName, ref string qualifierArraySpecifier, string memberName, out string outType, out string fullName, out string arraySpecifier, bool resolveGenerics)
    {
        outType = "";
        fullName = "";
        arraySpecifier = "";
        if (code.Length == 0)
        {
            return false;
        }
        bool isIndexed;
        MemberEntry memberEntry = FindMemberEntry(code, MemberType.None, qualifier, ref qualifierOutType, ref qualifierFullName, ref qualifierArraySpecifier, memberName, resolveGenerics, out isIndexed);
        // When no entry matches but the qualifier has a known type and array specifier,
        // StringRoutines may still know the member's type. In that case its answer is returned.
        if (memberEntry == null && qualifierOutType != null && qualifierOutType.Length > 0 && qualifierArraySpecifier != null && qualifierArraySpecifier.Length > 0 && StringRoutines.TryGetKnownMemberType(memberName, qualifierOutType, qualifierArraySpecifier, out outType, out arraySpecifier, out fullName))
        {
            return true;
        }
        if (memberEntry != null && memberEntry.HasTypeInfo)
        {
            // For generic resolution or an indexed reference the type has to be resolved. If
            // ResolveGenericType fails the method returns false, and the stored type is not used
            // as a fallback.
            if (resolveGenerics | isIndexed)
            {
                string genericOutType;
                string genericFullName;
                string genericArraySpecifier;
                if (memberEntry.TypeInfo.ResolveGenericType(code, isIndexed, out genericOutType, out genericFullName, out genericArraySpecifier, false))
                {
                    outType = genericOutType;
                    fullName = genericFullName;
                    arraySpecifier = genericArraySpecifier;
                    return true;
                }
                return false;
            }
            string resolvedOutType;
            string resolvedFullName;
            string resolvedArraySpecifier;
            // Otherwise a resolved type is preferred, and the stored type is used when resolution
            // fails. Either way the result is true.
            if (memberEntry.TypeInfo.TryGetResolvedType(code, out resolvedOutType, out resolvedFullName, out resolvedArraySpecifier, false))
            {
                outType = resolvedOutType;
                fullName = resolvedFullName;
                arraySpecifier = resolvedArraySpecifier;
            }
            else
            {
                outType = memberEntry.TypeInfo.OutType;
                fullName = memberEntry.TypeInfo.FullName;
                arraySpecifier = memberEntry.TypeInfo.ArraySpecifier;
            }
            return true;
        }
        return false;
    }

    //finds the member entry referenced in the code through the qualifier
    private MemberEntry FindMemberEntry(string code, MemberType memberType, string qualifier, ref string qualifierOutType, ref string qualifierFullName, ref string qualifierArraySpecifier, string memberName, bool resolveGenerics, out bool isIndexed)
    {
        // isIndexed is set only when an entry is actually returned, so every null result leaves it
        // false.
        isIndexed = false;
        if (_MemberTable == null || _MemberTable.Count == 0)
        {
            return null;
        }
        if (code.Length == 0)
        {
            return null;
        }
        System.Collections.Generic.List<MemberEntry> memberEntries;
        // Only names in _MemberTable can match. Protected members, library String members, and
        // array-returning or ToString methods were never added.
        if (! _MemberTable.TryGetValue(memberName, out memberEntries))
        {
            return null;
        }
        for (int i = 0; i < memberEntries.Count; i++)
        {
            MemberEntry memberEntry = memberEntries[i];
            if (memberType == MemberType.None || memberType == memberEntry.MemberType)
            {
                bool entryIsIndexed;
                // The entry must fit the reference in the code by kind, name, parameter count and
                // accessor flags. The call also reports whether the reference is indexed.
                if (ExpressionParsing.IsMemberReference(code, memberEntry.MemberType, memberName, memberEntry.ParamCount, memberEntry.IsGet, true, memberEntry.IsSet, out entryIsIndexed))
                {
                    // When resolving generics, only entries whose type contains type parameters
                    // are considered.
                    if (! resolveGenerics || memberEntry.HasTypeInfo && memberEntry.TypeInfo.ContainsTypeParameters)
                    {
                        // An indexed reference is accepted only when the entry's type can be
                        // indexed.
                        if (! entryIsIndexed || memberEntry.HasTypeInfo && memberEntry.TypeInfo.IsIndexable)
                        {
                            bool qualifierMatches = false;
                            if (memberEntry.IsShared)
                            {
                                // A static member matches when the qualifier itself names the
                                // member's owning type.
                                if (TypeRoutines.IsSameTypeName(qualifier, memberEntry.TypeName))
                                {
                                    qualifierMatches = true;
                                }
                            }
                            else
                            {
                                if (qualifierOutType == null)
                                {
                                    // An instance member needs the qualifier's type. When the
                                    // caller passed null it is worked out here once and written
                                    // back through the ref arguments, so later entries and the
                                    // caller reuse it.
                                    TypeRoutines.GetExpressionType(qualifier, out qualifierOutType, out qualifierFullName, out qualifierArraySpecifier, false, false);
                                }
                                if (qualifierOutType.Length > 0 && TypeRoutines.IsSameTypeName(qualifierOutType, memberEntry.TypeName))
                                {
                                    if (qualifierFullName.Length == 0)
                                    {
                                        // With no qualifier full name, the match is accepted only
                                        // when the entry's semantics have both array rank and
                                        // dimension count at -1.
                                        if (memberEntry.ExpressionSemantics.ArrayRank == -1 && memberEntry.ExpressionSemantics.NumDimensions == -1)
                                        {
                                            qualifierMatches = true;
                                        }
                                    }
                                    else
                                    {
                                        qualifierMatches = true;
                                    }
                                }
                            }
                            if (qualifierMatches)
                            {
                                //skip method overloads whose parameters don't fit the arguments in the call
                                if (memberEntry.MemberType == MemberType.Methods && memberEntry.ParamCount > 0 && memberEntry.FirstScopedVarsToInsert != null)
                                {
                                    // Finds "qualifier.Name" in the code. If that text, its
                                    // closing bracket or any argument text is missing, the
                                    // overload is accepted without an argument check.
                                    int callIndex = NameRoutines.IndexOfName(code, 0, qualifier + "." + memberEntry.Name);
                                    if (callIndex > -1)
                                    {
                                        int argumentsEnd = BracketRoutines.FindArgumentsEnd(code, callIndex);
                                        if (argumentsEnd > -1)
                                        {
                                            string arguments = BracketRoutines.GetArguments(code, callIndex, argumentsEnd);
                                            if (arguments.Length > 0)
                                            {
                                                System.Collections.Generic.List<int> argumentOrder;
                                                bool isMismatch;
                                                // Reorders the call's arguments against the entry's
                                                // parameters. A mismatch, or a wrong argument count
                                                // for an entry with variable parameters, moves on to
                                                // the next overload.
                                                ArgumentMatching.ReorderArguments(ref arguments, memberEntry.ParamCount, memberEntry.FirstScopedVarsToInsert, out argumentOrder, out isMismatch);
                                                if (isMismatch || memberEntry.HasVariableParameters && ParameterRoutines.IsArgumentCountMismatch(ParseRoutines.Split(arguments, ',', false), memberEntry.ParamCount, memberEntry.RequiredParamCount, memberEntry.FirstScopedVarsToInsert))
                                                {
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                                // The first entry that passes every filter is returned. Its
                                // indexed flag is passed back to the caller.
                                isIndexed = entryIsIndexed;
                                return memberEntry;
                            }
                        }
                    }
                }
            }
        }
        return null;
    }
}
