/*
 * Finds matching pairs of round, square, curly and angle brackets in a line of source text,
 * forwards and backwards, and uses those matches to extract enclosed text, follow chains of
 * adjacent groups such as "[1][2]", measure nesting, and decide whether an angle pair is a type
 * argument list. The forward finders jump between stop characters with IndexOfAny, recurse into
 * nested groups of other kinds, and hand quotes to QuoteAwareText to move past literals. The
 * backward finders step between openers and closers that QuoteAwareText.LastIndexOfOutsideLiterals
 * reports. Results are indices into the same string, or -1 when there is no match. The only state
 * is four readonly stop arrays, and several branches read App flags, so the language mode changes
 * what matches and what counts as type arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal static class BracketMatcher
{
    #region Methods to return text between the character at p1 and its matching character.

    /// <summary>
    /// Each stop array holds all four openers, the closer of its own kind, '"' and, unless
    /// App.IgnoresCharLiterals, the apostrophe. IndexOfAny halts only on these, and each finder
    /// decides per character whether to recurse, change depth, jump past a literal or just move on.
    /// </summary>
    private static readonly char[] _roundStops;
    private static readonly char[] _angleStops;
    private static readonly char[] _squareStops;
    private static readonly char[] _curlyStops;

    /// <summary>
    /// The arrays are fixed once, when the type is first used, from App.IgnoresCharLiterals. The
    /// finders still test the flag on every apostrophe, so the arrays and those tests agree only
    /// while the flag keeps its first value.
    /// </summary>
    static BracketMatcher()
    {
        if (App.IgnoresCharLiterals)
        {
            _roundStops = new char[] { '(', '{', '[', '<', ')', '"' };
            _angleStops = new char[] { '(', '{', '[', '<', '>', '"' };
            _squareStops = new char[] { '(', '{', '[', '<', ']', '"' };
            _curlyStops = new char[] { '(', '{', '[', '<', '}', '"' };
        }
        else
        {
            _roundStops = new char[] { '(', '{', '[', '<', ')', '"', '\'' };
            _angleStops = new char[] { '(', '{', '[', '<', '>', '"', '\'' };
            _squareStops = new char[] { '(', '{', '[', '<', ']', '"', '\'' };
            _curlyStops = new char[] { '(', '{', '[', '<', '}', '"', '\'' };
        }
    }

    // The text between 2 parentheses, brackets, curly-brackets, or angle-brackets.
    [DebuggerStepThrough]
    public static string GetTextBetween(string s, int p1)
    {
        // An opener on the last character cannot have a closer after it, so p1 must be at most
        // s.Length - 2.
        if (p1 == -1 || p1 > s.Length - 2)
            return "";
        int indexOfMatch;
        switch (s[p1])
        {
            case '<':
                indexOfMatch = FindClosingAngle(s, p1);
                break;
            case '{':
                indexOfMatch = FindClosingCurly(s, p1);
                break;
            case '(':
                indexOfMatch = FindClosingRound(s, p1);
                break;
            case '[':
                indexOfMatch = FindClosingSquare(s, p1);
                break;
            default:
                return "";
        }
        // The result excludes both brackets: for "f(a(b)c)" with p1 = 1 the match is 7, so
        // Substring(2, 5) gives "a(b)c". An empty pair such as "()" gives "".
        if (indexOfMatch > -1)
            return s.Substring(p1 + 1, indexOfMatch - p1 - 1);
        return "";
    }

    /// <summary>
    /// Uses the caller's p1 and p2 without checking which characters are there, for example indices
    /// already found by FindMatch. If either is -1 the result is "".
    /// </summary>
    [DebuggerStepThrough]
    public static string GetTextBetween(string s, int p1, int p2)
    {
        if (p1 > -1 && p2 > -1)
            return s.Substring(p1 + 1, p2 - p1 - 1);
        return "";
    }
    
    // The trimmed text between 2 parentheses, brackets, curly-brackets, or angle-brackets.
    public static string GetTrimmedTextBetween(string s, int p1)
    {
        if (p1 == -1 || p1 > s.Length - 2)
            return "";
        int indexOfMatch;
        switch (s[p1])
        {
            case '<':
                indexOfMatch = FindClosingAngle(s, p1);
                break;
            case '{':
                indexOfMatch = FindClosingCurly(s, p1);
                break;
            case '(':
                indexOfMatch = FindClosingRound(s, p1);
                break;
            case '[':
                indexOfMatch = FindClosingSquare(s, p1);
                break;
            default:
                return "";
        }
        if (indexOfMatch > -1)
        {
            // Only the space character is trimmed, not tabs. The forward scan finds the first
            // non-space after the opener and the backward scan finds the last non-space before the
            // closer, each staying inside the pair.
            int p1New = p1 + 1;
            for (int i = p1 + 1; i < indexOfMatch; i++)
            {
                if (s[i] != ' ')
                {
                    p1New = i;
                    break;
                }
            }

            int p2New = indexOfMatch - 1;
            for (int i = indexOfMatch - 1; i > p1; i--)
            {
                if (s[i] != ' ')
                {
                    p2New = i;
                    break;
                }
            }

            // For "( ab )" with p1 = 0 the match is 5, p1New is 2 and p2New is 3, so Substring(2,
            // 2) gives "ab".
            return s.Substring(p1New, 1 + p2New - p1New);
        }
        return "";
    }

    /// <summary>
    /// Trims the same way as the overload above, but takes the closing index from the caller
    /// instead of looking for a match.
    /// </summary>
    public static string GetTrimmedTextBetween(string s, int p1, int p2)
    {
        if (p1 > -1 && p2 > -1)
        {
            int p1New = p1 + 1;
            for (int i = p1 + 1; i < p2; i++)
            {
                if (s[i] != ' ')
                {
                    p1New = i;
                    break;
                }
            }

            int p2New = p2 - 1;
            for (int i = p2 - 1; i > p1; i--)
            {
                if (s[i] != ' ')
                {
                    p2New = i;
                    break;
                }
            }

            return s.Substring(p1New, 1 + p2New - p1New);
        }
        return "";
    }

    // Returns the index where the match begins.
    // Searches backward starting at p1 - 1.
    [DebuggerStepThrough]
    public static int FindOpeningBackward(string src, int p1, BracketType bracket)
    {
        // Nothing comes before index 0, so p1 below 1 has nothing to search.
        if (p1 < 1)
            return -1;

        // preceedingCount counts closers passed so far and skipCount counts openers passed so far.
        // An opener is returned once the openers passed equal the closers passed, which means it
        // is the first opener not closed before p1. For "(a(b)c" with p1 = 6, the ')' at 4 makes
        // preceedingCount 1, the '(' at 2 is skipped, and 0 is returned.
        int skipCount = 0;
        int preceedingCount = 0;

        if (bracket == BracketType.Round)
        {
            for (int i = p1 - 1; i > -1; i--)
            {
                // Brackets for which QuoteAwareText.IsInLiteral reports true are neither counted
                // nor returned.
                if (src[i] == '(' && !QuoteAwareText.IsInLiteral(src, i))
                {
                    if (skipCount == preceedingCount)
                        return i;
                    skipCount++;
                }
                else if (src[i] == ')' && !QuoteAwareText.IsInLiteral(src, i))
                {
                    preceedingCount++;
                }
            }
        }
        else if (bracket == BracketType.Curly)
        {
            for (int i = p1 - 1; i > -1; i--)
            {
                if (src[i] == '{' && !QuoteAwareText.IsInLiteral(src, i))
                {
                    if (skipCount == preceedingCount)
                        return i;
                    skipCount++;
                }
                else if (src[i] == '}' && !QuoteAwareText.IsInLiteral(src, i))
                {
                    preceedingCount++;
                }
            }
        }
        else if (bracket == BracketType.Square)
        {
            for (int i = p1 - 1; i > -1; i--)
            {
                if (src[i] == '[' && !QuoteAwareText.IsInLiteral(src, i))
                {
                    if (skipCount == preceedingCount)
                        return i;
                    skipCount++;
                }
                else if (src[i] == ']' && !QuoteAwareText.IsInLiteral(src, i))
                {
                    preceedingCount++;
                }
            }
        }
        else if (bracket == BracketType.Angle)
        {
            for (int i = p1 - 1; i > -1; i--)
            {
                if (src[i] == '<' && !QuoteAwareText.IsInLiteral(src, i))
                {
                    if (skipCount == preceedingCount)
                        return i;
                    skipCount++;
                }
                else if (src[i] == '>' && !QuoteAwareText.IsInLiteral(src, i))
                {
                    preceedingCount++;
                }
            }
        }

        // This is also the result for BracketType.None or any other value, since no branch above
        // runs.
        return -1;
    }

    // The index of the character matching the opening character at p1, or -1.
    public static int FindMatch(string s, int p1)
    {
        // Same guard as GetTextBetween: -1, an index that leaves no room for a closer, or a
        // character that is not an opener all give -1.
        if (p1 == -1 || p1 > s.Length - 2)
            return -1;
        switch (s[p1])
        {
            case '{':
                return FindClosingCurly(s, p1);
            case '(':
                return FindClosingRound(s, p1);
            case '[':
                return FindClosingSquare(s, p1);
            case '<':
                return FindClosingAngle(s, p1);
            default:
                return -1;
        }
    }

    /// <summary>
    /// Starts at depth 1 for the opener at p1. '&lt;' adds a level and '&gt;' removes one, and the
    /// '&gt;' that brings depth to 0 is returned. Round, curly and square groups are skipped whole
    /// through their own finders, so an '&gt;' inside "(a &gt; b)" is not counted. An unclosed
    /// literal or nested group makes the whole search return -1.
    /// </summary>
    private static int FindClosingAngle(string s, int p1)
    {
        int depth = 1;
        int pos = p1;
        // pos + 1 < s.Length keeps the IndexOfAny start within the string after pos jumps to the
        // end of a literal or group. Reaching the end without depth 0 falls through to -1.
        while (pos + 1 < s.Length && (pos = s.IndexOfAny(_angleStops, pos + 1)) > -1)
        {
            // Apostrophes are treated as literals only when App.IgnoresCharLiterals is false. pos
            // moves to the index that QuoteAwareText returns, and the next IndexOfAny resumes just
            // after it.
            if (!App.IgnoresCharLiterals && s[pos] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '(')
            {
                // A nested group is matched by its own finder, and pos moves to that group's
                // closer, so brackets of any kind inside it do not change this search's depth.
                int end = FindClosingRound(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '{')
            {
                int end = FindClosingCurly(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '[')
            {
                int end = FindClosingSquare(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '<')
            {
                depth++;
            }
            else if (s[pos] == '>')
            {
                depth--;
                if (depth == 0)
                    return pos;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same scheme as FindClosingAngle with '[' and ']' as the counted pair. '&lt;' is in the stop
    /// set but has no branch here, so the loop just moves past it and angle characters never affect
    /// square matching.
    /// </summary>
    private static int FindClosingSquare(string s, int p1)
    {
        int depth = 1;
        int pos = p1;
        while (pos + 1 < s.Length && (pos = s.IndexOfAny(_squareStops, pos + 1)) > -1)
        {
            if (!App.IgnoresCharLiterals && s[pos] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '(')
            {
                int end = FindClosingRound(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '{')
            {
                int end = FindClosingCurly(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '[')
            {
                depth++;
            }
            else if (s[pos] == ']')
            {
                depth--;
                if (depth == 0)
                    return pos;
            }
        }
        return -1;
    }

    /// <summary>
    /// For "f(a(b)c)" with p1 = 1: '(' at 3 gives depth 2, ')' at 5 gives 1, and ')' at 7 gives 0,
    /// so 7 is returned. '&lt;' stops the scan but is ignored, so a comparison like "(a &lt; b)"
    /// still matches its ')'.
    /// </summary>
    private static int FindClosingRound(string s, int p1)
    {
        int depth = 1;
        int pos = p1;
        while (pos + 1 < s.Length && (pos = s.IndexOfAny(_roundStops, pos + 1)) > -1)
        {
            if (!App.IgnoresCharLiterals && s[pos] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '{')
            {
                int end = FindClosingCurly(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '[')
            {
                int end = FindClosingSquare(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '(')
            {
                depth++;
            }
            else if (s[pos] == ')')
            {
                depth--;
                if (depth == 0)
                    return pos;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same scheme with '{' and '}' counted. Round and square groups are skipped whole, and '&lt;'
    /// is passed over without effect.
    /// </summary>
    private static int FindClosingCurly(string s, int p1)
    {
        int depth = 1;
        int pos = p1;
        while (pos + 1 < s.Length && (pos = s.IndexOfAny(_curlyStops, pos + 1)) > -1)
        {
            if (!App.IgnoresCharLiterals && s[pos] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '(')
            {
                int end = FindClosingRound(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '[')
            {
                int end = FindClosingSquare(s, pos);
                if (end == -1)
                    return -1;
                pos = end;
            }
            else if (s[pos] == '{')
            {
                depth++;
            }
            else if (s[pos] == '}')
            {
                depth--;
                if (depth == 0)
                    return pos;
            }
        }
        return -1;
    }

    // The index of the character matching the closing character at p1, or -1.
    public static int FindMatchBackward(string s, int p1)
    {
        // Mirrors FindMatch for closers. Index 0 cannot have an opener before it.
        if (p1 < 1)
            return -1;
        switch (s[p1])
        {
            case ')':
                return FindOpeningRound(s, p1);
            case ']':
                return FindOpeningSquare(s, p1);
            case '}':
                return FindOpeningCurly(s, p1);
            case '>':
                return FindOpeningAngle(s, p1);
            default:
                return -1;
        }
    }

    /// <summary>
    /// Walks leftwards from the closer at p1 with depth 1. Each step compares the nearest opener
    /// and the nearest closer before pos, both outside literals. A nearer closer adds a level, and
    /// a nearer opener removes one. The opener that brings depth to 0 is the match.
    /// </summary>
    private static int FindOpeningAngle(string s, int p1)
    {
        int depth = 1;
        int pos = p1;
        while (true)
        {
            int open = QuoteAwareText.LastIndexOfOutsideLiterals(s, '<', pos - 1);
            if (open == -1)
                return -1;
            // The opener is looked up first, so running out of openers ends the search with -1
            // whatever closers remain. close > open means a nested pair ends between the opener
            // and pos and has to be climbed over first.
            int close = QuoteAwareText.LastIndexOfOutsideLiterals(s, '>', pos - 1);
            if (close > -1 && close > open)
            {
                depth++;
                pos = close;
            }
            else
            {
                depth--;
                if (depth == 0)
                    return open;
                // An opener at index 0 that leaves depth above 0 means the match would have to lie
                // before the string's start.
                if (open == 0)
                    return -1;
                pos = open;
            }
        }
    }

    private static int FindOpeningSquare(string s, int p1)
    {
        int depth = 1;
        int pos = p1;
        while (true)
        {
            int open = QuoteAwareText.LastIndexOfOutsideLiterals(s, '[', pos - 1);
            if (open == -1)
                return -1;
            int close = QuoteAwareText.LastIndexOfOutsideLiterals(s, ']', pos - 1);
            if (close > -1 && close > open)
            {
                depth++;
                pos = close;
            }
            else
            {
                depth--;
                if (depth == 0)
                    return open;
                if (open == 0)
                    return -1;
                pos = open;
            }
        }
    }

    private static int FindOpeningCurly(string s, int p1)
    {
        int depth = 1;
        int pos = p1;
        while (true)
        {
            int open = QuoteAwareText.LastIndexOfOutsideLiterals(s, '{', pos - 1);
            if (open == -1)
                return -1;
            int close = QuoteAwareText.LastIndexOfOutsideLiterals(s, '}', pos - 1);
            if (close > -1 && close > open)
            {
                depth++;
                pos = close;
            }
            else
            {
                depth--;
                if (depth == 0)
                    return open;
                if (open == 0)
                    return -1;
                pos = open;
            }
        }
    }

    /// <summary>
    /// For "(a(b)c)" with p1 = 6: the nearest opener is 2 and the nearest closer 4, so depth
    /// becomes 2 at pos 4. Next the opener is 2 with no closer, so depth drops to 1 at pos 2. Then
    /// the opener 0 brings depth to 0, and 0 is returned.
    /// </summary>
    private static int FindOpeningRound(string s, int p1)
    {
        int depth = 1;
        int pos = p1;
        while (true)
        {
            int open = QuoteAwareText.LastIndexOfOutsideLiterals(s, '(', pos - 1);
            if (open == -1)
                return -1;
            int close = QuoteAwareText.LastIndexOfOutsideLiterals(s, ')', pos - 1);
            if (close > -1 && close > open)
            {
                depth++;
                pos = close;
            }
            else
            {
                depth--;
                if (depth == 0)
                    return open;
                if (open == 0)
                    return -1;
                pos = open;
            }
        }
    }

    // For a closing parenthesis or bracket at p1, the start of the whole chain of groups such as "[1][2]".
    public static int FindStartOfChainedBrackets(string s, int p1)
    {
        // Characters other than ')' and ']' give back p1 itself, since they have no chain to
        // follow.
        if (p1 < 1)
            return -1;
        char closing = s[p1];
        if (closing != ')' && closing != ']')
            return p1;

        int start = FindMatchBackward(s, p1);
        bool searching = true;
        while (searching)
        {
            // While the character before the current group's opener, ignoring spaces, is the same
            // closer, the search moves to that closer and matches it backwards. For "a[1][2]" with
            // p1 at the last ']', the match is 4, the ']' at 3 leads to 1, and 'a' ends the loop.
            // If any match fails, start becomes -1 and the loop stops.
            if (start > 0 && QuoteAwareText.PreviousNonSpaceChar(s, start - 1) == closing)
            {
                int previousClose = s.LastIndexOf(closing, start - 1);
                start = FindMatchBackward(s, previousClose);
            }
            else
            {
                searching = false;
            }
        }
        return start;
    }

    // Whether the position p1 lies within an enclosing pair of the given bracket type.
    [DebuggerStepThrough]
    public static bool IsWithinBrackets(string s, int p1, BracketType bracket)
    {
        // Index 0 has nothing before it that could enclose it.
        if (p1 < 1)
            return false;

        switch (bracket)
        {
            case BracketType.Round:
            {
                // Tries each opener to the left of p1 in turn, outside literals, from the nearest
                // outward. The first one whose closer lies after p1, or that has no closer at all,
                // encloses p1. A closer exactly at p1 does not count. For "f(a, b)" with p1 = 3,
                // the '(' at 1 closes at 6, so the result is true.
                int open = p1;
                while (open > 0 && (open = QuoteAwareText.LastIndexOfOutsideLiterals(s, '(', open - 1)) > -1)
                {
                    int close = FindClosingRound(s, open);
                    // The loop ends after the opener at index 0 has been checked, because open > 0
                    // then fails.
                    if (close > p1 || close == -1)
                        return true;
                }
                return false;
            }
            case BracketType.Square:
            {
                int open = p1;
                while (open > 0 && (open = QuoteAwareText.LastIndexOfOutsideLiterals(s, '[', open - 1)) > -1)
                {
                    int close = FindClosingSquare(s, open);
                    if (close > p1 || close == -1)
                        return true;
                }
                return false;
            }
            case BracketType.Curly:
            {
                int open = p1;
                while (open > 0 && (open = QuoteAwareText.LastIndexOfOutsideLiterals(s, '{', open - 1)) > -1)
                {
                    int close = FindClosingCurly(s, open);
                    if (close > p1 || close == -1)
                        return true;
                }
                return false;
            }
            case BracketType.Angle:
            {
                int open = p1;
                while (open > 0 && (open = QuoteAwareText.LastIndexOfOutsideLiterals(s, '<', open - 1)) > -1)
                {
                    int close;
                    // Unlike the other kinds, an unmatched '<' never counts as enclosing, because
                    // -1 is never greater than p1. Outside the IsToCSharp mode, only a '<' that
                    // FindClosingTemplateAngle accepts as a type argument list can enclose p1, so
                    // comparison operators are passed over.
                    if (App.IsToCSharp)
                    {
                        close = FindClosingAngle(s, open);
                        if (close == -1)
                            close = FindClosingTemplateAngle(s, open);
                    }
                    else
                    {
                        close = FindClosingTemplateAngle(s, open);
                    }
                    if (close > p1)
                        return true;
                }
                return false;
            }
            default:
                return false;
        }
    }

    // The number of adjacent bracket groups starting at p1, such as 2 for "[1][2]".
    [DebuggerStepThrough]
    public static int CountBracketGroups(string s, int p1)
    {
        // Measures the chain with FindEndOfChainedBrackets and then counts the top-level groups
        // inside it. For "[1][2]" the chain is the whole text and the count is 2. An opener at p1
        // with no match, or a non-opener, gives 0. Angle and curly chains also give 0, because the
        // overload below counts only round and square.
        int end = FindEndOfChainedBrackets(s, p1);
        if (end > -1)
        {
            string chain = s.Substring(p1, 1 + end - p1);
            BracketType bracket;
            switch (s[p1])
            {
                case '(':
                    bracket = BracketType.Round;
                    break;
                case '[':
                    bracket = BracketType.Square;
                    break;
                case '<':
                    bracket = BracketType.Angle;
                    break;
                case '{':
                    bracket = BracketType.Curly;
                    break;
                default:
                    bracket = BracketType.None;
                    break;
            }
            return CountBracketGroups(chain, bracket);
        }
        return 0;
    }

    [DebuggerStepThrough]
    public static int CountBracketGroups(string s, BracketType bracket)
    {
        // Only round and square groups can be counted. Every other BracketType yields 0.
        char opening;
        switch (bracket)
        {
            case BracketType.Round:
                opening = '(';
                break;
            case BracketType.Square:
                opening = '[';
                break;
            default:
                return 0;
        }

        int count = 0;
        int pos = -1;
        // Counts top-level groups only, because the search resumes after each closer, so
        // "(a(b))(c)" counts 2. The first unmatched opener stops the count at the groups found so
        // far.
        while ((pos = s.IndexOf(opening, pos + 1)) > -1)
        {
            int close = FindMatch(s, pos);
            if (close == -1)
                break;
            count++;
            pos = close;
        }
        return count;
    }

    // Every complete group of the given bracket type, top level and nested in turn.
    [DebuggerStepThrough]
    public static List<string> GetBracketGroups(string s, BracketType bracket)
    {
        // Unsupported kinds return null rather than an empty list, so callers have to tell those
        // two results apart.
        char opening;
        switch (bracket)
        {
            case BracketType.Round:
                opening = '(';
                break;
            case BracketType.Square:
                opening = '[';
                break;
            default:
                return null;
        }

        List<string> groups = new List<string>();
        int pos = -1;
        // Each group is stored with its brackets, and the search resumes after its closer, so
        // groups nested inside one already taken are not added separately: "(a(b)) (c)" gives
        // "(a(b))" and "(c)". The first unmatched opener ends the list.
        while ((pos = s.IndexOf(opening, pos + 1)) > -1)
        {
            int close = FindMatch(s, pos);
            if (close == -1)
                break;
            groups.Add(s.Substring(pos, 1 + close - pos));
            pos = close;
        }
        return groups;
    }

    // The brackets still open before position p1, innermost on top.
    public static Stack<BracketType> GetOpenBrackets(string s, int p1)
    {
        // Angle brackets are not tracked. A closer pops only when the top of the stack is the same
        // kind, so a stray or mismatched closer is ignored instead of unbalancing the stack. For
        // "f(a[1], {" the stack holds Round below Curly.
        Stack<BracketType> open = new Stack<BracketType>();
        for (int i = 0; i < p1; i++)
        {
            // When the literal's end is found, i jumps to it and the loop's increment moves past
            // it. If no end is found, the quote is skipped as a single character and scanning
            // continues.
            if (s[i] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '(')
            {
                open.Push(BracketType.Round);
            }
            else if (s[i] == '{')
            {
                open.Push(BracketType.Curly);
            }
            else if (s[i] == '[')
            {
                open.Push(BracketType.Square);
            }
            else if (s[i] == ')')
            {
                // The stack is checked for emptiness before Peek, so a closer with nothing open is
                // simply skipped.
                if (open.Count > 0 && open.Peek() == BracketType.Round)
                    open.Pop();
            }
            else if (s[i] == '}')
            {
                if (open.Count > 0 && open.Peek() == BracketType.Curly)
                    open.Pop();
            }
            else if (s[i] == ']' && open.Count > 0 && open.Peek() == BracketType.Square)
            {
                open.Pop();
            }
        }
        return open;
    }

    // How many parentheses, brackets, and curly-brackets are open before position p1.
    public static int GetNestingDepth(string s, int p1)
    {
        // All three kinds share one counter, and their types are not matched against each other,
        // so "f(a[" gives 2 and "(]" gives 0. Angle brackets are not counted.
        int depth = 0;
        for (int i = 0; i < p1; i++)
        {
            if (s[i] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '(' || s[i] == '{' || s[i] == '[')
            {
                depth++;
            }
            else if (s[i] == ')' || s[i] == '}' || s[i] == ']')
            {
                depth--;
            }
        }
        // Only the final value is clamped. A surplus closer earlier still offsets later openers,
        // so ")(" gives 0.
        if (depth < 0)
            return 0;
        return depth;
    }

    // How the position p2 relates to p1 in terms of parenthesis scope.
    public static ScopeRelation GetScopeRelation(string s, int p1, int p2)
    {
        // Counts only parentheses from p1 through p2 inclusive, jumping over literals. Going below
        // zero at any point means p2 lies outside the group that holds p1. Ending above zero means
        // p2 is inside a group opened after p1. For "a(b)c)d" from 0 to 5, the second ')' reaches
        // -1.
        int depth = 0;
        for (int i = p1; i <= p2; i++)
        {
            if (s[i] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '(')
            {
                depth++;
            }
            else if (s[i] == ')')
            {
                depth--;
                // Returns at the first dip below zero, so openers later in the range cannot cancel
                // it.
                if (depth < 0)
                    return ScopeRelation.SecondIsOutsideOfFirst;
            }
        }
        if (depth > 0)
            return ScopeRelation.SecondIsNestedWithinFirst;
        return ScopeRelation.SameScope;
    }

    // Whether the parentheses between p1 and p2 are balanced.
    public static bool AreParenthesesBalanced(string s, int p1, int p2)
    {
        // A closer with no earlier opener in the range makes the result false at once, so ")(" is
        // unbalanced even though its counts are equal. Otherwise the result is true only if every
        // opener is closed by p2.
        int depth = 0;
        for (int i = p1; i <= p2; i++)
        {
            if (s[i] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '(')
            {
                depth++;
            }
            else if (s[i] == ')')
            {
                depth--;
                if (depth == -1)
                    return false;
            }
        }
        return depth == 0;
    }

    // Whether the text between p1 and p2 closes exactly one parenthesis opened before p1.
    public static bool HasOneExtraClosingParenthesis(string s, int p1, int p2)
    {
        // Accepts text that closes exactly one more parenthesis than it opens. "a)" ends at -1 and
        // gives true, and "(a))" also ends at -1. "a))" reaches -2 and stops early with false. An
        // unclosed opener anywhere leaves the final depth above -1.
        int depth = 0;
        for (int i = p1; i <= p2; i++)
        {
            if (s[i] == '"')
            {
                int end = QuoteAwareText.FindStringLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '\'')
            {
                int end = QuoteAwareText.FindCharLiteralEnd(s, i);
                if (end > -1)
                    i = end;
            }
            else if (s[i] == '(')
            {
                depth++;
            }
            else if (s[i] == ')')
            {
                depth--;
                if (depth == -2)
                    return false;
            }
        }
        return depth == -1;
    }

    // The end of at most maxGroups adjacent groups starting at p1; groupCount receives how many were passed.
    [DebuggerStepThrough]
    public static int FindEndOfChainedBrackets(string s, int p1, int maxGroups, out int groupCount)
    {
        // groupCount stays -1 when there is no valid start. That covers p1 = -1, a start other
        // than '(' or '[', and maxGroups below 1, where the loop never runs.
        groupCount = -1;
        if (p1 == -1)
            return -1;
        char opening = s[p1];
        if (opening != '(' && opening != '[')
            return -1;

        int open = p1;
        // Follows adjacent groups of the same opener until maxGroups is reached or the next
        // non-space character after a closer is a different one. For "[1][2][3]" with maxGroups =
        // 2 it returns 5 and sets groupCount to 2. When the last group it tries is unmatched, the
        // result is -1, but groupCount still counts that group.
        for (int group = 1; group <= maxGroups; group++)
        {
            int close = FindMatch(s, open);
            if (group == maxGroups)
            {
                groupCount = group;
                return close;
            }
            // The next opener is found by plain IndexOf, relying on NextNonSpaceChar having just
            // reported that opener as the next non-space character.
            if (close > -1 && s.Length > close + 1 && QuoteAwareText.NextNonSpaceChar(s, close + 1) == opening)
            {
                open = s.IndexOf(opening, close + 1);
            }
            else
            {
                groupCount = group;
                return close;
            }
        }
        return -1;
    }

    // The end of all adjacent groups starting at p1, such as "[1][2]".
    [DebuggerStepThrough]
    public static int FindEndOfChainedBrackets(string s, int p1)
    {
        // A '{' or '<' at p1 is not chained and gives its single match. Any other non-opener gives
        // -1 through FindMatch. For "(a)(b) c" with p1 = 0 the result is 5.
        if (p1 == -1)
            return -1;
        int close = FindMatch(s, p1);
        char opening = s[p1];
        if (opening != '(' && opening != '[')
            return close;

        bool searching = true;
        while (searching)
        {
            if (close == -1)
                return -1;
            if (s.Length > close + 1 && QuoteAwareText.NextNonSpaceChar(s, close + 1) == opening)
            {
                int nextOpen = s.IndexOf(opening, close + 1);
                close = FindMatch(s, nextOpen);
            }
            else
            {
                searching = false;
            }
        }
        return close;
    }

    // The end of all adjacent angle-bracket groups starting at p1.
    public static int FindEndOfChainedAngleBrackets(string s, int p1)
    {
        if (p1 == -1)
            return -1;
        // The first group can be any kind FindMatch accepts, but only following '<' groups extend
        // the chain. An unmatched group anywhere makes the whole result -1.
        int close = FindMatch(s, p1);
        bool searching = true;
        while (searching)
        {
            // Checked on each hop, so a cancelled run returns -1 rather than a partial end.
            if (App.IsCancelled)
                return -1;
            if (close == -1)
                return -1;
            if (s.Length > close + 1 && QuoteAwareText.NextNonSpaceChar(s, close + 1) == '<')
            {
                int nextOpen = s.IndexOf('<', close + 1);
                close = FindMatch(s, nextOpen);
            }
            else
            {
                searching = false;
            }
        }
        return close;
    }

    // The closing angle-bracket of a type argument list opened at p1, or -1.
    [DebuggerStepThrough]
    public static int FindClosingTemplateAngle(string s, int p1)
    {
        // Only a '<' inside the string qualifies. The pair is matched the same way as any angle
        // pair, and the match is kept only when the context test accepts it.
        if (p1 < 0 || p1 >= s.Length || s[p1] != '<')
            return -1;
        int p2 = FindClosingAngle(s, p1);
        if (p2 == -1)
            return -1;
        // sPart keeps both brackets. For "List<int> x" with p1 = 4, p2 is 8 and sPart is "<int>".
        string sPart = s.Substring(p1, 1 + p2 - p1);
        if (IsTypeArgumentContext(s, sPart, 0, p1, p2))
            return p2;
        return -1;
    }

    // The opening angle-bracket of a type argument list closed at p2, or -1.
    [DebuggerStepThrough]
    public static int FindOpeningTemplateAngle(string s, int p2)
    {
        // Mirrors FindClosingTemplateAngle from the '>' end, matching backwards and applying the
        // same context test to the same kind of substring.
        if (p2 < 1 || p2 >= s.Length || s[p2] != '>')
            return -1;
        int p1 = FindOpeningAngle(s, p2);
        if (p1 == -1)
            return -1;
        string sPart = s.Substring(p1, 1 + p2 - p1);
        if (IsTypeArgumentContext(s, sPart, 0, p1, p2))
            return p1;
        return -1;
    }

    private static bool IsTypeArgumentContext(string s, string sPart, int unused, int p1, int p2)
    {
        // The empty pair "<>" (spaces ignored) is accepted only in the specific contexts below.
        // Any other content goes to IsTypeArgumentList.
        bool isDiamond = TextExtensions.RemoveSpaces(sPart) == "<>";
        // For C++ sources, an empty pair right after the word "template" is accepted. So is any
        // pair, whatever its content, when the preceding text ends with the token get or std::get.
        if (App.IsCppSource)
        {
            string sBefore = s.Substring(0, p1).TrimEnd();
            if (isDiamond && TextExtensions.EndsWithWord(sBefore, "template"))
                return true;
            if (QuoteAwareText.EndsWithToken(sBefore, -1, "get", false, false, true) || QuoteAwareText.EndsWithToken(sBefore, -1, "std::get", false, false, true))
                return true;
        }
        // For Java targets, an empty pair followed by '(' is accepted when the word
        // Keywords.NewOperator appears anywhere in s. Where App.SupportsClassLiterals holds, an
        // empty pair followed by ".class" is accepted too.
        if (App.IsJavaTarget)
        {
            if (isDiamond && p2 + 1 < s.Length && QuoteAwareText.NextTokenIs(s, p2 + 1, '(', true) && TextExtensions.IndexOfWord(s, Keywords.NewOperator) > -1)
                return true;
            if (App.SupportsClassLiterals && isDiamond && p2 + 1 < s.Length && QuoteAwareText.NextTokenIs(s, p2 + 1, ".class", true, false, true))
                return true;
        }
        // In every mode, an empty pair directly followed by ')' is accepted.
        if (isDiamond && p2 + 1 < s.Length && QuoteAwareText.NextTokenIs(s, p2 + 1, ')', true))
            return true;
        return IsTypeArgumentList(sPart);
    }

    private static bool IsTypeArgumentList(string s)
    {
        // Removes the outer '<' and '>' and trims, so only the arguments are checked.
        s = s.Substring(1, s.Length - 2).Trim();
        // In this mode empty content is rejected. In other modes it passes every check below and,
        // with nothing to scan, returns true.
        if (App.IgnoresCharLiterals && s.Length == 0)
            return false;

        // Anything ExpressionDetector recognizes as an expression is rejected before any
        // type-shaped tests run.
        if (ExpressionDetector.IsExpression(s))
            return false;

        if (s == "?")
            return true;

        if (App.IsJavaTarget && TextExtensions.IndexOfWord(s, "extends") > -1)
            return true;

        // In these four conversion modes, content with '(' is split at commas outside brackets and
        // rebuilt with ", " separators. In each argument that has '(', the range from index 0
        // through the closer that FindClosingRound returns is replaced by "foo", so the character
        // scan below sees a plain word. If FindClosingRound returns -1 for an argument, the list
        // is rejected.
        if (App.IsCSharpToCpp || App.IsCSharpToJava || App.IsCppToCSharp || App.IsJavaToCSharp)
        {
            if (s.Contains("("))
            {
                string sNew = "";
                string[] arr = QuoteAwareText.SplitOutsideBrackets(s, ',', false);
                for (int i = 0; i < arr.Length; i++)
                {
                    if (i > 0)
                        sNew += ", ";
                    string sArg = arr[i].Trim();
                    if (TextExtensions.ContainsChar(sArg, '('))
                    {
                        int parenth = BracketMatcher.FindClosingRound(sArg, 0);
                        if (parenth > -1)
                            sArg = QuoteAwareText.ReplaceRange(sArg, 0, 1 + parenth, "foo");
                        else
                            return false;
                    }
                    sNew += sArg;
                }
                s = sNew;
            }
        }

        // Trailing '&' and spaces are trimmed before testing, and a leading "typename " or "class
        // " is enough to accept.
        if (App.IsCppSource)
        {
            s = s.TrimEnd(new char[] { '&', ' ' });

            if (TextExtensions.StartsWithText(s, "typename ") || TextExtensions.StartsWithText(s, "class "))
                return true;

            // Every matched parenthesized group is cut out of s, for example "N(2), int" becomes
            // "N, int". An unmatched '(' stays, and the search moves past it.
            int p2 = -1;
            while ((p2 = QuoteAwareText.IndexOfOutsideLiterals(s, '(', p2 + 1)) > -1)
            {
                int p2New = FindClosingRound(s, p2);
                if (p2New > -1)
                    s = s.Remove(p2, 1 + p2New - p2);
            }

            // For C++ sources, a first comma that is not inside square or round brackets marks
            // several arguments and accepts the list. Only that first comma is examined.
            int iComma = s.IndexOf(',');
            if (iComma > -1 && !BracketMatcher.IsWithinBrackets(s, iComma, BracketType.Square)
                            && !BracketMatcher.IsWithinBrackets(s, iComma, BracketType.Round))
            {
                return true;
            }
        }

        // The final test looks at every character. Mode-specific operators are handled first, then
        // anything outside the type-name character set rejects the list.
        for (int i = 0; i < s.Length; i++)
        {
            if (App.IsJavaTarget)
            {
                if (s[i] == '&')
                {
                    if (i + 1 < s.Length && s[i + 1] == '&')
                        return false;
                    else
                        continue;
                }
                else if (s[i] == '?')
                {
                    continue;
                }
            }

            // For C++ sources, a single '=' is allowed unless it is the first character or part of
            // "==". A single '&' is allowed, but "&&" rejects the list, as it also does for Java
            // targets.
            if (App.IsCppSource)
            {
                if (s[i] == '=')
                {
                    if (i == 0)
                        return false;

                    if (i + 1 < s.Length && s[i + 1] == '=')
                        return false;
                    else
                        continue;
                }
                else if (s[i] == '&')
                {
                    if (i + 1 < s.Length && s[i + 1] == '&')
                        return false;
                    else
                        continue;
                }
            }

            // Allowed everywhere are whitespace, letters as defined by CharacterClasses, digits,
            // '_', '<', '>', '.', ',', '[', ']' and '@'. The empty branches also allow '`' in the
            // IsCToCSharp mode, parentheses when App.IgnoresCharLiterals, and '*' and ':' in C++
            // sources. Any other character, such as '+', rejects the list.
            if (!char.IsWhiteSpace(s[i]) && !CharacterClasses.IsLetter(s[i]) && !char.IsDigit(s[i]) && s[i] != '_' && s[i] != '<' && s[i] != '>' && s[i] != '.' && s[i] != ',' && s[i] != '[' && s[i] != ']' && s[i] != '@')
            {
                if (App.IsCToCSharp && s[i] == '`')
                {
                }
                else if (App.IgnoresCharLiterals && (s[i] == '(' || s[i] == ')'))
                {
                }
                else if (App.IsCppSource && (s[i] == '*' || s[i] == ':'))
                {
                }
                else
                    return false;
            }
        }
        // Content that passed every character check, such as "String, int[]", is accepted.
        return true;
    }
    #endregion
}
