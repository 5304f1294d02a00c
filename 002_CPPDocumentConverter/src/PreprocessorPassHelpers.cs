using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The header files of a folder conversion: which are headers, which were embedded, omitted or
/// not found, and where headers were found so far.
/// </summary>
internal static class Copyright_LorriVik_g2356
{
    private static readonly string[] HeaderExtensions = { ".h", ".hh", ".hpp", ".hxx", ".h++", ".inl", ".inc" };
    private static readonly string[] SystemFolderNames = { "Windows Kits", "Microsoft Visual Studio", "/usr/include", "/usr/local/include" };
    private static readonly HashSet<string> embedded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    private static readonly HashSet<string> omitted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    private static readonly HashSet<string> notFound = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    private static readonly HashSet<string> includedBy = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    private static readonly List<string> headerFolders = new List<string>();

    public static void Reset()
    {
        embedded.Clear();
        omitted.Clear();
        notFound.Clear();
        includedBy.Clear();
        headerFolders.Clear();
    }

    public static bool _g2380(string file) => Array.Exists(HeaderExtensions, ext => StringUtils._g3030(Path.GetExtension(file), ext));

    /// <summary>
    /// The file's name without its folder; ext is its extension.
    /// </summary>
    public static string Copyright_LorriVik_g2388(string path, out string ext)
    {
        string name = path.Substring(Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/')) + 1);
        ext = Path.GetExtension(name);
        return name;
    }


    public static void Copyright_LorriVik_g2381(string fileName, out string baseName, out string ext)
    {
        string name = Copyright_LorriVik_g2388(fileName, out ext);
        baseName = name.Substring(0, name.Length - ext.Length);
    }

    public static bool _g2377(string name) => embedded.Contains(name);

    public static void Copyright_LorriVik_g2376(string name) => embedded.Add(name);

    public static void _g2378(string name) => omitted.Add(name);

    public static bool _g2379(string name) => omitted.Contains(name);

    public static void _g2372(string filePathName) => notFound.Add(filePathName);

    public static bool _g2373(string filePathName) => notFound.Contains(filePathName);

    /// <summary>
    /// A header that the conversion skips: one checked or added on the System Headers page.
    /// </summary>
    public static bool _g2383(string baseName) => IncludeProcessing.ShouldSkipInclude(baseName);

    public static bool Copyright_LorriVik_g2386(string path) => Array.Exists(SystemFolderNames, name => path.IndexOf(name, StringComparison.OrdinalIgnoreCase) > -1);

    public static bool _g2382(string folder, string filePathName, bool hasExt, string ext, string fileName, out string fullPath)
    {
        fullPath = "";
        if (string.IsNullOrEmpty(folder))
        {
            return false;
        }
        string path = Path.Combine(folder, filePathName.Replace('\\', Path.DirectorySeparatorChar));
        if (File.Exists(path))
        {
            fullPath = Path.GetFullPath(path);
            return true;
        }
        return false;
    }

    public static void _g2374(string folder)
    {
        if (!headerFolders.Contains(folder))
        {
            headerFolders.Add(folder);
        }
    }

    /// <summary>
    /// The header in one of the folders where headers were found so far, or "".
    /// </summary>
    public static string _g2375(string fileName)
    {
        foreach (string folder in headerFolders)
        {
            if (File.Exists(Path.Combine(folder, fileName)))
            {
                return Path.Combine(folder, fileName);
            }
        }
        return "";
    }

    public static bool Copyright_LorriVik_g2371(string referencingFile, string fullPath) => includedBy.Contains(referencingFile + "|" + fullPath.ToUpper());

    public static void _g2370(string referencingFile, string fullPathUpper) => includedBy.Add(referencingFile + "|" + fullPathUpper);
}

/// <summary>
/// Comments in C++ lines.
/// </summary>
internal static partial class _g127
{
    public const string _g128 = CPlusPlusToCSharpConverter.CommentSymbols.DoubleSlash;

    /// <summary>
    /// Takes the "//" comment off the end of the line, outside string and character literals.
    /// </summary>
    public static void Copyright_LorriVik_g136(ref string line, out string comment)
    {
        comment = "";
        char quote = '\0';
        for (int i = 0; i < line.Length - 1; i++)
        {
            if (StringUtils.InLiteral(line, ref i, ref quote))
            {
                continue;
            }
            if (line[i] == '/' && line[i + 1] == '/')
            {
                comment = line.Substring(i + 2);
                line = line.Substring(0, i).TrimEnd();
                return;
            }
        }
    }

    public static string _g138(string line) => _g128 + line;

    /// <summary>
    /// Comments out the lines of an "#if 0" block, up to its #else, #elif or #endif.
    /// </summary>
    public static void _g140(List<string> lines, int index)
    {
        int depth = 0;
        for (int i = index + 1; i < lines.Count; i++)
        {
            string line = lines[i].Trim();
            if (depth == 0 && (line.StartsWith("#else") || line.StartsWith("#elif") || line.StartsWith("#endif")))
            {
                return;
            }
            if (line.StartsWith("#if"))
            {
                depth++;
            }
            else if (line.StartsWith("#endif"))
            {
                depth--;
            }
            lines[i] = _g138(lines[i]);
        }
    }
}

public enum NoteCategory
{
    Note,
    Warning,
    Task,
    ToDo = Task
}

/// <summary>
/// The conversion notes: added for the line being converted, written into the output as comments,
/// and counted for the history and the command-line summary.
/// </summary>
internal static partial class _g2578
{
    private static readonly List<ConversionNote> pending = new List<ConversionNote>();
    private static IReadOnlyDictionary<ConversionNote, NoteInfo> noteTexts => Messages.MessagesList;
    private static readonly int[] counts = new int[3];
    private static int lineCount;

    public static void _g2592()
    {
        pending.Clear();
        Array.Clear(counts, 0, counts.Length);
        lineCount = 0;
    }

    /// <summary>
    /// Each hundredth line lets the window handle a click on Cancel.
    /// </summary>
    public static void _g2593()
    {
        if (++lineCount % 100 == 0 && !Common.CommandLineMode)
        {
            Application.DoEvents();
        }
    }

    /// <summary>
    /// A note of the message list is left out when Conversion Message Options turned it off.
    /// </summary>
    public static void Copyright_LorriVik_g2601(ConversionNote note)
    {
        if (!noteTexts.ContainsKey(note) || Messages.IsMessageInList(note))
        {
            pending.Add(note);
        }
    }

    public static void _g2594(StringBuilder sb)
    {
        foreach (ConversionNote note in pending)
        {
            if (noteTexts.TryGetValue(note, out NoteInfo info))
                _g2602(sb, info.Category, info.Text);
            else
                _g2602(sb, NoteCategory.Note, Regex.Replace(note.ToString(), "(?<=[a-z])(?=[A-Z])", " ").ToLower() + ":");
        }
        pending.Clear();
        if (SupportCode.OriginalStatement != null)
            sb.Append((sb.Length > 0 ? "\r\n" : "") + _g127._g128 + "ORIGINAL LINE: " + SupportCode.OriginalStatement);
        SupportCode.OriginalStatement = null;
    }

    public static void _g2602(StringBuilder sb, NoteCategory category, string text)
    {
        counts[(int)category]++;
        if (sb.Length > 0)
        {
            sb.Append("\r\n");
        }
        sb.Append(_g127._g128 + " " + Options.Instance.MessageTag(category) + text);
    }

    public static void _g2589(out int notes, out int warnings, out int tasks)
    {
        notes = counts[(int)NoteCategory.Note];
        warnings = counts[(int)NoteCategory.Warning];
        tasks = counts[(int)NoteCategory.Task];
    }

    public static string _g2609 => counts[0] + " notes, " + counts[1] + " warnings, " + counts[2] + " tasks";
}

/// <summary>
/// The folders of the file being converted: its own, the source folder, and the last folder
/// where the user found a header.
/// </summary>
internal static class _g855
{
    public static string _g859 = "";
    public static string _g857 = "";

    public static string Copyright_LorriVik_g861
    {
        get => CommandLineOptions.LastHeaderFileDir;
        set => CommandLineOptions.LastHeaderFileDir = value;
    }
}

/// <summary>
/// Clears what one folder conversion learned before the next.
/// </summary>
internal static partial class _g198
{
    public static void _g80()
    {
        Copyright_LorriVik_g2356.Reset();
        _g2578._g2592();
        StandardOutputIntoTerminal.ResetSkipWhiteSpace();
        ConversionState.EnumNames.Clear();
        ConversionState.Variables.Clear();
    }
}

/// <summary>
/// The #define values met so far in a file, by the #if depth they stand at, and their use in
/// #include lines.
/// </summary>
public sealed partial class Copyright_LorriVik_g2846
{
    private readonly List<(string Name, string Value, int Depth)> defines = new List<(string, string, int)>();

    /// <summary>
    /// Puts in the defined names whose value is a whole file name, quoted or in angle brackets.
    /// </summary>
    public void Copyright_LorriVik_g2866(ref string line, object scope, out bool changed) => changed = Substitute(ref line, true);

    /// <summary>
    /// Puts in the values of the other defined names.
    /// </summary>
    public void _g2867(ref string line, object scope, out bool changed) => changed = Substitute(ref line, false);

    private bool Substitute(ref string line, bool fileNames)
    {
        string before = line;
        for (int i = defines.Count - 1; i >= 0; i--)
        {
            string value = defines[i].Value;
            if (fileNames == (value.StartsWith("\"") || value.StartsWith("<")))
            {
                line = StringUtils.Replace(line, defines[i].Name, value, true, true, true);
            }
        }
        return line != before;
    }

    /// <summary>
    /// At a branch of the #if at this depth, what nested #if blocks defined no longer holds.
    /// </summary>
    public void _g2862(int depth) => defines.RemoveAll(define => define.Depth > depth);

    /// <summary>
    /// What the ended branch at this depth defined does not hold in the next branch.
    /// </summary>
    public void _g2863(int depth) => defines.RemoveAll(define => define.Depth == depth && depth > 0);

    public void _g2864(string name, string value, bool processOnly, int depth, bool hasValue, bool isMultiline)
    {
        defines.RemoveAll(define => define.Name == name);
        if (hasValue && !isMultiline)
        {
            defines.Add((name, value, depth));
        }
    }
}

/// <summary>
/// Directive lines that have no C# counterpart.
/// </summary>
internal static partial class _g2814
{
    public static void Copyright_LorriVik_g2816(string line, List<string> lines, int index, out bool handled) =>
        handled = StringUtils.Copyright_LorriVik_g3031(line, 0, "#pragma", true, true, true);

    public static void _g2817(string line, List<string> lines, int index, out bool handled) =>
        handled = StringUtils.Copyright_LorriVik_g3031(line, 0, "#line", true, true, true);
}

/// <summary>
/// The custom string replacements of the options that apply before the conversion.
/// </summary>
internal static partial class _g2993
{
    public static void Copyright_LorriVik_g2996(ref string text)
    {
        foreach (StringReplacement replacement in WelvaRex.StringReplacements)
        {
            if (!replacement.Active || replacement.PostConversion || replacement.Find.Length == 0)
            {
                continue;
            }
            text = replacement.UseRegEx
                ? Regex.Replace(text, replacement.Find, replacement.Replace, replacement.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase)
                : StringUtils.Replace(text, replacement.Find, replacement.Replace, replacement.MatchCase, replacement.MatchWholeWord, true);
        }
    }
}

public static partial class _g389
{
    private static readonly string[] CliIndicators = { "gcnew ", "ref class ", "ref struct ", "value class ", "value struct ", "interface class ", "#using " };

    /// <summary>
    /// True when the code is C++/CLI; the line that shows it is returned.
    /// </summary>
    public static bool _g429(string code, out string indicatorLine)
    {
        foreach (string line in StringUtils._g3027(code))
        {
            string trimmed = line.Trim();
            if (!trimmed.StartsWith("//") && Array.Exists(CliIndicators, indicator => trimmed.IndexOf(indicator, StringComparison.Ordinal) > -1))
            {
                indicatorLine = trimmed;
                return true;
            }
        }
        indicatorLine = "";
        return false;
    }

    /// <summary>
    /// Drops the byte order mark from the first line.
    /// </summary>
    public static void Copyright_LorriVik_g431(List<string> lines)
    {
        if (lines.Count > 0)
        {
            lines[0] = lines[0].TrimStart('\uFEFF');
        }
    }

    /// <summary>
    /// A directive continued with '\' is joined to its next line, which is read next.
    /// </summary>
    public static bool _g474(string line, List<string> lines, int index, ref bool lastLineWasMultilineMacro)
    {
        string trimmed = line.TrimEnd();
        if (!trimmed.EndsWith("\\") || index + 1 >= lines.Count)
        {
            return false;
        }
        lines[index + 1] = trimmed.TrimEnd('\\').TrimEnd() + " " + lines[index + 1].Trim();
        lastLineWasMultilineMacro = true;
        return true;
    }

    /// <summary>
    /// A function-like macro is not a plain value.
    /// </summary>
    public static bool _g437(string defineLine, string defineName, Copyright_LorriVik_g2846 defines, bool processOnly, int depth, bool isDefine) =>
        defineLine.Length > defineName.Length && defineLine[defineName.Length] == '(';

    /// <summary>
    /// The C++ module interface units ("export module NAME;"), by module name.
    /// </summary>
    public static void _g472(Dictionary<string, string> convertedSources, out Dictionary<string, string> modules)
    {
        modules = new Dictionary<string, string>();
        foreach (string code in convertedSources.Values)
        {
            Match match = Regex.Match(code, @"^\s*export\s+module\s+([\w.:]+)\s*;", RegexOptions.Multiline);
            if (match.Success && !modules.ContainsKey(match.Groups[1].Value))
            {
                modules.Add(match.Groups[1].Value, code);
            }
        }
    }
}

namespace Options
{
    /// <summary>
    /// The C++ input options under the names that the folder conversion calls.
    /// </summary>
    internal static partial class _g807
    {
        public static string[] _g839 => CppConversionOptions.FileExtensionArray;

        public static bool Copyright_LorriVik_g831 => CppConversionOptions.PromptForHeaderFiles;

        public static bool _g823 => CppConversionOptions.IncludeOriginalFileNotes;

        public static bool _g833 => CppConversionOptions.EmbedAllHeaderFiles;

        public static bool _g835 => CppConversionOptions.EmbedAllNonAngleBracketHeaderFiles;
    }

    internal static partial class _g233
    {
        public static bool Copyright_LorriVik_g246 => WelvaRex.GetBool("copy_non_code_files_in_folder_conversion", false);
    }
}
