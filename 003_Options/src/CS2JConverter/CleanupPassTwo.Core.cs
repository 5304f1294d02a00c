/*
 * Runs a second cleanup pass over one file's converted source text, one line at a time, and
 * returns the rebuilt text with lines joined by "\r\n". CleanupFileSecondPass splits the text into
 * a mutable list and walks it with a cursor. Each non-blank, non-comment line goes through an
 * ordered chain of in-place rewrites, and the line's trailing comment is held aside during the
 * rewrites and reattached afterwards. Steps can overwrite lines ahead of the cursor with the
 * sentinel "ignore" or insert new lines after it, which changes what later iterations read.
 * ConvertParenthesizedArrayAccess is one step in that chain, and HandlePostProcessorSentinels
 * blanks lines in the same list. If any step throws, a to-do comment and the last recorded line
 * are written, and processing continues with the next line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CS2JConverter
{
    public static partial class CleanupPassTwo
    {
        /// <summary>
        /// Called once a preprocessor split is found inside a statement. Every later line is
        /// overwritten with "ignore" until the "Dorbevo Process Only End" sentinel; if the
        /// sentinel never appears, the whole rest of the file is blanked and no warning is added.
        /// </summary>
        private static void HandlePostProcessorSentinels(String line, List<String> fileLines, int lineIndex)
        {
            // The scan starts one past the statement's line. Example: with the split at index 4
            // and the sentinel at index 9, indexes 5 to 8 become "ignore", and the main loop drops
            // them from the output.
            for (int j = lineIndex + 1; j < fileLines.Count; j++)
            {
                // Trailing carriage returns and zero-width spaces are trimmed before the ordinal
                // suffix test. A sentinel line that ends with either character still matches.
                if (fileLines[j].TrimEnd('\r', '\u200B').EndsWith("Dorbevo Process Only End", StringComparison.Ordinal))
                {
                    // The warning is requested for the index just after the sentinel. The four
                    // explanation lines go at the consecutive indexes after it, so they read in
                    // order below the warning.
                    ConversionErrorHandling.AddCouldNotConvertComment(fileLines, j + 1, WarningType.Warning, "Statement interrupted by a preprocessor statement:");
                    fileLines.Insert(j + 2, StringH.DefaultCommentString + "The original statement from the file starts with:");
                    // The original statement's text is shown without its leading indentation,
                    // after the original-line prefix, so the reader can locate it.
                    fileLines.Insert(j + 3, StringH.DefaultCommentString + CommentFormatting.OriginalLinePrefix + line.TrimStart());
                    fileLines.Insert(j + 4, StringH.DefaultCommentString + "Preprocessor-interrupted statements cannot be handled by this converter.");
                    fileLines.Insert(j + 5, StringH.DefaultCommentString + "The remainder of the header file is ignored.");
                    // Returning here leaves every line after the inserted comments untouched, so
                    // the caller's loop processes them normally.
                    return;
                }
                else
                {
                    fileLines[j] = "ignore";
                }
            }
        }

        /// <summary>
        /// Returns the text after the second pass. reference labels the timing log entries. The
        /// method returns an empty string as soon as the application reports that it is exiting, so
        /// callers get either the whole result or nothing.
        /// </summary>
        internal static String CleanupFileSecondPass(String orig, Boolean isHeader, String reference)
        {
            // Start time for the elapsed-milliseconds entry that is logged at the end. It is only
            // reported when detailed timing is enabled.
            int startingTickCount = Environment.TickCount;

            // The lines are copied into a List so that steps can overwrite lines with "ignore" and
            // insert new lines during the walk. The loop re-reads Count on every pass, so inserted
            // lines are reached as well.
            List<String> fileLines = new List<String>(StringSearch.SplitLines(orig));

            // Set when a typedef'd enum is kept as a block instead of being unrolled. It is
            // cleared by the next line that trims to "}" or "};". While it is set, the enum branch
            // and the operator [] rewriting are skipped.
            Boolean inHeaderGlobalsDefinition = false;

            // Collects the output. The first appended line gets no separator, and every later line
            // is prefixed with "\r\n".
            var completedLines = new System.Text.StringBuilder();

            string line = "";

            // The value is reset for each code line and appended after that line's output, or
            // written as a separate comment line for a bare "#" line.
            String commentToAppend = ""; //comments that occurred at the end of a line have to be appended to the new line

            // The cursor starts at -1 because it is incremented at the top of the try block. That
            // way a continue anywhere in the body still moves to the next line.
            int i = -1;

            // The flag is read once per file instead of once per line.
            Boolean logDetailedCS2JTimings = LoggingCS2JTimings.LogDetailedCS2JTimings;

            // With three lines, i takes the values -1, 0 and 1 at the test and reads indexes 0, 1
            // and 2 after the increment.
            while (i < fileLines.Count - 1)
            {
                // Checked before every line so that a shutdown request abandons the pass with an
                // empty result instead of partial text.
                if (App.TryingToExit)
                {
                    return "";
                }

                ConversionErrorHandling.RunningInNewThread();

                // All per-line work sits inside this try block. A continue at this loop level
                // skips the append below, so the current line vanishes from the output.
                try
                {
                    i++;
                    // The copy is handed by reference to CppAdditionalConversion.ConvertLine. That
                    // call gets the position without being able to move the loop cursor i.
                    int originalI = i;

                    //remove '\r' characters if we are reading from a file that might have them
                    line = fileLines[i].TrimEnd('\r');

                    // Lines that earlier steps overwrote with the sentinel are dropped entirely,
                    // with no blank line left in their place.
                    if (line == "ignore")
                    {
                        continue;
                    }

                    if (logDetailedCS2JTimings)
                    {
                        // When detailed timing is on, the line is logged under the rule name
                        // "CleanupPassTwo" before any rewriting.
                        LoggingCS2JTimings.LogTimingForConversionRule(line, "CleanupPassTwo", reference, false);
                    }

                    //Get a line of code which doesn't have comment markdown or any comments, and store the comments seperately

                    if (line.Trim().Length != 0 && !StringSearch.StartsWithAt(line, 0, StringH.DefaultCommentString, true, true, true))
                    {
                        // Only non-blank lines that don't start with the default comment string
                        // reach here. Blank and comment lines skip all rewriting and are appended
                        // unchanged below.
                        commentToAppend = "";

                        // The trailing comment is split off so that no rewrite touches comment
                        // text. It is reattached after the converted line at the end of the
                        // iteration.
                        StringH.DetachCommentFromLine(ref line, out commentToAppend);

                        // Closing-brace lines only end globals-definition mode. Like a lone "{",
                        // they are otherwise passed through unchanged.
                        if (line.Trim() == "}" || line.Trim() == "};")
                        {
                            if (inHeaderGlobalsDefinition)
                            {
                                inHeaderGlobalsDefinition = false;
                            }
                        }
                        else if (line.Trim() != "{")
                        {
                            // The catch block writes this value, so a failing line is reported as
                            // recorded here: after its trailing comment was detached and before
                            // any conversion.
                            App.LastConvertedLine = line;

                            // The line is non-blank, so index 0 exists after TrimStart. Directive
                            // lines other than a bare "#" skip every rewrite and are appended as
                            // they are.
                            if (line.TrimStart()[0] == '#')
                            {
                                // A null directive is dropped. Its trailing comment, if any, still
                                // appears as a comment line of its own.
                                if (line.Trim() == "#")
                                {
                                    if (commentToAppend.Length > 0)
                                    {
                                        completedLines.Append("\r\n" + StringH.DefaultCommentString + commentToAppend);
                                        commentToAppend = "";
                                    }

                                    continue;
                                }
                            }
                            else
                            {
                                // Removes the token-pasting operator from ordinary lines. Example:
                                // "a##b" becomes "ab".
                                line = StringSearch.ReplaceAllOccurrences(line, "##", "", true, true, true);

                                // The incompatibility is recorded, and the opening "if constexpr("
                                // is rewritten to a plain "if (". Example: "if constexpr(N > 0)"
                                // becomes "if (N > 0)".
                                if (StringSearch.IndexOfWord(line, "if constexpr", 0, true) > (-1))
                                {
                                    ConversionErrorHandling.AddIncompatibility(Incompatibility.IfConstexpr);

                                    line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "if constexpr(", "if (", false, true);
                                }

                                // The three-way comparison operator is only recorded as an
                                // incompatibility. The line itself is left as it is.
                                if (StringSearch.IndexOf(line, "<=>", 0, false, true) > (-1))
                                {
                                    ConversionErrorHandling.AddIncompatibility(Incompatibility.SpaceshipOperator);
                                }

                                // "export module" and "export using" declarations are dropped.
                                // "export class X;" loses its export keyword, "export namespace"
                                // lines lose "export ", and a bare "export" line is dropped.
                                if (StringSearch.StartsWithAt(line, 0, "export module ", true, true, true))
                                {
                                    continue;
                                }

                                if (StringSearch.StartsWithAt(line, 0, "export using ", true, true, true))
                                {
                                    continue;
                                }

                                if (StringSearch.StartsWithAt(line, 0, "export class ", true, true, true) && StringMethods.EndsWithChar(line, ';'))
                                {
                                    line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "export class ", "class ", false, true);
                                }

                                if (StringSearch.StartsWithAt(line, 0, "export namespace ", true, true, true))
                                {
                                    line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "export ", "", false, true);
                                }

                                if (line.TrimStart() == "export")
                                {
                                    continue;
                                }

                                // A line that uses a coroutine keyword is marked with an ignore
                                // comment. The whole else chain below is skipped, so the line is
                                // emitted without further conversion.
                                if (StringSearch.IndexOfWord(line, "co_await", 0, true) > (-1) || StringSearch.IndexOfWord(line, "co_return", 0, true) > (-1) || StringSearch.IndexOfWord(line, "co_yield", 0, true) > (-1))
                                {
                                    line = StringH.AddIgnoreComment(line);
                                    ConversionErrorHandling.AddIncompatibility(Incompatibility.CPlus20Coroutines);
                                }
                                else
                                {
                                    // A leading discard cast on a statement is removed while the
                                    // indentation is kept. Example: "    (void)f();" becomes "
                                    // f();".
                                    if (StringSearch.StartsWithAt(line, 0, "(void)", true, true, true))
                                    {
                                        line = StringSearch.IndentationBeforeFirstCharacter(line) + line.TrimStart().Substring("(void)".Length);
                                    }

                                    if (StringSearch.StartsWithAt(line, 0, "using namespace ", true, true, true))
                                    {
                                        // The trailing semicolons and spaces are trimmed, so
                                        // "using namespace std ;" yields "std".
                                        string namespaceIdentifier = line.TrimStart().Substring("using namespace ".Length).TrimEnd(';', ' ');
                                        if (namespaceIdentifier == "std")
                                        {
                                            // A std using-directive sets the class-level flag
                                            // _g405, and the line itself still continues through
                                            // the conversions.
                                            _g405 = true;
                                        }

                                        //This is a Microsoft-specific line, typically added by Visual Studio, and doesn't have meaning for Java or C#.
                                        if (namespaceIdentifier == "Platform")
                                        {
                                            continue;
                                        }

                                        // Only qualified names are compared with the Windows list
                                        // below. A listed namespace is dropped; any other
                                        // using-directive falls through to the normal conversions.
                                        if (namespaceIdentifier.IndexOf(':') > -1) //Qualified namespace
                                        {
                                            if (namespaceIdentifier == "Windows::Foundation")
                                            {
                                                continue;
                                            }
                                            if (namespaceIdentifier == "Windows::Foundation::Collections")
                                            {
                                                continue;
                                            }
                                            if (namespaceIdentifier == "Windows::Foundation::Metadata")
                                            {
                                                continue;
                                            }
                                            if (namespaceIdentifier == "Windows::UI::Xaml::Data")
                                            {
                                                continue;
                                            }
                                            if (namespaceIdentifier == "Windows::UI::Xaml::Interop")
                                            {
                                                continue;
                                            }
                                        }
                                    }

                                    // hadCppTypedef is reused later to decide whether to unroll
                                    // enums, whether a line is a declaration only, and whether to
                                    // convert a typedef. typedefStartLine receives the index where
                                    // the typedef statement begins.
                                    bool hadCppTypedef = CppDeclarations.IsCppTypedef(line, fileLines, i, out int typedefStartLine);

                                    // For a struct or class typedef, only the typedef keyword and
                                    // its space are stripped from this line. For other kinds, the
                                    // statement's first and last lines become "ignore" and this
                                    // line is dropped. The later line is then skipped when the
                                    // cursor reaches it.
                                    if (hadCppTypedef && CppConversionRatios.IsAlsoUsingLineAfterLastTypedefLine(line))
                                    {
                                        if (StringSearch.IndexOfWord(line, ConversionRatios.CppStructKeyword, 0, true) > (-1) || StringSearch.IndexOfWord(line, ConversionRatios.CppClassKeyword, 0, true) > (-1))
                                        {
                                            line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, ConversionRatios.CppTypedefKeyword + " ", "", false, true);
                                        }
                                        else
                                        {
                                            int endOfStatement = CppDeclarations.GetIndexOfEndOfStatementLastLine(fileLines, typedefStartLine);

                                            if (endOfStatement > -1)
                                            {
                                                fileLines[typedefStartLine] = "ignore";
                                                fileLines[endOfStatement] = "ignore";
                                                continue;
                                            }
                                        }
                                    }

                                    // Enum typedefs are only considered outside a globals block.
                                    // This way the enum's own closing brace ends the block that
                                    // this branch opens.
                                    if (!inHeaderGlobalsDefinition)
                                    {
                                        if (hadCppTypedef && CppConversionRatios.IsCppScopedOrUnscopedEnumKeyword(line))
                                        {
                                            // Unrolling requires three things: the option is on,
                                            // the trimmed line is exactly one leading declaration,
                                            // and a second typedef check yields the enum's start
                                            // index.
                                            if (Options.DeclarationOptions.UnrollCommaDeclarations && IdentifierH.GetLeadingDeclaration(line.Trim(), 0).Length == line.Trim().Length && CppDeclarations.IsCppTypedef(line, fileLines, i, out int enumStartLine))
                                            {
                                                int semicolon = CppDeclarations.GetIndexOfEndOfStatementLastLine(fileLines, enumStartLine);

                                                //Check that the last line of the multiline statement ends with a semicolon.
                                                if (semicolon > -1 && StringMethods.EndsWithChar(fileLines[semicolon].TrimEnd(), ';'))
                                                {
                                                    // jValue holds the previous enumerator's value as
                                                    // text. Starting at "-1" gives the first implicit
                                                    // enumerator a value derived from "-1".
                                                    string jValue = "-1";
                                                    int numDefsCorrected = 0;

                                                    // Insertions all happen after the closing line,
                                                    // which lies after index k. So the indexes of the
                                                    // body lines still to be visited don't shift during
                                                    // this loop.
                                                    for (int k = enumStartLine + 1; k < semicolon; k++)
                                                    {
                                                        string inbetween = fileLines[k].Trim();

                                                        // Blank body lines are left in place and are output
                                                        // as blank lines when the cursor reaches them.
                                                        if (inbetween.Length == 0)
                                                        {
                                                            continue;
                                                        }
                                                        else if (StringSearch.StartsWithAt(inbetween, 0, StringH.CommentMarker, true, true, true))
                                                        {
                                                            // Comment lines are moved below the generated
                                                            // constants, taking the current line's indentation,
                                                            // and their original slots become "ignore".
                                                            numDefsCorrected++;

                                                            fileLines.Insert(semicolon + numDefsCorrected, StringSearch.IndentationBeforeFirstCharacter(line) + inbetween);

                                                            fileLines[k] = "ignore";
                                                        }
                                                        else
                                                        {
                                                            // The trailing comment of an enumerator line is
                                                            // attached only to the first constant produced from
                                                            // that line, because it is cleared after use.
                                                            StringH.DetachCommentFromLine(ref inbetween, out string inbetweenCommentToAppend);

                                                            string[] inbetweenDeclarators = StringSearch.Split(inbetween, ',', false);
                                                            for (int jjj = 0; jjj < inbetweenDeclarators.Length; jjj++)
                                                            {
                                                                if (inbetweenDeclarators[jjj].Trim().Length == 0)
                                                                {
                                                                    continue;
                                                                }

                                                                string id = inbetweenDeclarators[jjj].Trim().TrimEnd(',');

                                                                // numDefsCorrected places each new line one slot
                                                                // further past the closing line. The first goes at
                                                                // semicolon + 1, the next at semicolon + 2, and so
                                                                // on, keeping source order.
                                                                numDefsCorrected++;

                                                                string newLine;

                                                                int indexOfuninitializedVariableDef = id.IndexOf('=');
                                                                // An explicit initializer is emitted verbatim and
                                                                // becomes the base for the next implicit value.
                                                                // Example: for "B = 5, C", B is written as
                                                                // "constexpr int B = 5;", and C's value is derived
                                                                // from "5".
                                                                if (indexOfuninitializedVariableDef > -1)
                                                                {
                                                                    jValue = id.Substring(indexOfuninitializedVariableDef + 1).Trim();

                                                                    newLine = StringSearch.IndentationBeforeFirstCharacter(line) + "constexpr int " + id + ";";
                                                                }
                                                                else
                                                                {
                                                                    // Without an initializer, the new value is derived
                                                                    // from the previous enumerator's value text.
                                                                    jValue = CppTypeIdToConvertedCsRelatedType.CalculateNewValueToRepresentFallthroughCppEnumValues(jValue);

                                                                    newLine = StringSearch.IndentationBeforeFirstCharacter(line) + "constexpr int " + id + " = " + jValue + ";";
                                                                }

                                                                if (inbetweenCommentToAppend.Length > 0)
                                                                {
                                                                    // The comment is reattached with a literal " //"
                                                                    // marker.
                                                                    newLine = newLine + " //" + inbetweenCommentToAppend;

                                                                    inbetweenCommentToAppend = "";
                                                                }

                                                                fileLines.Insert(semicolon + numDefsCorrected, newLine);
                                                            }

                                                            fileLines[k] = "ignore";
                                                        }
                                                    }

                                                    // The enum's opening and closing lines are hidden,
                                                    // and the current line is dropped. The cursor then
                                                    // reaches the kept blank lines and the inserted
                                                    // constexpr lines, because they sit after it.
                                                    fileLines[semicolon] = "ignore";
                                                    fileLines[enumStartLine] = "ignore";

                                                    continue;
                                                }
                                            }

                                            // The enum was not unrolled, so globals-definition
                                            // mode starts here and lasts until the next "}" or
                                            // "};" line.
                                            inHeaderGlobalsDefinition = true;
                                        }
                                    }

                                    // These helpers rewrite the line in place. Each one sees the
                                    // result of the previous one, so reordering them changes what
                                    // each of them matches.
                                    ConvertAllCStyleArrayDeclarations(ref line);

                                    ApplyAdditionalConversions(ref line);

                                    // All five patterns contain an underscore, so this test skips
                                    // five searches on lines without one.
                                    if (line.IndexOf('_') > -1)
                                    {
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "__try", "try", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "__finally", "finally", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "__typeof", "typeof", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "__inline", "inline", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "__forceinline", "forceinline", true, true);
                                    }
                                    //remove COM calling conventions
                                    RemoveMicrosoftSpecificCodeH.RemoveCOMAndCallingConventions(ref line);

                                    // The same helper runs first for '*' and then for '&'.
                                    ConvertFunctionPointerAsteriskAndAddressOfOperatorToCleanup(ref line, '*');
                                    ConvertFunctionPointerAsteriskAndAddressOfOperatorToCleanup(ref line, '&');

                                    ConvertFunctionPointerToFunctionTypeName(ref line);

                                    FixSignedAndUnsignedIntegers(ref line);

                                    // Every npos pattern contains ':', so lines without a colon
                                    // skip these searches. The std-qualified forms come before the
                                    // bare forms, so a fully qualified reference is replaced as
                                    // one match.
                                    if (line.IndexOf(':') > -1)
                                    {
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "std::string::npos", "-1", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "string::npos", "-1", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "std::wstring::npos", "-1", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "wstring::npos", "-1", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "std::u16string::npos", "-1", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "u16string::npos", "-1", true, true);
                                    }

                                    RemovePointlessMicrosoftIntended64BitTypes(ref line);

                                    // One of the helpers above may have turned the line into the
                                    // sentinel, in which case it is dropped.
                                    if (line == "ignore")
                                    {
                                        continue;
                                    }

                                    bool isInterfaceMacro = false;

                                    if (line.IndexOf('_') > -1)
                                    {
                                        // The interface bracketing macros only get an ignore
                                        // comment. They bypass every remaining conversion and are
                                        // emitted directly.
                                        if (line.Trim() == "BEGIN_INTERFACE" || line.Trim() == "END_INTERFACE")
                                        {
                                            line = StringH.AddIgnoreComment(line);
                                            isInterfaceMacro = true;
                                        }
                                    }

                                    if (!isInterfaceMacro)
                                    {
                                        // These map fixed-width type names to C type names.
                                        // Example: "uint32 n;" becomes "unsigned int n;".
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "int8", "signed char", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "int16", "short", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "int32", "int", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "int64", "long long", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "char16", "wchar_t", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "float32", "float", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "float64", "double", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "uint8", "unsigned char", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "uint16", "unsigned short", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "uint32", "unsigned int", true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "uint64", "unsigned long long", true, true);
                                        // Removes the space in "optional <" so that later steps
                                        // that look for "optional<" also match it.
                                        line = line.Replace("optional <", "optional<");

                                        ConvertSetOfNumericTypesToFindWhereTemplatesMightBeFloat(ref line);

                                        ConvertParenthesizedArrayAccess(ref line);

                                        ConvertCppLiterals(ref line);

                                        CheckExpressionTypeOfAssignments(ref line);

                                        // The iterator handling for the range-for colon runs only
                                        // when the option to substitute the collection iterator in
                                        // for loops is off.
                                        if (!Options.ConversionOptions.Substitute_GetCollectionIterator_In_For_Loop)
                                        {
                                            InheritanceAndStaticMemberH.HandleColonOperatorOnVarObjectGetIterator(line);
                                        }

                                        HandleColonCppDrivenColonOperators(ref line);

                                        ConvertCppCasts(ref line);

                                        OperatorH.ConvertOperators(ref line);

                                        ConvertRemainingConstructs(ref line);

                                        if (line.IndexOf(':') > -1)
                                        {
                                            line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "System::Void", "void", true, true);
                                        }

                                        // A bare "main()" without a return type gets "int", or
                                        // "Integer" when the target is VB.
                                        if (line.Trim() == "main()")
                                        {
                                            if (App.TargetIsVB)
                                            {
                                                line = StringSearch.IndentationBeforeFirstCharacter(line) + "Integer main()";
                                            }
                                            else
                                            {
                                                line = StringSearch.IndentationBeforeFirstCharacter(line) + "int main()";
                                            }
                                        }

                                        if (line.IndexOf('(') > -1)
                                        {
                                            // Whitespace is stripped only for this comparison, so
                                            // "while ( 1 )" matches. The line must consist of the
                                            // condition alone: "if (1) x();" doesn't match.
                                            string lineWithoutWhitespace = StringMethods.RemoveWhitespace(line);

                                            if (lineWithoutWhitespace == "if(1)")
                                            {
                                                line = StringSearch.IndentationBeforeFirstCharacter(line) + "if (true)";
                                            }
                                            else if (lineWithoutWhitespace == "if(0)")
                                            {
                                                line = StringSearch.IndentationBeforeFirstCharacter(line) + "if (false)";
                                            }
                                            else if (lineWithoutWhitespace == "elseif(1)")
                                            {
                                                line = StringSearch.IndentationBeforeFirstCharacter(line) + "else if (true)";
                                            }
                                            else if (lineWithoutWhitespace == "elseif(0)")
                                            {
                                                line = StringSearch.IndentationBeforeFirstCharacter(line) + "else if (false)";
                                            }
                                            else if (lineWithoutWhitespace == "while(1)")
                                            {
                                                line = StringSearch.IndentationBeforeFirstCharacter(line) + "while (true)";
                                            }
                                            else if (lineWithoutWhitespace == "while(0)")
                                            {
                                                line = StringSearch.IndentationBeforeFirstCharacter(line) + "while (false)";
                                            }
                                        }

                                        // This call receives the whole list and a copy of the
                                        // cursor, so it can use the neighbouring lines.
                                        CppAdditionalConversion.ConvertLine(ref line, fileLines, ref originalI);

                                        HandleTrailingComment(ref line, ref commentToAppend);

                                        HandleCompletedLines(ref line, completedLines);

                                        // The trailing-comment and completed-lines helpers can set
                                        // the sentinel, so it is checked again here.
                                        if (line == "ignore")
                                        {
                                            continue;
                                        }

                                        // _CRT_ALIGN markers are removed only from lines that
                                        // contain the typedef keyword.
                                        if (StringSearch.IndexOfWord(line, "typedef", 0, true) > (-1))
                                        {
                                            line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "_CRT_ALIGN(16) ", "", false, true);
                                            line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, "_CRT_ALIGN(8) ", "", false, true);
                                        }

                                        // Target-specific constructs are converted only when the
                                        // target is not C#.
                                        if (!App.TargetIsCSharp)
                                        {
                                            ConvertTargetSpecificConstructs(ref line);
                                        }

                                        if (StringSearch.IndexOfWord(line, "static_assert(", 0, true) > (-1) || StringSearch.IndexOfWord(line, "static_assert (", 0, true) > (-1))
                                        {
                                            line = StringH.AddIgnoreComment(line);
                                            ConversionErrorHandling.AddIncompatibility(Incompatibility.StaticAssert);
                                        }

                                        // Only "constexpr " is removed, and "virtual" is kept.
                                        // Example: "constexpr virtual int f()" becomes "virtual
                                        // int f()".
                                        int constexprVirtualIndex = StringSearch.IndexOfWord(line, "constexpr virtual", 0, true);
                                        if (constexprVirtualIndex > -1)
                                        {
                                            line = line.Remove(constexprVirtualIndex, "constexpr ".Length);
                                            ConversionErrorHandling.AddIncompatibility(Incompatibility.ConstexprVirtual);
                                        }

                                        if (StringSearch.IndexOfWord(line, "inline namespace ", 0, true) > (-1))
                                        {
                                            CppAdditionalConversion.ConvertInlineNamespace(ref line, fileLines, i);
                                            ConversionErrorHandling.AddIncompatibility(Incompatibility.InlineNamespaces);
                                        }

                                        CppTypeIdToConvertedCsRelatedType.RemoveLiteralSuffix(ref line, "UZ", "");

                                        if (line.Trim() == "if consteval")
                                        {
                                            line = StringH.AddIgnoreComment(line);
                                            ConversionErrorHandling.AddIncompatibility(Incompatibility.IfConsteval);
                                        }

                                        int alignasIndex = StringSearch.IndexOfWord(line, "alignas(", 0, true);
                                        // The specifier and its parenthesized argument are removed
                                        // through the matching parenthesis. Example: in
                                        // "alignas(16) int x;", the start is 0 and the close is at
                                        // 10, so 11 characters are removed, leaving " int x;".
                                        // Without a matching parenthesis, the line is left alone.
                                        if (alignasIndex > -1)
                                        {
                                            int openParens = line.IndexOf('(', alignasIndex);
                                            int closeParens = Delimiters.FindMatchingCloseParenthesis(line, openParens);
                                            if (closeParens > -1)
                                            {
                                                line = line.Remove(alignasIndex, 1 + closeParens - alignasIndex);
                                                ConversionErrorHandling.AddIncompatibility(Incompatibility.AlignAs);
                                            }
                                        }

                                        int alignofIndex = StringSearch.IndexOfWord(line, "alignof(", 0, true);
                                        // alignof is only recorded as an incompatibility when its
                                        // parentheses balance. The expression itself is kept.
                                        if (alignofIndex > -1)
                                        {
                                            int openParens = line.IndexOf('(', alignofIndex);
                                            if (Delimiters.FindMatchingCloseParenthesis(line, openParens) > -1)
                                            {
                                                ConversionErrorHandling.AddIncompatibility(Incompatibility.AlignOf);
                                            }
                                        }

                                        // The spaced form " =& " is handled before " =&", so "a =&
                                        // b" becomes "a = &b" and not "a = & b". The last three
                                        // replacements tighten arrows and remove the space after
                                        // "::".
                                        line = StringSearch.ReplaceAllOccurrences(line, " =& ", " = &", true, false, true);
                                        line = StringSearch.ReplaceAllOccurrences(line, " =&", " = &", true, false, true);
                                        line = StringSearch.ReplaceAllOccurrences(line, "-> ", "->", true, false, true);
                                        line = StringSearch.ReplaceAllOccurrences(line, " ->", "->", true, false, true);
                                        line = StringSearch.ReplaceAllOccurrences(line, ":: ", "::", true, false, true);

                                        int scopeIndex = -1;
                                        // This walks every "::" that is not inside a literal,
                                        // after the earlier pass removed any space following "::".
                                        // A leading "::" marks global scope and becomes
                                        // "DorbevoGlobalScope.". A space before a qualified "::"
                                        // is removed.
                                        while ((scopeIndex = StringSearch.IndexOf(line, "::", scopeIndex + 1, false, true)) > -1)
                                        {
                                            if (App.TryingToExit)
                                            {
                                                return "";
                                            }

                                            bool isGlobalScope = false;
                                            bool precededByWhitespace = false;

                                            // "::" at the very start of the line, or right after
                                            // one of the two keyword sets, is global scope.
                                            if (scopeIndex == 0)
                                            {
                                                isGlobalScope = true;
                                            }
                                            else if (StringSearch.EndsWithAt(line, scopeIndex - 1, CppKeywords.KeywordBeforeGlobalScope, true, false, true))
                                            {
                                                isGlobalScope = true;
                                            }
                                            else if (StringSearch.EndsWithAt(line, scopeIndex - 1, CppKeywords.OtherKeywordBeforeGlobalScope, true, false, true))
                                            {
                                                isGlobalScope = true;
                                            }
                                            else
                                            {
                                                // For any other preceding character, a non-word,
                                                // non-digit character usually means global scope.
                                                // Example: in "f(::g)" the '(' marks it global,
                                                // giving "f(DorbevoGlobalScope.g)".
                                                char previous = StringSearch.CharAt(line, scopeIndex - 1);
                                                if (!IdentifierH.IsWordCharacter(previous) && !char.IsDigit(previous))
                                                {
                                                    if (previous == ')')
                                                    {
                                                        // This finds the ')' right before the "::". Its
                                                        // group is examined so that casts are told apart
                                                        // from calls.
                                                        int closeParens = line.LastIndexOf(')', scopeIndex - 1);
                                                        int openParens = Delimiters.FindMatchingOpenParenthesis(line, closeParens);
                                                        // A global scope needs a character before the '('
                                                        // that is not a word character, a digit or '>'.
                                                        // Example: "x = (T)::f;" becomes global, but
                                                        // "g(T)::f" stays qualified. A group at the start of
                                                        // the line is left as it is.
                                                        if (openParens > -1 && openParens > 0)
                                                        {
                                                            char beforeParens = StringSearch.CharAt(line, openParens - 1);
                                                            if (!IdentifierH.IsWordCharacter(beforeParens) && !char.IsDigit(beforeParens) && beforeParens != '>')
                                                            {
                                                                isGlobalScope = true;
                                                            }
                                                        }
                                                    }
                                                    else if (previous != '_' && previous != '>' && previous != ']')
                                                    {
                                                        isGlobalScope = true;
                                                    }
                                                }
                                                else if (char.IsWhiteSpace(line[scopeIndex - 1]))
                                                {
                                                    precededByWhitespace = true;
                                                }
                                            }

                                            if (isGlobalScope)
                                            {
                                                // The inserted text contains no "::". The next
                                                // search starts at scopeIndex + 1, inside that text,
                                                // so it finds the next real "::".
                                                line = StringSearch.ReplaceSectionOfText(line, scopeIndex, 2, "DorbevoGlobalScope.");
                                            }
                                            else if (precededByWhitespace)
                                            {
                                                // Removing the space shifts the "::" one place left.
                                                // The next search, from scopeIndex + 1, therefore
                                                // starts past it.
                                                line = StringSearch.ReplaceSectionOfText(line, scopeIndex - 1, 1, "");
                                            }
                                        }

                                        if (line.IndexOf(':') > -1)
                                        {
                                            // Removes spaces around a destructor tilde after "::",
                                            // so "A:: ~A" and "A::~ A" both become "A::~A" before
                                            // the destructor references are converted.
                                            line = StringSearch.ReplaceAllOccurrences(line, ":: ~", "::~", true, false, true);
                                            line = StringSearch.ReplaceAllOccurrences(line, "::~ ", "::~", true, false, true);
                                        }

                                        ConvertDestructorReferences(ref line);

                                        // Removes a double negation outright. Example: "!!x"
                                        // becomes "x".
                                        line = StringSearch.ReplaceAllOccurrences(line, "!!", "", true, true, true);
                                        line = StringSearch.ConvertDelimitedSubstringBetweenDelimitedSubstring(line, ConversionRatios.TildePrecedingKeyword + "~", ConversionRatios.TildePrecedingKeyword + " ~", false, true);

                                        // A using-enum declaration is recorded as an
                                        // incompatibility and only gets an ignore comment.
                                        if (StringSearch.IndexOfWord(line, "using enum", 0, true) > (-1))
                                        {
                                            ConversionErrorHandling.AddIncompatibility(Incompatibility.UsingEnum);
                                            line = StringH.AddIgnoreComment(line);
                                        }
                                        else
                                        {
                                            bool isDeclarationOnly = hadCppTypedef && CppConversionRatios.MatchesDeclaration(line, "", true);

                                            // The keyword tests run in the order struct, class,
                                            // union, enum, and the first match wins. A typedef
                                            // that is a declaration only is not converted.
                                            if (hadCppTypedef && !isDeclarationOnly && StringSearch.StartsWithAt(line, 0, "typedef", true, false, true))
                                            {
                                                var declarationTypeIsStruct = CppConversionRatios.IsCppStructKeyword(line);

                                                var declarationTypeIsClass = !declarationTypeIsStruct && CppConversionRatios.IsCppClassKeyword(line);

                                                var declarationTypeIsUnion = !declarationTypeIsStruct && !declarationTypeIsClass && CppConversionRatios.IsCppUnionKeyword(line);

                                                var declarationTypeIsEnum = !declarationTypeIsStruct && !declarationTypeIsClass && !declarationTypeIsUnion && CppConversionRatios.IsCppScopedOrUnscopedEnumKeyword(line);

                                                if (declarationTypeIsStruct || declarationTypeIsClass || declarationTypeIsUnion || declarationTypeIsEnum)
                                                {
                                                    string declarationKeyword;

                                                    if (declarationTypeIsStruct)
                                                    {
                                                        declarationKeyword = ConversionRatios.CppStructKeyword;
                                                    }
                                                    else if (declarationTypeIsClass)
                                                    {
                                                        declarationKeyword = ConversionRatios.CppClassKeyword;
                                                    }
                                                    else if (declarationTypeIsEnum)
                                                    {
                                                        declarationKeyword = ConversionRatios.CppEnumKeyword;
                                                    }
                                                    else
                                                    {
                                                        declarationKeyword = "union";
                                                    }

                                                    TypedefH.ConvertTypedefDeclaration(ref line, fileLines, i, declarationKeyword);
                                                }
                                            }

                                            if (StringMethods.IndexOf(line, ConversionRatios.CppOperatorKeyword) > -1)
                                            {
                                                // For each character in _g408, "operator" directly
                                                // followed by that character gets a space. The
                                                // search below then looks for the spaced form
                                                // "operator []".
                                                foreach (char c in _g408)
                                                {
                                                    line = StringSearch.ReplaceAllOccurrences(line, ConversionRatios.CppOperatorKeyword + c.ToString(), ConversionRatios.CppOperatorKeyword + " " + c.ToString(), true, false, true);
                                                }

                                                if (!isDeclarationOnly && !inHeaderGlobalsDefinition)
                                                {
                                                    int operatorIndex = -1;
                                                    while ((operatorIndex = StringSearch.IndexOf(line, "operator []", operatorIndex + 1, false, true)) > 0)
                                                    {
                                                        if (App.TryingToExit)
                                                        {
                                                            return "";
                                                        }

                                                        char previous = StringSearch.CharAt(line, operatorIndex - 1);

                                                        // Only explicit operator calls written after '.',
                                                        // '->', '::' or a '\0' previous character are
                                                        // rewritten. Any other preceding character moves on
                                                        // to the next match.
                                                        switch (previous)
                                                        {
                                                            case '\0':
                                                            case '.':
                                                            case '>':
                                                            case ':':
                                                                break;
                                                            default:
                                                                continue;
                                                        }

                                                        int closeBracket = line.IndexOf(']', operatorIndex);
                                                        // The "[]" must be followed at once by '(', and the
                                                        // call's argument becomes the subscript. Example:
                                                        // "v.operator [](i)" becomes "v[i]", and
                                                        // "p->operator [](i)" becomes "p[i]".
                                                        if (closeBracket < line.Length - 1 && StringSearch.GetCharAt(line, closeBracket + 1) == '(')
                                                        {
                                                            int openParens = line.IndexOf('(', closeBracket + 1);
                                                            int closeParens = Delimiters.FindMatchingCloseParenthesis(line, openParens);
                                                            if (closeParens > -1)
                                                            {
                                                                string indexArgument = Delimiters.ContentsBetween(line, openParens, closeParens);

                                                                // With no object before it, the call is turned into
                                                                // an indexer on the current instance.
                                                                if (previous == '\0')
                                                                {
                                                                    if (App.TargetIsVB)
                                                                    {
                                                                        line = StringSearch.ReplaceSectionOfText(line, operatorIndex, 1 + closeParens - operatorIndex, "Me[" + indexArgument + "]");
                                                                    }
                                                                    else
                                                                    {
                                                                        line = StringSearch.ReplaceSectionOfText(line, operatorIndex, 1 + closeParens - operatorIndex, "this[" + indexArgument + "]");
                                                                    }
                                                                }
                                                                else if (previous == '>')
                                                                {
                                                                    int arrowIndex = StringMethods.LastIndexOf(line, "->", operatorIndex);
                                                                    if (arrowIndex > -1)
                                                                    {
                                                                        line = StringSearch.ReplaceSectionOfText(line, arrowIndex, 1 + closeParens - arrowIndex, "[" + indexArgument + "]");
                                                                    }
                                                                }
                                                                else if (previous == '.')
                                                                {
                                                                    int dotIndex = line.LastIndexOf('.', operatorIndex);
                                                                    line = StringSearch.ReplaceSectionOfText(line, dotIndex, 1 + closeParens - dotIndex, "[" + indexArgument + "]");
                                                                }
                                                                else if (previous == ':')
                                                                {
                                                                    int colonsIndex = StringMethods.LastIndexOf(line, "::", operatorIndex);
                                                                    if (colonsIndex > -1)
                                                                    {
                                                                        line = StringSearch.ReplaceSectionOfText(line, colonsIndex, 1 + closeParens - colonsIndex, "[" + indexArgument + "]");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (line.IndexOf(']') > (-1))
                                            {
                                                // Tightens "] ()" to "]()" so that the loop below
                                                // sees a single form.
                                                line = StringSearch.ReplaceAllOccurrences(line, "] ()", "]()", true, false, true);

                                                int current = -1;

                                                while ((current = StringSearch.IndexOf(line, "]()", current + 1, false, true)) > -1)
                                                {
                                                    if (App.TryingToExit)
                                                    {
                                                        return "";
                                                    }

                                                    int ii = current + "]()".Length;
                                                    // The "()" after ']' is removed only if another
                                                    // character follows it that isn't '-', and the ']'
                                                    // is not itself preceded by ']'. Example: "a[i]();"
                                                    // becomes "a[i];", while "a[i]()" at the end of a
                                                    // line is kept.
                                                    if (StringSearch.CharAt(line, current - 1) != ']' && (ii < line.Length && StringSearch.GetCharAt(line, ii) != '-')) //the second check is because sometimes on the next line it's `(void*)pointer` which gets `operator()` added as now `()->`, but is ok because dereferencing a function pointer
                                                    {
                                                        line = line.Remove(current + 1, "()".Length);
                                                    }
                                                }
                                            }

                                            int indexOfFirstAngleBracket = -1;

                                            // Scans each '<' in turn. Scanning stops at the first
                                            // '<' with no closing template argument list.
                                            while ((indexOfFirstAngleBracket = StringSearch.IndexOf(line, '<', indexOfFirstAngleBracket + 1)) > -1)
                                            {
                                                if (App.TryingToExit)
                                                {
                                                    return "";
                                                }

                                                int endOfTemplateArgumentList = Delimiters.IndexOfEndOfTemplateArgumentList(line, indexOfFirstAngleBracket);

                                                if (endOfTemplateArgumentList == -1)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    int constIndex = StringMethods.IndexOf(line, " const", indexOfFirstAngleBracket);

                                                    // The rewrite happens only when " const" occurs
                                                    // inside this argument list. Matches found further
                                                    // along the line are ignored.
                                                    if (constIndex > -1 && constIndex < endOfTemplateArgumentList)
                                                    {
                                                        // Each comma-separated argument is trimmed and loses
                                                        // a trailing " const", and the arguments are
                                                        // rejoined with ", ". Example: "map<int const,
                                                        // string>" becomes "map<int, string>".
                                                        string[] commaSeparatedTemplateParameters = StringSearch.Split(Delimiters.SubstringBetween(line, indexOfFirstAngleBracket, endOfTemplateArgumentList), ',', false);
                                                        string withoutConstCommaSeparatedTemplateParameters = "";

                                                        for (int jj = 0; jj < commaSeparatedTemplateParameters.Length; jj++)
                                                        {
                                                            if (jj > 0)
                                                            {
                                                                withoutConstCommaSeparatedTemplateParameters += ", ";
                                                            }

                                                            string commaSeparatedTemplateParameter = commaSeparatedTemplateParameters[jj].Trim();

                                                            if (StringMethods.EndsWith(commaSeparatedTemplateParameter, " const"))
                                                            {
                                                                commaSeparatedTemplateParameter = commaSeparatedTemplateParameter.Substring(0, commaSeparatedTemplateParameter.Length - " const".Length);
                                                            }

                                                            withoutConstCommaSeparatedTemplateParameters += commaSeparatedTemplateParameter;
                                                        }

                                                        line = StringSearch.ReplaceSectionOfText(line, indexOfFirstAngleBracket + 1, endOfTemplateArgumentList - indexOfFirstAngleBracket - 1, withoutConstCommaSeparatedTemplateParameters);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Pending comments go into the output before this line, so they appear above
                    // it.
                    ConversionErrorHandling.FlushPendingComments(completedLines);

                    if (completedLines.Length == 0)
                    {
                        completedLines.Append(line);
                    }
                    else
                    {
                        completedLines.Append("\r\n" + line);
                    }

                    // The detached trailing comment is written on the same output line, after one
                    // space.
                    if (commentToAppend.Length > 0)
                    {
                        completedLines.Append(" " + StringH.DefaultCommentString + commentToAppend);

                        commentToAppend = "";
                    }
                }
                catch
                {
                    // A failing line is replaced by a to-do comment and the line as last recorded.
                    // The loop then carries on with the next index, and any changes already made
                    // to the list remain.
                    ConversionErrorHandling.AppendCouldNotConvertComment(completedLines, WarningType.ToDo, "The following line could not be converted:");
                    completedLines.Append("\r\n" + App.LastConvertedLine);
                }
            }

            if (logDetailedCS2JTimings)
            {
                // The elapsed milliseconds for the whole pass are logged under the label "CP2".
                LoggingCS2JTimings.LogTiming(reference, Environment.TickCount - startingTickCount, "CP2");
            }

            return completedLines.ToString();
        }

        /// <summary>
        /// Rewrites a parenthesized declarator followed by brackets so that the brackets apply to a
        /// plain name. Example: "int (*p)[10];" becomes "int  p[10];" before spaces are collapsed.
        /// The '*' or '&amp;' directly inside the '(' is removed along with both parentheses.
        /// </summary>
        private static void ConvertParenthesizedArrayAccess(ref String line)
        {
            // Joins ") [" into ")[" so that the search below matches only one form.
            line = StringSearch.ReplaceAllOccurrences(line, ") [", ")[", true, false, true);

            int index = -1;

            while ((index = StringSearch.IndexOf(line, ")[", index + 1, false, true)) > -1)
            {
                if (App.TryingToExit)
                {
                    return;
                }

                int openParens = Delimiters.FindMatchingOpenParenthesis(line, index);

                if (openParens > -1)
                {
                    // The character right after the '(' decides whether a leading '*' or '&' is
                    // removed later.
                    char next = StringSearch.GetCharAt(line, openParens + 1);

                    // The first '[' at or after the match is the bracket that directly follows the
                    // ')'.
                    int ok2 = line.IndexOf('[', index);

                    int closeBrack = Delimiters.FindMatchingCloseBracket(line, ok2);

                    if (closeBrack > -1)
                    {
                        char afterCloseBracket;
                        if (closeBrack == line.Length - 1)
                        {
                            afterCloseBracket = '\0';
                        }
                        else
                        {
                            afterCloseBracket = StringSearch.GetCharAt(line, closeBrack + 1);
                        }

                        // Only declaration-like endings are rewritten: ';', '=', ',', ')' or the
                        // end of the line. An expression such as "(x)[i] + 1" is skipped.
                        switch (afterCloseBracket)
                        {
                            case ';':
                            case '=':
                            case ',':
                            case ')':
                            case '\0':
                                break;
                            default:
                                continue;
                        }

                        // The text before the '(' is narrowed to the current parameter. Example:
                        // for "void g(int a, char (&r)[4])", check becomes "char".
                        string check = line.Substring(0, openParens).Trim();

                        int lastOpenParens = check.LastIndexOf('(');
                        if (lastOpenParens > -1)
                        {
                            int comma = check.LastIndexOf(',');
                            if (comma > lastOpenParens)
                            {
                                check = check.Substring(comma + 1).TrimStart();
                            }
                            else
                            {
                                check = check.Substring(lastOpenParens + 1).TrimStart();
                            }
                        }

                        // Pointer stars, spaces and a leading const are stripped, so the check
                        // below sees only the element type's name.
                        check = check.TrimEnd('*', ' ');

                        if (StringMethods.StartsWith(check, ConversionRatios.CppConstKeyword + " "))
                        {
                            check = check.Substring((ConversionRatios.CppConstKeyword + " ").Length);
                        }

                        if (IdentifierH.IsWord(check))
                        {
                            // When the group itself ends in a call, the bracket text is moved in
                            // front of the name. Example: "int (*f())[3];" becomes "int " plus the
                            // converted bracket text plus " f();".
                            if (StringSearch.CharAt(line, index - 1) == ')' || StringMethods.EndsWith(StringMethods.RemoveWhitespace(line.Substring(0, index)), ")" + ConversionRatios.CppConstKeyword))
                            {
                                string sub3 = line.Substring(ok2, 1 + closeBrack - ok2);
                                line = line.Remove(ok2, sub3.Length);

                                sub3 = StringSearch.ReplacementOfStartTrimmedConvert(sub3, "[,]");
                                line = line.Remove(index, 1);
                                if (next == '&' || next == '*')
                                {
                                    int ok = line.IndexOf(next, openParens + 1);
                                    line = line.Remove(ok, 1);
                                }
                                line = line.Remove(openParens, 1);
                                line = line.Insert(openParens, sub3 + " ");
                            }
                            else
                            {
                                // In the simple case, the ')' and the '(' are removed, and a space
                                // keeps the type and the name apart.
                                line = line.Remove(index, 1);
                                if (next == '&' || next == '*')
                                {
                                    int ok = line.IndexOf(next, openParens + 1);
                                    line = line.Remove(ok, 1);
                                }
                                line = line.Remove(openParens, 1);
                                if (line[openParens] != ' ')
                                {
                                    line = line.Insert(openParens, " ");
                                }
                            }
                            // Collapses the spacing left by the edits. The search then resumes one
                            // past the old match position in the changed line.
                            StringSearch.CollapseSingleSpacesInsteadOfRemovingFromLine(ref line);
                        }
                    }
                }
            }
        }
    }
}
