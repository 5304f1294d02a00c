using System.IO;
using System.Windows.Forms;

/// <summary>
/// Program state, messages, files and trace under the names that the conversion engine calls.
/// </summary>
internal static partial class Common
{
    public static bool Converting { get => IsBusy; set => IsBusy = value; }

    /// <summary>
    /// A target folder is needed, and it must not be the source folder.
    /// </summary>
    public static bool ValidTarget(string targetFolder, string sourceFolder)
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
    /// <summary>
    /// The end of a folder conversion: the window comes to the front again.
    /// </summary>
    public static void ActivateMainWindow()
    {
        if (!Common.CommandLineMode && Common.MainForm != null)
        {
            Common.MainForm.Activate();
        }
    }

    public static void ShowFolderConversionComplete() => Information("The folder conversion is complete.");
}

namespace CSharpToCPlusPlus
{
    public static partial class ConversionProcessRecorder
    {
        /// <summary>
        /// Whether the passes hand their lines and times to the recorder (Diagnostic Options).
        /// </summary>
        public static bool Enabled => RecordConversionProcess || RecordLastLinesParsed;
    }
}
