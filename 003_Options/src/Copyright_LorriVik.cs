/// <summary>
/// Keeps four folder paths as named settings, registers the text and severity of the messages the
/// converter can attach to its output, and defines small holder types for text and settings.
/// ConversionFolders reads and writes each path through SettingsStore under its own fixed key,
/// passing an empty fallback on reads. ConversionCommentDefinitions.AddDefinitions fills a
/// dictionary supplied by the caller and keyed by CommentType. It builds each message when called,
/// using App.ProductName, App.TargetLanguage and CopyConversion.CopyFromMethodName. PositionedText,
/// NamedTextEntry and StringListSetting cannot be changed once constructed, while TextPair lets
/// each of its two strings be set separately.
/// </summary>
public static class ConversionFolders
{
	/// <summary>
	/// The getter and setter below both use this key. If its text changes, values saved under the
	/// old text are no longer read back through this property.
	/// </summary>
	private const string LastConversionFolderKey = "Last Conversion Folder";
	/// <summary>
	/// Nothing is cached in this class. Every get and every set goes straight to SettingsStore, so
	/// a read returns whatever the store currently holds for the key, including values written
	/// elsewhere under the same key.
	/// </summary>
	public static string LastConversionFolder
	{
		get
		{
			// The empty string is the fallback handed to SettingsStore for a key that has no saved
			// value yet.
			return SettingsStore.GetValue(LastConversionFolderKey, "");
		}
		set
		{
			// Nothing here checks that value is non-null or names an existing folder. It is passed
			// to the store unchanged.
			SettingsStore.SetValue(LastConversionFolderKey, value);
		}
	}
	/// <summary>
	/// This key is separate from the header-folder key below, so the C++ source folder and the
	/// header folder are remembered independently and never overwrite each other.
	/// </summary>
	private const string LastCppFileDirKey = "Last CPP File Dir";
	/// <summary>
	/// Follows the same read-through pattern as LastConversionFolder, with an empty fallback and an
	/// unchecked setter, but uses its own key.
	/// </summary>
	public static string LastCppFileDir
	{
		get
		{
			// The fallback matches the other three properties, so every folder setting reads as
			// empty in the same way when it has never been set.
			return SettingsStore.GetValue(LastCppFileDirKey, "");
		}
		set
		{
			SettingsStore.SetValue(LastCppFileDirKey, value);
		}
	}
	/// <summary>
	/// Each of the four keys in this class must stay distinct. Two properties sharing one key would
	/// silently read and write the same stored value.
	/// </summary>
	private const string LastHeaderFileDirKey = "Last Header File Dir";
	/// <summary>
	/// Both accessors use LastHeaderFileDirKey. If only one of them were changed to another key,
	/// values written by the setter would stop coming back from the getter.
	/// </summary>
	public static string LastHeaderFileDir
	{
		get
		{
			return SettingsStore.GetValue(LastHeaderFileDirKey, "");
		}
		set
		{
			SettingsStore.SetValue(LastHeaderFileDirKey, value);
		}
	}
	/// <summary>
	/// This key stores the folder used for adding include folders. It is kept apart from the C++
	/// source and header folders.
	/// </summary>
	private const string LastAddIncludeFolderKey = "Last Add Include Folder";
	/// <summary>
	/// Like the other properties, this one gives no notification of changes. Any screen showing it
	/// must read it again to see a new value.
	/// </summary>
	public static string LastAddIncludeFolder
	{
		get
		{
			return SettingsStore.GetValue(LastAddIncludeFolderKey, "");
		}
		set
		{
			SettingsStore.SetValue(LastAddIncludeFolderKey, value);
		}
	}
}

/// <summary>
/// Holds no state of its own. Its single method only adds entries to the dictionary the caller
/// passes in.
/// </summary>
internal static class ConversionCommentDefinitions
{
	/// <summary>
	/// Each entry is added with Dictionary.Add, which throws ArgumentException on a key that is
	/// already present. Calling this twice on the same dictionary, or on one that already holds any
	/// of these CommentType keys, therefore fails at the first clash. A null dictionary throws at
	/// the first Add. The message texts are concatenated when the method runs, so they capture
	/// App.ProductName, App.TargetLanguage, CopyConversion.CopyFromMethodName and
	/// App.IncludeIgnoredMacros as they are at that moment. Later changes to those values do not
	/// reach entries already added.
	/// </summary>
	public static void AddDefinitions(System.Collections.Generic.Dictionary<CommentType, CommentInfo> comments)
	{
		// Many entries pass true as a third CommentInfo argument, and others, such as
		// MultipleInheritance, omit it. What that flag controls is decided inside CommentInfo, not
		// here.
		comments.Add(CommentType.TemplatedLambda, new CommentInfo("Templated lambdas are not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.ConstraintsNotConverted, new CommentInfo("Most C++ 'constraints' are not converted by " + App.ProductName + ":", CommentSeverity.ToDo, true));
		comments.Add(CommentType.CPlusTemplateSpecifierWasReplaced, new CommentInfo("The original C++ template specifier was replaced with a " + App.TargetLanguage + " generic specifier, which may not produce the same behavior:", CommentSeverity.Warning,true));
		comments.Add(CommentType.MultipleInheritance, new CommentInfo("Multiple inheritance is not available in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.PointerArithmeticDetectedOnVariable, new CommentInfo("Pointer arithmetic is detected on this variable, so pointers on this variable are left unchanged:", CommentSeverity.ToDo));
		// The quoted '...' is literal text in the string. Nothing in this method inserts a
		// parameter name there.
		comments.Add(CommentType.PointerArithmeticDetectedOnParameter, new CommentInfo("Pointer arithmetic is detected on the parameter '...', so pointers on this parameter are left unchanged:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToStdFormatType, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to this std::format presentation type:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToStdFormatSignOption, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to the std::format sign option:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToStdFormatAlternateForm, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to std::format 'alternate form':", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToStdFormatFillChar, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to the std::format fill character specified:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToStdFormatCenterAlignment, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to std::format center alignment:", CommentSeverity.ToDo));
		comments.Add(CommentType.UsingEnum, new CommentInfo("The 'using enum' feature is not converted by " + App.ProductName + ":", CommentSeverity.ToDo));
		// Both constexpr entries are Warnings with true, and their text says a keyword was removed
		// rather than left unconverted.
		comments.Add(CommentType.ConstexprLambda, new CommentInfo("The 'constexpr' keyword was removed from the following lambda:", CommentSeverity.Warning, true));
		comments.Add(CommentType.ConstexprVirtual, new CommentInfo("The 'constexpr' keyword was removed from the following method:", CommentSeverity.Warning, true));
		comments.Add(CommentType.PointerArithmeticOnArray, new CommentInfo("Pointer arithmetic on arrays is not converted:", CommentSeverity.ToDo));
		// This entry and the class entry after it are Notes: the text reports a name that the
		// converter supplied, not work left to the user.
		comments.Add(CommentType.EnumsMustBeNamed, new CommentInfo("Enums must be named in " + App.TargetLanguage + ", so the following enum has been named by the converter:", CommentSeverity.Note));
		comments.Add(CommentType.ClassesMustBeNamed, new CommentInfo("Classes must be named in " + App.TargetLanguage + ", so the following class has been named by the converter:", CommentSeverity.Note));
		comments.Add(CommentType.ConstEvalMethod, new CommentInfo("There is no equivalent to 'consteval' methods in " + App.TargetLanguage + ":", CommentSeverity.Note,true));
		comments.Add(CommentType.ConstInitField, new CommentInfo("There is no equivalent to 'constinit' fields in " + App.TargetLanguage + ":", CommentSeverity.Note,true));
		comments.Add(CommentType.ConceptsNotConverted, new CommentInfo("C++ 'concepts' are not converted by " + App.ProductName + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.SpaceshipOperator, new CommentInfo("The three-way comparison operator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.CPlus20Coroutines, new CommentInfo("C++20 coroutines are not converted by " + App.ProductName + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.AutoFunctionTypeNotDetermined, new CommentInfo("The return type of the following function could not be determined:", CommentSeverity.ToDo));
		// This entry and the next two form a set. The first flags a possible copy constructor
		// call, the second a possible copy assignment, and the third marks a method produced from
		// a copy assignment operator.
		comments.Add(CommentType.CopyConstructor, new CommentInfo("The following line was determined to contain a copy constructor call - this should be verified and a copy constructor should be created:", CommentSeverity.ToDo, true));
		// CopyConversion.CopyFromMethodName is embedded here and in the next entry, so both
		// messages name the same method. Changing that name changes both texts together.
		comments.Add(CommentType.CopyAssignment, new CommentInfo("The following line was determined to be a copy assignment (rather than a reference assignment) - this should be verified and a '" + CopyConversion.CopyFromMethodName + "' method should be created:", CommentSeverity.ToDo, true));
		comments.Add(CommentType.CopyFromMethodConvertedFromCopyAssignmentOperator, new CommentInfo("This '" + CopyConversion.CopyFromMethodName + "' method was converted from the original copy assignment operator:", CommentSeverity.Note, true));
		comments.Add(CommentType.RValueReference, new CommentInfo("'rvalue references' have no equivalent in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.IfConstexpr, new CommentInfo("The 'if constexpr' syntax has no equivalent in " + App.TargetLanguage + ":", CommentSeverity.ToDo, true));
		comments.Add(CommentType.IfConsteval, new CommentInfo("The 'if consteval' syntax has no equivalent in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.FunctionTryBlock, new CommentInfo("Function try blocks have no equivalent in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.MemberNamedSameAsNestedType, new CommentInfo("This member was renamed since " + App.TargetLanguage + " does not allow members with the same name as nested types of the enclosing type:", CommentSeverity.Note));
		comments.Add(CommentType.ClassCannotInheritFromTypeParameter, new CommentInfo("Classes cannot inherit from generic type parameters in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.CinBoolAlpha, new CommentInfo("The cin 'boolalpha' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CinNoBoolAlpha, new CommentInfo("The cin 'noboolalpha' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CinHex, new CommentInfo("The cin 'hex' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CinOct, new CommentInfo("The cin 'oct' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		// This text also contains a literal '...' placeholder. It is paired with the next entry,
		// which states the general rule about replacing macros within a conditional's scope.
		comments.Add(CommentType.DefineMacroDefinedInPreprocessorConditionalAndCannotBeReplaced, new CommentInfo("The #define macro '...' was defined in multiple preprocessor conditionals and cannot be replaced in-line:", CommentSeverity.ToDo));
		comments.Add(CommentType.DefineMacroDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope, new CommentInfo("#define macros defined in multiple preprocessor conditionals can only be replaced within the scope of the preprocessor conditional:", CommentSeverity.ToDo));
		// Here the third argument comes from App.IncludeIgnoredMacros rather than a literal, so
		// this entry's flag follows that setting at the time AddDefinitions runs.
		comments.Add(CommentType.DefineMacroIgnored, new CommentInfo("The following #define macro was ignored, as specified on the Miscellaneous Options dialog:", CommentSeverity.ToDo,App.IncludeIgnoredMacros));
		// These two typedef entries mirror the two #define macro entries above, using the same
		// wording for typedefs.
		comments.Add(CommentType.TypedefDefinedInMultiplePreprocessorConditionalsAndCannotBeReplaced, new CommentInfo("The typedef '...' was defined in multiple preprocessor conditionals and cannot be replaced in-line:", CommentSeverity.ToDo));
		comments.Add(CommentType.TypedefsDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope, new CommentInfo("Typedefs defined in multiple preprocessor conditionals can only be replaced within the scope of the preprocessor conditional:", CommentSeverity.ToDo));
		comments.Add(CommentType.ConditionalTypeDef, new CommentInfo("Conditional typedefs are not handled by " + App.ProductName + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.MethodReturningPointerToValueType, new CommentInfo(App.TargetLanguage + " has no equivalent to methods returning pointers to value types:", CommentSeverity.Warning,true));
		comments.Add(CommentType.ConstructorHasCallsToMultipleBaseClassConstructors, new CommentInfo("The original C++ constructor header had calls to multiple base class constructors:", CommentSeverity.ToDo,true));
		comments.Add(CommentType.FriendClass, new CommentInfo(App.TargetLanguage + " has no concept of a 'friend' class:", CommentSeverity.ToDo));
		comments.Add(CommentType.AccessDeclarations, new CommentInfo("Access declarations are not available in " + App.TargetLanguage + ":", CommentSeverity.Note));
		comments.Add(CommentType.ExternVariableDeclarations, new CommentInfo("'extern' variable declarations are not required in " + App.TargetLanguage + ":", CommentSeverity.Note));
		comments.Add(CommentType.MethodFormatNotRecognized, new CommentInfo("The following method format was not recognized, possibly due to an unrecognized macro:", CommentSeverity.ToDo));
		comments.Add(CommentType.StatementNotRecognized, new CommentInfo("The following statement was not recognized, possibly due to an unrecognized macro:", CommentSeverity.ToDo));
		comments.Add(CommentType.DataMemberPointer, new CommentInfo("Data member pointers are not available in " + App.TargetLanguage + ":", CommentSeverity.Note));
		comments.Add(CommentType.ExceptBlocks, new CommentInfo("Except blocks are not supported in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.UnionsNotSupported, new CommentInfo("Unions are not supported in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.LambdasCapturingParameterPacksCannotBeConverted, new CommentInfo("Lambdas which capture parameter packs cannot be converted to " + App.TargetLanguage + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.OnlyLambdasHavingAllLocalsPassedByReferenceCanBeConverted, new CommentInfo("Only lambdas having all locals passed by reference can be converted to " + App.TargetLanguage + ":", CommentSeverity.ToDo, true));
		comments.Add(CommentType.ClassicTypeId, new CommentInfo("There is no " + App.TargetLanguage + " equivalent to the C++ 'typeid' operator:", CommentSeverity.ToDo));
		comments.Add(CommentType.MethodImplementationNotFound, new CommentInfo("The implementation of the following method could not be found:", CommentSeverity.ToDo));
		// This is a Note with true. It reports a replacement that was made, not a failure.
		comments.Add(CommentType.MacroReplacedInLine, new CommentInfo("The following #define macro was replaced in-line:", CommentSeverity.Note,true));
		comments.Add(CommentType.CPlus11AttributesIgnored, new CommentInfo("C++ attributes are not converted to " + App.TargetLanguage + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.NoEscapingQuestionMark, new CommentInfo("There is no equivalent to escaping the '?' character in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.StaticAssert, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to 'static_assert':", CommentSeverity.ToDo));
		comments.Add(CommentType.InlineNamespaces, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to 'inline' namespaces:", CommentSeverity.ToDo,true));
		comments.Add(CommentType.AlignAs, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to 'alignas':", CommentSeverity.ToDo,true));
		comments.Add(CommentType.AlignOf, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to 'alignof':", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToTheFollowingMacro, new CommentInfo("There is no direct equivalent in " + App.TargetLanguage + " to the following C++ macro:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoNeedToImportTemplateClasses, new CommentInfo("There is no need to import template classes in " + App.TargetLanguage + ":", CommentSeverity.Note));
		comments.Add(CommentType.NoNeedToExportTemplateClasses, new CommentInfo("There is no need to export template classes in " + App.TargetLanguage + ":", CommentSeverity.Note));
		comments.Add(CommentType.MostDeclSpecModifiersCannotBeConverted, new CommentInfo("Most '__declspec' modifiers cannot be converted to " + App.TargetLanguage + ":", CommentSeverity.Warning,true));
		comments.Add(CommentType.OpExplicitMustBeConvertedManually, new CommentInfo("Occurrences of 'op_Explicit' must be converted manually:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToCPlus11TemplatesAliases, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to C++11 template aliases:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToUsingDeclarationsWhichOperateOnBaseClassMembers, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to C++ 'using' declarations which operate on base class members:", CommentSeverity.ToDo));
		// This is a Warning with true, because its text reports that a sizeof ratio was replaced
		// by a reference to the array length.
		comments.Add(CommentType.SizeOfRatioWasReplaced, new CommentInfo("This 'sizeof' ratio was replaced with a direct reference to the array length:", CommentSeverity.Warning,true));
		comments.Add(CommentType.NoEquivalentToDecltype, new CommentInfo("There is no " + App.TargetLanguage + " equivalent to 'decltype':", CommentSeverity.ToDo));
		comments.Add(CommentType.OriginalTypeDeclarationContainedUnconvertedModifiers, new CommentInfo("The original type declaration contained unconverted modifiers:", CommentSeverity.Warning,true));
		comments.Add(CommentType.CPlusTemplateSpecializationIsRemoved, new CommentInfo("C++ template specialization was removed by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CPlusNestedTemplates, new CommentInfo("C++ nested templates cannot be converted to " + App.TargetLanguage + ":", CommentSeverity.ToDo, true));
		comments.Add(CommentType.CPlusTemplateSpecifierCannotBeConverted, new CommentInfo("The following C++ template specifier cannot be converted to " + App.TargetLanguage + ":", CommentSeverity.ToDo, true));
		comments.Add(CommentType.CPlusTemplateSpecifiersContainingDefaultsCannotBeConverted, new CommentInfo("C++ template specifiers containing defaults cannot be converted to " + App.TargetLanguage + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.TemplateOnVariable, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to templates on variables:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToVariadicTemplates, new CommentInfo("There is no equivalent in " + App.TargetLanguage + " to C++11 variadic templates:", CommentSeverity.ToDo, true));
		comments.Add(CommentType.NoEquivalentToReinterpretCast, new CommentInfo("There is no equivalent to 'reinterpret_cast' in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToConstCast, new CommentInfo("There is no equivalent to 'const_cast' in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		// This entry passes true as a Warning, while the #include entry that follows is a Warning
		// without the third argument.
		comments.Add(CommentType.MethodDeclarationNotFound, new CommentInfo("The original C++ declaration of the following method implementation was not found:", CommentSeverity.Warning,true));
		comments.Add(CommentType.FollowingIncludeDirectiveIgnored, new CommentInfo("The following #include directive was ignored:", CommentSeverity.Warning));
		comments.Add(CommentType.CantSetMaximumStringWidthInFormatSpecifier, new CommentInfo(App.TargetLanguage + " does not allow setting maximum string width in format specifiers:", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CallsToSetfUsingTwoArgs, new CommentInfo("Calls to 'setf' using two arguments are not converted by " + App.ProductName + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.CoutFillFunction, new CommentInfo("The 'cout.fill' function is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutInternal, new CommentInfo("The cout 'internal' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutShowBase, new CommentInfo("The cout 'showbase' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutShowPoint, new CommentInfo("The cout 'showpoint' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutShowPos, new CommentInfo("The cout 'showpos' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutUnitBuf, new CommentInfo("The cout 'unitbuf' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutUppercase, new CommentInfo("The cout 'uppercase' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutFlush, new CommentInfo("The cout 'flush' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutNoShowBase, new CommentInfo("The cout 'noshowbase' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutNoShowPoint, new CommentInfo("The cout 'noshowpoint' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutNoShowPos, new CommentInfo("The cout 'noshowpos' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutNoUnitBuf, new CommentInfo("The cout 'nounitbuf' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutNoUppercase, new CommentInfo("The cout 'nouppercase' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutSetBase, new CommentInfo("The cout 'setbase' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		comments.Add(CommentType.CoutSetFill, new CommentInfo("The cout 'setfill' manipulator is not converted by " + App.ProductName + ":", CommentSeverity.ToDo,true));
		// The literal '...' in this text is not filled in by this method.
		comments.Add(CommentType.MemoryMgtFunction, new CommentInfo("The memory management function '...' has no equivalent in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToSTLQueueBackMethod, new CommentInfo("There is no direct equivalent to the STL queue 'back' method in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToSTLListEraseMethod, new CommentInfo("There is no direct equivalent to the STL list 'erase' method in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToSTLListInsertMethod, new CommentInfo("There is no direct equivalent to the STL list 'insert' method in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToSTLVectorEraseMethod, new CommentInfo("There is no direct equivalent to the STL vector 'erase' method in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToSTLVectorInsertMethod, new CommentInfo("There is no direct equivalent to the STL vector 'insert' method in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		// These three standard string entries apply only when erase, insert or replace is used as
		// an rvalue, as their texts state.
		comments.Add(CommentType.NoEquivalentToStandardStringEraseIfUsedAsRValue, new CommentInfo("There is no equivalent to the standard string 'erase' method in " + App.TargetLanguage + " if it's used as an rvalue:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToStandardStringInsertIfUsedAsRValue, new CommentInfo("There is no equivalent to the standard string 'insert' method in " + App.TargetLanguage + " if it's used as an rvalue:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToStandardStringReplaceIfUsedAsRValue, new CommentInfo("There is no equivalent to the standard string 'replace' method in " + App.TargetLanguage + " if it's used as an rvalue:", CommentSeverity.ToDo));
		comments.Add(CommentType.IteratorContext, new CommentInfo("Iterators are only converted within the context of 'while' and 'for' loops:", CommentSeverity.ToDo));
		comments.Add(CommentType.HWDArgumentInMessageBoxCallIgnored, new CommentInfo("The HWND argument in the MessageBox call is ignored:", CommentSeverity.ToDo,true));
		comments.Add(CommentType.NoEquivalentToNoExcept, new CommentInfo(App.TargetLanguage + " has no equivalent to 'noexcept':", CommentSeverity.ToDo,true));
		comments.Add(CommentType.NoEquivalentToEqualsDelete, new CommentInfo(App.TargetLanguage + " has no equivalent to ' = delete':", CommentSeverity.ToDo));
		comments.Add(CommentType.NoEquivalentToEqualsDefault, new CommentInfo(App.TargetLanguage + " has no equivalent to ' = default':", CommentSeverity.ToDo));
		// The ten calling-convention and modifier entries from here through CDeclNotAvailable are
		// all Notes with true.
		comments.Add(CommentType.CallbackNotAvailable, new CommentInfo("CALLBACK is not available in " + App.TargetLanguage + ":", CommentSeverity.Note,true));
		comments.Add(CommentType.WINAPINotAvailable, new CommentInfo("WINAPI is not available in " + App.TargetLanguage + ":", CommentSeverity.Note,true));
		comments.Add(CommentType.APIENTRYNotAvailable, new CommentInfo("APIENTRY is not available in " + App.TargetLanguage + ":", CommentSeverity.Note,true));
		comments.Add(CommentType.EXPORTNotAvailable, new CommentInfo("EXPORT is not available in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		comments.Add(CommentType.EXAPINotAvailable, new CommentInfo("EXAPI is not available in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		comments.Add(CommentType.FastcallNotAvailable, new CommentInfo("_fastcall is not available in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		comments.Add(CommentType.SaveregsNotAvailable, new CommentInfo("_saveregs is not used in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		comments.Add(CommentType.StdcallNotAvailable, new CommentInfo("__stdcall is not available in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		comments.Add(CommentType.CheckReturnNotAvailable, new CommentInfo("__checkReturn is not available in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		comments.Add(CommentType.CDeclNotAvailable, new CommentInfo("__cdecl is not available in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		comments.Add(CommentType.InterruptModifer, new CommentInfo("The 'interrupt' modifier is not used in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.FarModifier, new CommentInfo("The 'far' modifier is not used in " + App.TargetLanguage + ":", CommentSeverity.ToDo));
		comments.Add(CommentType.SegmentRegisterKeywordsNotSupported, new CommentInfo("Segment register keywords are not supported in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		// The auto, huge and register variable entries are Notes with true.
		comments.Add(CommentType.AutoVariables, new CommentInfo("'auto' variable declarations are not supported in " + App.TargetLanguage + ":", CommentSeverity.Note, true));
		comments.Add(CommentType.HugeVariables, new CommentInfo("'huge' variable declarations are not supported in " + App.TargetLanguage + ":", CommentSeverity.Note,true));
		comments.Add(CommentType.RegisterVariables, new CommentInfo("'register' variable declarations are not supported in " + App.TargetLanguage + ":", CommentSeverity.Note,true));
		comments.Add(CommentType.NoEquivalentToReferencesToValueTypes, new CommentInfo(App.TargetLanguage + " does not have an equivalent to references to value types:", CommentSeverity.ToDo,true));
		comments.Add(CommentType.NoEquivalentToPointersToValueTypes, new CommentInfo(App.TargetLanguage + " does not have an equivalent to pointers to value types:", CommentSeverity.ToDo,true));
		comments.Add(CommentType.NoEquivalentToReferencesToVariables, new CommentInfo(App.TargetLanguage + " does not have an equivalent to references to variables:", CommentSeverity.ToDo,true));
		comments.Add(CommentType.NoEquivalentToCPlus11SuffixReturnTypeSyntax, new CommentInfo("There is no " + App.TargetLanguage + " equivalent to C++11 suffix return type syntax:", CommentSeverity.ToDo, true));
		comments.Add(CommentType.TargetLanguageHasNoConceptOfFriendFunction, new CommentInfo(App.TargetLanguage + " has no concept of a 'friend' function:", CommentSeverity.ToDo, true));
		comments.Add(CommentType.ConstructorDeclaredOutsideOfClass, new CommentInfo("The following constructor is declared outside of its associated class:", CommentSeverity.Warning));
		comments.Add(CommentType.NoNeedOfForwardClassDeclarations, new CommentInfo(App.TargetLanguage + " has no need of forward class declarations:", CommentSeverity.Note));
		comments.Add(CommentType.ImplementationOfTypeNotFound, new CommentInfo("The implementation of the following type could not be found:", CommentSeverity.ToDo));
		comments.Add(CommentType.TargetLanguageDoesNotAllowEmbeddedAssemblyInstructions, new CommentInfo(App.TargetLanguage + " does not allow embedded assembly instructions:", CommentSeverity.ToDo));
		// Unlike most entries, this text starts with App.ProductName rather than
		// App.TargetLanguage.
		comments.Add(CommentType.NoEquivalentToDefiningStructInParameterList, new CommentInfo(App.ProductName + " does not convert the long-outdated C practice of defining a struct in a parameter list:", CommentSeverity.ToDo));
		comments.Add(CommentType.NoConceptOfPrivateInheritance, new CommentInfo(App.TargetLanguage + " has no concept of 'private' inheritance:", CommentSeverity.ToDo, true));
		comments.Add(CommentType.NoConceptOfProtectedInheritance, new CommentInfo(App.TargetLanguage + " has no concept of 'protected' inheritance:", CommentSeverity.ToDo, true));
		comments.Add(CommentType.TargetLanguageDoesNotAllowBitFields, new CommentInfo(App.TargetLanguage + " does not allow bit fields:", CommentSeverity.ToDo));
		// The three method-qualifier entries that end the method, for const volatile, const and
		// volatile, are all Warnings with true.
		comments.Add(CommentType.ConstVolatileMethodsNotAvailable, new CommentInfo("'const volatile' methods are not available in " + App.TargetLanguage + ":", CommentSeverity.Warning,true));
		comments.Add(CommentType.ConstMethodsNotAvailable, new CommentInfo("'const' methods are not available in " + App.TargetLanguage + ":", CommentSeverity.Warning,true));
		comments.Add(CommentType.VolatileMethodsNotAvailable, new CommentInfo("'volatile' methods are not available in " + App.TargetLanguage + ":", CommentSeverity.Warning,true));
	}
}

/// <summary>
/// Pairs an int with a string. Both are readonly fields, so they are fixed once the constructor has
/// run. Neither the range of position nor a null text is checked.
/// </summary>
internal class PositionedText
{
	public readonly int Position;
	public readonly string Text;

	public PositionedText(int position, string text)
	{
		Position = position;
		Text = text;
	}
}

/// <summary>
/// Holds a name, a text and a number, all readonly and set only in the constructor. No argument is
/// validated, so null strings and any int value are accepted.
/// </summary>
internal class NamedTextEntry
{
	public readonly string Name;
	public readonly string Text;
	public readonly int Number;

	public NamedTextEntry(string name, string text, int number)
	{
		Name = name;
		Text = text;
		Number = number;
	}
}


/// <summary>
/// Unlike the other holders, this type can change after construction, but only through SetFirst and
/// SetSecond because the property setters are private. Both strings are null until they are set.
/// </summary>
internal class TextPair
{
	public string First { get; private set; }
	public string Second { get; private set; }

	/// <summary>
	/// Replaces First each time it is called. Second is left untouched.
	/// </summary>
	public void SetFirst(string value)
	{
		First = value;
	}

	public void SetSecond(string value)
	{
		Second = value;
	}
}

/// <summary>
/// The readonly modifier only stops Items from being pointed at another array. The constructor
/// stores the caller's array itself, so whoever else holds that array can still change its
/// elements.
/// </summary>
internal class StringListSetting
{
	public readonly string[] Items;
	public readonly bool IsEnabled;

	public StringListSetting(string[] items, bool isEnabled)
	{
		Items = items;
		IsEnabled = isEnabled;
	}
}
