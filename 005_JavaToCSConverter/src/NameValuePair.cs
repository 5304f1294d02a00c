/*
 * Holds a name and an integer value, both set once in the constructor and read-only afterwards.
 */
using Copyright_LorriVik;

internal class NameValuePair
{
    public readonly string Name;
    public readonly int Value;

    public NameValuePair(string name, int value)
    {
        Name = name;
        Value = value;
    }
}
