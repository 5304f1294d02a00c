/*
 * Groups the settings that shape the structure of the generated C# code as static properties. Each
 * is a getter and setter pair over a SettingsStore entry named by a private key constant. Getters
 * pass a default for when nothing is stored: true for contract conversion and single-file globals,
 * false for the other two flags, and an empty string for the namespace.
 */
using System.Text;

namespace Options
{
	public static class CSharpStructureOptions
	{
		private const string ConvertContractsKey = "convert_contracts";
		public static bool ConvertContracts
		{
			get
			{
				return SettingsStore.GetBool(ConvertContractsKey, true);
			}
			set
			{
				SettingsStore.SetBool(ConvertContractsKey, value);
			}
		}

		private const string ConvertPublicFieldsToAutoPropertiesKey = "convert_public_fields_to_auto_properties";
		public static bool ConvertPublicFieldsToAutoProperties
		{
			get
			{
				return SettingsStore.GetBool(ConvertPublicFieldsToAutoPropertiesKey, false);
			}
			set
			{
				SettingsStore.SetBool(ConvertPublicFieldsToAutoPropertiesKey, value);
			}
		}

		private const string CombineNestedNamespacesKey = "combine_nested_namespaces";
		public static bool CombineNestedNamespaces
		{
			get
			{
				return SettingsStore.GetBool(CombineNestedNamespacesKey, false);
			}
			set
			{
				SettingsStore.SetBool(CombineNestedNamespacesKey, value);
			}
		}

		private const string KeepGlobalsInASingleFileKey = "keep_globals_in_a_single_file";
		public static bool KeepGlobalsInASingleFile
		{
			get
			{
				return SettingsStore.GetBool(KeepGlobalsInASingleFileKey, true);
			}
			set
			{
				SettingsStore.SetBool(KeepGlobalsInASingleFileKey, value);
			}
		}

		private const string DefaultNamespaceKey = "default_namespace";
		/// <summary>
		/// The namespace text is stored and returned as given, with no checking or trimming here.
		/// </summary>
		public static string DefaultNamespace
		{
			get
			{
				return SettingsStore.GetString(DefaultNamespaceKey, "");
			}
			set
			{
				SettingsStore.SetString(DefaultNamespaceKey, value);
			}
		}
	}
}
