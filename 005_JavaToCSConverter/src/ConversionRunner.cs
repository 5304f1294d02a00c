/*
 * Runs a ConversionJob and opens the follow-up dialogs for its output. RunConversion attaches
 * handlers to the job's pass, file, progress and maximum events. From the command line it runs the
 * job on the calling thread and prints pass and file names. In the GUI it runs the job on a shared
 * BackgroundWorker and routes each event through ReportProgress, where the codes -1 and -2 and an
 * int payload tell Worker_ProgressChanged which main-form update to make. The calling thread pumps
 * window messages until the worker finishes and then rethrows any exception from the job.
 * ShowConversionMessages and ShowCodeSuggestions collect original and converted file lists by
 * extension and show a dialog or a message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class ConversionRunner
{
	/// <summary>
	/// A single static worker and currentJob serve every call: RunConversion stores its job before
	/// starting the worker, so conversions must not overlap.
	/// </summary>
	private static readonly System.ComponentModel.BackgroundWorker worker;
	/// <summary>
	/// Set by the RunWorkerCompleted handler and reset to null before each GUI run, so an earlier
	/// failure is not rethrown.
	/// </summary>
	private static System.Exception workerError;

	static ConversionRunner()
	{
		// initializing the BackgroundWorker to allow the progress display to be updated.
		worker = new System.ComponentModel.BackgroundWorker();
		worker.WorkerReportsProgress = true;
		worker.WorkerSupportsCancellation = true;
		worker.DoWork += Worker_DoWork;
		// e.Error holds the exception thrown inside DoWork, or null when the job finished
		// normally.
		worker.RunWorkerCompleted += (sender, e) => workerError = e.Error;
		worker.ProgressChanged += Worker_ProgressChanged;
	}

	private static ConversionJob currentJob;
	private static void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
	{
		// Runs on a thread-pool thread. Job events raised here reach the form only through
		// ReportProgress, which posts ProgressChanged back to the thread that called
		// RunWorkerAsync.
		currentJob.Run();
	}

	private static void Worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
	{
		// The test order matters: MaximumChanged reports -1 with an int payload, so the int check
		// must come before the -1 check, or the int would be cast to string.
		if (e.UserState is int)
		{
			Program.MainForm.SetProgressMaximum((int) e.UserState);
		}
		else if (e.ProgressPercentage == -1)
		{
			Program.MainForm.ShowPass((string) e.UserState);
		}
		else if (e.ProgressPercentage == -2)
		{
			Program.MainForm.ShowFileName((string) e.UserState);
		}
		else
		{
			// The value here is a raw count of processed files, not a percentage; it is measured
			// against the maximum set by BeginProgress or SetProgressMaximum.
			Program.MainForm.SetProgressValue(e.ProgressPercentage);
		}
	}

	public static void RunConversion(ConversionJob job)
	{
		Program.IsConverting = true;
		try
		{
			currentJob = job;
			// On the command line the job runs synchronously, and the progress-count and maximum
			// events get empty handlers.
			if (Program.IsCommandLine)
			{
			 // command line
				currentJob.PassStarted += (pass) =>
				{
					Console.WriteLine(pass + "...");
				};

				currentJob.FileStarted += (fileName) =>
				{
					Console.WriteLine(fileName);
				};

				currentJob.FileProcessed += (fileCount) =>
				{
				};
				currentJob.MaximumChanged += (newMax) =>
				{
				};

				currentJob.Run();
			}
			else
			{
			 // GUI
				currentJob.PassStarted += (pass) =>
				{
					// A colon is appended to the pass name for the GUI display; the console
					// version appends "..." instead.
					worker.ReportProgress(-1, pass + ":");
				};

				currentJob.FileStarted += (fileName) =>
				{
					worker.ReportProgress(-2, fileName);
				};

				currentJob.FileProcessed += (fileCount) =>
				{
					worker.ReportProgress(fileCount);
				};
				currentJob.MaximumChanged += (newMax) =>
				{
					worker.ReportProgress(-1, newMax);
				};

				// The progress bar starts with the job's file count as its maximum, which
				// MaximumChanged can later replace.
				Program.MainForm.BeginProgress(currentJob.FileCount);

				workerError = null;
				worker.RunWorkerAsync();

				// IsBusy stays true until the completion callback runs on this thread, and that
				// callback, like ProgressChanged, only runs when messages are pumped. Without
				// DoEvents this loop would never end, and workerError would not be set.
				while (worker.IsBusy)
				{
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(1);
				}
				// ExceptionDispatchInfo rethrows the worker's exception with its original stack
				// trace kept.
				if (workerError != null)
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(workerError).Throw();
			}
		}
		finally
		{
			// Runs even when the job throws, so the converting flag and the progress display are
			// always reset.
			Program.IsConverting = false;
			if (!Program.IsCommandLine)
			{
				Program.MainForm.EndProgress();
			}
		}
	}

	public static void ShowConversionMessages(string convertedDirPath)
	{
		if (System.IO.Directory.Exists(convertedDirPath))
		{
			try
			{
				Program.BeginBusy();

				List<string> fileNames = new List<string>();
				// C++ output is split into .h and .cpp files; other targets use the single
				// converted extension.
				if (App.TargetIsCpp)
				{
					FileSearch.AddFiles(convertedDirPath, "*.h", fileNames);
					FileSearch.AddFiles(convertedDirPath, "*.cpp", fileNames);
				}
				else
				{
					FileSearch.AddFiles(convertedDirPath, "*" + App.ConvertedExtension, fileNames);
				}
				// The form reports through noMessages whether the files contain any messages; the
				// dialog is shown only if they do.
				using (ConversionMessagesForm messagesForm = new ConversionMessagesForm(fileNames, out bool noMessages))
				{
					if (noMessages)
					{
						MessageHelper.Show(Program.MainForm, "There are no remaining conversion messages for this item.");
					}
					else
					{
						messagesForm.ShowDialog(Program.MainForm);
					}
				}
			}
			finally
			{
				Program.EndBusy();
			}
		}
		else
		{
			MessageHelper.Show("The path " + convertedDirPath + " was not found.");
		}
	}

	public static void ShowCodeSuggestions(string originalPath, string convertedPath)
	{
		// In the C#/VB-to-Java and C++-to-C# modes, these branches only check the paths and show
		// not-found messages; no suggestion dialog is opened from them.
		if (App.IsCSharpToJava || App.IsVBToJava)
		{
			if (System.IO.File.Exists(originalPath))
			{
				string previousSelectedOriginalPath = originalPath;
				if (System.IO.File.Exists(previousSelectedOriginalPath))
				{
					string originalDir = System.IO.Path.GetDirectoryName(previousSelectedOriginalPath);

					string convertedDir = convertedPath;
					if (System.IO.File.Exists(convertedDir))
					{
						string previousSelectedConvertedDir = System.IO.Path.GetDirectoryName(convertedDir);
					}
					else
					{
						MessageHelper.Show(Program.MainForm, "The file " + convertedDir + " was not found.");
					}
				}
				else
				{
					MessageHelper.Show(Program.MainForm, "The file " + previousSelectedOriginalPath + " was not found.");
				}
			}

			else if (System.IO.Directory.Exists(originalPath))
			{
				string originalDirPath = originalPath;
				string convertedDirPath = convertedPath;
				// Called here for its not-found messages; both result lists are discarded.
				GetConvertedFileNames(originalDirPath, convertedDirPath, out _, out _);
			}
		}

		else if (App.IsCppToCSharp)
		{
			if (System.IO.File.Exists(originalPath))
			{
				string previousSelectedOriginalPath = originalPath;
				if (System.IO.File.Exists(previousSelectedOriginalPath))
				{
					string originalDir = System.IO.Path.GetDirectoryName(previousSelectedOriginalPath);

					string convertedDir = convertedPath;
					if (!System.IO.Directory.Exists(convertedDir))
					{
						MessageHelper.Show(Program.MainForm, "The path " + convertedDir + " was not found.");
					}
				}
				else
				{
					MessageHelper.Show(Program.MainForm, "The file " + previousSelectedOriginalPath + " was not found.");
				}
			}
			else if (System.IO.Directory.Exists(originalPath))
			{
				string originalDirPath = originalPath;
				string convertedDirPath = convertedPath;
				GetConvertedFileNames(originalDirPath, convertedDirPath, out _, out _);
			}
		}

		else
		{
			// originalPath is treated as a directory. If it is missing, both lists come back empty
			// and no dialog is shown.
			GetConvertedFileNames(originalPath, convertedPath, out List<string> originalPaths, out List<string> convertedPaths);
			if (originalPaths.Count > 0)
			{
				using (CodeSuggestionForm codeSuggestionForm = new CodeSuggestionForm(originalPaths, convertedPaths))
				{
					codeSuggestionForm.ShowDialog(Program.MainForm);
				}
			}
		}
	}

	private static void GetConvertedFileNames(string originalDirPath, string convertedDirPath, out List<string> originalPaths, out List<string> convertedPaths)
	{
		originalPaths = new List<string>();
		convertedPaths = new List<string>();

		if (System.IO.Directory.Exists(originalDirPath))
		{
			if (System.IO.Directory.Exists(convertedDirPath))
			{
				FileSearch.AddFiles(originalDirPath, "*" + App.OriginalExtension, originalPaths);
				if (originalPaths.Count > 0)
				{
					// In these modes, each converted path is derived from its original by mapping
					// it into the converted directory and swapping the extension, so the two lists
					// line up by index. For example, with ".cs" and ".java" as the extensions,
					// "A.cs" maps to "A.java".
					if (App.IsCSharpToJava || App.IsVBToJava || App.IsCSharpToPython || App.IsVBToPython || App.IsJavaToPython)
					{
						for (int i = 0; i < originalPaths.Count; i++)
						{
							string originalPath = originalPaths[i];

							string originalDirKey = StringUtilities.GetConvertedPath(originalPath, originalDirPath, convertedDirPath, false, true, true);
							originalDirKey = originalDirKey.Substring(0, originalDirKey.Length - App.OriginalExtension.Length) + App.ConvertedExtension;
							convertedPaths.Add(originalDirKey);
						}
					}
					else if (App.TargetIsCpp)
					{
						// Other targets list every converted file actually found, so the converted
						// list need not match the original list in count or order.
						string[] extensions = new string[] {".h", ".cpp"};
						for (int i = 0; i < extensions.Length; i++)
						{
							FileSearch.AddFiles(convertedDirPath, "*" + extensions[i], convertedPaths);
						}
					}
					else
					{
						FileSearch.AddFiles(convertedDirPath, "*" + App.ConvertedExtension, convertedPaths);
					}
				}
				else
				{
					MessageHelper.Show(Program.MainForm, "The path " + originalDirPath + " did not contain any original source code files.");
				}
			}
			else
			{
				MessageHelper.Show(Program.MainForm, "The path " + convertedDirPath + " was not found.");
			}
		}
		else
		{
			MessageHelper.Show(Program.MainForm, "The path " + originalDirPath + " was not found.");
		}
	}

	/// <summary>
	/// Applies the same extension rules as GetConvertedFileNames but collects only converted files,
	/// with no originals to match against.
	/// </summary>
	private static void GetConvertedFiles(string convertedDirPath, out List<string> convertedPaths)
	{
		convertedPaths = new List<string>();
		if (System.IO.Directory.Exists(convertedDirPath))
		{
			if (App.TargetIsCpp)
			{
				string[] extensions = new string[] {".h", ".cpp"};
				for (int i = 0; i < extensions.Length; i++)
				{
					FileSearch.AddFiles(convertedDirPath, "*" + extensions[i], convertedPaths);
				}
			}
			else
			{
				FileSearch.AddFiles(convertedDirPath, "*" + App.ConvertedExtension, convertedPaths);
			}
		}
		else
		{
			MessageHelper.Show(Program.MainForm, "The path " + convertedDirPath + " was not found.");
		}
	}
}
