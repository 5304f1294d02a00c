/*
 * Lifts lambda bodies out of a line and stores them under tokens; a body is either a braced block
 * after "=>" on the same line or one that starts on the following lines. Each body is replaced in
 * the line by a numbered token, and its converted lines are kept in a static dictionary keyed by
 * that token. RestoreLambdasFromTokens later finds the tokens, formats each stored body and
 * appends the shortened line and the bodies to MergedCode. The counter and dictionary are shared
 * static state; ResetLambdaCounter clears both together, so numbering restarts at 1 with an empty
 * table.
 */
using System.Collections.Generic;
using System.Text;

internal static class ObtaZa
{
    /// <summary>
    /// Tokens are this prefix followed by the counter, e.g. ObtaZaToken1, ObtaZaToken2.
    /// </summary>
    private const string LambdaTemporaryToken = "ObtaZaToken";
    /// <summary>
    /// Incremented before each token is built, so the first token after a reset ends in 1.
    /// </summary>
    private static int LambdaCounter;
    /// <summary>
    /// Maps each token to its body lines; RestoreLambdasFromTokens removes an entry once it has
    /// been restored.
    /// </summary>
    private static readonly Dictionary<string, List<string>> LambdaCode = new Dictionary<string, List<string>>();
    public static void ResetLambdaCounter()
    {
        LambdaCounter = 0;
        LambdaCode.Clear();
    }
    /// <summary>
    /// Scans Code for every "=&gt;" and handles two cases. If a brace block follows on the same
    /// line, it runs a nested full conversion of that block. If "=&gt;" ends the line, it collects
    /// the following lines until the braces balance, converting each with ConvertMisc and a
    /// recursive call, and removes those lines from Lines. Any other "=&gt;" leaves the line
    /// unchanged.
    /// </summary>
    public static void FindLambdas(ref string Code, List<string> Lines, int Index, ref int MergeIndex, CPPToCSharpConverter.MergeType ToMerge, StringBuilder MergedCode)
    {
        string PointerToken = "=>";
        int PointerLocation = -1;
        // Each search starts one past the previous match, and Code may have been rewritten in the
        // meantime, so later matches are sought in the updated text.
        while ((PointerLocation = CodeText.IndexOf(Code, PointerToken, PointerLocation + 1, false, true)) > -1)
        {
            int AfterPointerLocation = PointerLocation + PointerToken.Length;
            // The arrow counts as last when only trailing whitespace follows it.
            bool PointerIsLast = AfterPointerLocation == Code.TrimEnd().Length;
            bool CodeNextOnSameLine = !PointerIsLast && AfterPointerLocation < Code.Length && CodeText.CharAt(Code, AfterPointerLocation) == '{';
            if (App.ConversionStopped)
            {
                return;
            }
            if (CodeNextOnSameLine)
            {
                int OpenCurlyBrace = Code.IndexOf('{', AfterPointerLocation);
                int ClosingBraceIndex = BracketHelper.FindClosingCurlyBrace(Code, OpenCurlyBrace);
                // A block with no matching closing brace leaves the line unchanged.
                if (ClosingBraceIndex > -1)
                {
                    LambdaCounter++;
                    string TokenName = LambdaTemporaryToken + LambdaCounter.ToString();
                    // Example with the counter at 0: in "f = x => { return x; };" the body "return
                    // x;" is taken out and the braces with their content are replaced, giving "f =
                    // x => ObtaZaToken1;".
                    string RemainingCode = Code.Substring(OpenCurlyBrace + 1, ClosingBraceIndex - OpenCurlyBrace - 1).Trim();
                    Code = StringHelper.ReplaceCode(Code, OpenCurlyBrace, 1 + ClosingBraceIndex - OpenCurlyBrace, TokenName);
                    CastHandling.RemoveUnnecessaryReferenceParameterCastsForHandling(ref RemainingCode);
                    bool CheckForOutsideUsingStatementOrConditionalOperatorParent = false;
                    // A fresh ConversionData and parent are created for the nested conversion of
                    // the lambda body.
                    ConversionData SubConvertContext = new ConversionData();
                    SpecificConvertParentClass SubConvertParent = new SpecificConvertParentClass();
                    RemainingCode = ConversionProcess.Convert(new List<string>(CodeText.TextLines(RemainingCode)), true, false, "", "", ref CheckForOutsideUsingStatementOrConditionalOperatorParent, SubConvertContext, SubConvertParent);
                    List<string> NewLines = new List<string>(CodeText.TextLines(RemainingCode));
                    List<string> RemainingLines = new List<string>();
                    // The converted body is wrapped in braces at the outer line's indentation,
                    // with each line indented by one further ConvertTab.
                    string Indentation = CodeText.LeadingWhitespace(Code);
                    RemainingLines.Add(Indentation + "{");
                    foreach (string NewLine in NewLines)
                    {
                        RemainingLines.Add(Indentation + CSharpConversion.ConvertTab + NewLine);
                    }
                    RemainingLines.Add(Indentation + "}");
                    LambdaCode.Add(TokenName, RemainingLines);
                }
            }
            else if (PointerIsLast)
            {
                List<string> RemainingLines = new List<string>();
                string RemainingCode = "";
                bool FoundOpenBrace = false;
                // Lines before the first line that starts with '{' are stored unchanged in
                // RemainingLines.
                for (int I = Index + 1; I < Lines.Count; I++)
                {
                    string InnerCode = Lines[I].TrimEnd();
                    if (!FoundOpenBrace && CodeText.HasAtIndex(InnerCode, 0, '{', true))
                    {
                        FoundOpenBrace = true;
                    }
                    if (FoundOpenBrace)
                    {
                        // Blank, comment, preprocessor and "ignore" lines inside the body are
                        // copied unchanged; every other line is converted before it is stored.
                        if (InnerCode.Length > 0 && !CodeText.HasAtIndex(InnerCode, 0, CommentHandling.CommentStart, true, true, true) && InnerCode.TrimStart()[0] != '#' && InnerCode != "ignore")
                        {
                            string InnerComment;
                            CommentHandling.Strip(ref InnerCode, out InnerComment);
                            if (App.ConversionStopped)
                            {
                                return;
                            }
                            // Each body line is converted and searched for nested lambdas, so
                            // inner lambdas are tokenised before the outer body is stored.
                            MiscConversion.ConvertMisc(ref InnerCode, Lines, I, ToMerge, MergedCode, ref MergeIndex);
                            FindLambdas(ref InnerCode, Lines, I, ref MergeIndex, ToMerge, MergedCode);
                            // Converted lines are concatenated with no separators so that brace
                            // matching spans lines; PreviousLength marks where the current line
                            // begins inside RemainingCode.
                            int PreviousLength = RemainingCode.Length;
                            RemainingCode += InnerCode;
                            int OpenBraceIndex = RemainingCode.IndexOf('{');
                            int ClosingBraceIndex = BracketHelper.FindClosingCurlyBrace(RemainingCode, OpenBraceIndex);
                            if (ClosingBraceIndex > -1)
                            {
                                LambdaCounter++;
                                string TokenName = LambdaTemporaryToken + LambdaCounter.ToString();
                                // Maps the closing brace back into the current line. Example: 20
                                // characters of earlier lines, then "};", put the brace at 20,
                                // giving 0 here. The "}" stays in the body and ";" follows the
                                // token, so Code gains " ObtaZaToken1;".
                                int FromRemainingCodePosition = ClosingBraceIndex - PreviousLength;
                                if (FromRemainingCodePosition + 1 < InnerCode.Length)
                                {
                                    Code = Code + " " + TokenName + InnerCode.Substring(FromRemainingCodePosition + 1);
                                }
                                else //ClosingBraceIndex = RemainingCode.Length - 1, and we don't need anything to be added back after code merging
                                {
                                    Code = Code + " " + TokenName;
                                }
                                // If the rebuilt line still lacks a final semicolon, the following
                                // lines are pulled up, converted, appended to Code and removed
                                // until one ends in ';'.
                                if (!SemicolonHelper.ExistsAtEnd(Code) && !StringHelper.EndsWith(Code, ';'))
                                {
                                    // The index is not advanced after RemoveAt, because the next
                                    // line shifts into the same slot; comment, preprocessor and
                                    // "ignore" lines are stepped over and kept.
                                    for (int FindSemicolonIndex = I + 1; FindSemicolonIndex < Lines.Count;)
                                    {
                                        string StrippedFindSemicolonCode = Lines[FindSemicolonIndex].TrimEnd();
                                        string StrippedComment = "";
                                        if (StrippedFindSemicolonCode.Length > 0 && !CodeText.HasAtIndex(StrippedFindSemicolonCode, 0, CommentHandling.CommentStart, true, true, true) && StrippedFindSemicolonCode.TrimStart()[0] != '#' && StrippedFindSemicolonCode != "ignore")
                                        {
                                            CommentHandling.Strip(ref StrippedFindSemicolonCode, out StrippedComment);
                                            if (App.ConversionStopped)
                                            {
                                                return;
                                            }
                                            MiscConversion.ConvertMisc(ref StrippedFindSemicolonCode, Lines, FindSemicolonIndex, ToMerge, MergedCode, ref MergeIndex);
                                            FindLambdas(ref StrippedFindSemicolonCode, Lines, FindSemicolonIndex, ref MergeIndex, ToMerge, MergedCode);
                                        }
                                        else if (StrippedFindSemicolonCode.Length > 0)
                                        {
                                            FindSemicolonIndex++;
                                            continue;
                                        }
                                        // Blank lines take this path too and are removed; comments
                                        // stripped from merged lines are not carried over.
                                        Code = Code + StrippedFindSemicolonCode.TrimStart();
                                        Lines.RemoveAt(FindSemicolonIndex);
                                        if (StringHelper.EndsWith(StrippedFindSemicolonCode, ';'))
                                        {
                                            break;
                                        }
                                    }
                                }
                                for (int I2 = I; I2 >= Index + 1; I2--)
                                {
                                    Lines.RemoveAt(I2);
                                }
                                // The closing line contributes only the text up to and including
                                // its closing brace, plus its comment.
                                if (InnerComment.Length > 0)
                                {
                                    RemainingLines.Add(InnerCode.Substring(0, FromRemainingCodePosition + 1) + " " + CommentHandling.CommentToken + InnerComment);
                                }
                                else
                                {
                                    RemainingLines.Add(InnerCode.Substring(0, FromRemainingCodePosition + 1));
                                }
                                LambdaCode.Add(TokenName, RemainingLines);
                                break;
                            }
                            else
                            {
                                // If the braces never balance before the end of Lines, no token is
                                // stored and Code is unchanged.
                                if (InnerComment.Length > 0)
                                {
                                    RemainingLines.Add(InnerCode + " " + CommentHandling.CommentToken + InnerComment);
                                }
                                else
                                {
                                    RemainingLines.Add(InnerCode);
                                }
                            }
                        }
                        else
                        {
                            RemainingLines.Add(InnerCode);
                        }
                    }
                    else
                    {
                        RemainingLines.Add(InnerCode);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handles tokens from right to left. Each pass cuts Code at the rightmost token, appends the
    /// text after that token to the last line of its formatted body and pushes the body onto a
    /// stack, so popping yields the bodies left to right. Example: "a(ObtaZaToken1, ObtaZaToken2);"
    /// leaves "a(", body 1 ending with "," and body 2 ending with ");". Returns true only when the
    /// loop ends with at least one body restored; a stop request or an unknown token returns false
    /// without appending anything.
    /// </summary>
    public static bool RestoreLambdasFromTokens(ref string Code, StringBuilder MergedCode, CPPToCSharpConverter.MergeType ToMerge)
    {
        Stack<List<string>> AllCode = null;
        int LambdaIndex;
        // RightIndex searches from the end, so the last remaining token is handled first.
        while ((LambdaIndex = StringHelper.RightIndex(Code, LambdaTemporaryToken, Code.Length - 1)) > -1)
        {
            if (App.ConversionStopped)
            {
                return false;
            }
            string CurrentLambdaName = CodeParser.GetWord(Code, LambdaIndex);
            if (CurrentLambdaName.Length == 0)
            {
                return false;
            }
            if (!LambdaCode.ContainsKey(CurrentLambdaName))
            {
                return false;
            }
            string RemainingCode;
            // Text after the token, such as a closing parenthesis and semicolon, must follow the
            // body's closing brace, not the line head.
            int AfterLambda = LambdaIndex + CurrentLambdaName.Length;
            if (AfterLambda < Code.Length)
            {
                RemainingCode = Code.Substring(AfterLambda);
            }
            else
            {
                RemainingCode = "";
            }
            Code = Code.Substring(0, LambdaIndex).TrimEnd();
            List<string> CodeLines = LambdaCode[CurrentLambdaName];
            bool RestoreMerge;
            // DoNotMerge is forced on during formatting and switched off again only if this method
            // turned it on, so a value the caller set survives.
            if (ToMerge.DoNotMerge)
            {
                RestoreMerge = false;
            }
            else
            {
                ToMerge.DoNotMerge = true;
                RestoreMerge = true;
            }
            MergeCodeLines(CodeLines, ToMerge);
            // The trailing text is appended after formatting, so the formatter never sees it.
            if (RemainingCode.Length > 0)
            {
                CodeLines[CodeLines.Count - 1] += RemainingCode;
            }
            if (RestoreMerge)
            {
                ToMerge.DoNotMerge = false;
            }
            // The stack is created only when the first token is found; a null stack at the end
            // means nothing was restored.
            if (AllCode == null)
            {
                AllCode = new Stack<List<string>>();
            }
            AllCode.Push(CodeLines);
            LambdaCode.Remove(CurrentLambdaName);
        }
        if (AllCode != null)
        {
            // When the line began with a token, Code is empty and no empty line is added before
            // the bodies.
            if (Code.Length > 0)
            {
                MergedCode.Append("\r\n" + Code);
            }
            // The head of the line comes first, then each body in source order, each line preceded
            // by CRLF.
            while (AllCode.Count > 0)
            {
                List<string> CurrentCode = AllCode.Pop();
                for (int I = 0; I < CurrentCode.Count; I++)
                {
                    MergedCode.Append("\r\n" + CurrentCode[I]);
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Joins the lines with CRLF, formats them as C# and puts the result back into the same list
    /// object, so the list stored in LambdaCode and held by the caller now holds the formatted
    /// lines.
    /// </summary>
    private static void MergeCodeLines(List<string> CodeLines, CPPToCSharpConverter.MergeType ToMerge)
    {
        string Code = "";
        for (int I = 0; I < CodeLines.Count; I++)
        {
            string CurrentLine = CodeLines[I];
            if (I > 0)
            {
                Code += "\r\n";
            }
            Code += CurrentLine;
        }
        // The shared formatting preference is cleared before each body is formatted.
        SyntaxFormatting.ResetFormattingPreference();
        Code = CPPToCSharpConverter.FormatCSharpCodeFromString(Code, ToMerge.DoNotMerge, ToMerge, true).TrimEnd();
        // Clearing and refilling keeps the list reference; trailing whitespace was trimmed, so no
        // empty line is left at the end.
        CodeLines.Clear();
        CodeLines.AddRange(CodeText.TextLines(Code));
    }
}
