using System;
using System.Collections.Generic;
using System.Windows.Forms;

// The search that frmFindInOptionDialogs runs over the option dialogs.
internal static partial class OptionDialogs
{
	public static Form CreateDialog(string dialogName, int tabIndex) => Create(dialogName, tabIndex);

	/// <summary>
	/// Each option dialog whose control texts hold the search term, ignoring case, with the index of
	/// the tab page that holds the first match (-1 when it is on no tab page).
	/// </summary>
	public static List<OptionDialogMatch> FindDialogs(string searchTerm)
	{
		List<OptionDialogMatch> matches = new List<OptionDialogMatch>();
		foreach (string dialogName in Names)
		{
			using (Form dialog = Create(dialogName, -1))
			{
				int tabIndex;
				if (dialog != null && FindText(dialog, searchTerm.Trim(), -1, out tabIndex))
					matches.Add(new OptionDialogMatch(dialogName, tabIndex));
			}
		}
		return matches;
	}

	private static bool FindText(Control parent, string searchTerm, int tabIndex, out int foundTabIndex)
	{
		foreach (Control control in parent.Controls)
		{
			int controlTabIndex = control is TabPage page ? ((TabControl)parent).TabPages.IndexOf(page) : tabIndex;
			if (control.Text.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) > -1)
			{
				foundTabIndex = controlTabIndex;
				return true;
			}
			if (FindText(control, searchTerm, controlTabIndex, out foundTabIndex))
				return true;
		}
		foundTabIndex = -1;
		return false;
	}
}
