public static partial class RecentItemSearch
{
    /// <summary>
    /// Both properties forward to the last target and source folder values.
    /// </summary>
    public static string OutputFolder { get => LastTargetFolder; set => LastTargetFolder = value; }

    public static string InputFolder { get => LastSourceFolder; set => LastSourceFolder = value; }
}

