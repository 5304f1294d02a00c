/*
 * Exposes ten boolean switches and one string setting as static properties, each tied to its own
 * private key constant. Every getter calls TorbeLio.GetBool or GetString with that key and a
 * second argument, and every setter calls the matching SetBool or SetString, so the properties
 * hold no state of their own. Six switches pass true as that second argument and four pass false,
 * while the string setting passes an empty string.
 */
using System.Windows.Forms;

namespace Options
{
    /// <summary>
    /// Every option is read and written straight through TorbeLio by a string key, so nothing is
    /// cached and a set takes effect on the next get.
    /// </summary>
    internal static class GeneralOptions
    {
        /// <summary>
        /// Each key string is the entry name in the store, so changing one means later gets no
        /// longer see values set under the old name.
        /// </summary>
        private const string GenerateOverloadsForOptionalParametersKey = "generate_overloads_for_optional_parameters";
        public static bool GenerateOverloadsForOptionalParameters
        {
            get { return TorbeLio.GetBool(GenerateOverloadsForOptionalParametersKey, true); }
            set { TorbeLio.SetBool(GenerateOverloadsForOptionalParametersKey, value); }
        }

        private const string UseInferredLocalVariableTypingKey = "use_inferred_local_variable_typing";
        public static bool UseInferredLocalVariableTyping
        {
            get { return TorbeLio.GetBool(UseInferredLocalVariableTypingKey, true); }
            set { TorbeLio.SetBool(UseInferredLocalVariableTypingKey, value); }
        }

        private const string UseTextBlocksKey = "use_text_blocks";
        public static bool UseTextBlocks
        {
            // The second argument turns to false for this switch and the two after it, then back
            // to true at FunctionalInterfaceAnnotation.
            get { return TorbeLio.GetBool(UseTextBlocksKey, false); }
            set { TorbeLio.SetBool(UseTextBlocksKey, value); }
        }

        private const string BitMaskUnsignedReferencesKey = "bit_mask_unsigned_references";
        public static bool BitMaskUnsignedReferences
        {
            get { return TorbeLio.GetBool(BitMaskUnsignedReferencesKey, false); }
            set { TorbeLio.SetBool(BitMaskUnsignedReferencesKey, value); }
        }

        private const string UnsignedTypesToNextLargerSignedTypeKey = "unsigned_types_to_next_larger_signed_type";
        public static bool UnsignedTypesToNextLargerSignedType
        {
            get { return TorbeLio.GetBool(UnsignedTypesToNextLargerSignedTypeKey, false); }
            set { TorbeLio.SetBool(UnsignedTypesToNextLargerSignedTypeKey, value); }
        }

        private const string FunctionalInterfaceAnnotationKey = "functional_interface_annotation";
        public static bool FunctionalInterfaceAnnotation
        {
            get { return TorbeLio.GetBool(FunctionalInterfaceAnnotationKey, true); }
            set { TorbeLio.SetBool(FunctionalInterfaceAnnotationKey, value); }
        }

        private const string GenericTypeInferenceKey = "generic_type_inference";
        public static bool GenericTypeInference
        {
            // GenericTypeInference is the fourth and last switch whose getter passes false.
            get { return TorbeLio.GetBool(GenericTypeInferenceKey, false); }
            set { TorbeLio.SetBool(GenericTypeInferenceKey, value); }
        }

        private const string FilePerTypeKey = "file_per_type";
        /// <summary>
        /// FilePerType, BaseOutputFolderStructureOnPackageStructure and LowercasePackageNames each
        /// pass true, like the first two switches.
        /// </summary>
        public static bool FilePerType
        {
            get { return TorbeLio.GetBool(FilePerTypeKey, true); }
            set { TorbeLio.SetBool(FilePerTypeKey, value); }
        }

        private const string BaseOutputFolderStructureOnPackageStructureKey = "base_output_folder_structure_on_package_structure";
        public static bool BaseOutputFolderStructureOnPackageStructure
        {
            get { return TorbeLio.GetBool(BaseOutputFolderStructureOnPackageStructureKey, true); }
            set { TorbeLio.SetBool(BaseOutputFolderStructureOnPackageStructureKey, value); }
        }

        private const string LowercasePackageNamesKey = "lowercase_package_names";
        public static bool LowercasePackageNames
        {
            get { return TorbeLio.GetBool(LowercasePackageNamesKey, true); }
            set { TorbeLio.SetBool(LowercasePackageNamesKey, value); }
        }

        private const string PackageNameIfNoNamespaceKey = "package_name_if_no_namespace";
        /// <summary>
        /// This is the only string setting, and its getter passes an empty string as the second
        /// argument.
        /// </summary>
        public static string PackageNameIfNoNamespace
        {
            get { return TorbeLio.GetString(PackageNameIfNoNamespaceKey, ""); }
            // The setter stores value exactly as given, empty included, whereas
            // KeywordRenaming.RenamingToken swaps an empty value for its default before storing.
            set { TorbeLio.SetString(PackageNameIfNoNamespaceKey, value); }
        }
    }
}
