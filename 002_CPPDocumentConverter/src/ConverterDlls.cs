/*
 * Fills a caller-supplied dictionary with a ConversionDescription for each listed
 * ConversionProblem: a message ending in a colon, a Severity of Task, Warning or Note, and a
 * Boolean flag. The single method makes one Add call per problem, so the texts are fixed at the
 * moment of that call. Messages name App.TargetLanguage where the target language lacks a feature,
 * and App.ProductName where the tool itself does not convert one. The class keeps no state; the
 * caller owns the dictionary and decides when to load it.
 */
using System.Collections.Generic;

/// <summary>
/// Stateless holder of the lookup table; nothing is cached, so every call rebuilds the descriptions
/// from the current App values.
/// </summary>
internal static class ConverterDlls
{
	/// <summary>
	/// Expects a non-null dictionary that holds none of these keys yet. Dictionary.Add throws
	/// ArgumentException on a duplicate key, so calling this twice on the same dictionary fails at
	/// the first entry, and a clash partway through leaves the entries already added in place. A
	/// null dictionary fails with NullReferenceException on the first Add.
	/// </summary>
	public static void LoadConversionDescriptions(Dictionary<ConversionProblem, ConversionDescription> descriptions)
	{
		// Entries follow one shape: the problem key, the message, a Severity, then a literal
		// Boolean. The interpolated strings are built here, so if App.TargetLanguage changes after
		// loading, the stored text keeps the old value until the table is rebuilt into a fresh
		// dictionary.
		descriptions.Add(ConversionProblem.ExplicitObjectParameter, new ConversionDescription($"C++23 explicit object parameters are not available in {App.TargetLanguage}:", Severity.Task, true));
// Messages saying something is not converted by App.ProductName describe a limit of the tool, as
// here, while messages built on App.TargetLanguage describe a feature the target language lacks;
// pick the matching property when adding a new entry.
descriptions.Add(ConversionProblem.TemplatedLambda, new ConversionDescription($"Templated lambdas are not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.ConstraintsNotConverted, new ConversionDescription($"Most C++ 'constraints' are not converted by {App.ProductName}:", Severity.Task, true));
// This entry is a Warning rather than a Task; its text says the C++ template specifier was
// replaced and the result may not behave the same.
descriptions.Add(ConversionProblem.CPlusTemplateSpecifierWasReplaced, new ConversionDescription($"The original C++ template specifier was replaced with a {App.TargetLanguage} generic specifier, which may not produce the same behavior:", Severity.Warning, true));
// Multiple inheritance is a Task with the flag false, while the private and protected inheritance
// entries further down use true.
descriptions.Add(ConversionProblem.MultipleInheritance, new ConversionDescription($"Multiple inheritance is not available in {App.TargetLanguage}:", Severity.Task, false));
// The variable and parameter cases use separate keys with near-identical text, so the key chosen
// decides which wording is reported.
descriptions.Add(ConversionProblem.PointerArithmeticDetectedOnVariable, new ConversionDescription("Pointer arithmetic is detected on this variable, so pointers on this variable are left unchanged:", Severity.Task, false));
// The '...' here is literal text in the message; nothing is interpolated into it in this method,
// unlike the App values elsewhere.
descriptions.Add(ConversionProblem.PointerArithmeticDetectedOnParameter, new ConversionDescription("Pointer arithmetic is detected on the parameter '...', so pointers on this parameter are left unchanged:", Severity.Task, false));
// Each unsupported std::format feature (presentation type, sign, alternate form, fill character,
// center alignment) has its own key and message, all with Task severity and the flag false.
descriptions.Add(ConversionProblem.NoEquivalentToStdFormatType, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to this std::format presentation type:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToStdFormatSignOption, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to the std::format sign option:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToStdFormatAlternateForm, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to std::format 'alternate form':", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToStdFormatFillChar, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to the std::format fill character specified:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToStdFormatCenterAlignment, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to std::format center alignment:", Severity.Task, false));
descriptions.Add(ConversionProblem.UsingEnum, new ConversionDescription($"The 'using enum' feature is not converted by {App.ProductName}:", Severity.Task, false));
// The two 'constexpr' entries are Warnings with the flag true; their text reports the keyword was
// removed from a lambda or from a method.
descriptions.Add(ConversionProblem.ConstexprLambda, new ConversionDescription("The 'constexpr' keyword was removed from the following lambda:", Severity.Warning, true));
descriptions.Add(ConversionProblem.ConstexprVirtual, new ConversionDescription("The 'constexpr' keyword was removed from the following method:", Severity.Warning, true));
descriptions.Add(ConversionProblem.PointerArithmeticOnArray, new ConversionDescription("Pointer arithmetic on arrays is not converted:", Severity.Task, false));
// Enum and class naming entries are Notes: the text reports a name the converter supplied because
// the target language requires one.
descriptions.Add(ConversionProblem.EnumsMustBeNamed, new ConversionDescription($"Enums must be named in {App.TargetLanguage}, so the following enum has been named by the converter:", Severity.Note, false));
descriptions.Add(ConversionProblem.ClassesMustBeNamed, new ConversionDescription($"Classes must be named in {App.TargetLanguage}, so the following class has been named by the converter:", Severity.Note, false));
// 'consteval' and 'constinit' are Notes with the flag true, while most other 'no equivalent'
// messages here use Task.
descriptions.Add(ConversionProblem.ConstEvalMethod, new ConversionDescription($"There is no equivalent to 'consteval' methods in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.ConstInitField, new ConversionDescription($"There is no equivalent to 'constinit' fields in {App.TargetLanguage}:", Severity.Note, true));
// Concepts, the three-way comparison operator and coroutines are Tasks with the flag false, unlike
// the 'constraints' entry above, which uses true.
descriptions.Add(ConversionProblem.ConceptsNotConverted, new ConversionDescription($"C++ 'concepts' are not converted by {App.ProductName}:", Severity.Task, false));
descriptions.Add(ConversionProblem.SpaceshipOperator, new ConversionDescription($"The three-way comparison operator is not converted by {App.ProductName}:", Severity.Task, false));
descriptions.Add(ConversionProblem.CPlus20Coroutines, new ConversionDescription($"C++20 coroutines are not converted by {App.ProductName}:", Severity.Task, false));
descriptions.Add(ConversionProblem.AutoFunctionTypeNotDetermined, new ConversionDescription("The return type of the following function could not be determined:", Severity.Task, false));
// The copy entries are Tasks with the flag true; this text asks the reader to verify the call and
// create a copy constructor.
descriptions.Add(ConversionProblem.CopyConstructor, new ConversionDescription($"The following line was determined to contain a copy constructor call - this should be verified and a copy constructor should be created:", Severity.Task, true));
// Both this message and the next embed VBDefaultConstructorNames.CopyFromMethod, so the method
// name they print matches whatever that name holds; changing it there changes both texts on the
// next load.
descriptions.Add(ConversionProblem.CopyAssignment, new ConversionDescription($"The following line was determined to be a copy assignment (rather than a reference assignment) - this should be verified and a '{VBDefaultConstructorNames.CopyFromMethod}' method should be created:", Severity.Task, true));
// A Note, not a Task: it reports a method that was produced from the copy assignment operator.
descriptions.Add(ConversionProblem.CopyFromMethodConvertedFromCopyAssignmentOperator, new ConversionDescription($"This '{VBDefaultConstructorNames.CopyFromMethod}' method was converted from the original copy assignment operator:", Severity.Note, true));
descriptions.Add(ConversionProblem.RValueReference, new ConversionDescription($"'rvalue references' have no equivalent in {App.TargetLanguage}:", Severity.Task, false));
// 'if constexpr' and 'if consteval' differ only in the flag, true for the first and false for the
// second.
descriptions.Add(ConversionProblem.IfConstexpr, new ConversionDescription($"The 'if constexpr' syntax has no equivalent in {App.TargetLanguage}:", Severity.Task, true));
descriptions.Add(ConversionProblem.IfConsteval, new ConversionDescription($"The 'if consteval' syntax has no equivalent in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.FunctionTryBlock, new ConversionDescription($"Function try blocks have no equivalent in {App.TargetLanguage}:", Severity.Task, false));
// A Note about a member the converter renamed because it clashed with a nested type of the same
// name in the enclosing type.
descriptions.Add(ConversionProblem.MemberNamedSameAsNestedType, new ConversionDescription($"This member was renamed since {App.TargetLanguage} does not allow members with the same name as nested types of the enclosing type:", Severity.Note, false));
descriptions.Add(ConversionProblem.ClassCannotInheritFromTypeParameter, new ConversionDescription($"Classes cannot inherit from generic type parameters in {App.TargetLanguage}:", Severity.Task, false));
// The four cin manipulator entries share one sentence pattern and all use Task with the flag true.
descriptions.Add(ConversionProblem.CinBoolAlpha, new ConversionDescription($"The cin 'boolalpha' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CinNoBoolAlpha, new ConversionDescription($"The cin 'noboolalpha' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CinHex, new ConversionDescription($"The cin 'hex' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CinOct, new ConversionDescription($"The cin 'oct' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
// The #define and typedef entries come in pairs: one for an item defined in several preprocessor
// conditionals that cannot be replaced in-line, and one saying replacement only works inside the
// conditional's scope. All four are Task with the flag false.
descriptions.Add(ConversionProblem.DefineMacroDefinedInPreprocessorConditionalAndCannotBeReplaced, new ConversionDescription("The #define macro '...' was defined in multiple preprocessor conditionals and cannot be replaced in-line:", Severity.Task, false));
descriptions.Add(ConversionProblem.DefineMacroDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope, new ConversionDescription("#define macros defined in multiple preprocessor conditionals can only be replaced within the scope of the preprocessor conditional:", Severity.Task, false));
// This is the one entry whose flag is not a literal: it copies App.IgnoreNonDeterminableMacros as
// it stands when this method runs, so changing that option later does not alter a description
// already stored.
descriptions.Add(ConversionProblem.DefineMacroIgnored, new ConversionDescription("The following #define macro was ignored, as specified on the Miscellaneous Options dialog:", Severity.Task, App.IgnoreNonDeterminableMacros));
descriptions.Add(ConversionProblem.TypedefDefinedInMultiplePreprocessorConditionalsAndCannotBeReplaced, new ConversionDescription("The typedef '...' was defined in multiple preprocessor conditionals and cannot be replaced in-line:", Severity.Task, false));
descriptions.Add(ConversionProblem.TypedefsDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope, new ConversionDescription("Typedefs defined in multiple preprocessor conditionals can only be replaced within the scope of the preprocessor conditional:", Severity.Task, false));
// Separate from the pair above: this covers conditional typedefs in general, with text saying
// App.ProductName does not handle them.
descriptions.Add(ConversionProblem.ConditionalTypeDef, new ConversionDescription($"Conditional typedefs are not handled by {App.ProductName}:", Severity.Task, false));
// A Warning rather than a Task, with the flag true.
descriptions.Add(ConversionProblem.MethodReturningPointerToValueType, new ConversionDescription($"{App.TargetLanguage} has no equivalent to methods returning pointers to value types:", Severity.Warning, true));
descriptions.Add(ConversionProblem.ConstructorHasCallsToMultipleBaseClassConstructors, new ConversionDescription("The original C++ constructor header had calls to multiple base class constructors:", Severity.Task, true));
descriptions.Add(ConversionProblem.NoEquivalentToFriendClass, new ConversionDescription($"{App.TargetLanguage} has no concept of a 'friend' class:", Severity.Task, false));
descriptions.Add(ConversionProblem.AccessDeclarations, new ConversionDescription($"Access declarations are not available in {App.TargetLanguage}:", Severity.Note, false));
descriptions.Add(ConversionProblem.ExternVariableDeclarations, new ConversionDescription($"'extern' variable declarations are not required in {App.TargetLanguage}:", Severity.Note, false));
// The two 'not recognized' entries name an unrecognized macro as a possible cause; both are Task
// with the flag false.
descriptions.Add(ConversionProblem.MethodFormatNotRecognized, new ConversionDescription("The following method format was not recognized, possibly due to an unrecognized macro:", Severity.Task, false));
descriptions.Add(ConversionProblem.StatementNotRecognized, new ConversionDescription("The following statement was not recognized, possibly due to an unrecognized macro:", Severity.Task, false));
// Data member pointers are a Note, while except blocks and unions below are Tasks; all three use
// the flag false.
descriptions.Add(ConversionProblem.DataMemberPointer, new ConversionDescription($"Data member pointers are not available in {App.TargetLanguage}:", Severity.Note, false));
descriptions.Add(ConversionProblem.ExceptBlocks, new ConversionDescription($"Except blocks are not supported in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.UnionsNotSupported, new ConversionDescription($"Unions are not supported in {App.TargetLanguage}:", Severity.Task, false));
// The two lambda-capture entries are Tasks with the flag true; the second states the rule that
// only lambdas taking all locals by reference are converted.
descriptions.Add(ConversionProblem.LambdasCapturingParameterPacksCannotBeConverted, new ConversionDescription($"Lambdas which capture parameter packs cannot be converted to {App.TargetLanguage}:", Severity.Task, true));
descriptions.Add(ConversionProblem.OnlyLambdasHavingAllLocalsPassedByReferenceCanBeConverted, new ConversionDescription($"Only lambdas having all locals passed by reference can be converted to {App.TargetLanguage}:", Severity.Task, true));
descriptions.Add(ConversionProblem.ClassicTypeId, new ConversionDescription($"There is no {App.TargetLanguage} equivalent to the C++ 'typeid' operator:", Severity.Task, false));
descriptions.Add(ConversionProblem.MethodImplementationNotFound, new ConversionDescription("The implementation of the following method could not be found:", Severity.Task, false));
// A Note with the flag true recording that a macro was expanded in place, the counterpart of the
// Task entries above for macros that could not be replaced.
descriptions.Add(ConversionProblem.MacroReplacedInLine, new ConversionDescription("The following #define macro was replaced in-line:", Severity.Note, true));
descriptions.Add(ConversionProblem.CPlusAttributesIgnored, new ConversionDescription($"C++ attributes are not converted to {App.TargetLanguage}:", Severity.Task, true));
// The entries from the '?' escape through 'alignof' are Tasks; 'inline' namespaces and 'alignas'
// set the flag true, the others false.
descriptions.Add(ConversionProblem.NoEscapingQuestionMark, new ConversionDescription($"There is no equivalent to escaping the '?' character in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.StaticAssert, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to 'static_assert':", Severity.Task, false));
descriptions.Add(ConversionProblem.InlineNamespaces, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to 'inline' namespaces:", Severity.Task, true));
descriptions.Add(ConversionProblem.AlignAs, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to 'alignas':", Severity.Task, true));
descriptions.Add(ConversionProblem.AlignOf, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to 'alignof':", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToTheFollowingMacro, new ConversionDescription($"There is no direct equivalent in {App.TargetLanguage} to the following C++ macro:", Severity.Task, false));
// Importing and exporting template classes are Notes with the flag false.
descriptions.Add(ConversionProblem.NoNeedToImportTemplateClasses, new ConversionDescription($"There is no need to import template classes in {App.TargetLanguage}:", Severity.Note, false));
descriptions.Add(ConversionProblem.NoNeedToExportTemplateClasses, new ConversionDescription($"There is no need to export template classes in {App.TargetLanguage}:", Severity.Note, false));
// A Warning, not a Task; its text says most, not all, '__declspec' modifiers cannot be converted.
descriptions.Add(ConversionProblem.MostDeclSpecModifiersCannotBeConverted, new ConversionDescription($"Most '__declspec' modifiers cannot be converted to {App.TargetLanguage}:", Severity.Warning, true));
descriptions.Add(ConversionProblem.OpExplicitMustBeConvertedManually, new ConversionDescription("Occurrences of 'op_Explicit' must be converted manually:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToCPlusTemplatesAliases, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to C++ template aliases:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToUsingDeclarationsWhichOperateOnBaseClassMembers, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to C++ 'using' declarations which operate on base class members:", Severity.Task, false));
// A Warning with the flag true: the text reports that a sizeof ratio was turned into a reference
// to the array length, a change the reader should check.
descriptions.Add(ConversionProblem.SizeOfRatioWasReplaced, new ConversionDescription("This 'sizeof' ratio was replaced with a direct reference to the array length:", Severity.Warning, true));
descriptions.Add(ConversionProblem.NoEquivalentToDecltype, new ConversionDescription($"There is no {App.TargetLanguage} equivalent to 'decltype':", Severity.Task, false));
descriptions.Add(ConversionProblem.OriginalTypeDeclarationContainedUnconvertedModifiers, new ConversionDescription($"The original type declaration contained unconverted modifiers:", Severity.Warning, true));
// The template entries from here through variadic templates are Tasks with the flag true, except
// TemplateOnVariable, which uses false.
descriptions.Add(ConversionProblem.CPlusTemplateSpecializationIsRemoved, new ConversionDescription($"C++ template specialization was removed by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CPlusNestedTemplates, new ConversionDescription($"C++ nested templates cannot be converted to {App.TargetLanguage}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CPlusTemplateSpecifierCannotBeConverted, new ConversionDescription($"The following C++ template specifier cannot be converted to {App.TargetLanguage}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CPlusTemplateSpecifiersContainingDefaultsCannotBeConverted, new ConversionDescription($"C++ template specifiers containing defaults cannot be converted to {App.TargetLanguage}:", Severity.Task, true));
descriptions.Add(ConversionProblem.TemplateOnVariable, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to templates on variables:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToVariadicTemplates, new ConversionDescription($"There is no equivalent in {App.TargetLanguage} to C++ variadic templates:", Severity.Task, true));
// 'reinterpret_cast' and 'const_cast' are both Tasks with the flag false.
descriptions.Add(ConversionProblem.NoEquivalentToReinterpretCast, new ConversionDescription($"There is no equivalent to 'reinterpret_cast' in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToConstCast, new ConversionDescription($"There is no equivalent to 'const_cast' in {App.TargetLanguage}:", Severity.Task, false));
// Both lookup entries here are Warnings: a missing C++ declaration uses the flag true and an
// ignored #include uses false.
descriptions.Add(ConversionProblem.MethodDeclarationNotFound, new ConversionDescription("The original C++ declaration of the following method implementation was not found:", Severity.Warning, true));
descriptions.Add(ConversionProblem.FollowingIncludeDirectiveIgnored, new ConversionDescription($"The following #include directive was ignored:", Severity.Warning, false));
// A Task with the flag true; the text says format specifiers in the target language cannot cap a
// string's width.
descriptions.Add(ConversionProblem.CantSetMaximumStringWidthInFormatSpecifier, new ConversionDescription($"{App.TargetLanguage} does not allow setting maximum string width in format specifiers:", Severity.Task, true));
// Two-argument 'setf' calls are a Task with the flag false, unlike the cout entries after it,
// which all use true.
descriptions.Add(ConversionProblem.CallsToSetfUsingTwoArgs, new ConversionDescription($"Calls to 'setf' using two arguments are not converted by {App.ProductName}:", Severity.Task, false));
// From here the cout entries share one sentence pattern naming a single manipulator or function;
// the 'no' forms such as 'noshowbase' have keys of their own beside the plain ones.
descriptions.Add(ConversionProblem.CoutFillFunction, new ConversionDescription($"The 'cout.fill' function is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutInternal, new ConversionDescription($"The cout 'internal' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutShowBase, new ConversionDescription($"The cout 'showbase' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutShowPoint, new ConversionDescription($"The cout 'showpoint' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutShowPos, new ConversionDescription($"The cout 'showpos' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutUnitBuf, new ConversionDescription($"The cout 'unitbuf' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutUppercase, new ConversionDescription($"The cout 'uppercase' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutFlush, new ConversionDescription($"The cout 'flush' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutNoShowBase, new ConversionDescription($"The cout 'noshowbase' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutNoShowPoint, new ConversionDescription($"The cout 'noshowpoint' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutNoShowPos, new ConversionDescription($"The cout 'noshowpos' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutNoUnitBuf, new ConversionDescription($"The cout 'nounitbuf' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutNoUppercase, new ConversionDescription($"The cout 'nouppercase' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutSetBase, new ConversionDescription($"The cout 'setbase' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
descriptions.Add(ConversionProblem.CoutSetFill, new ConversionDescription($"The cout 'setfill' manipulator is not converted by {App.ProductName}:", Severity.Task, true));
// As with the parameter entry earlier, the '...' is literal text; no function name is filled in
// here.
descriptions.Add(ConversionProblem.MemoryMgtFunction, new ConversionDescription($"The memory management function '...' has no equivalent in {App.TargetLanguage}:", Severity.Task, false));
// Each STL container method without a direct equivalent has its own key, split by container
// (queue, list, vector) and by method.
descriptions.Add(ConversionProblem.NoEquivalentToSTLQueueBackMethod, new ConversionDescription($"There is no direct equivalent to the STL queue 'back' method in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToSTLListEraseMethod, new ConversionDescription($"There is no direct equivalent to the STL list 'erase' method in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToSTLListInsertMethod, new ConversionDescription($"There is no direct equivalent to the STL list 'insert' method in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToSTLVectorEraseMethod, new ConversionDescription($"There is no direct equivalent to the STL vector 'erase' method in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToSTLVectorInsertMethod, new ConversionDescription($"There is no direct equivalent to the STL vector 'insert' method in {App.TargetLanguage}:", Severity.Task, false));
// The standard string entries apply only when the method result is used as an rvalue, as each text
// states.
descriptions.Add(ConversionProblem.NoEquivalentToStandardStringEraseIfUsedAsRValue, new ConversionDescription($"There is no equivalent to the standard string 'erase' method in {App.TargetLanguage} if it's used as an rvalue:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToStandardStringInsertIfUsedAsRValue, new ConversionDescription($"There is no equivalent to the standard string 'insert' method in {App.TargetLanguage} if it's used as an rvalue:", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToStandardStringReplaceIfUsedAsRValue, new ConversionDescription($"There is no equivalent to the standard string 'replace' method in {App.TargetLanguage} if it's used as an rvalue:", Severity.Task, false));
// The text limits iterator conversion to 'while' and 'for' loops; a Task with the flag false.
descriptions.Add(ConversionProblem.IteratorContext, new ConversionDescription("Iterators are only converted within the context of 'while' and 'for' loops:", Severity.Task, false));
descriptions.Add(ConversionProblem.HWDArgumentInMessageBoxCallIgnored, new ConversionDescription("The HWND argument in the MessageBox call is ignored:", Severity.Task, true));
// 'noexcept' uses the flag true, while ' = delete' and ' = default' use false.
descriptions.Add(ConversionProblem.NoEquivalentToNoExcept, new ConversionDescription($"{App.TargetLanguage} has no equivalent to 'noexcept':", Severity.Task, true));
descriptions.Add(ConversionProblem.NoEquivalentToEqualsDelete, new ConversionDescription($"{App.TargetLanguage} has no equivalent to ' = delete':", Severity.Task, false));
descriptions.Add(ConversionProblem.NoEquivalentToEqualsDefault, new ConversionDescription($"{App.TargetLanguage} has no equivalent to ' = default':", Severity.Task, false));
// The calling-convention and export entries from CALLBACK through __cdecl are Notes with the flag
// true; _saveregs is worded 'not used' instead of 'not available'.
descriptions.Add(ConversionProblem.CallbackNotAvailable, new ConversionDescription($"CALLBACK is not available in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.WINAPINotAvailable, new ConversionDescription($"WINAPI is not available in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.APIENTRYNotAvailable, new ConversionDescription($"APIENTRY is not available in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.EXPORTNotAvailable, new ConversionDescription($"EXPORT is not available in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.EXAPINotAvailable, new ConversionDescription($"EXAPI is not available in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.FastcallNotAvailable, new ConversionDescription($"_fastcall is not available in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.SaveregsNotAvailable, new ConversionDescription($"_saveregs is not used in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.StdcallNotAvailable, new ConversionDescription($"__stdcall is not available in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.CheckReturnNotAvailable, new ConversionDescription($"__checkReturn is not available in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.CDeclNotAvailable, new ConversionDescription($"__cdecl is not available in {App.TargetLanguage}:", Severity.Note, true));
// 'interrupt' and 'far' differ from the nearby modifier entries: they are Tasks with the flag
// false, while segment register keywords are a Note with true.
descriptions.Add(ConversionProblem.InterruptModifer, new ConversionDescription($"The 'interrupt' modifier is not used in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.FarModifier, new ConversionDescription($"The 'far' modifier is not used in {App.TargetLanguage}:", Severity.Task, false));
descriptions.Add(ConversionProblem.SegmentRegisterKeywordsNotSupported, new ConversionDescription($"Segment register keywords are not supported in {App.TargetLanguage}:", Severity.Note, true));
// The 'auto', 'huge' and 'register' declaration entries are Notes with the flag true.
descriptions.Add(ConversionProblem.AutoVariables, new ConversionDescription($"'auto' variable declarations are not supported in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.HugeVariables, new ConversionDescription($"'huge' variable declarations are not supported in {App.TargetLanguage}:", Severity.Note, true));
descriptions.Add(ConversionProblem.RegisterVariables, new ConversionDescription($"'register' variable declarations are not supported in {App.TargetLanguage}:", Severity.Note, true));
// The reference and pointer entries are Tasks with the flag true, covering references to value
// types, pointers to value types and references to variables.
descriptions.Add(ConversionProblem.NoEquivalentToReferencesToValueTypes, new ConversionDescription($"{App.TargetLanguage} does not have an equivalent to references to value types:", Severity.Task, true));
descriptions.Add(ConversionProblem.NoEquivalentToPointersToValueTypes, new ConversionDescription($"{App.TargetLanguage} does not have an equivalent to pointers to value types:", Severity.Task, true));
descriptions.Add(ConversionProblem.NoEquivalentToReferencesToVariables, new ConversionDescription($"{App.TargetLanguage} does not have an equivalent to references to variables:", Severity.Task, true));
descriptions.Add(ConversionProblem.NoEquivalentToCPlusSuffixReturnTypeSyntax, new ConversionDescription($"There is no {App.TargetLanguage} equivalent to C++ suffix return type syntax:", Severity.Task, true));
descriptions.Add(ConversionProblem.TargetLanguageHasNoConceptOfFriendFunction, new ConversionDescription($"{App.TargetLanguage} has no concept of a 'friend' function:", Severity.Task, true));
// A Warning with the flag false about a constructor declared outside its class.
descriptions.Add(ConversionProblem.ConstructorDeclaredOutsideOfClass, new ConversionDescription($"The following constructor is declared outside of its associated class:", Severity.Warning, false));
// Forward class declarations get a Note, since the text says the target language has no need of
// them.
descriptions.Add(ConversionProblem.NoNeedOfForwardClassDeclarations, new ConversionDescription($"{App.TargetLanguage} has no need of forward class declarations:", Severity.Note, false));
descriptions.Add(ConversionProblem.ImplementationOfTypeNotFound, new ConversionDescription($"The implementation of the following type could not be found:", Severity.Task, false));
descriptions.Add(ConversionProblem.TargetLanguageDoesNotAllowEmbeddedAssemblyInstructions, new ConversionDescription($"{App.TargetLanguage} does not allow embedded assembly instructions:", Severity.Task, false));
// This text names App.ProductName as not converting a C practice, rather than naming a feature the
// target language lacks.
descriptions.Add(ConversionProblem.NoEquivalentToDefiningStructInParameterList, new ConversionDescription($"{App.ProductName} does not convert the long-outdated C practice of defining a struct in a parameter list:", Severity.Task, false));
// Private and protected inheritance have separate keys with the same severity and flag.
descriptions.Add(ConversionProblem.NoConceptOfPrivateInheritance, new ConversionDescription($"{App.TargetLanguage} has no concept of 'private' inheritance:", Severity.Task, true));
descriptions.Add(ConversionProblem.NoConceptOfProtectedInheritance, new ConversionDescription($"{App.TargetLanguage} has no concept of 'protected' inheritance:", Severity.Task, true));
descriptions.Add(ConversionProblem.TargetLanguageDoesNotAllowBitFields, new ConversionDescription($"{App.TargetLanguage} does not allow bit fields:", Severity.Task, false));
// The method qualifier entries are Warnings with the flag true; 'const volatile' has its own key
// and text apart from 'const' and 'volatile'.
descriptions.Add(ConversionProblem.ConstVolatileMethodsNotAvailable, new ConversionDescription($"'const volatile' methods are not available in {App.TargetLanguage}:", Severity.Warning, true));
descriptions.Add(ConversionProblem.ConstMethodsNotAvailable, new ConversionDescription($"'const' methods are not available in {App.TargetLanguage}:", Severity.Warning, true));
// The last Add; a value of ConversionProblem without a line in this method has no description in
// the dictionary.
descriptions.Add(ConversionProblem.VolatileMethodsNotAvailable, new ConversionDescription($"'volatile' methods are not available in {App.TargetLanguage}:", Severity.Warning, true));
	}
}
