/*
 * Rewrites one line of C# source text into Python by searching for known .NET members and splicing
 * Python text in their place. The Convert* methods take the whole line by ref and scan it on their
 * own. The Process* methods are handed a receiver already found by the caller, as its Python text
 * plus startOfType/startOfString and end, and try one rewrite after another until one applies.
 * Where a rewrite moves the receiver they update those indices, keeping end equal to the start
 * plus the receiver's length. Some rewrites also record entries in ConversionLosses or
 * ConversionDependencies, and the scanning loops return early once App.TaskCanceled is set.
 */
using System.Collections.Generic;
using static MethodCallHelper;

internal class Libraries
{
    /// <summary>
    /// Maps Math member names to Python math module names. ConvertMath adds "Math." to each key and
    /// "math." to each value before substituting.
    /// </summary>
    private static readonly Dictionary<string, string> _mathFunctions = new Dictionary<string, string>();
    /// <summary>
    /// Maps char static method names to Python str method names. ConvertCharStuff passes each pair,
    /// prefixed with "char." on the .NET side, to ReplaceMethodNameWithMethodName.
    /// </summary>
    private static readonly Dictionary<string, string> _charFunctions = new Dictionary<string, string>();

    /// <summary>
    /// Fills both tables once, before the class is first used. Dictionary.Add throws on a key that
    /// is already present, so a repeated entry here would make type initialization fail.
    /// </summary>
    static Libraries()
    {
        _mathFunctions.Add("Acos", "acos");
        _mathFunctions.Add("Asin", "asin");
        _mathFunctions.Add("Atan", "atan");
        // Keys that extend another key (Atan2 of Atan, Log10 of Log, Cosh, Sinh and Tanh of the
        // shorter names) map to values that extend the shorter value in the same way. Whichever of
        // a pair is substituted first, the result spells the same Python name.
        _mathFunctions.Add("Atan2", "atan2");
        _mathFunctions.Add("Ceiling", "ceil");
        _mathFunctions.Add("CopySign", "copysign");
        _mathFunctions.Add("Cos", "cos");
        _mathFunctions.Add("Cosh", "cosh");
        _mathFunctions.Add("Exp", "exp");
        _mathFunctions.Add("Floor", "floor");
        _mathFunctions.Add("Log", "log");
        _mathFunctions.Add("Log10", "log10");
        _mathFunctions.Add("Sin", "sin");
        _mathFunctions.Add("Sinh", "sinh");
        _mathFunctions.Add("Sqrt", "sqrt");
        _mathFunctions.Add("Tan", "tan");
        _mathFunctions.Add("Tanh", "tanh");

        _charFunctions.Add("IsDigit", "isdigit");
        _charFunctions.Add("IsLower", "islower");
        _charFunctions.Add("IsUpper", "isupper");
        _charFunctions.Add("IsWhiteSpace", "isspace");
        _charFunctions.Add("ToLower", "casefold");
        _charFunctions.Add("ToUpper", "upper");
        _charFunctions.Add("IsLetter", "isalpha");
        _charFunctions.Add("IsLetterOrDigit", "isalnum");
    }

    public static void ConvertMath(ref string csLine)
    {
        // Every pattern this method rewrites contains a '.', so a line without one is returned
        // unchanged.
        if (csLine.IndexOf('.') == -1)
            return;

        // NaN, IsNaN, IsInfinity

        csLine = csLine.ReplaceString("float.NaN", "math.nan");
        csLine = csLine.ReplaceString("Single.NaN", "math.nan");
        csLine = csLine.ReplaceString("System.Single.NaN", "math.nan");
        csLine = csLine.ReplaceString("double.NaN", "math.nan");
        csLine = csLine.ReplaceString("Double.NaN", "math.nan");
        csLine = csLine.ReplaceString("System.Double.NaN", "math.nan");
        csLine = csLine.ReplaceString("float.IsNaN", "math.isnan");
        csLine = csLine.ReplaceString("Single.IsNaN", "math.isnan");
        csLine = csLine.ReplaceString("System.Single.IsNaN", "math.isnan");
        csLine = csLine.ReplaceString("double.IsNaN", "math.isnan");
        csLine = csLine.ReplaceString("Double.IsNaN", "math.isnan");
        csLine = csLine.ReplaceString("System.Double.IsNaN", "math.isnan");
        csLine = csLine.ReplaceString("float.IsInfinity", "math.isinf");
        csLine = csLine.ReplaceString("Single.IsInfinity", "math.isinf");
        csLine = csLine.ReplaceString("System.Single.IsInfinity", "math.isinf");
        csLine = csLine.ReplaceString("double.IsInfinity", "math.isinf");
        csLine = csLine.ReplaceString("Double.IsInfinity", "math.isinf");
        csLine = csLine.ReplaceString("System.Double.IsInfinity", "math.isinf");

        // The rest of the method concerns Math members only. A line with no "Math." left stops
        // here, with its NaN and infinity replacements already applied.
        if (csLine.IndexOfOrdinal("Math.") == -1)
            return;

        // Registers the Python math module as needed, but only when App.DependenciesNeedToBeAdded
        // is set.
        if (App.DependenciesNeedToBeAdded)
            ConversionDependencies.Add("math");

        // Folds the fully qualified form into "Math." so that every later pattern needs only one
        // spelling.
        csLine = csLine.ReplaceString("System.Math.", "Math.");

        // Abs and Round become Python builtins with no module prefix. They are not in
        // _mathFunctions, so they must be handled here.
        csLine = csLine.ReplaceString("Math.Abs", "abs");
        csLine = csLine.ReplaceString("Math.Round", "round");

        // Math.PI, Math.E

        csLine = csLine.ReplaceString("Math.PI", "math.pi");
        // "Math.Exp" also begins with "Math.E". Either this line or the table entry for Exp yields
        // "math.exp", so the result is the same.
        csLine = csLine.ReplaceString("Math.E", "math.e");

        // Math class functions

        if (csLine.IndexOfStringComparison("Math.", 0) > -1)
        {
            // Substitutes every table entry, for example Math.Ceiling(x) to math.ceil(x). Pow is
            // not in the table, so "Math.Pow(" survives for the loop below.
            foreach (string mathFunction in _mathFunctions.Keys)
                csLine = csLine.ReplaceString("Math." + mathFunction, "math." + _mathFunctions[mathFunction]);
        }

        // Math.Pow

        int currentIndex = -1;
        // Rewrites each two-argument Math.Pow call as Python's ** operator. A call whose closing
        // parenthesis can't be found, or whose argument count is not 2, is left as it is, and the
        // search moves on from one character past it.
        while ((currentIndex = csLine.IndexOfStringComparison("Math.Pow(", currentIndex + 1)) > -1)
        {
            int openingParenthesisIndex = csLine.IndexOf('(', currentIndex);
            // The helper returns -1 when the parentheses are unbalanced on this line. In that case
            // the call is skipped.
            int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                if (arguments.Length > 0)
                {
                    string[] args = arguments.SplitMethodArgs();
                    if (args.Length == 2)
                    {
                        // ** binds more tightly than the other arithmetic operators, so an
                        // argument that is itself an expression is parenthesized. For example,
                        // Math.Pow(x + 1, 2) becomes (x + 1) ** 2.
                        bool arg0ShouldBeInParentheses = args[0].Trim().IsArithmeticExpression();
                        bool arg1ShouldBeInParentheses = args[1].Trim().IsArithmeticExpression();

                        // Removes everything from the 'M' of Math through the closing parenthesis
                        // and inserts the new expression. For example, "y = Math.Pow(x, 2);"
                        // becomes "y = x ** 2;".
                        csLine = csLine.Remove(currentIndex, 1 + closingParenthesisIndex - currentIndex).Insert(currentIndex,
                            (arg0ShouldBeInParentheses ? "(" + args[0].Trim() + ")" : args[0].Trim())
                            + " ** " + (arg1ShouldBeInParentheses ? "(" + args[1].Trim() + ")" : args[1].Trim()));
                    }

                }
            }
        }
    }

    /// <summary>
    /// Converts static char calls to Python string methods and records losses where the Python
    /// predicate may classify characters differently from .NET.
    /// </summary>
    public static void ConvertCharStuff(ref string csLine)
    {
        // Every pattern handled here contains a '.', so a line without one is returned unchanged.
        if (csLine.IndexOf('.') == -1)
            return;

        // Folds both spellings of the type name into the keyword "char", so the later patterns
        // only need "char.".
        csLine = csLine.ReplaceString("System.Char", "char");
        csLine = csLine.ReplaceString("Char", "char");

        if (csLine.IndexOfStringComparison("char.", 0) > -1)
        {
            // char.ToString is handled first and separately, because it is not in _charFunctions.
            ReplaceStaticMethodArgWithStaticMethodCall(ref csLine, "char.ToString", 1, true);

            // Each entry turns "char.Key" into the mapped Python name, for example char.IsDigit
            // into isdigit.
            foreach (string charFunction in _charFunctions.Keys)
                ReplaceMethodNameWithMethodName(ref csLine, "char." + charFunction, _charFunctions[charFunction]);

            // A ".isalpha()" now on the line records a loss entry for the difference between
            // IsLetter and isalpha.
            if (csLine.IndexOfStringComparison(".isalpha()", 0) > -1)
                ConversionLosses.Add(ConversionLoss.DotNetIsLetterVsPythonIsAlpha);

            // Likewise, ".isalnum()" records a loss entry for the difference between
            // IsLetterOrDigit and isalnum.
            if (csLine.IndexOfStringComparison(".isalnum()", 0) > -1)
                ConversionLosses.Add(ConversionLoss.DotNetIsLetterOrDigitVsPythonIsAlnum);
        }
    }

    /// <summary>
    /// Maps console input and output calls to input() and python_print. Console.Write is turned
    /// into a print call that suppresses the trailing newline.
    /// </summary>
    public static void ConvertConsoleStuff(ref string csLine)
    {
        // Unlike the other Convert methods, this one has no early return for lines without a '.'.
        // ReadLine must be called with empty parentheses to match.
        csLine = csLine.ReplaceString("System.Console.ReadLine()", "input()");
        csLine = csLine.ReplaceString("Console.ReadLine()", "input()");

        csLine = csLine.ReplaceString("System.Console.WriteLine", "python_print");
        csLine = csLine.ReplaceString("Console.WriteLine", "python_print");

        csLine = csLine.ReplaceString("System.Console.Write", "Console.Write");
        // Only statements that begin with Console.Write( are converted. A Console.Write nested
        // inside a larger expression is left unchanged.
        if (csLine.TrimStart().StartsWithOrdinal(@"Console.Write("))
        {
            // The line starts with the call once whitespace is ignored, so the first '(' on the
            // line is the one that opens Console.Write.
            int openingParenthesisIndex = csLine.IndexOf('(');
            int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                // Console.Write() with no arguments is left as written.
                if (arguments.Length == 0)
                    return;

                string[] args = arguments.SplitMethodArgs();
                // The first "Console" on the line is where the statement starts, and the rewritten
                // span runs from there to the closing parenthesis.
                int startOfConsoleExpression = csLine.IndexOfOrdinal("Console");

                // With a single argument, the value is printed with end = "" so that Python adds
                // no newline. For example, Console.Write(x); becomes python_print(x, end = "");.
                if (args.Length == 1)
                {
                    csLine = csLine.Remove(startOfConsoleExpression, 1 + closingParenthesisIndex - startOfConsoleExpression).Insert(startOfConsoleExpression, "python_print(" + arguments + ", end = \"\")");
                }
                else
                {
                    // With several arguments, the first is treated as a composite format string.
                    // The call is converted only when that argument starts with a double quote;
                    // otherwise the line is returned unchanged.
                    string firstArg = args[0].Trim();
                    if (firstArg.Length == 0)
                        return;

                    if (!firstArg.StartsWithOrdinal("\""))
                        return;

                    // Turns the C# {n} placeholders into Python format fields. The remaining
                    // arguments, trimmed and joined by ", ", become the arguments of .format(...).
                    string firstArgConverted = CSharpStringLiteralToPython(firstArg);
                    string consoleWriteOutput = "python_print(" + firstArgConverted + ".format(";
                    for (int i = 1; i < args.Length; i++)
                    {
                        if (i > 1)
                            consoleWriteOutput += ", ";
                        consoleWriteOutput += args[i].Trim();
                    }
                    // Closes both the .format call and the print call, adding end = "" so that no
                    // newline is printed, as with the single-argument form.
                    consoleWriteOutput += "), end = \"\")";

                    csLine = csLine.Remove(startOfConsoleExpression, 1 + closingParenthesisIndex - startOfConsoleExpression).Insert(startOfConsoleExpression, consoleWriteOutput);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the instance methods of object: Equals as == or is, ToString() as str(),
    /// GetHashCode() as hash(), and GetType() as type(). Each pass restarts its scan from the
    /// line's start.
    /// </summary>
    public static void ConvertObjectMethods(ref string csLine)
    {
        // .Equals, .ToString, .GetHashCode, GetType()

        // Equals

        int currentIndex = -1;
        // currentIndex points at the '.' of each ".Equals(" found, so currentIndex + 1 is the 'E',
        // and the text abutting on the left of it is taken as the receiver.
        while ((currentIndex = csLine.IndexOfText(".Equals(", currentIndex + 1, false, true)) > -1)
        {
            string ident = csLine.GetTextAbutting_Left(currentIndex + 1);
            // A receiver for which CSharpTypes.DictOfTypes.FindType finds an entry for receiver
            // plus ".Equals" is skipped, as is an empty receiver.
            if (ident.Length > 0 && CSharpTypes.DictOfTypes.FindType(ident + ".Equals", false) == null)
            {
                int openingParenthesisIndex = csLine.IndexOf('(', currentIndex);
                int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
                if (closingParenthesisIndex > -1)
                {
                    string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                    if (arguments.Length > 0)
                    {
                        string[] args = arguments.SplitMethodArgs();
                        if (args.Length == 1)
                        {
                            // Finds where the receiver text starts, searching back from the dot.
                            // The replaced span runs from there to the closing parenthesis, so
                            // "a.Equals(b)" becomes "a is b".
                            int startOfIdent = csLine.LastIndexOfOrdinal(ident, currentIndex);
                            if (ConversionHelper.IsString(ident, out string prefix, out string stringText, out string suffix, false, false))
                            {
                                // A string literal on the left is compared by value with ==.
                                // Every other receiver becomes an identity test with "is".
                                csLine = csLine.Remove(startOfIdent, 1 + closingParenthesisIndex - startOfIdent).Insert(startOfIdent, ident + " == " + arguments);
                            }
                            else
                            {
                                csLine = csLine.Remove(startOfIdent, 1 + closingParenthesisIndex - startOfIdent).Insert(startOfIdent, ident + " is " + arguments);
                            }
                        }
                    }
                }
            }
        }

        // ToString

        currentIndex = -1;
        // Only the parameterless form matches. ToString("F2") and other overloads with arguments
        // are left unchanged.
        while ((currentIndex = csLine.IndexOfText(".ToString()", currentIndex + 1, false, true)) > -1)
        {
            string ident = csLine.GetTextAbutting_Left(currentIndex + 1);
            if (ident.Length > 0 && CSharpTypes.DictOfTypes.FindType(ident + ".ToString()", true) == null)
            {
                int startOfIdent = csLine.LastIndexOfOrdinal(ident, currentIndex);
                int endOfToString = currentIndex + ".ToString()".Length;
                // Replaces the receiver through the closing parenthesis. For example, "s =
                // n.ToString();" becomes "s = str(n);", with endOfToString marking the first
                // character after "()".
                csLine = csLine.Remove(startOfIdent, endOfToString - startOfIdent).Insert(startOfIdent, "str(" + ident + ")");
            }
        }

        // GetHashCode

        currentIndex = -1;
        // Works like the ToString pass, except that it wraps the receiver in hash(...).
        while ((currentIndex = csLine.IndexOfText(".GetHashCode()", currentIndex + 1, false, true)) > -1)
        {
            string ident = csLine.GetTextAbutting_Left(currentIndex + 1);
            if (ident.Length > 0 && CSharpTypes.DictOfTypes.FindType(ident + ".GetHashCode()", true) == null)
            {
                int startOfIdent = csLine.LastIndexOfOrdinal(ident, currentIndex);
                int endOfGetHash = currentIndex + ".GetHashCode()".Length;
                csLine = csLine.Remove(startOfIdent, endOfGetHash - startOfIdent).Insert(startOfIdent, "hash(" + ident + ")");
            }
        }

        // GetType

        currentIndex = -1;
        // Searches for "GetType()" without a leading dot, so currentIndex points at 'G'. That lets
        // a bare GetType() call be found too.
        while ((currentIndex = csLine.IndexOfText("GetType()", currentIndex + 1, false, true)) > -1)
        {
            int endOfGetType = currentIndex + "GetType()".Length;
            string ident = csLine.GetTextAbutting_Left(currentIndex);
            // When text abuts on the left, the span from the start of that text through "()"
            // becomes type(receiver).
            if (ident.Length > 0)
            {
                int startOfIdent = csLine.LastIndexOfOrdinal(ident, currentIndex);
                csLine = csLine.Remove(startOfIdent, endOfGetType - startOfIdent).Insert(startOfIdent, "type(" + ident + ")");
            }
            else
            {
                // if GetType is called on the current object instance
                csLine = csLine.Remove(currentIndex, endOfGetType - currentIndex).Insert(currentIndex, "type(self)");
            }
        }
    }

    /// <summary>
    /// Python has a single unbounded int type, so every .NET integer width, signed or unsigned,
    /// maps to int, and both float and double map to Python's double-precision float. The trailing
    /// 1 is passed as the argument count with each name pair.
    /// </summary>
    public static void ConvertPrimitiveTypeConversions(ref string csLine)
    {
        // Every pattern here contains a '.', so a line without one is returned unchanged.
        if (csLine.IndexOf('.') == -1)
            return;

        // Each type is listed in three spellings: the keyword, the framework type name, and the
        // System-qualified name.
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "bool.Parse", "bool", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Boolean.Parse", "bool", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Boolean.Parse", "bool", 1);

        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "byte.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Byte.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Byte.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "sbyte.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "SByte.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.SByte.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "short.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Int16.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Int16.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "int.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Int32.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Int32.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "long.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Int64.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Int64.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "ushort.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "UInt16.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.UInt16.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "uint.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "UInt32.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.UInt32.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "ulong.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "UInt64.Parse", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.UInt64.Parse", "int", 1);

        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "float.Parse", "float", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Single.Parse", "float", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Single.Parse", "float", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "double.Parse", "float", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Double.Parse", "float", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Double.Parse", "float", 1);
    }

    /// <summary>
    /// Maps Convert.ToXxx calls to the Python str, bool, int and float constructors. Each pattern
    /// is given in both its qualified and unqualified form, with an argument count of 1.
    /// </summary>
    public static void ConvertConvertClass(ref string csLine)
    {
        // Every pattern here contains a '.', so a line without one is returned unchanged.
        if (csLine.IndexOf('.') == -1)
            return;

        // Convert.ToString becomes str.
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToString", "str", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToString", "str", 1);

        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToBoolean", "bool", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToBoolean", "bool", 1);

        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToInt32", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToInt32", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToInt64", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToInt64", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToInt16", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToInt16", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToUInt32", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToUInt32", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToUInt64", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToUInt64", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToUInt16", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToUInt16", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToByte", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToByte", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToSByte", "int", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToSByte", "int", 1);

        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToSingle", "float", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToSingle", "float", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "System.Convert.ToDouble", "float", 1);
        ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, "Convert.ToDouble", "float", 1);
    }

    /// <summary>
    /// Converts whole-array Array.Copy statements into a list copy assignment, and single-argument
    /// Array.Sort calls into an in-place sort.
    /// </summary>
    public static void ConvertArrayMethods(ref string csLine)
    {
        csLine = csLine.ReplaceString("System.Array.Copy", "Array.Copy");
        // Only statements that begin with Array.Copy( are considered. A copy is rewritten only
        // when it covers the whole source array from index 0.
        if (csLine.TrimStart().StartsWithOrdinal(@"Array.Copy("))
        {
            int startOfArrayCopy = csLine.IndexOfOrdinal(@"Array.Copy(");
            int openingParenthesisIndex = csLine.IndexOf('(', startOfArrayCopy);
            int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                if (arguments.Length > 0)
                {
                    string[] args = arguments.SplitMethodArgs();
                    // With three arguments (source, destination, length), the length must be
                    // source.Length or len(source), the latter matching a line where Length has
                    // already been converted. For example, Array.Copy(a, b, a.Length) becomes b =
                    // a.copy().
                    if (args.Length == 3)
                    {
                        string sourceArray = args[0].Trim();
                        string destArray = args[1].Trim();
                        if (args[2].Trim() == sourceArray + ".Length" || args[2].Trim() == "len(" + sourceArray + ")")
                            csLine = csLine.Remove(startOfArrayCopy, 1 + closingParenthesisIndex - startOfArrayCopy).Insert(startOfArrayCopy, destArray + " = " + sourceArray + ".copy()");
                    }
                    else if (args.Length == 5)
                    {
                        // With five arguments, both start indexes must be the literal "0", and the
                        // length must cover the whole source as in the three-argument form. Any
                        // other form is left unchanged.
                        if (args[1].Trim() == "0" && args[3].Trim() == "0")
                        {
                            string sourceArray = args[0].Trim();
                            string destArray = args[2].Trim();
                            if (args[4].Trim() == sourceArray + ".Length" || args[4].Trim() == "len(" + sourceArray + ")")
                                csLine = csLine.Remove(startOfArrayCopy, 1 + closingParenthesisIndex - startOfArrayCopy).Insert(startOfArrayCopy, destArray + " = " + sourceArray + ".copy()");
                        }
                    }
                }
            }
        }

        csLine = csLine.ReplaceString("System.Array.Sort", "Array.Sort");
        int currentIndex = -1;
        // Only single-argument Array.Sort(x) becomes x.sort(). Overloads that take a comparer or a
        // range are left unchanged, and the search moves on.
        while ((currentIndex = csLine.IndexOfStringComparison("Array.Sort(", currentIndex + 1)) > -1)
        {
            int openingParenthesisIndex = csLine.IndexOf('(', currentIndex);
            int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                if (arguments.Length > 0)
                {
                    string[] args = arguments.SplitMethodArgs();
                    if (args.Length == 1)
                    {
                        string arrayName = args[0].Trim();
                        csLine = csLine.Remove(currentIndex, 1 + closingParenthesisIndex - currentIndex).Insert(currentIndex, arrayName + ".sort()");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds string literals that are used as receivers of a member access or as operands of '+',
    /// so that the string-member handling can process them as well.
    /// </summary>
    public static void ConvertStringMethods(ref string csLine)
    {
        int i = -1;
        // i is the position of an opening quote. After each literal the scan resumes past its
        // closing quote, so quotes inside a literal are not treated as new openings.
        while ((i = csLine.IndexOfText(@"""", i + 1, false, true)) > -1)
        {
            if (App.TaskCanceled)
                return;

            // An unterminated literal ends the whole scan, leaving the rest of the line as it is.
            int j = csLine.IndexOfClosingQuote(i);
            if (j == -1)
                return;

            string stringLiteral = "";
            int indexToStartReplace = -1;
            // A literal whose closing quote is the last character on the line has nothing after it
            // to convert.
            if (j + 1 < csLine.Length)
            {
                // A '.' right after the closing quote means a member is accessed on the literal
                // itself, as in "abc".Length.
                if (csLine[j + 1] == '.')
                {
                    stringLiteral = csLine.Substring(i, 1 + j - i);
                    indexToStartReplace = i;
                }
                else if ((csLine.GetCharAt(j + 1) == '+') || (i > 0 && csLine.GetCharAtLookingBack(i - 1) == '+'))
                {
                    // A '+' right before or after the literal triggers concatenation handling. If
                    // the literal lies inside an interpolated string, the replaced span may
                    // instead be the whole interpolated string.
                    if (StringHelper.IsWithinInterpolatedString(csLine, i, BracketType.Round))
                    {
                        int indexOfIntroducingDollarSign = StringHelper.IndexOfIntroducingDollar(csLine, i, BracketType.Round);

                        // When a letter comes just before the introducing '$', only the inner
                        // literal is used. Otherwise the span from the '$' through the match that
                        // IndexOfClosingParenthesisOfMethodCall finds is used.
                        if (indexOfIntroducingDollarSign > 0 && NumberHelper.IsLetter(csLine.GetCharAtLookingBack(indexOfIntroducingDollarSign - 1)))
                        {
                            stringLiteral = csLine.Substring(i, 1 + j - i);
                            indexToStartReplace = i;
                        }
                        else
                        {
                            int indexOfClosingQuote = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, indexOfIntroducingDollarSign);
                            if (indexOfClosingQuote > -1 && (indexOfClosingQuote + 1 < csLine.Length))
                            {
                                stringLiteral = csLine.Substring(indexOfIntroducingDollarSign, 1 + indexOfClosingQuote - indexOfIntroducingDollarSign);
                                indexToStartReplace = indexOfIntroducingDollarSign;
                            }
                        }
                    }
                    else
                    {
                        stringLiteral = csLine.Substring(i, 1 + j - i);
                        indexToStartReplace = i;
                    }
                }
            }

            // Nothing is replaced unless one of the branches above set both the literal text and
            // its start.
            if (stringLiteral.Length > 0 && indexToStartReplace > -1)
            {
                // Swaps in a plain identifier so the literal can go through
                // TryAddVariableToDictionary as a "string" typed variable. Afterwards every
                // "uniquetempvar" is replaced with the literal text again.
                csLine = csLine.Remove(indexToStartReplace, stringLiteral.Length).Insert(indexToStartReplace, "uniquetempvar");

                int tempEnd = indexToStartReplace + "uniquetempvar".Length;
                var tempVarDummy = new TypeParser("string", "", "", new DotNetLine(), false);
                int addToVarDef = 0;
                tempVarDummy.TryAddVariableToDictionary(ref csLine, "uniquetempvar", false, ref indexToStartReplace, ref tempEnd, "", null, ref addToVarDef);

                csLine = csLine.ReplaceString("uniquetempvar", stringLiteral);
            }

            // Continues after this literal's closing quote. The next search starts at j + 1.
            i = j;
        }
    }

    /// <summary>
    /// Applies string-member rewrites to a receiver at startOfString..end. First the '+'
    /// concatenation operands around it are handled, then the first member rewrite that matches is
    /// applied and the method returns. end is expected to equal startOfString plus
    /// textForPythonType.Length.
    /// </summary>
    public static void ProcessStringMethod(ref string csLine, string textForPythonType, ref int startOfString, ref int end)
    {
        // Runs first because it can move the receiver, and it updates startOfString and end so
        // that the member checks below look at the right place.
        ProcessPlusSign(ref csLine, textForPythonType, ref startOfString, ref end);

        // string functions

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Split", "split", 1))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "ToLower", "casefold", 0))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "ToUpper", "upper", 0))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "EndsWith", "endswith", 1))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "StartsWith", "startswith", 1))
            return;

        // IndexOf with one or two arguments maps to find, since find takes an optional start
        // position as its second argument.
        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "IndexOf", "find", 1))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "IndexOf", "find", 2))
            return;

        // The one-argument LastIndexOf maps directly to rfind. The two-argument form needs its
        // arguments reordered and is handled next.
        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "LastIndexOf", "rfind", 1))
            return;

        // LastIndexOf searches backward from startIndex, while rfind takes its second argument as
        // the lower bound, so startIndex becomes the end of the range that rfind searches.
        if (end < csLine.Length && csLine.IsMatch(end, ".LastIndexOf(", false, true, true))
        {
            int openingParenthesisIndex = csLine.IndexOf('(', end);
            int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                string[] args = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex).SplitMethodArgs();
                if (args.Length == 2)
                {
                    // For example, s.LastIndexOf("a", 5) becomes s.rfind("a", 0, (5) + 1). rfind's
                    // end bound is exclusive, so the + 1 keeps index 5 inside the searched range.
                    csLine = csLine.Remove(end, 1 + closingParenthesisIndex - end).Insert(end, ".rfind(" + args[0].Trim() + ", 0, (" + args[1].Trim() + ") + 1)");
                    return;
                }
            }
        }

        if (end < csLine.Length)
        {
            // s.Contains(x) becomes "x in s", replacing the text from the receiver through the
            // closing parenthesis. The method returns after any ".Contains(" even when it was not
            // rewritten, for example when the argument count is not 1.
            if (csLine.IsMatch(end, ".Contains(", false, true, true))
            {
                int openingParenthesisIndex = csLine.IndexOf('(', end);
                int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
                if (closingParenthesisIndex > -1)
                {
                    string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                    if (arguments.Length > 0)
                    {
                        string[] args = arguments.SplitMethodArgs();
                        if (args.Length == 1)
                            csLine = csLine.Remove(startOfString, 1 + closingParenthesisIndex - startOfString).Insert(startOfString, arguments + " in " + textForPythonType);
                    }
                }
                return;
            }
        }

        // Replace keeps its two arguments. The Trim variants match only with no arguments, so
        // calls that pass characters to trim are left unchanged.
        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Replace", "replace", 2))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Trim", "strip", 0))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "TrimStart", "lstrip", 0))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "TrimEnd", "rstrip", 0))
            return;

        if (end < csLine.Length)
        {
            // The Length property becomes len(). The Remove count relies on the receiver occupying
            // exactly textForPythonType.Length characters at startOfString.
            if (csLine.IsMatch(end, ".Length", false, false, true))
            {
                csLine = csLine.Remove(startOfString, textForPythonType.Length + ".Length".Length).Insert(startOfString, @"len(" + textForPythonType + ")");
                // Keeps the indices on the receiver after the rewrite. For example, with "x =
                // s.Length" and startOfString 4, the line becomes "x = len(s)", startOfString
                // becomes 8 and end becomes 9.
                startOfString = startOfString + @"len(".Length;
                end = startOfString + textForPythonType.Length;
                return;
            }

            // Substring(start) becomes a slice [start:]. Substring(start, length) becomes
            // [start:stop], where stop is worked out from the length by ConvertSubstringSecondArg.
            if (csLine.IsMatch(end, ".Substring(", false, true, true))
            {
                int openingParenthesisIndex = csLine.IndexOf('(', end);
                int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
                if (closingParenthesisIndex > -1)
                {
                    string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex);
                    if (arguments.Length > 0)
                    {
                        string[] args = arguments.SplitMethodArgs();
                        if (args.Length == 1)
                        {
                            csLine = csLine.Remove(end, 1 + closingParenthesisIndex - end).Insert(end, "[" + arguments + ":]");
                            return;
                        }
                        else if (args.Length == 2)
                        {
                            string arg1converted = ConvertSubstringSecondArg(args[0].Trim(), args[1].Trim());
                            csLine = csLine.Remove(end, 1 + closingParenthesisIndex - end).Insert(end, "[" + args[0].Trim() + ":" + arg1converted + "]");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns Substring's (start, length) into the exclusive stop index of a Python slice. The stop
    /// index is start + length, simplified where possible.
    /// </summary>
    private static string ConvertSubstringSecondArg(string firstArg, string secondArg)
    {
        // A start of "0" makes the stop index equal to the length, so s.Substring(0, n) becomes
        // s[0:n].
        if (firstArg == "0")
            return secondArg;

        // When both arguments are int literals, the stop index is computed now. For example, (2,
        // 3) gives "5", so s.Substring(2, 3) becomes s[2:5].
        if (NumericLiteralHelper.IsNumericLiteral(firstArg, out NumericLiteralTypeEnum firstArgType) && firstArgType == NumericLiteralTypeEnum.Int
            && NumericLiteralHelper.IsNumericLiteral(secondArg, out NumericLiteralTypeEnum secondArgType) && secondArgType == NumericLiteralTypeEnum.Int)
            return (NumericLiteralHelper.ParseInt(firstArg) + NumericLiteralHelper.ParseInt(secondArg)).ToString();


        // Puts spaces around a "-start" inside the length expression, so that a length written as
        // "end - start" can be detected below.
        secondArg = secondArg.ReplaceStringIfNotSurroundedByCharOrString("-" + firstArg, " - " + firstArg);
        // Collapses the double space left when the original already had a space before the minus,
        // as in "n -i".
        secondArg = secondArg.ReplaceStringIfNotSurroundedByCharOrString("  - " + firstArg, " - " + firstArg);
        // When the length has the form "x - start", the sum start + x - start cancels to x. For
        // example, (i, "len - i") gives "len", producing s[i:len].
        if (secondArg.IndexOfText(" - " + firstArg, 0, false, true) > -1)
        {
            secondArg = secondArg.ReplaceStringIfNotSurroundedByCharOrString(" - " + firstArg, "");
            return secondArg;
        }

        // Otherwise the stop index is written out as an addition. For example, (i, 3) gives "i +
        // 3".
        return firstArg + " + " + secondArg;
    }

    /// <summary>
    /// Call only with strings that are converted to a python type. Do not call with variables that are string builders.
    /// </summary>
    private static void ProcessPlusSign(ref string csLine, string textForPythonType, ref int startOfString, ref int end)
    {
        // A '.' right after the receiver means a member access follows, which is not
        // concatenation, so nothing is done. At the end of the line the character ahead is taken
        // to be '\0'.
        char charAhead;
        if (end < csLine.Length)
        {
            charAhead = csLine.GetCharAt(end);
            if (charAhead == '.')
                return;
        }
        else
            charAhead = '\0';

        // Walks left through a chain "a + b + receiver", one '+' at a time, and wraps each
        // qualifying operand in str(...). The walk stops at the start of the line, at an empty
        // operand, at a doubled '+', or at the first operand that does not pass the IsAString
        // check.
        if (startOfString > 0 && csLine.GetCharAtLookingBack(startOfString - 1) == '+')
        {
            char charBefore = '+';
            int i = startOfString - 1;
            while (charBefore == '+')
            {
                if (App.TaskCanceled)
                    return;

                int indexOfPlus = csLine.LastIndexOf('+', i);
                if (indexOfPlus == 0)
                    break;

                // The operand to the left of the '+' is taken up to the boundary that
                // MultiplicativeOrHigher precedence allows, so higher-precedence operators stay
                // inside the operand.
                string ident = csLine.GetTextBeforeIndex_NotIncluding(indexOfPlus, OperatorPrecedence.MultiplicativeOrHigher).Trim();
                if (ident.Length == 0 || ident.EndsWithOrdinal('+'))
                    break;

                int startOfIdent = csLine.LastIndexOfOrdinal(ident, indexOfPlus);

                if (!ConversionHelper.IsAString(ConversionHelper.GetStringQuoteType(ident)))
                    break;

                int identLength2 = ident.Length;
                // The operand passes through ConvertCSharpStringConcatenationOperand before it is
                // wrapped. The original length is kept so that Remove drops exactly the old text.
                ident = ident.ConvertCSharpStringConcatenationOperand();
                csLine = csLine.Remove(startOfIdent, identLength2).Insert(startOfIdent, "str(" + ident + ")");

                // The wrapping inserts text before the receiver, so its start is found again by
                // searching after the inserted "str(...)". end is then reset to keep end =
                // startOfString + length.
                startOfString = csLine.IndexOfOrdinal(textForPythonType, startOfIdent + ("str(" + ident + ")").Length);
                end = startOfString + textForPythonType.Length;

                // An operand at index 0 means there is nothing further to the left.
                if (startOfIdent == 0)
                    break;

                i = startOfIdent - 1;
                charBefore = csLine.GetCharAtLookingBack(i);
            }
        }

        // Walks right through "receiver + a + b" the same way. It is skipped when the receiver is
        // followed by "+=", which is compound assignment rather than concatenation.
        if (end < csLine.Length && !csLine.IsMatch(end, "+=", true, true, true))
        {
            int i = end;
            while (charAhead == '+')
            {
                if (App.TaskCanceled)
                    return;

                int indexOfPlus = csLine.IndexOf('+', i);
                // A '+' that is the last character on the line has no operand after it.
                if (indexOfPlus == csLine.Length - 1)
                    break;

                string ident = csLine.GetTextAfterIndex_NotIncluding(indexOfPlus, OperatorPrecedence.MultiplicativeOrHigher).Trim();

                if (ident.Length == 0)
                    break;

                int startOfIdent = csLine.IndexOfOrdinal(ident, i);
                int endOfIdent = startOfIdent + ident.Length;

                if (!ConversionHelper.IsAString(ConversionHelper.GetStringQuoteType(ident)))
                    break;

                int identLength2 = ident.Length;
                ident = ident.ConvertCSharpStringConcatenationOperand();
                csLine = csLine.Remove(startOfIdent, identLength2).Insert(startOfIdent, "str(" + ident + ")");

                // Moves past the wrapped operand, since "str()" adds five characters to it.
                // Reaching the end of the line ends the walk.
                i = endOfIdent + "str()".Length;
                if (i == csLine.Length)
                    break;

                // The character after the wrapped operand decides whether another "+ operand"
                // follows.
                charAhead = csLine.GetCharAt(i);
            }
        }
    }

    /// <summary>
    /// Converts string.ReferenceEquals into an identity test with "is", and string.Format with a
    /// literal format string into the literal's .format(...) call. Both the System-qualified and
    /// the String spellings are folded into "string." first.
    /// </summary>
    public static void ConvertStringOperatorAndMethods(ref string csLine)
    {
        csLine = csLine.ReplaceString("System.String.ReferenceEquals", "string.ReferenceEquals");
        csLine = csLine.ReplaceString("String.ReferenceEquals", "string.ReferenceEquals");
        int currentIndex = -1;
        while ((currentIndex = csLine.IndexOfStringComparison("string.ReferenceEquals", currentIndex + 1)) > -1)
        {
            if (App.TaskCanceled)
                return;

            // Matches only when '(' comes right after the name, so references to the method that
            // are not calls are skipped.
            if (csLine.GetCharAt(currentIndex + "string.ReferenceEquals".Length) == '(')
            {
                int openingParenthesisIndex = csLine.IndexOf('(', currentIndex);
                int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
                // An unbalanced call ends the whole method, so the String.Format pass below does
                // not run for this line.
                if (closingParenthesisIndex == -1)
                    return;

                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                if (arguments.Length == 0)
                    continue;

                string[] args = arguments.SplitMethodArgs();
                // Only the two-argument form is rewritten: string.ReferenceEquals(a, b) becomes "a
                // is b".
                if (args.Length == 2)
                    csLine = csLine.Remove(currentIndex, 1 + closingParenthesisIndex - currentIndex).Insert(currentIndex, args[0].Trim() + " is " + args[1].Trim());
            }
        }

        // String.Format
        csLine = csLine.ReplaceString("System.String.Format", "string.Format");
        csLine = csLine.ReplaceString("String.Format", "string.Format");
        currentIndex = -1;
        // Loops over every string.Format call on the line, using the same '(' and
        // unbalanced-parenthesis checks as the ReferenceEquals loop.
        while ((currentIndex = csLine.IndexOfStringComparison("string.Format", currentIndex + 1)) > -1)
        {
            if (App.TaskCanceled)
                return;

            if (csLine.GetCharAt(currentIndex + "string.Format".Length) == '(')
            {
                int openingParenthesisIndex = csLine.IndexOf('(', currentIndex);
                int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
                if (closingParenthesisIndex == -1)
                    return;

                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                if (arguments.Length == 0)
                    continue;

                string[] args = arguments.SplitMethodArgs();
                if (args.Length >= 2)
                {
                    string firstArg = args[0].Trim();
                    // Only a plain literal format string containing both '{' and '}' is converted.
                    // A format passed in a variable, or one with no placeholder, is left
                    // unchanged.
                    if (firstArg.StartsWithOrdinal(@"""") && firstArg.EndsWithOrdinal(@"""") && firstArg.IndexOf('{') != -1 && firstArg.IndexOf('}') != -1)
                    {
                        string firstArgConverted = CSharpStringLiteralToPython(firstArg);

                        string formatArgs = "";
                        for (int i = 1; i < args.Length; i++)
                        {
                            if (i > 1)
                                formatArgs += ", ";
                            formatArgs += args[i].Trim();
                        }
                        // For example, string.Format("{0}", x) becomes the converted literal
                        // followed by .format(x).
                        csLine = csLine.Remove(currentIndex, 1 + closingParenthesisIndex - currentIndex).Insert(currentIndex, firstArgConverted + ".format(" + formatArgs + ")");
                    }
                }
            }

        }
    }

    /// <summary>
    /// Converts the placeholders of a quoted C# composite format string into Python format fields
    /// and returns the result re-quoted. Input that is not wrapped in double quotes yields "".
    /// </summary>
    private static string CSharpStringLiteralToPython(string cSharpStringLiteralText)
    {
        string output = cSharpStringLiteralText;
        if (output.StartsWithOrdinal(@"""") && output.EndsWithOrdinal(@""""))
            output = output.Substring(1, output.Length - 2);
        else
            return "";

        int currentBraceIndex = -1;
        while ((currentBraceIndex = output.IndexOf('{', currentBraceIndex + 1)) > -1)
        {
            if (App.TaskCanceled)
                return "";

            // "{{" is an escaped brace in C#. The index moves onto the second brace, so the next
            // search starts after the pair.
            if (output.GetCharAt(currentBraceIndex + 1) == '{')
            {
                currentBraceIndex++;
                continue;
            }

            // Finds the matching '}' with the parenthesis matcher. An unmatched or empty
            // placeholder stops the conversion and returns the text built so far.
            int indexOfClosingBrace = StringHelper.IndexOfClosingParenthesisOfMethodCall(output, currentBraceIndex);
            if (indexOfClosingBrace == -1)
                return output;

            string interpolationContents = StringHelper.GetAllTextBetween(output, currentBraceIndex, indexOfClosingBrace);
            if (interpolationContents.Length == 0)
                return output;

            string originalInterpolationContents = interpolationContents;
            // Splits the placeholder into its index, a width text, the digits after the specifier,
            // the justification direction and the specifier letter. Any of these outputs may also
            // ask for the placeholder to be skipped.
            interpolationContents.SplitIntoIndexAdjustmentAndFormatSpecifier(out bool continueToNextInterpolation,
                out int indexAdjustment, out string formatSpecifierLetterCaseSensitive, out string numAfterDecimal, out bool rightJustify, out char formatSpecifier);

            char pythonFormattingLetter;
            // No specifier maps to 's', D maps to 'd', and P maps to Python's '%'. E, F, G and X
            // keep their letter in both cases. Any other specifier, such as N or C, is left
            // untouched.
            switch (formatSpecifier)
            {
                case '\0': // no format specifier
                    pythonFormattingLetter = 's';
                    break;
                case 'D':
                case 'd':
                    pythonFormattingLetter = 'd';
                    break;
                case 'P':
                case 'p':
                    pythonFormattingLetter = '%';
                    break;
                case 'E':
                case 'F':
                case 'G':
                case 'X':
                case 'e':
                case 'f':
                case 'g':
                case 'x':
                    pythonFormattingLetter = formatSpecifier;
                    break;
                default:
                    pythonFormattingLetter = '\0';
                    continueToNextInterpolation = true;
                    break;
            }

            if (continueToNextInterpolation)
            {
                // An unconverted placeholder is recorded as a loss, with its original contents,
                // and left in the text as written.
                ConversionLosses.Add(ConversionLoss.FormatSpecifierIsNotConverted, originalInterpolationContents);
                continue;
            }

            // Builds "{index:" followed by the optional alignment, the width, ".precision" and the
            // type letter. For example, index 0 with no width, precision "2" and specifier F gives
            // {0:.2F}.
            string formattingInBraces = "{";
            if (indexAdjustment > -1)
                formattingInBraces += indexAdjustment.ToString() + ":";

            // Python rejects a precision on the integer types d, x and X. A width text of "0" with
            // digits after it becomes a zero-padded width, so "0" with "4" gives {0:>04d} when
            // right-justified. A lone "0" is dropped.
            if (pythonFormattingLetter == 'd' || pythonFormattingLetter == 'x' || pythonFormattingLetter == 'X')
            {
                if (formatSpecifierLetterCaseSensitive == "0")
                {
                    if (numAfterDecimal.Length > 0)
                    {
                        formatSpecifierLetterCaseSensitive = "0" + numAfterDecimal;
                        numAfterDecimal = "";
                    }
                    else
                        formatSpecifierLetterCaseSensitive = "";
                }
            }

            // An alignment character is written only when there is a width. rightJustify chooses
            // '>' and its absence '<'.
            if (formatSpecifierLetterCaseSensitive.Length > 0)
            {
                if (rightJustify)
                    formattingInBraces += ">";
                else
                    formattingInBraces += "<";
            }
            formattingInBraces += formatSpecifierLetterCaseSensitive;

            if (numAfterDecimal.Length > 0)
                formattingInBraces += "." + numAfterDecimal;
            if (pythonFormattingLetter != '\0')
                formattingInBraces += pythonFormattingLetter;
            formattingInBraces += "}";

            // Replaces the whole placeholder with the new field. The field contains only its
            // leading '{', so the next search, which starts one character in, cannot find it
            // again.
            output = output.Remove(currentBraceIndex, 1 + indexOfClosingBrace - currentBraceIndex).Insert(currentBraceIndex, formattingInBraces);
        }

        // The quotes removed at the start are put back around the converted text.
        return "\"" + output + "\"";
    }

    /// <summary>
    /// Replaces x.Count() on a set with len(x) and moves startOfType and end back onto the
    /// receiver. It returns true only when it rewrote something, so callers can stop trying other
    /// rewrites.
    /// </summary>
    public static bool ProcessHashSetMethodCall(ref string csLine, string textForPythonType, ref int startOfType, ref int end)
    {
        if (end < csLine.Length)
        {
            // Only the LINQ call form with parentheses is handled here. The Count property is
            // handled by ProcessGenericListMethodCall.
            if (csLine.IsMatch(end, ".Count()", false, false, true))
            {
                csLine = csLine.Remove(startOfType, textForPythonType.Length + ".Count()".Length).Insert(startOfType, @"len(" + textForPythonType + ")");
                startOfType = startOfType + @"len(".Length;
                end = startOfType + textForPythonType.Length;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Holds the rewrites shared by lists and dictionaries. It tries them in a fixed order and
    /// returns true as soon as one applies. Contains returns true even when the call was left
    /// unchanged.
    /// </summary>
    public static bool ProcessGenericListMethodCall(ref string csLine, string textForPythonType, ref int startOfType, ref int end)
    {
        // The set rewrite is tried first because ".Count()" also begins with ".Count".
        if (ProcessHashSetMethodCall(ref csLine, textForPythonType, ref startOfType, ref end))
            return true;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Clear", "clear", 0))
            return true;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Remove", "remove", 1))
            return true;

        if (end < csLine.Length)
        {
            // Python treats an empty collection as false, so "x.Count == 0" becomes "not x". For
            // example, "if (items.Count == 0)" becomes "if (not items)".
            if (csLine.IsMatch(end, ".Count == 0", false, true, true))
            {
                // A '!' read just before the receiver is dropped along with the comparison,
                // leaving only the plain receiver.
                if (startOfType > 0 && csLine.GetCharAtLookingBack(startOfType - 1) == '!')
                {
                    int indexOfNegator = csLine.LastIndexOf('!', startOfType);
                    csLine = csLine.Remove(indexOfNegator, end + ".Count == 0".Length - indexOfNegator).Insert(indexOfNegator, textForPythonType);

                    startOfType = indexOfNegator;
                    end = startOfType + textForPythonType.Length;
                }
                else
                {
                    // Inserting "not " moves the receiver right, so startOfType and end are
                    // shifted by those four characters.
                    csLine = csLine.Remove(startOfType, end + ".Count == 0".Length - startOfType).Insert(startOfType, "not " + textForPythonType);

                    startOfType = startOfType + "not ".Length;
                    end = startOfType + textForPythonType.Length;
                }
                return true;
            }

            // "!= 0" and "> 0" both collapse to the receiver itself. The indices need no update,
            // because the receiver stays at startOfType.
            if (csLine.IsMatch(end, ".Count != 0", false, true, true))
            {
                csLine = csLine.Remove(startOfType, end + ".Count != 0".Length - startOfType).Insert(startOfType, textForPythonType);
                return true;
            }

            if (csLine.IsMatch(end, ".Count > 0", false, true, true))
            {
                csLine = csLine.Remove(startOfType, end + ".Count > 0".Length - startOfType).Insert(startOfType, textForPythonType);
                return true;
            }

            // Must follow the comparison checks, since ".Count" is a prefix of each of them. The
            // bare property becomes len(x).
            if (csLine.IsMatch(end, ".Count", false, false, true))
            {
                csLine = csLine.Remove(startOfType, textForPythonType.Length + ".Count".Length).Insert(startOfType, @"len(" + textForPythonType + ")");
                startOfType = startOfType + @"len(".Length;
                end = startOfType + textForPythonType.Length;
                return true;
            }
        }

        // Add becomes append. When the Add result is assigned, the line is rebuilt so that the
        // target receives len(list) - 1, the index at which append placed the item.
        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Add", "append", 1))
        {
            // The startOfType > 2 guard keeps indexOfEqualsSign - 1 inside the line for the checks
            // below.
            if (startOfType > 2 && csLine.GetCharAtLookingBack(startOfType - 1) == '=')
            {
                int indexOfEqualsSign = csLine.LastIndexOf('=', startOfType);
                if (csLine[indexOfEqualsSign - 1] == '=' || csLine[indexOfEqualsSign - 1] == '!' || StringHelper.IsWithinInterpolatedString(csLine, indexOfEqualsSign, BracketType.Round))
                {
                    // don't add dependency if the '=' is actually '==' or '!='  OR  if the '=' is within an interpolation (because the string will be converted to an f-string)
                }
                else
                {
                    string autoInitializeLine = csLine.Substring(0, startOfType) + "len(" + textForPythonType + ") - 1";
                    csLine = csLine.AppendLineBreakChars() + csLine.Substring(startOfType) + "\r\n" + autoInitializeLine;
                }
            }
            return true;
        }

        // list.Contains(x) becomes "x in list". Any ".Contains(" returns true, even when the call
        // was not rewritten.
        if (end < csLine.Length && csLine.IsMatch(end, ".Contains(", false, true, true))
        {
            int openingParenthesisIndex = csLine.IndexOf('(', end);
            int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                if (arguments.Length > 0)
                {
                    string[] args = arguments.SplitMethodArgs();
                    if (args.Length == 1)
                        csLine = csLine.Remove(startOfType, 1 + closingParenthesisIndex - startOfType).Insert(startOfType, arguments + " in " + textForPythonType);
                }
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Call only with lists that are converted to a python type.
    /// </summary>
    public static void ProcessListMethodCall(ref string csLine, string textForPythonType, ref int startOfType, ref int end)
    {
        // Indexing on base becomes indexing on self.
        if (csLine.GetCharAt(end) == '[' && textForPythonType == "base")
        {
            csLine = csLine.Remove(startOfType, "base".Length).Insert(startOfType, "self");
            return;
        }

        // The shared rewrites run first. AddRange, Insert, RemoveAt, Sort, Reverse and IndexOf
        // below apply to lists only.
        if (ProcessGenericListMethodCall(ref csLine, textForPythonType, ref startOfType, ref end))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "AddRange", "extend", 1))
        {
            return;
        }

        // Python's insert takes (index, item) in the same order as List.Insert. RemoveAt becomes
        // pop(index), which removes the item at that position.
        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Insert", "insert", 2))
        {
            return;
        }

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "RemoveAt", "pop", 1))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Sort", "sort", 0))
            return;

        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Reverse", "reverse", 0))
            return;

        if (end < csLine.Length)
        {
            // Python's list.index raises ValueError when the item is absent, while IndexOf returns
            // -1, hence the conditional expression. For example, items.IndexOf(v) becomes
            // (items.index(v) if v in items else -1).
            if (csLine.IsMatch(end, ".IndexOf(", false, true, true))
            {
                int openingParenthesisIndex = csLine.IndexOf('(', end);
                int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
                if (closingParenthesisIndex > -1)
                {
                    string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                    if (arguments.Length > 0)
                    {
                        string[] args = arguments.SplitMethodArgs();
                        if (args.Length == 1)
                            csLine = csLine.Remove(startOfType, 1 + closingParenthesisIndex - startOfType).Insert(startOfType, "(" + textForPythonType + ".index(" + arguments + ") if " + arguments + " in " + textForPythonType + " else -1)");
                    }
                }
                // The method returns after any ".IndexOf(", even when the call was left unchanged.
                return;
            }
        }
    }

    /// <summary>
    /// Call only with dictionaries that are converted to a python type.
    /// </summary>
    public static void ProcessDictionaryMethodOrProperty(ref string csLine, string textForPythonType, ref int startOfType, ref int end, bool negated, bool usingContainsMethod)
    {
        if (ReplaceAddMethodWithIndexerAssignment(ref csLine, textForPythonType, "Add")) // Dictionary.Add(key, value) -> dictionary[key] = value
        {
            // After the Add rewrite, a base receiver is renamed to self.
            if (textForPythonType == "base")
                csLine = csLine.Remove(startOfType, "base".Length).Insert(startOfType, "self");
            return;
        }

        string methodName;
        // usingContainsMethod selects which method name is matched, Contains or ContainsKey. Both
        // rewrite to a membership test on keys().
        if (usingContainsMethod)
            methodName = "Contains";
        else
            methodName = "ContainsKey";

        if (end < csLine.Length && csLine.IsMatch(end, @"." + methodName + @"(", false, false, true))
        {
            int openingParenthesisIndex = csLine.IndexOf('(', end);
            int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                if (arguments.Length > 0)
                {
                    string[] args = arguments.SplitMethodArgs();
                    if (args.Length == 1)
                    {
                        // A '!' read before the receiver becomes "not in". For example, "if
                        // (!d.ContainsKey(k))" becomes "if (k not in d.keys())".
                        if (startOfType > 0 && csLine.GetCharAtLookingBack(startOfType - 1) == '!')
                        {
                            int indexOfNegator = csLine.LastIndexOf('!', startOfType);
                            csLine = csLine.Remove(startOfType, 1 + closingParenthesisIndex - startOfType).Insert(startOfType, arguments + " not in " + textForPythonType + ".keys()");
                            // The negator lies before startOfType, so deleting it after the
                            // insertion leaves the inserted text whole and shifts it one place
                            // left.
                            csLine = csLine.Remove(indexOfNegator, 1);
                        }
                        else
                            csLine = csLine.Remove(startOfType, 1 + closingParenthesisIndex - startOfType).Insert(startOfType, arguments + " in " + textForPythonType + ".keys()");

                        // The argument and " in " now come before the receiver, so its start is
                        // found again by searching for "d.keys()" from the old start.
                        startOfType = csLine.IndexOfOrdinal(textForPythonType + ".keys()", startOfType);
                        end = startOfType + textForPythonType.Length;
                    }
                }
            }
            return;
        }

        // ContainsValue(v) becomes "v in d.values()", with the indices moved onto the receiver as
        // in the key case.
        if (end < csLine.Length && csLine.IsMatch(end, @".ContainsValue(", false, false, true))
        {
            int openingParenthesisIndex = csLine.IndexOf('(', end);
            int closingParenthesisIndex = StringHelper.IndexOfClosingParenthesisOfMethodCall(csLine, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                string arguments = StringHelper.GetAllTextBetween(csLine, openingParenthesisIndex, closingParenthesisIndex);
                if (arguments.Length > 0)
                {
                    string[] args = arguments.SplitMethodArgs();
                    if (args.Length == 1)
                    {
                        csLine = csLine.Remove(startOfType, 1 + closingParenthesisIndex - startOfType).Insert(startOfType, arguments + " in " + textForPythonType + ".values()");
                        startOfType = csLine.IndexOfOrdinal(textForPythonType + ".values()", startOfType);
                        end = startOfType + textForPythonType.Length;
                    }
                }
            }
            return;
        }

        // Dictionary Remove becomes pop(key). It must run before ProcessGenericListMethodCall,
        // which would otherwise turn Remove into remove.
        if (ReplaceMethodNameAndOrArgCountWithMethodName(ref csLine, end, "Remove", "pop", 1))
            return;

        // The shared rewrites give dictionaries Clear, Count, Add with an assignment target, and
        // Contains handling.
        if (ProcessGenericListMethodCall(ref csLine, textForPythonType, ref startOfType, ref end))
            return;

        // The Values and Keys properties become the values() and keys() method calls.
        if (ReplacePropertyNameWithText(ref csLine, end, "Values", "values()"))
            return;

        if (ReplacePropertyNameWithText(ref csLine, end, "Keys", "keys()"))
            return;

        // IsEmpty is rewritten only when negated is set. A '!' read before the receiver yields the
        // plain receiver, and otherwise "not d", both relying on an empty dictionary being false.
        if (negated && end < csLine.Length && csLine[end] == '.' && end < csLine.Length && csLine.IsMatch(end, ".IsEmpty", false, true, true))
        {
            if (startOfType > 0 && csLine.GetCharAtLookingBack(startOfType - 1) == '!')
            {
                int indexOfNegator = csLine.LastIndexOf('!', startOfType);
                csLine = csLine.Remove(indexOfNegator, end + ".IsEmpty".Length - indexOfNegator).Insert(indexOfNegator, textForPythonType);
                startOfType = indexOfNegator;
                end = indexOfNegator + textForPythonType.Length;
                return;
            }
            else
            {
                csLine = csLine.Remove(startOfType, end + ".IsEmpty".Length - startOfType).Insert(startOfType, "not " + textForPythonType);
                startOfType = startOfType + "not ".Length;
                end = startOfType + textForPythonType.Length;
                return;
            }
        }
    }
}
