/*
 * Groups the options of the option dialogs into static classes. Each property reads one key, using
 * a default only when the key is absent, and writes the same key on set. Several classes forward
 * to others, and some keys are reached by two properties of different types.
 * field_inits_in_constructors, throws_conversion and string_conversion each back two enum
 * properties, and use_std_smart_pointers is read through CppOutput but written through
 * originalOptions. Every enum read goes through CppOutput.GetEnum, and both renaming tag checks
 * rest on CppOutput.IsValidTag.
 */
using System;
using System.Linq;

// The settings that part 005's option dialogs read and write, under the names each dialog uses,
// kept in the program's options file under the keys of this part's Options/*.cs.
namespace Options
{
	/// <summary>
	/// Tag strings with an empty default. The keys do not follow the property names, as with
	/// comment_code_tag and delete_code_tag.
	/// </summary>
	internal static class Setting
	{
		public static string CommentCode { get => WelvaRex.GetString("comment_code_tag", ""); set => WelvaRex.SetString("comment_code_tag", value); }
		public static string UncommentCodeInCommentsTag { get => WelvaRex.GetString("uncomment_code_in_comments_without_conversion", ""); set => WelvaRex.SetString("uncomment_code_in_comments_without_conversion", value); }
		public static string UncommentAndConvertCodeInCommentsTag { get => WelvaRex.GetString("convert_and_uncomment_code_in_comments", ""); set => WelvaRex.SetString("convert_and_uncomment_code_in_comments", value); }
		public static string OmitCodeTag { get => WelvaRex.GetString("delete_code_tag", ""); set => WelvaRex.SetString("delete_code_tag", value); }
	}

	/// <summary>
	/// Text for the top of output files. The implementation key holds a '.', as
	/// add_to_top_of_.cpp_files, so it must be written exactly that way.
	/// </summary>
	internal static class JavaSetting
	{
		public static string AddTextToDeclarationFilesAbove { get => WelvaRex.GetString("add_to_top_of_header_files", ""); set => WelvaRex.SetString("add_to_top_of_header_files", value); }
		public static string AddTextToImplementationFilesAbove { get => WelvaRex.GetString("add_to_top_of_.cpp_files", ""); set => WelvaRex.SetString("add_to_top_of_.cpp_files", value); }
		public static string AddTextToFilesAbove { get => WelvaRex.GetString("add_to_top_of_files", ""); set => WelvaRex.SetString("add_to_top_of_files", value); }
	}

	/// <summary>
	/// The base group: several classes below forward to these properties, and GetEnum and
	/// IsValidTag serve the whole namespace.
	/// </summary>
	internal static class CppOutput
	{
		/// <summary>
		/// True when absent, like most flags here. CreateRealStringLiterals,
		/// FundamentalTypeParamsToConstReference, UseSmartPointers and
		/// UseSpacesInNestedGenericLists default to false.
		/// </summary>
		public static bool AddDeleteForLocalVars { get => WelvaRex.GetBool("add_delete_for_locals", true); set => WelvaRex.SetBool("add_delete_for_locals", value); }
		public static bool AddHelperClassesForExceptions { get => WelvaRex.GetBool("add_exception_helper_classes", true); set => WelvaRex.SetBool("add_exception_helper_classes", value); }
		public static bool AllowNestedNamespacesInSingleNamespaceStatement { get => WelvaRex.GetBool("allow_nested_namespace_in_single_statement", true); set => WelvaRex.SetBool("allow_nested_namespace_in_single_statement", value); }
		public static bool CreateRealStringLiterals { get => WelvaRex.GetBool("create_true_string_literals", false); set => WelvaRex.SetBool("create_true_string_literals", value); }
		public static bool DestructorDeleteForClassMembers { get => WelvaRex.GetBool("add_destructor_delete_for_class_members", true); set => WelvaRex.SetBool("add_destructor_delete_for_class_members", value); }
		/// <summary>
		/// GetEnum passes the default's name as the fallback text, so an absent key parses back to
		/// ReadOnlyInstanceFields. Text that Enum.TryParse rejects, such as a name this enum lacks
		/// or a name in different case, also gives the default, while numeric text parses even when
		/// no member has that value. ClassLevel.FieldInitializations reads this same key as its own
		/// enum.
		/// </summary>
		public static ReadOnlyFieldOption FieldInitializations { get => GetEnum("field_inits_in_constructors", ReadOnlyFieldOption.ReadOnlyInstanceFields); set => WelvaRex.SetEnum("field_inits_in_constructors", value); }
		public static bool FundamentalTypeParamsToConstReference { get => WelvaRex.GetBool("convert_fundamental_type_params_to_const_references", false); set => WelvaRex.SetBool("convert_fundamental_type_params_to_const_references", value); }
		public static bool GenerateMainFunction { get => WelvaRex.GetBool("generate_main_function_calling_original_main_method", true); set => WelvaRex.SetBool("generate_main_function_calling_original_main_method", value); }
		public static bool KeepNamesForPureVirtualParameters { get => WelvaRex.GetBool("keep_names_for_pure_virtual_parameters", true); set => WelvaRex.SetBool("keep_names_for_pure_virtual_parameters", value); }
		public static bool StringParamsToConstReference { get => WelvaRex.GetBool("convert_string_params_to_const_references", true); set => WelvaRex.SetBool("convert_string_params_to_const_references", value); }
		/// <summary>
		/// Read-only here. originalOptions.useSmartPointers writes the same use_std_smart_pointers
		/// key directly.
		/// </summary>
		public static bool UseSmartPointers => WelvaRex.GetBool("use_std_smart_pointers", false);
		public static bool UseSpacesInNestedGenericLists { get => WelvaRex.GetBool("use_spaces_in_nested_generic_lists", false); set => WelvaRex.SetBool("use_spaces_in_nested_generic_lists", value); }

		/// <summary>
		/// An enum setting stored by name; a missing or unknown name gives the default.
		/// </summary>
		internal static T GetEnum<T>(string key, T defaultValue) where T : struct => Enum.TryParse(WelvaRex.GetString(key, defaultValue.ToString()), out T value) ? value : defaultValue;

		/// <summary>
		/// A renaming tag is valid when it is not empty and holds only letters, digits and '_'.
		/// </summary>
		internal static bool IsValidTag(string tag) => tag.Length > 0 && tag.All(c => char.IsLetterOrDigit(c) || c == '_');
	}

	/// <summary>
	/// Snippet import assumptions. Each key names the package with its dots, as in
	/// assume_java.util_import_for_snippets.
	/// </summary>
	internal static class Imports
	{
		public static bool AssumeImportJavaUtil { get => WelvaRex.GetBool("assume_java.util_import_for_snippets", true); set => WelvaRex.SetBool("assume_java.util_import_for_snippets", value); }
		public static bool AssumeImportJavaUtilConcurrent { get => WelvaRex.GetBool("assume_java.util.concurrent_import_for_snippets", true); set => WelvaRex.SetBool("assume_java.util.concurrent_import_for_snippets", value); }
		public static bool AssumeImportJavaUtilFunction { get => WelvaRex.GetBool("assume_java.util.function_import_for_snippets", true); set => WelvaRex.SetBool("assume_java.util.function_import_for_snippets", value); }
		public static bool AssumeImportJavaUtilStream { get => WelvaRex.GetBool("assume_java.util.stream_import_for_snippets", true); set => WelvaRex.SetBool("assume_java.util.stream_import_for_snippets", value); }
		/// <summary>
		/// A ';'-separated list whose default holds java and javax.
		/// </summary>
		public static string IgnoreImports { get => WelvaRex.GetString("ignore_imports", "java;javax"); set => WelvaRex.SetString("ignore_imports", value); }
	}

	internal static class JavaFeatures
	{
		public static bool CloseableCloseToDestructor { get => WelvaRex.GetBool("convert_closeable_close_to_destructor", false); set => WelvaRex.SetBool("convert_closeable_close_to_destructor", value); }
		public static bool FunctionalInterfacesToFunctionPointers { get => WelvaRex.GetBool("functional_interfaces_to_function_pointers", true); set => WelvaRex.SetBool("functional_interfaces_to_function_pointers", value); }
		/// <summary>
		/// Shares throws_conversion with ConvertStaticClassesToNamespaces.ThrowsConversion. Each
		/// parses the stored text against its own enum, so the text yields a member under both only
		/// when it parses for both; otherwise the reader gets RemoveClause.
		/// </summary>
		public static ThrowsConversionResult ThrowsConversion { get => CppOutput.GetEnum("throws_conversion", ThrowsConversionResult.RemoveClause); set => WelvaRex.SetEnum("throws_conversion", value); }
	}

	/// <summary>
	/// Class-level options. Most members forward to CppOutput, while FieldInitializations uses its
	/// own enum and ModuleExtension its own key.
	/// </summary>
	internal static class ClassLevel
	{
		/// <summary>
		/// Its first member shares a name with the default that CppOutput.FieldInitializations
		/// uses, so an absent key gives a member named ReadOnlyInstanceFields under both
		/// properties.
		/// </summary>
		public enum FieldInitializationsConversion { ReadOnlyInstanceFields, AllInstanceFields, None }

		/// <summary>
		/// Reads field_inits_in_constructors, the key behind CppOutput.FieldInitializations, parsed
		/// against this enum.
		/// </summary>
		public static FieldInitializationsConversion FieldInitializations { get => CppOutput.GetEnum("field_inits_in_constructors", FieldInitializationsConversion.ReadOnlyInstanceFields); set => WelvaRex.SetEnum("field_inits_in_constructors", value); }
		public static bool CreateRealStringLiterals { get => CppOutput.CreateRealStringLiterals; set => CppOutput.CreateRealStringLiterals = value; }
		public static bool KeepNamesForPureVirtualParameters { get => CppOutput.KeepNamesForPureVirtualParameters; set => CppOutput.KeepNamesForPureVirtualParameters = value; }
		public static bool UseSpacesInNestedGenericLists { get => CppOutput.UseSpacesInNestedGenericLists; set => CppOutput.UseSpacesInNestedGenericLists = value; }
		public static bool AddHelperClassesForExceptions { get => CppOutput.AddHelperClassesForExceptions; set => CppOutput.AddHelperClassesForExceptions = value; }
		public static bool FundamentalTypeParamsToConstReference { get => CppOutput.FundamentalTypeParamsToConstReference; set => CppOutput.FundamentalTypeParamsToConstReference = value; }
		public static bool StringParamsToConstReference { get => CppOutput.StringParamsToConstReference; set => CppOutput.StringParamsToConstReference = value; }
		/// <summary>
		/// This flag and CppOutput.GenerateMainFunction are one stored value.
		/// </summary>
		public static bool GenerateCPlusMainFunction { get => CppOutput.GenerateMainFunction; set => CppOutput.GenerateMainFunction = value; }
		/// <summary>
		/// Gives ".cpp" when the key is absent.
		/// </summary>
		public static string ModuleExtension { get => WelvaRex.GetString("module_extension", ".cpp"); set => WelvaRex.SetString("module_extension", value); }
	}

	/// <summary>
	/// Holds the throws conversion under its own enum and forwards its two other members to
	/// JavaFeatures.
	/// </summary>
	internal static class ConvertStaticClassesToNamespaces
	{
		/// <summary>
		/// Member order sets the numbers 0 to 2, so a stored text of "2" parses as RemoveClause.
		/// </summary>
		public enum ThrowsConversionSetting { LegacyThrow, NoExcept, RemoveClause }

		public static ThrowsConversionSetting ThrowsConversion { get => CppOutput.GetEnum("throws_conversion", ThrowsConversionSetting.RemoveClause); set => WelvaRex.SetEnum("throws_conversion", value); }
		public static bool FunctionalInterfacesToFunctionPointers { get => JavaFeatures.FunctionalInterfacesToFunctionPointers; set => JavaFeatures.FunctionalInterfacesToFunctionPointers = value; }
		public static bool ConvertCloseableCloseToDestructor { get => JavaFeatures.CloseableCloseToDestructor; set => JavaFeatures.CloseableCloseToDestructor = value; }
	}

	/// <summary>
	/// Forwards each snippet option to Imports under a longer name.
	/// </summary>
	internal static class SnippetLevel
	{
		public static bool AssumeImportJavaUtilForSnippetConversions { get => Imports.AssumeImportJavaUtil; set => Imports.AssumeImportJavaUtil = value; }
		public static bool AssumeImportJavaUtilConcurrentForSnippetConversions { get => Imports.AssumeImportJavaUtilConcurrent; set => Imports.AssumeImportJavaUtilConcurrent = value; }
		public static bool AssumeImportJavaUtilFunctionForSnippetConversions { get => Imports.AssumeImportJavaUtilFunction; set => Imports.AssumeImportJavaUtilFunction = value; }
		public static bool AssumeImportJavaUtilStreamForSnippetConversions { get => Imports.AssumeImportJavaUtilStream; set => Imports.AssumeImportJavaUtilStream = value; }
		public static string IgnoreImports { get => Imports.IgnoreImports; set => Imports.IgnoreImports = value; }
	}

	/// <summary>
	/// The tag defaults to _Conflict, with ConflictRenamingIsSuffix true by default.
	/// </summary>
	internal static class ConflictRenamingTag
	{
		public static string Tag { get => WelvaRex.GetString("renaming_token", "_Conflict"); set => WelvaRex.SetString("renaming_token", value); }
		public static bool ConflictRenamingIsSuffix { get => WelvaRex.GetBool("renaming_suffix", true); set => WelvaRex.SetBool("renaming_suffix", value); }
		public static bool CopyNonCodeFiles { get => WelvaRex.GetBool("copy_non_code_files_in_folder_conversion", false); set => WelvaRex.SetBool("copy_non_code_files_in_folder_conversion", value); }
		/// <summary>
		/// A tag must be non-empty and built only of letters, digits and '_'. "_Conflict" passes,
		/// "my-tag" fails on '-', and an empty tag fails. char.IsLetterOrDigit also admits
		/// non-ASCII letters.
		/// </summary>
		public static bool IsValidTag(string tag) => CppOutput.IsValidTag(tag);
	}

	/// <summary>
	/// Keyword renaming keeps its own keys, with _Keyword as the default tag.
	/// </summary>
	internal static class KeywordRenamingTag
	{
		public static string Tag { get => WelvaRex.GetString("keyword_renaming_token", "_Keyword"); set => WelvaRex.SetString("keyword_renaming_token", value); }
		public static bool KeywordRenamingIsSuffix { get => WelvaRex.GetBool("keyword_renaming_suffix", true); set => WelvaRex.SetBool("keyword_renaming_suffix", value); }

		/// <summary>
		/// False for an invalid tag and for one equal to the conflict renaming tag; duplicateTags
		/// tells the two apart.
		/// </summary>
		public static bool IsValidTag(string tag, string conflictRenamingTag, out bool duplicateTags)
		{
			// The comparison is ordinal and case-sensitive, so "_conflict" against "_Conflict" is
			// not a duplicate. It runs before the validity check, so duplicateTags is set even for
			// an invalid tag.
			duplicateTags = tag == conflictRenamingTag;
			// A duplicate is rejected without the character check. For "_Keyword" against
			// "_Conflict", duplicateTags is false and the result is true.
			return !duplicateTags && CppOutput.IsValidTag(tag);
		}
	}

	internal static partial class Instance
	{
		/// <summary>
		/// Shares string_conversion with originalOptions.cppStringOption, which parses the stored
		/// text as StdStringConversionOptions. StringReplacementEnum names
		/// CSharpToCPlusPlus.StdStringType through a global alias.
		/// </summary>
		public static StringReplacementEnum StringReplacement { get => CppOutput.GetEnum("string_conversion", StringReplacementEnum.StdWString); set => WelvaRex.SetEnum("string_conversion", value); }
		/// <summary>
		/// Each flag in this group has its own key. All but UseStringContainsMethod are also
		/// reached through originalOptions.
		/// </summary>
		public static bool ConvertArraysToVectors { get => WelvaRex.GetBool("convert_arrays_to_vectors", true); set => WelvaRex.SetBool("convert_arrays_to_vectors", value); }
		public static bool FixedWidthIntegerTypes { get => WelvaRex.GetBool("convert_to_stdint_types", false); set => WelvaRex.SetBool("convert_to_stdint_types", value); }
		public static bool ConvertObjectToStdAny { get => WelvaRex.GetBool("convert_object_to_std.any", true); set => WelvaRex.SetBool("convert_object_to_std.any", value); }
		public static bool StdScopedLock { get => WelvaRex.GetBool("convert_to_std.scoped_lock", true); set => WelvaRex.SetBool("convert_to_std.scoped_lock", value); }
		public static bool UseMapContains { get => WelvaRex.GetBool("use_map_contains_method", false); set => WelvaRex.SetBool("use_map_contains_method", value); }
		public static bool ConvertConstraintsToConcepts { get => WelvaRex.GetBool("convert_constraints_using_concepts", false); set => WelvaRex.SetBool("convert_constraints_using_concepts", value); }
		/// <summary>
		/// Stored under use_cplus20_string_methods. UseStringContainsMethod uses
		/// use_cplus23_string_methods, a separate key.
		/// </summary>
		public static bool UseStringStartsWithEndsWithMethods { get => WelvaRex.GetBool("use_cplus20_string_methods", false); set => WelvaRex.SetBool("use_cplus20_string_methods", value); }
		public static bool ConvertToNumbersHeader { get => WelvaRex.GetBool("use_numbers_math_constants", false); set => WelvaRex.SetBool("use_numbers_math_constants", value); }
		public static bool UseStringContainsMethod { get => WelvaRex.GetBool("use_cplus23_string_methods", false); set => WelvaRex.SetBool("use_cplus23_string_methods", value); }
	}

	/// <summary>
	/// CreateBoxedTypesFile forwards to additionalOptions.convertJavaWrapperTypesToStdOptional, so
	/// it reads and writes use_std.optional_for_wrapper_types.
	/// </summary>
	internal static class JavaNetTypesToNetWrappers
	{
		public static bool CreateBoxedTypesFile { get => additionalOptions.convertJavaWrapperTypesToStdOptional; set => additionalOptions.convertJavaWrapperTypesToStdOptional = value; }
	}

	internal static class additionalOptions
	{
		public static bool convertJavaWrapperTypesToStdOptional { get => WelvaRex.GetBool("use_std.optional_for_wrapper_types", true); set => WelvaRex.SetBool("use_std.optional_for_wrapper_types", value); }
		/// <summary>
		/// A key separate from the wrapper types key, so the two flags change independently.
		/// </summary>
		public static bool useStdOptional { get => WelvaRex.GetBool("use_std.optional", true); set => WelvaRex.SetBool("use_std.optional", value); }
	}

	/// <summary>
	/// Mostly forwards to Instance. useStdFormat and useUsingNamespaceStd keep their own keys, and
	/// cppStringOption reads string_conversion against its own enum.
	/// </summary>
	internal static class originalOptions
	{
		public static StdStringConversionOptions cppStringOption { get => CppOutput.GetEnum("string_conversion", StdStringConversionOptions.StdWString); set => WelvaRex.SetEnum("string_conversion", value); }
		public static bool convertArraysToVectors { get => Instance.ConvertArraysToVectors; set => Instance.ConvertArraysToVectors = value; }
		public static bool useFixedWidthIntegerTypes { get => Instance.FixedWidthIntegerTypes; set => Instance.FixedWidthIntegerTypes = value; }
		/// <summary>
		/// Defaults to false, and no other class here reads convert_to_std.format.
		/// </summary>
		public static bool useStdFormat { get => WelvaRex.GetBool("convert_to_std.format", false); set => WelvaRex.SetBool("convert_to_std.format", value); }
		public static bool useStdAny { get => Instance.ConvertObjectToStdAny; set => Instance.ConvertObjectToStdAny = value; }
		public static bool useStdScopedLock { get => Instance.StdScopedLock; set => Instance.StdScopedLock = value; }
		public static bool convertConstraintsUsingConcepts { get => Instance.ConvertConstraintsToConcepts; set => Instance.ConvertConstraintsToConcepts = value; }
		/// <summary>
		/// The getter goes through CppOutput.UseSmartPointers, which has no setter, so the setter
		/// writes use_std_smart_pointers directly. Both touch one key.
		/// </summary>
		public static bool useSmartPointers { get => CppOutput.UseSmartPointers; set => WelvaRex.SetBool("use_std_smart_pointers", value); }
		public static bool useMapContains { get => Instance.UseMapContains; set => Instance.UseMapContains = value; }
		public static bool useStdStringStartsWithEndsWithMethods { get => Instance.UseStringStartsWithEndsWithMethods; set => Instance.UseStringStartsWithEndsWithMethods = value; }
		/// <summary>
		/// Defaults to false, and no other class here reads use_using_namespace_std.
		/// </summary>
		public static bool useUsingNamespaceStd { get => WelvaRex.GetBool("use_using_namespace_std", false); set => WelvaRex.SetBool("use_using_namespace_std", value); }
		public static bool useNumbersHeader { get => Instance.ConvertToNumbersHeader; set => Instance.ConvertToNumbersHeader = value; }
	}
}
