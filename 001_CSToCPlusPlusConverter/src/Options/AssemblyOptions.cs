/*
 * Exposes three assembly settings as static properties, each reading and writing one named entry
 * through TorbeLio; the two flags pass false when read, and the assembly source passes a name and
 * a lookup table.
 */
namespace CSharpToCPlusPlus.Options
{
	public static class AssemblyOptions
	{
		private const string CONVERT_ATTRIBUTES_FIELD_NAME = "convert_assemblyinfo_attributes_to_fields";
		private const string BYPASS_RESOLUTION_FIELD_NAME = "bypass_assembly_resolution_dialogs";
		private const string ASSEMBLY_SOURCE_FIELD_NAME = "assembly_source_for_snippet_and_folder_conversion";

		public static bool ConvertAssemblyInfoAttributesToFields
		{
			get => TorbeLio.GetValue(CONVERT_ATTRIBUTES_FIELD_NAME, false);
			set => TorbeLio.SetValue(CONVERT_ATTRIBUTES_FIELD_NAME, value);
		}

		public static bool BypassAssemblyResolutionDialogs
		{
			get => TorbeLio.GetValue(BYPASS_RESOLUTION_FIELD_NAME, false);
			set => TorbeLio.SetValue(BYPASS_RESOLUTION_FIELD_NAME, value);
		}

		public static AssemblyLanguage AssemblySource
		{
			// The string "DotNetFramework" and CurrentState, which maps each stored name to its
			// AssemblyLanguage value, are passed together when the setting is read.
			get => TorbeLio.GetValue<AssemblyLanguage>(ASSEMBLY_SOURCE_FIELD_NAME, "DotNetFramework", CurrentState);
			set => TorbeLio.SetValue<AssemblyLanguage>(ASSEMBLY_SOURCE_FIELD_NAME, value);
		}

		private static readonly System.Collections.Generic.Dictionary<string, AssemblyLanguage> CurrentState =
			new System.Collections.Generic.Dictionary<string, AssemblyLanguage> { { "DotNetFramework", AssemblyLanguage.DotNetFramework }, { "DotNetCore", AssemblyLanguage.DotNetCore } };
	}

}
