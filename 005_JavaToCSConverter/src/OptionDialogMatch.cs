/// <summary>
/// An option dialog that holds a search term, and the tab page where it was found.
/// </summary>
internal sealed class OptionDialogMatch
{
	public readonly string DialogName;
	public readonly int DialogIndex;

	public OptionDialogMatch(string dialogName, int dialogIndex)
	{
		DialogName = dialogName;
		DialogIndex = dialogIndex;
	}
}
