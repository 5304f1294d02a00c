/*
 * Reformats lines of converted source code held in a shared List<string>, steered by the static
 * option flags of this partial class and by the App language flags. The brace methods work on one
 * line index j. They merge or drop lines by overwriting them with the marker "ignore" rather than
 * deleting them, so every index stays stable while callers walk the list. DoClosingBraceLine calls
 * DoOpeningBraceLine to re-indent a brace it pulls up. It can also move j back by one and report
 * that through blockSizeChanged. ApplySpacing works on a single line string: it sets keyword
 * spacing, then calls PadContents for bracket padding and SpaceOperator for operator spacing.
 */
namespace Options {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Linq;
    
    public static partial class FormattingOptions {
        
        /// <summary>
        /// Looks for the shape "keyword line, lone '{', one statement line, '}'" among the code
        /// lines after j, where LineHelper.NextCodeLine picks those lines. If the language check
        /// allows it, both brace lines are blanked to "ignore". For example "if (x)", "{", "y();",
        /// "}" becomes "if (x)", "ignore", "y();", "ignore". strippedLine is only read to spot the
        /// keyword; all changes go to the list in place.
        /// </summary>
        public static void RemoveBracesForSingleStatementBlock(string strippedLine, List<string> arrConvertedLines, int j) {
            // The last line has nothing after it that could form a block.
            if (((j + 1) 
                        == arrConvertedLines.Count)) {
                return;
            }
            string lowerStrippedLine = strippedLine.Trim();
            // A do block is tracked apart because its closing line also carries the while
            // condition, which must survive the brace removal.
            bool isDo = StringHelper.StartsWithAt(lowerStrippedLine, 0, "do", false, false, true);
            // foreach is only recognised when converting to C#.
            if ((isDo 
                        || (StringHelper.StartsWithAt(lowerStrippedLine, 0, "if", false, false, true) 
                        || (StringHelper.StartsWithAt(lowerStrippedLine, 0, "else", false, false, true) 
                        || (StringHelper.StartsWithAt(lowerStrippedLine, 0, "for", false, false, true) 
                        || (StringHelper.StartsWithAt(lowerStrippedLine, 0, "while", false, false, true) 
                        || (App.IsCSharp && StringHelper.StartsWithAt(lowerStrippedLine, 0, "foreach", false, false, true)))))))) {
                // NextCodeLine returns -1 when no code line follows, and every later lookup checks
                // for that before indexing.
                int nextLine = LineHelper.NextCodeLine(arrConvertedLines, (j + 1));
                if ((nextLine 
                            > (0 - 1))) {
                    // At least one more line must follow the brace, or there is no room for a
                    // statement and a closing brace.
                    if (((nextLine + 1) 
                                < arrConvertedLines.Count)) {
                        // Only an opening brace that starts its own line is handled; a brace at
                        // the end of the keyword line is not matched here.
                        if (StringHelper.StartsWithAt(arrConvertedLines[nextLine], 0, '{', true)) {
                            int braceStart = nextLine;
                            // Step past the brace to the first code line inside the block.
                            nextLine = LineHelper.NextCodeLine(arrConvertedLines, (nextLine + 1));
                            if (((nextLine > (0 - 1)) 
                                        && ((nextLine + 1) 
                                        < arrConvertedLines.Count))) {
                                // An empty block "{" followed straight by "}" keeps its braces.
                                if (StringHelper.StartsWithAt(arrConvertedLines[nextLine], 0, '}', true)) {
                                    return;
                                }
                                else {
                                    // With RegardCommentsAsStatements, a line comment between the
                                    // brace and the first code line counts as a second statement,
                                    // so the braces stay. The loop scans exactly the lines
                                    // NextCodeLine skipped over.
                                    if ((RegardCommentsAsStatements 
                                                && (nextLine > (braceStart + 1)))) {
                                        for (int a = (braceStart + 1); (a < nextLine); a = (a + 1)) {
                                            if (StringHelper.StartsWithAt(arrConvertedLines[a], 0, CommentHelper.LineCommentToken, true, true, true)) {
                                                return;
                                            }
                                            
                                        }
                                    }
                                    // braceEnd holds the index of the single statement line, and
                                    // that line is what the NeedsBraces checks inspect.
                                    int braceEnd = nextLine;
                                    // The next code line must be the closing brace. Anything else
                                    // means the block holds more than one statement, and nothing
                                    // is changed.
                                    nextLine = LineHelper.NextCodeLine(arrConvertedLines, (nextLine + 1));
                                    if ((nextLine 
                                                > (0 - 1))) {
                                        if (StringHelper.StartsWithAt(arrConvertedLines[nextLine], 0, '}', true)) {
                                            // Each language has its own check on the statement
                                            // line, and a true result keeps the braces. When none
                                            // of C#, Java or C++ is set, no check runs and removal
                                            // goes ahead.
                                            if (App.IsCSharp) {
                                                bool onSingleLineAndMoreCodeIsOnTheLine;
                                                if (LineHelper.NeedsBracesCSharp(arrConvertedLines[braceEnd], out onSingleLineAndMoreCodeIsOnTheLine)) {
                                                    return;
                                                }
                                            }
                                            else {
                                                if (App.IsJava) {
                                                    if (LineHelper.NeedsBracesJava(arrConvertedLines[braceEnd])) {
                                                        return;
                                                    }
                                                }
                                                else {
                                                    bool doNotRemoveBraces;
                                                    bool lackOfBracesConfirmed;
                                                    if ((App.IsCpp && LineHelper.NeedsBracesCpp(arrConvertedLines[braceEnd], out doNotRemoveBraces, out lackOfBracesConfirmed))) {
                                                        return;
                                                    }
                                                }
                                            }
                                            // For do, the closing line reads like "} while (x);".
                                            // Keeping the leading whitespace plus the text from
                                            // while onward turns "    } while (x);" into "
                                            // while (x);". If no while keyword is found, the
                                            // method returns before either brace is touched.
                                            if (isDo) {
                                                int whilePos = StringHelper.IndexOfKeyword(arrConvertedLines[nextLine], @"while", 0, true);
                                                if ((whilePos 
                                                            == (0 - 1))) {
                                                    return;
                                                }
                                                arrConvertedLines[nextLine] = (StringHelper.LeadingWhitespace(arrConvertedLines[nextLine]) 
                                                            + arrConvertedLines[nextLine].Substring(whilePos));
                                            }
                                            else {
                                                // For every other keyword the closing brace line
                                                // simply becomes "ignore".
                                                arrConvertedLines[nextLine] = "ignore";
                                            }
                                            // The opening brace is dropped last, so any earlier
                                            // return leaves both braces in place.
                                            arrConvertedLines[braceStart] = "ignore";
                                        }
                                        
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Re-indents a brace line and the first line of its block to match the statement that owns
        /// the brace. For a lone "{" at j, the owner is the previous code line. When wrapping is
        /// on, it is instead the line where a wrapped condition begins. With isClosingBrace, as
        /// called from DoClosingBraceLine, line j itself is the owner and strippedLine supplies its
        /// indent. strippedLine is updated through ref, and the next line in the block is changed
        /// in the list.
        /// </summary>
        public static void DoOpeningBraceLine(ref string strippedLine, List<string> arrConvertedLines, int j, bool isClosingBrace) {
            if (((j == 0) 
                        && !isClosingBrace)) {
                return;
            }
            
            // Only a line holding nothing but "{" takes the opening path; "{ x" does not.
            bool lineIsOpeningBrace = (strippedLine.Trim() == "{");
            if ((isClosingBrace || lineIsOpeningBrace)) {
                string openingWhitespace;
                int prevLine;
                if (lineIsOpeningBrace) {
                    // -1 means no code line comes before the brace, so there is nothing to align
                    // with.
                    prevLine = LineHelper.PreviousCodeLine(arrConvertedLines, (j - 1));
                    if ((prevLine 
                                == (0 - 1))) {
                        return;
                    }
                    
                    // A brace directly under another brace has no statement owner and is left
                    // alone.
                    if (StringHelper.StartsWithAt(arrConvertedLines[prevLine], 0, '{', true)) {
                        return;
                    }
                    
                    if ((ConversionOptions.WrapLongLines 
                                || ConversionOptions.WrapLongConditions)) {
                        // When lines may have been wrapped, a previous line ending in ')' can be
                        // the last piece of a split condition. The loop walks upward from it to
                        // find the line that starts the statement, skipping comment lines and
                        // lines that begin with "&&" or "||", which are continuation lines.
                        if (StringHelper.EndsWithAt(arrConvertedLines[prevLine], -1, ')', true)) {
                            for (int a = prevLine; (a > (0 - 1)); a = (a - 1)) {
                                // The upward walk can be long, so a cancel request ends the method
                                // with nothing changed.
                                if (App.CancelRequested) {
                                    return;
                                }
                                
                                string tempLine = arrConvertedLines[a].Trim();
                                if (!StringHelper.StartsWithAt(tempLine, 0, CommentHelper.CommentStart, true, true, true)) {
                                    string comment;
                                    CommentHelper.SplitComment(ref tempLine, out comment);
                                    int charPos = BracketHelper.FindOpeningBracket(tempLine, (tempLine.Length - 1));
                                    if ((charPos 
                                                > (0 - 1))) {
                                        if ((!StringHelper.StartsWithAt(tempLine, 0, "&&", false, true, true) 
                                                    && !StringHelper.StartsWithAt(tempLine, 0, "||", false, true, true))) {
                                            // Outside C# and C++, the first such line with a
                                            // bracket found from its end is taken. In C# and C++
                                            // the line must also have no ')' before that bracket.
                                            // For "if (a &&" with the bracket at 3,
                                            // LastIndexOf(')', 2) is -1, so that line is chosen.
                                            if ((!App.IsCSharp && !App.IsCpp)) {
                                                prevLine = a;
                                                break;
                                            }
                                            else {
                                                if (((charPos == 0) 
                                                            || (tempLine.LastIndexOf(')', (charPos - 1)) 
                                                            == (0 - 1)))) {
                                                    prevLine = a;
                                                    break;
                                                }
                                                
                                            }
                                            
                                        }
                                        
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                    // The owner line's indent becomes the reference for both the brace and the
                    // block's first line.
                    openingWhitespace = StringHelper.LeadingWhitespace(arrConvertedLines[prevLine]);
                }
                else {
                    // In the closing-brace case the brace line is its own owner, so its own
                    // leading whitespace is the reference.
                    prevLine = j;
                    openingWhitespace = StringHelper.LeadingWhitespace(strippedLine);
                }
                
                string whitespace = StringHelper.LeadingWhitespace(strippedLine);
                // The block line is found from the owner, not from the brace. When it returns -1,
                // neither line is changed.
                int nextLine = BlockHelper.NextLineInBlock(arrConvertedLines, prevLine);
                if ((nextLine > (0 - 1))) {
                    string nextLineWhitespace = StringHelper.LeadingWhitespace(arrConvertedLines[nextLine]);
                    // With IndentBraces, the brace sits one indent deeper than its owner. With an
                    // owner at 4 spaces and a 4-space IndentString, a brace at 4 gets the
                    // IndentString prefix and ends at 8, and a brace at 6 is rebuilt as 4+4=8. In
                    // the closing-brace case the lengths always match, so strippedLine is not
                    // indented.
                    if (IndentBraces) {
                        if ((whitespace.Length == openingWhitespace.Length)) {
                            if (!isClosingBrace) {
                                strippedLine = (Indentation.IndentString + strippedLine);
                            }
                        }
                        else {
                            strippedLine = (openingWhitespace + (Indentation.IndentString + strippedLine.TrimStart()));
                        }
                        
                        // The first block line is also pushed one indent past the owner. It is
                        // prefixed when it sits level with the owner, and rebuilt from the owner's
                        // whitespace otherwise.
                        if ((nextLineWhitespace.Length == openingWhitespace.Length)) {
                            arrConvertedLines[nextLine] = (Indentation.IndentString + arrConvertedLines[nextLine]);
                        }
                        else {
                            arrConvertedLines[nextLine] = (openingWhitespace + (Indentation.IndentString + arrConvertedLines[nextLine].TrimStart()));
                        }
                        
                    }
                    else {
                        // Without IndentBraces, the brace and the first block line are both set to
                        // exactly the owner's indentation. Lines that already match are left as
                        // they are.
                        if ((whitespace.Length != openingWhitespace.Length)) {
                            strippedLine = (openingWhitespace + strippedLine.TrimStart());
                        }
                        
                        if ((nextLineWhitespace.Length != openingWhitespace.Length)) {
                            arrConvertedLines[nextLine] = (openingWhitespace + arrConvertedLines[nextLine].TrimStart());
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Handles the "}" line at j, with strippedLine as its working text. First it joins or
        /// splits "} while". Then, if either brace option is on, it pulls a following lone "{" up
        /// onto this line and pulls a following else, catch or finally up after a bare "}". That
        /// last merge writes to the list and moves j back by one, so the caller comes back to the
        /// merged line. blockSizeChanged tells the caller this happened.
        /// </summary>
        public static void DoClosingBraceLine(ref string strippedLine, List<string> arrConvertedLines, ref int j, out bool blockSizeChanged) {
            blockSizeChanged = false;
            // With the option on, a bare "}" followed by a line that starts with while and ends
            // with ';' becomes "} while ...;", and the while line becomes "ignore". The ';' test
            // keeps a do-while tail apart from a while loop header. Nothing is joined when
            // KeepCharLiterals is set.
            if (PlaceWhileOnSameLineAsClosingBrace) {
                if ((!App.KeepCharLiterals 
                            && ((j + 1) 
                            < arrConvertedLines.Count))) {
                    if ((strippedLine.Trim() == "}")) {
                        if (StringHelper.StartsWithAt(arrConvertedLines[(j + 1)], 0, "while", true, false, true)) {
                            if (StringHelper.EndsWithAt(arrConvertedLines[(j + 1)], -1, ';', true)) {
                                // A trailing '\r' is trimmed so the joined line carries no stray
                                // carriage return in the middle.
                                strippedLine = (strippedLine 
                                            + (" " 
                                            + arrConvertedLines[(j + 1)].TrimStart().TrimEnd(new char[] {
                                                        '\r'})));
                                arrConvertedLines[(j + 1)] = "ignore";
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            else {
                // With the option off, "} while" is split inside the same string with "\r\n", and
                // while gets the brace's indentation. For example "  } while (x);" becomes "
                // }\r\n  while (x);".
                strippedLine = StringHelper.ReplaceText(strippedLine, "} while", ("}\r\n" 
                                + (StringHelper.LeadingWhitespace(strippedLine) 
                                + "while")), false, false, true);
            }
            
            // The remaining steps only apply when at least one of these two options is on.
            if ((!OpeningBracesOnStatementLine 
                        && !PlaceElseAndCatchOnSameLineAsClosingBrace)) {
                return;
            }
            
            // Blank lines are tested first, which keeps the TrimStart()[0] reads in range. Lines
            // starting with '#', '[' or a line comment are left alone.
            if ((((strippedLine.Trim().Length == 0) 
                        || ((strippedLine.TrimStart()[0] == '#') 
                        || (StringHelper.StartsWithAt(strippedLine, 0, CommentHelper.LineCommentToken, true, true, true) 
                        || (strippedLine.TrimStart()[0] == '[')))))) {
                return;
            }
            
            // A following line that holds only "{", once its comment is split off, is moved onto
            // the end of strippedLine. DoOpeningBraceLine runs first in closing-brace mode to fix
            // this line's and the block's indentation. The brace line then becomes "ignore", and
            // its comment is lost.
            if ((OpeningBracesOnStatementLine 
                        && ((j + 1) 
                        < arrConvertedLines.Count))) {
                if (StringHelper.StartsWithAt(arrConvertedLines[(j + 1)], 0, '{', true)) {
                    string line = arrConvertedLines[(j + 1)];
                    string discardedComment;
                    CommentHelper.SplitComment(ref line, out discardedComment);
                    if ((line.Trim() == "{")) {
                        DoOpeningBraceLine(ref strippedLine, arrConvertedLines, j, true);
                        strippedLine = (strippedLine + " {");
                        arrConvertedLines[(j + 1)] = "ignore";
                    }
                    
                }
                
            }
            
            // Only a bare "}" takes a following else, catch or finally. The matching opening brace
            // is handled through DoOpeningBraceLine.
            if ((PlaceElseAndCatchOnSameLineAsClosingBrace 
                        && (strippedLine.TrimStart() == "}"))) {
                //
                //             Opening brace is handled in DoOpeningBraceLine
                //             
                if (((j + 1) 
                            < arrConvertedLines.Count)) {
                    if (!StringHelper.StartsWithAt(arrConvertedLines[(j + 1)].Trim(), 0, CommentHelper.CommentStart, true, true, true)) {
                        // The next line must be exactly "else", "catch" or "finally", or start
                        // with "else if", "catch (" or "catch(". A name such as "elsewhere" is not
                        // matched.
                        if (((((arrConvertedLines[(j + 1)].Trim() == "else") 
                                        || (TextHelper.StartsWithText(arrConvertedLines[(j + 1)].Trim(), "else if") 
                                        || (arrConvertedLines[(j + 1)].Trim() == "catch"))) 
                                        || (TextHelper.StartsWithText(arrConvertedLines[(j + 1)].Trim(), "catch (") 
                                        || (TextHelper.StartsWithText(arrConvertedLines[(j + 1)].Trim(), "catch(") 
                                        || (arrConvertedLines[(j + 1)].Trim() == "finally")))))) {
                            string comment;
                            // The comment is split off here and re-added at the very end, so an
                            // appended "{" lands before it and not inside it.
                            string line = arrConvertedLines[(j + 1)].Trim();
                            CommentHelper.SplitComment(ref line, out comment);
                            // The merge is written into the list at j, not into strippedLine. For
                            // example "}", "else", "{" becomes "} else {", "ignore", "ignore".
                            arrConvertedLines[j] = (arrConvertedLines[j].TrimEnd() 
                                        + (" " + line));
                            arrConvertedLines[(j + 1)] = "ignore";
                            // This test only needs line j+2 to start with '{'; it does not require
                            // a lone brace.
                            if ((OpeningBracesOnStatementLine 
                                        && (((j + 2) 
                                        < arrConvertedLines.Count) 
                                        && StringHelper.StartsWithAt(arrConvertedLines[(j + 2)], 0, '{', true)))) {
                                arrConvertedLines[j] = (arrConvertedLines[j] + " {");
                                arrConvertedLines[(j + 2)] = "ignore";
                            }
                            
                            // The saved comment goes back on with the language's line-comment
                            // token.
                            if ((comment.Length > 0)) {
                                arrConvertedLines[j] = (arrConvertedLines[j] + (" " 
                                            + (CommentHelper.LineCommentToken + comment)));
                            }
                            
                            j = (j - 1);
                            //
                            //                     Have to line the stripped line back up with j, so the code can 
                            //                     continue to behave as normal.
                            //                     
                            blockSizeChanged = true;
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Returns str with a space added after the first line-comment token when that space is
        /// missing; otherwise str comes back unchanged. "x = 1; //note" becomes "x = 1; // note".
        /// Lines that start with the doc markers ''' (VB) or /// (C#) get the space after the whole
        /// marker instead of after the first token.
        /// </summary>
        public static string AddSpaceAfterCommentToken(string str) {
            if (UseSpaceAfterCommentToken) {
                int commentPos = TextHelper.IndexOfText(str, CommentHelper.LineCommentToken);
                if ((commentPos > (0 - 1))) {
                    // The doc-marker check only applies when the line starts with the marker. A
                    // marker that already has a space after it leaves str as it is.
                    if ((App.IsVB && StringHelper.StartsWithAt(str, 0, "'''", true, true, true))) {
                        if (!StringHelper.StartsWithAt(str, 0, "''' ", true, true, true)) {
                            return str.Insert((commentPos + "'''".Length), " ");
                        }
                        
                    }
                    else {
                        if ((App.IsCSharp && StringHelper.StartsWithAt(str, 0, "///", true, true, true))) {
                            if (!StringHelper.StartsWithAt(str, 0, "/// ", true, true, true)) {
                                return str.Insert((commentPos + "///".Length), " ");
                            }
                            
                        }
                        else {
                            // The ordinal comparison checks whether the token is already followed
                            // by a space; only a missing space is inserted.
                            if (!str.Substring(commentPos).StartsWith(CommentHelper.LineCommentToken + " ", StringComparison.Ordinal)) {
                                return str.Insert((commentPos 
                                                + CommentHelper.LineCommentToken.Length), " ");
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            
            return str;
        }
        
        /// <summary>
        /// Applies the spacing rules to one line in a fixed order: keyword spacing, then unary
        /// operators, then bracket padding, then binary operators. Blank lines, lines starting with
        /// '#' or '[', and comment lines are returned untouched. The blank test runs first, which
        /// keeps the TrimStart()[0] reads in range.
        /// </summary>
        public static void ApplySpacing(ref string str) {
            if ((((str.Trim().Length == 0) 
                        || ((str.TrimStart()[0] == '#') 
                        || (str.TrimStart()[0] == '[')))
                         || StringHelper.StartsWithAt(str, 0, CommentHelper.LineCommentToken, true, true, true))) {
                return;
            }
            
            // Keyword spacing can only matter when the line holds a '('.
            if ((str.IndexOf('(') > (0 - 1))) {
                // The option picks the direction, so the same keyword list either adds the space
                // ("if(" to "if (") or removes it. C# and Java each add their own keywords.
                if (UseSpacesAfterControlFlowKeywords) {
                    str = StringHelper.ReplaceKeyword(str, @"if(", @"if (", true, true);
                    str = StringHelper.ReplaceKeyword(str, @"for(", @"for (", true, true);
                    str = StringHelper.ReplaceKeyword(str, @"while(", @"while (", true, true);
                    str = StringHelper.ReplaceKeyword(str, @"catch(", @"catch (", true, true);
                    str = StringHelper.ReplaceKeyword(str, @"switch(", @"switch (", true, true);
                    if (App.IsCSharp) {
                        str = StringHelper.ReplaceKeyword(str, @"foreach(", @"foreach (", true, true);
                        str = StringHelper.ReplaceKeyword(str, @"using(", @"using (", true, true);
                        str = StringHelper.ReplaceKeyword(str, @"lock(", @"lock (", true, true);
                    }
                    else if (App.IsJava) {
                        str = StringHelper.ReplaceKeyword(str, @"try(", @"try (", true, true);
                        str = StringHelper.ReplaceKeyword(str, @"synchronized(", @"synchronized (", true, true);
                    }
                    
                }
                else {
                    str = StringHelper.ReplaceKeyword(str, @"if (", @"if(", true, true);
                    str = StringHelper.ReplaceKeyword(str, @"for (", @"for(", true, true);
                    str = StringHelper.ReplaceKeyword(str, @"while (", @"while(", true, true);
                    str = StringHelper.ReplaceKeyword(str, @"catch (", @"catch(", true, true);
                    str = StringHelper.ReplaceKeyword(str, @"switch (", @"switch(", true, true);
                    if (App.IsCSharp) {
                        str = StringHelper.ReplaceKeyword(str, @"foreach (", @"foreach(", true, true);
                        str = StringHelper.ReplaceKeyword(str, @"using (", @"using(", true, true);
                        str = StringHelper.ReplaceKeyword(str, @"lock (", @"lock(", true, true);
                    }
                    else if (App.IsJava) {
                        str = StringHelper.ReplaceKeyword(str, @"try (", @"try(", true, true);
                        str = StringHelper.ReplaceKeyword(str, @"synchronized (", @"synchronized(", true, true);
                    }
                    
                }
                
            }
            
            // Unary operators are passed with isBinary false, which skips the checks meant to tell
            // binary from unary use.
            bool spaceBetweenUnary = UseSpacesAroundUnaryOperators;
            SpaceOperator(ref str, @"!", false, spaceBetweenUnary);
            SpaceOperator(ref str, @"~", false, spaceBetweenUnary);
            SpaceOperator(ref str, @"++", false, spaceBetweenUnary);
            SpaceOperator(ref str, @"--", false, spaceBetweenUnary);
            // Padding runs after unary spacing and before binary spacing. Each bracket kind has
            // its own option.
            PadContents(ref str, '(', PadParenthesisContents);
            PadContents(ref str, '[', PadBracketContents);
            PadContents(ref str, '{', PadBraceInitializers);
            bool spaceBetweenBinary = UseSpacesAroundBinaryOperators;
            // '*' and '&' are only spaced as binary operators for Java and C#.
            if ((App.IsJava || App.IsCSharp)) {
                SpaceOperator(ref str, @"*", true, spaceBetweenBinary);
                SpaceOperator(ref str, @"&", true, spaceBetweenBinary);
            }
            
            // Single-character operators go before their compound forms. The lookahead and
            // lookbehind checks in SpaceOperator make, for example, the "+" pass skip the '+'
            // inside "+=" and "++".
            SpaceOperator(ref str, @"^", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"%", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"+", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"+=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"-", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"-=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"*=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"/", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"/=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"&&", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"&=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"|", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"||", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"|=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @">", true, spaceBetweenBinary);
            SpaceOperator(ref str, @">=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @">>", true, spaceBetweenBinary);
            SpaceOperator(ref str, @">>=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"<", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"<=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"<<", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"<<=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"!=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"%=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"^=", true, spaceBetweenBinary);
            if (App.IsCSharp) {
                SpaceOperator(ref str, @"=>", true, spaceBetweenBinary);
            }
            else {
                if (App.IsJava) {
                    SpaceOperator(ref str, @"->", true, spaceBetweenBinary);
                }
                
            }
            
            // "=" and "==" run last. The "=" pass skips any '=' that has an operator character
            // before it or '=' or '>' after it, so it touches only plain assignment.
            SpaceOperator(ref str, @"=", true, spaceBetweenBinary);
            SpaceOperator(ref str, @"==", true, spaceBetweenBinary);
        }
        
        /// <summary>
        /// For each code occurrence of symbol, finds its closing bracket and adds or removes one
        /// space just inside each end. The method stops for the whole line when the trimmed line is
        /// two characters or fewer, when a bracket has no match, or when the pair is empty, such as
        /// "()". Later brackets on that line are then left alone.
        /// </summary>
        private static void PadContents(ref string str, char symbol, bool spaceAfter) {
            if ((str.Trim().Length <= 2)) {
                return;
            }
            
            int charPos = (0 - 1);
            while (((charPos = StringHelper.IndexOfCode(str, symbol, (charPos + 1))) 
                        > (0 - 1))) {
                if (App.CancelRequested) {
                    return;
                }
                // A symbol at the last character cannot enclose anything, so the scan moves on.
                if ((charPos < (str.Length - 1))) {
                    int closingBracket = BracketHelper.FindClosingBracket(str, charPos);
                    if ((closingBracket == (0 - 1))) {
                        return;
                    }
                    
                    if ((StringHelper.NextNonBlankIndex(str, (charPos + 1)) 
                                == closingBracket)) {
                        return;
                    }
                    
                    // The space before the closing bracket is inserted first, so charPos stays
                    // valid for the second insert. For "f(a)", the closing bracket is at 3 and a
                    // space goes in there, giving "f(a )". Then a space goes in at 2, giving "f( a
                    // )".
                    if (spaceAfter) {
                        // No space is added before the closer when the contents end in ',', and
                        // none after the opener when the contents start with ','.
                        if ((str[(closingBracket - 1)] != ' ')) {
                            if ((str[(closingBracket - 1)] != ',')) {
                                str = str.Insert(closingBracket, " ");
                            }
                            
                        }
                        
                        if (((str[(charPos + 1)] != ' ') 
                                    && (str[(charPos + 1)] != ','))) {
                            str = str.Insert((charPos + 1), " ");
                        }
                        
                    }
                    else {
                        // Only one space is removed at each end, so "(  a  )" comes out as "( a
                        // )".
                        if ((str[(closingBracket - 1)] == ' ')) {
                            str = str.Remove((closingBracket - 1), 1);
                        }
                        
                        if ((str[(charPos + 1)] == ' ')) {
                            str = str.Remove((charPos + 1), 1);
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Adds or removes the spaces around every code occurrence of operatorText in str. isBinary
        /// turns on the checks that tell a binary use from a unary one.
        /// </summary>
        private static void SpaceOperator(ref string str, string operatorText, bool isBinary, bool addSpaces) {
            // The search starts at -1 so the first IndexOfCode call begins at index 0. The loop
            // runs only while the match is above 0, so a match at index 0 ends the scan, and
            // str[pos - 1] is always in range below. A cancel request also stops the loop.
            int pos = (0 - 1);
            while ((((pos < (str.Length - 1)) 
                        && ((pos = StringHelper.IndexOfCode(str, operatorText, (pos + 1), false, true)) 
                        > 0)) 
                        && !App.CancelRequested)) {
                int operatorLength = operatorText.Length;
                // An operator ending the line stops the scan, which keeps str[pos +
                // operatorLength] in range below.
                if (((pos + operatorLength) 
                            == str.Length)) {
                    return ;
                }
                
                // With KeepCharLiterals, an operator wrapped in single quotes, such as '+', is
                // left as it is.
                if ((!App.KeepCharLiterals 
                            || ((str[(pos - 1)] != '\'') 
                            || (str[(pos + operatorLength)] != '\'')))) {
                    // An operator character just before the match means the match may be the tail
                    // of a longer operator. "=" is then always skipped; for example, in "a+=b" the
                    // "=" at 2 follows '+'. The cases for doubled characters, "->" and "=>" are
                    // skipped too. A continue inside these switches goes on to the next match of
                    // the while loop.
                    if (LineHelper.IsOperatorChar(str[(pos - 1)])) {
                        switch (operatorText) {
                            case @"=":
                                {
                                    continue;
                                }
                            
                            case @"+":
                                {
                                    if ((str[(pos - 1)] == '+')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @"-":
                                {
                                    if ((str[(pos - 1)] == '-')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @"&":
                                {
                                    if ((str[(pos - 1)] == '&')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @"|":
                                {
                                    if ((str[(pos - 1)] == '|')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @"<":
                                {
                                    if ((str[(pos - 1)] == '<')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @">":
                                {
                                    if (((str[(pos - 1)] == '>') 
                                                || ((str[(pos - 1)] == '=') 
                                                || (str[(pos - 1)] == '-')))) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            }
                        
                    }
                    
                    // An operator character just after the match can mean a longer operator. The
                    // match is skipped when it is followed by '=' (as in "+=") or by '>' (as in
                    // "=>" and "->"). It is also skipped for "<=>" when the spaceship operator is
                    // supported, for ">>>" in Java, and for '&' or '*' before '>' when
                    // App.AllowsPointerTemplateArguments is set.
                    if (LineHelper.IsOperatorChar(str[(pos + operatorLength)])) {
                        if (((str[(pos + operatorLength)] == '=') 
                                    || (((operatorText == @"=") 
                                    && (str[(pos + operatorLength)] == '>')) 
                                    || ((App.SupportsSpaceshipOperator 
                                    && ((operatorText == @"<=") 
                                    && (str[(pos + operatorLength)] == '>'))) 
                                    || ((App.IsJava 
                                    && ((operatorText == @">>") 
                                    && (str[(pos + operatorLength)] == '>'))) 
                                    || (((operatorText == @"-") 
                                    && (str[(pos + operatorLength)] == '>')) 
                                    || (App.AllowsPointerTemplateArguments 
                                    && (((operatorText == @"&") 
                                    || (operatorText == @"*")) 
                                    && (str[(pos + operatorLength)] == '>'))))))))) {
                            continue;
                        }
                        
                        // A doubled character after the match, as in "++" or "<<", belongs to a
                        // different operator and is skipped.
                        switch (operatorText) {
                            case @"+":
                                {
                                    if ((str[(pos + operatorLength)] == '+')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @"-":
                                {
                                    if ((str[(pos + operatorLength)] == '-')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @"&":
                                {
                                    if ((str[(pos + operatorLength)] == '&')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @"|":
                                {
                                    if ((str[(pos + operatorLength)] == '|')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @"<":
                                {
                                    if ((str[(pos + operatorLength)] == '<')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            
                            case @">":
                                {
                                    if ((str[(pos + operatorLength)] == '>')) {
                                        continue;
                                    }
                                    
                                    break;
                                }
                            }
                        
                    }
                    
                    // These checks treat an operator as non-binary, and leave it alone, in several
                    // cases. It may be followed by a closing bracket or comma. It may be preceded
                    // by an opening bracket, ',', '.', '?', ':' or another operator character. It
                    // may also be a sign in an exponent: in "1e-5" the '-' at 2 has 'e' before it
                    // and the digit 5 right after it.
                    if (isBinary) {
                        char followingChar = StringHelper.NextNonBlankChar(str, (pos + operatorLength));
                        switch (followingChar) {
                            case ')':
                                {
                                    continue;
                                }
                            
                            case ']':
                                {
                                    continue;
                                }
                            
                            case '}':
                                {
                                    continue;
                                }
                            }
                        
                        if ((followingChar == ',')) {
                            continue;
                        }
                        
                        char previousChar = StringHelper.PreviousNonBlankChar(str, (pos - 1));
                        switch (previousChar) {
                            case '(':
                                {
                                    continue;
                                }
                            
                            case '[':
                                {
                                    continue;
                                }
                            
                            case '{':
                                {
                                    continue;
                                }
                            }
                        
                        switch (previousChar) {
                            case ',':
                                {
                                    continue;
                                }
                            
                            case '.':
                                {
                                    continue;
                                }
                            
                            case '?':
                                {
                                    continue;
                                }
                            }
                        
                        // The exponent test reads str[pos + 1], the character directly after the
                        // sign, not the next non-blank one.
                        if (((previousChar == ':') 
                                    || (LineHelper.IsOperatorChar(previousChar) 
                                    || (((operatorText == @"-") 
                                    || (operatorText == @"+")) 
                                    && (((previousChar == 'e') 
                                    || (previousChar == 'E')) 
                                    && char.IsDigit(str[(pos + 1)])))))) {
                            continue;
                        }
                        
                        // A minus sign right after an integer cast, such as "(int)-1", is a unary
                        // sign and keeps its tight spacing.
                        string prevChars = str.Substring(0, pos).Trim();
                        if (((operatorText == @"-") 
                                    && ((previousChar == ')') 
                                    && (TextHelper.EndsWithText(prevChars, "(byte)") 
                                    || (TextHelper.EndsWithText(prevChars, "(sbyte)") 
                                    || (TextHelper.EndsWithText(prevChars, "(int)") 
                                    || (TextHelper.EndsWithText(prevChars, "(uint)") 
                                    || (TextHelper.EndsWithText(prevChars, "(short)") 
                                    || (TextHelper.EndsWithText(prevChars, "(ushort)") 
                                    || (TextHelper.EndsWithText(prevChars, "(long)") 
                                    || TextHelper.EndsWithText(prevChars, "(ulong)"))))))))))) {
                            continue;
                        }
                        
                        // An operator with nothing before it, or directly after return as in
                        // "return -x", is unary.
                        if (((prevChars.Length == 0) 
                                    || (WordHelper.GetWord(prevChars, -1) == "return"))) {
                            continue;
                        }
                        
                    }
                    
                    // A "<" or "<<" that has a matching closing angle bracket is treated as a
                    // generic argument list and not spaced. The same applies after "std::function"
                    // in C++ code.
                    if (((operatorText == @"<") 
                                || (operatorText == @"<<"))) {
                        if (((BracketHelper.FindClosingAngleBracket(str, pos) > (0 - 1)) 
                                    || ((App.IsCpp 
                                    && StringHelper.EndsWithAt(str, (pos - 1), "std::function", true, true, true)) 
                                    || (App.IsCppSource 
                                    && StringHelper.EndsWithAt(str, (pos - 1), "std::function", true, true, true))))) {
                            continue;
                        }
                        
                    }
                    else {
                        // A ">" or ">>" with a matching opening bracket is treated as the end of a
                        // generic argument list.
                        if ((((operatorText == @">") 
                                    || (operatorText == @">>")) 
                                    && (BracketHelper.FindOpeningBracket(str, pos) > (0 - 1)))) {
                            continue;
                        }
                        
                    }
                    
                    // The space after the operator goes in first, so pos still points at the
                    // operator. Then the space before goes in and pos moves up by one. For example
                    // "a+b" with pos 1 becomes "a+ b", then "a + b" with pos 2.
                    if (addSpaces) {
                        if ((str[(pos + operatorLength)] != ' ')) {
                            str = str.Insert((pos + operatorLength), " ");
                        }
                        
                        if ((str[(pos - 1)] != ' ')) {
                            str = str.Insert(pos, " ");
                            pos = (pos + 1);
                        }
                        
                    }
                    else {
                        // A space after "++" or "--" is kept when the next non-blank character is
                        // an operator, as in "i++ + j". Removing it would glue the operators
                        // together.
                        if ((str[(pos + operatorLength)] == ' ')) {
                            if ((((operatorText == @"++") 
                                        || (operatorText == @"--")) 
                                        && LineHelper.IsOperatorChar(StringHelper.NextNonBlankChar(str, (pos + operatorLength))))) {
                                continue;
                            }
                            
                            str = str.Remove((pos + operatorLength), 1);
                        }
                        
                        // The space before the operator is removed only when the character before
                        // that space is not ',', ';' or an operator character. It is also kept
                        // after "virtual" for C++ '~', after return, after query select/where, and
                        // after "operator". When the space is removed, pos steps back so it still
                        // points at the operator.
                        if ((str[(pos - 1)] == ' ')) {
                            if ((((pos - 2) 
                                        <= (0 - 1)) 
                                        || ((str[(pos - 2)] != ',') 
                                        && ((str[(pos - 2)] != ';') 
                                        && !LineHelper.IsOperatorChar(str[(pos - 2)]))))) {
                                string prevChars = str.Substring(0, pos).Trim();
                                if ((prevChars.Length > 0)) {
                                    if ((App.IsCpp && ((operatorText == @"~") 
                                                && (prevChars == "virtual")))) {
                                        continue;
                                    }
                                    
                                    if ((WordHelper.GetWord(prevChars, -1) != "return")) {
                                        if (!App.SupportsQueryKeywords 
                                                || !TextHelper.EndsWithText(prevChars, "select")) {
                                            if (!App.SupportsQueryKeywords 
                                                    || !TextHelper.EndsWithText(prevChars, "where")) {
                                                if (!TextHelper.EndsWithText(prevChars, "operator")) {
                                                    str = str.Remove((pos - 1), 1);
                                                    pos = (pos - 1);
                                                }
                                                
                                            }
                                            
                                        }
                                        
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                    // Need to skip past length of operatorText, otherwise in cases of 
                    // x++ the second + will be changed as well.
                    pos = (pos + (operatorLength - 1));
                }
                
            }
        }
    }
}
