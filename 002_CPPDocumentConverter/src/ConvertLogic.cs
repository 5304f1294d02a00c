/*
 * Runs a conversion with a ConverterEngine and lets the user browse conversion messages and
 * history files from the main form. Convert runs the engine with progress reports routed to the
 * main form. It then writes the output on a background task while pumping UI messages, and keeps
 * Program.Converting set for the duration. ConvertDirectory gathers files by extension for the
 * messages form. OpenHistoryFile picks a branch from the target-language flags and relies on
 * GetHistoryFiles to validate paths and collect files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

internal static class ConvertLogic
{
    /// <summary>
    /// Engine from the most recent Convert call; it is assigned before the engine runs and is not
    /// cleared afterwards.
    /// </summary>
    private static ConverterEngine _converter;

# region Convert Methods

    /// <summary>
    /// Program.Converting is reset in the finally block even if the engine or the file writing
    /// throws.
    /// </summary>
    public static void Convert(ConverterEngine converter)
    {
        Program.Converting = true;
        // Stays false when anything throws or on the cancel return, so the finally block then
        // skips CreateOutputFiles.
        bool writingSucceeded = false;

        try
        {
            _converter = converter;
            // Progress<T> posts each report to the synchronization context current when it is
            // constructed, so engine reports reach the main form's handlers through that context.
            _converter.Convert(new Progress<string>(Program.MainForm.ReportStatus), new Progress<string>(Program.MainForm.ReportMessage), new Progress<int>(Program.MainForm.ReportProgress), new Progress<int>(Program.MainForm.ReportFileProgress));

            // On cancel the files are still written, but synchronously and without
            // PrepareFileWriting; the return still runs the finally block, which then skips
            // CreateOutputFiles.
            if (Program.CancelRequested)
            {
                _converter.WriteFiles();
                return;
            }

            Program.MainForm.PrepareFileWriting(_converter.OutputFiles);

            // Writing runs on a thread-pool task so the loop below can keep processing window
            // messages meanwhile.
            Task writingFilesTask = new Task(_converter.WriteFiles);
            writingFilesTask.Start();

            while (!writingFilesTask.IsCompleted)
            {
                # region Let UI Process Messages

                // DoEvents handles pending messages, including queued progress reports, and the 10
                // ms sleep keeps the loop from spinning at full CPU.
                Application.DoEvents();

                Thread.Sleep(10);

                # endregion
            }

            // GetResult rethrows the exception from WriteFiles itself, not an AggregateException,
            // so a failed write leaves writingSucceeded false.
            writingFilesTask.GetAwaiter().GetResult();
            writingSucceeded = true;
        }
        finally
        {
            Program.Converting = false;

            if (!Program.CancelRequested && writingSucceeded)
                Program.MainForm.CreateOutputFiles();
        }
    }

    public static void ConvertDirectory(string sourcePath)
    {
        // A missing directory returns before the try block, so ClearMessages does not run on that
        // path.
        if (!Directory.Exists(sourcePath))
        {
            DisplayHelpers.MessageBox("The path " + sourcePath + " was not found.");
            return;
        }

        try
        {
            Program.ClearUserMessages();

            List<string> elementFiles = new List<string>();

            // The flag selects .h and .cpp files; otherwise only files with the C# extension are
            // searched.
            if (App.UseDefinitionsForHeaderTranslation)
            {
                FileSearch.AddDirectoryFiles(sourcePath, "*.h", elementFiles);
                FileSearch.AddDirectoryFiles(sourcePath, "*.cpp", elementFiles);
            }
            else
                FileSearch.AddDirectoryFiles(sourcePath, "*" + App.CSharpFileExtension, elementFiles);

            ElementMessagesForm form;
            bool allMessagesWereBlank;

            // The constructor reports through the out parameter whether every message was blank;
            // the using block disposes the form in both cases.
            form = new ElementMessagesForm(elementFiles, out allMessagesWereBlank);

            using (form)
            {
                if (allMessagesWereBlank)
                {
                    DisplayHelpers.MessageBox(Program.MainForm, "There are no remaining conversion messages for this item.");
                    return;
                }

                form.ShowDialog(Program.MainForm);
            }
        }
        finally
        {
            // Runs on every path past the directory check, including the early return for blank
            // messages.
            Program.ClearMessages();
        }
    }

    /// <summary>
    /// Only the last branch, used when no listed language flag is set, opens OriginalFileForm, and
    /// only when at least one original source file was found.
    /// </summary>
    public static void OpenHistoryFile(string sourcePath, string historyFilePath)
    {
        if (App.ConvertToVisualBasic || App.ConvertToVisualBasicScript)
        {
            if (File.Exists(sourcePath))
            {
                string sourceFilePath = sourcePath;

                if (File.Exists(sourceFilePath))
                {
                    string fileName = historyFilePath;

                    if (!File.Exists(fileName))
                        DisplayHelpers.MessageBox(Program.MainForm, "The file " + fileName + " was not found.");
                }
                else
                    DisplayHelpers.MessageBox(Program.MainForm, "The file " + sourceFilePath + " was not found.");
            }
            else if (Directory.Exists(sourcePath))
            {
                string sourceDirectory = sourcePath;
                string historyPath = historyFilePath;

                List<string> originalSourceFiles;
                List<string> historyFiles;

                GetHistoryFiles(sourceDirectory, historyPath, out originalSourceFiles, out historyFiles);
            }
        }
        else if (App.ConvertToJava || App.ConvertToPython)
        {
            if (File.Exists(sourcePath))
            {
                string sourceFilePath = sourcePath;

                if (File.Exists(sourceFilePath))
                {
                    // For Java and Python the history path is checked as a directory, while the
                    // Visual Basic branch checks it as a file.
                    string historyDirectory = historyFilePath;

                    if (!Directory.Exists(historyDirectory))
                        DisplayHelpers.MessageBox(Program.MainForm, "The path " + historyDirectory + " was not found.");
                }
                else
                    DisplayHelpers.MessageBox(Program.MainForm, "The file " + sourceFilePath + " was not found.");
            }
            else if (Directory.Exists(sourcePath))
            {
                string sourceDirectory = sourcePath;
                string historyPath = historyFilePath;

                List<string> originalSourceFiles;
                List<string> historyFiles;

                GetHistoryFiles(sourceDirectory, historyPath, out originalSourceFiles, out historyFiles);
            }
        }
        else
        {
            string historyPath = historyFilePath;

            List<string> originalSourceFiles;
            List<string> historyFiles;

            GetHistoryFiles(sourcePath, historyPath, out originalSourceFiles, out historyFiles);

            if (originalSourceFiles.Count > 0)
                using (OriginalFileForm originalFileForm = new OriginalFileForm(originalSourceFiles, historyFiles))
                {
                    originalFileForm.ShowDialog(Program.MainForm);
                }
        }
    }

    /// <summary>
    /// Both lists are created before any check, so callers can read Count even when a path is
    /// missing; on failure a message box names the missing path and the lists stay empty.
    /// </summary>
    private static void GetHistoryFiles(string sourcePath, string historyFilePath, out List<string> originalSourceFiles, out List<string> historyFiles)
    {
        originalSourceFiles = new List<string>();
        historyFiles = new List<string>();

        if (Directory.Exists(sourcePath))
        {
            if (Directory.Exists(historyFilePath))
            {
                string[] definitionExtensions = Options.CurrentOptions.DefinitionExtensions;

                # region Original Source Code File History Files

                for (int i = 0; i < definitionExtensions.Length; i++)
                    FileSearch.AddDirectoryFiles(sourcePath, "*" + definitionExtensions[i], originalSourceFiles);

                IReadOnlyList<string> otherFiles = FilesHelper.GetAllFilePaths(sourcePath);

                // Narrows the extension matches using every path FilesHelper returns for the
                // source directory.
                SourceFileFilter.TrimOutNonOriginalSourceCodeFiles(originalSourceFiles, otherFiles);

                // History files are collected only when original files remain, so with no
                // originals the history list stays empty as well.
                if (originalSourceFiles.Count > 0)
                {
                    # region Language History Files

                    FileSearch.AddDirectoryFiles(historyFilePath, "*" + App.CSharpFileExtension, historyFiles);

                    # endregion
                }
                else
                {
                    DisplayHelpers.MessageBox(Program.MainForm, "The path " + sourcePath + " did not contain any original source code files.");
                }

                # endregion
            }
            else
                DisplayHelpers.MessageBox(Program.MainForm, "The path " + historyFilePath + " was not found.");
        }
        else
            DisplayHelpers.MessageBox(Program.MainForm, "The path " + sourcePath + " was not found.");
    }

# endregion
}
