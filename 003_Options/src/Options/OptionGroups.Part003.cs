// The option groups that the option dialogs read and write, over the options store.
namespace Options
{
    internal static partial class Comments
    {
        /// <summary>
        /// Reads the show_original_file_name_for_types_and_method_definitions key, or false when
        /// the key is absent. The setter writes the same key, so a read returns whatever was last
        /// set.
        /// </summary>
        public static bool ShowOriginalFileNameForTypesAndMethodDefinitions { get => global::WelvaRex.GetBool("show_original_file_name_for_types_and_method_definitions", false); set => global::WelvaRex.SetBool("show_original_file_name_for_types_and_method_definitions", value); }
    }
    internal static partial class Cpp
    {
        /// <summary>
        /// Each member of this group reads its own key, using the default only when the key is
        /// absent, and its setter writes that key. The keys do not follow the property names: this
        /// one's key leaves out the word Always.
        /// </summary>
        public static bool AlwaysConvertTrueFalseMacrosToBoolLiterals { get => global::WelvaRex.GetBool("convert_true_false_macros_to_bool_literals", true); set => global::WelvaRex.SetBool("convert_true_false_macros_to_bool_literals", value); }
        /// <summary>
        /// Stored under assume_using_namespace_std_for_snippets, so searching the options file for
        /// the property name finds nothing. The default is true.
        /// </summary>
        public static bool AssumeUsingNamespaceStdForSingleStatementConversions { get => global::WelvaRex.GetBool("assume_using_namespace_std_for_snippets", true); set => global::WelvaRex.SetBool("assume_using_namespace_std_for_snippets", value); }
        /// <summary>
        /// A ';'-separated list held as one string. The default lists nine extensions, from .cpp to
        /// .inl.
        /// </summary>
        public static string CPPFileExtensions { get => global::WelvaRex.GetString("cpp_file_extensions", ".cpp;.h;.hpp;.c;.cc;.cxx;.hh;.hxx;.inl"); set => global::WelvaRex.SetString("cpp_file_extensions", value); }
        public static bool ConvertBOOLTypedefToBool { get => global::WelvaRex.GetBool("convert_bool_typedef_to_boolean", true); set => global::WelvaRex.SetBool("convert_bool_typedef_to_boolean", value); }
        public static bool ConvertCharAndWcharArraysToStrings { get => global::WelvaRex.GetBool("convert_char_and_wchar_arrays_to_strings", true); set => global::WelvaRex.SetBool("convert_char_and_wchar_arrays_to_strings", value); }
        public static bool ConvertCharAndWcharPointersToStrings { get => global::WelvaRex.GetBool("convert_char_and_wchar_pointers_to_strings", true); set => global::WelvaRex.SetBool("convert_char_and_wchar_pointers_to_strings", value); }
        public static bool DetectCopyAssignmentOrConstruction { get => global::WelvaRex.GetBool("detect_copy_assignment_or_construction", true); set => global::WelvaRex.SetBool("detect_copy_assignment_or_construction", value); }
        /// <summary>
        /// The only option in this group whose default is false.
        /// </summary>
        public static bool ExpandMacrosInline { get => global::WelvaRex.GetBool("expand_macros_inline", false); set => global::WelvaRex.SetBool("expand_macros_inline", value); }
        public static bool IncludeCommentedDefineMacro { get => global::WelvaRex.GetBool("include_commented_define_macro", true); set => global::WelvaRex.SetBool("include_commented_define_macro", value); }
    }
    internal static partial class Current
    {
        /// <summary>
        /// Forwards to ConverterOptions under another name. Declaration files map to
        /// AddToTopOfHeaderFiles and implementation files map to AddToTopOfCppFiles, so a change
        /// here changes what those members return.
        /// </summary>
        public static string AddToTopOfDeclarationFiles { get => ConverterOptions.AddToTopOfHeaderFiles; set => ConverterOptions.AddToTopOfHeaderFiles = value; }
        public static string AddToTopOfFiles { get => ConverterOptions.AddToTopOfFiles; set => ConverterOptions.AddToTopOfFiles = value; }
        public static string AddToTopOfImplementationFiles { get => ConverterOptions.AddToTopOfCppFiles; set => ConverterOptions.AddToTopOfCppFiles = value; }
        /// <summary>
        /// Forwards to ConverterOptions.BypassUpgradeNotification, so the two names are one stored
        /// setting.
        /// </summary>
        public static bool BypassRenewalNotification { get => ConverterOptions.BypassUpgradeNotification; set => ConverterOptions.BypassUpgradeNotification = value; }
        /// <summary>
        /// Unlike the forwarding members around it, this reads the copy_unconverted key directly,
        /// with an empty string as its default.
        /// </summary>
        public static string CopyUnconvertedTokens { get => global::WelvaRex.GetString("copy_unconverted", ""); set => global::WelvaRex.SetString("copy_unconverted", value); }
        /// <summary>
        /// Its key, omit_from_conversion_tag, does not follow the property name.
        /// </summary>
        public static string OmitFromConversionTokens { get => global::WelvaRex.GetString("omit_from_conversion_tag", ""); set => global::WelvaRex.SetString("omit_from_conversion_tag", value); }
        /// <summary>
        /// The three header options forward to CppConversionOptions. Non-system header files map to
        /// EmbedAllHeaderFiles and the quoted ones map to EmbedAllNonAngleBracketHeaderFiles.
        /// </summary>
        public static bool bEmbedAllNonSystemHeaderFiles { get => CppConversionOptions.EmbedAllHeaderFiles; set => CppConversionOptions.EmbedAllHeaderFiles = value; }
        public static bool bEmbedAllNonSystemHeaderFilesInQuotes { get => CppConversionOptions.EmbedAllNonAngleBracketHeaderFiles; set => CppConversionOptions.EmbedAllNonAngleBracketHeaderFiles = value; }
        /// <summary>
        /// Forwards to CppConversionOptions.PromptForHeaderFiles, under a different name.
        /// </summary>
        public static bool bMissingHeaderPromtForLocation { get => CppConversionOptions.PromptForHeaderFiles; set => CppConversionOptions.PromptForHeaderFiles = value; }
    }
    internal static partial class Formatting
    {
        /// <summary>
        /// Kept under the tab_size key, with 4 when the key is absent.
        /// </summary>
        public static int IndentLength { get => global::WelvaRex.GetInt("tab_size", 4); set => global::WelvaRex.SetInt("tab_size", value); }
        /// <summary>
        /// Forwards to ConverterOptions.SlashNLineEndings.
        /// </summary>
        public static bool UnixLineEndings { get => ConverterOptions.SlashNLineEndings; set => ConverterOptions.SlashNLineEndings = value; }
        /// <summary>
        /// The default is worked out on each read: tabs when App.TargetIsPython is false, spaces
        /// when it is true. Once the key is written, the stored value wins whatever the target.
        /// </summary>
        public static bool UseTabs { get => global::WelvaRex.GetBool("leading_white_space_tabs", !App.TargetIsPython); set => global::WelvaRex.SetBool("leading_white_space_tabs", value); }
    }
    internal static partial class General
    {
        /// <summary>
        /// Forwards to ConverterOptions.RenamingToken, and the suffix flag beside it forwards to
        /// RenamingSuffix.
        /// </summary>
        public static string ConflictRenamingTag { get => ConverterOptions.RenamingToken; set => ConverterOptions.RenamingToken = value; }
        public static bool ConflictRenamingUseSuffix { get => ConverterOptions.RenamingSuffix; set => ConverterOptions.RenamingSuffix = value; }
        public static bool CopyNonCodeFilesInFolderConversions { get => ConverterOptions.CopyNonCodeFilesInFolderConversion; set => ConverterOptions.CopyNonCodeFilesInFolderConversion = value; }
    }
    internal static partial class JavaOutput
    {
        /// <summary>
        /// Each member of this group forwards to a GeneralOptions member under another name and has
        /// no default of its own.
        /// </summary>
        public static bool ConvertRawStringLiteralsToTextBlocks { get => GeneralOptions.UseTextBlocks; set => GeneralOptions.UseTextBlocks = value; }
        public static bool GenerateMethodOverloadsForOptionalParameters { get => GeneralOptions.GenerateOverloadsForOptionalParameters; set => GeneralOptions.GenerateOverloadsForOptionalParameters = value; }
        public static bool UseGenericTypeInference { get => GeneralOptions.GenericTypeInference; set => GeneralOptions.GenericTypeInference = value; }
        public static bool UseInferredTyping { get => GeneralOptions.UseInferredLocalVariableTyping; set => GeneralOptions.UseInferredLocalVariableTyping = value; }
        public static bool UseUnsignedToCorrespondingSignedBitmasking { get => GeneralOptions.BitMaskUnsignedReferences; set => GeneralOptions.BitMaskUnsignedReferences = value; }
        /// <summary>
        /// Forwards to GeneralOptions.UnsignedTypesToNextLargerSignedType.
        /// </summary>
        public static bool UseUnsignedToNextLargerSignedType { get => GeneralOptions.UnsignedTypesToNextLargerSignedType; set => GeneralOptions.UnsignedTypesToNextLargerSignedType = value; }
    }
    internal static partial class PackageAndFile
    {
        /// <summary>
        /// Forwards to GeneralOptions. The lowercase and package name members differ from their
        /// GeneralOptions counterparts only in case or a trailing s.
        /// </summary>
        public static bool BaseOutputFolderStructureOnPackageStructure { get => GeneralOptions.BaseOutputFolderStructureOnPackageStructure; set => GeneralOptions.BaseOutputFolderStructureOnPackageStructure = value; }
        public static bool FilePerType { get => GeneralOptions.FilePerType; set => GeneralOptions.FilePerType = value; }
        public static bool LowerCasePackageNames { get => GeneralOptions.LowercasePackageNames; set => GeneralOptions.LowercasePackageNames = value; }
        public static string PackageNameIfNoNamespaces { get => GeneralOptions.PackageNameIfNoNamespace; set => GeneralOptions.PackageNameIfNoNamespace = value; }
    }
    internal static partial class Types
    {
        /// <summary>
        /// The three type options forward to STLClassesOptions. ConvertOptionalToJavaOptional maps
        /// to UseJavaUtilOptional.
        /// </summary>
        public static bool AssignArrayDefaults { get => STLClassesOptions.AssignArrayDefaults; set => STLClassesOptions.AssignArrayDefaults = value; }
        public static bool ConvertOptionalArgsToWrapperTypes { get => STLClassesOptions.ConvertStdOptionalToWrapperTypes; set => STLClassesOptions.ConvertStdOptionalToWrapperTypes = value; }
        public static bool ConvertOptionalToJavaOptional { get => STLClassesOptions.UseJavaUtilOptional; set => STLClassesOptions.UseJavaUtilOptional = value; }
    }
    /// <summary>
    /// Three message prefix strings that are edited together. Unlike the groups around it, this
    /// class is not partial.
    /// </summary>
    internal static class MessagePrefixes
    {
        /// <summary>
        /// The note and warning prefixes forward to ConverterOptions.NoteMessage and
        /// WarningMessage.
        /// </summary>
        public static string NotePrefix { get => ConverterOptions.NoteMessage; set => ConverterOptions.NoteMessage = value; }
        public static string WarningPrefix { get => ConverterOptions.WarningMessage; set => ConverterOptions.WarningMessage = value; }
        /// <summary>
        /// The getter reads Instance.ThirdMessageTag while the setter writes the task_message key
        /// directly, so reading and writing go through different members.
        /// </summary>
        public static string TaskPrefix { get => Instance.ThirdMessageTag; set => global::WelvaRex.SetString("task_message", value); }
    }
    internal static partial class Instance
    {
        /// <summary>
        /// Read-only here: it forwards to GeneralOptions.FunctionalInterfaceAnnotation and offers
        /// no setter.
        /// </summary>
        public static bool UseFunctionalInterfaceAnnotation => GeneralOptions.FunctionalInterfaceAnnotation;
    }
}
