/*
 * Three settings, each a property that reads and writes one OptionsStore key with a fixed default.
 * Assembly resolution dialogs are shown unless bypassed, snippet and folder conversions use .NET
 * Framework assemblies, and events are converted.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus.Options
{
    public static class GeneralOptions
    {
        const string BypassAssemblyResolutionDialogsKey = "bypass_assembly_resolution_dialogs";

        public static bool BypassAssemblyResolutionDialogs
        {
            get => OptionsStore.GetBool(BypassAssemblyResolutionDialogsKey, false);
            set => OptionsStore.SetBool(BypassAssemblyResolutionDialogsKey, value);
        }

        const string AssemblySourceKey = "assembly_source_for_snippet_and_folder_conversion";

        public static AssemblySource AssemblySourceForSnippetAndFolderConversion
        {
            // The stored name is looked up in AssemblySourceLookup, and DotNetFramework is the
            // default name.
            get => OptionsStore.GetEnum(AssemblySourceKey, nameof(AssemblySource.DotNetFramework), AssemblySourceLookup);
            set => OptionsStore.SetEnum(AssemblySourceKey, value);
        }
		
        /// <summary>
        /// Keys are nameof names, so a stored value matches only a member's exact identifier. Each
        /// AssemblySource member needs an entry here.
        /// </summary>
        static readonly Dictionary<string, AssemblySource> AssemblySourceLookup = new Dictionary<string, AssemblySource>
        {
            { nameof(AssemblySource.DotNetFramework), AssemblySource.DotNetFramework },
            { nameof(AssemblySource.DotNetCore), AssemblySource.DotNetCore }
        };
    }
}
namespace CSharpToCPlusPlus.Options
{
    public static class ConverterOptions
    {
        const string ConvertEventsKey = "convert_events";

        public static bool ConvertEvents
        {
            // Events.UseHelperClass reads and writes this same key, so both default to true.
            get => OptionsStore.GetBool(ConvertEventsKey, true);
            set => OptionsStore.SetBool(ConvertEventsKey, value);
        }
    }
}
