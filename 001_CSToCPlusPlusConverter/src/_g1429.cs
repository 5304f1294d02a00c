/*
 * Rewrites C# source into a normalized layout, one line at a time. _g1443 splits the code into a
 * list of lines and first folds verbatim and raw string literals onto single lines, using
 * placeholder marker tokens. It then walks the list once, joining or splitting statements, turning
 * `=>` bodies and switch expressions into braced blocks, and rewriting nullable, null-conditional,
 * `??=` and keyword syntax. Helpers edit the shared list in place: they insert lines after the
 * current index and overwrite consumed lines with the sentinel "ignore", which every pass skips.
 * Leading top-level statements are held back and may be wrapped in a generated Program class; the
 * rebuilt lines are joined with CRLF.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

/// <summary>
/// All state is static. The two keyword sets are filled once by the static constructor and only
/// read afterwards, by EscapeKeywords.
/// </summary>
internal static class _g1429
{
	/// <summary>
	/// Common text at the start of every placeholder marker below; the markers keep literal content
	/// intact while the line-based rewrites run.
	/// </summary>
	public const string _g1430 = "DorbevoTempVerbatim";

	/// <summary>
	/// Opening marker, placed directly after the opening quote when a verbatim or raw literal is
	/// folded into an ordinary quoted string.
	/// </summary>
	public const string Copyright_LorriVik_g1431 = "DorbevoTempVerbatimOpenTag";

	/// <summary>
	/// Closing marker, placed directly before the closing quote of a folded literal.
	/// </summary>
	public const string _g1432 = "DorbevoTempVerbatimCloseTag";

	/// <summary>
	/// Stands in for a literal double quote: a doubled quote in a verbatim string, or any quote
	/// inside a raw literal.
	/// </summary>
	public const string _g1433 = "DorbevoTempVerbatimDoubleQuote";

	/// <summary>
	/// Inserted wherever two physical lines of a multi-line literal were joined, so the line break
	/// can be restored from the single folded line.
	/// </summary>
	public const string _g1434 = "DorbevoTempVerbatimStringLiteralLineJoin";

	/// <summary>
	/// Stands in for a backslash inside a folded literal, so the backslash is not read as an escape
	/// once the literal is an ordinary string.
	/// </summary>
	public const string _g1435 = "DorbevoTempVerbatimBackslash";

	/// <summary>
	/// Characters that get a space inserted between them and the _g564 token searched for in
	/// _g1443, so that the token never runs straight into an operator.
	/// </summary>
	private static readonly string[] NegationFollowers = new string[] {"&", "|", "!", "~", "%", "^", "+", "-", "*", "/", "=", "<", ">"};
	/// <summary>
	/// Keywords that EscapeKeywords prefixes with "@". Which words go here depends on App._g8 when
	/// the type is first initialized.
	/// </summary>
	private static readonly System.Collections.Generic.HashSet<string> EscapedKeywords = new System.Collections.Generic.HashSet<string>();
	/// <summary>
	/// Filled only in App._g8 mode, with keywords that also appear in _g3023._g3052. They are
	/// escaped only when the source spelling differs in case from the keyword.
	/// </summary>
	private static readonly System.Collections.Generic.HashSet<string> CaseVariantKeywords = new System.Collections.Generic.HashSet<string>();

	/// <summary>
	/// Type names, both short and fully qualified, after which ConvertIndexInitializers looks for
	/// `[key] = value` entries inside a brace initializer.
	/// </summary>
	private static readonly List<string> DictionaryTypeNames = new List<string>()
	{
		"Dictionary",
		"System.Collections.Generic.Dictionary",
		"IDictionary",
		"System.Collections.Generic.IDictionary",
		"SortedDictionary",
		"System.Collections.Generic.SortedDictionary"
	};
	/// <summary>
	/// If the word just before a get or set equals one of these modifier texts, EscapeKeywords
	/// treats the get/set as an accessor and leaves it unescaped. FixModifierOrder uses the same
	/// five texts as its leading modifiers.
	/// </summary>
	private static readonly string[] AccessorPrefixes = new string[] {_g564._g600, _g564._g602, _g564.Copyright_LorriVik_g601 + " " + _g564.Copyright_LorriVik_g591, _g564.Copyright_LorriVik_g601, _g564.Copyright_LorriVik_g591};

	/// <summary>
	/// EvaluateLineBreak stops its scan at these characters: quotes start literals it must skip,
	/// and the rest can end or open a statement.
	/// </summary>
	private static readonly char[] StatementBreakChars = new char[] {'"', '\'', ';', '}', '{', '[', '('};

	/// <summary>
	/// Runs once, on first use of the type. The mode is read at that moment, so changing App._g8
	/// later does not rebuild the sets.
	/// </summary>
	static _g1429()
	{
		// In this mode each keyword goes into exactly one of the two sets; the case-variant set
		// stays empty in the other mode.
		if (App._g8)
		{
			foreach (string keyword in _g3023._g3050)
			{
				if (!_g3023._g3052.Contains(keyword))
				{
					EscapedKeywords.Add(keyword);
				}
				else
				{
					CaseVariantKeywords.Add(keyword);
				}
			}
		}
		else
		{
			// In this mode keywords that also appear in _g3023._g3052 are not escaped at all.
			foreach (string keyword in _g3023.Copyright_LorriVik_g3051)
			{
				if (!_g3023._g3052.Contains(keyword))
				{
					EscapedKeywords.Add(keyword);
				}
			}
		}
	}

	/// <summary>
	/// Has no body; a call only forces the static constructor to run if it has not run yet.
	/// </summary>
	public static void _g1205()
	{
	}

	/// <summary>
	/// Passes every line that is not a comment and not "ignore" to ConvertRawStringLiteral. That
	/// method can insert lines after i and mark later lines "ignore", so Count is reread on each
	/// round.
	/// </summary>
	private static void ConvertRawStringLiterals(List<string> lines)
	{
		// Starting at -1 and incrementing at the top of the loop keeps every `continue` moving on
		// to the next line.
		int i = -1;
		while (i < lines.Count - 1)
		{
			if (App._g69)
			{
				return;
			}
			i++;

			if (lines[i] == "ignore")
			{
				continue;
			}
			// The trailing CR is trimmed, and the line is passed through _g4034's method before
			// the search, so the opening quotes are looked for in cleaned text.
			string line = lines[i].TrimEnd('\r');
			if (Copyright_LorriVik_g3376._g3400(line, 0, _g273._g275, true, true, true))
			{
				continue;
			}
			_g4034.Copyright_LorriVik_g4056(ref line);
			ConvertRawStringLiteral(ref line, lines, i);
			lines[i] = line;
		}
	}

	/// <summary>
	/// Folds one raw literal that opens on this line into a single ordinary quoted string on the
	/// same line. All content lines are appended and then marked "ignore". If no opening quotes or
	/// no closing delimiter line is found, the line is left untouched.
	/// </summary>
	private static void ConvertRawStringLiteral(ref string line, List<string> lines, int lineIndex)
	{
		// Only the first run of three quotes on the line is handled; -1 means there is none.
		int quoteIndex = Copyright_LorriVik_g3376._g3422(line, "\"\"\"", 0, false, true);
		if (quoteIndex == -1)
		{
			return;
		}

		// Counts the `$` signs just before the quotes. When there are two or more, they are
		// collapsed to one `$`: for `$$"""` dollarCount is 2, the line becomes `$"""`, and
		// quoteIndex moves back by 1. Brace handling below uses dollarCount to tell holes from
		// literal braces.
		int dollarCount = 0;
		if (quoteIndex > 0)
		{
			int firstDollar = -1;
			for (int j = quoteIndex - 1; j > 0; j--)
			{
				if (line[j] == '$')
				{
					dollarCount++;
					firstDollar = j;
				}
				else if (dollarCount > 1)
				{
					line = Copyright_LorriVik_g3376._g3417(line, firstDollar, dollarCount, "$");
					quoteIndex -= dollarCount - 1;

					break;
				}
				else
				{
					break;
				}
			}
		}

		// The delimiter is as long as the opening run of quotes. `""""` makes quoteCount 4, so
		// only four quotes in a row close the literal.
		int quoteCount = "\"\"\"".Length;

		string delimiter = null;

		int contentStart = quoteIndex + "\"\"\"".Length;
		// Nothing follows the quotes, so the literal spans lines and uses the plain three-quote
		// delimiter.
		if (contentStart == line.Length)
		{
			delimiter = "\"\"\"";
		}
		else
		{
			for (int j = contentStart; j < line.Length; j++)
			{
				if (line[j] != '"')
				{
					break;
				}
				quoteCount++;
				contentStart++;
			}

			delimiter = Copyright_LorriVik_g3376.Copyright_LorriVik_g3446(quoteCount, "\"");

			// Content after the opening quotes means a single-line literal. It is split into three
			// lines: the opening quotes, the content, and the delimiter plus the rest. The
			// multi-line path below then handles both forms the same way.
			if (contentStart != line.Length)
			{
				int closeIndex = _g1010._g1019(line, delimiter, contentStart);
				if (closeIndex > -1)
				{
					if (closeIndex + delimiter.Length < line.Length)
					{
						// Extra quote characters right after the found delimiter move closeIndex
						// to the right, so quotes at the end of the content stay inside the
						// literal.
						for (int j = closeIndex + delimiter.Length; j < line.Length; j++)
						{
							if (line[j] == '"' && _g1010._g1014(line.Substring(closeIndex + 1), delimiter))
							{
								closeIndex++;
							}
							else
							{
								break;
							}
						}
					}

					string content = line.Substring(contentStart, closeIndex - contentStart);
					string rest = line.Substring(closeIndex + delimiter.Length);

					lines.Insert(lineIndex + 1, content);
					lines.Insert(lineIndex + 2, delimiter + rest);

					line = line.Substring(0, contentStart);
				}
				else
				{
					// A single-line literal without a closing delimiter is left as it is.
					return;
				}
			}
		}

		// The closing line is the first later line whose trimmed text _g1014 reports against the
		// delimiter. The length of _g3394's result for that line is later cut from the front of
		// every content line.
		int closingLine = -1;
		int closingIndent = -1;
		for (int j = lineIndex + 1; j < lines.Count; j++)
		{
			string candidate = lines[j].TrimEnd();
			if (_g1010._g1014(candidate.TrimStart(), delimiter))
			{
				closingLine = j;
				closingIndent = Copyright_LorriVik_g3376._g3394(candidate).Length;

				break;
			}
		}
		if (closingLine == -1)
		{
			return;
		}

		// The opening quotes become one ordinary quote followed by the opening marker, so the line
		// now starts an ordinary string.
		line = Copyright_LorriVik_g3376._g3417(line, quoteIndex, quoteCount, "\"DorbevoTempVerbatimOpenTag");

		// Appends each content line to the opening line and marks the source line "ignore". Lines
		// already marked "ignore" here were absorbed by a join done in an earlier round.
		for (int j = lineIndex + 1; j < closingLine; j++)
		{
			if (lines[j] == "ignore")
			{
				continue;
			}
			string content = lines[j].TrimEnd();
			lines[j] = "ignore";

			// Rewrites an interpolated raw literal into single-`$` form. Brace runs exactly
			// dollarCount long are holes and become single braces; every other brace is doubled.
			// With dollarCount 2, `{{x}} {` becomes `{x} {{`.
			if (dollarCount > 0)
			{
				string openDelimiter = Copyright_LorriVik_g3376.Copyright_LorriVik_g3446(dollarCount, "{");
				string closeDelimiter = Copyright_LorriVik_g3376.Copyright_LorriVik_g3446(dollarCount, "}");
				bool isJoined = false;
				int braceIndex = -1;
				while ((braceIndex = content.IndexOf('{', braceIndex + 1)) > -1)
				{
					// A hole must start with exactly openDelimiter and must not be followed by a
					// further '{', so a longer run of braces is not split at its start.
					if (Copyright_LorriVik_g3376._g3400(content, braceIndex, openDelimiter, false, false, true) && (braceIndex + openDelimiter.Length >= content.Length || content[braceIndex + openDelimiter.Length] != '{'))
					{
						int closeBrace = _g1010._g1019(content, closeDelimiter, braceIndex + 1);
						if (closeBrace > -1)
						{
							// The close is replaced before the open because the close lies later
							// in the text, so the open index is still valid afterwards. Both
							// become temporary words that the brace doubling below does not touch.
							content = Copyright_LorriVik_g3376._g3417(content, closeBrace, closeDelimiter.Length, "tempdelimclose");
							content = Copyright_LorriVik_g3376._g3417(content, braceIndex, openDelimiter.Length, "tempdelimopen");
						}
						else if (j + 1 < closingLine)
						{
							lines[j + 1] = content + lines[j + 1].TrimStart();
							isJoined = true;
						}
					}
				}

				if (isJoined)
				{
					continue;
				}

				content = content.Replace("{", "{{");
				content = content.Replace("}", "}}");

				content = content.Replace("tempdelimopen", "{");
				content = content.Replace("tempdelimclose", "}");
			}

			// Strips the closing line's indentation width from lines indented at least that far. A
			// shorter-indented non-empty line loses all of its leading whitespace.
			if (Copyright_LorriVik_g3376._g3394(content).Length >= closingIndent)
			{
				content = content.Substring(closingIndent);
			}
			else if (content.Length > 0)
			{
				content = content.TrimStart();
			}

			// Quotes and backslashes become markers so that the content cannot end the new
			// ordinary string or be read as escapes.
			content = content.Replace("\"", _g1433);
			content = content.Replace("\\", _g1435);

			// A join marker separates the content lines; none is added for the first content line,
			// which directly follows the opening marker.
			if (!Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, -1, Copyright_LorriVik_g1431, false, false, true))
			{
				line += _g1434;
			}
			line += content;
		}

		// Closes the ordinary string. A semicolon that _g1013 reports on the closing-delimiter
		// line is carried over, and that line is then dropped.
		line += "DorbevoTempVerbatimCloseTag\"";

		if (_g1010._g1013(lines[closingLine], ';'))
		{
			line += ";";
		}
		lines[closingLine] = "ignore";
	}

	/// <summary>
	/// Walks the lines in the same way as ConvertRawStringLiterals. `@$"` is first rewritten to
	/// `$@"` so that any `$` sits directly before `@"`, which is how ConvertVerbatimString detects
	/// interpolation.
	/// </summary>
	private static void ConvertVerbatimStrings(List<string> lines)
	{
		int i = -1;
		while (i < lines.Count - 1)
		{
			if (App._g69)
			{
				return;
			}
			i++;

			if (lines[i] == "ignore")
			{
				continue;
			}
			string line = lines[i].TrimEnd('\r');
			if (Copyright_LorriVik_g3376._g3400(line, 0, _g273._g275, true, true, true))
			{
				continue;
			}
			_g4034.Copyright_LorriVik_g4056(ref line);
			line = Copyright_LorriVik_g3376._g3418(line, "@$\"", "$@\"", true, false, true);

			ConvertVerbatimString(ref line, lines, i);
			lines[i] = line;
		}
	}

	/// <summary>
	/// Converts each `@"` literal on the line into an ordinary quoted string bounded by the open
	/// and close markers. Continuation lines are pulled in and marked "ignore", and backslashes and
	/// doubled quotes inside the literal become markers. end tracks the closing quote and is
	/// shifted after every edit that comes before it.
	/// </summary>
	private static void ConvertVerbatimString(ref string line, List<string> lines, int lineIndex)
	{
		int nextLine = lineIndex + 1;
		int end = -2;
		int start;
		// Each search resumes two characters past the previous literal's end, so literals already
		// converted are not matched again.
		while (end + 2 < line.Length && (start = Copyright_LorriVik_g3376._g3422(line, "@\"", end + 2, true, true)) > -1)
		{
			if (App._g69)
			{
				return;
			}

			bool isInterpolated = start > 0 && line[start - 1] == '$';

			// Removing '@' leaves the quote at start; the open marker goes right after it. So
			// `@"a\b"` starts as `"` + open marker + `a\b"`.
			line = line.Remove(start, 1);
			line = line.Insert(start + 1, Copyright_LorriVik_g1431);

			if (start + 1 < line.Length)
			{
				// _g1550 gives the closing quote position, or -1 when the literal does not close
				// on this line.
				end = _g1495._g1550(line, start + 1);
			}
			else
			{
				end = -1;
			}

			if (end == -1)
			{
				// Appends following lines until the literal closes, marking each one "ignore".
				// nextLine remembers where the next search starts, so a second literal on the
				// joined line carries on after the lines already taken.
				for (int j = nextLine; j < lines.Count; j++)
				{
					bool hasOpenInterpolation;
					// In an interpolated literal, a '{' that is not part of `{{` and has no match
					// (per _g825) marks an open hole. The next line is then appended trimmed and
					// without a join marker, so the hole's expression is rebuilt as code and not
					// as literal text.
					if (isInterpolated)
					{
						hasOpenInterpolation = false;
						int braceIndex = -1;
						while ((braceIndex = line.IndexOf('{', braceIndex + 1)) > -1)
						{
							if (braceIndex + 1 < line.Length && line[braceIndex + 1] == '{')
							{
								braceIndex++;
							}
							else if (Copyright_LorriVik_g821._g825(line, braceIndex) == -1)
							{
								hasOpenInterpolation = true;

								break;
							}
						}
					}
					else
					{
						hasOpenInterpolation = false;
					}

					int lastIndex = line.Length - 1;
					if (hasOpenInterpolation)
					{
						line += lines[j].Trim();
						end = _g1495._g1550(line, 1 + lastIndex);
					}
					else
					{
						// Otherwise the raw next line is kept with a join marker. The search for
						// the closing quote starts just after the appended marker.
						line = line + _g1434 + lines[j].TrimEnd('\r');
						end = _g1495._g1550(line, 1 + lastIndex + _g1434.Length);
					}
					lines[j] = "ignore";

					if (end > -1)
					{
						nextLine = j + 1;

						break;
					}
				}
			}

			// A literal that never closes stops all further conversion of this line.
			if (end == -1)
			{
				return;
			}

			// The close marker goes before the closing quote, and end moves past it so it still
			// points at that quote.
			line = line.Insert(end, _g1432);
			end += _g1432.Length;

			int joinIndex = -1;
			// Every `+ "" +` on the line becomes a single `+`. end shrinks by the 5 characters
			// removed each time.
			while ((joinIndex = Copyright_LorriVik_g3376._g3422(line, "+ \"\" +", joinIndex + 1, false, true)) > -1)
			{
				line = Copyright_LorriVik_g3376._g3417(line, joinIndex, "+ \"\" +".Length, "+");
				end -= "+ \"\" +".Length - "+".Length;
			}

			int backslashIndex = start - 1;
			// Each backslash up to the closing quote becomes the backslash marker, and end grows
			// by the marker's length minus one. Backslashes after the literal are left alone.
			while (backslashIndex + 2 < line.Length && (backslashIndex = _g1010._g1019(line, "\\", backslashIndex + 2)) > -1)
			{
				if (backslashIndex > end)
				{
					break;
				}
				line = Copyright_LorriVik_g3376._g3417(line, backslashIndex, 1, _g1435);
				end += _g1435.Length - 1;
			}

			int quoteIndex = start;
			// Each doubled quote inside the literal becomes the quote marker. The search stops at
			// the pair that would reach the closing quote.
			while (quoteIndex + 2 < line.Length && (quoteIndex = _g1010._g1019(line, "\"\"", quoteIndex + 2)) > -1)
			{
				if (quoteIndex + 1 >= end)
				{
					break;
				}
				line = Copyright_LorriVik_g3376._g3417(line, quoteIndex, 2, _g1433);
				end += _g1433.Length - 2;
			}
		}
	}

	/// <summary>
	/// Entry point. isFragment turns on the per-line check in _g3543 and turns off top-level
	/// wrapping; isNested turns off both wrapping and keyword escaping. It returns "" as soon as
	/// App._g69 is true, and lineCount is set only when the loop runs to the end.
	/// </summary>
	public static string _g1443(string code, out int lineCount, bool isFragment, bool reserved, string fileName, bool isNested = false)
	{
		int start = Environment.TickCount;

		lineCount = 0;

		// The whole text goes through StringReplacements before it is split. When that class holds
		// entries, each non-blank line can also be replaced by _g3369, which reports whether it
		// changed the line.
		StringReplacements.Copyright_LorriVik_g3371(ref code);

		List<string> lines = new List<string>(Copyright_LorriVik_g3376.Copyright_LorriVik_g3396(code));

		_g1010._g1019(code, "using System;");

		// Recorded once for the whole input and passed to _g1702._g1732 on every code line.
		bool hasCollectionsUsing = _g1010._g1019(code, "using System.Collections;") > -1;

		if (StringReplacements.Copyright_LorriVik_g3366.Count > 0)
		{
			for (int j = 0; j < lines.Count; j++)
			{
				if (lines[j].TrimEnd('\r').Length > 0)
				{
					string replaced = lines[j];
					if (StringReplacements._g3369(ref replaced))
					{
						lines[j] = replaced;
					}
				}
			}
		}

		// Both literal passes run before the main loop, so every string literal already sits on
		// one line when statements are split and joined below.
		ConvertVerbatimStrings(lines);

		ConvertRawStringLiterals(lines);

		_g1462._g1477(lines);

		StringBuilder builder = new StringBuilder();

		// emptyLineCount and commentLineCount feed the final lineCount. braceStack holds
		// indentation pushed and popped by EvaluateLineBreak. pendingJoin and pendingStatement
		// hold an incomplete statement until the next code line arrives.
		int emptyLineCount = 0;
		int commentLineCount = 0;
		Stack<string> braceStack = new Stack<string>();
		bool pendingJoin = false;
		string pendingStatement = "";
		bool inSwitchExpression = false;

		// Set through _g1570._g1573. Each counted line skips _g821._g823 and the keyword and
		// modifier fixes, but still goes through the later rewrites.
		int linesToSkip = 0;

		// Top-level statements are gathered only for whole files, not for fragments or nested
		// calls.
		bool collectLeadingLines = !isFragment && !isNested;
		List<string> leadingLines = new List<string>();
		bool logTiming = _g1654._g1670;

		int lineIndex = -1;
		// Count is reread each round because helpers insert lines ahead of the cursor; those lines
		// are then processed as ordinary input.
		while (lineIndex < lines.Count - 1)
		{
			if (App._g69)
			{
				return "";
			}

			Copyright_LorriVik_g3131.Copyright_LorriVik_g3146();

			string trailingComment = "";

			// An exception on one line writes a to-do note and the line text last stored on App
			// into the output. The loop then moves on to the next line.
			try
			{
				lineIndex++;
				int currentIndex = lineIndex;
				string line = lines[lineIndex].TrimEnd('\r', '\u200B');
				if (line == "ignore")
				{
					continue;
				}

				// A statement ending in `;;` loses one semicolon, unless _g3429 reports on the
				// final character.
				if (_g1010.Copyright_LorriVik_g1016(line, ";;") && !Copyright_LorriVik_g3376._g3429(line, line.Length - 1))
				{
					line = line.Substring(0, line.Length - 1);
				}

				// A CR left inside the line splits it in two. The rest is inserted as the next
				// line, and currentIndex points at that line for the index-based helpers below.
				int carriageReturn = line.IndexOf('\r');
				if (carriageReturn > -1)
				{
					currentIndex++;
					lines.Insert(currentIndex, line.Substring(carriageReturn + 1));
					line = line.Substring(0, carriageReturn);
				}

				if (logTiming)
				{
					_g1654._g1672(line, "CleanupPass", fileName, false);
				}

				_g4034.Copyright_LorriVik_g4056(ref line);

				bool isSkipped;
				if (linesToSkip > 0)
				{
					linesToSkip--;
					isSkipped = true;
				}
				else
				{
					isSkipped = false;
				}

				// Comment lines have only their leading tabs turned into the indent unit
				// _g4034._g4043, so tabs inside the comment text stay as they are. Code lines have
				// their tabs replaced through _g3418.
				if (line.Length > 0)
				{
					if (Copyright_LorriVik_g3376._g3400(line, 0, _g273._g275, true, true, true))
					{
						if (_g1010._g1019(line, "\t") > -1)
						{
							int indentLength = line.Length - line.TrimStart().Length;
							line = line.Substring(0, indentLength).Replace("\t", _g4034._g4043) + line.Substring(indentLength);
						}
					}
					else
					{
						line = Copyright_LorriVik_g3376._g3418(line, "\t", _g4034._g4043, true, false, true);
					}
				}

				if (Copyright_LorriVik_g3376._g3400(line, 0, _g273._g275, true, true, true))
				{
					// `///` lines, but not `////` lines, are not counted as comments. In App._g17
					// mode a closing `</summary>` line is dropped when the next line is not a
					// `///` line.
					if (Copyright_LorriVik_g3376._g3400(line, 0, "///", true, true, true) && !Copyright_LorriVik_g3376._g3400(line, 0, "////", true, true, true))
					{
						if (App._g17 && line.Trim().TrimStart('/').Trim() == "</summary>" && lineIndex + 1 < lines.Count && !Copyright_LorriVik_g3376._g3400(lines[lineIndex + 1], 0, "///", true, true, true))
						{
							continue;
						}
					}
					else
					{
						// Other comment lines are counted, and their prefix is swapped for the
						// output prefix when the two differ. In App._g17 mode a comment starting
						// with the prefix followed by '#' gets one more '/' in front.
						commentLineCount++;
						if (_g273._g275 != _g273.Copyright_LorriVik_g276)
						{
							line = Copyright_LorriVik_g3376._g3418(line, _g273._g275, _g273.Copyright_LorriVik_g276, false, false, true);
						}

						if (App._g17 && Copyright_LorriVik_g3376._g3400(line, 0, _g273.Copyright_LorriVik_g276 + "#", true, true, true))
						{
							line = Copyright_LorriVik_g3376._g3394(line) + "/" + line.TrimStart();
						}
					}

					// Comment lines that fall between the parts of a statement being joined are
					// dropped.
					if (pendingJoin)
					{
						continue;
					}
				}
				else if (Copyright_LorriVik_g3376._g3400(line, 0, '#', true))
				{
					if (App._g8)
					{
						_g273._g279(ref line, out trailingComment);
					}
					else
					{
						_g273._g280(ref line, out trailingComment);
					}

					_g3328._g3330(line, lines, lineIndex, out bool isConsumed);
					if (isConsumed)
					{
						continue;
					}
					_g3328.Copyright_LorriVik_g3331(line, lines, lineIndex, out isConsumed);
					if (isConsumed)
					{
						continue;
					}

					_g4235.Copyright_LorriVik_g4261(ref line);

					if (line.Length == 0)
					{
						continue;
					}
				}
				else
				{
					App.Copyright_LorriVik_g1 = line;

					if (!isSkipped)
					{
						Copyright_LorriVik_g821._g823(ref line, lines, lineIndex);
					}

					if (App._g8)
					{
						_g273._g279(ref line, out trailingComment);
					}
					else
					{
						_g273._g280(ref line, out trailingComment);
					}

					bool isHandled = false;
					if (!isSkipped)
					{
						// The held text, a space and this trimmed line are joined into one line,
						// which is then examined as a whole. `int x =` followed by `5;` becomes
						// `int x = 5;`. Blank lines in between are skipped.
						if (pendingJoin)
						{
							if (line.Trim().Length == 0)
							{
								continue;
							}
							line = pendingStatement + " " + line.Trim();
							pendingJoin = false;
							pendingStatement = "";
						}

						if (line.Trim() == "{;")
						{
							line = Copyright_LorriVik_g3376._g3394(line) + "{";
						}

						line = Copyright_LorriVik_g3376._g3418(line, "} ;", "};", true, true, true);

						// Two fixed modifier pairs from _g564 are swapped into one order before
						// FixModifierOrder applies its general reordering.
						line = Copyright_LorriVik_g3376._g3419(line, _g564.Copyright_LorriVik_g591 + " " + _g564.Copyright_LorriVik_g601, _g564.Copyright_LorriVik_g601 + " " + _g564.Copyright_LorriVik_g591, false, true);
						line = Copyright_LorriVik_g3376._g3419(line, _g564.Copyright_LorriVik_g601 + " " + _g564._g600, _g564._g600 + " " + _g564.Copyright_LorriVik_g601, false, true);

						FixModifierOrder(ref line);
						Copyright_LorriVik_g3376._g3425(ref line);

						line = Copyright_LorriVik_g3376._g3419(line, _g564._g612 + " [", _g564._g612 + "[", false, true);

						_g3543._g3620(ref line);

						// In fragment mode _g3543 may handle the line completely; it is then
						// emitted without the statement conversions below.
						if (isFragment && _g3543.Copyright_LorriVik_g3621(ref line))
						{
							isHandled = true;
						}
						else
						{
							App.Copyright_LorriVik_g1 = line;
						}
					}

					if (!isHandled)
					{
						if (line.Trim().Length == 0)
						{
							emptyLineCount++;
						}
						else if (line.Trim().Trim('\0').Length == 0)
						{
							line = "";
							emptyLineCount++;
						}
						else
						{
							// Drops an empty delegate initializer: the text from the last '='
							// onward is cut, so an event declared with `= delegate{};` ends with a
							// plain ';'.
							if (_g1495.Copyright_LorriVik_g1511(line) && _g1010.Copyright_LorriVik_g1016(_g1010.Copyright_LorriVik_g1011(line), "=delegate{};"))
							{
								int equalsIndex = line.LastIndexOf('=');

								line = line.Substring(0, equalsIndex).TrimEnd() + ";";
							}

							string nextStatement = "";
							// Lookahead: the next code line, trimmed and without its trailing
							// comment. EvaluateLineBreak and the join logic decide completeness
							// from it.
							int nextIndex = _g3543._g3598(lines, lineIndex + 1, true);
							if (nextIndex > -1)
							{
								nextStatement = lines[nextIndex].Trim();
								if (App._g8)
								{
									_g273._g279(ref nextStatement, out string nextComment);
								}
								else
								{
									_g273._g280(ref nextStatement, out string nextComment);
								}
							}

							// A standalone attribute line, other than an assembly or module
							// attribute, that is separated from the next code line by blank or
							// comment lines is moved onto that code line, and this line is
							// dropped. If the very next line is code, the attribute stays where it
							// is.
							if (Copyright_LorriVik_g3376._g3400(line, 0, '[', true) && Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, -1, ']', true))
							{
								string compact = _g1010.Copyright_LorriVik_g1011(line.TrimStart());
								if (!_g1010._g1014(compact, "[assembly") && !_g1010._g1014(compact, "[module"))
								{
									bool isMoved = false;
									bool hasGap = false;
									for (int j = lineIndex + 1; j < lines.Count; j++)
									{
										string following = lines[j].Trim();
										if (following.Length == 0 || _g1010._g1014(following, _g273._g275))
										{
											hasGap = true;
										}
										else
										{
											if (!hasGap)
											{
												break;
											}
											lines[j] = Copyright_LorriVik_g3376._g3394(lines[j]) + line.Trim() + " " + following;
											isMoved = true;
											break;
										}
									}

									if (isMoved)
									{
										continue;
									}
								}
							}

							// Anonymous methods become lambdas: `delegate(int a) {` becomes `(int
							// a) => {` and `delegate {` becomes `() => {`. A `delegate` that ends
							// the line becomes `() =>` only when the next code line starts with
							// '{'.
							int delegateIndex = -1;
							while ((delegateIndex = Copyright_LorriVik_g3376._g3423(line, "delegate", delegateIndex + 1, true)) > -1)
							{
								if (App._g69)
								{
									return "";
								}
								int afterDelegate = delegateIndex + "delegate".Length;
								if (afterDelegate < line.Length)
								{
									char next = Copyright_LorriVik_g3376._g3438(line, afterDelegate);
									if (next == '(')
									{
										int openParen = line.IndexOf('(', afterDelegate);
										int closeParen = _g352._g360(line, openParen);
										if (closeParen > -1)
										{
											line = line.Insert(closeParen + 1, " =>");
											line = line.Remove(delegateIndex, "delegate".Length);
										}
									}
									else if (next == '{')
									{
										line = Copyright_LorriVik_g3376._g3417(line, delegateIndex, "delegate".Length, "() =>");
									}
								}
								else
								{
									int followingIndex = _g3543._g3598(lines, lineIndex + 1, true);
									if (followingIndex > -1 && Copyright_LorriVik_g3376._g3400(lines[followingIndex], 0, '{', true))
									{
										line = Copyright_LorriVik_g3376._g3417(line, delegateIndex, "delegate".Length, "() =>");
									}
								}
							}

							EvaluateLineBreak(ref line, nextStatement, lines, ref nextIndex, braceStack, inSwitchExpression, out bool isIncomplete, out int breakIndex, out int openBraceIndex);

							// An incomplete statement on the last line cannot be joined with
							// anything. It is reported as InvalidSyntax, passed through
							// _g273._g282, and then treated as complete.
							if (isIncomplete && lineIndex == lines.Count - 1)
							{
								Copyright_LorriVik_g3131._g3154(_g418.InvalidSyntax);
								line = _g273._g282(line);

								isIncomplete = false;
							}

							// The line opens a block it does not close. ProcessSharedCodeblock
							// tries to pull the block's lines into this one. On success the cursor
							// has already been stepped back, so the joined line is processed on
							// the next round and nothing is emitted now.
							if (isIncomplete && openBraceIndex > -1)
							{
								if (ProcessSharedCodeblock(line, lines, ref lineIndex, openBraceIndex, out bool isInterrupted))
								{
									Copyright_LorriVik_g3131._g3147(builder);

									continue;
								}
								else if (isInterrupted)
								{
									App.Copyright_LorriVik_g71(line.TrimStart(), fileName);
									return GetPreprocessorInterruptionMessage(line.TrimStart(), fileName);
								}
							}

							if (breakIndex > -1)
							{
								// A split point was found, so the line, the skip counter, the
								// trailing comment and the brace stack are handed to
								// _g1570._g1573.
								_g1570._g1573(ref line, breakIndex, lines, lineIndex, ref linesToSkip, ref trailingComment, braceStack);
							}
							else if (lines.Count > lineIndex + 1 && nextStatement.Length > 0)
							{
								// An incomplete statement cannot be joined across #if, #elif,
								// #else or #endif; in that case the whole conversion stops with
								// the user message. Only a whole `[...]` line and lines inside a
								// switch expression are allowed through.
								if (isIncomplete)
								{
									bool isAttribute = false;
									if (nextIndex > lineIndex + 1)
									{
										int directiveIndex = _g3543.Copyright_LorriVik_g3596(lines, lineIndex + 1);
										string directive = _g1010.Copyright_LorriVik_g1011(lines[directiveIndex]);
										if (_g1010._g1012(directive, '#'))
										{
											if (_g1010._g1014(directive, "#if") || _g1010._g1014(directive, "#elif") || _g1010._g1014(directive, "#else") || _g1010._g1014(directive, "#endif"))
											{
												if (Copyright_LorriVik_g3376._g3400(line, 0, '[', true))
												{
													int bracketIndex = line.IndexOf('[');
													if (_g352._g360(line, bracketIndex) == line.Length - 1)
													{
														isAttribute = true;
													}
												}

												if (!isAttribute && !inSwitchExpression)
												{
													App.Copyright_LorriVik_g71(line.TrimStart(), fileName);
													return GetPreprocessorInterruptionMessage(line.TrimStart(), fileName);
												}
											}
										}
									}

									// The statement is held and nothing is emitted. The next code
									// line is joined onto it in the pending-join step above.
									if (!isAttribute)
									{
										pendingJoin = true;
										pendingStatement = line;

										Copyright_LorriVik_g3131._g3147(builder);

										continue;
									}
								}
								else
								{
									pendingJoin = false;
									pendingStatement = "";
								}
							}

							_g3543._g3585(ref line);

							// When a switch expression was rebuilt, the new statement has been
							// inserted below and this copy is not emitted. When the conversion
							// failed, the line comes back starting with the comment prefix and is
							// emitted as it is.
							if (ConvertSwitchExpression(ref line, lines, ref lineIndex))
							{
								if (!Copyright_LorriVik_g3376._g3400(line, 0, _g273.Copyright_LorriVik_g276, true, true, true))
								{
									continue;
								}
							}
							else
							{
								// Tracks whether the following lines are switch-expression arms.
								// The flag is cleared by a line that is only `}` or `};`, and
								// EvaluateLineBreak treats arm lines differently.
								if (inSwitchExpression)
								{
									if (line.Trim() == "}" || line.Trim() == "};")
									{
										inSwitchExpression = false;
									}
								}
								else if (_g1495._g1510(line) && _g549._g554(line, lines, lineIndex))
								{
									inSwitchExpression = true;
								}

								ProcessExpressionBodiedMember(ref line, lines, lineIndex);

								App.Copyright_LorriVik_g1 = line;

								int bracketStart = -1;
								// Attribute targets are removed: `[property: Required]` becomes
								// `[Required]`. Only the five listed targets are handled.
								while ((bracketStart = Copyright_LorriVik_g3376._g3422(line, '[', bracketStart + 1)) > -1)
								{
									if (App._g69)
									{
										return "";
									}
									if (bracketStart + 1 == line.Length)
									{
										break;
									}

									string attributeText = line.Substring(bracketStart + 1).TrimStart();
									if (_g1010._g1014(attributeText, "property:") || _g1010._g1014(attributeText, "method:") || _g1010._g1014(attributeText, "type:") || _g1010._g1014(attributeText, "field:") || _g1010._g1014(attributeText, "event:"))
									{
										int colonIndex = line.IndexOf(':', bracketStart + 1);
										line = line.Substring(0, bracketStart + 1) + line.Substring(colonIndex + 1).TrimStart();
									}
								}

								if (line.Trim() != "{" && line.Trim() != "}")
								{
									ConvertIndexInitializers(ref line);

									// Drops `readonly` before a get or set accessor; only the
									// first match of each is removed.
									int readonlyGet = Copyright_LorriVik_g3376._g3423(line, "readonly get", 0, true);
									if (readonlyGet > -1)
									{
										line = line.Remove(readonlyGet, "readonly ".Length);
									}
									int readonlySet = Copyright_LorriVik_g3376._g3423(line, "readonly set", 0, true);
									if (readonlySet > -1)
									{
										line = line.Remove(readonlySet, "readonly ".Length);
									}

									if (!isNested)
									{
										EscapeKeywords(ref line);
									}

									if (!App._g8 && !App._g18 && !App._g30)
									{
										TorbeLio.Copyright_LorriVik_g3726(ref line);
									}

									// `is null` becomes `== null`. In the listed App modes the
									// negated form is matched as `is @not null`; otherwise as `is
									// not null`, which becomes `!= null`.
									line = Copyright_LorriVik_g3376._g3419(line, "is null", "== null", true, true);
									if (App._g8 || App.Copyright_LorriVik_g16 || App._g18)
									{
										line = Copyright_LorriVik_g3376._g3419(line, "is @not null", "!= null", true, true);
									}
									else
									{
										line = Copyright_LorriVik_g3376._g3419(line, "is not null", "!= null", true, true);
									}

									// `init;` becomes `set;`. A bare `init` line that opens a
									// block, as _g549._g554 reports, becomes `set`.
									if (line.TrimStart() == "init;")
									{
										line = Copyright_LorriVik_g3376._g3394(line) + "set;";
									}
									else if (line.TrimStart() == "init" && _g549._g554(line, lines, lineIndex))
									{
										line = Copyright_LorriVik_g3376._g3394(line) + "set";
									}

									line = Copyright_LorriVik_g3376._g3419(line, "throw new()", "throw new System.Exception()", true, true);
									// The _g564._g608 keyword is removed when a lambda follows it:
									// either a parenthesised parameter list or a single name, then
									// `=>`. One space after the keyword is removed with it.
									if (App._g17 || App._g8 || App._g18 || App._g30)
									{
										int keywordIndex = -1;
										while ((keywordIndex = Copyright_LorriVik_g3376._g3423(line, _g564._g608, keywordIndex + 1, true)) > -1)
										{
											bool isLambda = false;

											int afterKeyword = keywordIndex + _g564._g608.Length;
											if (Copyright_LorriVik_g3376._g3438(line, afterKeyword) == '(')
											{
												int openParen = line.IndexOf('(', afterKeyword);
												int closeParen = _g352._g360(line, openParen);
												if (closeParen > -1 && closeParen < line.Length - 1 && _g1010._g1014(line.Substring(closeParen + 1).TrimStart(), "=>"))
												{
													isLambda = true;
												}
											}
											else
											{
												string name = _g2950._g2960(line, afterKeyword);
												if (name.Length > 0)
												{
													int nameEnd = _g1010._g1019(line, name, afterKeyword) + name.Length;
													if (nameEnd < line.Length - 1 && Copyright_LorriVik_g3376._g3400(line, nameEnd, "=>", true, true, true))
													{
														isLambda = true;
													}
												}
											}

											if (isLambda)
											{
												line = line.Remove(keywordIndex, _g564._g608.Length);
												if (line[keywordIndex] == ' ')
												{
													line = line.Remove(keywordIndex, 1);
												}
											}
										}
									}

									_g1570._g1598(ref line, lines, ref currentIndex);

									// Normalizes spacing around comparisons. For `a ==true`, the
									// first rule gives `a  == true` and the next collapses the
									// double space to `a == true`. Each group follows the same
									// three-step pattern.
									if (line.IndexOf('=') > -1)
									{
										line = Copyright_LorriVik_g3376._g3418(line, "==true", " == true", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "  == true", " == true", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, " ==true", " == true", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "!=true", " != true", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "  != true", " != true", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, " !=true", " != true", true, true, true);

										line = Copyright_LorriVik_g3376._g3418(line, "==false", " == false", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "  == false", " == false", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, " ==false", " == false", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "!=false", " != false", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "  != false", " != false", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, " !=false", " != false", true, true, true);

										line = Copyright_LorriVik_g3376._g3418(line, "==null", " == null", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "  == null", " == null", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, " ==null", " == null", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "!=null", " != null", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "  != null", " != null", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, " !=null", " != null", true, true, true);

										line = Copyright_LorriVik_g3376._g3418(line, "Count==0", "Count == 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Count ==0", "Count == 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Count== 0", "Count == 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Count!=0", "Count != 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Count !=0", "Count != 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Count!= 0", "Count != 0", true, true, true);

										line = Copyright_LorriVik_g3376._g3418(line, "Length==0", "Length == 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Length ==0", "Length == 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Length== 0", "Length == 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Length!=0", "Length != 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Length !=0", "Length != 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Length!= 0", "Length != 0", true, true, true);
									}

									if (line.IndexOf('>') > -1)
									{
										line = Copyright_LorriVik_g3376._g3418(line, "Count>0", "Count > 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Count >0", "Count > 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Count> 0", "Count > 0", true, true, true);

										line = Copyright_LorriVik_g3376._g3418(line, "Length>0", "Length > 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Length >0", "Length > 0", true, true, true);
										line = Copyright_LorriVik_g3376._g3418(line, "Length> 0", "Length > 0", true, true, true);
									}

									// A declaration that starts with _g564._g592 and ends in ';'
									// is changed to block form. The ';' is trimmed, "{" is
									// inserted after it and "}" is added at the very end, and
									// every later line that is neither blank nor a directive is
									// indented by one unit.
									if (Copyright_LorriVik_g3376._g3400(line, 0, _g564._g592, true, false, true) && _g1010._g1013(line, ';'))
									{
										line = line.TrimEnd(';', ' ');
										for (int j = lineIndex + 1; j < lines.Count; j++)
										{
											if (!_g1010._g1012(lines[j], '#') && lines[j].TrimEnd().Length > 0)
											{
												lines[j] = _g4034._g4043 + lines[j];
											}
										}

										lines.Insert(lines.Count, "}");
										lines.Insert(lineIndex + 1, "{");
									}
									else if (Copyright_LorriVik_g3376._g3400(line, 0, "global using ", true, false, true) && _g1010._g1013(line, ';'))
									{
										string withoutGlobal = line.TrimStart().Substring("global ".Length);
										if (_g4433._g4133._g749)
										{
											string target = _g2950._g2957(line.TrimEnd(';', ' '), -1);
											bool isStatic = Copyright_LorriVik_g3376._g3423(line, _g564._g608, 0, true) > -1;
											int equalsIndex = line.IndexOf('=');
											string alias;
											if (equalsIndex > -1)
											{
												alias = _g2950._g2957(line, equalsIndex - 1);
											}
											else
											{
												alias = "";
											}

											_g504.Copyright_LorriVik_g506(target, isStatic, alias);

											continue;
										}

										line = withoutGlobal;
									}

									_g1195._g1213(ref line);

									_g1195._g1214(ref line);

									_g1702._g1732(ref line, hasCollectionsUsing);

									_g4235._g4265(ref line);

									Copyright_LorriVik_g3376._g3425(ref line);

									line = Copyright_LorriVik_g3376._g3419(line, "global ::", "global::", true, true);
									// "global::" becomes a "DorbevoGlobalScope." prefix, except
									// before System and Microsoft, where the prefix is simply
									// removed.
									line = Copyright_LorriVik_g3376._g3419(line, "global::", "DorbevoGlobalScope.", true, true);
									line = Copyright_LorriVik_g3376._g3419(line, "DorbevoGlobalScope.System", "System", true, true);
									line = Copyright_LorriVik_g3376._g3419(line, "DorbevoGlobalScope.Microsoft", "Microsoft", true, true);

									// Inserts a space between the _g564 token and any operator
									// character from NegationFollowers that follows it directly.
									if (_g1010._g1019(line, _g564.Copyright_LorriVik_g596) > -1)
									{
										foreach (string follower in NegationFollowers)
										{
											line = Copyright_LorriVik_g3376._g3418(line, _g564.Copyright_LorriVik_g596 + follower, _g564.Copyright_LorriVik_g596 + " " + follower, false, false, true);
										}
									}

									line = Copyright_LorriVik_g3376._g3419(line, "Nullable<", "System.Nullable<", true, true);

									ConvertNullableTypes(ref line);

									// Null-conditional access is rewritten. When replacement lines
									// were inserted below, this line is not emitted; those lines
									// are converted on their own later rounds.
									ConvertNullConditionals(ref line, lines, ref currentIndex, out bool linesInserted);
									if (linesInserted)
									{
										continue;
									}

									// The null-forgiving `!` is removed and reported when it comes
									// directly before `.`, `;`, `,`, `)`, `]` or `}`; `a!.B`
									// becomes `a.B`. A `!=` does not match, since '=' is not in
									// the list.
									int bangIndex = -1;
									while ((bangIndex = Copyright_LorriVik_g3376._g3422(line, '!', bangIndex + 1)) > -1)
									{
										if (bangIndex + 1 < line.Length)
										{
											switch (line[bangIndex + 1])
											{
												case '.':
												case ';':
												case ',':
												case ')':
												case ']':
												case '}':
													line = line.Remove(bangIndex, 1);
													Copyright_LorriVik_g3131._g3154(_g418.NullForgivingOperator);
													break;
											}
										}
									}

									// Only the first `??=` is expanded: `x ??= y` becomes `x = x
									// ?? y`. This happens only when the left side passes
									// _g2950._g2955.
									int coalesceIndex = Copyright_LorriVik_g3376._g3422(line, "??=", 0, false, true);
									if (coalesceIndex > -1)
									{
										string target = _g3543._g3607(line, coalesceIndex, Copyright_LorriVik_g3541.EqualityOrHigher).Trim();
										if (target.Length > 0 && _g2950._g2955(target))
										{
											int operatorEnd = coalesceIndex + "??=".Length;
											int targetStart = _g1010.Copyright_LorriVik_g1021(line, target, coalesceIndex - 1);
											line = Copyright_LorriVik_g3376._g3417(line, targetStart, operatorEnd - targetStart, target + " = " + target + " ??");
										}
									}

									_g4235._g4268(ref line);

									// A stray space before the final semicolon is removed, except
									// on a line that is only ';'.
									if (_g1010.Copyright_LorriVik_g1016(line, " ;") && line.Trim() != ";")
									{
										line = line.Substring(0, line.Length - 2) + ";";
									}

									if (!App._g8)
									{
										_g1462._g1475(ref line);
									}
								}
							}
						}
					}
				}

				// Until the first declaration-like line, lines are held in leadingLines and marked
				// "ignore" instead of being emitted.
				if (collectLeadingLines)
				{
					bool isEmpty = line.Trim().Length == 0;
					bool isComment = !isEmpty && Copyright_LorriVik_g3376._g3400(line, 0, _g273.Copyright_LorriVik_g276, true, true, true);
					bool isDirective = !isEmpty && !isComment && Copyright_LorriVik_g3376._g3400(line, 0, '#', true);

					// A line starting with _g564._g617 and ending in ';' writes out any held lines
					// unwrapped and is then emitted itself.
					if (!isEmpty && !isComment && !isDirective && Copyright_LorriVik_g3376._g3400(line, 0, _g564._g617, true, false, true) && _g1010._g1013(line, ';'))
					{
						if (leadingLines.Count > 0)
						{
							for (int j = 0; j < leadingLines.Count; j++)
							{
								if (builder.Length == 0)
								{
									builder.Append(leadingLines[j]);
								}
								else
								{
									builder.Append("\r\n" + leadingLines[j]);
								}
							}

							leadingLines.Clear();
						}
					}
					else
					{
						bool opensBlock = !isEmpty && !isComment && !isDirective && _g1010._g1013(line, '{') || _g549._g554(line, lines, lineIndex);
						string trimmed = line.TrimStart();

						// An attribute line, or a line that _g1495 accepts as a declaration, ends
						// the gathering. Held lines are wrapped by WrapInProgram, or written
						// unwrapped when they contain no code.
						if (!isEmpty && !isComment && !isDirective && (_g1010._g1012(trimmed, '[') || (opensBlock && _g1010._g1014(trimmed, _g564._g592 + " ")) || (opensBlock && _g1495.Copyright_LorriVik_g1506(line)) || (opensBlock && _g1495._g1507(line)) || _g1495._g1508(line, opensBlock) || (opensBlock && _g1495._g1509(line)) || (opensBlock && _g1495._g1510(line)) || (!opensBlock && _g1495._g1512(line))))
						{
							collectLeadingLines = false;

							if (leadingLines.Count > 0)
							{
								if (!WrapInProgram(builder, leadingLines))
								{
									for (int j = 0; j < leadingLines.Count; j++)
									{
										if (builder.Length == 0)
										{
											builder.Append(leadingLines[j]);
										}
										else
										{
											builder.Append("\r\n" + leadingLines[j]);
										}
									}
								}

								leadingLines.Clear();
							}
						}
						else if (!isEmpty || leadingLines.Count > 0)
						{
							Copyright_LorriVik_g3131._g3149(leadingLines);

							leadingLines.Add(line);
							lines[lineIndex] = "ignore";

							if (lineIndex == lines.Count - 1 || IsRestIgnored(lines, lineIndex))
							{
								collectLeadingLines = false;

								if (!WrapInProgram(builder, leadingLines))
								{
									for (int j = 0; j < leadingLines.Count; j++)
									{
										if (builder.Length == 0)
										{
											builder.Append(leadingLines[j]);
										}
										else
										{
											builder.Append("\r\n" + leadingLines[j]);
										}
									}
								}

								leadingLines.Clear();
							}

							continue;
						}
					}
				}

				// _g3131._g3147 is given the builder before each emitted line.
				Copyright_LorriVik_g3131._g3147(builder);

				if (builder.Length == 0)
				{
					builder.Append(line);
				}
				else
				{
					builder.Append("\r\n" + line);
				}

				// The trailing comment split off earlier is put back after a space, with the
				// output comment prefix.
				if (trailingComment.Length > 0)
				{
					builder.Append(" " + _g273.Copyright_LorriVik_g276 + trailingComment);

					trailingComment = "";
				}
			}
			catch
			{
				Copyright_LorriVik_g3131._g3155(builder, _g3130.ToDo, "The following line could not be converted:");
				builder.Append("\r\n" + App.Copyright_LorriVik_g1);
			}
		}

		// Counted against the final list, which includes inserted lines and "ignore" lines, minus
		// blank and comment lines.
		lineCount = lines.Count - (emptyLineCount + commentLineCount);

		if (logTiming)
		{
			_g1654.Copyright_LorriVik_g1671(fileName, Environment.TickCount - start, "CP");
		}

		return builder.ToString();
	}

	/// <summary>
	/// Puts `statement;` as the first line inside the next block that opens after lineIndex. A `{}`
	/// line is first split into an opening and a closing line. A bare "{" gets the statement right
	/// after it, indented one unit past indentSource's indentation; a "{" followed by more text is
	/// split into the brace, the statement and the remaining text.
	/// </summary>
	private static void InsertStatementIntoNextBlock(string indentSource, string statement, List<string> lines, int lineIndex)
	{
		_g549.Copyright_LorriVik_g556(lines, "{", lineIndex + 1, false, true, out int braceLine, "", false);
		if (braceLine > -1 && _g1010.Copyright_LorriVik_g1011(lines[braceLine]) == "{}")
		{
			lines[braceLine] = lines[braceLine].TrimEnd('}', ' ');
			if (braceLine + 1 > lines.Count - 1)
			{
				lines.Add(Copyright_LorriVik_g3376._g3394(lines[braceLine]) + "}");
			}
			else
			{
				lines.Insert(braceLine + 1, Copyright_LorriVik_g3376._g3394(lines[braceLine]) + "}");
			}
		}

		// When an #endif sits between this line and the brace, the brace line is moved to just
		// before the #endif, and a copy is placed before each #elif or #else at the same depth.
		// Depth counts nested #endif while scanning backwards.
		if (braceLine > lineIndex + 1 && _g3543._g3589(lines, "#endif", lineIndex + 1, braceLine - lineIndex, true, false, out int endifLine))
		{
			string braceText = lines[braceLine];
			lines[braceLine] = "ignore";
			lines.Insert(endifLine, braceText);

			int depth = 0;
			bool hasElse = false;
			for (int j = endifLine - 1; j >= 0; j--)
			{
				string directive = _g1010.Copyright_LorriVik_g1011(lines[j]);
				if (_g1010._g1014(directive, "#endif"))
				{
					depth++;
				}
				else if (_g1010._g1014(directive, "#elif") && depth == 0)
				{
					lines.Insert(j, braceText);
					endifLine++;
				}
				else if (_g1010._g1014(directive, "#else") && depth == 0)
				{
					hasElse = true;
					lines.Insert(j, braceText);
					endifLine++;
				}
				else if (_g1010._g1014(directive, "#if"))
				{
					// Reaching the matching #if without an #else adds one, with its own copy of
					// the brace, so the block is opened in every branch. The brace is then
					// searched for again, because its index has changed.
					if (depth == 0)
					{
						if (hasElse)
						{
							break;
						}
						else
						{
							lines.Insert(endifLine, "#else");
							lines.Insert(endifLine, braceText);
							hasElse = true;

							break;
						}
					}
					depth--;
				}
			}

			_g549.Copyright_LorriVik_g556(lines, "{", lineIndex + 1, true, false, out braceLine, "", false);
		}

		string braceLineText = lines[braceLine].TrimEnd();
		_g273._g280(ref braceLineText, out string comment);
		if (braceLineText.Trim() == "{")
		{
			lines.Insert(braceLine + 1, Copyright_LorriVik_g3376._g3394(indentSource) + _g4034._g4043 + statement + ";");
			return;
		}

		braceLineText = Copyright_LorriVik_g3376._g3418(braceLineText, "\t", _g4034._g4043, true, false, true);

		string indent = Copyright_LorriVik_g3376._g3394(braceLineText);

		lines[braceLine] = indent + "{";
		lines.Insert(braceLine + 1, indent + _g4034._g4043 + statement + ";");
		lines.Insert(braceLine + 2, indent + braceLineText.Trim().Substring(1).Trim());
	}

	/// <summary>
	/// Appends following lines to line, separated by spaces, until the brace at openBraceIndex
	/// finds its match in the joined text. Comment lines and "ignore" lines are skipped. Returns
	/// false when no match appears before the end, or when a directive other than #define is met;
	/// the latter also sets isInterrupted.
	/// </summary>
	private static bool ProcessSharedCodeblock(string line, List<string> lines, ref int lineIndex, int openBraceIndex, out bool isInterrupted)
	{
		isInterrupted = false;

		StringBuilder builder = new StringBuilder(line);

		List<string> defines = new List<string>();

		for (int j = lineIndex + 1; j < lines.Count; j++)
		{
			if (App._g69)
			{
				return false;
			}

			string following = lines[j].Trim();
			if (_g1010._g1014(following, "//") || following == "ignore")
			{
				continue;
			}

			if (_g1010._g1012(following, '#'))
			{
				if (_g1010._g1014(following, "#define"))
				{
					defines.Add(following);
					continue;
				}
				else
				{
					isInterrupted = true;
					return false;
				}
			}

			_g273._g280(ref following, out string comment);

			builder.Append(" " + following);

			if (following.IndexOf('}') > -1)
			{
				int closeIndex = -1;
				while ((closeIndex = following.IndexOf('}', closeIndex + 1)) > -1)
				{
					if (App._g69)
					{
						return false;
					}

					// Only a '}' that has no opening partner earlier on the same line can close
					// the outer block, so the whole joined text is checked just then.
					if (closeIndex == 0 || _g352._g365(following, closeIndex) == -1)
					{
						if (_g352._g360(builder.ToString(), openBraceIndex) > -1)
						{
							// The absorbed lines become "ignore" and the joined line replaces the
							// original. Collected #define lines are inserted in front of it, so
							// they are processed first.
							for (int k = lineIndex + 1; k <= j; k++)
							{
								lines[k] = "ignore";
							}

							lines[lineIndex] = builder.ToString();

							if (defines.Count > 0)
							{
								int insertIndex = lineIndex;
								foreach (string define in defines)
								{
									lines.Insert(insertIndex, define);
									insertIndex++;
								}
							}

							// The caller increments lineIndex before reading the next line, so
							// stepping back by one makes it read the first inserted define, or the
							// joined line itself when there are none.
							lineIndex = lineIndex - 1;
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// True when every line after lineIndex is "ignore", including when there are none.
	/// </summary>
	private static bool IsRestIgnored(List<string> lines, int lineIndex)
	{
		for (int j = lineIndex + 1; j < lines.Count; j++)
		{
			if (lines[j] != "ignore")
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Writes the held statements into a generated Program class, inside a static Main, each
	/// non-blank line indented two units. Returns false and writes nothing when the statements are
	/// only blanks, comments and directives. The wrapper always starts with a line break, even into
	/// an empty builder.
	/// </summary>
	private static bool WrapInProgram(StringBuilder builder, List<string> statements)
	{
		bool hasCode = false;
		for (int j = 0; j < statements.Count; j++)
		{
			string statement = statements[j].Trim();
			if (statement.Length > 0 && !_g1010._g1014(statement, _g273.Copyright_LorriVik_g276) && !_g1010._g1012(statement, '#'))
			{
				hasCode = true;

				break;
			}
		}
		if (!hasCode)
		{
			return false;
		}

		builder.Append("\r\nclass Program");
		builder.Append("\r\n{");
		builder.Append("\r\n" + _g4034._g4043 + "static void Main(string[] args)");
		builder.Append("\r\n" + _g4034._g4043 + "{");

		for (int j = 0; j < statements.Count; j++)
		{
			if (statements[j].Trim().Length > 0)
			{
				builder.Append("\r\n" + _g4034._g4043 + _g4034._g4043 + statements[j]);
			}
			else
			{
				builder.Append("\r\n");
			}
		}

		builder.Append("\r\n" + _g4034._g4043 + "}");
		builder.Append("\r\n}");
		builder.Append("\r\n");

		return true;
	}

	/// <summary>
	/// Rewrites index initializers in dictionary creation: `new Dictionary&lt;string, int&gt; {
	/// ["a"] = 1 }` becomes `new Dictionary&lt;string, int&gt; { { "a", 1 } }`. The brace contents
	/// are replaced only when at least one entry changed. Any unmatched bracket ends the whole
	/// method.
	/// </summary>
	private static void ConvertIndexInitializers(ref string line)
	{
		// All three characters must appear before any dictionary initializer is even looked for.
		if (line.IndexOf('<') == -1 || line.IndexOf('[') == -1 || line.IndexOf('{') == -1)
		{
			return;
		}

		foreach (string typeName in DictionaryTypeNames)
		{
			int newIndex = -1;
			while ((newIndex = Copyright_LorriVik_g3376._g3423(line, _g564._g593 + " " + typeName, newIndex + 1, true)) > -1)
			{
				if (App._g69)
				{
					return;
				}

				int afterType = newIndex + _g564._g593.Length + 1 + typeName.Length;
				if (afterType < line.Length && Copyright_LorriVik_g3376._g3438(line, afterType) == '<')
				{
					int openAngle = line.IndexOf('<', newIndex);
					int closeAngle = _g352._g382(line, openAngle);
					if (closeAngle == -1)
					{
						return;
					}

					if (closeAngle + 1 == line.Length)
					{
						return;
					}

					int openBrace = -1;

					// Constructor arguments may come between the type arguments and the brace. If
					// no brace follows, the search moves on to the next match.
					if (Copyright_LorriVik_g3376._g3438(line, closeAngle + 1) == '(')
					{
						int openParen = line.IndexOf('(', closeAngle + 1);
						int closeParen = _g352._g360(line, openParen);
						if (closeParen == -1)
						{
							return;
						}

						if (closeParen + 1 >= line.Length || Copyright_LorriVik_g3376._g3438(line, closeParen + 1) != '{')
						{
							continue;
						}

						openBrace = line.IndexOf('{', closeParen + 1);
					}
					else
					{
						if (Copyright_LorriVik_g3376._g3438(line, closeAngle + 1) != '{')
						{
							continue;
						}

						openBrace = line.IndexOf('{', closeAngle + 1);
					}

					int closeBrace = _g352._g360(line, openBrace);
					if (closeBrace == -1)
					{
						return;
					}

					// Entries are split on ',' through the _g3376 helper. An entry is rewritten
					// only when '=' follows its closing bracket; other entries are copied
					// unchanged.
					string contents = _g352._g358(line, openBrace, closeBrace);
					if (contents.Length > 0)
					{
						string[] values = Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(contents, ',', false);

						string converted = "";
						bool isChanged = false;

						for (int j = 0; j < values.Length; j++)
						{
							if (j > 0)
							{
								converted += ", ";
							}

							string value = values[j].Trim();
							if (_g1010._g1012(value, '['))
							{
								int closeBracket = _g352._g360(value, 0);
								if (closeBracket > -1)
								{
									if (Copyright_LorriVik_g3376._g3438(value, closeBracket + 1) == '=')
									{
										int equalsIndex = value.IndexOf('=', closeBracket + 1);

										isChanged = true;

										string key = _g352._g358(value, 0, closeBracket);
										string item = value.Substring(equalsIndex + 1).TrimStart();

										converted += "{ " + key + ", " + item + " }";
									}
									else
									{
										converted += value;
									}
								}
								else
								{
									converted += value;
								}
							}
							else
							{
								converted += value;
							}
						}

						if (isChanged)
						{
							line = Copyright_LorriVik_g3376._g3417(line, openBrace + 1, closeBrace - openBrace - 1, converted);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles a line with `=&gt;`. After a parameter list it either strips an explicit lambda
	/// return type or moves the body into a new block inserted below. After a bare accessor or
	/// property header it builds the matching braced form. Lines whose header holds '=' before the
	/// arrow are left unchanged.
	/// </summary>
	private static void ProcessExpressionBodiedMember(ref string line, List<string> lines, int lineIndex)
	{
		int arrowIndex = Copyright_LorriVik_g3376._g3423(line, "=>", 0, true);
		if (arrowIndex - 1 > 0)
		{
			int closeParen = line.LastIndexOf(')', arrowIndex - 1);
			if (Copyright_LorriVik_g3376._g3440(line, arrowIndex - 1) == ')' || (closeParen > -1 && Copyright_LorriVik_g3376._g3400(line, closeParen + 1, "where", true, true, true)))
			{
				int openParen = _g352._g365(line, closeParen);
				if (openParen > 0)
				{
					// A _g564._g608 keyword right before the parameter list marks the line as a
					// lambda, which is left alone.
					if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, openParen - 1, _g564._g608, true, false, true))
					{
						return;
					}

					char previous = Copyright_LorriVik_g3376._g3440(line, openParen - 1);
					if ((_g2950._g2952(previous) || previous == '>' || _g1495._g1523(line)) && line.Substring(0, openParen).Trim() != _g564._g605 && !Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, openParen - 1, "async", true, true, true))
					{
						string body = line.Substring(arrowIndex + "=>".Length);
						string header = line.Substring(0, arrowIndex).TrimEnd();

						string indent = Copyright_LorriVik_g3376._g3394(line);

						bool isSpecialMember = _g1495._g1523(header);
						bool returnsValue = !isSpecialMember && _g1495.Copyright_LorriVik_g1521(header);

						// When _g1495._g1525 rejects the line and a type precedes the parameter
						// list, with no identifier character, '>' or '~' before it, that type is
						// removed and reported as LambdaReturnType. The body is then kept on the
						// line.
						if (!_g1495._g1525(line))
						{
							string returnType = _g3543._g3607(line, openParen, Copyright_LorriVik_g3541.None);
							if (returnType.Length > 0)
							{
								int typeIndex = _g1010.Copyright_LorriVik_g1021(line, returnType, openParen - 1);
								char beforeType = Copyright_LorriVik_g3376._g3440(line, typeIndex - 1);
								if (!_g2950._g2952(beforeType) && beforeType != '>' && beforeType != '~')
								{
									line = line.Remove(typeIndex, returnType.Length);

									Copyright_LorriVik_g3131._g3154(_g418.LambdaReturnType);

									return;
								}
							}
						}

						// The header stays on this line. The lines inserted end up in the order
						// "{", body, "}", and the "}" goes after the last line found by
						// FindStatementEnd. The body gets the _g564._g605 keyword in front when
						// the header returns a value or is a special member.
						line = header;

						int bodyEnd = FindStatementEnd(body, lines, lineIndex);

						lines.Insert(bodyEnd + 1, indent + "}");

						if (returnsValue | isSpecialMember)
						{
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + _g564._g605 + " " + body.TrimStart());
						}
						else
						{
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + body.TrimStart());
						}

						lines.Insert(lineIndex + 1, indent + "{");

						return;
					}
				}
			}
			else
			{
				string header = line.Substring(0, arrowIndex).TrimEnd();

				if (header.IndexOf('=') == -1)
				{
					// `init =>` is treated like the _g564._g607 accessor.
					if (header.TrimStart() == "init")
					{
						header = Copyright_LorriVik_g3376._g3394(header) + _g564._g607;
					}

					if (_g1495._g1525(line) || header.TrimStart() == _g564.Copyright_LorriVik_g586 || header.TrimStart() == _g564._g607 || header.TrimStart() == "add" || header.TrimStart() == "remove")
					{
						string body = line.Substring(arrowIndex + "=>".Length);

						string indent = Copyright_LorriVik_g3376._g3394(line);

						if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(header, -1, _g564.Copyright_LorriVik_g586, false, false, true))
						{
							line = header;
							lines.Insert(lineIndex + 1, indent + "}");
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + _g564._g605 + " " + body.TrimStart());
							lines.Insert(lineIndex + 1, indent + "{");
						}
						else if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(header, -1, _g564._g607, false, false, true))
						{
							line = header;
							lines.Insert(lineIndex + 1, indent + "}");
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + body.TrimStart());
							lines.Insert(lineIndex + 1, indent + "{");
						}
						else if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(header, -1, "add", false, false, true) || Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(header, -1, "remove", false, false, true))
						{
							line = header;
							lines.Insert(lineIndex + 1, indent + "}");
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + body.TrimStart());
							lines.Insert(lineIndex + 1, indent + "{");
						}
						else
						{
							line = header;
							lines.Insert(lineIndex + 1, indent + "}");
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + "}");
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + _g4034._g4043 + _g564._g605 + " " + body.TrimStart());
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + "{");
							lines.Insert(lineIndex + 1, indent + _g4034._g4043 + _g564.Copyright_LorriVik_g586);
							lines.Insert(lineIndex + 1, indent + "{");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the index of the last line of an expression body. A body that ends in `=&gt;`
	/// continues on the next lines, which are read until parentheses and braces are balanced and
	/// the text ends with ';'. Any other body is complete on lineIndex.
	/// </summary>
	private static int FindStatementEnd(string body, List<string> lines, int lineIndex)
	{
		int end = lineIndex;

		// In App._g17 mode, a body of the form `switch(...)` ends at the first later line that
		// starts with '}'.
		if (App._g17 && _g1010._g1013(body, ')'))
		{
			int openParen = _g352._g365(body, body.Length - 1);
			if (openParen > -1 && body.Substring(0, openParen).Trim() == "switch")
			{
				for (int j = lineIndex + 1; j < lines.Count; j++)
				{
					if (Copyright_LorriVik_g3376._g3400(lines[j], 0, '}', true))
					{
						return j;
					}
				}
			}
		}

		if (_g1010.Copyright_LorriVik_g1016(body, "=>"))
		{
			end++;
			string text = body + lines[end];

			int openParen = text.IndexOf('(');
			if (openParen > -1)
			{
				while (_g352._g360(text, openParen) == -1)
				{
					end++;
					if (end >= lines.Count)
					{
						break;
					}
					text += lines[end];
				}
			}

			int openBrace = text.IndexOf('{');
			if (openBrace > -1)
			{
				while (_g352._g360(text, openBrace) == -1)
				{
					end++;
					if (end >= lines.Count)
					{
						break;
					}
					text += lines[end];
				}
			}

			while (!Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(text, -1, ';', true))
			{
				end++;
				if (end >= lines.Count)
				{
					break;
				}
				text += lines[end];
			}
		}

		return end;
	}

	/// <summary>
	/// Prefixes reserved words with "@" so they survive as identifiers. In App._g8 mode each match
	/// is checked against a list of exceptions; in other modes every match of the _g3418
	/// replacement is escaped. The case-variant pass runs after the main pass.
	/// </summary>
	private static void EscapeKeywords(ref string line)
	{
		foreach (string keyword in EscapedKeywords)
		{
			// Per-mode exclusions: `partial` is never escaped in one App mode, and `async`,
			// `await`, `not` and `with` in App._g18 mode.
			if (App.Copyright_LorriVik_g16)
			{
				if (keyword == "partial")
				{
					continue;
				}
			}
			else if (App._g18)
			{
				if (keyword == "async" || keyword == "await" || keyword == "not" || keyword == "with")
				{
					continue;
				}
			}

			if (App._g8)
			{
				int position = -1;
				while ((position = Copyright_LorriVik_g3376._g3422(line, keyword, position + 1, false, false)) > -1)
				{
					if (App._g69)
					{
						return;
					}
					string word = line.Substring(position, keyword.Length);

					if (word != "Boolean" && word != "Single" && word != "Module")
					{
						// get and set stay unescaped on accessor lines (alone, with ';', or after
						// an attribute), before `=>`, and after a word from AccessorPrefixes when
						// no '(' follows.
						if (word == "get" || word == "set")
						{
							if (line.Trim() == keyword || _g1010.Copyright_LorriVik_g1011(line) == keyword + ";" || Copyright_LorriVik_g3376._g3400(line, 0, '[', true) && _g1010.Copyright_LorriVik_g1016(_g1010.Copyright_LorriVik_g1011(line), "]" + keyword) || Copyright_LorriVik_g3376._g3400(line, 0, '[', true) && _g1010.Copyright_LorriVik_g1016(_g1010.Copyright_LorriVik_g1011(line), "]" + keyword + ";"))
							{
								continue;
							}

							int afterWord = position + keyword.Length;
							if (afterWord < line.Length && Copyright_LorriVik_g3376._g3400(line, afterWord, "=>", true, true, true))
							{
								continue;
							}

							if (position > 0)
							{
								if (afterWord >= line.Length || Copyright_LorriVik_g3376._g3438(line, afterWord) != '(')
								{
									string previousWord = _g2950._g2957(line, position - 1);
									if (previousWord.Length > 0)
									{
										bool isAccessor = false;
										foreach (string prefix in AccessorPrefixes)
										{
											if (previousWord == prefix)
											{
												isAccessor = true;

												break;
											}
										}

										if (isAccessor)
										{
											continue;
										}
									}
								}
							}
						}

						// from, select, on and let are escaped only when an operator or
						// punctuation character follows, for example `on.` or `let =`. A following
						// '+' or '-' counts only when it does not start `++` or `--`.
						if (word == "from" || word == "select" || word == "on" || word == "let")
						{
							if (position + keyword.Length >= line.Length)
							{
								continue;
							}

							bool isEscaped;
							switch (Copyright_LorriVik_g3376._g3438(line, position + keyword.Length))
							{
								case '!':
								case '%':
								case '&':
								case ')':
								case '*':
								case ',':
								case '.':
								case '/':
								case ':':
								case ';':
								case '<':
								case '=':
								case '>':
								case '?':
								case '[':
								case ']':
								case '^':
								case '{':
								case '|':
								case '}':
								case '~':
									isEscaped = true;
									break;
								case '+':
									isEscaped = !Copyright_LorriVik_g3376._g3400(line, position + keyword.Length, "++", true, true, true);
									break;
								case '-':
									isEscaped = !Copyright_LorriVik_g3376._g3400(line, position + keyword.Length, "--", true, true, true);
									break;
								default:
									isEscaped = false;
									break;
							}

							if (!isEscaped)
							{
								continue;
							}
						}

						if (word != "global" && word != "partial")
						{
							// Optional is kept as is inside an attribute bracket or after the
							// interop namespace prefix. GetType, global and partial are never
							// escaped.
							if (word != "Optional" || position <= 0 || Copyright_LorriVik_g3376._g3440(line, position - 1) != '[' && !Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, position - 1, "System.Runtime.InteropServices.", false, true, true))
							{
								if (word != "GetType")
								{
									line = Copyright_LorriVik_g3376._g3417(line, position, keyword.Length, "@" + word);

									// Skips the inserted '@' so the same word is not matched
									// again.
									position++;
								}
							}
						}
					}
				}
			}
			else
			{
				line = Copyright_LorriVik_g3376._g3418(line, keyword, "@" + keyword, true, false, true);
			}
		}

		if (App._g8)
		{
			foreach (string keyword in CaseVariantKeywords)
			{
				int position = -1;
				while ((position = Copyright_LorriVik_g3376._g3422(line, keyword, position + 1, false, false)) > -1)
				{
					if (App._g69)
					{
						return;
					}
					string word = line.Substring(position, keyword.Length);

					// The match is escaped only when its spelling differs from the keyword. `new`
					// after `this.` or `base.`, and the listed type names, are left alone.
					if (word != keyword)
					{
						if (!(keyword == "new" && position > 0 && (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, position - 1, "this.", false, true, true) || Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, position - 1, "base.", false, true, true))))
						{
							if (word != "String" && word != "Double" && word != "Char" && word != "Byte" && word != "SByte" && word != "Object" && word != "Decimal" && word != "Delegate" && word != "Enum")
							{
								line = Copyright_LorriVik_g3376._g3417(line, position, keyword.Length, "@" + word);
								position++;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites `?.` and `?[` access. Inside a `=&gt;` body the access is wrapped in braces and
	/// inserted as a new line below. As a whole statement it becomes an if-not-null guard on
	/// inserted lines. Elsewhere, outside App._g8 mode, it becomes an inline conditional.
	/// linesInserted tells the caller to drop the current line.
	/// </summary>
	private static void ConvertNullConditionals(ref string line, List<string> lines, ref int lineIndex, out bool linesInserted)
	{
		linesInserted = false;

		int questionIndex = -1;
		while ((questionIndex = Copyright_LorriVik_g3376._g3422(line, '?', questionIndex + 1)) > -1)
		{
			if (App._g69)
			{
				return;
			}

			if (questionIndex + 1 > line.Length - 1)
			{
				break;
			}

			if (line[questionIndex + 1] == '.' || line[questionIndex + 1] == '[')
			{
				int end = FindNullConditionalEnd(line, questionIndex);
				if (end > -1)
				{
					char accessor = line[questionIndex + 1];
					string target = _g3543._g3607(line, questionIndex, Copyright_LorriVik_g3541.None);
					if (target.Length == 0)
					{
						break;
					}

					string member = _g3543._g3608(line, questionIndex + 1, Copyright_LorriVik_g3541.None);
					if (member.Length == 0)
					{
						break;
					}

					int targetStart = _g1010.Copyright_LorriVik_g1021(line, target, questionIndex);

					// The '?' is removed first, so access holds the plain member access; end is
					// adjusted for the removed character.
					line = line.Remove(questionIndex, 1);
					end = end - 1;

					int length = 1 + end - targetStart;
					string access = line.Substring(targetStart, length);
					string before = line.Substring(0, targetStart).Trim();

					if (_g1010.Copyright_LorriVik_g1016(before, "=>"))
					{
						string expression = _g3543._g3608(line, targetStart - 1, Copyright_LorriVik_g3541.None);
						if (expression.Length > 0)
						{
							int expressionIndex = _g1010._g1019(line, expression, targetStart);
							string after = line.Substring(expressionIndex + expression.Length);

							// The inserted line keeps the '?'. On its own later round the text
							// before the access ends with "{ " and not "=>", so it takes another
							// branch there.
							string body = Copyright_LorriVik_g3376._g3394(line) + before + "{ " + target + "?" + accessor + member + "; }" + after;
							_g3023._g3059(ref body);

							lineIndex = lineIndex + 1;
							lines.Insert(lineIndex, body);

							linesInserted = true;

							return;
						}
					}

					if (!App._g8 || before.Length == 0)
					{
						// `a?.Run();` becomes `if (a != null)` with `a.Run();` indented below. The
						// guard is wrapped in braces when _g1570._g1572 reports that lines are
						// needed around it.
						if (before.Length == 0)
						{
							string indent = Copyright_LorriVik_g3376._g3394(line);
							bool addsBraces = false;
							if (_g1570._g1572(lines, lineIndex))
							{
								lineIndex = lineIndex + 1;
								lines.Insert(lineIndex, Copyright_LorriVik_g3376._g3452(indent, Options._g1095._g1120) + "{");
								addsBraces = true;
							}
							if (App._g8)
							{
								access = Copyright_LorriVik_g3376._g3419(access, " Is Nothing, Nothing, ", " == null, null, ", true, true);
								target = Copyright_LorriVik_g3376._g3419(target, " Is Nothing, Nothing, ", " == null, null, ", true, true);
								_g3023._g3059(ref access);
								_g3023._g3059(ref target);
							}
							lineIndex = lineIndex + 1;
							lines.Insert(lineIndex, indent + "if (" + target + " != null)");
							lineIndex = lineIndex + 1;
							lines.Insert(lineIndex, indent + _g4034._g4043 + access + ";");
							if (addsBraces)
							{
								lineIndex = lineIndex + 1;
								lines.Insert(lineIndex, Copyright_LorriVik_g3376._g3452(indent, Options._g1095._g1120) + "}");
							}

							linesInserted = true;
						}
						else
						{
							// `var n = a?.B;` becomes `var n = a == N ? N : a.B;`, where N is
							// _g3023's constant. It is parenthesised after a ')', and access is
							// parenthesised when it still holds a '?'.
							bool isParenthesized = targetStart > 0 && Copyright_LorriVik_g3376._g3440(line, targetStart - 1) == ')';

							if (access.IndexOf('?') > -1)
							{
								line = Copyright_LorriVik_g3376._g3417(line, targetStart, length, (isParenthesized ? "(" : "") + target + " == " + _g3023.Copyright_LorriVik_g3066 + " ? " + _g3023.Copyright_LorriVik_g3066 + " : (" + access + ")" + (isParenthesized ? ")" : ""));
							}
							else
							{
								line = Copyright_LorriVik_g3376._g3417(line, targetStart, length, (isParenthesized ? "(" : "") + target + " == " + _g3023.Copyright_LorriVik_g3066 + " ? " + _g3023.Copyright_LorriVik_g3066 + " : " + access + (isParenthesized ? ")" : ""));
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Follows a member chain that starts at questionIndex and returns the index of its last
	/// character. For `a?.B(1).C + d` it passes `.B`, `(1)` and `.C`, then stops at the space and
	/// returns the position of C. Type arguments, calls, indexers and further `?` are included;
	/// `??` ends the chain.
	/// </summary>
	private static int FindNullConditionalEnd(string line, int questionIndex)
	{
		int end = questionIndex;
		int lastEnd = questionIndex;
		char next = Copyright_LorriVik_g3376._g3438(line, questionIndex + 1);
		while (true)
		{
			if (App._g69)
			{
				return end;
			}

			if (next == '.')
			{
				int dotIndex = line.IndexOf(next, end + 1);

				string name = _g2950._g2960(line, dotIndex + 1);
				if (name.Length == 0)
				{
					// A dot without a name after it ends the chain at the last complete part.
					return lastEnd;
				}

				end = dotIndex + name.Length;

				if (end == line.Length - 1)
				{
					return end;
				}

				lastEnd = end;

				next = Copyright_LorriVik_g3376._g3438(line, end + 1);
				if (next == '<')
				{
					int openAngle = line.IndexOf(next, end + 1);

					int closeAngle = _g352._g382(line, openAngle);
					if (closeAngle == -1)
					{
						return end;
					}

					end = closeAngle;
					if (end == line.Length - 1)
					{
						return end;
					}
					lastEnd = closeAngle;

					next = Copyright_LorriVik_g3376._g3438(line, closeAngle + 1);
				}

				if (next == '(')
				{
					int openParen = line.IndexOf(next, end + 1);

					int closeParen = _g352._g360(line, openParen);
					if (closeParen == -1)
					{
						return end;
					}

					end = closeParen;
					if (end == line.Length - 1)
					{
						return end;
					}
					lastEnd = closeParen;

					next = Copyright_LorriVik_g3376._g3438(line, closeParen + 1);
				}
			}
			else if (next == '[')
			{
				int openBracket = line.IndexOf(next, end + 1);

				int closeBracket = _g352._g360(line, openBracket);
				if (closeBracket == -1)
				{
					return end;
				}

				end = closeBracket;
				if (end == line.Length - 1)
				{
					return end;
				}
				lastEnd = closeBracket;

				next = Copyright_LorriVik_g3376._g3438(line, closeBracket + 1);
			}
			else
			{
				if (next != '?' || Copyright_LorriVik_g3376._g3400(line, end + 1, "??", true, true, true))
				{
					break;
				}

				end = line.IndexOf(next, end + 1);

				if (end == line.Length - 1)
				{
					return end;
				}
				lastEnd = end;

				next = Copyright_LorriVik_g3376._g3438(line, end + 1);
			}
		}

		return lastEnd;
	}

	/// <summary>
	/// Turns nullable type syntax into System.Nullable: `int? x` becomes
	/// `System.Nullable&lt;int&gt; x`, and `List&lt;int&gt;?` becomes
	/// `System.Nullable&lt;List&lt;int&gt;&gt;`. `??`, `?.`, `?[` indexing and conditional
	/// operators are skipped.
	/// </summary>
	private static void ConvertNullableTypes(ref string line)
	{
		int questionIndex = -1;
		while ((questionIndex = Copyright_LorriVik_g3376._g3422(line, '?', questionIndex + 1)) > -1)
		{
			if (App._g69)
			{
				return;
			}

			if (questionIndex + 1 < line.Length)
			{
				if (line[questionIndex + 1] == '?')
				{
					questionIndex++;
					continue;
				}

				if (line[questionIndex + 1] == '.')
				{
					continue;
				}

				// A `?[` is taken as indexing, not as a nullable array type, unless ']' or ','
				// follows the bracket or the target starts with _g3023._g3060.
				if (line[questionIndex + 1] == '[' && questionIndex + 2 < line.Length)
				{
					char next = Copyright_LorriVik_g3376._g3438(line, questionIndex + 2);
					if (next != ']' && next != ',')
					{
						string target = _g3543._g3607(line, questionIndex, Copyright_LorriVik_g3541.None).Trim();
						if (target.Length > 0 && !Copyright_LorriVik_g3376._g3400(target, 0, _g3023._g3060, false, false, true))
						{
							continue;
						}
					}
				}
			}

			// A later ':' at the same parenthesis depth marks a conditional operator when
			// whitespace comes before the '?', or when _g3543._g3577 says so.
			int colonIndex = Copyright_LorriVik_g3376._g3422(line, ":", questionIndex, true, true);
			if (colonIndex > -1)
			{
				bool isInParentheses = _g352.Copyright_LorriVik_g371(line, questionIndex, _g350.Round);
				while (isInParentheses != _g352.Copyright_LorriVik_g371(line, colonIndex, _g350.Round))
				{
					colonIndex = Copyright_LorriVik_g3376._g3422(line, ":", colonIndex + 1, true, true);
					if (colonIndex == -1)
					{
						break;
					}
				}
				if (colonIndex > -1 && ((questionIndex - 1 > -1 && char.IsWhiteSpace(line[questionIndex - 1])) || _g3543._g3577(line, questionIndex)))
				{
					continue;
				}
			}

			// For a generic type the wrapper starts before the type name in front of the matching
			// '<', so the whole generic type ends up inside System.Nullable.
			if (Copyright_LorriVik_g3376._g3440(line, questionIndex - 1) == '>')
			{
				int closeAngle = line.LastIndexOf('>', questionIndex - 1);

				int openAngle = _g352._g383(line, closeAngle);
				if (openAngle > -1)
				{
					string typeName = _g2950._g2957(line, openAngle - 1);
					if (typeName.Length > 0)
					{
						int typeStart = _g1010.Copyright_LorriVik_g1021(line, typeName, openAngle);

						line = line.Remove(questionIndex, 1);
						line = line.Insert(questionIndex, ">");
						line = line.Insert(typeStart, "System.Nullable<");
					}
				}
			}
			else
			{
				string typeName = _g2950._g2957(line, questionIndex - 1);
				if (typeName.Length > 0)
				{
					int typeStart = _g1010.Copyright_LorriVik_g1021(line, typeName, questionIndex);

					line = line.Remove(questionIndex, 1);
					line = line.Insert(questionIndex, ">");
					line = line.Insert(typeStart, "System.Nullable<");
				}
			}
		}
	}

	/// <summary>
	/// Moves access-style modifiers ahead of the others. Each `trailing leading` pair becomes
	/// `leading trailing`, and the swaps repeat until a full round leaves the line unchanged, so
	/// runs of several modifiers end up fully ordered.
	/// </summary>
	private static void FixModifierOrder(ref string line)
	{
		string[] leadingModifiers = new string[] {_g564._g600, _g564._g602, _g564.Copyright_LorriVik_g601 + " " + _g564.Copyright_LorriVik_g591, _g564.Copyright_LorriVik_g601, _g564.Copyright_LorriVik_g591};

		string[] trailingModifiers = new string[] {_g564._g608, _g564.Copyright_LorriVik_g606, _g564._g565, _g564._g620, _g564._g598, _g564._g593};

		bool isChanged = true;

		string previous = line;

		while (isChanged)
		{
			if (App._g69)
			{
				return;
			}
			for (int i = 0; i < leadingModifiers.Length; i++)
			{
				for (int j = 0; j < trailingModifiers.Length; j++)
				{
					line = Copyright_LorriVik_g3376._g3419(line, trailingModifiers[j] + " " + leadingModifiers[i], leadingModifiers[i] + " " + trailingModifiers[j], false, true);
				}
			}

			if (line != previous)
			{
				isChanged = true;
				previous = line;
			}
			else
			{
				isChanged = false;
			}
		}
	}

	/// <summary>
	/// Decides whether line is a complete statement and where it should be split. breakIndex is the
	/// split position handed to _g1570._g1573, and openBraceIndex marks a block opened but not
	/// closed on this line. A line reaching the final lookahead without a terminating ';' counts as
	/// complete only when the next code line opens a block.
	/// </summary>
	private static void EvaluateLineBreak(ref string line, string nextStatement, List<string> lines, ref int nextIndex, Stack<string> braceStack, bool inSwitchExpression, out bool isIncomplete, out int breakIndex, out int openBraceIndex)
	{
		isIncomplete = false;
		breakIndex = -1;
		openBraceIndex = -1;

		string trimmed = line.TrimStart();

		// Lines holding only a brace push or pop the indentation. A lone "}" followed by a line
		// starting with '=' leaves the statement open.
		if (trimmed == "{")
		{
			braceStack.Push(Copyright_LorriVik_g3376._g3394(line));

			return;
		}
		else if (trimmed == "}")
		{
			if (braceStack.Count > 0)
			{
				braceStack.Pop();
			}
			if (_g1010._g1012(nextStatement, '='))
			{
				isIncomplete = true;
			}
			return;
		}
		else if (trimmed == "};")
		{
			if (braceStack.Count > 0)
			{
				braceStack.Pop();
			}

			return;
		}
		else if (_g1010._g1012(trimmed, '{'))
		{
			braceStack.Push(Copyright_LorriVik_g3376._g3394(line));

			breakIndex = line.IndexOf('{');

			return;
		}
		else if (_g1010._g1012(trimmed, '}'))
		{
			if (braceStack.Count > 0)
			{
				braceStack.Pop();
			}

			int closeIndex = line.IndexOf('}');
			if (closeIndex < line.Length - 1)
			{
				if (Copyright_LorriVik_g3376._g3438(trimmed, 1) == ';')
				{
					breakIndex = closeIndex + 1;
					return;
				}
				else if (!Copyright_LorriVik_g3376._g3400(line.Substring(closeIndex + 1).TrimStart(), 0, "while", false, false, true) && Copyright_LorriVik_g3376._g3438(line, closeIndex + 1) != '=')
				{
					breakIndex = closeIndex;
					return;
				}
			}
		}

		// Inside a switch expression, a line that ends an arm with ',' is complete, and the comma
		// is dropped before the closing brace. A comma that starts the next line is moved up onto
		// this one.
		if (inSwitchExpression)
		{
			int closeIndex = Copyright_LorriVik_g3376._g3422(line, '}', 0);
			if (closeIndex > -1)
			{
				breakIndex = closeIndex - 1;
				return;
			}
			if (_g1010._g1013(trimmed, ','))
			{
				if (!_g1010._g1012(trimmed, '[') || !_g352.Copyright_LorriVik_g371(trimmed, trimmed.Length - 1, _g350.Square))
				{
					if (_g1010._g1012(nextStatement, '}'))
					{
						line = line.TrimEnd(',');
					}
					return;
				}
			}
			else if (_g1010._g1012(nextStatement, '}'))
			{
				return;
			}
			else if (_g1010._g1012(nextStatement, ','))
			{
				line = line + ",";
				lines[nextIndex] = Copyright_LorriVik_g3376._g3394(lines[nextIndex]) + lines[nextIndex].TrimStart().TrimStart(',');
				return;
			}
		}

		// A leading keyword from _g564 sets keywordLength, so the line is split right after that
		// keyword. Keywords that take a condition set breaksAtCondition, so the split comes after
		// the matching ')'.
		int keywordLength = 0;
		bool breaksAtCondition = false;
		string firstWord = _g2950._g2960(trimmed, 0);
		if (firstWord == _g564._g575)
		{
			keywordLength = _g564._g575.Length;
		}
		else if (firstWord == _g564.Copyright_LorriVik_g616)
		{
			keywordLength = _g564.Copyright_LorriVik_g616.Length;
		}
		else if (firstWord == _g564._g583)
		{
			keywordLength = _g564._g583.Length;
		}
		else if (firstWord == _g564.Copyright_LorriVik_g576)
		{
			if (Copyright_LorriVik_g3376._g3400(trimmed, _g564.Copyright_LorriVik_g576.Length, _g564._g588, true, false, true))
			{
				breaksAtCondition = true;
			}
			else
			{
				keywordLength = _g564.Copyright_LorriVik_g576.Length;
			}
		}
		else if (firstWord == _g564._g570)
		{
			int afterKeyword = _g1010._g1019(line, _g564._g570) + _g564._g570.Length;

			if (Copyright_LorriVik_g3376._g3438(line, afterKeyword) == '(')
			{
				breaksAtCondition = true;
			}
			else if (trimmed == _g564._g570 && _g1010._g1012(nextStatement, '('))
			{
				breaksAtCondition = true;
			}
		}
		else if (firstWord == _g564._g588 || firstWord == _g564._g584 || firstWord == _g564._g585 || firstWord == _g564._g622 || firstWord == _g564.Copyright_LorriVik_g611 || (firstWord == _g564._g617 && _g1010._g1014(_g1010.Copyright_LorriVik_g1011(line), _g564._g617 + "(")) || firstWord == "lock" || firstWord == "fixed")
		{
			breaksAtCondition = true;
		}
		else if (Copyright_LorriVik_g3376._g3400(trimmed, 0, _g564._g569, false, false, true))
		{
			int colonIndex = Copyright_LorriVik_g3376._g3422(line, ':', 0);
			if (colonIndex > -1)
			{
				keywordLength = line.Substring(0, colonIndex + 1).Trim().Length;
			}
		}
		else if (line.IndexOf(':') > -1)
		{
			int colonIndex = Copyright_LorriVik_g3376._g3422(trimmed, ':', 0);
			if (colonIndex > -1)
			{
				int questionIndex = trimmed.IndexOf('?');
				if (questionIndex == -1 || questionIndex > colonIndex)
				{
					if (colonIndex == trimmed.Length - 1 || trimmed[colonIndex + 1] != ':')
					{
						if (_g2950._g2955(trimmed.Substring(0, colonIndex).TrimEnd()))
						{
							keywordLength = colonIndex + 1;
						}
					}
				}
			}
		}

		if (breaksAtCondition)
		{
			int openParen = line.IndexOf('(');
			if (openParen > -1)
			{
				int closeParen = _g352._g360(line, openParen);
				if (closeParen > -1 && closeParen < line.Length)
				{
					breakIndex = closeParen;
					return;
				}

				isIncomplete = true;
				return;
			}
			else
			{
				if (!_g1010._g1013(line, ';'))
				{
					isIncomplete = true;
					return;
				}
			}
		}
		else if (keywordLength > 0)
		{
			if (trimmed.Length > keywordLength)
			{
				breakIndex = Copyright_LorriVik_g3376._g3394(line).Length + keywordLength - 1;
			}

			return;
		}

		int i = -1;
		while (i < line.Length - 1 && (i = line.IndexOfAny(StatementBreakChars, i + 1)) > -1)
		{
			if (App._g69)
			{
				return;
			}

			// String and char literals are skipped whole. An unterminated one makes the line
			// incomplete.
			if (line[i] == '"')
			{
				i = Copyright_LorriVik_g3376._g3434(line, i);
				if (i == -1)
				{
					isIncomplete = true;
					return;
				}
			}
			else if (line[i] == '\'')
			{
				i = Copyright_LorriVik_g3376._g3433(line, i);
				if (i == -1)
				{
					isIncomplete = true;
					return;
				}
			}
			else if (line[i] == ';')
			{
				if (i < line.Length - 1)
				{
					breakIndex = i;
				}
				return;
			}
			else if (line[i] == '}')
			{
				if (i < line.Length - 1 && Copyright_LorriVik_g3376._g3438(line, i + 1) != '=' && !Copyright_LorriVik_g3376._g3400(line, i + 1, _g564._g622, true, false, true))
				{
					breakIndex = i - 1;
					return;
				}
			}
			else if (line[i] == '{')
			{
				char previous = Copyright_LorriVik_g3376._g3440(line, i - 1);

				if (previous == ']')
				{
					int closeBracket = line.LastIndexOf(']', i - 1);
					int openBracket = _g352._g365(line, closeBracket);
					if (openBracket > -1 && _g2950.Copyright_LorriVik_g2956(line, openBracket - 1) == _g564._g612)
					{
						breakIndex = i - 1;
						return;
					}
				}
				else
				{
					if (previous == ')')
					{
						int closeParen = line.LastIndexOf(')', i);
						int openParen = _g352._g365(line, closeParen);
						if (openParen > -1 && Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, openParen - 1, "is", true, false, true))
						{
							i = _g352._g360(line, i);
							continue;
						}
					}

					if (previous != '=')
					{
						bool isInitializer = false;
						string word = _g2950._g2957(line, i - 1);
						if (word == _g564._g593)
						{
							isInitializer = true;
						}
						else if (word == "with")
						{
							isInitializer = true;
						}
						else if (word == "is" || word == "or" || word == "and")
						{
							i = _g352._g360(line, i);
							continue;
						}
						else
						{
							int searchEnd;
							if (previous == ')')
							{
								int lastParen = line.LastIndexOf(')', i - 1);
								int matchingParen = _g352._g365(line, lastParen);
								if (matchingParen > -1)
								{
									searchEnd = matchingParen;
								}
								else
								{
									if (i == line.Length - 1)
									{
										isIncomplete = true;
										return;
									}

									i = _g352._g360(line, i);
									if (i != -1)
									{
										continue;
									}

									isIncomplete = true;
									return;
								}
							}
							else
							{
								searchEnd = i;
							}

							int newIndex = Copyright_LorriVik_g3376._g3427(line, _g564._g593, searchEnd, true);
							if (newIndex > -1 && newIndex < searchEnd)
							{
								int afterNew = newIndex + _g564._g593.Length;
								string typeText = line.Substring(afterNew, i - afterNew).Trim();
								if (typeText == "()")
								{
									isInitializer = true;
								}
								else
								{
									if (_g1010._g1013(typeText, ')'))
									{
										int argumentsStart = _g352._g365(typeText, typeText.Length - 1);
										if (argumentsStart > -1)
										{
											typeText = typeText.Substring(0, argumentsStart).TrimEnd();
										}
									}
									if (_g1010._g1013(typeText, '>'))
									{
										int typeArgumentsStart = _g352._g365(typeText, typeText.Length - 1);
										if (typeArgumentsStart > -1)
										{
											typeText = typeText.Substring(0, typeArgumentsStart).TrimEnd();
										}
									}
									if (typeText.Length > 0 && _g2950._g2955(typeText))
									{
										isInitializer = true;
									}
								}
							}
						}

						if (!isInitializer)
						{
							breakIndex = i - 1;
							return;
						}
					}
				}

				// An initializer brace with no match leaves the statement open and records where
				// it starts, for ProcessSharedCodeblock.
				int openIndex = i;
				i = _g352._g360(line, i);
				if (i == -1)
				{
					openBraceIndex = openIndex;
					isIncomplete = true;
					return;
				}
			}
			else if (line[i] == '[')
			{
				i = _g352._g380(line, i);
				if (i == -1)
				{
					isIncomplete = true;
					return;
				}

				string compact = _g1010.Copyright_LorriVik_g1011(trimmed);
				if (i == line.Length - 1 && (_g1010._g1014(compact, "[assembly") || _g1010._g1014(compact, "[module")))
				{
					return;
				}
			}
			else if (line[i] == '(')
			{
				int openIndex = i;
				i = _g352._g360(line, i);
				// An unmatched '(' makes the line incomplete. The exceptions are a line ending in
				// `=>` or ` switch` when the next line opens a block, and a line ending in `
				// switch {`, which is split before the brace.
				if (i == -1)
				{
					if (_g1010.Copyright_LorriVik_g1016(line, "=>") && _g1010._g1012(nextStatement, '{') && _g1010._g1019(line, "=>", openIndex) == line.Length - "=>".Length)
					{
						return;
					}
					else if (_g1010.Copyright_LorriVik_g1016(line, " switch") && _g1010._g1012(nextStatement, '{'))
					{
						return;
					}
					else if (_g1010.Copyright_LorriVik_g1016(line, " switch {") || _g1010.Copyright_LorriVik_g1016(line, " switch{"))
					{
						breakIndex = line.LastIndexOf('{') - 1;
						return;
					}
					else
					{
						isIncomplete = true;
						return;
					}
				}
				else
				{
					// A lambda inside the parentheses whose body opens on this line, `=> (...) {`
					// or `=> {`, splits the line before that body.
					int arrowIndex = openIndex;
					while ((arrowIndex = Copyright_LorriVik_g3376._g3422(line, "=>", arrowIndex + 1, false, true)) > -1 && arrowIndex < i)
					{
						if (App._g69)
						{
							return;
						}

						char afterArrow = Copyright_LorriVik_g3376._g3438(line, arrowIndex + "=>".Length);
						if (afterArrow == '(')
						{
							int lambdaOpen = line.IndexOf('(', arrowIndex);
							int lambdaClose = _g352._g360(line, lambdaOpen);

							if (lambdaClose > -1 && Copyright_LorriVik_g3376._g3438(line, lambdaClose + 1) == '{')
							{
								breakIndex = lambdaClose;
								return;
							}
						}
						else if (afterArrow == '{')
						{
							int bodyOpen = line.IndexOf('{', arrowIndex + "=>".Length);
							breakIndex = bodyOpen - 1;
							return;
						}
					}
				}
			}
		}

		// The next line opens a block. The statement stays open when the line ends in '=', in
		// `with`, in an unmatched ')', in `new()` without `where`, in a ']' that _g1495._g1520
		// rejects, or in a trailing `new Type(...)` outside parentheses.
		if (_g1010._g1012(nextStatement, '{'))
		{
			if (_g1010._g1013(trimmed, ']'))
			{
				if (!_g1495._g1520(line))
				{
					isIncomplete = true;
					return;
				}
			}
			else if (_g1010._g1013(trimmed, ')') && _g352._g365(trimmed, trimmed.Length - 1) == -1)
			{
				isIncomplete = true;
				return;
			}
			else if (_g1010._g1013(trimmed, '='))
			{
				isIncomplete = true;
				return;
			}
			else if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(trimmed, -1, "with", true, false, true))
			{
				isIncomplete = true;
				return;
			}
			else if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(trimmed, -1, "new()", false, false, true) && Copyright_LorriVik_g3376._g3423(trimmed, "where", 0, true) == -1)
			{
				isIncomplete = true;
				return;
			}
			else
			{
				int newIndex = line.Length;
				do
				{
					newIndex = Copyright_LorriVik_g3376._g3427(line, _g564._g593, newIndex - 1, true);
				}
				while (newIndex > -1 && _g352.Copyright_LorriVik_g371(line, newIndex, _g350.Round));
				if (newIndex > -1 && line.IndexOf(';', newIndex) == -1)
				{
					if (newIndex + _g564._g593.Length == line.Length)
					{
						isIncomplete = true;
						return;
					}
					string typeText = line.Substring(newIndex + _g564._g593.Length).Trim();
					if (_g1010._g1013(typeText, ')'))
					{
						int argumentsStart = _g352._g365(typeText, typeText.Length - 1);
						if (argumentsStart > -1)
						{
							typeText = typeText.Substring(0, argumentsStart).TrimEnd();
						}
					}
					if (_g1010._g1013(typeText, '>'))
					{
						int typeArgumentsStart = _g352._g365(typeText, typeText.Length - 1);
						if (typeArgumentsStart > -1)
						{
							typeText = typeText.Substring(0, typeArgumentsStart).TrimEnd();
						}
					}
					if (typeText.Length > 0 && _g2950._g2955(typeText))
					{
						isIncomplete = true;
						return;
					}
				}
			}
		}
		else if (_g1010._g1012(nextStatement, '}'))
		{
			if (line.IndexOf('{') > -1)
			{
				isIncomplete = true;
				return;
			}
		}
		else
		{
			isIncomplete = true;
			return;
		}
	}

	/// <summary>
	/// Rebuilds a switch expression as a declaration of the result variable named by _g4034._g4054,
	/// followed by a switch statement that assigns it in each arm, followed by the original
	/// statement using that variable. Returns true whenever the line opens a switch expression,
	/// even when the conversion fails. In that case the involved lines go through _g273._g282 or
	/// _g283 and the failure is reported.
	/// </summary>
	private static bool ConvertSwitchExpression(ref string line, List<string> lines, ref int lineIndex)
	{
		if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, -1, _g564.Copyright_LorriVik_g611, false, false, true) && _g549._g554(line, lines, lineIndex, out int firstArmIndex))
		{
			bool isParsed = _g1495.Copyright_LorriVik_g1551(line, lines, firstArmIndex, out int lastArmIndex, out int switchIndex, out string governingExpression);

			string declaration = "";
			if (isParsed)
			{
				string indent = Copyright_LorriVik_g3376._g3394(line);
				List<string> switchLines = new List<string>();

				string resultName = _g4034._g4054;

				int expressionStart = _g1010.Copyright_LorriVik_g1021(line, governingExpression, switchIndex);

				switchLines.Add(indent + _g564.Copyright_LorriVik_g611 + " (" + governingExpression + ")");

				for (int j = firstArmIndex; j < lastArmIndex; j++)
				{
					string arm = lines[j].TrimEnd();

					if (Copyright_LorriVik_g3376._g3400(arm, 0, _g273._g275, true, true, true))
					{
						switchLines.Add(arm);
					}
					else if (arm.TrimStart().Length == 0)
					{
						switchLines.Add(arm);
					}
					else
					{
						_g273._g280(ref arm, out string comment);
						bool needsBreak = false;
						string assignment = "";
						int arrowIndex = _g1010._g1019(arm, "=>");

						if (arrowIndex > -1)
						{
							string value = arm.Substring(arrowIndex + "=>".Length).TrimStart().TrimEnd(',', ' ', '\t');

							// The declared type is taken from the first arm value that _g3775 can
							// type, mapped through _g4583 when a mapping exists. If no arm value
							// can be typed, the conversion fails.
							if (declaration.Length == 0 && _g3775.Copyright_LorriVik_g156(value, out string typeName, out string typeMiddle, out string typeSuffix, true, false))
							{
								string mappedType = _g4583.Copyright_LorriVik_g4586(typeName);
								if (mappedType.Length > 0)
								{
									typeName = mappedType;
								}

								declaration = indent + typeName + typeMiddle + typeSuffix + " " + resultName + ";";
							}

							// The `_` arm becomes a default label. Other arms are split on " or "
							// and ',' into one case label each, and only the first label keeps the
							// arm's comment. Each arm ends with an assignment and a _g564._g568
							// line.
							if (Copyright_LorriVik_g3376._g3400(arm, 0, '_', true))
							{
								string defaultLabel = indent + _g4034._g4043 + "default:";
								if (comment.Length > 0)
								{
									defaultLabel = defaultLabel + " " + _g273._g275 + comment;
								}
								switchLines.Add(defaultLabel);
							}
							else
							{
								string[] patterns = Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(Copyright_LorriVik_g3376._g3418(arm.Substring(0, arrowIndex).Trim(), " or ", ", ", true, false, true), ',', false);
								for (int k = 0; k < patterns.Length; k++)
								{
									string caseLabel = indent + _g4034._g4043 + "case " + patterns[k].Trim() + ":";
									if (comment.Length > 0)
									{
										caseLabel = caseLabel + " " + _g273._g275 + comment;
										comment = "";
									}
									switchLines.Add(caseLabel);
								}
							}

							assignment = indent + _g4034._g4043 + _g4034._g4043 + resultName + " = " + value + ";";

							needsBreak = true;
						}
						else
						{
							if (comment.Length > 0)
							{
								arm = arm + " " + _g273._g275 + comment;
							}
							switchLines.Add(arm);
						}

						if (assignment.Length > 0)
						{
							switchLines.Add(assignment);
						}

						if (needsBreak)
						{
							switchLines.Add(indent + _g4034._g4043 + _g4034._g4043 + _g564._g568 + ";");
						}
					}
				}

				if (declaration.Length > 0)
				{
					// The statement keeps its text before the governing expression and gets the
					// result name in its place. Text after the closing brace is appended, or a
					// following line that starts with ')' is pulled up and marked "ignore".
					line = line.Substring(0, expressionStart) + resultName;

					string lastLine = lines[lastArmIndex].TrimEnd();
					int closeBrace = lastLine.IndexOf('}');

					if (closeBrace < lastLine.Length - 1)
					{
						string afterBrace = lastLine.Substring(closeBrace + 1);

						line = line + afterBrace;
					}
					else
					{
						int followingIndex = _g3543.Copyright_LorriVik_g3596(lines, lastArmIndex + 1);
						if (followingIndex > -1)
						{
							string following = lines[followingIndex].Trim();

							if (_g1010._g1012(following, ')'))
							{
								lines[followingIndex] = "ignore";

								line = line + following;
							}
						}
					}

					switchLines.Add(lastLine.Substring(0, closeBrace + 1));

					for (int j = firstArmIndex; j <= lastArmIndex; j++)
					{
						lines[j] = "ignore";
					}

					// The inserted order is: optional "{", declaration, switch lines, rewritten
					// statement, optional "}". The braces are added when _g1570._g1572 reports
					// them as needed.
					int insertIndex = lineIndex;
					bool addsBraces = false;
					if (_g1570._g1572(lines, lineIndex))
					{
						insertIndex++;
						lines.Insert(insertIndex, Copyright_LorriVik_g3376._g3452(indent, Options._g1095._g1120) + "{");
						addsBraces = true;
					}

					insertIndex++;
					lines.Insert(insertIndex, declaration);

					foreach (string switchLine in switchLines)
					{
						insertIndex++;
						lines.Insert(insertIndex, switchLine);
					}

					insertIndex++;
					lines.Insert(insertIndex, line);

					if (addsBraces)
					{
						insertIndex++;
						lines.Insert(insertIndex, Copyright_LorriVik_g3376._g3452(indent, Options._g1095._g1120) + "}");
					}
				}
			}

			if (!isParsed || declaration.Length == 0)
			{
				line = _g273._g282(line);

				int lastCommented;
				for (int j = firstArmIndex; j <= lastArmIndex; j++)
				{
					lines[j] = _g273._g283(lines[j]);
				}

				if (lastArmIndex + 1 < lines.Count)
				{
					int followingIndex = _g3543.Copyright_LorriVik_g3596(lines, lastArmIndex + 1);
					if (followingIndex > -1)
					{
						string following = lines[followingIndex].TrimStart();
						if (_g1010._g1012(following, ')') || _g1010._g1012(following, ',') || _g1010._g1012(following, ';'))
						{
							lastCommented = followingIndex;

							lines[followingIndex] = _g273._g283(lines[followingIndex]);
						}
						else
						{
							lastCommented = lastArmIndex;
						}
					}
					else
					{
						lastCommented = lastArmIndex;
					}
				}
				else
				{
					lastCommented = lastArmIndex;
				}

				// When the line needs braces, per _g1570._g1572, and the last processed line
				// starts with the comment prefix, a bare ';' line is added below it.
				if (_g1570._g1572(lines, lineIndex) && _g1010._g1014(lines[lastCommented], _g273._g275))
				{
					lines.Insert(lastCommented + 1, Copyright_LorriVik_g3376._g3394(lines[lastCommented].Substring(_g273._g275.Length)) + ";");
				}

				Copyright_LorriVik_g3131._g3154(_g418.SwitchExpressionNotConverted);
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Builds the message returned in place of code when a statement is split by a directive. It
	/// includes the file name only when one was given.
	/// </summary>
	private static string GetPreprocessorInterruptionMessage(string statement, string fileName)
	{
		return _g273.Copyright_LorriVik_g276 + "The following statement is interrupted by a preprocessor statement.\r\n\r\n" + _g273.Copyright_LorriVik_g276 + (fileName.Length > 0 ? "The original statement from the file " + fileName + " starts with:" : "The original statement starts with:") + "\r\n" + _g273.Copyright_LorriVik_g276 + _g4034._g4043 + statement.TrimStart() + "\r\n\r\n" + _g273.Copyright_LorriVik_g276 + "These cannot be handled by this converter.\r\n" + _g273.Copyright_LorriVik_g276 + "Modify this statement so that it is not interrupted by preprocessor statements and try the conversion again.";
	}
}
