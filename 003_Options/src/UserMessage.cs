/*
 * A message shown to the user, with a severity and a standalone flag. MessageFullText prefixes the
 * text with the lead text that Options sets for its severity.
 */
using System;

public partial class UserMessage
{
    private readonly string Text;
    public readonly UserMessageType Severity;
    public readonly bool Standalone;

    public UserMessage(string text, UserMessageType severity, bool standalone)
    {
        this.Text = text;
        this.Severity = severity;
        this.Standalone = standalone;
    }

    public override string ToString()
    {
        return Text + " (" + Severity.ToString() + ")";
    }

    /// <summary>
    /// Lowercases the enum name up to its first underscore and appends "_display_message". Example:
    /// CinHex gives "cinhex_display_message", while a leading underscore (index 0) keeps the whole
    /// name.
    /// </summary>
    public static string DisplayCallBackName(MessageCode messageCode)
    {
        string name = messageCode.ToString();
        int loc = name.IndexOf('_');
        if (loc > 0)
            name = name.Substring(0, loc);
        return name.ToLower() + "_display_message";
    }

    public string MessageFullText
    {
        get
        {
            switch (Severity)
            {
                case UserMessageType.Note: return Options.Instance.CommentNoteLeadText + Text;
                case UserMessageType.Warning: return Options.Instance.CommentWarningLeadText + Text;
                case UserMessageType.ToDo: return Options.Instance.CommentToDoLeadText + Text;
                default: return "";
            }
        }
    }
}
