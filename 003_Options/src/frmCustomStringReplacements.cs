/*
 * Shows the stored custom string replacements in a list, lets the user add, edit, delete and
 * reorder them, and writes them back only when OK is pressed. The constructor copies
 * StringReplacements.CustomReplacements into ListView rows, and from then on the rows themselves
 * are the working copy: each flag is held as "Yes"/"No" cell text and the timing as one of two
 * labels. Editing rebuilds an item from a row's cells, passes it to
 * frmEditCustomStringReplacement, and writes the result back into the same cells. OK clears the
 * stored list and refills it from the rows, multiline entries first; Cancel leaves the stored list
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

class frmCustomStringReplacements : frmDorbevoStandardForm
{
	/// <summary>
	/// These labels are both what the Timing column shows and what is parsed back; any cell text
	/// other than TimingPostConversionText reads back as pre-conversion.
	/// </summary>
	private const string TimingPostConversionText = "Post-conversion";
	private const string TimingPreConversionText = "Pre-conversion";

	/// <summary>
	/// The order must match the column AddRange in InitializeComponent and the SubItems.Add order
	/// in addCustomStringReplacement; value 0 is the row's own Text, which is SubItems[0].
	/// </summary>
	private enum ReplacementsColumnsIndices
	{
		ActiveColumn,
		RegexColumn,
		FindTextColumn,
		ReplacementTextColumn,
		TimingColumn,
		MatchCaseColumn,
		MatchWholeWordColumn,
		MatchInCommentsColumn,
		MatchInStringLiteralsColumn
	} //ReplacementsColumnsIndices

	private readonly DorbevoListViewColumnSorter lsvReplacementsColumnSorter;

	/// <summary>
	/// Stays false until OnShown, so resizes raised before the form is first shown neither autosize
	/// columns nor repaint; OnLoad does the first autosize instead.
	/// </summary>
	private bool formVisible = false;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Button cmdEditCustomReplacement;
	private System.Windows.Forms.ListView lsvReplacements;
	private System.Windows.Forms.ColumnHeader ActiveColumn;
	private System.Windows.Forms.ColumnHeader RegexColumn;
	private System.Windows.Forms.ColumnHeader FindTextColumn;
	private System.Windows.Forms.ColumnHeader ReplacementTextColumn;
	private System.Windows.Forms.ColumnHeader TimingColumn;
	private System.Windows.Forms.ColumnHeader MatchCaseColumn;
	private System.Windows.Forms.ColumnHeader MatchWholeWordColumn;
	private System.Windows.Forms.ColumnHeader MatchInCommentsColumn;
	private System.Windows.Forms.ColumnHeader MatchInStringLiteralsColumn;
	private System.Windows.Forms.Button cmdDown;
	private System.Windows.Forms.Button cmdUp;
	private System.Windows.Forms.Button cmdDeleteCustomReplacement;
	private System.Windows.Forms.Button cmdAddCustomReplacement;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;

	public frmCustomStringReplacements()
	{
		InitializeComponent();

		this.Text = "Custom String Replacements";

		// Must come after InitializeComponent, because lsvReplacements is created there.
		lsvReplacementsColumnSorter = new DorbevoListViewColumnSorter(lsvReplacements, this);

		DorbevoFormSizingAndPositioning.restoreFormSizeAndPosition(this);

		// Rows start in stored order, so the list opens with the same order the replacements were
		// saved in.
		foreach (CustomStringReplacementItem customStringReplacement in StringReplacements.CustomReplacements)
			addCustomStringReplacement(customStringReplacement);

		// Nothing is selected yet, so Edit, Delete, Up and Down all start disabled.
		setEditDeleteCustomReplacementButtonsEnabledState();
		setMoveCustomReplacementButtonsEnabledState();
	} //constructor

	/// <summary>
	/// Appends one row at the end, with cells in ReplacementsColumnsIndices order; each flag
	/// becomes "Yes" or "No", which is read back by comparing against "Yes".
	/// </summary>
	private void addCustomStringReplacement(CustomStringReplacementItem customStringReplacement)
	{
		System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem();
		listViewItem.Text = (customStringReplacement.Active ? "Yes" : "No");
		listViewItem.SubItems.Add(customStringReplacement.IsRegex ? "Yes" : "No");
		listViewItem.SubItems.Add(customStringReplacement.FindText);
		listViewItem.SubItems.Add(customStringReplacement.ReplacementText);
		listViewItem.SubItems.Add(customStringReplacement.IsPostConversionRegex ? TimingPostConversionText : TimingPreConversionText);
		listViewItem.SubItems.Add(customStringReplacement.MatchCase ? "Yes" : "No");
		listViewItem.SubItems.Add(customStringReplacement.MatchWholeWord ? "Yes" : "No");
		listViewItem.SubItems.Add(customStringReplacement.MatchInComments ? "Yes" : "No");
		listViewItem.SubItems.Add(customStringReplacement.MatchInStringLiterals ? "Yes" : "No");

		lsvReplacements.Items.Add(listViewItem);
	} //addCustomStringReplacement

	private void setMoveCustomReplacementButtonsEnabledState()
	{
		// Up needs one selected row that is not the first, and Down needs one that is not the
		// last. With 3 rows and index 2 selected, Up is on and Down is off because 2 < 2 is false.
		cmdUp.Enabled = (lsvReplacements.SelectedItems.Count == 1 && lsvReplacements.SelectedItems[0].Index > 0);
		cmdDown.Enabled = (lsvReplacements.SelectedItems.Count == 1 && lsvReplacements.SelectedItems[0].Index < lsvReplacements.Items.Count - 1);
	} //setMoveCustomReplacementButtonsEnabledState

	private void cmdDown_Click(object sender, EventArgs e)
	{
		try
		{
			if (lsvReplacements.SelectedItems.Count == 1)
			{
				System.Windows.Forms.ListViewItem selectedListViewItem = lsvReplacements.SelectedItems[0];

				// The index is captured before RemoveAt, since the item's Index stops meaning its
				// old position once it leaves the list. Rows A,B,C with B at 1: remove gives A,C,
				// then insert at 2 gives A,C,B.
				int currentSelectedItemIndex = selectedListViewItem.Index;
				lsvReplacements.Items.RemoveAt(selectedListViewItem.Index); // removes the ListViewItem from the ListView
				lsvReplacements.Items.Insert(currentSelectedItemIndex + 1, selectedListViewItem); // insert the ListViewItem at its new position inside the ListView

				setMoveCustomReplacementButtonsEnabledState();
			}

		} //try
		catch (System.Exception)
		{
		} //catch
	} //cmdDown_Click

	private void cmdUp_Click(object sender, EventArgs e)
	{
		try
		{
			if (lsvReplacements.SelectedItems.Count == 1)
			{
				System.Windows.Forms.ListViewItem selectedListViewItem = lsvReplacements.SelectedItems[0];

				// Rows A,B,C with C at 2: remove gives A,B, then insert at 1 gives A,C,B. The
				// button state keeps the index above 0, so the insert position is never negative.
				int currentSelectedItemIndex = selectedListViewItem.Index;
				lsvReplacements.Items.RemoveAt(selectedListViewItem.Index); // removes the ListViewItem from the ListView
				lsvReplacements.Items.Insert(currentSelectedItemIndex - 1, selectedListViewItem); // insert the ListViewItem at its new position inside the ListView

				setMoveCustomReplacementButtonsEnabledState();
			}

		} //try
		catch (System.Exception)
		{
		} //catch
	} //cmdUp_Click

	private void setEditDeleteCustomReplacementButtonsEnabledState()
	{
		// Both actions work on exactly one row; MultiSelect is off, so the count is 0 or 1.
		cmdEditCustomReplacement.Enabled = (lsvReplacements.SelectedItems.Count == 1);
		cmdDeleteCustomReplacement.Enabled = (lsvReplacements.SelectedItems.Count == 1);
	} //setEditDeleteCustomReplacementButtonsEnabledState

	private void cmdAddCustomReplacement_Click(object sender, EventArgs e)
	{
		// The arguments follow the same order as the constructor call in
		// editCustomStringReplacement, so a new item starts with empty texts, active,
		// post-conversion, not regex and with every match option off.
		using (frmEditCustomStringReplacement frmEditCustomStringReplacement = new frmEditCustomStringReplacement(new CustomStringReplacementItem("", "", true, true, false, false, false, false, false)))
		{
			if (frmEditCustomStringReplacement.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				// The row is added only on OK; the stored list still isn't changed until this
				// form's own OK.
				addCustomStringReplacement(frmEditCustomStringReplacement.CurrentStringItem);
				setEditDeleteCustomReplacementButtonsEnabledState();
				setMoveCustomReplacementButtonsEnabledState();
			}
		} //using
	} //cmdAddCustomReplacement_Click

	private void cmdEditCustomReplacement_Click(object sender, EventArgs e)
	{
		editCustomStringReplacement();
	} //cmdEditCustomReplacement_Click

	/// <summary>
	/// Double-click and the Edit button share one path, so both honour the single-selection check.
	/// </summary>
	private void lsvReplacements_DoubleClick(object sender, EventArgs e)
	{
		editCustomStringReplacement();
	} //lsvReplacements_DoubleClick

	private void editCustomStringReplacement()
	{
		if (lsvReplacements.SelectedItems.Count == 1)
		{
			System.Windows.Forms.ListViewItem selectedListViewItem = lsvReplacements.SelectedItems[0];


			// The item is rebuilt from the row's cells rather than from StringReplacements,
			// because rows may have been added, edited or moved since the form opened. Note that
			// isRegex is the last constructor argument.
			string findText = selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.FindTextColumn].Text;
			string replacementText = selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.ReplacementTextColumn].Text;
			bool active = (selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.ActiveColumn].Text == "Yes");
			bool postConversion = (selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.TimingColumn].Text == TimingPostConversionText);
			bool matchCase = (selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.MatchCaseColumn].Text == "Yes");
			bool isRegex = (selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.RegexColumn].Text == "Yes");
			bool matchWholeWord = (selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.MatchWholeWordColumn].Text == "Yes");
			bool matchInComments = (selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.MatchInCommentsColumn].Text == "Yes");
			bool matchInStringLiterals = (selectedListViewItem.SubItems[(int)ReplacementsColumnsIndices.MatchInStringLiteralsColumn].Text == "Yes");

			CustomStringReplacementItem customStringReplacement = new CustomStringReplacementItem(findText, replacementText, active, postConversion, matchCase, matchWholeWord, matchInComments, matchInStringLiterals, isRegex);

			using (frmEditCustomStringReplacement frmEditCustomStringReplacement = new frmEditCustomStringReplacement(customStringReplacement))
			{
				if (frmEditCustomStringReplacement.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					customStringReplacement = frmEditCustomStringReplacement.CurrentStringItem;
					// The literal indices 1 to 8 equal the enum values; reordering columns means
					// changing this block as well as the enum.
					selectedListViewItem.Text = (customStringReplacement.Active ? "Yes" : "No");
					selectedListViewItem.SubItems[1].Text = (customStringReplacement.IsRegex ? "Yes" : "No");
					selectedListViewItem.SubItems[2].Text = customStringReplacement.FindText;
					selectedListViewItem.SubItems[3].Text = customStringReplacement.ReplacementText;
					selectedListViewItem.SubItems[4].Text = (customStringReplacement.IsPostConversionRegex ? TimingPostConversionText : TimingPreConversionText);
					selectedListViewItem.SubItems[5].Text = (customStringReplacement.MatchCase ? "Yes" : "No");
					selectedListViewItem.SubItems[6].Text = (customStringReplacement.MatchWholeWord ? "Yes" : "No");
					selectedListViewItem.SubItems[7].Text = (customStringReplacement.MatchInComments ? "Yes" : "No");
					selectedListViewItem.SubItems[8].Text = (customStringReplacement.MatchInStringLiterals ? "Yes" : "No");
				}
			} //using
		}
	} //editCustomStringReplacement

	private void cmdDeleteCustomReplacement_Click(object sender, EventArgs e)
	{
		if (lsvReplacements.SelectedItems.Count == 1)
		{
			// Only the row goes; button states are then recomputed from whatever selection
			// remains.
			lsvReplacements.SelectedItems[0].Remove();
			setEditDeleteCustomReplacementButtonsEnabledState();
			setMoveCustomReplacementButtonsEnabledState();
		}
	} //cmdDeleteCustomReplacement_Click

	/// <summary>
	/// Fires on selection and on deselection, so the buttons follow both.
	/// </summary>
	private void lsvReplacements_SelectedIndexChanged(object sender, EventArgs e)
	{
		setEditDeleteCustomReplacementButtonsEnabledState();
		setMoveCustomReplacementButtonsEnabledState();
	} //lsvReplacements_SelectedIndexChanged

	private void cmdOK_Click(object sender, EventArgs e)
	{
		// The stored list is replaced as a whole: cleared here, then rebuilt from every row,
		// whether active or not.
		StringReplacements.clearCustomReplacementsList();

		// multiline replacements are stored ahead of single-line ones
		foreach (string pass in new string[] { "multiline", "singleline" })
		{
			// Each pass scans all rows and keeps only its own kind, so order within each group is
			// preserved. Rows A (single-line), B (contains a newline), C (single-line) are stored
			// as B, A, C.
			for(int i = 0; i < lsvReplacements.Items.Count; i++)
			{
				System.Windows.Forms.ListViewItem currentListViewItem = lsvReplacements.Items[i];

				string findText = currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.FindTextColumn].Text;
				// Only "\n" in the find text marks an entry as multiline; the replacement text
				// plays no part.
				bool isMultiline = findText.IndexOf("\n", StringComparison.Ordinal) > -1;
				if (isMultiline && pass == "singleline")
					continue;
				if (!isMultiline && pass == "multiline")
					continue;

				string replacementText = currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.ReplacementTextColumn].Text;
				bool active = (currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.ActiveColumn].Text == "Yes");
				bool postConversion = (currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.TimingColumn].Text == TimingPostConversionText);
				bool matchCase = (currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.MatchCaseColumn].Text == "Yes");
				bool isRegex = (currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.RegexColumn].Text == "Yes");
				bool matchWholeWord = (currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.MatchWholeWordColumn].Text == "Yes");
				bool matchInComments = (currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.MatchInCommentsColumn].Text == "Yes");
				bool matchInStringLiterals = (currentListViewItem.SubItems[(int)ReplacementsColumnsIndices.MatchInStringLiteralsColumn].Text == "Yes");

				StringReplacements.addCustomReplacementsList(new CustomStringReplacementItem(findText, replacementText, active, postConversion, matchCase, matchWholeWord, matchInComments, matchInStringLiterals, isRegex));
			}
		}

		// Setting DialogResult lets the caller of ShowDialog see that the changes were accepted.
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	} //cmdOK_Click

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		// cmdCancel's DialogResult is Cancel, and since StringReplacements was never touched,
		// every change made in the list is dropped.
		this.Close();
	} //cmdCancel_Click

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);

		// Setting Cancel after opening help stops the form from entering its default help-cursor
		// mode.
		Upgrades_Utility.openHelp("custom-string-replacements");
		e.Cancel = true;
	} //OnHelpButtonClicked

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);

		// Runs on every close, OK or Cancel, pairing with restoreFormSizeAndPosition in the
		// constructor.
		DorbevoFormSizingAndPositioning.saveFormSizeAndPosition(this);
	} //OnFormClosing

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);

		this.formVisible = true;
	} //OnShown

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);

		if (this.formVisible)
		{
			// Guards against resizes that arrive before the constructor has assigned the sorter.
			if (lsvReplacementsColumnSorter != null)
				lsvReplacementsColumnSorter.autoSizeColumns();
			this.Invalidate();
		}
	} //OnResize

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		// This is the first column autosize, since OnResize skips its own until the form is shown.
		if (lsvReplacementsColumnSorter != null)
			lsvReplacementsColumnSorter.autoSizeColumns();
	} //OnLoad

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	} //Dispose

	/// <summary>
	/// Builds the controls. MultiSelect false keeps the selection count at 0 or 1, which every
	/// handler relies on. AcceptButton and CancelButton map Enter to OK and Escape to Cancel. The
	/// headers are non-clickable, and the column order here must match ReplacementsColumnsIndices.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.cmdEditCustomReplacement = new System.Windows.Forms.Button();
		this.lsvReplacements = new System.Windows.Forms.ListView();
		this.ActiveColumn = new System.Windows.Forms.ColumnHeader();
		this.RegexColumn = new System.Windows.Forms.ColumnHeader();
		this.FindTextColumn = new System.Windows.Forms.ColumnHeader();
		this.ReplacementTextColumn = new System.Windows.Forms.ColumnHeader();
		this.TimingColumn = new System.Windows.Forms.ColumnHeader();
		this.MatchCaseColumn = new System.Windows.Forms.ColumnHeader();
		this.MatchWholeWordColumn = new System.Windows.Forms.ColumnHeader();
		this.MatchInCommentsColumn = new System.Windows.Forms.ColumnHeader();
		this.MatchInStringLiteralsColumn = new System.Windows.Forms.ColumnHeader();
		this.cmdDown = new System.Windows.Forms.Button();
		this.cmdUp = new System.Windows.Forms.Button();
		this.cmdDeleteCustomReplacement = new System.Windows.Forms.Button();
		this.cmdAddCustomReplacement = new System.Windows.Forms.Button();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(630, 317);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 11;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdOK.Location = new System.Drawing.Point(535, 317);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(90, 32);
		this.cmdOK.TabIndex = 10;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		this.panel1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.cmdEditCustomReplacement);
		this.panel1.Controls.Add(this.lsvReplacements);
		this.panel1.Controls.Add(this.cmdDown);
		this.panel1.Controls.Add(this.cmdUp);
		this.panel1.Controls.Add(this.cmdDeleteCustomReplacement);
		this.panel1.Controls.Add(this.cmdAddCustomReplacement);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(705, 291);
		this.panel1.TabIndex = 0;
		// 
		// cmdEditCustomReplacement
		// 
		this.cmdEditCustomReplacement.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdEditCustomReplacement.Location = new System.Drawing.Point(106, 247);
		this.cmdEditCustomReplacement.Name = "cmdEditCustomReplacement";
		this.cmdEditCustomReplacement.Size = new System.Drawing.Size(90, 32);
		this.cmdEditCustomReplacement.TabIndex = 9;
		this.cmdEditCustomReplacement.Text = "&Edit...";
		this.cmdEditCustomReplacement.UseVisualStyleBackColor = true;
		this.cmdEditCustomReplacement.Click += new System.EventHandler(this.cmdEditCustomReplacement_Click);
		// 
		// lsvReplacements
		// 
		this.lsvReplacements.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.lsvReplacements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.lsvReplacements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ActiveColumn,
            this.RegexColumn,
            this.FindTextColumn,
            this.ReplacementTextColumn,
            this.TimingColumn,
            this.MatchCaseColumn,
            this.MatchWholeWordColumn,
            this.MatchInCommentsColumn,
            this.MatchInStringLiteralsColumn});
		this.lsvReplacements.FullRowSelect = true;
		this.lsvReplacements.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvReplacements.HideSelection = false;
		this.lsvReplacements.Location = new System.Drawing.Point(12, 12);
		this.lsvReplacements.MultiSelect = false;
		this.lsvReplacements.Name = "lsvReplacements";
		this.lsvReplacements.ShowItemToolTips = true;
		this.lsvReplacements.Size = new System.Drawing.Size(678, 225);
		this.lsvReplacements.TabIndex = 7;
		this.lsvReplacements.UseCompatibleStateImageBehavior = false;
		this.lsvReplacements.View = System.Windows.Forms.View.Details;
		this.lsvReplacements.SelectedIndexChanged += new System.EventHandler(this.lsvReplacements_SelectedIndexChanged);
		this.lsvReplacements.DoubleClick += new System.EventHandler(this.lsvReplacements_DoubleClick);
		// 
		// ActiveColumn
		// 
		this.ActiveColumn.Text = "Active";
		this.ActiveColumn.Width = 50;
		// 
		// RegexColumn
		// 
		this.RegexColumn.Text = "Regex";
		this.RegexColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		// 
		// FindTextColumn
		// 
		this.FindTextColumn.Text = "Find Term";
		this.FindTextColumn.Width = 150;
		// 
		// ReplacementTextColumn
		// 
		this.ReplacementTextColumn.Text = "Replacement Term";
		this.ReplacementTextColumn.Width = 150;
		// 
		// TimingColumn
		// 
		this.TimingColumn.Text = "Timing";
		this.TimingColumn.Width = 110;
		// 
		// MatchCaseColumn
		// 
		this.MatchCaseColumn.Text = "Match Case";
		this.MatchCaseColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.MatchCaseColumn.Width = 85;
		// 
		// MatchWholeWordColumn
		// 
		this.MatchWholeWordColumn.Text = "Match Whole Word";
		this.MatchWholeWordColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.MatchWholeWordColumn.Width = 130;
		// 
		// MatchInCommentsColumn
		// 
		this.MatchInCommentsColumn.Text = "Include Comments";
		this.MatchInCommentsColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.MatchInCommentsColumn.Width = 125;
		// 
		// MatchInStringLiteralsColumn
		// 
		this.MatchInStringLiteralsColumn.Text = "Include String Literals";
		this.MatchInStringLiteralsColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.MatchInStringLiteralsColumn.Width = 140;
		// 
		// cmdDown
		// 
		this.cmdDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdDown.Location = new System.Drawing.Point(570, 247);
		this.cmdDown.Name = "cmdDown";
		this.cmdDown.Size = new System.Drawing.Size(120, 32);
		this.cmdDown.TabIndex = 12;
		this.cmdDown.Text = "Move Do&wn";
		this.cmdDown.UseVisualStyleBackColor = true;
		this.cmdDown.Click += new System.EventHandler(this.cmdDown_Click);
		// 
		// cmdUp
		// 
		this.cmdUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdUp.Location = new System.Drawing.Point(445, 247);
		this.cmdUp.Name = "cmdUp";
		this.cmdUp.Size = new System.Drawing.Size(120, 32);
		this.cmdUp.TabIndex = 11;
		this.cmdUp.Text = "Move &Up";
		this.cmdUp.UseVisualStyleBackColor = true;
		this.cmdUp.Click += new System.EventHandler(this.cmdUp_Click);
		// 
		// cmdDeleteCustomReplacement
		// 
		this.cmdDeleteCustomReplacement.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdDeleteCustomReplacement.Location = new System.Drawing.Point(200, 247);
		this.cmdDeleteCustomReplacement.Name = "cmdDeleteCustomReplacement";
		this.cmdDeleteCustomReplacement.Size = new System.Drawing.Size(90, 32);
		this.cmdDeleteCustomReplacement.TabIndex = 10;
		this.cmdDeleteCustomReplacement.Text = "&Delete";
		this.cmdDeleteCustomReplacement.UseVisualStyleBackColor = true;
		this.cmdDeleteCustomReplacement.Click += new System.EventHandler(this.cmdDeleteCustomReplacement_Click);
		// 
		// cmdAddCustomReplacement
		// 
		this.cmdAddCustomReplacement.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdAddCustomReplacement.Location = new System.Drawing.Point(12, 247);
		this.cmdAddCustomReplacement.Name = "cmdAddCustomReplacement";
		this.cmdAddCustomReplacement.Size = new System.Drawing.Size(90, 32);
		this.cmdAddCustomReplacement.TabIndex = 8;
		this.cmdAddCustomReplacement.Text = "&Add...";
		this.cmdAddCustomReplacement.UseVisualStyleBackColor = true;
		this.cmdAddCustomReplacement.Click += new System.EventHandler(this.cmdAddCustomReplacement_Click);
		// 
		// frmCustomStringReplacements
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(734, 361);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(620, 300);
		this.Name = "frmCustomStringReplacements";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);

	} //InitializeComponent
} //frmCustomStringReplacements
