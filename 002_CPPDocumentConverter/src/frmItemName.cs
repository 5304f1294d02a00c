/*
 * Prompts for one name and exposes it through Item. On OK the entry is trimmed and must be
 * non-empty, a valid identifier when isIdentifier is true, and absent from the caller's items
 * list; the first failed check shows an error and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class frmItemName : BaseForm
{
	public frmItemName(string title, string itemText, List<string> items, bool isIdentifier = true)
	{
		InitializeComponent();
		this.Text = title;
		this.lblItem.Text = itemText;
		// The caller's list is held by reference and only read, for the duplicate check.
		this.items = items;
		this.isIdentifier = isIdentifier;
	}

	public string Item
	{
		get {return itemField;}
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		// Cancel leaves Item empty; Item stays null if the form closes without either button.
		itemField = "";
		Close();
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		string item = txtItem.Text.Trim();

		if (item.Length == 0)
		{
			MessageBoxFx.ShowError(this, "You have not entered an item.");
			txtItem.Focus();
			return;
		}

		if (isIdentifier && !CSharpHelperFunctions.IsValidName(item))
		{
			MessageBoxFx.ShowError(this, "The item must be a valid identifier.");
			txtItem.Focus();
			return;
		}

		if (items.Contains(item))
		{
			MessageBoxFx.ShowError(this, "You have already entered an item with this name.");
			txtItem.Focus();
			return;
		}

		itemField = item;
		DialogResult = DialogResult.OK;
		Close();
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
		this.txtItem = new TextBox();
		this.lblItem = new Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(320, 105);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(100, 32);
		this.cmdCancel.TabIndex = 6;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new Point(215, 105);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(100, 32);
		this.cmdOK.TabIndex = 5;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.txtItem);
		this.panel1.Controls.Add(this.lblItem);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(405, 79);
		this.panel1.TabIndex = 0;
		// 
		// txtItem
		// 
		this.txtItem.Location = new Point(12, 37);
		this.txtItem.Name = "txtItem";
		this.txtItem.Size = new Size(379, 27);
		this.txtItem.TabIndex = 3;
		// 
		// lblItem
		// 
		this.lblItem.Location = new Point(12, 12);
		this.lblItem.Name = "lblItem";
		this.lblItem.Size = new Size(379, 20);
		this.lblItem.TabIndex = 2;
		this.lblItem.Text = "<set at runtime>";
		// 
		// frmItemName
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120f, 120f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(434, 149);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmItemName";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}

	private string itemField;
	private readonly List<string> items;
	private readonly bool isIdentifier;
	private Container components = null;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel1;
	private TextBox txtItem;
	private Label lblItem;
}
