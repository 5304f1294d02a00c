/*
 * Converts C++ source text to Java in two separate stages. ConvertCPlusCode walks the input as a
 * mutable list of lines. For each line, a local function classifies it (directive, template, type
 * header, method header, field, statement or brace) and runs it through a fixed chain of
 * conversion helpers before it is appended to a StringBuilder. LineConverterFields carries the
 * block stack, access specifiers and per-method flags from line to line. Lines ahead of the cursor
 * can be inserted, rewritten or set to the sentinel "ignore", and the cursor can step back to
 * reprocess a rewritten line. ConvertCPlusCodeFinalPass is a second entry point that reworks Java
 * text line by line and adds annotations and module headers; static state such as
 * ClassAndNamespace.Current, TypeRegistry.Instance, LineState and MessageLog is shared between
 * calls and reset at the start of full conversions.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Stateless apart from lineConverterFieldsStack and the static helpers it drives, so overlapping
/// conversions on different threads would share that state.
/// </summary>
internal static class LineConverter
{
	/// <summary>
	/// Tells the main loop what to do with the current line after the local ConvertCodeLine
	/// function returns.
	/// </summary>
	private enum LineResult
	{
		/// <summary>
		/// The loop moves straight to the next line. Anything the handler already appended to the
		/// output or to the pending list stays there.
		/// </summary>
		Skip,
		/// <summary>
		/// The line goes on through final number conversion, import recording, pending-line
		/// flushing and message output, and is then appended.
		/// </summary>
		Write,
		/// <summary>
		/// Only returned when App.Canceled is seen inside a loop; the whole conversion then returns
		/// an empty string.
		/// </summary>
		Cancel
	}

	/// <summary>
	/// Outcome of ConvertFinalPassLine, the final pass's per-line local function.
	/// </summary>
	private enum FinalPassStep
	{
		/// <summary>
		/// Drop the line: nothing is appended, and the loop moves on to the next index.
		/// </summary>
		Continue,
		/// <summary>
		/// Leave the final-pass loop entirely. Used only when the trial line limit is exceeded.
		/// </summary>
		Stop,
		/// <summary>
		/// Keep the line as the local function left it and skip the ConvertLine/FinalizeLine step.
		/// The shared steps after it, such as global scope renaming and multi-line handling, still
		/// run.
		/// </summary>
		Finished,
		/// <summary>
		/// Run Options.FinalPass.ConvertLine on the line (unless it is a comment), then
		/// FinalizeLine, before the shared steps.
		/// </summary>
		Convert
	}

	/// <summary>
	/// Converts C++ text to Java, optionally reusing the state of an enclosing conversion.
	/// </summary>
	public static string ConvertCPlusCode(string stringBeingConverted, bool startInsideMethod = true, LineConverterFields lineConverterFields = null, bool trackIndentation = false)
	{
		// The fields are pushed even when null. The inner overload only adopts the top entry if it
		// is non-null and otherwise builds fresh fields with InsideMethod set from
		// startInsideMethod.
		try
		{
			lineConverterFieldsStack.Push(lineConverterFields);
			// Passing isLineConverter true tells the inner overload to skip the global resets,
			// message-log writes and package/import assembly, so a fragment is converted in the
			// context of whatever conversion is already running.
			return ConvertCPlusCode(stringBeingConverted, true, trackIndentation, startInsideMethod, false, "", null, null);
		}
		finally
		{
			// Popping in finally keeps the stack balanced when the conversion throws or returns
			// early, so an enclosing conversion sees its own fields again.
			lineConverterFieldsStack.Pop();
		}
	}

	/// <summary>
	/// Main pass. With isLineConverter false it converts a whole file or text and prepends package
	/// and import sections; with true it converts a fragment and returns only the converted lines.
	/// The loop index lineNum is the cursor into codeLinesFromStatements, which the handlers below
	/// may grow or rewrite while it runs.
	/// </summary>
	public static string ConvertCPlusCode(string stringBeingConverted, bool isLineConverter, bool trackIndentation, bool startInsideMethod, bool wrapGlobalMembers, string fileBeingConverted, ClassesForOutsideFiles convertedClassesForOutsideFiles, MacroDefinitions preProcessorDefinitions)
	{
		// Environment.TickCount is in milliseconds; the difference at the end is logged by
		// ConversionTimer only when timing is enabled.
		int startTime = Environment.TickCount;

		StringBuilder sb = new StringBuilder();
		// sbA is the current write target. It normally aliases sb, but
		// OutputState.BeginGlobalsClass and ConvertBraceLine can redirect it (by ref), and type,
		// enum and namespace headers point it back at sb.
		StringBuilder sbA = sb;

		// Shared by GenericConversions.ConvertFileScopeVariables and the member-reference
		// conversions so file-scope variables seen on earlier lines affect later ones.
		Dictionary<string, List<int>> definedFileScopeVariables = new Dictionary<string, List<int>>();

		// Passed to ConvertBraceLine, ConvertMethodHeader and ArrayConversions under the parameter
		// name localVariableNames, and cleared by ResetMethodState when a method or class closes.
		List<string> hungarianLtrs = new List<string>();
		Stack<string> typeStack = new Stack<string>();
		// Cleared with the rest of the method state whenever a method or class body closes.
		Dictionary<string, int> localVariableDepths = new Dictionary<string, int>();
		// Filled during method header conversion and used when a native method is emitted for an
		// API declaration; it is cleared only when a class closes.
		HashSet<string> parameterReferenceVariableNames = new HashSet<string>();
		int commentCount = 0;

		// A line-converter call reuses the enclosing fields so block nesting and method flags
		// continue from the surrounding code; otherwise a fresh set is created per call.
		LineConverterFields lineConverterFields;
		if (isLineConverter && lineConverterFieldsStack.Count > 0 && lineConverterFieldsStack.Peek() != null)
		{
			lineConverterFields = lineConverterFieldsStack.Peek();
		}
		else
		{
			lineConverterFields = new LineConverterFields();
			lineConverterFields.InsideMethod = startInsideMethod;
		}

		// Stack of field snapshots that Indentation.TrackConditionalDirective manages for
		// #if/#else branches. A non-zero count means the cursor is inside a conditional, which
		// changes #define handling and outside-file class handling.
		Stack<LineConverterFields> lineConverterCopies = new Stack<LineConverterFields>();

		// track blocks
		Stack<ClassAndNamespace> classAndNamespaceStack = new Stack<ClassAndNamespace>();

		// Lines (directives, messages, package or import text) held back and flushed into the
		// output at the next suitable point by CodeConversions.FlushPendingLines.
		List<string> packageAndImportStaticList = new List<string>();
		StringBuilder importPackageAndStaticImportSections = new StringBuilder();
		// Names of parameters passed by reference in the current method. A non-empty list adds the
		// RefObject dependency, and statements use it to rewrite accesses.
		List<string> referenceParameterNames = new List<string>();
		// Becomes true after the first type, method or field declaration. A namespace met after
		// that gets its package statement written inline instead of being collected for the top of
		// the file.
		bool declarationWritten = false;
		// Namespace names collected before any declaration. After the loop they are popped and
		// joined into one package name, outermost first.
		Stack<string> namespacesReverse = new Stack<string>();

		// Working copy of the input lines; handlers insert lines after the cursor and overwrite
		// later lines, so it must stay a List rather than an array.
		List<string> codeLinesFromStatements = new List<string>(StringFunctions.GetLines(stringBeingConverted));

		// Only a full conversion resets the shared static state, so a nested line conversion keeps
		// the class, namespace and definition context of its caller.
		if (!isLineConverter)
		{
			ClassAndNamespace.Current.Reset();
			Macros.ClearNamesOfOverloadedMethods(codeLinesFromStatements);
			LineState.Clear();
			LineState.Reset();
			Definitions.Reset();
			Macros.ConvertPreprocessorConstants(codeLinesFromStatements);
		}

		// convert code line per line
		bool timingEnabled = ConversionTimer.Enabled;
		int lineNum = -1; // can be incremented or decremented
		// The bound is re-read on every iteration, so lines inserted during conversion are still
		// visited before the loop ends.
		while (lineNum < codeLinesFromStatements.Count - 1)
		{
			if (App.Canceled) // if user canceled
			{
				return "";
			}

			// Per-line messages are cleared only for full conversions; a fragment conversion
			// leaves the caller's pending messages alone.
			if (!isLineConverter)
			{
				MessageLog.ClearLineMessages();
			}

			// Trailing comment split off the line by Comments.SplitComment; it is re-attached
			// after the converted code is appended.
			string comment = "";

			// tracks if line started out with [] syntax
			bool arrayPropertySyntaxFound = false;
			// Text of a leading [...] attribute split off the line; if it is still non-empty after
			// conversion, an "attribute not converted" message is logged.
			string finalArrayPropertyLine = "";

			// Set by RemoveCppOnlySyntax and passed to ConvertBraceLine, where it makes a closing
			// brace clear PendingTypeName instead of taking the closed type's name.
			bool changeInCommentsSection = false;
			bool isLocalDeclaration = false;
			bool isFieldDeclaration = false;
			string pendingDeclaration = "";
			// Set when a "while" line closes the innermost do-while block; that block is closed
			// only after the line has been written.
			bool isDoWhileEnd = false;

			try
			{
				// Incrementing first, inside the try, means that a `continue`, a Skip result or a
				// caught exception all still move the cursor forward.
				lineNum++;

				// Separate copy handed by ref to declaration, lambda and method helpers, so their
				// changes to it never move the loop cursor.
				int index = lineNum;

				// Input may use CRLF line endings; the CR is removed so that comparisons such as
				// the "ignore" check see only the code.
				string codeLine = codeLinesFromStatements[lineNum].TrimEnd('\r');

				// "ignore" is the sentinel written over lines that must vanish, such as anonymous
				// namespace braces, empty namespaces and lines that qualified-reference conversion
				// reduced to nothing.
				if (codeLine == "ignore")
				{
					continue;
				}

				// App.CurrentOriginalLine keeps the untouched text for the full conversion;
				// fragment conversions leave the caller's value in place.
				if (!isLineConverter)
				{
					App.CurrentOriginalLine = codeLine;
				}

				if (timingEnabled)
				{
					ConversionTimer.LogLine(codeLine, "MainPass", fileBeingConverted, isLineConverter);
				}

				// The current indent is shared static state, so a fragment conversion only updates
				// it when asked, keeping the enclosing line's indent otherwise.
				if (!isLineConverter || trackIndentation)
				{
					StringFunctions.CurrentIndent = StringFunctions.GetIndent(codeLine);
				}

				App.CurrentLine = codeLine;

				// typeStack records which included file the lines come from; lines inside an
				// included file are dropped, and the top entry feeds the "Type originates from"
				// comment on type headers.
				CodeConversions.TrackIncludedFile(codeLine, typeStack, out bool insideIncludedFile);
				if (insideIncludedFile)
				{
					continue;
				}

				// addedLine means the helper already queued the line's output, so nothing more is
				// done. assignedToCodeLine means codeLine now holds finished text that bypasses
				// ConvertCodeLine but is still written.
				CodeConversions.HandleSpecialLine(codeLine, lineConverterFields.InsideMethod, lineConverterFields.InsideInterface, lineConverterFields.InsideEnum, lineNum, packageAndImportStaticList, out bool addedLine, out bool assignedToCodeLine);

				if (addedLine)
				{
					continue;
				}

				if (!assignedToCodeLine)
				{
					LineResult result = ConvertCodeLine();
					if (result == LineResult.Cancel)
					{
						return "";
					}
					if (result == LineResult.Skip)
					{
						continue;
					}
				}

				// Number and final-line conversions run only on real code, never on empty lines or
				// lines starting with a comment marker.
				if (codeLine.Length > 0 && !StringFunctions.StartsWithCode(codeLine, 0, Comments.CommentMarker, true, true, true))
				{
					MiscConversions.ConvertFinalLine(ref codeLine);
					NumberConversions.ConvertNumbers(ref codeLine);

					// Imports are recorded for file conversions, and for fragment conversions only
					// while the output is inside a class.
					if (App.IsFileConversion || !OutputState.IsOutsideClass(sbA))
					{
						lineConverterFields.ImportTracker.RecordImports(ref codeLine);
					}
				}

				// Directive and message lines queued in this iteration are emitted before the
				// current line so they keep their place in the source order.
				if (packageAndImportStaticList.Count > 0)
				{
					CodeConversions.FlushPendingLines(packageAndImportStaticList, sbA, OutputState.IsOutsideClass(sbA), ref commentCount);
				}

				// The attribute part of a [..]-prefixed line is not carried into the output; the
				// message marks that it was lost.
				if (arrayPropertySyntaxFound && finalArrayPropertyLine.Length > 0)
				{
					MessageLog.Add(Messages.AttributeNotConverted);
				}

				if (!isLineConverter)
				{
					MessageLog.Write(sbA);
				}

				// SpecialLines may write the line itself. Otherwise it is appended with a CRLF
				// separator, except for the very first text in the builder.
				if (!SpecialLines.TryWriteLine(ref codeLine, sbA, lineConverterFields))
				{
					// Code written outside any class while no package is active gets one extra
					// indent unit.
					if (OutputState.IsOutsideClass(sbA) && codeLine.Length > 0 && ClassAndNamespace.Current.PackageName.Length == 0)
					{
						sbA.Append((sbA.Length > 0 ? "\r\n" : "") + Indentation.Indent + codeLine);
					}
					else
					{
						sbA.Append((sbA.Length > 0 ? "\r\n" : "") + codeLine);
					}
				}

				// The trailing comment removed at the start of conversion is put back after the
				// code, behind one space.
				if (comment.Length > 0)
				{
					sbA.Append(" " + Comments.CommentMarker + comment);
				}

				// The do-while block is closed after its closing "while" line has been written;
				// the type registry depth is then kept one above the block count, as after any
				// closing brace.
				if (isDoWhileEnd && lineConverterFields.Blocks.Count > 0)
				{
					BlockTracking.CloseBlock(lineConverterFields, codeLinesFromStatements, lineNum, false, out _, out _, out _, out _, out _);
					TypeRegistry.Instance.SetBlockDepth(lineConverterFields.Blocks.Count + 1);
				}

				// Runs the conversion chain for one line and edits codeLine, comment and several
				// loop locals through closure capture. Early returns decide whether the line is
				// written (Write), dropped (Skip) or the whole run is abandoned (Cancel). Order
				// matters: definitions, member and type replacements come before classification,
				// so later tests see substituted names.
				LineResult ConvertCodeLine()
				{
					LineState.BeginLine();

					Comments.SplitComment(ref codeLine, out comment);

					// A comment-only line ends any pending template parameter list. writeLine
					// emits the line as is; otherwise keepConverting decides whether the rest of
					// the line still runs through conversion.
					if (CodeConversions.HandleCommentLine(ref codeLine, packageAndImportStaticList, importPackageAndStaticImportSections, comment, out bool writeLine, out bool keepConverting, ref commentCount, ref lineConverterFields.TemplateDeclaration, lineConverterFields.StaticImports))
					{
						lineConverterFields.TemplateTypeParameters = null;

						if (writeLine)
						{
							return LineResult.Write;
						}
						if (!keepConverting)
						{
							return LineResult.Skip;
						}
					}

					// Definitions and member and type replacements run before any classification,
					// so the tests below see the substituted names and types.
					Definitions.ReplaceDefinitions(ref codeLine);

					MemberReplacements.ReplaceMembers(ref codeLine, codeLinesFromStatements, lineNum);
					MemberReplacements.ReplaceStaticMembers(ref codeLine);

					TypeReplacements.ReplaceTypes(ref codeLine, false);

					LineCleanup.Normalize(ref codeLine);

					// For conversions that split classes into outside files, a line the handler
					// consumed without keeping is dropped here.
					if (convertedClassesForOutsideFiles != null && convertedClassesForOutsideFiles.HandleLine(ref codeLine, packageAndImportStaticList, lineConverterCopies.Count > 0, out bool keepLine) && !keepLine)
					{
						return LineResult.Skip;
					}

					// Preprocessor directives never reach the statement converters. They are
					// rewritten as comment lines and queued in packageAndImportStaticList.
					if (StringFunctions.StartsWithCode(codeLine, 0, '#', true))
					{
						App.CurrentLine = codeLine;

						ConvertPreProcessorStatement(ref codeLine, ref lineConverterFields, codeLinesFromStatements, lineNum, lineConverterCopies, classAndNamespaceStack, packageAndImportStaticList, preProcessorDefinitions, ref comment, out bool directiveHandled);

						if (directiveHandled)
						{
							if (packageAndImportStaticList.Count > 0 && StringFunctions.StartsWithCode(codeLine, 0, "///#pragma endregion", true, true, true))
							{
								CodeConversions.FlushPendingLines(packageAndImportStaticList, sbA, OutputState.IsOutsideClass(sbA), ref commentCount);
							}

							return LineResult.Skip;
						}
					}

					// Statements with no Java form are kept as commented-out text with a message
					// so the output stays complete.
					if (LineClassifier.IsUnsupportedStatement(codeLine))
					{
						MessageLog.Add(Messages.UnsupportedStatement);
						codeLine = Comments.CommentOut(codeLine);
						return LineResult.Write;
					}

					// The template line itself produces no output; its parameters and declaration
					// are stored in the fields and consumed by the next type or method header.
					if (LineClassifier.IsTemplateDeclaration(codeLine))
					{
						// An explicit specialization such as "template <>" becomes "template<>"
						// after whitespace removal and stores nothing. "template <typename T>"
						// stores T as a parameter.
						if (!StringExtensions.StartsWithOrdinal(StringExtensions.RemoveWhitespace(codeLine), "template<>"))
						{
							LineClassifier.ConvertTemplateDeclaration(codeLine, out lineConverterFields.TemplateDeclaration, out lineConverterFields.TemplateTypeParameters, out lineConverterFields.PendingTemplateText);

							if (packageAndImportStaticList.Count > 0)
							{
								CodeConversions.FlushPendingLines(packageAndImportStaticList, sbA, OutputState.IsOutsideClass(sbA), ref commentCount);
							}
							MessageLog.Write(sbA);
						}
						return LineResult.Skip;
					}

					if (LineClassifier.IsUsingDirective(codeLine))
					{
						CodeConversions.HandleUsingDirective(ref codeLine, codeLinesFromStatements, lineNum, lineConverterFields.CurrentNamespace, out bool skipUsingLine);

						return skipUsingLine ? LineResult.Skip : LineResult.Write;
					}

					// A line starting with '[' carries an attribute. It is split into the
					// attribute text (finalArrayPropertyLine) and the code behind it.
					if (StringFunctions.StartsWithCode(codeLine, 0, '[', true))
					{
						App.CurrentLine = codeLine;
						DeclarationConversions.SplitAttribute(ref codeLine, out finalArrayPropertyLine);

						// If only ";" remains, the line was nothing but an attribute. The
						// attribute text becomes the line, with a message.
						if (codeLine.Trim() == ";")
						{
							codeLine = finalArrayPropertyLine;
							finalArrayPropertyLine = "";
							MessageLog.Add(Messages.AttributeNotConverted);
							return LineResult.Write;
						}
						// An empty remainder means the declaration continues elsewhere, and
						// ConvertAttributeLine builds the output from the attribute and the
						// following lines.
						if (codeLine.Trim().Length == 0)
						{
							CodeConversions.ConvertAttributeLine(ref codeLine, ref finalArrayPropertyLine, codeLinesFromStatements, lineNum);
							return LineResult.Write;
						}

						// Code follows the attribute; the line converts normally, and the flag
						// triggers a message after writing if attribute text is still left.
						arrayPropertySyntaxFound = true;
					}
					else if (!isLineConverter)
					{
						App.CurrentLine = codeLine;
					}

					// C++-only syntax outside method bodies is stripped before the ignored-line
					// test, so a line reduced to nothing can be caught there.
					if (!lineConverterFields.InsideMethod)
					{
						StatementTests.RemoveCppOnlySyntax(ref codeLine, out changeInCommentsSection);
					}

					if (LineClassifier.IsIgnoredLine(codeLine))
					{
						return LineResult.Skip;
					}

					// Records whether the cursor was inside a method before the brace handler
					// runs. If that handler closes the method, the stripping at 327 is applied
					// late at 346.
					bool prevFieldIsUsing = lineConverterFields.InsideMethod;
					ConvertBraceLine(ref codeLine, lineConverterFields, out bool convertFieldCall, out bool codeLineContinueOut, isLineConverter, ref sbA, sb, codeLinesFromStatements, lineNum, ref comment, changeInCommentsSection, localVariableDepths, referenceParameterNames, parameterReferenceVariableNames, hungarianLtrs, packageAndImportStaticList, ref commentCount);
					if (codeLineContinueOut)
					{
						return LineResult.Skip;
					}

					// The line was a brace, else, try or do; ConvertBraceLine has updated the
					// block stack and the line is written as is.
					if (convertFieldCall)
					{
						if (prevFieldIsUsing && !lineConverterFields.InsideMethod)
						{
							StatementTests.RemoveCppOnlySyntax(ref codeLine, out changeInCommentsSection);
						}
						return LineResult.Write;
					}

					// A lone ";" is an empty statement inside a method and is kept. Elsewhere it
					// is blanked, so only a line break is written.
					if (StringExtensions.EndsWithChar(codeLine, ';') && codeLine.Trim() == ";")
					{
						if (!lineConverterFields.InsideMethod)
						{
							codeLine = "";
						}
						return LineResult.Write;
					}

					// "public:", "private:" and similar are not written. The found access replaces
					// the top of AccessSpecifiers rather than being pushed, so the stack depth
					// keeps matching class nesting.
					if (LineClassifier.IsAccessSpecifier(codeLine, out string foundTypeLine))
					{
						lineConverterFields.CurrentAccess = foundTypeLine;

						if (lineConverterFields.AccessSpecifiers.Count > 0)
						{
							lineConverterFields.AccessSpecifiers.Pop();
						}
						lineConverterFields.AccessSpecifiers.Push(lineConverterFields.CurrentAccess);

						return LineResult.Skip;
					}

					// Enum bodies go to the enum converter, which writes its own output when
					// addedCodeLine is set; pending lines are flushed first to keep them in order.
					if (lineConverterFields.InsideEnum)
					{
						if (packageAndImportStaticList.Count > 0)
						{
							CodeConversions.FlushPendingLines(packageAndImportStaticList, sbA, OutputState.IsOutsideClass(sbA), ref commentCount);
						}

						lineConverterFields.EnumConverter.ConvertLine(codeLine, lineConverterFields, codeLinesFromStatements, lineNum, sbA, finalArrayPropertyLine, ref comment, out bool addedCodeLine);

						if (addedCodeLine)
						{
							return LineResult.Skip;
						}
					}
					else
					{
						// Callback declarations, lambdas and storage specifiers are converted
						// before classification, so GetLineType sees the simplified form.
						DeclarationConversions.ConvertCallbackDeclaration(ref codeLine, codeLinesFromStatements, lineNum, lineConverterFields, sb);
						SpecialLines.ConvertLambdas(ref codeLine, codeLinesFromStatements, lineNum, ref index, lineConverterFields, sb);
						CodeConversions.RemoveStorageSpecifiers(ref codeLine, lineConverterFields.InsideMethod);

						// The function-pointer test runs only for lines that are not method
						// definitions.
						bool isMethodDefinition = BlockSearch.IsMethodDefinition(codeLine, codeLinesFromStatements, lineNum);
						bool isFunctionPointer;
						if (isMethodDefinition)
						{
							isFunctionPointer = false;
						}
						else
						{
							isFunctionPointer = LineClassifier.IsFunctionPointer(codeLine);
						}

						LineType lineType;
						// Inside a method body every line except a function-pointer declaration is
						// treated as a statement, so GetLineType is consulted only at class and
						// file scope.
						if (lineConverterFields.InsideMethod && !isFunctionPointer)
						{
							lineType = LineType.Other;
						}
						else
						{
							// Kept for ConvertMethodHeader, which handles a function pointer
							// declared inside a method body differently.
							bool isFunctionPointerInMethod = false;
							if (isFunctionPointer)
							{
								lineType = LineType.FunctionPointer;
								if (lineConverterFields.InsideMethod)
								{
									isFunctionPointerInMethod = true;
								}
							}
							else
							{
								lineType = LineClassifier.GetLineType(codeLine, isMethodDefinition, ClassAndNamespace.Current.CurrentClassName(), codeLinesFromStatements, lineNum, lineConverterFields.PendingTypeName.Length > 0, finalArrayPropertyLine);
							}

							// PendingTypeName holds the name of a type whose closing brace was
							// just seen. Any line other than a field declaration drops it, so only
							// a directly following declarator line can use it.
							if (lineType != LineType.FieldDeclaration)
							{
								lineConverterFields.PendingTypeName = "";
							}

							// Declaration kinds either return at once (Write or Skip) or break, so
							// the shared conversions below still run on the header or field line.
							switch (lineType)
							{
								case LineType.APIDeclaration:
								case LineType.FunctionPointer:
								case LineType.DeclspecProperty:
								case LineType.AbstractMethodHeader:
								case LineType.MethodHeader:
								case LineType.MethodHeaderDeclaration:
									// Any of these marks that a declaration has been written,
									// which changes how a later namespace writes its package
									// statement.
									declarationWritten = true;

									// Declarations that must not be converted are written as
									// IsSkippedDeclaration left them.
									if (CodeConversions.IsSkippedDeclaration(ref codeLine, codeLinesFromStatements, lineNum))
									{
										return LineResult.Write;
									}

									// Template parameters stored by a preceding template line are
									// handed to the class context once and then cleared, so they
									// apply to this header only.
									if (lineConverterFields.TemplateTypeParameters != null)
									{
										ClassAndNamespace.Current.SetTemplateParameters(lineConverterFields.TemplateTypeParameters);
										lineConverterFields.TemplateTypeParameters = null;
									}

									// ConvertMethodHeader may split the header into extra source
									// lines; they are inserted right after the current line and
									// converted in later iterations.
									List<string> additionalNewLinesToAddToSourceFile = new List<string>();
									ConvertMethodHeader(ref codeLine, lineConverterFields, ref lineType, wrapGlobalMembers, ref sbA, sb, codeLinesFromStatements, ref lineNum, ref index, isMethodDefinition, finalArrayPropertyLine, isFunctionPointer, ref comment, parameterReferenceVariableNames, referenceParameterNames, out bool methodHandled, out bool writeMethodLine, hungarianLtrs, additionalNewLinesToAddToSourceFile, out bool addEndif, typeStack, isFunctionPointerInMethod);

									// The new lines go in order at lineNum+1, lineNum+2, and so
									// on. The header line itself is dropped (Skip) and the
									// inserted lines take its place.
									if (additionalNewLinesToAddToSourceFile.Count > 0)
									{
										int insertOffset = 0;
										foreach (string additionalLine in additionalNewLinesToAddToSourceFile)
										{
											insertOffset++;
											codeLinesFromStatements.Insert(lineNum + insertOffset, additionalLine);
										}

										// With addEndif, an "#endif" goes after the closing brace
										// of the block that starts on the line after the header,
										// closing a conditional that the inserted lines opened.
										if (addEndif)
										{
											int closingBraceIndex = BlockSearch.FindClosingBraceLine(codeLinesFromStatements, lineNum + 1);
											if (closingBraceIndex > -1)
											{
												codeLinesFromStatements.Insert(closingBraceIndex + 1, "#endif");
											}
										}
										return LineResult.Skip;
									}

									// The header was fully handled, possibly already written to
									// the output; only pending messages are written, to sb.
									if (methodHandled)
									{
										MessageLog.Write(sb);
										return LineResult.Skip;
									}

									if (writeMethodLine)
									{
										return LineResult.Write;
									}
									break;

								// Type headers always write to the main builder, reset the
								// per-line state and push a class or interface block in
								// ConvertTypeHeader.
								case LineType.ClassHeader:
								case LineType.StructureHeader:
								case LineType.UnionHeader:
									sbA = sb;
									LineState.Clear();
									declarationWritten = true;
									ConvertTypeHeader(ref codeLine, lineConverterFields, lineType, codeLinesFromStatements, lineNum);

									// With the option on, the header's trailing comment names the
									// included file the type came from (top of typeStack).
									if (Options.Preprocessor.ShowTypeOrigins && typeStack.Count > 0)
									{
										comment = "Type originates from: " + typeStack.Peek();
									}
									break;

								// From here until the enum's closing brace, lines go to
								// EnumConverter (checked at 373).
								case LineType.EnumHeader:
									sbA = sb;
									declarationWritten = true;
									lineConverterFields.InsideEnum = true;
									lineConverterFields.EnumConverter.ConvertHeader(ref codeLine, lineConverterFields, ref comment, typeStack);
									break;

								// Java has no using-declarations for changing member access, so
								// the line is commented out with a message.
								case LineType.AccessRedeclaration:
									MessageLog.Add(Messages.AccessDeclarations);
									codeLine = Comments.CommentOut(codeLine);
									return LineResult.Write;

								// Field declarations at file scope can be wrapped in a globals
								// class, and static and an access modifier are added for Java.
								case LineType.FieldDeclaration:
									declarationWritten = true;

									// A pending template declaration cannot apply to a variable;
									// it is discarded with a message.
									if (lineConverterFields.TemplateDeclaration.Length > 0)
									{
										lineConverterFields.TemplateDeclaration = "";
										MessageLog.Add(Messages.TemplateOnVariable);
									}

									// At class depth 0 the output is redirected into the globals
									// class. Inside a named namespace an unindented field gets one
									// indent unit so it sits inside that class.
									if (wrapGlobalMembers && ClassAndNamespace.Current.ClassDepth == 0 && !lineConverterFields.InsideInterface)
									{
										OutputState.BeginGlobalsClass(ref sbA);
										if (lineConverterFields.CurrentNamespace.Length > 0 && StringFunctions.GetIndent(codeLine).Length == 0)
										{
											codeLine = Indentation.Indent + codeLine;
										}
									}

									// extern variable declarations are commented out; the
									// definition elsewhere is what gets converted.
									if (StringFunctions.IndexOfCode(codeLine, CppKeywords.Extern, 0, false, true) > -1)
									{
										MessageLog.Add(Messages.ExternVariableDeclarations);
										codeLine = Comments.CommentOut(codeLine);
										return LineResult.Write;
									}

									// Whether static was present is recorded before
									// ConvertFieldDeclaration, which may add or drop it.
									bool hadStaticModifier = StringFunctions.IndexOfWord(codeLine, CppKeywords.Static, 0, true) > -1;
									isFieldDeclaration = true;
									DeclarationConversions.ConvertFieldDeclaration(ref codeLine, codeLinesFromStatements, lineNum, ref index, ClassAndNamespace.Current.CurrentClassName(), lineConverterFields.PendingTypeName, out pendingDeclaration, lineConverterFields.CurrentAccess, false, out _);

									// Fields written outside a class must be static in Java. For
									// example, "int count;" at file scope becomes "static int
									// count;" and then gets "public" from the next step.
									if (!hadStaticModifier && StringFunctions.IndexOfWord(codeLine, CppKeywords.Static, 0, true) == -1 && OutputState.IsOutsideClass(sbA))
									{
										codeLine = StringFunctions.GetIndent(codeLine) + CppKeywords.Static + " " + codeLine.TrimStart();
									}

									// Outside a class, fields are made public; inside a class they
									// take the current access section.
									if (OutputState.IsOutsideClass(sbA))
									{
										CodeConversions.AddAccessModifier(ref codeLine, CppKeywords.Public, ClassAndNamespace.Current.InStruct, false);
									}
									else
									{
										CodeConversions.AddAccessModifier(ref codeLine, lineConverterFields.CurrentAccess, ClassAndNamespace.Current.InStruct, false);
									}

									lineConverterFields.PendingTypeName = "";
									break;

								// Java has no namespace aliases. The alias line is commented out,
								// and later uses of the alias in the remaining lines are replaced
								// with the aliased name.
								case LineType.NamespaceAlias:
									sbA = sb;
									MessageLog.Add(Messages.NoEquivalentToNamespaceAliases);
									codeLine = Comments.CommentOut(codeLine);

									// The '=' is searched for in the already commented-out line;
									// the alias is the word before it, and the aliased namespace
									// is the text after it without the trailing ';'.
									int equalsIndex = codeLine.IndexOf('=');
									if (equalsIndex > -1)
									{
										string alias = Identifiers.GetWordBefore(codeLine, equalsIndex - 1);
										string aliasedNamespace = codeLine.Substring(equalsIndex + 1).TrimEnd(';').Trim();

										// Every later line in the list is rewritten, not just
										// those up to the end of the current scope.
										for (int aliasLineIndex = lineNum + 1; aliasLineIndex < codeLinesFromStatements.Count; aliasLineIndex++)
										{
											string aliasLine = codeLinesFromStatements[aliasLineIndex].TrimEnd();
											// Blank lines and lines that start with a comment
											// marker are left untouched; a trailing comment is
											// split off and re-attached so it is not rewritten.
											if (aliasLine.Length != 0 && !StringExtensions.StartsWithOrdinal(aliasLine.TrimStart(), Comments.CommentMarker))
											{
												Comments.SplitComment(ref aliasLine, out string aliasLineComment);

												int aliasIndex = -1;
												// The search resumes one past each hit; after a
												// replacement it resumes past the inserted text.
												while ((aliasIndex = StringFunctions.IndexOfWord(aliasLine, alias, aliasIndex + 1, true)) > -1)
												{
													// Only an alias followed by '.' is replaced. With
													// alias "ns" and aliased namespace "a.b", "ns.f();"
													// becomes "a::b.f();": the hit at 0 is replaced with
													// "a::b", aliasIndex moves to 3, and the next search
													// starts at 4.
													if (aliasIndex + alias.Length < aliasLine.Length && aliasLine[aliasIndex + alias.Length] == '.')
													{
														string replacementNamespace = aliasedNamespace.Replace(".", "::");
														aliasLine = StringFunctions.ReplaceAt(aliasLine, aliasIndex, alias.Length, replacementNamespace);
														aliasIndex += replacementNamespace.Length - 1;
													}
												}

												if (aliasLineComment.Length > 0)
												{
													aliasLine = aliasLine + " " + Comments.CommentMarker + aliasLineComment;
												}

												// The rewritten line replaces the list entry, so the
												// alias is already gone when the loop reaches it.
												codeLinesFromStatements[aliasLineIndex] = aliasLine;
											}
										}
									}
									return LineResult.Write;

								// Namespaces are not written as code. A named namespace pushes a
								// NamespaceBlock and turns into a Java package, while an anonymous
								// one has its braces removed.
								case LineType.NamespaceStatement:
									sbA = sb;
									lineConverterFields.CurrentNamespace = LineClassifier.GetNamespaceName(codeLine);

									// An anonymous namespace has an empty name. Its opening and
									// closing brace lines are set to "ignore", so its members are
									// converted as if they were in the enclosing scope.
									if (lineConverterFields.CurrentNamespace.Length == 0)
									{
										int openBraceIndex = LineSearch.NextNonBlankLineIndex(codeLinesFromStatements, lineNum + 1, true);
										if (openBraceIndex > -1 && StringFunctions.StartsWithCode(codeLinesFromStatements[openBraceIndex], 0, '{', true))
										{
											int closeBraceIndex = BlockSearch.FindClosingBraceLine(codeLinesFromStatements, openBraceIndex);
											if (closeBraceIndex > -1)
											{
												codeLinesFromStatements[openBraceIndex] = "ignore";
												codeLinesFromStatements[closeBraceIndex] = "ignore";
											}
										}
									}
									else
									{
										// A namespace with no real content is turned entirely into
										// "ignore" lines and produces nothing.
										if (IgnoreEmptyNamespace(codeLinesFromStatements, lineNum))
										{
											return LineResult.Skip;
										}

										lineConverterFields.Blocks.Push(new CodeBlock(BlockType.NamespaceBlock));
										ClassAndNamespace.Current.EnterNamespace(lineConverterFields.CurrentNamespace);

										// Registers the package in dotted form, such as "a::b" as
										// "a.b".
										if (Options.Output.RegisterPackages)
										{
											TypeRenames.AddPackage(ClassAndNamespace.Current.PackageName.Replace("::", "."));
										}

										// After earlier declarations, a new package statement is
										// written inline where the namespace starts, but only if
										// its first member is not itself a nested namespace.
										if (declarationWritten)
										{
											int packageBraceIndex = LineSearch.NextNonBlankLineIndex(codeLinesFromStatements, lineNum + 1, true);
											if (packageBraceIndex > -1 && StringFunctions.StartsWithCode(codeLinesFromStatements[packageBraceIndex], 0, '{', true))
											{
												int firstMemberIndex = LineSearch.NextNonBlankLineIndex(codeLinesFromStatements, packageBraceIndex + 1, true);
												if (firstMemberIndex > -1 && !StringFunctions.StartsWithCode(codeLinesFromStatements[firstMemberIndex], 0, "namespace ", true, true, true))
												{
													// Makes sure the package statement starts on a fresh
													// line, with one blank line before it.
													if (!StringExtensions.EndsWithOrdinal(sbA.ToString(), "\r\n"))
													{
														sbA.Append("\r\n");
													}

													// Several packages in one output file need
													// separating; the message asks for this one to be
													// saved elsewhere.
													if (App.IsFileConversion && Options.Output.PromptSeparatePackageFiles)
													{
														MessageLog.Add(Messages.FollowingPackageShouldBeSavedToSeparateFile);
														MessageLog.Write(sbA);
													}

													sbA.Append("\r\npackage " + ClassAndNamespace.Current.PackageName + ";\r\n");
													AppendParentPackageImports(sbA);
													AppendStaticImports(sbA, lineConverterFields);
												}
											}
										}
										else
										{
											// No declaration written yet: the name is collected,
											// and all names are joined into the single package
											// line at the top after the loop.
											AppendParentPackageImports(sbA);
											namespacesReverse.Push(lineConverterFields.CurrentNamespace.Replace("::", "."));
										}

										// If the namespace body is indented deeper than the
										// namespace line by at least one indent unit, one unit is
										// removed from every line between its braces. For example,
										// members at 4 spaces under a namespace at column 0 move
										// to column 0 when the indent unit is 4 spaces.
										int namespaceOpenBraceIndex = LineSearch.NextNonBlankLineIndex(codeLinesFromStatements, lineNum + 1, true);
										if (namespaceOpenBraceIndex > -1 && StringFunctions.StartsWithCode(codeLinesFromStatements[namespaceOpenBraceIndex], 0, '{', true))
										{
											int firstNamespaceLineIndex = LineSearch.NextNonBlankLineIndex(codeLinesFromStatements, namespaceOpenBraceIndex + 1, true);
											if (firstNamespaceLineIndex > -1)
											{
												int memberIndentLength = StringFunctions.GetIndent(codeLinesFromStatements[firstNamespaceLineIndex]).Length;
												if (memberIndentLength > StringFunctions.GetIndent(codeLine).Length && memberIndentLength >= Indentation.Indent.Length)
												{
													int namespaceCloseBraceIndex = BlockSearch.FindClosingBraceLine(codeLinesFromStatements, namespaceOpenBraceIndex);
													if (namespaceCloseBraceIndex > -1)
													{
														for (int unindentIndex = namespaceOpenBraceIndex + 1; unindentIndex < namespaceCloseBraceIndex; unindentIndex++)
														{
															string unindentLine = codeLinesFromStatements[unindentIndex];
															unindentLine = StringFunctions.RemoveIndent(unindentLine, Indentation.Indent.Length);
															codeLinesFromStatements[unindentIndex] = unindentLine;
														}
													}
												}
											}
										}
									}
									return LineResult.Skip;

								// The line type was not recognized. A line that still looks like a
								// method definition is treated as an unknown-format method and
								// opens a method block; anything else is written with a message.
								default:
									if (BlockSearch.IsMethodDefinition(codeLine, codeLinesFromStatements, lineNum))
									{
										lineConverterFields.InsideMethod = true;
										lineConverterFields.Blocks.Push(new CodeBlock(BlockType.MethodBlock));
										MessageLog.Add(Messages.MethodFormatNotRecognized);
										return LineResult.Write;
									}

									MessageLog.Add(Messages.StatementNotRecognized);
									return LineResult.Write;
							}
						}

						// Statements: control-flow headers push blocks, declarations are
						// converted, and the remaining text goes through the expression converters
						// below.
						if (lineType == LineType.Other)
						{
							lineConverterFields.PendingTypeName = "";

							// Statements that a helper handles completely are written without
							// further conversion.
							if (CodeConversions.IsHandledStatement(ref codeLine, lineConverterFields.InsideMethod, codeLinesFromStatements, lineNum))
							{
								return LineResult.Write;
							}

							// Local variable declarations; forms with no Java equivalent (extern,
							// data-member pointers, rvalue references) are flagged before
							// conversion.
							if (lineConverterFields.InsideMethod && LineSearch.IsVariableDeclaration(codeLine, out bool isDataMemberPointer, out bool isRValueReference))
							{
								if (StringFunctions.IndexOfCode(codeLine, CppKeywords.Extern, 0, false, true) > -1)
								{
									MessageLog.Add(Messages.ExternVariableDeclarations);
									codeLine = Comments.CommentOut(codeLine);
									return LineResult.Write;
								}
								if (isDataMemberPointer)
								{
									MessageLog.Add(Messages.DataMemberPointer);
									codeLine = Comments.CommentOut(codeLine);
									return LineResult.Write;
								}
								// An rvalue reference declaration is written with a message but
								// not commented out.
								if (isRValueReference)
								{
									MessageLog.Add(Messages.RValueReference);
									return LineResult.Write;
								}

								// The declaration is converted with the current block depth;
								// pendingDeclaration is used later by ApplyPendingDeclaration.
								DeclarationConversions.ConvertLocalDeclaration(ref codeLine, codeLinesFromStatements, lineNum, ref index, true, lineConverterFields.Blocks.Count, out pendingDeclaration);
								isLocalDeclaration = true;
							}
							else if (StatementTests.IsIfStatement(codeLine))
							{
								// Each control statement sets InsideMethod, so a fragment that
								// begins outside a method still treats the following lines as
								// statements (see the check at 405).
								lineConverterFields.InsideMethod = true;
								// Braces are added around an unbraced body first, so the block
								// pushed below gets a matching closing brace.
								StatementTests.EnsureBraces(codeLinesFromStatements, lineNum);
								// If the if header has a statement on the same line, the list is
								// rewritten to split it off. The cursor steps back so the
								// rewritten line at this index is read again.
								LineClassifier.SplitTrailingStatement(codeLine, codeLinesFromStatements, lineNum, StatementKind.IfBlock, out bool ifWasSplit);
								if (ifWasSplit)
								{
									// lineNum 10 becomes 9; the loop's increment brings it back to
									// 10, and the split line is converted from the start.
									lineNum--;
									return LineResult.Skip;
								}
								// The IfBlock waits for its opening brace; ConvertBraceLine opens
								// it when the "{" line arrives.
								lineConverterFields.Blocks.Push(new CodeBlock(BlockType.IfBlock));
							}
							else if (StatementTests.IsElseIfStatement(codeLine))
							{
								lineConverterFields.InsideMethod = true;
								LineClassifier.SplitTrailingStatement(codeLine, codeLinesFromStatements, lineNum, StatementKind.ElseIfBlock, out bool elseIfWasSplit);
								if (elseIfWasSplit)
								{
									lineNum--;
									return LineResult.Skip;
								}
								lineConverterFields.Blocks.Push(new CodeBlock(BlockType.ElseIfBlock));
							}
							else if (StatementTests.IsForStatement(codeLine))
							{
								// For loops may become Java for-each loops; in that case
								// forEachLine replaces the header text.
								lineConverterFields.InsideMethod = true;
								StatementTests.EnsureBraces(codeLinesFromStatements, lineNum);
								DeclarationConversions.ConvertForLoop(ref codeLine, codeLinesFromStatements, lineNum, ref index, sb, lineConverterFields, out pendingDeclaration, out bool isForEachLoop, out string forEachLine);
								LoopConversions.ConvertForBody(ref codeLine, codeLinesFromStatements, lineNum, isForEachLoop);
								if (isForEachLoop)
								{
									codeLine = forEachLine;
								}
								// The loop block is pushed only after the header conversion, so
								// helpers called above still see the enclosing block on top.
								CodeBlock forBlock = new CodeBlock(BlockType.ForBlock);
								lineConverterFields.Blocks.Push(forBlock);
							}
							else if (StatementTests.IsWhileStatement(codeLine, out bool isWhileStart, out bool isDoWhileClose))
							{
								lineConverterFields.InsideMethod = true;
								// A "while" can open a loop or close a do-while; IsWhileStatement
								// tells the two apart.
								if (isWhileStart)
								{
									LineClassifier.SplitTrailingStatement(codeLine, codeLinesFromStatements, lineNum, StatementKind.WhileBlock, out bool whileWasSplit);
									if (whileWasSplit)
									{
										lineNum--;
										return LineResult.Skip;
									}

									LoopConversions.ConvertWhile(ref codeLine, codeLinesFromStatements, lineNum);
									if (StringExtensions.EndsWithChar(codeLine, ';'))
									{
										// A loop with an empty body, such as "while (busy());",
										// becomes the header "while (busy())" plus a new line
										// holding ";" one indent unit deeper, which EnsureBraces
										// can then wrap.
										codeLinesFromStatements.Insert(lineNum + 1, StringFunctions.GetIndent(codeLine) + Indentation.Indent + ";");
										codeLine = codeLine.TrimEnd(';');
									}
									StatementTests.EnsureBraces(codeLinesFromStatements, lineNum);
									lineConverterFields.Blocks.Push(new CodeBlock(BlockType.WhileBlock));
								}
								else if (isDoWhileClose && lineConverterFields.Blocks.Count > 0 && lineConverterFields.Blocks.Peek().Type == BlockType.DoWhileBlock)
								{
									// Only a while whose innermost block is a do-while closes that
									// block, and only after the line has been written (see 214).
									isDoWhileEnd = true;
								}
							}
							else if (StringFunctions.StartsWithCode(codeLine, 0, CppKeywords.Catch, true, false, true))
							{
								// "catch(...)" and "catch (...)" both match once whitespace is
								// removed; they become a catch of java.lang.Exception named e.
								if (StringExtensions.RemoveWhitespace(codeLine) == CppKeywords.Catch + "(...)")
								{
									codeLine = StringFunctions.GetIndent(codeLine) + CppKeywords.Catch + " (java.lang.Exception e)";
								}
								else
								{
									int openParenIndex = codeLine.IndexOf('(');
									if (openParenIndex > -1)
									{
										int closeParenIndex = Brackets.FindClosingParenthesis(codeLine, openParenIndex);
										if (closeParenIndex > -1)
										{
											// Trailing '&', '*' and spaces are trimmed from the
											// parenthesized text. "MyError&" becomes "MyError"
											// and, having no space, is put back as is.
											string exceptionDeclaration = Brackets.GetTextBetween(codeLine, openParenIndex, closeParenIndex).TrimEnd('&', '*', ' ');
											// A declaration with a type and a name is converted
											// like a local declaration and put back inside the
											// parentheses without its ';'.
											if (exceptionDeclaration.IndexOf(' ') > -1)
											{
												string declarationStatement = exceptionDeclaration + ";";
												DeclarationConversions.ConvertLocalDeclaration(ref declarationStatement, codeLinesFromStatements, lineNum, ref index, false, lineConverterFields.Blocks.Count, out pendingDeclaration);
												codeLine = StringFunctions.ReplaceAt(codeLine, openParenIndex + 1, closeParenIndex - openParenIndex - 1, declarationStatement.TrimEnd(';'));
											}
											else
											{
												codeLine = StringFunctions.ReplaceAt(codeLine, openParenIndex + 1, closeParenIndex - openParenIndex - 1, exceptionDeclaration);
											}
										}
									}
								}
								// The catch block is pushed for every catch line, whichever form
								// it took above.
								lineConverterFields.Blocks.Push(new CodeBlock(BlockType.CatchBlock));
							}
							else if (StringFunctions.StartsWithCode(codeLine, 0, "__except", true, true, true))
							{
								// __except blocks are written with a message; the ExceptBlock is
								// opened by the next "{" without going through the normal block
								// rules.
								MessageLog.Add(Messages.ExceptBlocks);
								lineConverterFields.Blocks.Push(new CodeBlock(BlockType.ExceptBlock));
								return LineResult.Write;
							}
							else if (StringFunctions.StartsWithCode(codeLine, 0, CppKeywords.Case, true, false, true))
							{
								lineConverterFields.InsideMethod = true;
								JavaConversions.ConvertCaseLabel(ref codeLine);
								if (lineConverterFields.Blocks.Count > 0)
								{
									// The enclosing block may convert the case label itself, for
									// example for a switch over converted values, and the line is
									// then written at once.
									lineConverterFields.Blocks.Peek().ConvertCaseLabel(ref codeLine, out bool caseLabelConverted);
									if (caseLabelConverted)
									{
										return LineResult.Write;
									}
								}
							}
							else if (StringFunctions.StartsWithCode(codeLine, 0, CppKeywords.Switch, true, false, true))
							{
								// A trailing statement on the switch line is split off as for if
								// and while; the switch block then converts its own header.
								lineConverterFields.InsideMethod = true;
								LineClassifier.SplitTrailingStatement(codeLine, codeLinesFromStatements, lineNum, StatementKind.SwitchBlock, out bool switchWasSplit);
								if (switchWasSplit)
								{
									lineNum--;
									return LineResult.Skip;
								}
								CodeBlock switchBlock = new CodeBlock(BlockType.SwitchBlock);
								lineConverterFields.Blocks.Push(switchBlock);
								switchBlock.ConvertSwitchStatement(ref codeLine);
							}
							else if (StringExtensions.RemoveWhitespace(codeLine) == CppKeywords.Default + ":")
							{
								lineConverterFields.InsideMethod = true;
							}
							else if (LineClassifier.IsCompoundStatement(codeLine))
							{
								// A compound statement is split into several lines in the list,
								// and the current line is dropped so the split lines are converted
								// in later iterations.
								StatementTests.SplitCompoundStatement(ref codeLine, codeLinesFromStatements, lineNum);
								return LineResult.Skip;
							}
							else if (StringFunctions.EndsWithCode(codeLine, -1, ':', true) || StringFunctions.StartsWithCode(codeLine, 0, CppKeywords.Goto + " ", true, true, true))
							{
								// Labels and goto have no Java equivalent; the line is written
								// with a message.
								MessageLog.Add(Messages.NoGotosOrLabels);
								return LineResult.Write;
							}

							// Qualifiers naming the current namespace and class are removed, so
							// "Ns::Cls::f()" inside Cls reads as "f()".
							CodeConversions.RemoveQualifier(ref codeLine, ClassAndNamespace.Current.NamespaceQualifier);
							CodeConversions.RemoveQualifier(ref codeLine, ClassAndNamespace.Current.ClassQualifier);

							// A lock statement opens a ConvertedLockBlock, whose brace handling
							// follows the usual block rules.
							if (CodeConversions.IsLockStatement(ref codeLine, codeLinesFromStatements, lineNum))
							{
								lineConverterFields.Blocks.Push(new CodeBlock(BlockType.ConvertedLockBlock));
								return LineResult.Write;
							}

							// Applies any declaration text the local or for-loop conversion left
							// pending before casts and new-expressions are converted.
							OutputState.ApplyPendingDeclaration(ref codeLine, pendingDeclaration);
							CodeConversions.ConvertCasts(ref codeLine, false);
							CodeConversions.ConvertNewExpressions(ref codeLine);

							// Statements with no Java equivalent are dropped completely.
							if (CodeConversions.IsRemovedStatement(codeLine, codeLinesFromStatements, lineNum))
							{
								return LineResult.Skip;
							}

							CodeConversions.ConvertDeleteStatements(ref codeLine);
							CodeConversions.ConvertPointerOperators(ref codeLine);

							// A special statement the helper writes itself is not written again.
							MiscConversions.ConvertSpecialStatement(ref codeLine, sbA, codeLinesFromStatements, lineNum, isLocalDeclaration, isDoWhileEnd, ref index, out bool statementHandled);
							if (statementHandled)
							{
								return LineResult.Skip;
							}

							MiscConversions.ConvertStreams(ref codeLine);

							DeclarationConversions.ConvertArrayDeclarations(ref codeLine);
							DeclarationConversions.ConvertVectorDeclarations(ref codeLine);
							DeclarationConversions.ConvertMapDeclarations(ref codeLine);

							LineClassifier.CheckLine(codeLine);

							CodeConversions.ConvertArrays(ref codeLine);
							CodeConversions.ConvertStringOperations(ref codeLine);

							// Methods whose return was changed by parameter conversion have their
							// return statements rewritten here; SpecialReturnHandled is updated by
							// ref.
							if (lineConverterFields.MethodHasSpecialReturn)
							{
								CodeConversions.ConvertReturnStatement(ref codeLine, sbA, ref lineConverterFields.SpecialReturnHandled, out bool returnConverted);

								if (returnConverted)
								{
									return LineResult.Write;
								}
							}
						}

						// Macro replacement is skipped for some line types; field declarations are
						// flagged so the replacement can treat them as declarations.
						if (!LineClassifier.IsExcludedFromMacroReplacement(lineType))
						{
							Macros.ReplaceMacros(ref codeLine, isFieldDeclaration);
						}

						// Property syntax is converted for statements, method headers and fields;
						// the header flag tells the converter which form it is.
						if (lineType == LineType.Other || lineType == LineType.MethodHeader || lineType == LineType.FieldDeclaration)
						{
							PropertyConversions.ConvertProperty(ref codeLine, lineType == LineType.MethodHeader, lineConverterFields.CurrentNamespace, "");
						}

						// Return values are converted with the method's ReturnConversion. For
						// "return x + 1;", returnValue is "x + 1", and the line is rebuilt as
						// indent + "return " + the converted value + ";".
						if (lineType == LineType.Other && StringFunctions.StartsWithCode(codeLine, 0, CppKeywords.Return, true, false, true) && lineConverterFields.MethodReturnConversion != null)
						{
							int returnIndex = StringExtensions.IndexOfOrdinal(codeLine, CppKeywords.Return);
							if (returnIndex > -1)
							{
								string returnValue = codeLine.Substring(returnIndex + CppKeywords.Return.Length).TrimStart().TrimEnd(';', ' ');

								if (lineConverterFields.MethodReturnConversion.ConvertReturnValue(ref returnValue, false))
								{
									codeLine = StringFunctions.GetIndent(codeLine) + CppKeywords.Return + " " + returnValue + ";";
								}
							}
						}

						// Operators, file-scope variables and this references are converted for
						// every line type that reaches this point.
						CodeConversions.ConvertOperators(ref codeLine);

						GenericConversions.ConvertFileScopeVariables(ref codeLine, definedFileScopeVariables);
						GenericConversions.ConvertThisReferences(ref codeLine, CppKeywords.This);

						// Generics, diagnostics recording, exceptions and general statement
						// conversion run only on statements and fields, not on headers.
						if (lineType == LineType.Other || lineType == LineType.FieldDeclaration)
						{
							GenericConversions.ConvertGenerics(ref codeLine);

							// Diagnostics are recorded only for file conversions; statement counts
							// are kept for statements only.
							if (App.IsFileConversion)
							{
								Diagnostics.RecordLine(codeLine);
								Diagnostics.RecordTypes(codeLine);

								if (lineType == LineType.Other)
								{
									Diagnostics.RecordStatements(codeLine);
								}
							}

							MiscConversions.ConvertExceptions(ref codeLine);
							CodeConversions.ConvertStatement(ref codeLine, ClassAndNamespace.Current.CurrentTypeName, lineConverterFields.IsStaticMethod, "", isLocalDeclaration | isFieldDeclaration);
							CodeConversions.ConvertStatementEnd(ref codeLine, lineConverterFields.IsStaticMethod);
						}

						// First pass of qualified and member reference conversion, run only when
						// the registry knows static members. The second pass at 1022 runs later,
						// after references, null checks and array conversion.
						if (lineType == LineType.Other || lineType == LineType.FieldDeclaration)
						{
							if (TypeRegistry.Instance.HasStaticMembers)
							{
								// A line reduced to "ignore" by qualified-name conversion is
								// dropped.
								ConvertQualifiedReferences(ref codeLine, lineType, isLocalDeclaration, codeLinesFromStatements, ref index, out bool ignoreQualifiedLine, true);
								if (ignoreQualifiedLine)
								{
									return LineResult.Skip;
								}

								// Member references are not rewritten inside interfaces or in
								// field declarations.
								if (!lineConverterFields.InsideInterface && lineType == LineType.Other)
								{
									ConvertMemberReferences(ref codeLine, lineType, isLocalDeclaration, sbA, codeLinesFromStatements, lineNum, ref index, localVariableDepths, definedFileScopeVariables, true, lineConverterFields);
								}
							}
						}

						CodeConversions.ConvertLiterals(ref codeLine);

						if (lineType == LineType.Other || lineType == LineType.FieldDeclaration)
						{
							JavaConversions.ConvertStringCalls(ref codeLine);
							JavaConversions.ConvertCharCalls(ref codeLine);
							JavaConversions.ConvertMathCalls(ref codeLine);
						}

						// Inside a class, each namespace-level property is converted wherever it
						// follows the keyword this, once for every this in the line.
						if (ClassAndNamespace.Current.ClassDepth > 0)
						{
							List<NamespaceProperty> namespaceProperties = ClassAndNamespace.Current.NamespaceProperties;
							if (namespaceProperties != null)
							{
								foreach (NamespaceProperty namespaceProperty in namespaceProperties)
								{
									int thisIndex = -1;
									// The search resumes one past each hit. Cancel is checked on
									// every step so a long line cannot hold the loop after the
									// user cancels.
									while ((thisIndex = StringFunctions.IndexOfWord(codeLine, CppKeywords.This, thisIndex + 1, true)) > -1)
									{
										if (App.Canceled)
										{
											return LineResult.Cancel;
										}

										PropertyAccessConversions.ConvertPropertyAccess(ref codeLine, thisIndex + CppKeywords.This.Length, namespaceProperty.Name, "get", "set");
									}
								}
							}
						}

						// Second reference pass: local arrays, qualified names and reference
						// parameters are converted after the statement-level conversions above.
						if (lineType == LineType.Other || lineType == LineType.FieldDeclaration)
						{
							ArrayConversions.ConvertLocalArrays(ref codeLine, lineConverterFields.MethodName, hungarianLtrs);

							// A line reduced to "ignore" here is also dropped.
							ConvertQualifiedReferences(ref codeLine, lineType, isLocalDeclaration, codeLinesFromStatements, ref index, out bool ignoreConvertedLine, false);
							if (ignoreConvertedLine)
							{
								return LineResult.Skip;
							}

							if (lineType == LineType.Other)
							{
								// Uses of by-reference parameters collected from the method header
								// are rewritten in statements only.
								JavaConversions.ConvertReferenceParameters(ref codeLine, referenceParameterNames);
							}

							CodeConversions.ConvertReferences(ref codeLine);
							CodeConversions.ConvertNullChecks(ref codeLine);

							if (!lineConverterFields.InsideInterface && lineType == LineType.Other)
							{
								ConvertMemberReferences(ref codeLine, lineType, isLocalDeclaration, sbA, codeLinesFromStatements, lineNum, ref index, localVariableDepths, definedFileScopeVariables, false, lineConverterFields);
							}

							JavaConversions.ConvertIncrementOperators(ref codeLine);
							CodeConversions.ConvertCalls(ref codeLine);
							MiscConversions.ConvertThrows(ref codeLine);
						}

						// Inline calls depend on whether the current method was marked inline.
						CodeConversions.ConvertInlineCalls(ref codeLine, lineConverterFields.InlineMethodFound);
						MiscConversions.ConvertConstants(ref codeLine);

						if (lineType == LineType.Other || lineType == LineType.FieldDeclaration)
						{
							JavaConversions.ConvertBoolExpressions(ref codeLine);
						}

						if (lineType == LineType.Other)
						{
							JavaConversions.ConvertPrintCalls(ref codeLine);
							CodeConversions.ConvertLibraryCalls(ref codeLine);

							// A delegate written to the output by the helper is not written again.
							if (MiscConversions.TryConvertDelegate(ref codeLine, sbA))
							{
								return LineResult.Skip;
							}

							DeclarationConversions.ConvertSmartPointers(ref codeLine);

							// A statement the helper turned into a commented-out line is written
							// without the remaining conversions.
							if (CodeConversions.IsCommentedOutStatement(ref codeLine))
							{
								return LineResult.Write;
							}

							JavaConversions.ConvertAssertions(ref codeLine);
						}

						if (lineType == LineType.Other || lineType == LineType.FieldDeclaration)
						{
							JavaConversions.ConvertComparisons(ref codeLine);
							JavaConversions.ConvertCasting(ref codeLine);
						}

						// Only applies when the top block is an else-if still waiting for its
						// opening brace and this line starts with "if". The else-if becomes an
						// opened else block, and the new if is pushed inside it.
						if (lineType == LineType.Other && lineConverterFields.Blocks.Count > 0 && lineConverterFields.Blocks.Peek().Type == BlockType.ElseIfBlock && lineConverterFields.Blocks.Peek().Status == BlockStatus.WaitingForOpeningBrace && StringExtensions.StartsWithOrdinal(codeLine.TrimStart(), "if"))
						{
							// an "else if" followed by an "if" on the next line
							lineConverterFields.Blocks.Peek().ConvertToElse();
							lineConverterFields.Blocks.Peek().Open();
							lineConverterFields.Blocks.Push(new CodeBlock(BlockType.IfBlock));
						}
					}

					// Character literals, template arguments, type names, renames and keywords are
					// converted for every line that gets this far, including headers.
					CodeConversions.ConvertCharacterLiterals(ref codeLine);
					DeclarationConversions.ConvertTemplateArguments(ref codeLine);
					JavaConversions.ConvertTypeNames(ref codeLine);

					// Output that uses the package-qualified pair/tuple helper class records the
					// PairTuple dependency.
					if (StringExtensions.IndexOfOrdinal(codeLine, HelperClassesCPlusToJava.PairTupleClassNamePackageQualified) > -1)
					{
						Dependencies.Add(DependencyType.PairTuple);
					}

					TypeRenames.ApplyRenames(ref codeLine);
					JavaConversions.ConvertKeywords(ref codeLine);

					// Everything that reaches the end is written by the loop.
					return LineResult.Write;
				}
			}
			catch (Exception ex)
			{
				// An exception is logged into the output and the loop continues with the next
				// line, so one bad line does not stop the conversion.
				MessageLog.LogException(sbA, isLineConverter, ex);
			}
		} // while not at end of code array

		// Package name for the top of the file, used only by full conversions.
		string copyPackageName = "";

		if (!isLineConverter)
		{
			if (namespacesReverse.Count > 0)
			{
				// Names were pushed outermost first, so the first pop is the innermost. Pushing
				// "a" then "b" pops "b" and then "a", giving "a.b".
				while (namespacesReverse.Count > 0)
				{
					if (copyPackageName.Length == 0)
					{
						copyPackageName = namespacesReverse.Pop();
					}
					else
					{
						copyPackageName = namespacesReverse.Pop() + "." + copyPackageName;
					}
				}
			}
			else if (Options.Output.DefaultPackage.Length > 0)
			{
				// Without collected namespaces, the configured default package is used if one is
				// set.
				copyPackageName = Options.Output.DefaultPackage;
			}

			// Flushes any directive or message lines still queued after the last input line.
			if (packageAndImportStaticList.Count > 0)
			{
				CodeConversions.FlushPendingLines(packageAndImportStaticList, sbA, OutputState.IsOutsideClass(sbA), ref commentCount);
			}
		}

		if (timingEnabled)
		{
			ConversionTimer.LogElapsed(fileBeingConverted, Environment.TickCount - startTime, "MP");
		}

		// Fragment conversions return only the converted lines, without package or import
		// sections.
		if (isLineConverter)
		{
			return sb.ToString();
		}

		if (copyPackageName.Length > 0)
		{
			// With imports present a blank line separates the package line from them; without
			// imports the package line stands alone.
			if (importPackageAndStaticImportSections.Length > 0)
			{
				importPackageAndStaticImportSections.Insert(0, "package " + copyPackageName + ";" + "\r\n" + "\r\n");
			}
			else
			{
				importPackageAndStaticImportSections.Insert(0, "package " + copyPackageName + ";");
			}
		}

		// ImportTracker has collected the dependencies recorded per line; GetImports receives the
		// existing sections and returns the import text to add.
		string allClassDependencyImports = lineConverterFields.ImportTracker.GetImports(importPackageAndStaticImportSections);

		if (allClassDependencyImports.Length > 0)
		{
			// If the sections already contain import lines, the new imports follow directly;
			// otherwise a blank line separates them from the package line.
			if (importPackageAndStaticImportSections.Length > 0 && importPackageAndStaticImportSections.ToString().Contains("import "))
			{
				importPackageAndStaticImportSections.Append("\r\n" + allClassDependencyImports);
			}
			else
			{
				importPackageAndStaticImportSections.Append("\r\n" + "\r\n" + allClassDependencyImports);
			}
		}

		// The header block ends with a blank line, and leading line breaks of the body are trimmed
		// so only that one blank line separates them.
		if (importPackageAndStaticImportSections.Length > 0)
		{
			importPackageAndStaticImportSections.Append("\r\n" + "\r\n");

			if (sb.Length > 0)
			{
				return importPackageAndStaticImportSections.ToString() + sb.ToString().TrimStart('\r', '\n');
			}

			// If there is no body, a file conversion returns only the header; any other conversion
			// returns an empty string.
			if (App.IsFileConversion)
			{
				return importPackageAndStaticImportSections.ToString();
			}

			return "";
		}

		return sb.ToString();
	}

	/// <summary>
	/// Clears every per-method flag and list when a method or class body closes, so the next method
	/// starts clean. localVariableNames receives the list the caller names hungarianLtrs.
	/// </summary>
	private static void ResetMethodState(LineConverterFields lineConverterFields, List<string> localVariableNames, Dictionary<string, int> localVariableDepths, List<string> referenceParameterNames)
	{
		// The class context's method state and LineState are shared statics and are reset together
		// with the fields.
		ClassAndNamespace.Current.ClearMethodState();
		localVariableDepths.Clear();
		lineConverterFields.InsideMethod = false;
		lineConverterFields.MethodName = "";
		lineConverterFields.InlineMethodFound = false;
		lineConverterFields.IsConstMethod = false;
		lineConverterFields.IsStaticMethod = false;
		lineConverterFields.MethodHasSpecialReturn = false;
		lineConverterFields.SpecialReturnHandled = false;
		lineConverterFields.IsDestructor = false;
		lineConverterFields.MethodReturnConversion = null;
		localVariableNames.Clear();
		referenceParameterNames.Clear();
		LineState.Reset();
	}

	/// <summary>
	/// Treats a namespace as empty when the lines between the namespace line and its closing brace
	/// hold only blanks, braces, nested namespace lines or "ignore" markers.
	/// </summary>
	private static bool IgnoreEmptyNamespace(List<string> linesOfCode, int namespaceLineIndex)
	{
		// Returns false without changing anything when no closing brace line is found.
		int closingBraceIndex = BlockSearch.FindClosingBraceLine(linesOfCode, namespaceLineIndex);
		if (closingBraceIndex > -1)
		{
			bool hasContent = false;
			for (int i = namespaceLineIndex + 1; i < closingBraceIndex; i++)
			{
				// The brace tests compare trimmed text, but the "ignore" test compares the
				// untrimmed line.
				if (linesOfCode[i].Trim().Length > 0 && linesOfCode[i].Trim() != "{" && linesOfCode[i].Trim() != "}" && !StringFunctions.StartsWithCode(linesOfCode[i], 0, "namespace ", true, true, true) && linesOfCode[i] != "ignore")
				{
					hasContent = true;
					break;
				}
			}

			// Every line from the namespace line through its closing brace becomes "ignore", so
			// the main loop drops all of them, including any nested namespaces.
			if (!hasContent)
			{
				for (int i = namespaceLineIndex; i <= closingBraceIndex; i++)
				{
					linesOfCode[i] = "ignore";
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Rewrites member references in one statement by running the registry's converters in order:
	/// the current class, each base class (flagged true), then local, type and enum members. All
	/// converters get the same output builder and line list, so they may insert or write lines.
	/// </summary>
	private static void ConvertMemberReferences(ref string codeLine, LineType lineType, bool isLocalDeclaration, StringBuilder output, List<string> linesOfCode, int lineIndex, ref int index, Dictionary<string, int> localVariableDepths, Dictionary<string, List<int>> definedFileScopeVariables, bool firstPass, LineConverterFields lineConverterFields)
	{
		// Local and field declarations are marked so the converters know the line declares a name.
		bool isDeclaration = isLocalDeclaration || lineType == LineType.FieldDeclaration;

		TypeRegistry.Instance.ConvertMemberReferences(ref codeLine, ClassAndNamespace.Current.CurrentClassName(), false, localVariableDepths, output, linesOfCode, ref index, isDeclaration, definedFileScopeVariables, firstPass, lineConverterFields);

		// Base classes are searched only while inside a named class.
		if (ClassAndNamespace.Current.CurrentClassName().Length > 0)
		{
			HashSet<string> baseClassNames = TypeRegistry.Instance.BaseClassNames;
			if (baseClassNames != null)
			{
				foreach (string baseClassName in baseClassNames)
				{
					TypeRegistry.Instance.ConvertMemberReferences(ref codeLine, baseClassName, true, localVariableDepths, output, linesOfCode, ref index, isDeclaration, definedFileScopeVariables, firstPass, lineConverterFields);
				}
			}
		}

		TypeRegistry.Instance.ConvertLocalMemberReferences(ref codeLine, ClassAndNamespace.Current.CurrentClassName(), localVariableDepths, output, linesOfCode, ref index, isDeclaration, definedFileScopeVariables, firstPass, lineConverterFields);
		TypeRegistry.Instance.ConvertTypeMemberReferences(ref codeLine, ClassAndNamespace.Current.CurrentClassName(), ClassAndNamespace.Current.CurrentTypeName, localVariableDepths, output, linesOfCode, ref index, isDeclaration, definedFileScopeVariables, firstPass, lineConverterFields);
		TypeRegistry.Instance.ConvertEnumMemberReferences(ref codeLine, ClassAndNamespace.Current.CurrentClassName(), localVariableDepths, output, linesOfCode, ref index, isDeclaration, definedFileScopeVariables, firstPass, lineConverterFields);
	}

	/// <summary>
	/// Same order as ConvertMemberReferences but for qualified names: current class, base classes,
	/// local and static names, plus statement names for plain statements. ignoreLine reports that
	/// the line was reduced to "ignore".
	/// </summary>
	private static void ConvertQualifiedReferences(ref string codeLine, LineType lineType, bool isLocalDeclaration, List<string> linesOfCode, ref int index, out bool ignoreLine, bool firstPass)
	{
		bool isDeclaration = isLocalDeclaration || lineType == LineType.FieldDeclaration;

		TypeRegistry.Instance.ConvertQualifiedNames(ref codeLine, ClassAndNamespace.Current.CurrentClassName(), false, linesOfCode, ref index, isDeclaration, firstPass);

		if (ClassAndNamespace.Current.CurrentClassName().Length > 0)
		{
			HashSet<string> baseClassNames = TypeRegistry.Instance.BaseClassNames;
			if (baseClassNames != null)
			{
				foreach (string baseClassName in baseClassNames)
				{
					TypeRegistry.Instance.ConvertQualifiedNames(ref codeLine, baseClassName, true, linesOfCode, ref index, isDeclaration, firstPass);
				}
			}
		}

		TypeRegistry.Instance.ConvertQualifiedLocalNames(ref codeLine, ClassAndNamespace.Current.CurrentClassName(), linesOfCode, ref index, isDeclaration, firstPass);
		TypeRegistry.Instance.ConvertQualifiedStaticNames(ref codeLine, ClassAndNamespace.Current.CurrentClassName(), linesOfCode, ref index, isDeclaration, firstPass);

		// Statement-level qualified names are converted only for statements.
		if (lineType == LineType.Other)
		{
			TypeRegistry.Instance.ConvertQualifiedStatementNames(ref codeLine, linesOfCode, ref index, isLocalDeclaration, firstPass);
		}

		// Callers drop a line reduced to the sentinel.
		if (codeLine == "ignore")
		{
			ignoreLine = true;
			return;
		}

		ignoreLine = false;
	}

	/// <summary>
	/// Final pass over the converted Java lines.
	/// </summary>
	public static string ConvertCPlusCodeFinalPass(string codeBeingFinalPassConverted, string fileBeingConverted, bool isExpression = false)
	{
		int startTime = Environment.TickCount;

		StringBuilder sb = new StringBuilder();

		// For file conversions, method implementation tracking starts empty for each final pass.
		if (App.IsFileConversion)
		{
			MethodImplementations.Reset();
		}

		string inlineComment = "";
		// Carried from one line to the next: when ExtractInlineComment reports that a line ended
		// in a string, the next line is appended without a line break.
		bool previousLineWasString = false;

		// The final pass works on the Java text line by line. Each non-blank line with more than
		// one character goes through ConvertFinalPassLine, whose FinalPassStep decides whether it
		// is dropped, left as is or converted further. Shared steps then run and the line is
		// appended; pending method implementations can extend the list during the loop.
		List<string> stringsInLines = new List<string>(StringFunctions.GetLines(codeBeingFinalPassConverted));

		// Counts converted lines for the trial limit check; only non-comment lines reach the
		// increment.
		int convertedLineCount = 0;
		int lineNumber = -1;

		bool timingEnabled = ConversionTimer.Enabled;

		// The cursor; lineNumber is a second index that helpers may move by ref.
		int codeLinesFromStatementsIndex = -1;

		// For file conversions the loop keeps going past the last line while method
		// implementations are still pending. AppendPending adds them to stringsInLines, and the
		// next iteration picks them up.
		while (codeLinesFromStatementsIndex < stringsInLines.Count - 1 || App.IsFileConversion && MethodImplementations.HasPending)
		{
			if (App.Canceled) // if user canceled
			{
				return "";
			}

			if (codeLinesFromStatementsIndex < stringsInLines.Count - 1)
			{
				codeLinesFromStatementsIndex++;
				lineNumber = codeLinesFromStatementsIndex;
			}
			else if (App.IsFileConversion && codeLinesFromStatementsIndex == stringsInLines.Count - 1 && MethodImplementations.HasPending)
			{
				// The cursor stays on the last index, so the next iteration advances into the
				// lines just appended.
				MethodImplementations.AppendPending(stringsInLines, ref lineNumber);
				continue;
			}

			string finalLineConvert = stringsInLines[codeLinesFromStatementsIndex].TrimEnd('\r');

			// Lines marked "ignore" by the first pass produce no output.
			if (finalLineConvert == "ignore")
			{
				continue;
			}

			if (timingEnabled)
			{
				ConversionTimer.LogLine(finalLineConvert, "FinalPass", fileBeingConverted, false);
			}

			// Messages from the previous line are cleared so only this line's messages are written
			// with it.
			MessageLog.ClearLineMessages();

			// Set from previousLineWasString inside the local function; a true value appends this
			// line directly after the previous one.
			bool outputIsString = false;
			string finalCommentLocal = "";

			try
			{
				// Comment lines skip ConvertLine, usage tracking and multi-line handling and are
				// run through ConvertComment instead.
				bool isCommentLine = false;

				if (finalLineConvert.Trim().Length != 0)
				{
					FinalPassStep step = FinalPassStep.Convert;
					// Lines of one non-blank character, such as a lone "{" or "}", skip the
					// per-line conversion and only get ConvertLine and FinalizeLine.
					if (finalLineConvert.Trim().Length > 1)
					{
						step = ConvertFinalPassLine();
					}

					if (step == FinalPassStep.Continue)
					{
						continue;
					}
					if (step == FinalPassStep.Stop)
					{
						break;
					}
					// Convert is the default, so single-character lines reach this step too.
					if (step == FinalPassStep.Convert)
					{
						if (!isCommentLine)
						{
							Options.FinalPass.ConvertLine(ref finalLineConvert, stringsInLines, codeLinesFromStatementsIndex, false);
						}

						finalLineConvert = StringFunctions.FinalizeLine(finalLineConvert);
					}
				}

				// The length test skips lines too short to contain the global scope qualifier;
				// that qualifier followed by '.' is rewritten as "Globals.".
				if (finalLineConvert.IndexOf('.') > -1 && finalLineConvert.Length > "DorbevoGlobalScope".Length)
				{
					finalLineConvert = StringFunctions.ReplaceWord(finalLineConvert, "DorbevoGlobalScope.", "Globals.", true, true);
				}

				if (isCommentLine)
				{
					finalLineConvert = Options.FinalPass.ConvertComment(finalLineConvert);
				}

				// Declaration conversion runs on every line that gets here, comments included.
				DeclarationConversions.ConvertFinalPassDeclarations(ref finalLineConvert);

				if (!isCommentLine)
				{
					if (Options.FinalPass.TrackUsages)
					{
						Options.FinalPass.RecordUsages(finalLineConvert, stringsInLines, codeLinesFromStatementsIndex);
					}

					// A multi-line construct may consume this line (and move the cursor by ref);
					// skipLine means nothing is appended for it.
					Options.FinalPass.ConvertMultiLine(ref finalLineConvert, stringsInLines, ref codeLinesFromStatementsIndex, out bool skipLine);
					if (skipLine)
					{
						continue;
					}

					Options.Modules.ConvertModuleReferences(ref finalLineConvert, stringsInLines, codeLinesFromStatementsIndex);
				}

				// The first line gets no leading break, and a line continuing a string is joined
				// straight onto the previous one.
				if (sb.Length == 0 || outputIsString)
				{
					sb.Append(finalLineConvert);
				}
				else
				{
					sb.Append("\r\n" + finalLineConvert);
				}

				// A trailing comment split off by the local function takes priority over an inline
				// comment. The inline comment is cleared only when it is used.
				if (finalCommentLocal.Length > 0)
				{
					sb.Append(" " + Options.FinalPass.ConvertComment(Comments.CommentMarker + finalCommentLocal));
				}
				else if (inlineComment.Length > 0)
				{
					sb.Append(" " + inlineComment);
					inlineComment = "";
				}

				// Converts one non-comment or comment line in place. Outside file conversion it
				// first deals with missing or orphaned method implementations. Then it handles
				// comments, the trial limit, package, annotation and sizeof lines, and finally
				// runs the expression, literal, suffix, operator and member converters in a fixed
				// order.
				FinalPassStep ConvertFinalPassLine()
				{
					// Missing-implementation handling applies only to non-file conversions; it may
					// consume the line or move lineNumber.
					if (!App.IsFileConversion)
					{
						if (MethodImplementations.HandleMissingImplementation(ref finalLineConvert, stringsInLines, ref lineNumber, out bool isOrphanedMethodImplementationNotFound))
						{
							return FinalPassStep.Continue;
						}

						// The orphaned implementation was not found; a message is written and the
						// line is finalized as it stands.
						if (isOrphanedMethodImplementationNotFound)
						{
							MessageLog.Add(Messages.MethodImplementationNotFound);
							MessageLog.Write(sb);
							finalLineConvert = StringFunctions.FinalizeLine(finalLineConvert);
							return FinalPassStep.Finished;
						}
					}

					// The flag from the previous line is consumed here and reset, so it affects
					// only the line directly after a string.
					if (previousLineWasString)
					{
						outputIsString = true;
						previousLineWasString = false;
					}

					// Separates an inline comment and reports whether the line ended inside a
					// string, which controls how the next line is joined.
					StatementTests.ExtractInlineComment(ref finalLineConvert, out inlineComment, out bool removedCodeLine, out previousLineWasString);

					if (removedCodeLine)
					{
						return FinalPassStep.Finished;
					}

					// Comment lines that duplicate one nearby are dropped; others have commented
					// code and comment text converted and skip the code converters.
					if (StringFunctions.StartsWithCode(finalLineConvert, 0, Comments.CommentMarker, true, true, true))
					{
						if (StatementTests.IsCommentedDuplicate(stringsInLines, finalLineConvert, codeLinesFromStatementsIndex))
						{
							return FinalPassStep.Continue;
						}

						isCommentLine = true;

						JavaConversions.ConvertCommentedCode(ref finalLineConvert);
						CommentConversions.ConvertComment(ref finalLineConvert, ref finalCommentLocal);

						return FinalPassStep.Convert;
					}

					// Expression conversions and the full version skip the limit; past it, the
					// loop stops.
					if (!isExpression && App.IsTrialVersion)
					{
						if (App.ExceedsTrialLimit(++convertedLineCount, sb))
						{
							return FinalPassStep.Stop;
						}
					}

					App.CurrentLine = finalLineConvert;
					// The trailing comment is held in finalCommentLocal and re-attached when the
					// line is appended.
					Comments.SplitComment(ref finalLineConvert, out finalCommentLocal);

					TypeRenames.ApplyFinalRenames(ref finalLineConvert);

					// Package lines only need "::" turned into ".": "package a::b;" becomes
					// "package a.b;".
					if (StringFunctions.StartsWithCode(finalLineConvert, 0, "package ", true, true, true))
					{
						finalLineConvert = StringFunctions.ReplaceText(finalLineConvert, "::", ".", true, false, true);
						return FinalPassStep.Finished;
					}

					if (StringFunctions.StartsWithCode(finalLineConvert, 0, "@Deprecated", true, true, true))
					{
						finalLineConvert = StringFunctions.FinalizeLine(finalLineConvert);
						return FinalPassStep.Finished;
					}

					// A bare FunctionalInterface line becomes the annotation at the same indent.
					if (finalLineConvert.Trim() == "FunctionalInterface")
					{
						finalLineConvert = StringFunctions.GetIndent(finalLineConvert) + "@FunctionalInterface";
						finalLineConvert = StringFunctions.FinalizeLine(finalLineConvert);
						return FinalPassStep.Finished;
					}

					// sizeof has no Java equivalent and is flagged. Only lines without sizeof are
					// checked for the orphaned-implementation marker in their comment.
					if (StringFunctions.IndexOfWord(finalLineConvert, "sizeof", 0, true) > -1)
					{
						MessageLog.Add(Messages.NoEquivalentToSizeOf);
					}
					else if (finalCommentLocal.Contains("Dorbevo Orphaned Method Implementation") && MethodImplementations.HandleOrphanedImplementation(ref finalLineConvert, ref finalCommentLocal, stringsInLines, codeLinesFromStatementsIndex))
					{
						// The orphaned implementation was handled elsewhere in the list, so this
						// line is dropped.
						return FinalPassStep.Continue;
					}

					finalLineConvert = StringFunctions.ReplaceWord(finalLineConvert, CppKeywords.Virtual + " ", "", false, true);

					// The C++ override keyword is removed, and an @Override line at the same
					// indent is appended before the method line.
					if (StringFunctions.IndexOfWord(finalLineConvert, CppKeywords.Override, 0, true) > -1)
					{
						finalLineConvert = StringFunctions.ReplaceWord(finalLineConvert, CppKeywords.Override + " ", "", false, true);
						sb.Append("\r\n" + StringFunctions.FinalizeLine(StringFunctions.GetIndent(finalLineConvert) + "@Override"));
					}

					// The following converters run in a fixed order; later ones see the output of
					// earlier ones.
					ExpressionConversions.Convert(ref finalLineConvert);
					CodeConversions.ConvertLiterals(ref finalLineConvert);
					JavaConversions.ConvertFinalExpressions(ref finalLineConvert);
					JavaConversions.ConvertFinalCasts(ref finalLineConvert);

					// Strips the C++ integer literal suffixes listed here, in this order, with the
					// third argument as replacement text.
					LiteralSuffixes.RemoveSuffix(ref finalLineConvert, "ULL", "");
					LiteralSuffixes.RemoveSuffix(ref finalLineConvert, "UL", "");
					LiteralSuffixes.RemoveSuffix(ref finalLineConvert, "LU", "");
					LiteralSuffixes.RemoveSuffix(ref finalLineConvert, "U", "");
					LiteralSuffixes.RemoveSuffix(ref finalLineConvert, "L", "");
					LiteralSuffixes.RemoveSuffix(ref finalLineConvert, "LL", "L");

					// Arrow operators are converted before the final statement, call, operator and
					// type conversions.
					LineSearch.ConvertArrowOperators(ref finalLineConvert);
					JavaConversions.ConvertFinalStatements(ref finalLineConvert);
					JavaConversions.ConvertFinalCalls(ref finalLineConvert);
					JavaConversions.ConvertFinalOperators(ref finalLineConvert);
					JavaConversions.ConvertFinalTypes(ref finalLineConvert);
					MemberReplacements.ReplaceFinalMembers(ref finalLineConvert);

					// Every "=>" not preceded by '<' becomes "->": "x => x + 1" becomes "x -> x +
					// 1", while "<=>" is left alone. The replacement has the same length, so the
					// search resumes one past the hit.
					int fpArrowIndex = -1;
					while ((fpArrowIndex = StringFunctions.IndexOfCode(finalLineConvert, "=>", fpArrowIndex + 1, false, true)) > -1)
					{
						if (fpArrowIndex <= 0 || finalLineConvert[fpArrowIndex - 1] != '<')
						{
							finalLineConvert = StringFunctions.ReplaceAt(finalLineConvert, fpArrowIndex, "=>".Length, "->");
						}
					}

					// A statement that spans lines is collected by the helper, which may move
					// lineNumber; this line is dropped.
					if (LineSearch.HandleMultiLineStatement(finalLineConvert, stringsInLines, ref lineNumber, finalCommentLocal))
					{
						return FinalPassStep.Continue;
					}

					// Messages for the line are written before the line itself is appended.
					Options.FinalPass.ConvertExpressions(ref finalLineConvert);
					MessageLog.Write(sb);

					return FinalPassStep.Convert;
				}
			}
			catch
			{
				// A failing line only logs an error; the loop goes on with the next line.
				MessageLog.LogError(sb);
			}
		}

		// Non-file conversions always end with a line break.
		if (!App.IsFileConversion && !StringExtensions.EndsWithOrdinal(sb.ToString(), "\r\n"))
		{
			sb.Append("\r\n");
		}

		if (timingEnabled)
		{
			ConversionTimer.LogElapsed(fileBeingConverted, Environment.TickCount - startTime, "FP");
		}

		string convertedBeforeImportCheck = sb.ToString();

		// String replacements run once on the whole text, after all per-line conversion.
		StringReplacements.Apply(ref convertedBeforeImportCheck);

		// Outside file conversion, a configured module header goes after an initial package
		// statement, or at the very start if there is none.
		if (!App.IsFileConversion && Options.Modules.Header.Length > 0)
		{
			if (StringFunctions.StartsWithCode(convertedBeforeImportCheck, 0, "package ", true, true, true))
			{
				int packageEndIndex = convertedBeforeImportCheck.IndexOf(';');
				if (packageEndIndex > -1)
				{
					string packageStatement = convertedBeforeImportCheck.Substring(0, packageEndIndex + 1);

					// With text after the package statement: "package a;\r\nclass X" becomes
					// "package a;", a blank line, the header, then "class X".
					if (packageEndIndex + 1 < convertedBeforeImportCheck.Length)
					{
						return packageStatement + "\r\n" + "\r\n" + Options.Modules.Header + convertedBeforeImportCheck.Substring(packageEndIndex + 1).TrimStart();
					}

					// The text is only the package statement; the header follows it after a blank
					// line.
					return packageStatement + "\r\n" + "\r\n" + Options.Modules.Header;
				}

				// A package line without ';' still gets the header prepended.
				return Options.Modules.Header + convertedBeforeImportCheck;
			}

			return Options.Modules.Header + convertedBeforeImportCheck;
		}

		return convertedBeforeImportCheck;
	}

	/// <summary>
	/// Converts a method, operator, function pointer or API declaration header. It works through
	/// the parser, then signature and parameter conversion, then Java modifiers (final, override,
	/// static, access). Along the way it sets per-method state in lineConverterFields, such as the
	/// method block, name, static flag and return conversion. The out flags tell the caller whether
	/// to write the line, drop it, or let the line's remaining conversions run.
	/// </summary>
	private static void ConvertMethodHeader(ref string codeLine, LineConverterFields lineConverterFields, ref LineType lineType, bool wrapGlobalMembers, ref StringBuilder output, StringBuilder mainOutput, List<string> linesOfCode, ref int lineIndex, ref int index, bool isMethodDefinition, string attributeText, bool isFunctionPointer, ref string comment, HashSet<string> parameterReferenceVariableNames, List<string> referenceParameterNames, out bool methodHandled, out bool writeMethodLine, List<string> localVariableNames, List<string> additionalNewLinesToAddToSourceFile, out bool addEndif, Stack<string> typeStack, bool isFunctionPointerInMethod)
	{
		methodHandled = false;
		writeMethodLine = false;
		addEndif = false;

		// Headers with no Java form are commented out and written, and their trailing comment is
		// dropped.
		if (LineClassifier.IsUnconvertibleMethod(codeLine))
		{
			writeMethodLine = true;
			codeLine = Comments.CommentOut(codeLine);
			comment = "";
			return;
		}

		CodeConversions.ConvertMacroMethod(ref codeLine, ref lineType, linesOfCode, lineIndex);

		bool orphanedMethodDefinition = MethodImplementations.IsOrphanedDefinition(lineType, codeLine);

		// A duplicate orphaned implementation is dropped.
		if (orphanedMethodDefinition && LineClassifier.IsDuplicateDefinition(codeLine, linesOfCode, lineIndex))
		{
			methodHandled = true;
			return;
		}

		// Free functions at class depth 0 go into the globals class. Inside a named namespace an
		// unindented header, and every non-blank line from its opening to its closing brace, gets
		// one more indent unit to sit inside that class.
		if (wrapGlobalMembers && ClassAndNamespace.Current.ClassDepth == 0 && !lineConverterFields.InsideInterface && !orphanedMethodDefinition && !isFunctionPointer)
		{
			OutputState.BeginGlobalsClass(ref output);

			if (lineConverterFields.CurrentNamespace.Length > 0 && StringFunctions.GetIndent(codeLine).Length == 0)
			{
				codeLine = Indentation.Indent + codeLine;

				int openBraceIndex = LineSearch.NextNonBlankLineIndex(linesOfCode, lineIndex + 1, true);
				if (openBraceIndex > -1 && StringFunctions.StartsWithCode(linesOfCode[openBraceIndex], 0, '{', true))
				{
					int closeBraceIndex = BlockSearch.FindClosingBraceLine(linesOfCode, openBraceIndex);
					if (closeBraceIndex > -1)
					{
						for (int i = openBraceIndex; i <= closeBraceIndex; i++)
						{
							if (linesOfCode[i].Trim().Length > 0)
							{
								linesOfCode[i] = Indentation.Indent + linesOfCode[i];
							}
						}
					}
				}
			}
		}
		else if (orphanedMethodDefinition)
		{
			// Orphaned implementations are written to the main builder even if globals output was
			// active.
			output = mainOutput;
		}

		string currentClassName = ClassAndNamespace.Current.CurrentClassName();
		// The parser may handle the header completely, mark it as a prototype, report that the
		// implementation was not found, or produce extra source lines (with addEndif) that the
		// caller inserts after the header.
		CodeConversions.ParseMethodHeader(ref codeLine, ref lineType, true, linesOfCode, ref lineIndex, output, ref index, isMethodDefinition, currentClassName, lineConverterFields.PendingTypeName, attributeText, Identifiers.GetQualifiedName(lineConverterFields.CurrentNamespace, -1), out bool handledByParser, out bool isPrototype, out lineConverterFields.MethodName, out bool implementationNotFound, out bool isLocalFunction, additionalNewLinesToAddToSourceFile, out addEndif, typeStack);

		bool isVirtual = false;
		bool isFreeMethod = false;
		bool isInlineMethod = false;

		// Signature conversion runs only when the parser neither handled the header nor found a
		// prototype; it sets the virtual, free, inline and destructor flags.
		if (!handledByParser && !isPrototype)
		{
			if (isFunctionPointer)
			{
				CodeConversions.ConvertFunctionPointerHeader(ref codeLine, linesOfCode, ref index, lineConverterFields.InsideMethod, false, false, lineConverterFields.CurrentAccess);
			}

			if (LineClassifier.IsFunctionPointer(codeLine) && LineClassifier.TryGetFunctionPointerType(codeLine, out string functionPointerType))
			{
				DeclarationConversions.ConvertFunctionPointerType(ref codeLine, ref functionPointerType, lineConverterFields, linesOfCode, lineIndex, ref index, output, lineConverterFields.CurrentAccess);
			}

			CodeConversions.ConvertMethodSignature(ref codeLine, lineType, true, linesOfCode, lineIndex, currentClassName, out isPrototype, out lineConverterFields.MethodName, out isVirtual, out isFreeMethod, implementationNotFound, out lineConverterFields.IsDestructor, out _, out isInlineMethod);
		}

		if (isInlineMethod)
		{
			lineConverterFields.InlineMethodFound = true;
		}

		// A free function whose name is in the rename table is renamed in the header.
		if (isFreeMethod && TypeRenames.TryGetRenamedType(lineConverterFields.MethodName, out string renamedMethodName))
		{
			codeLine = StringFunctions.ReplaceWord(codeLine, lineConverterFields.MethodName, renamedMethodName, false, true);
		}

		// Extra source lines replace this header; the caller inserts them and skips this line, so
		// nothing else is done here.
		if (additionalNewLinesToAddToSourceFile.Count > 0)
		{
			return;
		}

		if (handledByParser)
		{
			methodHandled = true;
			return;
		}

		// Tested on the converted header, so a static keyword that survived conversion makes the
		// method static.
		bool isStaticMethod = StringFunctions.IndexOfCode(codeLine, CppKeywords.Static, 0, false, true) > -1;

		// Property definitions and array initializer definitions are not methods in Java. The
		// method state is cleared and lineIndex stepped back by one, so the caller's loop
		// increment reprocesses this index.
		if (!isFunctionPointer && !isVirtual && !isLocalFunction)
		{
			if (CodeConversions.IsPropertyDefinition(linesOfCode, lineIndex) || ArrayConversions.IsArrayInitializerDefinition(linesOfCode, lineIndex, isStaticMethod || OutputState.IsOutsideClass(output) && !orphanedMethodDefinition, localVariableNames, lineConverterFields.MethodName, lineConverterFields.CurrentAccess))
			{
				methodHandled = true;
				lineConverterFields.InsideMethod = false;
				lineIndex = lineIndex - 1;
				return;
			}
		}

		// Only real method bodies open a MethodBlock; its closing brace later resets the method
		// state through ConvertBraceLine.
		if (!isVirtual && !isFunctionPointer && !isLocalFunction)
		{
			lineConverterFields.InsideMethod = true;
			lineConverterFields.Blocks.Push(new CodeBlock(BlockType.MethodBlock));
		}

		// A prototype produces no output unless its implementation was not found; then it is
		// written commented out.
		if (isPrototype)
		{
			if (implementationNotFound)
			{
				if (App.IsFileConversion)
				{
					MessageLog.Add(Messages.MethodImplementationNotFound);
					codeLine = Comments.CommentOut(codeLine);
				}
				else
				{
					// In non-file conversion the commented header is followed by a marker string,
					// the full class name, a dash and the method name, so the text identifies the
					// method.
					codeLine = Comments.CommentOut(codeLine) + "Dorbevo Method Implementation Not Found" + ClassAndNamespace.Current.FullClassName + "-" + lineConverterFields.MethodName;
				}

				writeMethodLine = true;
			}
			return;
		}

		List<string> overloadedMethodLines = new List<string>();

		// A static function pointer loses its static keyword, and the method is not treated as
		// static.
		if (isStaticMethod & isFunctionPointer)
		{
			codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Static + " ", "", false, true);
			isStaticMethod = false;
		}

		lineConverterFields.IsStaticMethod = isStaticMethod;

		int qualifierCount = LineClassifier.GetQualifierCount(codeLine);

		// Converts the parameter list and reports special returns, const-ness, overloads to create
		// and return info, collecting by-reference parameter names into referenceParameterNames.
		DeclarationConversions.ConvertMethodParameters(ref codeLine, lineConverterFields, linesOfCode, ref lineIndex, output, lineConverterFields.MethodName, out lineConverterFields.MethodHasSpecialReturn, overloadedMethodLines, currentClassName, ClassAndNamespace.Current.CurrentTypeName, isVirtual, isStaticMethod, lineConverterFields.TemplateDeclaration, out lineConverterFields.IsConstMethod, isFreeMethod, referenceParameterNames, false, lineType, lineConverterFields.CurrentAccess, isFunctionPointerInMethod, out MethodReturnInfo returnInfo, "");

		// A converted main method is made public so it can be a Java entry point.
		if (codeLine.Trim() == "static void main(String[] args)" || codeLine.Trim() == "static int main(String[] args)")
		{
			codeLine = StringFunctions.GetIndent(codeLine) + "public " + codeLine.TrimStart();
		}
		else if (!isFreeMethod && TypeRegistry.Instance.TryGetRenamedMethod(out string renamedName, out RenameKind renameKind))
		{
			// The registry supplies a replacement name for this method; any rename kind other than
			// None is recorded under the old name before the header and MethodName switch to the
			// new one.
			if (renameKind != RenameKind.None)
			{
				TypeRegistry.Instance.RegisterRenamedMethod(lineConverterFields.MethodName, renameKind);
			}

			codeLine = StringFunctions.ReplaceWord(codeLine, lineConverterFields.MethodName, renamedName, false, true);
			lineConverterFields.MethodName = renamedName;
		}

		// Return statements in the body are rewritten with this conversion (see 932); without
		// return info the previous method's conversion is cleared.
		if (returnInfo != null)
		{
			lineConverterFields.MethodReturnConversion = new ReturnConversion(returnInfo.ReturnType, returnInfo.Parameters, returnInfo.Name, lineConverterFields.IsConstMethod);
		}
		else
		{
			lineConverterFields.MethodReturnConversion = null;
		}

		// A template declaration applies only to the header that directly follows it.
		lineConverterFields.TemplateDeclaration = "";

		// The sentinel or a function pointer declaration ends processing here and the caller drops
		// the line.
		if (codeLine == "ignore" || lineType == LineType.FunctionPointer)
		{
			methodHandled = true;
			return;
		}

		// Methods with by-reference parameters need the RefObject helper in the output.
		if (referenceParameterNames.Count > 0)
		{
			Dependencies.Add(DependencyType.RefObject);
		}

		// Same handling as for prototypes at 1735: the header is written commented out, with the
		// message or marker text.
		if (implementationNotFound)
		{
			if (App.IsFileConversion)
			{
				MessageLog.Add(Messages.MethodImplementationNotFound);
				codeLine = Comments.CommentOut(codeLine);
			}
			else
			{
				codeLine = Comments.CommentOut(codeLine) + "Dorbevo Method Implementation Not Found" + ClassAndNamespace.Current.FullClassName + "-" + lineConverterFields.MethodName;
			}

			writeMethodLine = true;
			return;
		}

		bool isOperatorMethod = false;

		if (StringFunctions.StartsWithCode(codeLine, 0, CppKeywords.Virtual, true, false, true))
		{
			if (isVirtual)
			{
				codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Virtual + " ", "", false, true);
			}
		}

		// A pure virtual "= 0;" method loses the specifier and becomes abstract, except inside an
		// interface where methods are abstract already.
		if (isVirtual && StringExtensions.EndsWithOrdinal(StringExtensions.RemoveWhitespace(codeLine), "=0;"))
		{
			CodeConversions.RemovePureSpecifier(ref codeLine);

			if (!lineConverterFields.InsideInterface)
			{
				codeLine = StringFunctions.GetIndent(codeLine) + CppKeywords.Abstract + " " + codeLine.Trim();
			}
		}

		// Declspec property headers lose the __property keyword, but only when the line has a
		// trailing comment, which is then cleared.
		if (lineType == LineType.DeclspecProperty)
		{
			int indexOfPropertyKeyword = StringFunctions.IndexOfWord(codeLine, "__property ", 0, true);
			if (indexOfPropertyKeyword > -1 && comment.Length > 0)
			{
				comment = "";
				codeLine = codeLine.Remove(indexOfPropertyKeyword, "__property ".Length);
			}
		}
		else if (LineClassifier.IsOperatorMethod(codeLine))
		{
			isOperatorMethod = true;

			// Reads App.CurrentLine to see whether the operator is used by address ("&operator"),
			// which changes the operator method conversion.
			bool isOperatorAddressExpression = StringExtensions.RemoveWhitespace(App.CurrentLine).Contains("&operator");

			DeclarationConversions.ConvertOperatorMethod(ref codeLine, isOperatorAddressExpression, linesOfCode, lineIndex);
		}

		if (!isOperatorMethod && StringFunctions.StartsWithCode(lineConverterFields.MethodName, 0, CppKeywords.Operator, false, false, true))
		{
			// Copy assignment "operator =" becomes the copy-from method with a message. A header
			// containing "&&", as in a move assignment, keeps its name.
			if (lineConverterFields.MethodName == CppKeywords.Operator + " =")
			{
				if (StringFunctions.IndexOfCode(codeLine, "&&", 0, false, true) == -1)
				{
					MessageLog.Add(Messages.CopyFromMethodConvertedFromCopyAssignmentOperator);
					codeLine = StringFunctions.ReplaceText(codeLine, CppKeywords.Operator + " =", LineClassifier.CopyFromMethodName, false, false, true);
					lineConverterFields.MethodName = LineClassifier.CopyFromMethodName;
				}
			}
			else if (lineConverterFields.MethodName == CppKeywords.Operator + " ()")
			{
				// The call operator becomes a method with the function-call method name.
				codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Operator + " ()", MiscConversions.FunctionCallMethodName, false, true);
			}
			else
			{
				// Any other operator is either converted and given an access modifier, or flagged.
				// Both paths write the line and end here.
				if (OperatorConversions.GetOperatorKind(codeLine) == OperatorKind.OpNotConverted)
				{
					MessageLog.Add(Messages.OperatorCannotBeConverted);
				}
				else
				{
					OperatorConversions.ConvertOperator(ref codeLine);
					CodeConversions.AddAccessModifier(ref codeLine, lineConverterFields.CurrentAccess, ClassAndNamespace.Current.InStruct, false);
				}

				writeMethodLine = true;
				return;
			}
		}

		// The marker and method name are added to the trailing comment, where the final pass looks
		// for it (see 1518).
		if (orphanedMethodDefinition)
		{
			comment = comment + "Dorbevo Orphaned Method Implementation" + lineConverterFields.MethodName;
		}

		bool hasVirtualSpecifier = StringFunctions.IndexOfWord(codeLine, CppKeywords.Virtual, 0, true) > -1;
		bool hasOverrideSpecifier = StringFunctions.IndexOfWord(codeLine, CppKeywords.Override, 0, true) > -1;
		bool hasFinalSpecifier = StringFunctions.IndexOfWord(codeLine, CppKeywords.Final, 0, true) > -1;

		// "virtual" is dropped when the header also says final or override, since Java expresses
		// those differently.
		if (hasVirtualSpecifier)
		{
			if (hasFinalSpecifier)
			{
				codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Virtual + " ", "", false, true);
			}
			else if (hasOverrideSpecifier)
			{
				codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Virtual + " ", "", false, true);
			}
		}

		// Non-private members that are not static, free, virtual or marked virtual, override or
		// final are made final, except in generic classes. "public void f()" becomes "public final
		// void f()"; a header with no modifier gets "final" in front.
		if (!isStaticMethod && !isFreeMethod && !isVirtual && !hasVirtualSpecifier && !hasOverrideSpecifier && !hasFinalSpecifier && lineConverterFields.CurrentAccess != "private" && !ClassAndNamespace.Current.IsGenericClass)
		{
			// Only headers with a known access section, or struct members, are made final.
			if (lineConverterFields.CurrentAccess.Length != 0 || ClassAndNamespace.Current.InStruct)
			{
				string foundModifier = Modifiers.GetAccessModifier(codeLine);

				// A private modifier found in the header blocks the change; "final" is otherwise
				// inserted right after the modifier.
				if (foundModifier.Length > 0)
				{
					if (foundModifier != "private")
					{
						codeLine = StringFunctions.ReplaceWord(codeLine, foundModifier, foundModifier + " " + CppKeywords.Final, false, true);
					}
				}
				else
				{
					codeLine = StringFunctions.GetIndent(codeLine) + CppKeywords.Final + " " + codeLine.TrimStart();
				}
			}
		}

		// A non-virtual method header that hides a base method gets "override" when that base
		// method is virtual (or this header says virtual) and not final; the final pass then turns
		// it into @Override.
		if (!isVirtual && !isFunctionPointer && lineType == LineType.MethodHeader && !hasOverrideSpecifier && TypeRegistry.Instance.HidesBaseMethod(lineConverterFields.MethodName, ClassAndNamespace.Current.FullClassName, ClassAndNamespace.Current.ParentClassName, out bool baseMethodIsVirtual, out bool baseMethodIsFinal) && !baseMethodIsFinal && (hasVirtualSpecifier || baseMethodIsVirtual))
		{
			codeLine = StringFunctions.GetIndent(codeLine) + CppKeywords.Override + " " + codeLine.TrimStart();
		}

		// Static and access modifiers are added except for non-static methods inside interfaces.
		if (!lineConverterFields.InsideInterface || isStaticMethod)
		{
			// Methods written outside a class must be static in Java; "static" goes after an
			// existing access modifier or in front of the header.
			if (!isStaticMethod && !isFunctionPointer && OutputState.IsOutsideClass(output) && !orphanedMethodDefinition)
			{
				string foundModifier = Modifiers.GetAccessModifier(codeLine);

				if (foundModifier.Length > 0)
				{
					codeLine = StringFunctions.ReplaceWord(codeLine, foundModifier, foundModifier + " " + CppKeywords.Static, false, true);
				}
				else
				{
					codeLine = StringFunctions.GetIndent(codeLine) + CppKeywords.Static + " " + codeLine.TrimStart();
				}
			}

			// Local functions get no access modifier. Orphaned implementations and methods outside
			// a class are public; others take the current access section.
			if (!isLocalFunction)
			{
				if (orphanedMethodDefinition || OutputState.IsOutsideClass(output))
				{
					CodeConversions.AddAccessModifier(ref codeLine, CppKeywords.Public, ClassAndNamespace.Current.InStruct, isFunctionPointer);
				}
				else
				{
					CodeConversions.AddAccessModifier(ref codeLine, lineConverterFields.CurrentAccess, ClassAndNamespace.Current.InStruct, isFunctionPointer);
				}
			}
		}

		// An API declaration with a DllImport attribute becomes a native method. The library is
		// the quoted string, or the text between angle brackets with the brackets kept.
		if (lineType == LineType.APIDeclaration)
		{
			int dllImportIndex = StringExtensions.IndexOfOrdinal(attributeText, "DllImport");
			if (dllImportIndex > -1)
			{
				int openParenIndex = attributeText.IndexOf('(', dllImportIndex);
				if (openParenIndex > -1)
				{
					// Only a '"' or '<' right after the opening parenthesis starts the library
					// name; other forms are not turned into native methods.
					char charAtParen = StringFunctions.CharAt(attributeText, openParenIndex + 1);
					if (charAtParen == '"' || charAtParen == '<')
					{
						MessageLog.Write(output);

						output.Append("\r\n" + codeLine);

						string dllNameFromImportAttribute;
						if (charAtParen == '<')
						{
							int openAngleBracketIndex = attributeText.IndexOf('<');
							dllNameFromImportAttribute = "<" + Brackets.GetAngleBracketContent(attributeText, openAngleBracketIndex) + ">";
						}
						else
						{
							int quoteIndex = StringExtensions.IndexOfOrdinal(attributeText, "\"", openParenIndex);
							dllNameFromImportAttribute = StringFunctions.GetQuotedString(attributeText.Substring(quoteIndex));
						}

						// The header is already in the output; the native method is written after
						// it and the header is fully handled.
						JavaConversions.AddNativeMethod(codeLine, dllNameFromImportAttribute, parameterReferenceVariableNames, output);

						methodHandled = true;
						return;
					}
				}
			}
		}

		// Overloads come from parameter conversion and are only created when the option is on. The
		// last argument tells whether the method returns a value, judged by the absence of void.
		if (overloadedMethodLines.Count > 0 && Options.Output.CreateOverloads)
		{
			MessageLog.Add(Messages.OverloadedMethodsCreated);

			DeclarationConversions.CreateOverloads(lineConverterFields.MethodName, codeLine, overloadedMethodLines, output, isFreeMethod, StringFunctions.IndexOfWord(codeLine, CppKeywords.Void, 0, true) == -1);
		}

		// Runs on the body of the method that starts here, from the header line to its closing
		// brace line.
		if (lineConverterFields.InsideMethod)
		{
			JavaConversions.ConvertMethodBody(ref codeLine, linesOfCode, lineIndex, BlockSearch.FindClosingBraceLine(linesOfCode, lineIndex));
		}

		// Member methods, not free functions, have their name qualified using the qualifier count
		// taken before parameter conversion.
		if (!isFreeMethod && ClassAndNamespace.Current.ClassDepth > 0)
		{
			TypeReplacements.QualifyMethodName(ref codeLine, ref lineConverterFields.MethodName, qualifierCount);
		}

		// Template text stored by a preceding template line is applied to this header and then
		// cleared.
		if (lineConverterFields.PendingTemplateText.Length > 0)
		{
			CodeConversions.ApplyTemplateText(ref codeLine, lineConverterFields.PendingTemplateText);
			lineConverterFields.PendingTemplateText = "";
		}
	}

	/// <summary>
	/// Turns a preprocessor directive into commented text queued in pendingLines. #define lines are
	/// kept, replaced inline or dropped according to the options. Conditional directives also
	/// update the field snapshots through Indentation.TrackConditionalDirective, which may replace
	/// lineConverterFields by ref. Every path sets noAttachment true.
	/// </summary>
	private static void ConvertPreProcessorStatement(ref string codeLine, ref LineConverterFields lineConverterFields, List<string> linesOfCode, int lineIndex, Stack<LineConverterFields> lineConverterCopies, Stack<ClassAndNamespace> classAndNamespaceStack, List<string> pendingLines, MacroDefinitions preProcessorDefinitions, ref string comment, out bool noAttachment)
	{
		bool commentOutAsCode;
		bool replacedInline = false;

		if (StringFunctions.StartsWithCode(codeLine, 0, "#define ", true, true, true))
		{
			// With macro conversion on, a name already known to preProcessorDefinitions needs no
			// new handling; a new macro with a body is either replaced inline or dropped from the
			// output.
			if (Options.Preprocessor.ConvertMacros)
			{
				int definePreIndex = StringExtensions.IndexOfOrdinal(codeLine, "#define ");
				string defineLine = codeLine.Substring(definePreIndex + "#define ".Length).Trim();

				string defineName = Identifiers.GetWordAt(defineLine, 0);

				if (preProcessorDefinitions != null && preProcessorDefinitions.IsDefined(defineName))
				{
					// A defined macro with a body inside a conditional branch can only be replaced
					// within that branch, so a message is logged.
					if (lineConverterCopies.Count > 0 && defineLine != defineName)
					{
						MessageLog.Add(Messages.DefineMacroDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope);
					}
				}
				else if (defineLine != defineName)
				{
					// Inline replacement keeps the line out of the output (replacedInline) and
					// logs a message instead.
					if (Options.Preprocessor.ReplaceMacrosInline)
					{
						MessageLog.Add(Messages.MacroReplacedInLine);
						replacedInline = true;
					}
					else
					{
						// Without inline replacement, a macro with a body is dropped: nothing is
						// queued, and the caller skips the line.
						noAttachment = true;
						return;
					}
				}

				// A #define with only a name is commented out as code ("//"): "#define FOO"
				// becomes "//#define FOO", while "#define FOO 1" gets "///".
				commentOutAsCode = defineLine == defineName;
			}
			else
			{
				// With macro conversion off, defines are dropped unless inline replacement is on.
				if (!Options.Preprocessor.ReplaceMacrosInline)
				{
					noAttachment = true;
					return;
				}

				commentOutAsCode = false;
			}
		}
		else
		{
			string comparisonString = codeLine.TrimStart();

			// Every directive except #else, #elif and #endif gets a "no preprocessor" message.
			if (!StringExtensions.StartsWithOrdinal(comparisonString, "#else") && !StringExtensions.StartsWithOrdinal(comparisonString, "#elif") && !StringExtensions.StartsWithOrdinal(comparisonString, "#endif"))
			{
				MessageLog.Add(Messages.NoPreprocessor);
			}

			// Conditional directives are commented with "//" and other directives with "///".
			commentOutAsCode = JavaConversions.IsConditionalDirective(comparisonString);

			// Tracks #if/#else/#endif nesting with copies of the fields and class context, so each
			// branch can start from the state at the #if.
			Indentation.TrackConditionalDirective(comparisonString, linesOfCode, lineIndex, lineConverterCopies, ref lineConverterFields, classAndNamespaceStack);
		}

		// The trailing comment is put back before commenting out, so it survives inside the
		// commented line.
		if (comment.Length > 0)
		{
			codeLine = codeLine + " " + Comments.CommentMarker + comment;
			comment = "";
		}

		if (commentOutAsCode)
		{
			codeLine = StringFunctions.GetIndent(codeLine) + "//" + codeLine.TrimStart();
		}
		else if (!replacedInline)
		{
			codeLine = StringFunctions.GetIndent(codeLine) + "///" + codeLine.TrimStart();
		}

		// Pending messages are queued before the directive line, so they come out ahead of it.
		MessageLog.WriteToLines(pendingLines);

		if (!replacedInline)
		{
			pendingLines.Add(codeLine);
		}

		noAttachment = true;
	}

	/// <summary>
	/// Converts a class, struct or union header to a Java class or interface line. It opens the
	/// matching block and access section, builds extends and implements lists, and registers the
	/// type. Derived features can also insert a compareTo method into the line list or add
	/// RuntimeException or Closeable.
	/// </summary>
	private static void ConvertTypeHeader(ref string codeLine, LineConverterFields lineConverterFields, LineType lineType, List<string> linesOfCode, int lineIndex)
	{
		// BeginType runs for unions too, before the union early return.
		TypeRegistry.Instance.BeginType();

		// Unions have no Java form. The whole union is commented out, along with a declarator line
		// ending in ';' after a closing brace that has none, and no block is pushed.
		if (lineType == LineType.UnionHeader)
		{
			MessageLog.Add(Messages.UnionsNotSupported);
			int closingBraceIndex = BlockSearch.FindClosingBraceLine(linesOfCode, lineIndex);
			if (closingBraceIndex > -1)
			{
				BlockSearch.CommentOutUnion(ref codeLine, linesOfCode, lineIndex);

				if (!StringExtensions.EndsWithChar(linesOfCode[closingBraceIndex], ';') && closingBraceIndex + 1 < linesOfCode.Count && StringExtensions.EndsWithChar(linesOfCode[closingBraceIndex + 1], ';'))
				{
					linesOfCode[closingBraceIndex + 1] = Comments.CommentOut(linesOfCode[closingBraceIndex + 1]);
				}
			}
			return;
		}

		// Yields the class/interface flags, the keyword used and the type name; an empty name
		// means an anonymous type.
		LineClassifier.ParseTypeHeader(codeLine, lineType, out bool isClass, out bool isInterface, out string typeKeyword, out string typeName);

		if (lineType != LineType.UnionHeader)
		{
			CodeConversions.RemoveTypeModifiers(ref codeLine, typeKeyword, typeName, out bool removedModifiers);
			if (removedModifiers)
			{
				MessageLog.Add(Messages.OriginalTypeDeclarationContainedUnconvertedModifiers);
			}
		}

		int copiesOfTypes;

		// The template parameter count (0 without a template) is passed with the type name to
		// type-modifier conversion and FindType.
		if (lineConverterFields.TemplateTypeParameters == null)
		{
			copiesOfTypes = 0;
		}
		else
		{
			copiesOfTypes = lineConverterFields.TemplateTypeParameters.Count;
		}

		// Access and type modifiers are converted using the template count and the current access
		// section.
		CodeConversions.ConvertTypeModifiers(ref codeLine, typeName, copiesOfTypes, typeKeyword, JavaConversions.GetTypeModifiers(codeLine), lineConverterFields.CurrentAccess, isInterface);

		List<BaseClassInfo> baseAndInterfaceClassesWithAccessModifier = new List<BaseClassInfo>();

		// Base classes are parsed out of the header for classes and structs only; template
		// parameters can add more bases.
		if (lineType == LineType.ClassHeader || lineType == LineType.StructureHeader)
		{
			CodeConversions.ParseBaseClasses(ref codeLine, lineType == LineType.StructureHeader, baseAndInterfaceClassesWithAccessModifier, out InheritanceInfo _);
			LineClassifier.AddTemplateBaseClasses(baseAndInterfaceClassesWithAccessModifier, lineConverterFields.TemplateTypeParameters);
		}

		// Anonymous types get a generated unique name based on "AnonymousClass", with a message,
		// and the name is inserted after the type keyword.
		if (typeName.Length == 0)
		{
			typeName = "AnonymousClass";
			TypeRegistry.Instance.MakeUniqueName(ref typeName);

			MessageLog.Add(Messages.ClassesMustBeNamed);
			codeLine = StringFunctions.ReplaceText(codeLine, typeKeyword, typeKeyword + " " + typeName, false, false, true);
		}

		// Java has only classes, so struct becomes class.
		codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Struct, CppKeywords.Class, false, true);

		CodeConversions.ConvertTypeKeywords(ref codeLine);

		bool isFinalType;
		// A trailing final moves before the class keyword: "public class Foo final" becomes
		// "public final class Foo".
		if (StringFunctions.IndexOfCode(codeLine, " " + CppKeywords.Final, 0, false, true) > -1)
		{
			codeLine = StringFunctions.ReplaceText(codeLine, " " + CppKeywords.Final, "", false, false, true);

			int classIndex = StringFunctions.IndexOfWord(codeLine, CppKeywords.Class, 0, true);

			codeLine = codeLine.Insert(classIndex, CppKeywords.Final + " ");
			isFinalType = true;
		}
		else
		{
			isFinalType = false;
		}

		// An abstract final class cannot exist in Java; only final remains.
		codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Abstract + " " + CppKeywords.Final, CppKeywords.Final, false, true);

		// C++ classes default to private members and structs to public; the default is pushed so
		// the closing brace can pop back to the outer section.
		if (lineType == LineType.ClassHeader)
		{
			lineConverterFields.CurrentAccess = CppKeywords.Private; // default is private for C++ classes
		}
		else
		{
			lineConverterFields.CurrentAccess = CppKeywords.Public;
		}
		lineConverterFields.AccessSpecifiers.Push(lineConverterFields.CurrentAccess);

		bool classMadeIntoInterface = false;

		// abstract class conversion to interface
		if (StringFunctions.IndexOfWord(codeLine, CppKeywords.Abstract, 0, true) > -1)
		{
			// A class that the registry knows as purely abstract becomes an interface: "abstract"
			// is dropped, "class" becomes "interface", and InsideInterface is set until its brace
			// closes.
			TypeInfo typeInfo = TypeRegistry.Instance.FindType(typeName, copiesOfTypes);
			if (typeInfo != null && typeInfo.IsPureAbstract && (isClass || isInterface))
			{
				codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Abstract + " ", "", false, true);

				codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Class, CppKeywords.Interface, false, true);

				classMadeIntoInterface = true;

				lineConverterFields.InsideInterface = true;
			}
		}

		// The block records the type name, which the closing brace hands on as PendingTypeName.
		if (classMadeIntoInterface)
		{
			lineConverterFields.Blocks.Push(new CodeBlock(BlockType.InterfaceBlock, typeName));
		}
		else
		{
			lineConverterFields.Blocks.Push(new CodeBlock(BlockType.ClassBlock, typeName));
		}

		string classInheritance;
		// A pending template declaration is appended to the header and kept as the class's
		// inheritance text for AddClass.
		if (lineConverterFields.TemplateDeclaration.Length == 0)
		{
			classInheritance = "";
		}
		else
		{
			classInheritance = lineConverterFields.TemplateDeclaration;
			codeLine = codeLine + lineConverterFields.TemplateDeclaration;
			lineConverterFields.TemplateDeclaration = "";
		}

		// numberOfInheritedClassesAdded counts entries in the implements list (or the extends list
		// of an interface); count counts extends entries of a class. Once one interface is listed,
		// later bases join that list.
		int numberOfInheritedClassesAdded = 0;
		if (baseAndInterfaceClassesWithAccessModifier.Count > 0)
		{
			int count = 0;
			foreach (BaseClassInfo currentInheritedClassOrInterface in baseAndInterfaceClassesWithAccessModifier)
			{
				string currentInheritedClassOrInterfaceForJava = currentInheritedClassOrInterface.JavaName + currentInheritedClassOrInterface.TypeArguments;
				if (numberOfInheritedClassesAdded > 0 || LineClassifier.IsInterfaceName(currentInheritedClassOrInterface.Name, currentInheritedClassOrInterface.IsVirtual))
				{
					if (numberOfInheritedClassesAdded == 0)
					{
						// An interface extends other interfaces instead of implementing them.
						if (classMadeIntoInterface)
						{
							codeLine = codeLine + " " + CppKeywords.Extends + " " + currentInheritedClassOrInterfaceForJava; // interface extends interfaces
						}
						else
						{
							codeLine = codeLine + " " + CppKeywords.Implements + " " + currentInheritedClassOrInterfaceForJava;
						}
					}
					else
					{
						codeLine = codeLine + ", " + currentInheritedClassOrInterfaceForJava;
					}

					numberOfInheritedClassesAdded++;
				}
				else
				{
					if (count == 0)
					{
						codeLine = codeLine + " " + CppKeywords.Extends + " " + currentInheritedClassOrInterfaceForJava;
					}
					else
					{
						codeLine = codeLine + ", " + currentInheritedClassOrInterfaceForJava;
					}

					count++;
				}
			}

			if (count > 1) // java only supports one base class
			{
				MessageLog.Add(Messages.MultipleInheritance);
			}
		}

		// A type declared inside another class becomes a static nested class unless it is already
		// static.
		if (ClassAndNamespace.Current.ClassDepth > 0 && StringFunctions.IndexOfWord(codeLine, CppKeywords.Static, 0, true) == -1)
		{
			codeLine = StringFunctions.ReplaceWord(codeLine, CppKeywords.Class, CppKeywords.Static + " " + CppKeywords.Class, false, true);
		}

		// Registers the class in the current class context with its template parameters, bases and
		// flags; later lines use this context for names and qualifiers.
		ClassAndNamespace.Current.AddClass(typeName, lineConverterFields.TemplateTypeParameters, TypeKind.ClassType, baseAndInterfaceClassesWithAccessModifier, classInheritance, isClass, isInterface, isFinalType);

		TypeReplacements.RegisterTemplateType(typeName, ListFunctions.ToCommaSeparated(lineConverterFields.TemplateTypeParameters));
		lineConverterFields.TemplateTypeParameters = null;
		// Base names without access modifiers, each with its type arguments, are registered for
		// type replacement unless the type became an interface.
		if (!classMadeIntoInterface && baseAndInterfaceClassesWithAccessModifier != null)
		{
			List<string> baseAndInterfaceClassesWithoutAccessModifier = new List<string>();
			foreach (BaseClassInfo classInfo in baseAndInterfaceClassesWithAccessModifier)
			{
				baseAndInterfaceClassesWithoutAccessModifier.Add(classInfo.Name + classInfo.TypeArguments);
			}

			TypeReplacements.RegisterBaseClasses(baseAndInterfaceClassesWithoutAccessModifier);
		}
		ClassAndNamespace.Current.SetBaseClasses(baseAndInterfaceClassesWithAccessModifier);

		// The type found by the last registry lookup supplies the derived features handled below.
		TypeInfo overriddenClassType = TypeRegistry.Instance.LastFoundType;
		if (overriddenClassType != null)
		{
			// A type with operator< implements Comparable of itself and gets a compareTo method
			// built on lessThan.
			if (overriddenClassType.HasLessThanOperator)
			{
				if (numberOfInheritedClassesAdded == 0)
				{
					codeLine = codeLine + " " + CppKeywords.Implements + " Comparable<" + typeName + ">";
				}
				else
				{
					codeLine = codeLine + ", Comparable<" + typeName + ">";
				}

				// The method is inserted right after the class's opening brace, at the current
				// indent plus one unit, so the main loop converts it like source code.
				if (BlockSearch.FindLine(linesOfCode, "{", lineIndex + 1, true, false, out int indexForInsertion, "", false))
				{
					string methodIndent = StringFunctions.CurrentIndent + Indentation.Indent;

					// compareTo returns -1 when this is less than the other, 1 when the other is
					// less than this, and otherwise 0; fourteen lines are inserted in all,
					// counting blanks.
					linesOfCode.Insert(indexForInsertion + 1, methodIndent + "public int compareTo(" + typeName + " otherInstance)");
					linesOfCode.Insert(indexForInsertion + 2, methodIndent + "{");

					linesOfCode.Insert(indexForInsertion + 3, methodIndent + Indentation.Indent + "if (lessThan(otherInstance))");
					linesOfCode.Insert(indexForInsertion + 4, methodIndent + Indentation.Indent + "{");
					linesOfCode.Insert(indexForInsertion + 5, methodIndent + Indentation.Indent + Indentation.Indent + "return -1;");
					linesOfCode.Insert(indexForInsertion + 6, methodIndent + Indentation.Indent + "}");

					linesOfCode.Insert(indexForInsertion + 7, methodIndent + Indentation.Indent + "else if (otherInstance.lessThan(this))");
					linesOfCode.Insert(indexForInsertion + 8, methodIndent + Indentation.Indent + "{");
					linesOfCode.Insert(indexForInsertion + 9, methodIndent + Indentation.Indent + Indentation.Indent + "return 1;");
					linesOfCode.Insert(indexForInsertion + 10, methodIndent + Indentation.Indent + "}");

					linesOfCode.Insert(indexForInsertion + 11, "");
					linesOfCode.Insert(indexForInsertion + 12, methodIndent + Indentation.Indent + "return 0;");
					linesOfCode.Insert(indexForInsertion + 13, methodIndent + "}");
					linesOfCode.Insert(indexForInsertion + 14, "");
				}
			}

			// An exception type with no bases extends RuntimeException.
			if (baseAndInterfaceClassesWithAccessModifier.Count == 0 && overriddenClassType.IsException)
			{
				codeLine = codeLine + " " + CppKeywords.Extends + " RuntimeException";
			}

			// A type with a destructor implements java.io.Closeable unless it already does; the
			// destructor's closing brace later adds super.close().
			if (overriddenClassType.HasDestructor && !overriddenClassType.IsCloseable && StringExtensions.IndexOfOrdinal(codeLine, "Closeable") == -1)
			{
				if (StringExtensions.IndexOfOrdinal(codeLine, "implements") == -1)
				{
					codeLine = codeLine + " implements java.io.Closeable";
				}
				else
				{
					codeLine = codeLine + ", java.io.Closeable";
				}
			}
		}

		// A type name in the rename table is replaced in the header.
		if (TypeRenames.TryGetRenamedType(typeName, out string renamedTypeName))
		{
			codeLine = StringFunctions.ReplaceWord(codeLine, typeName, renamedTypeName, false, true);
		}

		if (lineConverterFields.PendingTemplateText.Length > 0)
		{
			CodeConversions.ApplyTemplateText(ref codeLine, lineConverterFields.PendingTemplateText);
			lineConverterFields.PendingTemplateText = "";
		}
	}

	/// <summary>
	/// Handles lines that are only braces, else, try or do, keeping Blocks in step with the source.
	/// An opening brace opens the waiting block or pushes an unknown one; a closing brace pops a
	/// block and may exit a namespace, method, class, interface or enum. isBraceLine tells the
	/// caller to write the line; skipLine means the output is already written or the line is
	/// dropped.
	/// </summary>
	private static void ConvertBraceLine(ref string codeLine, LineConverterFields lineConverterFields, out bool isBraceLine, out bool skipLine, bool isLineConverter, ref StringBuilder output, StringBuilder mainOutput, List<string> linesOfCode, int lineIndex, ref string comment, bool changeInCommentsSection, Dictionary<string, int> localVariableDepths, List<string> referenceParameterNames, HashSet<string> parameterReferenceVariableNames, List<string> localVariableNames, List<string> pendingLines, ref int commentCount)
	{
		skipLine = false;

		// Classification looks at enum state; lines that are not brace lines return at once
		// without any change.
		LineClassifier.ClassifyBraceLine(codeLine, lineConverterFields.InsideEnum, out isBraceLine, out bool foundTry, out bool foundElse, out bool foundDo, out _, out bool foundOpenBrace, out bool foundCloseBrace);

		if (!isBraceLine)
		{
			return;
		}

		// A namespace block opens without output. Extern and except blocks open and the brace is
		// written. A brace that no waiting block expects is either an initializer list or pushes
		// an UnknownBlock, so its closing brace has something to pop.
		if (foundOpenBrace)
		{
			CodeBlock codeBlock;
			if (lineConverterFields.Blocks.Count > 0)
			{
				codeBlock = lineConverterFields.Blocks.Peek();
			}
			else
			{
				codeBlock = new CodeBlock(BlockType.UnknownBlock);
			}

			if (lineConverterFields.Blocks.Count > 0 && codeBlock.Type == BlockType.NamespaceBlock)
			{
				codeBlock.Open();
				skipLine = true;
				return;
			}

			if (lineConverterFields.Blocks.Count > 0 && codeBlock.Status != BlockStatus.WaitingForClosingBrace)
			{
				if (codeBlock.Type == BlockType.ExternBlock || codeBlock.Type == BlockType.ExceptBlock)
				{
					codeBlock.Open();
					return;
				}
			}

			if (lineConverterFields.Blocks.Count == 0 || codeBlock.Status != BlockStatus.WaitingForOpeningBrace)
			{
				// An initializer-list brace is not a block, so the line goes back to normal
				// conversion.
				if (CodeConversions.IsInitializerListBrace(ref codeLine, linesOfCode, lineIndex))
				{
					isBraceLine = false;
					return;
				}

				lineConverterFields.Blocks.Push(new CodeBlock(BlockType.UnknownBlock, BlockStatus.WaitingForClosingBrace));
				return;
			}

			// The top block was waiting for this brace, for example an if whose header is on the
			// previous line.
			codeBlock.Open();
			return;
		}

		// On a closing brace, PendingTypeName is taken from a closing class, interface or enum
		// block, so a declarator on the next line can use that type.
		if (foundCloseBrace)
		{
			if (lineConverterFields.Blocks.Count > 0)
			{
				if (changeInCommentsSection)
				{
					lineConverterFields.PendingTypeName = "";
				}
				else
				{
					BlockType closingBlockType = lineConverterFields.Blocks.Peek().Type;
					if (closingBlockType == BlockType.ClassBlock || closingBlockType == BlockType.InterfaceBlock || closingBlockType == BlockType.EnumBlock)
					{
						lineConverterFields.PendingTypeName = lineConverterFields.Blocks.Peek().Information;
					}
					else
					{
						lineConverterFields.PendingTypeName = "";
					}
				}

				// CloseBlock pops the top block and reports what kind of scope ended.
				BlockTracking.CloseBlock(lineConverterFields, linesOfCode, lineIndex, true, out bool closedClass, out bool closedInterface, out bool closedMethod, out bool closedEnum, out bool closedNamespace);

				// A closing enum brace is written by EnumConverter; namespace and method handling
				// below is skipped.
				if (closedEnum)
				{
					lineConverterFields.InsideEnum = false;
					lineConverterFields.EnumConverter.CloseEnum(codeLine, output);
				}
				else
				{
					// Leaving a namespace restores the outer namespace. If a package is still
					// active and more real code follows (not a brace or namespace line), a new
					// package statement with its imports is written to the main output.
					if (closedNamespace)
					{
						ClassAndNamespace.Current.ExitNamespace();

						lineConverterFields.CurrentNamespace = ClassAndNamespace.Current.GetNamespace();

						if (ClassAndNamespace.Current.PackageName.Length > 0)
						{
							int nextLineIndex = LineSearch.NextNonBlankLineIndex(linesOfCode, lineIndex + 1, true);
							if (nextLineIndex > -1 && !StringFunctions.StartsWithCode(linesOfCode[nextLineIndex], 0, '}', true) && !StringFunctions.StartsWithCode(linesOfCode[nextLineIndex], 0, "namespace ", true, true, true))
							{
								if (!StringExtensions.EndsWithOrdinal(mainOutput.ToString(), "\r\n"))
								{
									mainOutput.Append("\r\n");
								}

								mainOutput.Append("\r\npackage " + ClassAndNamespace.Current.PackageName + ";");
								if (lineIndex + 1 < linesOfCode.Count && linesOfCode[lineIndex + 1].Trim().Length > 0)
								{
									mainOutput.Append("\r\n");
								}

								AppendParentPackageImports(mainOutput);
								AppendStaticImports(mainOutput, lineConverterFields);
							}
						}

						// The closing namespace brace writes nothing, and output returns to the
						// main builder.
						output = mainOutput;
						skipLine = true;
						return;
					}

					if (closedMethod)
					{
						// A destructor body ends with super.close(), one indent unit deeper than
						// the closing brace.
						if (lineConverterFields.IsDestructor)
						{
							mainOutput.Append("\r\n" + StringFunctions.GetIndent(codeLine) + Indentation.Indent + "super.close();");
						}

						ResetMethodState(lineConverterFields, localVariableNames, localVariableDepths, referenceParameterNames);
					}
				}

				// Leaving a class or interface pops its access section and restores the outer one,
				// or "" at file scope.
				if ((closedClass || closedInterface) && lineConverterFields.AccessSpecifiers.Count > 0)
				{
					lineConverterFields.AccessSpecifiers.Pop();
					if (lineConverterFields.AccessSpecifiers.Count > 0)
					{
						lineConverterFields.CurrentAccess = lineConverterFields.AccessSpecifiers.Peek();
					}
					else
					{
						lineConverterFields.CurrentAccess = "";
					}
				}

				// Leaving an interface or class exits it from the class context, and from the
				// registry when depth allows; a class also clears line state, parameter reference
				// names and method state.
				if (closedInterface)
				{
					lineConverterFields.InsideInterface = false;
					if (ClassAndNamespace.Current.ClassDepth > 0)
					{
						TypeRegistry.Instance.ExitClass();
					}
					ClassAndNamespace.Current.ExitClass();
				}
				else if (closedClass)
				{
					LineState.Clear();
					parameterReferenceVariableNames.Clear();
					if (ClassAndNamespace.Current.ClassDepth > 0)
					{
						TypeRegistry.Instance.ExitClass();
					}
					ClassAndNamespace.Current.ExitClass();
					ResetMethodState(lineConverterFields, localVariableNames, localVariableDepths, referenceParameterNames);
				}

				if (!isLineConverter)
				{
					MessageLog.Write(output);
				}

				// Queued lines are flushed before the closing brace so they stay inside the scope
				// they came from.
				if (pendingLines.Count > 0)
				{
					CodeConversions.FlushPendingLines(pendingLines, output, OutputState.IsOutsideClass(output), ref commentCount);
				}

				// The closing brace is written by BlockTracking, which handles the trailing
				// comment by ref; the loop then skips the line.
				BlockTracking.WriteClosingBrace(codeLine, output, ref comment, lineConverterFields.InsideMethod);
				skipLine = true;

				// Member lines collected while inside the method are written after its closing
				// brace, one indent unit deeper when outside a class.
				if (closedMethod && !lineConverterFields.InsideMethod && lineConverterFields.PendingMemberLines.Count > 0)
				{
					foreach (string pendingMemberLine in lineConverterFields.PendingMemberLines)
					{
						if (OutputState.IsOutsideClass(output))
						{
							output.Append("\r\n" + Indentation.Indent + StringFunctions.GetIndent(codeLine) + pendingMemberLine);
						}
						else
						{
							output.Append("\r\n" + StringFunctions.GetIndent(codeLine) + pendingMemberLine);
						}
					}
					lineConverterFields.PendingMemberLines.Clear();
				}
			}

			// The registry's block depth is kept one above the block count after every closing
			// brace.
			TypeRegistry.Instance.SetBlockDepth(lineConverterFields.Blocks.Count + 1);
			return;
		}

		// Else, try and do lines push their block as they appear and wait for the next opening
		// brace.
		if (foundElse)
		{
			lineConverterFields.InsideMethod = true;
			lineConverterFields.Blocks.Push(new CodeBlock(BlockType.ElseBlock));
			return;
		}

		if (foundTry)
		{
			lineConverterFields.InsideMethod = true;
			lineConverterFields.Blocks.Push(new CodeBlock(BlockType.TryBlock));
			return;
		}

		if (foundDo)
		{
			lineConverterFields.InsideMethod = true;
			// Braces are added around an unbraced do body so its block gets a closing brace.
			StatementTests.EnsureBraces(linesOfCode, lineIndex);
			lineConverterFields.Blocks.Push(new CodeBlock(BlockType.DoWhileBlock));
		}
	}

	/// <summary>
	/// Imports each parent package of the current package that is known. For "a.b.c" it checks "a"
	/// and then "a.b", writing "import a.*;" for each known one, with one blank line before the
	/// first.
	/// </summary>
	private static void AppendParentPackageImports(StringBuilder output)
	{
		if (ClassAndNamespace.Current.PackageName.IndexOf('.') > -1)
		{
			bool missingPackageSpacer = true;

			int nextPackageDelimIndex = -1;

			// Each '.' marks the end of one parent package prefix; the full package name is never
			// imported.
			while ((nextPackageDelimIndex = ClassAndNamespace.Current.PackageName.IndexOf('.', nextPackageDelimIndex + 1)) > -1)
			{
				if (App.Canceled)
				{
					return;
				}

				string dependentPackageName = ClassAndNamespace.Current.PackageName.Substring(0, nextPackageDelimIndex);

				if (Definitions.IsKnownPackage(dependentPackageName))
				{
					if (missingPackageSpacer)
					{
						missingPackageSpacer = false;
						output.Append("\r\n");
					}

					output.Append("import " + dependentPackageName + ".*;\r\n");
				}
			}
		}
	}

	/// <summary>
	/// Writes collected static imports, one per line, after a blank line; nothing is written when
	/// there are none.
	/// </summary>
	private static void AppendStaticImports(StringBuilder output, LineConverterFields lineConverterFields)
	{
		if (lineConverterFields.StaticImports.Count > 0)
		{
			output.Append("\r\n");

			foreach (string currentStatic in lineConverterFields.StaticImports)
			{
				output.Append(currentStatic + "\r\n");
			}
		}
	}

	/// <summary>
	/// Stack of caller-supplied field sets for nested ConvertCPlusCode calls; the top non-null
	/// entry is the state a line conversion continues from.
	/// </summary>
	private static readonly Stack<LineConverterFields> lineConverterFieldsStack = new Stack<LineConverterFields>();

	/// <summary>
	/// Mutable state carried across lines of one conversion: block nesting, access sections, the
	/// current method's flags and pending template, type and member text.
	/// </summary>
	internal class LineConverterFields
	{
		public List<string> TemplateTypeParameters;
		public bool InsideMethod;
		public bool InlineMethodFound;
		public bool InsideInterface;
		public bool MethodHasSpecialReturn;
		public bool SpecialReturnHandled;
		public bool IsConstMethod;
		public bool IsStaticMethod;
		public bool IsDestructor;
		public bool InsideEnum;
		public ReturnConversion MethodReturnConversion;

		/// <summary>
		/// Copy used for conditional branches: the lists and stacks are new copies, and each block
		/// is cloned. ImportTracker, EnumConverter and MethodReturnConversion are copied by
		/// reference by MemberwiseClone and stay shared with the source.
		/// </summary>
		public LineConverterFields Clone
		{
			get
			{
				LineConverterFields copy = (LineConverterFields)MemberwiseClone();

				// ObjectCloner.Clone receives each collection plus an element cloner; null means
				// the elements are copied as is, which is enough for strings.
				copy.TemplateTypeParameters = ObjectCloner.Clone<string>(TemplateTypeParameters, null);
				copy.AccessSpecifiers = ObjectCloner.Clone<string>(AccessSpecifiers, null);
				copy.StaticImports = ObjectCloner.Clone<string>(StaticImports, null);
				copy.Blocks = ObjectCloner.Clone<CodeBlock>(Blocks, block => block.Clone);
				copy.PendingMemberLines = ObjectCloner.Clone<string>(PendingMemberLines, null);

				return copy;
			}
		}

		/// <summary>
		/// Access section per open class. The top is the current default and is replaced, not
		/// pushed, by access specifier lines.
		/// </summary>
		public Stack<string> AccessSpecifiers = new Stack<string>();
		/// <summary>
		/// Open blocks, innermost on top; brace lines open and close them, and their types decide
		/// what a closing brace ends.
		/// </summary>
		public Stack<CodeBlock> Blocks = new Stack<CodeBlock>();
		/// <summary>
		/// Template text from a preceding template line, applied to the next type or method header
		/// and then cleared.
		/// </summary>
		public string PendingTemplateText = "";
		public List<string> StaticImports = new List<string>();

		/// <summary>
		/// Member lines written after the current method's closing brace and then cleared.
		/// </summary>
		public List<string> PendingMemberLines = new List<string>();
		/// <summary>
		/// Collects imports recorded line by line; the main pass turns them into import text at the
		/// end.
		/// </summary>
		public ImportTracker ImportTracker = new ImportTracker();

		/// <summary>
		/// Name of a type whose closing brace was just seen; cleared by any line other than a field
		/// declaration.
		/// </summary>
		public string PendingTypeName = "";
		/// <summary>
		/// Current access section: "" at file scope, the class or struct default after a type
		/// header, or a later specifier.
		/// </summary>
		public string CurrentAccess = "";
		public string MethodName = "";
		public string CurrentNamespace = "";
		/// <summary>
		/// Template declaration for the next header; a field declaration discards it with a
		/// message, and method and type headers clear it after use.
		/// </summary>
		public string TemplateDeclaration = "";

		/// <summary>
		/// Converts enum headers, bodies and closing braces while InsideEnum is set.
		/// </summary>
		public EnumConverter EnumConverter = new EnumConverter();
	}
}
