/*
 * Runs a whole-folder conversion and saves conversion results. ConvertFolder validates the input
 * and output folders and resets the shared conversion state. It then collects every file with the
 * source extension, mirrors the input subfolder tree and hands the files to FileConverter. After
 * that it runs the optional post-processing, copying of non-source files and folder cleanup, and
 * reports through the console or the main form. SaveResults writes converted text to a file the
 * user picks, first renaming any file it would overwrite to a numbered .bak. In its header mode it
 * also writes a matching .cpp file. The two properties expose main-form options to other classes,
 * such as FormatHelper.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;

static class FolderConversion
{

	/// <summary>
	/// suppressOutputDirectoryReplace and fromAnotherExternalProject both skip the elapsed-time
	/// report and opening the output folder. fromAnotherExternalProject also leaves
	/// FolderConversionSucceeded false, because the flag is set only in its negated branch.
	/// </summary>
	public static void ConvertFolder(string directoryPath, string outputDirectoryPath, bool suppressOutputDirectoryReplace, bool fromAnotherExternalProject = false)
	{
		// The shown output folder is cleared before any check, so a run that stops early shows
		// none.
		Program.MainForm.ShowOutputFolder("");
		if (App.ConversionBlocked)
		{
			return;
		}
		if (directoryPath.Length == 0)
		{
			if (Program.RunningFromCommandPrompt)
			{
				Program.RunningFromCommandPrompt = false;
			}
			Program.ShowMessage("Select a folder for the " + App.SourceLanguageName + " source files.");
			Program.MainForm.FolderConversionCompleted();
			return;
		}
		if (!Directory.Exists(directoryPath))
		{
			if (Program.RunningFromCommandPrompt)
			{
				Program.RunningFromCommandPrompt = false;
			}
			Program.ShowMessage("The " + App.SourceLanguageName + " source folder specified was not found.");
			Program.MainForm.FolderConversionCompleted();
			return;
		}
		// Unlike the other early exits, an invalid output folder only refocuses that field and
		// does not call FolderConversionCompleted.
		if (!FileUtility.IsValidOutputFolder(outputDirectoryPath, directoryPath))
		{
			Program.MainForm.FocusOutputFolder();
			return;
		}

		if (!Program.RunningFromCommandPrompt)
		{
			Program.MainForm.IgnoreKeyPressEvents = false;
		}

		if (!Program.RunningFromCommandPrompt)
		{
			BusyCursor.Add();
		}
		// The finally block also runs for the returns inside try (no files found, cancelled), so
		// the busy cursor is always removed and key presses are ignored again in GUI mode.
		try
		{
			Program.MainForm.FolderConversionSucceeded = false;

			Program.MainForm.ShowOutputFolder(outputDirectoryPath);

			// Start tick count, later passed to FolderConversionElapsedTime for the timing report.
			int t = Environment.TickCount;
			// Shared state and globals are cleared before the new paths are set, so nothing from a
			// previous run carries over.
			ConversionState.Reset();
			GlobalVariables.Clear();

			ProjectPaths.OutputDirectoryPath = outputDirectoryPath;
			ProjectPaths.InputDirectoryPath = directoryPath;

			List<string> directoryFilePaths = new List<string>();
			FileUtility.GetFiles(directoryPath, "*" + App.SourceFileExtension, directoryFilePaths);
			if (directoryFilePaths.Count == 0)
			{
				if (Program.RunningFromCommandPrompt)
				{
					Program.RunningFromCommandPrompt = false;
				}
				Program.ShowMessage("No " + App.SourceLanguageName + " source files were found in the folder specified.");
				Program.MainForm.FolderConversionCompleted();
				return;
			}

			List<string> matchingSubFolderPaths = new List<string>();
			// Output subfolders are created before conversion so every converted file has a
			// destination; the collected list is used afterwards by CleanUpSubFolders.
			FileUtility.CreateMatchingSubFolders(directoryPath, outputDirectoryPath, directoryPath, outputDirectoryPath, matchingSubFolderPaths);

			List<string> beforeFileContents = new List<string>();
			// Pre-sized with null entries, one slot per input file, in the same index order as
			// directoryFilePaths.
			beforeFileContents.AddRange(new string[directoryFilePaths.Count]);
			int numOfFilesConverted;
			FileConverter.ConvertFiles(directoryFilePaths, directoryPath, outputDirectoryPath, out numOfFilesConverted, beforeFileContents, !Program.MainForm.CreateChangesFile);

			// Cancellation returns before post-processing, copying and subfolder cleanup, so
			// mirrored folders created above stay in place.
			if (App.ConversionCancelled)
			{
				if (Program.RunningFromCommandPrompt)
				{
					Console.WriteLine("The folder conversion was cancelled.");
				}
				else
				{
					Program.ShowInformation("The folder conversion was cancelled.");
				}
				return;
			}

			if (App.SourceIsCSharp)
			{
				PostProcessor.FinishFolder();
			}

			int twidth, theight, tscrollTotal;
			ConversionState.GetStatistics(out twidth, out theight, out tscrollTotal);

			TorbeLio.SaveFolderConversion(directoryPath, outputDirectoryPath, twidth, theight, tscrollTotal);

			if (Options.Folders.CopyNonSourceFiles)
			{
				CopyNonSourceFiles(directoryPath, outputDirectoryPath, directoryFilePaths);
			}

			FileUtility.CleanUpSubFolders(outputDirectoryPath, matchingSubFolderPaths);

			if (!fromAnotherExternalProject && !suppressOutputDirectoryReplace)
			{
				Program.MainForm.FolderConversionElapsedTime(t, numOfFilesConverted);
			}

			// When zero files were converted, no message is shown and FolderConversionSucceeded
			// stays false.
			if (numOfFilesConverted > 0)
			{
				if (App.ShowPostConversionMessage)
				{
					App.PostConversionMessage();
				}

				// A suppressed command-prompt run does not print the summary; it falls to the next
				// branch and, unless it comes from another external project, is marked succeeded
				// without opening the folder.
				if (Program.RunningFromCommandPrompt && !suppressOutputDirectoryReplace)
				{
					Console.WriteLine(ConversionState.Summary);
					Program.EndCommandPromptRun();
				}
				else if (!fromAnotherExternalProject)
				{
					if (!suppressOutputDirectoryReplace)
					{
						Program.MainForm.OpenOutputFolder();
					}
					Program.MainForm.FolderConversionSucceeded = true;
				}
			}
		}
		finally
		{
			if (!Program.RunningFromCommandPrompt)
			{
				BusyCursor.Remove();
			}

			if (!Program.RunningFromCommandPrompt)
			{
				Program.MainForm.IgnoreKeyPressEvents = true;
			}
		}
	}

	/// <summary>
	/// Copies every input file not in directoryFilePaths to the same relative location under the
	/// output folder, creating directories as needed.
	/// </summary>
	public static void CopyNonSourceFiles(string inputDirectoryPath, string outputDirectoryPath, List<string> directoryFilePaths)
	{
		List<string> allInputFilePaths = new List<string>();
		FileUtility.GetFiles(inputDirectoryPath, "*.*", allInputFilePaths);
		for (int k = 0; k < allInputFilePaths.Count; k++)
		{
			string sourceFilePath = allInputFilePaths[k];
			if (!FileUtility.ListContainsPath(directoryFilePaths, sourceFilePath))
			{
				FileInfo fi = new FileInfo(sourceFilePath);
				// For source languages with Visual Studio projects, build output and IDE files are
				// left out: paths containing \obj\ or \.vs\, and the project, .sln, .suo,
				// .projitems, .pdb and .user extensions.
				if (!App.SourceHasVisualStudioProjects || (StringSearch.IndexOf(sourceFilePath, "\\obj\\") <= -1 && StringSearch.IndexOf(sourceFilePath, "\\.vs\\") <= -1 && !PathText.EqualsIgnoreCase(fi.Extension, App.ProjectFileExtension) && !PathText.EqualsIgnoreCase(fi.Extension, ".sln") && !PathText.EqualsIgnoreCase(fi.Extension, ".suo") && !PathText.EqualsIgnoreCase(fi.Extension, ".projitems") && !PathText.EqualsIgnoreCase(fi.Extension, ".pdb") && !PathText.EqualsIgnoreCase(fi.Extension, ".user")))
				{
					string destFilePath = PathText.ChangeRootFolder(sourceFilePath, inputDirectoryPath, outputDirectoryPath, false, true, true);

					// Skips the copy when the computed destination is the source file itself, for
					// example when both folders resolve to the same place.
					if (!PathText.EqualsIgnoreCase(destFilePath, allInputFilePaths[k]))
					{
						FileInfo output = new FileInfo(destFilePath);
						output.Directory.Create();
						FileUtility.CopyFile(sourceFilePath, destFilePath);
					}
				}
			}
		}
	}

	/// <summary>
	/// savingOutputAs is the inverse of switchedHToCPPFilesExtension. In that mode
	/// beforeFileContents is only checked for emptiness; the written text comes from OutputBuilder
	/// instead.
	/// </summary>
	public static void SaveResults(string outputPath, string outputDirectoryPath, string beforeFileContents, bool switchedHToCPPFilesExtension)
	{
		bool savingOutputAs = !switchedHToCPPFilesExtension;

		if (beforeFileContents.Trim().Length == 0)
		{
			Program.ShowMessage("There are no conversion results to save at this time");
			return;
		}

		if (outputPath.Length == 0)
		{
			if (savingOutputAs)
			{
				outputPath = Program.GetSaveFilePath("Save Results (to the selected .h file and a similarly named .cpp file)", "C++ Header Files (*.h)|*.h", ".h", ProjectPaths.LastSaveDirectoryPath, "", Program.MainForm);
			}
			else
			{
				outputPath = Program.GetSaveFilePath("Save " + App.ProductName + " Results", "C++ Header Files (*.h)|*.h|All Files (*.*)|*.*", ".h", ProjectPaths.LastSaveDirectoryPath, "", Program.MainForm);
			}
			// A cancelled save dialog returns an empty path and nothing is written.
			if (outputPath.Length == 0)
			{
				return;
			}
		}

		//create a backup of the old file, if one already exists:
		if (File.Exists(outputPath))
		{
			if (!File.Exists(outputPath + ".bak"))
			{
				File.Move(outputPath, outputPath + ".bak");
			}
			else
			{
				// Finds the first unused numbered backup. If Widget.h, Widget.h.bak and
				// Widget.h.bak1 exist, Widget.h is moved to Widget.h.bak2.
				int i = 1;
				while (File.Exists(outputPath + ".bak" + i.ToString()))
				{
					i++;
				}
				File.Move(outputPath, outputPath + ".bak" + i.ToString());
			}
		}

		//output the converter results to a file:
		ProjectPaths.LastSaveDirectoryPath = Path.GetDirectoryName(outputPath);

		string beforeFileHContents = string.Empty;
		string beforeFilecppContents = string.Empty;
		if (savingOutputAs)
		{
			string fileHName = FileUtility.GetFileBaseName(outputPath);
			// Builds both header and source text, using the chosen file's base name for the
			// header.
			OutputBuilder.BuildHeaderAndSource(outputDirectoryPath, false, fileHName, "", true, out beforeFileHContents, out beforeFilecppContents);
		}

		string output;
		if (savingOutputAs)
		{
			output = beforeFileHContents;
		}
		else
		{
			// Plain mode trims the text and converts LF line endings to CRLF.
			output = beforeFileContents.Trim().Replace('\n'.ToString(), "\r\n");
		}

		FileUtility.WriteAllText(outputPath, output, new UTF8Encoding(FileUtility.WriteByteOrderMark));

		if (savingOutputAs)
		{
			// Replaces the last two characters of the path, so C:\out\Widget.h gives
			// C:\out\Widget.cpp; the .cpp gets the same backup treatment as the header.
			string outputcppPath = outputPath.Substring(0, outputPath.Length - ".h".Length) + ".cpp";
			if (File.Exists(outputcppPath))
			{
				if (!File.Exists(outputcppPath + ".bak"))
				{
					File.Move(outputcppPath, outputcppPath + ".bak");
				}
				else
				{
					int i = 1;
					while (File.Exists(outputcppPath + ".bak" + i.ToString()))
					{
						i++;
					}
					File.Move(outputcppPath, outputcppPath + ".bak" + i.ToString());
				}
			}

			FileUtility.WriteAllText(outputcppPath, beforeFilecppContents, new UTF8Encoding(FileUtility.WriteByteOrderMark));
		}

		if (Program.RunningFromCommandPrompt)
		{
			Console.WriteLine(ConversionState.Summary);
			Program.EndCommandPromptRun();
		}
	}

	public static void ProcessCurrentResults()
	{
		if (Program.MainForm.CurrentTextBoxResultsOutput.Length > 0)
		{
			PostProcessor.ProcessOutput("", "", true);
		}
	}

	/// <summary>
	/// Both properties read the main form's current settings on each access instead of caching
	/// them.
	/// </summary>
	public static bool CreateChangesFile
	{
		get
		{
			return Program.MainForm.CreateChangesFile;
		}
	}

	public static bool UseCppModules
	{
		get
		{
			return Program.MainForm.UseCppModules;
		}
	}

}
