/*
 * Merges C++ out-of-class method definitions into their in-class declarations, working in place on
 * a shared list of source lines. ParseMethodHeader strips keywords that have no target equivalent,
 * then hands declarations to MergeMethodDefinition. MergeMethodDefinition scans forward for a
 * definition with matching name and parameter types and moves its body lines directly under the
 * declaration. It sends the definition's leading comments to the output builder, moves its
 * preceding #if/#elif lines into movedDirectives, and rewrites the declaration from the definition
 * header. Many consumed lines are overwritten with the placeholder "ignore" rather than removed,
 * so indices above them stay valid. FlushPendingLines and _g562 are independent helpers that
 * buffer conditional lines and strip const-like keywords.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;

internal static partial class CodeConversions
{
	// Looks for the definition of the declared method further down in the lines.
	// If found, moves the definition's body directly below the declaration and merges the definition header into the declaration.
	public static bool MergeMethodDefinition(ref string declaration, List<string> lines, int declarationIndex, string className, StringBuilder output, string contextName, string methodName, bool isFriend, bool looseMatch, bool asProperty, List<string> movedDirectives, out bool conditionalAdjusted, Stack<string> originalFiles)
	{
	    conditionalAdjusted = false;
	    string qualifiedName;
	    string namespacedName;
	    if (!isFriend)
	    {
	        // Example: FullClassName "A.B" with className "Foo" gives namespacePath "A::B",
	        // qualifiedName "Foo::A::B::bar" and namespacedName "A::B::bar"; with an empty
	        // FullClassName they are "Foo::bar" and "bar".
	        string namespacePath = ClassAndNamespace.Current.FullClassName.Replace(".", "::");
	        string classPath = (className.Length > 0 ? className + "::" : "") + namespacePath;
	        qualifiedName = classPath.Length > 0 ? classPath + "::" + methodName : methodName;
	        namespacedName = namespacePath.Length > 0 ? namespacePath + "::" + methodName : methodName;
	    }
	    else
	    {
	        // Friend functions are defined without a class prefix, so only the bare name is
	        // searched for.
	        qualifiedName = methodName;
	        namespacedName = methodName;
	    }

	    string[] declParameters;
		string[] declPrefixes;
		string[] declSuffixes;
		// The declaration's per-parameter prefixes and suffixes are kept so they can be copied
		// onto a definition that lacks them.
		CodeAnalysis.SplitParameters(declaration, out declParameters, out declPrefixes, out declSuffixes);
		int paramNum = declParameters.Length;
	    int insertIndex = 0;

	    // Indentation of the declaration; every moved line is reindented from the definition's
	    // indent to this one.
	    string origMethod = StringUtils.GetIndent(declaration);
	    // Stays equal to className until a namespace line is seen; the namespace-only name is
	    // tried as a match only while it is unchanged.
	    string fileFirstNonSpace = className;
	    Stack<string> files = null;
	    // option to copy comment about original file of where each member came from
	    if (Options.Preprocessing.IncludeOriginalFileNotes && originalFiles != null)
	    {
	        files = new Stack<string>();
	        if (originalFiles.Count > 0)
	        {
	            // ToArray lists the stack from top to bottom, so pushing it in reverse rebuilds
	            // the same order in a separate stack; the pushes and pops below leave the caller's
	            // stack untouched.
	            string[] fileArray = originalFiles.ToArray();
	            for (int fileIndex = fileArray.Length - 1; fileIndex >= 0; fileIndex--)
	                files.Push(fileArray[fileIndex]);
	        }
	    }

	    // where #if or #elif statements begin if they exist
	    int condStart = -1;

	    // Lets a pending #if or #elif survive one code line beyond the line right after it; the
	    // next non-empty code line after that clears it.
	    bool warningMessagesStyle = false;

	    // store condition following #if
	    string ifCondition = "";

	    for (int lineIndex = declarationIndex + 1; lineIndex < lines.Count; lineIndex++)
	    {
	        string line = lines[lineIndex].TrimEnd();

	        // keep track of what file we're copying from
	        if (StringUtils.RegionMatches(line, 0, LineComments.CommentPrefix, true, true, true))
	        {
	            // do this only if we're doing the comment option
	            if (Options.Preprocessing.IncludeOriginalFileNotes && files != null)
	            {
	                // Marker comments bracket text copied from another file: the name after the
	                // first colon is pushed at a start marker and popped at an end marker, so Peek
	                // gives the innermost file.
	                if (line.Contains("Dorbevo Original File Option Start"))
	                {
	                    int colonIndex = line.IndexOf(':');
	                    if (colonIndex > -1)
	                    {
	                        string fileName = line.Substring(colonIndex + 1);
	                        files.Push(fileName);
	                    }
	                }
	                else if (line.Contains("Dorbevo Original File Option End") && files.Count > 0)
	                {
	                    files.Pop();
	                }
	            }
	        }
	        else
	        {
	            if (StringUtils.RegionMatches(line, 0, '#', true))
	            {
	                // keep track of where the #if starts
	                if (StringUtils.RegionMatches(line, 0, "#if", true, true, true))
	                {
	                    // Remembered so a definition found shortly after can take these directive
	                    // lines with it; the condition text is kept for turning a later #else into
	                    // #if.
	                    condStart = lineIndex;
	                    ifCondition = line.TrimStart().Substring("#if".Length).Trim();
	                    continue;
	                }
	                else if (StringUtils.RegionMatches(line, 0, "#elif", true, true, true))
	                {
	                    condStart = lineIndex;
	                    ifCondition = line.TrimStart().Substring("#elif".Length).Trim();
	                    continue;
	                }
	            }
	            else if (condStart > -1 && lineIndex > condStart + 1 && line.Length > 0)
	            {
	                if (warningMessagesStyle)
	                {
	                    condStart = -1;
	                    warningMessagesStyle = false;
	                }
	                else
	                    warningMessagesStyle = true;
	            }

	            // Comment text is split off before matching, so a name that appears only inside a
	            // comment is never taken as the definition.
	            string lineComment;
	            LineComments.SplitOffComment(ref line, out lineComment);
	            if (line.Length == 0)
	                continue;
	            TypeReplacer._g3468(ref line, true);

	            if (StringUtils.RegionMatches(line, 0, "namespace ", true, true, true) && BlockSearch.IsMethodDefinition(line, lines, lineIndex))
	                fileFirstNonSpace = CodeAnalysis.GetNamespaceName(line);

	            string matchedName = "";
	            bool matched = false;
	            // The fully qualified name is tried first; loose matching, used for operators,
	            // compares both sides after StringUtils.Clean.
	            if (StringUtils.Find(line, qualifiedName, 0, false, true) > -1 || (looseMatch && StringUtils.Find(StringUtils.Clean(line), StringUtils.Clean(qualifiedName), 0, true, true) > -1))
	            {
	                matchedName = qualifiedName;
	                matched = true;
	            }
	            else if (fileFirstNonSpace == className)
	            {
	                if (StringUtils.Find(line, namespacedName, 0, false, true) > -1 || (looseMatch && StringUtils.Find(StringUtils.Clean(line), StringUtils.Clean(namespacedName), 0, true, true) > -1))
	                {
	                    matchedName = namespacedName;
	                    matched = true;
	                }
	            }

	            if (matched && BlockSearch.IsMethodDefinition(line, lines, lineIndex) && CodeAnalysis._g648(line, contextName, true))
	            {
	                string[] defParameters;
					string[] defPrefixes;
					string[] defSuffixes;
					CodeAnalysis.SplitParameters(line, out defParameters, out defPrefixes, out defSuffixes);
	                // An overload with different parameter types is skipped and the scan keeps
	                // looking further down.
	                if (CodeAnalysis.ParameterTypesMatch(declParameters, defParameters) == false)
	                    continue;
	                // we found the implementation of the same method signature

	                string parametersString = "";
	                int openParenIndex = StringUtils.Find(line, "(", 0, false, true);
	                int closeParenIndex = -1;
	                if (openParenIndex > -1)
	                {
	                    closeParenIndex = Brackets.FindClosingBracket(line, openParenIndex);
	                    parametersString = Brackets.GetBracketContents(line, openParenIndex, closeParenIndex);
	                }

	                // Rebuilds the definition's parameter list one top-level comma part at a time,
	                // adding the declaration's prefix or suffix wherever the definition has none
	                // at that position.
	                if (paramNum > 0 && parametersString.Trim().Length > 0)
	                {
	                    string newParameters = "";
	                    string[] parameterParts = StringUtils.SplitAtTopLevel(parametersString, ',', false);
	                    for (int paramIndex = 0; paramIndex < parameterParts.Length; paramIndex++)
	                    {
	                        if (paramIndex > 0)
	                            newParameters += ", ";
	                        newParameters += parameterParts[paramIndex].Trim();
	                        if (declPrefixes[paramIndex].Length > 0 && defPrefixes[paramIndex].Length == 0)
	                            newParameters += " " + declPrefixes[paramIndex];
	                        if (declSuffixes[paramIndex].Length > 0 && defSuffixes[paramIndex].Length == 0)
	                            newParameters += declSuffixes[paramIndex];
	                    }
	                    line = StringUtils.ReplaceAt(line, openParenIndex, 1 + closeParenIndex - openParenIndex, "(" + newParameters + ")");
	                }

	                // Captured before the header is removed, since the body and comment lines are
	                // reindented relative to it.
	                string definitionIndent = StringUtils.GetIndent(line);
	                // After this removal lineIndex points at the first line that followed the
	                // header, which is where the body move starts.
	                lines.RemoveAt(lineIndex);
	                insertIndex = declarationIndex;

	                bool hasComments = false;
	                Stack<string> commentLines = new Stack<string>();
	                // Walks upward from the header, consuming blank lines, comments and template
	                // declarations; they are pushed onto a stack, so popping gives them back in
	                // their original top-to-bottom order.
	                for (int previousIndex = lineIndex - 1; previousIndex > -1; previousIndex--)
	                {
	                    if (CodeAnalysis.IsTemplateDeclaration(lines[previousIndex]))
	                        lines[previousIndex] = "ignore";
	                    else
	                    // empty line
	                    if (lines[previousIndex].Trim().Length == 0)
	                    {
	                        commentLines.Push(lines[previousIndex]);
	                        hasComments = true;
	                        lines[previousIndex] = "ignore";
	                    }
	                    else
	                    // comment line
	                    if (StringUtils.RegionMatches(lines[previousIndex], 0, LineComments.CommentStartString, true, true, true))
	                    {
	                        string commentLine = lines[previousIndex];
	                        // Original-file marker comments are neither copied nor blanked, so the
	                        // file tracking above still sees them.
	                        if (!StringUtils.RegionMatches(commentLine, 0, LineComments.CommentStartString + "Dorbevo Original File Option Start", true, true, true) && !StringUtils.RegionMatches(commentLine, 0, LineComments.CommentStartString + "Dorbevo Original File Option End", true, true, true))
	                        {
	                            // Conversion note lines are blanked but not copied.
	                            if (!NoteCollector.IsConversionNoteLine(commentLine))
	                            {
	                                // preserve correct indentation for comment
	                                commentLine = StringUtils.ReplaceLeadingWhitespace(commentLine, definitionIndent, origMethod);
	                                commentLines.Push(commentLine);
	                                hasComments = true;
	                            }

	                            lines[previousIndex] = "ignore";
	                        }
	                    }
	                    else
	                    {
	                        // The first line that is not a blank, comment or template declaration
	                        // ends the walk; the collected lines are written to output only at
	                        // that point.
	                        if (!hasComments)
	                            break;

	                        bool atStart = true;
	                        bool pendingEmptyLine = false;
	                        while (commentLines.Count > 0)
	                        {
	                            if (App.WantsToStop)
	                                return false;
	                            string commentText = commentLines.Pop();
	                            // Blank lines at the top of the collected block are folded into at
	                            // most one empty line, written just before the first comment.
	                            if (atStart)
	                            {
	                                if (commentText.Trim().Length == 0)
	                                {
	                                    pendingEmptyLine = true;
	                                    continue;
	                                }
	                                atStart = false;
	                            }
	                            // print the empty line that occurred before the current comment line
	                            if (pendingEmptyLine)
	                            {
	                                if (output != null)
	                                    output.Append("\r\n");
	                                pendingEmptyLine = false;
	                            }
	                            // print out each comment line
	                            if (output != null)
	                                output.Append("\r\n" + commentText);
	                        }
	                        break;
	                    }
	                }

	                // move the preceding conditional directive lines out
	                bool isConditional;
	                if (condStart > -1)
	                {
	                    isConditional = true;
	                    if (movedDirectives != null)
	                    {
	                        // Every line from the #if or #elif down to the definition header goes
	                        // to movedDirectives and is blanked, but only when the caller passed a
	                        // list.
	                        for (int directiveIndex = condStart; directiveIndex < lineIndex; directiveIndex++)
	                        {
	                            movedDirectives.Add(lines[directiveIndex]);
	                            lines[directiveIndex] = "ignore";
	                        }
	                    }
	                    condStart = -1;
	                }
	                else
	                    isConditional = false;

	                BlockTracker blockTracker = new BlockTracker();
	                // Each body line is removed and reinserted above at insertIndex, which sits
	                // above bodyIndex, so the next body line lands back at bodyIndex + 1 and the
	                // increment reaches it.
	                int bodyIndex = lineIndex - 1;
	                bool reachedEnd = false;
	                string bodyLine;
	                bool blockClosed;
	                do
	                {
	                    if (App.WantsToStop)
	                        return false;
	                    ++bodyIndex;
	                    if (bodyIndex > lines.Count - 1)
	                    {
	                        reachedEnd = true;
	                        break;
	                    }
	                    bodyLine = lines[bodyIndex].TrimEnd();
	                    string bodyComment;
	                    LineComments.SplitOffComment(ref bodyLine, out bodyComment);
	                    // Preserve the same indentation
	                    bodyLine = StringUtils.ReplaceLeadingWhitespace(bodyLine, definitionIndent, origMethod);
	                    // Qualified names inside the body, such as recursive calls, are reduced to
	                    // the plain method name.
	                    bodyLine = StringUtils.Replace(bodyLine, matchedName, methodName, false, false, true);
	                    lines.RemoveAt(bodyIndex);
	                    ++insertIndex;
	                    if (bodyComment.Length > 0)
	                        lines.Insert(insertIndex, bodyLine + " " + LineComments.CommentStartString + bodyComment);
	                    else
	                        lines.Insert(insertIndex, bodyLine);
	                } while (!blockTracker.ProcessLine(bodyLine.Trim(), out blockClosed) || !blockClosed);
	                // A blank line separates the moved body from following code, unless the next
	                // line is already blank or closes the enclosing block.
	                if (!reachedEnd && insertIndex + 1 < lines.Count && lines[insertIndex + 1].Trim().Length > 0 && lines[insertIndex + 1].Trim() != "}" && lines[insertIndex + 1].Trim() != "};")
	                    lines.Insert(insertIndex + 1, "");

	                // if the member was #if...#else...#endif or macro conditional
	                if (isConditional && bodyIndex < lines.Count)
	                {
	                    // With the body gone, the directive that closed the definition's
	                    // conditional block is resolved from here. #endif is dropped because its
	                    // #if moved away. #elif becomes #if. #else becomes "#if !(condition)", so
	                    // any remaining branch still compiles under the opposite test.
	                    int directiveLine = LineHelper.NextCodeLine(lines, bodyIndex);
	                    if (directiveLine > -1)
	                    {
	                        string directive = lines[directiveLine].Trim();
	                        if (StringUtils.StartsWithString(directive, "#endif"))
	                        {
	                            conditionalAdjusted = true;
	                            lines[directiveLine] = "ignore";
	                        }
	                        else if (StringUtils.StartsWithString(directive, "#elif"))
	                        {
	                            conditionalAdjusted = true;
	                            directive = directive.Replace("#elif", "#if");
	                            lines[directiveLine] = StringUtils.GetIndent(lines[directiveLine]) + directive;
	                        }
	                        else if (StringUtils.StartsWithString(directive, "#else"))
	                        {
	                            conditionalAdjusted = true;
	                            // Example: with ifCondition "X", a following "#else" becomes "#if
	                            // !(X)".
	                            lines[directiveLine] = StringUtils.GetIndent(lines[directiveLine]) + "#if !(" + ifCondition + ")";
	                        }
	                    }
	                    // Cleared so a later #else cannot reuse this condition.
	                    ifCondition = "";
	                }

	                line = StringUtils.Replace(line, matchedName, methodName, false, false, true);

	                // static and virtual are taken from the declaration and placed in front, while
	                // sealed and override are appended after the header, each only when the
	                // declaration has the keyword and the definition does not.
	                bool addFirstQualifier = StringUtils.IndexOfWholeWord(declaration, Keywords.Static, 0, true) > -1 && StringUtils.IndexOfWholeWord(line, Keywords.Static, 0, true) == -1;
	                bool addSecondQualifier = StringUtils.IndexOfWholeWord(declaration, Keywords.Virtual, 0, true) > -1 && StringUtils.IndexOfWholeWord(line, Keywords.Virtual, 0, true) == -1;
	                bool addThirdQualifier = StringUtils.IndexOfWholeWord(declaration, Keywords.Sealed, 0, true) > -1 && StringUtils.IndexOfWholeWord(line, Keywords.Sealed, 0, true) == -1;
	                bool addFourthQualifier = StringUtils.IndexOfWholeWord(declaration, Keywords.Override, 0, true) > -1 && StringUtils.IndexOfWholeWord(line, Keywords.Override, 0, true) == -1;
	                if (asProperty)
	                    declaration = StringUtils.GetIndent(declaration) + (addFirstQualifier ? Keywords.Static + " " : "") + (addSecondQualifier ? Keywords.Virtual + " " : "") + "__property " + line.Trim() + LineComments.CommentStartString + lineComment;
	                else
	                {
	                    // keep the trailing part of the declaration after ") ="
	                    int assignIndex = StringUtils.IndexOfString(declaration, ") =");
	                    // Example: for the declaration "virtual void f() = 0;" the text from the
	                    // ")" on is " = 0;", trimmed to " = 0" and appended after the definition
	                    // header.
	                    string trailing;
	                    if (assignIndex > -1)
	                        trailing = declaration.Substring(assignIndex + 1).TrimEnd(new char[] { ';', ' ' });
	                    else
	                        trailing = "";
	                    declaration = StringUtils.GetIndent(declaration) + (addFirstQualifier ? Keywords.Static + " " : "") + (addSecondQualifier ? Keywords.Virtual + " " : "") + line.Trim() + trailing;
	                    // The innermost original file at the point of the definition is noted on
	                    // the merged declaration.
	                    if (Options.Preprocessing.IncludeOriginalFileNotes && files != null && files.Count > 0)
	                        declaration += " " + LineComments.CommentPrefix + "Method definition originates from: " + files.Peek();
	                }
	                if (addThirdQualifier)
	                    declaration += " " + Keywords.Sealed;
	                if (addFourthQualifier)
	                    declaration += " " + Keywords.Override;
	                return true;
	            }
	        }
	    }

	    // No matching definition was found before the end of the lines; the declaration and the
	    // lines are unchanged.
	    return false;
	}

	// Appends the collected lines to the output, indenting lines that are not comments when requested,
	// and keeps count of the conditional blocks left open. Clears the collected lines.
	public static void FlushPendingLines(List<string> pendingLines, StringBuilder output, bool indent, ref int openIfCount)
	{
	    string ifDirective;
		string endifDirective;
		// Each target language has its own directive text; for any other target the method returns
		// at once without writing or clearing the pending lines.
		if (App.ConvertToCSharp)
	    {
	        ifDirective = "#if";
	        endifDirective = "#endif";
	    }
	    else if (App.ConvertToJava)
	    {
	        ifDirective = "//#if";
	        endifDirective = "//#endif";
	    }
	    else if (App.ConvertToPython)
	    {
	        ifDirective = "//#if";
	        endifDirective = "//#endif";
	    }
	    else
	        return;

	    foreach (string pendingLine in pendingLines)
	    {
	        if (pendingLine.Length > 0)
	        {
	            // An #endif is indented only while a counted #if is still open, and it closes one
	            // of them; otherwise it is written as it stands.
	            if (StringUtils.RegionMatches(pendingLine, 0, endifDirective, true, true, true))
	            {
	                if (indent && openIfCount > 0)
	                {
	                    openIfCount--; // keep track the extra #if is getting closed here
	                    // keep indentation for a comment line, otherwise give it indentation
	                    if (NoteCollector.IsConversionNoteLine(pendingLine.TrimStart()))
	                    {
	                        // Every line after the first in output is preceded by a line break, so
	                        // the builder never ends with a trailing one.
	                        if (output.Length == 0)
	                            output.Append(pendingLine);
	                        else
	                            output.Append("\r\n" + pendingLine);
	                    }
	                    else if (output.Length == 0)
	                        output.Append(Indentation.Indent + pendingLine);
	                    else
	                        output.Append("\r\n" + Indentation.Indent + pendingLine);
	                }
	                else if (output.Length == 0)
	                    output.Append(pendingLine);
	                else
	                    output.Append("\r\n" + pendingLine);
	            }
	            else
	            {
	                // Only indented flushing counts #if lines, so openIfCount tracks just the
	                // blocks this method indented.
	                if (indent)
	                {
	                    // A matching #if opens one block, which a later #endif, in this call or
	                    // another, closes.
	                    if (StringUtils.RegionMatches(pendingLine, 0, ifDirective, true, true, true))
	                        openIfCount++; // keep track the extra #if is needed
	                    // preserve indentation for a comment line, otherwise give it indentation
	                    if (NoteCollector.IsConversionNoteLine(pendingLine.TrimStart()))
	                    {
	                        if (output.Length == 0)
	                            output.Append(pendingLine);
	                        else
	                            output.Append("\r\n" + pendingLine);
	                    }
	                    else if (output.Length == 0)
	                        output.Append(Indentation.Indent + pendingLine);
	                    else
	                        output.Append("\r\n" + Indentation.Indent + pendingLine);
	                }
	                else if (output.Length == 0)
	                    output.Append(pendingLine);
	                else
	                    output.Append("\r\n" + pendingLine);
	            }
	        }
	        else
	        // keep empty lines in output
	        if (output.Length > 0)
	            output.Append("\r\n");
	    }
	    // The list is cleared for reuse; the early return above skips this.
	    pendingLines.Clear();
	}

	// Removes up to two occurrences each of a qualifier keyword and of "constexpr" found before the given position,
	// and moves the position back by the number of characters removed.
	public static void _g562(ref string line, ref int limit)
	{
	    // get the leading whitespace
	    string indent = StringUtils.GetIndent(line);
	    // Trimmed length is measured so the limit shift below counts only removed keywords and
	    // spacing, not changes in indentation.
	    int originalLength = line.Trim().Length;

	    for (int pass = 1; pass <= 2; pass++)
	    {
	        int idx = StringUtils.IndexOfWholeWord(line, Keywords.Const, 0, true);
	        // The search always starts at column zero, so the first match at or beyond the limit
	        // ends that keyword's passes even if a later match exists.
	        if (idx <= -1 || idx >= limit)
	            break;
	        int keywordLength = Keywords.Const.Length;
	        line = line.Remove(idx, keywordLength);
	        StringUtils._g3057(ref line);
	        // Removal can leave the line starting with different whitespace, so the saved
	        // indentation is put back each pass.
	        line = indent + line.TrimStart(); // preserve indentation
	    }

	    for (int pass = 1; pass <= 2; pass++)
	    {
	        int idx = StringUtils.IndexOfWholeWord(line, "constexpr", 0, true);
	        if (idx <= -1 || idx >= limit)
	            break;
	        int keywordLength = "constexpr".Length;
	        line = line.Remove(idx, keywordLength);
	        StringUtils._g3057(ref line);
	        line = indent + line.TrimStart(); // preserve indentation
	    }

	    // Example: if the trimmed length falls from 25 to 15, the limit moves back by 10 and still
	    // points at the same text.
	    if (originalLength > line.Trim().Length)
	        limit -= originalLength - line.Trim().Length;
	}

	// Removes the export, friend and volatile keywords and a trailing return type from a method header,
	// and for a method declaration tries to merge the later definition into it.
	public static void ParseMethodHeader(ref string line, ref DeclarationKind lineType, bool warn, List<string> lines, ref int lineIndex, StringBuilder output, ref int position, bool inInterface, string contextName, string templateHeader, string prefix, string className, out bool merged, out bool noMethodName, out string methodName, out bool notMerged, out bool isDeclaration, List<string> movedDirectives, out bool conditionalAdjusted, Stack<string> originalFiles)
	{
	    merged = false;
	    noMethodName = false;
	    methodName = "";
	    notMerged = false;
	    isDeclaration = false;
	    conditionalAdjusted = false;

	    // Only a leading "export " triggers this, and then every whole-word occurrence is
	    // replaced.
	    if (StringUtils.RegionMatches(line, 0, "export ", true, true, true))
	        // delete it entirely
	        line = StringUtils.ReplaceWholeWords(line, "export ", "", false, true);

	    // If the return type is a trailing return type, delete it because C# doesn't support this C++ syntax.
	    int arrowIndex = StringUtils.IndexOfString(line, "->");
	    // Example: "auto f(int x) -> int;" has ")" just before the arrow outside round brackets,
	    // so it becomes "auto f(int x);" and a note is recorded; without ";" the result is "auto
	    // f(int x)".
	    if (arrowIndex > -1 && StringUtils.SafeCharAt(line, arrowIndex - 1) == ')' && !Brackets.IsInsideBrackets(line, arrowIndex, BracketType.Round))
	    {
	        NoteCollector.AddNote(ConversionNote.NoEquivalentToCPlusSuffixReturnTypeSyntax);
	        if (StringUtils.TrimmedEndsWith(line, ';'))
	            line = line.Substring(0, arrowIndex).TrimEnd() + ";";
	        else
	            line = line.Remove(arrowIndex).TrimEnd();
	    }

	    if (lineType == DeclarationKind.MethodHeaderDeclaration || lineType == DeclarationKind.AbstractMethodHeader)
	    {
	        // When the qualifier notation is rewritten, the line is classified again, so the
	        // checks below use the new kind.
	        if (ChangeMemberFunctionQualifierNotationFromNamespaceToParent(ref line, lines, ref position))
	            lineType = CodeAnalysis.GetLineType(line, inInterface, contextName, lines, lineIndex, templateHeader.Length > 0, prefix);
	    }

	    bool isFriend;
		if (StringUtils.RegionMatches(line, 0, "friend ", true, true, true))
	    {
	        if (warn)
	            NoteCollector.AddNote(ConversionNote.TargetLanguageHasNoConceptOfFriendFunction);
	        // Friend functions are later matched by their bare name in MergeMethodDefinition.
	        line = StringUtils.Replace(line, "friend ", "", false, false, true);
	        isFriend = true;
	    }
	    else
	        isFriend = false;

	    if (StringUtils.RegionMatches(line, 0, "volatile ", true, true, true))
	        line = StringUtils.Replace(line, "volatile ", "", false, false, true);

	    if (lineType == DeclarationKind.MethodHeaderDeclaration)
	    {
	        isDeclaration = true;
	        // Only plain declarations are merged; for any other kind every out flag stays false.
	        string name = CodeAnalysis.GetFunctionName(line);
	        if (name.Length == 0)
	        {
	            // isDeclaration stays true even though no merge is attempted.
	            noMethodName = true;
	            return;
	        }

	        // Operator names are matched loosely, since their spacing can differ between
	        // declaration and definition.
	        bool looseMatch = StringUtils.RegionMatches(name, 0, Keywords.Operator, false, false, true);
	        bool asProperty = CodeAnalysis.IsPropertyDeclaration(line);

	        if (MergeMethodDefinition(ref line, lines, lineIndex, className, output, contextName, name, isFriend, looseMatch, asProperty, movedDirectives, out conditionalAdjusted, originalFiles))
	        {
	            // The prefix is put back between the indentation and the merged header.
	            if (prefix.Length > 0)
	                lines[lineIndex] = StringUtils.GetIndent(line) + prefix + " " + line.TrimStart(); // preserve indentation
	            else
	                lines[lineIndex] = line;
	            // If the caller advances the index after this call, it comes back to the rewritten
	            // declaration line.
	            lineIndex--;

	            methodName = name;
	            merged = true;
	            return;
	        }

	        // Set only for declarations whose definition was not found, not for other line kinds.
	        notMerged = true;
	    }
	}
}
