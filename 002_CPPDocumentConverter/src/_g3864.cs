/*
 * Converts C++ source text into C#-style text in two line-based passes. _g3890 is the main pass:
 * it walks a mutable list of lines, works out what each line is (directive, template prefix,
 * attribute, brace, access label, enum member, method or type header, field or statement) and
 * rewrites it. Its per-file state lives in an ElvaLin_g3866, whose block stack _g3868 follows the
 * brace nesting. ConvertMethodHeader, ConvertTypeHeader, HandleBraces and HandleDirective do the
 * per-kind work; they may insert lines ahead of the cursor or mark lines "ignore" so later
 * iterations see the change. _g3889 runs the same pass on a fragment and shares a caller's state
 * through the static stateStack. _g3895 then runs a second pass over the converted text,
 * relocating top-level #define/#undef lines, rewriting literal suffixes and optionally wrapping
 * everything in a configured namespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Every member is static, so the state stack below is shared by all conversions running through
/// this class.
/// </summary>
internal static class _g3864
{
	/// <summary>
	/// Per-file conversion state carried from line to line. _g3874 starts from startInsideMethod
	/// and tracks whether lines are treated as method-body statements. _g3872 is set while inside
	/// an enum and _g3877 while inside an interface. _g3880 holds the current access modifier and
	/// _g3884 the current namespace. _g3868 is the open-block stack and _g3867 the stack of default
	/// access modifiers per enclosing type. Method-scoped flags are cleared by ResetMethodState
	/// when a method or type closes.
	/// </summary>
	internal class ElvaLin_g3866
	{
		public ElvaLin_g3866()
		{
		}
		/// <summary>
		/// Returns a copy built with MemberwiseClone. The four collection fields are then replaced
		/// by whatever _g215.ElvaLin_g216 returns for each, and for the block stack a selector
		/// calling each element's own ElvaLin_g216 is passed. ElvaLin_g3871 and _g3887 are not
		/// replaced, so the copy keeps the same object references as the source.
		/// </summary>
		public ElvaLin_g3866 ElvaLin_g216
		{
			get
			{
				ElvaLin_g3866 copyOfCDeclarationReference = (ElvaLin_g3866)this.MemberwiseClone();
				copyOfCDeclarationReference._g2784 = _g215.ElvaLin_g216(this._g2784, null);
				copyOfCDeclarationReference._g3870 = _g215.ElvaLin_g216(this._g3870, null);
				copyOfCDeclarationReference._g3867 = _g215.ElvaLin_g216(this._g3867, null);
				copyOfCDeclarationReference._g3868 = _g215.ElvaLin_g216(this._g3868, x => x.ElvaLin_g216);
				return copyOfCDeclarationReference;
			}
		}
		/// <summary>
		/// Template parameter list from the last template prefix (set by ElvaLin_g611._g708). It is
		/// handed to _g3910 or consumed by ConvertTypeHeader and then set back to null, so it
		/// applies to one declaration only.
		/// </summary>
		public List<string> _g2784;
		public bool _g3872;
		public bool _g3874;
		public bool _g3875;
		public bool ElvaLin_g3876;
		public bool _g3877;
		public bool _g3878;
		public bool _g3879;
		public bool _g3882;
		public bool _g3883;
		public bool _g3885;
		public ElvaLin_g3901 _g3887;
		/// <summary>
		/// Default access modifiers, one per enclosing type. An access label replaces the top
		/// entry, and closing a type pops its entry and restores the enclosing value into _g3880.
		/// </summary>
		public Stack<string> _g3867 = new Stack<string>();
		/// <summary>
		/// Open-block stack. Headers, control statements and opening braces push onto it, and
		/// _g3784.ElvaLin_g3786 removes entries when a closing brace or the end of a do-while is
		/// reached.
		/// </summary>
		public Stack<_g3779> _g3868 = new Stack<_g3779>();
		/// <summary>
		/// Text from the template prefix that is applied to the next method or type header through
		/// _g477._g580 and then cleared.
		/// </summary>
		public string _g3869 = "";
		/// <summary>
		/// Function-pointer declarations found inside a method. HandleBraces writes them out after
		/// the method's closing brace and then clears the list.
		/// </summary>
		public List<string> _g3870 = new List<string>();
		public _g1220 ElvaLin_g3871 = new _g1220();
		public string _g382 = "";
		public string _g3873 = "";
		public string _g3880 = "";
		public string ElvaLin_g3881 = "";
		public string _g3884 = "";
		public string ElvaLin_g3886 = "";
	}

	/// <summary>
	/// Parameter name that ConvertMethodHeader adds to rewritten instance operators; statements
	/// inside those operators have "this" replaced by this name while ElvaLin_g3876 is set.
	/// </summary>
	private const string ImpliedObjectName = "ImpliedObject";
	/// <summary>
	/// Holds the state handed in by _g3889 for the nested _g3890 call. A null entry is allowed: the
	/// main pass checks for null and then builds a fresh state.
	/// </summary>
	private static readonly Stack<ElvaLin_g3866> stateStack = new Stack<ElvaLin_g3866>();

	/// <summary>
	/// Runs the main pass in nested mode on a fragment, with moveGlobals off, no file name, no
	/// duplicate-type set, no conditional handler and no macro table. A nested pass returns only
	/// its main output, and the header and summary text are not built.
	/// </summary>
	public static string _g3889(string source, bool startInsideMethod = true, _g3864.ElvaLin_g3866 state = null, bool updateIndent = false)
	{
		try
		{
			// The push and the pop in finally keep stateStack balanced even if the conversion
			// throws, so an outer nested call still peeks its own state afterwards.
			stateStack.Push(state);
			return _g3890(source, true, updateIndent, startInsideMethod, false, "", null, null, null);
		}
		finally
		{
			stateStack.Pop();
		}
	}
	/// <summary>
	/// Main conversion pass. Each loop iteration handles one line and appends its converted form to
	/// output. Lines can end the iteration early with continue, in which case nothing is appended
	/// for them. When isNested is false the pass also resets shared tables first and builds a
	/// header block. App._g83 being set makes it return an empty string immediately.
	/// </summary>
	public static string _g3890(string source, bool isNested, bool updateIndent, bool startInsideMethod, bool moveGlobals, string fileName, HashSet<string> duplicateTypeNames, _g2884 conditionalHandler, _g2859 macroTable)
	{
		// Used only for the profiling record written after the loop.
		int startTicks = Environment.TickCount;
		// Filled by _g477._g567 as lines are read. Its top entry is used for the "Type originates
		// from" trailing comment on type and enum headers when Options.ElvaLin_g841._g858 is set.
		Stack<string> originStack = new Stack<string>();
		// Maps identifiers to line numbers. It is filled by ElvaLin_g926._g928 and read by
		// ApplyUsageReplacements.
		Dictionary<string, List<int>> usageLines = new Dictionary<string, List<int>>();
		// Keys of the form "namespace.type-templateCount" already seen in this file.
		// ConvertTypeHeader uses it to detect repeated type definitions.
		HashSet<string> seenTypeKeys = new HashSet<string>();
		Dictionary<string, _g908> methodInfos = new Dictionary<string, _g908>();
		// Names collected for the current method. It is cleared by ResetMethodState when a method
		// or type closes.
		List<string> methodLocals = new List<string>();
		Dictionary<string, string> replacementMap = new Dictionary<string, string>();
		// Lines collected by _g1002._g1027 and written out by AppendTrailingLines when a type
		// closes or the pass ends. Being a set, the same text is only written once per flush.
		HashSet<string> trailingLines = new HashSet<string>();
		StringBuilder mainOutput = new StringBuilder();
		// output starts as mainOutput but can be redirected by _g800._g814 (moveGlobals). Type,
		// enum and namespace headers and namespace closes set it back to mainOutput.
		StringBuilder output = mainOutput;
		// Threaded by reference through _g477._g514 and every _g477._g559 comment flush, so
		// comment handling continues across lines.
		int commentState = 0;
		ElvaLin_g3866 state;
		// A nested call reuses the state pushed by _g3889 when one was given; otherwise a new
		// state is created and only its in-method flag is seeded from startInsideMethod.
		if (isNested && stateStack.Count > 0 && stateStack.Peek() != null)
		{
			state = stateStack.Peek();
		}
		else
		{
			state = new ElvaLin_g3866();
			state._g3874 = startInsideMethod;
		}
		// Saved states for open conditional directives, maintained by _g3714._g3725 from
		// HandleDirective. A non-empty stack tells the conditional handler that the line is inside
		// a conditional block.
		Stack<ElvaLin_g3866> conditionalStates = new Stack<ElvaLin_g3866>();
		Stack<_g3910> conditionalTypes = new Stack<_g3910>();
		List<string> pendingComments = new List<string>();
		// Text collected by _g477._g514 that goes ahead of the converted body in the non-nested
		// result.
		StringBuilder headerOutput = new StringBuilder();
		// The list is edited while the loop runs: lines are inserted after the cursor and later
		// lines may be overwritten with "ignore".
		List<string> lines = new List<string>(ElvaLin_g3026.ElvaLin_g3046(source));
		// Global tables are reset only for a top-level pass, so a nested fragment does not wipe
		// the type and method context of the file that contains it.
		if (!isNested)
		{
			_g3910.ElvaLin_g3911._g2822();
			_g389._g459(lines);
			_g205._g207();
			_g205.ElvaLin_g211();
			ElvaLin_g821._g810();
			_g389._g448(lines);
		}
		bool profiling = _g1200.ElvaLin_g1216;
		// index starts at -1 and is incremented at the top of the try block, so every continue
		// still moves on by one. Code that wants the same line read again decrements index before
		// continuing.
		int index = -1;
		// Re-evaluated on every iteration, so lines inserted during the pass are processed as
		// well.
		while (index < lines.Count - 1)
		{
			if (App._g83)
			{
				return "";
			}
			if (!isNested)
			{
				_g2594._g2609();
			}
			// Per-line values. attributes and trailingComment are written back out after the
			// converted line.
			string trailingComment = "";
			bool hasAttributes = false;
			string attributes = "";
			bool openedBrace = false;
			bool isLocalDeclaration = false;
			bool isFieldDeclaration = false;
			string declaredType = "";
			bool closesDoWhile = false;
			// An exception while converting one line is reported through _g2594._g2648 into
			// output, and the loop moves on to the next line.
			try
			{
				index++;
				// statementEnd is passed by reference to helpers that read a statement spanning
				// several lines.
				int statementEnd = index;
				string line = lines[index].TrimEnd('\r');
				// "ignore" is the sentinel this pass writes over lines it has consumed, such as
				// the opening brace of an anonymous namespace.
				if (line == "ignore")
				{
					continue;
				}
				if (!isNested)
				{
					App.ElvaLin_g16 = line;
				}
				if (profiling)
				{
					_g1200._g1218(line, "MainPass", fileName, isNested);
				}
				// The indent of the current line is recorded for the top-level pass, and for
				// nested calls only when updateIndent is true.
				if (!isNested || updateIndent)
				{
					ElvaLin_g3026._g3045 = ElvaLin_g3026._g3044(line);
				}
				App._g15 = line;
				// skipIncludedLine drops the line entirely, with nothing appended and no comment
				// flush.
				_g477._g567(line, originStack, out bool skipIncludedLine);
				if (skipIncludedLine)
				{
					continue;
				}
				_g477.ElvaLin_g566(line, state._g3874, state._g3877, state._g3872, index, pendingComments, out bool skipLine, out bool isCommentOnly);
				if (skipLine)
				{
					continue;
				}
				// Comment-only lines skip all conversion and go straight to the comment flush and
				// append at the end of the iteration.
				if (!isCommentOnly)
				{
					_g205._g208();
					// The trailing comment is split off so the rewrites see only code. It is
					// re-attached after the converted line is appended.
					_g138._g145(ref line, out trailingComment);
					bool emitNow = false;
					// When _g514 claims the line, the pending template list is discarded. The line
					// is then either appended unchanged (emitComment), dropped (keepConverting
					// false), or passed on to normal conversion.
					if (_g477._g514(ref line, pendingComments, headerOutput, trailingComment, out bool emitComment, out bool keepConverting, ref commentState, ref state.ElvaLin_g3886, null))
					{
						state._g2784 = null;
						if (emitComment)
						{
							emitNow = true;
						}
						else if (!keepConverting)
						{
							continue;
						}
					}
					if (!emitNow)
					{
						// Member and type-name replacements run before the line is classified, so
						// the classifiers see the replaced names.
						ElvaLin_g821.ElvaLin_g836(ref line);
						MemberReplacements._g2589(ref line, lines, index);
						MemberReplacements._g2588(ref line);
						TypeReplacements._g3435(ref line, false);
						_g599._g607(ref line);
						// The conditional handler can drop a line outright. It is told whether a
						// conditional directive is currently open.
						if (conditionalHandler != null && conditionalHandler.ElvaLin_g2901(ref line, pendingComments, conditionalStates.Count > 0, out bool keepLine) && !keepLine)
						{
							continue;
						}
						// Handled directives are not appended here: HandleDirective queues them
						// into pendingComments. The queue is flushed at once when the directive is
						// #endif or #endregion, and otherwise on a later line.
						if (ElvaLin_g3026._g3050(line, 0, '#', true))
						{
							App._g15 = line;
							HandleDirective(ref line, ref state, lines, index, conditionalStates, conditionalTypes, pendingComments, macroTable, ref trailingComment, out bool directiveHandled);
							if (directiveHandled)
							{
								if (pendingComments.Count > 0 && (ElvaLin_g3026._g3050(line, 0, "#endif", true, true, true) || ElvaLin_g3026._g3050(line, 0, "#endregion", true, true, true)))
								{
									_g477._g559(pendingComments, output, _g800._g815(output), ref commentState);
								}
								continue;
							}
						}
						// The line is recorded as _g365._g3189 and rewritten by _g138._g147, then
						// takes the normal output path.
						if (ElvaLin_g611._g667(line))
						{
							_g2594._g2617(_g365._g3189);
							line = _g138._g147(line);
						}
						else if (ElvaLin_g611._g629(line))
						{
							if (!_g2994._g2998(_g2994._g2995(line), "template<>"))
							{
								ElvaLin_g611._g708(line, out state.ElvaLin_g3886, out state._g2784, out state._g3869);
								if (pendingComments.Count > 0)
								{
									_g477._g559(pendingComments, output, _g800._g815(output), ref commentState);
								}
								_g2594._g2610(output);
							}
							continue;
						}
						else if (ElvaLin_g611._g650(line))
						{
							// If _g564 reports the line as handled, it is dropped. Otherwise it
							// falls through to output with no further classification.
							_g477._g564(ref line, lines, index, state._g3884, out bool namespaceHandled);
							if (namespaceHandled)
							{
								continue;
							}
						}
						else
						{
							bool skipToOutput = false;
							// A leading '[' means attributes: _g3787._g3802 moves them into
							// attributes and leaves the rest of the statement in line.
							if (ElvaLin_g3026._g3050(line, 0, '[', true))
							{
								App._g15 = line;
								_g3787._g3802(ref line, out attributes);
								// Only ";" remained after the attributes, so the attribute text
								// itself becomes the output line.
								if (line.Trim() == ";")
								{
									line = attributes;
									attributes = "";
									skipToOutput = true;
								}
								else if (line.Trim().Length == 0)
								{
									_g477._g563(ref line, ref attributes, lines, index);
									skipToOutput = true;
								}
								else if (_g2994._g3003(attributes, "event_source") > -1 || _g2994._g3003(attributes, "event_receiver") > -1)
								{
									attributes = "";
								}
								else
								{
									hasAttributes = true;
								}
							}
							if (!skipToOutput)
							{
								// Outside a method body, _g1050._g1074 may rewrite the line;
								// openedBrace records what it reports for HandleBraces.
								if (!state._g3874)
								{
									_g1050._g1074(ref line, out openedBrace);
								}
								if (!isNested)
								{
									App._g15 = line;
								}
								if (ElvaLin_g611._g703(line))
								{
									continue;
								}
								// Recorded before HandleBraces so that a brace that ends the
								// method body can still be passed through _g1050._g1074
								// afterwards.
								bool wasInMethod = state._g3874;
								HandleBraces(ref line, state, out bool isBrace, out bool braceHandled, isNested, ref output, mainOutput, lines, index, ref trailingComment, openedBrace, trailingLines, methodLocals, pendingComments, ref commentState);
								// braceHandled means HandleBraces already wrote the brace line, so
								// nothing more is appended here.
								if (braceHandled)
								{
									continue;
								}
								if (isBrace)
								{
									if (wasInMethod && !state._g3874)
									{
										_g1050._g1074(ref line, out openedBrace);
									}
								}
								else if (_g2994._g2997(line, ';') && line.Trim() == ";")
								{
									if (!state._g3874)
									{
										line = "";
									}
								}
								else if (ElvaLin_g611._g685(line, out string accessModifier))
								{
									state._g3880 = accessModifier;
									if (state._g3867.Count > 0)
									{
										state._g3867.Pop();
									}
									state._g3867.Push(state._g3880);
									continue;
								}
								else if (state._g3872)
								{
									if (pendingComments.Count > 0)
									{
										_g477._g559(pendingComments, output, _g800._g815(output), ref commentState);
									}
									_g3787.ElvaLin_g3801(line, state, output, hasAttributes, attributes, ref trailingComment, out bool enumLineHandled);
									if (enumLineHandled)
									{
										continue;
									}
									_g477._g500(ref line);
									_g2427.ElvaLin_g2486(ref line);
								}
								else
								{
									// These helpers may rewrite line and advance statementEnd when
									// a declaration spans several lines.
									_g3787._g3804(ref line, lines, index, state, mainOutput, ref statementEnd);
									_g3853._g3857(ref line, lines, index, ref statementEnd, state, mainOutput);
									_g477._g577(ref line, state._g3874);
									bool followsBlock = _g1087._g1092(line, lines, index);
									// A line followed by a block is never treated as a function
									// pointer.
									bool isFunctionPointer = followsBlock ? false : ElvaLin_g611._g627(line);
									_g610 kind;
									// Inside a method every line except a function pointer is
									// converted as a plain statement (kind Other), and the
									// classifier is skipped.
									if (state._g3874 && !isFunctionPointer)
									{
										kind = _g610.Other;
									}
									else
									{
										kind = isFunctionPointer ? _g610.FunctionPointer : ElvaLin_g611.ElvaLin_g621(line, followsBlock, _g3910.ElvaLin_g3911._g2807(), lines, index, state._g3873.Length > 0, attributes);
										// _g3873 holds the name of a type or enum that just
										// closed. Only a field declaration uses it, so any other
										// kind clears it.
										if (kind != _g610.FieldDeclaration)
										{
											state._g3873 = "";
										}
										switch (kind)
										{
											case _g610.APIDeclaration:
											case _g610.FunctionPointer:
											case _g610.DeclspecProperty:
											case _g610.AbstractMethodHeader:
											case _g610.MethodHeader:
											case _g610.MethodHeaderDeclaration:
												// _g575 returning true sends the header to output
												// with no further conversion.
												if (_g477._g575(ref line, lines, index))
												{
													skipToOutput = true;
													break;
												}
												// Template parameters waiting in state are
												// registered with _g3910 before the header is
												// converted, then cleared.
												if (state._g2784 != null)
												{
													_g3910.ElvaLin_g3911._g2825(state._g2784);
													state._g2784 = null;
												}
												List<string> insertedLines = new List<string>();
												ConvertMethodHeader(ref line, state, ref kind, moveGlobals, ref output, mainOutput, lines, ref index, ref statementEnd, followsBlock, attributes, isFunctionPointer, methodInfos, ref trailingComment, out bool skipHeader, out bool emitHeader, methodLocals, insertedLines, out bool needsEndif);
												// Lines produced by ConvertMethodHeader go directly
												// after the current line, which is itself not
												// appended. For example, at index 10 two inserted
												// lines land at 11 and 12, and the next iteration
												// starts at 11.
												if (insertedLines.Count > 0)
												{
													int insertOffset = 0;
													foreach (string insertedLine in insertedLines)
													{
														insertOffset++;
														lines.Insert(index + insertOffset, insertedLine);
													}
													// _g1093 locates the end of the block that starts
													// after the header; "#endif" is inserted just after
													// it. If no end is found, nothing is inserted.
													if (needsEndif)
													{
														int blockEnd = _g1087._g1093(lines, index + 1);
														if (blockEnd > -1)
														{
															lines.Insert(blockEnd + 1, "#endif");
														}
													}
													continue;
												}
												else if (skipHeader)
												{
													_g2594._g2610(mainOutput);
													continue;
												}
												else if (emitHeader)
												{
													skipToOutput = true;
													break;
												}
												else
												{
													// A function pointer inside a method is not output
													// here. It is registered with _g3910 and kept in
													// _g3870 for HandleBraces to write after the method
													// closes. This happens when _g2799 is 0 or _g3922
													// does not already know the declaration.
													if (isFunctionPointer && state._g3874)
													{
														string pointerDeclaration = line.TrimStart();
														if (_g3910.ElvaLin_g3911._g2799 == 0 || !_g3910.ElvaLin_g3911._g3922(pointerDeclaration))
														{
															_g3910.ElvaLin_g3911._g3923(pointerDeclaration);
															state._g3870.Add(pointerDeclaration);
														}
														continue;
													}
													break;
												}
											case _g610.ClassHeader:
											case _g610.StructureHeader:
											case _g610.UnionHeader:
												// Type headers always write to mainOutput, ending
												// any redirect that moveGlobals set up.
												output = mainOutput;
												_g205._g207();
												ConvertTypeHeader(ref line, state, kind, lines, index, duplicateTypeNames, seenTypeKeys);
												if (Options.ElvaLin_g841._g858 && originStack.Count > 0)
												{
													trailingComment = "Type originates from: " + originStack.Peek();
												}
												// When _g4024 is set and the next non-skipped line
												// is "{", the lines just after the brace get a
												// private flag field and, if there is no type info
												// or _g3955 is false, a public parameterless
												// constructor. _g4022 may insert more. These lines
												// are converted later in the same loop.
												if (_g4017.ElvaLin_g3911._g4024)
												{
													int insertIndex = _g3195._g3248(lines, index + 1);
													if (insertIndex > -1 && ElvaLin_g3026._g3050(lines[insertIndex], 0, '{', true))
													{
														// Member indent is the header's indent plus one
														// _g3714._g3723 unit. When _g2803 is above zero one
														// unit is taken back off, so a header indented by
														// two units gives members at two units rather than
														// three.
														string memberIndent = ElvaLin_g3026._g3044(line) + _g3714._g3723;
														if (_g3910.ElvaLin_g3911._g2803 > 0 && memberIndent.Length > _g3714._g3723.Length)
														{
															memberIndent = memberIndent.Substring(_g3714._g3723.Length);
														}
														insertIndex++;
														lines.Insert(insertIndex, "private:");
														insertIndex++;
														lines.Insert(insertIndex, memberIndent + "bool InstanceFieldsInitialized = false;");
														insertIndex++;
														lines.Insert(insertIndex, "");
														_g3954 typeInfo = _g4017.ElvaLin_g3911._g3120;
														if (typeInfo == null || !typeInfo._g3955)
														{
															insertIndex++;
															lines.Insert(insertIndex, "public:");
															insertIndex++;
															lines.Insert(insertIndex, memberIndent + _g3910.ElvaLin_g3911._g2807() + "()");
															insertIndex++;
															lines.Insert(insertIndex, memberIndent + "{");
															insertIndex++;
															lines.Insert(insertIndex, memberIndent + "}");
															insertIndex++;
															lines.Insert(insertIndex, "");
														}
														_g4017.ElvaLin_g3911._g4022(lines, insertIndex, memberIndent);
													}
												}
												break;
											case _g610.EnumHeader:
												output = mainOutput;
												// Enum mode stays on until HandleBraces reports the
												// enum closed. While it is on, lines go through the
												// enum-member branch instead of the classifier.
												state._g3872 = true;
												if (ElvaLin_g3026._g3050(line, 0, "export ", true, true, true))
												{
													line = ElvaLin_g3026._g3069(line, "export ", "", false, true);
												}
												// At top level (_g2799 of 0) the enum gets the
												// ElvaLin_g1176 modifier unless _g1043.ElvaLin_g1046
												// accepts the line. Nested enums get the current
												// access through _g490.
												if (_g3910.ElvaLin_g3911._g2799 == 0)
												{
													if (!_g1043.ElvaLin_g1046(line))
													{
														line = ElvaLin_g3026._g3044(line) + _g1138.ElvaLin_g1176 + " " + line.Trim();
													}
												}
												else
												{
													_g477._g490(ref line, state._g3880, _g3910.ElvaLin_g3911._g3920, false);
												}
												// _g1152 followed by _g1145 or _g1183 is collapsed
												// to _g1152 alone.
												line = ElvaLin_g3026._g3068(line, _g1138._g1152 + " " + _g1138._g1145, _g1138._g1152, false, false, true);
												line = ElvaLin_g3026._g3068(line, _g1138._g1152 + " " + _g1138._g1183, _g1138._g1152, false, false, true);
												state._g382 = ElvaLin_g611._g637(line);
												// An unnamed enum is named "AnonymousEnum", adjusted
												// by ElvaLin_g976. The name is inserted after _g1152
												// and _g365.EnumsMustBeNamed is recorded.
												if (state._g382.Length == 0)
												{
													state._g382 = "AnonymousEnum";
													_g4017.ElvaLin_g3911.ElvaLin_g976(ref state._g382);
													_g2594._g2617(_g365.EnumsMustBeNamed);
													line = ElvaLin_g3026._g3068(line, _g1138._g1152, _g1138._g1152 + " " + state._g382, false, false, true);
												}
												// The enum name is stored on the block so that its
												// closing brace can copy it into _g3873.
												state._g3868.Push(new _g3779(_g3778.EnumBlock, state._g382));
												if (Options.ElvaLin_g841._g858 && originStack.Count > 0)
												{
													trailingComment = "Type originates from: " + originStack.Peek();
												}
												if (_g2427._g2468(state._g382, out string enumReplacement))
												{
													line = ElvaLin_g3026._g3069(line, state._g382, enumReplacement, false, true);
												}
												break;
											case _g610.AccessRedeclaration:
												_g2594._g2617(_g365.AccessDeclarations);
												line = _g138._g147(line);
												skipToOutput = true;
												break;
											case _g610.FieldDeclaration:
												// A template prefix on a field is not carried over:
												// it is cleared and _g365.TemplateOnVariable is
												// recorded.
												if (state.ElvaLin_g3886.Length > 0)
												{
													state.ElvaLin_g3886 = "";
													_g2594._g2617(_g365.TemplateOnVariable);
												}
												// With moveGlobals, a field at top level outside an
												// interface is written through the redirect from
												// _g800._g814.
												if (moveGlobals && _g3910.ElvaLin_g3911._g2799 == 0 && !state._g3877)
												{
													_g800._g814(ref output);
												}
												// A line containing _g1154 is recorded as
												// _g365.ExternVariableDeclarations and rewritten by
												// _g147 instead of being converted.
												if (ElvaLin_g3026._g3072(line, _g1138._g1154, 0, false, true) > -1)
												{
													_g2594._g2617(_g365.ExternVariableDeclarations);
													line = _g138._g147(line);
													skipToOutput = true;
													break;
												}
												// Checked before _g3787._g3789 rewrites the line, so
												// the result reflects the declaration as it was
												// written.
												bool isStaticField = ElvaLin_g3026._g3073(line, _g1138._g1182, 0, true) > -1;
												isFieldDeclaration = true;
												_g3787._g3789(ref line, lines, index, ref statementEnd, _g3910.ElvaLin_g3911._g2807(), state._g3873, out declaredType, state._g3880, _g608.None, out string fieldName);
												// When _g815(output) holds, a field that has neither
												// _g1182 nor ElvaLin_g1146 gets _g1182 in front. The
												// access given is _g1165 for fields that were _g1182
												// in the original and ElvaLin_g1176 otherwise; in
												// other outputs the current access applies.
												if (!isStaticField && ElvaLin_g3026._g3073(line, _g1138.ElvaLin_g1146, 0, true) == -1 && _g800._g815(output))
												{
													line = ElvaLin_g3026._g3044(line) + _g1138._g1182 + " " + line.TrimStart();
												}
												if (_g800._g815(output))
												{
													if (isStaticField)
													{
														_g477._g490(ref line, _g1138._g1165, _g3910.ElvaLin_g3911._g3920, false);
													}
													else
													{
														_g477._g490(ref line, _g1138.ElvaLin_g1176, _g3910.ElvaLin_g3911._g3920, false);
													}
												}
												else
												{
													_g477._g490(ref line, state._g3880, _g3910.ElvaLin_g3911._g3920, false);
												}
												state._g3873 = "";
												break;
											case _g610.NamespaceAlias:
												output = mainOutput;
												// For example, "namespace fs = std::filesystem;"
												// becomes "using fs = std.filesystem;".
												line = ElvaLin_g3026._g3068(line, "namespace", "using", false, false, true);
												line = line.Replace("::", ".");
												skipToOutput = true;
												break;
											case _g610.NamespaceStatement:
												output = mainOutput;
												string namespaceName = ElvaLin_g611.ElvaLin_g636(line);
												// An anonymous namespace disappears: its header is
												// rewritten by _g147, its opening brace becomes
												// "ignore" and its closing brace is replaced by a
												// marker comment, so the contents are converted at
												// the enclosing level.
												if (namespaceName.Length == 0)
												{
													_g2594._g2617(_g365.AnonymousNamespace);
													line = _g138._g147(line);
													int openIndex = _g3195._g3250(lines, index + 1, true);
													if (openIndex > -1 && ElvaLin_g3026._g3050(lines[openIndex], 0, '{', true))
													{
														int closeIndex = _g1087._g1093(lines, openIndex);
														if (closeIndex > -1)
														{
															lines[openIndex] = "ignore";
															lines[closeIndex] = _g138.ElvaLin_g141 + "Dorbevo Anonymous Namespace End";
														}
													}
												}
												else
												{
													// Named namespaces are pushed on the block stack and
													// registered with _g3910, so closing the namespace
													// can restore the enclosing name. "::" in the name
													// becomes ".".
													_g1002._g1024(ref line, lines, index, ref namespaceName);
													state._g3884 = namespaceName;
													if (namespaceName.Contains("::"))
													{
														line = line.Replace("::", ".");
													}
													state._g3868.Push(new _g3779(_g3778.NamespaceBlock));
													_g3910.ElvaLin_g3911._g2804(state._g3884);
													if (_g2427._g2437 != ElvaLin_g2426.None)
													{
														_g2427._g2434(_g3910.ElvaLin_g3911._g2813.Replace("::", "."));
													}
												}
												skipToOutput = true;
												break;
											default:
												// When an unrecognized line is followed by a block
												// it is treated as a method entry, so the block
												// stack and in-method flag match the brace that
												// follows.
												if (_g1087._g1092(line, lines, index))
												{
													state._g3874 = true;
													_g3778 blockKind = _g3778.MethodBlock;
													state._g3868.Push(new _g3779(blockKind));
													_g2594._g2617(_g365.MethodFormatNotRecognized);
												}
												else
												{
													_g2594._g2617(_g365.StatementNotRecognized);
												}
												skipToOutput = true;
												break;
										}
									}
									// Statements: checked first as local declarations, then as
									// control-flow headers, then through the general expression
									// rewrites.
									if (!skipToOutput && kind == _g610.Other)
									{
										state._g3873 = "";
										if (_g477._g565(ref line, state._g3874, lines, index))
										{
											skipToOutput = true;
										}
										else
										{
											// _g3195._g3265 checks inside a method for a local
											// declaration and also reports the member-pointer and
											// rvalue-reference forms, which are not converted.
											if (state._g3874 && _g3195._g3265(line, out bool isMemberPointer, out bool isRValueReference))
											{
												if (ElvaLin_g3026._g3072(line, _g1138._g1154, 0, false, true) > -1)
												{
													_g2594._g2617(_g365.ExternVariableDeclarations);
													line = _g138._g147(line);
													skipToOutput = true;
												}
												else if (isMemberPointer)
												{
													_g2594._g2617(_g365.DataMemberPointer);
													line = _g138._g147(line);
													skipToOutput = true;
												}
												else if (isRValueReference)
												{
													_g2594._g2617(_g365.RValueReference);
													skipToOutput = true;
												}
												else
												{
													_g3787.ElvaLin_g3791(ref line, lines, index, ref statementEnd, true, state._g3868.Count, out declaredType);
													isLocalDeclaration = true;
												}
											}
											else if (_g1050._g1069(line))
											{
												state._g3874 = true;
												_g1050._g1083(lines, index);
												// When _g687 splits the line, index is stepped back
												// so the next iteration reads the rewritten line at
												// the same index again.
												ElvaLin_g611._g687(line, lines, index, _g3194.IfBlock, out bool ifSplit);
												if (ifSplit)
												{
													index--;
													continue;
												}
												state._g3868.Push(new _g3779(_g3778.IfBlock));
											}
											else if (_g1050._g1070(line))
											{
												state._g3874 = true;
												ElvaLin_g611._g687(line, lines, index, _g3194.ElseIfBlock, out bool elseIfSplit);
												if (elseIfSplit)
												{
													index--;
													continue;
												}
												state._g3868.Push(new _g3779(_g3778.ElseIfBlock));
											}
											else if (_g1050._g1072(line))
											{
												state._g3874 = true;
												_g1050._g1083(lines, index);
												_g3787._g3800(ref line, lines, index, ref statementEnd, mainOutput, state, out declaredType, out bool replaceForLoop, out string forReplacement);
												_g3849.ElvaLin_g3851(ref line, lines, index, replaceForLoop);
												if (replaceForLoop)
												{
													line = forReplacement;
												}
												_g3779 forBlock = new _g3779(_g3778.ForBlock);
												state._g3868.Push(forBlock);
											}
											else if (_g1050.ElvaLin_g1071(line, out bool isWhile, out bool isDoWhileEnd))
											{
												state._g3874 = true;
												if (isWhile)
												{
													ElvaLin_g611._g687(line, lines, index, _g3194.WhileBlock, out bool whileSplit);
													if (whileSplit)
													{
														index--;
														continue;
													}
													_g3849._g3850(ref line, lines, index);
													// A while header ending in ';' has an empty body. An
													// indented ";" statement is inserted on the next
													// line and the ';' is removed from the header, so
													// the header is followed by that one statement.
													if (_g2994._g2997(line, ';'))
													{
														lines.Insert(index + 1, ElvaLin_g3026._g3044(line) + _g3714._g3723 + ";");
														line = line.TrimEnd(';');
													}
													_g1050._g1083(lines, index);
													state._g3868.Push(new _g3779(_g3778.WhileBlock));
												}
												else if (isDoWhileEnd && state._g3868.Count > 0 && state._g3868.Peek().ElvaLin_g3781 == _g3778.DoWhileBlock)
												{
													closesDoWhile = true;
												}
											}
											else if (ElvaLin_g3026._g3050(line, 0, _g1138._g1144, true, false, true))
											{
												// A catch-all form "X(...)" is reduced to the
												// keyword alone, keeping the indent.
												if (_g2994._g2995(line) == _g1138._g1144 + "(...)")
												{
													line = ElvaLin_g3026._g3044(line) + _g1138._g1144;
												}
												else
												{
													int openParen = line.IndexOf('(');
													if (openParen > -1)
													{
														int closeParen = _g172._g180(line, openParen);
														// The caught declaration loses any trailing '&', '*'
														// and spaces. If a space remains (type and name), it
														// is converted as a declaration and the result is
														// placed back between the parentheses.
														string exceptionDeclaration = _g172._g178(line, openParen).TrimEnd('&', '*', ' ');
														if (exceptionDeclaration.IndexOf(' ') > -1)
														{
															string declarationStatement = exceptionDeclaration + ";";
															_g3787.ElvaLin_g3791(ref declarationStatement, lines, index, ref statementEnd, false, state._g3868.Count, out declaredType);
															line = ElvaLin_g3026._g3067(line, openParen + 1, closeParen - openParen - 1, declarationStatement.TrimEnd(';'));
														}
														else
														{
															line = ElvaLin_g3026._g3067(line, openParen + 1, closeParen - openParen - 1, exceptionDeclaration);
														}
													}
												}
												state._g3868.Push(new _g3779(_g3778.CatchBlock));
											}
											else if (ElvaLin_g3026._g3050(line, 0, "__except", true, true, true))
											{
												// __except blocks are recorded as _g365.ExceptBlocks
												// and passed through unchanged. Their block lets
												// HandleBraces treat the next "{" specially.
												_g2594._g2617(_g365.ExceptBlocks);
												state._g3868.Push(new _g3779(_g3778.ExceptBlock));
												skipToOutput = true;
											}
											else if (ElvaLin_g3026._g3050(line, 0, _g1138._g1143, true, false, true))
											{
												state._g3874 = true;
												// A label reached by falling through from a
												// non-empty case is recorded as
												// _g365.FallThroughFromNonEmptyCase.
												if (_g1050._g1060(line, lines, index))
												{
													_g2594._g2617(_g365.FallThroughFromNonEmptyCase);
												}
											}
											else if (ElvaLin_g3026._g3050(line, 0, _g1138._g1185, true, false, true))
											{
												state._g3874 = true;
												ElvaLin_g611._g687(line, lines, index, _g3194.SwitchBlock, out bool switchSplit);
												if (switchSplit)
												{
													index--;
													continue;
												}
												state._g3868.Push(new _g3779(_g3778.SwitchBlock));
											}
											else if (_g2994._g2995(line) == _g1138._g1148 + ":")
											{
												state._g3874 = true;
												if (_g1050._g1060(line, lines, index))
												{
													_g2594._g2617(_g365.FallThroughFromNonEmptyCase);
												}
											}
											else if (ElvaLin_g611._g677(line))
											{
												// Lines matched by _g677 are rewritten in the list
												// by _g1067 and produce no output here.
												_g1050._g1067(ref line, lines, index);
												continue;
											}
											if (!skipToOutput)
											{
												_g477._g508(ref line, _g3910.ElvaLin_g3911._g2797);
												_g477._g508(ref line, _g3910.ElvaLin_g3911._g2787);
												// Inside an operator rewritten to take
												// ImpliedObject, "this" is replaced by that name
												// before the member lookups run.
												if (state.ElvaLin_g3876)
												{
													line = ElvaLin_g3026._g3069(line, "this", ImpliedObjectName, true, true);
													_g4017.ElvaLin_g3911._g1030(ref line, ImpliedObjectName, isLocalDeclaration);
												}
												// A line matched by _g532 opens a ConvertedLockBlock
												// and skips the remaining rewrites.
												if (_g477._g532(ref line, lines, index))
												{
													state._g3868.Push(new _g3779(_g3778.ConvertedLockBlock));
													skipToOutput = true;
												}
												else
												{
													_g1002._g1027(ref line, replacementMap, methodInfos, trailingLines);
													_g800._g817(ref line, declaredType);
													_g477._g522(ref line, false);
													_g477._g509(ref line);
													// _g503 returning true drops the line.
													if (_g477._g503(line, lines, index))
													{
														continue;
													}
													_g477.ElvaLin_g496(ref line);
													_g477._g497(ref line);
													// When ElvaLin_g721._g732 consumes the statement
													// itself, nothing more is written for this line.
													ElvaLin_g721._g732(ref line, output, lines, index, isLocalDeclaration, closesDoWhile, ref statementEnd, out bool statementConsumed);
													if (statementConsumed)
													{
														continue;
													}
													ElvaLin_g721._g739(ref line);
													_g3787._g3788(ref line);
													_g3787._g3799(ref line);
													_g3787._g3798(ref line);
													ElvaLin_g611._g669(line);
													_g477._g498(ref line);
													_g477.ElvaLin_g486(ref line);
													if (state._g3878)
													{
														// Only runs while _g3878 is set for the current
														// method. emitInitializer sends the line to output
														// without the final rewrites.
														_g477._g495(ref line, output, ref state._g3879, out bool emitInitializer);
														if (emitInitializer)
														{
															skipToOutput = true;
														}
													}
												}
											}
										}
									}
									if (!skipToOutput)
									{
										// These rewrites run in a fixed order. Their keyword and
										// member-replacement checks work on the text left by the
										// step before.
										if (!ElvaLin_g611._g643(kind))
										{
											_g389.ElvaLin_g471(ref line, isFieldDeclaration);
										}
										if (kind == _g610.Other || kind == _g610.MethodHeader || kind == _g610.FieldDeclaration)
										{
											_g379._g387(ref line, kind == _g610.MethodHeader, state._g3884, "");
										}
										// Inside a method with return info, the value after _g1179
										// is passed to _g3907. For "return x;" the value is "x";
										// if _g3907 changes it, the line is rebuilt as indent +
										// _g1179 + " " + value + ";".
										if (kind == _g610.Other && ElvaLin_g3026._g3050(line, 0, _g1138._g1179, true, false, true) && state._g3887 != null)
										{
											int returnIndex = _g2994._g3003(line, _g1138._g1179);
											if (returnIndex > -1)
											{
												string returnValue = line.Substring(returnIndex + _g1138._g1179.Length).TrimStart().TrimEnd(';', ' ');
												if (state._g3887._g3907(ref returnValue, false))
												{
													line = ElvaLin_g3026._g3044(line) + _g1138._g1179 + " " + returnValue + ";";
												}
											}
										}
										_g477._g507(ref line);
										ElvaLin_g926._g928(ref line, usageLines);
										ElvaLin_g926._g929(ref line, _g1138.ElvaLin_g1186);
										if (kind == _g610.Other || kind == _g610.FieldDeclaration)
										{
											ElvaLin_g926._g933(ref line);
											if (App._g17)
											{
												_g130._g135(line);
												_g130.ElvaLin_g136(line);
												if (kind == _g610.Other)
												{
													_g130._g137(line);
												}
											}
											ElvaLin_g721._g738(ref line);
											_g477._g505(ref line, _g3910.ElvaLin_g3911.ElvaLin_g3921, state._g3883, "", isLocalDeclaration || isFieldDeclaration);
											_g477.ElvaLin_g506(ref line, state._g3883);
										}
										// First replacement pass, only when _g974 is set. A line
										// that comes out as "ignore" is dropped. Usage
										// replacements are skipped in interfaces and for
										// non-statement lines.
										if ((kind == _g610.Other || kind == _g610.FieldDeclaration) && _g4017.ElvaLin_g3911._g974)
										{
											ApplyMemberReplacements(ref line, state, kind, isLocalDeclaration, out bool removedFirst, true);
											if (removedFirst)
											{
												continue;
											}
											if (!state._g3877 && kind == _g610.Other)
											{
												ApplyUsageReplacements(ref line, kind, isLocalDeclaration, usageLines, true);
											}
										}
										_g477._g510(ref line);
										// Second replacement pass (firstPass false), run whether
										// or not _g974 is set.
										if (kind == _g610.Other || kind == _g610.FieldDeclaration)
										{
											_g999._g1000(ref line, state.ElvaLin_g3881, methodLocals);
											ApplyMemberReplacements(ref line, state, kind, isLocalDeclaration, out bool removedSecond, false);
											// The second pass reports removal by setting line to
											// "ignore", so the line is checked directly here.
											if (line == "ignore")
											{
												continue;
											}
											if (!state._g3877 && kind == _g610.Other)
											{
												ApplyUsageReplacements(ref line, kind, isLocalDeclaration, usageLines, false);
											}
											_g477._g515(ref line);
											_g477._g483(ref line);
											_g477.ElvaLin_g521(ref line);
											_g1002._g1009(ref line);
											_g1002._g1005(ref line);
											ElvaLin_g721._g773(ref line);
										}
										_g477._g512(ref line, state._g3875);
										ElvaLin_g721.ElvaLin_g751(ref line);
										if (kind == _g610.Other)
										{
											_g477._g530(ref line);
											// A true return means ElvaLin_g721._g728 wrote the
											// statement itself.
											if (ElvaLin_g721._g728(ref line, output))
											{
												continue;
											}
											_g477._g578(ref line);
										}
										if (isLocalDeclaration || isFieldDeclaration)
										{
											_g1043._g1045(ref line);
										}
										_g477._g500(ref line);
										_g2427.ElvaLin_g2486(ref line);
									}
								}
							}
						}
					}
				}
				// Lines that start with the comment marker (_g138.ElvaLin_g141) skip these
				// finishing rewrites. ElvaLin_g3871._g1232 is skipped only when App._g17 is off,
				// _g815(output) holds and Options._g1033._g1040 is set.
				if (line.Length > 0 && !ElvaLin_g3026._g3050(line, 0, _g138.ElvaLin_g141, true, true, true))
				{
					ElvaLin_g721._g754(ref line);
					ElvaLin_g2971._g2993(ref line);
					if (App._g17 || !_g800._g815(output) || !Options._g1033._g1040)
					{
						state.ElvaLin_g3871._g1232(ref line);
					}
				}
				// Pending comments and queued directives are flushed before the line itself, so
				// they keep their place above it.
				if (pendingComments.Count > 0)
				{
					_g477._g559(pendingComments, output, _g800._g815(output), ref commentState);
				}
				if (!isNested)
				{
					_g2594._g2610(output);
				}
				// Attributes are written before the line, each on its own line at the line's
				// indent, with one extra unit when _g815(output) holds.
				if (hasAttributes)
				{
					foreach (string attribute in ElvaLin_g161._g163(attributes))
					{
						if (_g800._g815(output))
						{
							output.Append("\r\n" + _g3714._g3723 + ElvaLin_g3026._g3044(line) + attribute);
						}
						else
						{
							output.Append("\r\n" + ElvaLin_g3026._g3044(line) + attribute);
						}
					}
				}
				// _g3858 may write the line itself; otherwise it is appended here.
				if (!_g3853._g3858(ref line, output, state))
				{
					if (_g800._g815(output) && line.Length > 0)
					{
						// No line break goes in front of the very first text in output. Empty
						// lines get no indent prefix but are still appended, as blank lines.
						output.Append((output.Length > 0 ? "\r\n" : "") + _g3714._g3723 + line);
					}
					else
					{
						output.Append((output.Length > 0 ? "\r\n" : "") + line);
					}
				}
				if (trailingComment.Length > 0)
				{
					output.Append(" " + _g138.ElvaLin_g141 + trailingComment);
				}
				// The do-while block is popped only after the closing line has been written.
				// _g1075 is given the depth plus one.
				if (closesDoWhile && state._g3868.Count > 0)
				{
					_g3784.ElvaLin_g3786(state, lines, index, false, out bool closedType, out bool closedInterface, out bool closedMethod, out bool closedEnum, out bool closedNamespace);
					_g4017.ElvaLin_g3911._g1075(state._g3868.Count + 1);
				}
			}
			catch (Exception ex)
			{
				_g2594._g2648(output, isNested, ex);
			}
		}
		// Only the top-level pass writes the remaining trailing lines and comments; a nested pass
		// leaves them to its caller.
		if (!isNested)
		{
			AppendTrailingLines(output, trailingLines);
			if (pendingComments.Count > 0)
			{
				_g477._g559(pendingComments, output, _g800._g815(output), ref commentState);
			}
		}
		if (profiling)
		{
			_g1200._g1217(fileName, Environment.TickCount - startTicks, "MP");
		}
		if (isNested)
		{
			return mainOutput.ToString();
		}
		// ElvaLin_g3871._g1235 builds a summary from the header text, which is added on a new line
		// when the header already has content.
		string summary = state.ElvaLin_g3871._g1235(headerOutput);
		if (summary.Length > 0)
		{
			if (headerOutput.Length == 0)
			{
				headerOutput.Append(summary);
			}
			else
			{
				headerOutput.Append("\r\n" + summary);
			}
		}
		// With header text, the result is header + blank line + body with its leading line breaks
		// removed. With an empty body, the header is returned only when App._g17 is set; otherwise
		// the result is "".
		if (headerOutput.Length > 0)
		{
			if (mainOutput.Length > 0)
			{
				return headerOutput.ToString() + "\r\n\r\n" + mainOutput.ToString().TrimStart('\r', '\n');
			}
			if (App._g17)
			{
				return headerOutput.ToString();
			}
			return "";
		}
		return mainOutput.ToString();
	}
	/// <summary>
	/// Puts the per-method state back to its defaults after a method or type closes: the in-method
	/// flag and all method flags are cleared, return info and the method name are dropped, and
	/// methodLocals is emptied. _g3910 and _g205 get their own method-level resets.
	/// </summary>
	private static void ResetMethodState(ElvaLin_g3866 state, List<string> lines, int index, List<string> methodLocals)
	{
		_g3910.ElvaLin_g3911._g2823();
		state._g3874 = false;
		state.ElvaLin_g3876 = false;
		state.ElvaLin_g3881 = "";
		state._g3875 = false;
		state._g3882 = false;
		state._g3883 = false;
		state._g3878 = false;
		state._g3879 = false;
		state._g3885 = false;
		state._g3887 = null;
		methodLocals.Clear();
		_g205.ElvaLin_g211();
	}
	/// <summary>
	/// A blank line goes in before the collected lines, each of which then goes on its own line.
	/// The set is emptied, so a line only appears in the first flush after it was collected.
	/// </summary>
	private static void AppendTrailingLines(StringBuilder output, HashSet<string> trailingLines)
	{
		if (trailingLines.Count > 0)
		{
			output.Append("\r\n");
			foreach (string trailingLine in trailingLines)
			{
				output.Append("\r\n" + trailingLine);
			}
			trailingLines.Clear();
		}
	}
	/// <summary>
	/// Order of application: the current type, then each base type from _g3188 (with the base flag
	/// set), then _g3944, _g4025 and ElvaLin_g4026. The declaration flag is true for locals and
	/// fields.
	/// </summary>
	private static void ApplyUsageReplacements(ref string line, _g610 kind, bool isLocalDeclaration, Dictionary<string, List<int>> usageLines, bool firstPass)
	{
		_g4017.ElvaLin_g3911._g3943(ref line, _g3910.ElvaLin_g3911._g2807(), false, isLocalDeclaration || kind == _g610.FieldDeclaration, usageLines, firstPass);
		if (_g3910.ElvaLin_g3911._g2807().Length > 0)
		{
			HashSet<string> baseTypes = _g4017.ElvaLin_g3911._g3188;
			if (baseTypes != null)
			{
				foreach (string baseType in baseTypes)
				{
					_g4017.ElvaLin_g3911._g3943(ref line, baseType, true, isLocalDeclaration || kind == _g610.FieldDeclaration, usageLines, firstPass);
				}
			}
		}
		_g4017.ElvaLin_g3911._g3944(ref line, _g3910.ElvaLin_g3911._g2807(), isLocalDeclaration || kind == _g610.FieldDeclaration, usageLines, firstPass);
		_g4017.ElvaLin_g3911._g4025(ref line, _g3910.ElvaLin_g3911._g2807(), _g3910.ElvaLin_g3911.ElvaLin_g3921, isLocalDeclaration || kind == _g610.FieldDeclaration, usageLines, firstPass);
		_g4017.ElvaLin_g3911.ElvaLin_g4026(ref line, _g3910.ElvaLin_g3911._g2807(), isLocalDeclaration || kind == _g610.FieldDeclaration, usageLines, firstPass);
	}
	/// <summary>
	/// Same order as ApplyUsageReplacements but for member lookups. removed is true only when a
	/// step turned the line into "ignore"; _g3962 runs for plain statements only.
	/// </summary>
	private static void ApplyMemberReplacements(ref string line, _g3864.ElvaLin_g3866 state, _g610 kind, bool isLocalDeclaration, out bool removed, bool firstPass)
	{
		_g4017.ElvaLin_g3911._g3960(ref line, _g3910.ElvaLin_g3911._g2807(), false, isLocalDeclaration || kind == _g610.FieldDeclaration, firstPass);
		if (_g3910.ElvaLin_g3911._g2807().Length > 0)
		{
			HashSet<string> baseTypes = _g4017.ElvaLin_g3911._g3188;
			if (baseTypes != null)
			{
				foreach (string baseType in baseTypes)
				{
					_g4017.ElvaLin_g3911._g3960(ref line, baseType, true, isLocalDeclaration || kind == _g610.FieldDeclaration, firstPass);
				}
			}
		}
		_g4017.ElvaLin_g3911.ElvaLin_g3961(ref line, _g3910.ElvaLin_g3911._g2807(), isLocalDeclaration || kind == _g610.FieldDeclaration, firstPass);
		_g4017.ElvaLin_g3911._g4034(ref line, _g3910.ElvaLin_g3911._g2807(), isLocalDeclaration || kind == _g610.FieldDeclaration, firstPass);
		if (kind == _g610.Other)
		{
			_g4017.ElvaLin_g3911._g3962(ref line, _g3910.ElvaLin_g3911._g2807(), isLocalDeclaration, firstPass);
		}
		if (line == "ignore")
		{
			removed = true;
		}
		else
		{
			removed = false;
		}
	}
	/// <summary>
	/// Second pass over main-pass output. Each line is rewritten and appended to a new builder;
	/// lines may be consumed, joined to the previous one or deferred. Top-level #define/#undef
	/// lines are held back and placed at the top only if a later #if/#elif tests them. Blank lines
	/// are appended without any rewriting.
	/// </summary>
	public static string _g3895(string source, HashSet<string> knownTypes, string fileName, bool suppressProgress = false)
	{
		int startTicks = Environment.TickCount;
		StringBuilder output = new StringBuilder();
		// With App._g17 set, _g777 is prepared and the loop may keep running past the last line
		// while _g777._g788 holds.
		if (App._g17)
		{
			_g777._g787();
		}
		// A note from _g1050._g1077 that is written after the next non-commented output line and
		// then cleared.
		string pendingNote = "";
		bool appendNextLine = false;
		// Cursor position kept separately from index, which helpers advance by reference when they
		// consume lines.
		int lastIndex = -1;
		// Conditions from every #if and #elif seen so far, used to decide whether a later define
		// can still be moved.
		List<string> conditions = new List<string>();
		// #define/#undef lines taken out of place, stored trimmed. usedDefines holds the ones a
		// later condition referred to; only those are written, at the start of the result.
		HashSet<string> deferredDefines = new HashSet<string>();
		HashSet<string> usedDefines = new HashSet<string>();
		int conditionalDepth = 0;
		List<string> lines = new List<string>(ElvaLin_g3026.ElvaLin_g3046(source));
		// Namespaces with nothing in them are marked "ignore" before the pass starts, so their
		// lines are skipped below.
		RemoveEmptyNamespaces(lines);
		bool namespaceChecked = false;
		bool namespaceAdded = false;
		int lineCount = 0;
		bool profiling = _g1200.ElvaLin_g1216;
		int index = -1;
		// Also loops after the last line while App._g17 and _g777._g788 hold, so that _g777 can
		// append lines.
		while (index < lines.Count - 1 || (App._g17 && _g777._g788))
		{
			if (App._g83)
			{
				return "";
			}
			else if (index < lines.Count - 1)
			{
				index++;
				lastIndex = index;
			}
			else if (App._g17 && index == lines.Count - 1 && _g777._g788)
			{
				_g777.ElvaLin_g796(lines, ref lastIndex, knownTypes);
				continue;
			}
			string line = lines[index].TrimEnd('\r');
			if (line == "ignore")
			{
				continue;
			}
			if (profiling)
			{
				_g1200._g1218(line, "FinalPass", fileName, false);
			}
			_g2594._g2609();
			bool joinWithPrevious = false;
			string originalComment = "";
			try
			{
				bool isComment = false;
				// Blank lines skip every rewrite and are appended as they are.
				if (line.Trim().Length != 0)
				{
					bool lineFinished = false;
					// Single-character lines such as a lone brace skip the main rewrites but still
					// get the namespace indent, _g1117 and _g3099 below.
					if (line.Trim().Length > 1)
					{
						if (!App._g17)
						{
							// Without App._g17, _g777._g792 may consume the line. If the method
							// implementation was not found, _g365.MethodImplementationNotFound is
							// recorded and the line is only passed through _g3099.
							if (_g777._g792(ref line, lines, ref lastIndex, out bool implementationNotFound))
							{
								continue;
							}
							else if (implementationNotFound)
							{
								_g2594._g2617(_g365.MethodImplementationNotFound);
								_g2594._g2610(output);
								line = ElvaLin_g3026._g3099(line);
								lineFinished = true;
							}
						}
						if (!lineFinished)
						{
							// The previous line asked for this one to be joined to it, so it is
							// appended with no line break.
							if (appendNextLine)
							{
								joinWithPrevious = true;
								appendNextLine = false;
							}
							_g1050._g1077(ref line, out pendingNote, out bool lineHandled, out appendNextLine);
							if (lineHandled)
							{
								lineFinished = true;
							}
							else if (ElvaLin_g3026._g3050(line, 0, _g138.ElvaLin_g141, true, true, true))
							{
								// A comment line can be dropped by _g1050._g1073; otherwise only
								// comment rewrites apply to it.
								if (_g1050._g1073(lines, line, index))
								{
									continue;
								}
								isComment = true;
								_g2827._g2832(ref line, ref originalComment);
							}
							else
							{
								if (!suppressProgress && App._g14)
								{
									// _g78 returning true ends the pass early. The text built so
									// far is still returned.
									if (App._g78(++lineCount, output))
									{
										break;
									}
								}
								App._g15 = line;
								if (line.IndexOf('#') > -1 && ElvaLin_g3026._g3050(line, 0, '#', true))
								{
									bool isDefine = ElvaLin_g3026._g3050(line, 0, "#define ", true, true, true);
									bool isUndef = !isDefine && ElvaLin_g3026._g3050(line, 0, "#undef ", true, true, true);
									if (isDefine || isUndef)
									{
										// Only defines outside any #if are moved. If an earlier
										// #if/#elif already tested the macro, the define stays in
										// place and _g365.TestForThisDefineOccursBeforeTheDefine
										// is recorded. Otherwise the line is removed here and
										// deferred. Defines inside a conditional always stay in
										// place.
										if (conditionalDepth == 0)
										{
											bool testedBefore = false;
											string macroName;
											if (isDefine)
											{
												macroName = _g2414._g2423(line.TrimStart().Substring("#define ".Length), 0);
											}
											else
											{
												macroName = _g2414._g2423(line.TrimStart().Substring("#undef ".Length), 0);
											}
											foreach (string condition in conditions)
											{
												if (ElvaLin_g3026._g3073(condition, macroName, 0, true) > -1)
												{
													testedBefore = true;
													break;
												}
											}
											if (testedBefore)
											{
												_g2594._g2617(_g365.TestForThisDefineOccursBeforeTheDefine);
												_g2594._g2610(output);
											}
											else
											{
												if (!deferredDefines.Contains(line.TrimStart()))
												{
													deferredDefines.Add(line.TrimStart());
												}
												continue;
											}
										}
									}
									else if (ElvaLin_g3026._g3050(line, 0, "#if ", true, true, true) || ElvaLin_g3026._g3050(line, 0, "#elif ", true, true, true))
									{
										int spaceIndex = line.TrimStart().IndexOf(' ');
										string condition = line.TrimStart().Substring(spaceIndex + 1).Trim();
										conditions.Add(condition);
										if (ElvaLin_g3026._g3050(line, 0, "#if ", true, true, true))
										{
											conditionalDepth++;
										}
										foreach (string define in deferredDefines)
										{
											// Deferred lines were stored trimmed, so the prefix
											// test on the stored text is enough to strip "#undef "
											// or "#define " before reading the name.
											string definedName = _g2414._g2423(define.Substring(define.StartsWith("#undef ") ? "#undef ".Length : "#define ".Length), 0);
											if (ElvaLin_g3026._g3073(condition, definedName, 0, true) > -1 && !usedDefines.Contains(define))
											{
												usedDefines.Add(define);
												break;
											}
										}
									}
									else if (ElvaLin_g3026._g3050(line, 0, "#endif", true, true, true) && conditionalDepth > 0)
									{
										conditionalDepth--;
									}
									// Every directive line, moved or not, finishes with _g3099
									// only.
									line = ElvaLin_g3026._g3099(line);
									lineFinished = true;
								}
								else
								{
									_g138._g145(ref line, out originalComment);
									_g1002.ElvaLin_g1031(ref line, knownTypes);
									// With a configured namespace and none seen yet, the first
									// line containing a type keyword (" class ", " struct ", "
									// interface ", " enum " or " delegate ") opens that namespace.
									// Every later unfinished line is indented by one unit and "}"
									// is appended to the result. If a "namespace " line comes
									// first, no wrapping is done.
									if (Options._g1033._g1042.Length > 0 && !namespaceChecked)
									{
										string trimmedLine = line.TrimStart();
										if (_g2994._g2998(trimmedLine, "namespace "))
										{
											namespaceChecked = true;
										}
										else if (_g2994._g3003(trimmedLine, " class ") > -1 || _g2994._g3003(trimmedLine, " struct ") > -1 || _g2994._g3003(trimmedLine, " interface ") > -1 || _g2994._g3003(trimmedLine, " enum ") > -1 || _g2994._g3003(trimmedLine, " delegate ") > -1)
										{
											output.Append("\r\nnamespace " + Options._g1033._g1042);
											output.Append("\r\n{");
											namespaceChecked = true;
											namespaceAdded = true;
										}
									}
									// Lines tagged by the main pass with the orphaned-method
									// marker are offered to _g777._g793, which may consume them.
									if (originalComment.Contains("Dorbevo Orphaned Method Implementation"))
									{
										if (_g777._g793(ref line, ref originalComment, lines, index))
										{
											continue;
										}
									}
									_g2487._g2522(ref line);
									_g2427._g2435(ref line);
									// The suffix rewrites run one after another on the same line,
									// each seeing the result of the one before.
									_g2674._g2709(ref line, "LU", "U");
									_g2674._g2709(ref line, "UL", "U");
									_g2674._g2709(ref line, "ULL", "UL");
									_g2674._g2709(ref line, "L", "");
									_g2674._g2709(ref line, "LL", "L");
									_g3195.ElvaLin_g3226(ref line);
									_g477._g510(ref line);
									MemberReplacements._g2578(ref line);
									// _g3240 may consume the line using the original comment.
									if (_g3195._g3240(line, lines, ref lastIndex, originalComment))
									{
										continue;
									}
									Options._g1102._g1135(ref line);
									_g2594._g2610(output);
								}
							}
						}
					}
					if (!lineFinished)
					{
						// Lines inside the added namespace get one extra indent unit.
						if (namespaceAdded)
						{
							line = _g3714._g3723 + line;
						}
						if (!isComment)
						{
							Options._g1102._g1117(ref line, lines, index, false);
						}
						line = ElvaLin_g3026._g3099(line);
					}
				}
				// Comment lines pass through _g1134, and any orphan marker text in originalComment
				// goes through _g1134 again when it is written after the line.
				if (isComment)
				{
					line = Options._g1102._g1134(line);
				}
				_g3787._g3807(ref line);
				// Code lines that are not directives go through the remaining option rewrites.
				// _g1118 can consume the line and move index.
				if (!isComment && !ElvaLin_g3026._g3050(line, 0, '#', true))
				{
					if (Options._g1102._g1110)
					{
						Options._g1102.ElvaLin_g1111(line, lines, index);
					}
					Options._g1102._g1118(ref line, lines, ref index, out bool lineConsumed);
					if (lineConsumed)
					{
						continue;
					}
					Options._g242._g337(ref line, lines, index);
				}
				// The length check skips short lines before the "DorbevoGlobalScope." search. Any
				// qualified reference becomes "Globals.".
				if (line.IndexOf('.') > -1 && line.Length > "DorbevoGlobalScope".Length)
				{
					line = ElvaLin_g3026._g3069(line, "DorbevoGlobalScope.", "Globals.", true, true);
				}
				// The first line, or a line joined to the previous one, is appended without a line
				// break.
				if (output.Length == 0 || joinWithPrevious)
				{
					output.Append(line);
				}
				else
				{
					output.Append("\r\n" + line);
				}
				// The line's own comment takes precedence. A pending note is only written, and
				// cleared, on a line that has no comment.
				if (originalComment.Length > 0)
				{
					output.Append(" " + Options._g1102._g1134(_g138.ElvaLin_g141 + originalComment));
				}
				else if (pendingNote.Length > 0)
				{
					output.Append(" " + pendingNote);
					pendingNote = "";
				}
			}
			catch
			{
				_g2594._g2649(output);
			}
		}
		string result = "";
		// Used deferred defines come first, one per line, followed by a blank line. For example
		// {"#define A 1"} gives "#define A 1\r\n\r\n" followed by the body.
		if (usedDefines.Count > 0)
		{
			foreach (string define in usedDefines)
			{
				result += define + "\r\n";
			}
			result += "\r\n";
		}
		result += output.ToString();
		// String replacements apply to the whole result, including the moved defines.
		StringReplacements._g3022(ref result);
		if (profiling)
		{
			_g1200._g1217(fileName, Environment.TickCount - startTicks, "FP");
		}
		if (namespaceAdded)
		{
			result += "\r\n}";
		}
		// The prefix from Options._g242.ElvaLin_g251 is added only when a file name was given.
		if (fileName.Length > 0 && Options._g242.ElvaLin_g251.Length > 0)
		{
			return Options._g242.ElvaLin_g251 + result;
		}
		return result;
	}
	/// <summary>
	/// Converts one method-like header. The out values tell the caller what to do: skipLine drops
	/// the line (with index possibly stepped back so the same line is read again), emitLine appends
	/// it without further rewrites, and a non-empty insertedLines means the caller inserts those
	/// lines and restarts. It also enters the method body by pushing a MethodBlock and sets the
	/// method fields of state that the body's lines rely on.
	/// </summary>
	private static void ConvertMethodHeader(ref string line, _g3864.ElvaLin_g3866 state, ref _g610 kind, bool moveGlobals, ref StringBuilder output, StringBuilder mainOutput, List<string> lines, ref int index, ref int statementEnd, bool followsBlock, string attributes, bool isFunctionPointer, Dictionary<string, _g908> methodInfos, ref string trailingComment, out bool skipLine, out bool emitLine, List<string> methodLocals, List<string> insertedLines, out bool needsEndif)
	{
		skipLine = false;
		emitLine = false;
		needsEndif = false;
		// Lines matched by _g662 are rewritten by _g147 and emitted without their trailing
		// comment.
		if (ElvaLin_g611._g662(line))
		{
			emitLine = true;
			line = _g138._g147(line);
			trailingComment = "";
			return;
		}
		_g477._g518(ref line, ref kind, lines, index);
		bool isOrphan = _g777.ElvaLin_g791(kind, line);
		// An orphan for which ElvaLin_g611.ElvaLin_g676 holds is dropped entirely.
		if (isOrphan && ElvaLin_g611.ElvaLin_g676(line, lines, index))
		{
			skipLine = true;
			return;
		}
		// With moveGlobals, a top-level non-interface method that is neither orphan nor function
		// pointer goes through the _g800._g814 redirect. Orphans go to mainOutput.
		if (moveGlobals && _g3910.ElvaLin_g3911._g2799 == 0 && !state._g3877 && !isOrphan && !isFunctionPointer)
		{
			_g800._g814(ref output);
		}
		else if (isOrphan)
		{
			output = mainOutput;
		}
		string className = _g3910.ElvaLin_g3911._g2807();
		// _g477.ElvaLin_g561 sets the method name in state and says whether the header is only a
		// prototype, is handled elsewhere, or has no implementation. It can also produce lines to
		// insert and ask for an #endif.
		_g477.ElvaLin_g561(ref line, ref kind, true, lines, ref index, output, ref statementEnd, followsBlock, className, state._g3873, attributes, _g2414._g2420(state._g3884, -1), out bool isPrototype, out bool handledElsewhere, out state.ElvaLin_g3881, out bool implementationMissing, out bool noAccessModifier, insertedLines, out needsEndif, null);
		bool isAbstract = false;
		bool isConstructor = false;
		bool flagsMethod = false;
		// Prototypes and headers handled elsewhere skip the function-pointer conversion and the
		// second analysis by _g562.
		if (!isPrototype && !handledElsewhere)
		{
			if (isFunctionPointer)
			{
				_g477.ElvaLin_g556(ref line, lines, ref statementEnd, state._g3874, false, false, state._g3880);
			}
			if (ElvaLin_g611._g627(line) && ElvaLin_g611._g682(line, out string pointerName))
			{
				_g3787._g3803(ref line, ref pointerName, state, lines, index, ref statementEnd, output, state._g3880);
			}
			_g477._g562(ref line, kind, true, lines, index, className, out handledElsewhere, out state.ElvaLin_g3881, out isAbstract, out isConstructor, implementationMissing, out state._g3885, out bool unusedFlag, out flagsMethod);
		}
		if (flagsMethod)
		{
			state._g3875 = true;
		}
		// Inserted lines take precedence over every other outcome, since the caller will restart
		// on them.
		if (insertedLines.Count > 0)
		{
			return;
		}
		else if (isPrototype)
		{
			skipLine = true;
			return;
		}
		bool isStatic = ElvaLin_g3026._g3072(line, _g1138._g1182, 0, false, true) > -1;
		// When _g579 or _g999.ElvaLin_g1001 reports a change to the lines, index is decremented.
		// The caller's loop increment then brings it back to this same index, so the header is
		// read again as the list now stands.
		if (!isFunctionPointer && !isAbstract && !noAccessModifier)
		{
			if (_g477._g579(lines, index) || _g999.ElvaLin_g1001(lines, index, isStatic || (_g800._g815(output) && !isOrphan), methodLocals, state.ElvaLin_g3881, state._g3880))
			{
				skipLine = true;
				state._g3874 = false;
				index--;
				return;
			}
		}
		// Abstract methods, function pointers and headers with no access modifier open no body, so
		// no MethodBlock is pushed for them.
		if (!isAbstract && !isFunctionPointer && !noAccessModifier)
		{
			state._g3874 = true;
			state._g3868.Push(new _g3779(_g3778.MethodBlock));
		}
		if (handledElsewhere)
		{
			if (implementationMissing)
			{
				if (App._g17)
				{
					_g2594._g2617(_g365.MethodImplementationNotFound);
					line = _g138._g147(line);
				}
				else
				{
					// The marker includes the type name (ElvaLin_g2816) and the method name joined
					// by "-", so the final pass can look the method up later.
					line = _g138._g147(line) + "Dorbevo Method Implementation Not Found" + _g3910.ElvaLin_g3911.ElvaLin_g2816 + "-" + state.ElvaLin_g3881;
				}
				emitLine = true;
			}
			return;
		}
		// A static function pointer loses the _g1182 keyword and is treated as non-static from
		// here on.
		if (isStatic & isFunctionPointer)
		{
			line = ElvaLin_g3026._g3069(line, _g1138._g1182 + " ", "", false, true);
			isStatic = false;
		}
		state._g3883 = isStatic;
		// Template count is taken before _g3792 rewrites the line.
		int templateCount = ElvaLin_g611._g653(line);
		List<string> initializerLines = new List<string>();
		_g3787._g3792(ref line, lines, ref index, ref statementEnd, output, state.ElvaLin_g3881, out state._g3878, initializerLines, className, _g3910.ElvaLin_g3911.ElvaLin_g3921, isAbstract, isStatic, state.ElvaLin_g3886, out state._g3882, isConstructor, methodInfos, state._g3880, false, kind, state, out _g354 returnInfo, out bool hasInitializers, "");
		// When the header carries _g1172, each base type marked _g363 is looked up. If its info
		// matches the method and says so, the keyword is removed.
		if (ElvaLin_g3026._g3073(line, _g1138._g1172, 0, true) > -1)
		{
			List<ElvaLin_g356> baseTypes = _g3910.ElvaLin_g3911.ElvaLin_g3921;
			if (baseTypes != null)
			{
				foreach (ElvaLin_g356 baseType in baseTypes)
				{
					if (baseType._g363)
					{
						_g3954 baseInfo = _g4017.ElvaLin_g3911._g3122(baseType._g359, baseType._g362);
						if (baseInfo != null && baseInfo._g2952(state.ElvaLin_g3881, App._g15, out bool removeKeyword, out bool unusedMatch))
						{
							if (removeKeyword)
							{
								line = ElvaLin_g3026._g3069(line, _g1138._g1172 + " ", "", false, true);
							}
						}
					}
				}
			}
		}
		// Methods matching "static void Main(" or "static int Main(", and constructors, are never
		// renamed. For the others a name from _g3154 replaces the method name both in the line and
		// in state.
		if (!ElvaLin_g3026._g3050(line, 0, "static void Main(", true, true, true) && !ElvaLin_g3026._g3050(line, 0, "static int Main(", true, true, true) && !isConstructor && _g4017.ElvaLin_g3911._g3154(out string newMethodName, out ElvaLin_g4016 copyType))
		{
			if (copyType != ElvaLin_g4016.Public)
			{
				_g4017.ElvaLin_g3911._g4035(state.ElvaLin_g3881, copyType);
			}
			line = ElvaLin_g3026._g3069(line, state.ElvaLin_g3881, newMethodName, false, true);
			state.ElvaLin_g3881 = newMethodName;
		}
		if (returnInfo != null)
		{
			state._g3887 = new ElvaLin_g3901(returnInfo._g155, returnInfo._g355, returnInfo.ElvaLin_g156, state._g3882);
		}
		else
		{
			state._g3887 = null;
		}
		// Orphans get the marker plus method name in the trailing comment. Inside a named scope
		// (_g2803 above zero) ":" and the scope name are added.
		if (isOrphan)
		{
			trailingComment = trailingComment + "Dorbevo Orphaned Method Implementation" + state.ElvaLin_g3881;
			if (_g3910.ElvaLin_g3911._g2803 > 0)
			{
				string scope = ":";
				scope += _g3910.ElvaLin_g3911._g2813;
				trailingComment = trailingComment + scope;
			}
		}
		if (implementationMissing)
		{
			if (App._g17)
			{
				_g2594._g2617(_g365.MethodImplementationNotFound);
				line = _g138._g147(line);
			}
			else
			{
				line = _g138._g147(line) + "Dorbevo Method Implementation Not Found" + _g3910.ElvaLin_g3911.ElvaLin_g2816 + "-" + state.ElvaLin_g3881;
			}
			emitLine = true;
			return;
		}
		state.ElvaLin_g3886 = "";
		bool isAssignmentOperator = false;
		// A leading _g1194 is removed from abstract methods.
		if (ElvaLin_g3026._g3050(line, 0, _g1138._g1194, true, false, true))
		{
			if (isAbstract)
			{
				line = ElvaLin_g3026._g3069(line, _g1138._g1194 + " ", "", false, true);
			}
		}
		// An abstract header ending in "=0;" is rewritten by _g550. Outside interfaces it also
		// gets _g1139 in front.
		if (isAbstract && _g2994._g3000(_g2994._g2995(line), "=0;"))
		{
			_g477._g550(ref line);
			if (!state._g3877)
			{
				line = ElvaLin_g3026._g3044(line) + _g1138._g1139 + " " + line.Trim();
			}
		}
		if (kind == _g610.DeclspecProperty)
		{
			// The property name is the method name without its first three characters; "GetSize"
			// gives "Size". "__property " is removed only when a trailing comment exists, and that
			// comment is then cleared.
			string propertyName = state.ElvaLin_g3881.Substring(3);
			if (!isAbstract)
			{
				_g3787._g3795(ref line, state.ElvaLin_g3881, propertyName, lines, index, state._g3884, className, output);
			}
			line = ElvaLin_g3026._g3068(line, " " + state.ElvaLin_g3881, " " + propertyName, false, false, true);
			int propertyKeyword = ElvaLin_g3026._g3073(line, "__property ", 0, true);
			if (propertyKeyword > -1 && trailingComment.Length > 0)
			{
				trailingComment = "";
				line = line.Remove(propertyKeyword, "__property ".Length);
			}
		}
		else if (ElvaLin_g611._g634(line))
		{
			isAssignmentOperator = true;
			// App._g15 holds the header text as last recorded by the main pass, so the check sees
			// the original "&operator" form.
			bool returnsReference = _g2994._g2995(App._g15).Contains("&operator");
			_g3787._g3794(ref line, lines, index, isAbstract, returnsReference);
		}
		bool isOperator = false;
		bool isRenamedOperator = false;
		bool isCallOperator = false;
		if (!isAssignmentOperator)
		{
			isOperator = ElvaLin_g3026._g3050(state.ElvaLin_g3881, 0, _g1138._g1170, false, false, true);
			string operatorSymbol = "";
			bool cannotOverload = false;
			if (isOperator)
			{
				operatorSymbol = state.ElvaLin_g3881.Substring(_g1138._g1170.Length).Trim();
				// For "explicit" conversions, "*(" is reduced to "(". For orphans, "explicit "
				// moves into the marker text and in front of _g1170, so the final pass can restore
				// it.
				if (ElvaLin_g3026._g3073(line, "explicit", 0, true) > -1)
				{
					line = line.Replace("*(", "(");
					line = line.Replace("* (", "(");
					if (isOrphan)
					{
						trailingComment = trailingComment.Replace("Dorbevo Orphaned Method Implementation", "Dorbevo Orphaned Method Implementationexplicit ");
						line = ElvaLin_g3026._g3069(line, "explicit ", "", false, true);
						line = ElvaLin_g3026._g3068(line, _g1138._g1170, "explicit " + _g1138._g1170, false, false, true);
					}
				}
				else if (operatorSymbol.Length > 0 && _g2414._g2417(operatorSymbol[0]) && operatorSymbol != "delete" && operatorSymbol != "delete[]" && operatorSymbol != "new" && operatorSymbol != "new[]")
				{
					line = ElvaLin_g3026._g3068(line, _g1138._g1170, "implicit " + _g1138._g1170, false, false, true);
					line = line.Replace("*(", "(");
					line = line.Replace("* (", "(");
					if (isOrphan)
					{
						trailingComment = trailingComment.Replace("Dorbevo Orphaned Method Implementation", "Dorbevo Orphaned Method Implementationimplicit ");
					}
				}
				if (!_g1002._g1029(operatorSymbol, line))
				{
					_g2594._g2617(_g365.OperatorCannotBeOverloaded, operatorSymbol);
					cannotOverload = true;
				}
			}
			// Only instance operators inside a named type whose header ends with ')' are
			// rewritten; _g172._g185 finds the '(' matching that final ')'.
			if (isOperator && !isStatic && !cannotOverload && _g2994._g2997(line, ')') && className.Length > 0)
			{
				int parameterStart = _g172._g185(line, line.Length - 1);
				if (parameterStart > -1)
				{
					if (operatorSymbol == "()")
					{
						isCallOperator = true;
						line = ElvaLin_g3026._g3069(line, _g1138._g1170 + " ()", ElvaLin_g721._g723, false, true);
					}
					else
					{
						string parameters = _g172._g177(line, parameterStart);
						int parameterCount;
						if (parameters.Length > 0)
						{
							// The parameter count is the number of comma-separated parts: "int a,
							// int b" gives 2 and an empty list gives 0.
							parameterCount = ElvaLin_g3026.ElvaLin_g3071(parameters, ',', false).Length;
						}
						else
						{
							parameterCount = 0;
						}
						// When _g692 accepts the symbol and count, "->" becomes "Dereference" and
						// unary "*" becomes "Indirection". Anything else gets the type as first
						// parameter: in type Vec, "(const Vec &o)" becomes "(Vec ImpliedObject,
						// const Vec &o)", and ElvaLin_g3876 makes the body refer to ImpliedObject
						// instead of "this".
						if (ElvaLin_g611._g692(operatorSymbol, parameterCount))
						{
							if (operatorSymbol == "->")
							{
								line = line.Replace("operator ->", "Dereference");
								isRenamedOperator = true;
							}
							else if (operatorSymbol == "*" && parameterCount == 0)
							{
								line = line.Replace("operator *", "Indirection");
								isRenamedOperator = true;
							}
							else
							{
								state.ElvaLin_g3876 = true;
								string newParameters;
								if (parameters.Length > 0)
								{
									newParameters = className + " ImpliedObject, " + parameters;
								}
								else
								{
									newParameters = className + " ImpliedObject";
								}
								// The replaced range is everything between the '(' and the final
								// ')'. For "f(a)", parameterStart is 1, so the range starts at 2
								// with length 4 - 1 - 2 = 1, which covers "a".
								line = ElvaLin_g3026._g3067(line, parameterStart + 1, line.Length - parameterStart - 2, newParameters);
							}
						}
					}
				}
			}
		}
		bool hasVirtual = ElvaLin_g3026._g3073(line, _g1138._g1194, 0, true) > -1;
		bool hasSealed = ElvaLin_g3026._g3073(line, _g1138._g1180, 0, true) > -1;
		// When both _g1194 and _g1180 are present, both are removed here. hasVirtual and hasSealed
		// stay true, so the override logic below puts back "_g1180 _g1172" as a prefix.
		if (hasVirtual && hasSealed)
		{
			line = ElvaLin_g3026._g3069(line, _g1138._g1194 + " ", "", false, true);
			line = ElvaLin_g3026._g3069(line, _g1138._g1180 + " ", "", false, true);
		}
		bool hasOverride = ElvaLin_g3026._g3073(line, _g1138._g1172, 0, true) > -1;
		if (hasVirtual && hasOverride)
		{
			line = ElvaLin_g3026._g3069(line, _g1138._g1194 + " ", "", false, true);
			hasVirtual = false;
		}
		// For a plain method header with no _g1172, ElvaLin_g986 decides against the base types.
		// If it holds and the method does not hide a base member, _g1194 becomes _g1172 (or the
		// sealed prefix is added), a found base method gets _g1172, and otherwise _g1167 is added.
		if (!isAbstract && !isFunctionPointer && kind == _g610.MethodHeader && !hasOverride && _g4017.ElvaLin_g3911.ElvaLin_g986(state.ElvaLin_g3881, _g3910.ElvaLin_g3911.ElvaLin_g2816, _g3910.ElvaLin_g3911._g2798, out bool overridesBase, out bool hidesBase) && !hidesBase)
		{
			if (hasVirtual)
			{
				if (hasSealed)
				{
					line = ElvaLin_g3026._g3044(line) + _g1138._g1180 + " " + _g1138._g1172 + " " + line.TrimStart();
				}
				else
				{
					line = ElvaLin_g3026._g3069(line, _g1138._g1194, _g1138._g1172, false, true);
				}
			}
			else if (overridesBase)
			{
				line = ElvaLin_g3026._g3044(line) + _g1138._g1172 + " " + line.TrimStart();
			}
			else
			{
				line = ElvaLin_g3026._g3044(line) + _g1138._g1167 + " " + line.TrimStart();
			}
		}
		if (!state._g3877)
		{
			if (!isStatic && !isFunctionPointer)
			{
				// In interfaces neither static nor access is added. Elsewhere _g1182 is added when
				// output passes _g815 (non-orphan), or for operators that kept operator form and
				// did not receive ImpliedObject.
				if ((_g800._g815(output) && !isOrphan) || (isOperator && !isAssignmentOperator && !isRenamedOperator && !isCallOperator))
				{
					line = ElvaLin_g3026._g3044(line) + _g1138._g1182 + " " + line.TrimStart();
				}
			}
			if (!noAccessModifier)
			{
				if (isOrphan)
				{
					_g477._g490(ref line, _g1138.ElvaLin_g1176, _g3910.ElvaLin_g3911._g3920, isFunctionPointer);
				}
				else if (_g800._g815(output))
				{
					if (isStatic)
					{
						_g477._g490(ref line, _g1138._g1165, _g3910.ElvaLin_g3911._g3920, isFunctionPointer);
					}
					else
					{
						_g477._g490(ref line, _g1138.ElvaLin_g1176, _g3910.ElvaLin_g3911._g3920, isFunctionPointer);
					}
				}
				else if (isFunctionPointer && state._g3874)
				{
					_g477._g490(ref line, _g1138._g1174, _g3910.ElvaLin_g3911._g3920, isFunctionPointer);
				}
				else
				{
					_g477._g490(ref line, state._g3880, _g3910.ElvaLin_g3911._g3920, isFunctionPointer);
				}
			}
		}
		if (initializerLines.Count > 0 && hasInitializers)
		{
			_g3787._g3805(state.ElvaLin_g3881, line, initializerLines, output, isConstructor, ElvaLin_g3026._g3073(line, _g1138._g1195, 0, true) == -1);
		}
		// Renaming by template count applies only to non-constructors inside a nested scope
		// (_g2799 above zero).
		if (!isConstructor && _g3910.ElvaLin_g3911._g2799 > 0)
		{
			TypeReplacements._g3442(ref line, ref state.ElvaLin_g3881, templateCount);
		}
		if (state._g3869.Length > 0)
		{
			_g477._g580(ref line, state._g3869);
			state._g3869 = "";
		}
		// When _g4024 is set and the next non-skipped line is "{", a guard is inserted after the
		// brace in non-static constructors. The guard calls _g3714.ElvaLin_g3726 once and sets
		// InstanceFieldsInitialized, matching the field that type headers insert. The indent drops
		// one unit inside a nested scope.
		if (isConstructor && !state._g3883)
		{
			if (_g2427._g2468(state.ElvaLin_g3881, out string constructorReplacement))
			{
				line = ElvaLin_g3026._g3069(line, state.ElvaLin_g3881, constructorReplacement, false, true);
			}
			int bodyStart = _g3195._g3248(lines, index + 1);
			if (bodyStart > -1 && ElvaLin_g3026._g3050(lines[bodyStart], 0, '{', true))
			{
				int insertIndex = bodyStart;
				string indent = ElvaLin_g3026._g3044(line);
				if (_g3910.ElvaLin_g3911._g2803 > 0 && indent.Length > _g3714._g3723.Length)
				{
					indent = indent.Substring(_g3714._g3723.Length);
				}
				if (_g4017.ElvaLin_g3911._g4024)
				{
					insertIndex++;
					lines.Insert(insertIndex, indent + _g3714._g3723 + "if ( ! InstanceFieldsInitialized)");
					insertIndex++;
					lines.Insert(insertIndex, indent + _g3714._g3723 + "{");
					insertIndex++;
					lines.Insert(insertIndex, indent + _g3714._g3723 + _g3714._g3723 + _g3714.ElvaLin_g3726 + "();");
					insertIndex++;
					lines.Insert(insertIndex, indent + _g3714._g3723 + _g3714._g3723 + "InstanceFieldsInitialized = true;");
					insertIndex++;
					lines.Insert(insertIndex, indent + _g3714._g3723 + "}");
				}
			}
		}
	}
	/// <summary>
	/// Processes one directive. For #define with _g862 set, the line is reduced to "#define NAME"
	/// and the replacement is reported instead. Other directives go to _g3714._g3725, which may
	/// swap the state the caller is using. The resulting line, with any trailing comment attached,
	/// is queued into pendingComments rather than written, and handled is set in every path.
	/// </summary>
	private static void HandleDirective(ref string line, ref _g3864.ElvaLin_g3866 state, List<string> lines, int index, Stack<_g3864.ElvaLin_g3866> conditionalStates, Stack<_g3910> conditionalTypes, List<string> pendingComments, _g2859 macroTable, ref string trailingComment, out bool handled)
	{
		if (ElvaLin_g3026._g3050(line, 0, "#define ", true, true, true))
		{
			int defineIndex = _g2994._g3003(line, "#define ");
			string definition = line.Substring(defineIndex + "#define ".Length).Trim();
			string macroName = _g2414._g2423(definition, 0);
			if (Options.ElvaLin_g841._g862)
			{
				if (definition != macroName)
				{
					// A macro inside a conditional block that is also in the macro table is
					// recorded with a scope notice.
					if (conditionalStates.Count > 0 && macroTable != null && macroTable._g2872(macroName))
					{
						_g2594._g2617(_g365.DefineMacroDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope);
					}
					if (Options.ElvaLin_g841._g864)
					{
						_g2594._g2617(_g365.MacroReplacedInLine);
					}
				}
				line = ElvaLin_g3026._g3044(line) + "#define " + macroName;
			}
			else if (!Options.ElvaLin_g841._g864)
			{
				handled = true;
				return;
			}
		}
		else
		{
			_g3714._g3725(line.TrimStart(), lines, index, conditionalStates, ref state, conditionalTypes);
		}
		_g2594._g2612(pendingComments);
		if (trailingComment.Length > 0)
		{
			line = line + " " + _g138.ElvaLin_g141 + trailingComment;
			trailingComment = "";
		}
		pendingComments.Add(line);
		handled = true;
	}
	/// <summary>
	/// Converts a class, struct or union header, pushes its block and access default, and registers
	/// the type. Unions are not converted: _g365.UnionsNotSupported is recorded and the whole block
	/// is rewritten by _g1087._g1089. A closing line without ';' followed by a line with ';' has
	/// that next line rewritten by _g147 too, and no block is pushed.
	/// </summary>
	private static void ConvertTypeHeader(ref string line, _g3864.ElvaLin_g3866 state, _g610 kind, List<string> lines, int index, HashSet<string> duplicateTypeNames, HashSet<string> seenTypeKeys)
	{
		if (kind == _g610.UnionHeader)
		{
			_g2594._g2617(_g365.UnionsNotSupported);
			int closeIndex = _g1087._g1093(lines, index);
			if (closeIndex > -1)
			{
				_g1087._g1089(ref line, lines, index);
				if (!_g2994._g2997(lines[closeIndex], ';') && closeIndex + 1 < lines.Count && _g2994._g2997(lines[closeIndex + 1], ';'))
				{
					lines[closeIndex + 1] = _g138._g147(lines[closeIndex + 1]);
				}
			}
			return;
		}
		ElvaLin_g611._g663(line, kind, out bool isRefType, out bool isValueType, out string typeKeyword, out string typeName);
		if (kind != _g610.UnionHeader)
		{
			_g477.ElvaLin_g551(ref line, typeKeyword, typeName, out bool hadUnconvertedModifiers);
			if (hadUnconvertedModifiers)
			{
				_g2594._g2617(_g365.OriginalTypeDeclarationContainedUnconvertedModifiers);
			}
		}
		int templateCount;
		// Number of template parameters, or 0 when no template prefix came before the header. It
		// is part of the duplicate-detection key.
		if (state._g2784 == null)
		{
			templateCount = 0;
		}
		else
		{
			templateCount = state._g2784.Count;
		}
		_g477._g493(ref line, typeName, templateCount, typeKeyword, _g1043.ElvaLin_g1046(line), state._g3880, isValueType);
		List<ElvaLin_g356> baseTypes = new List<ElvaLin_g356>();
		if (kind == _g610.ClassHeader || kind == _g610.StructureHeader)
		{
			_g477._g568(ref line, kind == _g610.StructureHeader, baseTypes, out _g968 unusedInfo);
			ElvaLin_g611.ElvaLin_g686(baseTypes, state._g2784);
		}
		// An unnamed type gets the name "AnonymousClass" as adjusted by _g975, inserted after the
		// type keyword, and _g365.ClassesMustBeNamed is recorded.
		if (typeName.Length == 0)
		{
			typeName = "AnonymousClass";
			_g4017.ElvaLin_g3911._g975(ref typeName);
			_g2594._g2617(_g365.ClassesMustBeNamed);
			line = ElvaLin_g3026._g3068(line, typeKeyword, typeKeyword + " " + typeName, false, false, true);
		}
		// _g1183 is replaced by _g1145 first, so the keyword checks below only need to look for
		// _g1145.
		line = ElvaLin_g3026._g3069(line, _g1138._g1183, _g1138._g1145, false, true);
		string classKeyword = _g1138._g1145;
		_g477._g523(ref line);
		// " ElvaLin_g1156" is removed and _g1180 is inserted just before the _g1145 keyword.
		if (ElvaLin_g3026._g3072(line, " " + _g1138.ElvaLin_g1156, 0, false, true) > -1)
		{
			line = ElvaLin_g3026._g3068(line, " " + _g1138.ElvaLin_g1156, "", false, false, true);
			int keywordIndex = ElvaLin_g3026._g3073(line, classKeyword, 0, true);
			line = line.Insert(keywordIndex, _g1138._g1180 + " ");
		}
		line = ElvaLin_g3026._g3068(line, _g1138._g1139 + " " + _g1138._g1180, _g1138._g1182, false, false, true);
		// The default access is _g1174 for class headers and ElvaLin_g1176 otherwise. It is pushed
		// on the access stack and popped when HandleBraces closes the type.
		if (kind == _g610.ClassHeader)
		{
			state._g3880 = _g1138._g1174;
		}
		else
		{
			state._g3880 = _g1138.ElvaLin_g1176;
		}
		state._g3867.Push(state._g3880);
		bool isInterface = false;
		// A header carrying _g1139 becomes an interface when the type info has _g2945 and the type
		// is a ref or value type. _g1139 is removed, _g1145 becomes _g1164 and _g3877 stays set
		// until the interface closes.
		if (ElvaLin_g3026._g3073(line, _g1138._g1139, 0, true) > -1)
		{
			_g3954 typeInfo = _g4017.ElvaLin_g3911.ElvaLin_g3121(typeName, templateCount);
			if (typeInfo != null && typeInfo._g2945 && (isRefType || isValueType))
			{
				line = ElvaLin_g3026._g3069(line, _g1138._g1139 + " ", "", false, true);
				line = ElvaLin_g3026._g3069(line, _g1138._g1145, _g1138._g1164, false, true);
				isInterface = true;
				state._g3877 = true;
			}
		}
		if (isInterface)
		{
			state._g3868.Push(new _g3779(_g3778.InterfaceBlock, typeName));
		}
		else
		{
			state._g3868.Push(new _g3779(_g3778.ClassBlock, typeName));
		}
		// Base types are counted until one satisfies _g675. A second counted one records
		// _g365.MultipleInheritance. With bases A and B and neither matching, the count reaches 2;
		// if A matches, counting stops at 0.
		if (baseTypes.Count > 0)
		{
			int classBaseCount = 0;
			foreach (ElvaLin_g356 baseType in baseTypes)
			{
				if (ElvaLin_g611._g675(baseType._g359, baseType._g362))
				{
					break;
				}
				classBaseCount++;
				if (classBaseCount > 1)
				{
					_g2594._g2617(_g365.MultipleInheritance);
					break;
				}
			}
		}
		string templateSuffix;
		// A pending template suffix is appended to the header and cleared, so it is used exactly
		// once.
		if (state.ElvaLin_g3886.Length == 0)
		{
			templateSuffix = "";
		}
		else
		{
			templateSuffix = state.ElvaLin_g3886;
			line = line + " " + state.ElvaLin_g3886;
			ElvaLin_g3026._g3075(ref line);
			state.ElvaLin_g3886 = "";
		}
		// The type is registered before its template list is cleared. Registration takes the list
		// directly, and TypeReplacements takes it through ElvaLin_g2346._g2347.
		_g3910.ElvaLin_g3911._g3918(typeName, state._g2784, _g222.ClassType, baseTypes, templateSuffix, isRefType, isValueType);
		TypeReplacements._g3439(typeName, ElvaLin_g2346._g2347(state._g2784));
		state._g2784 = null;
		if (!isInterface && baseTypes != null)
		{
			List<string> baseTypeNames = new List<string>();
			foreach (ElvaLin_g356 baseType in baseTypes)
			{
				baseTypeNames.Add(baseType._g359 + baseType._g360);
			}
			TypeReplacements._g3440(baseTypeNames);
		}
		// The key is namespace + "." + full name + "-" + template count. In namespace "Geo",
		// "Point" with no template parameters gives "Geo.Point-0"; when that key appears a second
		// time, "Point" is added to duplicateTypeNames.
		if (duplicateTypeNames != null)
		{
			string namespaceName = _g3910.ElvaLin_g3911._g2813;
			string fullTypeName = _g3910.ElvaLin_g3911._g2808;
			string typeKey = ((namespaceName.Length > 0) ? namespaceName + "." : "") + fullTypeName;
			if (seenTypeKeys.Contains(typeKey + "-" + templateCount))
			{
				if (!duplicateTypeNames.Contains(typeName))
				{
					duplicateTypeNames.Add(typeName);
				}
			}
			else
			{
				seenTypeKeys.Add(typeKey + "-" + templateCount);
			}
		}
		_g3910.ElvaLin_g3911.ElvaLin_g2826(baseTypes);
		// The base list is written as " : A, B" from each base's _g358 and _g360.
		for (int baseIndex = 0; baseIndex < baseTypes.Count; baseIndex++)
		{
			if (baseIndex == 0)
			{
				line = line + " : ";
			}
			else
			{
				line = line + ", ";
			}
			line = line + baseTypes[baseIndex]._g358 + baseTypes[baseIndex]._g360;
		}
		_g3954 currentTypeInfo = _g4017.ElvaLin_g3911._g3120;
		if (currentTypeInfo != null)
		{
			// A type with no bases whose info has _g2933 derives from System.Exception. One with
			// _g2934 and not _g2950 also gets System.IDisposable, unless the line already mentions
			// it. With no bases and _g2933 both apply, giving " : System.Exception,
			// System.IDisposable".
			if (baseTypes.Count == 0 && currentTypeInfo._g2933)
			{
				line = line + " : System.Exception";
			}
			if (currentTypeInfo._g2934 && !currentTypeInfo._g2950 && _g2994._g3003(line, "IDisposable") == -1)
			{
				if (baseTypes.Count == 0 && !currentTypeInfo._g2933)
				{
					line = line + " : System.IDisposable";
				}
				else
				{
					line = line + ", System.IDisposable";
				}
			}
		}
		if (_g2427._g2468(typeName, out string typeReplacement))
		{
			line = ElvaLin_g3026._g3069(line, typeName, typeReplacement, false, true);
		}
		// When TorbeLio._g3412 holds for the name, _g1145 goes back to _g1183.
		if ((isRefType || isValueType) && TorbeLio._g3412(typeName))
		{
			line = ElvaLin_g3026._g3069(line, _g1138._g1145, _g1138._g1183, false, true);
		}
		if (state._g3869.Length > 0)
		{
			_g477._g580(ref line, state._g3869);
			state._g3869 = "";
		}
	}
	/// <summary>
	/// Handles brace and block-keyword lines. isBrace reports that the line was one of these;
	/// handled means this method already wrote the line. Opening braces push or advance blocks on
	/// _g3868. Closing braces pop through _g3784.ElvaLin_g3786 and undo whatever state the closed
	/// block had set.
	/// </summary>
	private static void HandleBraces(ref string line, _g3864.ElvaLin_g3866 state, out bool isBrace, out bool handled, bool isNested, ref StringBuilder output, StringBuilder mainOutput, List<string> lines, int index, ref string trailingComment, bool openedBrace, HashSet<string> trailingLines, List<string> methodLocals, List<string> pendingComments, ref int commentState)
	{
		handled = false;
		bool isGet = false;
		bool isSet = false;
		bool isTry = false;
		bool isElse = false;
		bool isDo = false;
		bool isOpening = false;
		bool isClosing = false;
		string trimmed = line.TrimEnd(';', ' ').Trim();
		// Property accessor keywords count only outside enums. Comparison is with trailing ';' and
		// spaces removed.
		if (!state._g3872 && trimmed == _g1138._g1160)
		{
			isGet = true;
			isBrace = true;
		}
		else if (!state._g3872 && trimmed == _g1138.ElvaLin_g1181)
		{
			isSet = true;
			isBrace = true;
		}
		else
		{
			ElvaLin_g611._g620(line, state._g3872, out isBrace, out isTry, out isElse, out isDo, out bool unusedFlag, out isOpening, out isClosing);
		}
		if (isBrace)
		{
			if (isOpening)
			{
				_g3779 currentBlock;
				if (state._g3868.Count > 0)
				{
					currentBlock = state._g3868.Peek();
				}
				else
				{
					currentBlock = new _g3779(_g3778.UnknownBlock);
				}
				// When the top block is no longer waiting for its brace and is an extern or
				// __except block, this brace only advances that block's stage; the line is still
				// written by the caller.
				if (state._g3868.Count > 0 && currentBlock._g3782 != _g1049.WaitingForClosingBrace)
				{
					if (currentBlock.ElvaLin_g3781 == _g3778.ExternBlock || currentBlock.ElvaLin_g3781 == _g3778.ExceptBlock)
					{
						currentBlock._g3783();
						return;
					}
				}
				// Any other "{" pushes an UnknownBlock waiting for its closing brace, unless
				// _g477.ElvaLin_g531 rewrites the line. In that case isBrace is cleared and the
				// caller goes on to classify it.
				if (state._g3868.Count == 0 || currentBlock._g3782 != _g1049.ReadyForLockedObjectError)
				{
					if (_g477.ElvaLin_g531(ref line, lines, index))
					{
						isBrace = false;
						return;
					}
					state._g3868.Push(new _g3779(_g3778.UnknownBlock, _g1049.WaitingForClosingBrace));
					return;
				}
				// A block in the ReadyForLockedObjectError stage is advanced by this brace instead
				// of gaining a new entry.
				if (currentBlock._g3782 == _g1049.ReadyForLockedObjectError)
				{
					currentBlock._g3783();
					return;
				}
			}
			else if (isClosing)
			{
				if (state._g3868.Count > 0)
				{
					// A brace produced by _g1050._g1074 clears _g3873. Otherwise closing an enum,
					// interface or class stores the block's name there, so a following "}
					// name;"-style field can use it.
					if (openedBrace)
					{
						state._g3873 = "";
					}
					else
					{
						switch (state._g3868.Peek().ElvaLin_g3781)
						{
							case _g3778.EnumBlock:
							case _g3778.InterfaceBlock:
							case _g3778.ClassBlock:
								state._g3873 = state._g3868.Peek()._g3780;
								break;
							case _g3778.SwitchBlock:
								// When _g1060 reports a fall-through at the end of a switch, a
								// statement built from _g1142 and ";" is added at the indent of
								// the line ElvaLin_g3251 finds.
								if (_g1050._g1060(line, lines, index))
								{
									int caseIndex = _g3195.ElvaLin_g3251(lines, index - 1);
									if (caseIndex > -1)
									{
										string caseIndent = ElvaLin_g3026._g3044(lines[caseIndex]);
										output.Append("\r\n" + caseIndent + _g1138._g1142 + ";");
									}
								}
								break;
							default:
								state._g3873 = "";
								break;
						}
					}
					// Pops the finished block and reports what kind closed; the checks below undo
					// the state that block had set.
					_g3784.ElvaLin_g3786(state, lines, index, true, out bool closedType, out bool closedInterface, out bool closedMethod, out bool closedEnum, out bool closedNamespace);
					if (closedEnum)
					{
						state._g3872 = false;
						state._g382 = "";
					}
					else if (closedNamespace)
					{
						output = mainOutput;
						_g3910.ElvaLin_g3911._g2805();
						state._g3884 = _g3910.ElvaLin_g3911._g2812();
					}
					else if (closedMethod)
					{
						// A method with _g3885 set gets "base.Dispose();" appended one unit deeper
						// than the brace, in mainOutput.
						if (state._g3885)
						{
							mainOutput.Append("\r\n" + ElvaLin_g3026._g3044(line) + _g3714._g3723 + "base.Dispose();");
						}
						ResetMethodState(state, lines, index, methodLocals);
					}
					// Closing a type or interface pops its default access and restores the
					// enclosing type's value, or "" at top level.
					if ((closedType || closedInterface) && state._g3867.Count > 0)
					{
						state._g3867.Pop();
						if (state._g3867.Count > 0)
						{
							state._g3880 = state._g3867.Peek();
						}
						else
						{
							state._g3880 = "";
						}
					}
					if (closedInterface)
					{
						state._g3877 = false;
						_g3910.ElvaLin_g3911._g2802();
					}
					else if (closedType)
					{
						_g205._g207();
						AppendTrailingLines(output, trailingLines);
						_g3910.ElvaLin_g3911._g2802();
						ResetMethodState(state, lines, index, methodLocals);
					}
					if (!isNested)
					{
						_g2594._g2610(output);
					}
					if (pendingComments.Count > 0)
					{
						_g477._g559(pendingComments, output, _g800._g815(output), ref commentState);
					}
					// _g3784._g3785 writes the brace with any trailing comment, which is why
					// handled is set afterwards.
					_g3784._g3785(line, output, ref trailingComment, state._g3874);
					handled = true;
					// Function pointers deferred from the method body are written after its
					// closing brace, each preceded by a blank line. This only happens once the
					// method has closed and the in-method flag is off.
					if (closedMethod && !state._g3874 && state._g3870.Count > 0)
					{
						foreach (string pointerDeclaration in state._g3870)
						{
							if (_g800._g815(output))
							{
								output.Append("\r\n\r\n" + _g3714._g3723 + ElvaLin_g3026._g3044(line) + pointerDeclaration);
							}
							else
							{
								output.Append("\r\n\r\n" + ElvaLin_g3026._g3044(line) + pointerDeclaration);
							}
						}
						state._g3870.Clear();
					}
				}
				// Runs for every closing brace, including one with an empty block stack, passing
				// the remaining depth plus one.
				_g4017.ElvaLin_g3911._g1075(state._g3868.Count + 1);
				return;
			}
			else if (isElse)
			{
				state._g3874 = true;
				state._g3868.Push(new _g3779(_g3778.ElseBlock));
			}
			else if (isTry)
			{
				state._g3874 = true;
				state._g3868.Push(new _g3779(_g3778.TryBlock));
			}
			else if (isGet)
			{
				state._g3874 = true;
				state._g3868.Push(new _g3779(_g3778.GetBlock));
			}
			else if (isSet)
			{
				state._g3874 = true;
				state._g3868.Push(new _g3779(_g3778.SetBlock));
			}
			else if (isDo)
			{
				state._g3874 = true;
				_g1050._g1083(lines, index);
				state._g3868.Push(new _g3779(_g3778.DoWhileBlock));
			}
		}
	}
	/// <summary>
	/// Marks a namespace, together with its braces, as "ignore" when nothing inside counts as
	/// content. Blank lines, lines starting with a brace, nested namespace headers and lines
	/// carrying the configured markers or the "ORIGINAL LINE" comment are not counted. "namespace
	/// A", "{", "}" become three "ignore" lines.
	/// </summary>
	private static void RemoveEmptyNamespaces(List<string> lines)
	{
		for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
		{
			if (ElvaLin_g3026._g3050(lines[lineIndex], 0, "namespace ", true, true, true))
			{
				int closeIndex = _g1087._g1093(lines, lineIndex);
				// An unmatched namespace stops the whole scan, leaving later namespaces unchecked.
				if (closeIndex == -1)
				{
					return;
				}
				bool hasContent = false;
				for (int innerIndex = lineIndex + 1; innerIndex < closeIndex; innerIndex++)
				{
					if (lines[innerIndex].Trim().Length > 0 && !ElvaLin_g3026._g3050(lines[innerIndex], 0, '{', true) && !ElvaLin_g3026._g3050(lines[innerIndex], 0, '}', true) && !ElvaLin_g3026._g3050(lines[innerIndex], 0, "namespace ", true, true, true) && !lines[innerIndex].Contains(Options._g242._g257) && !lines[innerIndex].Contains(Options._g242._g259) && !lines[innerIndex].Contains(Options._g242.ElvaLin_g261) && !lines[innerIndex].Contains(_g138.ElvaLin_g141 + "ORIGINAL LINE"))
					{
						hasContent = true;
						break;
					}
				}
				if (!hasContent)
				{
					for (int removeIndex = lineIndex; removeIndex <= closeIndex; removeIndex++)
					{
						lines[removeIndex] = "ignore";
					}
				}
				if (closeIndex > -1)
				{
					// Scanning resumes after the closing brace, so namespaces nested in one with
					// content are not checked on their own.
					lineIndex = closeIndex;
				}
			}
		}
	}
}
