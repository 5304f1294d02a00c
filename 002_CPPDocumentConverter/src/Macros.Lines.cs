/*
 * Normalises C++ source one physical line at a time. ConvertLine decides whether a line must be
 * split and where, or whether it must be joined with the next line; it keeps a shared stack of
 * brace indents and asks IsInitializer whether a '{' stays with the text before it. The other
 * helpers rewrite a line in place: pointer typedef names, keyword operators, STDMETHOD-style
 * macros and spacing before an operator. FindStructDeclarationLine and FindStructTypeLine scan the
 * line list for a line naming a struct, and ApplyPendingChanges replays queued PropertyAccessors
 * edits. Loops check App.WantsToStop, so a stop request can leave a line partly converted.
 */
using System;
using System.Collections.Generic;

public static partial class Macros
{
	/// <summary>
	/// Each row pairs a typedef name (column 0, searched as a whole word) with the spelling written
	/// in its place (column 1), so "PINT p" becomes "int * p".
	/// </summary>
	private static readonly string[,] PointerTypedefs =
	{
		{ "LPBOOL", "BOOL *" },
		{ "LPBYTE", "BYTE *" },
		{ "LPCOLORREF", "DWORD *" },
		{ "LPDWORD", "DWORD *" },
		{ "LPINT", "int *" },
		{ "LPLONG", "long *" },
		{ "LPVOID", "void *" },
		{ "LPWORD", "WORD *" },
		{ "PBOOL", "BOOL *" },
		{ "PBOOLEAN", "BOOLEAN *" },
		{ "PBYTE", "BYTE *" },
		{ "PCHAR", "CHAR *" },
		{ "PDWORD", "DWORD *" },
		{ "PDWORDLONG", "DWORDLONG *" },
		{ "PDWORD_PTR", "DWORD_PTR *" },
		{ "PDWORD32", "DWORD32 *" },
		{ "PDWORD64", "DWORD64 *" },
		{ "PFLOAT", "FLOAT *" },
		{ "PHANDLE", "HANDLE *" },
		{ "PHKEY", "HKEY *" },
		{ "PINT", "int *" },
		{ "PINT_PTR", "INT_PTR *" },
		{ "PINT32", "INT32 *" },
		{ "PINT64", "INT64 *" },
		{ "PLONG", "LONG *" },
		{ "PLONGLONG", "LONGLONG *" },
		{ "PLONG_PTR", "LONG_PTR *" },
		{ "PLONG32", "LONG32 *" },
		{ "PLONG64", "LONG64 *" },
		{ "PSHORT", "SHORT *" },
		{ "PSIZE_T", "SIZE_T *" },
		{ "PSSIZE_T", "SSIZE_T *" },
		{ "PSTR", "CHAR *" },
		{ "PTBYTE", "TBYTE *" },
		{ "PTCHAR", "TCHAR *" },
		{ "PUCHAR", "UCHAR *" },
		{ "PUINT", "UINT *" },
		{ "PUINT_PTR", "UINT_PTR *" },
		{ "PUINT32", "UINT32 *" },
		{ "PUINT64", "UINT64 *" },
		{ "PULONG", "ULONG *" },
		{ "PULONGLONG", "ULONGLONG *" },
		{ "PULONG_PTR", "ULONG_PTR *" },
		{ "PULONG32", "ULONG32 *" },
		{ "PULONG64", "ULONG64 *" },
		{ "PUSHORT", "USHORT *" },
		{ "PVOID", "void *" },
		{ "PWCHAR", "WCHAR *" },
		{ "PWORD", "WORD *" }
	};

	/// <summary>
	/// Reads outputs as follows: splitIndex marks the last character that stays on this line (-1
	/// means no split), isIncomplete asks the caller to join this line with nextLine, and
	/// unclosedBraceIndex marks an unmatched '{'. The method may also rewrite line (moved commas,
	/// inserted InitializerMarker) and lines[nextLineIndex]. It pushes a lone '{' line's indent
	/// onto indents and pops on '}'.
	/// </summary>
	private static void ConvertLine(ref string line, string nextLine, System.Collections.Generic.List<string> lines, int lineIndex, ref int nextLineIndex, System.Collections.Generic.Stack<string> indents, bool inBraceInitializer, out bool isIncomplete, out int splitIndex, out int unclosedBraceIndex)
	{
		// The defaults mean the line is complete and unsplit. The first branch below that decides
		// returns at once, so the order of the checks sets their priority.
		isIncomplete = false;
		splitIndex = -1;
		unclosedBraceIndex = -1;

		string trimmed = line.TrimStart();
		if (trimmed == "{")
		{
			indents.Push(StringUtils.GetIndent(line));
			return;
		}
		if (trimmed == "}" || trimmed == "};")
		{
			// The Count guard makes an unmatched closing brace a no-op rather than an exception
			// from Pop.
			if (indents.Count > 0)
			{
				indents.Pop();
			}
			return;
		}
		// When text follows a leading '{', splitIndex is the brace itself, so "{ x = 1;" keeps "{"
		// and moves " x = 1;" on.
		if (StringUtils.TrimmedStartsWith(trimmed, '{'))
		{
			indents.Push(StringUtils.GetIndent(line));
			splitIndex = line.IndexOf('{');
			return;
		}
		if (StringUtils.TrimmedStartsWith(trimmed, '}'))
		{
			if (indents.Count > 0)
			{
				indents.Pop();
			}
			int closingBrace = line.IndexOf('}');
			// When more text follows a leading '}', an immediately following ';' is kept (the
			// index one past the brace), and a "while" tail stays on the line. Anything else is
			// split right after the brace.
			if (closingBrace < line.Length - 1)
			{
				if (StringUtils.NextNonSpaceChar(trimmed, 1) == ';')
				{
					splitIndex = closingBrace + 1;
					return;
				}
				if (!StringUtils.RegionMatches(line.Substring(closingBrace + 1).TrimStart(), 0, "while", false, false, true))
				{
					splitIndex = closingBrace;
					return;
				}
			}
		}
		if (inBraceInitializer)
		{
			// Inside an initializer, a '}' anywhere on the line is moved down; splitIndex is the
			// character just before it.
			int initializerEnd = StringUtils.Find(line, '}', 0);
			if (initializerEnd > -1)
			{
				splitIndex = initializerEnd - 1;
				return;
			}
			// A trailing comma ends the element unless it lies inside square brackets on a line
			// that starts with '['. Before a closing '}', trailing commas are trimmed.
			if (StringUtils.TrimmedEndsWith(trimmed, ','))
			{
				if (!StringUtils.TrimmedStartsWith(trimmed, '[') || !Brackets.IsInsideBrackets(trimmed, trimmed.Length - 1, BracketType.Square))
				{
					if (StringUtils.TrimmedStartsWith(nextLine, '}'))
					{
						line = line.TrimEnd(',');
					}
					return;
				}
			}
			else
			{
				if (StringUtils.TrimmedStartsWith(nextLine, '}'))
				{
					return;
				}
				// A comma that leads the next line moves to the end of this line, and the next
				// line keeps its indent. For example, "x" and "  , y" become "x," and "   y".
				if (StringUtils.TrimmedStartsWith(nextLine, ','))
				{
					line = line + ",";
					lines[nextLineIndex] = StringUtils.GetIndent(lines[nextLineIndex]) + lines[nextLineIndex].TrimStart().TrimStart(',');
					return;
				}
			}
		}

		// keywordLength marks a leading keyword or label after which the rest of the line is split
		// off. hasCondition marks keywords whose parenthesised condition ends at the split point.
		int keywordLength = 0;
		bool hasCondition = false;
		string firstWord = StringUtils.IdentifierAt(trimmed, 0);
		if (firstWord == Keywords.Do)
		{
			keywordLength = Keywords.Do.Length;
		}
		else if (firstWord == Keywords.Try)
		{
			keywordLength = Keywords.Try.Length;
		}
		else if (firstWord == Keywords.Else)
		{
			// "else if" is handled like "if", so the split falls after its condition, not after
			// "else".
			if (StringUtils.RegionMatches(trimmed, Keywords.Else.Length, Keywords.If, true, false, true))
			{
				hasCondition = true;
			}
			else
			{
				keywordLength = Keywords.Else.Length;
			}
		}
		else if (firstWord == Keywords.If)
		{
			// "if consteval" has no parenthesised condition, so the split goes just before its
			// '{'. Without a brace, nothing is decided.
			if (StringUtils.StartsWithString(trimmed, "if consteval"))
			{
				int constevalBrace = line.IndexOf('{');
				if (constevalBrace > -1)
				{
					splitIndex = constevalBrace - 1;
				}
				return;
			}
			hasCondition = true;
		}
		else if (firstWord == Keywords.For || firstWord == Keywords.While || firstWord == Keywords.Switch || firstWord == Keywords.Catch)
		{
			hasCondition = true;
		}
		else if (CodeAnalysis.IsTemplateDeclaration(line))
		{
			// For a template head, an unclosed '<' asks for the next line, and a head that already
			// ends the line is left alone. Otherwise the split falls after the closing '>' or
			// after a trailing requires clause.
			int templateOpen = line.IndexOf('<');
			int templateClose = Brackets.FindClosingAngle(line, templateOpen);
			if (templateClose == -1)
			{
				isIncomplete = true;
				return;
			}
			if (templateClose == line.Length - 1)
			{
				return;
			}
			if (StringUtils.RegionMatches(line, templateClose + 1, "requires ", true, true, true) || StringUtils.RegionMatches(line, templateClose + 1, "requires(", true, true, true))
			{
				// afterRequires is just past the keyword. A '(' there makes the clause end at its
				// matching ')'. Otherwise the clause is a constraint name, optionally followed by
				// its own <...> arguments, and the split falls after them.
				int afterRequires = StringUtils.IndexOfString(line, "requires", templateClose + 1) + "requires".Length;
				if (StringUtils.NextNonSpaceChar(line, afterRequires) == '(')
				{
					int requiresOpen = line.IndexOf('(', afterRequires);
					int requiresClose = Brackets.FindClosingBracket(line, requiresOpen);
					// An unclosed requires clause sets nothing here, so the line drops through to
					// the general scan below.
					if (requiresClose > -1)
					{
						splitIndex = requiresClose;
						return;
					}
				}
				else
				{
					string constraint = StringUtils.IdentifierAt(line, afterRequires);
					int constraintEnd = StringUtils.IndexOfString(line, constraint, afterRequires) + constraint.Length;
					if (StringUtils.NextNonSpaceChar(line, constraintEnd) == '<')
					{
						int argumentsOpen = line.IndexOf('<', constraintEnd);
						int argumentsClose = Brackets.FindClosingAngle(line, argumentsOpen);
						if (argumentsClose > -1)
						{
							splitIndex = argumentsClose;
							return;
						}
					}
					else
					{
						splitIndex = constraintEnd;
						return;
					}
				}
			}
			else
			{
				splitIndex = templateClose;
				return;
			}
		}
		else if (StringUtils.RegionMatches(trimmed, 0, Keywords.Case, false, false, true))
		{
			// Finds the label colon, skipping each "::" by searching again two places past it. A
			// colon that ends the line leaves nothing to split. keywordLength spans the trimmed
			// text through the colon: "    case 1: x;" gives 7, and later 4 + 7 - 1 = 10, the
			// colon.
			int labelColon = -1;
			while ((labelColon = StringUtils.Find(line, ':', labelColon + 2)) > -1)
			{
				if (labelColon == line.Length - 1)
				{
					return;
				}
				if (line[labelColon + 1] != ':')
				{
					break;
				}
			}
			if (labelColon > -1)
			{
				keywordLength = line.Substring(0, labelColon + 1).Trim().Length;
			}
		}
		else if (line.IndexOf(':') > -1)
		{
			// A colon ends a label only if no '?' comes before it, it is not part of "::", and the
			// text before it is not "import".
			int colon = StringUtils.Find(trimmed, ':', 0);
			if (colon > -1)
			{
				int question = trimmed.IndexOf('?');
				if (question == -1 || question > colon)
				{
					if (colon == trimmed.Length - 1 || trimmed[colon + 1] != ':')
					{
						string label = trimmed.Substring(0, colon).TrimEnd();
						if (label != "import")
						{
							// A single-identifier label, or a multi-word label that starts and
							// ends with public, private or protected, is split after its colon.
							// keywordLength counts in trimmed coordinates.
							if (StringUtils.IsIdentifier(label))
							{
								keywordLength = colon + 1;
							}
							else if (StringUtils.StartsWithString(label, Keywords.Public + " ") || StringUtils.StartsWithString(label, Keywords.Private + " ") || StringUtils.StartsWithString(label, Keywords.Protected + " "))
							{
								if (StringUtils.TrimmedEndsWith(label, " " + Keywords.Public) || StringUtils.TrimmedEndsWith(label, " " + Keywords.Private) || StringUtils.TrimmedEndsWith(label, " " + Keywords.Protected))
								{
									keywordLength = colon + 1;
								}
							}
						}
					}
				}
			}
		}

		if (hasCondition)
		{
			// The first '(' on the line is taken as the condition, and the split falls after its
			// matching ')'. For example, "if (a) b();" splits at 5. An unclosed condition makes
			// the line incomplete. So does a missing one on a line that does not end in ';'; such
			// a line ending in ';' drops through to the general scan.
			int conditionOpen = line.IndexOf('(');
			if (conditionOpen > -1)
			{
				int conditionClose = Brackets.FindClosingBracket(line, conditionOpen);
				if (conditionClose > -1 && conditionClose < line.Length)
				{
					splitIndex = conditionClose;
					return;
				}
				isIncomplete = true;
				return;
			}
			if (!StringUtils.TrimmedEndsWith(line, ';'))
			{
				isIncomplete = true;
				return;
			}
		}
		else if (keywordLength > 0)
		{
			// The split happens only when text follows the keyword. The indent is added to convert
			// to line coordinates: "  else x=1;" gives 2 + 4 - 1 = 5, the final 'e'.
			if (trimmed.Length > keywordLength)
			{
				splitIndex = StringUtils.GetIndent(line).Length + keywordLength - 1;
			}
			return;
		}

		// Jumps over literals and bracketed groups as wholes, so their contents never trigger a
		// split. The first top-level ';' or '}', or a brace that must move down, decides the
		// result.
		int pos = -1;
		while (pos < line.Length - 1 && (pos = line.IndexOfAny(LineSplitCharacters, pos + 1)) > -1)
		{
			// A stop request returns here with the outputs still at their defaults.
			if (App.WantsToStop)
			{
				return;
			}

			if (line[pos] == '"')
			{
				// An unterminated string literal makes the line incomplete so it is joined with
				// the next.
				pos = StringUtils.FindClosingQuote(line, pos);
				if (pos == -1)
				{
					isIncomplete = true;
					return;
				}
			}
			else if (line[pos] == '\'')
			{
				// Unlike a string, an unclosed single quote is simply passed over.
				int charLiteralEnd = StringUtils.FindClosingQuote(line, pos);
				if (charLiteralEnd > -1)
				{
					pos = charLiteralEnd;
				}
			}
			else if (line[pos] == ';')
			{
				// A ';' with text after it splits right after itself; a final ';' means the line
				// is complete as it stands.
				if (pos < line.Length - 1)
				{
					splitIndex = pos;
				}
				return;
			}
			else if (line[pos] == '}')
			{
				// A '}' followed by text other than "while" is split just before itself.
				if (pos < line.Length - 1 && !StringUtils.RegionMatches(line, pos + 1, Keywords.While, true, false, true))
				{
					splitIndex = pos - 1;
					return;
				}
			}
			else if (line[pos] == '{')
			{
				bool needsMarker;
				// A true result moves the '{' to the next line. Otherwise the braced group stays
				// and is skipped whole, with InitializerMarker inserted before it at most once
				// when requested. pos is advanced past the marker so it still points at the '{'.
				if (IsInitializer(line, line.Substring(0, pos).TrimEnd(), lines, lineIndex, out needsMarker))
				{
					splitIndex = pos - 1;
					return;
				}
				if (needsMarker && !StringUtils.MatchesEndingAt(line, pos - 1, InitializerMarker, true, true, true))
				{
					line = line.Insert(pos, InitializerMarker);
					pos += InitializerMarker.Length;
				}
				int braceOpen = pos;
				pos = Brackets.FindClosingBracket(line, pos);
				if (pos == -1)
				{
					// An unmatched '{' is reported so the caller knows where the open group starts
					// when it joins lines.
					unclosedBraceIndex = braceOpen;
					isIncomplete = true;
					return;
				}
			}
			else if (line[pos] == '[')
			{
				// A '[[' group is an attribute; if it closes at the end of the line, the line
				// counts as complete.
				bool isAttribute = pos + 1 < line.Length && line[pos + 1] == '[';
				pos = Brackets.FindClosing(line, pos);
				if (pos == -1)
				{
					isIncomplete = true;
					return;
				}
				if (isAttribute && pos == line.Length - 1)
				{
					return;
				}
			}
			else if (line[pos] == '(')
			{
				int parenOpen = pos;
				int parenClose = Brackets.FindClosingBracket(line, pos);
				pos = parenClose;
				if (pos == -1)
				{
					isIncomplete = true;
					return;
				}

				// Examines, one at a time, the lambdas whose capture starts inside this
				// parenthesised group. A block body, or a trailing "->" return type, splits the
				// line just before the body's '{'.
				int lambdaStart = parenOpen;
				bool lambdaFlag;
				while ((lambdaStart = LambdaFinder.FindLambdaStart(line, lambdaStart + 1, lines, lineIndex, out lambdaFlag)) > -1 && lambdaStart < parenClose)
				{
					if (App.WantsToStop)
					{
						return;
					}

					int captureClose = Brackets.FindClosingBracket(line, lambdaStart);
					int bodyStart;
					// bodyStart is just after the parameter list when one follows the capture,
					// otherwise just after the capture. An unclosed parameter list ends the lambda
					// search.
					if (StringUtils.RegionMatches(line, captureClose + 1, '(', true))
					{
						int parametersOpen = line.IndexOf('(', captureClose + 1);
						int parametersClose = Brackets.FindClosingBracket(line, parametersOpen);
						if (parametersClose <= -1)
						{
							break;
						}
						bodyStart = parametersClose + 1;
					}
					else
					{
						bodyStart = captureClose + 1;
					}

					char nextChar = StringUtils.NextNonSpaceChar(line, bodyStart);
					if (nextChar == '{')
					{
						int callOpen;
						// No split is made when the text between the nearest single ':' before
						// calleeEnd and calleeEnd is one identifier; the search moves on to the
						// next lambda instead.
						if (Brackets.IsInsideBrackets(line, pos - 1, BracketType.Round, out callOpen))
						{
							int calleeEnd = Brackets.FindOpeningBracket(line, callOpen);
							if (calleeEnd > -1)
							{
								int labelColon = line.LastIndexOf(':', calleeEnd - 1);
								if (labelColon > 0 && line[labelColon - 1] != ':')
								{
									if (StringUtils.IsIdentifier(line.Substring(labelColon + 1, calleeEnd - labelColon - 1).Trim()))
									{
										continue;
									}
								}
							}
						}
						splitIndex = line.IndexOf('{', bodyStart) - 1;
						return;
					}
					if (nextChar == '-' && StringUtils.RegionMatches(line, bodyStart, "->", true, false, true))
					{
						splitIndex = line.IndexOf('{', bodyStart) - 1;
						return;
					}
				}
			}
		}

		// Looks ahead at the next line. A leading '{' that belongs to this text (IsInitializer
		// false) adds the marker if requested and joins the two lines. A leading '}' needs a join
		// only if this line contains '{'. Any other next line also makes this one incomplete.
		if (StringUtils.TrimmedStartsWith(nextLine, '{'))
		{
			bool markerNeeded;
			if (!IsInitializer(line, trimmed, lines, lineIndex, out markerNeeded))
			{
				if (markerNeeded && !StringUtils.TrimmedEndsWith(line, InitializerMarker))
				{
					line = line + InitializerMarker;
				}
				isIncomplete = true;
				return;
			}
		}
		else if (StringUtils.TrimmedStartsWith(nextLine, '}'))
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
	/// Despite the name, true means the line should be split before the '{', and false keeps the
	/// brace with the text before it. The caller joins the line with the next one when this returns
	/// false. needsMarker asks the caller to put InitializerMarker before the brace. textBeforeBrace must not
	/// be empty, or the next line throws.
	/// </summary>
	private static bool IsInitializer(string line, string textBeforeBrace, System.Collections.Generic.List<string> lines, int lineIndex, out bool needsMarker)
	{
		needsMarker = false;

		// Empty text returns before any character is indexed.
		if (textBeforeBrace.Length == 0)
		{
			return false;
		}
		char lastChar = textBeforeBrace[textBeforeBrace.Length - 1];
		// A brace after '=' starts a value, as in "int a[] = {", so it stays on the line.
		if (lastChar == '=')
		{
			return false;
		}
		// After "return", the brace stays unless a '[' follows the keyword; that case is judged by
		// the checks below.
		if (StringUtils.RegionMatches(textBeforeBrace, 0, Keywords.Return, true, true, true))
		{
			int keywordPos = StringUtils.IndexOfString(textBeforeBrace, Keywords.Return);
			if (StringUtils.NextNonSpaceChar(textBeforeBrace, keywordPos + Keywords.Return.Length) != '[')
			{
				return false;
			}
		}
		// Text ending in '>' that contains '=' keeps the brace, as in "auto v = std::vector<int>".
		if (lastChar == '>' && textBeforeBrace.IndexOf('=') > -1)
		{
			return false;
		}
		// After ']', the brace splits when a ')' sits right before the matching '[' or a lambda
		// capture starts there; any other bracket keeps it. A '[' at index 0, or no match, drops
		// through to the final true.
		if (lastChar == ']')
		{
			int bracketOpen = Brackets.FindOpening(textBeforeBrace, textBeforeBrace.Length - 1);
			if (bracketOpen > 0)
			{
				if (StringUtils.SafeCharAt(textBeforeBrace, bracketOpen - 1) == ')')
				{
					return true;
				}
				else
				{
					bool lambdaFlag;
					if (LambdaFinder.FindLambdaStart(line, bracketOpen, lines, lineIndex, out lambdaFlag) == bracketOpen)
					{
						return true;
					}
					return false;
				}
			}
		}
		else if (StringUtils.IsIdentifierStart(lastChar) || char.IsDigit(lastChar) || lastChar == '_')
		{
			// With a closed parameter list, a ':' right after the ')' requests the marker and
			// keeps the brace, as in "A(int v) : x"; otherwise the brace splits. An unclosed '('
			// drops through to true.
			int parenOpen = textBeforeBrace.IndexOf('(', 0);
			if (parenOpen > -1)
			{
				int parenClose = Brackets.FindClosingBracket(textBeforeBrace, parenOpen);
				if (parenClose > -1)
				{
					if (StringUtils.NextNonSpaceChar(textBeforeBrace, parenClose + 1) == ':')
					{
						needsMarker = true;
						return false;
					}
					return true;
				}
			}
			if (parenOpen == -1)
			{
				// Without a '(', the brace splits when the text is a single word, ends in one of
				// the listed specifiers or TargetKeywords.NewKeyword, or contains
				// class/struct/enum/union/namespace. Other text, such as "Point p", requests the
				// marker and keeps the brace.
				string lastWord = StringUtils.IdentifierEndingAt(textBeforeBrace, -1);
				if (lastWord.Length > 0)
				{
					if (lastWord.Length == textBeforeBrace.Trim().Length)
					{
						return true;
					}
					else if (lastWord == "asm" || lastWord == "const" || lastWord == "volatile" || lastWord == "override" || lastWord == "final" || lastWord == "sealed")
					{
						return true;
					}
					else if (lastWord == TargetKeywords.NewKeyword)
					{
						return true;
					}
					else if (StringUtils.IndexOfWholeWord(textBeforeBrace, "class", 0, true) > -1 || StringUtils.IndexOfWholeWord(textBeforeBrace, "struct", 0, true) > -1 || StringUtils.IndexOfWholeWord(textBeforeBrace, "enum", 0, true) > -1 || StringUtils.IndexOfWholeWord(textBeforeBrace, "union", 0, true) > -1 || StringUtils.IndexOfWholeWord(textBeforeBrace, "namespace", 0, true) > -1) //unrecognized object before '{'
					{
						return true;
					}

					needsMarker = true;
					return false;
				}
			}
		}
		// Every other ending character, and every case that drops through above, splits before the
		// brace.
		return true;
	}
	internal static void ApplyPendingChanges(System.Collections.Generic.List<string> lines)
	{
		// Applies every pending change in PendingProperties in list order. The list itself is not cleared
		// here.
		foreach (Macros.PropertyAccessors change in PendingProperties)
		{
			change.Apply(lines);
		}
	}

	/// <summary>
	/// Scans from startIndex and skips lines shorter than 2 characters or starting with
	/// LineComments.CommentPrefix. isVariableDeclaration is set only for a match that ends in ';'. On failure
	/// foundIndex is -1.
	/// </summary>
	private static bool FindStructDeclarationLine(System.Collections.Generic.List<string> lines, string structName, int startIndex, out int foundIndex, out bool isVariableDeclaration)
	{
		isVariableDeclaration = false;
		// The first matching line from startIndex wins. The trailing comment is split off only in
		// the declaration branch, so the definition test sees the raw trimmed line.
		for (int index = startIndex; index < lines.Count; index++)
		{
			string trimmedLine = lines[index].Trim();
			if (trimmedLine.Length >= 2 && !StringUtils.StartsWithString(trimmedLine, LineComments.CommentPrefix))
			{
				if (StringUtils.IndexOfWholeWord(trimmedLine, structName, 0, true) > -1)
				{
					if (BlockSearch.IsMethodDefinition(trimmedLine, lines, index))
					{
						if (CodeAnalysis._g648(trimmedLine, "", true))
						{
							foundIndex = index;
							return true;
						}
					}
					else
					{
						string comment;
						LineComments.SplitOffComment(ref trimmedLine, out comment);
						if (StringUtils.TrimmedEndsWith(trimmedLine, ';') && CodeAnalysis._g648(trimmedLine, "", false))
						{
							foundIndex = index;
							isVariableDeclaration = true;
							return true;
						}
					}
				}
			}
		}
		foundIndex = -1;
		return false;
	}
	private static bool FindStructTypeLine(System.Collections.Generic.List<string> lines, string structName, int startIndex, out int foundIndex)
	{
		// Follows the same scan as FindStructDeclarationLine, but matches structName through Find
		// plus the _g2397 check at the hit. Only lines that pass the method-definition test are
		// accepted.
		for (int index = startIndex; index < lines.Count; index++)
		{
			string trimmedLine = lines[index].Trim();
			if (trimmedLine.Length >= 2 && !StringUtils.StartsWithString(trimmedLine, LineComments.CommentPrefix))
			{
				int namePos = StringUtils.Find(trimmedLine, structName, 0, false, true);
				if (namePos > -1 && StringUtils._g2397(trimmedLine, namePos))
				{
					if (BlockSearch.IsMethodDefinition(trimmedLine, lines, index))
					{
						if (CodeAnalysis._g648(trimmedLine, "", true))
						{
							foundIndex = index;
							return true;
						}
					}
				}
			}
		}
		foundIndex = -1;
		return false;
	}
	private static void InsertSpaceBeforeOperator(ref string line, char operatorChar)
	{
		int pos = -1;
		while ((pos = StringUtils.Find(line, operatorChar, pos + 1)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}

			// At least two characters must precede the operator: "int*p" becomes "int *p", but
			// "a*b" is untouched because pos - 1 is 0. After an insert, the next search finds the
			// same operator, now after a space, so it is not changed twice.
			if (pos - 1 > 0 && pos + 1 < line.Length)
			{
				if (StringUtils.IsIdentifierStart(line[pos - 1]) || char.IsDigit(line[pos - 1]) || line[pos - 1] == '_')
				{
					if (StringUtils.IsIdentifierChar(line[pos + 1]) || char.IsDigit(line[pos + 1]))
					{
						line = line.Insert(pos, " ");
					}
				}
			}
		}
	}

	private static void ConvertPointerTypedefs(ref string line)
	{
		// Every row is applied, in table order, as a whole-word replacement over the entire line.
		for (int index = 0; index < PointerTypedefs.GetLength(0); index++)
		{
			line = StringUtils.ReplaceWholeWords(line, PointerTypedefs[index, 0], PointerTypedefs[index, 1], true, true);
		}
	}

	/// <summary>
	/// Replaces keyword operators with their KeywordOperators values only when they stand between operands.
	/// Use as a call, or next to punctuation or another operator, leaves them alone. "not" and
	/// "compl" may still follow '?', ':', '=', '|', '&amp;' or '^'.
	/// </summary>
	private static void ConvertKeywordOperators(ref string line)
	{
		foreach (string keyword in KeywordOperators.Keys)
		{
			int pos = -1;
			while ((pos = StringUtils.IndexOfWholeWord(line, keyword, pos + 1, true)) > -1)
			{
				if (App.WantsToStop)
				{
					return;
				}

				// A following '(' or '?', or any character in the list below, means the keyword is
				// not between operands. A keyword at the very end of the line is judged only by
				// what precedes it. Each continue inside a switch skips to the next match.
				int afterKeyword = pos + keyword.Length;
				if (afterKeyword < line.Length)
				{
					char nextChar = StringUtils.NextNonSpaceChar(line, afterKeyword);
					switch (nextChar)
					{
						case '(':
						case '?':
							continue;
					}
					if (nextChar == ':' || nextChar == ')' || nextChar == ',' || nextChar == ';' || nextChar == ']' || nextChar == '=' || nextChar == '!' || nextChar == '+' || nextChar == '-' || nextChar == '*' || nextChar == '/' || nextChar == '<' || nextChar == '>' || nextChar == '~' || nextChar == '|' || nextChar == '&' || nextChar == '^')
					{
						continue;
					}
				}
				if (pos > 0)
				{
					char previousChar = StringUtils.SafeCharAt(line, pos - 1);
					switch (previousChar)
					{
						case '(':
						case ',':
						case '[':
							continue;
					}
					switch (previousChar)
					{
						case '+':
						case '-':
							continue;
					}
					switch (previousChar)
					{
						case '*':
						case '/':
						case '<':
						case '>':
							continue;
					}
					switch (previousChar)
					{
						case '!':
						case '~':
							continue;
					}
					if (keyword != "not" && keyword != "compl" && (previousChar == '?' || previousChar == ':' || previousChar == '=' || previousChar == '|' || previousChar == '&' || previousChar == '^'))
					{
						continue;
					}
				}
				// A keyword with only whitespace before it is left alone, so "a and b" is
				// rewritten but "and b" is not.
				if (pos != 0 && line.Substring(0, pos).Trim().Length != 0)
				{
					line = StringUtils.ReplaceAt(line, pos, keyword.Length, KeywordOperators[keyword]);
				}
			}
		}
	}
	private static void ConvertStdMethodMacros(ref string line)
	{
		// Every macro form contains a '(', so lines without one are skipped.
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		// argumentsOpen is the line's first '('. The replaced span runs from macroStart through
		// the matching ')', so "STDMETHOD(Release)(void)" becomes "virtual HRESULT
		// STDMETHODCALLTYPE Release(void)".
		if (StringUtils.RegionMatches(line, 0, "STDMETHOD(", true, true, true))
		{
			int macroStart = StringUtils.IndexOfString(line, "STDMETHOD(");
			int argumentsOpen = line.IndexOf('(');
			int argumentsClose = Brackets.FindClosingBracket(line, argumentsOpen);
			if (argumentsClose > -1)
			{
				string methodName = Brackets.GetBracketContents(line, argumentsOpen, argumentsClose);
				if (methodName.Length > 0)
				{
					line = StringUtils.ReplaceAt(line, macroStart, 1 + argumentsClose - macroStart, "virtual HRESULT STDMETHODCALLTYPE " + methodName);
					return;
				}
			}
		}
		else if (line.IndexOf('_') > -1 && StringUtils.RegionMatches(line, 0, "STDMETHOD_(", true, true, true))
		{
			int macroStart = StringUtils.IndexOfString(line, "STDMETHOD_(");
			int argumentsOpen = line.IndexOf('(');
			int argumentsClose = Brackets.FindClosingBracket(line, argumentsOpen);
			if (argumentsClose > -1)
			{
				string arguments = Brackets.GetBracketContents(line, argumentsOpen, argumentsClose);
				if (arguments.Length > 0)
				{
					string[] parts = StringUtils.SplitAtTopLevel(arguments, ',', false);
					if (parts.Length == 2)
					{
						string returnType = parts[0].Trim();
						string methodName = parts[1].Trim();
						line = StringUtils.ReplaceAt(line, macroStart, 1 + argumentsClose - macroStart, "virtual " + returnType + " STDMETHODCALLTYPE " + methodName);
						return;
					}
				}
			}
		}
		else if (line.IndexOf('_') > -1 && StringUtils.RegionMatches(line, 0, "STDMETHODIMP_(", true, true, true))
		{
			int macroStart = StringUtils.IndexOfString(line, "STDMETHODIMP_(");
			int argumentsOpen = line.IndexOf('(');
			int argumentsClose = Brackets.FindClosingBracket(line, argumentsOpen);
			if (argumentsClose > -1)
			{
				string arguments = Brackets.GetBracketContents(line, argumentsOpen, argumentsClose);
				if (arguments.Length > 0)
				{
					string[] parts = StringUtils.SplitAtTopLevel(arguments, ',', false);
					if (parts.Length == 1)
					{
						string returnType = parts[0].Trim();
						line = StringUtils.ReplaceAt(line, macroStart, 1 + argumentsClose - macroStart, returnType + " STDMETHODCALLTYPE");
					}
				}
			}
		}
	}
}
