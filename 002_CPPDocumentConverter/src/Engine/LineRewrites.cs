// The line tests and rewrites that the line pass (LineConverter) calls: what a line is, its blocks,
// its declarations and the C++ forms that C# writes otherwise.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// What kind of line this is.
/// </summary>
internal static partial class CodeAnalysis
{
    private static readonly Regex TypeHeader = new Regex(@"^\s*(?:(?:template\s*<.*>\s*)?(?:export\s+)?)(?:(ref|value|interface)\s+)?(class|struct|union)\s+(?:__declspec\([^)]*\)\s*)?(\w*)");
    private static readonly Regex FunctionPointer = new Regex(@"\(\s*\w*\s*(::\s*)?\*\s*\w+\s*\)\s*\(");

    /// <summary>
    /// Inline assembly, which C# cannot hold.
    /// </summary>
    public static bool IsUnsupportedStatement(string line) => Regex.IsMatch(line, @"^\s*(__asm|_asm|asm)\b");

    public static bool IsTemplateDeclaration(string line) => Regex.IsMatch(line, @"^\s*template\s*<");

    /// <summary>
    /// "template &lt;typename T, class U&gt;": the type parameters, and the "&lt;T, U&gt;" that the
    /// type or method header that follows takes.
    /// </summary>
    public static void ConvertTemplateDeclaration(string line, out string constraints, out List<string> typeParameters, out string templateText)
    {
        constraints = "";
        typeParameters = new List<string>();
        int open = line.IndexOf('<');
        int close = line.LastIndexOf('>');
        if (open > -1 && close > open)
        {
            foreach (string parameter in StringUtils.SplitAtTopLevel(line.Substring(open + 1, close - open - 1), ',', true))
            {
                string name = parameter.Split('=')[0].Trim();
                name = name.Substring(name.LastIndexOf(' ') + 1).Trim('.');
                if (name.Length > 0)
                {
                    typeParameters.Add(name);
                }
            }
        }
        templateText = typeParameters.Count == 0 ? "" : "<" + string.Join(", ", typeParameters) + ">";
    }

    public static bool IsUsingDirective(string line) => Regex.IsMatch(line, @"^\s*using\s+namespace\b");

    /// <summary>
    /// Forward declarations and "#pragma once", which C# does not need.
    /// </summary>
    public static bool IsIgnoredLine(string line) => Regex.IsMatch(line, @"^\s*((class|struct|union)\s+\w+\s*;|friend\s+class\s+\w+\s*;)\s*$");

    public static bool IsAccessSpecifier(string line, out string access)
    {
        Match match = Regex.Match(line, @"^\s*(public|private|protected)\s*:\s*$");
        access = match.Success ? match.Groups[1].Value : "";
        return match.Success;
    }

    public static bool IsFunctionPointer(string line) => FunctionPointer.IsMatch(line);

    /// <summary>
    /// Classifies a line at type or namespace level.
    /// </summary>
    public static DeclarationKind GetLineType(string line, bool isMethodBody, string className, List<string> lines, int index, bool pendingTypeName, string attributes)
    {
        string trimmed = line.Trim();
        if (Regex.IsMatch(trimmed, @"^namespace\s+\w+\s*=")) return DeclarationKind.NamespaceAlias;
        if (Regex.IsMatch(trimmed, @"^(inline\s+)?namespace\b")) return DeclarationKind.NamespaceStatement;
        if (Regex.IsMatch(trimmed, @"^(typedef\s+)?enum\b")) return DeclarationKind.EnumHeader;
        Match type = TypeHeader.Match(trimmed);
        if (type.Success && !trimmed.EndsWith(";") && trimmed.IndexOf('(') == -1)
        {
            return type.Groups[2].Value == "union" ? DeclarationKind.UnionHeader
                : type.Groups[2].Value == "struct" ? DeclarationKind.StructureHeader : DeclarationKind.ClassHeader;
        }
        if (Regex.IsMatch(trimmed, @"^\w+(::\w+)+\s*;$")) return DeclarationKind.AccessRedeclaration;
        if (Regex.IsMatch(trimmed, @"\b__declspec\s*\(\s*property\b|^__property\b")) return DeclarationKind.DeclspecProperty;
        bool isOperator = Regex.IsMatch(trimmed, @"\boperator\s*(\(\)|[^\s(]+|\s\w+)\s*\(");
        if (trimmed.IndexOf('(') > -1 && !trimmed.StartsWith("return") && (isOperator || Regex.IsMatch(trimmed, @"^[\w:<>,\s\*&~\[\]]*[\w\]>~]\s*\(")))
        {
            if (isMethodBody) return DeclarationKind.MethodHeader;
            if (Regex.IsMatch(trimmed, @"=\s*0\s*;$")) return DeclarationKind.AbstractMethodHeader;
            if (trimmed.EndsWith(";") && (isOperator || trimmed.IndexOf('=') == -1)) return DeclarationKind.MethodHeaderDeclaration;
        }
        if (trimmed.EndsWith(";") || trimmed.EndsWith(",")) return DeclarationKind.FieldDeclaration;
        return DeclarationKind.Other;
    }

    public static string GetEnumName(string line)
    {
        Match match = Regex.Match(line, @"\benum\s+(?:class\s+|struct\s+)?(\w+)");
        return match.Success ? match.Groups[1].Value : "";
    }

    public static string GetNamespaceName(string line)
    {
        Match match = Regex.Match(line, @"\bnamespace\s+([\w:]+)");
        return match.Success ? match.Groups[1].Value : "";
    }

    /// <summary>
    /// "if (x) y;" on one line is taken apart into "if (x)" and its statement on the next line.
    /// </summary>
    public static void SplitTrailingStatement(string line, List<string> lines, int index, CodeBlockType blockType, out bool expanded)
    {
        expanded = false;
        int open = line.IndexOf('(');
        if (open == -1 || blockType == CodeBlockType.SwitchBlock && line.TrimEnd().EndsWith("{"))
        {
            return;
        }
        int close = Brackets.FindClosingBracket(line, open);
        if (close == -1)
        {
            return;
        }
        string rest = line.Substring(close + 1).Trim();
        if (rest.Length == 0 || rest == "{" || rest.StartsWith("//") || rest == ";")
        {
            return;
        }
        string indent = StringUtils.GetIndent(line);
        lines[index] = line.Substring(0, close + 1);
        lines.Insert(index + 1, indent + Indentation.Indent + rest);
        expanded = true;
    }

    /// <summary>
    /// More than one statement on the line ("a = 1; b = 2;"), outside a for header.
    /// </summary>
    public static bool IsCompoundStatement(string line) => !Regex.IsMatch(line, @"^\s*for\s*\(") && Statements(line).Count > 1;

    /// <summary>
    /// The statements of a line, each with its ';', split where the ';' is outside brackets and literals.
    /// </summary>
    public static List<string> Statements(string line)
    {
        var statements = new List<string>();
        int depth = 0, start = 0;
        char quote = '\0';
        for (int i = 0; i < line.Length; i++)
        {
            if (StringUtils.InLiteral(line, ref i, ref quote)) continue;
            char c = line[i];
            if (c == '(' || c == '[' || c == '{') depth++;
            else if (c == ')' || c == ']' || c == '}') depth = Math.Max(0, depth - 1);
            else if (c == '/' && i + 1 < line.Length && line[i + 1] == '/') break;
            else if (c == ';' && depth == 0)
            {
                statements.Add(line.Substring(start, i + 1 - start).Trim());
                start = i + 1;
            }
        }
        if (line.Substring(start).Trim().Length > 0 && statements.Count > 0)
        {
            statements[statements.Count - 1] += " " + line.Substring(start).Trim();
        }
        return statements;
    }

    /// <summary>
    /// Notes for C++ forms in the line that C# has no equivalent for.
    /// </summary>
    public static void CheckLine(string line)
    {
        if (line.Contains("reinterpret_cast<")) NoteCollector.AddNote(ConversionNote.NoEquivalentToReinterpretCast);
        if (line.Contains("const_cast<")) NoteCollector.AddNote(ConversionNote.NoEquivalentToConstCast);
        if (Regex.IsMatch(line, @"\bdecltype\s*\(")) NoteCollector.AddNote(ConversionNote.NoEquivalentToDecltype);
        if (Regex.IsMatch(line, @"\bnoexcept\b")) NoteCollector.AddNote(ConversionNote.NoEquivalentToNoExcept);
    }

    /// <summary>
    /// Lines whose macros are not replaced: namespace lines and access redeclarations.
    /// </summary>
    public static bool IsExcludedFromMacroReplacement(DeclarationKind statementType) =>
        statementType == DeclarationKind.NamespaceStatement || statementType == DeclarationKind.NamespaceAlias || statementType == DeclarationKind.AccessRedeclaration;

    /// <summary>
    /// "= delete" and "= default" members, which C# leaves out.
    /// </summary>
    public static bool IsUnconvertibleMethod(string line)
    {
        if (Regex.IsMatch(line, @"=\s*delete\s*;")) { NoteCollector.AddNote(ConversionNote.NoEquivalentToEqualsDelete); return true; }
        if (Regex.IsMatch(line, @"=\s*default\s*;")) { NoteCollector.AddNote(ConversionNote.NoEquivalentToEqualsDefault); return true; }
        return false;
    }

    public static bool IsDuplicateDefinition(string line, List<string> lines, int index) => false;

    public static bool TryGetFunctionPointerType(string line, out string parameter)
    {
        parameter = "";
        return false;
    }

    /// <summary>
    /// The line of the method's last statement; -1 when not known.
    /// </summary>
    public static int _g649(string line) => -1;

    /// <summary>
    /// A copy assignment or subscript operator, which C# writes as a method or an indexer.
    /// </summary>
    public static bool IsOperatorMethod(string line) => Regex.IsMatch(line, @"\boperator\s*(=|\[\s*\])\s*\(");

    /// <summary>
    /// A member operator that C# writes as a static one, with the object as an added parameter.
    /// </summary>
    public static bool _g688(string operatorSymbol, int parameterCount)
    {
        string[] binary = { "+", "-", "*", "/", "%", "==", "!=", "<", ">", "<=", ">=", "&", "|", "^", "<<", ">>" };
        string[] unary = { "-", "+", "!", "~", "++", "--", "->", "*" };
        return parameterCount == 1 ? binary.Contains(operatorSymbol) : parameterCount == 0 && unary.Contains(operatorSymbol);
    }

    public static void ParseTypeHeader(string line, DeclarationKind statementType, out bool isRefClass, out bool isValueClass, out string typeKeyword, out string typeName)
    {
        // A C++ class is a reference type, as a C++/CLI ref class is; a struct a value type.
        Match match = TypeHeader.Match(line);
        isRefClass = match.Groups[1].Value == "ref" || match.Groups[1].Value.Length == 0 && match.Groups[2].Value == "class";
        isValueClass = match.Groups[1].Value == "value" || match.Groups[1].Value.Length == 0 && match.Groups[2].Value == "struct";
        typeKeyword = match.Success ? match.Groups[2].Value : "class";
        typeName = match.Success ? match.Groups[3].Value : "";
    }

    /// <summary>
    /// A base that is a template parameter is no type of the converted code.
    /// </summary>
    public static void _g682(List<BaseTypeReference> baseTypes, List<string> typeParameters)
    {
        foreach (BaseTypeReference baseType in baseTypes)
        {
            baseType._g363 = typeParameters == null || !typeParameters.Contains(baseType.Name);
        }
    }

    /// <summary>
    /// A pure abstract class, which C# writes as an interface.
    /// </summary>
    public static bool IsInterfaceName(string typeName, int templateCount)
    {
        TypeInfo info = TypeRegistry.Instance.FindType(typeName, templateCount);
        return info != null && info.IsPureAbstract;
    }

    public static void ClassifyBraceLine(string line, bool insideEnum, out bool isBlockDelimiter, out bool isTry, out bool isElse, out bool isDo,
        out bool unusedFirst, out bool unusedSecond, out bool isOpening, out bool isClosing)
    {
        string trimmed = line.Trim();
        isOpening = trimmed == "{";
        isClosing = trimmed == "}" || trimmed == "};" || Regex.IsMatch(trimmed, @"^}\s*\w*\s*;$");
        isTry = trimmed == "try";
        isElse = trimmed == "else";
        isDo = trimmed == "do";
        unusedFirst = false;
        unusedSecond = false;
        isBlockDelimiter = isOpening || isClosing || isTry || isElse || isDo;
    }
}

/// <summary>
/// The C++ types and their C# names.
/// </summary>
internal static class DeclarationConversions
{
    private static readonly string[,] TypeNames =
    {
        { @"\bunsigned\s+long\s+long\b", "ulong" }, { @"\blong\s+long\b", "long" }, { @"\bunsigned\s+int\b", "uint" }, { @"\bunsigned\s+short\b", "ushort" },
        { @"\bunsigned\s+char\b", "byte" }, { @"\bunsigned\s+long\b", "uint" }, { @"\bunsigned\b", "uint" }, { @"\blong\s+double\b", "double" },
        { @"\bstd::string\b", "string" }, { @"\bstd::wstring\b", "string" }, { @"\bwchar_t\b", "char" }, { @"\bsize_t\b", "ulong" },
        { @"(?<![\w.])(std::)?vector\s*<", "List<" }, { @"(?<![\w.])(std::)?list\s*<", "LinkedList<" }, { @"(?<![\w.])(std::)?map\s*<", "SortedDictionary<" },
        { @"(?<![\w.])(std::)?unordered_map\s*<", "Dictionary<" }, { @"(?<![\w.])(std::)?set\s*<", "SortedSet<" }, { @"(?<![\w.])(std::)?unordered_set\s*<", "HashSet<" },
        { @"(?<![\w.])(std::)?stack\s*<", "Stack<" }, { @"(?<![\w.])(std::)?queue\s*<", "Queue<" }, { @"(?<![\w.])wstring\b", "string" },
        { @"\bstd::shared_ptr\s*<\s*([\w:]+)\s*>", "$1" }, { @"\bstd::unique_ptr\s*<\s*([\w:]+)\s*>", "$1" }, { @"\b(const\s+)?char\s*\*(?!\*)", "string " },
        { @"(?<![\w.])(std::)?(exception|runtime_error|logic_error)\b", "Exception" }, { @"(?<![\w.])(std::)?invalid_argument\b", "ArgumentException" },
        { @"(?<![\w.])(std::)?out_of_range\b", "ArgumentOutOfRangeException" }, { @"^(\s*(?:const\s+)?)auto\s*&?\s*(?=\w+\s*=)", "$1var " }
    };

    /// <summary>
    /// The C++ types of a line written with their C# names.
    /// </summary>
    public static string ConvertTypes(string line)
    {
        for (int i = 0; i < TypeNames.GetLength(0); i++)
        {
            line = Regex.Replace(line, TypeNames[i, 0], TypeNames[i, 1]);
        }
        return line.Replace("std::", "");
    }

    /// <summary>
    /// The leading "[[...]]" or "[...]" attributes, taken off the line.
    /// </summary>
    public static void ExtractLeadingAttributes(ref string line, out string attributes)
    {
        Match match = Regex.Match(line, @"^\s*((\[\[?[^\]]*\]\]?\s*)+)");
        attributes = match.Success ? match.Groups[1].Value.Trim() : "";
        if (match.Success)
        {
            line = StringUtils.GetIndent(line) + line.Substring(match.Length);
        }
    }

    /// <summary>
    /// A line of an enum body is written as it is.
    /// </summary>
    public static void ConvertEnumMembers(string line, LineConverter.LineConverterFields state, StringBuilder target, bool hasAttributes, string attributes, ref string comment, out bool handled)
    {
        target.Append((target.Length > 0 ? "\r\n" : "") + line);
        if (comment.Length > 0)
        {
            target.Append(" " + LineComments.CommentStartString + comment);
            comment = "";
        }
        handled = true;
    }

    /// <summary>
    /// A statement that goes on over the next lines (open parentheses) is joined into one line, when
    /// its parentheses close before the brace that closes its block.
    /// </summary>
    public static void _g3867(ref string line, List<string> lines, int index, LineConverter.LineConverterFields state, StringBuilder output, ref int currentIndex)
    {
        int open = line.Count(c => c == '(') - line.Count(c => c == ')'), last = currentIndex;
        while (open > 0 && last + 1 < lines.Count && !line.TrimStart().StartsWith("#") && !lines[last + 1].TrimStart().StartsWith("}"))
        {
            last++;
            open += lines[last].Count(c => c == '(') - lines[last].Count(c => c == ')');
        }
        while (open <= 0 && currentIndex < last)
        {
            currentIndex++;
            line = line.TrimEnd() + " " + lines[currentIndex].Trim();
            lines[currentIndex] = "ignore";
        }
    }

    /// <summary>
    /// A field declaration: its types written with their C# names.
    /// </summary>
    public static void ConvertVariableDeclaration(ref string line, List<string> lines, int index, ref int currentIndex, string className, string pendingTypeName,
        out string declaredVariable, string access, _g604 kind, out string typeName)
    {
        line = ConvertTypes(line);
        ConvertArrayDeclaration(ref line);
        Match match = Regex.Match(line, @"^\s*(?:static\s+|const\s+)*([\w<>,\s\.:]+?)[\s\*&]+(\w+)\s*(=|;|\[|\{|\(|,)");
        typeName = match.Success ? match.Groups[1].Value.Trim() : "";
        declaredVariable = match.Success ? match.Groups[2].Value : "";
        ConversionState.Variables.Add(declaredVariable, typeName);
        if (Regex.IsMatch(typeName, @"^(List|LinkedList|SortedDictionary|Dictionary|SortedSet|HashSet|Stack|Queue)<"))
        {
            // A collection made by its constructor or from an initializer list is made with new.
            string type = Regex.Escape(typeName);
            line = Regex.Replace(line, @"(=\s*)" + type + @"\s*\(", "$1new " + typeName + "(");
            line = Regex.Replace(line, @"=\s*\{\s*\}", "= new " + typeName + "()");
            line = Regex.Replace(line, @"=\s*\{\s*(.*?)\s*\}\s*;", "= new " + typeName + "() {$1};");
            line = Regex.Replace(line, @"^(\s*[^=(]*\b\w+)\s*;\s*$", "$1 = new " + typeName + "();");
        }
        else if (typeName.Length > 0 && declaredVariable.Length > 0 && !IsBuiltInType(typeName) && !Regex.IsMatch(line, @"^[^=(]*[\*&]")
            && (ClassAndNamespace.Current.TemplateParameters == null || !ClassAndNamespace.Current.TemplateParameters.Contains(typeName)))
        {
            string[] declarators = StringUtils.SplitAtTopLevel(line.Substring(match.Groups[2].Index).TrimEnd().TrimEnd(';'), ',', true);
            if (declarators.Length > 1)
            {
                // Each variable of "T a(1), b, c = f();" is declared on a line of its own.
                string prefix = line.Substring(0, match.Groups[2].Index);
                var singles = new List<string>();
                foreach (string declarator in declarators)
                {
                    string single = prefix + declarator + ";";
                    ConvertVariableDeclaration(ref single, lines, index, ref currentIndex, className, pendingTypeName, out _, access, kind, out _);
                    singles.Add(single);
                }
                line = string.Join("\r\n", singles);
                return;
            }
            // An object made by its constructor: "T x(args);" and "T x = T(args);" are "T x = new T(args);",
            // and "T x;" is made by the default constructor.
            string type = Regex.Escape(typeName);
            line = Regex.Replace(line, @"^(\s*.*?\b" + type + @"\s+\w+)\s*\((.*)\)\s*;", "$1 = new " + typeName + "($2);");
            line = Regex.Replace(line, @"(=\s*)" + type + @"\s*\(", "$1new " + typeName + "(");
            if (Regex.IsMatch(line, @"^\s*[\w<>,.\s]+\s+\w+\s*;\s*$"))
            {
                line = Regex.Replace(line, @"\s*;\s*$", " = new " + typeName + "();");
            }
        }
        if (typeName == "string")
        {
            // A string made from one value is that value.
            line = Regex.Replace(line, @"^(\s*(?:\w+\s+)*string\s+\w+)\s*\(\s*([^,()]+?)\s*\)\s*;", "$1 = $2;");
            line = Regex.Replace(line, @"=\s*string\s*\(\s*([^,()]+?)\s*\)", "= $1");
        }
        if (kind == _g604.None && Regex.IsMatch(line, @"^\s*const\s+[^=(]+;\s*$"))
        {
            line = Regex.Replace(line, @"^(\s*)const\b", "$1readonly");
        }
        line = Regex.Replace(line, @"^(\s*(?:\w+\s+)*?[\w<>,.]+)\s*\*+\s*(\w+\s*(=|;|,))", "$1 $2");
        if (kind != _g604.None && Regex.IsMatch(line, @"^\s*(const\s+)?[\w<>,.]+\s*&\s*\w+"))
        {
            // A local reference is the variable itself in C#; a const one is no compile-time constant.
            line = Regex.Replace(line, @"^(\s*)(?:const\s+)?([\w<>,.]+)\s*&\s*(\w+)", "$1$2 $3");
        }
        line = Regex.Replace(line, @"\bNULL\b|\bnullptr\b", "null");
    }

    /// <summary>
    /// C arrays: "T a[n];" is "T[] a = new T[n];", "char s[] = "..."" is a string, and an array of
    /// arrays is a jagged array of its rows.
    /// </summary>
    private static void ConvertArrayDeclaration(ref string line)
    {
        line = Regex.Replace(line, @"^(\s*(?:const\s+)?)char\s+(\w+)\s*\[\s*\w*\s*\]\s*=\s*(?="")", "$1string $2 = ");
        line = Regex.Replace(line, @"^(\s*(?:(?:static|const)\s+)*)([\w<>.]+)\s+(\w+)\s*\[\s*(\w+)\s*\]\s*;", "$1$2[] $3 = new $2[$4];");
        Match jagged = Regex.Match(line, @"^(\s*(?:(?:static|const)\s+)*)([\w<>.]+)\s+(\w+)\s*\[\s*(\d*)\s*\]\s*\[\s*(\w+)\s*\]\s*(=\s*\{(.*)\}\s*)?;");
        if (!jagged.Success || (jagged.Groups[6].Value.Length == 0 && jagged.Groups[4].Value.Length == 0))
        {
            return;
        }
        string type = jagged.Groups[2].Value;
        var rows = new List<string>();
        if (jagged.Groups[6].Value.Length > 0)
        {
            foreach (string row in StringUtils.SplitAtTopLevel(jagged.Groups[7].Value, ',', true))
            {
                rows.Add("new " + type + "[] " + row);
            }
        }
        else
        {
            rows.AddRange(Enumerable.Repeat("new " + type + "[" + jagged.Groups[5].Value + "]", int.Parse(jagged.Groups[4].Value)));
        }
        line = jagged.Groups[1].Value + type + "[][] " + jagged.Groups[3].Value + " = { " + string.Join(", ", rows) + " };";
    }

    private static bool IsBuiltInType(string typeName) => TypeRegistry.IsValueType(typeName) || Regex.IsMatch(typeName,
        @"^(const\s+)?(string|object|auto|var|float|double|int|long|short|char|bool|byte|sbyte|uint|ulong|ushort|decimal|signed|unsigned|return|delete|throw|using|typedef|goto|case|else|new)\b");

    /// <summary>
    /// A local declaration: its types written with their C# names.
    /// </summary>
    public static void ConvertLocalDeclaration(ref string line, List<string> lines, int index, ref int currentIndex, bool isStatement, int blockDepth, out string declaredVariable) =>
        ConvertVariableDeclaration(ref line, lines, index, ref currentIndex, "", "", out declaredVariable, "", _g604.Local, out _);

    /// <summary>
    /// The declaration in a for header, written with C# types.
    /// </summary>
    public static void ConvertForLoopHeader(ref string line, List<string> lines, int index, ref int currentIndex, StringBuilder output, LineConverter.LineConverterFields state,
        out string declaredVariable, out bool replaceFor, out string forLine)
    {
        line = ConvertTypes(line);
        Match init = Regex.Match(line, @"for\s*\(\s*([\w<>,\s\.:]+?)[\s\*&]+(\w+)\s*=");
        ConversionState.Variables.Add(init.Groups[2].Value, init.Groups[1].Value.Trim());
        Match match = Regex.Match(line, @"for\s*\(\s*(?:const\s+)?auto\s*&?\s*(\w+)\s*:\s*(.+)\)\s*$");
        replaceFor = match.Success;
        forLine = match.Success ? StringUtils.GetIndent(line) + "foreach (var " + match.Groups[1].Value + " in " + match.Groups[2].Value.Trim() + ")" : "";
        declaredVariable = match.Success ? match.Groups[1].Value : "";
    }

    public static void Copyright_LorriVik_g3851(ref string line)
    {
        line = Regex.Replace(line, @"\.(push_back|emplace_back)\s*\(", ".Add(");
        line = Regex.Replace(line, @"\.insert\s*\(\s*(std::)?make_pair\s*\((.*)\)\s*\)", ".Add($2)");
        line = Regex.Replace(line, @"\.erase\s*\(", ".Remove(");
    }

    public static void _g3862(ref string line)
    {
        line = Regex.Replace(line, @"\.size\s*\(\s*\)", ".Count");
        line = Regex.Replace(line, @"\.empty\s*\(\s*\)", ".Count == 0");
        line = Regex.Replace(line, @"\.clear\s*\(\s*\)", ".Clear()");
    }

    public static void Copyright_LorriVik_g3861(ref string line)
    {
        line = Regex.Replace(line, @"\bstd::make_shared\s*<\s*([\w:]+)\s*>\s*\(", "new $1(");
        line = Regex.Replace(line, @"\bstd::make_unique\s*<\s*([\w:]+)\s*>\s*\(", "new $1(");
    }

    /// <summary>
    /// Final pass: "&gt; &gt;" of nested template arguments is "&gt;&gt;" in C#.
    /// </summary>
    public static void _g3870(ref string line) => line = Regex.Replace(line, @"(?<=<[^<>]*)>\s+>", ">>");

    public static void ConvertFunctionPointerDeclaration(ref string line, ref string parameter, LineConverter.LineConverterFields state, List<string> lines, int lineIndex, ref int currentIndex, StringBuilder target, string access)
    {
    }

    /// <summary>
    /// A method header: parameter and return types with their C# names, "const" after the
    /// parameters dropped, and the class qualifier of an implementation outside its class.
    /// </summary>
    public static void ConvertMethodHeader(ref string line, List<string> lines, ref int lineIndex, ref int currentIndex, StringBuilder target, string methodName,
        out bool isProperty, List<string> extraLines, string className, List<BaseTypeReference> baseTypes, bool isVirtual, bool isField, string constraints,
        out bool isStatic, bool isImplementingClass, Dictionary<string, _g1008> referenceLocals, string access, bool isDelegate,
        DeclarationKind statementType, LineConverter.LineConverterFields state, out _g355 methodInfo, out bool hasExtraLines, string prefix)
    {
        isProperty = false;
        hasExtraLines = false;
        ConvertMemberInitializers(ref line, lines, lineIndex, baseTypes);
        // A destructor is the Dispose method of System.IDisposable, which the class implements.
        line = Regex.Replace(line, @"^(\s*(?:\w+\s+)*?)(?:virtual\s+)?(?:\w+(?:::|\.))?~\s*\w+\s*\(", "$1void Dispose(");
        line = ConvertTypes(line);
        line = Regex.Replace(line, @"\)\s*const\s*(?=[{;]|$)", ")");
        line = Regex.Replace(line, @"\bvoid\s*\)", ")");
        hasExtraLines = ConvertParameters(ref line, methodName, access, extraLines);
        isStatic = Regex.IsMatch(line, @"^\s*static\b");
        methodInfo = null;
        Match match = Regex.Match(line, @"^\s*(?:\w+\s+)*?([\w<>\.]+)[\s\*&]+(\w+)\s*\((.*)\)");
        if (match.Success)
        {
            methodInfo = new _g355 { Copyright_LorriVik_g146 = match.Groups[2].Value, Copyright_LorriVik_g356 = match.Groups[1].Value };
            methodInfo._g147 = match.Groups[3].Value.Trim();
        }
    }

    /// <summary>
    /// A constructor's member initializer list: a base class's constructor call stays as
    /// ": base(...)", and each member is set at the start of the body ("this.m = v;", with new
    /// for an object member).
    /// </summary>
    private static void ConvertMemberInitializers(ref string line, List<string> lines, int lineIndex, List<BaseTypeReference> baseTypes)
    {
        int close = line.IndexOf('(') == -1 ? -1 : Brackets.FindClosingBracket(line, line.IndexOf('('));
        Match initializerList = Regex.Match(close == -1 ? "" : line.Substring(close + 1), @"^\s*:\s*(.+?)\s*$");
        int brace = LineHelper.NextCodeLine(lines, lineIndex + 1);
        if (!initializerList.Success || brace == -1 || lines[brace].Trim() != "{")
        {
            return;
        }
        string baseCall = "";
        string indent = StringUtils.GetIndent(lines[brace]) + Indentation.Indent;
        int insertAt = brace + 1;
        foreach (string initializer in StringUtils.SplitAtTopLevel(initializerList.Groups[1].Value, ',', true))
        {
            Match memberInitializer = Regex.Match(initializer, @"^([\w:]+)\s*[({](.*)[)}]$");
            if (!memberInitializer.Success)
            {
                return;
            }
            string name = memberInitializer.Groups[1].Value;
            string value = memberInitializer.Groups[2].Value.Trim();
            if (baseTypes != null && baseTypes.Exists(baseType => baseType.Name == name || baseType.ConvertedName == name))
            {
                baseCall = " : base(" + value + ")";
                continue;
            }
            string type = MemberType(lines, lineIndex, name);
            if (type.Length > 0 && !IsBuiltInType(type) && (value.Length == 0 || StringUtils.SplitAtTopLevel(value, ',', true).Length > 1))
            {
                value = "new " + ConvertTypes(type) + "(" + value + ")";
            }
            lines.Insert(insertAt++, indent + "this." + name + " = " + value + ";");
        }
        line = line.Substring(0, close + 1) + baseCall;
    }

    /// <summary>
    /// The declared type of a member of the class, from its declaration above the line; "" if
    /// it is a pointer or not found.
    /// </summary>
    private static string MemberType(List<string> lines, int lineIndex, string name)
    {
        for (int i = lineIndex - 1; i >= 0; i--)
        {
            Match declaration = Regex.Match(lines[i], @"^\s*(?:const\s+|static\s+)*([\w:<>,.]+)\s*(\*?)\s*\b" + Regex.Escape(name) + @"\s*(;|=|\[)");
            if (declaration.Success)
            {
                return declaration.Groups[2].Value.Length > 0 ? "" : declaration.Groups[1].Value;
            }
        }
        return "";
    }

    /// <summary>
    /// The parameters in C# form: "const T&amp;" and a pointer or reference to an object are the
    /// object, a pointer or reference to a value is "ref", an array parameter is "T[]". A trailing
    /// pointer to a value that defaults to NULL is a "ref Nullable&lt;T&gt;", and an overload
    /// without it (returned in extraLines) passes a null one.
    /// </summary>
    private static bool ConvertParameters(ref string line, string methodName, string access, List<string> extraLines)
    {
        Match name = Regex.Match(line, (methodName.Length > 0 ? Regex.Escape(methodName) : @"\w+") + @"\s*\(");
        int open = name.Success ? name.Index + name.Length - 1 : -1;
        int close = open == -1 ? -1 : Brackets.FindClosingBracket(line, open);
        if (close == -1 || close == open + 1)
        {
            return false;
        }
        var parameters = new List<string>();
        var defaulted = new List<(string Type, string Name)>();
        foreach (string parameter in StringUtils.SplitAtTopLevel(line.Substring(open + 1, close - open - 1), ',', true))
        {
            string[] parts = StringUtils.SplitAtTopLevel(parameter, '=', true);
            string declaration = parts[0];
            string defaultValue = parts.Length > 1 ? parts[1] : "";
            Match array = Regex.Match(declaration, @"^(.*?)\s*\b(\w+)\s*((\[\s*\w*\s*\])+)$");
            Match pointer = Regex.Match(declaration, @"^(const\s+)?([\w<>,.]+)\s*([\*&])\s*(\w+)$");
            if (array.Success)
            {
                declaration = array.Groups[1].Value + string.Concat(Enumerable.Repeat("[]", Regex.Matches(array.Groups[3].Value, @"\[").Count)) + " " + array.Groups[2].Value;
            }
            else if (pointer.Success)
            {
                string type = pointer.Groups[2].Value;
                bool isValue = TypeRegistry.IsValueType(type) && type != "char" && type != "void";
                if (isValue && pointer.Groups[3].Value == "*" && Regex.IsMatch(defaultValue, @"^(NULL|nullptr|0|null)$"))
                {
                    defaulted.Add((type, pointer.Groups[4].Value));
                    declaration = "ref Nullable<" + type + "> " + pointer.Groups[4].Value;
                    defaultValue = "";
                }
                else
                {
                    declaration = (isValue && pointer.Groups[1].Value.Length == 0 ? "ref " : "") + type + " " + pointer.Groups[4].Value;
                }
            }
            parameters.Add(declaration + (defaultValue.Length > 0 ? " = " + defaultValue : ""));
        }
        string header = line.Substring(0, open + 1);
        line = header + string.Join(", ", parameters) + line.Substring(close);
        if (defaulted.Count == 0 || defaulted.Count != parameters.FindAll(parameter => parameter.StartsWith("ref Nullable<")).Count)
        {
            return false;
        }
        // The overload without the defaulted parameters.
        string indent = StringUtils.GetIndent(line);
        bool returnsValue = !Regex.IsMatch(header, @"\bvoid\s+\w+\s*\($") && Regex.IsMatch(header, @"\w\s+\w+\s*\($");
        var arguments = new List<string>();
        var body = new List<string>();
        foreach (string parameter in parameters)
        {
            Match nullable = Regex.Match(parameter, @"^ref Nullable<(.+)> (\w+)$");
            if (nullable.Success)
            {
                body.Add(indent + Indentation.Indent + "System.Nullable<" + nullable.Groups[1].Value + "> tempVar" + (body.Count == 0 ? "" : body.Count.ToString()) + " = null;");
                arguments.Add("ref tempVar" + (body.Count == 1 ? "" : (body.Count - 1).ToString()));
            }
            else
            {
                arguments.Add(Regex.Match(parameter, @"(\w+)(\s*=.*)?$").Groups[1].Value);
            }
        }
        string overloadParameters = string.Join(", ", parameters.FindAll(parameter => !parameter.StartsWith("ref Nullable<")));
        extraLines.Add(indent + (access.Length > 0 && !Regex.IsMatch(header, @"^\s*(public|private|protected|internal)\b") ? access + " " : "") + header.Trim() + overloadParameters + ")");
        extraLines.Add(indent + "{");
        extraLines.AddRange(body);
        extraLines.Add(indent + Indentation.Indent + (returnsValue ? "return " : "") + methodName + "(" + string.Join(", ", arguments) + ");");
        extraLines.Add(indent + "}");
        return true;
    }

    /// <summary>
    /// The accessor of a __declspec(property) that comes first (Macros.PropertyAccessors named it get or set and
    /// the property's name) is the property: its body is that accessor, and the other accessor's
    /// definition further down is moved in as the other one; the setter's parameter is value.
    /// </summary>
    public static void ConvertPropertyAccessor(ref string line, LineConverter.LineConverterFields state, string propertyName, List<string> lines, int lineIndex, string className, StringBuilder target)
    {
        var accessors = new List<string>();
        string type = "";
        int firstOpen = -1, firstClose = -1;
        for (int header = lineIndex; header > -1; header = lines.FindIndex(header + 1, text => Regex.IsMatch(text, @"^\s*__property\b.*\b[gs]et" + Regex.Escape(propertyName) + @"\s*\(")))
        {
            int open = LineHelper.NextCodeLine(lines, header + 1);
            int close = open == -1 || lines[open].Trim() != "{" ? -1 : BlockSearch.FindClosingBraceLine(lines, open);
            if (close == -1)
                return;
            Match accessor = Regex.Match(lines[header], @"^\s*__property\s+(.*?)\s*\b([gs]et)" + Regex.Escape(propertyName) + @"\s*\(\s*(?:(.*?)\s*\b(\w+))?\s*\)");
            string kind = accessor.Groups[2].Value;
            type = kind == "get" || type.Length == 0 ? accessor.Groups[kind == "get" ? 1 : 3].Value : type;
            string indent = StringUtils.GetIndent(lines[open]) + Indentation.Indent;
            accessors.AddRange(new[] { indent + kind, indent + "{" });
            for (int i = open + 1; i < close; i++)
                accessors.Add(Indentation.Indent + (kind == "set" && accessor.Groups[4].Length > 0 ? Regex.Replace(lines[i], @"\b" + accessor.Groups[4].Value + @"\b", "value") : lines[i]));
            accessors.Add(indent + "}");
            for (int i = header; header > lineIndex && i <= close; i++)
                lines[i] = "ignore";
            if (header == lineIndex)
            {
                firstOpen = open;
                firstClose = close;
            }
        }
        lines.RemoveRange(firstOpen + 1, firstClose - firstOpen - 1);
        lines.InsertRange(firstOpen + 1, accessors);
        line = StringUtils.GetIndent(line) + "__property " + type + " " + state.MethodName;
    }

    /// <summary>
    /// A copy assignment operator becomes a CopyFrom method.
    /// </summary>
    public static void ConvertOperatorMethod(ref string line, List<string> lines, int lineIndex, bool isVirtual, bool returnsReference)
    {
        Match subscript = Regex.Match(line, @"^(\s*(?:\w+\s+)*?[\w<>,.]+)\s*[&*]?\s*(?:\w+(?:::|\.))?operator\s*\[\s*\]\s*\((.*)\)(.*)$");
        if (!subscript.Success)
        {
            line = Regex.Replace(line, @"\boperator\s*=\s*\(", "CopyFrom(");
            NoteCollector.AddNote(ConversionNote.CopyFromMethodConvertedFromCopyAssignmentOperator);
            return;
        }
        // The subscript operator is an indexer whose body is its get accessor; one that returns a
        // reference is written through as well, so its returned element is set by the set accessor.
        line = subscript.Groups[1].Value + " this[" + subscript.Groups[2].Value + "]" + subscript.Groups[3].Value;
        int open = LineHelper.NextCodeLine(lines, lineIndex + 1);
        int close = open == -1 || lines[open].Trim() != "{" ? -1 : BlockSearch.FindClosingBraceLine(lines, open);
        if (close == -1)
        {
            return;
        }
        string indent = StringUtils.GetIndent(lines[open]) + Indentation.Indent;
        string returned = "";
        for (int i = open + 1; i < close; i++)
        {
            Match returnStatement = Regex.Match(lines[i], @"^\s*return\s+(.+?)\s*;\s*$");
            if (returnStatement.Success)
            {
                returned = returnStatement.Groups[1].Value;
            }
            lines[i] = Indentation.Indent + lines[i];
        }
        var accessors = new List<string> { indent + "}" };
        if (returnsReference && returned.Length > 0)
        {
            accessors.AddRange(new[] { indent + "set", indent + "{", indent + Indentation.Indent + returned + " = value;", indent + "}" });
        }
        lines.InsertRange(close, accessors);
        lines.InsertRange(open + 1, new[] { indent + "get", indent + "{" });
    }

    public static void AddDefaultArgumentOverloads(string methodName, string line, List<string> extraLines, StringBuilder target, bool isImplementingClass, bool notAbstract)
    {
        foreach (string extraLine in extraLines)
        {
            target.Append("\r\n" + extraLine);
        }
    }
}

/// <summary>
/// Statements: which control statement a line begins, and braces around a lone statement.
/// </summary>
internal static partial class StatementTests
{
    /// <summary>
    /// A "label:" line; C# keeps it as it is.
    /// </summary>
    public static void FindLabel(ref string line, out bool labelFound) => labelFound = Regex.IsMatch(line, @"^\s*\w+\s*:\s*$") && !Regex.IsMatch(line, @"^\s*(default|public|private|protected)\s*:");

    public static bool IsIfStatement(string line) => Regex.IsMatch(line, @"^\s*if\s*\(");

    public static bool IsElseIfStatement(string line) => Regex.IsMatch(line, @"^\s*else\s+if\s*\(");

    public static bool IsForStatement(string line) => Regex.IsMatch(line, @"^\s*for\s*\(");

    public static bool IsWhileStatement(string line, out bool isWhile, out bool isDoWhileEnd)
    {
        isDoWhileEnd = Regex.IsMatch(line, @"^\s*}\s*while\s*\(");
        isWhile = !isDoWhileEnd && Regex.IsMatch(line, @"^\s*while\s*\(");
        return isWhile || isDoWhileEnd;
    }

    /// <summary>
    /// A case with statements that is not closed by break, return, throw or continue falls
    /// through, which C# does not allow.
    /// </summary>
    public static bool IsFallThroughFromNonEmptyCase(string line, List<string> lines, int index)
    {
        for (int i = index - 1; i >= 0; i--)
        {
            string previous = lines[i].Trim();
            if (previous.Length == 0 || previous == "ignore" || previous.StartsWith("//")) continue;
            if (previous.EndsWith("{") || Regex.IsMatch(previous, @"^(case\b.*|default\s*):$")) return false;
            return !Regex.IsMatch(previous, @"^(break|return|throw|continue|goto)\b") && previous != "}";
        }
        return false;
    }

    /// <summary>
    /// A statement on its own after a control line gets braces.
    /// </summary>
    public static void EnsureBraces(List<string> lines, int index)
    {
        int next = LineHelper.NextCodeLine(lines, index + 1);
        if (next == -1 || lines[index].TrimEnd().EndsWith("{") || lines[index].TrimEnd().EndsWith(";"))
        {
            return;
        }
        string statement = lines[next].Trim();
        if (statement.StartsWith("{") || !statement.EndsWith(";") || IsIfStatement(statement) || IsForStatement(statement) || statement.StartsWith("while"))
        {
            return;
        }
        string indent = StringUtils.GetIndent(lines[index]);
        lines.Insert(next + 1, indent + "}");
        lines.Insert(next, indent + "{");
    }

    /// <summary>
    /// The statements of the line go on lines of their own, after it, and are converted next.
    /// </summary>
    public static void SplitCompoundStatement(ref string line, List<string> lines, int index)
    {
        string indent = StringUtils.GetIndent(line);
        List<string> statements = CodeAnalysis.Statements(line);
        for (int i = statements.Count - 1; i >= 0; i--)
        {
            lines.Insert(index + 1, indent + statements[i]);
        }
    }

    private static bool insideBlockComment;

    /// <summary>
    /// Final pass: the lines of a /* */ comment are written as they are; a /* */ comment at the
    /// end of a line is kept apart from the code.
    /// </summary>
    public static void ExtractInlineComment(ref string line, out string trailingComment, out bool stop, out bool joinNextLine)
    {
        trailingComment = "";
        joinNextLine = false;
        string trimmed = line.TrimStart();
        stop = insideBlockComment || trimmed.StartsWith("/*");
        if (stop)
        {
            insideBlockComment = !line.Substring(insideBlockComment ? 0 : line.IndexOf("/*") + 2).Contains("*/");
            return;
        }
        Match comment = Regex.Match(line, @"\s*(/\*(?:(?!\*/).)*\*/)\s*$");
        if (comment.Success && comment.Index > 0 && line.Substring(0, comment.Index).Count(c => c == '"') % 2 == 0)
        {
            trailingComment = comment.Groups[1].Value;
            line = line.Substring(0, comment.Index);
        }
    }

    /// <summary>
    /// Final pass: the marker comments of earlier passes are not written.
    /// </summary>
    public static bool _g1062(List<string> lines, string line, int index) => line.Contains("Dorbevo Anonymous Namespace End");
}

/// <summary>
/// Finding lines.
/// </summary>
internal static partial class LineHelper
{
    /// <summary>
    /// The next line, from start on, that has code; -1 if none.
    /// </summary>
    public static int NextCodeLine(List<string> lines, int start)
    {
        for (int i = start; i < lines.Count; i++)
        {
            string trimmed = lines[i].Trim();
            if (trimmed.Length > 0 && trimmed != "ignore" && !trimmed.StartsWith("//"))
            {
                return i;
            }
        }
        return -1;
    }

    public static int NextStatementLine(List<string> lines, int start, bool skipDirectives)
    {
        for (int i = start; i < lines.Count; i++)
        {
            string trimmed = lines[i].Trim();
            if (trimmed.Length > 0 && trimmed != "ignore" && !trimmed.StartsWith("//") && !(skipDirectives && trimmed.StartsWith("#")))
            {
                return i;
            }
        }
        return -1;
    }

    public static int PreviousCodeLine(List<string> lines, int start)
    {
        for (int i = start; i >= 0; i--)
        {
            string trimmed = lines[i].Trim();
            if (trimmed.Length > 0 && trimmed != "ignore" && !trimmed.StartsWith("//"))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// A local variable declaration: a type, a name, then "=", ";", "(", "[" or "{".
    /// </summary>
    public static bool IsCppDeclaration(string line, out bool isMemberPointer, out bool isRValueReference)
    {
        string trimmed = line.Trim();
        isMemberPointer = Regex.IsMatch(trimmed, @"\w+::\*\s*\w+");
        isRValueReference = Regex.IsMatch(trimmed, @"^[\w:<>]+\s*&&\s*\w+");
        if (Regex.IsMatch(trimmed, @"^(return|delete|throw|case|goto|using|typedef|else|new)\b"))
        {
            return false;
        }
        return isMemberPointer || isRValueReference
            || Regex.IsMatch(trimmed, @"^(?:static\s+|const\s+|unsigned\s+|signed\s+|long\s+|short\s+)*[A-Za-z_][\w:]*(?:\s*<[^;=]*>(?:(?:::|\.)\w+)*)?[\s\*&]+\w+\s*(=[^=]|;|\[|\{|,|\([^;]*\)\s*;)");
    }

    /// <summary>
    /// Final pass: "::" between names is "." in C#.
    /// </summary>
    public static void _g3209(ref string line)
    {
        if (!line.TrimStart().StartsWith("//"))
        {
            line = Regex.Replace(line, @"(?<=\w)::(?=\w)", ".");
            line = Regex.Replace(line, @"(?<![\w.])::(?=\w)", "");
        }
    }

    public static bool _g3223(string line, List<string> lines, ref int cursor, string comment) => false;
}

/// <summary>
/// Blocks that end at a matching brace.
/// </summary>
internal static partial class BlockSearch
{
    /// <summary>
    /// The line is a function header whose body follows ("{" at its end or on the next line).
    /// </summary>
    public static bool IsMethodDefinition(string line, List<string> lines, int index)
    {
        string trimmed = line.Trim();
        if (trimmed.IndexOf('(') == -1 || trimmed.EndsWith(";") || Regex.IsMatch(trimmed, @"^(if|else|for|while|switch|catch|do|return)\b"))
        {
            return false;
        }
        if (trimmed.EndsWith("{"))
        {
            return true;
        }
        int next = LineHelper.NextCodeLine(lines, index + 1);
        return next > -1 && lines[next].Trim().StartsWith("{");
    }

    /// <summary>
    /// The line holding the brace that closes the block opened at or after start; -1 if none.
    /// </summary>
    public static int FindClosingBraceLine(List<string> lines, int start)
    {
        int depth = 0;
        bool opened = false;
        for (int i = start; i < lines.Count; i++)
        {
            foreach (char c in lines[i])
            {
                if (c == '{') { depth++; opened = true; }
                else if (c == '}' && --depth == 0 && opened) return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// A union is written as a comment, with its body.
    /// </summary>
    public static void CommentOutUnion(ref string line, List<string> lines, int index)
    {
        int end = FindClosingBraceLine(lines, index);
        for (int i = index + 1; i <= end; i++)
        {
            lines[i] = LineComments.CommentOut(lines[i]);
        }
        line = LineComments.CommentOut(line);
    }
}

/// <summary>
/// Where converted lines go: the output, or the class that holds the global members.
/// </summary>
internal static class OutputState
{
    public static StringBuilder Globals = new StringBuilder();

    public static bool IsOutsideClass(StringBuilder target) => target == Globals;

    public static void BeginGlobalsClass(ref StringBuilder target) => target = Globals;

    public static void ApplyPendingDeclaration(ref string line, string declaredVariable)
    {
    }
}

/// <summary>
/// Type names that the options rename (the type replacements of the options).
/// </summary>
internal static class TypeRenames
{
    public static Copyright_LorriVik_g2401 _g2414 => Copyright_LorriVik_g2401.None;

    public static bool TryGetRenamedType(string typeName, out string replacement) => WelvaRex.TypeMemberReplacements.TryGetValue(typeName, out replacement);

    public static void AddNamespace(string namespaceName)
    {
    }

    public static void ApplyRenames(ref string line)
    {
        foreach (KeyValuePair<string, string> replacement in WelvaRex.TypeMemberReplacements)
        {
            line = StringUtils.Replace(line, replacement.Key, replacement.Value, true, true, true);
        }
    }
}

/// <summary>
/// Method implementations written outside their class. The main pass marks a declaration whose
/// implementation it did not find, and an implementation outside its class; implementations are
/// not moved between files, so the final pass reports the first and drops both markers.
/// </summary>
internal static class MethodImplementations
{
    private const string NotFoundMarker = "Dorbevo Method Implementation Not Found";
    private const string OrphanMarker = "Dorbevo Orphaned Method Implementation";

    public static bool HasPending;

    public static void Reset() => HasPending = false;

    public static void AppendPending(List<string> lines, ref int cursor, HashSet<string> partialClasses) => HasPending = false;

    public static bool HandleMissingImplementation(ref string line, List<string> lines, ref int cursor, out bool notFound)
    {
        int marker = line.IndexOf(NotFoundMarker, StringComparison.Ordinal);
        notFound = marker > -1;
        if (notFound)
        {
            line = line.Substring(0, marker);
        }
        return false;
    }

    public static bool HandleOrphanedImplementation(ref string line, ref string comment, List<string> lines, int index)
    {
        comment = comment.Substring(0, comment.IndexOf(OrphanMarker, StringComparison.Ordinal)).TrimEnd();
        return false;
    }

    /// <summary>
    /// "Class::Method(" at namespace level: an implementation outside its class.
    /// </summary>
    public static bool IsOrphanedDefinition(DeclarationKind statementType, string line) =>
        ClassAndNamespace.Current.ClassDepth == 0 && Regex.IsMatch(line, @"\b\w+::~?\w+\s*\(");
}

/// <summary>
/// Statements that C# writes otherwise.
/// </summary>
internal static partial class StatementConversions
{
    public static void Copyright_LorriVik_g731(ref string line)
    {
        line = Regex.Replace(line, @"\bNULL\b|\bnullptr\b", "null");
        line = Regex.Replace(line, @"\bdelete\s*(\[\s*\])?\s*\w+\s*;", "");
    }

    public static void Copyright_LorriVik_g726(ref string line, bool isLocalDeclaration) => line = DeclarationConversions.ConvertTypes(line);

    public static void _g743(ref string line)
    {
    }

    /// <summary>
    /// "throw;" inside a catch is the same in C#; "throw x(...)" of a value is "throw new"; what() is Message.
    /// </summary>
    public static void _g742(ref string line)
    {
        line = Regex.Replace(line, @"\bthrow\s+(std::)?(\w+)\s*\(", match => "throw new " + DeclarationConversions.ConvertTypes(match.Groups[2].Value) + "(");
        line = Regex.Replace(line, @"\.what\s*\(\s*\)", ".Message");
    }
}

/// <summary>
/// The names of static members and templates, kept for the type replacements.
/// </summary>
internal static partial class TypeReplacer
{
    public static void _g3468(ref string line, bool isFinalPass)
    {
    }

    public static void _g3475(ref string line, ref string methodName, int lastLine)
    {
    }

    public static void _g3472(string typeName, string typeParameters)
    {
    }

    public static void _g3473(List<string> baseNames)
    {
    }
}
