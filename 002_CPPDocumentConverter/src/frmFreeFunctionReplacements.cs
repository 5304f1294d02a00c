/*
 * Shows the free-function replacement rules from user settings in a list view, lets the user add,
 * edit and delete them, and writes the list back to settings only when OK is clicked.
 * mReplacements holds the rule objects, and each list row's Tag holds the same object, so delete
 * and edit find their rule through the selected row. Adding and editing go through the
 * frmFFRreEditing dialog. An edit replaces the old rule with the one that dialog returns, in both
 * the list and the view. A LayoutManager re-lays the list view on load and on every resize after
 * the form is first shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

class frmFreeFunctionReplacements : Form
{
	public frmFreeFunctionReplacements()
	{
		InitializeComponent();
		Text = "Library Free Function Replacements";
		cmdCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
		cmdOK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
		panel1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
		label1.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
		lsvFunctionReplacements.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
		cmdDeleteFunctionReplacement.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
		cmdEditFunctionReplacement.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
		cmdAddFunctionReplacement.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;

		// UpdateLayout is called from OnLoad and, once the form has been shown, from OnResize.
		mLayoutManager = new LayoutManager(lsvFunctionReplacements, this);

		ApplyCurrentTheme.ApplyThemeColors(this);

		// This replaces the empty list from the field initializer. PopulateReplacements displays
		// it, and cmdOK_Click passes it to SetFreeFunctionReplacements.
		mReplacements = UserSettings.FreeFunctionReplacements;

		PopulateReplacements();
	}

	private void PopulateReplacements()
	{
		foreach (var replacement in mReplacements)
		{
			AddReplacementToList(replacement);
		}

		// Nothing is selected yet, so Edit and Delete start out disabled.
		AdjustDeletionEditingButtonsStatus();
	}

	private void cmdAdd_Click(object sender, EventArgs e)
	{
		// On Cancel nothing is added; only an OK result changes the view and the list.
		using (frmFFRreEditing frmEditing = new frmFFRreEditing(mReplacements))
		{
			if (frmEditing.ShowDialog(this) == DialogResult.OK)
			{
				FreeFunctionReplacement replacementToAdd = frmEditing.Replacement;
				// The row and the list entry are the same object, which keeps Tag lookups and
				// mReplacements in step.
				AddReplacementToList(replacementToAdd);
				mReplacements.Add(replacementToAdd);

				AdjustDeletionEditingButtonsStatus();
			}
		}
	}

	private void AddReplacementToList(FreeFunctionReplacement replacementToAdd)
	{
		// Subitems are added in the column order set in InitializeComponent: name, namespace,
		// minimum, maximum, type, member, static class, argument index.
		ListViewItem listViewItem = new ListViewItem(replacementToAdd.NameOfFunctionToReplace);

		listViewItem.SubItems.Add(replacementToAdd.NameSpaceOfFunctionToReplace);

		listViewItem.SubItems.Add(replacementToAdd.MinimumArguments.ToString());
		listViewItem.SubItems.Add(replacementToAdd.MaximumArguments.ToString());

		string replacementType;
		// Two flags choose one of four labels. For example, true and false gives "Instance
		// property", and false and false gives "Static property".
		if (replacementToAdd.MakeReplacementMethodInArgumentAtIndex)
		{
			if (replacementToAdd.ReplacementMethodIsInstanceMethodInFirstArgBecomesClassVariable)
				replacementType = "Instance method";
			else
				replacementType = "Instance property";
		}
		else
		{
			if (replacementToAdd.ReplacementMethodIsInstanceMethodInFirstArgBecomesClassVariable)
				replacementType = "Static method";
			else
				replacementType = "Static property";
		}
		listViewItem.SubItems.Add(replacementType);

		listViewItem.SubItems.Add(replacementToAdd.NameOfReplacementMethodOrProperty);

		// Only one of the last two columns applies. Instance kinds show the argument index, static
		// kinds show the class name, and the other column reads "Not applicable".
		if (replacementToAdd.MakeReplacementMethodInArgumentAtIndex)
		{
			listViewItem.SubItems.Add("Not applicable");
			listViewItem.SubItems.Add(replacementToAdd.ArgIndexToUseAsInstance.ToString());
		}
		else
		{
			listViewItem.SubItems.Add(replacementToAdd.NameOfClassToInvokeStaticMemberUponIfReplacementIsStatic);
			listViewItem.SubItems.Add("Not applicable");
		}

		// Delete and edit read this Tag to get back the rule that the row shows.
		listViewItem.Tag = replacementToAdd;

		// The list view sorts ascending, so the row is placed by its function-name text rather
		// than at the end.
		lsvFunctionReplacements.Items.Add(listViewItem);
	}

	private void cmdDelete_Click(object sender, EventArgs e)
	{
		// MultiSelect is off, so index 0 is the only selected row.
		if (lsvFunctionReplacements.SelectedItems.Count > 0)
		{
			// Rows are matched back to rules through the rule stored in each row's Tag by
			// AddReplacementToList.
			mReplacements.Remove((FreeFunctionReplacement)lsvFunctionReplacements.SelectedItems[0].Tag);
			lsvFunctionReplacements.SelectedItems[0].Remove();

			AdjustDeletionEditingButtonsStatus();
		}
	}

	/// <summary>
	/// Called after every change to the selection or to the rows.
	/// </summary>
	private void AdjustDeletionEditingButtonsStatus()
	{
		// Only enable the edit and delete buttons when there's an item selected
		bool isEnabledBool = lsvFunctionReplacements.SelectedItems.Count == 1;

		cmdEditFunctionReplacement.Enabled = isEnabledBool;
		cmdDeleteFunctionReplacement.Enabled = isEnabledBool;
	}

	private void EditListedReplacement()
	{
		// Check if an item is selected
		if (lsvFunctionReplacements.SelectedItems.Count > 0)
		{
			// The rule shown in the selected row is stored in the row's Tag.
			FreeFunctionReplacement replacementToEdit = (FreeFunctionReplacement)lsvFunctionReplacements.SelectedItems[0].Tag;

			// The dialog receives the original rule and the whole list, and hands back its result
			// through Replacement.
			using (frmFFRreEditing frmEditing = new frmFFRreEditing(replacementToEdit, mReplacements))
			{
				if (frmEditing.ShowDialog(this) == DialogResult.OK)
				{
					// Remove from saved list and from listview control instance
					mReplacements.Remove(replacementToEdit);
					lsvFunctionReplacements.SelectedItems[0].Remove();

					// The new to-be-potentially-saved values may be the same as the just-removed original values, so
					// it's important that the above removal occrred before making this call.
					// NOTE: Removing then ADDING to BOTH the list and to the listview control is a valid technique,
					// because we do NOT want to update all the properties on the original instance:  if the user
					// cancels the editing, the original instance should be LEFT UNCHANGED.  On the other hand, if the user
					// clicks OK to commit the edit, the new instance returned has had all its properties updated.
					FreeFunctionReplacement replacementToAdd = frmEditing.Replacement;
					AddReplacementToList(replacementToAdd);
					mReplacements.Add(replacementToAdd);
				}
			}
		}
	}

	/// <summary>
	/// This is the only place the edited rules are written to settings.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e)
	{
		UserSettings.SetFreeFunctionReplacements(mReplacements);

		DialogResult = DialogResult.OK;
		Close();
	}

	/// <summary>
	/// The button's DialogResult is Cancel, so the form closes with that result and settings are
	/// not written.
	/// </summary>
	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		Shared.ShowHelp("free-function-replacements");
		// Setting Cancel stops the form from entering its click-for-help mode after the topic has
		// been shown.
		e.Cancel = true;
	}

	private void cmdEdit_Click(object sender, EventArgs e)
	{
		EditListedReplacement();
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);
		// The window location is saved on every close, whether by OK or Cancel.
		ApplyCurrentTheme.SaveWindowLocation(this);
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Setting this flag lets OnResize start updating the layout.
		mHaveShown = true;
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);

		// Avoid calls to OnResize() that occur before the OnShown() occurs
		if (mHaveShown)
		{
			if (mLayoutManager != null)
			{
				mLayoutManager.UpdateLayout();
			}
			// Repaints the form after the columns have been re-laid.
			Invalidate();
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		// Give the list view balanced columns
		if (mLayoutManager != null)
		{
			// Sets the first column widths, because OnResize does nothing until the form has been
			// shown.
			mLayoutManager.UpdateLayout();
		}
	}

	//////////////////////// Variables ////////////////////////

	private LayoutManager mLayoutManager;
	private List<FreeFunctionReplacement> mReplacements = new List<FreeFunctionReplacement>();
	/// <summary>
	/// Stays false until OnShown runs.
	/// </summary>
	private bool mHaveShown;

	private void lsvFunctionReplacements_SelectedIndexChanged(object sender, EventArgs e)
	{
		AdjustDeletionEditingButtonsStatus();
	}

	private void lsvFunctionReplacements_DoubleClick(object sender, EventArgs e)
	{
		// The edit button is enabled only when exactly one row is selected, so a double-click
		// elsewhere does nothing.
		if (cmdEditFunctionReplacement.Enabled)
		{
			EditListedReplacement();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private System.ComponentModel.IContainer components;
	internal System.Windows.Forms.Button cmdCancel;
	internal System.Windows.Forms.Button cmdOK;
	internal System.Windows.Forms.Panel panel1;
	internal System.Windows.Forms.ListView lsvFunctionReplacements;
	internal System.Windows.Forms.ColumnHeader columnHeader1;
	internal System.Windows.Forms.ColumnHeader columnHeader2;
	internal System.Windows.Forms.ColumnHeader columnHeader4;
	internal System.Windows.Forms.ColumnHeader columnHeader5;
	internal System.Windows.Forms.ColumnHeader columnHeader6;
	internal System.Windows.Forms.ColumnHeader columnHeader7;
	internal System.Windows.Forms.ColumnHeader columnHeader8;
	internal System.Windows.Forms.Button cmdDeleteFunctionReplacement;
	internal System.Windows.Forms.Button cmdEditFunctionReplacement;
	internal System.Windows.Forms.Button cmdAddFunctionReplacement;
	internal System.Windows.Forms.ColumnHeader columnHeader3;
	internal System.Windows.Forms.Label label1;
	//NOTE: Required by the Windows Form Designer
	private void InitializeComponent()
	{
		cmdCancel = new Button();
		cmdOK = new Button();
		panel1 = new Panel();
		label1 = new Label();
		lsvFunctionReplacements = new ListView();
		columnHeader1 = new ColumnHeader
			();
		columnHeader3 = new ColumnHeader
			();
		columnHeader2 = new ColumnHeader
			();
		columnHeader4 = new ColumnHeader
			();
		columnHeader5 = new ColumnHeader
			();
		columnHeader6 = new ColumnHeader
			();
		columnHeader7 = new ColumnHeader
			();
		columnHeader8 = new ColumnHeader
			();
		cmdDeleteFunctionReplacement = new Button();
		cmdEditFunctionReplacement = new Button();
		cmdAddFunctionReplacement = new Button();
		panel1.SuspendLayout();
		SuspendLayout();
		//
		//cmdCancel
		//
		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(756, 358);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 8;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new EventHandler(cmdCancel_Click);
		//
		//cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(651, 358);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 7;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new EventHandler(cmdOK_Click);
		//
		//panel1
		//
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = BorderStyle.FixedSingle;
		panel1.Controls.Add(label1);
		panel1.Controls.Add(lsvFunctionReplacements);
		panel1.Controls.Add(cmdDeleteFunctionReplacement);
		panel1.Controls.Add(cmdEditFunctionReplacement);
		panel1.Controls.Add(cmdAddFunctionReplacement);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(841, 332);
		panel1.TabIndex = 0;
		//
		//label1
		//
		label1.Location = new System.Drawing.Point(328, 296);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(508, 20);
		label1.TabIndex = 9;
		label1.Text = "Note: A \"free function\" doesn't belong to a class or struct.";
		//
		//lsvFunctionReplacements
		//
		lsvFunctionReplacements.Columns.AddRange(new ColumnHeader[] {columnHeader1, columnHeader3, 
		columnHeader2, columnHeader4, columnHeader5, columnHeader6, columnHeader7, columnHeader8});
		lsvFunctionReplacements.FullRowSelect = true;
		lsvFunctionReplacements.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		lsvFunctionReplacements.HideSelection = false;
		lsvFunctionReplacements.Location = new System.Drawing.Point(12, 12);
		lsvFunctionReplacements.MultiSelect = false;
		lsvFunctionReplacements.Name = "lsvFunctionReplacements";
		lsvFunctionReplacements.Size = new System.Drawing.Size(814, 268);
		lsvFunctionReplacements.Sorting = SortOrder.Ascending;
		lsvFunctionReplacements.TabIndex = 5;
		lsvFunctionReplacements.UseCompatibleStateImageBehavior = false;
		lsvFunctionReplacements.View = View.Details;
		lsvFunctionReplacements.SelectedIndexChanged += new EventHandler(lsvFunctionReplacements_SelectedIndexChanged);
		lsvFunctionReplacements.DoubleClick += new EventHandler(lsvFunctionReplacements_DoubleClick);
		//
		//columnHeader1
		//
		columnHeader1.Text = "Function to Replace";
		columnHeader1.Width = 150;
		//
		//columnHeader3
		//
		columnHeader3.Text = "Function Namespace";
		columnHeader3.Width = 150;
		//
		//columnHeader2
		//
		columnHeader2.Text = "Minimum Arguments";
		columnHeader2.Width = 140;
		//
		//columnHeader4
		//
		columnHeader4.Text = "Maximum Arguments";
		columnHeader4.Width = 140;
		//
		//columnHeader5
		//
		columnHeader5.Text = "Replacement Type";
		columnHeader5.Width = 135;
		//
		//columnHeader6
		//
		columnHeader6.Text = "Replacement Member";
		columnHeader6.Width = 150;
		//
		//columnHeader7
		//
		columnHeader7.Text = "Static Member Class";
		columnHeader7.Width = 170;
		//
		//columnHeader8
		//
		columnHeader8.Text = "Argument Becoming Instance Variable";
		columnHeader8.Width = 250;
		//
		//cmdDeleteFunctionReplacement
		//
		cmdDeleteFunctionReplacement.Location = new System.Drawing.Point(220, 288);
		cmdDeleteFunctionReplacement.Name = "cmdDeleteFunctionReplacement";
		cmdDeleteFunctionReplacement.Size = new System.Drawing.Size(100, 32);
		cmdDeleteFunctionReplacement.TabIndex = 8;
		cmdDeleteFunctionReplacement.Text = "&Delete";
		cmdDeleteFunctionReplacement.UseVisualStyleBackColor = true;
		cmdDeleteFunctionReplacement.Click += new EventHandler(cmdDelete_Click);
		//
		//cmdEditFunctionReplacement
		//
		cmdEditFunctionReplacement.Location = new System.Drawing.Point(116, 288);
		cmdEditFunctionReplacement.Name = "cmdEditFunctionReplacement";
		cmdEditFunctionReplacement.Size = new System.Drawing.Size(100, 32);
		cmdEditFunctionReplacement.TabIndex = 7;
		cmdEditFunctionReplacement.Text = "&Edit...";
		cmdEditFunctionReplacement.UseVisualStyleBackColor = true;
		cmdEditFunctionReplacement.Click += new EventHandler(cmdEdit_Click);
		//
		//cmdAddFunctionReplacement
		//
		cmdAddFunctionReplacement.Location = new System.Drawing.Point(12, 288);
		cmdAddFunctionReplacement.Name = "cmdAddFunctionReplacement";
		cmdAddFunctionReplacement.Size = new System.Drawing.Size(100, 32);
		cmdAddFunctionReplacement.TabIndex = 6;
		cmdAddFunctionReplacement.Text = "&Add...";
		cmdAddFunctionReplacement.UseVisualStyleBackColor = true;
		cmdAddFunctionReplacement.Click += new EventHandler(cmdAdd_Click);
		//
		//frmFreeFunctionReplacements
		//
		AcceptButton = cmdOK;
		AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		AutoScaleMode = AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(870, 404);
		Controls.Add(panel1);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size(800, 300);
		Name = "frmFreeFunctionReplacements";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		ResumeLayout(false);
	}
}
