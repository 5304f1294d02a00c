// The names that the type and member replacements (ConversionMemberReplacer, ConversionMemberInfo) call.
global using StringSearch = StringUtils;
global using NumberParser = StringUtils;
global using Scope = VariableScope;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public static partial class ConversionMemberReplacer
{
	public static void _g2572(ref string code, List<string> names, int index)
	{
		ReplaceStaticReferences(ref code, names, index);
		ReplaceInstanceReferences(ref code);
	}

	private static readonly Regex InstanceReference = new Regex(@"(?<!\w|\.|->|::)(\w+)\s*(\.|->)(?=\w)");

	/// <summary>
	/// The instance members of the options used on a declared variable: "v.Size()" or "p-&gt;Size()" where the declaration
	/// of v or p names a type whose members the options replace.
	/// </summary>
	public static void ReplaceInstanceReferences(ref string code)
	{
		for (Match match = InstanceReference.Match(code); match.Success; match = InstanceReference.Match(code, Math.Min(match.Index + 1, code.Length)))
		{
			DeclaredVariable variable = ConversionState.Variables.GetVariableInfo(match.Groups[1].Value);
			Match type = Regex.Match(variable?.VariableType.TypeString ?? "", @"^([^<]+?)\s*(<.*>)?$");
			if (!type.Success)
				continue;
			int start = match.Index, dotPosition = match.Groups[2].Index;
			string replaced = code.Remove(dotPosition, match.Groups[2].Length).Insert(dotPosition, ".");
			if (TryReplaceInstanceReference(ref replaced, FindMembersForType(type.Groups[1].Value, type.Groups[2].Value), match.Groups[1].Value, ref start, ref dotPosition, out _))
				code = replaced;
		}
	}
}

/// <summary>
/// The type and member replacements of the options, by the C++ type that they belong to.
/// </summary>
internal static class ConversionData
{
	private static IReadOnlyDictionary<string, List<MemberReplacement>> source;
	private static Dictionary<string, List<ConversionMemberInfo>> members;

	public static IReadOnlyDictionary<string, List<ConversionMemberInfo>> MemberReplacements
	{
		get
		{
			if (source != WelvaRex.TypeReplacements)
			{
				source = WelvaRex.TypeReplacements;
				// An instance member as the replacement keeps the member access, a static one is called on its class;
				// a method as the replacement takes the arguments that Arguments lists (a1, a2, ... the original ones).
				members = source.ToDictionary(pair => pair.Key, pair => pair.Value.Select(member => new ConversionMemberInfo(member.OriginalName, member.OriginalInstance,
					member.OriginalMethod, member.OriginalConstructor, member.OriginalArgumentCount, member.ReplacementMember, member.IsInstance, member.IsMethod,
					member.IsConstructor, member.StaticClass, member.PositionOfArgBecomingInstance, member.IncludeCommentedOriginalStatement, member.Arguments)).ToList());
			}
			return members;
		}
	}
}

/// <summary>
/// The argument counts that a call must have to match a replacement.
/// </summary>
internal sealed class MemberMatchOptions
{
	public readonly int MinimumArguments, MaximumArguments;

	public MemberMatchOptions(bool isMethod, bool isConstructor, bool isGeneric, bool hasArguments, int minimumArguments, int maximumArguments, bool isExtension, bool isStatic, bool isVirtual)
	{
		MinimumArguments = minimumArguments;
		MaximumArguments = maximumArguments;
	}
}

internal sealed class TemplateEquivalent
{
	public string TypeName = "", TypeArguments = "";
}

/// <summary>
/// A type name with its template arguments: "std::vector&lt;int&gt;".
/// </summary>
internal static partial class TemplateNames
{
	public static string[] SplitTypeArguments(string typeArguments)
	{
		typeArguments = typeArguments.Trim();
		if (typeArguments.StartsWith("<") && typeArguments.EndsWith(">"))
			typeArguments = typeArguments.Substring(1, typeArguments.Length - 2);
		return typeArguments.Length == 0 ? null : StringUtils.SplitAtTopLevel(typeArguments, ',', false);
	}

	public static void Parse(string name, out string typeName, out string memberName, out string[] typeArguments)
	{
		Match match = Regex.Match(name.Trim(), @"^(?<type>[^<]+?)\s*(?<args><.*>)?\s*(::(?<member>\w+))?$");
		typeName = match.Groups["type"].Value;
		memberName = match.Groups["member"].Value;
		typeArguments = SplitTypeArguments(match.Groups["args"].Value);
	}
}

internal static class TypeNames
{
	/// <summary>
	/// The same type, written with or without std::.
	/// </summary>
	public static bool AreEquivalent(string first, string second) => first == second || WithoutStd(first) == WithoutStd(second);

	private static string WithoutStd(string typeName) => typeName.StartsWith("std::") ? typeName.Substring(5) : typeName;

	public static TypeCategory GetCategory(string typeName) =>
		ExpressionLibrary.GetPrimitiveType(typeName) != PrimitiveType.None ? TypeCategory.FundamentalType : TypeRegistry.Instance.IsCustomType(typeName) ? TypeCategory.ClassicUserDefinedType : TypeCategory.None;
}

/// <summary>
/// A reference to a member: its qualifier ("Type::" or "Type.") and, for a call, its arguments.
/// </summary>
internal static class ReferenceLocator
{
	private static bool TryLocate(string code, string name, int position, out string qualifier, out int start, out int end)
	{
		Match match = Regex.Match(code.Substring(0, position), @"((\w+\s*(::|\.)\s*)+)$");
		qualifier = match.Success ? Regex.Replace(match.Value, @"\s", "") : "";
		start = match.Success ? match.Index : position;
		end = position + name.Length;
		return position == 0 || !char.IsLetterOrDigit(code[position - 1]) && code[position - 1] != '_' || match.Success;
	}

	public static bool TryLocateMethodCall(string code, string name, int position, MemberMatchOptions matchOptions, out string qualifier, out int start, out int end, out string arguments)
	{
		arguments = "";
		if (!TryLocate(code, name, position, out qualifier, out start, out end) || StringUtils.NextNonWhitespaceChar(code, end) != '(')
			return false;
		int close = Brackets.FindClosingBracket(code, code.IndexOf('(', end));
		if (close == -1)
			return false;
		arguments = Brackets.GetBracketContents(code, code.IndexOf('(', end), close);
		end = close + 1;
		return true;
	}

	public static bool TryLocateFieldReference(string code, string name, int position, out string qualifier, out int start, out int end) =>
		TryLocate(code, name, position, out qualifier, out start, out end) && StringUtils.NextNonWhitespaceChar(code, end) != '(';

	/// <summary>
	/// The qualifier names the owner (when qualified is set), and the call has as many arguments as the replacement takes.
	/// </summary>
	public static bool IsMatchingMethodReference(string code, string name, int position, Scope scope, bool qualified, string ownerName, int templateCount, object typeArguments,
		string qualifier, CodeStyle options, MemberMatchOptions matchOptions, bool isInstance, CodeOrigin origin, object declaringType, bool isGeneric, bool isExtension, bool isDelegate, bool isBase)
	{
		if (!IsMatchingFieldReference(code, name, position, scope, qualified, ownerName, templateCount, typeArguments, qualifier, options, isInstance, origin, isGeneric))
			return false;
		string arguments = Brackets.GetBracketContents(code, code.IndexOf('(', position + name.Length));
		int count = arguments.Length == 0 ? 0 : StringUtils.SplitAtTopLevel(arguments, ',', false).Length;
		return count >= matchOptions.MinimumArguments && count <= matchOptions.MaximumArguments;
	}

	public static bool IsMatchingFieldReference(string code, string name, int position, Scope scope, bool qualified, string ownerName, int templateCount, object typeArguments,
		string qualifier, CodeStyle options, bool isInstance, CodeOrigin origin, bool isGeneric)
	{
		string owner = qualifier.TrimEnd(':', '.');
		return qualified ? owner.Length > 0 && TypeNames.AreEquivalent(owner.Replace(".", "::"), ownerName.Replace(".", "::")) : owner.Length == 0;
	}
}

/// <summary>
/// A replacement whose option includes the original statement as a comment: the line as it was read, written as a
/// comment before the converted line (with the line's notes).
/// </summary>
internal static class SupportCode
{
	public static string OriginalStatement;

	public static void MarkRequired() => OriginalStatement = CPlusPlusToCSharpConverter.App.CurrentLine.Trim();
}

internal static partial class ConversionSettings
{
	public static class Current
	{
		public static CodeStyle Options => TargetSyntaxOptions;
	}
}

internal static partial class StringUtils
{
	public static string ReplaceWholeWord(string text, string find, string replacement, bool ignoreCase, bool ordinal) => ReplaceWholeWords(text, find, replacement, !ignoreCase, true);

	public static int IndexOfCode(string text, string find, int start, bool matchCase) => Find(text, find, start, !matchCase);

	public static string[] SplitTopLevel(string text, char separator, bool trim) => SplitAtTopLevel(text, separator, trim);

	public static int IndexOfIdentifier(string text, string name, int start, bool ignoreCase, bool wholeWord) =>
		wholeWord ? IndexOfWholeWord(text, name, start, !ignoreCase) : Find(text, name, start, ignoreCase);

	public static char NextNonWhitespaceChar(string text, int index)
	{
		while (index < text.Length && char.IsWhiteSpace(text[index]))
			index++;
		return index < text.Length ? text[index] : '\0';
	}

	public static bool IsInteger(string text) => int.TryParse(text, out _);
}

internal static partial class Brackets
{
	public static int FindClosingParenthesis(string text, int open) => FindClosingBracket(text, open);

	public static int FindOpeningParenthesis(string text, int close) => FindOpeningBracket(text, close);

	public static int FindClosingAngleBracket(string text, int open) => FindClosingAngle(text, open);

	public static string GetArgumentText(string text, int open, int close = -2) => GetBracketContents(text, open, close);
}

public static partial class StringExtensions
{
	public static string ReplaceRange(this string text, int index, int length, string replacement) => ReplaceAt(text, index, length, replacement);
}

namespace CPlusPlusToCSharpConverter
{
	public static partial class App
	{
		public static bool ConvertingToCpp => DestinationIsCPlus;
	}
}
