// The names that the cin conversion (StandardOutputIntoTerminal) calls.
global using TextUtil = StringUtils;
global using LibraryClassDetection = NoteCollector;
global using DisplayMessage = ConversionNote;
global using MiscellaneousOtherLibraryFunctions = FunctionCallMapper;
global using Preprocessor = CPlusPlusToCSharpConverter.Preprocessor;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using CPlusPlusToCSharpConverter;

internal static partial class StringUtils
{
	public static string ReplaceWord(string text, string find, string replacement, bool matchCase, bool wholeWord) => ReplaceWholeWords(text, find, replacement, matchCase, wholeWord);

	public static int IndexOfToken(string text, string find, int start, bool matchCase) => IndexOfWholeWord(text, find, start, matchCase);

	public static string GetIndentation(string line) => GetIndent(line);

	public static string[] SplitOutsideBrackets(string text, char separator, bool trim) => SplitAtTopLevel(text, separator, trim);

	public static string RemoveWhiteSpace(string text) => Clean(text);

	public static string ReplaceRange(string text, int start, int length, string replacement) => ReplaceAt(text, start, length, replacement);
}

internal static partial class Brackets
{
	public static string GetInnerText(string text, int open) => GetBracketContents(text, open);

	public static bool IsInside(string text, int position, BracketType kind) => IsInsideBrackets(text, position, kind);

	public static int FindMatchingClose(string text, int open) => FindClosingBracket(text, open);
}

internal static partial class Indentation
{
	public static string IndentString => Indent;
}

internal static partial class NoteCollector
{
	public static void AddDisplayMessage(ConversionNote note) => AddNote(note);

	public static void EmulatedStandardIOHeaderFile(StringBuilder target) => WriteNotes(target);
}

internal static partial class ExpressionLibrary
{
	/// <summary>
	/// A declared variable has the type of its declaration; another expression the type that it reads as.
	/// </summary>
	public static PrimitiveType GetExpressionType(string expression) =>
		ConversionState.Variables.GetVariableInfo(expression.Trim()) is DeclaredVariable variable ? GetPrimitiveType(variable.VariableType.TypeString) : GetPrimitiveTypeOfExpression(expression);
}

public static partial class FunctionCallMapper
{
	/// <summary>
	/// The library function replacements of the options, on a cin statement.
	/// </summary>
	public static void GetMiscellaneousOtherLibraryFunctionData(ref string line) => ReplaceMappedFunctionCalls(ref line);
}

namespace CPlusPlusToCSharpConverter
{
	internal static partial class Preprocessor
	{
		/// <summary>
		/// Replaces each whole-word find after start.
		/// </summary>
		public static void Replace(ref string text, string find, string replacement, int start) =>
			text = text.Substring(0, start) + StringUtils.ReplaceWord(text.Substring(start), find, replacement, true, true);
	}
}

internal static partial class Identifiers
{
	public static string GetIdentifierAt(string text, int start) => StringUtils.IdentifierAt(text, start);

	public static string GetQualifiedIdentifierAt(string text, int start) => Regex.Match(text.Substring(start), @"^\s*((\w+::)*\w+)").Groups[1].Value;
}

internal static class ConditionalStatements
{
	public static bool IsIfOrWhileCondition(string line) => Regex.IsMatch(line, @"^\s*(else\s+)?(if|while)\s*\(");
}

internal static class PrimitiveLibrary
{
	private static readonly PrimitiveType[] parsedTypes = { PrimitiveType.Boolean, PrimitiveType.Byte, PrimitiveType.Char, PrimitiveType.Double, PrimitiveType.Float,
		PrimitiveType.Int, PrimitiveType.Long, PrimitiveType.SByte, PrimitiveType.Short, PrimitiveType.UnsignedInt, PrimitiveType.UnsignedLong, PrimitiveType.UnsignedShort, PrimitiveType.Decimal };

	/// <summary>
	/// The parse method of a primitive type in the target language ("int.Parse"), or "" for a type read as a string.
	/// </summary>
	public static string GetParseMethod(PrimitiveType type) => System.Array.IndexOf(parsedTypes, type) > -1 ? ExpressionLibrary.GetTypeName(type) + ".Parse" : "";
}

/// <summary>
/// The helper classes that the converted code calls: their text follows the converted code.
/// </summary>
internal static class HelperClassLibrary
{
	public static void Add(HelperClass helperClass)
	{
		if (helperClass == HelperClass.ConsoleInput)
			ConversionGlobals.NecessaryMath.Add(HelperClasses.ConsoleInputClassText);
	}
}
