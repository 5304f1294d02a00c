/*
 * Rewrites single statements of converted C++ text into C# or Visual Basic equivalents by editing
 * strings in place: each method finds a construct, locates its brackets and arguments with the
 * bracket and split helpers, and splices in a replacement. Methods that receive a variable
 * occurrence as startIndex/endIndex, such as the tuple, optional and complex converters, move
 * those indexes after every edit so they keep spanning the variable for the caller.
 * ConvertStandardIO drives the printf, fprintf, sprintf, scanf and console-call rewrites in a
 * fixed order. The printf-style paths share ConvertFormatSpecifier and BuildFormatPlaceholder to
 * turn each % specifier into a composite {n} placeholder. Other methods handle getline, contract
 * attributes, dynamic library loading into DllImport stubs, operator overload filtering, member
 * qualification and partial classes. Most loops return early when App.IsCanceled is set, leaving
 * whatever edits were already made.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ConvertProject
{
internal static partial class IndirectionDereference
{
	public const string Indirection = "Indirection";
	public const string Dereference = "Dereference";

	/// <summary>
	/// Turns std::is_enum&lt;T&gt; followed by .value into typeof(T).IsEnum for C#, or
	/// std::is_enum(Of T).value into GetType(T).IsEnum for Visual Basic; occurrences without a
	/// trailing .value are left as they are.
	/// </summary>
	public static void ConvertIsEnum(ref string text)
	{
		if (App.IsCSharp)
		{
			// Bare is_enum< is qualified first when the std namespace is in use, so the single
			// search loop below only has to look for the qualified spelling.
			if (CodeAnalysis.UsesStdNamespace("is_enum"))
				text = StringHelper.ReplaceWholeWord(text, "is_enum<", "std::is_enum<", true, true);

			// Starting at -1 makes the first search begin at 0; each later search starts one past
			// the last hit, so a hit that is not rewritten is stepped over rather than found again
			// forever.
			int index = -1;
			while ((index = StringHelper.IndexOfWholeWord(text, "std::is_enum<", index + 1, false, true)) > -1)
			{
				int lessThanIndex = text.IndexOf('<', index);
				int greaterThanIndex = BracketHelper.FindMatchingAngleBracket(text, lessThanIndex);
				// Both conditions are needed: without a matching '>' there is no type argument to
				// extract, and without .value directly after it the expression is not the trait's
				// value.
				if (greaterThanIndex > -1 && StringHelper.MatchesAt(text, greaterThanIndex + 1, @".value", false, false, true))
				{
					string typeName = BracketHelper.GetBracketContents(text, lessThanIndex, greaterThanIndex);
					// newPos is the index just past ".value", so the replaced span runs from the
					// start of "std::" to the end of "value". For "std::is_enum<E>.value", '<' is
					// at 12, '>' at 14 and newPos is 14 + 1 + 6 = 21, the whole string.
					int newPos = greaterThanIndex + 1 + @".value".Length;
					text = StringHelper.ReplaceAt(text, index, newPos - index, "typeof(" + typeName + ").IsEnum");
				}
			}
		}
		else if (App.IsVisualBasic)
		{
			if (CodeAnalysis.UsesStdNamespace("is_enum"))
				text = StringHelper.ReplaceWholeWord(text, "is_enum(Of ", "std::is_enum(Of ", true, true);

			int index = -1;
			while ((index = StringHelper.IndexOfWholeWord(text, "std::is_enum(Of ", index + 1, false, true)) > -1)
			{
				// In the Visual Basic form the type list is the parenthesis that follows the name,
				// so the first '(' after the hit opens "(Of T)".
				int leftParenthIndex = text.IndexOf('(', index);
				int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
				if (rightParenthIndex > -1 && StringHelper.MatchesAt(text, rightParenthIndex + 1, @".value", false, false, true))
				{
					// The whole parenthesised "(Of T)" text, brackets included, is handed to the
					// type argument converter, and its result becomes the GetType argument.
					string typeName = TemplateArgumentHelper.ConvertVisualBasicTypeArgument(text.Substring(leftParenthIndex, 1 + rightParenthIndex - leftParenthIndex));
					int newPos = rightParenthIndex + 1 + @".value".Length;
					text = StringHelper.ReplaceAt(text, index, newPos - index, "GetType(" + typeName + ").IsEnum");
				}
			}
		}
	}

	/// <summary>
	/// Searches the lines after startIndex for a for statement whose header holds the null-test
	/// text. A single-line loop is handed to PointerConversion.ConvertStatement; a multi-line loop
	/// whose declared type equals typeName is rebuilt as a loop-keyword block placed right after
	/// startIndex. Returns true only when such a block was rebuilt.
	/// </summary>
	public static bool ConvertNullTestedForLoop(List<string> lines, string nullValue, string typeName, int startIndex, string pointerName, string pointeeTypeName, StringBuilder outputStatement)
	{
		for (int i = startIndex + 1; i < lines.Count; i++)
		{
			string line = lines[i];
			string commentText;
			// The trailing comment is split off first so that text inside a comment cannot match
			// the null test or the for check.
			CommentHelper.SplitTrailingComment(ref line, out commentText);

			if (StringHelper.IndexOfWholeWord(line, CodeAnalysis.GetNullTestText(nullValue), 0, false, true) > -1 && CodeAnalysis.IsForStatement(line))
			{
				// Whether the statement spans several lines decides between the in-place statement
				// rewrite and the block move below.
				bool isMultiLine = BlockHelper.IsMultiLineStatement(line, lines, i);
				if (CodeAnalysis.IsConvertibleForStatement(line, "", isMultiLine))
				{
					if (!isMultiLine)
					{
						string newStatement = line.TrimEnd();
						bool isAlreadyProcessed;
						if (PointerConversion.ConvertStatement(ref newStatement, lines, i, pointerName, outputStatement, pointeeTypeName, CodeAnalysis.GetNullTestText(nullValue), false, false, true, null, out isAlreadyProcessed, null))
						{
							// The rewritten statement replaces the line; decrementing i makes the
							// loop visit the same line again, so conversion repeats until
							// ConvertStatement reports no further change.
							lines[i] = newStatement;
							--i;
						}
					}
					else
					{
						string[] declaredTypeNames = CodeAnalysis.GetDeclaredTypeNames(line);
						string[] variableNames = CodeAnalysis.GetDeclaredVariableNames(line);

						// Visual Basic compares typeName with the last declared type name; C#
						// requires exactly one declared type and one declared variable, so a
						// header declaring several variables is skipped.
						if (App.TargetIsVisualBasic ? (typeName == declaredTypeNames[declaredTypeNames.Length - 1]) : (declaredTypeNames.Length == 1 && variableNames.Length == 1 && typeName == declaredTypeNames[0]))
						{
							// The loop variable name is taken from the same position the type was
							// checked at, and is later replaced in the body by the current-item
							// keyword.
							string variableName = App.TargetIsVisualBasic ? variableNames[variableNames.Length - 1] : variableNames[0];

							string indentUnit = StringHelper.IndentUnit;
							string lineIndent = StringHelper.GetLeadingWhitespace(line);

							// The for header is removed and the loop keyword line is inserted at
							// startIndex + 1, so the body lines end up directly after that line;
							// insertIndex always marks the last line placed there.
							lines.RemoveAt(i);
							int insertIndex = startIndex + 1;
							lines.Insert(insertIndex, CodeFormatting.IndentString + indentUnit + Keywords.LoopKeyword);

							BlockTracker blockTracker = new BlockTracker();
							// After RemoveAt(i) shifts lines up and the insert at startIndex + 1
							// (never past i) shifts them back down, the first body line sits at i
							// + 1 again. Each pass below removes one line and inserts it at or
							// above its old place, so the next body line is always found at
							// bodyLineNumber + 1.
							int bodyLineNumber = i;
							string bodyLine;
							string bodyCommentText;
							bool blockEnded;
							do
							{
								// Cancelling returns false, but the lines moved so far stay where
								// they were moved.
								if (App.IsCanceled)
									return false;

								bodyLineNumber++;
								// Running past the last line ends the move even when the block
								// tracker has not seen the block close.
								if (bodyLineNumber > lines.Count - 1)
									break;

								bodyLine = lines[bodyLineNumber];
								CommentHelper.SplitTrailingComment(ref bodyLine, out bodyCommentText);

								// Body lines are re-indented from the for statement's own
								// indentation to one indent unit under the new loop line.
								bodyLine = StringHelper.ReplaceIndentation(bodyLine, lineIndent, indentUnit);
								// Every whole-word use of the loop variable in the body becomes
								// the current-item keyword, since the rebuilt loop no longer
								// declares that variable.
								bodyLine = StringHelper.ReplaceAll(bodyLine, variableName, Keywords.CurrentItemKeyword, true, false, true);

								lines.RemoveAt(bodyLineNumber);
								++insertIndex;
								// A split-off trailing comment is put back after the moved line
								// with the comment marker.
								if (bodyCommentText.Length > 0)
									lines.Insert(insertIndex, CodeFormatting.IndentString + bodyLine + " " + CommentHelper.CommentMarker + bodyCommentText);
								else
									lines.Insert(insertIndex, CodeFormatting.IndentString + bodyLine);
							}
							while (!blockTracker.TryProcessLine(bodyLine.Trim(), out blockEnded) || !blockEnded);

							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Same search and block move as ConvertNullTestedForLoop, but matching the null-assignment
	/// text in the for header and using the alternate loop keyword. The declared type is read as
	/// the word before the assignment text, and loop variable names in the body are kept as they
	/// are.
	/// </summary>
	public static bool ConvertNullAssignedForLoop(List<string> lines, string nullValue, string typeName, int startIndex, string pointerName, string pointeeTypeName, StringBuilder outputStatement)
	{
		for (int i = startIndex + 1; i < lines.Count; i++)
		{
			string line = lines[i];
			string commentText;
			CommentHelper.SplitTrailingComment(ref line, out commentText);

			// The trailing comment is removed before matching so only code text can satisfy the
			// null-assignment and for checks.
			if (StringHelper.IndexOfWholeWord(line, CodeAnalysis.GetNullAssignmentText(nullValue), 0, false, true) > -1 && CodeAnalysis.IsForStatement(line))
			{
				bool isMultiLine = BlockHelper.IsMultiLineStatement(line, lines, i);
				if (CodeAnalysis.IsConvertibleForStatement(line, "", isMultiLine))
				{
					if (!isMultiLine)
					{
						string newStatement = line.TrimEnd();
						bool isAlreadyProcessed;
						if (PointerConversion.ConvertStatement(ref newStatement, lines, i, pointerName, outputStatement, pointeeTypeName, CodeAnalysis.GetNullAssignmentText(nullValue), false, false, true, null, out isAlreadyProcessed, null))
						{
							lines[i] = newStatement;
							// As in the tested form, stepping i back re-examines the rewritten
							// line until ConvertStatement reports no change.
							--i;
						}
					}
					else
					{
						// The null-assignment text is located outside string literals, and the
						// word in front of it is taken as the declared type name that must equal
						// typeName.
						int spacePos = TextHelper.IndexOfOutsideStrings(line, CodeAnalysis.GetNullAssignmentText(nullValue));
						string declaredTypeName = IdentifierHelper.GetWordBefore(line.Substring(0, spacePos), -1);

						if (typeName == declaredTypeName)
						{
							string indentUnit = StringHelper.IndentUnit;
							string lineIndent = StringHelper.GetLeadingWhitespace(line);

							// Removing the header and inserting at startIndex + 1 keeps each
							// following body line at bodyLineNumber + 1, the same index
							// bookkeeping as in the tested loop.
							lines.RemoveAt(i);
							int insertIndex = startIndex + 1;
							lines.Insert(insertIndex, CodeFormatting.IndentString + indentUnit + Keywords.AlternateLoopKeyword);

							BlockTracker blockTracker = new BlockTracker();
							int bodyLineNumber = i;
							string bodyLine;
							string bodyCommentText;
							bool blockEnded;
							do
							{
								if (App.IsCanceled)
									return false;

								bodyLineNumber++;
								if (bodyLineNumber > lines.Count - 1)
									break;

								bodyLine = lines[bodyLineNumber];
								CommentHelper.SplitTrailingComment(ref bodyLine, out bodyCommentText);

								// Only indentation changes here; unlike the tested loop, no
								// variable is renamed.
								bodyLine = StringHelper.ReplaceIndentation(bodyLine, lineIndent, indentUnit);

								lines.RemoveAt(bodyLineNumber);
								++insertIndex;
								if (bodyCommentText.Length > 0)
									lines.Insert(insertIndex, CodeFormatting.IndentString + bodyLine + " " + CommentHelper.CommentMarker + bodyCommentText);
								else
									lines.Insert(insertIndex, CodeFormatting.IndentString + bodyLine);
							}
							while (!blockTracker.TryProcessLine(bodyLine.Trim(), out blockEnded) || !blockEnded);

							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Rewrites tuple or pair access around the variable occurrence at startIndex..endIndex: member
	/// access .first and .second become Item1 and Item2, and get&lt;N&gt;(v) or get&lt;Type&gt;(v)
	/// becomes v.Item(N+1). After a get rewrite, startIndex and endIndex are reset to span the
	/// variable at the start of the new text.
	/// </summary>
	public static void ConvertTupleGet(ref string text, string variableName, string tupleTypeName, ref int startIndex, ref int endIndex)
	{
		// Member access needs text after the variable; when the variable ends the text, nothing is
		// changed.
		if (endIndex < text.Length)
		{
			if (MemberHelper.ReplaceMemberAccess(ref text, endIndex, @"first", @"Item1"))
				return;
			if (MemberHelper.ReplaceMemberAccess(ref text, endIndex, @"second", @"Item2"))
				return;

			// The get forms only apply when the variable is the sole content of a parenthesised
			// argument list, as in get<0>(t).
			if (startIndex > 0 && StringHelper.PreviousNonSpaceChar(text, startIndex - 1) == '('
				&& StringHelper.NextNonSpaceChar(text, endIndex) == ')')
			{
				// In Visual Basic, bare get< is qualified, the first std::get type argument is
				// converted in place, and the variable's position is searched again from after the
				// converted argument, because that text may have a different length.
				if (App.IsVisualBasic)
				{
					text = StringHelper.ReplaceWholeWord(text, "get<", "std::get<", false, true);
					text = StringHelper.ReplaceWholeWord(text, "get <", "std::get<", false, true);
					int index = StringHelper.IndexOfCode(text, @"std::get<", 0, true);
					if (index > -1)
					{
						int startPos = text.IndexOf('<', index);
						int endPos = BracketHelper.FindMatchingAngleBracket(text, startPos);
						if (endPos > -1)
						{
							string typeArgument = TemplateArgumentHelper.ConvertTypeArgument(text.Substring(startPos, 1 + endPos - startPos));
							text = StringHelper.ReplaceAt(text, startPos, 1 + endPos - startPos, typeArgument);
							startIndex = TextHelper.IndexOfOutsideStrings(text, variableName, startPos + typeArgument.Length);
							endIndex = startIndex + variableName.Length;
						}
					}
				}
				// These are the parentheses that enclose the variable; the call's type argument
				// list is expected directly before the left one.
				int leftParenthIndex = text.LastIndexOf('(', startIndex - 1);
				int rightParenthIndex = text.IndexOf(')', endIndex);
				if (leftParenthIndex > 0)
				{
					int closingBracketIndex;
					int openingBracketIndex;
					if (App.IsVisualBasic)
					{
						// Visual Basic writes type arguments as (Of ...), so a ')' must come right
						// before the argument parenthesis; otherwise the text is not a get call
						// and is left unchanged.
						if (StringHelper.PreviousNonSpaceChar(text, leftParenthIndex - 1) != ')')
							return;
						closingBracketIndex = text.LastIndexOf(')', leftParenthIndex - 1);
						openingBracketIndex = BracketHelper.FindMatchingOpeningBracket(text, closingBracketIndex);
					}
					else
					{
						// C# type arguments close with '>', which must come right before the
						// argument parenthesis.
						if (StringHelper.PreviousNonSpaceChar(text, leftParenthIndex - 1) != '>')
							return;
						closingBracketIndex = text.LastIndexOf('>', leftParenthIndex - 1);
						openingBracketIndex = BracketHelper.FindMatchingOpeningBracket(text, closingBracketIndex);
					}

					if (openingBracketIndex > -1)
					{
						int getStatementStartIndex = -1;

						// The qualified spelling is checked first so that the replaced span also
						// covers the "std::" prefix; a bare get is accepted as a fallback.
						if (StringHelper.MatchesBefore(text, openingBracketIndex - 1, "std::get", true, false, true))
							getStatementStartIndex = TextHelper.LastIndexOfOutsideStrings(text, "std::get", openingBracketIndex - 1);
						else if (StringHelper.MatchesBefore(text, openingBracketIndex - 1, "get", true, false, true))
							getStatementStartIndex = TextHelper.LastIndexOfOutsideStrings(text, "get", openingBracketIndex - 1);

						if (getStatementStartIndex > -1)
						{
							// The text between the type-argument brackets is the index or type
							// requested from the tuple.
							string strNumber = TemplateArgumentHelper.GetTemplateArgumentText(text.Substring(openingBracketIndex, 1 + closingBracketIndex - openingBracketIndex));
							if (NumberHelper.IsInteger(strNumber))
							{
								// C++ tuple indexes are zero-based and Item names one-based:
								// "std::get<0>(t)" becomes "t.Item1", and startIndex moves to
								// where "t" now begins.
								text = StringHelper.ReplaceAt(text, getStatementStartIndex, 1 + rightParenthIndex - getStatementStartIndex, variableName + @".Item" + (System.Convert.ToInt32(strNumber) + 1).ToString());
								startIndex = getStatementStartIndex;
								endIndex = startIndex + variableName.Length;

								return;
							}

							// A non-integer argument is treated as a type name: each element type
							// of tupleTypeName is compared as text and the first match picks the
							// item, so get<string>(t) with string at element 1 becomes t.Item2.
							int numberOfElements = TemplateArgumentHelper.GetTupleElementCount(tupleTypeName);
							for (int i = 0; i < numberOfElements; ++i)
							{
								if (strNumber == TemplateArgumentHelper.GetTupleElementType(tupleTypeName, i))
								{
									text = StringHelper.ReplaceAt(text, getStatementStartIndex, 1 + rightParenthIndex - getStatementStartIndex, variableName + @".Item" + (i + 1).ToString());
									startIndex = getStatementStartIndex;
									endIndex = startIndex + variableName.Length;

									return;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fixes construction of two-element System.Tuple objects: an empty argument list is filled
	/// with a default value for each type argument, and a single argument (a pair) is expanded into
	/// its Item1 and Item2. Tuples with any other number of type arguments are skipped. The Visual
	/// Basic branch only handles the single-argument case.
	/// </summary>
	public static void ConvertTupleConstruction(ref string text)
	{
		if (App.IsCSharp)
		{
			int index = -1;
			while ((index = StringHelper.IndexOfCode(text, LanguageKeywords.NewKeyword + " System.Tuple<", index + 1, true)) > -1)
			{
				if (App.IsCanceled)
					return;

				int lessThanIndex = text.IndexOf('<', index);
				int greaterThanIndex = BracketHelper.FindMatchingAngleBracket(text, lessThanIndex);
				// Requires a matching '>' with at least one character after it, where the
				// constructor's argument list must begin.
				if (greaterThanIndex > -1 && greaterThanIndex < text.Length - 1)
				{
					// Type arguments are split on top-level commas only, so a nested generic
					// argument stays in one piece.
					string[] typeArguments = StringHelper.SplitTopLevel(BracketHelper.GetBracketContents(text, lessThanIndex, greaterThanIndex), ',', false);
					if (typeArguments.Length == 2 && StringHelper.NextNonSpaceChar(text, greaterThanIndex + 1) == '(')
					{
						int leftParenthIndex = text.IndexOf('(', greaterThanIndex + 1);
						int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
						if (rightParenthIndex > -1)
						{
							string arguments = BracketHelper.GetBracketContents(text, leftParenthIndex, rightParenthIndex);
							if (arguments.Length == 0)
							{
								// For new System.Tuple<int, string>() each type's default value
								// text from DefaultValues is placed between the empty parentheses,
								// separated by a comma.
								string firstDefault = DefaultValues.GetDefaultValue(typeArguments[0].Trim(), "", false);
								string secondDefault = DefaultValues.GetDefaultValue(typeArguments[1].Trim(), "", false);
								text = StringHelper.ReplaceAt(text, leftParenthIndex + 1, rightParenthIndex - leftParenthIndex - 1, firstDefault + ", " + secondDefault);
							}
							else if (StringHelper.SplitTopLevel(arguments, ',', false).Length == 1)
							{
								// For new System.Tuple<int, int>(p) the argument text is repeated
								// verbatim, giving (p.Item1, p.Item2).
								string pairArgument = arguments;
								text = StringHelper.ReplaceAt(text, leftParenthIndex + 1, rightParenthIndex - leftParenthIndex - 1, pairArgument + ".Item1, " + pairArgument + ".Item2");
							}
						}
					}
				}
			}
		}
		else if (App.IsVisualBasic)
		{
			int index = -1;
			while ((index = StringHelper.IndexOfCode(text, LanguageKeywords.NewKeyword + " System.Tuple(Of ", index + 1, true)) > -1)
			{
				if (App.IsCanceled)
					return;

				int typeListStart = text.IndexOf('(', index);
				int typeListEnd = BracketHelper.FindMatchingParenthesis(text, typeListStart);
				// In Visual Basic the type list is "(Of A, B)", so "Of " is cut from the bracket
				// contents before counting two type arguments, and a '(' must follow for the
				// constructor arguments.
				if (typeListEnd > -1 && typeListEnd < text.Length - 1
					&& StringHelper.SplitTopLevel(BracketHelper.GetBracketContents(text, typeListStart, typeListEnd).Substring("Of ".Length), ',', false).Length == 2
					&& StringHelper.NextNonSpaceChar(text, typeListEnd + 1) == '(')
				{
					int leftParenthIndex = text.IndexOf('(', typeListEnd + 1);
					int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
					if (rightParenthIndex > -1)
					{
						string arguments = BracketHelper.GetBracketContents(text, leftParenthIndex, rightParenthIndex);
						// Only a single non-empty argument is expanded; empty argument lists are
						// not filled with defaults in this branch.
						if (arguments.Length != 0 && StringHelper.SplitTopLevel(arguments, ',', false).Length == 1)
						{
							string pairArgument = arguments;
							text = StringHelper.ReplaceAt(text, leftParenthIndex + 1, rightParenthIndex - leftParenthIndex - 1, pairArgument + ".Item1, " + pairArgument + ".Item2");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps optional-value use at the variable occurrence startIndex..endIndex to Nullable members.
	/// Calls after the variable are handled first (value, has_value, value_or), then a leading '*'
	/// dereference, then Visual Basic equality tests; any remaining bare use in a test position
	/// gets .HasValue appended.
	/// </summary>
	public static void ConvertOptionalAccess(ref string text, string variableName, string defaultValueText, ref int startIndex, ref int endIndex)
	{
		if (endIndex < text.Length)
		{
			if (StringHelper.MatchesAt(text, endIndex, ".value()", false, true, true))
			{
				// The text after ".value()" decides whether the value is being written to or only
				// read.
				int indexAfterValue = endIndex + ".value()".Length;
				if (indexAfterValue < text.Length)
				{
					string textAfterValue = text.Substring(indexAfterValue).Trim();
					// A plain assignment such as "x.value() = 5" drops the call to give "x = 5";
					// the "==" check keeps comparisons out of this branch.
					if (StringHelper.NextNonSpaceChar(text, indexAfterValue) == '=' && !TextHelper.StartsWith(textAfterValue, @"=="))
					{
						text = text.Remove(endIndex, ".value()".Length);
						return;
					}
					// Increments, decrements and compound assignments also drop the call, because
					// Nullable's Value property cannot be assigned; "x.value() += 2" becomes "x +=
					// 2".
					if (TextHelper.StartsWith(textAfterValue, @"++") || TextHelper.StartsWith(textAfterValue, @"--") || TextHelper.StartsWith(textAfterValue, @"+=") || TextHelper.StartsWith(textAfterValue, @"-=")
						|| TextHelper.StartsWith(textAfterValue, @"*=") || TextHelper.StartsWith(textAfterValue, @"/=") || TextHelper.StartsWith(textAfterValue, @"|=") || TextHelper.StartsWith(textAfterValue, @"&=")
						|| TextHelper.StartsWith(textAfterValue, @"%="))
					{
						text = text.Remove(endIndex, ".value()".Length);
						return;
					}
				}
				// Every other use of .value(), including one at the end of the text, becomes a
				// read of .Value.
				text = StringHelper.ReplaceAt(text, endIndex, ".value()".Length, @".Value");
				return;
			}
			else if (StringHelper.MatchesAt(text, endIndex, ".has_value()", false, true, true))
			{
				text = StringHelper.ReplaceAt(text, endIndex, ".has_value()".Length, ".HasValue");
				return;
			}
			else if (StringHelper.MatchesAt(text, endIndex, ".value_or(", false, true, true))
			{
				// value_or becomes GetValueOrDefault; the replaced span runs from the variable's
				// end through the closing parenthesis.
				int parenthIndex = text.IndexOf('(', endIndex);
				int endBracketIndex = BracketHelper.FindMatchingParenthesis(text, parenthIndex);
				if (endBracketIndex > -1)
				{
					string bracketText = BracketHelper.GetBracketContents(text, parenthIndex, endBracketIndex);
					// When the argument text equals defaultValueText the argument is dropped: with
					// default "0", "x.value_or(0)" becomes "x.GetValueOrDefault()".
					if (bracketText == defaultValueText)
						text = StringHelper.ReplaceAt(text, endIndex, 1 + endBracketIndex - endIndex, ".GetValueOrDefault()");
					else
						text = StringHelper.ReplaceAt(text, endIndex, 1 + endBracketIndex - endIndex, ".GetValueOrDefault(" + bracketText + ")");
				}
				// Returns even when no matching parenthesis was found, so the text is then left
				// unchanged.
				return;
			}
		}

		// '\0' stands for "no character" when the variable starts the text; the checks below rely
		// on it matching none of the operator cases.
		char previousChar = startIndex == 0 ? '\0' : StringHelper.PreviousNonSpaceChar(text, startIndex - 1);
		if (previousChar == '*')
		{
			// "*opt + 1" with opt at 1..4: the nearest '*' before the variable is removed, the
			// indexes shift to 0..3, and ".Value" is inserted at 3, giving "opt.Value + 1".
			int asteriskIndex = text.LastIndexOf('*', startIndex - 1);
			text = text.Remove(asteriskIndex, 1);
			startIndex = startIndex - 1;
			endIndex = endIndex - 1;
			text = text.Insert(endIndex, @".Value");

			return;
		}

		char nextChar = endIndex == text.Length ? '\0' : StringHelper.NextNonSpaceChar(text, endIndex);
		// Visual Basic only: "x == y" becomes "x.Equals(y)" and "x != y" becomes " ! x.Equals(y)",
		// replacing the span from the variable to the end of the right operand.
		if (App.IsVisualBasic && (nextChar == '=' || nextChar == '!'))
		{
			int equalIndex = text.IndexOf(nextChar, endIndex);
			// The character after '=' or '!' must itself be '=', so a single '=' assignment does
			// not take this path.
			if (equalIndex + 1 < text.Length && StringHelper.NextNonSpaceChar(text, equalIndex + 1) == '=')
			{
				int secondEqualIndex = text.IndexOf('=', equalIndex + 1);
				string rValueString = ExpressionHelper.GetRightOperand(text, secondEqualIndex, ExpressionOptions.None).Trim();
				if (rValueString.Length > 0)
				{
					// The right operand's end is found by searching its trimmed text after the
					// second '=' and adding its length.
					int rValueEndIndex = TextHelper.IndexOfOutsideStrings(text, rValueString, secondEqualIndex + 1) + rValueString.Length;
					text = StringHelper.ReplaceAt(text, startIndex, rValueEndIndex - startIndex, (nextChar == '!' ? " ! " : "") + variableName + ".Equals(" + rValueString + ")");
					return;
				}
			}
		}

		// The usage is recorded before deciding whether .HasValue is appended, so it is recorded
		// whichever way that decision goes.
		NullableTracker.RecordUsage(text, startIndex, endIndex);

		// A following '.' or operator means the variable is used as a value or has a member
		// access, so no .HasValue is added.
		switch (nextChar)
		{
			case '.':
			case '=':
			case '!':
			case '<':
			case '>':
			case '+':
			case '-':
			case '*':
			case '/':
				break;
			default:
				// A preceding comparison, arithmetic, scope or conditional operator likewise marks
				// a value context.
				switch (previousChar)
				{
					case '<':
					case '>':
					case ':':
					case '?':
					case '+':
					case '-':
					case '*':
					case '/':
						break;
					default:
						// previousText and nextText are trimmed neighbours used to tell doubled
						// operators such as "==", "||" and "&&" from single ones.
						string previousText = startIndex > 0 ? text.Substring(0, startIndex).TrimEnd() : "";
						string nextText = endIndex < text.Length ? text.Substring(endIndex).TrimStart() : "";

						// Each nested check removes one context where appending .HasValue would
						// change the meaning: an existing equality test, the right side of a
						// simple assignment, bitwise '|' or '&' (while "||" and "&&" still
						// qualify), an .Equals( argument, a Visual Basic ')' before or " As "
						// after, and a C# '>' before.
						if (!TextHelper.EndsWith(previousText, "==") && !TextHelper.EndsWith(previousText, "!="))
						{
							if (!App.IsVisualBasic || previousChar != '=' || nextChar != '\0')
							{
								if (!App.IsCSharp || previousChar != '=' || nextChar != ';')
								{
									if (previousChar != '|' || TextHelper.EndsWith(previousText, @"||"))
									{
										if (previousChar != '&' || TextHelper.EndsWith(previousText, @"&&"))
										{
											if (nextChar != '|' || TextHelper.StartsWith(nextText, @"||"))
											{
												if (nextChar != '&' || TextHelper.StartsWith(nextText, @"&&"))
												{
													if (!TextHelper.EndsWith(previousText, @".Equals("))
													{
														if ((!App.IsVisualBasic || previousChar != ')')
															&& !StringHelper.MatchesAt(text, endIndex, @" As ", false, true, true)
															&& (!App.IsCSharp || previousChar != '>'))
														{
															// "if (opt)" passes every check, since '(' and ')'
															// are not excluded, and becomes "if (opt.HasValue)".
															if (endIndex == text.Length)
																text = text + @".HasValue";
															else
																text = text.Insert(endIndex, @".HasValue");
														}
													}
												}
											}
										}
									}
								}
							}
						}
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Rewrites each call of functionName with exactly two arguments to the framework string
	/// comparison with its ignore-case flag set: "name(a, b)" becomes "string.Compare(a, b, true)"
	/// in C# or "String.Compare(a, b, True)" in Visual Basic.
	/// </summary>
	public static void ConvertCaseInsensitiveCompare(ref string text, string functionName)
	{
		int index = -1;
		while ((index = StringHelper.IndexOfCode(text, functionName, index + 1, true)) > -1)
		{
			if (App.IsCanceled)
				return;

			// Only a use followed by '(' counts as a call; other mentions of the name are skipped.
			if (StringHelper.NextNonSpaceChar(text, index + functionName.Length) == '(')
			{
				int statementStartIndex = text.IndexOf('(', index);
				string arguments = BracketHelper.GetBracketContents(text, statementStartIndex);
				if (arguments.Length > 0)
				{
					string[] argumentsArray = StringHelper.SplitTopLevel(arguments, ',', false);
					if (argumentsArray.Length == 2)
					{
						int statementEndIndex = BracketHelper.FindMatchingParenthesis(text, statementStartIndex);
						if (statementEndIndex > -1)
						{
							if (App.IsVisualBasic)
							{
								// The flag is inserted before the closing parenthesis first,
								// because that position lies after the name and stays valid only
								// while the name still has its old length.
								text = text.Insert(statementEndIndex, ", True");
								text = StringHelper.ReplaceAt(text, index, functionName.Length, @"String.Compare");
							}
							else if (App.IsCSharp)
							{
								text = text.Insert(statementEndIndex, ", true");
								text = StringHelper.ReplaceAt(text, index, functionName.Length, @"string.Compare");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps a three-argument range compare call to the six-argument String.Compare form. An
	/// argument written as arr[i] splits into array and start index; otherwise the start is 0. For
	/// example, (a, b[2], n) becomes (a, 0, b, 2, n, true), which ignores case.
	/// </summary>
	public static void ConvertCaseInsensitiveRangeCompare(ref string text, string functionName)
	{
		int index = -1;
		while ((index = StringHelper.IndexOfCode(text, functionName, index + 1, true)) > -1)
		{
			if (App.IsCanceled)
				return;

			if (StringHelper.NextNonSpaceChar(text, index + functionName.Length) == '(')
			{
				int statementStartIndex = text.IndexOf('(', index);
				string arguments = BracketHelper.GetBracketContents(text, statementStartIndex);
				if (arguments.Length > 0)
				{
					string[] argumentsArray = StringHelper.SplitTopLevel(arguments, ',', false);
					if (argumentsArray.Length == 3)
					{
						int statementEndIndex = BracketHelper.FindMatchingParenthesis(text, statementStartIndex);
						if (statementEndIndex > -1)
						{
							// Outer parentheses are removed so that an argument written as
							// "(b[2])" can still be split into array and index.
							argumentsArray[0] = ExpressionHelper.RemoveOuterParentheses(argumentsArray[0].Trim());
							argumentsArray[1] = ExpressionHelper.RemoveOuterParentheses(argumentsArray[1].Trim());

							string array1;
							string index1;
							if (!ConsoleInputConversion.TrySplitArrayIndex(argumentsArray[0], out array1, out index1))
							{
								array1 = argumentsArray[0].Trim();
								index1 = "0";
							}

							string array2;
							string index2;
							if (!ConsoleInputConversion.TrySplitArrayIndex(argumentsArray[1], out array2, out index2))
							{
								array2 = argumentsArray[1].Trim();
								index2 = "0";
							}

							// The three-argument call is rebuilt in the order array1, start1,
							// array2, start2, length.
							string functionArguments = array1 + ", " + index1 + ", " + array2 + ", " + index2 + ", " + argumentsArray[2].Trim();
							if (App.IsVisualBasic)
							{
								// The whole call, from the function name through its closing
								// parenthesis, is replaced.
								text = StringHelper.ReplaceAt(text, index, 1 + statementEndIndex - index, @"String.Compare(" + functionArguments + ", True)");
							}
							else
							{
								text = StringHelper.ReplaceAt(text, index, 1 + statementEndIndex - index, @"string.Compare(" + functionArguments + ", true)");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns zero-argument console key-read calls into System.Console.ReadKey(), after stripping
	/// any std:: prefix from the name. Returns true if at least one call was rewritten.
	/// </summary>
	public static bool ConvertReadKeyFunction(ref string text, string functionName)
	{
		text = StringHelper.ReplaceWholeWord(text, "std::" + functionName, functionName, true, true);

		bool result = false;
		int index = -1;
		while ((index = StringHelper.IndexOfCode(text, functionName, index + 1, true)) > -1)
		{
			if (App.IsCanceled)
				return false;

			if (StringHelper.NextNonSpaceChar(text, index + functionName.Length) == '(')
			{
				int statementStartIndex = text.IndexOf('(', index);
				string arguments = BracketHelper.GetBracketContents(text, statementStartIndex);
				// Calls with any arguments are not touched; only an empty argument list matches.
				if (arguments.Length == 0)
				{
					int statementEndIndex = BracketHelper.FindMatchingParenthesis(text, statementStartIndex);
					if (statementEndIndex != -1)
					{
						// When non-blank text comes before the call its result is used as a value,
						// so ".KeyChar" is appended to yield the character; a bare statement such
						// as "getch();" gets no suffix.
						if (index > 0 && text.Substring(0, index).TrimStart().Length > 0)
						{
							text = text.Insert(statementEndIndex + 1, ".KeyChar");
						}

						// For getch the ReadKey argument is set to true, the intercept flag, so
						// the pressed key is not echoed; the echoing variant gets no argument.
						if (functionName == @"getch")
						{
							if (App.IsVisualBasic)
								text = text.Insert(statementStartIndex + 1, @"True");
							else
								text = text.Insert(statementStartIndex + 1, @"true");
						}

						// Edits run from right to left (suffix, argument, then name) so each
						// earlier index is still correct when it is used.
						text = StringHelper.ReplaceAt(text, index, functionName.Length, @"System.Console.ReadKey");
						result = true;
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Rewrites the call of functionName at functionIndex when it has one to three arguments: the
	/// first argument is turned into a char array and the function name is replaced by replacement.
	/// An empty argument list or four or more arguments leave the text unchanged.
	/// </summary>
	public static void ConvertCharArrayFunction(ref string text, int functionIndex, string functionName, string replacement)
	{
		if (StringHelper.NextNonSpaceChar(text, functionIndex + functionName.Length) == '(')
		{
			int leftParenthIndex = text.IndexOf('(', functionIndex);
			string parameters = BracketHelper.GetBracketContents(text, leftParenthIndex);
			if (parameters.Length == 0)
				return;
			string[] parametersArray = StringHelper.SplitTopLevel(parameters, ',', false);
			if (parametersArray.Length < 4)
			{
				string newParameters = "";
				for (int i = 0; i < parametersArray.Length; ++i)
				{
					if (i == 0)
					{
						string firstArgument = parametersArray[0].Trim();

						// An identifier gets .ToCharArray() directly; any other expression is
						// first passed through System.Convert.ToString and wrapped in parentheses,
						// so "s + t" becomes "(System.Convert.ToString(s + t)).ToCharArray()".
						if (IdentifierHelper.IsIdentifier(firstArgument))
							newParameters += firstArgument + @".ToCharArray()";
						else
							newParameters += @"(System.Convert.ToString(" + firstArgument + ")).ToCharArray()";
					}
					else
					{
						newParameters += @", ";
						newParameters += parametersArray[i].Trim();
					}
				}
				int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
				if (rightParenthIndex > -1)
				{
					// The argument list is replaced before the name so leftParenthIndex and
					// rightParenthIndex stay valid; the name replacement then works at
					// functionIndex, which lies in front of both.
					text = StringHelper.ReplaceAt(text, leftParenthIndex + 1, rightParenthIndex - leftParenthIndex - 1, newParameters);
					text = StringHelper.ReplaceAt(text, functionIndex, functionName.Length, replacement);
				}
			}
		}
	}

	/// <summary>
	/// When the variable at startIndex..endIndex is the only argument of a call, maps
	/// complex-number functions to System.Numerics.Complex: imag, real and arg become the
	/// Imaginary, Real and Phase properties, and the listed math functions become Complex static
	/// methods. startIndex and endIndex are moved to follow the variable in the new text.
	/// </summary>
	public static void ConvertComplexFunctions(ref string text, string variableName, ref int startIndex, ref int endIndex)
	{
		if (startIndex > 0 && StringHelper.PreviousNonSpaceChar(text, startIndex - 1) == '(' && endIndex < text.Length && StringHelper.NextNonSpaceChar(text, endIndex) == ')')
		{
			// The nearest '(' at or before the variable opens the call whose name is read just
			// before it.
			int leftParenthIndex = text.LastIndexOf('(', startIndex);
			string functionName = IdentifierHelper.GetQualifiedNameBefore(text, leftParenthIndex - 1);
			if (functionName.Length > 0)
			{
				int functionNameIndex = TextHelper.LastIndexOfOutsideStrings(text, functionName, leftParenthIndex - 1);

				// The three flags exclude one another, so at most one property rewrite applies.
				bool isImaginary = functionName == "imag" || functionName == "std::imag";
				bool isReal = !isImaginary && (functionName == "real" || functionName == "std::real");
				bool isArg = !isImaginary && !isReal && (functionName == "arg" || functionName == "std::arg");

				if (isImaginary || isReal || isArg)
				{
					int closingParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
					if (closingParenthIndex > -1)
					{
						string arguments = BracketHelper.GetBracketContents(text, leftParenthIndex, closingParenthIndex);

						if (arguments.Length > 0 && StringHelper.SplitTopLevel(arguments, ',', false).Length == 1)
						{
							// "std::real(z)" becomes "z.Real"; the span from the function name
							// through ')' is replaced, so the variable now starts at
							// functionNameIndex.
							if (isImaginary)
								text = StringHelper.ReplaceAt(text, functionNameIndex, 1 + closingParenthIndex - functionNameIndex, arguments + ".Imaginary");
							else if (isReal)
								text = StringHelper.ReplaceAt(text, functionNameIndex, 1 + closingParenthIndex - functionNameIndex, arguments + ".Real");
							else if (isArg)
								text = StringHelper.ReplaceAt(text, functionNameIndex, 1 + closingParenthIndex - functionNameIndex, arguments + ".Phase");

							startIndex = functionNameIndex;
							endIndex = startIndex + variableName.Length;
						}
					}
					// For imag, real and arg the method returns even when the call could not be
					// rewritten, so they never reach the static-method mapping.
					return;
				}

				string replacement;

				// Plain, std:: and already-converted Math spellings all map to the same Complex
				// method; names not listed leave the text unchanged.
				switch (functionName)
				{
					case @"abs":
					case @"std::abs":
					case @"Math.Abs":
					case @"System.Math.Abs":
						replacement = @"System.Numerics.Complex.Abs";
						break;
					case @"conj":
					case @"std::conj":
						replacement = @"System.Numerics.Complex.Conjugate";
						break;
					case @"cos":
					case @"std::cos":
					case @"Math.Cos":
					case @"System.Math.Cos":
						replacement = @"System.Numerics.Complex.Cos";
						break;
					case @"cosh":
					case @"std::cosh":
					case @"Math.Cosh":
					case @"System.Math.Cosh":
						replacement = @"System.Numerics.Complex.Cosh";
						break;
					case @"exp":
					case @"std::exp":
					case @"Math.Exp":
					case @"System.Math.Exp":
						replacement = @"System.Numerics.Complex.Exp";
						break;
					case @"log":
					case @"std::log":
					case @"Math.Log":
					case @"System.Math.Log":
						replacement = @"System.Numerics.Complex.Log";
						break;
					case @"log10":
					case @"std::log10":
					case @"Math.Log10":
					case @"System.Math.Log10":
						replacement = @"System.Numerics.Complex.Log10";
						break;
					case @"pow":
					case @"std::pow":
					case @"Math.Pow":
					case @"System.Math.Pow":
						replacement = @"System.Numerics.Complex.Pow";
						break;
					case @"sin":
					case @"std::sin":
					case @"Math.Sin":
					case @"System.Math.Sin":
						replacement = @"System.Numerics.Complex.Sin";
						break;
					case @"sinh":
					case @"std::sinh":
					case @"Math.Sinh":
					case @"System.Math.Sinh":
						replacement = @"System.Numerics.Complex.Sinh";
						break;
					case @"sqrt":
					case @"std::sqrt":
					case @"Math.Sqrt":
					case @"System.Math.Sqrt":
						replacement = @"System.Numerics.Complex.Sqrt";
						break;
					case @"tan":
					case @"std::tan":
					case @"Math.Tan":
					case @"System.Math.Tan":
						replacement = @"System.Numerics.Complex.Tan";
						break;
					case @"tanh":
					case @"std::tanh":
					case @"Math.Tanh":
					case @"System.Math.Tanh":
						replacement = @"System.Numerics.Complex.Tanh";
						break;
					default:
						replacement = "";
						break;
				}

				if (replacement.Length > 0)
				{
					text = StringHelper.ReplaceAt(text, functionNameIndex, functionName.Length, replacement);

					// Only the name is replaced, so the variable shifts by the change in length:
					// "sqrt(z)" becomes "System.Numerics.Complex.Sqrt(z)", a shift of 28 - 4 = 24,
					// moving z from 5 to 29.
					int diffLength = replacement.Length - functionName.Length;
					startIndex = startIndex + diffLength;
					endIndex = endIndex + diffLength;
				}
			}
		}
	}

	/// <summary>
	/// Converts the first whole-word printfName call to System.Console.Write, but only when the
	/// call starts the text or is the right side of an '=' assignment. A single argument is passed
	/// through as is; otherwise the format string must be a literal, and its % specifiers become
	/// composite placeholders. Returns true when the text was rewritten.
	/// </summary>
	private static bool ConvertPrintf(ref string text, string printfName, bool convertDelegateAssignments)
	{
		int indexOfPrintf = StringHelper.IndexOfWholeWord(text, printfName, 0, false, true);
		if (indexOfPrintf > -1)
		{
			bool startsStatement = StringHelper.MatchesAt(text, 0, printfName, true, false, true);
			bool isAssignedToDelegate = false;
			if (!startsStatement && StringHelper.PreviousNonSpaceChar(text, indexOfPrintf - 1) == '=')
			{
				int equalIndex = text.LastIndexOf('=', indexOfPrintf);
				string lValue = text.Substring(0, equalIndex).Trim();

				// The assignment form is accepted for any target when convertDelegateAssignments
				// is set, and otherwise only when the target is a plain identifier.
				if (convertDelegateAssignments || IdentifierHelper.IsIdentifier(lValue))
					isAssignedToDelegate = true;
			}
			if ((startsStatement || isAssignedToDelegate) && StringHelper.NextNonSpaceChar(text, indexOfPrintf + printfName.Length) == '(')
			{
				int leftParenthIndex = text.IndexOf('(', indexOfPrintf);
				string parameters = BracketHelper.GetBracketContents(text, leftParenthIndex);
				if (parameters.Length == 0)
					return false;
				string[] parametersArray = StringHelper.SplitTopLevel(parameters, ',', false);
				if (parametersArray.Length == 1)
				{
					text = StringHelper.ReplaceAt(text, indexOfPrintf, printfName.Length, "System.Console.Write");

					// The assignment target is dropped and the call kept with the original leading
					// whitespace: "n = printf(s)" becomes "System.Console.Write(s)". indexOfPrintf
					// is still valid because the name replacement happened at that same index.
					if (isAssignedToDelegate)
						text = StringHelper.GetLeadingWhitespace(text) + text.Substring(indexOfPrintf);

					return true;
				}
				else if (parametersArray.Length < 2 && TextHelper.IndexOfOutsideStrings(parametersArray[0], "%%") == -1)
				{
					return false;
				}
				string formatArgument = parametersArray[0].Trim();
				// A non-literal format cannot be rewritten, except in Visual Basic when it starts
				// with ControlChars.Lf.
				if (!TextHelper.StartsWith(formatArgument, @""""))
				{
					if (App.IsVisualBasic)
					{
						if (!TextHelper.StartsWith(formatArgument, @"ControlChars.Lf"))
							return false;
					}
					else
					{
						return false;
					}
				}
				string newFormatSpecifier = formatArgument;
				// Literal braces are doubled because composite format strings treat single braces
				// as placeholder delimiters: "{%d}" ends up as "{{{0:D}}}".
				newFormatSpecifier = newFormatSpecifier.Replace("{", "{{");
				newFormatSpecifier = newFormatSpecifier.Replace("}", "}}");
				int formatPlaceHolderIndex = 0;
				int percentagePos = -1;
				while ((percentagePos = newFormatSpecifier.IndexOf('%', percentagePos + 1)) > -1)
				{
					if (App.IsCanceled)
						return false;

					// "%%" is reduced to a single '%' by deleting the second character; the next
					// search starts after the kept '%', so it is not read as a specifier.
					if (newFormatSpecifier[percentagePos + 1] == '%')
					{
						newFormatSpecifier = newFormatSpecifier.Remove(percentagePos + 1, 1);
					}
					else
					{
						// The specifier is replaced in place by a placeholder, which holds no '%',
						// so the next search from percentagePos + 1 moves past it; the placeholder
						// number counts up from 0 in argument order.
						ConvertFormatSpecifier(ref newFormatSpecifier, percentagePos, formatPlaceHolderIndex);
						++formatPlaceHolderIndex;
					}
				}
				int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
				if (rightParenthIndex == -1)
					return false;
				// Every occurrence of the original format text in the statement is replaced by the
				// converted one, and then the function name is replaced.
				text = StringHelper.ReplaceAll(text, formatArgument, newFormatSpecifier, false, false, true);
				text = StringHelper.ReplaceAt(text, indexOfPrintf, printfName.Length, @"System.Console.Write");

				if (isAssignedToDelegate)
					text = StringHelper.GetLeadingWhitespace(text) + text.Substring(indexOfPrintf);

				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Converts sprintf-family calls to assignments that build the string. sprintf and std::sprintf
	/// take (buffer, format, args); the other names are handled with a size argument at position 1
	/// and the format at position 2. Accepts calls that start the text, "n = sprintf(...)" and "n =
	/// n + sprintf(...)"; in the assignment forms a line setting n to the buffer's length is
	/// inserted after the current line.
	/// </summary>
	private static void ConvertSprintf(ref string text, string sprintfName, List<string> lines, ref int lineNumber, ref bool usesCharConversion, bool convertDelegateAssignments)
	{
		int indexOfSprintf = StringHelper.IndexOfWholeWord(text, sprintfName, 0, false, true);
		if (indexOfSprintf > -1)
		{
			bool startsStatement = StringHelper.MatchesAt(text, 0, sprintfName, true, false, true);
			bool isAssignedToDelegate = false;
			string delegateName = "";
			if (!startsStatement)
			{
				char previousLetter = StringHelper.PreviousNonSpaceChar(text, indexOfSprintf - 1);
				if (previousLetter == '=')
				{
					int equalIndex = text.LastIndexOf('=', indexOfSprintf);
					string lValue = text.Substring(0, equalIndex).Trim();

					if (convertDelegateAssignments || IdentifierHelper.IsIdentifier(lValue))
					{
						isAssignedToDelegate = true;
						delegateName = lValue;
					}
				}
				else if (previousLetter == '+')
				{
					int plusIndex = text.LastIndexOf('+', indexOfSprintf);
					int equalIndex = text.LastIndexOf('=', plusIndex);
					if (equalIndex > -1)
					{
						string lValue = text.Substring(equalIndex + 1, plusIndex - equalIndex - 1).Trim();
						// The '+' form is accepted only when, with whitespace removed, everything
						// before the '+' reads "n=n", that is an accumulating count.
						if (TextHelper.RemoveWhitespace(text.Substring(0, plusIndex)) == lValue + @"=" + lValue)
						{
							if (convertDelegateAssignments || IdentifierHelper.IsIdentifier(lValue))
							{
								isAssignedToDelegate = true;
								delegateName = lValue;
							}
						}
					}
				}
			}
			if ((startsStatement || isAssignedToDelegate) && StringHelper.NextNonSpaceChar(text, indexOfSprintf + sprintfName.Length) == '(')
			{
				int leftParenthIndex = text.IndexOf('(', indexOfSprintf);
				string parameters = BracketHelper.GetBracketContents(text, leftParenthIndex);
				if (parameters.Length == 0)
					return;
				string[] parametersArray = StringHelper.SplitTopLevel(parameters, ',', false);
				if (sprintfName == @"sprintf" || sprintfName == @"std::sprintf")
				{
					// A two-argument sprintf statement is a plain copy: "sprintf(buf, s);" becomes
					// "buf = s;" in C#, with no semicolon in Visual Basic.
					if (parametersArray.Length == 2)
					{
						if (startsStatement)
						{
							if (App.IsVisualBasic)
							{
								text = StringHelper.GetLeadingWhitespace(text) + parametersArray[0].Trim() + " = " + parametersArray[1].Trim();
							}
							else
							{
								text = StringHelper.GetLeadingWhitespace(text) + parametersArray[0].Trim() + " = " + parametersArray[1].Trim() + ";";
							}
							return;
						}
					}
				}
				else if (parametersArray.Length == 3)
				{
					if (startsStatement)
					{
						if (App.IsVisualBasic)
						{
							text = StringHelper.GetLeadingWhitespace(text) + parametersArray[0].Trim() + " = " + parametersArray[2].Trim();
						}
						else
						{
							text = StringHelper.GetLeadingWhitespace(text) + parametersArray[0].Trim() + " = " + parametersArray[2].Trim() + ";";
						}
						return;
					}
				}
				int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
				if (rightParenthIndex == -1)
				{
					return;
				}
				bool expectsFormatString;

				// A format string is expected when there are three or more arguments or the first
				// argument holds "%%"; otherwise the remaining arguments are just passed on.
				if (parametersArray.Length >= 3 || TextHelper.IndexOfOutsideStrings(parametersArray[0], "%%") > -1)
				{
					expectsFormatString = true;
				}
				else
				{
					expectsFormatString = false;
				}
				string newParameters;

				if (expectsFormatString)
				{
					string formatArgument;
					// The format argument sits at index 1 for sprintf and at index 2 for the sized
					// variants.
					if (sprintfName == @"sprintf" || sprintfName == @"std::sprintf")
					{
						formatArgument = parametersArray[1].Trim();
					}
					else
					{
						formatArgument = parametersArray[2].Trim();
					}

					if (!TextHelper.StartsWith(formatArgument, @""""))
					{
						if (App.IsVisualBasic)
						{
							if (!TextHelper.StartsWith(formatArgument, "ControlChars.Lf"))
								return;
						}
						else
						{
							return;
						}
					}
					string newFormatSpecifier = formatArgument;
					newFormatSpecifier = newFormatSpecifier.Replace("{", "{{");
					newFormatSpecifier = newFormatSpecifier.Replace("}", "}}");
					int formatPlaceHolderIndex = 0;
					int percentagePos = -1;
					while ((percentagePos = newFormatSpecifier.IndexOf('%', percentagePos + 1)) > -1)
					{
						if (App.IsCanceled)
							return;

						if (newFormatSpecifier[percentagePos + 1] == '%')
						{
							newFormatSpecifier = newFormatSpecifier.Remove(percentagePos + 1, 1);
						}
						else
						{
							ConvertFormatSpecifier(ref newFormatSpecifier, percentagePos, formatPlaceHolderIndex);
							++formatPlaceHolderIndex;
						}
					}

					newParameters = newFormatSpecifier;

					// Arguments after the format are appended; for the sized names index 2 is the
					// format itself and is skipped. A whole-number literal is wrapped in
					// System.Convert.ToChar and usesCharConversion is set.
					for (int i = 2; i < parametersArray.Length; ++i)
					{
						if ((sprintfName == @"sprintf") || (sprintfName == @"std::sprintf") || i != 2)
						{
							string parameter = parametersArray[i].Trim();
							if (NumberHelper.IsNumber(parameter) && parameter.IndexOf('.') == -1)
							{
								parameter = @"System.Convert.ToChar(" + parameter + ")";
								usesCharConversion = true;
							}
							newParameters += ", " + parameter;
						}
					}
				}
				else
				{
					newParameters = "";
					// Without a format, the arguments after the buffer are joined, skipping index
					// 1 for the sized names because it holds the size.
					for (int i = 1; i < parametersArray.Length; ++i)
					{
						if ((sprintfName == @"sprintf") || (sprintfName == @"std::sprintf") || i != 1)
						{
							string parameter = parametersArray[i].Trim();
							if (NumberHelper.IsNumber(parameter) && parameter.IndexOf('.') == -1)
							{
								parameter = @"System.Convert.ToChar(" + parameter + ")";
								usesCharConversion = true;
							}

							if (newParameters.Length > 0)
								newParameters += ", ";
							newParameters += parameter;
						}
					}
				}

				// The argument list is replaced so the buffer and size no longer appear in it:
				// "sprintf(buf, "%d", x)" now has ("{0:D}", x) as its arguments.
				text = StringHelper.ReplaceAt(text, leftParenthIndex + 1, rightParenthIndex - leftParenthIndex - 1, newParameters);

				string targetName = parametersArray[0].Trim();
				targetName = ExpressionHelper.RemoveOuterParentheses(targetName);

				string newStatement = "";

				// A target written as "buf + n" means writing at an offset: the result becomes
				// "buf = buf.Substring(0, n) + string.Format", keeping the first n characters.
				int pos = StringHelper.IndexOfWholeWord(targetName, '+', 0);

				if (pos > -1)
				{
					string bufferName = targetName.Substring(0, pos).Trim();
					if (IdentifierHelper.IsIdentifier(bufferName))
					{
						string bufferOffset = targetName.Substring(pos + 1).Trim();

						if (App.IsVisualBasic)
						{
							newStatement = bufferName + @" = " + bufferName + @".Substring(0, " + bufferOffset + @") + String.Format";
						}
						else
						{
							newStatement = bufferName + @" = " + bufferName + @".Substring(0, " + bufferOffset + @") + string.Format";
						}

						targetName = bufferName;
					}
				}

				if (newStatement.Length == 0)
				{
					if (App.IsVisualBasic)
					{
						newStatement = targetName + @" = String.Format";
					}
					else
					{
						newStatement = targetName + @" = string.Format";
					}
				}
				// The function name is replaced by the assignment prefix, giving for example "buf
				// = string.Format("{0:D}", x)".
				text = StringHelper.ReplaceAt(text, indexOfSprintf, sprintfName.Length, newStatement);

				if (isAssignedToDelegate)
				{
					text = StringHelper.GetLeadingWhitespace(text) + text.Substring(indexOfSprintf);
					// lineNumber is advanced to the inserted length line, so the caller carries on
					// after it.
					lineNumber = lineNumber + 1;
					lines.Insert(lineNumber, StringHelper.IndentUnit + delegateName + @" = " + targetName + @".Length;");
				}
			}
		}
	}

	/// <summary>
	/// Converts fprintf-family calls whose stream argument is stdout or stderr to
	/// System.Console.Out.Write or System.Console.Error.Write; other streams are left alone. The
	/// assignment and format handling match ConvertPrintf, with the format at argument index 1.
	/// Returns true when the text was rewritten.
	/// </summary>
	private static bool ConvertFprintf(ref string text, string fprintfName, bool convertDelegateAssignments)
	{
		int indexOfFprintf = StringHelper.IndexOfWholeWord(text, fprintfName, 0, false, true);
		if (indexOfFprintf > -1)
		{
			bool startsStatement = StringHelper.MatchesAt(text, 0, fprintfName, true, false, true);

			bool isAssignedToDelegate = false;
			if (!startsStatement && StringHelper.PreviousNonSpaceChar(text, indexOfFprintf - 1) == '=')
			{
				int equalIndex = text.LastIndexOf('=', indexOfFprintf);
				string lValue = text.Substring(0, equalIndex).Trim();

				if (convertDelegateAssignments || IdentifierHelper.IsIdentifier(lValue))
					isAssignedToDelegate = true;
			}
			if ((startsStatement || isAssignedToDelegate) && StringHelper.NextNonSpaceChar(text, indexOfFprintf + fprintfName.Length) == '(')
			{
				int leftParenthIndex = text.IndexOf('(', indexOfFprintf);
				string parameters = BracketHelper.GetBracketContents(text, leftParenthIndex);
				if (parameters.Length == 0)
					return false;
				string[] parametersArray = StringHelper.SplitTopLevel(parameters, ',', false);
				if (parametersArray.Length < 2)
					return false;
				string consoleCommand;
				switch (parametersArray[0].Trim())
				{
					case @"stdout":
						consoleCommand = @"System.Console.Out.Write";
						break;
					case @"stderr":
						consoleCommand = @"System.Console.Error.Write";
						break;
					default:
						return false;
				}
				// With only a stream and one more argument there is nothing to format: the stream
				// is removed and the name swapped.
				if (parametersArray.Length == 2)
				{
					// The stream argument is removed while the old name is still in the text,
					// because RemoveStandardStreamArgument finds it by that name.
					RemoveStandardStreamArgument(ref text, fprintfName);
					text = StringHelper.ReplaceAt(text, indexOfFprintf, fprintfName.Length, consoleCommand);

					if (isAssignedToDelegate)
						text = StringHelper.GetLeadingWhitespace(text) + text.Substring(indexOfFprintf);

					return true;
				}
				else if (parametersArray.Length < 3 && TextHelper.IndexOfOutsideStrings(parametersArray[1], "%%") == -1)
				{
					return false;
				}
				string formatArgument = parametersArray[1].Trim();
				if (!TextHelper.StartsWith(formatArgument, @""""))
				{
					if (App.IsVisualBasic)
					{
						if (!TextHelper.StartsWith(formatArgument, "ControlChars.Lf"))
							return false;
					}
					else
					{
						return false;
					}
				}
				// Braces are doubled and %% is reduced exactly as in ConvertPrintf, so output
				// literals survive composite formatting.
				string newFormatSpecifier = formatArgument;
				newFormatSpecifier = newFormatSpecifier.Replace("{", "{{");
				newFormatSpecifier = newFormatSpecifier.Replace("}", "}}");
				int formatPlaceHolderIndex = 0;
				int percentagePos = -1;
				while ((percentagePos = newFormatSpecifier.IndexOf('%', percentagePos + 1)) > -1)
				{
					if (App.IsCanceled)
						return false;

					if (newFormatSpecifier[percentagePos + 1] == '%')
					{
						newFormatSpecifier = newFormatSpecifier.Remove(percentagePos + 1, 1);
					}
					else
					{
						ConvertFormatSpecifier(ref newFormatSpecifier, percentagePos, formatPlaceHolderIndex);
						++formatPlaceHolderIndex;
					}
				}
				int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
				if (rightParenthIndex == -1)
					return false;
				text = StringHelper.ReplaceAll(text, formatArgument, newFormatSpecifier, false, false, true);

				RemoveStandardStreamArgument(ref text, fprintfName);
				text = StringHelper.ReplaceAt(text, indexOfFprintf, fprintfName.Length, consoleCommand);

				if (isAssignedToDelegate)
					text = StringHelper.GetLeadingWhitespace(text) + text.Substring(indexOfFprintf);

				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Removes a leading stdout or stderr argument written as "(stdout, " or "(stdout,"; other
	/// spacing, such as a space before the comma, is not matched.
	/// </summary>
	private static void RemoveStandardStreamArgument(ref string text, string fprintfName)
	{
		text = StringHelper.ReplaceAll(text, fprintfName + "(stdout, ", fprintfName + "(", true, false, true);
		text = StringHelper.ReplaceAll(text, fprintfName + "(stdout,", fprintfName + "(", true, false, true);
		text = StringHelper.ReplaceAll(text, fprintfName + "(stderr, ", fprintfName + "(", true, false, true);
		text = StringHelper.ReplaceAll(text, fprintfName + "(stderr,", fprintfName + "(", true, false, true);
	}

	/// <summary>
	/// Converts a one-argument character write call to Console.Write, passing the argument as a
	/// character so that an int value is written as its character.
	/// </summary>
	private static bool ConvertPutchar(ref string text, string functionName)
	{
		// Stripping any std:: prefix first lets one search loop handle both spellings.
		text = StringHelper.ReplaceWholeWord(text, "std::" + functionName, functionName, true, true);

		bool result = false;
		int index = -1;
		while ((index = StringHelper.IndexOfCode(text, functionName, index + 1, true)) > -1)
		{
			if (App.IsCanceled)
				return false;

			if (StringHelper.NextNonSpaceChar(text, index + functionName.Length) == '(')
			{
				int leftParenthIndex = text.IndexOf('(', index);
				int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
				if (rightParenthIndex > -1)
				{
					string argument = BracketHelper.GetBracketContents(text, leftParenthIndex, rightParenthIndex);
					if (argument.Length > 0 && StringHelper.SplitTopLevel(argument, ',', false).Length == 1)
					{
						// The argument is wrapped before the name is replaced, so leftParenthIndex
						// and rightParenthIndex are still valid for the first edit.
						text = StringHelper.ReplaceAt(text, leftParenthIndex + 1, rightParenthIndex - leftParenthIndex - 1, @"System.Convert.ToChar(" + argument.Trim() + ")");
						text = StringHelper.ReplaceAt(text, index, functionName.Length, @"System.Console.Write");
						result = true;
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Applies the console I/O rewrites to one statement in a fixed order: printf, fprintf,
	/// sprintf, scanf, then the simple get/put calls and the cursor and screen calls. Unqualified
	/// names are only handled when the std namespace is in use; std:: forms always are. A function
	/// the user defined with the same name and argument count is left alone. Returns true if any
	/// rewrite was reported.
	/// </summary>
	public static bool ConvertStandardIO(ref string text, List<string> lines, ref int lineNumber, bool convertDelegateAssignments, out bool usesCharConversion)
	{
		usesCharConversion = false;

		bool result = false;
		bool unqualifiedStdNames = CodeAnalysis.UsesStdNamespace("");

		if (unqualifiedStdNames)
		{
			if (ConvertPrintf(ref text, @"printf", convertDelegateAssignments))
				result = true;
			if (ConvertPrintf(ref text, @"printf_s", convertDelegateAssignments))
				result = true;
			if (ConvertPrintf(ref text, @"wprintf", convertDelegateAssignments))
				result = true;
			if (ConvertPrintf(ref text, @"wprintf_s", convertDelegateAssignments))
				result = true;
		}
		if (ConvertPrintf(ref text, @"std::printf", convertDelegateAssignments))
			result = true;
		if (ConvertPrintf(ref text, @"std::printf_s", convertDelegateAssignments))
			result = true;
		if (ConvertPrintf(ref text, @"std::wprintf", convertDelegateAssignments))
			result = true;
		if (ConvertPrintf(ref text, @"std::wprintf_s", convertDelegateAssignments))
			result = true;

		if (unqualifiedStdNames)
		{
			if (ConvertFprintf(ref text, @"fprintf", convertDelegateAssignments))
				result = true;
			if (ConvertFprintf(ref text, @"fprintf_s", convertDelegateAssignments))
				result = true;
		}
		if (ConvertFprintf(ref text, @"std::fprintf", convertDelegateAssignments))
			result = true;
		if (ConvertFprintf(ref text, @"std::fprintf_s", convertDelegateAssignments))
			result = true;

		if (unqualifiedStdNames)
		{
			// The sprintf converters take result as their usesCharConversion argument, so they set
			// result only when they wrap a number in a character conversion.
			ConvertSprintf(ref text, @"sprintf", lines, ref lineNumber, ref result, convertDelegateAssignments);
			ConvertSprintf(ref text, @"sprintf_s", lines, ref lineNumber, ref result, convertDelegateAssignments);
			ConvertSprintf(ref text, @"wsprintf", lines, ref lineNumber, ref result, convertDelegateAssignments);
			ConvertSprintf(ref text, @"wsprintf_s", lines, ref lineNumber, ref result, convertDelegateAssignments);
		}
		ConvertSprintf(ref text, @"std::sprintf", lines, ref lineNumber, ref result, convertDelegateAssignments);
		ConvertSprintf(ref text, @"std::sprintf_s", lines, ref lineNumber, ref result, convertDelegateAssignments);
		ConvertSprintf(ref text, @"std::wsprintf", lines, ref lineNumber, ref result, convertDelegateAssignments);
		ConvertSprintf(ref text, @"std::wsprintf_s", lines, ref lineNumber, ref result, convertDelegateAssignments);

		// && binds tighter than ||, so this reads (unqualifiedStdNames && scanf) || std::scanf; if
		// either converts, the ConsoleInput helper class is required and the method returns at
		// once, skipping every later rewrite.
		if (unqualifiedStdNames && ConsoleInputConversion.ConvertScanf(ref text, @"scanf", lines, ref lineNumber) || ConsoleInputConversion.ConvertScanf(ref text, @"std::scanf", lines, ref lineNumber))
		{
			HelperClasses.Require(HelperClass.ConsoleInput);
			usesCharConversion = true;
			return result;
		}

		if (!UserDefinitions.IsUserDefinedFunction(@"puts", @"std", 1))
		{
			if (unqualifiedStdNames && MemberHelper.ReplaceFunctionCall(ref text, @"puts", @"System.Console.WriteLine", 1))
				result = true;
			if (MemberHelper.ReplaceFunctionCall(ref text, @"std::puts", @"System.Console.WriteLine", 1))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"gets", @"std", 1))
		{
			if (unqualifiedStdNames && ConsoleInputConversion.ConvertGets(ref text, @"gets"))
				result = true;
			if (ConsoleInputConversion.ConvertGets(ref text, @"std::gets"))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"cgets", @"std", 1))
		{
			if (unqualifiedStdNames && ConsoleInputConversion.ConvertCgets(ref text, @"cgets"))
				result = true;
			if (ConsoleInputConversion.ConvertCgets(ref text, @"std::cgets"))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"getchar", @"std", 0))
		{
			if (unqualifiedStdNames && MemberHelper.ReplaceFunctionCall(ref text, @"getchar", @"System.Console.Read", 0))
				result = true;
			if (MemberHelper.ReplaceFunctionCall(ref text, @"std::getchar", @"System.Console.Read", 0))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"getwchar", @"std", 0))
		{
			if (unqualifiedStdNames && MemberHelper.ReplaceFunctionCall(ref text, @"getwchar", @"System.Console.Read", 0))
				result = true;
			if (MemberHelper.ReplaceFunctionCall(ref text, @"std::getwchar", @"System.Console.Read", 0))
				result = true;
		}
		// Wide and underscore variants are renamed to getch first so that one ReadKey conversion
		// covers them all.
		text = StringHelper.ReplaceWholeWord(text, "_getwch", "getch", false, true);
		text = StringHelper.ReplaceWholeWord(text, "getwch", "getch", false, true);
		text = StringHelper.ReplaceWholeWord(text, "_getch", "getch", false, true);
		if (!UserDefinitions.IsUserDefinedFunction(@"getch", @"std", 0))
		{
			if (unqualifiedStdNames && ConvertReadKeyFunction(ref text, @"getch"))
				result = true;
			if (ConvertReadKeyFunction(ref text, @"std::getch"))
				result = true;
		}

		// The echoing variants are renamed to getche the same way before conversion.
		text = StringHelper.ReplaceWholeWord(text, "_getwche", "getche", false, true);
		text = StringHelper.ReplaceWholeWord(text, "getwche", "getche", false, true);
		text = StringHelper.ReplaceWholeWord(text, "_getche", "getche", false, true);
		if (!UserDefinitions.IsUserDefinedFunction(@"getche", @"std", 0))
		{
			if (unqualifiedStdNames && ConvertReadKeyFunction(ref text, @"getche"))
				result = true;
			if (ConvertReadKeyFunction(ref text, @"std::getche"))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"putchar", @"std", 1))
		{
			if (unqualifiedStdNames && ConvertPutchar(ref text, @"putchar"))
				result = true;
			if (ConvertPutchar(ref text, @"std::putchar"))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"putwchar", @"std", 1))
		{
			if (unqualifiedStdNames && MemberHelper.ReplaceFunctionCall(ref text, @"putwchar", @"System.Console.Write", 1))
				result = true;
			if (MemberHelper.ReplaceFunctionCall(ref text, @"std::putwchar", @"System.Console.Write", 1))
				result = true;
		}

		// These console calls are checked against user definitions without the std namespace
		// argument and are replaced only when they have the expected argument count.
		if (!UserDefinitions.IsUserDefinedFunction(@"clrscr", 0))
		{
			if (MemberHelper.ReplaceFunctionCall(ref text, @"clrscr", @"System.Console.Clear", 0))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"gotoxy", 2))
		{
			if (MemberHelper.ReplaceFunctionCall(ref text, @"gotoxy", @"System.Console.SetCursorPosition", 2))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"wherex", 0))
		{
			// wherex and wherey become property reads, not method calls, since the cursor position
			// is exposed as Console properties.
			if (MemberHelper.ReplaceFunctionWithProperty(ref text, @"wherex", @"System.Console.CursorLeft"))
				result = true;
		}
		if (!UserDefinitions.IsUserDefinedFunction(@"wherey", 0))
		{
			if (MemberHelper.ReplaceFunctionWithProperty(ref text, @"wherey", @"System.Console.CursorTop"))
				result = true;
		}

		return result;
	}

	/// <summary>
	/// Builds a composite format item "{n[,width][:format]}" from parsed printf parts. For example
	/// "%-5d" gives "{0,-5:D}", "%.2f" gives "{0:f2}", and "%05d" gives "{0:D5}", where the width
	/// becomes the D precision so the number is zero-padded to that many digits.
	/// </summary>
	public static string BuildFormatPlaceholder(int argNumber, string width, char format, string precision, bool isCharOrString, bool leftJustify, bool zeroPad)
	{
		string result = @"{" + argNumber.ToString();
		// Zero padding with 'f' cannot be expressed through digit count, so a note is added and
		// the width falls back to plain alignment: "%08.3f" gives "{0,8:f3}".
		bool unhandledPad = zeroPad && format == 'f';
		if (unhandledPad)
			Notes.Add(NoteType.FormatSpecifierZeroPaddingWithMinimumWidth);
		// The alignment part is written only for space padding, or for the zero padding case that
		// cannot be expressed another way.
		if (width.Length > 0 && (!zeroPad || unhandledPad))
		{
			result += @",";
			if (leftJustify)
				result += @"-";
			result += width;
		}
		if (format != '\0')
			result += @":" + format.ToString();
		if (precision.Length > 0)
		{
			// Precision on %s or %c means a maximum string width, which a composite placeholder
			// cannot set, so a note is added and the precision is dropped.
			if (isCharOrString)
				Notes.Add(NoteType.CantSetMaximumStringWidthInFormatSpecifier);
			else
			{
				if (format == '\0')
					result += @":";
				result += precision;
			}
		}
		// Zero-padded width is appended after the format letter, where it acts as the minimum
		// digit count.
		if (width.Length > 0 && zeroPad && !unhandledPad)
		{
			if (leftJustify)
				result += @"-";
			result += width;
		}
		return result + @"}";
	}

	/// <summary>
	/// Parses the specifier starting at indexOfPercentageSymbol as flags and width, then an
	/// optional ".precision", skips the length modifiers l, L and h, and reads the type letter. The
	/// span from '%' through the type letter is replaced by the placeholder for argumentNumber; an
	/// unknown type letter adds a note and leaves the text unchanged.
	/// </summary>
	private static void ConvertFormatSpecifier(ref string text, int indexOfPercentageSymbol, int argumentNumber)
	{
		bool readingFlagsAndWidth = true;
		bool readingPrecision = false;
		bool readingType = false;
		bool leftJustify = false;
		bool zeroPad = false;

		string width = "";
		string precision = "";
		char formatSpecifier = '\0';

		bool isCharOrString = false;

		int indexLastFormattingCharacter = -1;
		for (int i = indexOfPercentageSymbol + 1; indexOfPercentageSymbol < text.Length; ++i)
		{
			if (readingFlagsAndWidth)
			{
				// '-' asks for left justification and may appear anywhere in the flag and width
				// part.
				if (text[i] == '-')
				{
					leftJustify = true;
					continue;
				}
				// '0' counts as the zero-pad flag only directly after '%'; in "%-05d" it is read
				// as part of the width "05".
				if (i == indexOfPercentageSymbol + 1 && text[i] == '0')
				{
					zeroPad = true;
					continue;
				}

				// A '.' ends the width and starts the precision digits.
				if (text[i] == '.')
				{
					readingFlagsAndWidth = false;
					readingPrecision = true;
					continue;
				}
				if (Char.IsDigit(text[i]))
				{
					width += text[i].ToString();
					continue;
				}
				else
				{
					// The first non-digit ends the width and is examined again below, in the same
					// pass, as a possible type letter.
					readingFlagsAndWidth = false;
					readingType = true;
				}
			}
			if (readingPrecision)
			{
				if (Char.IsDigit(text[i]))
					precision += text[i].ToString();
				else
				{
					// The first non-digit after the precision is likewise examined as the type
					// letter in the same pass.
					readingPrecision = false;
					readingType = true;
				}
			}
			if (readingType)
			{
				// Length modifiers are stepped over, so "%ld" is converted like "%d".
				if (text[i] != 'l' && text[i] != 'L' && text[i] != 'h')
				{
					indexLastFormattingCharacter = i;
					switch (text[i])
					{
						case 'D':
						case 'd':
						case 'i': // i is equivalent to 'd'
						case 'u': // unsigned base 10
							formatSpecifier = 'D';
							break;
						case 'c':
						case 's':
							// %c and %s get no format letter; only alignment and width apply to
							// them.
							isCharOrString = true;
							break;
						case 'e':
							formatSpecifier = 'e';
							break;
						case 'E':
							formatSpecifier = 'E';
							break;
						case 'f':
							formatSpecifier = 'f';
							break;
						case 'F':
							formatSpecifier = 'F';
							break;
						case 'g':
							formatSpecifier = 'g';
							break;
						case 'G':
							formatSpecifier = 'G';
							break;
						case 'x':
							formatSpecifier = 'x';
							break;
						case 'X':
							formatSpecifier = 'X';
							break;
						default:
							Notes.Add(NoteType.FormatSpecifierCannotBeTranslated);
							return;
					}
					break;
				}
			}
		}

		string convertedFormatPlaceHolder = BuildFormatPlaceholder(argumentNumber, width, formatSpecifier, precision, isCharOrString, leftJustify, zeroPad);
		// The replaced length runs from '%' through the type letter: for "%5.2f" at index 0 the
		// span is 1 + 4 - 0 = 5 characters.
		text = StringHelper.ReplaceAt(text, indexOfPercentageSymbol, 1 + indexLastFormattingCharacter - indexOfPercentageSymbol, convertedFormatPlaceHolder);
	}

	/// <summary>
	/// Turns line reads from standard input into ReadLine assignments: "getline(cin, s)" becomes "s
	/// = Console.ReadLine()" and "cin.getline(buf, n)" becomes "buf = Console.ReadLine()". Only
	/// calls with two arguments, or three with a newline delimiter, are rewritten. Returns true if
	/// any call was converted.
	/// </summary>
	public static bool ConvertGetlineToReadLine(ref string text)
	{
		bool result = false;

		text = StringHelper.ReplaceWholeWord(text, "std::getline", "getline", true, true);

		int index = -1;
		while ((index = StringHelper.IndexOfCode(text, "getline", index + 1, true)) > -1)
		{
			if (App.IsCanceled)
				return false;

			if (StringHelper.NextNonSpaceChar(text, index + @"getline".Length) == '(')
			{
				int statementStartIndex = text.IndexOf('(', index);
				string arguments = BracketHelper.GetBracketContents(text, statementStartIndex);
				if (arguments.Length > 0)
				{
					string[] argumentsArray = StringHelper.SplitTopLevel(arguments, ',', false);
					bool delimiterDefaulted = false;
					if (argumentsArray.Length == 2)
					{
						// With two arguments the delimiter is the default newline, which matches
						// what ReadLine reads up to.
						delimiterDefaulted = true;
					}
					else if (argumentsArray.Length == 3)
					{
						// A third argument is accepted only if it spells the newline character,
						// written ControlChars.Lf for a Visual Basic target and '\n' otherwise;
						// any other delimiter leaves the call as is.
						if (App.TargetIsVisualBasic)
						{
							if (argumentsArray[2].Trim() == @"ControlChars.Lf")
								delimiterDefaulted = true;
						}
						else
						{
							if (argumentsArray[2].Trim() == @"'\n'")
								delimiterDefaulted = true;
						}
					}

					if (delimiterDefaulted)
					{
						int statementEndIndex = BracketHelper.FindMatchingParenthesis(text, statementStartIndex);
						if (statementEndIndex > -1)
						{
							// The free-function form is rewritten only when the stream argument is
							// cin or std::cin; getline on other streams is left unchanged.
							if (argumentsArray[0].Trim() == @"std::cin" || argumentsArray[0].Trim() == @"cin")
							{
								text = StringHelper.ReplaceAt(text, index, statementEndIndex + 1 - index, argumentsArray[1].Trim() + " = Console.ReadLine()");
								result = true;
							}
						}
					}
				}
			}
		}

		// The member form is handled in a second pass after stripping std::, with the target
		// buffer at argument 0 and the size argument dropped.
		text = StringHelper.ReplaceWholeWord(text, "std::cin.getline", "cin.getline", true, true);

		index = -1;
		while ((index = StringHelper.IndexOfCode(text, "cin.getline", index + 1, true)) > -1)
		{
			if (App.IsCanceled)
				return false;

			if (StringHelper.NextNonSpaceChar(text, index + @"cin.getline".Length) == '(')
			{
				int statementStartIndex = text.IndexOf('(', index);
				string arguments = BracketHelper.GetBracketContents(text, statementStartIndex);
				if (arguments.Length > 0)
				{
					string[] argumentsArray = StringHelper.SplitTopLevel(arguments, ',', false);
					bool delimiterDefaulted = false;
					if (argumentsArray.Length == 2)
					{
						delimiterDefaulted = true;
					}
					else if (argumentsArray.Length == 3)
					{
						if (App.TargetIsVisualBasic)
						{
							if (argumentsArray[2].Trim() == @"ControlChars.Lf")
								delimiterDefaulted = true;
						}
						else
						{
							if (argumentsArray[2].Trim() == @"'\n'")
								delimiterDefaulted = true;
						}
					}

					if (delimiterDefaulted)
					{
						int statementEndIndex = BracketHelper.FindMatchingParenthesis(text, statementStartIndex);
						if (statementEndIndex > -1)
						{
							text = StringHelper.ReplaceAt(text, index, statementEndIndex + 1 - index, argumentsArray[0].Trim() + " = Console.ReadLine()");
							result = true;
						}
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Moves C++ contract attributes from a declaration into the body: "[[expects: cond]]" becomes
	/// a Contract.Requires(cond) line and "[[ensures: cond]]" a Contract.Ensures(cond) line, each
	/// inserted right after the first line starting with "{" following lineNumber. Nothing happens
	/// if no such line is found.
	/// </summary>
	public static void ConvertContractAttributes(ref string text, List<string> lines, int lineNumber)
	{
		int bodyStartLineNumber;
		if (BlockHelper.FindLineStartingWith(lines, "{", lineNumber + 1, true, false, out bodyStartLineNumber, "", false))
		{
			// Tracks whether the blank line after the inserted contract lines has already been
			// added.
			bool blankLineInserted = false;

			int statementStartIndex = TextHelper.IndexOfOutsideStrings(text, @"[[expects");
			if (statementStartIndex > -1)
			{
				int statementEndIndex = BracketHelper.FindMatchingParenthesis(text, statementStartIndex);
				if (statementEndIndex > -1)
				{
					int colonIndex = text.IndexOf(':', statementStartIndex);
					if (colonIndex > -1 && colonIndex < statementEndIndex)
					{
						// The condition is the text between the colon and the closing "]]": for
						// "[[expects: a > 0]]" it is "a > 0".
						string conditionText = text.Substring(colonIndex + 1, statementEndIndex - colonIndex - @"]]".Length).Trim();
						// The attribute is cut from the declaration text before the contract
						// statement is built from that text's leading whitespace.
						text = text.Remove(statementStartIndex, 1 + statementEndIndex - statementStartIndex);
						string statement = StringHelper.GetLeadingWhitespace(text) + CodeFormatting.IndentString + @"System.Diagnostics.Contracts.Contract.Requires(" + conditionText + @");";
						lines.Insert(bodyStartLineNumber + 1, statement);
						if (!blankLineInserted)
							lines.Insert(bodyStartLineNumber + 2, "");
						blankLineInserted = true;
						Notes.Add(NoteType.ContractAttributesConverted);
					}
				}
			}

			statementStartIndex = TextHelper.IndexOfOutsideStrings(text, @"[[ensures");
			if (statementStartIndex > -1)
			{
				int statementEndIndex = BracketHelper.FindMatchingParenthesis(text, statementStartIndex);
				if (statementEndIndex > -1)
				{
					int colonIndex = text.IndexOf(':', statementStartIndex);
					if (colonIndex > -1 && colonIndex < statementEndIndex)
					{
						string conditionText = text.Substring(colonIndex + 1, statementEndIndex - colonIndex - @"]]".Length).Trim();
						text = text.Remove(statementStartIndex, 1 + statementEndIndex - statementStartIndex);
						string statement = StringHelper.GetLeadingWhitespace(text) + CodeFormatting.IndentString + @"System.Diagnostics.Contracts.Contract.Ensures(" + conditionText + @");";
						// Ensures is inserted at the same place as Requires, so when both exist
						// the Ensures line ends up above the Requires line.
						lines.Insert(bodyStartLineNumber + 1, statement);
						if (!blankLineInserted)
							lines.Insert(bodyStartLineNumber + 2, "");
						blankLineInserted = true;
						Notes.Add(NoteType.ContractAttributesConverted);
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns dynamic library loading into static interop. A statement starting with FreeLibrary is
	/// commented out with a note. "h = LoadLibrary(name)" records h against the library name in
	/// variableToLibraryMap and replaces the call with a non-null IntPtr. "f = (T)GetProcAddress(h,
	/// "Fn")" with a known delegate type adds a DllImport extern declaration to
	/// dllImportDeclarations and reduces the line to "f = Fn;".
	/// </summary>
	public static void ConvertDynamicLibraryLoading(ref string text, Dictionary<string, string> variableToLibraryMap, Dictionary<string, DllFunctionDetails> delegateToFunctionDetailsMap, HashSet<string> dllImportDeclarations)
	{
		if (StringHelper.MatchesAt(text, 0, "FreeLibrary", true, true, true))
		{
			Notes.Add(NoteType.NoEquivalentToFreeLibrary);
			text = CommentHelper.CommentOut(text);
			return;
		}

		for (int functionIndex = 0; functionIndex < libraryLoadingFunctions.Length; ++functionIndex)
		{
			int index = StringHelper.IndexOfCode(text, libraryLoadingFunctions[functionIndex], 0, true);
			// index > 0 requires text before the call; the call must also be the right side of an
			// '=' assignment below.
			if (index > 0 && StringHelper.NextNonSpaceChar(text, index + libraryLoadingFunctions[functionIndex].Length) == '(')
			{
				string libraryName = GetLibraryNameArgument(text, index, libraryLoadingFunctions[functionIndex]);
				if (libraryName.Length > 0 && StringHelper.PreviousNonSpaceChar(text, index - 1) == '=')
				{
					int equalIndex = text.LastIndexOf('=', index);
					string variableName;
					// A Visual Basic declaration such as "Dim h As IntPtr = LoadLibrary(...)"
					// names the variable as the word before "As"; otherwise the left operand of
					// '=' is used.
					if (App.TargetIsVisualBasic && StringHelper.IndexOfCode(text.Substring(0, equalIndex), "As", 0, true) > -1)
					{
						int asIndex = StringHelper.LastIndexOfCode(text, "As", equalIndex, true);
						variableName = IdentifierHelper.GetWordBefore(text, asIndex - 1);
					}
					else
					{
						variableName = ExpressionHelper.GetLeftOperand(text, equalIndex, ExpressionOptions.None).Trim();
					}
					if (IdentifierHelper.IsIdentifier(variableName))
					{
						// A variable loaded again keeps only the latest library name.
						if (variableToLibraryMap.ContainsKey(variableName))
							variableToLibraryMap.Remove(variableName);
						variableToLibraryMap.Add(variableName, libraryName);

						Notes.StartGroup();

						if (App.TargetIsCSharp)
							Notes.Add(NoteSeverity.Note, variableName + " is assigned the value 'new System.IntPtr()' in order to preserve the value of subsequent comparisons of " + variableName + " to 'null':");
						else
							Notes.Add(NoteSeverity.Note, variableName + " is assigned the value 'New System.IntPtr(1)' in order to preserve the value of subsequent comparisons of " + variableName + " to 'Nothing':");

						Notes.Add(NoteSeverity.Note, "Each subsequent call to 'GetProcAddress' with a first argument of " + variableName + " will result in the creation of a new 'DllImport' stub:");

						int leftParenthIndex = text.IndexOf('(', index);
						int rightParenthIndex = BracketHelper.FindMatchingParenthesis(text, leftParenthIndex);
						if (rightParenthIndex > -1)
						{
							// A non-null IntPtr keeps later comparisons of the handle with null or
							// Nothing giving the same result they gave for a loaded library.
							if (App.TargetIsCSharp)
								text = StringHelper.ReplaceAt(text, index, 1 + rightParenthIndex - index, @"new System.IntPtr()");
							else
								text = StringHelper.ReplaceAt(text, index, 1 + rightParenthIndex - index, @"New System.IntPtr(1)");
						}
					}
				}
			}
		}

		int getProcAddressIndex = StringHelper.IndexOfCode(text, @"GetProcAddress", 0, true);
		if (getProcAddressIndex > 0 && StringHelper.NextNonSpaceChar(text, getProcAddressIndex + @"GetProcAddress".Length) == '(')
		{
			int statementStartIndex = text.IndexOf('(', getProcAddressIndex);
			string arguments = BracketHelper.GetBracketContents(text, statementStartIndex);
			if (arguments.Length > 0)
			{
				string[] argumentsArray = StringHelper.SplitTopLevel(arguments, ',', false);
				if (argumentsArray.Length == 2)
				{
					bool firstArgLoadsLibrary = false;
					string directLibraryName = "";
					for (int i = 0; i < libraryLoadingFunctions.Length; ++i)
					{
						// The first argument may itself be a library-loading call, in which case
						// its library name is used directly, without a recorded variable.
						if (StringHelper.MatchesAt(argumentsArray[0], 0, libraryLoadingFunctions[i], true, true, true))
						{
							firstArgLoadsLibrary = true;
							directLibraryName = GetLibraryNameArgument(argumentsArray[0].TrimStart(), 0, libraryLoadingFunctions[i]);
						}
					}

					// A cast must come right before GetProcAddress, since the cast type or the
					// assignment target leads to the delegate's details.
					if ((variableToLibraryMap.Count > 0 || firstArgLoadsLibrary) && StringHelper.PreviousNonSpaceChar(text, getProcAddressIndex - 1) == ')')
					{
						int castEndIndex = text.LastIndexOf(')', getProcAddressIndex);
						if (castEndIndex > -1)
						{
							int castStartIndex = BracketHelper.FindMatchingOpeningBracket(text, castEndIndex);
							if (castStartIndex > -1 && StringHelper.PreviousNonSpaceChar(text, castStartIndex - 1) == '=')
							{
								int equalIndex = text.LastIndexOf('=', castStartIndex);

								string delegateTypeName = "";

								string lValue = text.Substring(0, equalIndex).Trim();
								if (IdentifierHelper.IsIdentifier(lValue))
								{
									// The delegate type is looked up first as the target name plus
									// "Delegate", then as the cast's type text.
									string lValueDelegateName = lValue + "Delegate";
									if (delegateToFunctionDetailsMap.ContainsKey(lValueDelegateName))
									{
										delegateTypeName = lValueDelegateName;
									}
								}
								if (delegateTypeName.Length == 0)
								{
									string castType = BracketHelper.GetBracketContents(text, castStartIndex, castEndIndex);

									if (delegateToFunctionDetailsMap.ContainsKey(castType))
										delegateTypeName = castType;
								}
								if (delegateTypeName.Length > 0)
								{
									string variableName = argumentsArray[0].Trim();
									if (variableToLibraryMap.ContainsKey(variableName) || firstArgLoadsLibrary)
									{
										string entryPoint = argumentsArray[1].Trim();
										// Only a string-literal entry point is handled; a
										// procedure given by ordinal or variable is left
										// unchanged.
										if (StringHelper.IsStringLiteral(entryPoint))
										{
											entryPoint = entryPoint.TrimEnd('"');
											entryPoint = entryPoint.TrimStart('"');
											entryPoint = entryPoint.Trim();

											bool hasEntryPoint;
											string entryPointString;
											// An entry point that is a valid identifier becomes
											// the extern method's name; any other name is called
											// DLLMethod and the real name is passed through
											// EntryPoint.
											if (IdentifierHelper.IsIdentifier(entryPoint))
											{
												hasEntryPoint = false;
												entryPointString = "";
											}
											else
											{
												hasEntryPoint = true;
												entryPointString = @"""" + entryPoint + @"""";
												entryPoint = "DLLMethod";
											}

											string returnType = delegateToFunctionDetailsMap[delegateTypeName].ReturnType;
											string library;
											if (firstArgLoadsLibrary)
												library = directLibraryName;
											else
												library = variableToLibraryMap[variableName];
											// The stub spans two lines, the DllImport attribute
											// and a private static extern method with the
											// delegate's return type and parameters.
											string statement = CodeFormatting.IndentString + @"[System.Runtime.InteropServices.DllImport(" + library + (hasEntryPoint ? @", EntryPoint=" + entryPointString : "") + @")]" + "\r\n"
												+ CodeFormatting.IndentString + Keywords.PrivateKeyword + @" " + Keywords.StaticKeyword + @" " + Keywords.ExternKeyword + @" " + returnType + @" " + entryPoint + @"(" + delegateToFunctionDetailsMap[delegateTypeName].Parameters + @");";

											// Everything before the '=' is kept and the call is
											// replaced by the method name, giving for example "f =
											// Fn;".
											text = text.Substring(0, text.LastIndexOf('=', castStartIndex)).TrimEnd() + " = " + entryPoint + ";";

											// The set keeps one copy of each distinct stub, so
											// repeated lookups of the same function add only one
											// declaration.
											if (!dllImportDeclarations.Contains(statement))
												dllImportDeclarations.Add(statement);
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

	/// <summary>
	/// Returns the library-name argument of the loading call at functionIndex if it is a string
	/// literal, and "" otherwise, which callers treat as no match. One argument is accepted, or
	/// three for LoadLibraryEx. An argument ending in ')', such as a macro-wrapped name, is reduced
	/// to its innermost bracketed text before the literal check.
	/// </summary>
	private static string GetLibraryNameArgument(string text, int functionIndex, string functionName)
	{
		int argumentsPos = text.IndexOf('(', functionIndex);
		string arguments = BracketHelper.GetBracketContents(text, argumentsPos);
		if (arguments.Length > 0)
		{
			int numberOfArguments = StringHelper.SplitTopLevel(arguments, ',', false).Length;
			if (numberOfArguments == 1 || (functionName == @"LoadLibraryEx" && numberOfArguments == 3))
			{
				if (TextHelper.EndsWith(arguments, ')'))
				{
					int parenthesisIndex = BracketHelper.FindMatchingOpeningBracket(arguments, arguments.Length - 1);
					if (parenthesisIndex > -1)
						arguments = BracketHelper.ExtractBracketedText(arguments, parenthesisIndex);
				}
				if (StringHelper.IsStringLiteral(arguments))
					return arguments;
			}
		}
		return "";
	}

	/// <summary>
	/// Reports whether an operator overload with the given operator text can be carried into the
	/// target language. User-defined literal operators (text starting with two double quotes) add a
	/// note and are rejected, as are new and new[], assignment and compound assignment, comma,
	/// -&gt;*, delete, &amp;&amp; and ||. ++ and -- are accepted for C# only, and every other
	/// operator is accepted.
	/// </summary>
	public static bool IsConvertibleOperator(string text, string replacement)
	{
		if (TextHelper.StartsWith(text, @""""""))
		{
			Notes.Add(NoteType.NoEquivalentToCPlus11UserDefinedLiterals);
			return false;
		}
		if (App.IsVisualBasic)
		{
			if (text == @"New" || text == @"New[]")
				return false;
		}
		else if (text == @"new" || text == @"new[]")
			return false;

		// Whitespace is removed first so "delete []" and "delete[]" compare the same.
		switch (TextHelper.RemoveWhitespace(text))
		{
			case @"--":
			case @"++":
				if (App.IsVisualBasic)
					return false;
				return true;

			case @"->*":
			case @",":
			case @"delete":
			case @"delete[]":
			case @"&&":
			case @"||":
			case @"=":
			case @"+=":
			case @"-=":
			case @"*=":
			case @"/=":
			case @"^=":
			case @"%=":
			case @"&=":
			case @"|=":
			case @"<<=":
			case @">>=":
				return false;
			case @"*":
				return true;
			default:
				return true;
		}
	}

	/// <summary>
	/// Prefixes qualifier and a dot to each whole-word use of a class member that
	/// MemberQualification says needs a qualifier and has none yet. The member list comes from the
	/// Globals class (inside the outer class, if there is one) when originalCode is empty, and from
	/// the current class otherwise. Returns at once when both maps are empty.
	/// </summary>
	public static void QualifyGlobalMembers(ref string text, string qualifier, string originalCode, bool qualifierIsAPointer, Dictionary<string, List<ClassMemberInfo>> membersByClassMap, Dictionary<string, List<ReferenceMemberInfo>> referenceMembersByClassMap)
	{
		if (membersByClassMap.Count == 0 && referenceMembersByClassMap.Count == 0)
			return;

		string className;
		string existenceTestArgument;

		if (originalCode.Length == 0)
		{
			if (ConversionContext.Current.OuterClassName.Length > 0)
				className = ConversionContext.Current.OuterClassName + ".Globals";
			else
				className = "Globals";
			// The existence-test argument passed to the qualification checks is "Globals" for
			// global members and the original code text otherwise.
			existenceTestArgument = "Globals";
		}
		else
		{
			className = ConversionContext.Current.ClassName;
			existenceTestArgument = originalCode;
		}

		if (membersByClassMap.Count > 0)
		{
			List<ClassMemberInfo> members;
			if (membersByClassMap.ContainsKey(className))
				members = membersByClassMap[className];
			else
				members = new List<ClassMemberInfo>();

			for (int i = 0; i < members.Count; ++i)
			{
				// Members that are types are never prefixed.
				if (!members[i].IsType)
				{
					int index = -1;
					while ((index = StringHelper.IndexOfWholeWord(text, members[i].Name, index + 1, false, true)) > -1)
					{
						if (App.IsCanceled)
							return;

						string existingQualifier;
						string typeArgument;
						int scopeOperatorIndex;
						int indexOfQuestionMark;
						if (MemberQualification.NeedsQualifier(text, members[i].Name, index, DeclarationLevel.ClassLevel, members[i].IsType, members[i].Kind, members[i].Access, members[i].Scope, out existingQualifier, out typeArgument, existenceTestArgument, out scopeOperatorIndex, out indexOfQuestionMark, members[i].Dialect, qualifierIsAPointer, CodeSource.UserCode, members[i].ScopeAccessedFrom, members[i].QualifiedTypeScope, members[i].ThisParameterInfo)
							&& existingQualifier.Length == 0)
						{
							text = text.Insert(index, qualifier + ".");
							// After inserting the prefix the index is moved onto the member name,
							// so the next search starts past it and the same use is not qualified
							// twice.
							index += qualifier.Length + 1;
						}
					}
				}
			}
		}

		if (referenceMembersByClassMap.Count > 0)
		{
			List<ReferenceMemberInfo> members;
			if (referenceMembersByClassMap.ContainsKey(className))
				members = referenceMembersByClassMap[className];
			else
				return;

			for (int i = 0; i < members.Count; ++i)
			{
				if (!members[i].IsType)
				{
					int index = -1;
					while ((index = StringHelper.IndexOfWholeWord(text, members[i].Name, index + 1, false, true)) > -1)
					{
						if (App.IsCanceled)
							return;

						string existingQualifier;
						int scopeOperatorIndex;
						int indexOfQuestionMark;
						if (MemberQualification.NeedsReferenceQualifier(text, members[i].Name, index, DeclarationLevel.ClassLevel, members[i].IsType, members[i].Kind, members[i].Access, members[i].Scope, out existingQualifier, existenceTestArgument, out scopeOperatorIndex, out indexOfQuestionMark, qualifierIsAPointer, CodeSource.UserCode, false)
							&& existingQualifier.Length == 0)
						{
							text = text.Insert(index, qualifier + ".");
							index += qualifier.Length + 1;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Marks a class declaration as partial when its name is in classesNeedingPartial. Visual Basic
	/// puts "Partial " before the whole declaration after its leading whitespace; C# replaces "
	/// class " with " partial class ". Both searches need a space before the keyword, so a
	/// declaration starting the text with the keyword is not matched.
	/// </summary>
	public static void MakeClassPartial(ref string text, HashSet<string> classesNeedingPartial)
	{
		if (classesNeedingPartial != null && classesNeedingPartial.Count > 0)
		{
			if (App.IsVisualBasic)
			{
				int index = TextHelper.IndexOfOutsideStrings(text, @" Class ");
				if (index > -1)
				{
					string className = IdentifierHelper.GetWordAfter(text, index + @" Class ".Length);
					if (className.Length > 0 && classesNeedingPartial.Contains(className))
					{
						text = StringHelper.GetLeadingWhitespace(text) + @"Partial " + text.TrimStart();
						return;
					}
				}
			}
			else
			{
				int index = TextHelper.IndexOfOutsideStrings(text, @" class ");
				if (index > -1)
				{
					string className = IdentifierHelper.GetWordAfter(text, index + @" class ".Length);
					if (className.Length > 0 && classesNeedingPartial.Contains(className))
					{
						text = StringHelper.ReplaceWholeWord(text, @" class ", @" partial class ", false, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Library-loading calls checked in this order; their string argument is taken as the library
	/// name, and LoadLibraryEx alone may also be called with three arguments.
	/// </summary>
	private static readonly string[] libraryLoadingFunctions = { "LoadLibrary", "LoadLibraryEx", "AfxLoadLibrary", "GetModuleHandle" };
}
}
