/*
 * Rewrites C++ source toward the target language chosen by the App.ConvertToCSharp, ConvertToJava
 * and ConvertToPython flags. Single-line exception macros become try, catch or throw statements,
 * and string and character literals lose their encoding prefixes and text-macro wrappers. Marked
 * blocks are cut from a line list, new-expressions with no argument list gain "()", and C and C++
 * type spellings become names from ExpressionLibrary.GetTypeName. RemoveProcessOnlyBlocks edits
 * its list in place; every other method rewrites a string passed by ref, built with StringUtils
 * and Brackets helpers. Loops in the literal, block and constructor methods return early once
 * App.WantsToStop is set.
 */
using System;
using System.Collections.Generic;

public static partial class Macros
{
	/// <summary>
	/// Rewrites one line holding an exception macro into the target's try, catch or throw form,
	/// keeping the indentation from StringUtils.GetIndent. A line that matches no form, or whose
	/// arguments fail the checks, comes back unchanged.
	/// </summary>
	private static void ConvertExceptionMacro(ref string line)
	{
		string trimmed = line.Trim();
		if (trimmed == "TRY")
		{
			line = StringUtils.GetIndent(line) + Keywords.Try;
			return;
		}
		if (trimmed == "END_CATCH" || trimmed == "END_CATCH_ALL")
		{
			// The line becomes the literal text "ignore" instead of being removed, because a
			// single ref string cannot drop a line.
			line = "ignore";
			return;
		}
		if (StringUtils.StartsWithString(trimmed, "CATCH(") || StringUtils.StartsWithString(trimmed, "AND_CATCH("))
		{
			// The first '(' of the untrimmed line is used. For example "  CATCH(CMyEx, e)" gives
			// arguments "CMyEx, e", which split into two parts and produce the indent +
			// Keywords.Catch + " (CMyEx e)". Any other number of top-level parts leaves the line
			// as is.
			int openParen = line.IndexOf('(');
			int closeParen = Brackets.FindClosingBracket(line, openParen);
			if (closeParen > -1)
			{
				string arguments = Brackets.GetBracketContents(line, openParen, closeParen);
				if (arguments.Length > 0)
				{
					string[] parts = StringUtils.SplitAtTopLevel(arguments, ',', false);
					if (parts.Length == 2)
					{
						string exceptionType = parts[0].Trim();
						string exceptionName = parts[1].Trim();
						line = StringUtils.GetIndent(line) + Keywords.Catch + " (" + exceptionType + " " + exceptionName + ")";
						return;
					}
				}
			}
		}
		else if (StringUtils.StartsWithString(trimmed, "CATCH_ALL(") || StringUtils.StartsWithString(trimmed, "AND_CATCH_ALL("))
		{
			int openParen = line.IndexOf('(');
			// CATCH_ALL carries only the variable name, so exactly one top-level argument is
			// required and the type is supplied per target. For example "CATCH_ALL(e)" gets
			// "Exception e" for Java or Python and "System.Exception e" for C#.
			string exceptionName = Brackets.GetBracketContents(line, openParen);
			if (exceptionName.Length > 0 && StringUtils.SplitAtTopLevel(exceptionName, ',', false).Length == 1)
			{
				// If neither the ConvertToJava/ConvertToPython setting nor ConvertToCSharp is set, the CATCH_ALL line is left
				// unchanged.
				if (App.ConvertToJava || App.ConvertToPython)
				{
					line = StringUtils.GetIndent(line) + Keywords.Catch + " (Exception " + exceptionName + ")";
					return;
				}
				if (App.ConvertToCSharp)
				{
					line = StringUtils.GetIndent(line) + Keywords.Catch + " (System.Exception " + exceptionName + ")";
					return;
				}
			}
		}
		else
		{
			// The comparison is made on StringUtils.Clean of the trimmed text, and a match becomes
			// a bare rethrow statement.
			if (StringUtils.Clean(trimmed) == "THROW_LAST();")
			{
				line = StringUtils.GetIndent(line) + Keywords.Throw + ";";
				return;
			}
			if (StringUtils.StartsWithString(trimmed, "THROW("))
			{
				// "THROW(new CMyEx)" becomes the indent + Keywords.Throw + " new CMyEx;". The line
				// is rebuilt from the parenthesised argument alone, so any text after the closing
				// parenthesis is not carried over. An argument with a top-level comma is left
				// unchanged.
				int openParen = line.IndexOf('(');
				string thrown = Brackets.GetBracketContents(line, openParen);
				if (thrown.Length > 0 && StringUtils.SplitAtTopLevel(thrown, ',', false).Length == 1)
				{
					line = StringUtils.GetIndent(line) + Keywords.Throw + " " + thrown + ";";
				}
			}
		}
	}
	/// <summary>
	/// Strips encoding prefixes and the 's' suffix from string literals, then unwraps _T, TEXT and
	/// _TEXT calls whose argument is a quoted literal. LineHelper joins adjacent literals first,
	/// before any prefix is examined.
	/// </summary>
	private static void ConvertStringLiteralPrefixes(ref string text)
	{
		LineHelper.JoinAdjacentStringLiterals(ref text);
		int quote = -1;
		int closingQuote;
		// Each pass searches from one past the previous closing quote, so a quote character inside
		// a literal is not taken for an opening quote.
		for (; (quote = StringUtils.Find(text, "\"", quote + 1, false, true)) > -1; quote = closingQuote)
		{
			if (App.WantsToStop)
			{
				return;
			}
			if (quote > 0)
			{
				// Only the character directly before the quote is tested. For example L"ab" at
				// position 0 has quote 1; the 'L' is removed and quote drops to 0, so it still
				// points at the opening quote.
				if (text[quote - 1] == 'L')
				{
					text = text.Remove(quote - 1, 1);
					quote--;
				}
				else if (text[quote - 1] == 'u')
				{
					text = text.Remove(quote - 1, 1);
					quote--;
				}
				else if (StringUtils.MatchesEndingAt(text, quote - 1, "u8", false, false, true))
				{
					text = text.Remove(quote - 2, 2);
					quote -= 2;
				}
			}
			// An unterminated literal ends the whole method, so the text-macro unwrapping below is
			// skipped as well.
			closingQuote = StringUtils.FindClosingQuote(text, quote);
			if (closingQuote == -1)
			{
				return;
			}
			// An 's' right after the closing quote is dropped, e.g. "ab"s becomes "ab".
			// closingQuote stays valid because only text after it is removed.
			if (closingQuote + 1 < text.Length && text[closingQuote + 1] == 's')
			{
				text = text.Remove(closingQuote + 1, 1);
			}
		}
		List<string> macros = new List<string>();
		macros.Add("_T");
		macros.Add("TEXT");
		macros.Add("_TEXT");
		foreach (string macro in macros)
		{
			int index = -1;
			// A macro is unwrapped only when its contents start with '"' and end, trimmed, with
			// '"'. For _T("hi") at index 0, openParen is 2 and closeParen is 7, so 8 characters
			// are replaced by "hi". A call such as _T(name) stays.
			while ((index = StringUtils.IndexOfWholeWord(text, macro + "(", index + 1, true)) > -1)
			{
				if (App.WantsToStop)
				{
					return;
				}
				int openParen = text.IndexOf('(', index);
				int closeParen = Brackets.FindClosingBracket(text, openParen);
				if (closeParen > -1)
				{
					string argument = Brackets.GetBracketContents(text, openParen, closeParen);
					if (StringUtils.StartsWithString(argument, "\"") && StringUtils.TrimmedEndsWith(argument, "\""))
					{
						text = StringUtils.ReplaceAt(text, index, 1 + closeParen - index, argument);
					}
				}
			}
		}
	}
	/// <summary>
	/// Removes the L, u and u8 prefixes from character literals, one prefix kind per pass over the
	/// text, e.g. L'x' becomes 'x'.
	/// </summary>
	private static void ConvertCharLiteralPrefixes(ref string text)
	{
		int wideIndex = -1;
		while ((wideIndex = StringUtils.Find(text, "L'", wideIndex + 1, false, true)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			// A prefix is removed only when FindClosingQuote finds a result past the quote. "u8" is two
			// characters long, so the u8 loop offsets and removes by its length.
			if (StringUtils.FindClosingQuote(text, wideIndex + 1) > -1)
			{
				// After removal the apostrophe sits at wideIndex, and the next search starts at
				// wideIndex + 1, which is past it.
				text = text.Remove(wideIndex, 1);
			}
		}
		int utf16Index = -1;
		while ((utf16Index = StringUtils.Find(text, "u'", utf16Index + 1, false, true)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			if (StringUtils.FindClosingQuote(text, utf16Index + 1) > -1)
			{
				text = text.Remove(utf16Index, 1);
			}
		}
		int utf8Index = -1;
		while ((utf8Index = StringUtils.Find(text, "u8'", utf8Index + 1, false, true)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			if (StringUtils.FindClosingQuote(text, utf8Index + "u8".Length) > -1)
			{
				text = text.Remove(utf8Index, "u8".Length);
			}
		}
	}
	/// <summary>
	/// Removes, in place, each line from one ending in the Process Only Start marker through the
	/// matching End marker, both markers included. A Suspend Start marker inside a block pauses
	/// removal until a Suspend End marker resumes the block. For example [A, Start, B, End, C]
	/// leaves [A, C].
	/// </summary>
	internal static void RemoveProcessOnlyBlocks(List<string> lines)
	{
		bool inBlock = false;
		bool suspended = false;
		int index = -1;
		while (index < lines.Count - 1)
		{
			// Every loop in this file checks App.WantsToStop on each pass and returns early, leaving the
			// text partly converted.
			if (App.WantsToStop)
			{
				return;
			}
			index++;
			bool remove;
			// The '\r' is trimmed only on this local copy used for the marker tests; lines kept in
			// the list still have it.
			string line = lines[index].TrimEnd(new char[]{'\r'});
			// Start is honoured only outside a block, so a second Start inside a block is removed
			// as an ordinary body line.
			if (!inBlock && StringUtils.TrimmedEndsWith(line, "Dorbevo Process Only Start"))
			{
				inBlock = true;
				remove = true;
			}
			else if (suspended && StringUtils.TrimmedEndsWith(line, "Dorbevo Process Only Suspend End"))
			{
				suspended = false;
				inBlock = true;
				remove = true;
			}
			else
			{
				if (!inBlock)
				{
					remove = false;
				}
				else
				{
					remove = true;
					if (StringUtils.TrimmedEndsWith(line, "Dorbevo Process Only End"))
					{
						inBlock = false;
					}
					else if (line.EndsWith("Dorbevo Process Only Suspend Start"))
					{
						inBlock = false;
						suspended = true;
					}
					else if (App.ConvertToCSharp && StringUtils.RegionMatches(line, 0, "#define", true, true, true))
					{
						remove = false;
					}
				}
			}
			if (remove)
			{
				// After RemoveAt the next line shifts into this slot, so index is decremented and
				// the loop's increment revisits the same position.
				lines.RemoveAt(index);
				index--;
			}
		}
	}
	/// <summary>
	/// Inserts "()" after the type in a new-expression that has no argument list. For example "new
	/// Foo;" becomes "new Foo();" and "new Foo&lt;int&gt;;" becomes "new Foo&lt;int&gt;();".
	/// </summary>
	private static void AddMissingConstructorParentheses(ref string text)
	{
		int index = -1;
		while ((index = StringUtils.IndexOfWholeWord(text, TargetKeywords.NewKeyword + " ", index + 1, true)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			int afterKeyword = index + TargetKeywords.NewKeyword.Length;
			string typeName = StringUtils.IdentifierAt(text, afterKeyword);
			// typeEnd is the first occurrence of the type name at or after the keyword, plus its
			// length, so it points just past that name.
			int typeEnd = StringUtils.IndexOfString(text, typeName, afterKeyword) + typeName.Length;
			int insertPosition;
			if (StringUtils.NextNonSpaceChar(text, typeEnd) == '<')
			{
				int openAngle = text.IndexOf('<', typeEnd);
				// An unmatched '<' ends the method, so later new-expressions in the text are left
				// untouched.
				int closeAngle = Brackets.FindClosingAngle(text, openAngle);
				if (closeAngle == -1)
				{
					return;
				}
				// For "new Foo<int>::Bar;" the insert point moves past "Bar". When the member ends
				// in "()", those two characters are cut off first, so the insert point falls
				// before the '(' that is already there and nothing is added.
				if (closeAngle + 1 < text.Length && StringUtils.RegionMatches(text, closeAngle + 1, "::", false, true, true))
				{
					int memberStart = closeAngle + 1 + "::".Length;
					string member = LineHelper.GetExpressionAt(text, memberStart - 1, OperatorPrecedence.UnaryOps);
					if (member.Length == 0)
					{
						return;
					}
					if (StringUtils.TrimmedEndsWith(member, "()"))
					{
						member = member.Substring(0, member.Length - "()".Length);
					}
					insertPosition = memberStart + member.Length;
				}
				else
				{
					insertPosition = closeAngle + 1;
				}
			}
			else
			{
				insertPosition = typeEnd;
			}
			bool addParentheses = false;
			if (index > 0)
			{
				// A new directly preceded by ')' or ']' ends the whole method, not just this
				// match.
				char previous = StringUtils.SafeCharAt(text, index - 1);
				if (previous == ')' || previous == ']')
				{
					return;
				}
			}
			// A type that ends the text, as in "new Foo", always gets "()".
			if (insertPosition == text.Length)
			{
				addParentheses = true;
			}
			else
			{
				char next = StringUtils.NextNonSpaceChar(text, insertPosition);
				// Parentheses are added only when the type is not already followed by '(', '&',
				// '*', '[', a digit or a character accepted by StringUtils.IsIdentifierStart, or when the type
				// ends the text.
				if (next != '&' && next != '(' && next != '*' && next != '[' && !StringUtils.IsIdentifierStart(next) && !char.IsDigit(next))
				{
					addParentheses = true;
				}
			}
			// For example "new Foo[3]", "new Foo(1)" and "new Foo *p" stay as they are, while "new
			// Foo;" gets "()" before the ';'.
			if (addParentheses)
			{
				text = text.Insert(insertPosition, "()");
			}
		}
	}
	/// <summary>
	/// Returns true, with text replaced by the contents of the final parentheses, only when that
	/// content passes IsStringLiteral and the text before the '(' passes IsTextMacro. Otherwise text is not
	/// changed.
	/// </summary>
	private static bool TryUnwrapTrailingParentheses(ref string text)
	{
		if (StringUtils.TrimmedEndsWith(text, ')'))
		{
			// The '(' matching the final ')' is located from the last character. For example
			// _T("x") yields inner "x", which is returned only if IsTextMacro accepts "_T".
			int openParen = Brackets.FindOpeningBracket(text, text.Length - 1);
			if (openParen > -1)
			{
				string inner = Brackets.GetBracketContents(text, openParen);
				if (StringUtils.IsStringLiteral(inner) && IsTextMacro(text.Substring(0, openParen).TrimEnd()))
				{
					text = inner;
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Maps C and C++ primitive type spellings to target names through a fixed sequence of
	/// whole-word replacements. Multi-word forms come first, and bare words such as "char", "long"
	/// and "unsigned" come last. 64-bit forms pass through the placeholders templong and
	/// tempunsignedlong, which are only resolved at the end, so the bare "long" rule never reaches
	/// them.
	/// </summary>
	private static void ConvertPrimitiveTypeNames(ref string text)
	{
		// replaceUnqualified gates every unqualified spelling such as int32_t, size_t and @byte;
		// the std:: spellings are replaced regardless of it.
		bool replaceUnqualified = CodeAnalysis.CanUseUnqualified("");
		// The '*' test here, and the '_' and ':' tests below, skip groups of replacements whose
		// patterns all contain that character and so cannot match without it.
		if (text.IndexOf('*') > -1)
		{
			string objectTypeName;
			if (App.ConvertToCSharp || App.ConvertToPython)
			{
				objectTypeName = "object";
			}
			else if (App.ConvertToJava)
			{
				objectTypeName = "Object";
			}
			else
			{
				objectTypeName = "object";
			}
			// All four spacings of a void pointer become the same "object* " form, or "Object* "
			// for Java. For example "void *p" becomes "object* p".
			text = StringUtils.ReplaceWholeWords(text, Keywords.Void + "* ", objectTypeName + "* ", true, true);
			text = StringUtils.ReplaceWholeWords(text, Keywords.Void + " * ", objectTypeName + "* ", true, true);
			text = StringUtils.ReplaceWholeWords(text, Keywords.Void + " *", objectTypeName + "* ", true, true);
			text = StringUtils.ReplaceWholeWords(text, Keywords.Void + "*", objectTypeName + "* ", true, true);
		}
		// long double is mapped to the Double name before the rules for bare "long" or "double"
		// can split it.
		text = StringUtils.ReplaceWholeWords(text, "long double", ExpressionLibrary.GetTypeName(PrimitiveType.Double), true, true);
		text = StringUtils.ReplaceWholeWords(text, "double long", ExpressionLibrary.GetTypeName(PrimitiveType.Double), true, true);
		text = StringUtils.ReplaceWholeWords(text, "_Bool", "bool", true, true);
		text = StringUtils.ReplaceWholeWords(text, "std::@byte", "unsigned char", true, true);
		if (replaceUnqualified)
		{
			int index = -1;
			// Each match not excluded is replaced in place, and the search resumes one past the
			// match start. For example "@byte b" becomes "unsigned char b", which the unsigned
			// char rule later maps to the Byte name.
			while ((index = StringUtils.IndexOfWholeWord(text, "@byte", index + 1, true)) > -1)
			{
				// An unqualified "@byte" or "size_t" is replaced only where both CodeAnalysis.IsMemberOrQualified and
				// ExpressionLibrary.IsInsideWordOrLiteral return false at that position. Other occurrences are kept.
				if (!CodeAnalysis.IsMemberOrQualified(text, index) && !ExpressionLibrary.IsInsideWordOrLiteral(text, index, "@byte", false))
				{
					text = StringUtils.ReplaceAt(text, index, "@byte".Length, "unsigned char");
				}
			}
		}
		if (text.IndexOf('_') > -1)
		{
			text = StringUtils.ReplaceWholeWords(text, "__int8", "signed char", true, true);
			text = StringUtils.ReplaceWholeWords(text, "__int16", "short", true, true);
			text = StringUtils.ReplaceWholeWords(text, "__int32", "int", true, true);
			// For example "unsigned __int64" becomes "unsigned templong" here, then
			// "tempunsignedlong", and finally the UnsignedLong name.
			text = StringUtils.ReplaceWholeWords(text, "__int64", "templong", true, true);
			if (text.IndexOf(':') > -1)
			{
				text = StringUtils.ReplaceWholeWords(text, "std::int8_t", "signed char", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::int16_t", "short", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::int32_t", "int", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::int64_t", "templong", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uint8_t", "unsigned char", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uint16_t", "unsigned short", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uint32_t", "unsigned int", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uint64_t", "unsigned long long", true, true);
			}
			if (replaceUnqualified)
			{
				text = StringUtils.ReplaceWholeWords(text, "int8_t", "signed char", true, true);
				text = StringUtils.ReplaceWholeWords(text, "int16_t", "short", true, true);
				text = StringUtils.ReplaceWholeWords(text, "int32_t", "int", true, true);
				text = StringUtils.ReplaceWholeWords(text, "int64_t", "templong", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uint8_t", "unsigned char", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uint16_t", "unsigned short", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uint32_t", "unsigned int", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uint64_t", "unsigned long long", true, true);
			}
			// Pointer-sized integers become System.IntPtr and System.UIntPtr under C#, and
			// otherwise templong and "unsigned long long".
			if (App.ConvertToCSharp)
			{
				if (text.IndexOf(':') > -1)
				{
					text = StringUtils.ReplaceWholeWords(text, "std::intptr_t", "System.IntPtr", true, true);
					text = StringUtils.ReplaceWholeWords(text, "std::uintptr_t", "System.UIntPtr", true, true);
				}
				if (replaceUnqualified)
				{
					text = StringUtils.ReplaceWholeWords(text, "intptr_t", "System.IntPtr", true, true);
					text = StringUtils.ReplaceWholeWords(text, "uintptr_t", "System.UIntPtr", true, true);
				}
			}
			else
			{
				if (text.IndexOf(':') > -1)
				{
					text = StringUtils.ReplaceWholeWords(text, "std::intptr_t", "templong", true, true);
					text = StringUtils.ReplaceWholeWords(text, "std::uintptr_t", "unsigned long long", true, true);
				}
				if (replaceUnqualified)
				{
					text = StringUtils.ReplaceWholeWords(text, "intptr_t", "templong", true, true);
					text = StringUtils.ReplaceWholeWords(text, "uintptr_t", "unsigned long long", true, true);
				}
			}
			if (text.IndexOf(':') > -1)
			{
				text = StringUtils.ReplaceWholeWords(text, "std::intmax_t", "templong", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uintmax_t", "unsigned long long", true, true);
			}
			if (replaceUnqualified)
			{
				text = StringUtils.ReplaceWholeWords(text, "intmax_t", "templong", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uintmax_t", "unsigned long long", true, true);
			}
			if (text.IndexOf(':') > -1)
			{
				text = StringUtils.ReplaceWholeWords(text, "std::int_fast8_t", "signed char", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::int_fast16_t", "short", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::int_fast32_t", "int", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::int_fast64_t", "templong", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uint_fast8_t", "unsigned char", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uint_fast16_t", "unsigned short", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uint_fast32_t", "unsigned int", true, true);
				text = StringUtils.ReplaceWholeWords(text, "std::uint_fast64_t", "unsigned long long", true, true);
			}
			if (replaceUnqualified)
			{
				text = StringUtils.ReplaceWholeWords(text, "int_fast8_t", "signed char", true, true);
				text = StringUtils.ReplaceWholeWords(text, "int_fast16_t", "short", true, true);
				text = StringUtils.ReplaceWholeWords(text, "int_fast32_t", "int", true, true);
				text = StringUtils.ReplaceWholeWords(text, "int_fast64_t", "templong", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uint_fast8_t", "unsigned char", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uint_fast16_t", "unsigned short", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uint_fast32_t", "unsigned int", true, true);
				text = StringUtils.ReplaceWholeWords(text, "uint_fast64_t", "unsigned long long", true, true);
			}
		}
		// size_t and ssize_t map to the signed Int name under ConvertToJava or ConvertToPython; under every other
		// setting size_t maps to UnsignedInt and the signed ssize_t to Int.
		if (App.ConvertToJava || App.ConvertToPython)
		{
			if (text.IndexOf('_') > -1)
			{
				text = StringUtils.ReplaceWholeWords(text, "std::size_t", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
				if (replaceUnqualified)
				{
					int index = -1;
					while ((index = StringUtils.IndexOfWholeWord(text, "size_t", index + 1, true)) > -1)
					{
						// The same position checks as for @byte apply, so a size_t that fails them
						// keeps its spelling.
						if (!CodeAnalysis.IsMemberOrQualified(text, index) && !ExpressionLibrary.IsInsideWordOrLiteral(text, index, "size_t", false))
						{
							text = StringUtils.ReplaceAt(text, index, "size_t".Length, ExpressionLibrary.GetTypeName(PrimitiveType.Int));
						}
					}
				}
				// ssize_t maps to the Int name in both branches, without the qualification check
				// used for size_t.
				text = StringUtils.ReplaceWholeWords(text, "ssize_t", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
			}
		}
		else if (text.IndexOf('_') > -1)
		{
			text = StringUtils.ReplaceWholeWords(text, "std::size_t", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedInt), true, true);
			if (replaceUnqualified)
			{
				int index = -1;
				while ((index = StringUtils.IndexOfWholeWord(text, "size_t", index + 1, true)) > -1)
				{
					if (!CodeAnalysis.IsMemberOrQualified(text, index) && !ExpressionLibrary.IsInsideWordOrLiteral(text, index, "size_t", false))
					{
						text = StringUtils.ReplaceAt(text, index, "size_t".Length, ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedInt));
					}
				}
			}
			text = StringUtils.ReplaceWholeWords(text, "ssize_t", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
		}
		text = StringUtils.ReplaceWholeWords(text, "u_char", ExpressionLibrary.GetTypeName(PrimitiveType.Byte), true, true);
		// The unsigned and signed char forms become Byte and SByte before the bare "char" rule
		// runs, so they are not split into a sign word plus Char.
		text = StringUtils.ReplaceWholeWords(text, "unsigned char", ExpressionLibrary.GetTypeName(PrimitiveType.Byte), true, true);
		text = StringUtils.ReplaceWholeWords(text, "char unsigned", ExpressionLibrary.GetTypeName(PrimitiveType.Byte), true, true);
		text = StringUtils.ReplaceWholeWords(text, "signed char", ExpressionLibrary.GetTypeName(PrimitiveType.SByte), true, true);
		text = StringUtils.ReplaceWholeWords(text, "char signed", ExpressionLibrary.GetTypeName(PrimitiveType.SByte), true, true);
		text = StringUtils.ReplaceWholeWords(text, "char", ExpressionLibrary.GetTypeName(PrimitiveType.Char), true, true);
		text = StringUtils.ReplaceWholeWords(text, "__wchar_t", ExpressionLibrary.GetTypeName(PrimitiveType.Char), true, true);
		text = StringUtils.ReplaceWholeWords(text, "wchar_t", ExpressionLibrary.GetTypeName(PrimitiveType.Char), true, true);
		text = StringUtils.ReplaceWholeWords(text, "char16_t", ExpressionLibrary.GetTypeName(PrimitiveType.Char), true, true);
		text = StringUtils.ReplaceWholeWords(text, "char8_t", ExpressionLibrary.GetTypeName(PrimitiveType.Byte), true, true);
		// These rules up to "int short" reorder the words into one canonical order, e.g. "int
		// unsigned" becomes "unsigned int" and "long int unsigned" becomes "unsigned long int".
		// The mapping rules below therefore need only one spelling each.
		text = StringUtils.ReplaceWholeWords(text, "int long long", "long long int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long long int signed", "signed long long int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long long int unsigned", "unsigned long long int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long long unsigned", "unsigned long long", true, true);
		text = StringUtils.ReplaceWholeWords(text, "int long unsigned", "unsigned long int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long int unsigned", "unsigned long int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long long signed", "signed long long", true, true);
		text = StringUtils.ReplaceWholeWords(text, "int long signed", "signed long int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long int signed", "signed long int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "int signed", "signed int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long signed", "signed long", true, true);
		text = StringUtils.ReplaceWholeWords(text, "short signed", "signed short", true, true);
		text = StringUtils.ReplaceWholeWords(text, "int unsigned", "unsigned int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long unsigned", "unsigned long", true, true);
		text = StringUtils.ReplaceWholeWords(text, "short unsigned", "unsigned short", true, true);
		text = StringUtils.ReplaceWholeWords(text, "int long", "long int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "int short", "short int", true, true);
		text = StringUtils.ReplaceWholeWords(text, "signed long long int", "templong", true, true);
		// Under ConvertToJava, "unsigned long long int" also goes through the placeholder, so it is
		// resolved at line 557 together with the other 64-bit names.
		if (App.ConvertToJava)
		{
			text = StringUtils.ReplaceWholeWords(text, "unsigned long long int", "tempunsignedlong", true, true);
		}
		else
		{
			text = StringUtils.ReplaceWholeWords(text, "unsigned long long int", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedLong), true, true);
		}
		text = StringUtils.ReplaceWholeWords(text, "long long int", "templong", true, true);
		text = StringUtils.ReplaceWholeWords(text, "signed long long", "templong", true, true);
		// C++ "long" is mapped to 32-bit names: signed long int and signed long become Int, and
		// unsigned long int and unsigned long become UnsignedInt.
		text = StringUtils.ReplaceWholeWords(text, "signed long int", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
		text = StringUtils.ReplaceWholeWords(text, "signed short int", ExpressionLibrary.GetTypeName(PrimitiveType.Short), true, true);
		if (App.ConvertToJava)
		{
			text = StringUtils.ReplaceWholeWords(text, "unsigned long long", "tempunsignedlong", true, true);
		}
		else
		{
			text = StringUtils.ReplaceWholeWords(text, "unsigned long long", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedLong), true, true);
		}
		text = StringUtils.ReplaceWholeWords(text, "unsigned long int", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedInt), true, true);
		text = StringUtils.ReplaceWholeWords(text, "unsigned short int", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedShort), true, true);
		text = StringUtils.ReplaceWholeWords(text, "signed long", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
		text = StringUtils.ReplaceWholeWords(text, "signed int", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
		text = StringUtils.ReplaceWholeWords(text, "signed short", ExpressionLibrary.GetTypeName(PrimitiveType.Short), true, true);
		text = StringUtils.ReplaceWholeWords(text, "unsigned long", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedInt), true, true);
		text = StringUtils.ReplaceWholeWords(text, "unsigned int", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedInt), true, true);
		text = StringUtils.ReplaceWholeWords(text, "unsigned short", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedShort), true, true);
		// "long long" becomes templong before the bare "long" rule runs. The rule on "unsigned
		// templong" then catches forms built from a placeholder, such as "unsigned __int64".
		text = StringUtils.ReplaceWholeWords(text, "long long", "templong", true, true);
		text = StringUtils.ReplaceWholeWords(text, "long int", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
		text = StringUtils.ReplaceWholeWords(text, "short int", ExpressionLibrary.GetTypeName(PrimitiveType.Short), true, true);
		text = StringUtils.ReplaceWholeWords(text, "unsigned templong", "tempunsignedlong", true, true);
		// These bare words come after every compound that contains them, e.g. "long x" becomes the
		// Int name and "unsigned x" the UnsignedInt name.
		text = StringUtils.ReplaceWholeWords(text, "long", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
		text = StringUtils.ReplaceWholeWords(text, "signed", ExpressionLibrary.GetTypeName(PrimitiveType.Int), true, true);
		text = StringUtils.ReplaceWholeWords(text, "unsigned", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedInt), true, true);
		// Under ConvertToCSharp, float, double and bool are left exactly as written.
		if (!App.ConvertToCSharp)
		{
			text = StringUtils.ReplaceWholeWords(text, "float", ExpressionLibrary.GetTypeName(PrimitiveType.Float), true, true);
			text = StringUtils.ReplaceWholeWords(text, "double", ExpressionLibrary.GetTypeName(PrimitiveType.Double), true, true);
			text = StringUtils.ReplaceWholeWords(text, "bool", ExpressionLibrary.GetTypeName(PrimitiveType.Boolean), true, true);
		}
		// The placeholders are resolved last, once no rule that could match a word inside the
		// final names remains.
		text = StringUtils.ReplaceWholeWords(text, "templong", ExpressionLibrary.GetTypeName(PrimitiveType.Long), true, true);
		text = StringUtils.ReplaceWholeWords(text, "tempunsignedlong", ExpressionLibrary.GetTypeName(PrimitiveType.UnsignedLong), true, true);
	}
}
