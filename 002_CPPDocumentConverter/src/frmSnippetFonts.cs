/*
 * A modal dialog where the user picks two fonts and sees each on a sample label, and the fonts are
 * saved only when OK is pressed. The sample labels are the only place the pending choices are
 * held. The two font buttons replace a label's font through FontSettings.ChooseFont, and the reset
 * button puts both labels back to the default code font. After every change the reset button is
 * enabled only while at least one label differs from the default. Cancel closes the dialog without
 * saving anything.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

internal class frmSnippetFonts : DorbevoCopyrightForm
{
	public frmSnippetFonts()
	{
		InitializeComponent();
		this.Text = "Snippet Fonts";
		lblSourceCodeSample.Font = FontSettings.SnippetSourceFont;
		lblTargetCodeSample.Font = FontSettings.SnippetTargetFont;
		// Reset stays disabled only when both labels already equal the default font; one differing
		// label is enough to enable it.
		cmdResetDefaults.Enabled = ! (lblSourceCodeSample.Font.Equals(FontSettings.DefaultCodeFont) && lblTargetCodeSample.Font.Equals(FontSettings.DefaultCodeFont));
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		// Both fonts are read back from the labels, so a choice made in this dialog is lost unless
		// OK is pressed.
		FontSettings.SaveSnippetSourceFont(lblSourceCodeSample.Font);
		FontSettings.SaveSnippetTargetFont(lblTargetCodeSample.Font);

		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdSourceCodeFont_Click(object sender, EventArgs e)
	{
		Font font = FontSettings.ChooseFont(lblSourceCodeSample.Font, this);

		// A null result, or the very instance already on the label, counts as no change, so
		// neither the label nor the reset state is touched.
		if (font != null && !object.ReferenceEquals(font, lblSourceCodeSample.Font))
		{
			lblSourceCodeSample.Font = font;
			cmdResetDefaults.Enabled = ! (lblSourceCodeSample.Font.Equals(FontSettings.DefaultCodeFont) && lblTargetCodeSample.Font.Equals(FontSettings.DefaultCodeFont));
		}
	}

	private void cmdTargetCodeFont_Click(object sender, EventArgs e)
	{
		Font font = FontSettings.ChooseFont(lblTargetCodeSample.Font, this);

		if (font != null && !object.ReferenceEquals(font, lblTargetCodeSample.Font))
		{
			lblTargetCodeSample.Font = font;
			cmdResetDefaults.Enabled = ! (lblSourceCodeSample.Font.Equals(FontSettings.DefaultCodeFont) && lblTargetCodeSample.Font.Equals(FontSettings.DefaultCodeFont));
		}
	}

	private void cmdResetDefaults_Click(object sender, EventArgs e)
	{
		lblSourceCodeSample.Font = FontSettings.DefaultCodeFont;
		lblTargetCodeSample.Font = FontSettings.DefaultCodeFont;
		// Both labels now match the default, so another reset would change nothing.
		cmdResetDefaults.Enabled = false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private System.ComponentModel.Container components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Button cmdSourceCodeFont;
	private System.Windows.Forms.Button cmdTargetCodeFont;
	private System.Windows.Forms.Label lblTargetFont;
	private System.Windows.Forms.Label lblSourceFont;
	private System.Windows.Forms.Label lblTargetCodeSample;
	private System.Windows.Forms.Label lblSourceCodeSample;
	private System.Windows.Forms.Button cmdResetDefaults;
	private void InitializeComponent()
	{
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		panel1 = new System.Windows.Forms.Panel();
		lblTargetCodeSample = new System.Windows.Forms.Label();
		lblSourceCodeSample = new System.Windows.Forms.Label();
		cmdSourceCodeFont = new System.Windows.Forms.Button();
		cmdTargetCodeFont = new System.Windows.Forms.Button();
		lblTargetFont = new System.Windows.Forms.Label();
		lblSourceFont = new System.Windows.Forms.Label();
		cmdResetDefaults = new System.Windows.Forms.Button();
		panel1.SuspendLayout();
		this.SuspendLayout();
		//
		//cmdCancel
		//
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(392, 117);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 3;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += cmdCancel_Click;
		//
		//cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(287, 117);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 2;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += cmdOK_Click;
		//
		//panel1
		//
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(lblTargetCodeSample);
		panel1.Controls.Add(lblSourceCodeSample);
		panel1.Controls.Add(cmdSourceCodeFont);
		panel1.Controls.Add(cmdTargetCodeFont);
		panel1.Controls.Add(lblTargetFont);
		panel1.Controls.Add(lblSourceFont);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(477, 91);
		panel1.TabIndex = 0;
		//
		//lblTargetCodeSample
		//
		lblTargetCodeSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		lblTargetCodeSample.Location = new System.Drawing.Point(259, 50);
		lblTargetCodeSample.Name = "lblTargetCodeSample";
		lblTargetCodeSample.Size = new System.Drawing.Size(202, 22);
		lblTargetCodeSample.TabIndex = 5;
		lblTargetCodeSample.Text = "Target code test";
		//
		//lblSourceCodeSample
		//
		lblSourceCodeSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		lblSourceCodeSample.Location = new System.Drawing.Point(259, 12);
		lblSourceCodeSample.Name = "lblSourceCodeSample";
		lblSourceCodeSample.Size = new System.Drawing.Size(202, 22);
		lblSourceCodeSample.TabIndex = 2;
		lblSourceCodeSample.Text = "Source code test";
		//
		//cmdSourceCodeFont
		//
		cmdSourceCodeFont.Location = new System.Drawing.Point(205, 10);
		cmdSourceCodeFont.Name = "cmdSourceCodeFont";
		cmdSourceCodeFont.Size = new System.Drawing.Size(32, 32);
		cmdSourceCodeFont.TabIndex = 1;
		cmdSourceCodeFont.Text = "...";
		cmdSourceCodeFont.UseVisualStyleBackColor = true;
		cmdSourceCodeFont.Click += cmdSourceCodeFont_Click;
		//
		//cmdTargetCodeFont
		//
		cmdTargetCodeFont.Location = new System.Drawing.Point(205, 48);
		cmdTargetCodeFont.Name = "cmdTargetCodeFont";
		cmdTargetCodeFont.Size = new System.Drawing.Size(32, 32);
		cmdTargetCodeFont.TabIndex = 4;
		cmdTargetCodeFont.Text = "...";
		cmdTargetCodeFont.UseVisualStyleBackColor = true;
		cmdTargetCodeFont.Click += cmdTargetCodeFont_Click;
		//
		//lblTargetFont
		//
		lblTargetFont.Location = new System.Drawing.Point(12, 52);
		lblTargetFont.Name = "lblTargetFont";
		lblTargetFont.Size = new System.Drawing.Size(180, 20);
		lblTargetFont.TabIndex = 3;
		lblTargetFont.Text = "Target code font";
		//
		//lblSourceFont
		//
		lblSourceFont.Location = new System.Drawing.Point(12, 14);
		lblSourceFont.Name = "lblSourceFont";
		lblSourceFont.Size = new System.Drawing.Size(180, 20);
		lblSourceFont.TabIndex = 0;
		lblSourceFont.Text = "Source code font";
		//
		//cmdResetDefaults
		//
		cmdResetDefaults.Location = new System.Drawing.Point(15, 117);
		cmdResetDefaults.Name = "cmdResetDefaults";
		cmdResetDefaults.Size = new System.Drawing.Size(140, 32);
		cmdResetDefaults.TabIndex = 1;
		cmdResetDefaults.Text = "Reset to Defaults";
		cmdResetDefaults.UseVisualStyleBackColor = true;
		cmdResetDefaults.Click += cmdResetDefaults_Click;
		//
		//frmSnippetFonts
		//
		AcceptButton = cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		this.ClientSize = new System.Drawing.Size(506, 163);
		this.Controls.Add(cmdResetDefaults);
		this.Controls.Add(panel1);
		this.Controls.Add(cmdOK);
		this.Controls.Add(cmdCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmSnippetFonts";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
