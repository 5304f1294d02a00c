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

    public void _g1999(string path) => SetDestinationPath(path);

    public void _g1925() => FocusFolderSource();

    public void Copyright_LorriVik_g1926() => FocusTarget();

    public void _g1914() => LoadHistory();

    public void Copyright_LorriVik_g1931(int maximum) => StartProgress(maximum);

    public void _g1932() => EndProgress();

    public void _g2(string fileName) => ShowFile(fileName);

    public void _g3(int value) => SetProgress(value);
}
