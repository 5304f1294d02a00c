/*
 * Records one open block during conversion: its kind, its status, its indent, text to emit before
 * its closing brace and a label taken from the conversion state. For switch blocks it also
 * rewrites the source lines. A switch on an enum keeps its case labels but qualifies them with the
 * enum type, while a switch on a string becomes an if / else if / else chain.
 * ProcessSwitchStatement must run on the switch line before ProcessCaseLabel and
 * ProcessDefaultLabel handle the lines inside it, because it sets the switch expression, the enum
 * type and the string flag they rely on.
 */
using System.Collections.Generic;

internal class BlockInfo
{
	/// <summary>
	/// True from the string switch header until its first case or default label, so that label
	/// opens with "if" or a bare brace instead of closing a previous branch.
	/// </summary>
	private bool awaitingFirstCase;

	public BlockType Type { get; private set; }

	public bool UsesInnerEnum { get; private set; }

	public BlockStatus Status { get; private set; }

	public bool IsSwitchOnString { get; private set; }

	private string switchExpression = "";

	public readonly string Indent = "";

	public string TextBeforeClosingBrace { get; private set; } = "";

	public string Label { get; private set; } = "";

	public string SwitchEnumType { get; private set; } = "";

	public BlockInfo(BlockType type, CodeConverter.ConversionState state, string indent)
	{
		Type = type;
		Status = BlockStatus.HeaderState;
		Indent = indent;
		TakePendingLabel(state);
	}

	public BlockInfo(BlockType type, string textBeforeClosingBrace, CodeConverter.ConversionState state, string indent)
	{
		Type = type;
		Status = BlockStatus.HeaderState;
		TextBeforeClosingBrace = textBeforeClosingBrace;
		Indent = indent;
		TakePendingLabel(state);
	}

	public BlockInfo(BlockType type, BlockStatus status, CodeConverter.ConversionState state, string indent)
	{
		Type = type;
		Status = status;
		Indent = indent;
		TakePendingLabel(state);
	}

	public void WaitForClosingBrace()
	{
		Status = BlockStatus.WaitingForClosingBrace;
	}

	public void ConvertElseIfToElse()
	{
		if (Type == BlockType.ElseIfBlock)
		{
			Type = BlockType.ElseBlock;
		}
	}

	private void TakePendingLabel(CodeConverter.ConversionState state)
	{
		// A pending label moves onto the first block that can carry one and is then cleared, so
		// only one block takes it; class, enum, interface and method blocks, and a null state,
		// leave it in place.
		if (Type != BlockType.ClassBlock && Type != BlockType.EnumBlock && Type != BlockType.InterfaceBlock && Type != BlockType.MethodBlock && state != null && state.PendingLabel.Length > 0)
		{
			Label = state.PendingLabel;
			state.PendingLabel = "";
		}
	}

	public void ProcessSwitchStatement(ref string line, List<string> lines, int lineIndex)
	{
		int openParenthesisIndex = line.IndexOf('(');
		if (openParenthesisIndex > -1)
		{
			// switchExpression is the text inside the parentheses that start at the first '(' on
			// the line; a line without '(' leaves the block unchanged.
			switchExpression = ParenthesisHelper.GetContents(line, openParenthesisIndex);
			bool isStringSwitch = false;
			string expressionType, genericArguments, arrayRank;
			if (TypeResolver.TryGetExpressionType(switchExpression, out expressionType, out genericArguments, out arrayRank, false, false))
			{
				if (ConversionContext.Current.IsEnumType(expressionType))
				{
					SwitchEnumType = expressionType;
				}
				else
				{
					isStringSwitch = TypeResolver.GetTypeCategory(expressionType) == TypeCategory.String;
				}
			}

			if (SwitchEnumType.Length == 0)
			{
				int caseLineIndex;
				// The switch counts as on strings when its expression resolves to a string type
				// or, failing that, when the look-ahead finds a case label that starts with a
				// double quote.
				if (isStringSwitch || LineHelper.FindLineStartingWith(lines, Keywords.Case + " \"", lineIndex + 1, 2, false, true, out caseLineIndex))
				{
					IsSwitchOnString = true;
					awaitingFirstCase = true;
					ConstructTracker.Begin(ConstructType.SwitchOnString);
					// The switch line is replaced by an empty-line marker, and the next opening
					// brace is marked "ignore" while the block is set to wait for its closing
					// brace; if no brace is found, the status stays as it was.
					line = LineHelper.CreateLine(App.EmptyLineMarker);
					int braceLineIndex;
					if (BraceHelper.FindNext(lines, "{", lineIndex + 1, true, false, out braceLineIndex, "", false))
					{
						lines[braceLineIndex] = "ignore";
						Status = BlockStatus.WaitingForClosingBrace;
					}
				}
			}
		}
	}

	public void ProcessCaseLabel(ref string line, CodeConverter.ConversionState state, List<string> lines, int lineIndex, ref bool handled)
	{
		if (SwitchEnumType.Length > 0)
		{
			// Only a bare constant is rewritten: with SwitchEnumType Color, "case RED:" becomes
			// "case Color::RED:", while a value that already contains a dot is left as written.
			string enumValue = WordHelper.GetWord(line.TrimEnd(new char[] { ':', ' ' }), -1);
			if (enumValue.Length > 0 && enumValue.IndexOf('.') == -1)
			{
				// The inner-enum form is chosen from the block on top of the stack, not from this
				// block.
				if (state.BlockStack.Peek().UsesInnerEnum)
				{
					line = StringUtilities.GetIndentation(line) + Keywords.Case + " " + SwitchEnumType + "::InnerEnum::" + enumValue + ":";
					return;
				}
				line = StringUtilities.GetIndentation(line) + Keywords.Case + " " + SwitchEnumType + "::" + enumValue + ":";
				return;
			}
		}
		else if (IsSwitchOnString)
		{
			ConstructTracker.MarkUsed();
			string conditionKeyword;
			if (awaitingFirstCase)
			{
				conditionKeyword = Keywords.If;
				awaitingFirstCase = false;
			}
			else
			{
				// Every case after the first closes the previous branch by appending "}" at the
				// switch indent before its else-if.
				state.Output.Append("\r\n" + Indent + "}");
				conditionKeyword = Keywords.ElseIf;
			}

			int caseIndex = KeywordHelper.IndexOfKeyword(line, Keywords.Case);
			string caseValue = line.Substring(caseIndex + Keywords.Case.Length).Trim().TrimEnd(new char[] { ':', ' ' });
			line = Indent + conditionKeyword + " (" + switchExpression + " == " + caseValue;

			int nextLineIndex = lineIndex;
			bool foundAnotherCase = false;
			// Consecutive case lines are merged into one condition and marked "ignore": for switch
			// (s) with case "a": followed by case "b":, the result is if (s == "a" || s == "b").
			do
			{
				nextLineIndex = LineHelper.NextNonBlankLine(lines, nextLineIndex + 1);
				if (nextLineIndex > -1)
				{
					if (StringUtilities.StartsWithToken(lines[nextLineIndex], 0, Keywords.Case, true, false, true))
					{
						int nextCaseIndex = KeywordHelper.IndexOfKeyword(lines[nextLineIndex], Keywords.Case);
						string nextCaseValue = lines[nextLineIndex].Substring(nextCaseIndex + Keywords.Case.Length).Trim();
						string trailingComment;
						LineHelper.ExtractComment(ref nextCaseValue, out trailingComment);
						nextCaseValue = nextCaseValue.TrimEnd(new char[] { ':', ' ' });
						line = line + " || " + switchExpression + " == " + nextCaseValue;
						lines[nextLineIndex] = "ignore";
						foundAnotherCase = true;
					}
					else
					{
						foundAnotherCase = false;
					}
				}
				else
				{
					foundAnotherCase = false;
				}

				if (App.QuitConversion)
				{
					return;
				}
			} while (foundAnotherCase);

			line = line + ")";
			handled = true;

			// If the line after the first case line starts with '{', that brace and its matching
			// closing brace are both marked "ignore".
			int braceLineIndex = LineHelper.NextNonBlankLine(lines, lineIndex + 1);
			if (braceLineIndex > -1 && StringUtilities.StartsWithToken(lines[braceLineIndex], 0, '{', true))
			{
				int closingBraceLineIndex = BraceHelper.FindMatchingBrace(lines, braceLineIndex);
				if (closingBraceLineIndex > -1)
				{
					lines[braceLineIndex] = "ignore";
					lines[closingBraceLineIndex] = "ignore";
				}
			}
		}
	}

	public void ProcessDefaultLabel(ref string line, CodeConverter.ConversionState state, ref bool handled, out bool skipLine)
	{
		skipLine = false;
		if (IsSwitchOnString)
		{
			// A default that comes before any case has no branch to close, so it becomes a plain
			// block opened with "{" and the caller is told to skip the line.
			if (awaitingFirstCase)
			{
				line = Indent + "{";
				skipLine = true;
				return;
			}

			// Otherwise the previous branch is closed and default becomes the final else.
			state.Output.Append("\r\n" + Indent + "}");
			line = Indent + Keywords.Else;
			handled = true;
		}
	}
}
