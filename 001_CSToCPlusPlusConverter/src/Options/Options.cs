/*
 * Exposes conversion settings as static properties, each reading and writing a value under a fixed
 * string key through TorbeLio and supplying a default when the key yields nothing. The event
 * option's getter first moves any value stored under an older key to the current key, so reads and
 * writes afterwards use one key. The file also declares the enums and the line-info interface that
 * describe code categories, scopes and block kinds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.IsolatedStorage;

namespace CSharpToCPlusPlus.Options
{
    internal static class AssemblyOptions
    {
        /// <summary>
        /// Name-to-value table handed to GetEnum with the default name; it holds exactly the two
        /// AssemblySource members, keyed by their own names.
        /// </summary>
        private static readonly Dictionary<string, AssemblySource> AssemblySourceValues = new Dictionary<string, AssemblySource> {{ "DotNetFramework", AssemblySource.DotNetFramework }, { "DotNetCore", AssemblySource.DotNetCore }};

        #region Private constants

        /// <summary>
        /// Key strings identify each setting, so renaming one makes earlier stored values
        /// unreachable and the getter falls back to its default.
        /// </summary>
        private const string ConvertAssemblyInfoAttributesKey = "convert_assemblyinfo_attributes_to_fields";
        private const string BypassAssemblyResolutionDialogsKey = "bypass_assembly_resolution_dialogs";
        private const string AssemblySourceKey = "assembly_source_for_snippet_and_folder_conversion";

        #endregion

        #region Public properties

        public static bool ConvertAssemblyInfoAttributesToFields
        {
            // Defaults to false when nothing is stored under the key.
            get { return TorbeLio.GetBoolean(ConvertAssemblyInfoAttributesKey, false); }
            set { TorbeLio.SetBoolean(ConvertAssemblyInfoAttributesKey, value); }
        }

        public static bool BypassAssemblyResolutionDialogs
        {
            get { return TorbeLio.GetBoolean(BypassAssemblyResolutionDialogsKey, false); }
            set { TorbeLio.SetBoolean(BypassAssemblyResolutionDialogsKey, value); }
        }

        public static AssemblySource AssemblySourceForSnippetAndFolderConversion
        {
            // The default is passed as the name "DotNetFramework", which is a key in
            // AssemblySourceValues, not as an enum value.
            get { return TorbeLio.GetEnum<AssemblySource>(AssemblySourceKey, "DotNetFramework", AssemblySourceValues); }
            set { TorbeLio.SetEnum<AssemblySource>(AssemblySourceKey, value); }
        }

        #endregion
    }

    internal static class EventOptions
    {
        #region Private constants

        private const string ConvertEventsKey = "convert_events";

        #endregion

        #region Public properties

        public static bool ConvertEvents
        {
            get
            {
                // "missing" marks the older key as absent, so a stored string equal to that word
                // is treated as no value.
                string convertEvents = TorbeLio.GetString("convert_events_to_native_cplusplus", "missing");

                if (convertEvents != "missing")
                {
                    // Removing the older key before writing the new one means the migration runs
                    // once; later reads get "missing" and skip this block.
                    TorbeLio.RemoveSetting("convert_events_to_native_cplusplus");
                    // Convert.ToBoolean on a string accepts "True" or "False", ignoring case and
                    // surrounding spaces, and throws FormatException for other text.
                    TorbeLio.SetBoolean(ConvertEventsKey, Convert.ToBoolean(convertEvents));
                }

                // Defaults to true, unlike the assembly flags, which default to false.
                return TorbeLio.GetBoolean(ConvertEventsKey, true);
            }
            set { TorbeLio.SetBoolean(ConvertEventsKey, value); }
        }

        #endregion
    }
}

/// <summary>
/// None is the last member here, so default(BracketType) is Round, not None.
/// </summary>
internal enum BracketType {Round, Square, Curly, Angle, None}

internal enum VariableScope {Local, ClassLevel, Global}

/// <summary>
/// None is the first member and therefore the value of default(BuiltInType).
/// </summary>
internal enum BuiltInType {None, Int, Long, Short, Byte, SByte, Double, Float, Decimal, Char, String, Boolean, UnsignedInt, UnsignedLong, UnsignedShort, IntPtr, UIntPtr, Date, Object}

internal enum CollectionCategory {ListType, DictionaryType, ArrayType}

internal enum TypeCategory {ClassType, DotNetStructType, InterfaceType, EnumType, DelegateType, RecordType, None}

internal enum CollectionKind {GenericList, DictionaryType, DictionaryKeyCollectionType, DictionaryValueCollectionType, OtherType}

internal enum FieldInitializationOption {ReadOnlyInstanceFields, AllInstanceFields, None}

internal enum StringTypeOption {StdString, StdWString, StdU16String, StdU32String}

internal enum HeaderParseState {HeaderState, WaitingForClosingBrace}

internal enum AssemblySource {DotNetFramework, DotNetCore}

internal enum CodeLocation {SampleLocation, FileLocation}

internal enum NamingConvention {LowerCamelCase, UpperCamelCase, SnakeCase, AllCaps, None}

internal enum ControlBlockType {NoBlock, IfBlock, ElseIfBlock, ForBlock, WhileBlock, DoWhileBlock, SwitchBlock, OtherBlock}

internal enum ConversionCommentType {Note, Warning, ToDo}

internal enum ScopeRelation {SameScope, SecondIsOutsideOfFirst, SecondIsNestedWithinFirst}

/// <summary>
/// Pairs a line's number with its text.
/// </summary>
internal interface ILineInfo 
{
    int LineNumber {get;}

    string LineText {get;}
}

internal enum CodeOrigin {UserCode, CustomAssemblyCode, SystemAssemblyCode}

internal enum MemberCategory {None, Fields, Methods, Properties}

internal enum IdentifierKind {PrivateField, NonPrivateField, Method, Local, None}

internal enum CodeLanguage {VBCode, CPlusCode, JavaCode, CSharpCode, PythonCode, FooCode}

internal enum CodeVersion {OriginalCode, ConvertedCode}

internal enum HelperClassType {None, EventSimulation, StringHelper, StringBuilderHelper, FileSystem, ExceptionHelper, FloatingPointToIntegerHelper, BankersRounding, VectorHelper, MainFunction, DisposableInterface, ConversionHelper, CollectionHelper}

internal enum RegionHandling {CommentRegion, RemoveRegion, ConvertToVisualCPlusFormat, ConvertToIfNDefBlock}

/// <summary>
/// Members take the values 0 to 10 in declared order, so comparing two of them numerically follows
/// this listing order.
/// </summary>
internal enum OperatorPrecedence {UnaryOps, MultiplicativeOrHigher, VBIntegerDivisionOrHigher, VBModulusOrHigher, AdditiveOrHigher, BitShiftsOrHigher, RelationalOrHigher, EqualityOrHigher, BitwiseOrHigher, LogicalOrHigher, None}

internal enum IndexerTargetType {ArrayObjectType, GenericTypeWithIndexer, NonGenericTypeWithIndexer, None}

internal enum NameConflictType {None, MemberSameNameAsEnclosingType, FieldSameNameAsClassMethod, MethodSameNameAsChangedMethodName}

/// <summary>
/// UnknownBlock is the first member and so the default value of any BlockType variable.
/// </summary>
internal enum BlockType {UnknownBlock, CheckedBlock, UncheckedBlock, FixedBlock, LockBlock, UsingBlock, NamespaceBlock, ClassBlock, StructBlock, EnumBlock, InterfaceBlock, MethodBlock, PropertyBlock, OperatorBlock, IfBlock, ElseIfBlock, ElseBlock, SwitchBlock, DoWhileBlock, WhileBlock, ForBlock, ForEachBlock, GetBlock, SetBlock, TryBlock, CatchBlock, FinallyBlock}

/// <summary>
/// Other is the first member and so the default for a LineType field that is never assigned.
/// </summary>
internal enum LineType {Other, AbstractMethodHeader, PartialMethodDefinition, AutomaticProperty, APIDeclaration, DelegateDeclaration, MethodHeader, ClassHeader, StructureHeader, InterfaceHeader, EnumHeader, RecordHeader, EventDeclaration, ExplicitEventHeader, FieldDeclaration, UsingDirective, NamespaceStatement}

internal enum EventHandlerStatementType {AddHandlerStatement, RemoveHandlerStatement}
