/*
 * Rewrites Java iterator loops into C++-style iterator loops in place. ConvertForWhile handles
 * while headers that call hasNext or hasMoreElements, and ConvertFor handles three-section for
 * headers whose condition ends in hasNext() or, for C++/C# targets, end(). Both look up the
 * iterator's declaration and give up on non-iterators or unsupported template forms. They then
 * find the body's line range, either a braced block or a single statement, rewrite the header and
 * call ConvertForWhileBlock. The header comes back through the ref parameter, while
 * ConvertForWhileBlock edits the body lines directly in the shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal static class FirstForStatement
{
	/// <summary>
	/// originalLinesIndex is the header's line and the body search starts at the next line;
	/// convertedLine is left unchanged whenever the iterator, its declaration or its container
	/// can't be resolved.
	/// </summary>
	public static void ConvertForWhile(ref string convertedLine, List<string> originalLinesList, int originalLinesIndex)
	{
		//  converts iterators in while(...hasNext()...) statements

		//============================================

		//  ... hasNext() may look for hasNext or hasMoreElements ...
		int iPos = StringFunctions.IndexOf(convertedLine, ".hasNext(", 0, false, true);
		if (iPos == -1)
		{
			iPos = StringFunctions.IndexOf(convertedLine, ".hasMoreElements(", 0, false, true);
		}
		if (iPos == -1)
		//  !!    ... no conversion if no hasNext
		{
			return;
		}
		// iPos - 1 points at the last character before the dot, so the expression ending there is
		// the iterator name, e.g. it from it.hasNext().
		string nameIter = MiscFunctions.GetExpressionLeftOf(convertedLine, iPos - 1);
		if (nameIter.Length == 0)
		{
			return;
		}

		DeclStatement statementDecl = TypesAndDeclarations.RetrieveDeclVariableStatement(nameIter);
		// Only variables whose recorded container type is flagged as an iterator are converted;
		// any other variable returns untouched.
		if (statementDecl == null || !statementDecl.containerType.isIterator)
		{
			return;
		}

		string nameIterType = statementDecl.containerType.name;
		string nameIterTemplate = statementDecl.containerType.templatePart;

		//============================================

		if (StringFunctions.EndsWith(nameIterType, "::const_iterator") || StringFunctions.StartsWith(nameIterTemplate, '<') && StringFunctions.EndsWith(nameIterTemplate, '>'))
		{
			//  ... transform only <set/map>::const_iterator and STL containers ...

			//============================================

			if (statementDecl.containerType.containerClass.Length == 0)
			//  ... container undefined
			{
				return;
			}

			//============================================

			bool definedForScope = false;
			int iEntrance = -1;
			int iScopeEnd = -1;
			// If the header opens a scope, the body ends at the line before the one holding
			// iScopePos; otherwise the body is the single instruction whose end is found from the
			// next line.
			if (LinesOfCodeFunctions.IsFirstStatementOfScope(convertedLine, originalLinesList, originalLinesIndex))
			{
				//  {
				//  while(...){...;<name>.hasNext();...}

				if (LinesOfCodeFunctions.MarkEntrancesToBlocks(originalLinesList, "{", originalLinesIndex + 1, true, false, out int iScopePos, "", false))
				{
					// A result of -1 or less leaves definedForScope false, so neither the header
					// nor the body is changed.
					iScopeEnd = LinesOfCodeFunctions.GetLineNumberFromPos(originalLinesList, iScopePos) - 1;
					//  ... control for(<name>...) block
					if (iScopeEnd > -1)
					//  ... no conversion if not correctly defined
					{
						definedForScope = true;
						iEntrance = iScopePos + 1;
					}
				}
			}
			else
			{
				//  <name>.hasNext();...;
				iEntrance = InstructionAscanning.GetEndOfInstruction(originalLinesList, originalLinesIndex + 1);
				// Without braces, start and end are the same index, so ConvertForWhileBlock
				// processes exactly one line.
				iScopeEnd = iEntrance;
				definedForScope = true;
			}

			//============================================

			if (definedForScope)
			{
				// Example: for iterator it over container lst, it.hasNext() becomes it !=
				// lst.end().
				convertedLine = StringFunctions.Replace(convertedLine, nameIter + ".hasNext()", nameIter + " != " + statementDecl.containerType.containerClass + ".end()", true, false, true);
				// insideForStatement is true and isCPPorCSharp is false, so body lines get the
				// next()/getKey() rewrites and the dereference pass.
				ConvertForWhileBlock(originalLinesList, iEntrance, iScopeEnd, nameIter, true, statementDecl, false);
			}
		}
	}

	/// <summary>
	/// isCPPorCSharp widens detection to conditions ending in .end(). In the body it also switches
	/// =&gt;first/=&gt;second to .first/.second instead of running the dereference pass.
	/// </summary>
	public static void ConvertFor(ref string convertedLine, List<string> originalLinesList, int originalLinesIndex, bool isCPPorCSharp)
	{
		//============================================

		//  ... go between (;;) of for(;;)
		int iPosFor = convertedLine.IndexOf('(');
		// Takes the text inside the first parenthesis; if it is empty or doesn't split by ';' into
		// exactly three sections, the line is left as is.
		string forStatement = MiscFunctions.GetCommonCodeBetweenParentheses(convertedLine, iPosFor);
		if (forStatement.Length == 0)
		{
			return;
		}

		string[] forSection = StringFunctions.Split(forStatement, ';', false);
		if (forSection.Length != 3)
		{
			return;
		}

		//============================================

		//  ... iterator version #1 ...

		//  ... for(Iterator<Integer> it=list.iterator(); it.hasNext();) { mlist.remove(it.next());}

		//  ... detection for(;<name>.hasNext();) or for(;<name> != ....end();)
		if (StringFunctions.EndsWithAt(forSection[1], forSection[1].Length - 1, ".hasNext()", true, true, true) || isCPPorCSharp && StringFunctions.EndsWithAt(forSection[1], forSection[1].Length - 1, ".end()", true, true, true))
		{
			//============================================
			string nameIter = MiscFunctions.GetExpressionRightOf(forSection[1].Trim(), 0);
			// The iterator name is the expression starting at the beginning of the trimmed
			// condition, e.g. it from it.hasNext().
			if (nameIter.Length == 0)
			{
				return;
			}

			DeclStatement statementDecl = TypesAndDeclarations.RetrieveDeclVariableStatement(nameIter);
			if (statementDecl == null || !statementDecl.containerType.isIterator)
			{
				return;
			}

			string nameIterType = statementDecl.containerType.name;
			string nameIterTemplate = statementDecl.containerType.templatePart;

			bool useElementNameForInit = false;

			//============================================

			if (StringFunctions.EndsWith(nameIterType, ">::const_iterator"))
			{
				// For names like std::map<K,V>::const_iterator, the template is cut from the first
				// '<' to the last '>', giving <K,V>.
				int iStart = nameIterType.IndexOf('<');
				int iEnd = nameIterType.LastIndexOf('>');
				nameIterTemplate = nameIterType.Substring(iStart, 1 + iEnd - iStart);
			}
			else if (StringFunctions.StartsWith(nameIterTemplate, '<'))
			{
				// Otherwise an existing template part is trimmed to its first balanced <...>
				// group; with no closing bracket there is no conversion.
				int iPosStart = Templates.GetIndexOfClosingTemplateBracket(nameIterTemplate, 0);
				if (iPosStart == -1)
				{
					return;
				}
				nameIterTemplate = nameIterTemplate.Substring(0, iPosStart + 1);
			}
			else if (nameIterType == "std::wstring::const_iterator")
			{
				// A wstring iterator has no template, but this flag still lets it through the
				// check below.
				useElementNameForInit = true;
			}

			// Conversion continues only for the wstring case, an empty template or a template
			// enclosed in angle brackets.
			if (useElementNameForInit || nameIterTemplate.Length == 0 || StringFunctions.StartsWith(nameIterTemplate, '<') && StringFunctions.EndsWith(nameIterTemplate, '>'))
			{
				//============================================

				//  entrance/exit of scope


				bool definedForScope = false;
				int iEntrance = -1;
				int iScopeEnd = -1;
				if (LinesOfCodeFunctions.IsFirstStatementOfScope(convertedLine, originalLinesList, originalLinesIndex))
				{
					//  {
					//  for(;<name>.hasNext();)
					//  {...;...;}
					//  ... multiple lines

					if (LinesOfCodeFunctions.MarkEntrancesToBlocks(originalLinesList, "{", originalLinesIndex + 1, true, false, out int iScopePos, "", false))
					{
						iScopeEnd = LinesOfCodeFunctions.GetLineNumberFromPos(originalLinesList, iScopePos) - 1;
						//  ... control for(name...) block

						if (iScopeEnd > -1)
						//  ... no conversion if not correctly defined
						{
							definedForScope = true;
							iEntrance = iScopePos + 1;
						}
					}
				}
				else
				{
					//  for(;<name>.hasNext();) ... without {...}
					//  ... statement on 1 line
					iEntrance = InstructionAscanning.GetEndOfInstruction(originalLinesList, originalLinesIndex + 1);
					iScopeEnd = iEntrance;
					definedForScope = true;
				}

				if (definedForScope)
				{
					bool iteratorTransform = false;
					// Only a condition that is exactly name.hasNext() once strings are removed
					// gets its header rewritten. An .end() condition or a longer one keeps its
					// header, and only the body is converted.
					if (MiscFunctions.RemovePossibleStrings(forSection[1]) == nameIter + ".hasNext()")
					{
						string referenceList = "";
						if (statementDecl.containerType.containerClass.Length == 0)
						//  ... iterator without container - take name of the list from the for(...) init
						{
							// Without a recorded container, the container name is read from the
							// for-init after the iterator's name. If none is found, the whole
							// conversion, body included, is abandoned.
							int iForPos = StringFunctions.IndexOf(convertedLine, nameIter, 0, true);
							if (iForPos == -1)
							{
								return;
							}
							int iNameInPos = iForPos + nameIter.Length;
							Iterators.GetIteratorNameFromForInit(convertedLine, nameIter, ref referenceList, iNameInPos);
							if (referenceList.Length == 0)
							{
								return;
							}
						}
						else
						{
							referenceList = statementDecl.containerType.containerClass;
						}
						// Example: it with container lst gives the condition it != lst.end() and
						// the increment ++it, replacing whatever the third section held.
						forSection[1] = nameIter + " != " + referenceList + ".end()";
						forSection[2] = "++" + nameIter;
						iteratorTransform = true;
					}

					if (iteratorTransform)
					{
						//============================================

						convertedLine = StringFunctions.GetBeginOfSpaces(convertedLine) + "for (" + forSection[0].Trim() + "; " + forSection[1].Trim() + "; " + forSection[2].Trim() + ")";

						//  for (; ; ) --> while()
						iPosFor = convertedLine.IndexOf('(');
						string[] forSection2 = StringFunctions.Split(MiscFunctions.GetCommonCodeBetweenParentheses(convertedLine, iPosFor), ';', false);

						// An empty init and an empty third section turn the header into while
						// (condition).
						if (forSection2[0].Trim().Length == 0 && forSection2[2].Length == 0)
						{
							convertedLine = StringFunctions.GetBeginOfSpaces(convertedLine) + "while (" + forSection2[1].Trim() + ")";
						}
					}

					//  ... ++it before X.next() or *it
					ConvertForWhileBlock(originalLinesList, iEntrance, iScopeEnd, nameIter, true, statementDecl, isCPPorCSharp);
				}
			}
		}
	}

	/// <summary>
	/// Rewrites lines iScopeStart through iScopeEnd inclusive. Empty and comment-only lines are
	/// skipped, and trailing comments are removed first and appended again after the replacements
	/// so comment text is never altered.
	/// </summary>
	private static void ConvertForWhileBlock(List<string> linesList, int iScopeStart, int iScopeEnd, string nameIter, bool insideForStatement, DeclStatement iteratorDeclStatement, bool isCPPorCSharp)
	{
		for (int iWhileScope = iScopeStart; iWhileScope <= iScopeEnd; iWhileScope++)
		{
			if (!StringFunctions.IsCommentOrEmptyFromPos(linesList[iWhileScope], 0, Comments.commentType, true, true, true))
			{
				string lineOfBlock = linesList[iWhileScope];
				string comment;
				Comments.RemoveComments(ref lineOfBlock, out comment);
				if (insideForStatement)
				{
					//  ... iterator version #1 ...

					//  ... for(Iterator<Integer> it=list.iterator(); it.hasNext();) { mlist.remove(it.next());}

					lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + ".next().getKey()", nameIter + "=>first", true, true);
					lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + ".nextElement().getKey()", nameIter + "=>first", true, true);
					lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + ".next().getValue()", nameIter + "=>second", true, true);
					lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + ".nextElement().getValue()", nameIter + "=>second", true, true);

					// The getKey/getValue forms must be replaced before this one; otherwise
					// it.next() inside it.next().getKey() would already be *it and the pair forms
					// would never match.
					lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + ".next()", "*" + nameIter, true, true);
					lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + ".nextElement()", "*" + nameIter, true, true);

					//============================================

					bool dictionaryProcessed = false;

					// Dictionary iterators map their remaining accessors to first/second. Key or
					// value collection iterators map every occurrence of the name to =>first or
					// =>second. Each of these cases skips the dereference pass.
					if (iteratorDeclStatement.containerType.iteratorType == DictionaryTypes.DictionaryType)
					{
						dictionaryProcessed = true;
						lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + ".getKey()", nameIter + "=>first", true, true);
						lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + ".getValue()", nameIter + "=>second", true, true);
					}
					else if (iteratorDeclStatement.containerType.iteratorType == DictionaryTypes.DictionaryKeyCollectionType)
					{
						dictionaryProcessed = true;
						lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter, nameIter + "=>first", true, true);
					}
					else if (iteratorDeclStatement.containerType.iteratorType == DictionaryTypes.DictionaryValueCollectionType)
					{
						dictionaryProcessed = true;
						lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter, nameIter + "=>second", true, true);
					}

					//============================================

					if (!dictionaryProcessed && !isCPPorCSharp)
					{
						int iIndexInLine = -1;
						// Visits each occurrence of the name; an occurrence already preceded by
						// '*' is left alone.
						while ((iIndexInLine = StringFunctions.IndexOf(lineOfBlock, nameIter, iIndexInLine + 1, true)) > -1)
						{
							if (iIndexInLine <= 0 || lineOfBlock[iIndexInLine - 1] != '*')
							{
								bool checkPosition = false;
								bool usePointer = false;
								int iStartNewCodeBlock = iIndexInLine + nameIter.Length;
								if (iStartNewCodeBlock < lineOfBlock.Length)
								{
									char c = StringFunctions.CharAt(lineOfBlock, iStartNewCodeBlock);
									// A following '.' means member access, so it.size() becomes
									// (*it)=>size().
									if (c == '.')
									{
										checkPosition = true;
										usePointer = true;
									}
									else
									{
										// A following '-', ':', '(' or '[' marks a value use,
										// which gets a plain '*' prefix.
										switch (c)
										{
											case '-':
											case ':':

											case '(':

											case '[':
												checkPosition = true;
												break;
											default:
												break;
										}
									}
								}
								if (iIndexInLine > 0 && !checkPosition)
								{
									// Otherwise a preceding operator such as '=' also marks a
									// value use, e.g. x = it becomes x = *it.
									char c = StringFunctions.CharAtBackward(lineOfBlock, iIndexInLine - 1);
									if (c == '=' || c == '(' || c == '[' || c == ',' || c == '+' || c == '-' || c == '*' || c == '\\' || c == '<' || c == '>')
									{
										checkPosition = true;
									}
								}
								if (checkPosition)
								{
									if (usePointer && lineOfBlock[iStartNewCodeBlock] == '.')
									{
										lineOfBlock = lineOfBlock.Remove(iStartNewCodeBlock, 1);
										lineOfBlock = lineOfBlock.Insert(iStartNewCodeBlock, ")=>");
										lineOfBlock = lineOfBlock.Insert(iIndexInLine, "(*");
										// The indices shift by the inserted characters, so the
										// next search starts past this occurrence and doesn't
										// match it again.
										iIndexInLine += 2;
										iStartNewCodeBlock += 2;
									}
									else
									{
										lineOfBlock = lineOfBlock.Insert(iIndexInLine, "*");
										iIndexInLine++;
										iStartNewCodeBlock++;
									}
								}
							}
						}
					}

					//============================================

					if (isCPPorCSharp)
					{
						// C++/C# targets use member syntax, so it=>first becomes it.first.
						lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + "=>first", nameIter + ".first", true, true);
						lineOfBlock = StringFunctions.Replace(lineOfBlock, nameIter + "=>second", nameIter + ".second", true, true);
					}
				}

				//============================================

				if (comment.Length > 0 && lineOfBlock != "ignore")
				{
					lineOfBlock = lineOfBlock + " " + Comments.commentType + comment;
				}
				// The list entry is written back even when no replacement matched.
				linesList[iWhileScope] = lineOfBlock;
			}
		}
	}
}
