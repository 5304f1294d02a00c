/*
 * Reads the public types of the Mono.Cecil module held in _g178 and builds lookup tables that
 * later code-rewriting calls query by member name. The first of two public passes registers each
 * type, its public nested type names, its events and any delegate signature with base-class and
 * other registries. The second pass, _g4192, records methods, constructors, properties, fields and
 * interface shapes into this class's dictionaries through RegisterMembers and BuildParameterList,
 * but only for types that _g189 resolves to a class object. The public lookup methods take a code
 * string, a position and a member name, try each recorded candidate in registration order, and let
 * the first match rewrite the code in place and move the position on. Several tables are keyed by
 * the string passed as fileNamespace rather than by member name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mono.Cecil;
using Mono.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// Holds per-module member tables; every collection starts empty and only grows, since nothing in
/// the class removes or clears entries.
/// </summary>
internal class _g4169 : _g202
{
    /// <summary>
    /// Non-protected fields by their stored name, @-prefixed where escaped, with one list entry per
    /// declaring type; under _g174, fields of System.String are left out. _g4197 searches it.
    /// </summary>
    private Dictionary<string, List<_g4344>> fieldMembers = new Dictionary<string, List<_g4344>>();
    /// <summary>
    /// Non-protected properties by stored name, one entry per declaring type; System.String is left
    /// out under _g174 as for fields. _g4198 searches it.
    /// </summary>
    private Dictionary<string, List<_g4344>> propertyMembers = new Dictionary<string, List<_g4344>>();
    /// <summary>
    /// Non-protected value-returning methods by name, including ToString, which is kept out of
    /// publicMembers and the counts but not out of this table.
    /// </summary>
    private Dictionary<string, List<_g4344>> valueMethodMembers = new Dictionary<string, List<_g4344>>();
    /// <summary>
    /// Per name, how many registered fields and non-protected properties have a value type; fields
    /// count even when protected. Read through _g4185.
    /// </summary>
    private Dictionary<string, int> valueTypeVariableCounts = new Dictionary<string, int>();
    /// <summary>
    /// Reference-type counterpart of the table above, read through the method after _g4185.
    /// </summary>
    private Dictionary<string, int> referenceTypeVariableCounts = new Dictionary<string, int>();
    /// <summary>
    /// Per name, how many non-protected, value-returning methods other than ToString return a value
    /// type. Read through _g4187.
    /// </summary>
    private Dictionary<string, int> valueTypeMethodCounts = new Dictionary<string, int>();
    /// <summary>
    /// Reference-type counterpart of the method counts, read through _g4188.
    /// </summary>
    private Dictionary<string, int> referenceTypeMethodCounts = new Dictionary<string, int>();
    /// <summary>
    /// Accessible events gathered in RegisterType, keyed by event name; events of different types
    /// with the same name share one list.
    /// </summary>
    private Dictionary<string, List<Copyright_LorriVik_g811>> eventsByName = new Dictionary<string, List<Copyright_LorriVik_g811>>();
    /// <summary>
    /// Interface shape descriptions keyed by the fileNamespace string they were recorded under;
    /// handed whole to the _g4328 lookups.
    /// </summary>
    private Dictionary<string, List<_g4118>> interfaceInfos = new Dictionary<string, List<_g4118>>();
    /// <summary>
    /// Non-protected methods with at least one parameter, void or not, keyed by method name; under
    /// _g174, System.Convert methods starting with To are not added.
    /// </summary>
    private Dictionary<string, List<_g4208>> methodOverloads = new Dictionary<string, List<_g4208>>();
    /// <summary>
    /// Constructors with at least one parameter, keyed by the fileNamespace string; _g4152 looks
    /// this up with its constructorName, so both must use the same form of the name.
    /// </summary>
    private Dictionary<string, List<_g4208>> constructorOverloads = new Dictionary<string, List<_g4208>>();
    /// <summary>
    /// Delegate signatures built from each delegate's Invoke method, keyed by namespace string;
    /// lookups derive the key from the delegate name with _g3543._g3592.
    /// </summary>
    private readonly Dictionary<string, List<_g4104>> delegateInfos = new Dictionary<string, List<_g4104>>();
    /// <summary>
    /// Plain set of delegate names, for the membership test in _g4200 that ignores namespace and
    /// template count.
    /// </summary>
    private readonly HashSet<string> delegateNames = new HashSet<string>();
    /// <summary>
    /// The pool FindMember searches: non-protected members of every kind by name; methods appear
    /// only when they return a value and are not ToString.
    /// </summary>
    private readonly Dictionary<string, List<_g4344>> publicMembers = new Dictionary<string, List<_g4344>>();
    /// <summary>
    /// Per key, fields by name; the first field stored under a name wins, and protected fields are
    /// included.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, _g4344>> classFields = new Dictionary<string, Dictionary<string, _g4344>>();
    /// <summary>
    /// Per key, properties by name with first-wins; abstract properties are never stored.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, _g4344>> classProperties = new Dictionary<string, Dictionary<string, _g4344>>();
    /// <summary>
    /// Per key, a list of methods so overloads with the same name are all kept; abstract methods
    /// are skipped, while protected and void ones are kept.
    /// </summary>
    private readonly Dictionary<string, List<_g4344>> classMethods = new Dictionary<string, List<_g4344>>();

    /// <summary>
    /// Passes the file through to _g202; the tables stay empty until the type and member passes
    /// run.
    /// </summary>
    public _g4169(string file) : base(file)
    {
    }

    /// <summary>
    /// Forwards the build request and output to the base, which sets successfulBuild; the
    /// constructor body adds nothing.
    /// </summary>
    public _g4169(string file, bool buildFromSource, out bool successfulBuild, ref string output) : 
        base(file, buildFromSource, out successfulBuild, ref output)
    {
    }

    /// <summary>
    /// Returns the count for the name, or 0 for a name never recorded; every count stays 0 until
    /// the member pass has run.
    /// </summary>
    public int _g4185(string name)
    {
        if (valueTypeVariableCounts.ContainsKey(name))
        {
            return valueTypeVariableCounts[name];
        }
        return 0;
    }

    /// <summary>
    /// Same as _g4185 for fields and non-protected properties of reference type.
    /// </summary>
    public int Copyright_LorriVik_g4186(string name)
    {
        if (referenceTypeVariableCounts.ContainsKey(name))
        {
            return referenceTypeVariableCounts[name];
        }
        return 0;
    }

    /// <summary>
    /// Count of non-protected, value-returning methods of this name with a value-type return, 0 if
    /// none.
    /// </summary>
    public int _g4187(string name)
    {
        if (valueTypeMethodCounts.ContainsKey(name))
        {
            return valueTypeMethodCounts[name];
        }
        return 0;
    }

    /// <summary>
    /// Reference-type return counterpart of _g4187.
    /// </summary>
    public int _g4188(string name)
    {
        if (referenceTypeMethodCounts.ContainsKey(name))
        {
            return referenceTypeMethodCounts[name];
        }
        return 0;
    }
#region DatabaseMethods
    /// <summary>
    /// Forwards to _g4328 with the interface descriptions gathered in the member pass; these are
    /// empty before that pass.
    /// </summary>
    public bool _g1557(string overrideKey, int argCount)
    {
        return _g4328._g4330(overrideKey, argCount, interfaceInfos);
    }

    /// <summary>
    /// Same forwarding with a leading false flag; the two out values are whatever _g4328 sets.
    /// </summary>
    public bool _g4189(string overrideKey, string memberNamespace, int argCount, string returnType, int templateParamsCount, List<string> parameters, string typeName, out string retTypeName, out string retNamespace, bool templateArgs)
    {
        return _g4328._g4189(false, overrideKey, memberNamespace, argCount, returnType, templateParamsCount, parameters, typeName, out retTypeName, out retNamespace, templateArgs, interfaceInfos);
    }

    /// <summary>
    /// Third forwarding wrapper over interfaceInfos, again with false as the first argument.
    /// </summary>
    public bool _g4190(string overrideKey, string memberNamespace, int argCount, out string returnExpression, bool templateArgs)
    {
        return _g4328._g4190(false, overrideKey, memberNamespace, argCount, out returnExpression, templateArgs, interfaceInfos);
    }

        #region PrivateMethods
    /// <summary>
    /// Type pass: walks the module's types from DotNetReflection and, for each public type that
    /// survives the filters, registers it through _g187 and RegisterType, then records its name
    /// split into namespace and plain name with the registries that follow. Each type's steps run
    /// in their own try, so an exception skips only the rest of that type. The pass stops early
    /// when App._g69 becomes true.
    /// </summary>
    public void Copyright_LorriVik_g4191()
    {
        try
        {
            // No module loaded means nothing is registered, and _g173 stays unset because this
            // return bypasses the end of the method.
            if (_g178 == null)
            {
                return;
            }
            foreach (TypeDefinition type in DotNetReflection.Copyright_LorriVik_g711(_g178))
            {
                // Checked before each type, so a set flag ends the pass part-way and likewise
                // leaves _g173 unset.
                if (App._g69)
                {
                    return;
                }
                if (type.IsNotPublic)
                {
                    continue;
                }
                try
                {
                    // Names matched by the _g163 filter are skipped unless _g174 is set, in which
                    // case every public type is kept.
                    if (!_g174 && _g163.Copyright_LorriVik_g201(type.Name))
                    {
                        continue;
                    }

                    string fileNamespace = null;
                    string fileTypeName = null;
                    DotNetReflection._g697(type, out fileNamespace, out fileTypeName);
                    // A type for which _g697 yields an empty type name is skipped before anything
                    // is registered.
                    if (fileTypeName.Length == 0)
                    {
                        continue;
                    }

                    // Only a generic definition counts its parameters: a type with two generic
                    // parameters gives 2, while a generic instance or a non-generic type gives 0.
                    int templateParamsCount = 0;
                    if (type.IsGenericInstance)
                    {
                        templateParamsCount = 0;
                    }
                    else if (type.HasGenericParameters)
                    {
                        templateParamsCount = type.GenericParameters.Count;
                    }
                    else
                    {
                        templateParamsCount = 0;
                    }
                    // Enums get null as the last argument instead of the _g708 result.
                    _g187(type, fileTypeName, fileNamespace, templateParamsCount,
                        type.BaseType,
                        type.IsEnum ? null : DotNetReflection._g708(type));
                    RegisterType(type, fileNamespace,
                        fileTypeName, templateParamsCount);

                    string regularNamespace;
                    string regularTypeName;
                    // When _g710 returns a type with a namespace, that namespace and its dot are
                    // cut from the front of fileTypeName, so namespace "A.B" with "A.B.C" gives
                    // "C". If fileTypeName were shorter, Substring would throw and the catch would
                    // drop the remaining registrations for this type.
                    TypeDefinition nestedType = DotNetReflection._g710(type);
                    if (nestedType != null)
                    {
                        if (nestedType.Namespace != null && nestedType.Namespace.Length > 0)
                        {
                            regularNamespace = nestedType.Namespace;
                            regularTypeName = fileTypeName.Substring(regularNamespace.Length + 1);
                        }
                        else
                        {
                            regularNamespace = "";
                            regularTypeName = fileTypeName;
                        }
                    }
                    else
                    {
                        regularNamespace = "";
                        regularTypeName = fileTypeName;
                    }
                    // The split name is registered here together with _g175.
                    Copyright_LorriVik_g516._g537(regularNamespace, regularTypeName, _g175);

                    // _g174 chooses which of two registries receives the split name and the enum
                    // flag.
                    if (_g174)
                    {
                        _g1702._g1710(regularNamespace, regularTypeName, type.IsEnum);
                    }
                    else
                    {
                        _g1195._g1232(regularNamespace, "", regularTypeName, "", "", type.IsEnum, null);
                    }

                }
                catch (Exception)
                {
                }
            }
        }
        catch (Exception)
        {
        }
        // Reached after normal completion or after the outer catch, but not after either early
        // return.
        if (_g174)
        {
            _g173 = true;
        }
    }
    /// <summary>
    /// Member pass: repeats the type pass's enumeration and filters, then records each type's
    /// members through RegisterMembers. A type is skipped when _g189 finds no class object for its
    /// file name and template count. Interfaces also take in the members of each interface they
    /// implement.
    /// </summary>
    public void _g4192()
    {
        try
        {
            if (_g178 == null)
            {
                return;
            }
            foreach (TypeDefinition type in DotNetReflection.Copyright_LorriVik_g711(_g178))
            {
                if (App._g69)
                {
                    return;
                }
                if (type.IsNotPublic)
                {
                    continue;
                }
                try
                {
                    if (!_g174 && _g163.Copyright_LorriVik_g201(type.Name))
                    {
                        continue;
                    }

                    string fileNamespace = null;
                    string fileTypeName = null;
                    DotNetReflection._g697(type, out fileNamespace, out fileTypeName);
                    if (fileTypeName.Length == 0)
                    {
                        continue;
                    }

                    // The generic parameters themselves are kept, not only their count, because
                    // RegisterMembers uses them to locate generic types in signatures.
                    Collection<GenericParameter> genericParams = null;
                    int templateParamsCount;
                    if (type.IsGenericInstance)
                    {
                        genericParams = null;
                        templateParamsCount = 0;
                    }
                    else if (type.HasGenericParameters)
                    {
                        genericParams = type.GenericParameters;
                        templateParamsCount = genericParams.Count;
                    }
                    else
                    {
                        genericParams = null;
                        templateParamsCount = 0;
                    }

                    _g242 classType = _g189(fileTypeName, templateParamsCount);
                    // Without a class object, RegisterMembers would have nothing to pass to _g253,
                    // _g254 and _g255, so the whole type is skipped.
                    if (classType == null)
                    {
                        continue;
                    }

                    string regularNamespace;
                    string regularTypeName;
                    // When the inherited flag is set and _g690 produces an alternate namespace and
                    // name, the type is registered again under them with no base type, and its
                    // members are recorded a second time under that name.
                    if (Copyright_LorriVik_g176 && DotNetReflection._g690(type, fileNamespace, fileTypeName, out regularNamespace, out regularTypeName))
                    {
                        if (type.HasGenericParameters)
                        {
                            _g187(type, regularTypeName, regularNamespace, type.GenericParameters.Count, null, null);
                        }
                        else
                        {
                            _g187(type, regularTypeName, regularNamespace, 0, null, null);
                        }
                        RegisterMembers(type, classType,
                            regularNamespace, regularTypeName,
                            genericParams, templateParamsCount,
                            false);
                    }

                    // Members are always recorded under the file namespace and name, whether or
                    // not the alternate registration happened.
                    RegisterMembers(type, classType,
                        fileNamespace, fileTypeName,
                        genericParams, templateParamsCount,
                        false);
                    // Each implemented interface that Resolve turns into a definition has its
                    // members added under this interface's name and generic parameters. The true
                    // flag stops a second shape description, and a failure on one interface moves
                    // on to the next.
                    if (type.IsInterface)
                    {
                        foreach (InterfaceImplementation ifaceType in DotNetReflection._g707(type))
                        {
                            try
                            {
                                var classDef = ifaceType.InterfaceType.Resolve();
                                if (classDef != null)
                                {
                                    RegisterMembers(classDef, classType,
                                    fileNamespace, fileTypeName,
                                    genericParams, templateParamsCount,
                                    true);
                                }
                            }
                            catch { }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sorts a type into enum, non-primitive value type or class/interface registries; classes and
    /// interfaces also get their public nested type names and accessible events recorded. Whatever
    /// the kind, a type that _g689 accepts for the namespace is recorded as a delegate from its
    /// Invoke method.
    /// </summary>
    private void RegisterType(TypeDefinition typeDef, 
        string fileNamespace, string fileTypeName, int templateParamsCount)
    {
        // Enums go only to _g198 and never reach nested types or events, though the delegate check
        // at the end still runs for them.
        if (typeDef.IsEnum)
        {
            _g198(fileTypeName, fileNamespace);
        }
        else if (typeDef.IsValueType)
        {
            // Value types that Cecil reports as primitive get no registration here.
            if (!typeDef.IsPrimitive)
            {
                Copyright_LorriVik_g196(fileTypeName, fileNamespace);
                _g193(typeDef, fileNamespace, fileTypeName);
            }
        }
        else if (typeDef.IsInterface || typeDef.IsClass)
        {
            // With _g174 set, System.String is left out of the class registries, its nested type
            // names and its events.
            if (!_g174 || fileTypeName != "System.String")
            {
                _g205(fileTypeName, fileNamespace);
                _g193(typeDef, fileNamespace, fileTypeName);

                if (typeDef.IsClass)
                {
                    Collection<TypeDefinition> nestedTypes = typeDef.NestedTypes;
                    if (nestedTypes != null)
                    {
                        _g242 classType;
                        // The class object is looked up with the template count for generic types
                        // and 0 otherwise, matching how _g189 is called in the member pass.
                        if (typeDef.IsGenericInstance)
                        {
                            classType = _g189(fileTypeName, templateParamsCount);
                        }
                        else if (typeDef.HasGenericParameters)
                        {
                            classType = _g189(fileTypeName, templateParamsCount);
                        }
                        else
                        {
                            classType = _g189(fileTypeName, 0);
                        }
                        if (classType != null)
                        {
                            foreach (TypeDefinition childType in nestedTypes)
                            {
                                // Non-public and nested-private types are left out, and only the
                                // nested type's name is recorded, not its members.
                                if (childType.IsNotPublic || childType.IsNestedPrivate)
                                {
                                    continue;
                                }
                                classType._g252(childType.Name);
                            }
                        }
                    }
                }

                // A null or empty event list records nothing.
                List<EventDefinition> eventList = DotNetReflection.Copyright_LorriVik_g706(typeDef);
                if (eventList != null && eventList.Count > 0)
                {
                    foreach (EventDefinition eventType in eventList)
                    {
                        // An event is skipped only when it has an add accessor that is neither
                        // public, protected nor protected internal; an event with no add accessor
                        // is kept.
                        if (eventType.AddMethod != null && !eventType.AddMethod.IsPublic && !eventType.AddMethod.IsFamily &&
                            !eventType.AddMethod.IsFamilyOrAssembly)
                        {
                            continue;
                        }
                        string eventHandlerTypeName, eventHandlerTypeNamespace, eventHandlerTypeModifiers;
                        DotNetReflection._g692(eventType.EventType, out eventHandlerTypeName,
                            out eventHandlerTypeNamespace, out eventHandlerTypeModifiers);
                        // Each kept event is stored with the base class under the file namespace
                        // and also in eventsByName.
                        Copyright_LorriVik_g811 newEvent = new Copyright_LorriVik_g811(eventType.Name, fileTypeName,
                            eventHandlerTypeName, eventHandlerTypeNamespace);
                        Copyright_LorriVik_g186(fileNamespace, newEvent);
                        List<Copyright_LorriVik_g811> tempEventList;
                        if (eventsByName.TryGetValue(eventType.Name, out tempEventList))
                        {
                            tempEventList.Add(newEvent);
                        }
                        else
                        {
                            eventsByName.Add(eventType.Name, new List<Copyright_LorriVik_g811> { newEvent });
                        }
                    }
                }
            }
        }
        // This check runs for every kind of type, not only classes.
        if (DotNetReflection._g689(typeDef, fileNamespace))
        {
            MethodDefinition method = null;
            // The first method named Invoke supplies the signature; without one nothing is
            // recorded.
            foreach (MethodDefinition functionType in typeDef.Methods)
            {
                if (functionType.Name == "Invoke")
                {
                    method = functionType;
                    break;
                }
            }
            if (method != null)
            {
                List<Copyright_LorriVik_g4361> tempParams = new List<Copyright_LorriVik_g4361>();
                Collection<ParameterDefinition> parameters = method.Parameters;
                int defaultValueArgs = 0;
                // A return type named Void marks the delegate as returning nothing.
                bool returnsValue = method.ReturnType.Name != "Void";
                int paramsCount = parameters == null ? 0 : parameters.Count;
                if (parameters != null)
                {
                    foreach (ParameterDefinition param in parameters)
                    {
                        // defaultValueArgs counts parameters without a default, so Invoke(int a,
                        // int b = 0) gives 1, with paramsCount 2.
                        if (!param.IsOptional)
                        {
                            defaultValueArgs++;
                        }
                        string typeName, typeNamespace, typeModifiers;
                        DotNetReflection._g692(param.ParameterType, out typeName, out typeNamespace,
                            out typeModifiers);
                        // Delegate parameters are stored with no default value, no ref or out
                        // flags and an empty generic location.
                        tempParams.Add(new Copyright_LorriVik_g4361(param.Name, _g4583._g4589(typeName),
                            typeModifiers, typeNamespace, "", false, false, new _g897(), false));
                    }
                }

                // For a generic delegate the parameter names are joined into a list: T and TResult
                // give "<T, TResult>". A non-generic delegate gets an empty string.
                string methodTemplateParams = "";
                if (templateParamsCount > 0)
                {
                    methodTemplateParams += "<";
                    foreach (GenericParameter gp in typeDef.GenericParameters)
                    {
                        if (methodTemplateParams != "<")
                        {
                            methodTemplateParams += ", ";
                        }
                        methodTemplateParams += gp.Name;
                    }
                    methodTemplateParams += ">";
                }
                AddDelegate(fileNamespace, new _g4104(fileTypeName, templateParamsCount, returnsValue,
                    methodTemplateParams, paramsCount, defaultValueArgs,
                    tempParams));

            }
        }
    }

    /// <summary>
    /// Records one type's members under fileNamespace and fileTypeName, in this order: accessible
    /// methods, constructors with parameters, properties, fields and, for an interface, a shape
    /// description. Protected members go into the per-class tables but not into the public by-name
    /// tables. isInheritedInterface is true when the members come from an inherited interface, and
    /// it suppresses the shape description.
    /// </summary>
    private void RegisterMembers(TypeDefinition typeDef,
        _g242 classType, string fileNamespace, string fileTypeName, 
        Collection<GenericParameter> classGenericParams, int templateParamsCount,
        bool isInheritedInterface)
    {
        if (!typeDef.IsEnum)
        {
            List<MethodDefinition> funcList =
                DotNetReflection._g704(typeDef);
            List<_g4208> constructorMems = new List<_g4208>();
            List<_g4344> mems = new List<_g4344>();
            for (int j = 0; j < funcList.Count; j++)
            {
                // Only public, protected and protected internal methods pass; constructors are
                // handled in the next section.
                if (!funcList[j].IsPublic && !funcList[j].IsFamily && !funcList[j].IsFamilyOrAssembly)
                {
                    continue;
                }
                if (funcList[j].IsConstructor)
                {
                    continue;
                }

                // Unlike the type filters, this name filter applies even when _g174 is set.
                if (_g163.Copyright_LorriVik_g201(funcList[j].Name))
                {
                    continue;
                }

                // Special names cover property and event accessors and operator methods, none of
                // which are recorded as plain methods.
                if (funcList[j].IsSpecialName)
                {
                    continue;
                }

                // Names matched by _g1674._g1684 are dropped, with the single exception of
                // System.Convert.ToString when _g174 is set.
                if (_g1674._g1684(funcList[j].Name) &&
                    !(_g174 && fileTypeName == "System.Convert" && funcList[j].Name == "ToString"))
                {
                    continue;
                }

                string memberNameValue;
                // Names that _g3023 flags get the @ prefix, the C# verbatim identifier form, and
                // are stored and counted under that prefixed name.
                if (_g3023._g3053(funcList[j].Name) || _g3023._g3054(funcList[j].Name))
                {
                    memberNameValue = "@" + funcList[j].Name;
                }
                else
                {
                    memberNameValue = funcList[j].Name;
                }
                // With _g174 set, System.Math methods matched by _g3775._g3817 are dropped.
                if (_g174 && fileTypeName == "System.Math" &&
                    _g3775._g3817(memberNameValue))
                {
                    continue;
                }
                // Only IsFamily counts as protected, so protected internal methods are treated
                // like public ones.
                bool isProtected = funcList[j].IsFamily;
                bool returnsValue = funcList[j].ReturnType.Name != "Void";
                string typeName, typeNamespace, typeModifiers;
                if (returnsValue)
                {
                    DotNetReflection._g692(funcList[j].ReturnType, out typeName,
                        out typeNamespace, out typeModifiers);
                }
                else
                {
                    typeNamespace = "";
                    typeName = "";
                    typeModifiers = "";
                }
                Collection<ParameterDefinition> parameters = funcList[j].Parameters;
                Collection<GenericParameter> methodParams = funcList[j].GenericParameters;
                _g897 returnType;
                // The return descriptor is built against both the class's and the method's generic
                // parameters, so a return type of T can be found in either list; void methods get
                // null.
                if (returnsValue)
                {
                    returnType = _g4132._g4133._g152(classGenericParams, methodParams, typeName, typeNamespace, typeModifiers);
                }
                else
                {
                    returnType = null;
                }

                int defaultValueArgs;
                bool hasParams;
                // BuildParameterList supplies defaultValueArgs and hasParams, which are stored
                // with the member and the overload record.
                List<Copyright_LorriVik_g4361> tempParams = BuildParameterList(parameters, methodParams, classGenericParams, out defaultValueArgs, out hasParams);
                _g4344 newMem = new _g4344(_g387.Methods,
                    memberNameValue,
                    typeName, //Return Type
                    isProtected, //Access
                    funcList[j].IsStatic,
                    fileTypeName,
                    templateParamsCount,
                    false,
                    false,
                    typeNamespace,
                    typeModifiers,
                    tempParams,
                    defaultValueArgs,
                    returnType,
                    returnsValue, _g174, funcList[j].IsAbstract);

                // Every method that gets this far, protected or not, goes to classMethods unless
                // it is abstract.
                AddClassMethod(fileNamespace, newMem, funcList[j].IsAbstract);
                if (!isProtected)
                {
                    // ToString is kept out of publicMembers and the counts, but still reaches
                    // valueMethodMembers below.
                    if (returnsValue && memberNameValue != "ToString")
                    {
                        AddPublicMember(newMem);
                        if (funcList[j].ReturnType.IsValueType)
                        {
                            if (valueTypeMethodCounts.ContainsKey(memberNameValue))
                            {
                                valueTypeMethodCounts[memberNameValue]++;
                            }
                            else
                            {
                                valueTypeMethodCounts.Add(memberNameValue, 1);
                            }
                        }
                        else
                        {
                            if (referenceTypeMethodCounts.ContainsKey(memberNameValue))
                            {
                                referenceTypeMethodCounts[memberNameValue]++;
                            }
                            else
                            {
                                referenceTypeMethodCounts.Add(memberNameValue, 1);
                            }
                        }
                    }
                    // Members with _g4352 set are also registered on the class object, marked
                    // Defined or DllImport depending on _g174.
                    if (newMem._g4352)
                    {
                        classType._g253(memberNameValue, returnsValue, newMem._g787,
                            defaultValueArgs, typeModifiers, _g174 ? Copyright_LorriVik_g386.Defined : Copyright_LorriVik_g386.DllImport);
                    }
                    if (returnsValue)
                    {
                        List<_g4344> tempMemberList;
                        if (valueMethodMembers.TryGetValue(memberNameValue, out tempMemberList))
                        {
                            tempMemberList.Add(newMem);
                        }
                        else
                        {
                            valueMethodMembers.Add(memberNameValue,
                                new List<_g4344> { newMem });
                        }
                        // Only value-returning methods with parameters join mems, which is passed
                        // to _g4132._g4133 after the loop.
                        if (parameters.Count > 0)
                        {
                            mems.Add(newMem);
                        }
                    }

                    // Every non-protected method with at least one parameter, void or not, becomes
                    // an overload record. Under _g174, System.Convert methods whose names start
                    // with To are skipped, and the continue moves straight to the next method.
                    if (parameters.Count > 0)
                    {
                        try
                        {
                            if (_g174 && fileTypeName == "System.Convert" && _g1010._g1014(memberNameValue, "To"))
                            {
                                continue;
                            }
                            // The template count is the type's own generic parameter count rather
                            // than templateParamsCount, so for an inherited interface it is the
                            // base interface's count.
                            _g4208 newMemConstValue = new _g4208(
                                memberNameValue,
                                fileNamespace,
                                fileTypeName,
                                typeDef.HasGenericParameters? typeDef.GenericParameters.Count : 0, //template params count
                                returnsValue, //returns a value
                                funcList[j].IsStatic, //IsStatic
                                parameters.Count, //Param count
                                defaultValueArgs,
                                tempParams,
                                hasParams);
                            // In this section constructorMems collects this type's method overload
                            // records for the call after the loop.
                            constructorMems.Add(newMemConstValue);
                            List<_g4208> tempOverrideMemberTypes;
                                if (methodOverloads.TryGetValue(memberNameValue,
                                        out tempOverrideMemberTypes))
                                {
                                    tempOverrideMemberTypes.Add(newMemConstValue);
                                }
                                else
                                {
                                    methodOverloads.Add(memberNameValue, new List<_g4208> { newMemConstValue });
                                }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // Both lists are passed on once the loop ends; an exception inside one overload's try
            // drops only that overload.
            _g4132._g4133.Copyright_LorriVik_g4141(constructorMems);
            _g4132._g4133.Copyright_LorriVik_g4141(mems);
        }

        // Constructors are read only for types that are neither interfaces nor enums, and only
        // those with at least one parameter; parameterless ones are not recorded.
        if (!typeDef.IsInterface && !typeDef.IsEnum)
        {
            try
            {
                List<MethodDefinition> funcList = DotNetReflection._g704(typeDef);
                List<_g4208> constructorMems = new List<_g4208>();
                for (int j = 0; j < funcList.Count; j++)
                {
                    try
                    {
                        if (!funcList[j].IsConstructor)
                        {
                            continue;
                        }
                        if (!funcList[j].IsPublic && !funcList[j].IsFamily && !funcList[j].IsFamilyOrAssembly)
                        {
                            continue;
                        }

                        Collection<ParameterDefinition> parameters = funcList[j].Parameters;
                        if (parameters.Count == 0)
                        {
                            continue;
                        }
                        int defaultValueArgs;
                        bool hasParams;
                        // Here the class's generic parameters go in the method-parameter position
                        // and null in the class position.
                        List<Copyright_LorriVik_g4361> tempParams = BuildParameterList(parameters, classGenericParams, null, out defaultValueArgs, out hasParams);

                        // A constructor record uses fileNamespace as both name and namespace, and
                        // constructorOverloads is keyed by the same string.
                        _g4208 newMemConstValue = new _g4208(
                            fileNamespace,
                            fileNamespace,
                            fileTypeName,
                            typeDef.HasGenericParameters? typeDef.GenericParameters.Count : 0, //template params count
                            false, //returns a value
                            funcList[j].IsStatic, //IsStatic
                            parameters.Count, //Param count
                            defaultValueArgs,
                            tempParams,
                            hasParams);
                        constructorMems.Add(newMemConstValue);
                        List<_g4208> tempOverrideMemberTypes;
                        if (constructorOverloads.TryGetValue(fileNamespace, out tempOverrideMemberTypes))
                        {
                            tempOverrideMemberTypes.Add(newMemConstValue);
                        }
                        else
                        {
                            constructorOverloads.Add(fileNamespace, new List<_g4208> { newMemConstValue });
                        }
                    }
                    catch
                    {
                    }
                }
                // This type's constructor records are passed on as one group.
                _g4132._g4133.Copyright_LorriVik_g4141(constructorMems);
            }
            catch
            {

            }
        }

        if (!typeDef.IsEnum)
        {
            List<string> propertyToMethodList = DotNetReflection._g709(typeDef);
            foreach (PropertyDefinition prop in DotNetReflection._g703(typeDef))
            {
                // A property listed by _g709 is skipped only when it also takes parameters, as an
                // indexer does; listed properties without parameters are kept.
                if (propertyToMethodList.Contains(prop.Name) && prop.HasParameters)
                {
                    continue;
                }

                if (!_g174 && _g163.Copyright_LorriVik_g201(prop.Name))
                {
                    continue;
                }

                // _g694 returns the accessor that stands for the property and reports protected
                // and static through its outs; no accessor means the property is skipped.
                MethodDefinition getSetMethod =
                    DotNetReflection._g694(prop, out bool isProtected, out bool isStatic);
                if (getSetMethod == null)
                {
                    continue;
                }
                if (!getSetMethod.IsPublic && !getSetMethod.IsFamily && !getSetMethod.IsFamilyOrAssembly)
                {
                    continue;
                }

                string memberName;
                if (_g3023._g3053(prop.Name) || _g3023._g3053(prop.Name))
                {
                    memberName = "@" + prop.Name;
                }
                else
                {
                    memberName = prop.Name;
                }
                bool hasStatic = getSetMethod.IsStatic;
                bool hasProtected = getSetMethod.IsFamily;
                string typeName, typeNamespace, typeModifiers;
                DotNetReflection._g692(prop.PropertyType, out typeName,
                    out typeNamespace,
                    out typeModifiers);
                // The descriptor stores the generic position that _g695 finds for the property
                // type within typeDef, with -1 as the second value.
                _g897 returnType = new _g897(DotNetReflection._g695(prop.PropertyType, typeDef), -1);
                // Unlike methods, the protected and static outs from _g694 are passed along with
                // the accessor's own flags.
                _g4344 tempMem = new _g4344(_g387.Properties,
                    memberName,
                    typeName, //Return Type
                    hasProtected, //Access
                    hasStatic,
                    fileTypeName,
                    templateParamsCount,
                    isProtected,
                    isStatic,
                    typeNamespace,
                    typeModifiers,
                    null,
                    0,
                    returnType, false, _g174, getSetMethod.IsAbstract);
                // Abstract properties are not added to classProperties, so the by-class property
                // check reports false for them.
                AddClassProperty(fileNamespace, tempMem, getSetMethod.IsAbstract);
                // As with methods, only IsFamily on the accessor counts as protected.
                if (!hasProtected)
                {
                    AddPublicMember(tempMem);
                    // Static non-protected properties are also registered on the class object.
                    if (hasStatic)
                    {
                        classType._g254(memberName, typeModifiers, _g174 ? Copyright_LorriVik_g386.Defined : Copyright_LorriVik_g386.DllImport);
                    }
                    
                    if (!_g174 || fileTypeName != "System.String")
                    {
                        List<_g4344> tempMemberList;
                        if (propertyMembers.TryGetValue(memberName, out tempMemberList))
                        {
                            tempMemberList.Add(tempMem);
                        }
                        else
                        {
                            propertyMembers.Add(memberName,
                                new List<_g4344> { tempMem });
                        }
                    }
                    // Properties are counted only when not protected, unlike fields below.
                    if (prop.PropertyType.IsValueType)
                    {
                        if (valueTypeVariableCounts.ContainsKey(memberName))
                        {
                            valueTypeVariableCounts[memberName]++;
                        }
                        else
                        {
                            valueTypeVariableCounts.Add(memberName, 1);
                        }
                    }
                    else
                    {
                        if (referenceTypeVariableCounts.ContainsKey(memberName))
                        {
                            referenceTypeVariableCounts[memberName]++;
                        }
                        else
                        {
                            referenceTypeVariableCounts.Add(memberName, 1);
                        }
                    }
                }
            }
        }
        // Fields are read for every non-interface type, enums included.
        if (!typeDef.IsInterface)
        {
            foreach (FieldDefinition field in DotNetReflection._g705(typeDef))
            {
                // Special-name fields, such as an enum's value__ field, are skipped, so for an
                // enum only its constants are recorded.
                if (field.IsSpecialName)
                {
                    continue;
                }

                if (field.IsPublic || field.IsFamily ||
                    field.IsFamilyOrAssembly)
                {
                    if (!_g174 && _g163.Copyright_LorriVik_g201(field.Name))
                    {
                        continue;
                    }
                    string fieldNameValue;
                    if (_g3023._g3053(field.Name) || _g3023._g3054(field.Name))
                    {
                        fieldNameValue = "@" + field.Name;
                    }
                    else
                    {
                        fieldNameValue = field.Name;
                    }
                    // The counts are raised for protected fields too, because this happens before
                    // the protected check below.
                    if (field.FieldType.IsValueType)
                    {
                        if (valueTypeVariableCounts.ContainsKey(fieldNameValue))
                        {
                            valueTypeVariableCounts[fieldNameValue]++;
                        }
                        else
                        {
                            valueTypeVariableCounts.Add(fieldNameValue, 1);
                        }
                    }
                    else
                    {
                        if (referenceTypeVariableCounts.ContainsKey(fieldNameValue))
                        {
                            referenceTypeVariableCounts[fieldNameValue]++;
                        }
                        else
                        {
                            referenceTypeVariableCounts.Add(fieldNameValue, 1);
                        }
                    }
                    string fieldTypeName, fieldTypeNamespace, fieldTypeModifiers;
                    DotNetReflection._g692(field.FieldType, out fieldTypeName,
                            out fieldTypeNamespace, out fieldTypeModifiers);
                    bool isProtected = field.IsFamily;
                    // Fields get a type descriptor from _g695 as properties do, and are never
                    // treated as abstract.
                    _g897 fieldType = new _g897(DotNetReflection._g695(field.FieldType, typeDef), -1);
                    _g4344 tempMem = new _g4344(_g387.Fields,
                    fieldNameValue,
                    fieldTypeName, //Return Type
                    isProtected, //Access
                    field.IsStatic,
                    fileTypeName,
                    templateParamsCount,
                    false,
                    false,
                    fieldTypeNamespace,
                    fieldTypeModifiers,
                    null,
                    0,
                    fieldType, false, _g174, false);
                    // classFields keeps the first field stored under a name for this key and
                    // ignores later duplicates.
                    AddClassField(fileNamespace, tempMem);
                    if (!isProtected)
                    {
                        AddPublicMember(tempMem);

                        // As for methods, _g4352 decides whether the field is also registered on
                        // the class object.
                        if (tempMem._g4352)
                        {
                            classType._g255(fieldNameValue, fieldTypeModifiers, _g174 ? Copyright_LorriVik_g386.Defined : Copyright_LorriVik_g386.DllImport);
                        }

                        if (!_g174 || fileTypeName != "System.String")
                        {
                            List<_g4344> tempMemberList;
                            if (fieldMembers.TryGetValue(fieldNameValue, out tempMemberList))
                            {
                                tempMemberList.Add(tempMem);
                            }
                            else
                            {
                                fieldMembers.Add(fieldNameValue,
                                    new List<_g4344> { tempMem });
                            }
                        }
                    }
                }
            }
        }

        if (typeDef.IsInterface && !isInheritedInterface)
        {
            List<_g4115> ifaceList = new List<_g4115>();
            // Each implemented interface becomes an entry holding its name, its template arguments
            // converted by _g2922._g2937 when there are any, and their count from _g2922.
            foreach (InterfaceImplementation iface in DotNetReflection._g707(typeDef))
            {
                string ifaceTypeName, ifaceTemplateParams, ifaceTypeModifiers;
                DotNetReflection._g692(iface.InterfaceType, out ifaceTypeName,
                                out ifaceTemplateParams, out ifaceTypeModifiers);
                string ifaceTemplateParamsStr;
                if (ifaceTemplateParams.Length > 0)
                {
                    ifaceTemplateParamsStr = _g2922._g2937(ifaceTemplateParams);
                }
                else
                {
                    ifaceTemplateParamsStr = "";
                }
                string ifaceTypeName2;
                // A generic interface type has its name passed through _g688 before it is stored.
                if (iface.InterfaceType.HasGenericParameters)
                {
                    ifaceTypeName2 = DotNetReflection._g688(ifaceTypeName);
                }
                else
                {
                    ifaceTypeName2 = ifaceTypeName;
                }
                int ifaceBaseTemplateParamsCount = _g2922.Copyright_LorriVik_g2931(ifaceTemplateParams);
                ifaceList.Add(new _g4115(ifaceTypeName2, ifaceTemplateParamsStr, ifaceBaseTemplateParamsCount));
            }
            _g4118 inter = new _g4118(fileTypeName, ifaceList, templateParamsCount);
            // This event filter is the reverse of RegisterType's: an event is named on the
            // description when it has no add accessor or an accessible one.
            foreach (EventDefinition eventType in typeDef.Events)
            {
                if (eventType.AddMethod == null || eventType.AddMethod.IsPublic || eventType.AddMethod.IsFamily ||
                    eventType.AddMethod.IsFamilyOrAssembly)
                {
                    inter._g4120(eventType.Name);
                }
            }

            // Methods come straight from typeDef.Methods, with the accessibility and special-name
            // filters but no name filters.
            foreach (MethodDefinition funcType in typeDef.Methods)
            {
                if (!funcType.IsPublic && !funcType.IsFamily && !funcType.IsFamilyOrAssembly)
                {
                    continue;
                }
                if (funcType.IsSpecialName)
                {
                    continue;
                }
                string memberName;
                if (_g3023._g3053(funcType.Name) || _g3023._g3054(funcType.Name))
                {
                    memberName = "@" + funcType.Name;
                }
                else
                {
                    memberName = funcType.Name;
                }
                int methodParamsCount;
                List<string> methodParams = null;
                Collection<ParameterDefinition> parameters = funcType.Parameters;
                if (parameters == null)
                {
                    methodParamsCount = 0;
                }
                else
                {
                    Collection<GenericParameter> genericParams = funcType.GenericParameters;
                    methodParamsCount = parameters.Count;
                    // Each parameter becomes a string from _g1495._g1549 carrying its type parts
                    // and, for a generic type, one location.
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        string paramTypeName, paramTypeNamespace, paramTypeModifiers;
                        DotNetReflection._g692(parameters[i].ParameterType, out paramTypeName,
                                out paramTypeNamespace,
                                out paramTypeModifiers);
                        bool hasGenericType;
                        int genericMethodLocation, genericMethodArrayLocation, genericClassLocation,
                            genericClassArrayLocation;

                        hasGenericType = DotNetReflection._g702(parameters[i],

                            paramTypeName, paramTypeNamespace, paramTypeModifiers,
                            genericParams, classGenericParams, out genericMethodLocation,
                            out genericMethodArrayLocation, out genericClassLocation,
                            out genericClassArrayLocation);

                        int genericLocation = -1;
                        int genericArrayLocation = -1;
                        // Only one location survives, chosen in this order: method parameter,
                        // method array, class parameter, class array. With a method position of 1
                        // and a class position of 0, genericLocation becomes 1.
                        if (hasGenericType)
                        {
                            if (genericMethodLocation > -1)
                            {
                                genericLocation = genericMethodLocation;
                            }
                            else if (genericMethodArrayLocation > -1)
                            {
                                genericArrayLocation = genericMethodArrayLocation;
                            }
                            else if (genericClassLocation > -1)
                            {
                                genericLocation = genericClassLocation;
                            }
                            else if (genericClassArrayLocation > -1)
                            {
                                genericArrayLocation = genericClassArrayLocation;
                            }
                        }

                        // methodParams stays null for a method without parameters.
                        if (methodParams == null)
                        {
                            methodParams = new List<string>();
                        }
                        methodParams.Add(_g1495._g1549(paramTypeName,
                            paramTypeNamespace, paramTypeModifiers, hasGenericType,
                            genericLocation, genericArrayLocation));
                    }
                }

                string methodReturnType;
                // A generic-parameter return type is written as T plus its position, so a position
                // of 1 from _g695 gives "T1"; with no position found, the type's own name is used.
                if (funcType.ReturnType.IsGenericParameter)
                {
                    int paramPosition = DotNetReflection._g695(funcType.ReturnType, typeDef);
                    if (paramPosition > -1)
                    {
                        methodReturnType = "T" + paramPosition;
                    }
                    else
                    {
                        methodReturnType = funcType.ReturnType.Name;
                    }
                }
                else
                {
                    methodReturnType = funcType.ReturnType.Name;
                    // Otherwise the arity suffix is cut but the backtick kept: "List`1" becomes
                    // "List`", while a name ending in a backtick is left unchanged.
                    int paramsStart = methodReturnType.IndexOf('`');
                    if (paramsStart > -1 && paramsStart != methodReturnType.Length - 1)
                    {
                        methodReturnType = methodReturnType.Substring(0, paramsStart).Trim() + "`";
                    }
                }
                inter.AddMethod(memberName, methodParamsCount, methodParams, methodReturnType);
            }
            // Properties are added as methods with no parameters and use the same return-type
            // rules; unlike methods, they are not filtered by special name.
            foreach (PropertyDefinition prop in typeDef.Properties)
            {
                MethodDefinition getSetMethod =
                    DotNetReflection._g694(prop, out bool isProtected, out bool isStatic);
                if (getSetMethod != null)
                {
                    if (getSetMethod.IsPublic || getSetMethod.IsFamily || getSetMethod.IsFamilyOrAssembly)
                    {
                        string propertyReturnType;
                        if (prop.PropertyType.IsGenericParameter)
                        {
                            int paramPosition = DotNetReflection._g695(prop.PropertyType, typeDef);
                            if (paramPosition > -1)
                            {
                                propertyReturnType = "T" + paramPosition;
                            }
                            else
                            {
                                propertyReturnType = prop.PropertyType.Name;
                            }
                        }
                        else
                        {
                            propertyReturnType = prop.PropertyType.Name;
                            int paramsStart = propertyReturnType.IndexOf('`');
                            if (paramsStart > -1 && paramsStart != propertyReturnType.Length - 1)
                            {
                                propertyReturnType = propertyReturnType.Substring(0, paramsStart).Trim() + "`";
                            }
                        }
                        inter.AddMethod(prop.Name, 0, null, propertyReturnType);
                    }
                }
            }

            // Descriptions are appended per key, so an interface recorded under two names in the
            // member pass gets one entry under each key.
            if (!interfaceInfos.ContainsKey(fileNamespace))
            {
                interfaceInfos.Add(fileNamespace, new List<_g4118>());
            }
            interfaceInfos[fileNamespace].Add(inter);
        }
    }

    /// <summary>
    /// Turns parameter definitions into parameter records, locating generic types against the
    /// method's and class's generic parameters. defaultValueArgs ends as the number of required
    /// parameters, not counting a params array: (string f, params object[] a) counts 2 required,
    /// minus 1 for the params array, giving 1 with hasParams true. A null collection returns null
    /// with 0 and false; an empty one returns an empty list.
    /// </summary>
    private List<Copyright_LorriVik_g4361> BuildParameterList(Collection<ParameterDefinition> parameters,
        Collection<GenericParameter> methodParams,
        Collection<GenericParameter> classParams,
        out int defaultValueArgs, out bool hasParams)
    {

        defaultValueArgs = 0;
        if (parameters == null)
        {
            hasParams = false;
            return null;
        }

        hasParams = false;
        List<Copyright_LorriVik_g4361> paramVals = new List<Copyright_LorriVik_g4361>();
        foreach (ParameterDefinition param in parameters)
        {
            if (!param.IsOptional)
            {
                defaultValueArgs++;
            }
            string paramTypeName, paramTypeNamespace, paramModifiers;
            DotNetReflection._g692(param.ParameterType, out paramTypeName,
                out paramTypeNamespace, out paramModifiers);

            int genericMethodLocation, genericMethodArrayLocation, genericClassLocation, genericClassArrayLocation;
            DotNetReflection._g702(param,
                paramTypeName, paramTypeNamespace, paramModifiers,
                methodParams, classParams,
                out genericMethodLocation, out genericMethodArrayLocation,
                out genericClassLocation, out genericClassArrayLocation);

            // All four generic locations are kept here, unlike the interface description, which
            // keeps only one.
            _g897 genericMemberOrMethod = new _g897(genericMethodLocation,
                genericMethodArrayLocation, genericClassLocation, genericClassArrayLocation);

            bool isRef, isOut;
            DotNetReflection.Copyright_LorriVik_g701(param, out isRef, out isOut);
            string defaultValue;
            // Default values are read only for optional parameters; the others get an empty
            // string.
            if (param.IsOptional)
            {
                defaultValue = DotNetReflection._g693(param);
            }
            else
            {
                defaultValue = "";
            }
            bool hasParamsKeyword;
            // A params parameter was already counted as required above, so the count is reduced
            // again here.
            if (DotNetReflection._g675(param))
            {
                hasParamsKeyword = true;
                hasParams = true;
                defaultValueArgs--;
            }
            else
            {
                hasParamsKeyword = false;
            }
            Copyright_LorriVik_g4361 tempParamVal = new Copyright_LorriVik_g4361(param.Name,
                _g4583._g4589(paramTypeName), paramModifiers, paramTypeNamespace, defaultValue, isRef, isOut, genericMemberOrMethod,
            hasParamsKeyword);
            paramVals.Add(tempParamVal);
        }
        return paramVals;
    }

    #endregion

    //---------------------------------------------
    //PUBLIC METHODS
    //---------------------------------------------
    public bool _g4152(ref string code, List<string> usingStatements, int lineNumber, Copyright_LorriVik_g4366._g4368 context, string constructorName, string memberNamespace, int position)
    {
        // Candidates recorded under constructorName are tried in order, and the first whose _g4210
        // accepts the call wins; the result is false when the name is unknown or no candidate
        // accepts.
        List<_g4208> constructorList;
        if (constructorOverloads.TryGetValue(constructorName, out constructorList))
        {
            foreach (_g4208 match in constructorList)
            {
                // The parameter start is found again for each candidate, because code is passed by
                // reference and an earlier candidate may have changed it.
                int paramStartPosition = _g1010.Copyright_LorriVik_g1021(code, constructorName, position);
                if (match._g4210(ref code, paramStartPosition, memberNamespace, position, context._g4373,
                    usingStatements, lineNumber, context._g4369.Count, context))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Tries each recorded overload of this name through its own matcher, passing _g174 and the
    /// count of context._g4369; the first success ends the search.
    /// </summary>
    public bool Copyright_LorriVik_g4151(ref string code, bool matchFlag, string currentNamespace, string memberName, int position, Copyright_LorriVik_g4366._g4368 context, List<string> usingStatements, int lineNumber)
    {
        List<_g4208> memberList;
        if (methodOverloads.TryGetValue(memberName, out memberList))
        {
            foreach (_g4208 method in memberList)
            {
                if (method.Copyright_LorriVik_g4211(ref code, position, currentNamespace, matchFlag,
                    context._g4373, usingStatements, lineNumber, _g174, context._g4369.Count, context))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Searches value-returning methods of this name. The first whose text match by _g3067._g3074
    /// succeeds rewrites the code through its _g4360, and position then moves by however much the
    /// end of the call moved: an end at 20 that becomes 26 adds 6.
    /// </summary>
    public bool Copyright_LorriVik_g4196(ref string code, bool matchFlag, string currentNamespace, System.Text.StringBuilder output, List<string> usingStatements, int lineNumber, ref int lineOffset, string memberName, ref int position)
    {
        List<_g4344> memberList;
        if (valueMethodMembers.TryGetValue(memberName, out memberList))
        {
            foreach (_g4344 member in memberList)
            {
                string foundFullNamespace;
                string foundClassName;
                int endParamsLoc, nameEndLoc;
                if (_g3067._g3074(code, member.Copyright_LorriVik_g4351, position,
                    _g388.Global, member._g4352, member._g495, member._g4354, null, out foundFullNamespace, out foundClassName,
                    currentNamespace,
                    out endParamsLoc, out nameEndLoc, member.Copyright_LorriVik_g991, matchFlag,
                    _g174 ? Copyright_LorriVik_g386.Defined : Copyright_LorriVik_g386.DllImport, member._g994, member._g992, false))
                {
                    // When the match found no class name and the member has a positive _g787, the
                    // class name is read from the code between position and the end of the name.
                    if (foundClassName.Length == 0 && member._g787 > 0)
                    {
                        foundClassName = _g2922._g2925(code, position, nameEndLoc,
                            member._g994);
                    }
                    // The end before the rewrite is saved so the shift can be measured afterwards.
                    int nameAndParamsLength = endParamsLoc;
                    member._g4360._g4522(ref code, foundFullNamespace, ref endParamsLoc, ref nameEndLoc,
                    foundClassName, usingStatements, lineNumber, ref lineOffset, output);
                    position = position + (endParamsLoc - nameAndParamsLength);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same pattern for fields, passing an empty class name to the rewrite.
    /// </summary>
    public bool _g4197(ref string code, bool matchFlag, string currentNamespace, System.Text.StringBuilder output, List<string> usingStatements, int lineNumber, ref int lineOffset, string memberName, ref int position)
    {
        List<_g4344> memberList;
        if (fieldMembers.TryGetValue(memberName, out memberList))
        {
            foreach (_g4344 member in memberList)
            {
                string foundFullNamespace;
                int endParamsLoc, nameEndLoc;
                if (_g3067._g3075(code, member.Copyright_LorriVik_g4351, position,
                    _g388.Global, member._g4352, member._g495, member._g4354, null, out foundFullNamespace,
                    currentNamespace,
                    out endParamsLoc, out nameEndLoc, matchFlag,
                    _g174 ? Copyright_LorriVik_g386.Defined : Copyright_LorriVik_g386.DllImport, false))
                {
                    int nameAndParamsLength = endParamsLoc;
                    member._g4360._g4522(ref code, foundFullNamespace, ref endParamsLoc, ref nameEndLoc,
                    string.Empty, usingStatements, lineNumber, ref lineOffset, output);
                    position = position + (endParamsLoc - nameAndParamsLength);
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Same pattern for properties, with extra steps when the property has a setter (_g4358, the
    /// value _g154 reports as hasSetter) and when option _g838 is on and _g845 is off.
    /// </summary>
    public bool _g4198(ref string code, bool matchFlag, string currentNamespace, string memberName, ref int position, List<string> usingStatements, int lineNumber, ref int lineOffset, Copyright_LorriVik_g4366._g4368 context)
    {

        List<_g4344> memberList;
        if (propertyMembers.TryGetValue(memberName, out memberList))
        {
            foreach (_g4344 method in memberList)
            {
                string foundFullNamespace;
                string foundClassName;
                int endParamsLoc, nameEndLoc;
                if (_g3067._g3074(code, method.Copyright_LorriVik_g4351, position,
                    _g388.Global, method._g4352, method._g495, method._g4354, null, out foundFullNamespace, out foundClassName,
                    currentNamespace,
                    out endParamsLoc, out nameEndLoc, method.Copyright_LorriVik_g991, matchFlag,
                    _g174 ? Copyright_LorriVik_g386.Defined : Copyright_LorriVik_g386.DllImport, null, false, false))
                {
                    int nameAndParamsLength = endParamsLoc;
                    // For a property with a setter, _g4235._g4272 runs first and may move
                    // endParamsLoc, position and nameEndLoc.
                    if (method._g4358)
                    {
                        _g4235._g4272(ref code, method.Copyright_LorriVik_g4351,
                            ref endParamsLoc, ref position, ref nameEndLoc,
                        foundFullNamespace, usingStatements, ref lineOffset, context._g4373, method._g4352);
                    }
                    // The accessor rewrite happens only when option _g838 is set and _g845 is not.
                    if (Options._g828._g838 && !Options._g828._g845)
                    {
                        // Within those options, it runs when _g3769 is false or when _g719._g724
                        // finds the property at position.
                        if (!method._g4360._g3769 || _g719._g724(code,
                            method.Copyright_LorriVik_g4351, position))
                        {
                            // Accessor names come from _g2963 only for the sides the property has;
                            // a missing side is passed as an empty string.
                            string getAccessor;
                            if (method._g4357)
                            {
                                getAccessor = _g2963._g2980(method.Copyright_LorriVik_g4351);
                            }
                            else
                            {
                                getAccessor = "";
                            }
                            string setAccessor;
                            if (method._g4358)
                            {
                                setAccessor = _g2963._g2983(method.Copyright_LorriVik_g4351);
                            }
                            else
                            {
                                setAccessor = "";
                            }
                            _g3187.Copyright_LorriVik_g3196(ref code, method.Copyright_LorriVik_g4351,
                                setAccessor, getAccessor, position);
                        }
                    }
                    // The final rewrite is skipped when the property has a setter and the setter
                    // name from _g2983 is found at position.
                    if (!(method._g4358 && Copyright_LorriVik_g3376._g3400(code, position, _g2963._g2983(
                        method.Copyright_LorriVik_g4351), false, true, true)))
                    {
                        method._g4360._g4522(ref code, foundFullNamespace, ref endParamsLoc, ref nameEndLoc,
                        "", usingStatements, lineNumber, ref lineOffset, context._g4373);
                    }
                    // Position moves by the growth of endParamsLoc measured after all the steps
                    // above.
                    position = position + (endParamsLoc - nameAndParamsLength);
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Appends the delegate under its namespace key and adds its name to delegateNames, so _g4200
    /// can answer without a namespace or template count.
    /// </summary>
    private void AddDelegate(string fileNamespace, _g4104 delegateInfo)
    {
        List<_g4104> tempNewClassMemberInfo;
        if (delegateInfos.TryGetValue(fileNamespace, out tempNewClassMemberInfo))
        {
            tempNewClassMemberInfo.Add(delegateInfo);
        }
        else
        {
            delegateInfos.Add(fileNamespace, new List<_g4104>());
            delegateInfos[fileNamespace].Add(delegateInfo);
        }
        delegateNames.Add(delegateInfo._g249);
    }

    /// <summary>
    /// Finds a delegate under the key that _g3543._g3592 derives from the name. It requires an
    /// exact template count and a name that is equal or accepted by _g3775, and returns null when
    /// nothing qualifies.
    /// </summary>
    public _g4104 _g4142(string delegateName, int templateParamsCount)
    {
        string fileName = _g3543._g3592(delegateName);
        List<_g4104> tempNewClassMemberInfo;
        if (delegateInfos.TryGetValue(fileName, out tempNewClassMemberInfo))
        {
            foreach (_g4104 newClassMemberInfo in tempNewClassMemberInfo)
            {
                if (newClassMemberInfo._g248 != templateParamsCount)
                {
                    continue;
                }
                if (newClassMemberInfo._g249 == delegateName || _g3775.Copyright_LorriVik_g3876(delegateName,
                    newClassMemberInfo._g249))
                {
                    return newClassMemberInfo;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Exact-name test only, with no template count involved.
    /// </summary>
    public bool _g4200(string delegateName)
    {
        return delegateNames.Contains(delegateName);
    }

    /// <summary>
    /// Form of the lookup below that discards the matched name.
    /// </summary>
    public bool _g4134(string delegateName, int templateParamsCount)
    {

        string s;
        return _g4134(delegateName, templateParamsCount, out s);

    }

    /// <summary>
    /// Works like _g4142, except that a template count of -1 accepts any count; matchedName is the
    /// stored name of the first match, or empty on a miss.
    /// </summary>
    public bool _g4134(string delegateName, int templateParamsCount, out string matchedName)
    {

        string fileName = _g3543._g3592(delegateName);
        List<_g4104> tempNewClassMemberInfo;
        if (delegateInfos.TryGetValue(fileName, out tempNewClassMemberInfo))
        {
            foreach (_g4104 newClassMemberInfo in tempNewClassMemberInfo)
            {
                if (templateParamsCount != -1 && newClassMemberInfo._g248 != templateParamsCount)
                {
                    continue;
                }
                if (newClassMemberInfo._g249 == delegateName || _g3775.Copyright_LorriVik_g3876(delegateName,
                    newClassMemberInfo._g249))
                {
                    matchedName = newClassMemberInfo._g249;
                    return true;
                }
            }
        }
        matchedName = "";
        return false;
    }

    /// <summary>
    /// Groups members of every kind under their name and keeps all duplicates.
    /// </summary>
    private void AddPublicMember(_g4344 member)
    {
        List<_g4344> tempMemList;
        if (publicMembers.TryGetValue(member.Copyright_LorriVik_g4351, out tempMemList))
        {
            tempMemList.Add(member);
        }
        else
        {
            publicMembers.Add(member.Copyright_LorriVik_g4351,
                new List<_g4344> { member });
        }
    }

    /// <summary>
    /// The first field of a name under a key wins; nothing is replaced.
    /// </summary>
    private void AddClassField(string className, _g4344 member)
    {
        if (!classFields.ContainsKey(className))
        {
            classFields.Add(className, new Dictionary<string, _g4344>());
        }
        if (!classFields[className].ContainsKey(member.Copyright_LorriVik_g4351))
        {
            classFields[className].Add(member.Copyright_LorriVik_g4351, member);
        }
    }

    /// <summary>
    /// Abstract properties are dropped; otherwise the first of a name wins.
    /// </summary>
    private void AddClassProperty(string className, _g4344 member, bool isAbstract)
    {
        if (!isAbstract)
        {
            if (!classProperties.ContainsKey(className))
            {
                classProperties.Add(className, new Dictionary<string, _g4344>());
            }
            if (!classProperties[className].ContainsKey(member.Copyright_LorriVik_g4351))
            {
                classProperties[className].Add(member.Copyright_LorriVik_g4351, member);
            }
        }
    }

    /// <summary>
    /// Abstract methods are dropped, and non-abstract overloads of one name are all kept in order.
    /// </summary>
    private void AddClassMethod(string className, _g4344 member, bool isAbstract)
    {
        if (!isAbstract)
        {
            List<_g4344> tempMemList;
            if (classMethods.TryGetValue(className, out tempMemList))
            {
                tempMemList.Add(member);
            }
            else
            {
                classMethods.Add(className,
                    new List<_g4344> { member });
            }
        }
    }

    /// <summary>
    /// True only when a method is found whose match does not conflict with an abstract member;
    /// FindMember may fill the ref type arguments from the qualifier.
    /// </summary>
    public bool _g4205(string expression, string qualifier, ref string typeName, ref string typeNamespace,
        ref string typeModifiers, string memberName)
    {

        bool conflictsWithAbstract;
        _g4344 memberInfo = FindMember(
            expression, _g387.Methods, qualifier, ref typeName, ref typeNamespace, ref typeModifiers, memberName,
            false, out conflictsWithAbstract);

        if (conflictsWithAbstract)
        {
            return false;
        }
        if (memberInfo != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Property counterpart; hasSetter stays false unless a property is found.
    /// </summary>
    public override bool _g154(string expression, string qualifier, ref string typeName, ref string typeNamespace,
        ref string typeModifiers, string memberName, out bool hasSetter)
    {

        hasSetter = false;
        bool conflictsWithAbstract;
        _g4344 memberInfo = FindMember(expression, _g387.Properties, qualifier,
            ref typeName, ref typeNamespace, ref typeModifiers,
            memberName, false, out conflictsWithAbstract);

        if (conflictsWithAbstract)
        {
            return false;
        }
        if (memberInfo != null)
        {
            hasSetter = memberInfo._g4358;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks classProperties only, so abstract properties and unknown keys give false.
    /// </summary>
    public bool Copyright_LorriVik_g4206(string memberName, string className)
    {
        Dictionary<string, _g4344> tempMemList;
        if (classProperties.TryGetValue(className, out tempMemList))
        {
            if (tempMemList.ContainsKey(memberName))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// For the key fileNamespace, passes each recorded method, property, field and event that
    /// matches typeName to the matching _g4532._g4133 handler, along with instanceName. The first
    /// member accepted by _g3775 fixes matchingNamespace, and from then on, across all four loops,
    /// only members with exactly that value are passed on.
    /// </summary>
    public override bool _g155(string typeName, string fileNamespace, string instanceName, int templateParamsCount)
    {

        string matchingNamespace = "";
        List<_g4344> classConstructors;
        if (classMethods.TryGetValue(fileNamespace, out classConstructors))
        {
            foreach (_g4344 member in classConstructors)
            {
                // Members with _g4353 set are skipped for methods and properties, but not for
                // fields.
                if (member._g4353)
                {
                    continue;
                }

                int index = _g1010._g1019(member._g495, typeName);
                if (index > -1)
                {
                    // The template count must match exactly before names are compared.
                    if (member._g4354 != templateParamsCount)
                    {
                        continue;
                    }

                    bool nameMatches;
                    if (matchingNamespace.Length > 0)
                    {
                        if (member._g495 == matchingNamespace)
                        {
                            nameMatches = true;
                        }
                        else
                        {
                            nameMatches = false;
                        }
                    }
                    else if (_g3775.Copyright_LorriVik_g3876(typeName, member._g495))
                    {
                        nameMatches = true;
                        matchingNamespace = member._g495;
                    }
                    else
                    {
                        nameMatches = false;
                    }
                    if (nameMatches)
                    {
                        _g4532._g4133._g4563(member, instanceName, _g174);
                    }
                }
            }
        }

        Dictionary<string, _g4344> tempMemMembers;
        if (classProperties.TryGetValue(fileNamespace, out tempMemMembers))
        {
            foreach (KeyValuePair<string, _g4344> methodInfo in tempMemMembers)
            {
                _g4344 member = methodInfo.Value;

                if (member._g4353)
                {
                    continue;
                }
                int index = _g1010._g1019(member._g495, typeName);
                if (index > -1)
                {
                    if (member._g4354 != templateParamsCount)
                    {
                        continue;
                    }

                    bool nameMatches;
                    if (matchingNamespace.Length > 0)
                    {
                        if (member._g495 == matchingNamespace)
                        {
                            nameMatches = true;
                        }
                        else
                        {
                            nameMatches = false;
                        }
                    }
                    else if (_g3775.Copyright_LorriVik_g3876(typeName, member._g495))
                    {
                        nameMatches = true;
                        matchingNamespace = member._g495;
                    }
                    else
                    {
                        nameMatches = false;
                    }
                    if (nameMatches)
                    {
                        _g4532._g4133._g4564(member, instanceName, _g174);
                    }
                }
            }
        }

        Dictionary<string, _g4344> functionMemMembers;
        if (classFields.TryGetValue(fileNamespace, out functionMemMembers))
        {
            foreach (KeyValuePair<string, _g4344> methodInfo in functionMemMembers)
            {
                _g4344 member = methodInfo.Value;

                {
                    int index = _g1010._g1019(member._g495, typeName);
                    if (index > -1)
                    {
                        if (member._g4354 != templateParamsCount)
                        {
                            continue;
                        }

                        bool nameMatches;
                        if (matchingNamespace.Length > 0)
                        {
                            if (member._g495 == matchingNamespace)
                            {
                                nameMatches = true;
                            }
                            else
                            {
                                nameMatches = false;
                            }
                        }
                        else if (_g3775.Copyright_LorriVik_g3876(typeName, member._g495))
                        {
                            nameMatches = true;
                            matchingNamespace = member._g495;
                        }
                        else
                        {
                            nameMatches = false;
                        }
                        if (nameMatches)
                        {
                            _g4532._g4133._g4565(member, instanceName, _g174);
                        }
            
                    }
                }
            }
        }

        // Events come from the base class's table for the key, compare on _g812 rather than _g495,
        // and are not filtered by template count.
        Dictionary<string, Copyright_LorriVik_g811> tempEventMemberData;
        if (Copyright_LorriVik_g171.TryGetValue(fileNamespace, out tempEventMemberData))
        {
            foreach (KeyValuePair<string, Copyright_LorriVik_g811> methodInfo in
            tempEventMemberData)
            {
                Copyright_LorriVik_g811 member = methodInfo.Value;
                int index = _g1010._g1019(member._g812, typeName);
                if (index > -1)
                {
                    bool nameMatches;
                    if (matchingNamespace.Length > 0)
                    {
                        if (member._g812 == matchingNamespace)
                        {
                            nameMatches = true;
                        }
                        else
                        {
                            nameMatches = false;
                        }
                    }
                    else if (_g3775.Copyright_LorriVik_g3876(typeName, member._g812))
                    {
                        nameMatches = true;
                        matchingNamespace = member._g812;
                    }
                    else
                    {
                        nameMatches = false;
                    }
                    if (nameMatches)
                    {
                        _g4532._g4133.Copyright_LorriVik_g4566(member);
                    }
                }
            }
        }


        // A non-empty matchingNamespace means at least one member was passed on.
        return matchingNamespace.Length > 0;
    }

    /// <summary>
    /// Resolves the result type of memberName as used in expression, returning false with empty
    /// outs for an empty expression. FindMember searches all kinds; if nothing is found but the
    /// type name and modifiers are known, _g1674._g1680 may supply the answer. A found member
    /// without its _g4356 flag gives false.
    /// </summary>
    public override bool Copyright_LorriVik_g156(string expression, string qualifier, ref string typeName, ref string typeNamespace, ref string typeModifiers,
  string memberName, out string resultTypeName, out string resultNamespace, out string resultModifiers, bool isOverride)
    {

        resultTypeName = "";
        resultNamespace = "";
        resultModifiers = "";

        if (expression.Length == 0)
        {
            return false;
        }

        bool conflictsWithAbstract;
        _g4344 memberInfo = FindMember(
            expression, _g387.None, qualifier, ref typeName, ref typeNamespace, ref typeModifiers, memberName,
            isOverride, out conflictsWithAbstract);

        // This fallback needs both typeName and typeModifiers non-empty, which FindMember may just
        // have filled in.
        if (memberInfo == null && typeName != null && typeName.Length > 0 &&
            typeModifiers != null && typeModifiers.Length > 0 &&
            _g1674._g1680(memberName, typeName, typeModifiers, out resultTypeName, out resultModifiers, out resultNamespace))
        {
            return true;
        }

        if (memberInfo != null && memberInfo.Copyright_LorriVik_g4356)
        {
            string foundTypeName, foundNamespace, foundModifiers;
            // When overriding, or when the member conflicts with an abstract one, _g938 alone
            // decides, and a failure returns false with no fallback.
            if (isOverride || conflictsWithAbstract)
            {
                if (memberInfo._g4360._g938(expression, conflictsWithAbstract, out foundTypeName, out foundNamespace, out foundModifiers, false))
                {
                    resultTypeName = foundTypeName;
                    resultNamespace = foundNamespace;
                    resultModifiers = foundModifiers;
                    return true;
                }
                return false;
            }
            // Otherwise _g985 is tried first and the member's stored type parts are used if it
            // fails, so this path always returns true.
            if (memberInfo._g4360._g985(expression, out foundTypeName, out foundNamespace, out foundModifiers, false))
            {
                resultTypeName = foundTypeName;
                resultNamespace = foundNamespace;
                resultModifiers = foundModifiers;
            }
            else
            {
                resultTypeName = memberInfo._g4360._g335;
                resultNamespace = memberInfo._g4360._g805;
                resultModifiers = memberInfo._g4360.Copyright_LorriVik_g336;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first public member of this name that passes the kind, name, type and argument
    /// checks, or null, and reports that member's conflict flag. A null typeName is filled from the
    /// qualifier by _g3775, which also changes the caller's ref values.
    /// </summary>
    private _g4344 FindMember(string expression, _g387 memberKind, string qualifier, ref string typeName,
        ref string typeNamespace,
        ref string typeModifiers,
        string memberName,
        bool isOverride, out bool foundConflictsWithAbstract)
    {

        foundConflictsWithAbstract = false;
        if (publicMembers == null || publicMembers.Count == 0)
        {
            return null;
        }
        if (expression.Length == 0)
        {
            return null;
        }
        List<_g4344> memberList;
        // A miss is retried once without the leading global prefix from _g2963._g2978, but only
        // when the name starts with that prefix and is longer than it.
        if (!publicMembers.TryGetValue(memberName, out memberList))
        {
            string globalNamespace = _g2963._g2978;
            int globalLength = globalNamespace.Length;
            if (memberName.Length > globalLength && _g1010._g1014(memberName, globalNamespace))
            {
                if (!publicMembers.TryGetValue(memberName.Substring(globalLength), out memberList))
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        for (int i = 0; i < memberList.Count; i++)
        {
            // _g387.None accepts members of any kind.
            if (memberKind != _g387.None && memberKind != memberList[i]._g4350)
            {
                continue;
            }

            bool conflictsWithAbstract;

            bool nameMatches = _g3067._g3082(expression,
                memberList[i]._g4350, memberName, memberList[i]._g787, memberList[i]._g400,
                true, memberList[i].Copyright_LorriVik_g401, out conflictsWithAbstract);

            // A conflict with an abstract member discards the candidate unless it has _g4356 set
            // and its _g4360 reports _g4513.
            if (conflictsWithAbstract && (!memberList[i].Copyright_LorriVik_g4356 || !memberList[i]._g4360._g4513))
            {
                continue;
            }

            if (!nameMatches)
            {
                continue;
            }

            bool matchesType = false;
            // With _g4352 set, the qualifier itself is compared with the member's _g495; otherwise
            // the type resolved from the qualifier is compared.
            if (memberList[i]._g4352)
            {
                if (_g3775.Copyright_LorriVik_g3876(qualifier, memberList[i]._g495))
                {
                    matchesType = true;
                }
            }
            else
            {
                // The qualifier is resolved only when the caller passes a null typeName; an empty
                // typeName can never match on this branch.
                if (typeName == null)
                {
                    _g3775.Copyright_LorriVik_g156(qualifier, out
                        typeName, out typeNamespace, out typeModifiers, false, false);
                }
                if (typeName.Length > 0 &&
                    _g3775.Copyright_LorriVik_g3876(typeName, memberList[i]._g495))
                {
                    // When the resolved type has no namespace, only members whose _g945 has both
                    // _g785 and _g900 at -1 match.
                    if (typeNamespace.Length == 0)
                    {
                        if (memberList[i]._g945._g785 == -1 && memberList[i]._g945._g900 == -1)
                        {
                            matchesType = true;
                        }
                    }
                    else
                    {
                        matchesType = true;
                    }
                }
            }
            if (matchesType)
            {
                // Methods with a positive _g787 and a _g994 list get a final check on the call's
                // arguments.
                if (memberList[i]._g4350 == _g387.Methods && memberList[i]._g787 > 0 &&
                    memberList[i]._g994 != null)
                {
                    // Member access is normalized to dots, so "a->b::F(x)" becomes "a.b.F(x)"
                    // before qualifier.name is searched; the normalized text is kept for later
                    // candidates, and repeating the replacement changes nothing.
                    expression = expression.Replace("->", ".").Replace("::", ".");
                    int namePosition = _g3543._g3582(expression, 0, qualifier + "." + memberList[i].Copyright_LorriVik_g4351);
                    if (namePosition > -1)
                    {
                        int endPosition = _g352._g360(expression, namePosition);
                        if (endPosition > -1)
                        {
                            // The text that _g352 extracts between the name and endPosition is the
                            // argument list; when it is empty, the argument check is skipped and
                            // the candidate is returned.
                            string methodParams = _g352._g358(expression, namePosition, endPosition);
                            if (methodParams.Length > 0)
                            {
                                List<int> foundLocations;
                                bool foundParams;
                                // If _g1462._g1487 reports parameters found, or the member has
                                // _g992 and _g928._g935 accepts the comma-split arguments, this
                                // candidate is passed over and the search goes on.
                                _g1462._g1487(ref methodParams, memberList[i]._g787,
                                    memberList[i]._g994, out foundLocations, out foundParams);
                                if (foundParams || (memberList[i]._g992 && _g928._g935(
                                    Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(methodParams, ',', false),
                                    memberList[i]._g787, memberList[i].Copyright_LorriVik_g991, memberList[i]._g994)))
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }
                foundConflictsWithAbstract = conflictsWithAbstract;
                return memberList[i];
            }
        }
        return null;
    }
    #endregion 

}//end class _g4169
