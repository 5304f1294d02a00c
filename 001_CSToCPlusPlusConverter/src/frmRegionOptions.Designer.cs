using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;


partial class frmRegionOptions {

	#region Windows Form Designer generated code

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.RadioButton optRegionIfNDef;
	private System.Windows.Forms.RadioButton optRegionVisualCPlusFormat;
	private System.Windows.Forms.RadioButton optRegionRemove;
	private System.Windows.Forms.RadioButton optRegionComment;

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		panel1 = new System.Windows.Forms.Panel();
		optRegionIfNDef = new System.Windows.Forms.RadioButton();
		optRegionVisualCPlusFormat = new System.Windows.Forms.RadioButton();
		optRegionRemove = new System.Windows.Forms.RadioButton();
		optRegionComment = new System.Windows.Forms.RadioButton();
		panel1.SuspendLayout();
		SuspendLayout();
		// 
		// cmdCancel
		// 
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(380, 152);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 7;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		cmdOK.Location = new System.Drawing.Point(275, 152);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 6;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(optRegionIfNDef);
		panel1.Controls.Add(optRegionVisualCPlusFormat);
		panel1.Controls.Add(optRegionRemove);
		panel1.Controls.Add(optRegionComment);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(465, 125);
		panel1.TabIndex = 0;
		// 
		// optRegionIfNDef
		// 
		optRegionIfNDef.Location = new System.Drawing.Point(12, 62);
		optRegionIfNDef.Name = "optRegionIfNDef";
		optRegionIfNDef.Size = new System.Drawing.Size(296, 24);
		optRegionIfNDef.TabIndex = 7;
		optRegionIfNDef.Text = "Convert to #ifndef block";
		optRegionIfNDef.UseVisualStyleBackColor = true;
		// 
		// optRegionVisualCPlusFormat
		// 
		optRegionVisualCPlusFormat.Location = new System.Drawing.Point(12, 87);
		optRegionVisualCPlusFormat.Name = "optRegionVisualCPlusFormat";
		optRegionVisualCPlusFormat.Size = new System.Drawing.Size(445, 24);
		optRegionVisualCPlusFormat.TabIndex = 8;
		optRegionVisualCPlusFormat.Text = "Convert to #pragma region (Microsoft-specific)";
		optRegionVisualCPlusFormat.UseVisualStyleBackColor = true;
		// 
		// optRegionRemove
		// 
		optRegionRemove.Location = new System.Drawing.Point(12, 37);
		optRegionRemove.Name = "optRegionRemove";
		optRegionRemove.Size = new System.Drawing.Size(426, 24);
		optRegionRemove.TabIndex = 6;
		optRegionRemove.Text = "Remove region && end region statements";
		optRegionRemove.UseVisualStyleBackColor = true;
		// 
		// optRegionComment
		// 
		optRegionComment.Location = new System.Drawing.Point(12, 12);
		optRegionComment.Name = "optRegionComment";
		optRegionComment.Size = new System.Drawing.Size(426, 24);
		optRegionComment.TabIndex = 5;
		optRegionComment.Text = "Comment region && end region statements";
		optRegionComment.UseVisualStyleBackColor = true;
		// 
		// frmRegionOptions
		// 
		AcceptButton = cmdOK;
		AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(494, 196);
		Controls.Add(panel1);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmRegionOptions";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		ResumeLayout(false);
	}

	#endregion
}
