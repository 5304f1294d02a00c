/*
 * Fills a caller-supplied dictionary with the message text, category and flag for each conversion
 * hint id. Messages are built from App.ProductName or App.TargetLanguageName at the moment
 * AddHints runs, so later changes to those values do not reach the stored text. Entries are added
 * with Dictionary.Add, so the dictionary must not already hold any of these ids. Calling AddHints
 * twice on one dictionary throws ArgumentException at the first repeated id.
 */
namespace CSharpToCPlusPlus;
internal static class ConversionHints
{
    public static void AddHints(System.Collections.Generic.Dictionary<HintId, HintData> hints)
    {
        // Computed once so that both 'case' pattern hints share one flag, which is true when
        // either App.IsVisualStudioExtension or App.IsVisualStudioAnalyzer is set.
        bool visualAnalyzers = App.IsVisualStudioExtension || App.IsVisualStudioAnalyzer;

        hints.Add(HintId.CasePositionalPattern, new HintData("The following 'case' positional pattern is not converted by " + App.ProductName + ":", HintCategory.ToDo, visualAnalyzers));
        hints.Add(HintId.CasePatternVariable, new HintData("The following 'case' pattern variable is not converted by " + App.ProductName + ":", HintCategory.ToDo, visualAnalyzers));
        // Tuple switch patterns always get false here, unlike the two 'case' pattern hints above,
        // which depend on the host flags.
        hints.Add(HintId.SwitchOnTuplePattern, new HintData("'switch tuple patterns' are not converted by " + App.ProductName + ":", HintCategory.ToDo, false));
        hints.Add(HintId.IsOperatorUnsupportedPattern, new HintData("The following 'is' operator pattern is not converted by " + App.ProductName + ":", HintCategory.ToDo, false));
        hints.Add(HintId.IsOperatorPatternVariable, new HintData("The following 'is' pattern variable is not converted by " + App.ProductName + ":", HintCategory.ToDo, true));
        hints.Add(HintId.LambdaReturnType, new HintData("Explicit lambda expression return types have no equivalent in " + App.TargetLanguageName + ":", HintCategory.Warning, true));
        hints.Add(HintId.ExpressionLambdaAttributes, new HintData("Attributes on lambda expressions have no equivalent in " + App.TargetLanguageName + ":", HintCategory.Warning, true));
        hints.Add(HintId.DeconstructionDeclarations, new HintData(App.TargetLanguageName + " has no equivalent to C# deconstruction declarations:", HintCategory.ToDo, false));
        hints.Add(HintId.DeconstructionAssignments, new HintData(App.TargetLanguageName + " has no equivalent to the C# deconstruction assignments:", HintCategory.ToDo, false));
        hints.Add(HintId.CoalesceOperator, new HintData(App.TargetLanguageName + " has no equivalent to the C# '??' operator:", HintCategory.ToDo, false));
        hints.Add(HintId.NoEquivalentToChecked, new HintData("There is no " + App.TargetLanguageName + " equivalent to 'checked' in this context:", HintCategory.ToDo, true));
        hints.Add(HintId.NoEquivalentToUnchecked, new HintData("There is no " + App.TargetLanguageName + " equivalent to 'unchecked' in this context:", HintCategory.ToDo, true));
        hints.Add(HintId.CSharpUnsafeCode, new HintData("C# 'unsafe' code is not converted by " + App.ProductName + ":", HintCategory.ToDo, false));
        hints.Add(HintId.RecordsNotConverted, new HintData("C# 'records' are not converted by " + App.ProductName + ":", HintCategory.ToDo, false));
        hints.Add(HintId.WithExpressions, new HintData("C# 'with expressions' are not converted by " + App.ProductName + ":", HintCategory.ToDo, false));
        hints.Add(HintId.NullForgivingOperator, new HintData("There is no " + App.TargetLanguageName + " equivalent to the C# 'null-forgiving operator':", HintCategory.ToDo, true));
        hints.Add(HintId.NullableReferenceType, new HintData("Nullable reference types have no equivalent in " + App.TargetLanguageName + ":", HintCategory.Warning, true));
        hints.Add(HintId.RefReturnLocalOrMethodCall, new HintData("'ref locals' are not converted by " + App.ProductName + ":", HintCategory.ToDo, true));
        hints.Add(HintId.RefReturnTypeMethod, new HintData("'ref return' methods are not converted by " + App.ProductName + ":", HintCategory.ToDo, false));
        hints.Add(HintId.ThrowExpression, new HintData("Throw expressions are not converted by " + App.ProductName + ":", HintCategory.ToDo, true));
        hints.Add(HintId.LocalFunction, new HintData("Local functions are not converted by " + App.ProductName + ":", HintCategory.ToDo, false));
        // The two struct modifier hints close the list, both Warning with the flag set to true.
        hints.Add(HintId.ReadOnlyStruct, new HintData(App.TargetLanguageName + " has no equivalent to the C# readonly struct:", HintCategory.Warning, true));
        hints.Add(HintId.RefStruct, new HintData(App.TargetLanguageName + " has no equivalent to the C# ref struct:", HintCategory.Warning, true));
    }
}
