/// <summary>
/// The user settings under the names that the folder conversion calls.
/// </summary>
public static partial class DorbevoUser
{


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
