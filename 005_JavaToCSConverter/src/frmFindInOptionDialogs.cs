/*
 * Runs a search for a term across the option dialogs and lists the matching dialog names. It opens
 * the chosen dialog modally over the main form. Names of dialogs closed with OK are recorded in a
 * set, exposed as both OpenedDialogs and ChangedDialogs. Find is enabled only for non-blank text,
 * and Open only with exactly one selected row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal class frmFindInOptionDialogs : BaseForm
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

		// The column is sized to 90% of the list width, for example 449 gives 404.
		lsvOptionDialogs.Columns[0].Width = (int)(lsvOptionDialogs.Width * 0.9);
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

	/// <summary>
	/// Returns the same set instance as OpenedDialogs.
	/// </summary>
	public HashSet<string> ChangedDialogs => OpenedDialogs;

	private void cmdFind_Click(object sender, EventArgs e)
	{
		lsvOptionDialogs.Items.Clear();
		List<OptionDialogMatch> matches = OptionDialogSearch.FindDialogs(txtFind.Text);

		foreach (OptionDialogMatch match in matches)
		{
			ListViewItem item = new ListViewItem(match.DialogName);
			// The Tag carries the dialog index that CreateDialog needs. The list is sorted
			// ascending, so row order can differ from match order.
			item.Tag = match.DialogIndex;
			lsvOptionDialogs.Items.Add(item);
		}

		// The refilled list has no selection, so Open is disabled until a row is picked.
		cmdOpen.Enabled = false;

		if (matches.Count == 0)
		{
			MessageHelper.ShowInformation(this, "No results were found.");
		}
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
			int dialogIndex = (int)lsvOptionDialogs.SelectedItems[0].Tag;
			string dialogName = lsvOptionDialogs.SelectedItems[0].Text;
			using (Form dialog = OptionDialogSearch.CreateDialog(dialogName, dialogIndex))
			{
				// A null dialog does nothing. A name is recorded only on OK, and the set ignores
				// repeats.
				if (dialog != null && dialog.ShowDialog(FormManager.MainForm) == DialogResult.OK)
				{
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
		// Text made only of whitespace leaves Find disabled.
		cmdFind.Enabled = txtFind.Text.Trim().Length > 0;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.panel1 = new Panel();
		this.cmdFind = new Button();
		this.txtFind = new TextBox();
		this.label1 = new Label();
		this.cmdOpen = new Button();
		this.lsvOptionDialogs = new ListView();
		this.columnHeader1 = new ColumnHeader();
		this.lblOptionDialogs = new Label();
		this.cmdClose = new Button();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// panel1
		//
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.cmdFind);
		this.panel1.Controls.Add(this.txtFind);
		this.panel1.Controls.Add(this.label1);
		this.panel1.Controls.Add(this.cmdOpen);
		this.panel1.Controls.Add(this.lsvOptionDialogs);
		this.panel1.Controls.Add(this.lblOptionDialogs);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(475, 250);
		this.panel1.TabIndex = 0;
		//
		// cmdFind
		//
		this.cmdFind.Location = new Point(372, 10);
		this.cmdFind.Name = "cmdFind";
		this.cmdFind.Size = new Size(90, 32);
		this.cmdFind.TabIndex = 2;
		this.cmdFind.Text = "&Find";
		this.cmdFind.UseVisualStyleBackColor = true;
		this.cmdFind.Click += cmdFind_Click;
		//
		// txtFind
		//
		this.txtFind.Location = new Point(70, 12);
		this.txtFind.Name = "txtFind";
		this.txtFind.Size = new Size(296, 22);
		this.txtFind.TabIndex = 1;
		this.txtFind.TextChanged += txtFind_TextChanged;
		//
		// label1
		//
		this.label1.Location = new Point(12, 14);
		this.label1.Name = "label1";
		this.label1.Size = new Size(52, 20);
		this.label1.TabIndex = 0;
		this.label1.Text = "Find:";
		//
		// cmdOpen
		//
		this.cmdOpen.Location = new Point(12, 206);
		this.cmdOpen.Name = "cmdOpen";
		this.cmdOpen.Size = new Size(90, 32);
		this.cmdOpen.TabIndex = 5;
		this.cmdOpen.Text = "&Open...";
		this.cmdOpen.UseVisualStyleBackColor = true;
		this.cmdOpen.Click += cmdOpen_Click;
		//
		// lsvOptionDialogs
		//
		this.lsvOptionDialogs.Activation = ItemActivation.OneClick;
		this.lsvOptionDialogs.Columns.AddRange(new ColumnHeader[]{this.columnHeader1});
		this.lsvOptionDialogs.FullRowSelect = true;
		this.lsvOptionDialogs.HeaderStyle = ColumnHeaderStyle.None;
		this.lsvOptionDialogs.HideSelection = false;
		this.lsvOptionDialogs.Location = new Point(12, 79);
		this.lsvOptionDialogs.MultiSelect = false;
		this.lsvOptionDialogs.Name = "lsvOptionDialogs";
		this.lsvOptionDialogs.ShowItemToolTips = true;
		this.lsvOptionDialogs.Size = new Size(449, 121);
		this.lsvOptionDialogs.Sorting = SortOrder.Ascending;
		this.lsvOptionDialogs.TabIndex = 4;
		this.lsvOptionDialogs.UseCompatibleStateImageBehavior = false;
		this.lsvOptionDialogs.View = View.Details;
		this.lsvOptionDialogs.SelectedIndexChanged += lsvOptionDialogs_SelectedIndexChanged;
		this.lsvOptionDialogs.DoubleClick += lsvOptionDialogs_DoubleClick;
		//
		// columnHeader1
		//
		this.columnHeader1.Width = 400;
		//
		// lblOptionDialogs
		//
		this.lblOptionDialogs.Location = new Point(12, 54);
		this.lblOptionDialogs.Name = "lblOptionDialogs";
		this.lblOptionDialogs.Size = new Size(450, 20);
		this.lblOptionDialogs.TabIndex = 3;
		this.lblOptionDialogs.Text = "Search term is found on these option dialogs:";
		//
		// cmdClose
		//
		this.cmdClose.DialogResult = DialogResult.Cancel;
		this.cmdClose.Location = new Point(400, 276);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new Size(90, 32);
		this.cmdClose.TabIndex = 1;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += cmdClose_Click;
		//
		// frmFindInOptionDialogs
		//
		this.AutoScaleDimensions = new SizeF(120F, 120F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		this.ClientSize = new Size(504, 320);
		this.Controls.Add(this.cmdClose);
		this.Controls.Add(this.panel1);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new Size(501, 346);
		this.Name = "frmFindInOptionDialogs";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Find in Option Dialogs";
		this.AcceptButton = this.cmdFind;
		this.CancelButton = this.cmdClose;
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}
	#endregion
}
