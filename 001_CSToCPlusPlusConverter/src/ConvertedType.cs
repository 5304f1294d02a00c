/*
 * Describes one C# type as the converter sees it and rewrites C# code that uses a value of that
 * type into C++. The constructor applies type replacements, can turn arrays into std::vector,
 * looks the type up among user and library types, and from that sets flags (value type, enum,
 * nullable, string, map, vector and so on), indexers, type mappings and an element or indexer
 * type, which are themselves nested ConvertedType objects. ConvertMemberAccess then walks an
 * expression such as a[i][j].Foo, stepping through those nested types with NextIndexedType, and
 * passes each member access to the MemberConverter routine that the flags select. A static guard
 * stops indexer resolution from recursing without end when an indexer returns its own type.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;
internal class ConvertedType : ConvertedTypeBase {
    /// <summary>
    /// Built once at the end of the constructor from the final C++ name, arguments and rank. It
    /// adjusts the reference at every step of ConvertMemberAccess, and it adjusts push_back
    /// arguments when this object is another type's element or indexer type.
    /// </summary>
    private readonly TypeExpressionAdjuster expressionAdjuster;
    /// <summary>
    /// Built from TypeName, GenericArguments and the user base type. These replacements are tried
    /// before any other member conversion, and a successful one ends the conversion of that access.
    /// </summary>
    private readonly List<MemberReplacement> memberReplacements;
    /// <summary>
    /// When false, array ".Length" is rewritten into a size expression; when true it is left as
    /// written.
    /// </summary>
    private readonly bool keepArrayLength;
    private readonly TypeMapping userTypeMapping;
    private readonly TypeMapping libraryTypeMapping;
    private readonly bool isNullable;
    private readonly bool isValueType;
    private readonly bool isString;
    private readonly bool isStringBuilder;
    private readonly bool isObject;
    private readonly bool isTypeInfo;
    /// <summary>
    /// Set only for user types; for any other type it stays null.
    /// </summary>
    private readonly List<string> renamedMembers;
    /// <summary>
    /// The converted inner type of a System.Nullable, passed to the value-or conversion; it stays
    /// empty for all other types.
    /// </summary>
    private readonly string nullableValueType = "";
    private readonly bool isIterator;
    /// <summary>
    /// Set only for iterator types; every other type keeps OtherType.
    /// </summary>
    private readonly CollectionKind collectionKind = CollectionKind.OtherType;
    private readonly bool isVectorArray;
    /// <summary>
    /// These flags are not readonly because RegisterKnownType sets them while the constructor
    /// registers the type, its bases and its interfaces, so they accumulate over the whole
    /// hierarchy.
    /// </summary>
    private bool isDisposable;
    private bool isComplex;
    private bool isException;
    private bool isMap;
    private bool isVector;
    private bool isList;
    private bool isDeque;
    private bool isStack;
    private bool isSet;
    private bool isUnorderedSet;
    private bool isTuple;
    /// <summary>
    /// Passed by ref to ConvertIteratorMembers, so whatever that routine stores here carries over
    /// between calls on the same object.
    /// </summary>
    private string iteratorState = "";
    /// <summary>
    /// The same type with its rank removed, so indexing an array steps to this object.
    /// </summary>
    private ConvertedType arrayElementType;
    /// <summary>
    /// Set for generic collections only; for maps it describes the value type rather than the key.
    /// </summary>
    private ConvertedType collectionElementType;
    /// <summary>
    /// Return type of the first indexer of a type that is not a generic collection.
    /// </summary>
    private ConvertedType indexerType;
    public readonly bool IsDeclaration;
    public readonly bool HasTypeMapping;
    public readonly bool RequiresPointer;
    public readonly bool IsIteratorType;
    /// <summary>
    /// Static, so it is shared by every ConvertedType under construction. It is true only while a
    /// nested indexer type is being built for an indexer that returns the owning type.
    /// </summary>
    private static bool resolvingIndexer;
    /// <summary>
    /// keyCollection and valueCollection matter only when the type turns out to be an iterator.
    /// skipReferenceCheck only stops a user class from being marked RequiresPointer.
    /// </summary>
    public ConvertedType(string typeName, string cppTypeName, string genericArguments, string arrayRank, bool keepLength, bool iterator, bool keyCollection, bool valueCollection, GenericContext context, bool isDeclaration, bool skipReferenceCheck) {
        IsDeclaration = isDeclaration;
        string replacedName, replacedArguments;
        // Replacements apply before anything else, so every later lookup uses the replaced C++
        // name and arguments, while TypeName keeps the name as written in C#.
        if (TypeReplacements.TryReplace(typeName, genericArguments, out replacedName, out replacedArguments)) {
            cppTypeName = replacedName;
            genericArguments = replacedArguments;
        }
        CppTypeName = cppTypeName;
        TypeName = typeName;
        GenericArguments = genericArguments;
        Context = context;
        if (genericArguments.Length > 0) {
            // The parameter count comes from the converted C++ arguments, not from the C# text.
            CppGenericArguments = MemberConverter.ConvertGenericArguments(genericArguments);
            GenericParameterCount = GenericArgumentParser.Count(CppGenericArguments);
        }
        // ArrayDimensions comes from counting '[' in the rank text. NextIndexedType compares this
        // count against the brackets it finds at the use site.
        if (arrayRank.Length > 0) {
            IsArray = true;
            ArrayRank = arrayRank;
            ArrayDimensions = StringScanner.CountOf(ArrayRank, '[');
        }
        // A vector array needs both a rank and the ArraysAsVectors option. Every later check on
        // isVectorArray depends on this value.
        isVectorArray = ArrayRank.Length > 0 && Options.General.ArraysAsVectors;
        UserType userType;
        LibraryType libraryType;
        string libraryName, aliasName;
        TypeReference baseType;
        bool isPrimitive;
        BuiltInType builtInType;
        // A vector array is treated as the library type System.Collections.Generic.List, and no
        // user or library lookup is made. ConvertArrayToVector rewrites name, arguments and rank
        // through refs, and the results are copied back. The type then counts as a non-array with
        // one generic parameter.
        if (isVectorArray) {
            libraryName = "System.Collections.Generic.List";
            userType = null;
            libraryType = null;
            aliasName = "";
            Context.Reset();
            string rank = ArrayRank;
            string cppName = CppTypeName;
            string name = TypeName;
            string cppArguments = CppGenericArguments;
            string arguments = GenericArguments;
            TypeNameConverter.ConvertArrayToVector(ref rank, ref cppName, ref name, ref cppArguments, ref arguments);
            ArrayRank = rank;
            CppTypeName = cppName;
            TypeName = name;
            CppGenericArguments = cppArguments;
            GenericArguments = arguments;
            GenericParameterCount = 1;
            IsArray = false;
            ArrayDimensions = 0;
        } else {
            // Supplies the user type, library type, full library name and alias. Empty strings
            // mean the type was not found that way.
            LookupType(isDeclaration, out userType, out libraryType, out libraryName, out aliasName);
        }
        baseType = null;
        // The base type and renamed members come only from a user type. For library types baseType
        // stays null, so RegisterBaseTypes later walks only their own interfaces.
        if (userType != null) {
            baseType = userType.BaseType;
            renamedMembers = UserTypes.Instance.GetRenamedMembers(userType.Name);
        }
        memberReplacements = GetMemberReplacements(TypeName, GenericArguments, baseType);
        keepArrayLength = keepLength;
        isPrimitive = false;
        // User types are classified by kind: a struct is a value type and an enum sets IsEnum. Any
        // other user type needs a pointer unless its C++ name is a value type name or
        // skipReferenceCheck is set.
        if (userType != null) {
            builtInType = BuiltInType.None;
            if (userType.Kind == TypeKind.DotNetStructType) {
                isValueType = true;
            } else if (userType.Kind == TypeKind.EnumType) {
                IsEnum = true;
            } else if (!skipReferenceCheck) {
                RequiresPointer = !TypeNames.IsValueTypeName(CppTypeName);
            }
        } else {
            // The built-in kind is looked up by the full library name when there is one. Otherwise
            // it is looked up by the C++ name.
            if (libraryName.Length > 0) {
                builtInType = BuiltInTypes.FromFullName(libraryName);
            } else {
                builtInType = BuiltInTypes.FromName(CppTypeName);
            }
            if (libraryName.Length > 0) {
                isPrimitive = BuiltInTypes.IsPrimitive(libraryName);
                // Nullable is recognized only when the full name is System.Nullable, it is not a
                // built-in type, and it has arguments. The inner type is the content of the first
                // bracket pair, converted as a plain type name.
                if (builtInType == BuiltInType.None && libraryName == "System.Nullable" && CppGenericArguments.Length > 0) {
                    isNullable = true;
                    string innerType = Brackets.GetContents(CppGenericArguments, 0);
                    nullableValueType = TypeNameConverter.ConvertTypeName(innerType, "", false);
                }
            }
            // Primitives skip classification entirely. Nullables count as value types. A type
            // found neither as a user nor as a library type needs a pointer unless its C++ name is
            // a value type name.
            if (!isPrimitive) {
                if (isNullable) {
                    isValueType = true;
                } else if (libraryType != null) {
                    switch (libraryType.Kind) {
                    case TypeKind.DotNetStructType:
                        isValueType = true;
                        break;
                    case TypeKind.EnumType:
                        IsEnum = true;
                        break;
                    default:
                        RequiresPointer = !TypeNames.IsValueTypeName(CppTypeName);
                        break;
                    }
                } else {
                    RequiresPointer = !TypeNames.IsValueTypeName(CppTypeName);
                }
            }
        }
        // Indexers are looked up by full library name first, then by alias, then by user type
        // name. Enums, primitives and nullables never get indexers, and HasIndexer stays false
        // when the lookup finds none.
        if (!IsEnum && !isPrimitive && !isNullable) {
            if (libraryName.Length > 0) {
                Indexers = LibraryTypes.Instance.GetIndexers(libraryName, GenericParameterCount);
            } else if (aliasName.Length > 0) {
                Indexers = LibraryTypes.Instance.GetIndexersByAlias(aliasName, GenericParameterCount);
            } else if (userType != null) {
                Indexers = UserTypes.Instance.GetIndexers(userType.Name, GenericParameterCount);
            }
            HasIndexer = Indexers != null && Indexers.Count > 0;
        }
        // A type mapping is looked up only for types without an indexer that are not primitive,
        // enum, nullable or value types. When there is neither a library name nor an alias, the
        // user mapping is looked up by TypeName even if no user type was found.
        if (!isPrimitive && !HasIndexer && !IsEnum && !isNullable && !isValueType) {
            if (libraryName.Length > 0) {
                libraryTypeMapping = LibraryTypes.Instance.GetTypeMapping(libraryName, GenericParameterCount);
                HasTypeMapping = libraryTypeMapping != null;
            } else if (aliasName.Length > 0) {
                libraryTypeMapping = LibraryTypes.Instance.GetTypeMappingByAlias(aliasName, GenericParameterCount);
                HasTypeMapping = libraryTypeMapping != null;
            } else {
                userTypeMapping = UserTypes.Instance.GetTypeMapping(TypeName, GenericParameterCount);
                HasTypeMapping = userTypeMapping != null;
            }
        }
        // Usage is registered only for non-library types outside a generic parameter context
        // (ParameterIndex -1) whose C++ name is not itself a generic parameter. A non-generic type
        // registers with a count of 0.
        if (libraryName.Length == 0 && Context.ParameterIndex == -1 && !GenericParameters.Instance.Contains(CppTypeName)) {
            if (CppGenericArguments.Length > 0) {
                TypeUsage.Register(CppTypeName, GenericParameterCount);
            } else {
                TypeUsage.Register(CppTypeName, 0);
            }
        }
        isIterator = iterator;
        // Iterator handling is skipped for nullable, mapped and enum types. A declaration is never
        // an iterator type. A "::const_iterator" suffix on the name or the arguments counts the
        // same as the iterator flag.
        if (!isNullable && !HasTypeMapping && !IsEnum) {
            IsIteratorType = !isDeclaration && (iterator || TextMatch.EndsWith(CppTypeName, "::const_iterator") || TextMatch.EndsWith(CppGenericArguments, "::const_iterator"));
            if (IsIteratorType) {
                // The order of checks decides the kind: std::vector wins over the key and value
                // collection flags. A KeyValuePair counts as a dictionary only when the iterator
                // flag was given, and map names are matched by prefix.
                if (CppTypeName == "std::vector") {
                    collectionKind = CollectionKind.GenericList;
                } else if (keyCollection) {
                    collectionKind = CollectionKind.DictionaryKeyCollectionType;
                } else if (valueCollection) {
                    collectionKind = CollectionKind.DictionaryValueCollectionType;
                } else {
                    if (iterator && (CppTypeName == "KeyValuePair" || CppTypeName == "System.Collections.Generic.KeyValuePair")) {
                        collectionKind = CollectionKind.DictionaryType;
                    } else if (TextMatch.StartsWith(CppTypeName, "std::map") || TextMatch.StartsWith(CppTypeName, "std::unordered_map")) {
                        collectionKind = CollectionKind.DictionaryType;
                    }
                }
            } else if (GenericArguments.Length > 0) {
                // A generic KeyValuePair that was not flagged as an iterator is still treated as a
                // dictionary iterator type.
                if (CppTypeName == "KeyValuePair" || CppTypeName == "System.Collections.Generic.KeyValuePair") {
                    IsIteratorType = true;
                    collectionKind = CollectionKind.DictionaryType;
                }
            }
            // This tests the iterator parameter, not IsIteratorType. A type that is an iterator
            // only through a "::const_iterator" suffix therefore registers nothing and gets no
            // string or object flag.
            if (isIterator) {
                RegisterKnownType(CppTypeName, GenericParameterCount);
                // Bases and interfaces are walked only for types not found in the library and not
                // in the std:: namespace.
                if (libraryName.Length == 0 && !TextMatch.StartsWith(CppTypeName, "std::")) {
                    RegisterBaseTypes(baseType, CppTypeName, GenericParameterCount, userType != null);
                }
            } else if (!IsIteratorType) {
                // String, object, StringBuilder and type_info get their own flag and are not
                // registered. Built-in kinds other than String, Object and None set nothing here.
                switch (builtInType) {
                case BuiltInType.String:
                    isString = true;
                    break;
                case BuiltInType.Object:
                    isObject = true;
                    break;
                case BuiltInType.None:
                    if (CppTypeName == "StringBuilder") {
                        isStringBuilder = true;
                    } else if (CppTypeName == "std::type_info") {
                        isTypeInfo = true;
                    } else {
                        RegisterKnownType(CppTypeName, GenericParameterCount);
                        if (libraryName.Length == 0 && !TextMatch.StartsWith(CppTypeName, "std::")) {
                            RegisterBaseTypes(baseType, CppTypeName, GenericParameterCount, userType != null);
                        }
                    }
                    break;
                }
            }
        }
        // Built after any vector conversion, so it sees the final C++ name, arguments and rank.
        expressionAdjuster = new TypeExpressionAdjuster(CppTypeName, CppGenericArguments, ArrayRank);
        // An element type is built only when a rank remains: the same type with an empty rank, so
        // the nesting stops after one level. Because RegisterKnownType has already run, isMap is
        // set before ResolveElementType reads it.
        if (ArrayRank.Length > 0) {
            arrayElementType = new ConvertedType(TypeName, CppTypeName, GenericArguments, "", keepLength, iterator, keyCollection, valueCollection, Context, isDeclaration, false);
        } else if (builtInType == BuiltInType.None && !HasTypeMapping && !IsEnum && !isNullable) {
            ResolveElementType(isDeclaration);
        }
    }
    /// <summary>
    /// Generic collections are covered through HasIndexer, which ResolveElementType sets to true
    /// for them.
    /// </summary>
    public bool SupportsIndexing {
        get {
            return isString || IsArray || HasIndexer;
        }
    }
    /// <summary>
    /// The user mapping is preferred over the library mapping. Both fields are only ever set
    /// alongside HasTypeMapping, so the inner false branch returns null like the outer one.
    /// </summary>
    public bool TryGetTypeMapping(out TypeMapping mapping) {
        if (HasTypeMapping) {
            if (userTypeMapping != null) {
                mapping = userTypeMapping;
                return true;
            }
            if (libraryTypeMapping != null) {
                mapping = libraryTypeMapping;
                return true;
            }
            mapping = null;
            return false;
        }
        mapping = null;
        return false;
    }
    /// <summary>
    /// Registers a type's base chain and interfaces so that flags such as isDisposable, isMap or
    /// isException reflect inherited types. A base under System. or std:: is registered but not
    /// walked further. A user base adds its declared interfaces and then recurses with isUserType
    /// true, so its own interfaces are registered too. A library base adds its library interfaces.
    /// The recursion ends at a null base or when an abort is requested.
    /// </summary>
    private void RegisterBaseTypes(TypeReference baseType, string typeName, int genericCount, bool isUserType) {
        if (baseType != null) {
            string baseName = TypeNames.ToCppName(baseType.Name);
            RegisterKnownType(baseName, baseType.GenericParameterCount);
            if (!TextMatch.StartsWith(baseName, "System.") && !TextMatch.StartsWith(baseName, "std::")) {
                UserType baseDeclaration;
                if (UserTypes.Instance.TryGetType(baseType.Name, baseType.GenericParameterCount, out baseDeclaration)) {
                    HashSet<TypeReference> declaredInterfaces = new HashSet<TypeReference>();
                    UserTypes.Instance.CollectDeclaredInterfaces(baseDeclaration.Name, baseDeclaration.GenericParameterCount, declaredInterfaces);
                    foreach (TypeReference declaredInterface in declaredInterfaces) {
                        string interfaceName = TypeNames.ToCppName(declaredInterface.Name);
                        RegisterKnownType(interfaceName, declaredInterface.GenericParameterCount);
                    }
                    // Stops the walk between levels once the application has asked to abort.
                    if (App.AbortRequested) {
                        return;
                    }
                    RegisterBaseTypes(baseDeclaration.BaseType, baseDeclaration.Name, baseDeclaration.GenericParameterCount, true);
                } else {
                    HashSet<InterfaceReference> libraryInterfaces = LibraryTypes.Instance.GetInterfaces(baseType.Name, baseType.GenericParameterCount);
                    if (libraryInterfaces != null) {
                        foreach (InterfaceReference libraryInterface in libraryInterfaces) {
                            string interfaceName = TypeNames.ToCppName(libraryInterface.Name);
                            RegisterKnownType(interfaceName, libraryInterface.GenericParameterCount);
                        }
                    }
                }
            }
        }
        // A user type registers all collected interfaces, plus the library interfaces inherited by
        // any of them outside System. and std::. Any other non-System, non-std type registers only
        // its own library interfaces.
        if (isUserType) {
            HashSet<TypeReference> interfaces = new HashSet<TypeReference>();
            UserTypes.Instance.CollectInterfaces(typeName, genericCount, interfaces);
            foreach (TypeReference item in interfaces) {
                string itemName = TypeNames.ToCppName(item.Name);
                RegisterKnownType(itemName, item.GenericParameterCount);
                if (!TextMatch.StartsWith(itemName, "System.") && !TextMatch.StartsWith(itemName, "std::")) {
                    HashSet<InterfaceReference> inherited = LibraryTypes.Instance.GetInterfaces(itemName, item.GenericParameterCount);
                    if (inherited != null) {
                        foreach (InterfaceReference inheritedItem in inherited) {
                            string inheritedName = TypeNames.ToCppName(inheritedItem.Name);
                            RegisterKnownType(inheritedName, inheritedItem.GenericParameterCount);
                        }
                    }
                }
            }
        } else if (!TextMatch.StartsWith(typeName, "System.") && !TextMatch.StartsWith(typeName, "std::")) {
            HashSet<InterfaceReference> typeInterfaces = LibraryTypes.Instance.GetInterfaces(typeName, genericCount);
            if (typeInterfaces != null) {
                foreach (InterfaceReference typeInterface in typeInterfaces) {
                    string interfaceName = TypeNames.ToCppName(typeInterface.Name);
                    RegisterKnownType(interfaceName, typeInterface.GenericParameterCount);
                }
            }
        }
    }
    /// <summary>
    /// Dots become "::" first, so "System.IDisposable" matches the case "System::IDisposable". An
    /// exception type sets only isException and returns, and names that match no case are ignored.
    /// Since this runs for the type, its bases and its interfaces, a class that implements
    /// IDisposable ends up with isDisposable.
    /// </summary>
    private void RegisterKnownType(string typeName, int genericCount) {
        typeName = typeName.Replace(".", "::");
        if (ExceptionTypes.IsException(typeName)) {
            isException = true;
            return;
        }
        switch (typeName) {
        case "Disposable":
        case "System::IDisposable":
            isDisposable = true;
            break;
        case "std::map":
        case "std::unordered_map":
            isMap = true;
            break;
        case "std::vector":
            isVector = true;
            break;
        case "std::list":
            isList = true;
            break;
        case "std::deque":
            isDeque = true;
            break;
        case "std::stack":
            isStack = true;
            break;
        case "std::set":
            isSet = true;
            break;
        case "std::unordered_set":
            isUnorderedSet = true;
            break;
        case "std::complex":
            isComplex = true;
            break;
        case "std::tuple":
            isTuple = true;
            break;
        }
    }
    /// <summary>
    /// False when there is no collection element type.
    /// </summary>
    public bool ElementHasIndexer {
        get {
            return collectionElementType != null && collectionElementType.HasIndexer;
        }
    }
    public bool ElementIsEnum {
        get {
            return collectionElementType != null && collectionElementType.IsEnum;
        }
    }
    /// <summary>
    /// Reports the indexer's return type: the C# names when both App.KeepOriginalNames and
    /// useOriginalNames are true, the C++ names otherwise. With nested set, it reports the indexer
    /// type's own indexer type when there is one, and falls back to one level otherwise. On success
    /// arrayRank is always empty; without an indexer type it returns false with three empty
    /// strings.
    /// </summary>
    public override bool GetIndexerType(bool nested, bool useOriginalNames, out string typeName, out string genericArguments, out string arrayRank) {
        if (indexerType != null) {
            if (App.KeepOriginalNames & useOriginalNames) {
                if (nested && indexerType.indexerType != null) {
                    typeName = indexerType.indexerType.TypeName;
                    genericArguments = indexerType.indexerType.GenericArguments;
                    arrayRank = "";
                } else {
                    typeName = indexerType.TypeName;
                    genericArguments = indexerType.GenericArguments;
                    arrayRank = "";
                }
            } else if (nested && indexerType.indexerType != null) {
                typeName = indexerType.indexerType.CppTypeName;
                genericArguments = indexerType.indexerType.CppGenericArguments;
                arrayRank = "";
            } else {
                typeName = indexerType.CppTypeName;
                genericArguments = indexerType.CppGenericArguments;
                arrayRank = "";
            }
            return true;
        }
        typeName = "";
        genericArguments = "";
        arrayRank = "";
        return false;
    }
    /// <summary>
    /// The generic branch decides whether this is a generic collection by its C# or C++ name. It
    /// then gives up, clearing IsGenericCollection, when the arguments end in .Enumerator,
    /// .KeyCollection or .ValueCollection, when no element type is found, or when the element text
    /// contains '('.
    /// </summary>
    private void ResolveElementType(bool isDeclaration) {
        string arguments = GenericArguments;
        if (arguments.Length > 0) {
            IsGenericCollection = CollectionTypes.IsGenericCollection(TypeName) || CollectionTypes.IsCppCollection(CppTypeName);
            if (IsGenericCollection) {
                if (TextMatch.EndsWith(arguments, ".Enumerator") || TextMatch.EndsWith(arguments, ".KeyCollection") || TextMatch.EndsWith(arguments, ".ValueCollection")) {
                    IsGenericCollection = false;
                    return;
                }
                string elementType = GenericArgumentParser.GetElementType(arguments);
                if (elementType.Length == 0) {
                    IsGenericCollection = false;
                    return;
                }
                if (TextMatch.Contains(elementType, '(')) {
                    IsGenericCollection = false;
                    return;
                }
                // Set to true even when the indexer lookup in the constructor found nothing, so
                // SupportsIndexing holds for every accepted collection.
                HasIndexer = true;
                // A map such as Dictionary<K,V> is indexed by K and yields V.
                if (isMap) {
                    // Example: for arguments "<string, List<int>>" the bracket contents "string,
                    // List<int>" split outside nested brackets into two parts, and the element
                    // becomes "List<int>". Any other part count keeps the element type from
                    // GetElementType.
                    string[] mapArguments = StringScanner.SplitOutsideBrackets(Brackets.GetContents(arguments, 0), ',', false);
                    if (mapArguments.Length == 2) {
                        elementType = mapArguments[1].Trim();
                    }
                }
                string elementName, elementArguments, elementRank;
                CollectionTypes.SplitTypeName(elementType, out elementName, out elementArguments, out elementRank);
                string elementCppName = TypeNames.ToCppName(elementName);
                // The element type gets a fresh GenericContext and no iterator, collection or
                // keep-length flags.
                collectionElementType = new ConvertedType(elementName, elementCppName, elementArguments, elementRank, false, false, false, false, new GenericContext(), isDeclaration, false);
            }
        } else if (HasIndexer && !resolvingIndexer && Indexers != null) {
            string returnName, returnArguments, returnRank;
            Indexers[0].GetReturnType(out returnName, out returnArguments, out returnRank);
            string simpleName = CollectionTypes.GetSimpleName(returnName);
            // The guard is raised when the return type's simple name equals this C++ name or ends
            // it after a dot. For example, a type Row whose indexer returns Row builds one nested
            // Row that does not resolve its indexer again.
            resolvingIndexer = CppTypeName == simpleName || TextMatch.EndsWith(CppTypeName, "." + simpleName);
            try {
                string returnCppName = TypeNames.ToCppName(returnName);
                indexerType = new ConvertedType(returnName, returnCppName, returnArguments, returnRank, false, false, false, false, new GenericContext(), isDeclaration, false);
            } finally {
                // Cleared in finally, so an exception while building the nested type cannot leave
                // the shared guard set.
                resolvingIndexer = false;
            }
        }
    }
    /// <summary>
    /// Called with end just past the current expression. If '[' follows, it consumes the index,
    /// appends it to expression, moves end past ']' and returns the type of the indexed value,
    /// setting kind to match. It returns null when nothing is consumed or there is no next type.
    /// </summary>
    private ConvertedType NextIndexedType(ref string code, ref string expression, ref int end, out IndexerKind kind) {
        kind = IndexerKind.None;
        if (IsArray) {
            if (end < code.Length && StringScanner.CharAt(code, end) == '[') {
                int open = code.IndexOf('[', end);
                char next = StringScanner.CharAt(code, open + 1);
                // An index that starts with ']', ',' or '[' is treated as a rank specifier rather
                // than an access and is left alone.
                if (next != ']' && next != ',' && next != '[') {
                    int close, dimensions;
                    close = Brackets.FindClosingArrayBracket(code, open, ArrayDimensions, out dimensions);
                    if (close > -1) {
                        // end moves past the bracket before the dimension check, but the element
                        // type is returned only when the bracket covers all ArrayDimensions.
                        end = close + 1;
                        if (dimensions == ArrayDimensions) {
                            expression = expression + code.Substring(open, 1 + close - open);
                            if (arrayElementType != null) {
                                kind = IndexerKind.ArrayObjectType;
                                return arrayElementType;
                            }
                            return null;
                        }
                    }
                }
            }
        } else if (IsGenericCollection) {
            // A generic collection without a resolved element type cannot be stepped through.
            if (collectionElementType == null) {
                return null;
            }
            if (end < code.Length && StringScanner.CharAt(code, end) == '[') {
                int open = code.IndexOf('[', end);
                int close = Brackets.FindClosing(code, open);
                if (close > -1) {
                    expression = expression + code.Substring(end, 1 + close - end);
                    end = close + 1;
                    kind = IndexerKind.GenericCollectionElement;
                    return collectionElementType;
                }
            }
        } else if (indexerType != null && end < code.Length && StringScanner.CharAt(code, end) == '[') {
            int open = code.IndexOf('[', end);
            if (StringScanner.CharAt(code, open + 1) != ']') {
                int close = Brackets.FindClosing(code, open);
                if (close > -1) {
                    expression = expression + code.Substring(end, 1 + close - end);
                    end = close + 1;
                    kind = IndexerKind.NonGenericTypeWithIndexer;
                    return indexerType;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// start and end delimit, inside code, an expression whose value has this type. The method
    /// rewrites member accesses on it in place, possibly through several index steps. lines,
    /// lineIndex, output and replacementIndex are passed through to member replacement and map
    /// conversion.
    /// </summary>
    public void ConvertMemberAccess(ref string code, string contextName, ref int start, ref int end, string scope, List<string> lines, int lineIndex, ref int replacementIndex, System.Text.StringBuilder output) {
        string name = TypeName;
        string arguments = GenericArguments;
        string rank = ArrayRank;
        ConvertedType current;
        // When the scope and context resolve this type to a concrete generic argument, a fresh
        // ConvertedType for that argument is used instead of this one.
        if (GenericArgumentParser.TryResolve(scope, Context, contextName, ref name, ref arguments, ref rank, true)) {
            string cppName = TypeNames.ToCppName(name);
            current = new ConvertedType(name, cppName, arguments, rank, false, false, false, false, new GenericContext(), false, false);
        } else {
            current = this;
        }
        bool parenthesized = CollectionTypes.IsParenthesized(code, start, end);
        // The range is widened to include the parentheses for the conversion. The finally block
        // narrows it back on every exit, including the early returns.
        if (parenthesized) {
            end = end + 1;
            start = start - 1;
        }
        try {
            string expression = code.Substring(start, end - start);
            int innerStart, innerEnd;
            // An inner expression is converted first, by recursion. Afterwards the outer
            // expression is searched again from start; if it no longer begins there, start and end
            // move to where it was found (if found) and this call stops.
            if (Expressions.TryFindInner(code, start, end, out innerStart, out innerEnd)) {
                if (App.AbortRequested) {
                    return;
                }
                int afterInner = innerEnd + 1;
                ConvertMemberAccess(ref code, "", ref innerStart, ref afterInner, scope, lines, lineIndex, ref replacementIndex, output);
                int position = StringScanner.IndexOfWord(code, expression, start, true);
                if (position != start) {
                    if (position > -1) {
                        start = position;
                        end = start + expression.Length;
                    }
                    return;
                }
            }
            bool first = true;
            // The first pass handles the expression itself. Later passes run only while the
            // current type can be indexed, and they move to the element type through
            // NextIndexedType, ending when no further index follows.
            while (first || (current.IsGenericCollection || (current.indexerType != null || current.IsArray))) {
                IndexerKind kind;
                if (first) {
                    first = false;
                } else {
                    current = current.NextIndexedType(ref code, ref expression, ref end, out kind);
                    if (current == null) {
                        break;
                    }
                }
                // The reference is adjusted on every pass before any member is examined.
                current.expressionAdjuster.AdjustReference(ref code, ref start, ref end);
                int open, close;
                string range;
                int rangeIndex;
                string from, to, size;
                // A vector array indexed with a range becomes a vector copy. Example: "a[1..3]"
                // gives range "1..3" with ".." at 1, from "1" and to "a.cbegin() + 3", so it
                // becomes "std::vector" plus the element arguments plus "(a.cbegin() + 1,
                // a.cbegin() + 3)". A range with '^' is left alone.
                if (current.isVectorArray) {
                    if (end < code.Length && StringScanner.CharAt(code, end) == '[') {
                        open = code.IndexOf('[', end);
                        close = Brackets.FindClosing(code, open);
                        if (close > -1) {
                            range = code.Substring(open + 1, close - open - 1).Trim();
                            rangeIndex = StringScanner.IndexOutsideBrackets(range, "..", 0, false, true);
                            if (rangeIndex > -1 && StringScanner.IndexOutsideBrackets(range, '^', 0) == -1) {
                                // An open start ("a[..3]") or "0" emits a.cbegin() without an
                                // offset; an open end ("a[1..]") uses a.cend().
                                if (rangeIndex == 0) {
                                    from = "0";
                                } else {
                                    from = range.Substring(0, rangeIndex).Trim();
                                }
                                if (rangeIndex == range.Length - "..".Length) {
                                    to = expression + ".cend()";
                                } else {
                                    to = expression + ".cbegin() + " + range.Substring(rangeIndex + "..".Length);
                                }
                                if (from == "0") {
                                    code = StringScanner.ReplaceRange(code, start, 1 + close - start, "std::vector" + current.CppGenericArguments + "(" + expression + ".cbegin(), " + to + ")");
                                } else {
                                    code = StringScanner.ReplaceRange(code, start, 1 + close - start, "std::vector" + current.CppGenericArguments + "(" + expression + ".cbegin() + " + from + ", " + to + ")");
                                }
                                return;
                            }
                        }
                    }
                } else if (current.IsArray) {
                    // At the end of the code or before another '[', the loop goes on to the while
                    // condition so the next pass can index into the element type.
                    if (end >= code.Length || StringScanner.CharAt(code, end) == '[') {
                        continue;
                    }
                    // After ".Length" is replaced by the size expression, the expression is
                    // searched again from the start of code to restore start and end.
                    if (!current.keepArrayLength && end < code.Length + 1 && StringScanner.MatchesAt(code, end, ".Length", false, true, true)) {
                        size = TypeNameConverter.GetSizeExpression(expression);
                        code = StringScanner.ReplaceRange(code, start, end + ".Length".Length - start, size);
                        start = StringScanner.IndexOfWord(code, expression, 0, true);
                        end = start + expression.Length;
                    }
                    if (end >= code.Length + 1) {
                        break;
                    }
                    // GetLength and GetUpperBound are not rewritten; only a note is recorded and
                    // the access stops. GetLowerBound likewise only adds its own note.
                    if (StringScanner.MatchesAt(code, end, ".GetLength", false, true, true) || StringScanner.MatchesAt(code, end, ".GetUpperBound", false, true, true)) {
                        Notes.Add(NoteKind.ArrayUpperBound);
                        return;
                    }
                    if (!StringScanner.MatchesAt(code, end, ".GetLowerBound", false, true, true)) {
                        break;
                    }
                    Notes.Add(NoteKind.ArrayLowerBound);
                    return;
                }
                MemberReplacement replacement;
                // Member replacement runs only when replacementIndex is not negative. A successful
                // replacement ends the whole conversion.
                if (current.memberReplacements != null && replacementIndex > -1 && MemberReplacements.Apply(ref code, current.memberReplacements, expression, ref start, ref end, lines, ref replacementIndex, output, out replacement)) {
                    return;
                }
                if (!current.isValueType) {
                    MemberConverter.RenameMembers(ref code, current.renamedMembers, expression, ref start, ref end);
                }
                // The nullable and enum adjustments run before, and independently of, the single
                // converter chosen below.
                if (current.isNullable) {
                    ConvertNullableAccess(ref code, expression, current.CppGenericArguments, current.nullableValueType, ref start, ref end);
                }
                if (current.IsEnum) {
                    FixEnumZeroComparison(ref code, current.CppTypeName, ref start, ref end);
                }
                // Exactly one converter runs, picked in this order. For example, isDisposable is
                // tested before isException, so a type with both flags gets the disposable
                // conversion.
                if (current.isString) {
                    MemberConverter.ConvertStringMembers(ref code, expression, ref start, ref end);
                } else if (current.isStringBuilder) {
                    MemberConverter.ConvertStringBuilderMembers(ref code, expression, ref start, ref end);
                    HelperClasses.Require(HelperClass.StringBuilderHelper);
                } else if (current.isObject) {
                    MemberConverter.ConvertObjectMembers(ref code, expression, ref start, ref end);
                } else if (current.isTypeInfo) {
                    MemberConverter.ConvertTypeInfoMembers(ref code, ref start, ref end);
                } else if (current.isDisposable) {
                    MemberConverter.ConvertDisposableMembers(ref code, expression, ref start, ref end);
                } else if (current.isException) {
                    MemberConverter.ConvertExceptionMembers(ref code, expression, ref start, ref end);
                } else if (current.isMap) {
                    MemberConverter.ConvertMapMembers(ref code, expression, current.CppGenericArguments, lines, lineIndex, output, ref start, ref end);
                } else if (current.isVectorArray) {
                    MemberConverter.ConvertArrayVectorMembers(ref code, expression, ref start, ref end);
                } else if (current.isVector) {
                    MemberConverter.ConvertVectorMembers(ref code, expression, ref start, ref end);
                    // After vector members are converted, a following ".push_back(" with exactly
                    // one argument has that argument adjusted for the element type. The collection
                    // element type is preferred; otherwise the indexer type is used.
                    if (end < code.Length && StringScanner.MatchesAt(code, end, ".push_back(", false, true, true)) {
                        int argumentOpen = code.IndexOf('(', end);
                        int argumentClose = Brackets.FindClosing(code, argumentOpen);
                        if (argumentClose > -1) {
                            string argument = Brackets.GetContents(code, argumentOpen, argumentClose);
                            if (argument.Length > 0 && StringScanner.SplitOutsideBrackets(argument, ',', false).Length == 1) {
                                if (current.collectionElementType != null) {
                                    string elementArgument = argument;
                                    if (elementArgument.Length > 0 && current.collectionElementType.expressionAdjuster.AdjustArgument(ref elementArgument, false)) {
                                        code = StringScanner.ReplaceRange(code, argumentOpen + 1, argumentClose - argumentOpen - 1, elementArgument);
                                    }
                                } else if (current.indexerType != null) {
                                    string indexerArgument = argument;
                                    if (indexerArgument.Length > 0 && current.indexerType.expressionAdjuster.AdjustArgument(ref indexerArgument, false)) {
                                        code = StringScanner.ReplaceRange(code, argumentOpen + 1, argumentClose - argumentOpen - 1, indexerArgument);
                                    }
                                }
                            }
                        }
                    }
                } else if (current.isList) {
                    MemberConverter.ConvertListMembers(ref code, expression, ref start, ref end);
                } else if (current.isDeque) {
                    MemberConverter.ConvertDequeMembers(ref code, expression, ref start, ref end);
                } else if (current.isStack) {
                    MemberConverter.ConvertStackMembers(ref code, expression, ref start, ref end);
                } else if (current.isSet) {
                    MemberConverter.ConvertSetMembers(ref code, expression, ref start, ref end);
                } else if (current.isUnorderedSet) {
                    MemberConverter.ConvertUnorderedSetMembers(ref code, expression, ref start, ref end);
                } else if (current.IsIteratorType) {
                    // The state is passed by ref on the current object, so it belongs to the type
                    // being stepped through, not necessarily to this one.
                    MemberConverter.ConvertIteratorMembers(ref code, expression, current.collectionKind, ref current.iteratorState, ref start, ref end, current.isIterator);
                } else if (current.isComplex) {
                    MemberConverter.ConvertComplexMembers(ref code, expression, ref start, ref end);
                } else if (current.isTuple) {
                    MemberConverter.ConvertTupleMembers(ref code, expression, ref start, ref end);
                }
            }
        } finally {
            if (parenthesized) {
                start = start + 1;
                end = end - 1;
            }
        }
    }
    /// <summary>
    /// Inserts a cast before a literal 0 compared with or assigned to an enum value. Example with
    /// enumName Color: "c==0" becomes "c==(Color)0" and "c=0" becomes "c=(Color)0". The insertion
    /// lies after end, so start and end stay valid.
    /// </summary>
    private static void FixEnumZeroComparison(ref string code, string enumName, ref int start, ref int end) {
        if (end < code.Length) {
            char next = StringScanner.CharAt(code, end);
            if (next == '!' || next == '=') {
                bool isEqual = StringScanner.MatchesAt(code, end, "==", true, true, true);
                bool isNotEqual = !isEqual && StringScanner.MatchesAt(code, end, "!=", true, true, true);
                int operatorIndex = code.IndexOf(next, end);
                // For "==" or "!=" the 0 must sit right after the two-character operator. A single
                // '=' followed directly by 0 is handled as an assignment.
                if (isEqual | isNotEqual) {
                    if (StringScanner.CharAt(code, operatorIndex + 2) == '0') {
                        int zeroIndex = code.IndexOf('0', operatorIndex + 2);
                        string cast = "(" + enumName + ")";
                        code = code.Insert(zeroIndex, cast);
                    }
                } else if (next == '=' && StringScanner.CharAt(code, operatorIndex + 1) == '0') {
                    int zeroIndex = code.IndexOf('0', operatorIndex + 1);
                    string cast = "(" + enumName + ")";
                    code = code.Insert(zeroIndex, cast);
                }
            }
        }
    }
    /// <summary>
    /// Converts nullable members and puts a space after '=' before the null-option keyword. With
    /// UseValueOr it also converts value access. It then appends ".value()" when an arithmetic or
    /// bitwise operator follows or precedes the expression; logical "||" and "&amp;&amp;" are
    /// excluded.
    /// </summary>
    private static void ConvertNullableAccess(ref string code, string expression, string genericArguments, string valueType, ref int start, ref int end) {
        CollectionTypes.ConvertNullableMembers(ref code, expression);
        code = StringScanner.ReplaceAll(code, "=" + CppKeywords.NullOpt, "= " + CppKeywords.NullOpt, true, false, true);
        if (Options.Nullable.UseValueOr) {
            MemberConverter.ConvertNullableValue(ref code, expression, valueType, ref start, ref end);
        }
        // The operator after the expression is checked first, and each insertion here returns at
        // once, so ".value()" is added at most once.
        switch (StringScanner.CharAt(code, end)) {
        case '%':
        case '*':
        case '+':
        case '-':
        case '/':
        case '^':
            code = code.Insert(end, ".value()");
            return;
        case '|':
            if (!StringScanner.MatchesAt(code, end, "||", true, false, true)) {
                code = code.Insert(end, ".value()");
                return;
            }
            break;
        case '&':
            if (!StringScanner.MatchesAt(code, end, "&&", true, false, true)) {
                code = code.Insert(end, ".value()");
                return;
            }
            break;
        }
        // The operator before the expression is checked next. For a single '&', ".value()" is
        // added only when the nearest '&' before start has some character other than '>' before
        // it.
        char previous = StringScanner.CharBefore(code, start - 1);
        switch (previous) {
        case '%':
        case '*':
        case '+':
        case '-':
        case '/':
        case '^':
            code = code.Insert(end, ".value()");
            break;
        case '|':
            if (!StringScanner.MatchesBefore(code, start - 1, "||", true, false, true)) {
                code = code.Insert(end, ".value()");
            }
            break;
        case '&':
            if (!StringScanner.MatchesBefore(code, start - 1, "&&", true, false, true)) {
                int ampersand = code.LastIndexOf('&', start - 1);
                if (ampersand > 0 && StringScanner.CharBefore(code, ampersand - 1) != '>') {
                    code = code.Insert(end, ".value()");
                }
            }
            break;
        }
    }
}
