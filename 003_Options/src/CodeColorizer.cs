/*
 * Colors converted source code in a WinForms RichTextBox and keeps a shared set of type names to
 * color. SetupRetainedTypes resets the static retainedTypes set with built-in names for the active
 * target languages. The Find methods then harvest more names from code through
 * AddIdentifierFoundInAssignmentExpression, so setup must come first or its Clear discards what
 * was harvested. ColorizeCode loads the text and makes a line pass that colors comments, keywords
 * from foundNames, preprocessor terms and retained types, then a pass over the whole text that
 * colors string literals. All coloring works by selecting a range in the box and setting
 * SelectionColor, so every offset is a position in the box's text.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

static class CodeColorizer
{
	/// <summary>
	/// Names colored as types by Color_RetainedTypes. It is filled by SetupRetainedTypes and the
	/// harvesting methods and read on every colored line. Being a HashSet it ignores duplicates,
	/// and lookups are case-sensitive under the default string comparer.
	/// </summary>
	private static readonly HashSet<string> retainedTypes = new HashSet<string>();

	/// <summary>
	/// Rebuilds the set from scratch for the current App flags. The globals, Python and Java groups
	/// are independent and can all apply. The C++, Java collection and C# groups form an else-if
	/// chain, so at most one of them is added, and C++ wins when several flags are set.
	/// </summary>
	public static void SetupRetainedTypes()
	{
		// Clearing first means names harvested earlier by the Find methods are lost, so this must
		// run before harvesting, not after.
		retainedTypes.Clear();

		if (App.convertGlobals)
		{
			// Operator setup is triggered here too, so it repeats each time the set is rebuilt
			// with convertGlobals on.
			OperatorSetup.AddOperators();
			retainedTypes.Add("Globals");
		}

		if (App.isPython)
		{
			retainedTypes.Add("bool");
			retainedTypes.Add("float");
			retainedTypes.Add("int");
			retainedTypes.Add("range");
			retainedTypes.Add("str");
			retainedTypes.Add("dict");
			retainedTypes.Add("list");
			retainedTypes.Add("math");
		}

		if (App.isJava)
		{
			retainedTypes.Add("Object");
			retainedTypes.Add("String");
			retainedTypes.Add("Byte");
			retainedTypes.Add("Short");
			retainedTypes.Add("Integer");
			retainedTypes.Add("Long");
			retainedTypes.Add("Double");
			retainedTypes.Add("Float");
			retainedTypes.Add("Boolean");
			retainedTypes.Add("Character");
		}

		if (App.isCPlus)
		{
			retainedTypes.Add("wstring");
			retainedTypes.Add("string");
			retainedTypes.Add("u16string");
			retainedTypes.Add("u32string");
			retainedTypes.Add("vector");
			retainedTypes.Add("scoped_lock");
		}
		else if (App.useJavaCollections)
		{
			retainedTypes.Add("ArrayList");
			retainedTypes.Add("HashMap");
			retainedTypes.Add("TreeMap");
			retainedTypes.Add("LinkedList");
			retainedTypes.Add("Stack");
			retainedTypes.Add("Queue");
			retainedTypes.Add("TreeSet");
			retainedTypes.Add("HashSet");
		}
		else if (App.isCSharp)
		{
			retainedTypes.Add("List");
			retainedTypes.Add("Dictionary");
			retainedTypes.Add("KeyValuePair");
			retainedTypes.Add("FileStream");
			retainedTypes.Add("Encoding");
			retainedTypes.Add("InnerEnum");
			retainedTypes.Add("Obsolete");
			retainedTypes.Add("Serializable");
			retainedTypes.Add("NonSerialized");
			retainedTypes.Add("ArgumentException");
			retainedTypes.Add("BindingFlags");
			retainedTypes.Add("FileMode");
			retainedTypes.Add("FileAccess");
		}
	}

	/// <summary>
	/// Adds the name unconditionally, skipping the convertTypeNames flag, the empty check and the
	/// reserved-word filter that AddIdentifierFoundInAssignmentExpression applies.
	/// </summary>
	public static void AddNameToList(string code, string name)
	{
		retainedTypes.Add(name);
	}

    /// <summary>
    /// Finds each occurrence of App.SelectAllButQuotesOrComment reported by IndexOfWholeWord and
    /// harvests the trimmed text after it. Searching from loc + 1 finds consecutive matches without
    /// looping on the same one.
    /// </summary>
    public static void FindSimpleNames(string code)
    {
		int loc = -1;
		while ((loc = StringHelper.IndexOfWholeWord(code, App.SelectAllButQuotesOrComment, (loc + 1), true)) > -1)
		{
			int start = loc + App.SelectAllButQuotesOrComment.Length;
			// A match at the very end of the code leaves nothing after it to read, so it is
			// skipped.
			if (start < code.Length)
			{
				string remaining = TextHelper.TrimmedFrom(code, start);
				if (remaining.Length > 0)
				{
					AddIdentifierFoundInAssignmentExpression(remaining);
				}
			}
		}
	}

	/// <summary>
	/// Visits every '(' including nested ones, because the search resumes one character after each
	/// match rather than after the closing parenthesis. For each pair that FindEnclosedParentheses
	/// resolves, the content is split around any cast, and the value part is harvested as a
	/// possible type name.
	/// </summary>
	public static void FindIdentifiersFollowingLeftParentheses(string code)
	{
		int loc = -1;
		while ((loc = StringHelper.IndexOf(code, '(', (loc + 1))) > -1)
		{
			int parenthesesEnd;
			string lineContent, template;
			// code is passed by ref, so this call may replace the local string the loop keeps
			// searching; the caller's variable is unaffected.
			if (BracketHelper.FindEnclosedParentheses(ref code, loc, out parenthesesEnd, out lineContent, out template))
			{
				string value, name, cast;
				ConverterHelper.RemoveBeforeAfterCasting(lineContent, out value, out name, out cast);

				AddIdentifierFoundInAssignmentExpression(value);
			}
		}
	}

	/// <summary>
	/// Handles bracketed argument lists. For each '&lt;' whose end PointyBracketHelper finds, the
	/// text between is split on commas and each trimmed piece is harvested. Inner text "Key, Value"
	/// passes Key and Value on separately. Nested brackets are reached too, because the scan
	/// resumes right after each '&lt;'.
	/// </summary>
	public static void FindIdentifiersThatMightBeEnclosedInPointyBrackets(string code)
	{
		int loc = -1;
		while ((loc = StringHelper.IndexOf(code, '<', (loc + 1))) > -1)
		{
			int pointyBracketsEnd = PointyBracketHelper.FindPointyBracketsEnd(code, loc);
			// A '<' for which no end is found yields -1 and is skipped.
			if (pointyBracketsEnd > -1)
			{
				string value = PointyBracketHelper.SubstringBetween(code, loc, pointyBracketsEnd);
				if (value.Length > 0)
				{
					foreach (string valueList in StringHelper.Split(value, ',', false))
					{
						string singleValue = TextHelper.TrimmedFrom(valueList, 0);
						if (singleValue.Length > 0)
						{
							AddIdentifierFoundInAssignmentExpression(singleValue);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Records the last or only name from an expression as a type to color, but only while
	/// type-name conversion is on. Empty results, names already in the set and reserved identifiers
	/// are rejected, so reserved words never end up colored as types.
	/// </summary>
	public static void AddIdentifierFoundInAssignmentExpression(string code)
	{
		if (!App.convertTypeNames)
		{
			return;
		}

		if (code.Length > 0)
		{
			string identifier = ConverterHelper.GetLastOrOnlyName(code);
			if (identifier.Length > 0 && !retainedTypes.Contains(identifier) && !ReservedWords.IsReservedIdentifier(identifier))
			{
				retainedTypes.Add(identifier);
			}
		}
	}

	public static void ColorizeCode(RichTextBox myRichTextBox, string RichTextBoxText, HashSet<string> foundNames, List<string> enumTypes, string commentMarker, Language language)
	{
		// Hiding the box during the many Select and SelectionColor calls avoids repainting after
		// each one. The finally block shows it again even if coloring throws.
		myRichTextBox.Visible = false;
		myRichTextBox.Clear();
		myRichTextBox.Text = RichTextBoxText;
		// Reading Text back makes later offsets come from the control's own copy, whose line
		// breaks can differ from the text passed in, so Select positions stay aligned.
		RichTextBoxText = myRichTextBox.Text;

		Color color_SpecialKeyword = TorbeLio.GetSnippetItemColor(SnippetColorItem.KeywordItems);
		Color color_Type = TorbeLio.GetSnippetItemColor(SnippetColorItem.TypeItems);
		Color color_Comment = TorbeLio.GetSnippetItemColor(SnippetColorItem.CommentItems);
		Color color_String = TorbeLio.GetSnippetItemColor(SnippetColorItem.StringLiteralItems);

		// Python always uses '#' for line comments, whatever marker the caller passed.
		if (language == Language.PythonCode)
		{
			commentMarker = "#";
		}

		try
		{
			if (language != Language.VBCode) // protect \" within "" in C#code, etc. - replace with a char that won't cause any problems when concatenated
			{
				// Each escaped backslash-quote pair becomes two tildes of the same length, so
				// every offset in the line pass stays valid. Only pairs that IsEscaped reports are
				// replaced, and they are restored before the string pass.
				int loc = -1;
				while ((loc = StringSearch.IndexOf(RichTextBoxText, "\\\"", (loc + 1))) > -1)
				{
					if (StringHelper.IsEscaped(RichTextBoxText, (loc + 1)))
					{
						RichTextBoxText = StringHelper.Replace(RichTextBoxText, loc, 2, "~~");
					}
				}
			}

			bool multiLineCommentBlockStarted = false;
			int newLineIndex = -1;
			do
			{
				int nextNewLineIndex = RichTextBoxText.IndexOf('\n', newLineIndex + 1);

				string lineText;
				// The last line has no trailing newline, so it runs to the end of the text.
				if (nextNewLineIndex == -1)
				{
					lineText = RichTextBoxText.Substring(newLineIndex + 1);
				}
				else
				{
					lineText = RichTextBoxText.Substring(newLineIndex + 1, nextNewLineIndex - (newLineIndex + 1));
				}

				// Empty lines get no coloring but still advance newLineIndex below.
				if (lineText.Length > 0)
				{
					int commentElement1 = -1;
					bool lineStartsWithComment = false;
					switch (language)
					{
						case Language.VBCode:
							break;
						case Language.PythonCode:
							break;
						default:
							if (!multiLineCommentBlockStarted && !App.convertVB)
							{
								commentElement1 = StringHelper.IndexOf(lineText, "/*", 0, false, true);
								multiLineCommentBlockStarted = commentElement1 > -1 && !(commentElement1 - 1 > -1 && lineText[commentElement1 - 1] == '/');
								if (multiLineCommentBlockStarted)
								{
									// lineStartsWithComment marks a line that begins with the
									// block opener; such a line is colored from column 0 like a
									// line comment instead of from the opener's offset.
									lineStartsWithComment = StringHelper.StartLengthEquals(lineText, 0, "/*", true, true, true);
								}
							}
							break;
					}
					bool commentElement3 = !lineStartsWithComment && StringHelper.StartLengthEquals(lineText, 0, commentMarker, true, true, true);
					if (multiLineCommentBlockStarted || commentElement3)
					{
						int commentElement4;
						if (multiLineCommentBlockStarted)
						{
							if (!lineStartsWithComment)
							{
								Color_FoundNames(foundNames, myRichTextBox, lineText, newLineIndex, enumTypes, language, color_SpecialKeyword);
								if (App.convertTypeNames)
								{
									Color_RetainedTypes(foundNames, myRichTextBox, lineText, newLineIndex, language, color_Type);
								}
							}

							commentElement4 = StringSearch.IndexOf(lineText, "*/");
							if (commentElement4 > -1 && (commentElement4 + 2 < lineText.Length) && StringHelper.StartLengthEquals(lineText, (commentElement4 + 2), "/*", true, true, true))
							{
								commentElement4 = StringSearch.IndexOf(lineText, "*/", (commentElement4 + 2));
							}
						}
						else
						{
							commentElement4 = -1;
						}

						if (commentElement3 || lineStartsWithComment)
						{
							// Format the entire line
							if (commentElement4 == -1)
							{
								myRichTextBox.Select((newLineIndex + 1), lineText.Length);
							}
							else
							{
								myRichTextBox.Select((newLineIndex + 1), ((commentElement4 + "*/".Length)));
							}
						}
						else if (multiLineCommentBlockStarted)
						{
							if (commentElement4 == -1)
							{
								myRichTextBox.Select(((newLineIndex + 1) + commentElement1), (lineText.Length - commentElement1));
							}
							else
							{
								myRichTextBox.Select(((newLineIndex + 1) + commentElement1), (((commentElement4 + "*/".Length) - commentElement1)));
							}
						}

						myRichTextBox.SelectionColor = color_Comment;
						if (multiLineCommentBlockStarted && commentElement4 > -1)
						{
							multiLineCommentBlockStarted = false;
						}

					}
					else
					{
						// Ordinary line: keywords are colored before any trailing comment, so the
						// comment color wins over keywords inside it.
						Color_FoundNames(foundNames, myRichTextBox, lineText, newLineIndex, enumTypes, language, color_SpecialKeyword);

						// commentStart is relative to the line and is shifted by newLineIndex + 1
						// into box offsets.
						int commentStart = StringHelper.IndexOf(lineText, commentMarker, 0, true, true);
						if (commentStart > -1)
						{
							myRichTextBox.Select((commentStart + (newLineIndex + 1)), (lineText.Length - commentStart));
							myRichTextBox.SelectionColor = color_Comment;
						}

						if (App.convertTypeNames)
						{
							Color_RetainedTypes(foundNames, myRichTextBox, lineText, newLineIndex, language, color_Type);
						}
					}
				}

				// The loop stops after the last line, or once a line start lies beyond offset
				// 100000. Text past that point gets no comment, keyword or type coloring, though
				// the string pass below still covers it.
				newLineIndex = nextNewLineIndex;

			} while (newLineIndex <= 100000 && newLineIndex > -1);

			// Restores the real characters so the string pass can treat a backslash-quote as an
			// escape; lengths match, so offsets are unchanged.
			if (language != Language.VBCode)
			{
				RichTextBoxText = RichTextBoxText.Replace("~~", "\\\"");
			}

			int quoteIndex = -1;
			// The loop runs while a quote is found, including a quote at the very start of the
			// text.
			while ((quoteIndex = RichTextBoxText.IndexOf('"', (quoteIndex + 1))) > -1)
			{
				// A quote right after a single quote or a backslash is taken as a character
				// literal or an escape, not a string opener. VB is exempt, and a quote at index 0
				// has no predecessor.
				if (language == Language.VBCode || quoteIndex == 0 || ((RichTextBoxText[quoteIndex - 1] != '\'') && (RichTextBoxText[quoteIndex - 1] != '\\')))
				{
					myRichTextBox.Select(quoteIndex, 1);
					// Quotes inside comments already carry the comment color from the line pass
					// and are left alone.
					if (myRichTextBox.SelectionColor != color_Comment)
					{
						bool csVerbatimString = false, csMultiLineString = false, cxxRawString = false, javaTextBlock = false, pythonTripleQuotedString = false;
						string csTripleQuotes = "", cxxCustomDelimiter = "";
						if (language == Language.JavaCode)
						{
							// A Java text block opens with three quotes in a row; its end is
							// searched for from the third one.
							javaTextBlock = ((quoteIndex == 0) || (RichTextBoxText[quoteIndex - 1] != '\\')) && ((quoteIndex + 2 < RichTextBoxText.Length) && (RichTextBoxText[quoteIndex + 1] == '"') && (RichTextBoxText[quoteIndex + 2] == '"'));
						}
						else if (language == Language.PythonCode)
						{
							pythonTripleQuotedString = ((quoteIndex == 0) || (RichTextBoxText[quoteIndex - 1] != '\\')) && ((quoteIndex + 2 < RichTextBoxText.Length) && (RichTextBoxText[quoteIndex + 1] == '"') && (RichTextBoxText[quoteIndex + 2] == '"'));
						}
						else if (language == Language.CSharpCode)
						{
							// '@' before the quote marks a C# verbatim string. Otherwise a run of
							// three or more quotes opens a raw string literal, which must close
							// with a run of the same length. For an opening run of four quotes the
							// count goes 3 then 4 and stops at the first non-quote, so
							// csTripleQuotes holds four quotes.
							csVerbatimString = (quoteIndex > 0) && (RichTextBoxText[quoteIndex - 1] == '@');
							if (!csVerbatimString)
							{
								csMultiLineString = ((quoteIndex == 0) || (RichTextBoxText[quoteIndex - 1] != '\\')) && ((quoteIndex + 2 < RichTextBoxText.Length) && (RichTextBoxText[quoteIndex + 1] == '"') && (RichTextBoxText[quoteIndex + 2] == '"'));
								if (csMultiLineString)
								{
									int csHoldQuoteIndex = 3;
									for (int cnt = quoteIndex + 3; cnt < RichTextBoxText.Length; cnt++)
									{
										if (RichTextBoxText[cnt] != '"')
										{
											break; // for cnt
										}
										csHoldQuoteIndex++;
									}
									csTripleQuotes = StringHelper.StringOf(csHoldQuoteIndex, "\"");
								}
							}
						}
						else if (language == Language.CPlusCode)
						{
							// A C++ raw string closes at a quote preceded by ')' plus its
							// delimiter. For R"xy(abc)xy" the text between the quote and '(' is
							// xy, so cxxCustomDelimiter is ")xy"; with no delimiter it is just
							// ")".
							if (quoteIndex > 0 && RichTextBoxText[quoteIndex - 1] == 'R')
							{
								int holdFirstParen = RichTextBoxText.IndexOf('(', quoteIndex + 1);
								if (holdFirstParen > -1)
								{
									cxxRawString = true;
									if (holdFirstParen > quoteIndex + 1)
									{
										cxxCustomDelimiter = ")" + RichTextBoxText.Substring(quoteIndex + 1, holdFirstParen - quoteIndex - 1);
									}
									else
									{
										cxxCustomDelimiter = ")";
									}
								}
							}
						}

						int closeQuoteIndex = -1;
						int searchIndex = quoteIndex;
						// The closing search starts after the last quote of the opening run, so
						// the opener itself is never taken as the closer.
						if (csMultiLineString)
						{
							searchIndex = quoteIndex + (csTripleQuotes.Length - 1);
						}
						else if (javaTextBlock || pythonTripleQuotedString)
						{
							searchIndex = quoteIndex + 2;
						}
						// Each branch either accepts searchIndex as the closing quote and breaks,
						// or moves on to the next quote. When no quote remains, searchIndex is -1
						// and nothing is colored for this opener.
						while (true)
						{
							searchIndex = RichTextBoxText.IndexOf('"', (searchIndex + 1));
							if (searchIndex == -1)
							{
								break;
							}
							if (csMultiLineString)
							{
								if (StringHelper.StartLengthEquals(RichTextBoxText, searchIndex, csTripleQuotes, false, false, true))
								{
									closeQuoteIndex = searchIndex;
									break;
								}
							}
							else if (javaTextBlock || pythonTripleQuotedString)
							{
								// Text blocks and triple-quoted strings close only on three quotes
								// not followed by a fourth, so in a run of four the last three
								// close the string; an escaped quote does not close it.
								if (searchIndex + 2 >= RichTextBoxText.Length)
								{
									continue;
								}
								if (RichTextBoxText[searchIndex + 1] != '"')
								{
									continue;
								}
								if (RichTextBoxText[searchIndex + 2] != '"')
								{
									continue;
								}
								if ((searchIndex + 3) == RichTextBoxText.Length)
								{
									closeQuoteIndex = searchIndex;
									break;
								}
								if (RichTextBoxText[searchIndex + 3] == '"')
								{
									continue;
								}
								if (RichTextBoxText[searchIndex - 1] == '\\')
								{
									if (ConverterHelper.IsEscapedCharacter(RichTextBoxText, searchIndex))
									{
										continue;
									}
								}
								closeQuoteIndex = searchIndex;
								break;
							}
							else if (csVerbatimString || language == Language.VBCode)
							{
								// In verbatim and VB strings a doubled quote stands for one quote
								// character, so both are stepped over and the search continues.
								if ((searchIndex + 1 < RichTextBoxText.Length) && (RichTextBoxText[searchIndex + 1] == '"'))
								{
									searchIndex++;
								}
								else
								{
									closeQuoteIndex = searchIndex;
									break;
								}
							}
							else if (cxxRawString)
							{
								// The raw string closes only where its delimiter ends right before
								// this quote.
								if (StringHelper.EndLengthEquals(RichTextBoxText, searchIndex - 1, cxxCustomDelimiter, false, true, true))
								{
									closeQuoteIndex = searchIndex;
									break;
								}
							}
							else if (!StringHelper.IsEscaped(RichTextBoxText, searchIndex))
							{
								break;
							}
						}
						// The result is always read from searchIndex, so the assignments inside
						// the loop matter only together with their break; when the search runs out
						// this is -1.
						closeQuoteIndex = searchIndex;

						// For a C# raw string opening at 10 with three quotes whose closing run
						// starts at 20, the selection length is 1 + (20 + 3 - 1) - 10 = 13,
						// covering 10 through 22.
						if (closeQuoteIndex > quoteIndex)
						{
							if (csMultiLineString)
							{
								myRichTextBox.Select(quoteIndex, ((1 + (closeQuoteIndex + csTripleQuotes.Length - 1)) - quoteIndex));
							}
							else if (javaTextBlock || pythonTripleQuotedString)
							{
								myRichTextBox.Select(quoteIndex, ((1 + (closeQuoteIndex + 2)) - quoteIndex));
							}
							else
							{
								myRichTextBox.Select(quoteIndex, ((1 + closeQuoteIndex) - quoteIndex));
							}
							myRichTextBox.SelectionColor = color_String;
							// quoteIndex moves to the last quote of the closing run, so the outer
							// search resumes after the literal and never treats its closing quote
							// as a new opener.
							if (csMultiLineString)
							{
								quoteIndex = closeQuoteIndex + (csTripleQuotes.Length - 1);
							}
							else if (javaTextBlock || pythonTripleQuotedString)
							{
								quoteIndex = closeQuoteIndex + 2;
							}
							else
							{
								quoteIndex = closeQuoteIndex;
							}
						}
					}
				}
			}

			// Clearing the selection leaves the caret at the start with nothing highlighted.
			myRichTextBox.Select(0, 0);

		}
		finally
		{
			myRichTextBox.Visible = true;
		}
	}

	/// <summary>
	/// Tries every retained type against the line; each call returns at once when the name does not
	/// occur at all.
	/// </summary>
	private static void Color_RetainedTypes(HashSet<string> foundNames, RichTextBox myRichTextBox, string lineText, int newLineIndex, Language language, Color color_Type)
	{
		foreach (string typeName in retainedTypes)
		{
			Color_RetainedType(myRichTextBox, lineText, typeName, newLineIndex, language, color_Type);
		}
	}

	/// <summary>
	/// Colors each occurrence of one retained name on a line, except where the context is not a
	/// type use. Those are after "-&gt;" when App.formatPreprocessorNames is set, inside VB [ ]
	/// escapes, and where a name followed by '(' looks like a constructor or destructor
	/// declaration. The color parameter receives the type color from Color_RetainedTypes.
	/// </summary>
	private static void Color_RetainedType(RichTextBox myRichTextBox, string lineText, string foundName, int newLineIndex, Language language, Color color_SpecialKeyword)
	{
		if (lineText.IndexOf(foundName) == -1) //check existence of at least one occurrence prior to executing color loop
		{
			return;
		}

		// This loop colors each occurrence of the retained name
		int special_ColorIndex = 0;
		while ((special_ColorIndex = StringHelper.IndexOf(lineText, foundName, special_ColorIndex, false, true)) > -1)
		{
			if (App.cancelConversion)
			{
				return;
			}

			int specialTemp;
			// special_ColorIndex - 2 > 0 requires the match to start at index 3 or later before
			// the two preceding characters are compared.
			if (App.formatPreprocessorNames && special_ColorIndex - 2 > 0 && lineText.Substring(special_ColorIndex - 2, 2) == "->")
			{
				special_ColorIndex = special_ColorIndex + foundName.Length;
				continue; // skip this - otherwise the first word after the "->" will be colored incorrectly
			}
			else if (language == Language.VBCode && special_ColorIndex > 0 && lineText[special_ColorIndex - 1] == '[')
			{
				special_ColorIndex = special_ColorIndex + foundName.Length;
				continue;
			}
			else if (language != Language.VBCode && StringHelper.NextNonSpaceCharacter(lineText, (specialTemp = (special_ColorIndex + foundName.Length))) == '(')
			{
				if (special_ColorIndex == 0)
				{
					special_ColorIndex = special_ColorIndex + foundName.Length;
					continue;
				}
				string preFunction = lineText.Substring(0, special_ColorIndex).Trim();
				if (StringSearch.EndsWith(preFunction, '~'))
				{
					special_ColorIndex = special_ColorIndex + foundName.Length;
					continue;
				}
				// This checks the App.isCPlus flag rather than the language argument.
				if (App.isCPlus)
				{
					if (preFunction.Length == 0)
					{
						special_ColorIndex = special_ColorIndex + foundName.Length;
						continue;
					}
					else if (StringSearch.EndsWith(preFunction, ':') && !StringSearch.Contains(preFunction, "::"))
					{
						special_ColorIndex = special_ColorIndex + foundName.Length;
						continue;
					}
				}
				else
				{
					if (preFunction == "public" || preFunction == "private" || preFunction == "protected" || language == Language.CSharpCode && (preFunction == "internal" || preFunction == "protected internal"))
					{
						special_ColorIndex = special_ColorIndex + foundName.Length;
						continue;
					}
				}
			}

			// Line offsets shift by newLineIndex + 1 into box positions, and the index always
			// advances past the name so the loop ends.
			myRichTextBox.Select(special_ColorIndex + newLineIndex + 1, foundName.Length);
			myRichTextBox.SelectionColor = color_SpecialKeyword;
			special_ColorIndex = special_ColorIndex + foundName.Length;
		}
	}

	/// <summary>
	/// Colors keywords on one line with the color passed in, which ColorizeCode supplies as its
	/// keyword color. That covers every name in foundNames, then multi-word and contextual keywords
	/// for VB, C# and C++, then directives from enumTypes. Several contextual words, such as group
	/// or into, are colored only on lines that also contain the query words checked below.
	/// </summary>
	private static void Color_FoundNames(HashSet<string> foundNames, RichTextBox RichTextBox1, string lineText, int newLineIndex, List<string> enumTypes, Language language, Color color_Type)
	{
		foreach (string foundName in foundNames)
		{
			Format_PreprocessorNames(RichTextBox1, lineText, foundName, newLineIndex, language, color_Type);
		}

		// Visual Basic keywords that span more than one word
		if (language == Language.VBCode)
		{
			Format_PreprocessorNames(RichTextBox1, lineText, "Async Function", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "Async Sub", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "Iterator Function", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "Iterator Property", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "Custom Event", newLineIndex, language, color_Type);
			if (App.convertVB)
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "ReDim Preserve", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "Do Until", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "Loop Until", newLineIndex, language, color_Type);
			}

			// Key is colored only with a "Key ." member, a "New With" initializer, or a line
			// starting with "Key ".
			if (lineText.Contains("Key .") || lineText.Contains("New With") || StringHelper.StartLengthEquals(lineText, 0, "Key ", true, false, true))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "Key", newLineIndex, language, color_Type);
			}

			// Whole-line options are matched exactly, so extra spaces or a trailing comment
			// prevent the match.
			if (lineText == "Option Strict Off")
			{
				Format_PreprocessorNames(RichTextBox1, lineText, lineText, newLineIndex, language, color_Type);
			}

			if (lineText.Contains("In "))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "From", newLineIndex, language, color_Type);
			}
			Format_PreprocessorNames(RichTextBox1, lineText, "Where", newLineIndex, language, color_Type);

			if (lineText.Contains("Order By"))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "Order By", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "Ascending", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "Descending", newLineIndex, language, color_Type);
			}

			// Join lines get the full set of query words; otherwise the Group By and Into Group
			// forms get only Group, By and Into.
			if (lineText.Contains("Join ") && lineText.Contains("On "))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "Join", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "Group", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "By", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "Into", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "Equals", newLineIndex, language, color_Type);
			}
			else if ((lineText.Contains("Group ") && lineText.Contains("By ")) || (lineText.Contains("Into ") && lineText.Contains(" = Group")) || lineText.Contains("Into Group"))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "Group", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "By", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "Into", newLineIndex, language, color_Type);
			}

			if (lineText == "Option Infer On")
			{
				Format_PreprocessorNames(RichTextBox1, lineText, lineText, newLineIndex, language, color_Type);
			}

			if (lineText.Contains("From {"))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "From", newLineIndex, language, color_Type);
			}
		}

		// catch other specialized language preprocessors
		if (language == Language.CSharpCode)
		{
			if (App.convertCS)
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "record class", newLineIndex, language, color_Type);
			}

			// async is colored only on lines that start with an access modifier.
			if (StringHelper.StartLengthEquals(lineText, 0, "public", true, false, true) || StringHelper.StartLengthEquals(lineText, 0, "private", true, false, true) || StringHelper.StartLengthEquals(lineText, 0, "internal", true, false, true) || StringHelper.StartLengthEquals(lineText, 0, "protected", true, false, true))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "async", newLineIndex, language, color_Type);
			}

			Format_PreprocessorNames(RichTextBox1, lineText, "yield break", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "yield return", newLineIndex, language, color_Type);

			if (lineText.Contains(" in"))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "from", newLineIndex, language, color_Type);
			}
			Format_PreprocessorNames(RichTextBox1, lineText, "where", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "select", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "let", newLineIndex, language, color_Type);

			if (lineText.Contains("orderby"))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "orderby", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "ascending", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "descending", newLineIndex, language, color_Type);
			}

			if (lineText.Contains("join ") && lineText.Contains("on "))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "join", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "on", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "group", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "by", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "into", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "equals", newLineIndex, language, color_Type);
			}
			else if (lineText.Contains("group ") && lineText.Contains("by "))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "group", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "by", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "into", newLineIndex, language, color_Type);
			}
			else if (lineText.Contains("select "))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "into", newLineIndex, language, color_Type);
			}

			if (StringHelper.StartLengthEquals(lineText, 0, "catch", true, false, true))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "when", newLineIndex, language, color_Type);
			}

			Format_PreprocessorNames(RichTextBox1, lineText, "private get", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "public get", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "internal get", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "protected get", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "private set", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "public set", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "internal set", newLineIndex, language, color_Type);
			Format_PreprocessorNames(RichTextBox1, lineText, "protected set", newLineIndex, language, color_Type);

			// A bare get or set is colored only when it stands alone on the line; accessors with
			// modifiers are handled just above.
			if (lineText.Trim() == "get")
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "get", newLineIndex, language, color_Type);
			}
			else if (lineText.Trim() == "set")
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "set", newLineIndex, language, color_Type);
			}
			else if (lineText.Contains("partial "))
			{
				// partial counts only with class, struct or interface on the same line.
				if (lineText.Contains("class ") || lineText.Contains("struct ") || lineText.Contains("interface "))
				{
					Format_PreprocessorNames(RichTextBox1, lineText, "partial", newLineIndex, language, color_Type);
				}
			}
		}

		if (language == Language.CPlusCode)
		{
			if (StringHelper.StartLengthEquals(lineText, 0, "import ", true, false, true))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "import", newLineIndex, language, color_Type);
				// For "import <vector>;" of length 16, includeIndex is 6 and includeLength is 16 -
				// 1 - 6 = 9, so " <vector>" gets the module color and the final character is left
				// out.
				int includeIndex = StringSearch.IndexOf(lineText, "import") + ("import").Length;
				int includeLength = lineText.Length - ";".Length - includeIndex;
				RichTextBox1.Select(includeIndex + newLineIndex + 1, includeLength);
				RichTextBox1.SelectionColor = TorbeLio.GetSnippetItemColor(SnippetColorItem.IncludeFilesOrModuleNames);
			}
			else if (StringHelper.StartLengthEquals(lineText, 0, "export ", true, false, true))
			{
				Format_PreprocessorNames(RichTextBox1, lineText, "export", newLineIndex, language, color_Type);
				Format_PreprocessorNames(RichTextBox1, lineText, "module", newLineIndex, language, color_Type);
				if (StringHelper.StartLengthEquals(lineText, 0, "export module ", true, false, true))
				{
					// Same arithmetic for a module declaration: the name after "export module " up
					// to the final character gets the module color.
					int includeIndex = StringSearch.IndexOf(lineText, "export module ") + ("export module ").Length;
					int includeLength = lineText.Length - ";".Length - includeIndex;
					RichTextBox1.Select(includeIndex + newLineIndex + 1, includeLength);
					RichTextBox1.SelectionColor = TorbeLio.GetSnippetItemColor(SnippetColorItem.IncludeFilesOrModuleNames);
				}
			}
		}

		// Directive coloring applies only to lines starting with '#', and a null enumTypes
		// disables it. Only the first entry the line starts with is applied before the loop
		// breaks, so entry order decides between overlapping entries.
		if (enumTypes != null && StringHelper.StartLengthEquals(lineText, 0, '#', true))
		{
			foreach (string preProcessor in enumTypes)
			{
				if (StringHelper.StartLengthEquals(lineText, 0, preProcessor, true, false, true))
				{
					int preprocessorStart = StringSearch.IndexOf(lineText, preProcessor);
					RichTextBox1.Select(preprocessorStart + newLineIndex + 1, preProcessor.Length);
					RichTextBox1.SelectionColor = TorbeLio.GetSnippetItemColor(SnippetColorItem.PreprocessorTermItems);
					if (App.formatPreprocessorNames && language != Language.VBCode)
					{
						// Inside #if and #elif, each "defined(" gets the directive color on the
						// word defined only.
						if (preProcessor == "#if" || preProcessor == "#elif")
						{
							int defined = -1;
							while ((defined = StringHelper.IndexOfWholeWord(lineText, "defined(", (defined + 1), true)) > -1)
							{
								RichTextBox1.Select(defined + newLineIndex + 1, ("defined").Length);
								RichTextBox1.SelectionColor = TorbeLio.GetSnippetItemColor(SnippetColorItem.PreprocessorTermItems);
							}
						}
						else if (preProcessor == "#include")
						{
							// Everything after #include to the end of the line gets the
							// include-file color.
							int includeIndex = preprocessorStart + ("#include").Length;
							int includeLength = lineText.Length - includeIndex;
							RichTextBox1.Select(includeIndex + newLineIndex + 1, includeLength);
							RichTextBox1.SelectionColor = TorbeLio.GetSnippetItemColor(SnippetColorItem.IncludeFilesOrModuleNames);
						}
					}

					// For VB, the first "Then" on the line, found case-insensitively, also gets
					// the directive color.
					if (language == Language.VBCode && StringSearch.Contains(lineText, " Then"))
					{
						int thenIndex = StringSearch.IndexOfIgnoreCase(lineText, "Then");
						RichTextBox1.Select(thenIndex + newLineIndex + 1, ("Then").Length);
						RichTextBox1.SelectionColor = TorbeLio.GetSnippetItemColor(SnippetColorItem.PreprocessorTermItems);
					}

					break; // foreach
				}
			}
		}
	}

	/// <summary>
	/// Colors each occurrence of specialName that IndexOfWholeWord finds on a line; it can be a
	/// phrase such as "yield return". A quick IndexOf check skips the loop when the text is absent,
	/// and App.cancelConversion aborts mid-line. VB names inside [ ] escapes are skipped. The index
	/// advances by the name length after every match, skipped or not, so the loop always ends.
	/// </summary>
	private static void Format_PreprocessorNames(RichTextBox RichTextBox1, string lineText, string specialName, int newLineIndex, Language language, Color colorPreProcessor)
	{
		if (lineText.IndexOf(specialName) == -1) //check existence of at least one occurrence prior to executing color loop
		{
			return;
		}

		int special_ColorIndex = 0;
		while ((special_ColorIndex = StringHelper.IndexOfWholeWord(lineText, specialName, special_ColorIndex, true)) > -1)
		{
			if (App.cancelConversion)
			{
				return;
			}

			if (language != Language.VBCode || special_ColorIndex <= 0 || lineText[special_ColorIndex - 1] != '[') // skip bracket-escaped Visual Basic identifiers
			{
				RichTextBox1.Select(special_ColorIndex + newLineIndex + 1, specialName.Length);
				RichTextBox1.SelectionColor = colorPreProcessor;
			}
			special_ColorIndex = special_ColorIndex + specialName.Length;
		}
	}
}
