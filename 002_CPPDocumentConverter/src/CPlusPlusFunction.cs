/*
 * Models one parsed C++ function and rewrites the text where it is called or referenced. It holds
 * the function's return type, owner and replacement name. The public Convert methods each find an
 * occurrence of the name, or of this or base, and check it with CallFinder before handing it to
 * ConvertCall. ConvertCall substitutes template arguments, converts each argument for its
 * parameter, strips doubled parentheses and applies the return-type conversion before renaming or
 * prefixing the name. The text and the start, position and end indexes are passed by ref, and each
 * edit moves them so callers can keep scanning the changed text.
 */
using System.Collections.Generic;

// This class represents a C++ function and rewrites the places where it is called or referenced.
internal sealed class CPlusPlusFunction : CPlusPlusMember
{
    public readonly bool IsInline;
    public readonly bool IsFriend;
    public readonly bool IsExplicit;
    public readonly string DefaultNamespace;

    public CPlusPlusType ReturnType { get; private set; }
    public OwnerScope Owner { get; private set; }
    public string ReplacementName { get; private set; }

    /// <summary>
    /// The base receives name == className as its constructor flag. ReturnType is built only when a
    /// return type was declared, or for a macro with a non-empty return type name, because
    /// &amp;&amp; binds tighter than ||. Otherwise it stays null and HasReturnType reports false.
    /// </summary>
    public CPlusPlusFunction(string name, string className, string namespaceName, bool isStatic, bool isVirtual, bool isMember, int startPosition, int endPosition, List<CPlusPlusParameter> parameters, bool returnTypeIsConst, bool hasReturnType, bool isDefinition, string returnTypeName, string returnIndirection, string returnSuffix, TypeCategory returnCategory, bool returnIsByReference, bool returnIsPointer, TypeOptions typeOptions, bool returnIsTemplate, OwnerScope owner, string replacementName, bool isInline, bool isFriend, bool isExplicit)
        : base(name, isMember, isStatic, isVirtual, className, namespaceName, hasReturnType, name == className, isDefinition, startPosition, endPosition, parameters, false, typeOptions.Settings)
    {
        // Captured once at construction, so later changes to App.DefaultNamespace do not reach
        // this instance.
        this.DefaultNamespace = App.DefaultNamespace.Trim();
        this.Owner = owner;
        this.ReplacementName = replacementName;
        this.IsInline = isInline;
        this.IsFriend = isFriend;
        this.IsExplicit = isExplicit;

        if (hasReturnType || IsMacro && returnTypeName.Length > 0)
            this.ReturnType = new CPlusPlusType(returnTypeName, returnIsByReference, returnIsPointer, returnCategory, returnTypeIsConst, returnIndirection, returnSuffix, typeOptions, returnIsTemplate);
    }

    /// <summary>
    /// Hides the base Copy so that it returns the derived type; the cast throws
    /// InvalidCastException if base.Copy yields any other type.
    /// </summary>
    public new CPlusPlusFunction Copy
    {
        get { return (CPlusPlusFunction)base.Copy; }
    }

    public void ClearReplacementName()
    {
        this.ReplacementName = "";
    }

    /// <summary>
    /// Changing the owner also recomputes ReplacementName from Name, which overwrites any earlier
    /// or cleared value; ConvertCall renames call sites only when this is non-empty.
    /// </summary>
    public void SetOwner(OwnerScope owner, bool isUpperCase)
    {
        this.Owner = owner;
        this.ReplacementName = Options.Naming.Convert(Name, isUpperCase, NameStyle.None);
    }

    public override bool HasReturnType
    {
        get { return ReturnType != null; }
    }

    /// <summary>
    /// Used to filter return-type-only passes: there, only functions whose return type overloads *
    /// or -&gt; are processed.
    /// </summary>
    private bool ReturnsSmartPointer
    {
        get { return !IsExternal && ReturnType != null && (ReturnType.HasDereferenceOperator || ReturnType.HasArrowOperator); }
    }

    /// <summary>
    /// Handles the one occurrence at position for a non-external function that has a converted
    /// class name. A matching call is converted first, and static calls are qualified with the
    /// class name beforehand. If the call path does not report success, the occurrence is retried
    /// as a non-call reference. The method returns true when either path matched, and position may
    /// have moved.
    /// </summary>
    public bool ConvertGlobalCall(ref string text, ref int position, string enclosingScope, bool strict, Dictionary<string, List<int>> excludedCopies, bool returnTypeOnly)
    {
        if (!IsExternal && ConvertedClassName.Length > 0)
        {
            // In a return-type-only pass, any other function is skipped entirely, including the
            // reference fallback.
            if (returnTypeOnly && !ReturnsSmartPointer)
                return false;

            string qualifier;
            int start, end;
            string templateArguments;
            if (CallFinder.TryFindCall(text, Name, position, GenericParameters, out qualifier, out start, out end, out templateArguments) && CallFinder.IsMatchingCall(text, Name, position, Scope.Global, IsStatic, ClassName, ClassNamespace, EnclosingClasses, qualifier, enclosingScope, GenericParameters, strict, CodeOrigin.UserCode, Parameters, IsVariadic, RequiredParameterCount, false, false))
            {
                if (IsStatic)
                    StaticCallFixer.Qualify(ref text, ref qualifier, Name, ClassName, ref end, ref position);

                if (ConvertCall(ref text, Name, returnTypeOnly, qualifier, templateArguments, excludedCopies, ref start, ref position, ref end))
                    return true;
            }

            if (!IsExternal && ConvertGlobalReference(ref text, enclosingScope, Scope.Global, strict, ref position))
                return true;
        }

        return false;
    }

    public void ConvertMemberCalls(ref string text, string enclosingScope, bool strict, Dictionary<string, List<int>> excludedCopies, bool returnTypeOnly)
    {
        // The whole-word search is a cheap presence check before the full scan at class level.
        if (!IsExternal && TextSearch.IndexOfWord(text, Name, 0, false, true) > -1)
            ConvertAllCalls(ref text, Name, Scope.ClassLevel, enclosingScope, strict, excludedCopies, returnTypeOnly);
    }

    /// <summary>
    /// Static functions are matched against the class scope, and file or namespace scope functions
    /// against the global scope. Non-static functions that are in neither scope are not handled
    /// here.
    /// </summary>
    public void ConvertCalls(ref string text, string classScope, string globalScope, bool strict, Dictionary<string, List<int>> excludedCopies, bool returnTypeOnly)
    {
        if (IsExternal)
            return;

        if (IsStatic)
        {
            if (TextSearch.IndexOfWord(text, Name, 0, false, true) > -1)
                ConvertAllCalls(ref text, Name, Scope.ClassLevel, classScope, strict, excludedCopies, returnTypeOnly);
        }
        else if (IsFileScope || IsNamespaceScope)
        {
            if (TextSearch.IndexOfWord(text, Name, 0, false, true) > -1)
                ConvertAllCalls(ref text, Name, Scope.Global, globalScope, strict, excludedCopies, returnTypeOnly);
        }
    }

    /// <summary>
    /// Examines only the text at the given position for a call through the this keyword, matched at
    /// class level against this function's parameters; nothing is searched for.
    /// </summary>
    public bool ConvertThisCall(ref string text, int position, string enclosingScope, bool strict, Dictionary<string, List<int>> excludedCopies, bool returnTypeOnly)
    {
        string qualifier;
        int start, end;
        string templateArguments;
        return CallFinder.TryFindCall(text, Keywords.This, position, GenericParameters, out qualifier, out start, out end, out templateArguments)
            && CallFinder.IsMatchingCall(text, Keywords.This, position, Scope.ClassLevel, IsStatic, ClassName, ClassNamespace, EnclosingClasses, qualifier, enclosingScope, GenericParameters, strict, CodeOrigin.UserCode, Parameters, IsVariadic, RequiredParameterCount, false, false)
            && ConvertCall(ref text, Keywords.This, returnTypeOnly, qualifier, templateArguments, excludedCopies, ref start, ref position, ref end);
    }

    /// <summary>
    /// Applies only when className equals this function's class, so a base-keyword call is
    /// converted with the signature of that class's function.
    /// </summary>
    public bool ConvertBaseCall(ref string text, int position, string enclosingScope, string className, bool strict, Dictionary<string, List<int>> excludedCopies, bool returnTypeOnly)
    {
        string qualifier;
        int start, end;
        string templateArguments;
        return ClassName == className
            && CallFinder.TryFindCall(text, Keywords.Base, position, GenericParameters, out qualifier, out start, out end, out templateArguments)
            && CallFinder.IsMatchingCall(text, Keywords.Base, position, Scope.ClassLevel, IsStatic, ClassName, ClassNamespace, EnclosingClasses, qualifier, enclosingScope, GenericParameters, strict, CodeOrigin.UserCode, Parameters, IsVariadic, RequiredParameterCount, false, false)
            && ConvertCall(ref text, Keywords.Base, returnTypeOnly, qualifier, templateArguments, excludedCopies, ref start, ref position, ref end);
    }

    /// <summary>
    /// Applies only to external functions. It converts the first whole-word occurrence of name at
    /// or after startIndex, and that name may differ from Name.
    /// </summary>
    public bool ConvertExternalCall(ref string text, string name, int startIndex, string enclosingScope, bool strict, Dictionary<string, List<int>> excludedCopies, bool returnTypeOnly)
    {
        if (IsExternal && ConvertedClassName.Length > 0)
        {
            int position = TextSearch.IndexOfWord(text, name, startIndex, false, true);
            string qualifier;
            int start, end;
            string templateArguments;
            if (CallFinder.TryFindCall(text, name, position, GenericParameters, out qualifier, out start, out end, out templateArguments)
                && CallFinder.IsMatchingCall(text, name, position, Scope.ClassLevel, IsStatic, ClassName, ClassNamespace, EnclosingClasses, qualifier, enclosingScope, GenericParameters, strict, CodeOrigin.UserCode, Parameters, IsVariadic, RequiredParameterCount, false, false)
                && ConvertCall(ref text, name, returnTypeOnly, qualifier, templateArguments, excludedCopies, ref start, ref position, ref end))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Handles a non-call use at position. An '= &amp;Class.Name' pattern loses its address
    /// operator, and a parenthesized cast directly before the usage is removed. For example,
    /// '(void(*)())Name' becomes 'Name' and position moves back by 11, the cast's length.
    /// </summary>
    private bool ConvertGlobalReference(ref string text, string enclosingScope, Scope scope, bool strict, ref int position)
    {
        if (!IsExternal && !IsMacro)
        {
            int addressIndex = TextSearch.IndexOfWord(text, "= &" + ClassName + "." + Name, 0, false, true);
            if (addressIndex > -1)
                text = StringHelper.ReplaceAt(text, addressIndex, "= &".Length, "= ");

            string qualifier;
            int start, end;
            if (CallFinder.TryFindUsage(text, Name, position, out qualifier, out start, out end) && CallFinder.IsMatchingUsage(text, Name, position, scope, IsStatic, ClassName, ClassNamespace, EnclosingClasses, qualifier, enclosingScope, strict, CodeOrigin.UserCode, false))
            {
                // The start - 1 > 0 guard keeps the backward search inside the text. A second ')'
                // directly before castEnd marks a cast whose type itself ends in parentheses.
                if (start - 1 > 0 && TextSearch.PreviousNonSpaceChar(text, start - 1) == ')')
                {
                    int castEnd = text.LastIndexOf(')', position - 1);
                    if (castEnd - 1 > 0 && TextSearch.PreviousNonSpaceChar(text, castEnd - 1) == ')')
                    {
                        int castStart = Brackets.FindOpening(text, castEnd);
                        if (castStart > -1)
                        {
                            int length = 1 + castEnd - castStart;
                            text = text.Remove(castStart, length);
                            position -= length;
                        }
                    }
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scans every whole-word occurrence from left to right. Each search resumes at position + 1,
    /// and ConvertCall keeps position on the name after its own edits, so the scan neither
    /// re-matches the same name nor skips text. Cancellation is checked once per occurrence. When
    /// the scan ends, remaining non-call uses are passed to ConvertReferences.
    /// </summary>
    private void ConvertAllCalls(ref string text, string name, Scope scope, string enclosingScope, bool strict, Dictionary<string, List<int>> excludedCopies, bool returnTypeOnly)
    {
        if (returnTypeOnly && !ReturnsSmartPointer)
            return;

        int position = -1;
        while ((position = TextSearch.IndexOfWord(text, name, position + 1, false, true)) > -1)
        {
            if (App.IsCancelled)
                return;

            string qualifier;
            int start, end;
            string templateArguments;
            if (CallFinder.TryFindCall(text, name, position, GenericParameters, out qualifier, out start, out end, out templateArguments) && CallFinder.IsMatchingCall(text, name, position, scope, IsStatic, ClassName, ClassNamespace, EnclosingClasses, qualifier, enclosingScope, GenericParameters, strict, CodeOrigin.UserCode, Parameters, IsVariadic, RequiredParameterCount, false, false))
                ConvertCall(ref text, name, returnTypeOnly, qualifier, templateArguments, excludedCopies, ref start, ref position, ref end);
        }

        if (!IsExternal)
            ConvertReferences(ref text, enclosingScope, scope, strict);
    }

    /// <summary>
    /// Does the same cast removal as ConvertGlobalReference, but over every occurrence in the text.
    /// Only the first '= &amp;Class.Name' match loses its '&amp;' on each call. After each removal,
    /// position moves back by the cast's length so that the next search resumes just past the same
    /// name.
    /// </summary>
    public void ConvertReferences(ref string text, string enclosingScope, Scope scope, bool strict)
    {
        if (!IsExternal && !IsMacro)
        {
            int addressIndex = TextSearch.IndexOfWord(text, "= &" + ClassName + "." + Name, 0, false, true);
            if (addressIndex > -1)
                text = StringHelper.ReplaceAt(text, addressIndex, "= &".Length, "= ");

            int position = -1;
            while ((position = TextSearch.IndexOfWord(text, Name, position + 1, false, true)) > -1)
            {
                if (App.IsCancelled)
                    return;

                string qualifier;
                int start, end;
                if (CallFinder.TryFindUsage(text, Name, position, out qualifier, out start, out end) && CallFinder.IsMatchingUsage(text, Name, position, scope, IsStatic, ClassName, ClassNamespace, EnclosingClasses, qualifier, enclosingScope, strict, CodeOrigin.UserCode, false) && start - 1 > 0 && TextSearch.PreviousNonSpaceChar(text, start - 1) == ')')
                {
                    int castEnd = text.LastIndexOf(')', position - 1);
                    if (castEnd - 1 > 0 && TextSearch.PreviousNonSpaceChar(text, castEnd - 1) == ')')
                    {
                        int castStart = Brackets.FindOpening(text, castEnd);
                        if (castStart > -1)
                        {
                            int length = 1 + castEnd - castStart;
                            text = text.Remove(castStart, length);
                            position -= length;
                            start -= length;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites one matched call in place and keeps start, position and end in step with every
    /// edit. It returns false only when a non-macro call's parentheses cannot be found; every other
    /// path returns true, including return-type-only passes.
    /// </summary>
    private bool ConvertCall(ref string text, string name, bool returnTypeOnly, string qualifier, string templateArguments, Dictionary<string, List<int>> excludedCopies, ref int start, ref int position, ref int end)
    {
        CPlusPlusType resultType = null;
        if (ReturnType != null)
        {
            // A template function called without explicit arguments has them inferred from the
            // call text and the parameter list.
            if (IsTemplate && templateArguments.Length == 0 && TemplateParameterCount > 0)
                templateArguments = TemplateHelper.InferArguments(text, position, end, Parameters);

            string typeName = ReturnType.TypeName;
            string indirection = ReturnType.Indirection;
            string suffix = ReturnType.Suffix;
            // There are three cases. Substituted template arguments yield a fresh type with its
            // category looked up and its reference, pointer and const flags cleared. A
            // qualifier-dependent type takes the qualifier's indirection instead of its own. Any
            // other type is used as declared.
            if (TemplateHelper.Substitute(templateArguments, ReturnType.TemplateParameters, qualifier, ref typeName, ref indirection, ref suffix, false))
            {
                TypeCategory category = TypeCatalog.Current.GetCategory(typeName);
                resultType = new CPlusPlusType(typeName, false, false, category, false, indirection, suffix, new TypeOptions(), false);
            }
            else if (ReturnType.DependsOnQualifier)
            {
                string qualifierIndirection = TypeCatalog.Current.GetIndirectionOf(qualifier);
                resultType = new CPlusPlusType(ReturnType.TypeName, ReturnType.IsByReference, false, ReturnType.Category, ReturnType.IsConst, qualifierIndirection, ReturnType.Suffix, new TypeOptions(), false);
            }
            else
            {
                resultType = ReturnType;
            }
        }

        // Arguments and the name are left untouched here. Position shifts by however far start
        // moved, because the conversion may insert or remove text before the name.
        if (returnTypeOnly)
        {
            if (resultType != null)
            {
                int oldStart = start;
                CPlusPlusType.ApplyConversion(resultType, ref text, ref start, ref end, true, true);
                position += start - oldStart;
            }

            return true;
        }

        if (!IsMacro)
        {
            // The out parameter reassigns templateArguments, so argument substitution below uses
            // the arguments found at the call site, not those inferred for the return type.
            int openParen = DeclarationParser.FindArgumentListStart(text, position, name, out templateArguments);
            if (openParen == -1)
                return false;

            int closeParen = Brackets.FindClosing(text, openParen);
            if (closeParen == -1)
                return false;

            string argumentText = Brackets.GetInnerText(text, openParen, closeParen);
            // An empty argument list skips all argument conversion and leaves end unchanged.
            if (argumentText.Length > 0)
            {
                // The argument list is split on top-level commas only, so commas inside nested
                // calls or templates stay within their argument. Argument i is matched to
                // Parameters[i]; arguments past the declared parameters are kept as they are.
                string[] arguments = TextSearch.SplitTopLevel(argumentText, ',', false);
                string newArguments = "";
                int oldCloseParen;
                for (int index = 0; index < arguments.Length; index++)
                {
                    if (index > 0)
                        newArguments += ", ";

                    string argument = arguments[index].Trim();
                    if (index >= Parameters.Count)
                    {
                        newArguments += argument;
                        continue;
                    }

                    ArgumentConverter converter;
                    string typeName = Parameters[index].TypeName;
                    string indirection = Parameters[index].Indirection;
                    string suffix = Parameters[index].Suffix;
                    // A parameter type that substitutes under the template arguments gets a
                    // converter for the concrete type. Otherwise the parameter's own converter is
                    // used, and a null converter means no conversion.
                    if (TemplateHelper.Substitute(templateArguments, Parameters[index].TemplateParameters, qualifier, ref typeName, ref indirection, ref suffix, false))
                        converter = new ArgumentConverter(typeName, indirection, suffix, false);
                    else
                        converter = Parameters[index].Converter;

                    if (converter != null)
                        converter.Convert(ref argument, false);

                    // A brace argument for an initializer-list parameter becomes a list
                    // construction; with an int element type, '{1, 2}' is prefixed with the new
                    // keyword and 'List<int>()'.
                    if (Parameters[index].IsInitializerList && StringHelper.StartsWith(argument, '{'))
                    {
                        argument = Keywords.New + " List<" + Parameters[index].ElementType + ">() " + argument;
                    }
                    else if (Parameters[index].IsReference)
                    {
                        // Reference parameters get the ref keyword unless it is already there.
                        // Leading spaces and '&' are stripped first, so '&value' becomes 'ref
                        // value', while temporaries get no keyword.
                        if (!TextSearch.MatchesAt(argument, 0, Keywords.Ref, false, false, true))
                        {
                            argument = argument.TrimStart(' ', '&');
                            if (!DeclarationParser.IsTemporary(argument))
                                argument = Keywords.Ref + " " + argument;
                        }
                    }
                    else
                    {
                        // By-value arguments may be wrapped in a copy expression by AddCopy.
                        AddCopy(index, ref argument, excludedCopies);
                    }

                    newArguments += argument;
                }

                // After the new argument text goes in, the closing parenthesis is found again and
                // end shifts by how far it moved. Turning 'x' into 'ref x' moves it 4 characters
                // right, so end grows by 4.
                text = StringHelper.ReplaceAt(text, openParen + 1, closeParen - openParen - 1, newArguments);
                oldCloseParen = closeParen;
                closeParen = Brackets.FindClosing(text, openParen);
                if (closeParen < oldCloseParen)
                    end -= oldCloseParen - closeParen;
                else if (closeParen > oldCloseParen)
                    end += closeParen - oldCloseParen;
            }
        }

        // A call wrapped in '((' ... '))' loses one pair. The first ')' at or after end and the
        // nearest '(' before start are removed. Because one character before them is deleted,
        // start, position and end each drop by one.
        if (start > 0 && end < text.Length && TextSearch.MatchesBefore(text, start - 1, "((", true, true, true) && TextSearch.MatchesAt(text, end, "))", true, true, true))
        {
            int closing = text.IndexOf(')', end);
            text = text.Remove(closing, 1);
            int opening = text.LastIndexOf('(', start - 1);
            text = text.Remove(opening, 1);
            start--;
            position--;
            end--;
        }

        // The name must still be at position after the earlier edits before the result conversion
        // and renaming run.
        if (resultType != null && position < text.Length && TextSearch.MatchesAt(text, position, name, false, true, true))
        {
            int oldStart = start;
            CPlusPlusType.ApplyConversion(resultType, ref text, ref start, ref end, true, false);
            position += start - oldStart;
        }

        // With a non-empty ReplacementName the name is replaced. An unqualified call also gets a
        // prefix when either catalog check on the replacement succeeds: the converted class name
        // for static functions and this otherwise. With no replacement, an unqualified name that
        // the catalog lists as an instance member gets the same prefix.
        if (!IsExternal && position < text.Length && TextSearch.MatchesAt(text, position, name, false, true, true))
        {
            string prefix = "";
            if (ReplacementName.Length > 0)
            {
                if (qualifier.Length == 0)
                {
                    if (TypeCatalog.Current.IsMemberName(ReplacementName) || TypeCatalog.Current.IsMemberOf(Name, ReplacementName))
                    {
                        if (IsStatic)
                            prefix = ConvertedClassName;
                        else
                            prefix = Keywords.This;
                    }
                }

                text = StringHelper.ReplaceAt(text, position, name.Length, ReplacementName);
            }
            else if (qualifier.Length == 0 && TypeCatalog.Current.IsInstanceMember(Name))
            {
                if (IsStatic)
                    prefix = ConvertedClassName;
                else
                    prefix = Keywords.This;
            }

            if (prefix.Length > 0)
            {
                // Position moves past the inserted prefix so that it again points at the name.
                text = text.Insert(position, prefix + ".");
                position += (prefix + ".").Length;
            }
        }

        return true;
    }

    /// <summary>
    /// Wraps a by-value argument in a copy-construction expression, so the callee gets its own
    /// object as C++ pass-by-value gives. All conditions must hold: the option is on, the function
    /// is not external, and the parameter is not a const reference. The argument must also be a
    /// known variable whose type name differs from the function name. Finally, the function must
    /// not be the entry point, and its name must not contain the marker word. For example, argument
    /// 'p' of type Point with no indirection becomes the new operator followed by 'Point(p)'.
    /// </summary>
    private void AddCopy(int index, ref string argument, Dictionary<string, List<int>> excludedCopies)
    {
        VariableInfo variable;
        if (Options.Conversion.CopyObjectsPassedByValue && !IsExternal && !Parameters[index].IsConstReference && TypeCatalog.Current.TryGetVariable(argument, out variable) && variable.Type.TypeName != Name && Name != CPlusPlusSyntax.EntryPointName && !StringHelper.ContainsWord(Name, "DorbevoNameManglePostfix"))
        {
            // Argument indexes listed under this function's name in excludedCopies are skipped,
            // and a null dictionary excludes nothing; value types are never wrapped.
            if (excludedCopies == null || !excludedCopies.ContainsKey(Name) || !excludedCopies[Name].Contains(index))
            {
                if (KnownTypes.IsValueType(variable.Type.TypeName))
                    return;

                argument = CSharpKeywords.NewOperator + " " + variable.Type.TypeName + variable.Type.Indirection + "(" + argument + ")";
                CPlusPlusClass typeClass = TypeCatalog.Current.FindClass(variable.Type.TypeName);
                // If the argument's class has no copy constructor, a copy-constructor helper is
                // recorded as required.
                if (typeClass != null && !typeClass.HasCopyConstructor)
                    ConversionNotes.Require(HelperKind.CopyConstructor);
            }
        }
    }

    /// <summary>
    /// Replaces template names in each parameter's type. It works on copies and swaps in the new
    /// list, so the previous parameter objects are not modified. Nothing happens unless both lists
    /// are non-null and of equal length.
    /// </summary>
    public void ReplaceParameterTemplateTypes(List<string> templateNames, List<string> templateTypes)
    {
        if (Parameters == null || Parameters.Count == 0)
            return;

        if (templateNames != null && templateTypes != null && templateNames.Count == templateTypes.Count)
        {
            List<CPlusPlusParameter> newParameters = new List<CPlusPlusParameter>();
            for (int index = 0; index < Parameters.Count; index++)
            {
                CPlusPlusParameter parameter = Parameters[index].Copy;
                newParameters.Add(parameter);
                parameter.ReplaceTemplateTypes(templateNames, templateTypes);
            }

            Parameters = newParameters;
        }
    }

    /// <summary>
    /// Only the first template name equal to the return type's name is replaced. The concrete type
    /// is split into name, indirection and suffix, and a fresh type is built from them with its
    /// flags cleared. ReturnType must be set before calling this, since it is dereferenced without
    /// a null check.
    /// </summary>
    public void ReplaceReturnTemplateType(List<string> templateNames, List<string> templateTypes)
    {
        if (templateNames != null && templateTypes != null && templateNames.Count == templateTypes.Count)
        {
            for (int index = 0; index < templateNames.Count; index++)
            {
                if (ReturnType.TypeName == templateNames[index])
                {
                    string typeName, indirection, suffix;
                    DeclarationParser.SplitType(templateTypes[index], out typeName, out indirection, out suffix);
                    ReturnType = new CPlusPlusType(typeName, false, false, TypeCatalog.Current.GetCategory(typeName), false, indirection, suffix, new TypeOptions(), false);
                    return;
                }
            }
        }
    }
}
