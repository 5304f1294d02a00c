/*
 * Records conversion diagnostics to two text files under TorbeLio.SettingsFolder, each turned on
 * by its own boolean setting stored through TorbeLio. ConversionStep appends one timing line per
 * call to the conversion-process file, and Clear deletes that file. AddLastLineParsed keeps a
 * rolling in-memory list of the newest method names plus a summary of the latest call.
 * WriteLastLinesParsed overwrites the last-lines file with that list and empties it, so it reports
 * only names added since the previous write.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// This class is used to capture the conversion process to a text file for debugging purposes.
/// </summary>   
internal static class CaptureConversionProcess
{
    private static readonly string _interToAltLanguagePath;
    private static readonly string _converionProcessPath;
    /// <summary>
    /// Setting keys for the two switches; both read as false until set.
    /// </summary>
    private const string _recordConversionProcess = "Record conversion process";
    private const string _recordLastLinesParsed = "Record last lines parsed";
    private const int _numRecentRecordsToSave = 100;
    private static readonly List<string> _queue = new List<string>();
    private static string _lastSnippet = "";

    static CaptureConversionProcess()
    {
        _interToAltLanguagePath = TorbeLio.SettingsFolder + Path.DirectorySeparatorChar + "last_lines_converted.txt";
        _converionProcessPath = TorbeLio.SettingsFolder + Path.DirectorySeparatorChar + "conversion_process.txt";
    }

    public static void Clear()
    {
        if (File.Exists(_converionProcessPath))
            File.Delete(_converionProcessPath);
    }

    public static string InterToAltLanguagePath => _interToAltLanguagePath;

    public static string ConversionProcessPath => _converionProcessPath;

    public static bool RecordConversionProcess
    {
        get => TorbeLio.GetBool(_recordConversionProcess, false);
        set => TorbeLio.SetBool(_recordConversionProcess, value);
    }

    public static bool RecordLastLinesParsed
    {
        get => TorbeLio.GetBool(_recordLastLinesParsed, false);
        set => TorbeLio.SetBool(_recordLastLinesParsed, value);
    }

    public static void ConversionStep(string fileName, int elapsedMS, string methodName)
    {
        // An empty file name is logged as "snippet", so a 12 ms step named Convert becomes
        // "snippet - Convert - 12 ms".
        if (RecordConversionProcess)
            TFile.AppendAllText(_converionProcessPath, (fileName.Length > 0 ? fileName : "snippet") + " - " + methodName + " - " + elapsedMS + " ms" + "\r\n", Encoding.UTF8);
    }

    public static void AddLastLineParsed(string methodName, string returnType, string className, bool isOverload)
    {
        if (RecordLastLinesParsed)
        {
            // Only the latest call's summary survives; each call overwrites it, while method names
            // accumulate in the list.
            if (className.Length > 0)
                _lastSnippet = className + " - " + returnType + (isOverload ? "(recursive)" : "");
            else
                _lastSnippet = "snippet - " + returnType + (isOverload ? "(recursive)" : "");
            _queue.Add(methodName);
            // Keeps at most 100 names by dropping the oldest, so adding the 101st evicts the
            // first.
            if (_queue.Count > _numRecentRecordsToSave)
                _queue.RemoveAt(0);
        }
    }

    public static void WriteLastLinesParsed()
    {
        if (RecordLastLinesParsed && _queue.Count > 0)
        {
            string memberNamesParsed = "";
            for (int i = 0; i < _queue.Count; i++)
                memberNamesParsed += "\r\n" + _queue[i];
            // Each name sits on its own line after a leading line break, and the indented summary
            // of the last call comes last.
            memberNamesParsed += "\r\n" + App.Indent + _lastSnippet;
            TFile.WriteAllText(_interToAltLanguagePath, memberNamesParsed, Encoding.UTF8);
            _queue.Clear();
        }
    }
}
