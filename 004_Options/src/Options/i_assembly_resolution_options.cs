/*
 * Declares the assembly sources a conversion can draw on and exposes three assembly resolution
 * settings through TorbeLio. Each property forwards its key and default on every get and set. The
 * source setting is read as text and mapped to AssemblySource through a lookup table, in the same
 * way as the region setting.
 */
using System.Collections.Generic;

internal enum AssemblySource { DotNetFramework, DotNetCore }

namespace Options
{
    internal static class AssemblyResolution
    {
        private const string ConvertAssemblyInfoAttributesToFieldsSettingName = "convert_assemblyinfo_attributes_to_fields";
        private const string BypassAssemblyResolutionDialogsSettingName = "bypass_assembly_resolution_dialogs";

        private const string AssemblySourceForSnippetAndFolderConversionSettingName = "assembly_source_for_snippet_and_folder_conversion";

        /// <summary>
        /// Keys match the member names exactly and are used to map stored text back to an
        /// AssemblySource.
        /// </summary>
        private static readonly Dictionary<string, AssemblySource> AssemblySourceValues =
            new Dictionary<string, AssemblySource>() { { "DotNetFramework", AssemblySource.DotNetFramework }, { "DotNetCore", AssemblySource.DotNetCore } };

        /// <summary>
        /// Both boolean settings in this class pass false as their default.
        /// </summary>
        public static bool ConvertAssemblyInfoAttributesToFields { get => TorbeLio.GetBoolSetting(ConvertAssemblyInfoAttributesToFieldsSettingName, false); set => TorbeLio.SaveBoolSetting(ConvertAssemblyInfoAttributesToFieldsSettingName, value); }

        public static bool BypassAssemblyResolutionDialogs { get => TorbeLio.GetBoolSetting(BypassAssemblyResolutionDialogsSettingName, false); set => TorbeLio.SaveBoolSetting(BypassAssemblyResolutionDialogsSettingName, value); }

        /// <summary>
        /// The default text DotNetFramework is a key of AssemblySourceValues, so it maps to
        /// AssemblySource.DotNetFramework.
        /// </summary>
        public static AssemblySource AssemblySourceForSnippetAndFolderConversion { get => TorbeLio.GetEnumSetting(AssemblySourceForSnippetAndFolderConversionSettingName, "DotNetFramework", AssemblySourceValues); set => TorbeLio.SaveEnumSetting(AssemblySourceForSnippetAndFolderConversionSettingName, value); }
    }
}
