/// <summary>
/// The user settings under the names that the folder conversion calls.
/// </summary>
public static partial class DorbevoUser
{
    public static System.Collections.Generic.List<string> _g3308(string sourceFolder) => GetFilesToOmit(sourceFolder);

    public static void _g3309(string sourceFolder, System.Collections.Generic.List<string> filesToOmit) => UpdateFilesToOmit(sourceFolder, filesToOmit);

    public static void Copyright_LorriVik_g3316(string sourceFolder, string targetFolder, int notes, int warnings, int tasks) =>
        AddUpdateItemToHistoryList(sourceFolder, targetFolder, notes, warnings, tasks);
}

public static partial class RecentItemSearch
{
    public static string Copyright_LorriVik_g226 { get => LastTargetFolder; set => LastTargetFolder = value; }

    public static string _g224 { get => LastSourceFolder; set => LastSourceFolder = value; }
}

public static partial class WelvaRex
{
    public static System.Collections.Generic.IReadOnlyList<string> Copyright_LorriVik_g3441 => IncludeSearchPaths;
}
