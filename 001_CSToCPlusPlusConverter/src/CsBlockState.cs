/*
 * Holds the conversion state of one C# block: its kind, whether its closing brace is still
 * awaited, its indentation and text to emit when it ends. A switch over a string, or one whose
 * next two lines hold a string case label, is rewritten as an if/else-if chain.
 * HandleSwitchedOnNullable runs on the switch line, FinishAddingBodyOnSwitchedOnNullable turns
 * each case line into a condition, and FinishAddingBodyOnFinishingSwitchOnNullable produces the
 * final else. The public property marks the whole switch as rewritten, while the same-named
 * private field stays true only until the first case has been emitted.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal sealed class CsBlockState {
	private bool stuffAfterBlockDependsOnIfStatement;

	public CsBlockType BlockType { get; private set; }
	public CsWaitingForClosingBraceReason WaitingForClosingBrace { get; private set; }
	public bool StuffAfterBlockDependsOnIfStatement { get; private set; }
	/// <summary>
	/// The switched-on expression, set by HandleSwitchedOnNullable and reused as the left side of
	/// every == comparison in the generated conditions.
	/// </summary>
	private string theObject = "";
	public readonly string Indentation = "";
	public string StringToIndentAndAppend { get; private set; } = "";

	public CsBlockState(CsBlockType type, string indentation)
	{
		BlockType = type;
		// A new block starts in the header state; only the third constructor or a later call moves
		// it to waiting for its closing brace.
		WaitingForClosingBrace = CsWaitingForClosingBraceReason.HeaderState;
		Indentation = indentation;
	}
	public CsBlockState(CsBlockType type, string indentation, string textToIndentAndAppend)
	{
		BlockType = type;
		WaitingForClosingBrace = CsWaitingForClosingBraceReason.HeaderState;
		Indentation = indentation;
		StringToIndentAndAppend = textToIndentAndAppend;
	}
	public CsBlockState(CsBlockType type, CsWaitingForClosingBraceReason waitingForClosingBrace, string indentation)
	{
		BlockType = type;
		WaitingForClosingBrace = waitingForClosingBrace;
		Indentation = indentation;
	}
	/// <summary>
	/// MemberwiseClone copies every field into a new instance, so later setter calls on the clone
	/// leave this state unchanged.
	/// </summary>
	public CsBlockState Clone => (CsBlockState)MemberwiseClone();
	public void SetWaitingForMethodsClosingBrace() => WaitingForClosingBrace = CsWaitingForClosingBraceReason.WaitingForClosingBrace;
	public void ChangeBlockTypeToElse()
	{
		// Only an else-if block becomes an else block; any other block type is left as is.
		if (BlockType == CsBlockType.ElseIfBlock)
			BlockType = CsBlockType.ElseBlock;
	}
	public void HandleSwitchedOnNullable(ref string line, string modifiedVariableName, List<string> originalSourceLines, int l)
	{
		this.theObject = modifiedVariableName;
		// The rewrite happens when CsVariableTypes.IsString accepts the name or a `case "` label
		// appears within the two lines after the switch; otherwise only the object name is stored.
		if (CsVariableTypes.IsString(modifiedVariableName) || CommonConverter.FindInFollowingLines(originalSourceLines, Keywords.Case + " \"", l + 1, 2, false, true, out _)) {
			this.StuffAfterBlockDependsOnIfStatement = true;
			this.stuffAfterBlockDependsOnIfStatement = true;
			CalculatedCsStatementState.SetForLeavingSwitchOne(CsFlowControlPlaceholders.SwitchOnString);
			// The switch line is replaced by a placeholder line, since no C++ switch is emitted
			// for it.
			line = CsToCppHelper.PlaceholderLine(App.EmptyLine);
			if (HelperMethodsChar.FindNext(originalSourceLines, "{", l + 1, true, false, out int openCurly, "", false)) {
				// The switch's opening brace is marked ignore so it is not emitted, and the block
				// then waits for its closing brace.
				originalSourceLines[openCurly] = "ignore";
				WaitingForClosingBrace = CsWaitingForClosingBraceReason.WaitingForClosingBrace;
			}
		}
	}
	public void FinishAddingBodyOnSwitchedOnNullable(ref string line, CsToCppConverter.CsConversion csc, List<string> originalSourceLines, int l, ref bool addIfFalseOpenCurly)
	{
		if (StuffAfterBlockDependsOnIfStatement) {
			CalculatedCsStatementState.RemoveLastPlaceholder();
			string keyword;
			// On the first case a plain if is emitted and the field is cleared, so every later
			// case first closes the previous body with } and uses else if.
			if (stuffAfterBlockDependsOnIfStatement) {
				keyword = Keywords.If;
				stuffAfterBlockDependsOnIfStatement = false;
			} else {
				csc.ConvertedCode.Append("\r\n" + Indentation + "}");
				keyword = Keywords.ElseIf;
			}
			int caseIndex = StringSearch.IndexOfKeyword(line, Keywords.Case);
			string caseValue = line.Substring(caseIndex + Keywords.Case.Length).Trim().TrimEnd(':', ' ');
			line = Indentation + keyword + " (" + this.theObject + " == " + caseValue;
			int nextLine = l;
			bool foundAnotherCase;
			// Consecutive case labels fold into one condition: case "a": followed by case "b": on
			// the next code line gives if (s == "a" || s == "b"), and the second label line
			// becomes ignore.
			do {
				nextLine = CommonConverter.NextCodeLine(originalSourceLines, nextLine + 1, true);
				if (nextLine > -1 && HelperMethodsString.StartsWith(originalSourceLines[nextLine], 0, Keywords.Case, true, false, true)) {
					int nextCaseIndex = StringSearch.IndexOfKeyword(originalSourceLines[nextLine], Keywords.Case);
					string nextCaseValue = originalSourceLines[nextLine].Substring(nextCaseIndex + Keywords.Case.Length).Trim();
					CsToCppHelper.RemoveTrailingComment(ref nextCaseValue, out _);
					nextCaseValue = nextCaseValue.TrimEnd(':', ' ');
					line = line + " || " + this.theObject + " == " + nextCaseValue;
					originalSourceLines[nextLine] = "ignore";
					foundAnotherCase = true;
				} else
					foundAnotherCase = false;
				// On cancellation the line is left without its closing parenthesis.
				if (App.ConversionCancelled)
					return;
			} while (foundAnotherCase);
			line = line + ")";
			addIfFalseOpenCurly = true;
			// If the case body is wrapped in its own braces, both are marked ignore, since
			// addIfFalseOpenCurly is set for the generated if.
			int openCurly = CommonConverter.NextCodeLine(originalSourceLines, l + 1, true);
			if (openCurly > -1 && HelperMethodsString.StartsWith(originalSourceLines[openCurly], 0, '{', true)) {
				int closeCurly = HelperMethodsChar.FindMatchingBrace(originalSourceLines, openCurly);
				if (closeCurly > -1) {
					originalSourceLines[openCurly] = "ignore";
					originalSourceLines[closeCurly] = "ignore";
				}
			}
		}
	}
	public void FinishAddingBodyOnFinishingSwitchOnNullable(ref string line, CsToCppConverter.CsConversion csc, ref bool addIfFalseOpenCurly, out bool handlingSwitchedOnNullable)
	{
		handlingSwitchedOnNullable = false;
		if (StuffAfterBlockDependsOnIfStatement) {
			// If no case has been emitted yet, only an opening brace is produced, and
			// handlingSwitchedOnNullable tells the caller so.
			if (stuffAfterBlockDependsOnIfStatement) {
				line = Indentation + "{";
				handlingSwitchedOnNullable = true;
				return;
			}
			// Otherwise the previous case body is closed and an else is started.
			csc.ConvertedCode.Append("\r\n" + Indentation + "}");
			line = Indentation + Keywords.Else;
			addIfFalseOpenCurly = true;
		}
	}
}
