/*
 * Rewrites C++ console-input statements that use cin into calls on a ConsoleInput helper for the
 * chosen target language. ConvertNotationsForCin is the entry point: it folds the wcin and cin.get
 * spellings, then tries HandledSetfCin for cin.setf, unsetf and flags calls, and otherwise
 * HandleCin for bare cin tests and >> extraction chains. Generated read statements are inserted
 * into the caller's stdCharactersToErase list, while rewritten conditions come back as replacement
 * statement text. Format flags such as hex or boolalpha only produce log messages, and the
 * skip-whitespace setting is kept in the static cin_NoSkipWS field, which carries over between
 * statements until ResetLocalData restores it.
 */
using System;
using System.Collections.Generic;

internal static class ConsoleInputConversion
{
    /// <summary>
    /// Passed as the argument of every generated ReadToWhiteSpace call. It is true at start and
    /// after skipws, ws, or setf or flags with ios::skipws. It is false after noskipws, or after
    /// unsetf or resetiosflags with ios::skipws. Because the field is static, a manipulator in one
    /// statement affects reads converted in later statements.
    /// </summary>
    private static bool cin_NoSkipWS = true;
    /// <summary>
    /// Restores cin_NoSkipWS to its starting value. ToolUtilities.InitializeInstanceData calls this
    /// so that one conversion's manipulator settings do not reach the next.
    /// </summary>
    public static void ResetLocalData()
    {
        cin_NoSkipWS = true;
    }

    /// <summary>
    /// ignoreStatement comes back true when the statement has been fully replaced and a placeholder
    /// was appended to sb. That happens for a handled setf-style call, or for a &gt;&gt; chain
    /// whose reads went into stdCharactersToErase, and the caller should then drop the original.
    /// When the statement was a condition using cin, statement is replaced by the rewritten
    /// condition and ignoreStatement stays false.
    /// </summary>
    public static void ConvertNotationsForCin(ref string statement, System.Text.StringBuilder sb, List<string> stdCharactersToErase, int startIndexOfChanges, bool convertingNotation, out bool ignoreStatement)
    {
        ignoreStatement = false;
        // Wide-character input is converted the same way as narrow input, so wcin is folded into
        // cin before any matching.
        statement = TextTools.ReplaceToken(statement, "wcin", "cin", true, true);
        statement = TextTools.ReplaceToken(statement, "std::wcin", "cin", true, true);
        // The std:: form runs before the unqualified pattern.
        StringEdits.ReplaceAll(ref statement, "std::cin.get", "System.in.read", 0);
        StringEdits.ReplaceAll(ref statement, "cin.get", "System.in.read", 0);
        Conversion.ReplaceCinCinClearToClearCin(ref statement);
        // A handled setf, unsetf or flags call produces no target code at all: its effect is
        // recorded in cin_NoSkipWS or the log, so only a placeholder remains.
        if (HandledSetfCin(statement))
        {
            ConversionLog.AddPlaceholder(sb);
            ignoreStatement = true;
        }
        else
        {
            bool ifCompoundExpression;
            string conditionText;
            if (HandleCin(statement, stdCharactersToErase, startIndexOfChanges, out ifCompoundExpression, out conditionText, convertingNotation))
            {
                Notations.LogNotation(Notation.ConsoleInput); // Only called if cin occurs.
                // A condition is rewritten in place. For a plain >> statement the reads were
                // already inserted into stdCharactersToErase, so the statement itself is dropped.
                if (ifCompoundExpression)
                {
                    statement = conditionText;
                }
                else
                {
                    ConversionLog.AddPlaceholder(sb);
                    ignoreStatement = true;
                }

            }
        }
    }

    /// <summary>
    /// Splits a flag expression on '|' outside parentheses and acts on each recognized flag.
    /// Example: "ios::hex | ios::skipws" with set false logs CinHex and sets cin_NoSkipWS to false.
    /// boolalpha, hex and oct only add a log message whatever set is, and unrecognized flags such
    /// as ios::dec are ignored.
    /// </summary>
    static void ProcessPossibleCinSetfArguments(string arg, bool set)
    {
        string[] args = TextTools.SplitNotInParentheses(arg, '|', false);
        for (int i = 0; i <= args.Length - 1; i++)
        {
            switch (args[i].Trim())
            {
                case "ios::boolalpha":
                case "std::ios::boolalpha":
                    {
                        ConversionLog.AddMessage(MessageCode.CinBoolAlpha);
                        break;
                    }

                case "ios::hex":
                case "std::ios::hex":
                    {
                        ConversionLog.AddMessage(MessageCode.CinHex);
                        break;
                    }

                case "ios::oct":
                case "std::ios::oct":
                    {
                        ConversionLog.AddMessage(MessageCode.CinOct);
                        break;
                    }

                case "ios::skipws":
                case "std::ios::skipws":
                    {
                        cin_NoSkipWS = set;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Returns true only when the first cin. member is setf, unsetf or flags, called with exactly
    /// one argument, after that argument has been passed to ProcessPossibleCinSetfArguments. setf
    /// and flags count as setting the flags and unsetf as clearing them. The std::cin replacement
    /// changes only the local copy used for matching.
    /// </summary>
    static bool HandledSetfCin(string statement)
    {
        // Handles any matching pairs of:
        // cin.setf(...)
        // cin.unsetf(...)
        // cin.flags(...)

        statement = TextTools.ReplaceToken(statement, "std::cin", "cin", true, true);
        // Only the first cin. occurrence is examined, so a statement with several member calls is
        // judged by its first.
        int startOfChecking = TextTools.FindTokenOccurrence(statement, "cin.", 0, true);
        if (startOfChecking == -1)
            return false;
        // Get the cin member name.
        string cinMemberName = Tokens.GetTokenAt(statement, startOfChecking + "cin.".Length);
        // Locate an open parenthesis.
        int argsStartIndex = TextTools.FindToken(statement, '(', startOfChecking);
        if (argsStartIndex == -1)
            return false;
        string[] args = TextTools.SplitNotInParentheses(Brackets.ExtractArgument(statement, argsStartIndex), ',', false);
        // The two-argument setf form (flags plus mask) is rejected outright. Every other member
        // must have exactly one argument, so a three-argument setf also returns false.
        if (cinMemberName == "setf" && args.Length == 2)
            return false;
        else if (args.Length != 1)
            return false;
        switch (cinMemberName)
        {
            case "setf":
                {
                    ProcessPossibleCinSetfArguments(args[0].Trim(), true);
                    break;
                }

            case "unsetf":
                {
                    ProcessPossibleCinSetfArguments(args[0].Trim(), false);
                    break;
                }

            case "flags":
                {
                    ProcessPossibleCinSetfArguments(args[0].Trim(), true);
                    break;
                }

            // Other members, such as get, return false and fall through to HandleCin in
            // ConvertNotationsForCin.
            default:
                {
                    return false;
                }
        }

        return true;
    }

    /// <summary>
    /// Returns true when the statement is a bare cin test or contains a cin &gt;&gt; chain. It
    /// returns false when cin is absent, when neither form matches, or when the conversion is
    /// cancelled midway. A bare test, or a chain used as a condition, yields conditionText. A plain
    /// chain inserts one generated statement per read into stdCharactersToErase, from
    /// startIndexOfChanges + 1 onward, between brace lines when loggingNotation is set.
    /// </summary>
    static bool HandleCin(string statement, List<string> stdCharactersToErase, int startIndexOfChanges, out bool ifCompoundExpression, out string conditionText, bool loggingNotation)
    {
        // Handle any recognized statements using cin.  Also record any notation used.
        ifCompoundExpression = false;
        conditionText = "";
        // With no cin token nothing below applies, so the statement is left unhandled.
        if (TextTools.FindToken(statement, "cin", 0, false, true) == -1)
            return false;
        // The indication computed from the statement is prefixed to each generated line and
        // condition.
        string nsIndication = TextTools.NonStandardIndication(statement);
        // For VB output a statement counts as a condition when it starts with If, ElseIf or Do
        // While. For the other targets, Conditions decides whether cin ends a compound condition.
        if (App.ToVB)
        {
            ifCompoundExpression = TextTools.StartsWithToken(statement, 0, "If ", true, false, false) || TextTools.StartsWithToken(statement, 0, "ElseIf ", true, false, false) || TextTools.StartsWithToken(statement, 0, "Do While ", true, false, false);
        }
        else
        {
            ifCompoundExpression = Conditions.IsCinInEndOfCompoundCondition(statement);
        }

        if (ifCompoundExpression)
        {
            if (App.ToVB)
            {
                // A bare stream test becomes a check of the last read's success. Matching is on
                // the trimmed statement, so extra inner spaces prevent a match here, unlike the
                // brace-style forms below.
                if (statement.Trim() == "If cin Then")
                {
                    conditionText = nsIndication + "If ConsoleInput.LastReadWasGood Then";
                    return true;
                }

                if (statement.Trim() == "ElseIf cin Then")
                {
                    conditionText = nsIndication + "ElseIf ConsoleInput.LastReadWasGood Then";
                    return true;
                }

                if (statement.Trim() == "Do While cin")
                {
                    conditionText = nsIndication + "Do While ConsoleInput.LastReadWasGood";
                    return true;
                }
            }
            else
            {
                // Comparing with all whitespace removed lets "if(cin)" and "if ( cin )" match as
                // well. With JavaNames the success flag is called as a method; otherwise it is
                // read as a property.
                if (StringChecks.RemoveWhiteSpace(statement) == StringChecks.RemoveWhiteSpace("if (cin)"))
                {
                    if (App.JavaNames)
                    {
                        conditionText = nsIndication + "if (ConsoleInput.lastReadWasGood())";
                    }
                    else
                    {
                        conditionText = nsIndication + "if (ConsoleInput.LastReadWasGood)";
                    }

                    return true;
                }

                if (StringChecks.RemoveWhiteSpace(statement) == StringChecks.RemoveWhiteSpace("else if (cin)"))
                {
                    if (App.JavaNames)
                    {
                        conditionText = nsIndication + "else if (ConsoleInput.lastReadWasGood())";
                    }
                    else
                    {
                        conditionText = nsIndication + "else if (ConsoleInput.LastReadWasGood)";
                    }

                    return true;
                }

                if (StringChecks.RemoveWhiteSpace(statement) == StringChecks.RemoveWhiteSpace("while (cin)"))
                {
                    if (App.JavaNames)
                    {
                        conditionText = nsIndication + "while (ConsoleInput.lastReadWasGood())";
                    }
                    else
                    {
                        conditionText = nsIndication + "while (ConsoleInput.LastReadWasGood)";
                    }

                    return true;
                }
            }
        }

        string innerConditionText = "";
        // Spacing is normalized so that one search for "cin >>" finds both spellings.
        statement = TextTools.ReplaceToken(statement, "cin>>", "cin >>", true, true);
        statement = TextTools.ReplaceToken(statement, "std::cin>>", "std::cin >>", true, true);
        if (TextTools.FindTokenOccurrence(statement, "cin >>", 0, true) > -1 || TextTools.FindTokenOccurrence(statement, "std::cin >>", 0, true) > -1)
        {
            int index = -1;
            string arg;
            // openBraceInsertOffset is the next insertion position after startIndexOfChanges and
            // grows by one after each insert, keeping the generated lines in order. Example: with
            // startIndexOfChanges 4 and logging on, "cin >> a >> b;" gives "{" at 5, the reads at
            // 6 and 7, and "}" at 8.
            int openBraceInsertOffset = 1;
            if (loggingNotation)
            {
                if (App.ToVB)
                {
                    stdCharactersToErase.Insert(startIndexOfChanges + openBraceInsertOffset, nsIndication + "{");
                }
                else
                {
                    // For non-VB output, brace lines get nsIndication without its trailing
                    // Indications.Suffix when nsIndication is longer than that suffix. Read lines
                    // keep the full indication.
                    string indication = nsIndication.Length > Indications.Suffix.Length ? nsIndication.Substring(0, nsIndication.Length - Indications.Suffix.Length) : nsIndication;
                    stdCharactersToErase.Insert(startIndexOfChanges + openBraceInsertOffset, indication + "{");
                }
                openBraceInsertOffset = openBraceInsertOffset + 1;
            }

            // Each >> outside round brackets starts one argument, which runs to the next such >>
            // or to the end of the statement. Inside a condition every >> counts, since the whole
            // chain itself sits in parentheses.
            while ((index = TextTools.FindToken(statement, ">>", index + 1, false, true)) > -1)
            {
                if (App.Cancelled)
                    return false;
                if (ifCompoundExpression || !Brackets.IsWithin(statement, index, BracketType.Round))
                {
                    int nextIndex = index;
                    if (ifCompoundExpression)
                    {
                        nextIndex = TextTools.FindToken(statement, ">>", nextIndex + 1, false, true);
                    }
                    else
                    {
                        nextIndex = TextTools.FindToken(statement, ">>", nextIndex + 1, false, true);
                        // Skips >> tokens nested in parentheses, such as a shift inside a call
                        // argument, so they stay part of the current argument.
                        while (nextIndex > -1 && Brackets.IsWithin(statement, nextIndex, BracketType.Round))
                        {
                            if (App.Cancelled)
                                return false;
                            nextIndex = TextTools.FindToken(statement, ">>", nextIndex + 1, false, true);
                        }
                    }
                    if (nextIndex > -1)
                    {
                        // Example: in "cin >> a >> b;" the first argument is the text between the
                        // two >> tokens, trimmed to "a".
                        arg = statement.Substring(index + 2, nextIndex - index - 2).Trim();
                    }
                    else if (App.ToVB)
                    {
                        if (TextTools.StartsWithToken(statement, 0, "If", true, false, false) || TextTools.StartsWithToken(statement, 0, "ElseIf", true, false, false))
                        {
                            // Ignore any ending " Then".
                            string cleanedStatement = statement;
                            if (StringChecks.EndsWith(cleanedStatement, " Then"))
                            {
                                cleanedStatement = cleanedStatement.Substring(0, cleanedStatement.Length - (" Then").Length);
                            }

                            arg = cleanedStatement.Substring(index + 2).Trim();
                        }
                        else
                        {
                            // VB Do While chains and VB statements that are not conditions take
                            // the rest of the line as the last argument.
                            arg = statement.Substring(index + 2).Trim();
                        }
                    }
                    else if (ifCompoundExpression)
                    {
                        // Removes the closing parenthesis of the condition from the last argument.
                        arg = statement.Substring(index + 2).Trim().TrimEnd(')');
                    }
                    else
                    {
                        // Getting rid of possible ';' at the end of the statement.
                        arg = (statement.Substring(index + 2).Trim().TrimEnd(';'));
                    }
                    // Verify argument isn't a specification that should continue to the next argument.
                    bool IsSpecialArg = true;
                    // Manipulators consume no input; they only log a message or change
                    // cin_NoSkipWS. Later arguments read that field, so "cin >> noskipws >> c"
                    // reads c with false. dec is accepted with no effect.
                    switch (arg)
                    {
                        case "boolalpha":
                        case "cin.boolalpha":
                        case "std::cin.boolalpha":
                        case "std::boolalpha":
                            {
                                ConversionLog.AddMessage(MessageCode.CinBoolAlpha);
                                break;
                            }

                        case "hex":
                        case "cin.hex":
                        case "std::cin.hex":
                        case "std::hex":
                            {
                                ConversionLog.AddMessage(MessageCode.CinHex);
                                break;
                            }

                        case "noboolalpha":
                        case "cin.noboolalpha":
                        case "std::cin.noboolalpha":
                        case "std::noboolalpha":
                            {
                                ConversionLog.AddMessage(MessageCode.CinNoBoolAlpha);
                                break;
                            }

                        case "noskipws":
                        case "cin.noskipws":
                        case "std::cin.noskipws":
                        case "std::noskipws":
                            {
                                cin_NoSkipWS = false;
                                break;
                            }

                        case "oct":
                        case "cin.oct":
                        case "std::cin.oct":
                        case "std::oct":
                            {
                                ConversionLog.AddMessage(MessageCode.CinOct);
                                break;
                            }

                        case "skipws":
                        case "cin.skipws":
                        case "std::cin.skipws":
                        case "std::skipws":
                            {
                                cin_NoSkipWS = true;
                                break;
                            }

                        case "ws":
                        case "cin.ws":
                        case "std::cin.ws":
                        case "std::ws":
                            {
                                cin_NoSkipWS = true;
                                break;
                            }

                        case "dec":
                        case "cin.dec":
                        case "std::cin.dec":
                        case "std::dec":
                            {
                                break;
                            }

                        default:
                            {
                                bool isFunctionCall;
                                // Only setiosflags, resetiosflags and setbase calls are examined
                                // further. Anything else is taken to be a variable to read into.
                                switch (Tokens.GetQualifiedTokenAt(arg, 0))
                                {
                                    case "setiosflags":
                                    case "std::setiosflags":
                                    case "resetiosflags":
                                    case "std::resetiosflags":
                                    case "setbase":
                                    case "std::setbase":
                                        {
                                            isFunctionCall = true;
                                            break;
                                        }

                                    default:
                                        {
                                            isFunctionCall = false;
                                            break;
                                        }
                                }

                                if (isFunctionCall)
                                {
                                    // Special cases where we have a function call.
                                    string exArg = "";
                                    int parenPos;
                                    parenPos = TextTools.FindToken(arg, '(', 0);
                                    if (parenPos > -1)
                                    {
                                        string[] args = TextTools.SplitNotInParentheses(Brackets.ExtractArgument(arg, parenPos), ',', false);
                                        // A call with other than one argument stays marked as
                                        // special, so no read is generated for it.
                                        if (args.Length != 1)
                                            break;
                                        exArg = args[0].Trim();
                                    }

                                    // "resetiosflags" contains "setiosflags" as a substring, hence
                                    // the exclusion. setiosflags sets the listed flags and
                                    // resetiosflags clears them.
                                    if ((StringChecks.Contains(arg, "setiosflags") || StringChecks.Contains(arg, "std::setiosflags")) && !StringChecks.Contains(arg, "resetiosflags"))
                                    {
                                        ProcessPossibleCinSetfArguments(exArg, true);
                                    }
                                    else if (StringChecks.Contains(arg, "resetiosflags") || StringChecks.Contains(arg, "std::resetiosflags"))
                                    {
                                        ProcessPossibleCinSetfArguments(exArg, false);
                                    }
                                    else
                                    {
                                        IsSpecialArg = false;
                                    }
                                }
                                else
                                {
                                    IsSpecialArg = false;
                                }

                                break;
                            }
                    }
                    if (! IsSpecialArg)
                    {
                        // The variable's type picks the conversion wrapped around the text read.
                        // VB prints the flag as True or False, the other targets as true or false.
                        VariableDataTypes vdt = Variables.GetVariableType(arg);
                        string prefix = "";

                        string noSkipWsPrueString;
                        if (App.ToVB)
                        {
                            noSkipWsPrueString = cin_NoSkipWS.ToString();
                        }
                        else
                        {
                            noSkipWsPrueString = cin_NoSkipWS.ToString().ToLower();
                        }

                        // Java and .NET output differ in method casing and in how a char takes the
                        // first character: charAt(0) for Java, [0] for C# and Chars(0) for VB.
                        // When VariableCharConversionFunction returns an empty string, the raw
                        // string is assigned. If neither target flag is set, prefix stays empty.
                        if (App.ToJava)
                        {
                            if (vdt == VariableDataTypes.Char)
                            {
                                prefix = arg + " = ConsoleInput.readToWhiteSpace(" + noSkipWsPrueString + ").charAt(0)";
                            }
                            else
                            {
                                string convFunction = TypeConversions.VariableCharConversionFunction(vdt);
                                if (convFunction.Length > 0)
                                {
                                    prefix = arg + " = " + convFunction + "(ConsoleInput.readToWhiteSpace(" + noSkipWsPrueString + "))";
                                }
                                else
                                {
                                    prefix = arg + " = ConsoleInput.readToWhiteSpace(" + noSkipWsPrueString + ")";
                                }
                            }
                        }
                        else if (App.ToDotNet)
                        {
                            if (vdt == VariableDataTypes.Char)
                            {
                                if (App.ToCSharp)
                                {
                                    prefix = arg + " = ConsoleInput.ReadToWhiteSpace(" + noSkipWsPrueString + ")[0]";
                                }
                                else
                                {
                                    prefix = arg + " = ConsoleInput.ReadToWhiteSpace(" + noSkipWsPrueString + ").Chars(0)";
                                }
                            }
                            else
                            {
                                string convFunction = TypeConversions.VariableCharConversionFunction(vdt);
                                if (convFunction.Length > 0)
                                {
                                    prefix = arg + " = " + convFunction + "(ConsoleInput.ReadToWhiteSpace(" + noSkipWsPrueString + "))";
                                }
                                else
                                {
                                    prefix = arg + " = ConsoleInput.ReadToWhiteSpace(" + noSkipWsPrueString + ")";
                                }
                            }
                        }
                        // In a condition each read becomes a test that the assigned result is
                        // non-empty, joined with && or AndAlso. Example: "while (cin >> a >> b)"
                        // gives two such tests joined in order.
                        if (ifCompoundExpression)
                        {
                            if (innerConditionText.Length > 0)
                            {
                                if (App.ToVB)
                                {
                                    innerConditionText += " AndAlso ";
                                }
                                else
                                {
                                    innerConditionText += " && ";
                                }
                            }

                            if (App.JavaNames)
                            {
                                innerConditionText = innerConditionText + "(" + prefix + ").length() > 0";
                            }
                            else
                            {
                                innerConditionText = innerConditionText + "(" + prefix + ").Length > 0";
                            }
                        }
                        else
                        {
                            // Outside a condition each read becomes its own statement at the next
                            // insertion position.
                            stdCharactersToErase.Insert(startIndexOfChanges + openBraceInsertOffset, nsIndication + prefix + ";");
                            openBraceInsertOffset++;
                        }
                    }
                }
            }
            // The closing brace goes after the last inserted read, pairing with the opening one.
            if (loggingNotation)
            {
                if (App.ToVB)
                {
                    stdCharactersToErase.Insert(startIndexOfChanges + openBraceInsertOffset, nsIndication + "}");
                }
                else
                {
                    string indication = nsIndication.Length > Indications.Suffix.Length ? nsIndication.Substring(0, nsIndication.Length - Indications.Suffix.Length) : nsIndication;
                    stdCharactersToErase.Insert(startIndexOfChanges + openBraceInsertOffset, indication + "}");
                }
                openBraceInsertOffset = openBraceInsertOffset + 1;
            }

            // VB rebuilds the keyword around the joined tests. The other targets keep the
            // statement and replace only the text between the first '(' and its matching ')', so
            // "while (cin >> a)" keeps "while (" and ")". If no matching ')' is found,
            // conditionText stays empty.
            if (ifCompoundExpression)
            {
                if (App.ToVB)
                {
                    if (TextTools.StartsWithToken(statement, 0, "If", true, false, false))
                    {
                        conditionText = nsIndication + "If " + innerConditionText + " Then";
                    }
                    else if (TextTools.StartsWithToken(statement, 0, "ElseIf", true, false, false))
                    {
                        conditionText = nsIndication + "ElseIf " + innerConditionText + " Then";
                    }
                    else if (TextTools.StartsWithToken(statement, 0, "Do While", true, false, false))
                    {
                        conditionText = nsIndication + "Do While " + innerConditionText;
                    }
                }
                else
                {
                    int openParenPos = statement.IndexOf('(');
                    int closeParenLoc = Brackets.FindClosingParenthesis(statement, openParenPos);
                    if (closeParenLoc > -1)
                    {
                        conditionText = statement;
                        conditionText = TextTools.ReplaceInterval(conditionText, openParenPos + 1, closeParenLoc - openParenPos - 1, innerConditionText);
                    }
                }
            }
            // Returns true even when every argument was a manipulator and nothing was read.
            return true;
        }
        return false;
    }
}
