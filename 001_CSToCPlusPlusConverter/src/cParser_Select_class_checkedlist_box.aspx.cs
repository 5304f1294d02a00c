using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class CopyrightsForm : BaseForm
{
    private IContainer components;
    private Button cmdClose;
    private ContextMenuStrip ctxRightClick;
    private ToolStripMenuItem mnuSelectAll;
    private ToolStripMenuItem mnuCopy;
    private TextBox _text;

    public CopyrightsForm()
    {
        InitializeComponent();
        // Lines are joined with "\r\n" because a multiline TextBox breaks lines on that pair.
        _text.Text = "Portions of the Mono.Cecil library source code are included for read-only examination of assemblies referenced by the projects being converted. This is done to extract type information which improves the conversion output.\r\n" + "\r\n" + "\tAuthor: Lee Morgan (lee.morgan@mail.example)" + "\r\n" + "\tCopyright © 2008 - 2015 Lee Morgan" + "\r\n" + "\tCopyright © 2008 - 2011 Novell, Inc." + "\r\n" + "\tLicensed under the MIT/ X11 license." + "\r\n" + "\r\n" + "All other source code:" + "\r\n" + "\r\n" + "\tCopyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " " + App.CompanyName + ", Inc.";
    }

    private void OnCmdCloseClicked(object sender, EventArgs e)
    {
        Close();
    }

    private void OnCtxRightClickMenuItemSelectAllClicked(object sender, EventArgs e)
    {
        // Focus comes first so the selection is visible, since a TextBox hides its selection while
        // unfocused by default.
        _text.Focus();
        _text.SelectAll();
    }

    private void OnCtxRightClickMenuItemCopyClicked(object sender, EventArgs e)
    {
        _text.Copy();
    }

    private void OnCtxRightClickOpening(object sender, CancelEventArgs e)
    {
        // Select All is disabled once the whole text is selected. Copy is enabled only when some
        // text is selected.
        mnuSelectAll.Enabled = !(_text.SelectedText.Length == _text.Text.Length);
        mnuCopy.Enabled = _text.SelectedText.Length > 0;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            // The container owns the context menu, which was created with it, so disposing the
            // container also disposes the menu.
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        cmdClose = new Button();
        ctxRightClick = new ContextMenuStrip(components);
        mnuSelectAll = new ToolStripMenuItem();
        mnuCopy = new ToolStripMenuItem();
        _text = new TextBox();
        ctxRightClick.SuspendLayout();
        this.SuspendLayout();
        //
        // cmdClose
        //
        cmdClose.DialogResult = DialogResult.Cancel;
        cmdClose.Location = new Point(478, 323);
        cmdClose.Name = "cmdClose";
        cmdClose.Size = new Size(100, 32);
        cmdClose.TabIndex = 0;
        cmdClose.Text = "Close";
        cmdClose.UseVisualStyleBackColor = true;
        cmdClose.Click += new EventHandler(OnCmdCloseClicked);
        //
        // ctxRightClick
        //
        ctxRightClick.ImageScalingSize = new Size(20, 20);
        ctxRightClick.Items.AddRange(new ToolStripItem[] { mnuSelectAll, mnuCopy });
        ctxRightClick.Name = "ctxRightClick";
        ctxRightClick.Size = new Size(193, 52);
        ctxRightClick.Opening += new CancelEventHandler(OnCtxRightClickOpening);
        //
        // mnuSelectAll
        //
        mnuSelectAll.Name = "mnuSelectAll";
        mnuSelectAll.ShortcutKeys = Keys.A | Keys.Control;
        mnuSelectAll.Size = new Size(192, 24);
        mnuSelectAll.Text = "Select &All";
        mnuSelectAll.Click += new EventHandler(OnCtxRightClickMenuItemSelectAllClicked);
        //
        // mnuCopy
        //
        mnuCopy.Name = "mnuCopy";
        mnuCopy.ShortcutKeys = Keys.C | Keys.Control;
        mnuCopy.Size = new Size(192, 24);
        mnuCopy.Text = "&Copy";
        mnuCopy.Click += new EventHandler(OnCtxRightClickMenuItemCopyClicked);
        //
        // txtCopyrights
        //
        _text.BackColor = SystemColors.Window;
        _text.BorderStyle = BorderStyle.FixedSingle;
        _text.ContextMenuStrip = ctxRightClick;
        _text.Location = new Point(12, 12);
        _text.Multiline = true;
        _text.Name = "txtCopyrights";
        _text.ReadOnly = true;
        _text.Size = new Size(566, 300);
        _text.TabIndex = 1;
        //
        // frmCopyrights
        //
        this.AutoScaleDimensions = new SizeF(120f, 120f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        CancelButton = cmdClose;
        this.ClientSize = new Size(590, 367);
        this.Controls.Add(_text);
        this.Controls.Add(cmdClose);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        this.Name = "frmCopyrights";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Copyrights";
        ctxRightClick.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
