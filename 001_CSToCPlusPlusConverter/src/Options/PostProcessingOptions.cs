/*
 * Exposes post-processing switches as static properties backed by named preferences in
 * PreferenceSettings. Each getter except RemoveContracts reads its stored value on every access
 * with its own default, so a setter's change shows on the next read. The region directive choice
 * is stored by enum name and mapped back through a string-to-enum table.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CSharpToCPlusPlus.Options
{
    using RegionAction = CSharpToCPlusPlus.RegionConversionOption;
    public static class PostProcessingOptions
    {

        /// <summary>
        /// Off by default, like most switches here; the key text is the stored preference name, so
        /// renaming it loses saved values.
        /// </summary>
        private const string keyConvertADefinesToFields = "convert_assemblyinfo_attributes_to_fields";
        public static bool ConvertADefinesToFields { get { return PreferenceSettings.GetBool(keyConvertADefinesToFields, false); } set { PreferenceSettings.PutBool(keyConvertADefinesToFields, value); } }

        private const string keyDisposeToDestructor = "convert_disposable_dispose_to_destructor";
        public static bool DisposeToDestructor { get { return PreferenceSettings.GetBool(keyDisposeToDestructor, false); } set { PreferenceSettings.PutBool(keyDisposeToDestructor, value); } }

        private const string keyRemoveContracts = "convert_contracts";
        /// <summary>
        /// allowed to write but not to read
        /// </summary>
        public static bool RemoveContracts { get { return false; } set { PreferenceSettings.PutBool(keyRemoveContracts, value); } }

        private const string keyConvertAutomaticProperties = "convert_automatic_properties_to_fields";
        public static bool ConvertAutomaticProperties { get { return PreferenceSettings.GetBool(keyConvertAutomaticProperties, false); } set { PreferenceSettings.PutBool(keyConvertAutomaticProperties, value); } }

        private const string keyAdjustAssemblyPropertyReferences = "adjust_syntax_of_assembly_property_references";
        public static bool AdjustAssemblyPropertyReferences { get { return PreferenceSettings.GetBool(keyAdjustAssemblyPropertyReferences, false); } set { PreferenceSettings.PutBool(keyAdjustAssemblyPropertyReferences, value); } }

        private const string keyMakeGetterMethodsConst = "make_getter_methods_const";
        /// <summary>
        /// Unlike most switches here, this one defaults to true when nothing is stored.
        /// </summary>
        public static bool MakeGetterMethodsConstIfPossible { get { return PreferenceSettings.GetBool(keyMakeGetterMethodsConst, true); } set { PreferenceSettings.PutBool(keyMakeGetterMethodsConst, value); } }

        private const string keyRegionPreprocessorDirectiveAction = "region_preprocessor_directive";
        /// <summary>
        /// Keys are the text names the region choice is read back from, one per RegionAction member
        /// used here; an enum value missing from this table could be written but not mapped back.
        /// </summary>
        private static readonly Dictionary<string, RegionAction> regionStrings = new Dictionary<string, RegionAction>() {{"CommentRegion", RegionAction.CommentRegion}, {"RemoveRegion", RegionAction.RemoveRegion}, {"ConvertToVisualCPlusFormat", RegionAction.ConvertToVisualCPlusFormat}, {"ConvertToIfNDefBlock", RegionAction.ConvertToIfNDefBlock}};
        /// <summary>
        /// Passes "CommentRegion" as the default name and regionStrings to turn stored text into
        /// the enum value.
        /// </summary>
        public static RegionAction RegionPreprocessorDirectiveAction { get { return PreferenceSettings.GetEnum<RegionAction>(keyRegionPreprocessorDirectiveAction, "CommentRegion", regionStrings); } set { PreferenceSettings.PutEnum<RegionAction>(keyRegionPreprocessorDirectiveAction, value); } }

        private const string key__declspec_properties = "__declspec_properties";
        public static bool md_Convert__declspec_properties { get { return PreferenceSettings.GetBool(key__declspec_properties, false); } set { PreferenceSettings.PutBool(key__declspec_properties, value); } }

        const string keyUseDesignatedInitializers = "use_designated_initializers";
        /// <summary>
        /// Defaults to true when no preference is stored.
        /// </summary>
        public static bool UseDesignatedInitializers { get { return PreferenceSettings.GetBool(keyUseDesignatedInitializers, true); } set { PreferenceSettings.PutBool(keyUseDesignatedInitializers, value); } }
    }
}
