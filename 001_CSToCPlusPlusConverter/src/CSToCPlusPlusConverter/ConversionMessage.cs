/*
 * Wraps a message text with its category and a disabled flag, and renders it either for display
 * with the category appended, or as comment text prefixed by category.
 */
namespace CSToCPlusPlusConverter
{
    public sealed class ConversionMessage
    {
        private readonly string _text;
        public readonly MessageCategory Category;
        public readonly bool IsDisabled;

        public ConversionMessage(string text, MessageCategory category, bool isDisabled)
        {
            _text = text;
            Category = category;
            IsDisabled = isDisabled;
        }

        public override string ToString()
        {
            return _text + " (" + Category.ToString() + ")";
        }
    
        /// <summary>
        /// Keeps the enum name up to its first underscore if one appears past position zero,
        /// lowercases it and appends a suffix; a value named Abc_Def gives "abc_display_message".
        /// </summary>
        public static string GetDisplayOptionName(MessageType messageType)
        {
            string prefix = messageType.ToString();
            int index = prefix.IndexOf('_');
            if (index > 0)
                prefix = prefix.Substring(0, index);

            return prefix.ToLower() + "_display_message";
        }
    
        public string CommentText
        {
            get
            {
                switch (Category)
                {
                    case MessageCategory.Note:
                        return Options.CommentSettings.NotePrefix + _text;
                    case MessageCategory.Warning:
                        return Options.CommentSettings.WarningPrefix + _text;
                    case MessageCategory.Task:
                        return Options.CommentSettings.TaskPrefix + _text;
                    // Categories other than note, warning or task give an empty string, so no
                    // comment text results.
                    default:
                        return "";
                }
            }
        }
    }
}
