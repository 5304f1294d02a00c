/*
 * Exposes three naming settings as static properties. Each getter and setter passes its own
 * setting key and default straight to TorbeLio, so the value seen here is whatever TorbeLio
 * returns for that key.
 */
namespace Options
{
    /// <summary>
    /// Naming options read and written through TorbeLio on every access, with no caching here.
    /// </summary>
    internal static class NameCasing
    {
        private const string UnderscoresForPrivateMethodAndFieldsSettingName = "underscores_for_private";

        private const string AllCapsConstantsSettingName = "all_caps_constants";

        private const string AllCapsEnumItemNamesSettingName = "all_caps_enum_item_names";

        /// <summary>
        /// The getter reads a positive integer and passes 1 as the default, while the two boolean
        /// settings below pass true.
        /// </summary>
        public static int UnderscoresForPrivateMethodAndFields { get => TorbeLio.GetPositiveIntSetting(UnderscoresForPrivateMethodAndFieldsSettingName, 1); set => TorbeLio.SavePositiveIntSetting(UnderscoresForPrivateMethodAndFieldsSettingName, value); }

        public static bool AllCapsConstants { get => TorbeLio.GetBoolSetting(AllCapsConstantsSettingName, true); set => TorbeLio.SaveBoolSetting(AllCapsConstantsSettingName, value); }

        public static bool AllCapsEnumItemNames { get => TorbeLio.GetBoolSetting(AllCapsEnumItemNamesSettingName, true); set => TorbeLio.SaveBoolSetting(AllCapsEnumItemNamesSettingName, value); }
    }
}
