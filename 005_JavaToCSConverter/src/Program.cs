#if ENUM_COPIES // twin of CodeLanguage (002/003), which is built
public enum TranspilerType
{
    VBCode,
    CPlusCode,
    JavaCode,
    CSharpCode,
    PythonCode,
    FooCode
}
#endif

#if ENUM_COPIES // ParseState, ScopeRelation, CodeOrigin and CodeType are built once, from part 002/003 (CodeType as CodeVersion)
enum ParseState
{
    HeaderState,
    WaitingForClosingBrace
}

enum ScopeRelation
{
    SameScope,
    SecondIsOutsideOfFirst,
    SecondIsNestedWithinFirst
}

enum CodeOrigin
{
    UserCode,
    CustomAssemblyCode,
    SystemAssemblyCode
}
#endif

enum JavaDeclarationType
{
    Other,
    AbstractMethodHeader,
    APIDeclaration,
    MethodHeader,
    ClassHeader,
    InterfaceHeader,
    EnumHeader,
    RecordHeader,
    AnnotationType,
    FieldDeclaration,
    ImportStatement,
    PackageStatement
}

#if ENUM_COPIES // twin of SourceLocation (002)
enum InputLocation
{
    SampleLocation,
    FileLocation
}
#endif

enum MemberSearchScope
{
    TypesAndStaticMembers,
    BaseClasses,
    Members,
    BaseInterfaceMembers,
    BaseClassMembers
}

/// <summary>
/// Maps each java.util.function interface to a tag; None means the type is not one of them, and the
/// names match the Java interface names one for one.
/// </summary>
enum FunctionalInterfaceType
{
    None,
    Consumer,
    BiConsumer,
    IntConsumer,
    DoubleConsumer,
    LongConsumer,
    ObjIntConsumer,
    ObjDoubleConsumer,
    ObjLongConsumer,
    Predicate,
    BiPredicate,
    IntPredicate,
    DoublePredicate,
    LongPredicate,
    Supplier,
    LongSupplier,
    DoubleSupplier,
    BooleanSupplier,
    IntSupplier,
    BinaryOperator,
    UnaryOperator,
    DoubleBinaryOperator,
    DoubleUnaryOperator,
    IntBinaryOperator,
    IntUnaryOperator,
    LongBinaryOperator,
    LongUnaryOperator,
    Function,
    BiFunction,
    IntFunction,
    DoubleFunction,
    LongFunction,
    DoubleToIntFunction,
    DoubleToLongFunction,
    IntToDoubleFunction,
    IntToLongFunction,
    LongToDoubleFunction,
    LongToIntFunction,
    ToDoubleBiFunction,
    ToDoubleFunction,
    ToIntBiFunction,
    ToIntFunction,
    ToLongBiFunction,
    ToLongFunction
}

#if ENUM_COPIES // Tabs, Visibility, PrimitiveTypes: twins of MemberCategory, VariableScope, PrimitiveType (002)
enum Tabs
{
    None,
    Fields,
    Methods,
    Properties
}

enum Visibility
{
    Local,
    ClassLevel,
    Global
}

public enum PrimitiveTypes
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
#endif

public enum UserTypes
{
    ClassType,
    InterfaceType,
    EnumType,
    DelegateType,
    RecordType,
    None
}

#if ENUM_COPIES // Modifiers, ContainerType, BracketTypes: twins of IdentifierKind, CollectionKind, BracketType (002)
enum Modifiers
{
    PrivateField,
    NonPrivateField,
    Method,
    Local,
    None
}

enum ContainerType
{
    ListType,
    DictionaryType,
    ArrayType
}

enum BracketTypes
{
    Round,
    Square,
    Curly,
    Angle,
    None
}
#endif

/// <summary>
/// Each member names one kind of conversion note attached to output, such as a pattern with no
/// direct C++ equivalent or a place where delete is not emitted.
/// </summary>
public enum HighlightingType
{
    InvalidSyntax,
    StringFormatGreaterThanThreeDataArguments,
    NoCallToBaseClassDestructor,
    FormatSpecifierIsNotConverted,
    ForwardClassDeclarations,
    /// <summary>
    /// The NoDelete members each record why a delete was left out, according to where the allocated
    /// object flows.
    /// </summary>
    NoDeleteSinceAssignedToUnknown,
    NoDeleteSinceAssignedToField,
    NoDeleteSinceAssignedToParameter,
    NoDeleteSinceAssignedToOuterScopeVariable,
    NoDeleteSinceUsedInReturnOrThrowStatement,
    NoDeleteSincePassedToMethod,
    StandardExceptionConstructorRequiresAnArgument,
    StandardExceptionConstructorRequiresOnlyOneArgument,
    RectangularVectorInitialization,
    ClassFieldInitializationWithoutSuggestion,
    ClassFieldInitializationWithSuggestion,
    ArrayConvertedToPointer,
    Finalizer,
    NoEquivalentToFinallyClause,
    CantUseSharedThisPointerInConstructor,
    InstanceOfOperatorPatternVariable,
    SealedInterface,
    NonSealedClass,
    ThisUsedInAnonymousInnerClass,
    Strictfp,
    AnonymousInnerClassCouldNotBeConverted,
    OriginalVariableMarkedFinal,
    TypesWithinEnumsAreNotConverted,
    GenericSuperConstraint,
    FinalCatchParameter,
    CasePatternVariable,
    RecordsNotConverted,
    StaticInitializerButNoClass,
    EnumMemberValueSpecificClassBody,
    EnumMemberLambdaInConstructorCall,
    StringIdentityNotConverted,
    MethodReferenceConstructorSyntax,
    MethodReferenceArbitraryObjectSyntax,
    WildcardGenericsInConstructorParametersSimplified,
    RectangularArrayInitialization,
    IteratorContext,
    SwitchOnString,
    JavaFormatSpecifierCannotBeConverted,
    MostJavaAnnotationsWillNotHaveDirectEquivalents,
    WildcardGenerics,
    MultiCatch,
    NonOrdinalEnumValueConstruction,
    EnumField,
    EnumMethod,
    SwitchExpressionNotConverted,
    NoEquivalentToThisGenericConstraint,
    NoEquivalentToCompareParameterOfSort,
    ReadOnlyCollection,
    AnnotationDefinitions,
    MembersCannotBeNamedSameAsEnclosingType,
    FieldCannotBeNamedSameAsMethod,
    MethodNameConflictsWithOtherMethodName,
    NoEquivalentToClassMethod,
    StringCaseInsensitiveMethodsNotConverted,
    ImplicitTyping,
    OnlySingleArgumentParseAndValueOfMethodsConverted,
    JavaCollectionRemoveObjectMethodNotConverted,
    NoEquivalentToVolatileVariables,
    TryWithResourcesBlockReplaced,
    ConstructorOutsideOfClass,
    DestructorOutsideOfClass,
    NoEquivalentForToString,
    NoEquivalentForStringInsertUnlessAssigningToString,
    NoEquivalentToJavaStringMethod,
    JavaNativeDeclarationConvertedViaDeclspec,
    ReplaceUnknownWithDllName,
    ImportStaticCannotBeConverted,
    LocalClasses,
    MultithreadLocking,
    NoCurrentClassCanBeDetermined,
    NoBaseClassCanBeDetermined
}

#if ENUM_COPIES // CommentAnnotationType, LambdaBracketHandling, OperatorChainType: twins of CommentKind, Block, OverloadedOperatorType (002)
/// <summary>
/// Severity used when a highlighting note is written into the converted code as a comment.
/// </summary>
public enum CommentAnnotationType
{
    Note,
    Warning,
    ToDo
}

enum LambdaBracketHandling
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
/// Precedence tiers, with each tier covering itself and the operators that bind tighter; None means
/// no chain applies.
/// </summary>
enum OperatorChainType
{
    UnaryOps,
    MultiplicativeOrHigher,
    /// <summary>
    /// The VB division and modulus tiers sit between multiplicative and additive, reflecting VB's
    /// own precedence ordering.
    /// </summary>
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
#endif

enum UsesMemberType
{
    ArrayObjectType,
    VarObjectType,
    NonGenericTypeWithIndexer,
    None
}

/// <summary>
/// Target C++ string type for Java String; the choice sets the character width used in the output.
/// </summary>
public enum StdStringConversionOptions
{
    // possible converts from Java's string type:
    StdString,
    StdWString,
    StdU16String,
    StdU32String
}

interface ValueTypeUsesMemberInterface
{
    int ValueTypeIndex { get; }
    string ValueTypeInfo { get; }
}

#if ENUM_COPIES
enum CodeType
{
    OriginalCode,
    ConvertedCode
}
#endif

/// <summary>
/// Kinds of statement blocks tracked during conversion; UnknownBlock covers any construct not
/// listed here.
/// </summary>
enum SingleOrCompoundType
{
    UnknownBlock,
    LockBlock,
    ClassBlock,
    EnumBlock,
    InterfaceBlock,
    MethodBlock,
    IfBlock,
    ElseIfBlock,
    ElseBlock,
    SwitchBlock,
    DoWhileBlock,
    WhileBlock,
    ForBlock,
    TryBlock,
    CatchBlock,
    FinallyBlock,
    /// <summary>
    /// A Java try-with-resources statement is kept apart from a plain TryBlock because its
    /// resources need separate handling.
    /// </summary>
    TryWithResourceManagementBlock
}

/// <summary>
/// Name clash reasons behind the MembersCannotBeNamedSameAsEnclosingType,
/// FieldCannotBeNamedSameAsMethod and MethodNameConflictsWithOtherMethodName notes.
/// </summary>
enum ClassNameConflictsWith
{
    None,
    MemberSameNameAsEnclosingType,
    FieldSameNameAsClassMethod,
    MethodSameNameAsChangedMethodName
}

enum CollectionType
{
    GenericList,
    DictionaryType,
    DictionaryKeyCollectionType,
    DictionaryValueCollectionType,
    OtherType
}

public enum ReadOnlyFieldOption
{
    ReadOnlyInstanceFields,
    AllInstanceFields,
    None
}
