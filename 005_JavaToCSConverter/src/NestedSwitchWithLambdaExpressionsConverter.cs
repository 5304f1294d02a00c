/*
 * Turns each Java switch-arm lambda ("->") inside a nested switch into a numbered filler token and
 * later expands each token back into converted C++-style lambda code. InsertFillerTokens runs
 * first. It cuts each lambda body out of a statement, or out of the following unprocessed
 * statements, records its lines under a fresh filler name in a static map, and leaves the filler
 * in the statement. ReplaceFillerTokens then finds the fillers from the end, rewrites the header
 * before each with ConvertLambdaHeader, converts the stored body with ConvertLambdaBody, and
 * appends header and bodies to switchInfo.Output. The counter and map are static and shared by all
 * calls until Reset.
 */
using System.Collections.Generic;

/// To prepend a filler token for each lambda-expression within a nested switch.
internal static class NestedSwitchWithLambdaExpressionsConverter
{
    /// <summary>
    /// Filler names are this prefix plus the counter value, such as FillerLambdaToken1.
    /// </summary>
    public const string FillerTokenPrefix = "FillerLambdaToken";
    /// <summary>
    /// Only increases between Reset calls, so every filler name made in that span is distinct and
    /// Dictionary.Add never meets a duplicate key.
    /// </summary>
    private static int m_FillerCount;
    /// <summary>
    /// Maps each filler name to its lambda's lines; InsertFillerTokens adds entries and
    /// ReplaceFillerTokens reads them, converts the same list in place and removes the entry.
    /// </summary>
    private static readonly Dictionary<string, List<string>> m_LambdasByFiller = new Dictionary<string, List<string>>();

    /// <summary>
    /// Restarts numbering at 1 and drops any fillers that were never replaced.
    /// </summary>
    public static void Reset()
    {
        m_FillerCount = 0;
        m_LambdasByFiller.Clear();
    }

    /// <summary>
    /// Handles two shapes of "-&gt;": a brace block on the same line, or a body starting on a
    /// following line taken from unprocessedStatements, where nextIndex is the index of
    /// innerStatement's own line; consumed lines are removed from that list.
    /// </summary>
    public static void InsertFillerTokens(ref string innerStatement, List<string> unprocessedStatements, int nextIndex, ref int start, SwitchConverter.SwitchInfo switchInfo)
    {
        string lambdaToken = "->";
        int j = -1;
        // Each search resumes just after the previous "->" match, in whatever innerStatement has
        // become after an earlier replacement.
        while ((j = TextUtilities.IndexOfCodeToken(innerStatement, lambdaToken, j + 1, false, true)) > -1)
        {
            int lambdaTokenIndex = j + lambdaToken.Length;
            // True when "->" is the last non-blank text of the statement, meaning the body must
            // come from later lines.
            bool lambdaBodyIsInNextLine = lambdaTokenIndex == innerStatement.TrimEnd().Length;
            // For example "case 1 -> { a(); }" has a '{' as the next non-space character after
            // "->", so the same-line path is taken.
            bool lambdaBodyIsEmbractedInBraces = !lambdaBodyIsInNextLine && lambdaTokenIndex < innerStatement.Length && TextUtilities.NextNonSpaceChar(innerStatement, lambdaTokenIndex) == '{';

            if (App.IsCancelled)
                return;

            if (lambdaBodyIsEmbractedInBraces) // if the lambda body is a block that's embraced in braces within the same line as the lambda token
            {
                int leftBrace = innerStatement.IndexOf('{', lambdaTokenIndex);
                // Without a matching '}' nothing is replaced and the "->" is left as it is.
                int rightBrace = BracketMatcher.FindClosing(innerStatement, leftBrace);
                if (rightBrace > -1)
                {
                    m_FillerCount++;
                    string filler = FillerTokenPrefix + m_FillerCount;

                    string lambdaBody = innerStatement.Substring(leftBrace + 1, rightBrace - leftBrace - 1).Trim();
                    // Continuing the example, the statement becomes "case 1 -> FillerLambdaToken1"
                    // and lambdaBody is "a();".
                    innerStatement = StringExtras.ReplaceRange(innerStatement, leftBrace, 1 + rightBrace - leftBrace, filler);

                    LineNormalizer.Normalize(ref lambdaBody);
                    int indexInNextLine;
                    lambdaBody = BlockSplitter.Split(lambdaBody, out indexInNextLine, true, false, "", true);

                    List<string> lambdaBodyLines = new List<string>(TextUtilities.SplitLines(lambdaBody));

                    // Build the Java lambda.
                    List<string> javaLambdaLines = new List<string>();
                    // The indent comes from the rewritten statement, and the body lines are
                    // wrapped in braces one Indentation.Step deeper.
                    string javaLambdaIndent = TextUtilities.GetIndentation(innerStatement);
                    javaLambdaLines.Add(javaLambdaIndent + "{");
                    foreach (string bodyLine in lambdaBodyLines)
                        javaLambdaLines.Add(javaLambdaIndent + Indentation.Step + bodyLine);
                    javaLambdaLines.Add(javaLambdaIndent + "}");

                    m_LambdasByFiller.Add(filler, javaLambdaLines);
                }
            }
            else if (lambdaBodyIsInNextLine) // if the lambda body is not embraced in braces and it's in the next line
            {
                List<string> javaLambdaLines = new List<string>();
                string savedJavaLambdaEnd = "";
                bool blockIsSaved = false;

                // Lines before the first line that starts with '{' are still added to
                // javaLambdaLines unchanged, by the final else.
                for (int i = nextIndex + 1; i < unprocessedStatements.Count; i++) // start from the line after the lambda token
                {
                    string body = unprocessedStatements[i].TrimEnd();
                    if (!blockIsSaved && TextUtilities.StartsWithToken(body, 0, '{', true))
                        blockIsSaved = true;

                    if (blockIsSaved)
                    {
                        // Blank lines, lines holding only a line comment and lines equal to
                        // "ignore" skip preparation and are stored as they are.
                        if (body.Length > 0 && !TextUtilities.StartsWithToken(body, 0, CommentsAndStringLiteralsConverter.LineCommentMarker, true, true, true) && body != "ignore")
                        {
                            string inlineComment;
                            CommentsAndStringLiteralsConverter.SplitOffInlineComment(ref body, out inlineComment);

                            if (App.IsCancelled)
                                return;

                            // The case-constant prefixes are stripped here, then the line is
                            // prepared, and then the recursive call turns any inner "->" on this
                            // line into its own filler before brace matching.
                            TypeCatalog.Current.RemovePrefixes(ref body, switchInfo.QualifiedConstantCasePrefixes); // remove any QualifiedConstantCasePrefixes (if the switch expression is a qualified name)
                            TypeCatalog.Current.RemovePrefixes(ref body, switchInfo.RemovableConstantCasePrefixes); // remove any RemovableConstantCasePrefixes (if the switch expression is a qualified name)
                            StatementConverter.PrepareLine(ref body, unprocessedStatements, i);
                            InsertFillerTokens(ref body, unprocessedStatements, i, ref start, switchInfo);

                            // savedJavaLambdaEnd joins the prepared lines with no separators, and
                            // savedLength marks where the current body starts inside it, so the
                            // brace's position in body is savedRightBrace - savedLength.
                            int savedLength = savedJavaLambdaEnd.Length;
                            savedJavaLambdaEnd += body;

                            int savedLeftBrace = savedJavaLambdaEnd.IndexOf('{');
                            int savedRightBrace = BracketMatcher.FindClosing(savedJavaLambdaEnd, savedLeftBrace);
                            // A match appears only once the braces balance, for example after the
                            // lines "{", "foo();", "});".
                            if (savedRightBrace > -1)
                            {
                                m_FillerCount++;
                                string filler = FillerTokenPrefix + m_FillerCount;

                                // In that example, saved is "{foo();});" with savedLength 7 and
                                // the closing brace at 7, so subtractor is 0 and ");" follows the
                                // filler.
                                int subtractor = savedRightBrace - savedLength;
                                if (subtractor + 1 < body.Length)
                                    innerStatement += " " + filler + body.Substring(subtractor + 1);
                                else
                                    innerStatement += " " + filler;

                                // If the statement still looks unfinished after the filler, the
                                // following lines are pulled in until one ends with ';'.
                                if (!StatementHelper.IsCompleteBlock(innerStatement) && !StringExtras.EndsWithChar(innerStatement, ';'))
                                {
                                    // The index stays at i + 1 on every pass because each consumed
                                    // line is removed, which moves the next line into that slot.
                                    for (int lineNumber = i + 1; lineNumber < unprocessedStatements.Count; lineNumber--, lineNumber++)
                                    {
                                        string line = unprocessedStatements[lineNumber].TrimEnd();
                                        string lineComment = "";
                                        if (line.Length > 0 && !TextUtilities.StartsWithToken(line, 0, CommentsAndStringLiteralsConverter.LineCommentMarker, true, true, true) && line != "ignore")
                                        {
                                            CommentsAndStringLiteralsConverter.SplitOffInlineComment(ref line, out lineComment);

                                            if (App.IsCancelled)
                                                return;

                                            StatementConverter.PrepareLine(ref line, unprocessedStatements, lineNumber);
                                            InsertFillerTokens(ref line, unprocessedStatements, lineNumber, ref start, switchInfo);
                                        }

                                        // Comment-only lines are removed without being appended to
                                        // the statement.
                                        if (!TextUtilities.StartsWithToken(line, 0, CommentsAndStringLiteralsConverter.LineCommentMarker, true, true, true))
                                            innerStatement += line.TrimStart();
                                        unprocessedStatements.RemoveAt(lineNumber);

                                        if (StringExtras.EndsWithChar(line, ';'))
                                            break; // stop when the end of the statement is reached
                                    }
                                }

                                // Removes the lambda's own lines, from i down to nextIndex + 1;
                                // this runs after the lines beyond i were removed, so these
                                // indices still point at the same lines.
                                for (int removeIndex = i; removeIndex >= nextIndex + 1; removeIndex--)
                                {
                                    unprocessedStatements.RemoveAt(removeIndex);
                                }

                                // Build the Java lambda.
                                if (inlineComment.Length > 0)
                                    javaLambdaLines.Add(body.Substring(0, subtractor + 1) + " " + CommentsAndStringLiteralsConverter.CommentPrefix + inlineComment);
                                else
                                    javaLambdaLines.Add(body.Substring(0, subtractor + 1));

                                // javaLambdaLines ends with the text up to and including the
                                // closing brace; the inline comment is kept on that line.
                                m_LambdasByFiller.Add(filler, javaLambdaLines);
                                // Only the first balanced block after the "->" is captured.
                                break; // stop when complete lambda is found
                            }
                            else
                            {
                                // An unbalanced line is kept whole, with any inline comment put
                                // back after CommentPrefix.
                                if (inlineComment.Length > 0)
                                    javaLambdaLines.Add(body + " " + CommentsAndStringLiteralsConverter.CommentPrefix + inlineComment);
                                else
                                    javaLambdaLines.Add(body);
                            }
                        }
                        else
                            javaLambdaLines.Add(body);
                    }
                    else
                        javaLambdaLines.Add(body);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only if at least one filler was expanded. On cancellation, a filler with no
    /// recorded lambda, or an empty identifier, it returns false and writes nothing to Output.
    /// </summary>
    public static bool ReplaceFillerTokens(ref string result, SwitchConverter.SwitchInfo switchInfo, bool doConvertImmediately)
    {
        // A stack is used because fillers are handled right to left; popping returns them left to
        // right for output.
        Stack<List<string>> javaLambdas = null;
        int j;
        // Searches from the end; result is cut back to the text before each filler, so the next
        // pass finds the filler before it.
        while ((j = StringExtras.LastIndexOfCode(result, FillerTokenPrefix, result.Length - 1)) > -1)
        {
            if (App.IsCancelled)
                return false;

            // The full identifier is taken, so FillerLambdaToken12 is not mistaken for
            // FillerLambdaToken1.
            string token = IdentifierFinder.IdentifierAt(result, j);
            if (token.Length == 0)
                return false;

            if (!m_LambdasByFiller.ContainsKey(token))
                return false;

            string afterToken;
            // afterToken holds the text between this filler and the next one (or the statement's
            // end), such as ");", and is later appended to the last lambda line.
            int afterTokenIndex = j + token.Length;
            if (afterTokenIndex < result.Length)
                afterToken = result.Substring(afterTokenIndex);
            else
                afterToken = "";
            result = result.Substring(0, j).TrimEnd();

            List<string> javaLambda = m_LambdasByFiller[token];
            // The stored lambda lines are passed too, so a one-statement body can receive a
            // "return".
            ConvertLambdaHeader(ref result, switchInfo, javaLambda);

            bool saveJavaStatementsWithinNestedSwitchWithLambdaExpressions;
            // If the flag is already set, it is left alone and not cleared here, so the code that
            // set it keeps control of it.
            if (switchInfo.IsJavaStatementWithinNestedSwitchWithLambdaExpressions)
            {
                saveJavaStatementsWithinNestedSwitchWithLambdaExpressions = false; // we don't want to destory the value of 'IsJavaStatementWithinNestedSwitchWithLambdaExpressions' within the nested switch with lambda expressions
            }
            else
            {
                switchInfo.IsJavaStatementWithinNestedSwitchWithLambdaExpressions = true; // we want to preserve java statements
                saveJavaStatementsWithinNestedSwitchWithLambdaExpressions = true; // we want to reset 'IsJavaStatementWithinNestedSwitchWithLambdaExpressions'
            }

            // Converts javaLambda in place, so the map entry and the pushed list hold the
            // converted lines.
            ConvertLambdaBody(javaLambda, switchInfo, doConvertImmediately, switchInfo.LeadingWhitespace);

            if (afterToken.Length > 0)
                javaLambda[javaLambda.Count - 1] += afterToken;

            if (saveJavaStatementsWithinNestedSwitchWithLambdaExpressions)
                switchInfo.IsJavaStatementWithinNestedSwitchWithLambdaExpressions = false; // to reset 'IsJavaStatementWithinNestedSwitchWithLambdaExpressions'.

            if (javaLambdas == null)
                javaLambdas = new Stack<List<string>>();
            javaLambdas.Push(javaLambda);
            // Each entry is removed once expanded, so a filler can be expanded only once.
            m_LambdasByFiller.Remove(token);
        }

        if (javaLambdas != null)
        {
            // The leading statement text, which holds the converted header of the first lambda,
            // goes out first, then each lambda's lines; every line is prefixed with CRLF.
            if (result.Length > 0)
                switchInfo.Output.Append("\r\n" + result);
            while (javaLambdas.Count > 0)
            {
                List<string> javaLambda = javaLambdas.Pop();
                for (int i = 0; i < javaLambda.Count; i++)
                    switchInfo.Output.Append("\r\n" + javaLambda[i]);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rewrites the header that ends with "=&gt;" into "[&amp;] (parameters)". If the header
    /// assigns to a variable of function type, its parameter types are filled from that type. A
    /// single-statement body may also get a "return". The result is true whenever a header was
    /// rewritten, even if the assignment step found nothing to change.
    /// </summary>
    private static bool ConvertLambdaHeader(ref string innerStatement, SwitchConverter.SwitchInfo switchInfo, List<string> unprocessedStatements)
    {
        if (StringExtras.ContainsCode(innerStatement, "=>"))
        {
            bool success = false;
            int lambdaTokenIndex = StringExtras.LastIndexOfCode(innerStatement, "=>");
            // A parenthesized list such as "(a, b) =>" is converted by ParameterListConverter; the
            // converted list is also recorded in switchInfo.LambdaParameterLists.
            if (TextUtilities.PreviousNonSpaceChar(innerStatement, lambdaTokenIndex - 1) == ')') // if the lambda parameter list is embraced in parantheses
            {
                int rightParanthesis = innerStatement.LastIndexOf(')');
                int leftParanthesis = BracketMatcher.FindOpening(innerStatement, rightParanthesis);
                if (leftParanthesis > -1)
                {
                    string parameterList = BracketMatcher.GetContents(innerStatement, leftParanthesis);
                    string remainingParameters = "";
                    int countParameters;
                    string parameters = ParameterListConverter.Convert(parameterList, out countParameters, false, false, "", ref remainingParameters, true, true, switchInfo.Parameters.Count, false, null);

                    switchInfo.LambdaParameterLists.Append(parameters);

                    // Everything from the opening parenthesis onward, including "=>", is replaced.
                    innerStatement = innerStatement.Substring(0, leftParanthesis) + "[&] (" + parameters + ")";
                    success = true;
                }
            }
            else
            {
                // if the lambda parameter list is not embraced in parantheses
                string parameterName = IdentifierFinder.IdentifierEndingAt(innerStatement, lambdaTokenIndex - 1); // find the assocaited parameter name
                // A bare parameter such as "x =>" becomes "[&] (std::any x)" when UseStdAny is
                // set, otherwise a void pointer parameter in the configured pointer syntax.
                int parameterNameIndex = StringExtras.LastIndexOfCode(innerStatement, parameterName, lambdaTokenIndex);
                if (Options.General.UseStdAny)
                    innerStatement = innerStatement.Substring(0, parameterNameIndex) + "[&] (std::any " + parameterName + ")";
                else
                    innerStatement = innerStatement.Substring(0, parameterNameIndex) + "[&] (void" + StatementConverter.PointerSyntax("*") + parameterName + ")";
                success = true;
            }

            if (success)
            {
                int lambdaToken = StringExtras.LastIndexOfCode(innerStatement, "[&]");
                // Only a '=' directly before "[&]" starts the assignment handling; the next check
                // rules out "==" and "!=".
                if (TextUtilities.PreviousNonSpaceChar(innerStatement, lambdaToken - 1) == '=') // if the lambda token is part of a switch statement case assignment
                {
                    int equalToken = innerStatement.LastIndexOf('=', lambdaToken - 1);
                    char charBeforeLastEqual = TextUtilities.PreviousNonSpaceChar(innerStatement, equalToken - 1);
                    if (charBeforeLastEqual != '=' && charBeforeLastEqual != '!') // if charBeforeLastEqual is not a part of a comparison operator
                    {
                        // The identifier just before the '=' is looked up; only a variable whose
                        // type is a function type is handled further.
                        string statementSwitchExpression = IdentifierFinder.IdentifierEndingAt(innerStatement.Substring(0, equalToken).TrimEnd(), -1);
                        if (statementSwitchExpression.Length > 0)
                        {
                            VariableDeclaration expressionType = TypeCatalog.Current.FindVariable(statementSwitchExpression);
                            if (expressionType != null && expressionType.Type.IsFunctionType) // if the variable's type is a function type
                            {
                                // The ']' found is the one that closes "[&]", and the parameter
                                // list must follow it.
                                int rightBrace = innerStatement.IndexOf(']', equalToken + 1);
                                if (rightBrace + 1 < innerStatement.Length && TextUtilities.NextNonSpaceChar(innerStatement, rightBrace + 1) == '(') // if there is a left paranthesis after the right brace
                                {
                                    int leftParanthesis = innerStatement.IndexOf('(', rightBrace + 1);
                                    int rightParanthesis = BracketMatcher.FindClosing(innerStatement, leftParanthesis);
                                    if (rightParanthesis > -1)
                                    {
                                        string lambdaParameterList = BracketMatcher.GetContents(innerStatement, leftParanthesis, rightParanthesis);
                                        if (lambdaParameterList.Length > 0)
                                        {
                                            List<string> convertedLambdaParameterTypes = new List<string>();

                                            // begin conversion
                                            string functionType = expressionType.Type.FullName;
                                            bool isReturnStatement;
                                            // The lambda parameters are split on commas outside
                                            // brackets, so a template type containing a comma
                                            // stays one parameter.
                                            string[] lambdaParameters = TextUtilities.SplitOutsideBrackets(lambdaParameterList, ',', false);

                                            isReturnStatement = expressionType.Type.ReturnsValue;

                                            string functionTypeWithoutTypeArguments = BracketMatcher.GetContents(functionType, 0, functionType.Length - 1);
                                            // Types are collected only when the type text without
                                            // its type arguments ends in ')'. Each collected type
                                            // is trimmed of spaces and trailing '*'.
                                            if (StringExtras.EndsWithChar(functionTypeWithoutTypeArguments, ')')) // if the return type is also a function type
                                            {
                                                int rightParenthesisOfReturnType = BracketMatcher.FindOpening(functionTypeWithoutTypeArguments, functionTypeWithoutTypeArguments.Length - 1);
                                                if (rightParenthesisOfReturnType > -1)
                                                {
                                                    string lambdaReturnParameterList = BracketMatcher.GetContents(functionTypeWithoutTypeArguments, rightParenthesisOfReturnType, functionTypeWithoutTypeArguments.Length - 1);
                                                    if (lambdaReturnParameterList.Length > 0)
                                                    {
                                                        string[] lambdaReturnParameters = TextUtilities.SplitOutsideBrackets(lambdaReturnParameterList, ',', false);

                                                        for (int i = 0; i < lambdaReturnParameters.Length; i++)
                                                            convertedLambdaParameterTypes.Add(lambdaReturnParameters[i].Trim().TrimEnd(new char[] { '*', ' ' }));
                                                    }
                                                }
                                            }

                                            if (convertedLambdaParameterTypes.Count > 0)
                                            {
                                                string convertedLambdaParameterList = "";
                                                // Parameter i takes collected type i when it was
                                                // typed std::any, void*, Object* or object*; any
                                                // other parameter is kept as written.
                                                for (int i = 0; i < lambdaParameters.Length; i++)
                                                {
                                                    if (i > 0)
                                                        convertedLambdaParameterList += ", ";

                                                    string lambdaParameter = lambdaParameters[i].Trim();
                                                    if (StringExtras.StartsWithIgnoringSpace(lambdaParameter, "std::any"))
                                                    {
                                                        string parameterName = lambdaParameter.Substring("std::any".Length).TrimStart();
                                                        convertedLambdaParameterList += convertedLambdaParameterTypes[i] + " " + parameterName;
                                                    }
                                                    else
                                                    {
                                                        string typelessLambdaParameter = StringExtras.RemoveSpaces(lambdaParameter);
                                                        if (StringExtras.StartsWithIgnoringSpace(typelessLambdaParameter, "void*") || StringExtras.StartsWithIgnoringSpace(typelessLambdaParameter, "Object*") || StringExtras.StartsWithIgnoringSpace(typelessLambdaParameter, "object*"))
                                                        {
                                                            int asteriskToken = lambdaParameter.IndexOf('*');
                                                            string parameterName = lambdaParameter.Substring(asteriskToken + 1).Trim();
                                                            convertedLambdaParameterList += convertedLambdaParameterTypes[i] + " " + parameterName;
                                                        }
                                                        else
                                                            convertedLambdaParameterList += lambdaParameter;
                                                    }
                                                }

                                                // Only the text between the parentheses is replaced,
                                                // so "[&] (" and ")" stay.
                                                innerStatement = StringExtras.ReplaceRange(innerStatement, leftParanthesis + 1, rightParanthesis - leftParanthesis - 1, convertedLambdaParameterList);
                                            }
                                            // end conversion

                                            if (isReturnStatement && unprocessedStatements != null && TextUtilities.StartsWithToken(unprocessedStatements[0], 0, '{', true)) // begin adding 'return'
                                            {
                                                // Applies only to a function type that returns a
                                                // value and a body that opens with '{'.
                                                int first = StatementScanner.NextStatementIndex(unprocessedStatements, 1);
                                                if (first > -1)
                                                {
                                                    int last = StatementScanner.NextStatementIndex(unprocessedStatements, first + 1);
                                                    // The statement after the first one must be the
                                                    // closing '}', so exactly one statement lies inside,
                                                    // and it must not already start with "return".
                                                    if (last > -1 && TextUtilities.StartsWithToken(unprocessedStatements[last], 0, '}', true) && !TextUtilities.StartsWithToken(unprocessedStatements[first], 0, "return", true, true, true)) // if there is a single statement in the single statement body
                                                    {
                                                        // The line's indentation is kept and "return " is
                                                        // inserted before its text.
                                                        unprocessedStatements[first] = TextUtilities.GetIndentation(unprocessedStatements[first]) + "return " + unprocessedStatements[first].TrimStart();
                                                    }
                                                }
                                            } // end adding 'return'
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached after any successful header rewrite, whatever happened in the assignment
                // step.
                return true;
            }
        }
        // Returns false when the header has no "=>" or the parenthesized list has no matching '('.
        return false;
    }

    /// <summary>
    /// Joins p_List into one CRLF-separated text, converts it with SwitchConverter and replaces
    /// p_List's contents with the resulting lines, so callers holding the same list see the change.
    /// </summary>
    private static void ConvertLambdaBody(List<string> p_List, SwitchConverter.SwitchInfo switchInfo, bool doConvertImmediately, string leadingWhitespace)
    {
        // Set before conversion, and reset to false in finally even if conversion throws; it is
        // reset to false, not to its earlier value.
        switchInfo.IsConvertingLambdaBody = true; // this information is required, and therefore must be captured

        // begin processing
        try
        {
            string combined = "";
            for (int i = 0; i < p_List.Count; i++)
            {
                string statement = p_List[i];
                // When converting immediately, each line is reindented to leadingWhitespace before
                // joining.
                if (doConvertImmediately)
                    StatementConverter.Reindent(ref statement, leadingWhitespace);

                if (i > 0)
                    combined += "\r\n";
                combined += statement;
            }

            // The conversion cache is cleared before each body is converted.
            ConversionCache.Clear();
            // The flag passed here was set by ReplaceFillerTokens for the duration of this call
            // unless an enclosing caller had already set it.
            combined = SwitchConverter.Convert(combined, switchInfo.IsJavaStatementWithinNestedSwitchWithLambdaExpressions, switchInfo, true).TrimEnd(); // pass 'switchInfo.IsJavaStatementWithinNestedSwitchWithLambdaExpressions' to signify whether or not the java code which is being converted is a java statement
            p_List.Clear();
            // Trailing whitespace was trimmed, so the list does not end with an empty line.
            p_List.AddRange(TextUtilities.SplitLines(combined));
        }

        // must revert
        finally
        {
            switchInfo.IsConvertingLambdaBody = false;
        }
        // end processing
    }
} // end class NestedSwitchWithLambdaExpressionsConverter
