/*
 * Converts a C++ project folder, or a single file, in two passes and writes the results to an
 * output folder. ConvertProject checks the folders, collects source files by extension and lets
 * the user omit some. It then runs FirstPass over source files and then over headers, filling
 * shared per-path dictionaries of first-pass code, encodings, member flags, type declarations and
 * macro definitions. Next it merges C++20 module partitions and implementation units into their
 * primary interface files and preprocesses each module's code. RunSecondPass passes all of this to
 * SecondPassWorker_DoWork, which completes each file, inlines imported modules, and writes the
 * converted files, globals, constants and helper classes. App.IsConverting and App.CancelRequested
 * are the shared flags checked throughout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// All static state is one worker and its last error, so only one conversion can run at a time;
/// ConvertProject returns early while App.IsConverting is set.
/// </summary>
internal static class ProjectConverter
{
    /// <summary>
    /// Created once in the static constructor and reused for every second pass; RunSecondPass
    /// starts it and polls IsBusy until it finishes.
    /// </summary>
    private static readonly System.ComponentModel.BackgroundWorker secondPassWorker;
    /// <summary>
    /// Set by the completion handler and rethrown by RunSecondPass; reset to null before each run
    /// so an earlier run's error is not raised again.
    /// </summary>
    private static Exception secondPassError;

    /// <summary>
    /// The three worker events are wired once here, so every run reuses the same handlers.
    /// </summary>
    static ProjectConverter()
    {
        secondPassWorker = new System.ComponentModel.BackgroundWorker();
        secondPassWorker.WorkerReportsProgress = true;
        secondPassWorker.WorkerSupportsCancellation = true;
        secondPassWorker.DoWork += SecondPassWorker_DoWork;
        secondPassWorker.ProgressChanged += SecondPassWorker_ProgressChanged;
        secondPassWorker.RunWorkerCompleted += SecondPassWorker_RunWorkerCompleted;
    }

    /// <summary>
    /// Only an argument count of exactly two, after the optional skip, does anything. A folder in
    /// args[0] runs the full project conversion with args[1] as the output folder. A file in
    /// args[0] is converted alone and written to the path in args[1]. A path that is neither is
    /// ignored without any message.
    /// </summary>
    public static void ConvertFromCommandLine(string[] args, bool skipFirstArgument)
    {
        // A trailing options file is not a path to convert, so one argument fewer counts; the
        // source and output are still args[0] and args[1].
        int argumentCount;
        if (skipFirstArgument)
            argumentCount = args.Length - 1;
        else
            argumentCount = args.Length;
        // Example: three arguments with skipFirstArgument true count as two, and args[0] and
        // args[1] are still the paths used.
        if (argumentCount == 2)
        {
            if (Directory.Exists(args[0].Trim()))
            {
                string argPathToConvert = Path.GetFullPath(args[0].Trim());
                string argOutputDirectory = Path.GetFullPath(args[1].Trim());
                // The folders are set through the main form's properties because ConvertProject
                // reads its source and output folders from there.
                Program.MainForm.SourceFolder = argPathToConvert;
                Program.MainForm.OutputFolder = argOutputDirectory;
                // Passing true marks the run as command-line, which skips the omit-files dialog
                // and the completion message.
                ConvertProject(true);
            }
            else if (File.Exists(args[0].Trim()))
            {
                string argPathToConvert = Path.GetFullPath(args[0].Trim());

                string argOutputFile = Path.GetFullPath(args[1].Trim());

                // Relative paths met while converting this file resolve against the input file's
                // own folder.
                ConversionContext.CurrentDirectory = Path.GetDirectoryName(argPathToConvert);
                string fileText;
                FileUtility.ReadFile(argPathToConvert, out fileText);
                // The file's text is handed over through the form's InputText; after
                // FileConversion.Convert, the converted text is read back from OutputText and
                // saved.
                Program.MainForm.InputText = fileText;

                FileConversion.Convert(Path.GetFileName(argPathToConvert), Path.GetDirectoryName(argPathToConvert), false);

                FileUtility.SaveTextFile(argOutputFile, Program.MainForm.OutputText);
            }
        }
    }

    /// <summary>
    /// Every early return after the try begins still runs the finally, which clears
    /// App.IsConverting and re-enables the form.
    /// </summary>
    public static void ConvertProject(bool fromCommandLine)
    {
        // The status is cleared even when the re-entrancy check below returns.
        Program.MainForm.SetStatusPath("");

        // A second request while a conversion is running returns here without touching any state.
        // This includes a request raised while RunSecondPass pumps UI events.
        if (App.IsConverting)
            return;

        // Each validation failure prints to the console in console mode; otherwise it shows a
        // message box and focuses the field at fault.
        string argSource = Program.MainForm.SourceFolder;
        if (argSource.Length == 0)
        {
            if (Program.ConsoleMode)
                System.Console.WriteLine("A folder was not specified for the C++ source files.");
            else
            {
                Program.ShowError("Select a folder for the C++ source files.");
                Program.MainForm.FocusSourceFolder();
            }
            return;
        }
        else if (!Directory.Exists(argSource))
        {
            if (Program.ConsoleMode)
                System.Console.WriteLine("The C++ source folder specified could not be found.  The source specified was " + argSource + ".");
            else
            {
                Program.ShowError("The C++ source folder specified could not be found.");
                Program.MainForm.FocusSourceFolder();
            }
            return;
        }

        string argOutput = Program.MainForm.OutputFolder;

        // ValidateOutputFolder receives both folders and reports its own failure, so only the
        // focus is moved here.
        if (!FileUtility.ValidateOutputFolder(argOutput, argSource))
        {
            Program.MainForm.FocusOutputFolder();
            return;
        }

        // The controls are disabled and the busy indicator added before the try, so the finally's
        // re-enable and Remove always pair with them.
        if (!Program.ConsoleMode)
            Program.MainForm.ControlsEnabled = false;
        if (!Program.ConsoleMode)
            BusyIndicator.Add();
        try
		{
			// Set inside the try so that the finally always resets it.
			App.IsConverting = true;
            Program.MainForm.SetStatusPath(argOutput);

            // ProjectPaths and ConversionContext make the folders available to converter code
            // outside this class.
            ProjectPaths.OutputFolder = argOutput;
            ProjectPaths.SourceFolder = argSource;

            ConversionStatistics.Reset();

			// Files are gathered once per configured extension into a single list; for example,
			// extensions ".cpp" and ".h" produce the searches "*.cpp" and "*.h".
			List<string> sourceFiles = new List<string>();
			string[] extensions = Options.Project.SourceFileExtensions;
			for (int extensionIndex = 0; extensionIndex < extensions.Length; extensionIndex++)
			{
                FileUtility.GetFiles(argSource, "*" + extensions[extensionIndex], sourceFiles);
			}
			// An empty list ends the run here, and the finally still restores the form.
			if (sourceFiles.Count == 0)
            {
                if(Program.ConsoleMode)
                    System.Console.WriteLine("No C++ source files were found in the folder specified.  The source specified was " + argSource + ".");
                else
                {
                    Program.ShowError("No C++ source files were found in the folder specified.");
                    Program.MainForm.FocusSourceFolder();
                }
				return;
			}

			// Global conversion state is reset once per run, ahead of file selection and both
			// passes.
			ConversionState.ResetAll();

            bool cancelled;
            // files is passed by ref because the omit dialog can replace the list with the user's
            // selection.
            SelectFilesToConvert(argSource, ref sourceFiles, fromCommandLine, out cancelled);
            if (cancelled)
                return;

			// Results stay unavailable until a run finishes without stopping.
			Program.MainForm.ResultsAvailable = false;

			List<string> existingOutputFiles = new List<string>();
			// Records the output files that exist before anything is written, so
			// CleanUpOutputFolder can compare against them after the second pass.
			FileUtility.CollectFiles(argSource, argOutput, argSource, argOutput, existingOutputFiles);

            ConversionContext.SourceFolder = argSource;

			// gather the headers that are included by source files having the same base name
			List<string> sameNameIncludes = new List<string>();
			// Example: widget.cpp containing #include "Widget.h" adds "WIDGET". The same include
			// in gadget.cpp adds nothing because the base names differ. A name without a period,
			// such as <vector>, is skipped. Angle-bracket includes are skipped when only local
			// includes are processed.
			if (Options.Project.ProcessAllIncludes || Options.Project.ProcessLocalIncludesOnly)
			{
                foreach (string path in sourceFiles)
                {
                    if (!HeaderFiles.IsHeaderFile(path))
                    {
                        string fileText;
                        FileUtility.ReadFile(path, out fileText);
                        int includeIndex = -1;
                        // Each search starts one past the previous hit, so every directive is
                        // visited once; the continue statements below resume the scan from there.
                        while ((includeIndex = StringUtility.IndexOfDirective(fileText, "#include", includeIndex + 1, true)) > -1)
                        {
                            if (App.CancelRequested)
                                return;
                            int afterInclude = includeIndex + "#include".Length;
                            string includedFile;
                            // The first non-whitespace character after #include decides the form:
                            // '<' for system includes, '"' for quoted ones. Anything else, such as
                            // a macro name, is skipped.
                            char delimiter = StringUtility.NextNonWhitespaceChar(fileText, afterInclude);
                            if (delimiter == '<')
                            {
                                if (Options.Project.ProcessLocalIncludesOnly)
                                    continue;
                                int openIndex = fileText.IndexOf('<', afterInclude);
                                int closeIndex = fileText.IndexOf('>', openIndex + 1);
                                // An include with no closing delimiter is skipped rather than read
                                // to the end of the file.
                                if (closeIndex == -1)
                                    continue;
                                includedFile = fileText.Substring(openIndex + 1, closeIndex - openIndex - 1).Trim();
                            }
                            else if (delimiter == '"')
                            {
                                int openIndex = fileText.IndexOf('\"', afterInclude);
                                int closeIndex = fileText.IndexOf('\"', openIndex + 1);
                                if (closeIndex == -1)
                                    continue;
                                includedFile = fileText.Substring(openIndex + 1, closeIndex - openIndex - 1).Trim();
                            }
                            else
                                continue;

                            if (includedFile.IndexOf('.') > -1)
                            {
                                string includedBaseName, includedExtension;
                                HeaderFiles.SplitFileName(includedFile, out includedBaseName, out includedExtension);
                                string fileName = new FileInfo(path).Name;
                                int periodIndex = fileName.LastIndexOf('.');
                                if (periodIndex > -1)
                                {
                                    string baseName = fileName.Substring(0, periodIndex);
                                    // The base names are compared ignoring case, and the stored
                                    // name is upper-cased, so Widget.h and WIDGET.H produce the
                                    // same entry string.
                                    if (StringUtility.EqualsIgnoreCase(baseName, includedBaseName))
                                        sameNameIncludes.Add(includedBaseName.ToUpper());
                                }
                            }
                        }
                    }
                }
            }

			// FirstPass sets this when it meets C++/CLI input or a cancellation, and it blocks
			// every later step.
			bool stopped = false;

			// All of these are keyed by the full source path and shared by both first-pass calls,
			// the module merging and the second pass.
			Dictionary<string, Encoding> encodings = new Dictionary<string, Encoding>();
			Dictionary<string, string> firstPassCode = new Dictionary<string, string>();
			Dictionary<string, bool> memberFlags = new Dictionary<string, bool>();
            Dictionary<string, TypeDeclarations> typeDeclarations = new Dictionary<string, TypeDeclarations>();
			Dictionary<string, MacroDefinitions> macroDefinitions = new Dictionary<string, MacroDefinitions>();
			int lineCount = 0;

			// Source files are converted first and headers second. Both calls add into the same
			// dictionaries, and Dictionary.Add throws on a duplicate key, so each path may reach
			// only one call.
			FirstPass(argSource, sourceFiles, false, encodings, firstPassCode, memberFlags, ref lineCount, out stopped, sameNameIncludes, typeDeclarations, macroDefinitions);
			if (!stopped)
				FirstPass(argSource, sourceFiles, true, encodings, firstPassCode, memberFlags, ref lineCount, out stopped, sameNameIncludes, typeDeclarations, macroDefinitions);
			if (!stopped)
			{
                // moduleCode maps a module name to the preprocessed code of its primary interface
                // plus merged units. mergedCode buffers the replacement texts so firstPassCode
                // stays unchanged while its keys are enumerated.
                Dictionary<string, string> moduleCode = new Dictionary<string, string>();
                Dictionary<string, string> mergedCode = new Dictionary<string, string>();
                foreach (string filePath in firstPassCode.Keys)
                {
                    string code = firstPassCode[filePath];
                    // Only a file declaring a module, such as "export module Shapes;", is treated
                    // as a primary interface. Names containing ':' are partitions and are left for
                    // their primary to pull in.
                    int exportIndex = CodeSearch.IndexOfWord(code, "export module ");
                    if (exportIndex > -1)
                    {
                        int nameStart = exportIndex + "export module ".Length;
                        int semicolonIndex = code.IndexOf(';', nameStart);
                        if (semicolonIndex > -1)
                        {
                            string moduleName = code.Substring(nameStart, semicolonIndex - nameStart).Trim();
                            if (moduleName.IndexOf(':') <= -1 && Identifiers.IsValidIdentifier(moduleName))
                            {
                                // The normalization lets one search string match both "export
                                // import :Circle;" and "export import:Circle;".
                                code = code.Replace("export import:", "export import :");
                                int exportImportIndex = -1;
                                while ((exportImportIndex = CodeSearch.IndexOfWord(code, "export import :", exportImportIndex + 1)) > -1)
                                {
                                    // The partition name is the text between the colon and the
                                    // next semicolon, so "export import :Circle;" gives "Circle".
                                    int partitionStart = code.IndexOf(':', exportImportIndex) + 1;
                                    int partitionEnd = code.IndexOf(';', partitionStart);
                                    string partitionName = code.Substring(partitionStart, partitionEnd - partitionStart).Trim();
                                    if (Identifiers.IsValidIdentifier(partitionName))
                                    {
                                        foreach (string otherPath in firstPassCode.Keys)
                                        {
                                            if (otherPath != filePath)
                                            {
                                                // Files already marked "ignore" have been absorbed
                                                // by some primary and are not merged again.
                                                if (!mergedCode.ContainsKey(otherPath) || mergedCode[otherPath] != "ignore")
                                                {
                                                    string otherCode = firstPassCode[otherPath];
                                                    // Looks for "export module Shapes:Circle" in the
                                                    // other file. It counts only when the next
                                                    // non-whitespace character is ';' and only
                                                    // whitespace comes before it on its line.
                                                    int declarationIndex = CodeSearch.IndexOfWord(otherCode, "export module " + moduleName + ":" + partitionName);
                                                    if (declarationIndex > -1)
                                                    {
                                                        int afterDeclaration = declarationIndex + ("export module " + moduleName + ":" + partitionName).Length;
                                                        if (StringUtility.NextNonWhitespaceChar(otherCode, afterDeclaration) == ';')
                                                        {
                                                            // A declaration at index 0 needs no line check.
                                                            // Otherwise the text from the previous CRLF, or from
                                                            // the start of the file when there is none, up to
                                                            // the declaration must be blank, so a match after
                                                            // other text on that line is rejected.
                                                            if (declarationIndex > 0)
                                                            {
                                                                int lineBreakIndex = CodeSearch.LastIndexOf(otherCode, "\r\n", declarationIndex);
                                                                if (lineBreakIndex == -1)
                                                                {
                                                                    if (otherCode.Substring(0, declarationIndex).Trim().Length > 0)
                                                                        continue;
                                                                }
                                                                else
                                                                {
                                                                    int lineStart = lineBreakIndex + "\r\n".Length;
                                                                    if (otherCode.Substring(lineStart, declarationIndex - lineStart).Trim().Length > 0)
                                                                        continue;
                                                                }
                                                            }

                                                            int declarationEnd = otherCode.IndexOf(';', afterDeclaration);
                                                            // Everything after the partition's declaration
                                                            // semicolon is appended to the primary after a blank
                                                            // line. For example, "export module
                                                            // Shapes:Circle;\r\nclass Circle {};" contributes
                                                            // "class Circle {};".
                                                            code = code + "\r\n\r\n" + otherCode.Substring(declarationEnd + 1).TrimStart();

                                                            // mergedCode holds the primary's growing text. The
                                                            // partition file's entry becomes "ignore" unless it
                                                            // already has one, and the search for this import
                                                            // stops at the first matching file.
                                                            if (mergedCode.ContainsKey(filePath))
                                                                mergedCode[filePath] = code;
                                                            else
                                                                mergedCode.Add(filePath, code);
                                                            if (mergedCode.ContainsKey(otherPath))
                                                                break;
                                                            mergedCode.Add(otherPath, "ignore");
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The same merge for non-exported partition imports: "import
                                // :Detail;" matches a file that declares "module Shapes:Detail;".
                                code = code.Replace("import:", "import :");
                                int importIndex = -1;
                                while ((importIndex = CodeSearch.IndexOfWord(code, "import :", importIndex + 1)) > -1)
                                {
                                    int partitionStart = code.IndexOf(':', importIndex) + 1;
                                    int partitionEnd = code.IndexOf(';', partitionStart);
                                    string partitionName = code.Substring(partitionStart, partitionEnd - partitionStart).Trim();
                                    if (Identifiers.IsValidIdentifier(partitionName))
                                    {
                                        foreach (string otherPath in firstPassCode.Keys)
                                        {
                                            if (otherPath != filePath)
                                            {
                                                if (!mergedCode.ContainsKey(otherPath) || mergedCode[otherPath] != "ignore")
                                                {
                                                    string otherCode = firstPassCode[otherPath];
                                                    int declarationIndex = CodeSearch.IndexOfWord(otherCode, "module " + moduleName + ":" + partitionName);
                                                    if (declarationIndex > -1)
                                                    {
                                                        int afterDeclaration = declarationIndex + ("module " + moduleName + ":" + partitionName).Length;
                                                        if (StringUtility.NextNonWhitespaceChar(otherCode, afterDeclaration) == ';')
                                                        {
                                                            if (declarationIndex > 0)
                                                            {
                                                                int lineBreakIndex = CodeSearch.LastIndexOf(otherCode, "\r\n", declarationIndex);
                                                                if (lineBreakIndex == -1)
                                                                {
                                                                    if (otherCode.Substring(0, declarationIndex).Trim().Length > 0)
                                                                        continue;
                                                                }
                                                                else
                                                                {
                                                                    int lineStart = lineBreakIndex + "\r\n".Length;
                                                                    if (otherCode.Substring(lineStart, declarationIndex - lineStart).Trim().Length > 0)
                                                                        continue;
                                                                }
                                                            }

                                                            int declarationEnd = otherCode.IndexOf(';', afterDeclaration);
                                                            code = code + "\r\n\r\n" + otherCode.Substring(declarationEnd + 1).TrimStart();

                                                            if (mergedCode.ContainsKey(filePath))
                                                                mergedCode[filePath] = code;
                                                            else
                                                                mergedCode.Add(filePath, code);
                                                            if (mergedCode.ContainsKey(otherPath))
                                                                break;
                                                            mergedCode.Add(otherPath, "ignore");
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Implementation units declaring "module Shapes;" are appended
                                // with the same line checks. There is no break here, so every
                                // matching file is merged.
                                foreach (string otherPath in firstPassCode.Keys)
                                {
                                    if (otherPath != filePath)
                                    {
                                        if (!mergedCode.ContainsKey(otherPath) || mergedCode[otherPath] != "ignore")
                                        {
                                            string otherCode = firstPassCode[otherPath];
                                            int declarationIndex = CodeSearch.IndexOfWord(otherCode, "module " + moduleName);
                                            if (declarationIndex > -1)
                                            {
                                                int afterDeclaration = declarationIndex + ("module " + moduleName).Length;
                                                if (StringUtility.NextNonWhitespaceChar(otherCode, afterDeclaration) == ';')
                                                {
                                                    if (declarationIndex > 0)
                                                    {
                                                        int lineBreakIndex = CodeSearch.LastIndexOf(otherCode, "\r\n", declarationIndex);
                                                        if (lineBreakIndex == -1)
                                                        {
                                                            if (otherCode.Substring(0, declarationIndex).Trim().Length > 0)
                                                                continue;
                                                        }
                                                        else
                                                        {
                                                            int lineStart = lineBreakIndex + "\r\n".Length;
                                                            if (otherCode.Substring(lineStart, declarationIndex - lineStart).Trim().Length > 0)
                                                                continue;
                                                        }
                                                    }

                                                    int declarationEnd = otherCode.IndexOf(';', afterDeclaration);
                                                    code = code + "\r\n\r\n" + otherCode.Substring(declarationEnd + 1).TrimStart();

                                                    if (mergedCode.ContainsKey(filePath))
                                                        mergedCode[filePath] = code;
                                                    else
                                                        mergedCode.Add(filePath, code);
                                                    // An existing entry for the other file, such as its
                                                    // own merged module text, is left as it is.
                                                    if (!mergedCode.ContainsKey(otherPath))
                                                        mergedCode.Add(otherPath, "ignore");
                                                }
                                            }
                                        }
                                    }
                                }

                                string moduleFileName = Path.GetFileName(filePath);
                                // Preprocessed under the module file's own name; this result is
                                // what second-pass files receive when they import the module.
                                code = CodeTransformer.Preprocess(code, false, moduleFileName);
                                if (App.CancelRequested)
                                    return;

                                // Add throws if two files export the same module name.
                                moduleCode.Add(moduleName, code);
                            }
                        }
                    }
                }

                // Applies the buffered texts after the enumeration ends: primaries get their
                // merged code, and absorbed files get the text "ignore".
                foreach (string mergedPath in mergedCode.Keys)
				    firstPassCode[mergedPath] = mergedCode[mergedPath];

				// From the caller's side this call is synchronous. In the GUI it pumps events
				// until the worker finishes and rethrows any worker exception here.
				RunSecondPass(argSource, argOutput, firstPassCode, memberFlags, encodings, typeDeclarations, macroDefinitions, moduleCode);

                // Runs only when both first passes finished; existingOutputFiles is the snapshot
                // taken before any output was written.
                FileUtility.CleanUpOutputFolder(argOutput, existingOutputFiles);
			}

			// A cancellation in either pass ends up here; the message is shown and the finally
			// restores the form.
			if (App.CancelRequested)
			{
				Program.ShowMessage("The conversion was cancelled.");
				return;
			}

			// Complete runs even when a first pass stopped.
			FileConversion.Complete();

			if (!stopped)
			{
                int errorCount, warningCount, noteCount;
				ConversionStatistics.GetCounts(out errorCount, out warningCount, out noteCount);
				// History is saved only for runs that were not stopped, together with their error,
				// warning and note counts.
				ConverterSettings.SaveConversionHistory(argSource, argOutput, errorCount, warningCount, noteCount);
				if (Options.General.CopyOtherFiles)
				{
					// copy over the other files that were not converted but should be copied to the converted project folders
					List<string> allFiles = new List<string>();
					// Every file under the source folder that was not in the conversion list is
					// copied, except project, solution, filter and user settings files, which are
					// excluded by extension.
					FileUtility.GetFiles(argSource, "*.*", allFiles);
					for (int fileIndex = 0; fileIndex < allFiles.Count; fileIndex++)
					{
						string filename = allFiles[fileIndex];
						if (!FileUtility.ContainsPath(sourceFiles, filename))
						{
							FileInfo fileInfo = new FileInfo(filename);
                            if (!StringUtility.EqualsIgnoreCase(fileInfo.Extension, ".vcxproj") && !StringUtility.EqualsIgnoreCase(fileInfo.Extension, ".sln") && !StringUtility.EqualsIgnoreCase(fileInfo.Extension, ".suo") && !StringUtility.EqualsIgnoreCase(fileInfo.Extension, ".user") && !StringUtility.EqualsIgnoreCase(fileInfo.Extension, ".filters"))
							{
                                string convertedPath = StringUtility.MapToOutputPath(filename, argSource, argOutput, false, true, true);
							    // Mapping returns the same path when the output folder is the
							    // source folder; copying is skipped then, so no file is copied
							    // onto itself.
							    if (!StringUtility.EqualsIgnoreCase(convertedPath, allFiles[fileIndex]))
							    {
								    FileInfo convertedFileInfo = new FileInfo(convertedPath);
								    convertedFileInfo.Directory.Create();
                                    FileUtility.CopyFile(filename, convertedPath);
							    }
                            }
						}
					}
				}
			}

			// Console runs print the statistics and finish here, skipping the form updates below.
			if (Program.ConsoleMode)
			{
				System.Console.WriteLine(ConversionStatistics.Summary);
                Program.FinishConsoleRun();
                return;
			}

			// Command-line runs in the GUI skip the completion message and OnConversionFinished.
			if (!fromCommandLine)
			{
				if (!stopped)
					Program.ShowMessage("The converted source code files have been saved.");
				Program.MainForm.OnConversionFinished();
			}
			if (!stopped)
				Program.MainForm.ResultsAvailable = true;

            // Exits the application after a run that reaches this point, whether or not a first
            // pass stopped.
            if (App.CloseAfterConversion)
                App.Exit();
		}
		finally
		{
			// Runs on every exit path, including the early returns above and exceptions from
			// either pass.
			App.IsConverting = false;
			if (!Program.ConsoleMode)
                BusyIndicator.Remove();
			if (!Program.ConsoleMode)
				Program.MainForm.ControlsEnabled = true;
		}
	}

	/// <summary>
	/// Converts only the non-header files when headersPass is false, or only the header files when
	/// it is true, storing each result under its path. A header is skipped when
	/// HeaderFiles.IsConverted is true for the result of GetSourceFile. stopped is set, and the
	/// method returns at once, on C++/CLI input or a cancellation.
	/// </summary>
	private static void FirstPass(string sourceFolder, List<string> files, bool headersPass, Dictionary<string, Encoding> encodings, Dictionary<string, string> convertedCode, Dictionary<string, bool> memberFlags, ref int lineCount, out bool stopped, List<string> sameNameIncludes, Dictionary<string, TypeDeclarations> typeDeclarations, Dictionary<string, MacroDefinitions> macroDefinitions)
	{
        stopped = false;

		if (Program.ConsoleMode)
			System.Console.WriteLine("First pass...");
		try
		{
			// The progress maximum counts every file, including those this pass skips, because
			// progress is reported by position in the whole list.
			Program.MainForm.StartProgress(files.Count);

			for (int argPathIndex = 0; argPathIndex < files.Count; argPathIndex++)
			{
				string argPath = files[argPathIndex];

				if (HeaderFiles.IsHeaderFile(argPath))
                {
					if (!headersPass)
						continue;
					string sourceFile;
					if (HeaderFiles.IsConverted(HeaderFiles.GetSourceFile(argPath, out sourceFile)))
						continue;
				}
				else if (headersPass)
					continue;

				// Reports the 1-based position in the whole list.
				Program.MainForm.ReportFileProgress(argPath, argPathIndex + 1);

				string fileText;
				Encoding fileEncoding;
                // The detected encoding is recorded so SaveConvertedFile writes the output in the
                // same encoding.
                FileUtility.ReadFile(argPath, out fileText, out fileEncoding);
                encodings.Add(argPath, fileEncoding);
				
				FileInfo fileInfo = new FileInfo(argPath);
				// Relative includes in this file resolve against its own folder.
				ConversionContext.CurrentDirectory = fileInfo.DirectoryName;
				string fileName = fileInfo.Name;
				bool memberFlag = false;

				// For VB targets, the comment token is switched to the source token while
				// ConvertFirstPass runs and switched back afterwards.
				if (App.TargetIsVB)
					App.CommentToken = App.SourceCommentToken;
				string cliLine;
                // C++/CLI stops the whole run, and the line that revealed it is shown.
                if (CodeTransformer.IsCppCli(fileText, out cliLine))
				{
					Program.ShowError(Program.MainForm, "C++/CLI code is not handled by this converter.\r\n\r\nC++/CLI is indicated by the line: \r\n\t" + cliLine);
					stopped = true;
					return;
				}

                // Each file gets its own type and macro containers, registered under its path
                // before ConvertFirstPass receives them; the second pass looks them up by the same
                // path.
                TypeDeclarations fileTypes = new TypeDeclarations();
                typeDeclarations.Add(argPath, fileTypes);
                MacroDefinitions fileMacros = new MacroDefinitions();
                macroDefinitions.Add(argPath, fileMacros);

                int fileLineCount;
                // memberFlag is passed by ref, and whatever ConvertFirstPass leaves in it is
                // stored with the file.
                string converted = CodeTransformer.ConvertFirstPass(fileText, out fileLineCount, false, false, fileName, sourceFolder, ref memberFlag, sameNameIncludes, fileTypes, fileMacros);

				if (App.TargetIsVB)
					App.CommentToken = App.TargetCommentToken;

				// Checked after the token is restored, so the VB comment token is back to the
				// target value when a cancellation stops the pass.
				if (App.CancelRequested)
				{
					stopped = true;
					return;
				}

				lineCount = lineCount + fileLineCount;

				// Files whose conversion is blank are left out, so the second pass never processes
				// them, although their type and macro entries remain.
				if (converted.Trim().Length > 0)
                {
					convertedCode.Add(argPath, converted);
					memberFlags.Add(argPath, memberFlag);
				}
			}
		}
		finally
		{
			// Progress is ended in the GUI even when the pass stops or throws.
			if (!Program.ConsoleMode)
				Program.MainForm.EndProgress();
		}
	}

	/// <summary>
	/// Three kinds of report share this handler. An int UserState sets the progress maximum; a
	/// percentage of -1 with a string sets the caption; any other report shows a file path at that
	/// 1-based index. The int test comes first, so ReportProgress(-1, count) sets the maximum, not
	/// the caption.
	/// </summary>
	private static void SecondPassWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
	{
		if (e.UserState is int)
		{
			Program.MainForm.SetProgressMaximum((int)e.UserState);
			return;
		}
		if (e.ProgressPercentage == -1)
		{
			Program.MainForm.SetProgressCaption((string)e.UserState);
			return;
		}
        Program.MainForm.ReportFileProgress((string)e.UserState, e.ProgressPercentage);
	}

	private static void SecondPassWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{
		// Raised after DoWork ends; a null Error means the pass succeeded.
		secondPassError = e.Error;
	}

	/// <summary>
	/// Runs the second pass over every first-pass result, then writes globals, define constants and
	/// helper classes, and finalizes the output. In the GUI it runs on the worker; in console mode
	/// RunSecondPass calls it directly with a null sender. A cancellation returns at once and skips
	/// the later output steps.
	/// </summary>
	private static void SecondPassWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
	{
		ProjectConverter.SecondPassArgs args = e.Argument as ProjectConverter.SecondPassArgs;

        // Reset once per run, before any file is processed.
        OutputFinalizer.Reset();

		// processedConvertedCppCodeFiles is passed on to package saving for Java targets and
		// helper classes. convertedFilePaths records output paths so extension clashes can be
		// detected.
		List<string> processedConvertedCppCodeFiles = new List<string>();
		List<string> convertedFilePaths = new List<string>();

		if (!Program.ConsoleMode)
			secondPassWorker.ReportProgress(-1, args.FirstPassCode.Count);

		int passNumber = 2;
		int fileIndex = -1;
		if (Program.ConsoleMode)
            System.Console.WriteLine(TextHelper.Ordinal(passNumber) + " pass...");
		else
			secondPassWorker.ReportProgress(-1, TextHelper.Ordinal(passNumber) + " pass:");
		// The keys include files absorbed into modules, whose code is the text "ignore".
		foreach (string argPath1stPass in args.FirstPassCode.Keys)
		{
			fileIndex++;

			if (!Program.ConsoleMode)
				secondPassWorker.ReportProgress(fileIndex + 1, argPath1stPass);

			// File-level state is reset so nothing carries over from the previous file.
			ConversionState.ResetFile();

			string fileName = System.IO.Path.GetFileName(argPath1stPass);

			string code = CodeTransformer.Preprocess(args.FirstPassCode[argPath1stPass], false, fileName);
			if (App.CancelRequested)
				return;

            bool memberFlag;
            // A missing flag defaults to false.
            if (args.MemberFlags.ContainsKey(argPath1stPass))
                memberFlag = args.MemberFlags[argPath1stPass];
            else
				memberFlag = false;

            string importKeyword;
			// At this stage, Java and script targets show module imports as "@import "; other
			// targets show them as "import ".
			if (App.TargetIsJava || App.TargetIsScript)
				importKeyword = "@import ";
			else
				importKeyword = "import ";
			string importedModuleCode = "";
			int importIndex = -1;
			// Example: a line "import Shapes;" gives moduleName "Shapes", and if moduleCode holds
			// Shapes its code is appended. Imports not at the start of a line are skipped, names
			// containing '<' or invalid identifiers are ignored, and a keyword with no later
			// semicolon ends the scan.
			while ((importIndex = CodeSearch.IndexOfWord(code, importKeyword, importIndex + 1)) > -1)
			{
				if (importIndex > 0)
				{
					int lineBreakIndex = CodeSearch.LastIndexOf(code, "\r\n", importIndex);
					if (lineBreakIndex == -1)
					{
						if (code.Substring(0, importIndex).Trim().Length > 0)
							continue;
					}
					else
					{
						int lineStart = lineBreakIndex + "\r\n".Length;
						if (code.Substring(lineStart, importIndex - lineStart).Trim().Length > 0)
							continue;
					}
				}

				int nameStart = importIndex + importKeyword.Length;
				int semicolonIndex = code.IndexOf(';', nameStart);
				if (semicolonIndex == -1)
					break;
				string moduleName = code.Substring(nameStart, semicolonIndex - nameStart).Trim();
				if (!CodeSearch.Contains(moduleName, '<') && Identifiers.IsValidIdentifier(moduleName))
				{
                    if (args.ModuleCode.ContainsKey(moduleName))
                        importedModuleCode = importedModuleCode + "\r\n" + args.ModuleCode[moduleName];
				}
			}
			if (importedModuleCode.Length > 0)
				code = "Dorbevo Process Only Start\r\n" + importedModuleCode + "\r\nDorbevo Process Only End\r\n" + code;

			// The four collection passes run in a fixed order: types and static members, base
			// classes, members, then base-class members. Only the members pass receives
			// memberFlag.
			SymbolCollector.Collect(code, SymbolPass.TypesAndStaticMembers, false, false, fileName);
			if (App.CancelRequested)
				return;
			SymbolCollector.Collect(code, SymbolPass.BaseClasses, false, false, fileName);
			if (App.CancelRequested)
				return;
			SymbolCollector.Collect(code, SymbolPass.Members, false, memberFlag, fileName);
			if (App.CancelRequested)
				return;
			SymbolCollector.Collect(code, SymbolPass.BaseClassMembers, false, false, fileName);
			if (App.CancelRequested)
				return;

            TypeDeclarations fileTypes;
            // null when the first pass recorded no entry for this path.
            if (args.TypeDeclarations.ContainsKey(argPath1stPass))
                fileTypes = args.TypeDeclarations[argPath1stPass];
            else
				fileTypes = null;

            MacroDefinitions fileMacros;
            if (args.MacroDefinitions.ContainsKey(argPath1stPass))
                fileMacros = args.MacroDefinitions[argPath1stPass];
            else
				fileMacros = null;

            code = SecondPassConverter.Convert(code, false, false, null, false, memberFlag, fileName, fileTypes, fileMacros);
			if (App.CancelRequested)
				return;

			// Leading line breaks are trimmed, and a blank result writes no file.
			code = SecondPassConverter.FormatOutput(code, fileName, false).TrimStart('\n', '\r');

			if (code.Trim().Length > 0)
			{
				if (App.TargetIsJava)
					SaveConvertedFile(code, args.SourceFolder, argPath1stPass, args.OutputFolder, args.Encodings, convertedFilePaths, processedConvertedCppCodeFiles);
				else
					SaveConvertedFile(code, args.SourceFolder, argPath1stPass, args.OutputFolder, args.Encodings, convertedFilePaths);
			}

			if (App.CancelRequested)
				return;
		}

        // Clears the dictionary shared by reference with ConvertProject, dropping the first-pass
        // texts once every file has been written.
        args.FirstPassCode.Clear();

        // One ConversionGlobals file is written for each collected namespace.
        if (GlobalsCollector.HasGlobals)
        {
            foreach (string nameSpace in GlobalsCollector.Namespaces)
		    {
                string globalsCode = SecondPassConverter.FormatOutput(GlobalsCollector.GetGlobalsCode(nameSpace, false), "ConversionGlobals", false).TrimStart('\n', '\r');

                ImportCollector importCollector = new ImportCollector();

                string[] globalsLines = StringUtility.SplitLines(globalsCode);
			    string convertedAdditionalIncludes = null;
			    StringBuilder convertedFileBuilder = new StringBuilder();
			    for (int lineIndex = 0; lineIndex < globalsLines.Length; lineIndex++)
			    {
                    string convertedFileLine = globalsLines[lineIndex].TrimEnd('\r');

				    // Non-empty lines that do not start with the target comment token pass through
				    // ImportCollector, which may rewrite the line in place.
				    if (convertedFileLine.Length > 0 && !StringUtility.StartsWithToken(convertedFileLine, 0, App.TargetCommentToken, true, true, true))
				    {
                        importCollector.ProcessLine(ref convertedFileLine);
                    }

				    // The lines are rejoined with CRLF, with no trailing line break.
				    if (lineIndex > 0)
					    convertedFileBuilder.Append("\r\n" + convertedFileLine);
				    else
					    convertedFileBuilder.Append(convertedFileLine);
			    }

                // Collected imports go at the top, followed by a blank line.
                convertedAdditionalIncludes = importCollector.GetImports(convertedFileBuilder);
			    if (convertedAdditionalIncludes.Length > 0)
				    convertedFileBuilder.Insert(0, convertedAdditionalIncludes + "\r\n\r\n");

                string globalsPath;
                // Example: namespace "Geometry" with extension ".cs" writes
                // out\Geometry\ConversionGlobals.cs, while the empty namespace writes
                // out\ConversionGlobals.cs.
                if (nameSpace.Length == 0)
                    globalsPath = args.OutputFolder + System.IO.Path.DirectorySeparatorChar + "ConversionGlobals" + App.TargetFileExtension;
                else
                    globalsPath = args.OutputFolder + System.IO.Path.DirectorySeparatorChar + nameSpace + System.IO.Path.DirectorySeparatorChar + "ConversionGlobals" + App.TargetFileExtension;

                FileUtility.WriteFile(globalsPath, convertedFileBuilder.ToString(), new System.Text.UTF8Encoding(FileUtility.UseByteOrderMark));
            }
        }

		// The file is written only when there is define code.
		string convertedDefineConstantsFile = DefineConstants.Code;
		if (convertedDefineConstantsFile.Length > 0)
		{
            string defineConstantsPath = args.OutputFolder + System.IO.Path.DirectorySeparatorChar + "DefineConstants" + App.TargetFileExtension;

            convertedDefineConstantsFile = SecondPassConverter.FormatOutput(convertedDefineConstantsFile, "DefineConstants", false).TrimStart('\n', '\r');

			// Java targets get UTF-8 with the byte order mark setting from
			// FileUtility.UseByteOrderMark; other targets get Encoding.UTF8.
			if (App.TargetIsJava)
                FileUtility.WriteFile(defineConstantsPath, convertedDefineConstantsFile, new System.Text.UTF8Encoding(FileUtility.UseByteOrderMark));
			else
                FileUtility.WriteFile(defineConstantsPath, convertedDefineConstantsFile, System.Text.Encoding.UTF8);
		}

		// Script targets get no helper class files.
		if (!App.TargetIsScript)
		{
			foreach (string helperClass in HelperClasses.Names)
			{
				// Example: "Utils.StringHelper" for C# gives "namespace Utils" and "{", then an
				// indented "public class StringHelper" with its braces and a closing "}". Java
				// gets "package Utils;" with no indent. A name with no period gets no namespace
				// wrapper.
				int periodIndex = helperClass.LastIndexOf('.');
				string className;
				string namespaceName;
				string convertedCode = "";
				string indent = "";
				if (periodIndex > -1)
				{
					className = helperClass.Substring(periodIndex + 1);
					namespaceName = helperClass.Substring(0, periodIndex);
					if (App.TargetIsJava)
						convertedCode += "package " + namespaceName + ";";
					else if (App.TargetIsCSharp || App.TargetIsBraceLanguage)
					{
						convertedCode += "namespace " + namespaceName;
						convertedCode += "\r\n{";
						indent = TextHelper.Indent;
					}
					else if (App.TargetIsVB)
					{
						convertedCode += "Namespace " + namespaceName;
						indent = TextHelper.Indent;
					}
					convertedCode += "\r\n";
				}
				else
				{
					className = helperClass;
					namespaceName = "";
				}

				if (App.TargetIsVB)
					convertedCode += "\r\n" + indent + "Public Class " + className;
				else
				{
					convertedCode += "\r\n" + indent + "public class " + className;
					convertedCode += "\r\n" + indent + "{";
				}

                HelperClasses.AppendMembers(ref convertedCode, helperClass, indent);

				if (App.TargetIsVB)
					convertedCode += "\r\n" + indent + "End Class";
				else
					convertedCode += "\r\n" + indent + "}";

				if (namespaceName.Length > 0)
				{
					if (App.TargetIsCSharp || App.TargetIsBraceLanguage)
						convertedCode += "\r\n}";
					else if (App.TargetIsVB)
						convertedCode += "\r\nEnd Namespace";
				}

                // The helper path is built under the source folder as if it were a source file, so
                // SaveConvertedFile maps it into the output folder; it has no recorded encoding
                // and gets UTF-8.
                string helperClassPath = args.SourceFolder + System.IO.Path.DirectorySeparatorChar + helperClass + App.TargetFileExtension;
                string formattedCode = SecondPassConverter.FormatOutput(convertedCode, "", false).TrimStart('\n', '\r');
                SaveConvertedFile(formattedCode, args.SourceFolder, helperClassPath, args.OutputFolder, args.Encodings, convertedFilePaths, processedConvertedCppCodeFiles);

				if (App.CancelRequested)
					return;
			}

            // Cleared so the next run starts without this run's helper classes.
            HelperClasses.Clear();
		}

        // Package folders are cleaned only when both package options are on.
        if (Options.Packages.UsePackages && Options.Packages.CleanPackageFolders)
            FileUtility.CleanUpOutputFolder(args.OutputFolder);

		string helperFolder;
		// Final output goes into the helper package folder when a helper package name is set,
		// otherwise into the output folder itself.
		if (App.HelperClassPackageName.Length > 0)
            helperFolder = args.OutputFolder + System.IO.Path.DirectorySeparatorChar + PackageWriter.HelperFolderName;
		else
            helperFolder = args.OutputFolder;
		// Written after all converted files, globals and helper classes.
		OutputFinalizer.Write(helperFolder);
	}

	/// <summary>
	/// Bundles the first-pass results into SecondPassArgs and runs the second pass, returning only
	/// once it is done.
	/// </summary>
	private static void RunSecondPass(string sourceFolder, string outputFolder, Dictionary<string, string> firstPassCode, Dictionary<string, bool> memberFlags, Dictionary<string, Encoding> encodings, Dictionary<string, TypeDeclarations> typeDeclarations, Dictionary<string, MacroDefinitions> macroDefinitions, Dictionary<string, string> moduleCode)
	{
		try
		{
			if (!Program.ConsoleMode)
				Program.MainForm.StartProgress(firstPassCode.Count);
			ProjectConverter.SecondPassArgs argSecondPassWorker_DoWork_args = new ProjectConverter.SecondPassArgs(sourceFolder, outputFolder, firstPassCode, memberFlags, encodings, typeDeclarations, macroDefinitions, moduleCode);
			if (Program.ConsoleMode)
				SecondPassWorker_DoWork(null, new System.ComponentModel.DoWorkEventArgs(argSecondPassWorker_DoWork_args));
			else
			{
				secondPassError = null;
				// The loop keeps the window responsive and lets ProgressChanged and
				// RunWorkerCompleted run on this thread while the worker is busy.
				secondPassWorker.RunWorkerAsync(argSecondPassWorker_DoWork_args);
				while (secondPassWorker.IsBusy)
					System.Windows.Forms.Application.DoEvents();
				// Rethrowing through ExceptionDispatchInfo keeps the worker exception's original
				// stack trace and raises it in ConvertProject.
				if (secondPassError != null)
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(secondPassError).Throw();
			}
		}
		finally
		{
			// Progress is ended even when the worker's exception is rethrown.
			if (!Program.ConsoleMode)
				Program.MainForm.EndProgress();
		}
	}

	/// <summary>
	/// Writes one converted file in its source's encoding, or in UTF-8 when none was recorded. With
	/// packages, PackageWriter decides through saveFile whether the file is also written at the
	/// mapped path. Without packages, the mapped path gets the target extension before writing.
	/// </summary>
	private static void SaveConvertedFile(string convertedCode, string sourceFolder, string sourcePath, string outputFolder, Dictionary<string, Encoding> encodings, List<string> convertedFilePaths, List<string> processedFiles = null)
	{
		Encoding encoding;
		if (encodings.ContainsKey(sourcePath))
			encoding = encodings[sourcePath];
		else
			encoding = new System.Text.UTF8Encoding(FileUtility.UseByteOrderMark);

		if (Options.Packages.UsePackages)
		{
            string convertedPath = StringUtility.MapToOutputPath(sourcePath, sourceFolder, outputFolder, false, true, true);
			// change the file extension to the target file extension
			int periodIndex = convertedPath.LastIndexOf('.');
            // Example: out\src\widget.cpp becomes out\src\widget.java for the extension ".java".
            convertedPath = convertedPath.Substring(0, periodIndex) + App.TargetFileExtension;
			string currentDir = System.IO.Path.GetDirectoryName(sourcePath);
            // The trailing separator maps the folder itself, which gives the output directory
            // passed to PackageWriter.
            string convertedDir = StringUtility.MapToOutputPath(currentDir + System.IO.Path.DirectorySeparatorChar, sourceFolder, outputFolder, false, true, true);

            bool saveFile;
            PackageWriter.SaveInPackage(convertedCode, convertedDir, outputFolder, processedFiles, encoding, out saveFile);
			if (saveFile)
			{
                FileUtility.WriteFile(convertedPath, convertedCode, encoding);
			}
		}
		else
		{
            string convertedPath = StringUtility.MapToOutputPath(sourcePath, sourceFolder, outputFolder, false, true, true);
			// The path is adjusted before it is recorded, so a later file with the same base name
			// gets a distinct path.
			AdjustConvertedFileExtension(ref convertedPath, convertedFilePaths);
            convertedFilePaths.Add(convertedPath);
			// Save the file using the appropriate character encoding
            FileUtility.WriteFile(convertedPath, convertedCode, encoding);
		}
	}

    /// <summary>
    /// For each entry in itemsToRemove, List.Remove drops the first equal string in list. String
    /// equality is ordinal and case-sensitive, so paths that differ only in case remain.
    /// </summary>
    public static void RemoveItems(List<string> list, List<string> itemsToRemove)
    {
        // Remove any existing items that are also in the list of items to remove
        foreach (string item in itemsToRemove)
        {
            if (list.Contains(item))
            {
                list.Remove(item);
            }
        }
    }

	/// <summary>
	/// Removes previously omitted files, lets the user revise the choice in the GUI, saves that
	/// choice, and registers omitted headers with HeaderFiles.
	/// </summary>
	private static void SelectFilesToConvert(string sourceFolder, ref List<string> files, bool fromCommandLine, out bool cancelled)
	{
        cancelled = false;

		//restore the list of file paths to omit that was prior saved to file
        List<string> filesToOmit = ConverterSettings.LoadOmittedFiles(sourceFolder);

        RemoveItems(files, filesToOmit);

        // Console and command-line runs reuse the saved omit list without asking.
        if (!Program.ConsoleMode && !fromCommandLine)
        {
			// ask the user which files that should not be converted
            using (OmitFilesForm omitFilesForm = new OmitFilesForm(sourceFolder, files, filesToOmit))
            {
                omitFilesForm.ShowDialog(Program.MainForm);
                if (omitFilesForm.Accepted)
                {
                    files = omitFilesForm.FilesToConvert;
                    filesToOmit = omitFilesForm.FilesToOmit;
                }

				// save the list of file paths to omit to a file for later use
				ConverterSettings.SaveOmittedFiles(sourceFolder, filesToOmit);

                // A dismissed dialog writes the loaded list back unchanged and cancels the run.
                if (!omitFilesForm.Accepted)
                {
                    cancelled = true;
                    return;
                }
            }
        }

		// register the omitted header files
        foreach (string omitted in filesToOmit)
        {
            if (HeaderFiles.IsHeaderFile(omitted))
            {
                int lastSeparator = omitted.LastIndexOf(Path.DirectorySeparatorChar);
                if (lastSeparator > -1)
                    HeaderFiles.AddOmittedHeader(omitted.Substring(lastSeparator + 1).Trim());
            }
        }
    }

	/// <summary>
	/// Example with target ".cs": out\a.cpp becomes out\a.cs, and if out\a.cs is already taken,
	/// out\a.h becomes out\a.h.cs. A path with no period is left unchanged.
	/// </summary>
	private static void AdjustConvertedFileExtension(ref string convertedPath, List<string> convertedFilePaths)
	{
		// replace the file extension, or append it if the replaced path is already in use
		int periodIndex = convertedPath.LastIndexOf('.');
		if (periodIndex > -1)
		{
            string newPath = convertedPath.Substring(0, periodIndex) + App.TargetFileExtension;
			if (convertedFilePaths.Contains(newPath))
                convertedPath += App.TargetFileExtension;
			else
                convertedPath = newPath;
		}
	}

    /// <summary>
    /// Carries the second pass's inputs through DoWorkEventArgs.Argument. The fields are readonly,
    /// but the dictionaries are the same instances ConvertProject built, so changes the second pass
    /// makes, such as clearing FirstPassCode, are visible there.
    /// </summary>
    private class SecondPassArgs
    {
        public readonly string SourceFolder;
        public readonly string OutputFolder;
        public readonly Dictionary<string, string> FirstPassCode;
        public readonly Dictionary<string, bool> MemberFlags;
        public readonly Dictionary<string, Encoding> Encodings;
        public readonly Dictionary<string, TypeDeclarations> TypeDeclarations;
        public readonly Dictionary<string, MacroDefinitions> MacroDefinitions;
        public readonly Dictionary<string, string> ModuleCode;

        public SecondPassArgs(string sourceFolder, string outputFolder, Dictionary<string, string> firstPassCode, Dictionary<string, bool> memberFlags, Dictionary<string, Encoding> encodings, Dictionary<string, TypeDeclarations> typeDeclarations, Dictionary<string, MacroDefinitions> macroDefinitions, Dictionary<string, string> moduleCode)
        {
            SourceFolder = sourceFolder;
            OutputFolder = outputFolder;
            FirstPassCode = firstPassCode;
            MemberFlags = memberFlags;
            Encodings = encodings;
            TypeDeclarations = typeDeclarations;
            MacroDefinitions = macroDefinitions;
            ModuleCode = moduleCode;
        }
    }
}
