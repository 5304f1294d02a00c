using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The search that frmFindInOptionDialogs runs over the program's option dialogs.
/// </summary>
internal static class OptionDialogSearch
{
	public static Form CreateDialog(string dialogName, int tabIndex) => OptionDialogs.Create(dialogName, tabIndex);

	/// <summary>
	/// Each option dialog whose control texts hold the search term, ignoring case, with the index of
	/// the tab page that holds the first match (-1 when it is on no tab page).
	/// </summary>
	public static List<OptionDialogMatch> FindDialogs(string searchTerm) =>
		OptionsPages.Search(searchTerm.Trim()).Select(match => new OptionDialogMatch(match.PageName, match.TabIndex)).ToList();
}
