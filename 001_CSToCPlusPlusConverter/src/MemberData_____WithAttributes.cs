/*
 * Holds the search criteria for one attributed field, method or property and decides whether a
 * piece of member text matches them. The constructor copies its inputs, works out parameter counts
 * and builds a MethodSignatureChecker for methods and properties. CheckForOverloads compares this
 * entry with others of the same name and flags both sides when their parameter types differ.
 * IsAMatch filters candidates by member kind, override status and declaring type or namespace. Its
 * parameter-signature filter only applies once CheckForOverloads has set OverrideDetected, so
 * overload checking should run first.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// Concrete subclasses supply MyMemberData, which gives the return, converted and collection types
/// and the virtual flag used during matching.
/// </summary>
internal abstract class MemberData_____WithAttributes
{
    // Input

    public readonly MemberType Type;
    public readonly bool IsBeingSearchedFor;
    public readonly string Name;
    public readonly bool LookForMethodOverriders;
    public readonly string TypeName;
    public readonly string AttributeParamsString;
    public readonly int AttributeParamsCount;
    public readonly bool AttributeApplyToMember;
    public readonly AttributeSearches Searches;
    public readonly bool IncludeConstructors;
    public readonly bool OtherAccessRequired;
    public readonly MethodSignatureChecker MethodDataToLookFor;
    public readonly int NumberOfParams;
    public readonly int NumberOfAnonymousTypeParamsDetected;
    public readonly List<ParamData> ParamDataList;
    public readonly bool ParamDataListEndsWithParamsArray;
    public readonly bool MatchByParamCountOnly;
    public readonly bool FirstWordAfterMemberNameMustBeGreaterThan;

    // Match

    public abstract MemberData MyMemberData { get; }
    /// <summary>
    /// Only CheckForOverloads sets this, on this entry and on the compared entry. Nothing in this
    /// class clears it.
    /// </summary>
    public bool OverrideDetected { get; private set; }

    public MemberData_____WithAttributes(MemberType ofType, string name,
        bool attributeApplyToMember, bool lookForMethodOverriders, string typeName, string attributeParamsString,
        int attributeParamsCount, bool matchByParamCountOnly, bool firstWordAfterMemberNameMustBeGreaterThan, List<ParamData> paramDataList,
        int numberOfAnonymousTypeParamsDetected, AttributeSearches searches, bool includeOtherAccess,
        bool includeConstructors, bool signatureMatchByParamCountOnly)
    {
        // Input

        Name = name;
        LookForMethodOverriders = lookForMethodOverriders;
        TypeName = typeName;
        AttributeParamsString = attributeParamsString;
        AttributeParamsCount = attributeParamsCount;
        Searches = searches;
        Type = ofType;
        FirstWordAfterMemberNameMustBeGreaterThan = firstWordAfterMemberNameMustBeGreaterThan;

        ParamDataList = paramDataList;
        // When no parameter list is given, NumberOfParams and the anonymous-type count stay 0 and
        // the params-array flag stays false. The numberOfAnonymousTypeParamsDetected argument is
        // then ignored.
        if (ParamDataList != null)
        {
            NumberOfParams = ParamDataList.Count;
            NumberOfAnonymousTypeParamsDetected = numberOfAnonymousTypeParamsDetected;
            // For example, three parameters whose last has HasParamsArray gives true. Zero
            // parameters gives false without indexing the list.
            ParamDataListEndsWithParamsArray = NumberOfParams > 0 && ParamDataList[NumberOfParams - 1].HasParamsArray;
        }

        IncludeConstructors = includeConstructors;
        AttributeApplyToMember = attributeApplyToMember;
        MatchByParamCountOnly = matchByParamCountOnly;

        // Fields get no checker, so MethodDataToLookFor stays null for them.
        if (ofType == MemberType.Methods)
        {
            // The fourth argument is true only when the method has at least one parameter.
            MethodDataToLookFor = new (includeOtherAccess, false, false, (NumberOfParams > 0),
                NumberOfParams, NumberOfAnonymousTypeParamsDetected, ParamDataListEndsWithParamsArray, lookForMethodOverriders,
                signatureMatchByParamCountOnly);
        }
        else if (ofType == MemberType.Properties)
            MethodDataToLookFor = new (false, false, true, false, 0, 0, false, lookForMethodOverriders, false);

        OtherAccessRequired = includeOtherAccess;
        // Fields and properties are always searched for. Methods are searched for only when other
        // access is included.
        IsBeingSearchedFor = (includeOtherAccess || ofType == MemberType.Fields || ofType == MemberType.Properties);
    }

    public void CheckForOverloads(List<MemberData_____WithoutReturnType> attributedList)
    {
        // Both entries need parameters and compatible counts. The other entry's parameter count
        // must be at least this entry's anonymous-type count, and its anonymous-type count at most
        // this entry's parameter count. For example, this entry with 2 parameters (1 anonymous)
        // and another with 3 (0 anonymous) passes both tests.
        if (NumberOfParams > 0)
            for (int i = 0; i < attributedList.Count; i++)
                if (attributedList[i].NumberOfParams > 0)
                    if (attributedList[i].NumberOfParams >= NumberOfAnonymousTypeParamsDetected && attributedList[i].NumberOfAnonymousTypeParamsDetected <= NumberOfParams)
                        if (App.CompleteOverloadCheck || attributedList[i].LookForMethodOverriders == LookForMethodOverriders)
                            if (Name == attributedList[i].Name)
                                for (int j = 0; j < NumberOfParams; j++)
                                {
                                    // Only the common prefix is compared. With 3 parameters here
                                    // and 2 there, j runs 0 and 1 and then stops.
                                    if (j == attributedList[i].ParamDataList.Count)
                                        break;

                                    // A different generic argument count at the same position
                                    // marks both entries as overloaded.
                                    if (ParamDataList[j].GenericsCount != attributedList[i].ParamDataList[j].GenericsCount)
                                    {
                                        OverrideDetected = true;
                                        attributedList[i].OverrideDetected = true;
                                    }
                                    else if (ParamDataList[j].GenericsMinimum != attributedList[i].ParamDataList[j].GenericsMinimum)
                                    {
                                        OverrideDetected = true;
                                        attributedList[i].OverrideDetected = true;
                                    }
                                    else if (ParamDataList[j].ConvertedType != attributedList[i].ParamDataList[j].ConvertedType || ParamDataList[j].GenericsText != attributedList[i].ParamDataList[j].GenericsText)
                                    {
                                        OverrideDetected = true;
                                        attributedList[i].OverrideDetected = true;

                                        // Alternative parameter names are recorded only in this
                                        // branch, not when the difference is in generics count or
                                        // minimum.
                                        if (ParamDataList[j].OriginalName != attributedList[i].ParamDataList[j].OriginalName)
                                        {
                                            ParamDataList[j].CheckForOverloads.Add(attributedList[i].ParamDataList[j].OriginalName);
                                            attributedList[i].ParamDataList[j].CheckForOverloads.Add(ParamDataList[j].OriginalName);
                                        }
                                    }
                                }
    }

    public void MemberCollectionType(out string type, out string collectionType, out string genericsText, out bool convertNamespace)
    {
        convertNamespace = false;

        // A non-negative namespace index ties this search to a namespace conversion entry, which
        // takes precedence over the member's own types.
        if (Searches._namespaceIndex > -1)
        {
            string converted = TypeAndNamespaces.NamespacesConvert.GetValue(Searches._namespaceIndex);

            // An empty conversion falls back to the member's return type, with empty collection
            // and generics text.
            if (converted.Length > 0)
            {
                StringFunctions.ConvertString(converted, out type, out collectionType, out genericsText);
                convertNamespace = true;
            }
            else
            {
                type = MyMemberData.ReturnType;
                collectionType = "";
                genericsText = "";
            }
        }
        else
        {
            type = MyMemberData.ReturnType;
            collectionType = MyMemberData.CollectionType;
            genericsText = MyMemberData.GenericsText;
        }
    }
    /// <summary>
    /// Mirrors MemberCollectionType but reports ConvertedType and ConvertedCollectionType. Generics
    /// text is still the unconverted GenericsText.
    /// </summary>
    public void ConvertedMemberCollectionType(out string type, out string collectionType, out string genericsText, out bool convertNamespace)
    {
        convertNamespace = false;

        if (Searches._namespaceIndex > -1)
        {
            string converted = TypeAndNamespaces.NamespacesConvert.GetValue(Searches._namespaceIndex);

            if (converted.Length > 0)
            {
                StringFunctions.ConvertString(converted, out type, out collectionType, out genericsText);
                convertNamespace = true;
            }
            else
            {
                type = MyMemberData.ConvertedType;
                collectionType = "";
                genericsText = "";
            }
        }
        else
        {
            type = MyMemberData.ConvertedType;
            collectionType = MyMemberData.ConvertedCollectionType;
            genericsText = MyMemberData.GenericsText;
        }
    }

    /// <summary>
    /// The three ref test strings act as a cache. They are filled by
    /// SeparateMemberNameFromDeclaringType only while testDeclaringNamespace is null, so callers
    /// can reuse the split across calls for the same declaring type.
    /// </summary>
    public bool IsAMatch(string memberText, string declaringTypeName, string declaringTypeNameAndNamespace, MemberType ofType, 
        bool otherAccess, ref string testDeclaringNamespace, ref string testDeclaringTypeName, ref string testDeclaringOnlyTypeName, out bool isMemberOverrider)
    {
        isMemberOverrider = false;

        // MemberType.All lets any member kind through to the kind-specific checks.
        if (ofType != MemberType.All && ofType != Type)
            return false;

        bool memberOverrider = false;

        // Each override check returns false to reject the text outright, and reports through
        // memberOverrider whether the text is an override.
        if (Type == MemberType.Fields)
        {
            if (!MemberCheckData.IsMemberAnOverride(memberText, out memberOverrider))
                return false;
        }
        else if (Type == MemberType.Methods)
        {
            if (!MemberCheckData.IsMethodAnOverride(memberText, NumberOfParams, NumberOfAnonymousTypeParamsDetected, ParamDataListEndsWithParamsArray, out memberOverrider))
                return false;
        }
        else if (Type == MemberType.Properties)
        {
            if (!MemberCheckData.IsPropertyAnOverride(memberText, declaringTypeName, out memberOverrider))
                return false;
        }

        // An override is accepted only if this entry is being searched for and the underlying
        // member is virtual.
        if (memberOverrider)
        {
            if (!IsBeingSearchedFor)
                return false;

            if (!MyMemberData.IsVirtual)
                return false;
        }

        bool foundTypeName = false;
        // When looking for overriders, the full declaring type and namespace must match the
        // attribute parameter string.
        if (LookForMethodOverriders && CommonConversionFunctions.IsTypeNameMatch(declaringTypeNameAndNamespace, AttributeParamsString))
            foundTypeName = true;

        // The namespace fallback runs when not looking for overriders, or when a complete overload
        // check is on and the type was not already found.
        if (!LookForMethodOverriders || (!foundTypeName && App.CompleteOverloadCheck))
        {
            if (testDeclaringNamespace == null)
                CommonConversionFunctions.SeparateMemberNameFromDeclaringType(declaringTypeNameAndNamespace, 
                    out testDeclaringNamespace, out testDeclaringTypeName, out testDeclaringOnlyTypeName, false, false);

            if (testDeclaringNamespace.Length > 0 && CommonConversionFunctions.IsTypeNameMatch(testDeclaringNamespace, AttributeParamsString))
            {
                // A namespace-only match, with an empty type name, counts only when the search is
                // tied to neither a namespace nor a type index.
                if (testDeclaringTypeName.Length == 0)
                {
                    if (Searches._namespaceIndex == -1 && Searches._typeIndex == -1)
                        foundTypeName = true;
                }
                else
                    foundTypeName = true;
            }
        }

        if (foundTypeName)
        {
            // Parameter checks apply only to methods with a parameter list. Other matches succeed
            // on the type or namespace test alone.
            if (Type == MemberType.Methods && NumberOfParams > 0 && ParamDataList != null)
            {
                // If the qualified name, declaring type plus "." plus Name, or its opening
                // parenthesis is not found, the method is accepted without parameter checks.
                int nameIndex = StringFunctions.IndexOf(memberText, 0, declaringTypeNameAndNamespace + "." + Name);

                if (nameIndex > -1)
                {
                    int startParen = AttributeFunctions.IndexOfFirstOpenParen(memberText, nameIndex);

                    if (startParen > -1)
                    {
                        string parameterText = AttributeFunctions.TextBetweenParens(memberText, nameIndex, startParen);

                        if (parameterText.Length > 0)
                        {
                            ParameterFunctions.GetFirstParameterPositionsAndNames(ref parameterText, NumberOfParams, ParamDataList, 
                                out List<int> paramInfoIndexes, out bool usesAnonymousMethod);

                            // Parameter text that uses an anonymous method is rejected.
                            if (usesAnonymousMethod)
                                return false;

                            // Once overloads are known, a method whose parameter text does not
                            // match the searched signature is rejected here, leaving the
                            // decision to the overload-specific entry.
                            if (OverrideDetected && !MemberAttributeFunctions.MatchParamSignatures(TextParser.SplitParameters(parameterText, ',', false), NumberOfParams, MethodDataToLookFor, ParamDataList))
                                return false;
                        }
                    }
                }
            }

            // The override flag is reported only on a successful match. Every rejection leaves it
            // false.
            isMemberOverrider = memberOverrider;
            return true;
        }

        return false;
    }
}
