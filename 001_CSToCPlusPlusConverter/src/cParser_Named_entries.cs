/*
 * Two small holders that pair a name with an integer position. NamedEntryGroup is also a
 * ParserElement and collects ParserEntry items in the order they are added.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal sealed class NamedEntryGroup : ParserElement
{
    public int Position { get; private set; }
    public string Name { get; private set; }
    public readonly List<ParserEntry> Entries = new List<ParserEntry>();

    public NamedEntryGroup(string name, int position)
    {
        Name = name;
        Position = position;
    }

    public void AddEntry(ParserEntry entry)
    {
        // Appends without checking for duplicates or null.
        Entries.Add(entry);
    }
}

internal sealed class NamedPosition
{
    public readonly string Name;
    public readonly int Position;

    public NamedPosition(string name, int position)
    {
        Name = name;
        Position = position;
    }
}
