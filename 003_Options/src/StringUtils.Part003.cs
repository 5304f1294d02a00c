using System;
using System.Linq;

// Members of the string helper library that the files of part 003 call.
internal static partial class StringUtils
{
    public static bool EndsWithChar(string text, char end) => text.Length > 0 && text[text.Length - 1] == end;
    public static string Normalize(string text) => string.Concat(text.Where(c => !char.IsWhiteSpace(c)));

    /// <summary>
    /// The index of word standing as a whole word in text from start, or -1.
    /// </summary>
    public static int IndexOfWord(string text, string word, int start, bool matchCase)
    {
        for (int i = text.IndexOf(word, start, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase); i > -1;
            i = text.IndexOf(word, i + 1, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
        {
            if ((i == 0 || !IsWordChar(text[i - 1])) && (i + word.Length == text.Length || !IsWordChar(text[i + word.Length])))
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The token at index: a run of word characters, or one other non-blank character.
    /// </summary>
    public static string GetToken(string text, int index)
    {
        int position = 0;
        for (int count = 0; ; count++)
        {
            while (position < text.Length && char.IsWhiteSpace(text[position]))
                position++;
            if (position == text.Length)
                return "";
            int end = position + 1;
            if (IsWordChar(text[position]))
                while (end < text.Length && IsWordChar(text[end]))
                    end++;
            if (count == index)
                return text.Substring(position, end - position);
            position = end;
        }
    }

    public static string RemoveWhitespace(string text) => string.Concat(text.Where(c => !char.IsWhiteSpace(c)));
}
