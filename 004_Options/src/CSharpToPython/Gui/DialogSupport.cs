using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CSharpToPython
{
	/// <summary>
	/// Messages shown by part 004's dialogs, captioned with the product name.
	/// </summary>
	internal static class MessageBoxEx
	{
		public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text, App.ProductName);
	}

	/// <summary>
	/// Opens a topic of the program's help page.
	/// </summary>
	internal static class HelpLauncher
	{
		public static void ShowTopic(string topic) => Common.ShowHelp(topic);
	}

	internal static class Help
	{
		public static void ShowDialog(string topic) => Common.ShowHelp(topic);
	}

	internal static class ProjectSettings
	{
		public static string NetCoreSDKFolder => Environment.GetEnvironmentVariable("ProgramFiles") + "\\dotnet\\shared";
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
