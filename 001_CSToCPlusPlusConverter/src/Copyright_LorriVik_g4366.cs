/*
 * Turns C# source text into C++ text in two passes over lines. _g4397 is the main pass. It splits
 * the input into a mutable list of lines and walks that list with an index that allows lines to be
 * inserted ahead of it or overwritten with "ignore". It sorts each line by kind, rewrites it
 * through a long fixed chain of helpers in the local function ConvertCodeLine, and appends the
 * result to whichever StringBuilder the shared _g4368 object currently holds, so that member
 * bodies can be diverted to a separate definition builder when output is split into two files. The
 * same _g4368 object carries the stack of open blocks, so HandleBlockLine, ConvertMethodHeader and
 * the per-line rewriters all read and change one state, and a fragment is converted in nested mode
 * by pushing a caller's state on the static nestedStates stack around the call. _g4398 is a later
 * pass over converted text that does token-level cleanup and adds file-level prefixes.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

internal static class Copyright_LorriVik_g4366
{
	/// <summary>
	/// Marker put in front of generated backing-field names by ExpandAutoProperty; _g4398 deletes
	/// every occurrence of it from its output, so the marker only exists between the two passes.
	/// </summary>
	public const string _g4367 = "tempDorbevoPrivatePrefix";

	/// <summary>
	/// Static stack of states for nested conversions: the string-returning wrapper pushes the
	/// caller's state (possibly null) and pops it in a finally block, and _g4397 in nested mode
	/// reuses the top entry when it is not null. Being static, it is shared by every conversion in
	/// the process.
	/// </summary>
	private static readonly Stack<_g4368> nestedStates = new Stack<_g4368>();

	/// <summary>
	/// Result of ConvertCodeLine: Emit lets the emit step append the line, Skip moves to the next
	/// line without appending anything, Abort returns from _g4397 at once.
	/// </summary>
	private enum LineAction
	{
		Emit,
		Skip,
		Abort
	}

	/// <summary>
	/// Converts a code fragment in nested mode and returns only its main text; the definition text
	/// is dropped. A non-null state makes _g4397 reuse that object's block stack, flags and
	/// dictionaries while writing into a fresh builder; null, the default, gives the fragment a
	/// fresh state whose in-body flag comes from inMethodBody. ConvertMethodHeader calls it with
	/// its own state to convert constructor initializers.
	/// </summary>
	public static string Copyright_LorriVik_g4396(string code, bool inMethodBody = true, _g4368 state = null, bool resetPerLine = false)
	{
		try
		{
			// The push has to come before the call because _g4397 peeks this stack when isNested
			// is true; the finally block pops it even when conversion throws, so an enclosing
			// conversion still finds its own entry on top.
			nestedStates.Push(state);
			// Nested mode with no split files and empty file names skips the file-level setup and
			// the include and preamble building, so convertedText is the bare converted fragment.
			_g4397(code, true, resetPerLine, inMethodBody, false, out string convertedText, out string definitionOutput, "", "");
			return convertedText;
		}
		finally
		{
			nestedStates.Pop();
		}
	}

	/// <summary>
	/// Main pass. mainText receives the converted text, prefixed with includes and preamble at top
	/// level, and definitionText the text diverted to the definition builder while splitting; both
	/// stay empty when App._g69 stops the run. isNested selects fragment mode (reuse of the state
	/// on nestedStates, no file-level resets, no includes), resetPerLine forces the per-line resets
	/// that top-level mode does anyway, and inMethodBody seeds the in-body flag of a fresh state.
	/// </summary>
	public static void _g4397(string code, bool isNested, bool resetPerLine, bool inMethodBody, bool splitFiles, out string mainText, out string definitionText, string fileName, string otherFileName)
	{
		mainText = "";
		definitionText = "";
		// Start time for the profiling record written after the loop when _g1654._g1670 is set.
		int startTicks = Environment.TickCount;
		// Working copy of splitFiles: class, struct and method headers may turn it off for one
		// type or member, and closing braces set it back to splitFiles.
		bool splitting = splitFiles;
		// Passed by reference to a state._g4374 helper for each statement line and then to _g1389
		// when the include text is built.
		bool includeFlag = false;
		StringBuilder mainBuilder = new StringBuilder();
		StringBuilder definitionBuilder = new StringBuilder();
		_g4368 state;
		StringBuilder outerBuilder;
		// Fragment mode with a caller's state: the same object is reused, but its builder is
		// swapped for a fresh mainBuilder so the fragment's output can be returned on its own;
		// outerBuilder keeps the caller's builder, which is put back after the loop.
		if (isNested && (nestedStates.Count > 0) && nestedStates.Peek() != null)
		{
			state = nestedStates.Peek();
			outerBuilder = state._g4373;
		}
		else
		{
			// A fresh state; its in-body flag comes from inMethodBody, so a fragment from the
			// nested wrapper is treated as statement code by default.
			state = new _g4368();
			state._g4377 = inMethodBody;
			outerBuilder = null;
		}
		// Every append below goes through state._g4373 rather than mainBuilder, so reassigning
		// that field (to definitionBuilder in WriteSourceDefinition, back to mainBuilder when a
		// block returns to main) redirects all following output.
		state._g4373 = mainBuilder;
		// Only handed to _g4034._g4045 for lines starting with '#'; that call may also replace
		// state by reference.
		Stack<_g4368> directiveStates = new Stack<_g4368>();
		Stack<_g4407> directiveContexts = new Stack<_g4407>();
		// Carried across lines: methodIndent is set when a split member header or accessor is seen
		// and used to re-indent lines written to the definition builder, and pendingText is passed
		// between WriteSourceDefinition and the return-to-main steps together with directives.
		string pendingText = "";
		string methodIndent = "";
		// Qualified names of the types, delegates and enums declared in this text, such as
		// "Outer.Handler" for a delegate inside Outer; handed to _g1388 with each registered line.
		List<string> typeNames = new List<string>();
		// Mutable list: later steps insert generated lines after the current index and overwrite
		// lines ahead with "ignore", and the loop re-reads lines.Count on each pass, so inserted
		// lines are converted exactly like input lines.
		List<string> lines = new List<string>(Copyright_LorriVik_g3376.Copyright_LorriVik_g3396(code));
		// Collects the '#' lines seen so far; the helpers that write around text diverted to the
		// definition builder receive it.
		_g3334 directives = new _g3334();
		List<string> attributeLines = new List<string>();
		// File-level setup runs only at top level, so a nested fragment leaves whatever these
		// calls set up for the enclosing conversion as it is.
		if (!isNested)
		{
			_g4407._g4133._g963();
			_g4407._g4133._g965(fileName);
			_g1068._g1069();
			_g1068.Copyright_LorriVik_g121();
			_g1068.Copyright_LorriVik_g1071(state._g4373, 0);
			_g504._g509(lines);
		}
		// Profiling is read once; when set, every line is reported as "MainPass" and the elapsed
		// ticks are recorded under "MP" at the end.
		bool profiling = _g1654._g1670;
		// Starts at -1 because the index is advanced at the top of each iteration: with 3 lines
		// the loop runs for 0, 1 and 2, and a line inserted while at index 1 raises the bound so
		// index 3 is visited too.
		int lineIndex = -1;
		while (lineIndex < (lines.Count - 1))
		{
			// Checked once per line; returning here leaves mainText and definitionText as the
			// empty strings set above.
			if (App._g69)
				return;
			// '|' evaluates both sides; the reset runs for every top-level line and, in fragment
			// mode, only when resetPerLine is set.
			if (!isNested | resetPerLine)
				Copyright_LorriVik_g3131.Copyright_LorriVik_g3146();
			// Per-line results of ConvertCodeLine, reset on each iteration; the emit step reads
			// them to decide trailing text, braces, attributes and definition splitting.
			string trailingComment = "";
			bool hasAttribute = false;
			string attributeText = "";
			bool isMethodHeader = false;
			bool isAutoProperty = false;
			bool isField = false;
			bool hasTrailingSpecifier = false;
			bool returnsToMain = false;
			bool splitDefinition = false;
			string initializerList = "";
			bool isDeclaration = false;
			bool openBraceNeeded = false;
			string templateText = "";
			bool isLocalFunction = false;
			bool closesDoWhile = false;
			bool isGetter = false;
			bool isSetter = false;
			bool isInline = false;
			_g1493 lineType = _g1493.Other;
			++lineIndex;
			// insertIndex starts at the current line and helpers that insert lines advance it by
			// reference, so several insertions land in order directly after the current line.
			int insertIndex = lineIndex;
			// The trailing '\r' is removed so comparisons such as the "ignore" test see the bare
			// text.
			string line = lines[lineIndex].TrimEnd('\r');

			// Per-line conversion. As a local function it captures the loop's locals, so the flags
			// it sets (isMethodHeader, templateText, openBraceNeeded and the rest) and its rewrite
			// of line are what the emit step sees. It is called only for non-blank lines that are
			// not comment lines, directives, fixed( statements or extern alias lines. The returned
			// LineAction decides whether the line is appended, dropped, or the whole pass ends.
			LineAction ConvertCodeLine()
			{
				_g1068._g1070();
				// The trailing comment is split off first so no rewrite touches it; the emit step
				// appends it again after the converted code and after any ';' added for a split
				// declaration.
				_g273._g280(ref line, out trailingComment);
				// The state's three dictionaries are applied before any other rewrite; the first
				// two are applied again, through a different method and in reverse order, after
				// the rewrite chain.
				_g4532._g4133._g1565(ref line, state._g4370);
				_g4532._g4133._g1565(ref line, state.Copyright_LorriVik_g4371);
				_g4532._g4133._g1565(ref line, state._g4372);
				// Member and type replacements are skipped for a line starting with "using " that
				// has no '(', a using directive, but they run for a using statement such as "using
				// (var s = Open())".
				if (!Copyright_LorriVik_g3376._g3400(line, 0, "using ", true, true, true) || (line.IndexOf('(') != -1))
				{
					MemberReplacements.Copyright_LorriVik_g3126(ref line, lines, lineIndex);
					MemberReplacements._g3125(ref line);
					TypeReplacements._g1060(ref line, false);
				}
				_g1702.Copyright_LorriVik_g1741(ref line);
				_g1462._g1484(ref line, lines, lineIndex, ref trailingComment);
				// Outside a method or statement body the line goes through _g1570._g1594; its bool
				// result is discarded.
				if (!state._g4377)
					_g1570._g1594(ref line, out bool _);
				// Attribute lines: the raw line is kept in an App field for later notes and
				// re-emission, and _g1674._g1692 can take the attribute entirely, in which case
				// the line is dropped.
				if (Copyright_LorriVik_g3376._g3400(line, 0, '[', true))
				{
					App.Copyright_LorriVik_g1 = line;
					if (_g1674._g1692(line, fileName, attributeLines))
						return LineAction.Skip;
					_g4235.Copyright_LorriVik_g4236(ref line, out attributeText);
					// The attribute stood alone on its line. Assembly and module attributes get
					// the no-equivalent note; other attributes get it only when the next code line
					// is a preprocessor directive other than #region. attributeText is cleared so
					// the emit step does not report it again, and the now empty line is emitted.
					if (line.Trim().Length == 0)
					{
						string attributeLine = _g1010.Copyright_LorriVik_g1011(attributeText);
						if (Copyright_LorriVik_g3376._g3400(attributeLine, 0, "[assembly:", false, false, false)
							|| Copyright_LorriVik_g3376._g3400(attributeLine, 0, "[module:", false, false, false))
						{
							Copyright_LorriVik_g3131._g3154(_g418.NoEquivalentToAttributes);
						}
						else
						{
							int nextCodeIndex = _g3543.Copyright_LorriVik_g3596(lines, lineIndex + 1);
							if ((nextCodeIndex > -1)
								&& Copyright_LorriVik_g3376._g3400(lines[nextCodeIndex], 0, "#", true, true, true)
								&& !Copyright_LorriVik_g3376._g3400(lines[nextCodeIndex], 0, "#region", true, false, true))
							{
								Copyright_LorriVik_g3131._g3154(_g418.NoEquivalentToAttributes);
							}
						}
						attributeText = "";
						return LineAction.Emit;
					}
					// An attribute in front of code on the same line stays pending in
					// attributeText; the emit step reports it with a note, or re-emits it as text
					// when the line turns out to be a local function.
					hasAttribute = true;
					// An AggressiveInlining attribute becomes isInline instead of a note;
					// ConvertMethodHeader then puts "inline " after the header's indentation.
					if (attributeText.Contains("MethodImplOptions::AggressiveInlining"))
					{
						isInline = true;
						attributeText = "";
						hasAttribute = false;
					}
				}
				else if (!isNested)
				{
					App.Copyright_LorriVik_g1 = line;
				}
				_g1462._g1483(ref line);
				// HandleBlockLine deals with accessor keywords, add and remove, braces and
				// keyword-only block lines such as try, else or do, and updates the block stack.
				// handled means the rest of the chain is bypassed and the line is emitted as it
				// now stands; skipLine means it is dropped.
				HandleBlockLine(ref line, state, out bool handled, out bool skipLine, isNested, mainBuilder, definitionBuilder, lines, lineIndex, ref insertIndex, ref trailingComment, ref splitting, splitFiles, ref isGetter, ref isSetter, ref splitDefinition, ref methodIndent, ref returnsToMain, ref pendingText, directives);
				if (skipLine)
					return LineAction.Skip;
				if (!handled)
				{
					// A lone ';' is kept inside a body, where it is an empty statement, and
					// blanked elsewhere.
					if (_g1010._g1013(line, ';') && (line.Trim() == ";"))
					{
						if (!state._g4377)
							line = "";
					}
					else
					{
						_g1462._g1469(ref line);
						_g1195._g1207(ref line, lines, lineIndex);
						Copyright_LorriVik_g4336._g4340(ref line, lines, lineIndex, ref insertIndex, state);
						// While an enum body is open (flag set by the enum header case and cleared
						// when its closing brace is handled), lines go to _g4235._g4254, which may
						// consume them.
						if (state._g4383)
						{
							_g4235._g4254(line, state, ref trailingComment, ref hasAttribute, ref attributeText, out bool enumHandled);
							if (enumHandled)
								return LineAction.Skip;
						}
						else if (state._g4385 && !state._g4377)
						{
							line = line.TrimEnd();
							// The member kind is decided from the trimmed text and from whether a
							// body follows the line.
							_g1493 memberType = _g1495._g1503(line, _g549._g554(line, lines, lineIndex), "");
							if (memberType == _g1493.FieldDeclaration)
							{
								_g1462._g1474(ref line);
								_g4235._g4238(ref line, false, splitting, out string _);
								isField = true;
							}
							else if (memberType == _g1493.MethodHeader)
							{
								// When _g1495._g1524 finds nothing for the header, the _g564._g602
								// token is put after the indentation so ConvertMethodHeader sees
								// it; the same token followed by a space is taken out again after
								// conversion.
								if (_g1495._g1524(line).Length == 0)
									line = Copyright_LorriVik_g3376._g3394(line) + _g564._g602 + " " + line.TrimStart();
								ConvertMethodHeader(ref line, state, lines, lineIndex, isInline, out templateText, out hasTrailingSpecifier, ref splitting, splitFiles, ref splitDefinition, ref methodIndent, ref initializerList, out bool interfaceEmitNow, out bool _);
								// The header's body was handed off inside ConvertMethodHeader, so
								// the line is emitted as it stands.
								if (interfaceEmitNow)
									return LineAction.Emit;
								line = Copyright_LorriVik_g3376._g3419(line, _g564._g602 + " ", "", false, true);
								if (!isNested)
									Copyright_LorriVik_g1376._g1388(line, fileName, splitting, state._g4373 == definitionBuilder, typeNames, true);
								isMethodHeader = true;
							}
							else
							{
								// Member kinds with no conversion: each gets a note where one
								// exists, and the line is passed through _g273._g282 and emitted
								// without further rewriting.
								if (_g1495._g1554(line))
								{
									line = _g273._g282(line);
									return LineAction.Emit;
								}
								if (_g1495.Copyright_LorriVik_g1511(line))
								{
									Copyright_LorriVik_g3131._g3154(_g418.EventCannotBeConvertedToCPlus);
									line = _g273._g282(line);
									return LineAction.Emit;
								}
								if (_g1495._g1517(line))
								{
									Copyright_LorriVik_g3131._g3154(_g418.TupleReturningMethod);
									line = _g273._g282(line);
									return LineAction.Emit;
								}
								if (_g1495._g1518(line))
								{
									Copyright_LorriVik_g3131._g3154(_g418._g1518);
									line = _g273._g282(line);
									return LineAction.Emit;
								}
								// _g975 and _g964 bracket the _g4245 call here, as in the
								// abstract-method and delegate cases; ResetMethodState also calls
								// _g964.
								_g4407._g4133._g975(line);
								_g4235._g4245(ref line, lines, lineIndex, state, out _g4213 interfaceBlockType, "", false, false, true, false, out templateText, false, out hasTrailingSpecifier, false, false, out bool _, out string _, out _g408 _, out bool _);
								_g4407._g4133._g964();
								string interfaceMemberName = _g1495._g1545(line);
								// Rebuilt as indentation, the _g564._g602 token, then _g564._g620
								// when there is no template text, then the member with its
								// trailing ';' removed, so the ending can be chosen next.
								if (templateText.Length == 0)
									line = Copyright_LorriVik_g3376._g3394(line) + _g564._g602 + " " + _g564._g620 + " " + line.TrimStart().TrimEnd(';');
								else
									line = Copyright_LorriVik_g3376._g3394(line) + _g564._g602 + " " + line.TrimStart().TrimEnd(';');
								// Everything but a property block gets the C++ pure-specifier " =
								// 0;". A rename from _g4532._g4133._g3502 is applied to the name
								// only where it is directly followed by '('.
								if (interfaceBlockType != _g4213.PropertyBlock)
								{
									line += " = 0;";
									if (_g4532._g4133._g3502(out string interfaceNewName))
										line = Copyright_LorriVik_g3376._g3419(line, interfaceMemberName + "(", interfaceNewName + "(", false, true);
								}
								if (!isNested)
									Copyright_LorriVik_g1376._g1388(line, fileName, splitting, state._g4373 == definitionBuilder, typeNames, true);
								// lineType is set so that later steps apply to the rewritten
								// member; the MethodHeader kind brings in more of the steps after
								// the switch than AutomaticProperty does.
								if (memberType == _g1493.AutomaticProperty)
									isAutoProperty = true;
								else
									isMethodHeader = true;
							}
						}
						// The kind chosen here decides which steps of the chain below run; most
						// statement rewriting is limited to Other and FieldDeclaration.
						if (isField)
							lineType = _g1493.FieldDeclaration;
						else if (isMethodHeader)
							lineType = _g1493.MethodHeader;
						else if (isAutoProperty)
							lineType = _g1493.AutomaticProperty;
						else
						{
							line = line.TrimEnd();
							// Inside a body every line counts as Other, a statement; outside,
							// _g1495._g1503 classifies it from its text, whether a body follows,
							// and the current class name.
							if (state._g4377 || line.Trim().Length == 0)
								lineType = _g1493.Other;
							else
							{
								bool hasBody = _g549._g554(line, lines, lineIndex);
								lineType = _g1495._g1503(line, hasBody, _g4407._g4133._g3315());
								// With option _g828's flag set, an automatic property without
								// "private set" or "private get" is handed to a helper that may
								// rewrite the line and change lineType by reference before the
								// switch.
								if ((lineType == _g1493.AutomaticProperty)
									&& Options._g828.Copyright_LorriVik_g836
									&& (_g1010._g1019(line, "private set") == -1)
									&& (_g1010._g1019(line, "private get") == -1))
								{
									Copyright_LorriVik_g546._g547(ref line, ref lineType, _g4407._g4133.Copyright_LorriVik_g4431);
								}
								// Declaration kinds. Cases that return end the conversion of this
								// line there; cases that break continue into the later steps for
								// their kind.
								switch (lineType)
								{
									// A partial method definition gets a note and goes through
									// _g273._g282; when _g1495._g1554 also holds it is emitted at
									// once, otherwise only the later steps that list
									// PartialMethodDefinition apply.
									case _g1493.PartialMethodDefinition:
										Copyright_LorriVik_g3131._g3154(_g418.PartialMethods);
										line = _g273._g282(line);
										if (_g1495._g1554(line))
											return LineAction.Emit;
										break;
									case _g1493.AbstractMethodHeader:
										{
											// Abstract headers with a tuple return or a _g1518
											// form, and those accepted by _g1554, are passed
											// through _g282 and emitted; the rest are converted by
											// _g4245 with the current class name and renamed at
											// the name followed by '(' unless the block is a
											// property.
											if (_g1495._g1517(line))
											{
												Copyright_LorriVik_g3131._g3154(_g418.TupleReturningMethod);
												line = _g273._g282(line);
												return LineAction.Emit;
											}
											if (_g1495._g1518(line))
											{
												Copyright_LorriVik_g3131._g3154(_g418._g1518);
												line = _g273._g282(line);
												return LineAction.Emit;
											}
											if (_g1495._g1554(line))
											{
												line = _g273._g282(line);
												return LineAction.Emit;
											}
											_g4407._g4133._g975(line);
											_g4235._g4245(ref line, lines, lineIndex, state, out _g4213 abstractBlockType, _g4407._g4133._g3315(), true, false, false, false, out templateText, false, out hasTrailingSpecifier, false, false, out bool _, out string _, out _g408 _, out bool _);
											_g4407._g4133._g964();
											if (abstractBlockType != _g4213.PropertyBlock)
											{
												string abstractName = _g1495._g1545(line);
												if (_g4532._g4133._g3502(out string abstractNewName))
													line = Copyright_LorriVik_g3376._g3419(line, abstractName + "(", abstractNewName + "(", false, true);
											}
											break;
										}
									// An automatic property is replaced by a full property block:
									// ExpandAutoProperty inserts the declaration, braces and
									// accessor lines after the current line, the current line is
									// dropped, and the inserted lines are converted on the
									// following iterations through the accessor path of
									// HandleBlockLine.
									case _g1493.AutomaticProperty:
										{
											if (_g1495._g1554(line))
											{
												line = _g273._g282(line);
												return LineAction.Emit;
											}
											ExpandAutoProperty(ref line, lines, ref insertIndex, out bool expanded);
											if (expanded)
											{
												Copyright_LorriVik_g3131._g3147(state._g4373);
												return LineAction.Skip;
											}
											break;
										}
									// Imported function declaration. The header is converted,
									// _g564._g580 next to _g564._g608 is collapsed into _g608 in
									// either order, ';' is added and "__declspec(dllimport) " goes
									// after the indentation. A pending attribute is written on its
									// own line under a conversion note and cleared so the emit
									// step adds no second note, and _g2963._g3012 may remap the
									// function name.
									case _g1493.APIDeclaration:
										{
											if (_g1495._g1554(line))
											{
												line = _g273._g282(line);
												return LineAction.Emit;
											}
											_g4235._g4245(ref line, lines, lineIndex, state, out _g4213 _, "", false, false, false, false, out templateText, false, out hasTrailingSpecifier, (Copyright_LorriVik_g3376._g3423(line, _g564._g608, 0, true) > -1), false, out bool _, out string _, out _g408 _, out bool _);
											line = Copyright_LorriVik_g3376._g3419(line, _g564._g608 + " " + _g564._g580, _g564._g608, false, true);
											line = Copyright_LorriVik_g3376._g3419(line, _g564._g580 + " " + _g564._g608, _g564._g608, false, true);
											line += ";";
											line = Copyright_LorriVik_g3376._g3394(line) + "__declspec(dllimport) " + line.TrimStart();
											if (attributeText.Length > 0)
											{
												Copyright_LorriVik_g3131._g3155(state._g4373, _g418.DllImportConversion);
												state._g4373.Append("\r\n" + _g273._g282(attributeText.TrimStart()));
												hasAttribute = false;
												attributeText = "";
											}
											string apiName = _g1495._g1545(line);
											if (_g2963._g3012(apiName, out string apiNewName))
												line = Copyright_LorriVik_g3376._g3419(line, apiName + "(", apiNewName + "(", false, true);
											break;
										}
									// Delegates become std::function aliases. The qualified name
									// is recorded, the header is converted, the name before '(' is
									// removed, "delegate " becomes "using Name = std::function<"
									// and ">;" closes it: a converted line "delegate void
									// Handler(int x)" turns into "using Handler =
									// std::function<void (int x)>;".
									case _g1493.DelegateDeclaration:
										{
											if (_g1495._g1554(line))
											{
												line = _g273._g282(line);
												return LineAction.Emit;
											}
											string delegateName = _g1495._g1533(line);
											typeNames.Add((_g4407._g4133._g3324.Length > 0 ? _g4407._g4133._g3324 + "." : "") + delegateName);
											_g4407._g4133._g975(line);
											_g4235._g4245(ref line, lines, lineIndex, state, out _g4213 _, _g4407._g4133._g3315(), false, false, false, false, out templateText, true, out hasTrailingSpecifier, (Copyright_LorriVik_g3376._g3423(line, _g564._g608, 0, true) > -1), false, out bool _, out string _, out _g408 _, out bool _);
											_g4407._g4133._g964();
											int delegateParenIndex = line.IndexOf('(');
											if (delegateParenIndex > -1)
											{
												int delegateNameIndex = _g1010.Copyright_LorriVik_g1021(line, delegateName, delegateParenIndex);
												line = line.Remove(delegateNameIndex, delegateName.Length);
											}
											line = Copyright_LorriVik_g3376._g3419(line, "delegate ", "using " + delegateName + " = std::function<", false, true);
											line = line.TrimEnd() + ">;";
											break;
										}
									// Method headers. Tuple-returning and _g1518 headers are
									// reported and their body handed to _g549's body helper, a
									// body-less _g1518 header going through _g282 instead; hasBody
									// is the value computed before the switch. Other headers go to
									// ConvertMethodHeader, whose handledElsewhere drops the line
									// and whose emitNow emits it at once.
									case _g1493.MethodHeader:
										{
											if (_g1495._g1517(line))
											{
												_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
												Copyright_LorriVik_g3131._g3154(_g418.TupleReturningMethod);
												return LineAction.Emit;
											}
											if (_g1495._g1518(line))
											{
												if (hasBody)
													_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
												else
													line = _g273._g282(line);
												Copyright_LorriVik_g3131._g3154(_g418._g1518);
												return LineAction.Emit;
											}
											ConvertMethodHeader(ref line, state, lines, lineIndex, isInline, out templateText, out hasTrailingSpecifier, ref splitting, splitFiles, ref splitDefinition, ref methodIndent, ref initializerList, out bool methodEmitNow, out bool methodHandled);
											if (methodHandled)
												return LineAction.Skip;
											if (methodEmitNow)
												return LineAction.Emit;
											break;
										}
									// Class header: registers the class with its type parameters,
									// constraints, base and interfaces, pushes a ClassBlock with
									// the header's indentation, and rewrites the line into a C++
									// class head with template prefix, base list and optional
									// export.
									case _g1493.ClassHeader:
										{
											_g1068.Copyright_LorriVik_g121();
											if (_g1495._g1554(line))
											{
												_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
												return LineAction.Emit;
											}
											string className = _g1495._g1529(line);
											_g2922._g2948(line, out List<string> classTypeParameters, out Dictionary<string, List<string>> classConstraints);
											// The state's type-level string is cleared here, for
											// structs and interfaces too, and again when those
											// blocks close, so one type's value does not carry
											// into the next.
											state.Copyright_LorriVik_g4376 = "";
											List<string> classInterfaces = new List<string>();
											_g1195._g1228(className);
											// Read before _g4419 registers the new class, so it
											// describes the nesting level outside it.
											bool classIsTopLevel = _g4407._g4133._g3307 == 0;
											_g4235._g4247(ref line, className, classIsTopLevel, out string baseTypeText, out bool isStaticClass, out bool isAbstractClass, out string classGenerics, classInterfaces, out string classBaseList);
											state._g4369.Push(new _g4214(_g4213.ClassBlock, Copyright_LorriVik_g3376._g3394(line)));
											_g3543._g3583(baseTypeText, out string baseName, out string baseArguments);
											int baseArgumentCount = _g2922.Copyright_LorriVik_g2931(baseArguments);
											string classTemplate;
											if (classGenerics.Length > 0)
												classTemplate = ToTemplateDeclaration(classGenerics);
											else
												classTemplate = "";
											_g4407._g4133._g4419(className, classTypeParameters, classConstraints, _g390.ClassType, isStaticClass, isAbstractClass, classInterfaces, false, classTemplate);
											// When _g4532's lock info has _g4467 set, the next
											// code line is the class's '{' and _g1195._g1219 is
											// empty, a blank line is inserted after that brace if
											// more code follows, and with option _g1329 the mutex
											// field is inserted at the same index, pushing the
											// blank below it: '{', "private std::mutex
											// lock_object;", ''. The lock statement conversion
											// falls back to that name.
											_g4465 lockInfo = _g4532._g4133._g3470;
											if (lockInfo != null && lockInfo._g4467)
											{
												int classBraceIndex = _g3543.Copyright_LorriVik_g3596(lines, lineIndex + 1);
												if (classBraceIndex > -1 && Copyright_LorriVik_g3376._g3400(lines[classBraceIndex], 0, '{', true) && _g1195._g1219.Length == 0)
												{
													if (_g3543.Copyright_LorriVik_g3596(lines, classBraceIndex + 1) > -1)
														lines.Insert(classBraceIndex + 1, "");
													if (Options.Copyright_LorriVik_g1306._g1329)
														lines.Insert(classBraceIndex + 1, Copyright_LorriVik_g3376._g3394(line) + _g4034._g4043 + "private std::mutex lock_object;");
												}
											}
											// A specialization reported by _g1702._g1724 gets
											// "template<>" on its own line before the head, while
											// a generic class gets ToTemplateDeclaration's text.
											// When that text still holds "where ", one of two
											// state._g4374 methods is called depending on option
											// _g1320.
											_g1702._g1724(ref line, out bool isSpecialization);
											if (classGenerics.Length > 0 | isSpecialization)
											{
												if (isSpecialization)
												{
													state._g4373.Append("\r\n" + Copyright_LorriVik_g3376._g3394(line) + "template<>");
												}
												else
												{
													state._g4373.Append("\r\n" + Copyright_LorriVik_g3376._g3394(line) + classTemplate);
													if (Copyright_LorriVik_g3376._g3423(classTemplate, "where ", 0, true) > -1)
													{
														if (Options.Copyright_LorriVik_g1306._g1320)
															state._g4374._g472();
														else
															state._g4374._g469();
													}
												}
												// With option _g1365, splitting is turned off for
												// generic or specialized classes; for other classes
												// it is off when _g4424 holds and otherwise set back
												// to splitFiles.
												if (Options.Copyright_LorriVik_g1306._g1365)
													splitting = false;
											}
											else if (Options.Copyright_LorriVik_g1306._g1365)
											{
												if (_g4407._g4133._g4424)
													splitting = false;
												else
													splitting = splitFiles;
											}
											_g4407._g4133._g968(baseName, baseArguments);
											_g4407._g4133._g977(baseName, baseArgumentCount);
											_g4407._g4133._g974(classInterfaces);
											// The base name is looked up with its type-argument
											// count; when found, the registry's _g249 value is
											// compared with _g3318 instead of the raw name.
											_g4465 baseInfo = _g4532._g4133.Copyright_LorriVik_g3471(baseName, baseArgumentCount);
											string baseTypeName;
											if (baseInfo != null)
												baseTypeName = baseInfo._g249;
											else
												baseTypeName = baseName;
											if (baseTypeName.Length > 0 && _g4407._g4133._g3318 == baseTypeName)
												_g1195._g1263(ref trailingComment);
											typeNames.Add(_g4407._g4133._g3324);
											// The converted base list follows " : ". The
											// enable_shared_from_this option adds
											// std::enable_shared_from_this after the base list
											// when _g4420 holds, or as the only base when there is
											// no list; classGenerics starts with '<', so class
											// Node with "<T>" gets " :
											// std::enable_shared_from_this<Node<T>>".
											if (classBaseList.Length > 0)
											{
												string convertedBaseList = _g4235._g4250(classBaseList);
												line = line + " : " + convertedBaseList;
												if (Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1371 && _g4407._g4133._g4420)
												{
													line = line + ", std::enable_shared_from_this<" + className + classGenerics + ">";
													state._g4374._g470();
												}
											}
											else if (Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1371)
											{
												line = line + " : std::enable_shared_from_this<" + className + classGenerics + ">";
												state._g4374._g470();
											}
											// The class, its base and its interfaces are
											// registered with TypeReplacements before the rename,
											// which then replaces the class name in the head.
											TypeReplacements._g1064(className, _g2922._g2923(classTypeParameters));
											if (baseName.Length > 0)
												TypeReplacements._g1064(baseName, baseArguments);
											if (classInterfaces != null)
												TypeReplacements.Copyright_LorriVik_g1066(classInterfaces);
											if (_g2963._g3004(className, out string classNewName))
												line = Copyright_LorriVik_g3376._g3419(line, className, classNewName, false, true);
											// With _g285._g293 set, "export " goes after the
											// indentation when the type counter _g3307 is 1 after
											// registration; the enum case, which registers nothing
											// through _g4419, tests for 0 instead.
											if (_g285._g293 && _g4407._g4133._g3307 == 1)
												line = Copyright_LorriVik_g3376._g3394(line) + "export " + line.TrimStart();
											break;
										}
									// Struct header: the class steps without base-class lookup,
									// lock field or enable_shared_from_this. Here the template
									// line is written before the StructBlock is pushed, and a
									// readonly struct is marked through _g4418 after registration.
									case _g1493.StructureHeader:
										{
											_g1068.Copyright_LorriVik_g121();
											if (_g1495._g1554(line))
											{
												_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
												return LineAction.Emit;
											}
											string structName = _g1495._g1530(line);
											_g2922._g2948(line, out List<string> structTypeParameters, out Dictionary<string, List<string>> structConstraints);
											bool isReadonlyStruct = Copyright_LorriVik_g3376._g3423(line, "readonly struct", 0, true) > -1;
											state.Copyright_LorriVik_g4376 = "";
											List<string> structInterfaces = new List<string>();
											_g1195._g1228(structName);
											bool structIsTopLevel = _g4407._g4133._g3307 == 0;
											_g4235._g4248(ref line, structName, structIsTopLevel, out string structGenerics, structInterfaces, out string structBaseList);
											string structTemplate = "";
											if (structGenerics.Length > 0)
											{
												structTemplate = ToTemplateDeclaration(structGenerics);
												state._g4373.Append("\r\n" + Copyright_LorriVik_g3376._g3394(line) + structTemplate);
												if (Copyright_LorriVik_g3376._g3423(structTemplate, "where ", 0, true) > -1)
												{
													if (Options.Copyright_LorriVik_g1306._g1320)
														state._g4374._g472();
													else
														state._g4374._g469();
												}
												if (Options.Copyright_LorriVik_g1306._g1365)
													splitting = false;
											}
											else if (Options.Copyright_LorriVik_g1306._g1365)
											{
												if (_g4407._g4133._g4424)
													splitting = false;
												else
													splitting = splitFiles;
											}
											state._g4369.Push(new _g4214(_g4213.StructBlock, Copyright_LorriVik_g3376._g3394(line)));
											_g4407._g4133._g4419(structName, structTypeParameters, structConstraints, _g390.DotNetStructType, false, false, structInterfaces, true, structTemplate);
											_g4407._g4133._g974(structInterfaces);
											if (isReadonlyStruct)
												_g4407._g4133._g4418();
											typeNames.Add(_g4407._g4133._g3324);
											if (structBaseList.Length > 0)
											{
												structBaseList = _g4235._g4250(structBaseList);
												line = line + " : " + structBaseList;
											}
											if (_g2963._g3004(structName, out string structNewName))
												line = Copyright_LorriVik_g3376._g3419(line, structName, structNewName, false, true);
											if (_g285._g293 && _g4407._g4133._g3307 == 1)
												line = Copyright_LorriVik_g3376._g3394(line) + "export " + line.TrimStart();
											break;
										}
									// Interface header: sets the state flag that sends later
									// member lines outside bodies to the interface branch above,
									// and registers the interface with an empty interface list and
									// no template text.
									case _g1493.InterfaceHeader:
										{
											state.Copyright_LorriVik_g4376 = "";
											_g2922._g2948(line, out List<string> interfaceTypeParameters, out Dictionary<string, List<string>> interfaceConstraints);
											if (_g1495._g1554(line))
											{
												_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
												return LineAction.Emit;
											}
											state._g4385 = true;
											string interfaceName = _g1495.Copyright_LorriVik_g1531(line);
											_g1195._g1228(interfaceName);
											bool interfaceIsTopLevel = _g4407._g4133._g3307 == 0;
											_g4235._g4249(ref line, interfaceName, interfaceIsTopLevel, out string interfaceGenerics, out string interfaceBaseList);
											if (interfaceGenerics.Length > 0)
											{
												string interfaceTemplate = ToTemplateDeclaration(interfaceGenerics);
												state._g4373.Append("\r\n" + Copyright_LorriVik_g3376._g3394(line) + interfaceTemplate);
												if (Copyright_LorriVik_g3376._g3423(interfaceTemplate, "where ", 0, true) > -1)
												{
													if (Options.Copyright_LorriVik_g1306._g1320)
														state._g4374._g472();
													else
														state._g4374._g469();
												}
											}
											state._g4369.Push(new _g4214(_g4213.InterfaceBlock, Copyright_LorriVik_g3376._g3394(line)));
											_g4407._g4133._g4419(interfaceName, interfaceTypeParameters, interfaceConstraints, _g390.InterfaceType, false, true, new List<string>(), false, "");
											typeNames.Add(_g4407._g4133._g3324);
											if (interfaceBaseList.Length > 0)
											{
												interfaceBaseList = _g4235._g4250(interfaceBaseList);
												line = line + " : " + interfaceBaseList;
											}
											if (_g2963._g3004(interfaceName, out string interfaceNewTypeName))
												line = Copyright_LorriVik_g3376._g3419(line, interfaceName, interfaceNewTypeName, false, true);
											if (_g285._g293 && _g4407._g4133._g3307 == 1)
												line = Copyright_LorriVik_g3376._g3394(line) + "export " + line.TrimStart();
											break;
										}
									// Records are not converted: the header gets a note and either
									// its body is handed to _g549's body helper or the line alone
									// goes through _g282.
									case _g1493.RecordHeader:
										Copyright_LorriVik_g3131._g3154(_g418.RecordsNotConverted);
										if (hasBody)
										{
											_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
											return LineAction.Emit;
										}
										line = _g273._g282(line);
										return LineAction.Emit;
									// Enum header: the enum flag and name in state stay set until
									// HandleBlockLine handles the closing brace, and the name is
									// added to typeNames qualified by the enclosing type, such as
									// "Outer.Color".
									case _g1493.EnumHeader:
										state._g4383 = true;
										state._g4384 = _g1495._g1532(line);
										_g4235._g4253(ref line, state._g4384);
										state._g4369.Push(new _g4214(_g4213.EnumBlock, Copyright_LorriVik_g3376._g3394(line)));
										typeNames.Add((_g4407._g4133._g3324.Length > 0 ? _g4407._g4133._g3324 + "." : "") + state._g4384);
										if (_g285._g293 && _g4407._g4133._g3307 == 0)
											line = Copyright_LorriVik_g3376._g3394(line) + "export " + line.TrimStart();
										break;
									// Event declarations are rewritten by _g4235._g4270 and
									// emitted without the rest of the chain.
									case _g1493.EventDeclaration:
										if (_g1495._g1554(line))
										{
											line = _g273._g282(line);
											return LineAction.Emit;
										}
										_g4235._g4270(ref line);
										return LineAction.Emit;
									case _g1493.ExplicitEventHeader:
										Copyright_LorriVik_g3131._g3154(_g418.EventCannotBeConvertedToCPlus);
										_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
										return LineAction.Emit;
									// Field declaration. When the line contains "fixed" and
									// _g1010._g1013 accepts its ';'-trimmed text with ']', only
									// "fixed " is removed before emitting, so "fixed byte
									// data[16];" becomes "byte data[16];".
									case _g1493.FieldDeclaration:
										{
											if (_g1495._g1554(line))
											{
												line = _g273._g282(line);
												return LineAction.Emit;
											}
											isDeclaration = true;
											if (Copyright_LorriVik_g3376._g3423(line, "fixed", 0, true) > -1 && _g1010._g1013(line.TrimEnd(';', ' '), ']'))
											{
												line = Copyright_LorriVik_g3376._g3419(line, "fixed ", "", false, true);
												return LineAction.Emit;
											}
											_g1462._g1485(ref line, out bool _);
											// While splitting, a field containing the _g564._g608
											// token goes through _g1195._g1208, which may insert
											// lines after it through insertIndex.
											if (splitting && Copyright_LorriVik_g3376._g3423(line, _g564._g608, 0, true) > -1)
												_g1195._g1208(ref line, ref insertIndex, lines);
											// _g4238 can produce a separate definition; while
											// splitting it goes to the definition builder between
											// the _g1719 and _g1720 calls, after an extra line
											// break when _g1013 rejects the builder's text with
											// ';'.
											_g4235._g4238(ref line, false, splitting, out string fieldDefinition);
											if (splitting && fieldDefinition.Length > 0)
											{
												if (!_g1010._g1013(definitionBuilder.ToString(), ';'))
													definitionBuilder.Append("\r\n");
												_g1702._g1719(definitionBuilder, directives);
												definitionBuilder.Append("\r\n" + fieldDefinition);
												_g1702._g1720(definitionBuilder, directives);
											}
											break;
										}
									case _g1493.UsingDirective:
										{
											// _g4242 receives the three dictionaries that are
											// applied at the start of every line and reports
											// whether the using is dropped, whether it is a type
											// alias, and an extra line to write.
											_g4235._g4242(ref line, state._g4370, state.Copyright_LorriVik_g4371, state._g4372, out bool removeUsing, out string _, out bool isTypeAlias, out string usingExtraLine);
											if (removeUsing)
												return LineAction.Skip;
											if (_g1702._g1772(line) || _g1702._g1772(usingExtraLine))
												return LineAction.Skip;
											if (isTypeAlias)
												Copyright_LorriVik_g1376._g1388(line, fileName, splitting, state._g4373 == definitionBuilder, typeNames, false);
											bool skipInMain = false;
											// While splitting, a typedef or using alias whose name
											// _g4574 rejects for this file is kept out of the main
											// output but still written to the definition builder;
											// the name is read by _g2950 helpers after "::" is
											// turned into '.'.
											if (splitting & isTypeAlias && !Copyright_LorriVik_g3376._g3400(line, 0, _g273._g274, true, true, true))
											{
												if (Copyright_LorriVik_g3376._g3400(line, 0, "typedef", true, true, true))
												{
													string typedefName = _g2950._g2960(line.Replace("::", ".").TrimStart().Substring("typedef".Length), 0);
													if (!_g4532._g4133._g4574(typedefName, fileName))
														skipInMain = true;
												}
												else if (Copyright_LorriVik_g3376._g3400(line, 0, "using", true, true, true))
												{
													string aliasName = _g2950._g2957(line.Replace("::", ".").TrimEnd(';', ' '), -1);
													if (!_g4532._g4133._g4574(aliasName, fileName))
														skipInMain = true;
												}
											}
											// While splitting, every using line that is not a
											// comment line also goes to the definition builder
											// between the directive calls, with its extra line;
											// the extra line is written to the current output
											// either way.
											if (splitting && !Copyright_LorriVik_g3376._g3400(line, 0, _g273.Copyright_LorriVik_g276, true, true, true))
											{
												_g1702._g1719(definitionBuilder, directives);
												definitionBuilder.Append("\r\n" + line);
												if (usingExtraLine.Length > 0)
													definitionBuilder.Append("\r\n" + usingExtraLine);
												_g1702._g1720(definitionBuilder, directives);
											}
											if (usingExtraLine.Length > 0)
												state._g4373.Append("\r\n" + usingExtraLine);
											if (skipInMain)
												return LineAction.Skip;
											_g2963._g3022(ref line);
											return LineAction.Emit;
										}
									case _g1493.NamespaceStatement:
										{
											// The namespace name is the text after "namespace"; it
											// is registered with _g4407._g4133, a rename scope may
											// be applied, and a NamespaceBlock is pushed with the
											// line's indentation.
											state._g4393 = line.Trim().Substring("namespace".Length).Trim();
											_g4407._g4133._g3312(state._g4393);
											if (_g2963._g2973 != _g2962.None)
												_g2963._g2970(_g4407._g4133.Copyright_LorriVik_g3321);
											state._g4369.Push(new _g4214(_g4213.NamespaceBlock, Copyright_LorriVik_g3376._g3394(line)));
											// A dotted name either becomes C++17 nested syntax
											// under the "::" joining option, "namespace A.B" to
											// "namespace A::B", or is written out as one namespace
											// per part, each one level deeper: for "A.B",
											// "namespace A" and "{", then the same two lines for
											// B. The source's '{' is then overwritten with
											// "ignore", the block is marked with _g4222, and the
											// line is dropped.
											if (state._g4393.IndexOf('.') > -1)
											{
												if (Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1331)
												{
													line = line.Replace(".", "::");
												}
												else
												{
													string[] namespaceParts = state._g4393.Split('.');
													for (int partIndex = 0; partIndex < namespaceParts.Length; partIndex++)
													{
														string partIndent = "";
														if (partIndex > 0)
															partIndent = Copyright_LorriVik_g3376._g3448(partIndex);
														string namespaceLine = partIndent + Copyright_LorriVik_g3376._g3394(line) + "namespace " + namespaceParts[partIndex].Trim() + "\r\n" + partIndent + Copyright_LorriVik_g3376._g3394(line) + "{";
														state._g4373.Append("\r\n" + namespaceLine);
														if (splitting)
															definitionBuilder.Append("\r\n" + namespaceLine);
													}
													if (_g549.Copyright_LorriVik_g556(lines, "{", lineIndex, true, false, out int namespaceBraceIndex, "", false))
														lines[namespaceBraceIndex] = "ignore";
													state._g4369.Peek()._g4222();
													return LineAction.Skip;
												}
											}
											// Without splitting the namespace line is emitted
											// normally; with splitting the definition builder also
											// gets it and a '{' at the same indentation, after a
											// blank line when the namespace depth _g3311 is 1 or
											// less and after a single line break when it is above
											// 1.
											if (!splitting)
												return LineAction.Emit;
											string namespaceSeparator;
											if (_g4407._g4133.Copyright_LorriVik_g3311 > 1)
												namespaceSeparator = "\r\n";
											else
												namespaceSeparator = "\r\n\r\n";
											definitionBuilder.Append(namespaceSeparator + line + "\r\n" + Copyright_LorriVik_g3376._g3394(line) + "{");
											return LineAction.Emit;
										}
								}
							}
						}
						// From here the chain runs for every kind that broke out of the switch;
						// each step is limited to the kinds named in its condition.
						if (lineType == _g1493.Other || lineType == _g1493.FieldDeclaration)
							_g1462.Copyright_LorriVik_g1471(ref line);
						if (lineType == _g1493.Other)
						{
							// Statements. After general rewrites the line is tested for a local
							// declaration and then for each block-opening statement in turn; each
							// opener sets the in-body flag and pushes a block with the line's
							// indentation so HandleBlockLine can pair its braces.
							_g4235._g4274(ref line, lines, ref insertIndex, state, isNested);
							_g1462._g1489(ref line);
							_g1495._g1559(ref line);
							bool isTupleDeclaration = false;
							bool isLocalDeclaration;
							// Local declarations are only recognized inside a body; tuple
							// declarations get a note and are emitted without the declaration
							// rewrite.
							if (state._g4377 && _g3543._g3614(line, out isTupleDeclaration))
								isLocalDeclaration = true;
							else
								isLocalDeclaration = false;
							_g4532._g4133._g1712(ref line, isLocalDeclaration);
							_g1462._g1485(ref line, out bool _);
							if (isLocalDeclaration)
							{
								isDeclaration = true;
								if (isTupleDeclaration)
								{
									Copyright_LorriVik_g3131._g3154(_g418.TupleVariable);
									return LineAction.Emit;
								}
								_g4235._g4240(ref line, state, lines, lineIndex);
							}
							else if (_g1570._g1589(line))
							{
								state._g4377 = true;
								_g1570._g1603(lines, lineIndex);
								state._g4369.Push(new _g4214(_g4213.IfBlock, Copyright_LorriVik_g3376._g3394(line)));
							}
							else if (_g1570._g1590(line))
							{
								state._g4377 = true;
								state._g4369.Push(new _g4214(_g4213.ElseIfBlock, Copyright_LorriVik_g3376._g3394(line)));
							}
							else if (_g1570._g1592(line))
							{
								state._g4377 = true;
								_g1570._g1603(lines, lineIndex);
								// The for header is rewritten with the current block depth before
								// its ForBlock is pushed.
								_g4235._g4269(ref line, state._g4369.Count);
								_g4214 forBlock = new _g4214(_g4213.ForBlock, Copyright_LorriVik_g3376._g3394(line));
								state._g4369.Push(forBlock);
							}
							else if (_g1495._g1555(line, out bool isAwaitForEach))
							{
								state._g4377 = true;
								if (isAwaitForEach)
								{
									line = Copyright_LorriVik_g3376._g3419(line, "await ", "", false, true);
									Copyright_LorriVik_g3131._g3154(_g418.NoEquivalentToAwait);
								}
								_g1570._g1603(lines, lineIndex);
								_g4235._g4259(ref line, state._g4369.Count);
								_g4214 forEachBlock = new _g4214(_g4213.ForEachBlock, Copyright_LorriVik_g3376._g3394(line));
								state._g4369.Push(forEachBlock);
								if (isAwaitForEach)
									line = Copyright_LorriVik_g3376._g3394(line) + "await " + line.TrimStart();
							}
							else if (_g1570.Copyright_LorriVik_g1591(line, out bool isWhile, out bool isDoWhileEnd))
							{
								state._g4377 = true;
								if (isWhile)
								{
									if (_g1010._g1013(line, ';'))
									{
										lines.Insert(lineIndex + 1, Copyright_LorriVik_g3376._g3394(line) + _g4034._g4043 + ";");
										line = line.TrimEnd(';');
									}
									_g1570._g1603(lines, lineIndex);
									_g1195._g1297(line, out string whileCondition);
									_g4214 whileBlock = new _g4214(_g4213.WhileBlock, Copyright_LorriVik_g3376._g3394(line), whileCondition);
									state._g4369.Push(whileBlock);
								}
								else if (isDoWhileEnd && state._g4369.Count > 0 && state._g4369.Peek()._g4219 == _g4213.DoWhileBlock)
								{
									closesDoWhile = true;
								}
							}
							else if (Copyright_LorriVik_g3376._g3400(line, 0, _g564._g605, true, false, true))
							{
								if (state._g4380 != null)
								{
									int keywordIndex = _g1010._g1019(line, _g564._g605);
									if (keywordIndex > -1)
									{
										string returnValue = line.Substring(keywordIndex + _g564._g605.Length).TrimStart().TrimEnd(';', ' ');
										if (state._g4380._g4528(ref returnValue, false))
											line = Copyright_LorriVik_g3376._g3394(line) + _g564._g605 + " " + returnValue + ";";
									}
								}
							}
							else if (Copyright_LorriVik_g3376._g3400(line, 0, _g564._g570, true, false, true))
							{
								_g4235.Copyright_LorriVik_g4266(ref line, state, lines, lineIndex);
								state._g4369.Push(new _g4214(_g4213.CatchBlock, Copyright_LorriVik_g3376._g3394(line)));
							}
							else if (Copyright_LorriVik_g3376._g3400(line, 0, _g564._g569, true, false, true))
							{
								state._g4377 = true;
								_g1495._g1499(line, out bool hasPatternVariable, out bool hasPositionalPattern);
								if (hasPatternVariable)
									Copyright_LorriVik_g3131._g3154(_g418.CasePatternVariable);
								else if (hasPositionalPattern)
									Copyright_LorriVik_g3131._g3154(_g418.CasePositionalPattern);
								int caseValueIndex = _g1010._g1019(line, _g564._g569) + _g564._g569.Length;
								if (Copyright_LorriVik_g3376._g3400(line, caseValueIndex, '<', true) || Copyright_LorriVik_g3376._g3400(line, caseValueIndex, '>', true))
									Copyright_LorriVik_g3131._g3154(_g418.CaseStatementRelationalPattern);
								_g1195._g1209(line, lines, lineIndex, ref insertIndex);
								if (state._g4369.Count > 0)
									state._g4369.Peek()._g4225(ref line, state, lines, lineIndex, ref openBraceNeeded);
							}
							else if (Copyright_LorriVik_g3376._g3400(line, 0, _g564.Copyright_LorriVik_g611, true, false, true))
							{
								state._g4377 = true;
								int switchParenIndex = line.IndexOf('(');
								string switchExpression = _g352._g358(line, switchParenIndex);
								if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(switchExpression, ',', false).Length > 1)
								{
									Copyright_LorriVik_g3131._g3154(_g418.SwitchOnTuplePattern);
									line = _g273._g282(App.Copyright_LorriVik_g1);
									_g549._g552(lines, lineIndex);
									return LineAction.Emit;
								}
								_g4214 switchBlock = new _g4214(_g4213.SwitchBlock, Copyright_LorriVik_g3376._g3394(line));
								state._g4369.Push(switchBlock);
								switchBlock._g4224(ref line, switchExpression, lines, lineIndex);
								_g1462._g1480(lines, lineIndex, ref state._g4392);
								if (switchBlock.Copyright_LorriVik_g4221)
									return LineAction.Emit;
							}
							else if (_g1010.Copyright_LorriVik_g1011(line) == _g564._g574 + ":")
							{
								state._g4377 = true;
								if (state._g4369.Count > 0)
								{
									state._g4369.Peek().Copyright_LorriVik_g4226(ref line, state, ref openBraceNeeded, out bool defaultHandled);
									if (defaultHandled)
										return LineAction.Emit;
								}
							}
							else if (Copyright_LorriVik_g3376._g3400(line, 0, "lock", true, false, true))
							{
								state._g4377 = true;
								_g1570._g1603(lines, lineIndex);
								_g4214 lockBlock = new _g4214(_g4213.LockBlock, Copyright_LorriVik_g3376._g3394(line));
								state._g4369.Push(lockBlock);
								if (Options.Copyright_LorriVik_g1306._g1329)
								{
									int lockBraceIndex = _g3543._g3598(lines, lineIndex + 1, true);
									if (lockBraceIndex > -1 && Copyright_LorriVik_g3376._g3400(lines[lockBraceIndex], 0, '{', true))
									{
										int lockOpenIndex = line.IndexOf('(');
										int lockCloseIndex = _g352._g360(line, lockOpenIndex);
										if (lockCloseIndex > -1)
										{
											string lockTarget = _g352._g358(line, lockOpenIndex, lockCloseIndex);
											string lockIndent;
											if (lockTarget == _g564._g612)
											{
												string lockField = _g1195._g1219;
												if (lockField.Length > 0)
													lockTarget = lockField;
												else
													lockTarget = "lock_object";
											}
											if (splitting)
												lockIndent = Copyright_LorriVik_g3376._g3394(line) + _g4034._g4043 + _g4034._g4043;
											else
												lockIndent = Copyright_LorriVik_g3376._g3394(line) + _g4034._g4043;
											if (Options.Copyright_LorriVik_g1306._g1329)
												lines.Insert(lockBraceIndex + 1, lockIndent + "std::scoped_lock<std::mutex> lock(" + lockTarget + ");");
											return LineAction.Skip;
										}
									}
								}
								else
								{
									Copyright_LorriVik_g3131._g3154(_g418.MultithreadLocking);
								}
							}
							else if (Copyright_LorriVik_g3376._g3400(line, 0, _g564._g617, true, false, true))
							{
								state._g4377 = true;
								_g1462._g1482(ref line, lines, lineIndex);
								_g1570._g1603(lines, lineIndex);
								bool usingHasBody = _g549._g554(line, lines, lineIndex, out int usingBodyIndex);
								if (_g1010.Copyright_LorriVik_g1011(line) == "using(nullptr)")
								{
									if (usingHasBody)
									{
										int usingOpenIndex = _g3543._g3598(lines, lineIndex + 1, true);
										int usingCloseIndex = _g549._g555(lines, usingOpenIndex);
										if (usingCloseIndex > -1)
										{
											lines[usingOpenIndex] = "ignore";
											lines[usingCloseIndex] = "ignore";
										}
									}
									return LineAction.Skip;
								}
								_g4235._g4243(line, usingBodyIndex, lines, out string usingPrefix, out string usingVariable);
								_g4214 usingBlock = new _g4214(_g4213.UsingBlock, Copyright_LorriVik_g3376._g3394(line), usingVariable);
								state._g4369.Push(usingBlock);
								usingBlock._g4222();
								Copyright_LorriVik_g3131._g3147(state._g4373);
								if (usingPrefix.Length > 0)
									state._g4373.Append(usingPrefix);
								return LineAction.Skip;
							}
							else if (!_g1010.Copyright_LorriVik_g1016(line, "=>") && _g549._g554(line, lines, lineIndex) && _g1495.Copyright_LorriVik_g1516(line, ""))
							{
								Copyright_LorriVik_g3131._g3154(_g418.LocalFunction);
								_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
								isLocalFunction = true;
								return LineAction.Emit;
							}
						}
						// _g532 gets isDeclaration, which is true only after the field and
						// local-declaration branches.
						if (lineType == _g1493.Other || lineType == _g1493.FieldDeclaration || lineType == _g1493.AbstractMethodHeader || lineType == _g1493.MethodHeader || lineType == _g1493.DelegateDeclaration)
							Copyright_LorriVik_g516._g532(ref line, isDeclaration);
						if (lineType == _g1493.Other)
						{
							// When _g4328 recognizes a decomposition, an empty result emits the
							// line unchanged; otherwise the line is replaced and a C++17 note is
							// added.
							if (_g4328.Copyright_LorriVik_g1501(line, out string decomposition))
							{
								if (decomposition.Length <= 0)
									return LineAction.Emit;
								line = decomposition;
								Copyright_LorriVik_g3131._g3154(_g418.DecompositionDeclarationRequiresCPlus17);
							}
							string indexerName = _g4407._g4133._g4429;
							if (indexerName.Length > 0)
								_g623._g624(ref line, indexerName);
							_g1702._g1768(ref line, isDeclaration, state._g4373);
							_g1702.Copyright_LorriVik_g1766(ref line, state._g4374, ref includeFlag);
							_g1702._g1767(ref line, state._g4374);
							_g1702._g1735(ref line);
							_g1702._g1737(ref line);
							_g1702._g1734(ref line);
							// Inside an operator (flag set by ConvertMethodHeader for an
							// OperatorBlock), occurrences of the name in _g4390 are replaced with
							// _g564._g612.
							if (state._g4389 && state._g4390.Length > 0)
								line = Copyright_LorriVik_g3376._g3419(line, state._g4390, _g564._g612, true, true);
							if (_g4407._g4133._g4430)
								_g1195._g1243(ref line);
							// _g1195._g1253 can finish the line, which is then emitted without the
							// remaining steps.
							if (_g1195._g1253(ref line))
								return LineAction.Emit;
							// An assignment whose left side passes _g2950._g2955 and is accepted
							// by _g4553 becomes compound by inserting '+' before the first '=':
							// "total = x" becomes "total += x".
							int assignIndex = line.IndexOf('=');
							if (assignIndex > -1)
							{
								string assignTarget = line.Substring(0, assignIndex).Trim();
								if (_g2950._g2955(assignTarget) && _g4532._g4133._g4553(assignTarget))
									line = line.Insert(assignIndex, "+");
							}
							// _g4549 may set the line to "ignore"; it is emitted as that word and
							// _g4398 later skips lines equal to it.
							_g4532._g4133._g4549(ref line, state);
							if (line == "ignore")
								return LineAction.Emit;
							// Handler wire-up statements recognized with the InitializeComponent
							// flag from ConvertMethodHeader get a note and are emitted without
							// further rewriting.
							if (_g1495._g1500(line, _g1492.AddHandlerStatement, state._g4382) || _g1495._g1500(line, _g1492.RemoveHandlerStatement, state._g4382))
							{
								Copyright_LorriVik_g3131._g3154(_g418.EventWireups);
								return LineAction.Emit;
							}
							_g4235.Copyright_LorriVik_g4271(ref line);
							_g1462._g1473(ref line, lineType);
						}
						_g1195._g1258(ref line);
						// At top level each converted line is registered with _g1388, flagged when
						// it is a method header.
						if (!isNested)
							Copyright_LorriVik_g1376._g1388(line, fileName, splitting, state._g4373 == definitionBuilder, typeNames, lineType == _g1493.MethodHeader);
						if (lineType == _g1493.Other || lineType == _g1493.FieldDeclaration)
						{
							_g1702._g1765(ref line);
							_g4235._g4244(ref line);
							_g4235.Copyright_LorriVik_g4276(ref line, lines, lineIndex, state);
							_g4235._g4262(ref line);
							if (Copyright_LorriVik_g3376._g3423(line, "stackalloc", 0, true) > -1)
								Copyright_LorriVik_g3131._g3154(_g418.StackAllocKeyword);
							_g4235._g4267(ref line);
							_g4235.Copyright_LorriVik_g4256(ref line);
							// The helpers below take the same line, class, declaration, lines,
							// index, insertIndex and state; any of them can blank the line once it
							// has been fully handled, and a blank line is then dropped instead of
							// emitted.
							_g4132._g4133._g4153(ref line, isDeclaration, lines, lineIndex, ref insertIndex, state);
							_g4235.Copyright_LorriVik_g4241(ref line, lines, lineIndex, state, out bool opensIfBlock);
							// When _g4241 opens an if, the top block is marked with _g4223 and
							// _g4222 before a new IfBlock is pushed; the same three steps follow
							// _g1488 and the else-if check further down.
							if (opensIfBlock)
							{
								state._g4369.Peek()._g4223();
								state._g4369.Peek()._g4222();
								state._g4369.Push(new _g4214(_g4213.IfBlock, Copyright_LorriVik_g3376._g3394(line)));
							}
							Copyright_LorriVik_g541._g543(ref line, out bool propertyAccessHandled);
							if (!propertyAccessHandled)
							{
								_g4132._g4133._g4152(ref line, lines, lineIndex, state);
								_g4132._g4133.Copyright_LorriVik_g4151(ref line, isDeclaration, state, lines, lineIndex);
							}
							string currentClass = _g4407._g4133._g3315();
							_g4532._g4133._g4478(ref line, currentClass, isDeclaration, lines, lineIndex, ref insertIndex, state);
							if (line.Length == 0)
								return LineAction.Skip;
							_g4532._g4133._g4479(ref line, currentClass, isDeclaration, lines, lineIndex, ref insertIndex, state);
							if (line.Length == 0)
								return LineAction.Skip;
							_g4532._g4133._g4562(ref line, currentClass, isDeclaration, lines, lineIndex, ref insertIndex, state);
							if (line.Length == 0)
								return LineAction.Skip;
						}
						if (lineType == _g1493.Other)
						{
							// This rewrite also gets the current method name kept in state by
							// ConvertMethodHeader.
							_g4532._g4133._g4480(ref line, isDeclaration, state._g4378, lines, lineIndex, ref insertIndex, state);
							if (line.Length == 0)
								return LineAction.Skip;
						}
						else if (lineType == _g1493.MethodHeader)
						{
							// Method headers only get the _g4562 rewrite from this group.
							_g4532._g4133._g4562(ref line, _g4407._g4133._g3315(), isDeclaration, lines, lineIndex, ref insertIndex, state);
						}
						if (lineType == _g1493.Other || lineType == _g1493.FieldDeclaration)
						{
							_g1495._g1519(line);
							_g1702._g1713(ref line);
							Copyright_LorriVik_g546._g548(ref line, lines, lineIndex, ref insertIndex, isDeclaration);
							string memberClass = _g4407._g4133._g3315();
							_g4532._g4133.Copyright_LorriVik_g4456(ref line, memberClass, isDeclaration, lines, lineIndex, ref insertIndex, state);
							_g4532._g4133._g4457(ref line, memberClass, isDeclaration, lines, lineIndex, ref insertIndex, state);
							_g4532._g4133._g4558(ref line, memberClass, isDeclaration, lines, lineIndex, ref insertIndex, state);
							_g4532._g4133._g4559(ref line, memberClass, isDeclaration, lines, lineIndex, ref insertIndex, state);
							_g1462.Copyright_LorriVik_g1481(ref line);
							_g1195._g1245(ref line, lines, lineIndex);
						}
						_g1195.Copyright_LorriVik_g1246(ref line);
						if (lineType == _g1493.Other || lineType == _g1493.FieldDeclaration || lineType == _g1493.MethodHeader || lineType == _g1493.AbstractMethodHeader || lineType == _g1493.APIDeclaration || lineType == _g1493.DelegateDeclaration || lineType == _g1493.EventDeclaration || lineType == _g1493.PartialMethodDefinition)
							_g4235._g4255(ref line);
						if (lineType == _g1493.Other || lineType == _g1493.FieldDeclaration)
						{
							_g1462._g1490(ref line);
							_g4235._g4263(ref line, state);
							_g1702._g1773(ref line);
							// Each occurrence of the _g564._g574 keyword followed by '(' holding a
							// single type (no top-level comma) is replaced, from the keyword
							// through the closing parenthesis, by the default value from
							// _g1195._g1270; the search restarts one character past each hit.
							// App._g69 is checked on every pass and aborts the whole conversion.
							int defaultSearchIndex = -1;
							while ((defaultSearchIndex = Copyright_LorriVik_g3376._g3423(line, _g564._g574 + "(", defaultSearchIndex + 1, true)) > -1)
							{
								if (App._g69)
									return LineAction.Abort;
								int defaultOpenIndex = line.IndexOf('(', defaultSearchIndex);
								int defaultCloseIndex = _g352._g360(line, defaultOpenIndex);
								string defaultType = _g352._g358(line, defaultOpenIndex);
								if (defaultType.Length > 0 && Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(defaultType, ',', false).Length == 1)
								{
									string defaultValue = _g1195._g1270(defaultType, "", false);
									line = Copyright_LorriVik_g3376._g3417(line, defaultSearchIndex, 1 + defaultCloseIndex - defaultSearchIndex, defaultValue);
								}
							}
						}
						// Every converted line is given to state._g4374, which is later passed to
						// _g1389 when the include text is built.
						state._g4374._g473(line);
						_g4532._g4133.Copyright_LorriVik_g1566(ref line, state.Copyright_LorriVik_g4371);
						_g4532._g4133.Copyright_LorriVik_g1566(ref line, state._g4370);
						_g2963._g3022(ref line);
						if (lineType == _g1493.Other || lineType == _g1493.FieldDeclaration)
						{
							// The constructor flag from ConvertMethodHeader is passed to _g1279
							// only at top level.
							_g1195._g1230(ref line);
							if (!isNested)
								_g1195._g1279(ref line, state.Copyright_LorriVik_g4381);
							_g1702._g1769(ref line);
							_g1702._g1770(ref line);
							_g1702.Copyright_LorriVik_g1771(ref line);
						}
						if (lineType == _g1493.Other)
						{
							_g1462._g1488(ref line, state._g4373, lines, lineIndex, state._g4369.Count, out bool opensNestedIf);
							if (opensNestedIf)
							{
								state._g4369.Peek()._g4223();
								state._g4369.Peek()._g4222();
								state._g4369.Push(new _g4214(_g4213.IfBlock, Copyright_LorriVik_g3376._g3394(line)));
							}
						}
						_g1195.Copyright_LorriVik_g1231(ref line);
						// An else-if still waiting for its opening brace followed by a line
						// beginning with "if": the else-if block is marked and an IfBlock pushed
						// so the nested if's braces pair.
						if (lineType == _g1493.Other && state._g4369.Count > 0 && state._g4369.Peek()._g4219 == _g4213.ElseIfBlock && state._g4369.Peek()._g4220 == _g1569.WaitingForOpeningBrace && _g1010._g1014(line.TrimStart(), "if"))
						{
							state._g4369.Peek()._g4223();
							state._g4369.Peek()._g4222();
							state._g4369.Push(new _g4214(_g4213.IfBlock, Copyright_LorriVik_g3376._g3394(line)));
						}
					}
				}
				// Lines HandleBlockLine handled, and lines that reach the end of the chain, are
				// emitted.
				return LineAction.Emit;
			}

			try
			{
				// Lines overwritten with "ignore", such as namespace braces and using(nullptr)
				// braces, produce no output at all.
				if (line == "ignore")
					continue;
				if (!isNested)
					App._g2 = line;
				if (profiling)
					_g1654._g1672(line, "MainPass", fileName, isNested);
				// The line's indentation is stored in a static field of the _g3394 helper's class,
				// for every top-level line and for nested lines only when resetPerLine is set.
				if (!isNested | resetPerLine)
					Copyright_LorriVik_g3376._g3395 = Copyright_LorriVik_g3376._g3394(line);
				if (line.Length > 0)
				{
					// Dotted namespaces written out as separate blocks open several namespaces but
					// push one block, so lines get extra indentation: inside "namespace A.B" with
					// depth _g3311 at 1, the full name has 2 parts and _g3448(1) is prefixed.
					if (!Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1331 && (_g4407._g4133.Copyright_LorriVik_g3311 > 0))
						line = Copyright_LorriVik_g3376._g3448(_g4407._g4133.Copyright_LorriVik_g3321.Split('.').Length - _g4407._g4133.Copyright_LorriVik_g3311) + line;
					// Lines going to the definition builder are re-indented by _g1255 against
					// methodIndent.
					if (splitting && state._g4373 == definitionBuilder)
						_g1195._g1255(ref line, methodIndent);
				}
				// Comment lines inside a property block but outside its getter and setter, with
				// _g4125 clear on the property info, lose 4 spaces of indentation when they have
				// more than 4: 12 leading spaces become 8.
				if (Copyright_LorriVik_g3376._g3400(line, 0, _g273.Copyright_LorriVik_g276, true, true, true))
				{
					if (state.Copyright_LorriVik_g4386 && (state._g4375 != null) && !state._g4375._g4125 && !state._g4387 && !state._g4388)
					{
						string trimmedLine = line.Trim();
						int indentLength = line.Length - trimmedLine.Length;
						if (indentLength > 4)
						{
							int reducedIndent = indentLength - 4;
							line = new string(' ', reducedIndent) + trimmedLine;
						}
					}
				}
				else if (Copyright_LorriVik_g3376._g3400(line, 0, '#', true))
				{
					// Directives are recorded and handed to _g4034._g4045, which may replace state
					// by reference; ConvertCodeLine captures the same variable, so later lines see
					// the replacement.
					directives._g3345(line);
					_g4034._g4045(line.TrimStart(), lines, lineIndex, directiveStates, ref state, directiveContexts);
				}
				else if (line.Trim().Length != 0)
				{
					// fixed( statements: a FixedBlock is pushed so HandleBlockLine drops its '{',
					// and the header goes through _g273._g282 with a note.
					if (_g1010._g1014(_g1010.Copyright_LorriVik_g1011(line), "fixed("))
					{
						state._g4377 = true;
						state._g4369.Push(new _g4214(_g4213.FixedBlock, Copyright_LorriVik_g3376._g3394(line)));
						line = _g273._g282(line);
						Copyright_LorriVik_g3131._g3154(_g418.NoFixedBlockEquivalent);
					}
					else if (Copyright_LorriVik_g3376._g3400(line, 0, "extern alias", true, true, true))
					{
						// extern alias lines get a note and are emitted unchanged.
						Copyright_LorriVik_g3131._g3154(_g418.NoExternAlias);
					}
					else
					{
						LineAction action = ConvertCodeLine();
						if (action == LineAction.Abort)
							return;
						if (action == LineAction.Skip)
							continue;
					}
				}
				// Non-comment lines longer than one character: exit statements are recorded
				// against the current depth, a "where " in templateText triggers one of the two
				// state._g4374 methods, and _g1195._g1254 receives the kind, type-header and
				// accessor flags.
				if (line.Trim().Length > 1 && !Copyright_LorriVik_g3376._g3400(line, 0, _g273.Copyright_LorriVik_g276, true, true, true))
				{
					RecordExitStatement(line, state);
					if (Copyright_LorriVik_g3376._g3423(templateText, "where ", 0, true) > -1)
					{
						if (Options.Copyright_LorriVik_g1306._g1320)
							state._g4374._g472();
						else
							state._g4374._g469();
					}
					bool isTypeHeader = lineType == _g1493.ClassHeader || lineType == _g1493.StructureHeader;
					_g1195._g1254(ref line, _g1495._g1504(lineType), isTypeHeader, lineType == _g1493.DelegateDeclaration, isSetter | isGetter, false, state._g4373, ref state.Copyright_LorriVik_g4376);
				}
				if (!isNested)
					Copyright_LorriVik_g3131._g3147(state._g4373);
				// An attribute still pending is re-emitted as text above a local function, using
				// the indentation of the raw line in the App field, and otherwise reported with a
				// note.
				if (hasAttribute)
				{
					if (isLocalFunction)
						state._g4373.Append("\r\n" + _g273._g282(Copyright_LorriVik_g3376._g3394(App.Copyright_LorriVik_g1) + attributeText));
					else
						Copyright_LorriVik_g3131._g3155(state._g4373, _g418.NoEquivalentToAttributes);
				}
				// _g4341 can write the line itself; otherwise it is appended, with a line break
				// only when the builder already holds text.
				if (!Copyright_LorriVik_g4336.Copyright_LorriVik_g4341(ref line, state, splitting, methodIndent))
				{
					if (state._g4373.Length == 0)
						state._g4373.Append(line);
					else
						state._g4373.Append("\r\n" + line);
				}
				// A split member header at top level ends with ';' in the main output, which makes
				// it a declaration; WriteSourceDefinition then writes the qualified header to the
				// definition builder after this iteration.
				if (splitting & splitDefinition && !isNested)
					state._g4373.Append(";");
				// The trailing comment split off at the start is put back after the code and any
				// added ';'.
				if (trailingComment.Length > 0)
					state._g4373.Append(" " + _g273.Copyright_LorriVik_g276 + trailingComment);
				if (openBraceNeeded && state._g4369.Count > 0)
					state._g4373.Append("\r\n" + state._g4369.Peek()._g4217 + "{");
				// Closing a do-while after its tail line is written: _g4227._g4234 closes the
				// block and may set returnsToMain, and _g1595 gets the depth plus one.
				if (closesDoWhile && state._g4369.Count > 0)
				{
					_g4227._g4234(state, lines, lineIndex, false, out bool _, out bool _, out bool _, out bool _, out bool _, out bool _, out bool _, out bool _, out returnsToMain);
					_g4532._g4133._g1595(state._g4369.Count + 1, state._g4373);
				}
			}
			catch (Exception ex)
			{
				// An exception while converting a line is reported into the current builder by
				// _g3185 and the loop moves on; the split handling below still runs for that line.
				Copyright_LorriVik_g3131._g3185(state._g4373, isNested, ex);
			}
			// While splitting at top level, a split header is copied into the definition builder
			// and output switches there for its body; when a closing block returns to main, output
			// switches back and pendingText is flushed with directives.
			if (splitting && !isNested)
			{
				if (splitDefinition)
				{
					WriteSourceDefinition(ref line, state, definitionBuilder, initializerList, hasTrailingSpecifier, templateText, ref pendingText, directives);
				}
				else if (returnsToMain)
				{
					state._g4373 = mainBuilder;
					_g1702._g1722(ref pendingText, mainBuilder, directives);
				}
			}
		}
		if (!isNested)
			_g1702._g1714(attributeLines, state._g4373);
		string mainIncludes = "";
		string definitionIncludes = "";
		string mainPreamble = "";
		if (!isNested)
		{
			// Include and preamble text is built only at top level, from the data state._g4374
			// collected from every line.
			mainIncludes = Copyright_LorriVik_g1376._g1389(otherFileName, state._g4374, includeFlag, splitting);
			mainPreamble = Copyright_LorriVik_g1376._g1392(splitting);
			if (splitting)
			{
				// Definition includes are built unless App._g3 is set and the definition builder
				// stayed empty.
				if (!App._g3 || definitionBuilder.Length != 0)
					definitionIncludes = Copyright_LorriVik_g1376.Copyright_LorriVik_g1391(fileName, otherFileName);
			}
		}
		// Fragment mode: the caller's builder goes back into the shared state so its output
		// continues where it was; the fragment's text leaves only through mainText.
		if (isNested && outerBuilder != null)
			state._g4373 = outerBuilder;
		// Appends start with "\r\n", so leading line breaks are trimmed when a header is
		// prepended; without one the text is returned as built.
		if (definitionIncludes.Length > 0)
			definitionText = definitionIncludes + definitionBuilder.ToString().TrimStart('\r', '\n');
		else
			definitionText = definitionBuilder.ToString();
		if (mainIncludes.Length > 0 || mainPreamble.Length > 0)
			mainText = mainIncludes + mainPreamble + mainBuilder.ToString().TrimStart('\r', '\n');
		else
			mainText = mainBuilder.ToString();
		if (profiling)
			_g1654.Copyright_LorriVik_g1671(fileName, Environment.TickCount - startTicks, "MP");
	}

	public static string _g4398(string code, bool isSourceFile, string fileName, bool skipLineCheck = false)
	{
		int startTicks = Environment.TickCount;
		StringBuilder output = new StringBuilder();
		string lineComment = "";
		// Set by _g1570._g1597 on one line; the next counted line is then appended without a
		// preceding line break.
		bool joinNextLine = false;
		List<string> lines = new List<string>(Copyright_LorriVik_g3376.Copyright_LorriVik_g3396(code));
		int lineCount = 0;
		// Set on a "public:", "protected:" or "private:" line and cleared at the next line
		// starting with '{'; while set, _g1195._g1292 is skipped.
		bool inAccessSection = false;
		bool profiling = _g1654._g1670;
		bool usesStringLiterals = false;
		int lineIndex = -1;
		string result;
		while (lineIndex < lines.Count - 1)
		{
			if (App._g69)
				return "";
			lineIndex++;
			int insertIndex = lineIndex;
			string line = lines[lineIndex].TrimEnd('\r');
			if (line == "ignore")
				continue;
			if (profiling)
				_g1654._g1672(line, "FinalPass", fileName, false);
			Copyright_LorriVik_g3131.Copyright_LorriVik_g3146();
			bool appendDirectly = false;
			bool isBlockHeader = false;
			string trailingComment = "";
			try
			{
				bool isComment = false;
				if (line.Trim().Length != 0)
				{
					bool passThrough = false;
					if (line.Trim().Length > 1)
					{
						// Each line of more than one character goes through a helper first, then
						// _g1570._g1597 splits off a line comment and reports pass-through and
						// whether the next line is joined.
						TorbeLio._g3727(ref line);
						if (joinNextLine)
						{
							appendDirectly = true;
							joinNextLine = false;
						}
						_g1570._g1597(ref line, out lineComment, out passThrough, out joinNextLine);
						// Comment lines: _g1570._g1593 may drop them, and a commented-out
						// static_assert becomes code again once its leading '/' characters are
						// stripped; any other comment line is marked isComment.
						if (!passThrough && Copyright_LorriVik_g3376._g3400(line, 0, _g273.Copyright_LorriVik_g276, true, true, true))
						{
							if (_g1570._g1593(lines, line, lineIndex))
								continue;
							if (Copyright_LorriVik_g3376._g3400(line, 0, _g273.Copyright_LorriVik_g276 + "static_assert", true, true, true))
								line = Copyright_LorriVik_g3376._g3394(line) + line.TrimStart().TrimStart('/');
							else
								isComment = true;
						}
					}
					if (!passThrough)
					{
						if (!isComment)
						{
							if (!inAccessSection && line.IndexOf(':') > -1
								&& (Copyright_LorriVik_g3376._g3400(line, 0, "public:", true, true, true)
									|| Copyright_LorriVik_g3376._g3400(line, 0, "protected:", true, true, true)
									|| Copyright_LorriVik_g3376._g3400(line, 0, "private:", true, true, true)))
							{
								inAccessSection = true;
							}
							else if (inAccessSection && Copyright_LorriVik_g3376._g3400(line, 0, '{', true))
							{
								inAccessSection = false;
							}
						}
						if (line.Trim().Length > 1 && !isComment && !Copyright_LorriVik_g3376._g3400(line, 0, '#', true))
						{
							// Only code lines are counted; when App._g0 is set and App._g64
							// accepts the count, the rest of the input is not processed, but the
							// end-of-pass steps still run.
							if (!skipLineCheck && App._g0)
							{
								if (App._g64(lineCount = lineCount + 1, output))
									break;
							}
							App.Copyright_LorriVik_g1 = line;
							_g273._g280(ref line, out trailingComment);
							if (trailingComment.Length > 0)
								_g1195._g1264(ref line, lines, lineIndex, ref trailingComment);
							// Unless option _g828._g832 is set, IDisposable, with or without its
							// System:: prefix, becomes Disposable.
							if (!Options._g828._g832)
							{
								line = Copyright_LorriVik_g3376._g3419(line, "System::IDisposable", "Disposable", true, true);
								line = Copyright_LorriVik_g3376._g3419(line, "IDisposable", "Disposable", true, true);
							}
							// A line starting with the _g564._g592 keyword and containing '{' is a
							// block header and skips the token rewrites and formatting.
							if (_g1010._g1014(line, _g564._g592 + " ") && line.IndexOf('{') > -1)
							{
								isBlockHeader = true;
							}
							else
							{
								if (Copyright_LorriVik_g3376._g3422(line, "=>", 0, false, true) > -1)
									Copyright_LorriVik_g3131._g3154(_g418.LambdaExpressionsCouldNotBeConverted);
								// _g3543._g3588 can take over the line completely, inserting
								// through insertIndex.
								if (_g3543._g3588(line, lines, ref insertIndex, trailingComment))
									continue;
								// A "template" line followed by a line _g1195._g1242 accepts: that
								// next line is written out first and marked "ignore", so it ends
								// up ahead of the template line.
								if (Copyright_LorriVik_g3376._g3400(line, 0, "template", true, false, true) && lineIndex + 1 < lines.Count && _g1195._g1242(lines[lineIndex + 1]))
								{
									string templateLine = lines[lineIndex + 1].TrimEnd('\r');
									templateLine = Copyright_LorriVik_g3376._g3449(templateLine);
									output.Append("\r\n" + templateLine);
									lines[lineIndex + 1] = "ignore";
								}
								_g1195._g1234(ref line);
								_g1195._g1235(ref line);
								// These pairs match C# numeric-literal suffixes and their C++
								// counterparts: M and D dropped, L to LL, UL and LU to ULL.
								Copyright_LorriVik_g3211.Copyright_LorriVik_g3246(ref line, "M", "");
								Copyright_LorriVik_g3211.Copyright_LorriVik_g3246(ref line, "D", "");
								Copyright_LorriVik_g3211.Copyright_LorriVik_g3246(ref line, "L", "LL");
								Copyright_LorriVik_g3211.Copyright_LorriVik_g3246(ref line, "UL", "ULL");
								Copyright_LorriVik_g3211.Copyright_LorriVik_g3246(ref line, "LU", "ULL");
								_g3543._g3574(ref line);
								// Unless _g1495 rejects it, the _g564._g604 and _g564._g597 tokens
								// followed by a space are removed.
								if (!_g1495.Copyright_LorriVik_g1506(line))
								{
									line = Copyright_LorriVik_g3376._g3418(line, _g564._g604 + " ", "", true, false, true);
									line = Copyright_LorriVik_g3376._g3418(line, _g564._g597 + " ", "", true, false, true);
								}
								if (Copyright_LorriVik_g3376._g3400(line, 0, "yield ", true, true, true))
									Copyright_LorriVik_g3131._g3154(_g418.YieldKeyword);
								_g1702._g1287(ref line, lines, lineIndex);
								_g1195._g1287(ref line);
								_g1195._g1288(ref line);
								_g1195._g1290(ref line);
								_g1195._g1293(ref line, lines, lineIndex);
								_g1702._g1755(ref line, lines, lineIndex);
								_g1702._g1754(ref line, lines, lineIndex);
								// The two helpers above can turn the line into "ignore", which
								// drops it.
								if (line == "ignore")
									continue;
								_g1195._g1278(ref line);
								_g1195.Copyright_LorriVik_g1276(ref line);
								_g1195.Copyright_LorriVik_g1286(ref line, ref usesStringLiterals);
								// With option _g1345, "std::" is removed from source files, and
								// "using namespace std;" is put at the top of the output instead.
								if (isSourceFile && Options.Copyright_LorriVik_g1306._g1345)
									line = Copyright_LorriVik_g3376._g3419(line, "std::", "", true, true);
								_g3023._g3058(ref line);
								_g1702.Copyright_LorriVik_g1751(ref line, lines, lineIndex);
								if (!inAccessSection)
									_g1195._g1292(ref line);
								MemberReplacements._g3115(ref line);
								// '_' and '\'' are handed to _g3633; the apostrophe is the C++14
								// digit separator where C# uses '_'.
								_g3543._g3633(ref line, '_', '\'');
								Copyright_LorriVik_g3131._g3147(output);
							}
						}
						// Formatting for everything except block headers; comment lines get
						// _g3328._g3333 instead of the code-only steps.
						if (!isBlockHeader)
						{
							if (!isComment)
								Options._g1615._g1630(ref line, lines, lineIndex, false);
							if (isComment)
								_g3328._g3333(ref line, ref trailingComment);
							line = Copyright_LorriVik_g3376._g3449(line);
							if (!isComment)
								Options._g1615._g1648(ref line);
							_g2963.Copyright_LorriVik_g2971(ref line);
						}
					}
				}
				// The global-scope marker followed by "::" becomes a plain leading "::"; the cheap
				// length and ':' checks avoid the search on short lines.
				if (line.IndexOf(':') > -1 && line.Length > "DorbevoGlobalScope".Length)
					line = Copyright_LorriVik_g3376._g3419(line, "DorbevoGlobalScope::", "::", true, true);
				if (isComment)
				{
					line = Options._g1615._g1647(line);
					_g1195._g1277(ref line);
				}
				_g4235._g4275(ref line);
				if (!isComment && !isBlockHeader && !Copyright_LorriVik_g3376._g3400(line, 0, '#', true))
				{
					if (Options._g1615._g1623)
						Options._g1615._g1624(line, lines, lineIndex);
					// A consumed line is not appended.
					Options._g1615.Copyright_LorriVik_g1631(ref line, lines, ref lineIndex, out bool consumed);
					if (consumed)
						continue;
					Options._g1095._g1190(ref line, lines, lineIndex);
				}
				// A joined line is appended directly to the previous output line.
				if (output.Length == 0 | appendDirectly)
					output.Append(line);
				else
					output.Append("\r\n" + line);
				// A trailing comment goes back after the line; otherwise a pending line comment
				// from _g1597 is written once and cleared.
				if (trailingComment.Length > 0)
				{
					output.Append(" " + Options._g1615._g1647(_g273.Copyright_LorriVik_g276 + trailingComment));
				}
				else if (lineComment.Length > 0)
				{
					output.Append(" " + lineComment);
					lineComment = "";
				}
			}
			catch
			{
				// Any exception for a line is reported into the output by _g3186 and the loop
				// continues with the next line.
				Copyright_LorriVik_g3131.Copyright_LorriVik_g3186(output);
			}
		}
		// Internal markers, including the backing-field prefix, are stripped from the whole text
		// once all lines are done.
		output.Replace("DorbevoTempFlag_", "");
		output.Replace(_g4367, "");
		if (!App._g3 && !_g1010.Copyright_LorriVik_g1016(output.ToString(), "\r\n"))
			output.Append("\r\n");
		if (isSourceFile)
		{
			// Both inserts go at position 0, so with both present "using namespace std;" ends up
			// above the string-literals line.
			if (usesStringLiterals)
				output.Insert(0, "using namespace std::literals::string_literals;\r\n\r\n");
			if (Options.Copyright_LorriVik_g1306._g1345)
				output.Insert(0, "using namespace std;\r\n\r\n");
		}
		result = output.ToString();
		StringReplacements._g3372(ref result);
		if (profiling)
			_g1654.Copyright_LorriVik_g1671(fileName, Environment.TickCount - startTicks, "FP");
		// User-configured text from Options._g1095 is prepended, _g1100 for headers and _g1102 for
		// source files.
		if (!isSourceFile && Options._g1095._g1100.Length > 0)
			result = Options._g1095._g1100 + result;
		else if (isSourceFile && Options._g1095._g1102.Length > 0)
			result = Options._g1095._g1102 + result;
		// Module output: a snippet run (App._g3) gets "export module snippet;" and, when no
		// "export class " appears, a leading comment line; a file gets a module name built from
		// its file name.
		if (_g285._g293)
		{
			if (App._g3)
			{
				if (_g1010._g1019(result, "export class ") == -1)
					result = "//" + Options._g1095._g1110 + _g1195._g1272 + "\r\n\r\n" + result;
				result = "export module snippet;\r\n\r\n" + result;
			}
			else
			{
				result = "export module " + Copyright_LorriVik_g1776._g1785(fileName) + ";\r\n\r\n" + result;
			}
		}
		else if (!App._g3 && !isSourceFile)
		{
			if (Options.Copyright_LorriVik_g1306._g1355)
				result = "#pragma once\r\n\r\n" + result;
			else
				result = _g1195._g1233(result, fileName);
		}
		return result;
	}

	/// <summary>
	/// Clears the per-method fields of state when HandleBlockLine closes a method: in-body flag,
	/// method name, the _g608 flag, return info, property, getter, setter, operator and
	/// InitializeComponent flags, the operator replacement name and the property info. The block
	/// stack, dictionaries, enum and interface flags stay as they are; _g1071 then gets the depth
	/// plus one and _g964 runs.
	/// </summary>
	private static void ResetMethodState(_g4368 state)
	{
		state._g4377 = false;
		state._g4378 = "";
		state._g4379 = false;
		state._g4380 = null;
		state.Copyright_LorriVik_g4386 = false;
		state._g4387 = false;
		state._g4388 = false;
		state._g4389 = false;
		state._g4390 = "";
		state.Copyright_LorriVik_g4381 = false;
		state._g4375 = null;
		state._g4382 = false;
		_g1068.Copyright_LorriVik_g1071(state._g4373, state._g4369.Count + 1);
		_g4407._g4133._g964();
	}

	/// <summary>
	/// Converts a method, constructor, operator or property header in place and sets up state for
	/// its body. It fills state with the method name, return info, constructor and _g608 flags,
	/// builds the initializer list from a constructor initializer and member initializers found in
	/// the body, decides splitting and splitDefinition, and pushes the member's block. emitNow
	/// means the body was handed off; handledElsewhere means the header was given to _g1275 and
	/// must be dropped.
	/// </summary>
	private static void ConvertMethodHeader(ref string line, _g4368 state, List<string> lines, int lineIndex, bool isInline, out string templateText, out bool hasTrailingSpecifier, ref bool splitting, bool splitFiles, ref bool splitDefinition, ref string methodIndent, ref string initializerList, out bool emitNow, out bool handledElsewhere)
	{
		emitNow = false;
		templateText = "";
		hasTrailingSpecifier = false;
		handledElsewhere = false;
		// "partial" anywhere in the header only adds a note; conversion continues.
		if (Copyright_LorriVik_g3376._g3423(line, "partial", 0, true) > -1)
			Copyright_LorriVik_g3131._g3154(_g418.PartialMethods);
		if (_g1495._g1554(line))
		{
			_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
			emitNow = true;
			return;
		}
		// typeStart is taken from the header before its tokens are removed and is used later by
		// TypeReplacements._g1067.
		_g1495._g1539(line, _g1495._g1520(line), out int typeStart, out int _);
		line = Copyright_LorriVik_g3376._g3419(line, _g564._g580 + " ", "", false, true);
		state._g4377 = true;
		// Records whether the header contains the _g564._g608 token; this flag decides the "static
		// " prefix in WriteSourceDefinition, the constructor hand-off below and whether accessors
		// can be virtual.
		state._g4379 = Copyright_LorriVik_g3376._g3423(line, _g564._g608, 0, true) > -1;
		// Per-method counters start at zero for each header.
		state.Copyright_LorriVik_g4391 = 0;
		state._g4392 = 0;
		bool isDispose = false;
		// For "void Dispose()" with _g1195's flags set: each entry from _g4532._g1212 that names a
		// field after "delete" is inserted after the body's '{' unless the body already calls that
		// name's Dispose(); insertAt advances so entries keep their order. Entry "delete buffer;"
		// is skipped when the body has "buffer.Dispose();".
		if (_g1195.Copyright_LorriVik_g1226 && _g1010.Copyright_LorriVik_g1016(line, "void Dispose()"))
		{
			isDispose = true;
			if (_g1195._g1215)
			{
				int braceIndex = _g3543._g3598(lines, lineIndex + 1, true);
				if (braceIndex > -1 && Copyright_LorriVik_g3376._g3400(lines[braceIndex], 0, '{', true))
				{
					string bodyIndent = Copyright_LorriVik_g3376._g3394(line) + _g4034._g4043;
					int insertAt = braceIndex;
					List<string> deletions = _g4532._g4133._g1212;
					if (deletions != null)
					{
						List<string> disposeCalls = new List<string>();
						_g549._g557(lines, ".Dispose()", braceIndex + 1, false, false, disposeCalls);
						for (int callIndex = 0; callIndex < disposeCalls.Count; callIndex++)
							disposeCalls[callIndex] = disposeCalls[callIndex].Trim().TrimEnd(';');
						foreach (string deletion in deletions)
						{
							int deleteIndex = Copyright_LorriVik_g3376._g3423(deletion, "delete", 0, true);
							string deletedName = deletion.Substring(deleteIndex + "delete".Length).Trim().TrimEnd(';');
							if (!disposeCalls.Contains(deletedName + ".Dispose()"))
							{
								insertAt++;
								lines.Insert(insertAt, bodyIndent + deletion);
							}
						}
					}
				}
			}
		}
		// If _g4422 is still false after _g1216 has been given the builder and the type-level
		// string, _g4423 is run.
		if (!_g4407._g4133._g4422 && _g1195.Copyright_LorriVik_g1216(state._g4373, ref state.Copyright_LorriVik_g4376, Copyright_LorriVik_g3376._g3394(line)))
			_g4407._g4133._g4423();
		if (!_g4407._g4133._g4422)
			_g4407._g4133._g4423();
		_g4407._g4133._g975(line);
		// A constructor that calls _g564._g612( keeps member initializers out of its initializer
		// list.
		bool callsThisConstructor = Copyright_LorriVik_g3376._g3423(line, _g564._g612 + "(", 0, true) > -1 || Copyright_LorriVik_g3376._g3423(line, _g564._g612 + " (", 0, true) > -1;
		// Central conversion: yields the block kind, template text, trailing-specifier flag,
		// constructor initializer, return info and whether the method should be const.
		_g4235._g4245(ref line, lines, lineIndex, state, out _g4213 blockType, _g4407._g4133._g3315(), false, false, false, true, out templateText, false, out hasTrailingSpecifier, state._g4379, isDispose, out bool _, out string constructorInitializer, out _g408 returnInfo, out bool isConstMethod);
		// With option _g1367 a template method is never split; otherwise splitting follows _g1365
		// and _g4424, or goes back to splitFiles.
		if (Options.Copyright_LorriVik_g1306._g1367)
		{
			if (templateText.Length > 0)
				splitting = false;
			else if (Options.Copyright_LorriVik_g1306._g1365 && _g4407._g4133._g4424)
				splitting = false;
			else
				splitting = splitFiles;
		}
		state._g4378 = _g1495._g1545(line);
		// A constructor is a MethodBlock whose name equals the current class name.
		state.Copyright_LorriVik_g4381 = blockType == _g4213.MethodBlock && state._g4378.Length > 0 && state._g4378 == _g4407._g4133._g3315();
		bool isMain = false;
		// Entry point detection: a non-constructor outside an interface, with the _g608 flag,
		// named Main and written as "public static void Main(" or "public static int Main(". No
		// parameters, or one beginning "array<std::wstring>", qualify. With option _g1310 that
		// parameter becomes "std::vector<std::wstring> &" plus its name, e.g. "&args", and
		// _g906._g912 is told whether arguments exist.
		if (!state.Copyright_LorriVik_g4381 && !state._g4385 && state._g4379 && state._g4378 == "Main")
		{
			if (line.Contains("public static void Main(") || line.Contains("public static int Main("))
			{
				int openParen = line.IndexOf('(');
				int closeParen = _g352._g360(line, openParen);
				if (closeParen > -1)
				{
					bool hasArguments = false;
					string parameters = _g352._g358(line, openParen);
					if (parameters.Length == 0)
					{
						isMain = true;
					}
					else if (parameters.Length > 0 && Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(parameters, ',', false).Length == 1 && _g1010._g1014(parameters, "array<std::wstring>"))
					{
						isMain = true;
						hasArguments = true;
					}
					if (isMain && Options.Copyright_LorriVik_g1306._g1310)
					{
						if (hasArguments)
						{
							string argumentName = _g2950._g2957(parameters, -1);
							string newParameter = "std::vector<std::wstring> &" + argumentName;
							line = Copyright_LorriVik_g3376._g3417(line, openParen + 1, closeParen - openParen - 1, newParameter);
						}
						Copyright_LorriVik_g906._g912(hasArguments);
					}
				}
			}
		}
		if (state.Copyright_LorriVik_g4381 && _g2963._g3004(state._g4378, out string renamedConstructor))
			line = Copyright_LorriVik_g3376._g3419(line, state._g4378, renamedConstructor, false, true);
		if (hasTrailingSpecifier)
			line = line + " " + _g564._g598;
		// A constructor with the _g608 flag is handed to _g1275, its flags are cleared because no
		// block is pushed, and the caller drops the line.
		if (state.Copyright_LorriVik_g4381 && state._g4379)
		{
			_g1195._g1275(line, lines, lineIndex);
			handledElsewhere = true;
			state._g4377 = false;
			state._g4379 = false;
			state.Copyright_LorriVik_g4381 = false;
			return;
		}
		// Other members, not Main, constructors, properties or operators, may be renamed by
		// _g3502; the rename kind is recorded and the method name in state follows the new name.
		if (!isMain && !state.Copyright_LorriVik_g4381 && blockType != _g4213.PropertyBlock && blockType != _g4213.OperatorBlock && _g4532._g4133._g3502(out string newName, out Copyright_LorriVik_g4531 renameKind))
		{
			if (renameKind != Copyright_LorriVik_g4531.None)
				_g4532._g4133.Copyright_LorriVik_g4571(state._g4378, renameKind);
			line = Copyright_LorriVik_g3376._g3419(line, state._g4378, newName, false, true);
			state._g4378 = newName;
		}
		// Return info kept in state is what return statements in the body are checked against.
		if (returnInfo != null)
		{
			string returnTypeName = returnInfo.Copyright_LorriVik_g336;
			string returnTypeText = returnInfo._g335;
			string returnModifier = returnInfo._g409;
			if (Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1361 && returnTypeName.Length > 0)
				_g1195.Copyright_LorriVik_g1271(ref returnTypeName, ref returnTypeText, ref returnModifier);
			state._g4380 = new _g4525(returnTypeText, returnModifier, returnTypeName);
		}
		else
		{
			state._g4380 = null;
		}
		// Constructor initializer. One starting with _g564._g567 needs a known base class, any
		// other needs a current class; when missing a note is added. With '(' present it is
		// converted in nested mode with this state, and the arguments between the last ')' and its
		// matching '(' are re-wrapped: "base(x, y)" with base "Ns.Base" becomes "Ns::Base(x, y)".
		// The result goes after " : ".
		if (constructorInitializer.Length > 0)
		{
			bool callsBase = false;
			bool callsSelf = false;
			if (_g1010._g1014(constructorInitializer, _g564._g567))
			{
				if (_g4407._g4133._g4428.Length == 0)
					Copyright_LorriVik_g3131._g3154(_g418.NoBaseClassDetermined);
				else
					callsBase = true;
			}
			else
			{
				if (_g4407._g4133._g3315().Length == 0)
					Copyright_LorriVik_g3131._g3154(_g418.NoCurrentClassDetermined);
				else
					callsSelf = true;
			}
			if (callsBase | callsSelf && constructorInitializer.IndexOf('(') > -1)
			{
				string convertedInitializer = Copyright_LorriVik_g4396(constructorInitializer, true, state, false);
				int closeIndex = convertedInitializer.LastIndexOf(')');
				int openIndex = _g352._g365(convertedInitializer, closeIndex);
				if (openIndex > -1)
				{
					string arguments = _g352._g358(convertedInitializer, openIndex);
					if (callsBase)
						constructorInitializer = _g4407._g4133._g969.Replace(".", "::") + "(" + arguments + ")";
					else if (callsSelf)
						constructorInitializer = _g4407._g4133._g3315() + "(" + arguments + ")";
				}
			}
			initializerList = " : " + constructorInitializer;
		}
		// Template methods lose the _g564._g620 token.
		if (templateText.Length > 0)
			line = Copyright_LorriVik_g3376._g3419(line, _g564._g620 + " ", "", false, true);
		// For a constructor inside a type without the _g608 flag, _g1249 collects member
		// initializers from the body; they join the list unless the constructor delegates, so " :
		// Base(x)" and "count(0)" give " : Base(x), count(0)".
		if (state.Copyright_LorriVik_g4381 && _g4407._g4133._g3307 > 0 && !state._g4379)
		{
			int bodyEnd = _g549._g555(lines, lineIndex);
			if (bodyEnd > -1)
			{
				_g1195._g1249(ref line, lines, lineIndex + 1, bodyEnd, out string memberInitializers);
				if (memberInitializers.Length > 0 && !callsThisConstructor)
				{
					if (initializerList.Length > 0)
						initializerList = initializerList + ", " + memberInitializers;
					else
						initializerList = " : " + memberInitializers;
				}
			}
		}
		// Operators set the state flag used for the _g4390 replacement in statements and drop
		// "_g608 " when that name is set.
		if (blockType == _g4213.OperatorBlock)
		{
			state._g4389 = true;
			if (state._g4390.Length > 0)
				line = Copyright_LorriVik_g3376._g3419(line, _g564._g608 + " ", "", false, true);
		}
		// Non-property members are split, and their indentation becomes methodIndent for
		// re-indenting their body in the definition builder.
		if (blockType != _g4213.PropertyBlock)
		{
			splitDefinition = true;
			methodIndent = Copyright_LorriVik_g3376._g3394(line);
		}
		if (blockType == _g4213.PropertyBlock)
			state.Copyright_LorriVik_g4386 = true;
		// The initializer list goes on the header only without splitting; when splitting,
		// WriteSourceDefinition adds it to the definition instead.
		if (initializerList.Length > 0 && !splitting)
			line = line + initializerList;
		state._g4369.Push(new _g4214(blockType, Copyright_LorriVik_g3376._g3394(line)));
		if (!state.Copyright_LorriVik_g4381)
			TypeReplacements._g1067(ref line, ref state._g4378, typeStart);
		// '|' binds tighter than '&&': " const" is added when the class flag or isConstMethod
		// holds, for members without the _g608 flag that are not constructors or properties,
		// unless _g1010 already finds " const".
		if (_g4407._g4133.Copyright_LorriVik_g4426 | isConstMethod && !state._g4379 && !state.Copyright_LorriVik_g4381 && blockType != _g4213.PropertyBlock && !_g1010.Copyright_LorriVik_g1016(line, " const"))
			line = line + " const";
		if (Options._g828._g834)
			_g1702._g1729(ref line, lines, lineIndex);
		if (isInline)
			line = Copyright_LorriVik_g3376._g3394(line) + "inline " + line.TrimStart();
		// A header whose line passes the "InitializeComponent()" check and contains _g564's token
		// sets the flag that makes handler statements get a note.
		if (Copyright_LorriVik_g3376.Copyright_LorriVik_g3401(line, -1, "InitializeComponent()", true, true, true) && Copyright_LorriVik_g3376._g3423(line.Trim(), _g564.Copyright_LorriVik_g621, 0, true) > -1)
			state._g4382 = true;
	}

	/// <summary>
	/// Replaces an automatic property with lines inserted after the current one: the optional
	/// _g4575 line (when _g3324 is empty), the declaration, '{', a get block returning the backing
	/// field, a set block assigning value to it, and '}'. With both accessors that is 11 lines. The
	/// backing field is the prefixed property name, or a name from _g3008; an explicit interface
	/// name such as "IFoo.Count" is shortened to "Count" first. expanded is always set.
	/// </summary>
	private static void ExpandAutoProperty(ref string line, List<string> lines, ref int insertIndex, out bool expanded)
	{
		int braceStart = line.IndexOf('{');
		int braceEnd = _g352._g360(line, braceStart);
		_g1495.Copyright_LorriVik_g1541(line.Substring(braceStart, 1 + braceEnd - braceStart), out bool hasGetter, out bool hasSetter);
		string declaration = line.Substring(0, braceStart).TrimEnd();
		line = Copyright_LorriVik_g3376._g3419(line, "readonly ", "", false, true);
		string propertyName = _g2950._g2957(declaration, -1);
		string fieldName;
		string indent;
		if (propertyName.IndexOf('.') > -1)
		{
			string shortName = _g2950.Copyright_LorriVik_g2956(propertyName, -1);
			line = Copyright_LorriVik_g3376._g3419(line, propertyName, shortName, false, true);
			declaration = Copyright_LorriVik_g3376._g3419(declaration, propertyName, shortName, false, true);
			propertyName = shortName;
			if (_g1495._g1525(line))
			{
				line = Copyright_LorriVik_g3376._g3419(line, _g564._g600, _g564._g602, false, true);
				declaration = Copyright_LorriVik_g3376._g3419(declaration, _g564._g600, _g564._g602, false, true);
			}
			else
			{
				line = Copyright_LorriVik_g3376._g3394(line) + _g564._g602 + " " + line.TrimStart();
				declaration = Copyright_LorriVik_g3376._g3394(declaration) + _g564._g602 + " " + declaration.TrimStart();
			}
		}
		if (_g2963._g3008(propertyName, out string mappedName))
		{
			fieldName = mappedName;
		}
		else if (_g1010._g1012(propertyName, '@'))
		{
			// A leading '@' is removed before prefixing; _g3053 decides whether the name also goes
			// through Options._g920._g922.
			if (_g3023._g3053(propertyName.TrimStart('@')))
				fieldName = _g4367 + Options._g920._g922(propertyName.TrimStart('@'));
			else
				fieldName = _g4367 + propertyName.TrimStart('@');
		}
		else
		{
			fieldName = _g4367 + propertyName;
		}
		indent = Copyright_LorriVik_g3376._g3394(line);
		if (_g4407._g4133._g3324.Length == 0)
		{
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, _g4532._g4133._g4575(line));
		}
		insertIndex = insertIndex + 1;
		lines.Insert(insertIndex, declaration);
		insertIndex = insertIndex + 1;
		lines.Insert(insertIndex, indent + "{");
		if (hasGetter)
		{
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, indent + _g4034._g4043 + "get");
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, indent + _g4034._g4043 + "{");
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, indent + _g4034._g4043 + _g4034._g4043 + "return " + fieldName + ";");
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, indent + _g4034._g4043 + "}");
		}
		if (hasSetter)
		{
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, indent + _g4034._g4043 + "set");
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, indent + _g4034._g4043 + "{");
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, indent + _g4034._g4043 + _g4034._g4043 + fieldName + " = value;");
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, indent + _g4034._g4043 + "}");
		}
		insertIndex = insertIndex + 1;
		lines.Insert(insertIndex, indent + "}");
		expanded = true;
	}

	/// <summary>
	/// Starts a split member's definition: switches output to the definition builder, so the body
	/// lines that follow go there, and writes a qualified header. A destructor "~Foo()" becomes
	/// qualifier plus "~Foo()", an operator gets the qualifier before the _g564 operator token, and
	/// other members get it before the name ahead of '('. Pending text, _g4421 and template text
	/// come first; inside a namespace the line is prefixed with _g1702._g1725.
	/// </summary>
	private static void WriteSourceDefinition(ref string line, _g4368 state, StringBuilder definitionBuilder, string initializerList, bool hasTrailingSpecifier, string templateText, ref string pendingText, _g3334 directives)
	{
		state._g4373 = definitionBuilder;
		line = line.TrimStart();
		// Read before _g1227 changes the line, since the prefix it checks may be removed.
		bool isStatic = Copyright_LorriVik_g3376._g3400(line, 0, "static ", true, true, true);
		_g1195._g1227(ref line);
		string qualifier = _g4407._g4133._g4425;
		if (_g1010._g1012(line, '~'))
		{
			line = qualifier + line;
		}
		else if (state._g4369.Count > 0 && state._g4369.Peek()._g4219 == _g4213.OperatorBlock)
		{
			line = Copyright_LorriVik_g3376._g3419(line, _g564.Copyright_LorriVik_g596, qualifier + _g564.Copyright_LorriVik_g596, false, true);
		}
		else
		{
			if (!Copyright_LorriVik_g3376._g3400(line, 0, _g4407._g4133._g3315() + "(", true, true, true))
				_g1195.Copyright_LorriVik_g1236(ref line);
			// Accessors of a property get an extra scope: "Indexer::" when the property info has
			// parameter text, otherwise its _g784 value and "::", e.g. "Foo::Count::". An accessor
			// of a property with the _g608 flag gets "static " when it does not start with it.
			if (state.Copyright_LorriVik_g4386 && state._g4375 != null)
			{
				if (state._g4375.Copyright_LorriVik_g4126.Length > 0)
					qualifier += "Indexer::";
				else
					qualifier = qualifier + state._g4375._g784 + "::";
				if (!isStatic && state._g4379)
					line = "static " + line;
			}
			int parenIndex = line.IndexOf('(');
			if (parenIndex > -1)
			{
				_g1702._g1723(ref line, parenIndex);
				string memberName = _g2950._g2957(line, parenIndex - 1);
				line = Copyright_LorriVik_g3376._g3419(line, memberName + "(", qualifier + memberName + "(", false, true);
				if (initializerList.Length > 0)
				{
					_g1195.Copyright_LorriVik_g1246(ref initializerList);
					line = line + initializerList;
				}
				// With a trailing specifier the definition drops everything from the last '=' and
				// the spaces before it.
				if (hasTrailingSpecifier)
				{
					int equalsIndex = line.LastIndexOf('=');
					if (equalsIndex > -1)
						line = line.Substring(0, equalsIndex).TrimEnd();
				}
			}
		}
		definitionBuilder.Append("\r\n");
		_g1702.Copyright_LorriVik_g1721(ref pendingText, definitionBuilder, directives);
		if (_g4407._g4133.Copyright_LorriVik_g4421.Length > 0)
			definitionBuilder.Append("\r\n" + _g4407._g4133.Copyright_LorriVik_g4421);
		if (templateText.Length > 0)
			definitionBuilder.Append("\r\n" + templateText);
		Copyright_LorriVik_g3131._g3147(definitionBuilder);
		if (_g4407._g4133.Copyright_LorriVik_g3311 > 0)
		{
			definitionBuilder.Append("\r\n" + _g1702._g1725 + line);
			return;
		}
		definitionBuilder.Append("\r\n" + line);
	}

	/// <summary>
	/// Handles lines that are accessor keywords, add or remove, braces, or keyword-only block
	/// statements. It pushes blocks for else, try, catch-all, finally, get, set, do, checked and
	/// unchecked, and on a closing brace finishes the block it closes (method reset, generated
	/// struct constructor, type terminator ';', namespace closing, return to the main builder).
	/// handled false leaves the line untouched; skipLine asks the caller to drop it.
	/// </summary>
	private static void HandleBlockLine(ref string line, _g4368 state, out bool handled, out bool skipLine, bool isNested, StringBuilder mainBuilder, StringBuilder definitionBuilder, List<string> lines, int lineIndex, ref int insertIndex, ref string trailingComment, ref bool splitting, bool splitFiles, ref bool isGetter, ref bool isSetter, ref bool splitDefinition, ref string methodIndent, ref bool returnsToMain, ref string pendingText, _g3334 directives)
	{
		handled = false;
		skipLine = false;
		bool isAdd = false;
		bool isRemove = false;
		bool isTry = false;
		bool isCatchAll = false;
		bool isFinally = false;
		bool isElse = false;
		bool isDo = false;
		bool isChecked = false;
		bool isUnchecked = false;
		bool isUnsafe = false;
		bool isOpenBrace = false;
		bool isCloseBrace = false;
		bool isBreak = false;
		string trimmed = line.TrimEnd(';', ' ').Trim();
		// Accessors are matched by exact text: the bare keyword, or the keyword after one of four
		// fixed modifier combinations. None of this applies inside an enum.
		if (!state._g4383 && trimmed == _g564.Copyright_LorriVik_g586)
		{
			isGetter = true;
			handled = true;
		}
		else if (!state._g4383 && Copyright_LorriVik_g3376._g3423(trimmed, _g564.Copyright_LorriVik_g586, 0, true) > -1)
		{
			bool isGetAccessor = false;
			if (trimmed == _g564._g600 + " " + _g564.Copyright_LorriVik_g586)
				isGetAccessor = true;
			else if (trimmed == _g564.Copyright_LorriVik_g591 + " " + _g564.Copyright_LorriVik_g586)
				isGetAccessor = true;
			else if (trimmed == _g564.Copyright_LorriVik_g601 + " " + _g564.Copyright_LorriVik_g586)
				isGetAccessor = true;
			else if (trimmed == _g564.Copyright_LorriVik_g601 + " " + _g564.Copyright_LorriVik_g591 + " " + _g564.Copyright_LorriVik_g586)
				isGetAccessor = true;
			if (isGetAccessor)
			{
				isGetter = true;
				handled = true;
			}
		}
		else if (!state._g4383 && trimmed == _g564._g607)
		{
			isSetter = true;
			handled = true;
		}
		else if (!state._g4383 && Copyright_LorriVik_g3376._g3423(trimmed, _g564._g607, 0, true) > -1)
		{
			bool isSetAccessor = false;
			if (trimmed == _g564._g600 + " " + _g564._g607)
				isSetAccessor = true;
			else if (trimmed == _g564.Copyright_LorriVik_g591 + " " + _g564._g607)
				isSetAccessor = true;
			else if (trimmed == _g564.Copyright_LorriVik_g601 + " " + _g564._g607)
				isSetAccessor = true;
			else if (trimmed == _g564.Copyright_LorriVik_g601 + " " + _g564.Copyright_LorriVik_g591 + " " + _g564._g607)
				isSetAccessor = true;
			if (isSetAccessor)
			{
				isSetter = true;
				handled = true;
			}
		}
		else if (!state._g4383 && trimmed == "add")
		{
			isAdd = true;
			handled = true;
		}
		else if (!state._g4383 && trimmed == "remove")
		{
			isRemove = true;
			handled = true;
		}
		else
		{
			_g1495._g1502(line, state._g4383, out handled, out isTry, out isCatchAll, out isFinally, out isElse, out isDo, out isChecked, out isUnchecked, out isUnsafe, out isOpenBrace, out isCloseBrace, out isBreak);
		}
		if (!handled)
			return;
		line = line.TrimEnd();
		// Accessor lines are rewritten by _g4251, and accessors plus add and remove mark a split
		// definition with their indentation.
		if (isGetter | isSetter)
			_g4235.Copyright_LorriVik_g4251(ref line, false);
		if (isGetter | isSetter | isAdd | isRemove)
		{
			splitDefinition = true;
			methodIndent = Copyright_LorriVik_g3376._g3394(line);
		}
		// Opening brace. A waiting fixed, checked, unchecked or using block has its brace dropped
		// because its header was already replaced. With no block, or a top block not waiting for
		// an opening brace, an UnknownBlock already waiting for its closing brace is pushed so
		// close braces still pair. Otherwise the top block is marked and a class or struct gets
		// its pending members inserted after the brace plus a blank line.
		if (isOpenBrace)
		{
			_g4214 currentBlock;
			if (state._g4369.Count > 0)
				currentBlock = state._g4369.Peek();
			else
				currentBlock = new _g4214(_g4213.UnknownBlock, "");
			if (state._g4369.Count > 0 && currentBlock._g4220 != _g1569.WaitingForClosingBrace)
			{
				if (currentBlock._g4219 == _g4213.FixedBlock || currentBlock._g4219 == _g4213.CheckedBlock || currentBlock._g4219 == _g4213.UncheckedBlock)
				{
					currentBlock._g4222();
					skipLine = true;
					return;
				}
			}
			if (state._g4369.Count > 0 && currentBlock._g4220 != _g1569.WaitingForClosingBrace && currentBlock._g4219 == _g4213.UsingBlock)
			{
				currentBlock._g4222();
				skipLine = true;
				return;
			}
			if (state._g4369.Count == 0 || currentBlock._g4220 != _g1569.WaitingForOpeningBrace)
			{
				state._g4369.Push(new _g4214(_g4213.UnknownBlock, _g1569.WaitingForClosingBrace, Copyright_LorriVik_g3376._g3394(line)));
				return;
			}
			if (currentBlock._g4220 == _g1569.WaitingForOpeningBrace)
			{
				currentBlock._g4222();
				if (currentBlock._g4219 == _g4213.ClassBlock || currentBlock._g4219 == _g4213.StructBlock)
				{
					List<string> pendingMembers = _g4532._g4133._g4577;
					if (pendingMembers != null && pendingMembers.Count > 0)
					{
						foreach (string member in pendingMembers)
						{
							insertIndex = insertIndex + 1;
							lines.Insert(insertIndex, member);
						}
						insertIndex = insertIndex + 1;
						lines.Insert(insertIndex, "");
						_g4532._g4133._g4578();
					}
				}
			}
			return;
		}
		// Closing brace: _g4227._g4234 reports which kind of block it closed and whether output
		// returns to main; the line itself is dropped here because _g4227._g4233 receives it with
		// the trailing comment.
		if (isCloseBrace)
		{
			if (state._g4369.Count > 0)
			{
				_g4227._g4234(state, lines, lineIndex, true, out bool closesClass, out bool closesStruct, out bool closesMethod, out bool closesGetter, out bool closesSetter, out bool closesEnum, out bool closesInterface, out bool closesNamespace, out returnsToMain);
				if (closesClass | closesStruct && !_g4407._g4133._g4422 && _g1195.Copyright_LorriVik_g1216(state._g4373, ref state.Copyright_LorriVik_g4376, Copyright_LorriVik_g3376._g3394(line) + _g4034._g4043))
					_g4407._g4133._g4423();
				// A struct with _g4567 set and _g4568 clear gets a default constructor from its
				// fields, omitting those whose default equals _g564._g595 under the
				// enable_shared_from_this option: fields x and y with default 0 give "Point() :
				// x(0), y(0)" and an empty body; with none, "Point() = default;".
				if (closesStruct && _g4532._g4133._g4567 && !_g4532._g4133._g4568)
				{
					List<Copyright_LorriVik_g4471> structFields = _g4532._g4133._g4552;
					string fieldInitializers = "";
					foreach (Copyright_LorriVik_g4471 structField in structFields)
					{
						string defaultValue = _g1195._g1270(structField._g4448._g335, structField._g4448._g805, false);
						if (!(defaultValue == _g564._g595) || !Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1371)
						{
							if (fieldInitializers.Length > 0)
								fieldInitializers += ", ";
							fieldInitializers = fieldInitializers + structField._g784 + "(" + defaultValue + ")";
						}
					}
					if (fieldInitializers.Length > 0)
						state._g4373.Append("\r\n\r\n" + Copyright_LorriVik_g3376._g3394(line) + _g4034._g4043 + _g4407._g4133._g3315() + "() : " + fieldInitializers + "\r\n" + Copyright_LorriVik_g3376._g3394(line) + "{\r\n" + Copyright_LorriVik_g3376._g3394(line) + "}");
					else
						state._g4373.Append("\r\n\r\n" + Copyright_LorriVik_g3376._g3394(line) + _g4034._g4043 + _g4407._g4133._g3315() + "() = default;");
				}
				// Closing a method clears its state and restores splitting as decided at the
				// header.
				if (closesMethod)
				{
					ResetMethodState(state);
					if (Options.Copyright_LorriVik_g1306._g1367)
					{
						if (Options.Copyright_LorriVik_g1306._g1365 && _g4407._g4133._g4424)
							splitting = false;
						else
							splitting = splitFiles;
					}
				}
				else if (closesGetter)
				{
					state._g4387 = false;
				}
				else if (closesSetter)
				{
					state._g4388 = false;
				}
				else if (closesClass | closesStruct | closesEnum | closesInterface)
				{
					line = line + ";";
					if (closesEnum)
					{
						state._g4383 = false;
						state._g4384 = "";
					}
				}
				// With the enable_shared_from_this option, a class that has a base and _g4420
				// clear gets extra text from _g1280 built with the converted base name.
				if (closesClass && Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1371 && _g4407._g4133._g969.Length > 0 && !_g4407._g4133._g4420)
				{
					string baseClassName = _g4407._g4133._g969;
					_g4235._g4255(ref baseClassName);
					state._g4374._g470();
					_g1195._g1280(Copyright_LorriVik_g3376._g3394(line), state._g4373, _g4407._g4133._g3315(), baseClassName);
				}
				if (closesClass | closesStruct | closesInterface)
					state.Copyright_LorriVik_g4376 = "";
				if (closesClass | closesStruct)
				{
					_g1068.Copyright_LorriVik_g121();
					_g4407._g4133._g3310();
					if (Options.Copyright_LorriVik_g1306._g1365)
					{
						if (_g4407._g4133._g4424)
							splitting = false;
						else
							splitting = splitFiles;
					}
				}
				else if (closesInterface)
				{
					_g4407._g4133._g3310();
				}
				else if (closesNamespace && _g4407._g4133.Copyright_LorriVik_g3311 > 0)
				{
					if (!Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1331 && _g4407._g4133.Copyright_LorriVik_g3311 < _g4407._g4133.Copyright_LorriVik_g3321.Split('.').Length)
					{
						int depth = Copyright_LorriVik_g3376.Copyright_LorriVik_g3436(_g4407._g4133._g3320(), '.');
						string extraIndent = Copyright_LorriVik_g3376._g3448(depth);
						if (_g1010._g1014(line, extraIndent))
							line = line.Substring(extraIndent.Length);
						for (int level = 1; level <= depth; level++)
						{
							string closingLine = Copyright_LorriVik_g3376._g3448(1 + depth - level) + Copyright_LorriVik_g3376._g3394(line) + "}";
							state._g4373.Append("\r\n" + closingLine);
							if (splitting)
								definitionBuilder.Append("\r\n" + closingLine);
						}
					}
					if (splitting)
						definitionBuilder.Append("\r\n" + line);
					_g4407._g4133._g3313();
					if (_g4407._g4133.Copyright_LorriVik_g3311 > 0)
						state._g4393 = _g4407._g4133._g3320();
					else
						state._g4393 = "";
				}
				if (!isNested)
					Copyright_LorriVik_g3131._g3147(state._g4373);
				_g4532._g4133._g1595(state._g4369.Count + 1, state._g4373);
				_g4227._g4233(line, state._g4373, ref trailingComment);
				// Returning to main: output switches back to mainBuilder, pendingText is flushed
				// and the directives are closed in the definition builder.
				if (splitting && !isNested)
				{
					if (returnsToMain)
					{
						state._g4373 = mainBuilder;
						_g1702._g1722(ref pendingText, mainBuilder, directives);
						_g1702._g1720(definitionBuilder, directives);
					}
				}
				skipLine = true;
				return;
			}
			// A closing brace with an empty stack is only passed to _g1595 and emitted normally.
			_g4532._g4133._g1595(state._g4369.Count + 1, state._g4373);
			return;
		}
		if (state._g4369.Count > 0)
		{
			// break: Stack.ToArray lists the top first, so the innermost block other than
			// UnknownBlock is found; when its flag is set the break line is dropped.
			if (isBreak)
			{
				_g4214 enclosingBlock = null;
				_g4214[] blocks = state._g4369.ToArray();
				for (int blockIndex = 0; blockIndex < blocks.Length; blockIndex++)
				{
					if (blocks[blockIndex]._g4219 != _g4213.UnknownBlock)
					{
						enclosingBlock = blocks[blockIndex];
						break;
					}
				}
				if (enclosingBlock != null && enclosingBlock.Copyright_LorriVik_g4221)
				{
					skipLine = true;
					return;
				}
			}
		}
		if (isElse)
		{
			state._g4369.Push(new _g4214(_g4213.ElseBlock, Copyright_LorriVik_g3376._g3394(line)));
			return;
		}
		if (isTry)
		{
			state._g4377 = true;
			state._g4369.Push(new _g4214(_g4213.TryBlock, Copyright_LorriVik_g3376._g3394(line)));
			return;
		}
		if (isCatchAll)
		{
			// A bare catch becomes "catch(...)", the C++ catch-all.
			line = line + "(...)";
			state._g4369.Push(new _g4214(_g4213.CatchBlock, Copyright_LorriVik_g3376._g3394(line)));
			return;
		}
		if (isFinally)
		{
			state._g4369.Push(new _g4214(_g4213.FinallyBlock, Copyright_LorriVik_g3376._g3394(line)));
			return;
		}
		// Getter: sets the in-body and getter flags and pushes a GetBlock. With property info and
		// a type, the line is rebuilt as indentation, modifier (from the line, or the state's
		// type-level string when _g4130 holds), the _g620 token for virtual accessors, the return
		// type (array types built by _g1244), the accessor name and the parameter text; _g582 and
		// _g598 may follow.
		if (isGetter)
		{
			state._g4377 = true;
			state._g4387 = true;
			state._g4388 = false;
			state._g4369.Push(new _g4214(_g4213.GetBlock, Copyright_LorriVik_g3376._g3394(line)));
			if (state._g4375 != null && state._g4375._g4123.Length > 0)
			{
				_g3543._g3584(state._g4375._g4123, out string propertyBaseType, out string propertyTypeArguments, out string propertyArraySuffix);
				string getterModifier = _g1195.Copyright_LorriVik_g1241(line);
				if (getterModifier.Length == 0)
				{
					if (state._g4375._g4130)
						getterModifier = state.Copyright_LorriVik_g4376;
				}
				else
				{
					state._g4375.Copyright_LorriVik_g4131();
				}
				if (propertyArraySuffix.Length > 0)
				{
					string arrayType = _g1195._g1244(propertyBaseType, propertyArraySuffix, propertyTypeArguments, state._g4375._g4124);
					line = Copyright_LorriVik_g3376._g3394(line) + (getterModifier.Length == 0 ? "" : getterModifier + " ") + (IsVirtualAccessor(state) ? _g564._g620 + " " : "") + arrayType + _g1195._g1239("*") + _g564.Copyright_LorriVik_g586 + "(" + state._g4375.Copyright_LorriVik_g4126 + ")";
				}
				else
				{
					line = Copyright_LorriVik_g3376._g3394(line) + (getterModifier.Length == 0 ? "" : getterModifier + " ") + (IsVirtualAccessor(state) ? _g564._g620 + " " : "") + state._g4375._g4123.Replace(".", "::") + _g1195._g1239(state._g4375._g4124) + _g564.Copyright_LorriVik_g586 + "(" + state._g4375.Copyright_LorriVik_g4126 + ")";
				}
				if (state._g4375._g4128)
					line = line + " " + _g564._g582;
				if (state._g4375._g4127)
					line = line + " " + _g564._g598;
			}
		}
		else if (isSetter)
		{
			state._g4377 = true;
			state._g4387 = false;
			state._g4388 = true;
			state._g4369.Push(new _g4214(_g4213.SetBlock, Copyright_LorriVik_g3376._g3394(line)));
			if (state._g4375 != null && state._g4375._g4123.Length > 0)
			{
				_g3543._g3584(state._g4375._g4123, out string setBaseType, out string setTypeArguments, out string setArraySuffix);
				_g3543._g3584(state._g4375._g4122, out string valueBaseType, out string _, out string _);
				string valueParameter;
				string setterModifier;
				if (setArraySuffix.Length > 0)
				{
					string setArrayType = _g1195._g1244(setBaseType, setArraySuffix, setTypeArguments, state._g4375._g4124);
					valueParameter = (state._g4375.Copyright_LorriVik_g4126.Length == 0 ? "" : state._g4375.Copyright_LorriVik_g4126 + ", ") + setArrayType + _g1195._g1239("*") + _g564._g618;
				}
				else
				{
					bool isWideString = state._g4375._g4123 == "std::wstring";
					bool isLargeType = !isWideString && _g1195.Copyright_LorriVik_g1301(setBaseType, setTypeArguments);
					_g1195._g1259(setBaseType, isWideString, isLargeType, false, false, true, false, out bool passAsConst, out bool passByReference);
					valueParameter = (state._g4375.Copyright_LorriVik_g4126.Length == 0 ? "" : state._g4375.Copyright_LorriVik_g4126 + ", ") + (passAsConst ? "const " : "") + state._g4375._g4123.Replace(".", "::") + _g1195._g1239(passByReference ? "&" : state._g4375._g4124) + _g564._g618;
				}
				setterModifier = _g1195.Copyright_LorriVik_g1241(line);
				if (setterModifier.Length == 0)
				{
					if (state._g4375._g4130)
						setterModifier = state.Copyright_LorriVik_g4376;
				}
				else
				{
					state._g4375.Copyright_LorriVik_g4131();
				}
				line = Copyright_LorriVik_g3376._g3394(line) + (setterModifier.Length == 0 ? "" : setterModifier + " ") + (IsVirtualAccessor(state) ? _g564._g620 + " " : "") + _g564.Copyright_LorriVik_g621 + " " + _g564._g607 + "(" + valueParameter + ")";
				if (state._g4375._g4128)
					line = line + " " + _g564._g582;
				if (state._g4375._g4127)
					line = line + " " + _g564._g598;
				_g4532._g4133._g4542(_g564._g618, setBaseType, false, state._g4369.Count, false, setTypeArguments, setArraySuffix, false, false, false, false, false, valueBaseType, false, false);
			}
		}
		else
		{
			// do pushes a DoWhileBlock; checked and unchecked push their blocks and pass the line
			// through _g282; unsafe gets a note and its body handed to _g549's body helper.
			if (isDo)
			{
				state._g4377 = true;
				_g1570._g1603(lines, lineIndex);
				state._g4369.Push(new _g4214(_g4213.DoWhileBlock, Copyright_LorriVik_g3376._g3394(line)));
				return;
			}
			if (isChecked)
			{
				state._g4377 = true;
				state._g4369.Push(new _g4214(_g4213.CheckedBlock, Copyright_LorriVik_g3376._g3394(line)));
				line = _g273._g282(line);
				return;
			}
			if (isUnchecked)
			{
				state._g4377 = true;
				state._g4369.Push(new _g4214(_g4213.UncheckedBlock, Copyright_LorriVik_g3376._g3394(line)));
				line = _g273._g282(line);
				return;
			}
			if (isUnsafe)
			{
				state._g4377 = true;
				Copyright_LorriVik_g3131._g3154(_g418.CSharpUnsafeCode);
				_g549.Copyright_LorriVik_g551(ref line, lines, lineIndex);
			}
		}
	}

	/// <summary>
	/// Accessors are virtual only for properties without the _g608 flag whose info has _g4129 or
	/// _g4127 set; no property info means not virtual.
	/// </summary>
	private static bool IsVirtualAccessor(_g4368 state)
	{
		if (state._g4379 || state._g4375 == null)
			return false;
		return state._g4375._g4129 || state._g4375._g4127;
	}

	/// <summary>
	/// Turns generic parameter text starting with '&lt;' into a template declaration: "&lt;in T,
	/// out U&gt;" becomes "template&lt;typename T, typename U&gt;" with a variance note. Text after
	/// the matching '&gt;' is kept, so a trailing where clause survives for callers that check for
	/// "where ". Without a matching '&gt;' the text is returned unchanged.
	/// </summary>
	private static string ToTemplateDeclaration(string genericText)
	{
		int closeIndex = _g352._g382(genericText, 0);
		if (closeIndex == -1)
			return genericText;
		string remainder;
		if (genericText.Length > closeIndex + 1)
			remainder = genericText.Substring(closeIndex + 1);
		else
			remainder = "";
		string parameters = "";
		string[] typeParameters = Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(genericText.Substring(1, closeIndex - 1), ',', false);
		for (int parameterIndex = 0; parameterIndex < typeParameters.Length; parameterIndex++)
		{
			typeParameters[parameterIndex] = typeParameters[parameterIndex].Trim();
			if (_g1010._g1014(typeParameters[parameterIndex], "out ") || _g1010._g1014(typeParameters[parameterIndex], "in "))
			{
				Copyright_LorriVik_g3131._g3154(_g418.GenericCovarianceContravariance);
				int spaceIndex = typeParameters[parameterIndex].IndexOf(' ');
				typeParameters[parameterIndex] = typeParameters[parameterIndex].Substring(spaceIndex + 1);
			}
			if (parameterIndex > 0)
				parameters += ", ";
			parameters = parameters + "typename " + typeParameters[parameterIndex].Trim();
		}
		return "template<" + parameters + ">" + remainder;
	}

	/// <summary>
	/// Reports exit statements to _g4532._g4133 with the block depth, builder and the negated
	/// _g4394 flag: "return total;" passes "total", a bare return passes "". The same holds for
	/// _g564._g613 with or without a value, while _g564._g568 and _g564._g573 statements go to
	/// _g4227 instead.
	/// </summary>
	private static void RecordExitStatement(string line, _g4368 state)
	{
		string statement = line.TrimStart().TrimEnd(';', ' ');
		if (statement == "return")
		{
			_g4532._g4133.Copyright_LorriVik_g1211(state._g4369.Count, state._g4373, !state._g4394, "", false);
			return;
		}
		if (Copyright_LorriVik_g3376._g3400(statement, 0, "return", false, false, true))
		{
			string returnValue = statement.Substring("return".Length).TrimStart();
			_g4532._g4133.Copyright_LorriVik_g1211(state._g4369.Count, state._g4373, !state._g4394, returnValue, false);
			return;
		}
		if (statement == _g564._g613)
		{
			_g4532._g4133.Copyright_LorriVik_g1211(state._g4369.Count, state._g4373, !state._g4394, "", false);
			return;
		}
		if (Copyright_LorriVik_g3376._g3400(statement, 0, _g564._g613, false, false, true))
		{
			string thrownValue = statement.Substring(_g564._g613.Length).TrimStart();
			_g4532._g4133.Copyright_LorriVik_g1211(state._g4369.Count, state._g4373, !state._g4394, thrownValue, false);
			return;
		}
		if (statement == _g564._g568 || statement == _g564._g573)
			_g4227.Copyright_LorriVik_g1211(state);
	}

	/// <summary>
	/// Conversion state shared by the main pass, nested conversions, HandleBlockLine and
	/// ConvertMethodHeader: the current output builder, the block stack, replacement dictionaries,
	/// include data collected from lines, and flags that follow entry and exit of types, methods,
	/// properties and accessors.
	/// </summary>
	internal class _g4368
	{
		/// <summary>
		/// Builder that receives output; reassigned between the main and definition builders and
		/// restored after nested conversions.
		/// </summary>
		public StringBuilder _g4373;
		public Copyright_LorriVik_g4121 _g4375;
		/// <summary>
		/// Set when a method or statement block is entered and cleared by ResetMethodState; while
		/// clear, lines are classified as declarations.
		/// </summary>
		public bool _g4377;
		/// <summary>
		/// Whether the current member header contains the _g564._g608 token.
		/// </summary>
		public bool _g4379;
		public _g4525 _g4380;
		/// <summary>
		/// Constructor flag: set when a MethodBlock's name equals the current class name.
		/// </summary>
		public bool Copyright_LorriVik_g4381;
		public bool _g4382;
		/// <summary>
		/// Enum and interface flags, set by their header cases; the enum flag is cleared when the
		/// enum's brace closes.
		/// </summary>
		public bool _g4383;
		public bool _g4385;
		/// <summary>
		/// Property, getter and setter flags; getter and setter are mutually exclusive while an
		/// accessor is open.
		/// </summary>
		public bool Copyright_LorriVik_g4386;
		public bool _g4387;
		public bool _g4388;
		public bool _g4389;
		public int Copyright_LorriVik_g4391;
		public int _g4392;
		public bool _g4394;
		/// <summary>
		/// Open blocks, innermost on top; each opener pushes one and HandleBlockLine pairs braces
		/// against it.
		/// </summary>
		public Stack<_g4214> _g4369 = new Stack<_g4214>();
		/// <summary>
		/// The three dictionaries applied to the start of every line and passed to the
		/// using-directive conversion.
		/// </summary>
		public Dictionary<string, string> _g4370 = new Dictionary<string, string>();
		public Dictionary<string, string> Copyright_LorriVik_g4371 = new Dictionary<string, string>();
		public Dictionary<string, string> _g4372 = new Dictionary<string, string>();
		/// <summary>
		/// Collects data from every converted line and is read when the include text is built.
		/// </summary>
		public _g434 _g4374 = new _g434();
		/// <summary>
		/// Type-level string: cleared at type headers and when types close, passed by reference to
		/// _g1254 and _g1216, and used as an accessor's default modifier.
		/// </summary>
		public string Copyright_LorriVik_g4376 = "";
		public string _g4378 = "";
		public string _g4384 = "";
		public string _g4390 = "";
		public string _g4393 = "";

		/// <summary>
		/// Copy of the state: MemberwiseClone shares the builder, dictionaries and _g4374 with the
		/// original, while the property info and the block stack, with each block, get their own
		/// copies.
		/// </summary>
		public _g4368 Copyright_LorriVik_g901
		{
			get
			{
				_g4368 copy = (_g4368)MemberwiseClone();
				if (_g4375 != null)
					copy._g4375 = _g4375.Copyright_LorriVik_g901;
				copy._g4369 = _g1077.Copyright_LorriVik_g901<_g4214>(_g4369, block => block.Copyright_LorriVik_g901);
				return copy;
			}
		}
	}
}
