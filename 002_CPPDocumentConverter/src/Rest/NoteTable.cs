global using NoteKind = ConversionNote;

/// <summary>
/// The text and category of one conversion note, as ConversionNotes lists them.
/// </summary>
internal sealed class NoteInfo
{
	public readonly string Text;
	public readonly NoteCategory Category;

	public NoteInfo(string text, NoteCategory category, bool perKind)
	{
		Text = text;
		Category = category;
	}
}
