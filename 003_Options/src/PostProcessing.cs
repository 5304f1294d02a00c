/*
 * Rewrites C and C++ idioms that survive conversion, one source line at a time, and strips marked
 * sections from the finished output list. The private Fix and fix helpers take the line by ref and
 * rewrite it in place: unary operator tokens, STDMETHOD-style declaration macros, TRY/CATCH/THROW
 * exception macros, string and character literal prefixes and suffixes, and function pointer
 * references. Most scanning loops find each match with the StringHelper search helpers, which skip
 * comment tags, then splice replacement text in. They check App.Canceling on every match and
 * return at once, so a cancelled call can leave a line only partly rewritten.
 * RemoveUnusedPreprocessorCode works on the whole output list instead, deleting lines between
 * marker comments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public static partial class PostProcessing
{
    /// <summary>
    /// Replaces each key of _g462 found outside comment tags with its mapped value, unless the
    /// characters around the match show the token should stay as written.
    /// </summary>
    private static void FixUnaryOperators(ref string line)
    {
        foreach (string unaryOp in _g462.Keys)
        {
            // Starting at -1 makes the first search begin at index 0; each later search begins one
            // past the previous match, so text just spliced in at that spot is not searched again
            // from its start.
            int unaryOpIndex = -1;
            while ((unaryOpIndex = StringHelper.indexOfIgnoreCaseOutsideCommentTags(line, unaryOp, unaryOpIndex + 1, true)) > -1)
            {
                if (App.Canceling)
                    return;

                // A token is left alone when it is immediately followed by an opening or closing
                // bracket, a separator or an operator character; a token at the very end of the
                // line skips this test.
                int endOfUnaryOp = unaryOpIndex + unaryOp.Length;
                if (endOfUnaryOp < line.Length)
                {
                    char charFollowingUnaryOp = StringHelper.getChar(line, endOfUnaryOp);
                    if (charFollowingUnaryOp == '(' || charFollowingUnaryOp == '?' || charFollowingUnaryOp == ':' || charFollowingUnaryOp == ')' || charFollowingUnaryOp == ',' || charFollowingUnaryOp == ';' || charFollowingUnaryOp == ']' || charFollowingUnaryOp == '=' || charFollowingUnaryOp == '!' || charFollowingUnaryOp == '+' || charFollowingUnaryOp == '-' || charFollowingUnaryOp == '*' || charFollowingUnaryOp == '/' || charFollowingUnaryOp == '<' || charFollowingUnaryOp == '>' || charFollowingUnaryOp == '~' || charFollowingUnaryOp == '|' || charFollowingUnaryOp == '&' || charFollowingUnaryOp == '^')
                        continue;
                }

                if (unaryOpIndex > 0)
                {
                    // The character before the token is taken from getPreviousChar at the index
                    // just before it; an opening bracket, a comma, or an arithmetic, comparison,
                    // '!' or '~' character there keeps the token unchanged.
                    char charPreceedingUnaryOp = StringHelper.getPreviousChar(line, unaryOpIndex - 1);
                    if (charPreceedingUnaryOp == '(' || charPreceedingUnaryOp == ',' || charPreceedingUnaryOp == '[')
                        continue;
                    if (charPreceedingUnaryOp == '+' || charPreceedingUnaryOp == '-')
                        continue;
                    if (charPreceedingUnaryOp == '*' || charPreceedingUnaryOp == '/' || charPreceedingUnaryOp == '<' || charPreceedingUnaryOp == '>')
                        continue;
                    if (charPreceedingUnaryOp == '!' || charPreceedingUnaryOp == '~')
                        continue;
                    // The keys "not" and "compl" are still replaced after '?', ':', '=', '|', '&'
                    // or '^'; every other key is kept as written in that position.
                    if (!unaryOp.Equals("not") && !unaryOp.Equals("compl") && (charPreceedingUnaryOp == '?' || charPreceedingUnaryOp == ':' || charPreceedingUnaryOp == '=' || charPreceedingUnaryOp == '|' || charPreceedingUnaryOp == '&' || charPreceedingUnaryOp == '^'))
                        continue;
                }

                // The replacement needs some non-whitespace text before the token, so a token at
                // the start of a line, or after indentation only, is never replaced.
                if (unaryOpIndex != 0 && line.Substring(0, unaryOpIndex).Trim().Length != 0)
                    line = StringHelper.removeCharsAndInsertString(line, unaryOpIndex, unaryOp.Length, _g462[unaryOp]);
            }
        }
    }
    /// <summary>
    /// Expands the STDMETHOD, STDMETHOD_ and STDMETHODIMP_ declaration macros into plain
    /// declarations with STDMETHODCALLTYPE; a line that matches none of them, or whose parentheses
    /// do not parse, is left unchanged.
    /// </summary>
    private static void FixExceptionFunctions(ref string line)
    {
        // Every form handled below contains a parenthesis, so a line without one is skipped
        // cheaply.
        if (line.IndexOf('(') == -1)
            return;


        if (StringHelper.regionMatches(line, 0, "STDMETHOD(", true, true, true))
        {
            int realFuncStart = StringUtil.indexOf(line, "STDMETHOD(");
            // The first '(' on the line is taken as the macro's own parenthesis, which holds when
            // the macro is the first thing on the line.
            int openParen = line.IndexOf('(');
            int closeParen = Comment.closeParenIndex(line, openParen);
            if (closeParen > -1)
            {
                string args = Comment.getOriginalStringInCommentTags(line, openParen, closeParen);
                if (args.Length > 0)
                {
                    // The replaced span runs from the macro name through its closing parenthesis,
                    // so "STDMETHOD(Foo)(int x)" becomes "virtual HRESULT STDMETHODCALLTYPE
                    // Foo(int x)".
                    line = StringHelper.removeCharsAndInsertString(line, realFuncStart, 1 + closeParen - realFuncStart, "virtual HRESULT STDMETHODCALLTYPE " + args);
                    return;
                }
            }
        }
        else if (line.IndexOf('_') > -1 && StringHelper.regionMatches(line, 0, "STDMETHOD_(", true, true, true))
        {
            int realFuncStart = StringUtil.indexOf(line, "STDMETHOD_(");
            int openParen = line.IndexOf('(');
            int closeParen = Comment.closeParenIndex(line, openParen);
            if (closeParen > -1)
            {
                string args = Comment.getStringInCommentTags(line, openParen, closeParen);
                if (args.Length > 0)
                {
                    string[] split = StringHelper.split(args, ',', false);
                    // Exactly two arguments are required; "STDMETHOD_(ULONG, AddRef)()" becomes
                    // "virtual ULONG STDMETHODCALLTYPE AddRef()", and any other argument count
                    // leaves the line unchanged.
                    if (split.Length == 2)
                    {
                        string type = split[0].Trim();
                        string name = split[1].Trim();
                        line = StringHelper.removeCharsAndInsertString(line, realFuncStart, 1 + closeParen - realFuncStart, "virtual " + type + " STDMETHODCALLTYPE " + name);
                        return;
                    }
                }
            }
        }
        else if (line.IndexOf('_') > -1 && StringHelper.regionMatches(line, 0, "STDMETHODIMP_(", true, true, true))
        {
            int realFuncStart = StringUtil.indexOf(line, "STDMETHODIMP_(");
            int openParen = line.IndexOf('(');
            int closeParen = Comment.closeParenIndex(line, openParen);
            if (closeParen > -1)
            {
                string args = Comment.getStringInCommentTags(line, openParen, closeParen);
                if (args.Length > 0)
                {
                    string[] split = StringHelper.split(args, ',', false);
                    // The single argument is the return type, so "STDMETHODIMP_(ULONG)" becomes
                    // "ULONG STDMETHODCALLTYPE" and any text after the macro is kept.
                    if (split.Length == 1)
                    {
                        string type = split[0].Trim();
                        line = StringHelper.removeCharsAndInsertString(line, realFuncStart, 1 + closeParen - realFuncStart, type + " STDMETHODCALLTYPE");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Rewrites exception macros into the LibMacros keywords, keeping the line's original
    /// indentation; lines matching no form are left unchanged.
    /// </summary>
    private static void FixMacros(ref string line)
    {
        string trimmedLine = line.Trim();
        if (trimmedLine.Equals("TRY"))
        {
            line = StringHelper.getIndent(line) + LibMacros._TRY;
        }
        else if (trimmedLine.Equals("END_CATCH") || trimmedLine.Equals("END_CATCH_ALL"))
        {
            // Both END_CATCH forms have no counterpart, so the whole line is set to the literal
            // "ignore" rather than being rewritten.
            line = "ignore";
        }
        else if (StringUtil.startsWith(trimmedLine, "CATCH(") || StringUtil.startsWith(trimmedLine, "AND_CATCH("))
        {
            int openParen = line.IndexOf('(');
            int closeParen = Comment.closeParenIndex(line, openParen);
            if (closeParen > -1)
            {
                string paramStr = Comment.getStringInCommentTags(line, openParen, closeParen);
                if (paramStr.Length > 0)
                {
                    string[] splitParams = StringHelper.split(paramStr, ',', false);
                    // A form such as "CATCH(CException, e)" becomes the catch keyword followed by
                    // "(CException e)"; any other argument count leaves the line unchanged.
                    if (splitParams.Length == 2)
                    {
                        string type = splitParams[0].Trim();
                        string var = splitParams[1].Trim();
                        line = StringHelper.getIndent(line) + LibMacros._CATCH + " (" + type + " " + var + ")";
                    }
                }
            }
        }
        else if (StringUtil.startsWith(trimmedLine, "CATCH_ALL(") || StringUtil.startsWith(trimmedLine, "AND_CATCH_ALL("))
        {
            int openParen = line.IndexOf('(');
            string varStr = Comment.getStringInCommentTags(line, openParen);
            if (varStr.Length > 0)
            {
                string[] splitParams = StringHelper.split(varStr, ',', false);
                if (splitParams.Length == 1)
                {
                    // The catch-all variable gets type Exception for Java, C# and VB targets and
                    // System.Exception for C++/CLI; for any other target the line is left
                    // unchanged.
                    if (App.TargetLanguageIsJava || App.TargetLanguageIsCSharp || App.TargetLanguageIsVB)
                    {
                        line = StringHelper.getIndent(line) + LibMacros._CATCH + " (Exception " + varStr + ")";
                    }
                    else if (App.TargetLanguageIsCPlusPlusCLI)
                    {
                        line = StringHelper.getIndent(line) + LibMacros._CATCH + " (System.Exception " + varStr + ")";
                    }
                }
            }

        }
        else
        {
            // The comparison uses the trimmed line with its comments removed, so "THROW_LAST();"
            // followed by a trailing comment still matches.
            if (StringUtil.getCommentless(trimmedLine).Equals("THROW_LAST();"))
            {
                line = StringHelper.getIndent(line) + LibMacros._THROW + ";";
            }
            else if (StringUtil.startsWith(trimmedLine, "THROW("))
            {
                int openParen = line.IndexOf('(');
                string paramStr = Comment.getStringInCommentTags(line, openParen);
                // Only a single argument is accepted, so "THROW(e)" becomes the throw keyword
                // followed by " e;".
                if (paramStr.Length > 0 && StringHelper.split(paramStr, ',', false).Length == 1)
                {
                    line = StringHelper.getIndent(line) + LibMacros._THROW + " " + paramStr + ";";
                }
            }
        }
    }
    /// <summary>
    /// Removes C++ string literal prefixes and the 's' suffix, then unwraps _T("...") and
    /// TEXT("...") so that only the quoted literal remains.
    /// </summary>
    private static void FixCLiterals(ref string line)
    {
        int quotationIndex = -1;
        while ((quotationIndex = StringHelper.indexOfOutsideCommentTags(line, "\"", quotationIndex + 1, false, true)) > -1)
        {
            if (App.Canceling)
                return;

            if (quotationIndex > 0)
            {
                // The prefixes 'L' and 'u' are each one character directly before the quote, so
                // the index moves back by one to stay on the quote.
                if (line[quotationIndex - 1] == 'L')
                {
                    line = line.Remove(quotationIndex - 1, 1);
                    quotationIndex -= 1;
                }
                else if (line[quotationIndex - 1] == 'u')
                {
                    line = line.Remove(quotationIndex - 1, 1);
                    quotationIndex -= 1;
                }
                else if (StringHelper.regionMatchesEndingAt(line, quotationIndex - 1, "u8", false, false, true))
                {
                    line = line.Remove(quotationIndex - 2, 2);
                    quotationIndex -= 2;
                }
            }

            // deal with a String literal suffix
            int quotation2ndIndex = StringHelper.forwardQuoteIgnoreCommentTags(line, quotationIndex);
            // An unterminated literal ends the scan, since no closing quote remains to search
            // from.
            if (quotation2ndIndex == -1)
                break;
            if (quotation2ndIndex + 1 < line.Length)
            {
                // A single 's' directly after the closing quote is a literal suffix; removing it
                // does not shift the closing quote's index.
                if (line[quotation2ndIndex + 1] == 's')
                {
                    line = line.Remove(quotation2ndIndex + 1, 1);
                }
            }

            // Searching again from the closing quote means the next search starts one past it, so
            // the literal's inside is never taken for an opening quote.
            quotationIndex = quotation2ndIndex;
        }
        int underscoreTIndex = -1;
        // The search ignores case; each macro found is unwrapped only when its parenthesised text
        // both starts and ends with a quote, so _T(x) with a non-literal argument stays.
        while ((underscoreTIndex = StringHelper.indexOfIgnoreCaseOutsideCommentTags(line, "_T(", underscoreTIndex + 1, true)) > -1)
        {
            if (App.Canceling)
                return;

            int openParen = line.IndexOf('(', underscoreTIndex);
            int closeParen = Comment.closeParenIndex(line, openParen);
            if (closeParen > -1)
            {
                string origStr = Comment.getStringInCommentTags(line, openParen, closeParen);
                if (StringUtil.startsWith(origStr, "\"") && StringUtil.endsWith(origStr, "\""))
                {
                    // The span from the macro name through its closing parenthesis becomes the
                    // bare literal, so _T("abc") becomes "abc".
                    line = StringHelper.removeCharsAndInsertString(line, underscoreTIndex, 1 + closeParen - underscoreTIndex, origStr);
                }
            }
        }
        int TEXTIndex = -1;
        while ((TEXTIndex = StringHelper.indexOfIgnoreCaseOutsideCommentTags(line, "TEXT(", TEXTIndex + 1, true)) > -1)
        {
            if (App.Canceling)
                return;

            int openParen = line.IndexOf('(', TEXTIndex);
            int closeParen = Comment.closeParenIndex(line, openParen);
            if (closeParen > -1)
            {
                string origStr = Comment.getStringInCommentTags(line, openParen, closeParen);
                if (StringUtil.startsWith(origStr, "\"") && StringUtil.endsWith(origStr, "\""))
                {
                    // Unwraps TEXT("...") to its bare literal in the same way as the _T loop
                    // above.
                    line = StringHelper.removeCharsAndInsertString(line, TEXTIndex, 1 + closeParen - TEXTIndex, origStr);
                }
            }
        }
    }
    /// <summary>
    /// Removes the L, u and u8 prefixes from character literals, but only where a closing
    /// apostrophe can be found after the opening one.
    /// </summary>
    private static void FixCharLiterals(ref string line)
    {
        int wideApostropheIndex = -1;
        while ((wideApostropheIndex = StringHelper.indexOfOutsideCommentTags(line, "L'", wideApostropheIndex + 1, false, true)) > -1)
        {
            if (App.Canceling)
                return;

            // wideApostropheIndex + 1 is the opening apostrophe itself, which is where the search
            // for the closing apostrophe starts.
            if (StringHelper.forwardApostropheIgnoreCommentTags(line, wideApostropheIndex + 1) > -1)
            {
                line = line.Remove(wideApostropheIndex, 1);
            }
        }

        int utf16ApostropheIndex = -1;
        while ((utf16ApostropheIndex = StringHelper.indexOfOutsideCommentTags(line, "u'", utf16ApostropheIndex + 1, false, true)) > -1)
        {
            if (App.Canceling)
                return;

            if (StringHelper.forwardApostropheIgnoreCommentTags(line, utf16ApostropheIndex + 1) > -1)
            {
                line = line.Remove(utf16ApostropheIndex, 1);
            }
        }

        // Utf-8:
        int utf8ApostropheIndex = -1;
        while ((utf8ApostropheIndex = StringHelper.indexOfOutsideCommentTags(line, "u8'", utf8ApostropheIndex + 1, false, true)) > -1)
        {
            if (App.Canceling)
                return;

            // Adding the length of "u8" lands on the apostrophe, and the same two characters are
            // then removed.
            if (StringHelper.forwardApostropheIgnoreCommentTags(line, utf8ApostropheIndex + "u8".Length) > -1)
            {
                line = line.Remove(utf8ApostropheIndex, "u8".Length);
            }
        }
    }
    /// <summary>
    /// Deletes output lines from a Start marker through its End marker, ending markers included,
    /// except for lines inside a Suspend Start to Suspend End pause.
    /// </summary>
    internal static void RemoveUnusedPreprocessorCode(List<string> outputFile)
    {
        bool inUnusedPreprocessorCodeSection = false;
        bool inPauseOfUnusedPreprocessorCode = false;
        int i = -1;
        // The index is raised at the top of the loop, so after a RemoveAt the i-- makes the next
        // pass read the line that moved into the removed slot.
        while (i < outputFile.Count - 1)
        {
            if (App.Canceling)
                return;

            i++;
            bool codeOnLineIsUnused;
            // Trimming a trailing carriage return lets the marker suffix tests match on lines with
            // CRLF endings.
            string nextOutputFileLine = outputFile[i].TrimEnd(new char[] { '\r' }); //in case running on Mac OSX
            if (!inUnusedPreprocessorCodeSection && StringUtil.endsWith(nextOutputFileLine, "Dorbevo Process Only Start"))
            {
                inUnusedPreprocessorCodeSection = true;
                codeOnLineIsUnused = true;
            }
            else if (inPauseOfUnusedPreprocessorCode && StringUtil.endsWith(nextOutputFileLine, "Dorbevo Process Only Suspend End"))
            {
                inPauseOfUnusedPreprocessorCode = false;
                inUnusedPreprocessorCodeSection = true;
                codeOnLineIsUnused = true;
            }
            else if (inUnusedPreprocessorCodeSection)
            {
                codeOnLineIsUnused = true;
                if (StringUtil.endsWith(nextOutputFileLine, "Dorbevo Process Only End"))
                {
                    inUnusedPreprocessorCodeSection = false;
                }
                else if (nextOutputFileLine.EndsWith("Dorbevo Process Only Suspend Start"))
                {
                    inUnusedPreprocessorCodeSection = false;
                    inPauseOfUnusedPreprocessorCode = true;
                }
                else if (App.HasIfNotDefinedNotUndefedCPPDirectives && StringHelper.regionMatches(nextOutputFileLine, 0, "#define", true, true, true)) //covers defines between removed #ifndef and random #endif
                {
                    codeOnLineIsUnused = false;
                }
            }
            else
            {
                codeOnLineIsUnused = false;
            }

            if (codeOnLineIsUnused)
            {
                outputFile.RemoveAt(i);
                i--;
            }
        }
    }
    /// <summary>
    /// Appends "()" after each name that follows the function pointer token, including any generic
    /// argument list or member access after the name, unless the next character already continues
    /// the expression.
    /// </summary>
    private static void fixFunctionPointers(ref string line)
    {
        int functionNameIndex = -1;
        while ((functionNameIndex = StringHelper.indexOfIgnoreCaseOutsideCommentTags(line, _convEnv._funcPtrOpToken_Java + " ", functionNameIndex + 1, true)) > -1)
        {
            if (App.Canceling)
                return;

            int start = functionNameIndex + _convEnv._funcPtrOpToken_Java.Length;
            string word = CSharpCommentProcessor.getNextIdentifier(line, start);
            // The name's end is found by searching for the identifier again from just after the
            // token, which skips any whitespace between them.
            int afterName = StringUtil.indexOf(line, word, start) + word.Length;

            int insertIndex;
            bool addParens;
            if (StringHelper.getChar(line, afterName) == '<')
            {
                int openAngle = line.IndexOf('<', afterName);
                int closeAngle = Comment.closeAngleBracketIndex(line, openAngle);
                // An unmatched '<' stops processing of the rest of the line, not just this match.
                if (closeAngle == -1)
                    return;

                // For "Name<T>::member", the insertion point moves past the member; a trailing
                // "()" is dropped first, so the insertion point lands on its '(' and no extra pair
                // is added.
                if (closeAngle + 1 < line.Length && StringHelper.regionMatches(line, closeAngle + 1, "::", false, true, true))
                {
                    int memberStart = closeAngle + 1 + "::".Length;
                    string member = ExpressionParser.getExpressionAt(line, memberStart - 1, ExpressionTerminator.UnaryOps);
                    if (member.Length == 0)
                        return;

                    if (StringUtil.endsWith(member, "()"))
                        member = member.Substring(0, member.Length - "()".Length);

                    insertIndex = memberStart + member.Length;
                }
                else
                {
                    insertIndex = closeAngle + 1;
                }
            }
            else
            {
                insertIndex = afterName;
            }

            addParens = false;
            if (functionNameIndex > 0)
            {
                char charPreceedingName = StringHelper.getPreviousChar(line, functionNameIndex - 1);
                // A name preceded by ')' or ']' also ends processing of the rest of the line.
                if (charPreceedingName == ')' || charPreceedingName == ']')
                    return;
            }

            // A name at the very end of the line always gets "()".
            if (insertIndex == line.Length)
            {
                addParens = true;
            }
            else
            {
                char charFollowingName = StringHelper.getChar(line, insertIndex);
                // No "()" is added when the next character is '&', '(', '*', '[', an identifier
                // character or a digit; a space, ';' or ')' after the name leads to an insertion.
                if (charFollowingName != '&' && charFollowingName != '(' && charFollowingName != '*' && charFollowingName != '[' && !CSharpCommentProcessor.isIdentifierChar(charFollowingName) && !char.IsDigit(charFollowingName))
                    addParens = true;
            }

            if (addParens)
                line = line.Insert(insertIndex, "()");
        }
    }
    /// <summary>
    /// When expr ends in a parenthesised identifier and hasEqualOrHigherPrecedingParen accepts the
    /// trimmed text before it, sets expr to that identifier alone and returns true; in every other
    /// case expr is unchanged and the result is false.
    /// </summary>
    private static bool removeParenthesesGroupingOverReference(ref string expr)
    {
        if (StringUtil.endsWith(expr, ')'))
        {
            // The '(' matching the final ')' is found, so "f(a)" gives the text "a" and "f" as the
            // preceding text.
            int openParen = Comment.openParenIndex(expr, expr.Length - 1);
            if (openParen > -1)
            {
                string inParens = Comment.getStringInCommentTags(expr, openParen);
                if (StringHelper.isIdentifier(inParens) && hasEqualOrHigherPrecedingParen(expr.Substring(0, openParen).TrimEnd()))
                {
                    // The text before the parenthesis is discarded, so expr becomes the bare
                    // identifier alone.
                    expr = inParens;
                    return true;
                }
            }
        }
        return false;
    }
}
