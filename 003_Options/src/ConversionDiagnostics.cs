/*
 * Writes diagnostic text files into TorbeLio.DataFolder: a per-snippet timing log, a rolling
 * record of the most recently parsed lines, and an indented call trace. File paths are built on
 * first use and cached in static fields. Timing and last-line recording happen only while the
 * matching setting, read through TorbeLio.GetBool, is on. RecordConversionTime only appends, so
 * DeleteConversionProcessFile is what starts a fresh log. RecordParsedLine fills an in-memory
 * buffer that WriteLastLines writes over the file and then clears.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;


/// <summary>
/// This class collects test info during testing.  All of its fields are static.
/// </summary>
public static class ConversionDiagnostics
{
    private const int MaxRecordedLines = 100; // Number of parsed lines kept.

    private static string lastLinesFilePath;


    public static void DeleteConversionProcessFile()
    {
        // Delete the conversion_process.txt file if it exists from last conversion.
        if (File.Exists(ConversionProcessFilePath))
            File.Delete(ConversionProcessFilePath);
    }


    public static string LastLinesFilePath
    {
        get
        {
            if (lastLinesFilePath == null)
                lastLinesFilePath = TorbeLio.DataFolder + Path.DirectorySeparatorChar + "last_lines_converted.txt";
            return lastLinesFilePath;
        }
    }


    private static string conversionProcessFilePath;


    private static string traceFilePath;
    private static int traceDepth;
    private static bool traceStarted;


    public static string ConversionProcessFilePath
    {
        get
        {
            if (conversionProcessFilePath == null)
                conversionProcessFilePath = TorbeLio.DataFolder + Path.DirectorySeparatorChar + "conversion_process.txt";
            return conversionProcessFilePath;
        }
    }


    /// <summary>
    /// Writes message to trace.txt, indented by nesting depth. The first call in the process
    /// deletes any old trace and writes a build-time header. A message starting with '+' raises the
    /// depth before it is written, and one starting with '-' lowers it after. A pair therefore
    /// shares an indent: "+A" and "-A" get traceDepth - 1 = 0 units, and a nested "+B" and "-B" get
    /// 1.
    /// </summary>
    public static void Trace(
        string message)
    {
        if (traceFilePath == null)
        {
            traceFilePath = TorbeLio.DataFolder + Path.DirectorySeparatorChar + "trace.txt";
        }

        if (!traceStarted)
        {
            if (File.Exists(traceFilePath))
                File.Delete(traceFilePath);

            traceStarted = true;

            FileText.Append(traceFilePath, "build utc: " + App.BuildTimeUtc.ToString() + "\r\n", Encoding.UTF8);
        }

        if (StringHelper.StartsWithChar(message, '+'))
            traceDepth++;

        FileText.Append(traceFilePath, "\r\n" + TextHelper.RepeatString(traceDepth - 1, Indentation.Unit) + message + "\r\n", Encoding.UTF8);

        if (StringHelper.StartsWithChar(message, '-'))
            traceDepth--;
    }


    /// <summary>
    /// Record the time in milliseconds that it takes to convert each snippet.
    /// </summary>
    private const string RecordConversionProcessKey = "Record conversion process";

    public static bool RecordConversionProcess
    {
        get { return TorbeLio.GetBool(RecordConversionProcessKey, false); }
        set { TorbeLio.SetBool(RecordConversionProcessKey, value); }
    }


    /// <summary>
    /// Record the last lines processed before converting each snippet.
    /// </summary>
    private const string RecordLastLinesKey = "Record last lines parsed";

    public static bool RecordLastLines
    {
        get { return TorbeLio.GetBool(RecordLastLinesKey, false); }
        set { TorbeLio.SetBool(RecordLastLinesKey, value); }
    }


    public static void RecordConversionTime(
        string fileName,
        int milliseconds,
        string description)
    {
        // An empty fileName is logged as "snippet", giving lines such as "snippet - parse - 12
        // ms".
        if (RecordConversionProcess)
            FileText.Append(ConversionProcessFilePath,
                            (fileName.Length > 0 ? fileName : "snippet") + " - " + description + " - " + milliseconds.ToString() + " ms\r\n", Encoding.UTF8);
    }


    private static readonly List<string> lastLines = new List<string>();


    private static string lastSnippetDescription = "";


    public static void RecordParsedLine(
        string line,
        string description,
        string fileName,
        bool recursive)
    {
        if (RecordLastLines)
        {
            // The description is overwritten on every call, so it names only the snippet of the
            // most recent line.
            if (fileName.Length > 0)
                lastSnippetDescription = fileName + " - " + description + (recursive ? "(recursive)" : "");
            else
                lastSnippetDescription = "snippet - " + description + (recursive ? "(recursive)" : "");

            lastLines.Add(line);

            // The buffer is capped at MaxRecordedLines: adding the 101st line drops the oldest,
            // keeping the latest 100.
            if (lastLines.Count > MaxRecordedLines)
                lastLines.RemoveAt(0);
        }
    }


    public static void WriteLastLines()
    {
        if (RecordLastLines && lastLines.Count > 0)
        {
            string lastXLinesParsed = "";
            for (int lineIndex = 0; lineIndex < lastLines.Count; lineIndex++)
                lastXLinesParsed += "\r\n" + lastLines[lineIndex];

            // The snippet description goes last as a comment line. FileText.Write replaces the
            // previous file, and the buffer is then cleared so the next snippet starts empty.
            lastXLinesParsed += "\r\n" + (LineComments.CommentPrefix + lastSnippetDescription);
            FileText.Write(LastLinesFilePath, lastXLinesParsed, Encoding.UTF8);
            lastLines.Clear();
        }
    }
}
