// Names that FileHelper.cs calls, over the program's App, options and string helper library.
global using StringUtility = StringUtils;
using System;

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        public static bool IsJavaTarget => DestinationIsJava;
        public static bool IsPythonTarget => DestinationIsPython;
    }
}

namespace Options
{
    internal static partial class Current
    {
        public static bool UnixLineEndings { get => Formatting.UnixLineEndings; set => Formatting.UnixLineEndings = value; }
    }
}

internal static partial class StringUtils
{
    /// <summary>
    /// Ordinal comparison with no culture rules; two nulls are equal, but null and "" are not.
    /// </summary>
    public static bool EqualsIgnoreCase(string text1, string text2) => string.Equals(text1, text2, StringComparison.OrdinalIgnoreCase);
    public static bool EndsWith(string text, char end) => EndsWithChar(text, end);
    /// <summary>
    /// With removeEmptyEntries false, "a,,b" gives three parts with an empty middle one; with it
    /// true, it gives two.
    /// </summary>
    public static string[] Split(string text, char separator, bool removeEmptyEntries) =>
        text.Split(new[] { separator }, removeEmptyEntries ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
}
