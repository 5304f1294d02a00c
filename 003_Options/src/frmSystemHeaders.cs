/*
 * Edits two header lists held in TorbeLio. One is a fixed default list from _g2325._g2338 whose
 * entries can be unchecked. The other is a free list of additional names from TorbeLio._g3455. The
 * constructor fills both controls, Add and Delete change only the list view, and cmdOK_Click
 * writes the unchecked defaults to TorbeLio.ElvaLin_g3451 and the validated additional names to
 * TorbeLio._g3455. Validation stops at the first bad additional name and leaves the form open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _g1658 = ConverterForms.frmItemName;
using _g2325 = IncludeProcessing;

internal class frmSystemHeaders : _g3337
{
	// This form lets the user maintain the systme headers list of strings.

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

	public frmSystemHeaders()
	{
		InitializeComponent();
		Text = "System Headers";

        foreach (var headerName in _g2325._g2338)
        {
			// The checked state is the inverse of _g3454, which matches cmdOK_Click saving only
			// the unchecked items.
			DefaultHeaders.Items.Add((object) headerName, !TorbeLio._g3454(headerName));
		}
        DefaultHeaders.Sorted = true;

        // The column takes 95% of the list width, truncated: a width of 279 gives 265.
        lsvAdditionalHeaders.Columns[0].Width = (int)(lsvAdditionalHeaders.Width * 0.95);
        foreach (var headerName in TorbeLio._g3455)
        {
			var li = new ListViewItem(headerName);
			lsvAdditionalHeaders.Items.Add(li);
		}

		// No row is selected yet, so there is nothing to delete.
		cmdDelete.Enabled = false;
	}

	private void cmdAdd_Click(System.Object sender, EventArgs e)
	{
		// add another header name 
		var maybeNames = new List<string>();
		foreach (ListViewItem item in lsvAdditionalHeaders.Items)
        {
			maybeNames.Add(item.Text);
		}
        // The current names are passed to _g1658 with the captions. On OK its _g1662 becomes a new
        // row, placed by the list's ascending sort.
        using (var frm = new _g1658("Add System Header", "System header", maybeNames, false))
        {
			if(frm.ShowDialog(this) == DialogResult.OK)
			{
				lsvAdditionalHeaders.Items.Add(new ListViewItem(frm._g1662));
			}
		}
	}

	private void cmdDelete_Click(System.Object sender, EventArgs e)
	{
		if (lsvAdditionalHeaders.SelectedItems.Count == 1)
		{
			// MultiSelect is off, so the single selected index is the row to remove; the button is
			// disabled because the selection goes with it.
			lsvAdditionalHeaders.Items.RemoveAt(lsvAdditionalHeaders.SelectedIndices[0]);
			cmdDelete.Enabled = false;
		}
	}

	private void lsvAdditionalHeaders_SelectedIndexChanged(System.Object sender, EventArgs e)
	{
		cmdDelete.Enabled = (lsvAdditionalHeaders.SelectedItems.Count == 1);
	}

	private void cmdOK_Click(System.Object sender, EventArgs e)
	{
		// Capture the new state of the popup default check marks 
		var hdrs = new List<string>();
		foreach (var item in DefaultHeaders.Items)
        {
			if(!DefaultHeaders.CheckedItems.Contains(item))
			{
				hdrs.Add(item.ToString());
			}
		}
        // This is stored before the additional names are checked, so a rejected name below returns
        // with the default choices already saved but _g3455 unchanged.
        TorbeLio.ElvaLin_g3451 = hdrs;

		// Save the list through TorbeLio. 
		// First, skip blank items and
		// make sure they don't duplicate an intrinsic list.
		var items = new List<string>();
		for (var i = 0; i < lsvAdditionalHeaders.Items.Count; i++)
		{
			var itext = lsvAdditionalHeaders.Items[i].Text;
			// Empty rows are dropped silently rather than reported.
			if (itext.Length > 0)
            {
				// Reject intrinsic default headers in added list.  
				if(_g2325._g2337(itext))
				{
					_g3644._g3645(this, "The item '" + itext + "' is already in the 'Default system headers' list.");
					return;
				}
				if(!ElvaLin_g2356.ElvaLin_g2361(itext))
				{
					// A name that fails ElvaLin_g2361 is still accepted when three things hold:
					// _g3047 is true for '*', the name is longer than one character, and the text
					// without its last character passes. For example, 'abc*' is judged by 'abc',
					// while a lone '*' is rejected.
					if (_g3044._g3047(itext, '*') && itext.Length > 1 && ElvaLin_g2356.ElvaLin_g2361(itext.Substring(0, itext.Length - 1)))
					{
						
					}
					else
                    {
						_g3644._g3645(this, "The item '" + itext + "' does not look like a header name.");
						return;
					}
				}
				items.Add(itext);
			}
		}

		TorbeLio._g3455 = items;

		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(System.Object sender, EventArgs e)
	{
		Close();
	}

	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		_g3622._g3632("system-headers");
		// Setting Cancel stops the standard WinForms context-help mode once _g3622._g3632 has been
		// called.
		e.Cancel = true;
	}

	// Overrides dispose so that the component list is cleaned up.
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	} // Dispose

	//NOTE: The following procedure is required by the Windows Form Designer.
	//It can be modified using the Windows Form Designer.
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.label1 = new System.Windows.Forms.Label();
		this.cmdDelete = new System.Windows.Forms.Button();
		this.cmdAdd = new System.Windows.Forms.Button();
		this.lsvAdditionalHeaders = new System.Windows.Forms.ListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.DefaultHeaders = new System.Windows.Forms.CheckedListBox();
		this.lblAdditionalHeaders = new System.Windows.Forms.Label();
		this.lblDefaultHeaders = new System.Windows.Forms.Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		//cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(526, 396);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 7;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		//cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(431, 396);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(90, 32);
		this.cmdOK.TabIndex = 6;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		//panel1
		//
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.label1);
		this.panel1.Controls.Add(this.cmdDelete);
		this.panel1.Controls.Add(this.cmdAdd);
		this.panel1.Controls.Add(this.lsvAdditionalHeaders);
		this.panel1.Controls.Add(this.DefaultHeaders);
		this.panel1.Controls.Add(this.lblAdditionalHeaders);
		this.panel1.Controls.Add(this.lblDefaultHeaders);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(601, 370);
		this.panel1.TabIndex = 0;
		//
		//label1
		//
		this.label1.Location = new System.Drawing.Point(12, 341);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(573, 20);
		this.label1.TabIndex = 12;
		this.label1.Text = "An ending asterisk indicates all file names starting with these characters.";
		//
		//cmdDelete
		//
		this.cmdDelete.Location = new System.Drawing.Point(495, 302);
		this.cmdDelete.Name = "cmdDelete";
		this.cmdDelete.Size = new System.Drawing.Size(90, 32);
		this.cmdDelete.TabIndex = 11;
		this.cmdDelete.Text = "&Delete";
		this.cmdDelete.UseVisualStyleBackColor = true;
		this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
		//
		//cmdAdd
		//
		this.cmdAdd.Location = new System.Drawing.Point(401, 302);
		this.cmdAdd.Name = "cmdAdd";
		this.cmdAdd.Size = new System.Drawing.Size(90, 32);
		this.cmdAdd.TabIndex = 10;
		this.cmdAdd.Text = "&Add...";
		this.cmdAdd.UseVisualStyleBackColor = true;
		this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
		//
		//lsvAdditionalHeaders
		//
		this.lsvAdditionalHeaders.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.lsvAdditionalHeaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1});
		this.lsvAdditionalHeaders.FullRowSelect = true;
		this.lsvAdditionalHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.lsvAdditionalHeaders.HideSelection = false;
		this.lsvAdditionalHeaders.Location = new System.Drawing.Point(306, 37);
		this.lsvAdditionalHeaders.MultiSelect = false;
		this.lsvAdditionalHeaders.Name = "lsvAdditionalHeaders";
		this.lsvAdditionalHeaders.ShowItemToolTips = true;
		this.lsvAdditionalHeaders.Size = new System.Drawing.Size(279, 259);
		this.lsvAdditionalHeaders.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvAdditionalHeaders.TabIndex = 9;
		this.lsvAdditionalHeaders.UseCompatibleStateImageBehavior = false;
		this.lsvAdditionalHeaders.View = System.Windows.Forms.View.Details;
		this.lsvAdditionalHeaders.SelectedIndexChanged += new System.EventHandler(this.lsvAdditionalHeaders_SelectedIndexChanged);
		//
		//columnHeader1
		//
		this.columnHeader1.Text = "";
		this.columnHeader1.Width = 160;
		//
		//DefaultHeaders
		//
		this.DefaultHeaders.CheckOnClick = true;
		this.DefaultHeaders.FormattingEnabled = true;
		this.DefaultHeaders.IntegralHeight = false;
		this.DefaultHeaders.Location = new System.Drawing.Point(12, 37);
		this.DefaultHeaders.Name = "DefaultHeaders";
		this.DefaultHeaders.Size = new System.Drawing.Size(279, 259);
		this.DefaultHeaders.TabIndex = 7;
		//
		//lblAdditionalHeaders
		//
		this.lblAdditionalHeaders.Location = new System.Drawing.Point(306, 12);
		this.lblAdditionalHeaders.Name = "lblAdditionalHeaders";
		this.lblAdditionalHeaders.Size = new System.Drawing.Size(279, 20);
		this.lblAdditionalHeaders.TabIndex = 8;
		this.lblAdditionalHeaders.Text = "Additional system headers:";
		//
		//lblDefaultHeaders
		//
		this.lblDefaultHeaders.Location = new System.Drawing.Point(12, 12);
		this.lblDefaultHeaders.Name = "lblDefaultHeaders";
		this.lblDefaultHeaders.Size = new System.Drawing.Size(279, 20);
		this.lblDefaultHeaders.TabIndex = 6;
		this.lblDefaultHeaders.Text = "Default system headers:";
		//
		//frmSystemHeaders
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(630, 440);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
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
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
