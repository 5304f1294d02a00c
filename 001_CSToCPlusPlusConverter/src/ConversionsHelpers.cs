/*
 * Rewrites .NET string member calls, pointer-sized type names and numeric limit members in a piece
 * of source text into C++ equivalents, changing the string passed by ref. ConvertStringMemberCall
 * tries its conversions in a fixed order, and most branches return after the first pattern that
 * matches, whether or not a rewrite was made. Rewrites into helper-class calls go through
 * ReplaceWithHelperCall, which moves start and end onto the variable's new position and registers
 * the string helper class. Calls it cannot convert record a ConversionNote. ConvertSpecialTypes
 * and ConvertNumericLimits apply word-level replacements across the whole text.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static partial class ConversionsHelpers
{
	/// <summary>
	/// Expects start and end to bracket one occurrence of variableName in code, with end just past
	/// the name where a member access may begin. Branches that rewrite around the variable move
	/// start and end onto its new position so the caller can keep working.
	/// </summary>
	public static void ConvertStringMemberCall(ref string code, string variableName, ref int start, ref int end)
	{
		StringConversion.ConvertStaticMembers(ref code, variableName, ref start, ref end);
		// The static-member conversion can move end; if nothing follows the variable, there is no
		// member call left to convert.
		if (end >= code.Length)
		{
			return;
		}

		LanguageHelpers.ConvertSubstringCall(ref code, variableName);

		// The call takes no arguments, so the first ')' closes it. For example "s.ToCharArray()"
		// becomes "std::vector<wchar_t>(s.begin(), s.end())".
		if (Options.Current.ConvertToCharArrayToVector && StringHelper.MatchesAt(code, end, ".ToCharArray()", false, true, true))
		{
			int closeParen = code.IndexOf(')', end);
			code = StringHelper.ReplaceRange(code, start, 1 + closeParen - start, "std::vector<wchar_t>(" + variableName + ".begin(), " + variableName + ".end())");
			return;
		}

		if (StringHelper.MatchesAt(code, end, ".ToLower()", false, true, true))
		{
			int openParen = code.IndexOf('(', end);
			// A result of -1 means the parentheses are unbalanced, so the code is left unchanged,
			// but the method still returns.
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, "toLower(" + variableName + ")");
			}
			return;
		}

		if (StringHelper.MatchesAt(code, end, ".ToUpper()", false, true, true))
		{
			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, "toUpper(" + variableName + ")");
			}
			return;
		}

		if (StringHelper.MatchesAt(code, end, ".Replace(", false, true, true))
		{
			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				string arguments = Brackets.Contents(code, openParen, closeParen);
				// Only the two-argument form is converted, so s.Replace(a, b) becomes the helper
				// class's replace(s, a, b); other forms stay as written.
				if (arguments.Length > 0 && StringHelper.SplitOutsideBrackets(arguments, ',', false).Length == 2)
				{
					ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, "replace(" + variableName + ", " + arguments + ")");
				}
			}
			return;
		}

		// With C++20 the member is renamed to starts_with. If that rename fails, control skips the
		// helper branch below, because of the else, and goes on to the later checks.
		if (Options.Current.TargetsCpp20)
		{
			if (MemberConversion.ReplaceMethodCall(ref code, end, "StartsWith", "starts_with", 1))
			{
				return;
			}
		}
		else if (StringHelper.MatchesAt(code, end, ".StartsWith(", false, true, true))
		{
			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				string argument = Brackets.Contents(code, openParen, closeParen);
				if (argument.Length > 0 && StringHelper.SplitOutsideBrackets(argument, ',', false).Length == 1)
				{
					ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, "startsWith(" + variableName + ", " + argument + ")");
				}
			}
			return;
		}

		if (Options.Current.TargetsCpp20)
		{
			if (MemberConversion.ReplaceMethodCall(ref code, end, "EndsWith", "ends_with", 1))
			{
				return;
			}
		}
		else if (StringHelper.MatchesAt(code, end, ".EndsWith(", false, true, true))
		{
			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				string argument = Brackets.Contents(code, openParen, closeParen);
				if (argument.Length > 0 && StringHelper.SplitOutsideBrackets(argument, ',', false).Length == 1)
				{
					ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, "endsWith(" + variableName + ", " + argument + ")");
				}
			}
			return;
		}

		// _g1762 maps .NET method names to helper method names. The first key that matches
		// decides, and the method returns after it even when no rewrite was made.
		foreach (string methodName in _g1762.Keys)
		{
			if (!StringHelper.MatchesAt(code, end, "." + methodName + "(", false, true, true))
			{
				continue;
			}

			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				string arguments = Brackets.Contents(code, openParen, closeParen);
				string helperMethod = _g1762[methodName];
				if (arguments.Length == 0)
				{
					ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, helperMethod + "(" + variableName + ")");
					return;
				}

				string[] argumentList = StringHelper.SplitOutsideBrackets(arguments, ',', false);
				if (argumentList.Length == 1)
				{
					// A single argument is converted only when it is a char expression. A string
					// literal keeps its quotes, a Visual Basic char literal loses its c suffix,
					// and anything else is wrapped in the helper's toString.
					if (TypeNames.IsCharExpression(arguments))
					{
						string characters;
						if (StringHelper.IsStringLiteral(arguments))
						{
							characters = "\"" + arguments.Substring(1, arguments.Length - 2) + "\"";
						}
						else if (App.IsVisualBasic && StringHelper.IsCharLiteral(arguments))
						{
							if (CodeSearch.EndsWith(arguments, 'c') || CodeSearch.EndsWith(arguments, 'C'))
							{
								characters = arguments.Substring(0, arguments.Length - 1).Trim();
							}
							else
							{
								characters = arguments;
							}
						}
						else
						{
							characters = DotNetToCPlusHelperClasses.StringHelperClassName + "::toString(" + arguments + ")";
						}
						ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, helperMethod + "(" + variableName + ", " + characters + ")");
						return;
					}
				}
				else
				{
					// Several arguments are merged into one string literal only if every one is a
					// literal. For example, "a", "b" becomes "ab", giving helper(s, "ab"). One
					// non-literal argument leaves the call unchanged.
					bool allLiterals = true;
					string combined = "\"";
					foreach (string argument in argumentList)
					{
						string trimmed = argument.Trim();
						if (StringHelper.IsStringLiteral(trimmed))
						{
							combined += trimmed.Substring(1, trimmed.Length - 2);
						}
						else if (App.IsVisualBasic && StringHelper.IsCharLiteral(trimmed))
						{
							if (CodeSearch.EndsWith(trimmed, 'c') || CodeSearch.EndsWith(trimmed, 'C'))
							{
								trimmed = trimmed.Substring(0, trimmed.Length - 1).Trim();
							}
							// After the c suffix is removed, this strips the surrounding quotes so
							// that only the characters are appended.
							combined += trimmed.Substring(1, trimmed.Length - 2);
						}
						else
						{
							allLiterals = false;
							break;
						}
					}
					if (allLiterals)
					{
						combined += "\"";
						ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, helperMethod + "(" + variableName + ", " + combined + ")");
					}
				}
			}
			return;
		}

		if (StringHelper.MatchesAt(code, end, ".Split(", false, true, true))
		{
			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				string argument = Brackets.Contents(code, openParen, closeParen);
				if (argument.Length > 0 && StringHelper.SplitOutsideBrackets(argument, ',', false).Length == 1 && TypeNames.IsCharExpression(argument))
				{
					ReplaceWithHelperCall(ref code, variableName, ref start, ref end, closeParen, "split(" + variableName + ", " + argument + ")");
				}
			}
			return;
		}

		if (StringHelper.MatchesAt(code, end, ".Equals(", false, true, true))
		{
			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen == -1)
			{
				return;
			}
			string argument = Brackets.Contents(code, openParen, closeParen);
			if (argument.Length > 0)
			{
				if (StringHelper.SplitOutsideBrackets(argument, ',', false).Length == 1)
				{
					// "!s.Equals(t)" becomes "s != t". The call after end is replaced first, so
					// the '!' before start is still at its old index when it is removed. The
					// variable is then found again because removing it shifts everything left by
					// one.
					if (StringHelper.PreviousNonWhiteSpaceChar(code, start - 1) == '!')
					{
						code = StringHelper.ReplaceRange(code, end, 1 + closeParen - end, " != " + argument);
						int negation = code.LastIndexOf('!', start - 1);
						code = code.Remove(negation, 1);
						start = StringHelper.IndexOfWord(code, variableName, negation, true);
						end = start + variableName.Length;
						return;
					}
					code = StringHelper.ReplaceRange(code, end, 1 + closeParen - end, " == " + argument);
					return;
				}
				// Equals with more than one argument, such as a comparison option, is not
				// converted; only a note is recorded.
				ConversionNotes.Add(ConversionNote.StringEqualsNotConverted);
			}
			return;
		}

		if (StringHelper.MatchesAt(code, end, ".CompareTo", false, false, true))
		{
			ConversionNotes.Add(ConversionNote.StringCompareNotConverted);
			return;
		}

		// Once one of these searches is renamed, ConvertNotFoundComparison adjusts the comparisons
		// that test its result against not-found.
		if (MemberConversion.ReplaceMember(ref code, end, "IndexOf", "find") || MemberConversion.ReplaceMember(ref code, end, "LastIndexOf", "rfind") || MemberConversion.ReplaceMember(ref code, end, "IndexOfAny", "find_first_of") || MemberConversion.ReplaceMember(ref code, end, "LastIndexOfAny", "find_last_of"))
		{
			StringConversion.ConvertNotFoundComparison(ref code, ref start, ref end);
			return;
		}

		if (App.IsVisualBasic)
		{
			MemberConversion.ConvertIndexedProperty(ref code, variableName, start, "Chars");
		}

		// Remove and Insert are both tried, with no return between them, because each one checks
		// its own pattern at end.
		ConvertInPlaceCall(ref code, variableName, ref start, ref end, ".Remove", ".erase", ConversionNote.NoEquivalentForStringRemoveUnlessAssigningToString);
		ConvertInPlaceCall(ref code, variableName, ref start, ref end, ".Insert", ".insert", ConversionNote.NoEquivalentForStringInsertUnlessAssigningToString);

		if (App.IsVisualBasic && MemberConversion.ReplaceMember(ref code, end, "Length()", "length()"))
		{
			return;
		}
		if (MemberConversion.ReplaceMember(ref code, end, "Length", "length()"))
		{
			return;
		}
		if (MemberConversion.ReplaceMember(ref code, end, "GetEnumerator()", "begin()"))
		{
			return;
		}

		// When targeting C++23, the method returns here whether or not the rename happened, so the
		// find-based Contains rewrite below is never used.
		if (Options.Current.TargetsCpp23)
		{
			MemberConversion.ReplaceMethodCall(ref code, end, "Contains", "contains", 1);
			return;
		}

		if (end < code.Length && StringHelper.MatchesAt(code, end, ".Contains(", false, true, true))
		{
			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				string argument = Brackets.Contents(code, openParen, closeParen);
				// "!s.Contains(x)" becomes "s.find(x) == std::wstring::npos". The replaced range
				// starts at the '!' so the negation disappears.
				if (start > 0 && StringHelper.PreviousNonWhiteSpaceChar(code, start - 1) == '!')
				{
					int negation = code.LastIndexOf('!', start);
					code = StringHelper.ReplaceRange(code, negation, 1 + closeParen - negation, variableName + ".find(" + argument + ") == std::wstring::npos");
					return;
				}
				code = StringHelper.ReplaceRange(code, start, 1 + closeParen - start, variableName + ".find(" + argument + ") != std::wstring::npos");
			}
		}
	}

	/// <summary>
	/// Replaces everything from start through closeParen with the qualified helper call. The helper
	/// prefix now sits at start, so the search for the variable begins there and finds it inside
	/// the call's argument list. Registering the usage lets the string helper class be emitted.
	/// </summary>
	private static void ReplaceWithHelperCall(ref string code, string variableName, ref int start, ref int end, int closeParen, string helperCall)
	{
		code = StringHelper.ReplaceRange(code, start, 1 + closeParen - start, DotNetToCPlusHelperClasses.StringHelperClassName + "::" + helperCall);
		start = CodeSearch.IndexOfCode(code, variableName, start);
		end = start + variableName.Length;
		HelperClassUsage.Register(HelperClass.StringHelper);
	}

	/// <summary>
	/// std::wstring's erase and insert modify the string, while the .NET methods return a new one.
	/// The call is therefore converted only when it makes up the whole statement: either nothing
	/// comes before the variable, or exactly "name =" does, and the statement ends after ')'. Every
	/// other case records the note.
	/// </summary>
	private static void ConvertInPlaceCall(ref string code, string variableName, ref int start, ref int end, string dotNetMethod, string cppMethod, ConversionNote note)
	{
		if (!StringHelper.MatchesAt(code, end, dotNetMethod + "(", false, true, true))
		{
			return;
		}

		string assignmentPrefix = variableName + " =";
		if (start == 0 || code.Substring(0, start).Trim().Length == 0 || code.Substring(0, start).Trim() == assignmentPrefix)
		{
			int openParen = code.IndexOf('(', end);
			int closeParen = Brackets.FindMatchingClose(code, openParen);
			if (LanguageHelpers.IsStatementEnd(code, closeParen + 1))
			{
				// "s = s.Remove(0, 1);" becomes "s.erase(0, 1);". The leading whitespace is kept
				// and the assignment is dropped.
				if (code.Substring(0, start).Trim() == assignmentPrefix)
				{
					code = StringHelper.LeadingWhiteSpace(code) + variableName + cppMethod + code.Substring(openParen);
					start = CodeSearch.IndexOfCode(code, variableName);
					end = start + variableName.Length;
				}
				else
				{
					code = StringHelper.ReplaceRange(code, end, dotNetMethod.Length, cppMethod);
				}
			}
			else
			{
				ConversionNotes.Add(note);
			}
		}
		else
		{
			ConversionNotes.Add(note);
		}
	}

	public static void ConvertSpecialTypes(ref string code)
	{
		// Every flag here is fixed except the last one, which is false for Visual Basic, the same
		// flag that IndexOfWord gets in ReplaceTypeName.
		code = StringHelper.ReplaceWord(code, "::Enumerator", "::const_iterator", true, false, !App.IsVisualBasic);

		// The qualified names are replaced before the short ones, so that "System::IntPtr" becomes
		// std::intptr_t as a whole rather than having only its last part replaced.
		ReplaceTypeName(ref code, "System::IntPtr", "std::intptr_t");
		ReplaceTypeName(ref code, "IntPtr", "std::intptr_t");
		ReplaceTypeName(ref code, "System::UIntPtr", "std::uintptr_t");
		ReplaceTypeName(ref code, "UIntPtr", "std::uintptr_t");

		// Each converter in _g1705 is applied to the same text, one after another, in key order.
		foreach (string key in _g1705.Keys)
		{
			_g1705[key].Convert(ref code);
		}
	}

	/// <summary>
	/// Occurrences followed by ':' are skipped because they are qualifiers, as in "IntPtr::Size".
	/// Each search resumes one character after the last hit, so text that has just been replaced is
	/// scanned again.
	/// </summary>
	private static void ReplaceTypeName(ref string code, string typeName, string replacement)
	{
		int position = -1;
		while ((position = StringHelper.IndexOfWord(code, typeName, position + 1, !App.IsVisualBasic)) > -1)
		{
			int after = position + typeName.Length;
			if (after == code.Length || code[after] != ':')
			{
				code = StringHelper.ReplaceRange(code, position, typeName.Length, replacement);
			}
		}
	}

	public static void ConvertNumericLimits(ref string code)
	{
		// Every pattern below contains a dot, so text without one returns at once.
		if (code.IndexOf('.') == -1)
		{
			return;
		}

		if (App.IsVisualBasic)
		{
			// .NET Epsilon is the smallest positive value above zero, so it maps to the TRUE_MIN
			// macros rather than to the C++ epsilon.
			code = StringHelper.ReplaceMember(code, "Double.Epsilon", "DBL_TRUE_MIN", true, true);
			code = StringHelper.ReplaceMember(code, "Single.Epsilon", "FLT_TRUE_MIN", true, true);
		}
		else if (App.IsCSharp)
		{
			code = StringHelper.ReplaceMember(code, "double.Epsilon", "DBL_TRUE_MIN", true, true);
			code = StringHelper.ReplaceMember(code, "float.Epsilon", "FLT_TRUE_MIN", true, true);
		}

		// This is a cheap check for any of the members before looping over every floating-point
		// type.
		if (CodeSearch.IndexOfCode(code, ".MaxValue") > -1 || CodeSearch.IndexOfCode(code, ".MinValue") > -1 || CodeSearch.IndexOfCode(code, ".PositiveInfinity") > -1 || CodeSearch.IndexOfCode(code, ".NegativeInfinity") > -1)
		{
			// Each type in _g1707 is replaced under its C++ name, its .NET name and, in C#, its
			// keyword. For a type t, "t.MaxValue" becomes std::numeric_limits<t>::max().
			foreach (string cppType in _g1707)
			{
				ReplaceFloatingPointLimits(ref code, cppType, cppType);
				string dotNetName = TypeNames.DotNetTypeName(cppType);
				ReplaceFloatingPointLimits(ref code, dotNetName, cppType);
				if (App.IsCSharp)
				{
					ReplaceFloatingPointLimits(ref code, LanguageHelpers.KeywordFor(dotNetName), cppType);
				}
			}
		}

		// This is checked again because the floating-point pass may already have replaced every
		// MaxValue and MinValue.
		if (CodeSearch.IndexOfCode(code, ".MaxValue") > -1 || CodeSearch.IndexOfCode(code, ".MinValue") > -1)
		{
			foreach (string cppType in _g1708)
			{
				ReplaceIntegralLimits(ref code, cppType, cppType);
				string dotNetName = TypeNames.DotNetTypeName(cppType);
				ReplaceIntegralLimits(ref code, dotNetName, cppType);
				string keyword = LanguageHelpers.KeywordFor(dotNetName);
				// In Visual Basic, the keyword pass is skipped when the keyword equals the C++
				// name, since that spelling was already replaced above.
				if (!App.IsVisualBasic || keyword != cppType)
				{
					ReplaceIntegralLimits(ref code, keyword, cppType);
				}
			}
		}
	}

	/// <summary>
	/// MinValue maps to lowest(), because for floating types std::numeric_limits::min() is the
	/// smallest positive normal value, not the most negative one. NegativeInfinity is written as a
	/// negated infinity().
	/// </summary>
	private static void ReplaceFloatingPointLimits(ref string code, string sourceTypeName, string cppType)
	{
		string limits = "std::numeric_limits<" + cppType + ">";
		code = StringHelper.ReplaceMember(code, sourceTypeName + ".MaxValue", limits + "::max()", true, true);
		code = StringHelper.ReplaceMember(code, sourceTypeName + ".MinValue", limits + "::lowest()", true, true);
		code = StringHelper.ReplaceMember(code, sourceTypeName + ".PositiveInfinity", limits + "::infinity()", true, true);
		code = StringHelper.ReplaceMember(code, sourceTypeName + ".NegativeInfinity", "-" + limits + "::infinity()", true, true);
	}

	/// <summary>
	/// For integral types std::numeric_limits::min() is the most negative value, which matches .NET
	/// MinValue.
	/// </summary>
	private static void ReplaceIntegralLimits(ref string code, string sourceTypeName, string cppType)
	{
		string limits = "std::numeric_limits<" + cppType + ">";
		code = StringHelper.ReplaceMember(code, sourceTypeName + ".MaxValue", limits + "::max()", true, true);
		code = StringHelper.ReplaceMember(code, sourceTypeName + ".MinValue", limits + "::min()", true, true);
	}
}
