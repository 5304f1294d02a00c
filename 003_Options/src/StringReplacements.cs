/*
 * Keeps an ordered, shared list of find/replace rules and applies them to source text. Rules are
 * sorted two ways. ShortCircuit rules run only through ApplyShortCircuitReplacements, and the
 * others only through ReplaceInLine and ReplaceMultiLine. A rule whose Find holds a newline, real
 * or written as \n, is applied to the whole code; otherwise it is applied line by line. Each rule
 * can be a regex, a wild-card or a literal match, and a regex that throws is skipped. Rules run in
 * the order added, so each sees the output of earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

// Purpose: Hold patterns for match and replace.
public static partial class StringReplacements
{
    /// <summary>
    /// One find/replace rule. By default it is enabled, short-circuit, case-insensitive, ignores
    /// escape characters, applies to comments and matches literally.
    /// </summary>
    public class Replacement
    {
        public readonly string Find;
        public readonly string ReplaceWith;
        public readonly bool IsEnabled;
        /// <summary>
        /// Decides which entry points apply the rule: when set, only ApplyShortCircuitReplacements
        /// uses it; when clear, only ReplaceInLine and ReplaceMultiLine do.
        /// </summary>
        public readonly bool ShortCircuit;
        public readonly bool CaseSensitive;
        /// <summary>
        /// Passed negated to the replace helpers, so the default true sends false.
        /// </summary>
        public readonly bool IgnoreEscapeCharacters;
        public readonly bool ApplyToComments;
        /// <summary>
        /// RegularExpression is checked before WildCard, so a rule with both set is treated as a
        /// regex.
        /// </summary>
        public readonly bool WildCard;
        public readonly bool RegularExpression;

        public Replacement(string find, string replaceWith,
            bool isEnabled = true, // isEnabled
            bool shortCircuit = true, // short circuit               
            bool caseSensitive = false, // case sensitive
            bool ignoreEscapeCharacters = true, // ignore escape characters
            bool applyToComments = true, // also apply to comments
            bool wildCard = false, // wild card search
            bool regularExpression = false)
        { // regular expression 
            Find = find;
            ReplaceWith = replaceWith;
            IsEnabled = isEnabled;
            ShortCircuit = shortCircuit;
            CaseSensitive = caseSensitive;
            IgnoreEscapeCharacters = ignoreEscapeCharacters;
            ApplyToComments = applyToComments;
            WildCard = wildCard;
            RegularExpression = regularExpression;
        }
    }

    /// <summary>
    /// Shared by all methods. Clear and Add change it for every later call.
    /// </summary>
    private static readonly List<Replacement> _replacements = new List<Replacement>();

    /// <summary>
    /// A read-only view of the same list, so rules added through Add show up here.
    /// </summary>
    public static IReadOnlyList<Replacement> Replacements { get { return _replacements; } }
    public static void Clear()
    {
        _replacements.Clear();
    }

    public static void Add(Replacement replacement)
    {
        _replacements.Add(replacement);
    }

    /// <summary>
    /// Applies every enabled, non-short-circuit rule whose Find has neither a real newline nor the
    /// two characters \n; ReplaceMultiLine takes the others. Returns true only when the line ends
    /// up different from its value on entry.
    /// </summary>
    internal static bool ReplaceInLine(ref string line)
    {
        string original = line;

        for (int i = 0; i < _replacements.Count; i++)
        {
            Replacement replacement = _replacements[i];
            // Find is tested as written, before ConvertEscapes, so both a written \n and a real
            // newline exclude the rule here.
            if (replacement.IsEnabled && (replacement.Find.Length > 0) && !replacement.ShortCircuit && (replacement.Find.IndexOfOrdinal("\\n") == -1) && (replacement.Find.IndexOfOrdinal("\n") == -1))
            {
                // Only ReplaceWith is unescaped here; Find is passed to the matchers as written.
                string replaceWith = ConvertEscapes(replacement.ReplaceWith);

                // When the helper matches _g138._g139 at index 0 of the line, the rule applies
                // only if ApplyToComments is set.
                if (!Copyright_LorriVik_g3076._g3100(line, 0, _g138._g139, true, true) || replacement.ApplyToComments)
                {
                    if (replacement.RegularExpression)
                    {
                        // Regex.Replace throws on an invalid pattern; the exception is dropped and
                        // the line keeps its value for this rule.
                        try
                        {
                            line = System.Text.RegularExpressions.Regex.Replace(line, replacement.Find, replaceWith, (replacement.CaseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                        }
                        catch { }
                    }
                    else if (replacement.WildCard)
                    {
                        line = Copyright_LorriVik_g3076._g3120(line, replacement.Find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                    }
                    else
                    {
                        line = Copyright_LorriVik_g3076._g3118(line, replacement.Find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                    }
                }
            }
        }

        return original != line;
    }

    // Converts the strings "\n", "\r" and "\t" to their escape characters.
    internal static string ConvertEscapes(string text)
    {
        // Example: the text a\nb, written with a backslash and n, becomes a, a newline and b; \r
        // and \t are handled the same way.
        text = Copyright_LorriVik_g3076._g3118(text, "\\n", "\n", true);
        text = Copyright_LorriVik_g3076._g3118(text, "\\r", "\r", true);
        text = Copyright_LorriVik_g3076._g3118(text, "\\t", "\t", true);

        return text;
    }

    /// <summary>
    /// Applies enabled, non-short-circuit rules whose Find contains a newline after ConvertEscapes,
    /// to the whole code. Every \r\n in the code becomes \n first, and the code keeps \n line ends
    /// afterwards. Returns without touching the code when there are no rules.
    /// </summary>
    public static void ReplaceMultiLine(ref string code)
    {
        if (_replacements.Count == 0)
            return;

        code = code.Replace("\r\n", "\n");

        for (int i = 0; i < _replacements.Count; i++)
        {
            Replacement replacement = _replacements[i];
            if (replacement.IsEnabled && (replacement.Find.Length > 0) && !replacement.ShortCircuit)
            {
                string find = ConvertEscapes(replacement.Find);
                string replaceWith = ConvertEscapes(replacement.ReplaceWith);

                if (find.IndexOfOrdinal("\n") > -1)
                {
                    // A find such as "a\r\nb" becomes "a\nb" so it matches the code normalised
                    // above.
                    find = find.Replace("\r\n", "\n");

                    if (replacement.RegularExpression)
                    {
                        try
                        {
                            code = System.Text.RegularExpressions.Regex.Replace(code, find, replaceWith, (replacement.CaseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                        }
                        catch { }
                    }
                    else if (replacement.WildCard)
                    {
                        code = Copyright_LorriVik_g3076._g3120(code, find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                    }
                    else
                    {
                        code = Copyright_LorriVik_g3076._g3118(code, find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the multi-line rules on the whole code before the code is split into lines, so those
    /// patterns still see the line breaks.
    /// </summary>
    internal static void ApplyShortCircuitReplacements(ref string code)
    {
        if (_replacements.Count == 0)
            return;

        ReplaceShortCircuitMultiLine(ref code);
        ReplaceShortCircuitLines(ref code);
    }

    private static void ReplaceShortCircuitLines(ref string code)
    {
        // Each line from the helper loses a trailing '\r', and the lines are rejoined with "\r\n".
        // The output therefore uses \r\n between lines, with no line break added at the end.
        List<string> lines = new List<string>(Copyright_LorriVik_g3076.Copyright_LorriVik_g3096(code));
        StringBuilder result = new StringBuilder();
        for (int i = 0; i < lines.Count; ++i)
        {
            string line = lines[i].TrimEnd('\r');

            // Empty lines skip the rules but are still written back, so the line count is kept.
            if (line.Length > 0)
            {
                // Starts empty, so the comment branch in ReplaceShortCircuitInLine does not run
                // from this caller.
                string comment = "";
                ReplaceShortCircuitInLine(ref line, ref comment);
            }

            if (result.Length == 0)
            {
                result.Append(line);
            }
            else
            {
                result.Append("\r\n" + line);
            }
        }

        code = result.ToString();
    }

    /// <summary>
    /// Works like ReplaceInLine but for ShortCircuit rules, and also changes a separate comment
    /// string for rules with ApplyToComments set.
    /// </summary>
    private static bool ReplaceShortCircuitInLine(ref string line, ref string comment)
    {
        string original = line;

        for (int i = 0; i < _replacements.Count; i++)
        {
            Replacement replacement = _replacements[i];
            if (replacement.IsEnabled && (replacement.Find.Length > 0) && replacement.ShortCircuit && (replacement.Find.IndexOfOrdinal("\\n") == -1) && (replacement.Find.IndexOfOrdinal("\n") == -1))
            {
                string replaceWith = ConvertEscapes(replacement.ReplaceWith);

                if (!Copyright_LorriVik_g3076._g3100(line, 0, _g138._g139, true, true) || replacement.ApplyToComments)
                {
                    if (replacement.RegularExpression)
                    {
                        try
                        {
                            line = System.Text.RegularExpressions.Regex.Replace(line, replacement.Find, replaceWith, (replacement.CaseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                        }
                        catch { }
                    }
                    else if (replacement.WildCard)
                    {
                        line = Copyright_LorriVik_g3076._g3120(line, replacement.Find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                    }
                    else
                    {
                        line = Copyright_LorriVik_g3076._g3118(line, replacement.Find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                    }

                    // The comment gets only the regex or the literal path; a wild-card rule is
                    // applied to it with the literal helper.
                    if (replacement.ApplyToComments && comment.Length > 0)
                    {
                        if (replacement.RegularExpression)
                        {
                            try
                            {
                                comment = System.Text.RegularExpressions.Regex.Replace(comment, replacement.Find, replaceWith, (replacement.CaseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                            }
                            catch { }
                        }
                        else
                        {
                            comment = Copyright_LorriVik_g3076._g3118(comment, replacement.Find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                        }
                    }
                }
            }
        }

        return original != line;
    }

    /// <summary>
    /// Works like ReplaceMultiLine but for ShortCircuit rules, and acts on the code as given,
    /// without first changing \r\n to \n.
    /// </summary>
    private static void ReplaceShortCircuitMultiLine(ref string code)
    {
        for (int i = 0; i < _replacements.Count; i++)
        {
            Replacement replacement = _replacements[i];
            if (replacement.IsEnabled && (replacement.Find.Length > 0) && replacement.ShortCircuit)
            {
                string find = ConvertEscapes(replacement.Find);
                string replaceWith = ConvertEscapes(replacement.ReplaceWith);

                if (find.IndexOfOrdinal("\n") > -1)
                {
                    if (replacement.RegularExpression)
                    {
                        try
                        {
                            code = System.Text.RegularExpressions.Regex.Replace(code, find, replaceWith, (replacement.CaseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                        }
                        catch { }
                    }
                    else if (replacement.WildCard)
                    {
                        code = Copyright_LorriVik_g3076._g3120(code, find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                    }
                    else
                    {
                        code = Copyright_LorriVik_g3076._g3118(code, find, replaceWith, true, !replacement.IgnoreEscapeCharacters, replacement.CaseSensitive);
                    }
                }
            }
        }
    }
}
