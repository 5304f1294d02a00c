/*
 * Lifts lambda bodies out of C# source lines so they can be converted on their own and then
 * reinserted as C++ lambdas. EncapsulateStatement replaces each braced body after "=>" with a
 * token made of a prefix and a running counter. It keeps the body lines in a shared static
 * dictionary under that token. A body that starts on later lines is gathered from the line list,
 * which is shortened by merging and removing the consumed lines. HandleLambdaTokens later finds
 * the tokens from right to left, rewrites each lambda header into a C++ capture and parameter
 * list, converts the stored body through CSharpConverter.HandleEncapsulatedCode and writes header
 * and bodies to the current output. Tokens must be handled before Clear, which drops stored bodies
 * and restarts numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace CSharpToCPlusPlus;

internal static class ObtaZaTokenClass
{
	/// <summary>
	/// Prefix of every placeholder. A key is this text followed directly by the decimal counter,
	/// e.g. "ObtaZaToken3", and HandleLambdaTokens locates tokens by searching for this prefix.
	/// </summary>
	public const string ObtaZaToken = "ObtaZaToken";

	/// <summary>
	/// Incremented before use, so after Clear the first token is "ObtaZaToken1". Keys stay unique
	/// until the next Clear, which the Dictionary.Add calls below rely on.
	/// </summary>
	private static int IDCounter;

	/// <summary>
	/// Maps each outstanding token to the lines it replaced. An entry is removed once
	/// HandleLambdaTokens has restored it, and the stored lists are converted in place there.
	/// </summary>
	private static readonly Dictionary<string, List<string>> LambdaLines = new Dictionary<string, List<string>>();

	/// <summary>
	/// Any token still in a line after this is no longer found, and HandleLambdaTokens returns
	/// false for it.
	/// </summary>
	public static void Clear()
	{
		IDCounter = 0;
		LambdaLines.Clear();
	}

	/// <summary>
	/// Handles two shapes for every "=&gt;" in line: a body braced on the same line, and a body
	/// that begins on a line after index i of lines. An expression body with no brace after the
	/// operator is left in the line untouched. bracketDepthOffset is only passed on to the
	/// recursive calls.
	/// </summary>
	public static void EncapsulateStatement(ref string line, List<string> lines, int i, ref int bracketDepthOffset, CSharpConverter.CSharpConversionState conversionState)
	{
		string searchString = "=>";
		// Starting at -1 makes the first search begin at index 0, and each later search starts one
		// past the previous operator.
		int searchStartIndex = -1;

		while ((searchStartIndex = StringHelper.IndexOf(line, searchString, searchStartIndex + 1, false, true)) > -1)
		{
			int statementStartIndex = searchStartIndex + searchString.Length;

			// True when "=>" is the last non-whitespace text, so the body has to come from the
			// following lines.
			bool emptyStatement = statementStartIndex == line.TrimEnd().Length;

			bool bracedStatement = !emptyStatement && statementStartIndex < line.Length && StringHelper.CharAt(line, statementStartIndex) == '{';

			if (App.Cancelled)
			{
				return;
			}

			if (bracedStatement)
			{
				// Example: for "f(x=>{a();});" the brace is at 5 and its match at 10, so the six
				// characters "{a();}" are replaced and the line becomes "f(x=>ObtaZaToken1);".
				// Without a matching brace the line is left unchanged.
				int openingIndex = line.IndexOf('{', statementStartIndex);
				int closingIndex = DelimiterMethods.FindMatchingDelimiter(line, openingIndex);

				if (closingIndex > -1)
				{
					IDCounter = IDCounter + 1;
					string lambdaCode = ObtaZaToken + IDCounter.ToString();

					string statement = line.Substring(openingIndex + 1, closingIndex - openingIndex - 1).Trim();
					line = StringMethods.ReplaceTextBetween(line, openingIndex, 1 + closingIndex - openingIndex, lambdaCode);
					// String literals and ternary operators in the body are prepared here, before
					// it is stored.
					StringHandler.MakeStringsEasierToReplace(ref statement);
					statement = TernaryConverter.ConvertTernaryOperatorsInVariousContext(statement, out int indexOfFirstQuestionMark, true, false, "", true);

					List<string> statements = new List<string>(StringHelper.SplitIntoLines(statement));
					List<string> replacementLines = new List<string>();
					// The stored lines form a brace block that reuses the original line's leading
					// whitespace, with each body line indented one level further.
					string lambdaLeadingWhiteSpace = StringHelper.GetLeadingWhiteSpace(line);

					replacementLines.Add(lambdaLeadingWhiteSpace + "{");

					foreach (string st in statements)
					{
						replacementLines.Add(lambdaLeadingWhiteSpace + OutputFormatting.Indent + st);
					}

					replacementLines.Add(lambdaLeadingWhiteSpace + "}");

					LambdaLines.Add(lambdaCode, replacementLines);
				}

			}
			else if (emptyStatement)
			{
				// Lines before the first one starting with '{' are kept verbatim, as are blank,
				// comment, preprocessor and "ignore" lines. Only code lines are concatenated into
				// currentLambdaLine, so braces in comment lines are never counted.
				List<string> currentLambdaLines = new List<string>();
				string currentLambdaLine = "";
				bool processingLambdaCode = false;

				for (int j = i + 1; j < lines.Count; j++) // start iterating at the next line
				{
					string l = lines[j].TrimEnd();

					if (!processingLambdaCode && StringHelper.StartsWith(l, 0, '{', true))
					{
						processingLambdaCode = true;
					}

					if (processingLambdaCode)
					{
						if (l.Length > 0 && !StringHelper.StartsWith(l, 0, SingleLineCommentConverter.CommentStart, true, true, true) && l.TrimStart()[0] != '#' && l != "ignore")
						{
							string comment;
							// The trailing comment is split off before brace matching, so a brace
							// inside it is not counted. It is reattached after SingleLineCommentID
							// when the line is stored.
							SingleLineCommentConverter.MakeCSharpCommentsEasierToReplace(ref l, out comment);
							if (App.Cancelled)
							{
								return;
							}
							DotNetTypes.Current.ReplaceIdentifiers(ref l, conversionState.IdentifierReplacements);
							DotNetTypes.Current.ReplaceIdentifiers(ref l, conversionState.TypeReplacements);
							DotNetTypes.Current.ReplaceIdentifiers(ref l, conversionState.MemberReplacements);
							ConversionHelper.MakeTernaryOperatorsWithoutQuestionMarkEasierToConvert(ref l, lines, j);
							// The recursive call tokenizes lambdas nested in this body line. It
							// may merge later lines into l and remove them from lines, which
							// shortens this loop.
							EncapsulateStatement(ref l, lines, j, ref bracketDepthOffset, conversionState);

							// Marks where l begins inside the separator-free concatenation, so
							// subtracting it maps the closing index back into l. Example: after
							// "{" (length 1) the line "}" is appended, the match is at 1, and 1 −
							// 1 = 0 is the brace's index in l.
							int offsetProcessedLength = currentLambdaLine.Length;
							currentLambdaLine += l;

							// update after each iteration
							int openingIndex = currentLambdaLine.IndexOf('{');
							int closingIndex = DelimiterMethods.FindMatchingDelimiter(currentLambdaLine, openingIndex);

							if (closingIndex > -1)
							{
								IDCounter = IDCounter + 1;
								string lambdaCode = ObtaZaToken + IDCounter.ToString();

								int closingIndexInThisCurrentLine = closingIndex - offsetProcessedLength;

								if (closingIndexInThisCurrentLine + 1 < l.Length) // if there was more code after the closing '}'
								{
									// Text after the closing brace moves onto the header after the
									// token. For example, "Run(() =>" with a closing line "});"
									// becomes "Run(() => ObtaZaToken4);".
									line = line + " " + lambdaCode + l.Substring(closingIndexInThisCurrentLine + 1);
								}
								else
								{
									line = line + " " + lambdaCode;
								}

								// The header counts as a call still open after the token when it
								// is not a declaration, has none of the listed this/base
								// initializer forms and does not end in ';'.
								bool isMethod = !LineClassifier.IsDeclaration(line) && (StringHelper.IndexOf(line, ": this(", 0, false, true) <= -1) && (StringHelper.IndexOf(line, ":this(", 0, false, true) <= -1)
								&& (StringHelper.IndexOf(line, ": base(", 0, false, true) <= -1) && (StringHelper.IndexOf(line, ": base(", 0, false, true) <= -1) && !StringMethods.EndsWith(line, ';');

								if (isMethod)
								{ // The rest of the lambda code may follow after ')', so go ahead and append it.
									// Following lines are appended start-trimmed to the header and
									// removed from lines until one ends in ';'. Non-blank comment,
									// preprocessor and "ignore" lines are skipped and stay in
									// place, while blank lines are consumed. Code lines get
									// ternary preparation and their nested lambdas tokenized
									// first.
									for (int k = j + 1; k < lines.Count; k++)
									{ // start on the line after we found this lambda operator
										string l2 = lines[k].TrimEnd();
										string l2Comment = "";
										if (l2.Length > 0 && !StringHelper.StartsWith(l2, 0, SingleLineCommentConverter.CommentStart, true, true, true) && l2.TrimStart()[0] != '#' && l2 != "ignore")
										{
											SingleLineCommentConverter.MakeCSharpCommentsEasierToReplace(ref l2, out l2Comment);
											if (App.Cancelled)
											{
												return;
											}
											ConversionHelper.MakeTernaryOperatorsWithoutQuestionMarkEasierToConvert(ref l2, lines, k);
											EncapsulateStatement(ref l2, lines, k, ref bracketDepthOffset, conversionState);
										}
										else if (l2.Length > 0)
										{
											continue;
										}

										line += l2.TrimStart();

										lines.RemoveAt(k); // remove line that's no longer needed
										k--; //RemoveAt causes the end to shift down by one -- prepare for k++

										if (StringMethods.EndsWith(l2, ';')) // found the end of the method call
										{
											break;
										}
									}
								}

								// remove new lines we inserted that are no longer needed, since we appended them:
								for (int e = j; e > i; e--)
								{
									// Removes body lines i+1..j from the highest index down so
									// lower indices stay valid. The removals above touched only
									// indices beyond j, so this range still holds the body.
									lines.RemoveAt(e);
								}

								// The last stored body line ends at the closing brace, because its
								// remainder already went to the header.
								if (comment.Length > 0)
								{
									currentLambdaLines.Add(l.Substring(0, closingIndexInThisCurrentLine + 1) + " " + SingleLineCommentConverter.SingleLineCommentID + comment);
								}
								else
								{
									currentLambdaLines.Add(l.Substring(0, closingIndexInThisCurrentLine + 1));
								}

								LambdaLines.Add(lambdaCode, currentLambdaLines);
								// Stops scanning lines. The outer while then looks for further
								// "=>" in the extended line, past the current operator.
								break;
							}
							else
							{
								if (comment.Length > 0)
								{
									currentLambdaLines.Add(l + " " + SingleLineCommentConverter.SingleLineCommentID + comment);
								}
								else
								{
									currentLambdaLines.Add(l);
								}
							} // no closing '}' found, so move on to next line
						}
						else
						{
							currentLambdaLines.Add(l);
						}
					}
					else
					{
						currentLambdaLines.Add(l);
					}
				}
			}
		}
	}

	/// <summary>
	/// For each token, the text after it is saved, the line is cut before it, the header is
	/// rewritten by ConvertNestedLambdas, the body is converted, and the saved text is appended to
	/// the body's last line. Returns true only when bodies were written to
	/// conversionState.CurrentOut. An unknown or unreadable token ends the method with false before
	/// anything is written.
	/// </summary>
	public static bool HandleLambdaTokens(ref string line, CSharpConverter.CSharpConversionState conversionState, bool appendEncapsulatedLinesToCurrentOut)
	{
		// Search for our defined token string(s) and convert them back to what they were.
		Stack<List<string>> encapsulatedLinesStack = null;
		int searchStartIndex;

		// Right to left is needed because a token's trailing text may already hold the converted
		// header of a lambda further right. With UseStdAny, "a(x => T1, y => T2);" gives T2 the
		// ");" and T1 ", [&] (std::any y)", leaving "a([&] (std::any x)".
		while ((searchStartIndex = StringMethods.LastIndexOf(line, ObtaZaToken, line.Length - 1)) > -1)
		{
			if (App.Cancelled)
			{
				return false;
			}

			string matchingKey = IdentifierAccessor.GetIdentifierAfter(line, searchStartIndex);

			if (matchingKey.Length == 0)
			{
				return false;
			}

			if (!LambdaLines.ContainsKey(matchingKey))
			{
				return false;
			}

			string contentAfterReplacedString;
			int endPos = searchStartIndex + matchingKey.Length;

			if (endPos < line.Length)
			{
				contentAfterReplacedString = line.Substring(endPos);
			}
			else
			{
				contentAfterReplacedString = "";
			}

			// Cutting before the token leaves the header ending in "=>", which
			// ConvertNestedLambdas finds with its last-occurrence search.
			line = line.Substring(0, searchStartIndex).TrimEnd();

			List<string> encapsulatedLines = LambdaLines[matchingKey];

			ConvertNestedLambdas(ref line, conversionState, encapsulatedLines);

			bool counterIncremented;

			// Only the outermost call sets EncapsulatedLinesProcessing, and only that call clears
			// it. Conversions nested inside HandleEncapsulatedCode see it already set and leave it
			// alone.
			if (conversionState.EncapsulatedLinesProcessing)
			{
				counterIncremented = false;
			}
			else
			{
				conversionState.EncapsulatedLinesProcessing = true;
				counterIncremented = true;
			}

			ConvertEncapsulatedLines(encapsulatedLines, conversionState, appendEncapsulatedLinesToCurrentOut);

			// Appended after conversion, so the saved trailing text is not converted again as part
			// of the body.
			if (contentAfterReplacedString.Length > 0)
			{
				encapsulatedLines[encapsulatedLines.Count - 1] += contentAfterReplacedString;
			}

			if (counterIncremented)
			{
				conversionState.EncapsulatedLinesProcessing = false;
			}

			if (encapsulatedLinesStack == null)
			{
				encapsulatedLinesStack = new Stack<List<string>>();
			}

			encapsulatedLinesStack.Push(encapsulatedLines);

			// Each body is used once. A repeated token would no longer be found and would end the
			// method with false.
			LambdaLines.Remove(matchingKey);
		}

		// Process any pushed lambda code.
		if (encapsulatedLinesStack != null)
		{
			if (line.Length > 0)
			{
				// Every piece written starts with "\r\n", so the header and each body line begin
				// on a new line of output.
				conversionState.CurrentOut.Append("\r\n" + line);
			}

			// Bodies were pushed right to left, so popping emits them left to right after the
			// remaining header.
			while (encapsulatedLinesStack.Count > 0)
			{
				List<string> encapsulatedLines = encapsulatedLinesStack.Pop();

				for (int i = 0; i < encapsulatedLines.Count; i++)
				{
					conversionState.CurrentOut.Append("\r\n" + encapsulatedLines[i]);
				}
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Rewrites the last "=&gt;" header in line into a C++ lambda introducer, dropping the
	/// operator. A parenthesized list becomes "[&amp;] (converted params)", and a single name gets
	/// a std::any or void-pointer parameter depending on Options.Current.UseStdAny. "[]" is used
	/// where a tuple control token precedes the parameters. Returns true when a header was
	/// rewritten.
	/// </summary>
	private static bool ConvertNestedLambdas(ref string line, CSharpConverter.CSharpConversionState conversionState, List<string> encapsulatedLines)
	{
		if (StringMethods.Contains(line, "=>"))
		{
			bool handleObjectReturnValue = false;
			int indexOfLambdaOperator = StringMethods.LastIndexOf(line, "=>");
			if (StringHelper.PreviousNonWhiteSpaceChar(line, indexOfLambdaOperator - 1) == ')')
			{
				// Taking the last ')' relies on the header ending with the parameter list before
				// "=>", as HandleLambdaTokens leaves it.
				int closingParenIndex = line.LastIndexOf(')');
				int openingParenIndex = DelimiterMethods.GetMatchingDelimiterReverse(line, closingParenIndex);
				if (openingParenIndex > -1)
				{
					string str = DelimiterMethods.GetTextBetween(line, openingParenIndex);
					string tempOut = "";
					int unused;
					str = ParameterConverter.ConvertParamList(str, out unused, false, false, ref tempOut, false, false, false, null, null, true, "", true, conversionState.CSharpNamespaces.Count, false);
					// Converted parameters are registered in conversionState.ParameterTypes before
					// the body is converted.
					conversionState.ParameterTypes.AddParameters(str);

					if (StringHelper.IsWordInContext(line, openingParenIndex - 1, TupleConverterHandler.TupleIDControlToken, true, false, true)) // tuple
					{
						int tctLocation = StringMethods.LastIndexOf(line, TupleConverterHandler.TupleIDControlToken, openingParenIndex - 1);
						// Everything from the tuple token onward is replaced, so the token is
						// removed together with the old list.
						line = line.Substring(0, tctLocation) + "[] (" + str + ")";
					}
					else
					{
						line = line.Substring(0, openingParenIndex) + "[&] (" + str + ")";
					}

					handleObjectReturnValue = true;
				}
			}
			else
			{
				// Single parameter without parentheses: its name is read just before the operator,
				// and its last occurrence before the operator marks where the header is cut.
				string statementParameterName = IdentifierAccessor.GetIdentifier(line, indexOfLambdaOperator - 1);
				int indexOfFirstQuestionMark = StringMethods.LastIndexOf(line, statementParameterName, indexOfLambdaOperator);

				if (StringHelper.IsWordInContext(line, indexOfFirstQuestionMark - 1, TupleConverterHandler.TupleIDControlToken, true, false, true)) // tuple
				{
					int tctLocation = StringMethods.LastIndexOf(line, TupleConverterHandler.TupleIDControlToken, indexOfFirstQuestionMark - 1);
					if (Options.Current.UseStdAny)
					{
						line = line.Substring(0, tctLocation) + "[] (std::any " + statementParameterName + ")";
					}
					else
					{
						line = line.Substring(0, tctLocation) + "[] (void" + ConversionHelper.FormatPointer("*") + statementParameterName + ")";
					}
				}
				else
				{
					if (Options.Current.UseStdAny)
					{
						line = line.Substring(0, indexOfFirstQuestionMark) + "[&] (std::any " + statementParameterName + ")";
					}
					else
					{
						line = line.Substring(0, indexOfFirstQuestionMark) + "[&] (void" + ConversionHelper.FormatPointer("*") + statementParameterName + ")";
					}
				}

				handleObjectReturnValue = true;
			}

			if (handleObjectReturnValue)
			{
				int lambdaOperatorIndex = StringMethods.LastIndexOf(line, "[&]");
				if (lambdaOperatorIndex == -1)
				{
					lambdaOperatorIndex = StringMethods.LastIndexOf(line, "[]");
				}

				// Assignment case: the introducer follows '=' directly or in a "= (" context. The
				// check on the character before '=' excludes "==" and "!=".
				if (StringHelper.PreviousNonWhiteSpaceChar(line, lambdaOperatorIndex - 1) == '=' || StringHelper.IsWordInContext(line, lambdaOperatorIndex - 1, "= (", true, false, true)) // initializing a field
				{
					int equalSignIndex = line.LastIndexOf('=', lambdaOperatorIndex - 1);

					char prevCharOfEqual = StringHelper.PreviousNonWhiteSpaceChar(line, equalSignIndex - 1);

					if (prevCharOfEqual != '=' && prevCharOfEqual != '!') // not ==, but only =
					{
						string objName = IdentifierAccessor.GetIdentifier(line.Substring(0, equalSignIndex).TrimEnd(), -1);

						if (objName.Length > 0)
						{
							// Parameter types are refined only when the assigned name maps to a
							// known type whose definition is ambiguous. Otherwise the plain
							// rewrite stands.
							DotNetTypeInfo preferredObjType = DotNetTypes.Current.GetCTypeOf(objName);
							if (preferredObjType != null && preferredObjType.Definition.IsAmbiguous)
							{

								int indexOfRightBracket = line.IndexOf(']', equalSignIndex + 1);
								if (indexOfRightBracket + 1 < line.Length && StringHelper.CharAt(line, indexOfRightBracket + 1) == '(') // opening parenthesis
								{
									int openingParenIndex = line.IndexOf('(', indexOfRightBracket + 1);
									int closingParenIndex = DelimiterMethods.FindMatchingDelimiter(line, openingParenIndex);
									if (closingParenIndex > -1)
									{
										string stringBetweenParens = DelimiterMethods.GetTextBetween(line, openingParenIndex, closingParenIndex);

										if (stringBetweenParens.Length > 0)
										{
											List<string> actualTypeArgs = new List<string>();

											string currentArgsName = preferredObjType.Definition.TypeArgs;
											string[] currentArgsList = StringHelper.Split(stringBetweenParens, ',', false);

											TypeArgInfo args;

											if (preferredObjType.Definition.HasTypeArgs(out args))
											{
												// The parameter count must lie between MinArgs and
												// ArgCount before any type arguments are worked out.
												if (args.ArgCount >= currentArgsList.Length && args.MinArgs <= currentArgsList.Length)
												{
													int currentsArgsIndex = Qualifiers.GetQualifierIndex(currentArgsName);
													// Generic names are used only when the TypeArgs
													// string is non-empty and its qualifier index equals
													// args.GenericConstraintCount. Otherwise each
													// argument is its unqualified name plus qualifier
													// level.
													bool paramsHaveGenerics = currentArgsName.Length > 0 && currentsArgsIndex == args.GenericConstraintCount;

													List<string> currentTypeNameArgs, genericNames;

													if (paramsHaveGenerics)
													{
														currentTypeNameArgs = Qualifiers.GetQualifierList(args.CountName);
														genericNames = Qualifiers.GetQualifierList(currentArgsName);
													}
													else
													{
														currentTypeNameArgs = null;
														genericNames = null;
													}

													for (int i = 0; i < args.TypeArgs.Count; i++)
													{
														int currentConstraintPos, argIndex;

														// A matched constraint yields either the generic
														// name itself (argIndex) or the type argument
														// wrapped around it (currentConstraintPos), with
														// trailing '*' and spaces trimmed. If neither index
														// is set, nothing is added.
														if (paramsHaveGenerics && Qualifiers.TryGetMatchingQualifierConstraint(currentTypeNameArgs, args.TypeArgs[i].UnqualifiedName, args.TypeArgs[i].QualifierLevel, out argIndex, out currentConstraintPos))
														{

															if (argIndex > -1)
															{
																actualTypeArgs.Add(genericNames[argIndex].TrimEnd('*', ' '));
															}
															else if (currentConstraintPos > -1)
															{
																actualTypeArgs.Add(args.TypeArgs[i].UnqualifiedName + "<" + genericNames[currentConstraintPos].TrimEnd('*', ' ') + ">");
															}
														}
														else
														{
															actualTypeArgs.Add(args.TypeArgs[i].UnqualifiedName + args.TypeArgs[i].QualifierLevel);
														}
													}
												}

												if (actualTypeArgs.Count > 0)
												{
													string newString = "";
													// Only placeholder parameters, "std::any name" or
													// void*, Object* or object* pointers, receive the
													// computed type at the same position. Any other
													// parameter keeps its written type.
													for (int i = 0; i < currentArgsList.Length; i++)
													{
														if (i > 0)
														{
															newString += ", ";
														}

														string formerType = currentArgsList[i].Trim();
														if (StringMethods.StartsWith(formerType, "std::any"))
														{
															string argName = formerType.Substring("std::any".Length).TrimStart();
															newString = newString + actualTypeArgs[i] + " " + argName;
														}
														else
														{
															string compactType = StringMethods.RemoveWhiteSpace(formerType);

															// We don't yet know the actual type, but one is needed, so make one up from the available type parameter(s):
															if (StringMethods.StartsWith(compactType, "void*") || StringMethods.StartsWith(compactType, "Object*") || StringMethods.StartsWith(compactType, "object*"))
															{
																int indexOfPtr = formerType.IndexOf('*');
																string argName = formerType.Substring(indexOfPtr + 1).Trim();
																newString = newString + actualTypeArgs[i] + " " + argName;
															}
															else
															{
																newString += formerType;
															}
														}
													}

													line = StringMethods.ReplaceTextBetween(line, openingParenIndex + 1, closingParenIndex - openingParenIndex - 1, newString);
												}

												// support return type variance for object return types in method overrides:
												if (args.IsOverride && (encapsulatedLines != null) && (StringHelper.StartsWith(encapsulatedLines[0], 0, '{', true)))
												{
													int openingBraceIndex = CodeLines.FindNextCodeLine(encapsulatedLines, 1, true);
													if (openingBraceIndex > -1)
													{
														int closingBraceIndex = CodeLines.FindNextCodeLine(encapsulatedLines, openingBraceIndex + 1, true);
														if (closingBraceIndex > -1 && StringHelper.StartsWith(encapsulatedLines[closingBraceIndex], 0, '}', true) && (!StringHelper.StartsWith(encapsulatedLines[openingBraceIndex], 0, "return", true, true, true)))
														{
															encapsulatedLines[openingBraceIndex] = StringHelper.GetLeadingWhiteSpace(encapsulatedLines[openingBraceIndex]) + "return " + encapsulatedLines[openingBraceIndex].TrimStart();
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Converts a stored body as one block and replaces the list's contents in place, so the list
	/// held by the dictionary and HandleLambdaTokens ends up with the converted lines.
	/// ConvertingEncapsulatedLines is cleared in finally, even if conversion throws.
	/// </summary>
	private static void ConvertEncapsulatedLines(List<string> encapsulatedLines, CSharpConverter.CSharpConversionState conversionState, bool appendEncapsulatedLinesToCurrentOut)
	{
		conversionState.ConvertingEncapsulatedLines = true;
		try
		{
			StringBuilder encapsulatedLinesGroup = new StringBuilder();
			for (int i = 0; i < encapsulatedLines.Count; i++)
			{
				string encapsulatedLine = encapsulatedLines[i];
				if (appendEncapsulatedLinesToCurrentOut)
				{
					// Comment placeholders are expanded only when
					// appendEncapsulatedLinesToCurrentOut is set.
					ConversionHelper.ReplaceCommentPlaceholdersWithComments(ref encapsulatedLine, conversionState.CodeForCommentPlaceholders);
				}

				if (i > 0)
				{
					encapsulatedLinesGroup.Append("\r\n");
				}

				encapsulatedLinesGroup.Append(encapsulatedLine);
			}

			CodeBlockStartInfo.ClearForClass();
			// Trailing whitespace is trimmed before splitting, so the converted list does not end
			// with empty lines.
			string convertedCode = CSharpConverter.HandleEncapsulatedCode(encapsulatedLinesGroup.ToString(), conversionState.EncapsulatedLinesProcessing, conversionState, true).TrimEnd();

			encapsulatedLines.Clear();
			encapsulatedLines.AddRange(StringHelper.SplitIntoLines(convertedCode));
		}
		finally
		{
			conversionState.ConvertingEncapsulatedLines = false;
		}
	}
}
