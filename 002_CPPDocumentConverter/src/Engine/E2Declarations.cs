using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The statement and declaration rewrites that the line pass (_g3930) calls.
/// </summary>
internal static partial class _g475
{
    /// <summary>
    /// The method that a call through a function object becomes.
    /// </summary>
    public const string _g480 = "Invoke";

    private static readonly Regex accessModifier = new Regex(@"^\s*(public|private|protected|internal)\b");

    /// <summary>
    /// Gives a statement without an access modifier the given one, or public (for a struct or a
    /// global) or private.
    /// </summary>
    public static void _g493(ref string line, string modifier, bool isPublic, bool isGlobal)
    {
        if (accessModifier.IsMatch(line))
        {
            return;
        }
        if (modifier.Length == 0)
        {
            modifier = isPublic || isGlobal ? Keywords.Public : Keywords.Private;
        }
        line = StringUtils._g3023(line) + modifier + " " + line.Trim();
    }

    /// <summary>
    /// Removes the namespace or class qualifier ("Name::") from the names in the line.
    /// </summary>
    public static void _g510(ref string line, string qualifier)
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
    public static void _g499(ref string line)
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
    public static void _g500(ref string line) => line = ReplaceOutsideLiterals(line, @"->", ".");

    /// <summary>
    /// "new T;" becomes "new T();": C# construction always has an argument list.
    /// </summary>
    public static void Copyright_LorriVik_g511(ref string line) =>
        line = ReplaceOutsideLiterals(line, @"\bnew\s+([A-Za-z_][\w:.]*(?:\s*<[^;()]*>)?)(?=\s*[;,)])", "new $1()");

    /// <summary>
    /// Scope resolution ("::") becomes "."; the alternative operator tokens become their symbols.
    /// </summary>
    public static void _g509(ref string line)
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
    public static void _g512(ref string line)
    {
        line = ReplaceOutsideLiterals(line, @"\b(NULL|nullptr)\b", "null");
        line = ReplaceOutsideLiterals(line, @"\b(\d+|0[xX][0-9a-fA-F]+)(?:[uU](?:ll|LL|l|L)|(?:ll|LL|l|L)[uU])\b", "$1UL");
        line = ReplaceOutsideLiterals(line, @"\b(\d+|0[xX][0-9a-fA-F]+)(?:ll|LL|l)\b", "$1L");
    }

    /// <summary>
    /// A pure virtual declaration ("... = 0;") loses its pure specifier.
    /// </summary>
    public static void _g552(ref string line) => line = Regex.Replace(line, @"\)(\s*const)?\s*=\s*0\s*;", ")$1;");

    /// <summary>
    /// Storage specifiers that C# has no use for are removed.
    /// </summary>
    public static void _g579(ref string line, bool insideMethod) =>
        line = ReplaceOutsideLiterals(line, @"\b(register|inline|__inline|__forceinline|mutable|thread_local)\s+", "");

    /// <summary>
    /// The marker lines around an included file's code: the file is pushed at its start and popped
    /// at its end, and neither marker is converted.
    /// </summary>
    public static void _g569(string line, Stack<string> includeOrigins, out bool skipLine)
    {
        string trimmed = line.Trim();
        skipLine = true;
        if (trimmed.StartsWith(_g127._g128 + "Dorbevo Original File Option Start:"))
        {
            includeOrigins.Push(trimmed.Substring(trimmed.IndexOf(':') + 1));
        }
        else if (trimmed.StartsWith(_g127._g128 + "Dorbevo Original File Option End"))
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
    public static void Copyright_LorriVik_g566(ref string line, List<string> lines, int index, string currentNamespace, out bool keepGoing)
    {
        Match match = Regex.Match(line, @"^(\s*)using\s+namespace\s+([\w:]+)\s*;(.*)$");
        keepGoing = !match.Success;
        if (match.Success)
        {
            line = match.Groups[1].Value + "using " + match.Groups[2].Value.Replace("::", ".") + ";" + match.Groups[3].Value;
        }
    }

    /// <summary>
    /// The pattern replaced only in the code between string and character literals.
    /// </summary>
    private static string ReplaceOutsideLiterals(string line, string pattern, string replacement)
    {
        string[] pieces = Regex.Split(line, @"(""(?:[^""\\]|\\.)*""|'(?:[^'\\]|\\.)*')");
        for (int i = 0; i < pieces.Length; i += 2)
        {
            pieces[i] = Regex.Replace(pieces[i], pattern, replacement);
        }
        return string.Concat(pieces);
    }
}
