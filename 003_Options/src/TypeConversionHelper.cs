/*
 * Decides whether a type name as written, seen in the context of an enclosing type or a namespace
 * list, can denote a given resolved, qualified type name. It also classifies nullable forms in
 * declarations and in expressions. Every comparison is switched by App.CaseInsensitiveSource:
 * case-insensitive checks go through CSharpHelperMethods overloads with extra arguments, and exact
 * checks go through ConversionHelperMethods. The nullable declaration checks first split a line
 * with GenericVariableDeclarationCheck into outer type, type arguments and remainder, then test
 * the outer type with IsTypeAnyOfNullableForms and usually unwrap the first type argument. State
 * is read, not written, from App settings, FileDependencies.CurrentConvertedFile and
 * TorbeLio.LastNamespacesUsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static partial class TypeConversionHelper
{
    #region Type Name Matching Methods

    /// <summary>
    /// Returns true when innerType, written inside outerType, can stand for resolvedInnerType. The
    /// case is chosen by which of the two names is empty and whether outerType is qualified. When
    /// the resolved name is shorter than the written one, only the type-parameter check and the
    /// namespace-list check at the end can still succeed.
    /// </summary>
    private static bool GenericTypeStringedWithResolvedInner(string innerType, string resolvedInnerType, string outerType)
    {
        if (resolvedInnerType.Length >= innerType.Length)
        {
            // For a Java target, a bare written name matches its java.lang form. For example,
            // written "String" and resolved "java.lang.String" give true.
            if (App.TargetIsJava && resolvedInnerType.Contains(".") && (resolvedInnerType == ("java.lang." + innerType)))
                return true;

            // With no written inner name, outerType is compared with the resolved name on its own.
            if (innerType.Length == 0)
            {
                if (App.CaseInsensitiveSource)
                {
                    if (CSharpHelperMethods.QualifiedTypesMatchByName(outerType, resolvedInnerType))
                        return true;
                    else if (outerType.Contains(".") && CSharpHelperMethods.StartsWithXOutsideAnyGenericTypes(outerType, 0, resolvedInnerType + ".", false, false, false))
                        return true;
                }
                else
                {
                    // Either the two names are equal, or outerType lies under the resolved name.
                    // For example, outer "A.B.C" with resolved "A.B" gives true.
                    if (outerType == resolvedInnerType)
                        return true;
                    else if (outerType.Contains(".") && ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(outerType, resolvedInnerType + "."))
                        return true;
                }
            }
            else if (outerType.Length == 0)
            {
                if (App.CaseInsensitiveSource)
                {
                    if (innerType.Contains(".") && CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(innerType, -1, "." + resolvedInnerType, false, false, false))
                        return true;
                }
                else if (innerType.Contains(".") && ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(innerType, "." + resolvedInnerType))
                    return true;
            }
            else if (outerType.Contains("."))
            {
                // For a Java target, the parts to walk come from the current file's namespace
                // rather than from outerType, unless that namespace is empty.
                string[] outerTypeNameParts;
                string currentFilesNamespaceName = "";
                if (App.TargetIsJava)
                {
                    currentFilesNamespaceName = FileDependencies.CurrentConvertedFile.FileNamespaceName;
                    if (currentFilesNamespaceName.Length > 0)
                    {
                        string qualifiedCurrentFilesNamespaceName = FileDependencies.CurrentConvertedFile.QualifiedNamespaceNameWithoutGlobalAndStd;
                        if (qualifiedCurrentFilesNamespaceName.Length > 0)
                        {
                            outerTypeNameParts = CSharpHelperMethods.SplitWithIndexOfLimit(
                                currentFilesNamespaceName.Replace('.', '*') + "." + qualifiedCurrentFilesNamespaceName, '.', false);
                            outerTypeNameParts[0] = outerTypeNameParts[0].Replace('*', '.');
                        }
                        else
                            outerTypeNameParts = new string[] { currentFilesNamespaceName };
                    }
                    else
                        outerTypeNameParts = CSharpHelperMethods.SplitWithIndexOfLimit(outerType, '.', false);
                }
                else
                    outerTypeNameParts = CSharpHelperMethods.SplitWithIndexOfLimit(outerType, '.', false);

                // Grows one part at a time from the outer name's leading parts. At each step,
                // qualifierPart plus innerType is tried against the resolved name, either as an
                // exact match or as a dotted suffix.
                string qualifierPart = "";
                // Worked case: outer "N.Outer", inner "Inner", resolved "N.Outer.Inner". At j=0,
                // "N" does not start the inner name, so qualifierPart becomes "N." and "N.Inner"
                // fails. At j=1, qualifierPart becomes "N.Outer." and "N.Outer.Inner" equals the
                // resolved name.
                for (int j = 0; j < outerTypeNameParts.Length; j++)
                {
                    // This branch is taken when the inner name equals this outer part or begins
                    // with it plus a dot. The candidate is then tried before the part is appended,
                    // so the part is not doubled.
                    if ((App.CaseInsensitiveSource && (CSharpHelperMethods.QualifiedTypesMatchByName(innerType, outerTypeNameParts[j]) || (innerType.Contains(".") && CSharpHelperMethods.StartsWithXOutsideAnyGenericTypes(innerType, 0, outerTypeNameParts[j] + ".", false, false, false))))
                        || (!App.CaseInsensitiveSource && ((innerType == outerTypeNameParts[j]) || (innerType.Contains(".") && ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(innerType, outerTypeNameParts[j] + ".")))))
                    {
                        if (App.CaseInsensitiveSource)
                        {
                            string resolvedSuffix = qualifierPart + innerType;
                            if (CSharpHelperMethods.QualifiedTypesMatchByName(resolvedSuffix, resolvedInnerType))
                                return true;
                            else if (CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(resolvedSuffix, -1, "." + resolvedInnerType, false, false, false))
                                return true;
                        }
                        else if (App.TargetIsJava)
                        {
                            string innerTypeQualified = qualifierPart + innerType;
                            if (innerTypeQualified == resolvedInnerType)
                                return true;
                            else if (!ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(innerTypeQualified, currentFilesNamespaceName + ".") && ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(innerTypeQualified, "." + resolvedInnerType))
                                return true;
                        }
                        else
                        {
                            string innerTypeQualified = qualifierPart + innerType;
                            if (innerTypeQualified == resolvedInnerType)
                                return true;
                            else if (ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(innerTypeQualified, "." + resolvedInnerType))
                                return true;
                        }

                        // The last outer part is never appended in this branch. With inner
                        // "Outer.Inner" in outer "N.Outer", the final step tries "N.Outer.Inner"
                        // and does not build "N.Outer.Outer.Inner".
                        if (j < outerTypeNameParts.Length - 1)
                        {
                            qualifierPart = qualifierPart + outerTypeNameParts[j] + ".";
                            string resolvedSuffix = qualifierPart + innerType;
                            if (App.CaseInsensitiveSource)
                            {
                                if (CSharpHelperMethods.QualifiedTypesMatchByName(resolvedSuffix, resolvedInnerType))
                                    return true;
                                else if (CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(resolvedSuffix, -1, "." + resolvedInnerType, false, false, false))
                                    return true;
                            }
                            else if (App.TargetIsJava)
                            {
                                if (resolvedSuffix == resolvedInnerType)
                                    return true;
                                else if (!ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(resolvedSuffix, currentFilesNamespaceName + ".") && ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(resolvedSuffix, "." + resolvedInnerType))
                                    return true;
                            }
                            else
                            {
                                if (resolvedSuffix == resolvedInnerType)
                                    return true;
                                else if (ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(resolvedSuffix, "." + resolvedInnerType))
                                    return true;
                            }
                        }
                    }
                    else
                    {
                        // The part does not begin the inner name, so it can only be a further
                        // qualifier and is always appended before trying again.
                        qualifierPart = qualifierPart + outerTypeNameParts[j] + ".";
                        string resolvedSuffix = qualifierPart + innerType;
                        if (App.CaseInsensitiveSource)
                        {
                            if (CSharpHelperMethods.QualifiedTypesMatchByName(resolvedSuffix, resolvedInnerType))
                                return true;
                            else if (CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(resolvedSuffix, -1, "." + resolvedInnerType, false, false, false))
                                return true;
                        }
                        else
                        {
                            if (resolvedSuffix == resolvedInnerType)
                                return true;

                            if (ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(resolvedSuffix, "." + resolvedInnerType))
                                return true;
                        }
                    }
                }
            }
            else
            {
                if (App.CaseInsensitiveSource && CSharpHelperMethods.StartsWithXOutsideAnyGenericTypes(innerType, 0, outerType + ".", false, false, false) && CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(innerType, -1, "." + resolvedInnerType, false, false, false))
                    return true;

                if (!App.CaseInsensitiveSource && ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(innerType, outerType + ".") && ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(innerType, "." + resolvedInnerType))
                    return true;

                // For an unqualified outer name, the outer name is put before the inner name. With
                // outer "Outer" and inner "Inner", both resolved "Outer.Inner" and resolved
                // "Inner" match, the second through the dotted-suffix test.
                string outerQualifiedInnerType = outerType + "." + innerType;
                if (App.CaseInsensitiveSource)
                {
                    if (CSharpHelperMethods.QualifiedTypesMatchByName(outerQualifiedInnerType, resolvedInnerType))
                        return true;
                    else if (CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(outerQualifiedInnerType, -1, "." + resolvedInnerType, false, false, false))
                        return true;
                }
                else
                {
                    if (outerQualifiedInnerType == resolvedInnerType)
                        return true;
                    else if (ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(outerQualifiedInnerType, "." + resolvedInnerType))
                        return true;
                }
            }
        }

        // This check runs regardless of the length guard above, and it lets IsTypeParameterName
        // decide for a non-empty written name.
        if (innerType.Length > 0 && IsTypeParameterName(innerType, resolvedInnerType))
            return true;

        if (App.CaseInsensitiveSource)
        {
            // The last fallback prefixes each namespace in TorbeLio.LastNamespacesUsed to the
            // written name. For example, an entry "System.Text" with inner "StringBuilder" matches
            // resolved "System.Text.StringBuilder". It applies only when the resolved name is
            // qualified and strictly longer than the written one.
            if (App.ReliesOnUsingToUnderstandExternallyAddedNames && resolvedInnerType.Contains(".") && (innerType.Length > 0) && (resolvedInnerType.Length > innerType.Length))
            {
                foreach (string nextStr in TorbeLio.LastNamespacesUsed)
                {
                    if (CSharpHelperMethods.QualifiedTypesMatchByName(resolvedInnerType, nextStr + "." + innerType))
                        return true;
                }
            }
        }
        else if (App.MatchLastNamespacesUsed && App.ReliesOnUsingToUnderstandExternallyAddedNames && resolvedInnerType.Contains(".") && (innerType.Length > 0) && (resolvedInnerType.Length > innerType.Length))
        {
            foreach (string nextStr in TorbeLio.LastNamespacesUsed)
            {
                if (resolvedInnerType == (nextStr + "." + innerType))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks each non-empty entry of xList against the resolved name. A null list, or a resolved
    /// name shorter than the written one, gives false at once.
    /// </summary>
    private static bool GenericTypeStringedAmongXListResolvedWithWNamespace(string innerType, string resolvedInnerType, List<string> xList)
    {
        if (resolvedInnerType.Length < innerType.Length)
            return false;

        if (xList == null)
            return false;

        foreach (string nextStr in xList)
        {
            if (nextStr.Length != 0)
            {
                // With no written inner name, an entry matches when it equals the resolved name.
                // When the resolved name has no qualifier, an entry also matches when it lies
                // under that name.
                if (innerType.Length == 0)
                {
                    if (App.CaseInsensitiveSource)
                    {
                        if (CSharpHelperMethods.QualifiedTypesMatchByName(nextStr, resolvedInnerType))
                            return true;
                    }
                    else if (nextStr == resolvedInnerType)
                        return true;

                    if (ExpressionHelper.GetQualifier(resolvedInnerType).Length == 0)
                    {
                        if (App.CaseInsensitiveSource)
                        {
                            if (nextStr.Contains(".") && CSharpHelperMethods.StartsWithXOutsideAnyGenericTypes(nextStr, 0, resolvedInnerType + ".", false, false, false))
                                return true;
                        }
                        else if (nextStr.Contains(".") && ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(nextStr, resolvedInnerType + "."))
                            return true;
                    }
                }
                else if (App.CaseInsensitiveSource)
                {
                    // The resolved name must end in a dot plus the written name. An entry then
                    // matches when it equals the resolved qualifier or lies under it.
                    if (resolvedInnerType.Contains(".") && CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(resolvedInnerType, -1, "." + innerType, false, false, false))
                    {
                        string resolvedQualifier = ExpressionHelper.GetQualifier(resolvedInnerType);
                        if (resolvedQualifier.Length == 0)
                        {
                            if (CSharpHelperMethods.QualifiedTypesMatchByName(nextStr, resolvedInnerType) || (nextStr.Contains(".") && CSharpHelperMethods.StartsWithXOutsideAnyGenericTypes(nextStr, 0, resolvedInnerType + ".", false, false, false)))
                                return true;
                        }
                        else if (CSharpHelperMethods.QualifiedTypesMatchByName(nextStr, resolvedQualifier) || (nextStr.Contains(".") && CSharpHelperMethods.StartsWithXOutsideAnyGenericTypes(nextStr, 0, resolvedQualifier + ".", false, false, false)))
                            return true;

                        // The length bound allows nothing between entry and written name. Entry
                        // "A.B" with inner "C" passes for "A.B.C" (3+1+1 ≥ 5) but fails for
                        // "A.B.X.C" (5 < 7).
                        if (CSharpHelperMethods.StartsWithXOutsideAnyGenericTypes(resolvedInnerType, 0, nextStr + ".", false, false, false) && (nextStr.Length + innerType.Length + 1 >= resolvedInnerType.Length))
                            return true;
                    }
                }
                else if (resolvedInnerType.Contains(".") && ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(resolvedInnerType, "." + innerType))
                {
                    string resolvedQualifier = ExpressionHelper.GetQualifier(resolvedInnerType);
                    if (resolvedQualifier.Length == 0)
                    {
                        if (nextStr == resolvedInnerType || ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(nextStr, resolvedInnerType + "."))
                            return true;
                    }
                    else if (nextStr == resolvedQualifier || ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(nextStr, resolvedQualifier + "."))
                        return true;

                    if (ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(resolvedInnerType, nextStr + ".") && (nextStr.Length + innerType.Length + 1 >= resolvedInnerType.Length))
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when some entry, used as a namespace, qualifies the written name into exactly
    /// the resolved name. An unqualified resolved name, a null list, or a resolved name shorter
    /// than the written one gives false.
    /// </summary>
    private static bool GenericTypeStringedAmongXListResolvedWithInner(string innerType, string resolvedInnerType, List<string> xList)
    {
        if (resolvedInnerType.Length < innerType.Length)
            return false;

        if (xList == null)
            return false;

        if (resolvedInnerType.Contains("."))
        {
            foreach (string nextStr in xList)
            {
                // With no written inner name, it is enough that the resolved name starts with the
                // entry and a dot.
                if (innerType.Length == 0)
                {
                    if (App.CaseInsensitiveSource)
                    {
                        if (CSharpHelperMethods.StartsWithXOutsideAnyGenericTypes(resolvedInnerType, 0, nextStr + ".", false, false, false))
                            return true;
                    }
                    else if (ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(resolvedInnerType, nextStr + "."))
                        return true;
                }
                else if (App.CaseInsensitiveSource)
                {
                    // For example, entry "System.Collections.Generic" with inner "List" matches
                    // resolved "System.Collections.Generic.List".
                    if (CSharpHelperMethods.QualifiedTypesMatchByName(nextStr + "." + innerType, resolvedInnerType))
                        return true;
                }
                else if (nextStr + "." + innerType == resolvedInnerType)
                    return true;
            }
        }

        return false;
    }

    #endregion

    #region Nullable Type Conversion Methods

    /// <summary>
    /// Given the span of a nullable instance in lineStr, from nullableStartIndex up to
    /// nullableEndIndex, this looks for an operator just left of the span and then just right of
    /// it, and files a manual-adjustment report. The left chain sets one flag at most, and the
    /// right side is inspected only when none is set. So at most one of the three flags ends up
    /// set.
    /// </summary>
    public static void ReportComparisonOperatorInvolvingNullableTypeInstance(string lineStr, int nullableStartIndex, int nullableEndIndex)
    {
        char charAfterNullable;
        // When the span reaches the end of the line there is no following character, and '\0'
        // stands in so that the check below passes.
        if (nullableEndIndex == lineStr.Length)
            charAfterNullable = '\0';
        else
            charAfterNullable = CSharpHelperMethods.NextNonSpaceChar(lineStr, nullableEndIndex);

        // Member access, indexing and calls on the nullable instance are not reported:
        if (charAfterNullable == '.' || charAfterNullable == '[' || charAfterNullable == '(')
            return;

        string leftOfOpPart = lineStr.Substring(0, nullableStartIndex).TrimEnd();

        bool bitwiseOpFound = false;
        bool arithmeticOpFound = false;
        bool comparisonOpFound = false;

        // A single '&' counts as bitwise, but "&&" does not, so "a & x" is reported and "a && x"
        // is not. The same rule holds for '|' and "||".
        if (ConversionHelperMethods.EndsWithChar(leftOfOpPart, '&') && !ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(leftOfOpPart, "&&"))
            bitwiseOpFound = true;
        else if (ConversionHelperMethods.EndsWithChar(leftOfOpPart, '|') && !ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(leftOfOpPart, "||"))
            bitwiseOpFound = true;
        else if (ConversionHelperMethods.EndsWithChar(leftOfOpPart, '^'))
            bitwiseOpFound = true;
        else if (ConversionHelperMethods.EndsWithChar(leftOfOpPart, '+') || ConversionHelperMethods.EndsWithChar(leftOfOpPart, '-') || ConversionHelperMethods.EndsWithChar(leftOfOpPart, '/') || ConversionHelperMethods.EndsWithChar(leftOfOpPart, '*'))
            arithmeticOpFound = true;
        else if (ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(leftOfOpPart, ">=") || ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(leftOfOpPart, "<=") || (ConversionHelperMethods.EndsWithChar(leftOfOpPart, '<') && !ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(leftOfOpPart, "<<")))
            comparisonOpFound = true;
        // A trailing '>' may close a nullable type declaration rather than be a comparison:
        else if (ConversionHelperMethods.EndsWithChar(leftOfOpPart, '>'))
        {
            // Takes the last '>' before the span and its matching '<'. If the text before that '<'
            // ends in "Nullable" or "optional", the '>' closes a type and the span is a declared
            // variable. An unmatched '>' is treated as a comparison.
            int foundGtIndex = ConversionHelperMethods.LastIndexOfX(lineStr, ">", nullableStartIndex);
            int openingAngleBracketIndex = BracketHelper.IndexOfMatchingOpenAngleBracket(lineStr, foundGtIndex);
            bool isNullableTypeVariableDecl = false;
            if (openingAngleBracketIndex > -1)
            {
                string precedingNullablePart = lineStr.Substring(0, openingAngleBracketIndex).TrimEnd();
                if (ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(precedingNullablePart, "Nullable") || ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(precedingNullablePart, "optional"))
                    isNullableTypeVariableDecl = true;
            }
            if (!isNullableTypeVariableDecl)
                comparisonOpFound = true;
        }

        // The right side is examined only when text follows the span and no operator was found on
        // the left.
        if (nullableEndIndex < lineStr.Length && !bitwiseOpFound && !comparisonOpFound && !arithmeticOpFound)
        {
            char charBeforeNullable;
            if (nullableStartIndex == 0)
                charBeforeNullable = '\0';
            else
                charBeforeNullable = CSharpHelperMethods.PreviousNonSpaceChar(lineStr, nullableStartIndex - 1);

            // A span preceded by '.', ']' or ')' is skipped for the right-hand check.
            if (charBeforeNullable != '.' && charBeforeNullable != ']' && charBeforeNullable != ')')
            {
                string rightOfOpPart = lineStr.Substring(nullableEndIndex).TrimStart();

                if (ConversionHelperMethods.StartsWithChar(rightOfOpPart, '&') && !ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(rightOfOpPart, "&&"))
                    bitwiseOpFound = true;
                else if (ConversionHelperMethods.StartsWithChar(rightOfOpPart, '|') && !ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(rightOfOpPart, "||"))
                    bitwiseOpFound = true;
                else if (ConversionHelperMethods.StartsWithChar(rightOfOpPart, '^'))
                    bitwiseOpFound = true;
                else if (ConversionHelperMethods.StartsWithChar(rightOfOpPart, '+') || ConversionHelperMethods.StartsWithChar(rightOfOpPart, '-') || ConversionHelperMethods.StartsWithChar(rightOfOpPart, '/') || ConversionHelperMethods.StartsWithChar(rightOfOpPart, '*'))
                    arithmeticOpFound = true;
                else
                {
                    string comparisonOp;
                    // ">=" is tested before ">" so that it is not read as a plain '>', and '<'
                    // coming from "<<" is excluded.
                    if (ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(rightOfOpPart, ">="))
                        comparisonOp = ">=";
                    else if (ConversionHelperMethods.StartsWithChar(rightOfOpPart, '>'))
                        comparisonOp = ">";
                    else if (ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(rightOfOpPart, "<="))
                        comparisonOp = "<=";
                    else if (ConversionHelperMethods.StartsWithChar(rightOfOpPart, '<') && !ConversionHelperMethods.StartsWithXOutsideAnyGenericTypes(rightOfOpPart, "<<"))
                        comparisonOp = "<";
                    else
                        comparisonOp = "";

                    // Comparisons with a null literal on the right are not reported:
                    if (comparisonOp.Length > 0)
                    {
                        // Locates the operator after the span and reads the operand that follows
                        // its last character. An empty operand does not count, and neither does
                        // one equal to CppKeywords.NullLiteral.
                        int comparisonOpIndex = ConversionHelperMethods.IndexOfX(lineStr, comparisonOp, nullableEndIndex);
                        string rightOperand = ExpressionHelper.GetFollowingOperand(lineStr, comparisonOpIndex + comparisonOp.Length - 1, OperandOptions.None).Trim();
                        if (rightOperand.Length > 0 && rightOperand != CppKeywords.NullLiteral)
                            comparisonOpFound = true;
                    }
                }
            }
        }

        if (comparisonOpFound)
            ConversionReport.ReportManualAdjustmentNeeded(ManualCorrectionsNeeded.ComparisonInvolvingNullableTypeInstances);

        // The arithmetic report returns before the bitwise check.
        if (arithmeticOpFound)
        {
            ConversionReport.ReportManualAdjustmentNeeded(ManualCorrectionsNeeded.ArithmeticOperationInvolvingNullableTypeInstances);
            return;
        }

        if (bitwiseOpFound)
            ConversionReport.ReportManualAdjustmentNeeded(ManualCorrectionsNeeded.BitwiseOperationInvolvingNullableTypeInstances);
    }

    /// <summary>
    /// An empty name gives false. For C++ source, "::" becomes ".", so "System::Nullable" matches.
    /// "std::optional" matches only when App.RecognizeStdOptional is set.
    /// </summary>
    public static bool IsTypeAnyOfNullableForms(string typeStr)
    {
        if (typeStr.Length > 0)
        {
            if (App.IsCPlusPlusSource)
                typeStr = typeStr.Replace("::", ".");

            if ((typeStr == "Nullable") || (typeStr == "System.Nullable"))
                return true;
            else if (App.RecognizeStdOptional && typeStr == "std.optional")
                return true;
        }

        return false;
    }

    /// <summary>
    /// True when the line splits as a generic declaration whose outer type is one of the nullable
    /// forms.
    /// </summary>
    public static bool IsNullableVariableDeclaration(string lineStr)
    {
        string outerTypeStr, innerTypeStr, remainder;
        if (GenericVariableDeclarationCheck(lineStr, out outerTypeStr, out innerTypeStr, out remainder, false, false))
        {
            if (IsTypeAnyOfNullableForms(outerTypeStr))
                return true;
        }
        return false;
    }

    /// <summary>
    /// On success, innerType receives the first generic argument, so outer "Nullable" with
    /// arguments "int" gives "int". A declaration with empty type arguments gives false, and
    /// innerType stays empty.
    /// </summary>
    public static bool IsNullableVariableDeclaration(string lineStr, out string innerType)
    {
        string outerTypeStr, innerTypeStr, remainder;
        innerType = "";
        if (GenericVariableDeclarationCheck(lineStr, out outerTypeStr, out innerTypeStr, out remainder, false, false))
        {
            if (IsTypeAnyOfNullableForms(outerTypeStr) && innerTypeStr.Length > 0)
            {
                innerType = GenericTypeArgHelper.GetNextGenericTypeArg(innerTypeStr, 0);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True for a generic declaration whose outer type is not a nullable form.
    /// </summary>
    public static bool IsNonNullableGenericVariableDeclaration(string lineStr)
    {
        string outerTypeStr, innerTypeStr, remainder;
        return GenericVariableDeclarationCheck(lineStr, out outerTypeStr, out innerTypeStr, out remainder, false, false) && !IsTypeAnyOfNullableForms(outerTypeStr);
    }

    /// <summary>
    /// Needs a nullable outer type whose first type argument passes IsArithmeticType.
    /// </summary>
    public static bool IsNullableArithmeticVariableDeclaration(string lineStr)
    {
        string outerTypeStr, innerTypeStr, remainder;
        return GenericVariableDeclarationCheck(lineStr, out outerTypeStr, out innerTypeStr, out remainder, false, false) && IsTypeAnyOfNullableForms(outerTypeStr) && IsArithmeticType(GenericTypeArgHelper.GetNextGenericTypeArg(innerTypeStr, 0));
    }

    /// <summary>
    /// Same test as the line form, with the type and its arguments already split by the caller.
    /// </summary>
    public static bool IsNullableArithmeticVariableDeclaration(string typeStr, string typeArgs)
    {
        return IsTypeAnyOfNullableForms(typeStr) && IsArithmeticType(GenericTypeArgHelper.GetNextGenericTypeArg(typeArgs, 0));
    }

    public static bool IsNullableOrValueTypeVariableDeclaration(string lineStr)
    {
        string outerTypeStr, innerTypeStr, remainder;
        return GenericVariableDeclarationCheck(lineStr, out outerTypeStr, out innerTypeStr, out remainder, false, false) && IsNullableOrValueType(outerTypeStr, innerTypeStr);
    }

    /// <summary>
    /// Overload that discards the value type found.
    /// </summary>
    public static bool IsNullableOrValueType(string typeStr, string typeArgs)
    {
        CsTypes valueType;
        return IsNullableOrValueType(typeStr, typeArgs, out valueType);
    }

    /// <summary>
    /// With type arguments, only a nullable form is unwrapped to its first argument, and any other
    /// generic gives false with CsTypes.None. Without arguments, typeStr itself is tested. So
    /// ("Nullable", "int") tests "int", ("List", "int") gives false, and ("double", "") tests
    /// "double".
    /// </summary>
    public static bool IsNullableOrValueType(string typeStr, string typeArgs, out CsTypes valueType)
    {
        string underlyingType;
        if (typeArgs.Length > 0)
        {
            if (IsTypeAnyOfNullableForms(typeStr))
                underlyingType = GenericTypeArgHelper.GetNextGenericTypeArg(typeArgs, 0);
            else
            {
                valueType = CsTypes.None;
                return false;
            }
        }
        else
            underlyingType = typeStr;

        return IsValueType(underlyingType, out valueType);
    }

    /// <summary>
    /// Unwraps the type as IsNullableOrValueType does, then requires GetCSharpTypeForCppType to map
    /// the result to Boolean.
    /// </summary>
    public static bool IsNullableOrBoolType(string typeStr, string typeArgs)
    {
        string underlyingType;
        if (typeArgs.Length > 0)
        {
            if (IsTypeAnyOfNullableForms(typeStr))
                underlyingType = GenericTypeArgHelper.GetNextGenericTypeArg(typeArgs, 0);
            else
                return false;
        }
        else
            underlyingType = typeStr;

        return GetCSharpTypeForCppType(underlyingType) == CsTypes.Boolean;
    }

    /// <summary>
    /// Same unwrapping, with the mapped type required to be Char.
    /// </summary>
    public static bool IsNullableOrCharType(string typeStr, string typeArgs)
    {
        string underlyingType;
        if (typeArgs.Length > 0)
        {
            if (IsTypeAnyOfNullableForms(typeStr))
                underlyingType = GenericTypeArgHelper.GetNextGenericTypeArg(typeArgs, 0);
            else
                return false;
        }
        else
            underlyingType = typeStr;

        return GetCSharpTypeForCppType(underlyingType) == CsTypes.Char;
    }

    #endregion

    /// <summary>
    /// Pairs a type name with the CsTypes value it stands for. The qualifiedOnly flag limits
    /// matching to dotted names that end in that type name.
    /// </summary>
    private class TypeNameSuffixMatch
    {
        private readonly string typeName;
        private readonly CsTypes mappedType;
        private readonly bool qualifiedOnly;

        public TypeNameSuffixMatch(string typeName, CsTypes mappedType, bool qualifiedOnly)
        {
            this.typeName = typeName;
            this.mappedType = mappedType;
            this.qualifiedOnly = qualifiedOnly;
        }

        /// <summary>
        /// A dotted typeStr ending in "." plus the name always matches. Unless qualifiedOnly is
        /// set, a bare suffix match also counts. On failure, matchedType is CsTypes.None.
        /// </summary>
        public bool TryMatch(string typeStr, out CsTypes matchedType)
        {
            if (typeStr.Contains("."))
            {
                if (App.CaseInsensitiveSource)
                {
                    if (CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(typeStr, -1, "." + typeName, false, false, false))
                    {
                        matchedType = mappedType;
                        return true;
                    }
                }
                else if (ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(typeStr, "." + typeName))
                {
                    matchedType = mappedType;
                    return true;
                }
            }

            if (!qualifiedOnly)
            {
                if (App.CaseInsensitiveSource)
                {
                    if (CSharpHelperMethods.EndsWithXOutsideAnyGenericTypes(typeStr, -1, typeName, false, false, false))
                    {
                        matchedType = mappedType;
                        return true;
                    }
                }
                else if (ConversionHelperMethods.EndsWithXOutsideAnyGenericTypes(typeStr, typeName))
                {
                    matchedType = mappedType;
                    return true;
                }
            }

            matchedType = CsTypes.None;
            return false;
        }
    }

    /// <summary>
    /// Each of the other constants extends Base with a type wording, so all of them share Base as a
    /// common prefix.
    /// </summary>
    internal static class TemporaryTypeNames
    {
        public const string Base = "DorbevoCoreTemp";
        public const string SignedChar = "DorbevoCoreTempSignedChar";
        public const string UnsignedChar = "DorbevoCoreTempUnsignedChar";
        public const string Long = "DorbevoCoreTempLong";
        public const string UnsignedInt = "DorbevoCoreTempUnsignedInt";
        public const string UnsignedLong = "DorbevoCoreTempUnsignedLong";
        public const string UnsignedShort = "DorbevoCoreTempUnsignedShort";
    }
}
