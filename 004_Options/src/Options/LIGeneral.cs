/*
 * Reads and writes four naming and syntax settings as static properties, each pairing a getter and
 * setter around one key constant. UnderscoreForPrivate goes through the integer calls with 1
 * passed as its default. The walrus option passes false as its default, and both all-caps options
 * pass true.
 */
namespace CSharpToPython.Options
{
    public static class LIGeneral
    {
        private const string UNDERSCORES_FOR_PRIVATE = "underscores_for_private";
        private const string USE_WALRUS_OPERATOR = "use_walrus_operator";
        private const string ALL_CAPS_CONSTANT_FIELDS = "all_caps_constants";
        private const string ALL_CAPS_ENUM_ITEM_NAMES = "all_caps_enum_item_names";

        /// <summary>
        /// Read and saved as an int rather than a bool, so this class passes through whatever
        /// integer is given; 1 is the default passed when reading.
        /// </summary>
        public static int UnderscoreForPrivate
        {
            get { return TorbeLio.GetSettingInteger(UNDERSCORES_FOR_PRIVATE, 1); }
            set { TorbeLio.SaveIntToSettings(UNDERSCORES_FOR_PRIVATE, value); }
        }

        public static bool UseWalrusOperator
        {
            get { return TorbeLio.GetSettingBoolean(USE_WALRUS_OPERATOR, false); }
            set { TorbeLio.SaveBooleanToSettings(USE_WALRUS_OPERATOR, value); }
        }

        public static bool AllCapsConstantFields
        {
            get { return TorbeLio.GetSettingBoolean(ALL_CAPS_CONSTANT_FIELDS, true); }
            set { TorbeLio.SaveBooleanToSettings(ALL_CAPS_CONSTANT_FIELDS, value); }
        }

        public static bool AllCapsEnumItemNames
        {
            get { return TorbeLio.GetSettingBoolean(ALL_CAPS_ENUM_ITEM_NAMES, true); }
            set { TorbeLio.SaveBooleanToSettings(ALL_CAPS_ENUM_ITEM_NAMES, value); }
        }
    }
}
