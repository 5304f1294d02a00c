// The names under which part 001 calls the program's dialogs, messages, keywords and options store.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal static partial class Common
{
    /// <summary>
    /// The keyword list is split on single spaces on every call, and words are compared exactly, so
    /// "Class" does not match "class".
    /// </summary>
    public static bool IsCSharpKeyword(string word) => CSharpKeywords.Split(' ').Contains(word);
    public static bool IsCPlusPlusKeyword(string word) => CPlusKeywords.Split(' ').Contains(word);
    /// <summary>
    /// DisplayHelp and TrySelectHelpSection both just call ShowHelp with the topic.
    /// </summary>
    public static void DisplayHelp(string topic) => ShowHelp(topic);
    public static string SelectFile(string title, string filter, string defaultExtension, string initialFolder, string fileName, Form owner) => ShowOpenFileDialog(title, filter, defaultExtension, initialFolder, fileName, owner);
    public static string BrowseForFolder(string description, string initialFolder, bool showNewFolderButton, Form owner) => ShowFolderDialog(description, initialFolder, showNewFolderButton, owner);
    public static void TrySelectHelpSection(string topic) => ShowHelp(topic);
    public static bool ValidateTargetFolder(string targetFolder, string sourceFolder) => ValidTarget(targetFolder, sourceFolder);
}

internal static partial class WindowSettings
{
    /// <summary>
    /// This only restores the form's size; nothing else is restored.
    /// </summary>
    public static void RestoreSettings(Form form) => RestoreSize(form);
}

internal sealed partial class ListViewColumnResizer
{
    public void AutoResizeColumn() => ResizeColumns();
}

internal static partial class MsgBox
{
    /// <summary>
    /// Message and Warn show the same exclamation box.
    /// </summary>
    public static void Message(Form owner, string message) => Exclamation(owner, message);
    public static void Warn(Form owner, string message) => Exclamation(owner, message);
    public static bool AskYesNo(Form owner, string question, bool yesIsDefault) => Confirm(owner, question, yesIsDefault);
    public static void ShowError(string message) => Error(message);
    /// <summary>
    /// Without continue/cancel, an OK box with the information icon is shown. With it, an OK/Cancel
    /// box with the question icon is shown. Either way the result is true only when the box returns
    /// OK.
    /// </summary>
    public static bool Show(Form owner, string message, bool showContinueCancelButtons) =>
        !showContinueCancelButtons ? Show(owner, message, MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK
            : Show(owner, message, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
}

internal partial class frmMain
{
    /// <summary>
    /// These properties forward to RecentItemSearch. LastProjectFolder reads LastSourceFolder, a
    /// different member from LastSourceProjectFolder, and cannot be set.
    /// </summary>
    public static string LastSourceProjectFolder { get => RecentItemSearch.LastSourceProjectFolder; set => RecentItemSearch.LastSourceProjectFolder = value; }
    public static string LastTargetFolder { get => RecentItemSearch.LastTargetFolder; set => RecentItemSearch.LastTargetFolder = value; }
    public static string LastProjectFolder => RecentItemSearch.LastSourceFolder;
}

internal static partial class StringUtils
{
    /// <summary>
    /// The result is IdentifierHelper.IsValidIdentifier's, unchanged.
    /// </summary>
    public static bool IsValidIdentifier(string text) => ConverterHelpers.IdentifierHelper.IsValidIdentifier(text);
}

public static partial class WelvaRex
{
    /// <summary>
    /// The fully qualified names of the types that conversion leaves as they are, kept as one
    /// option of names separated by ';'.
    /// </summary>
    public static List<string> OmitTypes
    {
        // Each get builds a new list, so adding to it stores nothing until the setter runs. The
        // setter joins with ';', so ["A.B", "C"] is stored as "A.B;C", and a name holding ';'
        // comes back split in two.
        get => GetString("omit_types", "").Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        set => SetString("omit_types", string.Join(";", value));
    }
}

internal partial class frmItemName
{
    /// <summary>
    /// Both names read the same Item value.
    /// </summary>
    public string EnteredName => Item;
    public string NewEntryName => Item;
}
