/*
 * Runs a project conversion either directly on the calling thread in command-line mode or on a
 * shared BackgroundWorker while the user interface keeps running. It also opens dialogs that list
 * remaining conversion issues or compare converted files with their originals. DoConversion hooks
 * the project's pass, file and count events either to console output or to worker progress
 * reports, and BackgroundWorker_ProgressChanged routes those reports to
 * ConverterMain.ProgressForm. The worker, its captured error and the project being converted are
 * static fields shared by every call. The diff and issue routines gather file lists through
 * getTheSourceFilesToCompare and getTheSourceFilesFromFolder, which report missing folders by
 * message box rather than by exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

static class BackgroundRoutines
{
    /// <summary>
    /// Created once by the static constructor and reused for every conversion that runs outside
    /// command-line mode.
    /// </summary>
    private static readonly System.ComponentModel.BackgroundWorker worker;
    /// <summary>
    /// Set by the RunWorkerCompleted handler to the exception that escaped DoWork, or to null when
    /// the work finished normally; DoConversion clears it before each run and rethrows it
    /// afterwards.
    /// </summary>
    private static System.Exception workerError;
    /// <summary>
    /// Handed over from DoConversion because DoWork is started without an argument, so this must be
    /// assigned before RunWorkerAsync is called.
    /// </summary>
    private static ProjectToConvert projectToConvert;

    static BackgroundRoutines()
    {
        worker = new System.ComponentModel.BackgroundWorker();
        // Needed because ReportProgress, called from the event hooks in DoConversion, throws
        // InvalidOperationException when progress reporting is disabled.
        worker.WorkerReportsProgress = true;
        worker.WorkerSupportsCancellation = true;
        worker.DoWork += BackgroundWorker_DoWork;
        // The completed event is the only place BackgroundWorker exposes an exception thrown in
        // DoWork, so it is stored here for DoConversion to rethrow.
        worker.RunWorkerCompleted += (sender, e) => workerError = e.Error;
        worker.ProgressChanged += BackgroundWorker_ProgressChanged;
    }

    private static void BackgroundWorker_DoWork(object _p0, System.ComponentModel.DoWorkEventArgs e)
    {
        // Runs on a thread-pool thread, so any progress it raises reaches the form only through
        // worker.ReportProgress, and an exception thrown here surfaces in RunWorkerCompleted
        // instead of propagating.
        projectToConvert.PerformConversion();
    }

    private static void BackgroundWorker_ProgressChanged(object _p0, System.ComponentModel.ProgressChangedEventArgs e)
    {
        // The percentage argument doubles as a message code. An int UserState is tested first
        // because maxFileCountIsSet also reports -1: a report of (-1, 250) sets the maximum file
        // count to 250, while (-1, "Pass 1:") falls through to the pass branch.
        if (e.UserState is int)
        {
            ConverterMain.ProgressForm.setMaxFileCount((int)e.UserState);
        }
        else if (e.ProgressPercentage == -1)
        {
            ConverterMain.ProgressForm.setPass((string)e.UserState);
        }
        else if (e.ProgressPercentage == -2)
        {
            // A code of -2 carries the name of the file that is starting.
            ConverterMain.ProgressForm.setFile((string)e.UserState);
        }
        else
        {
            // Any other value is the running count of processed files, sent with a null UserState;
            // for example, (12, null) sets the count to 12.
            ConverterMain.ProgressForm.setFileCount(e.ProgressPercentage);
        }
    }

    public static void DoConversion(ProjectToConvert projectToConvert)
    {
        // Set before any work starts so the rest of the program can see that a conversion is
        // running; the finally block clears it even when the conversion throws.
        ConverterMain.ConversionRunning = true;
        try
        {
            // Stored in the static field so that BackgroundWorker_DoWork can reach it.
            BackgroundRoutines.projectToConvert = projectToConvert;
            // In command-line mode the conversion runs synchronously on this thread, printing each
            // pass name followed by "..." and each file name to the console.
            if (ConverterMain.CommandLineMode)
            {
                projectToConvert.passIsStartingEvent += delegate(string pass) {
                    Console.WriteLine(pass + "...");
                };
                projectToConvert.fileIsStartingEvent += delegate(string fileName) {
                    Console.WriteLine(fileName);
                };
                projectToConvert.fileHasBeenProcessedEvent += delegate(int fileCount) {
                    // Do nothing.
                };
                projectToConvert.maxFileCountIsSet += delegate(int newMax) {
                    // Do nothing.
                };
                projectToConvert.PerformConversion();
            }
            else
            {
                // These handlers run on the worker thread inside PerformConversion, so they only
                // post progress reports; the form itself is updated by
                // BackgroundWorker_ProgressChanged.
                projectToConvert.passIsStartingEvent += delegate(string pass){
                    worker.ReportProgress(-1, pass + ":");
                };
                projectToConvert.fileIsStartingEvent += delegate(string fileName){
                    worker.ReportProgress(-2, fileName);
                };
                projectToConvert.fileHasBeenProcessedEvent += delegate(int fileCount) {
                    worker.ReportProgress(fileCount, null);
                };
                projectToConvert.maxFileCountIsSet += delegate(int newMax) {
                    worker.ReportProgress(-1, newMax);
                };
                // The form is initialized with the file list before the worker starts, so it is
                // ready before any progress report arrives.
                ConverterMain.ProgressForm.initializeProgress(projectToConvert.originalSourceCodeFiles);
                // Cleared so that an error from an earlier run is not rethrown after this one.
                workerError = null;
                worker.RunWorkerAsync();
                // Waits without blocking the message loop: Application.DoEvents lets the posted
                // progress and completion callbacks run on this thread, and the 1 ms sleep keeps
                // the loop from spinning at full speed.
                while (worker.IsBusy)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                }
                // ExceptionDispatchInfo rethrows the worker's exception with its original stack
                // trace, so callers see the same failure they would see in command-line mode.
                if (workerError != null)
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(workerError).Throw();
            }
        }
        finally
        {
            ConverterMain.ConversionRunning = false;
            // The progress form is only notified outside command-line mode, matching where it was
            // initialized.
            if(!ConverterMain.CommandLineMode)
            {
                ConverterMain.ProgressForm.ConversionFinished();
            }
        }
    }

    /// <summary>
    /// Shows the conversion-issues dialog for the original source files under folder, with
    /// conversion error logging active for the whole time the files are read and the dialog is
    /// open.
    /// </summary>
    public static void DoConversionIssues(string folder)
    {
        if(Directory.Exists(folder))
        {
            try
            {
                // Paired with endConversionErrorLogging in the outer finally block, which also
                // runs on the early return below or when an exception is thrown.
                ConverterMain.recordConversionErrorLogging();
                List<string> originalFiles = new List<string>();
                // C++ projects collect headers before .cpp files; other projects search for the
                // single original file extension.
                if(App.CppSource){
                    SourceFileUtilities.getAllOriginalSourceFiles(folder, "*.h", originalFiles);
                    SourceFileUtilities.getAllOriginalSourceFiles(folder, "*.cpp", originalFiles);
                }
                else{
                    SourceFileUtilities.getAllOriginalSourceFiles(folder, "*" + App.OriginalFileExtension, originalFiles);
                }
                bool conversionErrorsExist;
                FormConversionIssues frm = new FormConversionIssues(originalFiles, out conversionErrorsExist);
                try
                {
                    // The form's constructor sets this flag; when it is true, the user only sees
                    // the message, no dialog opens, and the return still passes through both
                    // finally blocks.
                    if(conversionErrorsExist)
                    {
                        MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "There are no remaining conversion messages for this item.");
                        return;
                    }
                    frm.ShowDialog((Form)ConverterMain.ProgressForm);
                }
                finally
                {
                    // Disposes the form on every path, including the early return where it was
                    // never shown.
                    if (frm != null)
                        ((IDisposable)frm).Dispose();
                }
            }
            finally
            {
                ConverterMain.endConversionErrorLogging();
            }
        }
        else
        {
            // No owner form is passed here, unlike the other messages in this class.
            MessageUtility.ShowMessage("The path " + folder + " was not found.");
        }
    }

    /// <summary>
    /// Compares converted output with the original source, choosing the behaviour by project kind.
    /// VariantA or VariantB only checks the given paths and reports what is missing.
    /// File-comparison projects open FormFileComparison. All other projects only gather the folder
    /// lists. In each branch the converted argument may be either a single file or a folder.
    /// </summary>
    public static void DoConversionIssuesDiff(string converted, string original)
    {
        if (App.VariantA || App.VariantB)
        {
            if(File.Exists(converted))
            {
                string convertedFile = converted;
                if (File.Exists(convertedFile))
                {
                    string originalFile = original;
                    // For a single converted file, original must also be a file, and only its
                    // absence is reported.
                    if (!File.Exists(originalFile))
                    {
                        MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "The file " + originalFile + " was not found.");
                    }
                }
                else
                {
                    MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "The file " + convertedFile + " was not found.");
                }
            }
            else if (Directory.Exists(converted))
            {
                string convertedFolder = converted;
                string originalFolder = original;
                List<string> convertedFiles;
                List<string> originalFiles;
                // The helper shows its own message when either folder is missing or the converted
                // folder is empty.
                getTheSourceFilesToCompare(convertedFolder,
                                           originalFolder,
                                            out convertedFiles,
                                            out originalFiles);
            }
        }
        else if(App.UsesFileComparison)
        {
            if(File.Exists(converted))
            {
                string convertedFile = converted;
                if (File.Exists(convertedFile))
                {
                    // The comparison runs over the converted file's own folder, and in this branch
                    // original must be a folder rather than a file.
                    string convertedFileParentFolder = Path.GetDirectoryName(convertedFile);
                    string originalFile = original;
                    if (Directory.Exists(originalFile))
                    {
                        List<string> filesWithDifferences;
                        bool noDifferences;
                        // When the returned list is empty, neither a dialog nor a message appears.
                        FileComparison.Instance.getFilesWithDifferences(convertedFileParentFolder, convertedFile, out filesWithDifferences, out noDifferences);
                        if (filesWithDifferences.Count > 0)
                        {
                            // noDifferences is only consulted when the list is non-empty; when it
                            // is true, the no-errors information is shown instead of the dialog.
                            if(noDifferences)
                            {
                                MessageUtility.ShowInformation(InformationKey.NoConversionErrorsFound);
                            }
                            else
                            {
                                List<string> originalFiles;
                                // Every original source file in the folder is passed to the form,
                                // not just the one matching the converted file.
                                getTheSourceFilesFromFolder(originalFile,
                                                                out originalFiles);
                                using (FormFileComparison frm = new FormFileComparison(filesWithDifferences, originalFiles))
                                {
                                    frm.ShowDialog((Form)ConverterMain.ProgressForm);
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "The path " + originalFile + " was not found.");
                    }
                }
                else
                {
                    MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "The file " + convertedFile + " was not found.");
                }
            }
            else if (Directory.Exists(converted))
            {
                string convertedFolder = converted;
                string originalFolder = original;
                List<string> convertedFiles;
                List<string> originalFiles;
                getTheSourceFilesToCompare(convertedFolder,
                                            originalFolder,
                                        out convertedFiles,
                                        out originalFiles);
                // The dialog opens only when the converted folder held matching files; a missing
                // or empty folder has already been reported by the helper.
                if (convertedFiles.Count > 0)
                {
                    using (FormFileComparison frm = new FormFileComparison(convertedFiles, originalFiles))
                    {
                        frm.ShowDialog((Form)ConverterMain.ProgressForm);
                    }
                }
            }
        }
        else
        {
            string convertedFolder = converted;
            string originalFolder = original;
            List<string> convertedFiles;
            List<string> originalFiles;
            getTheSourceFilesToCompare(convertedFolder,
                                        originalFolder,
                                        out convertedFiles,
                                        out originalFiles);
        }
    }

    /// <summary>
    /// Fills convertedFiles with every file under convertedFolder that has ConvertedFileExtension,
    /// then fills originalFiles. Both lists are always created, so callers get empty lists, never
    /// null, after any of the three failure messages.
    /// </summary>
    private static void getTheSourceFilesToCompare(string convertedFolder,
                                                    string originalFolder,
                                                    out List<string> convertedFiles,
                                                    out List<string> originalFiles)
    {
        convertedFiles = new List<string>();
        originalFiles = new List<string>();
        if(Directory.Exists(convertedFolder))
        {
            if(Directory.Exists(originalFolder))
            {
                SourceFileUtilities.getAllOriginalSourceFiles(convertedFolder, "*" + App.ConvertedFileExtension, convertedFiles);
                if (convertedFiles.Count > 0)
                {
                    // For these variants the two lists are parallel: originalFiles[i] is the
                    // source path mapped from convertedFiles[i], with its extension swapped.
                    if(App.VariantA || App.VariantB || App.VariantC || App.VariantD || App.VariantE)
                    {
                        for (int count = 0; count < convertedFiles.Count; count++)
                        {
                            string originalFile = ReferencedFileUtilities.getTheOriginalSourceCodeFileLocation(convertedFiles[count],
                                                                                                                convertedFolder,
                                                                                                                originalFolder,
                                                                                                                false,
                                                                                                                true,
                                                                                                                true);
                            // Assumes the mapped path still ends in the converted extension. The
                            // last ConvertedFileExtension.Length characters are cut off and
                            // OriginalFileExtension is appended, so with ".py" and ".cs" the path
                            // orig/a.py becomes orig/a.cs.
                            originalFile = originalFile.Substring(0, originalFile.Length - App.ConvertedFileExtension.Length) + App.OriginalFileExtension;
                            originalFiles.Add(originalFile);
                        }
                    }
                    else if(App.CppSource)
                    {
                        // Here originalFiles lists the whole original folder and is not matched to
                        // convertedFiles by index; headers are collected before .cpp files.
                        string[] originalFilter = { ".h", ".cpp" };
                        for (int convertedCount = 0; convertedCount < originalFilter.Length; convertedCount++)
                        {
                            SourceFileUtilities.getAllOriginalSourceFiles(originalFolder, "*" + originalFilter[convertedCount], originalFiles);
                        }
                    }
                    else
                    {
                        SourceFileUtilities.getAllOriginalSourceFiles(originalFolder, "*" + App.OriginalFileExtension, originalFiles);
                    }
                }
                else
                {
                    MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "The path " + convertedFolder + " did not contain any original source code files.");
                }
            }
            else
            {
                MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "The path " + originalFolder + " was not found.");
            }
        }
        else
        {
            MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "The path " + convertedFolder + " was not found.");
        }
    }

    /// <summary>
    /// Lists the original source files under folder into a new list, which stays empty when the
    /// folder does not exist.
    /// </summary>
    private static void getTheSourceFilesFromFolder(string folder,
                                                    out List<string> originalFiles)
    {
        originalFiles = new List<string>();
        if (Directory.Exists(folder))
        {
            if (App.CppSource)
            {
                string[] originalFilter = { ".h", ".cpp" };
                for (int convertedCount = 0; convertedCount < originalFilter.Length; convertedCount++)
                {
                    SourceFileUtilities.getAllOriginalSourceFiles(folder, "*" + originalFilter[convertedCount], originalFiles);
                }
            }
            else
            {
                SourceFileUtilities.getAllOriginalSourceFiles(folder, "*" + App.OriginalFileExtension, originalFiles);
            }
        }
        else
        {
            MessageUtility.ShowMessage((Form)ConverterMain.ProgressForm, "The path " + folder + " was not found.");
        }
    }
}
