using System;
using System.Windows.Forms;

namespace CSharpToPython
{
	/// <summary>
	/// Messages shown by part 004's dialogs, captioned with the product name.
	/// </summary>
	internal static class MessageBoxEx
	{
		public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text, App.ProductName);
	}

	/// <summary>
	/// Opens a topic of the program's help page.
	/// </summary>
	internal static class HelpLauncher
	{
		public static void ShowTopic(string topic) => Common.ShowHelp(topic);
	}

	internal static class ProjectSettings
	{
		public static string NetCoreSDKFolder => Environment.GetEnvironmentVariable("ProgramFiles") + "\\dotnet\\shared";
	}
}
