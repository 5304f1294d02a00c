/*
 * Collects conversion messages (notes, warnings and tasks), counts them and writes them as
 * conversion comments into StringBuilders, string lists or a single line. The static constructor
 * fills a catalogue keyed by Message. IsMessageInList checks both that catalogue and a user
 * setting before a catalogued message is used. Pending texts build up in _messages through
 * AddMessage and SaveMessage, and the InsertConversionMessagesAfter overloads write them out
 * later. ResetList clears that pending state and ResetMessageCounts clears the totals. The methods
 * that add, count or write messages return early when App.IsUnitTesting is set, so tests produce
 * no output and no counts.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static partial class Messages
{
	/// <summary>
	/// SaveMessage puts this tag on queued original-line entries; the conversion comment marker is
	/// only added when an Insert method writes them out.
	/// </summary>
	private const string OriginalLineTrackingComment = "ORIGINAL LINE: ";
	/// <summary>
	/// Totals raised by IncreaseMessageCount for every accepted message type, including messages
	/// whose text is later dropped as a duplicate.
	/// </summary>
	private static int _noteCount;
	private static int _warningCount;
	private static int _taskCount;
	/// <summary>
	/// Catalogue of message definitions, filled once by the static constructor and exposed
	/// read-only through MessagesList.
	/// </summary>
	private static readonly Dictionary<Message, MessageItem> _messagesList;
	/// <summary>
	/// Makes SaveMessage queue the original line at most once until ResetList clears it.
	/// </summary>
	private static bool _isOriginalLineSaved;
	/// <summary>
	/// Pending message texts without the comment marker, kept in insertion order; AddMessage skips
	/// exact duplicates.
	/// </summary>
	private static readonly List<string> _messages;
	/// <summary>
	/// Catalogued messages added through AddMessage(Message, string), as reported by
	/// IsMessageSpecifiedInList.
	/// </summary>
	private static readonly HashSet<Message> MessagesSpecifiedList;

	/// <summary>
	/// The collections are created before MessageDefinitions.Load runs, because Load fills
	/// _messagesList.
	/// </summary>
	static Messages()
	{
		_messagesList = new Dictionary<Message, MessageItem>();
		_messages = new List<string>();
		MessagesSpecifiedList = new HashSet<Message>();
		Log.Trace("+ Messages constructor");
		MessageDefinitions.Load(_messagesList);
		Log.Trace("- Messages constructor");
	}

	internal static void LoadMessagesList(Dictionary<Message, MessageItem> messagesList)
	{
		// Dictionary.Add throws if InvalidSyntax is already present, so this must run only once
		// per dictionary.
		messagesList.Add(Message.InvalidSyntax, new MessageItem("The following line uses invalid syntax:", MessageType.Task, false));
	}

	internal static bool IsConversionComment(string trimmedLine)
	{
		// True when the trimmed line starts with the conversion comment marker, a space, and then
		// either the original-line tag or one of the note, warning or task prefixes from Options.
		return StringHelper.StartsWith(trimmedLine, CommentStrings.CSConversionComment + " ORIGINAL LINE: ") || StringHelper.StartsWith(trimmedLine, CommentStrings.CSConversionComment + " " + Options.Instance.CSNoteCommentPrefix) || StringHelper.StartsWith(trimmedLine, CommentStrings.CSConversionComment + " " + Options.Instance.CSWarningCommentPrefix) || StringHelper.StartsWith(trimmedLine, CommentStrings.CSConversionComment + " " + Options.Instance.CSTaskCommentPrefix);
	}

	public static void GetConversionMessageCounts(out int noteCount, out int warningCount, out int taskCount)
	{
		noteCount = _noteCount;
		warningCount = _warningCount;
		taskCount = _taskCount;
	}

	public static IReadOnlyDictionary<Message, MessageItem> MessagesList
	{
		get
		{
			return _messagesList;
		}
	}

	internal static bool IsLastConversionMessageComment(string line, List<string> lines, int index)
	{
		// Needs a following line that does not match the conversion comment marker at position 0.
		// The final line of the list always gives false, and so do original-line comments, because
		// only the three prefixes are tested.
		if (index + 1 < lines.Count && !TextSearch.MatchesAt(lines[index + 1], 0, CommentStrings.CSConversionComment, true, true, true))
		{
			string trimmedLine = line.TrimStart(Array.Empty<char>());
			var conversionCommentPrefix = CommentStrings.CSConversionComment;
			if (StringHelper.StartsWith(trimmedLine, conversionCommentPrefix))
			{
				if (StringHelper.StartsWith(trimmedLine, conversionCommentPrefix + " " + Options.Instance.CSNoteCommentPrefix) || StringHelper.StartsWith(trimmedLine, conversionCommentPrefix + " " + Options.Instance.CSWarningCommentPrefix) || StringHelper.StartsWith(trimmedLine, conversionCommentPrefix + " " + Options.Instance.CSTaskCommentPrefix))
				{
					return true;
				}
			}
		}

		return false;
	}

	private static void IncreaseMessageCount(MessageType number)
	{
		// Any other MessageType value changes no counter.
		switch (number)
		{
		case MessageType.Note:
			_noteCount += 1;
			break;
		case MessageType.Warning:
			_warningCount += 1;
			break;
		case MessageType.Task:
			_taskCount += 1;
			break;
		}
	}

	public static void ResetMessageCounts()
	{
		_noteCount = 0;
		_warningCount = 0;
		_taskCount = 0;
	}

	public static void ResetList()
	{
		_isOriginalLineSaved = false;
		_messages.Clear();
		MessagesSpecifiedList.Clear();
	}

	/// <summary>
	/// Messages are joined with CRLF only when the builder already holds text, so an empty builder
	/// gets no leading newline. For example, two pending messages and an empty sb give "marker
	/// M1\r\nmarker M2".
	/// </summary>
	public static void InsertConversionMessagesAfter(StringBuilder sb)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		for (int i = 0; i < _messages.Count; i++)
		{
			if (sb.Length > 0)
			{
				sb.Append("\r\n");
			}
			sb.Append(CommentStrings.CSConversionComment + " " + _messages[i]);
		}
	}

	/// <summary>
	/// Same as the StringBuilder overload, but each line gets a "# " prefix instead of the
	/// conversion comment marker.
	/// </summary>
	internal static void InsertHashCommentMessagesAfter(StringBuilder sb)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		for (int i = 0; i < _messages.Count; i++)
		{
			if (sb.Length > 0)
			{
				sb.Append("\r\n");
			}
			sb.Append("# " + _messages[i]);
		}
	}

	internal static void InsertConversionMessagesAfter(StringBuilder sb, string indent)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		for (int i = 0; i < _messages.Count; i++)
		{
			if (sb.Length > 0)
			{
				sb.Append("\r\n");
			}
			sb.Append(indent + CommentStrings.CSConversionComment + " " + _messages[i]);
		}
	}

	internal static void InsertConversionMessagesAfter(List<string> lines)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		for (int i = 0; i < _messages.Count; i++)
		{
			lines.Add(CommentStrings.CSConversionComment + " " + _messages[i]);
		}
	}

	/// <summary>
	/// Messages go into consecutive slots starting at index, so their order is kept. For example,
	/// three messages at index 5 take slots 5, 6 and 7 and count ends at 3.
	/// </summary>
	internal static void InsertConversionMessagesAfter(List<string> lines, int index, out int count)
	{
		if (App.IsUnitTesting)
		{
			count = 0;
			return;
		}
		// The count starts at zero and grows by one per inserted line.
		count = 0;
		for (int i = 0; i < _messages.Count; i++)
		{
			count = count + 1;
			lines.Insert(index, CommentStrings.CSConversionComment + " " + _messages[i]);
			index++;
		}
	}

	internal static void InsertConversionMessagesAfter(List<string> lines, int index)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		for (int i = 0; i < _messages.Count; i++)
		{
			lines.Insert(index, CommentStrings.CSConversionComment + " " + _messages[i]);
			// Moving index forward keeps the messages in their original order; inserting every one
			// at the same index would reverse them.
			index++;
		}
	}

	public static bool IsMessageInList(Message number)
	{
		// The user setting defaults to true, so a catalogued message stays on unless it has been
		// turned off.
		return MessagesList.ContainsKey(number) && UserSettings.GetBoolean(MessageItem.GetSettingKey(number), true);
	}

	/// <summary>
	/// Removes only pending text that matches the catalogue template exactly, so a message whose
	/// "..." was filled in is not removed here. The indexer throws if number is not catalogued.
	/// </summary>
	internal static void ExcludeMessage(Message number)
	{
		if (MessagesSpecifiedList.Contains(number))
		{
			MessagesSpecifiedList.Remove(number);
		}
		string msg = MessagesList[number].Text;
		if (_messages.Contains(msg))
		{
			_messages.Remove(msg);
		}
	}

	internal static bool IsMessageSpecifiedInList(Message number)
	{
		return MessagesSpecifiedList.Contains(number);
	}

	public static void AddMessage(Message number)
	{
		AddMessage(number, "");
	}

	internal static void AddMessage(Message number, string msg)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		if (!IsMessageInList(number))
		{
			return;
		}

		// The counter rises before the placeholder checks below, so a message rejected by them is
		// still counted.
		IncreaseMessageCount(Messages.MessagesList[number].Type);
		string message = Messages.MessagesList[number].Text;

		// Placeholder rule: a template with "..." needs a non-empty msg, and one without it needs
		// an empty msg. For example, "Cannot convert ..." with msg "x" becomes "Cannot convert x".
		if (msg.Length == 0 && message.Contains("..."))
		{
			return;
		}
		if (msg.Length > 0 && !message.Contains("..."))
		{
			return;
		}

		if (msg.Length > 0)
		{
			message = message.Replace("...", msg);
		}
		if (!_messages.Contains(message))
		{
			_messages.Add(message);
		}
		// The number is recorded even when its text was already pending.
		MessagesSpecifiedList.Add(number);
		// The original line is queued after the message text, and only once per list.
		if (Messages.MessagesList[number].IncludeOriginalLine)
		{
			SaveMessage();
		}
	}

	internal static void AddMessage(MessageType type, string msg)
	{
		AddMessage(type, msg, "");
	}

	/// <summary>
	/// formatted is the type prefix plus msg; the third argument fills any "..." in it under the
	/// same placeholder rule as the catalogued overload.
	/// </summary>
	internal static void AddMessage(MessageType type, string msg, string message)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		IncreaseMessageCount(type);
		string formatted = GetMessage(msg, type);

		if (message.Length == 0 && formatted.Contains("..."))
		{
			return;
		}
		if (message.Length > 0 && !formatted.Contains("..."))
		{
			return;
		}

		if (message.Length > 0)
		{
			formatted = formatted.Replace("...", message);
		}
		if (!_messages.Contains(formatted))
		{
			_messages.Add(formatted);
		}

	}

	public static void AppendMessage(StringBuilder sb, Message number)
	{
		AppendMessage(sb, number, "");
	}

	public static void AppendMessage(StringBuilder sb, Message number, string msg)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		if (!IsMessageInList(number))
		{
			return;
		}

		IncreaseMessageCount(Messages.MessagesList[number].Type);
		if (sb.Length > 0)
		{
			sb.Append("\r\n");
		}

		string message = Messages.MessagesList[number].Text;

		if (msg.Length == 0 && message.Contains("..."))
		{
			return;
		}
		if (msg.Length > 0 && !message.Contains("..."))
		{
			return;
		}

		if (msg.Length > 0)
		{
			message = message.Replace("...", msg);
		}
		sb.Append(CommentStrings.CSConversionComment + " " + message);

		// Here the original line goes straight into the same builder after the message instead of
		// being queued.
		if (Messages.MessagesList[number].IncludeOriginalLine)
		{
			AddOriginalLineMessage(sb);
		}
	}

	public static void AppendMessage(StringBuilder sb, MessageType type, string msg)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		IncreaseMessageCount(type);
		if (sb.Length > 0)
		{
			sb.Append("\r\n");
		}

		sb.Append(CommentStrings.CSConversionComment + " " + GetMessage(msg, type));
	}

	internal static void AddMessage(List<string> lines, Message number)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		if (!IsMessageInList(number))
		{
			return;
		}

		IncreaseMessageCount(Messages.MessagesList[number].Type);
		lines.Add(CommentStrings.CSConversionComment + " " + Messages.MessagesList[number].Text);
		// The original line is written at once, only when a line is being converted, with
		// triple-slash comments stripped and the line trimmed.
		if (Messages.MessagesList[number].IncludeOriginalLine && App.CurrentLineBeingConverted != null)
		{
			string origLine = App.CurrentLineBeingConverted;
			CommentHelper.RemoveTripleForwardSlashComments(ref origLine);
			lines.Add(CommentStrings.CSConversionComment + " ORIGINAL LINE: " + origLine.Trim());
		}
	}

	internal static void AddMessage(List<string> lines, MessageType type, string msg)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		IncreaseMessageCount(type);
		lines.Add(CommentStrings.CSConversionComment + " " + GetMessage(msg, type));
	}

	internal static void InsertMessage(List<string> lines, int index, Message number)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		if (!IsMessageInList(number))
		{
			return;
		}

		IncreaseMessageCount(Messages.MessagesList[number].Type);
		// Inserting at index moves the existing entries from index onward down by one.
		lines.Insert(index, CommentStrings.CSConversionComment + " " + Messages.MessagesList[number].Text);
	}

	internal static void InsertMessage(List<string> lines, int index, MessageType type, string msg)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		IncreaseMessageCount(type);
		lines.Insert(index, CommentStrings.CSConversionComment + " " + GetMessage(msg, type));
	}

	internal static void AddMessage(ref String line, Message number)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		if (!IsMessageInList(number))
		{
			return;
		}

		IncreaseMessageCount(Messages.MessagesList[number].Type);
		// The comment is joined straight onto the end of line with no separator, so the caller
		// must supply any spacing.
		line = line + CommentStrings.CSConversionComment + " " + Messages.MessagesList[number].Text;
	}

	internal static void AddMessage(ref String line, MessageType type, string msg)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		IncreaseMessageCount(type);
		line = line + CommentStrings.CSConversionComment + " " + GetMessage(msg, type);
	}

	/// <summary>
	/// Returns the Options prefix for the type plus the message; an unknown type gives an empty
	/// string, so the message is lost.
	/// </summary>
	private static string GetMessage(String message, MessageType type)
	{
		switch (type)
		{
			case MessageType.Note:
				return Options.Instance.CSNoteCommentPrefix + message;
			case MessageType.Warning:
				return Options.Instance.CSWarningCommentPrefix + message;
			case MessageType.Task:
				return Options.Instance.CSTaskCommentPrefix + message;
			default:
				return "";
		}
	}

	internal static void SaveMessage()
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		// The first call after ResetList queues the line; later calls do nothing until the flag is
		// cleared again.
		if (!_isOriginalLineSaved && App.CurrentLineBeingConverted != null)
		{
			_isOriginalLineSaved = true;
			string origLine = App.CurrentLineBeingConverted;
			CommentHelper.RemoveTripleForwardSlashComments(ref origLine);
			_messages.Add(OriginalLineTrackingComment + origLine.Trim());
		}
	}

	internal static void AddOriginalLineMessage(StringBuilder sb)
	{
		if (App.IsUnitTesting || App.CurrentLineBeingConverted == null)
		{
			return;
		}
		if (sb.Length > 0)
		{
			sb.Append("\r\n");
		}
		string origLine = App.CurrentLineBeingConverted;
		CommentHelper.RemoveTripleForwardSlashComments(ref origLine);
		sb.Append(CommentStrings.CSConversionComment + " ORIGINAL LINE: " + origLine.Trim());
	}

	/// <summary>
	/// Rewrites each "(Of " that has a matching closing parenthesis into angle-bracket form. The
	/// closing position is changed first because replacing the four-character "(Of " with '&lt;'
	/// shortens the string and would shift closeIndex. Each search starts again just past the last
	/// match.
	/// </summary>
	private static string ReplaceOfGenericSyntax(string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return line;
		}

		int thisIndex = -1;
		while ((thisIndex = TextSearch.IndexOf(line, "(Of ", thisIndex + 1, false, true)) > -1)
		{
			int closeIndex = ParenthesisHelper.FindClosingParenth(line, thisIndex);
			if (closeIndex > -1)
			{
				line = StringHelper.RemoveChar(line, closeIndex, '>');
				line = StringHelper.Replace(line, thisIndex, "(Of ".Length, '<');
			}
		}
		return line;
	}

	/// <summary>
	/// Removes only the first pending message containing msg as a substring. Returning right after
	/// Remove also keeps the foreach from going on over a list that has changed.
	/// </summary>
	internal static void RemoveMessage(string msg)
	{
		foreach (string message in _messages)
		{
			if (message.Contains(msg))
			{
				_messages.Remove(message);
				return;
			}
		}
	}

	public static string ConversionCompletedMessage
	{
		get
		{
			return "Conversion completed.";
		}
	}

	/// <summary>
	/// Without logging, the task comment and the raw current line go straight into sb; with
	/// logging, the task and the original line are queued in the pending list instead.
	/// </summary>
	internal static void GenerateConversionProblemCommentMessage(StringBuilder sb, bool IsLogging, Exception e)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		if (!IsLogging)
		{
			AppendMessage(sb, MessageType.Task, "The following line could not be converted:");
			sb.Append("\r\n" + App.CurrentLineBeingConverted);
		}
		else
		{
			AddMessage(MessageType.Task, "The following line could not be converted:");
			SaveMessage();
		}
	}

	internal static void AddUnknownSyntaxConversionProblemCommentMessage(StringBuilder sb)
	{
		if (App.IsUnitTesting)
		{
			return;
		}
		// When converting to CLI, nothing is counted or appended.
		if (App.ConvertingToCLI)
		{
			return;
		}

		AppendMessage(sb, MessageType.Task, "The following line could not be converted:");
		sb.Append("\r\n" + App.CurrentLineBeingConverted);
	}
}
