/*
 * Holds the region-handling and main-function settings as static properties backed by fixed key
 * strings. ConvertRegionTo reads its value through regionsMap. The keys of that map are the same
 * constants, and COMMENT_REGIONS_OPTION is also passed as the default, so that default string maps
 * to RegionOption.CommentRegion.
 */
using System.Collections.Generic;

namespace CSharpToPython.Options
{
    public static class RegionConversionOption
    {
        private const string REGION_OPTION = "region_conversion";
        /// <summary>
        /// Both strings serve as regionsMap keys and match the RegionOption member names; the first
        /// also serves as the getter's default.
        /// </summary>
        private const string COMMENT_REGIONS_OPTION = "CommentRegion";
        private const string REMOVE_REGIONS_OPTION = "RemoveRegion";
        private const string GENERATE_MAIN_FUNCTION_CALLING_ORIGINAL_MAIN_METHOD = "generate_main_function_calling_original_main_method";

        public static RegionOption ConvertRegionTo
        {
            get
            {
                return TorbeLio.GetSettingEnum(REGION_OPTION, COMMENT_REGIONS_OPTION, regionsMap);
            }
            set { TorbeLio.SaveEnumToSettings(REGION_OPTION, value); }
        }

        public static bool GenerateMainFunctionCallingOriginalMainMethod
        {
            // Passes true as the default, unlike the false defaults in AssemblyOptions.
            get { return TorbeLio.GetSettingBoolean(GENERATE_MAIN_FUNCTION_CALLING_ORIGINAL_MAIN_METHOD, true); }
            set { TorbeLio.SaveBooleanToSettings(GENERATE_MAIN_FUNCTION_CALLING_ORIGINAL_MAIN_METHOD, value); }
        }

        /// <summary>
        /// A static initializer, so the map is built before the ConvertRegionTo getter first runs.
        /// </summary>
        private static readonly Dictionary<string, RegionOption> regionsMap =
            new Dictionary<string, RegionOption>
            {
                { COMMENT_REGIONS_OPTION, RegionOption.CommentRegion },
                { REMOVE_REGIONS_OPTION, RegionOption.RemoveRegion }
            };
    }
}
