/*
 * Converts C# source text into Python source text, one line at a time, over separate passes.
 * ConvertBlockLambdas either folds a brace-bodied lambda whose body is a single return into one
 * line or comments it out. ConvertMainPass walks the lines and keeps a stack of open blocks in a
 * ScopeModifiers object. It classifies each line and rewrites it through many helper converters,
 * often inserting lines ahead of the cursor or marking them "ignore". ConvertFinalPass does
 * token-level replacements and strips temporary markers. Nested conversions go through
 * ConvertFragment, which shares the caller's ScopeModifiers through a static stack, while the
 * outer pass resets the shared TypeContext, SymbolContext and ScopeTracker singletons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Static converter whose passes share the static scope stack and the singleton contexts, so
/// conversions must not run concurrently.
/// </summary>
internal static class PythonCodeConverter
{
	/// <summary>
	/// Marker text that ConvertFinalPass deletes from the whole output, so any name tagged with it
	/// during conversion loses the tag in the final Python.
	/// </summary>
	public const string TempPrivatePrefix = "tempDorbevoPrivatePrefix";
	/// <summary>
	/// Scopes pushed by ConvertFragment; ConvertMainPass reads the top entry only when it runs
	/// nested and the entry is not null.
	/// </summary>
	private static readonly Stack<ScopeModifiers> ScopeModifiersStack = new Stack<ScopeModifiers>();
	/// <summary>
	/// Mutable state of one main pass: the stack of open blocks, the open switch statements, the
	/// flags that choose how a line is classified, import aliases and which Python imports to
	/// prepend.
	/// </summary>
	internal class ScopeModifiers
	{
		/// <summary>
		/// Memberwise copy in which only Blocks and SwitchTargets are rebuilt element by element;
		/// the import dictionaries, EnumConverter and CurrentMethod remain shared references
		/// between the copy and the original.
		/// </summary>
		public ScopeModifiers Clone
		{
			get
			{
				ScopeModifiers copy = (ScopeModifiers) MemberwiseClone();
				copy.Blocks = StackCopier.Clone(Blocks, c => c.Clone);
				copy.SwitchTargets = StackCopier.Clone(SwitchTargets, s => s.Clone);
				return copy;
			}
		}
		/// <summary>
		/// Set by ConvertMethodDeclaration for plain method blocks and null otherwise; return
		/// statements are adapted through it, and EndMethod clears it.
		/// </summary>
		public MethodReturnInfo CurrentMethod;
		/// <summary>
		/// True inside method bodies and statement blocks; while true, lines are converted as
		/// statements by ConvertBlockStatement instead of being classified as declarations.
		/// </summary>
		public bool InCodeBlock;
		public bool IsStatic;
		/// <summary>
		/// Set when a void InitializeComponent method opens; it is passed to handler-statement
		/// detection and reset by EndMethod.
		/// </summary>
		public bool InInitializeComponent;
		/// <summary>
		/// Alias to namespace maps filled from using directives; the first mapping for a symbol
		/// wins, and both maps are applied to each line before conversion.
		/// </summary>
		public Dictionary<string, string> FromImports = new Dictionary<string, string>();
		public Dictionary<string, string> ModuleImports = new Dictionary<string, string>();
		/// <summary>
		/// Open blocks, innermost on top; the count drives the re-indentation of outer-pass lines
		/// and the scope level of local variables.
		/// </summary>
		public Stack<CodeBlock> Blocks = new Stack<CodeBlock>();
		/// <summary>
		/// One entry per open switch, pushed at the switch header and popped when the switch
		/// block's closing brace is reached.
		/// </summary>
		public Stack<SwitchTarget> SwitchTargets = new Stack<SwitchTarget>();
		public string CurrentMethodReturnType = "";
		/// <summary>
		/// Set at an interface header; while set and outside a code block, members take the
		/// interface branch of the line converter.
		/// </summary>
		public bool InInterface;
		/// <summary>
		/// Set when a static constructor becomes _static_initializer; EndMethod then emits one call
		/// to it and clears the flag.
		/// </summary>
		public bool HasStaticInitializer = false;
		/// <summary>
		/// Routes lines to EnumConverter from the enum header until the enum block's closing brace
		/// clears it.
		/// </summary>
		public bool InEnum;
		public EnumConverter EnumConverter = new EnumConverter();
		/// <summary>
		/// Set at each enum header; the outer pass then prepends "from enum import Enum".
		/// </summary>
		public bool NeedsEnumImport;
		public bool NeedsMathImport;  // True if the Math module is needed.
		public bool NeedsRandomImport;  // True if the Random class is used.
		public bool NeedsDateTimeImport;  // True if the DateTime module is needed.
	}
	/// <summary>
	/// Converts a code snippet as a nested main pass under the given scope. The push and pop sit in
	/// try/finally so the static stack stays balanced even when conversion throws. With a null
	/// scope the nested pass creates its own fresh state. Nested passes do not reset the shared
	/// contexts or prepend imports.
	/// </summary>
	public static string ConvertFragment(string code, bool inCodeBlock = true, ScopeModifiers scope = null, bool updateIndentation = false)
	{
		try
		{
			ScopeModifiersStack.Push(scope);
			// Passes an empty file name, so the nested pass is never treated as a whole file.
			return ConvertMainPass(code, true, updateIndentation, inCodeBlock, "");
		}
		finally
		{
			ScopeModifiersStack.Pop();
		}
	}
	/// <summary>
	/// Converts the lines of code into Python text and returns it joined with "\r\n". When isNested
	/// is false, the call resets the shared contexts, preprocesses the lines and prepends the
	/// needed imports. When isNested is true, it reuses the scope on top of the static stack if
	/// there is one. Per-line work happens in the local function ConvertLine, whose true result
	/// means the line produces no output.
	/// </summary>
	public static string ConvertMainPass(string code, bool isNested, bool updateIndentation, bool inCodeBlock, string fileName)
	{
		int startTicks = Environment.TickCount;
		System.Text.StringBuilder convertedLines = new System.Text.StringBuilder();
		ScopeModifiers currentScopeModifiers;
		// A nested pass with a scope works on the caller's own object, so blocks it opens or
		// closes remain visible to the caller afterwards.
		if (isNested == true && ScopeModifiersStack.Count > 0 && ScopeModifiersStack.Peek() != null)
			currentScopeModifiers = ScopeModifiersStack.Peek();
		else
		{
			currentScopeModifiers = new ScopeModifiers();
			currentScopeModifiers.InCodeBlock = inCodeBlock;
		}
		// Storage that the preprocessor directive handler receives to save and restore scopes and
		// type contexts across conditional branches.
		var tempCurrentScopeModifiers = new Stack<ScopeModifiers>();
		var tempBlocksStack = new Stack<TypeContext>();

		// Per-method counters passed to the symbol converters; EndMethod clears them when a
		// method's closing brace is reached.
		var variableCounts = new Dictionary<string, int>();
		var tempVariableCounts = new Dictionary<string, int>();

		// Filled from the current method header's ref and out parameters; they steer argument
		// rewriting and the helper classes added, and EndMethod clears them.
		var refParameters = new List<string>();
		var outParameters = new List<string>();

		// This list is edited while it is walked: steps insert lines after the cursor or overwrite
		// lines with "ignore", and the loop re-reads Count on every iteration so inserted lines
		// are converted too.
		var lines = new List<string>(CodeString.SplitLines(code));
		bool printAllPasses;
		// Only the outer pass resets the singletons; a nested pass skipping this keeps the
		// surrounding file's type and symbol state intact.
		if (! isNested)
		{
			TypeContext.Instance.Reset();
			TypeContext.Instance.SetFileName(fileName);
			ScopeTracker.Reset();
			ScopeTracker.ResetTypeScope();
			ScopeTracker.ResetMethodScope();
			LinePreprocessor.Prepare(lines);
			// Inserts a synthetic "public void __init__()" with braces at the top of the list. For
			// example, insertIndex goes from -1 to 0 for the header and to 1 for "{".
			// InsertInitializerStatements takes the index by ref before the closing brace is
			// placed. InCodeBlock is cleared so the inserted header is classified as a method.
			if (App.ConvertGlobalCode && Initializers.HasGlobalInitializers)
			{
				currentScopeModifiers.InCodeBlock = false;
				int insertIndex = - 1;
				insertIndex++;
				lines.Insert(insertIndex, PythonSyntax.Indent + "public void __init__()");
				insertIndex++;
				lines.Insert(insertIndex, PythonSyntax.Indent + "{");
				Initializers.InsertInitializerStatements(lines, ref insertIndex, PythonSyntax.Indent + PythonSyntax.Indent);
				insertIndex++;
				lines.Insert(insertIndex, PythonSyntax.Indent + "}");
			}
		}
		printAllPasses = DebugOutput.PrintAllPasses;
		// The cursor starts at -1 and is advanced at the top of the try block, so every "continue"
		// still moves to the next line.
		int i = - 1;
		while (i < lines.Count - 1)
		{
			// A cancelled conversion discards all partial output.
			if (App.Cancelled)
			{
				return "";
			}

			// The outer pass starts each line with no pending conversion notes; a nested pass
			// leaves them for its caller to flush.
			if (! isNested)
			{
				ConversionComments.Clear();
			}

			string commentPart = "";
			string attributeCodePart = "";
			bool isDeclaration = false;
			bool isStaticConstructor = false;
			bool foundLocalFunction = false;
			bool isDoWhileCondition = false;
			bool isDoWhileEnd = false;
			// Filled by the do-while end conversion with a statement that must follow the
			// converted line; it is converted as its own fragment after the line is appended.
			string delayedStatementLine = "";
			// Set inside ConvertLine when cancellation is seen in the middle of a line, so the
			// loop can return an empty result.
			bool cancelled = false;

			try
			{
				i++;
				int currentLineIndex = i;
				string line = lines[i].TrimEnd('\r');  // For text read from a file under Linux.

				// Lines overwritten with this marker by earlier steps or passes are dropped
				// without output.
				if (line == "ignore")
				{
					continue;
				}

				if (! isNested)
				{
					App.CurrentLine = line;
				}
				if (printAllPasses)
				{
					DebugOutput.PrintLine(line, "MainPass", fileName, isNested);
				}

				if (! isNested || updateIndentation)
				{
					CodeString.CurrentIndentation = CodeString.GetIndentation(line);
				}
				// Outer-pass code lines are re-indented from the block depth, not from the source;
				// with two open blocks a line gets IndentationFor(2) as its prefix. Directive
				// lines keep their own indentation.
				if (! isNested && (line.Trim().Length > 0) && ! CodeString.StartsWithKeyword(line, 0, '#', true))
				{
					line = CodeString.IndentationFor(currentScopeModifiers.Blocks.Count) + line.TrimStart();
				}

				// Returns true when the line is not to be added to the output.
				bool ConvertLine()
				{
					// Lines already "pass" or already a comment are emitted unchanged.
					if (line.TrimStart() == "pass" || CodeString.StartsWithKeyword(line, 0, Comments.Marker, true, true, true))
						return false;

					// The directive handler may replace the current scope object, which is why the
					// scope is passed by ref.
					if (CodeString.StartsWithKeyword(line, 0, '#', true))
					{
						bool removeDirective;
						ConvertPreprocessorDirective(ref line, ref currentScopeModifiers, lines, i, tempCurrentScopeModifiers, tempBlocksStack, out removeDirective);
						return removeDirective;
					}

					if (line.Trim().Length == 0)
						return false;

					// A fixed statement keeps its header text but pushes a FixedBlock, so its
					// closing brace pops a matching entry.
					if (StringMethods.StartsWith(StringMethods.RemoveWhitespace(line), "fixed("))
					{
						currentScopeModifiers.InCodeBlock = true;
						currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.FixedBlock, CodeString.GetIndentation(line)));
						ConversionComments.Add(CommentType.NoEquivalentToFixedBlocks);
						return false;
					}
					if (CodeString.StartsWithKeyword(line, 0, "extern alias", true, true, true))
					{
						ConversionComments.Add(CommentType.NoEquivalentToExternAlias);
						return false;
					}

					// The trailing comment is split off so the converters see only code; it is
					// re-attached after conversion.
					ScopeTracker.ResetScopeLevel();
					Comments.SplitOff(ref line, out commentPart);

					SymbolContext.Instance.ApplyImports(ref line, currentScopeModifiers.FromImports);
					SymbolContext.Instance.ApplyImports(ref line, currentScopeModifiers.ModuleImports);

					// From here the line is normalized before classification; single-statement
					// blocks are handled this way only outside code blocks.
					StatementAdjuster.PrepareLine(ref line, lines, i, ref commentPart);
					if (! currentScopeModifiers.InCodeBlock)
					{
						ControlStatements.ConvertSingleStatementBlock(ref line, out bool _);
					}

					StatementConverter.PreprocessStatement(ref line, convertedLines, lines, i, currentScopeModifiers);

					// Attribute text is moved into attributeCodePart. The pending note is flushed
					// right away so it appears before the declaration. A line that held only
					// attributes is emitted as an empty line.
					if (CodeString.StartsWithKeyword(line, 0, '[', true))
					{
						App.CurrentStatement = line;

						StatementConverter.ConvertAttributes(ref line, out attributeCodePart);
						if (attributeCodePart.Length > 0)
						{
							ConversionComments.Add(CommentType.Attributes);
							ConversionComments.AppendTo(convertedLines);
							ConversionComments.Clear();
						}
						if (line.Trim().Length == 0)
							return false;
					}
					else if (! isNested)
					{
						// Records the statement before conversion for error reports; later steps
						// also read it back, such as Main detection and switch comment-out.
						App.CurrentStatement = line;  // For error reporting.
					}
					StatementAdjuster.RemoveTrackingVariables(ref line);

					bool isBlockKeyword;
					bool skipLine;
					// Braces and block keywords such as try, else and do are handled here;
					// skipLine means the line produces no output, and isBlockKeyword means the
					// line is already finished.
					ConvertBlockKeyword(ref line, currentScopeModifiers, out isBlockKeyword, out skipLine, isNested, convertedLines, lines, i, ref currentLineIndex, refParameters, outParameters, variableCounts, tempVariableCounts, ref commentPart);
					if (skipLine)
						return true;
					if (isBlockKeyword)
						return false;

					bool endsWithSemicolon = StringMethods.EndsWith(line, ';');
					// A lone ";" becomes "pass" inside code, because Python needs a statement
					// there, and becomes a blank line elsewhere.
					if (endsWithSemicolon && line.Trim() == ";")
					{
						if (currentScopeModifiers.InCodeBlock)
						{
							line = CodeString.GetIndentation(line) + "pass";
						}
						else
						{
							line = "";
						}
						return false;
					}

					bool treatAsField = false;
					bool treatAsMethodHeader = false;
					bool treatAsAutoProperty = false;

					// Enum members are converted by EnumConverter, which may suppress the line;
					// otherwise the line falls through to normal classification.
					if (currentScopeModifiers.InEnum == true)
					{
						bool skipEnumLine;
						currentScopeModifiers.EnumConverter.ConvertLine(ref line, currentScopeModifiers, convertedLines, lines, i, ref commentPart, out skipEnumLine);
						if (skipEnumLine)
							return true;
					}
					else if (currentScopeModifiers.InInterface == true && currentScopeModifiers.InCodeBlock == false)
					{
						// Interface members outside a body: fields are converted like class
						// fields, and method headers go through the class method path; other
						// members are handled below.
						line = line.TrimEnd();
						LineType interfaceLineType = CodeLine.GetLineType(line, BraceLines.BlockFollows(line, lines, i), "");

						if (interfaceLineType == LineType.FieldDeclaration)
						{
							StatementAdjuster.ConvertInterfaceField(ref line);
							StatementConverter.ConvertFieldDeclaration(ref line, false, lines, ref currentLineIndex, out bool _);
							treatAsField = true;
						}
						else if (interfaceLineType == LineType.MethodHeader)
						{
							// A header without an access modifier gets "public " added so
							// ConvertMethodDeclaration accepts it; the modifier is removed again
							// after conversion.
							if (CodeLine.GetAccessModifier(line).Length == 0)
							{
								line = CodeString.GetIndentation(line) + Keywords.Public + " " + line.TrimStart();
							}
							bool skipMethodLine;
							bool methodLineDone;
							ConvertMethodDeclaration(ref line, currentScopeModifiers, convertedLines, lines, i, refParameters, outParameters, out bool _, out skipMethodLine, out methodLineDone);
							if (skipMethodLine)
								return true;
							if (methodLineDone)
								return false;

							line = CodeString.ReplaceKeyword(line, Keywords.Public + " ", "", false, true);
							treatAsMethodHeader = true;
						}
						else
						{
							// Members that cannot be expressed are commented out in place, with a
							// note for events, tuple returns and unsupported return types.
							if (CodeLine.HasUnsupportedFeature(line))
							{
								line = Comments.CommentOut(line);
								return false;
							}
							if (CodeLine.IsEventDeclaration(line))
							{
								line = Comments.CommentOut(line);
								ConversionComments.Add(CommentType.EventCannotBeConvertedToPython);
								return false;
							}
							if (CodeLine.IsTupleReturningMethod(line))
							{
								ConversionComments.Add(CommentType.TupleReturningMethod);
								line = Comments.CommentOut(line);
								return false;
							}
							if (CodeLine.HasUnsupportedReturnType(line))
							{
								ConversionComments.Add(CommentType.UnsupportedReturnType);
								line = Comments.CommentOut(line);
								return false;
							}

							// The saved line brackets the header conversion so the type context
							// can refer to the original header while it runs.
							TypeContext.Instance.SaveLine(line);
							string lineSansMethodModifiers = CodeLine.GetSansMethodModifiers(line);

							BlockType interfaceBlockType;
							StatementConverter.ConvertMethodHeader(ref line, lineSansMethodModifiers, TypeContext.Instance.GetCurrentTypeName(), true, false, false, false, refParameters, outParameters, out interfaceBlockType, convertedLines, lines, i, false, out isStaticConstructor, out bool _, out currentScopeModifiers.CurrentMethodReturnType, out MethodDeclarationInfo _, false);
							TypeContext.Instance.ClearSavedLine();
							string newLineSansMethodModifiers;
							// The rename targets "name(" so that only the member's declaration
							// form is replaced, not other text equal to the name.
							if (interfaceBlockType != BlockType.PropertyBlock && SymbolContext.Instance.TryGetRenamedMember(out newLineSansMethodModifiers))
							{
								line = CodeString.ReplaceKeyword(line, lineSansMethodModifiers + "(", newLineSansMethodModifiers + "(", false, true);
							}

							// Property headers are consumed here; their accessors are handled
							// elsewhere, so nothing is emitted for the header line.
							if (interfaceBlockType == BlockType.PropertyBlock)
							{
								return true;
							}
							// Adds the instance parameter: "f()" becomes "f(self)" and "f(x)"
							// becomes "f(self, x)".
							int indexOfParen = line.IndexOf('(');
							if (indexOfParen > - 1)
							{
								if (CodeString.NextNonSpaceChar(line, indexOfParen + 1) == ')')
								{
									line = line.Insert(indexOfParen + 1, "self");
								}
								else
								{
									line = line.Insert(indexOfParen + 1, "self, ");
								}
							}

							if (interfaceLineType == LineType.AutomaticProperty)
								treatAsAutoProperty = true;
							else
								treatAsMethodHeader = true;
						}
					}

					// Interface handling fixes the line type directly; otherwise the line is
					// classified here.
					LineType lineType;
					if (treatAsField)
						lineType = LineType.FieldDeclaration;
					else if (treatAsMethodHeader)
						lineType = LineType.MethodHeader;
					else if (treatAsAutoProperty)
						lineType = LineType.AutomaticProperty;
					else
					{
						line = line.TrimEnd();
						StatementAdjuster.StandardizeBackslashes(ref line);
						ConvertLambdaParameters(ref line, currentScopeModifiers);
						// Inside a code block every line is a statement, so classification is
						// skipped and it is converted as LineType.Other.
						if (currentScopeModifiers.InCodeBlock || line.Trim().Length == 0)
						{
							lineType = LineType.Other;
							StatementConverter.ConvertBlockStatement(ref line, lines, ref currentLineIndex, convertedLines, currentScopeModifiers, isNested);
						}
						else
						{
							bool blockFollows = BraceLines.BlockFollows(line + (endsWithSemicolon ? ";" : ""), lines, i);

							// Classification depends on whether a braced block follows and on the
							// current type name, which helps identify constructors and similar
							// headers.
							lineType = CodeLine.GetLineType(line, blockFollows, TypeContext.Instance.GetCurrentTypeName());

							// An auto-property may span several lines; JoinAutoProperty merges
							// them and may change the line type.
							if (lineType == LineType.AutomaticProperty)
								PropertyHelper.JoinAutoProperty(ref line, ref lineType, TypeContext.Instance.AutoPropertyNames);

							switch (lineType)
							{
							// Partial method definitions are kept only as comments, with a note.
							case LineType.PartialMethodDefinition:
								ConversionComments.Add(CommentType.PartialMethods);
								line = Comments.CommentOut(line);
								if (CodeLine.HasUnsupportedFeature(line))
								{
									return false;
								}
								break;
							// Abstract members are converted like interface members: header
							// conversion, optional rename, removal of "abstract" and insertion of
							// self. A property block produces no output.
							case LineType.AbstractMethodHeader:
								if (CodeLine.IsTupleReturningMethod(line))
								{
									ConversionComments.Add(CommentType.TupleReturningMethod);
									line = Comments.CommentOut(line);
									return false;
								}
								if (CodeLine.HasUnsupportedReturnType(line))
								{
									ConversionComments.Add(CommentType.UnsupportedReturnType);
									line = Comments.CommentOut(line);
									return false;
								}
								if (CodeLine.HasUnsupportedFeature(line))
								{
									line = Comments.CommentOut(line);
									return false;
								}

								TypeContext.Instance.SaveLine(line);
								string lineSansMethodModifiers0 = CodeLine.GetSansMethodModifiers(line);

								BlockType abstractBlockType;
								StatementConverter.ConvertMethodHeader(ref line, lineSansMethodModifiers0, TypeContext.Instance.GetCurrentTypeName(), false, true, false, false, refParameters, outParameters, out abstractBlockType, convertedLines, lines, i, false, out isStaticConstructor, out bool _, out currentScopeModifiers.CurrentMethodReturnType, out MethodDeclarationInfo _, false);
								string modifiedLineSansMethodModifiers;
								if (abstractBlockType != BlockType.PropertyBlock && SymbolContext.Instance.TryGetRenamedMember(out modifiedLineSansMethodModifiers))
								{
									line = CodeString.ReplaceKeyword(line, lineSansMethodModifiers0 + "(", modifiedLineSansMethodModifiers + "(", false, true);
								}
								line = CodeString.ReplaceKeyword(line, "abstract ", "", false, true);
								int abstractIndexOfParen = line.IndexOf('(');
								if (abstractIndexOfParen > - 1)
								{
									if (CodeString.NextNonSpaceChar(line, abstractIndexOfParen + 1) == ')')
									{
										line = line.Insert(abstractIndexOfParen + 1, "self");
									}
									else
									{
										line = line.Insert(abstractIndexOfParen + 1, "self, ");
									}
								}
								TypeContext.Instance.ClearSavedLine();
								if (abstractBlockType == BlockType.PropertyBlock)
								{
									return true;
								}

								break;
							// The property conversion writes its output directly into
							// convertedLines, so the notes are flushed there and the line itself
							// is suppressed.
							case LineType.AutomaticProperty:
								if (CodeLine.HasUnsupportedFeature(line))
								{
									line = Comments.CommentOut(line);
									return false;
								}

								string lineSansMethodModifiers1 = CodeLine.GetSansMethodModifiers(line);
								BlockType propertyBlockType;
								StatementConverter.ConvertMethodHeader(ref line, lineSansMethodModifiers1, TypeContext.Instance.GetCurrentTypeName(), false, false, true, false, refParameters, outParameters, out propertyBlockType, convertedLines, lines, i, false, out isStaticConstructor, out bool _, out currentScopeModifiers.CurrentMethodReturnType, out MethodDeclarationInfo _, false);

								ConversionComments.AppendTo(convertedLines);
								return true;
							// External native method declarations are commented out with a note
							// about unmanaged DLL access.
							case LineType.APIDeclaration:
								line = Comments.CommentOut(line);
								ConversionComments.Add(CommentType.UnmanagedDLLAccess);
								return false;
							// A delegate type becomes a Python class that stores the target method
							// and an optional instance. Its invoke calls the method directly when
							// the instance is None and passes the instance first otherwise. If no
							// delegate info is found, the line is emitted unchanged.
							case LineType.DelegateDeclaration:
								if (CodeLine.HasUnsupportedFeature(line))
								{
									line = Comments.CommentOut(line);
									return false;
								}

								string lineClassName = CodeLine.GetDelegateClassName(line);
								string delegateTypeParameters = CodeLine.GetDelegateTypeParameters(line);
								DelegateInfo delegateInfo = SymbolContext.Instance.GetDelegateInfo(lineClassName, TypeArguments.Split(delegateTypeParameters));
								if (delegateInfo == null)
								{
									return false;
								}
								string currentScopePrefix = CodeString.GetIndentation(line);
								// All leading '(' and trailing ')' characters are trimmed, so a
								// list such as "(a, b)" yields "a, b" for the generated invoke and
								// call lines.
								string unadornedParameterListWithParens = delegateInfo.ParameterList.TrimStart('(').TrimEnd(')');
								convertedLines.Append("\r\n" + currentScopePrefix + "class " + lineClassName + ":");
								convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + "def __init__(self, method, instance):");
								convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + "self._method = method");
								convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + "self._instance = instance");
								convertedLines.Append("\r\n");
								if (unadornedParameterListWithParens.Length > 0)
								{
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + "def invoke(self, " + unadornedParameterListWithParens + "):");
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + "if self._instance is None:");
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + PythonSyntax.Indent + "self._method(" + unadornedParameterListWithParens + ")");
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + "else:");
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + PythonSyntax.Indent + "self._method(self._instance, " + unadornedParameterListWithParens + ")");
								}
								else
								{
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + "def invoke(self):");
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + "if self._instance is None:");
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + PythonSyntax.Indent + "self._method()");
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + "else:");
									convertedLines.Append("\r\n" + currentScopePrefix + PythonSyntax.Indent + PythonSyntax.Indent + PythonSyntax.Indent + "self._method(self._instance)");
								}
								return true;
							// A tuple-returning method is commented out together with its whole
							// block; an unsupported return type comments out the block when one
							// follows and the single line otherwise.
							case LineType.MethodHeader:
								if (CodeLine.IsTupleReturningMethod(line))
								{
									BraceLines.CommentOutBlock(ref line, lines, i);
									ConversionComments.Add(CommentType.TupleReturningMethod);
									return false;
								}
								if (CodeLine.HasUnsupportedReturnType(line))
								{
									if (blockFollows)
									{
										BraceLines.CommentOutBlock(ref line, lines, i);
									}
									else
										line = Comments.CommentOut(line);
									ConversionComments.Add(CommentType.UnsupportedReturnType);
									return false;
								}

								bool skipMethod;
								bool methodDone;
								ConvertMethodDeclaration(ref line, currentScopeModifiers, convertedLines, lines, i, refParameters, outParameters, out isStaticConstructor, out skipMethod, out methodDone);
								if (skipMethod)
									return true;
								if (methodDone)
									return false;
								break;
							// A class header resets the type scope, converts the header, pushes a
							// ClassBlock and registers the type. Initializer members are inserted
							// before the opening brace is removed, because
							// AddInitializerConstructor requires the brace line to still start
							// with '{'.
							case LineType.ClassHeader:
								ScopeTracker.ResetTypeScope();
								if (CodeLine.HasUnsupportedFeature(line))
								{
									BraceLines.CommentOutBlock(ref line, lines, i);
									return false;
								}

								string lineClassName_0 = CodeLine.GetClassName(line);
								List<string> classTypeParameters;
								Dictionary<string, List<string>> classConstraints;
								TypeArguments.GetTypeParameters(line, out classTypeParameters, out classConstraints);
								bool classIsStatic = CodeString.IndexOfKeyword(line, Keywords.Static, 0, true) > - 1;
								string baseTypeName2;
								int baseTypeIndex;
								bool hasBaseType;
								bool subclassesDelegate;
								List<string> listTypeArguments2;
								StatementConverter.ConvertClassHeader(ref line, lineClassName_0, out baseTypeName2, out baseTypeIndex, out hasBaseType, out subclassesDelegate, out listTypeArguments2);
								currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.ClassBlock, CodeString.GetIndentation(line)));
								int countTypeParams = classTypeParameters == null ? 0 : classTypeParameters.Count;
								string currentNamespacePrefix = TypeContext.Instance.CurrentNamespace;
								// Fully qualified name used to look up implemented interfaces; for
								// example, namespace "A.B" and class "C" give "A.B.C".
								string fq = currentNamespacePrefix.Length == 0 ? lineClassName_0 : currentNamespacePrefix + "." + lineClassName_0;
								var implementedInterfaces = new HashSet<InterfaceInfo>();
								SymbolContext.Instance.AddImplementedInterfaces(fq, countTypeParams, implementedInterfaces);
								string processedBaseTypeName, processedTypeArguments;
								CodeAnalysis.SplitBaseType(baseTypeName2, out processedBaseTypeName, out processedTypeArguments);
								TypeContext.Instance.AddType(lineClassName_0, classTypeParameters, classConstraints, TypeKind.ClassType, countTypeParams, false, classIsStatic, subclassesDelegate, listTypeArguments2, implementedInterfaces);
								TypeContext.Instance.SetBaseType(processedBaseTypeName, processedTypeArguments);
								TypeContext.Instance.AddBaseType(processedBaseTypeName, TypeArguments.Split(processedTypeArguments));
								TypeContext.Instance.AddImplementedTypes(listTypeArguments2);
								AddInitializerConstructor(line, lines, i);
								BlockHelper.RemoveOpeningBrace(lines, i);
								break;
							// Structs follow the class path but are registered with the namespace
							// depth and the struct type kind.
							case LineType.StructureHeader:
								ScopeTracker.ResetTypeScope();
								if (CodeLine.HasUnsupportedFeature(line))
								{
									BraceLines.CommentOutBlock(ref line, lines, i);
									return false;
								}

								string lineClassName_1 = CodeLine.GetStructName(line);
								List<string> structTypeParameters;
								Dictionary<string, List<string>> structConstraints;
								TypeArguments.GetTypeParameters(line, out structTypeParameters, out structConstraints);
								bool structHasBaseType;
								List<string> listTypeArguments3;
								StatementConverter.ConvertStructHeader(ref line, lineClassName_1, out structHasBaseType, out listTypeArguments3);
								currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.StructBlock, CodeString.GetIndentation(line)));

								int currentNamespaceIndentation;
								currentNamespaceIndentation = TypeContext.Instance.NamespaceDepth;
								TypeContext.Instance.AddType(lineClassName_1, structTypeParameters, structConstraints, TypeKind.DotNetStructType, currentNamespaceIndentation, true, false, true, listTypeArguments3, new HashSet<InterfaceInfo>());

								TypeContext.Instance.AddImplementedTypes(listTypeArguments3);
								AddInitializerConstructor(line, lines, i);
								BlockHelper.RemoveOpeningBrace(lines, i);
								break;
							// The interface flag is set before its members arrive; the header is
							// rewritten so that "interface" becomes "class".
							case LineType.InterfaceHeader:
								if (CodeLine.HasUnsupportedFeature(line))
								{
									BraceLines.CommentOutBlock(ref line, lines, i);
									return false;
								}

								List<string> interfaceTypeParameters;
								Dictionary<string, List<string>> interfaceConstraints;
								TypeArguments.GetTypeParameters(line, out interfaceTypeParameters, out interfaceConstraints);
								currentScopeModifiers.InInterface = true;
								string lineInterfaceName = CodeLine.GetInterfaceName(line);
								List<string> baseInterfaces;
								StatementConverter.ConvertInterfaceHeader(ref line, lineInterfaceName, out baseInterfaces);
								TypeContext.Instance.AddType(lineInterfaceName, interfaceTypeParameters, interfaceConstraints, TypeKind.InterfaceType, 0, false, false, true, null, new HashSet<InterfaceInfo>());
								line = CodeString.ReplaceKeyword(line, "interface", "class", false, true);
								currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.InterfaceBlock, CodeString.GetIndentation(line)));
								BlockHelper.RemoveOpeningBrace(lines, i);
								break;
							// Records are not converted; the header and any following block become
							// comments.
							case LineType.RecordHeader:
								ConversionComments.Add(CommentType.RecordsNotConverted);
								if (blockFollows)
								{
									BraceLines.CommentOutBlock(ref line, lines, i);
									return false;
								}
								line = Comments.CommentOut(line);
								return false;
							// The enum header hands all later lines to EnumConverter until the
							// enum's closing brace.
							case LineType.EnumHeader:
								currentScopeModifiers.InEnum = true;
								currentScopeModifiers.NeedsEnumImport = true;
								currentScopeModifiers.EnumConverter.Begin(ref line, currentScopeModifiers);
								break;
							case LineType.EventDeclaration:
								line = Comments.CommentOut(line);
								ConversionComments.Add(CommentType.EventCannotBeConvertedToPython);
								return false;
							// An event with explicit accessors is commented out together with its
							// whole block.
							case LineType.ExplicitEventHeader:
								ConversionComments.Add(CommentType.EventCannotBeConvertedToPython);
								BraceLines.CommentOutBlock(ref line, lines, i);
								return false;
							case LineType.FieldDeclaration:
								if (CodeLine.HasUnsupportedFeature(line))
								{
									line = Comments.CommentOut(line);
									return false;
								}
								// A fixed-size buffer field, detected by "fixed" plus a trailing
								// ']', only gets a note and is emitted as written.
								if (CodeString.IndexOfKeyword(line, "fixed", 0, true) > - 1 && StringMethods.EndsWith(line.TrimEnd(';', ' '), ']'))
								{
									ConversionComments.Add(CommentType.FixedSizeBuffers);
									return false;
								}
								StatementAdjuster.ConvertAssignments(ref line, out bool _);
								isDeclaration = true;

								bool skipField;
								StatementConverter.ConvertFieldDeclaration(ref line, false, lines, ref currentLineIndex, out skipField);
								if (skipField)
									return true;

								break;
							// Using directives record alias mappings for later lines. Directives
							// for System, System.* or Microsoft.* are dropped from the output; for
							// example, "System.Text" is dropped while "Foo.Bar" is emitted in
							// converted form.
							case LineType.UsingDirective:
								string namespace_0;
								string symbol;
								bool isFromStatement;
								bool skipUsing;
								StatementConverter.ConvertUsingDirective(ref line, out namespace_0, out symbol, out isFromStatement, out skipUsing);
								if (skipUsing)
									return true;

								if (symbol.Length > 0)
								{
									if (isFromStatement)
									{
										if (! currentScopeModifiers.FromImports.ContainsKey(symbol))
											currentScopeModifiers.FromImports.Add(symbol, namespace_0);
									}
									else if (! currentScopeModifiers.ModuleImports.ContainsKey(symbol))
										currentScopeModifiers.ModuleImports.Add(symbol, namespace_0);
								}

								if (namespace_0 == "System" || StringMethods.StartsWith(namespace_0, "System.") || StringMethods.StartsWith(namespace_0, "Microsoft."))
								{
									return true;
								}
								return false;
							// A dotted namespace is split into nested single-name namespaces. For
							// "A.B", "namespace A", "{", "namespace B" and "{" are inserted before
							// the original brace, and two "}" lines before the original closing
							// brace. Then both original braces are removed, the later index first
							// so the earlier index stays valid. The header line itself is dropped.
							case LineType.NamespaceStatement:
								string nameSpaceName = CodeLine.GetNamespaceName(line);
								if (nameSpaceName.IndexOf('.') > - 1)
								{
									int j = CodeAnalysis.NextCodeLineIndex(lines, i + 1, true);
									if (j > - 1 && CodeString.StartsWithKeyword(lines[j], 0, '{', true))
									{
										int k = BraceLines.FindClosingBrace(lines, j);
										if (k > - 1)
										{
											var namespaceComponents = new List<string>();
											int i2 = - 1;
											var tempNamespaceVar = nameSpaceName;

											while ((i2 = tempNamespaceVar.IndexOf('.', 0)) > - 1)
											{
												namespaceComponents.Add(tempNamespaceVar.Substring(0, i2));
												tempNamespaceVar = tempNamespaceVar.Substring(i2 + 1);
											}
											namespaceComponents.Add(tempNamespaceVar);

											foreach (string namespaceComponent in namespaceComponents)
											{
												lines.Insert(j, "namespace " + namespaceComponent);
												j++;
												k++;
												lines.Insert(j, "{");
												j++;
												k++;
												lines.Insert(k, "}");
												k++;
											}
											lines.RemoveAt(k);
											lines.RemoveAt(j);
										}
									}
									return true;
								}
								// A simple namespace becomes a Python class with an explanatory
								// trailing comment, and a NamespaceBlock is pushed so its closing
								// brace is matched.
								currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.NamespaceBlock, CodeString.GetIndentation(line)));
								TypeContext.Instance.EnterNamespace(nameSpaceName);
								line = CodeString.GetIndentation(line) + "class " + nameSpaceName + ":";
								BlockHelper.RemoveOpeningBrace(lines, i);
								commentPart = "this class replaces the original namespace '" + nameSpaceName + "'";
								if (App.ConvertGlobalCode) GlobalCode.AddNamespace(nameSpaceName);
								return false;
							} // switch (lineType)
						}
					}

					// Expression-level rewrites shared by statements and field initializers.
					if (lineType is LineType.Other or LineType.FieldDeclaration)
					{
						StatementAdjuster.ConvertCasts(ref line);
						StatementConverter.ConvertSpecialOperators(ref line);
						int iPos = - 1;
						while ((iPos = CodeString.IndexOfKeyword(line, "sizeof(", iPos + 1, true)) > - 1)
						{
							if (App.Cancelled)
							{
								cancelled = true;
								return true;
							}
						}
						if (CodeString.IndexOfKeyword(line, "sizeof", 0, true) > - 1)
							ConversionComments.Add(CommentType.NoEquivalentToSizeOf);
						BlockHelper.ConvertTypeOf(ref line);
					}
					// Statement-only rewrites, starting with control-flow headers, each of which
					// pushes the block that its closing brace will later pop.
					if (lineType == LineType.Other)
					{
						StatementAdjuster.ConvertPrefixOperators(ref line);
						CodeLine.ConvertStatementSyntax(ref line);
						bool isTupleDeclaration = false;
						bool isLocalDeclaration;
						// A line counts as a local declaration only inside a code block.
						if (currentScopeModifiers.InCodeBlock && CodeAnalysis.IsLocalVariableDeclaration(line, out isTupleDeclaration))
							isLocalDeclaration = true;
						else
							isLocalDeclaration = false;
						SymbolContext.Instance.ConvertAwait(ref line, isLocalDeclaration);
						StatementAdjuster.ConvertAssignments(ref line, out bool _);
						bool isAwaitForEach;
						bool isWhileStatement;
						if (isLocalDeclaration)
						{
							isDeclaration = true;

							// Tuple declarations are left as written, with a note.
							if (isTupleDeclaration)
							{
								ConversionComments.Add(CommentType.TupleVariable);
								return false;
							}

							StatementConverter.ConvertLocalDeclaration(ref line, lines, ref currentLineIndex, currentScopeModifiers.Blocks.Count);
						}
						else if (ControlStatements.IsIfStatement(line))
						{
							// An if header has its parentheses removed and gets a colon. Braces
							// are first added around a single-statement body, so a closing brace
							// always exists to pop the IfBlock.
							currentScopeModifiers.InCodeBlock = true;
							ControlStatements.AddBracesForSingleStatement(lines, i);
							BlockHelper.RemoveConditionParentheses(ref line);
							line = line + ":";
							BlockHelper.RemoveOpeningBrace(lines, i);
							currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.IfBlock, CodeString.GetIndentation(line)));
						}
						else if (ControlStatements.IsElseIfStatement(line))
						{
							currentScopeModifiers.InCodeBlock = true;
							// "else if" becomes "elif" before the colon is added.
							line = CodeString.ReplaceAll(line, "else if", "elif", false, false, true);
							BlockHelper.RemoveConditionParentheses(ref line);
							line = line + ":";
							BlockHelper.RemoveOpeningBrace(lines, i);
							currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.ElseIfBlock, CodeString.GetIndentation(line)));
						}
						else if (ControlStatements.IsForStatement(line))
						{
							// The for header is analysed. Either it becomes a range loop, or it
							// becomes a while loop that ConvertForToWhile emits with its
							// initializer.
							currentScopeModifiers.InCodeBlock = true;
							ControlStatements.AddBracesForSingleStatement(lines, i);
							string initializer;
							string condition;
							string iterator;
							ControlStatements.ParseForStatement(line, out initializer, out condition, out iterator);
							bool isWhileLoop;
							string rangeEnd;
							string step;
							string loopVariable;
							string rangeStart;
							string loopVariableType;
							BlockHelper.AnalyzeForLoop(initializer, condition, iterator, lines, i, out isWhileLoop, out rangeEnd, out step, out loopVariable, out rangeStart, out loopVariableType);

							if (isWhileLoop)
							{
								string indentStr;
								BlockHelper.ConvertForToWhile(ref line, convertedLines, currentScopeModifiers.Blocks.Count, out indentStr);
								CodeBlock forBlock = new CodeBlock(BlockType.WhileBlock, CodeString.GetIndentation(line), indentStr);
								// The opening brace is removed here only when the while conversion
								// produced no extra indentation.
								if (indentStr.Length == 0)
									BlockHelper.RemoveOpeningBrace(lines, i);
								currentScopeModifiers.Blocks.Push(forBlock);
							}
							else
							{
								if (loopVariableType.Length > 0)
								{
									string typeName;
									string typeNamespace;
									string typeArguments;
									// For "var", the type is inferred from the start value and
									// falls back to "var" when inference fails.
									if (loopVariableType == "var")
									{
										if (! TypeInference.TryInferType(rangeStart, out typeName, out typeNamespace, out typeArguments, false, false))
											typeName = "var";
									}
									else
									{
										CodeAnalysis.ParseTypeName(loopVariableType, out typeName, out typeNamespace, out typeArguments);
									}

									// The loop variable is registered one level deeper than the
									// current depth, because the ForBlock is pushed right
									// afterwards.
									SymbolContext.Instance.AddLocalVariable(loopVariable, typeNamespace, typeArguments, false, typeName, false, currentScopeModifiers.Blocks.Count + 1, false);
									line = CodeString.GetIndentation(line) + "for " + loopVariable + " in range(" + rangeStart + ", " + rangeEnd;
									// The default step is left out; for example, start "0", end
									// "n" and step "+1" give "for i in range(0, n):", while step
									// "2" gives "range(0, n, 2)".
									if (step != "+1")
										line = line + ", " + step;
									line = line + "):";
								}

								BlockHelper.RemoveOpeningBrace(lines, i);
								currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.ForBlock, CodeString.GetIndentation(line)));
							}

						}
						else if (CodeLine.IsForEachStatement(line, out isAwaitForEach))
						{
							currentScopeModifiers.InCodeBlock = true;
							ControlStatements.AddBracesForSingleStatement(lines, i);
							CodeBlock forEachBlock = new CodeBlock(BlockType.ForEachBlock, CodeString.GetIndentation(line));
							StatementConverter.ConvertForEachHeader(ref line, lines, i, currentScopeModifiers.Blocks.Count);
							currentScopeModifiers.Blocks.Push(forEachBlock);
							BlockHelper.RemoveOpeningBrace(lines, i);
							// "await foreach" keeps its await as a prefix on the converted loop.
							if (isAwaitForEach)
								line = CodeString.GetIndentation(line) + "await " + line.TrimStart();
						}
						else if (ControlStatements.IsWhileStatement(line, out isWhileStatement, out isDoWhileEnd))
						{
							currentScopeModifiers.InCodeBlock = true;
							if (isWhileStatement)
							{
								// For a bodiless "while (...);", a ";" line is inserted as the
								// body, and that line later becomes "pass".
								if (StringMethods.EndsWith(line, ';'))
								{
									lines.Insert(i + 1, CodeString.GetIndentation(line) + PythonSyntax.Indent + ";");
									line = line.TrimEnd(';');
								}

								ControlStatements.AddBracesForSingleStatement(lines, i);
								currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.WhileBlock, CodeString.GetIndentation(line)));
								BlockHelper.RemoveConditionParentheses(ref line);
								line = line + ":";
								BlockHelper.RemoveOpeningBrace(lines, i);
							}
							else if (isDoWhileEnd && currentScopeModifiers.Blocks.Count > 0 && currentScopeModifiers.Blocks.Peek().Type == BlockType.DoWhileBlock)
							{
								isDoWhileCondition = true;
								int parenPos = line.IndexOf('(');
								if (parenPos > - 1)
								{
									string expr = Brackets.GetContents(line, parenPos);
									if (expr.Length > 0)
									{
										line = CodeString.GetIndentation(line) + "condition = " + expr;
									}
								}
							}
						}
						else if (CodeString.StartsWithKeyword(line, 0, Keywords.Return, true, false, true))
						{
							// Return expressions are adapted to the current method's return info;
							// the ";" re-added here is stripped again when the line is appended.
							if (currentScopeModifiers.CurrentMethod != null)
							{
								int returnPos = StringMethods.IndexOfWord(line, Keywords.Return);
								if (returnPos > - 1)
								{
									string expr = line.Substring(returnPos + Keywords.Return.Length).TrimStart().TrimEnd(';', ' ');
									if (currentScopeModifiers.CurrentMethod.AdaptReturnExpression(ref expr, "", false, false))
										line = CodeString.GetIndentation(line) + Keywords.Return + " " + expr + ";";
								}
							}
						}
						else if (CodeString.StartsWithKeyword(line, 0, Keywords.Catch, true, false, true))
						{
							StatementConverter.ConvertCatchHeader(ref line, currentScopeModifiers.Blocks.Count, lines, i);
							BlockHelper.RemoveOpeningBrace(lines, i);
							currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.CatchBlock, CodeString.GetIndentation(line)));
						}
						else if (CodeString.StartsWithKeyword(line, 0, Keywords.Switch, true, false, true))
						{
							// A switch on several comma-separated values is commented out with its
							// block. Otherwise the switch header produces no output, and its
							// condition is carried by the SwitchTarget that the case labels use.
							currentScopeModifiers.InCodeBlock = true;
							int switchParenPos = line.IndexOf('(');
							if (CodeString.Split(Brackets.GetContents(line, switchParenPos), ',', false).Length > 1)
							{
								ConversionComments.Add(CommentType.SwitchOnTuplePattern);
								line = Comments.CommentOut(App.CurrentStatement);
								BraceLines.CommentOutNextBlock(lines, i);
								return false;
							}
							CodeBlock switchBlock;
							switchBlock = new CodeBlock(BlockType.SwitchBlock, CodeString.GetIndentation(line));
							currentScopeModifiers.Blocks.Push(switchBlock);
							currentScopeModifiers.SwitchTargets.Push(new SwitchTarget(line));
							return true;
						}
						else if (CodeString.StartsWithKeyword(line, 0, Keywords.Case, true, false, true))
						{
							// Pattern cases get notes; only labels ending in ':' are converted,
							// and the converter may suppress the line.
							currentScopeModifiers.InCodeBlock = true;
							bool isVariable;
							bool isPositionalPattern;
							CodeLine.GetCasePatternType(line, out isVariable, out isPositionalPattern);
							if (isVariable)
							{
								ConversionComments.Add(CommentType.CasePatternVariable);
							}
							else if (isPositionalPattern)
							{
								ConversionComments.Add(CommentType.CasePositionalPattern);
							}
							if (StringMethods.EndsWith(line, ':'))
							{
								bool skipCase;
								BlockHelper.ConvertCaseLabel(ref line, currentScopeModifiers.SwitchTargets, lines, i, out skipCase);
								if (skipCase)
									return true;
							}
						}
						else if (StringMethods.RemoveWhitespace(line) == Keywords.Default + ":")
						{
							// The default label converter receives the loop index by ref, so it
							// can move the cursor of the main loop.
							currentScopeModifiers.InCodeBlock = true;
							bool skipDefault;
							BlockHelper.ConvertDefaultLabel(ref line, lines, ref i, convertedLines, currentScopeModifiers.SwitchTargets, out skipDefault);
							if (! skipDefault)
								return false;
							return true;
						}
						else if (CodeString.StartsWithKeyword(line, 0, "lock", true, false, true))
						{
							// A lock keeps its body under a LockBlock, with a note that Python has
							// no direct equivalent.
							currentScopeModifiers.InCodeBlock = true;
							ControlStatements.AddBracesForSingleStatement(lines, i);
							ConversionComments.Add(CommentType.LockBlock);
							BlockHelper.RemoveOpeningBrace(lines, i);
							CodeBlock lockBlock = new CodeBlock(BlockType.LockBlock, CodeString.GetIndentation(line));
							currentScopeModifiers.Blocks.Push(lockBlock);
						}
						else if (CodeString.StartsWithKeyword(line, 0, Keywords.Using, true, false, true))
						{
							currentScopeModifiers.InCodeBlock = true;

							StatementAdjuster.ConvertUsingDeclaration(ref line, lines, i);
							ControlStatements.AddBracesForSingleStatement(lines, i);
							bool usingHasBorders = BraceLines.BlockFollows(line, lines, i);

							// "using (null)" (whitespace ignored) is dropped; its braces are
							// marked "ignore" and no block is pushed, so the body stays at the
							// current level.
							if (StringMethods.RemoveWhitespace(line) == "using(null)")
							{
								if (usingHasBorders)
								{
									int openBraceIndex = CodeAnalysis.NextCodeLineIndex(lines, i + 1, true);
									int closeBraceIndex = BraceLines.FindClosingBrace(lines, openBraceIndex);
									if (closeBraceIndex > - 1)
									{
										lines[openBraceIndex] = "ignore";
										lines[closeBraceIndex] = "ignore";
									}
								}
								return true;
							}

							StatementConverter.ConvertUsingHeader(ref line);

							BlockHelper.RemoveOpeningBrace(lines, i);
							CodeBlock usingBlock;
							usingBlock = new CodeBlock(BlockType.UsingBlock, CodeString.GetIndentation(line));
							currentScopeModifiers.Blocks.Push(usingBlock);
						}
						else if (currentScopeModifiers.Blocks.Count > 0 && currentScopeModifiers.Blocks.Peek().Type != BlockType.ClassBlock && BraceLines.BlockFollows(line, lines, i) && CodeLine.IsLocalFunctionDefinition(line, ""))
						{
							// Local functions inside non-class blocks are commented out; the flag
							// lets any attribute text on the line be re-emitted as a comment.
							ConversionComments.Add(CommentType.LocalFunction);
							BraceLines.CommentOutBlock(ref line, lines, i);
							foundLocalFunction = true;
							return false;
						}

						if (CodeLine.IsSkippedStatement(line))
						{
							return false;
						}

						// When the type context holds a current return type, return statements are
						// converted against it.
						string returnType = TypeContext.Instance.CurrentReturnType;
						if (returnType.Length > 0)
						{
							ReturnConverter.Convert(ref line, returnType);
						}

						// LINQ use adds only a note; the line is still converted.
						if (UsesLinqQuery(line) || UsesLinqMethods(line))
						{
							ConversionComments.Add(CommentType.NoEquivalentToLINQQueries);
						}

						// A goto statement is left unconverted with a note.
						if (CodeString.IndexOfKeyword(line, Keywords.Goto, 0, true) > - 1)
						{
							ConversionComments.Add(CommentType.NoGoto);
							return false;
						}

						// Event handler wiring statements are left unconverted with a note.
						if (CodeLine.IsStatementType(line, StatementType.AddHandlerStatement, currentScopeModifiers.InInitializeComponent) || CodeLine.IsStatementType(line, StatementType.RemoveHandlerStatement, currentScopeModifiers.InInitializeComponent))
						{
							ConversionComments.Add(CommentType.EventWireups);
							return false;
						}

						StatementConverter.ConvertRefArguments(ref line, refParameters);
						StatementConverter.ConvertOutArguments(ref line, outParameters);
						StatementConverter.ConvertDelegateInvocations(ref line, lines, i);
						StatementConverter.ConvertObjectInitializers(ref line, lines, ref currentLineIndex);
						StatementAdjuster.AdjustStatement(ref line, lineType);

					}
					// Type names are stripped from declarations and headers after the type-aware
					// steps above have used them.
					if (lineType is LineType.Other or LineType.FieldDeclaration or LineType.AbstractMethodHeader or LineType.MethodHeader or LineType.DelegateDeclaration)
					{
						DeclarationConverter.RemoveTypeNames(ref line, isDeclaration);
					}
					if (lineType is LineType.Other or LineType.FieldDeclaration)
					{
						// With global code conversion, assignments are recorded for statements and
						// fields, and usages are recorded for statements only.
						if (App.ConvertGlobalCode)
						{
							GlobalCode.RecordAssignment(line);
							if (lineType is LineType.Other)
								GlobalCode.RecordUsage(line);
						}

						CodeLine.ProcessInitializers(line);
					}
					if (lineType is LineType.Other or LineType.FieldDeclaration)
					{
						// Each single-argument "default(T)" is replaced by T's default value. For
						// "x = default(int)", iPos is 4 and ')' is at 15, so 1 + 15 - 4 = 12
						// characters are replaced. Calls with no argument or several arguments are
						// left alone.
						int iPos = - 1;
						while ((iPos = CodeString.IndexOfKeyword(line, Keywords.Default + "(", iPos + 1, true)) > - 1)
						{
							if (App.Cancelled)
							{
								cancelled = true;
								return true;
							}

							int firstCharPos = line.IndexOf('(', iPos);
							int lastCharPos_2 = Brackets.FindClosing(line, firstCharPos);
							if (lastCharPos_2 > - 1)
							{
								string varArgs = Brackets.GetContents(line, firstCharPos, lastCharPos_2);
								if (varArgs.Length > 0 && CodeString.Split(varArgs, ',', false).Length == 1)
								{
									string expr = DefaultValues.GetDefaultValue(varArgs, "", false);
									line = CodeString.ReplaceRange(line, iPos, 1 + lastCharPos_2 - iPos, expr);
								}
							}
						}

						// A converted property assignment clears the do-while flag, so the do
						// block is not closed after this line.
						if (PropertyHelper.ConvertPropertyAssignment(ref line, lines, i, ref currentLineIndex, isDeclaration))
							isDoWhileCondition = false;

						StatementConverter.ConvertArrayCreation(ref line, convertedLines, lines, i, currentScopeModifiers);
						StatementAdjuster.ConvertCompoundAssignments(ref line);

						string typeName = TypeContext.Instance.GetCurrentTypeName();
						SymbolContext.Instance.ConvertMethodCalls(ref line, convertedLines, typeName, false, lines, i, ref currentLineIndex, isDeclaration, variableCounts, tempVariableCounts, currentScopeModifiers);
						SymbolContext.Instance.ConvertPropertyCalls(ref line, convertedLines, typeName, false, lines, i, ref currentLineIndex, isDeclaration, variableCounts, tempVariableCounts, currentScopeModifiers);

						SymbolContext.Instance.ConvertStringMembers(ref line, convertedLines, typeName, lines, ref currentLineIndex, isDeclaration, variableCounts, tempVariableCounts, currentScopeModifiers);
						SymbolContext.Instance.ConvertCollectionMembers(ref line, convertedLines, typeName, lines, ref currentLineIndex, isDeclaration, variableCounts, tempVariableCounts, currentScopeModifiers);

						StatementConverter.ConvertObjectCreation(ref line);
						if (CodeString.IndexOfKeyword(line, "stackalloc", 0, true) > - 1)
						{
							ConversionComments.Add(CommentType.StackAlloc);
						}
						bool byCSharpRef;
						RefKeywordConverter.Convert(ref line, out byCSharpRef);
						bool needIf;
						// When a converted inline condition needs an if statement, the enclosing
						// block is marked as opened and holding code, and an IfBlock is pushed at
						// this indentation so the following lines nest under it.
						StatementConverter.ConvertInlineConditions(ref line, convertedLines, lines, i, currentScopeModifiers, out needIf);
						if (needIf)
						{
							currentScopeModifiers.Blocks.Peek().MarkHasCode();
							currentScopeModifiers.Blocks.Peek().MarkOpened();
							currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.IfBlock, CodeString.GetIndentation(line)));
						}

						// Member access conversion runs only when the line contains a dot;
						// instance member calls are skipped when the ref converter reported a C#
						// ref use.
						if (line.IndexOf('.') > - 1)
						{
							if (! byCSharpRef)
							{
								MemberAccessConverter.Instance.ConvertMemberCalls(ref line, convertedLines, lines, ref currentLineIndex, isDeclaration, typeName, variableCounts, tempVariableCounts, currentScopeModifiers.Blocks.Count, currentScopeModifiers);
							}
							MemberAccessConverter.Instance.ConvertStaticCalls(ref line, isDeclaration, typeName, convertedLines, lines, ref currentLineIndex);
						}

						SymbolContext.Instance.ConvertFieldAccess(ref line, false, typeName, convertedLines, lines, i, ref currentLineIndex, isDeclaration, variableCounts, tempVariableCounts, currentScopeModifiers);

						SymbolContext.Instance.ConvertStaticAccess(ref line, false, typeName, convertedLines, lines, i, ref currentLineIndex, isDeclaration, variableCounts, tempVariableCounts, currentScopeModifiers);

						SymbolContext.Instance.ConvertIndexerAccess(ref line, false, typeName, convertedLines, lines, ref currentLineIndex, isDeclaration, variableCounts, tempVariableCounts, currentScopeModifiers);

						if (lineType == LineType.Other)
						{
							SymbolContext.Instance.ConvertEventAccess(ref line, false, typeName, convertedLines, lines, i, ref currentLineIndex, isDeclaration, variableCounts, tempVariableCounts, currentScopeModifiers);

							bool needIf_0;
							// A do-while end may produce a statement that must follow the line and
							// may require a new IfBlock, using the same push pattern as for inline
							// conditions.
							BlockHelper.ConvertDoWhileEnd(ref line, lines, i, convertedLines, isDoWhileEnd, out delayedStatementLine, out needIf_0, "");
							if (needIf_0)
							{
								currentScopeModifiers.Blocks.Peek().MarkHasCode();
								currentScopeModifiers.Blocks.Peek().MarkOpened();
								currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.IfBlock, CodeString.GetIndentation(line)));
							}
						}

						BlockHelper.ConvertLogicalOperators(ref line, isDeclaration);
						BuiltInConversions.ConvertNumericMethods(ref line);
						BuiltInConversions.ConvertConvertMethods(ref line);
						BuiltInConversions.ConvertConsoleMethods(ref line);
						BlockHelper.ConvertConditionalOperator(ref line);
						BlockHelper.ConvertNotOperator(ref line);
						StatementAdjuster.RemovePlaceholders(ref line);
					}
					// Tuple assignments, call parentheses and increment operators are converted
					// for every line type that reaches this point.
					StatementConverter.ConvertTupleAssignments(ref line, convertedLines, lines, ref currentLineIndex, variableCounts, tempVariableCounts);
					if (lineType is LineType.Other)
					{
						StatementConverter.AddCallParentheses(ref line);
					}
					StatementConverter.ConvertIncrementOperators(ref line);
					if (lineType is LineType.Other)
					{
						// Only the outer pass clears pending symbol statements; a nested pass
						// leaves them to its caller.
						if (! isNested)
						{
							SymbolContext.Instance.ClearPendingStatements();
						}

						BlockHelper.ConvertIsOperator(ref line);
						BlockHelper.ConvertAsOperator(ref line);
						BlockHelper.ConvertNullCoalescing(ref line);
						BuiltInConversions.ConvertStringMethods(ref line);
						BuiltInConversions.ConvertCharMethods(ref line);
						bool needIf_1;
						// Multiple assignments may need an if statement, which pushes an IfBlock
						// in the same way as above.
						StatementAdjuster.ConvertMultipleAssignments(ref line, convertedLines, lines, i, currentScopeModifiers.Blocks.Count, out needIf_1);
						if (needIf_1)
						{
							currentScopeModifiers.Blocks.Peek().MarkHasCode();
							currentScopeModifiers.Blocks.Peek().MarkOpened();
							currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.IfBlock, CodeString.GetIndentation(line)));
						}
					}
					// Only the from-import aliases are restored after conversion; module aliases
					// stay as they were applied.
					SymbolContext.Instance.RestoreImports(ref line, currentScopeModifiers.FromImports);
					if ((lineType is LineType.Other or LineType.FieldDeclaration))
					{
						StatementConverter.RemoveExtraParentheses(ref line);

						BlockHelper.ConvertCharLiterals(ref line);
					}

					if (lineType is LineType.Other)
					{
						BuiltInConversions.ConvertMathCalls(ref line);

						if (! currentScopeModifiers.NeedsMathImport)  // Don't re-evaluate and possibly reset, once it's true.
						{
							currentScopeModifiers.NeedsMathImport = CodeString.IndexOfKeyword(line, "math.", 0, true) > - 1;
						}

						BuiltInConversions.ConvertDateTime(ref line);
						BuiltInConversions.ConvertTimeSpan(ref line);

						// An "if" line directly under an else-if block whose state is still
						// unknown marks that block as opened and pushes an IfBlock for itself.
						if (currentScopeModifiers.Blocks.Count > 0 && currentScopeModifiers.Blocks.Peek().Type == BlockType.ElseIfBlock && currentScopeModifiers.Blocks.Peek().State == BlockState.Unknown && StringMethods.StartsWith(line.TrimStart(), "if"))
						{
							currentScopeModifiers.Blocks.Peek().MarkHasCode();
							currentScopeModifiers.Blocks.Peek().MarkOpened();

							currentScopeModifiers.Blocks.Push(new CodeBlock(BlockType.IfBlock, CodeString.GetIndentation(line)));
						}
					}
					return false;
				}

				// A true result means nothing is emitted for this line; a cancellation seen inside
				// the line aborts the whole pass.
				if (ConvertLine())
				{
					if (cancelled)
						return "";
					continue;
				}

				// The outer pass writes its pending notes before the converted line; a nested pass
				// leaves them to the caller.
				if (! isNested)
				{
					ConversionComments.AppendTo(convertedLines);
				}
				if (foundLocalFunction && attributeCodePart.Length > 0)
				{
					convertedLines.Append("\r\n" + Comments.CommentOut(CodeString.GetIndentation(App.CurrentStatement) + attributeCodePart));
				}
				// The first line gets no leading line break; trailing semicolons are removed from
				// every emitted line.
				if (convertedLines.Length == 0)
					convertedLines.Append(line.TrimEnd(';'));
				else
					convertedLines.Append("\r\n" + line.TrimEnd(';'));
				if (commentPart.Length > 0)
					convertedLines.Append(" " + Comments.Marker + commentPart);
				// The delayed statement is converted as its own fragment with a fresh scope and
				// placed at this line's indentation.
				if (isDoWhileEnd && delayedStatementLine.Length > 0)
				{
					string lineIndentStr = CodeString.GetIndentation(line) + ConvertFragment(delayedStatementLine, true, null, false).TrimStart();
					convertedLines.Append("\r\n" + lineIndentStr);
				}
				// The do-while condition line ends its loop, so the DoWhileBlock is closed here
				// and its variables are dropped, since no closing brace follows in the source.
				if (isDoWhileCondition && currentScopeModifiers.Blocks.Count > 0)
				{
					bool closedClass, closedStruct, closedMethod, closedEnum, closedInterface, closedNamespace;
					BlockCloser.Close(currentScopeModifiers, lines, i, false, out closedClass, out closedStruct, out closedMethod, out closedEnum, out closedInterface, out closedNamespace);
					SymbolContext.Instance.RemoveScopeVariables(currentScopeModifiers.Blocks.Count + 1);
				}
			}
			catch (Exception ex)
			{
				// A failure on one line is reported into the output, and the loop continues with
				// the next line.
				ConversionComments.ReportException(convertedLines, isNested, ex);
			}
		}

		// Each import is inserted at position 0, so the final order is the enum import, datetime,
		// random, math, and then a blank line.
		if (! isNested)
		{
			if (currentScopeModifiers.NeedsMathImport || currentScopeModifiers.NeedsRandomImport || currentScopeModifiers.NeedsDateTimeImport || currentScopeModifiers.NeedsEnumImport)
			{
				convertedLines.Insert(0, "\r\n");
			}
			if (currentScopeModifiers.NeedsMathImport)
			{
				convertedLines.Insert(0, "import math\r\n");
			}
			if (currentScopeModifiers.NeedsRandomImport)
			{
				convertedLines.Insert(0, "import random\r\n");
			}
			if (currentScopeModifiers.NeedsDateTimeImport)
			{
				convertedLines.Insert(0, "import datetime\r\n");
			}
			if (currentScopeModifiers.NeedsEnumImport)
			{
				convertedLines.Insert(0, "from enum import Enum\r\n");
			}
		}
		if (printAllPasses)
		{
			DebugOutput.PrintTiming(fileName, Environment.TickCount - startTicks, "MP");
		}
		return convertedLines.ToString();
	}
	/// <summary>
	/// Applies token-level Python replacements to the main pass output, such as throw, booleans,
	/// this, null and base, along with lambdas, numeric suffixes and literals. At the end it strips
	/// the temporary markers, applies the string replacements and may prepend the configured file
	/// header. noLineLimit disables the demo line count.
	/// </summary>
	public static string ConvertFinalPass(string code, string fileName, bool noLineLimit = false)
	{
		int startTicks = Environment.TickCount;
		System.Text.StringBuilder convertedLines = new System.Text.StringBuilder();

		var lines = new List<string>(CodeString.SplitLines(code));
		var convertedLineCount = 0;

		bool printAllPasses = DebugOutput.PrintAllPasses;
		int i = - 1;
		while (i < lines.Count - 1)
		{
			if (App.Cancelled)
			{
				return "";
			}
			i++;
			int currentLineIndex = i;
			string line = lines[i].TrimEnd('\r');  // For text read from a file under Linux.

			if (line == "ignore")
				continue;

			if (printAllPasses)
				DebugOutput.PrintLine(line, "FinalPass", fileName, false);

			// Each line starts with no pending conversion notes.
			ConversionComments.Clear();  // Clear the conversion error string variable.
			string commentPart = "";

			try
			{
				// Blank lines skip straight to FinishLine, and single-character lines skip the
				// token rewrites but are still finalized.
				if ((line.Trim().Length > 0))
				{
					if (line.Trim().Length > 1)
					{
						// Comment lines that IsRemovableComment accepts are dropped; others go
						// through doc comment conversion and then have "//" turned into "#".
						if (CodeString.StartsWithKeyword(line, 0, Comments.Marker, true, true, true))
						{
							if (ControlStatements.IsRemovableComment(lines, line, i))
								continue;
							DocCommentConverter.Convert(ref line, ref commentPart);
							line = CodeString.ReplaceAll(line, "//", "#", false, false, true); // Replace any single-line comment delimiters.
						}
						else
						{
							// Only code lines count toward the demo limit; when it is reached the
							// loop stops and the output so far is kept.
							if (! noLineLimit && App.IsDemo)
							{
								if (App.DemoLimitReached(++convertedLineCount, convertedLines))
									break;
							}

							App.CurrentStatement = line; // For error-reporting purposes.
							Comments.SplitOff(ref line, out commentPart);

							line = CodeString.ReplaceKeyword(line, "throw", "raise", true, true); // Use "raise" since Python doesn't do "throw".
							line = CodeString.ReplaceKeyword(line, "true", "True", true, true); // Python's boolean constants are capitalized.
							line = CodeString.ReplaceKeyword(line, "false", "False", true, true); // Python's boolean constants are capitalized.
							line = CodeString.ReplaceKeyword(line, "this", "self", true, true); // Python's current object reference is "self" rather than C#'s "this".
							line = CodeString.ReplaceKeyword(line, "null", "None", true, true); // Python's null object reference is "None" rather than C#'s "null".
							// Spaced and unspaced forms are both handled; for example, "x==None"
							// becomes "x is None", with a space added.
							line = CodeString.ReplaceKeyword(line, " == None", " is None", true, true);
							line = CodeString.ReplaceKeyword(line, "== None", " is None", true, true); // Used for testing if a reference is null.
							line = CodeString.ReplaceKeyword(line, " != None", " is not None", true, true); // Used for testing if a reference is not null.
							line = CodeString.ReplaceKeyword(line, "!= None", " is not None", true, true); // Used for testing if a reference is not null.

							// Base constructor calls are rewritten before the general base loop
							// below.
							line = CodeString.ReplaceKeyword(line, "base(", "super().__init__(", true, true); // Used for base class constructors.

							// A remaining "base" becomes "super()" before a method call, as in
							// "base.M(" becoming "super().M(". Before a field or property it
							// becomes "self". Before an indexer it becomes "super()", and the
							// indexer is converted with a dimension count taken from the commas;
							// for example, "base[i, j]" gives 2.
							int iPos = - 1;
							while ((iPos = CodeString.IndexOfKeyword(line, Keywords.Base, iPos + 1, true)) > - 1)
							{
								if (iPos + Keywords.Base.Length < line.Length)
								{
									char currentChar = CodeString.NextNonSpaceChar(line, iPos + Keywords.Base.Length);
									if (currentChar == '.')
									{
										int iPos1 = iPos + Keywords.Base.Length + 1;
										string methodName = Identifiers.GetIdentifier(line.Substring(iPos1), 0);
										if (CodeString.NextNonSpaceChar(line, iPos1 + methodName.Length) == '(')
										{
											line = CodeString.ReplaceRange(line, iPos, Keywords.Base.Length, Keywords.Super + "()");
										}
										else
										{
											line = CodeString.ReplaceRange(line, iPos, Keywords.Base.Length, "self"); // Python's current object reference is "self" rather than C#'s "this".
										}
									}
									else if (currentChar == '[')
									{
										int lineIndexOfLeftBrace1 = line.IndexOf('[', iPos);
										int idx1 = Brackets.FindClosing(line, lineIndexOfLeftBrace1);
										if (idx1 > - 1)
										{
											int dimCount = CodeString.Split(Brackets.GetContents(line, lineIndexOfLeftBrace1, idx1), ',', false).Length;
											line = CodeString.ReplaceRange(line, iPos, Keywords.Base.Length, Keywords.Super + "()");
											IndexerConverter.ConvertIndexer(ref line, iPos + (Keywords.Base + "()").Length, dimCount, "get", "set");
										}
									}
								}
							}

							// Numeric literal suffixes are removed one kind at a time, and then
							// string literals and casts are converted.
							line = CodeString.ReplaceKeyword(line, Keywords.Dynamic + " ", "", false, true);
							NumericLiterals.RemoveSuffix(ref line, "D", "");
							NumericLiterals.RemoveSuffix(ref line, "F", "");
							NumericLiterals.RemoveSuffix(ref line, "L", "");
							NumericLiterals.RemoveSuffix(ref line, "M", "");
							NumericLiterals.RemoveSuffix(ref line, "UL", "");
							NumericLiterals.RemoveSuffix(ref line, "LU", "");
							NumericLiterals.RemoveSuffix(ref line, "U", "");
							BlockHelper.ConvertStringLiterals(ref line);
							CodeAnalysis.ConvertCasts(ref line);

							if (CodeString.StartsWithKeyword(line, 0, "yield ", true, true, true))
							{
								ConversionComments.Add(CommentType.YieldKeyword);
							}

							// Lambdas become Python lambdas: "(int a, b) =>" gives "lambda a, b
							// :", since parameters containing a space are reduced to their names.
							// "x =>" gives "lambda x :", and "() =>" gives "lambda :".
							int arrowPos = - 1;
							while ((arrowPos = CodeString.IndexOfCode(line, "=>", arrowPos + 1, false, true)) > 0) // Lambdas
							{
								if (App.Cancelled)
								{
									break;
								}

								if (CodeString.PreviousNonSpaceChar(line, arrowPos - 1) == ')')
								{
									int idx3 = line.LastIndexOf(')', arrowPos - 1);
									int idx22 = Brackets.FindOpening(line, idx3);
									if (idx22 > - 1)
									{
										string methodArgs = Brackets.GetContents(line, idx22, idx3);
										if (methodArgs.Length > 0)
										{
											string newMethodArgs = "";
											string[] methodParams = CodeString.Split(methodArgs, ',', false);
											for (int j = 0; j < methodParams.Length; j ++)
											{
												if (j > 0)
													newMethodArgs += ", ";
												string methodParam = methodParams[j].Trim();
												newMethodArgs += methodParam.Contains(" ") ? Identifiers.GetParameterName(methodParam, -1) : methodParam;
											}
											line = CodeString.ReplaceRange(line, idx22, arrowPos + "=>".Length - idx22, "lambda " + newMethodArgs + " :");
										}
										else
											line = CodeString.ReplaceRange(line, idx22, arrowPos + "=>".Length - idx22, "lambda :");
									}
								}
								else
								{
									string methodArg = Identifiers.GetIdentifierBefore(line, arrowPos - 1);
									if (methodArg.Length > 0)
									{
										int argPos = StringMethods.LastIndexOfWord(line, methodArg, arrowPos - 1);
										line = CodeString.ReplaceRange(line, argPos, arrowPos + "=>".Length - argPos, "lambda " + methodArg + " :");
									}
								}
							}

							BlockHelper.NormalizeStatementEnd(ref line);
							CharConverter.ConvertDefaultChar(ref line);
							// A statement that spans lines may be emitted by
							// ConvertMultiLineStatement itself, in which case this line is not
							// appended again.
							if (CodeAnalysis.ConvertMultiLineStatement(line, lines, ref currentLineIndex, commentPart))
							{
								continue;
							}

							ConversionComments.AppendFinal(convertedLines);
						}
					}

					line = CodeString.FinalizeLine(line);
				}
				// Removes the global-scope qualifier from member accesses.
				if (line.IndexOf('.') > - 1 && line.Length > "DorbevoGlobalScope".Length)
					line = CodeString.ReplaceKeyword(line, "DorbevoGlobalScope.", "", true, true);

				StatementConverter.FinishLine(ref line);

				if (convertedLines.Length == 0)
					convertedLines.Append(line);
				else
				{
					convertedLines.Append("\r\n" + line);
				}
				// The final pass re-attaches comments with "#", the Python comment marker.
				if (commentPart.Length > 0)
				{
					convertedLines.Append(" #" + commentPart);
				}
			}
			catch
			{
				// Any failure on a line is reported into the output, and the loop continues.
				ConversionComments.ReportFinalPassError(convertedLines);
			}
		}

		// The temporary markers are removed from the whole text in a single step after all lines
		// are done.
		convertedLines.Replace("DorbevoTempFlag_", "");

		convertedLines.Replace(TempPrivatePrefix, "");

		if (printAllPasses)
		{
			DebugOutput.PrintTiming(fileName, Environment.TickCount - startTicks, "FP");
		}

		string result = convertedLines.ToString();

		StringReplacements.Apply(ref result);

		// The file header is added only for conversions that have a file name.
		if (fileName.Length > 0 && Options.General.FileHeader.Length > 0)
			return Options.General.FileHeader + result;
		return result;
	}
	/// <summary>
	/// Converts a method, constructor, destructor, operator or property header inside a type and
	/// pushes the block for its body. skipLine means the header produces no output, and lineDone
	/// means the header is complete and no later steps should run. It also records per-method state
	/// in scope that EndMethod later resets.
	/// </summary>
	private static void ConvertMethodDeclaration(ref string line, ScopeModifiers scope, System.Text.StringBuilder convertedLines, List<string> lines, int lineIndex, List<string> refParameters, List<string> outParameters, out bool isStaticConstructor, out bool skipLine, out bool lineDone)
	{
		skipLine = false;
		lineDone = false;
		isStaticConstructor = false;

		if (CodeString.IndexOfKeyword(line, "partial", 0, true) > - 1)
		{
			ConversionComments.Add(CommentType.PartialMethods);
		}

		// Unsupported methods are commented out with their whole body.
		if (CodeLine.HasUnsupportedFeature(line))
		{
			BraceLines.CommentOutBlock(ref line, lines, lineIndex);

			lineDone = true;
			return;
		}

		line = CodeString.ReplaceKeyword(line, Keywords.Virtual + " ", "", false, true);

		// Entering any method body switches the pass to statement mode.
		scope.InCodeBlock = true;
		scope.IsStatic = CodeString.IndexOfKeyword(line, Keywords.Static, 0, true) > - 1;

		string sansMethodModifiers;

		BlockType blockType;
		sansMethodModifiers = CodeLine.GetSansMethodModifiers(line, out bool isGenericMethod, out string _);
		SymbolContext.Instance.GetMethodSignature(line, false, out int _, out int _, out bool _, out List<ParameterDeclaration> _);

		// A '~' in code with no operator keyword marks a destructor, which becomes "def
		// finalizer(self):".
		if (CodeString.IndexOfCode(line, '~', 0) > - 1 && CodeString.IndexOfKeyword(line, Keywords.Operator, 0, true) == - 1)  // Destructors
		{
			blockType = BlockType.MethodBlock;
			line = CodeString.GetIndentation(line) + "def finalizer(self):";
			scope.Blocks.Push(new CodeBlock(blockType, CodeString.GetIndentation(line)));
			BlockHelper.RemoveOpeningBrace(lines, lineIndex);
			lineDone = true;
			return;
		}

		TypeContext.Instance.SaveLine(line);

		bool isConstructor;
		MethodDeclarationInfo methodInfo;
		// The header conversion sets the block type, the constructor flags, the method info and
		// the current method return type.
		StatementConverter.ConvertMethodHeader(ref line, sansMethodModifiers, TypeContext.Instance.GetCurrentTypeName(), false, false, false, false, refParameters, outParameters, out blockType, convertedLines, lines, lineIndex, true, out isStaticConstructor, out isConstructor, out scope.CurrentMethodReturnType, out methodInfo, isGenericMethod);

		line = CodeString.ReplaceKeyword(line, "override ", "", false, true);
		line = CodeString.ReplaceKeyword(line, "sealed ", "", false, true);

		// Property headers leave statement mode and produce no line.
		if (blockType == BlockType.PropertyBlock)
		{
			scope.InCodeBlock = false;
			skipLine = true;
			return;
		}

		if (methodInfo != null && blockType == BlockType.MethodBlock)
			scope.CurrentMethod = new MethodReturnInfo(methodInfo.Name, methodInfo.ReturnType, methodInfo.Parameters);
		else
			scope.CurrentMethod = null;

		// For operators, the name is read again from the converted header.
		if (blockType == BlockType.OperatorBlock)
			sansMethodModifiers = CodeLine.GetSansMethodModifiers(line);

		// Main is recognized from the original statement. It must be static void or static int
		// Main with either no parameters or exactly one parameter containing "[]". For example,
		// "static void Main(string[] args)" qualifies with a count of 1 and "Main()" with 0, while
		// "Main(int a, int b)" does not.
		bool isMainMethod = false;
		if (scope.IsStatic && sansMethodModifiers == "Main")
		{
			string line0 = App.CurrentStatement;
			if (CodeString.IndexOfKeyword(line0, "static void Main(", 0, true) > - 1 || CodeString.IndexOfKeyword(line0, "static int Main(", 0, true) > - 1)
			{
				int lineIndexOfChar1 = line0.IndexOf('(');
				if (Brackets.FindClosing(line0, lineIndexOfChar1) > - 1)
				{
					string mainParamList = Brackets.GetContents(line0, lineIndexOfChar1);
					if (mainParamList.Length > 0)
					{
						int dimCount = CodeString.Split(mainParamList, ',', false).Length;
						if (dimCount == 1 && mainParamList.Contains("[]"))
						{
							isMainMethod = true;
							if (Options.Python.CallMainEntryPoint == true)
								HelperClasses.AddMainEntryPoint(dimCount);
						}
					}
					else
					{
						isMainMethod = true;
						if (Options.Python.CallMainEntryPoint == true)
							HelperClasses.AddMainEntryPoint(0);
					}
				}
			}
		}

		string renamedSansMethodModifiers;
		ReturnTypeKind functionReturnType;
		// Renaming skips Main, constructors, properties and operators; a known return kind is
		// stored under the original name before the rename.
		if (! isMainMethod && ! isConstructor && blockType != BlockType.PropertyBlock && blockType != BlockType.OperatorBlock && SymbolContext.Instance.TryGetRenamedMember(out renamedSansMethodModifiers, out functionReturnType))
		{
			if (functionReturnType != ReturnTypeKind.None)
				SymbolContext.Instance.SetMethodReturnType(sansMethodModifiers, functionReturnType);

			line = CodeString.ReplaceKeyword(line, sansMethodModifiers, renamedSansMethodModifiers, false, true);
			sansMethodModifiers = renamedSansMethodModifiers;
		}

		// Helper classes for ref and out wrappers are added when the header has such parameters.
		if (refParameters.Count > 0)
			HelperClasses.Add(HelperType.RefObject);
		if (outParameters.Count > 0)
			HelperClasses.Add(HelperType.OutObject);

		// The block is pushed before the static constructor check so that its body is tracked in
		// both cases.
		scope.Blocks.Push(new CodeBlock(blockType, CodeString.GetIndentation(line)));

		// A static constructor becomes a decorated "_static_initializer()"; EndMethod emits the
		// call after its body.
		if (isStaticConstructor)
		{
			scope.HasStaticInitializer = true;
			convertedLines.Append("\r\n" + CodeString.GetIndentation(line) + "@staticmethod");
			line = CodeString.GetIndentation(line) + "def _static_initializer():";
			BlockHelper.RemoveOpeningBrace(lines, lineIndex);
			lineDone = true;
			return;
		}

		// In a constructor with a braced body, initializer statements are inserted directly when
		// the class has exactly one constructor. With several, a call to the shared initialize
		// method is inserted; AddInitializerConstructor generates that method. For nested types
		// the indentation is reduced by one indent step.
		if (isConstructor)
		{
			int bodyStart = CodeAnalysis.NextNonBlankLineIndex(lines, lineIndex + 1);
			if (bodyStart > - 1 && CodeString.StartsWithKeyword(lines[bodyStart], 0, '{', true))
			{
				string delayedInitializerBodyIndent = CodeString.GetIndentation(line);
				if (TypeContext.Instance.NestingDepth > 0 && delayedInitializerBodyIndent.Length > (PythonSyntax.Indent).Length)
					delayedInitializerBodyIndent = delayedInitializerBodyIndent.Substring((PythonSyntax.Indent).Length);
				if (! scope.IsStatic && Initializers.AddToClasses == true)
				{
					ConstructorSummary constructors = SymbolContext.Instance.CurrentConstructors;
					if (constructors != null)
					{
						if (constructors.Count == 1)
						{
							Initializers.InsertInitializerStatements(lines, ref bodyStart, delayedInitializerBodyIndent);
						}
						else if (constructors.Count > 1)
						{
							bodyStart++;
							lines.Insert(bodyStart, delayedInitializerBodyIndent + "this." + PythonSyntax.InitializeMethodName + "();");
						}
					}
				}
			}
		}

		// A void InitializeComponent method turns on the flag used to detect handler wiring
		// statements.
		if (CodeString.EndsWithKeyword(line, - 1, "InitializeComponent()", true, true, true) && CodeString.IndexOfKeyword(line.Trim(), Keywords.Void, 0, true) > - 1)
		{
			scope.InInitializeComponent = true;
		}

		// Static methods get "@staticmethod" (constructors excepted) and lose the keyword;
		// instance constructors are renamed to __init__, and instance members get self as their
		// first parameter.
		if (scope.IsStatic)
		{
			if (! isConstructor)
			{
				convertedLines.Append("\r\n" + CodeString.GetIndentation(line) + "@staticmethod");
			}
			line = CodeString.ReplaceKeyword(line, "static ", "", false, true);
		}
		else
		{
			if (isConstructor)
			{
				string structOrClassName = TypeContext.Instance.GetCurrentTypeName();
				if (structOrClassName.Length > 0)
				{
					ConstructorSummary constructors = SymbolContext.Instance.CurrentConstructors;
					if (constructors != null && constructors.Count > 1)
					{
						ConversionComments.Add(CommentType.MultipleConstructors);
					}
					line = CodeString.ReplaceKeyword(line, structOrClassName, "__init__", false, true);
				}
				else
					line = CodeString.ReplaceKeyword(line, sansMethodModifiers, "__init__", false, true);
			}

			int parenPos = line.IndexOf('(');
			if (parenPos > - 1)
			{
				if (CodeString.NextNonSpaceChar(line, parenPos + 1) == ')')
				{
					line = line.Insert(parenPos + 1, "self");
				}
				else
				{
					line = line.Insert(parenPos + 1, "self, ");
				}
			}
		}

		BlockHelper.RemoveOpeningBrace(lines, lineIndex);
	}
	/// <summary>
	/// Passes each directive to PythonSyntax.ProcessDirective, which may replace the scope, then
	/// comments the line out at its indentation. #else, #elif and #endif never add a note. Region
	/// lines follow the region option and are removed only under RemoveRegion, while every other
	/// directive adds a note.
	/// </summary>
	private static void ConvertPreprocessorDirective(ref string line, ref ScopeModifiers scope, List<string> lines, int lineIndex, Stack<ScopeModifiers> directiveScopes, Stack<TypeContext> directiveTypeContexts, out bool removeLine)
	{
		removeLine = false;

		string trimmedLine = line.Trim();

		PythonSyntax.ProcessDirective(trimmedLine, lines, lineIndex, directiveScopes, ref scope, directiveTypeContexts);

		if (! StringMethods.StartsWith(trimmedLine, "#else") && ! StringMethods.StartsWith(trimmedLine, "#elif") && ! StringMethods.StartsWith(trimmedLine, "#endif"))
		{
			if (StringMethods.StartsWith(trimmedLine, "#region") || StringMethods.StartsWith(trimmedLine, "#endregion"))
			{
				if (Options.Python.Regions == RegionHandling.RemoveRegion)
				{
					removeLine = true;
					return;
				}
				if (Options.Python.Regions == RegionHandling.DoNotConvertRegion)
				{
					ConversionComments.Add(CommentType.NoPreprocessor);
				}
			}
			else
				ConversionComments.Add(CommentType.NoPreprocessor);
		}
		line = CodeString.GetIndentation(line) + Comments.Marker + line.Trim();
	}
	/// <summary>
	/// Recognizes braces and block keywords. It sets isBlockKeyword when one is found and skipLine
	/// when the line must produce no output. It pushes or closes blocks in scope so that Python
	/// indentation follows C# nesting.
	/// </summary>
	private static void ConvertBlockKeyword(ref string line, ScopeModifiers scope, out bool isBlockKeyword, out bool skipLine, bool isNested, System.Text.StringBuilder convertedLines, List<string> lines, int lineIndex, ref int currentLineIndex, List<string> refParameters, List<string> outParameters, Dictionary<string, int> variableCounts, Dictionary<string, int> tempVariableCounts, ref string commentPart)
	{
		skipLine = false;

		bool isTry;
		bool isCatch;
		bool isFinally;
		bool isElse;
		bool isDo;
		bool isChecked;
		bool isUnchecked;
		bool isUnsafe;
		bool isOpeningBrace;
		bool isClosingBrace;
		bool isBreak;
		CodeLine.ParseBlockKeyword(line, scope.InEnum, out isBlockKeyword, out isTry, out isCatch, out isFinally, out isElse, out isDo, out isChecked, out isUnchecked, out isUnsafe, out isOpeningBrace, out isClosingBrace, out isBreak);
		if (isBlockKeyword)
		{
			line = line.TrimEnd();

			// An opening brace is never emitted. If the top block is still waiting for its brace,
			// it is marked opened; otherwise, or with no blocks at all, an unknown block is pushed
			// so the matching closing brace has an entry to pop.
			if (isOpeningBrace)
			{
				CodeBlock block;
				if (scope.Blocks.Count > 0)
				{
					block = scope.Blocks.Peek();
				}
				else
				{
					block = new CodeBlock(BlockType.UnknownBlock, "");
				}

				if (scope.Blocks.Count == 0 || block.State != BlockState.Unknown)
					scope.Blocks.Push(new CodeBlock(BlockType.UnknownBlock, BlockState.WaitingForClosingBrace, CodeString.GetIndentation(line)));
				else if (block.State == BlockState.Unknown)
					block.MarkOpened();

				skipLine = true;
				return;
			}

			// A closing brace pops the switch target of a switch block first, closes the top block
			// and runs cleanup for the kind of block closed. It then removes variables registered
			// at the level of the block just closed.
			if (isClosingBrace)
			{
				if (scope.Blocks.Count > 0)
				{
					if (scope.Blocks.Peek().Type == BlockType.SwitchBlock && scope.SwitchTargets.Count > 0)
						scope.SwitchTargets.Pop();
					bool isClass;
					bool isStruct;
					bool isMethod;
					bool isEnumBlock;
					bool isInterface;
					bool isNamespace;
					BlockCloser.Close(scope, lines, lineIndex, true, out isClass, out isStruct, out isMethod, out isEnumBlock, out isInterface, out isNamespace);

					if (isEnumBlock)
					{
						scope.InEnum = false;
						scope.EnumConverter.End();
					}
					else if (isMethod)
					{
						EndMethod(scope, line, refParameters, outParameters, variableCounts, tempVariableCounts, convertedLines);
					}
					else if (isNamespace)
					{
						TypeContext.Instance.ExitNamespace();
					}
					else if (isClass || isStruct)
					{
						ScopeTracker.ResetTypeScope();
					}

					if (isClass || isStruct || isInterface)
						TypeContext.Instance.ExitType();

					if (! isNested)
						ConversionComments.AppendTo(convertedLines);

					BlockCloser.AppendClosing(line, convertedLines, scope.InCodeBlock, ref commentPart);
					SymbolContext.Instance.RemoveScopeVariables(scope.Blocks.Count + 1);
					skipLine = true;
					return;
				}

				// With no open blocks the brace is not suppressed, so the caller emits the line.
				SymbolContext.Instance.RemoveScopeVariables(scope.Blocks.Count + 1);
				return;
			}

			if (isElse)
			{
				line += ':';
				BlockHelper.RemoveOpeningBrace(lines, lineIndex);
				scope.Blocks.Push(new CodeBlock(BlockType.ElseBlock, CodeString.GetIndentation(line)));
				return;
			}
			// A break that directly ends a switch case is dropped; any other break is kept.
			if (isBreak)
			{
				if (scope.Blocks.Peek().Type == BlockType.SwitchBlock)
				{
					skipLine = true;
					return;
				}
			}
			else if (isTry)
			{
				scope.InCodeBlock = true;
				line += ':';
				BlockHelper.RemoveOpeningBrace(lines, lineIndex);
				scope.Blocks.Push(new CodeBlock(BlockType.TryBlock, CodeString.GetIndentation(line)));
			}
			else if (isCatch)
			{
				// Catch clauses reaching this branch become a bare "except:".
				line = CodeString.GetIndentation(line) + "except:";
				BlockHelper.RemoveOpeningBrace(lines, lineIndex);
				scope.Blocks.Push(new CodeBlock(BlockType.CatchBlock, CodeString.GetIndentation(line)));
			}
			else if (isFinally)
			{
				line += ':';
				BlockHelper.RemoveOpeningBrace(lines, lineIndex);
				scope.Blocks.Push(new CodeBlock(BlockType.FinallyBlock, CodeString.GetIndentation(line)));
			}
			else if (isDo)
			{
				scope.InCodeBlock = true;
				ControlStatements.AddBracesForSingleStatement(lines, lineIndex);
				string lineIndentStr = CodeString.GetIndentation(line);
				convertedLines.Append("\r\n" + lineIndentStr + "condition = True");
				line = lineIndentStr + "while condition:";
				scope.Blocks.Push(new CodeBlock(BlockType.DoWhileBlock, CodeString.GetIndentation(line)));
			}
			else if (isChecked)
			{
				scope.InCodeBlock = true;
				scope.Blocks.Push(new CodeBlock(BlockType.CheckedBlock, CodeString.GetIndentation(line)));
				ConversionComments.Add(CommentType.NoCheckedBlocks);
			}
			else if (isUnchecked)
			{
				scope.InCodeBlock = true;
				scope.Blocks.Push(new CodeBlock(BlockType.UncheckedBlock, CodeString.GetIndentation(line)));
				ConversionComments.Add(CommentType.NoUncheckedBlocks);
			}
			else if (isUnsafe)
			{
				// Unsafe blocks are commented out entirely, with a note.
				scope.InCodeBlock = true;
				ConversionComments.Add(CommentType.CSharpUnsafeCode);
				BraceLines.CommentOutBlock(ref line, lines, lineIndex);
			}
		}
	}
	/// <summary>
	/// Rewrites parenthesized lambda parameter lists in place through ConvertParameterList. Empty
	/// lists and lambdas whose body starts on a later line, where the line ends with "=&gt;", are
	/// left alone.
	/// </summary>
	private static void ConvertLambdaParameters(ref string line, ScopeModifiers scope)
	{
		var arrowPos = - 1;
		while ((arrowPos = CodeString.IndexOfCode(line, "=>", arrowPos + 1, false, true)) > 0) // Lambdas
		{
			if (App.Cancelled)
			{
				return;
			}

			if (CodeString.PreviousNonSpaceChar(line, arrowPos - 1) == ')')
			{
				int idx3 = line.LastIndexOf(')', arrowPos - 1);
				int idx4 = Brackets.FindOpening(line, idx3);
				if (idx4 > - 1)
				{
					string methodArgs = Brackets.GetContents(line, idx4, idx3);
					if (methodArgs.Length > 0 && ! StringMethods.EndsWith(line, "=>"))
					{
						List<string> parameterNames = new List<string>();
						List<string> parameterTypes = new List<string>();
						int parameterCount;
						string convertedParameters = StatementConverter.ConvertParameterList(methodArgs, true, null, parameterNames, parameterTypes, out parameterCount, true, -1);
						line = CodeString.ReplaceRange(line, idx4 + 1, idx3 - idx4 - 1, convertedParameters);
					}
				}
			}
		}
	}
	/// <summary>
	/// Clears the per-method state when a method's closing brace is reached. A pending static
	/// initializer call is emitted one indent level shallower than the closing line.
	/// </summary>
	private static void EndMethod(ScopeModifiers scope, string line, List<string> refParameters, List<string> outParameters, Dictionary<string, int> variableCounts, Dictionary<string, int> tempVariableCounts, System.Text.StringBuilder convertedLines)
	{
		scope.InCodeBlock = false;
		scope.IsStatic = false;
		scope.InInitializeComponent = false;
		scope.CurrentMethodReturnType = "";
		scope.CurrentMethod = null;

		TypeContext.Instance.ClearSavedLine();

		if (scope.HasStaticInitializer)
		{
			convertedLines.Append("\r\n\r\n" + CodeString.RemoveIndentation(CodeString.GetIndentation(line), PythonSyntax.Indent.Length) + "_static_initializer()");
			scope.HasStaticInitializer = false;
		}

		ScopeTracker.ResetMethodScope();

		variableCounts.Clear();
		tempVariableCounts.Clear();
		refParameters.Clear();
		outParameters.Clear();
	}
	/// <summary>
	/// Used only to decide whether a LINQ note is added; it checks a fixed set of query method
	/// calls.
	/// </summary>
	private static bool UsesLinqMethods(string line)
	{
		return CodeString.IndexOfCode(line, ".Where(", 0, false, true) > - 1 || CodeString.IndexOfCode(line, ".Distinct(", 0, false, true) > - 1 || CodeString.IndexOfCode(line, ".OrderBy(", 0, false, true) > - 1 || CodeString.IndexOfCode(line, ".OrderByDescending(", 0, false, true) > - 1 || CodeString.IndexOfCode(line, ".ThenBy(", 0, false, true) > - 1 || CodeString.IndexOfCode(line, ".ThenByDescending(", 0, false, true) > - 1;
	}
	/// <summary>
	/// Reports a query expression when the keyword "from" is followed by something other than '(',
	/// '.' or '{' and no local, parameter, field or property is named "from". For example, "from c
	/// in items" returns true, while "from.Count" returns false.
	/// </summary>
	private static bool UsesLinqQuery(string line)
	{
		int fromPos = CodeString.IndexOfKeyword(line, "from", 0, true);
		if (fromPos > - 1)
		{
			int charPos = fromPos + "from".Length;
			if (charPos < line.Length)
			{
				switch (CodeString.NextNonSpaceChar(line, charPos))
				{
				case '(':
				case '.':
				case '{':
					return false;
				}
				if (! SymbolContext.Instance.IsLocalVariable("from") && ! SymbolContext.Instance.IsParameter("from") && ! SymbolContext.Instance.IsField("from") && ! SymbolContext.Instance.IsProperty("from"))
					return true;
			}
		}

		return false;
	}
	/// <summary>
	/// When initializers are enabled and the type body starts with a brace, initializer statements
	/// are inserted right after that brace. A type with no constructors gets a parameterless public
	/// constructor containing them. A type with several constructors gets an initialize method that
	/// each constructor calls. With exactly one constructor nothing is added here, because
	/// ConvertMethodDeclaration inserts them into that constructor.
	/// </summary>
	private static void AddInitializerConstructor(string line, List<string> lines, int lineIndex)
	{
		if (Initializers.AddToClasses == true)  // Add an auto-generated initializer to all classes.
		{
			int classStart = CodeAnalysis.NextNonBlankLineIndex(lines, lineIndex + 1);
			if (classStart > - 1 && CodeString.StartsWithKeyword(lines[classStart], 0, '{', true))
			{
				string delayedInitializerBodyIndent = CodeString.GetIndentation(line) + PythonSyntax.Indent;
				if (TypeContext.Instance.NestingDepth > 0 && delayedInitializerBodyIndent.Length > (PythonSyntax.Indent).Length)
					delayedInitializerBodyIndent = delayedInitializerBodyIndent.Substring((PythonSyntax.Indent).Length);

				ConstructorSummary classBlockInitInfo = SymbolContext.Instance.CurrentConstructors;
				if (classBlockInitInfo is null or {Count: 0})
				{
					classStart ++;
					lines.Insert(classStart, "");
					classStart ++;
					lines.Insert(classStart, delayedInitializerBodyIndent + "public " + TypeContext.Instance.GetCurrentTypeName() + "()");
					classStart ++;
					lines.Insert(classStart, delayedInitializerBodyIndent + "{");
					Initializers.InsertInitializerStatements(lines, ref classStart, delayedInitializerBodyIndent);
					classStart ++;
					lines.Insert(classStart, delayedInitializerBodyIndent + "}");
				}
				else if (classBlockInitInfo.Count > 1)
				{
					classStart ++;
					lines.Insert(classStart, "");
					classStart ++;
					lines.Insert(classStart, delayedInitializerBodyIndent + "public void " + PythonSyntax.InitializeMethodName + "()");
					classStart ++;
					lines.Insert(classStart, delayedInitializerBodyIndent + "{");
					Initializers.InsertInitializerStatements(lines, ref classStart, delayedInitializerBodyIndent);
					classStart ++;
					lines.Insert(classStart, delayedInitializerBodyIndent + "}");
				}
			}
		}
	}
	/// <summary>
	/// Handles lambdas whose body is a braced block on the following lines. A body holding a single
	/// return statement is folded onto the arrow line, and any other body is commented out along
	/// with trailing closing punctuation. If no such lambda is found, the input is returned
	/// unchanged.
	/// </summary>
	public static string ConvertBlockLambdas(string code)
	{
		var lines = new List<string>(CodeString.SplitLines(code));
		var convertedLines = new System.Text.StringBuilder();
		bool foundBlockLambda = false;

		int i = - 1;
		while (i < lines.Count - 1)
		{
			if (App.Cancelled)
			{
				return "";
			}

			ConversionComments.Clear(); // Clear the conversion error string variable.

			i++;
			string line = lines[i].TrimEnd('\r'); // For text read from a file under Linux.

			if (line == "ignore")
				continue;
			string commentPart = "";

			if (! CodeString.StartsWithKeyword(line, 0, Comments.Marker, true, true, true))
			{
				Comments.SplitOff(ref line, out commentPart);

				int arrowPos = - 1;
				while ((arrowPos = CodeString.IndexOfCode(line, "=>", arrowPos + 1, false, true)) > - 1)
				{
					int afterArrow = arrowPos + "=>".Length;
					// A candidate arrow ends the line or is followed by '{', and the next
					// non-blank line must start with '{' for a block body to be found.
					if (afterArrow >= line.Length || CodeString.NextNonSpaceChar(line, afterArrow) == '{')
					{
						int openBraceIndex = CodeAnalysis.NextNonBlankLineIndex(lines, i + 1);
						if (openBraceIndex > - 1 && StringMethods.StartsWith(lines[openBraceIndex].TrimStart(), '{'))
						{
							foundBlockLambda = true;
							int closeBraceIndex = BraceLines.FindClosingBrace(lines, openBraceIndex);
							if (closeBraceIndex > - 1)
							{
								bool converted = false;
								// Folds a one-line return body. For example, "f(x =>", "{",
								// "return x * 2;", "})" becomes "f(x => x * 2)". The text after
								// the closing brace is appended, the brace and body lines are
								// marked "ignore", and a following line starting with ')' or ','
								// is joined as well.
								if (closeBraceIndex == openBraceIndex + 2)
								{
									string body = lines[openBraceIndex + 1].Trim();
									if (StringMethods.StartsWith(body, "return "))
									{
										line = line.Insert(arrowPos + "=>".Length, " " + body.Substring("return ".Length).TrimEnd(';', ' '));
										converted = true;
										string closingLine = lines[closeBraceIndex].Trim();
										if (closingLine.Length > 1)
										{
											line += closingLine.Substring(1);
										}
										lines[openBraceIndex] = "ignore";
										lines[openBraceIndex + 1] = "ignore";
										lines[closeBraceIndex] = "ignore";
										if (closeBraceIndex + 1 < lines.Count)
										{
											string nextLine = lines[closeBraceIndex + 1].Trim();
											if (StringMethods.StartsWith(nextLine, ')') || StringMethods.StartsWith(nextLine, ','))
											{
												line += nextLine;
												lines[closeBraceIndex + 1] = "ignore";
											}
										}
									}
								}
								// Other bodies are commented out. Following lines that start with
								// ')', ',' or ';' are commented too. A '{' line right after a line
								// ending in "=>" is treated as another block lambda body, and the
								// scan stops at the first other code line.
								if (! converted)
								{
									ConversionComments.Add(CommentType.BlockLambda);
									BraceLines.CommentOutBlock(ref line, lines, i);
									string previousLine = "";
									for (int j = closeBraceIndex + 1; j < lines.Count; j++)
									{
										string trimmedLine = lines[j].TrimStart();
										if (trimmedLine.TrimEnd().Length != 0 && ! CodeString.StartsWithKeyword(trimmedLine, 0, Comments.Marker, true, true, true))
										{
											if (StringMethods.StartsWith(trimmedLine, ')') || StringMethods.StartsWith(trimmedLine, ',') || StringMethods.StartsWith(trimmedLine, ';'))
											{
												lines[j] = Comments.CommentOut(lines[j]);
											}
											else
											{
												if (! StringMethods.StartsWith(trimmedLine, '{') || ! StringMethods.EndsWith(previousLine.TrimEnd(), "=>"))
												{
													break;
												}
												int nestedCloseIndex = BraceLines.FindClosingBrace(lines, j);
												BraceLines.CommentOutNextBlock(lines, j - 1);
												previousLine = lines[nestedCloseIndex].TrimStart();
												continue;
											}
											previousLine = trimmedLine;
										}
									}
									// Once a body has been commented out, the remaining arrows on
									// this line are not examined.
									break;
								}
							}
						}
					}
				}

				ConversionComments.AppendTo(convertedLines);
			}
			if (convertedLines.Length == 0)
				convertedLines.Append(line);
			else
			{
				convertedLines.Append("\r\n" + line);
			}
			if (commentPart.Length > 0)
			{
				convertedLines.Append(" " + Comments.Marker + commentPart);
			}
		}

		if (foundBlockLambda)
		{
			return convertedLines.ToString();
		}
		return code;
	}
}
