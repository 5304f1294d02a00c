/// <summary>
/// Severity labels for comments written into the converted code.
/// </summary>
public enum WarningCommentMessageOptions
{
	Note,
	Warning,
	ToDo
}
