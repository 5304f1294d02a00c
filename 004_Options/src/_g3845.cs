/*
 * Collects type and member metadata from an assembly read with Mono.Cecil, then answers name
 * lookups against it. The override _g208 registers each type by its kind. For types that _g787
 * accepts, it also builds a call-shape record from their Invoke method. The override _g209 turns
 * the accessible constructors, properties, methods and fields into _g3954 entries. Those entries
 * go to the base-class collections and to name-keyed dictionaries, which the public lookup methods
 * search in insertion order, stopping at the first entry that reports success.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mono.Cecil;
using Mono.Collections.Generic;

    internal sealed class _g3845 : _g244
    {
        /// <summary>
        /// Field entries keyed by member name, including any added @ prefix. The dictionary
        /// accumulates across every type passed to _g209, so same-named fields of different types
        /// share one list.
        /// </summary>
        private readonly Dictionary<string, List<_g3954>> fieldsByName = new Dictionary<string, List<_g3954>>();
        /// <summary>
        /// Property entries keyed by (possibly @-prefixed) name across all processed types; this
        /// holds only non-protected properties.
        /// </summary>
        private readonly Dictionary<string, List<_g3954>> propertiesByName = new Dictionary<string, List<_g3954>>();
        /// <summary>
        /// Non-protected methods that return a value, keyed by name; overloads and same-named
        /// methods of other types share one list.
        /// </summary>
        private readonly Dictionary<string, List<_g3954>> returningMethodsByName = new Dictionary<string, List<_g3954>>();

        public _g3845(string assemblyPath) : base(assemblyPath) { }

        public _g3845(string assemblyPath, bool option, out bool succeeded, ref string message) : base(assemblyPath, option, out succeeded, ref message) { }

        /// <summary>
        /// The branches are exclusive and ordered: enums and value types are tested before IsClass,
        /// so they never reach the class branch.
        /// </summary>
        protected override void _g208(TypeDefinition type, string namespaceName, string fullName, int genericParameterCount)
        {
            if (type.IsEnum)
            {
                _g235(fullName, namespaceName);
                // Enum constants are recorded only when the flag that also selects PY over CS is
                // off.
                if (!Copyright_LorriVik_g196)
                {
                    foreach (FieldDefinition field in type.Fields)
                    {
                        // value__ is the compiler-generated instance field holding the enum's
                        // underlying value, not a named constant, so it is skipped.
                        if (!field.Name.Equals("value__"))
                            _g4103._g3835._g4117(field.Name, namespaceName, fullName);
                    }
                }
            }
            else if (type.IsValueType)
            {
                // Primitive value types such as Int32 are not registered; only other structs are,
                // along with their members via _g230.
                if (!type.IsPrimitive)
                {
                    _g233(fullName, namespaceName);
                    _g230(type, namespaceName, fullName);
                }
            }
            else if (type.IsInterface)
            {
                _g249(fullName, namespaceName);
                _g3824 interfaceInfo = new _g3824(fullName, genericParameterCount);
                // Interfaces are grouped per namespace in _g247, and the list is created the first
                // time a namespace is seen.
                if (!_g247.ContainsKey(namespaceName))
                    _g247.Add(namespaceName, new List<_g3824>());
                _g247[namespaceName].Add(interfaceInfo);
                _g230(type, namespaceName, fullName);
            }
            else if (type.IsClass)
            {
                // With the flag set, System.String is left out of class registration entirely,
                // nested types included.
                if (!Copyright_LorriVik_g196 || fullName != "System.String")
                {
                    _g249(fullName, namespaceName);
                    _g230(type, namespaceName, fullName);

                    var nestedTypes = type.NestedTypes;
                    if (nestedTypes != null)
                    {
                        _g290 ti;
                        // Generic types look up their info under their generic parameter count,
                        // and all others under 0; if _g226 returns null, no nested names are
                        // recorded.
                        if (type.IsGenericInstance)
                            ti = Copyright_LorriVik_g226(fullName, genericParameterCount);
                        else if (type.HasGenericParameters)
                            ti = Copyright_LorriVik_g226(fullName, genericParameterCount);
                        else
                            ti = Copyright_LorriVik_g226(fullName, 0);

                        if (ti != null)
                        {
                            foreach (TypeDefinition nestedType in nestedTypes)
                            {
                                // Only nested types that are neither IsNotPublic nor
                                // IsNestedPrivate are added, by simple name, to the outer type's
                                // info.
                                if (!nestedType.IsNotPublic && !nestedType.IsNestedPrivate)
                                    ti._g300(nestedType.Name);
                            }
                        }
                    }

                }
            }


            // This runs for every kind of type after the branches above. The first method named
            // Invoke supplies the shape; if there is none, nothing is recorded.
            if (Copyright_LorriVik_g726._g787(type, namespaceName))
            {
                MethodDefinition invokeMethod = null;
                foreach (MethodDefinition m in type.Methods)
                {
                    if (m.Name == "Invoke")
                    {
                        invokeMethod = m;
                        break;
                    }
                }
                if (invokeMethod != null)
                {
                    List<_g3964> parameterInfos = new List<_g3964>();
                    var parameters = invokeMethod.Parameters;

                    // A void return is detected by the Cecil type name "Void", not by reference to
                    // a resolved type.
                    bool hasReturn = invokeMethod.ReturnType.Name != "Void";

                    int parameterCount = parameters != null ? parameters.Count : 0;
                    int requiredCount = 0;

                    // Three texts are built in parallel. For parameters x and y with formatted
                    // types T1 and T2 and return type R, the results are defString "(T1 x, T2 y)",
                    // callString "(x, y)" and invokeSignature "R invoke(T1 x, T2 y)".
                    string defString = "(";
                    string callString = "(";
                    string invokeSignature = (hasReturn ? invokeMethod.ReturnType.Name : "void") + " invoke(";
                    string genericArguments;

                    // Get the method parameters
                    if (parameters != null)
                    {
                        bool hasPrevious = false;
                        foreach (var mp in parameters)
                        {
                            // Only non-optional parameters count, so Invoke(a, b = 1) gives
                            // parameterCount 2 and requiredCount 1.
                            if (!mp.IsOptional)
                                requiredCount++;

                            string parameterType, before, around;
                            Copyright_LorriVik_g726._g790(mp.ParameterType, out parameterType, out before, out around);
                            // Each formatted type is parameterType + before + around, then a space
                            // and the parameter name.
                            string parmString = parameterType + before + around + " " + mp.Name;
                            // hasPrevious puts a comma separator before every parameter except the
                            // first.
                            if (hasPrevious)
                            {
                                defString += ", ";
                                invokeSignature += ", ";
                                callString += ", ";
                            }
                            else
                            {
                                hasPrevious = true;
                            }
                            defString += parmString;
                            invokeSignature += parmString;
                            callString += mp.Name;
                            parameterInfos.Add(new _g3964(mp.Name, parameterType, around, before, "", false, false, new _g1184(), false));
                        }
                    }

                    defString += ")";
                    callString += ")";
                    invokeSignature += ")";

                    // Get any Generic Parameters
                    genericArguments = "";
                    // The generic parameter names are taken from the type itself. For parameters T
                    // and U this yields "<T, U>"; when the count is 0 it stays empty.
                    if (genericParameterCount > 0)
                    {
                        genericArguments += "<";
                        foreach (GenericParameter gp in type.GenericParameters)
                        {
                            // Comparing with "<" detects the first name so that no leading comma
                            // is written.
                            if (genericArguments != "<")
                                genericArguments += ", ";
                            genericArguments += gp.Name;
                        }

                        genericArguments += ">";
                    }

                    // One record per qualifying type, stored under its namespace, carrying all the
                    // strings and counts built above.
                    _g239(namespaceName, new _g3819(fullName, genericParameterCount, hasReturn, genericArguments, defString, callString, invokeSignature, parameterCount, requiredCount, parameterInfos));
                }
            }
        }

        /// <summary>
        /// Works in four passes (constructors, properties, methods and fields), each filtering by
        /// visibility and name before creating _g3954 entries. Interfaces skip the constructor and
        /// field passes, and enums skip the first three passes.
        /// </summary>
        protected override void _g209(TypeDefinition type, _g290 typeInfo, string typeName, string fullName, Collection<GenericParameter> typeGenericParameters, int genericParameterCount, bool option)
        {
            // Process Methods in the Type
            if (!type.IsInterface && !type.IsEnum)
            {
                // A constructor whose conversion throws is skipped and the loop moves on; a
                // failure outside the loop abandons the whole constructor pass.
                try
                {
                    List<_g3954> constructors = new List<_g3954>();
                    List<MethodDefinition> methods = new List<MethodDefinition>(from MethodDefinition method in type.Methods select method);
                    for (int i = 0; i < methods.Count; i++)
                    {
                        try
                        {
                            // Is it a constructor
                            if (!methods[i].IsConstructor)
                                continue;

                            // Check whether Constructor is Public
                            if (!methods[i].IsPublic && !methods[i].IsFamily && !methods[i].IsFamilyOrAssembly)
                                continue;

                            // Check the parameters
                            var ps = methods[i].Parameters;
                            // Parameterless constructors are never recorded, so a type with only a
                            // default constructor has no entry in _g204.
                            if (ps.Count == 0)
                                continue;
                            // _g819 converts the parameters against the type's generic parameters
                            // and reports how many are required.
                            var ctorParams = Copyright_LorriVik_g726._g819(ps, typeGenericParameters, null, out int requiredCount, out _);

                            // Add the constructor
                            _g3954 ctor = new _g3954(_g547.Methods, typeName, typeName, false, methods[i].IsStatic, typeName, fullName, genericParameterCount, false, false, "", "", ctorParams, requiredCount, null, false, Copyright_LorriVik_g196, false, false);
                            // _g180 sees the constructors already accepted for this type before
                            // the new one is appended, so the first constructor gets an empty
                            // list.
                            ctor._g180(constructors);
                            // Add the method to the methods
                            constructors.Add(ctor);

                            // Add the method to the dictionary
                            if (_g204.TryGetValue(typeName, out var vals))
                                vals.Add(ctor);
                            else
                                _g204.Add(typeName, new List<_g3954> { ctor });
                        }
                        catch { }
                    }
                }
                catch { }
            }

            // Process Properties in the Type
            if (!type.IsEnum)
            {
                // A property is processed when its name is missing from the _g808 list or it has
                // no parameters. Only parameterized properties whose names are listed are skipped.
                List<string> properties = Copyright_LorriVik_g726._g808(type);
                foreach (PropertyDefinition pd in Copyright_LorriVik_g726._g802(type))
                {
                    if (!properties.Contains(pd.Name) || !pd.HasParameters)
                    {
                        // While the flag is off, names that _g237 rejects are dropped; methods and
                        // fields use the same filter.
                        if (!Copyright_LorriVik_g196 && _g184._g237(pd.Name))
                            continue;

                        // The accessor from _g792 decides visibility, static and abstract. A
                        // property with no accessor returned is skipped.
                        MethodDefinition md = Copyright_LorriVik_g726._g792(pd, out bool canRead, out bool canWrite);
                        if (md != null)
                        {
                            if (md.IsPublic || md.IsFamily || md.IsFamilyOrAssembly)
                            {
                                string name;
                                // Names accepted by _g2745 or _g2746 get a leading @, so X becomes
                                // @X, and the prefixed form is also the dictionary key.
                                if (Copyright_LorriVik_g2716._g2745(pd.Name) || Copyright_LorriVik_g2716.Copyright_LorriVik_g2746(pd.Name))
                                    name = "@" + pd.Name;
                                else
                                    name = pd.Name;
                                Copyright_LorriVik_g726._g790(pd.PropertyType, out string propertyType, out string around, out string before);
                                bool isStatic = md.IsStatic;
                                bool isProtected = md.IsFamily;

                                try
                                {
                                    _g1184 p = new _g1184(Copyright_LorriVik_g726._g793(pd.PropertyType, type), -1);

                                    // Add Property
                                    _g3954 m = new _g3954(_g547.Properties, name, propertyType, isProtected, isStatic, typeName, fullName, genericParameterCount, canRead, canWrite, around, before, null, 0, p, false, Copyright_LorriVik_g196, md.IsAbstract, false);
                                    // Every accessible property, protected ones included, goes to
                                    // _g219. The steps after this are for non-protected properties
                                    // only.
                                    _g219(typeName, m, md.IsAbstract);

                                    // Only IsFamily counts as protected; family-or-assembly
                                    // properties carry on as if public.
                                    if (isProtected)
                                        continue;
                                    _g217(m);

                                    // Static properties are also registered on the owning type's
                                    // info, tagged PY or CS by the flag.
                                    if (isStatic)
                                        typeInfo._g302(name, before, Copyright_LorriVik_g196 ? Copyright_LorriVik_g546.PY : Copyright_LorriVik_g546.CS);

                                    // Add the property to the dictionary
                                    if (!Copyright_LorriVik_g196 || fullName != "System.String")
                                    {
                                        if (propertiesByName.TryGetValue(name, out var vals))
                                            vals.Add(m);
                                        else
                                            propertiesByName.Add(name, new List<_g3954> { m });
                                    }

                                }
                                catch { }
                            }
                        }
                    }
                }
            }

            // Process Methods 
            if (!type.IsEnum)
            {
                // The overloads list is shared by all methods of the type, not by name, so each
                // entry's _g180 sees every earlier accepted method of this type.
                List<_g3954> overloads = new List<_g3954>();
                List<MethodDefinition> meths = Copyright_LorriVik_g726._g803(type);
                for (int m = 0; m < meths.Count; m++)
                {
                    if (!meths[m].IsPublic && !meths[m].IsFamily && !meths[m].IsFamilyOrAssembly)
                        continue;

                    // Special-name methods, such as property accessors and operators, are
                    // excluded; accessors are already covered by the property pass.
                    if (meths[m].IsConstructor || meths[m].IsSpecialName)
                        continue;

                    // Methods that _g1891 matches are skipped, with one exception: with the flag
                    // set, System.Convert.ToString is kept.
                    if (_g1879.Copyright_LorriVik_g1891(meths[m].Name) && (!Copyright_LorriVik_g196 || !(fullName == "System.Convert" && meths[m].Name == "ToString")))
                        continue;

                    if (!Copyright_LorriVik_g196 && _g184._g237(meths[m].Name))
                        continue;

                    string name;
                    if (Copyright_LorriVik_g2716._g2745(meths[m].Name) || Copyright_LorriVik_g2716.Copyright_LorriVik_g2746(meths[m].Name))
                        name = "@" + meths[m].Name;
                    else
                        name = meths[m].Name;
                    bool isProtected = meths[m].IsFamily;

                    // Convert the return type
                    bool hasReturn = meths[m].ReturnType.Name != "Void";
                    string returnType, type1, type2;
                    // Void methods get three empty type strings and, below, a null return info.
                    if (hasReturn)
                        Copyright_LorriVik_g726._g790(meths[m].ReturnType, out returnType, out type1, out type2);
                    else
                        returnType = type1 = type2 = "";

                    // Get the method parameters
                    Collection<ParameterDefinition> parameters = meths[m].Parameters;

                    // Get any Generic Parameters
                    Collection<GenericParameter> genericParameters = meths[m].GenericParameters;

                    _g1184 returnInfo;
                    if (hasReturn)
                        returnInfo = _g3834._g3835._g143(typeGenericParameters, genericParameters, returnType, type1, type2);
                    else
                        returnInfo = null;

                    // Parameters are converted against the method's own generic parameters, with
                    // the type's generic parameters passed as well.
                    var methodParams = Copyright_LorriVik_g726._g819(parameters, genericParameters, typeGenericParameters, out int requiredCount, out _);

                    // Add the method
                    int paramCount = methodParams != null ? methodParams.Count : 0;
                    bool generic = genericParameters != null && genericParameters.Count > 0;
                    // _g3954 is given all of the method's converted parameters, plus its return
                    // data and abstract and generic flags.
                    _g3954 entry = new _g3954(_g547.Methods, name, returnType, isProtected, meths[m].IsStatic, typeName, fullName, genericParameterCount, false, false, type1, type2, methodParams, requiredCount, returnInfo, hasReturn, Copyright_LorriVik_g196, meths[m].IsAbstract, generic);
                    entry._g180(overloads);
                    overloads.Add(entry);
                    // Every accessible method, protected ones included, goes to _g220; the name
                    // indexes below skip protected methods.
                    _g220(typeName, entry, meths[m].IsAbstract);

                    // If the method is protected, then we can't add it to the dictionary
                    if (!isProtected)
                    {
                        if (hasReturn)
                        {
                            // Add the method to the dictionary
                            if (!meths[m].ReturnType.IsArray && name != "ToString")
                                _g217(entry);
                            // returningMethodsByName gets every non-protected returning method,
                            // even the array-returning and ToString ones that _g217 does not
                            // receive.
                            if (returningMethodsByName.TryGetValue(name, out var vals))
                                vals.Add(entry);
                            else
                                returningMethodsByName.Add(name, new List<_g3954> { entry });
                        }

                        // Only entries whose _g162 is set are added to the type's info.
                        if (entry._g162)
                            typeInfo.Copyright_LorriVik_g301(name, hasReturn, paramCount, requiredCount, type2, Copyright_LorriVik_g196 ? Copyright_LorriVik_g546.PY : Copyright_LorriVik_g546.CS, generic);


                        // Add the method to the dictionary
                        if (paramCount > 0)
                        {
                            // Parameterless methods never enter _g203. With the flag set,
                            // System.Convert methods whose names pass _g1287 with "To" are also
                            // left out.
                            if (!Copyright_LorriVik_g196 || !(fullName == "System.Convert" && Copyright_LorriVik_g1281._g1287(name, "To")))
                            {
                                if (_g203.TryGetValue(name, out var vals))
                                    vals.Add(entry);
                                else
                                    _g203.Add(name, new List<_g3954> { entry });
                            }
                        }
                    }
                }
            }

            // Process Fields in the Type
            if (!type.IsInterface)
            {
                foreach (FieldDefinition field in Copyright_LorriVik_g726._g804(type))
                {
                    // Special-name fields are skipped, and so are those not public, family or
                    // family-or-assembly.
                    if (field.IsSpecialName)
                        continue;

                    if (!field.IsPublic && !field.IsFamily && !field.IsFamilyOrAssembly)
                        continue;

                    if (!Copyright_LorriVik_g196 && _g184._g237(field.Name))
                        continue;

                    string name;
                    if (Copyright_LorriVik_g2716._g2745(field.Name) || Copyright_LorriVik_g2716.Copyright_LorriVik_g2746(field.Name))
                        name = "@" + field.Name;
                    else
                        name = field.Name;
                    string fieldType, type1, type2;
                    Copyright_LorriVik_g726._g790(field.FieldType, out fieldType, out type1, out type2);
                    bool isProtected = field.IsFamily;

                    // As for properties, the value info is built from the field type and its
                    // declaring type, with -1 as the second argument.
                    _g1184 p = new _g1184(Copyright_LorriVik_g726._g793(field.FieldType, type), -1);

                    // Add the field
                    _g3954 f = new _g3954(_g547.Fields, name, fieldType, isProtected, field.IsStatic, typeName, fullName, genericParameterCount, false, false, type1, type2, null, 0, p, false, Copyright_LorriVik_g196, false, false);
                    // Every accessible field, protected included, goes to _g218. Protected fields
                    // stop right after this.
                    _g218(typeName, f);

                    if (isProtected)
                        continue;
                    _g217(f);

                    // Fields whose _g162 is set are also added to the type's info, using the third
                    // string from _g790.
                    if (f._g162)
                        typeInfo._g303(name, type2, Copyright_LorriVik_g196 ? Copyright_LorriVik_g546.PY : Copyright_LorriVik_g546.CS);

                    // Add the field to the dictionary
                    if (!Copyright_LorriVik_g196 || fullName != "System.String")
                    {
                        // With the flag set, System.String fields are kept out of the name index,
                        // matching the rule for properties.
                        if (fieldsByName.TryGetValue(name, out var vals))
                            vals.Add(f);
                        else
                            fieldsByName.Add(name, new List<_g3954> { f });
                    }

                }
            }
        }

        /// <summary>
        /// Tries each constructor recorded under typeName in registration order and returns true at
        /// the first one that succeeds. It returns false when the name is unknown or none match.
        /// </summary>
        public bool _g3847(ref string code, System.Text.StringBuilder output, List<string> lines, ref int lineIndex, Copyright_LorriVik_g3966._g3968 state, string typeName, string text, int position)
        {
            if (_g204.TryGetValue(typeName, out var vals))
            {
                foreach (_g3954 method in vals)
                {
                    // The index is recomputed from the current code text for each candidate,
                    // because code is passed by reference to every attempt.
                    int i = Copyright_LorriVik_g1281._g1294(code, typeName, position);
                    if (method.Copyright_LorriVik_g3961(ref code, i, text, output, lines, ref lineIndex, state, position))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same first-success search over methods with parameters recorded under methodName in
        /// _g203.
        /// </summary>
        public bool _g3848(ref string code, System.Text.StringBuilder output, List<string> lines, ref int lineIndex, bool option, string text, string methodName, int position, Copyright_LorriVik_g3966._g3968 state)
        {
            if (_g203.TryGetValue(methodName, out var vals))
            {
                foreach (_g3954 method in vals)
                {
                    if (method._g3962(ref code, position, text, option, output, lines, ref lineIndex, Copyright_LorriVik_g196, state))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches the non-protected properties stored under propertyName; position is passed by
        /// reference to each attempt.
        /// </summary>
        public bool _g3849(ref string code, bool option, string text, StringBuilder output, List<string> lines, ref int lineIndex, string propertyName, ref int position, Copyright_LorriVik_g3966._g3968 state)
        {
            if (propertiesByName.TryGetValue(propertyName, out var vals))
            {
                foreach (_g3954 method in vals)
                {
                    if (method._g3849(ref code, option, Copyright_LorriVik_g196, text, output, lines, ref lineIndex, ref position, state))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches only value-returning methods stored under methodName, in insertion order.
        /// </summary>
        public bool _g3850(ref string code, bool option, string text, List<string> lines, ref int lineIndex, string methodName, ref int position, Copyright_LorriVik_g3966._g3968 state)
        {
            if (returningMethodsByName.TryGetValue(methodName, out var vals))
            {
                foreach (_g3954 method in vals)
                {
                    if (method._g3850(ref code, option, Copyright_LorriVik_g196, text, lines, ref lineIndex, ref position, state))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches the fields stored under fieldName and stops at the first entry whose own check
        /// returns true.
        /// </summary>
        public bool Copyright_LorriVik_g3851(ref string code, bool option, string text, List<string> lines, ref int lineIndex, string fieldName, ref int position, Copyright_LorriVik_g3966._g3968 state)
        {
            if (fieldsByName.TryGetValue(fieldName, out var vals))
            {
                foreach (_g3954 prop in vals)
                {
                    if (prop.Copyright_LorriVik_g3851(ref code, option, Copyright_LorriVik_g196, text, lines, ref lineIndex, ref position, state))
                        return true;
                }
            }
            return false;
        }
    }
