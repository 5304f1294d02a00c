/*
 * A dialog for entering or editing one type-replacement rule: a fully qualified original type and
 * an optional replacement type. The caller passes in the current pair plus a dictionary of names
 * already defined. OK runs a chain of checks: required fields, duplicates, generic syntax for the
 * source and target language, and placement of the '?' wildcard. It stops at the first failure
 * with a message and focus on the offending box. Only when every check passes are the normalized
 * names stored in OriginalType and ReplacementType and DialogResult set to OK. Otherwise both
 * properties stay empty strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


internal class  frmTypeReplacement:BaseForm
{
    /// <summary>
    /// Consulted only through ContainsKey, to reject an original name that is already defined.
    /// </summary>
    readonly private Dictionary<string, string> existingTypes;
    private System.ComponentModel.Container components;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox txtReplacementType;
    private System.Windows.Forms.Label lblReplacementType;
    private System.Windows.Forms.CheckBox chkReplaceTypeName;
    private System.Windows.Forms.TextBox txtOriginalType;
    private System.Windows.Forms.Label lblOriginalType;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private string originalType = "";
    private string replacementType = "";
    /// <summary>
    /// Kept so that editing an existing entry can keep its own name without failing the duplicate
    /// check.
    /// </summary>
    private readonly string initialOriginalType = "";
    public frmTypeReplacement(string original, string replacement, Dictionary<string, string> types)
    {
        InitializeComponent();
        initialOriginalType = original;
        existingTypes = types;
        txtOriginalType.Text = original;
        txtOriginalType.SelectionStart = 0;
        // An empty replacement leaves the box unchecked, and UpdateReplacementControls then
        // disables and clears the replacement text box.
        if (replacement.Length > 0) {
            chkReplaceTypeName.Checked = true;
            txtReplacementType.Text = replacement;
        }
        else {
            chkReplaceTypeName.Checked = false;
        }
        // Called directly because assigning false to a checkbox that is already unchecked raises
        // no CheckedChanged event.
        UpdateReplacementControls();
    }

        public string OriginalType {
      get {
            return originalType;
        }
    }
        public string ReplacementType {
      get {
            return replacementType;
        }
    }
    private void cmdCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }
    private void cmdOK_Click(object sender, EventArgs e)
    {
        string originalName = txtOriginalType.Text.Trim();
        string replacementName = txtReplacementType.Text.Trim();
        // When the checkbox is unchecked the replacement text box has been cleared, so
        // replacementName is "" and passes straight through the later checks.
        if (originalName.Length == 0) {
            Messages.Show(this, "Enter an original fully qualified type name.");
            txtOriginalType.Focus();
            return;
        }
        if (chkReplaceTypeName.Checked && replacementName.Length == 0) {
            Messages.Show(this, "Enter a replacement type name.");
            txtReplacementType.Focus();
            return;
        }
        // Normalization runs before the duplicate check, so the dictionary lookup uses the
        // normalized form of the name.
        TypeReplacements.NormalizeTypeNames(ref originalName, ref replacementName);
        if (existingTypes.ContainsKey(originalName) & originalName != initialOriginalType) {
            Messages.Show(this, "You have already entered a type with this name.");
            txtOriginalType.Focus();
            return;
        }
        // VB writes generics as (Of T) and other languages as <T>. The original is checked against
        // the source language and the replacement against the target language.
        if (App.SourceIsVB && originalName.IndexOf('<') > -1) {
            Messages.Show(this, "Specify the original type with a VB-format generic.");
            txtOriginalType.Focus();
            return;
        }
        if (!App.SourceIsVB && originalName.IndexOf('(') > -1) {
            Messages.Show(this, "Specify the original type with a " + App.SourceLanguageName + "-format generic.");
            txtOriginalType.Focus();
            return;
        }
        if (App.TargetIsVB && replacementName.IndexOf('<') > -1) {
            Messages.Show(this, "Specify the replacement type with a VB-format generic.");
            txtReplacementType.Focus();
            return;
        }
        if (!App.TargetIsVB && replacementName.IndexOf('(') > -1) {
            Messages.Show(this, "Specify the replacement type with a " + App.TargetLanguageName + "-format generic.");
            txtReplacementType.Focus();
            return;
        }
        // Spaces around '?' are collapsed before validation. In C# form, "Foo< ? >" becomes "Foo<?
        // >" and then "Foo<?>". In VB form, "List (Of ?)" becomes "List(Of ?)", keeping the space
        // after Of.
        int originalWildcard = originalName.IndexOf('?');
        if (originalWildcard > -1) {
            originalName = originalName.Replace("? ,", "?,");
            if (App.SourceIsVB) {
                originalName = originalName.Replace("(Of?", "(Of ?");
                originalName = originalName.Replace(" (Of ?", "(Of ?");
                originalName = originalName.Replace("? )", "?)");
                originalName = originalName.Replace("?) ", "?)");
            }
            else {
                originalName = originalName.Replace("< ?", "<?");
                originalName = originalName.Replace(" <?", "<?");
                originalName = originalName.Replace("? >", "?>");
                originalName = originalName.Replace("?> ", "?>");
            }
            // Recomputed because the replacements above can shift the wildcard's position.
            originalWildcard = originalName.IndexOf('?');
            if (TypeReplacements.IsInvalidWildcard(originalName, originalWildcard)) {
                Messages.Show(this, "The wildcard character '?' can only be used to indicate a type in a generic type specifier.");
                txtOriginalType.Focus();
                return;
            }
            // A replacement wildcard is only examined when the original has one. The else branch
            // below rejects any '?' in the replacement otherwise.
            int replacementWildcard = replacementName.IndexOf('?');
            if (replacementWildcard > -1) {
                replacementName = replacementName.Replace("? ,", "?,");
                if (App.TargetIsVB) {
                    replacementName = replacementName.Replace("(Of?", "(Of ?");
                    replacementName = replacementName.Replace(" (Of ?", "(Of ?");
                    replacementName = replacementName.Replace("? )", "?)");
                    replacementName = replacementName.Replace("?) ", "?)");
                }
                else {
                    replacementName = replacementName.Replace("< ?", "<?");
                    replacementName = replacementName.Replace(" <?", "<?");
                    replacementName = replacementName.Replace("? >", "?>");
                    replacementName = replacementName.Replace("?> ", "?>");
                }
                replacementWildcard = replacementName.IndexOf('?');
                if (TypeReplacements.IsInvalidWildcard(replacementName, replacementWildcard)) {
                    Messages.Show(this, "The wildcard character '?' can only be used to indicate a type in a generic type specifier.");
                    txtReplacementType.Focus();
                    return;
                }
                string originalPrefix;
                string originalSuffix;
                string[] originalTypeArguments;
                TypeReplacements.ParseGenericType(originalName, out originalPrefix, out originalSuffix, out originalTypeArguments);
                string replacementPrefix;
                string replacementSuffix;
                string[] replacementTypeArguments;
                TypeReplacements.ParseGenericType(replacementName, out replacementPrefix, out replacementSuffix, out replacementTypeArguments);
                // Each "?" in the replacement's argument list must sit at an index where the
                // original also has "?". With original {"?","Bar"} and replacement {"Bar","?"},
                // index 1 fails. If either list is null, this check is skipped.
                if (replacementTypeArguments != null & originalTypeArguments != null) {
                    for (int i = 0, loopTo = replacementTypeArguments.Length - 1; i <= loopTo; i++) {
                        if (replacementTypeArguments[i].Trim() == "?") {
                            if (i >= originalTypeArguments.Length || originalTypeArguments[i].Trim() != "?") {
                                Messages.Show(this, "The wildcard character '?' can only be used in the replacement generic type specifier in the same position as an original generic type specifier wildcard.");
                                txtReplacementType.Focus();
                                return;
                            }
                        }
                    }
                }
            }
        }
        else if (replacementName.IndexOf('?') > -1) {
            Messages.Show(this, "The wildcard character '?' can only be used in the replacement type if it is specified in the original type.");
            txtReplacementType.Focus();
            return;
        }
        // Reached only after every check passes. Callers should read the properties only when
        // DialogResult is OK.
        originalType = originalName;
        replacementType = replacementName;
        this.DialogResult = DialogResult.OK;
        this.Close();
    }
    private void chkReplaceTypeName_CheckedChanged(object sender, EventArgs e)
    {
        UpdateReplacementControls();
    }

    /// <summary>
    /// Unchecking discards any replacement text already typed, so checking the box again starts
    /// with an empty field.
    /// </summary>
    private void UpdateReplacementControls()
    {
        lblReplacementType.Enabled = chkReplaceTypeName.Checked;
        if (chkReplaceTypeName.Checked) {
            txtReplacementType.Enabled = true;
        }
        else {
            txtReplacementType.Enabled = false;
            txtReplacementType.Text = "";
        }
    }
   
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.cmdCancel = new System.Windows.Forms.Button();
        this.cmdOK = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.label2 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.txtReplacementType = new System.Windows.Forms.TextBox();
        this.lblReplacementType = new System.Windows.Forms.Label();
        this.chkReplaceTypeName = new System.Windows.Forms.CheckBox();
        this.txtOriginalType = new System.Windows.Forms.TextBox();
        this.lblOriginalType = new System.Windows.Forms.Label();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        this.cmdCancel.DialogResult = DialogResult.Cancel;
        this.cmdCancel.Location = new System.Drawing.Point(367, 253);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(90, 32);
        this.cmdCancel.TabIndex = 6;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += this.cmdCancel_Click;
        // 
        // cmdOK
        // 
        this.cmdOK.Location = new System.Drawing.Point(272, 253);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new System.Drawing.Size(90, 32);
        this.cmdOK.TabIndex = 5;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += this.cmdOK_Click;
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.SystemColors.Window;
        this.panel1.BorderStyle = BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.label2);
        this.panel1.Controls.Add(this.label1);
        this.panel1.Controls.Add(this.txtReplacementType);
        this.panel1.Controls.Add(this.lblReplacementType);
        this.panel1.Controls.Add(this.chkReplaceTypeName);
        this.panel1.Controls.Add(this.txtOriginalType);
        this.panel1.Controls.Add(this.lblOriginalType);
        this.panel1.Location = new System.Drawing.Point(15, 15);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(442, 227);
        this.panel1.TabIndex = 0;
        // 
        // txtReplacementType
        // 
        this.txtReplacementType.Location = new System.Drawing.Point(12, 131);
        this.txtReplacementType.Name = "txtReplacementType";
        this.txtReplacementType.Size = new System.Drawing.Size(416, 22);
        this.txtReplacementType.TabIndex = 9;
        // 
        // lblReplacementType
        // 
        this.lblReplacementType.Location = new System.Drawing.Point(12, 106);
        this.lblReplacementType.Name = "lblReplacementType";
        this.lblReplacementType.Size = new System.Drawing.Size(273, 20);
        this.lblReplacementType.TabIndex = 8;
        this.lblReplacementType.Text = "Replacement type:";
        // 
        // chkReplaceTypeName
        // 
        this.chkReplaceTypeName.Location = new System.Drawing.Point(12, 75);
        this.chkReplaceTypeName.Name = "chkReplaceTypeName";
        this.chkReplaceTypeName.Size = new System.Drawing.Size(338, 24);
        this.chkReplaceTypeName.TabIndex = 2;
        this.chkReplaceTypeName.Text = "Replace references to this type";
        this.chkReplaceTypeName.UseVisualStyleBackColor = true;
        this.chkReplaceTypeName.CheckedChanged += this.chkReplaceTypeName_CheckedChanged;
        // 
        // txtOriginalType
        // 
        this.txtOriginalType.Location = new System.Drawing.Point(12, 37);
        this.txtOriginalType.Name = "txtOriginalType";
        this.txtOriginalType.Size = new System.Drawing.Size(416, 22);
        this.txtOriginalType.TabIndex = 1;
        // 
        // lblOriginalType
        // 
        this.lblOriginalType.Location = new System.Drawing.Point(12, 12);
        this.lblOriginalType.Name = "lblOriginalType";
        this.lblOriginalType.Size = new System.Drawing.Size(351, 20);
        this.lblOriginalType.TabIndex = 0;
        this.lblOriginalType.Text = "Fully qualified original type:";
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(12, 170);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(423, 20);
        this.label1.TabIndex = 10;
        this.label1.Text = "Note: For generic types, use \"?\" to mean \"any type\"";
        // 
        // label2
        // 
        this.label2.Location = new System.Drawing.Point(12, 195);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(258, 20);
        this.label2.TabIndex = 11;
        this.label2.Text = "e.g., Foo<?>";
        // 
        // frmTypeReplacement
        // 
        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new System.Drawing.Size(472, 298);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.cmdOK);
        this.Controls.Add(this.cmdCancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmTypeReplacement";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Specify Type";
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
    }
}
