/*
 * Rewrites each occurrence of one member name, held in blockDelineators, inside a source string,
 * applying that member's type data through TypeServices. The public Write and TryReplaceAt methods
 * pick a scope. ReplaceWithStyle then scans the text for matches and passes each one to WriteType,
 * which applies the type and may rename the member or prefix it with a class name. Every edit
 * reports through ref positions how far the match start moved, and callers shift their scan index
 * by the same amount so that the scan continues past the edit. Outside preprocessing, a second
 * pass in WriteAllMembers rewrites member-access forms. Need, ExpressionResultName and
 * TypeServices stay mutable between calls, through SetNeed, ClearExpressionResultName and
 * RetargetType.
 */
using System.Collections.Generic;

internal sealed class MemberInvocation : TypedObject
{
    /// <summary>
    /// Every Apply call uses this object unless WriteType resolves a different type for a qualified
    /// match; RetargetType can replace it entirely.
    /// </summary>
    public global::TypeServices TypeServices { get; private set; }
    public NeedObject Need { get; private set; }
    /// <summary>
    /// When non-empty, WriteType puts this text in place of the member name wherever the name sits
    /// at a member-access position; the empty string turns that renaming off.
    /// </summary>
    public string ExpressionResultName { get; private set; }

    public MemberInvocation(string varType, bool varIsPointer, string newStatement, string castStatement, bool varIsBannedType, bool varIsPointerWrapper, string memberType, bool varIsCLIHandle, bool ifMemberRequiresTypeHandle, bool varIsArrayWrapper, TypeObject memberTypeObject, int pointerLevels, string memberTypeAfter, string originalMemberType, bool ifSourceHasUnsafeContext, bool varIfMemberIsMoved, NonStaticObject nonStaticObject, bool ifInitializerMustBeStaticObject, NeedObject needObject, string expressionResultName) : base(varType, varIsPointer, varIfMemberIsMoved, varIsCLIHandle, varIsBannedType, varIsPointerWrapper, newStatement, castStatement, pointerLevels)
    {
        this.Need = needObject;
        this.ExpressionResultName = expressionResultName;

        // Shape flags of the variable go to the base class, and the member-type data is packed
        // into a new TypeServices.
        TypeServices = new global::TypeServices(memberType, ifMemberRequiresTypeHandle, varIsArrayWrapper, memberTypeObject, ifSourceHasUnsafeContext, memberTypeAfter, originalMemberType, nonStaticObject, ifInitializerMustBeStaticObject);
    }

    /// <summary>
    /// The cast throws InvalidCastException if the base Original holds a TypedObject that is not a
    /// MemberInvocation.
    /// </summary>
    public new MemberInvocation Original => (MemberInvocation)base.Original;

    public void ClearExpressionResultName() => ExpressionResultName = "";
    public void SetNeed(NeedObject needObject, bool ifPreprocess)
    {
        this.Need = needObject;
        // The new result name is the renaming table's replacement for the member name, looked up
        // for the current pass.
        ExpressionResultName = Options.Renamings.GetReplacement(blockDelineators, ifPreprocess, ReplacementKind.None);
    }

    public bool TryReplaceAt(ref string source, ref int i, string memberAsText, bool precededByDereferenceOperator, bool ifPreprocess)
    {
        // Only members with an owning class are handled here; an empty owner name makes the method
        // return false with source and i untouched.
        if (ownerClassName.Length > 0)
        {
            // In the preprocess pass nothing is written unless TypeServices asks to replace or
            // retype during preprocessing; ReplaceWithStyle applies the same gate.
            if (ifPreprocess && !TypeServices.ReplaceDuringPreprocess && !TypeServices.RetypeDuringPreprocess)
                return false;

            string qualifier;
            int strPosMemberExpressionBeginning, strPosEndMemberExpression;

            // The qualified member expression at i is tried first; the member-access form is only
            // a fallback, and it is skipped entirely during preprocessing.
            if (MemberExpressionUtil.TryGetMemberExpression(source, blockDelineators, i, out qualifier, out strPosMemberExpressionBeginning, out strPosEndMemberExpression) && MemberExpressionUtil.IsMatchingMember(source, blockDelineators, i, Scope.Global, inFunctionWriter, inClassScope, inStructScope, inGlobalScope, qualifier, memberAsText, precededByDereferenceOperator, CodeOrigin.UserCode, false))
            {
                // Inside a function body the qualifier, end position and i are adjusted before the
                // type is written, so WriteType receives positions that match the adjusted text.
                if (inFunctionWriter)
                    ExpressionRewriter.AdjustForFunctionScope(ref source, ref qualifier, blockDelineators, inClassScope, ref strPosEndMemberExpression, ref i);

                WriteType(ref source, ifPreprocess, qualifier, ref strPosMemberExpressionBeginning, ref i, ref strPosEndMemberExpression);
                return true;
            }
            else if (TypeServices.MatchesMemberAccess && !ifPreprocess && WriteMember(ref source, Scope.Global, memberAsText, precededByDereferenceOperator, ref i))
            {
                return true;
            }
        }

        return false;
    }

    public void WriteThisMember(ref string source, string replacement, bool precededByDereferenceOperator, bool ifPreprocess)
    {
        // This is a cheap test for any whole-word occurrence; the full scan in ReplaceWithStyle
        // starts again from position 0.
        if (CharPositionInTextUtil.IndexOfWord(source, blockDelineators, 0, false, true) > -1)
            ReplaceWithStyle(ref source, Scope.ClassLevel, replacement, precededByDereferenceOperator, ifPreprocess);
    }

    public void WriteThisStaticMember(ref string source, string replacement, string instanceMemberCsName, bool precededByDereferenceOperator, bool ifPreprocess)
    {
        // Inside a function, the replacement is matched at class level; inside a class or the
        // global class, instanceMemberCsName is matched at global scope; anywhere else the call
        // does nothing.
        if (inFunctionWriter)
        {
            if (CharPositionInTextUtil.IndexOfWord(source, blockDelineators, 0, false, true) > -1)
                ReplaceWithStyle(ref source, Scope.ClassLevel, replacement, precededByDereferenceOperator, ifPreprocess);
        }
        else if (classStarted || inGlobalClass)
        {
            if (CharPositionInTextUtil.IndexOfWord(source, blockDelineators, 0, false, true) > -1)
                ReplaceWithStyle(ref source, Scope.Global, instanceMemberCsName, precededByDereferenceOperator, ifPreprocess);
        }
    }

    public void WriteScoped(ref string source, string replacement, bool precededByDereferenceOperator, bool ifPreprocess)
    {
        // This uses an identifier search rather than a word search, which pairs with the Local
        // branch of ReplaceWithStyle.
        if (CharPositionInTextUtil.IndexOfIdentifier(source, blockDelineators, 0, true) > -1)
            ReplaceWithStyle(ref source, Scope.Local, replacement, precededByDereferenceOperator, ifPreprocess);
    }

    bool WriteMember(ref string source, Scope scope, string memberAsText, bool precededByDereferenceOperator, ref int i)
    {
        // The same search settings must go to both TryGetMemberAccess and IsMatchingMemberAccess
        // so that both calls judge the same access.
        var search = new global::NameSearch(true, false, false, true, -1, -1, false, false, false);
        string _parentheticalExpressionBefore;
        int strPosMemberExpressionBeginning, strPosEndType;
        string dereferenceTypeImposedByAccessOperator;

        if (MemberExpressionUtil.TryGetMemberAccess(source, blockDelineators, i, search, out _parentheticalExpressionBefore, out strPosMemberExpressionBeginning, out strPosEndType, out dereferenceTypeImposedByAccessOperator) && MemberExpressionUtil.IsMatchingMemberAccess(source, blockDelineators, i, scope, false, inClassScope, inStructScope, inGlobalScope, _parentheticalExpressionBefore, memberAsText, search, precededByDereferenceOperator, CodeOrigin.UserCode, null, false, false, false, false))
        {
            var iOffset = strPosMemberExpressionBeginning;
            global::TypeServices.Apply(TypeServices, ref source, ref strPosMemberExpressionBeginning, ref strPosEndType, true, false);
            // Apply may move the start of the expression. For example, if the start moves from 10
            // to 14, i grows by 4 and still points at the member name.
            i = i + (strPosMemberExpressionBeginning - iOffset);
            return true;
        }
        return false;
    }

    void ReplaceWithStyle(ref string source, Scope scope, string replacement, bool precededByDereferenceOperator, bool ifPreprocess)
    {
        if (ifPreprocess && !TypeServices.ReplaceDuringPreprocess && !TypeServices.RetypeDuringPreprocess)
            return;

        // Starting at -1 makes the first search begin at 0, and the loop ends once a search
        // returns -1.
        const int iStart = -1;
        int i = iStart;
        if (scope == Scope.Local)
        {
            while ((i = CharPositionInTextUtil.IndexOfIdentifier(source, blockDelineators, i + 1, true)) > iStart)
            {
                // A cancellation returns at once and leaves any rewrites made so far in source.
                if (App.IsCancelled)
                    return;

                var strPosMemberExpressionBeginning = i;
                // The end position is taken as the name's length past i, because an unqualified
                // use has no qualifier text around it.
                var strPosEndMemberExpression = i + blockDelineators.Length;

                // Only bare uses are written, with an empty qualifier, so WriteType keeps the
                // stored TypeServices unless an empty name resolves.
                if (MemberExpressionUtil.IsUnqualifiedUse(source, blockDelineators, i, precededByDereferenceOperator, false))
                    WriteType(ref source, ifPreprocess, "", ref strPosMemberExpressionBeginning, ref i, ref strPosEndMemberExpression);
            }
        }
        else
        {
            while ((i = CharPositionInTextUtil.IndexOfWord(source, blockDelineators, i + 1, false, true)) > iStart)
            {
                if (App.IsCancelled)
                    return;

                string qualifier;
                int strPosMemberExpressionBeginning, strPosEndMemberExpression;

                if (MemberExpressionUtil.TryGetMemberExpression(source, blockDelineators, i, out qualifier, out strPosMemberExpressionBeginning, out strPosEndMemberExpression) && MemberExpressionUtil.IsMatchingMember(source, blockDelineators, i, scope, inFunctionWriter, inClassScope, inStructScope, inGlobalScope, qualifier, replacement, precededByDereferenceOperator, CodeOrigin.UserCode, false))
                    WriteType(ref source, ifPreprocess, qualifier, ref strPosMemberExpressionBeginning, ref i, ref strPosEndMemberExpression);
            }
        }

        // Member-access forms are rewritten in a separate pass after the scan, and never during
        // preprocessing.
        if (TypeServices.MatchesMemberAccess && !ifPreprocess)
            WriteAllMembers(ref source, scope, replacement, precededByDereferenceOperator);
    }

    void WriteType(ref string source, bool ifPreprocess, string replacement, ref int strPosMemberExpressionBeginning, ref int i, ref int iAfterTarget)
    {
        global::TypeServices typeServices;
        // These are copies because TryResolve takes them by ref; the stored TypeServices keeps its
        // own values.
        string _typeBefore = TypeServices.TypeBefore;
        string _typeAfter = TypeServices.TypeAfter;
        string _originalVisitedName = TypeServices.OriginalName;
        int lengthToThis;

        // If the qualifier resolves to a type, a fresh TypeServices is built from the resolved
        // pieces with all flags off; otherwise the member's own TypeServices is applied.
        if (TypeNameResolver.TryResolve("", TypeServices.Qualifier, replacement, ref _typeBefore, ref _typeAfter, ref _originalVisitedName, false))
        {
            TypeObject typeObject = ConversionContext.Current.ReferencedType(_typeBefore);
            typeServices = new global::TypeServices(_typeBefore, false, false, typeObject, false, _typeAfter, _originalVisitedName, new NonStaticObject(), false);
        }
        else
        {
            typeServices = TypeServices;
        }

        lengthToThis = strPosMemberExpressionBeginning;
        global::TypeServices.Apply(typeServices, ref source, ref strPosMemberExpressionBeginning, ref iAfterTarget, false, ifPreprocess);
        // i is shifted by the distance the match start moved, the same bookkeeping used in
        // WriteMember.
        i = i + (strPosMemberExpressionBeginning - lengthToThis);

        // During preprocessing only the type is applied; renaming and qualification wait for the
        // main pass.
        if (ifPreprocess)
            return;

        // Outside a function, a successful initializer rewrite consumes this match and no renaming
        // follows.
        if (!inFunctionWriter && ExpressionRewriter.TryWriteInitializer(ref source, blockDelineators, typeServices, i, iAfterTarget))
            return;

        // Renaming or qualifying happens only where the name sits at a member-access position; the
        // bounds check keeps i inside the string.
        if (i < source.Length && CharPositionInTextUtil.IsMemberAccessAt(source, i, blockDelineators, false, true, true))
        {
            string newInvocation = "";

            if (ExpressionResultName.Length > 0)
            {
                // A class-name prefix is chosen only for a static member used without a qualifier
                // whose result name is global: the owning class inside a function, the global
                // class elsewhere.
                if (isStaticMember && replacement.Length == 0)
                {
                    if (ConversionContext.Current.IsGlobalName(ExpressionResultName) || ConversionContext.Current.IsGlobalMemberOf(blockDelineators, ExpressionResultName))
                    {
                        if (inFunctionWriter)
                            newInvocation = ownerClassName;
                        else
                            newInvocation = GlobalClassWriter.GlobalClassName;
                    }
                }

                // The name is swapped for the result name whether or not a prefix was chosen, and
                // the prefix is then inserted at the same i, ahead of the new name.
                source = TextUtil.ReplaceAt(source, i, blockDelineators.Length, ExpressionResultName);
            }
            else if (isStaticMember && replacement.Length == 0 && ConversionContext.Current.IsGlobalMember(blockDelineators))
            {
                if (inFunctionWriter)
                    newInvocation = ownerClassName;
                else
                    newInvocation = GlobalClassWriter.GlobalClassName;
            }

            if (newInvocation.Length > 0)
            {
                // For example, an owner class named Foo inserts "Foo." at i and i grows by 4, so
                // it points again at the name.
                source = source.Insert(i, $"{newInvocation}.");
                i += $"{newInvocation}.".Length;
            }
        }
    }

    void WriteAllMembers(ref string source, Scope scope, string memberAsText, bool precededByDereferenceOperator)
    {
        const int iStart = -1;
        for (int i = iStart;
            (i = CharPositionInTextUtil.IndexOfWord(source, blockDelineators, i + 1, false, true)) > iStart;)
        {
            if (App.IsCancelled)
                return;

            var search = new global::NameSearch(true, false, false, true, -1, -1, false, false, false);
            int i2, i3;
            string _parentheticalExpressionBefore2;

            // Each match gets a fresh search object, with the same settings as in WriteMember.
            if (MemberExpressionUtil.TryGetMemberAccess(source, blockDelineators, i, search, out _parentheticalExpressionBefore2, out i2, out i3, out var dereferenceTypeImposedByAccessOperator) && MemberExpressionUtil.IsMatchingMemberAccess(source, blockDelineators, i, scope, false, inClassScope, inStructScope, inGlobalScope, _parentheticalExpressionBefore2, memberAsText, search, precededByDereferenceOperator, CodeOrigin.UserCode, null, false, false, false, false))
            {
                var i4 = i2;
                global::TypeServices.Apply(TypeServices, ref source, ref i2, ref i3, true, false);
                // i is shifted by the distance the expression start moved, so the next word search
                // begins past the rewritten text.
                i += i2 - i4;
            }
        }
    }

    public void RetargetType(List<string> originalTypes, List<string> newTypes)
    {
        // The two lists are treated as parallel; if either is null or their counts differ, nothing
        // changes.
        if (originalTypes != null && newTypes != null && originalTypes.Count == newTypes.Count)
        {
            for (int i = 0; i < originalTypes.Count; i++)
            {
                // The first original type equal to TypeBefore wins. For example, with
                // originalTypes A, B and newTypes X, Y, a TypeBefore of B splits Y and rebuilds
                // TypeServices from it, dropping the earlier flags and NonStaticObject.
                if (TypeServices.TypeBefore == originalTypes[i])
                {
                    string typeBefore, typeAfter, originalName;
                    TypeNameParser.Split(newTypes[i], out typeBefore, out typeAfter, out originalName);
                    TypeServices = new global::TypeServices(typeBefore, false, false, ConversionContext.Current.ReferencedType(typeBefore), false, typeAfter, originalName, new NonStaticObject(), false);
                    return;
                }
            }
        }
    }
}
