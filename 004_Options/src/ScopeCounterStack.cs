/*
 * Keeps a stack of integer counters, one per nested scope, and only the innermost counter is
 * changed or read. Pop and the change methods do nothing when no scope is pushed.
 */
using System.Collections.Generic;
namespace CSharpToPython;

internal sealed class ScopeCounterStack
{
    private readonly Stack<ScopeCounter> scopes = new Stack<ScopeCounter>();

    public void PushScope()
    {
        scopes.Push(new ScopeCounter());
    }
    public void PopScope()
    {
        if (scopes.Count > 0)
        {
            scopes.Pop();
        }
    }
    public void IncrementCurrent()
    {
        if (scopes.Count > 0)
        {
            scopes.Peek().Increment();
        }
    }
    /// <summary>
    /// Returns false and changes nothing when no scope is pushed.
    /// </summary>
    public bool DecrementCurrent()
    {
        if (scopes.Count > 0)
        {
            scopes.Peek().Decrement();
            return true;
        }
        return false;
    }

    public bool HasScope => scopes.Count > 0;
    /// <summary>
    /// Gives -1 when the stack is empty, but a counter decremented below zero can also read -1, so
    /// check HasScope to tell the two apart.
    /// </summary>
    public int CurrentCount => scopes.Count > 0 ? scopes.Peek().Count : -1;

    private sealed class ScopeCounter
    {
        public int Count { get; private set; }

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
