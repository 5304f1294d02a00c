/*
 * Modal dialog that asks for one name and checks it before handing it back. The caller supplies
 * the title, the label text and the names already in use. OK trims the entry and rejects it when
 * it is empty, when identifier syntax is enforced and IdentifierValidator refuses it, or when the
 * list already holds it; a rejection keeps the dialog open. Only a name that passes reaches
 * ItemName, together with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class ItemNameForm : BaseForm
{
    /// <summary>
    /// Stays null if the form is closed from its title bar. Cancel sets it to "", and only a
    /// successful OK sets the trimmed name.
    /// </summary>
    private string _returnItemName;
    /// <summary>
    /// Kept by reference, not copied. List.Contains compares case-sensitively, so "Foo" and "foo"
    /// count as different names.
    /// </summary>
    private readonly List<string> _currentItemNames;
    private readonly bool _enforceIdentifierSyntax;
    private Container components = null;
    private Button cmdCancel;
    private Button cmdOK;
    private Panel panel1;
    private TextBox _txtItem;
    private Label _lblItem;

    public ItemNameForm(string title, string labelText, List<string> currentItemNames, bool enforceIdentifierSyntax = true)
    {
        InitializeComponent();
        Text = title;
        _lblItem.Text = labelText;
        _currentItemNames = currentItemNames;
        _enforceIdentifierSyntax = enforceIdentifierSyntax;
    }

    public string ItemName
    {
        get
        {
            return _returnItemName;
        }
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        _returnItemName = "";
        Close();
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        // Because the entry is trimmed first, "  Foo  " is checked and returned as "Foo", and an
        // entry of only spaces counts as empty.
        string trimmedItemName = _txtItem.Text.Trim();
        if (trimmedItemName.Length == 0)
        {
            MessageHelper.ShowErrorMessage(this, "You have not entered an item.");
            _txtItem.Focus();
        }
        else if (_enforceIdentifierSyntax && !IdentifierValidator.IsValidIdentifier(trimmedItemName))
        {
            MessageHelper.ShowErrorMessage(this, "The item must be a valid identifier.");
            _txtItem.Focus();
        }
        else if (_currentItemNames.Contains(trimmedItemName))
        {
            MessageHelper.ShowErrorMessage(this, "You have already entered an item with this name.");
            _txtItem.Focus();
        }
        else
        {
            _returnItemName = trimmedItemName;
            // DialogResult is set before Close so the caller of ShowDialog sees OK; the failing
            // branches never set it and return focus to the text box.
            DialogResult = DialogResult.OK;
            Close();
        }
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
        cmdCancel = new Button();
        cmdOK = new Button();
        panel1 = new Panel();
        _txtItem = new TextBox();
        _lblItem = new Label();
        panel1.SuspendLayout();
        this.SuspendLayout();
        //
        // cmdCancel
        //
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new Point(320, 105);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new Size(100, 32);
        cmdCancel.TabIndex = 6;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new EventHandler(cmdCancel_Click);
        //
        // cmdOK
        //
        cmdOK.Location = new Point(215, 105);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new Size(100, 32);
        cmdOK.TabIndex = 5;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new EventHandler(cmdOK_Click);
        //
        // panel1
        //
        panel1.BackColor = SystemColors.Window;
        panel1.BorderStyle = BorderStyle.FixedSingle;
        panel1.Controls.Add(_txtItem);
        panel1.Controls.Add(_lblItem);
        panel1.Location = new Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new Size(405, 79);
        panel1.TabIndex = 0;
        //
        // txtItem
        //
        _txtItem.Location = new Point(12, 37);
        _txtItem.Name = "txtItem";
        _txtItem.Size = new Size(379, 27);
        _txtItem.TabIndex = 3;
        //
        // lblItem
        //
        _lblItem.Location = new Point(12, 12);
        _lblItem.Name = "lblItem";
        _lblItem.Size = new Size(379, 20);
        _lblItem.TabIndex = 2;
        _lblItem.Text = "<set at runtime>";
        //
        // frmItemName
        //
        AcceptButton = cmdOK;
        this.AutoScaleDimensions = new SizeF(120f, 120f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        CancelButton = cmdCancel;
        this.ClientSize = new Size(434, 149);
        this.Controls.Add(panel1);
        this.Controls.Add(cmdOK);
        this.Controls.Add(cmdCancel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        this.Name = "frmItemName";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        this.ResumeLayout(false);
    }
}
