/*
 * Collects what the converter learns about C# declarations into lookup tables, then uses those
 * tables to rewrite later lines of code. The tables hold locals, fields, methods, constructors,
 * events, delegates, interfaces, extension methods and property backing fields, and most are keyed
 * by the current type's full name or by a member's simple name. The Add* and AddExternal* methods
 * fill the tables as declarations are read, and the Convert* methods walk the same tables to
 * rewrite usages in a line passed by ref. Nearly every write and lookup reads
 * ConversionState.Instance.CurrentTypeFullName, so the caller must set the current type before
 * calling. Init empties every table between runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

/// <summary>
/// The constructor is private, so Instance is the only object of this class. LocalVariables,
/// FieldsByType, FieldsByName, MethodsByType, MethodsByName and TypesBySimpleName are not declared
/// here and come from the KnowledgeBase side.
/// </summary>
internal sealed class CSharpKnowledge : KnowledgeBase
{
    /// <summary>
    /// These suffixes are appended to a variable's name to register hidden companion entries for an
    /// enumerator's item, key and value types. For example, a local "e" whose generic arguments are
    /// "&lt;string, int&gt;.Enumerator" also gets "eDorbevoEnumeratorKey" of type string and
    /// "eDorbevoEnumeratorValue" of type int.
    /// </summary>
    public const string EnumeratorListItemSuffix = "DorbevoEnumeratorListItem";
    public const string EnumeratorKeySuffix = "DorbevoEnumeratorKey";
    public const string EnumeratorValueSuffix = "DorbevoEnumeratorValue";

    /// <summary>
    /// Keyed by the delegate's simple name. Each list holds every delegate with that name, for
    /// example the same name declared with different type-parameter counts or in different types;
    /// FindDelegate picks one by arity.
    /// </summary>
    private readonly Dictionary<string, List<DelegateKnowledge>> delegatesByName = new Dictionary<string, List<DelegateKnowledge>>();
    /// <summary>
    /// Keyed by the full name of the type that declares the event or inherits it. A type that gets
    /// events both from InheritEvents and from AddEvent keeps them all in one list.
    /// </summary>
    private readonly Dictionary<string, List<EventKnowledge>> eventsByType = new Dictionary<string, List<EventKnowledge>>();
    /// <summary>
    /// Keyed by the interface's simple name. The list holds every interface with that name,
    /// whatever its generic arity or namespace.
    /// </summary>
    private readonly Dictionary<string, List<InterfaceKnowledge>> interfacesByName = new Dictionary<string, List<InterfaceKnowledge>>();
    /// <summary>
    /// Keyed by method name. Holds only the receiver-less copies built in AddMethod for static
    /// methods whose first parameter uses "this".
    /// </summary>
    private readonly Dictionary<string, List<MethodKnowledge>> extensionMethodsByName = new Dictionary<string, List<MethodKnowledge>>();
    /// <summary>
    /// Full names of types known to declare an instance constructor. Filled by AddMethod and by the
    /// CurrentTypeHasConstructor setter.
    /// </summary>
    private readonly HashSet<string> typesWithConstructors = new HashSet<string>();
    /// <summary>
    /// Full names of types whose constructor line, with spaces removed, contains "Name()".
    /// </summary>
    private readonly HashSet<string> typesWithDefaultConstructors = new HashSet<string>();
    /// <summary>
    /// Maps a scope name to the names RecordReferencedNames found in lines of that scope. A name
    /// can appear more than once in a list.
    /// </summary>
    private readonly Dictionary<string, List<string>> referencedNamesByScope = new Dictionary<string, List<string>>();
    /// <summary>
    /// Maps a type's full name to generated private field declaration lines, one for each line
    /// passed to AddBackingField while that type was current.
    /// </summary>
    private readonly Dictionary<string, List<string>> backingFieldsByType = new Dictionary<string, List<string>>();

    public static readonly CSharpKnowledge Instance = new CSharpKnowledge();

    private CSharpKnowledge()
    {
    }

    /// <summary>
    /// Clears this class's own tables and then calls InitializeBase for the inherited ones. Call it
    /// before each conversion run so entries from an earlier run cannot match names in the next
    /// one.
    /// </summary>
    public void Init()
    {
        delegatesByName.Clear();
        eventsByType.Clear();
        interfacesByName.Clear();
        extensionMethodsByName.Clear();
        typesWithConstructors.Clear();
        typesWithDefaultConstructors.Clear();
        referencedNamesByScope.Clear();
        backingFieldsByType.Clear();
        InitializeBase();
    }

    /// <summary>
    /// Writes the cleanup code for locals at blockDepth while they are still in LocalVariables, and
    /// only then lets LocalScopeHelper drop them. Reversing the two calls would remove the locals
    /// before any cleanup could be emitted for them.
    /// </summary>
    public void ExitBlock(int blockDepth, StringBuilder output)
    {
        WriteLocalCleanup(blockDepth, output, false, "", false);
        LocalScopeHelper.ExitBlock(blockDepth, LocalVariables);
    }

    /// <summary>
    /// Same cleanup as ExitBlock, but afterwards every local is discarded, not only those of the
    /// innermost block. The next method therefore starts with an empty LocalVariables list.
    /// </summary>
    public void ExitMethod(int blockDepth, StringBuilder output)
    {
        WriteLocalCleanup(blockDepth, output, false, "", false);
        LocalVariables.Clear();
    }

    /// <summary>
    /// Copies each non-private event registered under baseTypeKey into the current type's list.
    /// Each copy records the base type as its origin, so event conversion can still tell where it
    /// was declared. Nothing happens if the base type has no events registered, which means the
    /// base must be processed before the derived type.
    /// </summary>
    public void InheritEvents(string baseTypeKey, string namespaceName, string outerTypeName, string typeName)
    {
        List<EventKnowledge> baseEvents;
        if (eventsByType.TryGetValue(baseTypeKey, out baseEvents))
        {
            string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
            foreach (EventKnowledge baseEvent in baseEvents)
            {
                if (!baseEvent.IsPrivate)
                {
                    EventKnowledge inheritedEvent = baseEvent.Copy;
                    // The origin name is built from the parts that are present. For example,
                    // namespace "Game", no outer type and type "Unit" give "Game.Unit", and an
                    // outer type "Board" would give "Game.Board.Unit".
                    string baseTypeFullName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (outerTypeName.Length > 0 ? outerTypeName + "." : "") + typeName;
                    inheritedEvent.SetOrigin(baseTypeFullName, baseTypeKey);
                    if (!eventsByType.ContainsKey(currentTypeFullName))
                        eventsByType.Add(currentTypeFullName, new List<EventKnowledge>());
                    // Skips copies the list already Contains, so calling this more than once for
                    // the same base does not keep appending.
                    if (!eventsByType[currentTypeFullName].Contains(inheritedEvent))
                        eventsByType[currentTypeFullName].Add(inheritedEvent);
                }
            }
        }
    }

    /// <summary>
    /// Registers a local and returns its knowledge object, or null when the name is ignored or
    /// empty. The name goes through three steps: the rename rules, the conflict check, and the
    /// naming options that produce outputName. A local whose generic arguments describe an
    /// enumerator also registers companion locals through the recursive calls below.
    /// </summary>
    public VariableKnowledge AddLocalVariable(string name, string typeName, bool isPointer, int blockDepth, bool isConstant, string genericArguments,
        string typeSuffix, bool isForeachVariable, bool isUsingVariable, bool isCatchVariable, bool hasInitializer, bool isSharedPointer,
        string originalTypeName, bool isImplicitlyTyped, bool isPatternVariable)
    {
        if (IsIgnoredName(name))
            return null;
        if (name.Length == 0)
            return null;
        if (isPatternVariable)
            KnowledgeHelper.RegisterPatternVariable(name);

        // When the conflict checker asks to ignore the rename, an empty converted name is passed
        // on to GetLocalName instead of the renamed one.
        string convertedName = IdentifierRenamer.RenameLocal(name, isConstant);
        NameConflict conflict;
        bool ignoreRename;
        NameConflictChecker.CheckLocal(name, convertedName, out conflict, out ignoreRename);
        if (ignoreRename)
            convertedName = "";
        string outputName = Options.Naming.GetLocalName(name, convertedName, conflict != NameConflict.None);
        if (conflict != NameConflict.None)
            OnNameConflict(name, conflict);

        // Locals have no declaring type, and blockDepth is kept so that ExitBlock and
        // WriteLocalCleanup can later tell which block owns the local.
        VariableKnowledge variable = new VariableKnowledge(name, "", "", typeName, blockDepth, isConstant, false, false, genericArguments, typeSuffix,
            isForeachVariable, isUsingVariable, isCatchVariable, hasInitializer, false, false, isSharedPointer, originalTypeName, isPointer,
            conflict, outputName, isImplicitlyTyped, false, isPatternVariable);
        if (IsIgnoredName(name))
            LocalScopeHelper.RemoveShadowedLocal(name, LocalVariables);
        // Locals are appended, so LocalVariables stays in declaration order. IsReferenceLocal and
        // ConvertLocalUsage visit them in that order.
        LocalVariables.Add(variable);

        // GetGroupContents takes what lies inside the first angle-bracket group. For "<string,
        // int>.Enumerator" that is "string, int", split only on commas outside nested brackets.
        // One argument means a list-style item; two mean a key and a value. Any other count adds
        // no companions.
        if (genericArguments.Length > 0 && TextHelper.EndsWithText(genericArguments, ".Enumerator") && TextHelper.StartsWithChar(genericArguments, '<'))
        {
            string[] typeArguments = StringSearch.SplitOutsideGroups(GroupHelper.GetGroupContents(genericArguments, 0), ',', false);
            if (typeArguments.Length == 1)
            {
                string itemTypeName, itemGenericArguments, itemTypeSuffix;
                TypeNameParser.SplitType(typeArguments[0].Trim(), out itemTypeName, out itemGenericArguments, out itemTypeSuffix);
                // Companions carry no foreach, using, catch or initializer flags and are never
                // pattern variables. They nest further only if the item type is itself an
                // enumerator.
                AddLocalVariable(name + EnumeratorListItemSuffix, itemTypeName, isPointer, blockDepth, isConstant, itemGenericArguments, itemTypeSuffix,
                    false, false, false, false, isSharedPointer, itemTypeName, isImplicitlyTyped, false);
            }
            else if (typeArguments.Length == 2)
            {
                string keyTypeName, keyGenericArguments, keyTypeSuffix;
                TypeNameParser.SplitType(typeArguments[0].Trim(), out keyTypeName, out keyGenericArguments, out keyTypeSuffix);
                AddLocalVariable(name + EnumeratorKeySuffix, keyTypeName, isPointer, blockDepth, isConstant, keyGenericArguments, keyTypeSuffix,
                    false, false, false, false, isSharedPointer, keyTypeName, isImplicitlyTyped, false);
                string valueTypeName, valueGenericArguments, valueTypeSuffix;
                TypeNameParser.SplitType(typeArguments[1].Trim(), out valueTypeName, out valueGenericArguments, out valueTypeSuffix);
                AddLocalVariable(name + EnumeratorValueSuffix, valueTypeName, isPointer, blockDepth, isConstant, valueGenericArguments, valueTypeSuffix,
                    false, false, false, false, isSharedPointer, valueTypeName, isImplicitlyTyped, false);
            }
        }
        return variable;
    }

    /// <summary>
    /// Registers a field or property-like member under the current type's full name and returns it,
    /// or returns null for an empty name. declaringTypeName is stored separately from the current
    /// type, and field members take no block depth. An enumerator type adds companion fields in the
    /// same way AddLocalVariable adds companion locals.
    /// </summary>
    public VariableKnowledge AddField(string name, bool isExplicitImplementation, string declaringTypeName, string typeName, bool isConstant,
        bool isStatic, bool isReadOnly, bool isProperty, string genericArguments, string typeSuffix, bool hasInitializer, bool isPrivate,
        bool isSharedPointer, string originalTypeName)
    {
        if (name.Length == 0)
            return null;

        // The same rename and conflict steps as for locals, but with the field rules. The
        // explicit-implementation flag is passed through, so an explicitly implemented member can
        // be named differently.
        string convertedName = IdentifierRenamer.RenameField(name, isConstant, isExplicitImplementation);
        NameConflict conflict;
        bool ignoreRename;
        NameConflictChecker.CheckField(name, convertedName, isExplicitImplementation, out conflict, out ignoreRename);
        if (ignoreRename)
            convertedName = "";
        string outputName = Options.Naming.GetFieldName(name, convertedName, isExplicitImplementation, conflict != NameConflict.None);

        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        VariableKnowledge field = new VariableKnowledge(name, declaringTypeName, currentTypeFullName, typeName, 0, isConstant, isStatic, isProperty,
            genericArguments, typeSuffix, false, false, false, hasInitializer, isExplicitImplementation, isPrivate, isSharedPointer, originalTypeName,
            false, conflict, outputName, false, true, false);
        // Every field goes into the per-type table, including private and explicit ones.
        // ConvertFieldUsage reads only this table for the current type.
        if (!FieldsByType.ContainsKey(currentTypeFullName))
            FieldsByType.Add(currentTypeFullName, new List<VariableKnowledge>());
        FieldsByType[currentTypeFullName].Add(field);

        // Only public, non-explicit fields enter the by-name index. ConvertMemberFieldAccess uses
        // that index for "x.Name" accesses on other types, so a private field is never rewritten
        // from outside its type.
        if (!isExplicitImplementation && !isPrivate)
        {
            List<VariableKnowledge> sameNameFields;
            if (FieldsByName.TryGetValue(name, out sameNameFields))
                sameNameFields.Add(field);
            else
                FieldsByName.Add(name, new List<VariableKnowledge>() { field });
        }

        // The same enumerator detection as for locals. The companions are never read-only, have no
        // initializer, and otherwise keep the field's static, property and privacy flags.
        if (genericArguments.Length > 0 && TextHelper.EndsWithText(genericArguments, ".Enumerator") && TextHelper.StartsWithChar(genericArguments, '<'))
        {
            string[] typeArguments = StringSearch.SplitOutsideGroups(GroupHelper.GetGroupContents(genericArguments, 0), ',', false);
            if (typeArguments.Length == 1)
            {
                string itemTypeName, itemGenericArguments, itemTypeSuffix;
                TypeNameParser.SplitType(typeArguments[0].Trim(), out itemTypeName, out itemGenericArguments, out itemTypeSuffix);
                AddField(name + EnumeratorListItemSuffix, isExplicitImplementation, declaringTypeName, itemTypeName, isConstant, isStatic, false,
                    isProperty, itemGenericArguments, itemTypeSuffix, false, isPrivate, isSharedPointer, itemTypeName);
            }
            else if (typeArguments.Length == 2)
            {
                string keyTypeName, keyGenericArguments, keyTypeSuffix;
                TypeNameParser.SplitType(typeArguments[0].Trim(), out keyTypeName, out keyGenericArguments, out keyTypeSuffix);
                AddField(name + EnumeratorKeySuffix, isExplicitImplementation, declaringTypeName, keyTypeName, isConstant, isStatic, false,
                    isProperty, keyGenericArguments, keyTypeSuffix, false, isPrivate, isSharedPointer, keyTypeName);
                string valueTypeName, valueGenericArguments, valueTypeSuffix;
                TypeNameParser.SplitType(typeArguments[1].Trim(), out valueTypeName, out valueGenericArguments, out valueTypeSuffix);
                AddField(name + EnumeratorValueSuffix, isExplicitImplementation, declaringTypeName, valueTypeName, isConstant, isStatic, false,
                    isProperty, valueGenericArguments, valueTypeSuffix, false, isPrivate, isSharedPointer, valueTypeName);
            }
        }
        return field;
    }

    /// <summary>
    /// Registers a compiler-generated field under scopeName instead of under the current type.
    /// scopeName also serves as the field's type and original type name, and the field is marked
    /// constant and static. ConvertMethodScopedFields looks fields up with a key of the form
    /// "Type.Method", so the scope name must follow that form for the field to be found. An empty
    /// name is ignored.
    /// </summary>
    public void AddGeneratedField(string name, string declaringTypeName, string scopeName)
    {
        if (name.Length == 0)
            return;

        string convertedName;
        // Only the out value is used. It becomes the field's output name, and no conflict check is
        // made.
        IdentifierRenamer.RenameGeneratedField(name, out convertedName);
        TypeKnowledge scopeType = FindType(scopeName, 0);
        // When a type is registered under the scope name, the field is also added to that
        // TypeKnowledge, marked as user code.
        if (scopeType != null)
            scopeType.AddField(name, false, CodeOrigin.UserCode, false);

        VariableKnowledge field = new VariableKnowledge(name, declaringTypeName, scopeName, scopeName, 0, true, true, false, "", "", false, false,
            false, false, false, false, false, scopeName, false, NameConflict.None, convertedName, false, true, false);
        if (!FieldsByType.ContainsKey(scopeName))
            FieldsByType.Add(scopeName, new List<VariableKnowledge>());
        FieldsByType[scopeName].Add(field);

        // Unlike AddField, a generated field always enters the by-name index, because it has no
        // privacy flag to check.
        List<VariableKnowledge> sameNameFields;
        if (FieldsByName.TryGetValue(name, out sameNameFields))
        {
            sameNameFields.Add(field);
            return;
        }
        FieldsByName.Add(name, new List<VariableKnowledge>() { field });
    }

    /// <summary>
    /// Parses one declaration line into a MethodKnowledge. It sorts the line into constructor,
    /// operator, method or property; a line with the event keyword gets none of these three flags.
    /// Attribute lines ending in ']', destructors, nameless lines and static constructors are
    /// dropped. Besides the per-type and by-name tables, it can register an extension-method form,
    /// mark the type as having a (default) constructor, and mark Dispose for conversion to a
    /// destructor.
    /// </summary>
    public void AddMethod(string line, List<string> lines, int lineIndex, string interfaceName, bool isInterfaceMember, bool isObsolete)
    {
        if (TextHelper.EndsWithChar(line, ']'))
            return;
        if (DeclarationParser.IsDestructor(line))
            return;

        bool isGeneric;
        string name = DeclarationParser.GetMemberName(line, out isGeneric);
        if (name.Length == 0)
            return;

        string typeName;
        // Interface members are attributed to the interface name passed in, not to the current
        // type.
        if (isInterfaceMember)
            typeName = interfaceName;
        else
            typeName = ConversionState.Instance.GetCurrentTypeName();

        // Explicit implementation is only checked outside interfaces. Such members are kept out of
        // private, virtual, override and abstract handling below.
        bool isExplicitImplementation = !isInterfaceMember && DeclarationParser.IsExplicitInterfaceImplementation(line);
        // A member counts as private only with "private" and no "protected", so "private
        // protected" is treated as not private.
        bool isPrivate = !isExplicitImplementation && !isInterfaceMember && StringSearch.IndexOfKeyword(line, Keywords.Private, 0, true) > -1
            && StringSearch.IndexOfKeyword(line, Keywords.Protected, 0, true) == -1;
        bool isStatic = StringSearch.IndexOfKeyword(line, Keywords.Static, 0, true) > -1;

        bool isConstructor;
        // With a known type name a constructor is simply a member named like the type. Without
        // one, the line must start with its access modifier or "static" followed directly by
        // "Name(". For example, "public Foo(int x)" matches "public Foo(".
        if (typeName.Length > 0)
        {
            isConstructor = name == typeName;
        }
        else
        {
            string accessModifier = DeclarationParser.GetAccessModifier(line);
            isConstructor = StringSearch.MatchesAt(line, 0, accessModifier + " " + name + "(", true, true, true)
                || StringSearch.MatchesAt(line, 0, Keywords.Static + " " + name + "(", true, true, true);
        }
        // Static constructors are not recorded at all.
        if (isConstructor && isStatic)
            return;

        bool isMethod = false;
        bool isOperator = false;
        bool isProperty = false;
        bool hasGetter = false;
        bool hasSetter = false;
        if (!isConstructor && StringSearch.IndexOfKeyword(line, Keywords.Event, 0, true) == -1)
        {
            if (StringSearch.IndexOfKeyword(line, Keywords.Operator, 0, true) > -1)
            {
                isOperator = true;
            }
            else if (DeclarationParser.IndexOfParameterList(line) > -1)
            {
                isMethod = true;
            }
            else
            {
                isProperty = true;
                // An accessor block on the same line, such as "int Count { get; private set; }",
                // is cut out from '{' to its matching '}' and parsed. Otherwise the accessors are
                // looked for on the following lines, starting at lineIndex.
                int openBrace = line.IndexOf('{');
                if (openBrace > -1)
                {
                    int closeBrace = GroupHelper.FindClosingIndex(line, openBrace);
                    DeclarationParser.ParseAccessorBlock(line.Substring(openBrace, 1 + closeBrace - openBrace), out hasGetter, out hasSetter);
                }
                else
                {
                    int getterLineIndex, setterLineIndex;
                    DeclarationParser.ParseAccessorLines(lines, lineIndex, out hasGetter, out hasSetter, out getterLineIndex, out setterLineIndex);
                }
            }
        }

        string returnTypeName, returnGenericArguments, returnTypeSuffix, convertedReturnType;
        // Constructors and event lines get empty return type parts, so the converted return type
        // is empty for them.
        if (isMethod || isProperty || isOperator)
        {
            TypeNameParser.SplitType(DeclarationParser.GetReturnType(line), out returnTypeName, out returnGenericArguments, out returnTypeSuffix);
            convertedReturnType = TypeConverter.ConvertTypeName(returnTypeName);
        }
        else
        {
            returnTypeName = "";
            returnGenericArguments = "";
            returnTypeSuffix = "";
            convertedReturnType = "";
        }

        int parameterCount, requiredParameterCount;
        List<ParameterKnowledge> parameters;
        bool hasParamsArray;
        // Properties carry no parameter list: null parameters and zero counts.
        if (isProperty)
        {
            parameterCount = 0;
            requiredParameterCount = 0;
            parameters = null;
            hasParamsArray = false;
        }
        else
        {
            GetParameters(line, out parameterCount, out requiredParameterCount, out parameters, out hasParamsArray);
        }

        // The modifier flags are exclusive in priority order: virtual, then override, then
        // abstract, and "new" only when none of those is set. For example, "public override
        // abstract int F()" gives isOverride true and isAbstract false.
        bool isVirtual = !isExplicitImplementation && StringSearch.IndexOfKeyword(line, Keywords.Virtual, 0, true) > -1;
        bool isOverride = !isExplicitImplementation && !isVirtual && StringSearch.IndexOfKeyword(line, Keywords.Override, 0, true) > -1;
        bool isAbstract = !isExplicitImplementation && !isVirtual && !isOverride && StringSearch.IndexOfKeyword(line, Keywords.Abstract, 0, true) > -1;
        bool isNew = !isVirtual && !isOverride && !isAbstract && StringSearch.IndexOfKeyword(line, Keywords.New, 0, true) > -1;
        // Only ordinary members that are not overrides ask the checker whether a base "using"
        // declaration is needed, because a same-name member would otherwise hide base overloads.
        bool needsUsingDeclaration = !isExplicitImplementation && !isConstructor && !isOverride
            && NameConflictChecker.NeedsBaseUsingDeclaration(name, parameters, isGeneric, isVirtual, isNew);

        string convertedName;
        NameConflict conflict;
        // Properties and constructors are never renamed here and report no conflict.
        if (isProperty || isConstructor)
        {
            convertedName = "";
            conflict = NameConflict.None;
        }
        else
        {
            convertedName = IdentifierRenamer.RenameMethod(name, isExplicitImplementation);
            bool ignoreRename;
            NameConflictChecker.CheckMethod(name, convertedName, isExplicitImplementation, needsUsingDeclaration, isOverride, isAbstract,
                isInterfaceMember, parameters, out conflict, out ignoreRename);
            if (ignoreRename)
                convertedName = "";
        }
        string outputName = Options.Naming.GetMethodName(name, convertedName, isExplicitImplementation, conflict != NameConflict.None);

        // Members without a type name, which happens for interface members declared with an empty
        // name, get no declaring type.
        string declaringTypeFullName;
        if (typeName.Length > 0)
            declaringTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        else
            declaringTypeFullName = "";

        MethodKnowledge method = new MethodKnowledge(name, typeName, declaringTypeFullName, isExplicitImplementation, isPrivate, convertedReturnType,
            returnGenericArguments, returnTypeSuffix, isMethod, isProperty, hasGetter, hasSetter, isStatic, isGeneric, isConstructor, parameterCount,
            requiredParameterCount, parameters, hasParamsArray, false, returnTypeName, conflict, outputName, needsUsingDeclaration, isOverride,
            isAbstract, false, isObsolete);
        // Register is called before the method is appended to MethodsByType below, so at that
        // point the registry sees the current type's list without the new method.
        OverloadRegistry.Register(method, MethodsByType);

        // A static method whose text contains "(this " also gets a copy in which the first
        // parameter becomes the extended type. The copy's other parameters and both counts drop by
        // one, and it is not static in that form. For example, "static int Twice(this int x, int
        // y)" yields an extension with parameter list [y], a count of 1 and int as extended type.
        if (isStatic && StringSearch.IndexOfKeyword(line, "(" + Keywords.This + " ", 0, true) > -1)
        {
            List<ParameterKnowledge> extensionParameters = new List<ParameterKnowledge>();
            extensionParameters.AddRange(parameters);
            extensionParameters.RemoveAt(0);
            MethodKnowledge extensionMethod = new MethodKnowledge(name, parameters[0].TypeName, ConversionState.Instance.CurrentTypeFullName,
                isExplicitImplementation, isPrivate, convertedReturnType, returnGenericArguments, returnTypeSuffix, isMethod, isProperty, hasGetter,
                hasSetter, false, isGeneric, false, parameterCount - 1, requiredParameterCount - 1, extensionParameters, false, false, returnTypeName,
                NameConflict.None, outputName, false, false, false, false, isObsolete);
            string extendedTypeName, extendedGenericArguments, extendedTypeSuffix;
            parameters[0].DataType.GetParts(out extendedTypeName, out extendedGenericArguments, out extendedTypeSuffix);
            extensionMethod.SetExtendedType(extendedTypeName, extendedTypeSuffix, extendedGenericArguments);
            List<MethodKnowledge> sameNameExtensions;
            if (extensionMethodsByName.TryGetValue(name, out sameNameExtensions))
                sameNameExtensions.Add(extensionMethod);
            else
                extensionMethodsByName.Add(name, new List<MethodKnowledge>() { extensionMethod });
        }

        // Methods are stored under the current full type name even when typeName came from the
        // interfaceName argument.
        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (!MethodsByType.ContainsKey(currentTypeFullName))
            MethodsByType.Add(currentTypeFullName, new List<MethodKnowledge>());
        MethodsByType[currentTypeFullName].Add(method);

        // As with fields, private and explicit members are kept out of the by-name table.
        // Constructors are indexed under the type's simple name, and ConvertConstructorCalls
        // relies on that to resolve base(...) calls.
        if (!isExplicitImplementation && !isPrivate)
        {
            List<MethodKnowledge> sameNameMethods;
            if (MethodsByName.TryGetValue(name, out sameNameMethods))
                sameNameMethods.Add(method);
            else
                MethodsByName.Add(name, new List<MethodKnowledge>() { method });
        }

        // Only instance constructors of a real type are recorded. The default-constructor test
        // removes spaces first, so "public Foo ( )" becomes "publicFoo()" and matches "Foo()".
        if (!isInterfaceMember && !isStatic && typeName.Length > 0 && name == typeName)
        {
            if (!typesWithConstructors.Contains(currentTypeFullName))
                typesWithConstructors.Add(currentTypeFullName);
            if (TextHelper.RemoveSpaces(line).Contains(name + "()"))
                typesWithDefaultConstructors.Add(currentTypeFullName);
        }

        // All conditions must hold: the option is on, the line ends in "Dispose()" after spaces
        // are removed, which excludes overloads with parameters, and the current type implements
        // System.IDisposable.
        if (Options.Memory.ConvertDisposeToDestructor && name == "Dispose" && TextHelper.EndsWithText(TextHelper.RemoveSpaces(line), "Dispose()")
            && ImplementsInterface(ConversionState.Instance.GetCurrentTypeName(), ConversionState.Instance.CurrentTypeName, "System.IDisposable"))
        {
            KnowledgeHelper.MarkDisposeAsDestructor();
        }
    }

    /// <summary>
    /// Parses the parenthesised parameter list into ParameterKnowledge objects. Counts stay 0 and
    /// parameters stays null when the line has no list or the list is empty. requiredParameterCount
    /// is the index of the first parameter with a default value or of a params parameter. For
    /// example, "(int a, int b = 2, int c = 3)" gives 3 parameters with 1 required, and "(string f,
    /// params object[] args)" gives 2 with 1 required.
    /// </summary>
    private void GetParameters(string line, out int parameterCount, out int requiredParameterCount, out List<ParameterKnowledge> parameters,
        out bool hasParamsArray)
    {
        parameterCount = 0;
        requiredParameterCount = 0;
        parameters = null;
        hasParamsArray = false;

        string parameterList = "";
        int parameterListStart = DeclarationParser.IndexOfParameterList(line);
        if (parameterListStart > -1)
            parameterList = GroupHelper.GetGroupContents(line, parameterListStart);
        if (parameterListStart > -1 && parameterList.Length > 0)
        {
            // Splitting only on commas outside brackets keeps "Dictionary<string, int> d" as one
            // parameter.
            string[] parameterTexts = StringSearch.SplitOutsideGroups(parameterList, ',', false);
            parameterCount = parameterTexts.Length;
            parameters = new List<ParameterKnowledge>();
            requiredParameterCount = parameterCount;
            bool foundDefaultValue = false;
            for (int i = 0; i < parameterTexts.Length; i++)
            {
                // The '=' test runs on the raw parameter text and only the first hit counts.
                // Parameters after a defaulted one are assumed to have defaults as well.
                if (!foundDefaultValue && parameterTexts[i].IndexOf('=') > -1)
                {
                    requiredParameterCount = i;
                    foundDefaultValue = true;
                }

                string parameterName, genericArguments, typeName, typeSuffix, modifier;
                bool hasDefaultValue;
                string defaultValue;
                bool isThisParameter, isNullable;
                ParameterParser.Parse(parameterTexts[i], out parameterName, out genericArguments, out typeName, out typeSuffix, out modifier,
                    out hasDefaultValue, out defaultValue, out isThisParameter, out isNullable);

                bool isParams = modifier == "params";
                if (isParams)
                {
                    hasParamsArray = true;
                    requiredParameterCount = i;
                }

                CSharpDataType dataType = new CSharpDataType(typeName, genericArguments);
                bool isRef = false;
                bool isOut = false;
                // A modifier containing "ref" sets isRef; isOut is only checked when "ref" is
                // absent.
                if (StringSearch.IndexOfKeyword(modifier, Keywords.Ref, 0, true) > -1)
                    isRef = true;
                else if (StringSearch.IndexOfKeyword(modifier, Keywords.Out, 0, true) > -1)
                    isOut = true;

                // The stored type name is the converted one, while dataType keeps the C# name and
                // generic arguments. This is what AddMethod reads through GetParts to find an
                // extension method's extended type.
                parameters.Add(new ParameterKnowledge(parameterName, TypeConverter.ConvertTypeName(typeName), typeSuffix, genericArguments,
                    defaultValue, isRef, isOut, dataType, isParams));
            }
        }
    }

    /// <summary>
    /// Reports whether the named variable holds a value type. When FindVariable flags the name as
    /// an element access, such as "arr[0]", the element type is checked instead of the variable's
    /// own type. Unknown names return false.
    /// </summary>
    public bool IsValueTypeVariable(string name)
    {
        bool isElementAccess, isMemberAccess;
        VariableKnowledge variable = FindVariable(name, out isElementAccess, out isMemberAccess);
        if (variable != null)
        {
            if (isElementAccess)
                return variable.DataType.ElementIsValueType;
            return variable.DataType.IsValueType;
        }
        return false;
    }

    /// <summary>
    /// The event type is split into its name and generic arguments. The event is stored under the
    /// current type's full name, separately from the declaringTypeName it records.
    /// </summary>
    public void AddEvent(string name, string declaringTypeName, bool isStatic, string eventType, bool hasCustomAccessors, bool isVirtual)
    {
        string typeName, genericArguments;
        TypeNameParser.SplitTypeName(eventType, out typeName, out genericArguments);
        EventKnowledge eventKnowledge = new EventKnowledge(name, declaringTypeName, isStatic, typeName, genericArguments, hasCustomAccessors, isVirtual);
        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (!eventsByType.ContainsKey(currentTypeFullName))
            eventsByType.Add(currentTypeFullName, new List<EventKnowledge>());
        eventsByType[currentTypeFullName].Add(eventKnowledge);
    }

    /// <summary>
    /// Runs only when events are converted to listener objects. Every known event of every type is
    /// tried against the line. Events declared by the current type are matched at class level, so
    /// they can be invoked by bare name; all others are matched as global references.
    /// </summary>
    public void ConvertEventUsage(ref string line, LineProcessor.LineState state)
    {
        if (!Options.Events.UseListeners)
            return;

        foreach (string typeKey in eventsByType.Keys)
        {
            foreach (EventKnowledge eventKnowledge in eventsByType[typeKey])
            {
                if (eventKnowledge.DeclaringType == ConversionState.Instance.CurrentTypeFullName)
                    ConvertEventReferences(ref line, eventKnowledge, Scope.ClassLevel, state.AdditionalLines);
                else
                    ConvertEventReferences(ref line, eventKnowledge, Scope.Global, state.AdditionalLines);
            }
        }
    }

    /// <summary>
    /// Runs two passes over the line. The first pass runs only at class level with an
    /// AdditionalLines buffer and turns an invocation of the event into a loop over its listeners.
    /// The second pass rewrites "+=" and "-=" subscriptions into addListener and removeListener
    /// calls. A converted invocation returns early, so the second pass never sees the replaced
    /// line.
    /// </summary>
    private void ConvertEventReferences(ref string line, EventKnowledge eventKnowledge, Scope scope, StringBuilder additionalLines)
    {
        int position = -1;
        if (scope == Scope.ClassLevel && additionalLines != null)
        {
            // Each search resumes one character after the previous hit, so every occurrence of the
            // name outside strings and comments is tried.
            while ((position = StringSearch.IndexOfCode(line, eventKnowledge.Name, position + 1, false, true)) > -1)
            {
                int afterName = position + eventKnowledge.Name.Length;
                // "Changed.Invoke(x)" is shortened to "Changed(x)" first, so both call forms go
                // through the same invocation check.
                if (StringSearch.MatchesAt(line, afterName, ".Invoke(", false, false, true))
                    line = line.Remove(afterName, ".Invoke".Length);

                string qualifier;
                int nameStart, invocationEnd;
                string remainder;
                if (EventUsageParser.TryParseInvocation(line, eventKnowledge.Name, position, eventKnowledge.HasCustomAccessors, out qualifier,
                        out nameStart, out invocationEnd, out remainder)
                    && EventUsageParser.IsEventInvocation(line, eventKnowledge.Name, position, scope, eventKnowledge.IsStatic,
                        eventKnowledge.DeclaringType, 0, null, qualifier, ConversionState.Instance.GetCurrentTypeName(),
                        eventKnowledge.HasCustomAccessors, false, CodeOrigin.UserCode, null, false, false, false, false)
                    && line[invocationEnd - 1] == ')')
                {
                    // The invocation must end with ')'. Its matching '(' is found backwards, so
                    // nested calls in the arguments stay inside the argument text.
                    int closeParen = invocationEnd - 1;
                    int openParen = GroupHelper.FindOpeningIndex(line, closeParen);
                    if (openParen > -1)
                    {
                        string arguments = GroupHelper.GetGroupContents(line, openParen, closeParen);
                        string indentation = StringSearch.GetIndentation(line);
                        // For example, "    Changed(this, e);" adds a loop "for (auto listener :
                        // Changed->listeners())" whose body is "listener(this, e);", indented one
                        // unit deeper and written with CRLF line breaks.
                        additionalLines.Append("\r\n" + indentation + "for (auto listener : " + eventKnowledge.Name + "->listeners())");
                        additionalLines.Append("\r\n" + indentation + "{");
                        additionalLines.Append("\r\n" + indentation + CodeFormatting.IndentUnit + "listener(" + arguments + ");");
                        additionalLines.Append("\r\n" + indentation + "}");
                        // "ignore" replaces the original line so that it is not emitted itself;
                        // its content now lives in AdditionalLines.
                        line = "ignore";
                        return;
                    }
                }
            }
        }

        // The second pass starts again from the beginning of the line, whatever the first pass
        // did.
        position = -1;
        while ((position = StringSearch.IndexOfCode(line, eventKnowledge.Name, position + 1, false, true)) > -1)
        {
            // The search honours a cancel request between hits, leaving the line as far as it has
            // been rewritten.
            if (App.CancelRequested)
                return;

            string qualifier;
            int nameStart, nameEnd;
            if (EventUsageParser.TryParseReference(line, eventKnowledge.Name, position, out qualifier, out nameStart, out nameEnd)
                && EventUsageParser.IsEventReference(line, eventKnowledge.Name, position, scope, eventKnowledge.IsStatic, eventKnowledge.DeclaringType,
                    0, null, qualifier, ConversionState.Instance.GetCurrentTypeName(), false, CodeOrigin.UserCode, false))
            {
                // The indentation is put in front of the target, so the rewritten statement keeps
                // the original indentation. A qualifier such as "button." is kept in front of the
                // event name.
                string eventTarget = StringSearch.GetIndentation(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventKnowledge.Name;
                if (StringSearch.MatchesAt(line, nameEnd, "+=", true, false, true))
                {
                    // The handler is everything after the first '=' following the event name,
                    // trimmed and without its trailing ';'.
                    int valueStart = line.IndexOf('=', nameEnd) + 1;
                    string handler = line.Substring(valueStart).Trim().TrimEnd(';');
                    bool isLambda = false;
                    // A handler counts as a lambda only when it starts with '(' and "=>" directly
                    // follows the matching ')'. For example, "(s, e) => Log(e)" is a lambda, but
                    // "(EventHandler)OnClick" is a cast.
                    if (TextHelper.StartsWithChar(handler, '('))
                    {
                        int closeParen = GroupHelper.FindClosingIndex(handler, 0);
                        if (closeParen > -1 && StringSearch.MatchesAt(handler, closeParen + 1, "=>", true, true, true))
                            isLambda = true;
                    }

                    if (isLambda)
                    {
                        // A lambda is passed straight to addListener with no string key, so the
                        // "-=" branch below has no key to remove it with.
                        line = eventTarget + "->addListener(" + handler + ");";
                    }
                    else
                    {
                        string listener;
                        // The handler conversion uses the first delegate signature available: one
                        // declared in the source, then one from an external assembly. Without
                        // either, no signature details are given.
                        if (eventKnowledge.DeclaredDelegate != null)
                        {
                            listener = DelegateConverter.ConvertHandler(handler, true, eventKnowledge.TypeName, eventKnowledge.DeclaredDelegate.ReturnType,
                                eventKnowledge.DeclaredDelegate.IsFunction, eventKnowledge.DeclaredDelegate.Parameters, eventKnowledge.UsesEventArgs);
                        }
                        else if (eventKnowledge.ExternalDelegate != null)
                        {
                            listener = DelegateConverter.ConvertHandler(handler, true, eventKnowledge.TypeName, eventKnowledge.ExternalDelegate.ReturnType,
                                eventKnowledge.ExternalDelegate.IsFunction, eventKnowledge.ExternalDelegate.Parameters, eventKnowledge.UsesEventArgs);
                        }
                        else
                        {
                            listener = DelegateConverter.ConvertHandler(handler, false, eventKnowledge.TypeName, "", false, null, eventKnowledge.UsesEventArgs);
                        }

                        // Three handler forms get a string key: a bare identifier ("OnClick"), a
                        // "new" delegate creation whose last parenthesised group in the line names
                        // the method, and a cast followed by an identifier. For example, "x.Click
                        // += new EventHandler(OnClick);" becomes
                        // "x.Click->addListener(\"OnClick\", listener);". A handler in none of
                        // these forms leaves the line unchanged.
                        if (IdentifierHelper.IsIdentifier(handler))
                        {
                            line = eventTarget + "->addListener(\"" + handler + "\", " + listener + ");";
                        }
                        else if (StringSearch.MatchesAt(handler, 0, Keywords.New, false, false, true))
                        {
                            if (TextHelper.EndsWithText(line, ");"))
                            {
                                // Length - 2 points at the ')' of the closing ");", so the key is
                                // the argument of the last call on the line.
                                int closeParen = line.Length - 2;
                                int openParen = GroupHelper.FindOpeningIndex(line, closeParen);
                                if (openParen > -1)
                                {
                                    string handlerName = GroupHelper.GetGroupContents(line, openParen, closeParen);
                                    line = eventTarget + "->addListener(\"" + handlerName + "\", " + listener + ");";
                                }
                            }
                        }
                        else if (StringSearch.MatchesAt(handler, 0, "(", false, false, true))
                        {
                            int closeParen = GroupHelper.FindClosingIndex(handler, 0);
                            if (closeParen > -1 && closeParen < handler.Length - 1)
                            {
                                string castHandler = handler.Substring(closeParen + 1);
                                if (IdentifierHelper.IsIdentifier(castHandler))
                                    line = eventTarget + "->addListener(\"" + castHandler + "\", " + listener + ");";
                            }
                        }
                    }
                }
                else if (StringSearch.MatchesAt(line, nameEnd, "-=", true, false, true))
                {
                    // Removal mirrors the addition rules, but passes only the string key. The key
                    // must match the one used when the handler was added, and lambdas are not
                    // handled here.
                    int valueStart = line.IndexOf('=', nameEnd) + 1;
                    string handler = line.Substring(valueStart).Trim().TrimEnd(';');
                    if (IdentifierHelper.IsIdentifier(handler))
                    {
                        line = eventTarget + "->removeListener(\"" + handler + "\");";
                    }
                    else if (StringSearch.MatchesAt(handler, 0, Keywords.New, false, false, true))
                    {
                        if (TextHelper.EndsWithText(line, ");"))
                        {
                            int closeParen = line.Length - 2;
                            int openParen = GroupHelper.FindOpeningIndex(line, closeParen);
                            if (openParen > -1)
                            {
                                string handlerName = GroupHelper.GetGroupContents(line, openParen, closeParen);
                                line = eventTarget + "->removeListener(\"" + handlerName + "\");";
                            }
                        }
                    }
                    else if (StringSearch.MatchesAt(handler, 0, "(", false, false, true))
                    {
                        int closeParen = GroupHelper.FindClosingIndex(handler, 0);
                        if (closeParen > -1 && closeParen < handler.Length - 1)
                        {
                            string castHandler = handler.Substring(closeParen + 1);
                            if (IdentifierHelper.IsIdentifier(castHandler))
                                line = eventTarget + "->removeListener(\"" + castHandler + "\");";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks for an interface with the given name and generic arity in the local interface table.
    /// </summary>
    public bool IsKnownInterface(string name, int typeArgumentCount)
    {
        return DeclarationParser.ContainsInterface(name, typeArgumentCount, interfacesByName);
    }

    /// <summary>
    /// Hands the local interface table to DelegateConverter. The leading true is passed in every
    /// call from this class.
    /// </summary>
    public bool TryConvertInterfaceUsage(string line, string typeName, int position, string qualifier, int blockDepth, List<string> typeParameters,
        string currentTypeName, out string convertedType, out string convertedExpression, bool isDeclaration)
    {
        return DelegateConverter.TryConvertInterfaceUsage(true, line, typeName, position, qualifier, blockDepth, typeParameters, currentTypeName,
            out convertedType, out convertedExpression, isDeclaration, interfacesByName);
    }

    public bool TryConvertInterfaceType(string line, string typeName, int position, out string convertedType, bool isDeclaration)
    {
        return DelegateConverter.TryConvertInterfaceType(true, line, typeName, position, out convertedType, isDeclaration, interfacesByName);
    }

    /// <summary>
    /// Only non-property members of the current type count; a property with the same name returns
    /// false.
    /// </summary>
    public bool IsMethodOfCurrentType(string name)
    {
        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (MethodsByType.ContainsKey(currentTypeFullName))
        {
            List<MethodKnowledge> methods = MethodsByType[currentTypeFullName];
            for (int i = 0; i < methods.Count; i++)
            {
                if (methods[i].Name == name && !methods[i].IsProperty)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Built by KnowledgeHelper from the whole field table each time it is read.
    /// </summary>
    public List<string> FieldDeclarations
    {
        get
        {
            return KnowledgeHelper.GetFieldDeclarations(FieldsByType);
        }
    }

    public List<string> StaticFieldDefinitions
    {
        get
        {
            return KnowledgeHelper.GetStaticFieldDefinitions(FieldsByType);
        }
    }

    /// <summary>
    /// Collects the current type's non-static fields that report RequiresInitialization, in
    /// registration order. Returns an empty list, not null, when none match.
    /// </summary>
    public List<VariableKnowledge> InstanceFieldsRequiringInitialization
    {
        get
        {
            List<VariableKnowledge> result = new List<VariableKnowledge>();
            if (FieldsByType.Count > 0)
            {
                string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
                if (FieldsByType.ContainsKey(currentTypeFullName))
                {
                    List<VariableKnowledge> fields = FieldsByType[currentTypeFullName];
                    for (int i = 0; i < fields.Count; i++)
                    {
                        if (!fields[i].IsStatic && fields[i].RequiresInitialization)
                            result.Add(fields[i]);
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Checks only events stored under the current type's full name, which includes those copied in
    /// by InheritEvents.
    /// </summary>
    public bool IsEventOfCurrentType(string name)
    {
        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (eventsByType.ContainsKey(currentTypeFullName))
        {
            List<EventKnowledge> events = eventsByType[currentTypeFullName];
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Name == name)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Registers a delegate type. The return type is the word after "delegate", and the delegate
    /// counts as a function unless that word is "void". The qualified name is the current type's
    /// full name plus "." plus the delegate name, or just the name at top level. Entries are
    /// indexed by simple name, so several delegates with one name but different arity can coexist.
    /// The name is also registered as a type and as a declaration.
    /// </summary>
    public void AddDelegate(string line, string name, string attributes, string comments)
    {
        int delegateIndex = StringSearch.IndexOfKeyword(line, "delegate", 0, true);
        string returnType = IdentifierHelper.GetNextWord(line, delegateIndex + "delegate".Length);

        int parameterCount, requiredParameterCount;
        List<ParameterKnowledge> parameters;
        bool hasParamsArray;
        GetParameters(line, out parameterCount, out requiredParameterCount, out parameters, out hasParamsArray);

        string typeParameterList = DeclarationParser.GetTypeParameterList(line);
        int typeParameterCount = typeParameterList.Length > 0 ? GenericHelper.CountTypeParameters(typeParameterList) : 0;

        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        string qualifiedName;
        if (currentTypeFullName.Length > 0)
            qualifiedName = currentTypeFullName + "." + name;
        else
            qualifiedName = name;

        DelegateKnowledge delegateKnowledge = new DelegateKnowledge(qualifiedName, typeParameterCount, returnType != "void", typeParameterList,
            parameterCount, requiredParameterCount, parameters);
        if (!delegatesByName.ContainsKey(name))
            delegatesByName.Add(name, new List<DelegateKnowledge>());
        delegatesByName[name].Add(delegateKnowledge);

        TypeRegistry.RegisterType(ConversionState.Instance.CurrentNamespace, name, "");
        KnowledgeHelper.RegisterDeclaration(ConversionState.Instance.CurrentNamespace, ConversionState.Instance.CurrentTypeName, name, attributes,
            comments, false, null);
    }

    /// <summary>
    /// Adds a method signature to an already registered interface with the same name and
    /// type-parameter count, and does nothing if none is found. So AddInterface must run before
    /// this. Parameter and return types are formatted with GenericHelper, which can tell when a
    /// type is one of the interface's type parameters.
    /// </summary>
    public void AddInterfaceMethod(string line, string interfaceName, List<string> typeParameters)
    {
        InterfaceKnowledge interfaceKnowledge = DelegateConverter.FindInterface(interfaceName, typeParameters.Count, interfacesByName);
        if (interfaceKnowledge == null)
            return;

        int parameterCount;
        List<string> parameterTypes = null;
        // Uses the first '(' in the line. A missing or empty list leaves parameterTypes null with
        // a count of 0.
        int openParen = line.IndexOf('(');
        if (openParen > -1)
        {
            string parameterList = GroupHelper.GetGroupContents(line, openParen);
            if (parameterList.Length > 0)
            {
                string[] parameterTexts = StringSearch.SplitOutsideGroups(parameterList, ',', false);
                parameterCount = parameterTexts.Length;
                for (int i = 0; i < parameterCount; i++)
                {
                    string parameterName, genericArguments, typeName, typeSuffix, modifier;
                    bool hasDefaultValue;
                    string defaultValue;
                    bool isThisParameter, isNullable;
                    ParameterParser.Parse(parameterTexts[i], out parameterName, out genericArguments, out typeName, out typeSuffix, out modifier,
                        out hasDefaultValue, out defaultValue, out isThisParameter, out isNullable);

                    int typeParameterIndex, typeParameterArity;
                    bool isTypeParameter = GenericHelper.IsTypeParameter(typeParameters, typeName, genericArguments, out typeParameterIndex,
                        out typeParameterArity);
                    if (parameterTypes == null)
                        parameterTypes = new List<string>();
                    parameterTypes.Add(DeclarationParser.FormatParameterType(typeName, genericArguments, typeSuffix, isTypeParameter,
                        typeParameterIndex, typeParameterArity));
                }
            }
            else
            {
                parameterCount = 0;
            }
        }
        else
        {
            parameterCount = 0;
        }

        string methodName = DeclarationParser.GetMemberName(line);
        string returnType = DeclarationParser.GetReturnType(line);
        string formattedReturnType;
        if (returnType.Length == 0)
        {
            // A missing return type is recorded as "Void".
            formattedReturnType = "Void";
        }
        else
        {
            string returnTypeName, returnGenericArguments, returnTypeSuffix;
            TypeNameParser.SplitType(returnType, out returnTypeName, out returnGenericArguments, out returnTypeSuffix);
            int typeParameterIndex, typeParameterArity;
            bool isTypeParameter = GenericHelper.IsTypeParameter(typeParameters, returnTypeName, returnGenericArguments, out typeParameterIndex,
                out typeParameterArity);
            formattedReturnType = DeclarationParser.FormatParameterType(returnTypeName, returnGenericArguments, returnTypeSuffix, isTypeParameter,
                typeParameterIndex, typeParameterArity);
        }
        interfaceKnowledge.AddMethod(methodName, parameterCount, parameterTypes, formattedReturnType);
    }

    public void AddInterfaceProperty(string line, string interfaceName, int typeParameterCount)
    {
        // Like AddInterfaceMethod, this needs the interface registered first with the same arity.
        // Only the property name is stored.
        InterfaceKnowledge interfaceKnowledge = DelegateConverter.FindInterface(interfaceName, typeParameterCount, interfacesByName);
        if (interfaceKnowledge != null)
        {
            string propertyName = DeclarationParser.GetPropertyName(line);
            interfaceKnowledge.AddProperty(propertyName);
        }
    }

    /// <summary>
    /// Registers an interface with its base interfaces. Each base gets its type arguments and a
    /// count taken from its full "&lt;...&gt;" list. For a generic interface, a base whose
    /// arguments equal the interface's own list has its arguments dropped. For example, in
    /// "interface IList&lt;T&gt; : ICollection&lt;T&gt;" both lists are "T", so ICollection keeps a
    /// count of 1 from "&lt;T&gt;" but gets empty typeArguments.
    /// </summary>
    public void AddInterface(string line, string name, string qualifiedName, bool isGeneric, string attributes, string comments,
        List<string> typeParameters)
    {
        List<BaseTypeReference> baseTypes = new List<BaseTypeReference>();
        int baseListStart = DeclarationParser.IndexOfBaseList(line);
        if (baseListStart > -1)
        {
            string ownTypeArguments;
            if (isGeneric)
            {
                int typeParameterStart = line.IndexOf('<');
                ownTypeArguments = GroupHelper.GetGroupContents(line, typeParameterStart);
            }
            else
            {
                ownTypeArguments = "";
            }

            // The base list starts after the character at baseListStart and is split only on
            // commas outside brackets.
            foreach (string baseTypeText in StringSearch.SplitOutsideGroups(line.Substring(baseListStart + 1).TrimStart(), ',', false))
            {
                string baseType = baseTypeText.Trim();
                string typeArguments = "";
                string baseTypeName = baseType;
                string typeArgumentList = "";
                if (TextHelper.EndsWithChar(baseType, '>'))
                {
                    int typeArgumentStart = GroupHelper.FindOpeningIndex(baseType, baseType.Length - 1);
                    if (typeArgumentStart > -1)
                    {
                        baseTypeName = baseType.Substring(0, typeArgumentStart).TrimEnd();
                        typeArgumentList = baseType.Substring(typeArgumentStart);
                        string typeArgumentContents = GroupHelper.GetGroupContents(baseType, typeArgumentStart);
                        if (isGeneric)
                        {
                            if (typeArgumentContents != ownTypeArguments)
                                typeArguments = typeArgumentContents;
                        }
                        else
                        {
                            typeArguments = typeArgumentContents;
                        }
                    }
                }
                // typeArgumentList is empty for a non-generic base, and the count comes from
                // CountTypeParameters.
                int typeArgumentCount = GenericHelper.CountTypeParameters(typeArgumentList);
                baseTypes.Add(new BaseTypeReference(baseTypeName, typeArguments, typeArgumentCount));
            }
        }

        // The interface is recorded in four places: the interface table, the declaration list, the
        // type table (as an interface type) and the type registry.
        InterfaceKnowledge interfaceKnowledge = new InterfaceKnowledge(qualifiedName, baseTypes, isGeneric ? typeParameters.Count : 0);
        if (!interfacesByName.ContainsKey(name))
            interfacesByName.Add(name, new List<InterfaceKnowledge>());
        interfacesByName[name].Add(interfaceKnowledge);

        KnowledgeHelper.RegisterDeclaration(ConversionState.Instance.CurrentNamespace, ConversionState.Instance.CurrentTypeName, name, attributes,
            comments, false, typeParameters);
        TypeKnowledge typeKnowledge = new TypeKnowledge(name, qualifiedName, TypeCategory.InterfaceType, false, typeParameters);
        AddType(name, typeKnowledge);
        TypeRegistry.RegisterType(ConversionState.Instance.CurrentNamespace, name, "");
    }

    /// <summary>
    /// Gives every method of the current type a chance to rewrite calls in the line. There is no
    /// early exit, so several overloads can each act on the same line.
    /// </summary>
    public void ConvertMethodCalls(ref string line, string methodName, bool isStaticContext, List<string> typeParameters, int blockDepth,
        ref int lineIndex, LineProcessor.LineState state)
    {
        if (MethodsByType.Count == 0)
            return;

        List<MethodKnowledge> methods;
        if (MethodsByType.TryGetValue(ConversionState.Instance.CurrentTypeFullName, out methods))
        {
            foreach (MethodKnowledge method in methods)
                method.ConvertCalls(ref line, methodName, isStaticContext, typeParameters, blockDepth, ref lineIndex, state);
        }
    }

    /// <summary>
    /// Runs only for nested types, where both the full name and the current type name contain a
    /// dot. The outer type is the full name without its last segment. For example,
    /// "Game.Board.Cell" with type name "Board.Cell" looks up the methods of "Game.Board".
    /// </summary>
    public void ConvertOuterTypeMethodCalls(ref string line, string methodName, bool isStaticContext, List<string> typeParameters, int blockDepth,
        ref int lineIndex, LineProcessor.LineState state)
    {
        if (MethodsByType.Count == 0)
            return;

        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (currentTypeFullName.IndexOf('.') > -1 && ConversionState.Instance.CurrentTypeName.IndexOf('.') > -1)
        {
            int lastDot = currentTypeFullName.LastIndexOf('.');
            string outerTypeFullName = currentTypeFullName.Substring(0, lastDot);
            List<MethodKnowledge> methods;
            if (MethodsByType.TryGetValue(outerTypeFullName, out methods))
            {
                foreach (MethodKnowledge method in methods)
                    method.ConvertOuterTypeCalls(ref line, outerTypeFullName, methodName, isStaticContext, typeParameters, blockDepth, ref lineIndex, state);
            }
        }
    }

    /// <summary>
    /// Rewrites constructor calls in three stages. First "this(...)" chaining is matched against
    /// the current type's constructors. Next, "base(...)" is matched against constructors indexed
    /// under the base type's simple name. Finally, each "new X" expression in the line is handled.
    /// In the first two stages, the first constructor that converts the call ends the search.
    /// </summary>
    public void ConvertConstructorCalls(ref string line, string methodName, bool isStaticContext, List<string> typeParameters, int blockDepth,
        ref int lineIndex, LineProcessor.LineState state)
    {
        int position;
        if (MethodsByType.Count > 0)
        {
            int thisCall = StringSearch.IndexOfKeyword(line, Keywords.This + "(", 0, true);
            List<MethodKnowledge> methods;
            if (thisCall > -1 && MethodsByType.TryGetValue(ConversionState.Instance.CurrentTypeFullName, out methods))
            {
                foreach (MethodKnowledge method in methods)
                {
                    if (method.IsConstructor && method.ConvertThisConstructorCall(ref line, thisCall, methodName, isStaticContext, typeParameters,
                        blockDepth, ref lineIndex, state))
                        break;
                }
            }
        }

        if (MethodsByName.Count > 0)
        {
            string baseTypeName = ConversionState.Instance.BaseTypeName;
            if (baseTypeName.Length > 0)
            {
                int baseCall = StringSearch.IndexOfKeyword(line, Keywords.Base + "(", 0, true);
                List<MethodKnowledge> methods;
                // This lookup works because AddMethod indexes constructors by name, and a
                // constructor's name equals its type's simple name. Private base constructors are
                // not in that index.
                if (baseCall > -1 && MethodsByName.TryGetValue(baseTypeName, out methods))
                {
                    foreach (MethodKnowledge method in methods)
                    {
                        if (method.IsConstructor && method.ConvertBaseConstructorCall(ref line, baseCall, ConversionState.Instance.BaseTypeFullName,
                            methodName, isStaticContext, typeParameters, blockDepth, ref lineIndex, state))
                            break;
                    }
                }
            }
        }

        position = -1;
        // Each "new" keyword is handled in turn. The next search starts one character after it, so
        // text inserted by a conversion is scanned again from there.
        while ((position = StringSearch.IndexOfKeyword(line, Keywords.New, position + 1, true)) > -1)
        {
            if (App.CancelRequested)
                return;

            int typeStart = position + Keywords.New.Length;
            string createdType = IdentifierHelper.GetNextWord(line, typeStart);
            if (createdType.Length > 0)
            {
                // The simple name is computed once for each new-expression. isSameType is computed
                // at most once per type key and only after a name match, which keeps full-type
                // comparisons to a minimum.
                string simpleName = null;
                foreach (string typeKey in MethodsByType.Keys)
                {
                    bool? isSameType = null;
                    bool converted = false;
                    foreach (MethodKnowledge method in MethodsByType[typeKey])
                    {
                        if (method.IsConstructor)
                        {
                            // A private constructor is matched only from inside its own type.
                            if (!method.IsPrivate || typeKey == ConversionState.Instance.CurrentTypeFullName)
                            {
                                if (simpleName == null)
                                    simpleName = TypeNameParser.GetSimpleName(createdType);
                                if (simpleName == method.Name)
                                {
                                    if (!isSameType.HasValue)
                                        isSameType = TypeMatcher.IsSameType(createdType, typeKey);
                                    if (isSameType.Value && method.ConvertObjectCreation(ref line, simpleName, typeStart, methodName, isStaticContext,
                                        typeParameters, blockDepth, ref lineIndex, state))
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
    /// Examines each '.' outside strings and comments and the identifier right after it. Methods
    /// with that name declared by other types get a chance to convert the member call. After a
    /// conversion, scanning resumes after the position ConvertMemberCall wrote back into
    /// memberStart, so the rewritten text is not matched again.
    /// </summary>
    public void ConvertMemberMethodCalls(ref string line, string methodName, bool isStaticContext, List<string> typeParameters, int blockDepth,
        ref int lineIndex, LineProcessor.LineState state)
    {
        if (MethodsByName.Count == 0)
            return;

        int dotIndex = -1;
        while ((dotIndex = StringSearch.IndexOfCode(line, '.', dotIndex + 1)) > -1)
        {
            if (App.CancelRequested)
                return;

            int memberStart = dotIndex + 1;
            string memberName = IdentifierHelper.GetIdentifierAt(line, memberStart);
            List<MethodKnowledge> methods;
            if (memberName.Length != 0 && MethodsByName.TryGetValue(memberName, out methods))
            {
                foreach (MethodKnowledge method in methods)
                {
                    // Members of the current type are skipped here, because ConvertMethodCalls
                    // handles them.
                    if (method.DeclaringType != ConversionState.Instance.CurrentTypeFullName
                        && method.ConvertMemberCall(ref line, ref memberStart, methodName, isStaticContext, typeParameters, blockDepth, ref lineIndex, state))
                    {
                        dotIndex = memberStart;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses only the receiver-less copies built in AddMethod, keyed by method name.
    /// </summary>
    public void ConvertExtensionMethodCalls(ref string line, bool isStaticContext)
    {
        ExtensionMethodConverter.ConvertCalls(ref line, isStaticContext, extensionMethodsByName);
    }

    /// <summary>
    /// Passes every local to KnowledgeHelper, which decides what to emit for return, break and
    /// block exits at blockDepth.
    /// </summary>
    public void WriteLocalCleanup(int blockDepth, StringBuilder output, bool isReturn, string returnExpression, bool isBreak)
    {
        KnowledgeHelper.WriteLocalCleanup(LocalVariables, blockDepth, output, isReturn, returnExpression, isBreak);
    }

    /// <summary>
    /// Built by KnowledgeHelper from the whole field table each time it is read.
    /// </summary>
    public List<string> FieldInitializers
    {
        get
        {
            return KnowledgeHelper.GetFieldInitializers(FieldsByType);
        }
    }

    /// <summary>
    /// Each field of the current type gets a chance to rewrite its usages in the line, in
    /// registration order.
    /// </summary>
    public void ConvertFieldUsage(ref string line, string methodName, bool isStaticContext, List<string> typeParameters, int blockDepth,
        ref int lineIndex, LineProcessor.LineState state)
    {
        if (FieldsByType.Count == 0)
            return;

        List<VariableKnowledge> fields;
        if (FieldsByType.TryGetValue(ConversionState.Instance.CurrentTypeFullName, out fields))
        {
            foreach (VariableKnowledge field in fields)
                field.ConvertUsage(ref line, methodName, isStaticContext, typeParameters, blockDepth, ref lineIndex, state);
        }
    }

    /// <summary>
    /// Handles fields registered by AddGeneratedField under a method scope, and only when renaming
    /// is active. The key is "Type.Method", or the bare method name outside any type, matching the
    /// scope name used at registration. A throwaway line index and a block depth of -1 are passed,
    /// since these usages are not tied to a block.
    /// </summary>
    public void ConvertMethodScopedFields(ref string line, LineProcessor.LineState state)
    {
        if (FieldsByType.Count == 0)
            return;
        if (IdentifierRenamer.Mode == RenameMode.None)
            return;

        string scopeKey;
        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (currentTypeFullName.Length == 0)
            scopeKey = state.CurrentMethodName;
        else
            scopeKey = currentTypeFullName + "." + state.CurrentMethodName;

        List<VariableKnowledge> fields;
        if (FieldsByType.TryGetValue(scopeKey, out fields))
        {
            foreach (VariableKnowledge field in fields)
            {
                int lineIndex = -1;
                field.ConvertUsage(ref line, "", false, null, -1, ref lineIndex, state);
            }
        }
    }

    /// <summary>
    /// Inserts "&lt;capture&gt;." at position and lets the matching capture field rewrite the line.
    /// If the prefix is still there unchanged afterwards, it is removed again and the method
    /// returns; if the field rewrote it, the rewritten text stays.
    /// </summary>
    public void ConvertCapturedThisUsage(ref string line, int position, string methodName, List<string> typeParameters, int blockDepth,
        ref int lineIndex, bool isStaticContext, LineProcessor.LineState state)
    {
        if (FieldsByType.Count == 0)
            return;

        List<VariableKnowledge> fields;
        if (FieldsByType.TryGetValue(ConversionState.Instance.CurrentTypeFullName, out fields))
        {
            foreach (VariableKnowledge field in fields)
            {
                if (field.Name == CppKeywords.ThisCaptureName)
                {
                    line = line.Insert(position, CppKeywords.ThisCaptureName + ".");
                    field.ConvertUsage(ref line, methodName, isStaticContext, typeParameters, blockDepth, ref lineIndex, state);
                    // The bounds test comes first, so MatchesAt is never asked to look past the
                    // end of a line the conversion has shortened.
                    if (position >= line.Length || !StringSearch.MatchesAt(line, position, CppKeywords.ThisCaptureName + ".", false, true, true))
                        break;
                    line = line.Remove(position, (CppKeywords.ThisCaptureName + ".").Length);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Same nesting rule as ConvertOuterTypeMethodCalls: the outer type is the full name without
    /// its last segment, and its fields get a chance to rewrite the line.
    /// </summary>
    public void ConvertOuterTypeFieldUsage(ref string line, string methodName, bool isStaticContext, List<string> typeParameters, int blockDepth,
        ref int lineIndex, LineProcessor.LineState state)
    {
        if (FieldsByType.Count == 0)
            return;

        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (currentTypeFullName.IndexOf('.') > -1 && ConversionState.Instance.CurrentTypeName.IndexOf('.') > -1)
        {
            int lastDot = currentTypeFullName.LastIndexOf('.');
            string outerTypeFullName = currentTypeFullName.Substring(0, lastDot);
            List<VariableKnowledge> fields;
            if (FieldsByType.TryGetValue(outerTypeFullName, out fields))
            {
                foreach (VariableKnowledge field in fields)
                    field.ConvertOuterTypeUsage(ref line, outerTypeFullName, methodName, isStaticContext, typeParameters, blockDepth, ref lineIndex, state);
            }
        }
    }

    /// <summary>
    /// Every local in LocalVariables is applied to the line in declaration order, using the line
    /// state's local scope.
    /// </summary>
    public void ConvertLocalVariableUsage(ref string line, bool isStaticContext, List<string> typeParameters, int blockDepth, ref int lineIndex,
        LineProcessor.LineState state)
    {
        string currentTypeName = ConversionState.Instance.GetCurrentTypeName();
        foreach (VariableKnowledge local in LocalVariables)
            local.ConvertLocalUsage(ref line, currentTypeName, isStaticContext, state.LocalScope, typeParameters, blockDepth, ref lineIndex, state);
    }

    /// <summary>
    /// Same scan as ConvertMemberMethodCalls, but over the by-name field index, which holds only
    /// public, non-explicit fields. Fields of the current type are skipped.
    /// </summary>
    public void ConvertMemberFieldAccess(ref string line, string methodName, bool isStaticContext, List<string> typeParameters, int blockDepth,
        ref int lineIndex, LineProcessor.LineState state)
    {
        if (FieldsByName.Count == 0)
            return;

        int dotIndex = -1;
        while ((dotIndex = StringSearch.IndexOfCode(line, '.', dotIndex + 1)) > -1)
        {
            if (App.CancelRequested)
                return;

            int memberStart = dotIndex + 1;
            string memberName = IdentifierHelper.GetIdentifierAt(line, memberStart);
            List<VariableKnowledge> fields;
            if (memberName.Length != 0 && FieldsByName.TryGetValue(memberName, out fields))
            {
                foreach (VariableKnowledge field in fields)
                {
                    if (field.DeclaringType != ConversionState.Instance.CurrentTypeFullName
                        && field.ConvertMemberAccess(ref line, ref memberStart, methodName, isStaticContext, typeParameters, blockDepth, ref lineIndex, state))
                    {
                        dotIndex = memberStart;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers a method read from an external assembly under the current type's full name. A
    /// function returning a value type is never treated as a shared pointer. Hidden members stay
    /// out of the by-name table, and static members are also added to the current TypeKnowledge,
    /// marked as custom assembly code.
    /// </summary>
    public void AddExternalMethod(ExternalMember member, string declaringTypeName, bool isSharedPointer)
    {
        string returnTypeName, returnGenericArguments, returnTypeSuffix;
        if (member.IsFunction)
        {
            bool isValueType;
            member.GetDataType(out returnTypeName, out returnGenericArguments, out returnTypeSuffix, out isValueType);
            if (isValueType)
                isSharedPointer = false;
        }
        else
        {
            returnTypeName = "";
            returnGenericArguments = "";
            returnTypeSuffix = "";
        }
        // Procedures pass an empty type name here as well.
        string convertedReturnType = TypeConverter.ConvertTypeName(returnTypeName);

        List<ParameterKnowledge> parameters;
        if (member.Parameters == null)
        {
            parameters = null;
        }
        else
        {
            parameters = new List<ParameterKnowledge>();
            // Each parameter is taken through Copy, and PrepareForExternalUse is called on the
            // object added to the new list.
            foreach (ParameterKnowledge parameter in member.Parameters)
            {
                ParameterKnowledge parameterCopy = parameter.Copy;
                parameters.Add(parameterCopy);
                parameterCopy.PrepareForExternalUse();
            }
        }

        MethodKnowledge method = new MethodKnowledge(member.MemberName, declaringTypeName, ConversionState.Instance.CurrentTypeFullName, false,
            member.IsPrivate, convertedReturnType, returnGenericArguments, returnTypeSuffix, member.IsFunction, false, false, false, member.IsStatic,
            false, false, member.ParameterCount, member.RequiredParameterCount, parameters, false, isSharedPointer, returnTypeName, NameConflict.None,
            "", true, false, false, true, member.Attributes.IsObsolete);
        // The member's own declaring type overrides the declaringTypeName passed to the
        // constructor.
        method.SetDeclaringType(member.DeclaringType);

        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (!MethodsByType.ContainsKey(currentTypeFullName))
            MethodsByType.Add(currentTypeFullName, new List<MethodKnowledge>());
        MethodsByType[currentTypeFullName].Add(method);

        if (!method.IsHidden)
        {
            List<MethodKnowledge> sameNameMethods;
            if (MethodsByName.TryGetValue(member.MemberName, out sameNameMethods))
                sameNameMethods.Add(method);
            else
                MethodsByName.Add(member.MemberName, new List<MethodKnowledge>() { method });
        }

        // Only static members go into the TypeKnowledge, along with whether a function returns a
        // reference type.
        if (member.IsStatic)
        {
            TypeKnowledge currentType = CurrentType;
            if (currentType != null)
            {
                currentType.AddMethod(member.MemberName, member.IsFunction, member.ParameterCount, member.RequiredParameterCount,
                    member.IsFunction && member.TypeInfo.IsReferenceType, CodeOrigin.CustomAssemblyCode, false, member.Attributes.IsObsolete);
            }
        }
    }

    /// <summary>
    /// Same registration as AddExternalMethod, but for a property with its getter and setter flags.
    /// The data type is always read, so the value-type rule for shared pointers applies
    /// unconditionally.
    /// </summary>
    public void AddExternalProperty(ExternalMember member, string declaringTypeName, bool isSharedPointer)
    {
        string typeName, genericArguments, typeSuffix;
        bool isValueType;
        member.GetDataType(out typeName, out genericArguments, out typeSuffix, out isValueType);
        if (isValueType)
            isSharedPointer = false;
        string convertedType = TypeConverter.ConvertTypeName(typeName);

        MethodKnowledge property = new MethodKnowledge(member.MemberName, declaringTypeName, ConversionState.Instance.CurrentTypeFullName, false,
            member.IsPrivate, convertedType, genericArguments, typeSuffix, false, true, member.HasGetter, member.HasSetter, member.IsStatic, false,
            false, 0, 0, null, false, isSharedPointer, typeName, NameConflict.None, "", true, false, false, true, false);
        property.SetDeclaringType(member.DeclaringType);

        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (!MethodsByType.ContainsKey(currentTypeFullName))
            MethodsByType.Add(currentTypeFullName, new List<MethodKnowledge>());
        MethodsByType[currentTypeFullName].Add(property);

        if (!property.IsHidden)
        {
            List<MethodKnowledge> sameNameMethods;
            if (MethodsByName.TryGetValue(member.MemberName, out sameNameMethods))
                sameNameMethods.Add(property);
            else
                MethodsByName.Add(member.MemberName, new List<MethodKnowledge>() { property });
        }

        if (member.IsStatic)
        {
            TypeKnowledge currentType = CurrentType;
            if (currentType != null)
                currentType.AddProperty(member.MemberName, member.TypeInfo.IsReferenceType, CodeOrigin.CustomAssemblyCode, false);
        }
    }

    /// <summary>
    /// Turns an external field into a regular field entry through AddField, with the converted type
    /// name and the original kept as originalTypeName. A value type disables the shared-pointer
    /// flag first.
    /// </summary>
    public void AddExternalField(ExternalMember member, string declaringTypeName, bool isSharedPointer)
    {
        string typeName, genericArguments, typeSuffix;
        bool isValueType;
        member.GetDataType(out typeName, out genericArguments, out typeSuffix, out isValueType);
        if (isValueType)
            isSharedPointer = false;
        string convertedType = TypeConverter.ConvertTypeName(typeName);

        // AddField already adds the field to the type and name tables; the code after this adds
        // it only where it is not yet present.
        VariableKnowledge field = AddField(member.MemberName, false, declaringTypeName, convertedType, false, member.IsStatic, false, false,
            genericArguments, typeSuffix, false, member.IsPrivate, isSharedPointer, typeName);
        // The declaring type comes from the member, replacing the one AddField stored.
        field.SetDeclaringType(member.DeclaringType);

        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        List<VariableKnowledge> typeFields;
        if (FieldsByType.TryGetValue(currentTypeFullName, out typeFields))
        {
            if (!typeFields.Contains(field))
                typeFields.Add(field);
        }
        else
            FieldsByType.Add(currentTypeFullName, new List<VariableKnowledge>() { field });

        if (!field.IsHidden)
        {
            List<VariableKnowledge> sameNameFields;
            if (FieldsByName.TryGetValue(member.MemberName, out sameNameFields))
            {
                if (!sameNameFields.Contains(field))
                    sameNameFields.Add(field);
            }
            else
                FieldsByName.Add(member.MemberName, new List<VariableKnowledge>() { field });
        }

        // Static fields are also added to the current TypeKnowledge, marked as custom assembly
        // code, along with whether the field's type is a reference type.
        if (member.IsStatic)
        {
            TypeKnowledge currentType = CurrentType;
            if (currentType != null)
                currentType.AddField(member.MemberName, member.TypeInfo.IsReferenceType, CodeOrigin.CustomAssemblyCode, false);
        }
    }

    /// <summary>
    /// External events are stored under the current type as non-static, non-virtual and without
    /// custom accessors. Their delegate signature is the one ConvertEventReferences uses when it
    /// converts a "+=" handler.
    /// </summary>
    public void AddExternalEvent(ExternalEvent externalEvent)
    {
        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        EventKnowledge eventKnowledge = new EventKnowledge(externalEvent.Name, currentTypeFullName, false, externalEvent.TypeName,
            externalEvent.GenericArguments, false, false);
        eventKnowledge.SetExternalDelegate(externalEvent.DelegateSignature);
        if (!eventsByType.ContainsKey(currentTypeFullName))
            eventsByType.Add(currentTypeFullName, new List<EventKnowledge>());
        eventsByType[currentTypeFullName].Add(eventKnowledge);
    }

    /// <summary>
    /// The getter tests the current type's full name against the set filled by AddMethod.
    /// </summary>
    public bool CurrentTypeHasConstructor
    {
        get
        {
            return typesWithConstructors.Contains(ConversionState.Instance.CurrentTypeFullName);
        }
        set
        {
            string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
            if (!typesWithConstructors.Contains(currentTypeFullName))
                typesWithConstructors.Add(currentTypeFullName);
        }
    }

    public bool CurrentTypeHasDefaultConstructor
    {
        get
        {
            return typesWithDefaultConstructors.Contains(ConversionState.Instance.CurrentTypeFullName);
        }
        set
        {
            string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
            if (!typesWithDefaultConstructors.Contains(currentTypeFullName))
                typesWithDefaultConstructors.Add(currentTypeFullName);
        }
    }

    /// <summary>
    /// Returns the very list stored in MethodsByType for the interface, so changes made to it by
    /// the caller show up in the table. Returns null when the name does not resolve to an interface
    /// type or the interface has no methods registered.
    /// </summary>
    public List<MethodKnowledge> GetInterfaceMethods(string name, int typeArgumentCount)
    {
        TypeKnowledge typeKnowledge;
        if (TryFindType(name, typeArgumentCount, out typeKnowledge) && typeKnowledge.Category == TypeCategory.InterfaceType
            && MethodsByType.ContainsKey(typeKnowledge.QualifiedName))
            return MethodsByType[typeKnowledge.QualifiedName];
        return null;
    }

    /// <summary>
    /// The first local with that name wins, so an earlier declaration is preferred over a later one
    /// with the same name. An unknown name returns false.
    /// </summary>
    public bool IsReferenceLocal(string name)
    {
        foreach (VariableKnowledge local in LocalVariables)
        {
            if (local.Name == name)
                return local.IsReference;
        }
        return false;
    }

    public void OnNameConflict(string name, NameConflict conflict)
    {
    }

    /// <summary>
    /// Returns the type parameters of the type FindType resolves, or null when the name is unknown.
    /// </summary>
    public List<string> GetTypeParameters(string typeName)
    {
        TypeKnowledge typeKnowledge = FindType(typeName);
        if (typeKnowledge != null)
            return typeKnowledge.TypeParameters;
        return null;
    }

    /// <summary>
    /// Searches the line for each value in names as a whole word, and appends each hit to the
    /// scope's list. Repeated calls can add the same name more than once; IsNameReferenced needs
    /// only Contains, so the duplicates do no harm.
    /// </summary>
    public void RecordReferencedNames(string line, Dictionary<string, string> names, string scopeName)
    {
        foreach (string key in names.Keys)
        {
            if (StringSearch.IndexOfKeyword(line, names[key], 0, true) > -1)
            {
                if (!referencedNamesByScope.ContainsKey(scopeName))
                    referencedNamesByScope.Add(scopeName, new List<string>());
                referencedNamesByScope[scopeName].Add(names[key]);
            }
        }
    }

    public bool IsNameReferenced(string name, string scopeName)
    {
        return referencedNamesByScope.ContainsKey(scopeName) && referencedNamesByScope[scopeName].Contains(name);
    }

    /// <summary>
    /// Builds a private field line for an auto-property, keeping its indentation, its static
    /// modifier and any initializer after the accessor block. For example, "    public int Count {
    /// get; set; } = 5;", with GetReturnType yielding "int", becomes "    private int
    /// tempDorbevoPrivatePrefixCount = 5;". A property renamed by IdentifierRenamer uses the
    /// renamed name instead.
    /// </summary>
    public string GetBackingFieldDeclaration(string line)
    {
        int openBrace = line.IndexOf('{');
        int closeBrace = GroupHelper.FindClosingIndex(line, openBrace);
        string initializer;
        // The initializer is everything after the closing '}' with trailing ';' and spaces
        // removed; the final ';' is added back when the result is assembled.
        if (closeBrace < line.Length - 1)
            initializer = line.Substring(closeBrace + 1).TrimEnd(';', ' ');
        else
            initializer = "";

        string declaration = line.Substring(0, openBrace).TrimEnd();
        string propertyName = IdentifierHelper.GetLastWord(declaration, -1);
        // An explicit implementation name such as "IFoo.Count" is cut down to its last segment,
        // "Count".
        if (propertyName.IndexOf('.') > -1)
            propertyName = IdentifierHelper.GetLastSegment(propertyName, -1);

        string fieldName;
        string renamedProperty;
        if (IdentifierRenamer.TryGetRenamedProperty(propertyName, true, out renamedProperty))
        {
            fieldName = renamedProperty;
        }
        else if (TextHelper.StartsWithChar(propertyName, '@'))
        {
            // A verbatim "@" name loses the '@'. If the rest is a C++ keyword, it also goes
            // through the reserved-word renaming before the prefix is added.
            if (CppKeywords.IsKeyword(propertyName.TrimStart('@')))
                fieldName = "tempDorbevoPrivatePrefix" + Options.ReservedWords.Rename(propertyName.TrimStart('@'));
            else
                fieldName = "tempDorbevoPrivatePrefix" + propertyName.TrimStart('@');
        }
        else
        {
            fieldName = "tempDorbevoPrivatePrefix" + propertyName;
        }

        string typeName = DeclarationParser.GetReturnType(declaration);
        bool isStatic = StringSearch.IndexOfKeyword(line, Keywords.Static, 0, true) > -1;
        return StringSearch.GetIndentation(line) + "private " + (isStatic ? Keywords.Static + " " : "") + typeName + " " + fieldName + initializer + ";";
    }

    /// <summary>
    /// Lines arriving outside any type are dropped. Within a type, declarations gather until
    /// ClearBackingFields removes them.
    /// </summary>
    public void AddBackingField(string line)
    {
        string currentTypeFullName = ConversionState.Instance.CurrentTypeFullName;
        if (currentTypeFullName.Length > 0)
        {
            if (!backingFieldsByType.ContainsKey(currentTypeFullName))
                backingFieldsByType.Add(currentTypeFullName, new List<string>());
            backingFieldsByType[currentTypeFullName].Add(GetBackingFieldDeclaration(line));
        }
    }

    /// <summary>
    /// Returns the live list for the current type, or null when it has none.
    /// </summary>
    public List<string> BackingFields
    {
        get
        {
            if (backingFieldsByType.ContainsKey(ConversionState.Instance.CurrentTypeFullName))
                return backingFieldsByType[ConversionState.Instance.CurrentTypeFullName];
            return null;
        }
    }

    /// <summary>
    /// Removes only the current type's entry, so backing fields gathered for other types are kept.
    /// </summary>
    public void ClearBackingFields()
    {
        if (backingFieldsByType.ContainsKey(ConversionState.Instance.CurrentTypeFullName))
            backingFieldsByType.Remove(ConversionState.Instance.CurrentTypeFullName);
    }

    /// <summary>
    /// Among types sharing the simple name, only those whose qualified name equals typeName exactly
    /// are compared. For example, two entries "Ns.Box" with 0 and 1 generic parameters give 1. The
    /// result is -1 when no type matches.
    /// </summary>
    public int GetMaxGenericParameterCount(string typeName)
    {
        List<TypeKnowledge> types;
        if (TypesBySimpleName.TryGetValue(TypeNameParser.GetSimpleName(typeName), out types))
        {
            int maxCount = -1;
            foreach (TypeKnowledge type in types)
            {
                if (type.QualifiedName == typeName && type.GenericParameterCount > maxCount)
                    maxCount = type.GenericParameterCount;
            }
            return maxCount;
        }
        return -1;
    }

    /// <summary>
    /// Finds candidates by simple name, then lets TypeMatcher pick the one matching the full name
    /// and type-argument count. Returns null when nothing matches.
    /// </summary>
    public DelegateKnowledge FindDelegate(string name, int typeArgumentCount)
    {
        string simpleName = TypeNameParser.GetSimpleName(name);
        if (delegatesByName.ContainsKey(simpleName))
        {
            DelegateKnowledge delegateKnowledge = TypeMatcher.FindByArity<DelegateKnowledge>(name, typeArgumentCount, delegatesByName[simpleName]);
            if (delegateKnowledge != null)
                return delegateKnowledge;
        }
        return null;
    }

    public bool IsDelegate(string name, int typeArgumentCount)
    {
        string qualifiedName;
        return IsDelegate(name, typeArgumentCount, out qualifiedName);
    }

    /// <summary>
    /// On success, reports the qualified name built in AddDelegate; otherwise returns false with an
    /// empty name.
    /// </summary>
    public bool IsDelegate(string name, int typeArgumentCount, out string qualifiedName)
    {
        DelegateKnowledge delegateKnowledge = FindDelegate(name, typeArgumentCount);
        if (delegateKnowledge != null)
        {
            qualifiedName = delegateKnowledge.QualifiedName;
            return true;
        }
        qualifiedName = "";
        return false;
    }

    /// <summary>
    /// Same lookup as FindDelegate under another name.
    /// </summary>
    public DelegateKnowledge GetDelegate(string name, int typeArgumentCount)
    {
        return FindDelegate(name, typeArgumentCount);
    }
}
