/// <summary>
/// Keeps a stack of integer counters, one per open nesting level. PushCounter opens a level at 0,
/// IncrementCurrent and DecrementCurrent change only the top counter, and PopCounter discards it to
/// return to the outer level's count. On an empty stack the changes do nothing, DecrementCurrent
/// returns false and CurrentCount returns -1.
/// </summary>
internal class NestedCounterStack
{
	public void PushCounter()
	{
	    this.counters.Push(new NestedCounterStack.Counter());
	}

    public void PopCounter()
    {
        if (this.counters.Count > 0)
        {
            this.counters.Pop();
        }
    }

    public void IncrementCurrent()
    {
        if (this.counters.Count > 0)
        {
            this.counters.Peek().Increment();
        }
    }

    public bool DecrementCurrent()
    {
        if (this.counters.Count > 0)
        {
            this.counters.Peek().Decrement();
            return true;
        }
        return false;
    }

    public bool HasCounters
    {
        get
        {
            return this.counters.Count > 0;
        }
    }

    public int CurrentCount
    {
        get
        {
            // A top counter decremented to -1 reports the same value, so HasCounters is what tells
            // the empty case apart.
            if (this.counters.Count <= 0)
            {
                return -1;
            }
            return this.counters.Peek().Value;
        }
    }

    private readonly System.Collections.Generic.Stack<NestedCounterStack.Counter> counters = new System.Collections.Generic.Stack<NestedCounterStack.Counter>();

    private class Counter
    {
        public int Value { get; private set; }

        public void Increment()
        {
            this.Value++;
        }

        public void Decrement()
        {
            this.Value--;
        }
    }
}
