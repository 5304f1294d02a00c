using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// The statement and declaration rewrites that the line pass (LineConverter) calls.
/// </summary>
internal static partial class CodeConversions
{
    /// <summary>
    /// The method that a call through a function object becomes.
    /// </summary>
    public const string InvokeMethodName = "Invoke";

    private static readonly Regex accessModifier = new Regex(@"^\s*(public|private|protected|internal)\b");

    /// <summary>
    /// Gives a statement without an access modifier the given one, or public (for a struct or a
    /// global) or private.
    /// </summary>
    public static void AddAccessModifier(ref string line, string modifier, bool isPublic, bool isGlobal)
    {
        if (accessModifier.IsMatch(line))
        {
            return;
        }
        if (modifier.Length == 0)
        {
            modifier = isPublic || isGlobal ? Keywords.Public : Keywords.Private;
        }
        line = StringUtils.GetIndent(line) + modifier + " " + line.Trim();
    }

    /// <summary>
    /// Removes the namespace or class qualifier ("Name::") from the names in the line.
    /// </summary>
    public static void RemoveQualifier(ref string line, string qualifier)
    {
        if (qualifier.Length == 0)
        {
            return;
        }
        if (!qualifier.EndsWith("::"))
        {
            qualifier += "::";
        }
        line = Regex.Replace(line, @"(?<![\w:])" + Regex.Escape(qualifier), "");
    }

    /// <summary>
    /// "delete p;" and "delete[] p;" release nothing in C#: the variable is set to null.
    /// </summary>
    public static void ConvertDeleteStatements(ref string line)
    {
        Match match = Regex.Match(line, @"^(\s*)delete\s*(\[\s*\])?\s*([^;]+);(.*)$");
        if (match.Success)
        {
            line = match.Groups[1].Value + match.Groups[3].Value.Trim() + " = null;" + match.Groups[4].Value;
        }
    }

    /// <summary>
    /// Member access through a pointer ("->") becomes ".", outside literals.
    /// </summary>
    public static void ConvertPointerOperators(ref string line) => line = ReplaceOutsideLiterals(line, @"->", ".");

    /// <summary>
    /// "new T;" becomes "new T();": C# construction always has an argument list.
    /// </summary>
    public static void ConvertNewExpressions(ref string line) =>
        line = ReplaceOutsideLiterals(line, @"\bnew\s+([A-Za-z_][\w:.]*(?:\s*<[^;()]*>)?)(?=\s*[;,)])", "new $1()");

    /// <summary>
    /// Scope resolution ("::") becomes "."; the alternative operator tokens become their symbols.
    /// </summary>
    public static void ConvertOperators(ref string line)
    {
        line = ReplaceOutsideLiterals(line, @"(?<=\w|>)\s*::\s*(?=[~\w])", ".");
        line = ReplaceOutsideLiterals(line, @"(?<![\w.])::\s*(?=\w)", "");
        line = ReplaceOutsideLiterals(line, @"\band\b", "&&");
        line = ReplaceOutsideLiterals(line, @"\bor\b", "||");
        line = ReplaceOutsideLiterals(line, @"\bnot\b(?!\s*=)", "!");
        line = ReplaceOutsideLiterals(line, @"\bnot_eq\b", "!=");
    }

    /// <summary>
    /// NULL and nullptr become null; the long and unsigned long integer suffixes become C#'s.
    /// </summary>
    public static void ConvertLiterals(ref string line)
    {
        line = ReplaceOutsideLiterals(line, @"\b(NULL|nullptr)\b", "null");
        line = ReplaceOutsideLiterals(line, @"\b(\d+|0[xX][0-9a-fA-F]+)(?:[uU](?:ll|LL|l|L)|(?:ll|LL|l|L)[uU])\b", "$1UL");
        line = ReplaceOutsideLiterals(line, @"\b(\d+|0[xX][0-9a-fA-F]+)(?:ll|LL|l)\b", "$1L");
    }

    /// <summary>
    /// A pure virtual declaration ("... = 0;") loses its pure specifier.
    /// </summary>
    public static void RemovePureSpecifier(ref string line) => line = Regex.Replace(line, @"\)(\s*const)?\s*=\s*0\s*;", ")$1;");

    /// <summary>
    /// Storage specifiers that C# has no use for are removed.
    /// </summary>
    public static void RemoveStorageSpecifiers(ref string line, bool insideMethod) =>
        line = ReplaceOutsideLiterals(line, @"\b(register|inline|__inline|__forceinline|mutable|thread_local)\s+", "");

    /// <summary>
    /// The marker lines around an included file's code: the file is pushed at its start and popped
    /// at its end, and neither marker is converted.
    /// </summary>
    public static void TrackIncludedFile(string line, Stack<string> includeOrigins, out bool skipLine)
    {
        string trimmed = line.Trim();
        skipLine = true;
        if (trimmed.StartsWith(LineComments.CommentDesignator + "Dorbevo Original File Option Start:"))
        {
            includeOrigins.Push(trimmed.Substring(trimmed.IndexOf(':') + 1));
        }
        else if (trimmed.StartsWith(LineComments.CommentDesignator + "Dorbevo Original File Option End"))
        {
            if (includeOrigins.Count > 0)
            {
                includeOrigins.Pop();
            }
        }
        else
        {
            skipLine = false;
        }
    }

    /// <summary>
    /// "using namespace a::b;" becomes "using a.b;" and is written at once; other lines go on.
    /// </summary>
    public static void HandleUsingDirective(ref string line, List<string> lines, int index, string currentNamespace, out bool keepGoing)
    {
        Match match = Regex.Match(line, @"^(\s*)using\s+namespace\s+([\w:]+)\s*;(.*)$");
        keepGoing = !match.Success || match.Groups[2].Value == "std";
        if (match.Success)
        {
            line = match.Groups[1].Value + "using " + match.Groups[2].Value.Replace("::", ".") + ";" + match.Groups[3].Value;
        }
    }

    /// <summary>
    /// The operators that a compound expression is split at, one after the other.
    /// </summary>
    private static readonly char[] ArithmeticOperators = { '+', '-', '*', '/', '%' };

    /// <summary>
    /// Calling conventions and linkage words that C# has no place for.
    /// </summary>
    private static readonly string[] CallingConventions = { "__stdcall", "__cdecl", "__fastcall", "__thiscall", "__vectorcall", "__clrcall", "_stdcall", "_cdecl", "WINAPI", "CALLBACK", "APIENTRY", "PASCAL" };

    /// <summary>
    /// The access and virtual words before a base class name.
    /// </summary>
    private static readonly string[] BaseAccessSpecifiers = { "public", "protected", "private", "virtual" };

    /// <summary>
    /// A member qualified by its namespace and its class ("Ns::Class::f(") keeps only its class
    /// qualifier; true when the header changed.
    /// </summary>
    private static bool ChangeMemberFunctionQualifierNotationFromNamespaceToParent(ref string line, List<string> lines, ref int position)
    {
        string original = line;
        line = Regex.Replace(line, @"(?<![\w:])(?:\w+::)+(\w+::~?\w+\s*\()", "$1");
        return line != original;
    }

    /// <summary>
    /// Blank and comment-only lines are written as they are; "using" directives go to the header
    /// of the converted file (once each), and "using std;" is dropped.
    /// </summary>
    public static bool HandleCommentLine(ref string line, List<string> pendingLines, StringBuilder header, string comment, out bool appendLine, out bool keepLine, ref int insertPosition, ref string templateText, List<string> staticImports)
    {
        string trimmed = line.Trim();
        appendLine = trimmed.Length == 0;
        keepLine = false;
        if (appendLine)
        {
            line = comment.Length > 0 ? StringUtils.CurrentIndent : "";
            return true;
        }
        if (Regex.IsMatch(trimmed, @"^using\s+[\w.]+\s*;$"))
        {
            if (trimmed != "using std;" && header.ToString().IndexOf(trimmed, StringComparison.Ordinal) == -1)
            {
                header.Append((header.Length > 0 ? "\r\n" : "") + trimmed);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The markers that the first pass leaves in the lines pass through unconverted.
    /// </summary>
    public static void HandleSpecialLine(string line, bool insideMethod, bool insideInterface, bool insideEnum, int index, List<string> pendingLines, out bool skipped, out bool passThrough)
    {
        skipped = false;
        passThrough = line.TrimStart().StartsWith(LineComments.CommentDesignator + "Dorbevo ", StringComparison.Ordinal);
    }

    /// <summary>
    /// Statements that C# does without: "friend class X;" and casts of a value to void.
    /// </summary>
    public static bool IsRemovedStatement(string line, List<string> lines, int index) =>
        Regex.IsMatch(line, @"^\s*(friend\s+(class|struct)\s+[\w:]+\s*;|\(\s*void\s*\)\s*[\w.]+\s*;)\s*$");

    /// <summary>
    /// static_assert is checked when C# compiles nothing of it: inside a method it becomes a
    /// Debug.Assert, elsewhere a comment.
    /// </summary>
    public static bool IsHandledStatement(ref string line, bool insideMethod, List<string> lines, int index)
    {
        Match match = Regex.Match(line, @"^(\s*)static_assert\s*\((.*)\)\s*;\s*$");
        if (!match.Success)
        {
            return false;
        }
        line = insideMethod ? match.Groups[1].Value + "System.Diagnostics.Debug.Assert(" + match.Groups[2].Value + ");" : LineComments.CommentOut(line);
        return true;
    }

    /// <summary>
    /// A deleted or defaulted member ("= delete;", "= default;") has no C# form: it is commented out.
    /// </summary>
    public static bool IsSkippedDeclaration(ref string line, List<string> lines, int index)
    {
        if (!Regex.IsMatch(line, @"\)\s*(const\s*)?=\s*(delete|default)\s*;"))
        {
            return false;
        }
        line = LineComments.CommentOut(line);
        return true;
    }

    /// <summary>
    /// Words between the type keyword and the type name (export macros, __declspec, alignas) are
    /// removed.
    /// </summary>
    public static void RemoveTypeModifiers(ref string line, string typeKeyword, string typeName, out bool hadModifiers)
    {
        Match match = Regex.Match(line, @"\b" + Regex.Escape(typeKeyword) + @"\s+(.+?)\s*\b" + Regex.Escape(typeName) + @"\b");
        hadModifiers = typeName.Length > 0 && match.Success && match.Groups[1].Value.Trim().Length > 0;
        if (hadModifiers)
        {
            line = line.Remove(match.Groups[1].Index, match.Groups[1].Length).Replace(typeKeyword + "  ", typeKeyword + " ");
        }
    }

    /// <summary>
    /// C++/CLI type keywords become C#'s, a pure abstract type is marked abstract (the line pass makes
    /// it an interface), and a type without an access modifier takes the current one (public at the top level).
    /// </summary>
    public static void ConvertTypeModifiers(ref string line, string typeName, int templateCount, string typeKeyword, bool hasAccess, string access, bool isValueClass)
    {
        line = Regex.Replace(line, @"\b(ref|value|interface)\s+(class|struct)\b", match =>
            match.Groups[1].Value == "interface" ? Keywords.Interface : isValueClass ? Keywords.Struct : Keywords.Class);
        if (TypeRegistry.Instance.FindType(typeName, templateCount) is TypeInfo info && info.IsPureAbstract)
            line = Regex.Replace(line, @"\b(class|struct)\b", Keywords.Abstract + " $1");
        if (!hasAccess)
        {
            AddAccessModifier(ref line, access, true, false);
        }
    }

    /// <summary>
    /// A method header: its name, and whether it is a prototype, pure virtual, defined outside its
    /// class, a destructor of a derived class (whose Dispose calls base.Dispose()) or the call operator. Array parameters take the
    /// array type; trailing const goes; override and final (sealed) move in front, in place of virtual.
    /// </summary>
    public static void ConvertMethodSignature(ref string line, DeclarationKind statementType, bool convert, List<string> lines, int lineIndex, string className, out bool isPrototype,
        out string methodName, out bool isVirtual, out bool isImplementingClass, bool implementationMissing, out bool callsBaseDispose, out bool hasThrowSpecification, out bool isExplicitInterfaceImplementationInvoke)
    {
        Match name = Regex.Match(line, @"(~?\w+|operator\s*(\(\)|[^\s(]+))\s*\(");
        methodName = name.Success ? name.Groups[1].Value : "";
        string compact = StringUtils.Clean(line);
        isVirtual = Regex.IsMatch(line, @"^\s*virtual\b") && compact.EndsWith("=0;");
        isPrototype = !isVirtual && StringUtils.TrimmedEndsWith(line, ';');
        isImplementingClass = Regex.IsMatch(line, @"\w::~?\w+\s*\(|\w::operator");
        callsBaseDispose = methodName.StartsWith("~") && ClassAndNamespace.Current.BaseClasses.Count > 0;
        isExplicitInterfaceImplementationInvoke = Regex.IsMatch(line, @"\boperator\s*\(\s*\)\s*\(");
        hasThrowSpecification = Regex.IsMatch(line, @"\)\s*(const\s*)?throw\s*\(");
        if (!convert)
        {
            return;
        }
        line = Regex.Replace(line, @"(?<=[(,]\s*(?:const\s+)?)([A-Za-z_][\w:<>]*)\s+(\w+)\s*((?:\[\s*\w*\s*\])+)(?=\s*[,)=])", match =>
            match.Groups[1].Value + string.Concat(Enumerable.Repeat("[]", Regex.Matches(match.Groups[3].Value, @"\[").Count)) + " " + match.Groups[2].Value);
        line = Regex.Replace(line, @"\)\s*const\b", ")");
        line = Regex.Replace(line, @"\)\s*throw\s*\([^)]*\)", ")");
        line = Regex.Replace(line, @"^(\s*)explicit\s+", "$1");
        Match trailing = Regex.Match(line, @"\)\s*(override|final|override\s+final|final\s+override)\s*(?=[;{]|$)");
        if (trailing.Success)
        {
            line = line.Remove(trailing.Index + 1, trailing.Length - 1);
            line = Regex.Replace(line, @"^(\s*)virtual\s+", "$1");
            line = StringUtils.GetIndent(line) + (trailing.Groups[1].Value.Contains("override") ? Keywords.Override + " " : "") + (trailing.Groups[1].Value.Contains("final") ? Keywords.Sealed + " " : "") + line.TrimStart();
        }
    }

    /// <summary>
    /// A function pointer type ("typedef R (*Name)(params);") becomes a delegate.
    /// </summary>
    public static void ConvertFunctionPointerHeader(ref string line, List<string> lines, ref int index, bool insideMethod, bool isField, bool isStatic, string access)
    {
        Match match = Regex.Match(line, @"^(\s*)(?:typedef\s+)?(.+?)\s*\(\s*(?:\w+\s+)?(?:\w+::)?\*\s*(\w+)\s*\)\s*\((.*)\)\s*;(.*)$");
        if (match.Success)
        {
            line = match.Groups[1].Value + (access.Length > 0 && !insideMethod ? access + " " : "") + "delegate " + match.Groups[2].Value.Trim() + " " + match.Groups[3].Value + "(" + match.Groups[4].Value.Trim() + ");" + match.Groups[5].Value;
        }
    }

    /// <summary>
    /// True when the method that starts at index only returns a field: a candidate for a property.
    /// </summary>
    public static bool IsPropertyDefinition(List<string> lines, int index)
    {
        int next = index + 1;
        while (next < lines.Count && lines[next].Trim().Length == 0)
        {
            next++;
        }
        string body = "";
        for (int i = next; i < lines.Count && i < next + 4; i++)
        {
            body += lines[i].Trim();
        }
        return Regex.IsMatch(lines[index], @"\(\s*\)") && Regex.IsMatch(body, @"^\{return[\w\s.]+;\}");
    }

    /// <summary>
    /// A line of attributes alone is written as its own line, at the indentation of the line.
    /// </summary>
    public static void ConvertAttributeLine(ref string line, ref string attributes, List<string> lines, int index)
    {
        line = StringUtils.GetIndent(lines[index]) + attributes.Trim();
        attributes = "";
    }

    /// <summary>
    /// The template parameters ("&lt;T, U&gt;") go after the name of the type or method that the
    /// template header introduced.
    /// </summary>
    public static void ApplyTemplateText(ref string line, string templateText)
    {
        Match match = Regex.Match(line, @"\b(class|struct|interface)\s+(\w+)");
        if (!match.Success)
        {
            match = Regex.Match(line, @"(~?\w+)(?=\s*\()");
        }
        if (match.Success && line.Substring(match.Index + match.Length).TrimStart().StartsWith("<") == false)
        {
            line = line.Insert(match.Index + match.Length, templateText);
        }
    }

    /// <summary>
    /// "*this" is the object itself in C#.
    /// </summary>
    public static void ConvertReferences(ref string line) => line = ReplaceOutsideLiterals(line, @"\*\s*this\b", "this");

    /// <summary>
    /// Null compared first ("null == p") is compared last.
    /// </summary>
    public static void ConvertNullChecks(ref string line) =>
        line = ReplaceOutsideLiterals(line, @"\bnull\s*(==|!=)\s*([\w.\[\]]+)", "$2 $1 null");

    /// <summary>
    /// A fixed-size array ("T a[n];") is created with new; an initialized one ("T a[] = {...}")
    /// takes the array type; a char array or pointer set to a literal is a string.
    /// </summary>
    public static void ConvertArrays(ref string line)
    {
        const string type = @"(?!(?:return|delete|throw|case|goto|else|new|typedef)\b)([A-Za-z_][\w.]*)";
        line = Regex.Replace(line, @"^(\s*)((?:static\s+|const\s+)*)" + type + @"\s+(\w+)\s*\[\s*(\w+)\s*\]\s*;", "$1$2$3[] $4 = new $3[$5];");
        line = Regex.Replace(line, @"^(\s*)(?:const\s+)?char\s+(\w+)\s*\[\s*\w*\s*\]\s*=\s*("".*"")\s*;", "$1const string $2 = $3;");
        line = Regex.Replace(line, @"^(\s*)(?:const\s+)?char\s*\*\s*(\w+)\s*=\s*("".*"")\s*;", "$1string $2 = $3;");
        line = Regex.Replace(line, @"^(\s*)((?:static\s+|const\s+)*)" + type + @"\s+(\w+)\s*\[\s*\w*\s*\]\s*=\s*\{", "$1$2$3[] $4 = {");
    }

    /// <summary>
    /// The string members that C# names otherwise: c_str() goes, length() is Length, to_string
    /// converts.
    /// </summary>
    public static void ConvertStringOperations(ref string line)
    {
        line = ReplaceOutsideLiterals(line, @"\.c_str\s*\(\s*\)", "");
        line = ReplaceOutsideLiterals(line, @"\.length\s*\(\s*\)", ".Length");
        line = ReplaceOutsideLiterals(line, @"\b(std\.|std::)?to_string\s*\(", "System.Convert.ToString(");
    }

    /// <summary>
    /// "return *this;" returns the object itself.
    /// </summary>
    public static void ConvertReturnStatement(ref string line, StringBuilder target, ref bool returnHandled, out bool appendNow)
    {
        appendNow = false;
        string original = line;
        line = Regex.Replace(line, @"^(\s*)return\s*\*\s*this\s*;", "$1return this;");
        returnHandled |= line != original;
    }

    private static readonly string[] mathFunctions = { "abs", "fabs", "sqrt", "pow", "floor", "ceil", "sin", "cos", "tan", "asin", "acos", "atan", "atan2", "exp", "log", "log10", "max", "min" };

    /// <summary>
    /// C library calls that have a .NET equivalent: the math functions, strlen and exit.
    /// </summary>
    public static void ConvertLibraryCalls(ref string line)
    {
        line = ReplaceOutsideLiterals(line, @"(?<![\w.])(?:std(?:::|\.))?(" + string.Join("|", mathFunctions) + @")\s*\(", match =>
        {
            string name = match.Groups[1].Value == "fabs" ? "Abs" : char.ToUpper(match.Groups[1].Value[0]) + match.Groups[1].Value.Substring(1);
            return "Math." + name + "(";
        });
        line = ReplaceOutsideLiterals(line, @"(?<![\w.])strlen\s*\(\s*([\w.]+)\s*\)", "$1.Length");
        line = ReplaceOutsideLiterals(line, @"(?<![\w.])exit\s*\(", "Environment.Exit(");
    }

    /// <summary>
    /// With the call operator converted to Invoke, the object's own calls of it ("(*this)(...)")
    /// call Invoke.
    /// </summary>
    public static void ConvertCallOperatorCalls(ref string line, bool callOperatorIsInvoke)
    {
        if (callOperatorIsInvoke)
        {
            line = ReplaceOutsideLiterals(line, @"\(\s*\*\s*this\s*\)\s*\(|\bthis\s*(?:->|\.)\s*operator\s*\(\s*\)\s*\(", InvokeMethodName + "(");
        }
    }

    /// <summary>
    /// std::move and std::forward pass their value on; std::swap swaps through a tuple.
    /// </summary>
    public static void ConvertMoveAndSwapCalls(ref string line)
    {
        line = ReplaceOutsideLiterals(line, @"\b(?:std(?:::|\.))?(?:move|forward\s*<[^<>]*>)\s*\(\s*([\w.]+)\s*\)", "$1");
        line = Regex.Replace(line, @"^(\s*)(?:std(?:::|\.))?swap\s*\(\s*([\w.\[\]]+)\s*,\s*([\w.\[\]]+)\s*\)\s*;", "$1($2, $3) = ($3, $2);");
    }

    /// <summary>
    /// A statement that ends in ";;" ends in one.
    /// </summary>
    public static void ConvertStatementEnd(ref string line, bool isStatic) => line = Regex.Replace(line, @"\s*;\s*;\s*$", ";");

    /// <summary>
    /// The pattern replaced only in the code between string and character literals.
    /// </summary>
    private static string ReplaceOutsideLiterals(string line, string pattern, string replacement) =>
        ReplaceOutsideLiterals(line, pattern, match => match.Result(replacement));

    private static string ReplaceOutsideLiterals(string line, string pattern, MatchEvaluator evaluator)
    {
        string[] pieces = Regex.Split(line, @"(""(?:[^""\\]|\\.)*""|'(?:[^'\\]|\\.)*')");
        for (int i = 0; i < pieces.Length; i += 2)
        {
            pieces[i] = Regex.Replace(pieces[i], pattern, evaluator);
        }
        return string.Concat(pieces);
    }
}
