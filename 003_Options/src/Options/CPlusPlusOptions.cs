/*
 * Holds converter settings as static properties, each backed by a string key through TorbeLio.
 * Getters call GetBoolean or GetString with the key and a literal, and setters call SetBoolean or
 * SetString with the same key and the given value. No field caches a value, so every read calls
 * TorbeLio again. Nullable annotations are off for this file, so the string property raises no
 * nullability warnings.
 */
#nullable disable

namespace Options
{
    public static class CPlusPlusOptions
    {
		/// <summary>
		/// The key string is what identifies this option's stored entry. The getter and setter
		/// share one constant so they address the same entry, and editing the string would point
		/// the option at a different key.
		/// </summary>
		private const string GenerateOverloadsForOptionalParametersKey = "generate_overloads_for_optional_parameters";
		public static bool GenerateCPlusOverloadsForOptionalParameters
		{
			// Six of the ten boolean getters pass true beside their key. UseTextBlocks,
			// BitMaskUnsignedReferences, UnsignedTypesToNextLargerSignedType and
			// UseGenericTypeInference pass false.
			get {return TorbeLio.GetBoolean(GenerateOverloadsForOptionalParametersKey, true);}
			set {TorbeLio.SetBoolean(GenerateOverloadsForOptionalParametersKey, value);}
		}
		private const string UseInferredLocalVariableTypingKey = "use_inferred_local_variable_typing";
		public static bool UseInferredLocalVariableTyping
		{
			get {return TorbeLio.GetBoolean(UseInferredLocalVariableTypingKey, true);}
			set {TorbeLio.SetBoolean(UseInferredLocalVariableTypingKey, value);}
		}
		private const string UseTextBlocksKey = "use_text_blocks";
		public static bool UseTextBlocks
		{
			get {return TorbeLio.GetBoolean(UseTextBlocksKey, false);}
			set {TorbeLio.SetBoolean(UseTextBlocksKey, value);}
		}
		private const string BitMaskUnsignedReferencesKey = "bit_mask_unsigned_references";
		public static bool BitMaskUnsignedReferences
		{
			get {return TorbeLio.GetBoolean(BitMaskUnsignedReferencesKey, false);}
			set {TorbeLio.SetBoolean(BitMaskUnsignedReferencesKey, value);}
		}
		private const string UnsignedTypesToNextLargerSignedTypeKey = "unsigned_types_to_next_larger_signed_type";
		public static bool UnsignedTypesToNextLargerSignedType
		{
			get {return TorbeLio.GetBoolean(UnsignedTypesToNextLargerSignedTypeKey, false);}
			set {TorbeLio.SetBoolean(UnsignedTypesToNextLargerSignedTypeKey, value);}
		}
		/// <summary>
		/// Here the key differs from the property name: it lacks "generate" and "each". Search by
		/// the constant rather than by GenerateAnnotationForEachFunctionalInterface.
		/// </summary>
		private const string FunctionalInterfaceAnnotationKey = "functional_interface_annotation";
		public static bool GenerateAnnotationForEachFunctionalInterface
		{
			get {return TorbeLio.GetBoolean(FunctionalInterfaceAnnotationKey, true);}
			set {TorbeLio.SetBoolean(FunctionalInterfaceAnnotationKey, value);}
		}
		/// <summary>
		/// The key drops the "Use" of UseGenericTypeInference; the lowercase_package_names key
		/// further down drops it in the same way.
		/// </summary>
		private const string GenericTypeInferenceKey = "generic_type_inference";
		public static bool UseGenericTypeInference
		{
			get {return TorbeLio.GetBoolean(GenericTypeInferenceKey, false);}
			set {TorbeLio.SetBoolean(GenericTypeInferenceKey, value);}
		}
		private const string FilePerTypeKey = "file_per_type";
		public static bool FilePerType
		{
			get {return TorbeLio.GetBoolean(FilePerTypeKey, true);}
			set {TorbeLio.SetBoolean(FilePerTypeKey, value);}
		}
		private const string BaseOutputFolderStructureOnPackageStructureKey = "base_output_folder_structure_on_package_structure";
		public static bool BaseOutputFolderStructureOnPackageStructure
		{
			get {return TorbeLio.GetBoolean(BaseOutputFolderStructureOnPackageStructureKey, true);}
			set {TorbeLio.SetBoolean(BaseOutputFolderStructureOnPackageStructureKey, value);}
		}
		private const string LowerCasePackageNamesKey = "lowercase_package_names";
		public static bool UseLowerCasePackageNames
		{
			get {return TorbeLio.GetBoolean(LowerCasePackageNamesKey, true);}
			set {TorbeLio.SetBoolean(LowerCasePackageNamesKey, value);}
		}
		/// <summary>
		/// This is the only string option in the class, so it goes through GetString and SetString
		/// instead of the boolean pair.
		/// </summary>
		private const string PackageNameIfNoNamespaceKey = "package_name_if_no_namespace";
		public static string DefaultPackageNameIfNoNamespace
		{
			get {return TorbeLio.GetString(PackageNameIfNoNamespaceKey, "");}
			// The setter passes any value, null included, straight to TorbeLio.SetString.
			set {TorbeLio.SetString(PackageNameIfNoNamespaceKey, value);}
		}
    }
}
