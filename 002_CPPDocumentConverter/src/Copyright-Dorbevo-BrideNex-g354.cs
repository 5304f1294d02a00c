/// <summary>
/// Holds a key, value and note as read-only fields set once in the constructor.
/// </summary>
internal
class
TextEntry
{
    public readonly string Key, Value, Note;

    public TextEntry(string key, string value, string note)
    {
        Key = key;
        Value = value;
        Note = note;
    }
}
