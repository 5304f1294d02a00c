using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The macro and line rewrites of the line pass: the passes over the whole file before it starts,
/// and the rewrites of each statement.
/// </summary>
public static partial class Macros
{
    /// <summary>
    /// What is put in front of a brace that starts an initializer without one.
    /// </summary>
    private const string InitializerMarker = "=";

    /// <summary>
    /// The characters where a line may split: literals and bracketed groups are skipped as units.
    /// </summary>
    private static readonly char[] LineSplitCharacters = { '"', '\'', ';', '{', '}', '[', '(' };

    /// <summary>
    /// The smart pointer templates, which C# references stand for.
    /// </summary>
    private static readonly string[] SmartPointerTemplates = { "std::shared_ptr", "std::unique_ptr", "std::weak_ptr", "std::auto_ptr", "shared_ptr", "unique_ptr", "weak_ptr", "auto_ptr" };

    /// <summary>
    /// The factory functions that construct what their template argument names.
    /// </summary>
    private static readonly string[] SmartPointerFactories = { "std::make_shared", "std::make_unique", "make_shared", "make_unique" };

    /// <summary>
    /// The alternative operator tokens and the operators they stand for.
    /// </summary>
    private static readonly Dictionary<string, string> KeywordOperators = new Dictionary<string, string>
    {
        { "and_eq", "&=" }, { "or_eq", "|=" }, { "xor_eq", "^=" }, { "not_eq", "!=" }, { "bitand", "&" }, { "bitor", "|" }, { "compl", "~" }, { "and", "&&" }, { "or", "||" }, { "xor", "^" }, { "not", "!" }
    };

    /// <summary>
    /// The properties declared with __declspec(property), applied to the lines once found.
    /// </summary>
    private static readonly List<PropertyAccessors> PendingProperties = new List<PropertyAccessors>();

    /// <summary>
    /// The text macros whose argument is the string itself.
    /// </summary>
    private static bool IsTextMacro(string name) => name == "_T" || name == "TEXT" || name == "_TEXT" || name == "__T" || name == "L";

    /// <summary>
    /// A __declspec(property) with its accessors: an accessor defined in its class, not virtual, is
    /// renamed get or set and the property's name, and marked, so that the line pass reads it as the
    /// property's header (DeclarationConversions.ConvertPropertyAccessor writes the property); another one stays a method, and the
    /// uses of the property become its calls.
    /// </summary>
    internal sealed class PropertyAccessors
    {
        private readonly string getter, setter, propertyName;

        public PropertyAccessors(string getter, string setter, string propertyName)
        {
            this.getter = getter;
            this.setter = setter;
            this.propertyName = propertyName;
        }

        public void Apply(List<string> lines)
        {
            foreach (string[] accessor in new[] { new[] { setter, "set" }, new[] { getter, "get" } })
            {
                int definition = accessor[0].Length == 0 ? -2 : lines.FindIndex(text => Regex.IsMatch(text, @"^(?!\s*virtual\b)\s*[\w\s:<>*&]*[\s*&]" + Regex.Escape(accessor[0]) + @"\s*\([^;]*$"));
                if (definition > -1)
                    lines[definition] = Regex.Replace(lines[definition], @"^(\s*)(.*)\b" + Regex.Escape(accessor[0]) + @"\b", "$1__property $2" + accessor[1] + propertyName) + " //" + accessor[0];
                for (int i = 0; definition == -1 && i < lines.Count; i++)
                    lines[i] = Regex.Replace(lines[i], @"(?<=(?:\.|->)\s*)" + Regex.Escape(propertyName) + @"\b(?!\s*\()" + (accessor[1] == "set" ? @"\s*=(?!=)\s*([^;]+);" : ""), accessor[0] + (accessor[1] == "set" ? "($1);" : "()"));
            }
        }
    }

    /// <summary>
    /// A new file: no property is pending.
    /// </summary>
    public static void ClearPendingProperties(List<string> lines) => PendingProperties.Clear();

    /// <summary>
    /// The rewrites over the whole file: declarations split and joined into one statement a line,
    /// pointer typedef names and the std method macros converted, then the pending property
    /// changes applied.
    /// </summary>
    public static void ConvertFileLines(List<string> lines)
    {
        var indents = new Stack<string>();
        for (int index = 0; index < lines.Count; index++)
        {
            if (App.WantsToStop)
                return;
            string line = lines[index];
            int nextIndex = index + 1;
            ConvertLine(ref line, nextIndex < lines.Count ? lines[nextIndex] : "", lines, index, ref nextIndex, indents, false, out bool isIncomplete, out int splitIndex, out int unclosedBrace);
            if (splitIndex > -1 && splitIndex < line.Length - 1 && line.Substring(splitIndex + 1).Trim().Length > 0 && !line.Substring(splitIndex + 1).TrimStart().StartsWith("//"))
            {
                lines.Insert(index + 1, StringUtils.GetIndent(line) + line.Substring(splitIndex + 1).Trim());
                line = line.Substring(0, splitIndex + 1);
            }
            ConvertPointerTypedefs(ref line);
            ConvertStdMethodMacros(ref line);
            ConvertDeclSpec(ref line, null);
            lines[index] = line;
        }
        ApplyPendingChanges(lines);
    }

    /// <summary>
    /// The rewrites of one statement: the fixed sequence of ConvertOperatorsAndPointers, the exception macros, the
    /// operator words, literal prefixes, construction parentheses and primitive type names.
    /// </summary>
    public static void ConvertStatement(ref string line, bool isFieldDeclaration)
    {
        string extra = "";
        ConvertOperatorsAndPointers(ref line, ref extra);
        ConvertExceptionMacro(ref line);
        ConvertKeywordOperators(ref line);
        ConvertStringLiteralPrefixes(ref line);
        ConvertCharLiteralPrefixes(ref line);
        AddMissingConstructorParentheses(ref line);
        ConvertPrimitiveTypeNames(ref line);
        TryUnwrapTrailingParentheses(ref line);
    }
}

/// <summary>
/// Where lambdas start in a line.
/// </summary>
internal static class LambdaFinder
{
    /// <summary>
    /// The '[' at or after start that introduces a lambda ("[captures](...)" or "[captures]{"), or
    /// -1; hasCaptures tells whether it captures anything.
    /// </summary>
    public static int FindLambdaStart(string line, int start, List<string> lines, int lineIndex, out bool hasCaptures)
    {
        hasCaptures = false;
        for (int open = line.IndexOf('[', Math.Max(start, 0)); open > -1; open = line.IndexOf('[', open + 1))
        {
            int close = Brackets.FindClosingBracket(line, open);
            char before = StringUtils.SafeCharAt(line.TrimEnd().Length > 0 ? line.Substring(0, open).TrimEnd() : "", line.Substring(0, open).TrimEnd().Length - 1);
            char after = StringUtils.NextNonSpaceChar(line, close + 1);
            if (close > -1 && !char.IsLetterOrDigit(before) && before != '_' && before != ')' && before != ']' && (after == '(' || after == '{' || (close + 1 == line.Length && lineIndex + 1 < lines.Count && lines[lineIndex + 1].Trim().StartsWith("{"))))
            {
                hasCaptures = close > open + 1;
                return open;
            }
        }
        return -1;
    }
}

internal static partial class CodeAnalysis
{
    /// <summary>
    /// The name at index is a member ("x.size_t") or qualified ("ns::size_t"), not the type.
    /// </summary>
    public static bool IsMemberOrQualified(string text, int index)
    {
        string before = text.Substring(0, index).TrimEnd();
        return before.EndsWith(".") || before.EndsWith("::") || before.EndsWith("->");
    }

    /// <summary>
    /// Names under this qualifier can be written without it: the global namespace and std.
    /// </summary>
    public static bool CanUseUnqualified(string qualifier) => qualifier.Length == 0 || qualifier == "std" || qualifier == "std::";
}

internal static partial class ExpressionLibrary
{
    /// <summary>
    /// The name at index is part of a longer identifier, or sits inside a literal.
    /// </summary>
    public static bool IsInsideWordOrLiteral(string text, int index, string name, bool ignoreCase)
    {
        LineHelper.CountOpenLiterals(text, index, true, out int openLiterals);
        return openLiterals > 0 || (index > 0 && (char.IsLetterOrDigit(text[index - 1]) || text[index - 1] == '_')) || (index + name.Length < text.Length && (char.IsLetterOrDigit(text[index + name.Length]) || text[index + name.Length] == '_'));
    }
}

internal static partial class LineHelper
{
    /// <summary>
    /// Adjacent string literals, which C++ joins, are joined with '+'.
    /// </summary>
    public static void JoinAdjacentStringLiterals(ref string text) => text = Regex.Replace(text, @"(""(?:[^""\\]|\\.)*"")\s+(?=[LuU]?8?"")", "$1 + ");
}

internal static partial class TargetKeywords
{
    public static string BaseKeyword => Keywords.Base;
}
