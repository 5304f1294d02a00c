using Copyright_LorriVik;

/// <summary>
/// An immutable name and integer value pair.
/// </summary>
internal class _g508
{
    public readonly string _g153;
    public readonly int Copyright_LorriVik_g231;

    public _g508(string name, int value)
    {
        _g153 = name;
        Copyright_LorriVik_g231 = value;
    }
}
