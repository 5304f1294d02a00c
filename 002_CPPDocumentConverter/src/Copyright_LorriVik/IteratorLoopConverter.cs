/*
 * Rewrites C++ iterator loops over a known variable into C# enumerator form. Each public converter
 * inspects one loop header line and looks the iterator variable up in ConversionContext.Variables.
 * It gives up unless that type supports iterators and has acceptable generic arguments. It then
 * finds the body's line range and rewrites the header through the ref parameter when the condition
 * compares against an end or cend call. Finally it passes the body range to the private helper,
 * which rewrites dereferences and drops increments in the shared list.
 */
using System.Collections.Generic;

namespace Copyright_LorriVik
{
    internal static class IteratorLoopConverter
    {
        /// <summary>
        /// The header is returned through line rather than written into lines; only the body lines
        /// after the header are edited in the list.
        /// </summary>
        public static void ConvertWhileLoopIterators(ref string line, List<string> lines, int lineIndex)
        {
            // Spaces are removed so differently spaced headers match the same patterns. Trimming
            // trailing ')' turns "while(it!=v.end())" into "while(it!=v.end(", which ends with
            // ".end(" whether or not the while's closing parenthesis follows.
            string str = StringUtil.RemoveSpaces(line);
            if (StringUtil.EndsWith(str.TrimEnd(')'), ".end(") || str.Contains("std::end(") || str.Contains("end(") || StringUtil.EndsWith(str.TrimEnd(')'), ".cend(") || str.Contains("std::cend(") || str.Contains("cend("))
            {
                string containerName = "";

                // The name is read just after the first '(' on the line, so "while (it !=
                // v.end())" gives "it". Without a while keyword followed by '(' the name stays
                // empty and the method returns.
                int whileIndex = StringUtil.IndexOfWord(line, "while");
                if (whileIndex > -1)
                {
                    int loc = whileIndex + "while".Length;
                    if (CodeString.NextNonSpaceChar(line, loc) == '(')
                    {
                        int openParenInsideWhileIndex = line.IndexOf('(');
                        containerName = Identifiers.ReadIdentifierAfterSpace(line, openParenInsideWhileIndex + 1);
                    }
                }
                if (containerName.Length == 0)
                {
                    return;
                }

                // The symbol must be known and marked as supporting iterators; otherwise the
                // header and body are left untouched.
                SymbolEntry collectionValue = ConversionContext.Variables.Lookup(containerName);

                if (collectionValue == null || !collectionValue.TypeInfo.SupportsIterators)
                {
                    return;
                }
                string collectionValueType = collectionValue.TypeInfo.TypeName;
                string genericValueType = collectionValue.TypeInfo.GenericArguments;
                // Accepted types are an enumerator type, no generic arguments, or arguments
                // written in angle brackets such as "<int, std::string>".
                if (StringUtil.EndsWith(collectionValueType, ".Enumerator") || genericValueType.Length == 0 || (StringUtil.StartsWithChar(genericValueType, '<') && StringUtil.EndsWithChar(genericValueType, '>')))
                {
                    bool startOfWhileLoopBlockFound = false;
                    int startOfWhileLoopBlockIndex = -1;
                    int endOfWhileLoopBlockLoc = -1;
                    // With braces, the range is the lines strictly between the first "{" line
                    // found after the header and its closing brace. If no closing brace line is
                    // found, nothing is edited.
                    if (Blocks.HasBracedBody(line, lines, lineIndex))
                    {
                        int openBraceLineNumLoc;
                        if (Blocks.FindLine(lines, "{", lineIndex + 1, true, false, out openBraceLineNumLoc, "", false))
                        {
                            endOfWhileLoopBlockLoc = Blocks.FindClosingBraceLine(lines, openBraceLineNumLoc) - 1;
                            if (endOfWhileLoopBlockLoc > -1)
                            {
                                startOfWhileLoopBlockFound = true;
                                startOfWhileLoopBlockIndex = openBraceLineNumLoc + 1;
                            }
                        }
                    }
                    else
                    {
                        // Without braces, start and end are the same single line, taken from
                        // FindStatementEndLine.
                        startOfWhileLoopBlockIndex = Statements.FindStatementEndLine(lines, lineIndex + 1, true);
                        endOfWhileLoopBlockLoc = startOfWhileLoopBlockIndex;
                        startOfWhileLoopBlockFound = true;
                    }

                    if (startOfWhileLoopBlockFound)
                    {
                        bool containerIsMap = false;
                        if (genericValueType.Length > 0)
                        {
                            // Drops the first and last characters and splits on commas. "<int,
                            // std::string>" becomes "int, std::string", which gives two parts, so
                            // the body is rewritten with Key/Value access.
                            genericValueType = genericValueType.Substring(1, genericValueType.Length - 2).Trim();
                            containerIsMap = CodeString.SplitOutsideBrackets(genericValueType, ',', false).Length == 2;
                        }

                        // Only a header of the form "while(it!=...end())" after space removal is
                        // replaced; "    while (it != v.end())" becomes "    while
                        // (it.MoveNext())". The body is edited even when the header is not
                        // replaced.
                        if (StringUtil.StartsWith(str, "while(" + containerName + "!="))
                        {
                            if (StringUtil.EndsWith(str, ".end())") || str.Contains("std::end(") || str.Contains("end(") || StringUtil.EndsWith(str, ".cend())") || str.Contains("std::cend(") || str.Contains("cend("))
                            {
                                line = CodeString.GetLeadingWhitespace(line) + "while (" + containerName + ".MoveNext())";
                            }
                        }
                        CollectionEnumeratorCallsProgressAssignment_EditLinesInBody(lines, startOfWhileLoopBlockIndex, endOfWhileLoopBlockLoc, containerName, containerIsMap);
                    }
                }
            }
        }


        /// <summary>
        /// useIteratorDirectly is passed on to the body helper, so dereferences become the bare
        /// iterator name instead of name.Current.
        /// </summary>
        public static void ConvertForLoopIterators(ref string line, List<string> lines, int lineIndex, bool useIteratorDirectly)
        {
            // Works on the contents of the first parenthesis on the line. These must split into
            // exactly three parts on semicolons (init; condition; increment); otherwise nothing
            // changes.
            int openParenIndex = line.IndexOf('(');
            string masked = Parentheses.GetContents(line, openParenIndex);

            if (masked.Length == 0)
            {
                return;
            }
            string[] maskedParts = CodeString.SplitOutsideBrackets(masked, ';', false);
            if (maskedParts.Length != 3)
            {
                return;
            }
            if (CodeString.MatchesBackwardAt(maskedParts[1], maskedParts[1].Length - 1, ".end()", true, true, true) || CodeString.MatchesBackwardAt(maskedParts[1], maskedParts[1].Length - 1, ".cend()", true, true, true) || maskedParts[1].Contains("std::end") || maskedParts[1].Contains("!= end(") || maskedParts[1].Contains("std::cend") || maskedParts[1].Contains("!= cend("))
            {
                // The iterator name is the identifier at the start of the trimmed condition, so
                // "it != v.end()" gives "it".
                string containerName = Identifiers.ReadIdentifier(maskedParts[1].Trim(), 0);
                if (containerName.Length == 0)
                {
                    return;
                }
                SymbolEntry collectionValue = ConversionContext.Variables.Lookup(containerName);

                if (collectionValue == null || !collectionValue.TypeInfo.SupportsIterators)
                {
                    return;
                }
                string genericValueType = collectionValue.TypeInfo.GenericArguments;
                if (genericValueType.Length == 0 || (StringUtil.StartsWithChar(genericValueType, '<') && StringUtil.EndsWithChar(genericValueType, '>')))
                {
                    bool startOfForLoopBlockFound = false;
                    int startOfForLoopBlockIndex = -1;
                    int endOfForLoopBlockLoc = -1;
                    if (Blocks.HasBracedBody(line, lines, lineIndex))
                    {
                        int openBraceLineNumLoc;
                        if (Blocks.FindLine(lines, "{", lineIndex + 1, true, false, out openBraceLineNumLoc, "", false))
                        {
                            endOfForLoopBlockLoc = Blocks.FindClosingBraceLine(lines, openBraceLineNumLoc) - 1;
                            if (endOfForLoopBlockLoc > -1)
                            {
                                startOfForLoopBlockFound = true;
                                startOfForLoopBlockIndex = openBraceLineNumLoc + 1;
                            }
                        }
                    }
                    else
                    {
                        startOfForLoopBlockIndex = Statements.FindStatementEndLine(lines, lineIndex + 1, true);
                        endOfForLoopBlockLoc = startOfForLoopBlockIndex;
                        startOfForLoopBlockFound = true;
                    }

                    if (startOfForLoopBlockFound)
                    {
                        bool containerIsMap = false;
                        if (genericValueType.Length > 0)
                        {
                            // Same map test as the while converter: exactly two comma-separated
                            // parts in the stripped generic arguments select Key/Value rewriting.
                            genericValueType = Generics.StripAngleBrackets(genericValueType);
                            containerIsMap = CodeString.SplitOutsideBrackets(genericValueType, ',', false).Length == 2;
                        }
                        bool forLoopIsReplaced = false;
                        string conditionStr = StringUtil.RemoveSpaces(maskedParts[1]);
                        int notEqualIndex = StringUtil.IndexOfWord(conditionStr, "!=");
                        // The condition is replaced only when the text left of "!=" is exactly the
                        // iterator name and the operand after it is an end, cend, std::end or
                        // std::cend form.
                        if (notEqualIndex > -1 && conditionStr.Substring(0, notEqualIndex).TrimEnd() == containerName)
                        {
                            string notEqualCondition = Statements.ReadOperand(conditionStr, notEqualIndex + 1, OperandStop.None).Trim();
                            if (StringUtil.EndsWith(notEqualCondition, ".end()") || CodeString.MatchesAt(notEqualCondition, 0, "std::end", true, false, true) || CodeString.MatchesAt(notEqualCondition, 0, "end(", true, false, true) || CodeString.MatchesAt(notEqualCondition, 0, "std::cend", true, false, true) || CodeString.MatchesAt(notEqualCondition, 0, "cend(", true, false, true))
                            {
                                maskedParts[1] = containerName + ".MoveNext()";
                                forLoopIsReplaced = true;
                            }
                        }
                        string incrementStr = StringUtil.RemoveSpaces(maskedParts[2]);
                        // The increment forms "it++", "++it" and "it+=1" are emptied because
                        // MoveNext already advances the enumerator.
                        if (incrementStr == containerName + "++" || incrementStr == "++" + containerName || incrementStr == containerName + "+=1")
                        {
                            maskedParts[2] = "";
                            forLoopIsReplaced = true;
                        }
                        if (forLoopIsReplaced)
                        {
                            // Rebuilds the header from its three trimmed parts with the original
                            // leading whitespace; text after the original closing parenthesis is
                            // not part of the rebuilt line. The header is then re-split to test
                            // for a while conversion.
                            line = CodeString.GetLeadingWhitespace(line) + "for (" + maskedParts[0].Trim() + "; " + maskedParts[1].Trim() + "; " + maskedParts[2].Trim() + ")";
                            openParenIndex = line.IndexOf('(');
                            string masked2 = Parentheses.GetContents(line, openParenIndex);
                            string[] newMaskedParts = CodeString.SplitOutsideBrackets(masked2, ';', false);
                            // A blank init part and an empty increment part turn the header into
                            // "while (condition)". A kept init such as "auto it = v.begin()"
                            // leaves it a for loop.
                            if (newMaskedParts[0].Trim().Length == 0 && newMaskedParts[2].Length == 0)
                            {
                                line = CodeString.GetLeadingWhitespace(line) + "while (" + newMaskedParts[1].Trim() + ")";
                            }
                        }
                        // The body is edited whether or not the header was rewritten.
                        CollectionEnumeratorCallsProgressAssignment_EditLinesInBody(lines, startOfForLoopBlockIndex, endOfForLoopBlockLoc, containerName, containerIsMap, useIteratorDirectly);
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites body lines startIndex through endIndex inclusive. The trailing comment is split
        /// off first, so only the code part is rewritten. With iterator "it" and prefix
        /// "it.Current", "x = it-&gt;second;" becomes "x = it.Current.Value;".
        /// </summary>
        private static void CollectionEnumeratorCallsProgressAssignment_EditLinesInBody(List<string> lines, int startIndex, int endIndex, string iteratorName, bool containerIsMap, bool useIteratorDirectly = false)
        {
            string prefix;
            if (useIteratorDirectly)
            {
                prefix = iteratorName;
            }
            else
            {
                prefix = iteratorName + ".Current";
            }
            for (int lineIndex = startIndex; lineIndex <= endIndex; lineIndex++)
            {
                // Lines matched by Comments.Marker at the start are left unchanged.
                if (!CodeString.MatchesAt(lines[lineIndex], 0, Comments.Marker, true, true, true))
                {
                    string leadingSpace = lines[lineIndex];
                    string textBeyondLeadingSpace;
                    // After this call leadingSpace holds the code part of the line and
                    // textBeyondLeadingSpace the comment text, if any.
                    Comments.SplitOff(ref leadingSpace, out textBeyondLeadingSpace);
                    if (containerIsMap)
                    {
                        // The ->first and ->second forms are replaced before the bare "it->".
                        // Otherwise "it->first" would already have become prefix followed by
                        // "first".
                        leadingSpace = CodeString.ReplaceWhole(leadingSpace, "(*" + iteratorName + ").first", prefix + ".Key", true, true);
                        leadingSpace = CodeString.ReplaceWhole(leadingSpace, "(*" + iteratorName + ").second", prefix + ".Value", true, true);
                        leadingSpace = CodeString.ReplaceWhole(leadingSpace, iteratorName + "->first", prefix + ".Key", true, true);
                        leadingSpace = CodeString.ReplaceWhole(leadingSpace, iteratorName + "->second", prefix + ".Value", true, true);
                        leadingSpace = CodeString.ReplaceWhole(leadingSpace, iteratorName + "->", prefix, true, true);
                    }
                    // "(*it)" is replaced before "*it"; the reverse order would leave
                    // "(it.Current)".
                    leadingSpace = CodeString.ReplaceWhole(leadingSpace, "(*" + iteratorName + ")", prefix, true, true);
                    leadingSpace = CodeString.ReplaceWhole(leadingSpace, "*" + iteratorName, prefix, true, true);
                    string combinedStr = StringUtil.RemoveSpaces(leadingSpace);
                    // A statement that only advances the iterator, such as "it = it + 1;", is
                    // replaced by the literal text "ignore", and its trailing comment is not
                    // reattached.
                    if (combinedStr == iteratorName + "++;" || combinedStr == "++" + iteratorName + ";" || combinedStr == iteratorName + "+=1;" || combinedStr == iteratorName + "=" + iteratorName + "+1;")
                    {
                        leadingSpace = "ignore";
                    }
                    if (textBeyondLeadingSpace.Length > 0 && leadingSpace != "ignore")
                    {
                        // The split-off comment is reattached after one space and the comment
                        // marker.
                        leadingSpace = leadingSpace + " " + Comments.Marker + textBeyondLeadingSpace;
                    }
                    lines[lineIndex] = leadingSpace;
                }
            }


        }
    }
}
