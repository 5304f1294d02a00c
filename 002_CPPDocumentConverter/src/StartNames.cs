using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The find dialog's call back into the pane it searches.
/// </summary>
internal interface IFindMethods
{
    /// <summary>
    /// Called by the find dialog with its current text and options, to find the next match in the
    /// pane being searched.
    /// </summary>
    void FindNextMatch(string text, bool matchCase, bool matchWholeWord);
}

internal sealed partial class CodeSearcher : IFindMethods
{
    /// <summary>
    /// True only while there is a search term to repeat.
    /// </summary>
    public static bool HasFindText => HasSearchTerm;

    public void Find(CodePaneKind pane) => ShowFindDialog(pane);

    public void FindAgain() => FindNext();

    public void FindNextMatch(string text, bool matchCase, bool matchWholeWord) => Find(text, matchCase, matchWholeWord);
}

internal sealed partial class ListViewColumnSorter
{
    /// <summary>
    /// The inverse of IsDescending.
    /// </summary>
    public bool Ascending => !IsDescending;

    /// <summary>
    /// A toggling sort (a column click) starts a new column ascending and turns the same column
    /// round; otherwise the column is sorted in the given direction.
    /// </summary>
    public void Sort(int column, bool ascending, bool toggle) => SortByColumn(column, !ascending && !toggle, toggle);
}

internal static partial class FontSettings
{
    public static Font Choose(Font currentFont, Form owner) => ChooseFont(currentFont, owner);
}

internal static partial class WindowSettings
{
    public static void Save(Form form, FormWindowState stateBeforeMinimized, int left, int top, int width, int height) =>
        SaveMainWindow(form, stateBeforeMinimized, left, top, width, height);

    public static void Restore(Form form) => RestoreMainWindow(form);
}

public static partial class RecentItemSearch
{
    public static string OptionsFolder { get => LastOptionsFolder; set => LastOptionsFolder = value; }
    public static string SourceFolder { get => LastSourceFolder; set => LastSourceFolder = value; }
    public static string ProjectFolder { get => LastSourceProjectFolder; set => LastSourceProjectFolder = value; }
    public static string TargetFolder { get => LastTargetFolder; set => LastTargetFolder = value; }
    public static int HistorySortColumn { get => PreferredHistorySortColumn; set => PreferredHistorySortColumn = value; }
    /// <summary>
    /// The store keeps a descending flag, so this property inverts both ways. Setting true stores
    /// false.
    /// </summary>
    public static bool HistorySortAscending { get => !PreferHistorySortDescending; set => PreferHistorySortDescending = !value; }
}

public static partial class DorbevoUser
{
    /// <summary>
    /// The stored name of the terms flag. Renaming it makes an earlier acceptance unreadable, and
    /// the flag defaults to false.
    /// </summary>
    private const string TermsAcceptedName = "terms_accepted";

    public static string GetString(string name, string defaultValue) => GetValue(name, defaultValue);
    public static void SetString(string name, string value) => SetValue(name, value);
    public static bool GetBool(string name, bool defaultValue) => GetValue(name, defaultValue);
    public static void SetBool(string name, bool value) => SetValue(name, value);
    public static int GetInt(string name, int defaultValue) => GetValue(name, defaultValue);
    /// <summary>
    /// The same read as GetInt, under a second name.
    /// </summary>
    public static int GetInt32(string name, int defaultValue) => GetValue(name, defaultValue);
    public static void SetInt32(string name, int value) => SetValue(name, value);
    public static bool GetBoolean(string name, bool defaultValue) => GetValue(name, defaultValue);
    public static void SetBoolean(string name, bool value) => SetValue(name, value);
    public static void SetInt(string name, int value) => SetValue(name, value);
    public static float GetFloat(string name, float defaultValue) => GetValue(name, defaultValue);
    public static void SetFloat(string name, float value) => SetValue(name, value);
    /// <summary>
    /// Reading needs a struct type for its default. Writing has no such constraint.
    /// </summary>
    public static T GetEnum<T>(string name, T defaultValue) where T : struct => GetValue(name, defaultValue);
    public static void SetEnum<T>(string name, T value) => SetValue(name, value);

    public static bool TermsAccepted
    {
        get => GetValue(TermsAcceptedName, false);
        set => SetValue(TermsAcceptedName, value);
    }

    public static IReadOnlyList<string[]> History => HistoryFiles;
    public static void RemoveHistory(string sourcePath) => RemoveFromHistoryList(sourcePath);
    public static void ClearHistory() => ClearHistoryList();
}

public static partial class WelvaRex
{
    /// <summary>
    /// Imports an options file over the current options; invalidFormat tells a file that is not
    /// an options file.
    /// </summary>
    public static void Import(string filePath, out bool invalidFormat)
    {
        // The current options are saved only after a successful import. An invalid file leaves the
        // saved options untouched by this method.
        invalidFormat = !TryImportFromFile(filePath);
        if (!invalidFormat)
        {
            ExportToFile();
        }
    }

    public static void Save() => ExportToFile();

    public static void Save(string filePath) => ExportToFile(filePath);

    /// <summary>
    /// A missing file gives false without an import being tried. The out value of ImportFromFile is
    /// discarded.
    /// </summary>
    public static bool Load(string filePath) => File.Exists(filePath) && ImportFromFile(filePath, out _);

    public static void BackupAndReset(string filePath) => UpdateOptionsFile(filePath);
}

/// <summary>
/// The folders and files last used for snippet files and solutions.
/// </summary>
internal static class RecentPaths
{
    /// <summary>
    /// Each value is an empty string until something is stored under its key.
    /// </summary>
    public static string CodeFolder { get => UserSettings.GetString("last_code_folder", ""); set => UserSettings.SetString("last_code_folder", value); }
    public static string ProjectFile { get => UserSettings.GetString("last_project_file", ""); set => UserSettings.SetString("last_project_file", value); }
    public static string SolutionFile { get => UserSettings.GetString("last_solution_file", ""); set => UserSettings.SetString("last_solution_file", value); }
    public static string OutputFolder { get => UserSettings.GetString("last_output_folder", ""); set => UserSettings.SetString("last_output_folder", value); }
}

/// <summary>
/// The snippet colors of the options.
/// </summary>
internal static class SyntaxColors
{
    /// <summary>
    /// Read from the options at each access, so a changed color shows without a restart.
    /// </summary>
    public static Color KeywordColor => WelvaRex.GetSnippetColor(SnippetColorItem.KeywordItems);
    public static Color CommentColor => WelvaRex.GetSnippetColor(SnippetColorItem.CommentItems);
    public static Color TypeColor => WelvaRex.GetSnippetColor(SnippetColorItem.TypeItems);
    public static Color StringLiteralColor => WelvaRex.GetSnippetColor(SnippetColorItem.StringLiteralItems);
}

/// <summary>
/// How code is shown in a pane; the legacy user file's colors are taken into the options.
/// </summary>
internal sealed class CodeStyle
{
    /// <summary>
    /// The constructor is private, so Default is the only instance, with keywords in regular style.
    /// </summary>
    public static readonly CodeStyle Default = new CodeStyle(FontStyle.Regular);

    public readonly FontStyle KeywordFontStyle;

    private CodeStyle(FontStyle keywordFontStyle)
    {
        KeywordFontStyle = keywordFontStyle;
    }

    /// <summary>
    /// Writes the given color codings into the options.
    /// </summary>
    public static void ExportSnippetSettings(Dictionary<SnippetColorItem, string> colorCodings) => WelvaRex.SetSnippetColorCodings(colorCodings);
}
