/*
 * Fills the dictionary that maps each ConversionErrorType to the message text, severity and flag
 * used when that problem is reported for Python output. The shared general, parser and type
 * entries are added first by their own classes, and the language-specific entries follow. Because
 * Dictionary.Add throws ArgumentException for a key that is already present, each type may be
 * registered only once across all four sources, and calling this method twice on the same
 * dictionary throws.
 */
using System;
using System.Collections.Generic;

static class ConversionErrors
{
    /// <summary>
    /// _p0 must be non-null and must not already hold any key added below, since these lines only
    /// add entries and never replace them.
    /// </summary>
    public static void addLanguageSpecificErrors(Dictionary<ConversionErrorType, ConversionErrorInfo> _p0) {
        // If one of these shared classes registers a type that also appears below, the later Add
        // throws and the entries after it are not added.
        GeneralConversionErrors.addErrors(_p0);
        ParserConversionErrors.addErrors(_p0);
        TypeConversionErrors.addErrors(_p0);

        _p0.Add(ConversionErrorType.FormatSpecifierIsNotConverted, new ConversionErrorInfo("The '...' format specifier is not converted to Python:", ConversionErrorSeverity.ToDo, false));
        // Messages that include App.ProductName read it once, when this method runs, so the name
        // is fixed in the stored text from then on.
        _p0.Add(ConversionErrorType.BlockLambda, new ConversionErrorInfo("Only expression lambdas are converted by " + App.ProductName + ":", ConversionErrorSeverity.ToDo, false));
        // Every Warning entry in this method passes true as the third argument: both letter-test
        // comparisons, shadowing, private protected access and the constructor declared outside
        // its type.
        _p0.Add(ConversionErrorType.DotNetIsLetterVsPythonIsAlpha, new ConversionErrorInfo(".NET 'isLetter' is not identical to Python 'isalpha' (review .NET and Python documentation):", ConversionErrorSeverity.Warning, true));
        _p0.Add(ConversionErrorType.DotNetIsLetterOrDigitVsPythonIsAlnum, new ConversionErrorInfo(".NET 'isLetterOrDigit' is not identical to Python 'isalnum' (review .NET and Python documentation):", ConversionErrorSeverity.Warning, true));
        _p0.Add(ConversionErrorType.UnmanagedDLLAccess, new ConversionErrorInfo("Unmanaged dll access must be converted manually:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.LockBlock, new ConversionErrorInfo(App.ProductName + " does not convert 'lock' blocks:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.Attributes, new ConversionErrorInfo("C# attributes do not have Python equivalents:", ConversionErrorSeverity.ToDo, true));
        _p0.Add(ConversionErrorType.NoEquivalentToLINQQueries, new ConversionErrorInfo("There is no Python equivalent to LINQ queries:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.EventCannotBeConvertedToPython, new ConversionErrorInfo("Events are not converted to Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.NoPreprocessor, new ConversionErrorInfo("There is no preprocessor in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.NoEquivalentToGetLowerBound, new ConversionErrorInfo("There is no equivalent to 'GetLowerBound' in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.OperatorOverloadNotConverted, new ConversionErrorInfo("The following operator overload is not converted by " + App.ProductName + ":", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.PartialMethods, new ConversionErrorInfo("Python does not support 'partial' methods:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.CallsToPostIncrementAndPostIncrementInControlStatements, new ConversionErrorInfo("Calls to post-increment and post-decrement operators in control statements must be converted manually.", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.NoEquivalentToShadows, new ConversionErrorInfo("There is no Python equivalent to C#'s shadowing via the 'new' keyword:", ConversionErrorSeverity.Warning, true));
        _p0.Add(ConversionErrorType.NoGoto, new ConversionErrorInfo("There is no 'goto' in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.SwitchExpressionNotConverted, new ConversionErrorInfo("The following 'switch expression' cannot be converted by " + App.ProductName + ":", ConversionErrorSeverity.ToDo, false));
        // The only Note entry that passes true; the namespace alias, type alias, using static and
        // switch-to-if-else Notes all pass false.
        _p0.Add(ConversionErrorType.StaticLambda, new ConversionErrorInfo("Python does not have static lambdas:", ConversionErrorSeverity.Note, true));
        _p0.Add(ConversionErrorType.PrivateProtectedAccess, new ConversionErrorInfo("Python has no equivalent to C# 'private protected' access:", ConversionErrorSeverity.Warning, true));
        _p0.Add(ConversionErrorType.TupleVariable, new ConversionErrorInfo("Tuple variables are not converted by " + App.ProductName + ":", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.TupleReturningMethod, new ConversionErrorInfo("Methods returning tuples are not converted by " + App.ProductName + ":", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties, new ConversionErrorInfo("Multiple uses of increment or decrement operators on properties must be converted manually:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements, new ConversionErrorInfo("Increment or decrement operators on properties within some control statements must be converted manually:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.CatchFilter, new ConversionErrorInfo("Catch filters are not available in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.NoEquivalentToReadOnlyStructMembers, new ConversionErrorInfo(App.ProductName + " has no equivalent to readonly struct members:", ConversionErrorSeverity.ToDo, true));
        _p0.Add(ConversionErrorType.ComparisonInvolvingNullableTypeInstances, new ConversionErrorInfo("Comparisons involving nullable type instances are not converted to null-value logic:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.ConstructorDeclaredOutsideOfType, new ConversionErrorInfo("The following constructor is declared outside of its associated class:", ConversionErrorSeverity.Warning, true));
        _p0.Add(ConversionErrorType.ArgListKeyword, new ConversionErrorInfo("There is no equivalent to the undocumented C# '__arglist' keyword in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.NamespaceAliases, new ConversionErrorInfo("There is no Python equivalent to C# namespace aliases:", ConversionErrorSeverity.Note, false));
        _p0.Add(ConversionErrorType.TypeAliases, new ConversionErrorInfo("There is no Python equivalent to C# type aliases:", ConversionErrorSeverity.Note, false));
        _p0.Add(ConversionErrorType.UsingStatic, new ConversionErrorInfo("There is no Python equivalent to C# 'using static':", ConversionErrorSeverity.Note, false));
        _p0.Add(ConversionErrorType.CouldNotResolveNamedParameters, new ConversionErrorInfo(App.ProductName + " could not resolve the named parameters in the following line:", ConversionErrorSeverity.ToDo, true));
        _p0.Add(ConversionErrorType.NoEquivalentToFixedBlocks, new ConversionErrorInfo("There is no direct Python equivalent to 'fixed' blocks:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.NoEquivalentToExternAlias, new ConversionErrorInfo("There is no equivalent to 'extern alias' in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.FixedSizeBuffers, new ConversionErrorInfo("Fixed-size buffers aren't available in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.NoEquivalentToSizeOf, new ConversionErrorInfo("There is no Python equivalent to 'sizeof':", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.SwitchConvertedToIfElse, new ConversionErrorInfo("The following 'switch' operated on a string member and was converted to Python 'if-else' logic:", ConversionErrorSeverity.Note, false));
        _p0.Add(ConversionErrorType.EventWireups, new ConversionErrorInfo("Python has no equivalent to C#-style event wireups:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.StackAlloc, new ConversionErrorInfo("There is no equivalent to 'stackalloc' in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.YieldKeyword, new ConversionErrorInfo("Python does not have an equivalent to the C# 'yield' keyword:", ConversionErrorSeverity.ToDo, false));
        // Checked and unchecked blocks use separate keys and messages, so each can be reported on
        // its own.
        _p0.Add(ConversionErrorType.NoCheckedBlocks, new ConversionErrorInfo("There is no equivalent to an 'checked' block in Python:", ConversionErrorSeverity.ToDo, false));
        _p0.Add(ConversionErrorType.NoUncheckedBlocks, new ConversionErrorInfo("There is no equivalent to an 'unchecked' block in Python:", ConversionErrorSeverity.ToDo, false));
    }
}
