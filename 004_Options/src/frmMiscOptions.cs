/*
 * Options dialog that loads the miscellaneous and Python conversion settings into its controls
 * when it is constructed, and writes them back only when OK is pressed. Cancel closes the dialog
 * without saving.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class frmMiscOptions : FormExtendingBase {
public frmMiscOptions() {
  InitializeComponent();
  Text = "Miscellaneous Options";
  if (Options.Misc.Region_Handling == RegionHandlingMode.CommentRegion) {
    optRegionComment.Checked = true;
  }
  else {
    optRegionRemove.Checked = true;
  }
  // When type hints are off, the outer-level box is disabled and not loaded, so it shows
  // unchecked.
  IncludeTypeHintsChkBox.Checked = Options.Python.IncludeTypeHints;
  if (Options.Python.IncludeTypeHints == true) {
    LimitToOuterLevelChkBox.Checked = Options.Python.LimitTypeHintsToOuterLevel;
  }
  else {
    LimitToOuterLevelChkBox.Enabled = false;
  }
  chkBypassAssemblyResolutionDialogs.Checked = Options.AssemblyResolution.Bypass_Assembly_Resolution_Dialogs;
  chkCopyNonCodeFiles.Checked = Options.NonCodeFiles.Copy_Non_Code_Files;
  chkGeneratePythonMainFunction.Checked = Options.Misc.Generate_Main_Function;
  chkWalrusOperator.Checked = Options.Python.Use_Walrus_Operator;
  chkMatchCase.Checked = Options.Python.Use_Match_Case;
}
private void cmdOK_Click(object sender, EventArgs e) {
  if (optRegionComment.Checked == true) {
    Options.Misc.Region_Handling = RegionHandlingMode.CommentRegion;
  }
  else {
    Options.Misc.Region_Handling = RegionHandlingMode.RemoveRegion;
  }

  Options.Python.IncludeTypeHints = IncludeTypeHintsChkBox.Checked;
  // With type hints off, the stored outer-level setting keeps its previous value and does not take
  // the disabled box's state.
  if (IncludeTypeHintsChkBox.Checked == true) {
    Options.Python.LimitTypeHintsToOuterLevel = LimitToOuterLevelChkBox.Checked;
  }
  Options.AssemblyResolution.Bypass_Assembly_Resolution_Dialogs = chkBypassAssemblyResolutionDialogs.Checked;
  Options.NonCodeFiles.Copy_Non_Code_Files = chkCopyNonCodeFiles.Checked;
  Options.Misc.Generate_Main_Function = chkGeneratePythonMainFunction.Checked;
  Options.Python.Use_Walrus_Operator = chkWalrusOperator.Checked;
  Options.Python.Use_Match_Case = chkMatchCase.Checked;

  DialogResult = System.Windows.Forms.DialogResult.OK;
  Close();
}
private void cmdCancel_Click(object sender, EventArgs e) {
  Close();
}
/// <summary>
/// Setting Cancel stops the form's default help handling after the help topic is shown.
/// </summary>
protected override void OnHelpButtonClicked(CancelEventArgs e) {
  base.OnHelpButtonClicked(e);
  ExceptionHandler.ShowHelpTopic("misc-options");
  e.Cancel = true;
}
/// <summary>
/// Turning type hints on re-enables the outer-level box and checks it. Turning them off disables
/// the box but keeps its check mark.
/// </summary>
private void IncludeTypeHintsChkBox_CheckedChanged(object sender, EventArgs e) {
  LimitToOuterLevelChkBox.Enabled = IncludeTypeHintsChkBox.Checked;
  if (IncludeTypeHintsChkBox.Checked == true) {
    LimitToOuterLevelChkBox.Checked = true;
  }
}
}
