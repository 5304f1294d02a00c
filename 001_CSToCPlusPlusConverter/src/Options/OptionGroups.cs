// The option groups that part 001's dialogs read as Options.X.Member: each member is the setting
// of the option class that holds it, under the name its dialog uses.
namespace CSharpToCPlusPlus.Options
{
    /// <summary>
    /// The members stay in the order of RegionConversionOption, because RegionConversion below
    /// casts between the two by number.
    /// </summary>
    public enum RegionConversionType { CommentRegion, RemoveRegion, ConvertToVisualCPlusFormat, ConvertToIfNDefBlock }

    /// <summary>
    /// The properties hold no state. Each get and set goes straight to the option class, so a
    /// dialog writing here changes the conversion setting at once.
    /// </summary>
    public static class Instance
    {
        public static StdStringType StringType { get => CppConversionOptions.StringConversion; set => CppConversionOptions.StringConversion = value; }
        public static bool ConvertArraysToVectors { get => CppConversionOptions.ConvertArraysToVectors; set => CppConversionOptions.ConvertArraysToVectors = value; }
        /// <summary>
        /// Only the name differs here: the stored setting is
        /// CppConversionOptions.ConvertToStdintTypes.
        /// </summary>
        public static bool FixedWidthIntegerTypes { get => CppConversionOptions.ConvertToStdintTypes; set => CppConversionOptions.ConvertToStdintTypes = value; }
        public static bool ConvertObjectToStdAny { get => CppConversionOptions.ConvertObjectToStdAny; set => CppConversionOptions.ConvertObjectToStdAny = value; }
        public static bool StdScopedLock { get => CppConversionOptions.ConvertToScopedLock; set => CppConversionOptions.ConvertToScopedLock = value; }
        public static bool ConvertConstraintsUsingConcepts { get => CppConversionOptions.ConvertConstraintsUsingConcepts; set => CppConversionOptions.ConvertConstraintsUsingConcepts = value; }
        /// <summary>
        /// Each of the string and map choices here maps to one stored flag, named after the
        /// language version in CppConversionOptions.
        /// </summary>
        public static bool UseMapContains { get => CppConversionOptions.UseMapContainsMethod; set => CppConversionOptions.UseMapContainsMethod = value; }
        public static bool UseStringStartsWithEndsWith { get => CppConversionOptions.UseCplus20StringMethods; set => CppConversionOptions.UseCplus20StringMethods = value; }
        public static bool UseNumbersHeader { get => CppConversionOptions.UseNumbersMathConstants; set => CppConversionOptions.UseNumbersMathConstants = value; }
        public static bool UseStringContains { get => CppConversionOptions.UseCplus23StringMethods; set => CppConversionOptions.UseCplus23StringMethods = value; }
        /// <summary>
        /// Both directions cast by number. Example: ConvertToIfNDefBlock, the fourth member (3),
        /// reads and writes the fourth RegionConversionOption member. A reordered member in either
        /// enum would silently pick a different action.
        /// </summary>
        public static RegionConversionType RegionConversion { get => (RegionConversionType)PostProcessingOptions.RegionPreprocessorDirectiveAction; set => PostProcessingOptions.RegionPreprocessorDirectiveAction = (RegionConversionOption)value; }
    }

    /// <summary>
    /// These settings live in two stores: the header and memory settings in CppConversionOptions,
    /// and the const, __declspec and automatic property settings in PostProcessingOptions.
    /// </summary>
    public static class Current
    {
        public static bool UsePragmaOnce { get => CppConversionOptions.UsePragmaOnce; set => CppConversionOptions.UsePragmaOnce = value; }
        /// <summary>
        /// The prefix and suffix strings pass through unchanged, with no check here.
        /// </summary>
        public static string HeaderGuardPrefix { get => CppConversionOptions.HeaderGuardPrefix; set => CppConversionOptions.HeaderGuardPrefix = value; }
        public static string HeaderGuardSuffix { get => CppConversionOptions.HeaderGuardSuffix; set => CppConversionOptions.HeaderGuardSuffix = value; }
        public static bool KeepTemplateClassImplementationsWithinHeaderFiles { get => CppConversionOptions.KeepTemplateClassWithinHeaderFile; set => CppConversionOptions.KeepTemplateClassWithinHeaderFile = value; }
        public static bool KeepTemplateMethodImplementationsWithinHeaderFiles { get => CppConversionOptions.KeepTemplateMethodImplementationWithinHeaderFile; set => CppConversionOptions.KeepTemplateMethodImplementationWithinHeaderFile = value; }
        public static bool AddIncludeStatementsForUnknownTypes { get => CppConversionOptions.AddIncludeStatementsForMissingTypes; set => CppConversionOptions.AddIncludeStatementsForMissingTypes = value; }
        public static bool IncludeStdafx { get => CppConversionOptions.AddIncludeStdafx; set => CppConversionOptions.AddIncludeStdafx = value; }
        public static bool UseSmartPointers { get => CppConversionOptions.UseStdSmartPointers; set => CppConversionOptions.UseStdSmartPointers = value; }
        public static bool AddDestructorDeleteForClassMembers { get => CppConversionOptions.AddDestructorDeleteForClassMembers; set => CppConversionOptions.AddDestructorDeleteForClassMembers = value; }
        public static bool AddDeleteForLocalVariables { get => CppConversionOptions.AddDeleteForLocals; set => CppConversionOptions.AddDeleteForLocals = value; }
        /// <summary>
        /// From here on, the settings are read from PostProcessingOptions rather than
        /// CppConversionOptions.
        /// </summary>
        public static bool AddConstQualifierToMembersThatDonotModifyTheirClass { get => PostProcessingOptions.MakeGetterMethodsConstIfPossible; set => PostProcessingOptions.MakeGetterMethodsConstIfPossible = value; }
        public static bool MarkPropertiesWithDeclspec { get => PostProcessingOptions.md_Convert__declspec_properties; set => PostProcessingOptions.md_Convert__declspec_properties = value; }
        public static bool ConvertAutomaticPropertiesToFields { get => PostProcessingOptions.ConvertAutomaticProperties; set => PostProcessingOptions.ConvertAutomaticProperties = value; }
        public static bool AdjustUsageOfAutomaticPropertiesFromOtherAssemblies { get => PostProcessingOptions.AdjustAssemblyPropertyReferences; set => PostProcessingOptions.AdjustAssemblyPropertyReferences = value; }
    }

    /// <summary>
    /// Code-style settings of CppConversionOptions, under the names the C++ options dialog uses.
    /// </summary>
    public static class CPlusPlus
    {
        /// <summary>
        /// The mode is typed InstanceFieldOption, so it passes through with no cast.
        /// </summary>
        public static InstanceFieldOption FieldInitializationMode { get => CppConversionOptions.FieldInitsInConstructors; set => CppConversionOptions.FieldInitsInConstructors = value; }
        public static bool UseStringLiteralSuffix { get => CppConversionOptions.CreateTrueStringLiterals; set => CppConversionOptions.CreateTrueStringLiterals = value; }
        public static bool KeepPureVirtualParameterNames { get => CppConversionOptions.KeepNamesForPureVirtualParameters; set => CppConversionOptions.KeepNamesForPureVirtualParameters = value; }
        public static bool UseSpacesInNestedTemplateBrackets { get => CppConversionOptions.UseSpacesInNestedGenericLists; set => CppConversionOptions.UseSpacesInNestedGenericLists = value; }
        public static bool AddExceptionHelperClasses { get => CppConversionOptions.AddExceptionHelperClasses; set => CppConversionOptions.AddExceptionHelperClasses = value; }
        public static bool FundamentalTypeParamsToConstReference { get => CppConversionOptions.ConvertFundamentalTypeParamsToConstReferences; set => CppConversionOptions.ConvertFundamentalTypeParamsToConstReferences = value; }
        public static bool StringParamsToConstReference { get => CppConversionOptions.ConvertStringParamsToConstReferences; set => CppConversionOptions.ConvertStringParamsToConstReferences = value; }
        public static bool GenerateMainFunction { get => CppConversionOptions.GenerateMainFunction; set => CppConversionOptions.GenerateMainFunction = value; }
        /// <summary>
        /// The extension string passes through unchanged, so any form a dialog enters is stored.
        /// </summary>
        public static string ModuleFileExtension { get => CppConversionOptions.ModuleExtension; set => CppConversionOptions.ModuleExtension = value; }
    }

    /// <summary>
    /// All three settings are PostProcessingOptions settings.
    /// </summary>
    public static class Conversion
    {
        public static bool UseDesignatedInitializers { get => PostProcessingOptions.UseDesignatedInitializers; set => PostProcessingOptions.UseDesignatedInitializers = value; }
        public static bool DisposeToDestructor { get => PostProcessingOptions.DisposeToDestructor; set => PostProcessingOptions.DisposeToDestructor = value; }
        public static bool AssemblyInfoAttributesToFields { get => PostProcessingOptions.ConvertADefinesToFields; set => PostProcessingOptions.ConvertADefinesToFields = value; }
    }

    /// <summary>
    /// Keyword renaming settings of PreProcessingOptions, used as a tag added before or after a
    /// renamed word.
    /// </summary>
    public static class KeywordRenaming
    {
        public static string Tag { get => PreProcessingOptions.KeywordRenamingToken; set => PreProcessingOptions.KeywordRenamingToken = value; }
        public static bool UseSuffix { get => PreProcessingOptions.KeywordRenamingSuffix; set => PreProcessingOptions.KeywordRenamingSuffix = value; }
        /// <summary>
        /// Whether a tag is accepted is decided only by
        /// PreProcessingOptions.ValidateStringIsKeyword; nothing here adds a check.
        /// </summary>
        public static bool IsValidTag(string tag) => PreProcessingOptions.ValidateStringIsKeyword(tag);
    }

    /// <summary>
    /// The key appears twice in the line below, so both copies must change together.
    /// </summary>
    public static class ProjectConversion
    {
        // The same stored setting as the folder-conversion option of the program's options dialog.
        public static bool CopyNonCodeFiles { get => OptionsStore.GetBool("copy_non_code_files_in_folder_conversion", false); set => OptionsStore.SetBool("copy_non_code_files_in_folder_conversion", value); }
    }

    public static class Events
    {
        /// <summary>
        /// This is the same key as ConverterOptions.ConvertEvents ("convert_events"), default true.
        /// </summary>
        public static bool UseHelperClass { get => ConverterOptions.ConvertEvents; set => ConverterOptions.ConvertEvents = value; }
    }

    public static class AssemblyResolution
    {
        /// <summary>
        /// This forwards to GeneralOptions, so it is off (false) until set.
        /// </summary>
        public static bool BypassDialogs { get => GeneralOptions.BypassAssemblyResolutionDialogs; set => GeneralOptions.BypassAssemblyResolutionDialogs = value; }
    }
}
