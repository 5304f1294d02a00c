using System.Collections.Generic;

/// <summary>
/// The names under which part 004's option classes call the settings store.
/// </summary>
public static partial class TorbeLio
{
	public static bool GetSettingBoolean(string key, bool defaultValue) => GetBool(key, defaultValue);
	public static void SaveBooleanToSettings(string key, bool value) => SetBool(key, value);
	public static int GetSettingInteger(string key, int defaultValue) => GetInt(key, defaultValue);
	public static void SaveIntToSettings(string key, int value) => SetInt(key, value);
	public static T GetSettingEnum<T>(string key, string defaultKey, Dictionary<string, T> valueMap) where T : struct => GetEnum(key, defaultKey, valueMap);
	public static void SaveEnumToSettings<T>(string key, T value) => SetEnum(key, value);
}
