/// <summary>
/// Matching brackets in a line of code: string and character literals are skipped.
/// </summary>
internal static partial class Brackets
{
    private const string Opening = "([{<", Closing = ")]}>";

    /// <summary>
    /// The index of the bracket that matches the one at position, searching forward for a closing
    /// bracket or back for an opening one, or -1.
    /// </summary>
    private static int Match(string text, int position)
    {
        if (position < 0 || position >= text.Length)
        {
            return -1;
        }
        int kind = Opening.IndexOf(text[position]);
        bool forward = kind > -1;
        if (!forward)
        {
            kind = Closing.IndexOf(text[position]);
            if (kind == -1)
            {
                return -1;
            }
        }
        char same = forward ? Opening[kind] : Closing[kind], other = forward ? Closing[kind] : Opening[kind];
        int depth = 0, step = forward ? 1 : -1;
        char quote = '\0';
        for (int i = position; i >= 0 && i < text.Length; i += step)
        {
            char c = text[i];
            if (quote != '\0')
            {
                if (c == quote && (i == 0 || text[i - 1] != '\\'))
                {
                    quote = '\0';
                }
            }
            else if (c == '"' || (c == '\'' && kind != 3))
            {
                quote = c;
            }
            else if (c == same)
            {
                depth++;
            }
            else if (c == other && --depth == 0)
            {
                return i;
            }
        }
        return -1;
    }

    public static int FindClosingBracket(string text, int open) => Match(text, open);

    public static int FindOpeningBracket(string text, int close) => Match(text, close);

    public static int FindOpening(string text, int close) => Match(text, close);

    public static int FindClosing(string text, int open) => Match(text, open);

    public static int FindClosingAngle(string text, int open) => Match(text, open);

    public static int FindOpeningAngle(string text, int close) => Match(text, close);

    /// <summary>
    /// The trimmed text between the bracket at open and its match (or the given close), or "".
    /// </summary>
    public static string GetBracketContents(string text, int open, int close = -2)
    {
        if (close == -2)
        {
            close = Match(text, open);
        }
        return open < 0 || close <= open ? "" : text.Substring(open + 1, close - open - 1).Trim();
    }

    /// <summary>
    /// The opening bracket of that kind which encloses position, or -1.
    /// </summary>
    public static int FindEnclosingBracket(string text, int position, BracketType kind)
    {
        int depth = 0;
        for (int i = position - 1; i >= 0 && i < text.Length; i--)
        {
            if (text[i] == Closing[(int)kind])
            {
                depth++;
            }
            else if (text[i] == Opening[(int)kind] && depth-- == 0)
            {
                return i;
            }
        }
        return -1;
    }

    public static bool IsInsideBrackets(string text, int position, BracketType kind) => FindEnclosingBracket(text, position, kind) > -1;

    public static bool IsInsideBrackets(string text, int position, BracketType kind, out int open) => (open = FindEnclosingBracket(text, position, kind)) > -1;
}
