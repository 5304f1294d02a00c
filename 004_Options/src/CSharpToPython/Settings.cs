using System.Collections.Generic;

namespace CSharpToPython
{
	/// <summary>
	/// The program's options file, under the name and members that part 004's option classes call.
	/// </summary>
	internal static class TorbeLio
	{
		public static bool GetSettingBoolean(string key, bool defaultValue) => OptionsFile.GetBool(key, defaultValue);
		public static void SaveBooleanToSettings(string key, bool value) => OptionsFile.SetBool(key, value);
		public static int GetSettingInteger(string key, int defaultValue) => OptionsFile.GetInt(key, defaultValue);
		public static void SaveIntToSettings(string key, int value) => OptionsFile.SetInt(key, value);
		public static T GetSettingEnum<T>(string key, string defaultKey, Dictionary<string, T> valueMap) where T : struct => OptionsFile.GetEnum(key, defaultKey, valueMap);
		public static void SaveEnumToSettings<T>(string key, T value) => OptionsFile.SetEnum(key, value);
	}

	/// <summary>
	/// The settings store, under the name that PythonSpecificCode calls it.
	/// </summary>
	internal static class OptionsStorage
	{
		public static bool GetBool(string key, bool defaultValue) => OptionsFile.GetBool(key, defaultValue);
		public static void SetBool(string key, bool value) => OptionsFile.SetBool(key, value);
	}

	/// <summary>
	/// The naming of converted properties, chosen in the property conversion dialog.
	/// </summary>
	internal static class ConverterSettings
	{
		private const string PropertyNameConversionKey = "property_name_conversion";
		private const string PropertyNameUnderscoreKey = "property_name_underscore";
		private static readonly Dictionary<string, NameConversion> nameConversions = new Dictionary<string, NameConversion>
			{ { "LowerCamelCase", NameConversion.LowerCamelCase }, { "UpperCamelCase", NameConversion.UpperCamelCase }, { "SnakeCase", NameConversion.SnakeCase } };

		public static NameConversion PropertyNameConversion
		{
			get { return TorbeLio.GetSettingEnum(PropertyNameConversionKey, "LowerCamelCase", nameConversions); }
			set { TorbeLio.SaveEnumToSettings(PropertyNameConversionKey, value); }
		}

		public static bool PropertyNameUnderscore
		{
			get { return TorbeLio.GetSettingBoolean(PropertyNameUnderscoreKey, false); }
			set { TorbeLio.SaveBooleanToSettings(PropertyNameUnderscoreKey, value); }
		}
	}
}
