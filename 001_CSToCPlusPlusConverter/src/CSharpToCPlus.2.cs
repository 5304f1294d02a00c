namespace CSharpToCPlusPlus;
#if ENUM_COPIES // twin of SourceLocation (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
internal enum CodeLocation { SampleLocation, FileLocation }
#endif

#if ENUM_COPIES // twin of ScopeRelationship (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
internal enum ScopeRelation { SameScope, SecondIsOutsideOfFirst, SecondIsNestedWithinFirst }
#endif

#if ENUM_COPIES // twin of OverloadedOperatorType (002_CPPDocumentConverter/src/OverloadedOperatorType.cs), which is built
/// <summary>
/// Lower values bind tighter; None, at 10, ranks below every operator.
/// </summary>
internal enum OperatorPrecedence : int
{
	UnaryOps = 0,
	MultiplicativeOrHigher = 1,
	VBIntegerDivisionOrHigher = 2,
	VBModulusOrHigher = 3,
	AdditiveOrHigher = 4,
	BitShiftsOrHigher = 5,
	RelationalOrHigher = 6,
	EqualityOrHigher = 7,
	BitwiseOrHigher = 8,
	LogicalOrHigher = 9,
	None = 10,
}
#endif

internal enum CodeOrigin { UserCode, CustomAssemblyCode, SystemAssemblyCode }

#if ENUM_COPIES // twin of IdentifierKind (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
/// <summary>
/// None is last, so default(IdentifierKind) is PrivateField rather than None.
/// </summary>
internal enum IdentifierKind { PrivateField, NonPrivateField, Method, Local, None }
#endif

#if ENUM_COPIES // twin of CodeVersion (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
/// <summary>
/// Distinguishes the source text from the translated text when both are held for the same code.
/// </summary>
internal enum CodeVersion { OriginalCode, ConvertedCode }
#endif

/// <summary>
/// None is first so that a defaulted value means no conflict.
/// </summary>
internal enum NameConflictKind { None, MemberSameNameAsEnclosingType, FieldSameNameAsClassMethod, MethodSameNameAsChangedMethodName }

#if ENUM_COPIES // twin of CollectionType (005_JavaToCSConverter/src/Program.cs), which is built
internal enum CollectionTypeKind { GenericList, DictionaryType, DictionaryKeyCollectionType, DictionaryValueCollectionType, OtherType }
#endif

#if ENUM_COPIES // twin of StdStringConversionOptions (005_JavaToCSConverter/src/Program.cs), which is built
/// <summary>
/// Each member names the C++ standard string type produced for converted strings.
/// </summary>
public enum StringTypeOption { StdString, StdWString, StdU16String, StdU32String }
#endif

#if ENUM_COPIES // twin of ReadOnlyFieldOption (005_JavaToCSConverter/src/Program.cs), which is built
public enum InstanceFieldOption { ReadOnlyInstanceFields, AllInstanceFields, None }
#endif

internal enum HandlerStatementKind { AddHandlerStatement, RemoveHandlerStatement }

/// <summary>
/// Other comes first so that a defaulted value means an unclassified statement.
/// </summary>
internal enum StatementKind { Other, AbstractMethodHeader, PartialMethodDefinition, AutomaticProperty, APIDeclaration, DelegateDeclaration, MethodHeader, ClassHeader, StructureHeader, InterfaceHeader, EnumHeader, RecordHeader, EventDeclaration, ExplicitEventHeader, FieldDeclaration, UsingDirective, NamespaceStatement }

/// <summary>
/// Members are listed in the order of the type information passes; keep that order when adding a
/// pass.
/// </summary>
internal enum TypeInfoPass { TypesIndexersStaticsAndAssemblyBaseClassMembers, BaseClasses, Members, UserBaseClassMembers }

#if ENUM_COPIES // twin of ConditionalBlockPhase (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum ParseState { HeaderState, WaitingForClosingBrace }
#endif

public enum AssemblyLanguage { DotNetFramework, DotNetCore }

#if ENUM_COPIES // twin of NamingCase (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// The trailing comments show how the name "variable name" is written in each style.
/// </summary>
public enum NamingConvention
{
	LowerCamelCase, // variableName
	UpperCamelCase, // VariableName
	SnakeCase, // variable_name
	AllCaps, // VARIABLE_NAME
	None
}
#endif

#if ENUM_COPIES // twin of BracketType (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
/// <summary>
/// None is last, so default(BracketKind) is Round, not None.
/// </summary>
internal enum BracketKind { Round, Square, Curly, Angle, None }
#endif

#if ENUM_COPIES // twin of Block (002_CPPDocumentConverter/src/Block.cs), which is built
internal enum ControlBlockKind { NoBlock, IfBlock, ElseIfBlock, ForBlock, WhileBlock, DoWhileBlock, SwitchBlock, OtherBlock }
#endif

internal enum IndexedObjectKind
{
	ArrayObjectType,
	NormalObjectType,
	NonGenericTypeWithIndexer,
	None
}

#if ENUM_COPIES // twin of CollectionKind (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum CollectionKind { ListType, DictionaryType, ArrayType }
#endif

#if ENUM_COPIES // twin of MemberCategory (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// None is first so that a defaulted value means no category was chosen.
/// </summary>
internal enum MemberCategory { None, Fields, Methods, Properties }
#endif

#if ENUM_COPIES // twin of PrimitiveType (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
/// <summary>
/// None is first so an unset field holds the default value 0, meaning no built-in type.
/// </summary>
public enum BuiltInType { None, Int, Long, Short, Byte, SByte, Double, Float, Decimal, Char, String, Boolean, UnsignedInt, UnsignedLong, UnsignedShort, IntPtr, UIntPtr, Date, Object }
#endif

/// <summary>
/// None is last, so default(TypeCategory) is ClassType.
/// </summary>
public enum TypeCategory { ClassType, DotNetStructType, InterfaceType, EnumType, GenericStructureType, RecordType, None }

/// <summary>
/// Pairs an entry's text with its position, so entries can be ordered or found by Index.
/// </summary>
internal interface ICodeEntry
{
	int Index { get; }
	string Text { get; }
}

/// <summary>
/// Values are fixed explicitly, so a new note must take the next unused number rather than shift
/// existing ones.
/// </summary>
public enum ConversionNote : int
{
	InvalidSyntax = 0,
	NoEquivalentToCompareParameterOfSort = 1,
	CouldNotConfirmAliasAsNamespaceOrType = 2,
	NoEquivalentToGetLowerBoundForVector = 3,
	OperatorsOnlyConvertedIfFirstParameterTypeIsEnclosingType = 4,
	ContractsConverted = 5,
	NoEquivalentToAttributes = 6,
	StringCompareNotConverted = 7,
	StringEqualsNotConverted = 8,
	CannotSpecifySeparateIndexerSetLogic = 9,
	NoEquivalentToConvertClassMethod = 10,
	NoEquivalentToToString = 11,
	NoEquivalentForStringInsertUnlessAssigningToString = 12,
	NoEquivalentForStringRemoveUnlessAssigningToString = 13,
	NoEquivalentToDotNetStringMethod = 14,
	NoGarbageCollector = 15,
	DllImportConversion = 16,
	ArrayUpperBound = 17,
	ArrayLowerBound = 18,
	CPlusCastOperatorsMustConvertFromEnclosingTypeToAnotherType = 19,
	StringFormatGreaterThanThreeDataArguments = 20,
	NoCallToBaseClassDestructor = 21,
	FormatSpecifierIsNotConverted = 22,
	ForwardClassDeclarations = 23,
	NoDeleteSinceAssignedToUnknown = 24,
	NoDeleteSinceAssignedToField = 25,
	NoDeleteSinceAssignedToParameter = 26,
	NoDeleteSinceAssignedToOuterScopeVariable = 27,
	NoDeleteSinceUsedInReturnOrThrowStatement = 28,
	NoDeleteSincePassedToMethod = 29,
	StandardExceptionConstructorRequiresAnArgument = 30,
	StandardExceptionConstructorRequiresOnlyOneArgument = 31,
	RectangularVectorInitialization = 32,
	ClassFieldInitializationWithoutSuggestion = 33,
	ClassFieldInitializationWithSuggestion = 34,
	ArrayConvertedToPointer = 35,
	Finalizer = 36,
	NoEquivalentToFinallyClause = 37,
	CantUseSharedThisPointerInConstructor = 38,
	IsOperatorUnsupportedPattern = 39,
	ExpressionLambdaAttributes = 40,
	LambdaReturnType = 41,
	RecordsNotConverted = 42,
	WithExpressions = 43,
	NullForgivingOperator = 44,
	SwitchOnTuplePattern = 45,
	NullableReferenceType = 46,
	DeconstructionDeclarations = 47,
	DeconstructionAssignments = 48,
	ThrowExpression = 49,
	RefReturnLocalOrMethodCall = 50,
	LocalFunction = 51,
	DefaultLiteral = 52,
	CasePatternVariable = 53,
	CasePositionalPattern = 54,
	IsOperatorPatternVariable = 55,
	ReadOnlyStruct = 56,
	RefStruct = 57,
	CSharpUnsafeCode = 58,
	CoalesceOperator = 59,
	NoEquivalentToChecked = 60,
	NoEquivalentToUnchecked = 61,
	CaseStatementRelationalPattern = 62,
	EventWireups = 63,
	MembersCannotBeNamedSameAsEnclosingType = 64,
	FieldNameConflictsWithMethodName = 65,
	MethodNameConflictsWithOtherMethodName = 66,
	PragmaWarning = 67,
	NoEquivalentToTheGenericStructConstraint = 68,
	ReadOnlyCollection = 69,
	SwitchExpressionNotConverted = 70,
	ComparisonInvolvingNullableTypeInstances = 71,
	PrivateProtectedAccess = 72,
	TupleVariable = 73,
	TupleReturningMethod = 74,
	GenericCovarianceContravariance = 75,
	NoEquivalentToAwait = 76,
	NoEquivalentToAsync = 77,
	MultipleUsesOfIncrementOrDecrementOperatorsOnProperties = 78,
	IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements = 79,
	CatchFilter = 80,
	EndOfCheckedBlock = 81,
	EndOfUnCheckedBlock = 82,
	EndOfFixedBlock = 83,
	NoEquivalentToTypeOf = 84,
	MultithreadLocking = 85,
	EventCannotBeConvertedToCPlus = 86,
	DecompositionDeclarationRequiresCPlus17 = 87,
	NoEquivalentToVolatileVariables = 88,
	DynamicKeyword = 89,
	UsingBlockReplaced = 90,
	DestructorOutsideOfClass = 91,
	ConstructorOutsideOfClass = 92,
	NoEquivalentToOverloadingTrueOperator = 93,
	NoEquivalentToOverloadingFalseOperator = 94,
	NoBaseClassDetermined = 95,
	NoCurrentClassDetermined = 96,
	ArgListKeyword = 97,
	LambdaExpressionsCouldNotBeConverted = 98,
	NoFixedBlockEquivalent = 99,
	NoExternAlias = 100,
	PartialMethods = 101,
	SwitchOnString = 102,
	StackAllocKeyword = 103,
	YieldKeyword = 104,
	UsingStaticCannotBeConverted = 105,
}

/// <summary>
/// UnknownBlock is first so an unset value means the block kind was not determined.
/// </summary>
internal enum BlockKind
{
   UnknownBlock,
   CheckedBlock,
   UncheckedBlock,
   FixedBlock,
   LockBlock,
   UsingBlock,
   NamespaceBlock,
   ClassBlock,
   StructBlock,
   EnumBlock,
   InterfaceBlock,
   MethodBlock,
   PropertyBlock,
   OperatorBlock,
   IfBlock,
   ElseIfBlock,
   ElseBlock,
   SwitchBlock,
   DoWhileBlock,
   WhileBlock,
   ForBlock,
   ForEachBlock,
   GetBlock,
   SetBlock,
   TryBlock,
   CatchBlock,
   FinallyBlock
}

/// <summary>
/// None is first so that a defaulted value requests no helper.
/// </summary>
internal enum HelperKind { None, EventSimulation, StringHelper, StringBuilderHelper, FileSystem, ExceptionHelper, FloatingPointToIntegerHelper, BankersRounding, VectorHelper, MainFunction, DisposableInterface, MainFunctionForEach, MainFunctionDefaultPrefix }

/// <summary>
/// Selects how region directives appear in the converted output: commented, dropped or rewritten in
/// another form.
/// </summary>
public enum RegionConversionOption { CommentRegion, RemoveRegion, ConvertToVisualCPlusFormat, ConvertToIfNDefBlock }
