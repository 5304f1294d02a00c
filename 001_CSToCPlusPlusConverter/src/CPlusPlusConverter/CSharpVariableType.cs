/*
 * Models one C# variable's type for C++ conversion and rewrites the code that accesses it. The
 * constructor classifies the type once, using project and library lookups: array or
 * array-turned-vector, struct, enum, nullable, string, pointer, iterator, and C++ collection kinds
 * found in the type and its base types. It also builds nested element types for array elements,
 * generic collection elements or indexer results, and these are full instances of the same class.
 * ConvertMemberAccess then rewrites a code string in place through ref indices, using
 * GetIndexedType to step through each trailing `[...]` to the indexed element's type. The static
 * creatingIndexerType flag is shared by all instances and stops a type whose indexer returns
 * itself from being built without end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CPlusPlusConverter
{
    /// <summary>
    /// Read-only type description plus a code rewriter. Most flags are fixed by the constructor;
    /// the collection-kind flags are set by CheckCollectionType and can accumulate while base types
    /// are walked.
    /// </summary>
    internal sealed class CSharpVariableType : VariableType
    {
        /// <summary>
        /// Built from the final C++ name, type arguments and array sizes. It rewrites type
        /// references at the object's position and converts values pushed into vectors of this
        /// element type.
        /// </summary>
        private readonly CSharpCollectionClassName VariableNameClassName;
        /// <summary>
        /// Computed from the C# name after any array-to-List conversion. ConvertMemberAccess tries
        /// these first and stops as soon as one applies.
        /// </summary>
        private readonly List<MemberConversion> MemberConversions;
        /// <summary>
        /// When set, an array's `.Length` is left as written instead of being replaced by a length
        /// expression.
        /// </summary>
        private readonly bool IsDelayed;
        /// <summary>
        /// Only one of the two signatures is looked up: library by name, then by alias, otherwise
        /// project. TryGetTypeSignature checks the project one first.
        /// </summary>
        private readonly TypeSignature ProjectTypeSignature;
        private readonly TypeSignature LibraryTypeSignature;
        private readonly bool IsNullableClass;
        private readonly bool IsStructClass;
        private readonly bool IsStringClass;
        private readonly bool IsStringBuilderClass;
        private readonly bool IsObjectClass;
        private readonly bool IsTypeInfoClass;
        /// <summary>
        /// Set only when the type is a project class. Passed to class member access conversion; it
        /// stays null for library types.
        /// </summary>
        private readonly List<string> ProjectClassMemberNames;
        private readonly bool IsEnumerator;
        /// <summary>
        /// True when the declaration had array sizes and the current options convert arrays to
        /// vectors. The constructor then reclassifies the type as a List and clears the array
        /// state.
        /// </summary>
        private readonly bool ArrayConvertedToVector;
        /// <summary>
        /// These kind flags are set by CheckCollectionType for the type itself, its base types and
        /// its interfaces, so more than one can end up true. ConvertMemberAccess acts on the first
        /// one in its else-if chain.
        /// </summary>
        private bool IsDisposableClass;
        private bool IsComplexClass;
        private bool IsExceptionClass;
        private bool IsMapClass;
        private bool IsVectorClass;
        private bool IsListClass;
        private bool IsDequeClass;
        private bool IsStackClass;
        private bool IsSetClass;
        private bool IsUnorderedSetClass;
        private bool IsTupleClass;
        /// <summary>
        /// Element type of an array, built with the same names minus the array sizes.
        /// </summary>
        private CSharpVariableType ArrayElementType;
        /// <summary>
        /// Element type of a generic collection: the value type for maps and the first type
        /// argument otherwise.
        /// </summary>
        private CSharpVariableType GenericElementType;
        /// <summary>
        /// Return type of the first indexer, for non-generic types that have indexers.
        /// </summary>
        private CSharpVariableType IndexerType;
        public readonly bool PropertyDiscovered;
        public readonly bool HasTypeSignature;
        public readonly bool IsPointerType;
        public readonly bool IsIterator;
        /// <summary>
        /// Set while building an indexer result type whose simple name matches the owning type. The
        /// nested constructor then skips creating its own indexer type, which ends the
        /// self-recursion.
        /// </summary>
        private static bool creatingIndexerType;

        /// <summary>
        /// Converted C++ name of the Nullable's value type; empty for every other type.
        /// </summary>
        private readonly string NullableValueType = "";
        private readonly IteratorCollectionKind IteratorCollection = IteratorCollectionKind.OtherType;

        /// <summary>
        /// Mutable per-instance text passed by ref to iterator member conversion, so it carries
        /// over between calls on the same variable.
        /// </summary>
        private string IteratorText = "";

        /// <summary>
        /// Classification order matters. Special names are applied first, then array handling, then
        /// the lookup and struct/enum/pointer decisions, indexers, signatures, include tracking,
        /// iterator and collection kinds, and finally the nested element types. usedForArgument
        /// only suppresses the pointer decision for project classes.
        /// </summary>
        public CSharpVariableType(string TypeString, string CppTypeString, string TypeArgumentsString, string ArraySizesString, bool IsDelayedParam,
            bool IsEnumeratorParam, bool IsDictionaryKeyCollectionParam, bool IsDictionaryValueCollectionParam,
            ReadWriteStatus readWriteStatus, bool PropertyHasBeenDiscovered, bool usedForArgument)
        {
            this.PropertyDiscovered = PropertyHasBeenDiscovered;

            string NewCppTypeString, NewTypeArgumentsString;
            // A special-name match replaces both the C++ name and the type arguments before any
            // other field is derived from them.
            if (TypeNameHelper.TryGetSpecialTypeName(TypeString, TypeArgumentsString, out NewCppTypeString, out NewTypeArgumentsString))
            {
                CppTypeString = NewCppTypeString;
                TypeArgumentsString = NewTypeArgumentsString;
            }

            CppTypeName = CppTypeString;
            CSharpTypeName = TypeString;
            CSharpTypeArguments = TypeArgumentsString;
            ReadWriteStatus = readWriteStatus;

            // The argument count is derived from the converted C++ arguments, not the C# ones.
            if (TypeArgumentsString.Length > 0)
            {
                CppTypeArguments = TypeArgumentConverter.ConvertTypeArguments(TypeArgumentsString);
                TypeArgumentCount = TypeArgumentHelper.CountTypeArguments(CppTypeArguments);
            }

            if (ArraySizesString.Length > 0)
            {
                IsArray = true;
                ArraySizes = ArraySizesString;
                // Counts '[' characters in the sizes text, so "[][]" gives 2 while "[,]" gives 1.
                ArrayDimensions = ParseHelper.CountOccurrences(ArraySizes, '[');
            }

            this.ArrayConvertedToVector = ArraySizes.Length > 0 && Options.Current.ConvertArraysToVectors;

            ProjectClass projectClass;
            LibraryClass libraryClass;
            string libraryTypeName, aliasedTypeName;
            // The array is treated as System.Collections.Generic.List with no project or library
            // class. The read/write status is reset, and the values are copied into locals,
            // converted together by ConvertArrayToList, then written back. After this the type has
            // exactly one type argument and is no longer an array.
            if (this.ArrayConvertedToVector)
            {
                libraryTypeName = "System.Collections.Generic.List";
                projectClass = null;
                libraryClass = null;
                aliasedTypeName = "";
                ReadWriteStatus.Reset();

                string arraySizes = ArraySizes;
                string cppTypeName = CppTypeName;
                string csharpTypeName = CSharpTypeName;
                string cppTypeArguments = CppTypeArguments;
                string csharpTypeArguments = CSharpTypeArguments;
                TypeConversion.ConvertArrayToList(ref arraySizes, ref cppTypeName, ref csharpTypeName, ref cppTypeArguments, ref csharpTypeArguments);
                ArraySizes = arraySizes;
                CppTypeName = cppTypeName;
                CSharpTypeName = csharpTypeName;
                CppTypeArguments = cppTypeArguments;
                CSharpTypeArguments = csharpTypeArguments;

                TypeArgumentCount = 1;
                IsArray = false;
                ArrayDimensions = 0;
            }
            else
                LookUpType(PropertyHasBeenDiscovered, out projectClass, out libraryClass, out libraryTypeName, out aliasedTypeName);

            // Only project classes provide a base type here. Library and special types pass null
            // into member conversions and base-type checks.
            TypeReference baseType = null;
            if (projectClass != null)
            {
                baseType = projectClass.BaseType;
                this.ProjectClassMemberNames = ProjectTypes.Instance.GetMemberNames(projectClass.ClassName);
            }

            this.MemberConversions = GetMemberConversions(CSharpTypeName, CSharpTypeArguments, baseType);
            this.IsDelayed = IsDelayedParam;

            bool isPrimitiveType = false;
            SpecialTypeKind specialType;
            // Project classes can be struct, enum or pointer types. Special-type kinds are not
            // looked up for them, so specialType stays None.
            if (projectClass != null)
            {
                specialType = SpecialTypeKind.None;
                if (projectClass.ListCode == ListFile.ListCodeEnum.DotNetStructType)
                    this.IsStructClass = true;
                else if (projectClass.ListCode == ListFile.ListCodeEnum.EnumType)
                    this.IsCSharpEnum = true;
                else if (!usedForArgument)
                    this.IsPointerType = !CppTypeNames.IsNonPointerType(CppTypeName);
            }
            else //class not in the project
            {
                // Library types are classified by their full library name. Unknown types fall back
                // to their C++ name.
                if (libraryTypeName.Length > 0)
                    specialType = SpecialTypes.GetLibraryTypeKind(libraryTypeName);
                else
                    specialType = SpecialTypes.GetTypeKind(CppTypeName);

                if (libraryTypeName.Length > 0)
                {
                    isPrimitiveType = SpecialTypes.IsPrimitiveType(libraryTypeName);
                    // A System.Nullable with type arguments becomes a nullable struct. The value
                    // type is the bracket contents of the C++ arguments, converted on their own.
                    if (specialType == SpecialTypeKind.None && libraryTypeName == "System.Nullable" && CppTypeArguments.Length > 0)
                    {
                        this.IsNullableClass = true;
                        string valueTypeArgument = BracketHelper.GetContents(CppTypeArguments, 0);
                        this.NullableValueType = TypeConversion.ConvertTypeName(valueTypeArgument, "", false);
                    }
                }

                // Primitive library types stay neither struct, enum nor pointer. Anything else
                // found in the library uses its list code, and unknown types default to pointer
                // unless their C++ name is known to be a non-pointer type.
                if (!isPrimitiveType)
                {
                    if (this.IsNullableClass)
                        this.IsStructClass = true;
                    else if (libraryClass != null)
                    {
                        ListFile.ListCodeEnum listCode = libraryClass.ListCode;
                        if (listCode == ListFile.ListCodeEnum.DotNetStructType)
                            this.IsStructClass = true;
                        else if (listCode == ListFile.ListCodeEnum.EnumType)
                            this.IsCSharpEnum = true;
                        else
                            this.IsPointerType = !CppTypeNames.IsNonPointerType(CppTypeName);
                    }
                    else
                        this.IsPointerType = !CppTypeNames.IsNonPointerType(CppTypeName);
                }
            }

            // Indexers are looked up from the first source available: library name, then alias,
            // then project class. HasIndexer is true only for a non-empty list.
            if (!this.IsCSharpEnum && !isPrimitiveType && !this.IsNullableClass)
            {
                if (libraryTypeName.Length > 0)
                    Indexers = LibraryTypes.Instance.GetIndexers(libraryTypeName, TypeArgumentCount);
                else if (aliasedTypeName.Length > 0)
                    Indexers = LibraryTypes.Instance.GetIndexersByAlias(aliasedTypeName, TypeArgumentCount);
                else if (projectClass != null)
                    Indexers = ProjectTypes.Instance.GetIndexers(projectClass.ClassName, TypeArgumentCount);

                HasIndexer = Indexers != null && Indexers.Count > 0;
            }

            // Type signatures are sought only for types that are none of primitive, indexed, enum,
            // nullable or struct. Having a signature later blocks iterator detection and
            // element-type creation.
            if (!isPrimitiveType && !HasIndexer && !this.IsCSharpEnum && !this.IsNullableClass && !this.IsStructClass)
            {
                if (libraryTypeName.Length > 0)
                {
                    this.LibraryTypeSignature = LibraryTypes.Instance.GetTypeSignature(libraryTypeName, TypeArgumentCount);
                    this.HasTypeSignature = this.LibraryTypeSignature != null;
                }
                else if (aliasedTypeName.Length > 0)
                {
                    this.LibraryTypeSignature = LibraryTypes.Instance.GetTypeSignatureByAlias(aliasedTypeName, TypeArgumentCount);
                    this.HasTypeSignature = this.LibraryTypeSignature != null;
                }
                else
                {
                    this.ProjectTypeSignature = ProjectTypes.Instance.GetTypeSignature(CSharpTypeName, TypeArgumentCount);
                    this.HasTypeSignature = this.ProjectTypeSignature != null;
                }
            }

            // Only non-library types are recorded for includes, and only when the read/write
            // status has no declaration index and the name is not a generic type parameter in
            // scope. Generic types are recorded with their argument count, others with 0.
            if (libraryTypeName.Length == 0 && ReadWriteStatus.DeclarationIndex == -1 && !GenericParameterScope.Instance.IsTypeParameter(CppTypeName))
            {
                if (CppTypeArguments.Length > 0)
                    IncludeTracker.AddTypeReference(CppTypeName, TypeArgumentCount);
                else
                    IncludeTracker.AddTypeReference(CppTypeName, 0);
            }

            this.IsEnumerator = IsEnumeratorParam;

            // Nullable, signature-bearing and enum types are never iterators and get no string or
            // collection classification.
            if (!this.IsNullableClass && !this.HasTypeSignature && !this.IsCSharpEnum)
            {
                // A discovered property is never an iterator. Otherwise the enumerator flag or a
                // "::const_iterator" suffix on the name or arguments makes one.
                this.IsIterator = !PropertyHasBeenDiscovered && (IsEnumeratorParam || StringHelper.EndsWith(CppTypeName, "::const_iterator") || StringHelper.EndsWith(CppTypeArguments, "::const_iterator"));
                if (this.IsIterator)
                {
                    // First match wins. For example, an iterator over "std::unordered_map<...>" is
                    // a dictionary iterator, and one matching none of these keeps
                    // IteratorCollection as OtherType.
                    if (CppTypeName == "std::vector")
                        this.IteratorCollection = IteratorCollectionKind.GenericList;
                    else if (IsDictionaryKeyCollectionParam)
                        this.IteratorCollection = IteratorCollectionKind.DictionaryKeyCollectionType;
                    else if (IsDictionaryValueCollectionParam)
                        this.IteratorCollection = IteratorCollectionKind.DictionaryValueCollectionType;
                    else if (IsEnumeratorParam && (CppTypeName == "KeyValuePair" || CppTypeName == "System.Collections.Generic.KeyValuePair"))
                        this.IteratorCollection = IteratorCollectionKind.DictionaryType;
                    else if (StringHelper.StartsWith(CppTypeName, "std::map") || StringHelper.StartsWith(CppTypeName, "std::unordered_map"))
                        this.IteratorCollection = IteratorCollectionKind.DictionaryType;
                }
                else if (CSharpTypeArguments.Length > 0)
                {
                    // A KeyValuePair with type arguments counts as a dictionary iterator even
                    // without the enumerator flag.
                    if (CppTypeName == "KeyValuePair" || CppTypeName == "System.Collections.Generic.KeyValuePair")
                    {
                        this.IsIterator = true;
                        this.IteratorCollection = IteratorCollectionKind.DictionaryType;
                    }
                }

                // Enumerators still get collection kinds from their own name and, for non-library,
                // non-std types, from their base types and interfaces.
                if (this.IsEnumerator)
                {
                    CheckCollectionType(CppTypeName);
                    if (libraryTypeName.Length == 0 && !StringHelper.StartsWith(CppTypeName, "std::"))
                        CheckBaseTypes(baseType, CppTypeName, TypeArgumentCount, projectClass != null);
                }
                else if (!this.IsIterator)
                {
                    // Only types with special kind None go on to the StringBuilder, type_info and
                    // collection checks.
                    if (specialType == SpecialTypeKind.String)
                        this.IsStringClass = true;
                    else if (specialType == SpecialTypeKind.Object)
                        this.IsObjectClass = true;
                    else if (specialType == SpecialTypeKind.None)
                    {
                        if (CppTypeName == "StringBuilder")
                            this.IsStringBuilderClass = true;
                        else if (CppTypeName == "std::type_info")
                            this.IsTypeInfoClass = true;
                        else
                        {
                            CheckCollectionType(CppTypeName);
                            if (libraryTypeName.Length == 0 && !StringHelper.StartsWith(CppTypeName, "std::"))
                                CheckBaseTypes(baseType, CppTypeName, TypeArgumentCount, projectClass != null);
                        }
                    }
                }
            }

            // Created after all flags are known, for both arrays and non-arrays.
            this.VariableNameClassName = new CSharpCollectionClassName(CppTypeName, CppTypeArguments, ArraySizes);
            if (ArraySizes.Length > 0)
            {
                // The returned instance describes one element: the same names and arguments with
                // empty array sizes, sharing this instance's ReadWriteStatus. The early return
                // means arrays get no generic element or indexer type.
                this.ArrayElementType = new CSharpVariableType(CSharpTypeName, CppTypeName, CSharpTypeArguments, "", IsDelayedParam, IsEnumeratorParam,
                    IsDictionaryKeyCollectionParam, IsDictionaryValueCollectionParam, ReadWriteStatus, PropertyHasBeenDiscovered, false);
                return;
            }

            // Runs after CheckCollectionType, so IsMapClass is already known when the map's value
            // type is chosen.
            if (specialType == SpecialTypeKind.None && !this.HasTypeSignature && !this.IsCSharpEnum && !this.IsNullableClass)
                CreateElementTypes(PropertyHasBeenDiscovered);
        }

        /// <summary>
        /// True for strings, arrays, and types with indexers, including generic collections that
        /// CreateElementTypes marks as indexed.
        /// </summary>
        public bool IsIndexable
        {
            get
            {
                return this.IsStringClass || this.IsArray || this.HasIndexer;
            }
        }

        /// <summary>
        /// Returns the project signature if present, else the library signature, else false with a
        /// null out value.
        /// </summary>
        public bool TryGetTypeSignature(out TypeSignature typeSignature)
        {
            if (this.HasTypeSignature)
            {
                if (this.ProjectTypeSignature != null)
                {
                    typeSignature = this.ProjectTypeSignature;
                    return true;
                }

                if (this.LibraryTypeSignature != null)
                {
                    typeSignature = this.LibraryTypeSignature;
                    return true;
                }

                typeSignature = null;
                return false;
            }

            typeSignature = null;
            return false;
        }

        /// <summary>
        /// Walks the inheritance chain to set collection-kind flags. The base type's name is
        /// checked first. A non-System, non-std base that is a project class then has its
        /// interfaces checked and its own base walked recursively, while other bases have their
        /// library base types checked. The cancellation flag stops the walk between levels.
        /// </summary>
        private void CheckBaseTypes(TypeReference baseType, string typeName, int typeArgumentCount, bool isProjectClass)
        {
            if (baseType != null)
            {
                string baseTypeName = CppTypeNames.GetCppTypeName(baseType.Name);
                CheckCollectionType(baseTypeName);

                // System and std names are already final, so they are not looked up further.
                if (!StringHelper.StartsWith(baseTypeName, "System.") && !StringHelper.StartsWith(baseTypeName, "std::"))
                {
                    ProjectClass baseClass;
                    if (ProjectTypes.Instance.TryGetClass(baseType.Name, baseType.TypeArgumentCount, out baseClass))
                    {
                        HashSet<TypeReference> interfaces = new HashSet<TypeReference>();
                        ProjectTypes.Instance.CollectInterfaces(baseClass.ClassName, baseClass.TypeArgumentCount, interfaces);
                        foreach (TypeReference interfaceType in interfaces)
                        {
                            string interfaceName = CppTypeNames.GetCppTypeName(interfaceType.Name);
                            CheckCollectionType(interfaceName);
                        }

                        if (App.ConversionCancelled)
                            return;

                        // Recursion ends when a base has no base type, since the null check at the
                        // top skips the walk.
                        CheckBaseTypes(baseClass.BaseType, baseClass.ClassName, baseClass.TypeArgumentCount, true);
                    }
                    else
                    {
                        HashSet<LibraryBaseType> libraryBaseTypes = LibraryTypes.Instance.GetBaseTypes(baseType.Name, baseType.TypeArgumentCount);
                        if (libraryBaseTypes != null)
                        {
                            foreach (LibraryBaseType libraryBaseType in libraryBaseTypes)
                            {
                                string libraryBaseTypeName = CppTypeNames.GetCppTypeName(libraryBaseType.ClassName);
                                CheckCollectionType(libraryBaseTypeName);
                            }
                        }
                    }
                }
            }

            // For project classes, every collected base type and its library base types are
            // checked as well. For other non-System, non-std names, only their library base types
            // are checked.
            if (isProjectClass)
            {
                HashSet<TypeReference> implementedTypes = new HashSet<TypeReference>();
                ProjectTypes.Instance.CollectBaseTypes(typeName, typeArgumentCount, implementedTypes);
                foreach (TypeReference implementedType in implementedTypes)
                {
                    string implementedTypeName = CppTypeNames.GetCppTypeName(implementedType.Name);
                    CheckCollectionType(implementedTypeName);

                    if (!StringHelper.StartsWith(implementedTypeName, "System.") && !StringHelper.StartsWith(implementedTypeName, "std::"))
                    {
                        HashSet<LibraryBaseType> libraryBaseTypes = LibraryTypes.Instance.GetBaseTypes(implementedTypeName, implementedType.TypeArgumentCount);
                        if (libraryBaseTypes != null)
                        {
                            foreach (LibraryBaseType libraryBaseType in libraryBaseTypes)
                            {
                                string libraryBaseTypeName = CppTypeNames.GetCppTypeName(libraryBaseType.ClassName);
                                CheckCollectionType(libraryBaseTypeName);
                            }
                        }
                    }
                }
            }
            else if (!StringHelper.StartsWith(typeName, "System.") && !StringHelper.StartsWith(typeName, "std::"))
            {
                HashSet<LibraryBaseType> libraryBaseTypes = LibraryTypes.Instance.GetBaseTypes(typeName, typeArgumentCount);
                if (libraryBaseTypes != null)
                {
                    foreach (LibraryBaseType libraryBaseType in libraryBaseTypes)
                    {
                        string libraryBaseTypeName = CppTypeNames.GetCppTypeName(libraryBaseType.ClassName);
                        CheckCollectionType(libraryBaseTypeName);
                    }
                }
            }
        }

        /// <summary>
        /// Maps one type name to at most one kind flag. Dots become "::" first, so
        /// "System.IDisposable" matches "System::IDisposable". Only exact names match, so
        /// "std::map&lt;int, int&gt;" sets nothing.
        /// </summary>
        private void CheckCollectionType(string typeName)
        {
            typeName = typeName.Replace(".", "::");

            // Exception types are recognized before the switch and take precedence over every
            // other kind.
            if (ExceptionTypes.IsException(typeName))
            {
                this.IsExceptionClass = true;
                return;
            }

            switch (typeName)
            {
                case "Disposable":
                case "System::IDisposable":
                    this.IsDisposableClass = true;
                    return;
                case "std::map":
                case "std::unordered_map":
                    this.IsMapClass = true;
                    return;
                case "std::vector":
                    this.IsVectorClass = true;
                    return;
                case "std::list":
                    this.IsListClass = true;
                    return;
                case "std::deque":
                    this.IsDequeClass = true;
                    return;
                case "std::stack":
                    this.IsStackClass = true;
                    return;
                case "std::set":
                    this.IsSetClass = true;
                    return;
                case "std::unordered_set":
                    this.IsUnorderedSetClass = true;
                    return;
                case "std::complex":
                    this.IsComplexClass = true;
                    return;
                case "std::tuple":
                    this.IsTupleClass = true;
                    break;
            }
        }

        /// <summary>
        /// False when no generic element type was built, for example for arrays or non-generic
        /// types.
        /// </summary>
        public bool GenericElementTypeHasIndexer
        {
            get
            {
                return this.GenericElementType != null && this.GenericElementType.HasIndexer;
            }
        }

        public bool GenericElementTypeIsEnum
        {
            get
            {
                return this.GenericElementType != null && this.GenericElementType.IsCSharpEnum;
            }
        }

        /// <summary>
        /// Reports the indexer result type's name and arguments. The nested form uses the indexer
        /// type's own indexer type when it exists and otherwise falls back to the first level.
        /// arraySizes is returned empty in every branch.
        /// </summary>
        protected override bool TryGetIndexerType(bool nestedIndexer, bool useCSharpNames, out string typeName, out string typeArguments, out string arraySizes)
        {
            if (this.IndexerType != null)
            {
                // C# names are returned only when the global keep-names option and the caller's
                // request are both set. Otherwise C++ names are used.
                if (App.KeepCSharpTypeNames && useCSharpNames)
                {
                    if (nestedIndexer && this.IndexerType.IndexerType != null)
                    {
                        typeName = this.IndexerType.IndexerType.CSharpTypeName;
                        typeArguments = this.IndexerType.IndexerType.CSharpTypeArguments;
                        arraySizes = "";
                    }
                    else
                    {
                        typeName = this.IndexerType.CSharpTypeName;
                        typeArguments = this.IndexerType.CSharpTypeArguments;
                        arraySizes = "";
                    }
                }
                else if (nestedIndexer && this.IndexerType.IndexerType != null)
                {
                    typeName = this.IndexerType.IndexerType.CppTypeName;
                    typeArguments = this.IndexerType.IndexerType.CppTypeArguments;
                    arraySizes = "";
                }
                else
                {
                    typeName = this.IndexerType.CppTypeName;
                    typeArguments = this.IndexerType.CppTypeArguments;
                    arraySizes = "";
                }

                return true;
            }

            // Types without an indexer type report empty strings and false.
            typeName = "";
            typeArguments = "";
            arraySizes = "";
            return false;
        }

        /// <summary>
        /// Builds GenericElementType for generic collections, or IndexerType for non-generic types
        /// with indexers. Only one of the two can be set, because the branches depend on whether
        /// type arguments exist.
        /// </summary>
        private void CreateElementTypes(bool PropertyHasBeenDiscovered)
        {
            string typeArguments = CSharpTypeArguments;
            if (typeArguments.Length > 0)
            {
                // A type counts as a generic collection if either its C# or its C++ name is a
                // known generic collection.
                IsGenericCollection = TypeStringHelper.IsGenericCollection(CSharpTypeName) || TypeStringHelper.IsCppGenericCollection(CppTypeName);
                if (IsGenericCollection)
                {
                    // Enumerator, KeyCollection and ValueCollection arguments and those whose
                    // first argument is empty or contains '(' are not treated as collections, and
                    // no element type is built.
                    if (StringHelper.EndsWith(typeArguments, ".Enumerator") || StringHelper.EndsWith(typeArguments, ".KeyCollection") || StringHelper.EndsWith(typeArguments, ".ValueCollection"))
                    {
                        IsGenericCollection = false;
                        return;
                    }

                    string firstTypeArgument = TypeArgumentHelper.GetFirstTypeArgument(typeArguments);
                    if (firstTypeArgument.Length == 0)
                    {
                        IsGenericCollection = false;
                        return;
                    }

                    if (StringHelper.Contains(firstTypeArgument, '('))
                    {
                        IsGenericCollection = false;
                        return;
                    }

                    // Every generic collection that gets this far is treated as indexable. For a
                    // map such as Dictionary<K,V> the element type built below is V; otherwise it
                    // is the first type argument.
                    HasIndexer = true;

                    string elementTypeArgument = firstTypeArgument;
                    // For "<string, List<int>>", splitting the bracket contents outside nested
                    // brackets gives "string" and " List<int>", so the element is "List<int>". If
                    // the split does not yield exactly two parts, the first argument is kept.
                    if (this.IsMapClass)
                    {
                        string[] mapTypeArguments = ParseHelper.SplitOutsideBrackets(BracketHelper.GetContents(typeArguments, 0), ',', false);
                        if (mapTypeArguments.Length == 2)
                            elementTypeArgument = mapTypeArguments[1].Trim();
                    }

                    string elementTypeName, elementTypeArguments, elementArraySizes;
                    // The element type is built from its own name, arguments and array sizes, with
                    // a fresh read/write status and all iterator flags off.
                    TypeStringHelper.SplitTypeString(elementTypeArgument, out elementTypeName, out elementTypeArguments, out elementArraySizes);
                    string cppElementTypeName = CppTypeNames.GetCppTypeName(elementTypeName);
                    this.GenericElementType = new CSharpVariableType(elementTypeName, cppElementTypeName, elementTypeArguments, elementArraySizes, false, false, false, false, new ReadWriteStatus(), PropertyHasBeenDiscovered, false);
                    return;
                }
            }
            else if (HasIndexer && !creatingIndexerType && Indexers != null)
            {
                // Only the first indexer's return type is used.
                string returnTypeName, returnTypeArguments, returnArraySizes;
                Indexers[0].GetReturnType(out returnTypeName, out returnTypeArguments, out returnArraySizes);

                string simpleReturnTypeName = TypeStringHelper.GetSimpleTypeName(returnTypeName);
                // For a type "Row" whose indexer returns "Row", the names match and the flag is
                // set. The nested Row is then built without its own indexer type.
                creatingIndexerType = CppTypeName == simpleReturnTypeName || StringHelper.EndsWith(CppTypeName, "." + simpleReturnTypeName);
                try
                {
                    string cppReturnTypeName = CppTypeNames.GetCppTypeName(returnTypeName);
                    this.IndexerType = new CSharpVariableType(returnTypeName, cppReturnTypeName, returnTypeArguments, returnArraySizes, false, false, false, false, new ReadWriteStatus(), PropertyHasBeenDiscovered, false);
                }
                finally
                {
                    // Reset even if construction throws, so later unrelated types can still build
                    // indexer types.
                    creatingIndexerType = false;
                }
            }
        }

        /// <summary>
        /// Consumes one index expression after endIndex. It appends the bracket text to objectName,
        /// moves endIndex past the closing bracket, and returns the indexed element's type, or null
        /// when there is no element type or no index.
        /// </summary>
        private CSharpVariableType GetIndexedType(ref string code, ref string objectName, ref int endIndex, out IndexedObjectKind indexedKind)
        {
            indexedKind = IndexedObjectKind.None;

            if (IsArray)
            {
                // Empty brackets, a leading comma or a nested '[' are not indexing. The element
                // type is returned only when all of the array's dimensions are found; otherwise
                // endIndex has still moved and null is returned.
                if (endIndex < code.Length && ParseHelper.NextNonSpaceChar(code, endIndex) == '[')
                {
                    int openBracketIndex = code.IndexOf('[', endIndex);
                    char firstChar = ParseHelper.NextNonSpaceChar(code, openBracketIndex + 1);
                    if (firstChar != ']' && firstChar != ',' && firstChar != '[')
                    {
                        int closeBracketIndex, foundDimensions;
                        closeBracketIndex = BracketHelper.FindClosingArrayBracket(code, openBracketIndex, ArrayDimensions, out foundDimensions);
                        if (closeBracketIndex > -1)
                        {
                            endIndex = closeBracketIndex + 1;
                            if (foundDimensions == ArrayDimensions)
                            {
                                objectName = objectName + code.Substring(openBracketIndex, 1 + closeBracketIndex - openBracketIndex);
                                if (this.ArrayElementType != null)
                                {
                                    indexedKind = IndexedObjectKind.ArrayObjectType;
                                    return this.ArrayElementType;
                                }

                                return null;
                            }
                        }
                    }
                }
            }
            else if (IsGenericCollection)
            {
                // A generic collection without an element type cannot be indexed further.
                if (this.GenericElementType == null)
                    return null;

                if (endIndex < code.Length && ParseHelper.NextNonSpaceChar(code, endIndex) == '[')
                {
                    int openBracketIndex = code.IndexOf('[', endIndex);
                    int closeBracketIndex = BracketHelper.FindClosingBracket(code, openBracketIndex);
                    if (closeBracketIndex > -1)
                    {
                        // Unlike the array case, the appended text starts at endIndex, so any
                        // spaces before '[' are kept in objectName.
                        objectName = objectName + code.Substring(endIndex, 1 + closeBracketIndex - endIndex);
                        endIndex = closeBracketIndex + 1;
                        indexedKind = IndexedObjectKind.GenericTypeWithIndexer;
                        return this.GenericElementType;
                    }
                }
            }
            else if (this.IndexerType != null && endIndex < code.Length && ParseHelper.NextNonSpaceChar(code, endIndex) == '[')
            {
                int openBracketIndex = code.IndexOf('[', endIndex);
                // Empty brackets are not treated as an indexer call.
                if (ParseHelper.NextNonSpaceChar(code, openBracketIndex + 1) != ']')
                {
                    int closeBracketIndex = BracketHelper.FindClosingBracket(code, openBracketIndex);
                    if (closeBracketIndex > -1)
                    {
                        objectName = objectName + code.Substring(endIndex, 1 + closeBracketIndex - endIndex);
                        endIndex = closeBracketIndex + 1;
                        indexedKind = IndexedObjectKind.NonGenericTypeWithIndexer;
                        return this.IndexerType;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Rewrites the member access that follows the object spanning startIndex..endIndex,
        /// updating code and both indices in place. An enclosing expression is converted first.
        /// Then each indexed level is handled in turn by switching currentType to the element type,
        /// and each level gets its type references and kind-specific member rewrites.
        /// </summary>
        public void ConvertMemberAccess(ref string code, ref int startIndex, ref int endIndex, List<string> codeLines, int lineIndex, ref int insertionIndex, StringBuilder helperCode)
        {
            CSharpVariableType currentType = this;

            // Parenthesized objects are widened to include the parentheses; the finally block
            // narrows them back even on early return.
            bool isEnclosedInParentheses = TypeStringHelper.IsEnclosedInParentheses(code, startIndex, endIndex);
            if (isEnclosedInParentheses)
            {
                endIndex = endIndex + 1;
                startIndex = startIndex - 1;
            }

            try
            {
                string objectName = code.Substring(startIndex, endIndex - startIndex);

                int containingStart, containingEnd;
                // The containing expression is converted first. If that moved the object's text,
                // the indices are relocated by a word search and this call ends, leaving the
                // remaining conversion to the outer pass.
                if (ExpressionHelper.TryGetContainingExpression(code, startIndex, endIndex, out containingStart, out containingEnd))
                {
                    if (App.ConversionCancelled)
                        return;

                    int containingEndIndex = containingEnd + 1;
                    ConvertMemberAccess(ref code, ref containingStart, ref containingEndIndex, codeLines, lineIndex, ref insertionIndex, helperCode);

                    int newStartIndex = ParseHelper.IndexOfWord(code, objectName, startIndex, true);
                    if (newStartIndex != startIndex)
                    {
                        if (newStartIndex > -1)
                        {
                            startIndex = newStartIndex;
                            endIndex = startIndex + objectName.Length;
                        }
                        return;
                    }
                }

                bool firstPass = true;
                // The first pass handles this type. Later passes continue only while the current
                // type can be indexed, and they end when GetIndexedType finds no further index.
                while (firstPass || currentType.IsGenericCollection || currentType.IndexerType != null || currentType.IsArray)
                {
                    IndexedObjectKind indexedKind;
                    if (firstPass)
                        firstPass = false;
                    else
                    {
                        currentType = currentType.GetIndexedType(ref code, ref objectName, ref endIndex, out indexedKind);
                        if (currentType == null)
                            return;
                    }

                    // Type references are converted at each level, before any member rewrites.
                    currentType.VariableNameClassName.ConvertTypeReferences(ref code, ref startIndex, ref endIndex);

                    // Range indexing on an array turned into a vector becomes a vector constructed
                    // from an iterator range. For "a[1..3]" with "<int>" this gives
                    // "std::vector<int>(a.cbegin() + 1, a.cbegin() + 3)". Ranges using '^' are
                    // left alone.
                    if (currentType.ArrayConvertedToVector)
                    {
                        if (endIndex < code.Length && ParseHelper.NextNonSpaceChar(code, endIndex) == '[')
                        {
                            int openBracketIndex = code.IndexOf('[', endIndex);
                            int closeBracketIndex = BracketHelper.FindClosingBracket(code, openBracketIndex);
                            if (closeBracketIndex > -1)
                            {
                                string rangeText = code.Substring(openBracketIndex + 1, closeBracketIndex - openBracketIndex - 1).Trim();
                                int rangeOperatorIndex = ParseHelper.IndexOfOutsideBrackets(rangeText, "..", 0, false, true);
                                if (rangeOperatorIndex > -1 && ParseHelper.IndexOfOutsideBrackets(rangeText, '^', 0) == -1)
                                {
                                    string rangeStart;
                                    // A missing start ("a[..3]") means 0, and a missing end uses
                                    // cend(). So "a[..]" becomes "std::vector<int>(a.cbegin(),
                                    // a.cend())".
                                    if (rangeOperatorIndex == 0)
                                        rangeStart = "0";
                                    else
                                        rangeStart = rangeText.Substring(0, rangeOperatorIndex).Trim();

                                    string rangeEnd;
                                    if (rangeOperatorIndex == rangeText.Length - "..".Length)
                                        rangeEnd = objectName + ".cend()";
                                    else
                                        rangeEnd = objectName + ".cbegin() + " + rangeText.Substring(rangeOperatorIndex + "..".Length);

                                    if (rangeStart == "0")
                                    {
                                        code = StringHelper.ReplaceAt(code, startIndex, 1 + closeBracketIndex - startIndex,
                                            "std::vector" + currentType.CppTypeArguments + "(" + objectName + ".cbegin(), " + rangeEnd + ")");
                                        return;
                                    }

                                    code = StringHelper.ReplaceAt(code, startIndex, 1 + closeBracketIndex - startIndex,
                                        "std::vector" + currentType.CppTypeArguments + "(" + objectName + ".cbegin() + " + rangeStart + ", " + rangeEnd + ")");
                                    return;
                                }
                            }
                        }
                    }
                    else if (currentType.IsArray)
                    {
                        // A following '[' sends the loop back to GetIndexedType to step into the
                        // element type.
                        if (endIndex >= code.Length || ParseHelper.NextNonSpaceChar(code, endIndex) == '[')
                            continue;

                        // Replaces "name.Length" with the converted length expression, then finds
                        // the object again from the start of the rewritten code.
                        if (!currentType.IsDelayed && endIndex < code.Length + 1 && ParseHelper.NextTextIs(code, endIndex, ".Length", false, true, true))
                        {
                            string lengthExpression = TypeConversion.GetArrayLengthExpression(objectName);
                            code = StringHelper.ReplaceAt(code, startIndex, endIndex + ".Length".Length - startIndex, lengthExpression);
                            startIndex = ParseHelper.IndexOfWord(code, objectName, 0, true);
                            endIndex = startIndex + objectName.Length;
                        }

                        if (endIndex >= code.Length + 1)
                            break;

                        // GetLength, GetUpperBound and GetLowerBound are only reported as
                        // warnings. Arrays without these calls leave the loop through break, so
                        // the member conversions below are not applied to them.
                        if (ParseHelper.NextTextIs(code, endIndex, ".GetLength", false, true, true) || ParseHelper.NextTextIs(code, endIndex, ".GetUpperBound", false, true, true))
                        {
                            ConversionWarnings.Add(WarningKind.ArrayUpperBound);
                            return;
                        }

                        if (!ParseHelper.NextTextIs(code, endIndex, ".GetLowerBound", false, true, true))
                            break;

                        ConversionWarnings.Add(WarningKind.ArrayLowerBound);
                        return;
                    }

                    MemberConversion usedConversion;
                    // Table-driven member conversions run first and need a valid insertion index.
                    // When one applies, nothing else is converted.
                    if (currentType.MemberConversions != null && insertionIndex > -1 &&
                        MemberConversionHelper.TryConvert(ref code, currentType.MemberConversions, objectName, ref startIndex, ref endIndex, codeLines, ref insertionIndex, helperCode, out usedConversion))
                        return;

                    // Class member access is converted for all non-struct types, including those
                    // that also receive a kind-specific conversion below.
                    if (!currentType.IsStructClass)
                        MemberAccessConversion.ConvertClassMemberAccess(ref code, currentType.ProjectClassMemberNames, objectName, ref startIndex, ref endIndex);

                    // Nullable and enum conversions are applied independently of the kind chain
                    // that follows.
                    if (currentType.IsNullableClass)
                        ConvertNullableAccess(ref code, objectName, currentType.CppTypeArguments, currentType.NullableValueType, ref startIndex, ref endIndex);

                    if (currentType.IsCSharpEnum)
                        ConvertEnumZeroComparison(ref code, currentType.CppTypeName, ref startIndex, ref endIndex);

                    // Only the first matching kind is converted, in this order. This matters when
                    // base types set several flags; for example, a type that is both a map and
                    // disposable gets the disposable conversion.
                    if (currentType.IsStringClass)
                        MemberAccessConversion.ConvertStringMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsStringBuilderClass)
                    {
                        // StringBuilder conversions also mark the StringBuilder helper as required
                        // output.
                        MemberAccessConversion.ConvertStringBuilderMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                        HelperClassTracker.Require(HelperClass.StringBuilderHelper);
                    }
                    else if (currentType.IsObjectClass)
                        MemberAccessConversion.ConvertObjectMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsTypeInfoClass)
                        MemberAccessConversion.ConvertTypeInfoMemberAccess(ref code, ref startIndex, ref endIndex);
                    else if (currentType.IsDisposableClass)
                        MemberAccessConversion.ConvertDisposableMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsExceptionClass)
                        MemberAccessConversion.ConvertExceptionMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsMapClass)
                        MemberAccessConversion.ConvertMapMemberAccess(ref code, objectName, currentType.CppTypeArguments, codeLines, lineIndex, helperCode, ref startIndex, ref endIndex);
                    else if (currentType.ArrayConvertedToVector)
                        MemberAccessConversion.ConvertArrayVectorMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsVectorClass)
                    {
                        MemberAccessConversion.ConvertVectorMemberAccess(ref code, objectName, ref startIndex, ref endIndex);

                        // After vector conversion, a single push_back argument is converted to the
                        // element type's value form. The generic element type is used if present,
                        // otherwise the indexer type.
                        if (endIndex < code.Length && ParseHelper.NextTextIs(code, endIndex, ".push_back(", false, true, true))
                        {
                            int openParenIndex = code.IndexOf('(', endIndex);
                            int closeParenIndex = BracketHelper.FindClosingBracket(code, openParenIndex);
                            if (closeParenIndex > -1)
                            {
                                string argument = BracketHelper.GetContents(code, openParenIndex, closeParenIndex);
                                if (argument.Length > 0 && ParseHelper.SplitOutsideBrackets(argument, ',', false).Length == 1)
                                {
                                    if (currentType.GenericElementType != null)
                                    {
                                        string convertedArgument = argument;
                                        if (convertedArgument.Length > 0 && currentType.GenericElementType.VariableNameClassName.TryConvertValue(ref convertedArgument, false))
                                            code = StringHelper.ReplaceAt(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, convertedArgument);
                                    }
                                    else if (currentType.IndexerType != null)
                                    {
                                        string convertedArgument = argument;
                                        if (convertedArgument.Length > 0 && currentType.IndexerType.VariableNameClassName.TryConvertValue(ref convertedArgument, false))
                                            code = StringHelper.ReplaceAt(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, convertedArgument);
                                    }
                                }
                            }
                        }
                    }
                    else if (currentType.IsListClass)
                        MemberAccessConversion.ConvertListMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsDequeClass)
                        MemberAccessConversion.ConvertDequeMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsStackClass)
                        MemberAccessConversion.ConvertStackMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsSetClass)
                        MemberAccessConversion.ConvertSetMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsUnorderedSetClass)
                        MemberAccessConversion.ConvertUnorderedSetMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsIterator)
                        MemberAccessConversion.ConvertIteratorMemberAccess(ref code, objectName, currentType.IteratorCollection, ref currentType.IteratorText, ref startIndex, ref endIndex, currentType.IsEnumerator);
                    else if (currentType.IsComplexClass)
                        MemberAccessConversion.ConvertComplexMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                    else if (currentType.IsTupleClass)
                        MemberAccessConversion.ConvertTupleMemberAccess(ref code, objectName, ref startIndex, ref endIndex);
                }
            }
            finally
            {
                // Undoes the widening done for parentheses, so the caller's indices again exclude
                // them.
                if (isEnclosedInParentheses)
                {
                    startIndex = startIndex + 1;
                    endIndex = endIndex - 1;
                }
            }
        }

        /// <summary>
        /// Casts a literal 0 compared with or assigned to an enum. "e == 0" becomes "e == (Color)0"
        /// and "e = 0" becomes "e = (Color)0" for enum type Color.
        /// </summary>
        private static void ConvertEnumZeroComparison(ref string code, string enumTypeName, ref int startIndex, ref int endIndex)
        {
            if (endIndex < code.Length)
            {
                char nextChar = ParseHelper.NextNonSpaceChar(code, endIndex);
                if (nextChar == '!' || nextChar == '=')
                {
                    // "==" is tested first, so "!=" is only checked when the operator is not an
                    // equality.
                    bool isEquality = ParseHelper.NextTextIs(code, endIndex, "==", true, true, true);
                    bool isInequality = !isEquality && ParseHelper.NextTextIs(code, endIndex, "!=", true, true, true);
                    // The first '!' or '=' after the object is taken as the operator's start.
                    // Comparison operands begin two characters after it.
                    int operatorIndex = code.IndexOf(nextChar, endIndex);

                    if (isEquality || isInequality)
                    {
                        if (ParseHelper.NextNonSpaceChar(code, operatorIndex + 2) == '0')
                        {
                            int zeroIndex = code.IndexOf('0', operatorIndex + 2);
                            string cast = "(" + enumTypeName + ")";
                            code = code.Insert(zeroIndex, cast);
                            return;
                        }
                    }
                    else if (nextChar == '=' && ParseHelper.NextNonSpaceChar(code, operatorIndex + 1) == '0')
                    {
                        // The remaining '=' case is a single-character operator, so the operand
                        // starts one character later.
                        int zeroIndex = code.IndexOf('0', operatorIndex + 1);
                        string cast = "(" + enumTypeName + ")";
                        code = code.Insert(zeroIndex, cast);
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites null checks, spaces out assignments of the null constant, and converts member
        /// access on the nullable. If the object is then used directly as an arithmetic or bitwise
        /// operand, ".value()" is appended so the C++ optional yields its value; for example "n +
        /// 1" becomes "n.value() + 1".
        /// </summary>
        private static void ConvertNullableAccess(ref string code, string objectName, string cppTypeArguments, string valueType, ref int startIndex, ref int endIndex)
        {
            TypeStringHelper.ConvertNullableChecks(ref code, objectName);
            code = ParseHelper.ReplaceText(code, "=" + Constants.NullValue, "= " + Constants.NullValue, true, false, true);
            MemberAccessConversion.ConvertNullableMemberAccess(ref code, objectName, valueType, ref startIndex, ref endIndex);

            // A following arithmetic or single-character bitwise operator needs the value; logical
            // "||" and "&&" do not.
            switch (ParseHelper.NextNonSpaceChar(code, endIndex))
            {
                case '%':
                case '*':
                case '+':
                case '-':
                case '/':
                case '^':
                    code = code.Insert(endIndex, ".value()");
                    return;
                case '|':
                    if (!ParseHelper.NextTextIs(code, endIndex, "||", true, false, true))
                    {
                        code = code.Insert(endIndex, ".value()");
                        return;
                    }
                    break;
                case '&':
                    if (!ParseHelper.NextTextIs(code, endIndex, "&&", true, false, true))
                    {
                        code = code.Insert(endIndex, ".value()");
                        return;
                    }
                    break;
            }

            // Otherwise the operator before the object decides. A single '|' adds ".value()". A
            // single '&' does so only when it is not the first character and the character before
            // it is not '>'.
            switch (ParseHelper.PreviousNonSpaceChar(code, startIndex - 1))
            {
                case '%':
                case '*':
                case '+':
                case '-':
                case '/':
                case '^':
                    code = code.Insert(endIndex, ".value()");
                    return;
                case '|':
                    if (!ParseHelper.PreviousTextIs(code, startIndex - 1, "||", true, false, true))
                        code = code.Insert(endIndex, ".value()");
                    return;
                case '&':
                    if (!ParseHelper.PreviousTextIs(code, startIndex - 1, "&&", true, false, true))
                    {
                        int ampersandIndex = code.LastIndexOf('&', startIndex - 1);
                        if (ampersandIndex > 0 && ParseHelper.PreviousNonSpaceChar(code, ampersandIndex - 1) != '>')
                            code = code.Insert(endIndex, ".value()");
                    }
                    return;
            }
        }
    }
}
