/*
 * Shows a prior and a current conversion side by side in two read-only rich text boxes inside a
 * split container, under a header that names the location type and the location. The constructor
 * fills both panes, selects one character at each given position and scrolls to it. Each pane's
 * context menu drives its own SearchAndHighlight. UpdateView keeps the "Current conversion" label
 * over the right pane when the splitter moves or the form resizes, and resize handling starts only
 * after the form has been shown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

internal class ChangedConversionsResultsDialog : Form
{
	/// <summary>
	/// Stays false until OnShown, so resizes raised while the form is being built and first laid
	/// out change no pane widths.
	/// </summary>
	bool happyForViewToCallLayoutAgainWhenResized = false;

#region init
	private Panel panel1;
	private Label lblCurrentConversion;
	private Label lblPriorConversion;
	private Label lblLocationType;
	private TextBox txtLocationOfResult;
	private ContextMenuStrip ctxSourceMenu;
	private ToolStripMenuItem mnuPriorConversionFind;
	private ToolStripMenuItem mnuPriorConversionFindAgain;
	private ContextMenuStrip ctxTargetMenu;
	private ToolStripMenuItem mnuCurrentConversionFind;
	private ToolStripMenuItem mnuCurrentConversionFindAgain;
	private IContainer components;
	private Button cmdNextChangeFromSelectionEnd;
	private SplitContainer splitContainer1;
	private RichTextBox txtPriorConversion;
	private RichTextBox txtCurrentConversion;

	/// <summary>
	/// The two context menus are created with components, so disposing it releases them as well.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.panel1 = new System.Windows.Forms.Panel();
		this.cmdNextChangeFromSelectionEnd = new System.Windows.Forms.Button();
		this.lblCurrentConversion = new System.Windows.Forms.Label();
		this.lblPriorConversion = new System.Windows.Forms.Label();
		this.lblLocationType = new System.Windows.Forms.Label();
		this.txtLocationOfResult = new System.Windows.Forms.TextBox();
		this.ctxSourceMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuPriorConversionFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuPriorConversionFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		this.ctxTargetMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuCurrentConversionFind = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCurrentConversionFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		this.splitContainer1 = new System.Windows.Forms.SplitContainer();
		this.txtPriorConversion = new System.Windows.Forms.RichTextBox();
		this.txtCurrentConversion = new System.Windows.Forms.RichTextBox();
		this.panel1.SuspendLayout();
		this.ctxSourceMenu.SuspendLayout();
		this.ctxTargetMenu.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
		this.splitContainer1.Panel1.SuspendLayout();
		this.splitContainer1.Panel2.SuspendLayout();
		this.splitContainer1.SuspendLayout();
		this.SuspendLayout();
		//
		// panel1
		//
		this.panel1.Controls.Add(this.cmdNextChangeFromSelectionEnd);
		this.panel1.Controls.Add(this.lblCurrentConversion);
		this.panel1.Controls.Add(this.lblPriorConversion);
		this.panel1.Controls.Add(this.lblLocationType);
		this.panel1.Controls.Add(this.txtLocationOfResult);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(1048, 80);
		this.panel1.TabIndex = 43;
		//
		// cmdNextChangeFromSelectionEnd
		//
		this.cmdNextChangeFromSelectionEnd.Location = new System.Drawing.Point(795, 45);
		this.cmdNextChangeFromSelectionEnd.Name = "cmdNextChangeFromSelectionEnd";
		this.cmdNextChangeFromSelectionEnd.Size = new System.Drawing.Size(241, 27);
		this.cmdNextChangeFromSelectionEnd.TabIndex = 47;
		this.cmdNextChangeFromSelectionEnd.Text = "Next Change from Selection End";
		this.cmdNextChangeFromSelectionEnd.UseVisualStyleBackColor = true;
		this.cmdNextChangeFromSelectionEnd.Click += new System.EventHandler(this.cmdNextChangeFromSelectionEnd_Click);
		//
		// lblCurrentConversion
		//
		this.lblCurrentConversion.Location = new System.Drawing.Point(519, 50);
		this.lblCurrentConversion.Name = "lblCurrentConversion";
		this.lblCurrentConversion.Size = new System.Drawing.Size(204, 20);
		this.lblCurrentConversion.TabIndex = 18;
		this.lblCurrentConversion.Text = "Current conversion";
		//
		// lblPriorConversion
		//
		this.lblPriorConversion.Location = new System.Drawing.Point(12, 50);
		this.lblPriorConversion.Name = "lblPriorConversion";
		this.lblPriorConversion.Size = new System.Drawing.Size(211, 20);
		this.lblPriorConversion.TabIndex = 17;
		this.lblPriorConversion.Text = "Prior conversion";
		//
		// lblLocationType
		//
		this.lblLocationType.Location = new System.Drawing.Point(12, 14);
		this.lblLocationType.Name = "lblLocationType";
		this.lblLocationType.Size = new System.Drawing.Size(128, 20);
		this.lblLocationType.TabIndex = 16;
		this.lblLocationType.Text = "<location type>";
		//
		// txtLocationOfResult
		//
		this.txtLocationOfResult.AcceptsTab = true;
		this.txtLocationOfResult.Location = new System.Drawing.Point(146, 12);
		this.txtLocationOfResult.MaxLength = 21;
		this.txtLocationOfResult.Name = "txtLocationOfResult";
		this.txtLocationOfResult.ReadOnly = true;
		this.txtLocationOfResult.Size = new System.Drawing.Size(890, 27);
		this.txtLocationOfResult.TabIndex = 11;
		//
		// ctxSourceMenu
		//
		this.ctxSourceMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.ctxSourceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuPriorConversionFind,
        this.mnuPriorConversionFindAgain});
		this.ctxSourceMenu.Name = "ctxSourceMenu";
		this.ctxSourceMenu.Size = new System.Drawing.Size(174, 52);
		//
		// mnuPriorConversionFind
		//
		this.mnuPriorConversionFind.Name = "mnuPriorConversionFind";
		this.mnuPriorConversionFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
		this.mnuPriorConversionFind.Size = new System.Drawing.Size(173, 24);
		this.mnuPriorConversionFind.Text = "&Find...";
		this.mnuPriorConversionFind.Click += new System.EventHandler(this.mnuPriorConversionFind_Click);
		//
		// mnuPriorConversionFindAgain
		//
		this.mnuPriorConversionFindAgain.Name = "mnuPriorConversionFindAgain";
		this.mnuPriorConversionFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
		this.mnuPriorConversionFindAgain.Size = new System.Drawing.Size(173, 24);
		this.mnuPriorConversionFindAgain.Text = "Find Again";
		this.mnuPriorConversionFindAgain.Click += new System.EventHandler(this.mnuPriorConversionFindAgain_Click);
		//
		// ctxTargetMenu
		//
		this.ctxTargetMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		this.ctxTargetMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuCurrentConversionFind,
        this.mnuCurrentConversionFindAgain});
		this.ctxTargetMenu.Name = "ctxTargetMenu";
		this.ctxTargetMenu.Size = new System.Drawing.Size(174, 52);
		//
		// mnuCurrentConversionFind
		//
		this.mnuCurrentConversionFind.Name = "mnuCurrentConversionFind";
		this.mnuCurrentConversionFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
		this.mnuCurrentConversionFind.Size = new System.Drawing.Size(173, 24);
		this.mnuCurrentConversionFind.Text = "&Find...";
		this.mnuCurrentConversionFind.Click += new System.EventHandler(this.mnuCurrentConversionFind_Click);
		//
		// mnuCurrentConversionFindAgain
		//
		this.mnuCurrentConversionFindAgain.Name = "mnuCurrentConversionFindAgain";
		this.mnuCurrentConversionFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
		this.mnuCurrentConversionFindAgain.Size = new System.Drawing.Size(173, 24);
		this.mnuCurrentConversionFindAgain.Text = "Find Again";
		this.mnuCurrentConversionFindAgain.Click += new System.EventHandler(this.mnuCurrentConversionFindAgain_Click);
		//
		// splitContainer1
		//
		this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splitContainer1.Location = new System.Drawing.Point(0, 80);
		this.splitContainer1.Name = "splitContainer1";
		this.splitContainer1.Panel1.Controls.Add(this.txtPriorConversion);
		this.splitContainer1.Panel2.Controls.Add(this.txtCurrentConversion);
		this.splitContainer1.Size = new System.Drawing.Size(1048, 573);
		this.splitContainer1.SplitterDistance = 507;
		this.splitContainer1.TabIndex = 44;
		this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
		//
		// txtPriorConversion
		//
		this.txtPriorConversion.BackColor = System.Drawing.SystemColors.Window;
		this.txtPriorConversion.ContextMenuStrip = this.ctxSourceMenu;
		this.txtPriorConversion.Dock = System.Windows.Forms.DockStyle.Fill;
		this.txtPriorConversion.Font = new System.Drawing.Font("Consolas", 10.8F);
		this.txtPriorConversion.HideSelection = false;
		this.txtPriorConversion.Location = new System.Drawing.Point(0, 0);
		this.txtPriorConversion.Name = "txtPriorConversion";
		this.txtPriorConversion.ReadOnly = true;
		this.txtPriorConversion.Size = new System.Drawing.Size(507, 573);
		this.txtPriorConversion.TabIndex = 46;
		this.txtPriorConversion.Text = "";
		this.txtPriorConversion.WordWrap = false;
		//
		// txtCurrentConversion
		//
		this.txtCurrentConversion.BackColor = System.Drawing.SystemColors.Window;
		this.txtCurrentConversion.ContextMenuStrip = this.ctxTargetMenu;
		this.txtCurrentConversion.Dock = System.Windows.Forms.DockStyle.Fill;
		this.txtCurrentConversion.Font = new System.Drawing.Font("Consolas", 10.8F);
		this.txtCurrentConversion.HideSelection = false;
		this.txtCurrentConversion.Location = new System.Drawing.Point(0, 0);
		this.txtCurrentConversion.Name = "txtCurrentConversion";
		this.txtCurrentConversion.ReadOnly = true;
		this.txtCurrentConversion.Size = new System.Drawing.Size(537, 573);
		this.txtCurrentConversion.TabIndex = 48;
		this.txtCurrentConversion.Text = "";
		this.txtCurrentConversion.WordWrap = false;
		//
		// ChangedConversionsResultsDialog
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.ClientSize = new System.Drawing.Size(1048, 653);
		this.Controls.Add(this.splitContainer1);
		this.Controls.Add(this.panel1);
		this.KeyPreview = true;
		this.MinimizeBox = false;
		this.Name = "frmDebugMessage";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Changed Conversion Results";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ctxSourceMenu.ResumeLayout(false);
		this.ctxTargetMenu.ResumeLayout(false);
		this.splitContainer1.Panel1.ResumeLayout(false);
		this.splitContainer1.Panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
		this.splitContainer1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
#endregion

	private readonly SearchAndHighlight findPriorConversion;
	private readonly SearchAndHighlight findCurrentConversion;

	/// <summary>
	/// Puts the right-hand label 12 pixels past the splitter; with the designer's distance of 507
	/// this gives 519, which is the label's designer position.
	/// </summary>
	private void UpdateView()
	{
		lblCurrentConversion.Left = splitContainer1.SplitterDistance + 12;
	}

	private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
	{
		UpdateView();
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		if (happyForViewToCallLayoutAgainWhenResized)
		{
			txtPriorConversion.Width = this.Width / 2;

			UpdateView();
			this.Invalidate();
		}
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		happyForViewToCallLayoutAgainWhenResized = true;
	}

	private void mnuCurrentConversionFind_Click(object sender, EventArgs e)
	{
		findCurrentConversion.DoFind(SearchAndHighlightCodeType.ConvertedCode);
	}

	/// <summary>
	/// Find Again runs only while a search is active. doingSearchAndHighlight is a static flag read
	/// through the type, so both panes' finders share it.
	/// </summary>
	private void mnuCurrentConversionFindAgain_Click(object sender, EventArgs e)
	{
		if (SearchAndHighlight.doingSearchAndHighlight)
			findCurrentConversion.DoFindAgain();
	}

	private void mnuPriorConversionFind_Click(object sender, EventArgs e)
	{
		findPriorConversion.DoFind(SearchAndHighlightCodeType.OriginalCode);
	}

	private void mnuPriorConversionFindAgain_Click(object sender, EventArgs e)
	{
		if (SearchAndHighlight.doingSearchAndHighlight)
			findPriorConversion.DoFindAgain();
	}

	private void cmdNextChangeFromSelectionEnd_Click(object sender, EventArgs e)
	{

	}

	protected override void OnActivated(EventArgs e)
	{
		base.OnActivated(e);
	}

	/// <summary>
	/// KeyPreview is set in the designer, so Escape reaches this handler even while a text box has
	/// focus.
	/// </summary>
	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (e.KeyCode == Keys.Escape)
			Close();
	}

	public ChangedConversionsResultsDialog(int selectionStart, int getTargetLineNumber, TypeOf_ChangedConversionsResultsLocationType locationType, string locationOfResult, string priorConversion, string currentConversion)
	{
		InitializeComponent();
		// These anchors are set after InitializeComponent, so the button and the location box
		// follow the right edge when the form widens.
		this.cmdNextChangeFromSelectionEnd.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.txtLocationOfResult.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

		findPriorConversion = new SearchAndHighlight(txtPriorConversion, this);
		findCurrentConversion = new SearchAndHighlight(txtCurrentConversion, this);

		// A location type other than these three keeps the designer's "<location type>"
		// placeholder.
		if (locationType == TypeOf_ChangedConversionsResultsLocationType.FileLocation)
			this.lblLocationType.Text = "File: ";
		else if (locationType == TypeOf_ChangedConversionsResultsLocationType.SampleLocation)
			this.lblLocationType.Text = "Sample: ";
		else if (locationType == TypeOf_ChangedConversionsResultsLocationType.TestLocation)
			this.lblLocationType.Text = "Test: ";

		this.Text = App.ProductName + " - Changed Conversion Results";

		this.txtLocationOfResult.Text = locationOfResult;

		txtPriorConversion.Font = SourceTargetListBase.sourceCodeFont;
		// getTargetLineNumber is used as a character index: one character there is selected and
		// scrolled into view. When the prior conversion is empty, the pane instead shows a message
		// that matches the location type.
		if (priorConversion.Length > 0)
		{
			txtPriorConversion.Text = priorConversion;
			txtPriorConversion.SelectionStart = getTargetLineNumber;
			txtPriorConversion.SelectionLength = 1;
			txtPriorConversion.ScrollToCaret();
		}
		else if (locationType == TypeOf_ChangedConversionsResultsLocationType.FileLocation)
			txtPriorConversion.Text = "No previous target file found";
		else if (locationType == TypeOf_ChangedConversionsResultsLocationType.SampleLocation)
			txtPriorConversion.Text = "No target code entered - enter target code in 'Samples' file";
		else if (locationType == TypeOf_ChangedConversionsResultsLocationType.TestLocation)
			txtPriorConversion.Text = "No target code entered - enter target code in 'Tests' file";

		txtCurrentConversion.Font = SourceTargetListBase.targetCodeFont;
		txtCurrentConversion.Text = currentConversion;
		// A selectionStart of -1 means there is no position to show: the text is set but nothing
		// is selected.
		if (selectionStart > -1)
		{
			txtCurrentConversion.SelectionStart = selectionStart;
			txtCurrentConversion.SelectionLength = 1;
			txtCurrentConversion.ScrollToCaret();
		}

		// Places the label for the starting splitter distance before the form is shown.
		UpdateView();
	}
}
