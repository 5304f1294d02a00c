/// <summary>
/// The main window's members under the names that the folder and command-line conversion
/// (ConversionProcess) calls them by.
/// </summary>
internal partial class frmMain
{
    public string SourceFolder { get => FolderSource; set => FolderSource = value; }

    public string OutputFolder { get => TargetFolder; set => TargetFolder = value; }

    public string InputText { get => OriginalCode; set => OriginalCode = value; }

    public string OutputText { get => ConvertedCode; set => ConvertedCode = value; }

    public bool ConvertEnabled { set => FolderConversionEnabled = value; }

    public bool ResultsAvailable { set => ResultLinksEnabled = value; }
}
