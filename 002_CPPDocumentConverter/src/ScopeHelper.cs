/*
 * Finds matching bracket pairs of four kinds (round, square, curly, angle) in source text, forward
 * from an opener or backward from a closer, and builds on that to extract contents, follow chained
 * pairs such as a[1][2], count or collect pairs, report which scopes are open at a position and
 * judge whether an angle pair is a template argument list. Forward searches hop between relevant
 * characters with IndexOfAny, skipping literals and nested pairs of other kinds by recursing into
 * their finders. Failure is reported as -1 or an empty string, and several answers depend on the
 * global App language flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal static class ScopeHelper
{
	/// <summary>
	/// Returns the text strictly between the opener at openingPosition and its matching closer,
	/// dispatching on the opener character. For "f(a, b)" and position 1 the round finder returns
	/// 6, so the result is Substring(2, 4), which is "a, b". A non-bracket character, an unmatched
	/// opener or an out-of-range position gives an empty string.
	/// </summary>
	[DebuggerStepThrough()]
	public static string GetScopeContents(string text, int openingPosition)
	{
		// An opener at -1 or on the last character cannot have a closer after it, so no search is
		// attempted.
		if (openingPosition == -1 || openingPosition > text.Length - 2)
		{
			return "";
		}

		int closingPosition;

		switch (text[openingPosition])
		{
			case '<':
				closingPosition = FindAngleScopeEnd(text, openingPosition);
				break;
			case '{':
				closingPosition = FindCurlyScopeEnd(text, openingPosition);
				break;
			case '(':
				closingPosition = FindRoundScopeEnd(text, openingPosition);
				break;
			case '[':
				closingPosition = FindSquareScopeEnd(text, openingPosition);
				break;
			default:
				return "";
		}

		if (closingPosition > -1)
		{
			return text.Substring(openingPosition + 1, closingPosition - openingPosition - 1);
		}

		return "";
	}

	/// <summary>
	/// Same extraction when the closer is already known. No check is made that either position
	/// holds a bracket, and closingPosition must be at least openingPosition + 1; equal to that, it
	/// yields an empty string.
	/// </summary>
	[DebuggerStepThrough()]
	public static string GetScopeContents(string text, int openingPosition, int closingPosition)
	{
		if (openingPosition > -1 && closingPosition > -1)
		{
			return text.Substring(openingPosition + 1, closingPosition - openingPosition - 1);
		}

		return "";
	}

	/// <summary>
	/// Like GetScopeContents, but also drops leading and trailing space characters (only ' ', not
	/// tabs) from the contents. For "( ab  )" the start moves from 1 to 2 and the end from 5 to 3,
	/// giving "ab".
	/// </summary>
	public static string GetTrimmedScopeContents(string text, int openingPosition)
	{
		if (openingPosition == -1 || openingPosition > text.Length - 2)
		{
			return "";
		}

		int closingPosition;

		switch (text[openingPosition])
		{
			case '<':
				closingPosition = FindAngleScopeEnd(text, openingPosition);
				break;
			case '{':
				closingPosition = FindCurlyScopeEnd(text, openingPosition);
				break;
			case '(':
				closingPosition = FindRoundScopeEnd(text, openingPosition);
				break;
			case '[':
				closingPosition = FindSquareScopeEnd(text, openingPosition);
				break;
			default:
				return "";
		}

		if (closingPosition > -1)
		{
			// The defaults settle two edge cases. For "()" start 1 and end 0 give length 0, so the
			// result is empty. Contents made only of spaces leave both defaults in place, so those
			// spaces come back unchanged.
			int startIndex = openingPosition + 1;
			for (int i = openingPosition + 1; i < closingPosition; i++)
			{
				if (text[i] != ' ')
				{
					startIndex = i;
					break;
				}
			}

			int endIndex = closingPosition - 1;
			for (int i = closingPosition - 1; i > openingPosition; i--)
			{
				if (text[i] != ' ')
				{
					endIndex = i;
					break;
				}
			}

			// Both ends are inclusive, hence the 1 + in the length.
			return text.Substring(startIndex, 1 + endIndex - startIndex);
		}

		return "";
	}

	/// <summary>
	/// Trimmed extraction with a known closer. It uses the same space-only trimming and has the
	/// same edge cases, and it does not check that either position holds a bracket.
	/// </summary>
	public static string GetTrimmedScopeContents(string text, int openingPosition, int closingPosition)
	{
		if (openingPosition > -1 && closingPosition > -1)
		{
			int startIndex = openingPosition + 1;
			for (int i = openingPosition + 1; i < closingPosition; i++)
			{
				if (text[i] != ' ')
				{
					startIndex = i;
					break;
				}
			}

			int endIndex = closingPosition - 1;
			for (int i = closingPosition - 1; i > openingPosition; i--)
			{
				if (text[i] != ' ')
				{
					endIndex = i;
					break;
				}
			}

			return text.Substring(startIndex, 1 + endIndex - startIndex);
		}

		return "";
	}

	/// <summary>
	/// Walks backward from just before position to find the nearest opener of the given kind that
	/// is not closed before position. Closers met on the way raise secondScopeLevel, and openers
	/// that answer them raise firstScopeLevel; an opener found while the two are equal is the
	/// unmatched one. For "f(a(b)c" and position 7, the ')' at 5 makes the counts 0 and 1, the '('
	/// at 3 evens them at 1 and 1, and the '(' at 1 is returned.
	/// </summary>
	[DebuggerStepThrough()]
	public static int FindUnmatchedOpeningPosition(string text, int position, ScopeType scopeType)
	{
		// Nothing lies before index 0, so there is nothing to find.
		if (position < 1)
		{
			return -1;
		}

		int firstScopeLevel = 0;
		int secondScopeLevel = 0;
		if (scopeType == ScopeType.Round)
		{
			for (int i = position - 1; i > -1; i--)
			{
				// IsInsideLiteral keeps brackets inside string or character literals out of the
				// counts; each of the four branches repeats this check.
				if (text[i] == '(' && !ParseUtilities.IsInsideLiteral(text, i))
				{
					if (firstScopeLevel == secondScopeLevel)
					{
						return i;
					}
					else
					{
						firstScopeLevel++;
					}
				}
				else if (text[i] == ')' && !ParseUtilities.IsInsideLiteral(text, i))
				{
					secondScopeLevel++;
				}
			}
		}
		else if (scopeType == ScopeType.Curly)
		{
			for (int i = position - 1; i > -1; i--)
			{
				if (text[i] == '{' && !ParseUtilities.IsInsideLiteral(text, i))
				{
					if (firstScopeLevel == secondScopeLevel)
					{
						return i;
					}
					else
					{
						firstScopeLevel++;
					}
				}
				else if (text[i] == '}' && !ParseUtilities.IsInsideLiteral(text, i))
				{
					secondScopeLevel++;
				}
			}
		}
		else if (scopeType == ScopeType.Square)
		{
			for (int i = position - 1; i > -1; i--)
			{
				if (text[i] == '[' && !ParseUtilities.IsInsideLiteral(text, i))
				{
					if (firstScopeLevel == secondScopeLevel)
					{
						return i;
					}
					else
					{
						firstScopeLevel++;
					}
				}
				else if (text[i] == ']' && !ParseUtilities.IsInsideLiteral(text, i))
				{
					secondScopeLevel++;
				}
			}
		}
		else if (scopeType == ScopeType.Angle)
		{
			for (int i = position - 1; i > -1; i--)
			{
				if (text[i] == '<' && !ParseUtilities.IsInsideLiteral(text, i))
				{
					if (firstScopeLevel == secondScopeLevel)
					{
						return i;
					}
					else
					{
						firstScopeLevel++;
					}
				}
				else if (text[i] == '>' && !ParseUtilities.IsInsideLiteral(text, i))
				{
					secondScopeLevel++;
				}
			}
		}

		// Reached for ScopeType.None or any other kind, and when every opener before position is
		// matched.
		return -1;
	}

	/// <summary>
	/// Forward matching entry point. It dispatches on the opener character to the kind-specific
	/// finder and returns the closer's index. It returns -1 for a non-bracket character, an
	/// out-of-range position or an unmatched opener.
	/// </summary>
	public static int FindScopeEnd(string text, int openingPosition)
	{
		if (openingPosition == -1 || openingPosition > text.Length - 2)
		{
			return -1;
		}

		switch (text[openingPosition])
		{
			case '{':
				return FindCurlyScopeEnd(text, openingPosition);
			case '(':
				return FindRoundScopeEnd(text, openingPosition);
			case '[':
				return FindSquareScopeEnd(text, openingPosition);
			case '<':
				return FindAngleScopeEnd(text, openingPosition);
		}

		return -1;
	}

	/// <summary>
	/// Forward match for '&lt;' by depth counting. IndexOfAny jumps to the next character from
	/// AngleEndingScopeChars. Literals and round, curly and square pairs are skipped whole, so a
	/// '&gt;' inside them is never counted. For "&lt;f(a&gt;b)&gt;" the '(' at 2 jumps to its ')'
	/// at 6, and the '&gt;' at 7 brings depth to 0. Any unterminated literal or unmatched inner
	/// pair fails the whole search with -1.
	/// </summary>
	private static int FindAngleScopeEnd(string text, int openingPosition)
	{
		int depth = 1;
		int index = openingPosition;
		// The loop runs only while a character remains after index, since IndexOfAny searches from
		// index + 1.
		while (index + 1 < text.Length)
		{
			index = text.IndexOfAny(AngleEndingScopeChars, index + 1);
			if (index == -1)
			{
				break;
			}

			// An apostrophe opens a character literal only when the source is not Visual Basic. In
			// Visual Basic it falls through to branches that do not match it, so it is passed
			// over.
			if (!App.SourceIsVisualBasic && text[index] == '\'')
			{
				int temp_index = ParseUtilities.FindCharLiteralEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '"' && (index <= 0 || text[index - 1] != '\\'))
			{
				// Reached only for a quote not preceded by a backslash. The literal's end becomes
				// the new index, so brackets inside the literal are not scanned.
				int temp_index = ParseUtilities.FindStringLiteralEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '(')
			{
				// A nested round pair is matched recursively and skipped whole. The brace and
				// square branches below follow the same pattern, and any failure inside them fails
				// the outer search too.
				int temp_index = FindRoundScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '{')
			{
				int temp_index = FindCurlyScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '[')
			{
				int temp_index = FindSquareScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '<')
			{
				// Only angle brackets change depth here; other kinds are handled by skipping them.
				depth++;
			}
			else if (text[index] == '>')
			{
				depth--;
				if (depth == 0)
				{
					return index;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Forward match for '[' with the same scheme as the angle finder. A '&lt;' stops IndexOfAny
	/// but matches no branch here, so it is passed over. For "[a(])]" the '(' at 2 is matched to
	/// the ')' at 4, hiding the ']' at 3, so the ']' at 5 is returned.
	/// </summary>
	private static int FindSquareScopeEnd(string text, int openingPosition)
	{
		int depth = 1;
		int index = openingPosition;
		while (index + 1 < text.Length)
		{
			index = text.IndexOfAny(SquareEndingScopeChars, index + 1);
			if (index == -1)
			{
				break;
			}

			if (!App.SourceIsVisualBasic && text[index] == '\'')
			{
				int temp_index = ParseUtilities.FindCharLiteralEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '"' && (index <= 0 || text[index - 1] != '\\'))
			{
				int temp_index = ParseUtilities.FindStringLiteralEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '(')
			{
				int temp_index = FindRoundScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '{')
			{
				int temp_index = FindCurlyScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '[')
			{
				depth++;
			}
			else if (text[index] == ']')
			{
				depth--;
				if (depth == 0)
				{
					return index;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Forward match for '(' with the same scheme. Braces and square brackets inside are skipped as
	/// whole pairs. For "(a[)]b)" the '[' at 2 is matched to the ']' at 4, hiding the ')' at 3, so
	/// 6 is returned.
	/// </summary>
	private static int FindRoundScopeEnd(string text, int openingPosition)
	{
		int depth = 1;
		int index = openingPosition;
		while (index + 1 < text.Length)
		{
			index = text.IndexOfAny(RoundEndingScopeChars, index + 1);
			if (index == -1)
			{
				break;
			}

			if (!App.SourceIsVisualBasic && text[index] == '\'')
			{
				int temp_index = ParseUtilities.FindCharLiteralEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '"' && (index <= 0 || text[index - 1] != '\\'))
			{
				int temp_index = ParseUtilities.FindStringLiteralEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '{')
			{
				int temp_index = FindCurlyScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '[')
			{
				int temp_index = FindSquareScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '(')
			{
				depth++;
			}
			else if (text[index] == ')')
			{
				depth--;
				if (depth == 0)
				{
					return index;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Forward match for '{'. Parenthesized and square pairs inside the block are skipped whole,
	/// and a brace inside a string or character literal is never counted because the literal is
	/// jumped over.
	/// </summary>
	private static int FindCurlyScopeEnd(string text, int openingPosition)
	{
		int depth = 1;
		int index = openingPosition;
		while (index + 1 < text.Length)
		{
			index = text.IndexOfAny(CurlyEndingScopeChars, index + 1);
			if (index == -1)
			{
				break;
			}

			if (!App.SourceIsVisualBasic && text[index] == '\'')
			{
				int temp_index = ParseUtilities.FindCharLiteralEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '"' && (index <= 0 || text[index - 1] != '\\'))
			{
				int temp_index = ParseUtilities.FindStringLiteralEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '(')
			{
				int temp_index = FindRoundScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '[')
			{
				int temp_index = FindSquareScopeEnd(text, index);
				if (temp_index > -1)
				{
					index = temp_index;
				}
				else
				{
					return -1;
				}
			}
			else if (text[index] == '{')
			{
				depth++;
			}
			else if (text[index] == '}')
			{
				depth--;
				if (depth == 0)
				{
					return index;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Backward matching entry point; it dispatches on the closer character at closingPosition. A
	/// closer at index 0 leaves no room for an opener before it, so -1 is returned, as for any
	/// non-closer character.
	/// </summary>
	public static int FindScopeStart(string text, int closingPosition)
	{
		if (closingPosition < 1)
		{
			return -1;
		}

		switch (text[closingPosition])
		{
			case ')':
				return FindRoundScopeStart(text, closingPosition);
			case ']':
				return FindSquareScopeStart(text, closingPosition);
			case '}':
				return FindCurlyScopeStart(text, closingPosition);
			case '>':
				return FindAngleScopeStart(text, closingPosition);
		}

		return -1;
	}

	/// <summary>
	/// Backward match. Before the current position, it compares the nearest '&lt;' and the nearest
	/// '&gt;' found outside literals. A nearer closer belongs to a nested pair, so depth rises and
	/// the search moves to it. Otherwise the opener is consumed, and the one that brings depth to 0
	/// is the answer. Unlike the forward finders, brackets of other kinds are not skipped.
	/// </summary>
	private static int FindAngleScopeStart(string text, int closingPosition)
	{
		int depth = 1;
		int startScopeIndex, endScopeIndex;
		int position = closingPosition;
		while (true)
		{
			startScopeIndex = ParseUtilities.LastIndexOfOutsideLiterals(text, '<', position - 1);
			if (startScopeIndex == -1)
			{
				return -1;
			}
			endScopeIndex = ParseUtilities.LastIndexOfOutsideLiterals(text, '>', position - 1);

			if (endScopeIndex > -1 && endScopeIndex > startScopeIndex)
			{
				depth++;
				position = endScopeIndex;
			}
			else
			{
				depth--;
				if (depth == 0)
				{
					break;
				}

				// With depth still above 0 and the opener at index 0, no earlier opener can exist,
				// and returning here avoids a search starting at index -1.
				if (startScopeIndex == 0)
				{
					return -1;
				}
				position = startScopeIndex;
			}
		}

		return startScopeIndex;
	}

	/// <summary>
	/// Same backward scheme for square brackets.
	/// </summary>
	private static int FindSquareScopeStart(string text, int closingPosition)
	{
		int depth = 1;
		int startScopeIndex, endScopeIndex;
		int position = closingPosition;
		while (true)
		{
			startScopeIndex = ParseUtilities.LastIndexOfOutsideLiterals(text, '[', position - 1);
			if (startScopeIndex == -1)
			{
				return -1;
			}
			endScopeIndex = ParseUtilities.LastIndexOfOutsideLiterals(text, ']', position - 1);

			if (endScopeIndex > -1 && endScopeIndex > startScopeIndex)
			{
				depth++;
				position = endScopeIndex;
			}
			else
			{
				depth--;
				if (depth == 0)
				{
					break;
				}

				if (startScopeIndex == 0)
				{
					return -1;
				}
				position = startScopeIndex;
			}
		}

		return startScopeIndex;
	}

	/// <summary>
	/// Same backward scheme for braces.
	/// </summary>
	private static int FindCurlyScopeStart(string text, int closingPosition)
	{
		int depth = 1;
		int startScopeIndex, endScopeIndex;
		int position = closingPosition;
		while (true)
		{
			startScopeIndex = ParseUtilities.LastIndexOfOutsideLiterals(text, '{', position - 1);
			if (startScopeIndex == -1)
			{
				return -1;
			}
			endScopeIndex = ParseUtilities.LastIndexOfOutsideLiterals(text, '}', position - 1);

			if (endScopeIndex > -1 && endScopeIndex > startScopeIndex)
			{
				depth++;
				position = endScopeIndex;
			}
			else
			{
				depth--;
				if (depth == 0)
				{
					break;
				}

				if (startScopeIndex == 0)
				{
					return -1;
				}
				position = startScopeIndex;
			}
		}

		return startScopeIndex;
	}

	/// <summary>
	/// Same backward scheme for parentheses. For "(a(b)c)" with closingPosition 6, the ')' at 4 is
	/// nearer than the '(' at 2, so depth becomes 2 and the search moves to 4. The '(' at 2 drops
	/// depth to 1, and the '(' at 0 drops it to 0 and is returned.
	/// </summary>
	private static int FindRoundScopeStart(string text, int closingPosition)
	{
		int depth = 1;
		int startScopeIndex, endScopeIndex;
		int position = closingPosition;
		while (true)
		{
			startScopeIndex = ParseUtilities.LastIndexOfOutsideLiterals(text, '(', position - 1);
			if (startScopeIndex == -1)
			{
				return -1;
			}
			endScopeIndex = ParseUtilities.LastIndexOfOutsideLiterals(text, ')', position - 1);

			if (endScopeIndex > -1 && endScopeIndex > startScopeIndex)
			{
				depth++;
				position = endScopeIndex;
			}
			else
			{
				depth--;
				if (depth == 0)
				{
					break;
				}

				if (startScopeIndex == 0)
				{
					return -1;
				}
				position = startScopeIndex;
			}
		}

		return startScopeIndex;
	}

	/// <summary>
	/// For a ')' or ']' closer, walks back over a chain of adjacent pairs of the same kind, such as
	/// m[1][2] or f(x)(y), and returns the opener of the first pair. For "m[1][2]" with
	/// closingPosition 6, the pair found opens at 4, the ']' just before it leads to the pair
	/// opening at 1, and 'm' ends the chain, giving 1. Any other character is returned unchanged,
	/// and an unmatched closer gives -1.
	/// </summary>
	public static int FindChainedScopeStart(string text, int closingPosition)
	{
		if (closingPosition < 1)
		{
			return -1;
		}

		char scopeChar = text[closingPosition];
		switch (scopeChar)
		{
			case ')':
			case ']':
				int endScope = FindScopeStart(text, closingPosition);
				bool found = true;
				while (found)
				{
					// An endScope of 0 or -1 ends the walk: nothing precedes index 0, and -1 means
					// a match failed.
					if (endScope > 0)
					{
						if (ParseUtilities.PreviousNonSpaceChar(text, endScope - 1) == scopeChar)
						{
							// LastIndexOf locates the closer of the preceding pair, which lies at
							// or before endScope - 1 once any spaces are passed.
							int i = text.LastIndexOf(scopeChar, endScope - 1);
							endScope = FindScopeStart(text, i);
						}
						else
						{
							found = false;
						}
					}
					else
					{
						found = false;
					}
				}
				return endScope;
			default:
				return closingPosition;
		}
	}

	/// <summary>
	/// Convenience form that discards the closing position.
	/// </summary>
	[DebuggerStepThrough()]
	public static bool IsWithinScope(string text, int position, ScopeType scopeType)
	{
		int tempVar;
		return IsWithinScope(text, position, scopeType, out tempVar);
	}

	/// <summary>
	/// Tests whether position lies inside a pair of the given kind by trying each opener before it,
	/// nearest first, and asking where that opener closes. For "f(a, g(b), c)" and the comma at 9,
	/// the '(' at 6 closes at 8, before the comma, so the '(' at 1 is tried next. It closes at 12,
	/// so the result is true with closingPosition 12. An opener exactly at position is not
	/// considered.
	/// </summary>
	[DebuggerStepThrough()]
	public static bool IsWithinScope(string text, int position, ScopeType scopeType, out int closingPosition)
	{
		closingPosition = -1;
		if (position < 1)
		{
			return false;
		}

		switch (scopeType)
		{
			case ScopeType.Round:
				int startScopePosition = position;
				// The loop also ends with false when an opener at index 0 does not enclose
				// position.
				while (startScopePosition > 0)
				{
					startScopePosition = ParseUtilities.LastIndexOfOutsideLiterals(text, '(', startScopePosition - 1);
					if (startScopePosition > -1)
					{
						int endScopePosition = FindRoundScopeEnd(text, startScopePosition);
						// An opener with no closer also counts as enclosing, and closingPosition
						// is then -1.
						if (endScopePosition > position || endScopePosition == -1)
						{
							closingPosition = endScopePosition;
							return true;
						}
					}
					else
					{
						return false;
					}
				}
				return false;

			case ScopeType.Square:
				startScopePosition = position;
				while (startScopePosition > 0)
				{
					startScopePosition = ParseUtilities.LastIndexOfOutsideLiterals(text, '[', startScopePosition - 1);
					if (startScopePosition > -1)
					{
						int endScopePosition = FindSquareScopeEnd(text, startScopePosition);
						if (endScopePosition > position || endScopePosition == -1)
						{
							closingPosition = endScopePosition;
							return true;
						}
					}
					else
					{
						return false;
					}
				}
				return false;

			case ScopeType.Curly:
				startScopePosition = position;
				while (startScopePosition > 0)
				{
					startScopePosition = ParseUtilities.LastIndexOfOutsideLiterals(text, '{', startScopePosition - 1);
					if (startScopePosition > -1)
					{
						int endScopePosition = FindCurlyScopeEnd(text, startScopePosition);
						if (endScopePosition > position || endScopePosition == -1)
						{
							closingPosition = endScopePosition;
							return true;
						}
					}
					else
					{
						return false;
					}
				}
				return false;

			case ScopeType.Angle:
				startScopePosition = position;
				while (startScopePosition > 0)
				{
					startScopePosition = ParseUtilities.LastIndexOfOutsideLiterals(text, '<', startScopePosition - 1);
					if (startScopePosition > -1)
					{
						int endScopePosition;
						// For angle brackets an unclosed opener does not count. In C# source any
						// matched pair counts; in other sources only pairs that
						// FindTemplateScopeEnd accepts as template argument lists count.
						if (App.SourceIsCSharp)
						{
							endScopePosition = FindAngleScopeEnd(text, startScopePosition);
							if (endScopePosition == -1)
							{
								endScopePosition = FindTemplateScopeEnd(text, startScopePosition);
							}
						}
						else
						{
							endScopePosition = FindTemplateScopeEnd(text, startScopePosition);
						}
						if (endScopePosition > position)
						{
							closingPosition = endScopePosition;
							return true;
						}
					}
					else
					{
						return false;
					}
				}
				return false;

			default:
				return false;
		}
	}

	/// <summary>
	/// Counts the pairs in the chain that starts at openingPosition. In "a[1][2] = x" with
	/// openingPosition 1, the chain ends at 6 and the substring "[1][2]" gives 2. Although '&lt;'
	/// and '{' map to a scope type, the counting overload returns 0 for those kinds. A non-bracket
	/// opener or an unmatched pair also gives 0.
	/// </summary>
	[DebuggerStepThrough()]
	public static int CountScopePairs(string text, int openingPosition)
	{
		int position;
		position = FindLastChainedScopeEnd(text, openingPosition);
		if (position > -1)
		{
			string scope = text.Substring(openingPosition, 1 + position - openingPosition);
			ScopeType currentScope = ScopeType.None;
			switch (text[openingPosition])
			{
				case '(':
					currentScope = ScopeType.Round;
					break;
				case '[':
					currentScope = ScopeType.Square;
					break;
				case '<':
					currentScope = ScopeType.Angle;
					break;
				case '{':
					currentScope = ScopeType.Curly;
					break;
			}
			return CountScopePairs(scope, currentScope);
		}
		return 0;
	}

	/// <summary>
	/// Counts the top-level round or square pairs in text, resuming after each closer so that pairs
	/// nested inside are not counted. For "(a(b))(c)" the pairs at 0 and 6 give 2. Counting stops
	/// at the first opener without a closer, and any other kind returns 0.
	/// </summary>
	[DebuggerStepThrough()]
	public static int CountScopePairs(string text, ScopeType scopeType)
	{
		int count = 0;
		int position = -1;
		char ch;

		switch (scopeType)
		{
			case ScopeType.Round:
				ch = '(';
				break;
			case ScopeType.Square:
				ch = '[';
				break;
			default:
				return 0;
		}
		while ((position = text.IndexOf(ch, position + 1)) > -1)
		{
			int endScope = FindScopeEnd(text, position);
			if (endScope == -1)
			{
				break;
			}
			count++;
			position = endScope;
		}
		return count;
	}

	/// <summary>
	/// Collects the text of each top-level round or square pair, brackets included, in the same way
	/// as the counting overload. For "[1][x[2]]" the result is "[1]" and "[x[2]]". Collection stops
	/// at the first unmatched opener, and any other kind returns null rather than an empty list.
	/// </summary>
	[DebuggerStepThrough()]
	public static List<string> GetScopes(string text, ScopeType scopeType)
	{
		char ch;

		switch (scopeType)
		{
			case ScopeType.Round:
				ch = '(';
				break;
			case ScopeType.Square:
				ch = '[';
				break;
			default:
				return null;
		}

		List<string> matchedScopes = new List<string>();
		int position = -1;
		int endScope;
		// Each iteration resumes from the closer just found, so the next IndexOf starts past it.
		for (; (position = text.IndexOf(ch, position + 1)) > -1; position = endScope)
		{
			endScope = FindScopeEnd(text, position);
			if (endScope == -1)
			{
				break;
			}

			matchedScopes.Add(text.Substring(position, 1 + endScope - position));
		}

		return matchedScopes;
	}

	/// <summary>
	/// Scans text from the start up to, but not including, position and returns the round, curly
	/// and square scopes still open there, innermost on top. For "f(a[b{" and position 6 the stack
	/// holds Curly over Square over Round. A closer pops only when it matches the top; a mismatched
	/// closer is ignored. Angle brackets are not tracked.
	/// </summary>
	public static Stack<ScopeType> GetOpenScopes(string text, int position)
	{
		Stack<ScopeType> scopeStack = new Stack<ScopeType>();
		for (int index = 0; index < position; index++)
		{
			if (text[index] == '"')
			{
				// The literal is jumped over so brackets inside it do not count. If its end is not
				// found, only the quote itself is passed.
				int tempEndScopeIndex = ParseUtilities.FindStringLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '\'')
			{
				int tempEndScopeIndex = ParseUtilities.FindCharLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '(')
			{
				scopeStack.Push(ScopeType.Round);
			}
			else if (text[index] == '{')
			{
				scopeStack.Push(ScopeType.Curly);
			}
			else if (text[index] == '[')
			{
				scopeStack.Push(ScopeType.Square);
			}
			else if (text[index] == ')')
			{
				if (scopeStack.Count > 0 && scopeStack.Peek() == ScopeType.Round)
				{
					scopeStack.Pop();
				}
			}
			else if (text[index] == '}')
			{
				if (scopeStack.Count > 0 && scopeStack.Peek() == ScopeType.Curly)
				{
					scopeStack.Pop();
				}
			}
			else if (text[index] == ']')
			{
				if (scopeStack.Count > 0 && scopeStack.Peek() == ScopeType.Square)
				{
					scopeStack.Pop();
				}
			}
		}

		return scopeStack;
	}

	/// <summary>
	/// Returns the net count of open round, curly and square brackets before position, without
	/// checking that closers match the kind of their opener. The clamp at 0 applies only to the
	/// final total, so an earlier surplus closer cancels a later opener. For "a) (b" and position
	/// 5, the ')' gives -1 and the '(' brings it back to 0.
	/// </summary>
	public static int GetNetScopeLevel(string text, int position)
	{
		int netScopeLevel = 0;
		for (int index = 0; index < position; index++)
		{
			if (text[index] == '"')
			{
				int tempEndScopeIndex = ParseUtilities.FindStringLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '\'')
			{
				int tempEndScopeIndex = ParseUtilities.FindCharLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '(' || text[index] == '{' || text[index] == '[')
			{
				netScopeLevel++;
			}
			else if (text[index] == ')' || text[index] == '}' || text[index] == ']')
			{
				netScopeLevel--;
			}
		}

		return (netScopeLevel < 0) ? 0 : netScopeLevel;
	}

	/// <summary>
	/// Compares parenthesis nesting at secondPosition with that at firstPosition by scanning the
	/// inclusive range between them, counting only round brackets outside literals. In "x(a, b)",
	/// scanning 0 to 5 leaves the count at 1, so the second position is nested. Scanning 2 to 6
	/// drives it to -1, so the second is outside. If firstPosition is after secondPosition, the
	/// loop does not run and SameScope is returned.
	/// </summary>
	public static ScopeRelation GetRelativeScope(string text, int firstPosition, int secondPosition)
	{
		int relativePosition = 0;
		for (int index = firstPosition; index <= secondPosition; index++)
		{
			if (text[index] == '"')
			{
				int tempEndScopeIndex = ParseUtilities.FindStringLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '\'')
			{
				int tempEndScopeIndex = ParseUtilities.FindCharLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '(')
			{
				relativePosition++;
			}
			else if (text[index] == ')')
			{
				relativePosition--;
				// Any dip below zero returns at once, even if later openers in the range would
				// restore the count.
				if (relativePosition < 0)
				{
					return ScopeRelation.SecondIsOutsideOfFirst;
				}
			}
		}

		return (relativePosition > 0) ? ScopeRelation.SecondIsNestedWithinFirst : ScopeRelation.SameScope;
	}

	/// <summary>
	/// True when the inclusive range closes every parenthesis it opens and never closes one it did
	/// not open. For "(a)b)" the ')' at 4 drops the count to -1, and false is returned at once.
	/// Parentheses inside string and character literals are skipped.
	/// </summary>
	public static bool AreParenthesesBalanced(string text, int startPosition, int endPosition)
	{
		int netParenthesisScopeLevel = 0;
		for (int index = startPosition; index <= endPosition; index++)
		{
			if (text[index] == '"')
			{
				int tempEndScopeIndex = ParseUtilities.FindStringLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '\'')
			{
				int tempEndScopeIndex = ParseUtilities.FindCharLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '(')
			{
				netParenthesisScopeLevel++;
			}
			else if (text[index] == ')')
			{
				netParenthesisScopeLevel--;
				if (netParenthesisScopeLevel == -1)
				{
					return false;
				}
			}
		}

		return (netParenthesisScopeLevel == 0);
	}

	/// <summary>
	/// True when the inclusive range closes exactly one parenthesis opened before startPosition:
	/// the count must end at -1 without ever reaching -2. For "x)(y)" the count runs -1, 0, -1, so
	/// the answer is true. For "a))" it reaches -2, so the answer is false.
	/// </summary>
	public static bool ClosesOneParenthesis(string text, int startPosition, int endPosition)
	{
		int netParenthesisScopeLevel = 0;
		for (int index = startPosition; index <= endPosition; index++)
		{
			if (text[index] == '"')
			{
				int tempEndScopeIndex = ParseUtilities.FindStringLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '\'')
			{
				int tempEndScopeIndex = ParseUtilities.FindCharLiteralEnd(text, index);
				if (tempEndScopeIndex > -1)
				{
					index = tempEndScopeIndex;
				}
			}
			else if (text[index] == '(')
			{
				netParenthesisScopeLevel++;
			}
			else if (text[index] == ')')
			{
				netParenthesisScopeLevel--;
				if (netParenthesisScopeLevel == -2)
				{
					return false;
				}
			}
		}

		return (netParenthesisScopeLevel == -1);
	}

	/// <summary>
	/// Follows a chain of adjacent round or square pairs from openingPosition and returns the
	/// closer of the scopeNumber-th pair. When the chain is shorter, the closer of its last pair is
	/// returned and scopesFound gives the number of pairs, so callers must compare it with
	/// scopeNumber. For "a[1][2][3]" from 1, asking for 2 gives 6 with scopesFound 2, and asking
	/// for 5 gives 9 with scopesFound 3. A scopeNumber below 1 returns -1 with scopesFound -1.
	/// </summary>
	[DebuggerStepThrough()]
	public static int FindNthScopeEnd(string text, int openingPosition, int scopeNumber, out int scopesFound)
	{
		scopesFound = -1;
		if (openingPosition == -1)
		{
			return -1;
		}

		char openingScopeChar = text[openingPosition];
		switch (openingScopeChar)
		{
			case '(':
			case '[':
				int position = openingPosition;
				for (int index = 1; index <= scopeNumber; index++)
				{
					int endScopePosition = FindScopeEnd(text, position);
					if (index == scopeNumber) // Nth scope pair
					{
						scopesFound = index;
						return endScopePosition; // scope end
					}
					else
					{
						// A further pair counts as chained only when the first non-space character
						// after the closer is the same opener. A failed match also ends the chain,
						// and its -1 is returned with scopesFound set.
						if ((endScopePosition > -1 && text.Length > endScopePosition + 1 && ParseUtilities.NextNonSpaceChar(text, endScopePosition + 1) == openingScopeChar))
						{
							position = text.IndexOf(openingScopeChar, endScopePosition + 1); // next scope
						}
						else
						{
							scopesFound = index;
							return endScopePosition; // scope end, but not yet the Nth scope
						}
					}
				}
				return -1;
			default:
				return -1;
		}
	}

	/// <summary>
	/// Returns the closer of the last pair in a chain of adjacent round or square pairs, such as 6
	/// for "[1][2]" in "a[1][2] = x" from 1. If any pair in the chain is unmatched, the result is
	/// -1. For curly and angle openers, the single matching closer is returned without chaining.
	/// </summary>
	[DebuggerStepThrough()]
	public static int FindLastChainedScopeEnd(string text, int openingPosition)
	{
		if (openingPosition == -1)
		{
			return -1;
		}

		int tempEndScopeIndex = FindScopeEnd(text, openingPosition);
		char openingScopeChar = text[openingPosition];
		switch (openingScopeChar)
		{
			case '(':
			case '[':
				bool nextScopePairExists = true;
				while (nextScopePairExists)
				{
					if (tempEndScopeIndex == -1)
					{
						return -1;
					}

					if ((text.Length > tempEndScopeIndex + 1 && ParseUtilities.NextNonSpaceChar(text, tempEndScopeIndex + 1) == openingScopeChar))
					{
						int position = text.IndexOf(openingScopeChar, tempEndScopeIndex + 1); // next scope
						tempEndScopeIndex = FindScopeEnd(text, position);
					}
					else
					{
						nextScopePairExists = false;
					}
				}
				return tempEndScopeIndex;
			default:
				return tempEndScopeIndex;
		}
	}

	/// <summary>
	/// Same chaining as FindLastChainedScopeEnd, but every pair after the first must be an angle
	/// pair, whatever the first opener is. App.CancelRequested is checked on each step, and -1 is
	/// returned once it is set.
	/// </summary>
	public static int FindLastChainedAngleScopeEnd(string text, int openingPosition)
	{
		if (openingPosition == -1)
		{
			return -1;
		}

		int tempEndScopeIndex = FindScopeEnd(text, openingPosition);
		bool nextScopePairExists = true;
		while (nextScopePairExists)
		{
			if (App.CancelRequested)
			{
				return -1;
			}

			if (tempEndScopeIndex == -1)
			{
				return -1;
			}

			if ((text.Length > tempEndScopeIndex + 1 && ParseUtilities.NextNonSpaceChar(text, tempEndScopeIndex + 1) == '<'))
			{
				int position = text.IndexOf('<', tempEndScopeIndex + 1); // next scope
				tempEndScopeIndex = FindScopeEnd(text, position);
			}
			else
			{
				nextScopePairExists = false;
			}
		}
		return tempEndScopeIndex;
	}

	/// <summary>
	/// Matches the '&lt;' at openingPosition and accepts the pair only if it reads as a template or
	/// generic argument list, returning its '&gt;' or -1. Empty brackets are accepted in a few
	/// contexts that depend on the source language; otherwise IsTemplateArgumentList judges the
	/// contents. The answer therefore depends on the App flags as well as on the text.
	/// </summary>
	[DebuggerStepThrough()]
	public static int FindTemplateScopeEnd(string text, int openingPosition)
	{
		if (openingPosition < 0 || openingPosition >= text.Length || text[openingPosition] != '<')
		{
			return -1;
		}

		int positionOfTemplateClosingBracket = FindAngleScopeEnd(text, openingPosition);
		if (positionOfTemplateClosingBracket == -1)
		{
			return -1;
		}

		string templateArguments = text.Substring(openingPosition, 1 + positionOfTemplateClosingBracket - openingPosition);
		if (App.SourceIsCpp)
		{
			// TrimEnd with an empty array trims white space, so the token checks see the word just
			// before '<'.
			string prepositionText = text.Substring(0, openingPosition).TrimEnd(System.Array.Empty<char>());
			if (TextHelper.RemoveWhitespace(templateArguments) == "<>" && TextHelper.EndsWithWord(prepositionText, "template"))
			{
				// empty template arguments
				return positionOfTemplateClosingBracket;
			}
			else if (ParseUtilities.EndsWithToken(prepositionText, -1, "get", false, false, true) || ParseUtilities.EndsWithToken(prepositionText, -1, "std::get", false, false, true))
			{
				// 'get()' template arguments
				return positionOfTemplateClosingBracket;
			}
		}
		if (App.SourceIsJava)
		{
			// In Java source, empty brackets followed by '(' are accepted when the keyword in
			// LanguageKeywords.NewKeyword occurs anywhere in text, not necessarily before the
			// brackets.
			if (TextHelper.RemoveWhitespace(templateArguments) == "<>" && positionOfTemplateClosingBracket + 1 < text.Length && ParseUtilities.NextTokenIs(text, positionOfTemplateClosingBracket + 1, '(', true) && TextHelper.IndexOfWord(text, LanguageKeywords.NewKeyword) > -1)
			{
				// empty template arguments for a constructor
				return positionOfTemplateClosingBracket;
			}
			else if (App.AllowsClassLiterals && TextHelper.RemoveWhitespace(templateArguments) == "<>" && positionOfTemplateClosingBracket + 1 < text.Length && ParseUtilities.NextTokenIs(text, positionOfTemplateClosingBracket + 1, ".class", true, false, true))
			{
				// empty template arguments for a class constant
				return positionOfTemplateClosingBracket;
			}
		}
		// For any source language, empty brackets followed by ')' are accepted; all other cases go
		// to the contents test.
		if (TextHelper.RemoveWhitespace(templateArguments) == "<>" && positionOfTemplateClosingBracket + 1 < text.Length && ParseUtilities.NextTokenIs(text, positionOfTemplateClosingBracket + 1, ')', true))
		{
			return positionOfTemplateClosingBracket;
		}
		else if (IsTemplateArgumentList(templateArguments))
		{
			return positionOfTemplateClosingBracket;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Backward counterpart of FindTemplateScopeEnd. It matches the '&gt;' at closingPosition with
	/// FindAngleScopeStart, applies the same acceptance tests to the resulting pair, and returns
	/// the '&lt;' index or -1.
	/// </summary>
	[DebuggerStepThrough()]
	public static int FindTemplateScopeStart(string text, int closingPosition)
	{
		if (closingPosition < 1 || closingPosition >= text.Length || text[closingPosition] != '>')
		{
			return -1;
		}

		int positionOfTemplateOpeningBracket = FindAngleScopeStart(text, closingPosition);
		if (positionOfTemplateOpeningBracket == -1)
		{
			return -1;
		}

		string templateArguments = text.Substring(positionOfTemplateOpeningBracket, 1 + closingPosition - positionOfTemplateOpeningBracket);
		if (App.SourceIsCpp)
		{
			string prepositionText = text.Substring(0, positionOfTemplateOpeningBracket).TrimEnd(System.Array.Empty<char>());
			if (TextHelper.RemoveWhitespace(templateArguments) == "<>" && TextHelper.EndsWithWord(prepositionText, "template"))
			{
				// empty template arguments
				return positionOfTemplateOpeningBracket;
			}
			else if (ParseUtilities.EndsWithToken(prepositionText, -1, "get", false, false, true) || ParseUtilities.EndsWithToken(prepositionText, -1, "std::get", false, false, true))
			{
				// 'get()' template arguments
				return positionOfTemplateOpeningBracket;
			}
		}
		if (App.SourceIsJava)
		{
			if (TextHelper.RemoveWhitespace(templateArguments) == "<>" && closingPosition + 1 < text.Length && ParseUtilities.NextTokenIs(text, closingPosition + 1, '(', true) && TextHelper.IndexOfWord(text, LanguageKeywords.NewKeyword) > -1)
			{
				// empty template arguments for a constructor
				return positionOfTemplateOpeningBracket;
			}
			else if (App.AllowsClassLiterals && TextHelper.RemoveWhitespace(templateArguments) == "<>" && closingPosition + 1 < text.Length && ParseUtilities.NextTokenIs(text, closingPosition + 1, ".class", true, false, true))
			{
				// empty template arguments for a class constant
				return positionOfTemplateOpeningBracket;
			}
		}
		if (TextHelper.RemoveWhitespace(templateArguments) == "<>" && closingPosition + 1 < text.Length && ParseUtilities.NextTokenIs(text, closingPosition + 1, ')', true))
		{
			return positionOfTemplateOpeningBracket;
		}
		else if (IsTemplateArgumentList(templateArguments))
		{
			return positionOfTemplateOpeningBracket;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Judges whether the text of an angle pair, brackets included, holds template or generic
	/// arguments. The brackets are stripped, then a series of language-dependent early answers is
	/// tried. Finally, every remaining character must belong to a permitted set for the result to
	/// be true.
	/// </summary>
	[DebuggerStepThrough()]
	private static bool IsTemplateArgumentList(string templateArguments)
	{
		// The input must be at least two characters long, the outer brackets, for this Substring
		// to be valid.
		templateArguments = templateArguments.Substring(1, templateArguments.Length - 2).Trim();
		// Empty contents are rejected for Visual Basic source, and a numeric literal is rejected
		// in every language. A lone '?' is accepted.
		if (App.SourceIsVisualBasic && templateArguments.Length == 0)
		{
			return false;
		}
		else if (NumberHelper.IsNumericLiteral(templateArguments))
		{
			return false;
		}
		else if (templateArguments == "?")
		{
			return true;
		}
		else if (App.SourceIsJava && TextHelper.IndexOfWord(templateArguments, "extends") > -1)
		{
			// Java wildcard bounds
			return true;
		}
		if (App.TargetIsCSharp || App.TargetIsVisualBasic || App.TargetIsJava)
		{
			// Could be an unprocessed inline lambda method.
			if (templateArguments.IndexOf('(') > -1)
			{
				string lambdaArgumentsText = "";
				string[] lambdaArguments = ParseUtilities.SplitOutsideScopes(templateArguments, ',', false);
				for (int i = 0; i < lambdaArguments.Length; i++)
				{
					if (i > 0)
					{
						lambdaArgumentsText += ", ";
					}
					string lambdaArgument = lambdaArguments[i].Trim();
					if (TextHelper.StartsWithChar(lambdaArgument, '('))
					{
						int roundOpenPos = FindRoundScopeEnd(lambdaArgument, 0);
						if (roundOpenPos > -1)
						{
							lambdaArgument = TextHelper.ReplaceRange(lambdaArgument, 0, 1 + roundOpenPos, "foo");
						}
						else
						{
							return false;
						}
					}
					lambdaArgumentsText += lambdaArgument;
				}
				templateArguments = lambdaArgumentsText;
			}
		}
		if (App.SourceIsCpp)
		{
			// Trailing '&' and spaces are trimmed, so a reference type such as T& is judged as T.
			// A leading typename or class keyword accepts the list at once.
			templateArguments = templateArguments.TrimEnd('&', ' ');
			if (TextHelper.StartsWithText(templateArguments, "typename ") || TextHelper.StartsWithText(templateArguments, "class "))
			{
				return true;
			}
			int templateScopePosition = -1;
			// Every parenthesized group outside literals is removed, so void(int) is judged as
			// void. An unmatched '(' is left in place, and the search moves on.
			while ((templateScopePosition = ParseUtilities.IndexOfOutsideLiterals(templateArguments, '(', templateScopePosition + 1)) > -1)
			{
				int templateScopeEndPosition = FindRoundScopeEnd(templateArguments, templateScopePosition);
				if (templateScopeEndPosition > -1)
				{
					templateArguments = templateArguments.Remove(templateScopePosition, 1 + templateScopeEndPosition - templateScopePosition);
				}
			}
			// A first comma that lies outside square and round brackets means several arguments,
			// so the list is accepted.
			int commaPosition = templateArguments.IndexOf(',');
			if (commaPosition > -1 && !IsWithinScope(templateArguments, commaPosition, ScopeType.Square) && !IsWithinScope(templateArguments, commaPosition, ScopeType.Round))
			{
				return true;
			}
		}
		// Final character test. White space, characters CharacterHelper.IsIdentifierLetter
		// accepts, digits, '_', '<', '>', '.', ',', '[', ']' and '@' always pass, and each source
		// language adds its own exceptions before this test.
		for (int pos = 0; pos < templateArguments.Length; pos++)
		{
			if (App.SourceIsJava)
			{
				// In Java source a single '&', as in bounds joined by &, and a '?' both pass, but
				// '&&' rejects the list.
				if (templateArguments[pos] == '&')
				{
					if (pos + 1 >= templateArguments.Length || templateArguments[pos + 1] != '&')
					{
						continue;
					}
					return false;
				}
				else if (templateArguments[pos] == '?')
				{
					continue;
				}
			}
			if (App.SourceIsCpp)
			{
				// In C++ source '=' passes unless it starts the contents or is followed by another
				// '='. A single '&' passes, while '&&' rejects the list.
				if (templateArguments[pos] == '=')
				{
					if (pos == 0)
					{
						return false;
					}
					if (pos + 1 < templateArguments.Length && templateArguments[pos + 1] == '=')
					{
						return false;
					}
					continue;
				}
				else if (templateArguments[pos] == '&')
				{
					if (pos + 1 < templateArguments.Length && templateArguments[pos + 1] == '&')
					{
						return false;
					}
					continue;
				}
			}
			if (!char.IsWhiteSpace(templateArguments[pos]) && !CharacterHelper.IsIdentifierLetter(templateArguments[pos]) && !char.IsDigit(templateArguments[pos]) && templateArguments[pos] != '_' && templateArguments[pos] != '<' && templateArguments[pos] != '>' && templateArguments[pos] != '.' && templateArguments[pos] != ',' && templateArguments[pos] != '[' && templateArguments[pos] != ']' && templateArguments[pos] != '@')
			{
				// A backtick passes when App.AllowsBacktickTypeNames is set or the source is C#.
				// Parentheses pass for Visual Basic source, and '*' and ':' pass for C++ source.
				// Any other character rejects the list.
				if ((!App.AllowsBacktickTypeNames && !App.SourceIsCSharp) || templateArguments[pos] != '`')
				{
					if ((!App.SourceIsVisualBasic || (templateArguments[pos] != '(' && templateArguments[pos] != ')')))
					{
						if (!App.SourceIsCpp || (templateArguments[pos] != '*' && templateArguments[pos] != ':'))
						{
							return false;
						}
					}
				}
			}
		}

		return true;
	}


	/// <summary>
	/// Stop sets for the forward finders. Each holds all four openers, its own closer and both
	/// quote characters. Closers of other kinds are absent, so a stray ']' is never seen during a
	/// round search. '&lt;' is present in every set, but only the angle finder counts it.
	/// </summary>
	private readonly static char[] RoundEndingScopeChars = new char[] {'(', '{', '[', '<', ')', '"', '\''};
	private readonly static char[] AngleEndingScopeChars = new char[] {'(', '{', '[', '<', '>', '"', '\''};
	private readonly static char[] SquareEndingScopeChars = new char[] {'(', '{', '[', '<', ']', '"', '\''};
	private readonly static char[] CurlyEndingScopeChars = new char[] {'(', '{', '[', '<', '}', '"', '\''};
}
