// The names under which ConversionProcessRecorder calls the program's classes: the user's settings,
// the data folder, and the string, comment and file helpers.
using System.IO;
using System.Text;

internal static partial class LineComments
{
    public const string _g323 = CommentDesignator;
}

internal static partial class Utils
{
    public static void AppendTextFile(string path, string text, Encoding encoding) => File.AppendAllText(path, text, encoding);
}

