/*
 * Converts C++ sources, either one file or a whole folder, driven from the command line or from
 * the main form. ConvertFolder checks the folders and gathers source files by extension. It lets
 * files be omitted and notes headers that share a base name with a source file that includes them.
 * It then runs PreprocessFiles twice, for non-headers and then for headers, and hands the
 * collected text to a second-pass runner before copying the remaining files. PreprocessorPass
 * walks a growing line list into which ProcessInclude inlines header contents between marker
 * comment lines. It reads those markers back to track process-only regions and the include stack,
 * while static state in Common, ConversionContext, NoteCollector and HeaderFiles carries settings
 * between calls.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

internal static partial class ConversionProcess
{
	/// <summary>
	/// When hasExtraArgument is true, one argument is left out of the count, so exactly two others
	/// must remain. args[0] is still the source and args[1] the destination. Any other count does
	/// nothing.
	/// </summary>
	public static void ConvertFromCommandLine(string[] args, bool hasExtraArgument)
	{
	  int numArgsNeeded;
	  if (hasExtraArgument)
	  {
		numArgsNeeded = args.Length - 1;
	  }
	  else
	  {
		numArgsNeeded = args.Length;
	  }

	  if (numArgsNeeded == 2)
	  {
		// An existing directory takes precedence over a file. If args[0] is neither, the call does
		// nothing. Both paths are trimmed and made absolute first.
		if (Directory.Exists(args[0].Trim()))
		{
		  string sourcePath = Path.GetFullPath(args[0].Trim());
		  string dest = Path.GetFullPath(args[1].Trim());

		  Common.MainForm.SourceFolder = sourcePath;
		  Common.MainForm.OutputFolder = dest;
		  // Silent mode skips the omit-files dialog and the "saved" message box.
		  ConvertFolder(true);
		}
		else
		{
		  if (File.Exists(args[0].Trim()))
		  {
			string sourceFile = Path.GetFullPath(args[0].Trim());
			string dest = Path.GetFullPath(args[1].Trim());

			// Setting the current directory lets includes in the file resolve against its own
			// folder first.
			ConversionContext.CurrentDirectory = Path.GetDirectoryName(sourceFile);

			string sourceFileContents;
			Utils.ReadAllText(sourceFile, out sourceFileContents);
			// The single-file path goes through the form's InputText, and the result is read back
			// from OutputText for saving.
			Common.MainForm.InputText = sourceFileContents;

			SnippetConversion.Convert(Path.GetFileName(sourceFile), Path.GetDirectoryName(sourceFile), false);
			SnippetConversion.Save(dest, Common.MainForm.OutputText);
		  }
		}
	  }
	}

	public static void ConvertFolder(bool isSilent)
	{
	  // The destination path is cleared before any check, so every early return leaves it empty.
	  Common.MainForm.SetDestinationPath("");

	  // This guard stops a second run from starting while one is active. The flag is set inside
	  // the try and always cleared in its finally.
	  if (Common.Converting)
	  {
		return;
	  }

	  string selectedSourceFolder = Common.MainForm.SourceFolder;

	  // Each validation failure below writes to the console in command-line mode, or shows a
	  // message and focuses the relevant field otherwise, then returns.
	  if (selectedSourceFolder.Length == 0)
	  {
		if (Common.CommandLineMode)
		{
		  Console.WriteLine("A folder was not specified for the C++ source files.");
		}
		else
		{
		  MsgBox.Information("Select a folder for the C++ source files.");

		  Common.MainForm.FocusFolderSource();
		}
		return;
	  }

	  if (!Directory.Exists(selectedSourceFolder))
	  {
		if (Common.CommandLineMode)
		{
		  Console.WriteLine("The C++ source folder specified could not be found.  The source specified was " + selectedSourceFolder + ".");
		}
		else
		{
		  MsgBox.Information("The C++ source folder specified could not be found.");

		  Common.MainForm.FocusFolderSource();
		}
		return;
	  }

	  string selectedConvFolder = Common.MainForm.OutputFolder;

	  bool keepPrevConvRecord = Common.ValidTarget(selectedConvFolder, selectedSourceFolder);

	  if (!keepPrevConvRecord)
	  {
		Common.MainForm.FocusTarget();
		return;
	  }

	  // Disabling Convert and the wait cursor are both undone in the finally block, so any return
	  // inside the try still restores them.
	  if (!Common.CommandLineMode)
	  {
		Common.MainForm.ConvertEnabled = false;
	  }

	  if (!Common.CommandLineMode)
	  {
		Common.BeginWaitCursor();
	  }

	  try
	  {
		Common.Converting = true;

		Common.MainForm.SetDestinationPath(selectedConvFolder);

		if (!Common.CommandLineMode)
		{
		  RecentItemSearch.OutputFolder = selectedConvFolder;
		  RecentItemSearch.InputFolder = selectedSourceFolder;
		}

		// Notes are reset for each folder run, so the summary printed at the end covers only this
		// conversion.
		NoteCollector.Reset();

		List<string> sourceFiles = new List<string>();

		string[] wildCards = Options.Preprocessing.FileExtensions;

		// Each configured extension is prefixed with "*" to form a search pattern; for example,
		// ".cpp" becomes "*.cpp".
		for (int i = 0; i < wildCards.Length; i++)
		{
		  Utils.GetFilesRecursive(selectedSourceFolder, "*" + wildCards[i], sourceFiles);
		}

		if (sourceFiles.Count == 0)
		{
		  if (Common.CommandLineMode)
		  {
			Console.WriteLine("No C++ source files were found in the folder specified.  The source specified was " + selectedSourceFolder + ".");
		  }
		  else
		  {
			MsgBox.Information("No C++ source files were found in the folder specified.");

			Common.MainForm.FocusFolderSource();
		  }
		  return;
		}

		LineState.Reset();

		// Prompt user to select files to omit from conversion.

		bool filesToOmitSelectionCancelled;
		// The list may be replaced by the dialog's selection. A cancelled dialog ends the run,
		// with the finally block still restoring the UI.
		SelectFilesToOmit(selectedSourceFolder, ref sourceFiles, isSilent, out filesToOmitSelectionCancelled);
		if (filesToOmitSelectionCancelled)
		{
		  return;
		}

		Common.MainForm.ResultsAvailable = false;

		List<string> activeProjectRelativeFileNames = new List<string>();

		// Output files that already exist are listed before conversion, and DeleteStaleOutputFiles
		// later uses this list.
		Utils.CollectOutputFiles(selectedSourceFolder, selectedConvFolder, selectedSourceFolder, selectedConvFolder, activeProjectRelativeFileNames);

		ConversionContext.SourceFolder = selectedSourceFolder;

		List<string> includedFileNamesKnown = new List<string>();

		// This pre-scan records the upper-cased base name of each header that a non-header file
		// includes under its own base name. For example, widget.cpp containing #include "Widget.h"
		// adds "WIDGET". ProcessInclude then treats that header as process-only when another file
		// includes it under the embedding options.
		if (Options.Preprocessing.EmbedAllHeaderFiles || Options.Preprocessing.EmbedAllNonAngleBracketHeaderFiles)
		{
		  for (int i = 0; i < sourceFiles.Count; i++)
		  {
			string sourceFile = sourceFiles[i];
			if (!HeaderFiles.IsHeaderFile(sourceFile)) // file is not a header file
			{
			  string sourceFileContents;
			  Utils.ReadAllText(sourceFile, out sourceFileContents);

			  int includePos = -1;

			  int includeLen = "#include".Length;

			  // includePos starts at -1, so the first search begins at 0 and each later one starts
			  // just past the previous hit.
			  while ((includePos = StringUtils.IndexOfWholeWord(sourceFileContents, "#include", includePos + 1, true)) > -1)
			  {
				if (App.WantsToStop)
				{
				  return;
				}

				int fileNameStartPos = includePos + includeLen;

				string fileName;

				char fileNameStartChar = StringUtils.NextNonSpaceChar(sourceFileContents, fileNameStartPos);
				if (fileNameStartChar == '<') // system header file format
				{
				  // When only quoted includes are embedded, angle-bracket includes are skipped
				  // here.
				  if (Options.Preprocessing.EmbedAllNonAngleBracketHeaderFiles)
				  {
					continue;
				  }
				  int openDelimiterPos = sourceFileContents.IndexOf('<', fileNameStartPos);
				  int fileNameEndPos = sourceFileContents.IndexOf('>', openDelimiterPos + 1);
				  // An include without a closing delimiter is skipped.
				  if (fileNameEndPos == -1)
				  {
					continue;
				  }
				  fileName = sourceFileContents.Substring(openDelimiterPos + 1, fileNameEndPos - openDelimiterPos - 1).Trim();
				}
				else if (fileNameStartChar == '"') // user header file format
				{
				  int openDelimiterPos = sourceFileContents.IndexOf('"', fileNameStartPos);
				  int fileNameEndPos = sourceFileContents.IndexOf('"', openDelimiterPos + 1);
				  if (fileNameEndPos == -1)
				  {
					continue;
				  }
				  fileName = sourceFileContents.Substring(openDelimiterPos + 1, fileNameEndPos - openDelimiterPos - 1).Trim();
				}
				else // invalid format
				{
				  continue;
				}

				// Names without a dot are not recorded.
				if (fileName.IndexOf('.') > -1)
				{
				  string baseFileName;
				  string ext;
				  HeaderFiles.SplitBaseAndExtension(fileName, out baseFileName, out ext);

				  FileInfo sourceFileInfo = new FileInfo(sourceFile);
				  string sourceFileNameNoExt = sourceFileInfo.Name;
				  // The include's base name is compared with the source file's name minus its last
				  // extension.
				  int extPos = sourceFileNameNoExt.LastIndexOf('.');
				  string sourceFileNameView;
				  if (extPos > -1)
				  {
					sourceFileNameView = sourceFileNameNoExt.Substring(0, extPos);
					if (StringUtils.SameText(sourceFileNameView, baseFileName))
					{
					  includedFileNamesKnown.Add(baseFileName.ToUpper());
					}
				  }
				}
			  }
			}
		  }
		}

		// PreprocessFiles fills this map with each processed file's encoding, keyed by path.
		Dictionary<string, Encoding> filesToEncodingsMap = new Dictionary<string, Encoding>();

		// This dictionary is passed as PreprocessFiles's convertedSources, so it receives each
		// file's non-blank preprocessed text, keyed by path.
		Dictionary<string, string> filesWithUnsupportedCode = new Dictionary<string, string>();

		int lineCountEx = 0;

		// the first pass handles the source files, the second pass the header files

		bool isCPlusPlusCli;
		// The out flag is set both when C++/CLI code is found and when a stop is requested. In
		// either case the header pass and the second pass are skipped.
		PreprocessFiles(selectedSourceFolder, sourceFiles, false, filesToEncodingsMap, filesWithUnsupportedCode, ref lineCountEx, out isCPlusPlusCli, includedFileNamesKnown);

		if (!isCPlusPlusCli)
		{
		  // The header pass runs after the source pass. Headers already inlined into a source file
		  // during the first pass are skipped there.
		  PreprocessFiles(selectedSourceFolder, sourceFiles, true, filesToEncodingsMap, filesWithUnsupportedCode, ref lineCountEx, out isCPlusPlusCli, includedFileNamesKnown);

		  if (!isCPlusPlusCli)
		  {
			Dictionary<string, string> headerFilesToConvert;
			Macros._g472(filesWithUnsupportedCode, out headerFilesToConvert);

			SecondPassRunner.Run(new ConversionLogic(selectedSourceFolder, selectedConvFolder, filesWithUnsupportedCode, filesToEncodingsMap, headerFilesToConvert));

			// Stale outputs are deleted only after the second pass has written the new files.
			Utils.DeleteStaleOutputFiles(selectedConvFolder, activeProjectRelativeFileNames);
		  }
		}

		if (App.WantsToStop)
		{
		  MsgBox.Information("The conversion was cancelled.");
		  return;
		}

		MsgBox.ActivateMainWindow();

		if (!isCPlusPlusCli)
		{
		  int vcxprojChangedCount;
		  int vcxprojNotFoundCount;
		  int projectFilesNotMarkedForRemovalCount;

		  NoteCollector._g2589(out vcxprojChangedCount, out vcxprojNotFoundCount, out projectFilesNotMarkedForRemovalCount);

		  // create the VCXPROJ file
		  DorbevoUser.AddUpdateItemToHistoryList(selectedSourceFolder, selectedConvFolder, vcxprojChangedCount, vcxprojNotFoundCount, projectFilesNotMarkedForRemovalCount);

		  // Every other file under the source folder is mirrored into the output folder. Omitted
		  // files are no longer in sourceFiles, so they are copied like any other file.
		  if (Options._g233.CopyOtherFiles)
		  {
			// copy all other files except project and solution files to the new directory

			List<string> files = new List<string>();
			Utils.GetFilesRecursive(selectedSourceFolder, "*.*", files);
			for (int i = 0; i < files.Count; i++)
			{
			  string fileFullName = files[i];
			  if (!Utils.ContainsPath(sourceFiles, fileFullName)) // source files are not copied
			  {
				FileInfo fileInfo = new FileInfo(fileFullName);
				// Project, solution, user-settings and filter files are never copied.
				if (!StringUtils.SameText(fileInfo.Extension, ".vcxproj") && !StringUtils.SameText(fileInfo.Extension, ".sln") && !StringUtils.SameText(fileInfo.Extension, ".suo") && !StringUtils.SameText(fileInfo.Extension, ".user") && !StringUtils.SameText(fileInfo.Extension, ".filters"))
				{
				  // The output path is the source path with the source folder replaced by the
				  // output folder; for example, C:\src\a\b.txt with output folder C:\out becomes
				  // C:\out\a\b.txt.
				  string convFileFullName = StringUtils.Replace(fileFullName, selectedSourceFolder, selectedConvFolder, false, true, true);

				  if (!StringUtils.SameText(convFileFullName, files[i])) // no reason to copy a file onto itself
				  {
					FileInfo convFileFullNamePathInfo = new FileInfo(convFileFullName);
					// Target subfolders are created before copying, since the output tree may not
					// mirror the source tree yet.
					convFileFullNamePathInfo.Directory.Create();
					Utils.CopyFile(fileFullName, convFileFullName);
				  }
				}
			  }
			}
		  }
		}

		if (Common.CommandLineMode)
		{
		  Console.WriteLine(NoteCollector.Summary);

		  // Command-line runs print the note summary and exit the application.
		  Application.Exit();
		}
		else
		{
		  if (!isSilent)
		  {
			if (!isCPlusPlusCli)
			{
			  MsgBox.Information("The converted source code files have been saved.");
			}

			Common.MainForm.LoadHistory();
		  }
		  if (!isCPlusPlusCli)
		  {
			Common.MainForm.ResultsAvailable = true;
		  }

		  if (App._g19)
		  {
			MsgBox.ShowFolderConversionComplete();
		  }
		}
	  }
	  finally
	  {
		// This runs on every exit path from the try, including the early returns, so the guard and
		// UI state are always reset.
		Common.Converting = false;

		if (!Common.CommandLineMode)
		{
		  Common.EndWaitCursor();
		}

		if (!Common.CommandLineMode)
		{
		  Common.MainForm.ConvertEnabled = true;
		}
	  }
	}

	/// <summary>
	/// Processes only non-headers when processHeaders is false and only headers when it is true.
	/// Each processed file's encoding goes into filesToEncodingsMap, and its preprocessed text goes
	/// into convertedSources when not blank. Line counts are added to totalLineCount.
	/// </summary>
	private static void PreprocessFiles(string sourceFolder, List<string> sourceFiles, bool processHeaders, Dictionary<string, Encoding> filesToEncodingsMap, Dictionary<string, string> convertedSources, ref int totalLineCount, out bool stopConversion, List<string> includedFileNamesKnown)
	{
	  stopConversion = false;

	  if (Common.CommandLineMode)
	  {
		Console.WriteLine("First pass...");
	  }

	  try
	  {
		// Progress is measured against the full list, and SetProgress uses the position in that
		// list, so skipped files still advance the bar.
		Common.MainForm.StartProgress(sourceFiles.Count);

		for (int i = 0; i < sourceFiles.Count; i++)
		{
		  string sourceFile = sourceFiles[i];

		  if (HeaderFiles.IsHeaderFile(sourceFile))
		  {
			if (!processHeaders)
			{
			  continue;
			}

			string dummy;
			// The same HeaderFiles helper produces the key that ProcessInclude registers through
			// AddEmbeddedHeader. A header already inlined during the source pass is therefore not
			// processed again on its own.
			if (HeaderFiles.IsEmbeddedHeader(HeaderFiles.Copyright_LorriVik_g2388(sourceFile, out dummy)))
			{
			  continue;
			}
		  }
		  else
		  {
			if (processHeaders)
			{
			  continue;
			}
		  }

		  Common.MainForm.ShowFile(sourceFile);

		  Common.MainForm.SetProgress(i + 1);

		  string sourceFileContents;
		  Encoding encoding;
		  Utils.ReadFileContents(sourceFile, out sourceFileContents, out encoding);

		  filesToEncodingsMap.Add(sourceFile, encoding);

		  FileInfo sourceFileInfo = new FileInfo(sourceFile);
		  // ProcessInclude searches this directory first when it resolves includes found in the
		  // file.
		  ConversionContext.CurrentDirectory = sourceFileInfo.DirectoryName;

		  string fileName = sourceFileInfo.Name;

		  // If the file uses C++/CLI code, it isn't handled by this converter.
		  string indicatorLine;
		  // C++/CLI code in any file stops the whole conversion. The finally block still ends the
		  // progress display.
		  if (Macros.IsCppCli(sourceFileContents, out indicatorLine))
		  {
			MsgBox.ShowInformation((Form)Common.MainForm, "C++/CLI code is not handled by this converter.\r\n\r\nC++/CLI is indicated by the line: \r\n\t" + indicatorLine);
			stopConversion = true;
			return;
		  }

		  // Replacement, line splitting and line preparation run in the same order that
		  // ProcessInclude uses for inlined headers, so both get the same treatment.
		  StringReplacements.ApplyReplacements(ref sourceFileContents);

		  List<string> convertedSourceFileLines = new List<string>(StringUtils.SplitLines(sourceFileContents));

		  Macros.PrepareLines(convertedSourceFileLines);

		  int lineCount;
		  string convertedSource = PreprocessorPass(convertedSourceFileLines, out lineCount, fileName, sourceFolder, includedFileNamesKnown);
		  if (App.WantsToStop)
		  {
			stopConversion = true;
			return;
		  }

		  totalLineCount += lineCount;

		  // Files whose preprocessed text is only whitespace are left out of the results.
		  if (convertedSource.Trim().Length > 0)
		  {
			convertedSources.Add(sourceFile, convertedSource);
		  }
		}
	  }
	  finally
	  {
		// StartProgress is called in both modes, but EndProgress is called only when the form is
		// in use.
		if (!Common.CommandLineMode)
		{
		  Common.MainForm.EndProgress();
		}
	  }
	}

	/// <summary>
	/// List.Contains and Remove use ordinal, case-sensitive string equality, and each name removes
	/// at most one matching entry.
	/// </summary>
	public static void RemoveFiles(List<string> files, IReadOnlyList<string> filesToRemove)
	{
	  foreach (string file in filesToRemove)
	  {
		if (files.Contains(file))
		{
		  files.Remove(file);
		}
	  }
	}

	private static void SelectFilesToOmit(string sourceFolder, ref List<string> sourceFiles, bool isSilent, out bool cancelled)
	{
	  cancelled = false;

	  // The saved omit list for this folder is applied before any dialog, so silent and
	  // command-line runs still honour it.
	  List<string> omitFiles = DorbevoUser.GetFilesToOmit(sourceFolder);

	  RemoveFiles(sourceFiles, omitFiles);

	  if (!Common.CommandLineMode)
	  {
		if (!isSilent)
		{
		  using (frmCPPFileSelection filesToOmitForm = new frmCPPFileSelection(sourceFolder, sourceFiles, omitFiles))
		  {
			filesToOmitForm.ShowDialog(Common.MainForm);

			if (filesToOmitForm.ContinueWithConversion)
			{
			  sourceFiles = filesToOmitForm.FilesIncluded;
			  omitFiles = filesToOmitForm.FilesToOmit;
			}

			// The omit list is saved whether the dialog continued or cancelled. On cancel, the
			// saved list is the one loaded above.
			DorbevoUser.UpdateFilesToOmit(sourceFolder, omitFiles);

			if (!filesToOmitForm.ContinueWithConversion)
			{
			  cancelled = true;
			  return;
			}
		  }
		}
	  }

	  foreach (string omitFile in omitFiles)
	  {
		if (HeaderFiles.IsHeaderFile(omitFile)) //file is a header file
		{
		  int lastPathSeparatorPos = omitFile.LastIndexOf(Path.DirectorySeparatorChar);
		  if (lastPathSeparatorPos > -1)
		  {
			HeaderFiles.AddOmittedHeader(omitFile.Substring(lastPathSeparatorPos + 1).Trim());
		  }
		}
	  }
	}

	/// <summary>
	/// Walks the lines by index while ProcessInclude and the #define splitter insert new lines
	/// after the current one, so the loop re-reads Count on each pass. Each kept line, preceded by
	/// any notes raised for it, is joined to the output with "\r\n". Trailing comments are split
	/// off and re-attached after the designator. Marker lines inserted by ProcessInclude drive a
	/// process-only state and an include stack.
	/// </summary>
	public static string PreprocessorPass(List<string> lines, out int lineCount, string fileName, string sourceFolder, List<string> includedFileNamesKnown)
	{
	  int startTick = Environment.TickCount;

	  // This object records #define values and resets its per-branch settings at each #if depth,
	  // as #elif, #else and #endif are reached.
	  MacroDefinitions findEndifClass = new MacroDefinitions();

	  lineCount = 0;
	  int ifDefCount = 0;
	  StringBuilder sb = new StringBuilder();

	  int commentLinesRemoved = 0;
	  int markerLinesRemoved = 0;

	  // Process-only flags: Start turns the state on, Suspend Start pauses it, and Suspend End
	  // resumes it. End switches it off only after the End line itself has been handled.
	  bool isProcessOnlyStart = false;
	  bool isProcessOnlyStartSuspended = false;
	  bool isProcessOnlyEnd = false;
	  int guessLinesRemoved = 0;

	  // ProcessInclude pushes each inlined header here, and the Header File End marker pops it.
	  // ProcessInclude uses the stack for the recursion check and as its second search folder.
	  Stack<FileInfo> callStackFiles = new Stack<FileInfo>();

	  bool lastLineWasMultilineMacro = false;

	  bool isConversionProgress = ConversionProcessRecorder.Enabled;
	  string unconvertedLine = "";

	  // index is incremented at the top of the try, so every continue moves to the next line and
	  // the catch still sees a valid index.
	  int index = -1;
	  while (index < lines.Count - 1)
	  {
		if (App.WantsToStop)
		{
		  return "";
		}

		NoteCollector.StartLine();

		string endLineComment = "";

		try
		{
		  index++;

		  int line = index;
		  // Trailing carriage returns and zero-width spaces are removed before any comparison.
		  string baseSourceFileLine = lines[index].TrimEnd('\r', '\u200B');

		  // "ignore" is the sentinel that ProcessInclude and the blank-line follow-up use; such
		  // lines produce no output.
		  if (baseSourceFileLine == "ignore")
		  {
			continue;
		  }

		  // A carriage return left inside the line splits it in two: "a\rb" is handled now as "a",
		  // and "b" is inserted as the next line.
		  int nullchar = baseSourceFileLine.IndexOf('\r');
		  if (nullchar > -1)
		  {
			line++;
			// split a line holding an embedded carriage return into two lines
			lines.Insert(line, baseSourceFileLine.Substring(nullchar + 1));
			baseSourceFileLine = baseSourceFileLine.Substring(0, nullchar);
		  }

		  if (isConversionProgress)
		  {
			ConversionProcessRecorder.RecordLineParsed(baseSourceFileLine, "PreprocessorPass", fileName, false);
		  }

		  isProcessOnlyEnd = false;

		  // The marker checks form one else-if chain, so at most one marker takes effect per line.
		  // Header File End pops the include stack and writes nothing.
		  if (!isProcessOnlyStart && (StringUtils.TrimmedEndsWith(baseSourceFileLine, "Dorbevo Process Only Start")))
		  {
			isProcessOnlyStart = true;
		  }
		  else if (isProcessOnlyStartSuspended && (StringUtils.TrimmedEndsWith(baseSourceFileLine, "Dorbevo Process Only Suspend End")))
		  {
			isProcessOnlyStartSuspended = false;
			isProcessOnlyStart = true;
		  }
		  else if (isProcessOnlyStart && (StringUtils.TrimmedEndsWith(baseSourceFileLine, "Dorbevo Process Only End")))
		  {
			isProcessOnlyEnd = true;
		  }
		  else if (isProcessOnlyStart && (baseSourceFileLine.EndsWith("Dorbevo Process Only Suspend Start")))
		  {
			isProcessOnlyStart = false;
			isProcessOnlyStartSuspended = true;
		  }
		  else if (StringUtils.TrimmedEndsWith(baseSourceFileLine, "Dorbevo Header File End"))
		  {
			if (callStackFiles.Count > 0)
			{
			  callStackFiles.Pop();
			}
			continue;
		  }

		  // Every line inside a process-only region is counted so that it can be subtracted from
		  // lineCount.
		  if (isProcessOnlyStart)
		  {
			guessLinesRemoved++;
		  }

		  // Marker lines are counted as removed, but they still fall through to the output
		  // unchanged.
		  if (StringUtils.RegionMatches(baseSourceFileLine, 0, LineComments.CommentDesignator, true, true, true)) // is a marker comment line
		  {
			markerLinesRemoved++;
		  }
		  else
		  {
			unconvertedLine = baseSourceFileLine;

			LineComments.SplitOffComment(ref baseSourceFileLine, out endLineComment);

			if (baseSourceFileLine.Trim().Length == 0)
			{
			  if (!isProcessOnlyStart)
			  {
				commentLinesRemoved++;
			  }
			}
			else if (baseSourceFileLine.Trim().Trim('\0').Length == 0)
			{
			  baseSourceFileLine = "";
			  if (!isProcessOnlyStart)
			  {
				commentLinesRemoved++;
			  }
			}
			else
			{
			  // HandleMacroLine may have set the flag on the previous line, and it is passed to
			  // AddDefine for this one.
			  bool isMultilineMacro = lastLineWasMultilineMacro;
			  lastLineWasMultilineMacro = false;
			  bool isErrorLine = false;
			  if (StringUtils.RegionMatches(baseSourceFileLine, 0, '#', true)) // is a preprocessor line
			  {
				// Spaces after '#' are squeezed out until none remain at the start, so "#
				// include" becomes "#include" and the prefix checks below match.
				while (StringUtils.RegionMatches(baseSourceFileLine, 0, "# ", true, true, true)) // remove extra whitespace between # and preprocessor command
				{
				  baseSourceFileLine = StringUtils.Replace(baseSourceFileLine, "# ", "#", false, false, true);
				}

				// _DEBUG becomes DEBUG as a whole word in directive lines only.
				baseSourceFileLine = StringUtils.ReplaceWholeWords(baseSourceFileLine, "_DEBUG", "DEBUG", true, true);

				// "#pragma once" lines are dropped.
				if (baseSourceFileLine.Trim() == "#pragma once")
				{
				  continue;
				}

				// check for possible multiple #define statements
				while (StringUtils.LastIndexOfString(baseSourceFileLine.TrimStart(System.Array.Empty<char>()), "#define", -1, true) > 0)
				{
				  int lastDefinePos = StringUtils.LastIndexOfString(baseSourceFileLine, "#define", -1, true);
				  lines.Insert(index + 1, StringUtils.GetIndent(baseSourceFileLine) + baseSourceFileLine.Substring(lastDefinePos).Trim()); // place a copy of what's left to be processed as a new line
				  baseSourceFileLine = baseSourceFileLine.Substring(0, lastDefinePos).TrimEnd(System.Array.Empty<char>());
				  unconvertedLine = baseSourceFileLine;
				}

				// Macros
				bool handled;
				// When a special-case handler reports the line as handled, the line is dropped
				// from the output. The handlers receive the line list and index, so they may
				// change nearby lines.
				SpecialCaseLines.HandleSpecialCaseLineTests(baseSourceFileLine, lines, index, out handled);
				if (handled)
				{
				  continue;
				}
				SpecialCaseLines.HandleSpecialCaseDirectives(baseSourceFileLine, lines, index, out handled);
				if (handled)
				{
				  continue;
				}

				// Convert multiline macros
				if (Macros.HandleMacroLine(baseSourceFileLine, lines, index, ref lastLineWasMultilineMacro))
				{
				  continue;
				}

				StringUtils._g3057(ref baseSourceFileLine);

				// #include files processing
				if (StringUtils.RegionMatches(baseSourceFileLine, 0, "#include", true, true, true))
				{
				  // Macro substitutions are applied to the include text before the header is
				  // resolved, and the temporary flag text is stripped.
				  findEndifClass.SubstituteFileNames(ref baseSourceFileLine, null, out _);
				  findEndifClass.ReplaceWithSubstitutions(ref baseSourceFileLine, null, out _);
				  baseSourceFileLine = baseSourceFileLine.Replace("DorbevoTempFlag_", "");

				  // The out value is ProcessInclude's cancelled flag. When the user declines to
				  // continue, the conversion is stopped and this file yields empty output.
				  ProcessInclude(ref baseSourceFileLine, lines, index, fileName, sourceFolder, isProcessOnlyStart, callStackFiles, out bool changed, false, includedFileNamesKnown);
				  if (changed)
				  {
					App.StopConversion(out bool cancelled);
					return "";
				  }

				  // After an include is inlined or dropped, a following blank line is marked
				  // "ignore" too, so no stray gap is left.
				  if (baseSourceFileLine == "ignore")
				  {
					// check next line, if white space and now empty then ignore next line
					if (index + 1 < lines.Count)
					{
					  if (lines[index + 1].Trim().Length == 0)
					  {
						lines[index + 1] = "ignore";
					  }
					}

					continue;
				  }
				}
				else if (baseSourceFileLine.Trim() == "#if 0" || baseSourceFileLine.Trim() == "#elif 0")
				{
				  // The directive line itself stays in the output; only the zero block that
				  // follows is converted.
				  LineComments.ConvertZeroIfBlock(lines, index);
				}
				else if (StringUtils.RegionMatches(baseSourceFileLine, 0, "#error", true, true, true))
				{
				  isErrorLine = true;
				}

				// #error lines skip depth tracking and #define handling, and they keep any
				// temporary flag text.
				if (!isErrorLine)
				{
				  if (StringUtils.RegionMatches(baseSourceFileLine, 0, "#if", true, true, true))
				  {
					ifDefCount++;
				  }
				  else if (StringUtils.RegionMatches(baseSourceFileLine, 0, "#elif", true, true, true) || baseSourceFileLine.Trim() == "#else")
				  {
					findEndifClass.DecrementBracketingDepthOnMultiPath(ifDefCount);
					findEndifClass.InitSettingsAtBeginningOfBracketingDepth(ifDefCount);
				  }
				  else if (StringUtils.RegionMatches(baseSourceFileLine, 0, "#endif", true, true, true))
				  {
					findEndifClass.DecrementBracketingDepthOnMultiPath(ifDefCount);
					findEndifClass.InitSettingsAtBeginningOfBracketingDepth(ifDefCount);

					// #endif resets the settings at the current depth before leaving it.
					ifDefCount--;
				  }

				  // #define files processing
				  if (StringUtils.RegionMatches(baseSourceFileLine, 0, "#define ", true, true, true))
				  {
					int definePos = StringUtils.IndexOfString(baseSourceFileLine, "#define ");
					string defineConvLine = baseSourceFileLine.Substring(definePos + "#define ".Length).Trim();

					string defineName = StringUtils.IdentifierAt(defineConvLine, 0);
					if (!Macros.IsFunctionLikeMacro(defineConvLine, defineName, findEndifClass, isProcessOnlyStart, ifDefCount, true))
					{
					  if (defineConvLine == defineName)
					  {
						findEndifClass.AddDefine(defineName, "", isProcessOnlyStart, ifDefCount, false, isMultilineMacro);
					  }
					  else
					  {
						string defineRightPart = defineConvLine.Substring(defineName.Length).Trim();
						if (defineRightPart.Length > 0)
						{
						  findEndifClass.AddDefine(defineName, defineRightPart, isProcessOnlyStart, ifDefCount, true, isMultilineMacro);
						}
					  }
					}
				  }
				}
			  }

			  if (!isErrorLine)
			  {
				baseSourceFileLine = baseSourceFileLine.Replace("DorbevoTempFlag_", "");
			  }
			}
		  }

		  // A process-only region ends only after its End marker line has been counted and
		  // written.
		  if (isProcessOnlyStart)
		  {
			if (isProcessOnlyEnd)
			{
			  isProcessOnlyStart = false;
			}
		  }

		  // Notes raised while handling this line are written ahead of it.
		  NoteCollector.WriteNotes(sb);

		  // The first line gets no leading line break, so the output does not start with an empty
		  // line.
		  if (sb.Length == 0)
		  {
			sb.Append(baseSourceFileLine);
		  }
		  else
		  {
			sb.Append("\r\n" + baseSourceFileLine);
		  }

		  if (endLineComment.Length > 0)
		  {
			sb.Append(" " + LineComments.CommentDesignator + endLineComment);
			endLineComment = "";
		  }
		}
		catch
		{
		  if (!isProcessOnlyStart)
		  {
			NoteCollector.WriteNote(sb, NoteCategory.Task, "The following line could not be converted:"); // unable to convert.
			sb.Append("\r\n" + unconvertedLine);
		  }
		}
	  }

	  // Counted lines are the final list size minus the removed ones. For example, 120 lines after
	  // inlining, 10 blank, 80 process-only and 5 marker lines give 25.
	  lineCount = lines.Count - (commentLinesRemoved + guessLinesRemoved + markerLinesRemoved);

	  if (isConversionProgress)
	  {
		ConversionProcessRecorder.RecordConversionTime(fileName, Environment.TickCount - startTick, "PP");
	  }

	  return sb.ToString();
	}

	/// <summary>
	/// Resolves an #include through a fixed sequence of folders, and after that by prompting the
	/// user. On success, it inlines the header's lines after the current line, wrapped in marker
	/// lines, and sets line to "ignore". Otherwise the line becomes "ignore", is commented out with
	/// a note, or cancelled is set.
	/// </summary>
	private static void ProcessInclude(ref string line, List<string> lines, int index, string referencingFileName, string sourceFolder, bool isProcessOnly, Stack<FileInfo> callStackFiles, out bool cancelled, bool forceInclude, List<string> includedFileNamesKnown)
	{
	  cancelled = false;

	  if (StringUtils.RegionMatches(line, 0, "#include", true, true, true))
	  {
		// The extracted text still includes its delimiters, such as "sub/foo.h" in quotes, when
		// the dot check runs.
		string filePathName = line.Trim().Substring("#include".Length).Trim();

		// includes without an extension are ignored
		if (filePathName.IndexOf('.') == -1)
		{
		  line = "ignore";
		  return;
		}

		string sourceFileName;
		// The referencing file's base name, such as "main" for main.cpp, keys the include records
		// and decides isSameName.
		int pos = referencingFileName.LastIndexOf('.');
		if (pos > -1)
		{
		  sourceFileName = referencingFileName.Substring(0, pos);
		}
		else
		{
		  sourceFileName = referencingFileName;
		}

		// The first and last characters, the quotes or angle brackets, are stripped.
		filePathName = filePathName.Substring(1, filePathName.Length - 2).Trim();

		string includeFileName, ext;
		HeaderFiles.SplitBaseAndExtension(filePathName, out includeFileName, out ext);

		if (HeaderFiles.IsASystemHeaderBaseName(includeFileName))
		{
		  line = "ignore";
		  return;
		}

		// Includes recorded as not found, after the user declined to locate them, are commented
		// out without a new prompt.
		if (HeaderFiles.IsFileIncludeNotFound(filePathName))
		{
		  NoteCollector.AddNote(ConversionNote.FollowingIncludeDirectiveIgnored);
		  line = LineComments.CommentOut(line);
		  return;
		}

		// check to see if we're recursively processing the same file, if so, just cont.
		if (callStackFiles.Count > 0)
		{
		  // This recursion check compares each stacked file's bare name, exactly and with case,
		  // against the include text.
		  FileInfo[] files = new FileInfo[callStackFiles.Count];
		  callStackFiles.CopyTo(files, 0);
		  for (int i = 0; i < files.Length; i++)
		  {
			if (files[i].Name == filePathName)
			{
			  line = "ignore";
			  return;
			}
		  }
		}

		bool isSameName = StringUtils.SameText(sourceFileName, includeFileName);

		string fileExt;
		string fileNameNoExt = HeaderFiles.Copyright_LorriVik_g2388(filePathName, out fileExt);
		bool hasExt = fileExt.Length > 0;

		string fullPath;

		// search the directory of the file making the call first (most likely to be the right folder)
		bool foundFile = HeaderFiles.TryToMakeHeaderFileAbsolute(ConversionContext.CurrentDirectory, filePathName, hasExt, fileExt, fileNameNoExt, out fullPath);
		if (!foundFile)
		{
		  // search the dir in the stack if it exists. The current directory is already covered, so it doesn't matter
		  if (callStackFiles.Count > 0)
		  {
			foundFile = HeaderFiles.TryToMakeHeaderFileAbsolute(callStackFiles.Peek().DirectoryName, filePathName, hasExt, fileExt, fileNameNoExt, out fullPath);
		  }
		}

		if (!foundFile)
		{
		  foundFile = HeaderFiles.TryToMakeHeaderFileAbsolute(ConversionContext.SourceFolder, filePathName, hasExt, fileExt, fileNameNoExt, out fullPath);
		}

		if (!foundFile)
		{
		  foundFile = HeaderFiles.TryToMakeHeaderFileAbsolute(ConversionContext.LastHeaderFolder, filePathName, hasExt, fileExt, fileNameNoExt, out fullPath);
		}

		if (!foundFile)
		{
		  // #include "sub\file" (relative path to current directory)
		  // #include "c:\source\test\sub\file.h" (absolute path)
		  if ((filePathName.IndexOf('/') > -1) || (filePathName.Contains("\\")))
		  {
			if (HeaderFiles.IsInASystemHeaderFileFolder(filePathName)) // file found is a system header file
			{
			  // ignore these kinds of files when trying to find them within the project
			  line = "ignore";
			  return;
			}

			if (File.Exists(filePathName))
			{
			  // an absolute path has been provided
			  fullPath = filePathName;
			  foundFile = true;
			}
		  }
		}

		if (!foundFile)
		{
		  // relative path that has moved up (outside of the project folder)
		  if ((sourceFolder.Length > 0) && StringUtils.StartsWithString(filePathName, ".."))
		  {
			string candidatePath = Path.GetFullPath(Path.Combine(sourceFolder, filePathName));
			if ((candidatePath.Length > 0) && File.Exists(candidatePath))
			{
			  foundFile = true;
			  fullPath = candidatePath;
			}
		  }
		}

		if (!foundFile)
		{
		  foreach (string directory in WelvaRex.IncludeSearchPaths)
		  {
			string searchDirectory = directory.TrimEnd('\\').TrimEnd('/');

			if (StringUtils.StartsWithString(searchDirectory, ".."))
			{
			  searchDirectory = Path.GetFullPath(Path.Combine(sourceFolder, searchDirectory));
			}
			if (Directory.Exists(searchDirectory))
			{
			  // relative path that has moved up (outside of the project folder)
			  if (StringUtils.StartsWithString(filePathName, ".."))
			  {
				string candidatePath = Path.GetFullPath(Path.Combine(searchDirectory, filePathName));
				if ((candidatePath.Length > 0) && File.Exists(candidatePath))
				{
				  foundFile = true;
				  fullPath = candidatePath;
				  break;
				}
			  }

			  // this will search both include directories and all folders below
			  if (!foundFile)
			  {
				// Each search path is searched recursively with the file name as the pattern, and
				// the first match is taken.
				string[] results = Directory.GetFiles(searchDirectory, fileNameNoExt, SearchOption.AllDirectories);
				if (results != null && results.Length > 0)
				{
				  foundFile = true;
				  fullPath = results[0];
				  break;
				}

				fullPath = "";
			  }
			}
		  }
		}

		if (!foundFile)
		{
		  fullPath = HeaderFiles.BackupHeaderFileLocationLookup(fileNameNoExt);
		  if (fullPath.Length > 0)
		  {
			foundFile = true;
		  }
		}

		if (!foundFile)
		{
		  // When prompting is turned off, an unresolved include is commented out with a note.
		  if (!Options.Preprocessing.PromptForHeaderFiles)
		  {
			NoteCollector.AddNote(ConversionNote.FollowingIncludeDirectiveIgnored);
			line = LineComments.CommentOut(line);
			return;
		  }
		}
		else
		{
		  if (HeaderFiles.IsInASystemHeaderFileFolder(fullPath)) // file found is a system header file
		  {
			// ignore these kinds of files when trying to find them within the project
			line = "ignore";
			return;
		  }
		}

		// The file still wasn't found so have the user find it.
		if (!foundFile)
		{
		  bool fileChosen = false;

		  // The prompt repeats until a file with the exact name outside the system folders is
		  // chosen. Choosing a system-folder file asks whether to keep searching. An empty result
		  // asks whether to continue at all.
		  do
		  {
			string userFileExt;
			// The dialog's default extension comes from the include name, or ".h" when the name
			// has none.
			int extPos = fileNameNoExt.LastIndexOf('.');
			if (extPos > -1)
			{
			  userFileExt = fileNameNoExt.Substring(extPos);
			}
			else
			{
			  userFileExt = ".h";
			}

			string dialogTitle;
			if (referencingFileName.Length > 0)
			{
			  if (callStackFiles.Count > 0)
			  {
				// The title lists the referencing file and then each stacked header from the
				// innermost outward, since Stack.CopyTo copies in pop order.
				string referenceChain = referencingFileName;
				FileInfo[] files = new FileInfo[callStackFiles.Count];
				callStackFiles.CopyTo(files, 0);
				for (int i = 0; i < files.Length; i++)
				{
				  referenceChain += "\\" + files[i].Name;
				}
				dialogTitle = "Find the File: " + fileNameNoExt + " (referenced from " + referenceChain + ")";
			  }
			  else
			  {
				dialogTitle = "Find the File: " + fileNameNoExt + " (referenced from " + referencingFileName + ")";
			  }
			}
			else
			{
			  dialogTitle = "Find the File: " + fileNameNoExt;
			}

			// The filter uses the name as both description and pattern, so only that file name is
			// listed.
			string filter = fileNameNoExt + "|" + fileNameNoExt;

			fullPath = Common.ShowOpenFileDialog(dialogTitle, filter, userFileExt, ConversionContext.LastHeaderFolder, "", Common.MainForm);
			if (fullPath.Length > 0)
			{
			  FileInfo fileSelected = new FileInfo(fullPath);
			  if (StringUtils.SameText(fileSelected.Name, fileNameNoExt))
			  {
				if (HeaderFiles.IsInASystemHeaderFileFolder(fullPath))
				{
				  if (!MsgBox.Confirm(Common.MainForm, "The header file selected is located in a system header file folder (" + fullPath + ") and will be ignored.  Would you like to continue searching for a non-system version of " + fileNameNoExt + "?", true))
				  {
					line = "ignore";
					return;
				  }
				}
				else
				{
				  fileChosen = true;
				  // store the location for next time
				  ConversionContext.LastHeaderFolder = fileSelected.DirectoryName;
				  HeaderFiles.AddToHeaderFileFoldersSoFarInProject(fileSelected.DirectoryName);
				}
			  }
			  else
			  {
				MsgBox.Information("The header file selected (" + fileSelected.Name + ") does not match the include file you need to find (" + fileNameNoExt + ").");
			  }
			}
			else
			{
			  if (!MsgBox.Confirm(Common.MainForm, "Continue the conversion?", true))
			  {
				cancelled = true;
				return;
			  }
			  HeaderFiles.RecordFileIncludeNotFound(filePathName); // record that user doesn't know where this is
			  NoteCollector.AddNote(ConversionNote.FollowingIncludeDirectiveIgnored);
			  line = LineComments.CommentOut(line);
			  return;
			}
		  } while (!fileChosen);
		}

		// don't process files that have already been processed. Protection against circular includes.
		if (HeaderFiles.IncludeFileIsInOutputProject(sourceFileName, fullPath))
		{
		  line = "ignore";
		  return;
		}

		// key the file that is doing the referencing
		HeaderFiles.RecordIncludeFileIsInOutputProject(sourceFileName, fullPath.ToUpper());

		bool ignoreFile = false;
		bool markAsIncludedConverted = false;
		bool setProcessOnlyIf = false;

		// Inside a process-only region, only the same-named header is wrapped in Suspend markers.
		// Other headers get no extra markers, so their lines stay process-only.
		if (isProcessOnly)
		{
		  if (isSameName)
		  {
			setProcessOnlyIf = true;
			markAsIncludedConverted = true;
		  }
		}
		else if (HeaderFiles.IsOmittedHeader(fileNameNoExt))
		{
		  ignoreFile = true;
		}
		else if (isSameName || forceInclude)
		{
		  markAsIncludedConverted = true;
		}
		else if (Options.Preprocessing.EmbedAllHeaderFiles || Options.Preprocessing.EmbedAllNonAngleBracketHeaderFiles || referencingFileName.Length == 0)
		{
		  if ((includedFileNamesKnown != null) && includedFileNamesKnown.Contains(includeFileName.ToUpper()))
		  {
			ignoreFile = true;
		  }
		  else if (HeaderFiles.IsEmbeddedHeader(fileNameNoExt))
		  {
			ignoreFile = true;
		  }
		  else
		  {
			markAsIncludedConverted = true;
		  }
		}
		else
		{
		  ignoreFile = true;
		}

		// add to file list for conversion if it isn't already present
		if (markAsIncludedConverted)
		{
		  // Registering the header as embedded makes the header pass in PreprocessFiles skip it.
		  HeaderFiles.AddEmbeddedHeader(fileNameNoExt);
		}

		FileInfo fileNameFullPathInfo = new FileInfo(fullPath);
		// Pushed before the included lines are processed so nested includes search this header's
		// folder and the recursion check sees it; the matching pop happens at the "Dorbevo Header
		// File End" marker.
		callStackFiles.Push(fileNameFullPathInfo);

		string sourceFileContents;
		Utils.ReadAllText(fullPath, out sourceFileContents);

		StringReplacements.ApplyReplacements(ref sourceFileContents);
		List<string> convertedSourceFileLines = new List<string>(StringUtils.SplitLines(sourceFileContents));

		Macros.PrepareLines(convertedSourceFileLines);

		// add the flag to ignore the processing of the file that was #include'd.
		int offset = 0;

		if (ignoreFile)
		{
		  offset++;
		  lines.Insert(index + offset, LineComments.CommentDesignator + "Dorbevo Process Only Start");
		}
		else if (setProcessOnlyIf)
		{
		  offset++;
		  lines.Insert(index + offset, LineComments.CommentDesignator + "Dorbevo Process Only Suspend Start");
		}

		if (Options.Preprocessing.IncludeOriginalFileNotes && !ignoreFile)
		{
		  offset++;
		  lines.Insert(index + offset, LineComments.CommentDesignator + "Dorbevo Original File Option Start:" + filePathName);
		}

		for (int i = 0; i < convertedSourceFileLines.Count; i++)
		{
		  // remove extra "\r" appended to the end of some lines
		  convertedSourceFileLines[i] = convertedSourceFileLines[i].TrimEnd('\r');

		  offset++;
		  lines.Insert(index + offset, convertedSourceFileLines[i]);
		}

		if (ignoreFile)
		{
		  offset++;
		  lines.Insert(index + offset, LineComments.CommentDesignator + "Dorbevo Process Only End");
		}
		else if (setProcessOnlyIf)
		{
		  offset++;
		  lines.Insert(index + offset, LineComments.CommentDesignator + "Dorbevo Process Only Suspend End");
		}

		offset++;
		// Header File End is always inserted, and it matches the push above.
		lines.Insert(index + offset, LineComments.CommentDesignator + "Dorbevo Header File End");

		if (Options.Preprocessing.IncludeOriginalFileNotes && !ignoreFile)
		{
		  offset++;
		  lines.Insert(index + offset, LineComments.CommentDesignator + "Dorbevo Original File Option End:" + filePathName);
		}

		//ignore the original headerfile #include directive.
		line = "ignore";
	  }
	}
}
