/*
 * Dialog that searches option dialogs for a term and lets the user open a match. cmdFind_Click
 * lists each result from _g4125.ElvaLin_g4161, showing its _g4123 and keeping _g4124 in the item
 * Tag. Opening a single selected item, by button or double-click, passes that text and tag to
 * _g4125._g4160 and shows the returned form. OpenedDialogs gathers the names of dialogs closed
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmFindInOptionDialogs : _g1149
{
	private System.ComponentModel.IContainer components;
	private Panel panel1;
	private Button cmdOpen;
	private ListView lsvOptionDialogs;
	private Label lblOptionDialogs;
	private Button cmdClose;
	private Button cmdFind;
	private TextBox txtFind;
	private Label label1;
	private ColumnHeader columnHeader1;
	private readonly HashSet<string> openedDialogs = new HashSet<string>();

	public frmFindInOptionDialogs()
	{
		InitializeComponent();

		// The first column takes 90% of the list width; for example, 449 pixels gives 404.
		lsvOptionDialogs.Columns[0].Width = (int)(lsvOptionDialogs.Width * 0.9);

		// Find is enabled by txtFind_TextChanged once the trimmed text is non-empty. Open is
		// enabled only while exactly one item is selected.
		cmdFind.Enabled = false;
		cmdOpen.Enabled = false;
	}

	public HashSet<string> OpenedDialogs
	{
		get
		{
			return openedDialogs;
		}
	}

	private void cmdFind_Click(object sender, EventArgs e)
	{
		lsvOptionDialogs.Items.Clear();

		var searchResults = _g4125.ElvaLin_g4161(txtFind.Text);

		foreach (_g4122 result in searchResults)
		{
			ListViewItem item = new ListViewItem(result._g4123);
			item.Tag = result._g4124;
			lsvOptionDialogs.Items.Add(item);
		}

		// The list was just refilled, so Open waits for a new selection.
		cmdOpen.Enabled = false;

		if (searchResults.Count == 0)
			_g4087._g4088(this, "No results were found.");
	}

	private void lsvOptionDialogs_SelectedIndexChanged(object sender, EventArgs e)
	{
		cmdOpen.Enabled = lsvOptionDialogs.SelectedItems.Count == 1;
	}

	private void cmdOpen_Click(object sender, EventArgs e)
	{
		OpenSelectedDialog();
	}

	private void lsvOptionDialogs_DoubleClick(object sender, EventArgs e)
	{
		OpenSelectedDialog();
	}

	private void OpenSelectedDialog()
	{
		if (lsvOptionDialogs.SelectedItems.Count == 1)
		{
			// The Tag was set from result._g4124 in cmdFind_Click. A null form is skipped, and the
			// using block disposes the form after it closes.
			int dialogIndex = (int)lsvOptionDialogs.SelectedItems[0].Tag;
			string dialogName = lsvOptionDialogs.SelectedItems[0].Text;
			using (Form optionDialogForm = _g4125._g4160(dialogName, dialogIndex))
			{
				if (optionDialogForm != null)
				{
					// Being a HashSet, a dialog accepted several times is recorded once.
					if (optionDialogForm.ShowDialog(_g4063._g4067) == DialogResult.OK)
						openedDialogs.Add(dialogName);
				}
			}
		}
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void txtFind_TextChanged(object sender, EventArgs e)
	{
		cmdFind.Enabled = txtFind.Text.Trim().Length > 0;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		panel1 = new System.Windows.Forms.Panel();
		cmdFind = new System.Windows.Forms.Button();
		txtFind = new System.Windows.Forms.TextBox();
		label1 = new System.Windows.Forms.Label();
		cmdOpen = new System.Windows.Forms.Button();
		lsvOptionDialogs = new System.Windows.Forms.ListView();
		columnHeader1 = new System.Windows.Forms.ColumnHeader();
		lblOptionDialogs = new System.Windows.Forms.Label();
		cmdClose = new System.Windows.Forms.Button();
		panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// panel1
		//
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(cmdFind);
		panel1.Controls.Add(txtFind);
		panel1.Controls.Add(label1);
		panel1.Controls.Add(cmdOpen);
		panel1.Controls.Add(lsvOptionDialogs);
		panel1.Controls.Add(lblOptionDialogs);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(475, 250);
		panel1.TabIndex = 0;
		//
		// cmdFind
		//
		cmdFind.Location = new System.Drawing.Point(362, 10);
		cmdFind.Name = "cmdFind";
		cmdFind.Size = new System.Drawing.Size(100, 32);
		cmdFind.TabIndex = 2;
		cmdFind.Text = "&Find";
		cmdFind.UseVisualStyleBackColor = true;
		cmdFind.Click += new System.EventHandler(cmdFind_Click);
		//
		// txtFind
		//
		txtFind.Location = new System.Drawing.Point(70, 12);
		txtFind.Name = "txtFind";
		txtFind.Size = new System.Drawing.Size(286, 27);
		txtFind.TabIndex = 1;
		txtFind.TextChanged += new System.EventHandler(txtFind_TextChanged);
		//
		// label1
		//
		label1.Location = new System.Drawing.Point(12, 14);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(52, 20);
		label1.TabIndex = 0;
		label1.Text = "Find";
		//
		// cmdOpen
		//
		cmdOpen.Location = new System.Drawing.Point(12, 206);
		cmdOpen.Name = "cmdOpen";
		cmdOpen.Size = new System.Drawing.Size(100, 32);
		cmdOpen.TabIndex = 5;
		cmdOpen.Text = "&Open...";
		cmdOpen.UseVisualStyleBackColor = true;
		cmdOpen.Click += new System.EventHandler(cmdOpen_Click);
		//
		// lsvOptionDialogs
		//
		lsvOptionDialogs.Activation = System.Windows.Forms.ItemActivation.OneClick;
		lsvOptionDialogs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
		lsvOptionDialogs.FullRowSelect = true;
		lsvOptionDialogs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		lsvOptionDialogs.Location = new System.Drawing.Point(12, 79);
		lsvOptionDialogs.MultiSelect = false;
		lsvOptionDialogs.Name = "lsvOptionDialogs";
		lsvOptionDialogs.ShowItemToolTips = true;
		lsvOptionDialogs.Size = new System.Drawing.Size(449, 121);
		lsvOptionDialogs.Sorting = System.Windows.Forms.SortOrder.Ascending;
		lsvOptionDialogs.TabIndex = 4;
		lsvOptionDialogs.UseCompatibleStateImageBehavior = false;
		lsvOptionDialogs.View = System.Windows.Forms.View.Details;
		lsvOptionDialogs.SelectedIndexChanged += new System.EventHandler(lsvOptionDialogs_SelectedIndexChanged);
		lsvOptionDialogs.DoubleClick += new System.EventHandler(lsvOptionDialogs_DoubleClick);
		//
		// columnHeader1
		//
		columnHeader1.Width = 400;
		//
		// lblOptionDialogs
		//
		lblOptionDialogs.Location = new System.Drawing.Point(12, 54);
		lblOptionDialogs.Name = "lblOptionDialogs";
		lblOptionDialogs.Size = new System.Drawing.Size(450, 20);
		lblOptionDialogs.TabIndex = 3;
		lblOptionDialogs.Text = "Search term is found on these option dialogs";
		//
		// cmdClose
		//
		cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdClose.Location = new System.Drawing.Point(390, 276);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new System.Drawing.Size(100, 32);
		cmdClose.TabIndex = 1;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new System.EventHandler(cmdClose_Click);
		//
		// frmFindInOptionDialogs
		//
		this.AcceptButton = cmdFind;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = cmdClose;
		this.ClientSize = new System.Drawing.Size(504, 320);
		this.Controls.Add(cmdClose);
		this.Controls.Add(panel1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(501, 346);
		this.Name = "frmFindInOptionDialogs";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Find in Option Dialogs";
		panel1.ResumeLayout(false);
		panel1.PerformLayout();
		this.ResumeLayout(false);
	}
}
