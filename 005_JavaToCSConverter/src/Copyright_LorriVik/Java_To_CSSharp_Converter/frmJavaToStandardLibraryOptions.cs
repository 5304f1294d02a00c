/*
 * Shows a dialog for the C++ standard-library conversion settings, backed by the shared
 * Options.originalOptions and Options.additionalOptions objects. The constructor copies the
 * current values onto the controls, and the OK handler writes them back with the same mapping,
 * then closes with DialogResult.OK. Cancel closes without writing, so the options keep their
 * earlier values. The help button opens a web page instead of entering help mode.
 */
using System;
using System.Windows.Forms;

namespace Copyright_LorriVik.Java_To_CSSharp_Converter
{
    /// <summary>
    /// This class opens a dialog window that offers settings of options for
    /// libraries.
    /// </summary>
    internal partial class frmJavaToStandardLibraryOptions : DorbevoForm
    {
        /// <summary>
        /// Initialize the form.
        /// </summary>
        public frmJavaToStandardLibraryOptions()
        {
            // The controls are created here, so every Checked assignment below must come after
            // this call.
            InitializeComponent();

            this.Text = "Standard Library Options";

            // If the stored string option matches none of the four values, no radio button starts
            // checked.
            if (Options.originalOptions.cppStringOption == cpp_STRING.StdWString)
                optWideCharacters.Checked = true;
            else if (Options.originalOptions.cppStringOption == cpp_STRING.StdString)
                optNarrowCharacters.Checked = true;
            else if (Options.originalOptions.cppStringOption == cpp_STRING.StdU16String)
                optU16Characters.Checked = true;
            else if (Options.originalOptions.cppStringOption == cpp_STRING.StdU32String)
                optU32Characters.Checked = true;

            // Two of these settings come from additionalOptions and the rest from originalOptions.
            // A checkbox added here must be read from the same field in cmdOK_Click, or its value
            // will not round-trip.
            chkConvertArraysToVectors.Checked = Options.originalOptions.convertArraysToVectors;
            chkFixedWidthIntegerTypes.Checked = Options.originalOptions.useFixedWidthIntegerTypes;
            chkStdFormat.Checked = Options.originalOptions.useStdFormat;
            chkConvertJavaWrapperTypesToStdOptional.Checked = Options.additionalOptions.convertJavaWrapperTypesToStdOptional;
            chkConvertObjectToStdAny.Checked = Options.originalOptions.useStdAny;
            chkStdScopedLock.Checked = Options.originalOptions.useStdScopedLock;
            chkConvertConstraintsUsingConcepts.Checked = Options.originalOptions.convertConstraintsUsingConcepts;
            chkSmartPointers.Checked = Options.originalOptions.useSmartPointers;
            chkStdOptional.Checked = Options.additionalOptions.useStdOptional;
            chkUseMapContains.Checked = Options.originalOptions.useMapContains;
            chkUseStdStringStartsWithEndsWithMethods.Checked = Options.originalOptions.useStdStringStartsWithEndsWithMethods;
            chkUseUsingNamespaceStd.Checked = Options.originalOptions.useUsingNamespaceStd;
            chkUseNumbersHeader.Checked = Options.originalOptions.useNumbersHeader;
        }

        /// <summary>
        /// Copies every control back into the options it was loaded from in the constructor, then
        /// closes the form.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            // If no radio button is checked, none of these branches runs and cppStringOption keeps
            // its previous value.
            if (optWideCharacters.Checked)
                Options.originalOptions.cppStringOption = cpp_STRING.StdWString;
            else if (optNarrowCharacters.Checked)
                Options.originalOptions.cppStringOption = cpp_STRING.StdString;
            else if (optU16Characters.Checked)
                Options.originalOptions.cppStringOption = cpp_STRING.StdU16String;
            else if (optU32Characters.Checked)
                Options.originalOptions.cppStringOption = cpp_STRING.StdU32String;

            Options.originalOptions.convertArraysToVectors = chkConvertArraysToVectors.Checked;
            Options.originalOptions.useFixedWidthIntegerTypes = chkFixedWidthIntegerTypes.Checked;
            Options.originalOptions.useStdFormat = chkStdFormat.Checked;
            Options.additionalOptions.convertJavaWrapperTypesToStdOptional = chkConvertJavaWrapperTypesToStdOptional.Checked;
            Options.originalOptions.useStdAny = chkConvertObjectToStdAny.Checked;
            Options.originalOptions.useStdScopedLock = chkStdScopedLock.Checked;
            Options.originalOptions.convertConstraintsUsingConcepts = chkConvertConstraintsUsingConcepts.Checked;
            Options.originalOptions.useSmartPointers = chkSmartPointers.Checked;
            Options.additionalOptions.useStdOptional = chkStdOptional.Checked;
            Options.originalOptions.useMapContains = chkUseMapContains.Checked;
            Options.originalOptions.useStdStringStartsWithEndsWithMethods = chkUseStdStringStartsWithEndsWithMethods.Checked;
            Options.originalOptions.useUsingNamespaceStd = chkUseUsingNamespaceStd.Checked;
            Options.originalOptions.useNumbersHeader = chkUseNumbersHeader.Checked;

            // Setting DialogResult is what tells the caller of ShowDialog that the options were
            // saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so the caller sees Cancel, and no option fields
            // were changed.
            this.Close();
        }

        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);

            // The argument is a page key passed to VersionServices.OpenWebPage.
            VersionServices.OpenWebPage("standard-library-options");

            // Cancelling the event keeps the form out of the standard WinForms help mode, where
            // the cursor would change to a question mark.
            e.Cancel = true;
        }
    }
}
