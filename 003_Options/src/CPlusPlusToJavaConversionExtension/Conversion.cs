/*
 * Rewrites C++ source text during conversion. Template declarations get their constraints gathered
 * into one requires clause after the closing '>', and that clause is checked against the few
 * concepts the converter can express. Keyword tokens such as TRUE, AND and NULL are replaced for
 * the target, and [[...]] attributes are converted or removed. ExportModule folds module partition
 * and implementation files into the file that exports the primary module, and
 * FilterIfndefFromIfdef recognizes an #ifndef/#define pair. Nested helper classes keep a stack of
 * named scopes with line counts and rename property accessor lines. Methods share state through
 * the App target flags, Options.settings, Preprocessor.symbols and ErrorHandling, and several of
 * them overwrite entries of a caller's line list with the marker text "ignore".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CPlusPlusToJavaConversionExtension
{
    public static partial class Conversion
    {
        /// <summary>
        /// Moves a template declaration's constraints into one requires clause placed right after
        /// the parameter list's '&gt;'. It takes them from the first of three sources that applies:
        /// constrained template parameters on this line, a requires keyword elsewhere on this line,
        /// or a requires on the caller's line at requiresLineIndex or on the nonempty line after
        /// it. The ref parameters hand back the rewritten line and, when a source line is used up,
        /// the next line to process. Last, the resulting clause is checked and an issue is logged
        /// if it can't be converted.
        /// </summary>
        private static void HandleRequiresClause(ref string modifiedLine, List<string> allFileLines, int fileIndex, ref string filteredLine, ref int requiresLineIndex, ref string leadingAttributes)
        {
            // The first '<' and the first '>' bound the template parameter list; when there is no
            // '>', the whole method does nothing.
            int declarationStatementStartIndex = modifiedLine.IndexOf('<');
            int declarationStatementEndIndex = modifiedLine.IndexOf('>');
            if (declarationStatementEndIndex > -1)
            {
                // Set once a requires clause has been placed after '>', so that later sources
                // don't add a second one.
                bool constraintsFromTemplateParameters = false;

                string insideBrackets = StringHelperFunctions.GetSubstringInBetweenStrings(modifiedLine, declarationStatementStartIndex, declarationStatementEndIndex);
                // An empty list such as "template<>" has nothing to rewrite, but the line still
                // goes through the later requires checks.
                if (insideBrackets.Length > 0)
                {
                    // The comma-separated parameters are rebuilt one by one into
                    // newTemplateParameters, and any concept names are moved into constraints.
                    string[] bracketParametersArray = MiscellaneousFunctions.ParseParameters(insideBrackets, ',', false);

                    string newTemplateParameters = "";
                    List<string> constraints = new List<string>();

                    for (int i = 0; i < bracketParametersArray.Length; i++)
                    {
                        if (i > 0)
                            newTemplateParameters += ", ";

                        string bracketParameter = bracketParametersArray[i].Trim();

                        // Parameter packs are copied unchanged and never become constraints, with
                        // or without a space before the ellipsis.
                        if (StringFunctions.StartsWith(bracketParameter, "typename...") || StringFunctions.StartsWith(bracketParameter, "typename ...")
                            || StringFunctions.StartsWith(bracketParameter, "class...") || StringFunctions.StartsWith(bracketParameter, "class ..."))
                        {
                            newTemplateParameters += bracketParameter;
                        }
                        else
                        {
                            // A parameter whose first word comes back empty is copied unchanged.
                            string firstWord = CodeConversionHelperFunctions.GetFirstWord(bracketParameter, 0);
                            if (firstWord.Length > 0)
                            {
                                // A first word that is neither typename, class nor a C++ keyword
                                // is taken as a concept name. For example, "Integral T" becomes
                                // the parameter "typename T" plus the constraint "Integral<T>",
                                // while "int N" is kept as written because int is a keyword.
                                if (firstWord != "typename" && firstWord != "class" && !KeywordsTable.CPlusPlusKeywordsMatch(firstWord))
                                {
                                    // The parameter name is the word that follows the concept
                                    // name, read from the text after it.
                                    string secondWord = CodeConversionHelperFunctions.GetNextWord(bracketParameter.Substring(firstWord.Length), 0);
                                    constraints.Add(firstWord + "<" + secondWord + ">");
                                    newTemplateParameters += "typename " + secondWord;
                                }
                                else
                                {
                                    newTemplateParameters += bracketParameter;
                                }
                            }
                            else
                            {
                                newTemplateParameters += bracketParameter;
                            }
                        }
                    }

                    // The line is touched only when at least one parameter was constrained;
                    // otherwise it keeps its original text and spacing.
                    if (constraints.Count > 0)
                    {
                        constraintsFromTemplateParameters = true;

                        // Only the text strictly between '<' and '>' is replaced, so both brackets
                        // stay in place.
                        modifiedLine = MiscellaneousFunctions.ReplaceIgnoreSpacesBeforeParentheses(modifiedLine,
                            declarationStatementStartIndex + 1, declarationStatementEndIndex - declarationStatementStartIndex - 1, newTemplateParameters);

                        // The rewritten list has a different length, so '>' is found again before
                        // anything is inserted after it.
                        declarationStatementEndIndex = modifiedLine.IndexOf('>');

                        // Two or more constraints are joined with && inside parentheses:
                        // Integral<T> and Copyable<U> give " requires (Integral<T> &&
                        // Copyable<U>)", while a single one gives " requires Integral<T>" with no
                        // parentheses.
                        string constraintsString = " requires ";
                        if (constraints.Count > 1)
                            constraintsString += "(";

                        for (int i = 0; i < constraints.Count; i++)
                        {
                            if (i > 0)
                                constraintsString += " && ";

                            constraintsString += constraints[i];
                        }

                        if (constraints.Count > 1)
                            constraintsString += ")";

                        modifiedLine = modifiedLine.Insert(declarationStatementEndIndex + 1, constraintsString);
                    }
                }

                // Second source. It applies when no constraint came from the parameters, '>' isn't
                // the last character, and the text after '>' doesn't already begin with requires.
                // A requires found elsewhere on the line is then moved up behind '>'.
                if (!constraintsFromTemplateParameters && declarationStatementEndIndex < modifiedLine.Length - 1
                    && !MiscellaneousFunctions.StartsWith(modifiedLine, declarationStatementEndIndex + 1, "requires", true, true, true))
                {
                    // The search starts at the beginning of the line, so a trailing clause after a
                    // function's parameter list is found as well.
                    int requiresIndex = MiscellaneousFunctions.FindKeywordAsSeparateWord(modifiedLine, "requires", 0, true);
                    if (requiresIndex > -1)
                    {
                        int beginIndex = requiresIndex + "requires".Length;

                        //adjust the string because the requires clause may either be for the function declaration being converted or a future function body
                        string modifiedLineBeforeBrackets;
                        // Only the text before the first '{' after the keyword is scanned, so a
                        // body opened on the same line is not read as part of the constraint.
                        int bracketIndex = modifiedLine.IndexOf('{', beginIndex);
                        if (bracketIndex > -1)
                            modifiedLineBeforeBrackets = modifiedLine.Substring(0, bracketIndex);
                        else
                            modifiedLineBeforeBrackets = modifiedLine;

                        string constraint = LineHelperFunctions.BuildNextExpressionString(modifiedLineBeforeBrackets, beginIndex, ExpressionType.None);

                        // The constraint is located again in the full line to find where it ends.
                        // The span from the keyword through that end is cut out and then
                        // reinserted after the '>' found earlier, with a leading space.
                        int endOfConstraintIndex = StringFunctions.IndexOf(modifiedLine, constraint, beginIndex) + constraint.Length;

                        modifiedLine = modifiedLine.Remove(requiresIndex, endOfConstraintIndex - requiresIndex);
                        modifiedLine = modifiedLine.Insert(declarationStatementEndIndex + 1, " requires " + constraint);

                        constraintsFromTemplateParameters = true;
                    }
                }

                // Third source, used while no clause exists anywhere after '>' on this line. It
                // searches the caller's requiresLineIndex line or, when that line has no requires,
                // the next nonempty non-preprocessor line after it. When requiresLineIndex is -1,
                // nothing happens.
                if (!constraintsFromTemplateParameters
                    && MiscellaneousFunctions.FindKeywordAsSeparateWord(modifiedLine, "requires", declarationStatementEndIndex + 1, true) == -1)
                {
                    if (requiresLineIndex > -1)
                    {
                        string remainingPortion = allFileLines[requiresLineIndex].TrimEnd();
                        int requiresClauseIndex = MiscellaneousFunctions.FindKeywordAsSeparateWord(remainingPortion, "requires", 0, true);
                        if (requiresClauseIndex > -1)
                        {
                            constraintsFromTemplateParameters = true;

                            // With a '{' on the line, the clause is the text from requires up to
                            // the brace, and the brace stays behind: "requires C<T> {" yields the
                            // clause "requires C<T>" and leaves "{". Without a brace, the clause
                            // runs to the end of the line.
                            int bodyStartIndex = MiscellaneousFunctions.FindNextCharacter(remainingPortion, '{', 0);

                            string requiresClause;
                            if (bodyStartIndex > -1)
                            {
                                requiresClause = remainingPortion.Substring(requiresClauseIndex, bodyStartIndex - requiresClauseIndex).TrimEnd();
                                remainingPortion = remainingPortion.Substring(0, requiresClauseIndex).TrimEnd() + remainingPortion.Substring(bodyStartIndex);
                            }
                            else
                            {
                                requiresClause = remainingPortion.Substring(requiresClauseIndex);
                                remainingPortion = remainingPortion.Substring(0, requiresClauseIndex).TrimEnd();
                            }

                            // The clause goes directly after '>', and is appended when '>' ends
                            // the line.
                            if (declarationStatementEndIndex == modifiedLine.Length - 1)
                                modifiedLine += " " + requiresClause;
                            else
                                modifiedLine = modifiedLine.Insert(declarationStatementEndIndex + 1, " " + requiresClause);

                            // The full rewritten line is stored in App.requiresClauseText; both
                            // branches that pull a clause from another line set it.
                            App.requiresClauseText = modifiedLine;

                            // A source line that is now empty is overwritten with "ignore". The
                            // caller's requiresLineIndex and filteredLine then move on to the next
                            // nonempty non-preprocessor line after fileIndex, with its trailing
                            // comment stripped in either the VB form or the general form.
                            if (remainingPortion.Length == 0)
                            {
                                allFileLines[requiresLineIndex] = "ignore";

                                requiresLineIndex = LineHelperFunctions.NearestNonemptyNoPreproLineIndex(allFileLines, fileIndex + 1, true);
                                if (requiresLineIndex > -1)
                                {
                                    filteredLine = allFileLines[requiresLineIndex].Trim();

                                    string lineAfterRemoval;
                                    if (App.vbType)
                                        CommentFunctions.RemoveTrailingVbComment(ref filteredLine, out lineAfterRemoval);
                                    else
                                        CommentFunctions.RemoveTrailingComment(ref filteredLine, out lineAfterRemoval);
                                }
                            }
                            else
                            {
                                // Leftover text, such as the "{" of a body, stays on the source
                                // line and becomes the caller's filtered line.
                                allFileLines[requiresLineIndex] = remainingPortion;
                                filteredLine = remainingPortion.TrimStart();
                            }
                        }
                        else
                        {
                            // The fallback line is handled the same way, with two differences: the
                            // clause is always appended to the end of modifiedLine, and the
                            // caller's requiresLineIndex and filteredLine are left unchanged.
                            int nextRequiresLineIndex = LineHelperFunctions.NearestNonemptyNoPreproLineIndex(allFileLines, requiresLineIndex + 1, true);
                            if (nextRequiresLineIndex > -1)
                            {
                                string nextRemainingPortion = allFileLines[nextRequiresLineIndex].TrimEnd();
                                int nextRequiresClauseIndex = MiscellaneousFunctions.FindKeywordAsSeparateWord(nextRemainingPortion, "requires", 0, true);
                                if (nextRequiresClauseIndex > -1)
                                {
                                    constraintsFromTemplateParameters = true;

                                    int bodyStartIndex = MiscellaneousFunctions.FindNextCharacter(nextRemainingPortion, '{', 0);

                                    string requiresClause;
                                    if (bodyStartIndex > -1)
                                    {
                                        requiresClause = nextRemainingPortion.Substring(nextRequiresClauseIndex, bodyStartIndex - nextRequiresClauseIndex).TrimEnd();
                                        nextRemainingPortion = nextRemainingPortion.Substring(0, nextRequiresClauseIndex).TrimEnd() + nextRemainingPortion.Substring(bodyStartIndex);
                                    }
                                    else
                                    {
                                        requiresClause = nextRemainingPortion.Substring(nextRequiresClauseIndex);
                                        nextRemainingPortion = nextRemainingPortion.Substring(0, nextRequiresClauseIndex).TrimEnd();
                                    }

                                    modifiedLine += " " + requiresClause;
                                    App.requiresClauseText = modifiedLine;

                                    if (nextRemainingPortion.Length == 0)
                                        allFileLines[nextRequiresLineIndex] = "ignore";
                                    else
                                        allFileLines[nextRequiresLineIndex] = nextRemainingPortion;
                                }
                            }
                        }
                    }
                }

                // Final check of whatever clause now follows '>', whether it came from one of the
                // sources above or was already there.
                if (declarationStatementEndIndex < modifiedLine.Length - 1)
                {
                    int requiresIndex = MiscellaneousFunctions.FindKeywordAsSeparateWord(modifiedLine, "requires", declarationStatementEndIndex + 1, true);
                    if (requiresIndex > -1)
                    {
                        bool notHandled = false;

                        // Everything from after the keyword to the end of the line is taken as the
                        // constraint expression.
                        string constraintsString = modifiedLine.Substring(requiresIndex + "requires".Length).Trim();

                        // A compound expression that neither starts with '(' nor ends with ')' is
                        // wrapped in parentheses, both in the line and in the local copy; "A<T> &&
                        // B<T>" becomes "(A<T> && B<T>)".
                        if(constraintsString.Contains("&&") || constraintsString.Contains("||"))
                        {
                            if (!StringFunctions.IsFirstCharacter(constraintsString, '(') && !StringFunctions.IsLastCharacter(constraintsString, ')'))
                            {
                                modifiedLine = modifiedLine.Replace(constraintsString, "(" + constraintsString + ")");
                                constraintsString = "(" + constraintsString + ")";
                            }
                        }

                        // Any disjunction marks the whole clause as not convertible.
                        if (StringFunctions.IndexOf(constraintsString, "||") > -1)
                            notHandled = true;
                        else
                        {
                            // && becomes a single & so that ParseParameters can split on one
                            // character. For example, "(derived_from<T, B> &&
                            // default_initializable<T>)" loses its outer parentheses and yields
                            // two parts, and each part is passed to MetaCXX.
                            constraintsString = constraintsString.Replace("&&", "&");
                            if (StringFunctions.IsFirstCharacter(constraintsString, '(') && StringFunctions.IsLastCharacter(constraintsString, ')'))
                            {
                                string[] constraintsArray = MiscellaneousFunctions.ParseParameters(constraintsString.Substring(1, constraintsString.Length - 2), '&', false);

                                foreach(string constraint in constraintsArray)
                                {
                                    if (!MetaCXX(constraint.Trim()))
                                        notHandled = true;
                                }
                            }
                            else if (!MetaCXX(constraintsString))
                                notHandled = true;
                        }

                        // Only one issue is logged per line, however many parts failed.
                        if (notHandled)
                            ErrorHandling.AddConversionIssue(ConvertedMessages.ConstraintsNotConverted);
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether one constraint can be expressed for the current target. C++ and C#
        /// targets always get false, and derived_from is accepted with or without std::. Because
        /// &amp;&amp; binds tighter than ||, default_initializable is accepted whatever App.v1_2
        /// holds, while default_constructible is accepted only when App.v1_2 is set. Any other text
        /// returns false.
        /// </summary>
        private static bool MetaCXX(string insideBrackets)
        {
            if (App.cPlusPlusType || App.cSharpType)
                return false;

            if (StringFunctions.StartsWith(insideBrackets, "derived_from<") || StringFunctions.StartsWith(insideBrackets, "std::derived_from<"))
                return true;
            else if (App.v1_2 && (StringFunctions.StartsWith(insideBrackets, "default_constructible") || StringFunctions.StartsWith(insideBrackets, "std::default_constructible"))
                || (StringFunctions.StartsWith(insideBrackets, "default_initializable") || StringFunctions.StartsWith(insideBrackets, "std::default_initializable")))
                return true;

            return false;
        }

        /// <summary>
        /// Replaces the tokens TRUE, FALSE, AND, OR and NULL with the target's own spelling. VB
        /// targets use the @-prefixed tokens and Nothing, and return early so that the general
        /// replacements below never run for them. useTrueAndFalseKeywords chooses between keyword
        /// literals and the numbers 1 and 0. For non-VB targets, AND and OR become the
        /// single-character operators &amp; and |.
        /// </summary>
        internal static void HandleScopeSpecificKeywords(ref string originalLine, bool postprocessing)
        {
            if (App.vbType)
            {
                if (Options.settings.useTrueAndFalseKeywords)
                {
                    ReplaceKeyword(ref originalLine, "@TRUE", "True", postprocessing);
                    ReplaceKeyword(ref originalLine, "@FALSE", "False", postprocessing);
                }
                else
                {
                    ReplaceKeyword(ref originalLine, "@TRUE", "1", postprocessing);
                    ReplaceKeyword(ref originalLine, "@FALSE", "0", postprocessing);
                }

                ReplaceKeyword(ref originalLine, "@OR", "Or", postprocessing);
                ReplaceKeyword(ref originalLine, "@AND", "And", postprocessing);
                ReplaceKeyword(ref originalLine, "NULL", "Nothing", postprocessing);
                return;
            }

            if (Options.settings.useTrueAndFalseKeywords)
            {
                ReplaceKeyword(ref originalLine, "TRUE", "true", postprocessing);
                ReplaceKeyword(ref originalLine, "FALSE", "false", postprocessing);
            }
            else
            {
                ReplaceKeyword(ref originalLine, "TRUE", "1", postprocessing);
                ReplaceKeyword(ref originalLine, "FALSE", "0", postprocessing);
            }

            ReplaceKeyword(ref originalLine, "OR", "|", postprocessing);
            ReplaceKeyword(ref originalLine, "AND", "&", postprocessing);
            ReplaceKeyword(ref originalLine, "NULL", "null", postprocessing);
        }

        /// <summary>
        /// Replaces each separate-word occurrence of keyword. The keyword is skipped entirely when
        /// the preprocessor reports it as user defined or, outside postprocessing, as defined at
        /// all. Occurrences followed directly by '(' or '[' are left alone, so a call or an index
        /// such as NULL(x) is not rewritten.
        /// </summary>
        private static void ReplaceKeyword(ref string line, string keyword, string replacement, bool postprocessing)
        {
            if (Preprocessor.symbols.IsUserDefined(keyword) || (!postprocessing && Preprocessor.symbols.IsDefined(keyword)))
                return;

            int keywordIndex = -1;
            // Each search restarts one past the last index found, so the loop walks the line from
            // left to right.
            while ((keywordIndex = MiscellaneousFunctions.FindKeywordAsSeparateWord(line, keyword, keywordIndex + 1, true)) > -1)
            {
                switch (MiscellaneousFunctions.GetCharacterAt(line, keywordIndex + keyword.Length))
                {
                    case '(':
                    case '[':
                        break;
                    default:
                        line = MiscellaneousFunctions.ReplaceIgnoreSpacesBeforeParentheses(line, keywordIndex, keyword.Length, replacement);
                        break;
                }
            }
        }

        /// <summary>
        /// Converts or strips C++ "[[...]]" attributes on a line. When moveToLineStart is set, an
        /// attribute that appears after other text is moved to just after the leading whitespace
        /// before it is converted. After a removal the scan resumes where the next attribute may
        /// now start, so removed attributes do not cause later ones to be skipped.
        /// </summary>
        private static void ConvertAttributes(ref string line, bool moveToLineStart)
        {
            // attributeStart points at the first '[' of the current "[[", and each search
            // continues from one past it. The branches that remove text move it back so that the
            // search resumes at the removal point.
            int attributeStart = -1;
            while ((attributeStart = MiscellaneousFunctions.FindNextCharacter(line, "[[", attributeStart + 1, false, true)) > -1)
            {
                // A cancel request returns with the line only partly converted.
                if (App.cancelRequested)
                    return;

                // The closing bracket of the outer '[' marks the attribute's last character; an
                // unterminated "[[" is skipped and the search moves on.
                int attributeEnd = StringHelperFunctions.GetClosingBracketIndex(line, attributeStart);
                if (attributeEnd > -1)
                {
                    bool converted = false;

                    if (moveToLineStart && attributeStart > 0 && line.Substring(0, attributeStart).Trim().Length > 0)
                    {
                        string attribute = line.Substring(attributeStart, 1 + attributeEnd - attributeStart);
                        line = line.Remove(attributeStart, attribute.Length);
                        // The attribute is cut out and re-added right after the line's leading
                        // whitespace, and then spacing is normalized.
                        line = MiscellaneousFunctions.GetLeadingWhitespace(line) + attribute + line.TrimStart();
                        MiscellaneousFunctions.NormalizeSpaces(ref line);

                        // After the move the attribute follows the leading whitespace, so the
                        // first '[' in the line is its start.
                        attributeStart = line.IndexOf('[');
                        attributeEnd = StringHelperFunctions.GetClosingBracketIndex(line, attributeStart);
                    }

                    // innerStart is the second '['. The text between it and its closing bracket is
                    // the attribute body, e.g. deprecated("old") for [[deprecated("old")]].
                    int innerStart = attributeStart + 1;
                    int innerEnd = StringHelperFunctions.GetClosingBracketIndex(line, innerStart);
                    // On a line starting with "namespace ", no body is examined, so the attribute
                    // falls through to removal below.
                    if (innerEnd > -1 && !MiscellaneousFunctions.StartsWith(line, 0, "namespace ", true, true, true))
                    {
                        string attributeText = StringHelperFunctions.GetSubstringInBetweenStrings(line, innerStart, innerEnd);
                        // deprecated with a message becomes [System.Obsolete(message)] for CLI and
                        // .NET Core targets and a bare [System.Obsolete] for Java targets. For
                        // other targets the text is left in place but still counts as converted.
                        if (StringFunctions.StartsWith(attributeText, "deprecated("))
                        {
                            int openParenthesis = attributeText.IndexOf('(');
                            int closeParenthesis = StringHelperFunctions.GetClosingBracketIndex(attributeText, openParenthesis);
                            if (closeParenthesis > -1)
                            {
                                string message = StringHelperFunctions.GetSubstringInBetweenStrings(attributeText, openParenthesis, closeParenthesis);
                                if (App.cliType || App.netCoreType)
                                    line = MiscellaneousFunctions.ReplaceIgnoreSpacesBeforeParentheses(line, attributeStart, 1 + attributeEnd - attributeStart, "[System.Obsolete(" + message + ")]");
                                else if (App.javaType)
                                    line = MiscellaneousFunctions.ReplaceIgnoreSpacesBeforeParentheses(line, attributeStart, 1 + attributeEnd - attributeStart, "[System.Obsolete]");

                                converted = true;
                            }
                        }
                        else if (attributeText == "deprecated")
                        {
                            line = MiscellaneousFunctions.ReplaceIgnoreSpacesBeforeParentheses(line, attributeStart, 1 + attributeEnd - attributeStart, "[System.Obsolete]");
                            converted = true;
                        }
                        else if (StringFunctions.StartsWith(attributeText, "assert:") || StringFunctions.StartsWith(attributeText, "assert "))
                        {
                            // The whole line is replaced by the assertion, keeping only its
                            // leading whitespace: "[[assert: x > 0]]" becomes "assert(x > 0);". An
                            // "assert " body without a colon falls through to the removal branch.
                            int colonIndex = attributeText.IndexOf(':');
                            if (colonIndex > -1)
                            {
                                string condition = attributeText.Substring(colonIndex + 1).Trim();
                                line = MiscellaneousFunctions.GetLeadingWhitespace(line) + "assert(" + condition + ");";
                                converted = true;
                            }
                        }
                        else if (StringFunctions.StartsWith(attributeText, "expects:") || StringFunctions.StartsWith(attributeText, "expects ")
                            || StringFunctions.StartsWith(attributeText, "ensures:") || StringFunctions.StartsWith(attributeText, "ensures "))
                        {
                            // Contract attributes are reported and removed; stepping back by one
                            // makes the next search start at the removal point.
                            ErrorHandling.AddConversionIssue(ConvertedMessages.ContractAttributesNotConverted);
                            line = line.Remove(attributeStart, 1 + attributeEnd - attributeStart);
                            attributeStart = Math.Max(attributeStart - 1, -1);
                            converted = true;
                        }
                    }

                    // Any other attribute, such as [[nodiscard]], is removed together with one
                    // neighbouring space. For "[[nodiscard]] int f();" at index 0, the line
                    // becomes " int f();", the leading space is dropped, and attributeStart
                    // becomes -1 so the next search starts at 0.
                    if (!converted)
                    {
                        ErrorHandling.AddConversionIssue(ConvertedMessages.CPlus11AttributesIgnored);
                        line = line.Remove(attributeStart, 1 + attributeEnd - attributeStart);
                        if (attributeStart > 0)
                        {
                            if (line[attributeStart - 1] == ' ')
                                line = line.Remove(attributeStart - 1, 1);
                        }
                        else if (line.Length > 0 && line[0] == ' ')
                        {
                            line = line.Remove(0, 1);
                        }
                        attributeStart = Math.Max(attributeStart - 2, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Folds module partitions and implementation units into the file that exports the primary
        /// module. For each file declaring "export module NAME;" with a plain identifier name,
        /// three passes search the other files. They look for partitions re-exported with "export
        /// import :P", partitions imported with "import :P", and files declaring "module NAME;".
        /// Each matched file's text after its declaration is appended to the primary text. result
        /// maps module names to merged text, and two files exporting the same name make
        /// Dictionary.Add throw.
        /// </summary>
        public static void ExportModule(Dictionary<string, string> allModuleContents, out Dictionary<string, string> result)
        {
            result = new Dictionary<string, string>();
            // Holds, per path, either a primary file's merged text or "ignore" for a file that was
            // folded in. It is written into allModuleContents only after the loops, so every read
            // inside them sees the original texts.
            Dictionary<string, string> moduleContentsToIgnore = new Dictionary<string, string>();

            foreach (string moduleFilePath in allModuleContents.Keys)
            {
                string moduleContents = allModuleContents[moduleFilePath];

                // Only the first "export module " in a file is used, and partition interfaces are
                // skipped because their name contains ':'.
                int firstNameIndex = StringFunctions.IndexOf(moduleContents, "export module ");
                if (firstNameIndex > -1)
                {
                    int moduleNameBegin = firstNameIndex + "export module ".Length;
                    int moduleNameEnd = moduleContents.IndexOf(';', moduleNameBegin);
                    if(moduleNameEnd > -1)
                    {
                        string moduleName = moduleContents.Substring(moduleNameBegin, moduleNameEnd - moduleNameBegin).Trim();
                        if(moduleName.IndexOf(':') == -1 && CodeConversionHelperFunctions.IsCPlusPlusIdentifier(moduleName))
                        {
                            // Both spellings, with and without a space before ':', are normalized
                            // so that one search string finds them.
                            string modifiedModuleContents = moduleContents.Replace("export import:", "export import :");

                            // The searched text grows as partitions are appended, so imports
                            // inside appended partitions are found and folded in turn.
                            int exportImportPartitionIndex = -1;

                            //fold the exports
                            while ((exportImportPartitionIndex = StringFunctions.IndexOf(modifiedModuleContents, "export import :", exportImportPartitionIndex + 1)) > -1)
                            {
                                // The partition name lies between the ':' and the next ';'.
                                int importPartitionStart = modifiedModuleContents.IndexOf(':', exportImportPartitionIndex) + 1;
                                int importPartitionEnd = modifiedModuleContents.IndexOf(';', importPartitionStart);
                                string importPartition = modifiedModuleContents.Substring(importPartitionStart, importPartitionEnd - importPartitionStart).Trim();
                                if(CodeConversionHelperFunctions.IsCPlusPlusIdentifier(importPartition))
                                {
                                    foreach(string otherModuleFilePath in allModuleContents.Keys)
                                    {
                                        // Skips the module's own file and any file already folded
                                        // elsewhere; a file that holds another module's merged
                                        // text can still be searched.
                                        if (otherModuleFilePath != moduleFilePath && (!moduleContentsToIgnore.ContainsKey(otherModuleFilePath) || moduleContentsToIgnore[otherModuleFilePath] != "ignore"))
                                        {
                                            string otherModuleContents = allModuleContents[otherModuleFilePath];
                                            // The declaration must match exactly, with no spaces
                                            // around ':', and must be followed directly by ';'.
                                            int moduleDeclarationIndex = StringFunctions.IndexOf(otherModuleContents, "export module " + moduleName + ":" + importPartition);
                                            if (moduleDeclarationIndex > -1)
                                            {
                                                int moduleDeclarationEndIndex = moduleDeclarationIndex + ("export module " + moduleName + ":" + importPartition).Length;

                                                //make sure there's nothing on the line that would interfere with the conversion
                                                if (MiscellaneousFunctions.GetCharacterAt(otherModuleContents, moduleDeclarationEndIndex) == ';')
                                                {
                                                    // The declaration must be the first non-whitespace
                                                    // text on its line. Only "\r\n" counts as a line
                                                    // break, and any text before the declaration makes
                                                    // the file be skipped.
                                                    if (moduleDeclarationIndex > 0)
                                                    {
                                                        int end_of_previous_line = StringFunctions.LastIndexOf(otherModuleContents, "\r\n", moduleDeclarationIndex);
                                                        if (end_of_previous_line == -1)
                                                        {
                                                            if (otherModuleContents.Substring(0, moduleDeclarationIndex).Trim().Length > 0)
                                                                continue;
                                                        }
                                                        else
                                                        {
                                                            int start_of_previous_line = end_of_previous_line + "\r\n".Length;
                                                            if (otherModuleContents.Substring(start_of_previous_line, moduleDeclarationIndex - start_of_previous_line).Trim().Length > 0)
                                                                continue;
                                                        }
                                                    }

                                                    int endOfPartitionIndex = otherModuleContents.IndexOf(';', moduleDeclarationEndIndex);

                                                    // Everything after the declaration's ';' is
                                                    // appended, separated from the existing text by a
                                                    // blank line.
                                                    modifiedModuleContents += "\r\n\r\n" + otherModuleContents.Substring(endOfPartitionIndex + 1).TrimStart();

                                                    if (moduleContentsToIgnore.ContainsKey(moduleFilePath))
                                                        moduleContentsToIgnore[moduleFilePath] = modifiedModuleContents;
                                                    else
                                                        moduleContentsToIgnore.Add(moduleFilePath, modifiedModuleContents);

                                                    // Only the first matching file is folded for each
                                                    // import. A file that already holds its own merged
                                                    // text is not replaced by "ignore".
                                                    if (moduleContentsToIgnore.ContainsKey(otherModuleFilePath))
                                                        break;

                                                    moduleContentsToIgnore.Add(otherModuleFilePath, "ignore");
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            //fold the non-exports
                            modifiedModuleContents = modifiedModuleContents.Replace("import:", "import :");

                            // "export import :" also contains "import :", so re-exported
                            // partitions are looked up again here. Their files are either already
                            // marked "ignore" or fail the start-of-line check, because "export "
                            // precedes the match.
                            int importPartitionIndex = -1;
                            while ((importPartitionIndex = StringFunctions.IndexOf(modifiedModuleContents, "import :", importPartitionIndex + 1)) > -1)
                            {
                                int importPartitionStart = modifiedModuleContents.IndexOf(':', importPartitionIndex) + 1;
                                int importPartitionEnd = modifiedModuleContents.IndexOf(';', importPartitionStart);
                                string importPartition = modifiedModuleContents.Substring(importPartitionStart, importPartitionEnd - importPartitionStart).Trim();
                                if (CodeConversionHelperFunctions.IsCPlusPlusIdentifier(importPartition))
                                {
                                    foreach (string otherModuleFilePath in allModuleContents.Keys)
                                    {
                                        if (otherModuleFilePath != moduleFilePath && (!moduleContentsToIgnore.ContainsKey(otherModuleFilePath) || moduleContentsToIgnore[otherModuleFilePath] != "ignore"))
                                        {
                                            string otherModuleContents = allModuleContents[otherModuleFilePath];
                                            // Implementation partitions are matched by a "module
                                            // NAME:P" declaration.
                                            int moduleDeclarationIndex = StringFunctions.IndexOf(otherModuleContents, "module " + moduleName + ":" + importPartition);
                                            if (moduleDeclarationIndex > -1)
                                            {
                                                int moduleDeclarationEndIndex = moduleDeclarationIndex + ("module " + moduleName + ":" + importPartition).Length;

                                                //make sure there's nothing on the line that would interfere with the conversion
                                                if (MiscellaneousFunctions.GetCharacterAt(otherModuleContents, moduleDeclarationEndIndex) == ';')
                                                {
                                                    if (moduleDeclarationIndex > 0)
                                                    {
                                                        int end_of_previous_line = StringFunctions.LastIndexOf(otherModuleContents, "\r\n", moduleDeclarationIndex);
                                                        if (end_of_previous_line == -1)
                                                        {
                                                            if (otherModuleContents.Substring(0, moduleDeclarationIndex).Trim().Length > 0)
                                                                continue;
                                                        }
                                                        else
                                                        {
                                                            int start_of_previous_line = end_of_previous_line + "\r\n".Length;
                                                            if (otherModuleContents.Substring(start_of_previous_line, moduleDeclarationIndex - start_of_previous_line).Trim().Length > 0)
                                                                continue;
                                                        }
                                                    }

                                                    int endOfPartitionIndex = otherModuleContents.IndexOf(';', moduleDeclarationEndIndex);

                                                    modifiedModuleContents += "\r\n\r\n" + otherModuleContents.Substring(endOfPartitionIndex + 1).TrimStart();

                                                    if (moduleContentsToIgnore.ContainsKey(moduleFilePath))
                                                        moduleContentsToIgnore[moduleFilePath] = modifiedModuleContents;
                                                    else
                                                        moduleContentsToIgnore.Add(moduleFilePath, modifiedModuleContents);

                                                    if (moduleContentsToIgnore.ContainsKey(otherModuleFilePath))
                                                        break;

                                                    moduleContentsToIgnore.Add(otherModuleFilePath, "ignore");
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Last, every remaining file whose first "module NAME" is followed
                            // directly by ';' is folded in as an implementation unit. Partition
                            // files don't match, because ':' follows the name there, and unlike
                            // the partition passes this pass doesn't stop at the first match.
                            foreach (string otherModuleFilePath in allModuleContents.Keys)
                            {
                                if (otherModuleFilePath != moduleFilePath && (!moduleContentsToIgnore.ContainsKey(otherModuleFilePath) || moduleContentsToIgnore[otherModuleFilePath] != "ignore"))
                                {
                                    string otherModuleContents = allModuleContents[otherModuleFilePath];
                                    // Only the first occurrence is checked, so a file whose first
                                    // match is "module NAME2;" is not folded, because '2' follows
                                    // the name.
                                    int moduleDeclarationIndex = StringFunctions.IndexOf(otherModuleContents, "module " + moduleName);
                                    if (moduleDeclarationIndex > -1)
                                    {
                                        int moduleDeclarationEndIndex = moduleDeclarationIndex + ("module " + moduleName).Length;

                                        //make sure there's nothing on the line that would interfere with the conversion
                                        if (MiscellaneousFunctions.GetCharacterAt(otherModuleContents, moduleDeclarationEndIndex) == ';')
                                        {
                                            if (moduleDeclarationIndex > 0)
                                            {
                                                int end_of_previous_line = StringFunctions.LastIndexOf(otherModuleContents, "\r\n", moduleDeclarationIndex);
                                                if (end_of_previous_line == -1)
                                                {
                                                    if (otherModuleContents.Substring(0, moduleDeclarationIndex).Trim().Length > 0)
                                                        continue;
                                                }
                                                else
                                                {
                                                    int start_of_previous_line = end_of_previous_line + "\r\n".Length;
                                                    if (otherModuleContents.Substring(start_of_previous_line, moduleDeclarationIndex - start_of_previous_line).Trim().Length > 0)
                                                        continue;
                                                }
                                            }

                                            int endOfPartitionIndex = otherModuleContents.IndexOf(';', moduleDeclarationEndIndex);

                                            modifiedModuleContents += "\r\n\r\n" + otherModuleContents.Substring(endOfPartitionIndex + 1).TrimStart();

                                            if (moduleContentsToIgnore.ContainsKey(moduleFilePath))
                                                moduleContentsToIgnore[moduleFilePath] = modifiedModuleContents;
                                            else
                                                moduleContentsToIgnore.Add(moduleFilePath, modifiedModuleContents);

                                            // A file is marked "ignore" unless it already has an
                                            // entry.
                                            if (!moduleContentsToIgnore.ContainsKey(otherModuleFilePath))
                                                moduleContentsToIgnore.Add(otherModuleFilePath, "ignore");
                                        }
                                    }
                                }
                            }

                            //add the module back into our collection
                            result.Add(moduleName, modifiedModuleContents);
                        }
                    }
                }
            }

            // Primary files receive their merged text, and folded files receive "ignore".
            foreach (string key in moduleContentsToIgnore.Keys)
                allModuleContents[key] = moduleContentsToIgnore[key];
        }

        /// <summary>
        /// Builds the comment block placed in converted output when a statement is interrupted by a
        /// preprocessor statement. Each line starts with CommentMarker and lines are separated by
        /// "\r\n". The file name is mentioned only when it is non-empty, and the statement's start
        /// is shown with its leading whitespace trimmed.
        /// </summary>
        private static string ConvertingExpressionMessage(string line, string fileName)
        {
            return CommentFunctions.CommentMarker + "The following statement is interrupted by a preprocessor statement.\r\n\r\n"
                + CommentFunctions.CommentMarker + (fileName.Length > 0 ? "The original statement from the file " + fileName + " starts with:" : "The original statement starts with:") + "\r\n"
                + CommentFunctions.CommentMarker + CharacterConstants.Space + line.TrimStart()
                + "\r\n\r\n" + CommentFunctions.CommentMarker + "These cannot be handled by this converter.\r\n"
                + CommentFunctions.CommentMarker + "Modify this statement so that it is not interrupted by preprocessor statements and try the conversion again.";
        }

        /// <summary>
        /// Recognizes an "#ifndef X" or "#if !defined(X)" line followed by a matching #define. When
        /// the pair wraps nothing, it overwrites the #endif and a bare #define with "ignore" and
        /// returns true. preprocessorIfdefIgnored is set whenever the names match, even when false
        /// is returned. Example: with "#ifndef X" at index 10, "#define X" at 11 and
        /// FoundNearestEndifIndex returning 12, indices 11 and 12 become "ignore".
        /// </summary>
        public static bool FilterIfndefFromIfdef(string filteredLine, List<string> allFileLines, int fileIndex, ref bool preprocessorIfdefIgnored)
        {
            string defineValue;

            // Whitespace is removed before the second test, so "#if ! defined ( X )" also yields
            // X; the trailing ')' is trimmed off the name.
            if (MiscellaneousFunctions.StartsWith(filteredLine, 0, "#ifndef ", true, true, true))
                defineValue = filteredLine.TrimStart().Substring("#ifndef ".Length).Trim();
            else if (StringFunctions.StartsWith(StringFunctions.RemoveWhitespace(filteredLine), "#if!defined("))
                defineValue = StringFunctions.RemoveWhitespace(filteredLine).Substring("#if!defined(".Length).TrimEnd(')').Trim();
            else
                defineValue = "";

            // Any other kind of line returns false at once.
            if (defineValue.Length > 0)
            {
                // The next line found after fileIndex is macro-expanded and must begin with
                // #define.
                int trySurroundedByIndex = LineHelperFunctions.GetIndexForNearestNonemptyNoPreproLine(allFileLines, fileIndex + 1);
                if (trySurroundedByIndex > -1)
                {
                    string preProcessorIfdefLine = allFileLines[trySurroundedByIndex].Trim();
                    preProcessorIfdefLine = LineHelperFunctions.ExpandMacros(preProcessorIfdefLine);
                    if (StringFunctions.StartsWith(preProcessorIfdefLine, "#define"))
                    {
                        // Tabs become spaces and runs of spaces are collapsed, so the comparison
                        // ignores spacing.
                        string strippedLineForSingleSpaces = MiscellaneousFunctions.ReplaceAllOccurrences(preProcessorIfdefLine, "\t", CharacterConstants.Space, true, false, true);
                        MiscellaneousFunctions.NormalizeSpaces(ref strippedLineForSingleSpaces);

                        // "#define X" alone counts as surrounded. "#define X 1", with a value,
                        // counts as missing an #endif, and its line is not overwritten when the
                        // pair is dropped.
                        bool preProcessorIfdefIsSurroundedByEndif = strippedLineForSingleSpaces == "#define " + defineValue;
                        bool preProcessorIfdefIsMissingEndif = !preProcessorIfdefIsSurroundedByEndif && StringFunctions.StartsWith(strippedLineForSingleSpaces, "#define " + defineValue + " ");

                        //if the preprocessor if has the same condition as the preprocessor ifdef
                        if (preProcessorIfdefIsSurroundedByEndif || preProcessorIfdefIsMissingEndif)
                        {
                            //find the nearest preprocessor endif
                            int maybeSurroundingEndifIndex = LineHelperFunctions.FoundNearestEndifIndex(allFileLines, fileIndex);

                            //if the ifdef body isn't empty, it isn't meant to wrap the ifndef - otherwise, ignore the ifdef
                            preprocessorIfdefIgnored = true;
                            // The pair is dropped when the #endif directly follows the #define,
                            // when no #endif is found, or when GetNearestNonemptyNoPreproLine
                            // reports false for the lines after the #define.
                            if (maybeSurroundingEndifIndex == trySurroundedByIndex + 1 || maybeSurroundingEndifIndex == -1
                                || !LineHelperFunctions.GetNearestNonemptyNoPreproLine(allFileLines, trySurroundedByIndex + 1))
                            {
                                if (maybeSurroundingEndifIndex != -1)
                                {
                                    allFileLines[maybeSurroundingEndifIndex] = "ignore";
                                }

                                if (preProcessorIfdefIsSurroundedByEndif)
                                {
                                    allFileLines[trySurroundedByIndex] = "ignore";
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Named scope whose lineCount starts at 0 and moves by one per AddLine or RemoveLine, with
        /// no bounds; ScopeStack uses the count to decide when a scope is popped.
        /// </summary>
        private abstract class Scope
        {
            public readonly string name;

            public int lineCount { get; private set; }

            protected Scope(string name)
            {
                this.name = name;

                lineCount = 0;
            }

            public void AddLine()
            {
                ++lineCount;
            }

            public void RemoveLine()
            {
                --lineCount;
            }
        }

        private class TypeScope : Scope
        {
            public TypeScope(string name) : base(name) { }
        }

        /// <summary>
        /// A namespace scope also records whether it is anonymous.
        /// </summary>
        private class NamespaceScope : Scope
        {
            public bool anonymous { get; private set; }

            public NamespaceScope(string name, bool anonymous) : base(name)
            {
                this.anonymous = anonymous;
            }
        }

        /// <summary>
        /// Stack of scopes in which Pop removes the top scope only once its lineCount drops to 0. A
        /// scope pushed and then counted n times with IncrementLineCount needs n Pop calls to go. A
        /// scope never counted drops to -1 on its first Pop and stays on the stack.
        /// </summary>
        private class ScopeStack<T> where T : Scope
        {
            private readonly Stack<T> stack = new Stack<T>();

            public void Push(T scope)
            {
                stack.Push(scope);
            }

            /// <summary>
            /// Only the innermost scope is counted, and on an empty stack nothing happens.
            /// </summary>
            public void IncrementLineCount()
            {
                if (stack.Count > 0)
                    stack.Peek().AddLine();
            }

            /// <summary>
            /// Returns true whenever the stack was non-empty, whether or not the top scope was
            /// removed, and false on an empty stack.
            /// </summary>
            public bool Pop()
            {
                if (stack.Count > 0)
                {
                    stack.Peek().RemoveLine();

                    if (stack.Peek().lineCount == 0)
                    {
                        stack.Pop();
                    }

                    return true;
                }

                return false;
            }

            /// <summary>
            /// Hands back the scope that was popped, or the still-current top when its count hasn't
            /// reached 0. On an empty stack it hands back default(T), which is null for these
            /// classes.
            /// </summary>
            public void Pop(out T storeScope)
            {
                if (stack.Count > 0)
                {
                    stack.Peek().RemoveLine();
                    if (stack.Peek().lineCount == 0)
                    {
                        storeScope = stack.Pop();
                        return;
                    }
                    else
                    {
                        storeScope = stack.Peek();
                        return;
                    }
                }

                storeScope = default(T);
            }

            public bool hasEntries
            {
                get
                {
                    return stack.Count > 0;
                }
            }

            /// <summary>
            /// -1 if the stack is empty.
            /// </summary>
            public int topLineCount
            {
                get
                {
                    if (stack.Count > 0)
                        return stack.Peek().lineCount;

                    return -1;
                }
            }

            /// <summary>
            /// Dotted path of scope names from outermost to innermost. Stack.CopyTo writes the top
            /// first, so the array is read backwards. Empty names are skipped without adding a dot:
            /// pushing "A", "" and "B" gives "A.B".
            /// </summary>
            public string curr
            {
                get
                {
                    if (stack.Count > 0)
                    {
                        T[] scopesArray = new T[stack.Count];
                        stack.CopyTo(scopesArray, 0);

                        string s = "";
                        for (int i = scopesArray.Length - 1; i > -1; i--)
                        {
                            if (s.Length == 0)
                                s = scopesArray[i].name;
                            else if (scopesArray[i].name.Length > 0)
                                s += "." + scopesArray[i].name;
                        }

                        return s;
                    }
                    else
                        return "";
                }
            }
        }

        //account for the method definition having property-related keywords in it, which would affect the conversion
        private class PropertyStatementCheck
        {
            /// <summary>
            /// Accessor names for the getter and the setter, plus the keyword passed to the
            /// conversion lookups and appended after CommentMarker on rewritten lines.
            /// </summary>
            private readonly string propertyForeachKeyword;
            private readonly string propertyForeachValueKeyword;
            private readonly string propertyOperatorKeyword;

            public PropertyStatementCheck(string prop, string propValue, string operatorValue)
            {
                this.propertyForeachKeyword = prop;
                this.propertyForeachValueKeyword = propValue;
                this.propertyOperatorKeyword = operatorValue;
            }

            /// <summary>
            /// Rewrites the getter line found by FindPropertyAccessorLine, then the getter's
            /// definition line, then the setter and its definition. Each rewrite happens only when
            /// the name is followed by '(' once whitespace is removed, and an empty keyword skips
            /// that accessor entirely.
            /// </summary>
            public void ModifyPropertyKeyword(List<string> filteredLinesArray)
            {
                int lineIndex;
                bool hasDefinition;

                if (propertyForeachKeyword.Length > 0 && FindPropertyAccessorLine(filteredLinesArray,
                    propertyForeachKeyword, 0, out lineIndex, out hasDefinition))
                {
                    // Carriage returns are trimmed and the trailing comment is removed before the
                    // text is changed.
                    string line = filteredLinesArray[lineIndex].TrimEnd('\r');

                    string trailingComment;
                    CommentFunctions.RemoveTrailingComment(ref line, out trailingComment);

                    if (StringFunctions.RemoveWhitespace(line).Contains(propertyForeachKeyword + "("))
                    {
                        // The first occurrence of the getter name is replaced with the conversion
                        // for the operator keyword. The line is then prefixed with "__property "
                        // after its leading whitespace, and CommentMarker plus the operator
                        // keyword is appended.
                        line = MiscellaneousFunctions.ReplaceFirstOccurrence(line, propertyForeachKeyword,
                            VariableDeclarationValueConversion.GetKeywordConversionForDeclaredVariable(propertyOperatorKeyword), false, true);

                        line = MiscellaneousFunctions.GetLeadingWhitespace(line) + "__property " + line.Trim();
                        filteredLinesArray[lineIndex] = line + CommentFunctions.CommentMarker + propertyOperatorKeyword;
                    }

                    int definitionLineIndex;
                    // The definition is searched from the line after the accessor, whether or not
                    // the accessor line itself was rewritten, and every occurrence in it is
                    // replaced.
                    if (hasDefinition && FindPropertyAccessorDefinitionLine(filteredLinesArray, propertyForeachKeyword, lineIndex + 1, out definitionLineIndex))
                    {
                        string definitionLine = filteredLinesArray[definitionLineIndex].TrimEnd('\r');

                        if (StringFunctions.RemoveWhitespace(definitionLine).Contains(propertyForeachKeyword + "("))
                        {
                            definitionLine = MiscellaneousFunctions.ReplaceAllOccurrences(definitionLine, propertyForeachKeyword,
                                VariableDeclarationValueConversion.GetKeywordConversionForDeclaredVariable(propertyOperatorKeyword), false, false, true);

                            filteredLinesArray[definitionLineIndex] = definitionLine + CommentFunctions.CommentMarker + propertyOperatorKeyword;
                        }
                    }
                }

                int setterLineIndex;
                bool hasSetterDefinition;
                if (propertyForeachValueKeyword.Length > 0 && FindPropertyAccessorLine(filteredLinesArray,
                    propertyForeachValueKeyword, 0, out setterLineIndex, out hasSetterDefinition))
                {
                    string setterLine = filteredLinesArray[setterLineIndex];

                    // The setter line must also contain PropertyKeywords.SetterMarker, and its
                    // definition is handled only when the setter line itself was rewritten.
                    if (StringFunctions.RemoveWhitespace(setterLine).Contains(propertyForeachValueKeyword + "(") && setterLine.Contains(PropertyKeywords.SetterMarker))
                    {
                        string setterComment;
                        CommentFunctions.RemoveTrailingComment(ref setterLine, out setterComment);

                        setterLine = MiscellaneousFunctions.ReplaceFirstOccurrence(setterLine, propertyForeachValueKeyword,
                            VariableDeclarationValueConversion.GetSetterConversionForDeclaredVariable(propertyOperatorKeyword), false, true);

                        setterLine = MiscellaneousFunctions.GetLeadingWhitespace(setterLine) + "__property " + setterLine.Trim()
                            + CommentFunctions.CommentMarker + propertyOperatorKeyword;
                        filteredLinesArray[setterLineIndex] = setterLine;

                        int setterDefinitionLineIndex;
                        if (hasSetterDefinition && FindPropertyAccessorDefinitionLine(filteredLinesArray, propertyForeachValueKeyword, setterLineIndex + 1, out setterDefinitionLineIndex))
                        {
                            string setterDefinitionLine = filteredLinesArray[setterDefinitionLineIndex].TrimEnd('\r');

                            if (StringFunctions.RemoveWhitespace(setterDefinitionLine).Contains(propertyForeachValueKeyword + "(")
                                && setterDefinitionLine.Contains(PropertyKeywords.SetterMarker))
                            {
                                setterDefinitionLine = MiscellaneousFunctions.ReplaceAllOccurrences(setterDefinitionLine, propertyForeachValueKeyword,
                                    VariableDeclarationValueConversion.GetSetterConversionForDeclaredVariable(propertyOperatorKeyword), false, false, true);

                                filteredLinesArray[setterDefinitionLineIndex] = setterDefinitionLine + CommentFunctions.CommentMarker + propertyOperatorKeyword;
                            }
                        }
                    }
                }
            }
        }
    }
}
