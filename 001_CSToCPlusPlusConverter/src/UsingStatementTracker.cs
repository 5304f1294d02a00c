using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// One counter per open using block, innermost on top; nesting depth is the stack size.
/// </summary>
internal sealed class UsingStatementTracker
{
    private readonly Stack<UsingCounter> _usingCounters = new Stack<UsingCounter>();

    public void EnterUsing()
    {
        _usingCounters.Push(new UsingCounter());
    }

    /// <summary>
    /// Extra exits are ignored, so an unbalanced exit never throws.
    /// </summary>
    public void ExitUsing()
    {
        if (_usingCounters.Count > 0)
        {
            _usingCounters.Pop();
        }
    }

    public void IncrementCount()
    {
        if (_usingCounters.Count > 0)
        {
            _usingCounters.Peek().Increment();
        }
    }

    /// <summary>
    /// Returns false when outside any using block, so the caller can tell the decrement was not
    /// applied.
    /// </summary>
    public bool DecrementCount()
    {
        if (_usingCounters.Count > 0)
        {
            _usingCounters.Peek().Decrement();
            return true;
        }
        return false;
    }

    public bool IsWithinUsing
    {
        get
        {
            return _usingCounters.Count > 0;
        }
    }

    /// <summary>
    /// Get the count for the Using statement that the code is currently within.
    /// Returns -1 if the current line the code is converting is not within a Using statement.
    /// </summary>
    public int CurrentCount
    {
        get
        {
            if (_usingCounters.Count > 0)
            {
                return _usingCounters.Peek().Count;
            }
            else
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// Count starts at zero and is not clamped, so it can go negative if decrements outnumber
    /// increments.
    /// </summary>
    private sealed class UsingCounter
    {
        public int Count
        {
            get;
            private set;
        }

        public void Increment()
        {
            Count++;
        }

        public void Decrement()
        {
            Count--;
        }
    }
}
