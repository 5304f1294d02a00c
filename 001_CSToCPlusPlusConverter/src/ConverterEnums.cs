namespace CSharpToCPlusPlus;
public enum Sample
{
    Arrays,
    Casting,
    Collections,
    ConditionalCompilation,
    Enums,
    EventsAndDelegates,
    GenericClasses,
    GenericMethods,
    Inheritance,
    Interfaces,
    Locking,
    OperatorOverloading,
    Properties,
    TryCatchFinally,

    /// <summary>
    /// EOF comes after the last sample, so its value is 14, the count of samples above it (Arrays
    /// is 0, TryCatchFinally is 13). New samples go above EOF to keep that count right.
    /// </summary>
    EOF
}
#if ENUM_COPIES // twin of VariableScope (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
enum Scope
{
    Local,
    ClassLevel,
    Global
}
#endif
#if ENUM_COPIES // twin of SnippetColorItem (003_Options/src/SnippetColorItem.cs), which is built
public enum SnippetColorItem
{
    KeywordItems,
    TypeItems,
    CommentItems,
    PreprocessorTermItems,
    StringLiteralItems,
    IncludeFilesOrModuleNames
}
#endif
public enum StdStringType
{
    StdString,
    StdWString,
    StdU8String,
    StdU16String,
    StdU32String
}
public enum CommentKind
{
    Note,
    Warning,
    Task
}
#if ENUM_COPIES // twin of IndexedObjectType (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
enum IndexerTargetKind
{
    ArrayObjectType,
    GenericTypeWithIndexer,
    NonGenericTypeWithIndexer,
    None
}
#endif
#if ENUM_COPIES // twin of CodeVersion (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
enum CodeDisplay
{
    OriginalCode,
    ConvertedCode
}
#endif
#if ENUM_COPIES // twin of CollectionKind (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
enum ContainerKind
{
    ListType,
    DictionaryType,
    ArrayType
}
#endif
/// <summary>
/// None is declared last, so default(TypeKind) is ClassType rather than None, and an unset field
/// reads as a class.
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
enum SymbolKind
{
    Field,
    Method,
    Local,
    None
}
#if ENUM_COPIES // twin of SourceLanguage (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
public enum CodeLanguage
{
    VBCode,
    CPlusCode,
    JavaCode,
    CSharpCode,
    PythonCode,
    FooCode
}
#endif
enum HelperClass
{
    None,
    EventSimulation,
    StringHelper,
    StringBuilderHelper,
    FileSystem,
    ExceptionHelper,
    FloatingPointToIntegerHelper,
    BankersRounding,
    VectorHelper,
    MainFunction,
    DisposableInterface,
    MiscellaneousHelper
}

#if ENUM_COPIES // twin of ReadOnlyFieldOption (005_JavaToCSConverter/src/Program.cs), which is built
public enum InstanceFieldInitialization
{
    ReadOnlyInstanceFields,
    AllInstanceFields,
    None
}
#endif
#if ENUM_COPIES // twin of CSharpToCPlusPlus.StatementKind (001_CSToCPlusPlusConverter/src/CSharpToCPlus.2.cs), which is built
enum LineKind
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
#endif
#if ENUM_COPIES // twin of CSharpToCPlusPlus.TypeInfoPass (001_CSToCPlusPlusConverter/src/CSharpToCPlus.2.cs), which is built
enum ResolutionPass
{
    TypesIndexersStaticsAndAssemblyBaseClassMembers,
    BaseClasses,
    Members,
    UserBaseClassMembers
}
#endif
#if ENUM_COPIES // twin of ClassNameConflictsWith (005_JavaToCSConverter/src/Program.cs), which is built
enum NameConflict
{
    None,
    MemberSameNameAsEnclosingType,
    FieldSameNameAsClassMethod,
    MethodSameNameAsChangedMethodName
}
#endif
#if ENUM_COPIES // twin of CSharpToCPlusPlus.RegionConversionOption (001_CSToCPlusPlusConverter/src/CSharpToCPlus.2.cs), which is built
public enum RegionConversion
{
    CommentRegion,
    RemoveRegion,
    ConvertToVisualCPlusFormat,
    ConvertToIfNDefBlock
}
#endif
#if ENUM_COPIES // twin of CSharpToCPlusPlus.AssemblyLanguage (001_CSToCPlusPlusConverter/src/CSharpToCPlus.2.cs), which is built
public enum AssemblySource
{
    DotNetFramework,
    DotNetCore
}
#endif
enum SourceLocation
{
    SampleLocation,
    TestLocation,
    FileLocation
}
interface ILineMessage
{
    int LineNumber { get; }
    string Text { get; }
}

