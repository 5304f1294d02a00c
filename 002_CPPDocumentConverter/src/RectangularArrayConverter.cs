using CPPDocumentConverter.Settings;
using CPPDocumentConverter.Translation.NameTables;

internal class RectangularArrayConverter
{
	public string Copyright { get; private set; }
	public string Exclude { get; private set; }
	public void SetCopyright(string copyright)
	{
		this.Copyright = copyright;
	}

	public void SetExclude(string exclude)
	{
		this.Exclude = exclude;
	}
}
