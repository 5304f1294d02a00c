/*
 * A modal dialog that edits two header lists. One is a checklist of standard includes, and the
 * other is a user list of additional header names. The constructor fills them from
 * IdentifierHelper and WelvaRex. Add and Delete change only the list view until OK is pressed. On
 * OK the unchecked defaults are stored first, then each additional name is checked and the list is
 * stored. Cancel closes the dialog without storing either list.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;

internal class frmSystemHeaders : DorbevoCopyrightForm
{
	public frmSystemHeaders()
	{

		InitializeComponent();
		this.Text = "System Headers";

		foreach (string i in IdentifierHelper.StandardIncludes)
		{
			// An item starts checked unless IsSystemHeaderException reports it, and cmdOK_Click
			// later collects the unchecked items.
			DefaultHeaders.Items.Add(i, !IdentifierHelper.IsSystemHeaderException(i));
		}
		DefaultHeaders.Sorted = true;

		// The single column takes 95% of the list width, truncated to an int: 279 * .95 = 265.05
		// gives 265.
		lsvAdditionalHeaders.Columns[0].Width = (int) (lsvAdditionalHeaders.Width * .95);

		foreach (string h in WelvaRex.AddedSystemHeaders)
		{
			ListViewItem item = new ListViewItem(h);
			lsvAdditionalHeaders.Items.Add(item);
		}

		// Nothing is selected yet, so Delete starts disabled; the selection handler enables it
		// later.
		cmdDelete.Enabled = false;
	}

	private void cmdAdd_Click(object sender, EventArgs e)
	{
		List<string> existingItems = new List<string>();
		foreach (ListViewItem item in lsvAdditionalHeaders.Items)
		{
			existingItems.Add(item.Text);
		}

		// The current names go to frmItemName with the caption and label, and the entered item is
		// added only when that dialog returns OK.
		using (frmItemName dlg = new frmItemName("Add System Header", "System header", existingItems, false))
		{
			DialogResult result = dlg.ShowDialog(this);

			if (result == DialogResult.OK)
			{
				lsvAdditionalHeaders.Items.Add(new ListViewItem(dlg.Item));
			}
		}
	}

	private void cmdDelete_Click(object sender, EventArgs e)
	{
		// MultiSelect is false, so at most one item can be selected; this check covers the case
		// where nothing is selected.
		if (lsvAdditionalHeaders.SelectedItems.Count == 1)
		{
			lsvAdditionalHeaders.Items.RemoveAt(lsvAdditionalHeaders.SelectedIndices[0]);
			cmdDelete.Enabled = false;
		}
	}

	private void lsvAdditionalHeaders_SelectedIndexChanged(object sender, EventArgs e)
	{
		cmdDelete.Enabled = (lsvAdditionalHeaders.SelectedItems.Count == 1);
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		List<string> uncheckedHeaders = new List<string>();
		// Unchecked items are found by testing each one against CheckedItems. They are stored
		// before the additional names are checked, so an early return below keeps this change
		// while the additional list stays unsaved and the dialog stays open.
		foreach (object item in DefaultHeaders.Items)
		{
			if (!DefaultHeaders.CheckedItems.Contains(item))
			{
				uncheckedHeaders.Add(item.ToString());
			}
		}
		WelvaRex.SetSystemHeaders(uncheckedHeaders);

		List<string> newItems = new List<string>();
		for (int i = 0; i < lsvAdditionalHeaders.Items.Count; i++)
		{
			string headerName = lsvAdditionalHeaders.Items[i].Text;
			// Empty names are skipped without a message.
			if (headerName.Length > 0)
			{
				// The first name that is rejected shows a message and returns, leaving the dialog
				// open with the user's edits in place.
				if (IdentifierHelper.IsStandardInclude(headerName))
				{
					MsgBox.ShowInformation(this, "The item '" + headerName + "' is already in the 'Default system headers' list.");
					return;
				}

				// A name that is not an identifier passes only as an identifier followed by one
				// trailing asterisk; for example "foo*" is checked as "foo". A lone "*" falls to
				// the else branch because its length is not greater than 1.
				if (! StringUtils.IsIdentifier(headerName))
				{
					if (headerName.EndsWith("*") && headerName.Length > 1)
					{
						if (! StringUtils.IsIdentifier((headerName.Substring(0, headerName.Length - 1))))
						{
							MsgBox.ShowInformation(this, "The item '" + headerName + "' does not look like a header name.");
							return;
						}
					}
					else
					{
						MsgBox.ShowInformation(this, "The item '" + headerName + "' does not look like a header name.");
						return;
					}
				}
				newItems.Add(headerName);
			}
		}
		WelvaRex.SetAddedSystemHeaders(newItems);

		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		Common.ShowHelp("system-headers");
		// Setting Cancel suppresses the form's standard help-button handling once the help topic
		// has been shown.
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


	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Button cmdDelete;
	private System.Windows.Forms.Button cmdAdd;
	private System.Windows.Forms.ListView lsvAdditionalHeaders;
	private System.Windows.Forms.ColumnHeader columnHeader1;
	private System.Windows.Forms.CheckedListBox DefaultHeaders;
	private System.Windows.Forms.Label lblAdditionalHeaders;
	private System.Windows.Forms.Label lblDefaultHeaders;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Label label1;
	private void InitializeComponent()
	{
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		panel1 = new System.Windows.Forms.Panel();
		label1 = new System.Windows.Forms.Label();
		cmdDelete = new System.Windows.Forms.Button();
		cmdAdd = new System.Windows.Forms.Button();
		lsvAdditionalHeaders = new System.Windows.Forms.ListView();
		columnHeader1 = new System.Windows.Forms.ColumnHeader();
		DefaultHeaders = new System.Windows.Forms.CheckedListBox();
		lblAdditionalHeaders = new System.Windows.Forms.Label();
		lblDefaultHeaders = new System.Windows.Forms.Label();
		panel1.SuspendLayout();
		this.SuspendLayout();
		//
		//cmdCancel
		//
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(516, 396);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 7;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += cmdCancel_Click;
		//
		//cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(411, 396);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 6;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += cmdOK_Click;
		//
		//panel1
		//
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(label1);
		panel1.Controls.Add(cmdDelete);
		panel1.Controls.Add(cmdAdd);
		panel1.Controls.Add(lsvAdditionalHeaders);
		panel1.Controls.Add(DefaultHeaders);
		panel1.Controls.Add(lblAdditionalHeaders);
		panel1.Controls.Add(lblDefaultHeaders);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(601, 370);
		panel1.TabIndex = 0;
		//
		//label1
		//
		label1.Location = new System.Drawing.Point(12, 341);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(573, 20);
		label1.TabIndex = 12;
		label1.Text = "An ending asterisk indicates all file names starting with these characters.";
		//
		//cmdDelete
		//
		cmdDelete.Location = new System.Drawing.Point(485, 302);
		cmdDelete.Name = "cmdDelete";
		cmdDelete.Size = new System.Drawing.Size(100, 32);
		cmdDelete.TabIndex = 11;
		cmdDelete.Text = "&Delete";
		cmdDelete.UseVisualStyleBackColor = true;
		cmdDelete.Click += cmdDelete_Click;
		//
		//cmdAdd
		//
		cmdAdd.Location = new System.Drawing.Point(381, 302);
		cmdAdd.Name = "cmdAdd";
		cmdAdd.Size = new System.Drawing.Size(100, 32);
		cmdAdd.TabIndex = 10;
		cmdAdd.Text = "&Add...";
		cmdAdd.UseVisualStyleBackColor = true;
		cmdAdd.Click += cmdAdd_Click;
		//
		//lsvAdditionalHeaders
		//
		lsvAdditionalHeaders.Activation = System.Windows.Forms.ItemActivation.OneClick;
		lsvAdditionalHeaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]{columnHeader1});
		lsvAdditionalHeaders.FullRowSelect = true;
		lsvAdditionalHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		lsvAdditionalHeaders.Location = new System.Drawing.Point(306, 37);
		lsvAdditionalHeaders.MultiSelect = false;
		lsvAdditionalHeaders.Name = "lsvAdditionalHeaders";
		lsvAdditionalHeaders.ShowItemToolTips = true;
		lsvAdditionalHeaders.Size = new System.Drawing.Size(279, 259);
		lsvAdditionalHeaders.Sorting = System.Windows.Forms.SortOrder.Ascending;
		lsvAdditionalHeaders.TabIndex = 9;
		lsvAdditionalHeaders.UseCompatibleStateImageBehavior = false;
		lsvAdditionalHeaders.View = System.Windows.Forms.View.Details;
		lsvAdditionalHeaders.SelectedIndexChanged += lsvAdditionalHeaders_SelectedIndexChanged;
		//
		//columnHeader1
		//
		columnHeader1.Text = "";
		columnHeader1.Width = 160;
		//
		//DefaultHeaders
		//
		DefaultHeaders.CheckOnClick = true;
		DefaultHeaders.FormattingEnabled = true;
		DefaultHeaders.IntegralHeight = false;
		DefaultHeaders.Location = new System.Drawing.Point(12, 37);
		DefaultHeaders.Name = "DefaultHeaders";
		DefaultHeaders.Size = new System.Drawing.Size(279, 259);
		DefaultHeaders.TabIndex = 7;
		//
		//lblAdditionalHeaders
		//
		lblAdditionalHeaders.Location = new System.Drawing.Point(306, 12);
		lblAdditionalHeaders.Name = "lblAdditionalHeaders";
		lblAdditionalHeaders.Size = new System.Drawing.Size(279, 20);
		lblAdditionalHeaders.TabIndex = 8;
		lblAdditionalHeaders.Text = "Additional system headers";
		//
		//lblDefaultHeaders
		//
		lblDefaultHeaders.Location = new System.Drawing.Point(12, 12);
		lblDefaultHeaders.Name = "lblDefaultHeaders";
		lblDefaultHeaders.Size = new System.Drawing.Size(279, 20);
		lblDefaultHeaders.TabIndex = 6;
		lblDefaultHeaders.Text = "Default system headers";
		//
		//frmSystemHeaders
		//
		AcceptButton = cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		this.ClientSize = new System.Drawing.Size(630, 440);
		this.Controls.Add(panel1);
		this.Controls.Add(cmdCancel);
		this.Controls.Add(cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(501, 346);
		this.Name = "frmSystemHeaders";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
