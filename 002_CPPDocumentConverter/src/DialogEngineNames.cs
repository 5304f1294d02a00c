// The names that 002's dialogs, the engine's message list (Messages) and include list (IncludeProcessing) call for other classes.
global using Message = ConversionNote;
global using MessageType = NoteCategory;
global using Severity = NoteCategory;
global using ConversionProblem = ConversionNote;
global using ConversionDescription = MessageItem;
global using MessageDefinitions = Messages;
global using TextSearch = StringUtils;
global using ParenthesisHelper = StringUtils;
global using Log = Tracer;
global using CommentStrings = CPlusPlusToCSharpConverter.CommentSymbols;
global using HelpWindow = Common;
global using HelpTopics = Common;
using System.Collections.Generic;

/// <summary>
/// One conversion message: its text, its kind, and whether the original line is echoed after it.
/// </summary>
public sealed partial class MessageItem
{
    public MessageItem(string text, MessageType type, bool includeOriginalLine)
    {
        Text = text;
        Type = type;
        IncludeOriginalLine = includeOriginalLine;
    }

    public string Text { get; }
    public MessageType Type { get; }
    public MessageType Category => Type;
    public bool IncludeOriginalLine { get; }

    /// <summary>
    /// The user setting that holds whether the message is shown.
    /// </summary>
    public static string GetSettingKey(Message message) => "show_message_" + message;

    public override string ToString() => Text;
}

public static partial class Messages
{
    /// <summary>
    /// The message of every conversion, then the messages of this converter.
    /// </summary>
    internal static void Load(Dictionary<Message, MessageItem> messagesList)
    {
        LoadMessagesList(messagesList);
        ConverterDlls.LoadConversionDescriptions(messagesList);
        ConversionNotes.AddNotes(messagesList);
    }
}

/// <summary>
/// The method that an assigned object is copied through, named in the conversion messages.
/// </summary>
internal static class VBDefaultConstructorNames
{
    public const string CopyFromMethod = CodeAnalysis.CopyMethodName;
}


public static partial class CommentHelper
{
    /// <summary>
    /// Removes a /// comment from the end of the line.
    /// </summary>
    public static void RemoveTripleForwardSlashComments(ref string line)
    {
        int index = line.IndexOf("///");
        if (index > -1)
        {
            line = line.Substring(0, index).TrimEnd();
        }
    }
}

internal static partial class StringUtils
{
    public static bool StartsWith(string text, string start) => StartsWithString(text, start);

    public static int IndexOf(string text, string find, int start, bool matchCase, bool ordinal) => IndexOfWholeWord(text, find, start, matchCase);

    /// <summary>
    /// The text with the character at index replaced by replacement.
    /// </summary>
    public static string RemoveChar(string text, int index, char replacement) => text.Substring(0, index) + replacement + text.Substring(index + 1);

    public static string Replace(string text, int start, int length, char replacement) => ReplaceAt(text, start, length, replacement.ToString());

    public static int FindClosingParenth(string text, int open) => Brackets.FindClosingBracket(text, open);

    /// <summary>
    /// The last occurrence of find before start; without start, in the whole text.
    /// </summary>
    public static int LastIndexBefore(string text, string find, int start = -1) => LastIndexOfString(text, find, start, true);
}

internal static partial class Tracer
{
    public static void Trace(string step) => Write(step);
}

namespace Options
{
    internal static partial class Instance
    {
        public static string CSNoteCommentPrefix => MessagePrefixes.NotePrefix;
        public static string CSWarningCommentPrefix => MessagePrefixes.WarningPrefix;
        public static string CSTaskCommentPrefix => MessagePrefixes.TaskPrefix;
    }

    /// <summary>
    /// The C++ source options under the names that the C# miscellaneous options dialog uses.
    /// </summary>
    internal static class CppSource
    {
        public static bool ExpandMacrosInline { get => CppConversionOptions.ExpandMacros; set => CppConversionOptions.ExpandMacros = value; }
        public static bool IncludeCommentedDefineMacro { get => CppConversionOptions.IncludeCommentedDefineMacros; set => CppConversionOptions.IncludeCommentedDefineMacros = value; }
        public static bool DetectCopyAssignmentOrConstruction { get => CppConversionOptions.DetectCopyAssignmentOrConstruction; set => CppConversionOptions.DetectCopyAssignmentOrConstruction = value; }
        public static bool TrueFalseMacrosToBoolLiterals { get => CppConversionOptions.ConvertTrueFalseMacrosToBoolLiterals; set => CppConversionOptions.ConvertTrueFalseMacrosToBoolLiterals = value; }
        public static bool ConvertBOOLTypedefToBool { get => CppConversionOptions.ConvertBoolTypedefToBoolean; set => CppConversionOptions.ConvertBoolTypedefToBoolean = value; }
        public static bool ConvertCharacterPointersToStrings { get => CppConversionOptions.ConvertCharPointersToStrings; set => CppConversionOptions.ConvertCharPointersToStrings = value; }
        public static bool ConvertCharacterArraysToStrings { get => CppConversionOptions.ConvertCharArraysToStrings; set => CppConversionOptions.ConvertCharArraysToStrings = value; }
        public static bool AssumeUsingNamespaceStdForSnippets { get => CppConversionOptions.AssumeUsingNamespaceStdForSnippets; set => CppConversionOptions.AssumeUsingNamespaceStdForSnippets = value; }
        public static string FileExtensions { get => CppConversionOptions.FileExtensions; set => CppConversionOptions.FileExtensions = value; }
    }

    public static partial class Output
    {
        public static bool AccumulateFreeFunctionsAndFieldsInSingleFile { get => CSharpStructureOptions.KeepGlobalsInASingleFile; set => CSharpStructureOptions.KeepGlobalsInASingleFile = value; }
        public static bool CombineNamespaces { get => CSharpStructureOptions.CombineNestedNamespaces; set => CSharpStructureOptions.CombineNestedNamespaces = value; }
        public static bool ConvertPublicFieldsToAutoProps { get => CSharpStructureOptions.ConvertPublicFieldsToAutoProperties; set => CSharpStructureOptions.ConvertPublicFieldsToAutoProperties = value; }
        public static string DefaultNamespace { get => CSharpStructureOptions.DefaultNamespace; set => CSharpStructureOptions.DefaultNamespace = value; }
    }

    internal static class Parameters
    {
        public static bool CSharpInParams { get => ConstUsageFixer.convertConstParams; set => ConstUsageFixer.convertConstParams = value; }
    }

    internal static class Declarations
    {
        public static bool UseTargetTypedNew { get => CSharpOutputOptions.UseTargetTypedNew; set => CSharpOutputOptions.UseTargetTypedNew = value; }
    }

    internal static partial class General
    {
        public static bool ConflictRenamingTagIsSuffix { get => ConflictRenamingUseSuffix; set => ConflictRenamingUseSuffix = value; }
    }
}

namespace CPlusPlusToCSharpConverter
{
    internal static partial class CommentSymbols
    {
        public const string CSConversionComment = DoubleSlash;
    }

    public static partial class App
    {
        public static readonly bool IsUnitTesting = false;
        public static readonly bool ConvertingToCLI = false;

        /// <summary>
        /// The source line that the engine converts now, echoed after its conversion messages.
        /// </summary>
        public static string CurrentLineBeingConverted { get; set; }

        /// <summary>
        /// Whether an ignored #define macro's line goes with its message (the miscellaneous options' choice).
        /// </summary>
        public static bool IgnoreNonDeterminableMacros => Options.CppConversionOptions.IncludeCommentedDefineMacros;
    }
}

internal sealed partial class ClassAndNamespace
{
    /// <summary>
    /// The /* */ comment of the text that holds the marker, from its opening to past its closing delimiter.
    /// </summary>
    public bool FindMarkedBlockComment(string text, string marker, out int start, out int end)
    {
        start = text.IndexOf("/*");
        end = start < 0 ? -1 : text.IndexOf("*/", start + 2);
        int markerIndex = start < 0 ? -1 : text.IndexOf(marker, start);
        if (end < 0 || markerIndex < 0 || markerIndex > end)
        {
            start = end = -1;
            return false;
        }
        end += 2;
        return true;
    }

    /// <summary>
    /// The // comment of the text that holds the marker, to the end of the text.
    /// </summary>
    public bool FindMarkedLineComment(string text, string marker, out int start, out int end)
    {
        start = text.IndexOf("//");
        end = text.Length;
        if (start < 0 || text.IndexOf(marker, start) < 0)
        {
            start = end = -1;
            return false;
        }
        return true;
    }
}

internal static partial class Settings
{
    public static IReadOnlyList<string> TypesToConvertToStructs => WelvaRex.TypesConvertingToStructs;
    public static void SetTypesToConvertToStructs(List<string> types) => WelvaRex.SetTypesConvertingToStructs(types);
}

internal static partial class Common
{
    public static void HelpAnchor(string anchor) => ShowHelp(anchor);
}

