using System;
using System.Collections.Generic;

public static partial class _g389
{
	private static void ConvertExceptionMacro(ref string line)
	{
		string trimmed = line.Trim();
		if (trimmed == "TRY")
		{
			line = StringUtils._g3023(line) + Keywords.Try;
			return;
		}
		if (trimmed == "END_CATCH" || trimmed == "END_CATCH_ALL")
		{
			// "ignore" is written in place of the line rather than an empty string.
			line = "ignore";
			return;
		}
		// CATCH(Type, name) must hold exactly two comma-separated parts. Anything else leaves the
		// line unchanged.
		if (StringUtils._g2985(trimmed, "CATCH(") || StringUtils._g2985(trimmed, "AND_CATCH("))
		{
			int openParen = line.IndexOf('(');
			int closeParen = _g165._g173(line, openParen);
			if (closeParen > -1)
			{
				string arguments = _g165._g170(line, openParen, closeParen);
				if (arguments.Length > 0)
				{
					string[] parts = StringUtils.Copyright_LorriVik_g3051(arguments, ',', false);
					if (parts.Length == 2)
					{
						string exceptionType = parts[0].Trim();
						string exceptionName = parts[1].Trim();
						line = StringUtils._g3023(line) + Keywords.Catch + " (" + exceptionType + " " + exceptionName + ")";
						return;
					}
				}
			}
		}
		else if (StringUtils._g2985(trimmed, "CATCH_ALL(") || StringUtils._g2985(trimmed, "AND_CATCH_ALL("))
		{
			int openParen = line.IndexOf('(');
			string exceptionName = _g165._g170(line, openParen);
			// CATCH_ALL and THROW are rewritten only when the parentheses hold one non-empty
			// argument with no top-level comma.
			if (exceptionName.Length > 0 && StringUtils.Copyright_LorriVik_g3051(exceptionName, ',', false).Length == 1)
			{
				// If neither the _g35/_g36 setting nor _g34 is set, the CATCH_ALL line is left
				// unchanged.
				if (App.ConvertToJava || App.ConvertToPython)
				{
					line = StringUtils._g3023(line) + Keywords.Catch + " (Exception " + exceptionName + ")";
					return;
				}
				if (App.ConvertToCSharp)
				{
					line = StringUtils._g3023(line) + Keywords.Catch + " (System.Exception " + exceptionName + ")";
					return;
				}
			}
		}
		else
		{
			// THROW_LAST(); becomes a bare rethrow statement that keeps the line's original
			// prefix.
			if (StringUtils.Clean(trimmed) == "THROW_LAST();")
			{
				line = StringUtils._g3023(line) + Keywords.Throw + ";";
				return;
			}
			if (StringUtils._g2985(trimmed, "THROW("))
			{
				int openParen = line.IndexOf('(');
				string thrown = _g165._g170(line, openParen);
				if (thrown.Length > 0 && StringUtils.Copyright_LorriVik_g3051(thrown, ',', false).Length == 1)
				{
					line = StringUtils._g3023(line) + Keywords.Throw + " " + thrown + ";";
				}
			}
		}
	}
	private static void ConvertStringLiteralPrefixes(ref string text)
	{
		_g3179._g3199(ref text);
		int quote = -1;
		int closingQuote;
		for (; (quote = StringUtils._g3054(text, "\"", quote + 1, false, true)) > -1; quote = closingQuote)
		{
			if (App.WantsToStop)
			{
				return;
			}
			if (quote > 0)
			{
				// When a prefix is removed, the quote position is shifted back by the removed
				// length so that it still points at the opening quote. For u8"..." the character
				// before the quote is '8', so the single 'u' test does not catch it.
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
				else if (StringUtils._g3032(text, quote - 1, "u8", false, false, true))
				{
					text = text.Remove(quote - 2, 2);
					quote -= 2;
				}
			}
			closingQuote = StringUtils._g3065(text, quote);
			// With an unterminated literal, the method returns before the _T, TEXT and _TEXT
			// macros are unwrapped.
			if (closingQuote == -1)
			{
				return;
			}
			// A single 's' directly after the closing quote is removed.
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
			while ((index = StringUtils._g3055(text, macro + "(", index + 1, true)) > -1)
			{
				if (App.WantsToStop)
				{
					return;
				}
				int openParen = text.IndexOf('(', index);
				int closeParen = _g165._g173(text, openParen);
				if (closeParen > -1)
				{
					string argument = _g165._g170(text, openParen, closeParen);
					// The macro call is replaced by its argument only when that argument is a
					// quoted string. For example, _T("abc") becomes "abc", while _T(x) is left as
					// it is.
					if (StringUtils._g2985(argument, "\"") && StringUtils._g2987(argument, "\""))
					{
						text = StringUtils.Copyright_LorriVik_g2981(text, index, 1 + closeParen - index, argument);
					}
				}
			}
		}
	}
	private static void ConvertCharLiteralPrefixes(ref string text)
	{
		int wideIndex = -1;
		while ((wideIndex = StringUtils._g3054(text, "L'", wideIndex + 1, false, true)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			// A prefix is removed only when _g3065 finds a result past the quote. "u8" is two
			// characters long, so the u8 loop offsets and removes by its length.
			if (StringUtils._g3065(text, wideIndex + 1) > -1)
			{
				text = text.Remove(wideIndex, 1);
			}
		}
		int utf16Index = -1;
		while ((utf16Index = StringUtils._g3054(text, "u'", utf16Index + 1, false, true)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			if (StringUtils._g3065(text, utf16Index + 1) > -1)
			{
				text = text.Remove(utf16Index, 1);
			}
		}
		int utf8Index = -1;
		while ((utf8Index = StringUtils._g3054(text, "u8'", utf8Index + 1, false, true)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			if (StringUtils._g3065(text, utf8Index + "u8".Length) > -1)
			{
				text = text.Remove(utf8Index, "u8".Length);
			}
		}
	}
	internal static void RemoveProcessOnlyBlocks(List<string> lines)
	{
		bool inBlock = false;
		bool suspended = false;
		int index = -1;
		while (index < lines.Count - 1)
		{
			// Every loop in this file checks App._g73 on each pass and returns early, leaving the
			// text partly converted.
			if (App.WantsToStop)
			{
				return;
			}
			index++;
			bool remove;
			// A trailing '\r' is dropped so that the end-of-line marker tests still match lines
			// split from CRLF text.
			string line = lines[index].TrimEnd(new char[]{'\r'});
			// The marker lines are removed together with the block content. Lines between a
			// "Suspend Start" and its "Suspend End" are kept, while both suspend marker lines are
			// removed. A start marker with no end removes everything to the end of the list.
			if (!inBlock && StringUtils._g2987(line, "Dorbevo Process Only Start"))
			{
				inBlock = true;
				remove = true;
			}
			else if (suspended && StringUtils._g2987(line, "Dorbevo Process Only Suspend End"))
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
					if (StringUtils._g2987(line, "Dorbevo Process Only End"))
					{
						inBlock = false;
					}
					else if (line.EndsWith("Dorbevo Process Only Suspend Start"))
					{
						inBlock = false;
						suspended = true;
					}
					else if (App.ConvertToCSharp && StringUtils.Copyright_LorriVik_g3031(line, 0, "#define", true, true, true))
					{
						remove = false;
					}
				}
			}
			if (remove)
			{
				// Stepping back one after RemoveAt makes the next pass read the line that moved
				// into this slot, so no line is skipped.
				lines.RemoveAt(index);
				index--;
			}
		}
	}
	private static void AddMissingConstructorParentheses(ref string text)
	{
		int index = -1;
		while ((index = StringUtils._g3055(text, Copyright_LorriVik_g2461._g2497 + " ", index + 1, true)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			int afterKeyword = index + Copyright_LorriVik_g2461._g2497.Length;
			string typeName = StringUtils._g2399(text, afterKeyword);
			int typeEnd = StringUtils._g2990(text, typeName, afterKeyword) + typeName.Length;
			int insertPosition;
			// For a generic type, the insert point is just after the closing '>'. If the type is
			// followed by "::member", the point moves past that member instead. For "A<int>::B",
			// the "()" goes after B, and an existing "()" on the member is not counted twice.
			if (StringUtils._g3070(text, typeEnd) == '<')
			{
				int openAngle = text.IndexOf('<', typeEnd);
				int closeAngle = _g165._g195(text, openAngle);
				// An unmatched '<' or an empty member name ends the whole scan, not just the
				// current match.
				if (closeAngle == -1)
				{
					return;
				}
				if (closeAngle + 1 < text.Length && StringUtils.Copyright_LorriVik_g3031(text, closeAngle + 1, "::", false, true, true))
				{
					int memberStart = closeAngle + 1 + "::".Length;
					string member = _g3179._g3243(text, memberStart - 1, OperatorPrecedence.UnaryOps);
					if (member.Length == 0)
					{
						return;
					}
					if (StringUtils._g2987(member, "()"))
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
				char previous = StringUtils._g3072(text, index - 1);
				// A ')' or ']' directly before the keyword also stops the whole scan, so later
				// occurrences in the same text get no parentheses.
				if (previous == ')' || previous == ']')
				{
					return;
				}
			}
			if (insertPosition == text.Length)
			{
				addParentheses = true;
			}
			else
			{
				char next = StringUtils._g3070(text, insertPosition);
				// Parentheses are added only when the type is not already followed by '(', '&',
				// '*', '[', a digit or a character accepted by StringUtils._g2392, or when the type
				// ends the text.
				if (next != '&' && next != '(' && next != '*' && next != '[' && !StringUtils._g2392(next) && !char.IsDigit(next))
				{
					addParentheses = true;
				}
			}
			if (addParentheses)
			{
				text = text.Insert(insertPosition, "()");
			}
		}
	}
	/// <summary>
	/// Returns true, with text replaced by the contents of the final parentheses, only when that
	/// content passes _g3037 and the text before the '(' passes _g465. Otherwise text is not
	/// changed.
	/// </summary>
	private static bool TryUnwrapTrailingParentheses(ref string text)
	{
		if (StringUtils._g2984(text, ')'))
		{
			int openParen = _g165._g178(text, text.Length - 1);
			if (openParen > -1)
			{
				string inner = _g165._g170(text, openParen);
				if (StringUtils._g3037(inner) && _g465(text.Substring(0, openParen).TrimEnd()))
				{
					text = inner;
					return true;
				}
			}
		}
		return false;
	}
	private static void ConvertPrimitiveTypeNames(ref string text)
	{
		// The guards on '*', '_' and ':' only skip replacements that could not match, because
		// every pattern in those groups contains that character.
		bool replaceUnqualified = _g607._g695("");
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
			text = StringUtils._g3049(text, Keywords.Void + "* ", objectTypeName + "* ", true, true);
			text = StringUtils._g3049(text, Keywords.Void + " * ", objectTypeName + "* ", true, true);
			text = StringUtils._g3049(text, Keywords.Void + " *", objectTypeName + "* ", true, true);
			text = StringUtils._g3049(text, Keywords.Void + "*", objectTypeName + "* ", true, true);
		}
		// "long double" has to be replaced before bare "long" at line 547, or it would come out as
		// the Int name followed by "double".
		text = StringUtils._g3049(text, "long double", _g3489._g3569(PrimitiveType.Double), true, true);
		text = StringUtils._g3049(text, "double long", _g3489._g3569(PrimitiveType.Double), true, true);
		text = StringUtils._g3049(text, "_Bool", "bool", true, true);
		text = StringUtils._g3049(text, "std::@byte", "unsigned char", true, true);
		if (replaceUnqualified)
		{
			int index = -1;
			while ((index = StringUtils._g3055(text, "@byte", index + 1, true)) > -1)
			{
				// An unqualified "@byte" or "size_t" is replaced only where both _g607._g698 and
				// _g3489._g3619 return false at that position. Other occurrences are kept.
				if (!_g607._g698(text, index) && !_g3489._g3619(text, index, "@byte", false))
				{
					text = StringUtils.Copyright_LorriVik_g2981(text, index, "@byte".Length, "unsigned char");
				}
			}
		}
		if (text.IndexOf('_') > -1)
		{
			text = StringUtils._g3049(text, "__int8", "signed char", true, true);
			text = StringUtils._g3049(text, "__int16", "short", true, true);
			text = StringUtils._g3049(text, "__int32", "int", true, true);
			text = StringUtils._g3049(text, "__int64", "templong", true, true);
			if (text.IndexOf(':') > -1)
			{
				text = StringUtils._g3049(text, "std::int8_t", "signed char", true, true);
				text = StringUtils._g3049(text, "std::int16_t", "short", true, true);
				text = StringUtils._g3049(text, "std::int32_t", "int", true, true);
				text = StringUtils._g3049(text, "std::int64_t", "templong", true, true);
				text = StringUtils._g3049(text, "std::uint8_t", "unsigned char", true, true);
				text = StringUtils._g3049(text, "std::uint16_t", "unsigned short", true, true);
				text = StringUtils._g3049(text, "std::uint32_t", "unsigned int", true, true);
				text = StringUtils._g3049(text, "std::uint64_t", "unsigned long long", true, true);
			}
			if (replaceUnqualified)
			{
				text = StringUtils._g3049(text, "int8_t", "signed char", true, true);
				text = StringUtils._g3049(text, "int16_t", "short", true, true);
				text = StringUtils._g3049(text, "int32_t", "int", true, true);
				text = StringUtils._g3049(text, "int64_t", "templong", true, true);
				text = StringUtils._g3049(text, "uint8_t", "unsigned char", true, true);
				text = StringUtils._g3049(text, "uint16_t", "unsigned short", true, true);
				text = StringUtils._g3049(text, "uint32_t", "unsigned int", true, true);
				text = StringUtils._g3049(text, "uint64_t", "unsigned long long", true, true);
			}
			if (App.ConvertToCSharp)
			{
				if (text.IndexOf(':') > -1)
				{
					text = StringUtils._g3049(text, "std::intptr_t", "System.IntPtr", true, true);
					text = StringUtils._g3049(text, "std::uintptr_t", "System.UIntPtr", true, true);
				}
				if (replaceUnqualified)
				{
					text = StringUtils._g3049(text, "intptr_t", "System.IntPtr", true, true);
					text = StringUtils._g3049(text, "uintptr_t", "System.UIntPtr", true, true);
				}
			}
			else
			{
				if (text.IndexOf(':') > -1)
				{
					text = StringUtils._g3049(text, "std::intptr_t", "templong", true, true);
					text = StringUtils._g3049(text, "std::uintptr_t", "unsigned long long", true, true);
				}
				if (replaceUnqualified)
				{
					text = StringUtils._g3049(text, "intptr_t", "templong", true, true);
					text = StringUtils._g3049(text, "uintptr_t", "unsigned long long", true, true);
				}
			}
			if (text.IndexOf(':') > -1)
			{
				text = StringUtils._g3049(text, "std::intmax_t", "templong", true, true);
				text = StringUtils._g3049(text, "std::uintmax_t", "unsigned long long", true, true);
			}
			if (replaceUnqualified)
			{
				text = StringUtils._g3049(text, "intmax_t", "templong", true, true);
				text = StringUtils._g3049(text, "uintmax_t", "unsigned long long", true, true);
			}
			if (text.IndexOf(':') > -1)
			{
				text = StringUtils._g3049(text, "std::int_fast8_t", "signed char", true, true);
				text = StringUtils._g3049(text, "std::int_fast16_t", "short", true, true);
				text = StringUtils._g3049(text, "std::int_fast32_t", "int", true, true);
				text = StringUtils._g3049(text, "std::int_fast64_t", "templong", true, true);
				text = StringUtils._g3049(text, "std::uint_fast8_t", "unsigned char", true, true);
				text = StringUtils._g3049(text, "std::uint_fast16_t", "unsigned short", true, true);
				text = StringUtils._g3049(text, "std::uint_fast32_t", "unsigned int", true, true);
				text = StringUtils._g3049(text, "std::uint_fast64_t", "unsigned long long", true, true);
			}
			if (replaceUnqualified)
			{
				text = StringUtils._g3049(text, "int_fast8_t", "signed char", true, true);
				text = StringUtils._g3049(text, "int_fast16_t", "short", true, true);
				text = StringUtils._g3049(text, "int_fast32_t", "int", true, true);
				text = StringUtils._g3049(text, "int_fast64_t", "templong", true, true);
				text = StringUtils._g3049(text, "uint_fast8_t", "unsigned char", true, true);
				text = StringUtils._g3049(text, "uint_fast16_t", "unsigned short", true, true);
				text = StringUtils._g3049(text, "uint_fast32_t", "unsigned int", true, true);
				text = StringUtils._g3049(text, "uint_fast64_t", "unsigned long long", true, true);
			}
		}
		// size_t and ssize_t map to the signed Int name under _g35 or _g36; under every other
		// setting size_t maps to UnsignedInt and the signed ssize_t to Int.
		if (App.ConvertToJava || App.ConvertToPython)
		{
			if (text.IndexOf('_') > -1)
			{
				text = StringUtils._g3049(text, "std::size_t", _g3489._g3569(PrimitiveType.Int), true, true);
				if (replaceUnqualified)
				{
					int index = -1;
					while ((index = StringUtils._g3055(text, "size_t", index + 1, true)) > -1)
					{
						if (!_g607._g698(text, index) && !_g3489._g3619(text, index, "size_t", false))
						{
							text = StringUtils.Copyright_LorriVik_g2981(text, index, "size_t".Length, _g3489._g3569(PrimitiveType.Int));
						}
					}
				}
				text = StringUtils._g3049(text, "ssize_t", _g3489._g3569(PrimitiveType.Int), true, true);
			}
		}
		else if (text.IndexOf('_') > -1)
		{
			text = StringUtils._g3049(text, "std::size_t", _g3489._g3569(PrimitiveType.UnsignedInt), true, true);
			if (replaceUnqualified)
			{
				int index = -1;
				while ((index = StringUtils._g3055(text, "size_t", index + 1, true)) > -1)
				{
					if (!_g607._g698(text, index) && !_g3489._g3619(text, index, "size_t", false))
					{
						text = StringUtils.Copyright_LorriVik_g2981(text, index, "size_t".Length, _g3489._g3569(PrimitiveType.UnsignedInt));
					}
				}
			}
			text = StringUtils._g3049(text, "ssize_t", _g3489._g3569(PrimitiveType.Int), true, true);
		}
		text = StringUtils._g3049(text, "u_char", _g3489._g3569(PrimitiveType.Byte), true, true);
		text = StringUtils._g3049(text, "unsigned char", _g3489._g3569(PrimitiveType.Byte), true, true);
		text = StringUtils._g3049(text, "char unsigned", _g3489._g3569(PrimitiveType.Byte), true, true);
		text = StringUtils._g3049(text, "signed char", _g3489._g3569(PrimitiveType.SByte), true, true);
		text = StringUtils._g3049(text, "char signed", _g3489._g3569(PrimitiveType.SByte), true, true);
		// Plain "char" must come after the signed and unsigned char forms, or those forms would be
		// split and mapped to Char.
		text = StringUtils._g3049(text, "char", _g3489._g3569(PrimitiveType.Char), true, true);
		text = StringUtils._g3049(text, "__wchar_t", _g3489._g3569(PrimitiveType.Char), true, true);
		text = StringUtils._g3049(text, "wchar_t", _g3489._g3569(PrimitiveType.Char), true, true);
		text = StringUtils._g3049(text, "char16_t", _g3489._g3569(PrimitiveType.Char), true, true);
		text = StringUtils._g3049(text, "char8_t", _g3489._g3569(PrimitiveType.Byte), true, true);
		// These lines reorder specifiers into one canonical order, such as "int long unsigned" to
		// "unsigned long int", so that the fixed phrases below only need to match that order. They
		// must stay above the mapping lines.
		text = StringUtils._g3049(text, "int long long", "long long int", true, true);
		text = StringUtils._g3049(text, "long long int signed", "signed long long int", true, true);
		text = StringUtils._g3049(text, "long long int unsigned", "unsigned long long int", true, true);
		text = StringUtils._g3049(text, "long long unsigned", "unsigned long long", true, true);
		text = StringUtils._g3049(text, "int long unsigned", "unsigned long int", true, true);
		text = StringUtils._g3049(text, "long int unsigned", "unsigned long int", true, true);
		text = StringUtils._g3049(text, "long long signed", "signed long long", true, true);
		text = StringUtils._g3049(text, "int long signed", "signed long int", true, true);
		text = StringUtils._g3049(text, "long int signed", "signed long int", true, true);
		text = StringUtils._g3049(text, "int signed", "signed int", true, true);
		text = StringUtils._g3049(text, "long signed", "signed long", true, true);
		text = StringUtils._g3049(text, "short signed", "signed short", true, true);
		text = StringUtils._g3049(text, "int unsigned", "unsigned int", true, true);
		text = StringUtils._g3049(text, "long unsigned", "unsigned long", true, true);
		text = StringUtils._g3049(text, "short unsigned", "unsigned short", true, true);
		text = StringUtils._g3049(text, "int long", "long int", true, true);
		text = StringUtils._g3049(text, "int short", "short int", true, true);
		text = StringUtils._g3049(text, "signed long long int", "templong", true, true);
		// Under _g35, "unsigned long long int" also goes through the placeholder, so it is
		// resolved at line 557 together with the other 64-bit names.
		if (App.ConvertToJava)
		{
			text = StringUtils._g3049(text, "unsigned long long int", "tempunsignedlong", true, true);
		}
		else
		{
			text = StringUtils._g3049(text, "unsigned long long int", _g3489._g3569(PrimitiveType.UnsignedLong), true, true);
		}
		text = StringUtils._g3049(text, "long long int", "templong", true, true);
		text = StringUtils._g3049(text, "signed long long", "templong", true, true);
		text = StringUtils._g3049(text, "signed long int", _g3489._g3569(PrimitiveType.Int), true, true);
		text = StringUtils._g3049(text, "signed short int", _g3489._g3569(PrimitiveType.Short), true, true);
		if (App.ConvertToJava)
		{
			text = StringUtils._g3049(text, "unsigned long long", "tempunsignedlong", true, true);
		}
		else
		{
			text = StringUtils._g3049(text, "unsigned long long", _g3489._g3569(PrimitiveType.UnsignedLong), true, true);
		}
		text = StringUtils._g3049(text, "unsigned long int", _g3489._g3569(PrimitiveType.UnsignedInt), true, true);
		text = StringUtils._g3049(text, "unsigned short int", _g3489._g3569(PrimitiveType.UnsignedShort), true, true);
		text = StringUtils._g3049(text, "signed long", _g3489._g3569(PrimitiveType.Int), true, true);
		text = StringUtils._g3049(text, "signed int", _g3489._g3569(PrimitiveType.Int), true, true);
		text = StringUtils._g3049(text, "signed short", _g3489._g3569(PrimitiveType.Short), true, true);
		text = StringUtils._g3049(text, "unsigned long", _g3489._g3569(PrimitiveType.UnsignedInt), true, true);
		text = StringUtils._g3049(text, "unsigned int", _g3489._g3569(PrimitiveType.UnsignedInt), true, true);
		text = StringUtils._g3049(text, "unsigned short", _g3489._g3569(PrimitiveType.UnsignedShort), true, true);
		text = StringUtils._g3049(text, "long long", "templong", true, true);
		text = StringUtils._g3049(text, "long int", _g3489._g3569(PrimitiveType.Int), true, true);
		text = StringUtils._g3049(text, "short int", _g3489._g3569(PrimitiveType.Short), true, true);
		// "unsigned __int64" becomes "unsigned templong" at line 370, and no earlier unsigned
		// pattern matches that text, so it is folded here before the placeholders are resolved.
		text = StringUtils._g3049(text, "unsigned templong", "tempunsignedlong", true, true);
		// Bare "long" is mapped to the Int type only after every multi-word form containing "long"
		// has been handled. Moving this line up would turn "long long" into two Int names.
		text = StringUtils._g3049(text, "long", _g3489._g3569(PrimitiveType.Int), true, true);
		text = StringUtils._g3049(text, "signed", _g3489._g3569(PrimitiveType.Int), true, true);
		text = StringUtils._g3049(text, "unsigned", _g3489._g3569(PrimitiveType.UnsignedInt), true, true);
		// Under _g34, float, double and bool are left exactly as written.
		if (!App.ConvertToCSharp)
		{
			text = StringUtils._g3049(text, "float", _g3489._g3569(PrimitiveType.Float), true, true);
			text = StringUtils._g3049(text, "double", _g3489._g3569(PrimitiveType.Double), true, true);
			text = StringUtils._g3049(text, "bool", _g3489._g3569(PrimitiveType.Boolean), true, true);
		}
		// The 64-bit forms are held as "templong" and "tempunsignedlong" until the bare "long" and
		// "unsigned" replacements above have run, and only then are they given their final names.
		// For example, "__int64 x" goes to "templong x", is left alone by line 547, and becomes
		// the Long type name here.
		text = StringUtils._g3049(text, "templong", _g3489._g3569(PrimitiveType.Long), true, true);
		text = StringUtils._g3049(text, "tempunsignedlong", _g3489._g3569(PrimitiveType.UnsignedLong), true, true);
	}
}
