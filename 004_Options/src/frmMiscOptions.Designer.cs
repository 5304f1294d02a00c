using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
#pragma warning disable 219
#pragma warning disable 109

partial class frmMiscOptions {
private IContainer components = null;
protected override void Dispose(bool disposing) {
  if (disposing && (components != null)) {
    components.Dispose();
  }
  base.Dispose(disposing);
}
private void InitializeComponent() {
  this.cmdCancel = new System.Windows.Forms.Button();
  this.cmdOK = new System.Windows.Forms.Button();
  this.panel2 = new System.Windows.Forms.Panel();
  this.LimitToOuterLevelChkBox = new System.Windows.Forms.CheckBox();
  this.IncludeTypeHintsChkBox = new System.Windows.Forms.CheckBox();
  this.chkMatchCase = new System.Windows.Forms.CheckBox();
  this.chkWalrusOperator = new System.Windows.Forms.CheckBox();
  this.chkGeneratePythonMainFunction = new System.Windows.Forms.CheckBox();
  this.groupBox1 = new System.Windows.Forms.GroupBox();
  this.optRegionRemove = new System.Windows.Forms.RadioButton();
  this.optRegionComment = new System.Windows.Forms.RadioButton();
  this.chkCopyNonCodeFiles = new System.Windows.Forms.CheckBox();
  this.chkBypassAssemblyResolutionDialogs = new System.Windows.Forms.CheckBox();
  this.panel2.SuspendLayout();
  this.groupBox1.SuspendLayout();
  this.SuspendLayout();
  //
  //cmdCancel
  //
  this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
  this.cmdCancel.Location = new System.Drawing.Point(607, 310);
  this.cmdCancel.Name = "cmdCancel";
  this.cmdCancel.Size = new System.Drawing.Size(100, 32);
  this.cmdCancel.TabIndex = 60;
  this.cmdCancel.Text = "Cancel";
  this.cmdCancel.UseVisualStyleBackColor = true;
  this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
  //
  //cmdOK
  //
  this.cmdOK.Location = new System.Drawing.Point(502, 310);
  this.cmdOK.Name = "cmdOK";
  this.cmdOK.Size = new System.Drawing.Size(100, 32);
  this.cmdOK.TabIndex = 59;
  this.cmdOK.Text = "OK";
  this.cmdOK.UseVisualStyleBackColor = true;
  this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
  //
  //panel2
  //
  this.panel2.BackColor = System.Drawing.SystemColors.Window;
  this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
  this.panel2.Controls.Add(this.LimitToOuterLevelChkBox);
  this.panel2.Controls.Add(this.IncludeTypeHintsChkBox);
  this.panel2.Controls.Add(this.chkMatchCase);
  this.panel2.Controls.Add(this.chkWalrusOperator);
  this.panel2.Controls.Add(this.chkGeneratePythonMainFunction);
  this.panel2.Controls.Add(this.groupBox1);
  this.panel2.Controls.Add(this.chkCopyNonCodeFiles);
  this.panel2.Controls.Add(this.chkBypassAssemblyResolutionDialogs);
  this.panel2.Location = new System.Drawing.Point(15, 15);
  this.panel2.Name = "panel2";
  this.panel2.Size = new System.Drawing.Size(692, 284);
  this.panel2.TabIndex = 0;
  //
  //LimitToOuterLevelChkBox
  //
  this.LimitToOuterLevelChkBox.Location = new System.Drawing.Point(45, 117);
  this.LimitToOuterLevelChkBox.Name = "chkLimitOptionalTypeHintsToOuterLevel";
  this.LimitToOuterLevelChkBox.Size = new System.Drawing.Size(396, 24);
  this.LimitToOuterLevelChkBox.TabIndex = 6;
  this.LimitToOuterLevelChkBox.Text = "Limit \'Optional\' type hints to the outer level";
  this.LimitToOuterLevelChkBox.UseVisualStyleBackColor = true;
  //
  //IncludeTypeHintsChkBox
  //
  this.IncludeTypeHintsChkBox.Location = new System.Drawing.Point(12, 92);
  this.IncludeTypeHintsChkBox.Name = "chkIncludeTypeHints";
  this.IncludeTypeHintsChkBox.Size = new System.Drawing.Size(231, 24);
  this.IncludeTypeHintsChkBox.TabIndex = 5;
  this.IncludeTypeHintsChkBox.Text = "Include type hints";
  this.IncludeTypeHintsChkBox.UseVisualStyleBackColor = true;
  this.IncludeTypeHintsChkBox.CheckedChanged += new System.EventHandler(this.IncludeTypeHintsChkBox_CheckedChanged);
  //
  //chkMatchCase
  //
  this.chkMatchCase.Location = new System.Drawing.Point(12, 247);
  this.chkMatchCase.Name = "chkMatchCase";
  this.chkMatchCase.Size = new System.Drawing.Size(481, 24);
  this.chkMatchCase.TabIndex = 16;
  this.chkMatchCase.Text = "Convert \'switch/case\' to Python 3.10 \'match/case\'";
  this.chkMatchCase.UseVisualStyleBackColor = true;
  //
  //chkWalrusOperator
  //
  this.chkWalrusOperator.Location = new System.Drawing.Point(12, 222);
  this.chkWalrusOperator.Name = "chkWalrusOperator";
  this.chkWalrusOperator.Size = new System.Drawing.Size(667, 24);
  this.chkWalrusOperator.TabIndex = 15;
  this.chkWalrusOperator.Text = "Use the Python 3.8 \'walrus operator\' to handle assignments within expressions";
  this.chkWalrusOperator.UseVisualStyleBackColor = true;
  //
  //chkGeneratePythonMainFunction
  //
  this.chkGeneratePythonMainFunction.Location = new System.Drawing.Point(12, 197);
  this.chkGeneratePythonMainFunction.Name = "chkGeneratePythonMainFunction";
  this.chkGeneratePythonMainFunction.Size = new System.Drawing.Size(636, 24);
  this.chkGeneratePythonMainFunction.TabIndex = 14;
  this.chkGeneratePythonMainFunction.Text = "Generate a Python \'main\' function to call the original C# \'Main\' method, if found";
  this.chkGeneratePythonMainFunction.UseVisualStyleBackColor = true;
  //
  //groupBox1
  //
  this.groupBox1.Controls.Add(this.optRegionRemove);
  this.groupBox1.Controls.Add(this.optRegionComment);
  this.groupBox1.Location = new System.Drawing.Point(12, 12);
  this.groupBox1.Name = "groupBox1";
  this.groupBox1.Size = new System.Drawing.Size(342, 65);
  this.groupBox1.TabIndex = 1;
  this.groupBox1.TabStop = false;
  this.groupBox1.Text = "Handling of preprocessor \'#region\'";
  //
  //optRegionRemove
  //
  this.optRegionRemove.Location = new System.Drawing.Point(187, 30);
  this.optRegionRemove.Name = "optRegionRemove";
  this.optRegionRemove.Size = new System.Drawing.Size(145, 24);
  this.optRegionRemove.TabIndex = 1;
  this.optRegionRemove.Text = "Remove";
  this.optRegionRemove.UseVisualStyleBackColor = true;
  //
  //optRegionComment
  //
  this.optRegionComment.Location = new System.Drawing.Point(30, 30);
  this.optRegionComment.Name = "optRegionComment";
  this.optRegionComment.Size = new System.Drawing.Size(143, 24);
  this.optRegionComment.TabIndex = 0;
  this.optRegionComment.Text = "Comment";
  this.optRegionComment.UseVisualStyleBackColor = true;
  //
  //chkCopyNonCodeFiles
  //
  this.chkCopyNonCodeFiles.Location = new System.Drawing.Point(12, 172);
  this.chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
  this.chkCopyNonCodeFiles.Size = new System.Drawing.Size(484, 24);
  this.chkCopyNonCodeFiles.TabIndex = 13;
  this.chkCopyNonCodeFiles.Text = "Copy non-code files in project or folder conversions";
  this.chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
  //
  //chkBypassAssemblyResolutionDialogs
  //
  this.chkBypassAssemblyResolutionDialogs.Location = new System.Drawing.Point(12, 147);
  this.chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
  this.chkBypassAssemblyResolutionDialogs.Size = new System.Drawing.Size(354, 24);
  this.chkBypassAssemblyResolutionDialogs.TabIndex = 12;
  this.chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
  this.chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
  //
  //frmMiscOptions
  //
  this.AcceptButton = this.cmdOK;
  this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
  this.CancelButton = this.cmdCancel;
  this.ClientSize = new System.Drawing.Size(723, 356);
  this.Controls.Add(this.panel2);
  this.Controls.Add(this.cmdCancel);
  this.Controls.Add(this.cmdOK);
  this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
  this.HelpButton = true;
  this.MaximizeBox = false;
  this.MinimizeBox = false;
  this.Name = "frmMiscOptions";
  this.ShowIcon = false;
  this.ShowInTaskbar = false;
  this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
  this.Text = "<set at runtime>";
  this.panel2.ResumeLayout(false);
  this.groupBox1.ResumeLayout(false);
  this.ResumeLayout(false);
}
#region Declarations

private Button cmdCancel;
private Button cmdOK;
private Panel panel2;
private CheckBox chkBypassAssemblyResolutionDialogs;
private GroupBox groupBox1;
private RadioButton optRegionRemove;
private RadioButton optRegionComment;
private CheckBox chkCopyNonCodeFiles;
private CheckBox chkGeneratePythonMainFunction;
private CheckBox chkWalrusOperator;
private CheckBox chkMatchCase;
private CheckBox IncludeTypeHintsChkBox;
private CheckBox LimitToOuterLevelChkBox;
#endregion
}
#pragma warning restore 219

#pragma warning restore 109
