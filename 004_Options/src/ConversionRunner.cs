/*
 * Converts a set of source files into target-language files through a fixed sequence of passes,
 * run either on a background worker with the form showing progress or directly on the calling
 * thread in command-line mode. ConvertFolder, ConvertProject and ProcessCommandLine check their
 * inputs. ConvertFolder then hands a file list to ConvertFiles, which packs it into
 * ConversionArguments and runs Worker_DoWork. Worker_DoWork builds a request per output path, then
 * parses and converts, collects declarations, removes problem code, post-processes, tidies and
 * finally writes every file. App.Busy blocks a second conversion from starting while one runs.
 * App.Cancel is checked after each file so a run can stop early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

internal static class ConversionRunner
{
	/// <summary>
	/// One worker is shared by every conversion. BackgroundWorker throws if RunWorkerAsync is
	/// called while it is still busy, so runs must not overlap.
	/// </summary>
	static readonly BackgroundWorker Worker;
	/// <summary>
	/// Holds any exception from the last worker run so that ConvertFiles can rethrow it on the
	/// calling thread. It is reset to null before each run.
	/// </summary>
	private static System.Exception workerError;
	static ConversionRunner()
	{
		Worker = new BackgroundWorker();
		Worker.WorkerReportsProgress = true;
		Worker.WorkerSupportsCancellation = true;
		Worker.DoWork += Worker_DoWork;
		Worker.RunWorkerCompleted += (sender, e) => workerError = e.Error;
		Worker.ProgressChanged += Worker_ProgressChanged;
	}

	public static void Reset()
	{
		VisualStudioProject.Instance.ClearCache();
	}

	/// <summary>
	/// Three kinds of messages arrive through ReportProgress. An int UserState is the new file
	/// count. A percentage of -1 with a string is a pass name. Any other percentage is the file's
	/// index within the current pass, with its display name. The int test must come first, because
	/// the file-count message is also sent with -1.
	/// </summary>
	private static void Worker_ProgressChanged(object text, ProgressChangedEventArgs progress)
	{
		if (progress.UserState is int)
		{
			UI.Form.SetFileCount((int) progress.UserState);
		}
		else if (progress.ProgressPercentage == -1)
		{
			UI.Form.SetPassName((string) progress.UserState);
		}
		else
		{
			UI.Form.SetProgress((string) progress.UserState, progress.ProgressPercentage);
		}
	}

	/// <summary>
	/// Each pass runs over every file before the next pass starts, so later passes work on code
	/// that every earlier pass has already handled for all files. The Argument is expected to be a
	/// ConversionArguments.
	/// </summary>
	private static void Worker_DoWork(object text, DoWorkEventArgs param)
	{
		ConversionArguments arguments = param.Argument as ConversionArguments;

		// Requests are keyed by output path. convertedFiles counts repeated file names when names
		// are merged.
		Dictionary<string, ConvertRequest> convertSet = new Dictionary<string, ConvertRequest>();
		Dictionary<string, int> convertedFiles = new Dictionary<string, int>();
		arguments.CreateRequests(convertSet, convertedFiles);

		if (UI.CommandLineMode)
		{
			Console.WriteLine("First pass...");
		}
		else
		{
			Worker.ReportProgress(-1, "First pass:");
		}

		// ndx starts at -1 so that the first file is reported as 0. It is an index, not a real
		// percentage.
		int ndx = -1;
		foreach (string key in convertSet.Keys)
		{
			ndx++;
			if (!UI.CommandLineMode)
			{
				Worker.ReportProgress(ndx, convertSet[key].DisplayName);
			}

			int errors;
			// Parse errors are added to arguments.ErrorCount, which ConvertFiles returns as
			// errorCount.
			convertSet[key].SetCode(TokenParser.Parse(convertSet[key].Code, out errors, false, false, convertSet[key].SourcePath, false));
			arguments.AddErrors(errors);
			convertSet[key].SetCode(SyntaxConverter.Convert(convertSet[key].Code));

			// Cancellation is honoured only after the current file is finished. Returning here
			// skips every later pass, so no output file is written.
			if (App.Cancel)
			{
				return;
			}
		}

		if (UI.CommandLineMode)
		{
			Console.WriteLine("Second pass...");
		}
		else
		{
			Worker.ReportProgress(-1, "Second pass:");
		}

		ndx = -1;
		foreach (string key in convertSet.Keys)
		{
			ndx++;
			if (!UI.CommandLineMode)
			{
				Worker.ReportProgress(ndx, convertSet[key].DisplayName);
			}
			// The four collection passes differ only in the DeclarationScope: first types,
			// indexers and statics, then base classes, then members, then user base class members.
			DeclarationCollector.Collect(convertSet[key].Code, DeclarationScope.TypesIndexersStaticsAndAssemblyBaseClassMembers, false, convertSet[key].SourcePath, "");
			if (App.Cancel)
			{
				return;
			}
		}

		if (UI.CommandLineMode)
		{
			Console.WriteLine("Third pass...");
		}
		else
		{
			Worker.ReportProgress(-1, "Third pass:");
		}

		ndx = -1;
		foreach (string key in convertSet.Keys)
		{
			ndx++;
			if (!UI.CommandLineMode)
			{
				Worker.ReportProgress(ndx, convertSet[key].DisplayName);
			}
			DeclarationCollector.Collect(convertSet[key].Code, DeclarationScope.BaseClasses, false, convertSet[key].SourcePath, "");
			if (App.Cancel)
			{
				return;
			}
		}

		if (UI.CommandLineMode)
		{
			Console.WriteLine("Fourth pass...");
		}
		else
		{
			Worker.ReportProgress(-1, "Fourth pass:");
		}

		ndx = -1;
		foreach (string key in convertSet.Keys)
		{
			ndx++;
			if (!UI.CommandLineMode)
			{
				Worker.ReportProgress(ndx, convertSet[key].DisplayName);
			}
			DeclarationCollector.Collect(convertSet[key].Code, DeclarationScope.Members, false, convertSet[key].SourcePath, "");
			if (App.Cancel)
			{
				return;
			}
		}

		if (UI.CommandLineMode)
		{
			Console.WriteLine("Fifth pass...");
		}
		else
		{
			Worker.ReportProgress(-1, "Fifth pass:");
		}

		ndx = -1;
		foreach (string key in convertSet.Keys)
		{
			ndx++;
			if (!UI.CommandLineMode)
			{
				Worker.ReportProgress(ndx, convertSet[key].DisplayName);
			}
			DeclarationCollector.Collect(convertSet[key].Code, DeclarationScope.UserBaseClassMembers, false, convertSet[key].SourcePath, "");
			if (App.Cancel)
			{
				return;
			}
		}

		// ProblemIndicationRemover fills this dictionary, keyed by name, with extra files to
		// generate.
		Dictionary<string, MiscellaneousOneOff> miscellaneousOneOffs = new Dictionary<string, MiscellaneousOneOff>();

		bool issues = false;
		List<string> filesToRemove = new List<string>();
		// Entries are only updated through SetCode here. Removals are deferred to filesToRemove,
		// because removing keys from a Dictionary while enumerating it throws.
		foreach (string outputPath in convertSet.Keys)
		{
			string convertedCode = convertSet[outputPath].Code;
			bool codeRemovedDueToUsedProblems, codeRemovedDueToUnavailableLibrary;
			ProblemIndicationRemover.Perform(ref convertedCode, convertSet[outputPath].OutputPath, convertSet[outputPath].Encoding, miscellaneousOneOffs, out codeRemovedDueToUsedProblems, out codeRemovedDueToUnavailableLibrary);
			if (App.Cancel)
			{
				return;
			}
			convertSet[outputPath].SetCode(convertedCode);

			if (codeRemovedDueToUsedProblems)
			{
				issues = true;
			}
			if (codeRemovedDueToUnavailableLibrary)
			{
				filesToRemove.Add(outputPath);
			}
		}

		// Files flagged for an unavailable library are dropped, and one-off files are added, only
		// when at least one file reported code removed due to used problems.
		if (issues)
		{
			foreach (string remove in filesToRemove)
			{
				convertSet.Remove(remove);
			}
			foreach (string kvpKeyName in miscellaneousOneOffs.Keys)
			{
				string code = "";
				string lineComment;
				Encoding returnEncoding;
				code = miscellaneousOneOffs[kvpKeyName].Create(kvpKeyName, out lineComment, out returnEncoding);

				// The key is the lineComment value, a backslash, the name and TargetExtension. If
				// that key is taken, " - 2", then " - 3" and so on is inserted before the
				// extension; dupTracker starts at 1 and is incremented before its first use. The
				// key serves as both the source and the output path of the new request.
				string newKey = lineComment + @"\" + kvpKeyName + App.TargetExtension;
				int dupTracker = 1;
				while (convertSet.ContainsKey(newKey))
				{
					dupTracker++;
					newKey = lineComment + @"\" + kvpKeyName + " - " + dupTracker.ToString() + App.TargetExtension;
				}

				convertSet[newKey] = new ConvertRequest(code.ToString(), returnEncoding, newKey, newKey);
			}
		}
		miscellaneousOneOffs.Clear();

		if (!UI.CommandLineMode)
		{
			// The file count can change after removals and additions, so the form gets the new
			// count before the remaining passes report indices against it.
			Worker.ReportProgress(-1, convertSet.Count);
		}

		ConversionFinisher.FinishedRemovingProblemCode();

		if (UI.CommandLineMode)
		{
			Console.WriteLine("Sixth pass...");
		}
		else
		{
			Worker.ReportProgress(-1, "Sixth pass:");
		}
		ndx = -1;
		foreach (string key in convertSet.Keys)
		{
			ndx++;
			if (!UI.CommandLineMode)
			{
				Worker.ReportProgress(ndx, convertSet[key].DisplayName);
			}
			convertSet[key].SetCode(PostProcessor.Process(convertSet[key].Code, false, false, null, false, convertSet[key].SourcePath));
			if (App.Cancel)
			{
				return;
			}
		}

		if (UI.CommandLineMode)
		{
			Console.WriteLine("Seventh pass...");
		}
		else
		{
			Worker.ReportProgress(-1, "Seventh pass:");
		}

		ndx = -1;
		foreach (string key in convertSet.Keys)
		{
			ndx++;
			if (!UI.CommandLineMode)
			{
				Worker.ReportProgress(ndx, convertSet[key].DisplayName);
			}
			convertSet[key].SetCode(PostProcessor.Tidy(convertSet[key].Code, convertSet[key].SourcePath, false));
			if (App.Cancel)
			{
				return;
			}
		}

		foreach (string key in convertSet.Keys)
		{
			// Leading line breaks are stripped. Each file is written in the encoding it was read
			// with, or the encoding returned by Create for generated files.
			FileUtils.WriteFile(convertSet[key].OutputPath, convertSet[key].Code.TrimStart('\n', '\r'), convertSet[key].Encoding);
		}

		ConversionFinisher.Complete(arguments.ConvertSetFolder);
	}

	/// <summary>
	/// Command-line mode calls Worker_DoWork synchronously. Otherwise the worker runs in the
	/// background while this method waits for it. The finally block clears App.Busy and ends the
	/// progress display even if the conversion throws.
	/// </summary>
	public static void ConvertFiles(List<string> files, string folder, string convertSetFolder, out int errorCount, List<string> topLevelOutputFilesToRemove, bool createSubfolders, bool mergeName = false)
	{
		App.Busy = true;
		try
		{
			errorCount = 0;
			if (!UI.CommandLineMode)
			{
				UI.Form.StartProgress(files.Count);
			}

			ConversionArguments arguments = new ConversionArguments(files, folder, convertSetFolder, topLevelOutputFilesToRemove, createSubfolders, mergeName);
			if (UI.CommandLineMode)
			{
				Worker_DoWork(null, new DoWorkEventArgs(arguments));
			}
			else
			{
				workerError = null;
				Worker.RunWorkerAsync(arguments);

				// The worker's progress and completion callbacks are posted to this thread's
				// message loop, and completion is what clears IsBusy. Without DoEvents the loop
				// would never end and the progress display would freeze.
				while (Worker.IsBusy)
				{
					Application.DoEvents();
				}
				// ExceptionDispatchInfo rethrows the worker's exception with its original stack
				// trace.
				if (workerError != null)
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(workerError).Throw();
			}
			errorCount = arguments.ErrorCount;
		}
		finally
		{
			App.Busy = false;
			if (!UI.CommandLineMode)
			{
				UI.Form.EndProgress();
			}
		}
	}

	/// <summary>
	/// When readPath is true, the last argument is left out of the count. For example,
	/// {input.csproj, outDir, extra} counts as two arguments. With two arguments, the first one
	/// chooses a project, a folder or a single source file, and the second is the output. One
	/// .csproj argument only sets the project path and turns CommandLineMode off. Any other count
	/// does nothing.
	/// </summary>
	public static void ProcessCommandLine(string[] args, bool readPath)
	{
		// command line arguments
		int argsLength;
		if (readPath)
		{
			argsLength = args.Length - 1;
		}
		else
		{
			argsLength = args.Length;
		}

		if (argsLength == 2)
		{
			if (StringOccurances.EndsWith(args[0], -1, ".csproj", true, false, false))
			{
				string inputFile = Path.GetFullPath(args[0].Trim());
				string outputPath = Path.GetFullPath(args[1].Trim());
				UI.Form.ProjectPath = inputFile;
				UI.Form.OutputPath = outputPath;
				ConvertProject(inputFile, outputPath, false);
			}
			else if (Directory.Exists(args[0].Trim()))
			{
				string sourcePath = Path.GetFullPath(args[0].Trim());
				string outputPath = Path.GetFullPath(args[1].Trim());
				UI.Form.SourceFolder = sourcePath;
				UI.Form.OutputPath = outputPath;
				ConvertFolder(sourcePath, outputPath, false);
			}
			else if (File.Exists(args[0].Trim()) && StringOccurances.EndsWith(Path.GetFullPath(args[0].Trim()), -1, App.SourceExtension, false, false, false))
			{
				string inputFile = Path.GetFullPath(args[0].Trim());
				string outputPath = Path.GetFullPath(args[1].Trim());
				// A single file is converted through the form's InputText and OutputText, even in
				// command-line mode, and the output text is then written to the second path.
				Conversion.CurrentFileDirectory = Path.GetDirectoryName(inputFile);
				FileUtils.ReadFile(inputFile, out string inputFileContents);
				UI.Form.InputText = inputFileContents;

				CodeConverter.ConvertFile(Path.GetFileName(inputFile), Path.GetDirectoryName(inputFile), false);

				FileUtils.WriteText(outputPath, UI.Form.OutputText);
			}
		}
		else if (argsLength == 1)
		{
			string inputFile = args[0].Trim();
			if (StringSearch.EndsWith(inputFile, ".csproj"))
			{
				UI.Form.ProjectPath = Path.GetFullPath(inputFile);
				UI.CommandLineMode = false;
			}
		}
	}

	/// <summary>
	/// The output location is cleared even when the method returns early because a conversion is
	/// already running. When validation fails in command-line mode, CommandLineMode is switched off
	/// before the error is shown.
	/// </summary>
	public static void ConvertFolder(string _sourcePath, string outputLocation, bool showFeedback, bool calledFromQuickConvert = false)
	{
		UI.Form.SetOutputLocation("");

		if (App.Busy)
		{
			return;
		}

		if (_sourcePath.Length == 0)
		{
			if (UI.CommandLineMode)
			{
				UI.CommandLineMode = false;
			}
			UI.ShowError("Select a folder for the " + App.SourceLanguageName + " source files.");
			UI.Form.FocusSourceFolder();
			return;
		}
		if (!Directory.Exists(_sourcePath))
		{
			if (UI.CommandLineMode)
			{
				UI.CommandLineMode = false;
			}
			UI.ShowError("The " + App.SourceLanguageName + " source folder specified was not found.");
			UI.Form.FocusSourceFolder();
			return;
		}
		if (!FileUtils.ValidateOutputLocation(outputLocation, _sourcePath))
		{
			UI.Form.FocusOutputLocation();
			return;
		}

		if (!UI.CommandLineMode)
		{
			UI.Form.FolderConversionEnabled = false;
		}

		if (!UI.CommandLineMode)
		{
			BusyIndicator.Add();
		}

		try
		{
			UI.Form.IssuesAvailable = false;
			UI.Form.SetOutputLocation(outputLocation);
			int start = Environment.TickCount;

			Warnings.Clear();

			DeclarationCache.Reset();
			Conversion.OutputFolder = outputLocation;
			Conversion.SourceFolder = _sourcePath;
			List<string> files = new List<string>();
			FileUtils.GetFiles(_sourcePath, "*" + App.SourceExtension, files);
			if (files.Count == 0)
			{
				if (UI.CommandLineMode)
				{
					UI.CommandLineMode = false;
				}
				UI.ShowError("No " + App.SourceLanguageName + " source files were found in the folder specified.");
				UI.Form.FocusSourceFolder();
				return;
			}

			List<string> filesToRemove = new List<string>();
			FileUtils.PrepareOutputFolder(_sourcePath, outputLocation, _sourcePath, outputLocation, filesToRemove);

			ConversionSession.Instance.Settings.SetActive(false);

			List<string> topLevelOutputFilesToRemove = new List<string>();
			// One null entry is added per file, so that CreateRequests can index by i. A null
			// entry selects the normal output-path rules rather than a per-file subfolder.
			topLevelOutputFilesToRemove.AddRange(new string[files.Count]);
			int errors;
			// With createSubfolders true, the output mirrors each file's path relative to the
			// source folder.
			ConvertFiles(files, _sourcePath, outputLocation, out errors, topLevelOutputFilesToRemove, true, false);

			// A cancelled run skips the statistics, copying other files, removing stale files and
			// the summary. The finally block still re-enables folder conversion.
			if (App.Cancel)
			{
				if (UI.CommandLineMode)
				{
					Console.WriteLine("The folder conversion was cancelled.");
				}
				else
				{
					UI.ShowMessage("The folder conversion was cancelled.");
				}
				return;
			}

			CodeConverter.Complete();

			// save the statistics for future statistics gathering, if needed
			int userDecisions, defaultOptionHonored, defaultOptionOverridden;
			Warnings.GetStatistics(out userDecisions, out defaultOptionHonored, out defaultOptionOverridden);

			TorbeLio.SaveStatistics(_sourcePath, outputLocation, userDecisions, defaultOptionHonored, defaultOptionOverridden);

			if (Options.Current.CopyOtherFiles)
			{
				CopyOtherFiles(_sourcePath, outputLocation, files);
			}

			// Removes the files that PrepareOutputFolder listed, only after conversion has
			// succeeded.
			FileUtils.RemoveFiles(outputLocation, filesToRemove);

			// The summary is shown only when the call is neither a quick convert nor a feedback
			// run.
			if (!calledFromQuickConvert && !showFeedback)
			{
				UI.Form.ShowSummary(start, errors);
			}

			if (errors > 0)
			{

				if (App.NotifyOnIssues)
				{
					App.NotifyIssues();
				}

				if (UI.CommandLineMode && !showFeedback)
				{
					Console.WriteLine(Warnings.IssuesMessage);
					UI.FinishConsole();
				}
				else
				{
					if (!calledFromQuickConvert)
					{
						if (!showFeedback)
						{
							UI.Form.ShowIssues();
						}
						UI.Form.IssuesAvailable = true;
					}
				}
			}
		}
		finally
		{
			if (!UI.CommandLineMode)
			{
				BusyIndicator.Remove();
			}

			if (!UI.CommandLineMode)
			{
				UI.Form.FolderConversionEnabled = true;
			}
		}
	}
	/// <summary>
	/// Copies every file under the source folder that is not in the converted list. Files under obj
	/// or .vs are skipped, as are project, solution, .suo, .projitems, .pdb and .user files. The
	/// target is found by swapping the source-folder prefix for the output folder.
	/// </summary>
	public static void CopyOtherFiles(string _sourcePath, string convertSetFolder, List<string> files)
	{
		List<string> projFiles = new List<string>();
		FileUtils.GetFiles(_sourcePath, "*.*", projFiles);
		for (int i = 0; i < projFiles.Count; i++)
		{
			string givenCsFilePath = projFiles[i];
			if (!FileUtils.ContainsPath(files, givenCsFilePath))
			{
				FileInfo f = new FileInfo(givenCsFilePath);
				if (StringSearch.IndexOf(givenCsFilePath, @"\obj\") <= -1 && StringSearch.IndexOf(givenCsFilePath, @"\.vs\") <= -1 && !StringOccurances.AreEqual(f.Extension, App.ProjectExtension) && !StringOccurances.AreEqual(f.Extension, ".sln") && !StringOccurances.AreEqual(f.Extension, ".suo") && !StringOccurances.AreEqual(f.Extension, ".projitems") && !StringOccurances.AreEqual(f.Extension, ".pdb") && !StringOccurances.AreEqual(f.Extension, ".user"))
				{
					string outputFile = StringOccurances.ReplacePrefix(givenCsFilePath, _sourcePath, convertSetFolder, false, true, true);
					// If the prefix was not replaced, the target equals the source file, so the
					// copy is skipped rather than writing a file onto itself.
					if (!StringOccurances.AreEqual(outputFile, projFiles[i]))
					{
						FileInfo outputFileInfo = new FileInfo(outputFile);
						outputFileInfo.Directory.Create();
						FileUtils.CopyFile(givenCsFilePath, outputFile);
					}
				}
			}
		}
	}

	/// <summary>
	/// Follows the same steps as ConvertFolder but hands conversion to VisualStudioProject. An
	/// abort reported by the project conversion is shown as a warning, separate from App.Cancel.
	/// Feedback is suppressed when either showFeedback or CommandLineMode is set.
	/// </summary>
	public static void ConvertProject(string csprojFile, string outputLocation, bool showFeedback)
	{
		UI.Form.SetOutputLocation("");

		if (App.Busy)
		{
			return;
		}

		if (csprojFile.Length == 0)
		{
			if (UI.CommandLineMode)
			{
				UI.CommandLineMode = false;
			}
			UI.ShowError("Select a " + App.SourceLanguageName + " project to convert.");
			UI.Form.FocusProjectFile();
			return;
		}
		if (!File.Exists(csprojFile))
		{
			if (UI.CommandLineMode)
			{
				UI.CommandLineMode = false;
			}
			UI.ShowError("The " + App.SourceLanguageName + " project specified does not exist.");
			UI.Form.FocusProjectFile();
			return;
		}
		string sourcePath = Path.GetDirectoryName(csprojFile);

		if (!FileUtils.ValidateOutputLocation(outputLocation, sourcePath))
		{
			UI.Form.FocusOutputLocation();
			return;
		}

		if (!UI.CommandLineMode)
		{
			UI.Form.ProjectConversionEnabled = false;
		}

		try
		{
			UI.Form.IssuesAvailable = false;
			UI.Form.SetOutputLocation(outputLocation);
			int errors;
			int start = Environment.TickCount;

			Warnings.Clear();

			bool cancelled;
			VisualStudioProject.Instance.Convert(sourcePath, csprojFile, outputLocation, out errors, showFeedback || UI.CommandLineMode, out cancelled);
			if (cancelled)
			{
				UI.ShowWarning(VisualStudioProject.Instance.AbortMessage);
				return;
			}

			if (App.Cancel)
			{
				if (UI.CommandLineMode)
				{
					Console.WriteLine("The project conversion was cancelled.");
				}
				else
				{
					UI.ShowMessage("The project conversion was cancelled.");
				}
				return;
			}

			CodeConverter.Complete();

			if (!showFeedback)
			{
				UI.Form.ShowSummary(start, errors);
			}

			if (errors > 0)
			{

				if (App.NotifyOnIssues)
				{
					App.NotifyIssues();
				}

				if (UI.CommandLineMode && !showFeedback)
				{
					Console.WriteLine(Warnings.IssuesMessage);
					UI.FinishConsole();
				}
				else
				{
					if (!showFeedback)
					{
						UI.Form.ShowIssues();
					}
					UI.Form.IssuesAvailable = true;
				}
			}
		}
		finally
		{
			if (!UI.CommandLineMode)
			{
				UI.Form.ProjectConversionEnabled = true;
			}
		}
	}


	/// <summary>
	/// Carries the inputs into Worker_DoWork. It also accumulates ErrorCount, which the worker
	/// writes and ConvertFiles reads only after the worker has finished.
	/// </summary>
	private class ConversionArguments
	{
		private readonly List<string> _files;
		private readonly List<string> _topLevelOutputFilesToRemove;
		private readonly string _folder;
		private readonly bool _createSubfolders;
		private readonly bool _mergeName;

		public readonly string ConvertSetFolder;
		public int ErrorCount {get; private set;}

		public ConversionArguments(List<string> files, string folder, string convertSetFolder, List<string> topLevelOutputFilesToRemove, bool createSubfolders, bool mergeName)
		{
			_files = files;
			_folder = folder;
			ConvertSetFolder = convertSetFolder;
			_topLevelOutputFilesToRemove = topLevelOutputFilesToRemove;
			_createSubfolders = createSubfolders;
			_mergeName = mergeName;
		}

		public void AddErrors(int errorCount)
		{
			ErrorCount += errorCount;
		}

		/// <summary>
		/// Each file gets one of three output paths. A non-empty per-file entry puts it in a
		/// subfolder of that name. With createSubfolders, it goes to the mirrored relative path.
		/// Otherwise it goes flat into ConvertSetFolder. The file's contents and encoding are then
		/// read into the request.
		/// </summary>
		public void CreateRequests(Dictionary<string, ConvertRequest> convertSet, Dictionary<string, int> convertedFiles)
		{
			for (int i = 0; i < _files.Count; i++)
			{
				string fileName = Path.GetFileName(_files[i]);
				// SourceExtension is stripped by length, which assumes the name ends with it, as
				// the extension search guarantees. For example, "Form1" + SourceExtension becomes
				// "Form1" + TargetExtension.
				string fileOutputPath = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + App.TargetExtension;

				// When merging, the per-file list is never indexed, so it does not need one entry
				// per file.
				string topLevelOutputFileToRemove = _mergeName ? null : _topLevelOutputFilesToRemove[i];

				string outputPath;

				if (topLevelOutputFileToRemove == null || topLevelOutputFileToRemove.Length == 0)
				{
					if (_createSubfolders)
					{
						outputPath = StringOccurances.ReplacePrefix(_files[i], _folder, ConvertSetFolder, false, true, true);
						outputPath = outputPath.Substring(0, outputPath.Length - App.SourceExtension.Length) + App.TargetExtension;
					}
					else
					{
						if (_mergeName)
						{
							int wrappedCount;
							// Repeated names are numbered. For three files with the same name, the
							// first stays unnumbered (stored as 0), the second gets 1 and the
							// third gets 2, each placed before TargetExtension.
							if (convertedFiles.ContainsKey(fileName))
							{
								wrappedCount = convertedFiles[fileName] + 1;
								fileOutputPath = fileOutputPath.Substring(0, fileOutputPath.Length - App.TargetExtension.Length) + wrappedCount.ToString() + App.TargetExtension;
								convertedFiles[fileName] = wrappedCount;
							}
							else
							{
								convertedFiles.Add(fileName, 0);
							}

							outputPath = ConvertSetFolder + @"\" + fileOutputPath;
						}
						else
						{
							outputPath = ConvertSetFolder + @"\" + fileOutputPath;
						}
					}
				}
				else
				{
					string folder = ConvertSetFolder + @"\" + topLevelOutputFileToRemove;
					// The subfolder is created here, before the file is read or converted.
					if (!Directory.Exists(folder))
					{
						Directory.CreateDirectory(folder);
					}
					outputPath = folder + @"\" + fileOutputPath;
				}

				FileUtils.ReadFile(_files[i], out string fileContents, out Encoding encoding);

				// The indexer replaces any earlier request with the same output path, so
				// same-named files in flat mode without merging keep only the last one.
				convertSet[outputPath] = new ConvertRequest(fileContents, encoding, _files[i], outputPath);
			}
		}
	}
}
