/*
 * Finds, splits off and adds comment markers in lines of converted code, all through the static
 * CurrentDelimiter that the two Use methods switch. SplitComment and SplitTrailingComment cut a
 * line at the first marker outside a string or literal, located by IndexOfComment or
 * IndexOfTrailingComment. The trailing form also handles VB REM and apostrophes inside angle
 * brackets.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

public static class CommentDelimiters
{
	public static void UseDefaultDelimiter()
	{
		CurrentDelimiter = DefaultDelimiter;
	}
	public static void UseAlternateDelimiter()
	{
		CurrentDelimiter = AlternateDelimiter;
	}
	internal static int IndexOfComment(string code)
	{
		int foundAt = -1;
		while ((foundAt = CodeLine.IndexOf(code, CurrentDelimiter, foundAt + 1)) > -1)
		{
			if (!Strings.IsInsideString(code, foundAt))
			{
				break;
			}
		}
		return foundAt;
	}
	internal static int IndexOfTrailingComment(string code)
	{
		int foundAt = -1;
		while ((foundAt = CodeLine.IndexOf(code, CurrentDelimiter, foundAt + 1)) > -1)
		{
			if (Strings.IsInsideLiteral(code, foundAt))
			{
				continue;
			}

			// In VB with an apostrophe delimiter inside angle brackets, the apostrophes up to the
			// next '>' decide: in x = <a b='c'/> the prefix through '>' holds two, an even count,
			// so -1 (no comment) is returned.
			if (App.IsVB && CurrentDelimiter == "'" && ExpressionUtilities.IsInsideBrackets(code, foundAt, BracketType.Angle))
			{
				int endIndex = Strings.IndexOf(code, '>', foundAt);
				if (Strings.CountOccurrences(code.Substring(0, endIndex + 1), "'") % 2 != 0)
				{
					break;
				}
				return -1;
			}
			break;
		}
		return foundAt;
	}

	public static void SplitComment(ref string code, out string comment)
	{
		comment = "";

		// A line starting with the delimiter is a whole-line comment and is returned unchanged
		// with comment empty.
		if (CodeLine.IndexOf(code, CurrentDelimiter) == -1)
		{
			return;
		}
		if (Strings.StartsWith(code, 0, CurrentDelimiter, true, true, true))
		{
			return;
		}
		int commentIndex = IndexOfComment(code);
		if (commentIndex > -1)
		{
			// The comment drops the delimiter and trailing whitespace; the code keeps its
			// indentation and loses only trailing spaces.
			comment = code.Substring(commentIndex + CurrentDelimiter.Length).TrimEnd();
			code = code.Substring(0, commentIndex).TrimEnd(' ');
		}
	}
	public static void SplitTrailingComment(ref string code, out string comment)
	{
		comment = "";
		if (App.IsVB && CurrentDelimiter == "'")
		{
			int index = -1;
			while ((index = Strings.IndexOfWord(code, " REM ", index + 1, true)) > -1)
			{
				if (!Strings.IsInsideLiteral(code, index))
				{
					comment = code.Substring(index + " REM ".Length);
					code = code.Substring(0, index).TrimEnd(' ');
					return;
				}
			}
		}
		if (CodeLine.IndexOf(code, CurrentDelimiter) == -1)
		{
			return;
		}
		if (Strings.StartsWith(code, 0, CurrentDelimiter, true, true, true))
		{
			return;
		}
		int commentIndex = IndexOfTrailingComment(code);
		if (commentIndex > -1)
		{
			comment = code.Substring(commentIndex + CurrentDelimiter.Length).TrimEnd();
			code = code.Substring(0, commentIndex).TrimEnd(' ');
		}
	}

	/// <summary>
	/// Replaces each consecutive line just above omittedLineIndex that starts with
	/// AlternateDelimiter by "ignore", stopping at the first other line.
	/// </summary>
	internal static void IgnorePrecedingComments(List<string> code, int omittedLineIndex)
	{
		for (int i = omittedLineIndex - 1; i > -1; i--)
		{
			if (!Strings.StartsWith(code[i], 0, AlternateDelimiter, true, true, true))
			{
				break;
			}
			code[i] = "ignore";
		}
	}
	public static string CommentOutWithAlternateDelimiter(string code)
	{
		return AlternateDelimiter + Strings.TrimStart(code);
	}
	public static string CommentOut(string code)
	{
		return DefaultDelimiter + Strings.TrimStart(code);
	}

	/// <summary>
	/// level counts nested #if lines, so their contents and closing #endif lines are commented too,
	/// while the directive ending the first branch is not: #if A, x, #if B, y, #endif, #else
	/// comments x through that #endif.
	/// </summary>
	public static void CommentOutConditionalBranch(List<string> code, int ifIndex)
	{
		int level = 1;
		for (int i = ifIndex + 1; i < code.Count; i++)
		{
			var trimmed = CodeLine.Trim(code[i]);
			if (CodeLine.StartsWithKeyword(trimmed, "#if"))
			{
				level++;
			}
			else if (CodeLine.StartsWithKeyword(trimmed, "#endif"))
			{
				level--;
				if (level == 0)
				{
					break;
				}
			}
			else if ((CodeLine.StartsWithKeyword(trimmed, "#elif") || CodeLine.StartsWithKeyword(trimmed, "#else")) && level == 1)
			{
				break;
			}
			code[i] = DefaultDelimiter + code[i];
		}
	}
	public static readonly string DefaultDelimiter = "//";
	public static readonly string AlternateDelimiter = "//";

	public static string CurrentDelimiter { get; private set; } = DefaultDelimiter;
}
