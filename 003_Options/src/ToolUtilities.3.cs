/*
 * Lets Preferences, Expressions, Variables and ProgramData each initialize from user settings, in
 * that fixed order.
 */
using CodeModel;

public static partial class ToolUtilities
{
    internal static void InitializeWithUserSettings()
    {
        Preferences.InitializeWithUserSettings();
        Expressions.InitializeWithUserSettings();
        Variables.InitializeWithUserSettings();
        ProgramData.InitializeWithUserSettings();
    }
}
