// The names that the engine's message list (Messages) and include list (IncludeProcessing) call for other classes.
global using Message = ConversionNote;
global using MessageType = CSharpToCPlusPlus.CommentKind;
global using MessageDefinitions = Messages;
global using TextSearch = StringUtils;
global using ParenthesisHelper = StringUtils;
global using Log = Tracer;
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
    public bool IncludeOriginalLine { get; }

    /// <summary>
    /// The user setting that holds whether the message is shown.
    /// </summary>
    public static string GetSettingKey(Message message) => "ShowMessage" + message;

    public override string ToString() => Text;
}

public static partial class Messages
{
    internal static void Load(Dictionary<Message, MessageItem> messagesList) => LoadMessagesList(messagesList);
}

/// <summary>
/// The marker that starts each comment the converter adds.
/// </summary>
internal static class CommentStrings
{
    public const string CSConversionComment = "//";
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
    public static bool StartsWith(string text, string start) => _g2985(text, start);

    public static int IndexOf(string text, string find, int start, bool matchCase, bool ordinal) => _g3055(text, find, start, matchCase);

    /// <summary>
    /// The text with the character at index replaced by replacement.
    /// </summary>
    public static string RemoveChar(string text, int index, char replacement) => text.Substring(0, index) + replacement + text.Substring(index + 1);

    public static string Replace(string text, int start, int length, char replacement) => Copyright_LorriVik_g2981(text, start, length, replacement.ToString());

    public static int FindClosingParenth(string text, int open) => _g165._g173(text, open);

    /// <summary>
    /// The last occurrence of find before start; without start, in the whole text.
    /// </summary>
    public static int _g2992(string text, string find, int start = -1) => _g3058(text, find, start, true);
}

internal static partial class Tracer
{
    public static void Trace(string step) => Write(step);
}

namespace Options
{
    internal static partial class Instance
    {
        public static string CSNoteCommentPrefix => Copyright_LorriVik_g251.Copyright_LorriVik_g266;
        public static string CSWarningCommentPrefix => Copyright_LorriVik_g251._g268;
        public static string CSTaskCommentPrefix => Copyright_LorriVik_g251._g270;
    }
}

namespace CPlusPlusToCSharpConverter
{
    public static partial class App
    {
        public static readonly bool IsUnitTesting = false;
        public static readonly bool ConvertingToCLI = false;

        /// <summary>
        /// The source line that the engine converts now, echoed after its conversion messages.
        /// </summary>
        public static string CurrentLineBeingConverted { get; set; }
    }
}
