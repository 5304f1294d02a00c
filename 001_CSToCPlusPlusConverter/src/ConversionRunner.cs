/*
 * Drives a conversion and the dialogs that inspect its results. Run gives the conversion four
 * Progress callbacks bound to _g4063._g4067, then executes _g4285 either directly or on a worker
 * task while the UI message loop keeps running, and clears _g4063._g4078 in every case.
 * ShowRemainingMessages and ShowComparison gather output files by extension from folders and open
 * a dialog over them, reporting missing paths through _g4087._g4088. The two private helpers
 * collect the files for ShowComparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal static class ConversionRunner
{
    /// <summary>
    /// Set by Run to the conversion being executed, and left in place after it ends.
    /// </summary>
    static _g4273 currentConversion;

    public static void Run(_g4273 conversion)
    {
        // Raised before any work and lowered in the finally block, so it is cleared even when the
        // conversion throws.
        _g4063._g4078 = true;
        try
        {
            currentConversion = conversion;
            // Progress<T> captures the synchronization context current when it is constructed, so
            // reports raised from the worker task are posted back to the thread that called Run.
            currentConversion._g4282(new Progress<string>(_g4063._g4067.Copyright_LorriVik_g2576), new Progress<string>(_g4063._g4067._g2577),
                new Progress<int>(_g4063._g4067._g2578), new Progress<int>(_g4063._g4067._g2575));
            // When _g4063._g4069 is set, the conversion runs on the calling thread and the
            // _g2573/_g2574 pair is skipped.
            if (_g4063._g4069)
            {
                currentConversion._g4285();
            }
            else
            {
                _g4063._g4067._g2573(currentConversion._g4283);
                var task = new Task(currentConversion._g4285);
                task.Start();
                // Application.DoEvents keeps the window processing messages, including the posted
                // progress reports, while the task runs. The 10 ms sleep limits how often the loop
                // spins.
                while (!task.IsCompleted)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // GetResult rethrows a failure from the task as its original exception rather than
                // wrapped in an AggregateException.
                task.GetAwaiter().GetResult();
            }
        }
        finally
        {
            _g4063._g4078 = false;
            if (!_g4063._g4069)
            {
                // Paired with the _g2573 call, which is made only in the same mode.
                _g4063._g4067._g2574();
            }
        }
    }

    /// <summary>
    /// Lists the conversion messages left in the output files under folder. _g4072 and _g4073
    /// bracket the work, the latter in finally so it runs even if collection or the dialog throws.
    /// Both exits inside the try return, so the "not found" message is reached only when the folder
    /// does not exist.
    /// </summary>
    public static void ShowRemainingMessages(string folder)
    {
        if (Directory.Exists(folder))
        {
            try
            {
                _g4063._g4072();

                var files = new List<string>();
                // App._g30 selects .h and .cpp files; otherwise a single pattern built from
                // App._g90 is used.
                if (App._g30)
                {
                    _g1870.Copyright_LorriVik_g1886(folder, "*.h", files);
                    _g1870.Copyright_LorriVik_g1886(folder, "*.cpp", files);
                }
                else
                {
                    _g1870.Copyright_LorriVik_g1886(folder, "*" + App._g90, files);
                }
                // The dialog constructor reports through noMessages whether anything was found. If
                // nothing was, a notice is shown instead of the dialog, and the using block
                // disposes the dialog either way.
                using (var dialog = new _g2415(files, out var noMessages))
                {
                    if (noMessages)
                    {
                        _g4087._g4088(_g4063._g4067, "There are no remaining conversion messages for this item.");
                        return;
                    }
                    dialog.ShowDialog(_g4063._g4067);
                    return;
                }
            }
            finally
            {
                _g4063._g4073();
            }
        }
        _g4087._g4088("The path " + folder + " was not found.");
    }

    /// <summary>
    /// Chooses how to compare source and target from the App flags, checked in order. In the
    /// _g28/_g25 branch a source file is compared within its own folder: _g827 collects the source
    /// files and a blocked flag, and a blocked result shows the _g845 message instead of the
    /// dialog.
    /// </summary>
    public static void ShowComparison(string source, string target)
    {
        if (App._g14 || App._g15)
        {
            if (File.Exists(source))
            {
                var sourceFile = source;
                if (File.Exists(sourceFile))
                {
                    var targetFile = target;
                    if (File.Exists(targetFile))
                    {
                        return;
                    }
                    _g4087._g4088(_g4063._g4067, "The file " + targetFile + " was not found.");
                    return;
                }
                _g4087._g4088(_g4063._g4067, "The file " + sourceFile + " was not found.");
                return;
            }
            if (Directory.Exists(source))
            {
                CollectFolderFiles(source, target, out _, out _);
                return;
            }
        }
        else if (App._g28 || App._g25)
        {
            if (File.Exists(source))
            {
                var sourceFile = source;
                if (File.Exists(sourceFile))
                {
                    var sourceFolder = Path.GetDirectoryName(sourceFile);
                    var targetFolder = target;
                    if (Directory.Exists(targetFolder))
                    {
                        Copyright_LorriVik_g4571._g4317._g827(sourceFolder, sourceFile, out var sourceFiles, out var blocked);
                        if (sourceFiles.Count > 0)
                        {
                            if (blocked)
                            {
                                _g4087._g4092(_g845.Copyright_LorriVik_g856);
                                return;
                            }
                            CollectTargetFiles(targetFolder, out var targetFiles);
                            using (var dialog = new _g2372(sourceFiles, targetFiles))
                            {
                                dialog.ShowDialog(_g4063._g4067);
                            }
                        }
                    }
                    else
                    {
                        _g4087._g4088(_g4063._g4067, "The path " + targetFolder + " was not found.");
                        return;
                    }
                }
                else
                {
                    _g4087._g4088(_g4063._g4067, "The file " + sourceFile + " was not found.");
                    return;
                }
            }
            else if (Directory.Exists(source))
            {
                // For a source folder, the dialog opens only when at least one source file was
                // found. Whenever the list is empty, CollectFolderFiles has already shown the
                // reason.
                CollectFolderFiles(source, target, out var sourceFiles, out var targetFiles);
                if (sourceFiles.Count > 0)
                {
                    using (var dialog = new _g2372(sourceFiles, targetFiles))
                    {
                        dialog.ShowDialog(_g4063._g4067);
                    }
                }
            }
        }
        else
        {
            CollectFolderFiles(source, target, out _, out _);
        }
    }

    /// <summary>
    /// Creates both lists first, so callers can read Count even after a failure. Checks run in a
    /// fixed order: source folder, then target folder, then presence of source files. The first
    /// check that fails shows its message and leaves both lists empty. Target files are gathered
    /// only after at least one source file matched "*" + App._g89.
    /// </summary>
    private static void CollectFolderFiles(string sourceFolder, string targetFolder, out List<string> sourceFiles, out List<string> targetFiles)
    {
        sourceFiles = new List<string>();
        targetFiles = new List<string>();
        if (Directory.Exists(sourceFolder))
        {
            if (Directory.Exists(targetFolder))
            {
                _g1870.Copyright_LorriVik_g1886(sourceFolder, "*" + App._g89, sourceFiles);
                if (sourceFiles.Count > 0)
                {
                    // The matches for each pattern all go into the same targetFiles list.
                    string[] extensions = { ".h", ".cpp", Options._g1402._g1404 };
                    for (var i = 0; i < extensions.Length; i++)
                    {
                        _g1870.Copyright_LorriVik_g1886(targetFolder, "*" + extensions[i], targetFiles);
                    }
                    return;
                }
                _g4087._g4088(_g4063._g4067, "The path " + sourceFolder + " did not contain any original source code files.");
                return;
            }
            _g4087._g4088(_g4063._g4067, "The path " + targetFolder + " was not found.");
            return;
        }
        _g4087._g4088(_g4063._g4067, "The path " + sourceFolder + " was not found.");
    }

    /// <summary>
    /// Collects .h, .cpp and Options._g1402._g1404 files from folder into a new list. When the
    /// folder is missing, the list stays empty and a message is shown.
    /// </summary>
    private static void CollectTargetFiles(string folder, out List<string> files)
    {
        files = new List<string>();
        if (Directory.Exists(folder))
        {
            string[] extensions = { ".h", ".cpp", Options._g1402._g1404 };
            for (var i = 0; i < extensions.Length; i++)
            {
                _g1870.Copyright_LorriVik_g1886(folder, "*" + extensions[i], files);
            }
            return;
        }
        _g4087._g4088(_g4063._g4067, "The path " + folder + " was not found.");
    }
}
