/*
 * Dialog that asks for one new item name and validates it before accepting it. OK trims the input
 * and rejects, in order: empty text, a non-identifier when requireIdentifier is set (checked by
 * _g3047._g3052), and a name already in existingItems. Each rejection shows a message and
 * refocuses the text box. Only a name that passes sets ItemName and DialogResult.OK; Cancel sets
 * ItemName to "".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmItemName : _g1149
{
	private string itemName;
	private readonly List<string> existingItems;
	private readonly bool requireIdentifier;
	private System.ComponentModel.Container components;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel1;
	private TextBox txtItem;
	private Label lblItem;

	public frmItemName(string title, string label, List<string> existingItems, bool requireIdentifier = true)
	{
		InitializeComponent();

		Text = title;
		lblItem.Text = label;
		this.existingItems = existingItems;
		this.requireIdentifier = requireIdentifier;
	}

	public string ItemName
	{
		get
		{
			return itemName;
		}
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		itemName = "";
		Close();
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		string item = txtItem.Text.Trim();

		if (item.Length == 0)
		{
			_g4087._g4088(this, "You have not entered an item.");
			txtItem.Focus();
			return;
		}
		if (requireIdentifier && !_g3047._g3052(item))
		{
			_g4087._g4088(this, "The item must be a valid identifier.");
			txtItem.Focus();
			return;
		}
		// List.Contains uses default string equality, so "Foo" and "foo" count as different items.
		if (existingItems.Contains(item))
		{
			_g4087._g4088(this, "You have already entered an item with this name.");
			txtItem.Focus();
			return;
		}

		itemName = item;
		DialogResult = DialogResult.OK;
		Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		panel1 = new System.Windows.Forms.Panel();
		txtItem = new System.Windows.Forms.TextBox();
		lblItem = new System.Windows.Forms.Label();
		panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(320, 105);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 6;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
		//
		// cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(215, 105);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 5;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new System.EventHandler(cmdOK_Click);
		//
		// panel1
		//
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(txtItem);
		panel1.Controls.Add(lblItem);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(405, 79);
		panel1.TabIndex = 0;
		//
		// txtItem
		//
		txtItem.Location = new System.Drawing.Point(12, 37);
		txtItem.Name = "txtItem";
		txtItem.Size = new System.Drawing.Size(379, 27);
		txtItem.TabIndex = 3;
		//
		// lblItem
		//
		lblItem.Location = new System.Drawing.Point(12, 12);
		lblItem.Name = "lblItem";
		lblItem.Size = new System.Drawing.Size(379, 20);
		lblItem.TabIndex = 2;
		lblItem.Text = "<set at runtime>";
		//
		// frmItemName
		//
		this.AcceptButton = cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = cmdCancel;
		this.ClientSize = new System.Drawing.Size(434, 149);
		this.Controls.Add(panel1);
		this.Controls.Add(cmdOK);
		this.Controls.Add(cmdCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmItemName";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		panel1.PerformLayout();
		this.ResumeLayout(false);
	}
}
