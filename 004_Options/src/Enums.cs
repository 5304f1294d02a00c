namespace CSharpToPython;
#if ENUM_COPIES // twin of CSharpToCPlusPlus.TypeInfoPass (001_CSToCPlusPlusConverter/src/CSharpToCPlus.2.cs), which is built
internal enum LookupStage
{
    TypesIndexersStaticsAndAssemblyBaseClassMembers = 0,
    BaseClasses = 1,
    Members = 2,
    UserBaseClassMembers = 3,
}
#endif

#if ENUM_COPIES // twin of CSharpToCPlusPlus.CommentKind (001_CSToCPlusPlusConverter/src/ConverterEnums.cs), which is built
public enum NoteType
{
    Note = 0,
    Warning = 1,
    Task = 2,
}
#endif

#if ENUM_COPIES // twin of ScopeRelationship (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
internal enum ScopeRelation
{
    SameScope = 0,
    SecondIsOutsideOfFirst = 1,
    SecondIsNestedWithinFirst = 2,
}
#endif

internal enum CodeOrigin
{
    UserCode = 0,
    CustomAssemblyCode = 1,
    SystemAssemblyCode = 2,
}

#if ENUM_COPIES // twin of SourceLanguage (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
public enum CodeLanguage
{
    VBCode = 0,
    CPlusCode = 1,
    JavaCode = 2,
    CSharpCode = 3,
    PythonCode = 4,
    FooCode = 5,
}
#endif

public enum Sample
{
    Arrays = 0,
    Collections = 1,
    Delegates = 2,
    Enums = 3,
    ExceptionHandling = 4,
    Inheritance = 5,
    Loops = 6,
    OperatorOverloading = 7,
    Properties = 8,
    Strings = 9,
    Switch = 10,
    EOF = 11,
}

#if ENUM_COPIES // twin of VariableScope (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
internal enum Scope
{
    Local = 0,
    ClassLevel = 1,
    Global = 2,
}
#endif

#if ENUM_COPIES // twin of SnippetColorItem (003_Options/src/SnippetColorItem.cs), which is built
public enum SnippetColorItem
{
    KeywordItems = 0,
    TypeItems = 1,
    CommentItems = 2,
    PreprocessorTermItems = 3,
    StringLiteralItems = 4,
    IncludeFilesOrModuleNames = 5,
}
#endif

internal enum OperatorKind
{
    OpAddition = 0,
    OpBitwiseAnd = 1,
    OpBitwiseOr = 2,
    OpDecrement = 3,
    OpDivision = 4,
    OpEquality = 5,
    OpExclusiveOr = 6,
    OpExplicitCast = 7,
    OpGreaterThan = 8,
    OpGreaterThanOrEqual = 9,
    OpIncrement = 10,
    OpInequality = 11,
    OpLeftShift = 12,
    OpLessThan = 13,
    OpLessThanOrEqual = 14,
    OpLogicalNot = 15,
    OpModulus = 16,
    OpMultiply = 17,
    OpOnesComplement = 18,
    OpRightShift = 19,
    OpSubtraction = 20,
    OpUnaryNegation = 21,
    OpUnaryPlus = 22,
    OpNotConverted = 23,
}

#if ENUM_COPIES // twin of CSharpToCPlusPlus.HandlerStatementKind (001_CSToCPlusPlusConverter/src/CSharpToCPlus.2.cs), which is built
internal enum HandlerStatementType
{
    AddHandlerStatement = 0,
    RemoveHandlerStatement = 1,
}
#endif

#if ENUM_COPIES // twin of CSharpToCPlusPlus.StatementKind (001_CSToCPlusPlusConverter/src/CSharpToCPlus.2.cs), which is built
/// <summary>
/// Other is 0, so a default LineType is Other.
/// </summary>
internal enum LineType
{
    Other = 0,
    AbstractMethodHeader = 1,
    PartialMethodDefinition = 2,
    AutomaticProperty = 3,
    APIDeclaration = 4,
    DelegateDeclaration = 5,
    MethodHeader = 6,
    ClassHeader = 7,
    StructureHeader = 8,
    InterfaceHeader = 9,
    EnumHeader = 10,
    RecordHeader = 11,
    EventDeclaration = 12,
    ExplicitEventHeader = 13,
    FieldDeclaration = 14,
    UsingDirective = 15,
    NamespaceStatement = 16,
}
#endif

#if ENUM_COPIES // twin of ConditionalBlockPhase (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum HeaderParseState
{
    HeaderState = 0,
    WaitingForClosingBrace = 1,
}
#endif

#if ENUM_COPIES // twin of CSharpToCPlusPlus.AssemblyLanguage (001_CSToCPlusPlusConverter/src/CSharpToCPlus.2.cs), which is built
/// <summary>
/// Member names match the string keys of the dictionary in AssemblyResolution. Renaming a member
/// does not rename those keys.
/// </summary>
public enum AssemblySource
{
    DotNetFramework = 0,
    DotNetCore = 1,
}
#endif

internal enum CodeLocation
{
    SampleLocation = 0,
    TestLocation = 1,
    FileLocation = 2,
}

/// <summary>
/// Values rise from UnaryOps at 0 to None at 9, so comparing numbers follows the listed order.
/// </summary>
internal enum OperatorPrecedence
{
    UnaryOps = 0,
    MultiplicativeOrHigher = 1,
    VBIntegerDivisionOrHigher = 2,
    VBModulusOrHigher = 3,
    AdditiveOrHigher = 4,
    BitShiftsOrHigher = 5,
    RelationalOrHigher = 6,
    EqualityOrHigher = 7,
    BitwiseAndLogicalOrHigher = 8,
    None = 9,
}

#if ENUM_COPIES // twin of Block (002_CPPDocumentConverter/src/Block.cs), which is built
/// <summary>
/// NoBlock is 0, so a default ControlBlockType is NoBlock.
/// </summary>
internal enum ControlBlockType
{
    NoBlock = 0,
    IfBlock = 1,
    ElseIfBlock = 2,
    ForBlock = 3,
    WhileBlock = 4,
    DoWhileBlock = 5,
    SwitchBlock = 6,
    OtherBlock = 7,
}
#endif

#if ENUM_COPIES // twin of IndexedObjectType (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// None is 3, so a default IndexedObjectType is ArrayObjectType.
/// </summary>
internal enum IndexedObjectType
{
    ArrayObjectType = 0,
    GenericTypeWithIndexer = 1,
    NonGenericTypeWithIndexer = 2,
    None = 3,
}
#endif

internal enum CodeSide
{
    OriginalCode = 0,
    ConvertedCode = 1,
}

internal interface INamedIndex
{
    int Index { get; }
    string Name { get; }
}

internal enum CSharpBlockType
{
    UnknownBlock = 0,
    CheckedBlock = 1,
    UncheckedBlock = 2,
    FixedBlock = 3,
    LockBlock = 4,
    UsingBlock = 5,
    NamespaceBlock = 6,
    ClassBlock = 7,
    StructBlock = 8,
    EnumBlock = 9,
    InterfaceBlock = 10,
    MethodBlock = 11,
    PropertyBlock = 12,
    OperatorBlock = 13,
    IfBlock = 14,
    ElseIfBlock = 15,
    ElseBlock = 16,
    SwitchBlock = 17,
    DoWhileBlock = 18,
    WhileBlock = 19,
    ForBlock = 20,
    ForEachBlock = 21,
    TryBlock = 22,
    CatchBlock = 23,
    FinallyBlock = 24,
}

/// <summary>
/// RegionConversions maps the stored names "CommentRegion" and "RemoveRegion" to these members by
/// the same pairing.
/// </summary>
public enum Region
{
    CommentRegion = 0,
    RemoveRegion = 1,
}

internal enum HelperCodeType
{
    None = 0,
    RefObject = 1,
    OutObject = 2,
    TryParseHelper = 3,
    DisposableInterface = 4,
    MainFunction = 5,
}

internal enum PlaceholderKind
{
    None = 0,
}

#if ENUM_COPIES // twin of NamingCase (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// None is 4, so a default NamingCase is LowerCamelCase.
/// </summary>
public enum NamingCase
{
    LowerCamelCase = 0,
    UpperCamelCase = 1,
    SnakeCase = 2,
    AllCaps = 3,
    None = 4,
}
#endif

#if ENUM_COPIES // twin of BracketType (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
/// <summary>
/// None is 4, so a default BracketType is Round.
/// </summary>
internal enum BracketType
{
    Round = 0,
    Square = 1,
    Curly = 2,
    Angle = 3,
    None = 4,
}
#endif

#if ENUM_COPIES // twin of CollectionKind (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum CollectionKind
{
    ListType = 0,
    DictionaryType = 1,
    ArrayType = 2,
}
#endif

#if ENUM_COPIES // twin of MemberCategory (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum MemberCategory
{
    None = 0,
    Fields = 1,
    Methods = 2,
    Properties = 3,
}
#endif

#if ENUM_COPIES // twin of PrimitiveType (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
/// <summary>
/// None is 0, so a default PrimitiveType is None.
/// </summary>
public enum PrimitiveType
{
    None = 0,
    Int = 1,
    Long = 2,
    Short = 3,
    Byte = 4,
    SByte = 5,
    Double = 6,
    Float = 7,
    Decimal = 8,
    Char = 9,
    String = 10,
    Boolean = 11,
    UnsignedInt = 12,
    UnsignedLong = 13,
    UnsignedShort = 14,
    IntPtr = 15,
    UIntPtr = 16,
    Date = 17,
    Object = 18,
}
#endif

#if ENUM_COPIES // twin of CSharpToCPlusPlus.TypeKind (001_CSToCPlusPlusConverter/src/ConverterEnums.cs), which is built
/// <summary>
/// None is 6, not 0, so a default TypeKind is ClassType. An unset kind must be given None
/// explicitly.
/// </summary>
public enum TypeKind
{
    ClassType = 0,
    DotNetStructType = 1,
    InterfaceType = 2,
    EnumType = 3,
    DelegateType = 4,
    RecordType = 5,
    None = 6,
}
#endif

#if ENUM_COPIES // twin of CSharpToCPlusPlus.SymbolKind (001_CSToCPlusPlusConverter/src/ConverterEnums.cs), which is built
/// <summary>
/// None is 3, so a default VariableKind is Field.
/// </summary>
internal enum VariableKind
{
    Field = 0,
    Method = 1,
    Local = 2,
    None = 3,
}
#endif

/// <summary>
/// Numbered without gaps from 0 to 80. Adding new members at the end keeps the existing numbers
/// unchanged.
/// </summary>
public enum ConversionIssue
{
    InvalidSyntax = 0,
    AssignmentsWithinExpressionsNotConverted = 1,
    ExtractedAssignmentWithinExpression = 2,
    PossibleIntegerDivision = 3,
    MultipleConstructors = 4,
    MethodOverloads = 5,
    BlockLambda = 6,
    PrimaryConstructors = 7,
    TopLevelStatements = 8,
    StaticInterfaceMethod = 9,
    FileModifierOnType = 10,
    CheckedOperator = 11,
    RequiredOperator = 12,
    IsOperatorUnsupportedPattern = 13,
    ExpressionLambdaAttributes = 14,
    LambdaReturnType = 15,
    RecordsNotConverted = 16,
    WithExpressions = 17,
    NullForgivingOperator = 18,
    SwitchOnTuplePattern = 19,
    NullableReferenceType = 20,
    DeconstructionDeclarations = 21,
    DeconstructionAssignments = 22,
    ThrowExpression = 23,
    RefReturnLocalOrMethodCall = 24,
    LocalFunction = 25,
    StaticLocalFunction = 26,
    CasePatternVariable = 27,
    CaseWhenKeyword = 28,
    CasePositionalPattern = 29,
    IsOperatorPatternVariable = 30,
    ReadOnlyStruct = 31,
    RefStruct = 32,
    CSharpUnsafeCode = 33,
    CoalesceOperator = 34,
    NoEquivalentToChecked = 35,
    NoEquivalentToUnchecked = 36,
    RefReadOnlyParameter = 37,
    UnsignedRightShift = 38,
    FormatSpecifierIsNotConverted = 39,
    DotNetIsLetterVsPythonIsAlpha = 40,
    DotNetIsLetterOrDigitVsPythonIsAlnum = 41,
    UnmanagedDLLAccess = 42,
    LockBlock = 43,
    UsingBlock = 44,
    NoEquivalentToLINQQueries = 45,
    EventCannotBeConvertedToPython = 46,
    NoPreprocessor = 47,
    NoEquivalentToGetLowerBound = 48,
    OperatorOverloadNotConverted = 49,
    PartialMethods = 50,
    CallsToPostIncrementAndPostIncrementInControlStatements = 51,
    NoEquivalentToShadows = 52,
    NoGoto = 53,
    SwitchExpressionNotConverted = 54,
    StaticLambda = 55,
    PrivateProtectedAccess = 56,
    TupleVariable = 57,
    TupleField = 58,
    TupleParameter = 59,
    TupleReturningMethod = 60,
    MultipleUsesOfIncrementOrDecrementOperatorsOnProperties = 61,
    IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements = 62,
    CatchFilter = 63,
    NoEquivalentToReadOnlyStructMembers = 64,
    ConstructorDeclaredOutsideOfType = 65,
    ArgListKeyword = 66,
    NamespaceAliases = 67,
    TypeAliases = 68,
    UsingStatic = 69,
    CouldNotResolveNamedParameters = 70,
    NoEquivalentToFixedBlocks = 71,
    NoEquivalentToExternAlias = 72,
    FixedSizeBuffers = 73,
    NoEquivalentToSizeOf = 74,
    SwitchConvertedToIfElse = 75,
    EventWireups = 76,
    StackAlloc = 77,
    YieldKeyword = 78,
    NoCheckedBlocks = 79,
    NoUncheckedBlocks = 80,
}
