using System.Collections.Generic;

/// <summary>
/// The names under which part 004's option classes call the settings store.
/// </summary>
public static partial class TorbeLio
{
	public static bool GetSettingBoolean(string key, bool defaultValue) => GetBoolOption(key, defaultValue);
	public static void SaveBooleanToSettings(string key, bool value) => SetBoolOption(key, value);
	public static int GetSettingInteger(string key, int defaultValue) => GetIntOption(key, defaultValue);
	public static void SaveIntToSettings(string key, int value) => SetIntOption(key, value);
	public static T GetSettingEnum<T>(string key, string defaultKey, Dictionary<string, T> valueMap) where T : struct => GetEnumOption(key, defaultKey, valueMap);
	public static void SaveEnumToSettings<T>(string key, T value) => SetEnumOption(key, value);
}
