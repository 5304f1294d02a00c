/*
 * Exposes three assembly-related settings as static properties. Each getter and setter passes the
 * same fixed key constant to TorbeLio, so a property reads and writes one key. The enum setting is
 * read back through assemblySourceMap, with "DotNetFramework" passed as the default string.
 */
using System.Collections.Generic;

namespace CSharpToPython.Options
{
    public static class AssemblyOptions
    {
        private const string _assemblyStatements = "convert_assemblyinfo_attributes_to_fields";
        private const string _bypassAssemblyResolutionDialogs = "bypass_assembly_resolution_dialogs";
        private const string _assemblySourceForSnippetAndFolderConversion = "assembly_source_for_snippet_and_folder_conversion";

        public static bool ConvertAssemblyStatements
        {
            get { return TorbeLio.GetSettingBoolean(_assemblyStatements, false); }
            set { TorbeLio.SaveBooleanToSettings(_assemblyStatements, value); }
        }

        public static bool BypassAssemblyResolutionDialogs
        {
            get { return TorbeLio.GetSettingBoolean(_bypassAssemblyResolutionDialogs, false); }
            set { TorbeLio.SaveBooleanToSettings(_bypassAssemblyResolutionDialogs, value); }
        }

        public static DotNetCodeAssembly AssemblySourceForSnippetAndFolderConversion
        {
            // The default string must be a key of assemblySourceMap; "DotNetFramework" maps to
            // DotNetCodeAssembly.DotNetFramework.
            get { return TorbeLio.GetSettingEnum(_assemblySourceForSnippetAndFolderConversion, 
                "DotNetFramework", assemblySourceMap); }
            set { TorbeLio.SaveEnumToSettings(_assemblySourceForSnippetAndFolderConversion, value); }
        }

        /// <summary>
        /// Static field initializers run before any static member of the class is used, so the map
        /// is ready when the getter above reads it, even though it is declared later.
        /// </summary>
        private static readonly Dictionary<string, DotNetCodeAssembly> assemblySourceMap =
            new Dictionary<string, DotNetCodeAssembly>
            { { "DotNetFramework", DotNetCodeAssembly.DotNetFramework }, { "DotNetCore", DotNetCodeAssembly.DotNetCore } };

    }
}
