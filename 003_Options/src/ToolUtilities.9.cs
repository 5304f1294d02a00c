public static partial class ToolUtilities
{
    /// <summary>
    /// Contains only a call to Indications.Ignore.
    /// </summary>
    internal static void ResetLocalLists()
    {
        Indications.Ignore();
    }
}
