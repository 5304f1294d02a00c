/// <summary>
/// Carries fixed options for one conversion, plus outcome state that only moves one way. Cancel and
/// MarkCompleted set their flags to true, and nothing here sets them back. ErrorMessage stays empty
/// until SetErrorMessage is called.
/// </summary>
internal class ConversionSettings
{
	public readonly bool IsSnippet;
	public readonly bool IsFolder;
	public readonly bool IsProject;
	public readonly bool PreserveFormatting;
	public readonly bool UseTabs;
	/// <summary>
	/// No check is made on TabSize or IndentSize; they are stored exactly as passed.
	/// </summary>
	public readonly int TabSize;
	public readonly int IndentSize;
	public readonly bool IncludeComments;
	public bool Cancelled { get; private set; }
	public bool Completed { get; private set; }
	public string ErrorMessage { get; private set; } = "";

	public ConversionSettings(bool isSnippet, bool isFolder, bool isProject, bool useTabs, int tabSize,
		int indentSize, bool includeComments, bool preserveFormatting)
	{
		this.IsSnippet = isSnippet;
		this.IsFolder = isFolder;
		this.IsProject = isProject;
		this.IncludeComments = includeComments;
		this.PreserveFormatting = preserveFormatting;
		this.UseTabs = useTabs;
		this.TabSize = tabSize;
		this.IndentSize = indentSize;
	}

	public void Cancel()
	{
		this.Cancelled = true;
	}

	public void SetErrorMessage(string message)
	{
		this.ErrorMessage = message;
	}

	public void MarkCompleted()
	{
		this.Completed = true;
	}
}
