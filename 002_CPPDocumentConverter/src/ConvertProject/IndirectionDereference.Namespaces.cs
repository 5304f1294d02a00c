// The one piece of IndirectionDereference (whose other members stay out of the build, see build.props) that the line
// pass calls: CombineNestedNamespaces. The names that it calls are given below, over the line pass's own helpers.
global using ExpressionHelper = LineHelper;
global using CodeFormatting = Indentation;
using System;
using System.Collections.Generic;

namespace ConvertProject
{
internal static partial class IndirectionDereference
{
	/// <summary>
	/// Folds directly nested namespaces into the declaration held in text. Given "namespace A",
	/// "{", "namespace B", "{ … }", "}", the outer braces and the "namespace B" line become
	/// "ignore", text becomes "namespace A::B", and B's own braces close the merged block. The loop
	/// then repeats from there, so a third level gives A::B::C, and namespaceName hands the
	/// combined name back.
	/// </summary>
	public static void CombineNestedNamespaces(ref string text, List<string> lines, int lineNumber, ref string namespaceName)
	{
		if (Options.Current.CombineNestedNamespaces)
		{
			int searchStart = lineNumber + 1;
			while (true)
			{
				// Cancellation is checked on every pass; lines merged before it stay merged.
				if (App.IsCanceled)
					return;

				int braceLine = ExpressionHelper.NextCodeLineIndex(lines, searchStart, true);
				// The merge stops unless the next code line opens a block.
				if (braceLine <= -1 || !StringHelper.MatchesAt(lines[braceLine], 0, '{', true))
					break;

				int innerNamespaceLine = ExpressionHelper.NextCodeLineIndex(lines, braceLine + 1, true);
				// A block whose first code line is not a namespace declaration is left as it is.
				if (innerNamespaceLine <= -1 || !StringHelper.MatchesAt(lines[innerNamespaceLine], 0, "namespace ", true, true, true) || braceLine <= -1)
					break;

				// An unmatched brace ends the merge before this pass changes any line.
				int closingBraceLine = BlockHelper.FindClosingBraceLine(lines, braceLine);
				if (closingBraceLine <= -1)
					break;

				namespaceName = namespaceName + "::" + CodeAnalysis.GetNamespaceName(lines[innerNamespaceLine]);
				text = StringHelper.GetLeadingWhitespace(text) + "namespace " + namespaceName;

				// Body lines lose one indent only when the inner namespace sits deeper than the
				// merged line and by at least one indent, so unindented source is not shifted
				// left.
				int innerIndentLength = StringHelper.GetLeadingWhitespace(lines[innerNamespaceLine]).Length;
				if (innerIndentLength > StringHelper.GetLeadingWhitespace(text).Length && innerIndentLength >= CodeFormatting.IndentString.Length)
				{
					for (int i = braceLine + 1; i < closingBraceLine; i++)
					{
						string line = lines[i];
						line = StringHelper.Unindent(line, CodeFormatting.IndentString.Length);
						lines[i] = line;
					}
				}

				// Searching after the inner namespace line makes the inner namespace's own brace
				// the next braceLine tested.
				searchStart = innerNamespaceLine + 1;
				// Lines are overwritten rather than removed, so the indices found above and the
				// caller's lineNumber stay valid.
				lines[innerNamespaceLine] = "ignore";
				lines[braceLine] = "ignore";
				lines[closingBraceLine] = "ignore";
			}
		}
	}
}
}

internal static partial class Copyright_LorriVik_g1011
{
	/// <summary>
	/// Both ref arguments are passed through, so the caller sees the rewritten line and the
	/// combined name.
	/// </summary>
	public static void CombineNestedNamespaces(ref string line, List<string> lines, int index, ref string namespaceName) =>
		ConvertProject.IndirectionDereference.CombineNestedNamespaces(ref line, lines, index, ref namespaceName);
}

internal static partial class LineHelper
{
	public static int NextCodeLineIndex(List<string> lines, int start, bool skipDirectives) => NextStatementLine(lines, start, skipDirectives);
}

internal static partial class BracketHelper
{
	public static int FindClosingBraceLine(List<string> lines, int open) => BlockSearch.FindClosingBraceLine(lines, open);
}

internal static partial class StringUtils
{
	public static bool MatchesAt(string text, int start, char find, bool skipWhiteSpace) => RegionMatches(text, start, find, skipWhiteSpace);

	public static string GetLeadingWhitespace(string line) => GetIndent(line);

	/// <summary>
	/// The line with up to length spaces of its indentation taken off.
	/// </summary>
	public static string Unindent(string line, int length) => line.Substring(Math.Min(length, line.Length - line.TrimStart(' ').Length));
}

namespace Options
{
	internal static partial class Current
	{
		public static bool CombineNestedNamespaces => CSharpStructureOptions.CombineNestedNamespaces;
	}
}

namespace CPlusPlusToCSharpConverter
{
	public static partial class App
	{
		public static bool IsCanceled => CancelRequested;
	}
}
