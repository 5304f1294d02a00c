/*
 * Checks that OK on the Snippet Fonts and Snippet Syntax Coloring pages changes what the main
 * window's code panes show. Each page comes from OptionDialogs.Create and is shown, changed
 * through its private controls and confirmed. A main window started afterwards is then inspected,
 * and the coloring test also converts a snippet and reads the colors of its output.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Converter.Tests
{
    /// <summary>
    /// The display pages of the Options menu: what their OK saves is what the snippet panes show.
    /// </summary>
    [Collection("Program")]
    public class SnippetDisplayTests
    {
        /// <summary>
        /// Sets both flags so the start opens no terms or translation prompt.
        /// </summary>
        private static frmMain Start()
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            return ProgramRun.StartMainWindow();
        }

        [Fact]
        public void SnippetFontsOkGivesTheSnippetPanesTheirFontsAtTheNextStart()
        {
            using (Form page = OptionDialogs.Create("Snippet Fonts", -1))
            {
                page.Show();
                // The page's OK stores the fonts of these sample labels.
                ProgramRun.Part<Label>(page, "lblSourceCodeSample").Font = new Font(FontFamily.GenericMonospace, 14.5f, FontStyle.Bold);
                ProgramRun.Part<Label>(page, "lblTargetCodeSample").Font = new Font(FontFamily.GenericMonospace, 8.5f, FontStyle.Italic);
                ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
            }
            using (frmMain form = Start())
            {
                Font source = ProgramRun.Part<RichTextBox>(form, "txtSourceCode").Font;
                Font target = ProgramRun.Part<RichTextBox>(form, "txtTargetCode").Font;
                Assert.Equal(14.5f, source.Size);
                Assert.True(source.Bold);
                Assert.Equal(8.5f, target.Size);
                Assert.True(target.Italic);
                form.Close();
            }
        }

        [Fact]
        public void SnippetSyntaxColoringOkColoursTheTypesAndStringLiteralsOfTheNextConversion()
        {
            using (Form page = OptionDialogs.Create("Snippet Syntax Coloring", -1))
            {
                page.Show();
                ProgramRun.Part<RadioButton>(page, "optTypesOther").Checked = true;
                ProgramRun.Part<ComboBox>(page, "cboTypeColor").SelectedItem = Color.DarkOrange;
                ProgramRun.Part<RadioButton>(page, "optStringLiteralsOther").Checked = true;
                ProgramRun.Part<ComboBox>(page, "cboStringLiteralColor").SelectedItem = Color.Purple;
                ProgramRun.Part<Button>(page, "cmdOK").PerformClick();
            }
            // Evaluation mode is turned off for this conversion only and switched back on in
            // finally.
            CPlusPlusToCSharpConverter.App.SetIsEvaluationMode(false);
            try
            {
                using (frmMain form = Start())
                {
                    Common.CommandLineMode = true;
                    form.OriginalCode = "void F()\n{\n    std::vector<int> v;\n    std::string s = \"hi\";\n}\n";
                    SnippetConversion.Convert("", "", true);
                    var target = ProgramRun.Part<RichTextBox>(form, "txtTargetCode");
                    // Selects four characters from the start of List<int>, which the conversion of
                    // std::vector<int> is expected to produce; they cover the type name List.
                    target.Select(target.Text.IndexOf("List<int>"), 4);
                    // Compared as ARGB values, because Color equality also compares whether a
                    // color is named.
                    Assert.Equal(Color.DarkOrange.ToArgb(), target.SelectionColor.ToArgb());
                    target.Select(target.Text.IndexOf("\"hi\""), 4);
                    Assert.Equal(Color.Purple.ToArgb(), target.SelectionColor.ToArgb());
                    form.Close();
                }
            }
            finally
            {
                CPlusPlusToCSharpConverter.App.SetIsEvaluationMode(true);
                // Restores the default colors so later tests do not see these changes.
                WelvaRex.SetSnippetColorDefault(SnippetColorItem.TypeItems);
                WelvaRex.SetSnippetColorDefault(SnippetColorItem.StringLiteralItems);
            }
        }
    }
}
