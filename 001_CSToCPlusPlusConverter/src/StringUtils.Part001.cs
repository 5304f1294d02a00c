// The members of the string helper library that part 001 calls.
internal static partial class StringUtils
{
    public static bool StartsWith(string text, char start) => text.Length > 0 && text[0] == start;
}
