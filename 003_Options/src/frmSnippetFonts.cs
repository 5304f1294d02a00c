/*
 * Lets the user pick fonts for two sample labels, one for source code and one for target code, and
 * stores them only on OK. The constructor loads the current fonts from _g3653. The picker buttons
 * and the reset button change only the labels. cmdOK_Click alone writes back, through _g3674 and
 * _g3675, so Cancel leaves the stored fonts unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class frmSnippetFonts : _g3337
{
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

	public frmSnippetFonts()
	{
		InitializeComponent();
		Text = "Snippet Fonts";
		lblSourceCodeSample.Font = _g3653._g3670;
		lblTargetCodeSample.Font = _g3653.ElvaLin_g3671;
		// Reset is enabled only while at least one sample differs from _g3669, compared with
		// Equals.
		cmdResetDefaults.Enabled = !(lblSourceCodeSample.Font.Equals(_g3653._g3669) && lblTargetCodeSample.Font.Equals(_g3653._g3669));
	}

	private void cmdCancel_Click(System.Object sender, EventArgs e)
	{
		Close();
	}

	private void cmdOK_Click(System.Object sender, EventArgs e)
	{
		_g3653._g3674(lblSourceCodeSample.Font);
		_g3653._g3675(lblTargetCodeSample.Font);
		// cmdOK has no DialogResult of its own, so the handler sets it before closing.
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdSourceCodeFont_Click(System.Object sender, EventArgs e)
	{
		Font newFont = _g3653._g3678(lblSourceCodeSample.Font, this);
		// A null result means no font was chosen, so the sample keeps its current one.
		if (!(newFont == null))
		{
			// The reset state is recomputed only when a different font object comes back.
			if (newFont != lblSourceCodeSample.Font)
			{
				lblSourceCodeSample.Font = newFont;
				cmdResetDefaults.Enabled = !(lblSourceCodeSample.Font.Equals(_g3653._g3669) && lblTargetCodeSample.Font.Equals(_g3653._g3669));
			}
		}
	}

	private void cmdTargetCodeFont_Click(System.Object sender, EventArgs e)
	{
		Font newFont = _g3653._g3678(lblTargetCodeSample.Font, this);
		if (!(newFont == null))
		{
			if (newFont != lblTargetCodeSample.Font)
			{
				lblTargetCodeSample.Font = newFont;
				cmdResetDefaults.Enabled = !(lblSourceCodeSample.Font.Equals(_g3653._g3669) && lblTargetCodeSample.Font.Equals(_g3653._g3669));
			}
		}
	}

	private void cmdResetDefaults_Click(System.Object sender, EventArgs e)
	{
		lblSourceCodeSample.Font = _g3653._g3669;
		lblTargetCodeSample.Font = _g3653._g3669;
		// Both samples now equal _g3669, so the reset rule would give false anyway.
		cmdResetDefaults.Enabled = false;
	}

	// Overrides dispose so that the component list is cleaned up.
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	} // Dispose

	//NOTE: The following procedure is required by the Windows Form Designer.
	//It can be modified using the Windows Form Designer.

	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.lblTargetCodeSample = new System.Windows.Forms.Label();
		this.lblSourceCodeSample = new System.Windows.Forms.Label();
		this.cmdSourceCodeFont = new System.Windows.Forms.Button();
		this.cmdTargetCodeFont = new System.Windows.Forms.Button();
		this.lblTargetFont = new System.Windows.Forms.Label();
		this.lblSourceFont = new System.Windows.Forms.Label();
		this.cmdResetDefaults = new System.Windows.Forms.Button();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		//cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(402, 117);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 3;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		//cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(307, 117);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(90, 32);
		this.cmdOK.TabIndex = 2;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		//panel1
		//
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.lblTargetCodeSample);
		this.panel1.Controls.Add(this.lblSourceCodeSample);
		this.panel1.Controls.Add(this.cmdSourceCodeFont);
		this.panel1.Controls.Add(this.cmdTargetCodeFont);
		this.panel1.Controls.Add(this.lblTargetFont);
		this.panel1.Controls.Add(this.lblSourceFont);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(477, 91);
		this.panel1.TabIndex = 0;
		//
		//lblTargetCodeSample
		//
		this.lblTargetCodeSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblTargetCodeSample.Location = new System.Drawing.Point(259, 50);
		this.lblTargetCodeSample.Name = "lblTargetCodeSample";
		this.lblTargetCodeSample.Size = new System.Drawing.Size(202, 22);
		this.lblTargetCodeSample.TabIndex = 5;
		this.lblTargetCodeSample.Text = "Target code test";
		//
		//lblSourceCodeSample
		//
		this.lblSourceCodeSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblSourceCodeSample.Location = new System.Drawing.Point(259, 12);
		this.lblSourceCodeSample.Name = "lblSourceCodeSample";
		this.lblSourceCodeSample.Size = new System.Drawing.Size(202, 22);
		this.lblSourceCodeSample.TabIndex = 2;
		this.lblSourceCodeSample.Text = "Source code test";
		//
		//cmdSourceCodeFont
		//
		this.cmdSourceCodeFont.Location = new System.Drawing.Point(205, 10);
		this.cmdSourceCodeFont.Name = "cmdSourceCodeFont";
		this.cmdSourceCodeFont.Size = new System.Drawing.Size(32, 32);
		this.cmdSourceCodeFont.TabIndex = 1;
		this.cmdSourceCodeFont.Text = "...";
		this.cmdSourceCodeFont.UseVisualStyleBackColor = true;
		this.cmdSourceCodeFont.Click += new System.EventHandler(this.cmdSourceCodeFont_Click);
		//
		//cmdTargetCodeFont
		//
		this.cmdTargetCodeFont.Location = new System.Drawing.Point(205, 48);
		this.cmdTargetCodeFont.Name = "cmdTargetCodeFont";
		this.cmdTargetCodeFont.Size = new System.Drawing.Size(32, 32);
		this.cmdTargetCodeFont.TabIndex = 4;
		this.cmdTargetCodeFont.Text = "...";
		this.cmdTargetCodeFont.UseVisualStyleBackColor = true;
		this.cmdTargetCodeFont.Click += new System.EventHandler(this.cmdTargetCodeFont_Click);
		//
		//lblTargetFont
		//
		this.lblTargetFont.Location = new System.Drawing.Point(12, 52);
		this.lblTargetFont.Name = "lblTargetFont";
		this.lblTargetFont.Size = new System.Drawing.Size(180, 20);
		this.lblTargetFont.TabIndex = 3;
		this.lblTargetFont.Text = "Target code font:";
		//
		//lblSourceFont
		//
		this.lblSourceFont.Location = new System.Drawing.Point(12, 14);
		this.lblSourceFont.Name = "lblSourceFont";
		this.lblSourceFont.Size = new System.Drawing.Size(180, 20);
		this.lblSourceFont.TabIndex = 0;
		this.lblSourceFont.Text = "Source code font:";
		//
		//cmdResetDefaults
		//
		this.cmdResetDefaults.Location = new System.Drawing.Point(15, 117);
		this.cmdResetDefaults.Name = "cmdResetDefaults";
		this.cmdResetDefaults.Size = new System.Drawing.Size(140, 32);
		this.cmdResetDefaults.TabIndex = 1;
		this.cmdResetDefaults.Text = "Reset to Defaults";
		this.cmdResetDefaults.UseVisualStyleBackColor = true;
		this.cmdResetDefaults.Click += new System.EventHandler(this.cmdResetDefaults_Click);
		//
		//frmSnippetFonts
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(506, 163);
		this.Controls.Add(this.cmdResetDefaults);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmSnippetFonts";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
