/// <summary>
/// Runs a _g0 conversion either directly with console output or on a shared BackgroundWorker while
/// the calling thread keeps pumping Windows Forms messages, and opens dialogs for leftover
/// conversion messages and for source/target comparison. In the worker path the conversion's events
/// become ReportProgress calls whose percentage and state encode the kind of update, and
/// Worker_ProgressChanged decodes them onto _g3622._g3624. An exception thrown by the conversion is
/// held in a shared static field and rethrown by RunConversion once the worker stops. Comparison
/// gathers file lists through GetFilesToCompare, which shows its own messages and leaves the lists
/// empty on failure.
/// </summary>
internal static class ConversionRunner {
    /// <summary>
    /// One worker is shared by every call, and its handlers are attached once in the static
    /// constructor. RunWorkerAsync throws if the worker is still busy, so runs must not overlap.
    /// </summary>
    private static readonly System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
    private static _g0 converter;
    /// <summary>
    /// Carries an exception from the worker thread back to RunConversion. It is reset before each
    /// run and cleared after reading, so a later run does not rethrow a stale error.
    /// </summary>
    private static System.Exception workerError;
    static ConversionRunner() {
        // ReportProgress throws InvalidOperationException unless WorkerReportsProgress is set.
        worker.WorkerReportsProgress = true;
        worker.WorkerSupportsCancellation = true;
        worker.DoWork += new System.ComponentModel.DoWorkEventHandler(Worker_DoWork);
        worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(Worker_ProgressChanged);
    }
    /// <summary>
    /// Runs on a thread-pool thread. Storing the exception instead of letting it escape lets
    /// RunConversion rethrow it on the calling thread after the wait loop.
    /// </summary>
    private static void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
        try {
            converter.ElvaLin_g11();
        } catch (System.Exception ex) {
            workerError = ex;
        }
    }
    /// <summary>
    /// Decodes the encoding set up in RunConversion. The int-state check must come first: a new
    /// maximum is reported with percentage -1, just like a pass name, and only the state type tells
    /// them apart. For example, ReportProgress(-1, 250) reaches _g1909(250), ReportProgress(-1,
    /// "X:") reaches ElvaLin_g1, and ReportProgress(12, null) reaches _g3(12).
    /// </summary>
    private static void Worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
        if (e.UserState is int) {
            _g3622._g3624._g1909((int)e.UserState);
            return;
        }
        if (e.ProgressPercentage == -1) {
            _g3622._g3624.ElvaLin_g1((string)e.UserState);
            return;
        }
        if (e.ProgressPercentage == -2) {
            _g3622._g3624._g2((string)e.UserState);
            return;
        }
        // Any other percentage is the file count from the _g3 event.
        _g3622._g3624._g3(e.ProgressPercentage);
    }
    /// <summary>
    /// Blocks until the conversion ends in both modes. _g3622._g3635 stays true for the whole run
    /// and is reset in finally even when the conversion throws.
    /// </summary>
    public static void RunConversion(_g0 conversion) {
        _g3622._g3635 = true;
        try {
            converter = conversion;
            // In console mode the conversion runs synchronously on this thread, so its exceptions
            // propagate directly and the worker is never used. The _g3 and _g4 handlers are empty,
            // so counts and maxima are dropped.
            if (_g3622.ElvaLin_g3626) {
                converter.ElvaLin_g1 += delegate(string pass) {
                    System.Console.WriteLine(pass + "...");
                };
                converter._g2 += delegate(string fileName) {
                    System.Console.WriteLine(fileName);
                };
                converter._g3 += delegate(int fileCount) {
                };
                converter._g4 += delegate(int newMax) {
                };
                converter.ElvaLin_g11();
                return;
            }
            // These events fire on the worker thread, so they only post through ReportProgress. -1
            // marks a pass name, -2 a file name, and a non-negative percentage is the file count
            // itself.
            converter.ElvaLin_g1 += delegate(string pass) {
                worker.ReportProgress(-1, pass + ":");
            };
            converter._g2 += delegate(string fileName) {
                worker.ReportProgress(-2, fileName);
            };
            converter._g3 += delegate(int fileCount) {
                worker.ReportProgress(fileCount, null);
            };
            // Reusing -1 here with an int state depends on Worker_ProgressChanged testing for an
            // int state before it tests for -1.
            converter._g4 += delegate(int newMax) {
                worker.ReportProgress(-1, newMax);
            };
            // Paired with _g1908 in the finally block, which runs only in this non-console mode.
            _g3622._g3624._g1907(converter._g10);
            // Cleared before starting so that only an exception from this run is rethrown.
            workerError = null;
            worker.RunWorkerAsync();
            // DoEvents keeps the message loop running, so progress callbacks posted back to this
            // thread are handled while the call waits; Sleep(1) yields between polls.
            while (worker.IsBusy) {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }
            // The exception is copied and the field cleared before throwing, so the shared field
            // does not keep the exception after this call.
            System.Exception error = workerError;
            workerError = null;
            if (error != null) {
                throw error;
            }
        } finally {
            _g3622._g3635 = false;
            if (!_g3622.ElvaLin_g3626) {
                _g3622._g3624._g1908();
            }
        }
    }
    /// <summary>
    /// Both branches inside the directory check return, so the not-found message at the end is
    /// reached only when path is not an existing directory. _g3629 and _g3630 bracket the work, and
    /// _g3630 runs even if collecting files or the dialog throws.
    /// </summary>
    public static void ShowConversionMessages(string path) {
        if (System.IO.Directory.Exists(path)) {
            try {
                _g3622._g3629();
                System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
                // With App._g40, both .h and .cpp files are collected; otherwise only files ending
                // in App._g118 are collected.
                if (App._g40) {
                    _g1178._g1193(path, "*.h", files);
                    _g1178._g1193(path, "*.cpp", files);
                } else {
                    _g1178._g1193(path, "*" + App._g118, files);
                }
                _g1778 messagesForm;
                bool noMessages;
                // The constructor reports through noMessages whether the files left anything to
                // show. The form is disposed in either case by the finally below.
                messagesForm = new _g1778(files, out noMessages);
                try {
                    if (noMessages) {
                        _g3644._g3645((System.Windows.Forms.Form)_g3622._g3624, "There are no remaining conversion messages for this item.");
                        return;
                    }
                    messagesForm.ShowDialog((System.Windows.Forms.IWin32Window)_g3622._g3624);
                    return;
                } finally {
                    if (messagesForm != null) {
                        ((System.IDisposable)messagesForm).Dispose();
                    }
                }
            } finally {
                _g3622._g3630();
            }
        }
        _g3644._g3645("The path " + path + " was not found.");
    }
    /// <summary>
    /// The App flags pick the mode: ElvaLin_g21 or _g22 is checked first, then _g48, then the
    /// default. A source path may be a single file or a folder. Folder comparisons in the first and
    /// default modes open the _g1735 dialog only when GetFilesToCompare found source files.
    /// </summary>
    public static void ShowComparison(string sourcePath, string targetPath) {
        if (App.ElvaLin_g21 || App._g22) {
            // For a file source, the source is checked before the target, so only the first
            // missing one is reported.
            if (System.IO.File.Exists(sourcePath)) {
                string sourceFile = sourcePath;
                if (System.IO.File.Exists(sourceFile)) {
                    string targetFile = targetPath;
                    if (System.IO.File.Exists(targetFile)) {
                        return;
                    }
                    _g3644._g3645((System.Windows.Forms.Form)_g3622._g3624, "The file " + targetFile + " was not found.");
                    return;
                }
                _g3644._g3645((System.Windows.Forms.Form)_g3622._g3624, "The file " + sourceFile + " was not found.");
                return;
            }
            if (System.IO.Directory.Exists(sourcePath)) {
                string sourceFolder = sourcePath;
                string targetFolder = targetPath;
                System.Collections.Generic.List<string> sourceFiles, targetFiles;
                GetFilesToCompare(sourceFolder, targetFolder, out sourceFiles, out targetFiles);
                if (sourceFiles.Count > 0) {
                    using (_g1735 comparisonForm = new _g1735(sourceFiles, targetFiles)) {
                        comparisonForm.ShowDialog((System.Windows.Forms.IWin32Window)_g3622._g3624);
                    }
                }
                return;
            }
        } else if (App._g48) {
            // In this mode a file source needs the target to be an existing folder rather than a
            // file.
            if (System.IO.File.Exists(sourcePath)) {
                string sourceFile = sourcePath;
                if (System.IO.File.Exists(sourceFile)) {
                    string targetFolder = targetPath;
                    if (!System.IO.Directory.Exists(targetFolder)) {
                        _g3644._g3645((System.Windows.Forms.Form)_g3622._g3624, "The path " + targetFolder + " was not found.");
                        return;
                    }
                } else {
                    _g3644._g3645((System.Windows.Forms.Form)_g3622._g3624, "The file " + sourceFile + " was not found.");
                    return;
                }
            } else if (System.IO.Directory.Exists(sourcePath)) {
                string sourceFolder = sourcePath;
                string targetFolder = targetPath;
                System.Collections.Generic.List<string> sourceFiles, targetFiles;
                GetFilesToCompare(sourceFolder, targetFolder, out sourceFiles, out targetFiles);
                return;
            }
        } else {
            // There are no existence checks here because GetFilesToCompare reports a missing
            // folder and returns empty lists, so Count is 0 and no dialog opens.
            string sourceFolder = sourcePath;
            string targetFolder = targetPath;
            System.Collections.Generic.List<string> sourceFiles, targetFiles;
            GetFilesToCompare(sourceFolder, targetFolder, out sourceFiles, out targetFiles);
            if (sourceFiles.Count > 0) {
                using (_g1735 comparisonForm = new _g1735(sourceFiles, targetFiles)) {
                    comparisonForm.ShowDialog((System.Windows.Forms.IWin32Window)_g3622._g3624);
                }
            }
        }
    }
    /// <summary>
    /// Both out lists are created before any check, so callers can always read Count. The checks
    /// run in this order: source folder, target folder, then whether any source files were found.
    /// Each failure shows a message and leaves both lists empty.
    /// </summary>
    private static void GetFilesToCompare(string sourceFolder, string targetFolder, out System.Collections.Generic.List<string> sourceFiles, out System.Collections.Generic.List<string> targetFiles) {
        sourceFiles = new System.Collections.Generic.List<string>();
        targetFiles = new System.Collections.Generic.List<string>();
        if (System.IO.Directory.Exists(sourceFolder)) {
            if (System.IO.Directory.Exists(targetFolder)) {
                // Source files are gathered for every extension in Options._g850._g883. Then
                // sourceFiles and the list from TorbeLio._g3394 for the source folder are passed
                // to _g894._g898 before the count check.
                string[] extensions = Options._g850._g883;
                System.Collections.Generic.List<string> excludedFiles;
                for (int i = 0; i < extensions.Length; i++) {
                    _g1178._g1193(sourceFolder, "*" + extensions[i], sourceFiles);
                }
                excludedFiles = TorbeLio._g3394(sourceFolder);
                _g894._g898(sourceFiles, excludedFiles);
                if (sourceFiles.Count > 0) {
                    // In these modes targetFiles is built parallel to sourceFiles, so
                    // targetFiles[i] belongs to sourceFiles[i]. In the other modes the target
                    // folder is scanned on its own, and positions need not match.
                    if (App.ElvaLin_g21 || App._g22 || App._g27 || App._g29 || App.ElvaLin_g46) {
                        for (int i = 0; i < sourceFiles.Count; i++) {
                            string targetFile = ElvaLin_g3076._g3118(sourceFiles[i], sourceFolder, targetFolder, false, true, true);
                            // Cuts App._g117.Length characters off the end of the mapped path and
                            // appends App._g118. For example, with a 4-character _g117, a
                            // 20-character mapped path keeps its first 16 characters before _g118
                            // is added. The mapped path must be at least that long or Substring
                            // throws.
                            targetFile = targetFile.Substring(0, targetFile.Length - App._g117.Length) + App._g118;
                            targetFiles.Add(targetFile);
                        }
                        return;
                    }
                    if (App._g40) {
                        string[] targetExtensions = new string[]{".h", ".cpp"};
                        for (int i = 0; i < targetExtensions.Length; i++) {
                            _g1178._g1193(targetFolder, "*" + targetExtensions[i], targetFiles);
                        }
                        return;
                    }
                    _g1178._g1193(targetFolder, "*" + App._g118, targetFiles);
                    return;
                }
                _g3644._g3645((System.Windows.Forms.Form)_g3622._g3624, "The path " + sourceFolder + " did not contain any original source code files.");
                return;
            }
            _g3644._g3645((System.Windows.Forms.Form)_g3622._g3624, "The path " + targetFolder + " was not found.");
            return;
        }
        _g3644._g3645((System.Windows.Forms.Form)_g3622._g3624, "The path " + sourceFolder + " was not found.");
    }
}
