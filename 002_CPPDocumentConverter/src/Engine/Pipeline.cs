// The steps of the second pass (ConversionLogic) and of the snippet conversion around the line
// pass LineConverter (TypeConverter): the types of the code registered first, the lines made ready,
// and what is written beside the converted files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

internal static partial class LineConverter
{
    public static string FindTypes(string code, bool isNested, bool updateIndent, bool insideMethod, bool applyDefaultAccess, string fileName,
        HashSet<string> partialClasses, NamespaceNeededTypes lineFilter, MacroDefinitions macroScope) =>
        ConvertCPlusCode(code, isNested, updateIndent, insideMethod, applyDefaultAccess, fileName, partialClasses, lineFilter, macroScope);

    // The helper classes that follow the code pass the final pass as one line joined by lone '\r's (HelperClasses.JoinLines):
    // they are given the "\r\n" of the rest of the output, which a rich text box under Mono and a file show as line breaks.
    public static string AddNamespaceImports(string code, HashSet<string> partialClasses, string fileName, bool ignoreLineLimit) =>
        Regex.Replace(ConvertCPlusCodeFinalPass(code, partialClasses, fileName, ignoreLineLimit), "\r(?!\n)", "\r\n");
}

namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// The lines of a file that a condition filters out; none are, so each line is converted.
    /// </summary>
    internal sealed class NamespaceNeededTypes : HashSet<string>
    {
        public bool HandleLine(ref string line, List<string> pendingLines, bool insideCondition, out bool keep)
        {
            keep = true;
            return false;
        }
    }

    /// <summary>
    /// What one folder conversion learned of the types, forgotten before and after it.
    /// </summary>
    internal static class CacheManager
    {
        public static void FindIncludedSymbols()
        {
            TypeRegistry.Instance = new TypeRegistry();
            ClassAndNamespace.Current = new ClassAndNamespace();
            OutputState.Globals.Clear();
        }

        public static void ClearCache(string outputDirectory) => FindIncludedSymbols();
    }

    internal static class MathTracker
    {
        public static void ResetNecessaryIMath() => ConversionGlobals.NecessaryMath.Clear();
    }

    internal static partial class Preprocessor
    {
        /// <summary>
        /// The directives that the first pass left: "#pragma once" goes; the others stay for the
        /// line pass.
        /// </summary>
        public static string ProcessPreprocessorDirectives(List<string> lines, bool isSnippet, bool isNested, string fileName, string sourceDirectory,
            ref bool needsISplittableArray, NamespaceNeededTypes namespaceNeededTypes, IncludedNamespaceTypeNameList namespaceTypeNameList) =>
            string.Join("\r\n", lines.Where(line => !Regex.IsMatch(line, @"^\s*#\s*pragma\s+once\b")));

        /// <summary>
        /// Line breaks as "\r\n", tabs as indentation, no white space at line ends, and each
        /// brace of a block on a line of its own, as the line pass reads blocks.
        /// </summary>
        public static string NormalizeText(string code, string fileName)
        {
            var lines = new List<string>();
            bool insideComment = false;
            foreach (string line in StringUtils.SplitLines(code))
            {
                string text = line.Replace("\t", Indentation.Indent).TrimEnd();
                if (insideComment || text.TrimStart().StartsWith("/*"))
                {
                    // A /* */ comment on lines of its own is written as // lines, which the line pass reads.
                    string indent = StringUtils.GetIndent(text);
                    string comment = text.Trim();
                    if (!insideComment)
                    {
                        comment = comment.Substring(2);
                    }
                    int end = comment.IndexOf("*/", StringComparison.Ordinal);
                    insideComment = end == -1;
                    string rest = end == -1 ? "" : comment.Substring(end + 2).Trim();
                    comment = (end == -1 ? comment : comment.Substring(0, end)).TrimEnd();
                    lines.Add(indent + "//" + (comment.Length > 0 && !comment.StartsWith(" ") ? " " : "") + comment);
                    if (rest.Length > 0)
                    {
                        SplitBraces(indent + rest, lines);
                    }
                    continue;
                }
                SplitBraces(Regex.Replace(text, @"^(.*?\S.*?)\s*/\*((?:(?!\*/).)*)\*/$", match =>
                    match.Groups[1].Value.Count(c => c == '"') % 2 == 0 && !match.Groups[1].Value.Contains("//") ? match.Groups[1].Value + " //" + match.Groups[2].Value.TrimEnd() : match.Value), lines);
            }
            return string.Join("\r\n", lines);
        }

        private static void SplitBraces(string line, List<string> lines)
        {
            string indent = StringUtils.GetIndent(line);
            string trimmed = line.Trim();
            int brace = BlockBrace(trimmed);
            if (trimmed.StartsWith("#") || trimmed.StartsWith("//") || trimmed.Length < 2 || brace == -1)
            {
                lines.Add(line);
                return;
            }
            string before = trimmed.Substring(0, brace).TrimEnd();
            string after = trimmed.Substring(brace + 1).Trim();
            if (trimmed[brace] == '}')
            {
                if (before.Length > 0)
                {
                    SplitBraces(indent + before, lines);
                    indent = indent.Length < Indentation.Indent.Length ? "" : indent.Substring(Indentation.Indent.Length);
                }
                string closing = after == ";" || Regex.IsMatch(after, @"^(while\b|\w+\s*;)") ? "}" + (after.StartsWith("while") ? " " : "") + after : "}";
                lines.Add(indent + closing);
                if (closing == "}" && after.Length > 0)
                {
                    SplitBraces(indent + after, lines);
                }
                return;
            }
            if (before.Length > 0)
            {
                lines.Add(indent + before);
            }
            lines.Add(indent + "{");
            if (after.Length > 0)
            {
                SplitBraces(indent + (after.StartsWith("}") ? "" : Indentation.Indent) + after, lines);
            }
        }

        /// <summary>
        /// The first brace of the line that opens or closes a block (not one of an initializer
        /// list, a lambda or a literal), when the line holds more than that brace; -1 if none.
        /// </summary>
        private static int BlockBrace(string trimmed)
        {
            char quote = '\0';
            int depth = 0;
            for (int i = 0; i < trimmed.Length; i++)
            {
                if (StringUtils.InLiteral(trimmed, ref i, ref quote)) continue;
                char c = trimmed[i];
                if (c == '(' || c == '[') depth++;
                else if (c == ')' || c == ']') depth--;
                else if ((c == '{' || c == '}') && depth == 0)
                {
                    string before = trimmed.Substring(0, i).TrimEnd();
                    if (c == '{' && (before.EndsWith("=") || before.EndsWith(",") || before.EndsWith("return") || Regex.IsMatch(before, @"\]\s*(\(.*\))?\s*(mutable)?$")))
                    {
                        return -1;
                    }
                    if (c == '{' && trimmed.IndexOf('}', i) > -1 && before.Length > 0 && Regex.IsMatch(before, @"\w\s*$") && !Regex.IsMatch(before, @"^(class|struct|union|enum|namespace|else|do|try)\b|\)(\s*(const|override|final|noexcept|volatile))+$"))
                    {
                        return -1;
                    }
                    return trimmed.Length > 1 ? i : -1;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// The types of the code, registered before the line pass so that it knows them: classes
    /// and their template parameter counts, then the virtual methods of each class.
    /// </summary>
    internal static class NamespaceMapper
    {
        private static readonly Regex TypeHeader = new Regex(@"^\s*(?:template\s*<(?<params>[^>]*)>\s*)?(?:class|struct)\s+(?<name>\w+)\s*(?::(?<bases>[^{;]*))?(?:\{|$)", RegexOptions.Multiline);

        public static void ProcessTypeNameReplacements(string code, ResolutionStage category, bool isSnippet, bool needsISplittableArray, string fileName)
        {
            if (category != ResolutionStage.TypesAndStaticMembers && category != ResolutionStage.BaseClassMembers)
            {
                return;
            }
            foreach (Match header in TypeHeader.Matches(code))
            {
                int templateCount = header.Groups["params"].Success ? StringUtils.SplitAtTopLevel(header.Groups["params"].Value, ',', true).Length : 0;
                if (category == ResolutionStage.TypesAndStaticMembers)
                {
                    TypeRegistry.Instance.Register(header.Groups["name"].Value, templateCount);
                    continue;
                }
                TypeInfo info = TypeRegistry.Instance.FindType(header.Groups["name"].Value, templateCount);
                int open = code.IndexOf('{', header.Index);
                int close = open == -1 ? -1 : MatchingBrace(code, open);
                if (info == null || close == -1)
                {
                    continue;
                }
                string body = code.Substring(open, close - open);
                foreach (Match method in Regex.Matches(body, @"\bvirtual\b[^;{(]*?(\w+)\s*\("))
                {
                    info.VirtualMethods.Add(method.Groups[1].Value);
                }
                info.HasDestructor = Regex.IsMatch(body, @"~\s*" + Regex.Escape(info.Name) + @"\s*\(");
                info.IsPureAbstract = Regex.IsMatch(body, @"=\s*0\s*;") && body.IndexOf('{', 1) == -1 && Regex.Matches(body, ";").Count == Regex.Matches(body, @"\)[^;]*=\s*0\s*;").Count;
            }
        }

        private static int MatchingBrace(string code, int open)
        {
            int depth = 0;
            for (int i = open; i < code.Length; i++)
            {
                if (code[i] == '{') depth++;
                else if (code[i] == '}' && --depth == 0) return i;
            }
            return -1;
        }
    }

    /// <summary>
    /// The global members: what the line pass wrote into the class that holds them.
    /// </summary>
    internal static class ConversionGlobals
    {
        public static readonly HashSet<string> NecessaryMath = new HashSet<string>();

        public static bool ConvertedMembers => OutputState.Globals.Length > 0;

        public static IEnumerable<string> MemberOrder => new[] { "Globals" };

        public static string GetConvertedImplementations() => string.Join("\r\n\r\n", NecessaryMath);

        public static void SetConvertedImplementationsAdded() => NecessaryMath.Clear();

        public static string GetConvertedMember(string key, bool isSnippet) => OutputState.Globals.ToString().TrimStart('\r', '\n');

        public static StringBuilder GetCorrectedGlobalsFileHeader(string globalsText) =>
            new StringBuilder("public static class Globals\r\n{\r\n" + globalsText + "\r\n}\r\n");
    }

    internal static class PreprocessorCondition
    {
        /// <summary>
        /// The #define constants kept for a DefineConstants file: the line pass writes them where
        /// they stand, so none are left over.
        /// </summary>
        public static string ConstantsForDefineFile => "";
    }

    /// <summary>
    /// Namespaces written as classes; the line pass writes C# namespaces, so there are none.
    /// </summary>
    internal static class FilteredNamespaceToClassName
    {
        private static readonly Dictionary<string, string> waiting = new Dictionary<string, string>();

        public static IEnumerable<string> Keys => waiting.Keys.ToList();

        public static void FillInWaitingReplacements(ref string code, string filteredNamespace, string baseIndent) => code += waiting[filteredNamespace];

        public static void Clear() => waiting.Clear();
    }
}
