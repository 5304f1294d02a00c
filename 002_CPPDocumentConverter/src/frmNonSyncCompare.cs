/*
 * Shows two lists of code files side by side in read-only boxes, the original on the left and the
 * converted on the right, so the user can pick any file on each side on its own. Choosing a path
 * in either combo box reads that file and shows it with that side's language and syntax settings.
 * Each side has its own finder for Find and Find Again, while the search text is shared through
 * TextFinder. Each side also has a font menu that saves the chosen font. Resize and splitter moves
 * keep the converted label lined up with the right pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmNonSyncCompare : BaseForm
{
	//----------------------------------------------------------------------
	// Private declarations

	private bool isShown;

	/// <summary>
	/// One finder per box, so searches on one side never move the selection in the other.
	/// </summary>
	private readonly TextFinder originalFinder;
	private readonly TextFinder convertedFinder;

	/// <summary>
	/// These initial empty lists are replaced in the constructor by the caller's lists, which the
	/// form then shares.
	/// </summary>
	private readonly List<string> originalFiles = new List<string>();
	private readonly List<string> convertedFiles = new List<string>();

	//----------------------------------------------------------------------
	// Constructor

	public frmNonSyncCompare(List<string> originalFileList, List<string> convertedFileList)
	{
		InitializeComponent();

		//----------------------------------------------------------------------

		// Set anchors

		panWhite.Anchor = (AnchorStyles)(AnchorStyles.Top |AnchorStyles.Bottom |AnchorStyles.Left |AnchorStyles.Right);

		// Combo boxes stretch sideways only, so their height and top position stay fixed when the
		// form is resized.
		cboConvertedFiles.Anchor = (AnchorStyles)(AnchorStyles.Top |AnchorStyles.Left |AnchorStyles.Right);
		cboOriginalFiles.Anchor = (AnchorStyles)(AnchorStyles.Top |AnchorStyles.Left |AnchorStyles.Right);

		cmdClose.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);

		//----------------------------------------------------------------------

		originalFinder = new TextFinder(txtOriginal,this);
		convertedFinder = new TextFinder(txtConverted,this);

		//----------------------------------------------------------------------

		originalFiles = originalFileList;
		convertedFiles = convertedFileList;

		// Items are added in list order, so a combo box's SelectedIndex is also the index into the
		// matching file list.
		for (int c = 0; c < originalFileList.Count; c++)
		{
			cboOriginalFiles.Items.Add(originalFileList[c]);
		}

		for (int e = 0; e < convertedFileList.Count; e++)
		{
			cboConvertedFiles.Items.Add(convertedFileList[e]);
		}

		// Find commands stay off until a file is loaded on that side; the selection handlers turn
		// them on.
		mnuSourceFind.Enabled = false;
		mnuSourceFindAgain.Enabled = false;
		mnuTargetFind.Enabled = false;
		mnuTargetFindAgain.Enabled = false;
	}

	//----------------------------------------------------------------------
	// Event handlers

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		Font font;

		// A null saved font keeps the designer's default font.
		font = FontSettings.OriginalCodeFont;
		if (font != null)
		{
			txtOriginal.Font = font;
		}

		font = FontSettings.ConvertedCodeFont;
		if (font != null)
		{
			txtConverted.Font = font;
		}
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);

		isShown = true;
	}

	private void mnuOriginalCodeFont_Click(object sender, EventArgs e)
	{
		Font font = FontSettings.ChooseFont(txtOriginal.Font, this);
		// A null result is treated as no choice, and the same font is ignored, so nothing is saved
		// or redrawn.
		if (font != null && font != txtOriginal.Font)
		{
			txtOriginal.Font = font;
			FontSettings.SaveOriginalCodeFont(font);

			// The current text is passed back through DisplayCode so it is shown again with the
			// same language settings; an empty box is skipped.
			if (txtOriginal.Text.Length > 0)
			{
				UIHelper.DisplayCode(txtOriginal,txtOriginal.Text,ConversionSettings.SourceLanguage,ConversionSettings.SourceSyntaxOptions,CodeSide.Original,App.SourceLanguageName);
			}
		}
	}

	private void mnuConvertedCodeFont_Click(object sender, EventArgs e)
	{
		Font font = FontSettings.ChooseFont(txtConverted.Font, this);
		if (font != null && font != txtConverted.Font)
		{
			txtConverted.Font = font;
			FontSettings.SaveConvertedCodeFont(font);

			if (txtConverted.Text.Length > 0)
			{
				UIHelper.DisplayCode(txtConverted,txtConverted.Text,ConversionSettings.TargetLanguage,ConversionSettings.TargetSyntaxOptions,CodeSide.Converted,App.TargetLanguageName);
			}
		}
	}

	private void cboOriginalFiles_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			// The finally block restores the cursor even if reading or displaying the file throws.
			UIHelper.ShowWaitCursor();

			string sourceCode;
			FileHelper.ReadFile(originalFiles[cboOriginalFiles.SelectedIndex], out sourceCode);

			UIHelper.DisplayCode(txtOriginal,sourceCode,ConversionSettings.SourceLanguage,ConversionSettings.SourceSyntaxOptions,CodeSide.Original,App.SourceLanguageName);

			mnuSourceFind.Enabled = true;
			// Find Again is enabled only if a search string already exists, which may have been
			// entered on the other side.
			mnuSourceFindAgain.Enabled = TextFinder.HasSearchText;
		}
		finally
		{
			UIHelper.RestoreCursor();
		}
	}

	private void cboConvertedFiles_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			UIHelper.ShowWaitCursor();

			string convertedCode;
			FileHelper.ReadFile(convertedFiles[cboConvertedFiles.SelectedIndex], out convertedCode);

			UIHelper.DisplayCode(txtConverted,convertedCode,ConversionSettings.TargetLanguage,ConversionSettings.TargetSyntaxOptions,CodeSide.Converted,App.TargetLanguageName);

			mnuTargetFind.Enabled = true;
			mnuTargetFindAgain.Enabled = TextFinder.HasSearchText;
		}
		finally
		{
			UIHelper.RestoreCursor();
		}
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);

		// Example: with panWhite 710 wide, txtOriginal is set to 355.
		if (isShown)
		{
			txtOriginal.Width = panWhite.Width / 2;
			PositionConvertedLabel();

			this.Invalidate();
		}
	}

	private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
	{
		PositionConvertedLabel();
	}

	private void PositionConvertedLabel()
	{
		// The label sits 12 pixels right of the splitter; the designer's distance of 344 gives
		// 356, which matches the label's starting position.
		lblConverted.Left = splitContainer1.SplitterDistance + 12;
	}

	private void mnuTargetFind_Click(object sender, EventArgs e)
	{
		convertedFinder.ShowFindDialog(FindTarget.ConvertedCode);
		// Enabled after the dialog closes only if it left search text behind.
		mnuTargetFindAgain.Enabled = TextFinder.HasSearchText;
	}

	private void mnuTargetFindAgain_Click(object sender, EventArgs e)
	{
		// Checked again because the F3 shortcut can reach this handler.
		if (TextFinder.HasSearchText)
		{
			convertedFinder.FindNext();
		}
	}

	private void mnuSourceFind_Click(object sender, EventArgs e)
	{
		originalFinder.ShowFindDialog(FindTarget.OriginalCode);
		mnuSourceFindAgain.Enabled = TextFinder.HasSearchText;
	}

	private void mnuSourceFindAgain_Click(object sender, EventArgs e)
	{
		if (TextFinder.HasSearchText)
		{
			originalFinder.FindNext();
		}
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	//----------------------------------------------------------------------
	// Windows Form Designer support generated code

	protected override void Dispose(bool disposing)
	{
		// Only managed components are released here, and only when disposing is true.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		panWhite = new System.Windows.Forms.Panel();
		splitContainer1 = new System.Windows.Forms.SplitContainer();
		txtOriginal = new System.Windows.Forms.RichTextBox();
		ctxSourceMenu = new System.Windows.Forms.ContextMenuStrip(components);
		mnuSourceFind = new System.Windows.Forms.ToolStripMenuItem();
		mnuSourceFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		mnuOriginalCodeFont = new System.Windows.Forms.ToolStripMenuItem();
		txtConverted = new System.Windows.Forms.RichTextBox();
		ctxTargetMenu = new System.Windows.Forms.ContextMenuStrip(components);
		mnuTargetFind = new System.Windows.Forms.ToolStripMenuItem();
		mnuTargetFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		mnuConvertedCodeFont = new System.Windows.Forms.ToolStripMenuItem();
		panel1 = new System.Windows.Forms.Panel();
		lblConvertedFiles = new System.Windows.Forms.Label();
		cboConvertedFiles = new System.Windows.Forms.ComboBox();
		lblConverted = new System.Windows.Forms.Label();
		label2 = new System.Windows.Forms.Label();
		lblOriginalFiles = new System.Windows.Forms.Label();
		cboOriginalFiles = new System.Windows.Forms.ComboBox();
		cmdClose = new System.Windows.Forms.Button();
		panWhite.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
		splitContainer1.Panel1.SuspendLayout();
		splitContainer1.Panel2.SuspendLayout();
		splitContainer1.SuspendLayout();
		ctxSourceMenu.SuspendLayout();
		ctxTargetMenu.SuspendLayout();
		panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// panWhite
		//
		panWhite.BackColor = System.Drawing.SystemColors.Window;
		panWhite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panWhite.Controls.Add(splitContainer1);
		panWhite.Controls.Add(panel1);
		panWhite.Location = new System.Drawing.Point(15, 15);
		panWhite.Name = "panWhite";
		panWhite.Size = new System.Drawing.Size(710, 444);
		panWhite.TabIndex = 0;
		//
		// splitContainer1
		//
		splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
		splitContainer1.Location = new System.Drawing.Point(0, 104);
		splitContainer1.Name = "splitContainer1";
		//
		// splitContainer1.Panel1
		//
		splitContainer1.Panel1.Controls.Add(txtOriginal);
		//
		// splitContainer1.Panel2
		//
		splitContainer1.Panel2.Controls.Add(txtConverted);
		splitContainer1.Size = new System.Drawing.Size(708, 338);
		splitContainer1.SplitterDistance = 344;
		splitContainer1.TabIndex = 1;
		splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(splitContainer1_SplitterMoved);
		//
		// txtOriginal
		//
		txtOriginal.BackColor = System.Drawing.SystemColors.Window;
		txtOriginal.ContextMenuStrip = ctxSourceMenu;
		txtOriginal.DetectUrls = false;
		txtOriginal.Dock = System.Windows.Forms.DockStyle.Fill;
		txtOriginal.Font = new System.Drawing.Font("Consolas", 10.2F);
		txtOriginal.HideSelection = false;
		txtOriginal.Location = new System.Drawing.Point(0, 0);
		txtOriginal.MaxLength = 2000000;
		txtOriginal.Name = "txtOriginal";
		txtOriginal.ReadOnly = true;
		txtOriginal.Size = new System.Drawing.Size(344, 338);
		txtOriginal.TabIndex = 27;
		txtOriginal.Text = "";
		txtOriginal.WordWrap = false;
		//
		// ctxSourceMenu
		//
		ctxSourceMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		ctxSourceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			mnuSourceFind,
			mnuSourceFindAgain,
			toolStripSeparator2,
			mnuOriginalCodeFont});
		ctxSourceMenu.Name = "ctxSourceMenu";
		ctxSourceMenu.Size = new System.Drawing.Size(174, 82);
		//
		// mnuSourceFind
		//
		mnuSourceFind.Name = "mnuSourceFind";
		mnuSourceFind.ShortcutKeys = (Keys.Control | Keys.F);
		mnuSourceFind.Size = new System.Drawing.Size(173, 24);
		mnuSourceFind.Text = "&Find...";
		mnuSourceFind.Click += new System.EventHandler(mnuSourceFind_Click);
		//
		// mnuSourceFindAgain
		//
		mnuSourceFindAgain.Name = "mnuSourceFindAgain";
		mnuSourceFindAgain.ShortcutKeys = Keys.F3;
		mnuSourceFindAgain.Size = new System.Drawing.Size(173, 24);
		mnuSourceFindAgain.Text = "Find Again";
		mnuSourceFindAgain.Click += new System.EventHandler(mnuSourceFindAgain_Click);
		//
		// toolStripSeparator2
		//
		toolStripSeparator2.Name = "toolStripSeparator2";
		toolStripSeparator2.Size = new System.Drawing.Size(170, 6);
		//
		// mnuOriginalCodeFont
		//
		mnuOriginalCodeFont.Name = "mnuOriginalCodeFont";
		mnuOriginalCodeFont.ShortcutKeys = (Keys.Control | Keys.O);
		mnuOriginalCodeFont.Size = new System.Drawing.Size(173, 24);
		mnuOriginalCodeFont.Text = "F&ont...";
		mnuOriginalCodeFont.Click += new System.EventHandler(mnuOriginalCodeFont_Click);
		//
		// txtConverted
		//
		txtConverted.BackColor = System.Drawing.SystemColors.Window;
		txtConverted.ContextMenuStrip = ctxTargetMenu;
		txtConverted.DetectUrls = false;
		txtConverted.Dock = System.Windows.Forms.DockStyle.Fill;
		txtConverted.Font = new System.Drawing.Font("Consolas", 10.2F);
		txtConverted.HideSelection = false;
		txtConverted.Location = new System.Drawing.Point(0, 0);
		txtConverted.MaxLength = 2000000;
		txtConverted.Name = "txtConverted";
		txtConverted.ReadOnly = true;
		txtConverted.Size = new System.Drawing.Size(360, 338);
		txtConverted.TabIndex = 26;
		txtConverted.Text = "";
		txtConverted.WordWrap = false;
		//
		// ctxTargetMenu
		//
		ctxTargetMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		ctxTargetMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			mnuTargetFind,
			mnuTargetFindAgain,
			toolStripSeparator1,
			mnuConvertedCodeFont});
		ctxTargetMenu.Name = "ctxTargetMenu";
		ctxTargetMenu.Size = new System.Drawing.Size(174, 82);
		//
		// mnuTargetFind
		//
		mnuTargetFind.Name = "mnuTargetFind";
		mnuTargetFind.ShortcutKeys = (Keys.Control | Keys.F);
		mnuTargetFind.Size = new System.Drawing.Size(173, 24);
		mnuTargetFind.Text = "&Find...";
		mnuTargetFind.Click += new System.EventHandler(mnuTargetFind_Click);
		//
		// mnuTargetFindAgain
		//
		mnuTargetFindAgain.Name = "mnuTargetFindAgain";
		mnuTargetFindAgain.ShortcutKeys = Keys.F3;
		mnuTargetFindAgain.Size = new System.Drawing.Size(173, 24);
		mnuTargetFindAgain.Text = "Find Again";
		mnuTargetFindAgain.Click += new System.EventHandler(mnuTargetFindAgain_Click);
		//
		// toolStripSeparator1
		//
		toolStripSeparator1.Name = "toolStripSeparator1";
		toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
		//
		// mnuConvertedCodeFont
		//
		mnuConvertedCodeFont.Name = "mnuConvertedCodeFont";
		mnuConvertedCodeFont.ShortcutKeys = (Keys.Control | Keys.O);
		mnuConvertedCodeFont.Size = new System.Drawing.Size(173, 24);
		mnuConvertedCodeFont.Text = "F&ont...";
		mnuConvertedCodeFont.Click += new System.EventHandler(mnuConvertedCodeFont_Click);
		//
		// panel1
		//
		panel1.Controls.Add(lblConvertedFiles);
		panel1.Controls.Add(cboConvertedFiles);
		panel1.Controls.Add(lblConverted);
		panel1.Controls.Add(label2);
		panel1.Controls.Add(lblOriginalFiles);
		panel1.Controls.Add(cboOriginalFiles);
		panel1.Dock = System.Windows.Forms.DockStyle.Top;
		panel1.Location = new System.Drawing.Point(0, 0);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(708, 104);
		panel1.TabIndex = 0;
		//
		// lblConvertedFiles
		//
		lblConvertedFiles.Location = new System.Drawing.Point(8, 48);
		lblConvertedFiles.Name = "lblConvertedFiles";
		lblConvertedFiles.Size = new System.Drawing.Size(171, 20);
		lblConvertedFiles.TabIndex = 2;
		lblConvertedFiles.Text = "Converted fi&les";
		//
		// cboConvertedFiles
		//
		cboConvertedFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cboConvertedFiles.DropDownWidth = 551;
		cboConvertedFiles.Location = new System.Drawing.Point(185, 46);
		cboConvertedFiles.Name = "cboConvertedFiles";
		cboConvertedFiles.Size = new System.Drawing.Size(512, 28);
		cboConvertedFiles.TabIndex = 3;
		cboConvertedFiles.SelectedIndexChanged += new System.EventHandler(cboConvertedFiles_SelectedIndexChanged);
		//
		// lblConverted
		//
		lblConverted.Location = new System.Drawing.Point(356, 79);
		lblConverted.Name = "lblConverted";
		lblConverted.Size = new System.Drawing.Size(215, 20);
		lblConverted.TabIndex = 6;
		lblConverted.Text = "&Converted code";
		//
		// label2
		//
		label2.Location = new System.Drawing.Point(8, 79);
		label2.Name = "label2";
		label2.Size = new System.Drawing.Size(174, 20);
		label2.TabIndex = 4;
		label2.Text = "&Original code";
		//
		// lblOriginalFiles
		//
		lblOriginalFiles.Location = new System.Drawing.Point(8, 14);
		lblOriginalFiles.Name = "lblOriginalFiles";
		lblOriginalFiles.Size = new System.Drawing.Size(171, 20);
		lblOriginalFiles.TabIndex = 0;
		lblOriginalFiles.Text = "Original &files";
		//
		// cboOriginalFiles
		//
		cboOriginalFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cboOriginalFiles.DropDownWidth = 551;
		cboOriginalFiles.Location = new System.Drawing.Point(185, 12);
		cboOriginalFiles.Name = "cboOriginalFiles";
		cboOriginalFiles.Size = new System.Drawing.Size(512, 28);
		cboOriginalFiles.TabIndex = 1;
		cboOriginalFiles.SelectedIndexChanged += new System.EventHandler(cboOriginalFiles_SelectedIndexChanged);
		//
		// cmdClose
		//
		cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdClose.Location = new System.Drawing.Point(625, 470);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new System.Drawing.Size(100, 32);
		cmdClose.TabIndex = 2;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new System.EventHandler(cmdClose_Click);
		//
		// frmNonSyncCompare
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.ClientSize = new System.Drawing.Size(740, 515);
		this.Controls.Add(cmdClose);
		this.Controls.Add(panWhite);
		MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(750, 520);
		this.Name = "frmNonSyncCompare";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Compare Code Files";
		panWhite.ResumeLayout(false);
		splitContainer1.Panel1.ResumeLayout(false);
		splitContainer1.Panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
		splitContainer1.ResumeLayout(false);
		ctxSourceMenu.ResumeLayout(false);
		ctxTargetMenu.ResumeLayout(false);
		panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Panel panWhite;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Label lblOriginalFiles;
	private System.Windows.Forms.ComboBox cboOriginalFiles;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label lblConverted;
	private System.Windows.Forms.ContextMenuStrip ctxSourceMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFind;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFindAgain;
	private System.Windows.Forms.ContextMenuStrip ctxTargetMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFind;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFindAgain;
	private System.Windows.Forms.Label lblConvertedFiles;
	private System.Windows.Forms.ComboBox cboConvertedFiles;
	private System.Windows.Forms.ToolStripMenuItem mnuOriginalCodeFont;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertedCodeFont;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.SplitContainer splitContainer1;
	private System.Windows.Forms.RichTextBox txtOriginal;
	private System.Windows.Forms.RichTextBox txtConverted;
}
