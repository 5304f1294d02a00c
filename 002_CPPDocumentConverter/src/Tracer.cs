using System;
using System.Text;

/// <summary>
/// The trace of the current run: each step, timed, kept in memory so that the exception handler
/// can write it to trace.txt in the data folder.
/// </summary>
internal static partial class Tracer
{
    private static readonly StringBuilder trace = new StringBuilder();

    public static void Write(string step)
    {
        lock (trace)
        {
            trace.Append(DateTime.Now.ToString("HH:mm:ss.fff")).Append(' ').Append(step).Append('\n');
        }
    }

    public static void LogAction(string step) => Write(step);

    public static string Log
    {
        get
        {
            lock (trace)
            {
                return trace.ToString();
            }
        }
    }
}

/// <summary>
/// The trace under the name that the settings classes use.
/// </summary>
internal static class Logger
{
    public static void Log(string step) => Tracer.Write(step);

    public static void Add(string step) => Tracer.Write(step);
}
