/*
 * Runs conversions of a project file, a folder of source files, a single source file or a project
 * group, and picks among them from command-line arguments or calls from the converter form. Each
 * path checks its input, reports problems through Messages and the form, and sets the static
 * WorkingPaths folders. It then passes its file list to a MultipleFileConversion run through
 * ConversionThread.Enter and reads the failure count to choose completion messages, console exit
 * or navigation to the output. Shared static flags such as App.CANCELED_FROM_COMMAND_LINE and
 * UI.CONSOLE_MODE_ON are checked after each step and decide between console text and dialogs.
 * EnhancedInferenceObject holds one recorded inference site and hands it to EnhancedInference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Windows.Forms.Layout;
using System.Linq;
using Dorbevo;

namespace CS2CPP
{
	internal static class ConversionLauncher
	{
		/// <summary>
		/// Returns the path chosen in the open dialog, or "" when no App mode flag matches, in
		/// which case no dialog is shown. An existing file is preselected with no start folder.
		/// Otherwise the start folder is the given folder if it exists, then
		/// WORKING_INPUT_ROOT_FOLDER, then WORKING_INPUT_FOLDER, and finally "" when none of them
		/// exists.
		/// </summary>
		public static string SelectInputPath(string path)
		{
			string initialDirectory, initialFilePath;
			if (path.Length > 0 && File.Exists(path))
			{
				initialFilePath = path;
				initialDirectory = "";
			}
			else
			{
				initialFilePath = "";
				if (path.Length > 0 && Directory.Exists(path))
					initialDirectory = path;
				else if (WorkingPaths.WORKING_INPUT_ROOT_FOLDER.Length > 0 && Directory.Exists(WorkingPaths.WORKING_INPUT_ROOT_FOLDER))
					initialDirectory = WorkingPaths.WORKING_INPUT_ROOT_FOLDER;
				else if (WorkingPaths.WORKING_INPUT_FOLDER.Length > 0 && Directory.Exists(WorkingPaths.WORKING_INPUT_FOLDER))
					initialDirectory = WorkingPaths.WORKING_INPUT_FOLDER;
				else
					initialDirectory = "";
			}
			string fileDialogTitle, filter;
			// The first mode flag that is set wins, so only the two CONVERTING_ modes offer .sln
			// files in the filter.
			if (App.CONVERTING_VB_TO_NET)
			{
				filter = "VB Project or Solution Files (*.vbproj;*.sln)|*.vb*proj;*.sln";
				fileDialogTitle = "Select the VB Project or Solution File";
			}
			else if (App.CONVERTING_CS_TO_NET)
			{
				filter = "C# Project or Solution Files (*.csproj;*.sln)|*.cs*proj;*.sln";
				fileDialogTitle = "Select the C# Project or Solution File";
			}
			else if (App.VB_TO_NET || App.VB_NET_TO_CS_VERSION)
			{
				filter = "VB Project Files (*.vbproj)|*.vb*proj";
				fileDialogTitle = "Select the VB Project File";
			}
			else if (App.NET_TO_CS || App.CS_VERSION_TO_VB_NET || App.CS_VERSION_TO_VB_20 || App.JAVA_TO_CS)
			{
				filter = "C# Project Files (*.csproj)|*.cs*proj";
				fileDialogTitle = "Select the C# Project File";
			}
			else
				return "";

			return UI.SelectInputDirectFile(fileDialogTitle, filter, App.CS_PROJECT_EXTENSION, initialDirectory, initialFilePath, UI.CONVERTER_FORM);
		}

		/// <summary>
		/// Converts one project into outputDirectory. partOfGroup suppresses the completion message
		/// and navigation, and it also suppresses dialogs in ConvertTheProject.
		/// </summary>
		public static void ConvertProject(string inputProjectFile, string outputDirectory, bool partOfGroup)
		{
			// The output path is cleared before validation, so an early return below leaves no
			// path from an earlier run set on the form.
			CS2CPP.UI.CONVERTER_FORM.SetOutputPath("");
			if (UI.API_USER_CANCELED)
				return;
			// An empty path and a missing file are handled the same way: console mode is turned
			// off, an error is shown, and the form closes before returning.
			if (inputProjectFile.Length == 0)
			{
				if (UI.CONSOLE_MODE_ON)
					UI.CONSOLE_MODE_ON = false;
				Messages.ShowError("Select a " + App.CS_PROJECT_EXTENSION_NAME + " project to convert.");
				CS2CPP.UI.CONVERTER_FORM.CloseForm();
				return;
			}
			else if (!File.Exists(inputProjectFile))
			{
				if (UI.CONSOLE_MODE_ON)
					UI.CONSOLE_MODE_ON = false;
				Messages.ShowError("The " + App.CS_PROJECT_EXTENSION_NAME + " project specified does not exist.");
				CS2CPP.UI.CONVERTER_FORM.CloseForm();
				return;
			}

			FileInfo inputProjectFileInfo = new FileInfo(inputProjectFile);
			string inputProjectFolder = inputProjectFileInfo.DirectoryName;
			// A false result from the usage warnings cancels the input and converts nothing.
			if (!UI.DisplayFileConversionUsageWarnings(outputDirectory, inputProjectFolder))
			{
				CS2CPP.UI.CONVERTER_FORM.CancelInput();
				return;
			}

			// AutoClose stays off while converting and is restored in the finally block. Both
			// steps are skipped in console mode, so the flag is left unchanged there.
			if (!UI.CONSOLE_MODE_ON)
				CS2CPP.UI.CONVERTER_FORM.AutoClose = false;
			try
			{
				CS2CPP.UI.CONVERTER_FORM.DisplayConverting = false;
				CS2CPP.UI.CONVERTER_FORM.SetOutputPath(outputDirectory);
				// This start time is passed to DisplayCompletionMessage, which receives it
				// together with the failure count.
				int startTickCount = Environment.TickCount;
				Conversion.ClearProjectConversionData();
				int numberOfFails;
				bool pathIsLegacyPreMSBuildProject;
				// Dialogs are suppressed for group members and console runs, so the assembly
				// resolution form is not shown during those conversions.
				ConvertTheProject(inputProjectFolder, inputProjectFile, outputDirectory, out numberOfFails, partOfGroup || UI.CONSOLE_MODE_ON, out pathIsLegacyPreMSBuildProject);

				// The legacy-project message takes precedence over cancellation. A cancelled run
				// returns before any completion or failure messages, and the finally block still
				// runs.
				if (pathIsLegacyPreMSBuildProject)
					Messages.ShowMessage(PRE_MSBUILD_MESSAGE);
				else if (App.CANCELED_FROM_COMMAND_LINE)
				{
					if (UI.CONSOLE_MODE_ON)
						System.Console.WriteLine("The project conversion was cancelled.");
					else
						Messages.ShowFinalMessage("The project conversion was cancelled.");
					return;
				}
				else
				{
					if (App.SHOW_POST_CONVERSION_MESSAGE)
						Messages.ShowPostConversionMessage();
					if (!partOfGroup)
						UI.DisplayCompletionMessage(startTickCount, numberOfFails);
					// If there were failures in a standalone console run, the finished text is
					// printed and Application.Exit is requested. Otherwise the form switches to
					// its converting display and, when not in a group, navigates to the output.
					if (numberOfFails > 0)
					{
						if (App.TEST_MODE)
							Messages.DisplayFailureMessage();

						if (UI.CONSOLE_MODE_ON && !partOfGroup)
						{
							System.Console.WriteLine(Conversion.CONSOLE_FINISHED_MESSAGE);
							System.Windows.Forms.Application.Exit();
							return;
						}

						CS2CPP.UI.CONVERTER_FORM.DisplayConverting = true;
						if (!partOfGroup && !UI.CONSOLE_MODE_ON)
							CS2CPP.UI.CONVERTER_FORM.NavigateToOutput();
					}
				}
			}
			finally
			{
				if (!UI.CONSOLE_MODE_ON)
					CS2CPP.UI.CONVERTER_FORM.AutoClose = true;
			}
		}

		/// <summary>
		/// Does the work behind ConvertProject. It sets the static API flag and working folders,
		/// and reads target and shared folders, before reading the project. Every early return
		/// leaves numberOfFailures at 0.
		/// </summary>
		private static void ConvertTheProject(string inputProjectPath, string inputProjectFullPath, string outputDirectory, out int numberOfFailures, bool suppressDialogs, out bool pathIsLegacyPreMSBuildProject)
		{
			numberOfFailures = 0;
			ProjectConversion.Instance.API = true;
			WorkingPaths.WORKING_OUTPUT_FOLDER = outputDirectory;
			WorkingPaths.WORKING_INPUT_ROOT_FOLDER = inputProjectPath;
			TorbeLio.DeserializeTargetAndSharedFolders();

			Dorbevo.Progress.Clear();
			FileInfo fileInfo = new FileInfo(inputProjectFullPath);
			string projectName = "";
			// The project name is the file name without the extension, matched with a
			// case-sensitive ordinal comparison: "App.csproj" with ".csproj" gives "App". A file
			// whose case differs leaves the name empty.
			if (fileInfo.Name.EndsWith(App.CS_PROJECT_EXTENSION, StringComparison.Ordinal))
				projectName = fileInfo.Name.Substring(0, (fileInfo.Name.Length - App.CS_PROJECT_EXTENSION.Length));

			List<string> inputFilePaths = new List<string>();
			List<string> inputFileRelativePaths = new List<string>();
			List<string> linkedFileStrings = new List<string>();
			List<string> sharedFilesProjectItemsFiles = new List<string>();
			List<string> resourceFileStrings = new List<string>();
			List<string> importItems = new List<string>();
			string startupPath, targetFramework;
			Encoding fileEncoding;
			// GetStartupPath fills the six lists passed in. inputFilePaths and
			// inputFileRelativePaths are later read with matching indexes by
			// CheckForProjectRelativePath.
			ProjectConversion.Instance.GetStartupPath(inputProjectPath, inputProjectFullPath, out startupPath, out targetFramework, out fileEncoding, inputFilePaths, inputFileRelativePaths, linkedFileStrings, sharedFilesProjectItemsFiles, resourceFileStrings, importItems, out pathIsLegacyPreMSBuildProject);
			if (pathIsLegacyPreMSBuildProject)
				return;

			// The preferences file sits beside the project with ".user" appended, e.g.
			// "App.csproj.user".
			string preferencesPath = inputProjectFullPath + ".user";
			bool userProjectFileExists = File.Exists(preferencesPath);

			bool preventProceeding;
			// The reflection step may stop the conversion when the user declines to proceed in the
			// assembly resolution dialog.
			ReadAssemblyFailureSettingsFromPreferences(inputProjectPath, outputDirectory, projectName, targetFramework, userProjectFileExists, preferencesPath, suppressDialogs, inputProjectFullPath, out preventProceeding);
			if (preventProceeding)
				return;

			// A failed relative-path check returns without further output here, because
			// CheckForProjectRelativePath shows its own message.
			if (!CheckForProjectRelativePath(outputDirectory, inputFilePaths, inputProjectPath, inputFileRelativePaths))
				return;

			try
			{
				if (!UI.CONSOLE_MODE_ON)
					UI.ShowProgress();

				ProjectConversion.Instance.SetProjectInfo(projectName, targetFramework);

				// Counts are read before and after converting, so only this project's share is
				// written. For example, 10 files before and 25 after writes 15.
				int separatorCount, directoryCount, fileCount;
				Conversion.GetProjectCountingValues(out separatorCount, out directoryCount, out fileCount);

				// With no code files a message is shown, but non-project files are still copied
				// and the counts are still written.
				if (inputFilePaths.Count <= 0)
					Messages.ShowMessage("No " + App.CS_EXTENSION + " code files were found for the project (" + Path.GetFileName(inputProjectFullPath) + ").");
				else
				{
					MultipleFileConversion convertMultipleFiles5 = new MultipleFileConversion(inputFilePaths, inputProjectPath, outputDirectory, inputFileRelativePaths, !DorbevoConversionOptions.DORBEVO_NO_QUOTES_INCLUDE, false);
					// NumberOfFailures is read right after Enter returns.
					ConversionThread.Enter(convertMultipleFiles5);
					numberOfFailures = convertMultipleFiles5.NumberOfFailures;
					// Returning here on cancel still runs the finally block, which removes the app
					// and the progress display.
					if (App.CANCELED_FROM_COMMAND_LINE)
						return;
				}

				ProjectConversion.Instance.START_OF_RECURSIVE_INPROGRESS_CODE_STRING = "";

				if (Options.Projects.INCLUDE_NONPROJECT_FILES)
					ConvertNonProjectFilesFromProjectRoot(inputProjectPath, outputDirectory, inputFilePaths);

				int postSeparatorCount, postDirectoryCount, postFileCount;
				Conversion.GetProjectCountingValues(out postSeparatorCount, out postDirectoryCount, out postFileCount);
				TorbeLio.WriteTargetAndSharedFoldersAndCountingValues(inputProjectFullPath, outputDirectory, (postSeparatorCount - separatorCount), (postDirectoryCount - directoryCount), (postFileCount - fileCount));
			}
			finally
			{
				// Runs even after an exception or a cancel, so RemoveApp always follows
				// SetProjectInfo. Progress is removed only outside console mode, matching where it
				// was shown.
				ProjectConversion.Instance.RemoveApp();
				if (!UI.CONSOLE_MODE_ON)
					UI.RemoveProgress();
			}
		}

		/// <summary>
		/// Converts every source file under inputFolder. partOfBatch and noMessages both suppress
		/// the completion message, but only partOfBatch prevents the console exit when there are
		/// failures.
		/// </summary>
		public static void ConvertFolder(string inputFolder, string outputDirectory, bool partOfBatch, bool noMessages = false)
		{
			CS2CPP.UI.CONVERTER_FORM.SetOutputPath("");
			if (UI.API_USER_CANCELED)
				return;
			if (inputFolder.Length == 0)
			{
				if (UI.CONSOLE_MODE_ON)
					UI.CONSOLE_MODE_ON = false;
				Messages.ShowError("Select a folder for the " + App.CS_PROJECT_EXTENSION_NAME + " source files.");
				CS2CPP.UI.CONVERTER_FORM.CloseFolderInput();
				return;
			}
			else if (!Directory.Exists(inputFolder))
			{
				if (UI.CONSOLE_MODE_ON)
					UI.CONSOLE_MODE_ON = false;
				Messages.ShowError("The " + App.CS_PROJECT_EXTENSION_NAME + " source folder specified was not found.");
				CS2CPP.UI.CONVERTER_FORM.CloseFolderInput();
				return;
			}
			else if (!UI.DisplayFileConversionUsageWarnings(outputDirectory, inputFolder))
			{
				CS2CPP.UI.CONVERTER_FORM.CancelInput();
				return;
			}

			if (!UI.CONSOLE_MODE_ON)
				CS2CPP.UI.CONVERTER_FORM.FolderAutoClose = false;
			try
			{
				// Progress is shown inside the try block, so the finally block removes it even
				// when no source files are found.
				if (!UI.CONSOLE_MODE_ON)
					UI.ShowProgress();
				CS2CPP.UI.CONVERTER_FORM.DisplayConverting = false;
				CS2CPP.UI.CONVERTER_FORM.SetOutputPath(outputDirectory);
				int startTickCount = Environment.TickCount;

				Conversion.ClearProjectConversionData();
				Dorbevo.Progress.Clear();
				WorkingPaths.WORKING_OUTPUT_FOLDER = outputDirectory;
				WorkingPaths.WORKING_INPUT_FOLDER = inputFolder;
				List<string> inputPaths = new List<string>();
				// The search pattern is "*" plus the source extension, e.g. "*.cs", applied to
				// every subfolder.
				FileConverter.FindFilePathsRecursively(inputFolder, "*" + App.CS_EXTENSION, inputPaths);

				// This check runs inside the try block, so unlike the checks above, returning here
				// also removes progress and restores FolderAutoClose.
				if (inputPaths.Count == 0)
				{
					if (UI.CONSOLE_MODE_ON)
						UI.CONSOLE_MODE_ON = false;
					Messages.ShowError("No " + App.CS_PROJECT_EXTENSION_NAME + " source files were found in the folder specified.");
					CS2CPP.UI.CONVERTER_FORM.CloseFolderInput();
					return;
				}

				string targetAndSharedSettings = "";
				AggregateSetting.Instance.Setting.GetSetting(ref targetAndSharedSettings, false);
				// Settings text is reported as an error, but the conversion continues.
				if (targetAndSharedSettings.Length > 0)
					Messages.ShowError(targetAndSharedSettings);
				WaitForTypeInformationExtraction();
				List<string> conversionList = new List<string>();
				// Collects the single files that CopyCoreSingleFiles copies once conversion has
				// finished.
				FileConverter.AppendListOfSingleFilesForFilesInFolderRecursively(inputFolder, outputDirectory, inputFolder, outputDirectory, conversionList);

				List<string> relativePaths = new List<string>();
				// Folder conversion has no relative paths, so the list holds one null entry per
				// input file to keep its indexes aligned with inputPaths.
				relativePaths.AddRange(new string[inputPaths.Count]);

				MultipleFileConversion convertMultipleFiles12 = new MultipleFileConversion(inputPaths, inputFolder, outputDirectory, relativePaths, !DorbevoConversionOptions.DORBEVO_NO_QUOTES_INCLUDE, true);
				ConversionThread.Enter(convertMultipleFiles12);
				int numberOfFailures = convertMultipleFiles12.NumberOfFailures;
				if (App.CANCELED_FROM_COMMAND_LINE)
				{
					if (UI.CONSOLE_MODE_ON)
						System.Console.WriteLine("The folder conversion was cancelled.");
					else
						Messages.ShowFinalMessage("The folder conversion was cancelled.");
					return;
				}
				if (App.SHOW_POST_CONVERSION_MESSAGE)
					Messages.ShowPostConversionMessage();

				// Unlike ConvertTheProject, the counts read here are written as they are, with no
				// before-and-after difference.
				int separatorCount, directoryCount, fileCount;
				Conversion.GetProjectCountingValues(out separatorCount, out directoryCount, out fileCount);
				TorbeLio.WriteTargetAndSharedFoldersAndCountingValues(inputFolder, outputDirectory, separatorCount, directoryCount, fileCount);

				if (Options.Projects.INCLUDE_NONPROJECT_FILES)
					ConvertNonProjectFilesFromProjectRoot(inputFolder, outputDirectory, inputPaths);

				FileConverter.CopyCoreSingleFiles(outputDirectory, conversionList);

				if (!noMessages && !partOfBatch)
					UI.DisplayCompletionMessage(startTickCount, numberOfFailures);
				if (numberOfFailures > 0)
				{
					if (App.TEST_MODE)
						Messages.DisplayFailureMessage();

					if (UI.CONSOLE_MODE_ON && !partOfBatch)
					{
						System.Console.WriteLine(Conversion.CONSOLE_FINISHED_MESSAGE);
						System.Windows.Forms.Application.Exit();
						return;
					}

					if (!noMessages)
					{
						if (!partOfBatch)
							CS2CPP.UI.CONVERTER_FORM.NavigateToOutput();
						CS2CPP.UI.CONVERTER_FORM.DisplayConverting = true;
					}
				}
			}
			finally
			{
				if (!UI.CONSOLE_MODE_ON)
					UI.RemoveProgress();
				if (!UI.CONSOLE_MODE_ON)
					CS2CPP.UI.CONVERTER_FORM.FolderAutoClose = true;
			}
		}

		/// <summary>
		/// Copies every file under input that was not converted and is not excluded to its mapped
		/// place under output. Each target folder is created before the copy. A file whose mapped
		/// path matches its own path, compared with SameText, is not copied, so no file is copied
		/// onto itself.
		/// </summary>
		private static void ConvertNonProjectFilesFromProjectRoot(string input, string output, List<string> convertedFilePaths)
		{
			List<string> inputFilePaths = new List<string>();
			FileConverter.FindFilePathsRecursively(input, "*.*", inputFilePaths);

			for (int i = 0; i < inputFilePaths.Count; i++)
			{
				string file = inputFilePaths[i];
				if (!FileConverter.InputFileIsInList(convertedFilePaths, file) && !FileExcludedFromCopying(file))
				{
					string outputFilePath = Path_Converter.AdjustOutputPath(file, input, output, false, true, true);

					if (!Path_Converter.SameText(outputFilePath, inputFilePaths[i]))
					{
						FileInfo fileInfo = new FileInfo(outputFilePath);
						fileInfo.Directory.Create();
						FileConverter.CopyFile(file, outputFilePath);
					}
				}
			}
		}

		/// <summary>
		/// A path containing a backslash-delimited "obj" or ".vs" folder is excluded, e.g.
		/// "C:\p\obj\Debug\a.dll". So is any file whose extension matches a project, solution or
		/// user-settings extension in the list, e.g. "App.csproj.user", which ends in ".user".
		/// </summary>
		public static bool FileExcludedFromCopying(string file)
		{
			if (file.IndexOf("\\" + "obj" + "\\") > -1 || file.IndexOf("\\" + ".vs" + "\\") > -1)
				return true;
			FileInfo fileInfo = new FileInfo(file);
			foreach (string extension in new string[] { App.CS_PROJECT_EXTENSION, ".sln", ".suo", ".projitems", ".pdb", ".shproj", ".user" })
			{
				if (Path_Converter.SameText(fileInfo.Extension, extension))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Does nothing unless the common output folder exists. In console mode it polls the
		/// cleared check every 200 ms until it returns true. Otherwise a modal form is given the
		/// same check as a delegate, and the call blocks until that form closes.
		/// </summary>
		public static void WaitForTypeInformationExtraction()
		{
			if (AggregateSetting.Instance.Setting.CommonOutputFolderExists)
			{
				if (UI.CONSOLE_MODE_ON)
				{
					while (!AggregateSetting.Instance.Setting.CommonOutputFolderFileListIsCleared())
						System.Threading.Thread.Sleep(200);
				}
				else
				{
					string captionLabel = "Extracting .NET Type Information...";
					string statusLabel = "Please wait for the extraction of .NET type information";

					using (Dorbevo.WaitForClearFilesForm waitForClearFilesForm = new Dorbevo.WaitForClearFilesForm(captionLabel, statusLabel, AggregateSetting.Instance.Setting.CommonOutputFolderFileListIsCleared))
						waitForClearFilesForm.ShowDialog(CS2CPP.UI.CONVERTER_FORM);
				}
			}
		}

		/// <summary>
		/// Converts each project of a group file in order, pairing each input project (key) with
		/// its output folder (value). A null result from deserialization returns with no message.
		/// An empty group shows a message.
		/// </summary>
		public static void ConvertGroup(string filepath)
		{
			if (!App.CONVERTING_VB_TO_NET && !App.CONVERTING_CS_TO_NET)
				CS2CPP.UI.CONVERTER_FORM.SetOutputPath("");

			List<KeyValuePair<string, string>> projectInfo = TorbeLio.Groups_DeserializeGroup(filepath);
			if (projectInfo == null)
				return;
			int count = projectInfo.Count;
			if (count == 0)
			{
				Messages.ShowMessage("The project group " + filepath + " has no projects.");
				return;
			}
			for (int i = 0; i < count; i++)
			{
				string inputPath = projectInfo[i].Key;
				string outputPath = projectInfo[i].Value;
				// The current project and output are set on the form before each conversion, so
				// form state follows the project in progress.
				CS2CPP.UI.CONVERTER_FORM.CurrentProject = inputPath;
				CS2CPP.UI.CONVERTER_FORM.CurrentOutput = outputPath;
				ConvertProject(inputPath, outputPath, true);
				// A cancellation inside ConvertProject stops the remaining projects in the group.
				if (App.CANCELED_FROM_COMMAND_LINE)
				{
					if (UI.CONSOLE_MODE_ON)
						System.Console.WriteLine("The group conversion was cancelled.");
					else
						Messages.ShowFinalMessage("The group conversion was cancelled.");
					return;
				}
				if (App.SHOW_POST_CONVERSION_MESSAGE)
					Messages.ShowPostConversionMessage();
			}
			if (App.TEST_MODE)
				Messages.DisplayFailureMessage();
			// In console mode the group ends the application instead of showing the final dialog.
			if (UI.CONSOLE_MODE_ON)
			{
				System.Console.WriteLine(Conversion.CONSOLE_FINISHED_MESSAGE);
				System.Windows.Forms.Application.Exit();
				return;
			}

			Messages.ShowFinalMessage("The conversion of the project group " + filepath + " is complete.");
		}

		/// <summary>
		/// Refuses conversion when a file's relative path climbs above the output folder, or when
		/// such a file exists and the output overlaps the input folder. Depth is the separator
		/// count: "C:\out\proj" splits into 3 parts, giving depth 2, so a path with three ".."
		/// fails. relativePaths must have at least as many entries as inputFilePaths.
		/// </summary>
		public static bool CheckForProjectRelativePath(string outputPath, List<string> inputFilePaths, string commonInputPath, List<string> relativePaths)
		{
			int outputPathDepth;
			// '/' is used as the separator when present anywhere in the path; otherwise '\' is
			// used.
			if (outputPath.IndexOf('/') > -1)
				outputPathDepth = (outputPath.Split('/').Length - 1);
			else
				outputPathDepth = (outputPath.Split('\\').Length - 1);
			for (int i = 0; i < inputFilePaths.Count; i++)
			{
				int countRelativeIndicators = Path_Converter.CountOf(relativePaths[i], "..");
				// Files without ".." are never checked, so the overlap test applies only when some
				// path climbs out of the project.
				if (countRelativeIndicators > 0)
				{
					if (countRelativeIndicators > outputPathDepth)
					{
						Messages.ShowMessage("The target path must be deep enough to contain the relative paths of the converted files (original file: " + inputFilePaths[i] + ").");
						return false;
					}
					else if (FileConverter.ProjectPathsOverlap(commonInputPath, outputPath))
					{
						Messages.ShowMessage("The target folder cannot have any path in common with the source project folder when the source project has linked files.");
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The text is built on each read, so it reflects the current App.ProductName.
		/// </summary>
		public static string PRE_MSBUILD_MESSAGE
		{
			get { return "Legacy pre-MSBuild projects are not converted by " + App.ProductName + ". Upgrade this project before converting."; }
		}

		/// <summary>
		/// Runs .NET reflection for the project and reports assembly resolution failures.
		/// preventProceeding is true only when the user declines in the assembly dialog. References
		/// to ignore are read from the .user file only when it exists.
		/// </summary>
		public static void ReadAssemblyFailureSettingsFromPreferences(string projectPath, string outputDirectory, string projectName, string targetFramework, bool userProjectFileExists, string preferencesPath, bool suppressDialogs, string inputProjectFullPath, out bool preventProceeding)
		{
			preventProceeding = false;
			List<AssemblyResolutionFailure> assemblyResolutionFailures = new List<AssemblyResolutionFailure>();
			List<string> ignoredCustomReferences = new List<string>();
			if (userProjectFileExists)
				ProjectConversion.Instance.GetIgnoredCustomReferencesFromUserFile(preferencesPath, ignoredCustomReferences);
			try
			{
				string preferencesSettings = "";
				// Reflection and GetDotNetReflectionFiles both append to preferencesSettings,
				// which is shown once as a combined message.
				DotNetReflection.DoDotNetReflection(projectPath, targetFramework, assemblyResolutionFailures, ignoredCustomReferences, ProjectConversion.Instance.PackagesHaveBeenRead, ProjectConversion.Instance.CustomPackagesAreFixed, ref preferencesSettings);
				ProjectConversion.Instance.GetDotNetReflectionFiles(projectPath, outputDirectory, projectName, targetFramework, ref preferencesSettings);
				if (preferencesSettings.Length > 0)
					Messages.ShowMessage(preferencesSettings);
				if (assemblyResolutionFailures.Count > 0)
				{
					// Console runs print the failures. Dialog runs show the form only when dialogs
					// are not suppressed, the skip option is off, and the form reports something
					// to show.
					if (UI.CONSOLE_MODE_ON)
						DisplayAssemblyConsoleMessages(assemblyResolutionFailures);
					else if (!suppressDialogs && !Options.Reflection.SKIP_ASSEMBLY_DIALOG)
					{
						string currentProjectName = Path.GetFileName(inputProjectFullPath);
						bool nothingToShow;
						using (Dorbevo.AssemblyResolutionForm assemblyForm = new Dorbevo.AssemblyResolutionForm(projectPath, currentProjectName, assemblyResolutionFailures, out nothingToShow))
						{
							if (!nothingToShow)
							{
								assemblyForm.ShowDialog(CS2CPP.UI.CONVERTER_FORM);
								preventProceeding = !assemblyForm.ProceedWithConversion;
								// Returning here still runs the finally block below.
								if (preventProceeding)
									return;
							}
						}
					}
				}
				if (ProjectConversion.Instance.TargetFrameworkHasBeenRead)
				{
					string defaultSettings;
					ProjectConversion.Instance.GetSetting("Default Shared Assemblies", out defaultSettings);
					if (defaultSettings.Length > 0)
						Messages.ShowMessage(defaultSettings);
				}
			}
			finally
			{
				string messages = "";
				AggregateSetting.Instance.Setting.ReportObjectFailures(ref messages);
				if (messages.Length > 0)
					Messages.ShowMessage(messages);
				WaitForTypeInformationExtraction();

				AggregateSetting.Instance.Assemblies.RemoveApp();
			}
		}

		/// <summary>
		/// An exception while printing stops the remaining entries and prints one generic line
		/// instead.
		/// </summary>
		private static void DisplayAssemblyConsoleMessages(List<AssemblyResolutionFailure> assemblyResolutionFailures)
		{
			if (UI.CONSOLE_MODE_ON)
			{
				try
				{
					foreach (AssemblyResolutionFailure failure in assemblyResolutionFailures)
						failure.ConsoleOutput();
				}
				catch
				{
					System.Console.WriteLine("Error displaying assembly resolution failure messages to console.");
				}
			}
		}

		/// <summary>
		/// Dispatches on the number of arguments not counting the flag. Two arguments mean input
		/// and output, and one argument means a project or group file. Any other count does
		/// nothing.
		/// </summary>
		public static void ConvertFromCommandLine(string[] args, bool namedFlag)
		{
			int parametersWithoutFlag;
			if (namedFlag)
				parametersWithoutFlag = args.Length - 1;
			else
				parametersWithoutFlag = args.Length;

			if (parametersWithoutFlag == 2)
			{
				// The order matters: the project extension is tested first, then an existing
				// folder, then an existing source file. Two arguments matching none of these are
				// ignored.
				if (Path_Converter.PathHasExtension(args[0], -1, App.CS_PROJECT_EXTENSION, true, false, false))
				{
					string inputFilePath = Path.GetFullPath(args[0].Trim());
					string outputFilePath = Path.GetFullPath(args[1].Trim());
					CS2CPP.UI.CONVERTER_FORM.CurrentProject = inputFilePath;
					CS2CPP.UI.CONVERTER_FORM.CurrentOutput = outputFilePath;
					ConvertProject(inputFilePath, outputFilePath, false);
				}
				else if (Directory.Exists(args[0].Trim()))
				{
					string inputDirPath = Path.GetFullPath(args[0].Trim());
					string outputDirPath = Path.GetFullPath(args[1].Trim());
					CS2CPP.UI.CONVERTER_FORM.CurrentFolder = inputDirPath;
					CS2CPP.UI.CONVERTER_FORM.CurrentOutput = outputDirPath;
					ConvertFolder(inputDirPath, outputDirPath, false);
				}
				else if (
					(File.Exists(args[0].Trim())) &&
					(Path_Converter.PathHasExtension(Path.GetFullPath(args[0].Trim()), -1, App.CS_EXTENSION, false, false, false))
					)
				{
					string inputFilePath = Path.GetFullPath(args[0].Trim());
					string outputFilePath = Path.GetFullPath(args[1].Trim());

					// The single-file path sets the input folder and the detected encoding on the
					// form before StartUp, which reads the encoding back from the form.
					WorkingPaths.WORKING_INPUT_FILE_FOLDER = Path.GetDirectoryName(inputFilePath);
					string tstringFileEncoding;
					FileConverter.DetermineFileEncoding(inputFilePath, out tstringFileEncoding);
					CS2CPP.UI.CONVERTER_FORM.InputFileEncoding = tstringFileEncoding;

					SingleFileConversion.AppendSharedAssemblyFilesForSpecifiedDefaultReferences(Path.GetFileName(inputFilePath), Path.GetDirectoryName(inputFilePath), false);
					SingleFileConversion.StartUp(outputFilePath, CS2CPP.UI.CONVERTER_FORM.InputFileEncoding, CS2CPP.UI.CONVERTER_FORM.OutputEncoding, DorbevoConversionOptions.DORBEVO_NO_QUOTES_INCLUDE);
				}
			}
			else if (parametersWithoutFlag == 1)
			{
				string groupPath = args[0].Trim();
				// A project path here only sets CurrentProject and turns console mode off, then
				// returns without converting.
				if (groupPath.ToLower().EndsWith(App.CS_PROJECT_EXTENSION))
				{
					CS2CPP.UI.CONVERTER_FORM.CurrentProject = Path.GetFullPath(groupPath);
					UI.CONSOLE_MODE_ON = false;
					return;
				}
				string filepath = groupPath;
				if (TorbeLio.Groups_GroupFileExists(filepath))
					ConvertGroup(filepath);
				else
					Messages.ShowMessage("The project group specified does not exist.");
			}
		}
	}

	/// <summary>
	/// Stores one inference site, identified by file key, line and full name, together with its
	/// location text. isObjectType is worked out once from the location when the object is built.
	/// </summary>
	internal class EnhancedInferenceObject
	{
		private readonly string nameFull;
		private readonly int lineNumber;
		private readonly bool inferSingle;
		private readonly int argumentIndex;
		private readonly bool isNameSpaceFailure;
		private readonly bool isObjectType;
		private readonly int fileIndexKey;
		private readonly string location;

		public EnhancedInferenceObject(string nameFull, int fileIndexKey, int lineNumber, string location, int argumentIndex, bool inferSingle, bool isNameSpaceFailure)
		{
			this.nameFull = nameFull;
			this.fileIndexKey = fileIndexKey;
			this.lineNumber = lineNumber;
			this.location = location;
			isObjectType = (ObjectTypeParser.GetObjectType(this.location) == EIObjectType.Object);
			this.argumentIndex = argumentIndex;
			this.inferSingle = inferSingle;
			this.isNameSpaceFailure = isNameSpaceFailure;
		}

		/// <summary>
		/// Uses the location text unless a non-negative argumentIndex picks an existing argument
		/// from a non-empty list. If SplitArguments returns ["x","y"], index 1 passes "y", while
		/// index 2 keeps the location.
		/// </summary>
		public void ApplyInference(string arguments)
		{
			string argumentText = location;
			if (argumentIndex > -1 && arguments.Length > 0)
			{
				List<string> argumentList = ArgumentParser.SplitArguments(arguments);
				if (argumentList.Count > argumentIndex)
					argumentText = argumentList[argumentIndex];
			}
			EnhancedInference.Instance.AddInference(fileIndexKey, lineNumber, nameFull, argumentText, inferSingle);
		}
		public void GetNameLocationString(out string text, out string assemblyLocation, out string typeName)
		{
			AssemblyLocationParser.Parse(location, out text, out assemblyLocation, out typeName);
		}
		public bool MatchesFileIndexKey(int index)
		{
			return fileIndexKey == index;
		}
		/// <summary>
		/// String equality here is ordinal and case-sensitive.
		/// </summary>
		public bool TestEqualName(string name)
		{
			return nameFull == name;
		}
		public void ReplaceNonParameterText(ref string text, string originalText, ref int start, ref int length)
		{
		}
		public void UpdateText(ref string text, bool final = false)
		{
		}
	}
}
