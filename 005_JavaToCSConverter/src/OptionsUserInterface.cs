/*
 * Drives conversion and saving from the editor: ConvertToTarget and ConvertSample build a
 * SaveResultsParameters and pass it to ExecuteSaveResults, then format the header and source
 * results and append them to the source editor. ExecuteSaveResults runs the parameters' Save
 * directly in command-line mode, or on one shared BackgroundWorker while pumping the message loop.
 * The static fields currentParameters and saveError carry the work item and any exception between
 * the two threads. MainWindow.saveInProgress makes both conversion entry points return at once
 * while a save is running. Save writes results to a .h file, and when no file list is kept also to
 * a sibling .cpp, after moving any existing file to a numbered backup. The smaller handler classes
 * record local-variable keys, rewrite method-call text within a statement, and flag synchronized
 * code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Static entry points shared by the window and command-line mode; all state lives in static
/// fields, so only one save can be tracked at a time.
/// </summary>
internal static class OptionsUserInterface
	{
	/// <summary>
	/// A single worker serves every call; ExecuteSaveResults polls it until it is idle before
	/// returning, so one run finishes before the next can start from this path.
	/// </summary>
	private static readonly BackgroundWorker backgroundWorker = new BackgroundWorker();
	/// <summary>
	/// Set by ExecuteSaveResults before the worker starts and read by BackgroundWorkerDoWork on the
	/// worker thread.
	/// </summary>
	private static SaveResultsParameters currentParameters;
	/// <summary>
	/// Holds an exception thrown on the worker thread so ExecuteSaveResults can rethrow it on the
	/// calling thread; null means the last background save succeeded.
	/// </summary>
	private static Exception saveError;

	/// <summary>
	/// Runs once before first use; DoWork is the only event handler attached here.
	/// </summary>
	static OptionsUserInterface()
		{
		backgroundWorker.WorkerReportsProgress = true;
		backgroundWorker.WorkerSupportsCancellation = true;
		backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorkerDoWork);
		}

	/// <summary>
	/// Runs on a thread-pool thread. Catching here and storing the exception, instead of letting it
	/// escape into the worker's completion arguments, is what lets the polling loop in
	/// ExecuteSaveResults see the failure and rethrow it.
	/// </summary>
	private static void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
		try
			{
			currentParameters.Save();
			}
		catch (Exception ex)
			{
			saveError = ex;
			}
		}

	/// <summary>
	/// Runs currentParameters.Save synchronously or on the worker, and in both cases returns only
	/// after the save has finished or thrown.
	/// </summary>
	public static void ExecuteSaveResults(SaveResultsParameters parameters)
		{
		// Set before either branch and cleared in the finally, so the flag is reset even when Save
		// throws or saveError is rethrown.
		MainWindow.saveInProgress = true;
		try
			{
			currentParameters = parameters;
			// Command-line mode has no window to keep responsive, so the save runs on the calling
			// thread and its exceptions propagate directly.
			if (MainWindow.commandLineMode)
				{
				currentParameters.Save();
				}
			else
				{
				// Cleared first so an error left over from an earlier run is not rethrown after a
				// successful save.
				saveError = null;
				backgroundWorker.RunWorkerAsync();
				// Busy-wait: DoEvents keeps the window painting and processing input while the
				// worker runs, and Sleep(1) stops the loop from spinning a core. Because DoEvents
				// can dispatch other UI handlers, the conversion methods check saveInProgress
				// before doing anything.
				while (backgroundWorker.IsBusy)
					{
					Application.DoEvents();
					Thread.Sleep(1);
					}
				// Rethrows on the UI thread; throwing the stored exception object this way resets
				// its stack trace to this line.
				if (saveError != null)
					throw saveError;
				}
			}
		finally
			{
			MainWindow.saveInProgress = false;
			}
		}

	/// <summary>
	/// Writes conversion output to disk. With maintainFileList true the trimmed mainResults go to
	/// one file; otherwise the source is converted again through ExecuteSaveResults to get separate
	/// header and source text, written to file and to a .cpp beside it.
	/// </summary>
	public static void Save(string file, string source, string mainResults, bool maintainFileList)
		{
		bool dontMaintainFileList = !maintainFileList;
		// Whitespace-only results show an error and nothing is written or backed up.
		if (mainResults.Trim().Length == 0)
			{
			UserMessages.ShowError("There are no conversion results to save at this time");
			return ;
			}
		// An empty path opens a save dialog; the dialog offers only .h when no file list is kept,
		// and .h or any file otherwise.
		if (file.Length == 0)
			{
			if (dontMaintainFileList)
				{
				file = MainWindow.GetSaveFileName("Save Results (to the selected .h file and a similarly named .cpp file)", "C++ Header Files (*.h)|*.h", ".h", Settings.lastFolder, "", MainWindow.sourceEditor);
				}
			else
				file = MainWindow.GetSaveFileName("Save " + App.ProductName + " Results", "C++ Header Files (*.h)|*.h|All Files (*.*)|*.*", ".h", Settings.lastFolder, "", MainWindow.sourceEditor);
			// An empty name returned from the dialog is treated as cancel, so the method returns
			// before touching any file.
			if (file.Length == 0)
				return ;
			}

		// An existing target is moved, not copied, so the path is free for the write below.
		// Example: if out.h, out.h.bak and out.h.bak1 all exist, out.h becomes out.h.bak2.
		if (File.Exists(file))
			{
			if (!File.Exists(file + ".bak"))
				File.Move(file, file + ".bak");
			else
				{
				int bakIndex = 1;
				while (File.Exists(file + ".bak" + bakIndex))
					bakIndex++;
				File.Move(file, file + ".bak" + bakIndex);
				}
			}

		// Remembered so the next save dialog opens in the same folder.
		Settings.lastFolder = Path.GetDirectoryName(file);

		string headerResults = "";
		string modulFileContents = "";

		// The source is converted a second time here; the value passed as the file name is
		// whatever FileUtility.GetFullPath returns for file.
		if (dontMaintainFileList)
			{
			string fileNameWithoutExtension = FileUtility.GetFullPath(file);
			SaveResultsParameters saveParameters = new SaveResultsParameters(source, false, fileNameWithoutExtension, "", true);
			ExecuteSaveResults(saveParameters);
			headerResults = saveParameters.headerResults;
			modulFileContents = saveParameters.sourceResults;
			}

		string fileContents;
		if (dontMaintainFileList)
			fileContents = headerResults;
		else
			fileContents = mainResults.Trim().Replace('\n'.ToString(), "\r\n");

		// Whether a byte order mark is written depends on FileUtility.writeByteOrderMark.
		FileUtility.WriteToFile(file, fileContents, new UTF8Encoding(FileUtility.writeByteOrderMark));

		if (dontMaintainFileList)
			{
			// The sibling name drops the last two characters of file and adds .cpp; for example
			// C:\work\shape.h gives C:\work\shape.cpp.
			string sourceResults = file.Substring(0, file.Length - ".h".Length) + ".cpp";
			// Same backup rule as for the header: .bak first, then the lowest free .bakN.
			if (File.Exists(sourceResults))
				{
				if (!File.Exists(sourceResults + ".bak"))
					File.Move(sourceResults, sourceResults + ".bak");
				else
					{
					int bakIndex = 1;
					while (File.Exists(sourceResults + ".bak" + bakIndex))
						bakIndex++;
					File.Move(sourceResults, sourceResults + ".bak" + bakIndex);
					}
				}
			FileUtility.WriteToFile(sourceResults, modulFileContents, new UTF8Encoding(FileUtility.writeByteOrderMark));
			}

		// In command-line mode a successful save prints the success text and ends the application.
		if (MainWindow.commandLineMode)
			{
			Console.WriteLine(StandardText.saveSuccessful);
			Application.Exit();
			return ;
			}
		}

	/// <summary>
	/// Converts a built-in sample with the same pipeline as ConvertToTarget and, when asked, shows
	/// the sample source followed by the results in the editor.
	/// </summary>
	public static void ConvertSample(bool appendToInputWindow, Sample sample)
		{
		// Skipped while a save is running, since the DoEvents loop in ExecuteSaveResults can let
		// UI events reach this method.
		if (MainWindow.saveInProgress)
			return ;

		string source;
		string expectedResult;

		Samples.GetSourceAndTarget(sample, out source, out expectedResult, ResultFormatter.singleOutput);

		// Restarted so timing covers only this conversion.
		ConversionTimer.Reset();

		App.conversionInProgress = true;
		try
			{
			// The last argument is the negation of ResultFormatter.singleOutput, matching how the
			// two result strings are later combined by ResultFormatter.Format.
			var parameters = new SaveResultsParameters(source, true, "", "", !ResultFormatter.singleOutput);

			ExecuteSaveResults(parameters);

			string results = ResultFormatter.Format(parameters.headerResults, parameters.sourceResults);
			// With appendToInputWindow false the formatted results are built but not shown.
			if (appendToInputWindow)
				{
				MainWindow.sourceEditor.Text = source;
				MainWindow.sourceEditor.AppendTextMaintainingUndo(results);
				}
			}
		finally
			{
			// Cleared in finally so a failed conversion still leaves the app accepting new ones.
			App.conversionInProgress = false;
			}
		}

	/// <summary>
	/// Converts the editor's text and appends the formatted output to the editor, after guard
	/// checks that return early with or without a message depending on showMessages.
	/// </summary>
	public static void ConvertToTarget(string mainResults, string targetCode, bool showMessages)
		{
		if (MainWindow.saveInProgress)
			return ;

		// Whitespace-only input is rejected; with messages on, focus goes back to the editor so
		// the user can type.
		if (MainWindow.sourceEditor.Text.Trim().Length == 0)
			{
			if (showMessages)
				{
				UserMessages.ShowError("Enter some " + App.SourceLanguageName + " code to convert.");
				MainWindow.sourceEditor.Select();
				}
			return ;
			}

		// A cheap search over the whole text comes first; only if a phrase appears anywhere are
		// lines checked one by one with quoted text removed, so phrases inside string literals do
		// not stop conversion.
		if (App.detectPageDirectives || App.detectScriptBlocks)
			{
			if (TextSearch.IndexOf(MainWindow.sourceEditor.Text, "page language") > -1 || TextSearch.IndexOf(MainWindow.sourceEditor.Text, "script language") > -1)
				{
				// Sets the shared quote delimiter before RemoveQuotedText runs; the value stays
				// set after this method returns.
				Delimiters.quote = Delimiters.doubleQuote;
				List<string> lines = new List<string>(TextUtility.GetLines(MainWindow.sourceEditor.Text));
				for (int i = 0; i < lines.Count; i++)
					{
					string normalizedLine = lines[i].Trim();
					// Empty lines are skipped.
					if (normalizedLine.Length == 0)
						continue ;
					string remainder;
					Delimiters.RemoveQuotedText(ref normalizedLine, out remainder);
					// A matching line ends the method whether or not a message is shown, so
					// nothing is converted and conversionInProgress is never set.
					if (TextUtility.IndexOfWord(normalizedLine, "page language", 0, false) > -1 || TextUtility.IndexOfWord(normalizedLine, "script language", 0, false) > -1)
						{
						if (showMessages)
							{
							UserMessages.ShowError("ASP.NET script is not converted by " + App.ProductName + ".");
							}
						return ;
						}
					}
				}
			}

		// Set outside the try, but every return after this point goes through the finally that
		// clears it.
		App.conversionInProgress = true;

		if (!MainWindow.commandLineMode)
			{
			// Change tracking is off while conversion output is appended, and is switched back on
			// in the finally.
			MainWindow.sourceEditor.trackUserChanges = false;
			}

		try
			{
			ConversionTimer.Reset();

			// When conversion is blocked only a not-converted message is appended; the finally
			// still restores both flags.
			if (App.conversionBlocked)
				{
				MainWindow.sourceEditor.AppendTextMaintainingUndo(StandardText.NotConvertedMessage());
				return ;
				}
			else if (MainWindow.sourceEditor.Text == StandardText.InstructionsText() || MainWindow.sourceEditor.Text == StandardText.InvalidRuleText())
				{
				// When the editor holds the instruction or invalid-rule text, app state and the
				// editor's imports are reset before the message is appended.
				App.ResetState();
				MainWindow.sourceEditor.ResetImports();
				MainWindow.sourceEditor.AppendTextMaintainingUndo(StandardText.NotConvertedMessage());
				return ;
				}
			else if (MainWindow.sourceEditor.Text == StandardText.WelcomeText() || MainWindow.sourceEditor.Text == StandardText.SampleKeyText())
				{
				// Welcome and sample-key text get the same message but no reset.
				MainWindow.sourceEditor.AppendTextMaintainingUndo(StandardText.NotConvertedMessage());
				return ;
				}

			// The second argument is false here and true in ConvertSample; the other arguments
			// follow the same pattern.
			var parameters = new SaveResultsParameters(MainWindow.sourceEditor.Text, false, "", "", !ResultFormatter.singleOutput);

			ExecuteSaveResults(parameters);

			string output = ResultFormatter.Format(parameters.headerResults, parameters.sourceResults);
			MainWindow.sourceEditor.AppendTextMaintainingUndo(output);

			// The post-conversion check runs only after output has been appended, and only when
			// enabled.
			if (App.postConversionCheck)
				UserMessages.RunPostConversionCheck();
			}
		finally
			{
			App.conversionInProgress = false;

			// Mirrors the earlier switch-off; in command-line mode tracking was never changed.
			if (!MainWindow.commandLineMode)
				{
				MainWindow.sourceEditor.trackUserChanges = true;
				}
			}
		}
	}
/// <summary>
/// Holds the local variable names for one class and a set of keys recording where locals are used
/// inside methods.
/// </summary>
class LocalVariableHandler
	{
	private readonly string sourceClassName;
	public readonly string targetClassName;
	public readonly int classIndex;
	public readonly List<string> localVariableNames;
	/// <summary>
	/// Each key is one plain string built by AddMethod; the set keeps each distinct key once.
	/// </summary>
	public readonly HashSet<string> localVariablesInMethods = new HashSet<string>();

	public LocalVariableHandler(string sourceClassName, string targetClassName, List<string> localVariableNames, int classIndex)
		{
		this.sourceClassName = sourceClassName;
		this.targetClassName = targetClassName;
		this.localVariableNames = localVariableNames;
		this.classIndex = classIndex;
		}

	public void AddMethod(string methodName, int insertStartIndex, string variantMarker, string variable)
		{
		// Parts are joined with no separator; for example method "run", index 4, marker "" and
		// variable "x" give the key "run4x".
		string key = methodName + insertStartIndex.ToString() + variantMarker + variable;

		if (!localVariablesInMethods.Contains(key))
			localVariablesInMethods.Add(key);
		}
	}
/// <summary>
/// Rewrites calls to one source method or name inside statement text: it parses each occurrence,
/// lets its match handler update the call, rewrites arguments through parameter handlers (including
/// varargs packing), and adds an object name or class prefix.
/// </summary>
class MethodCallHandler : StatementExtensionHandler
	{
	public readonly bool isLibrarySearch;
	public readonly bool isNativeIfAvailableMap;
	public readonly bool useAlternateLibrary;
	public readonly string nameFix;
	public GetMatchHandler getMatchHandler
		{
		get;
		private set;
		}
	public VariableHandler variableHandler
		{
		get;
		private set;
		}
	public string updatedObjectName
		{
		get;
		private set;
		}
	public MethodCallHandler(string sourceName, string methodNameBefore, string methodNameFix, bool returnMatch, string targetClass, string targetClassWithoutPrefix, string targetClassName, bool extensionMethodNameFix, bool extensionMethod, bool alwaysTarget, VariableHandler variableHandler, int insertStartIndex, int classIndex, List<MethodParameter> parameters, bool usingNamespace, string targetLibClassDefault, string updatedObjectName, bool isLibrarySearch, bool isNativeIfAvailableMap, bool useAlternateLibrary)
		: base(sourceName, alwaysTarget, returnMatch, false /*methodReturnVoid*/, methodNameBefore, methodNameFix, extensionMethodNameFix, extensionMethod, false /*instanceOf*/, insertStartIndex, classIndex, parameters, usingNamespace)
		{
		// Read once from App.nameFixInput when the handler is built; later changes to that input
		// do not affect this instance.
		this.nameFix = App.nameFixInput.Trim();
		this.variableHandler = variableHandler;
		this.updatedObjectName = updatedObjectName;
		this.isLibrarySearch = isLibrarySearch;
		this.isNativeIfAvailableMap = isNativeIfAvailableMap;
		this.useAlternateLibrary = useAlternateLibrary;

		// The match handler exists only when matchToken is set; HasMatch reports this, and
		// TryConvert, TryConvertSource and UpdateGenericMatchHandler use getMatchHandler without a
		// null check, so callers need HasMatch first.
		if (matchToken)
			{
			getMatchHandler = new GetMatchHandler(targetLibClassDefault, targetClass, targetClassWithoutPrefix, targetClassName, false /*targetClassIsType*/, false /*prefixBracket*/, false, false, new MethodNameAndParameters(targetClass, targetClassWithoutPrefix), false /*instanceAndClassMethod*/);
			}
		}

	public void RemoveObjectName()
		{
		updatedObjectName = "";
		}

	/// <summary>
	/// Besides swapping the handler, updatedObjectName is refreshed from the cached mapping for
	/// sourceName, which undoes any earlier RemoveObjectName.
	/// </summary>
	public void SetVariableHandler(VariableHandler variableHandler)
		{
		this.variableHandler = variableHandler;
		updatedObjectName = Options.Mappings.GetCachedMatch(sourceName, MatchTokens.None);
		}

	/// <summary>
	/// Returns the base Copy cast to this type, so the base Copy must produce a MethodCallHandler
	/// or the cast throws.
	/// </summary>
	public MethodCallHandler Copy
		{
		get
			{
			return (MethodCallHandler)base.Copy;
			}
		}

	public override bool HasMatch
		{
		get
			{
			return getMatchHandler != null;
			}
		}

	public override bool TryConvert(string source, bool insideMethod, out string token, out string remainder, out string className, bool keepQuotedStringWithoutSubstitution = false)
		{
		return getMatchHandler.TryConvert(source, insideMethod, out token, out remainder, out className, keepQuotedStringWithoutSubstitution);
		}

	public override bool TryConvertSource(string source, out string result, out string remainder, out string className, bool keepQuotedStringWithoutSubstitution = false)
		{
		return getMatchHandler.TryConvertSource(source, out result, out remainder, out className, keepQuotedStringWithoutSubstitution);
		}

	/// <summary>
	/// True only when full rewriting is on, an owner class is known, a method is parsed at
	/// methodStartIndex in global context, and HandleMultipleParameters finds a parameter list or
	/// has none to rewrite.
	/// </summary>
	public bool TryHandleGlobalCall(ref string methodCallStatement, string className, ref int methodStartIndex, bool insideBrackets)
		{
		string methodName;
		string remainder;
		int parametersStartIndex;
		int parametersEndIndex;
		if (!onlyUpdateTypeAndName && ownerClassName.Length > 0 && ParserUtility.TryGetMethodWithParameters(methodCallStatement, sourceName, methodStartIndex, MethodContext.Global, insideClassType, targetClassName, namesAndTypes, reflections, out methodName, out remainder, className, out parametersStartIndex, out parametersEndIndex, extendedListHandler, insideBrackets, InsertCodeTypes.UserCode, currentMethodParameters, expandedBools, expandedInts)
			&& HandleMultipleParameters(ref methodCallStatement, sourceName, methodName, remainder, false, 0, ref parametersStartIndex, ref methodStartIndex, ref parametersEndIndex))
			return true;
		return false;
		}

	/// <summary>
	/// The first search is only a quick check; ReplaceMethodName then scans the statement again
	/// from its start.
	/// </summary>
	public void ReplaceClassLevelCalls(ref string methodCallStatement, string className, bool insideBrackets)
		{
		if (TextUtility.IndexOfIdentifier(methodCallStatement, sourceName, 0, false, true) > -1)
			{
			ReplaceMethodName(ref methodCallStatement, sourceName, MethodContext.ClassLevel, className, insideBrackets, false, 0);
			}
		}

	/// <summary>
	/// The nameFix parameter hides the field of the same name. Inside a class type there is one
	/// class-level pass; otherwise a global pass runs only for read-source statements, then a
	/// class-level pass that may insert a base prefix.
	/// </summary>
	public void ReplaceCalls(ref string methodCallStatement, string nameFix, string className, int methodStartIndex, bool insideBrackets)
		{
		if (onlyUpdateTypeAndName)
			return ;

		if (CppUtility.Patterns.IsExcluded(sourceName))
			return ;

		if (insideClassType)
			{
			if (TextUtility.IndexOfIdentifier(methodCallStatement, sourceName, 0, false, true) > -1)
				{
				ReplaceMethodName(ref methodCallStatement, sourceName, MethodContext.ClassLevel, className, insideBrackets, false, methodStartIndex);
				}
			}
		else
			{
			if (isReadSourceStatement && TextUtility.IndexOfIdentifier(methodCallStatement, sourceName, 0, false, true) > -1)
				{
				ReplaceMethodName(ref methodCallStatement, sourceName, MethodContext.Global, nameFix, insideBrackets, false, 0);
				}

			if (TextUtility.IndexOfWord(methodCallStatement, sourceName, 0, true) > -1)
				{
				ReplaceMethodName(ref methodCallStatement, sourceName, MethodContext.ClassLevel, className, insideBrackets, true /*onlyInstanceContext*/, methodStartIndex);
				}
			}
		}

	/// <summary>
	/// Parsing is anchored at the this keyword at index, not at sourceName.
	/// </summary>
	public bool TryHandleThisCall(ref string statement, int index, string className, bool insideBrackets)
		{
		string methodName;
		string remainder;
		int parametersStartIndex;
		int parametersEndIndex;
		if (ParserUtility.TryGetMethodWithParameters(statement, CppKeywords.thisKeyword, index, MethodContext.ClassLevel, insideClassType, targetClassName, namesAndTypes, reflections, out methodName, out remainder, className, out parametersStartIndex, out parametersEndIndex, extendedListHandler, insideBrackets, InsertCodeTypes.UserCode, currentMethodParameters, expandedBools, expandedInts)
			&& HandleMultipleParameters(ref statement, CppKeywords.thisKeyword, methodName, remainder, false, 0, ref parametersStartIndex, ref index, ref parametersEndIndex))
			return true;
		return false;
		}

	/// <summary>
	/// Handled only when the other target class name equals this handler's target class.
	/// </summary>
	public bool TryHandleBaseCall(ref string methodCallStatement, string className, string otherTargetClassName, bool insideBrackets, int methodStartIndex)
		{
		string methodName;
		string remainder;
		int parametersStartIndex;
		int parametersEndIndex;
		if (targetClassName == otherTargetClassName && ParserUtility.TryGetMethodWithParameters(methodCallStatement, "base", methodStartIndex, MethodContext.ClassLevel, insideClassType, targetClassName, namesAndTypes, reflections, out methodName, out remainder, className, out parametersStartIndex, out parametersEndIndex, extendedListHandler, insideBrackets, InsertCodeTypes.UserCode, currentMethodParameters, expandedBools, expandedInts)
			&& HandleMultipleParameters(ref methodCallStatement, "base", methodName, remainder, false, 0, ref parametersStartIndex, ref methodStartIndex, ref parametersEndIndex))
			return true;
		return false;
		}

	/// <summary>
	/// Unlike the other Try methods, this runs only when onlyUpdateTypeAndName is set, searching
	/// for variable from index.
	/// </summary>
	public bool TryHandleMethodInScope(ref string method, string className, string variable, int index, bool insideBrackets)
		{
		if (onlyUpdateTypeAndName && ownerClassName.Length > 0)
			{
			int methodIndex = TextUtility.IndexOfIdentifier(method, variable, index, false, true);
			string methodName;
			string remainder;
			int parametersStartIndex;
			int parametersEndIndex;
			if (ParserUtility.TryGetMethodWithParameters(method, variable, methodIndex, MethodContext.ClassLevel, insideClassType, targetClassName, namesAndTypes, reflections, out methodName, out remainder, className, out parametersStartIndex, out parametersEndIndex, extendedListHandler, insideBrackets, InsertCodeTypes.UserCode, currentMethodParameters, expandedBools, expandedInts)
				&& HandleMultipleParameters(ref method, variable, methodName, remainder, false, 0, ref parametersStartIndex, ref methodIndex, ref parametersEndIndex))
				return true;
			}
		return false;
		}

	/// <summary>
	/// Visits each occurrence of name left to right. HandleMultipleParameters moves index forward
	/// past any text it inserts, so the next search, starting at index + 1, does not hit the same
	/// occurrence again.
	/// </summary>
	private void ReplaceMethodName(ref string methodCallStatement, string name, MethodContext methodContext, string className, bool insideBrackets, bool onlyInstanceContext, int methodStartIndex)
		{
		int index = -1;
		while ((index = TextUtility.IndexOfIdentifier(methodCallStatement, name, index + 1, false, true)) > -1)
			{
			// Checked once per occurrence, so a long statement can be abandoned partway with some
			// calls already rewritten.
			if (App.cancelRequested)
				return ;
			string methodName;
			string remainder;
			int parametersStartIndex;
			int parametersEndIndex;
			if (ParserUtility.TryGetMethodWithParameters(methodCallStatement, name, index, methodContext, insideClassType, targetClassName, namesAndTypes, reflections, out methodName, out remainder, className, out parametersStartIndex, out parametersEndIndex, extendedListHandler, insideBrackets, InsertCodeTypes.UserCode, currentMethodParameters, expandedBools, expandedInts))
				{
				HandleMultipleParameters(ref methodCallStatement, name, methodName, remainder, onlyInstanceContext, methodStartIndex, ref parametersStartIndex, ref index, ref parametersEndIndex);
				if (methodName.Length == 0 && methodContext == MethodContext.ClassLevel && index < methodCallStatement.Length && TextUtility.IsIdentifierAt(methodCallStatement, index, name, false, true, true))
					{
					CppUtility.Patterns.FixMemberFieldIfApplicable(ref methodCallStatement, index, className, insideBrackets);
					}
				}
			}
		}

	/// <summary>
	/// Applies four steps in order to one occurrence at index: match-handler update, optional base
	/// prefix, argument rewriting, and object-name or class prefix. Each later step first checks
	/// that name is still at index. Returns false only when the parameter list start cannot be
	/// found.
	/// </summary>
	private bool HandleMultipleParameters(ref string statement, string name, string methodName, string remainder, bool onlyInstanceContext, int methodStartIndex, ref int parametersStartIndex, ref int index, ref int parametersEndIndex)
		{
		if (getMatchHandler != null)
			{
			// A matched call that needs arguments but came back with no remainder gets it read
			// from the statement up to parametersEndIndex.
			if (matchToken && remainder.Length == 0 && numNeededParameters > 0)
				{
				remainder = ParseUtility.GetRemainder(statement, index, parametersEndIndex, currentMethodParameters);
				}
			int previousStartIndex = parametersStartIndex;
			getMatchHandler.Update(ref statement, methodName, ref parametersStartIndex, ref parametersEndIndex, remainder);
			// Update may change the text; index is shifted by how far parametersStartIndex moved.
			// Example: if the start moves from 10 to 15, an index of 3 becomes 8.
			index = index + (parametersStartIndex - previousStartIndex);
			}

		if (index < statement.Length && TextUtility.IsIdentifierAt(statement, index, name, false, true, true))
			{
			// In instance-only mode a base-> prefix is inserted before the name; index and
			// parametersEndIndex both move by its length so they still point at the name and the
			// list end.
			if (onlyInstanceContext && methodName != SyntaxToken.baseKeyword)
				{
				string baseString = TextUtility.PrefixWithIndent(methodStartIndex, SyntaxToken.baseKeyword + "->");
				statement = statement.Insert(index, baseString);
				index = index + baseString.Length;
				parametersEndIndex = parametersEndIndex + baseString.Length;
				methodName = baseString.Substring(0, baseString.Length - "->".Length);
				}
			}
		if (currentMethodParameters != null && index < statement.Length && TextUtility.IsIdentifierAt(statement, index, name, false, true, true))
			{
			// Arguments are rewritten only when the method's parameters are known.
			int parameterLabelsIndex = MethodParser.GetParameterListStart(statement, index, name, out remainder);
			if (parameterLabelsIndex == -1)
				return false;
			string parameters = BracketUtility.GetInnerText(statement, parameterLabelsIndex);
			if (parameters.Length > 0)
				{
				string[] parameterArray = TextUtility.SplitOutsideQuotes(parameters, ',', false);
				string newParameters = "";
				bool wasUpdated = false;
				for (int i = 0; i < parameterArray.Length; i++)
					{
					if (i > 0)
						newParameters += ", ";
					string parameter = parameterArray[i].Trim();
					ParameterHandler parameterHandler;
					// At the last declared parameter with varargs, the remaining arguments are
					// packed. More arguments than declared always pack. Exactly as many pack
					// unless the last one parses as an array instantiation or reference with a
					// non-empty comma part or named std::vector. Example: two parameters,
					// arguments "a, 1, 2, 3" with useVectorForVarArgs become "a, std::vector<T> {
					// 1, 2, 3 }".
					if (extendedListHandler.hasVarArgs && i == numNeededParameters - 1)
						{
						bool isArray = false;
						ParameterHandler nextHandler;
						if (parameterArray.Length > numNeededParameters)
							isArray = true;
						else if (parameterArray.Length == numNeededParameters)
							{
							string arrayName;
							string arrayLength;
							string commaString;
							if (ArrayUtility.IsValidInstantiationOrReference(parameter, out arrayName, out arrayLength, out commaString, false, false))
								{
								if (commaString.Length == 0 && arrayName != "std::vector")
									{
									isArray = true;
									}
								}
							else
								isArray = true;
							}

						if (isArray)
							{
							if (Options.General.useVectorForVarArgs)
								newParameters = newParameters + "std::vector<" + currentMethodParameters[i].Type + "> { ";
							else
								newParameters = newParameters + CppKeywords.arrayKeyword + " " + currentMethodParameters[i].Type + "[] {";
							wasUpdated = true;
							}
						// Every trailing argument goes through a handler built from the varargs
						// parameter, wrapped or not.
						nextHandler = new ParameterHandler(currentMethodParameters[varArgsIndex].Name, currentMethodParameters[varArgsIndex].Type, "");

						for (int j = i; j < parameterArray.Length; j++)
							{
							if (j > i)
								newParameters += ", ";
							string temp = parameterArray[j].Trim();
							nextHandler.Update(ref temp, false);
							newParameters += temp;
							}
						// Both branches leave the loop, because the varargs parameter consumed all
						// remaining arguments.
						if (isArray == false)
							break ;
						newParameters += " }";
						break ;
						}
					// Other arguments use their own parameter's handler; a handler that makes no
					// change leaves wasUpdated alone.
					parameterHandler = currentMethodParameters[i].GetHandler(methodName, remainder);
					if (parameterHandler != null && parameterHandler.Update(ref parameter, false))
						wasUpdated = true;
					newParameters += parameter;
					}
				// Text between the brackets is replaced only when some argument changed, leaving
				// untouched calls as they were.
				if (wasUpdated)
					{
					int closingIndex = BracketUtility.GetClosingIndex(statement, parameterLabelsIndex);
					if (closingIndex > -1)
						statement = TextUtility.ReplaceRange(statement, parameterLabelsIndex + 1, closingIndex - parameterLabelsIndex - 1, newParameters);
					}
				}
			}
		if (!onlyUpdateTypeAndName && index < statement.Length && TextUtility.IsIdentifierAt(statement, index, name, false, true, true))
			{
			string className = "";
			// The name is replaced by the mapped object name. When no method name was parsed and
			// the patterns match, a prefix is also inserted: the owner class with :: inside a
			// class type, this with -> elsewhere.
			if (updatedObjectName.Length > 0)
				{
				if (methodName.Length == 0)
					{
					if (CppUtility.Patterns.IsObjectMatch(updatedObjectName) || CppUtility.Patterns.IsClassMatch(sourceName, updatedObjectName))
						{
						if (insideClassType)
							className = ownerClassName;
						else
							className = CppKeywords.thisKeyword;
						}
					}
				statement = TextUtility.ReplaceRange(statement, index, name.Length, updatedObjectName);
				}
			else if (methodName.Length == 0 && CppUtility.Patterns.IsMethodMatch(sourceName))
				{
				if (insideClassType)
					className = ownerClassName;
				else
					className = CppKeywords.thisKeyword;
				}
			if (className.Length > 0)
				{
				if (insideClassType)
					{
					statement = statement.Insert(index, className + "::");
					index = index + (className + "::").Length;
					}
				else
					{
					statement = statement.Insert(index, className + "->");
					index = index + (className + "->").Length;
					}
				}
			// Moves index past the replaced name so ReplaceMethodName's next search starts after
			// it.
			if (updatedObjectName.Length > 0)
				index = index + updatedObjectName.Length;
			}
		return true;
		}

	/// <summary>
	/// Rebinds method parameters whose names appear in previousParameters to the types at the same
	/// position in newParameters. It does nothing unless both lists exist and have equal counts.
	/// The copies are updated and then replace currentMethodParameters.
	/// </summary>
	public void MapTypeGenericParameters(List<string> previousParameters, List<string> newParameters)
		{
		if (currentMethodParameters == null || currentMethodParameters.Count == 0)
			return ;
		if (previousParameters != null && newParameters != null && previousParameters.Count == newParameters.Count)
			{
			List<MethodParameter> parameterCopies = new List<MethodParameter>();
			for (int i = 0; i < currentMethodParameters.Count; i++)
				{
				MethodParameter parameterCopy = currentMethodParameters[i].Copy;
				parameterCopies.Add(parameterCopy);
				for (int j = 0; j < previousParameters.Count; j++)
					{
					if (currentMethodParameters[i].Name == previousParameters[j])
						{
						string targetType;
						string generic1;
						string generic2;
						// Example: with previous [T, U] and new [A, B], a parameter named U takes
						// the types parsed from B.
						MethodParser.ParseLibraryTypes(newParameters[j], out targetType, out generic1, out generic2);
						string genericValueType;
						if (generic1.Length > 0)
							genericValueType = generic1;
						else
							genericValueType = "";
						string secondGeneric = generic2;
						parameterCopy.UpdateTargetLibType(TypeMapping.GetValueType(targetType), genericValueType, secondGeneric);

						// Only the first matching name is used for each parameter.
						break ;
						}
					}
				}
			currentMethodParameters = parameterCopies;
			}
		}

	/// <summary>
	/// Replaces the match handler with one built from the parsed matching type when its name
	/// appears in unmatchedGenerics; the lists must have equal counts, and only the first match is
	/// used.
	/// </summary>
	public void UpdateGenericMatchHandler(List<string> unmatchedGenerics, List<string> genericsMatching)
		{
		if (unmatchedGenerics != null && genericsMatching != null && unmatchedGenerics.Count == genericsMatching.Count)
			{
			for (int i = 0; i < unmatchedGenerics.Count; i++)
				{
				if (getMatchHandler.Name == unmatchedGenerics[i])
					{
					string targetType;
					string generic1;
					string generic2;
					MethodParser.ParseLibraryTypes(genericsMatching[i], out targetType, out generic1, out generic2);

					string valueType = TypeMapping.GetValueType(targetType);
					getMatchHandler = new GetMatchHandler(targetType, valueType, generic1, generic2, false, false, false, false, new MethodNameAndParameters(), false);
					break ;
					}
				}
			}
		}
	}
/// <summary>
/// Tracks whether the statement being converted sits in synchronized code; once isSynchronized is
/// set, nothing here clears it.
/// </summary>
class SimpleStatementHandler : StatementHandler
	{
	public bool isSynchronized
		{
		get;
		private set;
		}

	public SimpleStatementHandler(string sourceClassOfManager, string methodNameBeingConverted, ConvertedTypeCode typeCode, List<string> codeStack, bool attemptPreserveCast, bool isStatic)
		: base(sourceClassOfManager, methodNameBeingConverted, typeCode, codeStack, attemptPreserveCast, isStatic)
		{
		}

	/// <summary>
	/// Looks back through earlier lines from methodLineIndex for a synchronized(this) label; the
	/// found index itself is not used.
	/// </summary>
	public void InitialHandling(List<string> previousLines, int methodLineIndex)
		{
		int synchronizedIndex;
		if (LabelFactory.TryGetLabelStart(previousLines, "synchronized(this)", methodLineIndex, true, false, out synchronizedIndex, "", false /*includesBrackets*/))
			{
			isSynchronized = true;
			}
		}

	/// <summary>
	/// Any non-lambda statement containing the word synchronized sets the flag; lambdas are
	/// skipped.
	/// </summary>
	public void Update(string statement, bool isLambda)
		{
		if (!isLambda && TextUtility.IndexOfWord(statement, "synchronized", 0, true) > -1)
			{
			isSynchronized = true;
			}
		}
	}
