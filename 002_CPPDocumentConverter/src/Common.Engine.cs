using System.IO;
using System.Windows.Forms;

/// <summary>
/// Program state, messages, files and trace under the names that the conversion engine calls.
/// </summary>
internal static partial class Common
{
    public static frmMain Copyright_LorriVik_g3626 => MainForm;

    public static bool _g3628 => CommandLineMode;

    public static bool _g3637 { get => IsBusy; set => IsBusy = value; }

    public static void Copyright_LorriVik_g3631() => BeginWaitCursor();

    public static void _g3632() => EndWaitCursor();

    public static string _g3643(string title, string filter, string defaultExtension, string initialDirectory, string fileName, Form owner) =>
        ShowOpenFileDialog(title, filter, defaultExtension, initialDirectory, fileName, owner);

    /// <summary>
    /// A target folder is needed, and it must not be the source folder.
    /// </summary>
    public static bool _g3640(string targetFolder, string sourceFolder)
    {
        if (targetFolder.Length == 0)
        {
            MsgBox.Information("Select a folder for the converted " + App.TargetLanguage + " files.");
            return false;
        }
        if (string.Equals(Path.GetFullPath(targetFolder).TrimEnd('\\', '/'), Path.GetFullPath(sourceFolder).TrimEnd('\\', '/'), System.StringComparison.OrdinalIgnoreCase))
        {
            MsgBox.Information("The folder for the converted files must differ from the source folder.");
            return false;
        }
        return true;
    }
}

internal static partial class MsgBox
{
    public static void _g3647(string message) => Information(message);

    public static void _g3647(Form owner, string message) => ShowInformation(owner, message);

    public static bool _g3648(Form owner, string question, bool yesIsDefault) => Confirm(owner, question, yesIsDefault);

    public static void _g3652(string message) => Information(message);

    /// <summary>
    /// The end of a folder conversion: the window comes to the front again.
    /// </summary>
    public static void _g3654()
    {
        if (!Common.CommandLineMode && Common.MainForm != null)
        {
            Common.MainForm.Activate();
        }
    }

    public static void _g3653() => Information("The folder conversion is complete.");
}

namespace CSharpToCPlusPlus
{
    public static partial class ConversionProcessRecorder
    {
        /// <summary>
        /// Whether the passes hand their lines and times to the recorder (Diagnostic Options).
        /// </summary>
        public static bool _g1205 => RecordConversionProcess || RecordLastLinesParsed;

        public static void _g1207(string line, string context, string fileName, bool recursive) => RecordLineParsed(line, context, fileName, recursive);

        public static void Copyright_LorriVik_g1206(string fileName, int milliseconds, string description) => RecordConversionTime(fileName, milliseconds, description);
    }
}
