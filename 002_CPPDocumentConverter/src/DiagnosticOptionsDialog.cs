/*
 * Lets the user turn two diagnostic recordings on or off and previews what each one has recorded.
 * The constructor copies the App flags into the checkboxes. For each flag that is on and whose
 * file exists, it loads a preview through File_Ops.GetFileTailAndContentString; a flag that is off
 * disables its label and preview box. The CheckedChanged handlers keep that enabled state in step
 * while the dialog is open, and only OK writes the checkbox states back to App.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal class DiagnosticOptionsDialog : Form
{
	public DiagnosticOptionsDialog()
		: base()
	{
		InitializeComponent();
		this.Text = "Diagnostic Options";

		cmdCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		cmdOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		panel1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		// The lines-parsed box is anchored on all four sides, so it takes any extra height when
		// the dialog grows; the process box only widens.
		txtLastCancelledConversionLinesParsed.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		txtLastConversionProcess.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

		// Checking the box here raises CheckedChanged, which enables controls that are already
		// enabled, so only the off branch changes their state.
		if (App.recordProcessByFileAndTime == true)
			chkRecordProcessByFileAndTime.Checked = true;
		else
		{
			lblFilesProcessed.Enabled = false;
			txtLastConversionProcess.Enabled = false;
		}

		if (App.recordLastLinesParsed == true)
			chkRecordLastLinesParsed.Checked = true;
		else
		{
			lblLastLinesParsed.Enabled = false;
			txtLastCancelledConversionLinesParsed.Enabled = false;
		}

		// The preview loads only while recording is on, so a file left from an earlier run stays
		// hidden while the option is off.
		if (App.recordLastLinesParsed == true && System.IO.File.Exists(App.sourceClippedLinesFilePath))
		{
			string preview;
			File_Ops.GetFileTailAndContentString(App.sourceClippedLinesFilePath, out preview);
			txtLastCancelledConversionLinesParsed.Text = preview;
		}

		if (App.recordProcessByFileAndTime == true && System.IO.File.Exists(App.destFileProcessFilePath))
		{
			string preview;
			File_Ops.GetFileTailAndContentString(App.destFileProcessFilePath, out preview);
			txtLastConversionProcess.Text = preview;
		}
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		// Cancel, Escape and the close box all skip these assignments, which leaves the App
		// settings as they were.
		App.recordProcessByFileAndTime = chkRecordProcessByFileAndTime.Checked;
		App.recordLastLinesParsed = chkRecordLastLinesParsed.Checked;
		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		PathAndDirOps.OpenHelpPage("diagnostic-options");
		// Setting Cancel after the help page opens stops the form's default context-help mode.
		e.Cancel = true;
	}

	private void chkRecordProcessByFileAndTime_CheckedChanged(object sender, EventArgs e)
	{
		lblFilesProcessed.Enabled = chkRecordProcessByFileAndTime.Checked;
		txtLastConversionProcess.Enabled = chkRecordProcessByFileAndTime.Checked;
	}

	private void chkRecordLastLinesParsed_CheckedChanged(object sender, EventArgs e)
	{
		lblLastLinesParsed.Enabled = chkRecordLastLinesParsed.Checked;
		txtLastCancelledConversionLinesParsed.Enabled = chkRecordLastLinesParsed.Checked;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.lblLastLinesParsed = new System.Windows.Forms.Label();
		this.txtLastCancelledConversionLinesParsed = new System.Windows.Forms.TextBox();
		this.lblFilesProcessed = new System.Windows.Forms.Label();
		this.chkRecordLastLinesParsed = new System.Windows.Forms.CheckBox();
		this.chkRecordProcessByFileAndTime = new System.Windows.Forms.CheckBox();
		this.txtLastConversionProcess = new System.Windows.Forms.TextBox();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(608, 480);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 7;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(503, 480);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 6;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		// panel1
		//
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.lblLastLinesParsed);
		this.panel1.Controls.Add(this.txtLastCancelledConversionLinesParsed);
		this.panel1.Controls.Add(this.lblFilesProcessed);
		this.panel1.Controls.Add(this.chkRecordLastLinesParsed);
		this.panel1.Controls.Add(this.chkRecordProcessByFileAndTime);
		this.panel1.Controls.Add(this.txtLastConversionProcess);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(693, 454);
		this.panel1.TabIndex = 0;
		//
		// lblLastLinesParsed
		//
		this.lblLastLinesParsed.Location = new System.Drawing.Point(42, 268);
		this.lblLastLinesParsed.Name = "lblLastLinesParsed";
		this.lblLastLinesParsed.Size = new System.Drawing.Size(462, 20);
		this.lblLastLinesParsed.TabIndex = 10;
		this.lblLastLinesParsed.Text = "Last 100 lines of the last cancelled conversion";
		//
		// txtLastCancelledConversionLinesParsed
		//
		this.txtLastCancelledConversionLinesParsed.Location = new System.Drawing.Point(42, 293);
		this.txtLastCancelledConversionLinesParsed.Multiline = true;
		this.txtLastCancelledConversionLinesParsed.Name = "txtLastCancelledConversionLinesParsed";
		this.txtLastCancelledConversionLinesParsed.ReadOnly = true;
		this.txtLastCancelledConversionLinesParsed.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.txtLastCancelledConversionLinesParsed.Size = new System.Drawing.Size(635, 144);
		this.txtLastCancelledConversionLinesParsed.TabIndex = 11;
		//
		// lblFilesProcessed
		//
		this.lblFilesProcessed.Location = new System.Drawing.Point(42, 42);
		this.lblFilesProcessed.Name = "lblFilesProcessed";
		this.lblFilesProcessed.Size = new System.Drawing.Size(419, 20);
		this.lblFilesProcessed.TabIndex = 7;
		this.lblFilesProcessed.Text = "Files processed for the last conversion";
		//
		// chkRecordLastLinesParsed
		//
		this.chkRecordLastLinesParsed.Location = new System.Drawing.Point(12, 238);
		this.chkRecordLastLinesParsed.Name = "chkRecordLastLinesParsed";
		this.chkRecordLastLinesParsed.Size = new System.Drawing.Size(667, 24);
		this.chkRecordLastLinesParsed.TabIndex = 9;
		this.chkRecordLastLinesParsed.Text = "Record the last 100 lines of code parsed before cancelling conversion";
		this.chkRecordLastLinesParsed.UseMnemonic = false;
		this.chkRecordLastLinesParsed.UseVisualStyleBackColor = true;
		this.chkRecordLastLinesParsed.CheckedChanged += new System.EventHandler(this.chkRecordLastLinesParsed_CheckedChanged);
		//
		// chkRecordProcessByFileAndTime
		//
		this.chkRecordProcessByFileAndTime.Location = new System.Drawing.Point(12, 12);
		this.chkRecordProcessByFileAndTime.Name = "chkRecordProcessByFileAndTime";
		this.chkRecordProcessByFileAndTime.Size = new System.Drawing.Size(338, 24);
		this.chkRecordProcessByFileAndTime.TabIndex = 6;
		this.chkRecordProcessByFileAndTime.Text = "Record processing by file";
		this.chkRecordProcessByFileAndTime.UseMnemonic = false;
		this.chkRecordProcessByFileAndTime.UseVisualStyleBackColor = true;
		this.chkRecordProcessByFileAndTime.CheckedChanged += new System.EventHandler(this.chkRecordProcessByFileAndTime_CheckedChanged);
		//
		// txtLastConversionProcess
		//
		this.txtLastConversionProcess.Location = new System.Drawing.Point(42, 67);
		this.txtLastConversionProcess.MaxLength = 0;
		this.txtLastConversionProcess.Multiline = true;
		this.txtLastConversionProcess.Name = "txtLastConversionProcess";
		this.txtLastConversionProcess.ReadOnly = true;
		this.txtLastConversionProcess.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.txtLastConversionProcess.Size = new System.Drawing.Size(635, 144);
		this.txtLastConversionProcess.TabIndex = 8;
		//
		// DiagnosticOptionsDialog
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(722, 523);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(600, 520);
		this.Name = "frmDiagnostics";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Label lblLastLinesParsed;
	private System.Windows.Forms.TextBox txtLastCancelledConversionLinesParsed;
	private System.Windows.Forms.Label lblFilesProcessed;
	private System.Windows.Forms.CheckBox chkRecordLastLinesParsed;
	private System.Windows.Forms.CheckBox chkRecordProcessByFileAndTime;
	private System.Windows.Forms.TextBox txtLastConversionProcess;
}
