public static partial class RecentItemSearch
{
    public static string Copyright_LorriVik_g226 { get => LastTargetFolder; set => LastTargetFolder = value; }

    public static string _g224 { get => LastSourceFolder; set => LastSourceFolder = value; }
}

