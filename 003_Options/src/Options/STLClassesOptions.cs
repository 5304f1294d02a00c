/*
 * Holds three switches, each read and written through TorbeLio by its own string key, with every
 * getter passing true as the second argument.
 */
using System.Windows.Forms;

namespace Options
{
    internal static class STLClassesOptions
    {
        /// <summary>
        /// These key strings contain dots, unlike the underscore-only keys in GeneralOptions, and a
        /// get only finds a value set under exactly the same string.
        /// </summary>
        private const string UseJavaUtilOptionalKey = "use_java.util.optional";
        public static bool UseJavaUtilOptional
        {
            get { return TorbeLio.GetBool(UseJavaUtilOptionalKey, true); }
            set { TorbeLio.SetBool(UseJavaUtilOptionalKey, value); }
        }

        private const string ConvertStdOptionalToWrapperTypesKey = "convert_std.optional_to_wrapper_types";
        public static bool ConvertStdOptionalToWrapperTypes
        {
            get { return TorbeLio.GetBool(ConvertStdOptionalToWrapperTypesKey, true); }
            set { TorbeLio.SetBool(ConvertStdOptionalToWrapperTypesKey, value); }
        }

        private const string AssignArrayDefaultsKey = "assign_array_defaults";
        public static bool AssignArrayDefaults
        {
            get { return TorbeLio.GetBool(AssignArrayDefaultsKey, true); }
            set { TorbeLio.SetBool(AssignArrayDefaultsKey, value); }
        }
    }
}
