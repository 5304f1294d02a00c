/*
 * Drives the converter's main window and option dialogs through their private controls and
 * handlers, and checks what each click shows, saves or refuses. Modal dialogs are reached with a
 * WinForms timer that is started before the blocking action. Its Tick runs inside the dialog's own
 * message loop, where it finds the open form, stops the timer, and then fills, reads or closes the
 * form so the blocking call can return. The tests share the program's static settings, so most of
 * them set the terms and translation flags first, and the Program collection keeps them from
 * running at the same time.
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
    [Collection("Program")]
    public class Part003Tests
    {
        /// <summary>
        /// Clicks the button and returns the text of the message box that the click shows, closing it.
        /// </summary>
        internal static string MessageOnClick(Button button)
        {
            string message = null;
            // Polls every 100 ms. Ticks arrive only while a message loop runs, which here is the
            // modal loop of the message box that PerformClick opens.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    // The timer is stopped before reading, so a later tick cannot catch this box,
                    // or a later one, a second time.
                    timer.Stop();
                    // The box's text is read from its private msgbox_text field, looked up on the
                    // box's runtime type.
                    message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                }
            };
            timer.Start();
            button.PerformClick();
            // If the click showed no box, the timer is stopped here and null is returned.
            timer.Stop();
            return message;
        }

        [Fact]
        public void UnlockPremiumEditionRefusesARegistrationCode()
        {
            // Setting both flags keeps the start from showing the terms prompt or the translation
            // prompt; the StartTests and FirstStartUnderAnotherLanguageAsksOnceForTranslationHelp
            // tests open those prompts when the flags are false.
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            string message = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<frmRegCode>().FirstOrDefault();
                if (dialog != null)
                {
                    // The timer is stopped first because MessageOnClick below runs a nested modal
                    // loop, in which this timer would otherwise tick again and find the same
                    // dialog.
                    timer.Stop();
                    ProgramRun.Part<TextBox>(dialog, "txtRegCode").Text = "ABCD-1234";
                    ProgramRun.Part<MaskedTextBox>(dialog, "mskOrderNumber").Text = "12345";
                    message = MessageOnClick(ProgramRun.Part<Button>(dialog, "cmdUnlock"));
                    // Cancel closes the code dialog, which lets the handler invoked below return.
                    ProgramRun.Part<Button>(dialog, "cmdCancel").PerformClick();
                }
            };
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                // The timer is started before the handler, which does not return while the
                // registration dialog is open.
                timer.Start();
                typeof(frmMain).GetMethod("mnuUnlockPremiumEdition_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                form.Close();
            }
            Assert.Equal("The registration code is not valid (ABCD-1234). Contact support.", message);
            // A refused code leaves the program unlicensed.
            Assert.False(CPlusPlusToCSharpConverter.App.IsLicenced);
        }

        [Fact]
        public void OptionPageOkSavesThroughTheStoreAndIsReadBackAtTheNextStart()
        {
            using (var dialog = new frmFileEncoding(false))
            {
                // The dialog is shown so that its controls exist before the radio button is set
                // and OK is clicked.
                dialog.Show();
                ProgramRun.Part<RadioButton>(dialog, "optWesternEuropean").Checked = true;
                ProgramRun.Part<Button>(dialog, "cmdOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // Saves the store without a path; Load below then reads the .opt file in the program's
            // data folder that is named after the product.
            WelvaRex.Save();
            // Overwrites the in-memory code page, so the check below can pass only if Load
            // restores the saved choice.
            Settings.FileEncodingCodePage = 65001;
            Assert.True(WelvaRex.Load(Path.Combine(CPlusPlusToCSharpConverter.App.DataFolderPath, CPlusPlusToCSharpConverter.App.ProductName + ".opt")));
            using (var dialog = new frmFileEncoding(false))
            {
                // A new dialog takes its initial choice from the reloaded settings.
                Assert.True(ProgramRun.Part<RadioButton>(dialog, "optWesternEuropean").Checked);
            }
        }

        [Fact]
        public void OptionDialogsRefuseTheMistakesTheyCheck()
        {
            using (Form dialog = OptionDialogs.Create("Miscellaneous Options", -1))
            {
                dialog.Show();
                // A single space is refused in the same way as an empty tag.
                ProgramRun.Part<TextBox>(dialog, "txtConflictRenamingTag").Text = " ";
                Assert.Equal("Enter a conflict renaming tag.", MessageOnClick(ProgramRun.Part<Button>(dialog, "cmdOK")));
                // None means the refused OK leaves the dialog open.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            }
            using (var dialog = new frmTypeReplacement("", "", new Dictionary<string, string>()))
            {
                dialog.Show();
                // The '?' is second in the original but first in the replacement, so the two
                // positions differ.
                ProgramRun.Part<TextBox>(dialog, "txtOriginalType").Text = "Foo<int, ?>";
                ProgramRun.Part<TextBox>(dialog, "txtReplacementType").Text = "Bar<?, int>";
                Assert.StartsWith("The wildcard character '?' can only be used in the replacement generic type specifier in the same position",
                    MessageOnClick(ProgramRun.Part<Button>(dialog, "cmdOK")));
            }
            // The list passed in already holds mine.h, which the duplicate check below relies on.
            using (var dialog = new frmItemName("Add System Header", "System header", new List<string> { "mine.h" }, false))
            {
                dialog.Show();
                // The item box is still empty at this click.
                Assert.Equal("You have not entered an item.", MessageOnClick(ProgramRun.Part<Button>(dialog, "cmdOK")));
                ProgramRun.Part<TextBox>(dialog, "txtItem").Text = "mine.h";
                Assert.Equal("You have already entered an item with this name.", MessageOnClick(ProgramRun.Part<Button>(dialog, "cmdOK")));
            }
        }

        [Fact]
        public void CustomStringReplacementsOkStoresMultilineReplacementsFirst()
        {
            // Clears the store first, so only the two items added below are in it.
            WelvaRex.ClearStringReplacements();
            WelvaRex.Add(new WelvaRex.CustomStringReplacementItem("one", "1", true, true, false, false, false, false, false));
            // This item is added after the single-line one, and OK is expected to move it ahead.
            WelvaRex.Add(new WelvaRex.CustomStringReplacementItem("a\r\nb", "ab", true, false, true, false, false, false, false));
            using (var dialog = new frmCustomStringReplacements())
            {
                dialog.Show();
                ProgramRun.Part<Button>(dialog, "cmdOK").PerformClick();
            }
            Assert.Equal(new[] { "a\r\nb", "one" }, WelvaRex.StringReplacements.Select(replacement => replacement.Find));
            // After OK the first item is the multiline one, so these checks confirm that its flags
            // survive the reordering.
            Assert.False(WelvaRex.StringReplacements[0].PostConversion);
            Assert.True(WelvaRex.StringReplacements[0].MatchCase);
        }
    
        /// <summary>
        /// Each row names a private handler of the main window, the type name of the form it should
        /// open and that form's title.
        /// </summary>
        [Theory]
        [InlineData("mnuAbout_Click", "frmSharedSplash", "About C++ to C# Converter")]
        [InlineData("mnuLicenseAgreement_Click", "frmEUA", "End User License Agreement")]
        [InlineData("mnuUpdates_Click", "frmTermsAndConditions", "Install the Newest Version")]
        [InlineData("mnuHelpContents_Click", "MessageBoxForm", "C++ to C# Converter")]
        [InlineData("OptionsFind_Click", "frmFindInOptionDialogs", "Find in Option Dialogs")]
        public void MenuItemOpensItsDialog(string handler, string dialogType, string title)
        {
            DorbevoUser.TermsAccepted = true;
            Utils.TranslationRequested = true;
            Form shown = null;
            using (frmMain form = ProgramRun.StartMainWindow())
            {
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // Any open form other than the main window counts as the dialog; if none
                    // appears, shown stays null and the assertions below fail.
                    shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (shown != null)
                    {
                        timer.Stop();
                        // Closing the dialog lets the handler return; the closed form's type and
                        // Text are still read afterwards.
                        shown.Close();
                    }
                };
                timer.Start();
                typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                form.Close();
            }
            Assert.Equal(dialogType, shown.GetType().Name);
            Assert.Equal(title, shown.Text);
        }
    
        [Fact]
        public void FirstStartUnderAnotherLanguageAsksOnceForTranslationHelp()
        {
            DorbevoUser.TermsAccepted = true;
            // False makes the start ask the question; the flag is expected to be true afterwards.
            Utils.TranslationRequested = false;
            string asked = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var prompt = Application.OpenForms.OfType<frmTranslate>().FirstOrDefault();
                if (prompt != null)
                {
                    timer.Stop();
                    asked = prompt.Controls.OfType<Label>().First().Text;
                    // Accepting closes the prompt and lets the start continue.
                    prompt.AcceptButton.PerformClick();
                }
            };
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A German culture makes the start ask. The module initializer sets en-US for every
            // test, so the previous culture is restored in finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
            try
            {
                // The timer is started before the window because the prompt opens during
                // StartMainWindow.
                timer.Start();
                using (frmMain form = ProgramRun.StartMainWindow())
                {
                    form.Close();
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal("Would you like to help translate C++ to C# Converter into your language?", asked);
            Assert.True(Utils.TranslationRequested);
        }
    
        [Fact]
        public void ExportedOptionsImportBackAndAFileOfAnotherFormatIsRefused()
        {
            // A new GUID-named folder for each run, so no earlier file can be read.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Options.Formatting.IndentLength = 7;
            WelvaRex.Save(Path.Combine(folder, "mine.opt"));
            // The value is changed after saving, so the import's effect shows as the return to 7.
            Options.Formatting.IndentLength = 4;
            WelvaRex.Import(Path.Combine(folder, "mine.opt"), out bool invalidFormat);
            Assert.False(invalidFormat);
            Assert.Equal(7, Options.Formatting.IndentLength);
            // A plain text file, not an option file.
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "tab_size 3");
            WelvaRex.Import(Path.Combine(folder, "notes.txt"), out invalidFormat);
            Assert.True(invalidFormat);
            // The refused import leaves the earlier value of 7 in place.
            Assert.Equal(7, Options.Formatting.IndentLength);
        }
    }
}
