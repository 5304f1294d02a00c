/*
 * Collects the notes, warnings and to-do comments that a conversion inserts into its output, using
 * a message catalog that the static constructor fills once. The id-based and severity-based
 * AddMessage overloads either buffer a message's text in notesAndWarnings for the current line or
 * write it straight into a caller's StringBuilder, list or string. The AddNotesAndWarnings
 * overloads then write that buffer out, and ResetNotesAndWarnings clears it between lines. Every
 * insertion also bumps a per-severity counter, which GetCanvasCounts reads and ResetCounters
 * clears. Nearly every writer returns early when App.SuppressOutputMessages is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;

public static partial class Messages
{
	/// <summary>
	/// Marks the echo of the source line; IsNote also matches it, so echoed lines count as message
	/// comments.
	/// </summary>
	internal const string ORIGINAL_LINE_IS = "ORIGINAL LINE: ";

	/// <summary>
	/// Incremented by AddSeverityNumber and cleared only by ResetCounters, so the totals build up
	/// across lines until an explicit reset.
	/// </summary>
	private static int numNotesInserted, numWarningsInserted, numToDosInserted;

	/// <summary>
	/// The message catalog, keyed by message id. Indexing a missing key throws
	/// KeyNotFoundException, which is why MessageIsWanted checks ContainsKey before any lookup.
	/// </summary>
	private static readonly Dictionary<MessageSeverityAndDescription, SeverityAndText> messages = new Dictionary<MessageSeverityAndDescription, SeverityAndText>();
	/// <summary>
	/// Limits AddCurrentLine() to one echo of the original line between calls to
	/// ResetNotesAndWarnings.
	/// </summary>
	private static bool originalLineAdded;
	/// <summary>
	/// Holds the buffered message texts without the comment prefix; the prefix is added when the
	/// AddNotesAndWarnings overloads write them out.
	/// </summary>
	private static readonly List<string> notesAndWarnings = new List<string>();
	/// <summary>
	/// Records only the ids buffered through AddMessage(id, lineNumber); the severity-plus-label
	/// overloads never add to it.
	/// </summary>
	private static readonly HashSet<MessageSeverityAndDescription> conversionMessages = new HashSet<MessageSeverityAndDescription>();

	/// <summary>
	/// A static constructor runs before any other member is used, so the catalog is full before
	/// Values or MessageIsWanted read it.
	/// </summary>
	static Messages()
	{
		Debug.Write("+ Messages constructor");

		MessageValues.FillDictionaryWithMessages(messages);

		Debug.Write("- Messages constructor");
	}

	#region Dictionary Values
	/// <summary>
	/// Dictionary.Add throws ArgumentException if the key is already present, so filling the same
	/// dictionary twice fails.
	/// </summary>
	internal static void FillDictionaryWithMessages(Dictionary<MessageSeverityAndDescription, SeverityAndText> messages)
	{ messages.Add(MessageSeverityAndDescription.InvalidSyntax, new SeverityAndText("The following line uses invalid syntax:", SeverityAndText.Severity.ToDo, false)); }
	#endregion // Dictionary Values

	/// <summary>
	/// Leading whitespace is not trimmed here, so an indented comment returns false.
	/// </summary>
	internal static bool IsNote(string text)
	{
		return StringUtility.StartsWith(text, Literals.PREPEND_TO_COMMENT + Messages.ORIGINAL_LINE_IS) || 
			StringUtility.StartsWith(text, Literals.PREPEND_TO_COMMENT + Options.Settings.NoteText) ||
			StringUtility.StartsWith(text, Literals.PREPEND_TO_COMMENT + Options.Settings.WarningText) ||
			StringUtility.StartsWith(text, Literals.PREPEND_TO_COMMENT + Options.Settings.ToDoText);
	}

	public static void GetCanvasCounts(out int numNotesInserted, out int numWarningsInserted, out int numToDosInserted)
	{
		numNotesInserted = Messages.numNotesInserted;
		numWarningsInserted = Messages.numWarningsInserted;
		numToDosInserted = Messages.numToDosInserted;
	}

	/// <summary>
	/// Returns the live catalog behind a read-only interface, not a copy.
	/// </summary>
	public static IReadOnlyDictionary<MessageSeverityAndDescription, SeverityAndText> Values
	{
		get { return messages; }
	}

	/// <summary>
	/// Returns true only when a following line exists that Utility.IsInBlankLines does not treat as
	/// blank or commented, and this line, after its leading whitespace is trimmed, starts with a
	/// note, warning or to-do comment. For example, when index is lines.Count - 1 the result is
	/// always false.
	/// </summary>
	internal static bool PendingStartupDirectiveUnknownTypeComment(string text, List<string> lines, int index)
	{
		if (index + 1 < lines.Count)
		{
			// Pending macro with unknown type is indicated by the next line not being empty & not being commented out...else it would have converted that macro to a pragma
			if (!Utility.IsInBlankLines(lines[index + 1], 0, Literals.PREPEND_TO_COMMENT, true, true, true))
			{
				// TrimStart removes every leading whitespace character, not just tabs.
				var textNoLeadingTabs = text.TrimStart();
				if (StringUtility.StartsWith(textNoLeadingTabs, Literals.PREPEND_TO_COMMENT))
				{
					if (StringUtility.StartsWith(textNoLeadingTabs, Literals.PREPEND_TO_COMMENT + Options.Settings.NoteText) ||
						StringUtility.StartsWith(textNoLeadingTabs, Literals.PREPEND_TO_COMMENT + Options.Settings.WarningText) ||
						StringUtility.StartsWith(textNoLeadingTabs, Literals.PREPEND_TO_COMMENT + Options.Settings.ToDoText))
						return true;
				}
			}
		}

		return false;
	}

	public static void ResetCounters()
	{
		Messages.numNotesInserted = 0;
		Messages.numWarningsInserted = 0;
		Messages.numToDosInserted = 0;
	}

	/// <summary>
	/// Must run between lines. Otherwise the next flush repeats the earlier messages, and
	/// AddCurrentLine stays blocked by originalLineAdded.
	/// </summary>
	public static void ResetNotesAndWarnings()
	{
		Messages.originalLineAdded = false;
		Messages.notesAndWarnings.Clear();
		Messages.conversionMessages.Clear();
	}

	/// <summary>
	/// Each buffered text becomes its own comment line. CRLF goes in only when the builder already
	/// has text, so the output never starts with a blank line. The buffer is not cleared here.
	/// </summary>
	public static void AddNotesAndWarnings(StringBuilder text)
	{
		if (App.SuppressOutputMessages)
			return;

		for (int index = 0; index < Messages.notesAndWarnings.Count; index++)
		{
			if (text.Length > 0)
				text.Append("\r\n");

			text.Append(Literals.PREPEND_TO_COMMENT + Messages.notesAndWarnings[index]);
		}
	}

	/// <summary>
	/// Same as the StringBuilder flush, but each text follows "#" instead of the comment prefix.
	/// </summary>
	internal static void AddNotesAndWarningsAsPragmas(StringBuilder text)
	{
		if (App.SuppressOutputMessages)
			return;

		for (int index = 0; index < Messages.notesAndWarnings.Count; index++)
		{
			if (text.Length > 0)
				text.Append("\r\n");

			text.Append("#" + Messages.notesAndWarnings[index]);
		}
	}

	/// <summary>
	/// leadingWhiteSpace goes before the comment prefix, so the inserted comments line up with the
	/// surrounding code.
	/// </summary>
	internal static void AddNotesAndWarnings(StringBuilder text, string leadingWhiteSpace)
	{
		if (App.SuppressOutputMessages)
			return;

		for (int index = 0; index < Messages.notesAndWarnings.Count; index++)
		{
			if (text.Length > 0)
				text.Append("\r\n");

			text.Append(leadingWhiteSpace + Literals.PREPEND_TO_COMMENT + Messages.notesAndWarnings[index]);
		}
	}

	internal static void AddNotesAndWarnings(List<string> text)
	{
		if (App.SuppressOutputMessages)
			return;

		for (int index = 0; index < Messages.notesAndWarnings.Count; index++)
			text.Add(Literals.PREPEND_TO_COMMENT + Messages.notesAndWarnings[index]);
	}

	/// <summary>
	/// Advancing index keeps the buffered order. For example, with buffer [A, B] and index 3, A
	/// lands at 3 and B at 4, and numAdded is 2.
	/// </summary>
	internal static void AddNotesAndWarnings(List<string> text, int index, out int numAdded)
	{
		if (App.SuppressOutputMessages)
		{
			numAdded = 0;
			return;
		}

		numAdded = Messages.notesAndWarnings.Count;

		for (int count = 0; count < Messages.notesAndWarnings.Count; count++)
		{
			text.Insert(index, Literals.PREPEND_TO_COMMENT + Messages.notesAndWarnings[count]);
			index++;
		}
	}

	internal static void AddNotesAndWarnings(List<string> text, int index)
	{
		if (App.SuppressOutputMessages)
			return;

		for (int count = 0; count < Messages.notesAndWarnings.Count; count++)
		{
			text.Insert(index, Literals.PREPEND_TO_COMMENT + Messages.notesAndWarnings[count]);
			index++;
		}
	}

	/// <summary>
	/// A message is wanted only if it is in the catalog and the setting named by
	/// SeverityAndText.GetNameFromKey is true. True is passed as that lookup's default argument.
	/// </summary>
	public static bool MessageIsWanted(MessageSeverityAndDescription messageValue)
	{
		return messages.ContainsKey(messageValue) && Settings.GetSetting(SeverityAndText.GetNameFromKey(messageValue), true);
	}

	#region Notes and Warnings
	/// <summary>
	/// Removes the raw catalog text, placeholder included. A buffered copy whose "..." was replaced
	/// by a line number does not match, and List.Remove drops only the first equal entry.
	/// </summary>
	internal static void RemoveConversionMessage(MessageSeverityAndDescription messageValue)
	{
		if (Messages.conversionMessages.Contains(messageValue))
			Messages.conversionMessages.Remove(messageValue);

		string textToRemove = messages[messageValue]._messageText;
		if (Messages.notesAndWarnings.Contains(textToRemove))
			Messages.notesAndWarnings.Remove(textToRemove);
	}

	internal static bool DoWeHaveConversionMessage(MessageSeverityAndDescription messageValue)
	{
		return conversionMessages.Contains(messageValue);
	}

	/// <summary>
	/// Passes an empty line number, so catalog texts that contain "..." are skipped.
	/// </summary>
	public static void AddMessage(MessageSeverityAndDescription message_value)
	{
		AddMessage(message_value, "");
	}

	internal static void AddMessage(MessageSeverityAndDescription message_value, string lineNumber)
	{
		if (App.SuppressOutputMessages)
			return;

		if (MessageIsWanted(message_value) == false)
			return;

		AddSeverityNumber(messages[message_value]._messageSeverity);

		string text = messages[message_value]._messageText;
		if (lineNumber.Length == 0 && text.Contains("...") == true)
			return; // Don't want to insert a message like "Line ...:"

		if (lineNumber.Length > 0 && text.Contains("...") == false)
			return; // Don't want to replace "..." in text when there's nothing there (since now there is a specified line number; meaning the message wasn't inserted the 1st time around when we didn't know the line number)

		if (lineNumber.Length > 0)
		{ // Embed line number
			text = text.Replace("...", lineNumber);
		}

		if (notesAndWarnings.Contains(text) == false)
			notesAndWarnings.Add(text);
		// HashSet.Add ignores an id that is already present.
		conversionMessages.Add(message_value);

		if (messages[message_value]._includeCurrentLine == true)
			AddCurrentLine();
	}

	internal static void AddMessage(SeverityAndText.Severity message_value, string labelText)
	{
		AddMessage(message_value, labelText, "");
	}

	/// <summary>
	/// Builds its text from the configured severity prefix plus labelText. It never touches
	/// conversionMessages and never echoes the current line.
	/// </summary>
	internal static void AddMessage(SeverityAndText.Severity message_value, string labelText, string lineNumber)
	{
		if (App.SuppressOutputMessages)
			return;

		AddSeverityNumber(message_value);

		string text = GetTextString(labelText, message_value);
		if (lineNumber.Length == 0 && text.Contains("...") == true)
			return; // Don't want to insert a message like "Line ...:"

		if (lineNumber.Length > 0 && text.Contains("...") == false)
			return; // Don't want to replace "..." in text when there's nothing there (since now there is a specified line number; meaning the message wasn't inserted the 1st time around when we didn't know the line number)

		if (lineNumber.Length > 0)
		{ // Embed line number
			text = text.Replace("...", lineNumber);
		}

		if (notesAndWarnings.Contains(text) == false)
			notesAndWarnings.Add(text);
	}

	public static void AddMessage(StringBuilder message, MessageSeverityAndDescription message_value)
	{
		AddMessage(message, message_value, "");
	}

	/// <summary>
	/// Writes directly into the given builder rather than the buffer. When flagged, the current
	/// line is echoed on every call, because AddCurrentLine(StringBuilder) has no once-only flag.
	/// </summary>
	public static void AddMessage(StringBuilder message, MessageSeverityAndDescription message_value, string lineNumber)
	{
		if (App.SuppressOutputMessages)
			return;

		if (MessageIsWanted(message_value) == false)
			return;

		AddSeverityNumber(messages[message_value]._messageSeverity);

		if (message.Length > 0)
			message.Append("\r\n");

		string text = messages[message_value]._messageText;
		if (lineNumber.Length == 0 && text.Contains("...") == true)
			return; // Don't want to insert a message like "Line ...:"

		if (lineNumber.Length > 0 && text.Contains("...") == false)
			return; // Don't want to replace "..." in text when there's nothing there (since now there is a specified line number; meaning the message wasn't inserted the 1st time around when we didn't know the line number)

		if (lineNumber.Length > 0)
		{ // Embed line number
			text = text.Replace("...", lineNumber);
		}

		message.Append(Literals.PREPEND_TO_COMMENT + text);

		if (messages[message_value]._includeCurrentLine == true)
			AddCurrentLine(message);
	}

	/// <summary>
	/// Does no "..." handling, so labelText is written as given.
	/// </summary>
	public static void AddMessage(StringBuilder message, SeverityAndText.Severity message_value, string labelText)
	{
		if (App.SuppressOutputMessages)
			return;

		AddSeverityNumber(message_value);

		if (message.Length > 0)
			message.Append("\r\n");

		message.Append(Literals.PREPEND_TO_COMMENT + GetTextString(labelText, message_value));
	}

	/// <summary>
	/// Writes the message and its echo straight into the list, without the originalLineAdded limit
	/// that AddCurrentLine() keeps.
	/// </summary>
	internal static void AddMessageWithCurrentLineOnly(List<string> message, MessageSeverityAndDescription message_value)
	{
		if (App.SuppressOutputMessages)
			return;

		if (MessageIsWanted(message_value) == false)
			return;

		AddSeverityNumber(messages[message_value]._messageSeverity);

		message.Add(Literals.PREPEND_TO_COMMENT + messages[message_value]._messageText);

		// The current line is added only if the message is flagged for it
		if (messages[message_value]._includeCurrentLine == true && App.CurrentLine != null)
		{
			string currentLine = App.CurrentLine;

			Helpers.removeDoubleSlashesComments(ref currentLine);
			message.Add(Literals.PREPEND_TO_COMMENT + ORIGINAL_LINE_IS + currentLine.Trim());
		}
	}

	internal static void AddMessage(List<string> message, SeverityAndText.Severity message_value, string labelText)
	{
		if (App.SuppressOutputMessages)
			return;

		AddSeverityNumber(message_value);

		message.Add(Literals.PREPEND_TO_COMMENT + GetTextString(labelText, message_value));
	}

	/// <summary>
	/// List.Insert throws ArgumentOutOfRangeException if index is negative or past message.Count.
	/// </summary>
	internal static void AddMessage(List<string> message, int index, MessageSeverityAndDescription message_value)
	{
		if (App.SuppressOutputMessages)
			return;

		if (MessageIsWanted(message_value) == false)
			return;

		AddSeverityNumber(messages[message_value]._messageSeverity);

		message.Insert(index, Literals.PREPEND_TO_COMMENT + messages[message_value]._messageText);
	}

	internal static void AddMessage(List<string> message, int index, SeverityAndText.Severity message_value, string labelText)
	{
		if (App.SuppressOutputMessages)
			return;

		AddSeverityNumber(message_value);

		message.Insert(index, Literals.PREPEND_TO_COMMENT + GetTextString(labelText, message_value));
	}

	/// <summary>
	/// Nothing separates the existing text from the new comment; the prefix follows it directly.
	/// </summary>
	internal static void AddMessageToString(ref string message, MessageSeverityAndDescription message_value)
	{
		if (App.SuppressOutputMessages)
			return;

		if (MessageIsWanted(message_value) == false)
			return;

		AddSeverityNumber(messages[message_value]._messageSeverity);

		message = message + Literals.PREPEND_TO_COMMENT + messages[message_value]._messageText;
	}

	internal static void AddMessageToString(ref string message, SeverityAndText.Severity message_value, string labelText)
	{
		if (App.SuppressOutputMessages)
			return;

		AddSeverityNumber(message_value);

		message = message + Literals.PREPEND_TO_COMMENT + GetTextString(labelText, message_value);
	}

	// Used in formatting message
	private static string GetTextString(string messageText, SeverityAndText.Severity severity)
	{
		// An unrecognized severity yields an empty string, so callers write a bare comment prefix.
		switch (severity)
		{
			case SeverityAndText.Severity.Note:
                    return Options.Settings.NoteText + messageText;
			case SeverityAndText.Severity.Warning:
                    return Options.Settings.WarningText + messageText;
			case SeverityAndText.Severity.ToDo:
                    return Options.Settings.ToDoText + messageText;
                default:
				return "";
		}
	}

	private static void AddSeverityNumber(SeverityAndText.Severity type)
	{
		// Any other severity leaves every counter unchanged.
		switch (type)
		{
			case SeverityAndText.Severity.Note:
				numNotesInserted = numNotesInserted + 1;
				break;
			case SeverityAndText.Severity.Warning:
				numWarningsInserted = numWarningsInserted + 1;
				break;
			case SeverityAndText.Severity.ToDo:
				numToDosInserted = numToDosInserted + 1;
				break;
		}
	}

	/// <summary>
	/// The flag is set only when a current line exists, so a call made while App.CurrentLine is
	/// null still lets a later call echo the line. Helpers.removeDoubleSlashesComments works on the
	/// line before it is trimmed.
	/// </summary>
	internal static void AddCurrentLine()
	{
		if (App.SuppressOutputMessages)
			return;

		if (originalLineAdded == false && App.CurrentLine != null)
		{
			originalLineAdded = true;
			string text = App.CurrentLine;

			Helpers.removeDoubleSlashesComments(ref text);
			// remove leading and trailing tabs
			notesAndWarnings.Add(ORIGINAL_LINE_IS + text.Trim());
		}
	}

	internal static void AddCurrentLine(StringBuilder text)
	{
		if (App.SuppressOutputMessages)
			return;

		// Returns before the CRLF separator, so a null current line leaves the builder untouched.
		if (App.CurrentLine == null)
			return;

		if (text.Length > 0)
			text.Append("\r\n");

		// Like AddCurrentLine(), a null current line adds nothing, but the output is not limited to
		// once.
		string currentLine = App.CurrentLine;

		Helpers.removeDoubleSlashesComments(ref currentLine);
		// remove leading and trailing tabs
		text.Append(Literals.PREPEND_TO_COMMENT + ORIGINAL_LINE_IS + currentLine.Trim());
	}

	/// <summary>
	/// Rewrites each "(Of " group that has a matching brace into angle brackets, e.g. "List(Of
	/// Integer)" becomes "List&lt;Integer&gt;". Text with no '(' is returned unchanged.
	/// </summary>
	private static string ParseFormatConversionLine(string text)
	{
		if (text.IndexOf('(') == -1)
			return text;

		int index = -1;
		while ((index = Utility.IndexOf(text, "(Of ", index + 1, false, true)) > -1)
		{
			// A -1 result leaves the text as it is, and the search moves on from index + 1.
			int endIndex = BraceMatching.getMatchingBrace(text, index);
			if (endIndex > -1)
			{
				// potentially a cast or something else with parenthesis and 'Of' in them
				text = Utility.ReplaceCharInStringAt(text, endIndex, 1, ">");
				text = Utility.ReplaceCharInStringAt(text, index, "(Of ".Length, "<");
			}
		}

		return text;
	}
	#endregion // Notes and Warnings

	/// <summary>
	/// Removes only the first buffered item that contains removeText as a substring. Returning
	/// right after Remove stops the foreach from going on over a list that has changed.
	/// </summary>
	internal static void RemoveConversionMessage(string removeText)
	{
		foreach (string item in notesAndWarnings)
			if (item.Contains(removeText))
			{
				notesAndWarnings.Remove(item);
				return;
			}
	}

	public static string ContinueManuallyText
	{
		get { return "Conversion completed."; }
	}

	/// <summary>
	/// Each HiddenText method returns the result of Scrambler.Unscramble on a fixed string.
	/// DebuggerHidden makes the debugger step over it.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText1()
	{
		return Scrambler.Unscramble("ibsesrearwotgfeobsa ostichpte leesauc nootp ndrepzcihraoahrteumac redniot Methrtl ktwoanp fsoio sdaenrcertbndeo nerdbosce rneomidtsacrottsdilgeepra uerhnTTsid");
	}

	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText2()
	{
		return Scrambler.Unscramble("yHClVmotMhk.ocPrnLtN");
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText3()
	{
		return Scrambler.Unscramble("pOr.jcmnbId x,psunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe c©xtUhygrirrRyopkopCgVon");
	}

	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText4()
	{
		return Scrambler.Unscramble(HiddenText4Source());
	}

	/// <summary>
	/// Returns its fixed string unchanged; HiddenText4 passes it to Scrambler.Unscramble.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText4Source()
	{
		return "UmneSdOoHCl EgzeqRN JdwrNa dRndaKtGSQjCs";
	}

	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText5()
	{
		return Scrambler.Unscramble(HiddenText5Source());
	}

	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText5Source()
	{
		return "uyhrsenbPmGugNn GrkegdQrWOwnSH";
	}

	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText6()
	{
		return Scrambler.Unscramble(HiddenText6Source());
	}

	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText6Source()
	{
		return "XppyPrXtinwER DeQdToKCY KgfeFRh Ntvah ustkociiETxDfB";
	}

	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText7Source()
	{
		return "klaeSdKoqCf egbeBRi NdAeptUardmiBlGaTvznxIsXDs";
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText8()
	{
		return Scrambler.Unscramble(HiddenText8Source());
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText8Source()
	{
		return "Sochmcmtdiawpsp sltloihkehoP";
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText9()
	{
		return Scrambler.Unscramble(HiddenText9Source());
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText9Source()
	{
		return "iso?!riestjruebvpneoacq lswiphftz cetdiawmp soghkWehoP";
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText10()
	{
		return Scrambler.Unscramble("pOrsunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe UtycrartRnoopCgVon");
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText11()
	{
		return Scrambler.Unscramble("LbLebtCijsYbxeDwL CrzuuoJ RtViVssiPvp C,lnsoQiEtcixdFEO vmvuSiGmoemrePo WezhptA peOshaIhDcCrMuppo aozTIUwz");
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText12()
	{
		return Scrambler.Unscramble("CXlnMoAiltriudDEK XePeYrWFd veKhbtu wrOotfm  tvuYpzttuEor hdVeowVoAlBlCaF deXhHtE pfzoR GdBnPEaptS");
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText13()
	{
		return Scrambler.Unscramble("LBHnooHiTtaipdCEn weLeKrgFrvUk");
	}

	[System.Diagnostics.DebuggerHidden]
	internal static string HiddenText14()
	{
		return Scrambler.Unscramble("BQ tmuUpMtRuMoW rnBoAiqsprAeavcnHoocn SsUtKiomiiblRJLe");
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText15()
	{
		return Scrambler.Unscramble("AS tkedpapPianCsS prreYpc jsPeHnKiKlAODj");
	}

	[System.Diagnostics.DebuggerHidden]
	public static string HiddenText16()
	{
		return Scrambler.Unscramble("W LeTlBiKfT OrjeWpD lsUeRnPiPlVTIY");
	}

	/// <summary>
	/// Returns the same "..." placeholder that the AddMessage overloads replace with a line number.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static string EllipsisText()
	{
		return "...";
	}

	/// <summary>
	/// When not buffering, the label goes into text, followed by the raw current line, which is
	/// neither trimmed nor stripped of comments. Otherwise the label is buffered and the line is
	/// echoed at most once.
	/// </summary>
	internal static void AddCouldNotConvertMessage(StringBuilder text, bool addToNotesAndWarnings, Exception ex)
	{
		if (App.SuppressOutputMessages)
			return;

		if (addToNotesAndWarnings == false)
		{
			AddMessage(text, SeverityAndText.Severity.ToDo, "The following line could not be converted:");
			text.Append("\r\n" + App.CurrentLine);
			return;
		}

		AddMessage(SeverityAndText.Severity.ToDo, "The following line could not be converted:");
		AddCurrentLine();
	}

	internal static void AddCouldNotConvertLine(StringBuilder text)
	{
		if (App.SuppressOutputMessages)
			return;

		// No message is written once App.Canceled is set.
		if (App.Canceled)
			return;

		AddMessage(text, SeverityAndText.Severity.ToDo, "The following line could not be converted:");
		// The current line is appended as is, not as a comment, after a CRLF.
		text.Append("\r\n" + App.CurrentLine);
	}

} // class Messages
