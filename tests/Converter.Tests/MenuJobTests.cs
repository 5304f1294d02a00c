/*
 * Starts menu and toolbar jobs of the main window through their private handlers, not in
 * command-line mode. Each job is watched for the dialogs it opens. Run keeps a Windows Forms timer
 * going while the handler runs, and the timer answers every visible form other than the main
 * window. A file dialog gets the given file and is confirmed, the file selection dialog is
 * continued, and any other form is closed. Run also records each form as its type name and its
 * message or title. The static constructor puts a script named xdg-open at the front of PATH. The
 * desktop-opening tests can then check what was handed over by reading the file the script appends
 * to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// Menu jobs of the main window run as a user starts them, not in command-line mode. Each
    /// dialog that opens is noted (its type and message) and closed; a file dialog is given a
    /// file first, and the file selection is continued.
    /// </summary>
    [Collection("Program")]
    public class MenuJobTests
    {
        /// <summary>
        /// The file the xdg-open script appends each argument to. Its "-bin" sibling folder holds
        /// the script.
        /// </summary>
        private static readonly string Opened = Path.Combine(Path.GetTempPath(), "opened-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The desktop's opener is a script that notes what it is handed.
        /// </summary>
        static MenuJobTests()
        {
            Directory.CreateDirectory(Opened + "-bin");
            File.WriteAllText(Path.Combine(Opened + "-bin", "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + Opened + "'\n");
            // The script must be executable before it is found through PATH, so chmod is waited
            // on.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(Opened + "-bin", "xdg-open")).WaitForExit();
            // The script folder is put first in PATH, so it is found before any other xdg-open.
            Environment.SetEnvironmentVariable("PATH", Opened + "-bin:" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// Looks up a private instance handler of frmMain by name and calls it with a null sender
        /// and EventArgs.Empty.
        /// </summary>
        private static List<string> Run(frmMain form, string handler, string fileToPick = null) =>
            Run(form, () => typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }), fileToPick);

        private static List<string> Run(frmMain form, Action action, string fileToPick = null)
        {
            var dialogs = new List<string>();
            // A Windows Forms timer ticks through the message loop, so ticks arrive while a modal
            // dialog opened by the handler is pumping messages.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The open forms are copied to an array first because closing or confirming a form
                // changes Application.OpenForms during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToArray())
                {
                    var text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // A form with a private msgbox_text field is recorded by that text, and any
                    // other form by its title, for example "MessageBoxForm: The folder conversion
                    // is complete.".
                    dialogs.Add(open.GetType().Name + ": " + (text?.GetValue(open) ?? open.Text));
                    object owner = open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(open);
                    // fileToPick is cleared after use, so only the first file dialog gets the
                    // file. A later file dialog is closed instead, which the backup test relies
                    // on.
                    if (owner is FileDialog && fileToPick != null)
                    {
                        ProgramRun.Part<Control>(owner, "fileNameComboBox").Text = fileToPick;
                        ProgramRun.Part<Button>(owner, "openSaveButton").PerformClick();
                        fileToPick = null;
                    }
                    else if (open is frmCPPFileSelection)
                    {
                        ProgramRun.Part<Button>(open, "cmdContinue").PerformClick();
                    }
                    else
                    {
                        open.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped even if the handler throws, so it cannot answer dialogs of
                // a later test.
                timer.Stop();
            }
            // The list keeps the order in which the dialogs were seen, which the tests check with
            // dialogs[0] and Last().
            return dialogs;
        }

        private static frmMain Start()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            return ProgramRun.StartMainWindow();
        }

        /// <summary>
        /// Creates a new folder under the temp path holding one file, one.cpp, with the given code.
        /// </summary>
        private static string NewFolder(string code)
        {
            string folder = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "one.cpp"), code);
            return folder;
        }

        [Fact]
        public void ConvertFromClipboardConvertsWhatItPastesAndNothingWhenTheClipboardIsEmpty()
        {
            using (frmMain form = Start())
            {
                Clipboard.SetText("int Three()\n{\n    return 3;\n}\n");
                // Converting from the clipboard opens no dialog; the pasted text goes to the
                // source pane and its conversion to the output pane.
                Assert.Empty(Run(form, "mnuSourceConvertFromClipboard_Click"));
                Assert.Contains("return 3;", form.OriginalCode);
                Assert.Contains("this line could not be converted", form.ConvertedCode);

                Clipboard.Clear();
                // With the clipboard cleared, both panes end up empty and still no dialog is
                // shown.
                Assert.Empty(Run(form, "mnuSourceConvertFromClipboard_Click"));
                Assert.Equal("", form.OriginalCode);
                Assert.Equal("", form.ConvertedCode);
                form.Close();
            }
        }

        [Fact]
        public void InsertFilePutsTheChosenFileInTheSourcePaneAndConvertsIt()
        {
            string folder = NewFolder("int Twice(int x)\n{\n    return x * 2;\n}\n");
            using (frmMain form = Start())
            {
                // The snippet-conversion handler runs before the insert-file handler.
                Run(form, "cmdSnippetConversion_Click");
                List<string> dialogs = Run(form, "mnuSourceInsertFile_Click", Path.Combine(folder, "one.cpp"));
                // The only dialog seen is the file dialog, which Run fills with one.cpp and
                // confirms.
                Assert.Equal("DialogForm: Select a Code File to Convert", Assert.Single(dialogs));
                Assert.Contains("return x * 2;", form.OriginalCode);
                Assert.Contains("this line could not be converted", form.ConvertedCode);
                // The folder of the chosen file is kept as the recent code folder.
                Assert.Equal(folder, RecentPaths.CodeFolder);
                form.Close();
            }
        }

        [Fact]
        public void QuickFolderConvertSkipsTheFileSelectionAndTheSavedMessage()
        {
            string source = NewFolder("int One()\n{\n    return 1;\n}\n");
            using (frmMain form = Start())
            {
                form.FolderSource = source;
                form.TargetFolder = source + "-quick";
                List<string> dialogs = Run(form, "mnuQuickFolderConvert_Click");
                // The quick conversion shows only the completion message, with no file selection
                // and no saved-files message.
                Assert.Equal("MessageBoxForm: The folder conversion is complete.", Assert.Single(dialogs));
                Assert.True(File.Exists(Path.Combine(source + "-quick", "one.cs")));
                form.Close();
            }
        }

        [Fact]
        public void RepeatConversionConvertsTheSelectedHistoryRowAgain()
        {
            string source = NewFolder("int One()\n{\n    return 1;\n}\n");
            using (frmMain form = Start())
            {
                // The history list is cleared first, so the new entry is the only row and Items[0]
                // is that row.
                DorbevoUser.ClearHistoryList();
                DorbevoUser.AddUpdateItemToHistoryList(source, source + "-again", 1, 0, 0);
                form.LoadHistory();
                ProgramRun.Part<ListView>(form, "lsvHistory").Items[0].Selected = true;
                List<string> dialogs = Run(form, "mnuRepeatConversion_Click");
                // The file selection comes first and is continued by Run, and the saved-files
                // message appears later in the list.
                Assert.Equal("frmCPPFileSelection: Conversion File Selection", dialogs[0]);
                Assert.Contains("MessageBoxForm: The converted source code files have been saved.", dialogs);
                Assert.Equal(source + "-again", form.TargetFolder);
                Assert.True(File.Exists(Path.Combine(source + "-again", "one.cs")));
                form.Close();
            }
        }

        [Fact]
        public void HistoryRowOpensItsFoldersAndAColumnClickSortsTheRows()
        {
            string source = NewFolder("int One();\n");
            string target = NewFolder("");
            using (frmMain form = Start())
            {
                DorbevoUser.ClearHistoryList();
                // Two rows with different text in column 1 ensure that reversing the sort changes
                // which row comes first.
                DorbevoUser.AddUpdateItemToHistoryList(source, target, 1, 0, 0);
                DorbevoUser.AddUpdateItemToHistoryList("/a/first", "/a/out", 1, 0, 0);
                form.LoadHistory();
                var history = ProgramRun.Part<ListView>(form, "lsvHistory");
                MethodInfo columnClick = typeof(frmMain).GetMethod("lsvHistory_ColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // The column-click handler is called twice with column 1. The second click keeps
                // the sort column and flips the direction recorded in RecentItemSearch.
                columnClick.Invoke(form, new object[] { null, new ColumnClickEventArgs(1) });
                bool ascending = RecentItemSearch.HistorySortAscending;
                string first = history.Items[0].SubItems[1].Text;
                columnClick.Invoke(form, new object[] { null, new ColumnClickEventArgs(1) });
                Assert.Equal(1, RecentItemSearch.HistorySortColumn);
                Assert.NotEqual(ascending, RecentItemSearch.HistorySortAscending);
                Assert.NotEqual(first, history.Items[0].SubItems[1].Text);

                // The row is found by its source path, because the sorting above has changed the
                // order of the rows.
                history.Items.Cast<ListViewItem>().Single(item => item.Text == source).Selected = true;
                Run(form, "lsvHistory_DoubleClick");
                Assert.Equal(source, form.FolderSource);
                Assert.Equal(target, form.TargetFolder);
                // Opening a history row fills in both folders and enables the compare link.
                Assert.True(ProgramRun.Part<LinkLabel>(form, "linkCompare").Enabled);
                form.Close();
            }
        }

        [Fact]
        public void FileSelectionOmitsASourceFileWithItsHeaderAndConvertsTheRest()
        {
            string folder = NewFolder("int One();\n");
            File.WriteAllText(Path.Combine(folder, "one.h"), "int One();\n");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            var files = new List<string> { Path.Combine(folder, "one.cpp"), Path.Combine(folder, "one.h"), Path.Combine(folder, "sub", "two.cpp") };
            // The selection dialog is built directly from the folder, the file list and an empty
            // second list, with no main window.
            using (var selection = new frmCPPFileSelection(folder, files, new List<string>()))
            {
                selection.Show();
                var included = ProgramRun.Part<TreeView>(selection, "trvIncluded");
                // Nodes[0] is the top node, and one.cpp is picked from its direct children.
                included.SelectedNode = included.Nodes[0].Nodes.Cast<TreeNode>().Single(node => node.Text == "one.cpp");
                foreach (string handler in new[] { "cmdOmit_Click", "cmdContinue_Click" })
                {
                    // Omit is called before Continue, and the order matters, because Continue
                    // fixes the included and omitted lists.
                    typeof(frmCPPFileSelection).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(selection, new object[] { null, EventArgs.Empty });
                }
                Assert.True(selection.ContinueWithConversion);
                Assert.Equal(new[] { Path.Combine(folder, "sub", "two.cpp") }, selection.FilesIncluded);
                // Omitting one.cpp also omits one.h beside it, which leaves only sub/two.cpp to
                // convert.
                Assert.Equal(new[] { Path.Combine(folder, "one.cpp"), Path.Combine(folder, "one.h") }, selection.FilesToOmit);
            }
        }

        [Fact]
        public void TheOptionsMenuAndToolbarListTheProgramsPagesAndEachOpens()
        {
            using (frmMain form = Start())
            {
                foreach (string list in new[] { "mnuOptionsHeader", "tbOptionsDropDown" })
                {
                    // The options pages are the items before the first separator of each list.
                    var pages = ProgramRun.Part<ToolStripDropDownItem>(form, list).DropDownItems.Cast<ToolStripItem>().TakeWhile(item => !(item is ToolStripSeparator)).ToList();
                    // Each item is the name of a searchable page with "..." added, in the same
                    // order as OptionsPages.SearchablePages.
                    Assert.Equal(OptionsPages.SearchablePages.Select(page => page + "..."), pages.Select(item => item.Text));
                    foreach (ToolStripItem item in pages)
                    {
                        // Each item opens exactly one dialog, and its recorded text ends with the
                        // item text without the trailing dots.
                        Assert.EndsWith(": " + item.Text.TrimEnd('.'), Assert.Single(Run(form, item.PerformClick)));
                    }
                }
                form.Close();
            }
        }

        [Fact]
        public void AnOptionsPageReconvertsTheSnippetUnlessItOnlyChangesTheDisplay()
        {
            using (frmMain form = Start())
            {
                var pages = ProgramRun.Part<ToolStripMenuItem>(form, "mnuOptionsHeader").DropDownItems.Cast<ToolStripItem>().ToList();
                form.OriginalCode = "int One()\n{\n    return 1;\n}\n";
                form.ConvertedCode = "old";
                // The Snippet Fonts page only changes the display, so the "old" output stays as it
                // was.
                Assert.Equal("frmSnippetFonts: Snippet Fonts", Assert.Single(Run(form, pages.Single(item => item.Text == "Snippet Fonts...").PerformClick)));
                Assert.Equal("old", form.ConvertedCode);
                Assert.Single(Run(form, pages.Single(item => item.Text == "White Space Formatting Options...").PerformClick));
                // After the White Space Formatting page closes, the snippet is converted again,
                // which replaces "old".
                Assert.Contains("this line could not be converted", form.ConvertedCode);
                form.Close();
            }
        }

        [Fact]
        public void ViewDestinationFolderWebSiteAndContactSupportAreHandedToTheDesktopAndAGoneFolderIsReported()
        {
            string target = NewFolder("");
            using (frmMain form = Start())
            {
                DorbevoUser.ClearHistoryList();
                DorbevoUser.AddUpdateItemToHistoryList("/src/gone", "/out/gone", 1, 0, 0);
                DorbevoUser.AddUpdateItemToHistoryList("/src/here", target, 1, 0, 0);
                form.LoadHistory();
                var rows = ProgramRun.Part<ListView>(form, "lsvHistory").Items.Cast<ListViewItem>().ToList();
                rows.Single(row => row.Text == "/src/gone").Selected = true;
                // A destination folder that does not exist is reported in a message and is not
                // handed to the desktop.
                Assert.Equal("MessageBoxForm: The path /out/gone was not found.", Assert.Single(Run(form, "mnuViewDestinationFolder_Click")));
                rows.ForEach(row => row.Selected = row.Text == "/src/here");
                // An existing destination folder, the web site and the support address are each
                // handed to xdg-open with no dialog.
                Assert.Empty(Run(form, "mnuViewDestinationFolder_Click"));
                Assert.Empty(Run(form, "mnuWebSite_Click"));
                Assert.Empty(Run(form, "mnuContactSupport_Click"));
                // The wait gives the script processes time to write, since they run apart from the
                // test.
                System.Threading.Thread.Sleep(1000);
                // Both sides are sorted, because the processes may finish in any order.
                Assert.Equal(new[] { target, Registration.WebSiteUrl, Registration.SupportAddress }.OrderBy(text => text), File.ReadAllLines(Opened).OrderBy(text => text));
                form.Close();
            }
        }

        [Fact]
        public void BackupAndResetSavesTheOptionsFirstAndResetsNothingWithoutABackup()
        {
            string backup = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N") + ".opt");
            using (frmMain form = Start())
            {
                Options.Formatting.IndentLength = 7;
                // Without a file to pick, the save dialog is closed. The last dialog is then the
                // message that the options must be saved first, and the indent length stays at 7.
                Assert.Equal("MessageBoxForm: You must save your existing options before restoring the default settings.", Run(form, "mnuBackupAndResetOptionsToDefault_Click").Last());
                Assert.Equal(7, Options.Formatting.IndentLength);

                // With a backup file given to the save dialog, the options are saved and then
                // reset, so the indent length goes back to 4.
                Run(form, "mnuBackupAndResetOptionsToDefault_Click", backup);
                Assert.Equal(4, Options.Formatting.IndentLength);
                WelvaRex.Import(backup, out bool invalidFormat);
                Assert.False(invalidFormat);
                // Importing the backup restores the indent of 7, which shows the options were
                // saved before the reset.
                Assert.Equal(7, Options.Formatting.IndentLength);
                form.Close();
            }
        }
    }
}
