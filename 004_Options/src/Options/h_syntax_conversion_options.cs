/*
 * Declares how region directives may be converted and exposes two syntax conversion settings, each
 * read from and saved to TorbeLio under its own key. The region setting is read as text and mapped
 * to the enum through a lookup table.
 */
using System.Collections.Generic;

internal enum RegionConversion { CommentRegion, RemoveRegion };

namespace Options
{
    internal static class SyntaxConversion
    {
        private const string RegionConversionSettingName = "region_conversion";
        private const string GenerateMainFunctionCallingOriginalMainMethodSettingName = "generate_main_function_calling_original_main_method";

        /// <summary>
        /// Each key spells a member name exactly, so the read can turn stored text back into a
        /// RegionConversion.
        /// </summary>
        private static readonly Dictionary<string, global::RegionConversion> RegionConversionValues =
            new Dictionary<string, global::RegionConversion>() { { "CommentRegion", global::RegionConversion.CommentRegion }, { "RemoveRegion", global::RegionConversion.RemoveRegion } };

        /// <summary>
        /// global:: names the enum declared outside any namespace. The default text CommentRegion
        /// is a key of the table above.
        /// </summary>
        public static global::RegionConversion RegionConversionSetting { get => TorbeLio.GetEnumSetting(RegionConversionSettingName, "CommentRegion", RegionConversionValues); set => TorbeLio.SaveEnumSetting(RegionConversionSettingName, value); }

        public static bool GenerateMainFunctionCallingOriginalMainMethod { get => TorbeLio.GetBoolSetting(GenerateMainFunctionCallingOriginalMainMethodSettingName, true); set => TorbeLio.SaveBoolSetting(GenerateMainFunctionCallingOriginalMainMethodSettingName, value); }
    }
}
