/*
 * Rewrites a single C++ source line, passed by reference, toward the target language's syntax.
 * ConvertOperatorsAndPointers runs a fixed sequence of text passes: spacing around comparisons,
 * smart-pointer templates and factories, casts, qualifiers, predefined macros, null forms,
 * "(void)" lists and Keywords.Void template arguments. ConvertDeclSpec handles the first
 * "__declspec(...)" on the line. It turns dllimport into a DllImport attribute, deprecated into
 * Obsolete, and property into a queued PendingProperties entry; anything else is stripped. Both
 * methods report what they cannot convert through NoteCollector.
 */
using System;
using System.Text;

public static partial class Macros
{
	/// <summary>
	/// Rewrites one line in place; returns early whenever App.WantsToStop is set, leaving the line partly
	/// rewritten. Passes run in a fixed order, so a later pass sees the output of earlier ones.
	/// </summary>
	private static void ConvertOperatorsAndPointers(ref string line, ref string extra)
	{
		// Every replacement in this block contains '=', so lines without it skip the whole block.
		if (line.IndexOf('=') > -1)
		{
			// Order matters within each triple: the first replacement can leave a double space,
			// which the second collapses. For example "a ==true" becomes "a  == true" and then "a
			// == true".
			line = StringUtils.Replace(line, "==true", " == true", true, true, true);
			line = StringUtils.Replace(line, "  == true", " == true", true, true, true);
			line = StringUtils.Replace(line, " ==true", " == true", true, true, true);
			line = StringUtils.Replace(line, "!=true", " != true", true, true, true);
			line = StringUtils.Replace(line, "  != true", " != true", true, true, true);
			line = StringUtils.Replace(line, " !=true", " != true", true, true, true);

			line = StringUtils.Replace(line, "==false", " == false", true, true, true);
			line = StringUtils.Replace(line, "  == false", " == false", true, true, true);
			line = StringUtils.Replace(line, " ==false", " == false", true, true, true);
			line = StringUtils.Replace(line, "!=false", " != false", true, true, true);
			line = StringUtils.Replace(line, "  != false", " != false", true, true, true);
			line = StringUtils.Replace(line, " !=false", " != false", true, true, true);

			line = StringUtils.Replace(line, "==nullptr", " == nullptr", true, true, true);
			line = StringUtils.Replace(line, "  == nullptr", " == nullptr", true, true, true);
			line = StringUtils.Replace(line, " ==nullptr", " == nullptr", true, true, true);
			line = StringUtils.Replace(line, "!=nullptr", " != nullptr", true, true, true);
			line = StringUtils.Replace(line, "  != nullptr", " != nullptr", true, true, true);
			line = StringUtils.Replace(line, " !=nullptr", " != nullptr", true, true, true);

			// Only forms missing a space on one or both sides are listed; "size() == 0" is already
			// in the target spacing.
			line = StringUtils.Replace(line, "size()==0", "size() == 0", true, true, true);
			line = StringUtils.Replace(line, "size() ==0", "size() == 0", true, true, true);
			line = StringUtils.Replace(line, "size()== 0", "size() == 0", true, true, true);
			line = StringUtils.Replace(line, "size()!=0", "size() != 0", true, true, true);
			line = StringUtils.Replace(line, "size() !=0", "size() != 0", true, true, true);
			line = StringUtils.Replace(line, "size()!= 0", "size() != 0", true, true, true);
		}

		// Both the search strings and the replacements contain '>', so lines without it cannot
		// match.
		if (line.IndexOf('>') > -1)
		{
			line = StringUtils.Replace(line, "size()>0", "size() > 0", true, true, true);
			line = StringUtils.Replace(line, "size() >0", "size() > 0", true, true, true);
			line = StringUtils.Replace(line, "size()> 0", "size() > 0", true, true, true);
		}

		// The dotted form is removed first, so "p.shared_from_this()" becomes "p" rather than "p."
		// followed by Keywords.This.
		line = StringUtils.Replace(line, ".shared_from_this()", "", true, false, true);
		line = StringUtils.Replace(line, "shared_from_this()", Keywords.This, true, false, true);

		// Casts in SmartPointerTemplates become either a plain parenthesised expression or a declaration with
		// pointer marks, depending on what follows the closing angle bracket.
		foreach (string castName in SmartPointerTemplates)
		{
			// The search starts at -1+1 = 0 and resumes one past each match, so it scans text
			// already rewritten by earlier iterations.
			int i = -1;
			while ((i = StringUtils.IndexOfWholeWord(line, castName, i + 1, true)) > -1)
			{
				if (App.WantsToStop)
				{
					return;
				}
				int end = i + castName.Length;
				if (StringUtils.NextNonSpaceChar(line, end) == '<')
				{
					// Despite its name, closeI is the opening '<' and closeEnd is its matching
					// '>'; close is the template argument between them.
					int closeI = line.IndexOf('<', end);
					int closeEnd = Brackets.FindClosingAngle(line, closeI);
					if (closeEnd > -1)
					{
						string close = Brackets.GetBracketContents(line, closeI, closeEnd);
						// A '>' at the very end of the line has nothing after it to classify, so
						// the occurrence is left unchanged.
						if (closeEnd < line.Length - 1)
						{
							// Cast form: the span from the name through the call's ')' becomes the
							// argument text. For example "P<Foo>(p)" becomes "p".
							if (StringUtils.NextNonSpaceChar(line, closeEnd + 1) == '(')
							{
								int start = line.IndexOf('(', closeEnd + 1);
								int endI = Brackets.FindClosingBracket(line, start);
								if (endI > -1)
								{
									string exp = Brackets.GetBracketContents(line, start, endI);
									line = StringUtils.ReplaceAt(line, i, 1 + endI - i, exp);
								}
							}
							else
							{
								// Declaration form: an identifier after '>' is the declared
								// variable name.
								string word = StringUtils.IdentifierAt(line, closeEnd + 1);
								if (word.Length > 0)
								{
									int wordStart = StringUtils.Find(line, word, closeEnd + 1, false, true);
									int wordEnd = wordStart + word.Length;
									// A '(' right after the variable name means constructor-style
									// initialisation.
									if (wordEnd < line.Length - 1 && StringUtils.NextNonSpaceChar(line, wordEnd) == '(')
									{
										int parenStart = line.IndexOf('(', wordEnd);
										int parenEnd = Brackets.FindClosingBracket(line, parenStart);
										if (parenEnd > -1)
										{
											string expression = Brackets.GetBracketContents(line, parenStart, parenEnd);
											if (StringUtils.RegionMatches(expression, 0, "new ", false, false, true))
											{
												// The "()" goes in before the closing paren, so
												// parenEnd moves by 2 to keep pointing at it.
												if (expression[expression.Length - 1] != ')')
												{
													line = line.Insert(parenEnd, "()");
													expression += "()";
													parenEnd += "()".Length;
												}

												int openParen = expression.IndexOf('(');
												int closeParen = Brackets.FindClosingBracket(expression, openParen);
												// The rewrite only happens when the constructor's
												// own parens end the expression; something like "new
												// Foo(a)->b" is left alone.
												if (closeParen == expression.Length - 1)
												{
													int newLength = "new ".Length;
													string typeName = expression.Substring(newLength, openParen - newLength);
													string arguments = Brackets.GetBracketContents(expression, openParen, closeParen);
													line = StringUtils.ReplaceAt(line, parenStart, parenEnd - parenStart + 1, " = new " + typeName + "(" + arguments + ")");
												}
											}
										}

										// The template is replaced last because every edit above
										// lies right of closeEnd, so i and closeEnd are still
										// valid. Without "new " the parens stay: "P<Foo> p(x)"
										// becomes "Foo p(x)".
										line = StringUtils.ReplaceAt(line, i, 1 + closeEnd - i, close);
									}
									else
									{
										// Plain declaration: each declared name gets a '*'. Trace:
										// "P<Foo> a, b;" becomes "P<Foo> *a, *b;" and then "Foo
										// *a, *b;".
										line = line.Insert(wordStart, "*");
										// Accounts for the inserted '*' so wordEnd still points
										// just past the name.
										wordEnd++;
										if (wordEnd < line.Length && StringUtils.NextNonSpaceChar(line, wordEnd) == ',')
										{
											while (true)
											{
												if (App.WantsToStop)
												{
													return;
												}
												int commaIndex = line.IndexOf(',', wordEnd);
												// An empty name means no identifier follows the
												// comma, which ends the list.
												string name = StringUtils.NextIdentifier(line.Substring(commaIndex + 1).TrimStart(System.Array.Empty<char>()), 0);
												if (name.Length == 0)
												{
													break;
												}
												wordStart = StringUtils.IndexOfString(line, name, commaIndex + 1);
												wordEnd = wordStart + name.Length;
												// A name at the end of the line has no following
												// character to check, so it is left without a '*'.
												if (wordEnd == line.Length)
												{
													break;
												}
												char nextChar = StringUtils.NextNonSpaceChar(line, wordEnd);
												// Only names followed by ',', ';' or '=' count as
												// declarators; anything else, such as '(', stops the
												// marking.
												if (nextChar != ',' && nextChar != ';' && nextChar != '=')
												{
													break;
												}
	
												line = line.Insert(wordStart, "*");
												wordEnd++;
	
												// A ';' or '=' after a name ends the declarator
												// list; only a comma continues it.
												if (nextChar != ',')
												{
													break;
												}
											}
										}
	
										line = StringUtils.ReplaceAt(line, i, 1 + closeEnd - i, close);
									}
								}
								else
								{
									// With no identifier after '>', the type just becomes a
									// pointer type. For example "P<Foo>)" becomes "Foo*)".
									line = StringUtils.ReplaceAt(line, i, 1 + closeEnd - i, close + "*");
								}
							}
						}
					}
				}
			}
		}

		// Casts in SmartPointerFactories keep only their template argument, prefixed with "new ".
		foreach (string castName in SmartPointerFactories)
		{
			// Only the span from the name through '>' is replaced, so "F<Foo>(a, b)" becomes "new
			// Foo(a, b)" with the call's arguments kept.
			int castIndex = -1;
			while ((castIndex = StringUtils.IndexOfWholeWord(line, castName, castIndex + 1, true)) > -1)
			{
				if (App.WantsToStop)
				{
					return;
				}
				int end = castIndex + castName.Length;
				if (StringUtils.NextNonSpaceChar(line, end) == '<')
				{
					int closeI = line.IndexOf('<', end);
					int closeEnd = Brackets.FindClosingAngle(line, closeI);
					if (closeEnd > -1)
					{
						string close = Brackets.GetBracketContents(line, closeI, closeEnd);
						line = StringUtils.ReplaceAt(line, castIndex, 1 + closeEnd - castIndex, "new " + close);
					}
				}
			}
		}

		int index;
		index = -1;
		// Removes a "(string)" cast directly before a string literal; the search then continues
		// from the index returned by Find, and stops when it returns -1.
		while ((index = StringUtils.Find(line, "(string)\"", index + 1, false, false)) > -1)
		{
			if (App.WantsToStop)
			{
				return;
			}
			// After the removal, index points at the literal's opening quote.
			line = line.Remove(index, "(string)".Length);

			// Resuming from the closing quote means text inside the literal is not searched again.
			index = StringUtils.FindClosingQuote(line, index);
			if (index == -1)
			{
				// An unterminated literal ends the search.
				break;
			}
		}

		// Joins pointer marks split by a space, for example ones produced by the '*' insertions
		// above.
		line = StringUtils.Replace(line, "* *", "**", true, false, true);

		line = StringUtils.ReplaceWholeWords(line, "new struct ", "new ", true, true);
		line = StringUtils.ReplaceWholeWords(line, "new class ", "new ", true, true);

		// Every macro name checked below contains '_', so this guard skips lines that cannot
		// match.
		if (line.IndexOf('_') > -1)
		{
			// Both groups only add the same note; the line itself is not changed.
			if (StringUtils.IndexOfWholeWord(line, "__LINE__", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__FILE__", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__DATE__", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__TIME__", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__TIMESTAMP__", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__STDC__", 0, true) > -1)
			{
				NoteCollector.AddNote(ConversionNote.NoEquivalentToTheFollowingMacro);
			}
			else if (StringUtils.IndexOfWholeWord(line, "__cplusplus", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__AVX__", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__COUNTER__", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__FUNCSIG__", 0, true) > -1 || StringUtils.IndexOfWholeWord(line, "__FUNCDNAME__", 0, true) > -1)
			{
				NoteCollector.AddNote(ConversionNote.NoEquivalentToTheFollowingMacro);
			}

			if (StringUtils.IndexOfWholeWord(line, "__FUNCTION__", 0, true) > -1)
			{
				// __FUNCTION__ is replaced with a reflection call only when App.ConvertToCSharp is set;
				// otherwise it is reported like the other macros.
				if (App.ConvertToCSharp)
				{
					line = StringUtils.ReplaceWholeWords(line, "__FUNCTION__", "System.Reflection.MethodBase.GetCurrentMethod().Name", true, true);
				}
				else
				{
					NoteCollector.AddNote(ConversionNote.NoEquivalentToTheFollowingMacro);
				}
			}
		}

		// Memory-model qualifiers after Keywords.New are dropped in both lower and upper case.
		line = StringUtils.Replace(line, Keywords.New + " far ", Keywords.New + " ", true, false, true);
		line = StringUtils.Replace(line, Keywords.New + " FAR ", Keywords.New + " ", true, false, true);
		line = StringUtils.Replace(line, Keywords.New + " near ", Keywords.New + " ", true, false, true);
		line = StringUtils.Replace(line, Keywords.New + " NEAR ", Keywords.New + " ", true, false, true);

		// Only a line that starts with "typename " has it removed.
		if (StringUtils.StartsWithString(line, "typename "))
		{
			line = StringUtils.Replace(line, "typename ", "", false, false, true);
		}

		if (line.IndexOf('_') > -1)
		{
			// Run only when '_' is present, because "__super" contains it.
			line = StringUtils.ReplaceWholeWords(line, "__super", TargetKeywords.BaseKeyword, true, true);
		}

		// Drops the S prefix from prefixed string literals.
		line = StringUtils.ReplaceWholeWords(line, "S\"", "\"", true, true);

		if (line.IndexOf('(') > -1)
		{
			string datatype = "(" + Keywords.Void + ")";
			// Normalises "( void )" first so the loop below only has to find one spelling.
			line = StringUtils.Replace(line, "( " + Keywords.Void + " )", datatype, true, false, true);

			int i;
			i = -1;
			while ((i = StringUtils.Find(line, datatype, i + 1, false, true)) > -1)
			{
				if (App.WantsToStop)
				{
					return;
				}
				// A match at index 0 has no preceding character to classify and is left as is.
				if (i > 0)
				{
					char c = StringUtils.SafeCharAt(line, i - 1);
					// After '=', '(' or ',' the text acts as a cast and is removed whole ("x
					// =(void)y" becomes "x =y"). Otherwise only the inner word goes, so "int
					// f(void);" becomes "int f();".
					if (c == '=' || c == '(' || c == ',')
					{
						line = line.Remove(i, datatype.Length);
					}
					else
					{
						line = line.Remove(i + 1, datatype.Length - 2);
					}
				}
			}
		}

		// Replaced as whole words, so identifiers that merely contain these names are unchanged.
		line = StringUtils.ReplaceWholeWords(line, "endl", "\"\\n\"", true, true);
		line = StringUtils.ReplaceWholeWords(line, "nullptr", TargetKeywords.NullKeyword, true, true);
		line = StringUtils.ReplaceWholeWords(line, "__nullptr", TargetKeywords.NullKeyword, true, true);

		// Moves null to the right of an equality. Trace: "if (null == p)" loses " == p" to read
		// "if (null)", then gets "p == " inserted to become "if (p == null)".
		if (line.Contains("=="))
		{
			int nullIndex = -1;
			while ((nullIndex = StringUtils.IndexOfWholeWord(line, TargetKeywords.NullKeyword, nullIndex + 1, true)) > -1)
			{
				if (App.WantsToStop)
				{
					return;
				}
				int afterNull = nullIndex + TargetKeywords.NullKeyword.Length;
				if (afterNull < line.Length && StringUtils.RegionMatches(line, afterNull, "==", true, true, true))
				{
					int equalsIndex = StringUtils.IndexOfString(line, "==", afterNull);
					// The operand is the expression GetExpressionAt finds after the "==", trimmed
					// of surrounding spaces.
					string operand = LineHelper.GetExpressionAt(line, equalsIndex + 1, OperatorPrecedence.None).Trim();

					// The operand's end is found by searching for its text after the "==", and
					// that position bounds the removal.
					int operandEnd = StringUtils.IndexOfString(line, operand, equalsIndex + 1) + operand.Length;
					line = line.Remove(afterNull, operandEnd - afterNull);
					// The next search starts inside the inserted operand. The moved null is then
					// followed by ')' or other text, not "==", so it is not swapped again.
					line = line.Insert(nullIndex, operand + " == ");
				}
			}
		}

		if (line.IndexOf('(') > -1 && StringUtils.IndexOfWholeWord(line, "nothrow", 0, true) > -1)
		{
			// All four spacings of "(nothrow)" after Keywords.New are reduced to Keywords.New plus
			// a space.
			line = StringUtils.ReplaceWholeWords(line, Keywords.New + " ( nothrow )", Keywords.New + " ", true, true);
			line = StringUtils.ReplaceWholeWords(line, Keywords.New + " (nothrow)", Keywords.New + " ", true, true);
			line = StringUtils.ReplaceWholeWords(line, Keywords.New + "( nothrow )", Keywords.New + " ", true, true);
			line = StringUtils.ReplaceWholeWords(line, Keywords.New + "(nothrow)", Keywords.New + " ", true, true);

			StringUtils._g3057(ref line);
		}

		// Each Keywords.Void found inside an angle-bracket list changes how that list is
		// rewritten.
		if (line.IndexOf('<') > -1)
		{
			int autoIndex;
			autoIndex = -1;
			while ((autoIndex = StringUtils.IndexOfWholeWord(line, Keywords.Void, autoIndex + 1, true)) > -1)
			{
				if (App.WantsToStop)
				{
					return;
				}

				if (Brackets.IsInsideBrackets(line, autoIndex, BracketType.Angle))
				{
					int openAngle = Brackets.FindEnclosingBracket(line, autoIndex, BracketType.Angle);
					if (openAngle > -1)
					{
						int closeAngle = Brackets.FindClosingAngle(line, openAngle);
						if (closeAngle > -1)
						{
							// If the list's '>' ends a line that contains the class or struct
							// keyword, the whole loop stops and the line is left unchanged.
							if (closeAngle == line.Length - 1 && (StringUtils.IndexOfWholeWord(line, Keywords.Class, 0, true) > -1 || StringUtils.IndexOfWholeWord(line, Keywords.Struct, 0, true) > -1))
							{
								break;
							}

							string datatype = Brackets.GetBracketContents(line, openAngle, closeAngle);

							string newDatatype = "";
							bool seenAuto = false;
							bool toRemove = false;
							bool seenNonAuto = false;
							// Splitting only at top level keeps commas inside nested brackets in
							// their part. Trailing Keywords.Void parts are dropped: "<int, void>"
							// becomes "<int>" and "<void>" is removed entirely. When a non-void
							// part follows a void one, as in "<void, int>", the list is unchanged.
							string[] parts = StringUtils.SplitAtTopLevel(datatype, ',', false);
							for (int partIndex = 0; partIndex < parts.Length; partIndex++)
							{
								string stPart = parts[partIndex].Trim();
								if (stPart == Keywords.Void)
								{
									seenAuto = true;
									if (partIndex == 0)
									{
										toRemove = true;
									}
								}
								else if (seenAuto)
								{
									seenNonAuto = true;
									break;
								}
								else
								{
									if (newDatatype.Length > 0)
									{
										newDatatype += ", ";
									}
									newDatatype += stPart;
								}
							}

							if (!seenNonAuto)
							{
								if (toRemove)
								{
									line = line.Remove(openAngle, 1 + closeAngle - openAngle);
								}
								else
								{
									line = StringUtils.ReplaceAt(line, openAngle + 1, closeAngle - openAngle - 1, newDatatype);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the first whole-word "__declspec" on the line is examined, and only when a '(' follows
	/// it.
	/// </summary>
	private static void ConvertDeclSpec(ref string line, System.Text.StringBuilder output)
	{
		int declspecIndex = StringUtils.IndexOfWholeWord(line, "__declspec", 0, true);
		if (declspecIndex > -1 && StringUtils.NextNonSpaceChar(line, declspecIndex + "__declspec".Length) == '(')
		{
			int openParen = line.IndexOf('(', declspecIndex);
			int closeParen = Brackets.FindClosingBracket(line, openParen);
			if (closeParen > -1)
			{
				// Dropping the single space after ')' means removing the specifier span leaves no
				// extra space before the declaration.
				if (closeParen + 1 < line.Length && line[closeParen + 1] == ' ')
				{
					line = line.Remove(closeParen + 1, 1);
				}

				bool handled = false;
				// Covers "__declspec" through its closing paren.
				int declspecLength = 1 + closeParen - declspecIndex;

				string specifier = StringUtils.IdentifierAt(line, openParen + 1);
				// Import/export on explicit template instantiations needs no output; the line is
				// passed through LineComments.CommentOut and the method returns either way.
				if (line.Substring(0, declspecIndex).Trim() == "template class")
				{
					// With dllexport the note is added and the method returns at the following
					// return. Any other specifier is only commented out.
					line = LineComments.CommentOut(line);
					if (specifier == "dllimport")
					{
						NoteCollector.AddNote(ConversionNote.NoNeedToImportTemplateClasses);
						return;
					}
					else if (specifier == "dllexport")
					{
						NoteCollector.AddNote(ConversionNote.NoNeedToExportTemplateClasses);
					}
					return;
				}
				else if (specifier == "dllimport" && !App.ConvertToPython)
				{
					// dllimport is converted only on lines containing ';' that CodeAnalysis._g648
					// accepts; otherwise it falls to the generic removal below.
					if (StringUtils.TrimmedEndsWith(line, ';'))
					{
						string withoutDeclspec = line.Remove(declspecIndex, declspecLength);
						// Only a line ending in ';' that CodeAnalysis._g648 accepts is given the
						// attribute; otherwise handled stays false.
						if (CodeAnalysis._g648(withoutDeclspec, "", false))
						{
							NoteCollector.AddNote(ConversionNote.EnterTheDllNameInTheAttribute);
							// If the declaration is not already static, Keywords.Static is
							// inserted after the attribute. The attribute is joined to the
							// declaration with no space between them.
							if (StringUtils.IndexOfWholeWord(line, Keywords.Static, 0, true) > -1)
							{
								line = StringUtils.GetIndent(line) + "[DllImport(<dll file name>)]" + withoutDeclspec.TrimStart(System.Array.Empty<char>());
							}
							else
							{
								line = StringUtils.GetIndent(line) + "[DllImport(<dll file name>)]" + Keywords.Static + " " + withoutDeclspec.TrimStart(System.Array.Empty<char>());
							}
							handled = true;
						}
					}
				}
				else if (specifier == "deprecated" && !App.ConvertToPython)
				{
					handled = true;
					// A nested paren inside the specifier holds the message, so
					// __declspec(deprecated("x")) becomes [Obsolete("x")]; without one the result
					// is [Obsolete()].
					int messageParen = line.IndexOf('(', openParen + 1);
					string message;
					if (messageParen > -1 && messageParen < closeParen)
					{
						message = Brackets.GetBracketContents(line, messageParen);
					}
					else
					{
						message = "";
					}
					line = StringUtils.GetIndent(line) + "[Obsolete(" + message + ")]" + line.Remove(declspecIndex, declspecLength);
				}
				else if (specifier == "property")
				{
					// The property name is the last identifier before any trailing ';', spaces or
					// brackets. For example, in "__declspec(property(get=GetX, put=SetX)) int X;"
					// it is X.
					string propertyName = StringUtils.IdentifierEndingAt(line.TrimEnd(new char[]{';', ' ', ']', '['}), -1);
					if (propertyName.Length > 0)
					{
						int argumentsParen = line.IndexOf('(', openParen + 1);
						string arguments = StringUtils.Clean(Brackets.GetBracketContents(line, argumentsParen));

						int getIndex = StringUtils.IndexOfString(arguments, "get=");
						int putIndex = StringUtils.IndexOfString(arguments, "put=");
						// Only when get= or put= is present is the property queued; either
						// accessor may be empty. Otherwise the line falls to the generic removal
						// below.
						if (getIndex > -1 || putIndex > -1)
						{
							string getter;
							if (getIndex > -1)
							{
								getter = StringUtils.IdentifierAt(arguments.Substring(getIndex + "get=".Length), 0);
							}
							else
							{
								getter = "";
							}

							string setter;
							if (putIndex > -1)
							{
								setter = StringUtils.IdentifierAt(arguments.Substring(putIndex + "put=".Length), 0);
							}
							else
							{
								setter = "";
							}

							PendingProperties.Add(new Macros.PropertyAccessors(getter, setter, propertyName));

							handled = true;
							// The line text is replaced by the literal "ignore" once the accessors
							// are queued.
							line = "ignore";
						}
					}
				}

				// Unhandled specifiers reach here: dllimport not accepted above, dllimport or
				// deprecated when App.ConvertToPython is set, and any other name. App._g18
				// receives the line before the specifier span is removed.
				if (!handled)
				{
					App._g18(line);
					line = line.Remove(declspecIndex, declspecLength);

					NoteCollector.AddNote(ConversionNote.MostDeclSpecModifiersCannotBeConverted);
				}
			}
		}
	}
}
