/*
 * Registers the comment texts the Python conversion can attach, filling the given dictionary from
 * _g583 codes to _g584 entries that hold a message, a Task, Warning or Note level, and a flag.
 * Three shared registration calls run first, then the Python-specific entries are added.
 * Dictionary.Add throws ArgumentException on a key already present, so each code here must be
 * absent from what the earlier calls add, and one dictionary can be filled only once.
 */
using System.Collections.Generic;
internal static class PythonConversionComments {
    /// <summary>
    /// Comment is filled in place; an exception from any Add stops registration partway and leaves
    /// the entries added before it.
    /// </summary>
    public static void AddComments(Dictionary<_g583, _g584> Comment) {
        // These shared calls run before the Python entries, so a key clash between them and an
        // entry below surfaces at that later Add.
        _g2792.Copyright_LorriVik_g2801(Comment);
        _g1793._g1794(Comment);
        _g2715._g1794(Comment);
        // Most entries pass false as the last argument; the ones passing true are noted where they
        // appear.
        Comment.Add(_g583.UnsignedRightShift, new _g584("There is no Python equivalent to the C# unsigned right shift operator:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.FormatSpecifierIsNotConverted, new _g584("The '...' format specifier is not converted to Python:", Copyright_LorriVik_g2791.Task, false));
        // Both character-test entries use the Warning level with the flag set to true.
        Comment.Add(_g583.DotNetIsLetterVsPythonIsAlpha, new _g584(".NET 'isLetter' is not identical to Python 'isalpha' (review .NET and Python documentation):", Copyright_LorriVik_g2791.Warning, true));
        Comment.Add(_g583.DotNetIsLetterOrDigitVsPythonIsAlnum, new _g584(".NET 'isLetterOrDigit' is not identical to Python 'isalnum' (review .NET and Python documentation):", Copyright_LorriVik_g2791.Warning, true));
        Comment.Add(_g583.UnmanagedDLLAccess, new _g584("Unmanaged dll access must be converted manually:", Copyright_LorriVik_g2791.Task, false));
        // App.ProductName is read when AddComments runs, so the text holds whatever value it has
        // at that moment.
        Comment.Add(_g583.LockBlock, new _g584(App.ProductName + " does not convert 'lock' blocks:", Copyright_LorriVik_g2791.Task, false));
        // A Task entry with the flag true, unlike most Task entries here.
        Comment.Add(_g583.Copyright_LorriVik_g501, new _g584("C# attributes do not have Python equivalents:", Copyright_LorriVik_g2791.Task, true));
        Comment.Add(_g583.NoEquivalentToLINQQueries, new _g584("There is no Python equivalent to LINQ queries:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.EventCannotBeConvertedToPython, new _g584("Events are not converted to Python:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.NoPreprocessor, new _g584("There is no preprocessor in Python:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.NoEquivalentToGetLowerBound, new _g584("There is no equivalent to 'GetLowerBound' in Python:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.OperatorOverloadNotConverted, new _g584("The following operator overload is not converted by " + App.ProductName + ":", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.PartialMethods, new _g584("Python does not support 'partial' methods:", Copyright_LorriVik_g2791.Task, true));
        // The only text in this list that ends with a period instead of a colon.
        Comment.Add(_g583.CallsToPostIncrementAndPostIncrementInControlStatements, new _g584("Calls to post-increment and post-decrement operators in control statements must be converted manually.", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.NoEquivalentToShadows, new _g584("There is no Python equivalent to C#'s shadowing via the 'new' keyword:", Copyright_LorriVik_g2791.Warning, true));
        Comment.Add(_g583.NoGoto, new _g584("There is no 'goto' in Python:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.SwitchExpressionNotConverted, new _g584("The following 'switch expression' cannot be converted by " + App.ProductName + ":", Copyright_LorriVik_g2791.Task, false));
        // Note level with the flag true; the later Note entries pass false.
        Comment.Add(_g583.StaticLambda, new _g584("Python does not have static lambdas:", Copyright_LorriVik_g2791.Note, true));
        Comment.Add(_g583.PrivateProtectedAccess, new _g584("Python has no equivalent to C# 'private protected' access:", Copyright_LorriVik_g2791.Warning, true));
        Comment.Add(_g583.TupleVariable, new _g584("Tuple variables are not converted by " + App.ProductName + ":", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.TupleField, new _g584("Tuple fields are not converted by " + App.ProductName + ":", Copyright_LorriVik_g2791.Task, false));
        // Of the four tuple entries, only the parameter one passes true.
        Comment.Add(_g583.TupleParameter, new _g584("Tuple parameters are not converted by " + App.ProductName + ":", Copyright_LorriVik_g2791.Task, true));
        Comment.Add(_g583.TupleReturningMethod, new _g584("Methods returning tuples are not converted by " + App.ProductName + ":", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties, new _g584("Multiple uses of increment or decrement operators on properties must be converted manually:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements, new _g584("Increment or decrement operators on properties within some control statements must be converted manually:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.CatchFilter, new _g584("Catch filters are not available in Python:", Copyright_LorriVik_g2791.Task, false));
        // Starts with App.ProductName, read at call time like the other texts that use it.
        Comment.Add(_g583.NoEquivalentToReadOnlyStructMembers, new _g584(App.ProductName + " has no equivalent to readonly struct members:", Copyright_LorriVik_g2791.Task, true));
        Comment.Add(_g583.ConstructorDeclaredOutsideOfType, new _g584("The following constructor is declared outside of its associated class:", Copyright_LorriVik_g2791.Warning, true));
        Comment.Add(_g583.ArgListKeyword, new _g584("There is no equivalent to the undocumented C# '__arglist' keyword in Python:", Copyright_LorriVik_g2791.Task, false));
        // Three consecutive Note entries for aliases and 'using static', all with the flag false.
        Comment.Add(_g583.NamespaceAliases, new _g584("There is no Python equivalent to C# namespace aliases:", Copyright_LorriVik_g2791.Note, false));
        Comment.Add(_g583.TypeAliases, new _g584("There is no Python equivalent to C# type aliases:", Copyright_LorriVik_g2791.Note, false));
        Comment.Add(_g583.UsingStatic, new _g584("There is no Python equivalent to C# 'using static':", Copyright_LorriVik_g2791.Note, false));
        Comment.Add(_g583.CouldNotResolveNamedParameters, new _g584(App.ProductName + " could not resolve the named parameters in the following line:", Copyright_LorriVik_g2791.Task, true));
        Comment.Add(_g583.NoEquivalentToFixedBlocks, new _g584("There is no direct Python equivalent to 'fixed' blocks:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.NoEquivalentToExternAlias, new _g584("There is no equivalent to 'extern alias' in Python:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.FixedSizeBuffers, new _g584("Fixed-size buffers aren't available in Python:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.NoEquivalentToSizeOf, new _g584("There is no Python equivalent to 'sizeof':", Copyright_LorriVik_g2791.Task, false));
        // Note level, since the switch was converted rather than left for manual work.
        Comment.Add(_g583.SwitchConvertedToIfElse, new _g584("The following 'switch' operated on a string member and was converted to Python 'if-else' logic:", Copyright_LorriVik_g2791.Note, false));
        Comment.Add(_g583.EventWireups, new _g584("Python has no equivalent to C#-style event wireups:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.StackAlloc, new _g584("There is no equivalent to 'stackalloc' in Python:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.YieldKeyword, new _g584("The 'yield' keyword is not converted by C# to Python Converter:", Copyright_LorriVik_g2791.Task, false));
        Comment.Add(_g583.NoCheckedBlocks, new _g584("There is no equivalent to an 'checked' block in Python:", Copyright_LorriVik_g2791.Task, false));
        // Last entry; any code added after it must not already be in Comment from the calls at the
        // top, or Add throws.
        Comment.Add(_g583.NoUncheckedBlocks, new _g584("There is no equivalent to an 'unchecked' block in Python:", Copyright_LorriVik_g2791.Task, false));
    }
}
