using System;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmCopyrights : _g1149
{
	private System.ComponentModel.IContainer components;
	private Button cmdClose;
	private ContextMenuStrip ctxRightClick;
	private ToolStripMenuItem mnuSelectAll;
	private ToolStripMenuItem mnuCopy;
	private TextBox txtCopyrights;

	public frmCopyrights()
	{
		InitializeComponent();

		txtCopyrights.Text = "Portions of the Mono.Cecil library source code are included for read-only examination of assemblies referenced by the projects being converted. This is done to extract type information which improves the conversion output.\r\n\r\n" +
			"\tAuthor: Sam Sample (sam.sample@example.com)\r\n" +
			"\tCopyright © 2008 - 2015 Sam Sample\r\n" +
			"\tCopyright © 2008 - 2011 Novell, Inc.\r\n" +
			"\tLicensed under the MIT/ X11 license.\r\n\r\n" +
			"All other source code:\r\n\r\n" +
			"\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " " + App.CompanyName + ", Inc.";
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void mnuSelectAll_Click(object sender, EventArgs e)
	{
		txtCopyrights.Focus();
		txtCopyrights.SelectAll();
	}

	private void mnuCopy_Click(object sender, EventArgs e)
	{
		txtCopyrights.Copy();
	}

	private void ctxRightClick_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Select All is disabled when the selection already spans the whole text, including when
		// the text is empty. Copy needs a non-empty selection.
		mnuSelectAll.Enabled = !(txtCopyrights.SelectedText.Length == txtCopyrights.Text.Length);
		mnuCopy.Enabled = txtCopyrights.SelectedText.Length > 0;
	}

	/// <summary>
	/// The components container owns the context menu, so it is disposed only on an explicit
	/// dispose.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Close has DialogResult Cancel and is the form's CancelButton, so Escape dismisses the dialog
	/// as well.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		cmdClose = new System.Windows.Forms.Button();
		ctxRightClick = new System.Windows.Forms.ContextMenuStrip(components);
		mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
		mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
		txtCopyrights = new System.Windows.Forms.TextBox();
		ctxRightClick.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdClose
		//
		cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdClose.Location = new System.Drawing.Point(478, 323);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new System.Drawing.Size(100, 32);
		cmdClose.TabIndex = 0;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new System.EventHandler(cmdClose_Click);
		//
		// ctxRightClick
		//
		ctxRightClick.ImageScalingSize = new System.Drawing.Size(20, 20);
		ctxRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuSelectAll, mnuCopy });
		ctxRightClick.Name = "ctxRightClick";
		ctxRightClick.Size = new System.Drawing.Size(193, 52);
		ctxRightClick.Opening += new System.ComponentModel.CancelEventHandler(ctxRightClick_Opening);
		//
		// mnuSelectAll
		//
		mnuSelectAll.Name = "mnuSelectAll";
		mnuSelectAll.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
		mnuSelectAll.Size = new System.Drawing.Size(192, 24);
		mnuSelectAll.Text = "Select &All";
		mnuSelectAll.Click += new System.EventHandler(mnuSelectAll_Click);
		//
		// mnuCopy
		//
		mnuCopy.Name = "mnuCopy";
		mnuCopy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
		mnuCopy.Size = new System.Drawing.Size(192, 24);
		mnuCopy.Text = "&Copy";
		mnuCopy.Click += new System.EventHandler(mnuCopy_Click);
		//
		// txtCopyrights
		//
		txtCopyrights.BackColor = System.Drawing.SystemColors.Window;
		txtCopyrights.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		txtCopyrights.ContextMenuStrip = ctxRightClick;
		txtCopyrights.Location = new System.Drawing.Point(12, 12);
		txtCopyrights.Multiline = true;
		txtCopyrights.Name = "txtCopyrights";
		txtCopyrights.ReadOnly = true;
		txtCopyrights.Size = new System.Drawing.Size(566, 300);
		txtCopyrights.TabIndex = 1;
		//
		// frmCopyrights
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = cmdClose;
		this.ClientSize = new System.Drawing.Size(590, 367);
		this.Controls.Add(txtCopyrights);
		this.Controls.Add(cmdClose);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmCopyrights";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Copyrights";
		ctxRightClick.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
