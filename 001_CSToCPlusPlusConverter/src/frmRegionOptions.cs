/*
 * Dialog that reads and writes the shared Options.Instance.RegionConversion setting directly, with
 * no copy held by the form. The constructor checks the radio button that matches the current
 * value, and OK writes back whichever one is checked. Cancel closes without writing, leaving the
 * setting unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;


partial class frmRegionOptions : BaseForm {

	#region Constructor

	public frmRegionOptions() {
		InitializeComponent();

		Text = "Preprocessor #region Options";

		// A value outside these four cases leaves every radio button unchecked. OK then writes
		// nothing.
		switch (Options.Instance.RegionConversion) {
			case Options.RegionConversionType.CommentRegion:
				optRegionComment.Checked = true;
				break;
			case Options.RegionConversionType.RemoveRegion:
				optRegionRemove.Checked = true;
				break;
			case Options.RegionConversionType.ConvertToIfNDefBlock:
				optRegionIfNDef.Checked = true;
				break;
			case Options.RegionConversionType.ConvertToVisualCPlusFormat:
				optRegionVisualCPlusFormat.Checked = true;
				break;
		}
	}

	#endregion

	#region OnHelpButtonClicked

	protected override void OnHelpButtonClicked(CancelEventArgs e) {
		base.OnHelpButtonClicked(e);
		HelpManager.ShowHelp("region-conversion-options");
		// Cancelling the event stops the form from entering its question-mark help-cursor mode
		// once the help topic has been shown.
		e.Cancel = true;
	}

	#endregion

	#region Control Events

	#region OK Button

	private void cmdOK_Click(object sender, System.EventArgs e) {

		// All four radio buttons sit in panel1, so at most one can be checked. This chain picks
		// that one.
		if (optRegionComment.Checked) {
			Options.Instance.RegionConversion = Options.RegionConversionType.CommentRegion;
		} else if (optRegionRemove.Checked) {
			Options.Instance.RegionConversion = Options.RegionConversionType.RemoveRegion;
		} else if (optRegionIfNDef.Checked) {
			Options.Instance.RegionConversion = Options.RegionConversionType.ConvertToIfNDefBlock;
		} else if (optRegionVisualCPlusFormat.Checked) {
			Options.Instance.RegionConversion = Options.RegionConversionType.ConvertToVisualCPlusFormat;
		}

		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	#endregion

	#region Cancel Button

	private void cmdCancel_Click(object sender, System.EventArgs e) {
		Close();
	}

	#endregion

	#endregion
}
