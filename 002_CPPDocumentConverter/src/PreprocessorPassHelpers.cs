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
internal static class HeaderFiles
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

    public static bool IsHeaderFile(string file) => Array.Exists(HeaderExtensions, ext => StringUtils.SameText(Path.GetExtension(file), ext));

    /// <summary>
    /// The file's name without its folder; ext is its extension.
    /// </summary>
    public static string Copyright_LorriVik_g2388(string path, out string ext)
    {
        string name = path.Substring(Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/')) + 1);
        ext = Path.GetExtension(name);
        return name;
    }

    public static void SplitBaseAndExtension(string fileName, out string baseName, out string ext)
    {
        string name = Copyright_LorriVik_g2388(fileName, out ext);
        baseName = name.Substring(0, name.Length - ext.Length);
    }

    public static bool IsEmbeddedHeader(string name) => embedded.Contains(name);

    public static void AddEmbeddedHeader(string name) => embedded.Add(name);

    public static void AddOmittedHeader(string name) => omitted.Add(name);

    public static bool IsOmittedHeader(string name) => omitted.Contains(name);

    public static void RecordFileIncludeNotFound(string filePathName) => notFound.Add(filePathName);

    public static bool IsFileIncludeNotFound(string filePathName) => notFound.Contains(filePathName);

    /// <summary>
    /// A header that the conversion skips: one checked or added on the System Headers page.
    /// </summary>
    public static bool IsASystemHeaderBaseName(string baseName) => IncludeProcessing.ShouldSkipInclude(baseName);

    public static bool IsInASystemHeaderFileFolder(string path) => Array.Exists(SystemFolderNames, name => path.IndexOf(name, StringComparison.OrdinalIgnoreCase) > -1);

    public static bool TryToMakeHeaderFileAbsolute(string folder, string filePathName, bool hasExt, string ext, string fileName, out string fullPath)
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

    public static void AddToHeaderFileFoldersSoFarInProject(string folder)
    {
        if (!headerFolders.Contains(folder))
        {
            headerFolders.Add(folder);
        }
    }

    /// <summary>
    /// The header in one of the folders where headers were found so far, or "".
    /// </summary>
    public static string BackupHeaderFileLocationLookup(string fileName)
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

    public static bool IncludeFileIsInOutputProject(string referencingFile, string fullPath) => includedBy.Contains(referencingFile + "|" + fullPath.ToUpper());

    public static void RecordIncludeFileIsInOutputProject(string referencingFile, string fullPathUpper) => includedBy.Add(referencingFile + "|" + fullPathUpper);
}

/// <summary>
/// Comments in C++ lines.
/// </summary>
internal static partial class LineComments
{
    public const string CommentDesignator = CPlusPlusToCSharpConverter.CommentSymbols.DoubleSlash;

    /// <summary>
    /// Takes the "//" comment off the end of the line, outside string and character literals.
    /// </summary>
    public static void SplitOffComment(ref string line, out string comment)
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

    public static string CommentOut(string line) => CommentDesignator + line;

    /// <summary>
    /// Comments out the lines of an "#if 0" block, up to its #else, #elif or #endif.
    /// </summary>
    public static void ConvertZeroIfBlock(List<string> lines, int index)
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
            lines[i] = CommentOut(lines[i]);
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
internal static partial class NoteCollector
{
    private static readonly List<ConversionNote> pending = new List<ConversionNote>();
    private static IReadOnlyDictionary<ConversionNote, NoteInfo> noteTexts => Messages.MessagesList;
    private static readonly int[] counts = new int[3];
    private static int lineCount;

    public static void Reset()
    {
        pending.Clear();
        Array.Clear(counts, 0, counts.Length);
        lineCount = 0;
    }

    /// <summary>
    /// Each hundredth line lets the window handle a click on Cancel.
    /// </summary>
    public static void StartLine()
    {
        if (++lineCount % 100 == 0 && !Common.CommandLineMode)
        {
            Application.DoEvents();
        }
    }

    /// <summary>
    /// A note of the message list is left out when Conversion Message Options turned it off.
    /// </summary>
    public static void AddNote(ConversionNote note)
    {
        if (!noteTexts.ContainsKey(note) || Messages.IsMessageInList(note))
        {
            pending.Add(note);
        }
    }

    public static void WriteNotes(StringBuilder sb)
    {
        foreach (ConversionNote note in pending)
        {
            if (noteTexts.TryGetValue(note, out NoteInfo info))
                WriteNote(sb, info.Category, info.Text);
            else
                WriteNote(sb, NoteCategory.Note, Regex.Replace(note.ToString(), "(?<=[a-z])(?=[A-Z])", " ").ToLower() + ":");
        }
        pending.Clear();
        if (SupportCode.OriginalStatement != null)
            sb.Append((sb.Length > 0 ? "\r\n" : "") + LineComments.CommentDesignator + "ORIGINAL LINE: " + SupportCode.OriginalStatement);
        SupportCode.OriginalStatement = null;
    }

    public static void WriteNote(StringBuilder sb, NoteCategory category, string text)
    {
        counts[(int)category]++;
        if (sb.Length > 0)
        {
            sb.Append("\r\n");
        }
        sb.Append(LineComments.CommentDesignator + " " + Options.Instance.MessageTag(category) + text);
    }

    public static void _g2589(out int notes, out int warnings, out int tasks)
    {
        notes = counts[(int)NoteCategory.Note];
        warnings = counts[(int)NoteCategory.Warning];
        tasks = counts[(int)NoteCategory.Task];
    }

    public static string Summary => counts[0] + " notes, " + counts[1] + " warnings, " + counts[2] + " tasks";
}

/// <summary>
/// The folders of the file being converted: its own, the source folder, and the last folder
/// where the user found a header.
/// </summary>
internal static class ConversionContext
{
    public static string CurrentDirectory = "";
    public static string SourceFolder = "";

    public static string LastHeaderFolder
    {
        get => CommandLineOptions.LastHeaderFileDir;
        set => CommandLineOptions.LastHeaderFileDir = value;
    }
}

/// <summary>
/// Clears what one folder conversion learned before the next.
/// </summary>
internal static partial class LineState
{
    public static void Reset()
    {
        HeaderFiles.Reset();
        NoteCollector.Reset();
        StandardOutputIntoTerminal.ResetSkipWhiteSpace();
        ConversionState.EnumNames.Clear();
        ConversionState.Variables.Clear();
    }
}

/// <summary>
/// The #define values met so far in a file, by the #if depth they stand at, and their use in
/// #include lines.
/// </summary>
public sealed partial class MacroDefinitions
{
    private readonly List<(string Name, string Value, int Depth)> defines = new List<(string, string, int)>();

    /// <summary>
    /// Puts in the defined names whose value is a whole file name, quoted or in angle brackets.
    /// </summary>
    public void SubstituteFileNames(ref string line, object scope, out bool changed) => changed = Substitute(ref line, true);

    /// <summary>
    /// Puts in the values of the other defined names.
    /// </summary>
    public void ReplaceWithSubstitutions(ref string line, object scope, out bool changed) => changed = Substitute(ref line, false);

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
    public void DecrementBracketingDepthOnMultiPath(int depth) => defines.RemoveAll(define => define.Depth > depth);

    /// <summary>
    /// What the ended branch at this depth defined does not hold in the next branch.
    /// </summary>
    public void InitSettingsAtBeginningOfBracketingDepth(int depth) => defines.RemoveAll(define => define.Depth == depth && depth > 0);

    public void AddDefine(string name, string value, bool processOnly, int depth, bool hasValue, bool isMultiline)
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
internal static partial class SpecialCaseLines
{
    public static void HandleSpecialCaseLineTests(string line, List<string> lines, int index, out bool handled) =>
        handled = StringUtils.RegionMatches(line, 0, "#pragma", true, true, true);

    public static void HandleSpecialCaseDirectives(string line, List<string> lines, int index, out bool handled) =>
        handled = StringUtils.RegionMatches(line, 0, "#line", true, true, true);
}

/// <summary>
/// The custom string replacements of the options that apply before the conversion.
/// </summary>
internal static partial class StringReplacements
{
    public static void ApplyReplacements(ref string text)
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

public static partial class Macros
{
    private static readonly string[] CliIndicators = { "gcnew ", "ref class ", "ref struct ", "value class ", "value struct ", "interface class ", "#using " };

    /// <summary>
    /// True when the code is C++/CLI; the line that shows it is returned.
    /// </summary>
    public static bool IsCppCli(string code, out string indicatorLine)
    {
        foreach (string line in StringUtils.SplitLines(code))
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
    public static void PrepareLines(List<string> lines)
    {
        if (lines.Count > 0)
        {
            lines[0] = lines[0].TrimStart('\uFEFF');
        }
    }

    /// <summary>
    /// A directive continued with '\' is joined to its next line, which is read next.
    /// </summary>
    public static bool HandleMacroLine(string line, List<string> lines, int index, ref bool lastLineWasMultilineMacro)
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
    public static bool IsFunctionLikeMacro(string defineLine, string defineName, MacroDefinitions defines, bool processOnly, int depth, bool isDefine) =>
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
    internal static partial class Preprocessing
    {
        public static string[] FileExtensions => CppConversionOptions.FileExtensionArray;

        public static bool PromptForHeaderFiles => CppConversionOptions.PromptForHeaderFiles;

        public static bool IncludeOriginalFileNotes => CppConversionOptions.IncludeOriginalFileNotes;

        public static bool EmbedAllHeaderFiles => CppConversionOptions.EmbedAllHeaderFiles;

        public static bool EmbedAllNonAngleBracketHeaderFiles => CppConversionOptions.EmbedAllNonAngleBracketHeaderFiles;
    }

    internal static partial class _g233
    {
        public static bool CopyOtherFiles => WelvaRex.GetBool("copy_non_code_files_in_folder_conversion", false);
    }
}
