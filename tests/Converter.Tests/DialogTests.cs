/*
 * Drives option dialogs through their buttons and main-window menus by invoking the window's
 * private event handlers through reflection. Each test that opens the main window sets the two
 * start flags first and closes the window before the using block disposes it. The find test fills
 * a dialog that opens during a handler call from a timer polling for that dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    [Collection("Program")]
    public class DialogTests
    {
        /// <summary>
        /// Handlers are called with a null sender and empty arguments; a misspelt name makes
        /// GetMethod return null, so Invoke then throws NullReferenceException.
        /// </summary>
        private static void Click(frmMain form, string handler) =>
            typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

        [Fact]
        public void ConversionMessageOptionsOkTurnsAMessageOffForTheConversion()
        {
            // The first pass turns every message off and the second turns them all on, and each
            // pass saves its own to-do prefix.
            foreach (string button in new[] { "cmdMessagesDisplayNone", "cmdMessagesDisplayAll" })
            {
                using (Form dialog = OptionDialogs.Create("Conversion Message Options", -1))
                {
                    dialog.Show();
                    ProgramRun.Part<Button>(dialog, button).PerformClick();
                    ProgramRun.Part<TextBox>(dialog, "txtToDoPrefix").Text = button + ": ";
                    ProgramRun.Part<Button>(dialog, "cmdOK").PerformClick();
                }
                NoteCollector.AddNote(ConversionNote.CoutBoolAlpha);
                var notes = new System.Text.StringBuilder();
                NoteCollector.WriteNotes(notes);
                // The boolalpha note is written only after "display all".
                Assert.Equal(button == "cmdMessagesDisplayAll", notes.ToString().Contains("The cout 'boolalpha' manipulator is not converted"));
                Assert.Equal(button + ": ", Options.Instance.MessageTag(NoteCategory.Task));
            }
            WelvaRex.RemoveSetting("task_message");
        }

        [Fact]
        public void FindInOptionDialogsListsTheDialogThatHoldsTheWord()
        {
            using (var dialog = new frmFindInOptionDialogs())
            {
                dialog.Show();
                ProgramRun.Part<TextBox>(dialog, "txtFind").Text = "additional system headers";
                ProgramRun.Part<Button>(dialog, "cmdFind").PerformClick();
                // The phrase is expected in exactly one dialog, System Headers.
                Assert.Equal(new[] { "System Headers" }, ProgramRun.Part<ListView>(dialog, "lsvOptionDialogs").Items.Cast<ListViewItem>().Select(item => item.Text));
            }
        }

        [Fact]
        public void FindSelectsTheNextMatchAndFindAgainTheOneAfterIt()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                var source = ProgramRun.Part<RichTextBox>(form, "txtSourceCode");
                source.Text = "int a;\nint b;";
                // The find handler is expected to return only after its dialog closes. This
                // Windows Forms timer ticks on the UI thread inside that dialog's message loop,
                // polling every 100 ms until the dialog appears.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<FindDialog>().FirstOrDefault();
                    if (dialog != null)
                    {
                        // Stopping first keeps a later tick from filling the dialog again.
                        timer.Stop();
                        ProgramRun.Part<TextBox>(dialog, "txtFind").Text = "int";
                        ProgramRun.Part<Button>(dialog, "cmdFind").PerformClick();
                        dialog.Close();
                    }
                };
                timer.Start();
                Click(form, "mnuSourceFind_Click");
                Assert.Equal("int", source.SelectedText);
                int first = source.SelectionStart;
                // mnuFindAgain_Click asks the focused pane, and no window takes the focus under Xvfb.
                ProgramRun.Part<CodeSearcher>(form, "originalCodePane").FindAgain();
                Assert.Equal("int", source.SelectedText);
                // In "int a;\nint b;" the first match starts at 0 and the next at 7; the test only
                // checks that the start moved.
                Assert.NotEqual(first, source.SelectionStart);
                form.Close();
            }
        }

        [Fact]
        public void ScrollToSamePositionPutsTheOtherPaneAtTheSameShareOfItsText()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                var source = ProgramRun.Part<RichTextBox>(form, "txtSourceCode");
                var target = ProgramRun.Part<RichTextBox>(form, "txtTargetCode");
                source.Text = new string('a', 100);
                target.Text = new string('b', 200);
                source.SelectionStart = 25;
                Click(form, "mnuScrollConvertedCodeToSamePosition_Click");
                // 25 of 100 characters is a quarter, and a quarter of the target's 200 characters
                // is 50.
                Assert.Equal(50, target.SelectionStart);
                form.Close();
            }
        }

        [Fact]
        public void EditCopyTakesTheSourceSelectionFirstAndClearEmptiesTheSnippetPanes()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                // Snippet mode is entered before the panes are filled.
                Click(form, "cmdSnippetConversion_Click");
                var source = ProgramRun.Part<RichTextBox>(form, "txtSourceCode");
                var target = ProgramRun.Part<RichTextBox>(form, "txtTargetCode");
                source.Text = "int x;";
                target.Text = "int y;";
                source.Select(4, 1);
                target.Select(4, 1);
                Click(form, "mnuCopy_Click");
                // Position 4 of "int x;" is "x"; a non-empty source selection wins over the
                // target's.
                Assert.Equal("x", Clipboard.GetText());
                source.Select(0, 0);
                Click(form, "mnuCopy_Click");
                // With the source selection empty, Copy falls back to the target's selection.
                Assert.Equal("y", Clipboard.GetText());
                Click(form, "mnuClear_Click");
                Assert.Equal("", source.Text + target.Text);
                form.Close();
            }
        }
    }
}
