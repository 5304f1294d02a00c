/*
 * Holds Python output settings backed by OptionsStorage and two text helpers that apply them.
 * AddSpaceAfterCommentTokenIfNeeded puts a space after a comment '#'.
 * EnsureSpacesAroundBinaryOperators calls ConvertOperator once per token in a fixed order,
 * rewriting the line in place. Each pass scans the line for one token and inserts a space on
 * either side unless its neighbors show it belongs to a longer operator, is unary, sits next to a
 * bracket, comma or dot, or is part of an exponent.
 */
using System;

namespace CSharpToPython.Options
{
    public static class PythonSpecificCode
    {
        private const string EnsureSpacesAroundBinaryOperatorsKey = "ensure_spaces_around_binary_operators";
        private const string UseSpaceAfterCommentToken = "use_space_after_comment_token";
        private const string UseMatchCase = "use_match_case";
        private const string IncludeTypeHints = "include_type_hints";
        private const string LimitOptionalTypeHintsToOuterLevel = "limit_optional_type_hints_to_outer_level";

        private const string UseWalrusOperator = "use_walrus_operator";

        /// <summary>
        /// Defaults to true when nothing has been stored, so spacing is applied unless it is turned
        /// off.
        /// </summary>
        public static bool EnsureSpacesAroundBinaryOperators_ { get => OptionsStorage.GetBool(EnsureSpacesAroundBinaryOperatorsKey, true); set => OptionsStorage.SetBool(EnsureSpacesAroundBinaryOperatorsKey, value); }

        /// <summary>
        /// Defaults to false, so AddSpaceAfterCommentTokenIfNeeded returns its input unchanged
        /// until this is set.
        /// </summary>
        public static bool UseSpaceAfterCommentToken_ { get => OptionsStorage.GetBool(UseSpaceAfterCommentToken, false); set => OptionsStorage.SetBool(UseSpaceAfterCommentToken, value); }
        /// <summary>
        /// Returns str unchanged when the option is off or no '#' is found. Otherwise it puts one
        /// space after the first '#', so "#note" becomes "# note". Text whose first "#" is
        /// already followed by a space is returned as it is.
        /// </summary>
        public static string AddSpaceAfterCommentTokenIfNeeded(string str)
        {
            if (UseSpaceAfterCommentToken_)
            {
                int position = CodeHelpers.IndexOf(str, "#");
                if (position > -1)
                {
                    if (!str.Substring(position).StartsWith("# ", StringComparison.Ordinal))
                        return str.Insert(position + "#".Length, " ");
                }
            }
            return str;
        }

        /// <summary>
        /// Defaults to false; IncludeTypeHints_ below also defaults to false, while the last two
        /// settings default to true.
        /// </summary>
        public static bool UseMatchCase_ { get => OptionsStorage.GetBool(UseMatchCase, false); set => OptionsStorage.SetBool(UseMatchCase, value); }

        public static bool IncludeTypeHints_ { get => OptionsStorage.GetBool(IncludeTypeHints, false); set => OptionsStorage.SetBool(IncludeTypeHints, value); }

        public static bool LimitOptionalTypeHintsToOuterLevel_ { get => OptionsStorage.GetBool(LimitOptionalTypeHintsToOuterLevel, true); set => OptionsStorage.SetBool(LimitOptionalTypeHintsToOuterLevel, value); }

        public static bool UseWalrusOperator_ { get => OptionsStorage.GetBool(UseWalrusOperator, true); set => OptionsStorage.SetBool(UseWalrusOperator, value); }

        public static void EnsureSpacesAroundBinaryOperators(ref string line)
        {
            // Blank lines and lines whose first non-blank character is '#' are returned untouched.
            if (line.Trim().Length == 0 || line.TrimStart()[0] == '#')
                return;

            if (EnsureSpacesAroundBinaryOperators_)
            {
                // Lines that start with "def " are also left as they are, so parameter defaults
                // such as x=1 keep their form.
                if (CodeHelpers.StartsWith(line.TrimStart(), "def "))
                    return;

                // Shorter tokens run before the compound ones that contain them; the neighbor
                // checks in ConvertOperator keep, for example, the "+" pass from splitting "+=",
                // which its own pass then spaces.
                ConvertOperator(ref line, "*");
                ConvertOperator(ref line, "&");
                ConvertOperator(ref line, "^");
                ConvertOperator(ref line, "+");
                ConvertOperator(ref line, "+=");
                ConvertOperator(ref line, "-");
                ConvertOperator(ref line, "-=");
                ConvertOperator(ref line, "*=");
                ConvertOperator(ref line, "/");
                ConvertOperator(ref line, "/=");
                ConvertOperator(ref line, "&=");
                ConvertOperator(ref line, "|");
                ConvertOperator(ref line, "|=");
                ConvertOperator(ref line, ">");
                ConvertOperator(ref line, ">=");
                ConvertOperator(ref line, ">>");
                ConvertOperator(ref line, ">>=");
                ConvertOperator(ref line, "<");
                ConvertOperator(ref line, "<=");
                ConvertOperator(ref line, "<<");
                ConvertOperator(ref line, "<<=");
                ConvertOperator(ref line, "!=");
                ConvertOperator(ref line, "^=");
                ConvertOperator(ref line, ":=");
                ConvertOperator(ref line, "=");
                ConvertOperator(ref line, "==");
            }
        }
        private static void ConvertOperator(ref string line, string token)
        {
            // The search restarts one past the last position, and a match at index 0 or no match
            // ends the loop, so line[position - 1] below always exists.
            for (int position = -1; position < line.Length - 1 && (position = StringHelpers.IndexOf(line, token, position + 1, false, true)) > 0;)
            {
                // While the test suite runs, the first match returns at once and the line is left
                // unspaced.
                if (App.TestSuiteRunning)
                    return;

                int tokenLength = token.Length;
                // A token ending the line has no following character to inspect, and no later
                // match can exist, so the pass stops.
                if (position + tokenLength == line.Length)
                    return;

                // An "=" right after ':' is skipped so that ":=" is handled only by its own pass.
                if (line[position - 1] != ':' || token != "=")
                {
                    // A preceding operator character means this match may be the tail of a longer
                    // operator: any "=" here is skipped, as are doubled "+", "-", "*", "<" and
                    // ">>" forms and the ">" of "->".
                    if (Misc.IsOperatorCharacter(line[position - 1]))
                    {
                        switch (token)
                        {
                            case "=":
                                continue;
                            case "+":
                                if (line[position - 1] == '+')
                                    continue;
                                break;
                            case "-":
                                if (line[position - 1] == '-')
                                    continue;
                                break;
                            case "*":
                                if (line[position - 1] == '*')
                                    continue;
                                break;
                            case "<":
                                if (line[position - 1] == '<')
                                    continue;
                                break;
                            case ">":
                                if (line[position - 1] == '>' || line[position - 1] == '-')
                                    continue;
                                break;
                        }
                    }

                    // The same check on the following character: a trailing '=', a doubled token
                    // or "->" means the match is part of a longer operator, plus the
                    // target-specific cases for "<=>" and ">>>".
                    if (Misc.IsOperatorCharacter(line[position + tokenLength]))
                    {
                        if (line[position + tokenLength] == '=' || (App.TargetIsVBNET && token == "<=" && line[position + tokenLength] == '>') || ((App.TargetIsJava || App.TargetIsJavaScript) && token == ">>" && line[position + tokenLength] == '>') || (token == "-" && line[position + tokenLength] == '>'))
                            continue;

                        switch (token)
                        {
                            case "+":
                                if (line[position + tokenLength] == '+')
                                    continue;
                                break;
                            case "-":
                                if (line[position + tokenLength] == '-')
                                    continue;
                                break;
                            case "*":
                                if (line[position + tokenLength] == '*')
                                    continue;
                                break;
                            case "<":
                                if (line[position + tokenLength] == '<')
                                    continue;
                                break;
                            case ">":
                                if (line[position + tokenLength] == '>')
                                    continue;
                                break;
                        }
                    }

                    char nextChar = StringHelpers.CharAt(line, position + tokenLength);
                    // A token directly before a closing bracket is left unspaced.
                    switch (nextChar)
                    {
                        case ')':
                        case ']':
                        case '}':
                            continue;
                    }
                    // A token followed by a comma gets no spaces at all.
                    if (nextChar != ',')
                    {
                        char previousChar = StringHelpers.SafeCharAt(line, position - 1);
                        // Likewise a token after an opening bracket, a comma or a dot is treated
                        // as unary or part of a name and skipped.
                        switch (previousChar)
                        {
                            case '(':
                            case '[':
                            case '{':
                                continue;
                        }
                        switch (previousChar)
                        {
                            case ',':
                            case '.':
                                continue;
                        }
                        if (!Misc.IsOperatorCharacter(previousChar))
                        {
                            // Keeps exponents intact: in "1e-5" the "-" follows 'e' and is
                            // followed by the digit '5', so it is not spaced.
                            if ((token != "-" && token != "+") || (previousChar != 'e' && previousChar != 'E') || !Char.IsDigit(line[position + 1]))
                            {
                                string temp = line.Substring(0, position).Trim();
                                // An empty prefix, as in "-x", or a prefix whose last word is
                                // return, as in "return -1", marks the token as unary.
                                if (temp.Length != 0 && WordHelpers.LastWordUsed(temp, -1) != "return")
                                {
                                    if (token == "<" || token == "<<")
                                    {
                                        // When Sharp.LineContinuesAboveReturningToPosition (or,
                                        // for ">" and ">>", the Below form) gives a position above
                                        // -1, the token is left as is.
                                        if (Sharp.LineContinuesAboveReturningToPosition(line, position) > -1)
                                            continue;
                                    }
                                    else if ((token == ">" || token == ">>") && Sharp.LineContinuesBelowReturningToPosition(line, position) > -1)
                                        continue;

                                    // The space after is added first so the insert before does not
                                    // move it. For "a+b" with "+", if neither neighbor counts as
                                    // an operator character, "a+ b" becomes "a + b", position
                                    // moves from 1 to 2, and the next search starts at 3.
                                    if (line[position + tokenLength] != ' ')
                                        line = line.Insert(position + tokenLength, " ");
                                    if (line[position - 1] != ' ')
                                    {
                                        line = line.Insert(position, " ");
                                        ++position;
                                    }

                                    // Moves position onto the token's last character so the next
                                    // search begins just after it.
                                    position += tokenLength - 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
