/// <summary>
/// Declares the enumerations and the one read-only line interface that the rest of the program uses
/// to label parse states, code kinds, blocks, operators, conversion notes and settings. No enum
/// sets explicit values, so each member's number is its position, counting from 0. Where None is
/// the first member, default(T) is None. Where None comes last, default(T) is the first member
/// instead. RegionOption and DotNetCodeAssembly are the public enums that the option classes read
/// back through string maps keyed by their member names.
/// </summary>
internal enum HeaderParseState
{
    HeaderState,
    WaitingForClosingBrace
}

internal enum CodeSourceLocation
{
    SampleLocation,
    FileLocation
}

public enum ConversionCommentType
{
    Note,
    Warning,
    ToDo
}

internal enum CodeSide
{
    OriginalCode,
    ConvertedCode
}

/// <summary>
/// RegionConversionOption maps the strings "CommentRegion" and "RemoveRegion" onto these members,
/// so renaming either member must be matched in that map.
/// </summary>
public enum RegionOption
{
    CommentRegion,
    RemoveRegion
}

/// <summary>
/// Its single member None is also the enum's default value.
/// </summary>
internal enum ReservedKind
{
    None
}

/// <summary>
/// None is 0, so default(BuiltInType) is None. The rest follow in order from Int at 1 to Object at
/// 18.
/// </summary>
public enum BuiltInType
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

internal enum HandlerStatementType
{
    AddHandlerStatement,
    RemoveHandlerStatement
}

internal enum DeclarationType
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

internal enum ResolutionPass
{
    TypesIndexersStaticsAndAssemblyBaseClassMembers,
    BaseClasses,
    Members,
    UserBaseClassMembers
}

/// <summary>
/// AssemblyOptions maps the strings "DotNetFramework" and "DotNetCore" onto these members and
/// passes "DotNetFramework" as the default string, so names here and there must stay in step.
/// </summary>
public enum DotNetCodeAssembly
{
    DotNetFramework,
    DotNetCore
}

/// <summary>
/// Members run from UnaryOps at 0 to None at 10, so default(OperatorPrecedence) is UnaryOps, not
/// None, and inserting a member shifts the number of every later one.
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
/// Distinct from BlockType even where names repeat: IfBlock is 1 here but 14 in BlockType, so
/// casting between the two enums by number gives a different member.
/// </summary>
internal enum ControlBlockType
{
    NoBlock,
    IfBlock,
    ElseIfBlock,
    ForBlock,
    WhileBlock,
    DoWhileBlock,
    SwitchBlock,
    OtherBlock
}

/// <summary>
/// None is last at 3, so default(IndexerTargetType) is ArrayObjectType.
/// </summary>
internal enum IndexerTargetType
{
    ArrayObjectType,
    GenericTypeWithIndexer,
    NonGenericTypeWithIndexer,
    None
}

public enum NamingCase
{
    LowerCamelCase,
    UpperCamelCase,
    SnakeCase,
    AllCaps,
    None
}

/// <summary>
/// Gives a line's number and text through getters only, so implementers need not allow either to be
/// set.
/// </summary>
internal interface ISourceLine
{
    int LineNumber { get; }
    string Text { get; }
}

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

internal enum HelperCodeType
{
    None,
    RefObject,
    OutObject,
    TryParseHelper,
    DisposableInterface,
    MainFunction
}

internal enum BracketType
{
    Round,
    Square,
    Curly,
    Angle,
    None
}

internal enum ScopeRelation
{
    SameScope,
    SecondIsOutsideOfFirst,
    SecondIsNestedWithinFirst
}

internal enum CollectionKind
{
    ListType,
    DictionaryType,
    ArrayType
}

internal enum CodeOrigin
{
    UserCode,
    CustomAssemblyCode,
    SystemAssemblyCode
}

internal enum MemberCategory
{
    None,
    Fields,
    Methods,
    Properties
}

internal enum VariableScope
{
    Local,
    ClassLevel,
    Global
}

/// <summary>
/// None is last at 6, so default(TypeKind) is ClassType, not None.
/// </summary>
public enum TypeKind
{
    ClassType,
    DotNetStructType,
    InterfaceType,
    EnumType,
    DelegateType,
    RecordType,
    None
}

internal enum IdentifierKind
{
    PrivateField,
    NonPrivateField,
    Method,
    Local,
    None
}

public enum CodeLanguage
{
    VBCode,
    CPlusCode,
    JavaCode,
    CSharpCode,
    PythonCode,
    FooCode
}

/// <summary>
/// InvalidSyntax is 0 and so is the default value of this enum. Each later note's number depends on
/// its position in the list.
/// </summary>
public enum ConversionNoteType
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
    DiscardVariable,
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
    NoEquivalentToVolatile,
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

/// <summary>
/// OpNotConverted is last, so default(OperatorType) is OpAddition.
/// </summary>
internal enum OperatorType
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
