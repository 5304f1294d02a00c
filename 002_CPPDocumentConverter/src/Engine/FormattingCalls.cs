// The final pass formats each converted line through FormattingOptions (braces, spacing),
// OptionsHandling.FormatOptions (line breaks) and StringMethods.ConvertLeadingIndentToTabs (tabs);
// the names here are the ones that they call for classes and members that stand under other names.
global using AppRegistry = WelvaRex;
global using TextParsing = StringMethods;
global using CodeConversion = Brackets;
global using BraceMethods = Brackets;
global using WordHelper = Identifiers;
global using CommentMethods = CommentHelper;
global using LineMethods = StringUtils;
global using CharMethods = System.Char;
global using IndentSettings = Indentation;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

internal static partial class StringUtils
{
	public static bool StartsWithAt(string text, int start, string find, bool removeWhitespace, bool ignoreWordBreak, bool ordinal) =>
		StringMethods.StartsWith(text, start, find, removeWhitespace, ignoreWordBreak, ordinal);

	public static bool StartsWithAt(string text, int start, char find, bool removeWhitespace) => StringMethods.StartsWith(text, start, find, removeWhitespace);

	public static bool EndsWithAt(string text, int end, string find, bool removeTrailing, bool ignoreWordBreak, bool ordinal) =>
		StringMethods.EndsWith(text, end, find, removeTrailing, ignoreWordBreak, ordinal);

	public static bool EndsWithAt(string text, int end, char find, bool removeTrailing) => StringMethods.EndsWith(text, end, find, removeTrailing);

	public static bool EndsWithText(string text, string end) => EndsWith(text, end);

	public static int IndexOfText(string text, string find) => IndexOf(text, find);

	public static int IndexOfCode(string text, char find, int start) => StringMethods.SearchForFirstInstanceOfString(text, find, start);

	public static int IndexOfCode(string text, string find, int start, bool ignoreWordBreak, bool ordinal) =>
		StringMethods.SearchForFirstInstanceOfString(text, find, start, ignoreWordBreak, ordinal);

	public static int IndexOfKeyword(string text, string keyword, int start, bool ordinal) => StringMethods.SearchForFirstInstanceOfIdentifier(text, keyword, start, ordinal);

	public static int IndexOf_Better(string text, string find) => StringMethods.SearchForFirstInstanceOfString(text, find);

	public static string ReplaceKeyword(string text, string find, string replacement, bool replaceAll, bool ordinal) =>
		StringMethods.SearchAndReplaceIdentifier(text, find, replacement, replaceAll, ordinal);

	public static string ReplaceText(string text, string find, string replacement, bool replaceAll, bool ignoreWordBreak, bool ordinal) =>
		StringMethods.SearchAndReplace(text, find, replacement, replaceAll, ignoreWordBreak, ordinal);

	public static char NextNonBlankChar(string text, int start) => StringMethods.GetNextNonWhitespaceChar(text, start);

	public static int NextNonBlankIndex(string text, int start) => StringMethods.GetNextNonWhitespaceIndex(text, start);

	public static char PreviousNonBlankChar(string text, int start) => StringMethods.GetPreviousNonWhitespaceChar(text, start);
}

/// <summary>
/// The string functions under the names that OptionsHandling's line breaks call.
/// </summary>
public static partial class StringMethods
{
	public static string LeadingWhiteSpace(string line) => GetIndent(line);

	public static int GetNonEnclosedTextIndex(string text, char find, int start) => SearchForFirstInstanceOfString(text, find, start);

	public static string[] GetParameterInfoStrs(string text, char separator, bool includeWordBreakChars) => SplitWithQuoteProtection(text, separator, includeWordBreakChars);

	public static char GetCharAfterText(string text, int start) => GetNextNonWhitespaceChar(text, start);

	public static char GetCharPriorToText(string text, int start) => GetPreviousNonWhitespaceChar(text, start);

	public static string GetNonCodeStr(string text) => ConvertLeadingIndentToTabs(text);
}

internal static partial class Brackets
{
	public static int GetMatchingBracket(string text, int open) => FindClosingBracket(text, open);

	public static int GetPreviousMatchingBracket(string text, int close) => FindOpeningBracket(text, close);

	public static int GetNestedBracketIndex(string text, int close) => FindOpeningBracket(text, close);

	public static int GetClosingBrace(string text, int open) => FindClosingBracket(text, open);

	public static int GetClosingAngleBrace(string text, int open) => FindClosingAngle(text, open);

	public static string GetBetter(string text, int open, int close) => GetBracketContents(text, open, close);

	/// <summary>
	/// How many brackets are open at position, string and character literals left aside.
	/// </summary>
	public static int GetNestedBracketCount(string text, int position)
	{
		int depth = 0;
		char quote = '\0';
		for (int i = 0; i < position && i < text.Length; i++)
		{
			if (StringUtils.InLiteral(text, ref i, ref quote))
				continue;
			depth += "([{".IndexOf(text[i]) > -1 ? 1 : ")]}".IndexOf(text[i]) > -1 ? -1 : 0;
		}
		return depth;
	}
}

internal static partial class BracketHelper
{
	/// <summary>
	/// The bracket that the closing bracket at position closes; for another character, the
	/// parenthesis left open before it; -1 if none.
	/// </summary>
	public static int FindOpeningBracket(string text, int position) =>
		position < 0 ? -1 : ")]}>".IndexOf(text[position]) > -1 ? Brackets.FindOpeningBracket(text, position) : Brackets.FindEnclosingBracket(text, position + 1, BracketType.Round);

	public static int FindClosingBracket(string text, int open) => Brackets.FindClosingBracket(text, open);

	public static int FindClosingAngleBracket(string text, int open) => Brackets.FindClosingAngle(text, open);

	/// <summary>
	/// The next line at the level of the statement at index: the brace that closes the block which
	/// follows it.
	/// </summary>
	public static int NextLineInBlock(List<string> lines, int index) => BlockSearch.FindClosingBraceLine(lines, index + 1);
}

internal static partial class LineHelper
{
	public static bool IsOperatorChar(char c) => "!%&*+-/<=>^|~".IndexOf(c) > -1;

	/// <summary>
	/// The one statement of a block keeps its braces when it is a declaration, a control statement
	/// with its own body on the line, or not a whole statement.
	/// </summary>
	public static bool NeedsBracesCSharp(string line, out bool onSingleLineAndMoreCodeIsOnTheLine)
	{
		string comment;
		LineComments.SplitOffComment(ref line, out comment);
		onSingleLineAndMoreCodeIsOnTheLine = Regex.IsMatch(line, @"^\s*(if|else|for|foreach|while|do|switch|try|using|lock)\b");
		return onSingleLineAndMoreCodeIsOnTheLine || !line.TrimEnd().EndsWith(";") || IsCppDeclaration(line, out _, out _);
	}

	public static bool NeedsBracesJava(string line) => NeedsBracesCSharp(line, out _);

	public static bool NeedsBracesCpp(string line, out bool doNotRemoveBraces, out bool lackOfBracesConfirmed)
	{
		lackOfBracesConfirmed = false;
		return doNotRemoveBraces = NeedsBracesCSharp(line, out _);
	}
}

internal static partial class Identifiers
{
	/// <summary>
	/// The identifier that ends at end (-1: the end of text).
	/// </summary>
	public static string GetLastIdentifier(string text, int end) => StringUtils.IdentifierEndingAt(text, end);

	/// <summary>
	/// The text after the last white space before end (-1: the end of text), when it is a name.
	/// </summary>
	public static string GetFirstIdentifier(string text, int end) => text.Substring(0, end == -1 ? text.Length : end + 1).Trim().Split(' ', '\t').Last();

	public static string GetWord(string text, int end) => GetLastIdentifier(text, end);

	public static bool IsValidIdentifier(string text) => ConverterHelpers.IdentifierHelper.IsValidIdentifier(text);
}

public static partial class CommentHelper
{
	public static string LineCommentToken => LineComments.CommentStartString;

	public static string CommentStart => LineComments.CommentStartString;

	public static void SplitComment(ref string line, out string comment) => LineComments.SplitOffComment(ref line, out comment);

	public static void LineHasComments(ref string line, out string comment) => SplitComment(ref line, out comment);
}

internal static partial class Indentation
{
	public static string IndentUnit => Indent;

	public static string BreakPointIndentation => Indent;
}

public static partial class WelvaRex
{
	public static bool GetRegistryValue(string key, bool defaultValue) => GetBool(key, defaultValue);

	public static int GetRegistryValue(string key, int defaultValue) => GetInt(key, defaultValue);

	public static void SetRegistryValue(string key, bool value) => SetBool(key, value);

	public static void SetRegistryValue(string key, int value) => SetInt(key, value);
}

internal static partial class ConversionOptions
{
	/// <summary>
	/// A brace may follow a line that the line breaks continued.
	/// </summary>
	public static bool WrapLongLines => Options.OptionsHandling.BreakMethodDeclarationsOnParams || Options.OptionsHandling.BreakMethodCallsOnArgs;

	public static bool WrapLongConditions => Options.OptionsHandling.BreakControlStructures;
}

namespace CPlusPlusToCSharpConverter
{
	/// <summary>
	/// The languages that the formatting routines ask about: the code they format is the output's.
	/// </summary>
	public static partial class App
	{
		public static bool IsJava => DestinationIsJava;

		public static bool IsVB => DestinationIsVB;

		public static bool IsPython => DestinationIsPython;

		public static bool IsCPlusPlus => IsCpp;

		public static bool IsCppSource => SourceIsCPlus;

		public static bool KeepCharLiterals => DestinationIsVB;

		public static bool SupportsQueryKeywords => DestinationIsCSharp || DestinationIsVB;

		public static bool SupportsSpaceshipOperator => DestinationIsCPlus;

		public static bool AllowsPointerTemplateArguments => DestinationIsCPlus;

		public static bool CodeIsVB => InvolvesVB;

		public static bool CodeIsCPlusPlus => InvolvesCPlus;

		public static bool UsingVB => InvolvesVB;

		public static bool UsingCPlusPlus => InvolvesCPlus;

		public static bool UsingJava => InvolvesJava;

		public static bool UsingCS => InvolvesCSharp;

		public static bool UsingPython => DestinationIsPython;

		public static bool Cancelling => CancelRequested;

		public static bool AbortRequested => CancelRequested;
	}
}
