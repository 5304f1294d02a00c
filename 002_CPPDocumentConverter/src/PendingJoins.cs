// INTERIM: names that frmMain calls and whose workers the conversion and dialog work joins next.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class OptionDialogs
{
    public static string[] Names => new string[0];

    public static Form Create(string name, int tabIndex) => throw new NotImplementedException(name);

    public static bool AffectsSnippets(string name) => false;
}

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

internal class frmFind : Form
{
    public HashSet<string> ChangedDialogs => new HashSet<string>();
}

internal class frmTranslate : Form
{
    public frmTranslate(bool firstRun) { }
}

internal class frmLicense : Form
{
    public frmLicense(bool offerFreeEdition) { }
}
