/*
 * A find dialog that keeps no search state of its own. Each Find Next click passes the text and
 * both match options to the owning IFindMethods form through FindNextMatch. Find Next is enabled
 * only while the search text is non-empty, both at construction and after each edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class FindDialog : FormWithInheritableTextBases
{
	private readonly IFindMethods parentForm;

	private Container components;
	private Panel panel1;
	private CheckBox chkMatchWholeWord;
	private CheckBox chkMatchCase;
	private Button cmdClose;
	private Button cmdFind;
	private TextBox txtFind;
	private Label label1;

	public FindDialog(string title, string text, bool matchCase, bool matchWholeWord, IFindMethods parentForm) : base()
	{

		// This call is required by the Windows Form Designer.
		InitializeComponent();

		// Add any initialization after the InitializeComponent() call.
		this.parentForm = parentForm;

		Text = title;
		txtFind.Text = text;
		// text must not be null; empty text starts the dialog with Find Next disabled.
		cmdFind.Enabled = (text.Length > 0);
		chkMatchCase.Checked = matchCase;
		chkMatchWholeWord.Checked = matchWholeWord;
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void cmdFind_Click(object sender, EventArgs e)
	{
		// The dialog stays open after each search, so Find Next can be pressed again; what counts
		// as the next match is left to parentForm.
		parentForm.FindNextMatch(txtFind.Text, chkMatchCase.Checked, chkMatchWholeWord.Checked);
	}

	private void txtFind_TextChanged(object sender, EventArgs e)
	{
		cmdFind.Enabled = (txtFind.Text.Length > 0);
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
		this.panel1 = new Panel();
		this.chkMatchWholeWord = new CheckBox();
		this.chkMatchCase = new CheckBox();
		this.cmdFind = new Button();
		this.txtFind = new TextBox();
		this.label1 = new Label();
		this.cmdClose = new Button();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// panel1
		//
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.chkMatchWholeWord);
		this.panel1.Controls.Add(this.chkMatchCase);
		this.panel1.Controls.Add(this.cmdFind);
		this.panel1.Controls.Add(this.txtFind);
		this.panel1.Controls.Add(this.label1);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(483, 81);
		this.panel1.TabIndex = 0;
		//
		// chkMatchWholeWord
		//
		this.chkMatchWholeWord.Location = new Point(227, 47);
		this.chkMatchWholeWord.Name = "chkMatchWholeWord";
		this.chkMatchWholeWord.Size = new Size(218, 24);
		this.chkMatchWholeWord.TabIndex = 10;
		this.chkMatchWholeWord.Text = "Match &whole word";
		this.chkMatchWholeWord.UseVisualStyleBackColor = true;
		//
		// chkMatchCase
		//
		this.chkMatchCase.Location = new Point(70, 47);
		this.chkMatchCase.Name = "chkMatchCase";
		this.chkMatchCase.Size = new Size(150, 24);
		this.chkMatchCase.TabIndex = 9;
		this.chkMatchCase.Text = "Match &case";
		this.chkMatchCase.UseVisualStyleBackColor = true;
		//
		// cmdFind
		//
		this.cmdFind.Location = new Point(380, 10);
		this.cmdFind.Name = "cmdFind";
		this.cmdFind.Size = new Size(90, 32);
		this.cmdFind.TabIndex = 8;
		this.cmdFind.Text = "&Find Next";
		this.cmdFind.UseVisualStyleBackColor = true;
		this.cmdFind.Click += new EventHandler(this.cmdFind_Click);
		//
		// txtFind
		//
		this.txtFind.Location = new Point(70, 12);
		this.txtFind.Name = "txtFind";
		this.txtFind.Size = new Size(300, 22);
		this.txtFind.TabIndex = 7;
		this.txtFind.TextChanged += new EventHandler(this.txtFind_TextChanged);
		//
		// label1
		//
		this.label1.Location = new Point(12, 14);
		this.label1.Name = "label1";
		this.label1.Size = new Size(52, 20);
		this.label1.TabIndex = 6;
		this.label1.Text = "Find:";
		//
		// cmdClose
		//
		this.cmdClose.DialogResult = DialogResult.Cancel;
		this.cmdClose.Location = new Point(408, 107);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new Size(90, 32);
		this.cmdClose.TabIndex = 1;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
		//
		// frmFind
		//
		this.AutoScaleDimensions = new SizeF(120f, 120f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new Size(512, 152);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdClose);
		this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
		this.Name = "frmFind";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Find";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}
}
