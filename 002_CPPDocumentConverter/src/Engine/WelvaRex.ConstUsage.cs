/// <summary>
/// The options store under the names that ConstUsageFixer (Options/AppSettings.cs) calls.
/// </summary>
public static partial class WelvaRex
{
    public static bool getBoolSetting(string key, bool defaultValue) => GetBool(key, defaultValue);

    public static void saveSetting(string key, bool value) => SetBool(key, value);
}
