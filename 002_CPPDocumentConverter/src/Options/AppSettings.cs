namespace Options
{
    public static class ConstUsageFixer
    {
        /// <summary>
        /// This key is what the value is stored under; renaming it makes earlier saved choices
        /// unreadable, so the getter falls back to the default.
        /// </summary>
        private const string convertConstParamsString = "convert_const_params_to_csharp_in_params";

        /// <summary>
        /// Not cached: every read goes back to the settings store, so a change saved elsewhere is
        /// seen at once.
        /// </summary>
        public static bool convertConstParams
        {
            get {
                // When no value has been saved yet, true is returned, so constant parameters
                // become C# "in" parameters by default.
                return TorbeLio.getBoolSetting(convertConstParamsString, true);
            }
            set {
                // Setting the property saves the choice straight away; there is no separate save
                // step.
                TorbeLio.saveSetting(convertConstParamsString, value);
            }
        }
    }
}

/// <summary>
/// None is last, so it is not the default value of a NamingCase field; its zero value is
/// LowerCamelCase.
/// </summary>
public enum NamingCase
{
    LowerCamelCase,
    UpperCamelCase,
    SnakeCase,
    AllCaps,
    None
}

#if ENUM_COPIES // twin of CodeVersion (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
internal enum AccessScope
{
    OriginalCode,
    ConvertedCode
}
#endif

internal enum NameConflictType
{
    None,
    MemberSameNameAsEnclosingType,
    MemberNamedSameAsNestedType,
    FieldSameNameAsClassMethod,
    MethodSameNameAsChangedMethodName
}

internal enum ConditionalBlockPhase
{
    HeaderState,
    WaitingForClosingBrace
}

internal enum CollectionKind
{
    ListType,
    DictionaryType,
    ArrayType
}

internal enum MemberCategory
{
    None,
    Fields,
    Methods,
    Properties
}

public enum DeclaredTypeCategory
{
    ClassType,
    InterfaceType,
    EnumType,
    DelegateType,
    None
}

public enum SourceLanguage
{
    VBCode,
    CPlusCode,
    JavaCode,
    CSharpCode,
    PythonCode,
    FooCode
}

public enum CommentingOption
{
    Note,
    Warning,
    ToDo
}

internal enum StlCollectionType
{
    None,
    STLVector,
    STLMap,
    STLUnorderedMap,
    STLLinkedList,
    STLStack,
    STLQueue,
    STLDeque,
    STLSet,
    STLUnorderedSet
}

internal enum IndexedObjectType
{
    ArrayObjectType,
    GenericTypeWithIndexer,
    NonGenericTypeWithIndexer,
    None
}

internal interface ISourceLine
{
    int LineNumber
    {
        get;
    }
    string LineText
    {
        get;
    }
}

/// <summary>
/// UnknownBlock is first, so an unset CodeBlockType reads as unknown rather than as a real block
/// kind.
/// </summary>
internal enum CodeBlockType
{
    UnknownBlock,
    ConvertedLockBlock,
    ExternBlock,
    ExceptBlock,
    NamespaceBlock,
    ClassBlock,
    EnumBlock,
    InterfaceBlock,
    MethodBlock,
    GetBlock,
    SetBlock,
    IfBlock,
    ElseIfBlock,
    ElseBlock,
    SwitchBlock,
    DoWhileBlock,
    WhileBlock,
    ForBlock,
    TryBlock,
    CatchBlock
}

internal enum HelperClass
{
    None,
    ArrayHelper,
    StringFunctionsHelper,
    VectorHelper,
    RandomNumbersHelper,
    ConsoleInput,
    ConversionHelper
}

/// <summary>
/// Members are listed in the order of the named stages, with None as the unset value.
/// </summary>
internal enum ResolutionStage
{
    None,
    TypesAndStaticMembers,
    BaseClasses,
    Members,
    BaseClassMembers,
    FieldInitializers
}

internal enum TypeClassification
{
    None,
    FundamentalType,
    EnumType,
    TemplateTypeParameter,
    ClassicUserDefinedType,
    FunctionPointerType
}

internal enum DeclarationKind
{
    Other,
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

public enum StringLiteralStyle
{
    VerbatimString,
    RawStringLiteral
}

internal enum InheritanceAccess
{
    NotApplicable,
    PrivateInheritance,
    PublicInheritance,
    ProtectedInheritance
}
