/// <summary>
/// Holds one conversion message's text, kind and enabled flag. Display text is built by adding a
/// kind-specific prefix taken from Options.Messages.
/// </summary>
internal class ConversionMessage
{
	private readonly string text;
	public readonly MessageKind Kind;
	public readonly bool IsEnabled;

	public ConversionMessage(string text, MessageKind kind, bool isEnabled)
	{
		this.text = text;
		this.Kind = kind;
		this.IsEnabled = isEnabled;
	}

	public override string ToString()
	{
		return this.text + " (" + this.Kind.ToString() + ")";
	}

	/// <summary>
	/// Uses the id's name up to its first underscore, lowercased. An id named Foo_Bar gives
	/// "foo_display_message". A name with no underscore, or one only at the start, is used whole.
	/// </summary>
	public static string GetDisplayMessageKey(MessageId messageId)
	{
		string id = messageId.ToString();
		int iPos = id.IndexOf('_');
		if (iPos > 0)
		{
			id = id.Substring(0, iPos);
		}
		return id.ToLower() + "_display_message";
	}

	public string DisplayText
	{
		get
		{
			switch (this.Kind)
			{
				case MessageKind.Note:
					return Options.Messages.NotePrefix + text;
				case MessageKind.Warning:
					return Options.Messages.WarningPrefix + text;
				case MessageKind.ToDo:
					return Options.Messages.ToDoPrefix + text;
				default:
					return "";
			}
		}
	}
}
