/*
 * Runs a prepared ConverterForJ and offers the follow-up actions after a conversion: viewing
 * remaining conversion messages and comparing original files with converted ones. In silent mode a
 * conversion runs directly on the calling thread. Otherwise it runs on a worker task while the
 * calling thread pumps window messages. UIRoutines_MainDialog.Converting is set for the whole
 * duration either way. The viewing and comparison routines find files by extension through
 * OtherRoutines.GetFiles, and when a path is missing they show a message box naming it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

internal static class UIRoutines_MainDialog_Convert_Backend
{
    /// <summary>
    /// Holds the converter most recently passed in; it stays referenced after the conversion ends.
    /// </summary>
    private static ConverterForJ _converter;

    public static void CreateConverterAndConvert(ConverterForJ converter)
    {
        UIRoutines_MainDialog.Converting = true;
        try
        {
            _converter = converter;
            // Each Progress<T> captures the synchronization context current at construction. When
            // built on the dialog's thread, its callbacks are posted back there even while the
            // worker task reports.
            _converter.SetProgressObjects(new Progress<string>(UIRoutines_MainDialog.MainDialog.IProgress_SetFirstLabel), new Progress<string>(UIRoutines_MainDialog.MainDialog.IProgress_SetDetailLabel), new Progress<int>(UIRoutines_MainDialog.MainDialog.IProgress_SetProgressBarValue), new Progress<int>(UIRoutines_MainDialog.MainDialog.IProgress_SetMaximum));

            if (UIRoutines_MainDialog.Silent)
            {
                // Silent mode runs the conversion on the calling thread and skips the total-files
                // setup and the converting form.
                _converter.ConvertAndSave();
            } 
            else 
            {
                // The progress maximum starts as the input file count; ConverterForJ may reset it
                // after relocation.
                UIRoutines_MainDialog.MainDialog.SetTotalFilesToConvert(_converter.NumberOfFilesToConvert);
                // The conversion runs on a worker task while this loop pumps messages, keeping the
                // dialog responsive and letting progress callbacks run. An exception in the task
                // is rethrown once it ends.
                Task task = new Task(_converter.ConvertAndSave);
                task.Start();
                while (!task.IsCompleted)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // GetResult rethrows the task's original exception rather than wrapping it in an
                // AggregateException.
                task.GetAwaiter().GetResult();
            }
        }
        finally 
        {
            // The finally block clears the flag and hides the form even when the conversion
            // throws.
            UIRoutines_MainDialog.Converting = false;
            if (!UIRoutines_MainDialog.Silent)
                UIRoutines_MainDialog.MainDialog.HideConvertingForm();
        }
    }

    /// <summary>
    /// pathToConvertedFile must name an existing directory. The files OtherRoutines.GetFiles finds
    /// there are passed to DecisionsForm: .h and .cpp files when App.IsToCpp is set, otherwise
    /// files with the converted extension.
    /// </summary>
    public static void ViewConversionMessageSummary(string pathToConvertedFile)
    {
        if (Directory.Exists(pathToConvertedFile))
        {
            try
            {
                UIRoutines_MainDialog.SetMessageViewingContext();
                List<string> logPaths = new List<string>();
                if (App.IsToCpp)
                {
                    OtherRoutines.GetFiles(pathToConvertedFile, "*.h", logPaths);
                    OtherRoutines.GetFiles(pathToConvertedFile, "*.cpp", logPaths);
                }
                else
                    OtherRoutines.GetFiles(pathToConvertedFile, "*" + App.FileExtensionOfConvertedLanguage, logPaths);

                bool upToDateByManualInspection;
                // DecisionsForm reports through its constructor whether any messages remain. If
                // none do, a notice replaces the dialog, and the return still disposes the form
                // and runs the finally block that restores button states.
                using (DecisionsForm decisionsForm = new DecisionsForm(logPaths, out upToDateByManualInspection))
                {
                    if (upToDateByManualInspection)
                    {
                        MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "There are no remaining conversion messages for this item.");
                        return;
                    }
                    decisionsForm.ShowDialog(UIRoutines_MainDialog.MainDialog);
                }
            }
            finally
            {
                UIRoutines_MainDialog.SetMainButtonStates();
            }
        }
        else
            MessageBoxes.Show("The path " + pathToConvertedFile + " was not found.");
    }

    /// <summary>
    /// Behaviour depends on the App mode flags, and project may be a file or a folder; in the first
    /// two branches a path that is neither does nothing.
    /// </summary>
    public static void SaveOneConvertedItem(string project, string destinationInParameters)
    {
        if (App.IsInstantCS || App.IsInstantVB)
        {
            if (File.Exists(project))
            {
                string pathToConvertOrigin = project;
                if (File.Exists(pathToConvertOrigin))
                {
                    string folderThatContainsConvertedFile = Path.GetDirectoryName(pathToConvertOrigin);
                    
                    // In this mode destinationInParameters must be an existing file; otherwise a
                    // message names it and the method returns.
                    string pathToConvertedItem = destinationInParameters;
                    if (File.Exists(pathToConvertedItem))
                    {
                        string converterFolderThatContainsFormOfFile = Path.GetDirectoryName(pathToConvertedItem);
                    }
                    else
                    {
                        MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "The file " + pathToConvertedItem + " was not found.");
                        return;
                    }
                }
                else
                {
                    MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "The file " + pathToConvertOrigin + " was not found.");
                    return;
                }
            }
            else if (Directory.Exists(project))
            {
                string pathToOriginalSourceFiles = project;
                string pathToConvertedFolder = destinationInParameters;

                List<string> pathsToFiles, relativePathsOfFiles;
                // GetPathsToOriginalSourceFiles shows its own message when either folder is
                // missing or the source folder has no matching files.
                UIRoutines_MainDialog_Convert_Backend.GetPathsToOriginalSourceFiles(pathToOriginalSourceFiles, pathToConvertedFolder, out pathsToFiles, out relativePathsOfFiles);
            }
        }
        else if (App.IsToCSharp || App.IsFromCpp)
        {
            if (File.Exists(project))
            {
                string pathToConvertOrigin = project;

                if (File.Exists(pathToConvertOrigin))
                {
                    string folderThatContainsOriginalFile = Path.GetDirectoryName(pathToConvertOrigin);
                    string pathToConvertedFolder = destinationInParameters;

                    if (Directory.Exists(pathToConvertedFolder))
                    {
                        List<string> pathsToFiles;
                        bool alreadyUpToDate;
                        // ProjectRoutines.Current decides which files belong with this one and
                        // whether the output is already current; an empty result shows nothing.
                        ProjectRoutines.Current.GetRelatedFiles(folderThatContainsOriginalFile, pathToConvertOrigin, out pathsToFiles, out alreadyUpToDate);
                        if (pathsToFiles.Count > 0)
                        {
                            if (alreadyUpToDate)
                            {
                                MessageBoxes.ShowStandardMessage(StandardMessages.NothingToCompare);
                                return;
                            }

                            List<string> pathsToConvertedFiles;
                            // Every converted-extension file found under the destination folder is
                            // compared against the related source files.
                            GetPathsToConvertedFiles(pathToConvertedFolder, out pathsToConvertedFiles);
                            using (ComparisonForm comparisonForm = new ComparisonForm(pathsToFiles, pathsToConvertedFiles))
                            {
                                comparisonForm.ShowDialog(UIRoutines_MainDialog.MainDialog);
                            }
                        }
                    }
                    else
                    {
                        MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "The path " + pathToConvertedFolder + " was not found.");
                        return;
                    }
                }
                else
                {
                    MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "The file " + pathToConvertOrigin + " was not found.");
                    return;
                }
            }
            else if (Directory.Exists(project))
            {
                string pathToOriginalSourceFiles = project;
                string pathToConvertedFolder = destinationInParameters;

                List<string> pathsToFiles, relativePathsOfFiles;
                UIRoutines_MainDialog_Convert_Backend.GetPathsToOriginalSourceFiles(pathToOriginalSourceFiles, pathToConvertedFolder, out pathsToFiles, out relativePathsOfFiles);

                if (pathsToFiles.Count > 0)
                {
                    // Here relativePathsOfFiles holds the converted-extension files found under
                    // the destination folder, so the form compares source files with converted
                    // ones.
                    using (ComparisonForm comparisonForm = new ComparisonForm(pathsToFiles, relativePathsOfFiles))
                    {
                        comparisonForm.ShowDialog(UIRoutines_MainDialog.MainDialog);
                    }
                }
            }
        }
        else
        {
            string pathToOriginalSourceFiles = project;
            string pathToConvertedFolder = destinationInParameters;

            List<string> pathsToFiles, relativePathsOfFiles;
            UIRoutines_MainDialog_Convert_Backend.GetPathsToOriginalSourceFiles(pathToOriginalSourceFiles, pathToConvertedFolder, out pathsToFiles, out relativePathsOfFiles);
        }
    } 

    /// <summary>
    /// Both lists are always created, so callers can test Count. They stay empty when the source
    /// folder, the converted folder or any source file is missing, and each of these cases shows
    /// one message. Converted files are searched only if at least one source file was found.
    /// </summary>
    private static void GetPathsToOriginalSourceFiles(string pathToOriginalSourceFiles, string pathToConvertedFolder, out List<string> pathsToFiles, out List<string> relativePathsOfFiles)
    {
        pathsToFiles = new List<string>();
        relativePathsOfFiles = new List<string>();
        
        if (Directory.Exists(pathToOriginalSourceFiles))
        {
            if (Directory.Exists(pathToConvertedFolder))
            {
                OtherRoutines.GetFiles(pathToOriginalSourceFiles, "*" + App.FileExtensionOfOriginalLanguage, pathsToFiles);
                if (pathsToFiles.Count > 0)
                    OtherRoutines.GetFiles(pathToConvertedFolder, "*" + App.FileExtensionOfConvertedLanguage, relativePathsOfFiles);
                else
                    MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "The path " + pathToOriginalSourceFiles + " did not contain any original source code files.");
            }
            else
                MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "The path " + pathToConvertedFolder + " was not found.");
        }
        else
            MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "The path " + pathToOriginalSourceFiles + " was not found.");
    }

    /// <summary>
    /// Same pattern for the converted folder alone: an empty list plus a message when the folder is
    /// missing.
    /// </summary>
    private static void GetPathsToConvertedFiles(string pathToConvertedFolder, out List<string> pathsToFiles)
    {
        pathsToFiles = new List<string>();

        if (Directory.Exists(pathToConvertedFolder))
        {
            OtherRoutines.GetFiles(pathToConvertedFolder, "*" + App.FileExtensionOfConvertedLanguage, pathsToFiles);
        }
        else
            MessageBoxes.Show(UIRoutines_MainDialog.MainDialog, "The path " + pathToConvertedFolder + " was not found.");
    }
}
