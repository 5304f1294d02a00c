using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;


partial class frmCustomStringReplacementItem {

	#region Windows Form Designer generated code

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.RadioButton optPreConversion;
	private System.Windows.Forms.RadioButton optPostConversion;
	private System.Windows.Forms.CheckBox chkMatchWithinStringLiterals;
	private System.Windows.Forms.CheckBox chkMatchWithinComments;
	private System.Windows.Forms.CheckBox chkMatchWholeWord;
	private System.Windows.Forms.CheckBox chkMatchCase;
	private System.Windows.Forms.CheckBox chkRegex;
	private System.Windows.Forms.TextBox txtReplacement;
	private System.Windows.Forms.Label lblReplacement;
	private System.Windows.Forms.CheckBox chkActive;
	private System.Windows.Forms.TextBox txtFind;
	private System.Windows.Forms.Label lblTextToFind;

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
		optPreConversion = new System.Windows.Forms.RadioButton();
		optPostConversion = new System.Windows.Forms.RadioButton();
		chkMatchWithinStringLiterals = new System.Windows.Forms.CheckBox();
		chkMatchWithinComments = new System.Windows.Forms.CheckBox();
		chkMatchWholeWord = new System.Windows.Forms.CheckBox();
		chkMatchCase = new System.Windows.Forms.CheckBox();
		chkRegex = new System.Windows.Forms.CheckBox();
		txtReplacement = new System.Windows.Forms.TextBox();
		lblReplacement = new System.Windows.Forms.Label();
		chkActive = new System.Windows.Forms.CheckBox();
		txtFind = new System.Windows.Forms.TextBox();
		lblTextToFind = new System.Windows.Forms.Label();
		panel1.SuspendLayout();
		SuspendLayout();
		// 
		// cmdCancel
		// 
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(305, 435);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 13;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		cmdOK.Location = new System.Drawing.Point(200, 435);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 12;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(optPreConversion);
		panel1.Controls.Add(optPostConversion);
		panel1.Controls.Add(chkMatchWithinStringLiterals);
		panel1.Controls.Add(chkMatchWithinComments);
		panel1.Controls.Add(chkMatchWholeWord);
		panel1.Controls.Add(chkMatchCase);
		panel1.Controls.Add(chkRegex);
		panel1.Controls.Add(txtReplacement);
		panel1.Controls.Add(lblReplacement);
		panel1.Controls.Add(chkActive);
		panel1.Controls.Add(txtFind);
		panel1.Controls.Add(lblTextToFind);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(390, 409);
		panel1.TabIndex = 0;
		// 
		// optPreConversion
		// 
		optPreConversion.Location = new System.Drawing.Point(12, 211);
		optPreConversion.Name = "optPreConversion";
		optPreConversion.Size = new System.Drawing.Size(297, 24);
		optPreConversion.TabIndex = 5;
		optPreConversion.Text = "Replace before conversion";
		optPreConversion.UseVisualStyleBackColor = true;
		// 
		// optPostConversion
		// 
		optPostConversion.Location = new System.Drawing.Point(12, 186);
		optPostConversion.Name = "optPostConversion";
		optPostConversion.Size = new System.Drawing.Size(305, 24);
		optPostConversion.TabIndex = 4;
		optPostConversion.Text = "Replace after conversion";
		optPostConversion.UseVisualStyleBackColor = true;
		// 
		// chkMatchWithinStringLiterals
		// 
		chkMatchWithinStringLiterals.Location = new System.Drawing.Point(12, 375);
		chkMatchWithinStringLiterals.Name = "chkMatchWithinStringLiterals";
		chkMatchWithinStringLiterals.Size = new System.Drawing.Size(305, 24);
		chkMatchWithinStringLiterals.TabIndex = 22;
		chkMatchWithinStringLiterals.Text = "Match within string literals";
		chkMatchWithinStringLiterals.UseVisualStyleBackColor = true;
		// 
		// chkMatchWithinComments
		// 
		chkMatchWithinComments.Location = new System.Drawing.Point(12, 350);
		chkMatchWithinComments.Name = "chkMatchWithinComments";
		chkMatchWithinComments.Size = new System.Drawing.Size(297, 24);
		chkMatchWithinComments.TabIndex = 21;
		chkMatchWithinComments.Text = "Match within comments";
		chkMatchWithinComments.UseVisualStyleBackColor = true;
		// 
		// chkMatchWholeWord
		// 
		chkMatchWholeWord.Location = new System.Drawing.Point(12, 325);
		chkMatchWholeWord.Name = "chkMatchWholeWord";
		chkMatchWholeWord.Size = new System.Drawing.Size(242, 24);
		chkMatchWholeWord.TabIndex = 20;
		chkMatchWholeWord.Text = "Match whole word";
		chkMatchWholeWord.UseVisualStyleBackColor = true;
		// 
		// chkMatchCase
		// 
		chkMatchCase.Location = new System.Drawing.Point(12, 300);
		chkMatchCase.Name = "chkMatchCase";
		chkMatchCase.Size = new System.Drawing.Size(202, 24);
		chkMatchCase.TabIndex = 19;
		chkMatchCase.Text = "Match case";
		chkMatchCase.UseVisualStyleBackColor = true;
		// 
		// chkRegex
		// 
		chkRegex.Location = new System.Drawing.Point(12, 275);
		chkRegex.Name = "chkRegex";
		chkRegex.Size = new System.Drawing.Size(188, 24);
		chkRegex.TabIndex = 18;
		chkRegex.Text = "Regex";
		chkRegex.UseVisualStyleBackColor = true;
		chkRegex.CheckedChanged += new System.EventHandler(this.chkRegex_CheckedChanged);
		// 
		// txtReplacement
		// 
		txtReplacement.AcceptsReturn = true;
		txtReplacement.AcceptsTab = true;
		txtReplacement.Location = new System.Drawing.Point(12, 121);
		txtReplacement.Multiline = true;
		txtReplacement.Name = "txtReplacement";
		txtReplacement.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		txtReplacement.Size = new System.Drawing.Size(365, 45);
		txtReplacement.TabIndex = 3;
		// 
		// lblReplacement
		// 
		lblReplacement.Location = new System.Drawing.Point(12, 96);
		lblReplacement.Name = "lblReplacement";
		lblReplacement.Size = new System.Drawing.Size(169, 20);
		lblReplacement.TabIndex = 2;
		lblReplacement.Text = "Replacement";
		// 
		// chkActive
		// 
		chkActive.Location = new System.Drawing.Point(12, 250);
		chkActive.Name = "chkActive";
		chkActive.Size = new System.Drawing.Size(188, 24);
		chkActive.TabIndex = 17;
		chkActive.Text = "Active";
		chkActive.UseVisualStyleBackColor = true;
		// 
		// txtFind
		// 
		txtFind.AcceptsReturn = true;
		txtFind.AcceptsTab = true;
		txtFind.Location = new System.Drawing.Point(12, 37);
		txtFind.Multiline = true;
		txtFind.Name = "txtFind";
		txtFind.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		txtFind.Size = new System.Drawing.Size(365, 45);
		txtFind.TabIndex = 1;
		// 
		// lblTextToFind
		// 
		lblTextToFind.Location = new System.Drawing.Point(12, 12);
		lblTextToFind.Name = "lblTextToFind";
		lblTextToFind.Size = new System.Drawing.Size(97, 20);
		lblTextToFind.TabIndex = 0;
		lblTextToFind.Text = "Find";
		// 
		// frmCustomStringReplacementItem
		// 
		AcceptButton = cmdOK;
		AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(420, 479);
		Controls.Add(panel1);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmCustomStringReplacementItem";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		panel1.PerformLayout();
		ResumeLayout(false);
	}

	#endregion
}
