/*
 * Exercises whole-folder features of the main window: the compare link, cancelling, and dropping
 * files onto the source pane. Each test makes its own GUID-named temp folders, starts the window
 * through ProgramRun and invokes a private handler by reflection. The compare dialog is caught by
 * a timer whose ticks arrive inside that dialog's modal loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    [Collection("Program")]
    public class ResultsTests
    {
        [Fact]
        public void CompareLinkListsTheOriginalAndTheConvertedFiles()
        {
            string source = Path.Combine(Path.GetTempPath(), "cmp-src-" + Guid.NewGuid().ToString("N"));
            string target = Path.Combine(Path.GetTempPath(), "cmp-dst-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "main.cpp"), "int main() { return 0; }");
            File.WriteAllText(Path.Combine(target, "main.cs"), "class Program { }");
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            object[] original = null, converted = null;
            // A 200 ms poll for the compare dialog; both file lists are copied before the dialog
            // is closed.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var compare = Application.OpenForms.OfType<frmNonSyncCompare>().FirstOrDefault();
                if (compare != null)
                {
                    timer.Stop();
                    original = ProgramRun.Part<ComboBox>(compare, "cboOriginalFiles").Items.Cast<object>().ToArray();
                    converted = ProgramRun.Part<ComboBox>(compare, "cboConvertedFiles").Items.Cast<object>().ToArray();
                    compare.Close();
                }
            };
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                // The trailing slash on the source folder must not appear in the listed path,
                // which the assertion builds with Path.Combine.
                ProgramRun.Part<TextBox>(form, "txtFolderSource").Text = source + "/";
                ProgramRun.Part<TextBox>(form, "txtTarget").Text = target;
                timer.Start();
                // Both arguments are null because the handler is called directly, not through a
                // click.
                typeof(frmMain).GetMethod("linkCompare_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
                form.Close();
            }
            Assert.Equal(new object[] { Path.Combine(source, "main.cpp") }, original);
            Assert.Equal(new object[] { Path.Combine(target, "main.cs") }, converted);
        }
    
        [Fact]
        public void CancelAsksTheConversionToStopAndTheNextOneStillRuns()
        {
            string source = Path.Combine(Path.GetTempPath(), "cancel-" + Guid.NewGuid().ToString("N"));
            // The target folder is not created here; the conversion writes it.
            string target = source + "-out";
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "one.cpp"), "int One()\n{\n    return 1;\n}\n");
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                // Set after the start, because StartMainWindow sets this from the argument count,
                // which leaves it false here.
                Common.CommandLineMode = true;
                // Requests a stop before any conversion has begun.
                typeof(frmMain).GetMethod("CancelConversion", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Assert.True(CPlusPlusToCSharpConverter.App.CancelRequested);
                form.FolderSource = source;
                form.TargetFolder = target;
                ConversionProcess.Convert(false);
                form.Close();
            }
            // The single source file gives exactly one .cs file, so the earlier stop request did
            // not stop this conversion.
            Assert.Single(Directory.GetFiles(target, "*.cs", SearchOption.AllDirectories));
        }
    
        [Fact]
        public void DroppedFileIsConvertedAndTwoFilesAreRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), "drop-" + Guid.NewGuid().ToString("N") + ".cpp");
            File.WriteAllText(file, "int Twice(int x)\n{\n    return x * 2;\n}\n");
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                Common.CommandLineMode = true;
                MethodInfo drop = typeof(frmMain).GetMethod("txtSourceCode_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
                // The same path given twice still counts as two files and is refused without
                // loading anything.
                var twoFiles = new DataObject(DataFormats.FileDrop, new[] { file, file });
                drop.Invoke(form, new object[] { null, new DragEventArgs(twoFiles, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                Assert.Equal("", form.OriginalCode);
                var oneFile = new DataObject(DataFormats.FileDrop, new[] { file });
                drop.Invoke(form, new object[] { null, new DragEventArgs(oneFile, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                Assert.Contains("return x * 2;", form.OriginalCode);
                // The converted pane is expected to hold this marker text for the dropped code.
                Assert.Contains("this line could not be converted", form.ConvertedCode);
                form.Close();
            }
        }
    }
}
