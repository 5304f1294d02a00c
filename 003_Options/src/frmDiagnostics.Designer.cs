using System;
using System.Windows.Forms;

internal partial class frmDiagnostics
{
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private Panel panel1;
	private Label lblLastLinesParsed;
	private System.Windows.Forms.TextBox txtLastCancelledConversionLinesParsed;
	private Label lblFilesProcessed;
	private System.Windows.Forms.CheckBox chkRecordLastLinesParsed;
	private System.Windows.Forms.CheckBox chkRecordProcessByFile;
	private System.Windows.Forms.TextBox txtLastConversionProcess;
	private void InitializeComponent()
	{
		cmdCancel = new Button();
		cmdOK = new Button();
		panel1 = new Panel();
		lblLastLinesParsed = new Label();
		txtLastCancelledConversionLinesParsed = new TextBox();
		lblFilesProcessed = new Label();
		chkRecordLastLinesParsed = new CheckBox();
		chkRecordProcessByFile = new CheckBox();
		txtLastConversionProcess = new TextBox();
		panel1.SuspendLayout();
		SuspendLayout();
		//'cmdCancel
		cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(618, 480);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(90, 32);
		cmdCancel.TabIndex = 7;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new EventHandler(cmdCancel_Click);
		//'cmdOK
		cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdOK.Location = new System.Drawing.Point(523, 480);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(90, 32);
		cmdOK.TabIndex = 6;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new EventHandler(cmdOK_Click);
		//'panel1
		panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = BorderStyle.FixedSingle;
		panel1.Controls.Add(lblLastLinesParsed);
		panel1.Controls.Add(txtLastCancelledConversionLinesParsed);
		panel1.Controls.Add(lblFilesProcessed);
		panel1.Controls.Add(chkRecordLastLinesParsed);
		panel1.Controls.Add(chkRecordProcessByFile);
		panel1.Controls.Add(txtLastConversionProcess);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(693, 454);
		panel1.TabIndex = 0;
		//'lblLastLinesParsed
		lblLastLinesParsed.Location = new System.Drawing.Point(42, 268);
		lblLastLinesParsed.Name = "lblLastLinesParsed";
		lblLastLinesParsed.Size = new System.Drawing.Size(462, 20);
		lblLastLinesParsed.TabIndex = 10;
		lblLastLinesParsed.Text = "Last 100 lines of the last cancelled conversion:";
		//'txtLastCancelledConversionLinesParsed
		txtLastCancelledConversionLinesParsed.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		txtLastCancelledConversionLinesParsed.Location = new System.Drawing.Point(42, 293);
		txtLastCancelledConversionLinesParsed.Multiline = true;
		txtLastCancelledConversionLinesParsed.Name = "txtLastCancelledConversionLinesParsed";
		txtLastCancelledConversionLinesParsed.ReadOnly = true;
		txtLastCancelledConversionLinesParsed.ScrollBars = ScrollBars.Both;
		txtLastCancelledConversionLinesParsed.Size = new System.Drawing.Size(635, 144);
		txtLastCancelledConversionLinesParsed.TabIndex = 11;
		//'lblFilesProcessed
		lblFilesProcessed.Location = new System.Drawing.Point(42, 42);
		lblFilesProcessed.Name = "lblFilesProcessed";
		lblFilesProcessed.Size = new System.Drawing.Size(419, 20);
		lblFilesProcessed.TabIndex = 7;
		lblFilesProcessed.Text = "Files processed for the last conversion:";
		//'chkRecordLastLinesParsed
		chkRecordLastLinesParsed.Location = new System.Drawing.Point(12, 238);
		chkRecordLastLinesParsed.Name = "chkRecordLastLinesParsed";
		chkRecordLastLinesParsed.Size = new System.Drawing.Size(667, 24);
		chkRecordLastLinesParsed.TabIndex = 9;
		chkRecordLastLinesParsed.Text = "Record the last 100 lines of code parsed before cancelling conversion";
		chkRecordLastLinesParsed.UseMnemonic = false;
		chkRecordLastLinesParsed.UseVisualStyleBackColor = true;
		chkRecordLastLinesParsed.CheckedChanged += new EventHandler(chkRecordLastLinesParsed_CheckedChanged);
		//'chkRecordProcessByFile
		chkRecordProcessByFile.Location = new System.Drawing.Point(12, 12);
		chkRecordProcessByFile.Name = "chkRecordProcessByFileAndTime";
		chkRecordProcessByFile.Size = new System.Drawing.Size(338, 24);
		chkRecordProcessByFile.TabIndex = 6;
		chkRecordProcessByFile.Text = "Record processing by file";
		chkRecordProcessByFile.UseMnemonic = false;
		chkRecordProcessByFile.UseVisualStyleBackColor = true;
		chkRecordProcessByFile.CheckedChanged += new EventHandler(chkRecordProcessByFile_CheckedChanged);
		//'txtLastConversionProcess
		txtLastConversionProcess.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		txtLastConversionProcess.Location = new System.Drawing.Point(42, 67);
		txtLastConversionProcess.MaxLength = 0;
		txtLastConversionProcess.Multiline = true;
		txtLastConversionProcess.Name = "txtLastConversionProcess";
		txtLastConversionProcess.ReadOnly = true;
		txtLastConversionProcess.ScrollBars = ScrollBars.Both;
		txtLastConversionProcess.Size = new System.Drawing.Size(635, 144);
		txtLastConversionProcess.TabIndex = 8;
		//'frmDiagnostics
		AcceptButton = cmdOK;
		AutoScaleDimensions = new System.Drawing.SizeF(120.0f, 120.0f);
		AutoScaleMode = AutoScaleMode.Dpi;
		BackColor = System.Drawing.SystemColors.Control;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(722, 523);
		Controls.Add(panel1);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size(600, 520);
		Name = "frmDiagnostics";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		panel1.PerformLayout();
		ResumeLayout(false);
	}
}
