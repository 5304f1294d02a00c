using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// Writing a converted file: FileHelper's writer (its folder made when missing, a UTF-8 file
    /// with the byte order mark of File Encoding Options).
    /// </summary>
    internal static class FileWriter
    {
        public static bool WriteUtf8ByteOrderMark => FileHelper.IncludeUTF8BOM;

        public static void WriteCodeToFile(string path, string contents, Encoding encoding) => FileHelper.WriteFile(path, contents, encoding);
    }

    internal static class NewlineHelper
    {
        public static string[] SplitLines(string text) => StringUtils.SplitLines(text);

        /// <summary>
        /// The path under the output folder that stands for the path under the input folder.
        /// </summary>
        public static string ConvertFilePath(string filePath, string inputDirectory, string outputDirectory, bool matchCase, bool wholeWord, bool ordinal) =>
            StringUtils.Replace(filePath, inputDirectory, outputDirectory, matchCase, wholeWord, ordinal);
    }

    internal static class NamespaceHelper
    {
        /// <summary>
        /// A dotted name of identifiers, such as "System.Collections".
        /// </summary>
        public static bool IsCSharpNamespace(string name) => Regex.IsMatch(name, @"^[A-Za-z_]\w*(\.[A-Za-z_]\w*)*$");
    }

    internal static partial class CommentSymbols
    {
        public const string MarkerPrefix = DoubleSlash;
    }

    internal static partial class StringUtility
    {
        public static string IndentString => new string(' ', WelvaRex.GetInt("tab_size", 4));
    }

    /// <summary>
    /// Runs the second pass of a folder conversion, its progress shown in the main window or, on
    /// the command line, on the console.
    /// </summary>
    internal static class SecondPassRunner
    {
        public static void Run(ConversionLogic logic)
        {
            frmMain form = Common.MainForm;
            bool console = Common.CommandLineMode || form == null;
            logic.SetProgressReporters(
                new Reporter<string>(pass => { if (console) Console.WriteLine(pass + "..."); else form.ShowPass(pass); }),
                new Reporter<string>(file => { if (console) Console.WriteLine(file); else form.ShowFile(file); }),
                new Reporter<int>(number => { if (!console) { form.SetProgress(number); Application.DoEvents(); } }),
                new Reporter<int>(count => { if (!console) form.SetProgressMaximum(count); }));
            if (!console)
            {
                form.StartProgress(logic.TotalFileCount);
            }
            try
            {
                logic.PerformConversion();
            }
            finally
            {
                if (!console)
                {
                    form.EndProgress();
                }
            }
        }

        /// <summary>
        /// Reports on the calling thread, at once.
        /// </summary>
        private sealed class Reporter<T> : IProgress<T>
        {
            private readonly Action<T> action;

            public Reporter(Action<T> action) => this.action = action;

            public void Report(T value) => action(value);
        }
    }
}

namespace Options
{
    internal static class Default
    {
        public static bool InlineNecessaryMath => WelvaRex.GetBool("inline_necessary_math", false);
    }
}
