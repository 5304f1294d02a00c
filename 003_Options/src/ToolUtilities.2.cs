/*
 * Initializes ProgramData's user settings and then applies them, in that order.
 */
using CodeModel;

public static partial class ToolUtilities
{
    internal static void InitializeUserSettings()
    {
        ProgramData.InitializeUserSettings();
        ProgramData.ApplyUserSettings();
    }
}
