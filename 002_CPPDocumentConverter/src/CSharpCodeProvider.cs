using System;

/// <summary>
/// None is declared last, so default(BracketType) is Round, not None; an unset field reads as
/// Round.
/// </summary>
internal enum BracketType
{
	Round,
	Square,
	Curly,
	Angle,
	None
}

internal enum ScopeRelationship
{
	SameScope,
	SecondIsOutsideOfFirst,
	SecondIsNestedWithinFirst
}

/// <summary>
/// OriginalCode is 0 and so is the default when no version is set.
/// </summary>
internal enum CodeVersion
{
	OriginalCode,
	ConvertedCode
}

internal enum SourceLocation
{
	SampleLocation,
	FileLocation
}

/// <summary>
/// UserCode is 0, so an unset CodeOrigin reads as user code.
/// </summary>
internal enum CodeOrigin
{
	UserCode,
	CustomAssemblyCode,
	SystemAssemblyCode,
	Library,
	Unknown
}

internal enum VariableScope
{
	Local,
	ClassLevel,
	Global
}

/// <summary>
/// None is first and so is the default value 0; an unset PrimitiveType reads as None.
/// </summary>
public enum PrimitiveType
{
	None,
	Int,
	Long,
	Short,
	Byte,
	SByte,
	Double,
	Float,
	Decimal,
	Char,
	String,
	Boolean,
	UnsignedInt,
	UnsignedLong,
	UnsignedShort,
	IntPtr,
	UIntPtr,
	Date,
	Object
}

/// <summary>
/// None is last, so an unassigned IdentifierKind defaults to PrivateField rather than None.
/// </summary>
internal enum IdentifierKind
{
	PrivateField,
	NonPrivateField,
	Method,
	Local,
	None
}

#if ENUM_COPIES // twin of ResolutionStage (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// None is 0 and the passes take values 1 to 5 in declaration order; any numeric comparison between
/// passes depends on keeping this sequence.
/// </summary>
internal enum ParsingPass
{
	None,
	TypesAndStaticMembers,
	BaseClasses,
	Members,
	BaseClassMembers,
	FieldInitializers
}
#endif

#if ENUM_COPIES // twin of IndexedObjectType (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// None is last, so an unassigned IndexerTypeKind defaults to ArrayObjectType rather than None.
/// </summary>
internal enum IndexerTypeKind
{
	ArrayObjectType,
	GenericTypeWithIndexer,
	NonGenericTypeWithIndexer,
	None
}
#endif

#if ENUM_COPIES // twin of DeclarationKind (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// Indicates what kind of name a using alias is associated with.
/// </summary>
internal enum UsingAliasContext
{
	/// <summary>
	/// Any using alias not associated with one of the following kinds of names, is assigned this value.  An example context for this value is a using alias whose right-side text refers to a namespace.
	/// </summary>
	Other,
	/// <summary>
	/// Other is first, so it is value 0 and the default; these members follow from 1 in declaration
	/// order.
	/// </summary>
	APIDeclaration,
	FunctionPointer,
	DeclspecProperty,
	NamespaceAlias,
	NamespaceStatement,
	AbstractMethodHeader,
	MethodHeader,
	MethodHeaderDeclaration,
	ClassHeader,
	StructureHeader,
	EnumHeader,
	FieldDeclaration,
	AccessRedeclaration,
	UnionHeader
}
#endif

/// <summary>
/// Values are implicit and follow declaration order, so adding a note anywhere but the end
/// renumbers every note after it; append new notes if values are ever stored or cast.
/// </summary>
public enum ConversionNote
{
	InvalidSyntax,
	DefineConstantsPreprocessorFlags,
	AnonymousNamespace,
	EnterTheDllNameInTheAttribute,
	FormatSpecifierCannotBeTranslated,
	FormatSpecifierZeroPaddingWithMinimumWidth,
	CoutBoolAlpha,
	CoutNoBoolAlpha,
	CoutOct,
	NoEquivalentToFreeLibrary,
	ConstDelegates,
	FunctionPointerContainedUnconvertedModifier,
	NoEquivalentToCPlus11UserDefinedLiterals,
	NoEquivalentToCompareParameterOfStandardSort,
	ContractAttributesNotConverted,
	ContractAttributesConverted,
	UsingEnum,
	ConstexprVirtual,
	ConstexprLambda,
	PointerArithmeticOnArray,
	ConstEvalMethod,
	ConstInitField,
	CPlus20Coroutines,
	EnumsMustBeNamed,
	ClassesMustBeNamed,
	ConceptsNotConverted,
	ConstraintsNotConverted,
	SpaceshipOperator,
	AutoFunctionTypeNotDetermined,
	IfConstexpr,
	IfConsteval,
	FunctionTryBlock,
	ConditionalTypeDef,
	MemberNamedSameAsNestedType,
	ClassCannotInheritFromTypeParameter,
	CinBoolAlpha,
	CinNoBoolAlpha,
	CinHex,
	CinOct,
	DefineMacroDefinedInPreprocessorConditionalAndCannotBeReplaced,
	DefineMacroDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope,
	TypedefDefinedInMultiplePreprocessorConditionalsAndCannotBeReplaced,
	TypedefsDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope,
	MethodReturningPointerToValueType,
	CopyConstructor,
	CopyAssignment,
	PointerArithmeticDetectedOnVariable,
	PointerArithmeticDetectedOnParameter,
	ConstructorHasCallsToMultipleBaseClassConstructors,
	AddressOfComputedIndex,
	AccessDeclarations,
	ExternVariableDeclarations,
	LambdasCapturingParameterPacksCannotBeConverted,
	OnlyLambdasHavingAllLocalsPassedByReferenceCanBeConverted,
	MethodFormatNotRecognized,
	StatementNotRecognized,
	DataMemberPointer,
	RValueReference,
	ExceptBlocks,
	UnionsNotSupported,
	ClassicTypeId,
	MethodImplementationNotFound,
	MacroReplacedInLine,
	MultipleInheritance,
	TemplatedLambda,
	DefineMacroIgnored,
	CPlus11AttributesIgnored,
	NoEscapingQuestionMark,
	StaticAssert,
	InlineNamespaces,
	AlignAs,
	AlignOf,
	NoEquivalentToTheFollowingMacro,
	NoNeedToImportTemplateClasses,
	NoNeedToExportTemplateClasses,
	MostDeclSpecModifiersCannotBeConverted,
	OpExplicitMustBeConvertedManually,
	NoEquivalentToCPlus11TemplatesAliases,
	NoEquivalentToUsingDeclarationsWhichOperateOnBaseClassMembers,
	SizeOfRatioWasReplaced,
	NoEquivalentToDecltype,
	OriginalTypeDeclarationContainedUnconvertedModifiers,
	CPlusTemplateSpecializationIsRemoved,
	CPlusNestedTemplates,
	CPlusTemplateSpecifierCannotBeConverted,
	CPlusTemplateSpecifiersContainingDefaultsCannotBeConverted,
	CPlusTemplateSpecifierWasReplaced,
	TemplateOnVariable,
	NoEquivalentToVariadicTemplates,
	NoEquivalentToReinterpretCast,
	NoEquivalentToConstCast,
	MethodDeclarationNotFound,
	FollowingIncludeDirectiveIgnored,
	CantSetMaximumStringWidthInFormatSpecifier,
	CallsToSetfUsingTwoArgs,
	CoutFillFunction,
	CoutInternal,
	CoutShowBase,
	CoutShowPoint,
	CoutShowPos,
	CoutUnitBuf,
	CoutUppercase,
	CoutFlush,
	CoutNoShowBase,
	CoutNoShowPoint,
	CoutNoShowPos,
	CoutNoUnitBuf,
	CoutNoUppercase,
	CoutSetBase,
	CoutSetFill,
	MemoryMgtFunction,
	NoEquivalentToSTLQueueBackMethod,
	NoEquivalentToSTLListEraseMethod,
	NoEquivalentToSTLListInsertMethod,
	NoEquivalentToSTLVectorEraseMethod,
	NoEquivalentToSTLVectorInsertMethod,
	NoEquivalentToStandardStringEraseIfUsedAsRValue,
	NoEquivalentToStandardStringInsertIfUsedAsRValue,
	NoEquivalentToStandardStringReplaceIfUsedAsRValue,
	IteratorContext,
	HWDArgumentInMessageBoxCallIgnored,
	NoEquivalentToNoExcept,
	NoEquivalentToEqualsDelete,
	NoEquivalentToEqualsDefault,
	CallbackNotAvailable,
	WINAPINotAvailable,
	APIENTRYNotAvailable,
	EXPORTNotAvailable,
	EXAPINotAvailable,
	FastcallNotAvailable,
	SaveregsNotAvailable,
	StdcallNotAvailable,
	CheckReturnNotAvailable,
	CDeclNotAvailable,
	InterruptModifer,
	FarModifier,
	SegmentRegisterKeywordsNotSupported,
	AutoVariables,
	HugeVariables,
	RegisterVariables,
	NoEquivalentToReferencesToValueTypes,
	NoEquivalentToPointersToValueTypes,
	NoEquivalentToReferencesToVariables,
	NoEquivalentToCPlus11SuffixReturnTypeSyntax,
	TargetLanguageHasNoConceptOfFriendFunction,
	CopyFromMethodConvertedFromCopyAssignmentOperator,
	ConstructorDeclaredOutsideOfClass,
	NoNeedOfForwardClassDeclarations,
	ImplementationOfTypeNotFound,
	TargetLanguageDoesNotAllowEmbeddedAssemblyInstructions,
	NoEquivalentToDefiningStructInParameterList,
	NoConceptOfPrivateInheritance,
	NoConceptOfProtectedInheritance,
	TargetLanguageDoesNotAllowBitFields,
	ConstVolatileMethodsNotAvailable,
	ConstMethodsNotAvailable,
	VolatileMethodsNotAvailable,
	MembersCannotBeNamedSameAsEnclosingType,
	FieldNameConflictsWithMethodName,
	MethodNameConflictsWithOtherMethodName,
	NoEquivalentToStdFormatFillChar,
	NoEquivalentToStdFormatSignOption,
	NoEquivalentToStdFormatCenterAlignment,
	NoEquivalentToStdFormatType,
	NoEquivalentToStdFormatAlternateForm,
	ComparisonInvolvingNullableTypeInstances,
	NoEquivalentToVolatileVariables,
	TestForThisDefineOccursBeforeTheDefine,
	StaticLocalVariable,
	StaticLocalVariableMoved,
	MethodThrowClause,
	PragmaDirective,
	UsingDirective,
	SettingOrComparingDefineConstants,
	FallThroughFromNonEmptyCase,
	OperatorCannotBeOverloaded,
	CannotAssignLambdaToVar,
	ExplicitObjectParameter,
	NoEquivalentToFriendClass,
	_g3173 = TargetLanguageDoesNotAllowEmbeddedAssemblyInstructions,
	NoEquivalentToCPlusSuffixReturnTypeSyntax = NoEquivalentToCPlus11SuffixReturnTypeSyntax,
	CPlusAttributesIgnored = CPlus11AttributesIgnored,
	NoEquivalentToCPlusTemplatesAliases = NoEquivalentToCPlus11TemplatesAliases
}

#if ENUM_COPIES // twin of StringLiteralStyle (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum StringLiteralKind
{
	VerbatimString,
	RawStringLiteral
}
#endif

#if ENUM_COPIES // twin of SourceLanguage (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// Members take implicit values from their order, so CSharpCode is 3; inserting or reordering any
/// earlier member changes that value.
/// </summary>
public enum CodeLanguage
{
	VBCode,
	CPlusCode,
	JavaCode,
	CSharpCode, // this must stay at the 4th position index
	PythonCode,
	FooCode
}
#endif

#if ENUM_COPIES // twin of NameConflictType (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// None is 0, the default for an unset NameConflictKind; the other kinds follow from 1.
/// </summary>
internal enum NameConflictKind
{
	None,
	MemberSameNameAsEnclosingType,
	MemberNamedSameAsNestedType,
	FieldSameNameAsClassMethod,
	MethodSameNameAsChangedMethodName
}
#endif
