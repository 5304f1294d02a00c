/*
 * Stores three boolean settings through TorbeLio under string keys. Each getter passes true beside
 * its key, and each setter writes the given value under that same key.
 */
#nullable disable

namespace Options
{
    public static class STLOptions
    {
		/// <summary>
		/// These keys contain dots, so match them exactly as written; the key strings, not the
		/// property names, identify the stored entries.
		/// </summary>
		private const string UseJavaUtilOptionalKey = "use_java.util.optional";
		public static bool UseJavaUtilOptional
		{
			get {return TorbeLio.GetBoolean(UseJavaUtilOptionalKey, true);}
			set {TorbeLio.SetBoolean(UseJavaUtilOptionalKey, value);}
		}
		private const string ConvertStdOptionalToWrapperTypesKey = "convert_std.optional_to_wrapper_types";
		public static bool ConvertStdOptionalToWrapperTypes
		{
			get {return TorbeLio.GetBoolean(ConvertStdOptionalToWrapperTypesKey, true);}
			set {TorbeLio.SetBoolean(ConvertStdOptionalToWrapperTypesKey, value);}
		}
		private const string AssignArrayDefaultsKey = "assign_array_defaults";
		public static bool AssignArrayDefaults
		{
			get {return TorbeLio.GetBoolean(AssignArrayDefaultsKey, true);}
			set {TorbeLio.SetBoolean(AssignArrayDefaultsKey, value);}
		}
    }
}
