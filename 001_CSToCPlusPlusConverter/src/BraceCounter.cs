/*
 * Tracks brace depth per nesting scope: AddBrace pushes a fresh counter, AddBraceCount and
 * RemoveBraceCount change only the top counter, and RemoveBrace pops it. Calls on an empty stack
 * do nothing, and RemoveBraceCount then returns false.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal class BraceCounter
{

    public void AddBrace()
    {
        braceCountStack.Push(new BraceLevel());
    }
    public void RemoveBrace()
    {
        if (braceCountStack.Count > 0)
        {
            braceCountStack.Pop();
        }
    }
    public void AddBraceCount()
    {
        if (braceCountStack.Count > 0)
        {
            braceCountStack.Peek().AddBrace();
        }
    }
    public bool RemoveBraceCount()
    {
        if (braceCountStack.Count > 0)
        {
            braceCountStack.Peek().RemoveBrace();
            return true;
        }
        return false;
    }
    public bool Count => braceCountStack.Count > 0;
    /// <summary>
    /// Gives -1 when no scope is open, so callers can tell that apart from an open scope whose
    /// counter is 0; a counter can also go below 0, since nothing stops it.
    /// </summary>
    public int CurrentBraceCount => braceCountStack.Count > 0 ? braceCountStack.Peek().BraceCount : -1;

    private readonly Stack<BraceLevel> braceCountStack = new Stack<BraceLevel>();

    private class BraceLevel
    {
        public int BraceCount { get; private set; }
        public void AddBrace()
        {
            BraceCount++;
        }
        public void RemoveBrace()
        {
            BraceCount--;
        }
    }
}
