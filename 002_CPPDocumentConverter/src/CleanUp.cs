/*
 * Runs the first cleanup pass over a list of C++ source lines and returns the surviving text
 * joined with "\r\n". It walks codeLinesList one line at a time and normalizes tabs, comments,
 * attributes and digit separators. It joins statements split across lines and expands macros until
 * the line stops changing. It turns #define constants and typedefs into entries held by
 * DefineConstantsManager and TypesManager. The loop edits the list as it goes: it inserts
 * split-off pieces, overwrites lines with "ignore", and writes an expanded line back before
 * stepping the index back to re-read it. The local AppendProcessedLine shares processedLine,
 * lineComment and the process-only flags with the loop, so a line must be final before it is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static partial class CleanUp
{
	/// <summary>
	/// Returns "" as soon as App.Cancelled is seen. It returns GetConversionFailureResult when a
	/// conditional directive interrupts a split statement outside process-only mode.
	/// formatContainsNativeCode is only ever set to true here, so the caller's starting value
	/// survives when nothing native is found.
	/// </summary>
	internal static String PreciseConverterCleanUpCode(List<String> codeLinesList, bool conditionalCompilation, bool moreAvailable, string originalFileName, string DigitsSeparatorFilePath, ref bool formatContainsNativeCode, TypesManager typesManager, MacroExpander macroExpander)
	{
		// The tick count is used only for the timing entry written to the diagnostics log at the
		// end.
		int startTime = Environment.TickCount;

		// Current #if nesting depth. Types and macros are registered with this level so that
		// #elif, #else and #endif can drop those registered inside the branch being left.
		int ifLevel = 0;

		// Static per-file state is reset at the start of each call so that declarations and
		// constants from a previous file do not carry over.
		PendingDeclarations = new List<PendingDeclaration>();
		DefineConstantsManager.Clear();

		// Receives every directive line. Its CurrentCondition is stored with each C# constant made
		// from a #define.
		ConditionTracker conditionTracker = new ConditionTracker();
		System.Text.StringBuilder result = new System.Text.StringBuilder();

		// Handed to CheckLineContinuation and StatementMerger.MergeLines, which decide with it how
		// lines are joined.
		Stack<string> directivesStack = new Stack<string>();

		// When a statement continues on the next code line, the text so far is parked in
		// splitLineBackup and prepended to that line on a later iteration.
		bool splitLine = false;

		string splitLineBackup = "";

		// Process-only mode still writes lines, but it changes how macros and typedefs are
		// registered, keeps formatContainsNativeCode from being set, and turns an unhandled split
		// statement or an exception into a silent skip.
		bool processOnlyMode = false;
		bool processOnlyModeSuspended = false;
		// Set only on the line carrying the end marker. AppendProcessedLine consumes it, so the
		// marker line itself is written before the mode switches off.
		bool processOnlyModeEnd = false;

		// Set when an enum declaration opens a block and cleared on a line that is just "}" or
		// "};". It relaxes the directive check for split statements and is passed to the
		// replacement helpers.
		bool insideEnum = false;
		// Filled by MergeLines with the number of lines it has already folded into the current
		// one. Those lines skip the comment, attribute and split-joining steps when they come up.
		int followingLinesCount = 0;

		// Names the expander has already used. The set is kept across re-runs of the same
		// rewritten line and cleared only once a line passes expansion without changing.
		HashSet<String> definesUsedLocally = new HashSet<String>();

		// Advanced by HandleUnlabeledBlock. It is passed to TypesManager together with the stack
		// depths, so types are keyed to the block they were declared in.
		int unlabeledStatementCounter = 0;

		// Namespaces and class or struct scopes are pushed when their blocks open. GetScopePrefix
		// combines both stacks into the prefix used for type registration and lookup.
		ScopeStack<NameSpaceInfo> NameSpaceStack = new ScopeStack<NameSpaceInfo>();
		ScopeStack<ParseScope> ParseScopes = new ScopeStack<ParseScope>();

		// The two marker lines start with CommentHelper.Marker, so they take the comment-line path
		// and are written through unchanged.
		if (Options.Instance.IncludeOriginalFileMarkers && originalFileName.Length > 0)
		{
			codeLinesList.Insert(0, CommentHelper.Marker + "Dorbevo Original File Option Start:" + originalFileName);
			codeLinesList.Add(CommentHelper.Marker + "Dorbevo Original File Option End:" + originalFileName);
		}

		bool logging = DiagnosticsLog.Enabled;

		string processedLine;
		string lineComment;

		// The index starts at -1 and is advanced at the top of the try block. A rewritten line can
		// therefore be re-read with "codeLineNumber--; continue;". The bound re-reads Count on
		// every pass, so lines inserted during the loop are still visited.
		int codeLineNumber = -1;
		while (codeLineNumber < codeLinesList.Count - 1)
		{
			// Cancellation throws away all partial output.
			if (App.Cancelled)
			{
				return "";
			}

			ConversionStatus.StepProgress();

			// Cleared for every line, including re-runs; a re-run line already carries its comment
			// folded back into the list entry.
			lineComment = "";
			try
			{
				// Advancing before any work means an exception caught below still moves on to the
				// next line and never repeats the failing one.
				codeLineNumber = codeLineNumber + 1;
				// Extra lines produced from this line are inserted right after it. The index grows
				// with each insert so several pieces keep their order.
				int insertIndex = codeLineNumber;

				processedLine = codeLinesList[codeLineNumber].TrimEnd(new char[] { '\r', '\u200B' });

				// "ignore" is the sentinel written into the list for lines already consumed, for
				// example the tail lines of a concept.
				if (processedLine == "ignore")
				{
					continue;
				}

				// A doubled semicolon outside quotes loses one, so "x = 1;;" becomes "x = 1;".
				if (StringHelper.EndsWithOrdinal(processedLine, ";;") && !Parser.IsInsideQuotes(processedLine, processedLine.Length - 1))
				{
					processedLine = processedLine.Substring(0, processedLine.Length - 1);
				}

				// A carriage return left inside the line splits it: "a;\rb;" keeps "a;" now and
				// inserts "b;" as the next line to visit.
				int testIndex = processedLine.IndexOf('\r');
				if (testIndex > -1)
				{
					insertIndex++;
					codeLinesList.Insert(insertIndex, processedLine.Substring(testIndex + 1));
					processedLine = processedLine.Substring(0, testIndex);
				}

				if (logging)
				{
					DiagnosticsLog.LogLine(processedLine, "CleanupPassOne", originalFileName, false);
				}

				WhiteSpaceHandler.NormalizeSpecialCharacters(ref processedLine);

				bool followingLine;
				// Lines already folded in by MergeLines are counted down here. They skip the block
				// below and go straight to the transformations.
				if (followingLinesCount > 0)
				{
					followingLinesCount--;
					followingLine = true;
				}
				else
				{
					followingLine = false;
				}

				//comment lines only get their indentation adjusted
				if (Parser.IsMatchAtPosition(processedLine, 0, CommentHelper.Marker, true, true, true))
				{
					// Only the leading tabs of a comment line are replaced, so tabs inside the
					// comment text stay as they are.
					if (StringHelper.IndexOfOrdinal(processedLine, "\t") > -1)
					{
						int whiteSpaceCounter = processedLine.Length - processedLine.TrimStart().Length;
						processedLine = processedLine.Substring(0, whiteSpaceCounter).Replace("\t", WhiteSpaceHandler.TabReplacement) + processedLine.Substring(whiteSpaceCounter);
					}
				}
				else
				{
					processedLine = Parser.ReplaceText(processedLine, "\t", WhiteSpaceHandler.TabReplacement, true, false, true);
				}

				// Reset on every line so that only the line carrying the end marker ends
				// process-only mode.
				processOnlyModeEnd = false;

				//A process-only start marker outside of a suspended block turns process-only mode on.
				//A suspend end marker inside a suspended block resumes process-only mode.
				if (!processOnlyMode && StringHelper.EndsWithOrdinal(processedLine, "Dorbevo Process Only Start"))
				{
					processOnlyMode = true;
				}
				else if (processOnlyModeSuspended && StringHelper.EndsWithOrdinal(processedLine, "Dorbevo Process Only Suspend End"))
				{
					processOnlyModeSuspended = false;
					processOnlyMode = true;
				}
				//A process-only end marker ends process-only mode once the line has been written.
				else if (processOnlyMode && StringHelper.EndsWithOrdinal(processedLine, "Dorbevo Process Only End"))
				{
					processOnlyModeEnd = true;
				}
				//A suspend start marker inside a process-only block suspends process-only mode.
				else if (processOnlyMode && processedLine.EndsWith("Dorbevo Process Only Suspend Start"))
				{
					processOnlyMode = false;
					processOnlyModeSuspended = true;
				}
				//header file end markers are skipped
				else if (StringHelper.EndsWithOrdinal(processedLine, "Dorbevo Header File End"))
				{
					continue;
				}

				// Comment lines are written as they are, or dropped while a split statement is
				// pending so that they cannot land between its two halves.
				if (Parser.IsMatchAtPosition(processedLine, 0, CommentHelper.Marker, true, true, true))
				{
					// add a '/' to the comment, so that the code routines do not get confused
					if (App.ConvertToJava && Parser.IsMatchAtPosition(processedLine, 0, CommentHelper.LineCommentOperator + "#", true, true, true))
					{
						processedLine = Parser.GetLeadingWhitespace(processedLine) + "/" + processedLine.TrimStart();
					}

					if (!splitLine)
					{
						AppendProcessedLine();
					}
					continue;
				}

				App.WriteOutput(processedLine);
				// The trailing comment is held in lineComment and re-attached after the code by
				// AppendProcessedLine or by the #define path.
				CommentHelper.ExtractComment(ref processedLine, out lineComment);
				// Digit separators are rewritten with the two characters given here, so 1'000'000
				// becomes 1_000_000.
				CodeCleanupTools.ReplaceDigitSeparators(ref processedLine, '\'', '_');

				if (!followingLine)
				{
					// Receives the whole list and the current index, because a block comment can
					// span and consume the lines that follow.
					ConditionalsAndInlineCommentsRemover.RemoveBlockComments(ref processedLine, codeLinesList, codeLineNumber);

					if (!App.ConvertToJava)
					{
						CodeAnalyzer.RemoveInlineComments(ref processedLine);
					}

					// Joins the parked first half with this line, so "int x =" followed by "5;"
					// becomes "int x = 5;". Blank lines and #include lines in between are skipped,
					// and the split stays pending until a real code line arrives.
					if (splitLine)
					{
						if (processedLine.Trim().Length == 0)
						{
							continue;
						}

						if (Parser.IsMatchAtPosition(processedLine, 0, "#include", true, true, true))
						{
							continue;
						}
						processedLine = splitLineBackup + " " + processedLine.TrimStart();

						splitLine = false;
						splitLineBackup = "";
						App.WriteOutput(processedLine);
					}

					//remove __attribute__ statements
					int attributeIndex = -1;
					// Only the "__attribute__((...))" form is removed, for example "void f()
					// __attribute__((noreturn));" becomes "void f() ;". Each search restarts one
					// character past the previous hit, so a removed attribute cannot be found
					// twice. The loop stops once that start runs past the end of the line.
					while ((attributeIndex = Parser.IndexOfWord(processedLine, "__attribute__", attributeIndex + 1, true)) > -1)
					{
						//uses parentheses
						if (Parser.IsMatchAtPosition(processedLine, attributeIndex + "__attribute__".Length, "((", true, true, true))
						{
							int paren1Index = processedLine.IndexOf('(', attributeIndex);
							int parenthesisEndIndex = BracketMatcher.FindParenthesisEnd(processedLine, paren1Index);
							if (parenthesisEndIndex > -1)
							{
								processedLine = processedLine.Remove(attributeIndex, 1 + parenthesisEndIndex - attributeIndex);
								if (attributeIndex + 1 > processedLine.Length - 1)
								{
									break;
								}
							}
						}
					}

					//Check for single '{' at end of line after the inline comment was removed
					if (processedLine.Trim() == "{;")
					{
						processedLine = Parser.GetLeadingWhitespace(processedLine) + "{";
					}

					//Remove any semicolons following braces
					processedLine = processedLine.Replace("} ;", "};");

					// Also called again in the directive branch, after comments and the split join
					// have changed the line.
					Parser.FixKnownBadCode(ref processedLine);

					CodeCleanupTools.AdjustEscapedQuotesForQuotedText(ref processedLine);

					// Once RemoveConditionalFalse reports a change, the line is written as it now
					// stands and the remaining transformations are skipped.
					if ((conditionalCompilation) && CodeCleanupTools.RemoveConditionalFalse(ref processedLine))
					{
						AppendProcessedLine();
						continue;
					}
				}

				//Perform transformations after this point. Don't include inline comments.
				if (processedLine.Trim().Length > 0)
				{
					//just a tab or whitespace
					if (processedLine.Trim().Trim('\0').Length == 0)
					{
						processedLine = "";
					}
					else
					{
						bool directiveProcessed = false;
						// #include lines are dropped. A directive that FixIncludeString turns into
						// "ignore" is dropped too, and one it turns into a comment is written as
						// is. Any other directive is marked so that the statement-level handling
						// below is skipped.
						if (Parser.IsMatchAtPosition(processedLine, 0, '#', true))
						{
							Parser.FixKnownBadCode(ref processedLine);

							if (Parser.IsMatchAtPosition(processedLine, 0, "#include", true, true, true))
							{
								continue;
							}

							ConditionalsAndInlineCommentsRemover.FixIncludeString(ref processedLine);
							if (processedLine == "ignore")
							{
								continue;
							}

							if (Parser.IsMatchAtPosition(processedLine, 0, CommentHelper.LineCommentOperator, true, true, true))
							{
								AppendProcessedLine();
								continue;
							}

							directiveProcessed = true;
						}

						//expand macros
						if (!Parser.IsMatchAtPosition(processedLine, 0, "#define ", true, true, true))
						{
							if ((!App.ConvertToJava && !App.ConvertToPython) || !Parser.IsMatchAtPosition(processedLine, 0, "#undefine ", true, true, true))
							{
								if (!Parser.IsMatchAtPosition(processedLine, 0, "#undef ", true, true, true) && !Parser.IsMatchAtPosition(processedLine, 0, "#if", true, true, true) && !Parser.IsMatchAtPosition(processedLine, 0, "#elif ", true, true, true))
								{
									string lineBeforeExpansion = processedLine;
									bool macrosExpanded = false;
									if (macroExpander != null)
									{
										bool objectMacroExpanded;
										bool functionMacroExpanded;
										// The object-like and function-like passes repeat until
										// neither changes anything, so macros whose bodies name
										// other macros are resolved fully. Cancellation is checked
										// on every round.
										do
										{
											if (App.Cancelled)
											{
												return "";
											}

											macroExpander.ExpandObjectLikeMacros(ref processedLine, definesUsedLocally, out objectMacroExpanded);
											if (objectMacroExpanded)
											{
												macrosExpanded = true;
											}

											macroExpander.ExpandFunctionLikeMacros(ref processedLine, definesUsedLocally, out functionMacroExpanded);
											if (functionMacroExpanded)
											{
												macrosExpanded = true;
											}
										} while (objectMacroExpanded || functionMacroExpanded);
									}

									// Runs even without a MacroExpander, so constants registered
									// from earlier #defines are still substituted.
									DefineConstantsManager.ReplaceConstants(ref processedLine);

									//process the expanded line again
									if (macrosExpanded && processedLine != lineBeforeExpansion)
									{
										if (Parser.IsMatchAtPosition(processedLine, 0, "typedef ", true, true, true))
										{
											processedLine = Parser.ReplaceText(processedLine, "##", "", true, true, true);
										}

										if (lineComment.Length > 0)
										{
											codeLinesList[codeLineNumber] = processedLine + " " + CommentHelper.Marker + lineComment;
										}
										else
										{
											codeLinesList[codeLineNumber] = processedLine;
										}

										codeLineNumber--;
										continue;
									}

									definesUsedLocally.Clear();
								}
							}
						}

						if (!directiveProcessed)
						{
							PerformSimpleReplacements(ref processedLine, insideEnum);
							// Drops the space before a base-class or underlying-type colon, so
							// "class :" becomes "class:".
							processedLine = Parser.ReplaceToken(processedLine, Keywords.Class + " :", Keywords.Class + ":", false, true);
							processedLine = Parser.ReplaceToken(processedLine, Keywords.Struct + " :", Keywords.Struct + ":", false, true);
							processedLine = Parser.ReplaceToken(processedLine, Keywords.Enum + " :", Keywords.Enum + ":", false, true);

							string nextLine = "";
							// The next code line is looked up with its comment stripped. It is
							// used only to decide about templates, concepts and continuation.
							int nextLineIndex = CodeCleanupTools.GetNextCodeLineIndex(codeLinesList, codeLineNumber + 1, true);
							bool continuesOnNextLine;
							int mergeIndex;
							if (nextLineIndex > -1)
							{
								nextLine = codeLinesList[nextLineIndex].Trim();
								CommentHelper.ExtractComment(ref nextLine, out _);
							}

							if (Parser.IsMatchAtPosition(processedLine, 0, "template", true, true, true) && Parser.GetNextNonWhitespaceChar(processedLine.TrimStart(), "template".Length) == '<')
							{
								//concepts are commented out
								if (nextLineIndex > -1 && StringHelper.StartsWithOrdinal(nextLine, "concept "))
								{
									ConversionStatus.AddNote(ConversionIssue.ConceptsNotConverted);
									processedLine = CommentHelper.CommentOut(processedLine);
									string concept = CommentHelper.Marker;
									for (int conceptLineIndex = nextLineIndex; conceptLineIndex < codeLinesList.Count; conceptLineIndex++)
									{
										string conceptLine = codeLinesList[conceptLineIndex].TrimEnd();
										if (conceptLineIndex > nextLineIndex)
										{
											concept += conceptLine.TrimStart();
										}
										else
										{
											concept += conceptLine;
										}

										if (conceptLineIndex > nextLineIndex)
										{
											codeLinesList[conceptLineIndex] = "ignore";
										}

										if (StringHelper.EndsWithChar(conceptLine, ';') && !BracketMatcher.IsInsideBrackets(concept, concept.Length - 1, BracketType.Curly))
										{
											codeLinesList[nextLineIndex] = concept;
											break;
										}
									}

									AppendProcessedLine();
									continue;
								}

								// May move nextLine, nextLineIndex and lineComment when the
								// template header and the declaration that follows it are
								// combined.
								HandleTemplateDeclaration(ref processedLine, codeLinesList, codeLineNumber, ref nextLine, ref nextLineIndex, ref lineComment);
							}

							// Decides whether the statement continues onto the next line, or
							// whether a range of lines should be merged into it (mergeIndex above
							// -1).
							CheckLineContinuation(ref processedLine, nextLine, codeLinesList, codeLineNumber, ref nextLineIndex, directivesStack, insideEnum, out continuesOnNextLine, out mergeIndex, out _);

							// A continuation on the last line has nothing to join with, so the
							// line is commented out and an InvalidSyntax note is added.
							if (continuesOnNextLine && codeLineNumber == codeLinesList.Count - 1)
							{
								ConversionStatus.AddNote(ConversionIssue.InvalidSyntax);
								processedLine = CommentHelper.CommentOut(processedLine);
								continuesOnNextLine = false;
							}

							if (mergeIndex > -1)
							{
								// MergeLines folds the following lines into processedLine and sets
								// followingLinesCount for the lines it consumed.
								StatementMerger.MergeLines(ref processedLine, mergeIndex, codeLinesList, codeLineNumber, ref followingLinesCount, ref lineComment, directivesStack);
							}
							else if (codeLinesList.Count > codeLineNumber + 1 && nextLine.Length > 0)
							{
								if (continuesOnNextLine)
								{
									//a directive between the parts of a split statement can't be handled
									if (nextLineIndex > codeLineNumber + 1)
									{
										int followingLineIndex = CodeCleanupTools.GetNextNonBlankLineIndex(codeLinesList, codeLineNumber + 1);
										string strippedFollowingLine = StringHelper.RemoveWhitespace(codeLinesList[followingLineIndex]);
										if (StringHelper.StartsWithChar(strippedFollowingLine, '#') && !insideEnum)
										{
											if (StringHelper.StartsWithOrdinal(strippedFollowingLine, "#if") || StringHelper.StartsWithOrdinal(strippedFollowingLine, "#elif") || StringHelper.StartsWithOrdinal(strippedFollowingLine, "#else") || StringHelper.StartsWithOrdinal(strippedFollowingLine, "#endif") || StringHelper.StartsWithOrdinal(strippedFollowingLine, "#define"))
											{
												if (processOnlyMode)
												{
													processOnlyMode = false;
													EndProcessOnlyMode(processedLine, codeLinesList, codeLineNumber);
													splitLine = false;
													splitLineBackup = "";
													continue;
												}

												App.ReportError(processedLine.TrimStart(), originalFileName);
												return GetConversionFailureResult(processedLine.TrimStart(), originalFileName);
											}
										}
									}

									// A string literal ending the line and one starting the next
									// are joined with an explicit " + ", so "ab" followed by "cd"
									// becomes "ab" + "cd".
									if (StringHelper.EndsWithOrdinal(processedLine, "\"") && StringHelper.StartsWithOrdinal(nextLine, "\""))
									{
										processedLine += " + ";
									}

									// The first half is parked and not written. Its trailing
									// comment is discarded, and the second half is joined on a
									// later iteration.
									splitLine = true;
									splitLineBackup = processedLine;
									if (lineComment.Length > 0)
									{
										lineComment = "";
									}

									ConversionStatus.CheckResultSize(result);
									continue;
								}

								splitLine = false;
								splitLineBackup = "";
							}

							// Sets a static flag that the rest of the conversion can consult.
							if (processedLine.TrimStart() == "using namespace std;")
							{
								UsingNamespaceStd = true;
							}

							CodeCleanupTools.ApplyBasicFixes(ref processedLine);

							// Enum tracking: a plain closing brace ends the enum. An enum
							// declaration that BlockHelper confirms as a block start begins one.
							if (insideEnum)
							{
								if (processedLine.Trim() == "};" || processedLine.Trim() == "}")
								{
									insideEnum = false;
								}
							}
							else if (DeclarationParser.IsEnumDeclaration(processedLine) && BlockHelper.IsBlockStart(processedLine, codeLinesList, codeLineNumber))
							{
								insideEnum = true;
							}

							if (processedLine.Trim() == "{" || BlockHelper.IsOpeningBraceLine(processedLine.Trim()))
							{
								// A brace-only line may start an unlabeled block or a named scope.
								// HandleUnlabeledBlock updates the counter and the stacks before
								// the line is written.
								HandleUnlabeledBlock(ref processedLine, typesManager, ref unlabeledStatementCounter, NameSpaceStack, ParseScopes, codeLinesList, codeLineNumber);
								AppendProcessedLine();
								continue;
							}
						}

						App.WriteOutput(processedLine);

						//remove attributes
						if (!Parser.IsMatchAtPosition(processedLine, 0, "#define", true, true, true))
						{
							RemoveAttributes(ref processedLine);
						}

						// On #elif or #else, the types and macros registered at the current level
						// are dropped so that the other branch starts clean. #endif drops them too
						// and then leaves the level. For example, #if at level 0 moves to level 1,
						// a typedef is registered at 1, and #else removes it.
						if (directiveProcessed)
						{
							string conditionStr = "#if";
							string elseConditionStr = "#else";
							string elseifConditionStr = "#elif";
							string condEndStr = "#endif";

							conditionTracker.Update(processedLine);
							if (Parser.IsMatchAtPosition(processedLine, 0, conditionStr, true, true, true))
							{
								ifLevel++;
							}
							else if (Parser.IsMatchAtPosition(processedLine, 0, elseifConditionStr, true, true, true) || processedLine.Trim() == elseConditionStr)
							{
								typesManager.RemoveConditionalTypes(ifLevel);
								if (macroExpander != null)
								{
									macroExpander.RemoveObjectLikeMacros(ifLevel);
									macroExpander.RemoveFunctionLikeMacros(ifLevel);
								}
							}
							else if (Parser.IsMatchAtPosition(processedLine, 0, condEndStr, true, true, true))
							{
								typesManager.RemoveConditionalTypes(ifLevel);
								if (macroExpander != null)
								{
									macroExpander.RemoveObjectLikeMacros(ifLevel);
									macroExpander.RemoveFunctionLikeMacros(ifLevel);
								}
								ifLevel--;
							}

							//#defines
							if (Parser.IsMatchAtPosition(processedLine, 0, "#define ", true, true, true))
							{
								// The comparison ignores whitespace, so "#define  TRUE   1" is
								// dropped as well.
								if (Options.Instance.RemoveTrueFalseDefines)
								{
									string strippedLine = StringHelper.RemoveWhitespace(processedLine);
									if (strippedLine == "#defineTRUE1" || strippedLine == "#defineFALSE0")
									{
										continue;
									}
								}

								// For "#define MAX 10", fullDefine is "MAX 10", defineMacro is
								// "MAX" and the body below is "10".
								int offset = StringHelper.IndexOfOrdinal(processedLine, "#define ");

								string fullDefine = processedLine.Substring(offset + "#define ".Length).Trim();

								string defineMacro = WordParser.GetNameOfIndexedTermFromLine(fullDefine, 0);

								// When the define is removed as an enum macro, the line is
								// replaced by App.IgnoreLine and written.
								if (CheckForEnumMacroRemoval(fullDefine, defineMacro, macroExpander, processOnlyMode, ifLevel, false))
								{
									if (processedLine != App.IgnoreLine)
									{
										processedLine = App.IgnoreLine;
									}
									AppendProcessedLine();
									continue;
								}

								// A define with no body, such as an include guard, is registered
								// as an empty macro and written unchanged.
								if (fullDefine == defineMacro)
								{
									if (macroExpander != null)
									{
										macroExpander.AddMacro(defineMacro, "", processOnlyMode, ifLevel, false, false);
									}
									AppendProcessedLine();
									continue;
								}

								string inlineAccessSpecifier = "public";
								string macroBody = fullDefine.Substring(defineMacro.Length).Trim();
								string constantDeclaration = "";

								if (macroBody.Length <= 0)
								{
									AppendProcessedLine();
									continue;
								}

								bool processed = false;
								// Types are replaced in the body before it is classified, so cast
								// types are already in target form.
								typesManager.ReplaceTypes(ref macroBody, false, GetScopePrefix(NameSpaceStack, ParseScopes), unlabeledStatementCounter, NameSpaceStack.Count, ParseScopes.Count);

								//String define
								if (Parser.IsStringLiteral(macroBody) || IsAdjacentStringLiterals(ref macroBody))
								{
									processed = true;
									if (App.ConvertToCSharp)
									{
										constantDeclaration = inlineAccessSpecifier + " const string " + defineMacro + " = " + macroBody + ";";
									}
									else if (App.ConvertToJava)
									{
										constantDeclaration = inlineAccessSpecifier + " static final String " + defineMacro + " = " + macroBody + ";";
									}
									else if (App.ConvertToPython)
									{
										constantDeclaration = defineMacro + " = " + macroBody;
									}
								}
								//char define
								else if (Parser.IsCharLiteral(macroBody))
								{
									processed = true;
									if (App.ConvertToCSharp)
									{
										constantDeclaration = inlineAccessSpecifier + " const char " + defineMacro + " = " + macroBody + ";";
									}
									else if (App.ConvertToJava)
									{
										constantDeclaration = inlineAccessSpecifier + " static final char " + defineMacro + " = " + macroBody + ";";
									}
									else if (App.ConvertToPython)
									{
										constantDeclaration = defineMacro + " = " + macroBody;
									}
								}
								//cast to a known type
								else if (CodeAnalyzer.IsCastExpression(macroBody))
								{
									processed = true;
									string defVarType = CPPToCSWordConverter.ConvertType(CodeAnalyzer.GetCastType(macroBody, out _));
									if (App.ConvertToCSharp)
									{
										constantDeclaration = inlineAccessSpecifier + " const " + defVarType + " " + defineMacro + " = " + macroBody + ";";
									}
									else if (App.ConvertToJava)
									{
										constantDeclaration = inlineAccessSpecifier + " static final " + defVarType + " " + defineMacro + " = " + macroBody + ";";
									}
									else if (App.ConvertToPython)
									{
										constantDeclaration = defineMacro + " = " + macroBody;
									}
								}
								else
								{
									//now check for simple mathematical expression defines:
									bool arithmetic = Parser.AreAll(macroBody, "+-*/%() .0123456789");

									bool isExpression = false;
									bool isFloat = false;
									bool isUnsignedLong = false;
									bool isUnsignedInt = false;
									bool isLongLong = false;
									bool isLong = false;

									// Suffix and cast rules are tried only for arithmetic bodies
									// or bodies starting like a number, with a digit, '-', '.' or
									// '('.
									if (arithmetic || (macroBody.Length > 0 && (char.IsDigit(macroBody[0]) || macroBody[0] == '-' || macroBody[0] == '.' || macroBody[0] == '(')))
									{
										isExpression = arithmetic && CodeAnalyzer.IsFloatingPointExpression(macroBody);

										if (!isExpression)
										{
											// Each suffix rule strips the suffix and picks a wider
											// type, but only when what remains is a plain signed
											// number; for example "10UL" becomes "10" as uint.
											if (Parser.IsMatchEndingAtPosition(macroBody, -1, "F", false, true, false) && Parser.AreAll(macroBody.Substring(0, macroBody.Length - 1), "-.0123456789"))
											{
												isFloat = true;
											}
											else if (Parser.IsMatchEndingAtPosition(macroBody, -1, "ULL", false, true, false) && Parser.AreAll(macroBody.Substring(0, macroBody.Length - 3), "-.0123456789"))
											{
												isUnsignedLong = true;
												macroBody = macroBody.Substring(0, macroBody.Length - 3);
											}
											else if ((Parser.IsMatchEndingAtPosition(macroBody, -1, "UL", false, true, false) || Parser.IsMatchEndingAtPosition(macroBody, -1, "LU", false, true, false)) && Parser.AreAll(macroBody.Substring(0, macroBody.Length - 2), "-.0123456789"))
											{
												isUnsignedInt = true;
												macroBody = macroBody.Substring(0, macroBody.Length - 2);
											}
											else if (Parser.IsMatchEndingAtPosition(macroBody, -1, "U", false, true, false) && Parser.AreAll(macroBody.Substring(0, macroBody.Length - 1), "-.0123456789"))
											{
												isUnsignedInt = true;
												macroBody = macroBody.Substring(0, macroBody.Length - 1);
											}
											else if (Parser.IsMatchEndingAtPosition(macroBody, -1, "LL", false, true, false) && Parser.AreAll(macroBody.Substring(0, macroBody.Length - 2), "-.0123456789"))
											{
												isLongLong = true;
												macroBody = macroBody.Substring(0, macroBody.Length - 2);
											}
											else if (Parser.IsMatchEndingAtPosition(macroBody, -1, "L", false, true, false) && Parser.AreAll(macroBody.Substring(0, macroBody.Length - 1), "-.0123456789"))
											{
												isLong = true;
												macroBody = macroBody.Substring(0, macroBody.Length - 1);
											}
											else if (StringHelper.StartsWithChar(macroBody, '('))
											{
												// Casts with integral types are stripped only when
												// the rest is a plain signed integer; the
												// macroBody != test keeps a bare cast from leaving
												// an empty body.
												if (StringHelper.StartsWithOrdinal(macroBody, "(unsigned long long)") && macroBody != "(unsigned long long)")
												{
													string stripped = macroBody.Substring("(unsigned long long)".Length);
													if (Parser.AreAll(stripped, "-0123456789"))
													{
														isUnsignedLong = true;
														macroBody = stripped;
													}
												}
												else if (StringHelper.StartsWithOrdinal(macroBody, "(unsigned long)") && macroBody != "(unsigned long)")
												{
													string stripped = macroBody.Substring("(unsigned long)".Length);
													if (Parser.AreAll(stripped, "-0123456789"))
													{
														isUnsignedInt = true;
														macroBody = stripped;
													}
												}
												else if (StringHelper.StartsWithOrdinal(macroBody, "(unsigned)") && macroBody != "(unsigned)")
												{
													string stripped = macroBody.Substring("(unsigned)".Length);
													if (Parser.AreAll(stripped, "-0123456789"))
													{
														isUnsignedInt = true;
														macroBody = stripped;
													}
												}
												else if (StringHelper.StartsWithOrdinal(macroBody, "(long long)") && macroBody != "(long long)")
												{
													string stripped = macroBody.Substring("(long long)".Length);
													if (Parser.AreAll(stripped, "-0123456789"))
													{
														isLongLong = true;
														macroBody = stripped;
													}
												}
												else if (StringHelper.StartsWithOrdinal(macroBody, "(long)") && macroBody != "(long)")
												{
													string stripped = macroBody.Substring("(long)".Length);
													if (Parser.AreAll(stripped, "-0123456789"))
													{
														isLong = true;
														macroBody = stripped;
													}
												}
											}
										}
									}

									//plain numbers and basic arithmetic expressions are kept as macros
									if (!isExpression && !isFloat && !isUnsignedLong && !isUnsignedInt && !isLongLong && !isLong && arithmetic)
									{
										if (macroExpander != null)
										{
											macroExpander.AddMacro(defineMacro, macroBody, processOnlyMode, ifLevel, true, false);
										}

										if (processedLine != App.IgnoreLine)
										{
											processedLine = App.IgnoreLine;
										}
									}
									//keep floats
									else if (isFloat)
									{
										processed = true;
										if (App.ConvertToCSharp)
										{
											constantDeclaration = inlineAccessSpecifier + " const float " + defineMacro + " = " + macroBody + ";";
										}
										else if (App.ConvertToJava)
										{
											constantDeclaration = inlineAccessSpecifier + " static final float " + defineMacro + " = " + macroBody + ";";
										}
										else if (App.ConvertToPython)
										{
											constantDeclaration = defineMacro + " = " + macroBody;
										}
									}
									else if (isExpression || macroBody.IndexOf('.') > -1)
									{
										processed = true;
										if (App.ConvertToCSharp)
										{
											constantDeclaration = inlineAccessSpecifier + " const double " + defineMacro + " = " + macroBody + ";";
										}
										else if (App.ConvertToJava)
										{
											constantDeclaration = inlineAccessSpecifier + " static final double " + defineMacro + " = " + macroBody + ";";
										}
										else if (App.ConvertToPython)
										{
											constantDeclaration = defineMacro + " = " + macroBody;
										}
									}
									//keep unsigned longs
									else if (isUnsignedLong)
									{
										processed = true;
										if (App.ConvertToCSharp)
										{
											constantDeclaration = inlineAccessSpecifier + " const ulong " + defineMacro + " = " + macroBody + ";";
										}
										else if (App.ConvertToJava)
										{
											// Java has no unsigned types, so ulong maps to long
											// and uint maps to int.
											constantDeclaration = inlineAccessSpecifier + " static final long " + defineMacro + " = " + macroBody + ";";
										}
										else if (App.ConvertToPython)
										{
											constantDeclaration = defineMacro + " = " + macroBody;
										}
									}
									//keep unsigned ints
									else if (isUnsignedInt)
									{
										processed = true;

										if (App.ConvertToCSharp)
											constantDeclaration = inlineAccessSpecifier + " const uint " + defineMacro + " = " + macroBody + ";";
										else if (App.ConvertToJava)
											constantDeclaration = inlineAccessSpecifier + " static final int " + defineMacro + " = " + macroBody + ";";
										else if (App.ConvertToPython)
											constantDeclaration = defineMacro + " = " + macroBody;
									}

									//keep long longs
									else if (isLongLong)
									{
										processed = true;

										if (App.ConvertToCSharp)
											constantDeclaration = inlineAccessSpecifier + " const long " + defineMacro + " = " + macroBody + ";";
										else if (App.ConvertToJava)
											constantDeclaration = inlineAccessSpecifier + " static final long " + defineMacro + " = " + macroBody + ";";
										else if (App.ConvertToPython)
											constantDeclaration = defineMacro + " = " + macroBody;
									}

									//everything else becomes an int constant
									else
									{
										processed = true;

										macroBody = CodeCleanupTools.AdjustIntegerLiteral(macroBody.Trim());

										if (App.ConvertToCSharp)
											constantDeclaration = inlineAccessSpecifier + " const int " + defineMacro + " = " + macroBody + ";";
										else if (App.ConvertToJava)
											constantDeclaration = inlineAccessSpecifier + " static final int " + defineMacro + " = " + macroBody + ";";
										else if (App.ConvertToPython)
											constantDeclaration = defineMacro + " = " + macroBody;
									}
								}

								// Only the bodies kept as macros reach here unprocessed, and they
								// are written as the line now stands.
								if (!processed)
								{
									AppendProcessedLine();
									continue;
								}

								// The comment moves onto the generated declaration and is cleared,
								// so AppendProcessedLine does not add it a second time.
								if (lineComment.Length > 0)
								{
									constantDeclaration = constantDeclaration + " " + CommentHelper.LineCommentOperator + lineComment;

									//reset lineComment
									lineComment = "";
								}

								string strippedDefineMacro;
								// A macro name that clashes with a keyword is replaced throughout
								// the declaration by the form CheckAgainstWord returns.
								if (KeywordChecker.CheckAgainstWord(defineMacro, false, out strippedDefineMacro))
								{
									constantDeclaration = Parser.ReplaceToken(constantDeclaration, defineMacro, strippedDefineMacro, true, true);
								}

								// For C#, the constant is stored with the current condition and
								// the line is reduced to "#define NAME", which keeps the symbol
								// defined. For Java and Python, the constant is stored without a
								// condition and the line is not written at all.
								if (App.ConvertToCSharp)
								{
									string defineCondition = conditionTracker.CurrentCondition;

									DefineConstantsManager.AddParseScopeConstDetails(defineMacro, constantDeclaration, defineCondition);
									processedLine = Parser.GetLeadingWhitespace(processedLine) + "#define " + defineMacro;
									AppendProcessedLine();
									continue;
								}

								DefineConstantsManager.AddParseScopeConstDetails(defineMacro, constantDeclaration, "");
								continue;
							}
						}

						//just in case tool was not run before converter
						processedLine = Parser.ReplaceToken(processedLine, "decltype (", "decltype(", true, true);

						// An alias such as "using T = int;" becomes "typedef int T;". Aliases
						// containing '(' or following a template line are left as they are.
						if (Parser.IsMatchAtPosition(processedLine, 0, "using ", true, true, true))
						{
							string usingStatement = processedLine.Trim().Substring("using".Length).Trim().TrimEnd(';').TrimEnd(null);
							int assignmentIndex = usingStatement.IndexOf('=');
							if (assignmentIndex > -1 && usingStatement.IndexOf('(') == -1)
							{
								if (codeLineNumber == 0 || !Parser.IsMatchAtPosition(codeLinesList[codeLineNumber - 1], 0, "template", true, true, true))
								{
									string typedefTypeName = usingStatement.Substring(0, assignmentIndex).Trim();
									string typedefSource = usingStatement.Substring(assignmentIndex + 1).TrimStart(null);
									processedLine = "typedef " + typedefSource + " " + typedefTypeName + ";";
								}
							}
						}

						// typedefs
						if (Parser.IsMatchAtPosition(processedLine, 0, "typedef ", true, false, true))
						{
							// With the option on, "typedef int BOOL;" is dropped in any spacing.
							if (Options.Instance.RemoveBoolTypedef && StringHelper.RemoveWhitespace(processedLine) == StringHelper.RemoveWhitespace("typedef int BOOL;"))
							{
								//ignore
								continue;
							}

							// Closes the gap before array brackets, so "typedef int A [4];"
							// becomes "typedef int A[4];".
							processedLine = processedLine.Replace(" [", "[");

							//Can't handle a typedef which is only partly conditionally compiled
							bool isConditionalTypedef;
							// Commenting the line out also excludes it from type registration
							// below.
							if (DeclarationParser.IsConditionalTypedef(processedLine))
							{
								isConditionalTypedef = true;
								ConversionStatus.AddNote(ConversionIssue.ConditionalTypeDef);
								processedLine = CommentHelper.LineCommentOperator + processedLine;
							}
							else
							{
								isConditionalTypedef = false;
							}

							if (!isConditionalTypedef && !TypedefHelper.IsFunctionPointerTypedef(processedLine))
							{
								// do not try to handle classes and structs
								string tag;
								// A typedef that does not end in ';' and names a class, struct,
								// union or enum opens a body. It is skipped here and left to the
								// block tracking below.
								if (!StringHelper.EndsWithChar(processedLine, ';'))
								{
									if (Parser.IndexOfOutsideQuotes(processedLine, Keywords.ClassTag, 0, false, true) > -1)
									{
										tag = Keywords.ClassTag;
									}
									else if (Parser.IndexOfOutsideQuotes(processedLine, Keywords.StructTag, 0, false, true) > -1)
									{
										tag = Keywords.StructTag;
									}
									else if (Parser.IndexOfOutsideQuotes(processedLine, "union", 0, false, true) > -1)
									{
										tag = "union";
									}
									else if (Parser.IndexOfOutsideQuotes(processedLine, Keywords.EnumTag, 0, false, true) > -1)
									{
										tag = Keywords.EnumTag;
									}
									else
									{
										tag = "";
									}
								}
								else
								{
									tag = "";
								}

								if (tag.Length == 0)
								{
									bool omitScopePrefix = false;
									// The leading class, struct or enum keyword is removed. A
									// struct typedef is registered without the scope prefix.
									if (Parser.IsMatchAtPosition(processedLine, 0, "typedef " + Keywords.Class + " ", true, true, true))
									{
										processedLine = Parser.ReplaceText(processedLine, "typedef " + Keywords.Class, "typedef", false, false, true);
									}
									else if (Parser.IsMatchAtPosition(processedLine, 0, "typedef " + Keywords.Struct + " ", true, true, true))
									{
										processedLine = Parser.ReplaceText(processedLine, "typedef " + Keywords.Struct, "typedef", false, false, true);
										omitScopePrefix = true;
									}
									else if (Parser.IsMatchAtPosition(processedLine, 0, "typedef " + Keywords.Enum + " ", true, true, true))
									{
										processedLine = Parser.ReplaceText(processedLine, "typedef " + Keywords.Enum, "typedef", false, false, true);
									}

									// A typedef with several names is split: "typedef int A, *B;"
									// keeps "typedef int A;" and inserts a line built from the
									// text before A plus "*B;". Inserted lines are processed on
									// later iterations.
									string[] typedefArray = Parser.SplitOutsideBrackets(processedLine.Trim().TrimEnd(';'), ',', false);
									int typedefArrayCount = typedefArray.Length;
									if (typedefArrayCount > 1)
									{
										processedLine = typedefArray[0] + ";";
										string word = TypedefHelper.GetTypedefName(typedefArray[0]);
										int endOffset = StringHelper.LastIndexOfOrdinal(typedefArray[0], word);
										string newTypeName = typedefArray[0].Substring(0, endOffset);
										for (int count = 1; count < typedefArrayCount; count++)
										{
											string tempTypeName = newTypeName + typedefArray[count] + ";";
											insertIndex++;
											codeLinesList.Insert(insertIndex, tempTypeName);
										}
									}

									string scopePrefix = "";

									if (!omitScopePrefix)
									{
										scopePrefix = GetScopePrefix(NameSpaceStack, ParseScopes);
									}

									bool processed;
									// Registers the typedef with TypesManager. In process-only
									// mode a registered typedef is dropped; otherwise the line is
									// written as App.IgnoreLine.
									typesManager.AddParseScopeType(processedLine, scopePrefix, out processed, processOnlyMode, ifLevel, unlabeledStatementCounter, NameSpaceStack.Count, ParseScopes.Count);
									if (processOnlyMode && processed)
									{
										continue;
									}

									processedLine = App.IgnoreLine;
									AppendProcessedLine();
									continue;
								}
							}
						}

						//track namespaces and types
						if (BlockHelper.IsBlockStart(processedLine, codeLinesList, codeLineNumber))
						{
							if (DeclarationParser.IsEnumDeclaration(processedLine))
							{
								if (!processOnlyMode)
								{
									formatContainsNativeCode = true;
								}
							}
							else if (Parser.IsMatchAtPosition(processedLine, 0, "namespace ", true, true, true) || processedLine.Trim() == "namespace" || Parser.IsMatchAtPosition(processedLine, 0, "export namespace ", true, true, true))
							{
								if (!processOnlyMode)
								{
									formatContainsNativeCode = true;
								}
								NameSpaceStack.Push(new NameSpaceInfo(DeclarationParser.GetNamespaceName(processedLine)));
							}
							else
							{
								bool isClass = DeclarationParser.IsClassDeclaration(processedLine);
								bool isStruct;
								if (isClass)
								{
									isStruct = false;
								}
								else
								{
									isStruct = DeclarationParser.IsStructDeclaration(processedLine);
								}

								if (isClass || isStruct)
								{
									if (!processOnlyMode)
									{
										formatContainsNativeCode = true;
									}

									string typeKeyword;
									if (isClass)
									{
										typeKeyword = Keywords.ClassTag;
									}
									else
									{
										typeKeyword = Keywords.StructTag;
									}

									string declaration = Parser.ReplaceToken(Parser.ReplaceToken(Parser.ReplaceToken(processedLine, " " + Keywords.Final, "", false, true), " " + Keywords.Sealed, "", false, true), "typedef ", "", false, true);
									int keywordIndex = Parser.IndexOfWord(declaration, typeKeyword, 0, true);
									string typeName = WordParser.GetIndexedTerm(declaration.Substring(keywordIndex + typeKeyword.Length), 0);
									bool isTypedef = Parser.IsMatchAtPosition(processedLine, 0, "typedef", true, false, true);
									// For "typedef struct X {" the typedef keyword is removed from
									// the line, and the scope is marked as a typedef.
									if (isTypedef && typeName.Length > 0)
									{
										processedLine = Parser.ReplaceToken(processedLine, "typedef ", "", false, true);
									}
									ParseScopes.Push(new ParseScope(typeName, isTypedef));
								}
								else if (Parser.IndexOfWord(processedLine, "int main(", 0, true) > -1)
								{
									formatContainsNativeCode = true;
								}
							}
						}

						typesManager.ReplaceTypes(ref processedLine, false, GetScopePrefix(NameSpaceStack, ParseScopes), unlabeledStatementCounter, NameSpaceStack.Count, ParseScopes.Count);
						// Removes the temporary prefix that earlier steps put on names.
						processedLine = processedLine.Replace("DorbevoTempFlag_", "");

						if (!processOnlyMode && StringHelper.IndexOfOrdinal(processedLine, "\\?") > -1)
						{
							ConversionStatus.AddNote(ConversionIssue.NoEscapingQuestionMark);
						}

						// Any line that reaches this point while a file name is given sets
						// formatContainsNativeCode.
						if (originalFileName.Length > 0)
						{
							formatContainsNativeCode = true;
						}
						else if (Parser.IsMatchAtPosition(processedLine, 0, "#include", true, true, true))
						{
							formatContainsNativeCode = true;
						}
						else if (Parser.IsMatchAtPosition(processedLine, 0, "import ", true, true, true))
						{
							formatContainsNativeCode = true;
						}

						processedLine = Parser.ReplaceText(processedLine, "array <", "array<", true, false, true);

						//record the names of indexed variables
						int bracketIndex = -1;
						// Each '[' outside quotes records the term that ends just before it, so
						// "a[i] = b[j];" adds a and b to the static ArrayNames. The loop stops at
						// -1 or at a bracket in column 0.
						while ((bracketIndex = Parser.IndexOfOutsideQuotes(processedLine, '[', bracketIndex + 1)) > 0)
						{
							string arrayName = WordParser.GetTermEndingAt(processedLine, bracketIndex - 1);
							if (arrayName.Length > 0)
							{
								ArrayNames.Add(arrayName);
							}
						}
					}
				}

				AppendProcessedLine();
			}
			catch
			{
				// The failing line is skipped because the index has already advanced. Outside
				// process-only mode, a task comment and an App.IgnoreLine placeholder take its
				// place.
				if (!processOnlyMode)
				{
					ConversionStatus.AddComment(result, CommentCategory.Task, "The following line could not be converted:");
					result.Append("\r\n" + App.IgnoreLine);
				}
			}
		}

		if (logging)
		{
			DiagnosticsLog.LogTime(originalFileName, Environment.TickCount - startTime, "CP1");
		}
		return result.ToString();

		//write the processed line to the result
		void AppendProcessedLine()
		{
			// Process-only mode ends here only on the end-marker line, and that line is still
			// written.
			if (processOnlyMode)
			{
				if (processOnlyModeEnd)
				{
					processOnlyMode = false;
				}
			}

			ConversionStatus.CheckResultSize(result);
			// A "\r\n" goes before every line but the first, so the result has no trailing
			// newline.
			if (result.Length == 0)
			{
				result.Append(processedLine);
			}
			else
			{
				result.Append("\r\n" + processedLine);
			}

			// The held comment is appended behind the code and then cleared, so it is written
			// once.
			if (lineComment.Length > 0)
			{
				result.Append(" " + CommentHelper.LineCommentOperator + lineComment);
				lineComment = "";
			}
		}
	}
}
