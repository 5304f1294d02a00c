/*
 * A modal dialog that edits one custom string replacement item. The constructor copies the passed
 * item's fields into the controls. OK rejects blank find text and, when Regex is ticked, test-runs
 * the pattern once, then builds a new item that ReplacementItem exposes. Closing any other way
 * leaves the original item in place.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

internal class frmCustomStringReplacementItem : Form
{
	private System.ComponentModel.IContainer components = null;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel1;
	private CheckBox chkMatchWithinStringLiterals;
	private CheckBox chkMatchWithinComments;
	private CheckBox chkMatchWholeWord;
	private CheckBox chkMatchCase;
	private CheckBox chkRegex;
	private TextBox txtReplacement;
	private Label lblReplacement;
	private CheckBox chkActive;
	private TextBox txtFind;
	private Label lblTextToFind;
	private RadioButton optPreConversion;
	private RadioButton optPostConversion;

	public frmCustomStringReplacementItem(ConverterSettings.CustomStringReplacementItem item)
	{
		InitializeComponent();
		// An empty find text means the caller is adding a new item, so the title reads Add,
		// otherwise Edit.
		if (item.FindText.Length > 0)
			Text = "Edit String Replacement Item";
		else
			Text = "Add String Replacement Item";

		_item = item;
		this.txtFind.Text = item.FindText;
		this.txtFind.SelectionStart = 0;
		this.txtReplacement.Text = item.ReplacementText;
		this.optPostConversion.Checked = item.PostConversion;
		// The two radio buttons are set as complements, so exactly one timing is checked.
		this.optPreConversion.Checked = ! item.PostConversion;
		this.chkActive.Checked = item.Active;
		// chkRegex_CheckedChanged is wired in InitializeComponent, so it fires here only when
		// Regex goes from false to true, disabling the two options; when Regex stays false nothing
		// fires and they keep their default enabled state.
		this.chkRegex.Checked = item.Regex;
		this.chkMatchCase.Checked = item.MatchCase;
		this.chkMatchWholeWord.Checked = item.MatchWholeWord;
		this.chkMatchWithinComments.Checked = item.MatchInComments;
		this.chkMatchWithinStringLiterals.Checked = item.MatchInStringLiterals;
	}

	/// <summary>
	/// This holds the caller's item until OK replaces it with a new instance, so after Cancel
	/// ReplacementItem returns the unchanged original.
	/// </summary>
	private ConverterSettings.CustomStringReplacementItem _item;
	public ConverterSettings.CustomStringReplacementItem ReplacementItem { get { return _item; } }

	private void cmdOK_Click(object sender, EventArgs e)
	{
		// Trim only drives this check: whitespace-only text is rejected, but accepted text is
		// saved untrimmed.
		if (this.txtFind.Text.Trim().Length == 0)
		{
			AppMessageBox.Show(this, "Enter the expression to find.");
			this.txtFind.Focus();
			return;
		}
		if (this.chkRegex.Checked)
		{
			string Pattern = this.txtFind.Text;
			string Replacement = this.txtReplacement.Text;
			bool caseSensitive = this.chkMatchCase.Checked;
			try
			{
				// The result is discarded; the call only makes an invalid pattern or replacement
				// throw, using the same case option the item will carry.
				System.Text.RegularExpressions.Regex.Replace("abc", Pattern, Replacement, caseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			}
			catch
			{
				// Returning before DialogResult is set keeps the dialog open so the user can
				// correct the expression.
				AppMessageBox.Show("The regex for this find & replace caused an exception when tested.");
				return;
			}
		}

		// Arguments are positional, with regex last and the timing flag fourth; keep this order in
		// step with the other constructor calls.
		_item = new ConverterSettings.CustomStringReplacementItem(this.txtFind.Text, this.txtReplacement.Text, this.chkActive.Checked, this.optPostConversion.Checked, this.chkMatchCase.Checked, this.chkMatchWholeWord.Checked, this.chkMatchWithinComments.Checked, this.chkMatchWithinStringLiterals.Checked, this.chkRegex.Checked);

		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void chkRegex_CheckedChanged(object sender, EventArgs e)
	{
		// Whole word and string literal matching are disabled while Regex is ticked.
		this.chkMatchWholeWord.Enabled = ! this.chkRegex.Checked;
		this.chkMatchWithinStringLiterals.Enabled = ! this.chkRegex.Checked;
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
		this.cmdCancel = new Button();
		this.cmdOK = new Button();
		this.panel1 = new Panel();
		this.optPreConversion = new RadioButton();
		this.optPostConversion = new RadioButton();
		this.chkMatchWithinStringLiterals = new CheckBox();
		this.chkMatchWithinComments = new CheckBox();
		this.chkMatchWholeWord = new CheckBox();
		this.chkMatchCase = new CheckBox();
		this.chkRegex = new CheckBox();
		this.txtReplacement = new TextBox();
		this.lblReplacement = new Label();
		this.chkActive = new CheckBox();
		this.txtFind = new TextBox();
		this.lblTextToFind = new Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(305, 435);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(100, 32);
		this.cmdCancel.TabIndex = 13;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new Point(200, 435);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(100, 32);
		this.cmdOK.TabIndex = 12;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.optPreConversion);
		this.panel1.Controls.Add(this.optPostConversion);
		this.panel1.Controls.Add(this.chkMatchWithinStringLiterals);
		this.panel1.Controls.Add(this.chkMatchWithinComments);
		this.panel1.Controls.Add(this.chkMatchWholeWord);
		this.panel1.Controls.Add(this.chkMatchCase);
		this.panel1.Controls.Add(this.chkRegex);
		this.panel1.Controls.Add(this.txtReplacement);
		this.panel1.Controls.Add(this.lblReplacement);
		this.panel1.Controls.Add(this.chkActive);
		this.panel1.Controls.Add(this.txtFind);
		this.panel1.Controls.Add(this.lblTextToFind);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(390, 409);
		this.panel1.TabIndex = 0;
		// 
		// optPreConversion
		// 
		this.optPreConversion.Location = new Point(12, 211);
		this.optPreConversion.Name = "optPreConversion";
		this.optPreConversion.Size = new Size(297, 24);
		this.optPreConversion.TabIndex = 5;
		this.optPreConversion.Text = "Replace before conversion";
		this.optPreConversion.UseVisualStyleBackColor = true;
		// 
		// optPostConversion
		// 
		this.optPostConversion.Location = new Point(12, 186);
		this.optPostConversion.Name = "optPostConversion";
		this.optPostConversion.Size = new Size(305, 24);
		this.optPostConversion.TabIndex = 4;
		this.optPostConversion.Text = "Replace after conversion";
		this.optPostConversion.UseVisualStyleBackColor = true;
		// 
		// chkMatchWithinStringLiterals
		// 
		this.chkMatchWithinStringLiterals.Location = new Point(12, 375);
		this.chkMatchWithinStringLiterals.Name = "chkMatchWithinStringLiterals";
		this.chkMatchWithinStringLiterals.Size = new Size(305, 24);
		this.chkMatchWithinStringLiterals.TabIndex = 22;
		this.chkMatchWithinStringLiterals.Text = "Match within string literals";
		this.chkMatchWithinStringLiterals.UseVisualStyleBackColor = true;
		// 
		// chkMatchWithinComments
		// 
		this.chkMatchWithinComments.Location = new Point(12, 350);
		this.chkMatchWithinComments.Name = "chkMatchWithinComments";
		this.chkMatchWithinComments.Size = new Size(297, 24);
		this.chkMatchWithinComments.TabIndex = 21;
		this.chkMatchWithinComments.Text = "Match within comments";
		this.chkMatchWithinComments.UseVisualStyleBackColor = true;
		// 
		// chkMatchWholeWord
		// 
		this.chkMatchWholeWord.Location = new Point(12, 325);
		this.chkMatchWholeWord.Name = "chkMatchWholeWord";
		this.chkMatchWholeWord.Size = new Size(242, 24);
		this.chkMatchWholeWord.TabIndex = 20;
		this.chkMatchWholeWord.Text = "Match whole word";
		this.chkMatchWholeWord.UseVisualStyleBackColor = true;
		// 
		// chkMatchCase
		// 
		this.chkMatchCase.Location = new Point(12, 300);
		this.chkMatchCase.Name = "chkMatchCase";
		this.chkMatchCase.Size = new Size(202, 24);
		this.chkMatchCase.TabIndex = 19;
		this.chkMatchCase.Text = "Match case";
		this.chkMatchCase.UseVisualStyleBackColor = true;
		// 
		// chkRegex
		// 
		this.chkRegex.Location = new Point(12, 275);
		this.chkRegex.Name = "chkRegex";
		this.chkRegex.Size = new Size(188, 24);
		this.chkRegex.TabIndex = 18;
		this.chkRegex.Text = "Regex";
		this.chkRegex.UseVisualStyleBackColor = true;
		this.chkRegex.CheckedChanged += new EventHandler(this.chkRegex_CheckedChanged);
		// 
		// txtReplacement
		// 
		this.txtReplacement.AcceptsReturn = true;
		this.txtReplacement.AcceptsTab = true;
		this.txtReplacement.Location = new Point(12, 121);
		this.txtReplacement.Multiline = true;
		this.txtReplacement.Name = "txtReplacement";
		this.txtReplacement.ScrollBars = ScrollBars.Vertical;
		this.txtReplacement.Size = new Size(365, 45);
		this.txtReplacement.TabIndex = 3;
		// 
		// lblReplacement
		// 
		this.lblReplacement.Location = new Point(12, 96);
		this.lblReplacement.Name = "lblReplacement";
		this.lblReplacement.Size = new Size(169, 20);
		this.lblReplacement.TabIndex = 2;
		this.lblReplacement.Text = "Replacement";
		// 
		// chkActive
		// 
		this.chkActive.Location = new Point(12, 250);
		this.chkActive.Name = "chkActive";
		this.chkActive.Size = new Size(188, 24);
		this.chkActive.TabIndex = 17;
		this.chkActive.Text = "Active";
		this.chkActive.UseVisualStyleBackColor = true;
		// 
		// txtFind
		// 
		this.txtFind.AcceptsReturn = true;
		this.txtFind.AcceptsTab = true;
		this.txtFind.Location = new Point(12, 37);
		this.txtFind.Multiline = true;
		this.txtFind.Name = "txtFind";
		this.txtFind.ScrollBars = ScrollBars.Vertical;
		this.txtFind.Size = new Size(365, 45);
		this.txtFind.TabIndex = 1;
		// 
		// lblTextToFind
		// 
		this.lblTextToFind.Location = new Point(12, 12);
		this.lblTextToFind.Name = "lblTextToFind";
		this.lblTextToFind.Size = new Size(97, 20);
		this.lblTextToFind.TabIndex = 0;
		this.lblTextToFind.Text = "Find";
		// 
		// frmCustomStringReplacementItem
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120F, 120F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(420, 479);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmCustomStringReplacementItem";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}
}
