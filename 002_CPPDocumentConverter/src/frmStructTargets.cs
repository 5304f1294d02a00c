/*
 * Edits the setting that lists C++ types to convert to C# structs. The constructor loads
 * Settings.TypesToConvertToStructs into the list view, Add and Delete change only the list view,
 * and OK writes every row back through Settings.SetTypesToConvertToStructs; Cancel closes without
 * saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmStructTargets : BaseForm
{
	public frmStructTargets()
	{
		InitializeComponent();
		
		Text = "C++ Types to Convert to C# Structs";
		
		foreach (string name in Settings.TypesToConvertToStructs)
		{
			var item = new ListViewItem(name);
			lsvClassesOrStructs.Items.Add(item);
		}
		
		cmdDeleteClassName.Enabled = false;
	}

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		HelpWindow.HelpAnchor("types-to-convert-to-structs");
		// Cancelling the event stops WinForms from entering its help-cursor mode once the help
		// page is shown.
		e.Cancel = true;
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		var classNames = new List<string>();
		// Names are saved in the list view's order, which its ascending Sorting keeps
		// alphabetical.
		for (int i = 0; i < lsvClassesOrStructs.Items.Count; i++)
		{
			classNames.Add(lsvClassesOrStructs.Items[i].Text);
		}

		Settings.SetTypesToConvertToStructs(classNames);

		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void cmdAddClassName_Click(object sender, EventArgs e)
	{
		// The current names let frmItemName reject a duplicate; its default isIdentifier also
		// requires a valid identifier.
		var items = new List<string>();
		foreach (ListViewItem item in lsvClassesOrStructs.Items)
		{
			items.Add(item.Text);
		}
		using (var frmAdd = new frmItemName("Add C++ Type to Convert to C# 'struct'", "Fully qualified type", items))
		{
			if (frmAdd.ShowDialog(this) == DialogResult.OK)
			{
				lsvClassesOrStructs.Items.Add(new ListViewItem(frmAdd.Item));
			}
		}
	}

	private void cmdDeleteClassName_Click(object sender, EventArgs e)
	{
		// MultiSelect is off, so at most one row is selected; the button is disabled again because
		// the selection is gone.
		if (lsvClassesOrStructs.SelectedItems.Count == 1)
		{
			lsvClassesOrStructs.Items.RemoveAt(lsvClassesOrStructs.SelectedIndices[0]);
			cmdDeleteClassName.Enabled = false;
		}
	}

	private void lsvClassesOrStructs_SelectedIndexChanged(object sender, EventArgs e)
	{
		cmdDeleteClassName.Enabled = lsvClassesOrStructs.SelectedItems.Count == 1;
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
		this.cmdDeleteClassName = new Button();
		this.cmdAddClassName = new Button();
		this.lblListViewTitle = new Label();
		this.lsvClassesOrStructs = new ListView();
		this.columnHeader1 = new ColumnHeader();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(515, 319);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(100, 32);
		this.cmdCancel.TabIndex = 11;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new Point(410, 319);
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
		this.panel1.Controls.Add(this.cmdDeleteClassName);
		this.panel1.Controls.Add(this.cmdAddClassName);
		this.panel1.Controls.Add(this.lblListViewTitle);
		this.panel1.Controls.Add(this.lsvClassesOrStructs);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(600, 293);
		this.panel1.TabIndex = 0;
		// 
		// cmdDeleteClassName
		// 
		this.cmdDeleteClassName.Location = new Point(116, 249);
		this.cmdDeleteClassName.Name = "cmdDeleteClassName";
		this.cmdDeleteClassName.Size = new Size(100, 32);
		this.cmdDeleteClassName.TabIndex = 8;
		this.cmdDeleteClassName.Text = "&Delete";
		this.cmdDeleteClassName.UseVisualStyleBackColor = true;
		this.cmdDeleteClassName.Click += new EventHandler(this.cmdDeleteClassName_Click);
		// 
		// cmdAddClassName
		// 
		this.cmdAddClassName.Location = new Point(12, 249);
		this.cmdAddClassName.Name = "cmdAddClassName";
		this.cmdAddClassName.Size = new Size(100, 32);
		this.cmdAddClassName.TabIndex = 7;
		this.cmdAddClassName.Text = "&Add...";
		this.cmdAddClassName.UseVisualStyleBackColor = true;
		this.cmdAddClassName.Click += new EventHandler(this.cmdAddClassName_Click);
		// 
		// lblListViewTitle
		// 
		this.lblListViewTitle.Location = new Point(12, 12);
		this.lblListViewTitle.Name = "lblListViewTitle";
		this.lblListViewTitle.Size = new Size(494, 20);
		this.lblListViewTitle.TabIndex = 5;
		this.lblListViewTitle.Text = "Full names of C++ types to convert to C# structs";
		// 
		// lsvClassesOrStructs
		// 
		this.lsvClassesOrStructs.Activation = ItemActivation.OneClick;
		this.lsvClassesOrStructs.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
		this.lsvClassesOrStructs.FullRowSelect = true;
		this.lsvClassesOrStructs.HeaderStyle = ColumnHeaderStyle.None;
		this.lsvClassesOrStructs.HideSelection = false;
		this.lsvClassesOrStructs.Location = new Point(12, 37);
		this.lsvClassesOrStructs.MultiSelect = false;
		this.lsvClassesOrStructs.Name = "lsvClassesOrStructs";
		this.lsvClassesOrStructs.ShowItemToolTips = true;
		this.lsvClassesOrStructs.Size = new Size(573, 206);
		this.lsvClassesOrStructs.Sorting = SortOrder.Ascending;
		this.lsvClassesOrStructs.TabIndex = 6;
		this.lsvClassesOrStructs.UseCompatibleStateImageBehavior = false;
		this.lsvClassesOrStructs.View = View.Details;
		this.lsvClassesOrStructs.SelectedIndexChanged += new EventHandler(this.lsvClassesOrStructs_SelectedIndexChanged);
		// 
		// columnHeader1
		// 
		this.columnHeader1.Text = "";
		this.columnHeader1.Width = 500;
		// 
		// frmStructTargets
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120f, 120f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(628, 363);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmStructTargets";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private IContainer components = null;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel1;
	private Button cmdDeleteClassName;
	private Button cmdAddClassName;
	private Label lblListViewTitle;
	private ListView lsvClassesOrStructs;
	private ColumnHeader columnHeader1;
}
