/*
 * Runs conversions of a project file, a source folder, or a group of projects, from the main form
 * or from command-line arguments. ConvertProject and ConvertFolder validate their inputs, take a
 * progress snapshot, run an IndividualFileListConverter over the code files, then report, log and
 * either show results or exit. For a project, ConvertProjectFiles first reads the project,
 * resolves assemblies (waiting for type extraction) and checks the target depth, and stops at the
 * first step that fails. Convert.IsCommandLineUse steers dialogs versus console output throughout
 * and is cleared on input errors. App.UserCanceled is checked after each conversion step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal static class ProjectConversion
{
	/// <summary>
	/// The starting point is chosen in this order: an existing file, an existing folder, the last
	/// project folder, the last source folder, and finally nothing.
	/// </summary>
	public static string BrowseForProject (string initialPath)
	{
		string initialFile;
		string initialFolder;
		
		// Determine the folder to be opened to browse for a project or solution file:
		if (initialPath.Length > 0 && File.Exists(initialPath))
		{
			initialFile = initialPath;
			initialFolder = "";
		}
		else
		{
			initialFile = "";
		
			if (initialPath.Length > 0 && Directory.Exists(initialPath))
				initialFolder = initialPath;
			else
			if (RecentFolders.LastProjectFolder.Length > 0 && Directory.Exists(RecentFolders.LastProjectFolder))
				initialFolder = RecentFolders.LastProjectFolder;
			else
			if (RecentFolders.LastSourceFolder.Length > 0 && Directory.Exists(RecentFolders.LastSourceFolder))
				initialFolder = RecentFolders.LastSourceFolder;
			else
				initialFolder = "";
		}
		
		string title;
		string filter;
		// The file filter and title depend on the source mode. Any mode not listed returns ""
		// without showing a dialog.
		if (App.IsVbSource)
		{
			filter = "VB Project or Solution Files (*.vbproj;*.sln)|*.vb*proj;*.sln";
			title = "Select the VB Project or Solution File";
		}
		else if (App.IsCSharpSolutionSource)
		{
			filter = "C# Project or Solution Files (*.csproj;*.sln)|*.cs*proj;*.sln";
			title = "Select the C# Project or Solution File";
		}
		else if (App.IsCSharpToJava || App.IsCSharpToCpp || App.IsCSharpToPython)
		{
			filter = "C# Project Files (*.csproj)|*.cs*proj";
			title = "Select the C# Project File";
		}
		else
			return "";
		
		return Convert.BrowseForFile(title, filter, App.ProjectFileExtension, initialFolder, initialFile, Convert.MainForm);
	}

	/// <summary>
	/// isChild is true when called from ConvertProjectGroup. It suppresses the completion time, the
	/// results window and the exit, and it also suppresses the assembly dialog.
	/// </summary>
	public static void ConvertProject (string projectFile, string targetFolder, bool isChild)
	{
		Convert.MainForm.SetTargetStatus("");
		if (Convert.IsClosing)
			return;

		if (projectFile.Length == 0)
		{
			// Clearing the flag makes every later check of it take the interactive branch, so for
			// example Application.Exit is not reached.
			if (Convert.IsCommandLineUse)
				Convert.IsCommandLineUse = false;
			
			Msgs.ShowError("Select a " + App.SourceLanguageName + " project to convert.");
			
			Convert.MainForm.FocusProjectFile();

			return;
		}
		
		if (!File.Exists(projectFile))
		{
			if (Convert.IsCommandLineUse)
				Convert.IsCommandLineUse = false;
				
			Msgs.ShowError("The " + App.SourceLanguageName + " project specified does not exist.");
			
			Convert.MainForm.FocusProjectFile();

			return;
		}
	
		var projectFileInfo = new FileInfo(projectFile);
		string sourceFolder = projectFileInfo.DirectoryName;

		if (!Convert.CheckTargetFolder(targetFolder, sourceFolder))
		{
			Convert.MainForm.FocusTargetFolder();

			return;
		}
		
		// Controls are disabled only in interactive use. The finally block re-enables them even
		// after the legacy and cancel returns.
		if (!Convert.IsCommandLineUse)
			Convert.MainForm.ProjectControlsEnabled = false;

		try
		{
			Convert.MainForm.ConversionSucceeded = false;
			Convert.MainForm.SetTargetStatus(targetFolder);
			
			int startTime = Environment.TickCount;
			SH.Reset();
			
			int fileCount;
			bool isLegacyProject;
			
			// Dialogs are suppressed for child and command-line runs.
			ConvertProjectFiles(sourceFolder, projectFile, targetFolder, out fileCount, isChild || Convert.IsCommandLineUse, out isLegacyProject);
			
			// A legacy project returns before errors are saved or a log is written, and
			// ConversionSucceeded stays false.
			if (isLegacyProject)
			{
				Msgs.ShowWarning(LegacyProjectMessage);
				return;
			}
			else if (App.UserCanceled)
			{
				if (Convert.IsCommandLineUse)
					Console.WriteLine("The project conversion was cancelled.");
				else
					Msgs.ShowInfo("The project conversion was cancelled.");
				
				return;
			}
			
			if (App.SaveErrorInformation)
				Msgs.SaveErrorInformation();
	
			if (!isChild)
				Convert.ShowCompletionTime(startTime, fileCount);
			
			// When no files were converted, no log is written, nothing exits and
			// ConversionSucceeded stays false.
			if (fileCount > 0)
			{
				if (App.LogToFile)
					Msgs.WriteLog();
			
				// A command-line run that is not part of a group prints the results description
				// and ends the application. All other runs mark success on the form instead.
				if (Convert.IsCommandLineUse && !isChild)
				{
					Console.WriteLine(SH.ResultsDescription);
					Application.Exit();
				}
				else
				{
					Convert.MainForm.ConversionSucceeded = true;
			
					if (!isChild && !Convert.IsCommandLineUse)
						Convert.MainForm.ShowResults();
				}
			}
		}
		finally
		{
			if (!Convert.IsCommandLineUse)
				Convert.MainForm.ProjectControlsEnabled = true;
		}
	}
	
	/// <summary>
	/// The steps run in a fixed order: read the project, resolve assemblies, check the target
	/// depth, then convert. An early return at any step leaves fileCount at 0.
	/// </summary>
	private static void ConvertProjectFiles (string sourceFolder, string projectFile, string targetFolder, out int fileCount, bool suppressDialogs, out bool isLegacyProject)
	{
		fileCount = 0;
		
		if (!Convert.IsCommandLineUse)
		{
			RecentFolders.LastTargetFolder = targetFolder;
			RecentFolders.LastProjectFolder = sourceFolder;
			
			ProjConvert.SaveUnlistedProjectData();
		}
		
		NSM.Clear();
		
		ProjBase.Instance.IsProject = true;
		
		var projectFileInfo = new FileInfo(projectFile);
		
		string projectName = "";
		// Example: "App.csproj" with the extension ".csproj" gives "App". A name without that
		// ending leaves projectName empty.
		if (TextSearch.EndsWithIgnoreCase(projectFileInfo.Name, App.ProjectFileExtension))
			projectName = projectFileInfo.Name.Substring(0, projectFileInfo.Name.Length - App.ProjectFileExtension.Length);

		List<string> codeFiles = new List<string>();
		List<string> relativePaths = new List<string>();
		List<string> references = new List<string>();

		List<string> projectReferences = new List<string>();
		List<string> contentFiles = new List<string>();
		List<string> resourceFiles = new List<string>();

		string assemblyName, frameworkVersion;
		System.Text.Encoding encoding;
		
		ProjBase.Instance.ReadProject (sourceFolder, projectFile, out assemblyName, out frameworkVersion, out encoding, codeFiles, relativePaths, references, projectReferences, contentFiles, resourceFiles, out isLegacyProject);
		if (isLegacyProject)
			return;
		
		// The user settings file sits next to the project, named as the project path plus ".user".
		string userFile = projectFile + ".user";

		bool resolutionCanceled;
		ResolveAssemblies (sourceFolder, frameworkVersion, userFile, suppressDialogs, projectFile, out resolutionCanceled);
		if (resolutionCanceled)
			return;
		
		if (!CheckTargetDepth(targetFolder, codeFiles, sourceFolder, relativePaths))
			return;
		
		// Once this try is entered, EndProject always runs, even on the cancel return after the
		// file list converter.
		try
		{
			if (!Convert.IsCommandLineUse)
				Convert.BeginConversion();
			
			ProjBase.Instance.BeginProject(projectName, frameworkVersion);

			// Get the progress values before any files are converted:
			int startConverted;
			int startWarnings;
			int startItems;
			
			// Snapshots are taken before and after conversion, and only their difference is passed
			// to ReportResults.
			SH.GetProgress(out startConverted, out startWarnings, out startItems);
			
			if (codeFiles.Count > 0)
			{
				// Files are converted in parallel unless Prefs.SingleThreaded is set.
				IndividualFileListConverter listConverter = new IndividualFileListConverter(codeFiles, sourceFolder, targetFolder, relativePaths, !Prefs.SingleThreaded, false);
				ILO.Run(listConverter);
				
				fileCount = listConverter.FileCount;
				
				if (App.UserCanceled)
					return;
			}
			else
			{
				Msgs.ShowWarning("No " + App.SourceFileExtension + " code files were found for the project (" + Path.GetFileName(projectFile) + ").");
			}

			ProjBase.Instance.CurrentProjectName = "";
			
			if (Options.ProjectOptions.CopyAllIncludedNonProjectFiles)
				CopyNonProjectFiles(sourceFolder, targetFolder, codeFiles);
			
			int endConverted;
			int endWarnings;
			int endItems;
			
			SH.GetProgress(out endConverted, out endWarnings, out endItems);
			
			ProjConvert.ReportResults(projectFile, targetFolder, endConverted - startConverted, endWarnings - startWarnings, endItems - startItems);
		}
		finally
		{
			ProjBase.Instance.EndProject();
			
			if (!Convert.IsCommandLineUse)
				Convert.EndConversion();
		}
	}
	
	// ===========================================================================
	//	Conversion of a project folder
	// ===========================================================================
	public static void ConvertFolder (string sourceFolder, string targetFolder, bool isRecursive, bool isChild = false)
	{
		Convert.MainForm.SetTargetStatus("");
		if (Convert.IsClosing)
			return;

		if (sourceFolder.Length == 0)
		{
			if (Convert.IsCommandLineUse)
				Convert.IsCommandLineUse = false;
			
			Msgs.ShowError("Select a folder for the " + App.SourceLanguageName + " source files.");
			
			Convert.MainForm.FocusSourceFolder();

			return;
		}
		
		if (!Directory.Exists(sourceFolder))
		{
			if (Convert.IsCommandLineUse)
				Convert.IsCommandLineUse = false;
				
			Msgs.ShowError("The " + App.SourceLanguageName + " source folder specified was not found.");
			
			Convert.MainForm.FocusSourceFolder();

			return;
		}

		if (!Convert.CheckTargetFolder(targetFolder, sourceFolder))
		{
			Convert.MainForm.FocusTargetFolder();

			return;
		}
		
		// The early return for "no files found" is inside this try, so the finally block still
		// ends the conversion and re-enables the folder controls.
		try
		{
			if (!Convert.IsCommandLineUse)
				Convert.MainForm.FolderControlsEnabled = false;
			
			if (!Convert.IsCommandLineUse)
				Convert.BeginConversion();
			
			Convert.MainForm.ConversionSucceeded = false;
			Convert.MainForm.SetTargetStatus(targetFolder);

			int startTime = Environment.TickCount;
			SH.Reset();
			
			NSM.Clear();
			
			if (!Convert.IsCommandLineUse)
			{
				RecentFolders.LastTargetFolder = targetFolder;
				RecentFolders.LastSourceFolder = sourceFolder;
			}

			List<string> projSourceFileList = new List<string>();
			
			Convert_Project_Folder_Data.FindFiles (sourceFolder, "*" + App.SourceFileExtension, projSourceFileList);
			
			if (projSourceFileList.Count == 0)
			{
				if (Convert.IsCommandLineUse)
					Convert.IsCommandLineUse = false;
				
				Msgs.ShowError("No " + App.SourceLanguageName + " source files were found in the folder specified.");
			
				Convert.MainForm.FocusSourceFolder();

				return;
			}
			
			string validationMessage;
			// A validation message is shown, but conversion continues.
			TBE.Instance.ProjectTypes.Validate(out validationMessage);

			if (validationMessage.Length > 0)
				Msgs.ShowError(validationMessage);
			
			// The converter runs only after any project type extraction in progress has finished.
			WaitForProjectTypeExtraction();

			var linkedFileFullPathList = new List<string>();
			
			Convert_Project_Folder_Data.CollectLinkedFiles(sourceFolder, targetFolder, sourceFolder, targetFolder, linkedFileFullPathList);
			
			// Convert all the source folders, subfolders, and files:
			var relativePaths = new List<string>();
			// Fills in one null entry per source file, so relativePaths has the same count and
			// indexes as projSourceFileList.
			relativePaths.AddRange(new string[projSourceFileList.Count]);

			var listConverter = new IndividualFileListConverter(projSourceFileList, sourceFolder, targetFolder, relativePaths, !Prefs.SingleThreaded, true);
			ILO.Run(listConverter);
			
			int fileCount = listConverter.FileCount;

			if (App.UserCanceled)
			{
				if (Convert.IsCommandLineUse)
					Console.WriteLine("The folder conversion was cancelled.");
				else
					Msgs.ShowInfo("The folder conversion was cancelled.");
				
				return;
			}
			
			if (App.SaveErrorInformation)
				Msgs.SaveErrorInformation();
			
			// Get the progress values after the files have been converted:
			int convertedCount;
			int warningCount;
			int itemCount;
			
			// Unlike project conversion, the values read after conversion are reported as they
			// are, not as differences.
			SH.GetProgress(out convertedCount, out warningCount, out itemCount);
			
			ProjConvert.ReportResults(sourceFolder, targetFolder, convertedCount, warningCount, itemCount);

			if (Options.ProjectOptions.CopyAllIncludedNonProjectFiles)
				CopyNonProjectFiles(sourceFolder, targetFolder, projSourceFileList);
			
			Convert_Project_Folder_Data.CopyLinkedFiles(targetFolder, linkedFileFullPathList);
			
			if (!isChild && !isRecursive)		// Completion time
				Convert.ShowCompletionTime(startTime, fileCount);

			if (fileCount > 0)
			{
				if (App.LogToFile)
					Msgs.WriteLog();
				
				if (Convert.IsCommandLineUse && !isRecursive)
				{
					Console.WriteLine(SH.ResultsDescription);
					Application.Exit();
				}
				else
				{
					if (!isChild)
					{
						if (!isRecursive)
							Convert.MainForm.ShowResults();

						Convert.MainForm.ConversionSucceeded = true;
					}
				}
			}
			
		}
		finally
		{
			if (!Convert.IsCommandLineUse)
				Convert.EndConversion();
			
			if (!Convert.IsCommandLineUse)
				Convert.MainForm.FolderControlsEnabled = true;
		}

	}
	
	// Copy the non-project files of the source folder to the target folder:
	private static void CopyNonProjectFiles (string sourceFolder, string targetFolder, List<string> projectFiles)
	{
		var allFiles = new List<string>();
		Convert_Project_Folder_Data.FindFiles(sourceFolder, "*.*", allFiles);
		
		for (int index = 0; index < allFiles.Count; index++)
		{
			string srcFileNamePath = allFiles[index];

			if (!Convert_Project_Folder_Data.ContainsIgnoreCase(projectFiles, srcFileNamePath)
					&& !IsExcludedFile(srcFileNamePath))
			{
				var targetFilePath = Paths.GetTargetPath(srcFileNamePath, sourceFolder, targetFolder, false, true, true);
				
				if (!Paths.EqualsIgnoreCase(targetFilePath, allFiles[index]))
				{
					var targetFileInfo = new FileInfo(targetFilePath);
					targetFileInfo.Directory.Create();
					Convert_Project_Folder_Data.CopyFile(srcFileNamePath, targetFilePath);
				}
			}
		}
	}
	
	/// <summary>
	/// Example: "C:\src\obj\Debug\a.txt" is excluded by its folder segment. Only
	/// backslash-separated segments are matched. Project, solution, user, symbol and shared-project
	/// extensions are also excluded, as are files on the ExcludedFiles list and Application.myapp
	/// during a VS upgrade.
	/// </summary>
	public static bool IsExcludedFile (string filePath)
	{
		if (TextSearch.IndexOfIgnoreCase(filePath, "\\bin\\") > -1
		|| TextSearch.IndexOfIgnoreCase(filePath, "\\obj\\") > -1
		|| TextSearch.IndexOfIgnoreCase(filePath, "\\.vs\\") > -1)
			return true;
		
		var fileInfo = new FileInfo(filePath);
	
		if (Paths.EqualsIgnoreCase(fileInfo.Extension, App.ProjectFileExtension)
		|| Paths.EqualsIgnoreCase(fileInfo.Extension, ".sln")
		|| Paths.EqualsIgnoreCase(fileInfo.Extension, ".suo")
		|| Paths.EqualsIgnoreCase(fileInfo.Extension, ".projitems")
		|| Paths.EqualsIgnoreCase(fileInfo.Extension, ".pdb")
		|| Paths.EqualsIgnoreCase(fileInfo.Extension, ".shproj")
		|| Paths.EqualsIgnoreCase(fileInfo.Extension, ".user"))
			return true;
		
		if (ExcludedFiles.IsExcluded(filePath))
			return true;
		
		if (App.DoVsUpgrade && TextSearch.EndsWithIgnoreCase(filePath, "Application.myapp"))
			return true;

		return false;
	}
	
	public static void WaitForProjectTypeExtraction ()
	{
	    // Waits only while an extraction is running. The command line polls every 200 ms, while
	    // the form shows a modal dialog driven by the completion callback.
	    if (TBE.Instance.ProjectTypes.IsExtracting)
	    {
			// When the extraction has been completed, the file-generating progress loop will exit:
			if (Convert.IsCommandLineUse)
			{
				while (!TBE.Instance.ProjectTypes.HasExtractionCompleted())
					System.Threading.Thread.Sleep(200);
			}
			else
			{
				var title = "Extracting .NET Type Information...";
				var message = "Please wait for the extraction of .NET type information";
				
				using (FileGenerateProgress progress = new FileGenerateProgress(title, message, TBE.Instance.ProjectTypes.HasExtractionCompleted))
				{
					progress.ShowDialog(Convert.MainForm);
				};
			}
	    }
	}

	/// <summary>
	/// Has no IsExtracting check. ResolveAssemblies calls it right after BeginExtraction.
	/// </summary>
	public static void WaitForFrameworkTypeExtraction ()
	{
		// When the extraction has been completed, the file-generating progress loop will exit:
		if (Convert.IsCommandLineUse)
		{
			while (!TBE.Instance.FrameworkTypes.HasExtractionCompleted())
				System.Threading.Thread.Sleep(200);
		}
		else
		{
			var title = "Extracting .NET Type Information...";
			var message = "Please wait for the extraction of .NET type information";
			
			using (FileGenerateProgress progress = new FileGenerateProgress(title, message, TBE.Instance.FrameworkTypes.HasExtractionCompleted))
			{
				progress.ShowDialog(Convert.MainForm);
			};
		}
	}
	
	// ===========================================================================
	// Conversion of a project group:
	// ===========================================================================
	public static void ConvertProjectGroup (string groupFile)
	{
		if (!App.IsVbSource && !App.IsCSharpSolutionSource)
			Convert.MainForm.SetTargetStatus("");

		var projects = Convert_Project_Group_Data.ReadProjects(groupFile);
		
		if (projects == null)
			return;

		int projectCount = projects.Count;

		if (projectCount == 0)
		{
			Msgs.ShowWarning("The project group " + groupFile + " has no projects.");
			return;
		}
	
		for (int index = 0; index < projectCount; index++)
		{
			string projectFile = projects[index].ProjectFile;
			string targetFolder = projects[index].TargetFolder;

			Convert.MainForm.ProjectFilePath = projectFile;
			Convert.MainForm.TargetFolderPath = targetFolder;
			
			ConvertProject(projectFile, targetFolder, true);
			
			if (App.UserCanceled)
			{
				if (Convert.IsCommandLineUse)
					Console.WriteLine("The group conversion was cancelled.");
				else
					Msgs.ShowInfo("The group conversion was cancelled.");
				
				return;
			}
			
			if (App.SaveErrorInformation)
				Msgs.SaveErrorInformation();
		}
		
		if (App.LogToFile)
			Msgs.WriteLog();

		if (Convert.IsCommandLineUse)
		{
			Console.WriteLine(SH.ResultsDescription);
			Application.Exit();
		}
		else
		{
			Msgs.ShowInfo("The conversion of the project group " + groupFile + " is complete.");
		}
	}
	
	// ===========================================================================
	// The target folder must be deep enough for the relative paths of the
	// project's files, and must not share a path with the source folder when
	// the project has linked files:
	// ===========================================================================
	public static bool CheckTargetDepth (string targetFolder, List<string> codeFiles, string sourceFolder, List<string> relativePaths)
	{
		int targetDepth;
		
	    // If the target contains any '/', only '/' is counted as a separator.
	    if (targetFolder.IndexOf('/') > -1)
	        targetDepth = targetFolder.Split('/').Length - 1;
	    else
	        targetDepth = targetFolder.Split('\\').Length - 1;

		for (int index = 0; index < codeFiles.Count; index++)
		{
			int parentLevels = Paths.CountOccurrences(relativePaths [index], "..");

			if (parentLevels > 0)
			{
				if (parentLevels > targetDepth)
				{
					Msgs.ShowWarning("The target path must be deep enough to contain the relative paths of the converted files (original file: " + codeFiles[index] + ").");

					return false;
				}

				if (Convert_Project_Folder_Data.HavePathInCommon(sourceFolder, targetFolder))
				{
					Msgs.ShowWarning("The target folder cannot have any path in common with the source project folder when the source project has linked files.");
	
					return false;
				}
			}
		}
	
		return true;
	}
	
	public static string LegacyProjectMessage
	{
		get
		{
			return "Legacy pre-MSBuild projects are not converted by " + App.ProductName+ ". Upgrade this project before converting.";
		}
	}
	
	/// <summary>
	/// canceled becomes true only when the resolution dialog is shown and not accepted. The finally
	/// block refreshes project types and runs both extraction waits whenever canceled is false,
	/// including when an exception leaves the try.
	/// </summary>
	public static void ResolveAssemblies (string sourceFolder, string frameworkVersion, string userFile, bool suppressDialogs, string projectFile, out bool canceled)
	{
		canceled = false;
		
		bool userFileExists = File.Exists(userFile);
		
		List<AssemblyResolution> failures = new List<AssemblyResolution>();

		var userReferencePaths = new List<string>();
		
		if (userFileExists)
			ProjBase.Instance.ReadUserFile(userFile, userReferencePaths);
		
		try
		{
			// Cleared so the list is rebuilt for the project being resolved now.
			ProjBase.Instance.ReferencedAssemblies.Clear();

			string resolveMessage;
			
			AssemblyResolver.Resolve (sourceFolder, frameworkVersion, failures, userReferencePaths, out resolveMessage);
			
			if (resolveMessage.Length > 0)
				Msgs.ShowWarning(resolveMessage);
			
			// System.Core is added at most once, and only when it is required.
			if (ProjBase.Instance.RequiresSystemCore
			&& !ProjBase.Instance.ReferencedAssemblies.Contains("System.Core"))
				ProjBase.Instance.ReferencedAssemblies.Add("System.Core");

			if (failures.Count > 0)
			{
				// Command-line runs print the failures to the console and never show the dialog.
				if (Convert.IsCommandLineUse)
				{
					WriteResolutionFailures (failures);
				}
				else if (!suppressDialogs && !Options.AssemblyResolution.SkipDialog)
				{
					var projectFileName = Path.GetFileName(projectFile);
					
					AssemblyResolutionDialog dialog;
					bool nothingToShow;
					
					// The constructor reports through nothingToShow whether the dialog has
					// anything to display. If not, it is never shown and canceled stays false.
					dialog = new AssemblyResolutionDialog(sourceFolder, projectFileName, failures, out nothingToShow);

					using (dialog)
					{
						if (!nothingToShow)
						{
							dialog.ShowDialog(Convert.MainForm);
							
							canceled = !dialog.Accepted;
	
							// This return still runs the finally block, but because canceled is
							// true the refresh and the waits are skipped.
							if (canceled)
								return;
						}
					};
				}
			}

			if (ProjBase.Instance.UsesSharedAssemblies)
			{
				string sharedMessage;
				
				ProjBase.Instance.AddAssemblyGroup ("Default Shared Assemblies", out sharedMessage);
				
				if (sharedMessage.Length > 0)
					Msgs.ShowWarning(sharedMessage);
			}
		}
		finally
		{
			if (!canceled)
			{
				string refreshMessage;
				
				TBE.Instance.ProjectTypes.Refresh(out refreshMessage);

				if (refreshMessage.Length > 0)
					Msgs.ShowWarning(refreshMessage);
				
				WaitForProjectTypeExtraction();
				TBE.Instance.FrameworkTypes.BeginExtraction();
				WaitForFrameworkTypeExtraction();
			}
		}
	}
	
	private static void WriteResolutionFailures (List<AssemblyResolution> failures)
	{
		if (Convert.IsCommandLineUse)
		{
			try
			{
				// Any exception while writing the failures is replaced by a single console
				// message.
				for (int index = 0; index < failures.Count; index++)
					failures[index].WriteToConsole();
			}
			catch
			{
				Console.WriteLine("Error displaying assembly resolution failure messages to console.");
			}
		}
	}

	// ==========================================================================
	//	Handle the command-line arguments:
	// ==========================================================================
	public static void HandleCommandLine (string[] args, bool hasExtraArgument)
	{
		int argumentCount;
		
		if (hasExtraArgument)
			argumentCount = args.Length - 1;
		else
			argumentCount = args.Length;

		// The checks run in order: project extension, existing directory, then existing source
		// file. A two-argument call that matches none of them does nothing.
		if (argumentCount == 2)
		{
			if (Paths.EndsWith(args[0], -1, App.ProjectFileExtension, true, false, false))
			{
				string sourcePath;
				string targetPath;
				
				// Both arguments are trimmed and made absolute before they are used.
				sourcePath = Path.GetFullPath(args[0].Trim());
				targetPath = Path.GetFullPath(args[1].Trim());
				
				Convert.MainForm.ProjectFilePath = sourcePath;
				Convert.MainForm.TargetFolderPath = targetPath;

				ConvertProject(sourcePath, targetPath, false);
			}
			else if (Directory.Exists(args[0].Trim()))
			{
				string sourcePath;
				string targetPath;
				
				sourcePath = Path.GetFullPath(args[0].Trim());
				targetPath = Path.GetFullPath(args[1].Trim());
				
				Convert.MainForm.SourceFolderPath = sourcePath;
				Convert.MainForm.TargetFolderPath = targetPath;

				ConvertFolder(sourcePath, targetPath, false);
			}
			else if (File.Exists(args[0].Trim())
			&&       Paths.EndsWith(Path.GetFullPath(args[0].Trim()), -1, App.SourceFileExtension, false, false, false))
			{
				string sourcePath;
				string targetPath;
				string sourceText;
				
				sourcePath = Path.GetFullPath(args[0].Trim());
				targetPath = Path.GetFullPath(args[1].Trim());
		
				RecentFolders.LastFileFolder = Path.GetDirectoryName(sourcePath);
				
				Convert_Project_Folder_Data.ReadSourceFile (sourcePath, out sourceText);
				
				Convert.MainForm.SourceText = sourceText;
				
				SingleFileConverter.SetSourceFile (Path.GetFileName(sourcePath), Path.GetDirectoryName(sourcePath), false);
				
				SingleFileConverter.ConvertFile (targetPath, Convert.MainForm.SourceText, Convert.MainForm.TargetText, Prefs.SingleThreaded);
			}
		}
		else if (argumentCount == 1)
		{
			string argument;
			
			argument = args [0].Trim();
			
			// A single project path only fills in the form and clears the command-line flag, so
			// the run continues as interactive use. Any other single argument is treated as a
			// project group file.
			if (TextSearch.HasExtension(argument, App.ProjectFileExtension))
			{
				Convert.MainForm.ProjectFilePath = Path.GetFullPath(argument);

				Convert.IsCommandLineUse = false;
			}
			else
			{
				string groupFile;
				
				groupFile = argument;
				
				if (Convert_Project_Group_Data.Exists (groupFile))
					ConvertProjectGroup (groupFile);
				else
					Msgs.ShowWarning("The project group specified does not exist.");
			}
		}
	}
}
