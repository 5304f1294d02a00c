/*
 * Runs the preprocessing stage of a C++ source conversion. It checks the source and target
 * folders, gathers source files by the configured extensions and lets the user omit some. It then
 * makes two passes over the files and hands the collected output to CodeFixerPass. Preprocess
 * walks a file's lines. It strips comments, normalizes directives and records #define macros. It
 * expands #include lines by splicing header text into the same line list it is iterating, wrapped
 * in marker comment lines that later iterations read to track region state. PreprocWithIncludeFile
 * resolves each header through a chain of folders and prompts, and picks the markers. Shared state
 * lives in static fields of Converter, clsFormattingOptions, ProjectPaths and
 * clsSystemHeaderFiles, and Converter.converting blocks a second run while one is active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
/**********************************************************************************************************************/
static class PreprocessorPass
	{
	/// <summary>
	/// Acts only when exactly two arguments count; with omitLast true the final argument is left
	/// out of that count. If the first argument is an existing folder, the two are used as source
	/// and target folders for a full run. If it is an existing file, that single file is
	/// preprocessed into the second argument's folder. Any other argument count, or a first
	/// argument that is neither a folder nor a file, does nothing.
	/// </summary>
	public static void PreprocessFilesForMultipleProjectFolders(String[] args, bool omitLast)
		{
		// For args {"src", "dst", "extra"} with omitLast true, this gives 2 and the first branch
		// is taken.
		int numProjectFolders;
		if (omitLast)
			numProjectFolders = args.Length - 1;
		else
			numProjectFolders = args.Length;

		if (numProjectFolders == 2)
			{
			// Specified 2 folders, the input and output project folder.
			if (Directory.Exists(args[0].Trim()))
				{
				// GetFullPath resolves relative arguments against the process's current directory,
				// so everything after this sees absolute paths.
				string sourceProjectFolder = Path.GetFullPath(args[0].Trim());
				string targetProjectFolder = Path.GetFullPath(args[1].Trim());

				// PreprocessFiles reads its folders from these main form fields, not from
				// parameters, so they must be set before the call.
				Converter.mainForm.txtSourceFolder = sourceProjectFolder;
				Converter.mainForm.txtTargetFolder = targetProjectFolder;

				// True means the run comes from supplied arguments: FileDependencies skips the
				// omission dialog and the closing report display is skipped.
				PreprocessFiles(true);
				}
			// Specified 2 files, a source txt file and a project folder in which to store them 
			// after the converting them by the preprocessor.
			else if (File.Exists(args[0].Trim()))
				{
				string sourceTxtFilePath = Path.GetFullPath(args[0].Trim());
				string useTargetProjectFolder = Path.GetFullPath(args[1].Trim());

				// PreprocWithIncludeFile tries sourceFolder first when resolving an include, so it
				// is pointed at the file's own folder.
				clsFormattingOptions.sourceFolder = Path.GetDirectoryName(sourceTxtFilePath);

				string sourceCode;
				FileUtility.ReadAllText(sourceTxtFilePath, out sourceCode);

				// The file's text goes into the main form's source code field, and SetTargets runs
				// before PreprocessSingleFile is given the target folder.
				Converter.mainForm.txtSourceCode = sourceCode;
				SingleFileConversion.SetTargets(Path.GetFileName(sourceTxtFilePath), Path.GetDirectoryName(sourceTxtFilePath), false);
				SingleFileConversion.PreprocessSingleFile(useTargetProjectFolder, Converter.mainForm.txtTargetCode);
				}
			}
		}//PreprocessFilesForMultipleProjectFolders

	/// <summary>
	/// Preprocesses every source file in the selected folder. Each validation failure either prints
	/// to the console (command line mode) or shows a message and reopens the matching folder
	/// picker, then returns. Up to that point no run state has been changed.
	/// </summary>
	public static void PreprocessFiles(bool preprocessingOnlySuppliedArguments)
		{
		// The progress display is cleared even when the in-progress check below refuses the call.
		Converter.mainForm.TrackProgress("");

		// Converter.converting is set inside the try below and cleared in its finally. A call made
		// while a run is active therefore returns here at once.
		if (Converter.converting)
			return;

		// Despite its name, this holds the source folder path and is used as a folder throughout.
		string inputFile = Converter.mainForm.txtSourceFolder;
		if (inputFile.Length == 0)
			{
			if (Converter.runningFromCommandLine)
				Console.WriteLine("A folder was not specified for the C++ source files.");
			else
				{
				WinFormsUtility.ShowInformation("Select a folder for the C++ source files.");
				Converter.mainForm.btnSourceFolder_Click();
				}

			return;
			}

		if (!Directory.Exists(inputFile))
			{
			if (Converter.runningFromCommandLine)
				Console.WriteLine("The C++ source folder specified could not be found.  The source specified was " + inputFile + ".");
			else
				{
				WinFormsUtility.ShowInformation("The C++ source folder specified could not be found.");
				Converter.mainForm.btnSourceFolder_Click();
				}

			return;
			}

		string outputProjectFolder = Converter.mainForm.txtTargetFolder;

		// When ValidTarget rejects the target, the target picker opens and the run stops before
		// any flag or cursor is changed.
		if (!Converter.ValidTarget(outputProjectFolder, inputFile))
			{
			Converter.mainForm.btnTargetFolder_Click();
			return;
			}
		
		// In GUI mode the convert control is disabled and a wait cursor is shown. The finally
		// block reverses both on every exit path.
		if (!Converter.runningFromCommandLine)
			Converter.mainForm.convertEnabled = false;

		if (!Converter.runningFromCommandLine)
			Converter.SetWaitCursor();

		try
			{
			// Set inside the try so that every early return below, such as no files found, a
			// cancel or a forced stop, still clears it in finally.
			Converter.converting = true;

			Converter.mainForm.TrackProgress(outputProjectFolder);

			// ProjectPaths and the report lists are static and are reset here for each run, before
			// any file is read.
			ProjectPaths.outputFolder = outputProjectFolder;
			ProjectPaths.inputFolder = inputFile;

			clsConversionReport.SetUpLists();

			// Each configured extension gets "*" prepended, so ".cpp" searches "*.cpp". All
			// matches go into one list.
			List<String> csharpFiles = new List<string>();
			foreach (String Extension in Options.preprocessing.sourceCodeFileExtensions)
				FileUtility.FindFiles(inputFile, "*" + Extension, csharpFiles);

			if (csharpFiles.Count == 0)
				{
				if (Converter.runningFromCommandLine)
					Console.WriteLine("No C++ source files were found in the folder specified.  The source specified was " + inputFile + ".");
				else
					{
					WinFormsUtility.ShowInformation("No C++ source files were found in the folder specified.");
					Converter.mainForm.btnSourceFolder_Click();
					}

				return;
				}
			//--------------------------------------------------------------------------------

			PreprocessorState.Reset();

			bool CanceledByUser;
			// Passed by ref because FileDependencies may replace the list with the files chosen in
			// the dialog.
			FileDependencies(inputFile, ref csharpFiles, preprocessingOnlySuppliedArguments, out CanceledByUser);
			if (CanceledByUser)
				return;

			// Progress updating is turned off for the passes and turned back on near the end of
			// the try block.
			Converter.mainForm.setProgress = false;

			List<string> previousOutputFiles = new List<string>();
			// The output files present before this run are listed now, before anything is written,
			// and handed to DeleteStaleOutputFiles once both passes succeed.
			FileUtility.CollectOutputFiles(inputFile, outputProjectFolder, inputFile, outputProjectFolder, previousOutputFiles);

			clsFormattingOptions.inputFolder = inputFile;

			if (App.keepComments)
				EntireLine.activeCommentDesignator = EntireLine.commentDesignator;

			// Header files that share the base name of the source file including them are retained.
			List<string> mustRetain = new List<string>();
			// A pre-scan that runs only when include inlining is enabled. It visits every #include
			// in each file that is not commandeered. When the header's base name matches the
			// including file's base name, the upper-cased base name goes into mustRetain. For
			// example, Widget.cpp including "Widget.h" adds "WIDGET". PreprocWithIncludeFile
			// checks this list when choosing how to wrap an inlined header.
			if (Options.preprocessing.inlineIncludeFiles || Options.preprocessing.inlineQuotedIncludeFilesOnly)
				{
				foreach (string filePath in csharpFiles)
					{
					if (clsSystemHeaderFiles.IsAFileToCommandeer(filePath))
						continue;

					string fileContents;
					FileUtility.ReadAllText(filePath, out fileContents);

					int includeIndex = -1;
					// includeIndex starts at -1, so the first search begins at position 0. Each
					// later search starts one past the previous hit, so every occurrence is
					// visited once.
					while ((includeIndex = StringUtility.IndexOfWord(fileContents, "#include", includeIndex + 1, true)) > -1)
						{
						// Returning here still runs the outer finally, which clears the converting
						// flag and restores the cursor.
						if (App.forceStop)
							return;

						int afterInclude = includeIndex + "#include".Length;
						string headerName;
						char opening = StringUtility.NextNonBlankChar(fileContents, afterInclude);
						// The first non-blank character after #include chooses the delimiter.
						// Angle-bracket includes are skipped when only quoted includes are
						// inlined, and an include with no closing delimiter is skipped.
						if (opening == '<')
							{
							if (Options.preprocessing.inlineQuotedIncludeFilesOnly)
								continue;

							int start = fileContents.IndexOf('<', afterInclude);
							int end = fileContents.IndexOf('>', start + 1);
							if (end == -1)
								continue;

							headerName = fileContents.Substring(start + 1, end - start - 1).Trim();
							}
						else if (opening == '"')
							{
							int start = fileContents.IndexOf('"', afterInclude);
							int end = fileContents.IndexOf('"', start + 1);
							if (end == -1)
								continue;

							headerName = fileContents.Substring(start + 1, end - start - 1).Trim();
							}
						else
							continue;

						// Header names with no dot, such as <vector>, never add to mustRetain.
						if (headerName.IndexOf('.') > -1)
							{
							string headerBaseName, headerExtension;
							clsSystemHeaderFiles.SplitBaseAndExtension(headerName, out headerBaseName, out headerExtension);

							string fileName = new System.IO.FileInfo(filePath).Name;
							// The base name is everything before the last dot, so "a.b.cpp" gives
							// "a.b".
							int dotIndex = fileName.LastIndexOf('.');
							if (dotIndex > -1)
								{
								string fileBaseName = fileName.Substring(0, dotIndex);
								if (StringUtility.StringEqualsBasedOnMatchingStrings(fileBaseName, headerBaseName))
									mustRetain.Add(headerBaseName.ToUpper());
								}
							}
						}
					}
				}

			// Both dictionaries are keyed by file path and filled by the passes. Dictionary.Add
			// throws on a repeated key. The commandeer check in PreprocessFilesPass hands each
			// file to at most one of the two passes.
			Dictionary<string, Encoding> fileEncodingsDict = new Dictionary<string, Encoding>();
			Dictionary<string, string> fileContainsUnexpandedMacrosDict = new Dictionary<string, string>();

			int totalNumErrors = 0;
			bool error;
			// The first pass, with commandeering false, handles ordinary files. The second pass,
			// for commandeered files, runs only if the first reported no error. Macro duplicate
			// checking, code fixing and stale-file deletion run only if both passes succeed.
			PreprocessFilesPass(inputFile, csharpFiles, false, fileEncodingsDict, fileContainsUnexpandedMacrosDict, ref totalNumErrors, out error, mustRetain);

			if (!error)
				{
				PreprocessFilesPass(inputFile, csharpFiles, true, fileEncodingsDict, fileContainsUnexpandedMacrosDict, ref totalNumErrors, out error, mustRetain);

				if (!error)
					{
					Dictionary<string, string> multipleMacroValueNames;
					clsHandleMacros.CheckForDuplicateMacroValues(fileContainsUnexpandedMacrosDict, out multipleMacroValueNames);
					CodeFixerPass.FixCodeFilesInFolder(new ConvertedFileInstructions(inputFile, outputProjectFolder, fileContainsUnexpandedMacrosDict, fileEncodingsDict, multipleMacroValueNames));

					FileUtility.DeleteStaleOutputFiles(outputProjectFolder, previousOutputFiles);
					}
				}

			// Checked after the passes because a forced stop makes a pass return with error set.
			// The cancel message then replaces the normal completion flow.
			if (App.forceStop)
				{
				WinFormsUtility.AddMessage("The conversion was cancelled.");
				return;
				}

			// The done message is shown even when a pass set error; the report, the saved settings
			// and the file copying below then do not happen.
			WinFormsUtility.DoneMessage();

			if (!error)
				{
				int optionCount, optionReportCount, toDoCount;
				clsConversionReport.ReportResults(out optionCount, out optionReportCount, out toDoCount);

				TorbeLio.AddUpdateApplicationSettings(inputFile, outputProjectFolder, optionCount, optionReportCount, toDoCount);

				// This handles .h files and others that are not original source files.
				if (Options.output.includeFilesWithoutAConversion)
					{
					// Copies every file under the source folder that was not a source file to the
					// same relative place under the output folder. Files with the five listed
					// project and solution extensions are excluded.
					List<string> allFiles = new List<string>();
					FileUtility.FindFiles(inputFile, "*.*", allFiles);

					foreach (string sourceFilePath in allFiles)
						{
						if (FileUtility.ListContainsPath(csharpFiles, sourceFilePath))
							continue;

						// Ignore *.vcxproj, *.sln, *.suo, *.user and *.filters files.
						System.IO.FileInfo fileInfo = new System.IO.FileInfo(sourceFilePath);
						if (!StringUtility.StringEqualsBasedOnMatchingStrings(fileInfo.Extension, ".vcxproj") && !StringUtility.StringEqualsBasedOnMatchingStrings(fileInfo.Extension, ".sln") && !StringUtility.StringEqualsBasedOnMatchingStrings(fileInfo.Extension, ".suo")
						&& !StringUtility.StringEqualsBasedOnMatchingStrings(fileInfo.Extension, ".user") && !StringUtility.StringEqualsBasedOnMatchingStrings(fileInfo.Extension, ".filters"))
							{
							// The source folder prefix is swapped for the output folder. For
							// example, C:\src\res\a.ico with input C:\src and output C:\out
							// becomes C:\out\res\a.ico. When no swap took place, the two paths are
							// equal and the file is left alone.
							string convertedFilePath = StringUtility.ReplaceString(sourceFilePath, inputFile, outputProjectFolder, false, true, true);
							
							// Converted files with the same name in different folders will have more to their converted path than just their names.
							if (!StringUtility.StringEqualsBasedOnMatchingStrings(convertedFilePath, sourceFilePath))
								{
								System.IO.FileInfo destFileInfo = new System.IO.FileInfo(convertedFilePath);
								// DirectoryInfo.Create builds any missing parent folders and does
								// nothing if the folder exists.
								destFileInfo.Directory.Create();
								FileUtility.ReplaceExistingFileWithConvertedFileContents(sourceFilePath, convertedFilePath);
								}
							}
						}
					}
				}

			// Command line runs print the report and exit the application. The finally block still
			// runs on this return.
			if (Converter.runningFromCommandLine)
				{
				Console.WriteLine(clsConversionReport.report);
				System.Windows.Forms.Application.Exit();
				return;
				}

			// When the run came from supplied arguments, the saved message and the report display
			// are skipped.
			if (!preprocessingOnlySuppliedArguments)
				{
				WinFormsUtility.AddMessage("The converted source code files have been saved.");
				Converter.mainForm.ShowConversionReports();
				}

			Converter.mainForm.setProgress = true;

			if (App.usingATestBatch)
				WinFormsUtility.TestBatchDoneMessage();
			}
		finally
			{
			Converter.converting = false;

			if (!Converter.runningFromCommandLine)
				Converter.SetDefaultCursor();

			if (!Converter.runningFromCommandLine)
				Converter.mainForm.convertEnabled = true;
			}
		}//PreprocessFiles

	/// <summary>
	/// Runs one pass over the file list. With commandeering false it processes only files that are
	/// not commandeered. With it true it processes only commandeered files, except those kept by
	/// munging. Each file is read with its encoding, checked for C++/CLI, cleaned of problem
	/// patterns, split into lines, passed through Preprocess, and its output stored if it is not
	/// blank.
	/// </summary>
	static void PreprocessFilesPass(string inputFile, List<String> csharpFiles, bool commandeering, 
		Dictionary<string, Encoding> fileEncodingsDict, Dictionary<string, string> fileContainsUnexpandedMacrosDict, 
		ref int totalNumErrors, out bool error, List<string> mustRetain)
		{
		error = false;

		if (Converter.runningFromCommandLine)
			Console.WriteLine("First pass...");

		try
			{
			// Progress is sized to the whole list, so the index reported for a file is its
			// position in the full list, including skipped files.
			Converter.mainForm.SetupForPreprocessingPass(csharpFiles.Count);

			for (int i = 0; i < csharpFiles.Count; i++)
				{
				string filePath = csharpFiles[i];

				// Files to commandeer are only handled in the commandeering pass, all others only in the first pass.
				if (clsSystemHeaderFiles.IsAFileToCommandeer(filePath))
					{
					if (!commandeering)
						continue;

					string fileFolder;
					if (clsSystemHeaderFiles.IsAFileToMaintainByMunging(clsSystemHeaderFiles.FileNameAndFolder(filePath, out fileFolder)))
						continue;
					}
				else
					{
					if (commandeering)
						continue;
					}

				Converter.mainForm.FileBeingProcessed(filePath);
				Converter.mainForm.FileBeingProcessedIndex(i + 1);

				string fileContents;
				Encoding fileEncoding;
				FileUtility.ReadAllText(filePath, out fileContents, out fileEncoding);
				// The encoding is stored per path and later handed to CodeFixerPass along with the
				// converted text.
				fileEncodingsDict.Add(filePath, fileEncoding);

				System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);

				// Updated per file because PreprocWithIncludeFile tries this folder first when
				// resolving the file's includes.
				clsFormattingOptions.sourceFolder = fileInfo.DirectoryName;
				string fileNameOnly = fileInfo.Name;

				string cPP_Code_Example;

				// The first C++/CLI file found ends the pass with error set. Its remaining files
				// are not processed, and the caller then skips the second pass and code fixing.
				if (clsHandleMacros.IsCppCli(fileContents, out cPP_Code_Example))
					{
					WinFormsUtility.ShowInformation(Converter.mainForm, "C++/CLI code is not handled by this converter." + 
						"\r\n\r\nC++/CLI is indicated by the line: " + 
						"\r\n\t" + cPP_Code_Example);

					error = true;
					return;
					}

				// Pattern replacement works on the whole text before splitting. Region
				// identification runs on the split lines before Preprocess, which then modifies
				// that same list.
				StringReplacements.ReplaceProblematicPatterns(ref fileContents);

				List<String> lines = new List<string>(StringUtility.SplitKeepDelimiters(fileContents));

				clsHandleMacros.IdentifyPreprocessorRegions(lines);

				int numErrors;
				string convertedCode = Preprocess(lines, out numErrors, fileNameOnly, inputFile, mustRetain);
				if (App.forceStop)
					{
					error = true;
					return;
					}

				// Accumulated through the ref parameter across both passes.
				totalNumErrors += numErrors;

				// Files whose output is only whitespace get no entry, so CodeFixerPass receives
				// nothing for them.
				if (convertedCode.Trim().Length > 0) // We aren't including basically blank files.
					fileContainsUnexpandedMacrosDict.Add(filePath, convertedCode);
				}//for each file
			}
		finally
			{
			// Runs in GUI mode even when the pass returns early for C++/CLI code or a forced stop.
			if (!Converter.runningFromCommandLine)
				Converter.mainForm.AfterPreprocessPass();
			}
		}

	/// <summary>
	/// Removes from lines each entry of linesToIgnore by exact, case-sensitive string equality.
	/// List.Remove drops only the first match, so a path listed twice in lines loses one copy per
	/// matching entry.
	/// </summary>
	public static void IgnoreLines(List<String> lines, List<string> linesToIgnore)
		{
		foreach (String toMove in linesToIgnore)
			{
			if (lines.Contains(toMove))
				lines.Remove(toMove);
			}
		}

	/// <summary>
	/// Settles the final file list. Saved omissions for the folder are removed first. In GUI mode
	/// without supplied arguments, the dialog can then change both lists. The omissions are saved
	/// whether the user picks OK or cancel, and a cancel ends the run. Finally, the file name of
	/// each omitted commandeered file is recorded.
	/// </summary>
	static void FileDependencies(string sourceFolder, ref List<String> csharpFiles, bool preprocessingOnlySuppliedArguments, out bool canceledByUser)
		{
		canceledByUser = false;

		List<string> filesToOmit = TorbeLio.ExtractApplicationSettings(sourceFolder);
		IgnoreLines(csharpFiles, filesToOmit); // This keeps items in filesToOmit that are not in csharpFiles.

		if (!Converter.runningFromCommandLine && !preprocessingOnlySuppliedArguments)
			{
			using (FormFilesToIgnore filesToIgnoreForm = new FormFilesToIgnore(sourceFolder, csharpFiles, filesToOmit))
				{
				filesToIgnoreForm.ShowDialog(Converter.mainForm);

				if (filesToIgnoreForm.formOk)
					{
					csharpFiles = filesToIgnoreForm.FilesIncluded;
					filesToOmit = filesToIgnoreForm.FilesToOmit;
					}

				TorbeLio.SaveApplicationSettings(sourceFolder, filesToOmit); // Save even if the user chooses cancel for the next step.

				if (!filesToIgnoreForm.formOk)
					{
					canceledByUser = true;
					return;
					}
				}
			}

		foreach (var fileToOmit in filesToOmit)
			{
			if (clsSystemHeaderFiles.IsAFileToCommandeer(fileToOmit))
				{
				// For a file to commandeer, the part to the right of the last back slash is recorded.

				int slashIndex = fileToOmit.LastIndexOf(Path.DirectorySeparatorChar);
				// Only the text after the last separator is recorded, so C:\inc\foo.h records
				// "foo.h". A path with no separator is not recorded.
				if (slashIndex > -1)
					clsSystemHeaderFiles.RecordOmittedCommandeerFile(fileToOmit.Substring(slashIndex + 1).Trim());
				}
			}
		}//FileDependencies

	public static String Preprocess(List<String> lines, out int numErrors, string fileNameOnly, string inputFolder,
		List<string> mustRetain)
		{
		int starttime = Environment.TickCount;

		clsPossibleHFileFindEntries possibleHFileFindEntries = new clsPossibleHFileFindEntries();

		numErrors = 0;

		int ifCount = 0;
		StringBuilder sb = new StringBuilder();

		int numEmptyLines = 0;
		int numCommentLines = 0;

		bool dorbevoProcessOnlyStart = false;
		bool dorbevoProcessOnlySuspendStart = false;
		bool dorbevoProcessOnlyEnd = false;

		int numCommandeeredLines = 0;

		Stack<System.IO.FileInfo> fileStack = new Stack<System.IO.FileInfo>();
		bool dorbevoTempFlagPresent = false;

		bool countTimes = clsReporting.timingOn;

		string tempPrevLine = "";

		// i starts at -1 and is incremented first inside the try, so every continue and every
		// caught exception still moves on to the next line.
		int i = -1;
		while (i < lines.Count - 1)
			{
			if (App.forceStop)
				return "";

			clsConversionReport.SoFarSoGood();

			string comment = "";
			try
				{
				i++;

				int localIndex = i;

				// Trailing carriage returns and zero-width spaces are removed. An "ignore" line is
				// a placeholder left by PreprocWithIncludeFile and is dropped here.
				String line = lines[i].TrimEnd(new char[] { '\r', '\u200B' });
				if (line == "ignore")
					continue;

				// A line that still holds an embedded \r is split, and the remainder is inserted
				// as the next entry. For example, "a\rb" is handled as "a" now and "b" on the next
				// iteration.
				int indexSplit = line.IndexOf('\r');
				if (indexSplit > -1)
					{
					localIndex++;
					lines.Insert(localIndex, line.Substring(indexSplit + 1));
					line = line.Substring(0, indexSplit);
					}

				if (countTimes)
					{
					clsReporting.ReportTimeFlags(line, "PreprocessorPass", fileNameOnly, false);
					}

				// Cleared on every line, so only the line holding the End marker sets it. The
				// check further down then ends the region after that line has been counted as part
				// of it.
				dorbevoProcessOnlyEnd = false;

				// A small state machine; only the first matching branch runs. Start enters a
				// process-only region. Suspend Start (matched with EndsWith) leaves it and enters
				// a suspended state. Suspend End returns to process-only. End closes the region
				// after the current line.
				if (!dorbevoProcessOnlyStart && clsStringProcessingUtility.ContainsText(line, "Dorbevo Process Only Start"))
					{
					dorbevoProcessOnlyStart = true;
					}
				else if (dorbevoProcessOnlySuspendStart && clsStringProcessingUtility.ContainsText(line, "Dorbevo Process Only Suspend End"))
					{
					dorbevoProcessOnlySuspendStart = false;
					dorbevoProcessOnlyStart = true;
					}
				else if (dorbevoProcessOnlyStart && clsStringProcessingUtility.ContainsText(line, "Dorbevo Process Only End"))
					{
					dorbevoProcessOnlyEnd = true; // final inclusion next step
					}
				else if (dorbevoProcessOnlyStart && line.EndsWith("Dorbevo Process Only Suspend Start"))
					{
					dorbevoProcessOnlyStart = false;
					dorbevoProcessOnlySuspendStart = true;
					}
				else if (clsStringProcessingUtility.ContainsText(line, "Dorbevo Header File End"))
					{
					// The matching #include pushed the header; this pops it and drops the marker
					// line from the output. The pop is skipped when the stack is empty.
					if (fileStack.Count > 0)
						fileStack.Pop();
					continue;
					}

				// These lines are counted so they are subtracted from numErrors at the end.
				if (dorbevoProcessOnlyStart)
					numCommandeeredLines++;

				// Whole-line comments, including the marker lines inserted for headers, are
				// counted and passed to the output unchanged.
				if (StringUtility.StartsWithAt(line, 0, EntireLine.commentDesignator, true, true, true))
					{
					numCommentLines++;
					}
				else
					{
					// The line is saved before comment removal so the catch block can emit its
					// original text.
					tempPrevLine = line;

					// With keepComments on, the removed comment is kept in comment and re-attached
					// after the line when it is written out.
					if (App.keepComments)
						EntireLine.RemoveCommentFromLine(ref line, out comment);
					else
						EntireLine.RemoveCommentFromLineAndDestroyIt(ref line, out comment);

					if (line.Trim().Length == 0)
						{
						if (!dorbevoProcessOnlyStart)
							{
							numEmptyLines++;
							}
						}
					else if (line.Trim().Trim('\0').Length == 0)
						{
						line = "";
						if (!dorbevoProcessOnlyStart)
							{
							numEmptyLines++;
							}
						}
					else
						{
						// HandleMacroLine can set the temp flag on one line; the flag is then used
						// for the next line. The previous value is handed to Update for a #define,
						// and the flag is cleared for the current line.
						bool dorbevoTempFlagPrior = dorbevoTempFlagPresent;
						dorbevoTempFlagPresent = false;

						// An #error directive is passed on unchanged.
						bool isErrorDirective = false;

						if (StringUtility.StartsWithAt(line, 0, '#', true))
							{
							// Repeats until no "# " remains at the start, so "#  define X" becomes
							// "#define X".
							while (StringUtility.StartsWithAt(line, 0, "# ", true, true, true))
								line = StringUtility.ReplaceString(line, "# ", "#", false, false, true);

							// Only the whole word _DEBUG is renamed.
							line = StringUtility.ReplaceWords(line, "_DEBUG", "DEBUG", true, true);

							if (line.Trim() == "#pragma once")
								continue;

							// Each further #define on the same line is moved onto a line of its own.
							while (StringUtility.LastIndexOfWord(line.TrimStart(), "#define", -1, true) > 0)
								{
								int defineIndex = StringUtility.LastIndexOfWord(line, "#define", -1, true);
								lines.Insert(i + 1, StringUtility.LeadingWhitespace(line) + line.Substring(defineIndex).Trim());
								line = line.Substring(0, defineIndex).TrimEnd();
								tempPrevLine = line;
								}

							bool replaced;
							// When a handler reports replaced, it has already rewritten lines as
							// needed, and the current line is dropped from the output.
							SpecialCaseLines.HandleSpecialCaseLineTests(line, lines, i, out replaced);
							if (replaced)
								continue;

							SpecialCaseLines.HandleSpecialCaseDirectives(line, lines, i, out replaced);
							if (replaced)
								continue;

							if (clsHandleMacros.HandleMacroLine(line, lines, i, ref dorbevoTempFlagPresent))
								continue;

							StringUtility.UpdateSubstringsToEliminateLines(ref line);

							// The include line passes through the macro collector's collection and
							// substitution steps before the header is resolved.
							if (StringUtility.StartsWithAt(line, 0, "#include", true, true, true))
								{
								bool anythingWasEliminated;
								possibleHFileFindEntries.CollectInformation(ref line, null, out anythingWasEliminated);
								bool isTemplateReplacement;
								possibleHFileFindEntries.ReplaceWithSubstitutions(ref line, null, out isTemplateReplacement);

								line = line.Replace("DorbevoTempFlag_", "");

								bool stopConversion;
								PreprocWithIncludeFile(ref line, lines, i, fileNameOnly, inputFolder, dorbevoProcessOnlyStart,
									fileStack, out stopConversion, false, mustRetain);
								// Set when the user declines to continue after a header could not
								// be found. The application is exited and no output is returned.
								if (stopConversion)
									{
									bool unused;
									App.ExitApplication(out unused);
									return "";
									}
								// "ignore" means the header was either skipped or spliced in after
								// this line; in both cases the #include line itself is not
								// written.
								if (line == "ignore")
									continue;
								}
							else if (line.Trim() == "#if 0" || line.Trim() == "#elif 0")
								{
								// ConvertZeroIfBlock is given the list and index. The line still
								// goes on to the #if depth counting below.
								EntireLine.ConvertZeroIfBlock(lines, i);
								}
							else if (StringUtility.StartsWithAt(line, 0, "#error", true, true, true))
								{
								// A #error line skips the depth counting, #define recording and
								// temp-flag stripping below.
								isErrorDirective = true;
								}

							if (!isErrorDirective)
								{
								// ifCount tracks directive nesting. #if raises it; #elif and #else
								// reset the collector's settings at the current depth; #endif
								// resets them and then lowers it. In "#if A / #define X / #endif",
								// X is recorded at depth 1 and the count returns to 0.
								if (StringUtility.StartsWithAt(line, 0, "#if", true, true, true))
									{
									ifCount++;
									}
								else if (StringUtility.StartsWithAt(line, 0, "#elif", true, true, true) || line.Trim() == "#else")
									{
									possibleHFileFindEntries.DecrementBracketingDepthOnMultiPath(ifCount);
									possibleHFileFindEntries.InitSettingsAtBeginningOfBracketingDepth(ifCount);
									}
								else if (StringUtility.StartsWithAt(line, 0, "#endif", true, true, true))
									{
									possibleHFileFindEntries.DecrementBracketingDepthOnMultiPath(ifCount);
									possibleHFileFindEntries.InitSettingsAtBeginningOfBracketingDepth(ifCount);
									ifCount--;
									}

								if (StringUtility.StartsWithAt(line, 0, "#define ", true, true, true))
									{
									// macroName is the first lexeme after "#define ". If nothing
									// follows it, the macro is recorded with an empty value and
									// false. Otherwise the trimmed remainder is its value, so
									// "#define MAX 10" records MAX with "10" and true. When
									// ShouldRetain returns true, nothing is recorded.
									int ifPosition = clsStringProcessingUtility.PositionOfWordAfter(line, "#define ");
									String preprocDefineRest = line.Substring(ifPosition + "#define ".Length).Trim();

									String macroName = clsCharacterUtilities.FirstLexeme(preprocDefineRest, 0);

									if (!clsHandleMacros.ShouldRetain(preprocDefineRest, macroName, possibleHFileFindEntries,
										dorbevoProcessOnlyStart, ifCount, true))
										{
										if (preprocDefineRest == macroName)
											{
											possibleHFileFindEntries.Update(macroName, "", dorbevoProcessOnlyStart, ifCount, false,
												dorbevoTempFlagPrior);
											}
										else
											{
											string macroValue = preprocDefineRest.Substring(macroName.Length).Trim();
											if (macroValue.Length > 0)
												possibleHFileFindEntries.Update(macroName, macroValue, dorbevoProcessOnlyStart, ifCount, true,
													dorbevoTempFlagPrior);
											}
										}
									}
								}
							}

						if (!isErrorDirective)
							line = line.Replace("DorbevoTempFlag_", "");
						}
					}

				if (dorbevoProcessOnlyStart)
					{
					// The End marker line has been processed as part of the region, so the region
					// closes only now.
					if (dorbevoProcessOnlyEnd)
						{
						// Reset to 0 the STARTED state.
						dorbevoProcessOnlyStart = false;
						}
					}

				// A report marker is inserted before each output line is appended.
				clsConversionReport.InsertReportMarker(sb);

				// Only lines after the first are preceded by "\r\n", so the output has no trailing
				// newline.
				if (sb.Length == 0)
					sb.Append(line);
				else
					sb.Append("\r\n" + line);

				// This line is placed here to pick up any comments.
				if (comment.Length > 0)
					{
					// The comment is re-attached after the code with a space and the comment
					// designator.
					sb.Append(" " + EntireLine.commentDesignator + comment);
					comment = "";
					}
				}
			catch
				{
				if (!dorbevoProcessOnlyStart)
					{
					clsConversionReport.UpdateReport(sb, enumReportSeverity.ToDo, "The following line could not be converted:");
					sb.Append("\r\n" + tempPrevLine);
					}
				}
			}

		// Uses the final count, including inserted lines. For example, 100 lines with 20 empty, 30
		// comment and 0 process-only lines gives 50.
		numErrors = lines.Count - (numEmptyLines + numCommandeeredLines + numCommentLines);

		if (countTimes)
			clsReporting.ReportTimes(fileNameOnly, Environment.TickCount - starttime, "PP");

		return sb.ToString();
		}//Preprocess

	static void PreprocWithIncludeFile(ref String line, List<String> lines, int i, string fileNameOnly, string inputFolder,
		bool dorbevoProcessOnlyStart, System.Collections.Generic.Stack<System.IO.FileInfo> fileStack, 
		out bool stopConversion, bool recordExclusion, List<string> mustRetain)
		{
		stopConversion = false;

		if (StringUtility.StartsWithAt(line, 0, "#include", true, true, true))
			{
			// Keeps the delimiters here: `#include "util/a.h"` gives `"util/a.h"`, which the dot
			// check accepts. Names with no dot, such as <vector>, are dropped.
			string relativeHeaderFilePath = line.Trim().Substring("#include".Length).Trim();

			if (relativeHeaderFilePath.IndexOf('.') == -1)
				{
				line = "ignore";
				return;
				}

			String prepocBasename;
			// The including file's name up to its last dot; it is compared with the header's base
			// name further down.
			int charPosition = fileNameOnly.LastIndexOf('.');
			if (charPosition > -1)
				prepocBasename = (fileNameOnly.Substring(0, charPosition));
			else
				prepocBasename = fileNameOnly;

			// Removes the first and last character, the delimiters, so "util/a.h" remains.
			relativeHeaderFilePath = relativeHeaderFilePath.Substring(1, relativeHeaderFilePath.Length - 2).Trim();

			string headerBaseName;
			string headerExtension;
			clsSystemHeaderFiles.SplitBaseAndExtension(relativeHeaderFilePath, out headerBaseName, out headerExtension);

			// A system base name is dropped silently, while a known system header file is
			// commented out and reported.
			if (clsSystemHeaderFiles.IsASystemHeaderBaseName(headerBaseName))
				{
				line = "ignore";
				return;
				}

			if (clsSystemHeaderFiles.IsASystemHeaderFile(relativeHeaderFilePath))
				{
				clsConversionReport.UpdateReport(enumToDoMessages.FollowingIncludeDirectiveIgnored);
				line = EntireLine.CommentOutLine(line);
				return;
				}

			// A header file that is already being included further up is not included again.
			if (fileStack.Count > 0)
				{
				System.IO.FileInfo[] includeFilesTemporarilyStored = new System.IO.FileInfo[fileStack.Count];
				fileStack.CopyTo(includeFilesTemporarilyStored, 0);
				for (int j = 0; j < includeFilesTemporarilyStored.Length; ++j)
					{
					if (includeFilesTemporarilyStored[j].Name == relativeHeaderFilePath)
						{
						line = "ignore";
						return;
						}
					}
				}

			bool fileHadSameNameAsExistingBase = StringUtility.StringEqualsBasedOnMatchingStrings(prepocBasename, headerBaseName);

			string directory;
			string fullName = clsSystemHeaderFiles.FileNameAndFolder(relativeHeaderFilePath, out directory);
			// True when FileNameAndFolder returned a folder part for the path.
			bool pathIsLocal = (directory.Length > 0);

			string headerFilePath;
			bool fileExistsAlready = clsSystemHeaderFiles.TryToMakeHeaderFileAbsolute(clsFormattingOptions.sourceFolder, relativeHeaderFilePath, pathIsLocal, directory, fullName, out headerFilePath);

			// Each fallback runs only if the earlier ones failed. Peek gives the most recently
			// opened header.
			if (!fileExistsAlready && fileStack.Count > 0)
				fileExistsAlready = clsSystemHeaderFiles.TryToMakeHeaderFileAbsolute(fileStack.Peek().DirectoryName, relativeHeaderFilePath, pathIsLocal, directory, fullName, out headerFilePath);

			if (!fileExistsAlready)
				fileExistsAlready = clsSystemHeaderFiles.TryToMakeHeaderFileAbsolute(clsFormattingOptions.inputFolder, relativeHeaderFilePath, pathIsLocal, directory, fullName, out headerFilePath);

			if (!fileExistsAlready)
				fileExistsAlready = clsSystemHeaderFiles.TryToMakeHeaderFileAbsolute(clsFormattingOptions.projectFolder, relativeHeaderFilePath, pathIsLocal, directory, fullName, out headerFilePath);

			if (!fileExistsAlready)
				{
				// Only paths containing a separator are checked as given; those inside a system
				// header folder are dropped.
				if (relativeHeaderFilePath.IndexOf('/') > -1 || relativeHeaderFilePath.Contains("\\"))
					{
					if (clsSystemHeaderFiles.IsInASystemHeaderFileFolder(relativeHeaderFilePath))
						{
						line = "ignore";
						return;
						}

					if (System.IO.File.Exists(relativeHeaderFilePath))
						{
						headerFilePath = relativeHeaderFilePath;
						fileExistsAlready = true;
						}
					}
				}

			// A path starting with ".." is resolved against the inputFolder parameter.
			if (!fileExistsAlready && inputFolder.Length > 0 && clsStringProcessingUtility.StartsWithString(relativeHeaderFilePath, @".."))
				{
				string absoluteFilePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(inputFolder, relativeHeaderFilePath));
				if (absoluteFilePath.Length > 0 && System.IO.File.Exists(absoluteFilePath))
					{
					fileExistsAlready = true;
					headerFilePath = absoluteFilePath;
					}
				}

			if (!fileExistsAlready)
				{
				List<string> possibleHeaderFiles = TorbeLio.HeaderDirs;

				for (int j = 0; j < possibleHeaderFiles.Count; ++j)
					{
					// Trailing slashes are removed, and a ".."-relative header folder is resolved
					// against inputFolder. Inside each existing folder, a ".." include is resolved
					// directly; otherwise the folder tree is searched by file name. The first file
					// returned is used, and the break ends the folder loop at the first hit.
					string folderToCheck = possibleHeaderFiles[j].TrimEnd(new char[] { '\\' }).TrimEnd(new char[] { '/' });
					if (clsStringProcessingUtility.StartsWithString(folderToCheck, @".."))
						folderToCheck = System.IO.Path.GetFullPath(System.IO.Path.Combine(inputFolder, folderToCheck));
					if (System.IO.Directory.Exists(folderToCheck))
						{
						if (clsStringProcessingUtility.StartsWithString(relativeHeaderFilePath, @".."))
							{
							string absoluteFilePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(folderToCheck, relativeHeaderFilePath));
							if (absoluteFilePath.Length > 0 && System.IO.File.Exists(absoluteFilePath))
								{
								fileExistsAlready = true;
								headerFilePath = absoluteFilePath;
								break;
								}
							}

						if (!fileExistsAlready)
							{
							string[] files = System.IO.Directory.GetFiles(folderToCheck, fullName, System.IO.SearchOption.AllDirectories);
							if (files != null && files.Length > 0)
								{
								fileExistsAlready = true;
								headerFilePath = files[0];
								break;
								}
							else
								headerFilePath = "";
							}
						}
					}
				}

			if (!fileExistsAlready)
				{
				// Tried only after every folder search failed; an empty result leaves the header
				// unresolved.
				headerFilePath = clsSystemHeaderFiles.BackupHeaderFileLocationLookup(fullName);
				if (headerFilePath.Length > 0)
					fileExistsAlready = true;
				}

			// With prompting off, an unresolved include is commented out and reported.
			if (!fileExistsAlready && !Options.preprocessing.promptForMissingIncludeFiles)
				{
				clsConversionReport.UpdateReport(enumToDoMessages.FollowingIncludeDirectiveIgnored);
				line = EntireLine.CommentOutLine(line);
				return;
				}

			// A resolved path inside a system header folder is dropped.
			if (fileExistsAlready && clsSystemHeaderFiles.IsInASystemHeaderFileFolder(headerFilePath))
				{
				line = "ignore";
				return;
				}

			// Prompts until a file with the same name outside the system folders is picked. The
			// default extension is ".h" when the name has no dot. A mismatched name repeats the
			// prompt. A system-folder pick asks whether to keep searching, and No drops the
			// include. A good pick becomes projectFolder, so later includes try it at the fourth
			// step. Cancelling asks whether to continue: No sets stopConversion, and Yes records
			// the include as not found and comments it out.
			if (!fileExistsAlready)
				{
				bool retry = false;
				do
					{
					string fullExtension;
					if (fullName.LastIndexOf('.') > -1)
						fullExtension = fullName.Substring(fullName.LastIndexOf('.'));
					else
						fullExtension = ".h";
					string title, message;
					if (fileNameOnly.Length > 0)
						{
						if (fileStack.Count > 0)
							{
							string referencingFile = fileNameOnly;
							// A Stack enumerates from newest to oldest, so with a.h open and b.h
							// opened inside it, the title reads main.cpp\b.h\a.h.
							foreach (var stackedFile in fileStack)
								{
								referencingFile += "\\" + stackedFile.Name;
								}
							title = ("Find the File: " + fullName + " (referenced from " + referencingFile + ")");
							}
						else
							{
							title = ("Find the File: " + fullName + " (referenced from " + fileNameOnly + ")");
							}
						}
					else
						{
						title = ("Find the File: " + fullName);
						}

					message = fullName + "|" + fullName;

					headerFilePath = Converter.GetFile(title, message, fullExtension, clsFormattingOptions.projectFolder, "", Converter.mainForm);

					if (headerFilePath.Length > 0)
						{
						System.IO.FileInfo tempFileInfo = new System.IO.FileInfo(headerFilePath);
						if (StringUtility.StringEqualsBasedOnMatchingStrings(tempFileInfo.Name, fullName))
							{
							if (clsSystemHeaderFiles.IsInASystemHeaderFileFolder(headerFilePath))
								{
								if (!WinFormsUtility.AskForConfirmation(Converter.mainForm, "The header file selected is located in a system header file folder (" + headerFilePath + ") and will be ignored.  Would you like to continue searching for a non-system version of " + fullName + "?", true))
									{
									line = "ignore";
									return;
									}
								}
							else // We found the header file we were looking for.
								{
								retry = true;
								clsFormattingOptions.projectFolder = tempFileInfo.DirectoryName;
								clsSystemHeaderFiles.AddToHeaderFileFoldersSoFarInProject(tempFileInfo.DirectoryName);
								}
							}
						else
							{
							WinFormsUtility.ShowInformation("The header file selected (" + tempFileInfo.Name + ") does not match the include file you need to find (" + fullName + ").");
							}
						}
					else
						{
						if (!WinFormsUtility.AskForConfirmation(Converter.mainForm, "Continue the conversion?", true))
							{
							stopConversion = true;
							return;
							}

						clsSystemHeaderFiles.RecordFileIncludeNotFound(relativeHeaderFilePath);
						clsConversionReport.UpdateReport(enumToDoMessages.FollowingIncludeDirectiveIgnored);
						line = EntireLine.CommentOutLine(line);
						return;
						}

					}
				while (!retry);
				}

			// A header already recorded for this base name is not expanded again; otherwise it is
			// recorded upper-cased.
			if (clsSystemHeaderFiles.IncludeFileIsInOutputProject(prepocBasename, headerFilePath))
				{
				line = "ignore";
				return;
				}

			clsSystemHeaderFiles.RecordIncludeFileIsInOutputProject(prepocBasename, headerFilePath.ToUpper());

			// Chooses the wrapping. Inside a process-only region, a header sharing the including
			// file's base name gets Suspend markers; any other header there gets no markers.
			// Commandeered headers get Process Only markers. A shared base name or recordExclusion
			// gets none. With inlining on or no file name, headers in mustRetain or kept by
			// munging get Process Only markers and the rest get none. With inlining off, they get
			// Process Only markers. Every suspended case is also recorded through
			// RecordIncludeFileToKeepOutOfCodeBehind.
			bool dorbevoOnlyProcess = false;
			bool suspendedProcess = false;
			bool makeFileSuspendedProcess = false;
			if (dorbevoProcessOnlyStart)
				{
				if (fileHadSameNameAsExistingBase)
					{
					suspendedProcess = true;
					makeFileSuspendedProcess = true;
					}
				}
			else if (clsSystemHeaderFiles.IsAHeaderToCommandeer(fullName))
				{
				dorbevoOnlyProcess = true;
				}
			else if (fileHadSameNameAsExistingBase || recordExclusion)
				{
				makeFileSuspendedProcess = true;
				}
			else if (Options.preprocessing.inlineIncludeFiles || Options.preprocessing.inlineQuotedIncludeFilesOnly || fileNameOnly.Length == 0)
				{
				if (mustRetain != null && mustRetain.Contains(headerBaseName.ToUpper()))
					{
					dorbevoOnlyProcess = true;
					}
				else if (clsSystemHeaderFiles.IsAFileToMaintainByMunging(fullName))
					{
					dorbevoOnlyProcess = true;
					}
				else
					{
					makeFileSuspendedProcess = true;
					}
				}
			else
				{
				dorbevoOnlyProcess = true;
				}

			if (makeFileSuspendedProcess)
				clsSystemHeaderFiles.RecordIncludeFileToKeepOutOfCodeBehind(fullName);

			System.IO.FileInfo fileInfo = new System.IO.FileInfo(headerFilePath);
			// Pushed here and popped by Preprocess when it reaches the Header File End line
			// inserted below.
			fileStack.Push(fileInfo);

			string convertedBody;
			// The header text gets the same pattern replacement and region identification as a
			// top-level file before it is inserted.
			FileUtility.ReadAllText(headerFilePath, out convertedBody);
			StringReplacements.ReplaceProblematicPatterns(ref convertedBody);
			List<String> convertedBodyLines = new List<String>(StringUtility.SplitKeepDelimiters(convertedBody));
			clsHandleMacros.IdentifyPreprocessorRegions(convertedBodyLines);

			// The header file lines are inserted after the #include line, surrounded by marker lines.
			int insertCount = 0;

			if (dorbevoOnlyProcess)
				{
				insertCount++;
				lines.Insert(i + insertCount, EntireLine.commentDesignator + "Dorbevo Process Only Start");
				}
			else if (suspendedProcess)
				{
				insertCount++;
				lines.Insert(i + insertCount, EntireLine.commentDesignator + "Dorbevo Process Only Suspend Start");
				}

			if (Options.preprocessing.markOriginalFiles && !dorbevoOnlyProcess)
				{
				insertCount++;
				lines.Insert(i + insertCount, EntireLine.commentDesignator + "Dorbevo Original File Option Start:" + relativeHeaderFilePath);
				}

			for (int j = 0; j < convertedBodyLines.Count; j++)
				{
				convertedBodyLines[j] = convertedBodyLines[j].TrimEnd(new char[] { '\r' });
				insertCount++;
				lines.Insert(i + insertCount, convertedBodyLines[j]);
				}

			if (dorbevoOnlyProcess)
				{
				insertCount++;
				lines.Insert(i + insertCount, EntireLine.commentDesignator + "Dorbevo Process Only End");
				}
			else if (suspendedProcess)
				{
				insertCount++;
				lines.Insert(i + insertCount, EntireLine.commentDesignator + "Dorbevo Process Only Suspend End");
				}

			insertCount++;
			lines.Insert(i + insertCount, EntireLine.commentDesignator + "Dorbevo Header File End");

			if (Options.preprocessing.markOriginalFiles && !dorbevoOnlyProcess)
				{
				insertCount++;
				lines.Insert(i + insertCount, EntireLine.commentDesignator + "Dorbevo Original File Option End:" + relativeHeaderFilePath);
				}

			// Tells Preprocess to drop the #include line itself, since the header body now follows
			// it.
			line = "ignore";
			}
		}//PreprocWithIncludeFile
	}
