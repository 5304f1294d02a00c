/*
 * Merges out-of-line member function definitions into their class declarations and strips or
 * rewrites declaration keywords. handleAccessModifiers cleans a declaration line of export, a
 * suffix return type, friend and volatile. For a method header it then calls
 * convertMemberFunctionForC. That method scans later converted lines for the matching qualified
 * definition and moves its body up to just after the declaration. It also copies the comments
 * above the definition into the class body builder and repairs an enclosing preprocessor
 * conditional. The shared convertedLines list is edited in place, with "ignore" placeholders,
 * removals and insertions, and callers learn what changed from the out flags.
 * checkCommentStringsBasedOnConditionalCompilation and removeInlineAndConstexprKeywords are
 * standalone line helpers.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class CSharpMemberFunctions
{
	/// <summary>
	/// Returns true only when a definition matching the declaration in codeLine was found and
	/// moved; codeLine is then replaced by the merged declaration. Returns false when no match
	/// exists or App.canceling is set mid-move.
	/// </summary>
	public static bool convertMemberFunctionForC(ref string codeLine, List<string> convertedLines, int outerConvertedLinesIndex, string namespaceName, StringBuilder containingClassCodeBody, string containingClass, string functionName, bool isFriendFunction, bool isDestructor, bool isProperty, List<string> removedLines, out bool preprocessorBlockClosed, Stack<string> pathOfOriginatingFunctions)
	{
		preprocessorBlockClosed = false;
		string currentFunction;
		string singleLineExternalFunction;

		if (!isFriendFunction)
		{
			string standardNamespace = ConversionSettings.Current.standardNamespace.Replace(".", "::");
			// Example: namespace "ns", class "Foo", function "bar" gives currentFunction
			// "ns::Foo::bar" and singleLineExternalFunction "Foo::bar"; with no namespace both are
			// "Foo::bar".
			string containingClassWithNamespace = (namespaceName.Length > 0 ? namespaceName + "::" : "") + containingClass;
			currentFunction = containingClassWithNamespace.Length > 0 ? containingClassWithNamespace + "::" + functionName : functionName;
			singleLineExternalFunction = containingClass.Length > 0 ? containingClass + "::" + functionName : functionName;
		}
		else
		{
			// Friend functions are searched by their bare name only.
			currentFunction = functionName;
			singleLineExternalFunction = functionName;
		}

		string[] segments;
		string[] leftOverSegments;
		string[] rightOverSegments;
		// The declaration's segments are later compared with each candidate definition's segments,
		// and its leftover arrays are read per parameter index.
		CodeLineParser.breakIntoSegments(codeLine, out segments, out leftOverSegments, out rightOverSegments);
		int numSegments = segments.Length;

		int newConvertedLinesIndex = 0;
		string originalIndent = StringFunctions.leadingWhitespace(codeLine);
		string lineNamespace = namespaceName;
		Stack<string> pathOfOriginatingFunctionsToFunctionList = null;
		// Stack.ToArray lists the top first, so pushing from the last element back to the first
		// rebuilds the same order: top "B" over "A" gives [B, A], and pushing A then B leaves B on
		// top. The copy lets the scan push and pop markers without touching the caller's stack.
		if (Options.current.insertOriginatingFunctionComments && pathOfOriginatingFunctions != null)
		{
			pathOfOriginatingFunctionsToFunctionList = new Stack<string>();
			if (pathOfOriginatingFunctions.Count > 0)
			{
				string[] tempVar = pathOfOriginatingFunctions.ToArray();
				for (int i = tempVar.Length - 1; i >= 0; i--)
				{
					pathOfOriginatingFunctionsToFunctionList.Push(tempVar[i]);
				}
			}
		}

		int conditionalPreprocessorIndex = -1;
		bool recursivelyInsideConditional = false;
		string condition = "";
		// The scan starts right after the declaration, so only definitions below it can be merged.
		for (int i = outerConvertedLinesIndex + 1; i < convertedLines.Count; ++i)
		{
			string convertedLine = convertedLines[i].TrimEnd();

			if (StringFunctions.regionMatches(convertedLine, 0, CommentHelper.commentPrefix, true, true, true))
			{
				// Comment lines are never matched as definitions; they only feed the
				// originating-function stack, where a start marker pushes the text after its first
				// colon and an end marker pops.
				if (Options.current.insertOriginatingFunctionComments && pathOfOriginatingFunctionsToFunctionList != null)
				{
					if (convertedLine.Contains("Dorbevo Original File Option Start"))
					{
						int indexOfColon = convertedLine.IndexOf(':');
						if (indexOfColon > -1)
						{
							string originatingFunction = convertedLine.Substring(indexOfColon + 1);
							pathOfOriginatingFunctionsToFunctionList.Push(originatingFunction);
						}
					}
					else if (convertedLine.Contains("Dorbevo Original File Option End") && pathOfOriginatingFunctionsToFunctionList.Count > 0)
					{
						pathOfOriginatingFunctionsToFunctionList.Pop();
					}
				}
				continue;
			}

			if (StringFunctions.regionMatches(convertedLine, 0, '#', true))
			{
				// Remembers the last #if or #elif (VB: #If or #ElseIf) and its condition text, for
				// rewriting the directive that follows a moved body.
				if (!App.LanguageIsVB && StringFunctions.regionMatches(convertedLine, 0, "#if", true, true, true) || App.LanguageIsVB && StringFunctions.regionMatches(convertedLine, 0, "#If", true, true, true))
				{
					conditionalPreprocessorIndex = i;
					condition = convertedLine.TrimStart().Substring("#if".Length).Trim();
					continue;
				}
				if (!App.LanguageIsVB && StringFunctions.regionMatches(convertedLine, 0, "#elif", true, true, true))
				{
					conditionalPreprocessorIndex = i;
					condition = convertedLine.TrimStart().Substring("#elif".Length).Trim();
					continue;
				}
				if (App.LanguageIsVB && StringFunctions.regionMatches(convertedLine, 0, "#ElseIf", true, true, true))
				{
					conditionalPreprocessorIndex = i;
					condition = convertedLine.TrimStart().Substring("#ElseIf".Length).Trim();
					continue;
				}
			}
			else if (conditionalPreprocessorIndex > -1 && i > conditionalPreprocessorIndex + 1 && convertedLine.Length > 0)
			{
				// A non-blank code line more than one line past the directive sets the flag, and
				// the next such line forgets the directive. So with "#if" at index 10, a
				// definition at 11 or at the first code line from 12 onward still counts as
				// conditional; a later one does not.
				if (recursivelyInsideConditional)
				{
					conditionalPreprocessorIndex = -1;
					recursivelyInsideConditional = false;
				}
				else
				{
					recursivelyInsideConditional = true;
				}
			}

			string commentAtEnd;
			// The trailing comment is taken off before matching; commentAtEnd is reattached only
			// in the property form of the merged line.
			CommentHelper.removeCommentsAtEnd(ref convertedLine, out commentAtEnd);

			if (convertedLine.Length != 0)
			{
				TypeReplacements.changeTypeReplacements(ref convertedLine, true);

				// lineNamespace follows namespace declarations met during the scan; the shorter
				// Class::name form is accepted only while it equals the declaration's namespace.
				if (StringFunctions.regionMatches(convertedLine, 0, "namespace ", true, true, true) && NameComparer.lineIsDeclaration(convertedLine, convertedLines, i))
				{
					lineNamespace = CodeLineParser.getNamespaceNameFromLine(convertedLine);
				}

				string containingClassName = "";
				bool qualifiedNameMatched = false;
				// Destructors also match when both sides are compared after
				// TextFunctions.simplify.
				if (StringFunctions.indexOf(convertedLine, currentFunction, 0, false, true) > -1 || isDestructor && StringFunctions.indexOf(TextFunctions.simplify(convertedLine), TextFunctions.simplify(currentFunction), 0, true, true) > -1)
				{
					containingClassName = currentFunction;
					qualifiedNameMatched = true;
				}
				else if (lineNamespace == namespaceName)
				{
					if (StringFunctions.indexOf(convertedLine, singleLineExternalFunction, 0, false, true) > -1 || isDestructor && StringFunctions.indexOf(TextFunctions.simplify(convertedLine), TextFunctions.simplify(singleLineExternalFunction), 0, true, true) > -1)
					{
						containingClassName = singleLineExternalFunction;
						qualifiedNameMatched = true;
					}
				}

				// A candidate must contain the qualified name, be a declaration and mention the
				// containing class; segmentsMatch must then accept it, otherwise the scan goes on
				// to later lines.
				if (qualifiedNameMatched && NameComparer.lineIsDeclaration(convertedLine, convertedLines, i) && CodeLineParser.containsName(convertedLine, containingClass, true))
				{
					string[] lineSegments;
					string[] lineLeftOverSegments;
					string[] lineRightOverSegments;
					CodeLineParser.breakIntoSegments(convertedLine, out lineSegments, out lineLeftOverSegments, out lineRightOverSegments);

					if (CodeLineParser.segmentsMatch(segments, lineSegments))
					{
						string parameter = "";
						int parenthesisIndex = StringFunctions.indexOf(convertedLine, "(", 0, false, true);
						// For VB, a generic list "(Of T)" is skipped, so in "Foo(Of T)(x As T)"
						// parenthesisIndex moves to the second "(".
						if (parenthesisIndex > -1 && App.LanguageIsVB && TextFunctions.startsWith(convertedLine.Substring(parenthesisIndex), "(Of "))
						{
							int templateParameterEndIndex = Brackets.indexOfMatchingClose(convertedLine, parenthesisIndex);
							if (templateParameterEndIndex > -1)
							{
								parenthesisIndex = StringFunctions.indexOf(convertedLine, "(", templateParameterEndIndex, false, true);
							}
						}
						int closeParenthesisIndex = -1;
						if (parenthesisIndex > -1)
						{
							closeParenthesisIndex = Brackets.indexOfMatchingClose(convertedLine, parenthesisIndex);
							parameter = Brackets.textBetween(convertedLine, parenthesisIndex, closeParenthesisIndex);
						}

						// Rebuilds the definition's parameter list as trimmed entries joined by ",
						// ". Leftover text that the declaration has at a parameter index and the
						// definition lacks is appended to that entry, so it is carried over into
						// the merged line.
						if (numSegments > 0 && parameter.Trim().Length > 0)
						{
							string newParameters = "";
							string[] parameterSplit = StringFunctions.splitOutsideQuotes(parameter, ',', false);

							for (int parameterIndex = 0; parameterIndex < parameterSplit.Length; parameterIndex++)
							{
								if (parameterIndex > 0)
								{
									newParameters += ", ";
								}

								newParameters += parameterSplit[parameterIndex].Trim();

								if (leftOverSegments[parameterIndex].Length > 0 && lineLeftOverSegments[parameterIndex].Length == 0)
								{
									newParameters = newParameters + " " + leftOverSegments[parameterIndex];
								}

								if (rightOverSegments[parameterIndex].Length > 0 && lineRightOverSegments[parameterIndex].Length == 0)
								{
									newParameters += rightOverSegments[parameterIndex];
								}
							}

							// The replaced span runs from "(" through its matching ")" inclusive,
							// hence the length 1 + close - open.
							convertedLine = StringFunctions.replaceRange(convertedLine, parenthesisIndex, 1 + closeParenthesisIndex - parenthesisIndex, "(" + newParameters + ")");
						}

						string lineIndent = StringFunctions.leadingWhitespace(convertedLine);

						// The definition header is removed, and body lines will be inserted right
						// after the declaration at outerConvertedLinesIndex.
						convertedLines.RemoveAt(i);
						newConvertedLinesIndex = outerConvertedLinesIndex;

						bool commentsCollected = false;
						Stack<string> insideCommentsToRestore = new Stack<string>();
						// Walks upward from the removed header. Discardable, blank and comment
						// lines become "ignore", and the first other line ends the walk. Because
						// the walk runs backward, the topmost collected line ends up on top of the
						// stack, so popping restores source order.
						for (int convertedLinesInnerIndex = i - 1; convertedLinesInnerIndex > -1; convertedLinesInnerIndex--)
						{
							if (CodeLineParser.isDiscardableLine(convertedLines[convertedLinesInnerIndex]))
							{
								convertedLines[convertedLinesInnerIndex] = "ignore";
							}
							else if (convertedLines[convertedLinesInnerIndex].Trim().Length == 0)
							{
								insideCommentsToRestore.Push(convertedLines[convertedLinesInnerIndex]);
								commentsCollected = true;
								convertedLines[convertedLinesInnerIndex] = "ignore";
							}
							else if (StringFunctions.regionMatches(convertedLines[convertedLinesInnerIndex], 0, CommentHelper.commentStartString, true, true, true))
							{
								string thisLine = convertedLines[convertedLinesInnerIndex];

								// Originating-function marker comments are left in place. Other
								// comments are set to "ignore", but ORIGINAL LINE and parameter,
								// template and return keyword comments are not restored.
								if (!StringFunctions.regionMatches(thisLine, 0, CommentHelper.commentStartString + "Dorbevo Original File Option Start", true, true, true) && !StringFunctions.regionMatches(thisLine, 0, CommentHelper.commentStartString + "Dorbevo Original File Option End", true, true, true))
								{
									if (!TextFunctions.startsWith(thisLine, CommentHelper.commentStartString + "ORIGINAL LINE: ") && !TextFunctions.startsWith(thisLine, CommentHelper.commentStartString + Options.commentKeywords.parameter) && !TextFunctions.startsWith(thisLine, CommentHelper.commentStartString + Options.commentKeywords.template) && !TextFunctions.startsWith(thisLine, CommentHelper.commentStartString + Options.commentKeywords.andReturn))
									{
										// Comments are re-indented from the definition's indent to
										// the declaration's indent.
										thisLine = StringFunctions.replaceLeadingWhitespace(thisLine, lineIndent, originalIndent);

										insideCommentsToRestore.Push(thisLine);
										commentsCollected = true;
									}

									convertedLines[convertedLinesInnerIndex] = "ignore";
								}
							}
							else
							{
								// A code line directly above the definition, with nothing
								// collected, ends the walk without writing anything.
								if (!commentsCollected)
								{
									break;
								}

								bool lookingForEmptyLines = true;
								bool needSpaceBeforeFunction = false;
								while (insideCommentsToRestore.Count > 0)
								{
									if (App.canceling)
									{
										return false;
									}

									string currentTestLine = insideCommentsToRestore.Pop();
									// Leading blank lines collapse into a single blank line before
									// the first restored comment.
									if (lookingForEmptyLines)
									{
										if (currentTestLine.Trim().Length == 0)
										{
											needSpaceBeforeFunction = true;
											continue;
										}
										lookingForEmptyLines = false;
									}

									if (needSpaceBeforeFunction)
									{
										if (containingClassCodeBody != null)
										{
											containingClassCodeBody.Append("\r\n");
										}

										needSpaceBeforeFunction = false;
									}

									if (containingClassCodeBody != null)
									{
										containingClassCodeBody.Append("\r\n" + currentTestLine);
									}
								}

								break;
							}
						}

						bool movedFromConditional;
						// When a conditional directive preceded the definition, the lines from
						// that directive up to the old header position are recorded in
						// removedLines and ignored. This happens only when removedLines is not
						// null, but the remembered index is reset either way.
						if (conditionalPreprocessorIndex > -1)
						{
							movedFromConditional = true;

							if (removedLines != null)
							{
								for (int conditionalPreprocessorIndex2 = conditionalPreprocessorIndex; conditionalPreprocessorIndex2 < i; conditionalPreprocessorIndex2++)
								{
									removedLines.Add(convertedLines[conditionalPreprocessorIndex2]);
									convertedLines[conditionalPreprocessorIndex2] = "ignore";
								}
							}

							conditionalPreprocessorIndex = -1;
						}
						else
						{
							movedFromConditional = false;
						}

						// Moves the body. Each line is removed at restOfLineEnd and inserted at a
						// smaller index after the declaration, which shifts the following body
						// line back to restOfLineEnd. Hence the ++ on every pass: with the
						// declaration at 5 and the body at 20 and 21, 20 moves to 6 and the old 21
						// sits at 21 again.
						BlockTracker blockTracker = new BlockTracker();
						int restOfLineEnd = i - 1;
						bool reachedEndOfLines = false;

						while (true)
						{
							if (App.canceling)
							{
								return false;
							}

							++restOfLineEnd;
							if (restOfLineEnd > convertedLines.Count - 1)
							{
								reachedEndOfLines = true;
								break;
							}

							string lineInsideFunction = convertedLines[restOfLineEnd].TrimEnd();
							string commentAtEndOfLine;
							CommentHelper.removeCommentsAtEnd(ref lineInsideFunction, out commentAtEndOfLine);

							lineInsideFunction = StringFunctions.replaceLeadingWhitespace(lineInsideFunction, lineIndent, originalIndent);
							// Qualified references to the function inside the body are replaced by
							// the bare name.
							lineInsideFunction = StringFunctions.replace(lineInsideFunction, containingClassName, functionName, false, false, true);

							convertedLines.RemoveAt(restOfLineEnd);
							newConvertedLinesIndex++;
							if (commentAtEndOfLine.Length > 0)
							{
								convertedLines.Insert(newConvertedLinesIndex, lineInsideFunction + " " + CommentHelper.commentStartString + commentAtEndOfLine);
							}
							else
							{
								convertedLines.Insert(newConvertedLinesIndex, lineInsideFunction);
							}

							bool functionComplete;
							// The move stops once BlockTracker reports the function complete, or
							// at the end of the list.
							if (blockTracker.addLine(lineInsideFunction.Trim(), out functionComplete) && functionComplete)
							{
								break;
							}
						}

						// Adds a blank separator after the moved body, unless the next line is
						// already blank, "}" or "};", or the list ended.
						if (!reachedEndOfLines && newConvertedLinesIndex + 1 < convertedLines.Count && convertedLines[newConvertedLinesIndex + 1].Trim().Length > 0 && convertedLines[newConvertedLinesIndex + 1].Trim() != "}" && convertedLines[newConvertedLinesIndex + 1].Trim() != "};")
						{
							convertedLines.Insert(newConvertedLinesIndex + 1, "");
						}

						// The directive that opened the block has already been dropped. The next
						// directive therefore becomes an opening one: #endif is dropped, #elif
						// becomes #if, and #else becomes "#if !" plus the saved condition in
						// parentheses. For example, "#else" after "#if DEBUG" becomes "#if !(DEBUG)".
						if (movedFromConditional && restOfLineEnd < convertedLines.Count)
						{
							int potentialClosingPreprocessorLocation = LineNavigator.getNextCodeLineIndex(convertedLines, restOfLineEnd);
							if (potentialClosingPreprocessorLocation > -1)
							{
								string potentialClosingPreprocessor = convertedLines[potentialClosingPreprocessorLocation].Trim();

								if ((!App.LanguageIsVB && TextFunctions.startsWith(potentialClosingPreprocessor, "#endif")) || (App.LanguageIsVB && TextFunctions.startsWith(potentialClosingPreprocessor, "#End If")))
								{
									// preprocessorBlockClosed tells the caller that the directive
									// after the moved body was removed or rewritten.
									preprocessorBlockClosed = true;
									convertedLines[potentialClosingPreprocessorLocation] = "ignore";
								}
								else if (!App.LanguageIsVB && TextFunctions.startsWith(potentialClosingPreprocessor, "#elif"))
								{
									preprocessorBlockClosed = true;
									potentialClosingPreprocessor = potentialClosingPreprocessor.Replace("#elif", "#if");
									convertedLines[potentialClosingPreprocessorLocation] = StringFunctions.leadingWhitespace(convertedLines[potentialClosingPreprocessorLocation]) + potentialClosingPreprocessor;
								}
								else if (App.LanguageIsVB && TextFunctions.startsWith(potentialClosingPreprocessor, "#ElseIf"))
								{
									preprocessorBlockClosed = true;
									potentialClosingPreprocessor = potentialClosingPreprocessor.Replace("#ElseIf", "#If");
									convertedLines[potentialClosingPreprocessorLocation] = StringFunctions.leadingWhitespace(convertedLines[potentialClosingPreprocessorLocation]) + potentialClosingPreprocessor;
								}
								else if (!App.LanguageIsVB && TextFunctions.startsWith(potentialClosingPreprocessor, "#else"))
								{
									preprocessorBlockClosed = true;
									convertedLines[potentialClosingPreprocessorLocation] = StringFunctions.leadingWhitespace(convertedLines[potentialClosingPreprocessorLocation]) + "#if !(" + condition + ")";
								}
								else if (App.LanguageIsVB && TextFunctions.startsWith(potentialClosingPreprocessor, "#Else"))
								{
									preprocessorBlockClosed = true;
									convertedLines[potentialClosingPreprocessorLocation] = StringFunctions.leadingWhitespace(convertedLines[potentialClosingPreprocessorLocation]) + "#If Not (" + condition + ")";
								}
							}

							condition = "";
						}

						// The merged declaration also loses its class qualification, e.g.
						// "Foo::bar" becomes "bar".
						convertedLine = StringFunctions.replace(convertedLine, containingClassName, functionName, false, false, true);
						// A keyword is kept when the original declaration has it and the
						// definition line does not. Static and virtual are placed in front, while
						// abstract and override are appended at the end.
						bool keepStatic = StringFunctions.indexOfWord(codeLine, Token.STATIC, 0, true) > -1 && StringFunctions.indexOfWord(convertedLine, Token.STATIC, 0, true) == -1;
						bool keepVirtual = StringFunctions.indexOfWord(codeLine, Token.VIRTUAL, 0, true) > -1 && StringFunctions.indexOfWord(convertedLine, Token.VIRTUAL, 0, true) == -1;
						bool keepAbstract = StringFunctions.indexOfWord(codeLine, Token.ABSTRACT, 0, true) > -1 && StringFunctions.indexOfWord(convertedLine, Token.ABSTRACT, 0, true) == -1;
						bool keepOverride = StringFunctions.indexOfWord(codeLine, Token.OVERRIDE, 0, true) > -1 && StringFunctions.indexOfWord(convertedLine, Token.OVERRIDE, 0, true) == -1;

						if (isProperty)
						{
							// Properties get "__property" plus the trailing comment stripped from
							// the definition.
							codeLine = StringFunctions.leadingWhitespace(codeLine) + (keepStatic ? Token.STATIC + " " : "") + (keepVirtual ? Token.VIRTUAL + " " : "") + "__property " + convertedLine.Trim() + CommentHelper.commentStartString + commentAtEnd;
						}
						else
						{
							// A declaration such as "virtual void f() = 0;" yields " = 0" (the
							// text after ")", trimmed of semicolons and spaces), which is appended
							// to the merged line.
							int propertyAssignment = TextFunctions.indexOf(codeLine, ") =");
							string propertyAssignmentValue;
							if (propertyAssignment > -1)
							{
								propertyAssignmentValue = codeLine.Substring(propertyAssignment + 1).TrimEnd(';', ' ');
							}
							else
							{
								propertyAssignmentValue = "";
							}
							codeLine = StringFunctions.leadingWhitespace(codeLine) + (keepStatic ? Token.STATIC + " " : "") + (keepVirtual ? Token.VIRTUAL + " " : "") + convertedLine.Trim() + propertyAssignmentValue;

							if (Options.current.insertOriginatingFunctionComments && pathOfOriginatingFunctionsToFunctionList != null && pathOfOriginatingFunctionsToFunctionList.Count > 0)
							{
								// The top of the copied stack is the innermost
								// originating-function marker open at the definition.
								codeLine = codeLine + " " + CommentHelper.commentPrefix + "Method definition originates from: " + pathOfOriginatingFunctionsToFunctionList.Peek();
							}
						}

						if (keepAbstract)
						{
							codeLine = codeLine + " " + Token.ABSTRACT;
						}

						if (keepOverride)
						{
							codeLine = codeLine + " " + Token.OVERRIDE;
						}

						return true;
					}
				}
			}
		}

		return false;
	}
	/// <summary>
	/// Flushes commentQueue into builder, one entry per CRLF-separated line, and empties the queue;
	/// unsupported output languages return with the queue untouched. While parsingMultiLineQuote is
	/// set, each line gets disabledCodePrefix. Each opening directive raises
	/// numberOfCommentsToPreserve, and each closing one lowers it while keeping the prefix.
	/// Example: ["#if A", "x", "#endif"] goes 0, 1, 0 with all three prefixed.
	/// </summary>
	public static void checkCommentStringsBasedOnConditionalCompilation(List<string> commentQueue, StringBuilder builder, bool parsingMultiLineQuote, ref int numberOfCommentsToPreserve)
	{
		string preprocessorIfStart;
		string preprocessorIfEnd;
		// C# and Java use bare directives, PHP and JavaScript use comment-prefixed ones, and VB
		// uses "#If" and "#End If".
		if (App.isCSharpOutput || App.isJavaOutput)
		{
			preprocessorIfStart = "#if";
			preprocessorIfEnd = "#endif";
		}
		else if (App.isPHPOutput)
		{
			preprocessorIfStart = "//#if";
			preprocessorIfEnd = "//#endif";
		}
		else if (App.isJavaScriptOutput)
		{
			preprocessorIfStart = "//#if";
			preprocessorIfEnd = "//#endif";
		}
		else if (App.isVBOutput)
		{
			preprocessorIfStart = "#If";
			preprocessorIfEnd = "#End If";
		}
		else
		{
			return;
		}

		foreach (string commentLine in commentQueue)
		{
			if (commentLine.Length > 0)
			{
				if (StringFunctions.regionMatches(commentLine, 0, preprocessorIfEnd, true, true, true))
				{
					// Outside a multi-line quote, or with no open count, a closing directive is
					// copied without the prefix.
					if (parsingMultiLineQuote && numberOfCommentsToPreserve > 0)
					{
						numberOfCommentsToPreserve--;
						if (builder.Length == 0)
						{
							builder.Append(CommentFormatting.disabledCodePrefix + commentLine);
						}
						else
						{
							builder.Append("\r\n" + CommentFormatting.disabledCodePrefix + commentLine);
						}
					}
					else if (builder.Length == 0)
					{
						builder.Append(commentLine);
					}
					else
					{
						builder.Append("\r\n" + commentLine);
					}
				}
				else if (parsingMultiLineQuote)
				{
					if (StringFunctions.regionMatches(commentLine, 0, preprocessorIfStart, true, true, true))
					{
						numberOfCommentsToPreserve++;
					}

					if (builder.Length == 0)
					{
						builder.Append(CommentFormatting.disabledCodePrefix + commentLine);
					}
					else
					{
						builder.Append("\r\n" + CommentFormatting.disabledCodePrefix + commentLine);
					}
				}
				else if (builder.Length == 0)
				{
					builder.Append(commentLine);
				}
				else
				{
					builder.Append("\r\n" + commentLine);
				}
			}
			else if (builder.Length > 0) // preserve blank lines in original code
			{
				builder.Append("\r\n");
			}
		}

		commentQueue.Clear();
	}
	/// <summary>
	/// Removes up to two occurrences each of Token.INLINE and "constexpr" that lie before
	/// firstNonCommentIndex, then shifts that index back by how much the trimmed line shrank.
	/// </summary>
	public static void removeInlineAndConstexprKeywords(ref string convertedLine, ref int firstNonCommentIndex)
	{
		string leadingWhitespace = StringFunctions.leadingWhitespace(convertedLine);
		int originalTrimmedLength = convertedLine.Trim().Length;
		for (int i = 1; i <= 2; i++)
		{
			int inlineIndex = StringFunctions.indexOfWord(convertedLine, Token.INLINE, 0, true);
			// Only occurrences before the trailing comment are removed, so the words inside a
			// comment stay.
			if (inlineIndex <= -1 || inlineIndex >= firstNonCommentIndex)
			{
				break;
			}
			int inlineLength = Token.INLINE.Length;
			convertedLine = convertedLine.Remove(inlineIndex, inlineLength);
			// After collapsing spaces, the original leading whitespace is put back, so the
			// indentation does not change.
			StringFunctions.collapseSpaces(ref convertedLine);
			convertedLine = leadingWhitespace + convertedLine.TrimStart();
		}
		for (int i = 1; i <= 2; i++)
		{
			int constIndex = StringFunctions.indexOfWord(convertedLine, "constexpr", 0, true);
			if (constIndex <= -1 || constIndex >= firstNonCommentIndex)
			{
				break;
			}
			int constLength = "constexpr".Length;
			convertedLine = convertedLine.Remove(constIndex, constLength);
			StringFunctions.collapseSpaces(ref convertedLine);
			convertedLine = leadingWhitespace + convertedLine.TrimStart();
		}

		// The shift counts the removed keywords and any collapsed spaces. Example: removing
		// "inline" (6 characters) and the space it leaves behind shortens the trimmed line by 7,
		// so the index moves back by 7.
		if (originalTrimmedLength > convertedLine.Trim().Length)
		{
			firstNonCommentIndex = firstNonCommentIndex - (originalTrimmedLength - convertedLine.Trim().Length);
		}
	}
	/// <summary>
	/// Every out value is reset first, so an early return leaves defined results. For a method
	/// header, either the definition is merged (memberFunctionRelocated) or declaringNewFunction is
	/// set; a header without a name sets functionNameMissing.
	/// </summary>
	public static void handleAccessModifiers(ref string convertedLine, ref AccessType accessType, bool warnAboutFriendFunctions, List<string> convertedLines, ref int convertedLinesIndex, StringBuilder containingClassCodeBody, ref int numberOfCommentsToPreserve, bool parsingMultiLineQuote, string containingClass, string enclosingTypeName, string templatePrefix, string namespaceName, out bool memberFunctionRelocated, out bool functionNameMissing, out string functionName, out bool declaringNewFunction, out bool isMethodHeader, List<string> removedLines, out bool preprocessorBlockClosed, Stack<string> pathOfOriginatingFunctions)
	{
		memberFunctionRelocated = false;
		functionNameMissing = false;
		functionName = "";
		declaringNewFunction = false;
		isMethodHeader = false;
		preprocessorBlockClosed = false;

		if (StringFunctions.regionMatches(convertedLine, 0, "export ", true, true, true))
		{
			convertedLine = StringFunctions.replaceFirst(convertedLine, "export ", "", false, true);
		}

		int indexOfSuffixOperator = TextFunctions.indexOf(convertedLine, "->");
		// A suffix return type is "->" directly after ")" and not inside round brackets. "auto f()
		// -> int;" becomes "auto f();", and without a ';' everything from "->" onward is dropped.
		if (indexOfSuffixOperator > -1 && StringFunctions.charAt(convertedLine, indexOfSuffixOperator - 1) == ')' && !Brackets.isNestedWithinBrackets(convertedLine, indexOfSuffixOperator, BracketType.Round)) // Suffix return type syntax found.
		{
			OutputTranslatorMain.addTranslationIssueWithCodeContextComment(TranslationIssueMessages.NoEquivalentToCPlus11SuffixReturnTypeSyntax);
			if (TextFunctions.contains(convertedLine, ';'))
			{
				convertedLine = convertedLine.Substring(0, indexOfSuffixOperator).TrimEnd() + ";";
			}
			else
			{
				convertedLine = convertedLine.Remove(indexOfSuffixOperator).TrimEnd();
			}
		}

		if (accessType == AccessType.MethodHeaderDeclaration || accessType == AccessType.AbstractMethodHeader)
		{
			// If the qualifier notation was rewritten, the access type is recomputed from the new
			// line.
			if (changeMemberFunctionQualifierNotationFromNamespaceToParent(ref convertedLine, convertedLines, ref numberOfCommentsToPreserve))
			{
				accessType = CodeLineParser.getAccessType(convertedLine, parsingMultiLineQuote, containingClass, convertedLines, convertedLinesIndex, (enclosingTypeName.Length > 0), templatePrefix);
			}
		}

		bool codeLineIsFriendFunction;
		// A friend declaration loses the keyword and is flagged so the definition is searched by
		// its bare name.
		if (StringFunctions.regionMatches(convertedLine, 0, "friend ", true, true, true))
		{
			if (warnAboutFriendFunctions)
			{
				OutputTranslatorMain.addTranslationIssueWithCodeContextComment(TranslationIssueMessages.TargetLanguageHasNoConceptOfFriendFunction);
			}
			convertedLine = StringFunctions.replace(convertedLine, "friend ", "", false, false, true);
			codeLineIsFriendFunction = true;
		}
		else
		{
			codeLineIsFriendFunction = false;
		}

		if (StringFunctions.regionMatches(convertedLine, 0, "volatile ", true, true, true))
		{
			convertedLine = StringFunctions.replace(convertedLine, "volatile ", "", false, false, true);
		}

		if (accessType == AccessType.MethodHeaderDeclaration)
		{
			isMethodHeader = true;
			string name = CodeLineParser.getFunctionName(convertedLine);

			if (name.Length == 0)
			{
				functionNameMissing = true;
				return;
			}

			// A name starting with Token.DESTRUCTOR marks a destructor, which switches matching to
			// the simplified comparison.
			bool isDestructor = StringFunctions.regionMatches(name, 0, Token.DESTRUCTOR, false, false, true);
			bool isProperty = CodeLineParser.isPropertyDeclaration(convertedLine);

			if (convertMemberFunctionForC(ref convertedLine, convertedLines, convertedLinesIndex, namespaceName, containingClassCodeBody, containingClass, name, codeLineIsFriendFunction, isDestructor, isProperty, removedLines, out preprocessorBlockClosed, pathOfOriginatingFunctions))
			{
				if (templatePrefix.Length > 0)
				{
					if (App.LanguageIsVB)
					{
						// For VB the template prefix's angle brackets become square brackets
						// before it is prepended.
						convertedLines[convertedLinesIndex] = StringFunctions.leadingWhitespace(convertedLine) + templatePrefix.Replace('<', '[').Replace('>', ']') + " " + convertedLine.TrimStart();
					}
					else
					{
						convertedLines[convertedLinesIndex] = StringFunctions.leadingWhitespace(convertedLine) + templatePrefix + " " + convertedLine.TrimStart();
					}
				}
				else
				{
					convertedLines[convertedLinesIndex] = convertedLine;
				}

				// Stepping convertedLinesIndex back by one means a following increment returns to
				// the rewritten declaration line.
				convertedLinesIndex--;
				functionName = name;
				memberFunctionRelocated = true;
				return;
			}

			// No definition was found, so the header stays a plain new function declaration.
			declaringNewFunction = true;
		}
	}
}
