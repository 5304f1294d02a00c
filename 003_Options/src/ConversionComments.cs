/*
 * Collects and emits conversion comments (notes, warnings and to-do items) for the line being
 * converted, and keeps running counts per severity. Comment text comes either from the definition
 * table, keyed by CommentType and filled by LanguageComments in the static constructor, or from
 * caller text that FormatComment prefixes by severity. Add queues text in a static pending list,
 * which the AppendPending, AddPending and InsertPending methods later copy into a builder or line
 * list; Append, AddToList and AddToLine write at once instead. All state is static and shared:
 * pending comments, added types and the original-line flag last until Clear, and counts last until
 * ResetCounts. App.NoComments turns the writing and queuing methods into no-ops.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

internal static class ConversionComments
{
	/// <summary>
	/// Text put before the cleaned current line when that line is echoed as a comment.
	/// </summary>
	public const string OriginalLinePrefix = "ORIGINAL LINE: ";
	/// <summary>
	/// Running per-severity totals, raised by IncrementCount on each call that gets past the
	/// NoComments and enabled checks, and zeroed only by ResetCounts.
	/// </summary>
	private static int noteCount;
	private static int warningCount;
	private static int toDoCount;
	private static readonly Dictionary<CommentType, CommentDefinition> commentDefinitions;

	/// <summary>
	/// Set once AddOriginalLine queues the current line, so a line is queued at most once until
	/// Clear.
	/// </summary>
	private static bool originalLineAdded;
	/// <summary>
	/// Comment texts stored without the comment marker; the marker, a hash or an indent is added
	/// when they are copied out.
	/// </summary>
	private static readonly List<string> pendingComments;
	/// <summary>
	/// Types queued by Add(CommentType, ...), queried by Contains.
	/// </summary>
	private static readonly HashSet<CommentType> addedCommentTypes;

	static ConversionComments()
	{
		commentDefinitions = new Dictionary<CommentType, CommentDefinition>();
		pendingComments = new List<string>();
		addedCommentTypes = new HashSet<CommentType>();
		// The table is filled here before any lookup; methods that index it directly throw
		// KeyNotFoundException for a type that was never added.
		LanguageComments.AddCommentDefinitions(commentDefinitions);
	}

	public static void AddCommentDefinitions(Dictionary<CommentType, CommentDefinition> results)
	{
		// Dictionary.Add throws ArgumentException if the target already holds InvalidSyntax.
		results.Add(CommentType.InvalidSyntax, new CommentDefinition("The following line uses invalid syntax:", SeverityLevel.ToDo, false));
	}
	/// <summary>
	/// Reports totals since the last ResetCounts.
	/// </summary>
	public static void GetCommentCounts(out int noteComments, out int warningComments, out int toDoComments)
	{
		noteComments = noteCount;
		warningComments = warningCount;
		toDoComments = toDoCount;
	}

	public static IReadOnlyDictionary<CommentType, CommentDefinition> Comments
	{
		get
		{
			return commentDefinitions;
		}
	}

	/// <summary>
	/// True when the line, after leading whitespace, starts with the comment marker followed by the
	/// note, warning or to-do prefix, and a following line exists that does not start with the
	/// marker. For the last line i + 1 equals the count, so the answer is false.
	/// </summary>
	public static bool IsTrailingConversionComment(string line, List<string> inputLines, int i)
	{
		if (i + 1 < inputLines.Count && !StringHelper.StartsWithAt(inputLines[i + 1], 0, App.CommentMarker, true, true, true))
		{
			var trimmed = line.TrimStart();
			if (TextMatching.StartsWith(trimmed, App.CommentMarker))
			{
				if (TextMatching.StartsWith(trimmed, App.CommentMarker + Options.CommentPrefixes.NotePrefix) ||
					TextMatching.StartsWith(trimmed, App.CommentMarker + Options.CommentPrefixes.WarningPrefix) ||
					TextMatching.StartsWith(trimmed, App.CommentMarker + Options.CommentPrefixes.ToDoPrefix))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Zeroes only the counts; pending comments are left for Clear.
	/// </summary>
	public static void ResetCounts()
	{
		noteCount = 0;
		warningCount = 0;
		toDoCount = 0;
	}
	/// <summary>
	/// Drops the per-line state; the counts are kept.
	/// </summary>
	public static void Clear()
	{
		originalLineAdded = false;
		pendingComments.Clear();
		addedCommentTypes.Clear();
	}
	/// <summary>
	/// Writes each pending comment behind the comment marker, adding a newline only when the
	/// builder already holds text, so an empty builder gets no leading newline. The comments stay
	/// queued afterwards.
	/// </summary>
	public static void AppendPendingComments(StringBuilder sb)
	{
		if (App.NoComments)
			return;

		for (var i = 0; i < pendingComments.Count; i++)
		{
			if (sb.Length > 0)
			{
				sb.Append(Environment.NewLine);
			}
			sb.Append(App.CommentMarker + pendingComments[i]);
		}
	}

	/// <summary>
	/// Same as AppendPendingComments, but each entry starts with '#' instead of App.CommentMarker.
	/// </summary>
	public static void AppendPendingHashComments(StringBuilder sb)
	{
		if (App.NoComments)
			return;

		for (var i = 0; i < pendingComments.Count; i++)
		{
			if (sb.Length > 0)
			{
				sb.Append(Environment.NewLine);
			}
			sb.Append("#" + pendingComments[i]);
		}
	}

	/// <summary>
	/// Puts indent before the marker on every entry.
	/// </summary>
	public static void AppendPendingComments(StringBuilder sb, string indent)
	{
		if (App.NoComments)
			return;

		for (var i = 0; i < pendingComments.Count; i++)
		{
			if (sb.Length > 0)
			{
				sb.Append(Environment.NewLine);
			}
			sb.Append(indent + App.CommentMarker + pendingComments[i]);
		}
	}

	public static void AddPendingComments(List<string> list)
	{
		if (App.NoComments)
			return;

		for (var i = 0; i < pendingComments.Count; i++)
		{
			list.Add(App.CommentMarker + pendingComments[i]);
		}
	}

	/// <summary>
	/// Inserts at consecutive positions so the order is kept: with pending [A, B] and index 3, A
	/// lands at 3, B at 4, and insertCount is 2. The count is 0 when comments are off or none are
	/// pending.
	/// </summary>
	public static void InsertPendingComments(List<string> list, int index, out int insertCount)
	{
		if (App.NoComments)
		{
			insertCount = 0;
			return;
		}

		insertCount = 0;

		for (var i = 0; i < pendingComments.Count; i++)
		{
			insertCount++;
			list.Insert(index, App.CommentMarker + pendingComments[i]);
			index++;
		}
	}

	public static void InsertPendingComments(List<string> list, int index)
	{
		if (App.NoComments)
			return;

		for (var i = 0; i < pendingComments.Count; i++)
		{
			list.Insert(index, App.CommentMarker + pendingComments[i]);
			index++;
		}
	}

	public static bool IsCommentEnabled(CommentType comment)
	{
		// A type is enabled only if it has a definition and TorbeLio.GetBoolean returns true for
		// its setting name.
		return commentDefinitions.ContainsKey(comment) && TorbeLio.GetBoolean(CommentDefinition.GetSettingName(comment), true);
	}

	public static void RemoveComment(CommentType comment)
	{
		if (addedCommentTypes.Contains(comment))
		{
			addedCommentTypes.Remove(comment);
		}

		// Throws KeyNotFoundException for an undefined type. Only the bare definition text is
		// matched, so a queued copy whose placeholder was filled in stays; the string overload
		// removes those.
		string text = commentDefinitions[comment].Text;

		if (pendingComments.Contains(text))
		{
			pendingComments.Remove(text);
		}
	}

	public static bool Contains(CommentType comment)
	{
		return addedCommentTypes.Contains(comment);
	}

	public static void Add(CommentType comment)
	{
		Add(comment, "");
	}

	/// <summary>
	/// Queues the definition text without a severity prefix. A text holding the '...' placeholder
	/// needs a non-empty param, and one without it needs an empty param; otherwise nothing is
	/// queued. For a text 'Cannot convert ...' and param 'goto', 'Cannot convert goto' is queued.
	/// An identical text is queued once, but the type is still recorded.
	/// </summary>
	public static void Add(CommentType comment, string param)
	{
		if (App.NoComments)
			return;

		if (!IsCommentEnabled(comment))
			return;

		IncrementCount(commentDefinitions[comment].Severity);

		string text = commentDefinitions[comment].Text;

		if (param.Length == 0 && text.Contains("..."))
			return;

		if (param.Length > 0 && !text.Contains("..."))
			return;

		if (param.Length > 0)
			text = text.Replace("...", param);

		if (!pendingComments.Contains(text))
			pendingComments.Add(text);

		addedCommentTypes.Add(comment);

		// The original line is queued after the comment, and only once per line.
		if (commentDefinitions[comment].IncludeOriginalLine)
		{
			AddOriginalLine();
		}
	}

	public static void Add(SeverityLevel severityLevel, string commentText)
	{
		Add(severityLevel, commentText, "");
	}

	/// <summary>
	/// Same placeholder rules as the CommentType overload, but checked after the severity prefix is
	/// added; this overload records no type and never queues the original line.
	/// </summary>
	public static void Add(SeverityLevel severityLevel, string commentText, string param)
	{
		if (App.NoComments)
			return;

		IncrementCount(severityLevel);

		string text = FormatComment(commentText, severityLevel);

		if (param.Length == 0 && text.Contains("..."))
			return;

		if (param.Length > 0 && !text.Contains("..."))
			return;

		if (param.Length > 0)
			text = text.Replace("...", param);

		if (!pendingComments.Contains(text))
			pendingComments.Add(text);
	}

	public static void Append(StringBuilder sb, CommentType comment)
	{
		Append(sb, comment, "");
	}

	/// <summary>
	/// Writes straight into the builder instead of the pending list, with the same placeholder
	/// rules. When the definition asks for the original line, it follows on its own line via
	/// AppendOriginalLine, which ignores the once-per-line flag.
	/// </summary>
	public static void Append(StringBuilder sb, CommentType comment, string param)
	{
		if (App.NoComments)
			return;

		if (!IsCommentEnabled(comment))
			return;

		IncrementCount(commentDefinitions[comment].Severity);

		if (sb.Length > 0)
		{
			sb.Append(Environment.NewLine);
		}

		string text = commentDefinitions[comment].Text;

		if (param.Length == 0 && text.Contains("..."))
			return;

		if (param.Length > 0 && !text.Contains("..."))
			return;

		if (param.Length > 0)
			text = text.Replace("...", param);

		sb.Append(App.CommentMarker + text);

		if (commentDefinitions[comment].IncludeOriginalLine)
		{
			AppendOriginalLine(sb);
		}
	}

	/// <summary>
	/// Writes the marker and prefixed text at once; there is no placeholder handling, so any '...'
	/// stays literal.
	/// </summary>
	public static void Append(StringBuilder sb, SeverityLevel severityLevel, string commentText)
	{
		if (App.NoComments)
			return;

		IncrementCount(severityLevel);

		if (sb.Length > 0)
		{
			sb.Append(Environment.NewLine);
		}

		sb.Append(App.CommentMarker + FormatComment(commentText, severityLevel));
	}

	/// <summary>
	/// Adds the definition text as it is, with no placeholder substitution and no record in the
	/// added types.
	/// </summary>
	public static void AddToList(List<string> list, CommentType comment)
	{
		if (App.NoComments)
			return;

		if (!IsCommentEnabled(comment))
			return;

		IncrementCount(commentDefinitions[comment].Severity);

		list.Add(App.CommentMarker + commentDefinitions[comment].Text);

		if (commentDefinitions[comment].IncludeOriginalLine && App.CurrentLine != null)
		{
			// Like AddOriginalLine, a null current line adds nothing, but this does not set the
			// once-per-line flag, so every call adds the line again.
			string line = App.CurrentLine;
			LineCleaner.Clean(ref line);
			list.Add(App.CommentMarker + OriginalLinePrefix + line.Trim());
		}
	}

	public static void AddToList(List<string> list, SeverityLevel severityLevel, string commentText)
	{
		if (App.NoComments)
			return;

		IncrementCount(severityLevel);

		list.Add(App.CommentMarker + FormatComment(commentText, severityLevel));
	}

	/// <summary>
	/// Inserts a single entry at index; unlike the other CommentType list overload, it never adds
	/// the original line.
	/// </summary>
	public static void AddToList(List<string> list, int index, CommentType comment)
	{
		if (App.NoComments)
			return;

		if (!IsCommentEnabled(comment))
			return;

		IncrementCount(commentDefinitions[comment].Severity);

		list.Insert(index, App.CommentMarker + commentDefinitions[comment].Text);
	}

	public static void AddToList(List<string> list, int index, SeverityLevel severityLevel, string commentText)
	{
		if (App.NoComments)
			return;

		IncrementCount(severityLevel);

		list.Insert(index, App.CommentMarker + FormatComment(commentText, severityLevel));
	}

	/// <summary>
	/// Concatenates the marker and text onto the end of the line with no separator added, so any
	/// spacing must come from App.CommentMarker or the line itself.
	/// </summary>
	public static void AddToLine(ref string line, CommentType comment)
	{
		if (App.NoComments)
			return;

		if (!IsCommentEnabled(comment))
			return;

		IncrementCount(commentDefinitions[comment].Severity);

		line = line + App.CommentMarker + commentDefinitions[comment].Text;
	}

	public static void AddToLine(ref string line, SeverityLevel severityLevel, string commentText)
	{
		if (App.NoComments)
			return;

		IncrementCount(severityLevel);

		line = line + App.CommentMarker + FormatComment(commentText, severityLevel);
	}

	/// <summary>
	/// Chooses the prefix by severity; any other level yields an empty string, which drops the
	/// text.
	/// </summary>
	private static string FormatComment(string text, SeverityLevel severityLevel)
	{
		switch (severityLevel)
		{
			case SeverityLevel.Note:
				return Options.CommentPrefixes.NotePrefix + text;
			case SeverityLevel.Warning:
				return Options.CommentPrefixes.WarningPrefix + text;
			case SeverityLevel.ToDo:
				return Options.CommentPrefixes.ToDoPrefix + text;
			default:
				return "";
		}
	}
	/// <summary>
	/// Levels other than these three leave every count unchanged.
	/// </summary>
	private static void IncrementCount(SeverityLevel severityLevel)
	{
		switch (severityLevel)
		{
			case SeverityLevel.Note:
				noteCount++;
				break;

			case SeverityLevel.Warning:
				warningCount++;
				break;

			case SeverityLevel.ToDo:
				toDoCount++;
				break;
		}
	}
	/// <summary>
	/// Queues the cleaned, trimmed current line after the prefix. The flag is set only when a line
	/// is actually queued, so a call while CurrentLine is null does not block a later one.
	/// </summary>
	public static void AddOriginalLine()
	{
		if (App.NoComments)
			return;

		if (!originalLineAdded && App.CurrentLine != null)
		{
			originalLineAdded = true;

			string line = App.CurrentLine;
			LineCleaner.Clean(ref line);

			pendingComments.Add(OriginalLinePrefix + line.Trim());
		}
	}

	public static void AppendOriginalLine(StringBuilder sb)
	{
		if (App.NoComments || App.CurrentLine == null)
			return;

		if (sb.Length > 0)
		{
			sb.Append(Environment.NewLine);
		}

		// A null current line adds nothing; the once-per-line flag is ignored, so each call
		// writes the line again.
		string line = App.CurrentLine;
		LineCleaner.Clean(ref line);

		sb.Append(App.CommentMarker + OriginalLinePrefix + line.Trim());
	}

	/// <summary>
	/// Removes the first pending comment that contains text as a substring, which also matches
	/// texts whose placeholder was filled in. The break ends the loop right after the removal,
	/// because continuing to enumerate a changed List throws InvalidOperationException.
	/// </summary>
	public static void RemoveComment(string text)
	{
		foreach (string line in pendingComments)
		{
			if (line.Contains(text))
			{
				pendingComments.Remove(line);
				break;
			}
		}
	}

	/// <summary>
	/// A fixed text that does not depend on any state.
	/// </summary>
	public static string CompletedMessage
	{
		get
		{
			return "Conversion completed.";
		}
	}

	/// <summary>
	/// Each DecodedText method returns StringDecoder.Decode of a fixed literal, given either inline
	/// or by the matching EncodedText method; DebuggerHidden keeps the debugger from stopping
	/// inside them.
	/// </summary>
	[DebuggerHidden()]
	public static string DecodedText1()
	{
		return StringDecoder.Decode("ibsesrearwotgfeobsa ostichpte leesauc nootp ndrepzcihraoahrteumac redniot Methrtl ktwoanp fsoio sdaenrcertbndeo nerdbosce rneomidtsacrottsdilgeepra uerhnTTsid");
	}

	[DebuggerHidden()]
	public static string DecodedText2()
	{
		return StringDecoder.Decode("yHClVmotMhk.ocPrnLtN");
	}

	[DebuggerHidden()]
	public static string DecodedText3()
	{
		return StringDecoder.Decode("pOr.jcmnbId x,psunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe c©xtUhygrirrRyopkopCgVon");
	}

	[DebuggerHidden()]
	public static string DecodedText4()
	{
		// Decodes the literal from EncodedText4, so the two must stay paired.
		return StringDecoder.Decode(EncodedText4());
	}

	[DebuggerHidden()]
	public static string EncodedText4()
	{
		return "UmneSdOoHCl EgzeqRN JdwrNa dRndaKtGSQjCs";
	}

	[DebuggerHidden()]
	public static string DecodedText5()
	{
		return StringDecoder.Decode(EncodedText5());
	}

	[DebuggerHidden()]
	public static string EncodedText5()
	{
		return "uyhrsenbPmGugNn GrkegdQrWOwnSH";
	}

	[DebuggerHidden()]
	public static string DecodedText6()
	{
		return StringDecoder.Decode(EncodedText6());
	}

	[DebuggerHidden()]
	public static string EncodedText6()
	{
		return "XppyPrXtinwER DeQdToKCY KgfeFRh Ntvah ustkociiETxDfB";
	}

	/// <summary>
	/// This pair has no DebuggerHidden attribute, unlike its neighbours.
	/// </summary>
	public static string DecodedText7()
	{
		return StringDecoder.Decode(EncodedText7());
	}

	public static string EncodedText7()
	{
		return "CabsckJcViLTg dncooiQsWnreltnxwEfoEw";
	}

	[DebuggerHidden()]
	public static string DecodedText8()
	{
		return StringDecoder.Decode("SVWGzDC3J4B1n3v5XJxl");
	}

	[DebuggerHidden()]
	public static string DecodedText9()
	{
		return StringDecoder.Decode(EncodedText9());
	}

	[DebuggerHidden()]
	public static string EncodedText9()
	{
		return "eUJnNopiqtnpgiUrwcAsWbJubSm MlhaVnFoAiStnowmLotrHPQYQd";
	}

	[DebuggerHidden()]
	public static string DecodedText10()
	{
		return StringDecoder.Decode("YsydkestvaAvriOtzcCaY XwRojnC xsbim jnSoQiXtspMicrHcisQbwuhsH bmCufiwmJeNrYPa hlWaonpoqiTtLoFmboTrMpQ QrquVogYufxp");
	}

	[DebuggerHidden()]
	public static string EncodedText10()
	{
		return "klaeSdKoqCf egbeBRi NdAeptUardmiBlGaTvznxIsXDs";
	}

	[DebuggerHidden()]
	public static string DecodedText11()
	{
		return StringDecoder.Decode(EncodedText11());
	}

	[DebuggerHidden()]
	public static string EncodedText11()
	{
		return "Sochmcmtdiawpsp sltloihkehoP";
	}

	[DebuggerHidden()]
	public static string DecodedText12()
	{
		return StringDecoder.Decode(EncodedText12());
	}

	[DebuggerHidden()]
	public static string EncodedText12()
	{
		return "iso?!riestjruebvpneoacq lswiphftz cetdiawmp soghkWehoP";
	}

	[DebuggerHidden()]
	public static string DecodedText13()
	{
		return StringDecoder.Decode("pOrsunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe UtycrartRnoopCgVon");
	}

	[DebuggerHidden()]
	public static string DecodedText14()
	{
		return StringDecoder.Decode("le#httrikws ddnevrmeoppmuait# wnbedembm dsnacha xnvoeigtsiadnEY sewehroFr eseifhttn dfaos rtrirmfiklf deanoiile bm#udmoipxratmj kedhaTObst");
	}

	[DebuggerHidden()]
	public static string DecodedText15()
	{
		return StringDecoder.Decode("LbLebtCijsYbxeDwL CrzuuoJ RtViVssiPvp C,lnsoQiEtcixdFEO vmvuSiGmoemrePo WezhptA peOshaIhDcCrMuppo aozTIUwz");
	}

	[DebuggerHidden()]
	public static string DecodedText16()
	{
		return StringDecoder.Decode("CXlnMoAiltriudDEK XePeYrWFd veKhbtu wrOotfm  tvuYpzttuEor hdVeowVoAlBlCaF deXhHtE pfzoR GdBnPEaptS");
	}

	[DebuggerHidden()]
	public static string DecodedText17()
	{
		return StringDecoder.Decode("LBHnooHiTtaipdCEn weLeKrgFrvUk");
	}

	[DebuggerHidden()]
	public static string DecodedText18()
	{
		return StringDecoder.Decode("BQ tmuUpMtRuMoW rnBoAiqsprAeavcnHoocn SsUtKiomiiblRJLe");
	}

	[DebuggerHidden()]
	public static string DecodedText19()
	{
		return StringDecoder.Decode("AS tkedpapPianCsS prreYpc jsPeHnKiKlAODj");
	}

	[DebuggerHidden()]
	public static string DecodedText20()
	{
		return StringDecoder.Decode("W LeTlBiKfT OrjeWpD lsUeRnPiPlVTIY");
	}

	/// <summary>
	/// Returns the same three-character placeholder that Add and Append replace with their param.
	/// </summary>
	[DebuggerHidden()]
	public static string Ellipsis()
	{
		return "...";
	}

	/// <summary>
	/// With no conversion, the to-do comment and the raw current line go straight into sb, with the
	/// line neither cleaned nor marked. Otherwise both are queued as pending, and the line is
	/// cleaned, prefixed and queued only once per line.
	/// </summary>
	public static void AddNotConvertedComment(StringBuilder sb, bool conversionOccurred, Exception e)
	{
		if (App.NoComments)
			return;

		if (!conversionOccurred)
		{
			Append(sb, SeverityLevel.ToDo, "The following line could not be converted:");
			// A null current line adds only the newline, since string concatenation treats null as
			// empty.
			sb.Append(Environment.NewLine + App.CurrentLine);
		}
		else
		{
			Add(SeverityLevel.ToDo, "The following line could not be converted:");
			AddOriginalLine();
		}
	}
	/// <summary>
	/// Works like the first branch above, but is skipped when App.OmitUnconvertedLines is set.
	/// </summary>
	public static void AppendNotConvertedComment(StringBuilder sb)
	{
		if (!App.NoComments && !App.OmitUnconvertedLines)
		{
			Append(sb, SeverityLevel.ToDo, "The following line could not be converted:");
			sb.Append(Environment.NewLine + App.CurrentLine);
		}
	}
}
