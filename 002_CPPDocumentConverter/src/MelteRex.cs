/*
 * Rewrites C++ iterator loops whose condition compares an iterator with end() or cend() into C#
 * enumerator loops. The loop header, passed by ref as Code, gets a MoveNext() condition, and the
 * body lines are edited in place in Lines so that dereferences of the iterator read its current
 * item. Both public methods look the iterator up in ConversionState.Variables and go on only when
 * its type is flagged as a vector with an empty or angle-bracketed template list. They then find
 * the body span, either a braced block or a single statement, and hand it to ReplaceIterator.
 */
using System.Collections.Generic;

internal static partial class MelteRex
{
    public static void ConvertRangeForToForeach(ref string Code, List<string> Lines, int Index)
    {
        // Whitespace is removed so that "it != v.end()" and "it!=v.end()" pass the same tests.
        string StrippedCode = StringHelper.RemoveAllWhitespace(Code);
        // Because of the bare "end(" test, this passes for any line containing "end(" anywhere,
        // including every cend( form.
        if (StrippedCode.TrimEnd(')').EndsWith(".end(") ||
            StrippedCode.Contains("std::end(") ||
            StrippedCode.Contains("end(") ||
            StrippedCode.TrimEnd(')').EndsWith(".cend(") ||
            StrippedCode.Contains("std::cend(") ||
            StrippedCode.Contains("cend("))
        {
            string ObjectName = "";
            // The iterator name is taken as the first parameter after the line's first '(', which
            // is the left operand of the comparison.
            int WhileStart = StringHelper.IndexOf(Code, "while");
            if (WhileStart > -1)
            {
                int ConditionStart = WhileStart + "while".Length;
                // The parenthesis is the first character after the keyword that is not white space.
                if (CodeText.CharAt(Code, ConditionStart) == '(')
                {
                    int ConditionStart2 = Code.IndexOf('(');
                    ObjectName = CodeParser.GetParameter(Code, ConditionStart2 + 1);
                }
            }
            // Lines without a "while" keyword followed by '(' leave ObjectName empty and are not
            // converted here.
            if (ObjectName.Length == 0)
            {
                return;
            }
            DeclaredVariable VariableInfo = ConversionState.Variables.GetVariableInfo(ObjectName);
            // Unknown variables and variables whose type is not flagged as a vector are left
            // untouched.
            if (VariableInfo == null || !VariableInfo.VariableType.IsVector)
            {
                return;
            }
            string VariableTypeString = VariableInfo.VariableType.TypeString;
            string TemplateList = VariableInfo.VariableType.TemplateDisplay;
            // Only enumerator types, untemplated types or angle-bracketed template lists are
            // converted; any other template display ends the method with no change.
            if (VariableTypeString.EndsWith(".Enumerator") || TemplateList.Length == 0 || (StringHelper.StartsWith(TemplateList, '<') && StringHelper.EndsWith(TemplateList, '>')))
            {
                bool FoundOpenBrace = false;
                int OpenBraceStart = -1, OpenBraceEnd = -1;
                // With braces, the span runs from the line after '{' to the line before the
                // matching '}', both inclusive; without braces, the single statement found by
                // FindScopeBeginning is both start and end.
                if (LineScanner.OpeningBraceExists(Code, Lines, Index))
                {
                    int BraceCodeStart;
                    if (LineScanner.FindCharacter(Lines, "{", Index + 1, true, false, out BraceCodeStart, "", false))
                    {
                        // If this result is negative, no usable closing brace was found,
                        // FoundOpenBrace stays false and nothing is changed.
                        OpenBraceEnd = LineScanner.GetClosingCurlyBrace(Lines, BraceCodeStart) - 1;
                        if (OpenBraceEnd > -1)
                        {
                            FoundOpenBrace = true;
                            OpenBraceStart = BraceCodeStart + 1;
                        }
                    }
                }
                else
                {
                    OpenBraceStart = BlockHelper.FindScopeBeginning(Lines, Index + 1, true);
                    OpenBraceEnd = OpenBraceStart;
                    FoundOpenBrace = true;
                }
                if (FoundOpenBrace)
                {
                    bool IsPair = false;
                    if (TemplateList.Length > 0)
                    {
                        // The outer angle brackets are dropped: "<int, string>" becomes "int,
                        // string", which splits into two arguments, so IsPair is true and
                        // first/second accesses become Key/Value.
                        TemplateList = TemplateList.Substring(1, TemplateList.Length - 2).Trim();
                        IsPair = CodeText.Split(TemplateList, ',', false).Length == 2;
                    }
                    // Only headers of the form while(it!=...) are rewritten, e.g. "  while (it !=
                    // v.end())" becomes "  while (it.MoveNext())" with the indentation kept.
                    if (StringHelper.StartsWith(StrippedCode, "while(" + ObjectName + "!="))
                    {
                        if (StrippedCode.EndsWith(".end())") || StrippedCode.Contains("std::end(") || StrippedCode.Contains("end(") || StrippedCode.EndsWith(".cend())") || StrippedCode.Contains("std::cend(") || StrippedCode.Contains("cend("))
                        {
                            Code = CodeText.LeadingWhitespace(Code) + "while (" + ObjectName + ".MoveNext())";
                        }
                    }
                    // The body is rewritten even when the header was not, and without
                    // ForceItemName, so dereferences become ObjectName.Current.
                    ReplaceIterator(Lines, OpenBraceStart, OpenBraceEnd, ObjectName, IsPair);
                }
            }
        }
    }
    /// <summary>
    /// Handles three-part for headers that test an iterator against end() or cend(). IsIndex is
    /// passed to ReplaceIterator as ForceItemName, so body dereferences become the bare iterator
    /// name instead of its .Current.
    /// </summary>
    public static void ConvertForToForeach(ref string Code, List<string> Lines, int Index, bool IsIndex)
    {
        int OpenParenIndex = Code.IndexOf('(');
        string ForDetails = BracketHelper.EnclosedInBalancedExpression(Code, OpenParenIndex);
        // Without a balanced parenthesised header there is nothing to split, so the line is left
        // as it is.
        if (ForDetails.Length == 0)
        {
            return;
        }
        string[] ForParts = CodeText.Split(ForDetails, ';', false);
        // Range-based headers such as "for (auto x : v)" give one part, not three, and are
        // skipped.
        if (ForParts.Length != 3)
        {
            return;
        }
        if (CodeText.EndsWith(ForParts[1], ForParts[1].Length - 1, ".end()", true, true, true) || CodeText.EndsWith(ForParts[1], ForParts[1].Length - 1, ".cend()", true, true, true) || ForParts[1].Contains("std::end") || ForParts[1].Contains("!= end(") || ForParts[1].Contains("std::cend") || ForParts[1].Contains("!= cend("))
        {
            // The first word of the condition is the iterator on the left of the comparison.
            string ObjectName = CodeParser.GetWord(ForParts[1].Trim(), 0);
            if (ObjectName.Length == 0)
            {
                return;
            }
            DeclaredVariable VariableInfo = ConversionState.Variables.GetVariableInfo(ObjectName);
            if (VariableInfo == null || !VariableInfo.VariableType.IsVector)
            {
                return;
            }
            string TemplateList = VariableInfo.VariableType.TemplateDisplay;
            if (TemplateList.Length == 0 || (StringHelper.StartsWith(TemplateList, '<') && StringHelper.EndsWith(TemplateList, '>')))
            {
                bool FoundOpenBrace = false;
                int OpenBraceStart = -1, OpenBraceEnd = -1;
                if (LineScanner.OpeningBraceExists(Code, Lines, Index))
                {
                    int BraceCodeStart;
                    if (LineScanner.FindCharacter(Lines, "{", Index + 1, true, false, out BraceCodeStart, "", false))
                    {
                        OpenBraceEnd = LineScanner.GetClosingCurlyBrace(Lines, BraceCodeStart) - 1;
                        if (OpenBraceEnd > -1)
                        {
                            FoundOpenBrace = true;
                            OpenBraceStart = BraceCodeStart + 1;
                        }
                    }
                }
                else
                {
                    OpenBraceStart = BlockHelper.FindScopeBeginning(Lines, Index + 1, true);
                    OpenBraceEnd = OpenBraceStart;
                    FoundOpenBrace = true;
                }
                if (FoundOpenBrace)
                {
                    bool IsPair = false;
                    if (TemplateList.Length > 0)
                    {
                        // TemplateHelper.GetArguments supplies the argument list here; two
                        // comma-separated arguments mark a key/value pair.
                        TemplateList = TemplateHelper.GetArguments(TemplateList);
                        IsPair = CodeText.Split(TemplateList, ',', false).Length == 2;
                    }
                    bool Converted = false;
                    string Condition = StringHelper.RemoveAllWhitespace(ForParts[1]);
                    // The condition is rewritten only when the left side of != is the iterator
                    // itself and the right side is an end or cend form.
                    int EndIndex = StringHelper.IndexOf(Condition, "!=");
                    if (EndIndex > -1)
                    {
                        string IteratorName = Condition.Substring(0, EndIndex).TrimEnd();
                        if (IteratorName == ObjectName)
                        {
                            // The end expression is read from the text after the operator's second
                            // character, so it can be tested for .end() at its tail or std::end,
                            // end(, std::cend or cend( at its start.
                            string EndString = BlockHelper.GetTextAfter(Condition, EndIndex + 1, StripOptions.None).Trim();
                            if (EndString.EndsWith(".end()") || CodeText.HasAtIndex(EndString, 0, "std::end", true, false, true) || CodeText.HasAtIndex(EndString, 0, "end(", true, false, true) || CodeText.HasAtIndex(EndString, 0, "std::cend", true, false, true) || CodeText.HasAtIndex(EndString, 0, "cend(", true, false, true))
                            {
                                ForParts[1] = ObjectName + ".MoveNext()";
                                Converted = true;
                            }
                        }
                    }
                    // The increment is dropped because MoveNext() already advances the enumerator;
                    // it++, ++it and it+=1 are the recognised forms.
                    string Incrementor = StringHelper.RemoveAllWhitespace(ForParts[2]);
                    if (Incrementor == ObjectName + "++" || Incrementor == "++" + ObjectName || Incrementor == ObjectName + "+=1")
                    {
                        ForParts[2] = "";
                        Converted = true;
                    }
                    if (Converted)
                    {
                        // Example: "for (auto it = v.begin(); it != v.end(); ++it)" is rebuilt as
                        // "for (auto it = v.begin(); it.MoveNext(); )".
                        Code = CodeText.LeadingWhitespace(Code) + "for (" + ForParts[0].Trim() + "; " + ForParts[1].Trim() + "; " + ForParts[2].Trim() + ")";
                        OpenParenIndex = Code.IndexOf('(');
                        string[] CheckWhile = CodeText.Split(BracketHelper.EnclosedInBalancedExpression(Code, OpenParenIndex), ';', false);
                        // When the rebuilt header has an empty initialiser and an empty increment
                        // part, the for is reduced to a while over the condition alone.
                        if (CheckWhile[0].Trim().Length == 0 && CheckWhile[2].Length == 0)
                        {
                            Code = CodeText.LeadingWhitespace(Code) + "while (" + CheckWhile[1].Trim() + ")";
                        }
                    }
                    // The body is rewritten even if neither the condition nor the increment was
                    // converted.
                    ReplaceIterator(Lines, OpenBraceStart, OpenBraceEnd, ObjectName, IsPair, IsIndex);
                }
            }
        }
    }
    /// <summary>
    /// Edits each line from OpenBraceStart to OpenBraceEnd inclusive in place. Whole-line comments
    /// are skipped, and a trailing comment is stripped before the replacements and appended again
    /// afterwards.
    /// </summary>
    private static void ReplaceIterator(List<string> Lines, int OpenBraceStart, int OpenBraceEnd, string IteratorName, bool IsKeyValuePair, bool ForceItemName = false)
    {
        string ItemName;
        if (ForceItemName)
        {
            ItemName = IteratorName;
        }
        else
        {
            ItemName = IteratorName + ".Current";
        }
        // Both bounds are inclusive, so a single-statement body with start equal to end still gets
        // one pass.
        for (int I = OpenBraceStart; I <= OpenBraceEnd; I++)
        {
            if (!CodeText.HasAtIndex(Lines[I], 0, CommentHandling.CommentToken, true, true, true))
            {
                string Code = Lines[I];
                string EndComment;
                CommentHandling.Strip(ref Code, out EndComment);
                // The pair-specific patterns run before the generic "->", "(*it)" and "*it" ones,
                // which would otherwise match first and leave no .first or .second pattern to turn
                // into .Key or .Value. For example, "it->second" becomes "it.Current.Value".
                if (IsKeyValuePair)
                {
                    Code = CodeText.ReplaceAll(Code, "(*" + IteratorName + ").first", ItemName + ".Key", true, true);
                    Code = CodeText.ReplaceAll(Code, "(*" + IteratorName + ").second", ItemName + ".Value", true, true);
                    Code = CodeText.ReplaceAll(Code, IteratorName + "->first", ItemName + ".Key", true, true);
                    Code = CodeText.ReplaceAll(Code, IteratorName + "->second", ItemName + ".Value", true, true);
                    Code = CodeText.ReplaceAll(Code, IteratorName + "->", ItemName, true, true);
                }
                // "(*it)" is replaced before "*it" so the parentheses go with the dereference;
                // "(*it)" becomes "it.Current" rather than "(it.Current)".
                Code = CodeText.ReplaceAll(Code, "(*" + IteratorName + ")", ItemName, true, true);
                Code = CodeText.ReplaceAll(Code, "*" + IteratorName, ItemName, true, true);
                string StrippedCode = StringHelper.RemoveAllWhitespace(Code);
                // A statement that only advances the iterator is replaced by the marker "ignore",
                // since MoveNext() already advances it; ObtaZa also skips lines equal to "ignore".
                if (StrippedCode == IteratorName + "++;" || StrippedCode == "++" + IteratorName + ";" || StrippedCode == IteratorName + "+=1;" || StrippedCode == IteratorName + "=" + IteratorName + "+1;")
                {
                    Code = "ignore";
                }
                // A comment that was on an advance-only line is dropped along with that line.
                if (EndComment.Length > 0 && Code != "ignore")
                {
                    Code = Code + " " + CommentHandling.CommentToken + EndComment;
                }
                Lines[I] = Code;
            }
        }
    }
}
