/*
 * Represents one open block on a file's block stack during conversion: its kind, indent, brace
 * state, optional label and pre-closing text. Each constructor takes any pending label from the
 * file state when the block is a statement block. For switch blocks it also rewrites the switch:
 * ProcessSwitchHeader reads the switch expression to record an enum type or to mark a string
 * switch. ProcessCase and ProcessDefault, called for each case and default line, then either
 * qualify enum case constants or turn a string switch into an if / else-if / else chain, with
 * isFirstCase choosing the opening keyword.
 */
using System;
using System.Collections.Generic;

internal class StatementBlock
{
	/// <summary>
	/// The parenthesized switch expression, reused on the left side of every generated equality
	/// test.
	/// </summary>
	private string switchExpression = "";

	public BlockType Kind {get; private set;}
	public readonly string Indent = "";
	/// <summary>
	/// True from a string switch's header until its first case or default line is handled.
	/// </summary>
	private bool isFirstCase;
	public string PreClosingText {get; private set;} = "";
	public string Label {get; private set;} = "";
	public string EnumTypeName {get; private set;} = "";
	public bool UsesInnerEnum {get; private set;}
	public BlockState State {get; private set;}
	public bool IsStringSwitch {get; private set;}

	public StatementBlock(BlockType kind, ConversionContext.FileState fileState, string indent)
	{
		Kind = kind;
		State = BlockState.HeaderState;
		Indent = indent;

		TakePendingLabel(fileState);
	}

	public StatementBlock(BlockType kind, string preClosingText, ConversionContext.FileState fileState, string indent)
	{
		Kind = kind;
		State = BlockState.HeaderState;
		PreClosingText = preClosingText;
		Indent = indent;

		TakePendingLabel(fileState);
	}

	public StatementBlock(BlockType kind, BlockState state, ConversionContext.FileState fileState, string indent)
	{
		Kind = kind;
		State = state;
		Indent = indent;

		TakePendingLabel(fileState);
	}

	public void WaitForClosingBrace()
	{
		State = BlockState.WaitingForClosingBrace;
	}

	public void ConvertElseIfToElse()
	{
		if (Kind == BlockType.ElseIfBlock)
		{
			Kind = BlockType.ElseBlock;
		}
	}

	private void TakePendingLabel(ConversionContext.FileState fileState)
	{
		// Class, enum, interface and method blocks never take a label, so a pending label waits
		// for the next statement block. The label is cleared once taken, so only one block
		// receives it.
		if (Kind != BlockType.ClassBlock && Kind != BlockType.EnumBlock && Kind != BlockType.InterfaceBlock && Kind != BlockType.MethodBlock)
		{
			if (fileState != null)
			{
				if (fileState.PendingLabel.Length > 0)
				{
					Label = fileState.PendingLabel;
					fileState.PendingLabel = "";
				}
			}
		}
	}


	public void ProcessSwitchHeader(ref string line, List<string> lines, int lineIndex)
	{
		int parenOpeningIndex = line.IndexOf('(');
		if (parenOpeningIndex > -1)
		{
			switchExpression = ParenthesisHelper.GetEnclosedText(line, parenOpeningIndex);

			bool isStringVariable = false;
			// Enum detection takes priority: when the base name is an enum variable, the
			// string-type check is skipped.
			if (TypeResolver.TrySplitExpression(switchExpression, out string baseName, out string unusedBaseSuffix, out string unusedArguments, false, false))
			{
				if (Converter.Instance.IsEnumVariable(baseName))
				{
					EnumTypeName = baseName;
				}
				else
				{
					isStringVariable = TypeResolver.GetVariableType(baseName) == KnownType.String;
				}
			}

			if (EnumTypeName.Length == 0)
			{
				bool isStringVariableSwitch = isStringVariable;
				// A switch is handled as a string switch if its variable is a String, or if a line
				// starting with case followed by a quote is found by searching from the next line.
				if (isStringVariableSwitch || LineSearch.FindLineStartingWith(lines, Keywords.Case + " \"", lineIndex + 1, 2, false, true, out int unusedCaseIndex))
				{
					IsStringSwitch = true;
					isFirstCase = true;
					ConversionIssues.Add(ConversionIssue.SwitchOnString);
					// The header becomes an empty line. The switch's own opening brace is replaced
					// with "ignore" and the block waits for its closing brace, because the if
					// chain supplies its own braces.
					line = CommentHelper.CreateEmptyLine(App.TargetLanguage);
					if (BraceHelper.FindLine(lines, "{", lineIndex + 1, true, false, out int braceIndex, "", false))
					{
						lines[braceIndex] = "ignore";
						State = BlockState.WaitingForClosingBrace;
					}
				}
			}
		}
	}

	public void ProcessCase(ref string line, ConversionContext.FileState fileState, List<string> lines, int lineIndex, ref bool handled)
	{
		if (EnumTypeName.Length > 0)
		{
			// Example: with EnumTypeName "Color", the line case RED: becomes case Color::RED:, or
			// case Color::InnerEnum::RED: when the top block uses an inner enum. Constants that
			// already contain a dot are left as they are.
			string caseConstant = IdentifierHelper.GetLastIdentifier(line.TrimEnd(':', ' '), -1);
			if (caseConstant.Length > 0 && caseConstant.IndexOf('.') == -1)
			{
				if (fileState.Blocks.Peek().UsesInnerEnum)
				{
					line = StringUtilities.LeadingWhitespace(line) + Keywords.Case + " " + EnumTypeName + "::InnerEnum::" + caseConstant + ":";
				}
				else
				{
					line = StringUtilities.LeadingWhitespace(line) + Keywords.Case + " " + EnumTypeName + "::" + caseConstant + ":";
				}
			}
		}
		else if (IsStringSwitch)
		{
			ConversionIssues.WritePending();
			string equalityCondition;
			// The first case opens the chain with if. Every later case first closes the previous
			// branch's brace in the output and then uses else if.
			if (isFirstCase)
			{
				equalityCondition = Keywords.If;
				isFirstCase = false;
			}
			else
			{
				fileState.Output.Append("\r\n" + Indent + "}");
				equalityCondition = Keywords.ElseIf;
			}

			int startIndex = KeywordHelper.IndexOfKeyword(line, Keywords.Case);
			string caseStringValue = line.Substring(startIndex + Keywords.Case.Length).Trim().TrimEnd(':', ' ');

			line = Indent + equalityCondition + " (" + switchExpression + " == " + caseStringValue;
			int currentLoc = lineIndex;

			bool equalityFound = false;
			// Folds consecutive case lines into one condition. For example, case "a": followed by
			// case "b": on switch s gives if (s == "a" || s == "b"). Each folded line is replaced
			// with "ignore" so the main pass skips it.
			do
			{
				currentLoc = LineSearch.NextCodeLine(lines, currentLoc + 1);
				if (currentLoc > -1)
				{
					if (StringUtilities.StartsWithToken(lines[currentLoc], 0, Keywords.Case, true, false, true))
					{
						startIndex = KeywordHelper.IndexOfKeyword(lines[currentLoc], Keywords.Case);
						caseStringValue = lines[currentLoc].Substring(startIndex + Keywords.Case.Length).Trim();
						CommentHelper.StripTrailingComment(ref caseStringValue, out _);
						caseStringValue = caseStringValue.TrimEnd(':', ' ');
						line = line + " || " + switchExpression + " == " + caseStringValue;
						lines[currentLoc] = "ignore";
						equalityFound = true;
					}
					else
					{
						equalityFound = false;
					}
				}
				else
				{
					equalityFound = false;
				}

				// On cancellation the method returns before the closing parenthesis is added and
				// before handled is set.
				if (App.IsCancelled)
				{
					return;
				}
			} while (equalityFound);

			line = line + ")";
			handled = true;
			// and also ignore the ensuing opening curly brace if it's on the following line
			int nextLoc = LineSearch.NextCodeLine(lines, lineIndex + 1);
			// If the case body starts with a brace, that brace and its matching close are both
			// ignored, leaving only the braces of the generated branch.
			if (nextLoc > -1 && StringUtilities.StartsWithToken(lines[nextLoc], 0, '{', true))
			{
				int closeCurlyLocation = BraceHelper.FindClosingBrace(lines, nextLoc);
				if (closeCurlyLocation > -1)
				{
					lines[nextLoc] = "ignore";
					lines[closeCurlyLocation] = "ignore";
				}
			}
		}
	}

	public void ProcessDefault(ref string line, ConversionContext.FileState fileState, ref bool handled, out bool openedBrace)
	{
		openedBrace = false;
		if (IsStringSwitch)
		{
			// If default comes first, it only opens a brace, and openedBrace tells the caller.
			// Otherwise the previous branch is closed and else is written.
			if (isFirstCase)
			{
				line = Indent + "{";
				openedBrace = true;
			}
			else
			{
				fileState.Output.Append("\r\n" + Indent + "}");
				line = Indent + Keywords.Else;
				handled = true;
			}
		}
	}
}
