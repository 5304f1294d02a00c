/// <summary>
/// The main window's members under the names that the folder and command-line conversion
/// (ConversionProcess) calls them by.
/// </summary>
internal partial class frmMain
{
    public string _g1928 { get => FolderSource; set => FolderSource = value; }

    public string _g1929 { get => TargetFolder; set => TargetFolder = value; }

    public string _g1937 { get => OriginalCode; set => OriginalCode = value; }

    public string _g1938 { get => ConvertedCode; set => ConvertedCode = value; }

    public bool _g1860 { set => FolderConversionEnabled = value; }

    public bool Copyright_LorriVik_g1886 { set => ResultLinksEnabled = value; }








}
