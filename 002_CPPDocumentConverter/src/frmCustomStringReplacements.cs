/*
 * A dialog that lists every custom string replacement in a ListView, one row per item, with flags
 * shown as Yes or No and timing as one of two labels. The rows are the only working copy: add,
 * edit, delete and move change rows, and edit and OK rebuild items by reading the row text back
 * through Columns. OK replaces the global list in ConverterSettings, and Cancel leaves it
 * untouched. Window settings are applied in the constructor and stored on closing, and the Shadow
 * is refreshed on load and on resizes after the first show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

internal class frmCustomStringReplacements : Form
{
	/// <summary>
	/// These are sub-item indices within a row; index 0 is the row's own Text. They must match the
	/// order in addItemToScreen and the column headers.
	/// </summary>
	private enum Columns
	{
		ActiveColumn = 0,
		RegexColumn = 1,
		FindTextColumn = 2,
		ReplacementTextColumn = 3,
		TimingColumn = 4,
		MatchCaseColumn = 5,
		MatchWholeWordColumn = 6,
		MatchInCommentsColumn = 7,
		MatchInStringLiteralsColumn = 8
	}

	/// <summary>
	/// Timing is stored as display text. Parsing compares against PostConversionStr only, so any
	/// other text reads as pre-conversion.
	/// </summary>
	private const string PostConversionStr = "Post-conversion";
	private const string PreConversionStr = "Pre-conversion";

	private readonly Shadow _shadow;

	/// <summary>
	/// This stays false until OnShown, so resizes during construction and loading skip the shadow
	/// refresh and repaint in OnResize.
	/// </summary>
	private bool _isFirstShown;

	private System.ComponentModel.IContainer components = null;
	private Panel panel1;
	private Button cmdEditCustomReplacement;
	private ListView lsvCustomReplacements;
	private ColumnHeader colActive;
	private ColumnHeader colRegex;
	private ColumnHeader colFindTerm;
	private ColumnHeader colReplacementTerm;
	private ColumnHeader colTiming;
	private ColumnHeader colMatchCase;
	private ColumnHeader colMatchWholeWord;
	private ColumnHeader colIncludeComments;
	private ColumnHeader colIncludeStringLiterals;
	private Button cmdDown;
	private Button cmdUp;
	private Button cmdDeleteCustomReplacement;
	private Button cmdAddCustomReplacement;
	private Button cmdCancel;
	private Button cmdOK;

	public frmCustomStringReplacements()
	{
		InitializeComponent();

		this.Text = "Custom String Replacements";

		cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

		panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		cmdEditCustomReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		lsvCustomReplacements.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		cmdDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdDeleteCustomReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdAddCustomReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

		_shadow = new Shadow(this.lsvCustomReplacements, this);
		Settings.ApplyWindowSettingsTo(this);

		// Rows follow the current order of the saved list, and that order is what OK writes back.
		foreach (ConverterSettings.CustomStringReplacementItem item in ConverterSettings.CustomStringReplacements)
		{
			addItemToScreen(item);
		}
		enableReplacementButtons();
		enableUpDownButtons();
	}

	private void addItemToScreen(ConverterSettings.CustomStringReplacementItem item)
	{
		// Flags become Yes or No, and EditButtonClicked and cmdOK_Click turn them back into bools
		// by comparing against Yes.
		ListViewItem listItem = new ListViewItem();
		listItem.Text = item.Active ? "Yes" : "No";
		listItem.SubItems.Add(item.Regex ? "Yes" : "No");
		listItem.SubItems.Add(item.FindText);
		listItem.SubItems.Add(item.ReplacementText);
		listItem.SubItems.Add(item.PostConversion ? PostConversionStr : PreConversionStr);
		listItem.SubItems.Add(item.MatchCase ? "Yes" : "No");
		listItem.SubItems.Add(item.MatchWholeWord ? "Yes" : "No");
		listItem.SubItems.Add(item.MatchInComments ? "Yes" : "No");
		listItem.SubItems.Add(item.MatchInStringLiterals ? "Yes" : "No");
		lsvCustomReplacements.Items.Add(listItem);
	}

	private void enableUpDownButtons()
	{
		// Up needs a single selection that is not the first row, and Down one that is not the
		// last. With 3 rows and index 2 selected, Up is enabled and Down is disabled.
		cmdUp.Enabled = lsvCustomReplacements.SelectedItems.Count == 1 && lsvCustomReplacements.SelectedItems[0].Index > 0;
		cmdDown.Enabled = lsvCustomReplacements.SelectedItems.Count == 1 && lsvCustomReplacements.SelectedItems[0].Index < lsvCustomReplacements.Items.Count - 1;
	}

	private void moveDownItem(object sender, EventArgs e)
	{
		try
		{
			if (lsvCustomReplacements.SelectedItems.Count == 1)
			{
				ListViewItem item = lsvCustomReplacements.SelectedItems[0];
				// The index is saved before RemoveAt because removing the row changes item.Index.
				// With 3 rows, moving index 1 removes it and reinserts it at 2, so it becomes the
				// last row.
				int item_index = item.Index;
				lsvCustomReplacements.Items.RemoveAt(item.Index);
				lsvCustomReplacements.Items.Insert(item_index + 1, item);
				enableUpDownButtons();
			}
		}
		catch (Exception)
		{
		}
	}

	private void moveUpItem(object sender, EventArgs e)
	{
		try
		{
			if (lsvCustomReplacements.SelectedItems.Count == 1)
			{
				ListViewItem item = lsvCustomReplacements.SelectedItems[0];
				// This mirrors moveDownItem: the row at index 2 is removed and reinserted at 1.
				int item_index = item.Index;
				lsvCustomReplacements.Items.RemoveAt(item.Index);
				lsvCustomReplacements.Items.Insert(item_index - 1, item);
				enableUpDownButtons();
			}
		}
		catch (Exception)
		{
		}
	}

	private void enableReplacementButtons()
	{
		cmdEditCustomReplacement.Enabled = lsvCustomReplacements.SelectedItems.Count == 1;
		cmdDeleteCustomReplacement.Enabled = lsvCustomReplacements.SelectedItems.Count == 1;
	}

	private void cmdAddCustomReplacement_Click(object sender, EventArgs e)
	{
		// A new item starts with empty find and replacement text, so the item dialog is titled
		// Add. It is active, post-conversion, match case and whole word, with comments, string
		// literals and regex off.
		using (frmCustomStringReplacementItem dlg = new frmCustomStringReplacementItem(new ConverterSettings.CustomStringReplacementItem("", "", true, true, true, true, false, false, false)))
		{
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// The accepted item is appended as the last row.
				addItemToScreen(dlg.ReplacementItem);
				enableReplacementButtons();
				enableUpDownButtons();
			}
		}
	}
	private void cmdEditCustomReplacement_Click(object sender, EventArgs e)
	{
		EditButtonClicked();
	}
	private void lsvCustomReplacements_DoubleClick(object sender, EventArgs e)
	{
		EditButtonClicked();
	}

	/// <summary>
	/// The item is rebuilt from the selected row's text and edited in the dialog, then written back
	/// into the same row so its position is kept. The fixed indices 1 to 8 below match Columns.
	/// </summary>
	private void EditButtonClicked()
	{
		if (lsvCustomReplacements.SelectedItems.Count == 1)
		{
			ListViewItem listItem = lsvCustomReplacements.SelectedItems[0];
			string findText = listItem.SubItems[(int) Columns.FindTextColumn].Text;
			string replacementText = listItem.SubItems[(int) Columns.ReplacementTextColumn].Text;
			bool active = listItem.SubItems[(int) Columns.ActiveColumn].Text == "Yes";
			bool postConversion = listItem.SubItems[(int) Columns.TimingColumn].Text == PostConversionStr;
			bool regex = listItem.SubItems[(int) Columns.RegexColumn].Text == "Yes";
			bool matchCase = listItem.SubItems[(int) Columns.MatchCaseColumn].Text == "Yes";
			bool matchWholeWord = listItem.SubItems[(int) Columns.MatchWholeWordColumn].Text == "Yes";
			bool matchInComments = listItem.SubItems[(int) Columns.MatchInCommentsColumn].Text == "Yes";
			bool matchInStringLiterals = listItem.SubItems[(int) Columns.MatchInStringLiteralsColumn].Text == "Yes";
			ConverterSettings.CustomStringReplacementItem replItem = new ConverterSettings.CustomStringReplacementItem(findText, replacementText, active, postConversion, matchCase, matchWholeWord, matchInComments, matchInStringLiterals, regex);
			using (frmCustomStringReplacementItem dlg = new frmCustomStringReplacementItem(replItem))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					replItem = dlg.ReplacementItem;
					listItem.Text = replItem.Active ? "Yes" : "No";
					listItem.SubItems[1].Text = replItem.Regex ? "Yes" : "No";
					listItem.SubItems[2].Text = replItem.FindText;
					listItem.SubItems[3].Text = replItem.ReplacementText;
					listItem.SubItems[4].Text = replItem.PostConversion ? PostConversionStr : PreConversionStr;
					listItem.SubItems[5].Text = replItem.MatchCase ? "Yes" : "No";
					listItem.SubItems[6].Text = replItem.MatchWholeWord ? "Yes" : "No";
					listItem.SubItems[7].Text = replItem.MatchInComments ? "Yes" : "No";
					listItem.SubItems[8].Text = replItem.MatchInStringLiterals ? "Yes" : "No";
				}
			}
		}
	}
	private void cmdDeleteCustomReplacement_Click(object sender, EventArgs e)
	{
		if (lsvCustomReplacements.SelectedItems.Count == 1)
		{
			// Afterwards nothing is selected, so the refresh below disables Edit, Delete, Up and
			// Down.
			lsvCustomReplacements.SelectedItems[0].Remove();
			enableReplacementButtons();
			enableUpDownButtons();
		}
	}
	private void lsvCustomReplacements_SelectedIndexChanged(object sender, EventArgs e)
	{
		enableReplacementButtons();
		enableUpDownButtons();
	}
	private void cmdOK_Click(object sender, EventArgs e)
	{
		// The global list changes only here, and it is cleared first so that rows deleted on
		// screen do not survive.
		ConverterSettings.ClearCustomStringReplacements();

		// Two passes save every find text containing a newline first, then the rest, each group
		// keeping its on-screen order. Rows A (single-line), B (multi-line), C (single-line) are
		// saved as B, A, C.
		foreach (string pass in new string[] {"multiline", "singleline"})
		{
			for (int index = 0; index < lsvCustomReplacements.Items.Count; ++index)
			{
				ListViewItem listItem = lsvCustomReplacements.Items[index];
				string findText = listItem.SubItems[(int) Columns.FindTextColumn].Text;
				// Only a line feed makes a find text multi-line; a carriage return alone does not.
				bool isMultilineFind = findText.IndexOf("\n") > -1;
				if (isMultilineFind && pass == "singleline" || !isMultilineFind && pass == "multiline")
				{
					continue;
				}
				string replacementText = listItem.SubItems[(int) Columns.ReplacementTextColumn].Text;
				bool active = listItem.SubItems[(int) Columns.ActiveColumn].Text == "Yes";
				bool postConversion = listItem.SubItems[(int) Columns.TimingColumn].Text == PostConversionStr;
				bool regex = listItem.SubItems[(int) Columns.RegexColumn].Text == "Yes";
				bool matchCase = listItem.SubItems[(int) Columns.MatchCaseColumn].Text == "Yes";
				bool matchWholeWord = listItem.SubItems[(int) Columns.MatchWholeWordColumn].Text == "Yes";
				bool matchInComments = listItem.SubItems[(int) Columns.MatchInCommentsColumn].Text == "Yes";
				bool matchInStringLiterals = listItem.SubItems[(int) Columns.MatchInStringLiteralsColumn].Text == "Yes";
				ConverterSettings.AddCustomStringReplacement(new ConverterSettings.CustomStringReplacementItem(findText, replacementText, active, postConversion, matchCase, matchWholeWord, matchInComments, matchInStringLiterals, regex));
			}
		}			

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
		HelpLauncher.GetHelp("custom-string-replacements");
		// Cancelling the event stops the default help handling after the topic has been opened.
		e.Cancel = true;
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);
		// Window settings are stored on every close, whether through OK, Cancel or the title bar.
		Settings.StoreWindowSettings(this);
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		_isFirstShown = true;
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		if (_isFirstShown)
		{
			if (_shadow != null)
			{
				_shadow.UpdateRect();
			}
			// The form is repainted so the refreshed shadow is drawn at the new size.
			this.Invalidate();
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		// Once the form is loaded, the shadow is given its rectangle before the first show, since
		// OnResize skips it until then.
		if (_shadow != null)
			_shadow.UpdateRect();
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
		this.cmdEditCustomReplacement = new Button();
		this.lsvCustomReplacements = new ListView();
		this.colActive = new ColumnHeader();
		this.colRegex = new ColumnHeader();
		this.colFindTerm = new ColumnHeader();
		this.colReplacementTerm = new ColumnHeader();
		this.colTiming = new ColumnHeader();
		this.colMatchCase = new ColumnHeader();
		this.colMatchWholeWord = new ColumnHeader();
		this.colIncludeComments = new ColumnHeader();
		this.colIncludeStringLiterals = new ColumnHeader();
		this.cmdDown = new Button();
		this.cmdUp = new Button();
		this.cmdDeleteCustomReplacement = new Button();
		this.cmdAddCustomReplacement = new Button();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(620, 317);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(100, 32);
		this.cmdCancel.TabIndex = 11;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new Point(515, 317);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(100, 32);
		this.cmdOK.TabIndex = 10;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.cmdEditCustomReplacement);
		this.panel1.Controls.Add(this.lsvCustomReplacements);
		this.panel1.Controls.Add(this.cmdDown);
		this.panel1.Controls.Add(this.cmdUp);
		this.panel1.Controls.Add(this.cmdDeleteCustomReplacement);
		this.panel1.Controls.Add(this.cmdAddCustomReplacement);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(705, 291);
		this.panel1.TabIndex = 0;
		// 
		// cmdEditCustomReplacement
		// 
		this.cmdEditCustomReplacement.Location = new Point(116, 247);
		this.cmdEditCustomReplacement.Name = "cmdEditCustomReplacement";
		this.cmdEditCustomReplacement.Size = new Size(100, 32);
		this.cmdEditCustomReplacement.TabIndex = 9;
		this.cmdEditCustomReplacement.Text = "&Edit...";
		this.cmdEditCustomReplacement.UseVisualStyleBackColor = true;
		this.cmdEditCustomReplacement.Click += new EventHandler(this.cmdEditCustomReplacement_Click);
		// 
		// lsvCustomReplacements
		// 
		this.lsvCustomReplacements.Activation = ItemActivation.OneClick;
		this.lsvCustomReplacements.Columns.AddRange(new ColumnHeader[] {
			this.colActive,
			this.colRegex,
			this.colFindTerm,
			this.colReplacementTerm,
			this.colTiming,
			this.colMatchCase,
			this.colMatchWholeWord,
			this.colIncludeComments,
			this.colIncludeStringLiterals});
		this.lsvCustomReplacements.FullRowSelect = true;
		this.lsvCustomReplacements.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.lsvCustomReplacements.Location = new Point(12, 12);
		this.lsvCustomReplacements.MultiSelect = false;
		this.lsvCustomReplacements.Name = "lsvReplacements";
		this.lsvCustomReplacements.ShowItemToolTips = true;
		this.lsvCustomReplacements.Size = new Size(678, 225);
		this.lsvCustomReplacements.TabIndex = 7;
		this.lsvCustomReplacements.UseCompatibleStateImageBehavior = false;
		this.lsvCustomReplacements.View = View.Details;
		this.lsvCustomReplacements.SelectedIndexChanged += new EventHandler(this.lsvCustomReplacements_SelectedIndexChanged);
		this.lsvCustomReplacements.DoubleClick += new EventHandler(this.lsvCustomReplacements_DoubleClick);
		// 
		// colActive
		// 
		this.colActive.Text = "Active";
		this.colActive.Width = 50;
		// 
		// colRegex
		// 
		this.colRegex.Text = "Regex";
		this.colRegex.TextAlign = HorizontalAlignment.Center;
		// 
		// colFindTerm
		// 
		this.colFindTerm.Text = "Find Term";
		this.colFindTerm.Width = 150;
		// 
		// colReplacementTerm
		// 
		this.colReplacementTerm.Text = "Replacement Term";
		this.colReplacementTerm.Width = 150;
		// 
		// colTiming
		// 
		this.colTiming.Text = "Timing";
		this.colTiming.Width = 110;
		// 
		// colMatchCase
		// 
		this.colMatchCase.Text = "Match Case";
		this.colMatchCase.TextAlign = HorizontalAlignment.Center;
		this.colMatchCase.Width = 85;
		// 
		// colMatchWholeWord
		// 
		this.colMatchWholeWord.Text = "Match Whole Word";
		this.colMatchWholeWord.TextAlign = HorizontalAlignment.Center;
		this.colMatchWholeWord.Width = 130;
		// 
		// colIncludeComments
		// 
		this.colIncludeComments.Text = "Include Comments";
		this.colIncludeComments.TextAlign = HorizontalAlignment.Center;
		this.colIncludeComments.Width = 125;
		// 
		// colIncludeStringLiterals
		// 
		this.colIncludeStringLiterals.Text = "Include String Literals";
		this.colIncludeStringLiterals.TextAlign = HorizontalAlignment.Center;
		this.colIncludeStringLiterals.Width = 140;
		// 
		// cmdDown
		// 
		this.cmdDown.Location = new Point(570, 247);
		this.cmdDown.Name = "cmdDown";
		this.cmdDown.Size = new Size(120, 32);
		this.cmdDown.TabIndex = 12;
		this.cmdDown.Text = "Move Do&wn";
		this.cmdDown.UseVisualStyleBackColor = true;
		this.cmdDown.Click += new EventHandler(this.moveDownItem);
		// 
		// cmdUp
		// 
		this.cmdUp.Location = new Point(445, 247);
		this.cmdUp.Name = "cmdUp";
		this.cmdUp.Size = new Size(120, 32);
		this.cmdUp.TabIndex = 11;
		this.cmdUp.Text = "Move &Up";
		this.cmdUp.UseVisualStyleBackColor = true;
		this.cmdUp.Click += new EventHandler(this.moveUpItem);
		// 
		// cmdDeleteCustomReplacement
		// 
		this.cmdDeleteCustomReplacement.Location = new Point(220, 247);
		this.cmdDeleteCustomReplacement.Name = "cmdDeleteCustomReplacement";
		this.cmdDeleteCustomReplacement.Size = new Size(100, 32);
		this.cmdDeleteCustomReplacement.TabIndex = 10;
		this.cmdDeleteCustomReplacement.Text = "&Delete";
		this.cmdDeleteCustomReplacement.UseVisualStyleBackColor = true;
		this.cmdDeleteCustomReplacement.Click += new EventHandler(this.cmdDeleteCustomReplacement_Click);
		// 
		// cmdAddCustomReplacement
		// 
		this.cmdAddCustomReplacement.Location = new Point(12, 247);
		this.cmdAddCustomReplacement.Name = "cmdAddCustomReplacement";
		this.cmdAddCustomReplacement.Size = new Size(100, 32);
		this.cmdAddCustomReplacement.TabIndex = 8;
		this.cmdAddCustomReplacement.Text = "&Add...";
		this.cmdAddCustomReplacement.UseVisualStyleBackColor = true;
		this.cmdAddCustomReplacement.Click += new EventHandler(this.cmdAddCustomReplacement_Click);
		// 
		// frmCustomStringReplacements
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120F, 120F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(734, 361);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new Size(620, 300);
		this.Name = "frmCustomStringReplacements";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
