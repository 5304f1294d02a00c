/*
 * Works out what kind of C# type a variable has and then rewrites that variable's uses in one line
 * of converted text, which the code turns into Python forms such as lambda, None and self. The
 * constructor resolves the type name against the builtin, library, user and unresolved type
 * tables. It sets flags for primitives, enums, strings, nullables, delegates, collections and
 * structs, and collects members and operator overloads. It then builds child instances for an
 * array's element, a generic collection's element or an indexer's result type. Convert_Usages
 * starts at this instance and uses Next_Instance to follow chained indexing on the line, applying
 * the matching converters at each step. A static flag shared by all instances stops runaway
 * nesting when a type's first member has that same type.
 */
namespace CSharpToPythonConverter
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// One instance describes one type use: a name, generic arguments and an array suffix. The
    /// child instances it builds form a small tree that Convert_Usages walks as the line indexes
    /// deeper.
    /// </summary>
    internal sealed class Possible_Types : External_Dependency_Handler
    {
        /// <summary>
        /// Built from the same name, generics and normalized suffix. It converts the instance text
        /// at every step of Convert_Usages, and it converts list arguments when this instance is a
        /// list's element.
        /// </summary>
        private readonly Variable_Type_Handler _variable_Type_Handler;
        /// <summary>
        /// True when either delegate lookup below found something. Those lookups sit in branches
        /// that exclude each other, so at most one of the two info fields is set.
        /// </summary>
        private readonly bool _isDelegate;
        private readonly Delegate_Type_Info _delegateType;
        private readonly Delegate_Type_Info _libraryDelegateType;
        /// <summary>
        /// Set for numeric and other primitive builtin names. Such types are never classed as class
        /// or struct, and they never get an element search.
        /// </summary>
        private readonly bool _isPrimitive;
        /// <summary>
        /// Set only when the resolved full name is System.Nullable. The constructor then skips the
        /// element and indexer search.
        /// </summary>
        private readonly bool _isNullableStruct;
        private readonly bool _isWellKnownStringType;
        /// <summary>
        /// True for everything that is not a string, primitive or enum. That includes enumerators,
        /// nullables and delegates, so Object_Method_Converter runs for all of them.
        /// </summary>
        private readonly bool _isClassOrStruct;
        private readonly bool _isLibraryType;

        /// <summary>
        /// These flags come from Check_Collection_Type, which can run for the type itself, its
        /// bases and its interfaces, so several can be true together. Convert_Usages applies a
        /// single collection conversion: string first, then list, IEnumerable, dictionary and
        /// ICollection.
        /// </summary>
        private bool _containsDictionaryType;
        private bool _containsHashtable;
        private bool _containsConcDictionary;
        private bool _containsList;
        private bool _containsICollection;
        private bool _containsIEnumerable;

        /// <summary>
        /// The element of an array: the same name and generics with an empty suffix. For a suffix
        /// of "[][]" the element is therefore the plain type, not a one-rank array.
        /// </summary>
        private Possible_Types _arrayElementInstance;
        /// <summary>
        /// The element of a generic collection, taken from the last generic argument. For a
        /// two-argument dictionary this is the value type.
        /// </summary>
        private Possible_Types _elementInstance;
        /// <summary>
        /// Built from the type of the first entry in _typeMembers, for non-generic types that have
        /// members. Next_Instance follows it when a .get( call comes after the variable.
        /// </summary>
        private Possible_Types _indexerInstance;

        /// <summary>
        /// Set by any list or dictionary match. Convert_Usages then skips per-member conversion,
        /// even for user types.
        /// </summary>
        private bool _isCollectionType;

        public readonly bool _isAssignment;
        public readonly bool _isValueType;
        public readonly bool _isEnumerator;

        /// <summary>
        /// Static, so it is shared by every instance under construction. It is true only while an
        /// indexer instance whose type matches the outer type's own name is being built. That
        /// nested instance then skips its own indexer search, which would otherwise repeat without
        /// end.
        /// </summary>
        private static bool _checkingSpecialType;

        /// <summary>
        /// Only ever appended to, from every name Check_Collection_Type handles that is not a list,
        /// dictionary, ICollection or IEnumerable. Reaching the same type twice through bases and
        /// interfaces adds its overloads twice.
        /// </summary>
        private readonly List<Operator_Overload> _operatorOverloads = new List<Operator_Overload>();

        public Possible_Types(string typeName, string genericArguments, string arraySuffix, C_To_Python_Resx resx, bool isAssignment)
        {
            _resx = resx;

            // Generic_Count is computed only when arguments are given. Every later lookup passes
            // it, so a generic and a non-generic type with the same name resolve separately.
            if (genericArguments.Length > 0)
            {
                _genericArguments = genericArguments;
                Generic_Count = Generic_Arguments.Count_Arguments(_genericArguments);
            }

            User_Type userType;
            Library_Type libraryType;
            string fullTypeName, aliasTypeName;
            Type_Reference baseType;
            bool isNumeric;

            // The rank counts '[' characters in the normalized suffix. A normalized "[][]" gives
            // rank 2 and "[,]" gives rank 1. Next_Instance needs exactly that many index groups to
            // step to the element.
            if (arraySuffix.Length > 0)
            {
                _isArray = true;
                string suffix = arraySuffix;
                Array_Suffix.Normalize(ref suffix);
                _arraySuffix = suffix;
                _arrayRank = String_Helper.Count_Char(_arraySuffix, '[');
            }

            _typeName = typeName;
            // An empty fullTypeName is what sends the type down the user base-type walk below. It
            // also sends the member lookup to the alias, user or unresolved tables.
            Resolve_Type(isAssignment, out userType, out libraryType, out fullTypeName, out aliasTypeName);
            baseType = userType != null ? userType.Base_Type : null;

            _isAssignment = isAssignment;
            _isLibraryType = libraryType != null;
            _variable_Type_Handler = new Variable_Type_Handler(_typeName, _genericArguments, _arraySuffix);

            // The first matching branch decides the category. Numeric is tested before primitive
            // so that isNumeric is recorded, and library enums are tested before user enums.
            isNumeric = false;
            if (Builtin_Types.Is_Numeric_Type(_typeName))
            {
                isNumeric = true;
                _isPrimitive = true;
            }
            else if (Builtin_Types.Is_Primitive_Type(_typeName))
            {
                _isPrimitive = true;
            }
            else if (libraryType != null && libraryType.Kind == Type_Kind.EnumType)
            {
                _isEnum = true;
            }
            else if (userType != null && userType.Kind == Type_Kind.EnumType)
            {
                _isEnum = true;
            }
            else if (_typeName == "IEnumerator" || _typeName == "System.Collections.Generic.IEnumerator" || _typeName == "System.Collections.IEnumerator")
            {
                _isEnumerator = true;
            }
            else if (fullTypeName.Length > 0 && fullTypeName == "System.Nullable")
            {
                _isNullableStruct = true;
                if (_genericArguments.Length > 0)
                {
                    isNumeric = Builtin_Types.Is_Numeric_Type(Generic_Arguments.Last_Argument(_genericArguments));
                }
            }
            else if (fullTypeName != "System.Object")
            {
                if (fullTypeName == "System.String")
                {
                    _isWellKnownStringType = true;
                }
                else
                {
                    // The type's own name is checked first. Bases and interfaces are walked only
                    // when the name did not resolve to a full library name.
                    Check_Collection_Type(_typeName, Generic_Count);
                    if (fullTypeName.Length == 0)
                    {
                        Check_Base_Types(baseType, _typeName, Generic_Count, userType != null);
                    }
                }
            }

            if (!_isWellKnownStringType && !_isPrimitive && !_isEnum)
            {
                _isClassOrStruct = true;
            }

            // Numeric types, primitives, builtin reference types and enums are all treated as not
            // value types. Only library structs with an alias and user structs can set
            // _isValueType.
            if (isNumeric || _isPrimitive || Builtin_Types.Is_Builtin_Reference_Type(_typeName))
            {
                _isValueType = false;
            }
            else if (_isEnum)
            {
                _isValueType = false;
            }
            else
            {
                // A library struct counts as a value type only when it also resolved to an alias
                // name.
                if (libraryType != null && libraryType.Kind == Type_Kind.DotNetStructType)
                {
                    _isValueType = aliasTypeName.Length > 0;
                }
                else if (User_Types.Instance.Is_Struct(_typeName))
                {
                    _isValueType = true;
                }

                // Delegates are looked up only for non-value types. The source follows the same
                // order as the member lookup: full library name, then alias, then the user table
                // by the raw name.
                if (!_isValueType)
                {
                    if (fullTypeName.Length > 0)
                    {
                        _libraryDelegateType = Library_Types.Instance.Get_Delegate(fullTypeName, Generic_Count);
                        _isDelegate = _libraryDelegateType != null;
                    }
                    else if (aliasTypeName.Length > 0)
                    {
                        _libraryDelegateType = Library_Types.Instance.Get_Alias_Delegate(aliasTypeName, Generic_Count);
                        _isDelegate = _libraryDelegateType != null;
                    }
                    else
                    {
                        _delegateType = User_Types.Instance.Get_Delegate(_typeName, Generic_Count);
                        _isDelegate = _delegateType != null;
                    }
                }

                // Delegates get no member list. A null or empty list leaves _hasMembers false,
                // which also keeps the non-generic indexer search from running.
                if (!_isDelegate)
                {
                    if (fullTypeName.Length > 0)
                    {
                        _typeMembers = Library_Types.Instance.Get_Members(fullTypeName, Generic_Count);
                    }
                    else if (aliasTypeName.Length > 0)
                    {
                        _typeMembers = Library_Types.Instance.Get_Alias_Members(aliasTypeName, Generic_Count);
                    }
                    else if (userType != null)
                    {
                        _typeMembers = User_Types.Instance.Get_Members(userType.Name, Generic_Count);
                    }
                    else
                    {
                        _typeMembers = Unresolved_Types.Get_Members(_typeName, Generic_Count);
                    }
                    _hasMembers = _typeMembers != null && _typeMembers.Count > 0;
                }
            }

            // Arrays stop here. The element instance has an empty suffix, so this recursion ends
            // after one level, and an array never gets a collection element or an indexer of its
            // own.
            if (_arraySuffix.Length > 0)
            {
                _arrayElementInstance = new Possible_Types(_typeName, genericArguments, "", _resx, isAssignment);
                return;
            }

            // The element and indexer search runs only for types that can be indexed or
            // enumerated.
            if (!_isPrimitive && !_isWellKnownStringType && !_isDelegate && !_isEnum && !_isNullableStruct)
            {
                Find_Element_Types(isAssignment);
            }
        }

        /// <summary>
        /// A type counts as convertible when it is a string, an array or has members.
        /// Find_Element_Types sets _hasMembers for generic collections, so they count too.
        /// </summary>
        public bool _isConvertibleType
        {
            get
            {
                return _isWellKnownStringType || _isArray || _hasMembers;
            }
        }

        /// <summary>
        /// True when no collected overload is an increment. An empty list gives true.
        /// </summary>
        public bool _hasNoIncrementOverload
        {
            get
            {
                if (_operatorOverloads != null)
                {
                    foreach (Operator_Overload overload in _operatorOverloads)
                    {
                        if (overload.Operator == Operator_Kind.OpIncrement)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        public bool _hasNoDecrementOverload
        {
            get
            {
                if (_operatorOverloads != null)
                {
                    foreach (Operator_Overload overload in _operatorOverloads)
                    {
                        if (overload.Operator == Operator_Kind.OpDecrement)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// A user delegate wins over a library delegate. When neither is set, the result is false
        /// with a null out value.
        /// </summary>
        public bool Get_Delegate_Type(out Delegate_Type_Info delegateType)
        {
            if (_isDelegate)
            {
                if (_delegateType != null)
                {
                    delegateType = _delegateType;
                    return true;
                }

                if (_libraryDelegateType != null)
                {
                    delegateType = _libraryDelegateType;
                    return true;
                }
            }

            delegateType = null;
            return false;
        }

        /// <summary>
        /// Walks the base chain so that a type inherits collection flags and operator overloads
        /// from its ancestors. For a base that is not under System.: if it is a user type, its
        /// interfaces are checked and the walk recurses into its own base as a user type; otherwise
        /// its library interfaces are checked. Last, the current type's own implemented types or
        /// library interfaces are checked. Recursion stops at a null base or when an abort is
        /// requested.
        /// </summary>
        private void Check_Base_Types(Type_Reference baseType, string typeName, int genericCount, bool isUserType)
        {
            if (baseType != null)
            {
                Check_Collection_Type(baseType.Type_Name, baseType.Generic_Count);

                // Names under System. get no further lookup here. Their collection nature is
                // judged only by the name check just above.
                if (!String_Extensions.Starts_With(baseType.Type_Name, "System."))
                {
                    User_Type userBaseType;
                    if (User_Types.Instance.Try_Get_Type(baseType.Type_Name, baseType.Generic_Count, out userBaseType))
                    {
                        HashSet<Type_Reference> interfaces = new HashSet<Type_Reference>();
                        User_Types.Instance.Collect_Interfaces(userBaseType.Name, userBaseType.Generic_Count, interfaces);
                        foreach (Type_Reference implemented in interfaces)
                        {
                            Check_Collection_Type(implemented.Type_Name, implemented.Generic_Count);
                        }

                        // Checked before going up to the next base, so a requested abort stops the
                        // walk part-way and leaves the flags gathered so far.
                        if (App.Abort_Requested)
                        {
                            return;
                        }

                        Check_Base_Types(userBaseType.Base_Type, userBaseType.Name, userBaseType.Generic_Count, true);
                    }
                    else
                    {
                        HashSet<Library_Type_Reference> libraryInterfaces = Library_Types.Instance.Get_Interfaces(baseType.Type_Name, baseType.Generic_Count);
                        if (libraryInterfaces != null)
                        {
                            foreach (Library_Type_Reference libraryInterface in libraryInterfaces)
                            {
                                Check_Collection_Type(libraryInterface.Name, libraryInterface.Generic_Count);
                            }
                        }
                    }
                }
            }

            // User types list their implemented types through the user table. For each one that is
            // not under System., its library interfaces are also checked.
            if (isUserType)
            {
                HashSet<Type_Reference> implementedTypes = new HashSet<Type_Reference>();
                User_Types.Instance.Collect_Implemented_Types(typeName, genericCount, implementedTypes);
                foreach (Type_Reference implemented in implementedTypes)
                {
                    Check_Collection_Type(implemented.Type_Name, implemented.Generic_Count);

                    if (!String_Extensions.Starts_With(implemented.Type_Name, "System."))
                    {
                        HashSet<Library_Type_Reference> libraryInterfaces = Library_Types.Instance.Get_Interfaces(implemented.Type_Name, implemented.Generic_Count);
                        if (libraryInterfaces != null)
                        {
                            foreach (Library_Type_Reference libraryInterface in libraryInterfaces)
                            {
                                Check_Collection_Type(libraryInterface.Name, libraryInterface.Generic_Count);
                            }
                        }
                    }
                }
            }
            else if (!String_Extensions.Starts_With(typeName, "System."))
            {
                HashSet<Library_Type_Reference> libraryInterfaces = Library_Types.Instance.Get_Interfaces(typeName, genericCount);
                if (libraryInterfaces != null)
                {
                    foreach (Library_Type_Reference libraryInterface in libraryInterfaces)
                    {
                        Check_Collection_Type(libraryInterface.Name, libraryInterface.Generic_Count);
                    }
                }
            }
        }

        /// <summary>
        /// Sets flags from one type name. A list match returns at once. A dictionary also marks
        /// Hashtable or ConcurrentDictionary by exact name, and no dictionary reaches the overload
        /// lookup. The ICollection and IEnumerable names listed here are matched exactly. Any other
        /// name adds the user table's operator overloads for it.
        /// </summary>
        private void Check_Collection_Type(string typeName, int genericCount)
        {
            if (Collection_Converter.Is_List_Type(typeName))
            {
                _containsList = true;
                _isCollectionType = true;
                return;
            }

            if (Collection_Converter.Is_Dictionary_Type(typeName))
            {
                _containsDictionaryType = true;
                _isCollectionType = true;

                if (typeName == "Hashtable" || typeName == "System.Collections.Hashtable")
                {
                    _containsHashtable = true;
                    return;
                }

                if (typeName == "ConcurrentDictionary" || typeName == "System.Collections.Concurrent.ConcurrentDictionary")
                {
                    _containsConcDictionary = true;
                    return;
                }
            }
            else
            {
                switch (typeName)
                {
                    case "ICollection":
                    case "System.Collections.Generic.ICollection":
                        _containsICollection = true;
                        return;

                    case "IEnumerable":
                    case "System.Collections.Generic.IEnumerable":
                    case "System.Collections.IEnumerable":
                        _containsIEnumerable = true;
                        return;
                }

                // The third result of the lookup is discarded, and a null list adds nothing.
                List<Operator_Overload> overloads = User_Types.Instance.Get_Operator_Overloads(typeName, genericCount, out _);
                if (overloads != null)
                {
                    _operatorOverloads.AddRange(overloads);
                }
            }
        }

        /// <summary>
        /// False when there is no element instance, which is the case for arrays, non-generic types
        /// and generic collections whose element was rejected.
        /// </summary>
        public bool _elementHasMembers
        {
            get
            {
                return _elementInstance != null && _elementInstance._hasMembers;
            }
        }

        public bool _elementIsEnum
        {
            get
            {
                return _elementInstance != null && _elementInstance._isEnum;
            }
        }

        /// <summary>
        /// Reports the type that indexing returns. With useNestedIndexer and a second indexer level
        /// present, it skips one level, so the caller gets the type two .get( calls deep. The array
        /// suffix is always empty. With no indexer it returns false and empty strings.
        /// </summary>
        protected override bool Get_Indexer_Type(bool useNestedIndexer, out string typeName, out string genericArguments, out string arraySuffix)
        {
            if (_indexerInstance != null)
            {
                if (useNestedIndexer && _indexerInstance._indexerInstance != null)
                {
                    typeName = _indexerInstance._indexerInstance._typeName;
                    genericArguments = _indexerInstance._indexerInstance._genericArguments;
                    arraySuffix = "";
                }
                else
                {
                    typeName = _indexerInstance._typeName;
                    genericArguments = _indexerInstance._genericArguments;
                    arraySuffix = "";
                }
                return true;
            }

            typeName = "";
            genericArguments = "";
            arraySuffix = "";
            return false;
        }

        /// <summary>
        /// Generic types whose name is a known generic collection get an element instance from
        /// their last generic argument. Non-generic types with members get an indexer instance from
        /// their first member's type. Generic types that are not collections get neither.
        /// </summary>
        private void Find_Element_Types(bool isAssignment)
        {
            if (_genericArguments.Length > 0)
            {
                _isGenericCollection = Type_Name_Helper.Is_Generic_Collection(_typeName);
                if (_isGenericCollection)
                {
                    string elementType = Generic_Arguments.Last_Argument(_genericArguments);
                    // An empty last argument, or one containing '(' such as a tuple type, turns
                    // the collection flag back off and builds no element.
                    if (elementType.Length == 0)
                    {
                        _isGenericCollection = false;
                        return;
                    }

                    if (String_Extensions.Contains_Char(elementType, '('))
                    {
                        _isGenericCollection = false;
                        return;
                    }

                    // Forced true even if the member lookup found nothing, so _isConvertibleType
                    // holds for every accepted generic collection.
                    _hasMembers = true;

                    string elementName, elementGenerics, elementArray;
                    Type_Name_Helper.Split_Type(elementType, out elementName, out elementGenerics, out elementArray);
                    _elementInstance = new Possible_Types(elementName, elementGenerics, elementArray, new C_To_Python_Resx(), isAssignment);
                    return;
                }
            }
            else if (_hasMembers && !_checkingSpecialType && _typeMembers != null)
            {
                string memberType, memberGenerics, memberArray;
                _typeMembers[0].Get_Type_Parts(out memberType, out memberGenerics, out memberArray);

                string simpleName = Type_Name_Helper.Strip_Namespace(memberType);
                // For example, with _typeName "Node" and a first member of type "Ns.Node", the
                // stripped name is "Node" and the flag becomes true. The nested "Ns.Node" instance
                // then builds no indexer of its own. A _typeName of "Outer.Node" also matches
                // through the "." + name suffix test.
                _checkingSpecialType = _typeName == simpleName || String_Extensions.Ends_With(_typeName, "." + simpleName);
                // The finally clause clears the shared flag even when construction throws, so
                // later instances are not blocked from building indexers.
                try
                {
                    _indexerInstance = new Possible_Types(memberType, memberGenerics, memberArray, new C_To_Python_Resx(), isAssignment);
                }
                finally
                {
                    _checkingSpecialType = false;
                }
            }
        }

        /// <summary>
        /// Steps from this instance to the one the next access on the line yields. On success it
        /// appends the access text to expression, moves position past it and reports the kind of
        /// step. It returns null when nothing follows or the access does not fit the shape the
        /// instance expects.
        /// </summary>
        private Possible_Types Next_Instance(ref string line, ref string expression, ref int position, out Instance_Type instanceType)
        {
            instanceType = Instance_Type.None;

            if (_isArray)
            {
                // Brackets that start with ']', ',' or '[' are skipped, since "[]" and "[,]" are
                // array syntax rather than an index.
                if (position < line.Length && String_Helper.Next_Non_Space_Char(line, position) == '[')
                {
                    int open = line.IndexOf('[', position);
                    char next = String_Helper.Next_Non_Space_Char(line, open + 1);
                    if (next != ']' && next != ',' && next != '[')
                    {
                        int groups;
                        int close = Bracket_Helper.Find_Index_Groups_End(line, open, _arrayRank, out groups);
                        if (close > -1)
                        {
                            position = close + 1;
                            // The position moves past the brackets even when the group count is
                            // wrong, but only a full index steps to the element. With "[][]" (rank
                            // 2), "a[i][j]" yields 2 groups and returns the element, while "a[i]"
                            // yields 1 and returns null.
                            if (groups == _arrayRank)
                            {
                                // Text is appended from the '[' itself, so spaces between the name
                                // and the bracket are left out of expression.
                                expression = expression + line.Substring(open, 1 + close - open);
                                if (_arrayElementInstance != null)
                                {
                                    instanceType = Instance_Type.ArrayObjectType;
                                    return _arrayElementInstance;
                                }
                                return null;
                            }
                        }
                    }
                }
            }
            else if (_isGenericCollection)
            {
                if (_elementInstance == null)
                {
                    return null;
                }

                // A generic collection element is reached either by a bracket index or by a .get(
                // call. Both append the text from position through the closing bracket.
                if (position < line.Length)
                {
                    if (String_Helper.Next_Non_Space_Char(line, position) == '[')
                    {
                        int open = line.IndexOf('[', position);
                        int close = Bracket_Helper.Find_Closing(line, open);
                        if (close > -1)
                        {
                            expression = expression + line.Substring(position, 1 + close - position);
                            position = close + 1;
                            instanceType = Instance_Type.GenericCollectionElement;
                            return _elementInstance;
                        }
                    }
                    else if (String_Helper.Is_Word_At(line, position, ".get(", false, true, true))
                    {
                        int open = line.IndexOf('(', position);
                        int close = Bracket_Helper.Find_Closing(line, open);
                        if (close > -1)
                        {
                            expression = expression + line.Substring(position, 1 + close - position);
                            position = close + 1;
                            instanceType = Instance_Type.GenericCollectionElement;
                            return _elementInstance;
                        }
                    }
                }
            }
            else if (_indexerInstance != null && position < line.Length && String_Helper.Is_Word_At(line, position, ".get(", false, true, true))
            {
                int open = line.IndexOf('(', position);
                if (String_Helper.Next_Non_Space_Char(line, open + 1) != ')')
                {
                    int close = Bracket_Helper.Find_Closing(line, open);
                    if (close > -1)
                    {
                        expression = expression + line.Substring(position, 1 + close - position);
                        position = close + 1;
                        instanceType = Instance_Type.NonGenericTypeWithIndexer;
                        return _indexerInstance;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// start and end mark the variable's text in line, with end exclusive. Both are updated as
        /// the line is rewritten, so the caller can locate the converted text afterwards.
        /// </summary>
        public void Convert_Usages(ref string line, bool isStatement, ref int start, ref int end, string containingMethod, List<string> extraLines, ref int extraLineIndex)
        {
            Possible_Types current = this;
            bool parenthesized = Type_Name_Helper.Is_Parenthesized(line, start, end);
            // A parenthesized reference is widened by one character on each side while it is
            // converted. The finally block narrows it back on every exit, including early returns.
            if (parenthesized)
            {
                end = end + 1;
                start = start - 1;
            }

            try
            {
                string expression = line.Substring(start, end - start);
                int innerStart, innerEnd;
                bool first;

                // An inner expression is converted first by recursion, with its inclusive end made
                // exclusive. If the outer text is no longer at start afterwards, start and end are
                // moved to its nearest new position, or left alone when it is gone, and this call
                // stops.
                if (Expression_Helper.Find_Inner_Expression(line, start, end, out innerStart, out innerEnd))
                {
                    if (App.Abort_Requested)
                    {
                        return;
                    }

                    int innerStop = innerEnd + 1;
                    Convert_Usages(ref line, false, ref innerStart, ref innerStop, containingMethod, extraLines, ref extraLineIndex);

                    int found = String_Helper.Find_Nearest(line, expression, start, true);
                    if (found != start)
                    {
                        if (found > -1)
                        {
                            start = found;
                            end = start + expression.Length;
                        }
                        return;
                    }
                }

                first = true;
                // The first pass converts this instance. Each later pass steps one access deeper
                // through Next_Instance, using end as the scan position. start stays fixed, so
                // expression grows, for example from "a" to "a[0]" to "a[0][1]". The loop ends
                // when the current instance has no element, indexer or array part.
                while (first || current._isGenericCollection || current._indexerInstance != null || current._isArray)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        Instance_Type instanceType;
                        current = current.Next_Instance(ref line, ref expression, ref end, out instanceType);
                        if (current == null)
                        {
                            return;
                        }
                    }

                    current._variable_Type_Handler.Convert_Instance(ref line, containingMethod, ref start, ref end);

                    if (current._isArray)
                    {
                        Collection_Converter.Convert_Array(ref line, expression, ref start, ref end);
                    }
                    else
                    {
                        // Member-by-member conversion applies only to user types with members that
                        // are not collections. Library and collection types rely on the converters
                        // below instead.
                        if (current._hasMembers && current._typeMembers != null && !current._isLibraryType && !current._isCollectionType)
                        {
                            foreach (Type_Member member in current._typeMembers)
                            {
                                member.Convert_Usage(ref line, expression, ref start, ref end);
                            }
                        }

                        if (current._isDelegate)
                        {
                            if (current._delegateType != null || current._libraryDelegateType != null)
                            {
                                // A delegate assignment that fails to convert skips the remaining
                                // steps for this pass and lets the loop try the next access. A
                                // successful one ends the whole conversion, because the line has
                                // been rewritten.
                                if (!Convert_Delegate_Assignment(ref line, start, end, current, current._typeName, current._genericArguments))
                                {
                                    continue;
                                }
                                return;
                            }
                        }

                        // Operator conversion receives the extra line buffer and its index, so it
                        // can emit extra lines next to this one.
                        if (current._operatorOverloads.Count > 0)
                        {
                            Operator_Converter.Convert_Operators(ref line, expression, current._typeName, current._operatorOverloads, extraLines, ref extraLineIndex, ref start, ref end);
                        }

                        if (current._isClassOrStruct)
                        {
                            Object_Method_Converter.Convert(ref line, expression, ref start, ref end);
                        }

                        if (current._isWellKnownStringType)
                        {
                            Collection_Converter.Convert_String(ref line, expression, ref start, ref end);
                        }
                        else if (current._containsList)
                        {
                            Collection_Converter.Convert_List(ref line, expression, ref start, ref end);

                            // After a list is converted, a single-argument .append( right after
                            // the list text gets its argument converted as the element type. A
                            // call whose argument splits at a top-level comma is left alone.
                            if (end < line.Length && String_Helper.Is_Word_At(line, end, ".append(", false, true, true))
                            {
                                int open = line.IndexOf('(', end);
                                int close = Bracket_Helper.Find_Closing(line, open);
                                if (close > -1)
                                {
                                    string argument = Bracket_Helper.Get_Enclosed(line, open, close);
                                    if (argument.Length > 0 && String_Helper.Split_Top_Level(argument, ',', false).Length == 1 && current._elementInstance != null)
                                    {
                                        string converted = argument;
                                        if (converted.Length > 0 && current._elementInstance._variable_Type_Handler.Convert_Argument(ref converted, containingMethod, isStatement, false))
                                        {
                                            line = String_Extensions.Replace_At(line, open + 1, close - open - 1, converted);
                                        }
                                    }
                                }
                            }
                            else if (end < line.Length && String_Helper.Is_Word_At(line, end, ".insert(", false, true, true))
                            {
                                int open = line.IndexOf('(', end);
                                int close = Bracket_Helper.Find_Closing(line, open);
                                if (close > -1)
                                {
                                    string arguments = Bracket_Helper.Get_Enclosed(line, open, close);
                                    if (arguments.Length > 0)
                                    {
                                        string[] argumentList = String_Helper.Split_Top_Level(arguments, ',', false);
                                        if (argumentList.Length == 2 && current._elementInstance != null)
                                        {
                                            string value = argumentList[1].Trim();
                                            if (value.Length > 0 && current._elementInstance._variable_Type_Handler.Convert_Argument(ref value, containingMethod, isStatement, false))
                                            {
                                                line = String_Extensions.Replace_At(line, open + 1, close - open - 1, argumentList[0].Trim() + ", " + value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (current._containsIEnumerable)
                        {
                            Collection_Converter.Convert_Enumerable(ref line, expression, ref start, ref end);
                        }
                        else if (current._containsDictionaryType)
                        {
                            Collection_Converter.Convert_Dictionary(ref line, expression, ref start, ref end, current._containsConcDictionary, current._containsHashtable);
                        }
                        else if (current._containsICollection)
                        {
                            Collection_Converter.Convert_Collection(ref line, expression, ref start, ref end);
                        }
                    }
                }
            }
            finally
            {
                if (parenthesized)
                {
                    start = start + 1;
                    end = end - 1;
                }
            }
        }

        /// <summary>
        /// Rewrites "name = something" for a delegate-typed variable into a call to the delegate's
        /// wrapper. The result is true only when the line was taken as such an assignment. Compound
        /// forms such as "+=" never match, because the next non-space character after the name is
        /// not '='. Any text before the name must equal the type name plus its generic arguments,
        /// which is the shape of a declaration.
        /// </summary>
        private static bool Convert_Delegate_Assignment(ref string line, int start, int end, Possible_Types instance, string typeName, string genericArguments)
        {
            if (end >= line.Length)
            {
                return false;
            }

            if (String_Helper.Next_Non_Space_Char(line, end) == '=')
            {
                int equals = line.IndexOf('=', end);
                // "==" is a comparison, not an assignment.
                if (equals + 1 < line.Length && line[equals + 1] == '=')
                {
                    return false;
                }

                if (line.Substring(0, start).Trim().Length > 0 && line.Substring(0, start).Trim() != typeName + genericArguments)
                {
                    return false;
                }

                string nextWord;
                int arrow;
                string lambdaParameters;
                bool hasBody, convert;
                string methodName;
                bool isPlainReference;
                string lambdaBody;

                if (String_Helper.Next_Non_Space_Char(line, equals + 1) == '(')
                {
                    int open = line.IndexOf('(', equals + 1);
                    int close = Bracket_Helper.Find_Closing(line, open);
                    // For a whole right side in parentheses followed by a final ';', such as "f =
                    // (Handler);", both parentheses are removed. The closing one goes first so
                    // that the opening index stays valid.
                    if (close > 0 && close + 2 == line.Length && line[close + 1] == ';')
                    {
                        line = line.Remove(close, 1);
                        line = line.Remove(open, 1);
                    }
                }

                nextWord = Identifier_Helper.Next_Word(line, equals + 1);
                arrow = -1;
                lambdaParameters = "";
                hasBody = false;
                convert = false;
                methodName = "";
                isPlainReference = false;
                lambdaBody = "";

                // For "new", the parser either returns a method name, which is then wrapped, or
                // marks a lambda. For a lambda, the text between the parameter end and "=>" loses
                // its outer parentheses, and each parameter is passed through Convert_Identifier.
                // Any other form makes this method return false.
                if (nextWord == "new")
                {
                    int newIndex = String_Extensions.Index_Of(line, "new", equals + 1);
                    int parametersEnd, bodyStart;
                    bool isLambda;
                    New_Delegate_Parser.Parse(line, newIndex, out methodName, out isPlainReference, out parametersEnd, out bodyStart, out isLambda);
                    if (methodName.Length > 0)
                    {
                        convert = true;
                    }
                    else if (isLambda)
                    {
                        arrow = String_Extensions.Index_Of(line, "=>", parametersEnd);
                        if (arrow > parametersEnd)
                        {
                            // Keeps only the parameter names, as for a lambda assigned directly.
                            string parameters = line.Substring(parametersEnd, arrow - parametersEnd).Trim();
                            if (parameters.Length > 1 && parameters[0] == '(' && parameters[parameters.Length - 1] == ')')
                            {
                                parameters = parameters.Substring(1, parameters.Length - 2).Trim();
                            }
                            if (parameters.Length > 0)
                            {
                                string[] parameterList = String_Helper.Split_Top_Level(parameters, ',', false);
                                for (int index = 0; index < parameterList.Length; index++)
                                {
                                    if (index > 0)
                                    {
                                        lambdaParameters += ", ";
                                    }
                                    lambdaParameters += Identifier_Helper.Convert_Identifier(parameterList[index].Trim(), -1);
                                }
                            }
                        }
                        if (bodyStart > -1)
                        {
                            hasBody = true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (methodName.Length == 0)
                {
                    // A right side that starts with a parenthesis is taken as a lambda with a
                    // parameter list. Each parameter is converted, and a default value is kept as
                    // "name = value". A parenthesis not followed by "=>" rejects the assignment.
                    if (nextWord.Length == 0)
                    {
                        if (String_Helper.Next_Non_Space_Char(line, equals + 1) == '(')
                        {
                            int open = line.IndexOf('(', equals + 1);
                            int close = Bracket_Helper.Find_Closing(line, open);
                            if (close > -1 && close < line.Length - 1)
                            {
                                if (String_Helper.Is_Word_At(line, close + 1, "=>", true, true, true))
                                {
                                    arrow = String_Extensions.Index_Of(line, "=>", close + 1);
                                    // hasBody needs at least one character between "=>" and the
                                    // line's last character. For "f = () =>;" the ';' sits right
                                    // after the arrow, so nothing is converted.
                                    hasBody = arrow + 2 < line.Length - 1;

                                    string parameters = line.Substring(open + 1, close - open - 1);
                                    if (parameters.Length > 0)
                                    {
                                        string[] parameterList = String_Helper.Split_Top_Level(parameters, ',', false);
                                        lambdaParameters = "";
                                        for (int index = 0; index < parameterList.Length; index++)
                                        {
                                            if (index > 0)
                                            {
                                                lambdaParameters += ", ";
                                            }

                                            string defaultValue;
                                            int assign = parameterList[index].IndexOf('=');
                                            string parameterName;
                                            if (assign > -1)
                                            {
                                                defaultValue = parameterList[index].Substring(assign + 1).TrimStart();
                                                parameterName = Identifier_Helper.Convert_Identifier(parameterList[index].Substring(0, assign).Trim(), -1);
                                            }
                                            else
                                            {
                                                defaultValue = "";
                                                parameterName = Identifier_Helper.Convert_Identifier(parameterList[index].Trim(), -1);
                                            }

                                            if (defaultValue.Length > 0)
                                            {
                                                lambdaParameters = lambdaParameters + parameterName + " = " + defaultValue;
                                            }
                                            else
                                            {
                                                lambdaParameters += parameterName;
                                            }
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
                        // A single word followed by "=>" is a one-parameter lambda. Unlike the
                        // parenthesized form, the word is used as is, without Convert_Identifier.
                        int afterWord = String_Extensions.Index_Of(line, nextWord, equals + 1) + nextWord.Length;
                        if (String_Helper.Is_Word_At(line, afterWord, "=>", true, true, true))
                        {
                            arrow = String_Extensions.Index_Of(line, "=>", afterWord);
                            hasBody = arrow + 2 < line.Length - 1;
                            lambdaParameters = nextWord;
                        }
                    }

                    // With no arrow, a right side that ends with its first word once trailing ';'
                    // and spaces are trimmed is a method reference. For example, "h = OnClick;"
                    // gives methodName "OnClick".
                    if (arrow == -1 && String_Extensions.Ends_With(line.Substring(equals + 1).TrimEnd(';', ' '), nextWord))
                    {
                        methodName = nextWord;
                        convert = true;
                    }
                }

                // A lambda with no body leaves convert false, so the line is not changed.
                if (arrow > -1)
                {
                    if (hasBody)
                    {
                        Get_Lambda_Body(line, arrow, out lambdaBody);
                        convert = true;
                    }
                }

                if (convert)
                {
                    // The wrapper is named after the user delegate, then the library delegate,
                    // falling back to the declared type name.
                    string wrapperName;
                    if (instance._delegateType != null)
                    {
                        wrapperName = instance._delegateType.Name;
                    }
                    else if (instance._libraryDelegateType != null)
                    {
                        wrapperName = instance._libraryDelegateType.Name;
                    }
                    else
                    {
                        wrapperName = typeName;
                    }

                    // A bare identifier gets the current self reference as a prefix. A leading
                    // "this." is replaced by it, or simply dropped when there is no self
                    // reference. Other dotted names are kept as they are.
                    if (methodName.Length > 0)
                    {
                        string selfReference = Conversion_Context.Instance.Get_Self_Reference();
                        if (methodName.IndexOf('.') == -1)
                        {
                            if (selfReference.Length > 0 && Identifier_Helper.Is_Identifier(methodName))
                            {
                                methodName = selfReference + "." + methodName;
                            }
                        }
                        else if (String_Extensions.Starts_With(methodName, "this."))
                        {
                            if (selfReference.Length > 0)
                            {
                                methodName = selfReference + "." + methodName.Substring("this.".Length);
                            }
                            else
                            {
                                methodName = methodName.Substring("this.".Length);
                            }
                        }

                        // Everything after '=' is replaced, including the trailing ';'. A plain
                        // reference to a static method is passed with None as the second argument;
                        // every other method reference is passed with self.
                        if (isPlainReference && User_Types.Instance.Is_Static_Method(methodName))
                        {
                            line = line.Substring(0, equals + 1) + " " + wrapperName + "(" + methodName + ", None)";
                        }
                        else
                        {
                            line = line.Substring(0, equals + 1) + " " + wrapperName + "(" + methodName + ", self)";
                        }
                    }
                    else if (lambdaBody.Length > 0)
                    {
                        if (lambdaParameters.Length > 0)
                        {
                            line = line.Substring(0, equals + 1) + " " + wrapperName + "(lambda " + lambdaParameters + " : " + lambdaBody + ", None)";
                        }
                        else
                        {
                            line = line.Substring(0, equals + 1) + " " + wrapperName + "(lambda : " + lambdaBody + ", None)";
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The body starts two characters past the arrow. When the arrow sits inside round
        /// brackets, as in "f = new D(x =&gt; x * 2);", the body stops at the enclosing ')' and
        /// keeps only the first top-level comma part, giving "x * 2". Otherwise it runs to the end
        /// of the line, with every trailing ';' trimmed.
        /// </summary>
        private static void Get_Lambda_Body(string line, int arrow, out string body)
        {
            int bodyStart = arrow + 2;

            if (Bracket_Helper.Is_Inside(line, arrow, Bracket_Kind.Round))
            {
                int open = Bracket_Helper.Find_Opening(line, arrow, Bracket_Kind.Round);
                int close = Bracket_Helper.Find_Closing(line, open);
                if (close > -1)
                {
                    string[] parts = String_Helper.Split_Top_Level(line.Substring(bodyStart, close - bodyStart).Trim(), ',', false);
                    body = parts[0];
                    return;
                }

                // The enclosing bracket was not closed, so the rest of the line is used as the
                // body, as for a lambda outside brackets.
                body = line.Substring(bodyStart).Trim().TrimEnd(';');
                return;
            }

            body = line.Substring(bodyStart).Trim().TrimEnd(';');
        }
    }
}
