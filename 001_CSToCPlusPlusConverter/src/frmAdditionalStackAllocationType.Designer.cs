using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;


partial class frmAdditionalStackAllocationType {

	#region Windows Form Designer generated code

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.CheckBox chkVariablesAreReferenceVariablesIfPossible;
	private System.Windows.Forms.CheckBox chkParametersAreAlwaysReferenceParameters;
	private System.Windows.Forms.CheckBox chkValueParametersAreConst;
	private System.Windows.Forms.TextBox txtFullyQualifiedType;
	private System.Windows.Forms.Label lblFullyQualifiedType;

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
		chkVariablesAreReferenceVariablesIfPossible = new System.Windows.Forms.CheckBox();
		chkParametersAreAlwaysReferenceParameters = new System.Windows.Forms.CheckBox();
		chkValueParametersAreConst = new System.Windows.Forms.CheckBox();
		txtFullyQualifiedType = new System.Windows.Forms.TextBox();
		lblFullyQualifiedType = new System.Windows.Forms.Label();
		panel1.SuspendLayout();
		SuspendLayout();
		// 
		// cmdCancel
		// 
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(332, 190);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 7;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		cmdOK.Location = new System.Drawing.Point(227, 190);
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
		panel1.Controls.Add(chkVariablesAreReferenceVariablesIfPossible);
		panel1.Controls.Add(chkParametersAreAlwaysReferenceParameters);
		panel1.Controls.Add(chkValueParametersAreConst);
		panel1.Controls.Add(txtFullyQualifiedType);
		panel1.Controls.Add(lblFullyQualifiedType);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(417, 164);
		panel1.TabIndex = 0;
		// 
		// chkVariablesAreReferenceVariablesIfPossible
		// 
		chkVariablesAreReferenceVariablesIfPossible.Location = new System.Drawing.Point(12, 79);
		chkVariablesAreReferenceVariablesIfPossible.Name = "chkVariablesAreReferenceVariablesIfPossible";
		chkVariablesAreReferenceVariablesIfPossible.Size = new System.Drawing.Size(393, 24);
		chkVariablesAreReferenceVariablesIfPossible.TabIndex = 8;
		chkVariablesAreReferenceVariablesIfPossible.Text = "Variables are reference variables, if possible";
		chkVariablesAreReferenceVariablesIfPossible.UseVisualStyleBackColor = true;
		// 
		// chkParametersAreAlwaysReferenceParameters
		// 
		chkParametersAreAlwaysReferenceParameters.Location = new System.Drawing.Point(12, 104);
		chkParametersAreAlwaysReferenceParameters.Name = "chkParametersAreAlwaysReferenceParameters";
		chkParametersAreAlwaysReferenceParameters.Size = new System.Drawing.Size(393, 24);
		chkParametersAreAlwaysReferenceParameters.TabIndex = 9;
		chkParametersAreAlwaysReferenceParameters.Text = "Parameters are reference parameters";
		chkParametersAreAlwaysReferenceParameters.UseVisualStyleBackColor = true;
		// 
		// chkValueParametersAreConst
		// 
		chkValueParametersAreConst.Location = new System.Drawing.Point(12, 129);
		chkValueParametersAreConst.Name = "chkValueParametersAreConst";
		chkValueParametersAreConst.Size = new System.Drawing.Size(393, 24);
		chkValueParametersAreConst.TabIndex = 10;
		chkValueParametersAreConst.Text = "<set at runtime>";
		chkValueParametersAreConst.UseVisualStyleBackColor = true;
		// 
		// txtFullyQualifiedType
		// 
		txtFullyQualifiedType.Location = new System.Drawing.Point(12, 37);
		txtFullyQualifiedType.Name = "txtFullyQualifiedType";
		txtFullyQualifiedType.Size = new System.Drawing.Size(393, 27);
		txtFullyQualifiedType.TabIndex = 7;
		// 
		// lblFullyQualifiedType
		// 
		lblFullyQualifiedType.Location = new System.Drawing.Point(12, 12);
		lblFullyQualifiedType.Name = "lblFullyQualifiedType";
		lblFullyQualifiedType.Size = new System.Drawing.Size(202, 20);
		lblFullyQualifiedType.TabIndex = 6;
		lblFullyQualifiedType.Text = "Fully qualified type";
		// 
		// frmAdditionalStackAllocationType
		// 
		AcceptButton = cmdOK;
		AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(445, 233);
		Controls.Add(panel1);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmAdditionalStackAllocationType";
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
