/*
 * Dialog for the standard-library conversion settings. The constructor copies the current values
 * from Options.Instance, plus the wrapper-type flag from Options.JavaNetTypesToNetWrappers, into
 * the radio buttons and checkboxes. cmdOK_Click writes them back in the same pairing. Cancel
 * closes without writing, so edits made in the controls are discarded.
 */
using System.Windows.Forms;

internal partial class frmStandardLibraryOptions : frmBase
{
	public frmStandardLibraryOptions()
	{
		InitializeComponent();

		// Replaces the placeholder caption that InitializeComponent assigns.
		Text = "Standard Library Options";

		// If the stored value matches none of the five cases, no radio button is checked, because
		// the designer checks none.
		if (Options.Instance.StringReplacement == StringReplacementEnum.StdWString)
			optWideCharacters.Checked = true;
		else if (Options.Instance.StringReplacement == StringReplacementEnum.StdString)
			optNarrowCharacters.Checked = true;
		else if (Options.Instance.StringReplacement == StringReplacementEnum.StdU8String)
			optU8Characters.Checked = true;
		else if (Options.Instance.StringReplacement == StringReplacementEnum.StdU16String)
			optU16Characters.Checked = true;
		else if (Options.Instance.StringReplacement == StringReplacementEnum.StdU32String)
			optU32Characters.Checked = true;

		chkConvertArraysToVectors.Checked = Options.Instance.ConvertArraysToVectors;
		chkFixedWidthIntegerTypes.Checked = Options.Instance.FixedWidthIntegerTypes;
		chkConvertObjectToStdAny.Checked = Options.Instance.ConvertObjectToStdAny;
		chkStdScopedLock.Checked = Options.Instance.StdScopedLock;
		// This flag lives on Options.JavaNetTypesToNetWrappers rather than Options.Instance; it
		// must stay paired with the matching write in cmdOK_Click.
		chkJavaWrapperTypesToOptional.Checked = Options.JavaNetTypesToNetWrappers.CreateBoxedTypesFile;
		chkUseMapContains.Checked = Options.Instance.UseMapContains;
		chkConvertConstraintsUsingConcepts.Checked = Options.Instance.ConvertConstraintsToConcepts;
		chkUseStringStartsWithEndsWithMethods.Checked = Options.Instance.UseStringStartsWithEndsWithMethods;
		chkNumbersHeader.Checked = Options.Instance.ConvertToNumbersHeader;
		chkUseStringContainsMethod.Checked = Options.Instance.UseStringContainsMethod;
	}

	private void cmdOK_Click(object eventSender, System.EventArgs eventArgs)
	{
		// With no radio button checked, no branch runs and the stored StringReplacement is kept
		// unchanged.
		if (optWideCharacters.Checked)
			Options.Instance.StringReplacement = StringReplacementEnum.StdWString;
		else if (optNarrowCharacters.Checked)
			Options.Instance.StringReplacement = StringReplacementEnum.StdString;
		else if (optU8Characters.Checked)
			Options.Instance.StringReplacement = StringReplacementEnum.StdU8String;
		else if (optU16Characters.Checked)
			Options.Instance.StringReplacement = StringReplacementEnum.StdU16String;
		else if (optU32Characters.Checked)
			Options.Instance.StringReplacement = StringReplacementEnum.StdU32String;

		Options.Instance.ConvertArraysToVectors = chkConvertArraysToVectors.Checked;
		Options.Instance.FixedWidthIntegerTypes = chkFixedWidthIntegerTypes.Checked;
		Options.Instance.ConvertObjectToStdAny = chkConvertObjectToStdAny.Checked;
		Options.Instance.StdScopedLock = chkStdScopedLock.Checked;
		Options.JavaNetTypesToNetWrappers.CreateBoxedTypesFile = chkJavaWrapperTypesToOptional.Checked;
		Options.Instance.UseMapContains = chkUseMapContains.Checked;
		Options.Instance.ConvertConstraintsToConcepts = chkConvertConstraintsUsingConcepts.Checked;
		Options.Instance.UseStringStartsWithEndsWithMethods = chkUseStringStartsWithEndsWithMethods.Checked;
		Options.Instance.ConvertToNumbersHeader = chkNumbersHeader.Checked;
		Options.Instance.UseStringContainsMethod = chkUseStringContainsMethod.Checked;

		// Lets the caller of ShowDialog tell a saved result from a cancelled one.
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object eventSender, System.EventArgs eventArgs)
	{
		// Nothing is written back to Options here.
		Close();
	}

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		frmMainForm.ShowHelp("standard-library-options");
		// Setting Cancel stops the default help-cursor mode, since the help topic has already been
		// shown.
		e.Cancel = true;
	}
}
