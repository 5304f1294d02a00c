public static partial class ToolUtilities
{
    /// <summary>
    /// Only calls Indications.Ignore; neither sb nor position is used.
    /// </summary>
    internal static void AppendConversionNotes(System.Text.StringBuilder sb, int position = -1)
    {
        Indications.Ignore();
    }
}
