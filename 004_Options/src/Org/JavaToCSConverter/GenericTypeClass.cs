/*
 * Models one source type, given as a name, a generic-argument part and an array part, and rewrites
 * expressions that use a variable of that type into Python-style text built from len(), copy(),
 * lambda, None and self. The constructor classifies the type once through an ordered chain of
 * checks, setting flags for primitives, enums, nullables, strings, delegates, structs, indexers
 * and known collection kinds. It then builds child instances for the array element, the first
 * generic argument or the first indexer's return type. TranslateUsages starts from this type or a
 * resolved member type and follows each indexing or get call on the line into the child for the
 * accessed value, applying the matching translators at each step. The ref start and end positions
 * bound the variable text in the line and are kept in step with every rewrite.
 */
using System;
using System.Collections.Generic;

namespace Org.JavaToCSConverter
{
    /// <summary>
    /// Instance fields are all set during construction and only read afterwards, so a single
    /// instance can translate any number of usages of its type.
    /// </summary>
    internal class GenericTypeClass : FileAnalysisBase
    {
        #region Properties

        /// <summary>
        /// Built from the three raw parts; it rewrites this type's own usages, and when this
        /// instance is a list's element type it also translates values appended to or inserted into
        /// that list.
        /// </summary>
        private readonly TypeTranslator typeTranslator;
        /// <summary>
        /// Set only when a delegate declaration was found; TranslateUsages then tries the delegate
        /// assignment rewrite, and TryGetDelegateDeclaration returns one of the two declarations
        /// below.
        /// </summary>
        private readonly bool isDelegateType;
        /// <summary>
        /// Delegate declared in the converted program, looked up by raw name only when neither
        /// extended name exists.
        /// </summary>
        private readonly DelegateDeclaration delegateDeclaration;
        /// <summary>
        /// Delegate looked up by the extended type name or, failing that, the extended struct name;
        /// TryGetDelegateDeclaration prefers the program declaration over this one.
        /// </summary>
        private readonly DelegateDeclaration dotNetDelegateDeclaration;
        /// <summary>
        /// True for numeric and other primitive names; primitives never reach delegate, indexer or
        /// element-type analysis.
        /// </summary>
        private readonly bool isPrimitiveType;
        /// <summary>
        /// Set when the extended name is System.Nullable; such types skip CreateElementTypes.
        /// </summary>
        private readonly bool isNullable;
        /// <summary>
        /// True when the nullable's first generic argument is a numeric or other primitive name.
        /// </summary>
        private readonly bool isNullablePrimitive;
        /// <summary>
        /// True when that first generic argument is instead a known struct name.
        /// </summary>
        private readonly bool isNullableStruct;
        private readonly bool usesObjectType;
        /// <summary>
        /// Set for System.String; string usages get string-method translation and count as
        /// indexable in CanBeIndexed.
        /// </summary>
        private readonly bool usesStringType;
        /// <summary>
        /// For a plain type numeric implies primitive; for a nullable it describes the underlying
        /// argument instead.
        /// </summary>
        private readonly bool isNumericType;
        /// <summary>
        /// True unless the type is a string, a primitive or an enum; it gates the ObjectMethods
        /// translation in TranslateUsages.
        /// </summary>
        private readonly bool translatesObjectMethods;
        /// <summary>
        /// A type with a declaration skips the per-indexer access translation in TranslateUsages.
        /// </summary>
        private readonly bool hasTypeDeclaration;
        /// <summary>
        /// Set by AnalyzeCollectionType for any of the five dictionary kinds; it selects
        /// dictionary-method translation, with the concurrent and hashtable flags passed along to
        /// choose variants.
        /// </summary>
        private bool usesAnyDictionary;
        private bool usesGenericHashtable;
        private bool usesGenericDictionary;
        private bool usesGenericIDictionary;
        private bool usesGenericConcurrentDictionary;
        private bool usesGenericSortedDictionary;
        /// <summary>
        /// Set for List, IList and ArrayList in short or full form; it enables list-method
        /// translation and the value rewriting for append and insert.
        /// </summary>
        private bool usesGenericList;
        /// <summary>
        /// Selects plain collection-method translation, the last choice in the priority chain.
        /// </summary>
        private bool usesGenericICollection;
        private bool usesCollectionType;
        /// <summary>
        /// Selects enumerable-method translation, checked after the list flag and before the
        /// dictionary flag.
        /// </summary>
        private bool usesIEnumerable;
        /// <summary>
        /// Child for the same name and generic part without the array part; GetNextAccessedType
        /// returns it once an index covers the array's stored rank.
        /// </summary>
        private GenericTypeClass arrayElementType;
        /// <summary>
        /// Child for the first generic argument of a generic collection, returned for an index or
        /// get call on the collection.
        /// </summary>
        private GenericTypeClass elementType;
        /// <summary>
        /// Child for the return type of the first indexer, built only for types without a generic
        /// part.
        /// </summary>
        private GenericTypeClass indexerReturnType;
        /// <summary>
        /// Copied from fromGlobalFunctionResult, which is also passed on to every child instance.
        /// </summary>
        public readonly bool IsNestedGeneric;
        /// <summary>
        /// True only for .NET struct declarations with a resolved extended struct name or, without
        /// such a declaration, for names the program lists as structs; primitives, immutable types
        /// and enums are never structs here, and structs skip delegate lookup.
        /// </summary>
        public readonly bool IsStructType;
        /// <summary>
        /// Set only for the three enumerator names, matched as exact strings.
        /// </summary>
        public readonly bool IsIEnumeratorType;
        /// <summary>
        /// Static, so shared by every instance; while true, a child being built for an indexer
        /// return type does not build its own indexer return type, which stops endless construction
        /// when an indexer returns its own type.
        /// </summary>
        private static bool creatingIndexerReturnType;

        /// <summary>
        /// True for list and dictionary kinds only; ICollection, Collection and IEnumerable leave
        /// it false. When true it also blocks per-indexer access translation in TranslateUsages.
        /// </summary>
        public bool IsIndexedCollection { get; private set; }

        private readonly string PythonDefaultValue = "";
        /// <summary>
        /// Collects the overloads of every analyzed name that is not a known collection, including
        /// base types and interfaces; it is initialized here and only appended to, so it is never
        /// null.
        /// </summary>
        private readonly List<OperatorOverload> operatorOverloads = new List<OperatorOverload>();
        #endregion
        /// <summary>
        /// Runs a fixed sequence: store the generic and array parts, resolve declarations and
        /// extended names, classify the type through an else-if chain where the first match wins,
        /// decide struct, delegate and indexer status, then build one kind of child. Arrays return
        /// right after building their element child, so they never get an element type or an
        /// indexer return type.
        /// </summary>
        public GenericTypeClass(string lineOfCode, string previousLineOfCode, string previousLineFileWithoutComments, FileParserBase _hiddenFile, bool fromGlobalFunctionResult)
        {
            hiddenFile = _hiddenFile;
            // An empty generic part leaves the generic fields untouched and sends
            // CreateElementTypes to its indexer branch instead.
            if (previousLineOfCode.Length > 0)
            {
                previousLineOfCodeExcludingParensAndBrackets = previousLineOfCode;
                genericParameterCount = GenericsHelper.CountGenericParameters(previousLineOfCodeExcludingParensAndBrackets);
            }
            // A non-empty array part marks the type as an array; the value found from the first
            // '[' of the trimmed part is later matched against index dimensions in
            // GetNextAccessedType and passed as the rank to TranslateArrayMethods.
            if (previousLineFileWithoutComments.Length > 0)
            {
                hasArrayPartOfGenericRaw = true;
                string previousLineFileWithoutCommentsTrim = previousLineFileWithoutComments;
                TextFunctions.TrimStartAndEnd(ref previousLineFileWithoutCommentsTrim);
                previousLineFileWithoutCommentsAfterArrayPartOfGenericRaw = previousLineFileWithoutCommentsTrim;
                arrayPartOfGenericRawIndex = UtilityFunctions.GetIndexOfOpenParenOrBracket(previousLineFileWithoutCommentsAfterArrayPartOfGenericRaw, '[');
            }
            nameRaw = lineOfCode;
            // Both extended names come back as strings that may be empty, and later branches test
            // them by length.
            AnalyzeGenericTypes(fromGlobalFunctionResult, out ClassDeclaration classDeclaration, out TypeDeclaration typeDeclaration, out string extendedType, out string extendedStructType);

            TypeReference baseType;
            // Only program classes carry a base type; for other types AnalyzeBaseTypes receives
            // null and goes straight to interfaces or .NET base types.
            if (classDeclaration != null)
            {
                baseType = classDeclaration.BaseType;
            }
            else
            {
                baseType = null;
            }
            IsNestedGeneric = fromGlobalFunctionResult;
            hasTypeDeclaration = typeDeclaration != null;
            typeTranslator = new TypeTranslator(nameRaw, previousLineOfCodeExcludingParensAndBrackets, previousLineFileWithoutCommentsAfterArrayPartOfGenericRaw);

            // Ordered chain: numeric before primitive, then enum from either declaration,
            // enumerator names, nullable, object and string; only a type matching none of these is
            // analyzed as a collection.
            if (PrimitiveTypes.IsNumericType(nameRaw))
            {
                isNumericType = true;
                isPrimitiveType = true;
            }
            else if (PrimitiveTypes.IsPrimitiveType(nameRaw))
            {
                isPrimitiveType = true;
            }
            else if (typeDeclaration != null && typeDeclaration.Kind == TypeKind.EnumType)
            {
                isEnumType = true;
            }
            else if (classDeclaration != null && classDeclaration.Kind == TypeKind.EnumType)
            {
                isEnumType = true;
            }
            else if (nameRaw == "IEnumerator" || nameRaw == "System.Collections.Generic.IEnumerator" || nameRaw == "System.Collections.IEnumerator")
            {
                IsIEnumeratorType = true;
            }
            else if (extendedType.Length > 0 && extendedType == "System.Nullable")
            {
                isNullable = true;
                // The underlying type is the first generic argument; with no generic part none of
                // the nullable subflags is set.
                if (previousLineOfCodeExcludingParensAndBrackets.Length > 0)
                {
                    string underlyingType = GenericsHelper.GetFirstGenericArgument(previousLineOfCodeExcludingParensAndBrackets);
                    isNumericType = PrimitiveTypes.IsNumericType(underlyingType);
                    if (isNumericType)
                    {
                        isNullablePrimitive = true;
                    }
                    else if (PrimitiveTypes.IsPrimitiveType(underlyingType))
                    {
                        isNullablePrimitive = true;
                    }
                    else if (UnresolvedTypeNames.IsStructName(underlyingType))
                    {
                        isNullableStruct = true;
                    }
                }
            }
            else if (extendedType == "System.Object")
            {
                usesObjectType = true;
            }
            else if (extendedType == "System.String")
            {
                usesStringType = true;
            }
            else
            {
                // The raw name is checked first; base types and interfaces are walked only when
                // there is no extended name, so a type with an extended name is classified by its
                // raw name alone.
                AnalyzeCollectionType(nameRaw, genericParameterCount);

                if (extendedType.Length == 0)
                {
                    AnalyzeBaseTypes(baseType, nameRaw, genericParameterCount, classDeclaration != null);
                }
            }

            // Numeric types are covered here too, since they are also marked primitive.
            if (!usesStringType && !isPrimitiveType && !isEnumType)
            {
                translatesObjectMethods = true;
            }

            if (isNumericType || isPrimitiveType || PrimitiveTypes.IsImmutableType(nameRaw))
            {
                IsStructType = false;
            }
            else if (isEnumType)
            {
                IsStructType = false;
            }
            else
            {
                // A .NET struct declaration counts as a struct only when an extended struct name
                // was resolved; without that declaration, the program's own struct list decides by
                // raw name.
                if (typeDeclaration != null && typeDeclaration.Kind == TypeKind.DotNetStructType)
                {
                    if (extendedStructType.Length > 0)
                    {
                        IsStructType = true;
                    }
                    else
                    {
                        IsStructType = false;
                    }
                }
                else if (ProgramTypes.Instance.IsStruct(nameRaw))
                {
                    IsStructType = true;
                }

                // Delegate lookup uses the same priority as the indexer lookup below: extended
                // type name, then extended struct name, then the program's own declarations.
                if (!IsStructType)
                {
                    if (extendedType.Length > 0)
                    {
                        dotNetDelegateDeclaration = DotNetTypes.Instance.GetDelegate(extendedType, genericParameterCount);
                        isDelegateType = dotNetDelegateDeclaration != null;
                    }
                    else if (extendedStructType.Length > 0)
                    {
                        dotNetDelegateDeclaration = DotNetTypes.Instance.GetStructDelegate(extendedStructType, genericParameterCount);
                        isDelegateType = dotNetDelegateDeclaration != null;
                    }
                    else
                    {
                        delegateDeclaration = ProgramTypes.Instance.GetDelegate(nameRaw, genericParameterCount);
                        isDelegateType = delegateDeclaration != null;
                    }
                }

                // Delegates skip indexer lookup, so hasIndexer stays false for them; otherwise
                // indexers come from .NET, the program class or the unresolved-name table, in that
                // order.
                if (!isDelegateType)
                {
                    if (extendedType.Length > 0)
                    {
                        indexers = DotNetTypes.Instance.GetIndexers(extendedType, genericParameterCount);
                    }
                    else if (extendedStructType.Length > 0)
                    {
                        indexers = DotNetTypes.Instance.GetStructIndexers(extendedStructType, genericParameterCount);
                    }
                    else if (classDeclaration != null)
                    {
                        indexers = ProgramTypes.Instance.GetIndexers(classDeclaration.Name, genericParameterCount);
                    }
                    else
                    {
                        indexers = UnresolvedTypeNames.GetIndexers(nameRaw, genericParameterCount);
                    }
                    // An empty indexer list counts as having no indexer.
                    hasIndexer = indexers != null && indexers.Count > 0;
                }
            }

            // Example: an int array yields a child for int with the same generic part and no array
            // part; that child fails this check, so the recursion stops after one level.
            if (previousLineFileWithoutCommentsAfterArrayPartOfGenericRaw.Length > 0)
            {
                arrayElementType = new GenericTypeClass(nameRaw, previousLineOfCode, "", hiddenFile, fromGlobalFunctionResult);
                return;
            }

            // Nullables, delegates, enums, strings and primitives get no element-type or
            // indexer-return child.
            if (!isPrimitiveType && !usesStringType && !isDelegateType && !isEnumType && !isNullable)
            {
                CreateElementTypes(fromGlobalFunctionResult);
            }
        }
        /// <summary>
        /// A generic collection also counts, because CreateElementTypes sets hasIndexer for it.
        /// </summary>
        public bool CanBeIndexed
        {
            get
            {
                return usesStringType || hasArrayPartOfGenericRaw || hasIndexer;
            }
        }
        /// <summary>
        /// Returns false as soon as any collected overload is an increment operator, and true
        /// otherwise, including when no overloads were collected.
        /// </summary>
        public bool IndicatesIncrementOperator
        {
            get
            {
                if (operatorOverloads != null)
                {
                    foreach (OperatorOverload method in operatorOverloads)
                    {
                        if (method.Operation == OperationType.OpIncrement)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Same test as IndicatesIncrementOperator, applied to decrement overloads.
        /// </summary>
        public bool IndicatesDecrementOperator
        {
            get
            {
                if (operatorOverloads != null)
                {
                    foreach (OperatorOverload method in operatorOverloads)
                    {
                        if (method.Operation == OperationType.OpDecrement)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Gives the program delegate when both declarations are present; for a non-delegate it
        /// returns false with a null declaration.
        /// </summary>
        public bool TryGetDelegateDeclaration(out DelegateDeclaration declaration)
        {
            if (isDelegateType)
            {
                if (delegateDeclaration != null)
                {
                    declaration = delegateDeclaration;
                    return true;
                }
                if (dotNetDelegateDeclaration != null)
                {
                    declaration = dotNetDelegateDeclaration;
                    return true;
                }
                declaration = null;
                return false;
            }
            declaration = null;
            return false;
        }
        /// <summary>
        /// Walks the ancestry of a type and feeds each ancestor and interface name to
        /// AnalyzeCollectionType, so a class that derives from a dictionary or implements IList
        /// gets the same flags as the collection itself. Program base classes are followed
        /// recursively with isProgramClass set, while .NET base types are taken one level from
        /// DotNetTypes.
        /// </summary>
        private void AnalyzeBaseTypes(TypeReference baseType, string typeName, int typeGenericParameterCount, bool isProgramClass)
        {
            if (baseType != null)
            {
                string baseTypeName = baseType.FullName;
                AnalyzeCollectionType(baseTypeName, baseType.GenericParameterCount);
                // System types are classified by name alone, so their ancestry is not looked up.
                if (!StringFunctions.StartsWithOrdinal(baseTypeName, "System."))
                {
                    ClassDeclaration baseClass;
                    if (ProgramTypes.Instance.TryGetClass(baseType.FullName, baseType.GenericParameterCount, out baseClass))
                    {
                        HashSet<TypeReference> baseInterfaces = new HashSet<TypeReference>();
                        // Every interface of the base class, inherited ones included, is analyzed
                        // before recursing on that class's own base.
                        ProgramTypes.Instance.CollectAllInterfaces(baseClass.Name, baseClass.GenericParameterCount, baseInterfaces);
                        foreach (TypeReference baseInterface in baseInterfaces)
                        {
                            AnalyzeCollectionType(baseInterface.FullName, baseInterface.GenericParameterCount);
                        }
                        // Checked before each recursive step, so a cancelled run stops climbing
                        // the hierarchy.
                        if (App.IsCancelled)
                        {
                            return;
                        }
                        // Recursion ends at a base class with no base type; that last call still
                        // analyzes the base class's direct interfaces because isProgramClass is
                        // true.
                        AnalyzeBaseTypes(baseClass.BaseType, baseClass.Name, baseClass.GenericParameterCount, true);
                    }
                    else
                    {
                        // A base type not found among program classes is treated as a .NET type,
                        // and its .NET base types are analyzed without further recursion.
                        HashSet<DotNetTypeReference> dotNetBaseTypes = DotNetTypes.Instance.GetBaseTypes(baseType.FullName, baseType.GenericParameterCount);
                        if (dotNetBaseTypes != null)
                        {
                            foreach (DotNetTypeReference dotNetBaseType in dotNetBaseTypes)
                            {
                                AnalyzeCollectionType(dotNetBaseType.Name, dotNetBaseType.GenericParameterCount);
                            }
                        }
                    }
                }
            }

            // For a program class, its direct interfaces are analyzed, plus the .NET base types of
            // each interface outside System.
            if (isProgramClass)
            {
                HashSet<TypeReference> interfaces = new HashSet<TypeReference>();
                ProgramTypes.Instance.CollectInterfaces(typeName, typeGenericParameterCount, interfaces);
                foreach (TypeReference implementedInterface in interfaces)
                {
                    string interfaceName = implementedInterface.FullName;
                    AnalyzeCollectionType(interfaceName, implementedInterface.GenericParameterCount);
                    if (!StringFunctions.StartsWithOrdinal(interfaceName, "System."))
                    {
                        HashSet<DotNetTypeReference> interfaceBaseTypes = DotNetTypes.Instance.GetBaseTypes(interfaceName, implementedInterface.GenericParameterCount);
                        if (interfaceBaseTypes != null)
                        {
                            foreach (DotNetTypeReference interfaceBaseType in interfaceBaseTypes)
                            {
                                AnalyzeCollectionType(interfaceBaseType.Name, interfaceBaseType.GenericParameterCount);
                            }
                        }
                    }
                }
            }
            else if (!StringFunctions.StartsWithOrdinal(typeName, "System."))
            {
                HashSet<DotNetTypeReference> typeBaseTypes = DotNetTypes.Instance.GetBaseTypes(typeName, typeGenericParameterCount);
                if (typeBaseTypes != null)
                {
                    foreach (DotNetTypeReference typeBaseType in typeBaseTypes)
                    {
                        AnalyzeCollectionType(typeBaseType.Name, typeBaseType.GenericParameterCount);
                    }
                }
            }
        }
        /// <summary>
        /// Matches exact short or fully qualified names only, and flags are only ever set to true,
        /// so repeated calls from AnalyzeBaseTypes add up. Example: Dictionary sets
        /// usesGenericDictionary, usesAnyDictionary and IsIndexedCollection, while ICollection sets
        /// only its own flag.
        /// </summary>
        private void AnalyzeCollectionType(string typeName, int typeGenericParameterCount)
        {
            switch (typeName)
            {
                case "List":
                case "System.Collections.Generic.List":
                case "IList":
                case "System.Collections.Generic.IList":
                case "ArrayList":
                case "System.Collections.ArrayList":
                    usesGenericList = true;
                    IsIndexedCollection = true;
                    return;
                case "Hashtable":
                case "System.Collections.Hashtable":
                    usesGenericHashtable = true;
                    usesAnyDictionary = true;
                    IsIndexedCollection = true;
                    return;
                case "Dictionary":
                case "System.Collections.Generic.Dictionary":
                    usesGenericDictionary = true;
                    usesAnyDictionary = true;
                    IsIndexedCollection = true;
                    return;
                case "IDictionary":
                case "System.Collections.Generic.IDictionary":
                    usesGenericIDictionary = true;
                    usesAnyDictionary = true;
                    IsIndexedCollection = true;
                    return;
                case "ConcurrentDictionary":
                case "System.Collections.Concurrent.ConcurrentDictionary":
                    usesGenericConcurrentDictionary = true;
                    usesAnyDictionary = true;
                    IsIndexedCollection = true;
                    return;
                case "SortedDictionary":
                case "System.Collections.Generic.SortedDictionary":
                    usesGenericSortedDictionary = true;
                    usesAnyDictionary = true;
                    IsIndexedCollection = true;
                    return;
                case "ICollection":
                case "System.Collections.Generic.ICollection":
                    usesGenericICollection = true;
                    return;
                case "Collection":
                case "System.Collections.ObjectModel.Collection":
                    usesCollectionType = true;
                    return;
                case "IEnumerable":
                case "System.Collections.Generic.IEnumerable":
                case "System.Collections.IEnumerable":
                    usesIEnumerable = true;
                    return;
                // Every other name is looked up for operator overloads, so the type's own
                // overloads and those of its non-collection ancestors end up in one list.
                default:
                    List<OperatorOverload> overloads = ProgramTypes.Instance.GetOperatorOverloads(typeName, typeGenericParameterCount, out _);
                    if (overloads != null)
                    {
                        operatorOverloads.AddRange(overloads);
                    }
                    return;
            }
        }
        /// <summary>
        /// False when there is no element type, as for arrays and for types whose name is not a
        /// generic collection.
        /// </summary>
        public bool ElementTypeHasIndexer
        {
            get
            {
                return elementType != null && elementType.hasIndexer;
            }
        }
        public bool ElementTypeIsEnum
        {
            get
            {
                return elementType != null && elementType.isEnumType;
            }
        }
        /// <summary>
        /// Reports one level of indexer return type, or two when nested is true and that child has
        /// its own indexer return type; the array part is always empty, and false with empty
        /// strings means there is no indexer return type.
        /// </summary>
        public override bool GetIndexerReturnType(bool nested, out string typeName, out string genericPart, out string arrayPart)
        {
            if (indexerReturnType != null)
            {
                if (nested && indexerReturnType.indexerReturnType != null)
                {
                    typeName = indexerReturnType.indexerReturnType.nameRaw;
                    genericPart = indexerReturnType.indexerReturnType.previousLineOfCodeExcludingParensAndBrackets;
                    arrayPart = "";
                }
                else
                {
                    typeName = indexerReturnType.nameRaw;
                    genericPart = indexerReturnType.previousLineOfCodeExcludingParensAndBrackets;
                    arrayPart = "";
                }
                return true;
            }
            typeName = "";
            genericPart = "";
            arrayPart = "";
            return false;
        }
        /// <summary>
        /// Takes one of two exclusive routes by whether a generic part exists: a generic collection
        /// gets an element type from its first generic argument, and a type with no generic part
        /// but with indexers gets the first indexer's return type. A generic part on a name that is
        /// not a generic collection builds nothing.
        /// </summary>
        private void CreateElementTypes(bool fromGlobalFunctionResult)
        {
            if (previousLineOfCodeExcludingParensAndBrackets.Length > 0)
            {
                // Decided by the raw name alone; the result is the field that GetNextAccessedType
                // and the TranslateUsages loop test.
                isGenericCollection = TypeNameFunctions.IsGenericCollection(nameRaw);
                if (isGenericCollection)
                {
                    string elementTypeText = GenericsHelper.GetFirstGenericArgument(previousLineOfCodeExcludingParensAndBrackets);
                    // An empty argument, or one containing a parenthesis, is not parsed as a type;
                    // the type then stops counting as a generic collection, so TranslateUsages
                    // will not follow accesses into it.
                    if (elementTypeText.Length == 0)
                    {
                        isGenericCollection = false;
                        return;
                    }
                    if (StringFunctions.ContainsChar(elementTypeText, '('))
                    {
                        isGenericCollection = false;
                        return;
                    }
                    // Marks the collection as indexable even when no indexer declaration was
                    // found.
                    hasIndexer = true;
                    string elementTypeName, elementGenericPart, elementArrayPart;
                    TypeNameFunctions.SplitTypeName(elementTypeText, out elementTypeName, out elementGenericPart, out elementArrayPart);
                    // The element child gets a fresh FileParserBase rather than this instance's
                    // hidden file.
                    elementType = new GenericTypeClass(elementTypeName, elementGenericPart, elementArrayPart, new FileParserBase(), fromGlobalFunctionResult);
                    return;
                }
            }
            else if (hasIndexer && !creatingIndexerReturnType && indexers != null)
            {
                string returnTypeName, returnGenericPart, returnArrayPart;
                // Only the first indexer's return type is used, even when several indexers exist.
                indexers[0].GetReturnType(out returnTypeName, out returnGenericPart, out returnArrayPart);
                string shortName = TypeNameFunctions.GetShortName(returnTypeName);
                // Example: for a type named Node whose indexer returns Tree.Node, the short name
                // is Node, so the flag is set and the Node child built next does not build its own
                // indexer return type.
                creatingIndexerReturnType = nameRaw == shortName || StringFunctions.EndsWithOrdinal(nameRaw, "." + shortName);
                try
                {
                    indexerReturnType = new GenericTypeClass(returnTypeName, returnGenericPart, returnArrayPart, new FileParserBase(), fromGlobalFunctionResult);
                }
                finally
                {
                    creatingIndexerReturnType = false;
                }
            }
        }
        public bool ElementTypeIsIndexedCollection
        {
            get
            {
                return elementType != null && elementType.IsIndexedCollection;
            }
        }
        /// <summary>
        /// Moves end over one access that follows the current expression, appends that access to
        /// accessedText and returns the child type of the accessed value; null ends the chain in
        /// TranslateUsages. Arrays accept a bracket index, generic collections a bracket index or a
        /// get call, and other types with an indexer return type only a get call with arguments.
        /// </summary>
        private GenericTypeClass GetNextAccessedType(ref string line, ref string accessedText, ref int end, out AccessedTypeKind accessedTypeKind)
        {
            accessedTypeKind = AccessedTypeKind.None;
            if (hasArrayPartOfGenericRaw)
            {
                if (end < line.Length && UtilityFunctions.GetNextNonSpaceChar(line, end) == '[')
                {
                    int openBracketIndex = line.IndexOf('[', end);
                    char nextChar = UtilityFunctions.GetNextNonSpaceChar(line, openBracketIndex + 1);
                    // Skips empty rank specifiers such as [] or [,] and a directly nested bracket,
                    // which are not element accesses.
                    if (nextChar != ']' && nextChar != ',' && nextChar != '[')
                    {
                        int closeBracketIndex, dimensions;
                        // Only an index whose counted dimensions equal the stored array value
                        // yields the element child; a different count still moves end past the
                        // brackets but returns null.
                        closeBracketIndex = BracketFunctions.FindClosingArrayBracket(line, openBracketIndex, arrayPartOfGenericRawIndex, out dimensions);
                        if (closeBracketIndex > -1)
                        {
                            end = closeBracketIndex + 1;
                            if (dimensions == arrayPartOfGenericRawIndex)
                            {
                                // Here the appended text starts at the bracket, whereas the other
                                // branches also take any text between end and the access.
                                accessedText = accessedText + line.Substring(openBracketIndex, 1 + closeBracketIndex - openBracketIndex);
                                if (arrayElementType != null)
                                {
                                    accessedTypeKind = AccessedTypeKind.ArrayObjectType;
                                    return arrayElementType;
                                }
                                return null;
                            }
                        }
                    }
                }
            }
            else if (isGenericCollection)
            {
                // A generic collection whose element type was never built has nothing to follow.
                if (elementType == null)
                {
                    return null;
                }
                // Both forms append from end, so any dot or spaces before the access become part
                // of accessedText.
                if (end < line.Length)
                {
                    if (UtilityFunctions.GetNextNonSpaceChar(line, end) == '[')
                    {
                        int openBracketIndex = line.IndexOf('[', end);
                        int closeBracketIndex = BracketFunctions.FindMatchingBracket(line, openBracketIndex);
                        if (closeBracketIndex > -1)
                        {
                            accessedText = accessedText + line.Substring(end, 1 + closeBracketIndex - end);
                            end = closeBracketIndex + 1;
                            accessedTypeKind = AccessedTypeKind.GenericElementType;
                            return elementType;
                        }
                    }
                    else if (UtilityFunctions.NextTextIs(line, end, ".get(", false, true, true))
                    {
                        int openParenIndex = line.IndexOf('(', end);
                        int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                        if (closeParenIndex > -1)
                        {
                            accessedText = accessedText + line.Substring(end, 1 + closeParenIndex - end);
                            end = closeParenIndex + 1;
                            accessedTypeKind = AccessedTypeKind.GenericElementType;
                            return elementType;
                        }
                    }
                }
            }
            else if (indexerReturnType != null && end < line.Length && UtilityFunctions.NextTextIs(line, end, ".get(", false, true, true))
            {
                int openParenIndex = line.IndexOf('(', end);
                // An empty get call is not treated as an indexer access in this branch.
                if (UtilityFunctions.GetNextNonSpaceChar(line, openParenIndex + 1) != ')')
                {
                    int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                    if (closeParenIndex > -1)
                    {
                        accessedText = accessedText + line.Substring(end, 1 + closeParenIndex - end);
                        end = closeParenIndex + 1;
                        accessedTypeKind = AccessedTypeKind.NonGenericTypeWithIndexer;
                        return indexerReturnType;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Rewrites the usage of a variable spanning start to end in line, along with any chain of
        /// indexing or get calls after it, once for each type in the chain. start and end keep
        /// bounding the variable text as the line changes, and replacements with replacementIndex
        /// are passed through to operator translation.
        /// </summary>
        public void TranslateUsages(ref string line, string memberAccess, bool inStaticMethod, ref int start, ref int end, string currentClassName, List<string> replacements, ref int replacementIndex)
        {
            string typeName = nameRaw;
            string genericPart = previousLineOfCodeExcludingParensAndBrackets;
            string arrayPart = previousLineFileWithoutCommentsAfterArrayPartOfGenericRaw;
            GenericTypeClass currentType;
            // Resolution starts from this type's name, generic and array parts and overwrites them
            // with the member's; a fresh instance is built for that member on every call.
            if (GenericsHelper.TryResolveMemberType(currentClassName, hiddenFile, memberAccess, ref typeName, ref genericPart, ref arrayPart, false))
            {
                currentType = new GenericTypeClass(typeName, genericPart, arrayPart, new FileParserBase(), false);
            }
            else
            {
                currentType = this;
            }
            // Example: for (x).Length the span is widened over both parentheses, so member calls
            // are found right after the closing one; the finally block narrows it back.
            bool enclosedInParentheses = TypeNameFunctions.IsEnclosedInParentheses(line, start, end);
            if (enclosedInParentheses)
            {
                end = end + 1;
                start = start - 1;
            }
            try
            {
                // Snapshot of the variable's text, extended by each followed access and used to
                // locate the variable again after rewrites.
                string variableText = line.Substring(start, end - start);
                int innerStart, innerEnd;
                bool firstPass;
                // When the span wraps an inner expression, that part is translated first with no
                // member access; innerEnd is inclusive, hence the plus one for the exclusive end.
                if (CastFunctions.TryGetInnerExpression(line, start, end, out innerStart, out innerEnd))
                {
                    if (App.IsCancelled)
                    {
                        return;
                    }
                    int innerEndExclusive = innerEnd + 1;
                    TranslateUsages(ref line, "", false, ref innerStart, ref innerEndExclusive, currentClassName, replacements, ref replacementIndex);
                    // If translating the inner part moved or removed the variable text, the
                    // positions are re-anchored where it was found and the call ends; an unchanged
                    // position falls through to the main loop.
                    int newStart = UtilityFunctions.FindVariable(line, variableText, start, true);
                    if (newStart != start)
                    {
                        if (newStart > -1)
                        {
                            start = newStart;
                            end = start + variableText.Length;
                        }
                        return;
                    }
                }
                firstPass = true;
                // The first pass translates the starting type itself; later passes run only while
                // the current type can be accessed into, each following one access through
                // GetNextAccessedType, which also extends variableText so later translators see
                // the whole chain, such as list[0] rather than list.
                while (firstPass || (currentType.isGenericCollection || (currentType.indexerReturnType != null || currentType.hasArrayPartOfGenericRaw)))
                {
                    if (firstPass)
                    {
                        firstPass = false;
                    }
                    else
                    {
                        AccessedTypeKind accessedTypeKind;
                        currentType = currentType.GetNextAccessedType(ref line, ref variableText, ref end, out accessedTypeKind);
                        if (currentType == null)
                        {
                            return;
                        }
                    }
                    // Each type in the chain translates its own usage before any member-method
                    // rewriting.
                    currentType.typeTranslator.TranslateUsage(ref line, currentClassName, ref start, ref end);
                    // Arrays get only array-method translation; every other rewrite in this pass
                    // applies to non-arrays.
                    if (currentType.hasArrayPartOfGenericRaw)
                    {
                        TranslateArrayMethods(ref line, variableText, currentType.arrayPartOfGenericRawIndex, ref start, ref end);
                    }
                    else
                    {
                        // Each indexer is tried in turn, only for types without a type declaration
                        // that are not list or dictionary kinds.
                        if (currentType.hasIndexer && currentType.indexers != null && !currentType.hasTypeDeclaration && !currentType.IsIndexedCollection)
                        {
                            foreach (IndexerDeclaration indexer in currentType.indexers)
                            {
                                indexer.TranslateAccess(ref line, variableText, ref start, ref end);
                            }
                        }
                        // A successful delegate assignment rewrite replaces the rest of the line,
                        // so the call returns; a failed one skips the remaining translators for
                        // this pass and continues the loop, which ends unless the delegate type
                        // can be accessed into.
                        if (currentType.isDelegateType)
                        {
                            if (currentType.delegateDeclaration != null || currentType.dotNetDelegateDeclaration != null)
                            {
                                if (!TranslateDelegateAssignment(ref line, start, end, currentType, currentType.nameRaw, currentType.previousLineOfCodeExcludingParensAndBrackets))
                                {
                                    continue;
                                }
                                return;
                            }
                        }
                        // Operator overloads run before object and collection methods on the same
                        // variable text.
                        if (currentType.operatorOverloads.Count > 0)
                        {
                            OperatorOverloadTranslator.TranslateOperators(ref line, variableText, currentType.nameRaw, currentType.operatorOverloads, replacements, ref replacementIndex, ref start, ref end);
                        }
                        if (currentType.translatesObjectMethods)
                        {
                            ObjectMethods.TranslateObjectMethods(ref line, variableText, ref start, ref end);
                        }
                        // At most one of these collection translators runs, in the order string,
                        // list, enumerable, dictionary, ICollection.
                        if (currentType.usesStringType)
                        {
                            CollectionMethods.TranslateStringMethods(ref line, variableText, ref start, ref end);
                        }
                        else if (currentType.usesGenericList)
                        {
                            CollectionMethods.TranslateListMethods(ref line, variableText, ref start, ref end);
                            if (end < line.Length && UtilityFunctions.NextTextIs(line, end, ".append(", false, true, true))
                            {
                                int openParenIndex = line.IndexOf('(', end);
                                int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                                if (closeParenIndex > -1)
                                {
                                    string arguments = BracketFunctions.GetContents(line, openParenIndex, closeParenIndex);
                                    // Only a single-argument append with a known element type is
                                    // rewritten: the argument goes through the element type's
                                    // value translation and replaces the text inside the
                                    // parentheses.
                                    if (arguments.Length > 0 && UtilityFunctions.SplitOutsideBrackets(arguments, ',', false).Length == 1 && currentType.elementType != null)
                                    {
                                        string appendedValue = arguments;
                                        if (appendedValue.Length > 0 && currentType.elementType.typeTranslator.TryTranslateValue(ref appendedValue, currentClassName, inStaticMethod, false))
                                        {
                                            line = UtilityFunctions.ReplaceSubstring(line, openParenIndex + 1, closeParenIndex - openParenIndex - 1, appendedValue);
                                        }
                                    }
                                }
                            }
                            else if (end < line.Length && UtilityFunctions.NextTextIs(line, end, ".insert(", false, true, true))
                            {
                                int openParenIndex = line.IndexOf('(', end);
                                int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                                if (closeParenIndex > -1)
                                {
                                    string arguments = BracketFunctions.GetContents(line, openParenIndex, closeParenIndex);
                                    if (arguments.Length > 0)
                                    {
                                        // Only a two-part argument list is rewritten; the index is
                                        // kept as given, only the inserted value goes through the
                                        // element type's value translation, and the list is
                                        // rebuilt as index, comma and value.
                                        string[] argumentParts = UtilityFunctions.SplitOutsideBrackets(arguments, ',', false);
                                        if (argumentParts.Length == 2 && currentType.elementType != null)
                                        {
                                            string insertedValue = argumentParts[1].Trim();
                                            if (insertedValue.Length > 0 && currentType.elementType.typeTranslator.TryTranslateValue(ref insertedValue, currentClassName, inStaticMethod, false))
                                            {
                                                line = UtilityFunctions.ReplaceSubstring(line, openParenIndex + 1, closeParenIndex - openParenIndex - 1, argumentParts[0].Trim() + ", " + insertedValue);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (currentType.usesIEnumerable)
                        {
                            CollectionMethods.TranslateEnumerableMethods(ref line, variableText, ref start, ref end);
                        }
                        else if (currentType.usesAnyDictionary)
                        {
                            CollectionMethods.TranslateDictionaryMethods(ref line, variableText, ref start, ref end, currentType.usesGenericConcurrentDictionary, currentType.usesGenericHashtable);
                        }
                        else if (currentType.usesGenericICollection)
                        {
                            CollectionMethods.TranslateCollectionMethods(ref line, variableText, ref start, ref end);
                        }
                    }
                }
            }
            finally
            {
                // Undoes the widening so callers get positions around the bare variable again,
                // even after an early return.
                if (enclosedInParentheses)
                {
                    start = start + 1;
                    end = end - 1;
                }
            }
        }
        /// <summary>
        /// Rewrites an assignment of a method name or lambda to a delegate-typed variable into a
        /// call of the delegate name with the target and an instance, returning true when the line
        /// was handled. Only a plain assignment qualifies, where the text before the variable is
        /// empty or exactly the type name plus generic part, as in a declaration.
        /// </summary>
        private static bool TranslateDelegateAssignment(ref string line, int start, int end, GenericTypeClass delegateType, string typeName, string genericPart)
        {
            if (end >= line.Length)
            {
                return false;
            }
            if (UtilityFunctions.GetNextNonSpaceChar(line, end) == '=')
            {
                int equalsIndex = line.IndexOf('=', end);
                // Example: in h == x the equals sign is followed by another one, so this is a
                // comparison and false is returned.
                if (equalsIndex + 1 < line.Length && line[equalsIndex + 1] == '=')
                {
                    return false;
                }
                if (line.Substring(0, start).Trim().Length > 0 && line.Substring(0, start).Trim() != typeName + genericPart)
                {
                    return false;
                }
                string nextWord;
                int arrowIndex;
                string lambdaParameters;
                bool hasLambdaBody, translate;
                string methodName;
                bool isStaticMethod;
                string lambdaBody;
                // Parentheses wrapping the whole right-hand side up to a final semicolon are
                // removed before parsing, closing one first so the opening index stays valid; this
                // change to line stands even if false is returned later.
                if (UtilityFunctions.GetNextNonSpaceChar(line, equalsIndex + 1) == '(')
                {
                    int openParenIndex = line.IndexOf('(', equalsIndex + 1);
                    int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                    if (closeParenIndex > 0 && closeParenIndex + 2 == line.Length && line[closeParenIndex + 1] == ';')
                    {
                        line = line.Remove(closeParenIndex, 1);
                        line = line.Remove(openParenIndex, 1);
                    }
                }
                nextWord = WordFunctions.GetNextWord(line, equalsIndex + 1);
                arrowIndex = -1;
                lambdaParameters = "";
                hasLambdaBody = false;
                translate = false;
                methodName = "";
                isStaticMethod = false;
                lambdaBody = "";
                // A new expression is parsed for either a method target or a lambda; anything else
                // after new means this is not a delegate assignment.
                if (nextWord == "new")
                {
                    int newIndex = StringFunctions.IndexOfWord(line, "new", equalsIndex + 1);
                    int lambdaStart, lambdaEnd;
                    bool isLambda;
                    DelegateCreationParser.Parse(line, newIndex, out methodName, out _, out isStaticMethod, out lambdaStart, out lambdaEnd, out isLambda);
                    if (methodName.Length > 0)
                    {
                        translate = true;
                    }
                    else if (isLambda)
                    {
                        arrowIndex = StringFunctions.IndexOfWord(line, "=>", lambdaStart);
                        if (arrowIndex > lambdaStart)
                        {
                            // Keeps only the parameter names, as for a lambda assigned directly.
                            string lambdaParameterText = line.Substring(lambdaStart, arrowIndex - lambdaStart).Trim();
                            // Outer parentheses are stripped only when the parameter text both
                            // starts and ends with them.
                            if (lambdaParameterText.Length > 1 && lambdaParameterText[0] == '(' && lambdaParameterText[lambdaParameterText.Length - 1] == ')')
                            {
                                lambdaParameterText = lambdaParameterText.Substring(1, lambdaParameterText.Length - 2).Trim();
                            }
                            if (lambdaParameterText.Length > 0)
                            {
                                string[] parameters = UtilityFunctions.SplitOutsideBrackets(lambdaParameterText, ',', false);
                                for (int i = 0; i < parameters.Length; i++)
                                {
                                    if (i > 0)
                                    {
                                        lambdaParameters += ", ";
                                    }
                                    lambdaParameters += WordFunctions.GetParameterName(parameters[i].Trim(), -1);
                                }
                            }
                        }
                        if (lambdaEnd > -1)
                        {
                            hasLambdaBody = true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (methodName.Length == 0)
                {
                    // When no word follows, only a parenthesized parameter list followed by => is
                    // accepted, and a parenthesis without the arrow returns false; a word followed
                    // by the arrow is a one-parameter lambda.
                    if (nextWord.Length == 0)
                    {
                        if (UtilityFunctions.GetNextNonSpaceChar(line, equalsIndex + 1) == '(')
                        {
                            int openParenIndex = line.IndexOf('(', equalsIndex + 1);
                            int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                            if (closeParenIndex > -1 && closeParenIndex < line.Length - 1)
                            {
                                if (UtilityFunctions.NextTextIs(line, closeParenIndex + 1, "=>", true, true, true))
                                {
                                    arrowIndex = StringFunctions.IndexOfWord(line, "=>", closeParenIndex + 1);
                                    // True only when at least two characters follow the arrow, so
                                    // a bare => followed by a semicolon has no body.
                                    hasLambdaBody = arrowIndex + 2 < line.Length - 1;
                                    string parameterText = line.Substring(openParenIndex + 1, closeParenIndex - openParenIndex - 1);
                                    if (parameterText.Length > 0)
                                    {
                                        string[] parameters = UtilityFunctions.SplitOutsideBrackets(parameterText, ',', false);
                                        lambdaParameters = "";
                                        for (int i = 0; i < parameters.Length; i++)
                                        {
                                            if (i > 0)
                                            {
                                                lambdaParameters += ", ";
                                            }
                                            string parameterName = WordFunctions.GetParameterName(parameters[i].Trim(), -1);
                                            lambdaParameters += parameterName;
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        int afterWordIndex = StringFunctions.IndexOfWord(line, nextWord, equalsIndex + 1) + nextWord.Length;
                        if (UtilityFunctions.NextTextIs(line, afterWordIndex, "=>", true, true, true))
                        {
                            arrowIndex = StringFunctions.IndexOfWord(line, "=>", afterWordIndex);
                            hasLambdaBody = arrowIndex + 2 < line.Length - 1;
                            lambdaParameters = nextWord;
                        }
                    }
                    // With no arrow and the right side ending in the word once trailing semicolons
                    // and spaces are trimmed, the word is taken as a method group. Example: h =
                    // OnClick; gives methodName OnClick.
                    if (arrowIndex == -1 && StringFunctions.EndsWithOrdinal(line.Substring(equalsIndex + 1).TrimEnd(new char[] { ';', ' ' }), nextWord))
                    {
                        methodName = nextWord;
                        translate = true;
                    }
                }
                if (arrowIndex > -1)
                {
                    if (hasLambdaBody)
                    {
                        GetLambdaBody(line, arrowIndex, out lambdaBody);
                        translate = true;
                    }
                }
                if (translate)
                {
                    // The delegate name comes from the program declaration, then the .NET one,
                    // then the raw type name.
                    string delegateName;
                    if (delegateType.delegateDeclaration != null)
                    {
                        delegateName = delegateType.delegateDeclaration.Name;
                    }
                    else if (delegateType.dotNetDelegateDeclaration != null)
                    {
                        delegateName = delegateType.dotNetDelegateDeclaration.Name;
                    }
                    else
                    {
                        delegateName = typeName;
                    }
                    if (methodName.Length > 0)
                    {
                        // A bare identifier is qualified with the instance prefix when there is
                        // one; a this. prefix is replaced by it or dropped.
                        string instancePrefix = ParsingContext.Instance.GetInstancePrefix();
                        if (methodName.IndexOf('.') == -1)
                        {
                            if (instancePrefix.Length > 0 && WordFunctions.IsIdentifier(methodName))
                            {
                                methodName = instancePrefix + "." + methodName;
                            }
                        }
                        else if (StringFunctions.StartsWithOrdinal(methodName, "this."))
                        {
                            if (instancePrefix.Length > 0)
                            {
                                methodName = instancePrefix + "." + methodName.Substring("this.".Length);
                            }
                            else
                            {
                                methodName = methodName.Substring("this.".Length);
                            }
                        }
                        // Everything after the equals sign is replaced, so a trailing semicolon is
                        // dropped. Example, with an empty instance prefix and a program delegate
                        // named Handler: h = OnClick; becomes h = Handler(OnClick, self); only a
                        // static target from a new expression gets None.
                        if (isStaticMethod)
                        {
                            line = line.Substring(0, equalsIndex + 1) + " " + delegateName + "(" + methodName + ", None)";
                        }
                        else
                        {
                            line = line.Substring(0, equalsIndex + 1) + " " + delegateName + "(" + methodName + ", self)";
                        }
                    }
                    else if (lambdaBody.Length > 0)
                    {
                        // Example: h = x => x + 1; becomes h = Handler(lambda x : x + 1, None),
                        // and without parameters the form is lambda : body. When translate is set
                        // but the body is empty, the line is unchanged and true is still returned.
                        if (lambdaParameters.Length > 0)
                        {
                            line = line.Substring(0, equalsIndex + 1) + " " + delegateName + "(lambda " + lambdaParameters + " : " + lambdaBody + ", None)";
                        }
                        else
                        {
                            line = line.Substring(0, equalsIndex + 1) + " " + delegateName + "(lambda : " + lambdaBody + ", None)";
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Takes the text after the arrow as the lambda body. When the arrow sits inside round
        /// brackets, as in new Handler(x =&gt; x * 2), the body ends at the first top-level comma
        /// or the closing parenthesis, giving x * 2; otherwise it runs to the end of the line with
        /// trailing semicolons removed.
        /// </summary>
        private static void GetLambdaBody(string line, int arrowIndex, out string lambdaBody)
        {
            int bodyStart = arrowIndex + 2;
            if (BracketFunctions.IsInsideBrackets(line, arrowIndex, BracketType.Round))
            {
                int openParenIndex = BracketFunctions.FindEnclosingOpenBracket(line, arrowIndex, BracketType.Round);
                int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                // Without a matching close parenthesis, the rest of the line is used, as for an
                // unenclosed lambda.
                if (closeParenIndex > -1)
                {
                    string[] arguments = UtilityFunctions.SplitOutsideBrackets(line.Substring(bodyStart, closeParenIndex - bodyStart).Trim(), ',', false);
                    lambdaBody = arguments[0];
                    return;
                }
                lambdaBody = line.Substring(bodyStart).Trim().TrimEnd(new char[] { ';' });
                return;
            }
            lambdaBody = line.Substring(bodyStart).Trim().TrimEnd(new char[] { ';' });
        }
        /// <summary>
        /// Translates one array member call directly after the variable and returns after the first
        /// that matches, in the order CopyTo, Length, Clone, GetLength, GetUpperBound; after a
        /// rewrite, start and end are re-anchored on the variable.
        /// </summary>
        private static void TranslateArrayMethods(ref string line, string variableText, int arrayRank, ref int start, ref int end)
        {
            if (end < line.Length && UtilityFunctions.NextTextIs(line, end, ".CopyTo(", false, true, true))
            {
                int openParenIndex = line.IndexOf('(', end);
                int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                string arguments = BracketFunctions.GetContents(line, openParenIndex, closeParenIndex);
                if (arguments.Length > 0)
                {
                    string[] argumentParts = UtilityFunctions.SplitOutsideBrackets(arguments, ',', false);
                    // Only a copy to offset zero becomes a whole-array copy assignment, so
                    // a.CopyTo(b, 0) becomes b = a.copy(); other argument forms are left
                    // unchanged, but the method still returns.
                    if (argumentParts.Length == 2 && argumentParts[1].Trim() == "0")
                    {
                        string copyStatement = argumentParts[0].Trim() + " = " + variableText + ".copy()";
                        line = UtilityFunctions.ReplaceSubstring(line, start, 1 + closeParenIndex - start, copyStatement);
                        start = StringFunctions.IndexOfWord(line, variableText, start);
                        end = start + variableText.Length;
                    }
                }
                return;
            }
            if (UtilityFunctions.NextTextIs(line, end, ".Length", false, false, true))
            {
                // Example: a.Length becomes len(a), and start moves four characters right to stay
                // on a.
                line = UtilityFunctions.ReplaceSubstring(line, start, variableText.Length + ".Length".Length, "len(" + variableText + ")");
                start = start + "len(".Length;
                end = start + variableText.Length;
                return;
            }
            // Clone is renamed to copy after the variable, so start and end still bound the
            // variable.
            if (MethodRenamer.RenameMethod(ref line, end, "Clone", "copy", 0))
            {
                return;
            }
            if (end < line.Length && UtilityFunctions.NextTextIs(line, end, ".GetLength(", false, true, true))
            {
                int openParenIndex = line.IndexOf('(', end);
                int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                if (closeParenIndex > -1)
                {
                    string dimensionText = BracketFunctions.GetContents(line, openParenIndex, closeParenIndex);
                    if (dimensionText.Length > 0 && UtilityFunctions.SplitOutsideBrackets(dimensionText, ',', false).Length == 1)
                    {
                        // Dimension zero is the outer length; a positive integer dimension indexes
                        // into the first element repeatedly; non-integer or negative text is left
                        // unchanged.
                        if (dimensionText == "0")
                        {
                            line = UtilityFunctions.ReplaceSubstring(line, start, 1 + closeParenIndex - start, "len(" + variableText + ")");
                            start = start + "len(".Length;
                            end = start + variableText.Length;
                            return;
                        }
                        if (NumberFunctions.IsInteger(dimensionText))
                        {
                            int dimension = NumberFunctions.ToInteger(dimensionText);
                            if (dimension > 0)
                            {
                                // Each outer level is checked for emptiness before indexing.
                                // Example: a.GetLength(1) becomes 0 if len(a) == 0 else len(a[0]);
                                // for 2 the check becomes (len(a) == 0 or len(a[0]) == 0) and the
                                // length len(a[0][0]).
                                string emptyCheck = "len(" + variableText + ") == 0";
                                for (int i = 1; i < dimension; i++)
                                {
                                    emptyCheck = emptyCheck + " or len(" + variableText + UtilityFunctions.Repeat(i, "[0]") + ") == 0";
                                }
                                if (dimension > 1)
                                {
                                    emptyCheck = "(" + emptyCheck + ")";
                                }
                                line = UtilityFunctions.ReplaceSubstring(line, start, 1 + closeParenIndex - start, "0 if " + emptyCheck + " else len(" + variableText + UtilityFunctions.Repeat(dimension, "[0]") + ")");
                                start = StringFunctions.IndexOfWord(line, variableText, start);
                                end = start + variableText.Length;
                            }
                        }
                    }
                }
                return;
            }
            if (end < line.Length && UtilityFunctions.NextTextIs(line, end, ".GetUpperBound(", false, true, true))
            {
                int openParenIndex = line.IndexOf('(', end);
                int closeParenIndex = BracketFunctions.FindMatchingBracket(line, openParenIndex);
                if (closeParenIndex > -1)
                {
                    string dimensionText = BracketFunctions.GetContents(line, openParenIndex, closeParenIndex);
                    if (dimensionText.Length > 0 && UtilityFunctions.SplitOutsideBrackets(dimensionText, ',', false).Length == 1)
                    {
                        // Same shape as GetLength but yields the last index: dimension 0 gives
                        // len(a) - 1, and an empty outer level gives -1. Example:
                        // a.GetUpperBound(1) becomes -1 if len(a) == 0 else len(a[0]) - 1.
                        if (dimensionText == "0")
                        {
                            line = UtilityFunctions.ReplaceSubstring(line, start, 1 + closeParenIndex - start, "len(" + variableText + ") - 1");
                            start = start + "len(".Length;
                            end = start + variableText.Length;
                            return;
                        }
                        if (NumberFunctions.IsInteger(dimensionText))
                        {
                            int dimension = NumberFunctions.ToInteger(dimensionText);
                            if (dimension > 0)
                            {
                                string emptyCheck = "len(" + variableText + ") == 0";
                                for (int i = 1; i < dimension; i++)
                                {
                                    emptyCheck = emptyCheck + " or len(" + variableText + UtilityFunctions.Repeat(i, "[0]") + ") == 0";
                                }
                                if (dimension > 1)
                                {
                                    emptyCheck = "(" + emptyCheck + ")";
                                }
                                line = UtilityFunctions.ReplaceSubstring(line, start, 1 + closeParenIndex - start, "-1 if " + emptyCheck + " else len(" + variableText + UtilityFunctions.Repeat(dimension, "[0]") + ") - 1");
                                start = StringFunctions.IndexOfWord(line, variableText, start);
                                end = start + variableText.Length;
                            }
                        }
                    }
                }
                return;
            }
        }
    }
}
