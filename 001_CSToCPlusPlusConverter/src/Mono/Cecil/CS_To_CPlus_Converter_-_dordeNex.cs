/*
 * Declares types only, with no executable code: enumerations, one delegate and interfaces that
 * other code implements or switches on. Most interfaces in Mono.Cecil derive from
 * IMetadataTokenProvider, so each implementer also exposes a settable MetadataToken.
 * IAssemblyResolver and ISymbolReader derive from IDisposable, so their implementers must provide
 * Dispose. The importer and symbol-reader provider interfaces are given a ModuleDefinition and
 * return an importer or reader for that module. The enums after the namespaces sit in the global
 * namespace, and those without an access modifier are internal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace Mono.Cecil
{
	using System;
	using System.IO;
	using System.Reflection;

	using Mono.Collections.Generic;

    /// <summary>
    /// Backed by uint and not marked [Flags]; None takes the implicit value 0 while the other two
    /// members carry explicit values, so members are alternatives rather than combinable bits.
    /// </summary>
    public enum AssemblyHashAlgorithm : uint
    {
        None,
        Reserved = 0x00008003,
        SHA1 = 0x00008004,
    }

    /// <summary>
    /// Handlers receive the sender and the requested AssemblyNameReference and return an
    /// AssemblyDefinition; if several handlers are attached to one multicast instance, invoking it
    /// yields only the last handler's return value.
    /// </summary>
    public delegate AssemblyDefinition AssemblyResolveEventHandler(object sender, AssemblyNameReference reference);

    /// <summary>
    /// Members after None are numbered implicitly: AllowSingle is 1, AllowMultiple 2,
    /// VersionAttribute 3, DeprecatedAttribute 4, so inserting a member shifts every later value.
    /// </summary>
    internal enum CustomAttributeValueTreatment
    {
        None = 0,
        AllowSingle,
        AllowMultiple,
        VersionAttribute,
        DeprecatedAttribute,
    }

    /// <summary>
    /// Stored as ushort; SpecialName and RTSpecialName occupy separate bits, so both can be set at
    /// once (0x0200 | 0x0400 = 0x0600), and None is the empty set.
    /// </summary>
    [Flags]
    public enum EventAttributes : ushort
    {
        None = 0x0000,
        SpecialName = 0x0200, // Event is special.
        RTSpecialName = 0x0400 // CLI provides 'special' behavior, depending upon the name of the event
    }

    internal enum FieldDefinitionTreatment
    {
        None = 0,
        Public
    }

    /// <summary>
    /// ContainsMetaData is 0, so a zero-initialized FileAttributes value already reads as
    /// ContainsMetaData; the enum is not marked [Flags].
    /// </summary>
    internal enum FileAttributes : uint
    {
        ContainsMetaData = 0x0000,
        ContainsNoMetaData = 0x0001,
    }

    public enum GenericParameterType
    {
        Type,
        Method,
    }

    /// <summary>
    /// Because it derives from IDisposable, every resolver must implement Dispose, and callers can
    /// hold one in a using statement.
    /// </summary>
    public interface IAssemblyResolver : IDisposable
    {
        AssemblyDefinition Resolve(AssemblyNameReference name);
        AssemblyDefinition Resolve(AssemblyNameReference name, ReaderParameters parameters);
    }

    public interface IConstantProvider : IMetadataTokenProvider
    {
        bool HasConstant { get; set; }
        object Constant { get; set; }
    }

    public interface ICustomAttribute
    {
        TypeReference AttributeType { get; }
        bool HasFields { get; }
        bool HasProperties { get; }
        bool HasConstructorArguments { get; }
        Collection<CustomAttributeNamedArgument> Fields { get; }
        Collection<CustomAttributeNamedArgument> Properties { get; }
        Collection<CustomAttributeArgument> ConstructorArguments { get; }
    }

    public interface ICustomAttributeProvider : IMetadataTokenProvider
    {
        Collection<CustomAttribute> CustomAttributes { get; }
        bool HasCustomAttributes { get; }
    }

    /// <summary>
    /// Type and Method are the two places generic parameters can come from, matching the two
    /// members of GenericParameterType.
    /// </summary>
    internal interface IGenericContext
    {
        bool IsDefinition { get; }
        IGenericParameterProvider Type { get; }
        IGenericParameterProvider Method { get; }
    }

    public interface IGenericInstance : IMetadataTokenProvider
    {
        bool HasGenericArguments { get; }
        Collection<TypeReference> GenericArguments { get; }
    }

    /// <summary>
    /// GenericParameterType reports whether this provider is a type or a method, using the
    /// two-member enum declared above.
    /// </summary>
    public interface IGenericParameterProvider : IMetadataTokenProvider
    {
        bool HasGenericParameters { get; }
        bool IsDefinition { get; }
        ModuleDefinition Module { get; }
        Collection<GenericParameter> GenericParameters { get; }
        GenericParameterType GenericParameterType { get; }
    }

    public interface IMarshalInfoProvider : IMetadataTokenProvider
    {
        bool HasMarshalInfo { get; }
        MarshalInfo MarshalInfo { get; set; }
    }

    /// <summary>
    /// Works on references already in Cecil form, while IReflectionImporter below starts from
    /// System.Reflection objects; both take an IGenericParameterProvider context for generic
    /// parameters the imported member may refer to.
    /// </summary>
    public interface IMetadataImporter
    {
        AssemblyNameReference ImportReference(AssemblyNameReference reference);
        TypeReference ImportReference(TypeReference type, IGenericParameterProvider context);
        FieldReference ImportReference(FieldReference field, IGenericParameterProvider context);
        MethodReference ImportReference(MethodReference method, IGenericParameterProvider context);
    }

    /// <summary>
    /// The importer is requested per ModuleDefinition, so an implementation can return a different
    /// importer for each module.
    /// </summary>
    public interface IMetadataImporterProvider
    {
        IMetadataImporter GetMetadataImporter(ModuleDefinition module);
    }

    public interface IMetadataResolver
    {
        TypeDefinition Resolve(TypeReference type);
        FieldDefinition Resolve(FieldReference field);
        MethodDefinition Resolve(MethodReference method);
    }

    public interface IMetadataScope : IMetadataTokenProvider
    {
        MetadataScopeType MetadataScopeType { get; }
        string Name { get; set; }
    }

    public interface IMetadataTokenProvider
    {
        MetadataToken MetadataToken { get; set; }
    }

    public interface IModifierType
    {
        TypeReference ModifierType { get; }
        TypeReference ElementType { get; }
    }

    public interface IReflectionImporter
    {
        AssemblyNameReference ImportReference(AssemblyName reference);
        TypeReference ImportReference(Type type, IGenericParameterProvider context);
        FieldReference ImportReference(FieldInfo field, IGenericParameterProvider context);
        MethodReference ImportReference(MethodBase method, IGenericParameterProvider context);
    }

    public interface IReflectionImporterProvider
    {
        IReflectionImporter GetReflectionImporter(ModuleDefinition module);
    }

    public interface ISecurityDeclarationProvider : IMetadataTokenProvider
    {
        bool HasSecurityDeclarations { get; }
        Collection<SecurityDeclaration> SecurityDeclarations { get; }
    }

    internal enum MemberReferenceTreatment
    {
        None = 0,

        Dispose,
    }

    public enum MetadataKind
    {
        Ecma335,
        WindowsMetadata,
        ManagedWindowsMetadata,
    }

    public enum MetadataScopeType
    {
        AssemblyNameReference,
        ModuleReference,
        ModuleDefinition,
    }

    /// <summary>
    /// Each member is a distinct power of two; Preferred32Bit is 131072, which is 0x20000, a single
    /// bit far above the low four. With no zero member, a value of 0 means no attribute is set.
    /// </summary>
    [Flags]
    public enum ModuleAttributes
    {
        ILOnly = 1,
        Required32Bit = 2,
        ILLibrary = 4,
        StrongNameSigned = 8,
        Preferred32Bit = 131072
    }

    /// <summary>
    /// Each member is one distinct bit; NXCompat (0x0100) is listed after NoSEH (0x0400), but since
    /// every value is explicit, declaration order does not affect the values.
    /// </summary>
    [Flags]
    public enum ModuleCharacteristics
    {
        HighEntropyVA = 0x0020,
        DynamicBase = 0x0040,
        NoSEH = 0x0400,
        NXCompat = 0x0100,
        AppContainer = 0x1000,
        TerminalServerAware = 0x8000,
    }

    public enum ModuleKind
    {
        Dll,
        Console,
        Windows,
        NetModule,
    }

    /// <summary>
    /// Unused, 0xe9ff, is exactly the complement of the three defined bits within 16 bits: 0x0200 |
    /// 0x0400 | 0x1000 = 0x1600, and 0xFFFF &amp; ~0x1600 = 0xE9FF, so masking a value with Unused
    /// isolates any bits outside the defined ones.
    /// </summary>
    [Flags]
    public enum PropertyAttributes : ushort
    {
        None = 0x0000,
        SpecialName = 0x0200, // Property is special.
        RTSpecialName = 0x0400, // Runtime(metadata internal APIs) should check name encoding.
        HasDefault = 0x1000, // Property has default 
        Unused = 0xe9ff // Reserved: shall be zero in a conforming implementation
    }

    /// <summary>
    /// Starts at 1, so default(ReadingMode), the value of an unassigned field, is 0 and matches
    /// neither member.
    /// </summary>
    public enum ReadingMode
    {
        Immediate = 1,
        Deferred = 2,
    }

    /// <summary>
    /// Explicit, non-contiguous, non-flag values; a cast from an arbitrary integer still compiles
    /// but may match no member, so a switch over this type can meet unnamed values.
    /// </summary>
    public enum TargetArchitecture
    {
        I386 = 0x014c,
        AMD64 = 0x8664,
        IA64 = 0x0200,
        ARM = 0x01c0,
        ARMv7 = 0x01c4,
        ARM64 = 0xaa64,
    }

    /// <summary>
    /// Values run 0 to 3 in declaration order, so a numeric comparison such as runtime &gt;=
    /// Net_2_0 follows this order; inserting a member before Net_4_0 would renumber it.
    /// </summary>
    public enum TargetRuntime
    {
        Net_1_0,
        Net_1_1,
        Net_2_0,
        Net_4_0,
    }

    internal enum TypeComparisonMode
    {
        Exact,
        SignatureOnly,
        SignatureOnlyLoose,
    }

    internal enum TypeReferenceTreatment
    {
        None = 0,

        SystemDelegate,
        SystemAttribute,
        UseProjectionInfo
    }
}
namespace Mono.Cecil.Cil
{
	using System;
	using System.IO;

    /// <summary>
    /// Derives from IDisposable, so every symbol reader implements Dispose alongside
    /// ProcessDebugHeader.
    /// </summary>
    public interface ISymbolReader : IDisposable
    {
        bool ProcessDebugHeader(ImageDebugHeader header);
    }

    /// <summary>
    /// The two overloads let a reader be created for the same module either from a file name or
    /// from a Stream the caller already holds.
    /// </summary>
    public interface ISymbolReaderProvider
    {
        ISymbolReader GetSymbolReader(ModuleDefinition module, string fileName);
        ISymbolReader GetSymbolReader(ModuleDefinition module, Stream symbolStream);
    }
}

/// <summary>
/// Declared outside any namespace and without an access modifier, this and the other unmarked enums
/// below are internal to the assembly, while NamingConvention, PrimitiveType and ConversionNote are
/// public.
/// </summary>
enum CollectionKind
{
    GenericList,
    DictionaryType,
    DictionaryKeyCollectionType,
    DictionaryValueCollectionType,
    OtherType
}
/// <summary>
/// None is last (value 4), so default(NamingConvention) is LowerCamelCase, not None.
/// </summary>
public enum NamingConvention
{
    LowerCamelCase,
    UpperCamelCase,
    SnakeCase,
    AllCaps,
    None
}
/// <summary>
/// Implicit values rise from UnaryOps (0) to None (9) in declaration order, so numeric comparisons
/// follow this order; the default value is UnaryOps rather than None.
/// </summary>
enum OperatorPrecedence
{
    UnaryOps,
    MultiplicativeOrHigher,
    VBIntegerDivisionOrHigher,
    VBModulusOrHigher,
    AdditiveOrHigher,
    BitShiftsOrHigher,
    RelationalOrHigher,
    EqualityOrHigher,
    BitwiseAndLogicalOrHigher,
    None
}
enum ControlBlockKind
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
/// None is 4, so a zero-initialized BracketKind reads as Round.
/// </summary>
enum BracketKind
{
    Round,
    Square,
    Curly,
    Angle,
    None
}
/// <summary>
/// SameScope is 0 and therefore the default value.
/// </summary>
enum ScopeRelation
{
    SameScope,
    SecondIsOutsideOfFirst,
    SecondIsNestedWithinFirst
}
/// <summary>
/// UserCode is 0, so an unassigned CodeOrigin reads as UserCode.
/// </summary>
enum CodeOrigin
{
    UserCode,
    CustomAssemblyCode,
    SystemAssemblyCode
}
enum MemberCategory
{
    None,
    Fields,
    Methods,
    Properties
}
enum HandlerStatementKind
{
    AddHandlerStatement,
    RemoveHandlerStatement
}
enum ParseState
{
    HeaderState,
    WaitingForClosingBrace
}
/// <summary>
/// UnknownBlock is 0, so a BlockKind left unassigned reads as UnknownBlock. IfBlock, ElseIfBlock,
/// SwitchBlock, DoWhileBlock, WhileBlock and ForBlock share names with ControlBlockKind members but
/// have different numeric values (IfBlock is 14 here and 1 there), so a direct cast between the two
/// enums would pick the wrong member.
/// </summary>
enum BlockKind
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
/// None is 0 and the default; the remaining members are numbered 1 (Int) through 18 (Object) in
/// declaration order.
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
/// Implicitly numbered from InvalidSyntax (0). Appending new notes at the end keeps existing values
/// stable, while inserting one in the middle shifts every later value.
/// </summary>
public enum ConversionNote
{
    InvalidSyntax,
    NoCallToBaseClassDestructor,
    FormatSpecifierIsNotConverted,
    ForwardClassDeclarations,
    NoDeleteSinceAssignedToUnknown,
    NoDeleteSinceAssignedToField,
    NoDeleteSinceAssignedToParameter,
    NoDeleteSinceAssignedToOuterScopeVariable,
    NoDeleteSinceUsedInReturnOrThrowStatement,
    NoDeleteSincePassedToMethod,
    StandardExceptionConstructorRequiresAnArgument,
    StandardExceptionConstructorRequiresOnlyOneArgument,
    RectangularVectorInitialization,
    ArrayConvertedToPointer,
    Finalizer,
    NoEquivalentToFinallyClause,
    CantUseSharedThisPointerInConstructor,
    PrimaryConstructors,
    TopLevelStatements,
    StaticInterfaceMethod,
    FileModifierOnType,
    CheckedOperator,
    RequiredOperator,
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
    PatternMatching,
    CasePatternVariable,
    CaseWhenKeyword,
    CasePositionalPattern,
    IsOperatorPatternVariable,
    ReadOnlyStruct,
    RefStruct,
    CSharpUnsafeCode,
    CoalesceOperator,
    NoEquivalentToChecked,
    NoEquivalentToUnchecked,
    ReferenceEqualsNotConverted,
    NoEquivalentToCompareParameterOfSort,
    CouldNotConfirmAliasAsNamespaceOrType,
    NoEquivalentToGetLowerBoundForVector,
    OperatorsOnlyConvertedIfFirstParameterTypeIsEnclosingType,
    ContractsConverted,
    NoEquivalentToAttributes,
    StringCompareNotConverted,
    StringEqualsNotConverted,
    CannotSpecifySeparateIndexerSetLogic,
    NoEquivalentToConvertClassMethod,
    NoEquivalentToToString,
    NoEquivalentForStringInsertUnlessAssigningToString,
    NoEquivalentForStringRemoveUnlessAssigningToString,
    NoEquivalentToDotNetStringMethod,
    NoGarbageCollector,
    DllImportConversion,
    ArrayUpperBound,
    ArrayLowerBound,
    CPlusCastOperatorsMustConvertFromEnclosingTypeToAnotherType,
    RefReadOnlyParameter,
    CaseStatementRelationalPattern,
    EventWireups,
    MembersCannotBeNamedSameAsEnclosingType,
    FieldNameConflictsWithMethodName,
    MethodNameConflictsWithOtherMethodName,
    PragmaWarning,
    NoEquivalentToTheGenericStructConstraint,
    ReadOnlyCollection,
    SwitchExpressionNotConverted,
    ComparisonInvolvingNullableTypeInstances,
    PrivateProtectedAccess,
    TupleVariable,
    TupleField,
    TupleParameter,
    TupleReturningMethod,
    GenericCovarianceContravariance,
    NoEquivalentToAwait,
    NoEquivalentToAsync,
    MultipleUsesOfIncrementOrDecrementOperatorsOnProperties,
    IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements,
    CatchFilter,
    EndOfCheckedBlock,
    EndOfUnCheckedBlock,
    EndOfFixedBlock,
    NoEquivalentToTypeOf,
    MultithreadLocking,
    EventCannotBeConvertedToCPlus,
    DecompositionDeclarationRequiresCPlus17,
    NoEquivalentToVolatileVariables,
    DynamicKeyword,
    UsingBlockReplaced,
    DestructorOutsideOfClass,
    ConstructorOutsideOfClass,
    NoEquivalentToOverloadingTrueOperator,
    NoEquivalentToOverloadingFalseOperator,
    NoBaseClassDetermined,
    NoCurrentClassDetermined,
    ArgListKeyword,
    LambdaExpressionCouldNotBeConverted,
    NoFixedBlockEquivalent,
    NoExternAlias,
    PartialMethods,
    SwitchOnString,
    StackAllocKeyword,
    YieldKeyword,
    UsingStaticCannotBeConverted
}
