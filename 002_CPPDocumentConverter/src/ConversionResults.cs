using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// What a folder conversion left: the converted files beside the originals, and the conversion
/// messages that remain in them.
/// </summary>
internal static class ConversionResults
{
    public static void Compare(string source, string target)
    {
        // Both folders must exist. If either is missing, only a message is shown and no dialog
        // opens.
        if (!Directory.Exists(source) || !Directory.Exists(target))
        {
            MsgBox.Information("The source or the converted files folder could not be found.");
            return;
        }
        var originalFiles = new List<string>();
        // Source files are gathered for every configured C++ extension into one list, while the
        // converted side is searched for the code file extension alone.
        foreach (string extension in Options.CppConversionOptions.FileExtensionArray)
        {
            Utils.GetFilesRecursive(source, "*" + extension, originalFiles);
        }
        // A form shown with ShowDialog is not disposed when it closes, so the using block is what
        // releases it.
        using (var compare = new frmNonSyncCompare(originalFiles, CodeFiles(target)))
        {
            compare.ShowDialog(Common.MainForm);
        }
    }

    public static void ShowMessages(string path)
    {
        if (!Directory.Exists(path))
        {
            MsgBox.Information("The converted files folder could not be found.");
            return;
        }
        bool noMessages;
        // The constructor reports through noMessages whether any message was found. With none, the
        // form is disposed without being shown and only the notice appears.
        using (var messages = new frmRemainingMessages(CodeFiles(path), out noMessages))
        {
            if (noMessages)
            {
                MsgBox.Information("There are no conversion messages remaining in the converted files.");
                return;
            }
            messages.ShowDialog(Common.MainForm);
        }
    }

    /// <summary>
    /// Searches the folder and its subfolders for files with the code file extension.
    /// </summary>
    private static List<string> CodeFiles(string folder)
    {
        var files = new List<string>();
        Utils.GetFilesRecursive(folder, "*" + App.CodeFileExtension, files);
        return files;
    }
}

internal enum CodeSide
{
    Original,
    Converted
}

/// <summary>
/// The languages and colouring of the two sides of a conversion.
/// </summary>
internal static partial class ConversionSettings
{
    public static CodeLanguage SourceLanguage => App.SourceProgrammingLanguage;

    public static CodeLanguage TargetLanguage => App.TargetSyntax;

    /// <summary>
    /// Both sides use CodeStyle.Default, and nothing here changes that.
    /// </summary>
    public static CodeStyle SourceSyntaxOptions => CodeStyle.Default;

    public static CodeStyle TargetSyntaxOptions => CodeStyle.Default;
}

/// <summary>
/// Comment lines of converted code.
/// </summary>
internal static class CodeLineParser
{
    public static string[] SplitLines(string text) => StringUtils.SplitLines(text);

    /// <summary>
    /// Python lines are tested for "#"; every other language is tested for
    /// LineComments.CommentDesignator.
    /// </summary>
    public static bool IsCommentLine(string line, int start, CodeLanguage language, bool skipWhiteSpace, bool matchCase, bool ordinal) =>
        StringUtils.RegionMatches(line, start, language == CodeLanguage.PythonCode ? "#" : LineComments.CommentDesignator, skipWhiteSpace, matchCase, ordinal);
}

internal static partial class Common
{
    public static void DisplayCode(RichTextBox box, string code, CodeLanguage language, CodeStyle style, CodeSide side, string languageName) =>
        SetRichText(box, code, SyntaxColors.KeywordColor, SyntaxColors.CommentColor, style, language);

    public static void ShowWaitCursor() => BeginWaitCursor();

    public static void RestoreCursor() => EndWaitCursor();

    public static string PromptSaveFileName(string title, string filter, string defaultExtension, string initialDirectory, string fileName, Form owner) =>
        ShowSaveFileDialog(title, filter, defaultExtension, initialDirectory, fileName, owner);
}

internal sealed partial class CodeSearcher
{
    public static bool HasSearchText => HasSearchTerm;
}

internal static partial class Utils
{
    public static void ReadFile(string path, out string text) => ReadAllText(path, out text);

    public static void WriteFile(string path, string text, System.Text.Encoding encoding) => WriteAllText(path, text, encoding);
}

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        public static string SourceLanguageName => SourceLanguage;

        public static string TargetLanguageName => TargetLanguage;
    }
}

namespace Options
{
    /// <summary>
    /// The tags that start the note, warning and task comments of converted code.
    /// </summary>
    internal static partial class Instance
    {
        /// <summary>
        /// The default text is the product name in upper case plus " NOTE: ", e.g. "ABC NOTE: " for
        /// a product named "Abc". It is handed to WelvaRex.GetString together with the
        /// "note_message" key.
        /// </summary>
        public static string FirstMessageTag => WelvaRex.GetString("note_message", App.ProductName.ToUpper() + " NOTE: ");

        public static string SecondMessageTag => WelvaRex.GetString("warning_message", App.ProductName.ToUpper() + " WARNING: ");

        public static string ThirdMessageTag => WelvaRex.GetString("task_message", App.ProductName.ToUpper() + " TASK: ");

        /// <summary>
        /// Any category other than Note and Warning gets the third tag, not only a task.
        /// </summary>
        public static string MessageTag(NoteCategory category) =>
            category == NoteCategory.Note ? FirstMessageTag : category == NoteCategory.Warning ? SecondMessageTag : ThirdMessageTag;
    }
}
