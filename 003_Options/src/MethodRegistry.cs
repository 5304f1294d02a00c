/*
 * Records methods as they are found and later rewrites the code that calls them. The Add methods
 * fill shared lookup tables: plain methods go only into Methods, while extension, generated and
 * temporary extension methods are keyed by a class target string and, when public, by name. Each
 * Process method first resolves a class key from className and CurrentFile.Instance, using
 * namespace plus ".Globals" for code outside a class. It then hands the code string, by ref, to
 * every registered method under that key or name. Registration must come before processing,
 * because most Process methods return at once while their table is empty. The single Instance is
 * shared by every caller, and Reset returns it to empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A private constructor plus the static Instance field make this a single shared registry for
/// callers of this code.
/// </summary>
internal sealed class MethodRegistry : SymbolRegistryBase {

    /// <summary>
    /// A stack of method lists: PushMethodList adds a fresh empty list and PopMethodList removes
    /// the top one. Only the top list is visible, through CurrentMethodList.
    /// </summary>
    private Stack<List<RegisteredMethod>> methodListStack = new Stack<List<RegisteredMethod>>();
    /// <summary>
    /// Names passed to RecordName accumulate here in call order, duplicates included, until Reset
    /// clears them.
    /// </summary>
    private List<string> recordedNames = new List<string>();

    private MethodRegistry() {
    }

    /// <summary>
    /// Returns null when no list has been pushed.
    /// </summary>
    public List<RegisteredMethod> CurrentMethodList {
        get {
            // Stack.Peek throws on an empty stack, so the count is checked before peeking and null
            // is returned instead.
            if (methodListStack.Count > 0) {
                return methodListStack.Peek();
            }
            return null;
        }
    }

    /// <summary>
    /// Creates a new non-extension method.
    /// </summary>
    public RegisteredMethod AddMethod(string name, string className, int depth, bool isPrivate, bool isShared, MemberType memberType, bool appendsToBuilder, string classIdentifier, string xmlComments, bool keepAsIs, bool baseCall) {

        // Registers an ordinary method. Its trailing comment, conflict check and converted
        // identifier feed the new RegisteredMethod, which goes only into Methods.
        string trailingComments = IdentifierComments.GetMethodComment(name, keepAsIs);

        MethodConflictType methodConflictType;
        bool userKeptAs;
        // The checker reports the kind of conflict, if any, and whether the user kept the name as
        // it is. In that second case the trailing comment is dropped, so the naming step sees an
        // empty comment.
        MethodConflictChecker.CheckMethod(name, trailingComments, out methodConflictType, out userKeptAs);

        if (userKeptAs) {
            trailingComments = "";
        }

        // The last argument is true for any conflict type other than None, not only for the two
        // types that ReportConflict turns into warnings.
        string convertedIdentifier = Options.Naming.GetMethodIdentifier(name, trailingComments, methodConflictType != MethodConflictType.None);

        if (methodConflictType != MethodConflictType.None) {
            ReportConflict(name, methodConflictType);
        }

        MethodBodyReplacements methodBodyReplacements = new MethodBodyReplacements(className,
            classIdentifier);

        // The second argument is false here, where the extension and generated paths pass true.
        // The two class strings are empty here, where those paths pass the shared class name and
        // its target key.
        RegisteredMethod newMethod = new RegisteredMethod(name, false, "", "", isPrivate, false, className, isShared,
            false, false, memberType, depth, appendsToBuilder, classIdentifier, xmlComments, keepAsIs, methodBodyReplacements, baseCall, methodConflictType, convertedIdentifier);

        // When the name already has a parent method, MethodListHelper reorders Methods before the
        // new entry is appended, so the new method still ends up last.
        if (HasParentMethod(name)) {
            MethodListHelper.MoveToFront(name, Methods);
        }

        // Unlike the other Add methods, this one touches neither MethodsByName nor
        // ExtensionMethodsByClass. The entry is reached by ProcessAllMethods, which walks Methods.
        Methods.Add(newMethod);
        return newMethod;
    }

    /// <summary>
    /// Creates a new extension method.
    /// </summary>
    public RegisteredMethod AddExtensionMethod(string name, bool isPrivate, bool isProtected, string className, string classIdentifier, bool isShared, bool inModule, bool isVariadic, MemberType memberType, bool singleParam, string memberIdentifier,
        string targetString, int indent, bool keepAsIs, bool isRef,
        bool recursive, MethodBodyReplacements replacements = null) {

        // For extension methods the comment also depends on privacy, and the conflict check also
        // uses the class name.
        string trailingComments = IdentifierComments.GetExtensionMethodComment(name, keepAsIs, isPrivate);

        MethodConflictType methodConflictType;
        bool userKeptAs;
        MethodConflictChecker.CheckExtensionMethod(name, trailingComments, isPrivate, className, out methodConflictType, out userKeptAs);

        if (userKeptAs) {
            trailingComments = "";
        }

        // Picks the shared class name and the key used in ExtensionMethodsByClass. Recursive: both
        // are className. Empty className in namespace "Ns": the name is "Globals" and the key is
        // "Ns.Globals". Otherwise: the name is className but the key is
        // CurrentFile.Instance.ClassFullName.
        string recursiveSharedClassName;
        string recursiveSharedClassIdentifierTargetString;
        if (recursive) {
            recursiveSharedClassName = className;
            recursiveSharedClassIdentifierTargetString = recursiveSharedClassName;
        } else if (className.Length == 0) {
            recursiveSharedClassName = "Globals";
            if (CurrentFile.Instance.NamespaceName.Length > 0) {
                recursiveSharedClassIdentifierTargetString = CurrentFile.Instance.NamespaceName + "." + recursiveSharedClassName;
            } else {
                recursiveSharedClassIdentifierTargetString = recursiveSharedClassName;
            }
            // A method declared outside any class is forced to shared, whatever the caller passed.
            isShared = true;
        } else {
            recursiveSharedClassName = className;
            recursiveSharedClassIdentifierTargetString = CurrentFile.Instance.ClassFullName;
        }

        string convertedIdentifier = Options.Naming.GetExtensionMethodIdentifier(name, trailingComments, isPrivate, methodConflictType != MethodConflictType.None);

        MethodBodyReplacements methodBodyReplacements;

        // Caller-supplied replacements are used as given. Otherwise they are built from
        // classIdentifier and memberIdentifier.
        if (replacements == null) {
            methodBodyReplacements = new MethodBodyReplacements(classIdentifier, memberIdentifier);
        } else {
            methodBodyReplacements = replacements;
        }

        // Depth is fixed at 0 for extension methods, while AddMethod passes the caller's depth.
        RegisteredMethod newMethod = new RegisteredMethod(name, true, recursiveSharedClassName, recursiveSharedClassIdentifierTargetString, isPrivate, isProtected,
            classIdentifier, isShared, inModule, isVariadic, memberType, 0, singleParam, memberIdentifier, targetString, keepAsIs, methodBodyReplacements,
            isRef, methodConflictType, convertedIdentifier);

        // Recursive methods are left out of the class-keyed table, so ProcessSharedMethodCalls and
        // ProcessParentClassMethodCalls never reach them. They can still be found by name below.
        if (!recursive) {
            if (!ExtensionMethodsByClass.ContainsKey(recursiveSharedClassIdentifierTargetString)) {
                ExtensionMethodsByClass.Add(recursiveSharedClassIdentifierTargetString, new List<RegisteredMethod>());
            }
            ExtensionMethodsByClass[recursiveSharedClassIdentifierTargetString].Add(newMethod);
        }

        // Only methods that are neither private nor protected are indexed by name, so the
        // qualified-identifier pass can only match public ones.
        if (!isPrivate && !isProtected) {

            // Methods with the same name from different classes share one list here. The list
            // keeps them in registration order.
            if (MethodsByName.TryGetValue(name, out var methodList)) {
                methodList.Add(newMethod);
            } else {
                MethodsByName.Add(name, new List<RegisteredMethod>() { newMethod });
            }
        }

        // The ThisMarker name is not added as a member of the globals class. GlobalsClass can be
        // null, in which case no member is added at all.
        if (name != Keywords.ThisMarker) {

            ClassSymbol parentSym = GlobalsClass;

            if (parentSym != null) {
                parentSym.AddMember(name, classIdentifier, indent);
            }
        }

        return newMethod;
    }

    /// <summary>
    /// Registers a method the program generated itself. An empty name is ignored. The class is
    /// found by its full name, and the method is stored under that full name without going through
    /// CurrentFile.
    /// </summary>
    public void AddGeneratedMethod(string name, string className, string classFullName) {

        if (name.Length == 0) {
            return;
        }

        string trailingComments;
        // The comment produced here is passed as the last constructor argument, the slot the other
        // Add methods fill with the converted identifier.
        IdentifierComments.GetGeneratedMethodComment(name, out trailingComments);

        ClassSymbol parentSym = FindClass(classFullName, 0);

        if (parentSym != null) {
            // The name is registered on the class only when FindClass finds it. The method itself
            // is indexed below either way.
            parentSym.RegisterName(name, false, NameOrigin.UserCode);
        }

        // Generated methods are fixed as non-private, shared, keep-as-is, with MemberType.EnumType
        // and no conflict, and they use default body replacements.
        RegisteredMethod generatedMethod = new RegisteredMethod(name, true, className, classFullName, false, false, classFullName, true, false, false,
            MemberType.EnumType, 0, false, "", "", true, new MethodBodyReplacements(), false, MethodConflictType.None, trailingComments);

        if (!ExtensionMethodsByClass.ContainsKey(classFullName)) {
            ExtensionMethodsByClass.Add(classFullName, new List<RegisteredMethod>());
        }

        ExtensionMethodsByClass[classFullName].Add(generatedMethod);

        // No privacy test is needed here, since generated methods are always created non-private,
        // so each one is indexed by name.
        if (MethodsByName.TryGetValue(name, out var methodList)) {
            methodList.Add(generatedMethod);
        } else {
            MethodsByName.Add(name, new List<RegisteredMethod>() { generatedMethod });
        }
    }

    /// <summary>
    /// Creates a new temporary extension method to be used when we're not sure if a method of this name
    /// exists on the object in question.
    /// </summary>
    public void AddTempExtensionMethod(string name, string className, bool isPrivate, bool isProtected, bool isShared,
        int paramIndex, int paramCount, List<MethodParameter> parameters, bool isVariadic, string memberIdentifier, string targetString, string leadingWhiteSpace,
        bool singleParam, bool keepAsIs, bool isRef, bool semicolonAfterParentheses, MemberType memberType,
        bool hasXmlComments, bool recursive, MethodBodyReplacements replacements, string macroName, bool onStaticType,
        bool exactParamList, bool optionalParams) {

        // A method named like its class is treated as a recursive wrapper. If it is also shared,
        // nothing is registered: for example, name "Foo" in class "Foo" with isShared true returns
        // at once.
        bool sharedToRecursive = (name == className);

        if (sharedToRecursive && isShared) {
            return;
        }

        // A null test is considered only for methods that are not private, not recursive wrappers
        // and not on a static type. Protected methods can still get one if the checker agrees.
        bool needsNullTest = (!isPrivate && !sharedToRecursive && !onStaticType && MethodConflictChecker.NeedsNullTest(name, parameters, optionalParams));

        MethodConflictType methodConflictType;
        string convertedIdentifier;

        // Keep-as-is names and recursive wrappers skip the conflict check entirely, leaving no
        // comment and MethodConflictType.None.
        if (keepAsIs || sharedToRecursive) {
            convertedIdentifier = "";
            methodConflictType = MethodConflictType.None;
        } else {

            // convertedIdentifier holds the temp method comment at this point. It later becomes
            // the comment argument of GetTempMethodIdentifier.
            convertedIdentifier = IdentifierComments.GetTempMethodComment(name);

            MethodConflictChecker.CheckTempMethod(name, convertedIdentifier,
                isPrivate, needsNullTest, onStaticType, parameters, className, out methodConflictType,
                out bool userKeptAs);

            if (userKeptAs) {
                convertedIdentifier = "";
            }
        }

        // Same three-way choice of shared class name and target key as in AddExtensionMethod,
        // including forcing methods outside a class to shared.
        string recursiveSharedClassName;
        string recursiveSharedClassIdentifierTargetString;
        if (recursive) {
            recursiveSharedClassName = className;
            recursiveSharedClassIdentifierTargetString = recursiveSharedClassName;
        } else if (className.Length == 0) {
            recursiveSharedClassName = "Globals";
            if (CurrentFile.Instance.NamespaceName.Length > 0) {
                recursiveSharedClassIdentifierTargetString = CurrentFile.Instance.NamespaceName + "." + recursiveSharedClassName;
            } else {
                recursiveSharedClassIdentifierTargetString = recursiveSharedClassName;
            }
            isShared = true;
        } else {
            recursiveSharedClassName = className;
            recursiveSharedClassIdentifierTargetString = CurrentFile.Instance.ClassFullName;
        }

        string extensionMethodIdentifier = Options.Naming.GetTempMethodIdentifier(name, convertedIdentifier,
            methodConflictType != MethodConflictType.None);

        MethodBodyReplacements methodBodyReplacements;
        if (replacements == null) {
            // Default replacements here are built from memberIdentifier and targetString, a
            // different pair from the extension path.
            methodBodyReplacements = new MethodBodyReplacements(memberIdentifier, targetString);
        } else {
            methodBodyReplacements = replacements;
        }

        TempExtensionMethod newTempMethod = new TempExtensionMethod(name,
            recursiveSharedClassName, recursiveSharedClassIdentifierTargetString, isPrivate, isProtected, isShared, paramIndex,
            paramCount, parameters, isVariadic, memberIdentifier, targetString, leadingWhiteSpace, singleParam, keepAsIs, isRef, semicolonAfterParentheses,
            memberType, methodBodyReplacements, hasXmlComments, methodConflictType, extensionMethodIdentifier, needsNullTest,
            onStaticType, exactParamList);


        if (!recursive) {

            // TempMethodHelper.Register receives the table before the new method is appended to
            // the list under its own key.
            TempMethodHelper.Register(newTempMethod, TempMethodsByClass);

            if (!TempMethodsByClass.ContainsKey(recursiveSharedClassIdentifierTargetString)) {
                TempMethodsByClass.Add(recursiveSharedClassIdentifierTargetString, new List<TempExtensionMethod>());
            }

            TempMethodsByClass[recursiveSharedClassIdentifierTargetString].Add(newTempMethod);
        }

        // Public temp methods are also indexed by name. Inside a macro, a second
        // TempExtensionMethod named after the macro is built from the same argument values. That
        // copy is indexed by the macro name instead of the method name.
        if (!isPrivate && !isProtected) {

            if (macroName.Length > 0) {

                /* a method inside a macro is kept as a separate copy under the macro's name. */

                TempExtensionMethod newMacroInstantiationTempMethod = new TempExtensionMethod(macroName,
                    recursiveSharedClassName, recursiveSharedClassIdentifierTargetString, isPrivate, isProtected, isShared, paramIndex,
                    paramCount, parameters, isVariadic, memberIdentifier, targetString, leadingWhiteSpace, singleParam, keepAsIs, isRef, semicolonAfterParentheses,
                    memberType, methodBodyReplacements, hasXmlComments, methodConflictType,
                    extensionMethodIdentifier, needsNullTest, onStaticType, exactParamList);

                // The macro copy is added to the class list even when recursive is true, unlike
                // the original at 241. A non-recursive macro method therefore appears twice in
                // that class list.
                if (!TempMethodsByClass.ContainsKey(recursiveSharedClassIdentifierTargetString)) {
                    TempMethodsByClass.Add(recursiveSharedClassIdentifierTargetString, new List<TempExtensionMethod>());
                }

                TempMethodsByClass[recursiveSharedClassIdentifierTargetString].Add(newMacroInstantiationTempMethod);

                if (TempMethodsByName.TryGetValue(macroName, out List<TempExtensionMethod> methodList)) {
                    methodList.Add(newMacroInstantiationTempMethod);
                } else {
                    TempMethodsByName.Add(macroName, new List<TempExtensionMethod>() { newMacroInstantiationTempMethod });
                }
            } else {
                if (TempMethodsByName.TryGetValue(name, out List<TempExtensionMethod> methodList)) {
                    methodList.Add(newTempMethod);
                } else {
                    TempMethodsByName.Add(name, new List<TempExtensionMethod>() { newTempMethod });
                }
            }
        }
    }

    /// <summary>
    /// Hands the code to every temp method registered for the current class key. With useClassName
    /// the key is className itself, so "Bar" gives "Bar"; otherwise the key is
    /// CurrentFile.Instance.ClassFullName.
    /// </summary>
    public void ProcessSharedCalls(ref string code, string className, bool useClassName,
        Dictionary<string, int> identifierCounts, StringBuilder output, List<string> warnings, ref int position,
        bool firstPass, Dictionary<string, List<int>> insertPositions, bool restricted, PreProcessor.Pass pass) {

        if (TempMethodsByClass.Count == 0) {
            return;
        }

        string memberIdentifierTargetString;
        string recursiveSharedClassName;

        if (className.Length == 0) {

            if (CurrentFile.Instance.NamespaceName.Length > 0) {
                memberIdentifierTargetString = CurrentFile.Instance.NamespaceName + ".Globals";
            } else {
                memberIdentifierTargetString = "Globals";
            }

            recursiveSharedClassName = "Globals";
        } else {

            if (useClassName) {
                memberIdentifierTargetString = className;
            } else {
                memberIdentifierTargetString = CurrentFile.Instance.ClassFullName;
            }

            recursiveSharedClassName = className;
        }

        // Every temp method in the list is called and none can stop the loop, unlike the
        // break-on-success loops in ProcessCallsAndReferences.
        if (TempMethodsByClass.TryGetValue(memberIdentifierTargetString, out var tempSharedExtMethods)) {
            foreach (TempExtensionMethod tempMethod in tempSharedExtMethods) {
                tempMethod.ProcessSharedCalls(ref code, recursiveSharedClassName, identifierCounts, output, warnings, ref position,
                    firstPass, insertPositions, restricted, pass);
            }
        }
    }

    /// <summary>
    /// Passes calls to temp methods registered for the enclosing class. This runs only when both
    /// the full class name and the source class name contain a dot.
    /// </summary>
    public void ProcessParentClassCalls(ref string code, string className, Dictionary<string, int> identifierCounts,
        StringBuilder output, List<string> warnings, ref int position, bool firstPass,
        Dictionary<string, List<int>> insertPositions, bool restricted, PreProcessor.Pass pass) {

        if (TempMethodsByClass.Count == 0) {
            return;
        }

        if (className.Length == 0) {
            return;
        }

        string classFullName = CurrentFile.Instance.ClassFullName;

        if (classFullName.IndexOf('.') > -1 && CurrentFile.Instance.SourceClassName.IndexOf('.') > -1) {

            int lastDotIndex = classFullName.LastIndexOf('.');

            // The parent key is everything before the last dot: for example, "Ns.Outer.Inner"
            // gives "Ns.Outer".
            string parentClassName = classFullName.Substring(0, lastDotIndex);

            if (TempMethodsByClass.TryGetValue(parentClassName, out var tempSharedExtMethods)) {

                foreach (TempExtensionMethod tempMethod in tempSharedExtMethods) {
                    tempMethod.ProcessParentClassCalls(ref code, parentClassName, className, identifierCounts, output, warnings, ref position,
                        firstPass, insertPositions, restricted, pass);
                }
            }
        }
    }

    /// <summary>
    /// Runs three passes over the code: calls through ThisMarker to methods of this class, calls
    /// through SelfMarker on referenced members of other classes, then each IndirectCallMarker
    /// occurrence. The class key ignores any useClassName choice.
    /// </summary>
    public void ProcessCallsAndReferences(ref string code, string className, List<MemberReference> memberReferences, Dictionary<string, int> identifierCounts,
        StringBuilder output, List<string> warnings, ref int position,
        bool firstPass, Dictionary<string, List<int>> insertPositions, bool restricted, PreProcessor.Pass pass) {

        string memberIdentifierTargetString;
        string recursiveSharedClassName;

        if (className.Length == 0) {

            if (CurrentFile.Instance.NamespaceName.Length > 0) {
                memberIdentifierTargetString = CurrentFile.Instance.NamespaceName + ".Globals";
            } else {
                memberIdentifierTargetString = "Globals";
            }

            recursiveSharedClassName = "Globals";
        } else {
            memberIdentifierTargetString = CurrentFile.Instance.ClassFullName;
            recursiveSharedClassName = className;
        }

        if (TempMethodsByClass.Count > 0) {

            /* calls within this same class */

            int callIndex = TextSearch.IndexOfOutsideStrings(code, Keywords.ThisMarker + "(", 0, true);

            // The call index is the first ThisMarker followed by "(" outside strings. Each active
            // temp method of this class is tried in order, and the first one that reports a
            // conversion ends the pass.
            if (callIndex > -1 && TempMethodsByClass.TryGetValue(memberIdentifierTargetString, out var tempSharedExtMethods)) {
                foreach (TempExtensionMethod tempMethod in tempSharedExtMethods) {
                    if (tempMethod.IsActive && tempMethod.ConvertOwnCalls(ref code, callIndex, recursiveSharedClassName, identifierCounts, output, warnings, ref position,
                        firstPass, insertPositions, restricted, pass)) {
                        break;
                    }
                }
            }
        }

        // Skipped in restricted mode or without member references. For each reference, the first
        // active temp method with that name that converts ends the loop for that reference, and
        // the next reference is then tried.
        if (!restricted && TempMethodsByName.Count > 0 && memberReferences != null) {

            /* calls on other classes */

            int callIndex = TextSearch.IndexOfOutsideStrings(code, Keywords.SelfMarker + "(", 0, true);

            // The SelfMarker call index is found once before the loops and is passed unchanged to
            // every ConvertCallsOn call.
            if (callIndex > -1) {

                foreach (MemberReference memberReference in memberReferences) {

                    if (TempMethodsByName.TryGetValue(memberReference.Name, out var tempExtMethods)) {

                        foreach (TempExtensionMethod tempMethod in tempExtMethods) {
                            if (tempMethod.IsActive && tempMethod.ConvertCallsOn(ref code, callIndex, recursiveSharedClassName,
                                memberReference.Target, identifierCounts, output, warnings, ref position, firstPass, insertPositions, restricted, pass)) {
                                break;
                            }
                        }
                    }
                }
            }
        }

        if (!restricted) {

            /* indirect references outside of method calls */

            int previouslyConvertedIndirectCallStartIndex = -1;

            // Each search resumes one character after the previous marker, so every marker
            // occurrence is visited once even when conversions change the code after it.
            while ((previouslyConvertedIndirectCallStartIndex = TextSearch.IndexOfOutsideStrings(code,
                Keywords.IndirectCallMarker, previouslyConvertedIndirectCallStartIndex + 1, true)) > -1) {

                // Stops mid-scan when cancellation is requested, leaving the code as converted so
                // far.
                if (App.CancelRequested) {
                    /* if we're in the middle of canceling, we're done */
                    return;
                }

                int expressionStartIndex = previouslyConvertedIndirectCallStartIndex + Keywords.IndirectCallMarker.Length;

                // The member expression starts right after the marker. If nothing readable
                // follows, that occurrence is skipped.
                string indirectMemberExpression = IdentifierReader.ReadMemberExpression(code, expressionStartIndex);

                if (indirectMemberExpression.Length == 0) {
                    continue;
                }

                // The member name is computed at most once per marker occurrence and reused across
                // every class, and only when an active, applicable temp method is reached.
                string memberName = null;

                foreach (string otherClass in TempMethodsByClass.Keys) {

                    /* lazily evaluated once per class */
                    bool? indirectToClassOrInherited = null;

                    bool breakToOuterLoop = false;

                    foreach (TempExtensionMethod tempMethod in TempMethodsByClass[otherClass]) {

                        if (!tempMethod.IsActive) {
                            continue;
                        }

                        // A recursive wrapper registered under another class key is ignored here.
                        if (tempMethod.IsRecursiveWrapper && otherClass != CurrentFile.Instance.ClassFullName) {
                            /* a recursive shared wrapper only applies inside the class it wraps. */
                            continue;
                        }

                        if (memberName == null) {
                            memberName = ExpressionHelper.GetMemberName(indirectMemberExpression);
                        }

                        if (memberName != tempMethod.MethodName) {
                            continue;
                        }

                        if (indirectToClassOrInherited == null) {
                            // The type check runs at most once per class for this expression, and
                            // its result is reused for the other temp methods of that class.
                            indirectToClassOrInherited = TypeResolver.IsOfClassOrDerived(indirectMemberExpression, otherClass);
                        }

                        if (!indirectToClassOrInherited.Value) {
                            continue;
                        }

                        // The first successful conversion ends the search for this marker.
                        // breakToOuterLoop leaves the class loop too, and the while loop moves on
                        // to the next marker.
                        if (tempMethod.ConvertIndirectCall(ref code, memberName, expressionStartIndex, recursiveSharedClassName,
                            identifierCounts, output, warnings, ref position, firstPass, insertPositions, restricted, pass)) {

                            breakToOuterLoop = true;
                            break;
                        }
                    }

                    if (breakToOuterLoop) {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans the code for every dot and reads the identifier after it. Any identifier matching a
    /// public temp method name is offered to those methods. Here the class name has no namespace
    /// prefix: for code outside a class it is just "Globals".
    /// </summary>
    public void ProcessQualifiedIdentifiers(ref string code, string className, Dictionary<string, int> identifierCounts,
        StringBuilder output, List<string> warnings, ref int position, bool firstPass,
        Dictionary<string, List<int>> insertPositions, bool restricted, PreProcessor.Pass pass) {

        if (TempMethodsByName.Count == 0) {
            return;
        }

        string mySharedClassName;

        if (className.Length == 0) {
            mySharedClassName = "Globals";
        } else {
            mySharedClassName = className;
        }

        /* This gets every single identifier. */

        int dotIndex = -1;

        // TextSearch.IndexOfChar is used for the search, and each new search starts one past the
        // last dot or the converted identifier.
        while ((dotIndex = TextSearch.IndexOfChar(code, '.', dotIndex + 1)) > -1) {

            if (App.CancelRequested) {
                /* if we're in the middle of canceling, we're done */
                return;
            }

            int identifierStartIndex = dotIndex + 1;

            string identifier = IdentifierReader.ReadIdentifier(code, identifierStartIndex);

            if (identifier.Length == 0) {
                continue;
            }

            // Member access through ThisMarker or SelfMarker is left alone here, since
            // ProcessCallsAndReferences handles those calls.
            if (TextSearch.IsPrecededBy(code, dotIndex - 1, Keywords.ThisMarker, false, false, true) ||
                TextSearch.IsPrecededBy(code, dotIndex - 1, Keywords.SelfMarker, false, false, true)) {
                continue;
            }

            if (TempMethodsByName.TryGetValue(identifier, out var extMethodsWithSameName)) {

                foreach (TempExtensionMethod tempMethod in extMethodsWithSameName) {

                    if (tempMethod.ConvertQualifiedReference(ref code, ref identifierStartIndex, mySharedClassName, identifierCounts, output,
                        warnings, ref position, firstPass, insertPositions, restricted, pass)) {

                        // The method updates identifierStartIndex by ref, so scanning resumes just
                        // past that position instead of rescanning the rewritten text.
                        dotIndex = identifierStartIndex;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pushes an empty list onto the stack.
    /// </summary>
    public void PushMethodList() {
        // Each push adds a fresh empty list, which CurrentMethodList then returns.
        methodListStack.Push(new List<RegisteredMethod>());
    }

    /// <summary>
    /// Pops the list off of the stack.
    /// </summary>
    public void PopMethodList() {
        // Popping an empty stack does nothing instead of throwing.
        if (methodListStack.Count > 0) {
            methodListStack.Pop();
        }
    }

    /// <summary>
    /// Empties the method list stack and recorded names, then clears the shared tables through
    /// base.ClearAll.
    /// </summary>
    public void Reset() {

        methodListStack.Clear();
        recordedNames.Clear();

        base.ClearAll();
    }

    public void RemoveMethodsFrom(int index) {
        // MethodListHelper.RemoveFrom works on the Methods list alone. The name- and class-keyed
        // tables are not touched here.
        MethodListHelper.RemoveFrom(index, Methods);
    }

    public void ClearMethods() {
        // Clears only Methods. Entries in MethodsByName and the class-keyed tables remain.
        Methods.Clear();
    }

    public void RecordName(string name) {
        recordedNames.Add(name);
    }

    /// <summary>
    /// RegisteredMethod counterpart of ProcessSharedCalls. It uses the same class key resolution
    /// but reads ExtensionMethodsByClass and passes fewer arguments to each method.
    /// </summary>
    public void ProcessSharedMethodCalls(ref string code, string className, bool useClassName, List<string> warnings, ref int position, bool firstPass,
        bool restricted) {

        if (ExtensionMethodsByClass.Count == 0) {
            return;
        }

        string memberIdentifierTargetString;
        string recursiveSharedClassName;

        if (className.Length == 0) {

            if (CurrentFile.Instance.NamespaceName.Length > 0) {
                memberIdentifierTargetString = CurrentFile.Instance.NamespaceName + ".Globals";
            } else {
                memberIdentifierTargetString = "Globals";
            }

            recursiveSharedClassName = "Globals";
        } else {
            if (useClassName) {
                memberIdentifierTargetString = className;
            } else {
                memberIdentifierTargetString = CurrentFile.Instance.ClassFullName;
            }
            recursiveSharedClassName = className;

        }

        if (ExtensionMethodsByClass.TryGetValue(memberIdentifierTargetString, out var tempSharedExtMethods)) {
            foreach (RegisteredMethod tempMethod in tempSharedExtMethods) {
                tempMethod.ProcessSharedMethodCalls(ref code, recursiveSharedClassName, warnings, ref position, firstPass, restricted);
            }
        }
    }

    /// <summary>
    /// Looks up methods keyed by the member's qualified name. For example, class "Ns.Foo" and
    /// member "Bar" give "Ns.Foo.Bar", and an empty class name gives just "Bar". Nothing happens
    /// when the comment mode is None.
    /// </summary>
    public void ProcessClassMember(ref string code, string memberName) {

        if (ExtensionMethodsByClass.Count == 0) {
            return;
        }

        if (IdentifierComments.Mode == CommentMode.None) {
            return;
        }

        string memberIdentifierTargetString;
        {
            string classFullName = CurrentFile.Instance.ClassFullName;

            if (classFullName.Length == 0) {
                memberIdentifierTargetString = memberName;
            } else {
                memberIdentifierTargetString = classFullName + "." + memberName;
            }
        }

        if (ExtensionMethodsByClass.TryGetValue(memberIdentifierTargetString, out var tempSharedExtMethods)) {
            foreach (RegisteredMethod tempMethod in tempSharedExtMethods) {

                // Each method gets its own position of -1, which is dropped afterwards. The call
                // passes an empty class name, null warnings, and false for both firstPass and
                // restricted.
                int position = -1;

                tempMethod.ProcessSharedMethodCalls(ref code, "", null, ref position, false, false);
            }
        }
    }

    /// <summary>
    /// RegisteredMethod counterpart of ProcessParentClassCalls. It runs only when both class names
    /// are dotted, and the parent key is the full name minus its last segment.
    /// </summary>
    public void ProcessParentClassMethodCalls(ref string code, string className, List<string> warnings, ref int position,
        bool firstPass, bool restricted) {

        if (ExtensionMethodsByClass.Count == 0) {
            return;
        }

        if (className.Length == 0) {
            return;
        }

        string classFullName = CurrentFile.Instance.ClassFullName;

        if (classFullName.IndexOf('.') > -1 && CurrentFile.Instance.SourceClassName.IndexOf('.') > -1) {

            int lastDotIndex = classFullName.LastIndexOf('.');

            string parentClassName = classFullName.Substring(0, lastDotIndex);

            if (ExtensionMethodsByClass.TryGetValue(parentClassName, out var tempSharedExtMethods)) {
                foreach (RegisteredMethod tempMethod in tempSharedExtMethods) {
                    tempMethod.ProcessParentClassMethodCalls(ref code, parentClassName, className, warnings, ref position, firstPass, restricted);
                }
            }
        }
    }

    /// <summary>
    /// Walks every entry in Methods, including ones from AddMethod that the name- and class-keyed
    /// passes cannot reach.
    /// </summary>
    public void ProcessAllMethods(ref string code, List<string> warnings, ref int position,
        bool firstPass, bool restricted) {

        foreach (RegisteredMethod tempMethod in Methods) {
            tempMethod.ProcessAllMethods(ref code, warnings, ref position, firstPass, restricted);
        }
    }

    /// <summary>
    /// Same dot-by-dot scan as ProcessQualifiedIdentifiers, but over public registered methods in
    /// MethodsByName. The first method that converts the identifier moves the scan past it.
    /// </summary>
    public void ProcessQualifiedMethodIdentifiers(ref string code, string className, List<string> warnings, ref int position,
        bool firstPass, bool restricted) {

        if (MethodsByName.Count == 0) {
            return;
        }

        string mySharedClassName;

        if (className.Length == 0) {
            mySharedClassName = "Globals";
        } else {
            mySharedClassName = className;
        }

        /* This gets every single identifier. */

        int dotIndex = -1;

        while ((dotIndex = TextSearch.IndexOfChar(code, '.', dotIndex + 1)) > -1) {

            if (App.CancelRequested) {
                /* if we're in the middle of canceling, we're done */
                return;
            }

            int identifierStartIndex = dotIndex + 1;

            string identifier = IdentifierReader.ReadIdentifier(code, identifierStartIndex);

            if (identifier.Length == 0) {
                continue;
            }

            if (TextSearch.IsPrecededBy(code, dotIndex - 1, Keywords.ThisMarker, false, false, true) ||
                TextSearch.IsPrecededBy(code, dotIndex - 1, Keywords.SelfMarker, false, false, true)) {

                continue;
            }

            if (MethodsByName.TryGetValue(identifier, out var methodsWithSameName)) {

                foreach (RegisteredMethod tempMethod in methodsWithSameName) {

                    if (tempMethod.ConvertQualifiedReference(ref code, ref identifierStartIndex, mySharedClassName,
                        warnings, ref position, firstPass, restricted)) {

                        dotIndex = identifierStartIndex;
                        break;
                    }
                }
            }
        }
    }

    public void SplitName(string name, out string first, out string second, out string third) {
        // The split rule itself belongs to base.SplitQualifiedName; this method only forwards to
        // it.
        base.SplitQualifiedName(name, out first, out second, out third);
    }

    public void ReportConflict(string name, MethodConflictType conflictType) {

        // Only two conflict types produce a warning. Every other type, including None, adds
        // nothing.
        switch (conflictType) {
            case MethodConflictType.MemberNamedSameAsNestedType:
                Warnings.Add(WarningType.MemberNamedSameAsNestedType);
                break;
            case MethodConflictType.MethodSameNameAsChangedMethodName:
                Warnings.Add(WarningType.MethodNameConflictsWithOtherMethodName);
                break;
        }
    }

    /// <summary>
    /// Created when the type is initialized. Every caller shares this instance and its tables until
    /// Reset.
    /// </summary>
    public static readonly MethodRegistry Instance = new MethodRegistry();

}
