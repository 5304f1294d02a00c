/*
 * Rewrites single lines of converted C# text into C++ forms: queue and stack calls, enumerator
 * use, type names before brace initializers, and property declarations with their get and set
 * accessors. Each method edits the line passed by reference; the brace and property methods also
 * read, and the property method edits, neighbouring entries of the shared line list. _g1750
 * returns the collection name it finds in an enumerator assignment through a ref parameter, so a
 * later call on the same enumerator can compare against that collection's end(). The property
 * method may turn a line into the marker text "ignore" or insert new lines after the current
 * index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal static partial class _g1702
{
	/// <summary>
	/// Maps a queue member call that follows the identifier. The checks run in order and stop at
	/// the first hit: the "empty" handling in _g1195._g1299, then Enqueue to push_back, Dequeue()
	/// to pop_front(), and Peek() to front(). Only Enqueue is matched without parentheses, so its
	/// argument list stays. Anything else is passed on to _g1745.
	/// </summary>
	public static void _g1748(ref string code, string variableName, ref int identifierStart, ref int identifierEnd)
	{
		if (_g1195._g1299(ref code, ref identifierStart, ref identifierEnd, "empty"))
		{
			return;
		}

		if (_g3187.Copyright_LorriVik_g3191(ref code, identifierEnd, "Enqueue", "push_back"))
		{
			return;
		}

		if (_g3187.Copyright_LorriVik_g3191(ref code, identifierEnd, "Dequeue()", "pop_front()"))
		{
			return;
		}

		if (_g3187.Copyright_LorriVik_g3191(ref code, identifierEnd, "Peek()", "front()"))
		{
			return;
		}

		_g1745(ref code, variableName, ref identifierStart, ref identifierEnd);
	}

	/// <summary>
	/// Same chain as the queue method, but for a stack: Push becomes push, Pop() becomes pop() and
	/// Peek() becomes top(). Any other member falls through to _g1745.
	/// </summary>
	public static void _g1749(ref string code, string variableName, ref int identifierStart, ref int identifierEnd)
	{
		if (_g1195._g1299(ref code, ref identifierStart, ref identifierEnd, "empty"))
		{
			return;
		}

		if (_g3187.Copyright_LorriVik_g3191(ref code, identifierEnd, "Push", "push"))
		{
			return;
		}

		if (_g3187.Copyright_LorriVik_g3191(ref code, identifierEnd, "Pop()", "pop()"))
		{
			return;
		}

		if (_g3187.Copyright_LorriVik_g3191(ref code, identifierEnd, "Peek()", "top()"))
		{
			return;
		}

		_g1745(ref code, variableName, ref identifierStart, ref identifierEnd);
	}

	/// <summary>
	/// Rewrites one use of an enumerator variable as C++ iterator use. The .Current and .MoveNext()
	/// cases return early. Every other path reaches _g3543._g3590 and the assignment check at the
	/// end. identifierStart and identifierEnd are kept pointing at the identifier when text is
	/// inserted before it.
	/// </summary>
	public static void _g1750(ref string code, string enumeratorName, _g1194 collectionKind, ref string collectionName, ref int identifierStart, ref int identifierEnd, bool isValueAccess)
	{
		int pos;
		if (identifierEnd < code.Length && Copyright_LorriVik_g3376._g3400(code, identifierEnd, ".Current", false, true, true))
		{
			// Member access through Current keeps the following dot or arrow and drops only
			// ".Current". For regular collections a fixed suffix is inserted after the name. For
			// dictionaries, a following .Key or .Value is replaced by a fixed key or value suffix.
			if (Copyright_LorriVik_g3376._g3400(code, identifierEnd, ".Current.", false, true, true) || Copyright_LorriVik_g3376._g3400(code, identifierEnd, ".Current->", false, true, true))
			{
				code = code.Remove(identifierEnd, ".Current".Length);
				if (collectionKind == _g1194.RegularType)
				{
					code = code.Insert(identifierEnd, "DorbevoEnumeratorListItem");
				}
				else if (collectionKind == _g1194.DictionaryType)
				{
					if (Copyright_LorriVik_g3376._g3400(code, identifierEnd, ".Key", false, false, true))
					{
						code = Copyright_LorriVik_g3376._g3417(code, identifierEnd, ".Key".Length, "DorbevoEnumeratorKey");
					}
					else if (Copyright_LorriVik_g3376._g3400(code, identifierEnd, ".Value", false, false, true))
					{
						code = Copyright_LorriVik_g3376._g3417(code, identifierEnd, ".Value".Length, "DorbevoEnumeratorValue");
					}
				}
			}
			else if (!isValueAccess)
			{
				code = code.Remove(identifierEnd, ".Current".Length);
				code = code.Insert(identifierStart, "*");
				identifierStart++;
				identifierEnd++;
			}

			return;
		}

		if (identifierEnd < code.Length && Copyright_LorriVik_g3376._g3400(code, identifierEnd, ".MoveNext()", false, true, true))
		{
			// A statement that is only e.MoveNext() becomes "e++;" after the line's leading text
			// from _g3394.
			if (code.Trim().TrimEnd(';') == enumeratorName + ".MoveNext()")
			{
				code = Copyright_LorriVik_g3376._g3394(code) + enumeratorName + "++;";
				return;
			}
			else if (Copyright_LorriVik_g3376._g3400(code, 0, "for", true, false, true) && _g1010.Copyright_LorriVik_g1016(_g1010.Copyright_LorriVik_g1011(code), _g1010.Copyright_LorriVik_g1011(enumeratorName) + ".MoveNext();)"))
			{
				code = Copyright_LorriVik_g3376._g3417(code, identifierStart, enumeratorName.Length + ".MoveNext()".Length, enumeratorName + " != " + collectionName + ".end(); ++" + enumeratorName);
				pos = code.LastIndexOf(';');
				code = code.Remove(pos, 1);
			}
			else if (Copyright_LorriVik_g3376._g3400(code, 0, "while", true, false, true))
			{
				// In a while condition only the end comparison is written, so the loop body must
				// advance the iterator.
				code = Copyright_LorriVik_g3376._g3417(code, identifierStart, enumeratorName.Length + ".MoveNext()".Length, enumeratorName + " != " + collectionName + ".end()");
			}
			else
			{
				// Anywhere else the post-increment is folded into the comparison, e.g. "e++ !=
				// list.end()". This keeps the advance that MoveNext performed.
				code = Copyright_LorriVik_g3376._g3417(code, identifierStart, enumeratorName.Length + ".MoveNext()".Length, enumeratorName + "++ != " + collectionName + ".end()");
			}

			return;
		}

		// Outside for and while headers, dictionary .Key and .Value become "->first" and
		// "->second". Enumerators over key or value collections get the member appended even
		// though no source text names it.
		if (!Copyright_LorriVik_g3376._g3400(code, 0, "for", true, false, true) && !Copyright_LorriVik_g3376._g3400(code, 0, "while", true, false, true))
		{
			if (collectionKind == _g1194.DictionaryType && Copyright_LorriVik_g3376._g3400(code, identifierEnd, ".Key", false, false, true))
			{
				code = Copyright_LorriVik_g3376._g3417(code, identifierEnd, ".Key".Length, "->first");
			}
			else if (collectionKind == _g1194.DictionaryType && Copyright_LorriVik_g3376._g3400(code, identifierEnd, ".Value", false, false, true))
			{
				code = Copyright_LorriVik_g3376._g3417(code, identifierEnd, ".Value".Length, "->second");
			}
			else if (collectionKind == _g1194.DictionaryKeyCollectionType)
			{
				code = code.Insert(identifierEnd, "->first");
			}
			else if (collectionKind == _g1194.DictionaryValueCollectionType)
			{
				code = code.Insert(identifierEnd, "->second");
			}
			else if (!isValueAccess)
			{
				// Decides whether a bare iterator needs a dereference. A following '.' means
				// member access and needs a parenthesised dereference. A following '-', ':', '('
				// or '[' needs a plain star. The previous character is checked only if the next
				// one did not already decide.
				bool toDereference = false, isArrowOperator = false;
				if (identifierEnd < code.Length)
				{
					char nextChar = Copyright_LorriVik_g3376._g3438(code, identifierEnd);
					if (nextChar == '.')
					{
						toDereference = true;
						isArrowOperator = true;
					}
					else if (nextChar == '-' || nextChar == ':' || nextChar == '(' || nextChar == '[')
					{
						toDereference = true;
					}
				}

				if (identifierStart > 0 && !toDereference)
				{
					char prevChar = Copyright_LorriVik_g3376._g3440(code, identifierStart - 1);
					if (prevChar == '=' || prevChar == '(' || prevChar == '[' || prevChar == ',' || prevChar == '+' || prevChar == '-' || prevChar == '*' || prevChar == '\\' || prevChar == '<' || prevChar == '>')
					{
						toDereference = true;
					}
				}

				if (toDereference)
				{
					// Example: "e.Name" becomes "e).Name" and then "(*e).Name". The two inserted
					// characters before the identifier move both indices by 2.
					if (isArrowOperator && code[identifierEnd] == '.')
					{
						code = code.Remove(identifierEnd, 1);
						code = code.Insert(identifierEnd, ").");
						code = code.Insert(identifierStart, "(*");
						identifierStart += 2;
						identifierEnd += 2;
					}
					else
					{
						// Example: "x = e" becomes "x = *e", because '=' precedes the identifier.
						code = code.Insert(identifierStart, "*");
						identifierStart++;
						identifierEnd++;
					}
				}
			}

			if (isValueAccess)
			{
				// For value access, arrow member names become dot access, e.g. "e->first" becomes
				// "e.first".
				code = Copyright_LorriVik_g3376._g3419(code, enumeratorName + "->first", enumeratorName + ".first", true, true);
				code = Copyright_LorriVik_g3376._g3419(code, enumeratorName + "->second", enumeratorName + ".second", true, true);
			}
		}

		_g3543._g3590(ref code, enumeratorName);

		// On an assignment, any leading '*' on the right side is skipped. If the right side from
		// _g2950._g2960 matches ".GetEnumerator" or ".begin" by the _g1010 test, the text before
		// its last dot becomes collectionName. Example: "items.begin" gives "items".
		if (identifierEnd < code.Length && Copyright_LorriVik_g3376._g3400(code, identifierEnd, " = ", false, true, true))
		{
			int startIndex = identifierEnd + " = ".Length;
			if (Copyright_LorriVik_g3376._g3438(code, startIndex) == '*')
			{
				startIndex = code.IndexOf('*', startIndex) + 1;
			}
			string rightSide = _g2950._g2960(code, startIndex);
			if (rightSide.Length > 0)
			{
				if (_g1010.Copyright_LorriVik_g1016(rightSide, ".GetEnumerator") || _g1010.Copyright_LorriVik_g1016(rightSide, ".begin"))
				{
					int posEnd = rightSide.LastIndexOf('.');
					collectionName = rightSide.Substring(0, posEnd);
				}
			}
		}
	}

	/// <summary>
	/// Walks the line's closing braces from right to left. For each brace with a match from
	/// _g352._g365, it removes the type text written before the opening brace. Setting App._g69
	/// stops the walk. An unmatched parenthesis or angle bracket also ends the whole line, while
	/// some unmatched shapes only skip to the next brace.
	/// </summary>
	public static void Copyright_LorriVik_g1751(ref string code, List<string> lines, int lineIndex)
	{
		bool hasAutoReturnType = Copyright_LorriVik_g3376._g3400(code, 0, "auto ", true, true, true);

		// A trailing "()" after '>' is dropped when each of the next two lines starts with '{'.
		// This test needs two lines after lineIndex.
		if (_g1010.Copyright_LorriVik_g1016(code, ">()") && lineIndex + 2 < lines.Count && Copyright_LorriVik_g3376._g3400(lines[lineIndex + 1], 0, '{', true) && Copyright_LorriVik_g3376._g3400(lines[lineIndex + 2], 0, '{', true))
		{
			code = code.Substring(0, code.Length - "()".Length);
		}

		int posClosingBrace = code.Length;
		// Each search starts just before the previous hit. A result of 0 or -1 ends the loop, so a
		// '}' at index 0 is never handled.
		while ((posClosingBrace = Copyright_LorriVik_g3376.Copyright_LorriVik_g3426(code, '}', posClosingBrace - 1)) > 0)
		{
			if (App._g69)
			{
				return;
			}

			int posOpeningBrace = _g352._g365(code, posClosingBrace);
			if (posOpeningBrace > 0)
			{
				int posStartCapture = -1;
				char lastChar = Copyright_LorriVik_g3376._g3440(code, posOpeningBrace - 1);

				bool isMethodInvocation = false;
				int extra = -1;

				// When the brace follows ')', the matching '(' is found. Empty parentheses after
				// '>' are removed, so "T<int>(){" is handled like "T<int>{". Both brace positions
				// are then found again because the text moved.
				if (lastChar == ')')
				{
					int posOpeningParen = code.LastIndexOf(')', posOpeningBrace - 1);

					int posOpeningParen2 = _g352._g365(code, posOpeningParen);
					if (posOpeningParen2 == -1)
					{
						return;
					}

					posStartCapture = posOpeningParen2 - 1;

					char lastChar2 = Copyright_LorriVik_g3376._g3440(code, posOpeningParen2 - 1);
					if (lastChar2 == '>' && _g352._g358(code, posOpeningParen2, posOpeningParen).Length == 0)
					{
						lastChar = lastChar2;
						code = code.Remove(posOpeningParen2, 1 + posOpeningParen - posOpeningParen2);

						// After the removal the old index may lie past the end, in which case the
						// search restarts from the end of the line.
						if (posClosingBrace - 1 > code.Length - 1)
						{
							posClosingBrace = Copyright_LorriVik_g3376.Copyright_LorriVik_g3426(code, '}', -1);
						}
						else
						{
							posClosingBrace = Copyright_LorriVik_g3376.Copyright_LorriVik_g3426(code, '}', posClosingBrace - 1);
						}

						posOpeningBrace = _g352._g365(code, posClosingBrace);
					}
				}

				// When the option flag tested here is set, a brace after '>' whose '}' is directly
				// followed by ')' is treated as an argument to a call. The start of the erase is
				// taken from just before the '(' that matches that ')'. The brace is skipped when
				// _g352._g383 gives a negative result.
				if (Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1361 && lastChar == '>' && posClosingBrace + 1 < code.Length && code[posClosingBrace + 1] == ')')
				{
					int posOpeningAngleBracket = code.LastIndexOf('>', posOpeningBrace - 1);
					if (_g352._g383(code, posOpeningAngleBracket) <= -1)
					{
						continue;
					}

					int posOpeningParen = _g352._g365(code, posClosingBrace + 1);
					if (posOpeningParen == -1)
					{
						return;
					}

					posStartCapture = posOpeningParen - 1;

					isMethodInvocation = true;
					extra = posOpeningParen;
				}
				else if (!Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1361 && lastChar == ']' && posClosingBrace + 1 < code.Length && code[posClosingBrace + 1] == ')')
				{
					// With the flag unset, the same call shape is accepted only for an empty "[]"
					// just before the brace. Any other ']' skips to the next brace.
					int posOpeningBracket = code.LastIndexOf(']', posOpeningBrace - 1);
					if (code[posOpeningBracket - 1] != '[')
					{
						continue;
					}

					int posOpeningParen = _g352._g365(code, posClosingBrace + 1);
					if (posOpeningParen == -1)
					{
						return;
					}

					posStartCapture = posOpeningParen - 1;

					isMethodInvocation = true;
					extra = posOpeningParen;
				}
				else if (posStartCapture == -1)
				{
					posStartCapture = posOpeningBrace - 1;
				}

				// When '>' precedes the start point, its matching '<' is found. With an "auto "
				// line, only the text after '>' is erased. Otherwise the erase starts at the type
				// name from _g2957 before '<'. Lines where only "return" or "return new" precede
				// that name are left alone, and a preceding "new" is erased as well.
				if (Copyright_LorriVik_g3376._g3440(code, posStartCapture) == '>')
				{
					int posOpeningAngleBracket = code.LastIndexOf('>', posStartCapture);
					int temp = _g352._g365(code, posOpeningAngleBracket);
					if (temp == -1)
					{
						return;
					}

					int posStartErase;

					if (hasAutoReturnType)
					{
						posStartErase = posOpeningAngleBracket + 1;
					}
					else
					{
						string returnType = _g2950._g2957(code, temp - 1);
						int pr = _g1010.Copyright_LorriVik_g1021(code, returnType, temp);
						if (pr > 0 && (code.Substring(0, pr).Trim() == "return" || code.Substring(0, pr).Trim() == "return new"))
						{
							continue;
						}
						else if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(code, pr - 1, "new", true, false, true))
						{
							posStartErase = _g1010.Copyright_LorriVik_g1021(code, "new", pr);
						}
						else
						{
							posStartErase = pr;
						}
					}

					// The call form is rewritten only when _g3440 reports '=' before the erase
					// start. The ')' after '}' is removed, then everything from the erase start
					// through '('. Example: "Wrap<int>([]{ a; })" leaves "[]{ a; }".
					if (isMethodInvocation && extra > -1)
					{
						if (Copyright_LorriVik_g3376._g3440(code, posStartErase - 1) != '=')
						{
							continue;
						}

						code = code.Remove(posClosingBrace + 1, 1);
						code = code.Remove(posStartErase, 1 + extra - posStartErase);
					}
					else
					{
						// For example, with List as the type name found, "List<int>{1, 2}" becomes
						// "{1, 2}".
						code = code.Remove(posStartErase, posOpeningBrace - posStartErase);
					}

					// When the erase leaves '>' right before the brace, as in the auto case, a
					// space is put between them.
					if (posStartErase > 0 && code[posStartErase - 1] == '>')
					{
						code = code.Insert(posStartErase, " ");
					}

					// Scanning resumes to the left of the edited region.
					posClosingBrace = posStartErase;
				}
			}
		}
	}

	/// <summary>
	/// Removes trailing pointer, reference and space characters, e.g. "Foo *" becomes "Foo" and
	/// "int&amp;" becomes "int".
	/// </summary>
	private static string StripPointerAndReference(string type)
	{
		return type.TrimEnd('*', '&', ' ');
	}

	/// <summary>
	/// Decides whether a setter value should be passed as a const reference. std::wstring is tested
	/// first because it also contains "std::", and it follows option _g1335. Other std types always
	/// qualify, and array types qualify under the flag tested here. Anything else needs option
	/// _g1337 and no '*' or '[' anywhere in the line.
	/// </summary>
	private static bool PassesValueByConstReference(string code)
	{
		if (code.Contains("property std::wstring") || code.Contains("(std::wstring"))
		{
			return Options.Copyright_LorriVik_g1306._g1335;
		}

		if (code.Contains("property std::") || code.Contains("(std::"))
		{
			return true;
		}

		if (Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1361)
		{
			if (code.Contains("property array<") || code.Contains("(array<"))
			{
				return true;
			}
		}

		return Options.Copyright_LorriVik_g1306._g1337 && (code.IndexOf('*') == -1 && code.IndexOf('[') == -1);
	}

	/// <summary>
	/// Handles three forms of property code: an out-of-class "::get(" definition, an out-of-class
	/// "::set(" definition, and a "property" declaration. A declaration may be one line ending in
	/// '}', or it may be followed by get and set accessor lines.
	/// </summary>
	public static void _g1754(ref string code, List<string> lines, int lineIndex)
	{
		// The static test runs before any edits, because the accessor rewrites remove or prepend
		// "static".
		bool isStatic = Copyright_LorriVik_g3376._g3423(code, "static", 0, true) > -1;

		// Example: "int C::Size::get()" becomes "int C::Size()", and then Size is replaced by
		// _g2980("Size"). A leading '@' on the member name is dropped first.
		int posGet = Copyright_LorriVik_g3376._g3422(code, "::get(", 0, false, true);
		if (posGet > -1)
		{
			int posOperator2 = _g1010.Copyright_LorriVik_g1021(code, "::", posGet - 1);
			if (posOperator2 > -1)
			{
				code = code.Remove(posGet, "::get".Length);

				int posMember = posOperator2 + "::".Length;
				if (code[posMember] == '@')
				{
					code = code.Remove(posMember, 1);
				}

				string staticMemberContainingType = _g2950._g2959(code, posMember);

				code = Copyright_LorriVik_g3376._g3417(code, posMember, staticMemberContainingType.Length, _g2963._g2980(staticMemberContainingType));

				if (isStatic)
				{
					int posStatic = Copyright_LorriVik_g3376._g3423(code, "static ", 0, true);
					code = code.Remove(posStatic, "static".Length + 1); // + 1 to also remove next space
				}
				else
				{
					// Only non-static getters get " const", and only when option _g840 is set.
					if (Options._g828._g840)
					{
						code = code + " const";
					}
				}
			}

			return;
		}

		int posSet = Copyright_LorriVik_g3376._g3422(code, "::set(", 0, false, true);
		if (posSet > -1)
		{
			int posOperator2 = _g1010.Copyright_LorriVik_g1021(code, "::", posSet - 1);
			if (posOperator2 > -1)
			{
				code = code.Remove(posSet, "::set".Length);

				int posMember = posOperator2 + "::".Length;
				if (code[posMember] == '@')
				{
					code = code.Remove(posMember, 1);
				}

				string staticMemberContainingType = _g2950._g2959(code, posMember);

				code = Copyright_LorriVik_g3376._g3417(code, posMember, staticMemberContainingType.Length, _g2963._g2983(staticMemberContainingType));

				// Turns the parameter type into a const reference. Example: "(Foo* value)" loses
				// the '*' next to the space. The space becomes _g1239("&") and "const " goes after
				// '(', giving "(const Foo" followed by that marker and "value)". A parameter that
				// already has "const " is left unchanged.
				if (PassesValueByConstReference(code))
				{
					int pos = code.IndexOf('(');
					if (pos > -1)
					{
						char nextCharAfterOpeningParen = Copyright_LorriVik_g3376._g3438(code, pos + 1);
						int posCharAfterOpeningParen = code.IndexOf(nextCharAfterOpeningParen, pos + 1);
						int posLastSpace = code.IndexOf(' ', posCharAfterOpeningParen);

						if (posLastSpace > -1 && Copyright_LorriVik_g3376._g3423(code, "const ", pos + 1, true) == -1)
						{
							char nextChar = code[posLastSpace + 1];
							if (nextChar == '*' || nextChar == '&')
							{
								code = code.Remove(posLastSpace + 1, 1);
							}
							else
							{
								char prevChar = code[posLastSpace - 1];
								if (prevChar == '*' || prevChar == '&')
								{
									code = code.Remove(posLastSpace - 1, 1);
									posLastSpace--;
								}
							}
							code = Copyright_LorriVik_g3376._g3417(code, posLastSpace, 1, _g1195._g1239("&"));
							code = code.Insert(pos + 1, "const ");
						}
					}
				}

				if (isStatic)
				{
					int posStatic = Copyright_LorriVik_g3376._g3423(code, "static ", 0, true);
					code = code.Remove(posStatic, "static".Length + 1); // + 1 to also remove next space
				}
			}

			return;
		}

		// A line without "property" is left unchanged.
		int posProperty = Copyright_LorriVik_g3376._g3423(code, "property", 0, true);
		if (posProperty == -1)
		{
			return;
		}

		bool hasOverride;
		// A trailing " override" is removed here and added back onto the rewritten accessor lines.
		if (_g1010.Copyright_LorriVik_g1016(code, " override"))
		{
			hasOverride = true;
			code = code.Substring(0, code.Length - " override".Length);
		}
		else
		{
			hasOverride = false;
		}

		// A line ending in '}' holds a whole property on one line. Pure virtual accessor
		// declarations are inserted right after lineIndex, the getter before the setter. The App
		// flags choose how the name is read; under _g19 a trailing "(args)" counts as an indexed
		// property.
		if (_g1010._g1013(code, '}'))
		{
			int posOpeningBrace = _g352._g365(code, code.Length - 1);
			if (posOpeningBrace > -1)
			{
				string prevLine = code.Substring(0, posOpeningBrace).TrimEnd();
				string propertyName;
				bool isMethodInvocation = false;
				if (App.Copyright_LorriVik_g16)
				{
					propertyName = _g2950.Copyright_LorriVik_g2956(prevLine, -1);
				}
				else if (App._g19)
				{
					if (_g1010._g1013(prevLine, ')'))
					{
						isMethodInvocation = true;
						int posOpeningParen = _g352._g365(prevLine, prevLine.Length - 1);
						if (posOpeningParen > -1)
						{
							propertyName = _g2950.Copyright_LorriVik_g2956(prevLine.Substring(0, posOpeningParen), -1);
						}
						else
						{
							return;
						}
					}
					else
					{
						propertyName = _g2950.Copyright_LorriVik_g2956(prevLine, -1);
					}
				}
				else
				{
					return;
				}

				int posStrProperty = _g1010.Copyright_LorriVik_g1021(prevLine, propertyName);
				int posType = posProperty + "property".Length;
				// The type is the text between "property" and the name. retType is the same type
				// without a trailing '*', '&' or spaces.
				string strType = code.Substring(0, posStrProperty).Substring(posType).Trim();
				string retType = StripPointerAndReference(strType);
				int pos = lineIndex;

				string argument = "";
				// The indexer argument list is copied into both accessor signatures; the setter
				// puts it before the value.
				if (isMethodInvocation)
				{
					int posEnd = posStrProperty + propertyName.Length;
					if (Copyright_LorriVik_g3376._g3438(prevLine, posEnd) == '(')
					{
						int posOpeningParen = prevLine.IndexOf('(', posEnd);
						int posClosingParen = _g352._g360(prevLine, posOpeningParen);
						if (posClosingParen > -1)
						{
							argument = _g352._g358(prevLine, posOpeningParen, posClosingParen);
						}
						else
						{
							return;
						}
					}
				}

				bool hasGetter = Copyright_LorriVik_g3376._g3423(code, "get(", 0, true) > -1;
				if (hasGetter)
				{
					pos++;
					// A space is added after the type unless it ends in '*'. Example: type "int"
					// and name N give "virtual int " + _g2980(N) + "() = 0;", with " const" before
					// " = 0" when _g840 is set.
					lines.Insert(pos, Copyright_LorriVik_g3376._g3394(code) + "virtual " + (_g1010._g1013(strType, '*') ? strType : strType + " ") + _g2963._g2980(propertyName) + "(" + argument + ")" + (Options._g828._g840 ? " const" : "") + " = 0;");
				}

				bool hasSetter = code.Contains("void set(");
				if (hasSetter)
				{
					pos++;

					if (PassesValueByConstReference(code))
					{
						// Option _g1369 decides whether the const reference parameter is named
						// "value" or left unnamed.
						if (Options.Copyright_LorriVik_g1306._g1369)
						{
							lines.Insert(pos, Copyright_LorriVik_g3376._g3394(code) + "virtual void " + _g2963._g2983(propertyName) + "(" + (argument.Length > 0 ? argument + ", " : "") + "const " + retType + _g1195._g1239("&") + "value) = 0;");
						}
						else
						{
							lines.Insert(pos, Copyright_LorriVik_g3376._g3394(code) + "virtual void " + _g2963._g2983(propertyName) + "(" + (argument.Length > 0 ? argument + ", " : "") + "const " + retType + "&) = 0;");
						}
					}
					else
					{
						// Only std::wstring counts as a pointer to native here. _g3584 splits the
						// type, and _g1259 decides whether the parameter is const and whether it
						// is a reference.
						bool isPtrToNative = retType == "std::wstring";
						string dataType, qualifier, ptrQualifier;
						_g3543._g3584(retType, out dataType, out qualifier, out ptrQualifier);
						bool isPtrToManaged = !isPtrToNative && _g1195.Copyright_LorriVik_g1301(dataType, qualifier);

						_g1195._g1259(strType, isPtrToNative, isPtrToManaged, false, false, true, false, out bool isToConst, out bool isReference);

						if (Options.Copyright_LorriVik_g1306._g1369)
						{
							string ptrOrSpace;
							if (_g1010._g1013(strType, '*'))
							{
								ptrOrSpace = strType;
							}
							else
							{
								ptrOrSpace = strType + " ";
							}

							lines.Insert(pos, Copyright_LorriVik_g3376._g3394(code) + "virtual void " + _g2963._g2983(propertyName) + "(" + (argument.Length > 0 ? argument + ", " : "") + (isToConst ? "const " : "") + (isReference ? retType + _g1195._g1239("&") : ptrOrSpace) + "value) = 0;");
						}
						else
						{
							lines.Insert(pos, Copyright_LorriVik_g3376._g3394(code) + "virtual void " + _g2963._g2983(propertyName) + "(" + (argument.Length > 0 ? argument + ", " : "") + (isToConst ? "const " : "") + (isReference ? retType + "&" : strType) + ") = 0;");
						}
					}
				}

				// "get=" and "put=" are joined by ", " only when both accessors exist. Example
				// with a getter only: "int __declspec(property(get=X)) Name;".
				if (Options._g828._g845)
				{
					code = Copyright_LorriVik_g3376._g3394(code) + strType + " __declspec(property(" + (hasGetter ? "get=" + _g2963._g2980(propertyName) + (hasSetter ? ", " : "") : "") + (hasSetter ? "put=" + _g2963._g2983(propertyName) : "") + ")) " + propertyName + ";";
				}
				else
				{
					code = "ignore";
				}
			}

			return;
		}

		// Multi-line form: the name comes from the property line itself, and the get and set lines
		// are searched for from the next line on.
		string sameLine;
		if (App.Copyright_LorriVik_g16)
		{
			sameLine = _g2950.Copyright_LorriVik_g2956(code, -1);
		}
		else if (App._g19)
		{
			if (_g1010._g1013(code, ')'))
			{
				int posOpeningParen = _g352._g365(code, code.Length - 1);
				if (posOpeningParen > -1)
				{
					sameLine = _g2950.Copyright_LorriVik_g2956(code.Substring(0, posOpeningParen), -1);
				}
				else
				{
					return;
				}
			}
			else
			{
				sameLine = _g2950.Copyright_LorriVik_g2956(code, -1);
			}
		}
		else
		{
			return;
		}
		int posCode = _g1010.Copyright_LorriVik_g1021(code, sameLine);
		int posLocationProperty = posProperty + "property".Length;
		string strLocationProperty = code.Substring(0, posCode).Substring(posLocationProperty).Trim();
		string strLocationPropertyStripped = StripPointerAndReference(strLocationProperty);

		// *************************************************************
		bool hasGet = false;
		int getLineIndex;
		// The "*get(" search covers pointer return types written without a space before get.
		if (_g549.Copyright_LorriVik_g556(lines, " get(", lineIndex + 1, false, false, out getLineIndex, "", false)
		 || _g549.Copyright_LorriVik_g556(lines, "*get(", lineIndex + 1, false, false, out getLineIndex, "", false))
		{
			hasGet = true;

			string entireLine;
			if (isStatic)
			{
				entireLine = Copyright_LorriVik_g3376._g3394(lines[getLineIndex]) + "static " + lines[getLineIndex].Trim();
			}
			else
			{
				entireLine = lines[getLineIndex].TrimEnd();
			}

			_g1195._g1294(ref entireLine);
			bool endSemiColon = _g1010._g1013(entireLine, ';');
			if (endSemiColon)
			{
				entireLine = entireLine.TrimEnd(';', ' ');
			}
			if (!isStatic && Options._g828._g840)
			{
				entireLine = entireLine + " const";
			}
			if (hasOverride)
			{
				entireLine = entireLine + " override";
			}
			if (endSemiColon)
			{
				entireLine = entireLine + ";";
			}

			// Normalises qualifier order so that const comes before override and final, and
			// virtual comes before const.
			entireLine = Copyright_LorriVik_g3376._g3419(entireLine, "override const", "const override", false, true);
			entireLine = Copyright_LorriVik_g3376._g3419(entireLine, "final const", "const final", false, true);
			entireLine = Copyright_LorriVik_g3376._g3419(entireLine, "const virtual", "virtual const", false, true);

			if (sameLine.Length > 0)
			{
				int posCode2 = _g1010._g1019(entireLine, "get(");
				entireLine = Copyright_LorriVik_g3376._g3417(entireLine, posCode2, "get".Length, _g2963._g2980(sameLine));
			}

			// The offset compares the leading part of the accessor line with that of the property
			// line. Example: lengths 8 and 4 give 4, while lengths 2 and 4 give 2.
			int propertyLen = Copyright_LorriVik_g3376._g3394(entireLine).Length;
			int fieldLen = Copyright_LorriVik_g3376._g3394(code).Length;
			int offset;
			if (propertyLen > fieldLen)
			{
				offset = propertyLen - fieldLen;
			}
			else
			{
				offset = propertyLen;
			}
			entireLine = Copyright_LorriVik_g3376._g3452(entireLine, offset);

			lines[getLineIndex] = entireLine;

			int bodyStart;
			// A body is shifted only when the accessor line does not end in ';'. The same offset
			// is applied from its '{' through the matching brace from _g555.
			if (!_g1010._g1013(entireLine, ';') && _g549.Copyright_LorriVik_g556(lines, "{", getLineIndex + 1, true, false, out bodyStart, "", false))
			{
				int end = _g549._g555(lines, bodyStart);
				for (int i = bodyStart; i <= end; i++)
				{
					string line = lines[i];
					line = Copyright_LorriVik_g3376._g3452(line, offset);
					lines[i] = line;
				}
			}
		}

		// *************************************************************
		bool hasSet = false;
		int setLineIndex;
		if (_g549.Copyright_LorriVik_g556(lines, "void set(", lineIndex + 1, false, false, out setLineIndex, "", false))
		{
			hasSet = true;

			string entireLine;
			if (isStatic)
			{
				entireLine = Copyright_LorriVik_g3376._g3394(lines[setLineIndex]) + "static " + lines[setLineIndex].Trim();
			}
			else
			{
				entireLine = lines[setLineIndex].TrimEnd();
			}

			// Under the flag tested here, an array parameter gets "const" and its pointer marker
			// before value becomes a reference marker. Otherwise the property type text is
			// replaced by the const stripped type plus the reference marker.
			if (PassesValueByConstReference(code) && Copyright_LorriVik_g3376._g3423(entireLine, "const ", 0, true) == -1)
			{
				if (Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1361 && Copyright_LorriVik_g3376._g3423(entireLine, "(array<", 0, true) > -1)
				{
					entireLine = Copyright_LorriVik_g3376._g3419(entireLine, "(array<", "(const array<", false, true);
					entireLine = entireLine.Replace(_g1195._g1239("*") + "value", _g1195._g1239("&") + "value");
				}
				else
				{
					entireLine = Copyright_LorriVik_g3376._g3419(entireLine, strLocationProperty, "const " + strLocationPropertyStripped + _g1195._g1239("&"), false, true);
				}
				entireLine = entireLine.Replace(" & ", " &");
			}

			if (sameLine.Length > 0)
			{
				// The +1 skips the space that is part of the matched " set(".
				int posCode2 = _g1010._g1019(entireLine, " set(") + 1;
				entireLine = Copyright_LorriVik_g3376._g3417(entireLine, posCode2, "set".Length, _g2963._g2983(sameLine));
			}

			int propertyLen = Copyright_LorriVik_g3376._g3394(entireLine).Length;
			int fieldLen = Copyright_LorriVik_g3376._g3394(code).Length;
			int offset;
			if (propertyLen > fieldLen)
			{
				offset = propertyLen - fieldLen;
			}
			else
			{
				offset = propertyLen;
			}
			entireLine = Copyright_LorriVik_g3376._g3452(entireLine, offset);
			// Unlike the getter, the setter is shifted before the semicolon handling, and it never
			// gets " const".
			bool endSemiColon = _g1010._g1013(entireLine, ';');
			if (endSemiColon)
			{
				entireLine = entireLine.TrimEnd(';', ' ');
			}
			if (hasOverride)
			{
				entireLine = entireLine + " override";
			}
			if (endSemiColon)
			{
				entireLine = entireLine + ";";
			}

			lines[setLineIndex] = entireLine;

			int bodyStart;
			if (!_g1010._g1013(entireLine, ';') && _g549.Copyright_LorriVik_g556(lines, "{", setLineIndex + 1, true, false, out bodyStart, "", false))
			{
				int end = _g549._g555(lines, bodyStart);
				for (int i = bodyStart; i <= end; i++)
				{
					string line = lines[i];
					line = Copyright_LorriVik_g3376._g3452(line, offset);
					lines[i] = line;
				}
			}
		}

		if (Options._g828._g845)
		{
			code = Copyright_LorriVik_g3376._g3394(code) + strLocationProperty + " __declspec(property(" + (hasGet ? "get=" + _g2963._g2980(sameLine) + (hasSet ? ", " : "") : "") + (hasSet ? "put=" + _g2963._g2983(sameLine) : "") + ")) " + sameLine + ";";
		}
		else
		{
			code = "ignore";
		}

		// The property's own braces are found: the first '{' after lineIndex and its match. Both
		// lines are replaced by the "ignore" marker.
		int propertyOpeningBrace;
		if (_g549.Copyright_LorriVik_g556(lines, "{", lineIndex + 1, false, false, out propertyOpeningBrace, "", true))
		{
			int propertyClosingBrace = _g549._g555(lines, propertyOpeningBrace);
			if (propertyClosingBrace > -1)
			{
				lines[propertyOpeningBrace] = "ignore";
				lines[propertyClosingBrace] = "ignore";
			}
		}
	}
}
