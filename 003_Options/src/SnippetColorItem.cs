/// <summary>
/// Six snippet item kinds; KeywordItems is zero and therefore the default.
/// </summary>
public enum SnippetColorItem
{
	KeywordItems,
	TypeItems,
	CommentItems,
	PreprocessorTermItems,
	StringLiteralItems,
	IncludeFilesOrModuleNames
}
