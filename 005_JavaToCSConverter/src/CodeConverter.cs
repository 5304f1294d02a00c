/*
 * Converts Java source text into C++ text in two line-by-line passes. MainPass reads each line,
 * classifies it as a package, import, type header, member, statement or brace line, and sends it
 * through a fixed chain of rewrites. The results go to a builder for the class text and, when
 * definitions are split, to a second builder that holds the out-of-class method definitions.
 * FinalPass then rewrites the joined output for literals, keywords, access sections and user
 * rules, and adds file-level text such as using directives, a module line or an include guard.
 * ConvertFragment runs MainPass again on one statement. It pushes the caller's ConversionContext
 * on a shared stack, so the nested run sees the same blocks, flags and includes. Much of the state
 * lives in static helpers such as TypeScope, Symbols, Notes and BlockIndent, so a whole-file
 * MainPass resets them before it starts.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class CodeConverter
{
	/// <summary>
	/// Holds the caller's context for nested fragment conversions. MainPass peeks at the top entry,
	/// and a null entry is treated like an empty stack, so a fresh context is built.
	/// </summary>
	private static readonly Stack<ConversionContext> ContextStack = new Stack<ConversionContext>();

	/// <summary>
	/// Converts one statement in the middle of a larger conversion, for example a this(...) call
	/// that is lifted into a constructor initializer list. When a context is given, the fragment
	/// shares the caller's flags, block stack and includes. The finally pops the pushed entry even
	/// when MainPass throws, so the stack stays balanced for the caller.
	/// </summary>
	public static string ConvertFragment(string code, bool inMethodBody = true, ConversionContext context = null, bool trackIndentation = false)
	{
		try
		{
			ContextStack.Push(context);
			string converted, implementation;
			// separateImplementation is false here, so the implementation text stays empty and
			// only the main code is returned. The file names are empty because include building
			// runs only for whole files.
			MainPass(code, true, trackIndentation, inMethodBody, false, out converted, out implementation, "", "");
			return converted;
		}
		finally
		{
			ContextStack.Pop();
		}
	}

	/// <summary>
	/// First pass. index starts at -1 and is incremented at the top of each iteration, so every
	/// continue moves on to the next line. Helpers insert lines into the list or overwrite them
	/// with "ignore" while the loop runs, and the loop bound is read again on every pass. For a
	/// fragment with a context, text is written to a fresh builder and the caller's builder is put
	/// back at the end.
	/// </summary>
	public static void MainPass(string javaCode, bool isFragment, bool trackIndentation, bool inMethodBody, bool separateImplementation, out string code, out string implementationCode, string fileName, string headerFileName)
	{
		code = "";
		implementationCode = "";
		// Taken only for the profiling record at the end. The difference of two TickCount values
		// is in milliseconds.
		int startTickCount = Environment.TickCount;
		// Local copy of the split request. ConvertMethodHeader, ConvertClassHeader and
		// HandleBraces turn it off for inlined template or generic code and later set it back to
		// separateImplementation.
		bool splitImplementation = separateImplementation;
		// Names of the types declared in this input. Class, interface, enum and import handling
		// fill it, and include analysis reads it.
		List<string> declaredTypes = new List<string>();
		StringBuilder mainOutput = new StringBuilder();
		StringBuilder implementationOutput = new StringBuilder();
		bool namespaceOpened = false;
		// Set by the string-operation rewrite when an extra include is needed, then passed to
		// BuildIncludes after the loop.
		bool needsExtraInclude = false;
		// Collects local variable, array and string names seen during this pass, for the usage,
		// array and string rewrites further down the chain.
		LocalNames localNames = new LocalNames();
		ConversionContext context;
		StringBuilder parentOutput;
		// A pushed null context counts as none: a fresh context is made, and it takes the
		// inMethodBody argument.
		if (isFragment && ContextStack.Count > 0 && ContextStack.Peek() != null)
		{
			context = ContextStack.Peek();
			// Kept so the caller's builder can be restored after the fragment has been written to
			// mainOutput.
			parentOutput = context.Output;
		}
		else
		{
			context = new ConversionContext();
			context.InMethodBody = inMethodBody;
			parentOutput = null;
		}
		// Every write in the loop goes through context.Output. WriteMethodDefinition redirects it
		// to implementationOutput, and the loop points it back at mainOutput when the method block
		// closes.
		context.Output = mainOutput;
		string methodIndentation = "";
		List<string> lines = new List<string>(TextUtils.SplitLines(javaCode));
		// A whole file starts from a clean type scope and clean indentation state. A fragment
		// keeps whatever the enclosing conversion has built.
		if (!isFragment)
		{
			TypeScope.Current.Reset();
			BlockIndent.Reset();
			BlockIndent.ResetMembers();
			BlockIndent.SetLevel(context.Output, 0);
		}
		bool profiling = Profiling.Enabled;
		int index = -1;
		while (index < lines.Count - 1)
		{
			// Cancelling leaves the pass with the outputs assigned at the top, which are both
			// empty strings.
			if (App.CancelRequested)
			{
				return;
			}
			if (!isFragment)
			{
				Notes.StartLine();
			}
			// Per-line flags, reset for every line. The conversion branches set them, and the
			// write step after the big branch reads them.
			string trailingComment = "";
			bool restoreMainOutput = false;
			bool isMethodDefinition = false;
			string initializerList = "";
			bool isDeclaration = false;
			bool openNamespaceBrace = false;
			string templatePrefix = "";
			bool openBraceAfter = false;
			bool doWhileEnd = false;
			StatementKind kind = StatementKind.Other;
			index++;
			int lastIndex = index;
			// The carriage return is removed so that CRLF input lines compare and trim the same
			// way as LF lines.
			string line = lines[index].TrimEnd('\r');
			try
			{
				// Lines that have already been consumed were replaced by "ignore", for example a
				// this(...) or base(...) call moved into a constructor initializer list.
				if (line == "ignore")
				{
					continue;
				}
				if (!isFragment)
				{
					App.CurrentLine = line;
				}
				if (profiling)
				{
					Profiling.TraceLine(line, "MainPass", fileName, isFragment);
				}
				// Indentation is tracked for whole files, and for fragments only when
				// trackIndentation is set, so helpers can read the current line's leading
				// whitespace.
				if (!isFragment || trackIndentation)
				{
					TextUtils.CurrentIndentation = TextUtils.GetIndentation(line);
				}
				if (!isFragment && line.Length > 0)
				{
					// Once a type is open inside a namespace, source lines are indented further.
					// With nested namespace definitions they get one unit. Otherwise they get one
					// level per package segment, so package a.b.c adds three levels, matching the
					// three namespace blocks ConvertPackageStatement writes.
					if (TypeScope.Current.OpenTypeCount > 0 && namespaceOpened)
					{
						if (Options.Output.UseNestedNamespaceDefinition)
						{
							line = CodeText.IndentUnit + line;
						}
						else
						{
							line = TextUtils.IndentLevels(TypeScope.Current.PackageName.Split('.').Length) + line;
						}
					}
					// While output goes to the implementation builder, the line is re-indented
					// relative to methodIndentation, the indentation of the method header.
					if (splitImplementation && context.Output == implementationOutput)
					{
						ConversionHelpers.AdjustImplementationLine(ref line, methodIndentation);
					}
				}
				// Comment lines and blank lines skip every conversion and go straight to the write
				// step below.
				if (!TextUtils.StartsWithToken(line, 0, Comments.Marker, true, true, true) && line.Trim().Length != 0)
				{
					BlockIndent.StartLine();
					// The trailing comment is cut off before conversion and appended again after
					// the line is written, so no rewrite touches comment text.
					Comments.SplitTrailingComment(ref line, out trailingComment);
					// Type parameter names recorded for the enclosing class, then for the method,
					// are processed before any other rewrite sees the line.
					Symbols.Current.ProcessTypeParameters(ref line, context.ClassTypeParameters);
					Symbols.Current.ProcessTypeParameters(ref line, context.MethodTypeParameters);
					if (!isFragment)
					{
						App.CurrentStatement = line;
					}
					// A statement found in the wrong place is moved within the list by
					// MoveStatement, and this line is not written.
					if (StatementHelpers.IsMisplacedStatement(ref line, lines, index))
					{
						ConversionHelpers.MoveStatement(line, lines, index);
						continue;
					}
					// Member-level lines, those outside method bodies, get an extra member rewrite
					// before anything else.
					if (!context.InMethodBody)
					{
						ControlFlow.ConvertMemberLine(ref line, out _);
					}
					bool isAnnotationDefinition;
					// Annotations are stripped here. The override result is kept in
					// context.HasOverrideAnnotation, so the virtual and override handling later on
					// does not add a second override.
					StatementHelpers.ProcessAnnotations(ref line, isFragment, context.InEnumBody, out _, out context.HasOverrideAnnotation, out isAnnotationDefinition, out _);
					// An annotation type definition has no conversion: it is commented out and a
					// note is recorded.
					if (isAnnotationDefinition)
					{
						Notes.Add(NoteKind.AnnotationDefinitions);
						LineTools.CommentOut(ref line, lines, index);
					}
					else
					{
						if (!isFragment)
						{
							App.CurrentStatement = line;
						}
						bool isBraceLine, skipLine;
						// Brace lines and block keywords such as else, try, finally and do are
						// handled first. When HandleBraces has already written the line or moved
						// lines, skipLine stops any further work on it.
						HandleBraces(ref line, context, out isBraceLine, out skipLine, isFragment, mainOutput, implementationOutput, lines, ref index, ref lastIndex, ref trailingComment, out restoreMainOutput, ref splitImplementation, separateImplementation, namespaceOpened);
						if (skipLine)
						{
							continue;
						}
						if (!isBraceLine)
						{
							// A line that is only ";" is blanked outside method bodies. Inside a
							// body it is an empty statement and is kept.
							if (TextChecks.EndsWithChar(line, ';') && line.Trim() == ";")
							{
								if (!context.InMethodBody)
								{
									line = "";
								}
							}
							else
							{
								Preprocessor.RecordLine(line, lines, index);
								bool isInitializerBlock;
								// Returns true when an initializer block was consumed, and then
								// nothing is written for this line.
								if (StatementHelpers.HandleInitializerBlock(ref line, lines, ref index, out isInitializerBlock))
								{
									continue;
								}
								if (!isInitializerBlock)
								{
									// Statement keywords are converted on every line except enum
									// constant lines, which the enum converter handles itself.
									if (!context.InEnumBody || context.InMethodBody)
									{
										ConversionHelpers.ConvertStatementKeywords(ref line, lines, index);
									}
									// Joins a statement that continues over later lines into this
									// line and moves lastIndex past the lines it consumed.
									StatementJoiner.Join(ref line, lines, index, ref lastIndex, context);
									// Lambda arrows are held as "=>" for the rest of this pass.
									// FinalPass turns "=>" back into "->".
									line = TextUtils.ReplaceToken(line, "->", "=>", true, false, true);
									// Import lines keep their dotted names here. Every other line
									// gets the member, call and type rewrites.
									if (!TextUtils.StartsWithToken(line, 0, "import ", true, true, true))
									{
										MemberReplacements.ConvertMembers(ref line, lines, index);
										MemberReplacements.ConvertMethodCalls(ref line);
										TypeReplacements.ConvertTypes(ref line, false);
										MemberConverter.CheckIncludes(ref line, context.Includes);
									}
									bool finished = false;
									string anonymousType, anonymousArguments;
									int anonymousStart, bodyStart, bodyEnd;
									// An anonymous class is either turned into a lambda or
									// converted in place. When neither works, the line is
									// commented out with a note and the rest of the chain is
									// skipped.
									if (AnonymousClasses.TryFind(line, lines, index, out anonymousType, out anonymousArguments, out anonymousStart, out bodyStart, out bodyEnd))
									{
										bool convertedToLambda = false;
										string lambdaBody;
										// When the interface is functional and the body yields a
										// single lambda body, the text from the anonymous class
										// start to the end of the line becomes a lambda that
										// captures by reference ([&]).
										if (Options.Features.ConvertFunctionalInterfaces && StatementClassifier.IsFunctionalInterface(anonymousType) && StatementHelpers.TryGetLambdaBody(lines, bodyStart, bodyEnd, out lambdaBody))
										{
											line = line.Substring(0, anonymousStart) + "[&] (" + lambdaBody + ")";
											convertedToLambda = true;
										}
										if (!convertedToLambda && !AnonymousClasses.TryConvert(ref line, context.InMethodBody, context.IsStaticMethod, context.ClassTypeParameters, context.MethodTypeParameters, anonymousType, anonymousArguments, lines, index, anonymousStart))
										{
											LineTools.CommentOut(ref line, lines, index);
											Notes.Add(NoteKind.AnonymousInnerClassCouldNotBeConverted);
											finished = true;
										}
									}
									if (!finished)
									{
										bool convertAsStatement = false;
										// Inside an enum body the enum converter owns the line. It
										// may drop the line or finish it; otherwise the line goes
										// on through the general chain.
										if (context.InEnumBody)
										{
											bool skipEnumLine = false;
											bool enumLineDone = false;
											context.EnumConverter.ConvertLine(ref line, context, lines, index, ref trailingComment, ref skipEnumLine, ref enumLineDone);
											if (skipEnumLine)
											{
												continue;
											}
											if (enumLineDone)
											{
												finished = true;
											}
										}
										else if (TypeScope.Current.CurrentKind == TypeKind.InterfaceType && !context.InMethodBody)
										{
											// Interface members outside method bodies. Fields and
											// abstract methods are finished in
											// ConvertInterfaceMember. Statement-like kinds set
											// convertAsStatement and fall through to normal
											// classification.
											bool memberDone = false;
											ConvertInterfaceMember(ref line, context, lines, index, ref splitImplementation, separateImplementation, implementationOutput, isFragment, fileName, declaredTypes, ref trailingComment, ref convertAsStatement, ref isDeclaration, ref templatePrefix, ref memberDone, ref isMethodDefinition, ref methodIndentation, ref initializerList, ref kind);
											if (memberDone)
											{
												finished = true;
											}
										}
										if (!finished)
										{
											// In an interface, only lines flagged
											// convertAsStatement reach classification. Other
											// interface lines, including method headers already
											// handled, skip to the modifier, rename and include
											// steps further below.
											if (TypeScope.Current.CurrentKind != TypeKind.InterfaceType || convertAsStatement)
											{
												line = line.TrimEnd();
												// Inside a method body every line is a statement of
												// kind Other, and only member-level lines are
												// classified. The kind chosen here also decides
												// which of the rewrites below run: most of them run
												// only for Other and FieldDeclaration.
												if (context.InMethodBody || line.Trim().Length == 0)
												{
													kind = StatementKind.Other;
												}
												else
												{
													kind = StatementClassifier.Classify(line, LineTools.HasBody(line, lines, index), TypeScope.Current.GetClassName());
													switch (kind)
													{
														case StatementKind.AbstractMethodHeader:
															ConvertAbstractMethodHeader(ref line, context, lines, index, ref templatePrefix);
															break;
														case StatementKind.APIDeclaration:
															ConvertNativeDeclaration(ref line, context, lines, index, ref templatePrefix);
															break;
														case StatementKind.MethodHeader:
															ConvertMethodHeader(ref line, context, lines, index, ref splitImplementation, separateImplementation, ref isMethodDefinition, ref methodIndentation, ref trailingComment, ref templatePrefix, ref initializerList);
															break;
														case StatementKind.ClassHeader:
															ConvertClassHeader(ref line, context, lines, index, declaredTypes, separateImplementation, ref splitImplementation, ref trailingComment);
															break;
														case StatementKind.InterfaceHeader:
															ConvertInterfaceHeader(ref line, context, lines, index, declaredTypes);
															break;
														case StatementKind.RecordHeader:
															Notes.Add(NoteKind.RecordsNotConverted);
															LineTools.CommentOut(ref line, lines, index);
															finished = true;
															break;
														case StatementKind.EnumHeader:
															context.InEnumBody = true;
															context.EnumConverter.Begin(ref line, context, declaredTypes);
															break;
														case StatementKind.FieldDeclaration:
															// When definitions are split, a static field first
															// goes through MoveStaticInitializer. The static
															// definition returned by ConvertField is then
															// appended to the implementation text.
															if (splitImplementation && TextUtils.IndexOfKeyword(line, Keywords.Static, 0, true) > -1)
															{
																ConversionHelpers.MoveStaticInitializer(ref line, ref lastIndex, lines);
															}
															bool isConstant;
															string staticDefinition;
															DeclarationConverter.ConvertField(ref line, TypeScope.Current.GetClassName(), false, splitImplementation, false, out isConstant, out staticDefinition);
															if (splitImplementation && staticDefinition.Length > 0)
															{
																// A blank line separates the new definition from
																// earlier text unless the implementation text ends
																// with ";". So after "int A::x = 1;" the next static
																// definition follows on the very next line.
																if (!TextChecks.EndsWithChar(implementationOutput.ToString(), ';'))
																{
																	implementationOutput.Append("\r\n");
																}
																implementationOutput.Append("\r\n" + staticDefinition);
															}
															isDeclaration = true;
															// Anonymous classes collected while converting the
															// field are inserted into the lines at this point.
															AnonymousClasses.InsertPendingClasses(lines, ref lastIndex);
															break;
														case StatementKind.ImportStatement:
															bool skipImport;
															DeclarationConverter.ConvertImport(ref line, context, splitImplementation, implementationOutput, localNames, fileName, declaredTypes, out skipImport);
															// When ConvertImport sets skipImport, the import
															// line is not written at all.
															if (skipImport)
															{
																continue;
															}
															Symbols.Current.ConvertQualifiedNames(ref line);
															finished = true;
															break;
														case StatementKind.PackageStatement:
															bool namespacesWritten;
															ConvertPackageStatement(ref line, context, splitImplementation, implementationOutput, isFragment, ref namespaceOpened, ref openNamespaceBrace, out namespacesWritten);
															// For a multi-segment package written as one
															// namespace block per segment, the namespace text is
															// already in the output and the package line itself
															// is dropped.
															if (namespacesWritten)
															{
																continue;
															}
															finished = true;
															break;
													}
												}
												// Statements of kind Other are matched by their
												// leading keyword, in a fixed order, and the first
												// match wins.
												if (!finished && kind == StatementKind.Other)
												{
													// Local classes are not converted: they are
													// commented out and a note is recorded.
													if (TextUtils.StartsWithToken(line, 0, Keywords.Class, true, false, true))
													{
														Notes.Add(NoteKind.LocalClasses);
														LineTools.CommentOut(ref line, lines, index);
														finished = true;
													}
													else
													{
														if (TextUtils.StartsWithToken(line, 0, "assert", true, false, true))
														{
															StatementHelpers.ConvertAssert(ref line);
														}
														else if (context.InMethodBody && CodeScan.IsLocalDeclaration(line))
														{
															// The line is marked as a declaration so that the
															// assignment and static-member rewrites below treat
															// it as one.
															isDeclaration = true;
															DeclarationConverter.ConvertLocalDeclaration(ref line, context, lines, index);
														}
														else if (ControlFlow.IsIfStatement(line))
														{
															// An if statement also puts the context in
															// method-body mode. EnsureBraces runs on the list
															// before the IfBlock is pushed at the line's
															// indentation.
															context.InMethodBody = true;
															ControlFlow.EnsureBraces(lines, index);
															CodeBlock ifBlock = new CodeBlock(BlockType.IfBlock, context, TextUtils.GetIndentation(line));
															context.Blocks.Push(ifBlock);
														}
														else if (ControlFlow.IsElseIfStatement(line))
														{
															context.InMethodBody = true;
															context.Blocks.Push(new CodeBlock(BlockType.ElseIfBlock, context, TextUtils.GetIndentation(line)));
														}
														else if (ControlFlow.IsForStatement(line))
														{
															ControlFlow.EnsureBraces(lines, index);
															ConvertForStatement(ref line, context, lines, index);
														}
														else
														{
															bool isWhile, isDoWhileEnd;
															if (ControlFlow.IsWhileStatement(line, out isWhile, out isDoWhileEnd))
															{
																context.InMethodBody = true;
																if (isWhile)
																{
																	// A while with an empty body, such as "while
																	// (next());", is split in two. An indented ";" line
																	// is inserted after it and the header loses its
																	// semicolon, so the loop has a body line that
																	// EnsureBraces can wrap.
																	if (TextChecks.EndsWithChar(line, ';'))
																	{
																		lines.Insert(index + 1, TextUtils.GetIndentation(line) + CodeText.IndentUnit + ";");
																		line = line.TrimEnd(';');
																	}
																	ControlFlow.EnsureBraces(lines, index);
																	string condition;
																	ConversionHelpers.ExtractCondition(line, out condition);
																	// The condition is captured before ConvertWhile
																	// rewrites the header, and the while block keeps it.
																	CodeBlock whileBlock = new CodeBlock(BlockType.WhileBlock, condition, context, TextUtils.GetIndentation(line));
																	LoopConverter.ConvertWhile(ref line, lines, index);
																	context.Blocks.Push(whileBlock);
																}
																else if (isDoWhileEnd && context.Blocks.Count > 0 && context.Blocks.Peek().Type == BlockType.DoWhileBlock)
																{
																	// The closing "} while (...)" line of a do loop is
																	// written first. The do block itself is closed after
																	// the write step near the end of the iteration.
																	doWhileEnd = true;
																}
															}
															else if (TextUtils.StartsWithToken(line, 0, Keywords.Return, true, false, true))
															{
																// Return values are adjusted to the method's
																// converted return type. When no return type is
																// recorded, the line is left as it is.
																if (context.ReturnType != null)
																{
																	int returnIndex = TextChecks.IndexOfWord(line, Keywords.Return);
																	if (returnIndex > -1)
																	{
																		// Example: "    return count;" gives returnValue
																		// "count". If ConvertReturnValue changes it, the
																		// line is rebuilt as the original indentation +
																		// "return " + the new value + ";".
																		string returnValue = line.Substring(returnIndex + Keywords.Return.Length).TrimStart().TrimEnd(';', ' ');
																		if (context.ReturnType.ConvertReturnValue(ref returnValue, false))
																		{
																			line = TextUtils.GetIndentation(line) + Keywords.Return + " " + returnValue + ";";
																		}
																	}
																}
															}
															else if (TextUtils.StartsWithToken(line, 0, Keywords.Catch, true, false, true))
															{
																DeclarationConverter.ConvertCatch(ref line, context);
																context.Blocks.Push(new CodeBlock(BlockType.CatchBlock, context, TextUtils.GetIndentation(line)));
															}
															else if (TextUtils.StartsWithToken(line, 0, Keywords.Case, true, false, true))
															{
																context.InMethodBody = true;
																// Multi-value case labels are first expanded onto
																// separate lines. The enclosing switch block then
																// converts its own label and may ask for an opening
																// brace to be written after the line.
																ConversionHelpers.ExpandCaseLabels(line, lines, index, ref lastIndex);
																StatementHelpers.ConvertCaseLabel(ref line);
																if (context.Blocks.Count > 0)
																{
																	context.Blocks.Peek().ConvertCaseLabel(ref line, context, lines, index, ref openBraceAfter);
																}
															}
															else if (TextUtils.StartsWithToken(line, 0, Keywords.Switch, true, false, true))
															{
																context.InMethodBody = true;
																// The switch block is pushed before its header is
																// converted, because ConvertSwitchHeader works on
																// that block. If the header completes the switch by
																// itself, the rest of the chain is skipped.
																CodeBlock switchBlock = new CodeBlock(BlockType.SwitchBlock, context, TextUtils.GetIndentation(line));
																context.Blocks.Push(switchBlock);
																switchBlock.ConvertSwitchHeader(ref line, lines, index);
																if (switchBlock.IsComplete)
																{
																	finished = true;
																}
															}
															else if (TextChecks.RemoveWhitespace(line) == Keywords.Default + ":")
															{
																// A "default:" label, compared after all whitespace
																// is removed, so "default :" also matches.
																context.InMethodBody = true;
																if (context.Blocks.Count > 0)
																{
																	bool defaultDone;
																	context.Blocks.Peek().ConvertDefaultLabel(ref line, context, ref openBraceAfter, out defaultDone);
																	if (defaultDone)
																	{
																		finished = true;
																	}
																}
															}
															else if (TextChecks.EndsWithChar(line, ':') && Identifiers.IsIdentifier(line.TrimEnd(':').Trim()))
															{
																// A label line such as "outer:" is not written. Its
																// name is kept in context.PendingLabel for what
																// follows.
																context.PendingLabel = line.TrimEnd(':').TrimEnd();
																continue;
															}
															else if (TextUtils.StartsWithToken(line, 0, Keywords.Break + " ", true, false, true))
															{
																// The token includes a trailing space, so plain
																// "break;" does not match, only a break with a
																// label. Example: "break outer;" becomes "goto
																// outer" + BreakLabelSuffix + ";".
																line = TextUtils.ReplaceToken(line, Keywords.Break, "goto", false, false, true);
																line = line.TrimEnd(';').TrimEnd() + StatementClassifier.BreakLabelSuffix + ";";
															}
															else if (TextUtils.StartsWithToken(line, 0, Keywords.Continue + " ", true, false, true))
															{
																// The same for labelled continue: "continue outer;"
																// becomes "goto outer" + ContinueLabelSuffix + ";".
																line = TextUtils.ReplaceToken(line, Keywords.Continue, "goto", false, false, true);
																line = line.TrimEnd(';').TrimEnd() + StatementClassifier.ContinueLabelSuffix + ";";
															}
															else if (TextUtils.StartsWithToken(line, 0, "synchronized", true, false, true))
															{
																context.InMethodBody = true;
																// The lock block is pushed whether or not the lock
																// is converted, so the closing brace still has a
																// block to pair with.
																CodeBlock lockBlock = new CodeBlock(BlockType.LockBlock, context, TextUtils.GetIndentation(line));
																context.Blocks.Push(lockBlock);
																if (Options.Output.ConvertSynchronized)
																{
																	// With lock conversion on and a brace on the next
																	// code line, a std::scoped_lock statement is
																	// inserted as the first body line and the
																	// synchronized line itself is not written. Otherwise
																	// only a note is recorded.
																	int braceIndex = CodeScan.NextCodeLine(lines, index + 1);
																	if (braceIndex > -1 && TextUtils.StartsWithToken(lines[braceIndex], 0, '{', true))
																	{
																		int openParen = line.IndexOf('(');
																		int closeParen = Brackets.FindClosing(line, openParen);
																		if (closeParen > -1)
																		{
																			string lockTarget = Brackets.GetContents(line, openParen, closeParen);
																			string bodyIndentation;
																			// synchronized(this) locks the class's lock field.
																			// When there is none it uses lock_object, the
																			// std::mutex member that ConvertClassHeader inserts
																			// for such classes.
																			if (lockTarget == Keywords.This)
																			{
																				string lockField = ConversionHelpers.LockFieldName;
																				if (lockField.Length > 0)
																				{
																					lockTarget = lockField;
																				}
																				else
																				{
																					lockTarget = "lock_object";
																				}
																			}
																			// When definitions are split, the inserted lock line
																			// is indented one extra unit.
																			if (splitImplementation)
																			{
																				bodyIndentation = TextUtils.GetIndentation(line) + CodeText.IndentUnit + CodeText.IndentUnit;
																			}
																			else
																			{
																				bodyIndentation = TextUtils.GetIndentation(line) + CodeText.IndentUnit;
																			}
																			lines.Insert(braceIndex + 1, bodyIndentation + "std::scoped_lock<std::mutex> lock(" + lockTarget + ");");
																			continue;
																		}
																	}
																}
																else
																{
																	Notes.Add(NoteKind.MultithreadLocking);
																}
															}
															else if (TextUtils.StartsWithToken(line, 0, Keywords.Try, true, false, true) && TextChecks.StartsWithText(TextChecks.RemoveWhitespace(line), Keywords.Try + "("))
															{
																context.InMethodBody = true;
																// Only a try-with-resources that has a body is
																// converted. The try line is replaced in the output
																// by the resource statements and is not written
																// itself.
																if (LineTools.HasBody(line, lines, index))
																{
																	string resourceStatements;
																	DeclarationConverter.ConvertTryWithResources(line, lines, index, out resourceStatements, out _);
																	CodeBlock tryBlock = new CodeBlock(BlockType.TryWithResourceManagementBlock, context, TextUtils.GetIndentation(line));
																	context.Blocks.Push(tryBlock);
																	// The block is marked opened here unless an
																	// opening brace line follows, which HandleBraces
																	// skips and marks opened; the resource declarations
																	// are written in place of the try line.
																	int tryBraceIndex = CodeScan.NextCodeLine(lines, index + 1);
																	if (tryBraceIndex == -1 || !TextUtils.StartsWithToken(lines[tryBraceIndex], 0, '{', true))
																	{
																		tryBlock.MarkOpened();
																	}
																	Notes.Flush(context.Output);
																	if (resourceStatements.Length > 0)
																	{
																		context.Output.Append(resourceStatements);
																	}
																	continue;
																}
															}
														}
														if (!finished)
														{
															// In whole files an "else if" may be split into an
															// else and a new if. When that happens the current
															// block is closed and reopened, and an IfBlock is
															// pushed for the new if.
															if (!isFragment)
															{
																bool startsIf;
																StatementHelpers.SplitElseIf(ref line, context.Output, lines, index, out startsIf);
																if (startsIf)
																{
																	context.Blocks.Peek().MarkClosed();
																	context.Blocks.Peek().MarkOpened();
																	context.Blocks.Push(new CodeBlock(BlockType.IfBlock, context, TextUtils.GetIndentation(line)));
																}
															}
															// Inside a type that has an outer reference name,
															// references to the outer instance are rewritten
															// through that name.
															string outerReference = TypeScope.Current.OuterReferenceName;
															if (outerReference.Length > 0)
															{
																OuterReferences.Apply(ref line, outerReference);
															}
															// A line that IsLineRemoved reports is marked
															// finished and skips the rest of the chain, but the
															// write step still runs for it.
															if (ConversionHelpers.IsLineRemoved(ref line))
															{
																finished = true;
															}
															else
															{
																// Local variables are recorded before their types
																// are converted, so usages on later lines can be
																// looked up by name.
																MemberConverter.TrackLocalVariables(ref line, localNames.Variables);
																DeclarationConverter.ConvertVariableTypes(ref line);
															}
														}
													}
												}
												if (!finished)
												{
													// From here on the rewrites run in a fixed order.
													// Statements and fields get the full set, while
													// method and type headers get a narrower one.
													if (kind == StatementKind.Other || kind == StatementKind.FieldDeclaration)
													{
														StatementHelpers.ConvertInstanceOf(ref line);
														MemberConverter.ConvertVariableUsages(ref line, localNames.Variables);
														MemberConverter.ConvertAssignments(ref line, localNames.Variables, isDeclaration, context.Output);
														MemberConverter.ConvertComparisons(ref line);
														MemberConverter.ConvertArrayAccess(ref line, localNames.Arrays);
														MemberConverter.ConvertStringOperations(ref line, localNames.Strings, context.Includes, ref needsExtraInclude);
														MemberConverter.ConvertIncrements(ref line);
													}
													if (kind == StatementKind.Other || kind == StatementKind.FieldDeclaration || kind == StatementKind.AbstractMethodHeader || kind == StatementKind.MethodHeader)
													{
														// Static member references are converted for
														// statements, fields and both kinds of method
														// header.
														StaticMembers.Convert(ref line, isDeclaration);
													}
													if (kind == StatementKind.Other || kind == StatementKind.FieldDeclaration)
													{
														StatementHelpers.ConvertCasts(ref line);
														DeclarationConverter.ConvertArrayTypes(ref line);
														MemberConverter.ConvertInitializers(ref line);
													}
													ConversionHelpers.ConvertOperators(ref line);
													if (!isFragment)
													{
														// Include analysis sees the line after operator
														// conversion, and only for whole files. It is told
														// whether the line goes to the implementation text
														// and whether it is a method header.
														IncludeBuilder.AnalyzeLine(line, fileName, splitImplementation, context.Output == implementationOutput, declaredTypes, kind == StatementKind.MethodHeader);
													}
													if (kind == StatementKind.Other || kind == StatementKind.FieldDeclaration)
													{
														DeclarationConverter.ConvertGenericBrackets(ref line);
														DeclarationConverter.ConvertClassLiterals(ref line, lines, index, context);
														// Any ".class" left after class literal conversion
														// has no equivalent, and a note is recorded.
														if (TextUtils.IndexOfCode(line, ".class", 0, false, true) > -1)
														{
															Notes.Add(NoteKind.NoEquivalentToClassMethod);
														}
														DeclarationConverter.ConvertInstanceCreation(ref line);
														DeclarationConverter.ConvertWrapperTypes(ref line);
													}
													if (kind == StatementKind.Other || kind == StatementKind.FieldDeclaration)
													{
														// Each library-call rewrite may empty the line to
														// show it consumed it. An empty line is then dropped
														// instead of being written.
														string className = TypeScope.Current.GetClassName();
														Symbols.Current.ConvertStringCalls(ref line, className, isDeclaration);
														if (line.Length == 0)
														{
															continue;
														}
														Symbols.Current.ConvertCollectionCalls(ref line, className, isDeclaration);
														if (line.Length == 0)
														{
															continue;
														}
														Symbols.Current.ConvertStreamCalls(ref line, className, isDeclaration);
														if (line.Length == 0)
														{
															continue;
														}
														// Statement-call rewrites apply only to statements,
														// not to field declarations.
														if (kind == StatementKind.Other)
														{
															Symbols.Current.ConvertStatementCalls(ref line, className, isDeclaration);
															if (line.Length == 0)
															{
																continue;
															}
														}
														Symbols.Current.ConvertNewExpressions(ref line, false);
														Symbols.Current.ConvertArrayExpressions(ref line, false);
														Symbols.Current.ConvertFieldAccess(ref line, className, isDeclaration);
														Symbols.Current.ConvertStaticCalls(ref line, className, isDeclaration);
														Symbols.Current.ConvertMethodCalls(ref line, className, isDeclaration);
														Symbols.Current.ConvertPointerAccess(ref line, className, isDeclaration);
													}
													if (kind == StatementKind.Other || kind == StatementKind.FieldDeclaration)
													{
														MemberConverter.ConvertLengthAccess(ref line);
													}
													// The literal and null rewrites run for every kind
													// that reaches this point, headers included.
													ConversionHelpers.ConvertLiterals(ref line, lines, index);
													ConversionHelpers.ConvertNullLiterals(ref line);
												}
											}
											if (!finished)
											{
												// These last steps run for every line not already
												// finished, including interface lines that skipped
												// classification.
												DeclarationConverter.ConvertModifiers(ref line);
												if (kind == StatementKind.Other || kind == StatementKind.FieldDeclaration)
												{
													StatementHelpers.ConvertStringLiterals(ref line);
													DeclarationConverter.ConvertExceptionTypes(ref line, context);
												}
												context.Includes.ScanForIncludes(line);
												Renaming.ApplyRenames(ref line);
												Symbols.Current.ApplyTypeParameters(ref line, context.ClassTypeParameters);
												MemberConverter.ConvertCasts(ref line);
												if (kind == StatementKind.Other || kind == StatementKind.FieldDeclaration)
												{
													ConversionHelpers.ConvertThisReferences(ref line);
													if (!isFragment)
													{
														ConversionHelpers.ConvertConstructorLine(ref line, context.IsConstructor);
													}
												}
												// A wildcard type argument, written with or without
												// a space after "<", gets a note.
												if (TextUtils.IndexOfCode(line, "<?", 0, false, true) > -1 || TextUtils.IndexOfCode(line, "< ?", 0, false, true) > -1)
												{
													Notes.Add(NoteKind.WildcardGenerics);
												}
												if (!isFragment)
												{
													// String concatenation is rewritten only in whole
													// files, not in fragments.
													ConversionHelpers.ConvertStringConcatenation(ref line);
												}
												Symbols.Current.ConvertQualifiedNames(ref line);
												// An else-if block still waiting for its brace,
												// followed by a line that starts with "if", is
												// closed and reopened and an IfBlock is pushed, the
												// same as in the SplitElseIf case above.
												if (kind == StatementKind.Other && context.Blocks.Count > 0 && context.Blocks.Peek().Type == BlockType.ElseIfBlock && context.Blocks.Peek().State == BraceState.WaitingForOpeningBrace && TextChecks.StartsWithText(line.TrimStart(), "if"))
												{
													context.Blocks.Peek().MarkClosed();
													context.Blocks.Peek().MarkOpened();
													context.Blocks.Push(new CodeBlock(BlockType.IfBlock, context, TextUtils.GetIndentation(line)));
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Lines with more than one non-blank character get their final treatment here.
				// This includes comment lines, which skipped conversion.
				if (line.Trim().Length > 1)
				{
					if (TextUtils.StartsWithToken(line, 0, Comments.Marker, true, true, true))
					{
						// A commented-out static_assert still needs its include, because FinalPass
						// removes the comment marker from such lines.
						if (TextUtils.StartsWithToken(line, 0, Comments.Marker + "static_assert", true, true, true))
						{
							context.Includes.AddStaticAssertInclude();
						}
					}
					else
					{
						// Exits (return, throw, break and continue) are recorded before access
						// modifiers are applied. Applying them may write an access section to
						// context.Output ahead of the line.
						RecordExitStatement(line, context);
						bool isTypeHeader = kind == StatementKind.ClassHeader || kind == StatementKind.InterfaceHeader;
						ConversionHelpers.ApplyAccessModifiers(ref line, StatementClassifier.IsMemberDeclaration(kind), isTypeHeader, false, false, false, context.Output, ref context.CurrentAccessSpecifier);
					}
				}
				if (!isFragment)
				{
					Notes.Flush(context.Output);
				}
				// TryHold can keep the line back. Otherwise the line is appended, with CRLF before
				// every line except the first one in the builder.
				if (!StatementJoiner.TryHold(ref line, context, splitImplementation, methodIndentation))
				{
					if (context.Output.Length == 0)
					{
						context.Output.Append(line);
					}
					else
					{
						context.Output.Append("\r\n" + line);
					}
				}
				// With split definitions, the header stays in the class as a declaration ending in
				// ";". WriteMethodDefinition, after the try, writes the full definition header to
				// the implementation builder.
				if (splitImplementation && isMethodDefinition && !isFragment)
				{
					context.Output.Append(";");
				}
				// The trailing comment cut off earlier is appended after the line and after any
				// ";".
				if (trailingComment.Length > 0)
				{
					context.Output.Append(" " + Comments.Marker + trailingComment);
				}
				// A case label that needs a brace gets one on its own line, at the indentation of
				// the block on top of the stack.
				if (openBraceAfter && context.Blocks.Count > 0)
				{
					context.Output.Append("\r\n" + context.Blocks.Peek().Indentation + "{");
				}
				// A single-segment or nested-style package line opens its namespace brace here, in
				// both outputs when definitions are split.
				if (openNamespaceBrace)
				{
					context.Output.Append("\r\n{");
					if (splitImplementation)
					{
						implementationOutput.Append("\r\n{");
					}
				}
				// The do block is closed only after its closing line is written. Local scope
				// cleanup then runs for the depth the block had, Blocks.Count + 1.
				if (doWhileEnd && context.Blocks.Count > 0)
				{
					BlockCloser.CloseBlock(context, lines, index, false, out _, out _, out _, out _, out restoreMainOutput);
					Symbols.Current.CloseLocalScope(context.Blocks.Count + 1, context.Output);
				}
				// In snippet mode the last code line finishes an open method. When only the method
				// block remains, a closing brace is written and method state is cleared; otherwise
				// pending anonymous classes are inserted.
				if (kind == StatementKind.Other && !isFragment && App.IsSnippetMode && CodeScan.NextCodeLine(lines, index + 1) == -1)
				{
					if (context.InMethodBody && context.Blocks.Count == 1 && context.Blocks.Peek().Type == BlockType.MethodBlock)
					{
						context.Output.Append("\r\n}");
						EndMethod(context, lines, ref lastIndex);
					}
					else
					{
						AnonymousClasses.InsertPendingClasses(lines, ref lastIndex);
					}
				}
			}
			catch (Exception ex)
			{
				// An exception on one line is recorded as a note in the output, and the loop
				// carries on with the next line.
				Notes.AddException(context.Output, isFragment, ex);
			}
			// This runs after the try, so the definition header is still written when a later step
			// for the header line threw.
			if (splitImplementation && isMethodDefinition && !isFragment)
			{
				WriteMethodDefinition(ref line, context, implementationOutput, initializerList, templatePrefix, namespaceOpened);
			}
			// When a block written to the implementation builder closes, output goes back to the
			// class text.
			if (splitImplementation && restoreMainOutput && !isFragment)
			{
				context.Output = mainOutput;
			}
		}
		if (!isFragment)
		{
			// Namespaces opened by package lines are closed once the input ends, and only for
			// whole files.
			CloseNamespaces(namespaceOpened, context.Output, splitImplementation, implementationOutput);
		}
		string sourceIncludes = "";
		string implementationIncludes = "";
		string usingDirectives = "";
		// Includes and using directives are built only for whole files. In snippet mode the
		// implementation includes are skipped when no implementation text was written.
		if (!isFragment)
		{
			sourceIncludes = IncludeBuilder.BuildIncludes(headerFileName, context.Includes, needsExtraInclude, splitImplementation);
			usingDirectives = IncludeBuilder.BuildUsings(splitImplementation);
			if (splitImplementation)
			{
				if (!App.IsSnippetMode || implementationOutput.Length != 0)
				{
					implementationIncludes = IncludeBuilder.BuildImplementationIncludes(fileName, headerFileName);
				}
			}
		}
		// A fragment hands the caller's builder back to the shared context before returning.
		if (isFragment && parentOutput != null)
		{
			context.Output = parentOutput;
		}
		// Leading line breaks are trimmed when include or using text is put in front, so the code
		// starts right after those lines.
		if (implementationIncludes.Length > 0)
		{
			implementationCode = implementationIncludes + implementationOutput.ToString().TrimStart('\r', '\n');
		}
		else
		{
			implementationCode = implementationOutput.ToString();
		}
		if (sourceIncludes.Length > 0 || usingDirectives.Length > 0)
		{
			code = sourceIncludes + usingDirectives + mainOutput.ToString().TrimStart('\r', '\n');
		}
		else
		{
			code = mainOutput.ToString();
		}
		if (profiling)
		{
			Profiling.RecordTime(fileName, Environment.TickCount - startTickCount, "MP");
		}
	}

	/// <summary>
	/// Writes the closing braces that match the ones ConvertPackageStatement opened: one brace for
	/// the nested namespace style, otherwise one per package segment, innermost first. The
	/// implementation builder gets the same braces when definitions are split. Nothing is written
	/// when no namespace was opened.
	/// </summary>
	private static void CloseNamespaces(bool namespaceOpened, StringBuilder output, bool splitImplementation, StringBuilder implementationOutput)
	{
		if (!namespaceOpened)
		{
			return;
		}
		if (Options.Output.UseNestedNamespaceDefinition)
		{
			output.Append("\r\n}");
			if (splitImplementation)
			{
				implementationOutput.Append("\r\n}");
			}
		}
		else
		{
			// Example: package a.b.c gives 3 levels and writes IndentLevels(2) + "}", then
			// IndentLevels(1) + "}", then "}" at column zero. This mirrors the opening lines,
			// whose indentation grows by one level per segment.
			int levels = TypeScope.Current.PackageName.Split('.').Length;
			for (int level = 1; level <= levels; level++)
			{
				string closingBrace;
				if (level == levels)
				{
					closingBrace = "}";
				}
				else
				{
					closingBrace = TextUtils.IndentLevels(levels - level) + "}";
				}
				output.Append("\r\n" + closingBrace);
				if (splitImplementation)
				{
					implementationOutput.Append("\r\n" + closingBrace);
				}
			}
		}
	}

	public static string FinalPass(string code, bool isSourceFile, string fileName, bool ignoreLineLimit = false)
	{
		int startTickCount = Environment.TickCount;
		StringBuilder output = new StringBuilder();
		string pendingComment = "";
		// Set by PrepareFinalLine on one line. It is consumed by the next line with more than one
		// non-blank character, which is then appended without a line break before it.
		bool joinNextLine = false;
		List<string> lines = new List<string>(TextUtils.SplitLines(code));
		int convertedLineCount = 0;
		// True from an explicit public:, protected: or private: line up to the next line that
		// starts with "{". While it is true, access keywords are not converted.
		bool afterAccessSpecifier = false;
		bool profiling = Profiling.Enabled;
		// Set by the string literal suffix rewrite. When it is true, the string literals using
		// directive is added to source files.
		bool usesStringLiterals = false;
		int index = -1;
		while (index < lines.Count - 1)
		{
			if (App.CancelRequested)
			{
				return "";
			}
			index++;
			int lineIndex = index;
			string line = lines[index].TrimEnd('\r');
			if (line == "ignore")
			{
				continue;
			}
			if (profiling)
			{
				Profiling.TraceLine(line, "FinalPass", fileName, false);
			}
			Notes.StartLine();
			bool joinWithPrevious = false;
			bool isNamespaceLine = false;
			string trailingComment = "";
			string templateFollower = "";
			try
			{
				bool isComment = false;
				bool skipConversion = false;
				if (line.Trim().Length != 0)
				{
					// One-character lines, such as a lone brace, skip PrepareFinalLine, the
					// comment checks and the main rewrite chain, but still get whitespace
					// conversion and the post-processing rules.
					if (line.Trim().Length > 1)
					{
						TorbeLio.Apply(ref line);
						if (joinNextLine)
						{
							joinWithPrevious = true;
							joinNextLine = false;
						}
						bool skipLine;
						// PrepareFinalLine can exclude the line from conversion, hand back a
						// comment to attach to it, and ask for the next line to be joined on.
						ControlFlow.PrepareFinalLine(ref line, out pendingComment, out skipLine, out joinNextLine);
						if (skipLine)
						{
							skipConversion = true;
						}
						else if (TextUtils.StartsWithToken(line, 0, Comments.Marker, true, true, true))
						{
							// Comments that IsRemovableComment reports are dropped from the
							// output.
							if (ControlFlow.IsRemovableComment(lines, line, index))
							{
								continue;
							}
							// A commented-out static_assert is turned back into code by removing
							// its leading slashes, and is then converted like any other line.
							if (TextUtils.StartsWithToken(line, 0, Comments.Marker + "static_assert", true, true, true))
							{
								line = TextUtils.GetIndentation(line) + line.TrimStart().TrimStart('/');
							}
							else
							{
								isComment = true;
							}
						}
					}
					if (!skipConversion)
					{
						if (!isComment)
						{
							// IndexOf(':') is a cheap filter before the three token checks. An
							// explicit access line turns off access keyword conversion until the
							// next opening brace.
							if (!afterAccessSpecifier && line.IndexOf(':') > -1 && (TextUtils.StartsWithToken(line, 0, "public:", true, true, true) || TextUtils.StartsWithToken(line, 0, "protected:", true, true, true) || TextUtils.StartsWithToken(line, 0, "private:", true, true, true)))
							{
								afterAccessSpecifier = true;
							}
							else if (afterAccessSpecifier && TextUtils.StartsWithToken(line, 0, '{', true))
							{
								afterAccessSpecifier = false;
							}
						}
						// Comments and preprocessor lines that start with "#" skip the rewrite
						// chain.
						if (line.Trim().Length > 1 && !isComment && !TextUtils.StartsWithToken(line, 0, '#', true))
						{
							if (!ignoreLineLimit && App.IsLineLimited)
							{
								// The counter is incremented inside the call, so only lines that
								// reach this point count toward the limit. Once the limit is
								// reached the loop stops and the remaining lines are not written.
								if (App.LineLimitReached(convertedLineCount = convertedLineCount + 1, output))
								{
									break;
								}
							}
							App.CurrentStatement = line;
							Comments.SplitTrailingComment(ref line, out trailingComment);
							if (trailingComment.Length > 0)
							{
								ConversionHelpers.AdjustTrailingComment(ref line, lines, index, ref trailingComment);
							}
							// A namespace line that already holds its brace skips conversion and
							// the user rules.
							if (TextChecks.StartsWithText(line, Keywords.Namespace + " ") && line.IndexOf('{') > -1)
							{
								isNamespaceLine = true;
								skipConversion = true;
							}
							else
							{
								// A line that CodeScan merges into the previous output line is not
								// written on its own.
								if (CodeScan.MergesIntoPrevious(line, lines, ref lineIndex, trailingComment))
								{
									continue;
								}
								if (!Options.Features.KeepCloseableNamespace)
								{
									line = TextUtils.ReplaceWord(line, "java::io::Closeable", "Closeable", true, true);
								}
								// With std::optional enabled, OptionalInt, OptionalLong and
								// OptionalDouble, bare or java::util-qualified, are replaced by
								// std::optional types.
								if (Options.Features.UseStdOptional)
								{
									line = TextUtils.ReplaceWord(line, "OptionalInt", "std::optional<int>", true, true);
									line = TextUtils.ReplaceWord(line, "java::util::OptionalInt", "std::optional<int>", true, true);
									line = TextUtils.ReplaceWord(line, "OptionalLong", "std::optional<DorbevoCoreTempLong>", true, true);
									line = TextUtils.ReplaceWord(line, "java::util::OptionalLong", "std::optional<DorbevoCoreTempLong>", true, true);
									line = TextUtils.ReplaceWord(line, "OptionalDouble", "std::optional<double>", true, true);
									line = TextUtils.ReplaceWord(line, "java::util::OptionalDouble", "std::optional<double>", true, true);
								}
								// Turns back the "->" to "=>" change that MainPass made, so lambda
								// arrows are written as "->" again.
								line = TextUtils.ReplaceToken(line, "=>", "->", true, false, true);
								// A template line followed by its continuation has the
								// continuation written right after it and the continuation
								// line set to "ignore", so it is not processed twice.
								if (TextUtils.StartsWithToken(line, 0, "template", true, false, true) && index + 1 < lines.Count && ConversionHelpers.IsTemplateContinuation(lines[index + 1]))
								{
									string nextLine = lines[index + 1].TrimEnd('\r');
									nextLine = TextUtils.ConvertLeadingWhitespace(nextLine);
									templateFollower = nextLine;
									lines[index + 1] = "ignore";
								}
								TemplateSyntax.Convert(ref line);
								ConversionHelpers.ConvertCharLiterals(ref line);
								ConversionHelpers.ConvertNumericLiterals(ref line);
								// The D literal suffix is removed and L is replaced by LL; the
								// helper decides what counts as a literal suffix.
								LiteralSuffixes.Replace(ref line, "D", "");
								LiteralSuffixes.Replace(ref line, "L", "LL");
								CodeScan.ConvertHexLiterals(ref line);
								MemberConverter.ConvertKeywords(ref line);
								ConversionHelpers.ConvertKeywords(ref line);
								ConversionHelpers.ConvertArrays(ref line);
								ConversionHelpers.ConvertExceptions(ref line);
								ConversionHelpers.ConvertSpecialLines(ref line, lines, index);
								// ConvertSpecialLines can set the line to "ignore" to drop it.
								if (line == "ignore")
								{
									continue;
								}
								ConversionHelpers.ConvertStringTypes(ref line);
								ConversionHelpers.ConvertBooleans(ref line);
								ConversionHelpers.ConvertStringLiteralSuffix(ref line, ref usesStringLiterals);
								// With using namespace std in source files, std:: qualifiers are
								// removed. The directive itself is inserted after the loop.
								if (isSourceFile && Options.Output.UsingNamespaceStd)
								{
									line = TextUtils.ReplaceWord(line, "std::", "", true, true);
								}
								if (!afterAccessSpecifier)
								{
									ConversionHelpers.ConvertAccessKeywords(ref line);
								}
								MemberReplacements.ConvertFinal(ref line);
								// Digit separators are switched from underscore to apostrophe, so
								// 1_000_000 becomes 1'000'000.
								CodeScan.ReplaceDigitSeparators(ref line, '_', '\'');
								// Notes gathered while rewriting this line are written before it.
								Notes.Flush(output);
							}
						}
						if (!skipConversion)
						{
							// User line rules and replacements skip comments and namespace lines,
							// while leading-whitespace conversion applies to every line.
							if (!isComment && !isNamespaceLine)
							{
								Options.PostProcess.ApplyLineRules(ref line, lines, index, false);
							}
							line = TextUtils.ConvertLeadingWhitespace(line);
							if (!isComment && !isNamespaceLine)
							{
								Options.PostProcess.ApplyReplacements(ref line);
							}
							if (isComment)
							{
								bool skipComment;
								// Comment lines are handed to WriteCommentLine, which may drop
								// them.
								StatementHelpers.WriteCommentLine(line, output, lines, index, out skipComment);
								if (skipComment)
								{
									continue;
								}
							}
							Renaming.ApplyFinal(ref line);
						}
					}
				}
				// The length check avoids the replace call on lines too short to contain
				// "DorbevoGlobalScope".
				if (line.IndexOf(':') > -1 && line.Length > "DorbevoGlobalScope".Length)
				{
					line = TextUtils.ReplaceWord(line, "DorbevoGlobalScope::", "::", true, true);
				}
				if (isComment)
				{
					line = Options.PostProcess.ConvertComment(line);
					ConversionHelpers.ConvertCommentLine(ref line);
				}
				if (!isComment && !isNamespaceLine)
				{
					if (Options.PostProcess.CollectStatistics)
					{
						Options.PostProcess.Collect(line, lines, index);
					}
					bool skipLine;
					// Multi-line rules may consume following lines and move index forward past
					// them, or drop this line.
					Options.PostProcess.ApplyMultiLineRules(ref line, lines, ref index, out skipLine);
					if (skipLine)
					{
						continue;
					}
					Options.Custom.ApplyReplacements(ref line, lines, index);
				}
				// A line that IsDuplicate reports, judged against the output so far, is not
				// written.
				if (Preprocessor.IsDuplicate(line, output))
				{
					continue;
				}
				// A joined line is appended directly to the previous one, with no line break.
				if (output.Length == 0 || joinWithPrevious)
				{
					output.Append(line);
				}
				else
				{
					output.Append("\r\n" + line);
				}
				// This line's own trailing comment takes priority. A pending comment from
				// PrepareFinalLine is used only when there is none, and is then cleared.
				if (trailingComment.Length > 0)
				{
					output.Append(" " + Options.PostProcess.ConvertComment(Comments.Marker + trailingComment));
				}
				else if (pendingComment.Length > 0)
				{
					output.Append(" " + pendingComment);
					pendingComment = "";
				}
				// A template continuation taken from the next input line is written right after
				// the template line.
				if (templateFollower.Length > 0)
				{
					output.Append("\r\n" + templateFollower);
				}
			}
			catch
			{
				Notes.AddFailure(output);
			}
		}
		// Whole-file output ends with a line break. Snippet output is left as it is.
		if (!App.IsSnippetMode && !TextChecks.EndsWithText(output.ToString(), "\r\n"))
		{
			output.Append("\r\n");
		}
		if (isSourceFile)
		{
			// Each Insert(0) puts its text at the very start, so the std directive, inserted last,
			// ends up above the string-literals directive.
			if (usesStringLiterals)
			{
				output.Insert(0, "using namespace std::literals::string_literals;\r\n\r\n");
			}
			if (Options.Output.UsingNamespaceStd)
			{
				output.Insert(0, "using namespace std;\r\n\r\n");
			}
		}
		string result = output.ToString();
		// Whole-text replacements run on the joined result, before the file prefixes and the
		// module or guard text are added.
		StringReplacements.Apply(ref result);
		if (profiling)
		{
			Profiling.RecordTime(fileName, Environment.TickCount - startTickCount, "FP");
		}
		if (!isSourceFile && Options.Custom.HeaderFilePrefix.Length > 0)
		{
			result = Options.Custom.HeaderFilePrefix + result;
		}
		else if (isSourceFile && Options.Custom.SourceFilePrefix.Length > 0)
		{
			result = Options.Custom.SourceFilePrefix + result;
		}
		if (Modules.Enabled)
		{
			if (App.IsSnippetMode)
			{
				if (TextChecks.IndexOfWord(result, "export class ") == -1)
				{
					result = "//" + Options.Custom.SnippetNotice + ConversionHelpers.ModuleSnippetNotice + "\r\n\r\n" + result;
				}
				result = "export module snippet;\r\n\r\n" + result;
			}
			else
			{
				result = "export module " + FileNames.GetModuleName(fileName) + ";\r\n\r\n" + result;
			}
		}
		else if (!App.IsSnippetMode && !isSourceFile)
		{
			if (Options.Output.UsePragmaOnce)
			{
				result = "#pragma once\r\n\r\n" + result;
			}
			else
			{
				result = ConversionHelpers.AddIncludeGuard(result, fileName);
			}
		}
		return result;
	}

	/// <summary>
	/// Clears the method-scoped flags after a method body closes and sets the indent level to the
	/// number of blocks still open plus one. It then inserts the anonymous classes collected while
	/// converting the method.
	/// </summary>
	private static void EndMethod(ConversionContext context, List<string> lines, ref int lastIndex)
	{
		context.InMethodBody = false;
		context.IsStaticMethod = false;
		context.HasOverrideAnnotation = false;
		context.ReturnType = null;
		context.IsConstructor = false;
		BlockIndent.SetLevel(context.Output, context.Blocks.Count + 1);
		TypeScope.Current.EndMethod();
		AnonymousClasses.InsertPendingClasses(lines, ref lastIndex);
	}

	/// <summary>
	/// Converts a method or constructor header and prepares its body by inserting lines into the
	/// list ahead of the loop: deletes in close(), the outer-instance assignment, the field
	/// initializer call and parameter statements. It fills initializerList and templatePrefix for
	/// WriteMethodDefinition and sets context flags that later body lines read. It pushes a
	/// MethodBlock so the matching closing brace ends the method.
	/// </summary>
	private static void ConvertMethodHeader(ref string line, ConversionContext context, List<string> lines, int index, ref bool splitImplementation, bool separateImplementation, ref bool isMethodDefinition, ref string methodIndentation, ref string trailingComment, ref string templatePrefix, ref string initializerList)
	{
		context.InMethodBody = true;
		context.IsStaticMethod = TextUtils.IndexOfKeyword(line, Keywords.Static, 0, true) > -1;
		// The local counter starts again from zero for every method.
		context.LocalCounter = 0;
		bool isCloseMethod = false;
		// For close() in a nested type with auto-delete enabled, pending delete statements are
		// inserted right after the opening brace, in list order.
		if (ConversionHelpers.CloseableSupport && line.Contains("void close()"))
		{
			isCloseMethod = true;
			if (ConversionHelpers.AutoDeleteMembers && TypeScope.Current.NestingLevel > 0)
			{
				int braceIndex = CodeScan.NextCodeLine(lines, index + 1);
				if (braceIndex > -1 && TextUtils.StartsWithToken(lines[braceIndex], 0, '{', true))
				{
					string bodyIndentation = TextUtils.GetIndentation(line) + CodeText.IndentUnit;
					int insertIndex = braceIndex;
					List<string> deletes = Symbols.Current.PendingDeletes;
					if (deletes != null)
					{
						List<string> existingCalls = new List<string>();
						LineTools.FindCalls(lines, "close", braceIndex + 1, false, false, existingCalls);
						for (int i = 0; i < existingCalls.Count; i++)
						{
							existingCalls[i] = existingCalls[i].Trim();
						}
						foreach (string deleteStatement in deletes)
						{
							// A delete is skipped when the body already calls close on the same
							// target. "delete m_file;" maps to "m_file.close();", which is
							// compared with the trimmed close calls already in the body.
							string closeCall = deleteStatement.Substring("delete".Length).TrimStart().TrimEnd(';', ' ') + ".close();";
							if (!existingCalls.Contains(closeCall))
							{
								insertIndex++;
								lines.Insert(insertIndex, bodyIndentation + deleteStatement);
							}
						}
					}
				}
			}
		}
		// The first method of a type writes a public: section. The section is marked as started
		// even when nothing was written, so later methods do not try again.
		if (!TypeScope.Current.PublicSectionStarted && ConversionHelpers.WritePublicSection(context.Output, ref context.CurrentAccessSpecifier, TextUtils.GetIndentation(line)))
		{
			TypeScope.Current.StartPublicSection();
		}
		if (!TypeScope.Current.PublicSectionStarted)
		{
			TypeScope.Current.StartPublicSection();
		}
		TypeScope.Current.SetMethodHeader(line);
		bool needsParameterStatements;
		int genericParameterCount;
		MethodReturnInfo returnInfo;
		// Sets templatePrefix, whether parameter statements are needed, the generic parameter
		// count, context.IsConstructor and the return info. All of these drive the steps below.
		DeclarationConverter.ConvertMethodSignature(ref line, lines, index, TypeScope.Current.GetClassName(), false, false, context.Output, true, out templatePrefix, context.HasOverrideAnnotation, out needsParameterStatements, out genericParameterCount, out context.IsConstructor, out returnInfo, TypeScope.Current.TypeParameters, context.Includes, isCloseMethod);
		// With inline template methods on, generic methods (those with a template prefix), and
		// methods of generic classes when that option is also on, stay inline. Every other method
		// returns to the requested split.
		if (Options.Output.InlineTemplateMethods)
		{
			if (templatePrefix.Length > 0)
			{
				splitImplementation = false;
			}
			else if (Options.Output.InlineGenericClasses && TypeScope.Current.IsGeneric)
			{
				splitImplementation = false;
			}
			else
			{
				splitImplementation = separateImplementation;
			}
		}
		string methodName = StatementClassifier.GetMethodName(line);
		bool isMainMethod = false;
		// main is recognised after parameter conversion, as a single array<std::wstring>
		// parameter. With main argument conversion on, "array<std::wstring> args" becomes
		// "std::vector<std::wstring> &args" and main support is requested.
		if (context.IsStaticMethod && methodName == "main" && TextUtils.StartsWithToken(line, 0, "public static void main(", true, true, true))
		{
			int openParen = line.IndexOf('(');
			int closeParen = Brackets.FindClosing(line, openParen);
			if (closeParen > -1)
			{
				string parameters = Brackets.GetContents(line, openParen);
				if (parameters.Length > 0 && TextUtils.SplitTopLevel(parameters, ',', false).Length == 1 && TextChecks.StartsWithText(parameters, "array<std::wstring>"))
				{
					isMainMethod = true;
					if (Options.Output.ConvertMainArguments)
					{
						string argumentName = Identifiers.GetIdentifierBefore(parameters, -1);
						string newParameters = "std::vector<std::wstring> &" + argumentName;
						line = TextUtils.ReplaceAt(line, openParen + 1, closeParen - openParen - 1, newParameters);
						MainSupport.Require(true);
					}
				}
			}
		}
		string renamedMethod;
		RenameKind renameKind;
		// Method renames apply to every method except main and constructors. A rename kind other
		// than None is registered under the old name.
		if (!isMainMethod && !context.IsConstructor && Symbols.Current.TryGetMethodRename(out renamedMethod, out renameKind))
		{
			if (renameKind != RenameKind.None)
			{
				Symbols.Current.RegisterMethodRename(methodName, renameKind);
			}
			line = TextUtils.ReplaceWord(line, methodName, renamedMethod, false, true);
			methodName = renamedMethod;
		}
		// The return info becomes context.ReturnType, which return statements in the body use to
		// convert their values. Without return info it is cleared.
		if (returnInfo != null)
		{
			string wrapper = returnInfo.Wrapper;
			string typeName = returnInfo.TypeName;
			string pointerKind = returnInfo.PointerKind;
			if (Options.Output.AdjustReturnTypes && wrapper.Length > 0)
			{
				ConversionHelpers.AdjustReturnType(ref wrapper, ref typeName, ref pointerKind);
			}
			context.ReturnType = new ReturnTypeInfo(typeName, pointerKind, wrapper);
		}
		else
		{
			context.ReturnType = null;
		}
		bool isFinalizer = false;
		bool hasExplicitInitializer = false;
		string memberInitializers = "";
		// Constructors, except those of the program class, get an initializer list built from a
		// leading this(...) or base(...) call. They also get outer-instance passing for inner
		// classes and the field and member initializers.
		if (context.IsConstructor && TypeScope.Current.GetClassName() != ConversionHelpers.ProgramClassName)
		{
			string renamedClass;
			if (Renaming.TryGetRename(methodName, out renamedClass))
			{
				line = TextUtils.ReplaceWord(line, methodName, renamedClass, false, true);
			}
			int braceIndex = CodeScan.NextCodeLine(lines, index + 1);
			if (braceIndex > -1 && TextUtils.StartsWithToken(lines[braceIndex], 0, '{', true))
			{
				// Non-static constructors of inner classes receive the outer instance as an extra
				// first parameter.
				bool passOuterInstance = !context.IsStaticMethod && TypeScope.Current.IsInnerClass;
				int firstIndex = CodeScan.NextCodeLine(lines, braceIndex + 1);
				string firstStatement = lines[firstIndex].Trim();
				string bodyIndentation;
				// In an empty body the first code line is the closing brace, so the body
				// indentation is one unit deeper than that brace.
				if (firstStatement == "}")
				{
					bodyIndentation = TextUtils.GetIndentation(lines[firstIndex]) + CodeText.IndentUnit;
				}
				else
				{
					bodyIndentation = TextUtils.GetIndentation(lines[firstIndex]);
				}
				int insertIndex;
				bool callsThis = TextChecks.StartsWithText(firstStatement, Keywords.This + "(");
				bool callsBase = !callsThis && TextChecks.StartsWithText(firstStatement, "base(");
				// Without a delegating call, inserted lines go right after the opening brace. A
				// base class that needs an outer instance gets its outer argument through the
				// initializer list.
				if (!callsThis && !callsBase)
				{
					if (passOuterInstance)
					{
						ClassInfo baseClass = Symbols.Current.FindBaseClass(TypeScope.Current.QualifiedName, TypeScope.Current.ExtendedTypeName);
						if (baseClass != null)
						{
							ClassDetails baseDetails = Symbols.Current.FindClass(baseClass.QualifiedName);
							if (baseDetails != null && baseDetails.RequiresOuterInstance)
							{
								string outerArgument = StatementHelpers.GetOuterArgument(baseClass.Name, TypeScope.Current.OuterClassName);
								initializerList = " : " + baseClass.Name + "(" + outerArgument + ")";
							}
						}
					}
					insertIndex = braceIndex;
				}
				else
				{
					// With a delegating call, inserted lines go after that call's line, which is
					// set to "ignore" once the call has moved into the initializer list.
					insertIndex = firstIndex;
					// A call that creates an anonymous class stays in the body and is not moved.
					if (!AnonymousClasses.TryFind(firstStatement, lines, firstIndex, out _, out _, out _, out _, out _))
					{
						if (callsThis)
						{
							// For inner classes the outer parameter is passed on as the first
							// argument. "this(1)" becomes "this(" + OuterParameterName + ", 1)",
							// and "this()" gets the name alone.
							if (passOuterInstance)
							{
								int openParen = firstStatement.IndexOf('(');
								if (Brackets.GetParenthesized(firstStatement, openParen).Length == 0)
								{
									firstStatement = firstStatement.Insert(openParen + 1, StatementHelpers.OuterParameterName);
								}
								else
								{
									firstStatement = firstStatement.Insert(openParen + 1, StatementHelpers.OuterParameterName + ", ");
								}
							}
							// Without a class name the call cannot become an initializer. It is
							// kept only as a trailing comment, and a note is recorded.
							if (TypeScope.Current.GetClassName().Length == 0)
							{
								Notes.Add(NoteKind.NoCurrentClassCanBeDetermined);
								if (trailingComment.Length > 0)
								{
									trailingComment = trailingComment + " - " + firstStatement;
								}
								else
								{
									trailingComment = firstStatement;
								}
							}
							else
							{
								// The call is converted as a fragment that shares this context,
								// then "this" is replaced by the class name and the call's own
								// trailing comment is joined to the header's. Example: "this(0);"
								// in class Point gives initializerList " : Point(0)".
								firstStatement = ConvertFragment(firstStatement, true, context, false);
								firstStatement = TextUtils.ReplaceWord(firstStatement, Keywords.This, TypeScope.Current.GetClassName(), false, true);
								string callComment;
								Comments.SplitTrailingComment(ref firstStatement, out callComment);
								if (trailingComment.Length > 0)
								{
									trailingComment = trailingComment + " - " + callComment;
								}
								else
								{
									trailingComment = callComment;
								}
								// Marks the constructor as delegating. Field and member
								// initializers are then kept out of the list, since C++ allows no
								// other initializers beside a delegating call.
								hasExplicitInitializer = true;
								initializerList = " : " + firstStatement.TrimEnd(';', ' ');
							}
							lines[firstIndex] = "ignore";
						}
						else if (callsBase)
						{
							// For inner subclasses, the base call's arguments are rebuilt by
							// running a synthetic "new" of the base class through the
							// new-expression rewrite. The part from the first "(" is then kept
							// under the name base, unless the outer parameter is already the first
							// argument.
							if (passOuterInstance)
							{
								ClassInfo baseClass = Symbols.Current.FindBaseClass(TypeScope.Current.QualifiedName, TypeScope.Current.ExtendedTypeName);
								if (baseClass != null)
								{
									int openParen = firstStatement.IndexOf('(');
									string arguments = firstStatement.Substring(openParen);
									if (!TextUtils.StartsWithToken(arguments, 1, StatementHelpers.OuterParameterName, true, true, true))
									{
										string creation = "x = new " + baseClass.QualifiedName + baseClass.TypeArguments + arguments;
										Symbols.Current.ConvertNewExpressions(ref creation, false);
										int argumentStart = creation.IndexOf('(');
										if (argumentStart > -1)
										{
											firstStatement = TextUtils.GetIndentation(firstStatement) + "base" + creation.Substring(argumentStart);
											lines[firstIndex] = firstStatement;
										}
									}
								}
							}
							// With no known base class the call cannot be an initializer. "base"
							// is turned back into "super" and the statement is kept as a trailing
							// comment with a note.
							if (TypeScope.Current.BaseClassQualifiedName.Length == 0)
							{
								Notes.Add(NoteKind.NoBaseClassCanBeDetermined);
								firstStatement = TextUtils.ReplaceWord(firstStatement, "base", "super", false, true);
								if (trailingComment.Length > 0)
								{
									trailingComment = trailingComment + " - " + firstStatement;
								}
								else
								{
									trailingComment = firstStatement;
								}
							}
							else
							{
								// The base call becomes the initializer list under the base class
								// name: "base(x);" with base class Shape gives " : Shape(x)".
								firstStatement = ConvertFragment(firstStatement, true, context, false);
								firstStatement = TextUtils.ReplaceWord(firstStatement, "base", TypeScope.Current.BaseClassName, false, true);
								string callComment;
								Comments.SplitTrailingComment(ref firstStatement, out callComment);
								if (trailingComment.Length > 0)
								{
									trailingComment = trailingComment + " - " + callComment;
								}
								else
								{
									trailingComment = callComment;
								}
								initializerList = " : " + firstStatement.TrimEnd(';', ' ');
							}
							lines[firstIndex] = "ignore";
						}
					}
				}
				// The outer parameter is added to the header once, typed as a smart pointer or raw
				// pointer to the outer class. It is assigned to this.<name> on a line inserted
				// after insertIndex and registered as a variable so later lines resolve it.
				if (passOuterInstance)
				{
					int openParen = line.IndexOf('(');
					string parameters = Brackets.GetContents(line, openParen);
					if (TextChecks.IndexOfWord(parameters, StatementHelpers.OuterParameterName) == -1)
					{
						string typeArguments = TypeScope.Current.OuterTypeArguments;
						string pointerKind = "*";
						string outerParameter;
						if (Options.Output.IsSmartPointer(pointerKind))
						{
							outerParameter = Options.Output.SmartPointerTemplate + "<" + TypeScope.Current.OuterClassName.Replace(".", "::") + typeArguments + "> " + StatementHelpers.OuterParameterName;
						}
						else
						{
							outerParameter = TypeScope.Current.OuterClassName + typeArguments + ConversionHelpers.PointerSuffix(pointerKind) + StatementHelpers.OuterParameterName;
						}
						if (parameters.Length == 0)
						{
							line = line.Insert(openParen + 1, outerParameter);
						}
						else
						{
							line = line.Insert(openParen + 1, outerParameter + ", ");
						}
						insertIndex++;
						lines.Insert(insertIndex, TextUtils.GetIndentation(line) + CodeText.IndentUnit + "this." + StatementHelpers.OuterParameterName + " = " + StatementHelpers.OuterParameterName + ";");
						Symbols.Current.AddVariable(StatementHelpers.OuterParameterName, TypeScope.Current.OuterClassName, 0, false, typeArguments, "", false, TypeScope.Current.OuterClassName, false, false, false, false, false);
						// A blank line follows the assignment when initializer lines are going to
						// be inserted after it.
						if (MemberConverter.HasFieldInitializers || MemberConverter.HasMemberInitializers)
						{
							insertIndex++;
							lines.Insert(insertIndex, "");
						}
					}
				}
				// Non-delegating instance constructors call the field initializer method. Member
				// initializers are kept for the initializer list.
				if (!context.IsStaticMethod)
				{
					if (!callsThis && MemberConverter.HasFieldInitializers)
					{
						insertIndex++;
						lines.Insert(insertIndex, bodyIndentation + CodeText.InitializerMethodName + "();");
					}
					if (MemberConverter.HasMemberInitializers)
					{
						memberInitializers = MemberConverter.MemberInitializers;
					}
				}
			}
			// In nested types, a non-static constructor marks the type as having a constructor.
			// Field initializers are taken out of its body and added to the list, unless the
			// constructor delegates.
			if (TypeScope.Current.NestingLevel > 0 && !context.IsStaticMethod)
			{
				TypeScope.Current.MarkConstructorFound();
				int closingIndex = LineTools.FindClosingBrace(lines, index);
				if (closingIndex > -1)
				{
					string fieldInitializers;
					ConversionHelpers.ExtractFieldInitializers(ref line, lines, index + 1, closingIndex, out fieldInitializers);
					if (fieldInitializers.Length > 0 && !hasExplicitInitializer)
					{
						if (initializerList.Length > 0)
						{
							initializerList = initializerList + ", " + fieldInitializers;
						}
						else
						{
							initializerList = " : " + fieldInitializers;
						}
					}
				}
			}
		}
		else if (methodName == "finalize" && TypeScope.Current.GetClassName().Length > 0)
		{
			// finalize() is treated as a finalizer: a trailing " override" is removed and a note
			// is recorded.
			isFinalizer = true;
			if (TextChecks.EndsWithText(line, " override"))
			{
				line = line.Substring(0, line.Length - " override".Length);
			}
			Notes.Add(NoteKind.Finalizer);
		}
		// Static methods lose "final ". Instance methods that are not constructors or destructors
		// get the virtual/override handling and return type conversion.
		if (context.IsStaticMethod)
		{
			line = TextUtils.ReplaceWord(line, Keywords.Final + " ", "", false, true);
		}
		else if (!context.IsConstructor && !isFinalizer && !line.Contains("public ~") && !line.Contains("virtual ~"))
		{
			ApplyVirtualModifiers(ref line, context, methodName, false);
			TypeReplacements.ConvertReturnType(ref line, ref methodName, genericParameterCount);
		}
		// methodIndentation is later used by AdjustImplementationLine to re-indent body lines
		// written to the implementation builder.
		isMethodDefinition = true;
		methodIndentation = TextUtils.GetIndentation(line);
		if (memberInitializers.Length > 0 && !hasExplicitInitializer)
		{
			if (initializerList.Length > 0)
			{
				initializerList = initializerList + ", " + memberInitializers;
			}
			else
			{
				initializerList = " : " + memberInitializers;
			}
		}
		// Without a split, the initializer list goes on the header line. With a split,
		// WriteMethodDefinition appends it to the out-of-class definition instead.
		if (initializerList.Length > 0 && !splitImplementation)
		{
			line = line + initializerList;
		}
		if (needsParameterStatements)
		{
			// Parameter statements are inserted into the body one unit deeper when definitions are
			// split.
			StatementHelpers.InsertParameterStatements(methodName, context.IsStaticMethod, lines, index, TextUtils.GetIndentation(line) + (splitImplementation ? CodeText.IndentUnit : ""));
		}
		context.Blocks.Push(new CodeBlock(BlockType.MethodBlock, context, TextUtils.GetIndentation(line)));
	}

	/// <summary>
	/// Writes the out-of-class definition header for a split method. context.Output is left
	/// pointing at the implementation builder, so the body lines follow it, until the method's
	/// closing brace reports restoreMainOutput. Destructors get the member qualifier in front of
	/// the whole line; other methods get it in front of the name. With qualifier "Foo::", "int
	/// size()" becomes "int Foo::size()" if the return type adjustment leaves it as it is.
	/// </summary>
	private static void WriteMethodDefinition(ref string line, ConversionContext context, StringBuilder implementationOutput, string initializerList, string templatePrefix, bool namespaceOpened)
	{
		context.Output = implementationOutput;
		line = line.TrimStart();
		ConversionHelpers.PrepareDefinition(ref line);
		string qualifier = TypeScope.Current.MemberQualifier;
		if (TextChecks.StartsWithChar(line, '~'))
		{
			line = qualifier + line;
		}
		else
		{
			// Constructors, whose line starts with the class name followed by "(", skip the return
			// type adjustment.
			if (!TextUtils.StartsWithToken(line, 0, TypeScope.Current.GetClassName() + "(", true, true, true))
			{
				ConversionHelpers.AdjustDefinitionReturnType(ref line);
			}
			int openParen = line.IndexOf('(');
			if (openParen > -1)
			{
				string name = Identifiers.GetIdentifierBefore(line, openParen - 1);
				line = TextUtils.ReplaceWord(line, name + "(", qualifier + name + "(", false, true);
				// The initializer list has its null literals converted and is placed after the
				// parameter list of the definition.
				if (initializerList.Length > 0)
				{
					ConversionHelpers.ConvertNullLiterals(ref initializerList);
					line = line + initializerList;
				}
			}
		}
		// A blank line comes first, then the class template header, the method template prefix and
		// any notes, and finally the indented header line.
		implementationOutput.Append("\r\n");
		if (TypeScope.Current.TemplateHeader.Length > 0)
		{
			implementationOutput.Append("\r\n" + TypeScope.Current.TemplateHeader);
		}
		if (templatePrefix.Length > 0)
		{
			implementationOutput.Append("\r\n" + templatePrefix);
		}
		Notes.Flush(implementationOutput);
		implementationOutput.Append("\r\n" + MemberConverter.GetIndent(namespaceOpened) + line);
	}

	/// <summary>
	/// Handles lines that are braces or block keywords. An opening brace opens the waiting block or
	/// starts an unknown block; a closing brace closes the top block and writes the brace itself;
	/// else, try, finally and do push their blocks. skipLine tells MainPass that the line was
	/// written or consumed here. Any other line returns at once with isBraceLine false.
	/// </summary>
	private static void HandleBraces(ref string line, ConversionContext context, out bool isBraceLine, out bool skipLine, bool isFragment, StringBuilder mainOutput, StringBuilder implementationOutput, List<string> lines, ref int index, ref int lastIndex, ref string trailingComment, out bool restoreMainOutput, ref bool splitImplementation, bool separateImplementation, bool namespaceOpened)
	{
		skipLine = false;
		restoreMainOutput = false;
		bool isTry, isFinally, isElse, isDo, isOpeningBrace, isClosingBrace, followsBlock;
		StatementClassifier.ClassifyBlockLine(line, context.InEnumBody, out isBraceLine, out isTry, out isFinally, out isElse, out isDo, out isOpeningBrace, out isClosingBrace, out followsBlock);
		if (!isBraceLine)
		{
			return;
		}
		line = line.TrimEnd();
		if (isOpeningBrace)
		{
			CodeBlock current;
			if (context.Blocks.Count > 0)
			{
				current = context.Blocks.Peek();
			}
			else
			{
				current = new CodeBlock(BlockType.UnknownBlock, context, TextUtils.GetIndentation(line));
			}
			// The brace after try-with-resources opens its block and is dropped, since its
			// resource declarations were written when the try line was handled.
			if (context.Blocks.Count > 0 && current.State != BraceState.WaitingForClosingBrace && current.Type == BlockType.TryWithResourceManagementBlock)
			{
				current.MarkOpened();
				skipLine = true;
				return;
			}
			// A brace with no block waiting for it is either an initializer block or a plain
			// nested block. An initializer block is removed for final types and moved otherwise; a
			// plain block is pushed as already open.
			if (context.Blocks.Count == 0 || current.State != BraceState.WaitingForOpeningBrace)
			{
				if (StatementClassifier.IsInitializerBlock(lines, index, context.InMethodBody || TypeScope.Current.CurrentKind == TypeKind.InterfaceType || context.InEnumBody))
				{
					if (TypeScope.Current.IsFinal)
					{
						StatementHelpers.RemoveInitializerBlock(lines, index);
					}
					else
					{
						List<string> movedLines = new List<string>();
						StatementHelpers.MoveInitializerBlock(lines, index, movedLines);
					}
					// index steps back one so the loop's increment revisits the same position,
					// which now holds whatever followed the removed or moved block.
					index = index - 1;
					skipLine = true;
					return;
				}
				// Pushed already waiting for its closing brace. The brace line itself is written
				// by MainPass.
				context.Blocks.Push(new CodeBlock(BlockType.UnknownBlock, BraceState.WaitingForClosingBrace, context, TextUtils.GetIndentation(line)));
				return;
			}
			// The waiting block becomes open. skipLine stays false, so MainPass writes the brace.
			current.MarkOpened();
			return;
		}
		if (isClosingBrace)
		{
			if (context.Blocks.Count > 0)
			{
				bool classClosed, methodClosed, enumClosed, typeClosed;
				// CloseBlock reports which kind of block ended and whether output should go back
				// to the main builder.
				BlockCloser.CloseBlock(context, lines, index, true, out classClosed, out methodClosed, out enumClosed, out typeClosed, out restoreMainOutput);
				if (classClosed && !TypeScope.Current.PublicSectionStarted && ConversionHelpers.WritePublicSection(context.Output, ref context.CurrentAccessSpecifier, TextUtils.GetIndentation(line) + CodeText.IndentUnit))
				{
					TypeScope.Current.StartPublicSection();
				}
				if (methodClosed)
				{
					// When a method closes, method state is cleared and the split setting is
					// worked out again for the enclosing type.
					EndMethod(context, lines, ref lastIndex);
					if (Options.Output.InlineTemplateMethods)
					{
						if (Options.Output.InlineGenericClasses && TypeScope.Current.IsGeneric)
						{
							splitImplementation = false;
						}
						else
						{
							splitImplementation = separateImplementation;
						}
					}
				}
				else if (classClosed || enumClosed || typeClosed)
				{
					// Class, enum and other type bodies end with "};" in the output. An enum close
					// is finished by the enum converter and returns early.
					line = line + ";";
					if (enumClosed)
					{
						BlockCloser.WriteClosingBrace(line, lines, index, context.Output, ref trailingComment);
						context.InEnumBody = false;
						context.EnumConverter.Finish(line, context, mainOutput);
						skipLine = true;
						return;
					}
				}
				if (classClosed || typeClosed)
				{
					context.CurrentAccessSpecifier = "";
				}
				if (classClosed)
				{
					// Anonymous class state is reset unless the closing class is itself an
					// anonymous one, as marked in its name.
					BlockIndent.ResetMembers();
					if (TextChecks.IndexOfWord(TypeScope.Current.GetClassName(), AnonymousClasses.Marker) == -1)
					{
						AnonymousClasses.Reset();
					}
					// With shared_from_this on, a class whose base is declared in this code gets a
					// shared_from_this helper written before its end.
					if (Options.Output.UseSharedFromThis && TypeScope.Current.BaseClassName.Length > 0 && !TypeScope.Current.BaseIsExternal)
					{
						context.Includes.AddMemoryInclude();
						ConversionHelpers.WriteSharedFromThis(TextUtils.GetIndentation(line), context.Output, TypeScope.Current.GetClassName(), TypeScope.Current.BaseClassName);
					}
					MemberConverter.WriteClassEnd(line, mainOutput, implementationOutput, splitImplementation, MemberConverter.GetIndent(namespaceOpened));
					// A class with field or member initializers but no constructor gets a public
					// default constructor. It uses the member initializers as its list and calls
					// the field initializer method. In class Foo this gives "Foo() : <members>",
					// then a brace body with "<InitializerMethodName>();".
					if (!TypeScope.Current.HasConstructor)
					{
						if (MemberConverter.HasFieldInitializers || MemberConverter.HasMemberInitializers)
						{
							string indentation = TextUtils.GetIndentation(line);
							context.Output.Append("\r\n\r\npublic:");
							context.Output.Append("\r\n" + indentation + CodeText.IndentUnit + TypeScope.Current.GetClassName() + "()");
							if (MemberConverter.HasMemberInitializers)
							{
								context.Output.Append(" : " + MemberConverter.MemberInitializers);
							}
							context.Output.Append("\r\n" + indentation + CodeText.IndentUnit + "{");
							if (MemberConverter.HasFieldInitializers)
							{
								context.Output.Append("\r\n" + indentation + CodeText.IndentUnit + CodeText.IndentUnit + CodeText.InitializerMethodName + "();");
							}
							context.Output.Append("\r\n" + indentation + CodeText.IndentUnit + "}");
						}
					}
				}
				// The type scope is closed only after the class-end text and the default
				// constructor are written, since both read the current class name.
				if (classClosed || typeClosed)
				{
					TypeScope.Current.EndType();
				}
				// After a class closes, the split setting follows the enclosing type's generic
				// state.
				if (classClosed && Options.Output.InlineGenericClasses)
				{
					if (TypeScope.Current.IsGeneric)
					{
						splitImplementation = false;
					}
					else
					{
						splitImplementation = separateImplementation;
					}
				}
				if (!isFragment)
				{
					Notes.Flush(context.Output);
				}
				// Scope cleanup runs for the depth the closed block had, then the brace is written
				// here, so skipLine keeps MainPass from writing it again.
				Symbols.Current.CloseLocalScope(context.Blocks.Count + 1, context.Output);
				BlockCloser.WriteClosingBrace(line, lines, index, context.Output, ref trailingComment);
				if (splitImplementation && restoreMainOutput && !isFragment)
				{
					context.Output = mainOutput;
				}
				skipLine = true;
				return;
			}
			// A closing brace with no open block only runs scope cleanup. MainPass writes the
			// brace.
			Symbols.Current.CloseLocalScope(context.Blocks.Count + 1, context.Output);
			return;
		}
		// Stack.ToArray lists blocks top first, so the first entry that is not Unknown is the
		// innermost typed block. If that block is already complete, the line that follows it is
		// skipped.
		if (followsBlock && context.Blocks.Count > 0)
		{
			CodeBlock enclosing = null;
			CodeBlock[] blocks = context.Blocks.ToArray();
			for (int i = 0; i < blocks.Length; i++)
			{
				if (blocks[i].Type != BlockType.UnknownBlock)
				{
					enclosing = blocks[i];
					break;
				}
			}
			if (enclosing != null && enclosing.IsComplete)
			{
				skipLine = true;
				return;
			}
		}
		if (isElse)
		{
			context.Blocks.Push(new CodeBlock(BlockType.ElseBlock, context, TextUtils.GetIndentation(line)));
			return;
		}
		if (isTry)
		{
			context.InMethodBody = true;
			context.Blocks.Push(new CodeBlock(BlockType.TryBlock, context, TextUtils.GetIndentation(line)));
			return;
		}
		if (isFinally)
		{
			context.Blocks.Push(new CodeBlock(BlockType.FinallyBlock, context, TextUtils.GetIndentation(line)));
			return;
		}
		// EnsureBraces runs on the list before the do block is pushed.
		if (isDo)
		{
			context.InMethodBody = true;
			ControlFlow.EnsureBraces(lines, index);
			context.Blocks.Push(new CodeBlock(BlockType.DoWhileBlock, context, TextUtils.GetIndentation(line)));
		}
	}

	/// <summary>
	/// A header with a ';' at the top level inside its parentheses is a counting loop: its declared
	/// variable is retyped and registered. Any other header is a for-each converted by
	/// ConvertForEach. Both kinds push a ForBlock at the header's indentation.
	/// </summary>
	private static void ConvertForStatement(ref string line, ConversionContext context, List<string> lines, int index)
	{
		context.InMethodBody = true;
		int openParen = line.IndexOf('(');
		CodeBlock forBlock;
		if (TextUtils.IndexOfCode(Brackets.GetParenthesized(line, openParen), ';', 0) > -1)
		{
			string initializer, condition, update;
			ControlFlow.SplitForParts(line, out initializer, out condition, out update);
			string variableName, declaredType;
			ControlFlow.SplitDeclaration(initializer, out variableName, out declaredType);
			// Only a declaration of a name not already known is rewritten. An initializer that
			// assigns an existing variable is left to ConvertFor.
			if (declaredType.Length > 0 && !Symbols.Current.IsDeclared(variableName))
			{
				string typeName, typeArguments;
				CodeScan.SplitType(declaredType, out typeName, out typeArguments, out _);
				bool isVar;
				string cppType, declaration;
				// var takes the type inferred from the initializer, or auto when there is no
				// initializer or inference fails. The declaration text is "auto " in every var
				// case; the inferred type is used only for registration.
				if (typeName == "var")
				{
					isVar = true;
					int equalsIndex = initializer.IndexOf('=');
					if (equalsIndex > -1)
					{
						string inferredType, inferredArguments;
						if (TypeInference.TryInferType(initializer.Substring(equalsIndex + 1).Trim(), out inferredType, out inferredArguments, out _, false, true))
						{
							typeName = inferredType;
							cppType = TypeMapper.MapType(typeName);
							typeArguments = inferredArguments;
						}
						else
						{
							cppType = "auto";
						}
					}
					else
					{
						cppType = "auto";
					}
				}
				else
				{
					isVar = false;
					cppType = TypeMapper.MapType(typeName);
					// For array types the mapped type and type arguments are adjusted from the
					// initializer text starting at "=".
					if (StatementClassifier.IsArrayType(typeName))
					{
						int equalsIndex = initializer.IndexOf('=');
						if (equalsIndex > -1)
						{
							string value = initializer.Substring(equalsIndex);
							MemberConverter.AdjustArrayDeclaration(ref cppType, ref typeArguments, value);
						}
					}
				}
				// The variable is registered at depth Blocks.Count + 1, the depth of the loop body
				// whose block is pushed at the end.
				Symbols.Current.AddVariable(variableName, cppType, context.Blocks.Count + 1, false, typeArguments, "", false, typeName, false, false, false, false, false);
				if (isVar)
				{
					declaration = "auto ";
				}
				else
				{
					string pointerKind = ConversionHelpers.GetPointerKind(cppType, false);
					// With smart pointers and a pointer kind that counts as one, type Node gives
					// SmartPointerTemplate + "<Node> ". Otherwise the type, its arguments and
					// PointerSuffix are joined.
					if (Options.Output.IsSmartPointer(pointerKind))
					{
						declaration = Options.Output.SmartPointerTemplate + "<" + cppType.Replace(".", "::") + typeArguments + "> ";
					}
					else
					{
						declaration = cppType + typeArguments + ConversionHelpers.PointerSuffix(pointerKind);
					}
				}
				line = TextUtils.ReplaceWord(line, declaredType + " ", declaration, false, true);
			}
			LoopConverter.ConvertFor(ref line, lines, index, false);
		}
		else
		{
			line = TextUtils.ReplaceWord(line, Keywords.Final + " ", "", false, true);
			string replacement;
			DeclarationConverter.ConvertForEach(ref line, context.Blocks.Count, out replacement);
			LoopConverter.ConvertFor(ref line, lines, index, true);
			// A non-empty replacement from ConvertForEach takes the place of the whole header
			// after ConvertFor has run.
			if (replacement.Length > 0)
			{
				line = replacement;
			}
		}
		forBlock = new CodeBlock(BlockType.ForBlock, context, TextUtils.GetIndentation(line));
		context.Blocks.Push(forBlock);
	}

	/// <summary>
	/// Converts one member line of an interface. Statement-like kinds are handed back through
	/// convertAsStatement. Fields become static final fields, and method headers with bodies go
	/// through ConvertMethodHeader. Anything else is turned into a pure virtual declaration and
	/// marked done.
	/// </summary>
	private static void ConvertInterfaceMember(ref string line, ConversionContext context, List<string> lines, int index, ref bool splitImplementation, bool separateImplementation, StringBuilder implementationOutput, bool isFragment, string fileName, List<string> declaredTypes, ref string trailingComment, ref bool convertAsStatement, ref bool isDeclaration, ref string templatePrefix, ref bool memberDone, ref bool isMethodDefinition, ref string methodIndentation, ref string initializerList, ref StatementKind kind)
	{
		StatementKind memberKind = StatementClassifier.Classify(line, LineTools.HasBody(line, lines, index), "");
		if (StatementClassifier.IsConvertedAsStatement(memberKind))
		{
			convertAsStatement = true;
			return;
		}
		line = line.TrimEnd();
		if (memberKind == StatementKind.FieldDeclaration)
		{
			// Interface fields are implicitly static and final. Missing keywords are added, final
			// first and then static in front of it, so "int X = 1;" becomes "static final int X =
			// 1;" before field conversion.
			if (TextUtils.IndexOfKeyword(line, Keywords.Final, 0, true) == -1)
			{
				line = TextUtils.GetIndentation(line) + Keywords.Final + " " + line.TrimStart();
			}
			if (TextUtils.IndexOfKeyword(line, Keywords.Static, 0, true) == -1)
			{
				line = TextUtils.GetIndentation(line) + Keywords.Static + " " + line.TrimStart();
			}
			bool isConstant;
			string staticDefinition;
			DeclarationConverter.ConvertField(ref line, TypeScope.Current.GetClassName(), false, splitImplementation, false, out isConstant, out staticDefinition);
			if (splitImplementation && staticDefinition.Length > 0)
			{
				if (!TextChecks.EndsWithChar(implementationOutput.ToString(), ';'))
				{
					implementationOutput.Append("\r\n");
				}
				implementationOutput.Append("\r\n" + staticDefinition);
			}
			isDeclaration = true;
			memberDone = true;
			return;
		}
		if (memberKind == StatementKind.MethodHeader)
		{
			kind = StatementKind.MethodHeader;
			// Interface methods with bodies become public when they have no access modifier, and a
			// default modifier is removed before normal method header conversion.
			if (StatementClassifier.GetAccessModifier(line).Length == 0)
			{
				line = TextUtils.GetIndentation(line) + Keywords.Public + " " + line.TrimStart();
			}
			if (StatementClassifier.IsDefaultMethod(line, lines, index))
			{
				line = TextUtils.ReplaceWord(line, Keywords.Default + " ", "", false, true);
			}
			ConvertMethodHeader(ref line, context, lines, index, ref splitImplementation, separateImplementation, ref isMethodDefinition, ref methodIndentation, ref trailingComment, ref templatePrefix, ref initializerList);
			return;
		}
		// The remaining members are abstract methods: public and abstract are stripped, the
		// signature is converted, and the line is rebuilt as a public declaration.
		if (line.Contains(Keywords.Public))
		{
			line = TextUtils.ReplaceWord(line, Keywords.Public + " ", "", false, true);
		}
		if (line.Contains(Keywords.Abstract))
		{
			line = TextUtils.ReplaceWord(line, Keywords.Abstract + " ", "", false, true);
		}
		TypeScope.Current.SetMethodHeader(line);
		DeclarationConverter.ConvertMethodSignature(ref line, lines, index, "", false, true, context.Output, false, out templatePrefix, context.HasOverrideAnnotation, out _, out _, out _, out _, TypeScope.Current.TypeParameters, context.Includes, false);
		TypeScope.Current.EndMethod();
		context.HasOverrideAnnotation = false;
		DeclarationConverter.ConvertModifiers(ref line);
		if (templatePrefix.Length == 0)
		{
			line = TextUtils.GetIndentation(line) + Keywords.Public + " " + Keywords.Virtual + " " + line.TrimStart().TrimEnd(';');
		}
		else
		{
			line = TextUtils.GetIndentation(line) + Keywords.Public + " " + line.TrimStart().TrimEnd(';');
		}
		// The line ends as a pure virtual declaration, "public virtual <signature> = 0;". A
		// templated signature omits virtual, because C++ member templates cannot be virtual.
		line = line + " = 0;";
		if (!isFragment)
		{
			IncludeBuilder.AnalyzeLine(line, fileName, splitImplementation, context.Output == implementationOutput, declaredTypes, memberKind == StatementKind.MethodHeader);
		}
		context.Includes.ScanForIncludes(line);
		Symbols.Current.ApplyTypeParameters(ref line, context.ClassTypeParameters);
		memberDone = true;
	}

	/// <summary>
	/// Turns a package line into a namespace, closing any namespace opened earlier. A dotted name
	/// is written either as one nested-style line or as one namespace block per segment. Otherwise
	/// the line is kept and openNamespaceBrace asks MainPass to write the brace after it.
	/// </summary>
	private static void ConvertPackageStatement(ref string line, ConversionContext context, bool splitImplementation, StringBuilder implementationOutput, bool isFragment, ref bool namespaceOpened, ref bool openNamespaceBrace, out bool namespacesWritten)
	{
		namespacesWritten = false;
		// In snippet mode static member state is reset at each package line.
		if (App.IsSnippetMode)
		{
			StaticMembers.Reset();
		}
		string packageName = StatementClassifier.GetPackageName(line);
		TypeScope.Current.SetPackage(packageName);
		if (Renaming.Mode != RenameMode.None)
		{
			Renaming.SetNamespace(packageName);
		}
		line = TextUtils.ReplaceWord(line, Keywords.Package, Keywords.Namespace, false, true);
		line = line.TrimStart();
		if (!isFragment)
		{
			// A second package line in the same input first closes the namespaces of the previous
			// one.
			CloseNamespaces(namespaceOpened, context.Output, splitImplementation, implementationOutput);
		}
		namespaceOpened = true;
		if (packageName.IndexOf('.') > -1)
		{
			// Nested style keeps a single line: "package a.b;" becomes "namespace a::b", and the
			// brace follows through openNamespaceBrace.
			if (Options.Output.UseNestedNamespaceDefinition)
			{
				line = line.Replace(".", "::");
			}
			else
			{
				// Separate style writes one block per segment, each indented one level deeper.
				// "a.b" gives "namespace a" with "{", then "namespace b" and its "{" at one level,
				// all before any type.
				string[] parts = packageName.Split('.');
				for (int i = 0; i < parts.Length; i++)
				{
					string indentation = "";
					if (i > 0)
					{
						indentation = TextUtils.IndentLevels(i);
					}
					string namespaceLine = indentation + "namespace " + parts[i].Trim() + "\r\n" + indentation + "{";
					context.Output.Append("\r\n" + namespaceLine);
					if (splitImplementation)
					{
						implementationOutput.Append("\r\n" + namespaceLine);
					}
				}
				namespacesWritten = true;
				return;
			}
		}
		// The trailing ";" is removed, and the namespace line is copied to the implementation text
		// when definitions are split.
		line = line.TrimEnd(';', ' ');
		if (splitImplementation)
		{
			implementationOutput.Append("\r\n" + line);
		}
		openNamespaceBrace = true;
	}

	/// <summary>
	/// Converts an interface header. A functional interface with a braced body becomes a
	/// std::function alias and its body is removed. Any other interface opens a type scope and an
	/// InterfaceBlock, with template and base-interface text added. Either way the name is recorded
	/// in declaredTypes and may be renamed or exported.
	/// </summary>
	private static void ConvertInterfaceHeader(ref string line, ConversionContext context, List<string> lines, int index, List<string> declaredTypes)
	{
		context.CurrentAccessSpecifier = "";
		int sealedIndex = TextUtils.IndexOfKeyword(line, "sealed interface", 0, true);
		// sealed is dropped with a note, and a permits clause is cut off together with everything
		// after it.
		if (sealedIndex > -1)
		{
			Notes.Add(NoteKind.SealedInterface);
			line = line.Remove(sealedIndex, "sealed ".Length);
			int permitsIndex = TextUtils.IndexOfKeyword(line, "permits", 0, true);
			if (permitsIndex > -1)
			{
				line = line.Substring(0, permitsIndex).TrimEnd();
			}
		}
		string interfaceName = StatementClassifier.GetInterfaceName(line);
		string qualifiedName;
		string enclosingName = TypeScope.Current.QualifiedName;
		if (enclosingName.Length > 0)
		{
			qualifiedName = enclosingName + "." + interfaceName;
		}
		else
		{
			qualifiedName = interfaceName;
		}
		bool convertedToFunction = false;
		string returnType, parameters;
		// Only a functional interface whose body has a matching closing brace is replaced. The
		// body lines are removed from the list, and a generic one gets its template line written
		// first.
		if (Options.Features.ConvertFunctionalInterfaces && StatementClassifier.IsFunctionalInterface(qualifiedName, out _, out returnType, out parameters))
		{
			int braceIndex = CodeScan.NextCodeLine(lines, index + 1);
			if (braceIndex > -1 && lines[braceIndex].IndexOf('{') > -1 && TextUtils.StartsWithToken(lines[braceIndex], 0, '{', true) && LineTools.FindClosingBrace(lines, braceIndex) > -1)
			{
				LineTools.RemoveBlock(lines, index);
				if (TextChecks.EndsWithChar(line, '>'))
				{
					int angleIndex = Brackets.FindOpeningAngle(line, line.Length - 1);
					if (angleIndex > -1)
					{
						string templateLine = DeclarationConverter.ConvertTemplateParameters(line.Substring(angleIndex), lines, index);
						context.Output.Append("\r\n" + TextUtils.GetIndentation(line) + templateLine);
					}
				}
				// Example: interface Op with return type int and parameters "int a" becomes "using
				// Op = std::function<int(int a)>;". An empty return type gives void.
				line = TextUtils.GetIndentation(line) + Keywords.Using + " " + interfaceName + " = std::function<" + (returnType.Length > 0 ? returnType : Keywords.Void) + "(" + parameters + ")>;";
				convertedToFunction = true;
			}
		}
		// The interface is recorded as declared even when it became an alias.
		declaredTypes.Add((TypeScope.Current.QualifiedName.Length > 0 ? TypeScope.Current.QualifiedName + "." : "") + interfaceName);
		if (!convertedToFunction)
		{
			List<string> typeParameters;
			Dictionary<string, List<string>> constraints;
			TypeParameterParser.Parse(lines[index], out typeParameters, out constraints);
			// Top level means no enclosing type, or, in snippet mode, directly inside a single
			// enclosing interface-kind type.
			bool isTopLevel = TypeScope.Current.NestingLevel == 0 || App.IsSnippetMode && TypeScope.Current.NestingLevel == 1 && TypeScope.Current.CurrentKind == TypeKind.InterfaceType;
			ConversionHelpers.RegisterTypeName(interfaceName);
			string templateParameters, baseInterfaces;
			DeclarationConverter.ConvertInterfaceInheritance(ref line, isTopLevel, out templateParameters, out baseInterfaces);
			TypeScope.Current.BeginType(interfaceName, typeParameters, constraints, TypeKind.InterfaceType, "", false, false, false, new List<string>());
			if (templateParameters.Length > 0)
			{
				string templateLine = DeclarationConverter.ConvertTemplateParameters(templateParameters, lines, index);
				context.Output.Append("\r\n" + TextUtils.GetIndentation(line) + templateLine);
			}
			context.Blocks.Push(new CodeBlock(BlockType.InterfaceBlock, context, TextUtils.GetIndentation(line)));
			if (baseInterfaces.Length > 0)
			{
				DeclarationConverter.ConvertGenericBrackets(ref baseInterfaces);
				line = line + " : " + baseInterfaces;
			}
		}
		string renamed;
		if (Renaming.TryGetRename(interfaceName, out renamed))
		{
			line = TextUtils.ReplaceWord(line, interfaceName, renamed, false, true);
		}
		// With modules on, a type at nesting level 1 is exported.
		if (Modules.Enabled && TypeScope.Current.NestingLevel == 1)
		{
			line = TextUtils.GetIndentation(line) + "export " + line.TrimStart();
		}
	}

	/// <summary>
	/// Converts a class header into a class declaration. It opens a type scope with its base class,
	/// interfaces and type parameters, and pushes a ClassBlock. The template line goes to the
	/// output ahead of the header, and final plus the inheritance list are appended to the header.
	/// Classes that lock on this get a mutex member inserted after their brace.
	/// </summary>
	private static void ConvertClassHeader(ref string line, ConversionContext context, List<string> lines, int index, List<string> declaredTypes, bool separateImplementation, ref bool splitImplementation, ref string trailingComment)
	{
		BlockIndent.ResetMembers();
		// non-sealed is removed with a note.
		int nonSealedIndex = TextUtils.IndexOfKeyword(line, "non-sealed ", 0, true);
		if (nonSealedIndex > -1)
		{
			Notes.Add(NoteKind.NonSealedClass);
			line = line.Remove(nonSealedIndex, "non-sealed ".Length);
		}
		List<string> typeParameters;
		Dictionary<string, List<string>> constraints;
		TypeParameterParser.Parse(lines[index], out typeParameters, out constraints);
		context.CurrentAccessSpecifier = "";
		string className = StatementClassifier.GetClassName(line);
		ConversionHelpers.RegisterTypeName(className);
		bool isTopLevel = TypeScope.Current.NestingLevel == 0 || App.IsSnippetMode && TypeScope.Current.NestingLevel == 1 && TypeScope.Current.CurrentKind == TypeKind.InterfaceType;
		List<string> interfaces = new List<string>();
		string baseClass, templateParameters;
		bool isFinal, isStatic;
		DeclarationConverter.ConvertClassInheritance(ref line, isTopLevel, out baseClass, out templateParameters, interfaces, out _, out isFinal, out _, out isStatic);
		string templateLine = "";
		if (templateParameters.Length > 0)
		{
			templateLine = DeclarationConverter.ConvertTemplateParameters(templateParameters, lines, index);
			if (templateLine.Length > 0)
			{
				context.Output.Append("\r\n" + TextUtils.GetIndentation(line) + templateLine);
				if (MemberConverter.UsesTypeConstraints(templateLine))
				{
					context.Includes.AddTypeTraitsInclude();
				}
			}
			// With inline generic classes, a generic class is not split. A non-generic class
			// follows the enclosing type's state.
			if (Options.Output.InlineGenericClasses)
			{
				splitImplementation = false;
			}
		}
		else if (Options.Output.InlineGenericClasses)
		{
			if (TypeScope.Current.IsGeneric)
			{
				splitImplementation = false;
			}
			else
			{
				splitImplementation = separateImplementation;
			}
		}
		context.Blocks.Push(new CodeBlock(BlockType.ClassBlock, context, TextUtils.GetIndentation(line)));
		TypeScope.Current.BeginType(className, typeParameters, constraints, TypeKind.ClassType, templateLine, isFinal, isStatic, className.Contains(AnonymousClasses.Marker), interfaces);
		string baseName, baseTypeArguments;
		CodeScan.SplitTypeArguments(baseClass, out baseName, out baseTypeArguments);
		TypeScope.Current.SetBaseClass(baseName, baseTypeArguments);
		TypeScope.Current.SetBaseTypeArguments(baseName, TypeParameterParser.ParseArguments(baseTypeArguments));
		TypeScope.Current.SetInterfaces(interfaces);
		// When the base class is the outer class, the trailing comment is adjusted.
		if (baseClass.Length > 0 && TypeScope.Current.OuterClassName == baseClass)
		{
			ConversionHelpers.AdjustInnerSubclassComment(ref trailingComment);
		}
		TypeReplacements.RegisterTypeParameters(className, TypeParameterParser.JoinParameters(typeParameters));
		if (baseClass.Length > 0)
		{
			TypeReplacements.RegisterTypeParameters(baseName, baseTypeArguments);
		}
		if (interfaces != null)
		{
			TypeReplacements.RegisterInterfaces(interfaces);
		}
		// Non-static inner classes are checked for name collisions; top-level, static and program
		// classes are not.
		if (!isTopLevel && !isStatic && className != ConversionHelpers.ProgramClassName)
		{
			StatementHelpers.CheckClassCollisions(line, className, lines, index, baseClass);
		}
		declaredTypes.Add(TypeScope.Current.QualifiedName);
		// final goes right after the class name, before the inheritance list, giving "class Foo
		// final : Base, A, B".
		if (isFinal)
		{
			line = line + " " + Keywords.Final;
		}
		string inheritance = "";
		if (baseClass.Length > 0)
		{
			inheritance = inheritance + " : " + baseClass;
			// With shared_from_this on, std::enable_shared_from_this is added as a second base
			// when the base is external, or as the only base when there is none. A base declared
			// in this code is left alone.
			if (Options.Output.UseSharedFromThis && TypeScope.Current.BaseIsExternal)
			{
				inheritance = inheritance + ", std::enable_shared_from_this<" + className + templateParameters + ">";
				context.Includes.AddMemoryInclude();
			}
		}
		else if (Options.Output.UseSharedFromThis)
		{
			inheritance = inheritance + " : std::enable_shared_from_this<" + className + templateParameters + ">";
			context.Includes.AddMemoryInclude();
		}
		// Interfaces follow the base class, separated by ", "; with no base the list starts with "
		// : ".
		if (interfaces.Count > 0)
		{
			string interfaceList = "";
			foreach (string interfaceName in interfaces)
			{
				if (interfaceList.Length == 0)
				{
					interfaceList = interfaceName;
				}
				else
				{
					interfaceList = interfaceList + ", " + interfaceName;
				}
			}
			if (inheritance.Length > 0)
			{
				inheritance += ", ";
			}
			else
			{
				inheritance = " : ";
			}
			inheritance += interfaceList;
		}
		if (inheritance.Length > 0)
		{
			DeclarationConverter.ConvertGenericBrackets(ref inheritance);
			line = line + inheritance;
		}
		string renamed;
		if (Renaming.TryGetRename(className, out renamed))
		{
			line = TextUtils.ReplaceWord(line, className, renamed, false, true);
		}
		ClassDetails details = Symbols.Current.CurrentClass;
		// For a class that locks on this and has no lock field, a blank line (when more code
		// follows) and then the mutex member are both inserted at braceIndex + 1. Since the member
		// is inserted second, it ends up directly after the brace. The blank line is inserted even
		// when lock conversion is off.
		if (details != null && details.UsesSynchronizedThis)
		{
			int braceIndex = CodeScan.NextCodeLine(lines, index + 1);
			if (braceIndex > -1 && TextUtils.StartsWithToken(lines[braceIndex], 0, '{', true) && ConversionHelpers.LockFieldName.Length == 0)
			{
				if (CodeScan.NextCodeLine(lines, braceIndex + 1) > -1)
				{
					lines.Insert(braceIndex + 1, "");
				}
				if (Options.Output.ConvertSynchronized)
				{
					lines.Insert(braceIndex + 1, TextUtils.GetIndentation(line) + CodeText.IndentUnit + "private std::mutex lock_object;");
				}
			}
		}
		if (Modules.Enabled && TypeScope.Current.NestingLevel == 1)
		{
			line = TextUtils.GetIndentation(line) + "export " + line.TrimStart();
		}
	}

	/// <summary>
	/// A native method becomes a declaration with __declspec(dllimport) in front. A note and the
	/// source statement as a comment are written ahead of it.
	/// </summary>
	private static void ConvertNativeDeclaration(ref string line, ConversionContext context, List<string> lines, int index, ref string templatePrefix)
	{
		line = line.TrimEnd(';', ' ');
		DeclarationConverter.ConvertMethodSignature(ref line, lines, index, "", false, false, context.Output, false, out templatePrefix, context.HasOverrideAnnotation, out _, out _, out _, out _, TypeScope.Current.TypeParameters, context.Includes, false);
		context.HasOverrideAnnotation = false;
		line = line + ";";
		line = TextUtils.ReplaceWord(line, "native ", "", false, true);
		Notes.Write(context.Output, NoteKind.JavaNativeDeclarationConvertedViaDeclspec);
		context.Output.Append("\r\n" + Comments.FormatAsComment(App.CurrentStatement));
		line = TextUtils.GetIndentation(line) + "__declspec(dllimport) " + line.TrimStart();
	}

	/// <summary>
	/// An abstract method header gets its signature converted, override or no virtual depending on
	/// base methods, and an optional rename. The method scope is closed at once, since there is no
	/// body.
	/// </summary>
	private static void ConvertAbstractMethodHeader(ref string line, ConversionContext context, List<string> lines, int index, ref string templatePrefix)
	{
		TypeScope.Current.SetMethodHeader(line);
		DeclarationConverter.ConvertMethodSignature(ref line, lines, index, TypeScope.Current.GetClassName(), true, false, context.Output, false, out templatePrefix, context.HasOverrideAnnotation, out _, out _, out _, out _, TypeScope.Current.TypeParameters, context.Includes, false);
		context.HasOverrideAnnotation = false;
		string methodName = StatementClassifier.GetMethodName(line);
		ApplyVirtualModifiers(ref line, context, methodName, true);
		TypeScope.Current.EndMethod();
		string renamedMethod;
		if (Symbols.Current.TryGetMethodRename(out renamedMethod))
		{
			line = TextUtils.ReplaceWord(line, methodName + "(", renamedMethod + "(", false, true);
		}
	}

	/// <summary>
	/// True when a non-static base method has the same name, the same parameter count and matching
	/// parameter types. False when no base methods are known.
	/// </summary>
	private static bool OverridesBaseMethod(string methodLine, string methodName)
	{
		List<BaseMethod> baseMethods = TypeScope.Current.BaseMethods;
		if (baseMethods != null && baseMethods.Count > 0)
		{
			int parameterCount;
			List<ParameterType> parameterTypes;
			Symbols.Current.GetParameterInfo(methodLine, out parameterCount, out _, out _, out parameterTypes);
			foreach (BaseMethod baseMethod in baseMethods)
			{
				// The base method list is scanned in order and the first match ends the search.
				if (!baseMethod.IsStatic && baseMethod.Name == methodName && baseMethod.ParameterCount == parameterCount && Symbols.Current.ParameterTypesMatch(parameterTypes, baseMethod.ParameterTypes))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Decides between virtual, override and neither. A final method that overrides gets override
	/// and virtual; a final method that does not override loses " final". Other overriding methods
	/// get override unless it is already annotated. Virtual is never added inside anonymous
	/// classes.
	/// </summary>
	private static void ApplyVirtualModifiers(ref string line, ConversionContext context, string methodName, bool isAbstract)
	{
		bool overridesBase = false;
		// App.CurrentLine holds the line as read, before conversion, so parameter info comes from
		// the source signature.
		if (OverridesBaseMethod(App.CurrentLine, methodName))
		{
			overridesBase = true;
		}
		if (!isAbstract && TextUtils.IndexOfKeyword(line, Keywords.Final, 0, true) > -1)
		{
			if (overridesBase)
			{
				if (!context.HasOverrideAnnotation)
				{
					line = line + " " + Keywords.Override;
				}
				if (TypeScope.Current.AnonymousLevel == 0)
				{
					line = TextUtils.GetIndentation(line) + Keywords.Virtual + " " + line.TrimStart();
				}
			}
			else
			{
				line = TextUtils.ReplaceWord(line, " " + Keywords.Final, "", false, true);
			}
		}
		else if (overridesBase)
		{
			// For abstract methods override goes before the closing ";", because the declaration
			// already ends with it.
			if (!context.HasOverrideAnnotation)
			{
				if (isAbstract)
				{
					line = line.TrimEnd(';') + " " + Keywords.Override + ";";
				}
				else
				{
					line = line + " " + Keywords.Override;
				}
			}
			if (!isAbstract && TypeScope.Current.AnonymousLevel == 0)
			{
				line = TextUtils.GetIndentation(line) + Keywords.Virtual + " " + line.TrimStart();
			}
		}
		else if (!TypeScope.Current.IsFinal && !isAbstract && TextUtils.IndexOfKeyword(line, Keywords.Private, 0, true) == -1 && !TypeScope.Current.SkipVirtual && TypeScope.Current.AnonymousLevel == 0)
		{
			// A plain method becomes virtual unless its class is final, it is private or abstract,
			// the type is marked to skip virtual, or it is inside an anonymous class.
			line = TextUtils.GetIndentation(line) + Keywords.Virtual + " " + line.TrimStart();
		}
	}

	/// <summary>
	/// Reports exits to the symbol table for scope cleanup. return and throw are reported with
	/// their value, or with an empty value when bare; break and continue are recorded as jumps. The
	/// cleanup flag is the inverse of context.SkipScopeCleanup.
	/// </summary>
	private static void RecordExitStatement(string line, ConversionContext context)
	{
		string statement = line.TrimStart().TrimEnd(';', ' ');
		if (statement == "return")
		{
			Symbols.Current.RecordExit(context.Blocks.Count, context.Output, !context.SkipScopeCleanup, "", false);
			return;
		}
		if (TextUtils.StartsWithToken(statement, 0, "return", false, false, true))
		{
			string returnValue = statement.Substring("return".Length).TrimStart();
			Symbols.Current.RecordExit(context.Blocks.Count, context.Output, !context.SkipScopeCleanup, returnValue, false);
			return;
		}
		if (statement == Keywords.Throw)
		{
			Symbols.Current.RecordExit(context.Blocks.Count, context.Output, !context.SkipScopeCleanup, "", false);
			return;
		}
		if (TextUtils.StartsWithToken(statement, 0, Keywords.Throw, false, false, true))
		{
			string thrownValue = statement.Substring(Keywords.Throw.Length).TrimStart();
			Symbols.Current.RecordExit(context.Blocks.Count, context.Output, !context.SkipScopeCleanup, thrownValue, false);
			return;
		}
		// Only bare break and continue count as jumps. A labelled break was already rewritten into
		// a goto.
		if (statement == Keywords.Break || statement == Keywords.Continue)
		{
			BlockCloser.RecordJump(context);
		}
	}

	/// <summary>
	/// State shared by one conversion and by every fragment converted under it.
	/// </summary>
	internal class ConversionContext
	{
		/// <summary>
		/// The builder that lines are appended to. It is redirected between the class text, the
		/// implementation text and fragment builders.
		/// </summary>
		public StringBuilder Output;
		/// <summary>
		/// Set by method headers and control statements and cleared by EndMethod. It decides
		/// whether lines are classified as members or treated as statements.
		/// </summary>
		public bool InMethodBody;
		public bool IsConstructor;
		public bool IsStaticMethod;
		public bool HasOverrideAnnotation;
		public bool InEnumBody;
		/// <summary>
		/// Reset to zero at each method header.
		/// </summary>
		public int LocalCounter;
		public ReturnTypeInfo ReturnType;
		/// <summary>
		/// When true, exits do not request scope cleanup.
		/// </summary>
		public bool SkipScopeCleanup;
		/// <summary>
		/// Open blocks, innermost on top. Brace handling pairs each closing brace with the top
		/// entry.
		/// </summary>
		public Stack<CodeBlock> Blocks = new Stack<CodeBlock>();
		public Dictionary<string, string> ClassTypeParameters = new Dictionary<string, string>();
		public Dictionary<string, string> MethodTypeParameters = new Dictionary<string, string>();
		public IncludeTracker Includes = new IncludeTracker();
		/// <summary>
		/// The current access section of the class being written. It is cleared at class and
		/// interface headers and when a type closes.
		/// </summary>
		public string CurrentAccessSpecifier = "";
		public EnumBodyConverter EnumConverter = new EnumBodyConverter();
		/// <summary>
		/// Name of a label line just read, kept for the statement that follows it.
		/// </summary>
		public string PendingLabel = "";
	}
}
