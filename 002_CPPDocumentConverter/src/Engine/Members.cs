using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// A field of a registered type: its name, type and array length (0 when not an array).
/// </summary>
internal sealed class MemberField
{
    public string Name = "";
    public string TypeName = "";
    public int ArrayLength;
}

/// <summary>
/// Follows the braces of a block over its lines.
/// </summary>
internal sealed class BlockTracker
{
    private int depth;
    private bool opened;

    /// <summary>
    /// True once the block has opened; closed is set when its braces balance again.
    /// </summary>
    public bool ProcessLine(string line, out bool closed)
    {
        foreach (char c in line)
        {
            if (c == '{')
            {
                depth++;
                opened = true;
            }
            else if (c == '}')
            {
                depth--;
            }
        }
        closed = opened && depth <= 0;
        return opened;
    }
}

internal static partial class TargetKeywords
{
    public static string NewKeyword => Keywords.New;
}

internal static partial class Copyright_LorriVik_g2956
{
    private static readonly HashSet<string> collections = new HashSet<string> { "vector", "list", "deque", "set", "multiset", "unordered_set", "map", "multimap", "unordered_map", "queue", "stack", "array", "string", "wstring", "List", "LinkedList", "HashSet", "SortedSet", "Dictionary", "SortedDictionary", "Queue", "Stack" };

    /// <summary>
    /// A library collection or string type, which is copied through its own constructor.
    /// </summary>
    public static bool Copyright_LorriVik_g2966(string typeName)
    {
        string name = typeName.Split('<')[0].Trim();
        return collections.Contains(name.Substring(name.LastIndexOfAny(new[] { ':', '.' }) + 1));
    }
}

internal static partial class _g2319
{
    /// <summary>
    /// The number of template arguments in a suffix such as "&lt;int, T&gt;".
    /// </summary>
    public static int _g2328(string suffix)
    {
        int open = suffix.IndexOf('<');
        string arguments = open == -1 ? "" : Brackets.GetBracketContents(suffix, open);
        return arguments.Length == 0 ? 0 : StringUtils.SplitAtTopLevel(arguments, ',', false).Length;
    }
}

internal static partial class _g2653
{
    /// <summary>
    /// True for a literal; its type, and whether it is negative.
    /// </summary>
    public static bool IsLiteral(string expression, out PrimitiveType literalType, out bool isNegative)
    {
        string text = expression.Trim();
        isNegative = text.StartsWith("-");
        text = text.TrimStart('-', '+').Trim();
        literalType = PrimitiveType.None;
        if (StringUtils.IsStringLiteral(text))
            literalType = PrimitiveType.String;
        else if (Regex.IsMatch(text, @"^L?'(\\.|[^'\\])+'$"))
            literalType = PrimitiveType.Char;
        else if (text == "true" || text == "false")
            literalType = PrimitiveType.Boolean;
        else if (Regex.IsMatch(text, @"^(\d+\.\d*|\.\d+|\d+)([eE][+-]?\d+)?[fF]$"))
            literalType = PrimitiveType.Float;
        else if (Regex.IsMatch(text, @"^(\d+\.\d*|\.\d+|\d+[eE][+-]?\d+)([eE][+-]?\d+)?[lL]?$"))
            literalType = PrimitiveType.Double;
        else if (Regex.IsMatch(text, @"^(0[xX][0-9a-fA-F]+|\d+)([uU]?[lL]{1,2}|[lL]{1,2}[uU])$"))
            literalType = PrimitiveType.Long;
        else if (Regex.IsMatch(text, @"^(0[xX][0-9a-fA-F]+|\d+)[uU]?$"))
            literalType = PrimitiveType.Int;
        return literalType != PrimitiveType.None;
    }
}

internal static partial class LineHelper
{
    private const string OperatorChars = "+-*/%<>=!&|^?:,";

    /// <summary>
    /// True when the expression has an operator outside brackets and literals, so a cast in front
    /// of it needs parentheses.
    /// </summary>
    public static bool IsCompoundExpression(string expression)
    {
        string text = expression.Trim();
        char quote = '\0';
        int depth = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (StringUtils.InLiteral(text, ref i, ref quote))
                continue;
            char c = text[i];
            if (c == '(' || c == '[')
                depth++;
            else if (c == ')' || c == ']')
                depth--;
            else if (depth == 0 && (char.IsWhiteSpace(c) || OperatorChars.IndexOf(c) > -1) && !(c == '-' && i + 1 < text.Length && text[i + 1] == '>') && !(c == '>' && i > 0 && text[i - 1] == '-'))
                return i > 0 || (c != '-' && c != '!' && c != '*' && c != '&');
        }
        return false;
    }

    /// <summary>
    /// The operand that starts after position: names, member access and the brackets that follow
    /// them.
    /// </summary>
    public static string GetExpressionAt(string text, int position, OperatorPrecedence precedence)
    {
        int start = position + 1;
        while (start < text.Length && char.IsWhiteSpace(text[start]))
            start++;
        int end = start;
        while (end < text.Length)
        {
            char c = text[end];
            if (char.IsLetterOrDigit(c) || c == '_' || c == '.')
                end++;
            else if ((c == '-' && end + 1 < text.Length && text[end + 1] == '>') || (c == ':' && end + 1 < text.Length && text[end + 1] == ':'))
                end += 2;
            else if ((c == '(' || c == '[') && Brackets.FindClosingBracket(text, end) > -1)
                end = Brackets.FindClosingBracket(text, end) + 1;
            else
                break;
        }
        return text.Substring(start, end - start);
    }
}

internal static partial class StatementConversions
{
    private static readonly Regex cStyleCast = new Regex(@"(?<![\w)\]])\(\s*(?:const\s+|struct\s+|class\s+|enum\s+)?((?:unsigned\s+|signed\s+|long\s+)*[A-Za-z_][\w:]*(?:\s*<[^()<>]*>)?)\s*([*&]+)?\s*\)(?=\s*[\w(&*""'])");

    /// <summary>
    /// C-style casts lose their pointer and reference markers: "(Foo *)p" becomes "(Foo)p", and a
    /// char pointer cast becomes a string cast.
    /// </summary>
    public static void _g732(ref string line)
    {
        line = cStyleCast.Replace(line, match =>
        {
            string type = match.Groups[1].Value.Trim();
            bool isPointer = match.Groups[2].Value.Contains("*");
            if (!isPointer && match.Value.IndexOf(' ') == -1 && !Regex.IsMatch(type, @"^(int|long|short|char|float|double|bool|unsigned|signed|byte|size_t|wchar_t)$"))
                return match.Value;
            return "(" + (isPointer && (type == "char" || type == "wchar_t" || type == "const char") ? "string" : type) + ")";
        });
    }
}

internal sealed partial class TypeRegistry
{
    private static readonly Regex namedCast = new Regex(@"\b(?:static_cast|dynamic_cast|reinterpret_cast|const_cast|safe_cast)\s*<");

    /// <summary>
    /// Named casts ("static_cast&lt;T&gt;(value)") become plain casts; the parentheses stay only
    /// around a compound value.
    /// </summary>
    public void _g953(ref string line, bool isDeclaration)
    {
        Match match;
        while ((match = namedCast.Match(line)).Success)
        {
            int lessThan = match.Index + match.Length - 1;
            int greaterThan = Brackets.FindClosingAngle(line, lessThan);
            int open = greaterThan == -1 ? -1 : line.IndexOf('(', greaterThan);
            int close = open == -1 ? -1 : Brackets.FindClosingBracket(line, open);
            if (close == -1)
                return;
            string type = line.Substring(lessThan + 1, greaterThan - lessThan - 1).Trim().TrimEnd('*', '&', ' ');
            string value = line.Substring(open + 1, close - open - 1).Trim();
            if (value.StartsWith("&") && line[greaterThan - 1] == '*')
                value = value.Substring(1).Trim();
            line = line.Substring(0, match.Index) + "(" + type + ")" + (LineHelper.IsCompoundExpression(value) ? "(" + value + ")" : value) + line.Substring(close + 1);
        }
    }

    public TypeInfo FindType(string typeName) => FindType(typeName, 0);

    public bool IsCustomType(string typeName) => types.Keys.Any(key => key.StartsWith(typeName + "-", StringComparison.Ordinal));

    public TypeCategory GetTypeKind(string typeName) => IsCustomType(typeName) ? TypeCategory.ClassicUserDefinedType : TypeCategory.FundamentalType;

    public bool _g947(string typeName) => Copyright_LorriVik_g2956.Copyright_LorriVik_g2966(typeName);

    /// <summary>
    /// True when the registered type derives from baseName.
    /// </summary>
    public bool IsCompatible(TypeInfo typeInfo, string baseName, int templateCount) =>
        typeInfo != null && typeInfo.BaseTypes.Any(baseType => baseType.Name == baseName);

    /// <summary>
    /// A named constant: an upper-case name, as defines and enumerators are written.
    /// </summary>
    public bool IsNamedConstant(string expression) => Regex.IsMatch(expression.Trim(), @"^[A-Z_][A-Z0-9_]*$") && expression.Trim().Any(char.IsLetter);
}

internal sealed partial class TypeInfo
{
    public List<MemberField> Fields = new List<MemberField>();
    public bool HasConstructor;
    public bool HasCopyMethod;
}

internal static partial class CodeAnalysis
{
    /// <summary>
    /// The method that a C# object is copied through when it is assigned.
    /// </summary>
    public const string CopyMethodName = "CopyFrom";

    public static bool IsLockGuard(string line) => Regex.IsMatch(line, @"\b(std::)?(lock_guard|unique_lock|scoped_lock)\s*<");

    public static bool IsPropertyDeclaration(string line) => line.Contains("__declspec(property") || Regex.IsMatch(line, @"^\s*property\b");

    /// <summary>
    /// The method name of a declaration, or "".
    /// </summary>
    public static string GetFunctionName(string line)
    {
        Match match = Regex.Match(line, @"(~?\w+|operator\s*(\(\)|[^\s(]+))\s*\(");
        return match.Success ? match.Groups[1].Value : "";
    }

    /// <summary>
    /// A definition (with a body to follow), not a prototype.
    /// </summary>
    public static bool _g648(string line, string contextName, bool allowQualified) => line.IndexOf('(') > -1 && !StringUtils.TrimmedEndsWith(line, ';');

    /// <summary>
    /// The parameters of a declaration: each one's type (for comparing declarations), its default
    /// value ("= value") and its array suffix.
    /// </summary>
    public static void SplitParameters(string declaration, out string[] parameters, out string[] defaults, out string[] suffixes)
    {
        int open = declaration.IndexOf('(');
        string parameterList = open == -1 ? "" : Brackets.GetBracketContents(declaration, open);
        string[] items = parameterList.Length == 0 || parameterList == "void" ? new string[0] : StringUtils.SplitAtTopLevel(parameterList, ',', true);
        parameters = new string[items.Length];
        defaults = new string[items.Length];
        suffixes = new string[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            string parameter = items[i];
            int equals = StringUtils.SplitAtTopLevel(parameter, '=', false)[0].Length;
            defaults[i] = equals < parameter.Length ? "= " + parameter.Substring(equals + 1).Trim() : "";
            parameter = parameter.Substring(0, equals).Trim();
            Match suffix = Regex.Match(parameter, @"(\s*\[[^\]]*\])+$");
            suffixes[i] = suffix.Value.Trim();
            parameter = parameter.Substring(0, parameter.Length - suffix.Length);
            Match name = Regex.Match(parameter, @"^(.*[\w>*&\s])\s*\b[A-Za-z_]\w*$");
            parameters[i] = Regex.Replace(name.Success && name.Groups[1].Value.Trim().Length > 0 && !Regex.IsMatch(name.Groups[1].Value.Trim(), @"^(const|unsigned|signed|struct|class|enum)$") ? name.Groups[1].Value : parameter, @"\s+", "");
        }
    }

    /// <summary>
    /// Two parameter lists with the same types, whatever the parameter names.
    /// </summary>
    public static bool ParameterTypesMatch(string[] first, string[] second) => first.SequenceEqual(second);
}

internal static partial class CodeConversions
{
    /// <summary>
    /// A call qualified by a base class of the current class ("Base::f(", "Base.f(") calls base.f(.
    /// </summary>
    public static void ConvertBaseClassCalls(ref string line, List<BaseTypeReference> baseTypes, bool isStatic, string prefix, bool isDeclaration)
    {
        foreach (BaseTypeReference baseType in baseTypes)
        {
            if (!isStatic && baseType.Name.Length > 0)
            {
                line = Regex.Replace(line, @"(?<![\w:.])" + Regex.Escape(baseType.ConvertedName) + @"\s*(?:::|\.)\s*(?=~?\w+\s*\()", Keywords.Base + ".");
            }
        }
    }

    /// <summary>
    /// The base list of a class header is taken off the line into baseTypes: each base's name,
    /// its C# name, its type arguments, their count, and whether it is inherited publicly.
    /// </summary>
    public static void ParseBaseClasses(ref string line, bool isStruct, List<BaseTypeReference> baseTypes, out _g925 info)
    {
        info = new _g925();
        Match colon = Regex.Match(line, @"(?<!:):(?!:)");
        if (!colon.Success)
        {
            return;
        }
        int end = line.IndexOf('{', colon.Index);
        string baseList = end == -1 ? line.Substring(colon.Index + 1) : line.Substring(colon.Index + 1, end - colon.Index - 1);
        foreach (string baseSpecifier in StringUtils.SplitAtTopLevel(baseList, ',', true))
        {
            Match match = Regex.Match(baseSpecifier, @"^((?:(?:public|protected|private|virtual)\s+)*)(.+)$");
            string access = match.Groups[1].Value;
            string name = match.Groups[2].Value.Trim();
            int open = name.IndexOf('<');
            string baseName = open == -1 ? name : name.Substring(0, open).Trim();
            baseTypes.Add(new BaseTypeReference
            {
                Name = baseName,
                ConvertedName = baseName.Replace("::", "."),
                TemplateArguments = open == -1 ? "" : name.Substring(open),
                TemplateArity = open == -1 ? 0 : _g2319._g2328(name),
                _g363 = access.Contains("public") || (isStruct && !access.Contains("private") && !access.Contains("protected"))
            });
        }
        line = line.Substring(0, colon.Index).TrimEnd() + (end == -1 ? "" : " " + line.Substring(end));
    }
}

internal static partial class _g2653
{
    public static bool IsLiteral(string expression, out PrimitiveType literalType) => IsLiteral(expression, out literalType, out bool _);

    public static bool _g2655(string expression, out PrimitiveType literalType) => IsLiteral(expression, out literalType, out bool _);
}

internal static partial class TargetKeywords
{
    public static string NullKeyword => Keywords.Null;
}

internal static partial class _g2319
{
    /// <summary>
    /// The element type of a collection with these type arguments: the one argument, or the
    /// key-value pair of two.
    /// </summary>
    public static string GetElementType(string typeArguments)
    {
        string inner = typeArguments.Trim();
        if (inner.StartsWith("<") && inner.EndsWith(">"))
            inner = inner.Substring(1, inner.Length - 2);
        string[] arguments = StringUtils.SplitAtTopLevel(inner, ',', true);
        return arguments.Length == 2 ? "KeyValuePair<" + arguments[0] + ", " + arguments[1] + ">" : inner;
    }
}

internal static partial class CodeAnalysis
{
    /// <summary>
    /// A C-style cast ("(T*)value") has the type it casts to.
    /// </summary>
    public static bool TryGetCastType(string expression, out string type, out string modifiers, out string suffix)
    {
        Match match = Regex.Match(expression.Trim(), @"^\(\s*((?:const\s+)?[A-Za-z_][\w.:]*(?:\s*<[^()]*>)?)\s*([*&]*)\s*\)\s*[\w(]");
        type = match.Success ? match.Groups[1].Value.Trim() : "";
        modifiers = match.Success ? match.Groups[2].Value : "";
        suffix = "";
        return match.Success && !LineHelper.IsCompoundExpression(type);
    }
}

internal sealed partial class TypeRegistry
{
    /// <summary>
    /// The registry keeps types, not variables: the type of a variable is not known here.
    /// </summary>
    public bool TryGetVariableType(string expression, out string type, out string modifiers, out string suffix)
    {
        type = modifiers = suffix = "";
        return false;
    }
}

internal static partial class LineHelper
{
    /// <summary>
    /// The operand that ends just before end, read backwards: names, member access and the
    /// brackets that close them.
    /// </summary>
    public static string GetPrecedingExpression(string text, int end, OperatorPrecedence precedence)
    {
        int start = end - 1;
        while (start >= 0 && char.IsWhiteSpace(text[start]))
            start--;
        int last = start;
        while (start >= 0)
        {
            char c = text[start];
            if (char.IsLetterOrDigit(c) || c == '_' || c == '.')
                start--;
            else if (start > 0 && ((c == '>' && text[start - 1] == '-') || (c == ':' && text[start - 1] == ':')))
                start -= 2;
            else if ((c == ')' || c == ']') && Brackets.FindOpeningBracket(text, start) > -1)
                start = Brackets.FindOpeningBracket(text, start) - 1;
            else
                break;
        }
        return text.Substring(start + 1, last - start);
    }

    /// <summary>
    /// True when the whole expression is enclosed in one pair of parentheses.
    /// </summary>
    public static bool IsEnclosedInParentheses(string expression)
    {
        string text = expression.Trim();
        return text.StartsWith("(") && Brackets.FindClosingBracket(text, 0) == text.Length - 1;
    }

    /// <summary>
    /// A type ("T*", "T[]") split into its name, its pointer or reference marks, and its array
    /// suffix.
    /// </summary>
    public static void SplitType(string typeText, out string type, out string modifiers, out string suffix)
    {
        Match match = Regex.Match(typeText.Trim(), @"^(.*?)\s*([*&?]*)\s*((?:\[[^\]]*\])*)$");
        type = match.Groups[1].Value;
        modifiers = match.Groups[2].Value;
        suffix = StringUtils.KeepOnlyChars(match.Groups[3].Value, "[],");
    }

    /// <summary>
    /// The ':' that belongs to the '?' at questionMark, or -1.
    /// </summary>
    public static int FindConditionalColon(string expression, int questionMark)
    {
        int depth = 0, pending = 0;
        for (int i = questionMark + 1; i < expression.Length; i++)
        {
            char c = expression[i];
            if (c == '"' || c == '\'')
                i = SkipLiteral(expression, i);
            else if (c == '(' || c == '[' || c == '{')
                depth++;
            else if (c == ')' || c == ']' || c == '}')
                depth--;
            else if (depth == 0 && c == '?')
                pending++;
            else if (depth == 0 && c == ':' && (i + 1 == expression.Length || expression[i + 1] != ':') && expression[i - 1] != ':' && pending-- == 0)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The number of string literals that are still open at position (1 inside a literal, else 0).
    /// </summary>
    public static void CountOpenLiterals(string expression, int position, bool includeCharLiterals, out int openStrings)
    {
        openStrings = 0;
        for (int i = 0; i < position && i < expression.Length; i++)
        {
            if (expression[i] == '"' || (includeCharLiterals && expression[i] == '\''))
            {
                int end = SkipLiteral(expression, i);
                if (end >= position)
                {
                    openStrings = 1;
                    return;
                }
                i = end;
            }
        }
    }

    public static void CountOpenStringLiterals(string expression, int position, out int openStrings) => CountOpenLiterals(expression, position, false, out openStrings);

    private static int SkipLiteral(string text, int start)
    {
        for (int i = start + 1; i < text.Length; i++)
        {
            if (text[i] == '\\')
                i++;
            else if (text[i] == text[start])
                return i;
        }
        return text.Length;
    }
}
