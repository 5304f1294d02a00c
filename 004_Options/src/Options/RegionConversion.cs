/*
 * Exposes two stored settings: how regions are converted and whether a main function calling the
 * original Main method is generated.
 */
using System.Collections.Generic;

namespace Options
{
    public static class RegionConversion
    {
        private const string RegionConversionKey = "region_conversion";
        private const string GenerateMainFunctionCallingOriginalMainMethod = "generate_main_function_calling_original_main_method";

        /// <summary>
        /// The stored text is mapped through RegionConversions, with "CommentRegion" as the default
        /// name.
        /// </summary>
        public static Region RegionConversion_ { get => OptionsStorage.GetEnum<Region>(RegionConversionKey, "CommentRegion", RegionConversions); set => OptionsStorage.SetEnum<Region>(RegionConversionKey, value); }
        private static readonly Dictionary<string, Region> RegionConversions = new Dictionary<string, Region> { { "CommentRegion", Region.CommentRegion }, { "RemoveRegion", Region.RemoveRegion } };

        /// <summary>
        /// Reads true when nothing has been stored, so the main function is generated unless the
        /// option is turned off.
        /// </summary>
        public static bool GenerateMainFunctionCallingOriginalMainMethod_ { get => OptionsStorage.GetBool(GenerateMainFunctionCallingOriginalMainMethod, true); set => OptionsStorage.SetBool(GenerateMainFunctionCallingOriginalMainMethod, value); }
    }
}
