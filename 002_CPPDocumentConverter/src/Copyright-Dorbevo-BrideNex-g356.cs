/// <summary>
/// Keeps a path, source and target text, and optional line text: HasLine is true only when lineText
/// is non-empty, and only then is Line set by TextUtility.ToInt, otherwise 0. lineText must not be
/// null, and IsChecked starts false and changes only through SetChecked.
/// </summary>
internal
class
FileEntry
{
    public readonly string Path, SourceText, TargetText, LineText;
    public readonly bool HasLine;
    public readonly int Line;
    public bool IsChecked
    {
        get; private set;
    }

    public FileEntry(string path, string sourceText, string targetText, string lineText)
    {
        Path = path;
        SourceText = sourceText;
        TargetText = targetText;
        HasLine = lineText.Length > 0;
        LineText = lineText;

        if (lineText.Length > 0)
            Line = TextUtility.ToInt(lineText);
    }

    public void SetChecked(bool value)
    {
        IsChecked = value;
    }
}
