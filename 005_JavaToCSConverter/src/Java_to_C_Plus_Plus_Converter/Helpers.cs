/*
 * Shared static helpers that turn Java, C# or VB source into C++ text. Most methods take one line
 * by ref and rewrite it in place, using quote-aware searches from StringHelper, Tokens and
 * Brackets. Some also insert or remove entries in the list of lines being converted, and they
 * report shifted positions back through ref index parameters. Per-file state (recorded lambdas,
 * classes given a destructor, methods used as member variables) lives in static collections that
 * ClearCachedDataPerFile empties; the ignore-methods list has its own clear call. Results also
 * depend on settings read on every call: the App language flags, Options.CPlusPlus and the current
 * class held by ConversionState.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Java_to_C_Plus_Plus_Converter
{
	internal static class Helpers
	{
		public const string LockObjectName = "lock_object";

		/// <summary>
		/// Container templates that RemoveRedundantContainerInitialization tries one by one. Each
		/// is searched for as "= name&lt;" on the right of a declaration whose left side starts
		/// with the same name.
		/// </summary>
		private static readonly List<string> _containerTypes = new List<string>() { "std::vector", "std::unordered_map", "std::map", "std::stack", "std::deque", "std::queue", "std::list", "std::set", "std::unordered_set" };
		/// <summary>
		/// Names registered through AddToIgnoreMethodsList. Being a List, it stores a name added
		/// twice twice. Only ClearIgnoreMethodsList empties it; ClearCachedDataPerFile does not.
		/// ConvertMemberAccessOperators keeps a '.' when the whole qualifier before it is one of
		/// these names, and IsAssignedToIgnoredName checks assignment targets against it.
		/// </summary>
		private static readonly List<string> _ignoreMethodsList = new List<string>();
		/// <summary>
		/// Member names treated as members of library objects. When ConvertMemberAccessOperators
		/// cannot resolve a qualifier, a member name found here turns the '.' into '-&gt;'. The
		/// static constructor fills it once. Lookups are exact and case-sensitive, which is why
		/// capitalised and lower-case spellings are listed separately.
		/// </summary>
		private static readonly HashSet<string> _ignoreMethodsCommonList = new HashSet<string>();
		/// <summary>
		/// Text that may follow an index search call and means the item was found.
		/// ConvertIndexOfComparison matches these with a plain prefix test on the text after the
		/// call, so both spaced and unspaced spellings have to be listed.
		/// </summary>
		private static readonly List<string> _foundComparisons = new List<string>() { "> -1", ">-1", ">= 0", ">=0", "!= -1", "!=-1" };
		/// <summary>
		/// Counterparts meaning not found; a match is replaced with "== std::wstring::npos".
		/// </summary>
		private static readonly List<string> _notFoundComparisons = new List<string>() { "== -1", "==-1", "< 0", "<0" };
		/// <summary>
		/// Lambda records added through AddLambda for the file being converted. FindContainingType
		/// walks them in insertion order and the first one that reports a match decides the owner,
		/// so insertion order matters when two could match.
		/// </summary>
		private static readonly List<LambdaVariableStructure> _lambdas = new List<LambdaVariableStructure>();
		/// <summary>
		/// Full names of classes whose destructor has already been written. AddDestructor checks it
		/// so a class never gets a second destructor, and CheckForBaseClassFinalizeCall reads it
		/// through CurrentClassHasDestructor.
		/// </summary>
		private static readonly HashSet<string> _classesWithDestructor = new HashSet<string>();
		/// <summary>
		/// Method names recorded per class, keyed by ConversionState's CurrentClassFullName at the
		/// time of each call. The lists are not deduplicated, which affects
		/// SingleMethodUsedAsMemberVariable: recording the same name twice gives a count of two,
		/// and that property then returns an empty string.
		/// </summary>
		private static readonly Dictionary<string, List<string>> _methodsThatAreUsedAsMemberVariables = new Dictionary<string, List<string>>();
		/// <summary>
		/// Text appended to a line by AddInnerClassExtendingOuterClassToken.
		/// MoveInnerClassExtendingOuterClass looks for it in the marker it receives and strips it
		/// again before acting.
		/// </summary>
		private const string InnerClassExtendingOuterClassToken = "DorbevoInnerClassExtendingOuterClass";

		/// <summary>
		/// As a static constructor this runs once, before the class is first used, so
		/// App.JavaLanguage is read only at that moment. If the source language is set or changed
		/// later, the lower-case Java names below are neither added nor removed.
		/// </summary>
		static Helpers()
		{
			// Names shared by all source languages. A HashSet ignores a repeated Add, so a name
			// such as clear that appears both here and in the Java block is stored once.
			_ignoreMethodsCommonList.Add("Activate");
			_ignoreMethodsCommonList.Add("Add");
			_ignoreMethodsCommonList.Add("AddFirst");
			_ignoreMethodsCommonList.Add("AddLast");
			_ignoreMethodsCommonList.Add("AddRange");
			_ignoreMethodsCommonList.Add("Append");
			_ignoreMethodsCommonList.Add("AppendLine");
			_ignoreMethodsCommonList.Add("BackColor");
			_ignoreMethodsCommonList.Add("BeginUpdate");
			_ignoreMethodsCommonList.Add("Capacity");
			_ignoreMethodsCommonList.Add("Checked");
			_ignoreMethodsCommonList.Add("Clear");
			_ignoreMethodsCommonList.Add("Clone");
			_ignoreMethodsCommonList.Add("Close");
			_ignoreMethodsCommonList.Add("CompareTo");
			_ignoreMethodsCommonList.Add("Contains");
			_ignoreMethodsCommonList.Add("ContainsKey");
			_ignoreMethodsCommonList.Add("ContainsValue");
			_ignoreMethodsCommonList.Add("CopyTo");
			_ignoreMethodsCommonList.Add("Count");
			_ignoreMethodsCommonList.Add("Enabled");
			_ignoreMethodsCommonList.Add("EndsWith");
			_ignoreMethodsCommonList.Add("EndUpdate");
			_ignoreMethodsCommonList.Add("Equals");
			_ignoreMethodsCommonList.Add("Focus");
			_ignoreMethodsCommonList.Add("ForeColor");
			_ignoreMethodsCommonList.Add("FullName");
			_ignoreMethodsCommonList.Add("GetEnumerator");
			_ignoreMethodsCommonList.Add("GetHashCode");
			_ignoreMethodsCommonList.Add("GetLength");
			_ignoreMethodsCommonList.Add("GetLowerBound");
			_ignoreMethodsCommonList.Add("GetType");
			_ignoreMethodsCommonList.Add("GetTypeCode");
			_ignoreMethodsCommonList.Add("GetUpperBound");
			_ignoreMethodsCommonList.Add("Handle");
			_ignoreMethodsCommonList.Add("Height");
			_ignoreMethodsCommonList.Add("Hide");
			_ignoreMethodsCommonList.Add("IndexOf");
			_ignoreMethodsCommonList.Add("IndexOfAny");
			_ignoreMethodsCommonList.Add("Initialize");
			_ignoreMethodsCommonList.Add("Insert");
			_ignoreMethodsCommonList.Add("Keys");
			_ignoreMethodsCommonList.Add("LastIndexOf");
			_ignoreMethodsCommonList.Add("LastIndexOfAny");
			_ignoreMethodsCommonList.Add("Left");
			_ignoreMethodsCommonList.Add("Length");
			_ignoreMethodsCommonList.Add("MaxLength");
			_ignoreMethodsCommonList.Add("MinLength");
			_ignoreMethodsCommonList.Add("Name");
			_ignoreMethodsCommonList.Add("MemberwiseClone");
			_ignoreMethodsCommonList.Add("MoveNext");
			_ignoreMethodsCommonList.Add("Open");
			_ignoreMethodsCommonList.Add("Peek");
			_ignoreMethodsCommonList.Add("Pop");
			_ignoreMethodsCommonList.Add("Push");
			_ignoreMethodsCommonList.Add("Refresh");
			_ignoreMethodsCommonList.Add("Remove");
			_ignoreMethodsCommonList.Add("RemoveAt");
			_ignoreMethodsCommonList.Add("RemoveFirst");
			_ignoreMethodsCommonList.Add("RemoveLast");
			_ignoreMethodsCommonList.Add("Replace");
			_ignoreMethodsCommonList.Add("Reset");
			_ignoreMethodsCommonList.Add("Select");
			_ignoreMethodsCommonList.Add("SelectAll");
			_ignoreMethodsCommonList.Add("ShowDialog");
			_ignoreMethodsCommonList.Add("Split");
			_ignoreMethodsCommonList.Add("StartsWith");
			_ignoreMethodsCommonList.Add("Substring");
			_ignoreMethodsCommonList.Add("Tag");
			_ignoreMethodsCommonList.Add("Text");
			_ignoreMethodsCommonList.Add("ToArray");
			_ignoreMethodsCommonList.Add("ToLower");
			_ignoreMethodsCommonList.Add("Top");
			_ignoreMethodsCommonList.Add("ToString");
			_ignoreMethodsCommonList.Add("ToUpper");
			_ignoreMethodsCommonList.Add("Trim");
			_ignoreMethodsCommonList.Add("TrimEnd");
			_ignoreMethodsCommonList.Add("TrimStart");
			_ignoreMethodsCommonList.Add("Update");
			_ignoreMethodsCommonList.Add("Value");
			_ignoreMethodsCommonList.Add("Values");
			_ignoreMethodsCommonList.Add("Visible");
			_ignoreMethodsCommonList.Add("Width");
			_ignoreMethodsCommonList.Add("append");
			_ignoreMethodsCommonList.Add("appendLine");
			_ignoreMethodsCommonList.Add("capacity");
			_ignoreMethodsCommonList.Add("charAt");
			_ignoreMethodsCommonList.Add("clear");
			_ignoreMethodsCommonList.Add("ensureCapacity");
			_ignoreMethodsCommonList.Add("insert");
			_ignoreMethodsCommonList.Add("length");
			_ignoreMethodsCommonList.Add("maxCapacity");
			_ignoreMethodsCommonList.Add("remove");
			_ignoreMethodsCommonList.Add("replace");
			_ignoreMethodsCommonList.Add("setLength");
			_ignoreMethodsCommonList.Add("toString");

			// Lower-case member names, added only when the source language is Java at the moment
			// the static constructor runs.
			if (App.JavaLanguage)
			{
				_ignoreMethodsCommonList.Add("add");
				_ignoreMethodsCommonList.Add("addFirst");
				_ignoreMethodsCommonList.Add("addLast");
				_ignoreMethodsCommonList.Add("clear");
				_ignoreMethodsCommonList.Add("close");
				_ignoreMethodsCommonList.Add("compareTo");
				_ignoreMethodsCommonList.Add("contains");
				_ignoreMethodsCommonList.Add("endsWith");
				_ignoreMethodsCommonList.Add("get");
				_ignoreMethodsCommonList.Add("getFirst");
				_ignoreMethodsCommonList.Add("getLast");
				_ignoreMethodsCommonList.Add("hasNext");
				_ignoreMethodsCommonList.Add("indexOf");
				_ignoreMethodsCommonList.Add("isEmpty");
				_ignoreMethodsCommonList.Add("iterator");
				_ignoreMethodsCommonList.Add("lastIndexOf");
				_ignoreMethodsCommonList.Add("listIterator");
				_ignoreMethodsCommonList.Add("next");
				_ignoreMethodsCommonList.Add("peek");
				_ignoreMethodsCommonList.Add("pop");
				_ignoreMethodsCommonList.Add("removeFirst");
				_ignoreMethodsCommonList.Add("removeLast");
				_ignoreMethodsCommonList.Add("size");
				_ignoreMethodsCommonList.Add("split");
				_ignoreMethodsCommonList.Add("startsWith");
				_ignoreMethodsCommonList.Add("substring");
				_ignoreMethodsCommonList.Add("toLowerCase");
				_ignoreMethodsCommonList.Add("toUpperCase");
				_ignoreMethodsCommonList.Add("trim");
			}
		}

		/// <summary>
		/// Empties the three per-file collections: members used as variables, lambdas and
		/// destructor markers. The ignore-methods list is separate and keeps its contents until
		/// ClearIgnoreMethodsList is called. Call this before converting a new file; otherwise a
		/// class name repeated across files would inherit the previous file's records.
		/// </summary>
		public static void ClearCachedDataPerFile()
		{
			_methodsThatAreUsedAsMemberVariables.Clear();
			_lambdas.Clear();
			_classesWithDestructor.Clear();
		}

		/// <summary>
		/// Read-only view over the live list rather than a copy, so it also shows lambdas added
		/// after the property was read.
		/// </summary>
		public static IReadOnlyList<LambdaVariableStructure> Lambdas => _lambdas;

		/// <summary>
		/// Splits a lambda whose expression body follows the arrow on the same line into a braced
		/// block on the lines after line i. The current line is cut just after the arrow. Then "{",
		/// the body indented one tab deeper and a closing line are inserted into linesOfCode.
		/// Example: "list.forEach(x -&gt; print(x));" keeps "list.forEach(x -&gt;" and gains the
		/// lines "{", "print(x);" (with return when judged to be a value) and "});". C# uses
		/// "=&gt;", Java "-&gt;", and any other language returns at once.
		/// </summary>
		public static void FormatLambdaSpacing(ref string stringToConvert, List<string> linesOfCode, int i)
		{
			string arrow;

			if (App.CSharpLanguage)
				arrow = "=>";
			else if (App.JavaLanguage)
				arrow = "->";
			else
				return;

			// Starting at -1 makes the first search begin at position 0; each later search begins
			// one past the previous arrow. Once a split cuts the line after the arrow, the next
			// search finds nothing, so one call splits at most one lambda off the line.
			int index = -1;

			while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, arrow, index + 1, false, true)) > -1)
			{
				if (App.Cancel)
					return;

				int after = index + arrow.Length;

				// Only spaces after the arrow means the body already starts on a later line. This
				// returns from the whole method, so arrows further along the same line are not
				// examined either.
				if (after == stringToConvert.Length || stringToConvert.Substring(after).Trim().Length == 0)
					return;

				// An arrow directly followed by the ObtaZaToken text is left as it is, and the
				// search moves on.
				if (!StringHelper.StartsWith(stringToConvert, after, "ObtaZaToken", true, true, true))
				{
					if (App.JavaLanguage)
					{
						// In Java text, "->" can also be C++ member access that was already
						// produced, such as "(*p)->x". A ')' before the arrow is taken as that
						// case and skipped when its matching '(' begins the line and is followed
						// by '*'.
						if (index > 0 && StringHelper.GetPreviousNonWhiteSpaceChar(stringToConvert, index - 1) == ')')
						{
							int closing = stringToConvert.LastIndexOf(')', index - 1);
							int opening = Brackets.GetOpeningIndex(stringToConvert, closing);

							if ((opening == 0 || stringToConvert.Substring(0, opening).Trim().Length == 0) && StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, opening + 1) == '*')
								continue;
						}

						// An arrow followed by first or second is treated as member access on a
						// pair-like object, not as a lambda.
						if (StringHelper.StartsWith(stringToConvert, after, "first", false, true, true) || StringHelper.StartsWith(stringToConvert, after, "second", false, true, true))
							continue;
					}

					// Only expression bodies are handled here; a body that already starts with '{'
					// is left for other code.
					if (StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, after) != '{')
					{
						// Both arrow spellings are two characters long, so start is the first
						// character after the arrow, the same position as after.
						int start = index + 2;
						// If no terminator is found, the body runs to the end of the line.
						int end = stringToConvert.Length - 1;
						int parenthesesLevel = 0, curlyBraceLevel = 0;

						// Finds where the expression body ends. A ';' ends it at any nesting depth
						// and stays in the body. A ',' outside all brackets, or a ')' or '}' that
						// closes a bracket opened before the arrow, ends it just before that
						// character. Example: in " print(x));" the first ')' brings the
						// parenthesis level back to 0 and the second takes it to -1, so the body
						// is " print(x)".
						for (int y = start; y < stringToConvert.Length; y++)
						{
							if (stringToConvert[y] == ';')
							{
								end = y;
								break;
							}
							else if (stringToConvert[y] == ',' && parenthesesLevel == 0 && curlyBraceLevel == 0)
							{
								end = y - 1;
								break;
							}
							else if (stringToConvert[y] == '(')
								parenthesesLevel++;
							else if (stringToConvert[y] == ')')
							{
								parenthesesLevel--;

								if (parenthesesLevel < 0 && curlyBraceLevel == 0)
								{
									end = y - 1;
									break;
								}
							}
							else if (stringToConvert[y] == '{')
								curlyBraceLevel++;
							else if (stringToConvert[y] == '}')
							{
								curlyBraceLevel--;

								if (curlyBraceLevel < 0 && parenthesesLevel == 0)
								{
									end = y - 1;
									break;
								}
							}
						}

						// The range start..end is inclusive. end is start - 1 when the terminator
						// directly follows the arrow, which gives an empty body.
						string lambda = stringToConvert.Substring(start, 1 + end - start);

						// A body that itself ends with an arrow is a nested lambda whose own body
						// is a brace block on the following lines. That block must be located so
						// the outer body can be closed after it.
						if (TextHelper.EndsWith(lambda, arrow))
						{
							string assignmentPart = "";
							bool foundOpeningCurlyBrace = false;

							// Scans forward from the next line. Collection starts at the first
							// line that begins with '{'. It skips blank lines, line comments,
							// preprocessor lines and lines already replaced by "ignore", and joins
							// what it collects without line breaks.
							for (int x = i + 1; x < linesOfCode.Count; x++)
							{
								string line = linesOfCode[x].TrimEnd();

								if (!foundOpeningCurlyBrace && StringHelper.StartsWith(line, 0, '{', true))
									foundOpeningCurlyBrace = true;

								// line was trimmed at its end, so a non-empty line has a non-space
								// character for TrimStart()[0] to read.
								if (foundOpeningCurlyBrace && line.Length > 0 && !StringHelper.StartsWith(line, 0, Comments.LineCommentToken, true, true, true) && line.TrimStart()[0] != '#' && line != "ignore")
								{
									string remainingComment;
									// Trailing comments are stripped before joining so that a
									// comment cannot hide the rest of the joined text from the
									// brace matching.
									Comments.RemoveCommentFromEndOfLine(ref line, out remainingComment);
									assignmentPart += line;
									int openCurlyBraceIndex = assignmentPart.IndexOf('{');

									// GetClosingIndex succeeding means the collected text now
									// holds the whole brace block of the nested lambda, and line x
									// holds its closing brace.
									if (Brackets.GetClosingIndex(assignmentPart, openCurlyBraceIndex) > -1)
									{
										string remainingLine = "";

										// If the line with the closing brace does not end the
										// statement, the lines up to and including the next one
										// ending in ';' are folded into line x and removed from
										// the list.
										if (!TextHelper.EndsWith(line, ';'))
										{
											string lineSuffixAddition = "";

											// j is never incremented, because each RemoveAt shifts
											// the following line into position j.
											for (int j = x + 1; j < linesOfCode.Count;)
											{
												string nextLine = linesOfCode[j].TrimEnd();
												string remainingCommentNextLine;
												Comments.RemoveCommentFromEndOfLine(ref nextLine, out remainingCommentNextLine);

												if (TextHelper.EndsWith(nextLine, ';') && !StringHelper.StartsWith(nextLine, 0, Comments.LineCommentToken, true, true, true))
												{
													string tempNextLine = nextLine.TrimStart();
													string newLambda = lambda + assignmentPart + tempNextLine;
													// GetExpressionAfter measures how much of the joined
													// text forms one expression. If that is shorter than
													// the joined text, the statement ends partway
													// through the ';' line. The part that belongs to the
													// expression is appended to line x, and the rest
													// becomes remainingLine, written after the closing
													// '}' inserted below.
													string tempNewLambda = CodeParser.GetExpressionAfter(newLambda, -1, ExpressionType.None);

													if (tempNewLambda.Length < newLambda.Length)
													{
														// Example: if the joined text is 10 characters
														// longer than the expression found, the last 10
														// characters of tempNextLine stay out of
														// lineSuffixAddition and become remainingLine.
														lineSuffixAddition = tempNextLine.Substring(0, tempNextLine.Length - (newLambda.Length - tempNewLambda.Length));
														remainingLine = tempNextLine.Substring(lineSuffixAddition.Length);
													}
													else
														lineSuffixAddition += tempNextLine;

													linesOfCode.RemoveAt(j);

													// A comment removed from the folded line is put back
													// at the end with CommentMarker so it is not lost.
													if (remainingCommentNextLine.Length > 0)
														lineSuffixAddition = lineSuffixAddition + " " + Comments.CommentMarker + remainingCommentNextLine;

													break;
												}

												lineSuffixAddition += nextLine.TrimStart();
												linesOfCode.RemoveAt(j);
											}

											if (lineSuffixAddition.Length > 0)
												linesOfCode[x] = line + lineSuffixAddition + ";";
										}

										// The current line keeps everything up to and including
										// the arrow; the body and what followed it move to the
										// inserted lines.
										stringToConvert = stringToConvert.Substring(0, after);
										string tabs = StringHelper.CurrentIndentation;

										// The closing line goes in at x + 1 before anything is
										// inserted at i + 1. Since x is greater than i, the later
										// inserts at the smaller index leave it in place; the
										// reverse order would shift x by two.
										if (remainingLine.Length > 0)
											linesOfCode.Insert(x + 1, tabs + "}" + remainingLine);
										else
											linesOfCode.Insert(x + 1, tabs + "};");

										// Both inserts use position i + 1, so the line inserted
										// second ends up first, giving "{" and then the indented
										// body.
										linesOfCode.Insert(i + 1, tabs + CommonTokens.Tab + lambda.TrimStart());
										linesOfCode.Insert(i + 1, tabs + "{");
										break;
									}
								}
							}
						}
						else
						{
							// In this branch the whole body sits on this line. stringAfterLambda
							// keeps what followed the body, such as the ");" closing the call the
							// lambda was passed to, and it becomes the tail of the closing brace
							// line.
							int returnIndex = TextHelper.IndexOf(stringToConvert, lambda, index + 2);
							string stringAfterLambda;

							if (returnIndex + lambda.Length < stringToConvert.Length)
								stringAfterLambda = stringToConvert.Substring(returnIndex + lambda.Length);
							else
								stringAfterLambda = "";

							// The body becomes a statement on its own line, so it must end with
							// ';'.
							if (!TextHelper.EndsWith(lambda, ';'))
								lambda += ";";

							// Decides whether an expression body yields a value and so needs a
							// return. temp is the leading expression of the trimmed body, and the
							// checks run only when something, at least the ';', follows it.
							if (!StringHelper.StartsWith(lambda, 0, "return", true, true, true))
							{
								string tempLambda = lambda.Trim();
								string temp = CodeParser.GetExpressionAfter(tempLambda, -1, ExpressionType.None).Trim();

								if (temp.Length > 0)
								{
									int tempLength = temp.Length;

									if (tempLength < tempLambda.Length)
									{
										bool returnStatementAdded = false;

										// The body is just that expression and its ';'. A return
										// is added only when TypeInfo.TryGetVariableType finds a
										// type for the expression; when it finds none, the body
										// stays a plain statement.
										if (temp == tempLambda.TrimEnd(';', ' '))
										{
											string variableType, variableTypeArguments, variableArraySuffix;

											if (TypeInfo.TryGetVariableType(temp, out variableType, out variableTypeArguments, out variableArraySuffix, false, false))
												returnStatementAdded = true;
										}
										else
										{
											// With an unparenthesised single parameter, a return
											// is added when the body starts with the parameter's
											// name and the next non-space character after that
											// name in the line is ')' or ','.
											if (StringHelper.GetPreviousNonWhiteSpaceChar(stringToConvert, index - 1) != ')')
											{
												string previousToken = Tokens.GetTokenBefore(stringToConvert, index - 1);

												if (StringHelper.StartsWith(stringToConvert, after, previousToken, true, true, true))
												{
													int index2 = TextHelper.IndexOf(stringToConvert, previousToken, index) + previousToken.Length;
													char charAfterToken = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, index2);

													if (charAfterToken == ')' || charAfterToken == ',')
														returnStatementAdded = true;
												}
											}

											if (!returnStatementAdded)
											{
												// Otherwise the character after the leading
												// expression decides. "==" is a comparison and gets
												// a return; a lone '=' is an assignment and does
												// not. '+', '-', '*', '/', '&', '|' and '^' get a
												// return unless followed by '=', which makes a
												// compound assignment such as "+=". '<', '>', '!'
												// and '~' always get one. Example: when the leading
												// expression of "x + 1;" is "x", the '+' is followed
												// by '1', so the body becomes "return x + 1;".
												char charAfterExpression = StringHelper.GetNextNonWhiteSpaceChar(tempLambda, tempLength);

												switch (charAfterExpression)
												{
													case '=':
														int indexOfEqualsSign = tempLambda.IndexOf(charAfterExpression, tempLength);

														if (StringHelper.GetNextNonWhiteSpaceChar(tempLambda, indexOfEqualsSign + 1) == '=')
															returnStatementAdded = true;

														break;
													case '+':
													case '-':
													case '*':
													case '/':
													case '&':
													case '|':
													case '^':
														int indexOfOperatorSign = tempLambda.IndexOf(charAfterExpression, tempLength);

														if (StringHelper.GetNextNonWhiteSpaceChar(tempLambda, indexOfOperatorSign + 1) == '=')
														{
															// A compound assignment such as "x += 1" is a
															// statement; break leaves the switch with no return
															// added.
															returnStatementAdded = false;
															break;
														}

														returnStatementAdded = true;
														break;
													case '<':
													case '>':
													case '!':
													case '~':
														returnStatementAdded = true;
														break;
												}
											}
										}

										if (returnStatementAdded)
											lambda = "return " + lambda.TrimStart();
									}
								}
							}

							// Same layout as the brace-block branch: the line is cut after the
							// arrow and three lines are inserted after line i. The last of them
							// carries any text that followed the body, so "}" plus ");" gives
							// "});". Without trailing text the closing line is "};".
							stringToConvert = stringToConvert.Substring(0, after);
							string tabs2 = StringHelper.CurrentIndentation;

							if (stringAfterLambda.Trim().Length > 0)
								linesOfCode.Insert(i + 1, tabs2 + "}" + stringAfterLambda.TrimStart());
							else
								linesOfCode.Insert(i + 1, tabs2 + "};");

							linesOfCode.Insert(i + 1, tabs2 + CommonTokens.Tab + lambda.TrimStart());
							linesOfCode.Insert(i + 1, tabs2 + "{");
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits a comma-separated declaration or assignment into one statement per line, reusing
		/// the text before the first variable name as the prefix of every later part. Example: "int
		/// a = 1, b = 2;" keeps "int a = 1;" in stringToConvert and inserts "int  b = 2;" after it,
		/// keeping the space that followed the comma. index is advanced once per inserted line, so
		/// on return it points at the last one.
		/// </summary>
		public static void ConvertMultiAssignmenSingleLineToMultipleLines(ref string stringToConvert, ref int index, List<string> linesOfCode)
		{
			string[] assignments = StringHelper.Split(stringToConvert, ',', false);

			if (assignments.Length > 1)
			{
				// The first variable name is the token before '=', or the last token of the first
				// part when there is no '='. Everything before that name, such as "int " in "int a
				// = 1", becomes the shared prefix.
				int indexOfEqualSign = assignments[0].IndexOf('=');
				string originalVariable;

				if (indexOfEqualSign > -1)
				{
					string tempVariable = Tokens.GetTokenBefore(assignments[0].Substring(0, indexOfEqualSign), -1);
					int assignmentIndex = TextHelper.LastIndexOf(assignments[0], tempVariable, indexOfEqualSign);
					originalVariable = assignments[0].Substring(0, assignmentIndex);
				}
				else
				{
					string tempVariable = Tokens.GetTokenBefore(assignments[0], -1);
					int assignmentIndex = TextHelper.LastIndexOf(assignments[0], tempVariable);
					originalVariable = assignments[0].Substring(0, assignmentIndex);
				}

				// The first part came before a comma, so it never carried the ';'.
				stringToConvert = assignments[0] + ";";

				for (int i = 1; i < assignments.Length; i++)
				{
					string copy = originalVariable + assignments[i];

					if (!TextHelper.EndsWith(copy, ';'))
						copy += ";";

					index++;
					linesOfCode.Insert(index, copy);
				}
			}
		}

		/// <summary>
		/// Wraps a switch section in braces when it declares a variable at its top level. C++
		/// rejects a jump to a later case label that skips an initialised declaration, so such a
		/// section needs its own scope. Nothing happens if the first code line after startIndex is
		/// already "{"; languages other than C# and Java return at once.
		/// </summary>
		public static void WrapSwitchSectionInCurlyBraces(string stringToConvert, List<string> linesOfCode, int startIndex, ref int index)
		{
			int result;

			if (App.CSharpLanguage)
				result = CodeParser.GetNextCodeLineIndex(linesOfCode, startIndex + 1, true);
			else if (App.JavaLanguage)
				result = CodeParser.GetNextNonCommentLineIndex(linesOfCode, startIndex + 1);
			else
				return;

			if (result > -1)
			{
				string line = linesOfCode[result].Trim();
				string commentRemoved;
				Comments.RemoveCommentFromEndOfLine(ref line, out commentRemoved);
				int endIndex;

				// The closing brace is inserted first, at the line that ends the section. Then
				// index moves forward and the opening brace goes directly after it, and the caller
				// continues from the new "{" line through the ref parameter.
				if (line != "{" && DoesMethodBodyNeedToBeWrappedInCurlyBraces(linesOfCode, startIndex, out endIndex) && endIndex > -1)
				{
					string tempOriginalStatementIndentation = StringHelper.GetIndentation(stringToConvert);
					linesOfCode.Insert(endIndex, tempOriginalStatementIndentation + "}");
					index++;
					linesOfCode.Insert(index, tempOriginalStatementIndentation + "{");
				}
			}
		}

		/// <summary>
		/// Scans the lines after startIndex for the end of one switch section and reports whether
		/// the section declares a variable outside any nested braces. The counter starts at level
		/// 1, inside the switch body. endIndex becomes the first line that closes the switch, or
		/// that starts with case or default at level 1. If the list ends first, endIndex stays -1
		/// and the caller does nothing.
		/// </summary>
		private static bool DoesMethodBodyNeedToBeWrappedInCurlyBraces(List<string> linesOfCode, int startIndex, out int endIndex)
		{
			endIndex = -1;
			bool isSingleColonStatement = false;
			CurlyBraceCounter curlyBraceCounter = new CurlyBraceCounter(1);

			for (int i = startIndex + 1; i < linesOfCode.Count; i++)
			{
				string line = linesOfCode[i].Trim();

				if (line.Length == 0 || TextHelper.StartsWith(line, Comments.LineCommentToken))
					continue;

				string commentRemoved;
				Comments.RemoveCommentFromEndOfLine(ref line, out commentRemoved);

				bool returnTheValue;

				// CheckForCurlyBraces returns true for lines it handled as braces. returnTheValue
				// set means the switch's own closing brace was reached, which also ends the last
				// section.
				if (curlyBraceCounter.CheckForCurlyBraces(line, out returnTheValue))
				{
					if (returnTheValue)
					{
						endIndex = i;
						return isSingleColonStatement;
					}
				}
				else if (curlyBraceCounter.CurlyBraceLevel == 1)
				{
					if (StringHelper.StartsWith(line, 0, "case", false, false, true))
					{
						endIndex = i;
						return isSingleColonStatement;
					}
					else if (StringHelper.StartsWith(line, 0, "default", false, false, true))
					{
						endIndex = i;
						return isSingleColonStatement;
					}

					// Declarations inside nested blocks are not counted, because those blocks
					// already have their own scope.
					if (App.CSharpLanguage)
					{
						bool expressionStatement;
						if (CodeParser.IsCSharpVariableDeclaration(line, out expressionStatement))
							isSingleColonStatement = true;
					}
					else if (App.JavaLanguage && CodeParser.IsJavaVariableDeclaration(line))
						isSingleColonStatement = true;
				}
			}

			return isSingleColonStatement;
		}

		/// <summary>
		/// Writes cleanup code for variables leaving scope. The list is walked backwards, so later
		/// declarations are cleaned up first. For a return, every variable with a Cleanup is
		/// written whatever its scope, using returnIndentation. Otherwise only variables at
		/// scopeLevel or deeper are written, and shallower ones are Reset. cleanupWritten is passed
		/// by ref to every Write call in the loop.
		/// </summary>
		public static void WriteCleanupCode(List<VariableData> variables, int scopeLevel, StringBuilder sb, bool isReturn, string returnIndentation, bool isBreak)
		{
			bool cleanupWritten = false;

			for (int i = variables.Count - 1; i >= 0; i--)
			{
				if (variables[i].Cleanup != null)
				{
					string name;

					// ActualName, when set, wins over Name as the emitted identifier;
					// GetDestructorStatements uses the same rule.
					if (variables[i].ActualName.Length > 0)
						name = variables[i].ActualName;
					else
						name = variables[i].Name;

					if (isReturn)
						variables[i].Cleanup.Write(sb, name, variables[i].TypeData.IsArray, ref cleanupWritten, isReturn, returnIndentation, false, scopeLevel);
					else if (variables[i].ScopeLevel >= scopeLevel)
						variables[i].Cleanup.Write(sb, name, variables[i].TypeData.IsArray, ref cleanupWritten, false, "", isBreak, scopeLevel);
					else
						variables[i].Cleanup.Reset();
				}
			}
		}

		/// <summary>
		/// Builds the delete statements a destructor needs for the current class's fields. Returns
		/// null when there are no class variables at all or none recorded for the current class;
		/// otherwise returns a list, which can be empty. Static fields, this, base and fields with
		/// aliases are skipped. Arrays get "delete[]" unless arrays become vectors. Other fields
		/// get "delete" when GetPointerSuffix says their type is held by pointer. Statements follow
		/// field declaration order.
		/// </summary>
		public static List<string> GetDestructorStatements(Dictionary<string, List<VariableData>> classVariables)
		{
			if (classVariables.Count == 0)
				return null;

			string className = ConversionState.Instance.CurrentClassFullName;

			if (classVariables.ContainsKey(className))
			{
				List<string> statements = new List<string>();

				foreach (VariableData variable in classVariables[className])
				{
					if (!variable.IsStatic && variable.Name != "this" && variable.Name != "base" && variable.Aliases.Count == 0)
					{
						if (variable.TypeData.IsArray)
						{
							if (!Options.CPlusPlus.UseVectorsForArrays)
							{
								if (variable.ActualName.Length > 0)
									statements.Add("delete[] " + variable.ActualName + ";");
								else
									statements.Add("delete[] " + variable.Name + ";");
							}
						}
						else if (GetPointerSuffix(variable.TypeData.TypeName, false).Length > 0)
						{
							if (variable.ActualName.Length > 0)
								statements.Add("delete " + variable.ActualName + ";");
							else
								statements.Add("delete " + variable.Name + ";");
						}
					}
				}

				return statements;
			}

			return null;
		}

		/// <summary>
		/// Puts a space on each side of a single '&amp;' outside quotes and leaves "&amp;&amp;" and
		/// "&amp;=" alone. Example: "int&amp;x" becomes "int &amp; x". A match at position 0 ends
		/// the loop, which keeps the index - 1 read below in range.
		/// </summary>
		public static void FormatAmpersandSpacing(ref string stringToConvert)
		{
			int index = -1;

			while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, '&', index + 1)) > 0)
			{
				if (index + 1 < stringToConvert.Length)
				{
					// For "&&", index is moved onto the second '&', so the next search starts
					// after the pair.
					if (stringToConvert[index + 1] == '&')
					{
						index++;
						continue;
					}

					if (stringToConvert[index + 1] == '=')
						continue;
				}

				if (index + 1 < stringToConvert.Length && stringToConvert[index + 1] != ' ')
					stringToConvert = stringToConvert.Insert(index + 1, " ");

				// After this insert, index points at the new space and the '&' sits one further
				// on. The next search therefore finds the same '&' again, but both neighbours are
				// spaces by then, so that pass changes nothing.
				if (stringToConvert[index - 1] != ' ')
					stringToConvert = stringToConvert.Insert(index, " ");
			}
		}

		/// <summary>
		/// Same spacing as FormatAmpersandSpacing, applied to '*'. It skips "*=" and, in Java, a
		/// '*' directly before ';'. A '*' at the end of the line only gets a space before it.
		/// </summary>
		public static void FormatAsteriskSpacing(ref string stringToConvert)
		{
			int index = -1;

			while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, '*', index + 1)) > 0)
			{
				if (index + 1 >= stringToConvert.Length || stringToConvert[index + 1] != '=' && (!App.JavaLanguage || stringToConvert[index + 1] != ';'))
				{
					if (index + 1 < stringToConvert.Length && stringToConvert[index + 1] != ' ')
						stringToConvert = stringToConvert.Insert(index + 1, " ");

					if (stringToConvert[index - 1] != ' ')
						stringToConvert = stringToConvert.Insert(index, " ");
				}
			}
		}

		/// <summary>
		/// Destructors are generated only when the option asks for them and smart pointers are off;
		/// with smart pointers, ownership and deletion are left to the smart pointer.
		/// </summary>
		public static bool AddDestructors => Options.CPlusPlus.GenerateDestructors && !Options.CPlusPlus.UseSmartPointers;

		/// <summary>
		/// Writes a public virtual destructor for the current class into sb, at most once per
		/// class, and returns true when it did. The body comes from
		/// SymbolTable.Instance.DestructorStatements; if there are none, nothing is written. An
		/// access line is added only when previousAccess differs, and it is outdented one tab
		/// because access labels sit one level left of members. virtual makes deletion through a
		/// base-class pointer run the derived destructor.
		/// </summary>
		public static bool AddDestructor(StringBuilder sb, ref string previousAccess, string tabs)
		{
			if (ConversionState.Instance.GetCurrentClassName().Length > 0 && AddDestructors && !CurrentClassHasDestructor)
			{
				List<string> statements = SymbolTable.Instance.DestructorStatements;

				if (statements != null && statements.Count > 0)
				{
					string access = "public";
					string className, revisedClassName;

					if (previousAccess != access)
					{
						string accessLine = tabs + access + ":";
						accessLine = StringHelper.Outdent(accessLine, CommonTokens.Tab.Length);
						sb.Append("\r\n" + accessLine);
						previousAccess = access;
					}

					className = ConversionState.Instance.GetCurrentClassName();

					// The destructor's name must match the name the class is emitted under, so the
					// name from Naming.TryConvertName is used when there is one.
					if (Naming.TryConvertName(className, out revisedClassName))
						sb.Append("\r\n" + tabs + "virtual ~" + revisedClassName + "()\r\n" + tabs + "{");
					else
						sb.Append("\r\n" + tabs + "virtual ~" + className + "()\r\n" + tabs + "{");

					foreach (string statement in statements)
						sb.Append("\r\n" + tabs + CommonTokens.Tab + statement);

					sb.Append("\r\n" + tabs + "}\r\n");
					MarkDestructorAdded();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Records methodName for the current class, creating that class's list on first use. Names
		/// are not checked for duplicates.
		/// </summary>
		public static void AddMethodUsedAsMemberVariable(string methodName)
		{
			string className = ConversionState.Instance.CurrentClassFullName;

			if (!_methodsThatAreUsedAsMemberVariables.ContainsKey(className))
				_methodsThatAreUsedAsMemberVariables.Add(className, new List<string>());

			_methodsThatAreUsedAsMemberVariables[className].Add(methodName);
		}

		/// <summary>
		/// True only when the name is recorded for the class that is current now; records for other
		/// classes don't count.
		/// </summary>
		public static bool IsMethodUsedAsMemberVariable(string methodName)
		{
			string className = ConversionState.Instance.CurrentClassFullName;

			if (_methodsThatAreUsedAsMemberVariables.ContainsKey(className) && _methodsThatAreUsedAsMemberVariables[className].Contains(methodName))
				return true;

			return false;
		}

		/// <summary>
		/// The recorded name when the current class has exactly one entry. Otherwise "", whether
		/// there are no entries or two or more, duplicates included.
		/// </summary>
		public static string SingleMethodUsedAsMemberVariable
		{
			get
			{
				string className = ConversionState.Instance.CurrentClassFullName;

				if (_methodsThatAreUsedAsMemberVariables.ContainsKey(className) && _methodsThatAreUsedAsMemberVariables[className].Count == 1)
					return _methodsThatAreUsedAsMemberVariables[className][0];

				return "";
			}
		}

		public static void ClearIgnoreMethodsList()
		{
			_ignoreMethodsList.Clear();
		}

		public static void AddToIgnoreMethodsList(string name)
		{
			_ignoreMethodsList.Add(name);
		}

		public static bool IsInIgnoreMethodsList(string name)
		{
			return _ignoreMethodsList.Contains(name);
		}

		/// <summary>
		/// True when the text at index directly follows an '=' and the token before that '=' is in
		/// the ignore list. Example: with "handler" in the list, "handler = Build()" and index at B
		/// gives true.
		/// </summary>
		public static bool IsAssignedToIgnoredName(string stringToConvert, int index)
		{
			if (StringHelper.GetPreviousNonWhiteSpaceChar(stringToConvert, index - 1) == '=')
			{
				int equalsIndex = stringToConvert.LastIndexOf('=', index - 1);
				string variable = Tokens.GetTokenBefore(stringToConvert, equalsIndex - 1);

				if (variable.Length > 0 && IsInIgnoreMethodsList(variable))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Numeric types, bool, wchar_t, the two DorbevoCoreTemp char tokens and any type the
		/// symbol table knows as an enum count as primitive here.
		/// </summary>
		public static bool IsPrimitiveType(string type)
		{
			if (TypeInfo.IsNumeric(type))
				return true;

			if (type == "bool")
				return true;

			if (type == "wchar_t")
				return true;

			if (type == "DorbevoCoreTempSignedChar" || type == "DorbevoCoreTempUnsignedChar")
				return true;

			if (SymbolTable.Instance.IsEnum(type))
				return true;

			return false;
		}

		/// <summary>
		/// Keyed by the current class's full name, the same key CurrentClassHasDestructor reads.
		/// </summary>
		public static void MarkDestructorAdded()
		{
			string className = ConversionState.Instance.CurrentClassFullName;

			if (!_classesWithDestructor.Contains(className))
				_classesWithDestructor.Add(className);
		}

		public static bool CurrentClassHasDestructor => _classesWithDestructor.Contains(ConversionState.Instance.CurrentClassFullName);

		/// <summary>
		/// C++ allows override, final, virtual and static only on the declaration inside the class,
		/// so they are removed from an out-of-class definition. The spaces in the search texts fix
		/// where each keyword may appear: override and final after other text, virtual and static
		/// before it. new is removed only for .NET sources.
		/// </summary>
		public static void RemoveModifiersFromDefinition(ref string stringToConvert)
		{
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, " override", "", false, true);
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, " final", "", false, true);

			if (App.DotNetLanguage)
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, " new", "", false, true);

			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "virtual ", "", false, true);
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "static ", "", false, true);
		}

		public static void CheckForCppKeyword(string name)
		{
			if (Keywords.IsCppKeyword(name))
				IssuesHandling.AddIssue(IssueCategory.ToDo, name + " is a keyword in C++. Change the name:");
		}

		/// <summary>
		/// True when a declaration overrides one of the root object methods. For .NET: Equals with
		/// exactly one parameter, or ToString or GetHashCode with none. For Java: equals with one,
		/// or toString, hashCode or clone with none. Parameters are the text between the first '('
		/// and its match, so "bool Equals(object obj)" counts, while "Equals(a, b)" and a
		/// parameterless Equals do not.
		/// </summary>
		public static bool IsObjectMethodOverride(string declaration, string methodName)
		{
			if (App.DotNetLanguage)
			{
				if (methodName == "Equals" || methodName == "ToString" || methodName == "GetHashCode")
				{
					int openParenthesesIndex = declaration.IndexOf('(');
					string parameters = Brackets.GetTextBetween(declaration, openParenthesesIndex);

					if (methodName == "Equals")
					{
						if (parameters.Length > 0 && StringHelper.Split(parameters, ',', false).Length == 1)
							return true;
					}
					else if (parameters.Length == 0)
						return true;
				}
			}
			else if (App.JavaLanguage)
			{
				if (methodName == "equals" || methodName == "toString" || methodName == "hashCode" || methodName == "clone")
				{
					int openParenthesesIndex = declaration.IndexOf('(');
					string parameters = Brackets.GetTextBetween(declaration, openParenthesesIndex);

					if (methodName == "equals")
					{
						if (parameters.Length > 0 && StringHelper.Split(parameters, ',', false).Length == 1)
							return true;
					}
					else if (parameters.Length == 0)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Turns an indexer on this into an operator call: "this[i]" becomes
		/// "this-&gt;operator[](i)". Each replacement removes the "this[" at that spot, so the
		/// search moves on to the next one. An unmatched '[' ends the method.
		/// </summary>
		public static void ConvertThisIndexer(ref string stringToConvert)
		{
			int index = -1;

			while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, "this[", index + 1, false, true)) > -1)
			{
				if (App.Cancel)
					return;

				int openBracketIndex = stringToConvert.IndexOf('[', index);
				int closeBracketIndex = Brackets.GetClosingIndex(stringToConvert, openBracketIndex);

				if (closeBracketIndex == -1)
					return;

				string argument = Brackets.GetTextBetween(stringToConvert, openBracketIndex, closeBracketIndex);
				stringToConvert = StringHelper.ReplaceAt(stringToConvert, openBracketIndex, 1 + closeBracketIndex - openBracketIndex, "->operator[](" + argument + ")");
			}
		}

		/// <summary>
		/// Rewrites references to the base class. Indexer uses are turned into operator calls
		/// first. Then "base.", "base-&gt;" and bare base become the base class name with '.'
		/// replaced by "::", or "__super" when no base class name is known. Example: with base
		/// class Animal, "base.Speak()" becomes "Animal::Speak()".
		/// </summary>
		public static void ConvertBaseReferences(ref string stringToConvert)
		{
			int index = -1;
			string baseClassName, qualifier;

			while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, "base[", index + 1, false, true)) > -1)
			{
				if (App.Cancel)
					return;

				int openBracketIndex = stringToConvert.IndexOf('[', index);
				int closeBracketIndex = Brackets.GetClosingIndex(stringToConvert, openBracketIndex);

				if (closeBracketIndex == -1)
					return;

				string argument = Brackets.GetTextBetween(stringToConvert, openBracketIndex, closeBracketIndex);
				// Here the whole "base[...]" becomes "base::operator[](...)", and the general
				// "base" replacement below then puts in the base class qualifier.
				stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + closeBracketIndex - index, "base::operator[](" + argument + ")");
			}

			baseClassName = ConversionState.Instance.BaseClassName;

			if (baseClassName.Length > 0)
			{
				TypeConversion.ConvertTypes(ref baseClassName);
				qualifier = baseClassName.Replace(".", "::");
			}
			else
				qualifier = "__super";

			// The dotted and arrow forms are replaced before bare base; otherwise bare base would
			// be replaced first and leave "Animal." or "Animal->" instead of "Animal::".
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "base.", qualifier + "::", true, true);
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "base->", qualifier + "::", true, true);
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "base", qualifier, true, true);
		}

		/// <summary>
		/// Records a lambda for the current file; ClearCachedDataPerFile discards it.
		/// </summary>
		public static void AddLambda(string typeName, string ownerName, string parameterList, string returnType, string declaration, bool isStatic, List<string> body)
		{
			_lambdas.Add(new LambdaVariableStructure(parameterList, returnType, declaration, typeName, ownerName, isStatic, body));
		}

		/// <summary>
		/// Wraps code in an include guard. The guard name is the file name up to its first '.',
		/// upper-cased, between the configured prefix and suffix; "widget.h" gives prefix +
		/// "WIDGET" + suffix. The output is #ifndef and #define, the code, then an #endif that
		/// repeats the guard name in a comment.
		/// </summary>
		public static string AddHeaderGuard(string code, string fileName)
		{
			int dotIndex = fileName.IndexOf('.');
			string name;

			if (dotIndex == -1)
				name = fileName;
			else
				name = fileName.Substring(0, dotIndex);

			string guard = Options.CPlusPlus.HeaderGuardPrefix + name.ToUpper() + Options.CPlusPlus.HeaderGuardSuffix;
			return "#ifndef " + guard + "\r\n#define " + guard + "\r\n\r\n" + code + "\r\n\r\n#endif\t//#ifndef " + guard + "\r\n";
		}

		/// <summary>
		/// Adds ".0" to integer literals with an F suffix so they become C++ floating literals:
		/// "3F" becomes "3.0F". Hex literals are skipped because there F is a digit, and so are
		/// numbers that already contain '.'. A match preceded by '_' or by an identifier character,
		/// as in x3F, is part of a name and is left alone unless the number starts with a sign.
		/// </summary>
		public static void FormatFloatLiterals(ref string stringToConvert)
		{
			for (int digit = 0; digit <= 9; digit++)
			{
				string suffix = digit.ToString() + "F";
				int index = -1;

				while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, suffix, index + 1, true, false)) > -1)
				{
					if (App.Cancel)
						return;

					// GetTrailingNumber reads the number that ends at the suffix digit, and
					// numberStart is where it begins. A number that starts at position 0 is not
					// changed.
					string number = Literals.GetTrailingNumber(stringToConvert.Substring(0, index + 1));
					int numberStart = index + 1 - number.Length;

					if (numberStart > 0 && stringToConvert[numberStart - 1] != '_')
					{
						if (stringToConvert[numberStart] == '-' || stringToConvert[numberStart] == '+' || !Tokens.IsIdentifierChar(stringToConvert[numberStart - 1]))
						{
							if (!(TextHelper.StartsWith(number, "0x") || TextHelper.StartsWith(number, "0X")) && number.IndexOf('.') == -1)
								stringToConvert = stringToConvert.Insert(index + 1, ".0");
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as FormatFloatLiterals, for double suffixes: D, or R for Visual Basic. Example:
		/// "2D" becomes "2.0D".
		/// </summary>
		public static void FormatDoubleLiterals(ref string stringToConvert)
		{
			for (int digit = 0; digit <= 9; digit++)
			{
				string suffix;

				if (App.VBLanguage)
					suffix = digit.ToString() + "R";
				else
					suffix = digit.ToString() + "D";

				int index = -1;

				while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, suffix, index + 1, true, false)) > -1)
				{
					if (App.Cancel)
						return;

					string number = Literals.GetTrailingNumber(stringToConvert.Substring(0, index + 1));
					int numberStart = index + 1 - number.Length;

					if (numberStart > 0 && stringToConvert[numberStart - 1] != '_')
					{
						if (stringToConvert[numberStart] == '-' || stringToConvert[numberStart] == '+' || !Tokens.IsIdentifierChar(stringToConvert[numberStart - 1]))
						{
							if (!(TextHelper.StartsWith(number, "0x") || TextHelper.StartsWith(number, "0X")) && number.IndexOf('.') == -1)
								stringToConvert = stringToConvert.Insert(index + 1, ".0");
						}
					}
				}
			}
		}

		/// <summary>
		/// Asks each recorded lambda in turn and returns the first owner found. found is false and
		/// the result "" when none matches.
		/// </summary>
		public static string FindContainingType(string typeName, bool includeNested, out bool found)
		{
			foreach (LambdaVariableStructure lambda in _lambdas)
			{
				string owner = lambda.FindContainingType(typeName, out found);

				if (found)
					return owner;
			}

			found = false;
			return "";
		}

		/// <summary>
		/// Qualifies a nested type name used as the first token of a declaration; lines starting
		/// with void or array&lt; are skipped. The token is replaced when the type is not known, a
		/// recorded lambda owns it, and the current class is that owner or nested in it. The
		/// replacement is owner plus nested name in "::" form, with the current namespace prefix
		/// removed. Example: owner "App.Outer", namespace "App" and nested name "Inner" give
		/// "Outer::Inner".
		/// </summary>
		public static void QualifyNestedTypeName(ref string stringToConvert)
		{
			if (!StringHelper.StartsWith(stringToConvert, 0, "void ", true, true, true) && !StringHelper.StartsWith(stringToConvert, 0, "array<", true, true, true))
			{
				string type = Tokens.GetTokenAt(stringToConvert.TrimStart(), 0);

				if (type.Length > 0 && !TypeInfo.IsKnownType(type) && ConversionState.Instance.CurrentClassFullName.Length > 0)
				{
					bool found;
					string owner = FindContainingType(type, false, out found);

					if (found && owner.Length > 0)
					{
						if (ConversionState.Instance.CurrentClassFullName == owner || TextHelper.StartsWith(ConversionState.Instance.CurrentClassFullName, owner + "."))
						{
							string nestedName = CodeParser.GetNestedTypeName(type);

							if (nestedName.Length > 0)
							{
								string qualifiedName = owner + "." + nestedName;
								string namespaceName = ConversionState.Instance.NamespaceName;

								if (TextHelper.StartsWith(qualifiedName, namespaceName + "."))
									qualifiedName = qualifiedName.Substring(namespaceName.Length + 1);

								if (qualifiedName.Length > type.Length)
									stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, type, qualifiedName.Replace(".", "::"), false, true);
							}
						}
					}
				}
			}
		}

		private static bool IsCommonMethodName(string name)
		{
			return _ignoreMethodsCommonList.Contains(name);
		}

		/// <summary>
		/// True when the line uses the word new before any '=' and before any ':'. Example: "new
		/// Foo().Run();" gives true, while "x = new Foo();" gives false.
		/// </summary>
		public static bool IsNewExpressionStatement(string stringToConvert)
		{
			int newIndex = StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "new", 0, true);

			if (newIndex > -1)
			{
				int equalsIndex = stringToConvert.IndexOf('=');
				int colonIndex = stringToConvert.IndexOf(':');

				if (equalsIndex == -1 || newIndex < equalsIndex)
				{
					if (colonIndex == -1 || newIndex < colonIndex)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Attaches a pointer marker to the type side or to the name side according to the option:
		/// "*" gives "* " or " *".
		/// </summary>
		public static string FormatPointerSuffix(string pointer)
		{
			if (Options.CPlusPlus.AttachPointerToType)
				return pointer + " ";

			return " " + pointer;
		}

		/// <summary>
		/// Decides how a type is held. Trailing template arguments are ignored, so
		/// "List&lt;int&gt;" is judged as "List". Out parameters get "&amp;" for value types and
		/// "*&amp;", a reference to a pointer, for others. Otherwise void, auto, value types and
		/// generic type parameters get "", and everything else is held by pointer with "*".
		/// </summary>
		public static string GetPointerSuffix(string type, bool isOutParameter)
		{
			if (TextHelper.EndsWith(type, '>'))
			{
				int openAngleBracketIndex = Brackets.GetOpeningIndex(type, type.Length - 1);

				if (openAngleBracketIndex > -1)
					type = type.Substring(0, openAngleBracketIndex).TrimEnd();
			}

			if (isOutParameter)
			{
				if (ValueTypes.IsValueType(type))
					return "&";

				return "*&";
			}

			if (type == "void")
				return "";

			if (type == "auto")
				return "";

			if (ValueTypes.IsValueType(type))
				return "";

			if (Generics.IsTypeParameter(type))
				return "";

			return "*";
		}

		/// <summary>
		/// Returns the first of public, private and protected found as a whole word outside quotes,
		/// checked in that order, or "" when none is present. A line containing both protected and
		/// public gives public.
		/// </summary>
		public static string GetAccessModifier(string stringToConvert)
		{
			string access = "public";

			if (StringHelper.IndexOfWordOutsideQuotes(stringToConvert, access, 0, true) > -1)
				return access;

			access = "private";

			if (StringHelper.IndexOfWordOutsideQuotes(stringToConvert, access, 0, true) > -1)
				return access;

			access = "protected";

			if (StringHelper.IndexOfWordOutsideQuotes(stringToConvert, access, 0, true) > -1)
				return access;

			return "";
		}

		public static bool IsAccessSpecifierLine(string line)
		{
			if (line.Trim() == "public:")
				return true;

			if (line.Trim() == "private:")
				return true;

			if (line.Trim() == "protected:")
				return true;

			return false;
		}

		/// <summary>
		/// Dereferences this where it is used as a value: "return this;" becomes "return *this;".
		/// Occurrences followed by '.' or '-' are member accesses and are left alone, and so is a
		/// this that ends the line. index moves past the inserted '*' before the next search.
		/// </summary>
		public static void DereferenceThis(ref string stringToConvert)
		{
			int index = -1;

			while ((index = StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "this", index + 1, true)) > -1)
			{
				if (App.Cancel)
					return;

				if (index + "this".Length < stringToConvert.Length && stringToConvert[index + "this".Length] != '.' && stringToConvert[index + "this".Length] != '-')
				{
					stringToConvert = stringToConvert.Insert(index, "*");
					index++;
				}
			}
		}

		/// <summary>
		/// Builds the array&lt;...&gt; type text for a type with an array suffix. Trailing template
		/// arguments are dropped from type because typeArguments supplies them. Bracket groups are
		/// counted, using parentheses for VB syntax; no group gives "". One group gives
		/// array&lt;T&gt;, or array&lt;T, rank&gt; when it contains commas, and Java always gets
		/// rank 1. Several groups give nested arrays in which every inner array is held by pointer.
		/// </summary>
		public static string GetArrayTypeDeclaration(string type, string arraySuffix, string typeArguments, string pointer)
		{
			bool useParentheses;
			int dimensionGroups, openAngleBracketIndex;

			if (TextHelper.EndsWith(type, '>'))
			{
				openAngleBracketIndex = Brackets.GetOpeningIndex(type, type.Length - 1);

				if (openAngleBracketIndex > -1)
					type = type.Substring(0, openAngleBracketIndex).TrimEnd();
			}

			if (App.VBSyntax && TextHelper.StartsWith(arraySuffix, '('))
			{
				useParentheses = true;
				dimensionGroups = Brackets.CountGroups(arraySuffix, BracketType.Round);
			}
			else
			{
				useParentheses = false;
				dimensionGroups = Brackets.CountGroups(arraySuffix, BracketType.Square);
			}

			if (dimensionGroups == 0)
				return "";

			int rank;

			if (dimensionGroups == 1)
			{
				if (App.JavaLanguage)
					return "array<" + type.Replace(".", "::") + typeArguments + pointer + ">";

				// Rank is the number of comma-separated parts. "[,]" loses its '[' to become ",]",
				// which splits into two parts, so rank is 2 and the result is "array<int, 2>".
				if (useParentheses)
					rank = StringHelper.Split(arraySuffix.Replace("(", ""), ',', false).Length;
				else
					rank = StringHelper.Split(arraySuffix.Replace("[", ""), ',', false).Length;

				if (rank == 1)
					return "array<" + type.Replace(".", "::") + typeArguments + pointer + ">";

				return "array<" + type.Replace(".", "::") + typeArguments + pointer + ", " + rank.ToString() + ">";
			}

			List<string> groups;

			if (useParentheses)
				groups = Brackets.GetGroups(arraySuffix, BracketType.Round);
			else
				groups = Brackets.GetGroups(arraySuffix, BracketType.Square);

			string prefix = "";
			string suffix = "";

			// Groups are read from the last one backwards, so the last bracket group becomes the
			// innermost type. Example: int with "[][,]" takes level 1 from "[,]" (rank 2) and
			// level 2 from "[]", producing "array<array<int, 2>*>".
			for (int level = 1; level <= dimensionGroups; level++)
			{
				prefix += "array<";

				if (level > 1)
					suffix += "*";

				int groupRank;

				if (useParentheses)
					groupRank = StringHelper.Split(groups[dimensionGroups - level].Replace("(", ""), ',', false).Length;
				else
					groupRank = StringHelper.Split(groups[dimensionGroups - level].Replace("[", ""), ',', false).Length;

				if (groupRank > 1)
					suffix = suffix + ", " + groupRank.ToString();

				suffix += ">";
			}

			return prefix + type.Replace(".", "::") + typeArguments + pointer + suffix;
		}

		/// <summary>
		/// Converts string method calls, including calls made directly on string literals. The
		/// first pass hands each name in StringMethods.Names, found as a word, to
		/// StringMethodConversion.ConvertCall. The second pass walks the literals: VB char literals
		/// such as "x"c are skipped, and a ".ToString()" directly after a literal is dropped.
		/// </summary>
		public static void ConvertStringLiteralMethodCalls(ref string stringToConvert, List<string> linesOfCode, int lineIndex)
		{
			int index;

			foreach (string methodName in StringMethods.Names)
			{
				int start = -1;

				while ((start = StringHelper.IndexOfWordOutsideQuotes(stringToConvert, methodName, start + 1, true)) > -1)
				{
					if (App.Cancel)
						return;

					int end = start + methodName.Length;
					StringMethodConversion.ConvertCall(ref stringToConvert, methodName, ref start, ref end, true);
				}
			}

			index = -1;

			while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, "\"", index + 1, false, true)) > -1)
			{
				if (App.Cancel)
					return;

				int closingQuoteIndex = StringHelper.GetClosingDoubleQuoteIndex(stringToConvert, index);

				if (App.VBLanguage && closingQuoteIndex + 1 < stringToConvert.Length)
				{
					if (stringToConvert[closingQuoteIndex + 1] == 'c' || stringToConvert[closingQuoteIndex + 1] == 'C')
					{
						index = closingQuoteIndex;
						continue;
					}
				}

				if (closingQuoteIndex + 1 < stringToConvert.Length)
				{
					bool followedByDot = stringToConvert[closingQuoteIndex + 1] == '.';

					if (followedByDot && StringHelper.StartsWith(stringToConvert, closingQuoteIndex + 1, ".ToString()", false, true, true))
					{
						stringToConvert = stringToConvert.Remove(closingQuoteIndex + 1, ".ToString()".Length);
						index = closingQuoteIndex;
						continue;
					}

					// The literal is swapped for the identifier uniquetempvar so ConvertCall can
					// treat it like a variable. Afterwards "uniquetempvar." becomes
					// "(std::wstring(literal))." so a member call works on a string object, and
					// any remaining uniquetempvar is turned back into the literal.
					string literal = stringToConvert.Substring(index, 1 + closingQuoteIndex - index);
					stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, literal.Length, "uniquetempvar");
					int literalEnd = index + "uniquetempvar".Length;
					int literalStart = index;
					StringMethodConversion.ConvertCall(ref stringToConvert, "uniquetempvar", ref literalStart, ref literalEnd, true);
					stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "uniquetempvar.", "(std::wstring(" + literal + ")).", true, true);
					stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "uniquetempvar", literal, true, true);
					// index is set to the literal's opening quote in the rewritten line and
					// closingQuoteIndex to its end, so for a literal with no dot after it the scan
					// resumes after its closing quote.
					index = StringHelper.IndexOfOutsideQuotes(stringToConvert, "\"", index, false, true);
					closingQuoteIndex = index + literal.Length - 1;

					if (followedByDot)
						continue;
				}

				index = closingQuoteIndex;
			}
		}

		/// <summary>
		/// Chooses C++ member access for each '.' outside quotes: "::" for namespaces, types and
		/// static members, "-&gt;" for objects held by pointer, or the '.' stays for values. The
		/// checks run from cheap text patterns to symbol table lookups, and the first one that
		/// decides wins. Each replacement adds one character, and the next search begins at the
		/// second character of "::" or "-&gt;", so that spot is not matched again.
		/// </summary>
		public static void ConvertMemberAccessOperators(ref string stringToConvert)
		{
			int index = -1;

			while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, '.', index + 1)) > -1)
			{
				if (App.Cancel)
					return;

				// A '.' at the start has no qualifier to judge.
				if (index == 0)
					continue;

				// A '.' right after '>' follows a template type, as in "Foo<int>.Bar", which is
				// scope access.
				if (stringToConvert[index - 1] == '>')
				{
					stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
					continue;
				}

				string qualifier = CodeParser.GetExpressionBefore(stringToConvert, index, ExpressionType.None).Trim();

				if (qualifier.Length == 0)
					continue;

				// Strips a leading cast: for "(Foo)x" the qualifier becomes "x". When the closing
				// parenthesis is the last character, as in "((Foo)x)", the qualifier stays as it
				// is.
				if (qualifier[0] == '(')
				{
					int closeParenthesesIndex = Brackets.GetClosingIndex(qualifier, 0);

					if (closeParenthesesIndex > -1 && closeParenthesesIndex < qualifier.Length - 1 && Tokens.IsIdentifierStart(StringHelper.GetNextNonWhiteSpaceChar(qualifier, closeParenthesesIndex + 1)))
						qualifier = qualifier.Substring(closeParenthesesIndex + 1).TrimStart();
				}

				// A decimal point in a number such as 3.5 is not member access.
				if (Literals.IsNumericLiteral(qualifier))
					continue;

				// For "new Foo().Bar" only the constructed type matters.
				if (TextHelper.StartsWith(qualifier, "new "))
					qualifier = qualifier.Substring("new ".Length);

				// this is a pointer in C++.
				if (qualifier == "this")
				{
					stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
					continue;
				}

				if (qualifier == Keywords.GlobalNamespaceName || qualifier == "Microsoft")
				{
					stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
					continue;
				}

				// System and System::Windows qualifiers are namespaces; other qualifiers starting
				// with System fall through to the later checks.
				if (TextHelper.StartsWith(qualifier, "System"))
				{
					if (qualifier == "System" || TextHelper.StartsWith(qualifier, "System::Windows"))
					{
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
						continue;
					}
				}
				else if (App.VBLanguage)
				{
					if (TextHelper.EndsWith(qualifier, "Properties::Settings::Default"))
					{
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
						continue;
					}

					// These VB My::Computer members are objects, so they get '->'.
					if (TextHelper.IndexOf(qualifier, "::") > -1 && TextHelper.StartsWith(qualifier, "My::Computer"))
					{
						switch (qualifier)
						{
							case "My::Computer::Audio":
							case "My::Computer::Clock":
							case "My::Computer::Info":
							case "My::Computer::Keyboard":
							case "My::Computer::Mouse":
							case "My::Computer::Network":
							case "My::Computer::Ports":
							case "My::Computer::Screen":
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
								continue;
						}
					}
				}

				// Ignored names keep their '.'.
				if (_ignoreMethodsList.Contains(qualifier))
					continue;

				string member = Tokens.GetIdentifierAt(stringToConvert, index + 1);

				// Only an identifier after the dot can be a member; anything else keeps the '.'.
				if (member.Length == 0 || !Tokens.IsIdentifier(member))
					continue;

				bool multipleFound, isExternal;

				// For Java enums, values, valueOf and static members become "::". For other
				// members, "::" is also used when the following expression resolves to a single,
				// non-external static method. Anything else keeps '.', and the remaining checks
				// are skipped.
				if (App.JavaLanguage && SymbolTable.Instance.IsEnum(qualifier))
				{
					if (member == "values" || member == "valueOf")
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
					else if (SymbolTable.Instance.IsStaticMember(qualifier + "." + member))
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
					else
					{
						string expression = CodeParser.GetExpressionAfter(stringToConvert, index, ExpressionType.None);

						if (expression.Length > 0)
						{
							MethodData enumMethod = SymbolTable.Instance.FindMethod(expression, true, out multipleFound, out isExternal);

							if (enumMethod != null && !multipleFound && !isExternal && enumMethod.IsStatic)
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
						}
					}

					continue;
				}

				string memberName = Tokens.GetIdentifierAt(member, 0);
				bool isArrayElement = false;
				bool isMethodCallResult = false;
				string baseName;

				// For an element such as "arr[i]" the base name is the array. For a call result
				// such as "foo()" the flag is set so later fallbacks don't treat the qualifier as
				// a scope. A qualifier that starts with '(' is not counted as a call.
				if (TextHelper.EndsWith(qualifier, ']'))
				{
					int openBracketIndex = Brackets.GetOpeningSquareBracketIndex(qualifier, qualifier.Length - 1);
					baseName = qualifier.Substring(0, openBracketIndex).TrimEnd();
					isArrayElement = true;
				}
				else if (TextHelper.EndsWith(qualifier, ')'))
				{
					if (!TextHelper.StartsWith(qualifier, '('))
						isMethodCallResult = true;

					baseName = qualifier;
				}
				else
				{
					baseName = qualifier;

					// SpecialNames.PointerObject always takes '->'.
					if (qualifier == SpecialNames.PointerObject)
					{
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
						continue;
					}

					// Known namespaces, static classes, Convert and built-in type names are
					// scopes, unless a local variable with the same name hides them.
					bool isStaticAccess = false;

					if (Namespaces.IsKnownNamespace(qualifier))
						isStaticAccess = true;
					else if (SymbolTable.Instance.IsStaticClass(qualifier))
						isStaticAccess = true;
					else if (baseName == "Convert" || baseName == "System::Convert")
						isStaticAccess = true;
					else if (TypeInfo.GetBasicDataType(qualifier) != BasicDataType.None)
						isStaticAccess = true;

					if (isStaticAccess && !SymbolTable.Instance.IsLocalVariable(qualifier))
					{
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
						continue;
					}
				}

				Tokens.GetBaseName(baseName, -1);

				// For VisualBasic library members, common member names use '->' unless the
				// qualifier ends in Strings; all other members use "::".
				if (App.VBLanguage && TextHelper.IndexOf(baseName, "VisualBasic::") > -1)
				{
					if (IsCommonMethodName(memberName))
					{
						if (TextHelper.EndsWith(baseName, "Strings"))
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
						else
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
					}
					else
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");

					continue;
				}

				bool isStatic = false;
				string fullTypeName = "";
				bool found = false;
				// Looks the member up as a variable first and, failing that, as a method; only a
				// single non-external match is used. Static or const members take "::", members of
				// reference types take "->", and members of value types keep '.'.
				VariableData variable = SymbolTable.Instance.FindVariable(qualifier + "." + memberName, out multipleFound, out isExternal);

				if (variable != null && !multipleFound && !isExternal)
				{
					isStatic = variable.IsStatic || variable.IsConst;
					found = true;
					fullTypeName = variable.FullTypeName;
				}
				else
				{
					string methodCall = "";
					int afterMemberIndex = index + member.Length + 1;

					// afterMemberIndex is the first character after the member name. When a '('
					// follows there, the argument list is passed to FindMethod together with the
					// name.
					if (afterMemberIndex < stringToConvert.Length && StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, afterMemberIndex) == '(')
					{
						int openParenthesesIndex = stringToConvert.IndexOf('(', afterMemberIndex);
						int closeParenthesesIndex = Brackets.GetClosingIndex(stringToConvert, openParenthesesIndex);

						if (closeParenthesesIndex > -1)
							methodCall = member + stringToConvert.Substring(openParenthesesIndex, 1 + closeParenthesesIndex - openParenthesesIndex);
					}

					if (methodCall.Length == 0)
						methodCall = member;

					MethodData method = SymbolTable.Instance.FindMethod(qualifier + "." + methodCall, true, out multipleFound, out isExternal);

					if (method != null && !multipleFound && !isExternal)
					{
						isStatic = method.IsStatic;
						found = true;
						fullTypeName = method.FullTypeName;
					}
				}

				if (found)
				{
					if (isStatic)
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
					else if (!ValueTypes.IsValueType(fullTypeName))
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");

					continue;
				}

				// Qualifiers built as "(std::wstring(...))" by ConvertStringLiteralMethodCalls are
				// string values, so their '.' stays.
				if (TextHelper.StartsWith(qualifier, "(std::string") || TextHelper.StartsWith(qualifier, "(std::wstring"))
					continue;

				// An element of something ending in "->Items" is an object held by pointer.
				if (TextHelper.EndsWith(qualifier, ']'))
				{
					int openBracketIndex = Brackets.GetOpeningIndex(qualifier, qualifier.Length - 1);

					if (openBracketIndex > -1 && TextHelper.EndsWith(qualifier.Substring(0, openBracketIndex).TrimEnd(), "->Items"))
					{
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
						continue;
					}
				}

				string typeName, typeArguments, arraySuffix;
				// Next comes the qualifier's declared type: arrays and reference types get '->',
				// and value types keep '.'. With no type found, a known namespace formed by
				// qualifier and member gives "::". The branch after that is entered unless the
				// line mentions "::const_iterator" and the member is begin or end; && binds
				// tighter than ||.
				TypeInfo.TryGetVariableType(qualifier, out typeName, out typeArguments, out arraySuffix, false, false);

				if (typeName.Length > 0)
				{
					if (arraySuffix.Length > 0 || !ValueTypes.IsValueType(typeName))
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
				}
				else if (!isMethodCallResult && !isArrayElement && Namespaces.IsKnownNamespace(qualifier + "." + memberName))
					stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
				else if (!stringToConvert.Contains("::const_iterator") || memberName != "begin" && memberName != "end")
				{
					// The remaining fallbacks run in order. A member followed by '=', a GetType()
					// call in a .NET qualifier, and a common library member name each give '->'.
					// ToString keeps '.' for VB, in any case, and for C#.
					if (IsFollowedByAssignment(stringToConvert, index, memberName))
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
					else if (App.DotNetLanguage && isMethodCallResult && StringHelper.ContainsOutsideQuotes(qualifier, -1, "GetType()", false, false, !App.VBSyntax))
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
					else if (IsCommonMethodName(memberName))
					{
						if (App.VBLanguage)
						{
							if (StringHelper.EqualsIgnoreCase(memberName, "ToString"))
								continue;
						}
						else if (App.CSharpLanguage && memberName == "ToString")
							continue;

						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "->");
					}
					else if (!App.VBLanguage || !StringHelper.EqualsIgnoreCase(memberName, "HasValue") && !StringHelper.EqualsIgnoreCase(memberName, "GetValueOrDefault"))
					{
						// For VB and C#, HasValue and GetValueOrDefault keep '.'. Any other member
						// defaults to "::" unless the qualifier is an array element or a call
						// result, contains "->" outside brackets, or has ')' right before the dot.
						if (!App.CSharpLanguage || memberName != "HasValue" && memberName != "GetValueOrDefault")
						{
							if (!isArrayElement && !isMethodCallResult && !ContainsArrowOutsideBrackets(qualifier) && stringToConvert[index - 1] != ')')
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1, "::");
						}
					}
				}
			}
		}

		/// <summary>
		/// True when some "-&gt;" lies outside round and square brackets, scanning from the end
		/// backwards. "p-&gt;items" gives true; "items[p-&gt;x]" gives false.
		/// </summary>
		private static bool ContainsArrowOutsideBrackets(string expression)
		{
			int index = expression.Length;

			while ((index = StringHelper.LastIndexOfOutsideQuotes(expression, "->", index - 1, true)) > -1)
			{
				if (!Brackets.IsInside(expression, index, BracketType.Round) && !Brackets.IsInside(expression, index, BracketType.Square))
					return true;
			}

			return false;
		}

		/// <summary>
		/// index is the '.', so the member name starts at index + 1 and index + memberName.Length +
		/// 1 is just past it. Only the next non-space character is checked.
		/// </summary>
		private static bool IsFollowedByAssignment(string stringToConvert, int index, string memberName)
		{
			if (index + 1 >= stringToConvert.Length)
				return false;

			if (index + memberName.Length + 1 >= stringToConvert.Length)
				return false;

			if (StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, index + memberName.Length + 1) == '=')
				return true;

			return false;
		}

		/// <summary>
		/// Builds a constructor member initialiser list from simple field assignments between
		/// startIndex and endIndex. Fields come from all instance fields or only initialised ones,
		/// depending on the option; with None the list stays empty. A field qualifies when a line
		/// "name = " or "this.name = " is found at nesting level 1 from startIndex, not inside an
		/// inner block. Each becomes "name(value)", joined with ", " in field-list order, and its
		/// source line is replaced by "ignore". Example: "count = 0;" gives "count(0)".
		/// </summary>
		public static void GetMemberInitializerList(ref string stringToConvert, List<string> linesOfCode, int startIndex, int endIndex, out string initializers)
		{
			initializers = "";

			if (Options.CPlusPlus.FieldInitialization == FieldInitializerOption.None)
				return;

			List<string> fieldNames;

			if (Options.CPlusPlus.FieldInitialization == FieldInitializerOption.AllInstanceFields)
				fieldNames = SymbolTable.Instance.InstanceFieldNames;
			else
				fieldNames = SymbolTable.Instance.InitializedInstanceFieldNames;

			foreach (string fieldName in fieldNames)
			{
				int lineIndex;

				if (CodeParser.FindLine(linesOfCode, fieldName + " = ", startIndex, endIndex - startIndex, false, true, out lineIndex) || CodeParser.FindLine(linesOfCode, "this." + fieldName + " = ", startIndex, endIndex - startIndex, false, true, out lineIndex))
				{
					if (Blocks.GetNestingLevel(linesOfCode, startIndex, lineIndex) == 1)
					{
						if (initializers.Length > 0)
							initializers = initializers + ", ";

						string line = linesOfCode[lineIndex].Trim();
						string comment;
						Comments.RemoveCommentFromEndOfLine(ref line, out comment);
						int equalsIndex = line.IndexOf('=');

						// For an assignment of nullptr, pointer and array fields keep nullptr.
						// Fields of other types are default-constructed, as in "name(Foo<int>())".
						// If the field isn't in the symbol table, nullptr is used.
						if (line.Substring(equalsIndex + 1).TrimStart().TrimEnd(';', ' ') == "nullptr")
						{
							string initializer;
							VariableData field = SymbolTable.Instance.FindVariable(fieldName);

							if (field != null)
							{
								if (field.TypeData.IsPointer || field.TypeData.IsArray)
									initializer = fieldName + "(nullptr)";
								else
									initializer = fieldName + "(" + field.TypeData.TypeName + field.TypeData.TypeArguments + "())";
							}
							else
								initializer = fieldName + "(nullptr)";

							initializers = initializers + initializer;
						}
						else
						{
							// Other values are converted as a declaration first so the initialiser
							// is in C++ form; the text after the converted '=' becomes the
							// argument.
							string convertedLine = StatementConverter.ConvertDeclaration(line, true, null, false);
							equalsIndex = convertedLine.IndexOf('=');
							string value = convertedLine.Substring(equalsIndex + 1).TrimStart().TrimEnd(';', ' ');
							string initializer = fieldName + "(" + value + ")";
							initializers = initializers + initializer;
						}

						// A trailing comment is kept as a block comment, since a line comment
						// would swallow the rest of the list.
						if (comment.Length > 0)
							initializers = initializers + "/* " + comment.Trim() + " */";

						// For VB, when the assignment is the line at startIndex, the "ignore" goes
						// into stringToConvert instead of the list entry.
						if (App.VBLanguage)
						{
							if (lineIndex == startIndex)
								stringToConvert = "ignore";
							else
								linesOfCode[lineIndex] = "ignore";
						}
						else
							linesOfCode[lineIndex] = "ignore";
					}
				}
			}
		}

		/// <summary>
		/// Maps a source type to its C++ form. VB open generics such as "List(Of)" become
		/// "List&lt;&gt;", and parenthesised VB types are returned as they are. Type arguments are
		/// converted, except for array, dynamic_cast and static_cast. Arrays become an
		/// array&lt;...&gt; type plus '*', and a type already ending in '*' is returned as it is.
		/// Generics get '*' unless their converted name starts with "std::", and anything else gets
		/// GetPointerSuffix. Example: "Foo&lt;int&gt;", when conversion leaves its text unchanged,
		/// gives "Foo&lt;int&gt;*".
		/// </summary>
		public static string ConvertToCppType(string type)
		{
			type = type.Trim();
			string baseType, typeArguments, arraySuffix, convertedTypeArguments;
			bool hasTypeArguments;
			string convertedType;

			if (App.VBLanguage)
			{
				if (TextHelper.EndsWith(type, "(Of )") || TextHelper.EndsWith(type, "(Of)"))
				{
					int ofIndex = TextHelper.LastIndexOf(type, "(Of");
					return type.Substring(0, ofIndex) + "<>";
				}

				if (TextHelper.StartsWith(type, '(') && TextHelper.EndsWith(type, ')'))
					return type;
			}

			CodeParser.SplitType(type, out baseType, out typeArguments, out arraySuffix);

			if (typeArguments.Length > 0)
			{
				hasTypeArguments = true;

				if (baseType != "array" && baseType != "dynamic_cast" && baseType != "static_cast")
					convertedTypeArguments = TypeConversion.ConvertTypeArguments(typeArguments);
				else
					convertedTypeArguments = typeArguments;
			}
			else
			{
				hasTypeArguments = false;
				convertedTypeArguments = "";
			}

			// Trailing '*' and spaces are trimmed so an existing pointer marker is not doubled by
			// the suffix added below.
			if (TextHelper.EndsWith(baseType, '*'))
				baseType = baseType.TrimEnd('*', ' ');

			convertedType = ValueTypes.ConvertType(baseType);

			if (arraySuffix.Length > 0)
			{
				string pointer = GetPointerSuffix(convertedType, false);
				return GetArrayTypeDeclaration(convertedType, arraySuffix, convertedTypeArguments, pointer) + "*";
			}

			if (TextHelper.EndsWith(convertedType, '*'))
				return convertedType.Replace(".", "::");

			if (hasTypeArguments)
			{
				if (TextHelper.StartsWith(convertedType, "std::"))
					return convertedType.Replace(".", "::") + convertedTypeArguments;

				return convertedType.Replace(".", "::") + convertedTypeArguments + "*";
			}

			return convertedType.Replace(".", "::") + GetPointerSuffix(convertedType, false);
		}

		/// <summary>
		/// For std containers and other std templates, reports whether the variable is set from
		/// another variable of the same base type. With an initializer, the value must be an
		/// identifier whose type matches. Without one, the next code line is checked for "name =
		/// value;"; on a match, that line becomes "ignore" and newInitializer " = value;" carries
		/// the value into the declaration. An array suffix gives false.
		/// </summary>
		public static bool IsInitializedFromSameType(string variableName, string type, string typeArguments, string arraySuffix, string initializer, out string newInitializer, List<string> linesOfCode, int lineIndex)
		{
			newInitializer = "";

			if (arraySuffix.Length > 0)
				return false;

			if (TypeTraits.IsStdContainer(type + typeArguments) || typeArguments.Length > 0 && TextHelper.StartsWith(type, "std::"))
			{
				if (initializer.Length > 0)
				{
					string value = initializer.TrimStart('=', ' ').TrimEnd(';', ' ');
					string valueType, valueTypeArguments, valueArraySuffix;

					if (Tokens.IsIdentifier(value) && TypeInfo.TryGetVariableType(value, out valueType, out valueTypeArguments, out valueArraySuffix, true, false))
						return valueArraySuffix.Length == 0 && valueType == type;
				}
				else if (linesOfCode != null && lineIndex < linesOfCode.Count - 1)
				{
					int nextLineIndex = CodeParser.GetNextCodeLineIndex(linesOfCode, lineIndex + 1, true);

					if (nextLineIndex > -1)
					{
						string nextLine = linesOfCode[nextLineIndex].Trim();

						if (TextHelper.StartsWith(nextLine, variableName + " = "))
						{
							int equalsIndex = nextLine.IndexOf('=');
							string value = nextLine.Substring(equalsIndex + 1).Trim().TrimEnd(';', ' ');
							string valueType, valueTypeArguments, valueArraySuffix;

							if (Tokens.IsIdentifier(value) && TypeInfo.TryGetVariableType(value, out valueType, out valueTypeArguments, out valueArraySuffix, true, false) && valueArraySuffix.Length == 0 && valueType == type)
							{
								newInitializer = " = " + value + ";";
								linesOfCode[nextLineIndex] = "ignore";
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the folder of filePath relative to rootFolder, with '/' separators and a
		/// trailing '/'. Example: if Paths.GetDirectoryName gives "C:\src\a\b" and the root is
		/// "C:\src", the result is "a/b/". A folder no longer than the root gives "".
		/// </summary>
		public static string GetRelativeFolder(string filePath, string rootFolder)
		{
			string folder = Paths.GetDirectoryName(filePath);

			if (folder.Length > rootFolder.Length)
				return folder.Substring(rootFolder.Length).TrimStart('\\').Replace("\\", "/") + "/";

			return "";
		}

		/// <summary>
		/// When finalize-to-destructor conversion is on and a destructor has already been written,
		/// a "base.close(" call is commented out and an issue is reported, since C++ runs
		/// base-class destructors automatically. Returns true when the line was changed.
		/// </summary>
		public static bool CheckForBaseClassFinalizeCall(ref string stringToConvert)
		{
			if (Options.Java.ConvertFinalizeToDestructor && CurrentClassHasDestructor && StringHelper.IndexOfOutsideQuotes(stringToConvert, "base.close(", 0, false, true) > -1)
			{
				IssuesHandling.AddIssue(Issue.NoCallToBaseClassDestructor);
				stringToConvert = Comments.CommentOut(stringToConvert);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Emits an access label for a member declaration and removes the keyword from the line.
		/// Type kind 0 outputs only for non-nested types, kind 1 only for non-interface members,
		/// and other kinds always. A label is written when the access changes, and always for
		/// nested, temporary or forced output; it is placed one tab left of the member. Nested
		/// types reset previousAccess so the next member repeats its label, while temporary output
		/// leaves it unchanged. The keyword is removed even when suppressOutput hides the label.
		/// </summary>
		public static void AddAccessSpecifier(ref string stringToConvert, bool isNestedType, bool isInterfaceMember, bool suppressOutput, bool isTemporary, bool alwaysOutput, StringBuilder sb, ref string previousAccess)
		{
			string access = GetAccessModifier(stringToConvert);

			if (access.Length > 0)
			{
				bool outputAccess;

				if (ConversionState.Instance.CurrentTypeKind == 0)
					outputAccess = !isNestedType;
				else if (ConversionState.Instance.CurrentTypeKind == 1)
					outputAccess = !isInterfaceMember;
				else
					outputAccess = true;

				if (outputAccess)
				{
					if (!suppressOutput)
					{
						if (isNestedType || access != previousAccess || isTemporary || alwaysOutput)
						{
							if (isNestedType)
								previousAccess = "";
							else if (!isTemporary)
								previousAccess = access;

							string tabs = StringHelper.GetIndentation(stringToConvert);

							if (tabs.Length >= CommonTokens.Tab.Length)
								tabs = tabs.Substring(CommonTokens.Tab.Length);

							sb.Append("\r\n" + tabs + access + ":");
						}
					}

					stringToConvert = StringHelper.ReplaceOutsideQuotes(stringToConvert, access + " ", "", false, false, true);
				}
			}
		}

		/// <summary>
		/// Removes prefix from the start of the line and then, when NamespaceDepth is above zero,
		/// indents it by namespace level. With nested namespace definitions it uses NamespaceDepth
		/// tabs; otherwise one tab per dotted part, so "A.B.C" gives three. Nothing happens when
		/// prefix is empty.
		/// </summary>
		public static void AdjustNamespaceIndentation(ref string stringToConvert, string prefix)
		{
			if (prefix.Length > 0)
			{
				if (TextHelper.StartsWith(stringToConvert, prefix))
					stringToConvert = stringToConvert.Substring(prefix.Length);

				if (ConversionState.Instance.NamespaceDepth > 0)
				{
					if (Options.CPlusPlus.UseNestedNamespaceDefinitions)
					{
						stringToConvert = StringHelper.GetTabs(ConversionState.Instance.NamespaceDepth) + stringToConvert;
						return;
					}

					stringToConvert = StringHelper.GetTabs(ConversionState.Instance.NamespaceName.Split('.').Length) + stringToConvert;
				}
			}
		}

		/// <summary>
		/// Names of the current class's non-static fields that have initialisers. Never null; empty
		/// when the class has no recorded variables.
		/// </summary>
		public static List<string> GetInitializedInstanceFieldNames(Dictionary<string, List<VariableData>> classVariables)
		{
			List<string> names = new List<string>();

			if (classVariables.Count > 0)
			{
				string className = ConversionState.Instance.CurrentClassFullName;

				if (classVariables.ContainsKey(className))
				{
					List<VariableData> variables = classVariables[className];

					for (int i = 0; i < variables.Count; i++)
					{
						if (!variables[i].IsStatic && variables[i].HasInitializer)
							names.Add(variables[i].Name);
					}
				}
			}

			return names;
		}

		/// <summary>
		/// Names of every non-static field of the current class, in declaration order. Never null.
		/// </summary>
		public static List<string> GetInstanceFieldNames(Dictionary<string, List<VariableData>> classVariables)
		{
			List<string> names = new List<string>();

			if (classVariables.Count > 0)
			{
				string className = ConversionState.Instance.CurrentClassFullName;

				if (classVariables.ContainsKey(className))
				{
					List<VariableData> variables = classVariables[className];

					for (int i = 0; i < variables.Count; i++)
					{
						if (!variables[i].IsStatic)
							names.Add(variables[i].Name);
					}
				}
			}

			return names;
		}

		/// <summary>
		/// Parenthesises a new expression that has a member access right after its argument list,
		/// so the access applies to the created object. "new Foo(1).Run()" becomes "(new
		/// Foo(1)).Run()", and "new List&lt;int&gt;().Add(1)" becomes "(new
		/// List&lt;int&gt;()).Add(1)". The ')' is inserted first because it lies after index, and
		/// index is then moved by one to stay on new once the '(' is in front of it. Running out of
		/// text after new, the type or the brackets ends the method.
		/// </summary>
		public static void CheckForMemoryAllocationUsingNew(ref string stringToConvert)
		{
			int index = -1;

			while ((index = StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "new", index + 1, true)) > -1)
			{
				if (App.Cancel)
					return;

				int newIndex = index + "new".Length;

				if (newIndex == stringToConvert.Length)
					return;

				string type = Tokens.GetTokenAt(stringToConvert, newIndex);

				if (type.Length == 0)
					continue;

				// Despite its name, openBracketIndex is the position just after the type token.
				int openBracketIndex = TextHelper.IndexOf(stringToConvert, type, newIndex) + type.Length;

				if (openBracketIndex == stringToConvert.Length)
					return;

				int openParenthesesIndex = -1;

				if (StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, openBracketIndex) == '<')
				{
					int openAngleBracketIndex = stringToConvert.IndexOf('<', openBracketIndex);
					int closeAngleBracketIndex = Brackets.GetClosingAngleBracketIndex(stringToConvert, openAngleBracketIndex);

					if (closeAngleBracketIndex == -1 || closeAngleBracketIndex == stringToConvert.Length - 1)
						return;

					if (StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, closeAngleBracketIndex + 1) == '(')
						openParenthesesIndex = stringToConvert.IndexOf('(', closeAngleBracketIndex + 1);
				}
				else if (StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, openBracketIndex) == '(')
					openParenthesesIndex = stringToConvert.IndexOf('(', openBracketIndex);

				if (openParenthesesIndex > -1)
				{
					int closeParenthesesIndex = Brackets.GetClosingIndex(stringToConvert, openParenthesesIndex);

					if (closeParenthesesIndex == -1 || closeParenthesesIndex == stringToConvert.Length - 1)
						return;

					if (stringToConvert[closeParenthesesIndex + 1] == '.')
					{
						stringToConvert = stringToConvert.Insert(closeParenthesesIndex + 1, ")");
						stringToConvert = stringToConvert.Insert(index, "(");
						index++;
					}
				}
			}
		}

		/// <summary>
		/// Decides whether a parameter is passed as const and by reference; alwaysConstReference
		/// forces both. Otherwise const goes to classes, to strings and structs when their options
		/// ask for it, and to std types that can be const, but never to out parameters. By
		/// reference: large and std types always, strings when the string option is on, structs
		/// according to the struct option, and everything else by value.
		/// </summary>
		public static void GetConstAndReferenceModifiers(string type, bool isString, bool isStdType, bool isGeneric, bool isOutParameter, bool canBeConst, bool alwaysConstReference, out bool addConst, out bool passByReference)
		{
			if (alwaysConstReference)
			{
				addConst = true;
				passByReference = true;
				return;
			}

			addConst = false;
			bool isClass, isLargeType;
			TypeTraits.Classify(type, out isClass, out isLargeType);
			bool isStruct = TypeInfo.IsStruct(type);

			if (!isOutParameter)
			{
				if (isClass)
					addConst = true;
				else if (isString && Options.CPlusPlus.PassStringsByConstReference)
					addConst = true;
				else if (isStruct && Options.CPlusPlus.PassStructsByConstReference)
					addConst = true;
				else if (isStdType && canBeConst)
					addConst = true;
			}

			if (isLargeType || isStdType)
				passByReference = true;
			else if (isString && Options.CPlusPlus.PassStringsByConstReference)
				passByReference = true;
			else if (isStruct)
				passByReference = Options.CPlusPlus.PassStructsByConstReference;
			else
				passByReference = false;
		}

		/// <summary>
		/// Turns a static member definition into its out-of-class form: static is removed and the
		/// member name is qualified. For Java, an empty class path gives "Class::member", a path
		/// not ending in the class name gives "path::Class::member", and otherwise "path::member";
		/// other languages always use "path::member". Example: Java path "Outer" and class "Inner"
		/// give "Outer::Inner::count". Without a class, the MissingClassDefinition text is used.
		/// Access keywords are then removed and types converted.
		/// </summary>
		public static void QualifyStaticMemberDefinition(ref string stringToConvert, string memberName, string className)
		{
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "static ", "", false, true);
			string access;

			if (className.Length > 0)
			{
				string classPath = ConversionState.Instance.CurrentClassPath;

				if (App.JavaLanguage)
				{
					if (classPath.Length == 0)
						stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, memberName, className + "::" + memberName, false, true);
					else if (classPath != className && !TextHelper.EndsWith(classPath, "." + className))
						stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, memberName, classPath.Replace(".", "::") + "::" + className + "::" + memberName, false, true);
					else
						stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, memberName, classPath.Replace(".", "::") + "::" + memberName, false, true);
				}
				else
					stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, memberName, classPath.Replace(".", "::") + "::" + memberName, false, true);
			}
			else
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, memberName, MissingClassDefinition + "::" + memberName, false, true);

			access = GetAccessModifier(stringToConvert);

			if (access.Length > 0)
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, access + " ", "", false, true);

			QualifyNestedTypeName(ref stringToConvert);
			TypeConversion.ConvertTypes(ref stringToConvert);
		}

		/// <summary>
		/// Scope text used when a static member has no class; ConvertArrayTypes recognises it when
		/// looking for the declared name.
		/// </summary>
		public static string MissingClassDefinition => "<missing_class_definition>";

		public static void AddInnerClassExtendingOuterClassToken(ref string stringToConvert)
		{
			stringToConvert = stringToConvert + InnerClassExtendingOuterClassToken;
		}

		/// <summary>
		/// A nested class that extends its enclosing class can't be defined inside it in C++,
		/// because a base class must be complete. When the marker carries the token, the class
		/// header here becomes the forward declaration "class Inner;", with " final" dropped. The
		/// block is removed and appended to the end of linesOfCode as "class Outer::Inner : Outer",
		/// outdented one tab.
		/// </summary>
		public static void MoveInnerClassExtendingOuterClass(ref string stringToConvert, List<string> linesOfCode, int index, ref string marker)
		{
			if (marker.Length > 0 && TextHelper.IndexOf(marker, InnerClassExtendingOuterClassToken) > -1)
			{
				marker = marker.Replace(InnerClassExtendingOuterClassToken, "");
				int colonIndex = stringToConvert.IndexOf(':');

				if (colonIndex > -1)
				{
					string parent = stringToConvert.Substring(colonIndex + 1).TrimStart();
					string left = stringToConvert.Substring(0, colonIndex).TrimEnd();

					if (TextHelper.EndsWith(left, " final"))
						left = left.Substring(0, left.Length - (1 + "final".Length));

					left += ";";
					List<string> statements = new List<string>();
					Statements.RemoveBlock(ref stringToConvert, linesOfCode, index, statements);
					stringToConvert = left;
					// statements[0] is the class header that RemoveBlock took out.
					string tempString = statements[0];
					tempString = StringHelper.ReplaceTokenOutsideQuotes(tempString, "class ", "class " + parent + "::", false, true);
					statements[0] = tempString;

					for (int i = 0; i < statements.Count; i++)
					{
						string statement = statements[i];
						statement = StringHelper.Outdent(statement, CommonTokens.Tab.Length);
						linesOfCode.Add(statement);
					}
				}
			}
		}

		/// <summary>
		/// Replaces a rectangular array creation between startIndex and endIndex. Dimensions ending
		/// in "[0]" give rank nested std::vector types constructed with size 0, such as
		/// "std::vector&lt;std::vector&lt;int&gt;&gt;(0)" for rank 2; VB takes the same path when
		/// its ConsistsOf check fails. Otherwise, when the size text is empty or only commas and no
		/// '{' initialiser follows, each bracketed size is collected and a call to the
		/// RectangularVectors helper is built, for example with arguments (3, 4) for "[3][4]".
		/// </summary>
		public static void ConvertRectangularArrayCreation(ref string stringToConvert, int startIndex, string dimensions, int dimensionsIndex, int endIndex, string type, string typeArguments)
		{
			int openIndex;
			string size;

			if (TextHelper.EndsWith(dimensions, "[0]"))
			{
				int rank = Brackets.CountGroups(dimensions, BracketType.Square);
				stringToConvert = StringHelper.ReplaceAt(stringToConvert, startIndex, 1 + endIndex - startIndex, StringHelper.Repeat(rank, "std::vector<") + type + typeArguments + StringHelper.Repeat(rank, ">") + "(0)");
				return;
			}

			if (App.VBLanguage && !StringHelper.ConsistsOf(dimensions, "[]"))
			{
				int rank = Brackets.CountGroups(dimensions, BracketType.Square);
				stringToConvert = StringHelper.ReplaceAt(stringToConvert, startIndex, 1 + endIndex - startIndex, StringHelper.Repeat(rank, "std::vector<") + type + typeArguments + StringHelper.Repeat(rank, ">") + "(0)");
				return;
			}

			openIndex = Brackets.GetOpeningIndex(stringToConvert, endIndex);
			size = Brackets.GetTextBetween(stringToConvert, openIndex, endIndex);

			if (size.Length == 0 || StringHelper.ConsistsOf(size, ","))
			{
				if (endIndex + 1 == stringToConvert.Length || StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, endIndex + 1) != '{')
				{
					bool hasZeroSize = false;
					List<string> sizes = new List<string>();
					int openBracketIndex = dimensions.IndexOf('[');

					while (openBracketIndex > -1)
					{
						if (App.Cancel)
							return;

						int closeBracketIndex = Brackets.GetClosingIndex(dimensions, openBracketIndex);

						if (closeBracketIndex > -1)
						{
							string dimension = Brackets.GetTextBetween(dimensions, openBracketIndex);

							// A literal 0 size stops the conversion and leaves the text unchanged.
							if (dimension == "0")
							{
								hasZeroSize = true;
								break;
							}

							// A dimension given without a size in Java syntax is passed as -1.
							if (App.JavaSyntax && dimension.Length == 0)
								dimension = "-1";

							sizes.Add(dimension);

							if (closeBracketIndex == dimensions.Length - 1)
								openBracketIndex = -1;
							else
								openBracketIndex = TextHelper.IndexOf(dimensions, "[", closeBracketIndex);
						}
						else
							openBracketIndex = -1;
					}

					if (!hasZeroSize)
					{
						string call = RectangularVectors.HelperClassName + "::" + RectangularVectors.GetMethodName(type) + typeArguments + "(";

						for (int i = 1; i <= sizes.Count; i++)
						{
							if (i > 1)
								call += ", ";

							call += sizes[i - 1];
						}

						call += ")";
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, startIndex, 1 + endIndex - startIndex, call);
						// The element type and sizes are registered with RectangularVectors, and
						// an issue is raised for the user.
						RectangularVectors.Register(type, typeArguments, sizes);
						IssuesHandling.AddIssue(Issue.RectangularVectorInitialization);
					}
				}
			}
		}

		/// <summary>
		/// Gives array declarations their pointer stars. rank is the number of "][" plus one, and
		/// each ',' adds one more star. Value types use rank - 1 stars and other types rank stars:
		/// "int[][]" gets one star, "Foo[]" gets one, and a rank-1 value-type array is left alone.
		/// For rank above 1, trailing empty dimensions are removed first; if only "[]" remains and
		/// a '{' initialiser follows, its element count becomes the size. The stars go in at
		/// dimensionsIndex, before the dimensions.
		/// </summary>
		public static void ConvertArrayDeclarationToPointer(ref string stringToConvert, int startIndex, string dimensions, int dimensionsIndex, int endIndex, string type, string typeArguments)
		{
			bool isValueType = typeArguments.Length == 0 && ValueTypes.IsValueType(type);
			int rank = 1 + StringHelper.Count(dimensions, "][");
			int pointerCount;

			if (isValueType)
				pointerCount = rank - 1 + StringHelper.Count(dimensions, ',');
			else
				pointerCount = rank + StringHelper.Count(dimensions, ',');

			if (rank == 1 && isValueType)
				return;

			if (rank > 1)
			{
				string newDimensions = dimensions;
				newDimensions = RemoveTrailingEmptyDimensions(newDimensions);

				if (newDimensions != dimensions)
				{
					if (newDimensions == "[]" && endIndex + 1 < stringToConvert.Length && StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, endIndex + 1) == '{')
					{
						int openCurlyBraceIndex = stringToConvert.IndexOf('{', endIndex + 1);
						newDimensions = GetArraySize(stringToConvert, openCurlyBraceIndex);
					}

					stringToConvert = StringHelper.ReplaceAt(stringToConvert, dimensionsIndex, dimensions.Length, newDimensions);
				}
			}

			stringToConvert = stringToConvert.Insert(dimensionsIndex, StringHelper.Repeat(pointerCount, "*"));
		}

		/// <summary>
		/// Drops empty dimensions from the end while at least two groups remain: "[5][][]" becomes
		/// "[5]", and "[][]" becomes "[]".
		/// </summary>
		private static string RemoveTrailingEmptyDimensions(string dimensions)
		{
			while (TextHelper.EndsWith(dimensions, "][]"))
				dimensions = dimensions.Substring(0, dimensions.Length - "[]".Length);

			return dimensions;
		}

		/// <summary>
		/// Numeric primitives, bool, wchar_t and any type TypeTraits.IsSimpleType accepts.
		/// </summary>
		public static bool IsSimpleValueType(string type)
		{
			if (TypeInfo.IsNumericPrimitive(type))
				return true;

			if (type == "bool" || type == "wchar_t")
				return true;

			if (TypeTraits.IsSimpleType(type))
				return true;

			return false;
		}

		/// <summary>
		/// Moves an array initialiser into a temporary declared on its own line and passes its
		/// address instead. The text from startIndex to closeIndex is replaced with "&amp;" plus
		/// the temporary's name. The declaration goes after the first line break when startIndex
		/// lies beyond it, otherwise at the very start. Both placements add exactly
		/// declaration.Length characters before startIndex, so adding that length keeps startIndex
		/// on the "&amp;". With smart pointers or missing bounds the text is returned unchanged.
		/// </summary>
		public static void ExtractTemporaryVariable(ref string stringToConvert, ref int startIndex, string type, string arraySuffix, int openIndex, int closeIndex)
		{
			if (Options.CPlusPlus.UseSmartPointers)
				return;

			if (openIndex == -1 || closeIndex == -1)
				return;

			TemporaryVariables.Register(type, Dimensions.GetRank(arraySuffix));
			string variableName = CommonTokens.TempVariableName;
			string initializer = stringToConvert.Substring(openIndex, 1 + closeIndex - openIndex);
			string declaration = StringHelper.GetIndentation(stringToConvert) + type.Replace(".", "::") + arraySuffix + " " + variableName + initializer + ";\r\n";
			stringToConvert = StringHelper.ReplaceAt(stringToConvert, startIndex, 1 + closeIndex - startIndex, "&" + variableName);
			int newLineIndex = StringHelper.IndexOfOutsideQuotes(stringToConvert, "\r\n", 0, false, true);

			if (newLineIndex > -1 && startIndex > newLineIndex)
				stringToConvert = stringToConvert.Substring(0, newLineIndex) + "\r\n" + declaration + stringToConvert.Substring(newLineIndex + "\r\n".Length);
			else
				stringToConvert = declaration + stringToConvert;

			startIndex = startIndex + declaration.Length;
		}

		/// <summary>
		/// Default value text for a basic type. Any type that TypeInfo.IsNumericPrimitive accepts
		/// gives "0" before the switch is reached, so the Double and Float cases apply only to
		/// types it rejects. Object becomes std::any() or nullptr depending on the option. .NET
		/// adds decimal, date and pointer-sized integers, and everything else is nullptr.
		/// </summary>
		public static string GetDefaultValue(BasicDataType type)
		{
			if (TypeInfo.IsNumericPrimitive(type))
				return "0";

			switch (type)
			{
				case BasicDataType.String:
					return "\"\"";
				case BasicDataType.Double:
					if (App.VBSyntax)
						return "0.0R";

					return "0.0D";
				case BasicDataType.Float:
					return "0.0F";
				case BasicDataType.Boolean:
					return "false";
				case BasicDataType.Object:
					if (Options.CPlusPlus.UseStdAny)
						return "std::any()";

					return "nullptr";
				case BasicDataType.Char:
					return "'\\0'";
			}

			if (App.DotNetLanguage)
			{
				switch (type)
				{
					case BasicDataType.Decimal:
						return "0";
					case BasicDataType.Date:
						return "DateTime::MinValue";
					case BasicDataType.IntPtr:
						return "System::IntPtr::Zero";
					case BasicDataType.UIntPtr:
						return "System::UIntPtr::Zero";
				}
			}

			return "nullptr";
		}

		/// <summary>
		/// Default value text for a named type. Non-array types with a basic data type use the
		/// overload above; arrays skip that step, so an int array gives nullptr. std types are
		/// default-constructed, except std::optional, which gives std::nullopt. Enums give a cast
		/// of 0, structs are value-constructed, and anything else is nullptr.
		/// </summary>
		public static string GetDefaultValue(string type, string typeArgument, bool isArray)
		{
			if (!isArray)
			{
				BasicDataType basicDataType = TypeInfo.GetBasicDataType(type);

				if (basicDataType != BasicDataType.None)
					return GetDefaultValue(basicDataType);
			}

			if (TextHelper.StartsWith(type, "std::"))
			{
				if (type == "std::optional")
					return "std::nullopt";

				return type.Replace(".", "::") + typeArgument.Replace(".", "::") + "()";
			}

			if (SymbolTable.Instance.IsEnum(type))
				return "static_cast<" + type + ">(0)";

			if (ConversionState.Instance.IsStruct(type))
				return type + "()";

			return "nullptr";
		}

		/// <summary>
		/// Replaces an array suffix with a std::vector type. The dimension count is the suffix's
		/// '[' count, plus its ',' count for non-Java sources, and each dimension beyond the first
		/// adds a nested vector. Example: int with "[][]" gives type "std::vector" and typeArgument
		/// "&lt;std::vector&lt;int&gt;&gt;"; C# "[,]" gives the same. stringToConvert is cleared
		/// because the suffix has been consumed.
		/// </summary>
		public static void ConvertPointerNotationToStandardPointer(ref string stringToConvert, ref string type, ref string typeArgument)
		{
			int dimensionCount;

			if (App.JavaLanguage)
				dimensionCount = StringHelper.Count(stringToConvert, '[');
			else
				dimensionCount = StringHelper.Count(stringToConvert, '[') + StringHelper.Count(stringToConvert, ',');

			string pointer = GetPointerSuffix(type, false);

			if (dimensionCount == 1)
			{
				typeArgument = "<" + type + typeArgument + pointer + ">";
			}
			else
			{
				typeArgument = "<" + StringHelper.Repeat(dimensionCount - 1, "std::vector<") + type + typeArgument + pointer +
							   StringHelper.Repeat(dimensionCount - 1, ">") + ">";
			}

			type = "std::vector";
			stringToConvert = "";
		}

		/// <summary>
		/// Same conversion, which also builds the matching source-language type: ArrayList for Java
		/// or System.Collections.Generic.List otherwise, with nested ArrayList or List types for
		/// the extra dimensions.
		/// </summary>
		public static void ConvertPointerNotationToStandardPointer(ref string stringToConvert, ref string type,
			ref string originalType, ref string typeArgument, ref string originalTypeArgument)
		{
			int dimensionCount;

			if (App.JavaLanguage)
				dimensionCount = StringHelper.Count(stringToConvert, '[');
			else
				dimensionCount = StringHelper.Count(stringToConvert, '[') + StringHelper.Count(stringToConvert, ',');

			string pointer = GetPointerSuffix(type, false);

			if (dimensionCount == 1)
			{
				typeArgument = "<" + type + typeArgument + pointer + ">";
				originalTypeArgument = "<" + originalType + originalTypeArgument + ">";
			}
			else
			{
				typeArgument = "<" + StringHelper.Repeat(dimensionCount - 1, "std::vector<") + type + typeArgument + pointer +
							   StringHelper.Repeat(dimensionCount - 1, ">") + ">";

				if (App.JavaLanguage)
					originalTypeArgument = "<" + StringHelper.Repeat(dimensionCount - 1, "ArrayList<") + originalType + originalTypeArgument + StringHelper.Repeat(dimensionCount - 1, ">") + ">";
				else
					originalTypeArgument = "<" + StringHelper.Repeat(dimensionCount - 1, "List<") + originalType + originalTypeArgument + StringHelper.Repeat(dimensionCount - 1, ">") + ">";
			}

			stringToConvert = "";
			type = "std::vector";

			if (App.JavaLanguage)
				originalType = "ArrayList";
			else
				originalType = "System.Collections.Generic.List";
		}

		public static string ErrorMessageOrphanedExport => "For the 'modules' output option, the 'export' keyword is applied to classes, but no classes exist in the output.";

		/// <summary>
		/// Size text for a brace initialiser starting at openBracketsIndex: "{1, 2, 3}" gives
		/// "[3]". Empty or unbalanced braces give "[]".
		/// </summary>
		public static string GetArraySize(string stringToConvert, int openBracketsIndex)
		{
			int closeBracketsIndex = Brackets.GetClosingIndex(stringToConvert, openBracketsIndex);

			if (closeBracketsIndex > -1)
			{
				string size = Brackets.GetTextBetween(stringToConvert, openBracketsIndex, closeBracketsIndex);

				if (size.Length > 0)
				{
					string[] sizes = StringHelper.Split(size, ',', false);
					return "[" + sizes.Length.ToString() + "]";
				}
			}

			return "[]";
		}

		public static string StaticConstructorClassName => "StaticConstructor";

		/// <summary>
		/// Turns a static initialiser block into a private class whose constructor holds the
		/// block's statements, plus a private static field of that class, so the statements run
		/// when the field is initialised. The new lines are written in source-language syntax, VB
		/// or brace style, and inserted after startIndex; each body line gets one extra tab.
		/// </summary>
		public static void InstantiateStaticInnerClass(string stringToConvert, List<string> linesOfCode, int startIndex)
		{
			List<string> innerMethodStatements = new List<string>();
			Statements.GetSubListBetweenStartAndEndOfStatement(linesOfCode, startIndex, innerMethodStatements);
			List<string> newStatements = new List<string>();
			string tabIndent = StringHelper.GetIndentation(stringToConvert);

			if (App.VBSyntax)
			{
				newStatements.Add(tabIndent + "Private Class " + StaticConstructorClassName);
				newStatements.Add(tabIndent + CommonTokens.Tab + "Public Sub new()");
			}
			else
			{
				newStatements.Add(tabIndent + "private class " + StaticConstructorClassName);
				newStatements.Add(tabIndent + "{");
				newStatements.Add(tabIndent + CommonTokens.Tab + "public " + StaticConstructorClassName + "()");
				newStatements.Add(tabIndent + CommonTokens.Tab + "{");
			}

			for (int i = 0; i < innerMethodStatements.Count; i++)
				newStatements.Add(CommonTokens.Tab + innerMethodStatements[i]);

			if (App.VBSyntax)
			{
				newStatements.Add(tabIndent + CommonTokens.Tab + "End Sub");
				newStatements.Add(tabIndent + "End Class");
				newStatements.Add("");

				if (ConversionState.Instance.GetCurrentClassName().Length > 0)
				{
					newStatements.Add(tabIndent + "Private Shared staticConstructor As " +
									  ConversionState.Instance.GetCurrentClassName() + "." + StaticConstructorClassName);
				}
				else
				{
					newStatements.Add(tabIndent + "Private Shared staticConstructor As " +
									  StaticConstructorClassName);
				}
			}
			else
			{
				newStatements.Add(tabIndent + CommonTokens.Tab + "}");
				newStatements.Add(tabIndent + "}");
				newStatements.Add("");

				if (ConversionState.Instance.GetCurrentClassName().Length > 0)
				{
					newStatements.Add(tabIndent + "private static " + ConversionState.Instance.GetCurrentClassName() +
									  "." + StaticConstructorClassName + " staticConstructor;");
				}
				else
				{
					newStatements.Add(tabIndent + "private static " + StaticConstructorClassName +
									  " staticConstructor;");
				}
			}

			newStatements.Add("");
			linesOfCode.InsertRange(startIndex + 1, newStatements);
		}

		/// <summary>
		/// With fixed-width integers on, short, int and the DorbevoCoreTemp integer tokens become
		/// &lt;cstdint&gt; names. Otherwise only the tokens are replaced, with built-in type names,
		/// and short and int stay as they are.
		/// </summary>
		public static void CheckToUse64BitInts(ref string stringToConvert)
		{
			if (Options.CPlusPlus.UseFixedWidthIntegers)
			{
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "short", "std::int16_t", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "int", "std::int32_t", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempSignedChar", "std::int8_t", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempUnsignedChar", "std::uint8_t", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempLong", "std::int64_t", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempUnsignedShort", "std::uint16_t", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempUnsignedInt", "std::uint32_t", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempUnsignedLong", "std::uint64_t", true, true);
			}
			else
			{
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempSignedChar", "signed char", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempUnsignedChar", "unsigned char", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempLong", "long long", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempUnsignedShort", "unsigned short", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempUnsignedInt", "unsigned int", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "DorbevoCoreTempUnsignedLong", "unsigned long long", true, true);
			}
		}

		/// <summary>
		/// Uses a plain Replace, not a token-aware one, and takes the target names from
		/// TypeInfo.GetNumericTypeName. None of these token names occurs inside another, so the
		/// order of the replacements does not matter.
		/// </summary>
		public static void ConvertCoreUniqueFixDataTypes(ref string stringToConvert)
		{
			stringToConvert = stringToConvert.Replace("DorbevoCoreTempSignedChar", TypeInfo.GetNumericTypeName(BasicDataType.SByte));
			stringToConvert = stringToConvert.Replace("DorbevoCoreTempUnsignedChar", TypeInfo.GetNumericTypeName(BasicDataType.Byte));
			stringToConvert = stringToConvert.Replace("DorbevoCoreTempLong", TypeInfo.GetNumericTypeName(BasicDataType.Long));
			stringToConvert = stringToConvert.Replace("DorbevoCoreTempUnsignedShort", TypeInfo.GetNumericTypeName(BasicDataType.UnsignedShort));
			stringToConvert = stringToConvert.Replace("DorbevoCoreTempUnsignedInt", TypeInfo.GetNumericTypeName(BasicDataType.UnsignedInt));
			stringToConvert = stringToConvert.Replace("DorbevoCoreTempUnsignedLong", TypeInfo.GetNumericTypeName(BasicDataType.UnsignedLong));
		}

		/// <summary>
		/// With smart pointers, a '*' that ends a template argument is dropped and the pointed type
		/// is wrapped in the configured smart pointer, turning "std::vector&lt;Foo*&gt;" into
		/// "std::vector&lt;SmartPointerType&lt;Foo&gt;&gt;". Such a '*' is followed by '&gt;', or
		/// by ',' inside angle brackets. static_cast and dynamic_cast become
		/// std::static_pointer_cast and std::dynamic_pointer_cast, and enable_shared_from_this is
		/// left alone. Then Object or object pointers become std::any or void* depending on the
		/// option, and shared_ptr&lt;Object&gt; becomes shared_ptr&lt;void&gt;.
		/// </summary>
		public static void ConvertPointersToSmartPointers(ref string stringToConvert)
		{
			if (Options.CPlusPlus.UseSmartPointers)
			{
				int index = -1;

				while ((index = StringHelper.IndexOfOutsideQuotes(stringToConvert, '*', index + 1)) > -1 && index != stringToConvert.Length - 1)
				{
					if (App.Cancel)
						return;

					char nextChar = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, index + 1);
					int openAngleBracketIndex;

					if (nextChar == '>')
					{
						int closeAngleBracketIndex = stringToConvert.IndexOf('>', index + 1);
						openAngleBracketIndex = Brackets.GetOpeningAngleBracketIndex(stringToConvert, closeAngleBracketIndex);
					}
					else if (nextChar == ',' && stringToConvert.IndexOf('>', index + 1) > index)
						openAngleBracketIndex = Brackets.GetEnclosingOpenIndex(stringToConvert, index, BracketType.Angle);
					else
						openAngleBracketIndex = -1;

					if (openAngleBracketIndex > -1)
					{
						// After the '*' is removed, index is where it was. '>' is inserted at
						// index before the smart pointer prefix goes in at typeIndex, which lies
						// earlier, so neither insert moves the other's position.
						stringToConvert = stringToConvert.Remove(index, 1);
						string beforeTemplate = stringToConvert.Substring(0, openAngleBracketIndex).TrimEnd();

						if (TextHelper.EndsWith(beforeTemplate, "static_cast"))
						{
							int castIndex = TextHelper.LastIndexOf(stringToConvert, "static_cast", openAngleBracketIndex);
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, castIndex, "static_cast".Length, "std::static_pointer_cast");
						}
						else if (TextHelper.EndsWith(beforeTemplate, "dynamic_cast"))
						{
							int castIndex = TextHelper.LastIndexOf(stringToConvert, "dynamic_cast", openAngleBracketIndex);
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, castIndex, "dynamic_cast".Length, "std::dynamic_pointer_cast");
						}
						else if (!TextHelper.EndsWith(beforeTemplate, "enable_shared_from_this"))
						{
							string pointedType = Tokens.GetTokenBefore(stringToConvert, index - 1);

							if (pointedType.Length > 0)
							{
								int typeIndex = TextHelper.LastIndexOf(stringToConvert, pointedType, index - 1);
								stringToConvert = stringToConvert.Insert(index, ">");
								stringToConvert = stringToConvert.Insert(typeIndex, Options.CPlusPlus.SmartPointerType + "<");
							}
						}
					}
				}
			}

			if (Options.CPlusPlus.UseStdAny)
			{
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "Object *", "std::any ", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "Object*", "std::any", true, true);
			}
			else
			{
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "Object *", "void *", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "Object*", "void*", true, true);
			}

			if (App.CSharpLanguage)
			{
				if (Options.CPlusPlus.UseStdAny)
				{
					stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "object *", "std::any ", true, true);
					stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "object*", "std::any", true, true);
				}
				else
				{
					stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "object *", "void *", true, true);
					stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "object*", "void*", true, true);
				}
			}

			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::shared_ptr<Object>", "std::shared_ptr<void>", true, true);
		}

		/// <summary>
		/// With smart pointers, a this used as a value becomes shared_from_this(): one not preceded
		/// by '*' and not followed by '.' or '-'. In a constructor an issue is raised, because no
		/// shared_ptr owns the object yet, so shared_from_this can't work there.
		/// </summary>
		public static void ConvertThisToSharedFromThis(ref string stringToConvert, bool isConstructor)
		{
			if (Options.CPlusPlus.UseSmartPointers)
			{
				int index = -1;

				while ((index = StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "this", index + 1, true)) > -1)
				{
					if (App.Cancel)
						return;

					if (index <= 0 || StringHelper.GetPreviousNonWhiteSpaceChar(stringToConvert, index - 1) != '*')
					{
						if (index + "this".Length == stringToConvert.Length)
						{
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, "this".Length, "shared_from_this()");
						}
						else
						{
							char nextCharacter = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, index + "this".Length);

							if (nextCharacter != '.' && nextCharacter != '-')
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, "this".Length, "shared_from_this()");
						}
					}
				}

				if (isConstructor && TextHelper.IndexOf(stringToConvert, "shared_from_this()") > -1)
					IssuesHandling.AddIssue(Issue.CantUseSharedThisPointerInConstructor);
			}
		}

		/// <summary>
		/// With smart pointers, writes a protected shared_from_this that returns the given class's
		/// shared pointer type by casting the result of className::shared_from_this(). An empty
		/// className writes nothing.
		/// </summary>
		public static void AddOverridenCPlusPlusMethods(string tabs, StringBuilder sb, string sharedInterfaceClassName,
			string className)
		{
			if (Options.CPlusPlus.UseSmartPointers)
			{
				if (className.Length == 0)
					return;

				sb.Append("\r\n\r\n" + "protected:");

				sb.Append("\r\n" + tabs + CommonTokens.Tab + "std::shared_ptr<" + sharedInterfaceClassName + "> shared_from_this()");
				sb.Append("\r\n" + tabs + CommonTokens.Tab + "{");
				sb.Append("\r\n" + tabs + CommonTokens.Tab + CommonTokens.Tab + "return std::static_pointer_cast<" + sharedInterfaceClassName + ">(" + className.Replace(".", "::") + "::shared_from_this());");
				sb.Append("\r\n" + tabs + CommonTokens.Tab + "}");
			}
		}

		/// <summary>
		/// True when the text calls one of these std functions, all of which are declared in
		/// &lt;algorithm&gt;. The cheaper "std::" test runs first.
		/// </summary>
		public static bool UsesAlgorithmHeader(string stringToConvert)
		{
			if (TextHelper.IndexOf(stringToConvert, "std::") > -1)
			{
				if (TextHelper.IndexOf(stringToConvert, "std::reverse(") > -1 || TextHelper.IndexOf(stringToConvert, "std::sort(") > -1 ||
					TextHelper.IndexOf(stringToConvert, "std::find(") > -1 || TextHelper.IndexOf(stringToConvert, "std::for_each(") > -1 ||
					TextHelper.IndexOf(stringToConvert, "std::find_if(") > -1 || TextHelper.IndexOf(stringToConvert, "std::count_if(") > -1 ||
					TextHelper.IndexOf(stringToConvert, "std::copy_n(") > -1)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Prefixes char literals for the configured character type with L, u or U. std::string
		/// needs no prefix and returns at once.
		/// </summary>
		private static void AddCharLiteralPrefixes(ref string stringToConvert)
		{
			if (Options.CPlusPlus.StringType == StringType.StdString)
				return;

			int index = -1;

			while (index < stringToConvert.Length - 1 && (index = StringHelper.IndexOfOutsideQuotes(stringToConvert, "'", index + 1, false, true)) > -1)
			{
				if (App.Cancel)
					return;

				int index2 = StringHelper.GetClosingSingleQuoteIndex(stringToConvert, index);

				if (index2 == -1)
					return;

				if (Options.CPlusPlus.StringType == StringType.StdWString)
					stringToConvert = stringToConvert.Insert(index, "L");
				else if (Options.CPlusPlus.StringType == StringType.StdU16String)
					stringToConvert = stringToConvert.Insert(index, "u");
				else if (Options.CPlusPlus.StringType == StringType.StdU32String)
					stringToConvert = stringToConvert.Insert(index, "U");

				// index2 was measured before the one-character prefix went in, so index2 + 1 is
				// now the closing quote and the next search starts just after it.
				index = index2 + 1;
			}
		}

		/// <summary>
		/// Converts the operands around a call in a '+' string concatenation into strings. The call
		/// spans index to searchStart, and a call followed by '.' is left alone. Operands before
		/// the call are handled first, walking left through each '+'; then operands after it,
		/// unless "+=" follows. Numbers become std::to_wstring(x). Other covered types get
		/// .toString() or .ToString(), in parentheses when needed: char, bool, and numbers when the
		/// string type is u16 or u32. An uncovered operand stops the walk.
		/// </summary>
		public static void ToWString(ref string stringToConvert, string methodName, ref int index, ref int searchStart)
		{
			string appendText;

			if (App.JavaLanguage)
				appendText = ".toString()";
			else
				appendText = ".ToString()";

			char afterCharacter;

			if (searchStart < stringToConvert.Length)
			{
				afterCharacter = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, searchStart);

				if (afterCharacter == '.')
					return;
			}
			else
				afterCharacter = '\0';

			if (index > 0 && StringHelper.GetPreviousNonWhiteSpaceChar(stringToConvert, index - 1) == '+')
			{
				char nextChar = '+';
				int lastFormPlusIndex = index - 1;

				while (nextChar == '+')
				{
					if (App.Cancel)
						return;

					int indexOfPlus = stringToConvert.LastIndexOf('+', lastFormPlusIndex);

					if (indexOfPlus == 0)
						break;

					string beforeLastFormPlus = CodeParser.GetExpressionBefore(stringToConvert, indexOfPlus, ExpressionType.MultiplicativeOrHigher).Trim();

					if (beforeLastFormPlus.Length == 0 || TextHelper.StartsWith(beforeLastFormPlus, '+'))
						break;

					int indexOfBeforeLastFormPlus = TextHelper.LastIndexOf(stringToConvert, beforeLastFormPlus, indexOfPlus);

					BasicDataType type = TypeInfo.GetExpressionDataType(beforeLastFormPlus);

					// std::to_wstring yields a wide string, so it is used only when the target is
					// not a u16 or u32 string.
					if (TypeInfo.IsNumeric(type) && Options.CPlusPlus.StringType != StringType.StdU16String && Options.CPlusPlus.StringType != StringType.StdU32String)
					{
						int beforeLastFormPlusLength = beforeLastFormPlus.Length;
						beforeLastFormPlus = CodeParser.RemoveOuterParentheses(beforeLastFormPlus);
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, indexOfBeforeLastFormPlus, beforeLastFormPlusLength, "std::to_wstring(" + beforeLastFormPlus + ")");
						// The call is located again after the rewrite, since the replacement
						// changed the text before it; searchStart follows it.
						index = TextHelper.IndexOf(stringToConvert, methodName, indexOfBeforeLastFormPlus + ("std::to_wstring(" + beforeLastFormPlus + ")").Length);
						searchStart = index + methodName.Length;
					}
					else
					{
						if (!IsCoveredDataType(type))
							break;

						if (CodeParser.RequiresParentheses(beforeLastFormPlus))
						{
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, indexOfBeforeLastFormPlus, beforeLastFormPlus.Length, "(" + beforeLastFormPlus + ")" + appendText);
							// Two parentheses plus the appended text were inserted before the
							// call, so index and searchStart move by that many characters.
							index = index + (appendText.Length + 2);
							searchStart = searchStart + (appendText.Length + 2);
						}
						else
						{
							stringToConvert = stringToConvert.Insert(indexOfBeforeLastFormPlus + beforeLastFormPlus.Length, appendText);
							index = index + appendText.Length;
							searchStart = searchStart + appendText.Length;
						}
					}

					if (indexOfBeforeLastFormPlus == 0)
						break;

					lastFormPlusIndex = indexOfBeforeLastFormPlus - 1;
					nextChar = StringHelper.GetPreviousNonWhiteSpaceChar(stringToConvert, lastFormPlusIndex);
				}
			}

			if (searchStart < stringToConvert.Length && !StringHelper.StartsWith(stringToConvert, searchStart, "+=", true, true, true))
			{
				int currentIndex = searchStart;

				while (afterCharacter == '+')
				{
					if (App.Cancel)
						return;

					int indexOfPlus = stringToConvert.IndexOf('+', currentIndex);

					if (indexOfPlus == stringToConvert.Length - 1)
						break;

					string afterNextFormPlus = CodeParser.GetExpressionAfter(stringToConvert, indexOfPlus, ExpressionType.MultiplicativeOrHigher).Trim();

					if (afterNextFormPlus.Length == 0)
						break;

					int indexOfAfterNextFormPlus = TextHelper.IndexOf(stringToConvert, afterNextFormPlus, currentIndex);
					int nextAfterIndex = indexOfAfterNextFormPlus + afterNextFormPlus.Length;
					BasicDataType type = TypeInfo.GetExpressionDataType(afterNextFormPlus);

					if (TypeInfo.IsNumeric(type) && Options.CPlusPlus.StringType != StringType.StdU16String && Options.CPlusPlus.StringType != StringType.StdU32String)
					{
						int tempAfterNextFormPlusLength = afterNextFormPlus.Length;
						afterNextFormPlus = CodeParser.RemoveOuterParentheses(afterNextFormPlus);
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, indexOfAfterNextFormPlus, tempAfterNextFormPlusLength, "std::to_wstring(" + afterNextFormPlus + ")");
						// When no outer parentheses were removed, the replacement added
						// "std::to_wstring(" and ")", which is the length of "std::to_wstring()",
						// so currentIndex lands after the rewritten operand.
						currentIndex = nextAfterIndex + "std::to_wstring()".Length;
					}
					else
					{
						if (!IsCoveredDataType(type))
							break;

						if (CodeParser.RequiresParentheses(afterNextFormPlus))
						{
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, indexOfAfterNextFormPlus, afterNextFormPlus.Length, "(" + afterNextFormPlus + ")" + appendText);
							currentIndex = nextAfterIndex + 2 + appendText.Length;
						}
						else
						{
							stringToConvert = stringToConvert.Insert(nextAfterIndex, appendText);
							currentIndex = nextAfterIndex + appendText.Length;
						}
					}

					if (currentIndex == stringToConvert.Length)
						break;

					afterCharacter = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, currentIndex);
				}
			}
		}

		/// <summary>
		/// Prefixes string literals for the configured string type with L, u or U. Does nothing for
		/// std::string, or when a replacement type is configured for the source string type. VB
		/// char literals such as "x"c are prefixed and stepped over. A literal inside a call to
		/// std::format is left alone, and so is one inside a call to a function
		/// StringLiteralFunctions accepts. For an accepted function the scan jumps to the call's
		/// closing ')', so all of its arguments are skipped.
		/// </summary>
		private static void AddStringLiteralPrefixes(ref string stringToConvert)
		{
			if (Options.CPlusPlus.StringType == StringType.StdString)
				return;

			if (App.JavaLanguage)
			{
				if (TypeReplacements.GetReplacement("java.lang.String").Length > 0)
					return;
			}
			else if (TypeReplacements.GetReplacement("System.String").Length > 0)
				return;

			int index = -1;

			while (index < stringToConvert.Length - 1 && (index = StringHelper.IndexOfOutsideQuotes(stringToConvert, "\"", index + 1, false, true)) > -1)
			{
				if (App.Cancel)
					return;

				int index2 = StringHelper.GetClosingDoubleQuoteIndex(stringToConvert, index);

				if (index2 == -1)
					return;

				if (App.VBLanguage && index2 + 1 < stringToConvert.Length)
				{
					if (stringToConvert[index2 + 1] == 'c' || stringToConvert[index2 + 1] == 'C')
					{
						if (StringHelper.IsCharLiteral(stringToConvert.Substring(index, 2 + index2 - index)))
						{
							index2++;

							if (Options.CPlusPlus.StringType == StringType.StdWString)
								stringToConvert = stringToConvert.Insert(index, "L");
							else if (Options.CPlusPlus.StringType == StringType.StdU16String)
								stringToConvert = stringToConvert.Insert(index, "u");
							else if (Options.CPlusPlus.StringType == StringType.StdU32String)
								stringToConvert = stringToConvert.Insert(index, "U");

							index = index2 + 1;
							continue;
						}
					}
				}

				if (index > 0)
				{
					int indexOfOpenParentheses = Brackets.GetEnclosingOpenIndex(stringToConvert, index, BracketType.Round);

					if (indexOfOpenParentheses > 0)
					{
						string near;

						// With smart pointers, in a call of the form "name<...>(" the function
						// name comes before the template arguments, so that token is checked
						// instead.
						if (Options.CPlusPlus.UseSmartPointers && StringHelper.GetPreviousNonWhiteSpaceChar(stringToConvert, indexOfOpenParentheses - 1) == '>')
						{
							int lastCloseAngleBracket = stringToConvert.LastIndexOf('>', indexOfOpenParentheses - 1);
							string tempNearForSmartPointer = Tokens.GetTokenBefore(stringToConvert, lastCloseAngleBracket - 1);

							if (Options.CPlusPlus.StringType != StringType.StdU16String && StringLiteralFunctions.IsFunctionSafeForStringLiteralsUChar(tempNearForSmartPointer))
								continue;
						}

						near = Tokens.GetTokenBefore(stringToConvert, indexOfOpenParentheses - 1);

						if (near.Length > 0)
						{
							if (near == "std::format")
								continue;

							int indexOfParenthesesClose;

							if (StringLiteralFunctions.IsFunctionSafeForStringLiteralsWChar(near))
							{
								indexOfParenthesesClose = Brackets.GetClosingIndex(stringToConvert, indexOfOpenParentheses);

								if (indexOfParenthesesClose <= -1)
									continue;

								index = indexOfParenthesesClose;
								continue;
							}

							if (Options.CPlusPlus.StringType != StringType.StdU16String && StringLiteralFunctions.IsFunctionSafeForStringLiteralsUChar(near))
							{
								indexOfParenthesesClose = Brackets.GetClosingIndex(stringToConvert, indexOfOpenParentheses);

								if (indexOfParenthesesClose <= -1)
									continue;

								index = indexOfParenthesesClose;
								continue;
							}

							// If the token before the function name is itself an accepted
							// function, the literal is left unprefixed as well.
							int indexOfNear = TextHelper.LastIndexOf(stringToConvert, near, indexOfOpenParentheses);

							if (indexOfNear > 0)
							{
								string beforeNear = Tokens.GetTokenBefore(stringToConvert, indexOfNear - 1);

								if (beforeNear.Length > 0 && (StringLiteralFunctions.IsFunctionSafeForStringLiteralsWChar(beforeNear) ||
										Options.CPlusPlus.StringType != StringType.StdU16String &&
										StringLiteralFunctions.IsFunctionSafeForStringLiteralsUChar(beforeNear)))
								{
									continue;
								}
							}
						}
					}
				}

				if (Options.CPlusPlus.StringType == StringType.StdWString)
					stringToConvert = stringToConvert.Insert(index, "L");
				else if (Options.CPlusPlus.StringType == StringType.StdU16String)
					stringToConvert = stringToConvert.Insert(index, "u");
				else if (Options.CPlusPlus.StringType == StringType.StdU32String)
					stringToConvert = stringToConvert.Insert(index, "U");

				index = index2 + 1;
			}
		}

		/// <summary>
		/// Appends the s suffix to every literal, so "abc" becomes "abc"s, a string object through
		/// the standard s literal operator. suffixAdded tells the caller that at least one suffix
		/// went in.
		/// </summary>
		private static void AddStringLiteralSuffixes(ref string stringToConvert, ref bool suffixAdded)
		{
			int index = -1;

			while (index < stringToConvert.Length - 1 && (index = StringHelper.IndexOfOutsideQuotes(stringToConvert, "\"", index + 1, false, true)) > -1)
			{
				if (App.Cancel)
					return;

				int closingQuoteIndex = StringHelper.GetClosingDoubleQuoteIndex(stringToConvert, index);

				if (closingQuoteIndex <= -1)
					break;

				stringToConvert = stringToConvert.Insert(closingQuoteIndex + 1, "s");
				index = closingQuoteIndex + 1;
				suffixAdded = true;
			}
		}

		/// <summary>
		/// Applies the string type option. Suffixes go in before prefixes, so a wide literal ends
		/// up as L"abc"s. std::wstring keeps the wide names and only adds prefixes. std::string
		/// swaps wide names for narrow ones. u16 and u32 add prefixes and rename std::wstring and
		/// wchar_t.
		/// </summary>
		public static void ConvertStringTypes(ref string stringToConvert, ref bool suffixAdded)
		{
			if (Options.CPlusPlus.UseStringLiteralSuffix)
				AddStringLiteralSuffixes(ref stringToConvert, ref suffixAdded);

			if (Options.CPlusPlus.StringType == StringType.StdWString)
			{
				AddStringLiteralPrefixes(ref stringToConvert);
				AddCharLiteralPrefixes(ref stringToConvert);
				return;
			}

			if (Options.CPlusPlus.StringType == StringType.StdString)
			{
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::wstring", "std::string", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "wchar_t", "char", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::wstring::npos", "std::string::npos", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::to_wstring", "std::to_string", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::wcout", "std::cout", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::wcin", "std::cin", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::getwchar", "std::getchar", true, true);
				return;
			}

			if (Options.CPlusPlus.StringType == StringType.StdU16String)
			{
				AddStringLiteralPrefixes(ref stringToConvert);
				AddCharLiteralPrefixes(ref stringToConvert);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::wstring", "std::u16string", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "wchar_t", "char16_t", true, true);
				return;
			}

			if (Options.CPlusPlus.StringType == StringType.StdU32String)
			{
				AddStringLiteralPrefixes(ref stringToConvert);
				AddCharLiteralPrefixes(ref stringToConvert);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::wstring", "std::u32string", true, true);
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "wchar_t", "char32_t", true, true);
			}
		}

		/// <summary>
		/// C++ throws objects by value, so "throw new X(...)" becomes "throw X(...)". A bare
		/// finally line is reported, since C++ has no finally clause.
		/// </summary>
		public static void ConvertThrowStatement(ref string stringToConvert)
		{
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "throw new ", "throw ", true, true);

			if (stringToConvert.Trim() == "finally")
				IssuesHandling.AddIssue(Issue.NoEquivalentToFinallyClause);
		}

		/// <summary>
		/// C++ class inheritance is private by default, so each base after the ':' of a class
		/// declaration gets public. Template lines and enum class are skipped, and a first colon
		/// that belongs to "::" is passed over. Example: "class Derived : Base, IFoo" becomes
		/// "class Derived : public Base, public IFoo".
		/// </summary>
		public static void MakeBaseClassesPublic(ref string stringToConvert)
		{
			if (StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "class", 0, true) > -1 && !StringHelper.StartsWith(stringToConvert, 0, "template<", true, true, true) && TextHelper.IndexOf(stringToConvert, "enum class") == -1)
			{
				int colonIndex = stringToConvert.IndexOf(':');

				if (colonIndex > -1)
				{
					if (colonIndex + 1 < stringToConvert.Length && stringToConvert[colonIndex + 1] == ':')
						colonIndex = stringToConvert.IndexOf(':', colonIndex + 2);

					if (colonIndex > -1)
					{
						string[] baseClasses = StringHelper.Split(stringToConvert.Substring(colonIndex + 1).Trim(), ',', false);
						string baseList = "";

						for (int i = 0; i < baseClasses.Length; i++)
						{
							if (i > 0)
								baseList += ", ";

							baseList = baseList + "public " + baseClasses[i].Trim();
						}

						stringToConvert = stringToConvert.Substring(0, colonIndex).TrimEnd() + " : " + baseList;
					}
				}
			}
		}

		/// <summary>
		/// Builds a forward declaration inside its namespaces. For namespace "A.B" and class "C",
		/// nested definitions give "namespace A::B { class C; }", and the other style gives
		/// "namespace A { namespace B { class C; } }". extraIntroText goes just before class.
		/// Without a namespace the result is "class C;", preceded by extraIntroText and a line
		/// break when that is given.
		/// </summary>
		public static string CreateClassDeclaration(string namespaceName, string className, string extraIntroText, bool convertToPascalCase)
		{
			string revisedClassName;

			if (convertToPascalCase && Naming.TryConvertName(className, out revisedClassName))
				className = revisedClassName;

			if (namespaceName.Length > 0)
			{
				string namespaceText = "";

				if (Options.CPlusPlus.UseNestedNamespaceDefinitions)
					namespaceText += "namespace ";

				string[] namespaces = namespaceName.Split(new[] { '.' });

				for (int i = 0; i < namespaces.Length; i++)
				{
					if (convertToPascalCase)
					{
						if (Options.CPlusPlus.UseNestedNamespaceDefinitions)
						{
							if (i > 0)
								namespaceText += "::";

							namespaceText += Naming.ConvertName(namespaces[i].Trim());
						}
						else
							namespaceText = namespaceText + "namespace " + Naming.ConvertName(namespaces[i].Trim()) + " { ";
					}
					else
					{
						if (Options.CPlusPlus.UseNestedNamespaceDefinitions)
						{
							if (i > 0)
								namespaceText += "::";

							namespaceText += namespaces[i].Trim();
						}
						else
							namespaceText = namespaceText + "namespace " + namespaces[i].Trim() + " { ";
					}
				}

				if (Options.CPlusPlus.UseNestedNamespaceDefinitions)
					namespaceText += " { ";

				if (extraIntroText.Length > 0)
					namespaceText += extraIntroText;

				namespaceText = namespaceText + "class " + className + ";";

				if (Options.CPlusPlus.UseNestedNamespaceDefinitions)
					namespaceText += " }";
				else
				{
					for (int i2 = namespaces.Length - 1; i2 >= 0; i2--)
						namespaceText += " }";
				}

				return namespaceText;
			}

			if (extraIntroText.Length > 0)
				return extraIntroText + "\r\nclass " + className + ";";

			return "class " + className + ";";
		}

		/// <summary>
		/// override and final already imply a virtual function, so virtual is dropped when either
		/// is present.
		/// </summary>
		public static void CheckToRemoveVirtualsWithOverrideOrFinal(ref string stringToConvert)
		{
			if (StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "override", 0, true) > -1 || StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "final", 0, true) > -1)
				stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "virtual ", "", false, true);
		}

		/// <summary>
		/// Element count of a fixed-size array: "arr" gives "(sizeof(arr) / sizeof(arr[0]))". It
		/// counts elements only when arrayName names an array, not a pointer.
		/// </summary>
		public static string GetArrayLengthExpression(string arrayName)
		{
			return "(sizeof(" + arrayName + ") / sizeof(" + arrayName + "[0]))";
		}

		/// <summary>
		/// Removes a container construction that repeats the declared type. "std::vector&lt;int&gt;
		/// v = std::vector&lt;int&gt;();" becomes "std::vector&lt;int&gt; v;", and
		/// "std::vector&lt;int&gt; v = std::vector&lt;int&gt;(10);" becomes "std::vector&lt;int&gt;
		/// v(10);". For a line ending in "};" or containing '&gt;', only the repeated type is
		/// removed: "std::vector&lt;int&gt; v = std::vector&lt;int&gt;{1, 2};" becomes
		/// "std::vector&lt;int&gt; v = {1, 2};". The left side must start with the same container,
		/// optionally after static, with identical template arguments and a plain name.
		/// </summary>
		public static void RemoveRedundantContainerInitialization(ref string stringToConvert)
		{
			bool isMethodCall = TextHelper.EndsWith(stringToConvert, ");");
			bool isEndOfInitializer = !isMethodCall && TextHelper.EndsWith(stringToConvert, "};") || StringHelper.ContainsOutsideQuotes(stringToConvert, -1, '>', true);

			if (isMethodCall || isEndOfInitializer)
			{
				foreach (string containerType in _containerTypes)
				{
					int index = StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "= " + containerType + "<", 0, true);

					if (index > -1)
					{
						string leftHandSide = stringToConvert.Substring(0, index).Trim();

						if (TextHelper.StartsWith(leftHandSide, containerType + "<") || TextHelper.StartsWith(leftHandSide, "static " + containerType + "<"))
						{
							int openAngleBracketsIndex = leftHandSide.IndexOf('<', 0);
							int closeAngleBracketsIndex = Brackets.GetClosingAngleBracketIndex(leftHandSide, openAngleBracketsIndex);

							if (closeAngleBracketsIndex > -1 && Tokens.IsIdentifier(leftHandSide.Substring(closeAngleBracketsIndex + 1).Trim()))
							{
								int openAngleBracketsIndex2 = stringToConvert.IndexOf('<', index);
								int closeAngleBracketsIndex2 = Brackets.GetClosingAngleBracketIndex(stringToConvert, openAngleBracketsIndex2);

								if (closeAngleBracketsIndex2 > -1 && Brackets.GetTextBetween(leftHandSide, openAngleBracketsIndex, closeAngleBracketsIndex) == Brackets.GetTextBetween(stringToConvert, openAngleBracketsIndex2, closeAngleBracketsIndex2))
								{
									if (isMethodCall)
									{
										if (TextHelper.EndsWith(TextHelper.RemoveQuotedText(stringToConvert), "();"))
										{
											int indexOfLastParenthesis = stringToConvert.LastIndexOf(')');
											stringToConvert = stringToConvert.Remove(index, 1 + indexOfLastParenthesis - index);
										}
										else
											stringToConvert = stringToConvert.Remove(index, 1 + closeAngleBracketsIndex2 - index);

										if (stringToConvert[index - 1] == ' ')
											stringToConvert = stringToConvert.Remove(index - 1, 1);
									}
									else if (isEndOfInitializer)
									{
										int indexOfType = TextHelper.IndexOf(stringToConvert, containerType, index);
										stringToConvert = stringToConvert.Remove(indexOfType, 1 + closeAngleBracketsIndex2 - indexOfType);
										StringHelper.RemoveDoubleSpaces(ref stringToConvert);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// New-array expressions are converted first because ConvertArrayTypes matches any
		/// "array&lt;" word, including the one after new.
		/// </summary>
		public static void ConvertArrays(ref string stringToConvert, List<string> linesOfCode, int index)
		{
			ConvertNewArrayExpressions(ref stringToConvert, linesOfCode, index);
			ConvertArrayTypes(ref stringToConvert);
		}

		/// <summary>
		/// Rewrites array&lt;T&gt; and array&lt;T, rank&gt; types. With vectors for arrays and at
		/// most two arguments, they become std::vector&lt;T&gt; or rank nested vectors; a following
		/// '*' becomes '&amp;' in a parameter list and is dropped otherwise. Without vectors they
		/// become C-style declarations: "array&lt;int&gt;* values" becomes "int values[]", with
		/// rank - 1 stars before the name, or rank stars when the element is a pointer.
		/// </summary>
		public static void ConvertArrayTypes(ref string stringToConvert)
		{
			int index = -1;

			while ((index = StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "array<", index + 1, true)) > -1)
			{
				if (App.Cancel)
					return;

				int openAngleBracketIndex = index + "array".Length;
				string[] typeArguments = StringHelper.Split(Brackets.GetTextBetween(stringToConvert, openAngleBracketIndex), ',', false);

				if (Options.CPlusPlus.UseVectorsForArrays && typeArguments.Length <= 2)
				{
					int closeAngleBracketIndex = Brackets.GetClosingAngleBracketIndex(stringToConvert, openAngleBracketIndex);

					if (closeAngleBracketIndex == -1)
						return;

					if (closeAngleBracketIndex + 1 < stringToConvert.Length)
					{
						char nextChar = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, closeAngleBracketIndex + 1);

						if (nextChar == '*')
						{
							int pointerIndex = stringToConvert.IndexOf(nextChar, closeAngleBracketIndex + 1);

							// Inside parentheses but not inside template arguments, the array is a
							// parameter, so it is passed by reference and a const right after it
							// is dropped.
							if (Brackets.IsInside(stringToConvert, index, BracketType.Round) && !Brackets.IsInside(stringToConvert, index, BracketType.Angle))
							{
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, pointerIndex, 1, "&");

								if (StringHelper.StartsWith(stringToConvert, pointerIndex + 1, "const ", true, false, true))
								{
									int constIndex = TextHelper.IndexOf(stringToConvert, "const", pointerIndex + 1);
									stringToConvert = stringToConvert.Remove(constIndex, "const".Length + 1);
								}
							}
							else if (App.VBSyntax)
								stringToConvert = stringToConvert.Remove(pointerIndex, 1);
							else if (!Tokens.IsIdentifierStart(StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, pointerIndex + 1)))
								stringToConvert = stringToConvert.Remove(pointerIndex, 1);
							else
							{
								string declarators = stringToConvert.Substring(closeAngleBracketIndex + 1).Trim();
								string[] variables = StringHelper.Split(declarators, ',', false);
								string newDeclarators = "";

								for (int i = 0; i < variables.Length; i++)
								{
									string variable = variables[i].Trim();

									if (i > 0)
										newDeclarators += ", ";

									newDeclarators += variable.TrimStart('*', ' ');
								}

								if (newDeclarators != declarators)
									stringToConvert = stringToConvert.Substring(0, closeAngleBracketIndex + 1) + " " + newDeclarators;
							}
						}
					}

					if (typeArguments.Length == 1)
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, "array".Length, "std::vector");
					else
					{
						int rank;

						if (int.TryParse(typeArguments[1].Trim(), out rank))
						{
							string vectorType = StringHelper.Repeat(rank, "std::vector<") + typeArguments[0].Trim() + StringHelper.Repeat(rank, ">");
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + closeAngleBracketIndex - index, vectorType);
						}
						else
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, "array".Length, "std::vector");
					}
				}
				else
				{
					bool elementIsPointer = false;
					int angleIndex = -1;

					// A '<' in the element type that does not follow "array" means a template
					// element type, which is held by pointer.
					while ((angleIndex = typeArguments[0].IndexOf('<', angleIndex + 1)) > -1)
					{
						if (!TextHelper.EndsWith(typeArguments[0].Substring(0, angleIndex).TrimEnd(), "array"))
						{
							elementIsPointer = true;
							break;
						}
					}

					string elementType;
					int nestedRank, rank;
					bool isReference;
					int closeAngleBracketIndex;
					string rest, brackets;
					int pointerCount;
					string pointers, variableName;

					if (!elementIsPointer && TextHelper.StartsWith(typeArguments[0], "array"))
					{
						int starIndex = -1;

						// For nested arrays, a '*' that is not right after '>' marks the element
						// as a pointer.
						while ((starIndex = typeArguments[0].IndexOf('*', starIndex + 1)) > -1)
						{
							if (StringHelper.GetPreviousNonWhiteSpaceChar(typeArguments[0], starIndex - 1) != '>')
							{
								elementIsPointer = true;
								break;
							}
						}
					}
					else
						elementIsPointer = TextHelper.EndsWith(typeArguments[0], '*');

					elementType = typeArguments[0].Trim().TrimEnd('*', ' ');
					nestedRank = 0;

					// Nested array element types are converted recursively; a bracket suffix in
					// the result counts as one more rank and is removed from the element type.
					if (elementType.Contains("array<"))
					{
						if (App.Cancel)
							return;

						ConvertArrayTypes(ref elementType);

						if (TextHelper.EndsWith(elementType, ']'))
						{
							int openBracketIndex = Brackets.GetOpeningSquareBracketIndex(elementType, elementType.Length - 1);

							if (openBracketIndex > -1)
							{
								nestedRank = 1;
								elementType = elementType.Substring(0, openBracketIndex).TrimEnd('*', ' ');
							}
						}
					}

					rank = nestedRank;

					// rank adds the parsed second argument, or 1 when there is none.
					if (typeArguments.Length == 2)
						rank += Literals.ParseRank(typeArguments[1].Trim());
					else
						rank++;

					isReference = false;
					closeAngleBracketIndex = Brackets.GetClosingAngleBracketIndex(stringToConvert, openAngleBracketIndex);
					rest = stringToConvert.Substring(closeAngleBracketIndex + 1).TrimStart('*', ' ');

					if (rest.Trim().Length > 0)
					{
						if (StringHelper.StartsWith(rest, 0, "::", true, true, true) || StringHelper.StartsWith(rest, 0, ">", true, true, true))
							stringToConvert = stringToConvert.Substring(0, closeAngleBracketIndex + 1) + rest;
						else
						{
							if (StringHelper.StartsWith(rest, 0, '&', true))
							{
								rest = rest.TrimStart('&', ' ');
								isReference = true;
							}

							if (TextHelper.StartsWith(rest, ')'))
								stringToConvert = stringToConvert.Substring(0, closeAngleBracketIndex + 1) + rest;
							else
								stringToConvert = stringToConvert.Substring(0, closeAngleBracketIndex + 1) + " " + rest;
						}
					}

					brackets = "[]";

					if (elementIsPointer)
						pointerCount = rank;
					else
						pointerCount = rank - 1;

					pointers = StringHelper.Repeat(pointerCount, "*");
					variableName = Tokens.GetTokenAt(stringToConvert.Substring(closeAngleBracketIndex + 1).TrimStart('*', ' '), 0);

					// A declaration qualified with MissingClassDefinition has no plain name token
					// after the type, so the qualified member name is used as the variable name.
					if (variableName.Length == 0 && StringHelper.StartsWith(stringToConvert, closeAngleBracketIndex + 1, MissingClassDefinition + "::", true, true, true))
					{
						int nameIndex = TextHelper.IndexOf(stringToConvert, MissingClassDefinition) + MissingClassDefinition.Length + "::".Length;
						string memberName = Tokens.GetTokenAt(stringToConvert, nameIndex).TrimStart('*', ' ');
						variableName = MissingClassDefinition + "::" + memberName;
					}

					if (variableName.Length == 0)
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + closeAngleBracketIndex - index, elementType + pointers + brackets);
					else
					{
						int variableIndex = TextHelper.IndexOf(stringToConvert, variableName, closeAngleBracketIndex + 1);
						int afterVariableIndex = variableIndex + variableName.Length;
						char charAfterVariable = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, afterVariableIndex);

						// When '(', '[' or '{' follows the name, the declaration is constructed or
						// initialised, so the type becomes the element type plus one more star
						// than the count above. "array<int> x{...}" thus becomes an int pointer
						// declaration, and the space after the stars is then removed.
						if (charAfterVariable == '(' || charAfterVariable == '[' || charAfterVariable == '{')
						{
							string pointerSuffix = FormatPointerSuffix(StringHelper.Repeat(pointerCount + 1, "*"));
							stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + closeAngleBracketIndex - index, elementType + pointerSuffix);
							stringToConvert = StringHelper.ReplaceOutsideQuotes(stringToConvert, elementType + pointerSuffix + " ", elementType + pointerSuffix, true, false, true);
							continue;
						}

						// Inserts run from right to left: brackets after the name, then stars and
						// '&' before it, and the type last, so earlier positions stay valid.
						stringToConvert = stringToConvert.Insert(afterVariableIndex, brackets);
						stringToConvert = stringToConvert.Insert(variableIndex, pointers);

						if (isReference)
							stringToConvert = stringToConvert.Insert(variableIndex, "&");

						stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + closeAngleBracketIndex - index, elementType);
					}
				}
			}
		}

		/// <summary>
		/// Rewrites new array&lt;...&gt; expressions, after first turning std::string* and
		/// std::wstring* into plain values. With vectors, "new array&lt;T&gt;" becomes
		/// "std::vector&lt;T&gt;", or rank nested vectors for "array&lt;T, rank&gt;". Without
		/// vectors the result is a C++ new: "new array&lt;int&gt;(3, 4)" becomes "new int[3][4]",
		/// and with no size the dimensions are "[]" per rank.
		/// </summary>
		private static void ConvertNewArrayExpressions(ref string stringToConvert, List<string> linesOfCode, int lineIndex)
		{
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::string*", "std::string", true, true);
			stringToConvert = StringHelper.ReplaceTokenOutsideQuotes(stringToConvert, "std::wstring*", "std::wstring", true, true);
			int index = -1;

			while ((index = StringHelper.IndexOfWordOutsideQuotes(stringToConvert, "new array", index + 1, true)) > -1)
			{
				if (App.Cancel)
					return;

				int keywordLength = "new array".Length;
				int afterKeywordIndex = index + keywordLength;

				if (afterKeywordIndex != stringToConvert.Length && StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, afterKeywordIndex) == '<')
				{
					int openAngleBracketIndex = stringToConvert.IndexOf('<', afterKeywordIndex);
					int closeAngleBracketIndex = Brackets.GetClosingAngleBracketIndex(stringToConvert, openAngleBracketIndex);

					if (closeAngleBracketIndex == -1)
						return;

					string typeArgumentText = Brackets.GetTextBetween(stringToConvert, openAngleBracketIndex, closeAngleBracketIndex);

					if (typeArgumentText.Length == 0)
						return;

					string[] typeArguments = StringHelper.Split(typeArgumentText, ',', false);

					if (typeArguments.Length <= 2)
					{
						if (Options.CPlusPlus.UseVectorsForArrays)
						{
							if (closeAngleBracketIndex + 1 < stringToConvert.Length)
							{
								char nextChar = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, closeAngleBracketIndex + 1);

								if (nextChar == '{')
								{
									int openCurlyBraceIndex = stringToConvert.IndexOf('{', closeAngleBracketIndex + 1);
									int closeCurlyBraceIndex = Brackets.GetClosingIndex(stringToConvert, openCurlyBraceIndex);

									if (closeCurlyBraceIndex > -1 && !StringHelper.ConsistsOf(Brackets.GetTextBetween(stringToConvert, openCurlyBraceIndex, closeCurlyBraceIndex), "{},"))
										stringToConvert = StringHelper.ReplaceAt(stringToConvert, openCurlyBraceIndex, 1 + closeCurlyBraceIndex - openCurlyBraceIndex, "()");
								}
								else if (nextChar == '(')
								{
									int openParenthesesIndex = stringToConvert.IndexOf('(', closeAngleBracketIndex + 1);
									int closeParenthesesIndex = Brackets.GetClosingIndex(stringToConvert, openParenthesesIndex);

									// A size list at the end of the line, with a '{' starting the
									// next line. For auto declarations and returns the size is
									// dropped and the type becomes std::vector; otherwise the line
									// is cut just before new.
									if (closeParenthesesIndex + 1 == stringToConvert.Length)
									{
										if (lineIndex + 1 < linesOfCode.Count && StringHelper.StartsWith(linesOfCode[lineIndex + 1], 0, '{', true))
										{
											if (StringHelper.StartsWith(stringToConvert, 0, "auto ", true, true, true) || stringToConvert.Substring(0, index).Trim() == "return")
											{
												stringToConvert = stringToConvert.Remove(openParenthesesIndex, 1 + closeParenthesesIndex - openParenthesesIndex);
												int rank;

												if (typeArguments.Length > 1 && int.TryParse(typeArguments[1].Trim(), out rank))
												{
													string vectorType = StringHelper.Repeat(rank, "std::vector<") + typeArguments[0].Trim() + StringHelper.Repeat(rank, ">");
													stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + closeAngleBracketIndex - index, vectorType);
													continue;
												}

												stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, keywordLength, "std::vector");
												continue;
											}

											stringToConvert = stringToConvert.Remove(index);
											continue;
										}
									}
									else if (closeParenthesesIndex > -1 && StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, closeParenthesesIndex + 1) == '{')
									{
										int openCurlyBraceIndex = stringToConvert.IndexOf('{', closeParenthesesIndex + 1);
										int closeCurlyBraceIndex = Brackets.GetClosingIndex(stringToConvert, openCurlyBraceIndex);

										if (closeCurlyBraceIndex > -1)
										{
											// An empty brace list after the size is removed along
											// with the space before it. For a non-empty one,
											// everything from new up to the '{' is removed, so
											// only the brace list remains.
											if (Brackets.GetTextBetween(stringToConvert, openCurlyBraceIndex, closeCurlyBraceIndex).Length == 0)
											{
												stringToConvert = stringToConvert.Remove(openCurlyBraceIndex, 1 + closeCurlyBraceIndex - openCurlyBraceIndex);

												if (openCurlyBraceIndex > 0 && stringToConvert[openCurlyBraceIndex - 1] == ' ')
													stringToConvert = stringToConvert.Remove(openCurlyBraceIndex - 1, 1);

												stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, keywordLength, "std::vector");
												continue;
											}

											stringToConvert = stringToConvert.Remove(index, openCurlyBraceIndex - index);
											continue;
										}
									}
								}
							}

							if (typeArguments.Length == 1)
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, keywordLength, "std::vector");
							else
							{
								int rank;

								if (int.TryParse(typeArguments[1].Trim(), out rank))
								{
									string vectorType = StringHelper.Repeat(rank, "std::vector<") + typeArguments[0].Trim() + StringHelper.Repeat(rank, ">");
									stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + closeAngleBracketIndex - index, vectorType);
								}
								else
									stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, keywordLength, "std::vector");
							}
						}
						else
						{
							string elementType = typeArguments[0].Trim().TrimEnd('*', ' ');
							string dimensions;
							int endIndex;

							if (closeAngleBracketIndex + 1 < stringToConvert.Length && StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, closeAngleBracketIndex + 1) == '(')
							{
								int openParenthesesIndex = StringHelper.IndexOfOutsideQuotes(stringToConvert, '(', closeAngleBracketIndex);
								string[] sizes = StringHelper.Split(Brackets.GetTextBetween(stringToConvert, openParenthesesIndex), ',', false);
								dimensions = "[";

								for (int i = 0; i < sizes.Length; i++)
								{
									if (i > 0)
										dimensions += "][";

									dimensions += sizes[i].Trim();
								}

								dimensions += "]";
								endIndex = Brackets.GetClosingIndex(stringToConvert, openParenthesesIndex);
							}
							else
							{
								if (typeArguments.Length == 1)
									dimensions = "[]";
								else
								{
									int rank = Literals.ParseRank(typeArguments[1].Trim());

									if (rank > 0)
										dimensions = StringHelper.Repeat(rank, "[]");
									else
										dimensions = "[]";
								}

								endIndex = closeAngleBracketIndex;
							}

							// A '[' after the expression, as in "new array<int>[5]", gets the
							// dimensions inserted after its bracket group, so the result is "new
							// int[5][]".
							if (StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, endIndex + 1) == '[')
							{
								int openBracketIndex = stringToConvert.IndexOf('[', endIndex + 1);
								int closeBracketIndex = Brackets.GetClosingSquareBracketIndex(stringToConvert, openBracketIndex);
								stringToConvert = stringToConvert.Insert(closeBracketIndex + 1, dimensions);
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + endIndex - index, "new " + elementType);
							}
							else
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, index, 1 + endIndex - index, "new " + elementType + dimensions);
						}
					}
				}
			}
		}

		/// <summary>
		/// C++ string searches such as std::wstring::find report a miss with npos, not -1.
		/// Comparisons after the call that mean found become "!= std::wstring::npos", and those
		/// meaning not found become "== std::wstring::npos": "s.find(x) &gt;= 0" becomes "s.find(x)
		/// != std::wstring::npos". Any other use gets an (int) cast at startIndex, and both indices
		/// shift by the cast's length.
		/// </summary>
		public static void ConvertIndexOfComparison(ref string stringToConvert, ref int startIndex, ref int endIndex)
		{
			int openParenthesesIndex = stringToConvert.IndexOf('(', endIndex);
			int closeParenthesesIndex = Brackets.GetClosingIndex(stringToConvert, openParenthesesIndex);

			if (closeParenthesesIndex > -1 && closeParenthesesIndex < stringToConvert.Length - 1)
			{
				string afterCall = stringToConvert.Substring(closeParenthesesIndex + 1).TrimStart();

				foreach (string comparison in _foundComparisons)
				{
					if (TextHelper.StartsWith(afterCall, comparison))
					{
						int comparisonIndex = TextHelper.IndexOf(stringToConvert, comparison, endIndex);
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, comparisonIndex, comparison.Length, "!= std::wstring::npos");
						return;
					}
				}

				foreach (string comparison in _notFoundComparisons)
				{
					if (TextHelper.StartsWith(afterCall, comparison))
					{
						int comparisonIndex = TextHelper.IndexOf(stringToConvert, comparison, endIndex);
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, comparisonIndex, comparison.Length, "== std::wstring::npos");
						return;
					}
				}
			}

			stringToConvert = stringToConvert.Insert(startIndex, "(int)");
			startIndex = startIndex + "(int)".Length;
			endIndex = endIndex + "(int)".Length;
		}

		/// <summary>
		/// For a loop condition ending in ".hasNext())" or ".MoveNext())", builds the iterator
		/// increment. The name is the text between the first '(' and the method, so "while
		/// (it.hasNext())" gives "it++;". For non-VB syntax the increment goes on a new line,
		/// indented one tab deeper than the condition line. Otherwise increment stays empty.
		/// </summary>
		public static void GetIteratorIncrement(string stringToConvert, out string increment)
		{
			increment = "";
			string methodName;

			if (App.JavaSyntax)
				methodName = "hasNext";
			else
				methodName = "MoveNext";

			if (TextHelper.EndsWith(stringToConvert, "." + methodName + "())"))
			{
				int methodIndex = TextHelper.LastIndexOf(stringToConvert, "." + methodName);
				int openParenthesesIndex = stringToConvert.IndexOf('(');
				string iteratorName = stringToConvert.Substring(openParenthesesIndex + 1, methodIndex - openParenthesesIndex - 1).Trim();

				if (Tokens.IsIdentifier(iteratorName))
				{
					if (App.VBSyntax)
					{
						increment = iteratorName + "++;";
						return;
					}

					increment = "\r\n" + StringHelper.GetIndentation(stringToConvert) + CommonTokens.Tab + iteratorName + "++;";
				}
			}
		}

		public static bool IsCoveredDataType(string expression)
		{
			return IsCoveredDataType(TypeInfo.GetExpressionDataType(expression));
		}

		/// <summary>
		/// Types that ToWString can turn into text: char, bool and every numeric type except
		/// decimal.
		/// </summary>
		public static bool IsCoveredDataType(BasicDataType type)
		{
			switch (type)
			{
				case BasicDataType.Char:
				case BasicDataType.Boolean:
					return true;
			}

			return TypeInfo.IsNumeric(type) && type != BasicDataType.Decimal;
		}

		/// <summary>
		/// Turns a null test on the operand ending at endIndex into a method call: "x == nullptr"
		/// becomes "x.method()" and "x != nullptr" becomes "!x.method()". For the negated form '!'
		/// is inserted at startIndex, so both indices shift by one. Returns true when it rewrote
		/// the text.
		/// </summary>
		public static bool ConvertNullComparisonToMethodCall(ref string stringToConvert, ref int startIndex, ref int endIndex, string methodName)
		{
			if (endIndex < stringToConvert.Length)
			{
				char nextChar = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, endIndex);

				if (nextChar == '=')
				{
					if (StringHelper.StartsWith(stringToConvert, endIndex, "== nullptr", true, true, true))
					{
						int nullptrEndIndex = TextHelper.IndexOf(stringToConvert, "nullptr", endIndex) + "nullptr".Length;
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, endIndex, nullptrEndIndex - endIndex, "." + methodName + "()");
						return true;
					}
				}
				else if (nextChar == '!')
				{
					if (StringHelper.StartsWith(stringToConvert, endIndex, "!= nullptr", true, true, true) || StringHelper.StartsWith(stringToConvert, endIndex, "!=nullptr", true, true, true))
					{
						int nullptrEndIndex = TextHelper.IndexOf(stringToConvert, "nullptr", endIndex) + "nullptr".Length;
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, endIndex, nullptrEndIndex - endIndex, "." + methodName + "()");
						stringToConvert = stringToConvert.Insert(startIndex, "!");
						startIndex = startIndex + 1;
						endIndex = endIndex + 1;
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Rewrites comparisons of a std::any value. "== nullptr" becomes "!x.has_value()" and "!=
		/// nullptr" becomes "x.has_value()". A comparison with a variable whose type is held by
		/// pointer becomes a type test plus std::any_cast, using shared_ptr when smart pointers are
		/// on.
		/// </summary>
		public static bool ConvertObjectComparison(ref string stringToConvert, ref int startIndex, ref int endIndex)
		{
			if (endIndex < stringToConvert.Length)
			{
				char nextChar = StringHelper.GetNextNonWhiteSpaceChar(stringToConvert, endIndex);

				if (nextChar == '=')
				{
					int nullptrEndIndex;

					if (StringHelper.StartsWith(stringToConvert, endIndex, "== nullptr", true, true, true))
					{
						nullptrEndIndex = TextHelper.IndexOf(stringToConvert, "nullptr", endIndex) + "nullptr".Length;
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, endIndex, nullptrEndIndex - endIndex, ".has_value()");
						stringToConvert = stringToConvert.Insert(startIndex, "!");
						startIndex = startIndex + 1;
						endIndex = endIndex + 1;
						return true;
					}

					int equalsIndex = stringToConvert.IndexOf('=', endIndex);

					if (StringHelper.StartsWith(stringToConvert, equalsIndex, "==", false, true, true))
					{
						int rightHandSideIndex = equalsIndex + "==".Length;
						string rightHandSide = CodeParser.GetExpressionAfter(stringToConvert, rightHandSideIndex, ExpressionType.None);
						string type, typeArguments, arraySuffix;

						if (rightHandSide.Length > 0 && TypeInfo.TryGetVariableType(rightHandSide, out type, out typeArguments, out arraySuffix, false, false) && GetPointerSuffix(type, false) == "*")
						{
							int rightHandSideEndIndex = TextHelper.IndexOf(stringToConvert, rightHandSide, rightHandSideIndex) + rightHandSide.Length;
							string fullType = type + typeArguments + arraySuffix;

							if (Options.CPlusPlus.UseSmartPointers)
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, startIndex, rightHandSideEndIndex - startIndex, "obj.type() == typeid(std::shared_ptr<" + fullType + ">) && std::any_cast<std::shared_ptr<" + fullType + ">>(obj) == " + rightHandSide);
							else
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, startIndex, rightHandSideEndIndex - startIndex, "obj.type() == typeid(" + fullType + ") && std::any_cast<" + fullType + ">(obj) == " + rightHandSide);
						}
					}
				}
				else if (nextChar == '!')
				{
					int nullptrEndIndex;

					if (StringHelper.StartsWith(stringToConvert, endIndex, "!= nullptr", true, true, true))
					{
						nullptrEndIndex = TextHelper.IndexOf(stringToConvert, "nullptr", endIndex) + "nullptr".Length;
						stringToConvert = StringHelper.ReplaceAt(stringToConvert, endIndex, nullptrEndIndex - endIndex, ".has_value()");
						return true;
					}

					int notEqualsIndex = stringToConvert.IndexOf('!', endIndex);

					if (StringHelper.StartsWith(stringToConvert, notEqualsIndex, "!=", false, true, true))
					{
						int rightHandSideIndex = notEqualsIndex + "!=".Length;
						string rightHandSide = CodeParser.GetExpressionAfter(stringToConvert, rightHandSideIndex, ExpressionType.None);
						string type, typeArguments, arraySuffix;

						if (rightHandSide.Length > 0 && TypeInfo.TryGetVariableType(rightHandSide, out type, out typeArguments, out arraySuffix, false, false) && GetPointerSuffix(type, false) == "*")
						{
							int rightHandSideEndIndex = TextHelper.IndexOf(stringToConvert, rightHandSide, rightHandSideIndex) + rightHandSide.Length;
							string fullType = type + typeArguments + arraySuffix;

							if (Options.CPlusPlus.UseSmartPointers)
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, startIndex, rightHandSideEndIndex - startIndex, "obj.type() != typeid(std::shared_ptr<" + fullType + ">) || std::any_cast<std::shared_ptr<" + fullType + ">>(obj) != " + rightHandSide);
							else
								stringToConvert = StringHelper.ReplaceAt(stringToConvert, startIndex, rightHandSideEndIndex - startIndex, "obj.type() != typeid(" + fullType + ") || std::any_cast<" + fullType + ">(obj) != " + rightHandSide);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// True for std templates with type arguments, except std::shared_ptr when smart pointers
		/// are on. Example: std::vector&lt;int&gt; gives true; std::shared_ptr&lt;Foo&gt; gives
		/// false only when smart pointers are on.
		/// </summary>
		public static bool IsStdNonSharedTemplate(string type, string typeArguments)
		{
			if (typeArguments.Length > 0 && TextHelper.StartsWith(type, "std::"))
			{
				if (!Options.CPlusPlus.UseSmartPointers || !TextHelper.StartsWith(type, "std::shared_ptr"))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Builds the parameter type text. Whether the type is a reference type is decided on the
		/// original name, before ConvertType. Types passed by reference get '&amp;', other
		/// reference types get '*', value types get nothing, and const is added as
		/// GetConstAndReferenceModifiers decides.
		/// </summary>
		public static string GetParameterType(string type)
		{
			bool isReferenceType = !ValueTypes.IsValueType(type);
			type = ValueTypes.ConvertType(type);
			bool isString = type == "std::wstring";
			string baseType, typeArguments, arraySuffix;
			CodeParser.SplitType(type, out baseType, out typeArguments, out arraySuffix);
			bool isStdType = !isString && IsStdNonSharedTemplate(baseType, typeArguments);
			bool addConst, passByReference;
			GetConstAndReferenceModifiers(type, isString, isStdType, false, false, true, false, out addConst, out passByReference);
			return (addConst ? "const " : "") + type + (passByReference ? "&" : isReferenceType ? "*" : "");
		}

		/// <summary>
		/// True only for B, X, b, d, o and x. Case matters, so 'D' and 'O' give false.
		/// </summary>
		public static bool IsNumberBasePrefix(char c)
		{
			switch (c)
			{
				case 'B':
				case 'X':
				case 'b':
				case 'd':
				case 'o':
				case 'x':
					return true;
				default:
					return false;
			}
		}
	}
}
