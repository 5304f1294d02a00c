// The names that the library free function replacements of the options (FunctionCallMapper) call.
using System.Collections.Generic;

public static partial class WelvaRex
{
	public static IReadOnlyList<FunctionReplacement> FunctionCallMapper => FunctionReplacements;
}

internal static partial class StringUtils
{
	/// <summary>
	/// A qualifier ("::", "." or "->") stands just before position; precedingIndex is where it
	/// begins, so the qualifying name ends there.
	/// </summary>
	public static bool _g2397(string text, int position, out int precedingIndex)
	{
		int index = position - 1;
		while (index >= 0 && char.IsWhiteSpace(text[index]))
			index--;
		if (index > 0 && ((text[index] == ':' && text[index - 1] == ':') || (text[index] == '>' && text[index - 1] == '-')))
			precedingIndex = index - 1;
		else
			precedingIndex = index >= 0 && text[index] == '.' ? index : -1;
		return precedingIndex > -1;
	}
}

internal static partial class Definitions
{
	/// <summary>
	/// The namespace's names may be used unqualified.
	/// </summary>
	public static bool _g805(string namespaceName) => CodeAnalysis.CanUseUnqualified(namespaceName);
}
