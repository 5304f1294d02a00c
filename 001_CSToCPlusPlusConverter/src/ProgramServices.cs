// Part 001's names for the program's help, message and file dialogs (Common, MsgBox).
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal static class HelpLauncher
{
	public static void ShowTopic(string topic) => Common.ShowHelp(topic);
	public static void ShowHelp(string topic) => Common.ShowHelp(topic);
}

internal static class HelpManager
{
	public static void ShowHelpTopic(string topic) => Common.ShowHelp(topic);
	public static void ShowHelp(string topic) => Common.ShowHelp(topic);
}

internal static class DialogHelper
{
	public static string SelectFile(string title, string filter, string defaultExtension, string initialFolder, string fileName, Form owner) => Common.ShowOpenFileDialog(title, filter, defaultExtension, initialFolder, fileName, owner);
	public static string SelectFolder(string description, string initialFolder, bool showNewFolderButton, Form owner) => Common.ShowFolderDialog(description, initialFolder, showNewFolderButton, owner);
	public static void ShowWaitCursor() => Common.BeginWaitCursor();
	public static void RestoreCursor() => Common.EndWaitCursor();
	public static void ShowHelp(string topic) => Common.ShowHelp(topic);
	public static void ShowError(Form owner, string message) => MsgBox.Exclamation(owner, message);
	public static void ShowError(string message) => MsgBox.Error(message);
}

internal static class MessageHelper
{
	public static void Show(Form owner, string message) => MsgBox.Exclamation(owner, message);
	public static void ShowMessage(Form owner, string message) => MsgBox.Exclamation(owner, message);
	public static void ShowErrorMessage(Form owner, string message) => MsgBox.Exclamation(owner, message);
	public static void ShowWarning(Form owner, string message) => MsgBox.Exclamation(owner, message);
	public static bool Confirm(Form owner, string question, bool yesIsDefault) => MsgBox.Confirm(owner, question, yesIsDefault);
}
