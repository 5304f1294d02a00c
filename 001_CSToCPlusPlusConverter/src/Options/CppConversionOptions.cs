/*
 * Exposes the converter's settings as static properties, each reading and writing one named entry
 * in OptionsStore and passing a fallback value to it on every read, so nothing is cached in this
 * class. Boolean and string settings go straight through GetBool/SetBool or GetString/SetString.
 * The two enum-valued settings read through GetEnum with a dictionary that maps member names to
 * values. Two setters do extra work: ModuleExtension adds a leading dot, and ConvertObjectToStdAny
 * clears TypeMappingCache. The closing helpers combine UseStdSmartPointers with pointer-character
 * strings to pick unique or shared ownership.
 */
namespace CSharpToCPlusPlus.Options
{
	using StringConversionType = CSharpToCPlusPlus.StdStringType;
	using FieldInitializerPlacement = ReadOnlyFieldOption;
	/// <summary>
	/// Every property follows one pattern: a private constant key string paired with a getter that
	/// supplies the default and a setter that stores the new value.
	/// </summary>
	public static class CppConversionOptions
	{
#region module_extension_(_h)
		/// <summary>
		/// The key text is what OptionsStore files the value under, so renaming it leaves values
		/// saved under the old key unread.
		/// </summary>
		private const string ModuleExtensionKey = "module_extension";
		public static string ModuleExtension
		{
			get
			{
				// ".cpp" is passed as the fallback on each read; the getter does not check for the
				// leading dot, which is only added by the setter.
				return OptionsStore.GetString(ModuleExtensionKey, ".cpp");
			}
			set
			{
				// Stored values always start with a dot when set through this property; for
				// example "h" is stored as ".h" while ".h" is stored unchanged, so callers can
				// append the extension directly to a base name.
				if (StringHelper.StartsWith(value, '.'))
				{
					OptionsStore.SetString(ModuleExtensionKey, value);
				}
				else
				{
					OptionsStore.SetString(ModuleExtensionKey, "." + value);
				}
			}
		}
		#endregion

#region create_true_string_literals_(l)
		private const string CreateTrueStringLiteralsKey = "create_true_string_literals";
		public static bool CreateTrueStringLiterals
		{
			get
			{
				// Off by default, unlike most of the settings in this class, which default to
				// true.
				return OptionsStore.GetBool(CreateTrueStringLiteralsKey, false);
			}
			set
			{
				OptionsStore.SetBool(CreateTrueStringLiteralsKey, value);
			}
		}
		#endregion

#region generate_main_function_calling_original_main_method_(s)
		private const string GenerateMainFunctionKey = "generate_main_function_calling_original_main_method";
		public static bool GenerateMainFunction
		{
			get
			{
				return OptionsStore.GetBool(GenerateMainFunctionKey, true);
			}
			set
			{
				OptionsStore.SetBool(GenerateMainFunctionKey, value);
			}
		}
		#endregion

#region use_cplus23_string_methods_(2)
		private const string UseCplus23StringMethodsKey = "use_cplus23_string_methods";
		public static bool UseCplus23StringMethods
		{
			get
			{
				// This and the C++20 setting below use separate keys and are read independently;
				// nothing here turns one off when the other is turned on, so both can be true at
				// once.
				return OptionsStore.GetBool(UseCplus23StringMethodsKey, false);
			}
			set
			{
				OptionsStore.SetBool(UseCplus23StringMethodsKey, value);
			}
		}
		#endregion

#region use_cplus20_string_methods_(q)
		private const string UseCplus20StringMethodsKey = "use_cplus20_string_methods";
		public static bool UseCplus20StringMethods
		{
			get
			{
				// Defaults to true, while the C++23 string method setting above defaults to false.
				return OptionsStore.GetBool(UseCplus20StringMethodsKey, true);
			}
			set
			{
				OptionsStore.SetBool(UseCplus20StringMethodsKey, value);
			}
		}
		#endregion

#region use_map_contains_method_(e)
		private const string UseMapContainsMethodKey = "use_map_contains_method";
		public static bool UseMapContainsMethod
		{
			get
			{
				// The default is true; callers that read false get whatever alternative the rest
				// of the converter emits.
				return OptionsStore.GetBool(UseMapContainsMethodKey, true);
			}
			set
			{
				OptionsStore.SetBool(UseMapContainsMethodKey, value);
			}
		}
		#endregion

#region use_numbers_math_constants_(p)
		private const string UseNumbersMathConstantsKey = "use_numbers_math_constants";
		public static bool UseNumbersMathConstants
		{
			get
			{
				return OptionsStore.GetBool(UseNumbersMathConstantsKey, true);
			}
			set
			{
				OptionsStore.SetBool(UseNumbersMathConstantsKey, value);
			}
		}
		#endregion

#region convert_constraints_using_concepts_(2)
		private const string ConvertConstraintsUsingConceptsKey = "convert_constraints_using_concepts";
		public static bool ConvertConstraintsUsingConcepts
		{
			get
			{
				// Stored under the key "convert_constraints_using_concepts"; the field initializer
				// placement setting below shares this #region block but has its own key.
				return OptionsStore.GetBool(ConvertConstraintsUsingConceptsKey, true);
			}
			set
			{
				OptionsStore.SetBool(ConvertConstraintsUsingConceptsKey, value);
			}
		}

		// Ex of supported values to be used in GUI combo box & xml:
		// AllInstanceFields
		// ReadOnlyInstanceFields (set by default)
		// None
		private static readonly System.Collections.Generic.Dictionary<string, FieldInitializerPlacement>
		FieldInitsInConstructorsValues = new System.Collections.Generic.Dictionary<string, FieldInitializerPlacement>{
		{nameof(FieldInitializerPlacement.AllInstanceFields), FieldInitializerPlacement.AllInstanceFields},
		{nameof(FieldInitializerPlacement.ReadOnlyInstanceFields), FieldInitializerPlacement.ReadOnlyInstanceFields},
		{nameof(FieldInitializerPlacement.None), FieldInitializerPlacement.None}};
		/// <summary>
		/// The dictionary above must hold every member name that can be stored under this key,
		/// because GetEnum receives it to turn the stored text back into a value.
		/// </summary>
		private const string FieldInitsInConstructorsKey = "field_inits_in_constructors";
		public static FieldInitializerPlacement FieldInitsInConstructors
		{
			get
			{
				// The default is given as a member name, "ReadOnlyInstanceFields", rather than as
				// an enum value; the dictionary keys come from nameof, so renaming an enum member
				// also changes the text that must match it.
				return OptionsStore.GetEnum(FieldInitsInConstructorsKey, nameof(FieldInitializerPlacement.ReadOnlyInstanceFields), FieldInitsInConstructorsValues);
			}
			set
			{
				OptionsStore.SetEnum(FieldInitsInConstructorsKey, value);
			}
		}
		#endregion

#region convert_to_stdint_types_(E)
		private const string ConvertToStdintTypesKey = "convert_to_stdint_types";
		public static bool ConvertToStdintTypes
		{
			get
			{
				return OptionsStore.GetBool(ConvertToStdintTypesKey, false);
			}
			set
			{
				OptionsStore.SetBool(ConvertToStdintTypesKey, value);
			}
		}
		#endregion

#region convert_to_std.scoped_lock_(U)
		/// <summary>
		/// The key string contains a dot ("convert_to_std.scoped_lock"), so it must be copied
		/// exactly wherever the same key is written elsewhere.
		/// </summary>
		private const string ConvertToScopedLockKey = "convert_to_std.scoped_lock";
		public static bool ConvertToScopedLock
		{
			get
			{
				return OptionsStore.GetBool(ConvertToScopedLockKey, true);
			}
			set
			{
				OptionsStore.SetBool(ConvertToScopedLockKey, value);
			}
		}
		#endregion

#region convert_object_to_std.any_(s)
		private const string ConvertObjectToStdAnyKey = "convert_object_to_std.any";
		public static bool ConvertObjectToStdAny
		{
			get
			{
				// Defaults to true; the setter below is the only one in this class that
				// invalidates a cache after storing.
				return OptionsStore.GetBool(ConvertObjectToStdAnyKey, true);
			}
			set
			{
				OptionsStore.SetBool(ConvertObjectToStdAnyKey, value);
				// The new value is stored first and the cache is cleared afterwards, so type
				// mappings built under the previous setting are not reused on the next lookup.
				TypeMappingCache.Reset();
			}
		}
		#endregion

#region convert_string_params_to_const_references_(o)
		private const string ConvertStringParamsToConstReferencesKey = "convert_string_params_to_const_references";
		public static bool ConvertStringParamsToConstReferences
		{
			get
			{
				// String parameters default to const references (true), while fundamental-type
				// parameters below default to pass by value (false).
				return OptionsStore.GetBool(ConvertStringParamsToConstReferencesKey, true);
			}
			set
			{
				OptionsStore.SetBool(ConvertStringParamsToConstReferencesKey, value);
			}
		}
		#endregion

#region convert_fundamental_type_params_to_const_references_(P)
		private const string ConvertFundamentalTypeParamsToConstReferencesKey = "convert_fundamental_type_params_to_const_references";
		public static bool ConvertFundamentalTypeParamsToConstReferences
		{
			get
			{
				return OptionsStore.GetBool(ConvertFundamentalTypeParamsToConstReferencesKey, false);
			}
			set
			{
				OptionsStore.SetBool(ConvertFundamentalTypeParamsToConstReferencesKey, value);
			}
		}
		#endregion

#region add_exception_helper_classes_(l)
		private const string AddExceptionHelperClassesKey = "add_exception_helper_classes";
		public static bool AddExceptionHelperClasses
		{
			get
			{
				return OptionsStore.GetBool(AddExceptionHelperClassesKey, true);
			}
			set
			{
				OptionsStore.SetBool(AddExceptionHelperClassesKey, value);
			}
		}
		#endregion

#region add_destructor_delete_for_class_members_(E)
		private const string AddDestructorDeleteForClassMembersKey = "add_destructor_delete_for_class_members";
		public static bool AddDestructorDeleteForClassMembers
		{
			get
			{
				// Along with the local-variable delete setting below, this defaults to true and is
				// stored independently of UseStdSmartPointers.
				return OptionsStore.GetBool(AddDestructorDeleteForClassMembersKey, true);
			}
			set
			{
				OptionsStore.SetBool(AddDestructorDeleteForClassMembersKey, value);
			}
		}
		#endregion

#region add_delete_for_locals_(Gg)
		private const string AddDeleteForLocalsKey = "add_delete_for_locals";
		public static bool AddDeleteForLocals
		{
			get
			{
				return OptionsStore.GetBool(AddDeleteForLocalsKey, true);
			}
			set
			{
				OptionsStore.SetBool(AddDeleteForLocalsKey, value);
			}
		}
		#endregion

#region use_spaces_in_nested_generic_lists_(X)
		private const string UseSpacesInNestedGenericListsKey = "use_spaces_in_nested_generic_lists";
		public static bool UseSpacesInNestedGenericLists
		{
			get
			{
				return OptionsStore.GetBool(UseSpacesInNestedGenericListsKey, false);
			}
			set
			{
				OptionsStore.SetBool(UseSpacesInNestedGenericListsKey, value);
			}
		}
		#endregion

#region string_conversion_(mms)
		// Ex of supported values to be used in GUI combo box & xml:
		// StdString
		// StdWString (set by default)
		// StdU8String
		// StdU16String
		// StdU32String
		private static readonly System.Collections.Generic.Dictionary<string, StringConversionType>
		StringConversionValues = new System.Collections.Generic.Dictionary<string, StringConversionType>{
		{nameof(StringConversionType.StdString), StringConversionType.StdString},
		{nameof(StringConversionType.StdWString), StringConversionType.StdWString},
		{nameof(StringConversionType.StdU8String), StringConversionType.StdU8String},
		{nameof(StringConversionType.StdU16String), StringConversionType.StdU16String},
		{nameof(StringConversionType.StdU32String), StringConversionType.StdU32String}};
		private const string StringConversionKey = "string_conversion";
		public static StringConversionType StringConversion
		{
			get
			{
				// With nothing else stored, the string type resolves to the StdWString member
				// through the StringConversionValues dictionary, which lists five names.
				return OptionsStore.GetEnum(StringConversionKey, nameof(StringConversionType.StdWString), StringConversionValues);
			}
			set
			{
				// Only the enum value is passed to SetEnum; reading it back depends on GetEnum
				// finding the matching name in StringConversionValues.
				OptionsStore.SetEnum(StringConversionKey, value);
			}
		}
		#endregion

#region add_include_statements_for_missing_types_(9)
		private const string AddIncludeStatementsForMissingTypesKey = "add_include_statements_for_missing_types";
		public static bool AddIncludeStatementsForMissingTypes
		{
			get
			{
				return OptionsStore.GetBool(AddIncludeStatementsForMissingTypesKey, false);
			}
			set
			{
				OptionsStore.SetBool(AddIncludeStatementsForMissingTypesKey, value);
			}
		}
		#endregion

#region add_include_stdafx_(Xf)
		private const string AddIncludeStdafxKey = "add_include_stdafx";
		public static bool AddIncludeStdafx
		{
			get
			{
				return OptionsStore.GetBool(AddIncludeStdafxKey, false);
			}
			set
			{
				OptionsStore.SetBool(AddIncludeStdafxKey, value);
			}
		}
		#endregion

#region use_pragma_once_(5)
		private const string UsePragmaOnceKey = "use_pragma_once";
		public static bool UsePragmaOnce
		{
			get
			{
				// Defaults to true; the header guard prefix and suffix below are separate settings
				// and are not changed by this one.
				return OptionsStore.GetBool(UsePragmaOnceKey, true);
			}
			set
			{
				OptionsStore.SetBool(UsePragmaOnceKey, value);
			}
		}
		#endregion

#region header_guard_prefix_(m4)
		private const string HeaderGuardPrefixKey = "header_guard_prefix";
		public static string HeaderGuardPrefix
		{
			get
			{
				// Empty string is the fallback, so by default no text is added before the guard
				// name; the suffix below behaves the same way.
				return OptionsStore.GetString(HeaderGuardPrefixKey, "");
			}
			set
			{
				OptionsStore.SetString(HeaderGuardPrefixKey, value);
			}
		}
		#endregion

#region header_guard_suffix_(4)
		private const string HeaderGuardSuffixKey = "header_guard_suffix";
		public static string HeaderGuardSuffix
		{
			get
			{
				return OptionsStore.GetString(HeaderGuardSuffixKey, "");
			}
			set
			{
				OptionsStore.SetString(HeaderGuardSuffixKey, value);
			}
		}
		#endregion

#region convert_arrays_to_vectors_(X)
		private const string ConvertArraysToVectorsKey = "convert_arrays_to_vectors";
		public static bool ConvertArraysToVectors
		{
			get
			{
				// Defaults to true; the template placement settings below also default to true.
				return OptionsStore.GetBool(ConvertArraysToVectorsKey, true);
			}
			set
			{
				OptionsStore.SetBool(ConvertArraysToVectorsKey, value);
			}
		}
		#endregion

#region pointer_chars_after_type_(eP)
		private const string PointerCharsAfterTypeKey = "pointer_chars_after_type";
		public static bool PointerCharsAfterType
		{
			get
			{
				// False by default, so pointer characters are not placed after the type unless
				// this is set.
				return OptionsStore.GetBool(PointerCharsAfterTypeKey, false);
			}
			set
			{
				OptionsStore.SetBool(PointerCharsAfterTypeKey, value);
			}
		}
		#endregion

#region keep_template_class_within_header_file_(3)
		private const string KeepTemplateClassWithinHeaderFileKey = "keep_template_class_within_header_file";
		public static bool KeepTemplateClassWithinHeaderFile
		{
			get
			{
				return OptionsStore.GetBool(KeepTemplateClassWithinHeaderFileKey, true);
			}
			set
			{
				OptionsStore.SetBool(KeepTemplateClassWithinHeaderFileKey, value);
			}
		}
		#endregion

#region keep_template_method_implementation_within_header_file_(cs)
		private const string KeepTemplateMethodImplementationWithinHeaderFileKey = "keep_template_method_implementation_within_header_file";
		public static bool KeepTemplateMethodImplementationWithinHeaderFile
		{
			get
			{
				return OptionsStore.GetBool(KeepTemplateMethodImplementationWithinHeaderFileKey, true);
			}
			set
			{
				OptionsStore.SetBool(KeepTemplateMethodImplementationWithinHeaderFileKey, value);
			}
		}
		#endregion

#region keep_names_for_pure_virtual_parameters_(z)
		private const string KeepNamesForPureVirtualParametersKey = "keep_names_for_pure_virtual_parameters";
		public static bool KeepNamesForPureVirtualParameters
		{
			get
			{
				return OptionsStore.GetBool(KeepNamesForPureVirtualParametersKey, true);
			}
			set
			{
				OptionsStore.SetBool(KeepNamesForPureVirtualParametersKey, value);
			}
		}
		#endregion

#region use_std_smart_pointers_(R)
		private const string UseStdSmartPointersKey = "use_std_smart_pointers";
		public static bool UseStdSmartPointers
		{
			get
			{
				return OptionsStore.GetBool(UseStdSmartPointersKey, true);
			}
			set
			{
				OptionsStore.SetBool(UseStdSmartPointersKey, value);
			}
		}

		/// <summary>
		/// Returns true only when smart pointers are enabled and the pointer characters are exactly
		/// "*"; for example "*&amp;", "&amp;", an empty string or null all give false, as does any
		/// input while UseStdSmartPointers is false.
		/// </summary>
		public static bool UsesUniquePointer(string pointerChars)
		{
			if (UseStdSmartPointers && pointerChars == "*")
			{
				return true; // unmanaged pointer
			}
			return false;
		}

		/// <summary>
		/// Checks pointer characters first and the type name only for "&amp;"; with smart pointers
		/// enabled, "*" and "*&amp;" give true whatever the type name, so "*" makes both this
		/// method and UsesUniquePointer return true.
		/// </summary>
		public static bool UsesSharedPointer(string pointerChars, string typeName)
		{
			if (UseStdSmartPointers)
			{
				if ((pointerChars == "*" || pointerChars == "*&"))
				{
					return true; // managed pointer OR disposable copy
				}
				else if ((pointerChars == "&"))
				{
					// A "&" reference counts as shared only when TypeHelper does not class the
					// type name as fundamental; for a fundamental type the method falls through to
					// false.
					if (!TypeHelper.IsFundamentalType(typeName))
					{
						return true;
					}
				}
			}
			// Reached when smart pointers are off, when the characters match none of "*", "*&" or
			// "&" (including null or empty), or for a fundamental type with "&".
			return false;
		}
		#endregion
	}
}
