/*
 * Exposes the converter's settings as static properties, each backed by a value kept in TorbeLio
 * under a private string key. Each read passes TorbeLio the key and a default value. Getters go
 * back to the store on every access, and setters write through at once, so nothing is cached in
 * this class. Enum settings also pass a map from names to values. The helpers at the end work out
 * smart-pointer decisions and type or function names from use_std_smart_pointers, so changing that
 * flag changes their results on the next call.
 */
using System;
using System.Collections.Generic;

namespace Options
{
	/// <summary>
	/// Every member is static, so all callers share one view of the settings held in TorbeLio.
	/// </summary>
	public static class ConverterOptions // Converter options
	{
		#region "General" options

		/// <summary>
		/// Boolean settings all follow this pattern: the getter asks TorbeLio for the key with a
		/// hard-coded default, here false, and the setter stores the new value under the same key.
		/// </summary>
		public static bool create_true_string_literals { get { return TorbeLio.GetBoolSetting(key_create_true_string_literals, false); } set { TorbeLio.SetBoolSetting(key_create_true_string_literals, value); } }
		/// <summary>
		/// The key string, not the property name, picks the stored entry. Changing it makes the
		/// getter look up a different entry, so values saved under the old key would no longer be
		/// read.
		/// </summary>
		private const string key_create_true_string_literals = "create_true_string_literals";

		/// <summary>
		/// Unlike most flags in this region, this one has a default of true.
		/// </summary>
		public static bool generate_main_function_calling_original_main_method { get { return TorbeLio.GetBoolSetting(key_generate_main_function_calling_original_main_method, true); } set { TorbeLio.SetBoolSetting(key_generate_main_function_calling_original_main_method, value); } }
		private const string key_generate_main_function_calling_original_main_method = "generate_main_function_calling_original_main_method";

		/// <summary>
		/// This flag and use_cplus20_string_methods are stored under separate keys. Nothing in this
		/// class ties one to the other.
		/// </summary>
		public static bool use_cplus23_string_methods { get { return TorbeLio.GetBoolSetting(key_use_cplus23_string_methods, false); } set { TorbeLio.SetBoolSetting(key_use_cplus23_string_methods, value); } }
		private const string key_use_cplus23_string_methods = "use_cplus23_string_methods";

		public static bool use_cplus20_string_methods { get { return TorbeLio.GetBoolSetting(key_use_cplus20_string_methods, false); } set { TorbeLio.SetBoolSetting(key_use_cplus20_string_methods, value); } }
		private const string key_use_cplus20_string_methods = "use_cplus20_string_methods";

		public static bool use_map_contains_method { get { return TorbeLio.GetBoolSetting(key_use_map_contains_method, false); } set { TorbeLio.SetBoolSetting(key_use_map_contains_method, value); } }
		private const string key_use_map_contains_method = "use_map_contains_method";

		public static bool use_numbers_math_constants { get { return TorbeLio.GetBoolSetting(key_use_numbers_math_constants, false); } set { TorbeLio.SetBoolSetting(key_use_numbers_math_constants, value); } }
		private const string key_use_numbers_math_constants = "use_numbers_math_constants";

		public static bool convert_constraints_using_concepts { get { return TorbeLio.GetBoolSetting(key_convert_constraints_using_concepts, false); } set { TorbeLio.SetBoolSetting(key_convert_constraints_using_concepts, value); } }
		private const string key_convert_constraints_using_concepts = "convert_constraints_using_concepts";

		public static bool convert_to_std_format { get { return TorbeLio.GetBoolSetting(key_convert_to_std_format, false); } set { TorbeLio.SetBoolSetting(key_convert_to_std_format, value); } }
		/// <summary>
		/// This key contains a dot ("convert_to_std.format") although the property name uses an
		/// underscore. Keep this spelling so stored values are still found.
		/// </summary>
		private const string key_convert_to_std_format = "convert_to_std.format";

		/// <summary>
		/// The default is passed as the name "ReadOnlyInstanceFields", not as an enum value. That
		/// name matches one of the keys in field_inits_in_constructors_values.
		/// </summary>
		public static FieldInitsInConstructorsMode field_inits_in_constructors { get { return TorbeLio.GetEnumSetting<FieldInitsInConstructorsMode>(key_field_inits_in_constructors, "ReadOnlyInstanceFields", field_inits_in_constructors_values); } set { TorbeLio.SetEnumSetting<FieldInitsInConstructorsMode>(key_field_inits_in_constructors, value); } }
		private const string key_field_inits_in_constructors = "field_inits_in_constructors";
		/// <summary>
		/// Keys come from each member's ToString(), so they equal the enum member names. An enum
		/// member only appears in this map if an entry is added here.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, FieldInitsInConstructorsMode> field_inits_in_constructors_values = new System.Collections.Generic.Dictionary<string, FieldInitsInConstructorsMode>() { { FieldInitsInConstructorsMode.AllInstanceFields.ToString(), FieldInitsInConstructorsMode.AllInstanceFields }, {FieldInitsInConstructorsMode.ReadOnlyInstanceFields.ToString(), FieldInitsInConstructorsMode.ReadOnlyInstanceFields }, {FieldInitsInConstructorsMode.None.ToString(), FieldInitsInConstructorsMode.None } };

		public static bool convert_to_stdint_types { get { return TorbeLio.GetBoolSetting(key_convert_to_stdint_types, false); } set { TorbeLio.SetBoolSetting(key_convert_to_stdint_types, value); } }
		private const string key_convert_to_stdint_types = "convert_to_stdint_types";

		public static bool convert_to_std_scoped_lock { get { return TorbeLio.GetBoolSetting(key_convert_to_std_scoped_lock, true); } set { TorbeLio.SetBoolSetting(key_convert_to_std_scoped_lock, value); } }
		/// <summary>
		/// As with convert_to_std.format, this stored key uses a dot where the property name uses
		/// an underscore.
		/// </summary>
		private const string key_convert_to_std_scoped_lock = "convert_to_std.scoped_lock";

		public static bool allow_nested_namespace_in_single_statement { get { return TorbeLio.GetBoolSetting(key_allow_nested_namespace_in_single_statement, true); } set { TorbeLio.SetBoolSetting(key_allow_nested_namespace_in_single_statement, value); } }
		private const string key_allow_nested_namespace_in_single_statement = "allow_nested_namespace_in_single_statement";

		/// <summary>
		/// After storing the new value, the setter calls
		/// ConversionHelper.update_object_replacement_type(). Writing the value directly through
		/// TorbeLio would skip that call.
		/// </summary>
		public static bool convert_object_to_std_any { get { return TorbeLio.GetBoolSetting(key_convert_object_to_std_any, true); } set { TorbeLio.SetBoolSetting(key_convert_object_to_std_any, value); ConversionHelper.update_object_replacement_type(); } }
		private const string key_convert_object_to_std_any = "convert_object_to_std.any";

		public static bool convert_string_params_to_const_references { get { return TorbeLio.GetBoolSetting(key_convert_string_params_to_const_references, true); } set { TorbeLio.SetBoolSetting(key_convert_string_params_to_const_references, value); } }
		private const string key_convert_string_params_to_const_references = "convert_string_params_to_const_references";

		public static bool convert_fundamental_type_params_to_const_references { get { return TorbeLio.GetBoolSetting(key_convert_fundamental_type_params_to_const_references, false); } set { TorbeLio.SetBoolSetting(key_convert_fundamental_type_params_to_const_references, value); } }
		private const string key_convert_fundamental_type_params_to_const_references = "convert_fundamental_type_params_to_const_references";

		public static bool add_exception_helper_classes { get { return TorbeLio.GetBoolSetting(key_add_exception_helper_classes, true); } set { TorbeLio.SetBoolSetting(key_add_exception_helper_classes, value); } }
		private const string key_add_exception_helper_classes = "add_exception_helper_classes";

		public static bool add_destructor_delete_for_class_members { get { return TorbeLio.GetBoolSetting(key_add_destructor_delete_for_class_members, true); } set { TorbeLio.SetBoolSetting(key_add_destructor_delete_for_class_members, value); } }
		private const string key_add_destructor_delete_for_class_members = "add_destructor_delete_for_class_members";

		public static bool add_delete_for_locals { get { return TorbeLio.GetBoolSetting(key_add_delete_for_locals, true); } set { TorbeLio.SetBoolSetting(key_add_delete_for_locals, value); } }
		private const string key_add_delete_for_locals = "add_delete_for_locals";

		public static bool simplify_std_calls_in_cpp_files { get { return TorbeLio.GetBoolSetting(key_simplify_std_calls_in_cpp_files, false); } set { TorbeLio.SetBoolSetting(key_simplify_std_calls_in_cpp_files, value); } }
		private const string key_simplify_std_calls_in_cpp_files = "simplify_std_calls_in_cpp_files";

		public static bool use_spaces_in_nested_generic_lists { get { return TorbeLio.GetBoolSetting(key_use_spaces_in_nested_generic_lists, false); } set { TorbeLio.SetBoolSetting(key_use_spaces_in_nested_generic_lists, value); } }
		private const string key_use_spaces_in_nested_generic_lists = "use_spaces_in_nested_generic_lists";

		#endregion

		#region "Header" options

		/// <summary>
		/// Before the normal read, the getter migrates an older boolean key if it exists.
		/// "strings_to_std.string" = true becomes StdString, and false becomes StdWString. The
		/// result is written under string_conversion and the old key is removed, so the migration
		/// runs on the first read only. A read can therefore change the store. With neither key
		/// present, the result is the default "StdWString".
		/// </summary>
		public static StringConversionType string_conversion { get { if (TorbeLio.ContainsSetting("strings_to_std.string")) { if (TorbeLio.GetBoolSetting("strings_to_std.string", false)) { TorbeLio.SetEnumSetting<StringConversionType>(key_string_conversion, StringConversionType.StdString); } else { TorbeLio.SetEnumSetting<StringConversionType>(key_string_conversion, StringConversionType.StdWString); } TorbeLio.RemoveSetting("strings_to_std.string"); } return TorbeLio.GetEnumSetting<StringConversionType>(key_string_conversion, "StdWString", string_conversion_values); } set { TorbeLio.SetEnumSetting<StringConversionType>(key_string_conversion, value); } }
		private const string key_string_conversion = "string_conversion";
		/// <summary>
		/// Maps the four allowed names, StdString, StdWString, StdU16String and StdU32String, to
		/// their enum values, using the same ToString() scheme as
		/// field_inits_in_constructors_values.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, StringConversionType> string_conversion_values = new System.Collections.Generic.Dictionary<string, StringConversionType>() { { StringConversionType.StdString.ToString(), StringConversionType.StdString }, {StringConversionType.StdWString.ToString(), StringConversionType.StdWString }, {StringConversionType.StdU16String.ToString(), StringConversionType.StdU16String }, { StringConversionType.StdU32String.ToString(), StringConversionType.StdU32String } };

		public static bool add_include_statements_for_missing_types { get { return TorbeLio.GetBoolSetting(key_add_include_statements_for_missing_types, false); } set { TorbeLio.SetBoolSetting(key_add_include_statements_for_missing_types, value); } }
		private const string key_add_include_statements_for_missing_types = "add_include_statements_for_missing_types";

		public static bool add_include_stdafx { get { return TorbeLio.GetBoolSetting(key_add_include_stdafx, false); } set { TorbeLio.SetBoolSetting(key_add_include_stdafx, value); } }
		private const string key_add_include_stdafx = "add_include_stdafx";

		public static bool use_pragma_once { get { return TorbeLio.GetBoolSetting(key_use_pragma_once, true); } set { TorbeLio.SetBoolSetting(key_use_pragma_once, value); } }
		private const string key_use_pragma_once = "use_pragma_once";

		/// <summary>
		/// Both the prefix and the suffix default to an empty string. The getter returns whatever
		/// is stored for the key.
		/// </summary>
		public static string header_guard_prefix { get { return TorbeLio.GetStringSetting(key_header_guard_prefix, ""); } set { TorbeLio.SetStringSetting(key_header_guard_prefix, value); } }
		private const string key_header_guard_prefix = "header_guard_prefix";

		public static string header_guard_suffix { get { return TorbeLio.GetStringSetting(key_header_guard_suffix, ""); } set { TorbeLio.SetStringSetting(key_header_guard_suffix, value); } }
		private const string key_header_guard_suffix = "header_guard_suffix";

		public static bool convert_arrays_to_vectors { get { return TorbeLio.GetBoolSetting(key_convert_arrays_to_vectors, true); } set { TorbeLio.SetBoolSetting(key_convert_arrays_to_vectors, value); } }
		private const string key_convert_arrays_to_vectors = "convert_arrays_to_vectors";

		public static bool pointer_chars_after_type { get { return TorbeLio.GetBoolSetting(key_pointer_chars_after_type, false); } set { TorbeLio.SetBoolSetting(key_pointer_chars_after_type, value); } }
		private const string key_pointer_chars_after_type = "pointer_chars_after_type";

		public static bool keep_template_class_within_header_file { get { return TorbeLio.GetBoolSetting(key_keep_template_class_within_header_file, true); } set { TorbeLio.SetBoolSetting(key_keep_template_class_within_header_file, value); } }
		private const string key_keep_template_class_within_header_file = "keep_template_class_within_header_file";

		public static bool keep_template_method_implementation_within_header_file { get { return TorbeLio.GetBoolSetting(key_keep_template_method_implementation_within_header_file, true); } set { TorbeLio.SetBoolSetting(key_keep_template_method_implementation_within_header_file, value); } }
		private const string key_keep_template_method_implementation_within_header_file = "keep_template_method_implementation_within_header_file";

		public static bool keep_names_for_pure_virtual_parameters { get { return TorbeLio.GetBoolSetting(key_keep_names_for_pure_virtual_parameters, true); } set { TorbeLio.SetBoolSetting(key_keep_names_for_pure_virtual_parameters, value); } }
		private const string key_keep_names_for_pure_virtual_parameters = "keep_names_for_pure_virtual_parameters";

		/// <summary>
		/// This flag drives every helper below it: is_smart_pointer, is_smart_pointer_or_reference,
		/// smart_pointer_type and make_smart_pointer_function.
		/// </summary>
		public static bool use_std_smart_pointers { get { return TorbeLio.GetBoolSetting(key_use_std_smart_pointers, false); } set { TorbeLio.SetBoolSetting(key_use_std_smart_pointers, value); } }
		private const string key_use_std_smart_pointers = "use_std_smart_pointers";

		#endregion

		/// <summary>
		/// Returns true only when smart pointers are enabled and pointer_chars is exactly "*". With
		/// the flag on, "*&amp;" or "&amp;" give false here, while is_smart_pointer_or_reference
		/// accepts them.
		/// </summary>
		public static bool is_smart_pointer(string pointer_chars)
		{
			if (use_std_smart_pointers && pointer_chars == "*")
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Broader than is_smart_pointer. With the flag on, "*" and "*&amp;" always count, and
		/// "&amp;" counts only if TypeHelper.IsFundamentalType(type_name) is false. For example,
		/// "&amp;" with a type that helper reports as fundamental gives false. Any other
		/// pointer_chars value, and every input while the flag is off, gives false.
		/// </summary>
		public static bool is_smart_pointer_or_reference(string pointer_chars, string type_name)
		{
			// When the flag is off, type_name is never passed to TypeHelper.
			if (use_std_smart_pointers)
			{
				if (pointer_chars == "*" || pointer_chars == "*&")
				{
					return true;
				}

				if (pointer_chars == "&" && !TypeHelper.IsFundamentalType(type_name))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns "std::shared_ptr" when the flag is on and an empty string otherwise. Callers get
		/// "" rather than null when smart pointers are disabled.
		/// </summary>
		public static string smart_pointer_type
		{
			get
			{
				if (use_std_smart_pointers)
				{
					return "std::shared_ptr";
				}

				return "";
			}
		}

		/// <summary>
		/// Paired with smart_pointer_type: returns "std::make_shared" when use_std_smart_pointers
		/// is on, otherwise an empty string.
		/// </summary>
		public static string make_smart_pointer_function
		{
			get
			{
				if (use_std_smart_pointers)
				{
					return "std::make_shared";
				}

				return "";
			}
		}
	}
}
