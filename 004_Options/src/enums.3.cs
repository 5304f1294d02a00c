/// <summary>
/// Declares the enums shared across the converter. Each is an int-backed enum numbered from zero in
/// declaration order, so default(T) is the first member listed.
/// </summary>
internal enum DefaultOption { None }

internal enum DeclarationScope { Local, ClassLevel, Global }

/// <summary>
/// Each member names one construct the converter reports. Values follow position, so inserting a
/// member renumbers every later one, which matters anywhere these are stored or compared as
/// numbers.
/// </summary>
internal enum ConversionIssue
{
    InvalidSyntax,
    AssignmentsWithinExpressionsNotConverted,
    ExtractedAssignmentWithinExpression,
    PossibleIntegerDivision,
    MultipleConstructors,
    IsOperatorUnsupportedPattern,
    ExpressionLambdaAttributes,
    LambdaReturnType,
    RecordsNotConverted,
    WithExpressions,
    NullForgivingOperator,
    SwitchOnTuplePattern,
    NullableReferenceType,
    DeconstructionDeclarations,
    DeconstructionAssignments,
    ThrowExpression,
    RefReturnLocalOrMethodCall,
    LocalFunction,
    TypePattern,
    CasePatternVariable,
    CasePositionalPattern,
    IsOperatorPatternVariable,
    ReadOnlyStruct,
    RefStruct,
    CSharpUnsafeCode,
    CoalesceOperator,
    NoEquivalentToChecked,
    NoEquivalentToUnchecked,
    FormatSpecifierIsNotConverted,
    BlockLambda,
    DotNetIsLetterVsPythonIsAlpha,
    DotNetIsLetterOrDigitVsPythonIsAlnum,
    UnmanagedDLLAccess,
    LockBlock,
    UsingBlock,
    NoEquivalentToLINQQueries,
    EventCannotBeConvertedToPython,
    NoPreprocessor,
    NoEquivalentToGetLowerBound,
    OperatorOverloadNotConverted,
    PartialMethods,
    ComparisonInvolvingNullableTypeInstances,
    CallsToPostIncrementAndPostIncrementInControlStatements,
    NoEquivalentToShadows,
    NoGoto,
    SwitchExpressionNotConverted,
    StaticLambda,
    PrivateProtectedAccess,
    TupleVariable,
    TupleReturningMethod,
    MultipleUsesOfIncrementOrDecrementOperatorsOnProperties,
    IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements,
    CatchFilter,
    NoEquivalentToReadOnlyStructMembers,
    ConstructorDeclaredOutsideOfType,
    ArgListKeyword,
    NamespaceAliases,
    TypeAliases,
    UsingStatic,
    CouldNotResolveNamedParameters,
    NoEquivalentToFixedBlocks,
    NoEquivalentToExternAlias,
    FixedSizeBuffers,
    NoEquivalentToSizeOf,
    SwitchConvertedToIfElse,
    EventWireups,
    StackAlloc,
    YieldKeyword,
    NoCheckedBlocks,
    NoUncheckedBlocks
}

internal enum HandlerStatementType { AddHandlerStatement, RemoveHandlerStatement }

/// <summary>
/// Other has the value 0, so an unset DeclarationLineType reads as Other.
/// </summary>
internal enum DeclarationLineType
{
    Other,
    AbstractMethodHeader,
    PartialMethodDefinition,
    AutomaticProperty,
    APIDeclaration,
    DelegateDeclaration,
    MethodHeader,
    ClassHeader,
    StructureHeader,
    InterfaceHeader,
    EnumHeader,
    RecordHeader,
    EventDeclaration,
    ExplicitEventHeader,
    FieldDeclaration,
    UsingDirective,
    NamespaceStatement
}

/// <summary>
/// The values run from TypesIndexersStaticsAndAssemblyBaseClassMembers = 0 to UserBaseClassMembers
/// = 3, so numeric comparisons between passes follow this order.
/// </summary>
internal enum ResolutionPass { TypesIndexersStaticsAndAssemblyBaseClassMembers, BaseClasses, Members, UserBaseClassMembers }

internal enum BlockParseState { HeaderState, WaitingForClosingBrace }

internal enum ConversionSourceLocation { SampleLocation, FileLocation }

internal enum CommentCategory { Note, Warning, ToDo }

/// <summary>
/// The values run from UnaryOps = 0 to None = 10, so a member listed earlier has a smaller value.
/// Because None is last, it compares greater than every other level.
/// </summary>
internal enum OperatorPrecedence
{
    UnaryOps,
    MultiplicativeOrHigher,
    VBIntegerDivisionOrHigher,
    VBModulusOrHigher,
    AdditiveOrHigher,
    BitShiftsOrHigher,
    RelationalOrHigher,
    EqualityOrHigher,
    BitwiseOrHigher,
    LogicalOrHigher,
    None
}

/// <summary>
/// None is last here, so default(IndexerTargetKind) is ArrayObjectType, not None.
/// </summary>
internal enum IndexerTargetKind { ArrayObjectType, GenericTypeWithIndexer, NonGenericTypeWithIndexer, None }

internal enum CodeSide { OriginalCode, ConvertedCode }

/// <summary>
/// UnknownBlock has the value 0 and is what an unset BlockType holds.
/// </summary>
internal enum BlockType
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
    TryBlock,
    CatchBlock,
    FinallyBlock
}

/// <summary>
/// default(BracketType) is Round, because None is listed last.
/// </summary>
internal enum BracketType { Round, Square, Curly, Angle, None }

internal enum ScopeRelation { SameScope, SecondIsOutsideOfFirst, SecondIsNestedWithinFirst }

internal enum CollectionKind { ListType, DictionaryType, ArrayType }

internal enum CodeOrigin { UserCode, CustomAssemblyCode, SystemAssemblyCode }

/// <summary>
/// Here None comes first, so an unset MemberCategory is None.
/// </summary>
internal enum MemberCategory { None, Fields, Methods, Properties }

/// <summary>
/// None has the value 0, so an unset PrimitiveType reads as None.
/// </summary>
internal enum PrimitiveType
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
/// None is last, so an unset TypeKind holds ClassType.
/// </summary>
internal enum TypeKind { ClassType, DotNetStructType, InterfaceType, EnumType, DelegateType, RecordType, None }

/// <summary>
/// None is last, so an unset IdentifierKind holds PrivateField.
/// </summary>
internal enum IdentifierKind { PrivateField, NonPrivateField, Method, Local, None }

/// <summary>
/// There are six members, numbered from VBCode = 0 through FooCode = 5.
/// </summary>
internal enum SourceLanguage { VBCode, CPlusCode, JavaCode, CSharpCode, PythonCode, FooCode }

/// <summary>
/// OpNotConverted is the last member, and an unset OverloadedOperator holds OpAddition, whose value
/// is 0.
/// </summary>
internal enum OverloadedOperator
{
    OpAddition,
    OpBitwiseAnd,
    OpBitwiseOr,
    OpDecrement,
    OpDivision,
    OpEquality,
    OpExclusiveOr,
    OpExplicitCast,
    OpGreaterThan,
    OpGreaterThanOrEqual,
    OpIncrement,
    OpInequality,
    OpLeftShift,
    OpLessThan,
    OpLessThanOrEqual,
    OpLogicalNot,
    OpModulus,
    OpMultiply,
    OpOnesComplement,
    OpRightShift,
    OpSubtraction,
    OpUnaryNegation,
    OpUnaryPlus,
    OpNotConverted
}
