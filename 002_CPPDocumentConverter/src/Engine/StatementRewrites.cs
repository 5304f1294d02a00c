// The statement rewrites of the line pass (LineConverter), the members it calls on the helpers of the
// first pass, and the options it reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Calls and operators that C# writes otherwise.
/// </summary>
internal static partial class MiscConversions
{
    private static readonly string[,] MathCalls =
    {
        { "sqrt", "Sqrt" }, { "pow", "Pow" }, { "fabs", "Abs" }, { "abs", "Abs" }, { "sin", "Sin" }, { "cos", "Cos" }, { "tan", "Tan" },
        { "floor", "Floor" }, { "ceil", "Ceiling" }, { "exp", "Exp" }, { "log", "Log" }, { "log10", "Log10" }, { "atan2", "Atan2" }
    };

    public static void _g985(ref string line, Dictionary<string, string> renamedLocals, Dictionary<string, _g1008> referenceLocals, HashSet<string> pendingInserts)
    {
        foreach (KeyValuePair<string, string> renamed in renamedLocals)
        {
            line = StringUtils.ReplaceWholeWords(line, renamed.Key, renamed.Value, true, true);
        }
    }

    public static void ConvertSpecialStatement(ref string line, List<string> lines, ref int currentIndex, bool isLocalDeclaration, out bool handled) => handled = false;

    /// <summary>
    /// "-&gt;" member access is "." in C#.
    /// </summary>
    public static void ConvertArrowOperators(ref string line) => line = Regex.Replace(line, @"(?<=[\w\)\]])\s*->\s*(?=\w)", ".");

    public static void ConvertMathCalls(ref string line)
    {
        for (int i = 0; i < MathCalls.GetLength(0); i++)
        {
            line = Regex.Replace(line, @"(?<![\w.])(std::)?" + MathCalls[i, 0] + @"\s*\(", "Math." + MathCalls[i, 1] + "(");
        }
    }

    public static void _g964(ref string line)
    {
    }

    public static void ConvertStreams(ref string line)
    {
    }

    public static void _g987(ref string line)
    {
        line = Regex.Replace(line, @"\bTRUE\b", "true");
        line = Regex.Replace(line, @"\bFALSE\b", "false");
    }

    /// <summary>
    /// printf and puts write to the console.
    /// </summary>
    public static void _g969(ref string line)
    {
        line = Regex.Replace(line, @"(?<![\w.])(std::)?puts\s*\(", "Console.WriteLine(");
        line = Regex.Replace(line, @"(?<![\w.])(std::)?printf\s*\(\s*""((?:[^""\\]|\\.)*)""", match => "Console.Write(\"" + FormatString(match.Groups[2].Value) + "\"");
    }

    /// <summary>
    /// A printf format as a .NET composite format: "%d" is "{0}", "%.2f" is "{0:F2}", "%x" is
    /// "{0:x}", "%%" is "%", and braces are doubled.
    /// </summary>
    private static string FormatString(string format)
    {
        int argument = 0;
        return Regex.Replace(format.Replace("{", "{{").Replace("}", "}}"), @"%%|%[-+ #0]*(\d*)(?:\.(\d+))?(hh|h|ll|l|L|z)?([diucsfFxXeEgGp])", match =>
        {
            if (match.Value == "%%") return "%";
            string width = match.Groups[1].Value.Length > 0 ? "," + (match.Value.Contains("-") ? "-" : "") + match.Groups[1].Value : "";
            string type = match.Groups[4].Value;
            string precision = match.Groups[2].Value;
            string spec = "fF".Contains(type) ? ":F" + (precision.Length > 0 ? precision : "6") : "eE".Contains(type) ? ":" + type + (precision.Length > 0 ? precision : "6")
                : "xX".Contains(type) ? ":" + type : "";
            return "{" + argument++ + width + spec + "}";
        });
    }

    public static void _g967(ref string line) => line = Regex.Replace(line, @"(?<![\w.])assert\s*\(", "System.Diagnostics.Debug.Assert(");

    public static bool TryConvertDelegate(ref string line, StringBuilder target) => false;

    /// <summary>
    /// static_cast&lt;T&gt;(x) is (T)(x).
    /// </summary>
    public static void ConvertFinalLine(ref string line) => line = Regex.Replace(line, @"\b(static_cast|dynamic_cast)\s*<\s*([^<>]+?)\s*\*?\s*>\s*\(", "($2)(");
}

/// <summary>
/// "this-&gt;" and "-&gt;" member access.
/// </summary>
internal static class GenericConversions
{
    public static void ConvertFileScopeVariables(ref string line, Dictionary<string, List<int>> staticImports)
    {
    }

    public static void ConvertThisReferences(ref string line, string objectName) => line = line.Replace(objectName + "->", objectName + ".");

    public static void _g890(ref string line) => MiscConversions.ConvertArrowOperators(ref line);
}

/// <summary>
/// Namespaces and operators.
/// </summary>
internal static partial class Copyright_LorriVik_g1011
{
    private static readonly string[] NotOverloadable = { "=", "&&", "||", "->*", ",", "[]", "new", "new[]", "delete", "delete[]", "+=", "-=", "*=", "/=", "%=", "&=", "|=", "^=", "<<=", ">>=" };

    public static bool CanBeOverloaded(string operatorSymbol) => !NotOverloadable.Contains(operatorSymbol);

    /// <summary>
    /// A type that the options list among the C++ types to convert to C# structs.
    /// </summary>
    public static bool ConvertsToStruct(string typeName) => WelvaRex.TypesConvertingToStructs.Contains(typeName);
}

/// <summary>
/// Attributes: the C++11 "[[...]]" ones have no C# form; the others stay.
/// </summary>
internal static class _g154
{
    public static IEnumerable<string> Copyright_LorriVik_g156(string attributes)
    {
        foreach (Match match in Regex.Matches(attributes, @"\[\[[^\]]*\]\]|\[[^\]]*\]"))
        {
            if (match.Value.StartsWith("[["))
            {
                NoteCollector.AddNote(ConversionNote.CPlus11AttributesIgnored);
            }
            else
            {
                yield return match.Value;
            }
        }
    }
}

internal static partial class _g2319
{
    public static string ToCommaSeparated(List<string> items) => items == null ? "" : string.Join(", ", items);
}

/// <summary>
/// The options that the line pass reads.
/// </summary>
namespace Options
{
    internal static class _g1023
    {
        public static bool KeepGlobalsInASingleFile => CSharpStructureOptions.KeepGlobalsInASingleFile;

        public static string DefaultNamespace => CSharpStructureOptions.DefaultNamespace;
    }

    internal static class _g912
    {
        public static bool UseTargetTypedNew => CSharpOutputOptions.UseTargetTypedNew;
    }

    internal static class Copyright_LorriVik_g3871
    {
        public static bool ConvertToVerbatimStrings => CSharpOutputOptions.MultilineStringConversion == MultilineStringConversionType.VerbatimString;
    }

    /// <summary>
    /// The final pass calls FormattingOptions (the brace and spacing options of the White Space
    /// Formatting Options page) under these names.
    /// </summary>
    internal static class FinalPass
    {
        public static bool _g1099 => FormattingOptions.RemoveBracesForSingleStatementBlocks;

        public static string ConvertComment(string comment) => FormattingOptions.AddSpaceAfterCommentToken(comment);

        public static void _g1124(ref string line) => FormattingOptions.ApplySpacing(ref line);

        public static void ConvertLine(ref string line, List<string> lines, int index, bool isClosingBrace) =>
            FormattingOptions.DoOpeningBraceLine(ref line, lines, index, isClosingBrace);

        public static void _g1100(string line, List<string> lines, int index) => FormattingOptions.RemoveBracesForSingleStatementBlock(line, lines, index);

        public static void ConvertMultiLine(ref string line, List<string> lines, ref int index, out bool consumed) =>
            FormattingOptions.DoClosingBraceLine(ref line, lines, ref index, out consumed);
    }

    internal static partial class Preprocessing
    {
        public static bool ExpandMacros => CppConversionOptions.ExpandMacros;

        public static bool _g829 => CppConversionOptions.IncludeCommentedDefineMacros;
    }

    internal static partial class _g233
    {
        public static string AddToTopOfFiles => ConverterOptions.AddToTopOfFiles;

        public const string ProcessOnlyStartMarker = "Dorbevo Process Only Start";
        public const string ProcessOnlyEndMarker = "Dorbevo Process Only End";
        public const string _g252 = "Dorbevo Include";

        /// <summary>
        /// The line breaks of the White Space Formatting Options page (OptionsHandling.FormatOptions).
        /// </summary>
        public static void _g323(ref string line, List<string> lines, int index) => OptionsHandling.FormatOptions(ref line, lines, index);
    }
}

internal static partial class LineState
{
    public static void Clear()
    {
    }

    /// <summary>
    /// A new file or method: the output format that cout manipulators set no longer holds.
    /// </summary>
    public static void ResetCoutFormatting() => CoutConversion.Reset();

    public static void BeginLine()
    {
    }
}

internal static partial class NoteCollector
{
    public static void AddNote(ConversionNote note, string detail) => AddNote(note);

    /// <summary>
    /// A line that failed to convert is written with the reason.
    /// </summary>
    public static void LogException(StringBuilder target, bool isNested, Exception ex) =>
        WriteNote(target, NoteCategory.Warning, "this line could not be converted: " + ex.Message + " (" + CPlusPlusToCSharpConverter.App.CurrentLine.Trim() + ")");

    public static void LogError(StringBuilder output) => WriteNote(output, NoteCategory.Warning, "this line could not be converted");

    /// <summary>
    /// The notes for a directive go with the directive lines that are written together.
    /// </summary>
    public static void WriteToLines(List<string> pendingLines)
    {
        var notes = new StringBuilder();
        WriteNotes(notes);
        if (notes.Length > 0)
        {
            pendingLines.AddRange(StringUtils.SplitLines(notes.ToString()));
        }
    }
}

internal static partial class SpecialCaseLines
{
    /// <summary>
    /// Final pass: a comment on a line of its own stands at the line's indentation (the main pass
    /// writes a space between the code and its comment, and there is no code).
    /// </summary>
    public static void ConvertComment(ref string line, ref string comment) => line = Regex.Replace(line, @"^(\s*) //", "$1//");
}

internal static partial class StringReplacements
{
    /// <summary>
    /// The custom string replacements that apply after the conversion.
    /// </summary>
    public static void Apply(ref string text)
    {
        foreach (StringReplacement replacement in WelvaRex.StringReplacements)
        {
            if (replacement.Active && replacement.PostConversion && replacement.Find.Length > 0)
            {
                text = replacement.UseRegEx
                    ? Regex.Replace(text, replacement.Find, replacement.Replace, replacement.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase)
                    : StringUtils.Replace(text, replacement.Find, replacement.Replace, replacement.MatchCase, replacement.MatchWholeWord, true);
            }
        }
    }
}

/// <summary>
/// The records that the line pass asks for of each line, its types and its statements: none is
/// kept, and the lines pass as they are.
/// </summary>
internal static class Diagnostics
{
    public static void RecordLine(string line)
    {
    }

    public static void RecordTypes(string line)
    {
    }

    public static void RecordStatements(string line)
    {
    }
}

internal static partial class Definitions
{
    public static void Reset()
    {
    }

    public static void ReplaceDefinitions(ref string line)
    {
    }
}

internal static class ArrayConversions
{
    public static void ConvertLocalArrays(ref string line, string methodName, List<string> pendingMemberLines)
    {
    }

    public static bool IsArrayInitializerDefinition(List<string> lines, int index, bool isStatic, List<string> pendingMemberLines, string methodName, string access) => false;
}

internal static class SpecialLines
{
    public static void ConvertLambdas(ref string line, List<string> lines, int index, ref int currentIndex, LineConverter.LineConverterFields state, StringBuilder output)
    {
    }

    public static bool TryWriteLine(ref string line, StringBuilder target, LineConverter.LineConverterFields state) => false;
}

internal static class PropertyConversions
{
    public static void ConvertProperty(ref string line, bool isMethodHeader, string namespaceName, string prefix)
    {
    }
}

internal static partial class _g2653
{
    public static void Copyright_LorriVik_g2686(ref string line)
    {
    }
}

internal static partial class Copyright_LorriVik_g2956
{
    public static void _g2978(ref string line)
    {
    }
}

internal static partial class TargetKeywords
{
    public static void _g2495(ref string line)
    {
    }
}

public sealed partial class MacroDefinitions
{
    public bool IsDefined(string name) => defines.Exists(define => define.Name == name);
}
