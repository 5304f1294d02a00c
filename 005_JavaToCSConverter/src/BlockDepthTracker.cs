/// <summary>
/// Keeps a stack of separate depth counters. PushGroup starts a new counter at zero, and
/// IncreaseDepth and DecreaseDepth change only the topmost one. With no group pushed, IncreaseDepth
/// does nothing, DecreaseDepth returns false and CurrentDepth reports -1.
/// </summary>
internal class BlockDepthTracker
{

	public void PushGroup()
	{
		groups.Push(new OuterBlockGroup());
	}
	public void PopGroup()
	{
		if (groups.Count > 0)
		{
			groups.Pop();
		}
	}

	public void IncreaseDepth()
	{
		if (groups.Count > 0)
		{
			groups.Peek().Up();
		}
	}
	public bool DecreaseDepth()
	{
		if (groups.Count > 0)
		{
			groups.Peek().Down();
			return true;
		}
		return false;
	}

	public bool HasGroup
	{
		get
		{
			return groups.Count > 0;
		}
	}

	public int CurrentDepth
	{
		get
		{
			if (groups.Count <= 0)
			{
				return -1;
			}
			return groups.Peek().blockDepth;
		}
	}


	private readonly System.Collections.Generic.Stack<OuterBlockGroup> groups = new System.Collections.Generic.Stack<OuterBlockGroup>();

	private class OuterBlockGroup
	{

		public int blockDepth { get; private set; }
		public void Up()
		{
			blockDepth++;
		}
		public void Down()
		{
			blockDepth--;
		}
	}

}
