/*
 * Records the classes, enums, methods, field initializers and type hierarchies found while Java
 * source is scanned, then uses those records to rewrite later lines of code. Registration methods
 * fill dictionaries keyed by enclosing class name, relative path, type name or method name. The
 * Convert methods read those dictionaries back, mostly keyed on CurrentScope.Instance.ClassName,
 * and hand each line by ref to the stored info objects, which rewrite it in place. Instance field
 * initializers and static initialization lines collected during scanning are emitted later by
 * FieldInitializerList and WriteClassInitializationMethod. Registration and conversion must run
 * while CurrentScope describes the class being handled, because both look up its class name.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One shared instance, created by the private constructor and exposed as _conversionTable.
/// _mainProjectClasses, _projectClassFullNameMap, _projectClassMethods, _projectMethodNameMap and
/// _localTypes are not declared in this class, so they come from ConversionBase; ClearBase resets
/// them.
/// </summary>
internal sealed class Java_to_CSharp_Converter : ConversionBase
{
    /// <summary>
    /// AddProjectMethod reads CurrentClassTable through this field rather than through this, which
    /// is the same object because only one instance can be created.
    /// </summary>
    public static readonly Java_to_CSharp_Converter _conversionTable = new Java_to_CSharp_Converter();

    /// <summary>
    /// Maps a class name to its instance field initializers, each stored as "name(value)" text that
    /// FieldInitializerList joins.
    /// </summary>
    private readonly Dictionary<string, List<_FieldInfo>> _fieldInitializationExpressions = new Dictionary<string, List<_FieldInfo>>();
    /// <summary>
    /// Maps a class name to the statement lines that WriteClassInitializationMethod later places in
    /// the body of the generated initializer method.
    /// </summary>
    private readonly Dictionary<string, List<_InitializationLine>> _classInitializationExpressions = new Dictionary<string, List<_InitializationLine>>();
    /// <summary>
    /// Holds the names of classes for which WriteClassInitializationMethod emitted an initializer
    /// method. A class name is added at most once.
    /// </summary>
    private readonly HashSet<string> _classesWithMethodInsertions = new HashSet<string>();
    /// <summary>
    /// Keyed by the class name with its type arguments removed, so "Box&lt;T&gt;" and "Box" share a
    /// key. Each entry keeps the full name and the nesting level, and lookups filter on both.
    /// </summary>
    private readonly Dictionary<string, List<TypeHierarchyInfo>> _typeHierarchies = new Dictionary<string, List<TypeHierarchyInfo>>();
    /// <summary>
    /// Maps a class name to the names that AddReferencedNames found in its code. The same name can
    /// be added more than once, because Add does not check for an existing entry.
    /// </summary>
    private readonly Dictionary<string, List<string>> _referencedNames = new Dictionary<string, List<string>>();

    private Java_to_CSharp_Converter() { }

    /// <summary>
    /// Registers a top-level project class. Empty names are ignored. The new info is appended to
    /// the _mainProjectClasses list for relativePath and to the _projectClassFullNameMap list for
    /// fullName; each list is created on first use, and a repeated name adds a second entry rather
    /// than replacing the first.
    /// </summary>
    public void SetCurrentProjectClassFullName(string fullName, string path, string relativePath)
    {
        if (fullName.Length == 0)
            return;

        string simpleName;
        // Only the simple-name out value is used. It is passed to the ClassOrEnumInfo constructor
        // as its converted-name argument.
        NameReplacements.SplitQualifiedName(fullName, out simpleName);

        // FindClassTable can return null, in which case the type name is not added to any class
        // table, but the class is still recorded in both maps below.
        ClassTable enclosingTable = FindClassTable(relativePath, 0);
        if (enclosingTable != null)
            enclosingTable.AddTypeName(fullName, false, NameOrigin.UserCode, false);

        ClassOrEnumInfo newProjectClass = new ClassOrEnumInfo(fullName, false, path, relativePath, relativePath, NameConflictType.None, 0, true, true, false, "", "", false, relativePath, false, false, false, simpleName, false, true, false);

        List<ClassOrEnumInfo> mainClasses;
        // TryGetValue does a single lookup and either appends to the existing list or creates a
        // one-element list.
        if (_mainProjectClasses.TryGetValue(relativePath, out mainClasses))
            mainClasses.Add(newProjectClass);
        else
            _mainProjectClasses.Add(relativePath, new List<ClassOrEnumInfo> { newProjectClass });

        List<ClassOrEnumInfo> classes;
        if (_projectClassFullNameMap.TryGetValue(fullName, out classes))
            classes.Add(newProjectClass);
        else
            _projectClassFullNameMap.Add(fullName, new List<ClassOrEnumInfo> { newProjectClass });
    }

    /// <summary>
    /// Registers an enum and returns its info. It returns null for an empty name or a name
    /// IsLocalTypeName already accepts. The converted name comes from a three-step chain: a
    /// proposed replacement, a conflict check that may discard that replacement, and
    /// Options.ConvertedNames, which is also told whether a conflict exists.
    /// </summary>
    public ClassOrEnumInfo AddProjectEnum(string input, string className, int recursiveBrackets, bool isInnerClass, string accessSpecifier, string preAccessModifiers, bool isInInterface, string attributes, bool attributesContainNative, bool isPartialClass, bool isCOMSourceInterface, bool hasAnnotationAttributes, bool isMainClass)
    {
        if (IsLocalTypeName(input))
            return null;

        if (input.Length == 0)
            return null;

        // Only enums flagged as the main type are added to the main type listing; every accepted
        // enum is still added to _localTypes below.
        if (isMainClass)
            TypeListing.AddMainTypeName(input);

        string replacementName = NameReplacements.GetEnumReplacementName(input, isInnerClass);

        NameConflictType conflictType;
        bool removeReplacement;
        // When CheckEnumName sets removeReplacement, the replacement is cleared, so GetEnumName
        // receives an empty replacement.
        NameConflicts.CheckEnumName(input, replacementName, out conflictType, out removeReplacement);
        if (removeReplacement)
            replacementName = "";

        string inputModified = Options.ConvertedNames.GetEnumName(input, replacementName, conflictType != NameConflictType.None);
        // A note is added only for a detected conflict. AddNameConflictNote adds nothing for
        // conflict types it does not list.
        if (conflictType != NameConflictType.None)
            AddNameConflictNote(input, conflictType);

        ClassOrEnumInfo enumInfo = new ClassOrEnumInfo(input, false, "", "", className, conflictType, recursiveBrackets, isInnerClass, false, false, accessSpecifier, preAccessModifiers, isInInterface, attributes, attributesContainNative, isPartialClass, isCOMSourceInterface, inputModified, hasAnnotationAttributes, false, isMainClass);

        if (IsLocalTypeName(input))
            LocalTypeList.RemoveByName(input, _localTypes);

        // Enums go into _localTypes rather than _mainProjectClasses. They stay there until
        // WriteLocalTypesAtDepth removes those at one depth or WriteAndClearLocalTypes empties the
        // list.
        _localTypes.Add(enumInfo);
        return enumInfo;
    }

    /// <summary>
    /// Registers a class declared inside the current scope class and returns its info, or null for
    /// an empty name. The same replacement, conflict check and converted-name chain as
    /// AddProjectEnum produces the new name, but no conflict note is added here.
    /// </summary>
    public ClassOrEnumInfo AddProjectClass(string input, bool isLocalClass, string accessSpecifier, string inheritanceKeyword, bool isInnerClass, bool isInterface, bool isPartialClass, string preAccessModifiers, string attributes, bool attributesContainNative, string typeParameters)
    {
        if (input.Length == 0)
            return null;

        // The current scope's class name is read before anything is registered. The new class is
        // filed under that enclosing name in _mainProjectClasses, which is where ConvertReferences
        // looks.
        string currentClassName = CurrentScope.Instance.ClassName;
        string replacementName = NameReplacements.GetClassReplacementName(input, isInnerClass, isLocalClass);

        NameConflictType conflictType;
        bool removeReplacement;
        NameConflicts.CheckClassName(input, replacementName, isLocalClass, out conflictType, out removeReplacement);
        if (removeReplacement)
            replacementName = "";

        string inputModified = Options.ConvertedNames.GetClassName(input, replacementName, isLocalClass, conflictType != NameConflictType.None);

        ClassOrEnumInfo classInfo = new ClassOrEnumInfo(input, isLocalClass, accessSpecifier, currentClassName, inheritanceKeyword, conflictType, 0, isInnerClass, isInterface, isPartialClass, preAccessModifiers, attributes, attributesContainNative, typeParameters, false, false, false, inputModified, false, true, false);

        // The per-class list is created on the first class registered under currentClassName, and
        // later classes are appended to it.
        if (!_mainProjectClasses.ContainsKey(currentClassName))
            _mainProjectClasses.Add(currentClassName, new List<ClassOrEnumInfo>());
        _mainProjectClasses[currentClassName].Add(classInfo);

        // Local classes are kept out of _projectClassFullNameMap, so ConvertQualifiedReferences
        // cannot match them after a dot.
        if (!isLocalClass)
        {
            List<ClassOrEnumInfo> classes;
            if (_projectClassFullNameMap.TryGetValue(input, out classes))
                classes.Add(classInfo);
            else
                _projectClassFullNameMap.Add(input, new List<ClassOrEnumInfo> { classInfo });
        }

        return classInfo;
    }

    /// <summary>
    /// Parses one method or constructor header and registers the result in four places: the current
    /// class table, the overload registry, _projectClassMethods under the current scope class, and,
    /// unless the method is in a local class, _projectMethodNameMap under the method name. Flags
    /// such as public, void, static and final come from whole-word searches in the header text.
    /// </summary>
    public void AddProjectMethod(string input, string className, bool isInLocalClass, bool isInInterface, bool isInAnonymousClass, bool isMainClass)
    {
        // A header whose text ends with ']' is not registered at all.
        if (StringChecks.EndsWithChar(input, ']'))
            return;

        bool isPublic = StringFunctions.IndexOfWord(input, JavaKeywords.PUBLIC, 0, true) > -1;
        string methodName = MethodSignatures.GetMethodName(input);
        bool isVoid = StringFunctions.IndexOfWord(input, JavaKeywords.VOID, 0, true) > -1;
        // A void method is never treated as a constructor. When className is known, a method is a
        // constructor when its name equals className. When className is empty, the header must
        // begin with either "<preceding token> name(" or "public name(". For example, a header
        // starting "public Foo(" passes the second test.
        bool isConstructor = false;

        if (!isVoid)
        {
            if (className.Length > 0)
                isConstructor = methodName == className;
            else
            {
                string precedingToken = MethodSignatures.GetTokenBeforeName(input);
                if (StringFunctions.ContainsAt(input, 0, precedingToken + " " + methodName + "(", true, true, true) || StringFunctions.ContainsAt(input, 0, JavaKeywords.PUBLIC + " " + methodName + "(", true, true, true))
                    isConstructor = true;
            }
        }

        // False for constructors and void methods, so the return-type parsing below runs only for
        // methods that return a value.
        bool hasReturnType = !isConstructor && !isVoid;
        string currentClassName = CurrentScope.Instance.ClassName;

        int parameterCount;
        int requiredParameterCount;
        bool hasVarargs;
        List<ParameterInfo> parameters;
        GetParameterInformation(input, out parameterCount, out requiredParameterCount, out hasVarargs, out parameters);

        // Both flags are false in local classes and interfaces. Otherwise noStaticKeyword means no
        // whole-word "static" appears, and isStaticFinal needs both "static" and "final".
        bool noStaticKeyword = !isInLocalClass && !isInInterface && StringFunctions.IndexOfWord(input, JavaKeywords.STATIC, 0, true) == -1;
        bool isStaticFinal = !isInLocalClass && !isInInterface && !noStaticKeyword && StringFunctions.IndexOfWord(input, JavaKeywords.FINAL, 0, true) > -1;
        // The base-method check runs only outside local classes, for non-constructors, and when
        // noStaticKeyword is false, which means the method is declared in an interface or carries
        // "static".
        bool matchesBaseMethod = !isInLocalClass && !isConstructor && !noStaticKeyword && NameConflicts.MatchesBaseMethod(methodName, parameters, isInInterface);

        NameConflictType conflictType;
        string replacementName;
        // Constructors keep their Java name: they get no replacement name and are never reported
        // as conflicting.
        if (isConstructor)
        {
            replacementName = "";
            conflictType = NameConflictType.None;
        }
        else
        {
            replacementName = NameReplacements.GetMethodReplacementName(methodName, isInLocalClass);
            bool removeReplacement;
            NameConflicts.CheckMethodName(methodName, replacementName, isInLocalClass, matchesBaseMethod, noStaticKeyword, isStaticFinal, isInAnonymousClass, parameters, out conflictType, out removeReplacement);
            if (removeReplacement)
                replacementName = "";
        }

        string convertedName = Options.ConvertedNames.GetMethodName(methodName, replacementName, isInLocalClass, conflictType != NameConflictType.None);

        ClassTable classTable = _conversionTable.CurrentClassTable;
        // Marks the current class table when a constructor lacks the public keyword. Methods
        // without a class table skip this and the AddMethod call below.
        if (isConstructor && !isPublic && classTable != null)
            classTable.SetHasNonPublicConstructor();

        string returnType = "";
        string convertedReturnType = "";
        string typeArguments = "";
        string arraySuffix = "";
        // The return type is split into up to three parts. A trailing [...] group becomes
        // arraySuffix, then a trailing <...> group becomes typeArguments, and only the remaining
        // base name is converted. For example, "List<String>[]" yields arraySuffix "[]",
        // typeArguments "<String>" and returnType "List".
        if (hasReturnType)
        {
            string remainder;
            string fullReturnType = MethodSignatures.GetReturnType(input, out remainder);
            if (StringChecks.EndsWithChar(fullReturnType, ']'))
            {
                int squareIndex = Brackets.FindOpeningSquare(fullReturnType, fullReturnType.Length - 1);
                // When no opening bracket is found, the full text is kept as the return type and
                // arraySuffix stays empty.
                if (squareIndex > -1)
                {
                    arraySuffix = fullReturnType.Substring(squareIndex);
                    returnType = fullReturnType.Substring(0, squareIndex).TrimEnd();
                }
                else
                    returnType = fullReturnType;
            }
            else
                returnType = fullReturnType;

            if (StringChecks.EndsWithChar(returnType, '>'))
            {
                int angleIndex = Brackets.FindOpeningAngle(returnType, returnType.Length - 1);
                if (angleIndex > -1)
                {
                    typeArguments = returnType.Substring(angleIndex);
                    returnType = returnType.Substring(0, angleIndex).TrimEnd();
                }
            }

            // Only the bare name is converted. The type arguments and array suffix are stored
            // separately on the method info.
            convertedReturnType = TypeConversions.ConvertType(returnType);
        }

        MethodOrConstructorInfo method = new MethodOrConstructorInfo(methodName, className, currentClassName, isInLocalClass, convertedReturnType, typeArguments, arraySuffix, hasReturnType, isConstructor, isPublic, conflictType, parameterCount, requiredParameterCount, parameters, hasVarargs, returnType, convertedName, matchesBaseMethod, noStaticKeyword, isStaticFinal, isMainClass);

        if (classTable != null)
            classTable.AddMethod(method);

        // Register runs before the method is added to _projectClassMethods, so the dictionary it
        // receives does not yet hold this method.
        MethodOverloads.Register(method, _projectClassMethods);

        if (!_projectClassMethods.ContainsKey(currentClassName))
            _projectClassMethods.Add(currentClassName, new List<MethodOrConstructorInfo>());
        _projectClassMethods[currentClassName].Add(method);

        // Methods of local classes are kept out of _projectMethodNameMap, so
        // ConvertQualifiedMethodCalls and base-constructor lookups cannot match them.
        if (!isInLocalClass)
        {
            List<MethodOrConstructorInfo> methods;
            if (_projectMethodNameMap.TryGetValue(method.Name, out methods))
                methods.Add(method);
            else
                _projectMethodNameMap.Add(method.Name, new List<MethodOrConstructorInfo> { method });
        }
    }

    /// <summary>
    /// Returns zero counts, no varargs and a null list, not an empty one, when the header has no
    /// '(' or empty parentheses. Callers must handle that null list. requiredParameterCount becomes
    /// the index of the varargs parameter, so "(int a, String... rest)" gives parameterCount 2 and
    /// requiredParameterCount 1.
    /// </summary>
    public void GetParameterInformation(string input, out int parameterCount, out int requiredParameterCount, out bool hasVarargs, out List<ParameterInfo> parameters)
    {
        parameterCount = 0;
        requiredParameterCount = 0;
        parameters = null;
        hasVarargs = false;

        int openParenIndex = input.IndexOf('(');
        if (openParenIndex > -1)
        {
            string parameterText = Brackets.GetParenthesizedText(input, openParenIndex);
            if (parameterText.Length > 0)
            {
                // Commas are split only outside brackets, so a parameter such as "Map<K, V> m"
                // stays one entry.
                string[] parameterStrings = StringFunctions.SplitOutsideBrackets(parameterText, ',', false);
                parameterCount = parameterStrings.Length;
                requiredParameterCount = parameterCount;
                parameters = new List<ParameterInfo>();
                for (int i = 0; i < parameterStrings.Length; i++)
                {
                    string parameter = parameterStrings[i].Trim();
                    string name, type, convertedType, modifiers, parameterTypeArguments, typePrefix;
                    bool isVarargs, isFinal;
                    // Parse receives the trimmed text by ref and returns the name, the Java type,
                    // the converted type, the type arguments and the varargs flag that build each
                    // ParameterInfo.
                    ParameterParser.Parse(ref parameter, out name, out type, out convertedType, out modifiers, out parameterTypeArguments, out typePrefix, out isVarargs, out isFinal);
                    if (isVarargs)
                    {
                        hasVarargs = true;
                        // If more than one parameter were marked varargs, the last one's index
                        // would be kept.
                        requiredParameterCount = i;
                    }

                    ParameterTypeInfo parameterType = new ParameterTypeInfo(type, parameterTypeArguments);
                    parameters.Add(new ParameterInfo(name, type, convertedType, parameterTypeArguments, parameterType, isVarargs));
                }
            }
        }
    }

    /// <summary>
    /// Empties the five collections declared in this class and calls ClearBase for the shared maps
    /// it inherits.
    /// </summary>
    public void Clear()
    {
        _typeHierarchies.Clear();
        _referencedNames.Clear();
        ClearBase();
        _fieldInitializationExpressions.Clear();
        _classInitializationExpressions.Clear();
        _classesWithMethodInsertions.Clear();
    }

    /// <summary>
    /// Writes the local types and then removes only those registered at this depth, so types at
    /// other depths stay in the list.
    /// </summary>
    public void WriteLocalTypesAtDepth(int depth, StringBuilder output)
    {
        WriteLocalTypes(depth, output, false, "", false);
        LocalTypeList.RemoveAtDepth(depth, _localTypes);
    }

    /// <summary>
    /// Unlike WriteLocalTypesAtDepth, this discards every local type after writing them.
    /// </summary>
    public void WriteAndClearLocalTypes(int depth, StringBuilder output)
    {
        WriteLocalTypes(depth, output, false, "", false);
        _localTypes.Clear();
    }

    /// <summary>
    /// The search uses each dictionary value, not its key, as a whole word in code, and every value
    /// found is appended under className. For example, with names {"a": "count"}, code containing
    /// "count + 1" records "count". Calling this again for the same class appends duplicates.
    /// </summary>
    public void AddReferencedNames(string code, Dictionary<string, string> names, string className)
    {
        foreach (string key in names.Keys)
        {
            if (StringFunctions.IndexOfWord(code, names[key], 0, true) > -1)
            {
                if (!_referencedNames.ContainsKey(className))
                    _referencedNames.Add(className, new List<string>());
                _referencedNames[className].Add(names[key]);
            }
        }
    }

    /// <summary>
    /// Returns false when className has no recorded list, as well as when the name is absent from
    /// the list.
    /// </summary>
    public bool IsNameReferenced(string name, string className)
    {
        return _referencedNames.ContainsKey(className) && _referencedNames[className].Contains(name);
    }

    /// <summary>
    /// Records a type declaration and the base types listed after its "extends" keyword. An
    /// "extends" inside angle brackets is skipped, so in "class Box&lt;T extends Number&gt; extends
    /// Base" only the second one is used. The text after that keyword is split on commas outside
    /// brackets, and type arguments are removed from each base name.
    /// </summary>
    public void AddTypeHierarchy(string declaration, string className, string enclosingClassName, int level)
    {
        string key = TypeNameHelper.RemoveTypeArguments(className);
        if (!_typeHierarchies.ContainsKey(key))
            _typeHierarchies.Add(key, new List<TypeHierarchyInfo>());

        List<string> baseTypes = new List<string>();
        int extendsIndex = StringFunctions.IndexOfWord(declaration, JavaKeywords.EXTENDS, 0, true);
        while (extendsIndex > -1 && Brackets.IsInside(declaration, extendsIndex, BracketType.Angle))
            extendsIndex = StringFunctions.IndexOfWord(declaration, JavaKeywords.EXTENDS, extendsIndex + 1, true);
        if (extendsIndex > -1)
        {
            if (!Brackets.IsInside(declaration, extendsIndex, BracketType.Angle))
            {
                string[] baseTypeStrings = StringFunctions.SplitOutsideBrackets(declaration.Substring(extendsIndex + JavaKeywords.EXTENDS.Length).Trim(), ',', false);
                for (int i = 0; i < baseTypeStrings.Length; i++)
                    baseTypes.Add(TypeNameHelper.RemoveTypeArguments(baseTypeStrings[i].Trim()));
            }
        }

        // The entry keeps className with its type arguments, while the dictionary key has them
        // removed; lookups match against both.
        TypeHierarchyInfo hierarchy = new TypeHierarchyInfo(className, enclosingClassName, baseTypes, level);
        _typeHierarchies[key].Add(hierarchy);
    }

    /// <summary>
    /// Adds a method signature to the hierarchy entries that have the same class name and level.
    /// Nothing happens when the class was never passed to AddTypeHierarchy. A generic method gets a
    /// backquote appended to its return type, so its key differs from a non-generic method with the
    /// same text.
    /// </summary>
    public void AddTypeHierarchyMethod(string methodDeclaration, string className, int level)
    {
        string key = TypeNameHelper.RemoveTypeArguments(className);
        if (_typeHierarchies.ContainsKey(key))
        {
            int parameterCount;
            string parameterSignature;
            GetParameterSignature(methodDeclaration, out parameterCount, out parameterSignature);

            string name, returnType;
            bool isGeneric;
            MethodSignatures.SplitHeader(methodDeclaration, out name, out returnType, out isGeneric);
            if (isGeneric)
                returnType += "`";

            foreach (TypeHierarchyInfo hierarchy in _typeHierarchies[key])
            {
                if (level == hierarchy.Level && hierarchy.ClassName == className)
                    hierarchy.AddMethod(name, parameterCount, parameterSignature, returnType);
            }
        }
    }

    /// <summary>
    /// Builds a parameter signature by concatenating, with no separator, each parameter's type
    /// prefix and converted type, followed by a backquote when that parameter has type arguments.
    /// The result is empty with a count of zero when there are no parentheses or no parameters.
    /// </summary>
    private void GetParameterSignature(string methodDeclaration, out int parameterCount, out string parameterSignature)
    {
        parameterCount = 0;
        parameterSignature = "";

        int openParenIndex = methodDeclaration.IndexOf('(');
        if (openParenIndex > -1)
        {
            string parameterText = Brackets.GetParenthesizedText(methodDeclaration, openParenIndex);
            if (parameterText.Length > 0)
            {
                string[] parameterStrings = StringFunctions.SplitOutsideBrackets(parameterText, ',', false);
                parameterCount = parameterStrings.Length;
                for (int i = 0; i < parameterCount; i++)
                {
                    string parameter = parameterStrings[i].Trim();
                    string name, type, convertedType, modifiers, parameterTypeArguments, typePrefix;
                    bool isVarargs, isFinal;
                    ParameterParser.Parse(ref parameter, out name, out type, out convertedType, out modifiers, out parameterTypeArguments, out typePrefix, out isVarargs, out isFinal);

                    string parameterKey = typePrefix + convertedType;
                    if (parameterTypeArguments.Length > 0)
                        parameterKey += "`";

                    parameterSignature = parameterSignature + parameterKey;
                }
            }
        }
    }

    /// <summary>
    /// True when any entry under the stripped key has exactly this class name or one that
    /// NameMatching.IsSameType accepts.
    /// </summary>
    public bool IsHierarchyType(string className)
    {
        string key = TypeNameHelper.RemoveTypeArguments(className);
        if (_typeHierarchies.ContainsKey(key))
        {
            foreach (TypeHierarchyInfo hierarchy in _typeHierarchies[key])
            {
                if (className == hierarchy.ClassName || NameMatching.IsSameType(className, hierarchy.ClassName))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks for a method key formed as name, then parameter count, then signature, then return
    /// type, so "run" with no parameters returning "void" is looked up as "run0void". The key must
    /// be built the same way as the one AddMethod stored. When the class has no match, each base
    /// type is searched recursively at the same level. A recursive call skips a base type equal to
    /// the class being searched, which prevents direct self-recursion but not longer cycles.
    /// </summary>
    public bool HierarchyContainsMethod(string className, int level, string name, int parameterCount, string parameterSignature, string returnType, bool isRecursiveCall)
    {
        string key = TypeNameHelper.RemoveTypeArguments(className);
        if (_typeHierarchies.ContainsKey(key))
        {
            foreach (TypeHierarchyInfo hierarchy in _typeHierarchies[key])
            {
                if (level == hierarchy.Level)
                {
                    if (className == hierarchy.ClassName || NameMatching.IsSameType(className, hierarchy.ClassName))
                    {
                        if (hierarchy.MethodSignatures.Contains(name + parameterCount.ToString() + parameterSignature + returnType))
                            return true;

                        foreach (string baseType in hierarchy.BaseTypes)
                        {
                            if (!isRecursiveCall || className != baseType)
                            {
                                if (HierarchyContainsMethod(baseType, level, name, parameterCount, parameterSignature, returnType, true))
                                    return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Computed by TypeListing from _mainProjectClasses each time the property is read.
    /// </summary>
    public List<string> ClassNames
    {
        get
        {
            return TypeListing.GetClassNames(_mainProjectClasses);
        }
    }

    public List<string> EnumNames
    {
        get
        {
            return TypeListing.GetEnumNames(_mainProjectClasses);
        }
    }

    /// <summary>
    /// The output, depth and header flags are passed straight to TypeListing along with the current
    /// _localTypes list.
    /// </summary>
    public void WriteLocalTypes(int depth, StringBuilder output, bool separateDefinition, string classQualifier, bool isHeaderFile)
    {
        TypeListing.WriteLocalTypes(_localTypes, depth, output, separateDefinition, classQualifier, isHeaderFile);
    }

    public List<string> TypeNames
    {
        get
        {
            return TypeListing.GetTypeNames(_mainProjectClasses);
        }
    }

    /// <summary>
    /// Offers the line to every non-constructor method registered under the current scope class.
    /// Each method may rewrite it, and the next method sees the rewritten text. Constructor calls
    /// are handled by ConvertConstructorCalls instead.
    /// </summary>
    public void ConvertMethodCalls(ref string line, string scope, bool isStaticScope)
    {
        if (_projectClassMethods.Count == 0)
            return;

        List<MethodOrConstructorInfo> methods;
        if (_projectClassMethods.TryGetValue(CurrentScope.Instance.ClassName, out methods))
        {
            foreach (MethodOrConstructorInfo method in methods)
            {
                if (!method.IsConstructor)
                    method.ConvertCalls(ref line, scope, isStaticScope);
            }
        }
    }

    /// <summary>
    /// Runs only inside a nested class, which is detected by a dot in the qualified class name.
    /// Each enclosing class's methods receive a level that starts at 1 and rises by one for each
    /// name in EnclosingClassNames.
    /// </summary>
    public void ConvertInheritedMethodCalls(ref string line, string scope, bool isStaticScope)
    {
        if (_projectClassMethods.Count == 0)
            return;

        if (CurrentScope.Instance.QualifiedClassName.IndexOf('.') > -1)
        {
            int level = 0;
            foreach (string enclosingClassName in CurrentScope.Instance.EnclosingClassNames)
            {
                level++;
                List<MethodOrConstructorInfo> methods;
                if (_projectClassMethods.TryGetValue(enclosingClassName, out methods))
                {
                    foreach (MethodOrConstructorInfo method in methods)
                        method.ConvertInheritedCalls(ref line, scope, enclosingClassName, level, isStaticScope);
                }
            }
        }
    }

    /// <summary>
    /// Three passes over the line. The first rewrites a this(...) call using the current class's
    /// constructors. The second rewrites a base(...) call using _projectMethodNameMap entries named
    /// after the base class, which works because constructors are registered under the class name.
    /// The third rewrites each "new Type" expression. In each pass, the first constructor whose
    /// conversion reports success stops the search for that call.
    /// </summary>
    public void ConvertConstructorCalls(ref string line, string scope, bool isStaticScope)
    {
        int newIndex;
        if (_projectClassMethods.Count > 0)
        {
            int thisCallIndex = StringFunctions.IndexOfWord(line, JavaKeywords.THIS + "(", 0, true);
            List<MethodOrConstructorInfo> methods;
            if (thisCallIndex > -1 && _projectClassMethods.TryGetValue(CurrentScope.Instance.ClassName, out methods))
            {
                foreach (MethodOrConstructorInfo method in methods)
                {
                    if (method.IsConstructor && method.ConvertThisCall(ref line, thisCallIndex, scope, isStaticScope))
                        break;
                }
            }
        }

        if (_projectMethodNameMap.Count > 0)
        {
            string baseClassName = CurrentScope.Instance.BaseClassName;
            if (baseClassName.Length > 0)
            {
                int baseCallIndex = StringFunctions.IndexOfWord(line, "base(", 0, true);
                List<MethodOrConstructorInfo> constructors;
                if (baseCallIndex > -1 && _projectMethodNameMap.TryGetValue(baseClassName, out constructors))
                {
                    foreach (MethodOrConstructorInfo constructor in constructors)
                    {
                        if (constructor.IsConstructor && constructor.ConvertBaseCall(ref line, scope, CurrentScope.Instance.BaseClassQualifier, isStaticScope, baseCallIndex))
                            break;
                    }
                }
            }
        }

        newIndex = -1;
        // The search resumes one character past the previous "new", even when the line was
        // rewritten, so text inserted after that point is scanned again.
        while ((newIndex = StringFunctions.IndexOfWord(line, JavaKeywords.NEW, newIndex + 1, true)) > -1)
        {
            // On cancellation, the line is left with whatever conversions already happened.
            if (App.CancelRequested)
                return;

            int typeIndex = newIndex + JavaKeywords.NEW.Length;
            string typeName = Identifiers.GetTypeNameAt(line, typeIndex);
            if (typeName.Length > 0)
            {
                // The stripped type name is computed at most once for each "new". The IsSameType
                // result is cached for each class key, so it is evaluated at most once per class.
                string strippedTypeName = null;
                foreach (string classKey in _projectClassMethods.Keys)
                {
                    bool? isSameType = null;
                    bool converted = false;
                    foreach (MethodOrConstructorInfo method in _projectClassMethods[classKey])
                    {
                        if (method.IsConstructor)
                        {
                            // A private constructor is considered only when its class key is the
                            // current scope class.
                            if (!method.IsPrivate || classKey == CurrentScope.Instance.ClassName)
                            {
                                if (strippedTypeName == null)
                                    strippedTypeName = TypeNameHelper.RemoveTypeArguments(typeName);

                                if (strippedTypeName == method.Name)
                                {
                                    if (!isSameType.HasValue)
                                        isSameType = NameMatching.IsSameType(typeName, classKey);

                                    if (isSameType.Value && method.ConvertConstructorCall(ref line, scope, strippedTypeName, typeIndex, isStaticScope))
                                    {
                                        converted = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (converted)
                        break;
                }
            }
        }
    }

    /// <summary>
    /// For each dot found in code, the identifier after it is looked up in _projectMethodNameMap,
    /// and only methods of classes other than the current one are tried. A successful conversion
    /// moves nameIndex by ref, and the scan resumes from there, so rewritten text is not scanned
    /// again.
    /// </summary>
    public void ConvertQualifiedMethodCalls(ref string line, string scope, bool isStaticScope)
    {
        if (_projectMethodNameMap.Count == 0)
            return;

        int dotIndex = -1;
        while ((dotIndex = StringFunctions.IndexOfCodeChar(line, '.', dotIndex + 1)) > -1)
        {
            if (App.CancelRequested)
                return;

            int nameIndex = dotIndex + 1;
            string name = Identifiers.GetNameAt(line, nameIndex);
            List<MethodOrConstructorInfo> methods;
            if (name.Length != 0 && _projectMethodNameMap.TryGetValue(name, out methods))
            {
                foreach (MethodOrConstructorInfo method in methods)
                {
                    if (method.ClassName != CurrentScope.Instance.ClassName && method.ConvertQualifiedCall(ref line, scope, ref nameIndex, isStaticScope))
                    {
                        dotIndex = nameIndex;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each class registered under the current scope class, including nested classes and entries
    /// from SetCurrentProjectClassFullName, may rewrite the line in turn.
    /// </summary>
    public void ConvertReferences(ref string line, string scope, bool isStaticScope)
    {
        if (_mainProjectClasses.Count == 0)
            return;

        List<ClassOrEnumInfo> classes;
        if (_mainProjectClasses.TryGetValue(CurrentScope.Instance.ClassName, out classes))
        {
            foreach (ClassOrEnumInfo classInfo in classes)
                classInfo.ConvertReferences(ref line, scope, isStaticScope);
        }
    }

    /// <summary>
    /// For the entry named "this", inserts "this." at index and lets that entry convert the line.
    /// If "this." is still at index afterwards, the conversion did not change it there, so the
    /// prefix is removed and the method returns. If that text is gone, the loop breaks and the
    /// rewritten line is kept. When no such entry exists, the line is unchanged.
    /// </summary>
    public void ConvertThisReferences(ref string line, int index, string scope, bool isStaticScope)
    {
        if (_mainProjectClasses.Count == 0)
            return;

        List<ClassOrEnumInfo> classes;
        if (_mainProjectClasses.TryGetValue(CurrentScope.Instance.ClassName, out classes))
        {
            foreach (ClassOrEnumInfo classInfo in classes)
            {
                if (classInfo.Name == "this")
                {
                    line = line.Insert(index, "this.");
                    classInfo.ConvertReferences(ref line, scope, isStaticScope);
                    if (index >= line.Length || !StringFunctions.ContainsAt(line, index, "this.", false, true, true))
                        break;

                    line = line.Remove(index, "this.".Length);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Same enclosing-class walk as ConvertInheritedMethodCalls, applied to the registered classes,
    /// with the level counted from 1.
    /// </summary>
    public void ConvertInheritedReferences(ref string line, string scope, bool isStaticScope)
    {
        if (_mainProjectClasses.Count == 0)
            return;

        if (CurrentScope.Instance.QualifiedClassName.IndexOf('.') > -1)
        {
            int level = 0;
            foreach (string enclosingClassName in CurrentScope.Instance.EnclosingClassNames)
            {
                level++;
                List<ClassOrEnumInfo> classes;
                if (_mainProjectClasses.TryGetValue(enclosingClassName, out classes))
                {
                    foreach (ClassOrEnumInfo classInfo in classes)
                        classInfo.ConvertInheritedReferences(ref line, scope, enclosingClassName, level, isStaticScope);
                }
            }
        }
    }

    /// <summary>
    /// Only local types whose name appears in the line as a whole word are asked to convert it.
    /// </summary>
    public void ConvertLocalReferences(ref string line, string scope, bool isStaticScope)
    {
        foreach (ClassOrEnumInfo localType in _localTypes)
        {
            if (StringFunctions.IndexOfWord(line, localType.Name, 0, true) > -1)
                localType.ConvertLocalReferences(ref line, scope, isStaticScope);
        }
    }

    /// <summary>
    /// Same dot scan as ConvertQualifiedMethodCalls, but it matches class names in
    /// _projectClassFullNameMap. Classes whose ClassName is the current scope class are skipped.
    /// </summary>
    public void ConvertQualifiedReferences(ref string line, string scope, bool isStaticScope)
    {
        if (_projectClassFullNameMap.Count == 0)
            return;

        int dotIndex = -1;
        while ((dotIndex = StringFunctions.IndexOfCodeChar(line, '.', dotIndex + 1)) > -1)
        {
            if (App.CancelRequested)
                return;

            int nameIndex = dotIndex + 1;
            string name = Identifiers.GetNameAt(line, nameIndex);
            List<ClassOrEnumInfo> classes;
            if (name.Length != 0 && _projectClassFullNameMap.TryGetValue(name, out classes))
            {
                foreach (ClassOrEnumInfo classInfo in classes)
                {
                    if (classInfo.ClassName != CurrentScope.Instance.ClassName && classInfo.ConvertQualifiedReference(ref line, scope, ref nameIndex, isStaticScope))
                    {
                        dotIndex = nameIndex;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only three conflict types produce a note; NameConflictType.None and any others add nothing.
    /// </summary>
    public void AddNameConflictNote(string name, NameConflictType conflictType)
    {
        switch (conflictType)
        {
            case NameConflictType.MemberSameNameAsEnclosingType:
                ConversionNotes.Add(ConversionNote.MembersCannotBeNamedSameAsEnclosingType);
                break;
            case NameConflictType.FieldSameNameAsClassMethod:
                ConversionNotes.Add(ConversionNote.FieldCannotBeNamedSameAsMethod);
                break;
            case NameConflictType.MethodSameNameAsChangedMethodName:
                ConversionNotes.Add(ConversionNote.MethodNameConflictsWithOtherMethodName);
                break;
        }
    }

    /// <summary>
    /// Instance fields become "name(value)" entries for the constructor initializer list, and
    /// static fields become lines of the class initialization method. In both cases "= nullptr" or
    /// "=nullptr" is first replaced by the converted type's default value. For example, "int x =
    /// 5;" as an instance field is stored as "x(5)". Nothing is recorded when there is no current
    /// class name.
    /// </summary>
    public void AddFieldInitialization(string fieldName, string declaration, bool isInstanceField, string type, string typeArguments, string arraySuffix)
    {
        string currentClassName = CurrentScope.Instance.ClassName;
        if (currentClassName.Length == 0)
            return;

        string defaultValue = TypeListing.GetDefaultValue(TypeConversions.ConvertType(type), "", false);
        declaration = StringFunctions.ReplaceWord(declaration, "= nullptr", "= " + defaultValue, false, false, true);
        declaration = StringFunctions.ReplaceWord(declaration, "=nullptr", "= " + defaultValue, false, false, true);

        if (isInstanceField)
        {
            // The list is created before the '=' check, so a field without an initializer still
            // makes HasFieldInitializers true while adding no entry.
            if (!_fieldInitializationExpressions.ContainsKey(currentClassName))
                _fieldInitializationExpressions.Add(currentClassName, new List<_FieldInfo>());

            int equalsIndex = declaration.IndexOf('=');
            if (equalsIndex == -1)
                return;

            // The value is taken from after the first '='. TrimEnd removes every trailing
            // semicolon after the whitespace is trimmed.
            string value = declaration.Substring(equalsIndex + 1).Trim().TrimEnd(';');
            _fieldInitializationExpressions[currentClassName].Add(new _FieldInfo(fieldName, value));
            return;
        }

        if (!_classInitializationExpressions.ContainsKey(currentClassName))
            _classInitializationExpressions.Add(currentClassName, new List<_InitializationLine>());

        // A semicolon is added if missing, because the line is written as its own statement in the
        // initializer body.
        if (!StringChecks.EndsWithChar(declaration, ';'))
            declaration += ";";

        // An array field with a brace initializer is expanded into three lines. For field "a" they
        // are: a declaration of "temp_a" with the same initializer, a loop bounded by
        // sizeof(temp_a) / sizeof(temp_a[0]), and an element-by-element copy into a. The lines
        // must stay in this order.
        if (arraySuffix.Length > 0)
        {
            int equalsIndex = declaration.IndexOf('=');
            if (equalsIndex > -1 && StringFunctions.FirstNonWhitespaceCharFrom(declaration, equalsIndex + 1) == '{')
            {
                string indent = StringFunctions.GetIndentation(declaration);
                string temporaryName = "temp_" + fieldName;
                string temporaryDeclaration = indent + type + typeArguments + arraySuffix + " " + temporaryName + " " + declaration.Substring(equalsIndex);
                string loopLine = indent + "for (int element = 0; element < sizeof(" + temporaryName + ") / sizeof(" + temporaryName + "[0]); element++)";
                string assignmentLine = indent + OutputStrings.INDENT + fieldName + "[element] = " + temporaryName + "[element];";
                _classInitializationExpressions[currentClassName].Add(new _InitializationLine(temporaryDeclaration));
                _classInitializationExpressions[currentClassName].Add(new _InitializationLine(loopLine));
                _classInitializationExpressions[currentClassName].Add(new _InitializationLine(assignmentLine));
                return;
            }
        }

        _classInitializationExpressions[currentClassName].Add(new _InitializationLine(declaration));
    }

    /// <summary>
    /// Null when nothing was registered for the current class.
    /// </summary>
    private List<_InitializationLine> CurrentClassInitializationLines
    {
        get
        {
            if (_classInitializationExpressions.ContainsKey(CurrentScope.Instance.ClassName))
                return _classInitializationExpressions[CurrentScope.Instance.ClassName];

            return null;
        }
    }

    private List<_FieldInfo> CurrentFieldInitializers
    {
        get
        {
            if (_fieldInitializationExpressions.ContainsKey(CurrentScope.Instance.ClassName))
                return _fieldInitializationExpressions[CurrentScope.Instance.ClassName];

            return null;
        }
    }

    /// <summary>
    /// True once any entry exists for the current class, whether or not its list holds lines.
    /// </summary>
    public bool HasClassInitialization
    {
        get
        {
            return _classInitializationExpressions.ContainsKey(CurrentScope.Instance.ClassName);
        }
    }

    public bool HasFieldInitializers
    {
        get
        {
            return _fieldInitializationExpressions.ContainsKey(CurrentScope.Instance.ClassName);
        }
    }

    /// <summary>
    /// Joins the current class's initializers with ", ", for example "x(5), y(0)". Returns an empty
    /// string when there are none.
    /// </summary>
    public string FieldInitializerList
    {
        get
        {
            string initializerList = "";
            if (CurrentFieldInitializers != null)
            {
                foreach (_FieldInfo fieldInfo in CurrentFieldInitializers)
                {
                    if (initializerList.Length > 0)
                        initializerList += ", ";
                    initializerList += fieldInfo.Initializer;
                }
            }

            return initializerList;
        }
    }

    /// <summary>
    /// Emits a private initializer method named OutputStrings.STATIC_INITIALIZER_NAME for the
    /// current class, and nothing if it has no initialization lines. With separateDefinition, the
    /// declaration gets only a prototype, and the qualified definition and body go to
    /// definitionOutput at definitionIndent. Otherwise the body follows the declaration one indent
    /// deeper than the line. The collected lines are joined, run through
    /// CodeConversion.ConvertBlock, and the notes from that conversion are flushed before the
    /// closing brace.
    /// </summary>
    public void WriteClassInitializationMethod(string line, StringBuilder declarationOutput, StringBuilder definitionOutput, bool separateDefinition, string definitionIndent)
    {
        List<_InitializationLine> initializationLines = CurrentClassInitializationLines;
        if (initializationLines != null && initializationLines.Count > 0)
        {
            string currentClassName = CurrentScope.Instance.ClassName;
            if (!_classesWithMethodInsertions.Contains(currentClassName))
                _classesWithMethodInsertions.Add(currentClassName);

            string memberIndent = StringFunctions.GetIndentation(line) + OutputStrings.INDENT;
            string methodIndent;
            if (separateDefinition)
                methodIndent = definitionIndent;
            else
                methodIndent = memberIndent;

            // The "private:" label is written at the indentation of the given line, and the method
            // one indent deeper.
            declarationOutput.Append("\r\n\r\n" + StringFunctions.GetIndentation(line) + "private:\r\n" + memberIndent + "void " + OutputStrings.STATIC_INITIALIZER_NAME + "()");

            if (separateDefinition)
            {
                // The semicolon ends the prototype, because the body is written to
                // definitionOutput instead.
                declarationOutput.Append(';');
                string classQualifier = CurrentScope.Instance.ClassQualifier;
                definitionOutput.Append("\r\n\r\n" + methodIndent + "void " + classQualifier + OutputStrings.STATIC_INITIALIZER_NAME + "()");
            }

            string bodyIndent = methodIndent + OutputStrings.INDENT;
            StringBuilder output;
            if (separateDefinition)
                output = definitionOutput;
            else
                output = declarationOutput;

            output.Append("\r\n" + methodIndent + "{");

            StringBuilder body = new StringBuilder();
            foreach (_InitializationLine initializationLine in initializationLines)
                body.Append("\r\n" + bodyIndent + initializationLine.Line);

            // The body is converted as one block after all lines are joined, so the loop and its
            // copy statement are handled together.
            string convertedBody = CodeConversion.ConvertBlock(body.ToString(), true, null, false);
            output.Append("\r\n" + convertedBody);
            ConversionNotes.Flush();
            output.Append("\r\n" + methodIndent + "}");
        }
    }

    private sealed class _InitializationLine
    {
        public readonly string Line;

        public _InitializationLine(string line)
        {
            Line = line;
        }
    }

    /// <summary>
    /// Holds one instance field's name and value. The "name(value)" text read by
    /// FieldInitializerList is built once in the constructor.
    /// </summary>
    private sealed class _FieldInfo
    {
        private readonly string _name;
        private readonly string _value;
        public readonly string Initializer;

        public _FieldInfo(string name, string value)
        {
            _name = name;
            _value = value;
            Initializer = _name + "(" + _value + ")";
        }
    }
}
