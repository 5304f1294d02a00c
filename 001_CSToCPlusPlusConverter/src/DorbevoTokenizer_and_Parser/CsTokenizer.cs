namespace DorbevoTokenizer_and_Parser
{
    internal static class CsTokenizer
    {
        /// <summary>
        /// True for a C# identifier: a letter, '_' or a leading '@', then letters, digits or '_'.
        /// </summary>
        public static bool IsIdentifier(string text)
        {
            int start = text.StartsWith("@") ? 1 : 0;
            if (text.Length == start || !(char.IsLetter(text[start]) || text[start] == '_'))
            {
                return false;
            }
            for (int i = start + 1; i < text.Length; i++)
            {
                if (!char.IsLetterOrDigit(text[i]) && text[i] != '_')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
