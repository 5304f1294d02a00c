/*
 * Describes one input file for conversion: its flags and indices are fixed by the constructor,
 * while its text, empty mark and subdirectory mark change later through methods. The two Mark
 * methods only ever set their flag to true, and Text starts as an empty string until SetText
 * replaces it.
 */
namespace CSToCPlusPlusConverter
{
internal sealed class TextFile
{
	public readonly bool IsHeaderFile;
	public readonly bool ShowWarnings;
	public readonly bool IsPartial;
	public readonly bool IsGenerated;
	public readonly bool IsMultiTargeted;
	public readonly int FileIndex;
    public readonly int LineOffset;
	public readonly bool HasEntryPoint;
	public readonly bool IsReadOnly;
    public bool IsEmpty { get; private set; }
    public bool FoundInSubdirectory { get; private set; }
    public string Text { get; private set; } = "";

	public TextFile(bool isHeaderFile, bool showWarnings, bool isPartial, bool isMultiTargeted, int fileIndex, int lineOffset, bool hasEntryPoint, bool isGenerated, bool isReadOnly)
    {
		IsHeaderFile = isHeaderFile;
		ShowWarnings = showWarnings;
		IsPartial = isPartial;
		HasEntryPoint = hasEntryPoint;
		IsGenerated = isGenerated;
		IsMultiTargeted = isMultiTargeted;
		FileIndex = fileIndex;
		LineOffset = lineOffset;
		IsReadOnly = isReadOnly;
	}

	public void MarkEmpty()
    {
		IsEmpty = true;
	}

	public void SetText(string text)
    {
		Text = text;
    }

	public void MarkFoundInSubdirectory()
    {
		FoundInSubdirectory = true;
	}
} // TextFile

}
