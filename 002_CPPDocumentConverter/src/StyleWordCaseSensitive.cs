/// <summary>
/// Holds an immutable triple of original text, target name and word, each set once by the
/// constructor.
/// </summary>
internal sealed class StyleWordCaseSensitive
{
	public readonly string Original;
	public readonly string TargetName;
	public readonly string Word;
	public StyleWordCaseSensitive(string original, string targetName, string word)
	{
		this.Original = original;
		this.TargetName = targetName;
		this.Word = word;
	}
}
