using System;
using System.Linq;

// Members of the string helper library that the files of part 003 call.
internal static partial class StringUtils
{
    public static int IndexOfIgnoreCase(string text, string find) => text.IndexOf(find, StringComparison.OrdinalIgnoreCase);
    public static bool EndsWithChar(string text, char end) => text.Length > 0 && text[text.Length - 1] == end;
    public static bool StartsWithChar(string text, char start) => text.Length > 0 && text[0] == start;
    public static bool _g3047(string text, char end) => EndsWithChar(text, end);
    public static string Normalize(string text) => string.Concat(text.Where(c => !char.IsWhiteSpace(c)));
}
