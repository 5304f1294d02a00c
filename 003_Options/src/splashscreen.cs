/*
 * Shared desktop-UI helpers for the converter. SubMain holds the main form and a command-line
 * flag, counts nested wait-cursor requests, opens help, URLs and folders through the shell, wraps
 * the save, open and folder dialogs, checks the output folder, and colors source text in a
 * RichTextBox. MessageHelper shows message boxes owned by SubMain.MainForm when one is set. Both
 * classes read that shared state. While CommandLineMode is on, ShowMessage, ShowNotification,
 * ShowPendingMessage and ShowConversionComplete write to the console instead of opening a window.
 * ValidateTargetFolder clears the flag before each message box it shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.IO;

/// <summary>
/// Every member is static, so the main form, the command-line flag, the busy flag and the
/// wait-cursor count are shared by every caller in the process.
/// </summary>
internal static class SubMain
{
    /// <summary>
    /// Stays null until MainForm is assigned. The CommandLineMode setter and MessageHelper both
    /// check it before touching the form.
    /// </summary>
    private static frmMain _formMain;

    /// <summary>
    /// Win32 call that attaches the process to an existing console. CommandLineMode passes -1,
    /// which selects the parent process's console, so Console.WriteLine output reaches the shell
    /// that launched the program.
    /// </summary>
    [DllImport("kernel32.dll")]
    static extern bool AttachConsole(int dwProcessId);

    /// <summary>
    /// Owner for message boxes and the form that carries the notification icon. MessageHelper falls
    /// back to ownerless boxes while it is null.
    /// </summary>
    public static frmMain MainForm
    {
        get { return _formMain; }
        set { _formMain = value; }
    }

    private static bool _commandLineMode = false;
    /// <summary>
    /// Turning the flag on attaches to the parent console. Turning it from on to off puts the main
    /// form's window back into normal editing layout.
    /// </summary>
    public static bool CommandLineMode
    {
        get { return _commandLineMode; }
        set
        {
            // Only the true-to-false transition enters this block. Setting false while already
            // false, or setting true, skips the restore.
            if (_commandLineMode && !value) // if toggling from command line off
            {
                // With no form assigned there is nothing to restore, but the flag is still cleared
                // below.
                if (_formMain != null)
                {
                    // restore the window on toggling
                    _formMain.WindowState = FormWindowState.Normal;
                    _formMain.ShowEditorSearchRow();
                    _formMain.ShowEditorRow();
                    // The find panels are reset only when the application has them enabled. The
                    // editor rows are shown in either case.
                    if (App.FindPanelsEnabled)
                    {
                        _formMain.ResetFindPanels();
                    }
                }
            }
            // The flag is stored after the restore, so the form methods above still see
            // CommandLineMode as true while they run.
            _commandLineMode = value;
            if (_commandLineMode)
            {
                // This runs on every assignment of true, including when the flag was already true.
                // The returned bool is ignored.
                AttachConsole(-1);
            }
        }
    }

    /// <summary>
    /// Builds a summary from the caller's start tick and line count, then prints it to the console
    /// or hands it to ShowNotification.
    /// </summary>
    public static void ShowConversionComplete(int startTickCount, int convertedLines)
    {
        String msg;
        if (convertedLines > 0)
        {
            // Integer division truncates to whole seconds. Example: a start tick of 10000 and a
            // current tick of 13500 give 3500 / 1000 = 3 seconds.
            int totalTime = (System.Environment.TickCount - startTickCount) / 1000;
            msg = "The conversion to " + Convert.ToString(App.TargetLanguage) +
                " is complete: " + App.ProductName +
                " converted " + convertedLines.ToString() + " lines in " + totalTime.ToString() + " seconds.";
        }
        else
        {
            // Any count of zero or below, negative included, produces this message and no timing.
            msg = "No lines of code were converted.";
        }
        // In command-line mode the message goes straight to the console and the method returns
        // before ShowNotification.
        if (CommandLineMode)
        {
            Console.WriteLine(msg);
            return;
        }
        MessageHelper.ShowNotification(msg);
    }

    /// <summary>
    /// Nesting counter. Example: Begin, Begin, End leaves the count at 1 and keeps the wait cursor;
    /// the second End brings it to 0 and restores the default cursor.
    /// </summary>
    private static int waitCount = 0;
    public static void BeginWaitCursor()
    {
        waitCount++;
        Cursor.Current = Cursors.WaitCursor;
    }

    public static void EndWaitCursor()
    {
        waitCount--;
        // Extra End calls clamp the count at zero, so a later Begin/End pair still balances.
        if (waitCount < 0)
        {
            waitCount = 0;
        }
        if (waitCount == 0)
        {
            Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// Drops all outstanding Begin calls at once, whatever the nesting depth.
    /// </summary>
    public static void ResetWaitCursor()
    {
        waitCount = 0;
        Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// With an empty anchor the help file is opened through the shell. With an anchor, the code
    /// looks for Chrome and then Firefox under the 32-bit Program Files folder, then under the
    /// regular one, and opens the file URL with the fragment in the first browser it finds. If
    /// neither is found, the shell gets the URL.
    /// </summary>
    public static void ShowHelp(string anchor = "")
    {
        if (anchor.Length > 0)
        {
            String OpenIn = "";
            // ProgramFiles(x86) is not defined on 32-bit Windows, which is why each directory
            // check first tests for null or empty.
            String programFilesPath = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            if (!String.IsNullOrEmpty(programFilesPath) && System.IO.Directory.Exists(programFilesPath + @"\Google\Chrome"))
            {
                OpenIn = "chrome.exe";
            }
            else if (!String.IsNullOrEmpty(programFilesPath) && System.IO.Directory.Exists(programFilesPath + @"\Mozilla Firefox"))
            {
                OpenIn = "firefox.exe";
            }
            // The second folder is searched only when the x86 folder held neither browser.
            if (OpenIn == "")
            {
                programFilesPath = Environment.GetEnvironmentVariable("ProgramFiles");
                if (!String.IsNullOrEmpty(programFilesPath) && System.IO.Directory.Exists(programFilesPath + @"\Google\Chrome"))
                {
                    OpenIn = "chrome.exe";
                }
                else if (!String.IsNullOrEmpty(programFilesPath) && System.IO.Directory.Exists(programFilesPath + @"\Mozilla Firefox"))
                {
                    OpenIn = "firefox.exe";
                }
            }
            if (OpenIn != "")
            {
                Process.Start(new ProcessStartInfo(OpenIn, "\"file:///" + App.HelpFilePath + "#" + anchor + "\"") { UseShellExecute = true });
            }
            else
            {
                // With no known browser, the whole quoted URL, fragment included, is handed to the
                // shell as the file to open.
                Process.Start(new ProcessStartInfo("\"file:///" + App.HelpFilePath + "#" + anchor + "\"") { UseShellExecute = true });
            }
        }
        else
        {
            Process.Start(new ProcessStartInfo("\"file:///" + App.HelpFilePath + "\"") { UseShellExecute = true });
        }
    }

    /// <summary>
    /// UseShellExecute makes the shell pick the registered handler for the URL.
    /// </summary>
    public static void OpenUrl(string url)
    {
        Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
    }

    /// <summary>
    /// Backing flag for IsBusy. The setter stores it with no side effect.
    /// </summary>
    private static bool _checkBusy = false;
    public static bool IsBusy
    {
        // Reading IsBusy has a side effect. Whenever the flag is set, each read shows the "please
        // wait" box before returning true.
        get
        {
            if (_checkBusy)
            {
                MessageHelper.ShowInformation("Code is being converted - please wait ...");
                return true;
            }
            return false;
        }
        set
        {
            _checkBusy = value;
        }
    }

    /// <summary>
    /// Opens the folder in the shell's default viewer. A missing folder only produces an
    /// information box.
    /// </summary>
    public static void OpenFolder(String folderName)
    {
        if (System.IO.Directory.Exists(folderName))
        {
            Process.Start(new ProcessStartInfo(folderName) { UseShellExecute = true });
        }
        else
        {
            MessageHelper.ShowInformation("The path " + folderName + " was not found.");
        }
    }

    /// <summary>
    /// The file must exist before its parent directory is looked up. The two failures give
    /// different messages.
    /// </summary>
    public static void OpenContainingFolder(String filename)
    {
        if (System.IO.File.Exists(filename))
        {
            String folderName = System.IO.Path.GetDirectoryName(filename);
            if (System.IO.Directory.Exists(folderName))
            {
                Process.Start(new ProcessStartInfo(folderName) { UseShellExecute = true });
            }
            else
            {
                MessageHelper.ShowInformation("The path " + folderName + " was not found.");
            }
        }
        else
        {
            MessageHelper.ShowInformation("The file " + filename + " was not found.");
        }
    }

    /// <summary>
    /// Checks run in order: the target is not empty, not equal to the source folder, not inside it,
    /// and exists or can be created. Each failure clears CommandLineMode before showing its message
    /// box and returns false.
    /// </summary>
    public static bool ValidateTargetFolder(string targetFolderPath, string mainFolderPath)
    {
        // An empty target fails at once, whatever mainFolderPath holds.
        if (targetFolderPath.Length == 0)
        {
            if (SubMain.CommandLineMode)
            {
                SubMain.CommandLineMode = false;
            }
            MessageHelper.ShowInformation("A folder was not selected for the converted files.");
            return false;
        }
        else if (mainFolderPath.Length > 0 && targetFolderPath == mainFolderPath)
        {
            // The equality test uses string ==, which is ordinal and case-sensitive. An empty
            // mainFolderPath skips both source-folder checks.
            if (SubMain.CommandLineMode)
            {
                SubMain.CommandLineMode = false;
            }
            MessageHelper.ShowInformation("The target folder cannot be the same as the " + Convert.ToString(App.SourceLanguage) + " folder.");
            return false;
        }
        else if (mainFolderPath.Length > 0 && StringUtilities.MatchesAt(targetFolderPath, 0, mainFolderPath + System.IO.Path.DirectorySeparatorChar, false, true, false))
        {
            // The prefix test appends a directory separator to the source path. With source
            // C:\src, a target of C:\src\out is rejected, while C:\src2 does not match and passes.
            if (SubMain.CommandLineMode)
            {
                SubMain.CommandLineMode = false;
            }
            MessageHelper.ShowInformation("The target folder cannot be within the " + Convert.ToString(App.SourceLanguage) + " folder.");
            return false;
        }
        // Creation is tried only after the path rules pass. Any exception is swallowed, and the
        // existence check below decides the result.
        if (!System.IO.Directory.Exists(targetFolderPath))
        {
            try
            {
                System.IO.Directory.CreateDirectory(targetFolderPath);
            }
            catch
            {
            }
            if (!System.IO.Directory.Exists(targetFolderPath))
            {
                if (SubMain.CommandLineMode)
                {
                    SubMain.CommandLineMode = false;
                }
                MessageHelper.ShowInformation("The target folder specified could not be created.");
                return false;
            }
        }
        // Reached only when the folder existed already or was created just now.
        return true;
    }

    /// <summary>
    /// Moves the other editor's caret to the same relative position. Example: a caret at 50 in a
    /// 200-character text is 0.25, so in a 400-character text the caret goes to Floor(100) = 100.
    /// Focus then moves to that editor, which scrolls to the caret. If either text is empty,
    /// nothing happens and no division takes place.
    /// </summary>
    public static void SyncEditorPosition(RichTextBox theEditor, RichTextBox otherEditor)
    {
        if (theEditor.Text.Length > 0 && otherEditor.Text.Length > 0)
        {
            double currLocationInPercent = (double)theEditor.SelectionStart / (double)theEditor.Text.Length;
            otherEditor.SelectionStart = (int)Math.Floor(currLocationInPercent * otherEditor.Text.Length);
            otherEditor.Focus();
            otherEditor.ScrollToCaret();
        }
    }

    /// <summary>
    /// Returns the chosen path, or an empty string when the dialog is not confirmed with OK.
    /// </summary>
    public static String GetSaveFileName(String SaveDialogTitle, String filter, String defaultExt, String initialDir, String FileName_IN, System.Windows.Forms.Form formCaller)
    {
        using (var outputFileDialog = new System.Windows.Forms.SaveFileDialog())
        {
            outputFileDialog.Title = SaveDialogTitle;
            outputFileDialog.Filter = filter;
            // Leading dots are stripped, so ".cs" and "cs" both become "cs".
            outputFileDialog.DefaultExt = defaultExt.TrimStart(new char[] { '.' });
            outputFileDialog.RestoreDirectory = true;
            outputFileDialog.OverwritePrompt = true;
            outputFileDialog.AddExtension = true;
            // An empty suggested name leaves the dialog's own default.
            if (FileName_IN.Length > 0)
            {
                outputFileDialog.FileName = FileName_IN;
            }
            // The initial directory is applied only when it exists on disk.
            if (initialDir.Length > 0 && System.IO.Directory.Exists(initialDir))
            {
                outputFileDialog.InitialDirectory = initialDir;
            }
            // A null caller shows an ownerless dialog. Otherwise the caller owns it.
            if (formCaller == null)
            {
                if (outputFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return outputFileDialog.FileName;
                }
            }
            else
            {
                if (outputFileDialog.ShowDialog(formCaller) == System.Windows.Forms.DialogResult.OK)
                {
                    return outputFileDialog.FileName;
                }
            }
            return "";
        }
    }

    /// <summary>
    /// Same contract as GetSaveFileName, except that the dialog requires the chosen file and path
    /// to exist.
    /// </summary>
    public static String GetOpenFileName(String OpenDialogTitle, String filter, String defaultExt, String initialDir, String FileName_IN, System.Windows.Forms.Form formCaller)
    {
        using (var inputFileDialog = new System.Windows.Forms.OpenFileDialog())
        {
            inputFileDialog.Title = OpenDialogTitle;
            inputFileDialog.Filter = filter;
            inputFileDialog.DefaultExt = defaultExt.TrimStart(new char[] { '.' });
            inputFileDialog.RestoreDirectory = true;
            inputFileDialog.CheckFileExists = true;
            inputFileDialog.CheckPathExists = true;
            inputFileDialog.AddExtension = true;
            if (FileName_IN.Length > 0)
            {
                inputFileDialog.FileName = FileName_IN;
            }
            if (initialDir.Length > 0 && System.IO.Directory.Exists(initialDir))
            {
                inputFileDialog.InitialDirectory = initialDir;
            }
            if (inputFileDialog.ShowDialog(formCaller) == System.Windows.Forms.DialogResult.OK)
            {
                return inputFileDialog.FileName;
            }
            return "";
        }
    }

    /// <summary>
    /// Returns the selected folder, or an empty string on cancel. The starting selection is applied
    /// only when initialDir exists.
    /// </summary>
    public static string GetFolderName(string description, string initialDir, bool showNewFolderButton, System.Windows.Forms.Form owner)
    {
        using (FolderBrowserDialog selectFolder = new FolderBrowserDialog())
        {
            selectFolder.Description = description;
            selectFolder.ShowNewFolderButton = showNewFolderButton;
            if (System.IO.Directory.Exists(initialDir))
            {
                selectFolder.SelectedPath = initialDir;
            }
            if (selectFolder.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
            {
                return selectFolder.SelectedPath;
            }
            return "";
        }
    }
    /// <summary>
    /// Colors code in two passes while the box is hidden. The line pass colors keywords, types,
    /// include or module names, preprocessor terms, and line and block comments. The string pass
    /// colors literals whose opening quote is not already in comment color. Offsets computed on
    /// codeToConvertOriginal are passed directly to Select, so that string must match the control's
    /// text character for character.
    /// </summary>
    public static void ColorizeCode(RichTextBox codeToConvert, String codeToConvertOriginal, HashSet<string> keyWords, List<string> preprocessorTerms, String ExtraCommentSymbol, PreprocessorIdentifierCase PPIdentifierCase)
    {
        codeToConvert.Visible = false;
        codeToConvert.Clear();
        codeToConvert.Text = codeToConvertOriginal; // required to normalize carriage returns/line feeds
        // Reading Text back makes the working string identical to the control's contents, so every
        // index taken from it is a valid Select offset.
        codeToConvertOriginal = codeToConvert.Text;
        // Colors are looked up once here through TorbeLio.GetColor, one per snippet item kind, and
        // reused for every match.
        Color keyWordColor = TorbeLio.GetColor(SnippetColorItem.KeywordItems);
        Color typeColor = TorbeLio.GetColor(SnippetColorItem.TypeItems);
        Color commentColor = TorbeLio.GetColor(SnippetColorItem.CommentItems);
        Color stringLiteralColor = TorbeLio.GetColor(SnippetColorItem.StringLiteralItems);
        Color includeFilesOrModuleNamesColor = TorbeLio.GetColor(SnippetColorItem.IncludeFilesOrModuleNames);
        Color preprocessorTermColor = TorbeLio.GetColor(SnippetColorItem.PreprocessorTermItems);

        // For Python the line-comment symbol is always "#", whatever the caller passed.
        if (PPIdentifierCase == PreprocessorIdentifierCase.PythonCode)
        {
            ExtraCommentSymbol = "#";
        }
        try
        {
            //
            // to handle strings containing \"
            //
            if (PPIdentifierCase != PreprocessorIdentifierCase.VBCode)
            {
                // Each backslash-quote pair that IsEscapedAt confirms is overwritten with "~~".
                // The replacement has the same length, so offsets stay valid, and the escaped
                // quote is no longer found when comments and strings are scanned. Example: "a\"b"
                // becomes "a~~b" for the rest of the scan. The pairs are restored after the line
                // pass.
                int startIndex = -1;
                while ((startIndex = CSharpMethods.IndexOfOrdinal(codeToConvertOriginal, "\\\"", startIndex + 1)) > -1)
                {
                    if (StringUtilities.IsEscapedAt(codeToConvertOriginal, startIndex + 1)) // ignore the case where the string ends in \\ followed by "
                    {
                        codeToConvertOriginal = StringUtilities.ReplaceAt(codeToConvertOriginal, startIndex, 2, "~~");
                    }
                }
            }
            // Carries an open block comment from one line to the next.
            bool withinBlockComment = false;
            // Index of the newline before the current line. Starting at -1 makes the first line
            // begin at offset 0.
            int previousLineMarker = -1;
            do
            {
                // The extracted line excludes the newline. The last line, which has no newline,
                // runs to the end of the text.
                int currentLineMarker = codeToConvertOriginal.IndexOf('\n', previousLineMarker + 1);
                string line;
                if (currentLineMarker == -1)
                {
                    line = codeToConvertOriginal.Substring(previousLineMarker + 1);
                }
                else
                {
                    line = codeToConvertOriginal.Substring(previousLineMarker + 1, currentLineMarker - previousLineMarker - 1);
                }
                // Empty lines are skipped, but the marker still advances below.
                if (line.Length > 0)
                {
                    int lengthOfIgnoredPrefix = -1;
                    bool haveStartingBlockCommentSymbol = false;
                    // Block comments are searched for only outside VB and Python code, only when
                    // App.LineCommentsOnly is off, and only when no block is already open.
                    if (!withinBlockComment && PPIdentifierCase != PreprocessorIdentifierCase.VBCode && PPIdentifierCase != PreprocessorIdentifierCase.PythonCode && !App.LineCommentsOnly)
                    {
                        lengthOfIgnoredPrefix = StringUtilities.IndexOfOutsideStrings(line, "/*", 0, false, true);
                        withinBlockComment = (lengthOfIgnoredPrefix > -1 && (lengthOfIgnoredPrefix - 1 <= -1 || line[lengthOfIgnoredPrefix - 1] != '/'));
                        if (withinBlockComment)
                        {
                            // Distinguishes a block that begins the line from one that follows
                            // code on the same line.
                            haveStartingBlockCommentSymbol = StringUtilities.MatchesAt(line, 0, "/*", true, true, true);
                        }
                    }
                    // A line that begins a block comment is never also treated as a line comment.
                    bool haveLineCommentSymbol = !haveStartingBlockCommentSymbol && StringUtilities.MatchesAt(line, 0, ExtraCommentSymbol, true, true, true);
                    if (withinBlockComment || haveLineCommentSymbol)
                    {
                        int indexBlockEnd;
                        if (withinBlockComment)
                        {
                            if (!haveStartingBlockCommentSymbol)
                            {
                                // The whole line is colored first. The comment selection made
                                // below then repaints its own range in the comment color.
                                List<IdentifyCodeMatch> prefixKeyWordMatches, prefixTypeMatches, prefixIncludeFilesOrModuleNamesMatches, prefixPreprocessorTermMatches;
                                CodeIdentifier.Identify(keyWords, line, PPIdentifierCase, preprocessorTerms, out prefixKeyWordMatches, out prefixTypeMatches, out prefixIncludeFilesOrModuleNamesMatches, out prefixPreprocessorTermMatches);

                                foreach (IdentifyCodeMatch match in prefixKeyWordMatches)
                                {
                                    // Match.Start is relative to the line. Adding
                                    // previousLineMarker + 1 converts it to a text offset.
                                    // Example: with the previous newline at 119 and a match at 4,
                                    // Select starts at 124.
                                    codeToConvert.Select(match.Start + previousLineMarker + 1, match.Length);
                                    codeToConvert.SelectionColor = keyWordColor;
                                }

                                foreach (IdentifyCodeMatch match in prefixIncludeFilesOrModuleNamesMatches)
                                {
                                    codeToConvert.Select(match.Start + previousLineMarker + 1, match.Length);
                                    codeToConvert.SelectionColor = includeFilesOrModuleNamesColor;
                                }

                                foreach (IdentifyCodeMatch match in prefixPreprocessorTermMatches)
                                {
                                    codeToConvert.Select(match.Start + previousLineMarker + 1, match.Length);
                                    codeToConvert.SelectionColor = preprocessorTermColor;
                                }

                                // Types are painted last, so where match ranges overlap the type
                                // color wins.
                                foreach (IdentifyCodeMatch match in prefixTypeMatches)
                                {
                                    codeToConvert.Select(match.Start + previousLineMarker + 1, match.Length);
                                    codeToConvert.SelectionColor = typeColor;
                                }
                            }
                            // Finds where the block ends on this line. -1 means the comment
                            // continues onto the next line.
                            indexBlockEnd = CSharpMethods.IndexOfOrdinal(line, "*/");
                            if (indexBlockEnd > -1 && indexBlockEnd + 2 < line.Length &&
                                StringUtilities.MatchesAt(line, indexBlockEnd + 2, "/*", true, true, true)) { indexBlockEnd = CSharpMethods.IndexOfOrdinal(line, "*/", indexBlockEnd + 2); }
                        }
                        else
                        {
                            // A line comment has no closing marker, so it runs to the end of the
                            // line.
                            indexBlockEnd = -1;
                        }
                        if (haveLineCommentSymbol || haveStartingBlockCommentSymbol)
                        {
                            if (indexBlockEnd == -1)
                            {
                                codeToConvert.Select(previousLineMarker + 1, line.Length);
                            }
                            else
                            {
                                codeToConvert.Select(previousLineMarker + 1, indexBlockEnd + "*/".Length);
                            }
                        }
                        else if (withinBlockComment)
                        {
                            if (indexBlockEnd == -1)
                            {
                                codeToConvert.Select((previousLineMarker + 1) + lengthOfIgnoredPrefix, line.Length - lengthOfIgnoredPrefix);
                            }
                            else
                            {
                                codeToConvert.Select((previousLineMarker + 1) + lengthOfIgnoredPrefix, indexBlockEnd + "*/".Length - lengthOfIgnoredPrefix);
                            }
                        }
                        codeToConvert.SelectionColor = commentColor;
                        if (withinBlockComment && indexBlockEnd > -1)
                        {
                            withinBlockComment = false;
                        }
                    }
                    else
                    {
                        // A line outside any comment: its matches are colored, then any trailing
                        // line comment.
                        List<IdentifyCodeMatch> keyWordMatches, typeMatches, preprocessorTermMatches, includeFilesOrModuleNamesMatches;
                        CodeIdentifier.Identify(keyWords, line, PPIdentifierCase, preprocessorTerms, out keyWordMatches, out typeMatches, out includeFilesOrModuleNamesMatches, out preprocessorTermMatches);

                        foreach (IdentifyCodeMatch match in keyWordMatches)
                        {
                            codeToConvert.Select(match.Start + previousLineMarker + 1, match.Length);
                            codeToConvert.SelectionColor = keyWordColor;
                        }

                        foreach (IdentifyCodeMatch match in includeFilesOrModuleNamesMatches)
                        {
                            codeToConvert.Select(match.Start + previousLineMarker + 1, match.Length);
                            codeToConvert.SelectionColor = includeFilesOrModuleNamesColor;
                        }

                        foreach (IdentifyCodeMatch match in preprocessorTermMatches)
                        {
                            codeToConvert.Select(match.Start + previousLineMarker + 1, match.Length);
                            codeToConvert.SelectionColor = preprocessorTermColor;
                        }

                        foreach (IdentifyCodeMatch match in typeMatches)
                        {
                            codeToConvert.Select(match.Start + previousLineMarker + 1, match.Length);
                            codeToConvert.SelectionColor = typeColor;
                        }
                        // Only a comment symbol outside string literals counts. Everything from it
                        // to the end of the line becomes comment-colored.
                        int commentMarker3 = StringUtilities.IndexOfOutsideStrings(line, ExtraCommentSymbol, 0, true, true);
                        if (commentMarker3 > -1)
                        {
                            codeToConvert.Select(commentMarker3 + previousLineMarker + 1, line.Length - commentMarker3);
                            codeToConvert.SelectionColor = commentColor;
                        }
                    }
                }
                // The loop ends after the last line, when IndexOf returned -1, or once a newline
                // lies beyond offset 100000. Lines after that point get no keyword or comment
                // coloring.
                previousLineMarker = currentLineMarker;
            }
            while (previousLineMarker <= 100000 && previousLineMarker > -1);
            if (PPIdentifierCase != PreprocessorIdentifierCase.VBCode)
            {
                // Restores the escaped-quote pairs masked before the line pass, so the string pass
                // sees the original backslashes.
                codeToConvertOriginal = codeToConvertOriginal.Replace("~~", "\\\"");
            }
            int quoteStart = -1;
            // Each hit is a candidate opening quote. After a literal is colored, the search
            // resumes past its closing quote.
            while ((quoteStart = codeToConvertOriginal.IndexOf('\"', quoteStart + 1)) > 0)
            {
                // Outside VB, a quote preceded by an apostrophe or a backslash is not treated as
                // an opener. In VB a backslash does not escape, so every quote qualifies.
                if ((PPIdentifierCase == PreprocessorIdentifierCase.VBCode) ||
                    ((codeToConvertOriginal[quoteStart - 1] != '\'') &&
                    (codeToConvertOriginal[quoteStart - 1] != '\\')))
                {
                    // Selecting the single quote character reveals its current color. Quotes
                    // inside comments already carry the comment color and are skipped.
                    codeToConvert.Select(quoteStart, 1);
                    if (codeToConvert.SelectionColor != commentColor)
                    {
                        bool stringVerbatimJavaCsharp = false;
                        bool stringStartedWithO_Quote = false;
                        bool hasCSharp11RawStringQuote = false;
                        string oneOrMoreQuoteChars = "";
                        bool rawStringCPlus = false;
                        bool hasCPlus11RawStringQuote = false;
                        string uCharsRBeforeOpenQuoteCPlus11 = "";
                        // For Java and Python, three quotes in a row that are not preceded by a
                        // backslash set hasCSharp11RawStringQuote. The search below then looks for
                        // a closing triple quote.
                        if (PPIdentifierCase == PreprocessorIdentifierCase.JavaCode) { hasCSharp11RawStringQuote = (quoteStart == 0 || codeToConvertOriginal[quoteStart - 1] != '\\') && quoteStart + 2 < codeToConvertOriginal.Length && codeToConvertOriginal[quoteStart + 1] == '"' && codeToConvertOriginal[quoteStart + 2] == '"'; }
                        else if (PPIdentifierCase == PreprocessorIdentifierCase.PythonCode) { hasCSharp11RawStringQuote = (quoteStart == 0 || codeToConvertOriginal[quoteStart - 1] != '\\') && quoteStart + 2 < codeToConvertOriginal.Length && codeToConvertOriginal[quoteStart + 1] == '"' && codeToConvertOriginal[quoteStart + 2] == '"'; }
                        else if (PPIdentifierCase == PreprocessorIdentifierCase.CSharpCode)
                        {
                            // A quote right after '@' starts a C# verbatim literal, where a
                            // doubled quote stands for one quote.
                            stringVerbatimJavaCsharp = quoteStart > 0 && codeToConvertOriginal[quoteStart - 1] == '@';
                            // Three or more quotes that are not verbatim start a C# raw literal.
                            // The closing run must be the same length.
                            if (!stringVerbatimJavaCsharp) { stringStartedWithO_Quote = (quoteStart == 0 || codeToConvertOriginal[quoteStart - 1] != '\\') && quoteStart + 2 < codeToConvertOriginal.Length && codeToConvertOriginal[quoteStart + 1] == '"' && codeToConvertOriginal[quoteStart + 2] == '"'; }
                            if (stringStartedWithO_Quote)
                            {
                                // Counts the opening run. Example: four quotes give
                                // oneOrMoreQuoteChars of four quotes, so three quotes inside the
                                // literal do not close it.
                                int countOfQuotes = 3;
                                for (int i = quoteStart + 3; i < codeToConvertOriginal.Length; i++)
                                {
                                    if (codeToConvertOriginal[i] != (char)'"')
                                    {
                                        break;
                                    }
                                    countOfQuotes++;
                                } // end for
                                oneOrMoreQuoteChars = new String('"', countOfQuotes);
                            }
                        }
                        else if (PPIdentifierCase == PreprocessorIdentifierCase.CPlusCode && quoteStart > 0 && codeToConvertOriginal[quoteStart - 1] == 'R') { int parenOpen = codeToConvertOriginal.IndexOf('(', quoteStart + 1); if (parenOpen > -1) { rawStringCPlus = true; if (parenOpen > quoteStart + 1) { uCharsRBeforeOpenQuoteCPlus11 = ")" + codeToConvertOriginal.Substring(quoteStart + 1, parenOpen - quoteStart - 1); } else { uCharsRBeforeOpenQuoteCPlus11 = ")"; } } }
                        // For a C++ literal such as R"xy( ... )xy", the branch above builds the
                        // closing sequence ")xy" and sets rawStringCPlus. Without a delimiter the
                        // sequence is just ")".
                        int quoteEnd = -1;
                        int quoteFind = quoteStart;
                        // The search starts after the whole opening run, so no quote of that run
                        // is mistaken for the close.
                        if (stringStartedWithO_Quote) { quoteFind = quoteStart + (oneOrMoreQuoteChars.Length - 1); }
                        else if (hasCSharp11RawStringQuote || hasCPlus11RawStringQuote) { quoteFind = quoteStart + 2; }
                        // Each literal form has its own closing rule. C# raw literals need the
                        // full run. Triple-quoted strings need exactly three unescaped quotes.
                        // Verbatim and VB strings skip doubled quotes. C++ raw literals need the
                        // delimiter sequence ending right before the quote. Ordinary strings close
                        // at the first unescaped quote.
                        while (true)
                        {
                            quoteFind = codeToConvertOriginal.IndexOf('\"', quoteFind + 1);
                            if (stringStartedWithO_Quote) { if (!StringUtilities.MatchesAt(codeToConvertOriginal, quoteFind, oneOrMoreQuoteChars, false, false, true)) { continue; } quoteEnd = quoteFind; break; }
                            else if (hasCSharp11RawStringQuote || hasCPlus11RawStringQuote)
                            {
                                // A closing triple quote needs two more quotes after this one and
                                // no fourth quote right after them. A quote at the very end of the
                                // text cannot close it.
                                if (quoteFind + 2 >= codeToConvertOriginal.Length) { continue; }
                                if (codeToConvertOriginal[quoteFind + 1] != '"') { continue; }
                                if (codeToConvertOriginal[quoteFind + 2] != '"') { continue; }
                                if (quoteFind + 3 == codeToConvertOriginal.Length) { quoteEnd = quoteFind; break; }
                                if (codeToConvertOriginal[quoteFind + 3] == '"') { continue; }
                                // A backslash before the triple quote is checked with
                                // IsEscapedQuote. A triple quote that counts as escaped does not
                                // close the string.
                                if (codeToConvertOriginal[quoteFind - 1] == '\\') { if (StringUtilities.IsEscapedQuote(codeToConvertOriginal, quoteFind)) { continue; } }
                                quoteEnd = quoteFind; break;
                            }
                            else if (stringVerbatimJavaCsharp || (PPIdentifierCase == PreprocessorIdentifierCase.VBCode))
                            {
                                // A doubled quote is an escaped quote. Both characters are skipped
                                // and the search goes on.
                                if (quoteFind + 1 < codeToConvertOriginal.Length && codeToConvertOriginal[quoteFind + 1] == '\"')
                                {
                                    quoteFind++;
                                    continue;
                                }
                                quoteEnd = quoteFind;
                                break;
                            }
                            else if (rawStringCPlus) { if (!StringUtilities.MatchesEndingAt(codeToConvertOriginal, quoteFind - 1, uCharsRBeforeOpenQuoteCPlus11, false, true, true)) { continue; } quoteEnd = quoteFind; break; }
                            else if (!StringUtilities.IsEscapedAt(codeToConvertOriginal, quoteFind))
                            {
                                // The first quote that IsEscapedAt does not report as escaped
                                // closes an ordinary string.
                                quoteEnd = quoteFind;
                                break;
                            }
                        } // end while (true)
                        if (quoteEnd > quoteStart)
                        {
                            // The selection runs through the full closing sequence. Example: a
                            // triple-quoted string with quoteStart 10 and quoteEnd 20 gives
                            // Select(10, 1 + 22 - 10 = 13), which covers offsets 10 through 22.
                            if (stringStartedWithO_Quote) { codeToConvert.Select(quoteStart, 1 + ((quoteEnd + oneOrMoreQuoteChars.Length - 1) - quoteStart)); }
                            else if (hasCSharp11RawStringQuote || hasCPlus11RawStringQuote) { codeToConvert.Select(quoteStart, 1 + ((quoteEnd + 2) - quoteStart)); }
                            else { codeToConvert.Select(quoteStart, 1 + (quoteEnd - quoteStart)); }
                            codeToConvert.SelectionColor = stringLiteralColor;
                            // Moving quoteStart to the last closing quote keeps the closing quotes
                            // from being read as a new opener on the next search.
                            if (stringStartedWithO_Quote) { quoteStart = quoteEnd + (oneOrMoreQuoteChars.Length - 1); }
                            else if (hasCSharp11RawStringQuote || hasCPlus11RawStringQuote) { quoteStart = quoteEnd + 2; }
                            else { quoteStart = quoteEnd; }
                        }
                    }
                }
            }
            // Clears the selection and puts the caret at the start, so the last colored range is
            // not left highlighted.
            codeToConvert.Select(0, 0);
        }
        finally
        {
            // The box is made visible again even when coloring throws.
            codeToConvert.Visible = true;
        }
    }
}

/// <summary>
/// Every box uses App.ProductName in its title. Without an explicit owner, SubMain.MainForm owns
/// the box when it is set. The console-aware methods check SubMain.CommandLineMode first.
/// </summary>
internal static class MessageHelper
{
    /// <summary>
    /// DebuggerHidden keeps the debugger from stepping into or stopping inside these wrappers.
    /// </summary>
    [DebuggerHidden]
    public static void ShowInformation(string msg)
    {
        // With no main form assigned, the box is shown without an owner.
        if (SubMain.MainForm == null)
        {
            MessageBox.Show(msg, App.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
        else
        {
            MessageBox.Show(SubMain.MainForm, msg, App.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
    }
    [DebuggerHidden]
    public static void ShowInformation(System.Windows.Forms.Form owner, string msg)
    {
        MessageBox.Show(owner, msg, App.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
    }
    /// <summary>
    /// Returns true only when Yes is clicked. The flag chooses whether Yes or No is the default
    /// button.
    /// </summary>
    [DebuggerHidden]
    public static bool AskYesNo(System.Windows.Forms.Form formBeingDisplayed, string question, bool yesIsTheDefaultButton)
    {
        if (yesIsTheDefaultButton)
        {
            return (MessageBox.Show(formBeingDisplayed, question, App.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.Yes);
        }
        else
        {
            return (MessageBox.Show(formBeingDisplayed, question, App.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.Yes);
        }
    }
    [DebuggerHidden]
    public static void ShowError(string msg)
    {
        if (SubMain.MainForm == null)
        {
            MessageBox.Show(msg, App.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        else
        {
            MessageBox.Show(SubMain.MainForm, msg, App.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
    }
    [DebuggerHidden]
    public static void ShowError(System.Windows.Forms.Form owner, string msg)
    {
        MessageBox.Show(owner, msg, App.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
    }
    /// <summary>
    /// Differs from ShowError only in the title, which adds "Application Error" to the product
    /// name.
    /// </summary>
    [DebuggerHidden]
    public static void ShowApplicationError(string msg)
    {
        if (SubMain.MainForm == null)
        {
            MessageBox.Show(msg, App.ProductName + " Application Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        else
        {
            MessageBox.Show(SubMain.MainForm, msg, App.ProductName + " Application Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Prints to the console in command-line mode. Otherwise it shows a modal information box.
    /// </summary>
    public static void ShowMessage(string msg)
    {
        if (SubMain.CommandLineMode)
        {
            Console.WriteLine(msg);
        }
        else
        {
            MessageHelper.ShowInformation(msg);
        }
    }

    /// <summary>
    /// In the GUI the message appears as a balloon tip on the main form's notify icon, with a 20000
    /// ms timeout. The icon is made visible first. Without a main form, it falls back to an
    /// information box.
    /// </summary>
    public static void ShowNotification(string msg)
    {
        if (SubMain.CommandLineMode)
        {
            Console.WriteLine(msg);
        }
        else
        {
            if (SubMain.MainForm == null)
            {
                MessageHelper.ShowInformation(msg);
            }
            else
            {
                SubMain.MainForm.notifyIcon.Icon = System.Drawing.SystemIcons.Information;
                SubMain.MainForm.notifyIcon.Visible = true;
                SubMain.MainForm.notifyIcon.ShowBalloonTip(20000, App.ProductName, msg, System.Windows.Forms.ToolTipIcon.Info);
            }
        }
    }

    /// <summary>
    /// Shows App.PendingMessage once, on the console or in an OkMessageForm. The flag is cleared
    /// afterward, so a second call does nothing until a new message is pending.
    /// </summary>
    [DebuggerHidden]
    public static void ShowPendingMessage()
    {
        if (App.HasPendingMessage)
        {
            if (SubMain.CommandLineMode)
            {
                Console.WriteLine(App.PendingMessage);
            }
            else
            {
                // The form is disposed when the using block ends, after the modal dialog closes.
                using (OkMessageForm okMessage = new OkMessageForm(App.PendingMessage))
                {
                    if (SubMain.MainForm == null)
                    {
                        okMessage.ShowDialog();
                    }
                    else
                    {
                        okMessage.ShowDialog(SubMain.MainForm);
                    }
                }
            }
            App.HasPendingMessage = false;
        }
    }

    /// <summary>
    /// Builds one warning listing each interrupted statement. InterruptedStatementFiles is read by
    /// the same index as InterruptedStatements. An empty list shows nothing.
    /// </summary>
    public static void ShowInterruptedStatementsWarning()
    {
        List<string> statementText = App.InterruptedStatements;
        if (statementText.Count > 0)
        {
            String warningMessage = "The conversion input contains statements interrupted by preprocessor statements. These cannot be handled by this converter.\r\n\r\nThe original statements start with:";
            List<string> fileNames = App.InterruptedStatementFiles;
            for (int i = 0; i < statementText.Count; i++)
            {
                warningMessage = warningMessage + "\r\n" + statementText[i];
                // An empty file name leaves out the "(file: ...)" suffix for that statement.
                if (fileNames[i].Length > 0)
                {
                    warningMessage = warningMessage + " (file: " + fileNames[i] + ")";
                }
            } // end for
            warningMessage = warningMessage +
              "\r\n\r\nModify these statements so that they are not interrupted by preprocessor statements and try the conversion again.";
            // ShowMessage sends the warning to the console in command-line mode, or to an
            // information box otherwise.
            ShowMessage(warningMessage);
        }
    }
}
