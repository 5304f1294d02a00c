/*
 * Fills a caller-supplied dictionary with one message per C# construct that the conversion does
 * not handle, keyed by that construct. Each message pairs text with a category and a boolean third
 * argument. Every category used is either Task or Warning. The texts name the target language
 * through App._g88 and the tool through App.ProductName, both read at the moment AddMessages runs.
 * Dictionary.Add throws on a duplicate key, so AddMessages can run only once per dictionary, and
 * the dictionary must not already hold any of these keys.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// This class is used to define the messages for constructs that are not supported by the conversion.
/// </summary>
internal static class ConversionErrorsUnsupported
{
    public static void AddMessages(Dictionary<Copyright_LorriVik_g481, _g482> messages)
    {
        messages.Add(Copyright_LorriVik_g481.PrimaryConstructors, new _g482(App._g88 + " has no equivalent to C# primary constructors:", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481.RefReadOnlyParameter, new _g482(App._g88 + " has no equivalent to C# 'ref readonly' parameters:", _g3237.Task, true));
        // Top-level statements, switch tuple patterns, unsupported is patterns, deconstruction,
        // the coalesce operator, unsafe code, records, with expressions, ref return methods and
        // local functions are all registered as Task with false as the third argument.
        messages.Add(Copyright_LorriVik_g481.TopLevelStatements, new _g482("Top-level statement files are not converted by " + App.ProductName + ". You must create a proper 'Main' method to convert this file:", _g3237.Task, false));
        // Only the two case-pattern entries take their third argument from this flag, which is
        // true when App._g15 or App._g24 is set. Every other entry passes a fixed value.
        bool isEnabled = App._g15 || App._g24;
        messages.Add(Copyright_LorriVik_g481.CasePositionalPattern, new _g482("The following 'case' positional pattern is not converted by " + App.ProductName + ":", _g3237.Task, isEnabled));
        // This is the first of eight Warning entries: file, required, checked operators, lambda
        // return types, lambda attributes, nullable reference types, readonly struct and ref
        // struct. All eight pass true, and every other entry is a Task.
        messages.Add(Copyright_LorriVik_g481.FileModifierOnType, new _g482("The 'file' type modifier has no equivalent in " + App._g88 + ":", _g3237.Warning, true));
        messages.Add(Copyright_LorriVik_g481.RequiredOperator, new _g482("The 'required' keyword has no equivalent in " + App._g88 + ":", _g3237.Warning, true));
        messages.Add(Copyright_LorriVik_g481.CheckedOperator, new _g482("Checked operator overloads have no equivalent in " + App._g88 + ":", _g3237.Warning, true));
        messages.Add(Copyright_LorriVik_g481.StaticInterfaceMethod, new _g482("Static interface methods not converted by " + App.ProductName + ":", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481.CasePatternVariable, new _g482("The following 'case' pattern variable is not converted by " + App.ProductName + ":", _g3237.Task, isEnabled));
        messages.Add(Copyright_LorriVik_g481.CaseWhenKeyword, new _g482("The 'when' keyword in 'case' statements is not converted by " + App.ProductName + ":", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481.SwitchOnTuplePattern, new _g482("'switch tuple patterns' are not converted by " + App.ProductName + ":", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.IsOperatorUnsupportedPattern, new _g482("The following 'is' operator pattern is not converted by " + App.ProductName + ":", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.IsOperatorPatternVariable, new _g482("The following 'is' pattern variable is not converted by " + App.ProductName + ":", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481.LambdaReturnType, new _g482("Explicit lambda expression return types have no equivalent in " + App._g88 + ":", _g3237.Warning, true));
        messages.Add(Copyright_LorriVik_g481.ExpressionLambdaAttributes, new _g482("Attributes on lambda expressions have no equivalent in " + App._g88 + ":", _g3237.Warning, true));
        messages.Add(Copyright_LorriVik_g481.DeconstructionDeclarations, new _g482(App._g88 + " has no equivalent to C# deconstruction declarations:", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.DeconstructionAssignments, new _g482(App._g88 + " has no equivalent to the C# deconstruction assignments:", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.CoalesceOperator, new _g482(App._g88 + " has no equivalent to the C# '??' operator:", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.NoEquivalentToChecked, new _g482("There is no " + App._g88 + " equivalent to 'checked' in this context:", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481.NoEquivalentToUnchecked, new _g482("There is no " + App._g88 + " equivalent to 'unchecked' in this context:", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481.CSharpUnsafeCode, new _g482("C# 'unsafe' code is not converted by " + App.ProductName + ":", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.RecordsNotConverted, new _g482("C# 'records' are not converted by " + App.ProductName + ":", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.WithExpressions, new _g482("C# 'with expressions' are not converted by " + App.ProductName + ":", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.NullForgivingOperator, new _g482("There is no " + App._g88 + " equivalent to the C# 'null-forgiving operator':", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481.NullableReferenceType, new _g482("Nullable reference types have no equivalent in " + App._g88 + ":", _g3237.Warning, true));
        // The key RefReturnLocalOrMethodCall carries the "ref locals" text, while the "ref return"
        // methods text on the next entry is stored under _g1608.
        messages.Add(Copyright_LorriVik_g481.RefReturnLocalOrMethodCall, new _g482("'ref locals' are not converted by " + App.ProductName + ":", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481._g1608, new _g482("'ref return' methods are not converted by " + App.ProductName + ":", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.ThrowExpression, new _g482("Throw expressions are not converted by " + App.ProductName + ":", _g3237.Task, true));
        messages.Add(Copyright_LorriVik_g481.LocalFunction, new _g482("Local functions are not converted by " + App.ProductName + ":", _g3237.Task, false));
        messages.Add(Copyright_LorriVik_g481.ReadOnlyStruct, new _g482(App._g88 + " has no equivalent to the C# readonly struct:", _g3237.Warning, true));
        messages.Add(Copyright_LorriVik_g481.RefStruct, new _g482(App._g88 + " has no equivalent to the C# ref struct:", _g3237.Warning, true));
    }
}
