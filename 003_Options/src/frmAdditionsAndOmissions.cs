/*
 * Edits the text added to the top of converted files and the preprocessor token lists that are
 * omitted or copied unconverted. Values are read from Options.Current when the dialog is built and
 * written back only when OK is clicked. The constructor picks one of two layouts. Targets with
 * header files get separate declaration and implementation boxes. Other targets reuse the first
 * box for a single setting, hide the implementation row and pull the lower controls up; Cancel and
 * Escape close without touching the options.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

class frmAdditionsAndOmissions : FormBase
{
	
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.TextBox txtCopyUnconvertedTokens;
	private System.Windows.Forms.Label lblCopyCodeUnconverted;
	private System.Windows.Forms.TextBox txtOmitFromConversionTokens;
	private System.Windows.Forms.Label lblOmitCodeRegions;
	private System.Windows.Forms.Label lblAddToTopOfImplementationFilesExample;
	private System.Windows.Forms.TextBox txtAddToTopOfImplementationFiles;
	private System.Windows.Forms.Label lblAddToTopOfImplementationFiles;
	private System.Windows.Forms.Label lblAddToTopExample;
	private System.Windows.Forms.TextBox txtAddToTopOfFiles;
	private System.Windows.Forms.Label lblAddToTopOfFiles;
	
	/// <summary>
	/// InitializeComponent must run first, because the loaded values and the layout shift below
	/// work on the controls it creates.
	/// </summary>
	public frmAdditionsAndOmissions()
	{
		InitializeComponent();
		
		this.Text = "Additions and Omissions";
		
		txtOmitFromConversionTokens.Text = Options.Current.OmitFromConversionTokens;
		txtCopyUnconvertedTokens.Text = Options.Current.CopyUnconvertedTokens;
		
		if (App.TargetHasHeaderFiles)
		{
			txtAddToTopOfFiles.Text = Options.Current.AddToTopOfDeclarationFiles;
			txtAddToTopOfFiles.SelectionStart = 0;
			
			lblAddToTopOfFiles.Text = "Add to the top of converted declaration files:";
			lblAddToTopExample.Text = "(e.g., #include statements or comments)";
			
			txtAddToTopOfImplementationFiles.Text = Options.Current.AddToTopOfImplementationFiles;
			lblAddToTopOfImplementationFiles.Text = "Add to the top of converted implementation files:";
			lblAddToTopOfImplementationFilesExample.Text = "(e.g., #include statements or comments)";
		}
		else
		{
			// Without header files only the general add-to-top setting is loaded, and only the
			// label wording changes per target language; a target matching none of the checks
			// keeps the designer's label text.
			txtAddToTopOfFiles.Text = Options.Current.AddToTopOfFiles;
			txtAddToTopOfFiles.SelectionStart = 0;
			
			if (App.TargetIsJava)
			{
				lblAddToTopOfFiles.Text = "Add to the top of converted files (below 'package' statement):";
				lblAddToTopExample.Text = "(e.g., 'import' statements or comments)";
			}
			else if (App.TargetIsCSharp || App.TargetIsCSharpAlternate)
			{
				lblAddToTopOfFiles.Text = "Add to the top of converted files:";
				lblAddToTopExample.Text = "(e.g., 'using' directives or comments)";
			}
			else if (App.TargetIsVB)
			{
				lblAddToTopOfFiles.Text = "Add to the top of converted files:";
				lblAddToTopExample.Text = "(e.g., 'Imports' directives or comments)";
			}
			else if (App.TargetIsPython)
			{
				lblAddToTopOfFiles.Text = "Add to the top of converted files:";
				lblAddToTopExample.Text = "(e.g., 'import' statements or comments)";
			}
			
			lblAddToTopOfImplementationFiles.Visible = false;
			lblAddToTopOfImplementationFilesExample.Visible = false;
			txtAddToTopOfImplementationFiles.Visible = false;
			
			//adjust the size
			int moveUpCRNsAndPrefix = txtAddToTopOfImplementationFiles.Top - txtAddToTopOfFiles.Top;
			
			// The shift is the gap between the two add-to-top boxes, 96 - 12 = 84 at design size.
			// Each control below the hidden row moves up that much, e.g. the omit label from 188
			// to 104, and the panel and form shrink by the same height, the panel from 260 to 176.
			lblOmitCodeRegions.Top -= moveUpCRNsAndPrefix;
			txtOmitFromConversionTokens.Top -= moveUpCRNsAndPrefix;
			lblCopyCodeUnconverted.Top -= moveUpCRNsAndPrefix;
			txtCopyUnconvertedTokens.Top -= moveUpCRNsAndPrefix;
			cmdCancel.Top -= moveUpCRNsAndPrefix;
			cmdOK.Top -= moveUpCRNsAndPrefix;
			
			panel1.Height -= moveUpCRNsAndPrefix;
			
			this.Height -= moveUpCRNsAndPrefix;
		}
	}
	
	/// <summary>
	/// Opens this dialog's help topic when the title-bar help button is clicked.
	/// </summary>
	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		
		UiHelper.ShowHelp("additions-and-omissions");
		
		e.Cancel = true; //do this to prevent the Help cursor from continuing
	}
	
	private void cmdOK_Click(System.Object sender, System.EventArgs e)
	{
		// The branch is chosen by App.TargetIsCpp: for C++ the two boxes go to the declaration and
		// implementation settings, otherwise the first box goes to the single add-to-top setting.
		if (App.TargetIsCpp)
		{
			Options.Current.AddToTopOfDeclarationFiles = txtAddToTopOfFiles.Text;
			Options.Current.AddToTopOfImplementationFiles = txtAddToTopOfImplementationFiles.Text;
		}
		else
		{
			Options.Current.AddToTopOfFiles = txtAddToTopOfFiles.Text;
		}
		
		// The token lists are trimmed before saving, while the add-to-top text is stored as typed,
		// keeping its line breaks and spacing.
		Options.Current.OmitFromConversionTokens = txtOmitFromConversionTokens.Text.Trim();
		Options.Current.CopyUnconvertedTokens = txtCopyUnconvertedTokens.Text.Trim();
		
		// Setting DialogResult to OK before closing is what tells the caller the options were
		// saved; the Cancel button returns Cancel instead.
		this.DialogResult = DialogResult.OK;
		
		this.Close();
	}
	
	private void cmdCancel_Click(System.Object sender, System.EventArgs e)
	{
		this.Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.txtCopyUnconvertedTokens = new System.Windows.Forms.TextBox();
		this.lblCopyCodeUnconverted = new System.Windows.Forms.Label();
		this.txtOmitFromConversionTokens = new System.Windows.Forms.TextBox();
		this.lblOmitCodeRegions = new System.Windows.Forms.Label();
		this.lblAddToTopOfImplementationFilesExample = new System.Windows.Forms.Label();
		this.txtAddToTopOfImplementationFiles = new System.Windows.Forms.TextBox();
		this.lblAddToTopOfImplementationFiles = new System.Windows.Forms.Label();
		this.lblAddToTopExample = new System.Windows.Forms.Label();
		this.txtAddToTopOfFiles = new System.Windows.Forms.TextBox();
		this.lblAddToTopOfFiles = new System.Windows.Forms.Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(722, 286);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 14;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new System.Drawing.Point(627, 286);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(90, 32);
		this.cmdOK.TabIndex = 13;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.txtCopyUnconvertedTokens);
		this.panel1.Controls.Add(this.lblCopyCodeUnconverted);
		this.panel1.Controls.Add(this.txtOmitFromConversionTokens);
		this.panel1.Controls.Add(this.lblOmitCodeRegions);
		this.panel1.Controls.Add(this.lblAddToTopOfImplementationFilesExample);
		this.panel1.Controls.Add(this.txtAddToTopOfImplementationFiles);
		this.panel1.Controls.Add(this.lblAddToTopOfImplementationFiles);
		this.panel1.Controls.Add(this.lblAddToTopExample);
		this.panel1.Controls.Add(this.txtAddToTopOfFiles);
		this.panel1.Controls.Add(this.lblAddToTopOfFiles);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(797, 260);
		this.panel1.TabIndex = 0;
		// 
		// txtCopyUnconvertedTokens
		// 
		this.txtCopyUnconvertedTokens.AcceptsReturn = true;
		this.txtCopyUnconvertedTokens.Location = new System.Drawing.Point(629, 220);
		this.txtCopyUnconvertedTokens.Name = "txtCopyUnconvertedTokens";
		this.txtCopyUnconvertedTokens.Size = new System.Drawing.Size(155, 22);
		this.txtCopyUnconvertedTokens.TabIndex = 22;
		// 
		// lblCopyCodeUnconverted
		// 
		this.lblCopyCodeUnconverted.Location = new System.Drawing.Point(12, 222);
		this.lblCopyCodeUnconverted.Name = "lblCopyCodeUnconverted";
		this.lblCopyCodeUnconverted.Size = new System.Drawing.Size(611, 20);
		this.lblCopyCodeUnconverted.TabIndex = 21;
		this.lblCopyCodeUnconverted.Text = "Copy code unconverted for these preprocessor tokens (semi-colon delimited):";
		// 
		// txtOmitFromConversionTokens
		// 
		this.txtOmitFromConversionTokens.Location = new System.Drawing.Point(629, 186);
		this.txtOmitFromConversionTokens.Name = "txtOmitFromConversionTokens";
		this.txtOmitFromConversionTokens.Size = new System.Drawing.Size(155, 22);
		this.txtOmitFromConversionTokens.TabIndex = 20;
		// 
		// lblOmitCodeRegions
		// 
		this.lblOmitCodeRegions.Location = new System.Drawing.Point(12, 188);
		this.lblOmitCodeRegions.Name = "lblOmitCodeRegions";
		this.lblOmitCodeRegions.Size = new System.Drawing.Size(611, 20);
		this.lblOmitCodeRegions.TabIndex = 19;
		this.lblOmitCodeRegions.Text = "Omit code regions for these preprocessor tokens (semi-colon delimited):";
		// 
		// lblAddToTopOfImplementationFilesExample
		// 
		this.lblAddToTopOfImplementationFilesExample.Location = new System.Drawing.Point(11, 122);
		this.lblAddToTopOfImplementationFilesExample.Name = "lblAddToTopOfImplementationFilesExample";
		this.lblAddToTopOfImplementationFilesExample.Size = new System.Drawing.Size(398, 20);
		this.lblAddToTopOfImplementationFilesExample.TabIndex = 17;
		this.lblAddToTopOfImplementationFilesExample.Text = "(e.g., #include statements or comments)";
		// 
		// txtAddToTopOfImplementationFiles
		// 
		this.txtAddToTopOfImplementationFiles.AcceptsReturn = true;
		this.txtAddToTopOfImplementationFiles.Location = new System.Drawing.Point(474, 96);
		this.txtAddToTopOfImplementationFiles.Multiline = true;
		this.txtAddToTopOfImplementationFiles.Name = "txtAddToTopOfImplementationFiles";
		this.txtAddToTopOfImplementationFiles.Size = new System.Drawing.Size(310, 72);
		this.txtAddToTopOfImplementationFiles.TabIndex = 18;
		// 
		// lblAddToTopOfImplementationFiles
		// 
		this.lblAddToTopOfImplementationFiles.Location = new System.Drawing.Point(11, 98);
		this.lblAddToTopOfImplementationFiles.Name = "lblAddToTopOfImplementationFiles";
		this.lblAddToTopOfImplementationFiles.Size = new System.Drawing.Size(419, 20);
		this.lblAddToTopOfImplementationFiles.TabIndex = 16;
		this.lblAddToTopOfImplementationFiles.Text = "Add to the top of all converted .cpp files:";
		// 
		// lblAddToTopExample
		// 
		this.lblAddToTopExample.Location = new System.Drawing.Point(12, 38);
		this.lblAddToTopExample.Name = "lblAddToTopExample";
		this.lblAddToTopExample.Size = new System.Drawing.Size(397, 20);
		this.lblAddToTopExample.TabIndex = 14;
		this.lblAddToTopExample.Text = "(e.g., #include statements or comments)";
		// 
		// txtAddToTopOfFiles
		// 
		this.txtAddToTopOfFiles.AcceptsReturn = true;
		this.txtAddToTopOfFiles.Location = new System.Drawing.Point(475, 12);
		this.txtAddToTopOfFiles.Multiline = true;
		this.txtAddToTopOfFiles.Name = "txtAddToTopOfFiles";
		this.txtAddToTopOfFiles.Size = new System.Drawing.Size(310, 72);
		this.txtAddToTopOfFiles.TabIndex = 15;
		// 
		// lblAddToTopOfFiles
		// 
		this.lblAddToTopOfFiles.Location = new System.Drawing.Point(12, 14);
		this.lblAddToTopOfFiles.Name = "lblAddToTopOfFiles";
		this.lblAddToTopOfFiles.Size = new System.Drawing.Size(430, 20);
		this.lblAddToTopOfFiles.TabIndex = 13;
		this.lblAddToTopOfFiles.Text = "Add to the top of all converted header files:";
		// 
		// frmAdditionsAndOmissions
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(827, 331);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmAdditionsAndOmissions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);

	}
}
