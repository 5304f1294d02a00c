/*
 * Converts a list of source files to C++ in seven ordered passes, then writes the results.
 * ConvertFiles builds a ConversionJob whose FillCodeFiles loads every file into one dictionary
 * keyed by target path. Worker_DoWork then runs each pass over that shared dictionary, either on
 * the BackgroundWorker or inline in console mode: a first text conversion, extraction of non-class
 * code into new headers, four scans that fill project symbol tables, table settling, then
 * rewriting of assignments and accessors. Each pass finishes every file before the next starts,
 * and files are written only after the last pass. ProcessCommandLine sends command-line arguments
 * to project-group, directory or single-file conversion.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class FileListConverter
{
	/// <summary>
	/// One worker is shared by every GUI-mode call of ConvertFiles. Its handlers are attached once,
	/// in the static constructor.
	/// </summary>
	private static readonly System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
	/// <summary>
	/// Set by the completed handler and checked by ConvertFiles after its wait loop, so an
	/// exception raised inside DoWork is thrown again on the calling thread. It is reset to null
	/// before each run so an earlier failure is not reported twice.
	/// </summary>
	private static Exception workerError;

	static FileListConverter()
	{
		// ReportProgress throws unless this is enabled, and DoWork calls it throughout in GUI
		// mode.
		worker.WorkerReportsProgress = true;
		worker.WorkerSupportsCancellation = true;
		worker.DoWork += new System.ComponentModel.DoWorkEventHandler(Worker_DoWork);
		worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(Worker_ProgressChanged);
		worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
	}

	private static void Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{
		workerError = e.Error;
	}

	public static void Refresh()
	{
		Host.Instance.Refresh();
	}

	/// <summary>
	/// Decodes three kinds of report sent by DoWork. An int state is the new file count, a
	/// percentage of -1 carries a status line, and any other percentage is really the zero-based
	/// file index with the display name as state. The int test must come first because the
	/// file-count report also uses -1; otherwise its int would be cast to string and throw.
	/// </summary>
	private static void Worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
	{
		if (e.UserState is int)
		{
			Startup.MainForm.SetFileCount((int) e.UserState);
			return;
		}

		if (e.ProgressPercentage == -1)
		{
			Startup.MainForm.SetStatus((string) e.UserState);
			return;
		}

		Startup.MainForm.ReportFileProgress((string) e.UserState, e.ProgressPercentage);
	}

	private static void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
	{
		// In console mode this handler is called directly with a null sender, so only the argument
		// is used.
		FileListConverter.ConversionJob job = e.Argument as FileListConverter.ConversionJob;
		var codeFiles = new Dictionary<string, CodeFile>();

		#region First pass
		// load every source file and note its target path
		job.FillCodeFiles(codeFiles);

		if (Startup.ConsoleMode)
		{
			Console.WriteLine("First pass...");
		}
		else
		{
			worker.ReportProgress(-1, "First pass:");
		}
		// Starts at -1 so the increment at the top of the loop gives 0 for the first file; the
		// index, not a percentage, is sent as progress.
		int fileIndex = -1;
		foreach (string key in codeFiles.Keys)
		{
			fileIndex++;
			if (!Startup.ConsoleMode)
			{
				worker.ReportProgress(fileIndex, codeFiles[key].DisplayName);
			}
			int errors;
			codeFiles[key].SetContent(FirstPassConverter.Convert(codeFiles[key].Content, out errors, false, false, codeFiles[key].FileName, false));
			// Only the first pass adds to the job's error count; the later passes report no
			// errors.
			job.AddErrors(errors);

			// Returning here skips every later pass and the write step, so a cancelled run writes
			// no files.
			if (App.Cancelled)
			{
				return;
			}
		}

		// create header files for any non-class code
		var globalCode = new Dictionary<string, StandaloneCode>();
		bool hasGlobalCode = false;
		List<string> emptyFiles = new List<string>();
		foreach (string key in codeFiles.Keys)
		{
			string content = codeFiles[key].Content;
			bool extracted;
			bool empty;
			// Extract may rewrite content in place, adds the code it finds to globalCode keyed by
			// header name, and reports whether anything was taken and whether the file is left
			// empty.
			GlobalCodeExtractor.Extract(ref content, codeFiles[key].TargetPath, codeFiles[key].Encoding, globalCode, out extracted, out empty);
			if (App.Cancelled)
			{
				return;
			}
			codeFiles[key].SetContent(content);
			if (extracted)
			{
				hasGlobalCode = true;
			}
			if (empty)
			{
				emptyFiles.Add(key);
			}
		}
		// Files emptied by extraction are dropped only when some global code was found. They are
		// removed after the loop because a dictionary cannot be changed while its keys are
		// enumerated.
		if (hasGlobalCode)
		{
			foreach (string emptyFile in emptyFiles)
			{
				codeFiles.Remove(emptyFile);
			}
			foreach (string name in globalCode.Keys)
			{
				string headerText;
				string folder;
				System.Text.Encoding encoding;
				headerText = globalCode[name].BuildHeader(name, out folder, out encoding);
				string headerFolder = folder;
				string headerPath = headerFolder + System.IO.Path.DirectorySeparatorChar + name + ".h";
				int suffix = 1;
				// The suffix begins at 1, so the first retry is 2: if folder\Globals.h is taken,
				// Globals - 2.h is tried, then Globals - 3.h.
				while (codeFiles.ContainsKey(headerPath))
				{
					// a conflicting file name was found, so try to use a different, unique name
					suffix++;
					headerPath = folder + System.IO.Path.DirectorySeparatorChar + name + " - " + suffix + ".h";
				}
				// Each new header joins codeFiles under its own path, so every later pass and the
				// write step treat it like a converted source file.
				codeFiles[headerPath] = new CodeFile(headerText.ToString(), encoding, headerPath, headerPath, job.OutputDirectory);
			}
		}
		globalCode.Clear();

		// show progress
		if (!Startup.ConsoleMode)
		{
			// Sends the count again because headers may have been added and empty files removed
			// since the progress bar was sized from the source list.
			worker.ReportProgress(-1, codeFiles.Count);
		}

		#endregion

		#region Second pass
		if (Startup.ConsoleMode)
		{
			Console.WriteLine("Second pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Second pass:");
		}
		fileIndex = -1;
		foreach (string key in codeFiles.Keys)
		{
			fileIndex++;
			if (!Startup.ConsoleMode)
			{
				worker.ReportProgress(fileIndex, codeFiles[key].DisplayName);
			}
			// The current project is set before each scan so the scan uses that file's project.
			// The second to fifth passes each scan with a different ScanKind, in a fixed order.
			SymbolTable.SetCurrentProject(codeFiles[key].Project);
			TypeScanner.Scan(codeFiles[key].Content, ScanKind.TypesIndexersStaticsAndAssemblyBaseClassMembers, false, codeFiles[key].Project, codeFiles[key].Scope);

			if (App.Cancelled)
			{
				return;
			}
		}
		#endregion

		#region Third pass
		if (Startup.ConsoleMode)
		{
			Console.WriteLine("Third pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Third pass:");
		}
		fileIndex = -1;
		foreach (string key in codeFiles.Keys)
		{
			fileIndex++;
			if (!Startup.ConsoleMode)
			{
				worker.ReportProgress(fileIndex, codeFiles[key].DisplayName);
			}
			SymbolTable.SetCurrentProject(codeFiles[key].Project);
			TypeScanner.Scan(codeFiles[key].Content, ScanKind.BaseClasses, false, codeFiles[key].Project, codeFiles[key].Scope);

			if (App.Cancelled)
			{
				return;
			}
		}
		#endregion

		#region Fourth pass
		if (Startup.ConsoleMode)
		{
			Console.WriteLine("Fourth pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Fourth pass:");
		}
		fileIndex = -1;
		foreach (string key in codeFiles.Keys)
		{
			fileIndex++;
			if (!Startup.ConsoleMode)
			{
				worker.ReportProgress(fileIndex, codeFiles[key].DisplayName);
			}
			SymbolTable.SetCurrentProject(codeFiles[key].Project);
			TypeScanner.Scan(codeFiles[key].Content, ScanKind.Members, false, codeFiles[key].Project, codeFiles[key].Scope);

			if (App.Cancelled)
			{
				return;
			}
		}
		#endregion

		#region Fifth pass
		if (Startup.ConsoleMode)
		{
			Console.WriteLine("Fifth pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Fifth pass:");
		}
		fileIndex = -1;
		foreach (string key in codeFiles.Keys)
		{
			fileIndex++;
			if (!Startup.ConsoleMode)
			{
				worker.ReportProgress(fileIndex, codeFiles[key].DisplayName);
			}
			SymbolTable.SetCurrentProject(codeFiles[key].Project);
			TypeScanner.Scan(codeFiles[key].Content, ScanKind.UserBaseClassMembers, false, codeFiles[key].Project, codeFiles[key].Scope);

			if (App.Cancelled)
			{
				return;
			}
		}
		#endregion

		#region Sixth pass
		// Called once, after all four scan passes over every file and before any file is rewritten
		// from the collected tables.
		ConversionState.SettleTables();

		if (Startup.ConsoleMode)
		{
			Console.WriteLine("Sixth pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Sixth pass:");
		}
		fileIndex = -1;
		foreach (string key in codeFiles.Keys)
		{
			fileIndex++;
			if (!Startup.ConsoleMode)
			{
				worker.ReportProgress(fileIndex, codeFiles[key].DisplayName);
			}
			SymbolTable.SetCurrentProject(codeFiles[key].Project);
			string convertedContent;
			string headerContent;
			// The header text is stored only when headers are requested; otherwise it is
			// discarded.
			PropertyConverter.ConvertAssignments(codeFiles[key].Content, false, false, null, false, job.GenerateHeaders, out convertedContent, out headerContent, codeFiles[key].Project, codeFiles[key].Scope);
			if (App.Cancelled)
			{
				return;
			}
			codeFiles[key].SetContent(convertedContent);
			if (job.GenerateHeaders)
			{
				codeFiles[key].SetHeaderContent(headerContent);
			}
		}
		#endregion

		#region Seventh pass
		if (Startup.ConsoleMode)
		{
			Console.WriteLine("Seventh pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Seventh pass:");
		}
		fileIndex = -1;
		foreach (string key in codeFiles.Keys)
		{
			fileIndex++;
			if (!Startup.ConsoleMode)
			{
				worker.ReportProgress(fileIndex, codeFiles[key].DisplayName);
			}
			codeFiles[key].SetContent(PropertyConverter.ConvertAccessors(codeFiles[key].Content, false, codeFiles[key].FileName, false));
			if (App.Cancelled)
			{
				return;
			}
			// When headers are off, the && stops HeaderContent from being read. Empty headers are
			// skipped, and the header text is converted with the header flag set to true.
			if (job.GenerateHeaders && codeFiles[key].HeaderContent.Length > 0)
			{
				codeFiles[key].SetHeaderContent(PropertyConverter.ConvertAccessors(codeFiles[key].HeaderContent, true, codeFiles[key].FileName, false));
				if (App.Cancelled)
				{
					return;
				}
			}
		}
		#endregion

		#region Write converted codefiles
		foreach (string key in codeFiles.Keys)
		{
			// Leading line breaks are trimmed from the main file only; header text is written as
			// is.
			FileIO.WriteFile(codeFiles[key].TargetPath, codeFiles[key].Content.TrimStart('\n', '\r'), codeFiles[key].Encoding);
			if (job.GenerateHeaders && codeFiles[key].HeaderContent.Length > 0)
			{
				FileIO.WriteFile(codeFiles[key].HeaderPath, codeFiles[key].HeaderContent, codeFiles[key].Encoding);
			}
		}
		#endregion

		// Runs after all writes, so it is skipped when a pass returned early on cancellation.
		ConversionState.ShowOutputMessages(job.OutputDirectory);
	}

	/// <summary>
	/// Marks the app busy and, in GUI mode, sizes the progress display from the source count. GUI
	/// runs pump messages with DoEvents until the worker stops, then throw any error the worker
	/// recorded. The finally block clears the busy flag and hides the progress display even when
	/// the conversion throws.
	/// </summary>
	public static void ConvertFiles(List<string> sourceFiles, string sourceRoot, string outputDirectory, out int errorCount, List<string> relativeFolders, bool generateHeaders, bool keepStructure)
	{
		App.Busy = true;
		try
		{
			errorCount = 0;
			if (!Startup.ConsoleMode)
			{
				Startup.MainForm.ShowProgress(sourceFiles.Count);
			}
			// Each index of relativeFolders belongs to the same index of sourceFiles.
			FileListConverter.ConversionJob job = new FileListConverter.ConversionJob(sourceFiles, sourceRoot, outputDirectory, relativeFolders, generateHeaders, keepStructure);

			if (Startup.ConsoleMode)
			{
				// Console mode runs the passes on the calling thread with no worker, so no
				// progress events are raised.
				Worker_DoWork(null, new System.ComponentModel.DoWorkEventArgs(job));
			}
			else
			{
				workerError = null;
				worker.RunWorkerAsync(job);
				while (worker.IsBusy)
				{
					System.Windows.Forms.Application.DoEvents(); // keep the user interface responsive
				}
				if (workerError != null)
				{
					throw workerError;
				}
			}

			errorCount = job.ErrorCount;
		}
		finally
		{
			App.Busy = false;

			if (!Startup.ConsoleMode)
			{
				Startup.MainForm.HideProgress();
			}
		}
	}

	/// <summary>
	/// A marker argument is not counted. With two arguments, the first is the source and the second
	/// the output directory. The source is tested as a project group file first, then as an
	/// existing directory, then as an existing file. If none matches, or the count is neither one
	/// nor two, nothing happens.
	/// </summary>
	public static void ProcessCommandLine(string[] args, bool hasMarkerArgument)
	{
		int argumentCount;
		if (hasMarkerArgument)
		{
			argumentCount = args.Length - 1;
		}
		else
		{
			argumentCount = args.Length;
		}

		if (argumentCount == 2)
		{ // the first argument is a source, the second an output directory
			if (PathHelper.IsProjectGroupFile(args[0], -1, App.SourceLanguage, true, false, false))
			{ // the source is a project group file
				string groupPath = System.IO.Path.GetFullPath(args[0].Trim());
				string outputDirectory = System.IO.Path.GetFullPath(args[1].Trim());

				Startup.MainForm.ProjectGroupPath = groupPath;
				Startup.MainForm.OutputDirectory = outputDirectory;

				ProjectGroupConverter.Convert(groupPath, outputDirectory, false);
			}
			else if (System.IO.Directory.Exists(args[0].Trim()))
			{ // the source is a directory
				string sourceDirectory = System.IO.Path.GetFullPath(args[0].Trim());
				string outputDirectory = System.IO.Path.GetFullPath(args[1].Trim());

				Startup.MainForm.SourceDirectory = sourceDirectory;
				Startup.MainForm.OutputDirectory = outputDirectory;

				CodeConverter.ConvertDirectory(sourceDirectory, outputDirectory, false, false);
			}
			else if (System.IO.File.Exists(args[0].Trim()))
			{ // the source is a single codefile
				string sourceFile = System.IO.Path.GetFullPath(args[0].Trim());
				string outputDirectory = System.IO.Path.GetFullPath(args[1].Trim());

				// Records the source folder, loads the text into the main form and sets the
				// current file before conversion. ConvertSingleFile then reads the name and
				// options back from the form.
				SourceContext.Directory = System.IO.Path.GetDirectoryName(sourceFile);
				string sourceText;
				FileIO.ReadFile(sourceFile, out sourceText);
				Startup.MainForm.SourceText = sourceText;
				FileTracker.SetCurrentFile(System.IO.Path.GetFileName(sourceFile), System.IO.Path.GetDirectoryName(sourceFile), false);
				CodeConverter.ConvertSingleFile(outputDirectory, Startup.MainForm.SourceText, Startup.MainForm.SourceFileName, Startup.MainForm.SourceOptions);
			}
		}
		else if (argumentCount == 1)
		{
			string argument = args[0].Trim();

			// A project group file is opened in the interface rather than converted, so console
			// mode is switched off; any other single argument is treated as the name of a saved
			// group.
			if (InputValidator.IsProjectGroup(argument, App.SourceLanguage))
			{
				Startup.MainForm.ProjectGroupPath = System.IO.Path.GetFullPath(argument);
				Startup.ConsoleMode = false;
			}
			else
			{
				string groupName = argument;
				if (ProjectGroupSettings.Exists(groupName))
				{
					ProjectGroupLoader.Load(groupName);
				}
				else
				{
					Startup.ShowMessage("The project group specified does not exist.");
				}
			}
		}
	}

	/// <summary>
	/// Holds one conversion's inputs and totals the errors reported by the first pass.
	/// </summary>
	private class ConversionJob
	{
		private readonly List<string> sourceFiles;
		private readonly string sourceRoot;
		private readonly List<string> relativeFolders;
		private readonly bool keepStructure;
		public readonly string OutputDirectory;
		public readonly bool GenerateHeaders;

		public int ErrorCount
		{
			get;
			private set;
		}

		public ConversionJob(List<string> sourceFiles, string sourceRoot, string outputDirectory, List<string> relativeFolders, bool generateHeaders, bool keepStructure)
		{
			this.sourceFiles = sourceFiles;
			this.sourceRoot = sourceRoot;
			this.OutputDirectory = outputDirectory;
			this.relativeFolders = relativeFolders;
			this.GenerateHeaders = generateHeaders;
			this.keepStructure = keepStructure;
		}

		public void AddErrors(int errors)
		{
			ErrorCount += errors;
		}

		/// <summary>
		/// Computes one target path per source file in three ways. With a relative folder, the file
		/// goes into that subfolder of the output directory, which is created here if missing.
		/// Without one, keepStructure mirrors the source tree under the output directory; otherwise
		/// the file goes straight into it. The source extension is swapped by cutting
		/// App.SourceExtension.Length characters, so for a three-character extension Form1.cs
		/// becomes Form1.cpp or Form1.h. This assumes every name ends with that extension.
		/// </summary>
		public void FillCodeFiles(Dictionary<string, CodeFile> codeFiles)
		{
			for (int index = 0; index < sourceFiles.Count; index++)
			{
				string fileName = System.IO.Path.GetFileName(sourceFiles[index]);
				string relativeFolder = relativeFolders[index];

				string targetPath;
				if (relativeFolder == null || relativeFolder.Length == 0)
				{
					if (keepStructure)
					{
						targetPath = PathHelper.MapToOutputPath(sourceFiles[index], sourceRoot, OutputDirectory, false, true, true);
						// replace the source extension with the target extension
						if (CodeConverter.UseCppExtension)
						{
							targetPath = targetPath.Substring(0, targetPath.Length - App.SourceExtension.Length) + ".cpp";
						}
						else
						{
							targetPath = targetPath.Substring(0, targetPath.Length - App.SourceExtension.Length) + ".h";
						}
					}
					else
					{
						string targetName;
						if (CodeConverter.UseCppExtension)
						{
							targetName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + ".cpp";
						}
						else
						{
							targetName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + ".h";
						}
						// Without keepStructure and with no relative folder, all files go straight
						// into the output directory, so identical file names map to the same path.
						targetPath = OutputDirectory + System.IO.Path.DirectorySeparatorChar + targetName;
					}
				}
				else
				{
					string targetName;
					if (CodeConverter.UseCppExtension)
					{
						targetName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + ".cpp";
					}
					else
					{
						targetName = fileName.Substring(0, fileName.Length - App.SourceExtension.Length) + ".h";
					}
					string targetFolder = OutputDirectory + System.IO.Path.DirectorySeparatorChar + relativeFolder;
					if (!System.IO.Directory.Exists(targetFolder))
					{
						System.IO.Directory.CreateDirectory(targetFolder);
					}
					targetPath = targetFolder + System.IO.Path.DirectorySeparatorChar + targetName;
				}
				string content;
				System.Text.Encoding encoding;
				FileIO.ReadFile(sourceFiles[index], out content, out encoding);
				// Keyed by target path; when a target is already taken a number is appended.
				string extension = System.IO.Path.GetExtension(targetPath);
				// Worked case: two Util.cs files from different folders, with no relative folder
				// and no keepStructure, both map to out\Util.cpp. The second is stored as out\Util
				// - 2.cpp, and a third as out\Util - 3.cpp.
				string basePath = targetPath.Substring(0, targetPath.Length - extension.Length);
				int copy = 1;
				while (codeFiles.ContainsKey(targetPath))
				{
					copy++;
					targetPath = basePath + " - " + copy + extension;
				}
				// The source path is passed as well as the final target path, which may carry a
				// copy number.
				codeFiles[targetPath] = new CodeFile(content, encoding, sourceFiles[index], targetPath, OutputDirectory);
			}
		}
	}
}
