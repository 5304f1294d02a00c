/*
 * Supports the conversion from Java with four cooperating pieces. StaticImportFlags records which
 * java.lang static imports a source file declared. NameConflictChecker checks a proposed type,
 * method or field rename against the shared SymbolTable and the current type in ConversionState,
 * and then either cancels the rename or marks the clashing symbol for renaming or as a conflict.
 * OverloadAnalyzer first records, per parameter position, the primitive kinds of competing
 * same-named overloads, then uses those kinds to judge whether an argument type binds to a
 * parameter. TypeChunk resolves a chunk's type name through the symbol table or type mapping and
 * derives element types and type-argument lists. The checker, analyzer and type resolution read
 * the singleton ConversionState and SymbolTable, so the current type, namespace and base type must
 * be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Flags start false and are only ever set to true by RecordStaticImport, so they build up across
/// all imports passed to one instance.
/// </summary>
internal sealed class StaticImportFlags
{
    public bool ImportsAllOfSystem { get; private set; }
    public bool ImportsSystemIn { get; private set; }
    public bool ImportsSystemOut { get; private set; }
    public bool ImportsSystemErr { get; private set; }
    public bool ImportsAllOfMath { get; private set; }
    public bool ImportsMathRandom { get; private set; }
    public bool ImportsAllOfCharacter { get; private set; }
    public bool ImportsAllOfThread { get; private set; }
    /// <summary>
    /// Trailing semicolons are stripped before each suffix test, and the first matching pattern
    /// sets its flag and returns true; text matching no pattern returns false and changes nothing.
    /// The short forms need a space before the class name, so "import static System.out;" matches "
    /// System.out" while "import static MySystem.out;" matches nothing.
    /// </summary>
    public bool RecordStaticImport(string importText)
    {
        if (StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), "java.lang.System.*") || StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), " System.*"))
        { ImportsAllOfSystem = true; return true; }
        if (StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), "java.lang.System.in") || StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), " System.in"))
        { ImportsSystemIn = true; return true; }
        if (StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), "java.lang.System.out") || StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), " System.out"))
        { ImportsSystemOut = true; return true; }
        if (StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), "java.lang.System.err") || StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), " System.err"))
        { ImportsSystemErr = true; return true; }
        if (StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), "java.lang.Math.*") || StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), " Math.*"))
        { ImportsAllOfMath = true; return true; }
        // Math.random is the only single Math member with its own flag; text such as
        // "java.lang.Math.abs" falls through to false.
        if (StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), "java.lang.Math.random") || StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), " Math.random"))
        { ImportsMathRandom = true; return true; }
        if (StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), "java.lang.Character.*") || StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), " Character.*"))
        { ImportsAllOfCharacter = true; return true; }
        if (StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), "java.lang.Thread.*") || StringUtility.EndsWithText(importText.TrimEnd(new char[] { ';' }), " Thread.*"))
        { ImportsAllOfThread = true; return true; }
        return false;
    }
}

/// <summary>
/// Each check reports through two outputs: cancelRename tells the caller to drop the proposed new
/// name, while conflict returns a clash kind when no new name was proposed. Some branches instead
/// change the clashing symbol in the table through MarkConflict or MarkForRename.
/// </summary>
internal static class NameConflictChecker
{
    static bool IsEnclosingTypeName(string name)
    {
        string currentTypeName = ConversionState.Instance.GetCurrentTypeName();
        // Outside any type there is no type name to collide with.
        if (currentTypeName.Length == 0)
            return false;
        string renamedTypeName;
        // An empty renamed name is treated as meaning the type is not renamed.
        TypeRenameMap.GetRenamedName(currentTypeName, out renamedTypeName);
        if (renamedTypeName.Length > 0 && name.TrimStart(new char[] { '@' }) == renamedTypeName.TrimStart(new char[] { '@' }))
            return true;
        if (renamedTypeName.Length == 0 && name.TrimStart(new char[] { '@' }) == currentTypeName.TrimStart(new char[] { '@' }))
            return true;

        List<string> enclosingTypeNames;
        // A nested type also clashes with the names of every type that encloses it.
        if (SymbolTable.Instance.TryGetEnclosingTypeNames(ConversionState.Instance.CurrentTypeKey, out enclosingTypeNames))
        {
            foreach (string enclosingTypeName in enclosingTypeNames)
            {
                string renamedEnclosingTypeName;
                TypeRenameMap.GetRenamedName(enclosingTypeName, out renamedEnclosingTypeName);
                if (renamedEnclosingTypeName.Length > 0 && name.TrimStart(new char[] { '@' }) == renamedEnclosingTypeName.TrimStart(new char[] { '@' }))
                    return true;
                if (renamedEnclosingTypeName.Length == 0 && name.TrimStart(new char[] { '@' }) == enclosingTypeName.TrimStart(new char[] { '@' }))
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns true at once when the caller passes alreadyFound. Otherwise it first scans the
    /// methods of the named base type, then every type that CollectBaseTypes gathers for the
    /// current type, matching by exact name and by ParametersMatch.
    /// </summary>
    public static bool HasInheritedMethod(string name, List<ParameterDescriptor> parameters, bool alreadyFound)
    {
        if (alreadyFound)
            return true;
        HashSet<TypeReference> baseTypes;
        if (ConversionState.Instance.BaseTypeName.Length > 0)
        {
            TypeSymbol baseType = SymbolTable.Instance.FindType(ConversionState.Instance.BaseTypeName);
            if (baseType != null)
            {
                foreach (MethodSymbol method in baseType.Methods)
                {
                    if (method.Name == name && SymbolTable.Instance.ParametersMatch(parameters, method.Parameters))
                        return true;
                }
            }
        }
        baseTypes = new HashSet<TypeReference>();
        SymbolTable.Instance.CollectBaseTypes(ConversionState.Instance.CurrentTypeKey, ConversionState.Instance.CurrentNamespace, baseTypes);
        foreach (TypeReference baseTypeReference in baseTypes)
        {
            // A null method list is skipped.
            List<MethodSymbol> methods = SymbolTable.Instance.GetMethods(baseTypeReference.FullName);
            if (methods != null)
            {
                foreach (MethodSymbol method in methods)
                {
                    if (method.Name == name && SymbolTable.Instance.ParametersMatch(parameters, method.Parameters))
                        return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Only a non-empty new name is checked. It is cancelled when it already names a type, a member
    /// of the original type, a field or an inherited field. conflict always comes back as None
    /// here.
    /// </summary>
    public static void CheckTypeRename(string originalName, string newName, out NameConflictKind conflict, out bool cancelRename)
    {
        cancelRename = false;
        conflict = NameConflictKind.None;
        if (newName.Length > 0)
        {
            if (SymbolTable.Instance.IsTypeName(newName))
            { cancelRename = true; return; }
            if (SymbolTable.Instance.IsMemberOfType(originalName, newName))
            { cancelRename = true; return; }
            if (SymbolTable.Instance.HasField(newName))
            { cancelRename = true; return; }
            if (SymbolTable.Instance.HasInheritedField(newName))
            { cancelRename = true; return; }
        }
    }
    /// <summary>
    /// With a proposed new name, unresolvable clashes cancel the rename. For an override, abstract
    /// or interface member, several clashes are instead pushed onto the other symbol. With no new
    /// name, the original name is checked, and the other symbol is renamed where possible, falling
    /// back to a conflict kind.
    /// </summary>
    public static void CheckMethodRename(string originalName, string newName, bool isStatic, bool isOverride, bool isAbstract, bool isInterfaceMember, bool isExcluded, List<ParameterDescriptor> parameters, out NameConflictKind conflict, out bool cancelRename)
    {
        conflict = NameConflictKind.None;
        cancelRename = false;
        // Excluded methods get no conflict and no cancel.
        if (isExcluded)
            return;

        if (newName.Length > 0)
        {
            if (IsEnclosingTypeName(newName))
            { cancelRename = true; return; }

            FieldSymbol field;
            MethodSymbol method;
            // Only the first matching check in this chain runs. When a same-named method exists
            // but its parameters do not match, no field or inherited check follows and the rename
            // stands.
            if (SymbolTable.Instance.HasMethod(newName, out method))
            {
                if (SymbolTable.Instance.ParametersMatch(parameters, method.Parameters))
                {
                    if (isStatic)
                    { cancelRename = true; return; }
                    if (isOverride || isAbstract || isInterfaceMember)
                    {
                        // A clashing method that is itself override, abstract or native is left
                        // unmarked, and the rename still proceeds.
                        if (!method.IsOverride && !method.IsAbstract && !method.IsNative)
                            method.MarkConflict(NameConflictKind.MethodSameNameAsChangedMethodName, isStatic);
                    }
                    else
                    { cancelRename = true; return; }
                }
            }
            else if (SymbolTable.Instance.HasField(newName, out field))
            {
                if (isStatic)
                { cancelRename = true; return; }
                if (isOverride || isAbstract || isInterfaceMember)
                    field.MarkConflict(NameConflictKind.FieldSameNameAsClassMethod, isStatic);
                else
                { cancelRename = true; return; }
            }
            else if (SymbolTable.Instance.HasInheritedField(newName, out field))
            {
                // A static member may not take the name of an inherited instance field; in every
                // other pairing the inherited field is marked for renaming instead.
                if (isStatic && !field.IsStatic)
                { cancelRename = true; return; }
                field.MarkForRename();
            }
            else if (SymbolTable.Instance.HasInheritedMethod(newName, out method))
            {
                // Only an inherited method whose name differs from originalName and whose
                // parameters match is handled. A static method cancels, an override-like one marks
                // a plain inherited method for renaming, and any other method cancels.
                if (originalName != method.Name && SymbolTable.Instance.ParametersMatch(parameters, method.Parameters))
                {
                    if (isStatic)
                    { cancelRename = true; return; }
                    if (isOverride || isAbstract || isInterfaceMember)
                    {
                        if (!method.IsOverride && !method.IsAbstract && !method.IsNative)
                            method.MarkForRename();
                    }
                    else
                    { cancelRename = true; return; }
                }
            }
        }
        else
        {
            // With no new name the method keeps originalName, so instead of cancelling, the clash
            // is resolved on the other symbol or reported through conflict.
            if (IsEnclosingTypeName(originalName))
            { conflict = NameConflictKind.MemberSameNameAsEnclosingType; return; }
            FieldSymbol field;
            if (SymbolTable.Instance.HasField(originalName, out field))
            {
                // A same-named field in the type is marked as conflicting with a class method, and
                // the check ends there.
                field.MarkConflict(NameConflictKind.FieldSameNameAsClassMethod, isStatic);
                return;
            }
            if (SymbolTable.Instance.HasInheritedField(originalName, out field))
            {
                field.MarkForRename();
                return;
            }
            MethodSymbol method;
            if (SymbolTable.Instance.HasInheritedMethod(originalName, out method))
            {
                if (SymbolTable.Instance.ParametersMatch(parameters, method.Parameters))
                {
                    // A static inherited method is renamed whatever this method is. For a method
                    // that is not override, abstract or an interface member, the inherited one is
                    // renamed unless it is override, abstract or native, in which case the clash
                    // is returned as MethodSameNameAsChangedMethodName.
                    if (method.IsStatic)
                    { method.MarkForRename(); }
                    else if (isOverride || isAbstract || isInterfaceMember)
                    {
                        if (!method.IsOverride && !method.IsAbstract && !method.IsNative)
                            method.MarkForRename();
                    }
                    else
                    {
                        if (method.IsOverride || method.IsAbstract || method.IsNative)
                        { conflict = NameConflictKind.MethodSameNameAsChangedMethodName; return; }
                        method.MarkForRename();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fields follow the method scheme but more strictly. With a new name, any same-type field or
    /// method, or any inherited method, cancels the rename. An inherited field is renamed out of
    /// the way only when this field is an instance field and the inherited one is static.
    /// </summary>
    public static void CheckFieldRename(string originalName, string newName, bool isStatic, out NameConflictKind conflict, out bool cancelRename)
    {
        conflict = NameConflictKind.None;
        cancelRename = false;

        if (newName.Length > 0)
        {
            if (IsEnclosingTypeName(newName))
            { cancelRename = true; return; }

            if (SymbolTable.Instance.HasField(newName))
            { cancelRename = true; return; }

            if (SymbolTable.Instance.HasMethod(newName))
            { cancelRename = true; return; }

            FieldSymbol field;
            if (SymbolTable.Instance.HasInheritedField(newName, out field))
            {
                if (!isStatic && field.IsStatic)
                    field.MarkForRename();
                else
                    cancelRename = true;
            }
            else if (SymbolTable.Instance.HasInheritedMethod(newName))
            { cancelRename = true; }
        }
        else
        {
            // Without a new name, clashes with an enclosing type or with a method of this type are
            // reported as conflicts. An inherited field, or a plain inherited method, is marked
            // for renaming. An override, abstract or native inherited method is reported as
            // FieldSameNameAsClassMethod.
            if (IsEnclosingTypeName(originalName))
            { conflict = NameConflictKind.MemberSameNameAsEnclosingType; return; }
            if (SymbolTable.Instance.HasMethod(originalName))
            { conflict = NameConflictKind.FieldSameNameAsClassMethod; return; }
            FieldSymbol field;
            if (SymbolTable.Instance.HasInheritedField(originalName, out field))
            {
                field.MarkForRename();
                return;
            }
            MethodSymbol method;
            if (SymbolTable.Instance.HasInheritedMethod(originalName, out method))
            {
                if (method.IsOverride || method.IsAbstract || method.IsNative)
                { conflict = NameConflictKind.FieldSameNameAsClassMethod; return; }
                method.MarkForRename();
            }
        }
    }
}

/// <summary>
/// Works in two stages. MarkAmbiguousOverloads records on each parameter the primitive kinds that
/// competing overloads take at the same position, and IsArgumentCompatible later consults those
/// CompetingKinds so an argument matches only the parameter of the closest-fitting overload.
/// </summary>
internal static class OverloadAnalyzer
{
    /// <summary>
    /// Methods without parameters are ignored. Another method of the current type is compared only
    /// if it also has parameters and its argument-count range overlaps this one. For example, a
    /// method taking 2 to 3 arguments overlaps one taking 1 to 2, because 2 &gt;= 2 and 1 &lt;= 3.
    /// Names compare case-insensitively on a case-insensitive target.
    /// </summary>
    public static void MarkAmbiguousOverloads(MethodSymbol method, Dictionary<string, List<MethodSymbol>> methodsByType)
    {
        if (method.Parameters != null && method.Parameters.Count > 0)
        {
            string currentTypeKey = ConversionState.Instance.CurrentTypeKey;
            List<MethodSymbol> typeMethods;
            if (methodsByType.TryGetValue(currentTypeKey, out typeMethods))
            {
                // If the list holds the method itself, none of its parameters differs from its
                // own, so it is not marked against itself.
                foreach (MethodSymbol other in typeMethods)
                {
                    if (other.Parameters != null && other.Parameters.Count > 0 && other.MaxArgumentCount >= method.MinArgumentCount && other.MinArgumentCount <= method.MaxArgumentCount)
                    {
                        if ((App.IsCaseInsensitiveTarget && TextUtility.EqualsIgnoreCase(other.Name, method.Name)) || (!App.IsCaseInsensitiveTarget && other.Name == method.Name))
                        {
                            bool parametersDiffer = false;
                            // Positions are compared only up to the shorter parameter list. A
                            // position differs when either the converted or the original type name
                            // differs, and the primitive kinds are cross-recorded only when they
                            // differ as well.
                            for (int index = 0; index < method.Parameters.Count; index++)
                            {
                                if (index == other.Parameters.Count)
                                    break;
                                if (method.Parameters[index].TypeName != other.Parameters[index].TypeName || method.Parameters[index].OriginalTypeName != other.Parameters[index].OriginalTypeName)
                                {
                                    parametersDiffer = true;
                                    if (method.Parameters[index].Kind != other.Parameters[index].Kind)
                                    {
                                        method.Parameters[index].CompetingKinds.Add(other.Parameters[index].Kind);
                                        other.Parameters[index].CompetingKinds.Add(method.Parameters[index].Kind);
                                    }
                                }
                            }
                            if (parametersDiffer)
                            {
                                // Both methods are marked either way. The access-level difference
                                // is passed on only for targets that are neither case-insensitive
                                // nor dynamic; otherwise false is passed.
                                if (App.IsCaseInsensitiveTarget || App.IsDynamicTarget)
                                {
                                    method.MarkOverloadAmbiguity(false);
                                    other.MarkOverloadAmbiguity(false);
                                }
                                else
                                {
                                    bool accessDiffers = other.AccessLevel != method.AccessLevel;
                                    method.MarkOverloadAmbiguity(accessDiffers);
                                    other.MarkOverloadAmbiguity(accessDiffers);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Decides whether an argument of the given type text can bind to a parameter, and an empty
    /// argument or parameter type never matches. Checks run from null literals, through array and
    /// generic shape, to primitive widening judged against CompetingKinds, and finally to class
    /// names and the symbol table.
    /// </summary>
    static bool IsArgumentCompatible(string argumentType, ParameterDescriptor parameter)
    {
        if (argumentType.Length == 0 || parameter.TypeName.Length == 0)
            return false;
        // A null literal fits any parameter on a case-insensitive target. Elsewhere, only
        // non-generic, non-array parameters of boolean, char, IntPtr, UIntPtr, Date or struct
        // kinds refuse it.
        if (argumentType == JavaKeywords.Null)
        {
            if (App.IsCaseInsensitiveTarget)
                return true;
            if (!parameter.IsGeneric && !parameter.IsArray && parameter.Kind != PrimitiveKind.None)
            {
                if (parameter.Kind == PrimitiveKind.Boolean)
                    return false;
                if (parameter.Kind == PrimitiveKind.Char)
                    return false;
                if (parameter.Kind == PrimitiveKind.IntPtr)
                    return false;
                if (parameter.Kind == PrimitiveKind.UIntPtr)
                    return false;
                if (parameter.Kind == PrimitiveKind.Date)
                    return false;
                if (TypeHelper.IsStructKind(parameter.Kind))
                    return false;
            }
            return true;
        }
        string baseName, typeArguments, arraySuffix;
        TypeHelper.SplitTypeName(argumentType, out baseName, out typeArguments, out arraySuffix, false, false);
        // A type whose base name splits out empty can only go to an Object parameter.
        if (baseName.Length == 0)
        {
            if (parameter.Kind == PrimitiveKind.Object)
                return true;
            return false;
        }
        // Array shape must agree, except that a non-array argument may fill a varargs array
        // parameter.
        if (arraySuffix.Length == 0 && parameter.IsArray && !parameter.IsVarArgs)
            return false;
        if (arraySuffix.Length > 0 && !parameter.IsArray)
            return false;
        // A raw argument reaches a generic parameter only on the C#, case-insensitive, Python and
        // C++ targets, and only when the parameter is a container whose first type argument equals
        // the argument's base name.
        if (typeArguments.Length == 0 && parameter.IsGeneric)
        {
            if (App.IsCSharpTarget || App.IsCaseInsensitiveTarget || App.IsPythonTarget || App.IsCppTarget)
            {
                if (TypeHelper.IsContainerType(parameter.TypeName) && GenericsHelper.GetTypeArgument(parameter.TypeArguments, 0) == baseName)
                    return true;
            }
            return false;
        }
        if (typeArguments.Length > 0 && !parameter.IsGeneric)
            return false;
        PrimitiveKind argumentKind = TypeHelper.GetPrimitiveKind(baseName);
        PrimitiveKind parameterKind;
        // A parameter without an original type name uses its stored Kind; one with an original
        // type name derives its kind from the converted TypeName.
        if (parameter.OriginalTypeName.Length == 0)
            parameterKind = parameter.Kind;
        else
            parameterKind = TypeHelper.GetPrimitiveKind(parameter.TypeName);

        if (argumentKind != PrimitiveKind.None && parameterKind != PrimitiveKind.None)
        {
            if (argumentKind == parameterKind)
                return true;

            bool parameterIsIntegral;
            if (parameter.OriginalTypeName.Length == 0)
                parameterIsIntegral = TypeHelper.IsIntegral(parameter.Kind);
            else
                parameterIsIntegral = TypeHelper.IsIntegral(parameterKind);

            // An integral parameter takes an integral argument only if no competing integral kind
            // fits more closely. A char argument is judged as UnsignedShort unless char itself
            // competes, and a char is not accepted here on case-insensitive targets.
            if (parameterIsIntegral)
            {
                if (TypeHelper.IsIntegral(argumentKind))
                {
                    if (IsBestIntegralMatch(argumentKind, parameterKind, parameter.CompetingKinds))
                        return true;
                }
                else if (!App.IsCaseInsensitiveTarget)
                {
                    if (argumentKind == PrimitiveKind.Char)
                    {
                        if (!ContainsKind(PrimitiveKind.Char, parameter.CompetingKinds))
                        {
                            if (IsBestIntegralMatch(PrimitiveKind.UnsignedShort, parameterKind, parameter.CompetingKinds))
                                return true;
                        }
                    }
                }
            }
            else if (parameterKind == PrimitiveKind.Float)
            {
                // A float parameter takes an integral argument only when no competing integral
                // overload can hold it. It takes a char only when neither char nor an
                // UnsignedShort-or-wider integral kind competes.
                if (TypeHelper.IsIntegral(argumentKind))
                {
                    if (!AnyIntegralAccepts(argumentKind, parameter.CompetingKinds))
                        return true;
                }
                else if (!App.IsCaseInsensitiveTarget)
                {
                    if (argumentKind == PrimitiveKind.Char)
                    {
                        if (!ContainsKind(PrimitiveKind.Char, parameter.CompetingKinds) && !ContainsWideIntegral(parameter.CompetingKinds))
                            return true;
                    }
                }
            }
            else if (parameterKind == PrimitiveKind.Double)
            {
                // Double follows the float rules, and it also yields to a competing float overload
                // for integral, float and char arguments.
                if (TypeHelper.IsIntegral(argumentKind))
                {
                    if (!AnyIntegralAccepts(argumentKind, parameter.CompetingKinds) &&
                        !ContainsKind(PrimitiveKind.Float, parameter.CompetingKinds))
                        return true;
                }
                else if (argumentKind == PrimitiveKind.Float)
                {
                    if (!ContainsKind(PrimitiveKind.Float, parameter.CompetingKinds))
                        return true;
                }
                else if (!App.IsCaseInsensitiveTarget)
                {
                    if (argumentKind == PrimitiveKind.Char)
                    {
                        if (!ContainsKind(PrimitiveKind.Char, parameter.CompetingKinds) && !ContainsWideIntegral(parameter.CompetingKinds) &&
                            !ContainsKind(PrimitiveKind.Float, parameter.CompetingKinds))
                            return true;
                    }
                }
            }
            else if (parameterKind == PrimitiveKind.Object)
            {
                // Object is the last resort among primitives. Each numeric or char argument is
                // accepted only when no narrower competing overload could take it, and any other
                // primitive kind only when that same kind does not compete.
                if (TypeHelper.IsIntegral(argumentKind))
                {
                    if (!AnyIntegralAccepts(argumentKind, parameter.CompetingKinds) &&
                        !ContainsKind(PrimitiveKind.Float, parameter.CompetingKinds) &&
                        !ContainsKind(PrimitiveKind.Double, parameter.CompetingKinds))
                        return true;
                }
                else if (argumentKind == PrimitiveKind.Float)
                {
                    if (!ContainsKind(PrimitiveKind.Float, parameter.CompetingKinds) &&
                        !ContainsKind(PrimitiveKind.Double, parameter.CompetingKinds))
                        return true;
                }
                else if (argumentKind == PrimitiveKind.Double)
                {
                    if (!ContainsKind(PrimitiveKind.Double, parameter.CompetingKinds))
                        return true;
                }
                else if (!App.IsCaseInsensitiveTarget && argumentKind == PrimitiveKind.Char)
                {
                    if (!ContainsKind(PrimitiveKind.Char, parameter.CompetingKinds) &&
                            !ContainsWideIntegral(parameter.CompetingKinds) &&
                            !ContainsKind(PrimitiveKind.Float, parameter.CompetingKinds) &&
                            !ContainsKind(PrimitiveKind.Double, parameter.CompetingKinds))
                        return true;
                }
                else if (!ContainsKind(argumentKind, parameter.CompetingKinds))
                    return true;
            }
        }
        else if (argumentKind == PrimitiveKind.None)
        {
            // A non-primitive argument always fits an Object parameter. Against another
            // non-primitive parameter, the names are compared first and the symbol table second.
            if (parameterKind == PrimitiveKind.Object)
                return true;
            else if (parameterKind == PrimitiveKind.None)
            {
                // Names of equal length must be equal. Otherwise the shorter name may be a
                // qualified form of the longer one, or equal the simple name of a dotted longer
                // one, as argument List does against parameter java.util.List.
                if (baseName.Length == parameter.TypeName.Length)
                {
                    if (baseName == parameter.TypeName)
                        return true;
                }
                else if (baseName.Length < parameter.TypeName.Length)
                {
                    if (TypeHelper.IsQualifiedFormOf(baseName, parameter.TypeName))
                        return true;
                    if (parameter.TypeName.IndexOf('.') > -1)
                    {
                        if (TypeNameParser.GetSimpleName(parameter.TypeName) == baseName)
                            return true;
                    }
                }
                else if (baseName.Length > parameter.TypeName.Length)
                {
                    if (TypeHelper.IsQualifiedFormOf(parameter.TypeName, baseName))
                        return true;
                    if (baseName.IndexOf('.') > -1)
                    {
                        if (TypeNameParser.GetSimpleName(baseName) == parameter.TypeName)
                            return true;
                    }
                }

                // Arity is the type-argument count, so generic and non-generic types of the same
                // name are looked up separately. When both types are found, the argument matches
                // only as the same type, through its direct BaseType, or through an interface
                // listed on its own symbol; a deeper ancestor is not followed here.
                int argumentArity = typeArguments.Length > 0 ? GenericsHelper.CountTypeArguments(typeArguments) : 0;
                int parameterArity = parameter.TypeArguments.Length > 0 ? GenericsHelper.CountTypeArguments(parameter.TypeArguments) : 0;
                TypeSymbol argumentTypeSymbol = SymbolTable.Instance.FindType(baseName, argumentArity);
                if (argumentTypeSymbol != null)
                {
                    TypeSymbol parameterTypeSymbol = SymbolTable.Instance.FindType(parameter.TypeName, parameterArity);
                    if (parameterTypeSymbol != null)
                    {
                        if (argumentTypeSymbol.FullName == parameterTypeSymbol.FullName)
                            return true;
                        if (argumentTypeSymbol.BaseType != null && argumentTypeSymbol.BaseType.FullName == parameterTypeSymbol.FullName)
                            return true;
                        if (argumentTypeSymbol.Interfaces != null)
                        {
                            foreach (TypeReference interfaceReference in argumentTypeSymbol.Interfaces)
                            {
                                if (interfaceReference.FullName == parameterTypeSymbol.FullName)
                                    return true;
                            }
                        }
                        return false;
                    }
                }
            }
        }
        // Primitive arguments against non-primitive, non-Object parameters end here, as do types
        // the symbol table does not find.
        return false;
    }
    /// <summary>
    /// A null set means the parameter has no recorded competitors, so nothing is found.
    /// </summary>
    static bool ContainsKind(PrimitiveKind kind, HashSet<PrimitiveKind> kinds)
    {
        if (kinds != null)
        {
            foreach (PrimitiveKind candidate in kinds)
            {
                if (candidate == kind)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Checks for the integral kinds from UnsignedShort upward. A char argument yields to a
    /// competing overload of any of these kinds.
    /// </summary>
    static bool ContainsWideIntegral(HashSet<PrimitiveKind> kinds)
    {
        if (kinds != null)
        {
            foreach (PrimitiveKind candidate in kinds)
            {
                if (candidate == PrimitiveKind.UnsignedShort || candidate == PrimitiveKind.Int || candidate == PrimitiveKind.UnsignedInt || candidate == PrimitiveKind.Long || candidate == PrimitiveKind.UnsignedLong)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True when some competing integral kind can also hold the argument kind according to
    /// TypeHelper.FitsIn, so an integral overload would take the argument before a floating-point
    /// or Object one.
    /// </summary>
    static bool AnyIntegralAccepts(PrimitiveKind kind, HashSet<PrimitiveKind> kinds)
    {
        if (kinds != null)
        {
            foreach (PrimitiveKind candidate in kinds)
            {
                if (TypeHelper.IsIntegral(candidate))
                {
                    if (TypeHelper.FitsIn(kind, candidate))
                        return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// The argument must fit the parameter kind. In addition, no competing integral kind for which
    /// Wider with the parameter returns the parameter's kind may also hold it. For example, a Short
    /// argument to a Long parameter loses to a competing Int overload when Wider(Int, Long) is Long
    /// and Short fits Int.
    /// </summary>
    static bool IsBestIntegralMatch(PrimitiveKind argumentKind, PrimitiveKind parameterKind, HashSet<PrimitiveKind> competingKinds)
    {
        if (TypeHelper.FitsIn(argumentKind, parameterKind))
        {
            if (competingKinds != null)
            {
                foreach (PrimitiveKind candidate in competingKinds)
                {
                    if (TypeHelper.IsIntegral(candidate))
                    {
                        if ((TypeHelper.Wider(candidate, parameterKind) == parameterKind) && TypeHelper.FitsIn(argumentKind, candidate))
                            return false;
                    }
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Checks the argument count against the signature, then the argument types position by
    /// position, returning true at the first problem. Variadic signatures enforce only the minimum
    /// and type-check only the first checkedCount arguments: with four arguments and checkedCount
    /// 1, only arguments[0] is checked. Blank argument types count as compatible. Arguments index
    /// parameters directly, so parameters needs an entry for every argument that is checked.
    /// </summary>
    public static bool HasArgumentMismatch(string[] arguments, int checkedCount, MemberSignature signature, List<ParameterDescriptor> parameters)
    {
        int argumentCount = arguments.Length;
        if (signature.HasVariableArguments)
        {
            if (argumentCount < signature.MinArgumentCount)
                return true;
        }
        else
        {
            if (argumentCount > signature.MaxArgumentCount)
                return true;
            if (argumentCount < signature.MinArgumentCount)
                return true;
        }
        for (int index = 0; index < argumentCount; index++)
        {
            if (signature.HasVariableArguments && index >= checkedCount)
                break;
            string argumentType = arguments[index].Trim();
            if (argumentType.Length > 0)
            {
                if (!IsArgumentCompatible(argumentType, parameters[index]))
                    return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Adds type resolution on top of TypeChunkBase: the chunk's TypeName is resolved or mapped,
/// element types are derived for indexing expressions, and type-argument lists are expanded into
/// alternatives.
/// </summary>
internal abstract class TypeChunk : TypeChunkBase
{
    /// <summary>
    /// A resolved chunk reports its own name, converted or original, with no array suffix.
    /// Otherwise a generic chunk reads the element type from its type arguments and peels one level
    /// per trailing index in the expression. An exception while peeling falls back to the whole
    /// element type and still returns true. A non-generic unresolved chunk returns false with all
    /// outputs empty. The strict flag is not read.
    /// </summary>
    public bool TryGetElementType(string expression, bool strict, out string typeName, out string typeArguments, out string arraySuffix, bool useConvertedName = false)
    {
        if (IsResolved)
        {
            if (useConvertedName)
            {
                typeName = ConvertedTypeName;
                typeArguments = ConvertedTypeArguments;
                arraySuffix = "";
            }
            else
            {
                typeName = TypeName;
                typeArguments = TypeArguments;
                arraySuffix = "";
            }
            return true;
        }

        if (IsGeneric && TypeArguments.Length > 0)
        {
            string elementType;
            if (useConvertedName)
                elementType = GenericsHelper.StripAngleBrackets(ConvertedTypeArguments);
            else
                elementType = GenericsHelper.StripAngleBrackets(TypeArguments);
            if (elementType.Length > 0)
            {
                try
                {
                    int indexDepth = 1;
                    // Counts trailing index groups: the opening bracket of the last ']' is found,
                    // then earlier adjacent groups are walked back. For "m[i][j]" the text from
                    // the first '[' is "[i][j]", which holds one "][", giving a depth of 2.
                    if (StringUtility.EndsWithChar(expression, ']'))
                    {
                        int openIndex = BracketMatcher.FindOpeningBracket(expression, expression.Length - 1);
                        while (openIndex > 0 && expression[openIndex - 1] == ']')
                            openIndex = BracketMatcher.FindOpeningBracket(expression, openIndex - 1);
                        if (openIndex > -1)
                        {
                            string indexText = expression.Substring(openIndex);
                            indexDepth = TextUtility.CountOccurrences(indexText, "][") + 1;
                        }
                    }

                    if (indexDepth == 1)
                    {
                        TypeNameParser.Split(elementType, out typeName, out typeArguments, out arraySuffix);
                    }
                    else
                    {
                        typeName = "";
                        typeArguments = "";
                        arraySuffix = "";
                        string currentType = elementType;
                        // Each extra level strips one layer. An array type drops its array suffix,
                        // a generic type is replaced by its own type arguments, and a plain type
                        // stops the walk, keeping its split as the result.
                        for (int level = 1; level <= indexDepth; level++)
                        {
                            TypeNameParser.Split(currentType, out typeName, out typeArguments, out arraySuffix);
                            if (level < indexDepth)
                            {
                                if (arraySuffix.Length > 0)
                                    currentType = typeName + typeArguments;

                                else if (typeArguments.Length > 0)
                                    currentType = GenericsHelper.StripAngleBrackets(typeArguments);

                                else
                                    break;
                            }
                        }
                    }
                    return true;
                }
                catch
                {
                    typeName = elementType;
                    typeArguments = "";
                    arraySuffix = "";
                    return true;
                }
            }
        }
        typeName = "";
        typeArguments = "";
        arraySuffix = "";
        return false;
    }
    /// <summary>
    /// Replaces the converted name with the mapped one and returns whether it did. The existing
    /// converted type arguments are kept unless the mapping supplies its own. A mapping whose type
    /// argument is just the current converted name, such as Foo to Box&lt;Foo&gt;, is skipped.
    /// </summary>
    bool ApplyTypeMapping()
    {
        string mappedType = ConversionState.Instance.GetMappedTypeName(ConvertedTypeName);
        if (mappedType.Length > 0)
        {
            string mappedName, mappedTypeArguments, mappedArraySuffix;
            TypeNameParser.Split(mappedType, out mappedName, out mappedTypeArguments, out mappedArraySuffix);
            if (mappedTypeArguments.Length <= 0 || ConvertedTypeName != GenericsHelper.StripAngleBrackets(mappedTypeArguments))
            {
                ConvertedTypeName = mappedName;
                if (mappedTypeArguments.Length > 0)
                    ConvertedTypeArguments = mappedTypeArguments;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Tries the symbol table first, by name and arity, and on success stores the fully qualified
    /// name. Otherwise it applies the type mapping and stores the normalized mapped name; when
    /// there is no mapping, TypeName is left unchanged.
    /// </summary>
    protected void ResolveType(out TypeSymbol typeSymbol, out bool found)
    {
        found = SymbolTable.Instance.TryFindType(TypeName, Arity, out typeSymbol);
        if (found)
            TypeName = typeSymbol.FullName;
        else
        {
            if (ApplyTypeMapping())
                TypeName = TypeNameFormatter.Normalize(ConvertedTypeName);
        }
    }
    /// <summary>
    /// When expansion is skipped, the given name and arguments are parsed once. Otherwise each
    /// alternative from TypeAlternatives.Expand is parsed on its own, a generic alternative being
    /// split at its first '&lt;', and all results are joined in order. An alternative that ends in
    /// '&gt;' but has no '&lt;' adds nothing. If Expand yields no alternatives, the original name
    /// and arguments are parsed.
    /// </summary>
    protected List<TypeArgument> GetTypeArguments(string typeName, string typeArguments, TypeReference typeReference)
    {
        if (App.SkipTypeExpansion)
            return TypeArgumentParser.Parse(typeName, typeArguments, typeReference);
        else
        {
            List<string> alternatives = TypeAlternatives.Expand(typeName, typeArguments);
            if (alternatives.Count > 0)
            {
                List<TypeArgument> results = new List<TypeArgument>();
                foreach (string alternative in alternatives)
                {
                    List<TypeArgument> parsed = null;
                    if (StringUtility.EndsWithChar(alternative, '>'))
                    {
                        int openIndex = alternative.IndexOf('<');
                        if (openIndex > -1)
                        {
                            string baseName = alternative.Substring(0, openIndex).TrimEnd();
                            string alternativeTypeArguments = alternative.Substring(openIndex);
                            parsed = TypeArgumentParser.Parse(baseName, alternativeTypeArguments, typeReference);
                        }
                    }
                    else
                        parsed = TypeArgumentParser.Parse(alternative, "", typeReference);

                    if (parsed != null)
                        results.AddRange(parsed);
                }
                return results;
            }
            else
                return TypeArgumentParser.Parse(typeName, typeArguments, typeReference);
        }
    }
}
