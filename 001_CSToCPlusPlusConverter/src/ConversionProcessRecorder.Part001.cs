// The names under which ConversionProcessRecorder calls the program's classes: the user's settings,
// the data folder, and the string, comment and file helpers.
using System.IO;
using System.Text;

public static partial class DorbevoUser
{
    public static bool _g3752(string name, bool defaultValue) => GetValue(name, defaultValue);
    public static void _g3758(string name, bool value) => SetValue(name, value);
}

internal static partial class StringUtils
{
    public static bool _g1087(string text, char start) => StartsWith(text, start);
    public static string _g3543(int count, string text) => _g3078(count, text);
}

internal static partial class _g127
{
    public const string _g323 = _g128;
}

internal static partial class Utils
{
    public static void _g1882(string path, string text, Encoding encoding) => WriteAllText(path, text, encoding);
    public static void _g1883(string path, string text, Encoding encoding) => File.AppendAllText(path, text, encoding);
}

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        public static string _g94 => DataFolder;
    }
}
