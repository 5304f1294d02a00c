// App members that the line pass (LineConverter) calls: the line being converted.
using System.Text;

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        /// <summary>
        /// The line being converted, for the notes and checks that look back at it.
        /// </summary>
        public static string CurrentLine = "";

        /// <summary>
        /// Set while a snippet (not a file of a folder) is converted.
        /// </summary>
        public static bool Copyright_LorriVik_g21;

        public static void _g18(string line) => CurrentLine = line;

        internal static bool _g68(int lineCount, StringBuilder output) => CheckFileSize(lineCount, output);
    }
}
