/*
 * Records diagnostics about a conversion run: an in-memory indented log, timing lines appended to
 * a text file in App.DataFolder, and a rolling window of the most recently parsed lines that is
 * written out on demand. Timing and last-line recording each run only while their setting is on,
 * and the setting is read again on every call. RecordLineParsed fills the window, and
 * WriteLastLines writes it to disk and then empties it. All state is static and shared by every
 * caller.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

public static partial class ConversionProcessRecorder
{
    #region Private Fields

    /*record_conversion_process Settings*/
    private const string RecordConversionProcessSetting = "record_conversion_process";

    /*record_last_lines_parsed Settings*/
    private const string RecordLastLinesParsedSetting = "record_last_lines_parsed";

    /// <summary>
    /// Holds lines already indented by AddLogLine; LogText reads them back in insertion order.
    /// </summary>
    private static readonly List<string> _logLines = new List<string>();

    /// <summary>
    /// Nesting depth, raised by lines starting with '+' and lowered by lines starting with '-'.
    /// </summary>
    private static int _indentLevel = 0;

    /*Last 100 Lines*/
    private const int MaxLastLines = 100;

    /// <summary>
    /// Rolling window of parsed lines, oldest first, never longer than MaxLastLines after
    /// RecordLineParsed returns.
    /// </summary>
    private static readonly List<string> _lastLines = new List<string>();

    /// <summary>
    /// Describes only the source of the most recently recorded line and is overwritten on each
    /// RecordLineParsed call.
    /// </summary>
    private static string _lastLineSource = "";

    /// <summary>
    /// Both paths are built from App.DataFolder on first access to the matching property and cached
    /// afterwards.
    /// </summary>
    private static string _lastLinesFilePath;
    private static string _conversionProcessFilePath;

    public static bool RecordConversionProcess
    {
        get
        {
            return DorbevoUser.GetValue(RecordConversionProcessSetting, false);
        }
        set
        {
            DorbevoUser.SetValue(RecordConversionProcessSetting, value);
        }
    }

    public static bool RecordLastLinesParsed
    {
        get
        {
            return DorbevoUser.GetValue(RecordLastLinesParsedSetting, false);
        }
        set
        {
            DorbevoUser.SetValue(RecordLastLinesParsedSetting, value);
        }
    }

    public static string LastLinesFilePath
    {
        get
        {
            if (_lastLinesFilePath == null)
            {
                char ch = System.IO.Path.DirectorySeparatorChar;
                _lastLinesFilePath = App.DataFolder + ch + "last_lines_converted.txt";
            }
            return _lastLinesFilePath;
        }
    }

    public static string ConversionProcessFilePath
    {
        get
        {
            if (_conversionProcessFilePath == null)
            {
                char ch = System.IO.Path.DirectorySeparatorChar;
                _conversionProcessFilePath = App.DataFolder + ch + "conversion_process.txt";
            }
            return _conversionProcessFilePath;
        }
    }
    #endregion

    public static void DeleteConversionProcessFile()
    {
        if (System.IO.File.Exists(ConversionProcessFilePath))
        {
            System.IO.File.Delete(ConversionProcessFilePath);
        }
    }

    /// <summary>
    /// The depth is raised before a '+' line is stored and lowered after a '-' line is stored, so
    /// both ends of a block get the same indentation. For example, "+A", "x", "-A" from depth 0 all
    /// sit at depth 1 and are not indented, while a nested "+B" reaches depth 2 and is indented by
    /// four spaces.
    /// </summary>
    public static void AddLogLine(string line)
    {
        if (StringUtils.StartsWith(line, '+'))
        {
            _indentLevel++;
        }

        if (_indentLevel > 1)
        {
            _logLines.Add(StringUtils.Repeat(_indentLevel - 1, "    ") + line);
        }
        else
        {
            _logLines.Add(line);
        }

        if (StringUtils.StartsWith(line, '-'))
        {
            _indentLevel--;
        }
    }

    public static string LogText
    {
        get
        {
            string text = "build date: " + App.DestinationIsCSharp + "\n";
            foreach (string line in _logLines)
            {
                text += "\n" + line;
            }
            return text;
        }
    }

    public static void RecordConversionTime(string fileName, int milliseconds, string description)
    {
        if (RecordConversionProcess)
        {
            // An empty file name is logged as "snippet", and each entry ends with CRLF, for
            // example "a.cs - parse - 12 ms".
            Utils.AppendTextFile(ConversionProcessFilePath, ((fileName.Length > 0 ? fileName : "snippet") + " - " + description + " - " + milliseconds + " ms\r\n"), System.Text.Encoding.UTF8);
        }
    }

    public static void RecordLineParsed(string line, string context, string fileName, bool recursive)
    {
        if (RecordLastLinesParsed)
        {
            if (fileName.Length > 0)
            {
                _lastLineSource = fileName + " - " + context + ((recursive) ? "(recursive)" : "");
            }
            else
            {
                _lastLineSource = "snippet - " + context + ((recursive) ? "(recursive)" : "");
            }

            _lastLines.Add(line);
            // Adding the 101st line drops the oldest one, so the window keeps the last 100.
            if (_lastLines.Count > MaxLastLines)
            {
                _lastLines.RemoveAt(0);
            }
        }
    }

    public static void WriteLastLines()
    {
        if (RecordLastLinesParsed && _lastLines.Count > 0)
        {
            string text = "";
            for (int i = 0; i < _lastLines.Count; i++)
            {
                text += "\r\n" + _lastLines[i];
            }
            // Only the source of the last recorded line is written, after all of the lines.
            text += "\r\n" + LineComments._g323 + _lastLineSource;

            Utils.WriteAllText(LastLinesFilePath, text, System.Text.Encoding.UTF8);
            // Clearing after the write means the next call writes only lines recorded since then,
            // and it overwrites the file.
            _lastLines.Clear();
        }
    }
}
