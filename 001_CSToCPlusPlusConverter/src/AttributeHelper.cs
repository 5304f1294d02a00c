/*
 * Finds the bracketed attribute blocks at the front of declaration text, either cutting them out
 * of the string or only reading them. Under the VB flags the blocks use angle brackets, otherwise
 * square brackets, and BracketMatcher finds the matching close. Each loop checks
 * App.cancelRequested so a long run can stop early.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class AttributeHelper
{
	/// <summary>
	/// Cuts out just the first bracketed block found anywhere in the text and trims the whitespace
	/// that followed it.
	/// </summary>
	public static void RemoveAttributes(ref string code)
	{
		if (App.isVB)
		{
			var indexStart = code.IndexOf('<');
			var indexEnd = BracketMatcher.FindClosingAngleBracket(code, indexStart);
			code = code.Substring(0, indexStart) + code.Substring(indexEnd + 1).TrimStart();
		}
		else
		{
			var indexStart = code.IndexOf('[');
			var indexEnd = BracketMatcher.FindClosingSquareBracket(code, indexStart);
			code = code.Substring(0, indexStart) + code.Substring(indexEnd + 1).TrimStart();
		}
	}

	/// <summary>
	/// Removes consecutive blocks one by one and keeps each one, brackets included, in collected.
	/// On cancel or an unmatched bracket it returns at once, and the blocks gathered so far are
	/// already cut from code.
	/// </summary>
	public static void RemoveAttributes(ref string code, out List<string> collected)
	{
		int indexStart;
		if (App.isVB)
		{
			collected = new List<string>();
			while ((indexStart = code.IndexOf('<', 0)) > -1)
			{
				if (App.cancelRequested)
				{
					return;
				}

				var indexEnd = BracketMatcher.FindClosingBracket(code, indexStart);
				if (indexEnd == -1)
				{
					return;
				}

				collected.Add(code.Substring(indexStart, 1 + indexEnd - indexStart));
				code = code.Substring(0, indexStart) + code.Substring(indexEnd + 1).TrimStart();

				// The next block must start where the last one began once the whitespace is
				// trimmed: "[A] [B] int x" yields "[A]", then "[B]", then stops at "int x".
				if (StringHelper.CharAt(code, indexStart) != '<')
				{
					break;
				}
			}
		}
		else
		{
			collected = new List<string>();
			while ((indexStart = code.IndexOf('[', 0)) > -1)
			{
				if (App.cancelRequested)
				{
					return;
				}

				var indexEnd = BracketMatcher.FindClosingBracket(code, indexStart);
				if (indexEnd == -1)
				{
					return;
				}

				collected.Add(code.Substring(indexStart, 1 + indexEnd - indexStart));
				code = code.Substring(0, indexStart) + code.Substring(indexEnd + 1).TrimStart();

				if (StringHelper.CharAt(code, indexStart) != '[')
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Reads without changing code and returns null, not a partial list, on cancel or an unmatched
	/// bracket. A further block counts only if it starts right after the closing bracket, so
	/// "[A][B]" gives two entries but "[A] [B]" gives one.
	/// </summary>
	public static List<string> GetAttributes(string code)
	{
		var list = new List<string>();

		if (App.isVBSyntax)
		{
			int searchIndex = -1, indexStart;
			while ((indexStart = code.IndexOf('<', searchIndex + 1)) > -1)
			{
				if (App.cancelRequested)
				{
					return null;
				}

				var indexEnd = BracketMatcher.FindClosingBracket(code, indexStart);
				if (indexEnd == -1)
				{
					return null;
				}

				list.Add(code.Substring(indexStart, 1 + indexEnd - indexStart));

				searchIndex = indexEnd;

				if (indexEnd + 1 == code.Length || code.Substring(indexEnd + 1, 1) != "<")
				{
					break;
				}
			}
		}
		else
		{
			int searchIndex = -1, indexStart;
			while ((indexStart = code.IndexOf('[', searchIndex + 1)) > -1)
			{
				if (App.cancelRequested)
				{
					return null;
				}

				var indexEnd = BracketMatcher.FindClosingBracket(code, indexStart);
				if (indexEnd == -1)
				{
					return null;
				}

				list.Add(code.Substring(indexStart, 1 + indexEnd - indexStart));

				searchIndex = indexEnd;

				if (indexEnd + 1 == code.Length || code.Substring(indexEnd + 1, 1) != "[")
				{
					break;
				}
			}
		}

		return list;
	}
}
