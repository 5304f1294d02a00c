/*
 * Preprocessing steps that rewrite C++ source text before conversion. They translate or strip
 * [[...]] attributes on a line, fold C++20 module partitions and implementation units into their
 * primary interface text, detect include guards, and rewrite accessor declarations as __property
 * lines. The marker string "ignore" is written into both the file dictionary and the line list to
 * flag entries that were absorbed or consumed. A small scope stack tracks nested named scopes by
 * brace depth and builds their dot-joined qualified name. Attribute and accessor rewriting edit
 * the passed line or list in place, and dropped constructs are recorded through
 * StatementConverter.AddConversionLoss.
 */
using System;
using System.Collections.Generic;

public static partial class SourcePreprocessor
{
	/// <summary>
	/// This method handles C++11 attributes ([[...]]).
	/// The attributes "deprecated" and "assert" are converted.
	/// Other C++11 attributes are removed.
	/// </summary>
	private static void ConvertCppAttributes(ref string line, bool moveToFront)
	{
		// start is the index of the current "[[" match, and each search resumes at start + 1. The
		// removal branch below therefore steps start back, so that text shifted into the removed
		// slot is searched again.
		int start = -1;
		while ((start = TextUtilities.IndexOfCode(line, "[[", start + 1, false, true)) > -1)
		{
			// When the application is closing, the rest of the line is left as it is; attributes
			// already rewritten stay rewritten.
			if (App.IsShuttingDown)
			{
				return;
			}

			// end is the partner of the first "[" of "[[", so start..end spans the whole
			// attribute. An attribute without a closing bracket is left in place and the search
			// moves past it.
			int end = BracketHelper.FindClosingBracket(line, start);
			if (end > -1)
			{
				int innerStart, innerEnd;
				bool handled = false;

				// With moveToFront, an attribute preceded by other code is cut out and reinserted
				// right after the line's leading whitespace. start is then re-found as the first
				// '[' of the rebuilt line, which is the moved attribute, and end is matched again.
				if (moveToFront && start > 0 && line.Substring(0, start).Trim().Length > 0)
				{
					string attribute = line.Substring(start, 1 + end - start);
					line = line.Remove(start, attribute.Length);
					line = TextUtilities.GetLeadingWhitespace(line) + attribute + line.TrimStart();

					TextUtilities.CollapseWhitespace(ref line);

					start = line.IndexOf('[');
					end = BracketHelper.FindClosingBracket(line, start);
				}

				// innerStart is the second "[" and innerEnd its partner, so content is the text
				// inside the double brackets, e.g. deprecated("use g").
				innerStart = start + 1;

				innerEnd = BracketHelper.FindClosingBracket(line, innerStart);
				// Attributes on a line starting with namespace skip every translation below and
				// fall through to removal.
				if (innerEnd > -1 && !TextUtilities.StartsWithToken(line, 0, "namespace ", true, true, true))
				{
					string content = BracketHelper.GetTextBetween(line, innerStart, innerEnd);
					// The argument text is passed on unchanged. For example, [[deprecated("use
					// g")]] becomes [System.Obsolete("use g")] when messages are supported, or
					// [System.Obsolete] when only the bare attribute is.
					if (StringHelper.StartsWithOrdinal(content, "deprecated("))
					{
						int argumentStart = content.IndexOf('(');
						int argumentEnd = BracketHelper.FindClosingBracket(content, argumentStart);
						if (argumentEnd > -1)
						{
							string argument = BracketHelper.GetTextBetween(content, argumentStart, argumentEnd);
							if (App.SupportsObsoleteMessage)
							{
								line = StringHelper.ReplaceRange(line, start, 1 + end - start, "[System.Obsolete(" + argument + ")]");
							}
							else if (App.SupportsObsoleteAttribute)
							{
								line = StringHelper.ReplaceRange(line, start, 1 + end - start, "[System.Obsolete]");
							}
							// This is marked handled even when neither Obsolete form is supported.
							// In that case the attribute stays in the line and no loss is
							// recorded.
							handled = true;
						}
					}
					else if (content.Equals("deprecated"))
					{
						line = StringHelper.ReplaceRange(line, start, 1 + end - start, "[System.Obsolete]");
						handled = true;
					}
					else if (StringHelper.StartsWithOrdinal(content, "assert:") || StringHelper.StartsWithOrdinal(content, "assert "))
					{
						// Only the colon form is converted; "assert x" without a colon stays
						// unhandled and is removed below. The whole line is replaced, e.g. "
						// [[assert: n > 0]]" becomes "    assert(n > 0);", and any other code on
						// the line is dropped.
						int colon = content.IndexOf(':');

						if (colon > -1)
						{
							string condition = content.Substring(colon + 1).Trim();
							line = TextUtilities.GetLeadingWhitespace(line) + "assert(" + condition + ");";
							handled = true;
						}
					}
					else if (StringHelper.StartsWithOrdinal(content, "expects:") || StringHelper.StartsWithOrdinal(content, "expects ") || StringHelper.StartsWithOrdinal(content, "ensures:") || StringHelper.StartsWithOrdinal(content, "ensures "))
					{
						// Contract attributes stay as written when the assert-conversion option is
						// on. Otherwise they are removed and the loss is recorded. Either way they
						// bypass the generic removal below.
						if (!Options.ConversionOptions.OptionConvertCppAssertToDotNetAssert)
						{
							StatementConverter.AddConversionLoss(ConversionLoss.ContractAttributesNotConverted);
							line = line.Remove(start, 1 + end - start);
						}
						handled = true;
					}
				}

				if (!handled)
				{
					// The unrecognized attribute is removed together with one adjacent space so no
					// double space remains. That is the space before it when the attribute is not
					// at the line start, or else a space left at index 0.
					StatementConverter.AddConversionLoss(ConversionLoss.CPlusAttributesIgnored);
					line = line.Remove(start, 1 + end - start);
					if (start > 0)
					{
						if (line[start - 1] == ' ')
						{
							line = line.Remove(start - 1, 1);
							start--;
						}
					}
					else if (line.Length > 0 && line[0] == ' ')
					{
						line = line.Remove(0, 1);
					}
					// Stepping back makes the next search from start + 1 resume at the removed
					// attribute's former position, where the following text now sits. When a
					// preceding space was removed, start has already moved back one extra place.
					start--;
				}
			}
		}
	}

	/// <summary>
	/// This method combines C++20 module partitions with their primary module interface unit.
	/// 
	/// The files Dictionary holds file paths as keys and content as values. Partition files that are exported or imported
	///  by a primary module interface unit are appended to its content. Merged files get the value "ignore"
	///  so that their content is not duplicated. The combined content is also passed out keyed by module name.
	/// </summary>
	public static void MergeModulePartitions(Dictionary<string, string> files, out Dictionary<string, string> modules)
	{
		// merged collects the new combined content for primary interface files and the "ignore"
		// marker for absorbed files. files itself is not changed inside the loops, so every read
		// of files[otherPath] sees the original text.
		modules = new Dictionary<string, string>();
		Dictionary<string, string> merged = new Dictionary<string, string>();

		foreach (string path in files.Keys)
		{
			string content = files[path];

			// look for interface unit
			int declarationIndex = StringHelper.IndexOfOrdinal(content, "export module ");

			// Only a primary interface unit is extended. The name between "export module " and the
			// next ';' must contain no ':' and must be a valid identifier. Files without such a
			// declaration are only ever absorbed into another file.
			if (declarationIndex > -1)
			{
				int nameStart = declarationIndex + "export module ".Length;
				int nameEnd = content.IndexOf(';', nameStart);

				if (nameEnd > -1)
				{
					// the module name
					string moduleName = content.Substring(nameStart, nameEnd - nameStart).Trim();

					// skip module partitions
					if (moduleName.IndexOf(':') <= -1 && IdentifierHelper.IsValidIdentifier(moduleName))
					{
						// Normalizing "export import:P" to "export import :P" lets one search
						// string find both spellings.
						content = content.Replace("export import:", "export import :");

						// search for 'export import' of a partition and combine files if the partition is in the dictionary
						int exportIndex = -1;
						// The condition re-reads content on every pass. Text appended from a
						// partition is therefore scanned too, and its own "export import :" lines
						// can pull in further partitions.
						while ((exportIndex = StringHelper.IndexOfOrdinal(content, "export import :", exportIndex + 1)) > -1)
						{
							// The partition name runs from the ':' to the next ';'. For example,
							// "export import :math;" gives "math", which is then looked for in
							// other files as "export module M:math".
							int partitionStart = content.IndexOf(':', exportIndex) + 1;
							int partitionEnd = content.IndexOf(';', partitionStart);
							string partitionName = content.Substring(partitionStart, partitionEnd - partitionStart).Trim();

							if (IdentifierHelper.IsValidIdentifier(partitionName))
							{
								foreach (string otherPath in files.Keys)
								{
									if (otherPath != path)
									{
										// skip files marked as already merged
										if (merged.ContainsKey(otherPath) && merged[otherPath] == "ignore")
										{
											continue;
										}

										string otherContent = files[otherPath];

										// check if the other file declares this partition
										int partitionIndex = StringHelper.IndexOfOrdinal(otherContent, "export module " + moduleName + ":" + partitionName);

										if (partitionIndex > -1)
										{
											int afterDeclaration = partitionIndex + ("export module " + moduleName + ":" + partitionName).Length;

											// The match counts only when ';' follows the name, so
											// M:math does not match M:mathx.
											if (TextUtilities.NextNonWhitespaceChar(otherContent, afterDeclaration) == ';')
											{
												// Nothing but whitespace may precede the declaration
												// on its line, judged from the last CRLF before it.
												// A line that starts with // or other code is
												// therefore skipped.
												if (partitionIndex > 0)
												{
													int lineBreak = StringHelper.LastIndexOfOrdinal(otherContent, "\r\n", partitionIndex);
													if (lineBreak == -1)
													{
														if (otherContent.Substring(0, partitionIndex).Trim().Length > 0)
														{
															continue;
														}
													}
													else
													{
														int lineStart = lineBreak + "\r\n".Length;
														if (otherContent.Substring(lineStart, partitionIndex - lineStart).Trim().Length > 0)
														{
															continue;
														}
													}
												}

												int declarationEnd = otherContent.IndexOf(';', afterDeclaration);
												// Only the text after the partition's declaration
												// ';' is appended, separated by a blank line, so the
												// partition's own module declaration is not copied.
												content = content + "\r\n\r\n" + otherContent.Substring(declarationEnd + 1).TrimStart();

												if (merged.ContainsKey(path))
												{
													merged[path] = content;
												}
												else
												{
													merged.Add(path, content);
												}

												// Per partition, only the first matching file is
												// used. An entry already present in merged is not
												// overwritten with the marker.
												if (merged.ContainsKey(otherPath))
												{
													break;
												}

												merged.Add(otherPath, "ignore"); // mark as already merged
												break;
											}
										}
									}
								}
							}
						}

						// search for 'import' of a partition and combine files if the partition is in the dictionary
						content = content.Replace("import:", "import :");

						// The same search over bare "import :" also meets the "export import :"
						// lines handled above; those partition files are already marked and are
						// skipped. Because the match must start its line, "module M:P" here only
						// finds non-exported partition units; in "export module M:P" the word
						// export precedes the match.
						int importIndex = -1;
						while ((importIndex = StringHelper.IndexOfOrdinal(content, "import :", importIndex + 1)) > -1)
						{
							int partitionStart = content.IndexOf(':', importIndex) + 1;
							int partitionEnd = content.IndexOf(';', partitionStart);
							string partitionName = content.Substring(partitionStart, partitionEnd - partitionStart).Trim();

							if (IdentifierHelper.IsValidIdentifier(partitionName))
							{
								foreach (string otherPath in files.Keys)
								{
									if (otherPath != path)
									{
										// skip files marked as already merged
										if (merged.ContainsKey(otherPath) && merged[otherPath] == "ignore")
										{
											continue;
										}

										string otherContent = files[otherPath];

										// check if the other file declares this partition
										int partitionIndex = StringHelper.IndexOfOrdinal(otherContent, "module " + moduleName + ":" + partitionName);

										if (partitionIndex > -1)
										{
											int afterDeclaration = partitionIndex + ("module " + moduleName + ":" + partitionName).Length;

											if (TextUtilities.NextNonWhitespaceChar(otherContent, afterDeclaration) == ';')
											{
												if (partitionIndex > 0)
												{
													int lineBreak = StringHelper.LastIndexOfOrdinal(otherContent, "\r\n", partitionIndex);
													if (lineBreak == -1)
													{
														if (otherContent.Substring(0, partitionIndex).Trim().Length > 0)
														{
															continue;
														}
													}
													else
													{
														int lineStart = lineBreak + "\r\n".Length;
														if (otherContent.Substring(lineStart, partitionIndex - lineStart).Trim().Length > 0)
														{
															continue;
														}
													}
												}

												int declarationEnd = otherContent.IndexOf(';', afterDeclaration);
												content = content + "\r\n\r\n" + otherContent.Substring(declarationEnd + 1).TrimStart();

												if (merged.ContainsKey(path))
												{
													merged[path] = content;
												}
												else
												{
													merged.Add(path, content);
												}

												if (merged.ContainsKey(otherPath))
												{
													break;
												}

												merged.Add(otherPath, "ignore"); // mark as already merged
												break;
											}
										}
									}
								}
							}
						}

						// combine module implementation units of this module
						foreach (string otherPath in files.Keys)
						{
							if (otherPath != path)
							{
								// skip files marked as already merged
								if (merged.ContainsKey(otherPath) && merged[otherPath] == "ignore")
								{
									continue;
								}

								string otherContent = files[otherPath];
								// Implementation units are found by "module M" followed by ';' at
								// the start of a line. "module Mx;" fails the ';' test, and
								// "export module M;" fails the line-start test.
								int moduleIndex = StringHelper.IndexOfOrdinal(otherContent, "module " + moduleName);

								if (moduleIndex > -1)
								{
									int afterDeclaration = moduleIndex + ("module " + moduleName).Length;

									if (TextUtilities.NextNonWhitespaceChar(otherContent, afterDeclaration) == ';')
									{
										if (moduleIndex > 0)
										{
											int lineBreak = StringHelper.LastIndexOfOrdinal(otherContent, "\r\n", moduleIndex);
											if (lineBreak == -1)
											{
												if (otherContent.Substring(0, moduleIndex).Trim().Length > 0)
												{
													continue;
												}
											}
											else
											{
												int lineStart = lineBreak + "\r\n".Length;
												if (otherContent.Substring(lineStart, moduleIndex - lineStart).Trim().Length > 0)
												{
													continue;
												}
											}
										}

										int declarationEnd = otherContent.IndexOf(';', afterDeclaration);
										content = content + "\r\n\r\n" + otherContent.Substring(declarationEnd + 1).TrimStart();

										if (merged.ContainsKey(path))
										{
											merged[path] = content;
										}
										else
										{
											merged.Add(path, content);
										}

										// Unlike the partition loops there is no break, so every
										// implementation unit of M is appended, in dictionary
										// enumeration order.
										if (!merged.ContainsKey(otherPath))
										{
											merged.Add(otherPath, "ignore"); // mark as already merged
										}
									}
								}
							}
						}

						// The combined text is also returned under the module name. If two files
						// declare the same primary module, Dictionary.Add throws
						// ArgumentException.
						modules.Add(moduleName, content); // add the current module to the output Dictionary
					}
				}
			}
		}

		// Results are written back only after enumeration of files.Keys has finished. Absorbed
		// files end up holding the value "ignore" instead of their content.
		foreach (string mergedPath in merged.Keys)
		{
			files[mergedPath] = merged[mergedPath];
		}
	}

	/// <summary>
	/// Builds a multi-line comment block in which every line starts with
	/// CommentHelper.CommentPrefix and the start of the statement is quoted, indented. An empty
	/// fileName selects the wording without a file name.
	/// </summary>
	private static string GetInterruptedStatementComment(string statement, string fileName)
	{
		return CommentHelper.CommentPrefix + "The following statement is interrupted by a preprocessor statement.\r\n\r\n" + CommentHelper.CommentPrefix + (fileName.Length > 0 ? "The original statement from the file " + fileName + " starts with:" : "The original statement starts with:") + "\r\n" + CommentHelper.CommentPrefix + TextConstants.Indent + statement.TrimStart() + "\r\n\r\n" + CommentHelper.CommentPrefix + "These cannot be handled by this converter.\r\n" + CommentHelper.CommentPrefix + "Modify this statement so that it is not interrupted by preprocessor statements and try the conversion again.";
	}

	/// <summary>
	/// Checks whether an #ifndef line is followed by a matching #define, i.e. an include guard.
	/// The matching #endif and an exact #define line are then marked to be ignored.
	/// </summary>
	public static bool IsIncludeGuard(string line, List<string> lines, int index, ref bool foundGuard)
	{
		string guardName;
		// The guard name comes from "#ifndef NAME" or from "#if !defined(NAME)". In the second
		// form all whitespace is removed first, so "#if ! defined ( NAME )" also yields "NAME".
		// Any other line leaves the name empty and the method returns false.
		if (TextUtilities.StartsWithToken(line, 0, "#ifndef ", true, true, true))
		{
			guardName = line.TrimStart().Substring("#ifndef ".Length).Trim();
		}
		else if (StringHelper.StartsWithOrdinal(StringHelper.RemoveWhitespace(line), "#if!defined("))
		{
			guardName = StringHelper.RemoveWhitespace(line).Substring("#if!defined(".Length).TrimEnd(')').Trim();
		}
		else
		{
			guardName = "";
		}

		if (guardName.Length > 0)
		{
			int nextIndex = PreprocessorLines.NextCodeLineIndex(lines, index + 1);

			if (nextIndex > -1)
			{
				string nextLine = lines[nextIndex].Trim();

				// Comments are stripped and tabs and runs of whitespace are collapsed on the
				// following code line, so a tab-separated #define still compares equal.
				nextLine = PreprocessorLines.RemoveComments(nextLine);

				if (StringHelper.StartsWithOrdinal(nextLine, "#define"))
				{
					nextLine = TextUtilities.ReplaceToken(nextLine, "\t", TextConstants.Indent, true, false, true);
					TextUtilities.CollapseWhitespace(ref nextLine);

					bool exactDefine = nextLine == "#define " + guardName;
					// A define that carries a value, e.g. "#define NAME 1", also counts as a
					// guard.
					bool defineWithValue = !exactDefine && StringHelper.StartsWithOrdinal(nextLine, "#define " + guardName + " ");

					if (exactDefine || defineWithValue)
					{
						int endifIndex = PreprocessorLines.FindMatchingEndif(lines, index);

						// foundGuard is set as soon as the #ifndef/#define pair matches, even if
						// the check below then makes the method return false.
						foundGuard = true;

						if (endifIndex == nextIndex + 1 || endifIndex == -1 || !PreprocessorLines.HasPreprocessorDirectiveAfter(lines, nextIndex + 1)) // else if the preprocessor statement interrupts the statement another time, don't process this here
						{
							if (endifIndex != -1)
							{
								lines[endifIndex] = "ignore";
							}
							// Only the bare "#define NAME" line is marked; a define with a value
							// keeps its line. The #ifndef line itself is not changed here.
							if (exactDefine)
							{
								lines[nextIndex] = "ignore";
							}

							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Base for scope stack entries: a name plus a nesting depth that starts at 0 and changes only
	/// through IncrementDepth and DecrementDepth.
	/// </summary>
	private abstract class ScopeEntry
	{
		public readonly string Name;
		public int Depth { get; private set; }
		protected ScopeEntry(string name)
		{
			this.Name = name;
			this.Depth = 0;
		}

		public void IncrementDepth()
		{
			this.Depth++;
		}

		public void DecrementDepth()
		{
			this.Depth--;
		}
	}

	private sealed class NamespaceScope : ScopeEntry
	{
		public NamespaceScope(string name) : base(name)
		{
		}
	}

	/// <summary>
	/// Adds an IsMarked flag fixed at construction.
	/// </summary>
	private sealed class MarkedScope : ScopeEntry
	{
		public bool IsMarked { get; private set; }
		public MarkedScope(string name, bool isMarked) : base(name)
		{
			this.IsMarked = isMarked;
		}
	}

	/// <summary>
	/// Entries are stacked innermost on top. Each entry counts the brace levels opened while it is
	/// on top: EnterNested raises the count and Pop lowers it, removing the entry when the count
	/// returns to 0.
	/// </summary>
	private sealed class ScopeStack<T> where T : ScopeEntry
	{
		public void Push(T scope)
		{
			stack.Push(scope);
		}

		public void EnterNested()
		{
			if (stack.Count > 0)
			{
				stack.Peek().IncrementDepth();
			}
		}

		/// <summary>
		/// A freshly pushed entry has depth 0, so it must be raised with EnterNested before a Pop
		/// can remove it; a Pop at depth 0 leaves it on the stack at -1. For example, after Push(A)
		/// and two EnterNested calls, the first Pop leaves A at depth 1 and the second removes it.
		/// The result is false only on an empty stack.
		/// </summary>
		public bool Pop()
		{
			if (stack.Count > 0)
			{
				stack.Peek().DecrementDepth();
				if (stack.Peek().Depth == 0)
				{
					stack.Pop();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// scope receives the removed entry, or the top entry when it stays on the stack, or null
		/// when the stack is empty.
		/// </summary>
		public void Pop(out T scope)
		{
			if (stack.Count > 0)
			{
				stack.Peek().DecrementDepth();
				if (stack.Peek().Depth == 0)
				{
					scope = stack.Pop();
					return ;
				}
				scope = stack.Peek();
				return ;
			}
			scope = null;
		}

		public bool HasScopes
		{
			get
			{
				return stack.Count > 0;
			}
		}

		public int CurrentDepth
		{
			get
			{
				// -1 marks an empty stack, which keeps it distinct from a top entry at depth 0.
				if (stack.Count <= 0)
				{
					return -1;
				}
				int depth = stack.Peek().Depth;
				return depth;
			}
		}

		public string QualifiedName
		{
			get
			{
				if (stack.Count > 0)
				{
					// Stack.CopyTo writes entries in pop order, top first, so walking the array
					// backwards joins names from outermost to innermost. Empty names are skipped;
					// for example, A, "" and B pushed in that order give "A.B".
					T[] scopes = new T[stack.Count];
					stack.CopyTo(scopes, 0);
					string name = "";
					for (int index = scopes.Length - 1; index > -1; index--)
					{
						if (name.Length == 0)
						{
							name = scopes[index].Name;
						}
						else if (scopes[index].Name.Length > 0)
						{
							name = name + "." + scopes[index].Name;
						}
					}
					return name;
				}
				return "";
			}
		}

		private readonly Stack<T> stack = new Stack<T>();
	}

	/// <summary>
	/// Rewrites the lines that declare the accessors of a property as __property declarations.
	/// </summary>
    private sealed class PropertyAccessorRewriter
    {
        /// <summary>
        /// These are the plain and indexed accessor names to look for. An empty name disables that
        /// half of Apply.
        /// </summary>
        private readonly string accessorName;
        private readonly string indexedAccessorName;
        private readonly string propertyName;
        public PropertyAccessorRewriter(string accessorName, string indexedAccessorName, string propertyName)
        {
            this.accessorName = accessorName;
            this.indexedAccessorName = indexedAccessorName;
            this.propertyName = propertyName;
        }

        public void Apply(List<string> lines)
        {
            // FindAccessorLine supplies the first declaring line. When it reports hasSecondLine,
            // FindNextAccessorLine searches again from the line after it.
            if (this.accessorName.Length > 0 && SourcePreprocessor.FindAccessorLine(lines, this.accessorName, 0, out int lineIndex, out bool hasSecondLine))
            {
                string line = lines[lineIndex].TrimEnd('\r');
                CommentHelper.SplitTrailingComment(ref line, out string comment); // handle trailing comments
                // The line is rewritten only if the accessor name is followed directly by "(" once
                // whitespace is removed, so "Get (" also matches. The trailing comment is split
                // off first, the accessor token becomes FormatAccessor(propertyName), __property
                // is inserted after the leading whitespace, and CommentPrefix plus the property
                // name ends the line.
                if (StringHelper.RemoveWhitespace(line).Contains(this.accessorName + "("))
                {
                    line = TextUtilities.ReplaceFirstToken(line, this.accessorName, PropertyHelper.FormatAccessor(this.propertyName), false, true);
                    line = TextUtilities.GetLeadingWhitespace(line) + "__property " + line.Trim();
                        lines[lineIndex] = line + CommentHelper.CommentPrefix + this.propertyName;
                }

                // The second declaration only has its accessor token renamed and the property-name
                // comment appended. It gets no __property prefix, and its trailing comment is not
                // split off.
                if (hasSecondLine)
                {
                    if (SourcePreprocessor.FindNextAccessorLine(lines, this.accessorName, lineIndex + 1, out int nextIndex))
                    {
                        string nextLine = lines[nextIndex].TrimEnd('\r');
                        if (StringHelper.RemoveWhitespace(nextLine).Contains(this.accessorName + "("))
                        {
                            nextLine = TextUtilities.ReplaceToken(nextLine, this.accessorName, PropertyHelper.FormatAccessor(this.propertyName), false, false, true);
                            lines[nextIndex] = nextLine + CommentHelper.CommentPrefix + this.propertyName;
                        }
                    }
                }
            }

            // Indexed accessors follow the same pattern with FormatIndexedAccessor and
            // additionally need CppTokens.CloseParenthesis on the line. Unlike the plain case, the
            // second indexed line is looked for only when the first one was rewritten.
            if (this.indexedAccessorName.Length > 0 && SourcePreprocessor.FindAccessorLine(lines, this.indexedAccessorName, 0, out int indexedLineIndex, out bool hasSecondIndexedLine))
            {
                string indexedLine = lines[indexedLineIndex];
                if (StringHelper.RemoveWhitespace(indexedLine).Contains(this.indexedAccessorName + "(") && indexedLine.Contains(CppTokens.CloseParenthesis))
                {
                    CommentHelper.SplitTrailingComment(ref indexedLine, out string indexedComment); // handle trailing comments
                    indexedLine = TextUtilities.ReplaceFirstToken(indexedLine, this.indexedAccessorName, PropertyHelper.FormatIndexedAccessor(this.propertyName), false, true);
                    indexedLine = TextUtilities.GetLeadingWhitespace(indexedLine) + "__property " + indexedLine.Trim() + CommentHelper.CommentPrefix + this.propertyName;
                    lines[indexedLineIndex] = indexedLine;

                    if (hasSecondIndexedLine)
                    {
                        if (SourcePreprocessor.FindNextAccessorLine(lines, this.indexedAccessorName, indexedLineIndex + 1, out int nextIndexedIndex))
                        {
                            string nextIndexedLine = lines[nextIndexedIndex].TrimEnd('\r');
                            if (StringHelper.RemoveWhitespace(nextIndexedLine).Contains(this.indexedAccessorName + "(") && nextIndexedLine.Contains(CppTokens.CloseParenthesis))
                            {
                                nextIndexedLine = TextUtilities.ReplaceToken(nextIndexedLine, this.indexedAccessorName, PropertyHelper.FormatIndexedAccessor(this.propertyName), false, false, true);
                                lines[nextIndexedIndex] = nextIndexedLine + CommentHelper.CommentPrefix + this.propertyName;
                            }
                        }
                    }
                }
            }
        }
    }
}
