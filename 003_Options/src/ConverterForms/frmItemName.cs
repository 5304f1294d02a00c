/*
 * Shows a modal prompt that asks for one new item name. The caller supplies the title, the prompt
 * text and the names already in use. The OK handler keeps the form open until the trimmed text is
 * non-empty, is a valid identifier when that check is on, and is not already in the list. After
 * the dialog closes, the caller reads ItemName.
 */
using ConverterHelpers;

namespace ConverterForms;

internal partial class frmItemName : DialogFormBase
{
    #region Fields (9)

    private string itemName;
    private readonly System.Collections.Generic.List<string> existingItems;
    private readonly bool requireValidIdentifier;
    private System.ComponentModel.Container components;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox txtItem;
    private System.Windows.Forms.Label lblItem;

    #endregion Fields

    #region Constructors (1)

    public frmItemName(string caption, string prompt, System.Collections.Generic.List<string> existing, bool validateIdentifier = true)
    {
        InitializeComponent();

        Text = caption;

        // The label always ends with a single colon, so "Name" becomes "Name:" while "Name:" is
        // left unchanged.
        if (StringHelper.EndsWithChar(prompt, ':'))
            lblItem.Text = prompt;
        else
            lblItem.Text = prompt + ":";

        existingItems = existing;
        requireValidIdentifier = validateIdentifier;
    }

    #endregion Constructors

    #region Methods (4)

    // Private Methods (3) 

    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        // Cancel clears the name, so callers should check DialogResult rather than ItemName; if
        // neither button runs, the field stays null.
        itemName = "";
        Close();
    }

    private void cmdOK_Click(object sender, System.EventArgs e)
    {
        var c = txtItem.Text.Trim();

        if (c.Length == 0)
        {
            MessageHelper.ShowMessage(this, "You have not entered an item.");
            txtItem.Focus();
            return;
        }

        // The identifier rule applies only when the constructor flag is true; otherwise any
        // non-empty text passes this step.
        if (requireValidIdentifier && !IdentifierHelper.IsValidIdentifier(c))
        {
            MessageHelper.ShowMessage(this, "The item must be a valid identifier.");
            txtItem.Focus();
            return;
        }

        // List.Contains uses the default string comparison, which is case-sensitive, so "Foo" is
        // accepted when "foo" already exists.
        if (existingItems.Contains(c))
        {
            MessageHelper.ShowMessage(this, "You have already entered an item with this name.");
            txtItem.Focus();
            return;
        }

        itemName = c;
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }

    private void InitializeComponent()
    {
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        txtItem = new System.Windows.Forms.TextBox();
        lblItem = new System.Windows.Forms.Label();
        panel1.SuspendLayout();
        SuspendLayout();

        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(330, 105);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 6;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);

        cmdOK.Location = new System.Drawing.Point(235, 105);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 5;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(cmdOK_Click);

        panel1.BackColor = System.Drawing.SystemColors.Window;
        panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel1.Controls.Add(txtItem);
        panel1.Controls.Add(lblItem);
        panel1.Location = new System.Drawing.Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(405, 79);
        panel1.TabIndex = 0;

        txtItem.Location = new System.Drawing.Point(12, 37);
        txtItem.Name = "txtItem";
        txtItem.Size = new System.Drawing.Size(379, 22);
        txtItem.TabIndex = 3;

        lblItem.Location = new System.Drawing.Point(12, 12);
        lblItem.Name = "lblItem";
        lblItem.Size = new System.Drawing.Size(379, 20);
        lblItem.TabIndex = 2;
        lblItem.Text = "<set at runtime>";

        AcceptButton = cmdOK;
        AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(434, 149);
        Controls.Add(panel1);
        Controls.Add(cmdOK);
        Controls.Add(cmdCancel);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmItemName";
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "<set at runtime>";
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
        { if (disposing && components != null) components.Dispose(); base.Dispose(disposing); }

    #endregion Methods

    #region Properties (1)

    // Public Properties (1) 

    public string ItemName => itemName;

    #endregion Properties
}
