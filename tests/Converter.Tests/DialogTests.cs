using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    [Collection("Program")]
    public class DialogTests
    {
        private static void Click(frmMain form, string handler) =>
            typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

        [Fact]
        public void FindSelectsTheNextMatchAndFindAgainTheOneAfterIt()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                var source = ProgramRun.Part<RichTextBox>(form, "txtSourceCode");
                source.Text = "int a;\nint b;";
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<FindDialog>().FirstOrDefault();
                    if (dialog != null)
                    {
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
                Assert.NotEqual(first, source.SelectionStart);
                form.Close();
            }
        }
    }
}
