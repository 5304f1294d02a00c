/*
 * Shows two code files side by side, each chosen on its own from an original list and a converted
 * list, in read-only rich text boxes. Picking an entry reads that file and displays it with C++ or
 * Java keyword sets. Each pane has its own FindController, while the Find Again items check the
 * static FindController.HasSearchText that both panes share. Fonts come from FontSettings at load
 * and can be changed and saved per pane. Resizing after the form is shown splits the panel evenly
 * and moves the converted label to follow the splitter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Drawing = System.Drawing;
internal class frmNonSyncCompare : Form
{
	#region [isShown]
	/// <summary>
	/// Set only in OnShown; OnResize does nothing until then, so resizes during construction and
	/// loading leave the designer widths alone.
	/// </summary>
	private bool isShown;
	#endregion [isShown]


	#region [originalFindController]
	private readonly FindController originalFindController;
	#endregion [originalFindController]


	#region [convertedFindController]
	private readonly FindController convertedFindController;
	#endregion [convertedFindController]


	private readonly List<string> originalFiles = new List<string>();

	private readonly List<string> convertedFiles = new List<string>();


	/// <summary>
	/// The find controllers are created after InitializeComponent because they wrap the text boxes
	/// it builds. Combo items are added in list order, so a SelectedIndex maps straight to the same
	/// index in the stored list.
	/// </summary>
	public frmNonSyncCompare(List<string> originalFileList, List<string> convertedFileList)
	{
		InitializeComponent();
		originalFindController = new FindController(txtOriginal, this);
		convertedFindController = new FindController(txtConverted, this);
		originalFiles = originalFileList;
		convertedFiles = convertedFileList;
		for (int index = 0; index < originalFileList.Count; index++)
		{
			cboOriginalFiles.Items.Add(originalFileList[index]);
		}
		for (int index = 0; index < convertedFileList.Count; index++)
		{
			cboConvertedFiles.Items.Add(convertedFileList[index]);
		}
		// Find stays disabled until a file has been displayed in that pane.
		mnuOriginalCodeFind.Enabled = false;
		mnuSourceFindAgain.Enabled = false;
		mnuTargetFind.Enabled = false;
		mnuConvertedCodeFindAgain.Enabled = false;
	}


	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);


		// A null setting keeps the designer's Consolas 10.2 font.
		Drawing.Font originalFont = FontSettings.OriginalCodeFont;
		if (originalFont != null)
		{
			txtOriginal.Font = originalFont;
		}


		Drawing.Font convertedFont = FontSettings.ConvertedCodeFont;
		if (convertedFont != null)
		{
			txtConverted.Font = convertedFont;
		}
	}


	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);


		isShown = true;
	}


	private void mnuOriginalCodeFont_Click(object sender, EventArgs e)
	{
		Drawing.Font selectedFont = FontSettings.ChooseFont(txtOriginal.Font, this);


		// Only a non-null font that differs from the current one is applied and saved. Non-empty
		// text is then passed through DisplayCode again with the new font in place.
		if (selectedFont != null && selectedFont != txtOriginal.Font)
		{
			txtOriginal.Font = selectedFont;
			FontSettings.SaveOriginalCodeFont(selectedFont);

			if (txtOriginal.Text.Length > 0)
			{
				FormUtility.DisplayCode(txtOriginal, txtOriginal.Text, SyntaxKeywords.CppKeywords, SyntaxKeywords.CppTypeKeywords, CodeLanguage.Cpp, App.OriginalLanguage);
			}
		}
	}


	private void mnuConvertedCodeFont_Click(object sender, EventArgs e)
	{
		Drawing.Font selectedFont = FontSettings.ChooseFont(txtConverted.Font, this);


		if (selectedFont != null && selectedFont != txtConverted.Font)
		{
			txtConverted.Font = selectedFont;
			FontSettings.SaveConvertedCodeFont(selectedFont);

			if (txtConverted.Text.Length > 0)
			{
				FormUtility.DisplayCode(txtConverted, txtConverted.Text, SyntaxKeywords.JavaKeywords, SyntaxKeywords.JavaTypeKeywords, CodeLanguage.Java, App.ConvertedLanguage);
			}
		}
	}


	private void cboOriginalFiles_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			FormUtility.BeginWaitCursor();


			string code;
			// The combo index is used directly as the list index, which relies on the order set up
			// in the constructor.
			FileUtility.ReadFile(originalFiles[cboOriginalFiles.SelectedIndex], out code);


			FormUtility.DisplayCode(txtOriginal, code, SyntaxKeywords.CppKeywords, SyntaxKeywords.CppTypeKeywords, CodeLanguage.Cpp, App.OriginalLanguage);


			mnuOriginalCodeFind.Enabled = true;
			// HasSearchText is shared, so a search made earlier in either pane enables Find Again
			// here.
			mnuSourceFindAgain.Enabled = FindController.HasSearchText;
		}
		finally
		{
			// Runs even if reading or displaying throws, so the wait cursor is always ended.
			FormUtility.EndWaitCursor();
		}
	}


	private void cboConvertedFiles_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			FormUtility.BeginWaitCursor();


			string code;
			FileUtility.ReadFile(convertedFiles[cboConvertedFiles.SelectedIndex], out code);


			FormUtility.DisplayCode(txtConverted, code, SyntaxKeywords.JavaKeywords, SyntaxKeywords.JavaTypeKeywords, CodeLanguage.Java, App.ConvertedLanguage);


			mnuTargetFind.Enabled = true;
			mnuConvertedCodeFindAgain.Enabled = FindController.HasSearchText;
		}
		finally
		{
			FormUtility.EndWaitCursor();
		}
	}


	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);


		if (isShown)
		{
			// For example, a panel 710 wide gives the left box 355. The splitter follows it and
			// the converted box fills the rest.
			txtOriginal.Width = panWhite.Width / 2;

			PositionConvertedLabel();

			Invalidate();
		}
	}


	private void splVertical_SplitterMoved(object sender, SplitterEventArgs e)
	{
		PositionConvertedLabel();
	}


	private void PositionConvertedLabel()
	{
		// A splitter at Left 356 puts the label at 364, matching the designer layout.
		lblConverted.Left = splVertical.Left + 8;
	}


	private void mnuConvertedCodeFind_Click(object sender, EventArgs e)
	{
		convertedFindController.ShowFind(FindTarget.ConvertedCode);

		mnuConvertedCodeFindAgain.Enabled = FindController.HasSearchText;
	}


	private void mnuConvertedCodeFindAgain_Click(object sender, EventArgs e)
	{
		// The search text is shared by both controllers, so it is checked before searching.
		if (FindController.HasSearchText)
		{
			convertedFindController.FindNext();
		}
	}


	private void mnuOriginalCodeFind_Click(object sender, EventArgs e)
	{
		originalFindController.ShowFind(FindTarget.OriginalCode);

		mnuSourceFindAgain.Enabled = FindController.HasSearchText;
	}


	private void mnuSourceFindAgain_Click(object sender, EventArgs e)
	{
		if (FindController.HasSearchText)
		{
			originalFindController.FindNext();
		}
	}


	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Docking follows the add order into panWhite. panel1 is added last, so it docks to the top
	/// first, then txtOriginal on the left, the splitter, and txtConverted filling the remainder.
	/// cmdClose returns DialogResult.Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.panWhite = new System.Windows.Forms.Panel();
		this.txtConverted = new System.Windows.Forms.RichTextBox();
		this.ctxTargetMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuTargetFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuConvertedCodeFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuConvertedCodeFont = new System.Windows.Forms.ToolStripMenuItem();
		this.splVertical = new System.Windows.Forms.Splitter();
		this.txtOriginal = new System.Windows.Forms.RichTextBox();
		this.ctxSourceMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuOriginalCodeFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuSourceFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuOriginalCodeFont = new System.Windows.Forms.ToolStripMenuItem();
		this.panel1 = new System.Windows.Forms.Panel();
		this.lblConvertedFiles = new System.Windows.Forms.Label();
		this.cboConvertedFiles = new System.Windows.Forms.ComboBox();
		this.lblConverted = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.lblOriginalFiles = new System.Windows.Forms.Label();
		this.cboOriginalFiles = new System.Windows.Forms.ComboBox();
		this.cmdClose = new System.Windows.Forms.Button();
		this.panWhite.SuspendLayout();
		this.ctxTargetMenu.SuspendLayout();
		this.ctxSourceMenu.SuspendLayout();
		this.panel1.SuspendLayout();
		this.SuspendLayout();

		this.panWhite.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.panWhite.BackColor = System.Drawing.SystemColors.Window;
		this.panWhite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panWhite.Controls.Add(this.txtConverted);
		this.panWhite.Controls.Add(this.splVertical);
		this.panWhite.Controls.Add(this.txtOriginal);
		this.panWhite.Controls.Add(this.panel1);
		this.panWhite.Location = new System.Drawing.Point(15, 15);
		this.panWhite.Name = "panWhite";
		this.panWhite.Size = new System.Drawing.Size(710, 444);
		this.panWhite.TabIndex = 0;

		this.txtConverted.BackColor = System.Drawing.SystemColors.Window;
		this.txtConverted.ContextMenuStrip = this.ctxTargetMenu;
		this.txtConverted.DetectUrls = false;
		this.txtConverted.Dock = System.Windows.Forms.DockStyle.Fill;
		this.txtConverted.Font = new Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.txtConverted.HideSelection = false;
		this.txtConverted.Location = new System.Drawing.Point(359, 104);
		this.txtConverted.MaxLength = 2000000;
		this.txtConverted.Name = "txtConverted";
		this.txtConverted.ReadOnly = true;
		this.txtConverted.Size = new System.Drawing.Size(349, 338);
		this.txtConverted.TabIndex = 7;
		this.txtConverted.Text = "";
		this.txtConverted.WordWrap = false;

		this.ctxTargetMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.ctxTargetMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
		this.mnuTargetFind, this.mnuConvertedCodeFindAgain, this.toolStripSeparator1, this.mnuConvertedCodeFont});
		this.ctxTargetMenu.Name = "ctxTargetMenu";
		this.ctxTargetMenu.Size = new System.Drawing.Size(174, 82);
		this.mnuTargetFind.Name = "mnuTargetFind";
		this.mnuTargetFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
		this.mnuTargetFind.Size = new System.Drawing.Size(173, 24);
		this.mnuTargetFind.Text = "&Find...";
		this.mnuTargetFind.Click += new System.EventHandler(this.mnuConvertedCodeFind_Click);
		this.mnuConvertedCodeFindAgain.Name = "mnuTargetFindAgain";
		this.mnuConvertedCodeFindAgain.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3)));
		this.mnuConvertedCodeFindAgain.Size = new System.Drawing.Size(173, 24);
		this.mnuConvertedCodeFindAgain.Text = "Find Again";
		this.mnuConvertedCodeFindAgain.Click += new System.EventHandler(this.mnuConvertedCodeFindAgain_Click);
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
		this.mnuConvertedCodeFont.Name = "mnuConvertedCodeFont";
		this.mnuConvertedCodeFont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
		this.mnuConvertedCodeFont.Size = new System.Drawing.Size(173, 24);
		this.mnuConvertedCodeFont.Text = "F&ont...";
		this.mnuConvertedCodeFont.Click += new System.EventHandler(this.mnuConvertedCodeFont_Click);
		this.splVertical.Location = new System.Drawing.Point(356, 104);
		this.splVertical.Name = "splVertical";
		this.splVertical.Size = new System.Drawing.Size(3, 338);
		this.splVertical.TabIndex = 46;
		this.splVertical.TabStop = false;
		this.splVertical.SplitterMoved
		  += new System.Windows.Forms.SplitterEventHandler(this.splVertical_SplitterMoved);

		this.txtOriginal.BackColor = System.Drawing.SystemColors.Window;
		this.txtOriginal.ContextMenuStrip = this.ctxSourceMenu;
		this.txtOriginal.DetectUrls = false;
		this.txtOriginal.Dock = System.Windows.Forms.DockStyle.Left;
		this.txtOriginal.Font = new Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.txtOriginal.HideSelection = false;
		this.txtOriginal.Location = new System.Drawing.Point(0, 104);
		this.txtOriginal.MaxLength = 2000000;
		this.txtOriginal.Name = "txtOriginal";
		this.txtOriginal.ReadOnly = true;
		this.txtOriginal.Size = new System.Drawing.Size(356, 338);
		this.txtOriginal.TabIndex = 5;
		this.txtOriginal.Text = "";
		this.txtOriginal.WordWrap = false;
		this.ctxSourceMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.ctxSourceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
		this.mnuOriginalCodeFind, this.mnuSourceFindAgain, this.toolStripSeparator2, this.mnuOriginalCodeFont});
		this.ctxSourceMenu.Name = "ctxSourceMenu";
		this.ctxSourceMenu.Size = new System.Drawing.Size(174, 82);

		this.mnuOriginalCodeFind.Name = "mnuSourceFind";
		this.mnuOriginalCodeFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
		this.mnuOriginalCodeFind.Size = new System.Drawing.Size(173, 24);
		this.mnuOriginalCodeFind.Text = "&Find...";
		this.mnuOriginalCodeFind.Click += new System.EventHandler(this.mnuOriginalCodeFind_Click);
		this.mnuSourceFindAgain.Name = "mnuSourceFindAgain";
		this.mnuSourceFindAgain.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3)));
		this.mnuSourceFindAgain.Size = new System.Drawing.Size(173, 24);
		this.mnuSourceFindAgain.Text = "Find Again";
		this.mnuSourceFindAgain.Click += new System.EventHandler(this.mnuSourceFindAgain_Click);
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new System.Drawing.Size(170, 6);
		this.mnuOriginalCodeFont.Name = "mnuOriginalCodeFont";
		this.mnuOriginalCodeFont.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
		this.mnuOriginalCodeFont.Size = new System.Drawing.Size(173, 24);
		this.mnuOriginalCodeFont.Text = "F&ont...";
		this.mnuOriginalCodeFont.Click += new System.EventHandler(this.mnuOriginalCodeFont_Click);
		this.panel1.Controls.Add(this.lblConvertedFiles);
		this.panel1.Controls.Add(this.cboConvertedFiles);
		this.panel1.Controls.Add(this.lblConverted);
		this.panel1.Controls.Add(this.label2);
		this.panel1.Controls.Add(this.lblOriginalFiles);
		this.panel1.Controls.Add(this.cboOriginalFiles);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(708, 104);
		this.panel1.TabIndex = 0;
		this.lblConvertedFiles.Location = new System.Drawing.Point(8, 48);
		this.lblConvertedFiles.Name = "lblConvertedFiles";
		this.lblConvertedFiles.Size = new System.Drawing.Size(171, 20);
		this.lblConvertedFiles.TabIndex = 2;
		this.lblConvertedFiles.Text = "Converted fi&les:";
		this.cboConvertedFiles.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.cboConvertedFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboConvertedFiles.DropDownWidth = 551;
		this.cboConvertedFiles.Location = new System.Drawing.Point(185, 46);
		this.cboConvertedFiles.Name = "cboConvertedFiles";
		this.cboConvertedFiles.Size = new System.Drawing.Size(511, 24);
		this.cboConvertedFiles.TabIndex = 3;

		this.cboConvertedFiles.SelectedIndexChanged
		  += new System.EventHandler(this.cboConvertedFiles_SelectedIndexChanged);
		this.lblConverted.Location = new System.Drawing.Point(364, 79);
		this.lblConverted.Name = "lblConverted";
		this.lblConverted.Size = new System.Drawing.Size(215, 20);
		this.lblConverted.TabIndex = 6;
		this.lblConverted.Text = "&Converted code:";
		this.label2.Location = new System.Drawing.Point(8, 79);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(174, 20);
		this.label2.TabIndex = 4;
		this.label2.Text = "&Original code:";
		this.lblOriginalFiles.Location = new System.Drawing.Point(8, 14);
		this.lblOriginalFiles.Name = "lblOriginalFiles";
		this.lblOriginalFiles.Size = new System.Drawing.Size(171, 20);
		this.lblOriginalFiles.TabIndex = 0;
		this.lblOriginalFiles.Text = "Original &files:";
		this.cboOriginalFiles.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.cboOriginalFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboOriginalFiles.DropDownWidth = 551;
		this.cboOriginalFiles.Location = new System.Drawing.Point(185, 12);
		this.cboOriginalFiles.Name = "cboOriginalFiles";
		this.cboOriginalFiles.Size = new System.Drawing.Size(511, 24);
		this.cboOriginalFiles.TabIndex = 1;

		this.cboOriginalFiles.SelectedIndexChanged
		  += new System.EventHandler(this.cboOriginalFiles_SelectedIndexChanged);
		this.cmdClose.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(635, 470);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(90, 32);
		this.cmdClose.TabIndex = 2;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;

		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.ClientSize = new System.Drawing.Size(740, 515);
		this.Controls.Add(this.cmdClose);
		this.Controls.Add(this.panWhite);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(750, 520);
		this.Name = "frmNonSyncCompare";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Compare Code Files";
		this.panWhite.ResumeLayout(false);
		this.ctxTargetMenu.ResumeLayout(false);
		this.ctxSourceMenu.ResumeLayout(false);
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Owns the two context menus and is disposed in Dispose.
	/// </summary>
	private System.ComponentModel.IContainer components;

	private Panel panWhite;

	private ContextMenuStrip ctxTargetMenu;

	private ToolStripMenuItem mnuTargetFind;

	private ToolStripMenuItem mnuConvertedCodeFindAgain;

	private ToolStripSeparator toolStripSeparator1;

	private ToolStripMenuItem mnuConvertedCodeFont;

	private Splitter splVertical;

	private ContextMenuStrip ctxSourceMenu;

	private ToolStripMenuItem mnuOriginalCodeFind;

	private ToolStripMenuItem mnuSourceFindAgain;

	private ToolStripSeparator toolStripSeparator2;

	private ToolStripMenuItem mnuOriginalCodeFont;

	private Panel panel1;

	private Label lblConvertedFiles;

	private ComboBox cboConvertedFiles;

	private Label lblConverted;

	private Label label2;

	private Label lblOriginalFiles;

	private ComboBox cboOriginalFiles;

	private Button cmdClose;

	private RichTextBox txtConverted;

	private RichTextBox txtOriginal;
}
