/*
 * Drives the converter's main window, its conversion helpers and one options page, and checks what
 * each job writes to the panes, to files or to the console. Start builds a main window as Main
 * would and then turns command-line mode on, and Output captures what is written to the console
 * while one action runs. Click calls a private event handler by name, and NewFolder gives a test a
 * folder of its own under the temp path. The tests share the program's static state, such as the
 * busy flag, the history list and the function replacements, so the "Program" collection runs them
 * one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The conversion jobs of the main window and the command line. The window's messages are
    /// read on the console, where command-line mode sends them.
    /// </summary>
    [Collection("Program")]
    public class Part002Tests
    {
        /// <summary>
        /// The terms and translation flags are set before StartMainWindow, because it already runs
        /// the window's constructor and OnLoad. Command-line mode is set only afterwards, because
        /// StartMainWindow sets it itself to whether args is non-empty; with no args the window
        /// loads in interactive mode, and this line then switches its messages to the console.
        /// </summary>
        private static frmMain Start(params string[] args)
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            frmMain form = ProgramRun.StartMainWindow(args);
            Common.CommandLineMode = true;
            return form;
        }

        /// <summary>
        /// The earlier writer is put back in finally, so a failing action or assertion does not
        /// leave later tests writing into this StringWriter. The result is everything written
        /// during the action, and an empty string if nothing was written.
        /// </summary>
        private static string Output(Action action)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// GetMethod returns null for a wrong or public handler name, and Invoke then throws. The
        /// handler gets a null sender and EventArgs.Empty, and an exception it throws arrives
        /// wrapped in a TargetInvocationException.
        /// </summary>
        private static void Click(frmMain form, string handler) =>
            typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// The GUID in "N" format is 32 hex digits without hyphens, so each call gives a new folder
        /// name; the folders are not deleted afterwards.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "part002-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void SnippetConversionAsksForCodeAndRefusesCppCli()
        {
            using (frmMain form = Start())
            {
                // A source of a single space counts as no code.
                form.OriginalCode = " ";
                Assert.Contains("Enter some C++ code to convert.", Output(() => Click(form, "cmdConvertSnippet_Click")));

                // A "ref class" line marks the source as C++/CLI, and the message quotes that line
                // after a CRLF and a tab.
                form.OriginalCode = "ref class Widget\n{\n};";
                form.ConvertedCode = "old";
                Assert.Contains("C++/CLI is indicated by the line: \r\n\tref class Widget", Output(() => Click(form, "cmdConvertSnippet_Click")));
                // Even when the conversion is refused, the old converted text is cleared and the
                // busy flag is reset.
                Assert.Equal("", form.ConvertedCode);
                Assert.False(Common.IsBusy);
                form.Close();
            }
        }

        [Fact]
        public void EachSampleOfTheMenuGoesIntoTheSourcePaneAndIsConverted()
        {
            using (frmMain form = Start())
            {
                // Each item's Tag holds the name of a Sample enum member, which Enum.Parse turns
                // back into the value that Samples reads.
                var samples = ProgramRun.Part<System.Windows.Forms.ToolStripMenuItem>(form, "mnuSamples").DropDownItems;
                Assert.NotEmpty(samples);
                foreach (System.Windows.Forms.ToolStripItem item in samples)
                {
                    Samples.GetSourceAndTarget((Sample)Enum.Parse(typeof(Sample), (string)item.Tag), out string source, out _);
                    item.PerformClick();
                    // Line endings are made the same on both sides before comparing: the sample's
                    // CRLF and the pane's LF each become CR.
                    Assert.Equal(source.Replace("\r\n", "\r"), form.OriginalCode.Replace("\n", "\r"));
                    Assert.Contains("this line could not be converted", form.ConvertedCode);
                }
                form.Close();
            }
        }

        [Fact]
        public void SaveKeepsEarlierFilesAsBakAndRefusesEmptyOutput()
        {
            using (frmMain form = Start())
            {
                string file = Path.Combine(NewFolder(), "out.cs");
                // Output of only whitespace and a line break is refused with a message, and no
                // file is created.
                Assert.Contains("no conversion results to save", Output(() => SnippetConversion.Save(file, " \r\n")));
                Assert.False(File.Exists(file));

                // Saves made in turn: a writes out.cs; b moves a to out.cs.bak; c finds .bak taken
                // and moves b to out.cs.bak1. The trailing newline is not written, as the expected
                // texts show.
                SnippetConversion.Save(file, "int a;\n");
                SnippetConversion.Save(file, "int b;\n");
                SnippetConversion.Save(file, "int c;\n");
                Assert.Equal("int c;", File.ReadAllText(file));
                Assert.Equal("int b;", File.ReadAllText(file + ".bak1"));
                Assert.Equal("int a;", File.ReadAllText(file + ".bak"));
                form.Close();
            }
        }

        [Fact]
        public void FolderConversionChecksItsFolders()
        {
            using (frmMain form = Start())
            {
                // The checks come in order: no folder, a missing folder, a target equal to the
                // source, then no C++ sources. Each step clears the fault that the step before it
                // found.
                form.FolderSource = "";
                Assert.Contains("A folder was not specified", Output(() => ConversionProcess.Convert(false)));

                string missing = Path.Combine(NewFolder(), "missing");
                form.FolderSource = missing;
                Assert.Contains("could not be found.  The source specified was " + missing, Output(() => ConversionProcess.Convert(false)));

                string source = NewFolder();
                // A .txt file does not count as a C++ source, so the folder is not empty and yet
                // holds no code to convert.
                File.WriteAllText(Path.Combine(source, "notes.txt"), "no code");
                form.FolderSource = source;
                form.TargetFolder = source;
                Assert.Contains("must differ from the source folder", Output(() => ConversionProcess.Convert(false)));
                form.TargetFolder = NewFolder();
                Assert.Contains("No C++ source files were found", Output(() => ConversionProcess.Convert(false)));
                // The refusals leave the busy flag off, so a later conversion can start.
                Assert.False(Common.IsBusy);
                form.Close();
            }
        }

        [Fact]
        public void CommandLineConvertsAFolderOrAFileWithoutAsking()
        {
            string source = NewFolder();
            string target = NewFolder();
            // Given a source and a target folder, the window converts during Start(...).Close()
            // without any dialog, so its message is read from the console.
            string output = Output(() => Start(source, target).Close());
            Assert.Contains("No C++ source files were found in the folder specified.  The source specified was " + source, output);

            File.WriteAllText(Path.Combine(source, "one.cpp"), "int One()\n{\n    return 1;\n}\n");
            // A .cpp file and a .cs path convert one file to that path.
            Start(Path.Combine(source, "one.cpp"), Path.Combine(target, "one.cs")).Close();
            Assert.Contains("this line could not be converted", File.ReadAllText(Path.Combine(target, "one.cs")));
            // A third argument is taken as an options file, and this one is refused with the
            // message quoted here.
            Assert.Contains("now only accepts the options file", Output(() => Start(source, target, "old.DAT").Close()));
        }

        [Fact]
        public void HistoryRowsAreDeletedAndCleared()
        {
            using (frmMain form = Start())
            {
                // The history is cleared first, so rows that other tests added are not counted in
                // the two expected here.
                DorbevoUser.ClearHistoryList();
                DorbevoUser.AddUpdateItemToHistoryList("/src/a", "/out/a", 1, 0, 2);
                DorbevoUser.AddUpdateItemToHistoryList("/src/b", "/out/b", 0, 0, 0);
                // LoadHistory fills lsvHistory from the list that the calls above built.
                form.LoadHistory();
                var history = ProgramRun.Part<System.Windows.Forms.ListView>(form, "lsvHistory");
                Assert.Equal(2, history.Items.Count);

                foreach (System.Windows.Forms.ListViewItem item in history.Items)
                {
                    // Only the /src/a row is selected, so the delete must remove just that row.
                    item.Selected = item.Text == "/src/a";
                }
                Click(form, "mnuDeleteFromList_Click");
                Assert.Equal("/src/b", Assert.Single(history.Items.Cast<System.Windows.Forms.ListViewItem>()).Text);

                Click(form, "mnuClearEntireList_Click");
                Assert.Empty(history.Items);
                form.Close();
            }
        }

        [Fact]
        public void RemainingMessagesListsTheTaggedCommentsOfTheConvertedFiles()
        {
            using (frmMain form = Start())
            {
                string target = NewFolder();
                File.WriteAllText(Path.Combine(target, "clean.cs"), "int a;\r\n");
                // A converted file with no tagged comment gives the "no conversion messages
                // remaining" message.
                Assert.Contains("no conversion messages remaining", Output(() => ConversionResults.ShowMessages(target)));

                // The tagged comment is on the file's second line, which the row expected at the
                // end reports as "2".
                File.WriteAllText(Path.Combine(target, "widget.cs"), "int a;\r\n// C++ TO C# CONVERTER TASK: check this:\r\nint b;\r\n");
                string[] row = null;
                // The row is checked only after ShowMessages returns, so the list window is found,
                // read and closed from this timer's Tick, which runs on this thread's message loop
                // while that window is shown. Stopping the timer first keeps a later tick from
                // acting again.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (System.Windows.Forms.Form open in System.Windows.Forms.Application.OpenForms)
                    {
                        if (open is frmRemainingMessages messages)
                        {
                            timer.Stop();
                            var item = ProgramRun.Part<System.Windows.Forms.ListView>(messages, "lsvMessages").Items[0];
                            row = new[] { item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text };
                            messages.Close();
                            return;
                        }
                    }
                };
                timer.Start();
                ConversionResults.ShowMessages(target);
                // The row holds the file's full path, the line number counted from 1, and the
                // comment's text.
                Assert.Equal(new[] { Path.Combine(target, "widget.cs"), "2", "// C++ TO C# CONVERTER TASK: check this:" }, row);
                form.Close();
            }
        }

        [Fact]
        public void PreprocessorPassEmbedsHeadersAndDropsWhatCSharpCannotUse()
        {
            string folder = NewFolder();
            File.WriteAllText(Path.Combine(folder, "widget.h"), "#define SIZE 4\nint fromHeader[SIZE];\n");
            // A new conversion is prepared and the line state is reset, and CurrentDirectory is
            // set to the folder so that #include "widget.h" finds the header written above.
            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            LineState.Reset();
            ConversionContext.CurrentDirectory = folder;
            var lines = new List<string> { "#include \"widget.h\"", "#pragma once", "#pragma pack(1)", "#if 0", "int dead;", "#endif", "#define MORE \\", "  5", "int x; // kept" };
            string result = ConversionProcess.PreprocessorPass(lines, out int lineCount, "widget.cpp", folder, null);
            Assert.Contains("int fromHeader[SIZE];", result);
            Assert.Contains("//int dead;", result);
            Assert.Contains("#define MORE 5", result);
            Assert.Contains("int x; // kept", result);
            Assert.DoesNotContain("#pragma", result);
            Assert.DoesNotContain("#include", result);
        }

        [Fact]
        public void LinePassWritesCoutAsConsoleOutputWithTheNotesTexts()
        {
            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            // The fixed and setprecision(2) of the second statement still apply in the later
            // statements, so d * 2 is written with F2 without them being repeated. The boolalpha
            // manipulator is not converted and is left with a TASK comment.
            string code = "void Show(int n, double d)\n{\n    cout << \"n = \" << n << endl;\n    cout << fixed << setprecision(2) << d;\n    cout << setw(8) << d;\n    cout << d * 2;\n    cout.put('x');\n    cout << boolalpha << b;\n}\n";
            string converted = LineConverter.FindTypes(code, false, false, false, false, "show.cpp", new HashSet<string>(), null, null);
            Assert.DoesNotContain("cout <<", converted);
            Assert.Contains("System.Console.Write(\"n = \");", converted);
            Assert.Contains("System.Console.Write(\"{0:F2}\", d);", converted);
            // setw covers only the next value, also when that value ends the statement.
            Assert.Contains("System.Console.Write(\"{0,8:F2}\", d);", converted);
            Assert.Contains("System.Console.Write(\"{0:F2}\", d * 2);", converted);
            Assert.Contains("System.Console.Write('x');", converted);
            Assert.Contains("TASK: The cout 'boolalpha' manipulator is not converted by", converted);
        }

        [Fact]
        public void LinePassAppliesTheLibraryFreeFunctionReplacementsOfTheOptions()
        {
            // The rules in force are saved here and restored in finally, since the rules are
            // shared by the whole program.
            List<FunctionReplacement> saved = WelvaRex.FunctionReplacementsClone;
            // Delete removes the selected row's own rule, also where another rule has its name, namespace and minimum.
            WelvaRex.SetFunctionReplacements(new List<FunctionReplacement> {
                new FunctionReplacement("abs", "std", 1, 1, false, true, "Abs", "Math", 0),
                new FunctionReplacement("abs", "std", 1, 2, false, true, "Abs", "Math", 0) });
            using (System.Windows.Forms.Form page = OptionDialogs.Create("Library Free Function Replacements", -1))
            {
                page.Show();
                var rows = ProgramRun.Part<System.Windows.Forms.ListView>(page, "lsvFunctionReplacements");
                // Column 3 shows the rule's maximum number of arguments, so the row reading "2" is
                // the second rule; after OK, the one rule left has a maximum of 1.
                rows.Items.Cast<System.Windows.Forms.ListViewItem>().Single(row => row.SubItems[3].Text == "2").Selected = true;
                ProgramRun.Part<System.Windows.Forms.Button>(page, "cmdDeleteFunctionReplacement").PerformClick();
                ProgramRun.Part<System.Windows.Forms.Button>(page, "cmdOK").PerformClick();
            }
            Assert.Equal(1, WelvaRex.FunctionReplacementsClone.Single().MaximumArguments);
            // The strlen rule takes one argument only. So std::strlen(s.c_str()) becomes s.Length,
            // while strlen(s, i), with two arguments, is left as it was. The abs rule turns abs(i)
            // into Math.Abs(i).
            WelvaRex.SetFunctionReplacements(new List<FunctionReplacement> {
                new FunctionReplacement("strlen", "std", 1, 1, true, false, "Length", "", 1),
                new FunctionReplacement("abs", "std", 1, 1, false, true, "Abs", "Math", 0) });
            try
            {
                CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
                string code = "void Sizes(std::string s, int i)\n{\n    int a = std::strlen(s.c_str());\n    int b = abs(i);\n    int c = strlen(s, i);\n}\n";
                string converted = LineConverter.FindTypes(code, false, false, false, false, "sizes.cpp", new HashSet<string>(), null, null);
                Assert.Contains("int a = s.Length;", converted);
                Assert.Contains("int b = Math.Abs(i);", converted);
                Assert.Contains("int c = strlen(s, i);", converted);
            }
            finally
            {
                WelvaRex.SetFunctionReplacements(saved);
            }
        }

        [Fact]
        public void EditingALibraryFreeFunctionReplacementIntoAnotherRulesNameNamespaceAndMinimumIsRefused()
        {
            var rules = new List<FunctionReplacement> {
                new FunctionReplacement("abs", "std", 1, 2, false, true, "Abs", "Math", 0),
                new FunctionReplacement("abs", "std", 2, 2, false, true, "Abs", "Math", 0) };
            // In command-line mode the refusal message goes to the console, as with the main
            // window's messages.
            Common.CommandLineMode = true;
            try
            {
                using (var edit = new frmFreeFunctionReplacement(rules[1], rules))
                {
                    edit.Show();
                    // Rule 1 is edited to a minimum of 1, which gives it rule 0's name, namespace
                    // and minimum, so OK must leave Replacement null.
                    ProgramRun.Part<System.Windows.Forms.NumericUpDown>(edit, "numMinNumberArgs").Value = 1;
                    ProgramRun.Part<System.Windows.Forms.Button>(edit, "cmdOK").PerformClick();
                    Assert.Null(edit.Replacement);
                }
            }
            finally
            {
                Common.CommandLineMode = false;
            }
        }

        [Fact]
        public void LinePassClosesEachBlockAsItsKindSoTheStructAfterAClassIsConverted()
        {
            CPlusPlusToCSharpConverter.ConversionCallManager.PrepareForConversion();
            // The sample's expected target is not used; only the class and its field are looked
            // for in the output.
            Samples.GetSourceAndTarget(Sample.DeclspecProperties, out string code, out string target);
            string converted = LineConverter.FindTypes(code, false, false, false, false, "s.cpp", new HashSet<string>(), null, null);
            Assert.Contains("public class S", converted);
            Assert.Contains("public int i;", converted);
        }
    }
}
