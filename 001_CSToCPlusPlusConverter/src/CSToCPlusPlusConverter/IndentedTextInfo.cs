/*
 * Stores one line of text split into original, trimmed and leading parts and its indentation, with
 * a processed flag that callers can set and clear.
 */
namespace CSToCPlusPlusConverter
{
    internal sealed class IndentedTextInfo
    {
        public     readonly string OriginalText;
        public     readonly string TrimmedText;
        public     readonly string LeadingText;
        public     readonly string Indentation;
        public     readonly int IndentationWidth;
        public bool IsProcessed { get; private set; }

        public IndentedTextInfo(string originalText, string trimmedText, string leadingText, string indentation)
        {
            OriginalText = originalText;
            TrimmedText = trimmedText;
            LeadingText = leadingText;
            Indentation = indentation;

            // Empty indentation leaves IndentationWidth at 0 without calling
            // IndentationHelper.GetWidth; a null indentation throws at Length.
            if (indentation.Length > 0)
            {
                IndentationWidth = IndentationHelper.GetWidth(indentation);
            }
        }

        public void SetProcessed(bool isProcessed)
        {
            IsProcessed = isProcessed;
        }
    }
}
