/*
 * A dialog that edits miscellaneous conversion options held in the static Options groups. The
 * constructor loads each current value into its control. OK writes every control back and returns
 * DialogResult.OK. Cancel closes without writing, so the options stay as they were. The help
 * button opens the "misc-options" help topic.
 */
using System;
using System.Windows.Forms;
using CSharpToPython.CodeConverter.Util;

using Options = CSharpToPython.CodeConverter.Util.Options;

namespace CSharpToPython.Gui;

internal partial class MiscOptionsForm : BaseForm
{
	#region Constructors

	public MiscOptionsForm()
	{
		InitializeComponent();

		Text = "Miscellaneous Options";

		//Line endings
		if (Options.VBMemberDeclarations.PythonLineFeedsOnly)
			optSlashN.Checked = true;
		else
			optSlashRSlashN.Checked = true;

		//Region directive handling
		if (Options.LanguageUsageFlags.PythonRegionProcessingMode==RegionProcessingModeEnum.CommentRegion)
			optRegionComment.Checked = true;
		else
			optRegionRemove.Checked = true;

		//Indentation type
		numberOfSpaces.Value = Options.VBMemberDeclarations.PythonIndentNumberOfSpaces;
		// The value assigned just above must fall within the spinner's 2–8 range, or NumericUpDown
		// throws ArgumentOutOfRangeException.
		if (Options.VBMemberDeclarations.PythonIndentUsingTabs)
			optTabs.Checked = true;
		else
			optSpaces.Checked = true;
		// Runs after the radio buttons are set, so the enabled state matches the loaded indent
		// type.
		IndentSpaceCtrlEnable();

		//Private constants
		numUnderscores.Value = Options.ConstantsAndEnumMembersAllCaps.UnderscoresForPrivateConstants;
		// The underscore count assigned just above must be 0–2, the spinner's range, or the
		// assignment throws.
		chkConstantsAllCaps.Checked = Options.ConstantsAndEnumMembersAllCaps.ConstantsAllCaps;
		chkEnumItemAllCaps.Checked  = Options.ConstantsAndEnumMembersAllCaps.EnumsAllCaps;

		//Miscellaneous checkboxes
		chkBypassAssemblyResolutionDialogs.Checked = Options.MiscOptions.BypassAssemblyResolutionDialogs;
		chkCopyNonCodeFiles.Checked                = Options.VBMemberDeclarations.PythonCopyNonCodeFilesInProjsOrFolders;
		chkGeneratePythonMainFunction.Checked      = Options.LanguageUsageFlags.PythonGenerateMainFunction;
		chkWalrusOperator.Checked				   = Options.ConstantsAndEnumMembersAllCaps.PythonWalrusOperator;
	}
	#endregion //Constructors

	/// <summary>
	/// Enables the number-of-spaces label and spinner only while Spaces is selected, and disables
	/// them when Tabs is chosen.
	/// </summary>
	void IndentSpaceCtrlEnable()
	{
		lblNumberSpaces.Enabled=optSpaces.Checked;
		numberOfSpaces.Enabled =optSpaces.Checked;
	}//end IndentSpaceCtrlEnable


	#region User Event Methods

	/// <summary>
	/// Every control is written back, including the spaces count when Tabs is selected. The decimal
	/// spinner values are cast to Int32, which is exact within their integer ranges.
	/// </summary>
	void cmdOK_Click(Object p_EventSender, EventArgs e)
	{
		//Line endings
		Options.VBMemberDeclarations.PythonLineFeedsOnly=optSlashN.Checked;

		//Region directive handling
		if (optRegionComment.Checked)
			Options.LanguageUsageFlags.PythonRegionProcessingMode=RegionProcessingModeEnum.CommentRegion;
		else
			Options.LanguageUsageFlags.PythonRegionProcessingMode=RegionProcessingModeEnum.RemoveRegion;

		//Indentation type
		Options.VBMemberDeclarations.PythonIndentNumberOfSpaces=(Int32)numberOfSpaces.Value;
		Options.VBMemberDeclarations.PythonIndentUsingTabs=optTabs.Checked;

		//Private constants
		Options.ConstantsAndEnumMembersAllCaps.UnderscoresForPrivateConstants=(Int32)numUnderscores.Value;
		Options.ConstantsAndEnumMembersAllCaps.ConstantsAllCaps=chkConstantsAllCaps.Checked;
		Options.ConstantsAndEnumMembersAllCaps.EnumsAllCaps=chkEnumItemAllCaps.Checked;

		//Miscellaneous checkboxes
		Options.MiscOptions.BypassAssemblyResolutionDialogs=chkBypassAssemblyResolutionDialogs.Checked;
		Options.VBMemberDeclarations.PythonCopyNonCodeFilesInProjsOrFolders=chkCopyNonCodeFiles.Checked;
		Options.LanguageUsageFlags.PythonGenerateMainFunction=chkGeneratePythonMainFunction.Checked;
		Options.ConstantsAndEnumMembersAllCaps.PythonWalrusOperator=chkWalrusOperator.Checked;

		//close form out to menu
		DialogResult = DialogResult.OK;
		// Setting DialogResult above is what lets the caller tell OK apart from Cancel after the
		// form closes.
		Close();
	}

	/// <summary>
	/// The designer gives this button DialogResult.Cancel, so closing here returns Cancel with no
	/// options written.
	/// </summary>
	void btnCancel_Click(Object p_EventSender, EventArgs e)
	{
		Close();
	}

	#endregion User Event Methods

	#region Event Overrides

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		Gui.HelpForm.ShowHelp("misc-options");
		// Setting e.Cancel stops the default help cursor mode, because the help form has already
		// been shown.
		e.Cancel = true;
	}
	#endregion //Event Overrides

}// end class MiscOptionsForm
