/*
 * Converts a batch of Java files into .cpp or .h files in eight passes, each finishing every file
 * before the next pass starts, then writes the results and the support files. GenerateBatch builds
 * the parameters and either runs the pass method directly in console mode or starts it on a
 * background worker and pumps the message loop until the worker finishes, rethrowing any error the
 * worker raised. Progress reports from the worker carry either a pass title or a file index with a
 * relative path, and are forwarded to MainForm. GenerateFromDirectory is a separate entry point
 * that sends two command-line arguments to a directory or a single-file conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;

internal static class GeneratingProgressForm
{

	/// <summary>
	/// One worker serves every form-mode call to GenerateBatch; its handlers are attached once, in
	/// the static constructor.
	/// </summary>
	private static readonly BackgroundWorker backgroundWorker = new BackgroundWorker();

	/// <summary>
	/// Filled by the completion handler with the exception DoWork threw, or null, and read by
	/// GenerateBatch after the worker stops.
	/// </summary>
	private static Exception workerError;

	static GeneratingProgressForm()
	{
		backgroundWorker.WorkerReportsProgress = true;
		backgroundWorker.WorkerSupportsCancellation = true;
		backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
		backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
		backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
	}

	private static void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		workerError = e.Error;
	}

	private static void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		// Three report kinds: an int user state starts the next file, a ProgressPercentage of -1
		// carries a pass title, and any other value carries a relative path with the file's index,
		// not a percentage, in ProgressPercentage.
		if (e.UserState is int)
		{
			MainForm.Instance.StartProcessingNextFile((int)e.UserState);
		}
		else if (e.ProgressPercentage == -1)
		{
			MainForm.Instance.ShowTitle((string)e.UserState);
		}
		else
		{
			MainForm.Instance.UpdateProgress((string)e.UserState, e.ProgressPercentage);
		}
	}

	private static void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
	{
		ParameterWrapper parameters = e.Argument as ParameterWrapper;

		// Every later pass reads and replaces content in the GenerationInfo objects of this map,
		// which is keyed by output path.
		Dictionary<string, GenerationInfo> generationInfoMap = new Dictionary<string, GenerationInfo>();
		parameters.CreateGenerationInfoMap(generationInfoMap);

		if (MainForm.ConsoleApp)
		{
			System.Console.WriteLine("First pass...");
		}
		else
		{
			backgroundWorker.ReportProgress(-1, "First pass:");
		}
		// The index restarts at -1 for each pass, so the first file reports index 0.
		int currentGenerationInfoIndex = -1;
		foreach (string path in generationInfoMap.Keys)
		{
			currentGenerationInfoIndex++;
			if (!MainForm.ConsoleApp)
			{
				backgroundWorker.ReportProgress(currentGenerationInfoIndex, generationInfoMap[path].RelativePath);
			}

			// First pass: the text returned by JavaCommentHelper.convert replaces the file
			// content, and the line count it reports is added to the batch total.
			generationInfoMap[path].SetFileContent(JavaCommentHelper.convert(
				generationInfoMap[path].FileContent,
				out int linesConverted, false, false, generationInfoMap[path].LeadingSpaces, false));
			parameters.AddLinesConverted(linesConverted);

			// On QuitConversion the method returns at once, so later passes, file writes and
			// support files are all skipped.
			if (App.QuitConversion)
			{
				return;
			}
		}

		if (MainForm.ConsoleApp)
		{
			Console.WriteLine("Second pass...");
		}
		else
		{
			backgroundWorker.ReportProgress(-1, "Second pass:");
		}
		currentGenerationInfoIndex = -1;
		foreach (string path in generationInfoMap.Keys)
		{
			currentGenerationInfoIndex++;
			if (!MainForm.ConsoleApp)
			{
				backgroundWorker.ReportProgress(currentGenerationInfoIndex, generationInfoMap[path].RelativePath);
			}

			// Passes two to six each call ApplicationExtentions.convert with one ConversionPasses
			// value and keep no result here; statics tied to the file path are cleared before each
			// file.
			Variable.clearStatics(generationInfoMap[path].FilePath);
			ApplicationExtentions.convert(generationInfoMap[path].FileContent, ConversionPasses.TypesAndStaticMembers, false, generationInfoMap[path].FilePath, generationInfoMap[path].RelativeDirectory);

			if (App.QuitConversion)
			{
				return;
			}
		}

		if (MainForm.ConsoleApp)
		{
			Console.WriteLine("Third pass...");
		}
		else
		{
			backgroundWorker.ReportProgress(-1, "Third pass:");
		}
		currentGenerationInfoIndex = -1;
		foreach (string path in generationInfoMap.Keys)
		{
			currentGenerationInfoIndex++;
			if (!MainForm.ConsoleApp)
			{
				backgroundWorker.ReportProgress(currentGenerationInfoIndex, generationInfoMap[path].RelativePath);
			}

			Variable.clearStatics(generationInfoMap[path].FilePath);
			ApplicationExtentions.convert(generationInfoMap[path].FileContent, ConversionPasses.BaseClasses, false, generationInfoMap[path].FilePath, generationInfoMap[path].RelativeDirectory);

			if (App.QuitConversion)
			{
				return;
			}
		}

		if (MainForm.ConsoleApp)
		{
			Console.WriteLine("Fourth pass...");
		}
		else
		{
			backgroundWorker.ReportProgress(-1, "Fourth pass:");
		}
		currentGenerationInfoIndex = -1;
		foreach (string path in generationInfoMap.Keys)
		{
			currentGenerationInfoIndex++;
			if (!MainForm.ConsoleApp)
			{
				backgroundWorker.ReportProgress(currentGenerationInfoIndex, generationInfoMap[path].RelativePath);
			}

			Variable.clearStatics(generationInfoMap[path].FilePath);
			ApplicationExtentions.convert(generationInfoMap[path].FileContent, ConversionPasses.Members, false, generationInfoMap[path].FilePath, generationInfoMap[path].RelativeDirectory);

			if (App.QuitConversion)
			{
				return;
			}
		}

		if (MainForm.ConsoleApp)
		{
			Console.WriteLine("Fifth pass...");
		}
		else
		{
			backgroundWorker.ReportProgress(-1, "Fifth pass:");
		}

		currentGenerationInfoIndex = -1;
		foreach (string path in generationInfoMap.Keys)
		{
			currentGenerationInfoIndex++;
			if (!MainForm.ConsoleApp)
			{
				backgroundWorker.ReportProgress(currentGenerationInfoIndex, generationInfoMap[path].RelativePath);
			}

			Variable.clearStatics(generationInfoMap[path].FilePath);
			ApplicationExtentions.convert(generationInfoMap[path].FileContent, ConversionPasses.BaseInterfaceMembers, false, generationInfoMap[path].FilePath, generationInfoMap[path].RelativeDirectory);

			if (App.QuitConversion)
			{
				return;
			}
		}

		if (MainForm.ConsoleApp)
		{
			Console.WriteLine("Sixth pass...");
		}
		else
		{
			backgroundWorker.ReportProgress(-1, "Sixth pass:");
		}

		currentGenerationInfoIndex = -1;
		foreach (string path in generationInfoMap.Keys)
		{
			currentGenerationInfoIndex++;
			if (!MainForm.ConsoleApp)
			{
				backgroundWorker.ReportProgress(currentGenerationInfoIndex, generationInfoMap[path].RelativePath);
			}

			Variable.clearStatics(generationInfoMap[path].FilePath);
			ApplicationExtentions.convert(generationInfoMap[path].FileContent, ConversionPasses.BaseClassMembers, false, generationInfoMap[path].FilePath, generationInfoMap[path].RelativeDirectory);

			if (App.QuitConversion)
			{
				return;
			}
		}

		if (MainForm.ConsoleApp)
		{
			Console.WriteLine("Seventh pass...");
		}
		else
		{
			backgroundWorker.ReportProgress(-1, "Seventh pass:");
		}

		currentGenerationInfoIndex = -1;
		foreach (string path in generationInfoMap.Keys)
		{
			currentGenerationInfoIndex++;
			if (!MainForm.ConsoleApp)
			{
				backgroundWorker.ReportProgress(currentGenerationInfoIndex, generationInfoMap[path].RelativePath);
			}

			Variable.clearStatics(generationInfoMap[path].FilePath);
			// Seventh pass: CodeConverter.convert produces the converted text and a separate
			// comment-file text, which is kept only when ConvertCommentFiles is set; a quit
			// request returns before the file content is replaced.
			CodeConverter.convert(
				generationInfoMap[path].FileContent,
				false,
				false,
				null,
				false,
				parameters.ConvertCommentFiles,
				out string convertedContent,
				out string convertedFileComment,
				generationInfoMap[path].FilePath,
				generationInfoMap[path].RelativeDirectory);

			if (App.QuitConversion)
			{
				return;
			}

			generationInfoMap[path].SetFileContent(convertedContent);
			if (parameters.ConvertCommentFiles)
			{
				generationInfoMap[path].SetCommentFileContent(convertedFileComment);
			}
		}

		if (MainForm.ConsoleApp)
		{
			Console.WriteLine("Eighth pass...");
		}
		else
		{
			backgroundWorker.ReportProgress(-1, "Eighth pass:");
		}

		currentGenerationInfoIndex = -1;
		foreach (string path in generationInfoMap.Keys)
		{
			currentGenerationInfoIndex++;
			if (!MainForm.ConsoleApp)
			{
				backgroundWorker.ReportProgress(currentGenerationInfoIndex, generationInfoMap[path].RelativePath);
			}

			// Eighth pass: finishConversion runs on the content and, for non-empty comment files,
			// on the comment text with its second argument true and an empty path.
			generationInfoMap[path].SetFileContent(CodeConverter.finishConversion(generationInfoMap[path].FileContent, false, generationInfoMap[path].FilePath, false));

			if (App.QuitConversion)
			{
				return;
			}

			if (parameters.ConvertCommentFiles && generationInfoMap[path].CommentFileContent.Length > 0)
			{
				generationInfoMap[path].SetCommentFileContent(CodeConverter.finishConversion(generationInfoMap[path].CommentFileContent, true, "", false));
			}
		}

		// Files are written only after every pass has finished for all files; leading line breaks
		// are trimmed from the main output, and each output reuses the encoding read from its Java
		// source.
		foreach (string path in generationInfoMap.Keys)
		{
			FileEncodingInfo.WriteTextFile(generationInfoMap[path].CppFilePath, generationInfoMap[path].FileContent.TrimStart(new char[] { '\n', '\r' }), generationInfoMap[path].Encoding);
			if (parameters.ConvertCommentFiles && generationInfoMap[path].CommentFileContent.Length > 0)
			{
				FileEncodingInfo.WriteTextFile(generationInfoMap[path].CppCommentFilePath, generationInfoMap[path].CommentFileContent, generationInfoMap[path].Encoding);
			}
		}

		// Support files go to the output directory once per batch, after all converted files are
		// written.
		SupportFileWriter.WriteSupportFiles(parameters.OutputDirectory);
	}

	public static void GenerateBatch(List<string> javaFiles, string inputDirectory, string outputDirectory, out int linesConverted, List<string> relativeDirectories, bool convertCommentFiles)
	{
		// FormBeingUsed stays true for the whole batch and is reset in finally, even when a pass
		// throws.
		App.FormBeingUsed = true;

		try
		{
			if (!MainForm.ConsoleApp)
			{
				MainForm.Instance.InitializeProgressBar(javaFiles.Count);
			}
			// linesConverted gets a value before any work starts; the real total is copied from
			// the parameters after the passes finish.
			linesConverted = 0;
			ParameterWrapper parameters = new ParameterWrapper(javaFiles, inputDirectory, outputDirectory, relativeDirectories, convertCommentFiles);
			if (MainForm.ConsoleApp)
			{
				// In console mode the pass method runs synchronously on this thread with a null
				// sender, so its exceptions reach the caller directly and no progress is reported.
				backgroundWorker_DoWork(null, new DoWorkEventArgs(parameters));
			}
			else
			{
				workerError = null;
				backgroundWorker.RunWorkerAsync(parameters);

				// When started from the UI thread, the worker's progress and completion events are
				// raised through the message loop, so DoEvents lets them run while this loop
				// waits.
				while (backgroundWorker.IsBusy)
				{
					Application.DoEvents();
				}
				if (workerError != null)
				{
					// Rethrowing through ExceptionDispatchInfo keeps the worker exception's
					// original stack trace.
					ExceptionDispatchInfo.Capture(workerError).Throw();
				}
			}
			linesConverted = parameters.LinesConverted;
		}
		finally
		{
			App.FormBeingUsed = false;
			if (!MainForm.ConsoleApp)
			{
				MainForm.Instance.HideProgressBar();
			}
		}
	}

	/// <summary>
	/// When called1stTime is true, files holds one extra trailing entry, so only Length - 1 counts.
	/// Exactly two arguments (source, destination) are handled, and any other count does nothing.
	/// </summary>
	public static void GenerateFromDirectory(string[] files, bool called1stTime)
	{
		int argumentCount;
		if (called1stTime)
		{
			argumentCount = files.Length - 1;
		}
		else
		{
			argumentCount = files.Length;
		}

		if (argumentCount == 2)
		{
			// A directory is checked before a file, and both paths are trimmed and made absolute;
			// if the first argument is neither an existing directory nor an existing file, nothing
			// happens.
			if (Directory.Exists(files[0].Trim()))
			{
				string copyFromDirectory = Path.GetFullPath(files[0].Trim());
				string pasteToDirectory = Path.GetFullPath(files[1].Trim());

				MainForm.Instance.javaPath = copyFromDirectory;
				MainForm.Instance.cppPath = pasteToDirectory;

				ProjectConverter.StartGenerationFromDirectory(copyFromDirectory, pasteToDirectory, false, false);
			}
			else if (File.Exists(files[0].Trim()))
			{
				string copyFromFile = Path.GetFullPath(files[0].Trim());
				string pasteToDirectory = Path.GetFullPath(files[1].Trim());

				// For a single file, its folder becomes the generation folder and its text is
				// loaded into MainForm.javaCode; command-line generation runs before
				// StartGenerationFromFile uses that code.
				Variables.generateUsingFolder = Path.GetDirectoryName(copyFromFile);

				string currentFileContent;
				FileEncodingInfo.ReadTextFile(copyFromFile, out currentFileContent);
				MainForm.Instance.javaCode = currentFileContent;

				CommandLineGenerator.GenerateFromCommandLine(Path.GetFileName(copyFromFile), Path.GetDirectoryName(copyFromFile), false);

				ProjectConverter.StartGenerationFromFile(pasteToDirectory, MainForm.Instance.javaCode, MainForm.Instance.selectedFolder, MainForm.Instance.alsoWriteOutputToScreen);
			}
		}
	}

	/// <summary>
	/// Carries the batch inputs into DoWork and adds up the converted line count across files.
	/// </summary>
	private class ParameterWrapper
	{
		private readonly List<string> javaFiles;
		private readonly string inputDirectory;
		private readonly List<string> relativeDirectories;
		public readonly string OutputDirectory;
		public readonly bool ConvertCommentFiles;

		public int LinesConverted { get; private set; }

		public ParameterWrapper(List<string> javaFiles, string inputDirectory, string outputDirectory, List<string> relativeDirectories, bool convertCommentFiles)
		{
			this.javaFiles = javaFiles;
			this.inputDirectory = inputDirectory;
			OutputDirectory = outputDirectory;
			this.relativeDirectories = relativeDirectories;
			ConvertCommentFiles = convertCommentFiles;
		}

		public void AddLinesConverted(int linesConverted)
		{
			LinesConverted += linesConverted;
		}

		public void CreateGenerationInfoMap(Dictionary<string, GenerationInfo> generationInfoMap)
		{
			for (int fileIndex = 0; fileIndex < javaFiles.Count; fileIndex++)
			{
				// relativeDirectories is read with the same index as javaFiles, so it needs at
				// least as many entries.
				string relativeDirectory = relativeDirectories[fileIndex];
				string cppFilePath = "";
				string fileContent;
				Encoding encoding;
				// With no relative directory, the Java path is mirrored under the output
				// directory; otherwise the file goes by name alone into the output directory plus
				// the relative directory, which is created if missing.
				if (relativeDirectory == null || relativeDirectory.Length == 0)
				{
					cppFilePath = StringUtilities.ChangeRootDirectory(javaFiles[fileIndex], inputDirectory, OutputDirectory, false, true, true);
					if (ProjectConverter.OutputCppFiles)
					{
						// The extension is replaced by cutting as many characters as
						// App.JavaExtension has, so a name ending in that extension keeps its base
						// name and gets ".cpp" or ".h", depending on
						// ProjectConverter.OutputCppFiles.
						cppFilePath = cppFilePath.Substring(0, cppFilePath.Length - App.JavaExtension.Length) + ".cpp";
					}
					else
					{
						cppFilePath = cppFilePath.Substring(0, cppFilePath.Length - App.JavaExtension.Length) + ".h";
					}
				}
				else
				{
					string outputSubdirectory = OutputDirectory + Path.DirectorySeparatorChar.ToString() + relativeDirectory;
					string javaFileName = Path.GetFileName(javaFiles[fileIndex]);
					string cppFileName;
					if (ProjectConverter.OutputCppFiles)
					{
						cppFileName = javaFileName.Substring(0, javaFileName.Length - App.JavaExtension.Length) + ".cpp";
					}
					else
					{
						cppFileName = javaFileName.Substring(0, javaFileName.Length - App.JavaExtension.Length) + ".h";
					}
					cppFilePath = outputSubdirectory + Path.DirectorySeparatorChar.ToString() + cppFileName;
					if (!Directory.Exists(outputSubdirectory))
					{
						Directory.CreateDirectory(outputSubdirectory);
					}
				}

				FileEncodingInfo.ReadTextFile(javaFiles[fileIndex], out fileContent, out encoding);
				// Because the map is keyed by output path, two Java files that map to the same
				// output keep only the later one.
				generationInfoMap[cppFilePath] = new GenerationInfo(fileContent, encoding, javaFiles[fileIndex], cppFilePath, OutputDirectory);
			}
		}
	}
}
