/*
 * Lets the user choose the file encoding kept in Settings: UTF-8 with an optional byte order mark,
 * Windows codepage 1252, or any other code page the runtime lists in a sorted drop-down. The
 * constructor fills the list and sets the controls from the current Settings. The radio handlers
 * enable the BOM box and the list only for their own option. OK writes the choice back through
 * PickedAnEncoding and closes with DialogResult.OK only when the choice is complete, while Cancel
 * leaves Settings as they were.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

internal class frmFileEncoding : FormWithInheritableTextBases
{
	private IContainer components = null;
	private Panel panel1;
	private ComboBox cboOtherCodePages;
	private CheckBox chkIncludeBOMForUTF8;
	private RadioButton optOther;
	private RadioButton optWesternEuropean;
	private RadioButton optUTF8;
	private Button cmdCancel;
	private Button cmdOK;

	/// <summary>
	/// reConfirm changes only the window title.
	/// </summary>
	public frmFileEncoding(bool reConfirm = false) : base()
	{
		// This call is required by the Windows Form Designer.
		InitializeComponent();

		// Add any initialization after the InitializeComponent() call.
		if (reConfirm)
		{
			Text = "Please Confirm Your Preferred File Encoding";
		}
		else
		{
			Text = "File Encoding Options";
		}

		var encodings = Encoding.GetEncodings();
		string pickedEncoding = "";
		int numberToSkip = 0; // of common encodings
		foreach (EncodingInfo ei in encodings)
		{
			// These two code pages have their own radio buttons, so they stay out of the
			// drop-down.
			if (ei.CodePage == 1252 || ei.CodePage == 65001)
			{
				++numberToSkip;
			}
			else
			{
				// PickedAnEncoding reads the number back from the text after the word Codepage, so
				// this format must stay in step with that parsing.
				string displayItem = ei.DisplayName + " - Codepage " + ei.CodePage;
				cboOtherCodePages.Items.Add(displayItem);
				// Remembered so the saved code page can be preselected; it stays empty if that
				// code page is not in the list.
				if (ei.CodePage == Settings.FileEncodingCodePage)
				{
					pickedEncoding = displayItem;
				}
			}
		}

		switch (Settings.FileEncodingCodePage)
		{
			case 1252:
				optWesternEuropean.Checked = true;
				cboOtherCodePages.Enabled = false;
				chkIncludeBOMForUTF8.Enabled = false;
				break;
			case 65001:
				optUTF8.Checked = true;
				cboOtherCodePages.Enabled = false;
				// Restores the saved BOM choice; for the other options the box stays disabled.
				chkIncludeBOMForUTF8.Checked = Settings.IncludeByteOrderMark;
				break;
			default:
				// must be some other encoding
				optOther.Checked = true;
				chkIncludeBOMForUTF8.Enabled = false;
				// An empty pickedEncoding matches no item, so the list starts unselected and OK
				// then asks for a selection.
				cboOtherCodePages.SelectedItem = pickedEncoding;
				break;
		}
	}

	private void optUTF8_CheckedChanged(object sender, EventArgs e)
	{
		chkIncludeBOMForUTF8.Enabled = optUTF8.Checked;
		if (optUTF8.Checked)
		{
			// Re-checking UTF-8 reloads the saved value and drops any unsaved change to the box.
			chkIncludeBOMForUTF8.Checked = Settings.IncludeByteOrderMark;
		}
	}

	private void optOther_CheckedChanged(object sender, EventArgs e)
	{
		cboOtherCodePages.Enabled = optOther.Checked;
	}

	private bool PickedAnEncoding()
	{
		// Settings change only here, when OK is clicked.
		if (optUTF8.Checked)
		{
			Settings.FileEncodingCodePage = 65001;
			Settings.IncludeByteOrderMark = chkIncludeBOMForUTF8.Checked;
		}
		else if (optWesternEuropean.Checked)
		{
			Settings.FileEncodingCodePage = 1252;
		}
		else
		{
			// other codepage
			if (cboOtherCodePages.SelectedIndex > -1)
			{
				string selectedItem = cboOtherCodePages.SelectedItem.ToString();
				int codepageTextIndex = Util.IndexOfIgnoreCase(selectedItem, "Codepage");
				// For an item ending in "Codepage 850", the text after the word is " 850", which
				// is trimmed and converted to 850.
				Settings.FileEncodingCodePage = Convert.ToInt32(selectedItem.Substring(codepageTextIndex + "Codepage".Length).Trim());
			}
			else
			{
				MessageBoxes.WarningBox("Select an encoding.");
				cboOtherCodePages.Focus();
				// Returning false keeps the dialog open so the user can pick an item.
				return false;
			}
		}
		return true;
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		if (PickedAnEncoding() == false)
		{
			return;
		}

		// The caller can tell OK from Cancel by DialogResult, because cmdCancel is wired to
		// DialogResult.Cancel.
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		HelpLauncher.HelpButtonProcess("file-encoding-options");
		// Cancelling the event stops the form from entering its default help mode, since help is
		// shown through HelpLauncher instead.
		e.Cancel = true;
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
		this.cboOtherCodePages = new ComboBox();
		this.chkIncludeBOMForUTF8 = new CheckBox();
		this.optOther = new RadioButton();
		this.optWesternEuropean = new RadioButton();
		this.optUTF8 = new RadioButton();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(475, 162);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(90, 32);
		this.cmdCancel.TabIndex = 8;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new Point(380, 162);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(90, 32);
		this.cmdOK.TabIndex = 7;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
		//
		// panel1
		//
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.cboOtherCodePages);
		this.panel1.Controls.Add(this.chkIncludeBOMForUTF8);
		this.panel1.Controls.Add(this.optOther);
		this.panel1.Controls.Add(this.optWesternEuropean);
		this.panel1.Controls.Add(this.optUTF8);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(550, 136);
		this.panel1.TabIndex = 0;
		//
		// cboOtherCodePages
		//
		this.cboOtherCodePages.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cboOtherCodePages.FormattingEnabled = true;
		this.cboOtherCodePages.Location = new Point(238, 93);
		this.cboOtherCodePages.Name = "cboOtherCodePages";
		this.cboOtherCodePages.Size = new Size(296, 28);
		this.cboOtherCodePages.Sorted = true;
		this.cboOtherCodePages.TabIndex = 9;
		//
		// chkIncludeBOMForUTF8
		//
		this.chkIncludeBOMForUTF8.Location = new Point(42, 37);
		this.chkIncludeBOMForUTF8.Name = "chkIncludeBOMForUTF8";
		this.chkIncludeBOMForUTF8.Size = new Size(472, 24);
		this.chkIncludeBOMForUTF8.TabIndex = 6;
		this.chkIncludeBOMForUTF8.Text = "Include byte order mark (BOM) for output";
		this.chkIncludeBOMForUTF8.UseVisualStyleBackColor = true;
		//
		// optOther
		//
		this.optOther.Location = new Point(12, 92);
		this.optOther.Name = "optOther";
		this.optOther.Size = new Size(220, 24);
		this.optOther.TabIndex = 8;
		this.optOther.Text = "Other codepage:";
		this.optOther.UseVisualStyleBackColor = true;
		this.optOther.CheckedChanged += new EventHandler(this.optOther_CheckedChanged);
		//
		// optWesternEuropean
		//
		this.optWesternEuropean.Location = new Point(12, 67);
		this.optWesternEuropean.Name = "optWesternEuropean";
		this.optWesternEuropean.Size = new Size(502, 24);
		this.optWesternEuropean.TabIndex = 7;
		this.optWesternEuropean.Text = "Western European (Windows) - Codepage 1252";
		this.optWesternEuropean.UseVisualStyleBackColor = true;
		//
		// optUTF8
		//
		this.optUTF8.Location = new Point(12, 12);
		this.optUTF8.Name = "optUTF8";
		this.optUTF8.Size = new Size(301, 24);
		this.optUTF8.TabIndex = 5;
		this.optUTF8.Text = "UTF-8 - Codepage 65001";
		this.optUTF8.CheckedChanged += new EventHandler(this.optUTF8_CheckedChanged);
		//
		// frmFileEncoding
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120f, 120f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(581, 207);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmFileEncoding";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
