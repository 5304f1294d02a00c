/*
 * Records up to two character ranges in a text, primary and secondary, with -1 meaning unset. The
 * (text, name) constructor fills the primary pair from _g4548._g4317._g3405. Only if that call
 * returns false does it try _g3403 for the secondary pair, so it never sets both. HasPrimary and
 * HasSecondary report true when either end of their pair is set. MoveStartToEnd changes only the
 * primary pair when it has a start, and otherwise the secondary pair.
 */
namespace CSharpToCPlusPlus;
internal sealed class TextPositions
{
	public int SecondaryStart { get; private set; } = -1;
	public int SecondaryEnd { get; private set; } = -1;

	public int PrimaryStart { get; private set; } = -1;
	public int PrimaryEnd { get; private set; } = -1;

	public TextPositions()
	{
	}

	public TextPositions(string text, string name)
	{
		if (_g4548._g4317._g3405(text, name, out int primaryStart, out int primaryEnd))
		{
			this.PrimaryStart = primaryStart;
			this.PrimaryEnd = primaryEnd;
		}
		else if (_g4548._g4317._g3403(text, name, out int secondaryStart, out int secondaryEnd))
		{
			this.SecondaryStart = secondaryStart;
			this.SecondaryEnd = secondaryEnd;
		}
	}

	public TextPositions(int primaryStart, int primaryEnd)
	{
		PrimaryStart = primaryStart;
		PrimaryEnd = primaryEnd;
	}

	public TextPositions(int secondaryStart, int secondaryEnd, int primaryStart, int primaryEnd)
	{
		SecondaryStart = secondaryStart;
		SecondaryEnd = secondaryEnd;
		PrimaryStart = primaryStart;
		PrimaryEnd = primaryEnd;
	}

	public TextPositions Copy
	{
		get
		{
			// All fields are ints, so the member-wise clone is fully independent of this instance.
			return (TextPositions) MemberwiseClone();
		}
	}

	public void ClearPrimaryStart()
	{
		PrimaryStart = -1;
	}

	public bool HasSecondary
	{
		get
		{
			return SecondaryStart > -1 || SecondaryEnd > -1;
		}
	}

	public bool HasPrimary
	{
		get
		{
			return PrimaryStart > -1 || PrimaryEnd > -1;
		}
	}

	public void MoveStartToEnd()
	{
		if (PrimaryStart > -1)
		{
			PrimaryEnd = PrimaryStart;
			PrimaryStart = -1;
		}
		else if (SecondaryStart > -1)
		{
			SecondaryEnd = SecondaryStart;
			SecondaryStart = -1;
		}
	}
}
