// INTERIM: the conversion workers that frmMain calls; the conversion work joins them to the engine next.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class SnippetConversion
{
    public static void Convert(string fileName, string folder, bool userInitiated) => throw new NotImplementedException();

    public static void LoadSample(bool convert, Sample sample) => throw new NotImplementedException();

    public static void Save(string fileName, string code) => throw new NotImplementedException();
}

internal static class FolderConversion
{
    public static void Convert(bool batch) => throw new NotImplementedException();

    public static void RunCommandLine(string[] args, bool useOptionsFile) => throw new NotImplementedException();
}

internal static class ConversionResults
{
    public static void Compare(string source, string target) => throw new NotImplementedException();

    public static void ShowMessages(string path) => throw new NotImplementedException();
}
