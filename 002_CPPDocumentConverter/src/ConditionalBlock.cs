/// <summary>
/// Holds the visibility status and parse state of one conditional block, plus optional display
/// text. A new block starts in HeaderState unless a state is passed in. WaitForClosingBrace moves
/// it to WaitingForClosingBrace, ChangeElseIfToElse turns only an ElseIfBlock status into
/// ElseBlock, and Clone returns a shallow memberwise copy.
/// </summary>
sealed internal class ConditionalBlock
{
	public VisibilityStatus VisibilityStatus {get; private set; }

	public ParseState CurrentState {get; private set; }

	public readonly string DisplayText = "";

	public ConditionalBlock(VisibilityStatus visibILITYStatus)
	{
		this.VisibilityStatus = visibILITYStatus;
		CurrentState = ParseState.HeaderState;
	}

	public ConditionalBlock(VisibilityStatus visibILITYStatus, string displayTextParam)
	{
		this.VisibilityStatus = visibILITYStatus;
		CurrentState = ParseState.HeaderState;
		this.DisplayText = displayTextParam;
	}

	public ConditionalBlock(VisibilityStatus visibILITYStatus, ParseState currentState)
	{
		this.VisibilityStatus = visibILITYStatus;
		this.CurrentState = currentState;
	}

	public void WaitForClosingBrace()
	{
		this.CurrentState = ParseState.WaitingForClosingBrace;
	}

	public void ChangeElseIfToElse()
	{
		if (this.VisibilityStatus == VisibilityStatus.ElseIfBlock)
		{
			this.VisibilityStatus = VisibilityStatus.ElseBlock;
		}
	}

	public ConditionalBlock Clone
	{
		get
		{
			return (ConditionalBlock)MemberwiseClone();
		}
	}
}
