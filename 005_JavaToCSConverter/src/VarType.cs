/*
 * Describes one variable type in the source being converted to C++, and rewrites the text of
 * expressions that have that type. The constructor first resolves aliases and converts the type
 * arguments. It can turn arrays into std::vector, records top-scope uses of the type, and sets
 * kind flags from the type name; for types that are not library types it also reads base types and
 * interfaces from the type hierarchy. Arrays and list types get a nested VarType for their
 * elements, so that indexing can be followed into the element's type. ConvertUsage takes a code
 * string and the start/end span of an expression, both by ref, and walks through subscripts and
 * get calls. The member access after the span goes to the one converter picked by the first
 * matching flag.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Represents the type of a variable in the code being converted.
/// The constructor records what kind of type it is: array, string, 'StringBuilder', 'Object', 'std::type_info',
/// optional, enum, iterator, functional type, or one of the STL containers it converts to.
/// For arrays and lists the element type is kept as a nested 'VarType'.
/// The static 'ConvertUsage' method converts the member accesses that follow an expression of this type.
/// </summary>
internal sealed class VarType : VarTypeBase
{
    /// <summary>
    /// Converter for the type's own name, arguments and array suffix. ConvertUsage runs it on the
    /// current span before any member handling, and the vector push_back step reuses the element
    /// type's converter on the pushed argument.
    /// </summary>
    private readonly TypeConversion mConversion;
    private readonly bool mHasTypeArguments;
    /// <summary>
    /// When set, ConvertUsage leaves a '.length' that follows an array untouched.
    /// </summary>
    private readonly bool mIsReturnType;
    /// <summary>
    /// Consulted before any flag-based conversion in ConvertUsage; a successful replacement ends
    /// the conversion of that expression.
    /// </summary>
    private readonly List<MemberReplacement> mMemberReplacements;
    private readonly bool mIsString;
    private readonly bool mIsStringBuilder;
    private readonly bool mIsObject;
    private readonly bool mIsTypeInfo;
    /// <summary>
    /// Set only when an array became a std::vector. Because of it the constructor skips name-based
    /// flag setting, so ConvertUsage reaches the array-vector converter unless an earlier flag in
    /// its order is set.
    /// </summary>
    private readonly bool mIsArrayVector;
    /// <summary>
    /// The flags from here to mIsUnorderedSet cannot be readonly because SetTypeFlags, a method
    /// outside the constructor, assigns them. Several can be true at once, from the type and each
    /// supertype, but ConvertUsage acts only on the first one in its else-if order.
    /// </summary>
    private bool mIsOptional;
    private bool mIsCloseable;
    private bool mIsSpecialType;
    private bool mIsMap;
    private bool mIsVector;
    private bool mIsStdList;
    private bool mIsStack;
    private bool mIsSet;
    private bool mIsUnorderedSet;
    /// <summary>
    /// Built only when an array suffix remains after construction. It holds the scalar element type
    /// for any rank, which matches GetElementType requiring all ArrayRank subscripts before it
    /// returns this.
    /// </summary>
    private VarType mArrayElementType;
    /// <summary>
    /// Built from the first type argument of a list type and used for indexing, unboxing removal
    /// and the conversion of push_back arguments.
    /// </summary>
    private VarType mListElementType;

    public readonly bool IsFunctionalType;
    /// <summary>
    /// False for type parameters, enums and primitive names; true for every other type.
    /// </summary>
    public readonly bool MayBeNull;
    public readonly string EnumName;
    public readonly string EnumFullName;
    public readonly bool IsIterator;

    /// <summary>
    /// Single method name found by LambdaConversion. When it stays empty, ConvertUsage accepts any
    /// name from FunctionalInterfaces.MethodNames instead.
    /// </summary>
    private readonly string mFunctionalMethodName = "";

    /// <summary>
    /// Assigned only for iterators, and stays OtherType when none of the dictionary cases match.
    /// </summary>
    public readonly CollectionKind IteratedCollectionKind = CollectionKind.OtherType;

    /// <summary>
    /// Kept on the instance across ConvertUsage calls, because TryConvertIteratorMember can update
    /// it and the value is written back.
    /// </summary>
    public string IteratorVariable { get; private set; } = "";

    public VarType(string javaType, string convertedType, string typeArguments, string arraySuffix, bool isReturnType,
        bool isIterator, bool isDictKeyCollection, bool isDictValueCollection, ConversionContext context, bool isTypeParameter)
    {
        string aliasType, aliasArguments;
        // Alias resolution replaces both the converted name and the arguments before anything
        // else, so every later step works on the alias.
        if (TypeAliases.TryResolve(javaType, typeArguments, out aliasType, out aliasArguments))
        {
            convertedType = aliasType;
            typeArguments = aliasArguments;
        }

        // Raw generic types get 'Object' as their type argument.
        if (typeArguments.Length == 0 && FunctionalInterfaces.IsGenericInterface(javaType))
        {
            // A raw generic interface is then treated as if '<Object>' had been written, so
            // mHasTypeArguments below becomes true for it.
            typeArguments = "<Object>";
        }

        ConvertedName = convertedType;
        JavaName = javaType;
        TypeArguments = typeArguments;
        Context = context;
        mHasTypeArguments = typeArguments.Length > 0;

        if (mHasTypeArguments)
        {
            string convertedArguments = TypeArguments;
            // The converted arguments are stored apart from TypeArguments, which keeps the Java
            // text. TypeArgumentCount is counted on the converted form.
            TypeArgumentConverter.Convert(ref convertedArguments);
            ConvertedTypeArguments = convertedArguments;
            TypeArgumentCount = TypeArgumentHelper.Count(ConvertedTypeArguments);
        }

        if (arraySuffix.Length > 0)
        {
            IsArray = true;
            // The rank is the number of '[' in the suffix, so "[][]" gives 2.
            ArrayRank = ParseHelper.CountChar(arraySuffix, '[');
            ArraySuffix = arraySuffix;
        }

        TypeDeclaration declaration;
        bool isDeclared;
        // When the type has no declaration in the hierarchy, baseType is null and no enum or
        // supertype information is used.
        FindTypeDeclaration(out declaration, out isDeclared);
        TypeReference baseType;
        if (isDeclared)
        {
            baseType = declaration.BaseType;
        }
        else
        {
            baseType = null;
        }

        if (Options.FunctionalOptions.ConvertFunctionalCalls)
        {
            // Evaluated only when the option is on. Otherwise IsFunctionalType stays false and the
            // functional branch of ConvertUsage is never taken.
            IsFunctionalType = LambdaConversion.IsFunctionalType(ConvertedName, out mFunctionalMethodName);
        }

        // For names starting with "java." or "std::", inherited flags are not looked up; only the
        // type's own name sets flags.
        bool isLibraryType = StringHelper.StartsWithOrdinal(ConvertedName, "java.") ||
            StringHelper.StartsWithOrdinal(ConvertedName, "std::");
        // Computed from the Java name and arguments before the vector conversion below rewrites
        // them.
        mMemberReplacements = GetMemberReplacements(JavaName, TypeArguments, baseType);

        // Arrays converted to 'std::vector'.
        if (IsArray && Options.ArrayOptions.UseVectors)
        {
            Context.RequireVector();
            mHasTypeArguments = true;
            mIsArrayVector = true;
            isLibraryType = true;
            // The values pass through locals so that ConvertToVector can rewrite them by
            // reference; the results are then written back.
            string suffix = ArraySuffix;
            string name = ConvertedName;
            string originalName = JavaName;
            string convertedArguments = ConvertedTypeArguments;
            string arguments = TypeArguments;
            ArrayConverter.ConvertToVector(ref suffix, ref name, ref originalName, ref convertedArguments, ref arguments);
            ArraySuffix = suffix;
            ConvertedName = name;
            JavaName = originalName;
            ConvertedTypeArguments = convertedArguments;
            TypeArguments = arguments;
            // From here on the type counts as a generic with one argument and not as an array, so
            // ConvertUsage never takes its array paths. Whether mArrayElementType is built depends
            // on the suffix that ConvertToVector leaves.
            TypeArgumentCount = 1;
            IsArray = false;
            ArrayRank = 0;
        }

        // Classified after any vector rewrite, so it sees the final converted name.
        BuiltInKind builtInKind = BuiltInTypes.GetKind(ConvertedName);
        mIsReturnType = isReturnType;

        // Use is recorded only when the context's ScopeLevel is -1 and the program being converted
        // does not define the name, together with the argument count, or 0 when there are no
        // converted arguments.
        if (Context.ScopeLevel == -1 && !ProgramTypes.Instance.IsDefined(ConvertedName))
        {
            if (ConvertedTypeArguments.Length > 0)
            {
                TypeUsage.Record(ConvertedName, TypeArgumentCount);
            }
            else
            {
                TypeUsage.Record(ConvertedName, 0);
            }
        }

        // An enum needs a declaration. Its short and full names feed the qualifier and helper-call
        // rewriting in ConvertEnumUsage.
        if (isDeclared && declaration.Kind == TypeKind.EnumType)
        {
            IsEnum = true;
            EnumName = declaration.Name;
            EnumFullName = declaration.FullName;
        }

        // For example, a declared enum or a primitive name gives false even when it is not a type
        // parameter.
        MayBeNull = !isTypeParameter && !IsEnum && !JavaTypes.IsPrimitive(ConvertedName);

        // A type is an iterator either because the caller says so or because its converted name
        // ends in "::const_iterator".
        IsIterator = isIterator || StringHelper.EndsWithOrdinal(ConvertedName, "::const_iterator");
        if (IsIterator)
        {
            // The cases are checked in order: key collection, value collection, Map.Entry (only
            // when the caller flagged an iterator), then a name starting with std::map or
            // std::unordered_map, as in "std::map<K,V>::const_iterator".
            if (isDictKeyCollection)
            {
                IteratedCollectionKind = CollectionKind.DictionaryKeyCollectionType;
            }
            else if (isDictValueCollection)
            {
                IteratedCollectionKind = CollectionKind.DictionaryValueCollectionType;
            }
            else if (isIterator && ConvertedName == "java.util.Map.Entry")
            {
                IteratedCollectionKind = CollectionKind.DictionaryType;
            }
            else if (StringHelper.StartsWithOrdinal(ConvertedName, "std::map") ||
                StringHelper.StartsWithOrdinal(ConvertedName, "std::unordered_map"))
            {
                IteratedCollectionKind = CollectionKind.DictionaryType;
            }
        }

        // This tests the parameter, not IsIterator. A type that is an iterator only because of its
        // "::const_iterator" suffix matches neither this branch nor the next, so it gets no type
        // flags.
        if (isIterator)
        {
            SetTypeFlags(ConvertedName);
            if (!isLibraryType)
            {
                AddInheritedTypeFlags(baseType, ConvertedName, TypeArgumentCount, isDeclared);
            }
        }
        else if (!mIsArrayVector && !IsIterator)
        {
            // String and Object types never reach SetTypeFlags, so they never get container,
            // Closeable or optional flags.
            if (builtInKind == BuiltInKind.String)
            {
                mIsString = true;
            }
            else if (builtInKind == BuiltInKind.Object)
            {
                mIsObject = true;
            }
            else if (builtInKind == BuiltInKind.None)
            {
                // StringBuilder and std::type_info are matched exactly on the converted name;
                // every other non-built-in name goes through SetTypeFlags.
                if (ConvertedName == "StringBuilder")
                {
                    mIsStringBuilder = true;
                }
                else if (ConvertedName == "std::type_info")
                {
                    mIsTypeInfo = true;
                }
                else
                {
                    SetTypeFlags(ConvertedName);
                    if (!isLibraryType)
                    {
                        AddInheritedTypeFlags(baseType, ConvertedName, TypeArgumentCount, isDeclared);
                    }
                }
            }
        }

        // Created from the final name, arguments and suffix, after aliasing and any vector
        // rewrite.
        mConversion = new TypeConversion(ConvertedName, ConvertedTypeArguments, ArraySuffix);

        if (ArraySuffix.Length > 0)
        {
            // The same name and arguments with an empty suffix, so the nested constructor skips
            // array setup. The element is never marked as a type parameter.
            mArrayElementType = new VarType(JavaName, ConvertedName, TypeArguments, "", isReturnType, isIterator,
                isDictKeyCollection, isDictValueCollection, Context, false);
        }
        else if (builtInKind == BuiltInKind.None)
        {
            // Only types that are not built-in can be lists.
            SetListElementType();
        }

        // Reassigned so that it matches IsList, which SetListElementType turns off again when no
        // element type could be found.
        HasElementType = IsList;
    }

    public bool HasElements
    {
        get
        {
            // A string counts as having elements even though it has no element VarType.
            return IsArray || mIsString || HasElementType;
        }
    }

    /// <summary>
    /// Sets the type flags from the base types and implemented interfaces of the type.
    /// </summary>
    private void AddInheritedTypeFlags(TypeReference baseType, string typeName, int typeArgumentCount, bool isDeclared)
    {
        // The base type's own converted name is flagged first. Interfaces and deeper bases are
        // looked up only for bases outside System., std:: and java. that the hierarchy knows.
        if (baseType != null)
        {
            string baseName = JavaTypes.ConvertName(baseType.TypeName);
            SetTypeFlags(baseName);
            TypeDeclaration baseDeclaration;
            if (!StringHelper.StartsWithOrdinal(baseName, "System.") && !StringHelper.StartsWithOrdinal(baseName, "std::") &&
                !StringHelper.StartsWithOrdinal(baseName, "java.") &&
                TypeHierarchy.Instance.TryGetDeclaration(baseType.TypeName, baseType.TypeArgumentCount, out baseDeclaration))
            {
                HashSet<TypeReference> interfaces = new HashSet<TypeReference>();
                TypeHierarchy.Instance.CollectInterfaces(baseDeclaration.FullName, baseDeclaration.TypeArgumentCount, interfaces);
                // Each interface of the base declaration contributes its flags, so a class whose
                // base implements Closeable gets mIsCloseable.
                foreach (TypeReference implemented in interfaces)
                {
                    string implementedName = JavaTypes.ConvertName(implemented.TypeName);
                    SetTypeFlags(implementedName);
                }

                // A cancelled run stops before recursing further up the base chain; flags set so
                // far remain.
                if (App.IsCancelled)
                {
                    return;
                }

                // The recursion passes isDeclared as true, so each base's own supertypes are also
                // collected at the end of that call.
                AddInheritedTypeFlags(baseDeclaration.BaseType, baseDeclaration.FullName, baseDeclaration.TypeArgumentCount, true);
            }
        }

        // Supertypes of the type itself are added last, and only for declared types.
        if (isDeclared)
        {
            HashSet<TypeReference> supertypes = new HashSet<TypeReference>();
            TypeHierarchy.Instance.CollectSupertypes(typeName, typeArgumentCount, supertypes);
            foreach (TypeReference supertype in supertypes)
            {
                string supertypeName = JavaTypes.ConvertName(supertype.TypeName);
                SetTypeFlags(supertypeName);
            }
        }
    }

    private void SetTypeFlags(string typeName)
    {
        // Dots become "::" so Java names match the C++-style cases, for example
        // "java.io.Closeable" becomes "java::io::Closeable".
        typeName = typeName.Replace(".", "::");
        // A special type sets only mIsSpecialType and skips the switch.
        if (SpecialTypes.IsSpecialType(typeName))
        {
            mIsSpecialType = true;
            return;
        }

        // Only exact names set a flag; any other name leaves all flags unchanged.
        switch (typeName)
        {
            case "Closeable":
            case "java::io::Closeable":
                mIsCloseable = true;
                return;
            case "std::map":
            case "std::unordered_map":
                mIsMap = true;
                return;
            case "std::vector":
                mIsVector = true;
                return;
            case "std::list":
                mIsStdList = true;
                return;
            case "std::stack":
                mIsStack = true;
                return;
            case "std::set":
                mIsSet = true;
                return;
            case "std::unordered_set":
                mIsUnorderedSet = true;
                return;
            // All of these names map to the same optional flag, so ConvertOptionalUsage handles
            // the int, long and double variants the same way.
            case "OptionalInt":
            case "std::optional":
            case "java::util::OptionalInt":
            case "OptionalLong":
            case "java::util::OptionalLong":
            case "OptionalDouble":
            case "java::util::OptionalDouble":
                mIsOptional = true;
                return;
        }
    }

    public bool HasEnumElements
    {
        get
        {
            // True only when a list element type was built and that element is an enum.
            return mListElementType != null && mListElementType.IsEnum;
        }
    }

    private void SetListElementType()
    {
        string typeArguments = TypeArguments;
        // Types without arguments are never lists, so IsList keeps its earlier value.
        if (typeArguments.Length > 0)
        {
            IsList = CollectionTypes.IsListType(JavaName);
            if (IsList)
            {
                // Only the first argument is used. SplitType then separates it into a name, its
                // own arguments and an array suffix.
                string elementType = TypeArgumentHelper.FirstArgument(typeArguments);
                if (elementType.Length == 0)
                {
                    // An empty first argument means there is no usable element, so the type is not
                    // treated as a list.
                    IsList = false;
                    return;
                }

                HasElementType = true;
                string elementJavaType, elementTypeArguments, elementArraySuffix;
                CollectionTypes.SplitType(elementType, out elementJavaType, out elementTypeArguments, out elementArraySuffix);
                string elementConvertedType = JavaTypes.ConvertName(elementJavaType);
                // The element gets a fresh ConversionContext and is never a return type, an
                // iterator or a type parameter.
                mListElementType = new VarType(elementJavaType, elementConvertedType, elementTypeArguments, elementArraySuffix,
                    false, false, false, false, new ConversionContext(), false);
            }
        }
    }

    /// <summary>
    /// Returns the element type if the code at 'position' indexes this array or list, and appends the
    /// indexing to 'expression'.
    /// </summary>
    private VarType GetElementType(ref string code, ref string expression, ref int position, out ElementAccess access)
    {
        // Returns null, with access None, whenever the code at position is not an element access
        // that this type supports.
        access = ElementAccess.None;
        if (IsArray)
        {
            // The '[' must be exactly at position; whitespace before it is not skipped.
            if (position < code.Length && ParseHelper.CharAt(code, position) == '[')
            {
                int openIndex = code.IndexOf('[', position);
                // '[' followed by ']', ',' or '[' is not a subscript with an index, so it is left
                // alone.
                char next = ParseHelper.CharAt(code, openIndex + 1);
                if (next != ']' && next != ',' && next != '[')
                {
                    int subscriptCount;
                    // Looks for up to ArrayRank consecutive subscripts and reports how many it
                    // found.
                    int closeIndex = BracketHelper.FindSubscriptsEnd(code, openIndex, ArrayRank, out subscriptCount);
                    if (closeIndex > -1)
                    {
                        // Position moves past the subscripts even when there are fewer than
                        // ArrayRank. For example, "a[i]" on an int[][] advances past "[i]" and
                        // returns null.
                        position = closeIndex + 1;
                        if (subscriptCount == ArrayRank)
                        {
                            // The expression grows to include the subscripts, so "a" followed by
                            // "[i][j]" becomes "a[i][j]".
                            expression = expression + code.Substring(openIndex, 1 + closeIndex - openIndex);
                            if (mArrayElementType != null)
                            {
                                access = ElementAccess.ArrayObjectType;
                                return mArrayElementType;
                            }
                            return null;
                        }
                    }
                }
            }
        }
        else if (IsList)
        {
            if (mListElementType == null)
            {
                return null;
            }

            if (position < code.Length)
            {
                // Subscript form: for example "items" with "[i]" at position becomes "items[i]",
                // and position moves past ']'.
                if (ParseHelper.CharAt(code, position) == '[')
                {
                    int openIndex = code.IndexOf('[', position);
                    int closeIndex = BracketHelper.FindClosing(code, openIndex);
                    if (closeIndex > -1)
                    {
                        expression = expression + code.Substring(position, 1 + closeIndex - position);
                        position = closeIndex + 1;
                        access = ElementAccess.CollectionElement;
                        return mListElementType;
                    }
                }
                else if (ParseHelper.MatchesAt(code, position, ".get(", true, true, true))
                {
                    int openIndex = code.IndexOf('(', position);
                    int closeIndex = BracketHelper.FindClosing(code, openIndex);
                    if (closeIndex > -1)
                    {
                        expression = expression + code.Substring(position, 1 + closeIndex - position);
                        position = closeIndex + 1;
                        access = ElementAccess.CollectionElement;
                        return mListElementType;
                    }
                }
            }
        }
        return null;
    }

    public bool HasConversion
    {
        get
        {
            // False when the type's conversion produced an empty replacement.
            return mConversion != null && mConversion.Replacement.Length > 0;
        }
    }

    /// <summary>
    /// Converts the member accesses following the expression from 'start' to 'end' in 'code', which has the type 'varType'.
    /// </summary>
    public static void ConvertUsage(VarType varType, ref string code, ref int start, ref int end)
    {
        // For a dereferenced span, the span is widened by one character on each side while
        // converting. The finally block narrows it again on every exit, including early returns.
        bool isDereferenced = CollectionTypes.IsDereferenced(code, start, end);
        if (isDereferenced)
        {
            end = end + 1;
            start = start - 1;
        }

        try
        {
            // The text of the expression is captured before any rewriting. Later steps use it to
            // find the span again after code has changed.
            string expression = code.Substring(start, end - start);
            bool isCollectionElement = false;
            int innerStart, innerEnd;
            // When the span encloses an inner expression, that inner span is converted first. If
            // the outer expression is no longer found at start, the span is moved to where it now
            // is (when found) and conversion stops.
            if (ParenthesesHelper.FindEnclosed(code, start, end, out innerStart, out innerEnd))
            {
                if (App.IsCancelled)
                {
                    return;
                }

                int afterInner = innerEnd + 1;
                ConvertUsage(varType, ref code, ref innerStart, ref afterInner);
                int newStart = ParseHelper.IndexOfIdentifier(code, expression, start, true);
                if (newStart != start)
                {
                    if (newStart > -1)
                    {
                        start = newStart;
                        end = start + expression.Length;
                    }
                    return;
                }
            }

            bool isFirst = true;
            // The first pass handles the expression itself. Further passes happen only for list or
            // array types and step into the element type, for example from "names" to
            // "names.get(0)" and then convert a following String member call.
            while (isFirst || (varType.IsList || varType.IsArray))
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    ElementAccess access;
                    // Extends the expression and end over the subscript or get call. A null
                    // result, such as partial array indexing, ends the conversion.
                    varType = varType.GetElementType(ref code, ref expression, ref end, out access);
                    if (varType == null)
                    {
                        return;
                    }
                    if (access == ElementAccess.CollectionElement)
                    {
                        isCollectionElement = true;
                    }
                }

                // Each pass converts the type text within the current span before the member after
                // it is looked at.
                varType.mConversion.Convert(ref code, ref start, ref end);

                if (varType.IsArray)
                {
                    // Without a following '.length', or for return types, the loop goes on to try
                    // an element access instead.
                    if (varType.mIsReturnType || end >= code.Length + 1 ||
                        !ParseHelper.MatchesAt(code, end, ".length", false, true, true))
                    {
                        continue;
                    }

                    string lengthExpression = ArrayConverter.LengthExpression(expression);
                    // The whole "expr.length" text is replaced by the C++ length expression. The
                    // expression is then searched for again from start, because the replacement
                    // may have moved it.
                    code = StringHelper.ReplaceRange(code, start, end + ".length".Length - start, lengthExpression);
                    start = ParseHelper.IndexOfIdentifier(code, expression, start, true);
                    end = start + expression.Length;
                    return;
                }

                MemberReplacement appliedReplacement;
                // Member replacements take priority over every flag-based conversion below.
                if (varType.mMemberReplacements != null && MemberReplacements.TryApply(ref code, varType.mMemberReplacements,
                    expression, ref start, ref end, out appliedReplacement))
                {
                    return;
                }

                // Collection elements are not boxed in C++.
                if (isCollectionElement && end < code.Length && code[end] == '.')
                {
                    foreach (string method in UnboxingMethods)
                    {
                        if (ParseHelper.MatchesAt(code, end, "." + method + "()", false, true, true))
                        {
                            code = code.Remove(end, ("." + method + "()").Length);
                            break;
                        }
                    }
                }

                // Diamond operator in an assignment.
                if (varType.mHasTypeArguments && end < code.Length && ParseHelper.CharAt(code, end) == '=' &&
                    !ParseHelper.MatchesAt(code, end, "==", true, true, true))
                {
                    string diamondReplacement = TypeArgumentConverter.GetDiamondReplacement(varType.ConvertedTypeArguments);
                    code = ParseHelper.ReplaceIdentifier(code, varType.JavaName + " <>", varType.JavaName + "<>", false, true);
                    code = ParseHelper.ReplaceIdentifier(code, varType.JavaName + "<>", varType.JavaName + diamondReplacement, false, true);
                    code = ParseHelper.ReplaceIdentifier(code, varType.ConvertedName + " <>", varType.ConvertedName + "<>", false, true);
                    code = ParseHelper.ReplaceIdentifier(code, varType.ConvertedName + "<>", varType.ConvertedName + diamondReplacement, false, true);
                }

                // Exactly one branch runs, the first whose flag is set. For example, a type
                // flagged both as map and Closeable is converted as a map only.
                if (varType.mIsOptional)
                {
                    ConvertOptionalUsage(ref code, expression, varType.TypeArguments, isCollectionElement, ref start, ref end);
                }
                else if (varType.IsEnum)
                {
                    ConvertEnumUsage(ref code, varType.EnumName, varType.EnumFullName, expression, ref start, ref end);
                }
                else if (varType.mIsString)
                {
                    MemberConverter.ConvertStringMember(ref code, expression, ref start, ref end, false);
                }
                else if (varType.mIsStringBuilder)
                {
                    MemberConverter.ConvertStringBuilderMember(ref code, ref start, ref end);
                    RequiredHelpers.Add(HelperKind.StringBuilderHelper);
                }
                else if (varType.mIsObject)
                {
                    MemberConverter.ConvertObjectMember(ref code, expression, ref start, ref end);
                }
                else if (varType.mIsTypeInfo)
                {
                    MemberConverter.ConvertTypeInfoMember(ref code, ref start, ref end);
                }
                else if (varType.mIsSpecialType)
                {
                    MemberConverter.ConvertSpecialTypeMember(ref code, ref start, ref end);
                }
                else if (varType.mIsMap)
                {
                    MemberConverter.ConvertMapMember(ref code, expression, ref start, ref end);
                }
                else if (varType.mIsArrayVector)
                {
                    MemberConverter.ConvertArrayVectorMember(ref code, expression, start, end);
                }
                else if (varType.mIsVector)
                {
                    MemberConverter.ConvertVectorMember(ref code, expression, varType.ConvertedTypeArguments, ref start, ref end);
                    // After the vector conversion, a 'push_back' with exactly one top-level
                    // argument has that argument converted by the element type's converter. Only
                    // the text between the parentheses is replaced.
                    if (end < code.Length && ParseHelper.MatchesAt(code, end, ".push_back(", false, true, true))
                    {
                        int openIndex = code.IndexOf('(', end);
                        int closeIndex = BracketHelper.FindClosing(code, openIndex);
                        if (closeIndex > -1)
                        {
                            string arguments = BracketHelper.GetContents(code, openIndex, closeIndex);
                            if (arguments.Length > 0 && ParseHelper.SplitTopLevel(arguments, ',', false).Length == 1 &&
                                varType.mListElementType != null)
                            {
                                string argument = arguments;
                                if (argument.Length > 0 && varType.mListElementType.mConversion.ConvertValue(ref argument, false))
                                {
                                    code = StringHelper.ReplaceRange(code, openIndex + 1, closeIndex - openIndex - 1, argument);
                                }
                            }
                        }
                    }
                }
                else if (varType.mIsStdList)
                {
                    MemberConverter.ConvertListMember(ref code, expression, ref start, ref end);
                }
                else if (varType.mIsStack)
                {
                    MemberConverter.ConvertStackMember(ref code, expression, ref start, ref end);
                }
                else if (varType.mIsSet)
                {
                    MemberConverter.ConvertSetMember(ref code, expression, ref start, ref end);
                }
                else if (varType.mIsUnorderedSet)
                {
                    MemberConverter.ConvertUnorderedSetMember(ref code, expression, ref start, ref end);
                }
                else if (varType.IsIterator)
                {
                    string iteratorVariable = varType.IteratorVariable;
                    // Iterator-variable conversion is tried first. The general conversion by
                    // collection kind is used only when it does not apply, and the possibly
                    // updated variable is saved either way.
                    if (!MemberConverter.TryConvertIteratorMember(code, expression, ref iteratorVariable, end))
                    {
                        MemberConverter.ConvertIteratorMember(ref code, varType.IteratedCollectionKind, ref start, ref end);
                    }
                    varType.IteratorVariable = iteratorVariable;
                }
                else if (varType.mIsCloseable)
                {
                    MemberConverter.ConvertCloseableMember(ref code, expression, ref start, ref end);
                }
                else if (varType.IsFunctionalType && Options.FunctionalOptions.ConvertFunctionalCalls && end < code.Length)
                {
                    // The functional method call becomes a direct call.
                    if (varType.mFunctionalMethodName.Length > 0)
                    {
                        if (ParseHelper.MatchesAt(code, end, "." + varType.mFunctionalMethodName + "(", false, true, true))
                        {
                            code = code.Remove(end, 1 + varType.mFunctionalMethodName.Length);
                        }
                    }
                    else
                    {
                        // Without a known method name, the first name from the list that follows
                        // the span is removed.
                        foreach (string methodName in FunctionalInterfaces.MethodNames)
                        {
                            if (ParseHelper.MatchesAt(code, end, "." + methodName + "(", false, true, true))
                            {
                                code = code.Remove(end, 1 + methodName.Length);
                                break;
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            if (isDereferenced)
            {
                start = start + 1;
                end = end - 1;
            }
        }
    }

    /// <summary>
    /// Converts the use of an optional to 'std::optional'.
    /// </summary>
    private static void ConvertOptionalUsage(ref string code, string expression, string typeArguments, bool isCollectionElement,
        ref int start, ref int end)
    {
        // Nothing is done when the span reaches the end of the code.
        if (end < code.Length)
        {
            // An operator after the optional needs its value.
            char next = ParseHelper.CharAt(code, end);
            // An arithmetic or bitwise operator right after the optional means its value is used,
            // so "opt + 1" becomes "opt.value() + 1" and nothing else is converted.
            switch (next)
            {
                case '%':
                case '*':
                case '+':
                case '-':
                case '/':
                case '^':
                    code = code.Insert(end, ".value()");
                    return;
                case '|':
                    // A single '|' or '&' counts as a value operator; '||' and '&&' do not, and
                    // the checks below continue.
                    if (!ParseHelper.MatchesAt(code, end, "||", true, false, true))
                    {
                        code = code.Insert(end, ".value()");
                        return;
                    }
                    break;
                case '&':
                    if (!ParseHelper.MatchesAt(code, end, "&&", true, false, true))
                    {
                        code = code.Insert(end, ".value()");
                        return;
                    }
                    break;
            }

            // An operator before the optional needs its value.
            switch (ParseHelper.CharBefore(code, start - 1))
            {
                case '%':
                case '*':
                case '+':
                case '-':
                case '/':
                case '^':
                    code = code.Insert(end, ".value()");
                    break;
                case '|':
                    if (!ParseHelper.MatchesBefore(code, start - 1, "||", true, false, true))
                    {
                        code = code.Insert(end, ".value()");
                    }
                    break;
                case '&':
                    if (!ParseHelper.MatchesBefore(code, start - 1, "&&", true, false, true))
                    {
                        // A single '&' before the span adds ".value()" only when that ampersand is
                        // not at index 0 and the character before it is not '>'.
                        int ampersandIndex = code.LastIndexOf('&', start - 1);
                        if (ampersandIndex > 0 && ParseHelper.CharBefore(code, ampersandIndex - 1) != '>')
                        {
                            code = code.Insert(end, ".value()");
                        }
                    }
                    break;
            }

            // For float or double optionals, the first successful isNaN or isInfinite replacement
            // ends the conversion.
            if (typeArguments.Contains("float") || typeArguments.Contains("double"))
            {
                if (MathConverter.ReplaceCall(ref code, "isNaN", "std::isnan"))
                {
                    return;
                }
                if (MathConverter.ReplaceCall(ref code, "isInfinite", "std::isinf"))
                {
                    return;
                }
            }

            // "opt == <null keyword>" becomes "!opt". The comparison is removed up to the end of
            // the keyword, and the span shifts one place right for the inserted '!'.
            if (ParseHelper.MatchesAt(code, end, "== " + CppKeywords.Null, true, true, true))
            {
                int comparisonEnd = StringHelper.IndexOfOrdinal(code, "== " + CppKeywords.Null, end) + "== ".Length +
                    CppKeywords.Null.Length;
                code = code.Remove(end, comparisonEnd - end);
                code = code.Insert(start, "!");
                start = start + 1;
                end = end + 1;
                return;
            }

            // The "!= <null keyword>" comparison is simply removed, leaving the optional itself as
            // the presence test.
            if (ParseHelper.MatchesAt(code, end, "!= " + CppKeywords.Null, true, true, true))
            {
                int comparisonEnd = StringHelper.IndexOfOrdinal(code, "!= " + CppKeywords.Null, end) + "!= ".Length +
                    CppKeywords.Null.Length;
                code = code.Remove(end, comparisonEnd - end);
                return;
            }

            // Member calls are checked in a fixed order, and the first match is the only one
            // rewritten.
            if (code[end] == '.')
            {
                foreach (string method in UnboxingMethods)
                {
                    if (ParseHelper.MatchesAt(code, end, "." + method + "()", false, true, true))
                    {
                        int callLength = 1 + method.Length + "()".Length;
                        // On a collection element the unboxing call is dropped; otherwise it
                        // becomes ".value()".
                        if (isCollectionElement)
                        {
                            code = code.Remove(end, callLength);
                            return;
                        }
                        code = StringHelper.ReplaceRange(code, end, callLength, ".value()");
                        return;
                    }
                }

                if (ParseHelper.MatchesAt(code, end, ".isPresent()", false, true, true))
                {
                    // Removing "isPresent()" leaves the optional itself as the test.
                    code = code.Remove(end, ".isPresent()".Length);
                    return;
                }

                if (ParseHelper.MatchesAt(code, end, ".isEmpty()", false, true, true))
                {
                    // "opt.isEmpty()" becomes " ! opt". The replaced length assumes that the span
                    // is exactly the expression text, and start and end are not updated.
                    code = StringHelper.ReplaceRange(code, start, expression.Length + ".isEmpty()".Length, " ! " + expression);
                    return;
                }

                if (ParseHelper.MatchesAt(code, end, ".get()", false, true, true))
                {
                    code = StringHelper.ReplaceRange(code, end, ".get()".Length, ".value()");
                    return;
                }

                if (ParseHelper.MatchesAt(code, end, ".getAsInt()", false, true, true))
                {
                    code = StringHelper.ReplaceRange(code, end, ".getAsInt()".Length, ".value()");
                    return;
                }

                if (ParseHelper.MatchesAt(code, end, ".getAsLong()", false, true, true))
                {
                    code = StringHelper.ReplaceRange(code, end, ".getAsLong()".Length, ".value()");
                    return;
                }

                if (ParseHelper.MatchesAt(code, end, ".getAsDouble()", false, true, true))
                {
                    code = StringHelper.ReplaceRange(code, end, ".getAsDouble()".Length, ".value()");
                    return;
                }

                if (ParseHelper.MatchesAt(code, end, ".orElse(", false, true, true))
                {
                    code = StringHelper.ReplaceRange(code, end, ".orElse(".Length, ".value_or(");
                    return;
                }

                if (ParseHelper.MatchesAt(code, end, ".equals(", false, true, true))
                {
                    int openIndex = code.IndexOf('(', end);
                    int closeIndex = BracketHelper.FindClosing(code, openIndex);
                    if (closeIndex > -1)
                    {
                        // The closing parenthesis is removed first. It lies after end, so the
                        // ".equals(" position is not affected.
                        code = code.Remove(closeIndex, 1);
                        if (ParseHelper.CharBefore(code, start - 1) == '!')
                        {
                            // "!opt.equals(x)" becomes "opt != x". The '!' before the span is
                            // removed, spaces are normalized, and the span is found again from the
                            // position of the removed '!'.
                            code = StringHelper.ReplaceRange(code, end, ".equals(".Length, " != ");
                            int negationIndex = code.LastIndexOf('!', start - 1);
                            code = code.Remove(negationIndex, 1);
                            ParseHelper.NormalizeSpaces(ref code);
                            start = ParseHelper.IndexOfIdentifier(code, expression, negationIndex, true);
                            end = start + expression.Length;
                            return;
                        }
                        // Without a negation, "opt.equals(x)" becomes "opt == x".
                        code = StringHelper.ReplaceRange(code, end, ".equals(".Length, " == ");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts 'name()', 'toString()' and 'ordinal()' calls on an enum to calls of the enum helper class.
    /// </summary>
    private static void ConvertEnumUsage(ref string code, string enumName, string enumFullName, string expression,
        ref int start, ref int end)
    {
        // Nothing follows the expression, so there is no member to convert.
        if (end == code.Length)
        {
            return;
        }

        string qualifier;
        // A qualified use such as "outer.Color.RED", with enum name Color, takes "outer::" from
        // the expression. Otherwise the full name without its last segment is used, for example
        // "Outer.Color" gives "Outer::".
        int enumIndex = StringHelper.IndexOfOrdinal(expression, "." + enumName + ".");
        if (enumIndex > -1)
        {
            qualifier = expression.Substring(0, enumIndex) + "::";
        }
        else
        {
            int lastDot = enumFullName.LastIndexOf('.');
            if (lastDot > -1)
            {
                qualifier = enumFullName.Substring(0, lastDot) + "::";
            }
            else
            {
                qualifier = "";
            }
        }

        if (ParseHelper.MatchesAt(code, end, ".name()", false, true, true))
        {
            // The whole "expr.name()" text is replaced by a call on the enum's helper class with
            // the expression as its argument. The span is then found again inside that call.
            code = StringHelper.ReplaceRange(code, start, (expression + ".name()").Length,
                qualifier + HelperClasses.EnumHelperClassName(enumName) + "::enumName(" + expression + ")");
            start = ParseHelper.IndexOfIdentifier(code, expression, start, true);
            end = start + expression.Length;
            return;
        }

        if (ParseHelper.MatchesAt(code, end, ".toString()", false, true, true))
        {
            // toString is rewritten to the same enumName helper call as name.
            code = StringHelper.ReplaceRange(code, start, (expression + ".toString()").Length,
                qualifier + HelperClasses.EnumHelperClassName(enumName) + "::enumName(" + expression + ")");
            start = ParseHelper.IndexOfIdentifier(code, expression, start, true);
            end = start + expression.Length;
            return;
        }

        if (ParseHelper.MatchesAt(code, end, ".ordinal()", false, true, true))
        {
            // ordinal becomes the helper class's ordinal call, and the span is found again in the
            // same way.
            code = StringHelper.ReplaceRange(code, start, (expression + ".ordinal()").Length,
                qualifier + HelperClasses.EnumHelperClassName(enumName) + "::ordinal(" + expression + ")");
            start = ParseHelper.IndexOfIdentifier(code, expression, start, true);
            end = start + expression.Length;
            return;
        }
    }

    /// <summary>
    /// Shared by the unboxing removal in ConvertUsage and the optional conversion. The "()" after
    /// each name keeps the patterns distinct, so only one can match at a position.
    /// </summary>
    private static readonly List<string> UnboxingMethods = new List<string>()
    {
        "intValue", "longValue", "shortValue", "byteValue", "booleanValue", "charValue", "doubleValue", "floatValue"
    };
}
