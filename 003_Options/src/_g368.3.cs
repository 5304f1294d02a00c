/*
 * Rewrites one line of C++ source text in place, through a ref parameter, toward the target
 * syntax. EscapeKeywordIdentifiers unwraps __identifier(...) and prefixes listed words with '@'.
 * ConvertOperatorsAndPointers normalizes comparison spacing, collapses template wrappers, drops
 * casts and qualifiers, handles macros and reorders null comparisons. ConvertDeclSpec turns a
 * __declspec modifier into an attribute, a recorded property or a message. Each step works on the
 * text left by the steps before it, and every while and do loop returns early, leaving the line
 * partly converted, once App._g84 is set.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class _g368
{

	private static void EscapeKeywordIdentifiers(ref string line)
	{
		// Lines without any '_' cannot contain __identifier, so the scan is skipped for them.
		if (line.IndexOf('_') > -1)
		{
			int index = -1;
			while ((index = _g3055._g3100(line, "__identifier", index + 1, false, true)) > -1)
			{
				if (App._g84)
					return;
				if (_g3055.Copyright_LorriVik_g3116(line, index + "__identifier".Length) == '(')
				{
					int i = line.IndexOf('(', index);
					// A -1 result for the closing paren leaves this occurrence untouched.
					int end = Copyright_LorriVik_g151._g159(line, i);
					if (end > -1)
					{
						string argList = Copyright_LorriVik_g151._g157(line, i, end);
						// Only a single non-empty argument is unwrapped, so __identifier() and
						// __identifier(a, b) stay as they are.
						if (argList.Length > 0 && _g3055._g3099(argList, ',', false).Length == 1)
						{
							// Removal goes right to left (')' first, then '(', then the keyword)
							// so that the earlier indexes stay valid. For example, 'x =
							// __identifier(int);' has index 4, i 16 and end 20, and becomes 'x =
							// int;'.
							line = line.Remove(end, 1);
							line = line.Remove(i, 1);
							line = line.Remove(index, "__identifier".Length);
							// If the bare argument passes either _g2522 check, '@' is put at index
							// and the whitespace after it is trimmed, giving for example 'x =
							// @int;'.
							if (_g2522._g2552(argList) || _g2522._g2547(argList))
								line = line.Substring(0, index) + "@" + line.Substring(index).TrimStart();
						}
					}
				}
			}
		}

		foreach (string keyword in Copyright_LorriVik_g401)
		{
			// 'string' is skipped entirely when App._g12 or App._g34 is set.
			if ((App._g12 || App._g34) && keyword == "string")
				continue;

			if (App._g14)
			{
				int index = -1;
				while ((index = _g3055._g3100(line, keyword, index + 1, false, false)) > -1)
				{
					if (App._g84)
						return;
					string matched = line.Substring(index, keyword.Length);
					// The matched text is read back from the line rather than taken from the
					// keyword, and these words are never prefixed on this path.
					if (matched != "get" && matched != "set" && matched != "optional" && matched != "Object" && matched != "Boolean" && matched != "Single" && matched != "String" && matched != "Byte" && matched != "SByte" && matched != "Decimal" && matched != "ParamArray" && matched != "Module" && matched != "GetType" && matched != "string" && matched != "iterator" && matched != "end" && matched != "erase")
					{
						line = _g3055._g3095(line, index, keyword.Length, "@" + matched);
						// The replacement is one character longer. Bumping index, together with
						// the loop's own +1, makes the next search start past the word; without it
						// the same word would be found again at index + 1.
						index++;
					}
				}
			}
			else
				line = _g3055.Copyright_LorriVik_g3096(line, keyword, "@" + keyword, true, false, true);
		}

		if (App._g14)
		{
			foreach (string wordDouble in _g402)
			{
				int index = -1;
				while ((index = _g3055._g3100(line, wordDouble, index + 1, false, false)) > -1)
				{
					if (App._g84)
						return;
					string matched = line.Substring(index, wordDouble.Length);
					// Only hits whose text is not identical to the searched word get the '@', and
					// Double, Char, Delegate and Enum are excluded as well.
					if (matched != wordDouble && matched != "Double" && matched != "Char" && matched != "Delegate" && matched != "Enum")
					{
						line = _g3055._g3095(line, index, wordDouble.Length, "@" + matched);
						index++;
					}
				}
			}
		}
	}


	/// <summary>
	/// The order of steps matters: the null-comparison reordering near the end searches for
	/// App._g72, which exists only after nullptr has been replaced just before it.
	/// </summary>
	private static void ConvertOperatorsAndPointers(ref string line, ref string extraText)
	{
		if (line.IndexOf('=') > -1)
		{
			// Unspaced forms are rewritten first, and the double-space forms follow to clean up
			// what that leaves. For example, 'x ==true' first becomes 'x  == true', then 'x ==
			// true'.
			line = _g3055.Copyright_LorriVik_g3096(line, "==true", " == true", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "  == true", " == true", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, " ==true", " == true", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "!=true", " != true", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "  != true", " != true", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, " !=true", " != true", true, true, true);

			line = _g3055.Copyright_LorriVik_g3096(line, "==false", " == false", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "  == false", " == false", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, " ==false", " == false", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "!=false", " != false", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "  != false", " != false", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, " !=false", " != false", true, true, true);

			line = _g3055.Copyright_LorriVik_g3096(line, "==nullptr", " == nullptr", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "  == nullptr", " == nullptr", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, " ==nullptr", " == nullptr", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "!=nullptr", " != nullptr", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "  != nullptr", " != nullptr", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, " !=nullptr", " != nullptr", true, true, true);

			line = _g3055.Copyright_LorriVik_g3096(line, "size()==0", "size() == 0", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "size() ==0", "size() == 0", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "size()== 0", "size() == 0", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "size()!=0", "size() != 0", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "size() !=0", "size() != 0", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "size()!= 0", "size() != 0", true, true, true);
		}

		if (line.IndexOf('>') > -1)
		{
			line = _g3055.Copyright_LorriVik_g3096(line, "size()>0", "size() > 0", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "size() >0", "size() > 0", true, true, true);
			line = _g3055.Copyright_LorriVik_g3096(line, "size()> 0", "size() > 0", true, true, true);
		}

		// '.shared_from_this()' is deleted outright first, so the next replace sees only bare
		// calls, which become _g1070._g1118.
		line = _g3055.Copyright_LorriVik_g3096(line, ".shared_from_this()", "", true, false, true);
		line = _g3055.Copyright_LorriVik_g3096(line, "shared_from_this()", _g1070._g1118, true, false, true);

		int position;
		foreach (string type in Copyright_LorriVik_g376)
		{
			int index = -1;
			while ((index = _g3055.Copyright_LorriVik_g3101(line, type, index + 1, true)) > -1)
			{
				if (App._g84)
					return;
				int jj = index + type.Length;
				if (_g3055.Copyright_LorriVik_g3116(line, jj) == '<')
				{
					int start = line.IndexOf('<', jj);
					int end = Copyright_LorriVik_g151.Copyright_LorriVik_g181(line, start);
					if (end > -1)
					{
						string templateEnd = Copyright_LorriVik_g151._g157(line, start, end);
						// At least one character must follow '>', so a wrapper that ends the line
						// is left unchanged.
						if (end < line.Length - 1) 
						{
							if (_g3055.Copyright_LorriVik_g3116(line, end + 1) == '(')
							{
								int i = line.IndexOf('(', end + 1);
								int endParen = Copyright_LorriVik_g151._g159(line, i);
								if (endParen > -1)
								{
									string expr = Copyright_LorriVik_g151._g157(line, i, endParen);
									// The whole span from the name through the closing paren is
									// replaced by the text extracted from inside the parentheses.
									line = _g3055._g3095(line, index, 1 + endParen - index, expr);
								}
							}
							else
							{
								string nextWord = _g2320._g2330(line, end + 1);
								if (nextWord.Length > 0)
								{
									int nextWordIndex = _g3055._g3100(line, nextWord, end + 1, false, true);
									int nextWordEnd = nextWordIndex + nextWord.Length;
									if (nextWordEnd < line.Length - 1 && _g3055.Copyright_LorriVik_g3116(line, nextWordEnd) == '(')
									{
										int i = line.IndexOf('(', nextWordEnd);
										int endParen = Copyright_LorriVik_g151._g159(line, i);
										if (endParen > -1)
										{
											string expr = Copyright_LorriVik_g151._g157(line, i, endParen);
											// Only an initializer that is exactly 'new X(...)'
											// becomes ' = new X(...)'; iArgsEnd must be its last
											// character, so 'new X(a)(b)' is not rewritten.
											if (_g3055._g3078(expr, 0, "new ", false, false, true) && expr[expr.Length - 1] == ')')
											{
												int iArgs = expr.IndexOf('(');
												int iArgsEnd = Copyright_LorriVik_g151._g159(expr, iArgs);
												if (iArgsEnd == expr.Length - 1)
												{
													int startParenGetType = "new ".Length;
													string realType = expr.Substring(startParenGetType, iArgs - startParenGetType);
													string exprArgs = Copyright_LorriVik_g151._g157(expr, iArgs, iArgsEnd);
													line = _g3055._g3095(line, i, endParen - i + 1, " = new " + realType + "(" + exprArgs + ")");
												}
											}
										}
										// The wrapper is collapsed after the initializer edit,
										// which lies further right, so i and endParen were still
										// valid when used.
										line = _g3055._g3095(line, index, 1 + end - index, templateEnd);
									}
									else
									{
										// Inserting '*' shifts the text right by one, so
										// nextWordEnd is bumped to point just past the name again.
										line = line.Insert(nextWordIndex, "*");
										nextWordEnd++;

										// For a list such as 'Name<T> a, b;', each later name gets
										// '*' when followed by ',', ';' or '='. The loop ends at
										// the first name not followed by ','; with template
										// argument T the line becomes 'T *a, *b;'.
										if (nextWordEnd < line.Length && _g3055.Copyright_LorriVik_g3116(line, nextWordEnd) == ',')
										{
											int semicolonIndex, i2;
											string nextWord2;
											do
											{
												if (App._g84)
													return;
												// semicolonIndex holds the position of the next ','.
												semicolonIndex = line.IndexOf(',', nextWordEnd);
												nextWord2 = _g2320._g2329(line.Substring(semicolonIndex + 1).TrimStart(), 0);
												if (nextWord2.Length == 0)
													break;
												nextWordIndex = _g3023._g3032(line, nextWord2, semicolonIndex + 1);
												nextWordEnd = nextWordIndex + nextWord2.Length;
												// A name at the very end of the line has no
												// following character to test, so the walk stops.
												if (nextWordEnd == line.Length)
													break;
												i2 = _g3055.Copyright_LorriVik_g3116(line, nextWordEnd);
												if (i2 == ',' || i2 == ';' || i2 == '=')
													line = line.Insert(nextWordIndex, "*");
												nextWordEnd++;
											} while (i2 == ',');
										}
										// Collapsing the wrapper last keeps every offset used
										// above valid, since all of them lie to its right.
										line = _g3055._g3095(line, index, 1 + end - index, templateEnd);
									}
								}
								else
									line = _g3055._g3095(line, index, 1 + end - index, templateEnd + "*");
							}
						}
					}
				}
			}
		}

		// For names in _g377 the wrapper becomes 'new ' plus the template argument, with the text
		// after '>' kept, so Name<X>(a) becomes new X(a).
		foreach (string type in _g377)
		{
			int index = -1;
			while ((index = _g3055.Copyright_LorriVik_g3101(line, type, index + 1, true)) > -1)
			{
				if (App._g84)
					return;
				int jj = index + type.Length;
				if (_g3055.Copyright_LorriVik_g3116(line, jj) == '<')
				{
					int i = line.IndexOf('<', jj);
					int end = Copyright_LorriVik_g151.Copyright_LorriVik_g181(line, i);
					if (end > -1)
					{
						string templateEnd = Copyright_LorriVik_g151._g157(line, i, end);
						line = _g3055._g3095(line, index, 1 + end - index, "new " + templateEnd);
					}
				}
			}
		}


		// delete C cast operator
		position = -1;
		// Only '(string)' directly before a string literal is removed. position is then moved on
		// by _g3112, and a -1 result ends the loop.
		while ((position = _g3055._g3100(line, "(string)\"", position + 1, false, false)) > -1)
		{
			if (App._g84)
				return;
			line = line.Remove(position, "(string)".Length);
			position = _g3055._g3112(line, position);
			if (position == -1)
				break;
		}



		line = _g3055.Copyright_LorriVik_g3096(line, "* *", "**", true, false, true);
		line = _g3055._g3097(line, "new struct ", "new ", true, true);
		line = _g3055._g3097(line, "new class ", "new ", true, true);

		// Macros in the first two groups stay in the line and only pass
		// NoEquivalentToTheFollowingMacro to _g2622._g2644. __FUNCTION__ is replaced only under
		// App._g38.
		if (line.IndexOf('_') > -1)
		{
			// macros
			// 1.
			if (_g3055.Copyright_LorriVik_g3101(line, "__LINE__", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__FILE__", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__DATE__", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__TIME__", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__TIMESTAMP__", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__STDC__", 0, true) > -1)
				_g2622._g2644(_g344.NoEquivalentToTheFollowingMacro);
			// 2.
			else if (_g3055.Copyright_LorriVik_g3101(line, "__cplusplus", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__AVX__", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__COUNTER__", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__FUNCSIG__", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, "__FUNCDNAME__", 0, true) > -1)
				_g2622._g2644(_g344.NoEquivalentToTheFollowingMacro);
			// 3.
			if (_g3055.Copyright_LorriVik_g3101(line, "__FUNCTION__", 0, true) > -1)
			{
				if (App._g38)
					line = _g3055._g3097(line, "__FUNCTION__", "System.Reflection.MethodBase.GetCurrentMethod().Name", true, true);
				else
					_g2622._g2644(_g344.NoEquivalentToTheFollowingMacro);
			}
		}


		// get rid of 'far'
		line = _g3055.Copyright_LorriVik_g3096(line, _g1070._g1099 + " far ", _g1070._g1099 + " ", true, false, true);
		line = _g3055.Copyright_LorriVik_g3096(line, _g1070._g1099 + " FAR ", _g1070._g1099 + " ", true, false, true);
		line = _g3055.Copyright_LorriVik_g3096(line, _g1070._g1099 + " near ", _g1070._g1099 + " ", true, false, true);
		line = _g3055.Copyright_LorriVik_g3096(line, _g1070._g1099 + " NEAR ", _g1070._g1099 + " ", true, false, true);

		// get rid of 'typename'
		if (_g3023._g3027(line, "typename "))
			line = _g3055.Copyright_LorriVik_g3096(line, "typename ", "", false, false, true);

		// replace '__super'
		if (line.IndexOf('_') > -1)
			line = _g3055._g3097(line, "__super", App._g69, true, true);

		// An S prefix in front of a string literal is dropped, leaving a plain literal.
		line = _g3055._g3097(line, "S\"", "\"", true, true);

		// fix cast
		if (line.IndexOf('(') > -1)
		{
			// After space normalization, a cast to _g1070._g1127 is removed entirely when preceded
			// by '=', '(' or ','. Otherwise only its inner name goes, leaving '()'. A cast at
			// index 0 is kept.
			string newCast = "(" + _g1070._g1127 + ")";
			line = _g3055.Copyright_LorriVik_g3096(line, "( " + _g1070._g1127 + " )", newCast, true, false, true);

			int index = -1;
			while ((index = _g3055._g3100(line, newCast, index + 1, false, true)) > -1)
			{
				if (App._g84)
					return;
				if (index > 0)
				{
					char iBefore = _g3055._g3118(line, index - 1);
					if (iBefore == '=' || iBefore == '(' || iBefore == ',')
						line = line.Remove(index, newCast.Length);
					else
						line = line.Remove(index + 1, newCast.Length - 2);
				}
			}
		}


		// Under App._g28 endl becomes ControlChars.Lf and null becomes Nothing; otherwise endl
		// becomes a "\n" literal.
		if (App._g28)
			line = _g3055._g3097(line, "endl", "ControlChars.Lf", true, true);
		else
			line = _g3055._g3097(line, "endl", "\"\\n\"", true, true);

		if (App._g28)
			line = _g3055._g3097(line, "null", "Nothing", true, true);

		line = _g3055._g3097(line, "nullptr", App._g72, true, true);
		line = _g3055._g3097(line, "__nullptr", App._g72, true, true);

		const string operatorIs = "==";

		// Comparisons with App._g72 on the left are reordered. For example, with App._g72 as N,
		// 'if (N == p)' has position 4, jj 5 and operand end 10, and becomes 'if (p == N)'.
		if (line.Contains(operatorIs))
		{
			position = -1;
			while ((position = _g3055.Copyright_LorriVik_g3101(line, App._g72, position + 1, true)) > -1)
			{
				if (App._g84)
					return;
				int jj = position + App._g72.Length;

				if (jj < line.Length && _g3055._g3078(line, jj, operatorIs, true, true, true))
				{
					int iOp = _g3023._g3032(line, operatorIs, jj);

					// get to the right operand
					string rightOperand = _g3223.Copyright_LorriVik_g3296(line, iOp + 1, Copyright_LorriVik_g3221.None).Trim();
					int rightOperandEnd = _g3023._g3032(line, rightOperand, iOp + 1) + rightOperand.Length;

					// The right side is removed first and the operand is inserted further left at
					// position, so position stays valid.
					line = line.Remove(jj, rightOperandEnd - jj);
					line = line.Insert(position, rightOperand + " " + operatorIs + " ");
				}
			}
		}


		// '(nothrow)' after _g1070._g1099 is dropped in four spacing variants, and then
		// _g3055._g3103 is applied to the line.
		if (line.IndexOf('(') > -1 && _g3055.Copyright_LorriVik_g3101(line, "nothrow", 0, true) > -1)
		{
			line = _g3055._g3097(line, _g1070._g1099 + " ( nothrow )", _g1070._g1099 + " ", true, true);
			line = _g3055._g3097(line, _g1070._g1099 + " (nothrow)", _g1070._g1099 + " ", true, true);
			line = _g3055._g3097(line, _g1070._g1099 + "( nothrow )", _g1070._g1099 + " ", true, true);
			line = _g3055._g3097(line, _g1070._g1099 + "(nothrow)", _g1070._g1099 + " ", true, true);
			_g3055._g3103(ref line);
		}


		// In a '<...>' list after _g1070._g1127, entries equal to _g1070._g1127 are removed. If
		// every entry is one, the whole list is deleted, so '<A, X>' becomes '<A>' and '<X>'
		// disappears. If another entry follows one, as in '<X, A>', the list is left as is.
		if (line.IndexOf('<') > -1)
		{
			position = -1;
			while ((position = _g3055.Copyright_LorriVik_g3101(line, _g1070._g1127, position + 1, true)) > -1)
			{
				if (App._g84)
					return;

				if (Copyright_LorriVik_g151._g170(line, position, _g149.Angle))
				{
					int iEnd = Copyright_LorriVik_g151._g158(line, position, _g149.Angle);
					if (iEnd > -1)
					{
						int endArg = Copyright_LorriVik_g151.Copyright_LorriVik_g181(line, iEnd);
						if (endArg > -1)
						{
							// When the list closes at the last character and the line contains
							// _g1070._g1077 or _g1070._g1115, the whole scan stops.
							if (endArg == line.Length - 1 && (_g3055.Copyright_LorriVik_g3101(line, _g1070._g1077, 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(line, _g1070._g1115, 0, true) > -1))
								break;
							string temp = Copyright_LorriVik_g151._g157(line, iEnd, endArg);
							string temp2 = "";
							bool notFound = false;
							bool firstArgFound = false;
							bool argsNotFound = false;
							string[] args = _g3055._g3099(temp, ',', false);
							for (int i = 0; i < args.Length; i++)
							{
								string arg = args[i].Trim();
								if (arg == _g1070._g1127)
								{
									notFound = true;
									if (i == 0)
									{
										firstArgFound = true;
									}
								}
								else
								{
									if (notFound)
									{
										argsNotFound = true;
										break;
									}
									if (temp2.Length > 0)
										temp2 += ", ";
									temp2 += arg;
								}
							}
							if (! argsNotFound)
							{
								if (firstArgFound)
									line = line.Remove(iEnd, 1 + endArg - iEnd);
								else
									line = _g3055._g3095(line, iEnd + 1, endArg - iEnd - 1, temp2);
							}
						}
					}
				}
			}
		} // line.IndexOf('<') > -1


	}


	/// <summary>
	/// Only the first __declspec on the line is handled. Recognized forms set handled; anything
	/// else is saved to App._g2, cut from the line, and MostDeclSpecModifiersCannotBeConverted is
	/// passed to _g2622._g2644.
	/// </summary>
	private static void ConvertDeclSpec(ref string line, StringBuilder output)
	{
		// __declspec modifiers
		int index = _g3055.Copyright_LorriVik_g3101(line, "__declspec", 0, true);
		if (index > -1 && _g3055.Copyright_LorriVik_g3116(line, index + "__declspec".Length) == '(')
		{
			int start = line.IndexOf('(', index);
			int end = Copyright_LorriVik_g151._g159(line, start);
			if (end > -1)
			{
				if (end + 1 < line.Length && line[end + 1] == ' ')
					line = line.Remove(end + 1, 1);

				bool handled = false;
				// eEnd spans from index through the closing paren. For example,
				// '__declspec(dllimport)' at index 0 has end 20 and eEnd 21.
				int eEnd = 1 + end - index;
				string next = _g2320._g2330(line, start + 1);
				// For explicit 'template class' lines, line takes _g3223._g3268's result and
				// dllimport or dllexport raises a message. The method then returns without the
				// fallback.
				if (line.Substring(0, index).Trim() == "template class")
				{
					line = _g3223._g3268(line);
					if (next == "dllimport")
					{
						_g2622._g2644(_g344.NoNeedToImportTemplateClasses);
					}
					else if (next == "dllexport")
					{
						_g2622._g2644(_g344.NoNeedToExportTemplateClasses);
					}
					return;
				}
				else
				{
					// dllimport is converted only when neither App._g15 nor App._g34 is set, the
					// ';' check passes and the rest of the line passes _g588._g623. A DllImport
					// attribute with a placeholder name is put after the _g3055._g3073 prefix, and
					// _g1070._g1114 is added when the line lacks it.
					if (next == "dllimport" && ! App._g15 && !App._g34)
					{
						if (_g3023.Copyright_LorriVik_g3026(line, ';'))
						{
							string postDecl = line.Remove(index, eEnd);
							if (_g588._g623(postDecl, "", false))
							{
								_g2622._g2644(_g344.EnterDllNameInLoadLibraryCall);
								if (_g3055.Copyright_LorriVik_g3101(line, _g1070._g1114, 0, true) > -1)
								{
									line = _g3055._g3073(line) + "[DllImport(<dll file name>)]" + postDecl.TrimStart();
								}
								else
								{
									line = _g3055._g3073(line) + "[DllImport(<dll file name>)]" + _g1070._g1114 + " " + postDecl.TrimStart();
								}
								handled = true;
							}
						}
					}
					else if (next == "deprecated" && ! App._g15 && !App._g34)
					{
						handled = true;
						string warning;

						// The warning text is taken only from a '(' inside the __declspec
						// parentheses; without one the attribute becomes Obsolete().
						int iArgs = line.IndexOf('(', start + 1);
						if (iArgs > -1 && iArgs < end)
						{
							warning = Copyright_LorriVik_g151._g157(line, iArgs);
						}
						else
						{
							warning = "";
						}
						line = _g3055._g3073(line) + "[Obsolete(" + warning + ")]" + line.Remove(index, eEnd);
					}
					else if (App._g14 && next == "@property" || ! App._g14 && next == "property")
					{
						// read and write attributes
						string propertyName = _g2320._g2327(line.TrimEnd(';', ' ', ']', '['), -1);
						if (propertyName.Length > 0)
						{
							int iArgs = line.IndexOf('(', start + 1);
							string arg_ = _g3023._g3024(Copyright_LorriVik_g151.Copyright_LorriVik_g156(line, iArgs));
							int iget = _g3023._g3032(arg_, "get=");
							int iput = _g3023._g3032(arg_, "put=");
							// A property is recorded in _g400 only when get= or put= appears, and
							// a missing accessor is stored as an empty name. The line then becomes
							// the literal 'ignore'.
							if (iget > -1 || iput > -1)
							{
								string getterName;
								if (iget > -1)
									getterName  = _g2320._g2330(arg_.Substring(iget + "get=".Length), 0);
								else
									getterName = "";
								string setterName;
								if (iput > -1)
									setterName = _g2320._g2330(arg_.Substring(iput + "put=".Length), 0);
								else
									setterName = "";
								_g400.Add(new _g395(getterName, setterName, propertyName));
								handled = true;
								line = "ignore";
							}
						}
					}

					if (!handled)
					{
						// The line is saved here before the modifier is removed from it.
						App._g2 = line;
						line = line.Remove(index, eEnd);
						_g2622._g2644(_g344.MostDeclSpecModifiersCannotBeConverted);
					}
				}
			}
		}
	}


}
