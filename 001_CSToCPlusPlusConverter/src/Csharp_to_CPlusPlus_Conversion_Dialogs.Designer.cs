using System;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmHeaderFileOptions : BaseForm
{
	public frmHeaderFileOptions()
	{
		InitializeComponent();
		this.Text = "Header File Options";
		optPragmaOnce.Checked = Options.Current.UsePragmaOnce;
		optUseIfNDef.Checked = !Options.Current.UsePragmaOnce;
		if (!Options.Current.UsePragmaOnce)
		{
			txtHeaderGuardPrefix.Text = Options.Current.HeaderGuardPrefix;
			txtHeaderGuardSuffix.Text = Options.Current.HeaderGuardSuffix;
			UpdateHeaderGuardExample();
		}
		chkKeepTemplateClassImplementationsWithinHeaderFiles.Checked = Options.Current.KeepTemplateClassImplementationsWithinHeaderFiles;
		chkKeepTemplateMethodImplementationsWithinHeaderFiles.Checked = Options.Current.KeepTemplateMethodImplementationsWithinHeaderFiles;
		chkAddIncludeStatementsForUnknownTypes.Checked = Options.Current.AddIncludeStatementsForUnknownTypes;
		chkIncludeStdafx.Checked = Options.Current.IncludeStdafx;
	}

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		HelpLauncher.ShowTopic("header-file-options");
		e.Cancel = true;
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		Options.Current.UsePragmaOnce = optPragmaOnce.Checked;
		if (!Options.Current.UsePragmaOnce)
		{
			Options.Current.HeaderGuardPrefix = txtHeaderGuardPrefix.Text.Trim();
			Options.Current.HeaderGuardSuffix = txtHeaderGuardSuffix.Text.Trim();
		}
		Options.Current.KeepTemplateClassImplementationsWithinHeaderFiles = chkKeepTemplateClassImplementationsWithinHeaderFiles.Checked;
		Options.Current.KeepTemplateMethodImplementationsWithinHeaderFiles = chkKeepTemplateMethodImplementationsWithinHeaderFiles.Checked;
		Options.Current.AddIncludeStatementsForUnknownTypes = chkAddIncludeStatementsForUnknownTypes.Checked;
		Options.Current.IncludeStdafx = chkIncludeStdafx.Checked;
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void optUseIfNDef_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optUseIfNDef.Checked)
		{
			lblHeaderGuardPrefix.Enabled = true;
			txtHeaderGuardPrefix.Enabled = true;
			lblHeaderGuardSuffix.Enabled = true;
			txtHeaderGuardSuffix.Enabled = true;
			txtHeaderGuardExample.Enabled = true;
			UpdateHeaderGuardExample();
		}
	}

	private void optPragmaOnce_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optPragmaOnce.Checked)
		{
			lblHeaderGuardPrefix.Enabled = false;
			txtHeaderGuardPrefix.Enabled = false;
			lblHeaderGuardSuffix.Enabled = false;
			txtHeaderGuardSuffix.Enabled = false;
			txtHeaderGuardExample.Text = "";
			txtHeaderGuardExample.Enabled = false;
		}
	}

	private void txtHeaderGuardPrefix_TextChanged(object sender, System.EventArgs e)
	{
		UpdateHeaderGuardExample();
	}

	private void txtHeaderGuardSuffix_TextChanged(object sender, System.EventArgs e)
	{
		UpdateHeaderGuardExample();
	}

	private void UpdateHeaderGuardExample()
	{
		string guardName = txtHeaderGuardPrefix.Text + "SOME_FILE" + txtHeaderGuardSuffix.Text;
		txtHeaderGuardExample.Text = "#ifndef " + guardName + "\r\n#define " + guardName + "\r\n\r\n...\r\n\r\n#endif\t//#ifndef " + guardName;
	}

#region  Upgrade Support 
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.CheckBox chkKeepTemplateMethodImplementationsWithinHeaderFiles;
	private System.Windows.Forms.GroupBox grpHeaderFileGuards;
	private System.Windows.Forms.TextBox txtHeaderGuardExample;
	private System.Windows.Forms.Label lblHeaderGuardSuffix;
	private System.Windows.Forms.Label lblHeaderGuardPrefix;
	private System.Windows.Forms.TextBox txtHeaderGuardSuffix;
	private System.Windows.Forms.TextBox txtHeaderGuardPrefix;
	private System.Windows.Forms.RadioButton optPragmaOnce;
	private System.Windows.Forms.RadioButton optUseIfNDef;
	private System.Windows.Forms.CheckBox chkIncludeStdafx;
	private System.Windows.Forms.CheckBox chkKeepTemplateClassImplementationsWithinHeaderFiles;
	private System.Windows.Forms.CheckBox chkAddIncludeStatementsForUnknownTypes;

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.chkKeepTemplateMethodImplementationsWithinHeaderFiles = new System.Windows.Forms.CheckBox();
		this.grpHeaderFileGuards = new System.Windows.Forms.GroupBox();
		this.txtHeaderGuardExample = new System.Windows.Forms.TextBox();
		this.lblHeaderGuardSuffix = new System.Windows.Forms.Label();
		this.lblHeaderGuardPrefix = new System.Windows.Forms.Label();
		this.txtHeaderGuardSuffix = new System.Windows.Forms.TextBox();
		this.txtHeaderGuardPrefix = new System.Windows.Forms.TextBox();
		this.optPragmaOnce = new System.Windows.Forms.RadioButton();
		this.optUseIfNDef = new System.Windows.Forms.RadioButton();
		this.chkIncludeStdafx = new System.Windows.Forms.CheckBox();
		this.chkKeepTemplateClassImplementationsWithinHeaderFiles = new System.Windows.Forms.CheckBox();
		this.chkAddIncludeStatementsForUnknownTypes = new System.Windows.Forms.CheckBox();
		this.panel1.SuspendLayout();
		this.grpHeaderFileGuards.SuspendLayout();
		this.SuspendLayout();
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(465, 408);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 11;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		this.cmdOK.Location = new System.Drawing.Point(360, 408);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 10;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.chkKeepTemplateMethodImplementationsWithinHeaderFiles);
		this.panel1.Controls.Add(this.grpHeaderFileGuards);
		this.panel1.Controls.Add(this.chkIncludeStdafx);
		this.panel1.Controls.Add(this.chkKeepTemplateClassImplementationsWithinHeaderFiles);
		this.panel1.Controls.Add(this.chkAddIncludeStatementsForUnknownTypes);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(550, 382);
		this.panel1.TabIndex = 0;
		this.chkKeepTemplateMethodImplementationsWithinHeaderFiles.Location = new System.Drawing.Point(12, 297);
		this.chkKeepTemplateMethodImplementationsWithinHeaderFiles.Name = "chkKeepTemplateMethodImplementationsWithinHeaderFiles";
		this.chkKeepTemplateMethodImplementationsWithinHeaderFiles.Size = new System.Drawing.Size(522, 24);
		this.chkKeepTemplateMethodImplementationsWithinHeaderFiles.TabIndex = 12;
		this.chkKeepTemplateMethodImplementationsWithinHeaderFiles.Text = "Keep template method implementations within header files";
		this.chkKeepTemplateMethodImplementationsWithinHeaderFiles.UseVisualStyleBackColor = true;
		this.grpHeaderFileGuards.Controls.Add(this.txtHeaderGuardExample);
		this.grpHeaderFileGuards.Controls.Add(this.lblHeaderGuardSuffix);
		this.grpHeaderFileGuards.Controls.Add(this.lblHeaderGuardPrefix);
		this.grpHeaderFileGuards.Controls.Add(this.txtHeaderGuardSuffix);
		this.grpHeaderFileGuards.Controls.Add(this.txtHeaderGuardPrefix);
		this.grpHeaderFileGuards.Controls.Add(this.optPragmaOnce);
		this.grpHeaderFileGuards.Controls.Add(this.optUseIfNDef);
		this.grpHeaderFileGuards.Location = new System.Drawing.Point(12, 12);
		this.grpHeaderFileGuards.Name = "grpHeaderFileGuards";
		this.grpHeaderFileGuards.Size = new System.Drawing.Size(522, 244);
		this.grpHeaderFileGuards.TabIndex = 10;
		this.grpHeaderFileGuards.TabStop = false;
		this.grpHeaderFileGuards.Text = "Header file guards";
		this.txtHeaderGuardExample.BackColor = SystemColors.Window;
		this.txtHeaderGuardExample.Font = new System.Drawing.Font("Consolas", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.txtHeaderGuardExample.Location = new System.Drawing.Point(277, 126);
		this.txtHeaderGuardExample.Multiline = true;
		this.txtHeaderGuardExample.Name = "txtHeaderGuardExample";
		this.txtHeaderGuardExample.ReadOnly = true;
		this.txtHeaderGuardExample.Size = new System.Drawing.Size(232, 104);
		this.txtHeaderGuardExample.TabIndex = 6;
		this.lblHeaderGuardSuffix.Location = new System.Drawing.Point(277, 94);
		this.lblHeaderGuardSuffix.Name = "lblHeaderGuardSuffix";
		this.lblHeaderGuardSuffix.Size = new System.Drawing.Size(193, 20);
		this.lblHeaderGuardSuffix.TabIndex = 4;
		this.lblHeaderGuardSuffix.Text = "Header guard suffix";
		this.lblHeaderGuardPrefix.Location = new System.Drawing.Point(277, 60);
		this.lblHeaderGuardPrefix.Name = "lblHeaderGuardPrefix";
		this.lblHeaderGuardPrefix.Size = new System.Drawing.Size(193, 20);
		this.lblHeaderGuardPrefix.TabIndex = 2;
		this.lblHeaderGuardPrefix.Text = "Header guard prefix";
		this.txtHeaderGuardSuffix.Location = new System.Drawing.Point(476, 92);
		this.txtHeaderGuardSuffix.MaxLength = 10;
		this.txtHeaderGuardSuffix.Name = "txtHeaderGuardSuffix";
		this.txtHeaderGuardSuffix.Size = new System.Drawing.Size(33, 27);
		this.txtHeaderGuardSuffix.TabIndex = 5;
		this.txtHeaderGuardSuffix.TextChanged += new System.EventHandler(this.txtHeaderGuardSuffix_TextChanged);
		this.txtHeaderGuardPrefix.Location = new System.Drawing.Point(476, 58);
		this.txtHeaderGuardPrefix.MaxLength = 10;
		this.txtHeaderGuardPrefix.Name = "txtHeaderGuardPrefix";
		this.txtHeaderGuardPrefix.Size = new System.Drawing.Size(33, 27);
		this.txtHeaderGuardPrefix.TabIndex = 3;
		this.txtHeaderGuardPrefix.TextChanged += new System.EventHandler(this.txtHeaderGuardPrefix_TextChanged);
		this.optPragmaOnce.Location = new System.Drawing.Point(30, 30);
		this.optPragmaOnce.Name = "optPragmaOnce";
		this.optPragmaOnce.Size = new System.Drawing.Size(211, 24);
		this.optPragmaOnce.TabIndex = 0;
		this.optPragmaOnce.Text = "Use #pragma once";
		this.optPragmaOnce.UseVisualStyleBackColor = true;
		this.optPragmaOnce.CheckedChanged += new System.EventHandler(this.optPragmaOnce_CheckedChanged);
		this.optUseIfNDef.Location = new System.Drawing.Point(247, 30);
		this.optUseIfNDef.Name = "optUseIfNDef";
		this.optUseIfNDef.Size = new System.Drawing.Size(257, 24);
		this.optUseIfNDef.TabIndex = 1;
		this.optUseIfNDef.Text = "Use #ifndef && #define";
		this.optUseIfNDef.UseVisualStyleBackColor = true;
		this.optUseIfNDef.CheckedChanged += new System.EventHandler(this.optUseIfNDef_CheckedChanged);
		this.chkIncludeStdafx.Location = new System.Drawing.Point(12, 347);
		this.chkIncludeStdafx.Name = "chkIncludeStdafx";
		this.chkIncludeStdafx.Size = new System.Drawing.Size(442, 24);
		this.chkIncludeStdafx.TabIndex = 15;
		this.chkIncludeStdafx.Text = "Add #include \"stdafx.h\" (Microsoft-specific)";
		this.chkIncludeStdafx.UseVisualStyleBackColor = true;
		this.chkKeepTemplateClassImplementationsWithinHeaderFiles.Location = new System.Drawing.Point(12, 272);
		this.chkKeepTemplateClassImplementationsWithinHeaderFiles.Name = "chkKeepTemplateClassImplementationsWithinHeaderFiles";
		this.chkKeepTemplateClassImplementationsWithinHeaderFiles.Size = new System.Drawing.Size(522, 24);
		this.chkKeepTemplateClassImplementationsWithinHeaderFiles.TabIndex = 11;
		this.chkKeepTemplateClassImplementationsWithinHeaderFiles.Text = "Keep template type implementations within header files";
		this.chkKeepTemplateClassImplementationsWithinHeaderFiles.UseVisualStyleBackColor = true;
		this.chkAddIncludeStatementsForUnknownTypes.Location = new System.Drawing.Point(12, 322);
		this.chkAddIncludeStatementsForUnknownTypes.Name = "chkAddIncludeStatementsForUnknownTypes";
		this.chkAddIncludeStatementsForUnknownTypes.Size = new System.Drawing.Size(442, 24);
		this.chkAddIncludeStatementsForUnknownTypes.TabIndex = 13;
		this.chkAddIncludeStatementsForUnknownTypes.Text = "Add #include statements for unknown types";
		this.chkAddIncludeStatementsForUnknownTypes.UseVisualStyleBackColor = true;
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(579, 453);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmHeaderFileOptions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.grpHeaderFileGuards.ResumeLayout(false);
		this.grpHeaderFileGuards.PerformLayout();
		this.ResumeLayout(false);
	}
#endregion
}
internal class CPlusTargetMemoryForm : BaseForm
{
	public CPlusTargetMemoryForm()
	{
		InitializeComponent();
		this.Text = "Memory Management";
		if (Options.Current.UseSmartPointers)
		{
			optStdSharedPtr.Checked = true;
		}
		else
		{
			optRawPointers.Checked = true;
		}
		chkDestructorDeleteForClassMembers.Checked = Options.Current.AddDestructorDeleteForClassMembers;
		chkAddDeleteForLocalVars.Checked = Options.Current.AddDeleteForLocalVariables;
		UpdateDeleteOptions();
	}

	private void optStdSharedPtr_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateDeleteOptions();
	}

	private void UpdateDeleteOptions()
	{
		chkAddDeleteForLocalVars.Enabled = optRawPointers.Checked;
		chkDestructorDeleteForClassMembers.Enabled = optRawPointers.Checked;
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		Options.Current.UseSmartPointers = optStdSharedPtr.Checked;
		Options.Current.AddDestructorDeleteForClassMembers = chkDestructorDeleteForClassMembers.Checked;
		Options.Current.AddDeleteForLocalVariables = chkAddDeleteForLocalVars.Checked;
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		HelpLauncher.ShowTopic("memory-options");
		e.Cancel = true;
	}

#region  Upgrade Support 
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.RadioButton optStdSharedPtr;
	private System.Windows.Forms.RadioButton optRawPointers;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.CheckBox chkAddDeleteForLocalVars;
	private System.Windows.Forms.CheckBox chkDestructorDeleteForClassMembers;

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.chkAddDeleteForLocalVars = new System.Windows.Forms.CheckBox();
		this.chkDestructorDeleteForClassMembers = new System.Windows.Forms.CheckBox();
		this.optRawPointers = new System.Windows.Forms.RadioButton();
		this.optStdSharedPtr = new System.Windows.Forms.RadioButton();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(496, 162);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 8;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		this.cmdOK.Location = new System.Drawing.Point(391, 162);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 7;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.chkAddDeleteForLocalVars);
		this.panel1.Controls.Add(this.chkDestructorDeleteForClassMembers);
		this.panel1.Controls.Add(this.optRawPointers);
		this.panel1.Controls.Add(this.optStdSharedPtr);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(581, 136);
		this.panel1.TabIndex = 0;
		this.chkAddDeleteForLocalVars.Location = new System.Drawing.Point(43, 92);
		this.chkAddDeleteForLocalVars.Name = "chkAddDeleteForLocalVars";
		this.chkAddDeleteForLocalVars.Size = new System.Drawing.Size(532, 24);
		this.chkAddDeleteForLocalVars.TabIndex = 3;
		this.chkAddDeleteForLocalVars.Text = "Add 'delete' statements for local variables (with restrictions)";
		this.chkAddDeleteForLocalVars.UseVisualStyleBackColor = true;
		this.chkDestructorDeleteForClassMembers.Location = new System.Drawing.Point(43, 67);
		this.chkDestructorDeleteForClassMembers.Name = "chkDestructorDeleteForClassMembers";
		this.chkDestructorDeleteForClassMembers.Size = new System.Drawing.Size(532, 24);
		this.chkDestructorDeleteForClassMembers.TabIndex = 2;
		this.chkDestructorDeleteForClassMembers.Text = "Add destructor 'delete' statements for class instance fields";
		this.chkDestructorDeleteForClassMembers.UseVisualStyleBackColor = true;
		this.optRawPointers.Location = new System.Drawing.Point(12, 37);
		this.optRawPointers.Name = "optRawPointers";
		this.optRawPointers.Size = new System.Drawing.Size(209, 24);
		this.optRawPointers.TabIndex = 1;
		this.optRawPointers.Text = "Raw pointers";
		this.optRawPointers.UseVisualStyleBackColor = true;
		this.optStdSharedPtr.Location = new System.Drawing.Point(12, 12);
		this.optStdSharedPtr.Name = "optStdSharedPtr";
		this.optStdSharedPtr.Size = new System.Drawing.Size(317, 24);
		this.optStdSharedPtr.TabIndex = 0;
		this.optStdSharedPtr.Text = "Smart pointers (std::shared_ptr)";
		this.optStdSharedPtr.CheckedChanged += new System.EventHandler(this.optStdSharedPtr_CheckedChanged);
		this.AcceptButton = this.cmdOK;

		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(612, 207);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmCPlusTargetMemory";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
#endregion
}
