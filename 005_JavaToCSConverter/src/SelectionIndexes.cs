/// <summary>
/// Holds one line range and one block range of indexes, where -1 means unset. The text-based
/// constructor tries a line selection first and falls back to a block selection. If neither is
/// found, all four values stay -1. HasLine and HasBlock are true when either end of their pair is
/// set. CollapseToEnd moves a start onto its end and clears the start, preferring the line pair.
/// </summary>
internal class SelectionIndexes
{
	public SelectionIndexes()
	{
	}

	public SelectionIndexes(string code, string selectedText)
	{
		if (ConversionEngine.Instance.FindLineSelection(code, selectedText, out int lineStart, out int lineEnd))
		{
			LineStart = lineStart;
			LineEnd = lineEnd;
		}
		else if (ConversionEngine.Instance.FindBlockSelection(code, selectedText, out int blockStart, out int blockEnd))
		{
			BlockStart = blockStart;
			BlockEnd = blockEnd;
		}
	}

	public SelectionIndexes(int lineStart, int lineEnd)
	{
		LineStart = lineStart;
		LineEnd = lineEnd;
	}

	public SelectionIndexes(int blockStart, int blockEnd, int lineStart, int lineEnd)
	{
		BlockStart = blockStart;
		BlockEnd = blockEnd;
		LineStart = lineStart;
		LineEnd = lineEnd;
	}

	public int BlockStart
	{ get; private set; } = -1;

	public int BlockEnd
	{ get; private set; } = -1;

	public int LineStart
	{ get; private set; } = -1;

	public int LineEnd
	{ get; private set; } = -1;

	/// <summary>
	/// A shallow copy is enough because all four values are ints.
	/// </summary>
	public SelectionIndexes Clone
	{
		get
		{
			return (SelectionIndexes)MemberwiseClone();
		}
	}

	public void ClearLineStart()
	{
		LineStart = -1;
	}

	public bool HasBlock
	{
		get
		{
			return (BlockStart > -1) || (BlockEnd > -1);
		}
	}

	public bool HasLine
	{
		get
		{
			return (LineStart > -1) || (LineEnd > -1);
		}
	}

	/// <summary>
	/// For example, LineStart 5 and LineEnd 9 become LineStart -1 and LineEnd 5. With no start set
	/// in either pair, nothing changes.
	/// </summary>
	public void CollapseToEnd()
	{
		if (LineStart > -1)
		{
			LineEnd = LineStart;
			LineStart = -1;
		}
		else if (BlockStart > -1)
		{
			BlockEnd = BlockStart;
			BlockStart = -1;
		}
	}
}
