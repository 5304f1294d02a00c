/*
 * Classifies one C# type usage for the C# to C++ converter and rewrites the text around each
 * occurrence of a value of that type. The constructor maps the source name and looks up declared
 * or library type information. It then sets flags for struct, enum, string, nullable, container
 * kind and iterator. It also builds nested instances for array elements, generic collection
 * elements or indexer result types. ConvertOccurrences first handles any containing expression,
 * then descends through indexing brackets with GetItemTypeData, and at each level calls one
 * member-conversion routine chosen by those flags; text and indices are updated in place through
 * ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

/// <summary>
/// Construction does all the lookup work, so an instance is a fixed description of one type usage,
/// except for the container flags that SetFlagForBaseType sets during construction and the iterator
/// parameter list.
/// </summary>
internal sealed class CPPConversionData : ConversionData
{
    /// <summary>
    /// Built at the end of the constructor from the final C++ name, parameter list and rank
    /// specifier. ConvertOccurrences calls ProcessTypeUsageInfo on it at each level, and the vector
    /// push_back step uses the element's or indexer's copy to convert the argument.
    /// </summary>
    private readonly TypeUsageConverter _codeBeingExtracted;
    /// <summary>
    /// Derived from the source name, source parameter list and the declared base type.
    /// ConvertOccurrences tries these before any member conversion, and a successful replacement
    /// ends that call.
    /// </summary>
    private readonly List<ReplaceableState> _replaceableStates;
    private readonly bool _isStructSource;
    /// <summary>
    /// At most one of the two enumerator infos is filled by the constructor: the user one comes
    /// from DeclaredTypes by source name, the library one from LibraryTypes by library name or
    /// alias.
    /// </summary>
    private readonly EnumeratorInfo _userEnumeratorInfo;
    private readonly EnumeratorInfo _libraryEnumeratorInfo;
    private readonly bool _isNullable;
    private readonly bool _isStruct;
    private readonly bool _isString;
    private readonly bool _isStringBuilder;
    private readonly bool _isObject;
    private readonly bool _isTypeInfo;
    /// <summary>
    /// Filled only for declared types; for other types it is left unassigned when passed to
    /// ConvertFieldNames.
    /// </summary>
    private readonly List<string> _fieldNamesToDetrail;
    private readonly bool _isListSource;
    /// <summary>
    /// True when the usage had a rank specifier and the ConvertArraysToVectors option is on. The
    /// constructor then treats the type as a library List, and ConvertOccurrences uses the flag for
    /// range slicing and for ConvertArrayVectorMembers.
    /// </summary>
    private readonly bool _arrayConvertedToVector;
    /// <summary>
    /// The flags below are set only by SetFlagForBaseType and are never cleared, so several can be
    /// true at once from the type, its base chain and its interfaces. ConvertOccurrences checks
    /// them in a fixed order and only the first match is used.
    /// </summary>
    private bool _isDisposable;
    private bool _isComplex;
    private bool _isDateTime;
    private bool _isMap;
    private bool _isVector;
    private bool _isList;
    private bool _isDeque;
    private bool _isStack;
    private bool _isSet;
    private bool _isUnorderedSet;
    private bool _isTuple;
    /// <summary>
    /// Nested descriptions: the array element (same names, no rank), the generic collection
    /// element, and the result type of the first indexer. ConvertOccurrences switches to one of
    /// them when an occurrence is followed by indexing brackets.
    /// </summary>
    private CPPConversionData _arrayElementTypeData;
    private CPPConversionData _elementTypeData;
    private CPPConversionData _indexerTypeData;
    public readonly bool IsNamespace;
    public readonly bool HasEnumeratorInfo;
    public readonly bool IsUnknownType;
    public readonly bool IsIterator;
    /// <summary>
    /// Shared by every instance. It is set while an indexer result type is being built for a type
    /// whose indexer returns that same type, so the nested constructor skips its own indexer step
    /// and the recursion stops.
    /// </summary>
    private static bool _creatingIndexerTypeData;
    /// <summary>
    /// C++ name of the value type inside a Nullable, converted by CppTypeHelper; it stays empty for
    /// every other type.
    /// </summary>
    private readonly string _nullableValueType = "";
    /// <summary>
    /// Stays OtherType unless the iterator classification in the constructor picks a more specific
    /// kind.
    /// </summary>
    private readonly CPPIterator _iteratorType = CPPIterator.OtherType;
    /// <summary>
    /// Starts empty and is passed by ref to ConvertIteratorMembers, which can update it across
    /// occurrences of this instance.
    /// </summary>
    private string _unspeperatedTypeParameterList = "";

    /// <summary>
    /// The steps run in a required order: name mapping first, then array-to-vector rewriting or
    /// type lookup, then struct or enum classification, indexers, enumerator info, usage recording,
    /// container flags, and finally element or indexer data. Each later step reads flags set by
    /// earlier ones.
    /// </summary>
    public CPPConversionData(string sourceTypeName, string typeName, string sourceTypeParameterList, string arrayRankSpecifier, bool isStructSource, bool isListSource, bool isDictionaryKeyCollectionSource, bool isDictionaryValueCollectionSource, ConversionSettings conversionSettings, bool isNamespace, bool isNestedType)
    {
        IsNamespace = isNamespace;
        string mappedTypeName, mappedTypeParameterList;
        // TryMapType can replace both the C++ name and the source parameter list, while
        // SourceTypeName keeps the name the caller passed.
        if (TypeMappingHelpers.TryMapType(sourceTypeName, sourceTypeParameterList, out mappedTypeName, out mappedTypeParameterList))
        {
            typeName = mappedTypeName;
            sourceTypeParameterList = mappedTypeParameterList;
        }

        TypeName = typeName;
        SourceTypeName = sourceTypeName;
        SourceTypeParameterList = sourceTypeParameterList;
        this.conversionSettings = conversionSettings;
        // With no type parameters, ActualTypeParameterList and TypeParameterCount keep their
        // base-class values.
        if (sourceTypeParameterList.Length > 0)
        {
            ActualTypeParameterList = TypeParameterConversion.Convert(sourceTypeParameterList);
            TypeParameterCount = TypeParameterHelper.Count(ActualTypeParameterList);
        }

        if (arrayRankSpecifier.Length > 0)
        {
            IsArray = true;
            ArrayRankSpecifier = arrayRankSpecifier;
            // Counts '[' characters only, so "[]" and "[,]" give rank 1 while "[][]" gives rank 2.
            ArrayRank = TextHelper.CountOf(ArrayRankSpecifier, '[');
        }

        // Reads the property, which the block above has just set from the argument when one was
        // given.
        _arrayConvertedToVector = ArrayRankSpecifier.Length > 0 && Options.Current.ConvertArraysToVectors;

        DeclaredType declaredType;
        LibraryTypeInfo libraryType;
        string libraryTypeName, aliasTypeName;
        TypeReference baseType;
        bool isPrimitive;
        SpecialType specialType;
        // The array is rewritten as a vector instead of being looked up. It is tagged with the
        // library List name so the indexer and enumerator lookups below go to LibraryTypes.
        if (_arrayConvertedToVector)
        {
            libraryTypeName = "System.Collections.Generic.List";
            declaredType = null;
            libraryType = null;
            aliasTypeName = "";
            // Records the rewrite on the settings object that this instance keeps.
            this.conversionSettings.RecordArrayToVectorConversion();
            string vectorRankSpecifier = ArrayRankSpecifier;
            string vectorTypeName = TypeName;
            string vectorSourceTypeName = SourceTypeName;
            string vectorTypeParameterList = ActualTypeParameterList;
            string vectorSourceTypeParameterList = SourceTypeParameterList;
            // Properties cannot be passed by ref in C#, so the five values go through locals and
            // are written back afterwards.
            CppTypeHelper.ConvertArrayToVector(ref vectorRankSpecifier, ref vectorTypeName, ref vectorSourceTypeName, ref vectorTypeParameterList, ref vectorSourceTypeParameterList);
            ArrayRankSpecifier = vectorRankSpecifier;
            TypeName = vectorTypeName;
            SourceTypeName = vectorSourceTypeName;
            ActualTypeParameterList = vectorTypeParameterList;
            SourceTypeParameterList = vectorSourceTypeParameterList;
            // The vector has exactly one type parameter, the element type, and it is no longer an
            // array.
            TypeParameterCount = 1;
            IsArray = false;
            ArrayRank = 0;
        }
        else
        {
            // Fills the declared-type or library-type information used by the steps below; which
            // outputs are set depends on where the type is found.
            LookUpType(isNamespace, out declaredType, out libraryType, out libraryTypeName, out aliasTypeName);
        }

        // A base type is known only for declared types, and only they supply field names to
        // convert.
        baseType = null;
        if (declaredType != null)
        {
            baseType = declaredType.BaseType;
            _fieldNamesToDetrail = DeclaredTypes.Instance.GetFieldNames(declaredType.FullName);
        }

        // Uses the source name after any vector rewrite, so a converted array gets the states of
        // the list type.
        _replaceableStates = DetermineReplaceableStates(SourceTypeName, SourceTypeParameterList, baseType);
        _isStructSource = isStructSource;
        isPrimitive = false;
        // A declared type is a struct, an enum, or, unless it is nested, checked against the
        // known-type list. Its special type is always None, so declared types never get the string
        // or object flags.
        if (declaredType != null)
        {
            specialType = SpecialType.None;
            if (declaredType.TypeTag == TypeTag.DotNetStructType)
                _isStruct = true;
            else if (declaredType.TypeTag == TypeTag.EnumType)
                IsEnum = true;
            else if (!isNestedType)
                IsUnknownType = !TypeNameConverter.IsKnownType(TypeName);
        }
        else
        {
            // The special type is looked up by library full name when there is one, otherwise by
            // the C++ name.
            if (libraryTypeName.Length > 0)
                specialType = TypeTags.GetSpecialTypeForLibraryType(libraryTypeName);
            else
                specialType = TypeTags.GetSpecialType(TypeName);

            if (libraryTypeName.Length > 0)
            {
                isPrimitive = TypeTags.IsPrimitiveType(libraryTypeName);
                // For Nullable with type parameters, the value type is the contents of the first
                // bracket pair in the parameter list, converted to a C++ name.
                if (specialType == SpecialType.None && libraryTypeName == "System.Nullable" && ActualTypeParameterList.Length > 0)
                {
                    _isNullable = true;
                    string valueTypeName = BracketHelper.GetContents(ActualTypeParameterList, 0);
                    _nullableValueType = CppTypeHelper.ConvertTypeName(valueTypeName, "", false);
                }
            }

            // Primitive types skip this classification. A nullable counts as a struct, so its
            // occurrences later skip field-name conversion.
            if (!isPrimitive)
            {
                if (_isNullable)
                    _isStruct = true;
                else if (libraryType != null)
                {
                    if (libraryType.TypeTag == TypeTag.DotNetStructType)
                        _isStruct = true;
                    else if (libraryType.TypeTag == TypeTag.EnumType)
                        IsEnum = true;
                    else
                        IsUnknownType = !TypeNameConverter.IsKnownType(TypeName);
                }
                else
                    IsUnknownType = !TypeNameConverter.IsKnownType(TypeName);
            }
        }

        // Enums, primitives and nullables get no indexers. The others are looked up by library
        // name, then by alias, then by declared full name.
        if (!IsEnum && !isPrimitive && !_isNullable)
        {
            if (libraryTypeName.Length > 0)
                Indexers = LibraryTypes.Instance.GetIndexers(libraryTypeName, TypeParameterCount);
            else if (aliasTypeName.Length > 0)
                Indexers = LibraryTypes.Instance.GetIndexersByAlias(aliasTypeName, TypeParameterCount);
            else if (declaredType != null)
                Indexers = DeclaredTypes.Instance.GetIndexers(declaredType.FullName, TypeParameterCount);

            // HasIndexer can also be forced to true later for generic collections, in
            // DetermineElementAndIndexerTypes.
            HasIndexer = Indexers != null && Indexers.Count > 0;
        }

        // Enumerator info is sought only for types that are not primitive, indexed, enum, nullable
        // or struct.
        if (!isPrimitive && !HasIndexer && !IsEnum && !_isNullable && !_isStruct)
        {
            if (libraryTypeName.Length > 0)
            {
                _libraryEnumeratorInfo = LibraryTypes.Instance.GetEnumeratorInfo(libraryTypeName, TypeParameterCount);
                HasEnumeratorInfo = _libraryEnumeratorInfo != null;
            }
            else if (aliasTypeName.Length > 0)
            {
                _libraryEnumeratorInfo = LibraryTypes.Instance.GetEnumeratorInfoByAlias(aliasTypeName, TypeParameterCount);
                HasEnumeratorInfo = _libraryEnumeratorInfo != null;
            }
            else
            {
                // Declared types are looked up here by source name, while the indexer lookup above
                // uses the declared full name.
                _userEnumeratorInfo = DeclaredTypes.Instance.GetEnumeratorInfo(SourceTypeName, TypeParameterCount);
                HasEnumeratorInfo = _userEnumeratorInfo != null;
            }
        }

        // A use is recorded only for non-library types, only when the settings have ContextIndex
        // -1, and never for a name listed in TypeParameters. The count is TypeParameterCount when
        // there is a parameter list and 0 otherwise.
        if (libraryTypeName.Length == 0 && this.conversionSettings.ContextIndex == -1 && !TypeParameters.Instance.Contains(TypeName))
        {
            if (ActualTypeParameterList.Length > 0)
                UsedTypes.Record(TypeName, TypeParameterCount);
            else
                UsedTypes.Record(TypeName, 0);
        }

        _isListSource = isListSource;
        // Iterator and container classification runs only for types that are not nullable, not
        // enums and have no enumerator info.
        if (!_isNullable && !HasEnumeratorInfo && !IsEnum)
        {
            // A type counts as an iterator when it comes from a list source, or when its name or
            // parameter list ends in "::const_iterator", and never when it names a namespace.
            IsIterator = !isNamespace
                && (isListSource
                    || Helper.EndsWithOrdinal(TypeName, "::const_iterator")
                    || Helper.EndsWithOrdinal(ActualTypeParameterList, "::const_iterator"));

            if (IsIterator)
            {
                // The first matching test wins, so std::vector is classed as a generic list even
                // when a dictionary-collection flag was also passed.
                if (TypeName == "std::vector")
                    _iteratorType = CPPIterator.GenericList;
                else if (isDictionaryKeyCollectionSource)
                    _iteratorType = CPPIterator.DictionaryKeyCollectionType;
                else if (isDictionaryValueCollectionSource)
                    _iteratorType = CPPIterator.DictionaryValueCollectionType;
                else if (isListSource
                    && (TypeName == "KeyValuePair"
                        || TypeName == "System.Collections.Generic.KeyValuePair"))
                    _iteratorType = CPPIterator.DictionaryType; // The list is actually a dictionary (i.e., keyvaluepair)
                else if (Helper.StartsWithOrdinal(TypeName, "std::map")
                    || Helper.StartsWithOrdinal(TypeName, "std::unordered_map"))
                    _iteratorType = CPPIterator.DictionaryType; // The list is actually a dictionary
            }
            else if (SourceTypeParameterList.Length > 0)
            {
                // A KeyValuePair with type parameters outside an iterator context is still treated
                // as a dictionary iterator.
                if (TypeName == "KeyValuePair"
                    || TypeName == "System.Collections.Generic.KeyValuePair")
                {
                    IsIterator = true;
                    _iteratorType = CPPIterator.DictionaryType; // The list is actually a dictionary (i.e., keyvaluepair)
                }
            }

            // For list sources only the container flags are set; the string, object, StringBuilder
            // and type_info flags are not set.
            if (_isListSource)
            {
                SetFlagForBaseType(TypeName);

                // The base type walk runs only for non-library types outside std, because library
                // and std types get their flags from their names alone.
                if (libraryTypeName.Length == 0 && !Helper.StartsWithOrdinal(TypeName, "std::"))
                    DetermineFlagsFromBaseTypes(baseType, TypeName, TypeParameterCount, declaredType != null);
            }
            else if (!IsIterator)
            {
                // Special types take priority; StringBuilder and type_info are recognised by their
                // C++ names only when no special type was found.
                if (specialType == SpecialType.String)
                    _isString = true;
                else if (specialType == SpecialType.Object)
                    _isObject = true;
                else if (specialType == SpecialType.None)
                {
                    if (TypeName == "StringBuilder")
                        _isStringBuilder = true;
                    else if (TypeName == "std::type_info")
                        _isTypeInfo = true;
                    else
                    {
                        SetFlagForBaseType(TypeName);

                        if (libraryTypeName.Length == 0 && !Helper.StartsWithOrdinal(TypeName, "std::"))
                            DetermineFlagsFromBaseTypes(baseType, TypeName, TypeParameterCount, declaredType != null);
                    }
                }
            }
        }

        // Created after every rename above, so it always uses the final C++ name, parameter list
        // and rank.
        _codeBeingExtracted = new TypeUsageConverter(TypeName, ActualTypeParameterList, ArrayRankSpecifier);

        // For arrays the element data reuses the same names with an empty rank; for example, the
        // element of an int[] usage is an int usage. The constructor returns early, so arrays get
        // no collection element or indexer data.
        if (ArrayRankSpecifier.Length > 0)
        {
            _arrayElementTypeData = new CPPConversionData(SourceTypeName, TypeName, SourceTypeParameterList, "", isStructSource, isListSource, isDictionaryKeyCollectionSource, isDictionaryValueCollectionSource, this.conversionSettings, isNamespace, false);
            return;
        }

        // Collection element and indexer result data are built only for ordinary types with no
        // special type, enumerator info, enum or nullable status.
        if (specialType == SpecialType.None && !HasEnumeratorInfo && !IsEnum && !_isNullable)
            DetermineElementAndIndexerTypes(isNamespace);
    }

    /// <summary>
    /// True for strings, arrays and any type with indexers, including generic collections, whose
    /// HasIndexer is forced on.
    /// </summary>
    public bool SupportsIndexing
    {
        get
        {
            return _isString || IsArray || HasIndexer;
        }
    }

    /// <summary>
    /// Prefers the user enumerator info over the library one, and returns false with a null result
    /// when neither exists.
    /// </summary>
    public bool GetSourceLoweredEnumeratorType(out EnumeratorInfo enumeratorInfo)
    {
        if (HasEnumeratorInfo)
        {
            if (_userEnumeratorInfo is not null)
            {
                enumeratorInfo = _userEnumeratorInfo;
                return true;
            }
            if (_libraryEnumeratorInfo is not null)
            {
                enumeratorInfo = _libraryEnumeratorInfo;
                return true;
            }
            enumeratorInfo = null;
            return false;
        }
        enumeratorInfo = null;
        return false;
    }

    /// <summary>
    /// Walks up the base class chain recursively. It sets flags from each base name, from the
    /// interfaces of declared bases and from the library base types of other bases. It then sets
    /// flags from the interfaces of the type itself or, for non-declared types, from its library
    /// base types. The recursion stops at a null base, at a System or std base, or when the base is
    /// not a declared type.
    /// </summary>
    private void DetermineFlagsFromBaseTypes(TypeReference baseType, string typeName, int typeParameterCount, bool isDeclaredType)
    {
        if (baseType is not null)
        {
            // The name is converted to C++ form before it is flagged and before the System or std
            // prefix test.
            string baseTypeName = TypeNameConverter.Convert(baseType.Name);
            SetFlagForBaseType(baseTypeName);

            if (!Helper.StartsWithOrdinal(baseTypeName, "System.") && !Helper.StartsWithOrdinal(baseTypeName, "std::"))
            {
                DeclaredType declaredBaseType;
                if (DeclaredTypes.Instance.TryGetType(baseType.Name, baseType.TypeParameterCount, out declaredBaseType))
                {
                    HashSet<TypeReference> interfaces = new HashSet<TypeReference>();
                    DeclaredTypes.Instance.CollectInterfaces(declaredBaseType.FullName, declaredBaseType.TypeParameterCount, interfaces);
                    foreach (TypeReference implementedInterface in interfaces)
                    {
                        string interfaceName = TypeNameConverter.Convert(implementedInterface.Name);
                        SetFlagForBaseType(interfaceName);
                    }
                    // An abort request stops the walk before it recurses into the next base.
                    if (App.AbortRequested)
                        return;

                    // Passing true makes the recursive call also gather the declared base's own
                    // interfaces by name.
                    DetermineFlagsFromBaseTypes(declaredBaseType.BaseType, declaredBaseType.FullName, declaredBaseType.TypeParameterCount, true);
                }
                else
                {
                    HashSet<LibraryTypeEntry> libraryBaseTypes = LibraryTypes.Instance.GetBaseTypes(baseType.Name, baseType.TypeParameterCount);

                    if (libraryBaseTypes is not null)
                    {
                        foreach (LibraryTypeEntry libraryBaseType in libraryBaseTypes)
                        {
                            string libraryBaseTypeName = TypeNameConverter.Convert(libraryBaseType.FullName);
                            SetFlagForBaseType(libraryBaseTypeName);
                        }
                    }
                }
            }
        }

        // Declared types contribute their interfaces, and each interface outside System and std
        // contributes its library base types as well.
        if (isDeclaredType)
        {
            HashSet<TypeReference> interfaces = new HashSet<TypeReference>();
            DeclaredTypes.Instance.CollectInterfacesByName(typeName, typeParameterCount, interfaces);
            foreach (TypeReference implementedInterface in interfaces)
            {
                string interfaceName = TypeNameConverter.Convert(implementedInterface.Name);
                SetFlagForBaseType(interfaceName);

                if (!Helper.StartsWithOrdinal(interfaceName, "System.") && !Helper.StartsWithOrdinal(interfaceName, "std::"))
                {
                    HashSet<LibraryTypeEntry> libraryBaseTypes = LibraryTypes.Instance.GetBaseTypes(interfaceName, implementedInterface.TypeParameterCount);

                    if (libraryBaseTypes is not null)
                    {
                        foreach (LibraryTypeEntry libraryBaseType in libraryBaseTypes)
                        {
                            string libraryBaseTypeName = TypeNameConverter.Convert(libraryBaseType.FullName);
                            SetFlagForBaseType(libraryBaseTypeName);
                        }
                    }
                }
            }
        }
        else if (!Helper.StartsWithOrdinal(typeName, "System.") && !Helper.StartsWithOrdinal(typeName, "std::"))
        {
            // A type that is not declared and is outside System and std is treated as a library
            // type, and its library base types are flagged.
            HashSet<LibraryTypeEntry> libraryBaseTypes = LibraryTypes.Instance.GetBaseTypes(typeName, typeParameterCount);

            if (libraryBaseTypes is not null)
            {
                foreach (LibraryTypeEntry libraryBaseType in libraryBaseTypes)
                {
                    string libraryBaseTypeName = TypeNameConverter.Convert(libraryBaseType.FullName);
                    SetFlagForBaseType(libraryBaseTypeName);
                }
            }
        }
    }

    /// <summary>
    /// Dots become "::" so that, for example, "System.IDisposable" matches "System::IDisposable".
    /// Date-time types are checked first and set only that flag; names outside the list set
    /// nothing.
    /// </summary>
    private void SetFlagForBaseType(string baseTypeName)
    {
        baseTypeName = baseTypeName.Replace(".", "::");
        if (StandardDateTimeMapping.IsStandardDateTimeType(baseTypeName))
        {
            _isDateTime = true;
            return;
        }

        switch (baseTypeName)
        {
            case "Disposable":
            case "System::IDisposable":
                _isDisposable = true;
                break;
            case "std::map":
            case "std::unordered_map":
                _isMap = true;
                break;
            case "std::vector":
                _isVector = true;
                break;
            case "std::list":
                _isList = true;
                break;
            case "std::deque":
                _isDeque = true;
                break;
            case "std::stack":
                _isStack = true;
                break;
            case "std::set":
                _isSet = true;
                break;
            case "std::unordered_set":
                _isUnorderedSet = true;
                break;
            case "std::complex":
                _isComplex = true;
                break;
            case "std::tuple":
                _isTuple = true;
                break;
        }
    }

    /// <summary>
    /// False when no element data was built, which covers every type except generic collections.
    /// </summary>
    public bool ElementTypeHasIndexer
    {
        get
        {
            return _elementTypeData is not null && _elementTypeData.HasIndexer;
        }
    }

    /// <summary>
    /// Like ElementTypeHasIndexer, this is false whenever there is no element data.
    /// </summary>
    public bool ElementTypeIsEnum
    {
        get
        {
            return _elementTypeData is not null && _elementTypeData.IsEnum;
        }
    }

    /// <summary>
    /// Reports the indexer result type's names when indexer data exists, and returns false with
    /// empty outputs otherwise. An interim conversion for an outer class uses the source names.
    /// When global is set and the indexer type has its own indexer data, that second level is used
    /// instead. The generics indicator is always empty here.
    /// </summary>
    protected override bool HasDetailedCPPTypeName(bool global, bool outerClass, out string CPPTypeName, out string CPPTypeParameterList, out string CPPGenericsIndicator)
    {
        if (_indexerTypeData is not null)
        {
            if (App.InterimConversion & outerClass)
            {
                if (global && (_indexerTypeData._indexerTypeData is not null))
                {
                    CPPTypeName = _indexerTypeData._indexerTypeData.SourceTypeName;
                    CPPTypeParameterList = _indexerTypeData._indexerTypeData.SourceTypeParameterList;
                    CPPGenericsIndicator = "";
                }
                else
                {
                    CPPTypeName = _indexerTypeData.SourceTypeName;
                    CPPTypeParameterList = _indexerTypeData.SourceTypeParameterList;
                    CPPGenericsIndicator = "";
                }
            }
            else if (global && (_indexerTypeData._indexerTypeData is not null))
            {
                CPPTypeName = _indexerTypeData._indexerTypeData.TypeName;
                CPPTypeParameterList = _indexerTypeData._indexerTypeData.ActualTypeParameterList;
                CPPGenericsIndicator = "";
            }
            else
            {
                CPPTypeName = _indexerTypeData.TypeName;
                CPPTypeParameterList = _indexerTypeData.ActualTypeParameterList;
                CPPGenericsIndicator = "";
            }
            return true;
        }
        CPPTypeName = "";
        CPPTypeParameterList = "";
        CPPGenericsIndicator = "";
        return false;
    }

    /// <summary>
    /// A type with a parameter list may be a generic collection whose element data is built here. A
    /// type without one but with indexers gets indexer result data instead.
    /// </summary>
    private void DetermineElementAndIndexerTypes(bool isNamespace)
    {
        string sourceTypeParameterList = SourceTypeParameterList;
        if (sourceTypeParameterList.Length > 0)
        {
            // A type counts as a collection if either its source name or its C++ name is
            // recognised as one.
            IsGenericCollection = TypeNameHelper.IsGenericCollection(SourceTypeName) || TypeNameHelper.IsCppCollection(TypeName);
            if (IsGenericCollection)
            {
                // Enumerator, KeyCollection and ValueCollection arguments mark the type as not
                // being a collection, so no element data is built.
                if (Helper.EndsWithOrdinal(sourceTypeParameterList, ".Enumerator")
                    || Helper.EndsWithOrdinal(sourceTypeParameterList, ".KeyCollection")
                    || Helper.EndsWithOrdinal(sourceTypeParameterList, ".ValueCollection"))
                {
                    IsGenericCollection = false;
                    return;
                }

                string elementType = TypeParameterHelper.GetElementType(sourceTypeParameterList);
                // An empty element type, or one containing a parenthesis, also leaves the type
                // treated as not being a collection.
                if (elementType.Length == 0)
                {
                    IsGenericCollection = false;
                    return;
                }
                if (Helper.ContainsChar(elementType, '('))
                {
                    IsGenericCollection = false;
                    return;
                }

                // Generic collections are always treated as indexable, whatever the indexer lookup
                // found.
                HasIndexer = true;
                string elementSourceTypeName, elementTypeParameterList, elementRankSpecifier;
                TypeNameHelper.SplitType(elementType, out elementSourceTypeName, out elementTypeParameterList, out elementRankSpecifier);
                string elementTypeName = TypeNameConverter.Convert(elementSourceTypeName);
                // The element gets fresh ConversionSettings, so this occurrence's settings object
                // is not passed to it.
                _elementTypeData = new CPPConversionData(elementSourceTypeName, elementTypeName, elementTypeParameterList, elementRankSpecifier, false, false, false, false, new ConversionSettings(), isNamespace, false);
            }
        }
        else if (HasIndexer && !_creatingIndexerTypeData && Indexers != null)
        {
            // Only the first indexer's return type is used.
            string indexerSourceTypeName, indexerTypeParameterList, indexerRankSpecifier;
            TypeNameHelper.SplitType(Indexers[0].TypeName, out indexerSourceTypeName, out indexerTypeParameterList, out indexerRankSpecifier);
            string indexerCppTypeName = TypeNameHelper.GetCppTypeName(indexerSourceTypeName);
            // The flag is set when the indexer returns this type itself, either by exact name or
            // as a dotted suffix. The nested constructor then skips this branch and does not build
            // indexer data again.
            _creatingIndexerTypeData = TypeName == indexerCppTypeName || Helper.EndsWithOrdinal(TypeName, "." + indexerCppTypeName);
            try
            {
                string indexerTypeName = TypeNameConverter.Convert(indexerSourceTypeName);
                _indexerTypeData = new CPPConversionData(indexerSourceTypeName, indexerTypeName, indexerTypeParameterList, indexerRankSpecifier, false, false, false, false, new ConversionSettings(), isNamespace, false);
            }
            finally
            {
                // Cleared in finally so an exception in the nested constructor cannot leave the
                // static flag set for later instances.
                _creatingIndexerTypeData = false;
            }
        }
    }

    /// <summary>
    /// Called when stoppingIndex is just past the current occurrence. If a '[' follows, it consumes
    /// the indexing, appends the bracket text to type, moves stoppingIndex past it and returns the
    /// item's data. It returns null and a None use case when nothing applies.
    /// </summary>
    private CPPConversionData GetItemTypeData(ref string text, ref string type, ref int stoppingIndex, out ItemUseCase useCase)
    {
        useCase = ItemUseCase.None;
        if (IsArray)
        {
            if (stoppingIndex < text.Length
                && TextHelper.CharAt(text, stoppingIndex) == '[')
            {
                int openingBracketIndex = text.IndexOf('[', stoppingIndex);

                char next = TextHelper.CharAt(text, openingBracketIndex + 1);

                // An empty "[]" or a bracket followed by ',' or '[' is not element access, so
                // nothing is consumed.
                if (next != ']' && next != ',' && next != '[')
                {
                    int closingIndexer, closingDimension;
                    // An element is returned only when the indexing covers ArrayRank dimensions.
                    // Partial indexing still moves stoppingIndex past the bracket but returns
                    // null.
                    closingIndexer = BracketHelper.FindClosingArrayBracket(text, openingBracketIndex, ArrayRank, out closingDimension);

                    if (closingIndexer > -1)
                    {
                        stoppingIndex = closingIndexer + 1;
                        if (closingDimension == ArrayRank)
                        {
                            // The opening bracket index equals stoppingIndex here because the
                            // character at stoppingIndex was checked to be '['.
                            type = type + text.Substring(openingBracketIndex, 1 + closingIndexer - openingBracketIndex);
                            if (_arrayElementTypeData is not null)
                            {
                                useCase = ItemUseCase.ArrayObjectType;
                                return _arrayElementTypeData;
                            }
                            return null;
                        }
                    }
                }
            }
        }
        else if (IsGenericCollection)
        {
            // A collection without element data can never yield an item.
            if (_elementTypeData is null)
                return null;

            if (stoppingIndex < text.Length
                && TextHelper.CharAt(text, stoppingIndex) == '[')
            {
                int openingBracketIndex = text.IndexOf('[', stoppingIndex);
                int closingBracketIndex = BracketHelper.FindClosingBracket(text, openingBracketIndex);

                if (closingBracketIndex > -1)
                {
                    // For example, with type "items" and text "items[i].Name", type becomes
                    // "items[i]" and stoppingIndex points at ".Name".
                    type = type + text.Substring(stoppingIndex, 1 + closingBracketIndex - stoppingIndex);
                    stoppingIndex = closingBracketIndex + 1;

                    useCase = ItemUseCase.GenericCollectionElement;

                    return _elementTypeData;
                }
            }
        }
        else if (_indexerTypeData is not null
            && stoppingIndex < text.Length
            && TextHelper.CharAt(text, stoppingIndex) == '[')
        {
            int openingBracketIndex = text.IndexOf('[', stoppingIndex);

            // An empty "[]" after an indexed type is not treated as access.
            if (TextHelper.CharAt(text, openingBracketIndex + 1) != ']')
            {
                int closingBracketIndex = BracketHelper.FindClosingBracket(text, openingBracketIndex);

                if (closingBracketIndex > -1)
                {
                    type = type + text.Substring(stoppingIndex, 1 + closingBracketIndex - stoppingIndex);
                    stoppingIndex = closingBracketIndex + 1;

                    useCase = ItemUseCase.NonGenericTypeWithIndexer;

                    return _indexerTypeData;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The occurrence is the half-open span from startingIndex to stoppingIndex in text. The method
    /// may rewrite text anywhere and leaves the indices on the last converted item. Recursion and
    /// the loop both go through this one method, and replacementIndex must be above -1 for
    /// replaceable states to be tried.
    /// </summary>
    public static void ConvertOccurrences(CPPConversionData typeData, ref string text, ref int startingIndex, ref int stoppingIndex, List<string> replacementNames, int numberOfReplaceableStateTokens, ref int replacementIndex, StringBuilder builder, MemberConversion.Context context)
    {
        // When IsEnclosed reports the occurrence as enclosed, the span is widened by one character
        // on each side. The finally block narrows whatever span results by the same amount.
        bool extractedFromGenericsClause = TypeNameHelper.IsEnclosed(text, startingIndex, stoppingIndex);

        if (extractedFromGenericsClause)
        {
            stoppingIndex = stoppingIndex + 1;
            startingIndex = startingIndex - 1;
        }
        try
        {
            string type = text.Substring(startingIndex, stoppingIndex - startingIndex);

            int outerStart, outerEnd;

            bool specialCase;

            // If the occurrence is part of a containing expression, that expression is converted
            // first with the same type data. The original token is then searched for again from
            // startingIndex. If it no longer starts there, the indices move to where it was found
            // (if it was found) and this call ends.
            if (ExpressionScanner.TryFindContainingExpression(text, startingIndex, stoppingIndex, out outerStart, out outerEnd))
            {
                if (App.AbortRequested)
                    return;

                int outerStop = outerEnd + 1;

                ConvertOccurrences(typeData, ref text, ref outerStart, ref outerStop, replacementNames, numberOfReplaceableStateTokens, ref replacementIndex, builder, context);

                int indexToken = TextHelper.IndexOfWord(text, type, startingIndex, true);
                if (indexToken != startingIndex)
                {
                    if (indexToken > -1)
                    {
                        startingIndex = indexToken;
                        stoppingIndex = startingIndex + type.Length;
                    }
                    return;
                }
            }
            // The first pass handles the occurrence itself. Later passes descend through indexing
            // for as long as the current level is a collection, an indexed type or an array.
            specialCase = true;

            while (specialCase || (typeData.IsGenericCollection || (typeData._indexerTypeData is not null || typeData.IsArray)))
            {
                ItemUseCase useCase;

                if (specialCase)
                    specialCase = false;
                else
                {
                    // typeData is replaced by the item's data. A null result means no further
                    // indexing applies, so conversion ends.
                    typeData = typeData.GetItemTypeData(ref text, ref type, ref stoppingIndex, out useCase);
                    if (typeData is null)
                        return;
                }
                typeData._codeBeingExtracted.ProcessTypeUsageInfo(ref text, ref startingIndex, ref stoppingIndex);

                // A range index on a converted vector becomes a vector built from iterators. For
                // example, "a[2..5]" becomes "std::vector" followed by the parameter list and
                // "(a.cbegin() + 2, a.cbegin() + 5)". The range "a[..]" gives "(a.cbegin(),
                // a.cend())". Ranges containing '^' are left for the steps below.
                if (typeData._arrayConvertedToVector)
                {
                    if (stoppingIndex < text.Length && TextHelper.CharAt(text, stoppingIndex) == '[')
                    {
                        // Replace this occurrence of List<?>[x..y] with std::vector<?>(x, y)
                        int openingBracketIndex = text.IndexOf('[', stoppingIndex);
                        int closingBracketIndex = BracketHelper.FindClosingBracket(text, openingBracketIndex);
                        if (closingBracketIndex > -1)
                        {
                            string indexText = text.Substring(openingBracketIndex + 1, closingBracketIndex - openingBracketIndex - 1).Trim();

                            int rangeOperator = TextHelper.IndexOfOutsideQuotes(indexText, "..", 0, false, true);
                            if (rangeOperator > -1 && TextHelper.IndexOfOutsideQuotes(indexText, '^', 0) == -1)
                            {
                                string start;

                                if (rangeOperator == 0)
                                    start = "0";
                                else
                                    start = indexText.Substring(0, rangeOperator).Trim();

                                string listEnd;
                                // The end is open when ".." is the last thing in the index text,
                                // in which case the vector's cend() is used.
                                if (rangeOperator == indexText.Length - "..".Length)
                                    // The range accounts for the entire set from 0 to (type.Count - 1), all that is needed
                                    // for the list end is the type list end.
                                    listEnd = type + ".cend()";
                                else
                                    listEnd = type + ".cbegin() + " + indexText.Substring(rangeOperator + "..".Length);

                                if (start == "0")
                                {
                                    text = Helper.ReplaceRange(text, startingIndex, 1 + closingBracketIndex - startingIndex, "std::vector" + typeData.ActualTypeParameterList + "(" + type + ".cbegin(), " + listEnd + ")");
                                    return;
                                }

                                text = Helper.ReplaceRange(text, startingIndex, 1 + closingBracketIndex - startingIndex, "std::vector" + typeData.ActualTypeParameterList + "(" + type + ".cbegin() + " + start + ", " + listEnd + ")");
                                return;
                            }
                        }
                    }
                }
                else if (typeData.IsArray)
                {
                    // Array levels never reach the member conversions below: they continue the
                    // loop to descend through '[' (or end at the end of the text), rewrite
                    // .Length, or stop.
                    if (stoppingIndex >= text.Length
                        || TextHelper.CharAt(text, stoppingIndex) == '[')
                        continue;

                    // For arrays not from a struct source, ".Length" is replaced by
                    // CppTypeHelper's size expression for the occurrence text. The token is then
                    // searched for again from the start of the text.
                    if (!typeData._isStructSource
                        && stoppingIndex < text.Length + 1
                        && TextHelper.MatchesAt(text, stoppingIndex, ".Length", false, true, true))
                    {
                        string sizeExpression = CppTypeHelper.GetSizeExpression(type);

                        text = Helper.ReplaceRange(text, startingIndex, stoppingIndex + ".Length".Length - startingIndex, sizeExpression);

                        startingIndex = TextHelper.IndexOfWord(text, type, 0, true);
                        stoppingIndex = startingIndex + type.Length;
                    }
                    if (stoppingIndex >= text.Length + 1)
                        break;

                    // GetLength, GetUpperBound and GetLowerBound are not converted; a conversion
                    // note is added and conversion stops.
                    if (TextHelper.MatchesAt(text, stoppingIndex, ".GetLength", false, true, true)
                        || TextHelper.MatchesAt(text, stoppingIndex, ".GetUpperBound", false, true, true))
                    {
                        ConversionNotes.Add(ConversionNote.ArrayUpperBound);
                        return;
                    }
                    if (!TextHelper.MatchesAt(text, stoppingIndex, ".GetLowerBound", false, true, true))
                        break;

                    ConversionNotes.Add(ConversionNote.ArrayLowerBound);
                    return;
                }
                ReplaceableState state;

                // A successful replaceable-state conversion has handled the occurrence completely,
                // so nothing below runs.
                if (typeData._replaceableStates is not null
                    && replacementIndex > -1
                    && ReplaceableStateConversion.TryConvert(ref text, typeData._replaceableStates, type, ref startingIndex, ref stoppingIndex, replacementNames, ref replacementIndex, builder, out state, context))
                    return;

                // Field-name conversion is skipped for structs, which includes nullables.
                if (!typeData._isStruct)
                    OccurrenceConversion.ConvertFieldNames(ref text, typeData._fieldNamesToDetrail, type, ref startingIndex, ref stoppingIndex);

                // The nullable and enum steps run in addition to the single member conversion
                // chosen below.
                if (typeData._isNullable)
                    ConvertNullableOccurrence(ref text, type, typeData.ActualTypeParameterList, typeData._nullableValueType, ref startingIndex, ref stoppingIndex);
                if (typeData.IsEnum)
                    EnumCast(ref text, typeData.TypeName, ref startingIndex, ref stoppingIndex);

                // Only the first true flag in this chain is used. For example, a type flagged both
                // disposable and vector gets only the disposable conversion.
                if (typeData._isString)
                    OccurrenceConversion.ConvertStringMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isStringBuilder)
                {
                    OccurrenceConversion.ConvertStringBuilderMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                    // StringBuilder conversions also mark the StringBuilder helper class as
                    // required in the output.
                    HelperClasses.Require(HelperClass.StringBuilderHelper);
                }
                else if (typeData._isObject)
                    OccurrenceConversion.ConvertObjectMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isTypeInfo)
                    OccurrenceConversion.ConvertTypeInfoMembers(ref text, ref startingIndex, ref stoppingIndex);
                else if (typeData._isDisposable)
                    OccurrenceConversion.ConvertDisposableMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isDateTime)
                    OccurrenceConversion.ConvertDateTimeMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isMap)
                    OccurrenceConversion.ConvertMapMembers(ref text, type, typeData.ActualTypeParameterList, replacementNames, numberOfReplaceableStateTokens, builder, ref startingIndex, ref stoppingIndex, context);
                else if (typeData._arrayConvertedToVector)
                    OccurrenceConversion.ConvertArrayVectorMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isVector)
                {
                    OccurrenceConversion.ConvertVectorMembers(ref text, type, ref startingIndex, ref stoppingIndex);

                    // After vector members are converted, a push_back with exactly one top-level
                    // argument has that argument converted by the element type's converter, or by
                    // the indexer type's converter when there is no element data.
                    if (stoppingIndex < text.Length && TextHelper.MatchesAt(text, stoppingIndex, ".push_back(", false, true, true))
                    {
                        int openingBracketIndex = text.IndexOf('(', stoppingIndex);
                        int closingBracketIndex = BracketHelper.FindClosingBracket(text, openingBracketIndex);
                        if (closingBracketIndex > -1)
                        {
                            string parameterstring = BracketHelper.GetContents(text, openingBracketIndex, closingBracketIndex);
                            // Splitting on commas outside brackets yields one part only for a
                            // single argument, so "v.push_back(f(a, b))" qualifies but a
                            // two-argument call does not.
                            if (parameterstring.Length > 0 && TextHelper.SplitOutsideBrackets(parameterstring, ',', false).Length == 1)
                            {
                                if (typeData._elementTypeData is not null)
                                {
                                    string parameter = parameterstring;
                                    if (parameter.Length > 0 && typeData._elementTypeData._codeBeingExtracted.TryConvertArgument(ref parameter, false))
                                        text = Helper.ReplaceRange(text, openingBracketIndex + 1, closingBracketIndex - openingBracketIndex - 1, parameter);
                                }
                                else if (typeData._indexerTypeData is not null)
                                {
                                    string parameter = parameterstring;
                                    if (parameter.Length > 0 && typeData._indexerTypeData._codeBeingExtracted.TryConvertArgument(ref parameter, false))
                                        text = Helper.ReplaceRange(text, openingBracketIndex + 1, closingBracketIndex - openingBracketIndex - 1, parameter);
                                }
                            }
                        }
                    }
                }
                else if (typeData._isList)
                    OccurrenceConversion.ConvertListMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isDeque)
                    OccurrenceConversion.ConvertDequeMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isStack)
                    OccurrenceConversion.ConvertStackMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isSet)
                    OccurrenceConversion.ConvertSetMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isUnorderedSet)
                    OccurrenceConversion.ConvertUnorderedSetMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData.IsIterator)
                    OccurrenceConversion.ConvertIteratorMembers(ref text, type, typeData._iteratorType, ref typeData._unspeperatedTypeParameterList, ref startingIndex, ref stoppingIndex, typeData._isListSource);
                else if (typeData._isComplex)
                    OccurrenceConversion.ConvertComplexMembers(ref text, type, ref startingIndex, ref stoppingIndex);
                else if (typeData._isTuple)
                    OccurrenceConversion.ConvertTupleMembers(ref text, type, ref startingIndex, ref stoppingIndex);
            }
        }
        finally
        {
            // Reverses the widening done for enclosed occurrences on whatever indices the
            // conversion left.
            if (extractedFromGenericsClause)
            {
                startingIndex = startingIndex + 1;
                stoppingIndex = stoppingIndex - 1;
            }
        }
    }

    /// <summary>
    /// When an enum occurrence is directly followed by ==, != or = and then a literal 0, inserts a
    /// cast to the enum type before the 0. For example, with enum type Color, "c==0" becomes
    /// "c==(Color)0" and "c=0" becomes "c=(Color)0". A space after the occurrence means the first
    /// character is not an operator, so nothing is inserted.
    /// </summary>
    private static void EnumCast(ref string text, string enumTypeName, ref int startingIndex, ref int stoppingIndex)
    {
        if (stoppingIndex < text.Length)
        {
            char opCode1 = TextHelper.CharAt(text, stoppingIndex);
            if (opCode1 == '!' || opCode1 == '=')
            {
                bool equivalent = TextHelper.MatchesAt(text, stoppingIndex, "==", true, true, true);

                bool notEquivalent = !equivalent && TextHelper.MatchesAt(text, stoppingIndex, "!=", true, true, true);

                // Equals stoppingIndex, since the character there was just read as opCode1.
                int operatorIndex = text.IndexOf(opCode1, stoppingIndex);

                if (equivalent || notEquivalent)
                {
                    if (TextHelper.CharAt(text, operatorIndex + 2) == '0')
                    {
                        int zeroIndex = text.IndexOf('0', operatorIndex + 2);
                        string cast = "(" + enumTypeName + ")";
                        text = text.Insert(zeroIndex, cast);
                    }
                }
                else if (opCode1 == '=' && TextHelper.CharAt(text, operatorIndex + 1) == '0')
                {
                    int zeroIndex = text.IndexOf('0', operatorIndex + 1);
                    string cast = "(" + enumTypeName + ")";
                    text = text.Insert(zeroIndex, cast);
                }
            }
        }
    }

    /// <summary>
    /// Prepares the nullable, fixes the spacing after "=" before the null-pointer token, and
    /// converts members. It then appends ".value()" to the occurrence when it is an operand of an
    /// arithmetic or single-character bitwise operator. For example, "n+1" becomes "n.value()+1".
    /// </summary>
    private static void ConvertNullableOccurrence(ref string text, string type, string typeParameterList, string nullableValueType, ref int startingIndex, ref int stoppingIndex)
    {
        TypeNameHelper.PrepareNullable(ref text, type);

        text = TextHelper.ReplaceToken(text, "=" + CppTokens.NullPointer, "= " + CppTokens.NullPointer, true, false, true);

        OccurrenceConversion.ConvertNullableMembers(ref text, type, nullableValueType, ref startingIndex, ref stoppingIndex);

        // A following operator is checked first; when it triggers an insertion the preceding
        // operator is not examined.
        switch (TextHelper.SafeCharAt(text, stoppingIndex))
        {
            case '%':
            case '*':
            case '+':
            case '-':
            case '/':
            case '^':
                text = text.Insert(stoppingIndex, ".value()");
                return;
            // The logical operators || and && need no unwrapping, so only a single | or & leads to
            // an insertion.
            case '|':
                if (!TextHelper.MatchesAt(text, stoppingIndex, "||", true, false, true))
                {
                    text = text.Insert(stoppingIndex, ".value()");
                    return;
                }
                break;
            case '&':
                if (!TextHelper.MatchesAt(text, stoppingIndex, "&&", true, false, true))
                {
                    text = text.Insert(stoppingIndex, ".value()");
                    return;
                }
                break;
        }

        // A preceding operator also triggers the insertion after the occurrence; for example,
        // "1+n" becomes "1+n.value()".
        switch (TextHelper.SafeCharAt(text, startingIndex - 1))
        {
            case '%':
            case '*':
            case '+':
            case '-':
            case '/':
            case '^':
                text = text.Insert(stoppingIndex, ".value()");
                break;
            case '|':
                if (!TextHelper.MatchesEndingAt(text, startingIndex - 1, "||", true, false, true))
                    text = text.Insert(stoppingIndex, ".value()");
                break;
            case '&':
                if (!TextHelper.MatchesEndingAt(text, startingIndex - 1, "&&", true, false, true))
                {
                    // A single preceding '&' leads to an insertion only when it is not at the
                    // start of the text and is not directly preceded by '>'.
                    int ampersandIndex = text.LastIndexOf('&', startingIndex - 1);
                    if (ampersandIndex > 0 && TextHelper.SafeCharAt(text, ampersandIndex - 1) != '>')
                        text = text.Insert(stoppingIndex, ".value()");
                }
                break;
        }
    }
}
