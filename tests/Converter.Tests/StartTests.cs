/*
 * Checks what a first start of the main window shows: an unlicensed evaluation window with its
 * menus, and a terms prompt whose acceptance is kept.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensUnlicensedAsAnEvaluation()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                Assert.True(CPlusPlusToCSharpConverter.App.IsEvaluation);
                Assert.False(CPlusPlusToCSharpConverter.App.IsLicenced);
                Assert.Equal("C++ to C# Converter", form.Text);
                // The doubled ampersand in the button text is displayed as a single one.
                Assert.Equal("Projects && Folders", ProgramRun.Part<Button>(form, "cmdFolderConversion").Text);
                Assert.False(ProgramRun.Part<ToolStripMenuItem>(form, "mnuPurchase").Available);
                Assert.NotEmpty(ProgramRun.Part<MenuStrip>(form, "menuStrip1").Items);
                form.Close();
            }
        }

        [Fact]
        public void FirstStartAsksForTheEvaluationTermsAndKeepsTheAnswer()
        {
            DorbevoUser.TermsAccepted = false;
            Utils.TranslationRequested = true;
            bool asked = false;
            // The timer is started before the window because the terms dialog opens during
            // StartMainWindow.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var terms = Application.OpenForms.OfType<frmTermsAndConditions>().FirstOrDefault();
                if (terms != null)
                {
                    timer.Stop();
                    asked = true;
                    // The accept choice is set before Close, so the kept answer is acceptance.
                    ProgramRun.Part<RadioButton>(terms, "optAcceptAgreement").Checked = true;
                    ProgramRun.Part<Button>(terms, "cmdClose").PerformClick();
                }
            };
            timer.Start();
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                Assert.True(asked);
                Assert.True(DorbevoUser.TermsAccepted);
                form.Close();
            }
        }
    }
}
