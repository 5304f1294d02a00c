using System;
using System.Windows.Forms;

internal partial class frmDebugMessage
{
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.
	//Do not modify it using the code editor.
	private System.ComponentModel.IContainer components;
	private Panel panel1;
	private Label lblLocationType;
	private System.Windows.Forms.TextBox txtLocationOfResult;
	private Label lblCurrentConversion;
	private Label lblPriorConversion;
	private RichTextBox txtPriorConversion;
	private Splitter splVertical;
	private RichTextBox txtCurrentConversion;
	private ContextMenuStrip ctxSourceMenu;
	private ToolStripMenuItem mnuPriorConversionFind;
	private ToolStripMenuItem mnuPriorConversionFindAgain;
	private ContextMenuStrip ctxTargetMenu;
	private ToolStripMenuItem mnuCurrentConversionFind;
	private ToolStripMenuItem mnuCurrentConversionFindAgain;
	private System.Windows.Forms.Button cmdNextChangeFromSelectionEnd;
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		panel1 = new Panel();
		cmdNextChangeFromSelectionEnd = new Button();
		lblCurrentConversion = new Label();
		lblPriorConversion = new Label();
		lblLocationType = new Label();
		txtLocationOfResult = new TextBox();
		txtPriorConversion = new RichTextBox();
		ctxSourceMenu = new ContextMenuStrip(components);
		mnuPriorConversionFind = new ToolStripMenuItem();
		mnuPriorConversionFindAgain = new ToolStripMenuItem();
		splVertical = new Splitter();
		txtCurrentConversion = new RichTextBox();
		ctxTargetMenu = new ContextMenuStrip(components);
		mnuCurrentConversionFind = new ToolStripMenuItem();
		mnuCurrentConversionFindAgain = new ToolStripMenuItem();
		panel1.SuspendLayout();
		ctxSourceMenu.SuspendLayout();
		ctxTargetMenu.SuspendLayout();
		SuspendLayout();
		//'panel1
		panel1.Controls.Add(cmdNextChangeFromSelectionEnd);
		panel1.Controls.Add(lblCurrentConversion);
		panel1.Controls.Add(lblPriorConversion);
		panel1.Controls.Add(lblLocationType);
		panel1.Controls.Add(txtLocationOfResult);
		panel1.Dock = DockStyle.Top;
		panel1.Location = new System.Drawing.Point(0, 0);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(1048, 80);
		panel1.TabIndex = 43;
		//'cmdNextChangeFromSelectionEnd
		cmdNextChangeFromSelectionEnd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		cmdNextChangeFromSelectionEnd.Location = new System.Drawing.Point(795, 45);
		cmdNextChangeFromSelectionEnd.Name = "cmdNextChangeFromSelectionEnd";
		cmdNextChangeFromSelectionEnd.Size = new System.Drawing.Size(241, 27);
		cmdNextChangeFromSelectionEnd.TabIndex = 47;
		cmdNextChangeFromSelectionEnd.Text = "Next Change from Selection End";
		cmdNextChangeFromSelectionEnd.UseVisualStyleBackColor = true;
		cmdNextChangeFromSelectionEnd.Click += new EventHandler(cmdNextChangeFromSelectionEnd_Click);
		//'lblCurrentConversion
		lblCurrentConversion.Location = new System.Drawing.Point(515, 50);
		lblCurrentConversion.Name = "lblCurrentConversion";
		lblCurrentConversion.Size = new System.Drawing.Size(204, 20);
		lblCurrentConversion.TabIndex = 18;
		lblCurrentConversion.Text = "Current conversion:";
		//'lblPriorConversion
		lblPriorConversion.Location = new System.Drawing.Point(12, 50);
		lblPriorConversion.Name = "lblPriorConversion";
		lblPriorConversion.Size = new System.Drawing.Size(211, 20);
		lblPriorConversion.TabIndex = 17;
		lblPriorConversion.Text = "Prior conversion:";
		//'lblLocationType
		lblLocationType.Location = new System.Drawing.Point(12, 14);
		lblLocationType.Name = "lblLocationType";
		lblLocationType.Size = new System.Drawing.Size(128, 20);
		lblLocationType.TabIndex = 16;
		lblLocationType.Text = "<location type>";
		//'txtLocationOfResult
		txtLocationOfResult.AcceptsTab = true;
		txtLocationOfResult.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		txtLocationOfResult.Location = new System.Drawing.Point(146, 12);
		txtLocationOfResult.MaxLength = 21;
		txtLocationOfResult.Name = "txtLocationOfResult";
		txtLocationOfResult.ReadOnly = true;
		txtLocationOfResult.Size = new System.Drawing.Size(890, 27);
		txtLocationOfResult.TabIndex = 11;
		//'txtPriorConversion
		txtPriorConversion.BackColor = System.Drawing.SystemColors.Window;
		txtPriorConversion.ContextMenuStrip = ctxSourceMenu;
		txtPriorConversion.Dock = DockStyle.Left;
		txtPriorConversion.Font = new System.Drawing.Font("Consolas", 10.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		txtPriorConversion.HideSelection = false;
		txtPriorConversion.Location = new System.Drawing.Point(0, 80);
		txtPriorConversion.Name = "txtPriorConversion";
		txtPriorConversion.ReadOnly = true;
		txtPriorConversion.Size = new System.Drawing.Size(512, 573);
		txtPriorConversion.TabIndex = 44;
		txtPriorConversion.Text = "";
		txtPriorConversion.WordWrap = false;
		//'ctxSourceMenu
		ctxSourceMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		ctxSourceMenu.Items.AddRange(new ToolStripItem[] {mnuPriorConversionFind, mnuPriorConversionFindAgain});
		ctxSourceMenu.Name = "ctxSourceMenu";
		ctxSourceMenu.Size = new System.Drawing.Size(174, 52);
		//'mnuPriorConversionFind
		mnuPriorConversionFind.Name = "mnuPriorConversionFind";
		mnuPriorConversionFind.ShortcutKeys = (Keys)(Keys.Control | Keys.F);
		mnuPriorConversionFind.Size = new System.Drawing.Size(173, 24);
		mnuPriorConversionFind.Text = "&Find...";
		mnuPriorConversionFind.Click += new EventHandler(mnuPriorConversionFind_Click);
		//'mnuPriorConversionFindAgain
		mnuPriorConversionFindAgain.Name = "mnuPriorConversionFindAgain";
		mnuPriorConversionFindAgain.ShortcutKeys = Keys.F3;
		mnuPriorConversionFindAgain.Size = new System.Drawing.Size(173, 24);
		mnuPriorConversionFindAgain.Text = "Find Again";
		mnuPriorConversionFindAgain.Click += new EventHandler(mnuPriorConversionFindAgain_Click);
		//'splVertical
		splVertical.Location = new System.Drawing.Point(512, 80);
		splVertical.Name = "splVertical";
		splVertical.Size = new System.Drawing.Size(3, 573);
		splVertical.TabIndex = 45;
		splVertical.TabStop = false;
		splVertical.SplitterMoved += new SplitterEventHandler(splVertical_SplitterMoved);
		//'txtCurrentConversion
		txtCurrentConversion.BackColor = System.Drawing.SystemColors.Window;
		txtCurrentConversion.ContextMenuStrip = ctxTargetMenu;
		txtCurrentConversion.Dock = DockStyle.Fill;
		txtCurrentConversion.Font = new System.Drawing.Font("Consolas", 10.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		txtCurrentConversion.HideSelection = false;
		txtCurrentConversion.Location = new System.Drawing.Point(515, 80);
		txtCurrentConversion.Name = "txtCurrentConversion";
		txtCurrentConversion.ReadOnly = true;
		txtCurrentConversion.Size = new System.Drawing.Size(533, 573);
		txtCurrentConversion.TabIndex = 46;
		txtCurrentConversion.Text = "";
		txtCurrentConversion.WordWrap = false;
		//'ctxTargetMenu
		ctxTargetMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		ctxTargetMenu.Items.AddRange(new ToolStripItem[] {mnuCurrentConversionFind, mnuCurrentConversionFindAgain});
		ctxTargetMenu.Name = "ctxTargetMenu";
		ctxTargetMenu.Size = new System.Drawing.Size(174, 52);
		//'mnuCurrentConversionFind
		mnuCurrentConversionFind.Name = "mnuCurrentConversionFind";
		mnuCurrentConversionFind.ShortcutKeys = (Keys)(Keys.Control | Keys.F);
		mnuCurrentConversionFind.Size = new System.Drawing.Size(173, 24);
		mnuCurrentConversionFind.Text = "&Find...";
		mnuCurrentConversionFind.Click += new EventHandler(mnuCurrentConversionFind_Click);
		//'mnuCurrentConversionFindAgain
		mnuCurrentConversionFindAgain.Name = "mnuCurrentConversionFindAgain";
		mnuCurrentConversionFindAgain.ShortcutKeys = Keys.F3;
		mnuCurrentConversionFindAgain.Size = new System.Drawing.Size(173, 24);
		mnuCurrentConversionFindAgain.Text = "Find Again";
		mnuCurrentConversionFindAgain.Click += new EventHandler(mnuCurrentConversionFindAgain_Click);
		//'frmDebugMessage
		AutoScaleDimensions = new System.Drawing.SizeF(120.0f, 120.0f);
		AutoScaleMode = AutoScaleMode.Dpi;
		BackColor = System.Drawing.SystemColors.Control;
		ClientSize = new System.Drawing.Size(1048, 653);
		Controls.Add(txtCurrentConversion);
		Controls.Add(splVertical);
		Controls.Add(txtPriorConversion);
		Controls.Add(panel1);
		KeyPreview = true;
		MinimizeBox = false;
		Name = "frmDebugMessage";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Changed Conversion Results";
		panel1.ResumeLayout(false);
		panel1.PerformLayout();
		ctxSourceMenu.ResumeLayout(false);
		ctxTargetMenu.ResumeLayout(false);
		ResumeLayout(false);
	}
}
