// Part 005's names for the program's help, message and window-size services (Common, MsgBox, WindowSettings).
using System.Windows.Forms;

/// <summary>
/// Thin forwarding wrappers that let each namespace's older names reach the program's shared
/// services. Every help method, including OpenWebPage, passes its topic unchanged to
/// Common.ShowHelp. Each message method passes its owner and text to MsgBox.Exclamation. loadSizing
/// and saveSizing call WindowSettings' own RestoreSize and SaveSize. adjustColumnWidths is an
/// extension method that calls the resizer's ResizeColumns. None of them add state or checks.
/// </summary>
internal static class HelpUtility
{
	public static void ShowHelpTopic(string topic) => Common.ShowHelp(topic);
}

internal static partial class WindowSettings
{
	public static void loadSizing(Form form) => RestoreSize(form);
	public static void saveSizing(Form form) => SaveSize(form);
}

namespace JavaToCSConverter
{
	internal static class UIUtility
	{
		public static void OpenProgramHelp(string topic) => Common.ShowHelp(topic);
	}
}

namespace JavaToCpp
{
	internal static class Utility
	{
		public static void ShowHtmlHelpFile(string topic) => Common.ShowHelp(topic);
		public static void DisplayMessage(Form owner, string message) => MsgBox.Exclamation(owner, message);
	}
}

namespace Java2Cplus
{
	internal static class HelpUtilities
	{
		public static void showHelp(string topic) => Common.ShowHelp(topic);
	}

	internal static class MessageUtilities
	{
		public static void showRequiredText(Form owner, string text) => MsgBox.Exclamation(owner, text);
	}

	internal static class ListViewColumnResizing
	{
		public static void adjustColumnWidths(this ListViewColumnResizer resizer) => resizer.ResizeColumns();
	}
}

namespace Copyright_LorriVik.Java_To_CSSharp_Converter
{
	internal static class VersionServices
	{
		public static void OpenWebPage(string topic) => Common.ShowHelp(topic);
	}
}
