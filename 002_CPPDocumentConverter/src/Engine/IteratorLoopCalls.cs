// The names that the iterator loop conversion (MelteRex) calls.
global using CodeParser = StringUtils;
global using LineScanner = BracketHelper;
global using BlockHelper = BracketHelper;
global using TemplateHelper = TemplateNames;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// A type as a declaration wrote it: "List&lt;int&gt;.iterator" is a collection's, with the template arguments "&lt;int&gt;".
/// </summary>
internal sealed class DeclaredType
{
	public readonly string TypeString, TemplateDisplay;
	public readonly bool IsVector;

	public DeclaredType(string typeName)
	{
		TypeString = typeName;
		// The optional "std::" is skipped, group 1 takes the bare type name and group 2 the
		// angle-bracket part up to the last '>', since ".*" is greedy. For "std::map<string,
		// vector<int>>::iterator" that gives "map" and "<string, vector<int>>"; any text after the
		// brackets is ignored.
		Match match = Regex.Match(typeName, @"^(?:std::)?(\w+)\s*(<.*>)?");
		// Empty when the type has no template arguments.
		TemplateDisplay = match.Groups[2].Value;
		// The name must equal one of these collection names in full, so "Listing" fails. Any
		// listed collection counts, not just vector.
		IsVector = Regex.IsMatch(match.Groups[1].Value, @"^(List|LinkedList|Dictionary|SortedDictionary|HashSet|SortedSet|Stack|Queue|vector|list|map|set|unordered_map|unordered_set|stack|queue|deque)$");
	}
}

internal sealed class DeclaredVariable
{
	public readonly DeclaredType VariableType;

	public DeclaredVariable(string typeName) => VariableType = new DeclaredType(typeName);
}

/// <summary>
/// The variables that the line pass met in declarations, by name: the last declaration of a name counts.
/// </summary>
internal sealed class VariableList
{
	/// <summary>
	/// Keyed by variable name, so a later declaration of the same name replaces the earlier one.
	/// </summary>
	private readonly Dictionary<string, DeclaredVariable> variables = new Dictionary<string, DeclaredVariable>();

	public void Add(string name, string typeName)
	{
		// An empty name or type records nothing, so an earlier entry for that name stays.
		if (name.Length > 0 && typeName.Length > 0)
			variables[name] = new DeclaredVariable(typeName);
	}

	public void Clear() => variables.Clear();

	/// <summary>
	/// Null for a name that was never added or was removed by Clear.
	/// </summary>
	public DeclaredVariable GetVariableInfo(string name) => variables.TryGetValue(name, out DeclaredVariable variable) ? variable : null;
}

internal static partial class ConversionState
{
	/// <summary>
	/// A single shared list whose entries persist until Clear is called.
	/// </summary>
	public static readonly VariableList Variables = new VariableList();
}

internal enum StripOptions
{
	None
}

/// <summary>
/// A comment at the end of a line.
/// </summary>
internal static class CommentHandling
{
	public const string CommentToken = "//";

	public static void Strip(ref string code, out string endComment)
	{
		// Finds where the comment token starts, searching from position 0.
		int index = StringUtils.Find(code, CommentToken, 0, false);
		// The comment keeps its text but not the "//". For "x = 1; // a" this gives " a", and code
		// becomes "x = 1;" with trailing space trimmed. Without a token, the comment is "" and
		// code is unchanged.
		endComment = index == -1 ? "" : code.Substring(index + CommentToken.Length);
		code = index == -1 ? code : code.Substring(0, index).TrimEnd();
	}
}

internal static partial class StringUtils
{
	public static string RemoveAllWhitespace(string text) => Clean(text);

	public static char CharAt(string text, int index) => NextNonSpaceChar(text, index);

	public static string LeadingWhitespace(string line) => GetIndent(line);

	public static bool EndsWith(string text, int end, string find, bool skipWhiteSpace, bool permitEqualSign, bool ignoreCase) => MatchesEndingAt(text, end, find, skipWhiteSpace, permitEqualSign, ignoreCase);

	public static bool HasAtIndex(string text, int index, string find, bool skipWhiteSpace, bool matchCase, bool ordinal) => MatchesAt(text, index, find, skipWhiteSpace, matchCase, ordinal);

	public static string ReplaceAll(string text, string find, string replacement, bool matchCase, bool wholeWord) => Replace(text, find, replacement, matchCase, wholeWord, true);

	public static string GetParameter(string text, int start) => NextIdentifier(text, start);

	public static string GetWord(string text, int start) => NextIdentifier(text, start);
}

internal static partial class BracketHelper
{
	public static string EnclosedInBalancedExpression(string text, int open) => Brackets.GetBracketContents(text, open);

	/// <summary>
	/// The next line (from index, blank lines passed) is the opening brace of the statement's block.
	/// </summary>
	public static bool OpeningBraceExists(string line, List<string> lines, int index) =>
		FindScopeBeginning(lines, index + 1, true) is int next && next < lines.Count && lines[next].Trim() == "{";

	public static bool FindCharacter(List<string> lines, string find, int start, bool skipBlankLines, bool inComments, out int index, string unused, bool ignoreCase)
	{
		// Skips blank lines first, so index may equal lines.Count when only blanks remain.
		index = FindScopeBeginning(lines, start, skipBlankLines);
		// Matches only a line whose trimmed text is exactly find; a brace followed by code on the
		// same line fails.
		return index < lines.Count && lines[index].Trim() == find;
	}

	public static int GetClosingCurlyBrace(List<string> lines, int open)
	{
		// Counts only lines that are a lone "{" or "}". For "{", "x;", "}" starting at 0, depth
		// runs 1, 1, 0 and the result is 2. If the line at open is not a lone brace, depth is
		// already 0 and open itself is returned.
		for (int index = open, depth = 0; index < lines.Count; index++)
		{
			depth += lines[index].Trim() == "{" ? 1 : lines[index].Trim() == "}" ? -1 : 0;
			if (depth == 0)
				return index;
		}
		// No matching close before the end of the list.
		return -1;
	}

	public static int FindScopeBeginning(List<string> lines, int start, bool skipBlankLines)
	{
		// With skipBlankLines false, start comes back unchanged.
		while (skipBlankLines && start < lines.Count && lines[start].Trim().Length == 0)
			start++;
		return start;
	}

	/// <summary>
	/// Text after index, with the character at index itself left out.
	/// </summary>
	public static string GetTextAfter(string text, int index, StripOptions options) => text.Substring(index + 1);
}

internal static partial class TemplateNames
{
	/// <summary>
	/// "&lt;int, string&gt;" gives "int, string". Every leading '&lt;' and trailing '&gt;' is
	/// removed, so nested closers such as "&gt;&gt;" are stripped as well.
	/// </summary>
	public static string GetArguments(string templateList) => templateList.Trim().TrimStart('<').TrimEnd('>');
}
