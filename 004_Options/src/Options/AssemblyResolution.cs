/*
 * Exposes two assembly-resolution settings as static properties that read and write OptionsStorage
 * under fixed keys.
 */
using System.Collections.Generic;

namespace Options
{
    public static class AssemblyResolution
    {
        private const string BypassAssemblyResolutionDialogs = "bypass_assembly_resolution_dialogs";
        private const string AssemblySourceForSnippetAndFolderConversion = "assembly_source_for_snippet_and_folder_conversion";

        /// <summary>
        /// Reads false when nothing has been stored.
        /// </summary>
        public static bool BypassAssemblyResolutionDialogs_ { get => OptionsStorage.GetBool(BypassAssemblyResolutionDialogs, false); set => OptionsStorage.SetBool(BypassAssemblyResolutionDialogs, value); }

        /// <summary>
        /// The stored text is mapped through DotNetFrameworkOrCore, with "DotNetFramework" given as
        /// the default name.
        /// </summary>
        public static AssemblySource DotNetFrameworkOrCore_ { get => OptionsStorage.GetEnum<AssemblySource>(AssemblySourceForSnippetAndFolderConversion, "DotNetFramework", DotNetFrameworkOrCore); set => OptionsStorage.SetEnum<AssemblySource>(AssemblySourceForSnippetAndFolderConversion, value); }
        /// <summary>
        /// The keys are the stored names, so they must stay equal to the AssemblySource member
        /// names they pair with.
        /// </summary>
        private static readonly Dictionary<string, AssemblySource> DotNetFrameworkOrCore = new Dictionary<string, AssemblySource> { { "DotNetFramework", AssemblySource.DotNetFramework }, { "DotNetCore", AssemblySource.DotNetCore } };
    }
}
