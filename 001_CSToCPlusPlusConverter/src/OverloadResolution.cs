namespace CSharpToCPlusPlus;
internal sealed class MemberQualifier {
    /// <summary>
    /// Name of the enclosing type; it is combined with typeSuffix, and with namespacePrefix when
    /// that is non-empty, to build the qualified form of each member name.
    /// </summary>
    private readonly string typeName;
    /// <summary>
    /// Appended directly after typeName with no separator, so any generic or other decoration it
    /// holds becomes part of the qualifier text.
    /// </summary>
    private readonly string typeSuffix;
    /// <summary>
    /// An empty prefix adds nothing; otherwise it is joined to the type name with "::" for C++
    /// output and "." elsewhere.
    /// </summary>
    private readonly string namespacePrefix;
    /// <summary>
    /// When true, the C# and Visual Basic paths of both qualify and unqualify do nothing, including
    /// the nested-type pass; the other source languages do not read it.
    /// </summary>
    private readonly bool skipQualification;
    /// <summary>
    /// Nested type qualifiers are always handed this type's name and suffix, so their own
    /// references are qualified relative to the enclosing type.
    /// </summary>
    private readonly System.Collections.Generic.List<NestedTypeQualifier> nestedTypes = new System.Collections.Generic.List<NestedTypeQualifier>();
    private readonly System.Collections.Generic.List<string> memberNames = new System.Collections.Generic.List<string>();

    /// <summary>
    /// The lists are stored as given, not copied, so later changes by the caller show through here;
    /// either list may be null, which turns off that pass.
    /// </summary>
    public MemberQualifier(string typeName, string typeSuffix, System.Collections.Generic.List<NestedTypeQualifier> nestedTypes, System.Collections.Generic.List<string> memberNames, string namespacePrefix, bool skipQualification = false) {
        // Only a true value is stored, so the field keeps its default of false otherwise, which
        // gives the same result as assigning it directly.
        if (skipQualification) {
            this.skipQualification = skipQualification;
        }
        this.typeName = typeName;
        this.typeSuffix = typeSuffix;
        this.nestedTypes = nestedTypes;
        this.namespacePrefix = namespacePrefix;
        this.memberNames = memberNames;
    }

    /// <summary>
    /// Tests only for null: an empty list still reports true.
    /// </summary>
    public bool HasNestedTypes {
        get {
            return nestedTypes != null;
        }
    }

    public bool HasMemberNames {
        get {
            return memberNames != null;
        }
    }

    /// <summary>
    /// Rewrites every whole-word occurrence of each member name in code into its qualified form, in
    /// place through the ref parameter, then lets each nested type qualifier do the same; the
    /// forceQualification flag is only passed on to nested types.
    /// </summary>
    public void QualifyReferences(ref string code, bool forceQualification) {
        // C# and Visual Basic sources honour skipQualification and may emit C++ "::" separators;
        // every other source language takes the else branch, which always uses "." and ignores
        // skipQualification.
        if (App.SourceIsCSharp || App.SourceIsVisualBasic) {
            if (!skipQualification) {
                if (memberNames != null) {
                    for (int memberIndex = 0; memberIndex < memberNames.Count; memberIndex++) {
                        int position = -1;
                        // The search restarts after the last match, so with member "Count", type
                        // "List" and suffix "" the text "Count + Count" becomes "List::Count +
                        // List::Count" for C++ output.
                        while ((position = TextSearch.IndexOfWholeWord(code, memberNames[memberIndex], position + 1, true)) > -1) {
                            // Cancellation is polled once per match, so a long rewrite stops
                            // mid-way and leaves code partly qualified.
                            if (App.CancellationRequested) {
                                return;
                            }
                            if (App.TargetIsCpp) {
                                string qualifiedName = (namespacePrefix.Length > 0 ? namespacePrefix + "::" : "") + typeName + typeSuffix + "::" + memberNames[memberIndex];
                                // Occurrences that already have a qualifier in front of them are
                                // left alone, which keeps an earlier pass or user-written
                                // qualification from being doubled.
                                if (!CodeAnalysis.IsAlreadyQualified(code, position, memberNames[memberIndex], false)) {
                                    code = StringUtil.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName);
                                }
                            } else {
                                string qualifiedName = (namespacePrefix.Length > 0 ? namespacePrefix + "." : "") + typeName + typeSuffix + "." + memberNames[memberIndex];
                                if (!CodeAnalysis.IsAlreadyQualified(code, position, memberNames[memberIndex], false)) {
                                    int endIndex = position + memberNames[memberIndex].Length;
                                    // When the member name ends with '?' and the text right after
                                    // the match is '.', the '?' is dropped from the inserted name,
                                    // so the qualified name does not carry the '?' in front of the
                                    // member access that follows.
                                    if (StringUtil.EndsWith(qualifiedName, '?') && endIndex < code.Length && code[endIndex] == '.') {
                                        code = StringUtil.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName.TrimEnd(new char[]{'?'}));
                                    } else {
                                        code = StringUtil.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName);
                                    }
                                }
                            }
                            // Moves the search start forward by the type name, suffix and one
                            // separator character before the next search, so the search does not
                            // land on the member name just inserted at the end of the qualifier.
                            position += typeName.Length + typeSuffix.Length + 1;
                        }
                    }
                }
                // Nested types run after all member names of this type, and on the C# and Visual
                // Basic path the method returns right after them.
                if (nestedTypes != null) {
                    for (int nestedIndex = 0; nestedIndex < nestedTypes.Count; nestedIndex++) {
                        nestedTypes[nestedIndex].QualifyReferences(ref code, typeName, typeSuffix, forceQualification);
                    }
                    return;
                }
            }
        } else {
            // Same rewrite as the C# and Visual Basic path with "." separators, but
            // skipQualification is not consulted here.
            if (memberNames != null) {
                for (int memberIndex = 0; memberIndex < memberNames.Count; memberIndex++) {
                    int position = -1;
                    while ((position = TextSearch.IndexOfWholeWord(code, memberNames[memberIndex], position + 1, true)) > -1) {
                        if (App.CancellationRequested) {
                            return;
                        }
                        string qualifiedName = (namespacePrefix.Length > 0 ? namespacePrefix + "." : "") + typeName + typeSuffix + "." + memberNames[memberIndex];
                        if (!CodeAnalysis.IsAlreadyQualified(code, position, memberNames[memberIndex], false)) {
                            int endIndex = position + memberNames[memberIndex].Length;
                            if (StringUtil.EndsWith(qualifiedName, '?') && endIndex < code.Length && code[endIndex] == '.') {
                                code = StringUtil.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName.TrimEnd(new char[]{'?'}));
                            } else {
                                code = StringUtil.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName);
                            }
                        }
                        position += typeName.Length + typeSuffix.Length + 1;
                    }
                }
            }
            if (nestedTypes != null) {
                for (int nestedIndex = 0; nestedIndex < nestedTypes.Count; nestedIndex++) {
                    nestedTypes[nestedIndex].QualifyReferences(ref code, typeName, typeSuffix, forceQualification);
                }
            }
        }
    }

    /// <summary>
    /// Reverses QualifyReferences: finds each fully qualified member name and replaces it with the
    /// bare member name, again editing code through the ref parameter.
    /// </summary>
    public void UnqualifyReferences(ref string code) {
        // Every qualified name built below contains at least one '.', so code without a dot cannot
        // contain one and the method can return at once.
        if (code.IndexOf('.') == -1) {
            return;
        }
        if (App.SourceIsCSharp || App.SourceIsVisualBasic) {
            if (!skipQualification) {
                // Member names are only unqualified when the application-wide
                // RemoveRedundantQualifiers option is set; nested types are processed either way.
                if (App.RemoveRedundantQualifiers && memberNames != null) {
                    for (int memberIndex = 0; memberIndex < memberNames.Count; memberIndex++) {
                        string qualifiedName = (namespacePrefix.Length > 0 ? namespacePrefix + "." : "") + typeName + typeSuffix + "." + memberNames[memberIndex];
                        int position = -1;
                        // The search restarts one character after the match start; because the
                        // replacement is shorter than the qualified name, the next search cannot
                        // re-find the text just written.
                        while ((position = TextSearch.IndexOfWholeWord(code, qualifiedName, position + 1, true)) > -1) {
                            if (App.CancellationRequested) {
                                return;
                            }
                            // A match that is itself preceded by a further qualifier is skipped,
                            // so only occurrences where this exact qualified name starts the
                            // expression are shortened.
                            if (!CodeAnalysis.IsAlreadyQualified(code, position, qualifiedName, false)) {
                                int endIndex = position + qualifiedName.Length;
                                // Mirrors the '?' handling in QualifyReferences: a trailing '?' on
                                // the member name is removed when a '.' follows the match.
                                if (StringUtil.EndsWith(memberNames[memberIndex], '?') && endIndex < code.Length && code[endIndex] == '.') {
                                    code = StringUtil.ReplaceAt(code, position, qualifiedName.Length, memberNames[memberIndex].TrimEnd(new char[]{'?'}));
                                } else {
                                    code = StringUtil.ReplaceAt(code, position, qualifiedName.Length, memberNames[memberIndex]);
                                }
                            }
                        }
                    }
                }
                if (nestedTypes != null) {
                    for (int nestedIndex = 0; nestedIndex < nestedTypes.Count; nestedIndex++) {
                        nestedTypes[nestedIndex].UnqualifyReferences(ref code, typeName, typeSuffix);
                    }
                    return;
                }
            }
        } else if (App.SourceIsJava && nestedTypes != null) {
            for (int nestedIndex = 0; nestedIndex < nestedTypes.Count; nestedIndex++) {
                nestedTypes[nestedIndex].UnqualifyReferences(ref code, typeName, typeSuffix);
            }
        }
    }
}

internal static class OverloadResolution {
    /// <summary>
    /// Compares method with every method recorded for the current file and, for each same-named
    /// candidate whose accepted argument counts overlap, records which basic parameter types clash
    /// and flags both methods as overloaded.
    /// </summary>
    public static void MarkAmbiguousOverloads(MethodSignature method, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MethodSignature>> methodsByFile) {
        // Parameterless methods are never marked here, since they have no parameter types to tell
        // overloads apart by.
        if (method.Parameters != null && method.Parameters.Count > 0) {
            string fileKey = ConversionState.Instance.CurrentFileKey;
            System.Collections.Generic.List<MethodSignature> candidates;
            // Candidates come only from the list keyed by the current file key; if no list exists
            // for that key, nothing is marked.
            if (methodsByFile.TryGetValue(fileKey, out candidates)) {
                foreach (MethodSignature other in candidates) {
                    // The argument-count ranges must overlap: with method accepting 1 to 3
                    // arguments and other 2 to 2, 2 >= 1 and 2 <= 3, so both could match a
                    // two-argument call.
                    if (other.Parameters != null && other.Parameters.Count > 0 && other.MaxArgumentCount >= method.MinArgumentCount && other.MinArgumentCount <= method.MaxArgumentCount) {
                        // Visual Basic names compare case-insensitively; every other source
                        // language needs an exact match.
                        if (App.SourceIsVisualBasic && TextSearch.EqualsIgnoreCase(other.Name, method.Name) || !App.SourceIsVisualBasic && other.Name == method.Name) {
                            bool parametersDiffer = false;
                            // Positions are compared only up to the shorter parameter list; extra
                            // trailing parameters on either side never count as a difference.
                            for (int index = 0; index < method.Parameters.Count; index++) {
                                if (index == other.Parameters.Count) {
                                    break;
                                }
                                // A position differs when either the converted or the raw type
                                // name differs; if the list contains the method itself, every
                                // position matches and it is not marked.
                                if (method.Parameters[index].TypeName != other.Parameters[index].TypeName || method.Parameters[index].RawTypeName != other.Parameters[index].RawTypeName) {
                                    parametersDiffer = true;
                                    // Only differences in basic type are recorded, and they are
                                    // recorded on both sides so IsArgumentCompatible on either
                                    // method can see the rival overload's type at that position.
                                    if (method.Parameters[index].BasicType != other.Parameters[index].BasicType) {
                                        method.Parameters[index].ConflictingTypes.Add(other.Parameters[index].BasicType);
                                        other.Parameters[index].ConflictingTypes.Add(method.Parameters[index].BasicType);
                                    }
                                }
                            }
                            if (parametersDiffer) {
                                // For Visual Basic and Java both methods are marked with false;
                                // for other sources the flag passed says whether the return types
                                // differ.
                                if (App.SourceIsVisualBasic || App.SourceIsJava) {
                                    method.MarkOverloaded(false);
                                    other.MarkOverloaded(false);
                                } else {
                                    bool returnTypesDiffer = !(other.ReturnType == method.ReturnType);
                                    method.MarkOverloaded(returnTypesDiffer);
                                    other.MarkOverloaded(returnTypesDiffer);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Decides whether a single argument expression could bind to parameter, using the parameter's
    /// ConflictingTypes to refuse an implicit conversion when a rival overload would take the
    /// argument more directly.
    /// </summary>
    private static bool IsArgumentCompatible(string argument, ParameterSignature parameter) {
        // Empty argument text or an untyped parameter can never match.
        if (argument.Length == 0 || parameter.TypeName.Length == 0) {
            return false;
        }
        // A lambda is accepted for any delegate parameter without checking its signature.
        if (parameter.DelegateInfo != null && parameter.DelegateInfo.IsDelegate && TypeLibrary.Instance.IsLambdaExpression(argument)) {
            return true;
        }
        bool canDeclareInline = false;
        // The out and in prefixes may introduce an inline declaration such as "out int x", so
        // canDeclareInline is set for them; a ref prefix is only stripped.
        if (StringUtil.StartsWith(argument, "out ")) {
            canDeclareInline = true;
            argument = argument.Substring("out ".Length);
        } else if (StringUtil.StartsWith(argument, "ref ")) {
            argument = argument.Substring("ref ".Length);
        } else if (StringUtil.StartsWith(argument, "in ")) {
            canDeclareInline = true;
            argument = argument.Substring("in ".Length);
        }
        // A null literal matches any parameter in Visual Basic; elsewhere it is refused for
        // non-generic, non-array parameters whose basic type is Boolean, Char, IntPtr, UIntPtr,
        // Date or numeric, and accepted for everything else, including BasicType.None.
        if (argument == Keywords.NullLiteral) {
            if (App.SourceIsVisualBasic) {
                return true;
            }
            if (!parameter.IsGeneric && !parameter.IsArray && parameter.BasicType != BasicType.None) {
                if (parameter.BasicType == BasicType.Boolean) {
                    return false;
                }
                if (parameter.BasicType == BasicType.Char) {
                    return false;
                }
                if (parameter.BasicType == BasicType.IntPtr) {
                    return false;
                }
                if (parameter.BasicType == BasicType.UIntPtr) {
                    return false;
                }
                if (parameter.BasicType == BasicType.Date) {
                    return false;
                }
                if (CodeAnalysis.IsNumericType(parameter.BasicType)) {
                    return false;
                }
            }
            return true;
        }
        string typeName, genericArguments, arraySuffix;
        BasicType argumentType, parameterType;
        // For an inline declaration the type is taken from the text before the declared name: "out
        // int x" gives "int", while "out var x" is accepted at once because its type is inferred.
        if (canDeclareInline && !Declarations.IsIdentifierOnly(argument)) {
            string declaredName = Declarations.GetDeclaredVariableName(argument, -1);
            if (declaredName.Length > 0) {
                int namePosition = StringUtil.IndexOfWord(argument, declaredName);
                string declaredType = argument.Substring(0, namePosition).Trim();
                if (declaredType == "var") {
                    return true;
                }
                TypeNames.SplitType(declaredType, out typeName, out genericArguments, out arraySuffix);
            } else {
                return false;
            }
        } else {
            // Otherwise the argument's type is parsed from the expression itself; if no type name
            // comes out, only an Object parameter can take it.
            CodeAnalysis.ParseType(argument, out typeName, out genericArguments, out arraySuffix, false, false);
            if (typeName.Length == 0) {
                if (parameter.BasicType == BasicType.Object) {
                    return true;
                }
                return false;
            }
        }
        // Array shape must agree, except that a parameter flagged AcceptsAnyArray also takes a
        // non-array argument.
        if (arraySuffix.Length == 0 && parameter.IsArray && !parameter.AcceptsAnyArray) {
            return false;
        }
        if (arraySuffix.Length > 0 && !parameter.IsArray) {
            return false;
        }
        // A non-generic argument fits a generic parameter only as the underlying type of a
        // nullable: argument "int" against a nullable parameter whose first generic argument is
        // "int" is accepted, for C#, Visual Basic, Python and C++ sources only.
        if (genericArguments.Length == 0 && parameter.IsGeneric) {
            if (App.SourceIsCSharp || App.SourceIsVisualBasic || App.SourceIsPython || App.SourceIsCpp) {
                if (CodeAnalysis.IsNullableTypeName(parameter.TypeName) && GenericArguments.GetArgument(parameter.GenericArguments, 0) == typeName) {
                    return true;
                }
            }
            return false;
        }
        // The reverse also holds for any source language: a nullable argument whose first generic
        // argument equals the parameter's type name is accepted.
        if (genericArguments.Length > 0 && !parameter.IsGeneric) {
            if (CodeAnalysis.IsNullableTypeName(typeName) && GenericArguments.GetArgument(genericArguments, 0) == parameter.TypeName) {
                return true;
            }
            return false;
        }
        argumentType = CodeAnalysis.GetBasicType(typeName);
        // When the parameter has no raw type name its stored BasicType is used; otherwise the
        // basic type is worked out again from its converted type name.
        if (parameter.RawTypeName.Length == 0) {
            parameterType = parameter.BasicType;
        } else {
            parameterType = CodeAnalysis.GetBasicType(parameter.TypeName);
        }
        if (argumentType != BasicType.None && parameterType != BasicType.None) {
            if (argumentType == parameterType) {
                return true;
            }
            bool parameterIsInteger;
            if (parameter.RawTypeName.Length == 0) {
                parameterIsInteger = CodeAnalysis.IsIntegerType(parameter.BasicType);
            } else {
                parameterIsInteger = CodeAnalysis.IsIntegerType(parameterType);
            }
            // Integer parameters take narrower integers through IsPreferredWidening; a char
            // argument, outside Visual Basic, is treated as an unsigned short, provided no
            // overload offers char itself at this position.
            if (parameterIsInteger) {
                if (CodeAnalysis.IsIntegerType(argumentType)) {
                    return IsPreferredWidening(argumentType, parameterType, parameter.ConflictingTypes);
                }
                if (!App.SourceIsVisualBasic && argumentType == BasicType.Char && !ContainsType(BasicType.Char, parameter.ConflictingTypes) && IsPreferredWidening(BasicType.UnsignedShort, parameterType, parameter.ConflictingTypes)) {
                    return true;
                }
            } else if (parameterType == BasicType.Float) {
                if (CodeAnalysis.IsIntegerType(argumentType)) {
                    if (!HasWiderIntegerType(argumentType, parameter.ConflictingTypes)) {
                        return true;
                    }
                } else if (!App.SourceIsVisualBasic && argumentType == BasicType.Char && !ContainsType(BasicType.Char, parameter.ConflictingTypes) && !ContainsCharCompatibleInteger(parameter.ConflictingTypes)) {
                    return true;
                }
            } else if (parameterType == BasicType.Double) {
                if (CodeAnalysis.IsIntegerType(argumentType)) {
                    if (!HasWiderIntegerType(argumentType, parameter.ConflictingTypes) && !ContainsType(BasicType.Float, parameter.ConflictingTypes)) {
                        return true;
                    }
                } else if (argumentType == BasicType.Float) {
                    if (!ContainsType(BasicType.Float, parameter.ConflictingTypes)) {
                        return true;
                    }
                } else if (!App.SourceIsVisualBasic && argumentType == BasicType.Char && !ContainsType(BasicType.Char, parameter.ConflictingTypes) && !ContainsCharCompatibleInteger(parameter.ConflictingTypes) && !ContainsType(BasicType.Float, parameter.ConflictingTypes)) {
                    return true;
                }
            } else if (parameterType == BasicType.Object) {
                if (CodeAnalysis.IsIntegerType(argumentType)) {
                    if (!HasWiderIntegerType(argumentType, parameter.ConflictingTypes) && !ContainsType(BasicType.Float, parameter.ConflictingTypes) && !ContainsType(BasicType.Double, parameter.ConflictingTypes)) {
                        return true;
                    }
                } else if (argumentType == BasicType.Float) {
                    if (!ContainsType(BasicType.Float, parameter.ConflictingTypes) && !ContainsType(BasicType.Double, parameter.ConflictingTypes)) {
                        return true;
                    }
                } else if (argumentType == BasicType.Double) {
                    if (!ContainsType(BasicType.Double, parameter.ConflictingTypes)) {
                        return true;
                    }
                } else if (!App.SourceIsVisualBasic && argumentType == BasicType.Char) {
                    if (!ContainsType(BasicType.Char, parameter.ConflictingTypes) && !ContainsCharCompatibleInteger(parameter.ConflictingTypes) && !ContainsType(BasicType.Float, parameter.ConflictingTypes) && !ContainsType(BasicType.Double, parameter.ConflictingTypes)) {
                        return true;
                    }
                } else if (!ContainsType(argumentType, parameter.ConflictingTypes)) {
                    return true;
                }
            }
        } else if (argumentType == BasicType.None) {
            if (parameterType == BasicType.Object) {
                return true;
            }
            if (parameterType == BasicType.None) {
                // Names compare textually first: equal names match, and when lengths differ the
                // shorter may match the longer as a qualified name or as the unqualified last part
                // of a dotted name.
                if (typeName.Length == parameter.TypeName.Length) {
                    if (typeName == parameter.TypeName) {
                        return true;
                    }
                } else if (typeName.Length < parameter.TypeName.Length) {
                    if (CodeAnalysis.MatchesQualifiedName(typeName, parameter.TypeName)) {
                        return true;
                    }
                    if (parameter.TypeName.IndexOf('.') > -1 && TypeNames.GetUnqualifiedName(parameter.TypeName) == typeName) {
                        return true;
                    }
                } else if (typeName.Length > parameter.TypeName.Length) {
                    if (CodeAnalysis.MatchesQualifiedName(parameter.TypeName, typeName)) {
                        return true;
                    }
                    if (typeName.IndexOf('.') > -1 && TypeNames.GetUnqualifiedName(typeName) == parameter.TypeName) {
                        return true;
                    }
                }
                // Generic arity comes from counting the generic arguments, so "List<int>" and
                // "List" resolve as different types.
                int argumentArity = genericArguments.Length > 0 ? GenericArguments.Count(genericArguments) : 0;
                int parameterArity = parameter.GenericArguments.Length > 0 ? GenericArguments.Count(parameter.GenericArguments) : 0;
                bool foundAsClass;
                // User types are looked up in the class registry, as a class first and then as an
                // interface.
                ClassInfo argumentClass = ClassRegistry.Instance.FindClass(typeName, argumentArity);
                if (argumentClass == null) {
                    foundAsClass = false;
                    argumentClass = ClassRegistry.Instance.FindInterface(typeName, argumentArity);
                } else {
                    foundAsClass = true;
                }
                LibraryType argumentLibraryType;
                if (argumentClass != null) {
                    ClassInfo parameterClass = ClassRegistry.Instance.FindClass(parameter.TypeName, parameterArity);
                    // When the argument resolved to a class, the parameter is looked up only as a
                    // class; interface lookup for the parameter happens only when the argument is
                    // itself an interface.
                    if (parameterClass == null && !foundAsClass) {
                        parameterClass = ClassRegistry.Instance.FindInterface(parameter.TypeName, parameterArity);
                    }
                    if (parameterClass != null) {
                        // A match needs the same type, the direct base class, or a directly listed
                        // interface; deeper ancestors are not followed, and a user argument type
                        // found in the registry never falls through to the library lookup.
                        if (argumentClass.Id == parameterClass.Id) {
                            return true;
                        }
                        if (argumentClass.BaseClass != null && argumentClass.BaseClass.Id == parameterClass.Id) {
                            return true;
                        }
                        if (argumentClass.Interfaces != null) {
                            foreach (InterfaceReference implemented in argumentClass.Interfaces) {
                                if (implemented.Id == parameterClass.Id) {
                                    return true;
                                }
                            }
                        }
                    }
                    return false;
                }
                // Types not in the registry are looked up in the type library, compared by id
                // against a library parameter type in the same one-level way.
                argumentLibraryType = TypeLibrary.Instance.FindType(typeName, argumentArity);
                if (argumentLibraryType != null) {
                    LibraryType parameterLibraryType = TypeLibrary.Instance.FindType(parameter.TypeName, parameterArity);
                    ClassInfo parameterClass;
                    if (parameterLibraryType != null) {
                        if (argumentLibraryType.Id == parameterLibraryType.Id) {
                            return true;
                        }
                        if (argumentLibraryType.BaseType != null && argumentLibraryType.BaseType.TypeId == parameterLibraryType.Id) {
                            return true;
                        }
                        if (argumentLibraryType.Interfaces != null) {
                            foreach (LibraryTypeReference implemented in argumentLibraryType.Interfaces) {
                                if (implemented.TypeId == parameterLibraryType.Id) {
                                    return true;
                                }
                            }
                        }
                        return false;
                    }
                    // A library argument can still match a user-defined parameter type when its
                    // base type or one of its interfaces carries that class's id.
                    parameterClass = ClassRegistry.Instance.FindClass(parameter.TypeName, parameterArity);
                    if (parameterClass == null) {
                        parameterClass = ClassRegistry.Instance.FindInterface(parameter.TypeName, parameterArity);
                    }
                    if (parameterClass != null) {
                        if (argumentLibraryType.BaseType != null && argumentLibraryType.BaseType.TypeId == parameterClass.Id) {
                            return true;
                        }
                        if (argumentLibraryType.Interfaces != null) {
                            foreach (LibraryTypeReference implemented in argumentLibraryType.Interfaces) {
                                if (implemented.TypeId == parameterClass.Id) {
                                    return true;
                                }
                            }
                        }
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reports whether type appears among the conflicting types; a null set counts as empty.
    /// </summary>
    private static bool ContainsType(BasicType type, System.Collections.Generic.HashSet<BasicType> conflictingTypes) {
        if (conflictingTypes != null) {
            foreach (BasicType conflicting in conflictingTypes) {
                if (conflicting == type) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when a rival overload offers an integer type from unsigned short up to unsigned long,
    /// which the char rules above treat as taking a char ahead of a floating or object parameter.
    /// </summary>
    private static bool ContainsCharCompatibleInteger(System.Collections.Generic.HashSet<BasicType> conflictingTypes) {
        if (conflictingTypes != null) {
            foreach (BasicType conflicting in conflictingTypes) {
                if (conflicting == BasicType.UnsignedShort || conflicting == BasicType.Int || conflicting == BasicType.UnsignedInt || conflicting == BasicType.Long || conflicting == BasicType.UnsignedLong) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when some rival overload's integer type can hold type, meaning an integer argument is
    /// better served by that overload than by a floating-point or object parameter.
    /// </summary>
    private static bool HasWiderIntegerType(BasicType type, System.Collections.Generic.HashSet<BasicType> conflictingTypes) {
        if (conflictingTypes != null) {
            foreach (BasicType conflicting in conflictingTypes) {
                if (CodeAnalysis.IsIntegerType(conflicting) && CodeAnalysis.FitsInto(type, conflicting)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Accepts an integer argument for an integer parameter only if it fits and no rival integer
    /// type sits between them: argument short, parameter long and conflicting int give
    /// GetWiderType(int, long) == long and short fits into int, so this returns false and the int
    /// overload is left to take it.
    /// </summary>
    private static bool IsPreferredWidening(BasicType argumentType, BasicType parameterType, System.Collections.Generic.HashSet<BasicType> conflictingTypes) {
        if (CodeAnalysis.FitsInto(argumentType, parameterType)) {
            if (conflictingTypes != null) {
                foreach (BasicType conflicting in conflictingTypes) {
                    if (CodeAnalysis.IsIntegerType(conflicting) && CodeAnalysis.GetWiderType(conflicting, parameterType) == parameterType && CodeAnalysis.FitsInto(argumentType, conflicting)) {
                        return false;
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports true when the call's arguments cannot bind to method: wrong count, or any non-empty
    /// argument that IsArgumentCompatible rejects against the parameter at the same index.
    /// </summary>
    public static bool IsArgumentListMismatch(string[] arguments, int fixedParameterCount, CallableSignature method, System.Collections.Generic.List<ParameterSignature> parameters) {
        int argumentCount = arguments.Length;
        // With a parameter array only the minimum count applies, since any number of extra
        // arguments may follow.
        if (method.HasParamArray) {
            if (argumentCount < method.MinArgumentCount) {
                return true;
            }
        } else {
            if (argumentCount > method.MaxArgumentCount) {
                return true;
            }
            if (argumentCount < method.MinArgumentCount) {
                return true;
            }
        }
        for (int index = 0; index < argumentCount; index++) {
            // Arguments from fixedParameterCount onward belong to the parameter array and are not
            // type-checked.
            if (method.HasParamArray && index >= fixedParameterCount) {
                break;
            }
            string argument = arguments[index].Trim();
            // Argument text that is empty after trimming is not checked and never causes a
            // mismatch.
            if (argument.Length > 0) {
                if (!IsArgumentCompatible(argument, parameters[index])) {
                    return true;
                }
            }
        }
        return false;
    }
}
