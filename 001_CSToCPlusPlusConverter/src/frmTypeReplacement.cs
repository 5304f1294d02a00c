/*
 * Provides a modal dialog for entering an original type name and an optional replacement, and
 * hands the checked result back through OriginalType and ReplacementType. The constructor fills
 * the text boxes and checkbox, and UpdateReplacementControls keeps the replacement box enabled
 * only while the checkbox is checked. On OK the handler trims both names, requires the needed
 * ones, passes them to TypeNameHelper.NormalizeTypeNames, and rejects a name already in the shared
 * dictionary. It then checks that generic syntax matches the source and target languages and that
 * '?' wildcards are placed correctly. Any failed check shows a message, focuses the offending box
 * and leaves the form open; only a full pass stores the names and sets DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
namespace CSharpToCPlusPlus;

internal class frmTypeReplacement : BaseForm
{
	#region Constructors

        public frmTypeReplacement(string originalTypeName, string replacementTypeName, Dictionary<string, string> typeReplacements)
	{
		//This call is required by the designer.
		InitializeComponent();

		//Add any initialization after the InitializeComponent() call.
                initialOriginalType = originalTypeName;
                // The dictionary is held by reference and this form only reads it, for the
                // duplicate-name check.
                this.typeReplacements = typeReplacements;
                txtOriginalType.Text = originalTypeName;
                txtOriginalType.SelectionStart = 0;
                // An empty replacement name means no replacement, so the checkbox starts
                // unchecked.
                if (replacementTypeName.Length > 0)
                {
                        chkReplaceTypeName.Checked = true;
                        txtReplacementType.Text = replacementTypeName;
                }
                else
                {
                        chkReplaceTypeName.Checked = false;
                }
                // Called directly because setting Checked to false while it is already false
                // raises no CheckedChanged event, so the handler would not run for that case.
                UpdateReplacementControls();
	}

	#endregion

	#region Private fields

        /// <summary>
        /// The name being edited when the dialog opened, so that saving it again under the same
        /// name is not reported as a duplicate.
        /// </summary>
        private readonly string initialOriginalType = "";
        /// <summary>
        /// This field and the next are set only after every check in cmdOK_Click passes, so they
        /// stay empty after Cancel or a failed check.
        /// </summary>
        private string selectedOriginalType = "";
        private string selectedReplacementType = "";
        private readonly Dictionary<string, string> typeReplacements;

	#endregion

	#region Public properties

        public string OriginalType
        {
                get
                {
                        return selectedOriginalType;
                }
        }

        public string ReplacementType
        {
                get
                {
                        return selectedReplacementType;
                }
        }
        #endregion

	#region Private event handlers

        /// <summary>
        /// Cancel also has DialogResult.Cancel in the designer, so closing from here never reports
        /// OK.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
	{
		//Close the form. The DialogResult will not have been set to OK.
		Close();
	}

        private void cmdOK_Click(object sender, EventArgs e)
	{
                string original = this.txtOriginalType.Text.Trim();
                string replacement = this.txtReplacementType.Text.Trim();

                if (original.Length == 0)
                {
                        MessageHelper.Show(this, "Enter an original fully qualified type name.");
                        this.txtOriginalType.Focus();
                        return;
                }
                // A replacement is required only when the checkbox is checked; when it is
                // unchecked UpdateReplacementControls has emptied the box, so replacement is "".
                if (this.chkReplaceTypeName.Checked && replacement.Length == 0)
                {
                        MessageHelper.Show(this, "Enter a replacement type name.");
                        this.txtReplacementType.Focus();
                        return;
                }

                // Both names are passed by ref, and the checks below all use the values as this
                // call leaves them.
                TypeNameHelper.NormalizeTypeNames(ref original, ref replacement);

                // Example: when editing "A.B" and keeping that name, the key exists but equals
                // initialOriginalType, so it passes; changing it to another key already in the
                // dictionary is rejected.
                if (typeReplacements.ContainsKey(original) && original != initialOriginalType)
                {
                        MessageHelper.Show(this, "You have already entered a type with this name.");
                        this.txtOriginalType.Focus();
                        return;
                }

                // VB writes generics as "(Of T)" and the other languages as "<T>", so an angle
                // bracket in a VB original, or a parenthesis in a non-VB original, means the wrong
                // syntax was used.
                if (App.SourceIsVB && original.IndexOf('<') > -1)
                {
                        MessageHelper.Show(this, "Specify the original type with a VB-format generic.");
                        this.txtOriginalType.Focus();
                        return;
                }
                if (!App.SourceIsVB && original.IndexOf('(') > -1)
                {
                        MessageHelper.Show(this, "Specify the original type with a " + App.SourceLanguageName + "-format generic.");
                        this.txtOriginalType.Focus();
                        return;
                }

                // The same syntax check for the replacement, using the target language; an empty
                // replacement passes both tests.
                if (App.TargetIsVB && replacement.IndexOf('<') > -1)
                {
                        MessageHelper.Show(this, "Specify the replacement type with a VB-format generic.");
                        this.txtReplacementType.Focus();
                        return;
                }
                if (!App.TargetIsVB && replacement.IndexOf('(') > -1)
                {
                        MessageHelper.Show(this, "Specify the replacement type with a " + App.TargetLanguageName + "-format generic.");
                        this.txtReplacementType.Focus();
                        return;
                }

                int wildcardIndex = original.IndexOf('?');

                if (wildcardIndex > -1)
                {
                        // Spacing around '?' is collapsed into one layout before the wildcard is
                        // checked. Example: non-VB "List< ? >" becomes "List<? >" after the "< ?"
                        // step and "List<?>" after the "? >" step; VB "List (Of ? )" becomes
                        // "List(Of ? )" and then "List(Of ?)".
                        original = original.Replace("? ,", "?,");
                        if (App.SourceIsVB)
                        {
                                original = original.Replace("(Of?", "(Of ?");
                                original = original.Replace(" (Of ?", "(Of ?");
                                original = original.Replace("? )", "?)");
                                original = original.Replace("?) ", "?)");
                        }
                        else
                        {
                                original = original.Replace("< ?", "<?");
                                original = original.Replace(" <?", "<?");
                                original = original.Replace("? >", "?>");
                                original = original.Replace("?> ", "?>");
                        }

                        // Searched again because the replacements above can shift where the first
                        // '?' sits.
                        wildcardIndex = original.IndexOf('?');

                        if (TypeNameHelper.IsMisplacedWildcard(original, wildcardIndex))
                        {
                                MessageHelper.Show(this, "The wildcard character '?' can only be used to indicate a type in a generic type specifier.");
                                this.txtOriginalType.Focus();
                                return;
                        }

                        //Wildcards in the original generic specifier should be in the replacement generic specifier as well.
                        int i = replacement.IndexOf('?');
                        // A wildcard in the replacement is allowed only here, where the original
                        // has one; it is tidied the same way but with the target language's
                        // syntax.
                        if (i > -1)
                        {
                                replacement = replacement.Replace("? ,", "?,");
                                if (App.TargetIsVB)
                                {
                                        replacement = replacement.Replace("(Of?", "(Of ?");
                                        replacement = replacement.Replace(" (Of ?", "(Of ?");
                                        replacement = replacement.Replace("? )", "?)");
                                        replacement = replacement.Replace("?) ", "?)");
                                }
                                else
                                {
                                        replacement = replacement.Replace("< ?", "<?");
                                        replacement = replacement.Replace(" <?", "<?");
                                        replacement = replacement.Replace("? >", "?>");
                                        replacement = replacement.Replace("?> ", "?>");
                                }

                                i = replacement.IndexOf('?');

                                if (TypeNameHelper.IsMisplacedWildcard(replacement, i))
                                {
                                        MessageHelper.Show(this, "The wildcard character '?' can only be used to indicate a type in a generic type specifier.");
                                        this.txtReplacementType.Focus();
                                        return;
                                }

                                string originalBaseName;
                                string originalSpecifier;
                                string[] originalArgs;
                                TypeNameHelper.ParseGenericType(original, out originalBaseName, out originalSpecifier, out originalArgs);

                                string replacementBaseName;
                                string replacementSpecifier;
                                string[] replacementArgs;
                                TypeNameHelper.ParseGenericType(replacement, out replacementBaseName, out replacementSpecifier, out replacementArgs);

                                // The position check runs only when both parses return arguments.
                                // For each replacement argument that is exactly "?", the original
                                // must hold "?" at the same index. Example: if the original gives
                                // args ["?", "int"] and the replacement ["int", "?"], index 1 is
                                // "int" in the original and is rejected.
                                if (replacementArgs != null && originalArgs != null)
                                {
                                        for (int argIndex = 0; argIndex < replacementArgs.Length; argIndex++)
                                        {
                                                if (replacementArgs[argIndex].Trim() == "?")
                                                {
                                                        // The length test also catches a replacement with
                                                        // more arguments than the original, where the index
                                                        // runs past the original's arguments.
                                                        if (argIndex >= originalArgs.Length || originalArgs[argIndex].Trim() != "?")
                                                        {
                                                                MessageHelper.Show(this, "The wildcard character '?' can only be used in the replacement generic type specifier in the same position as an original generic type specifier wildcard.");
                                                                this.txtReplacementType.Focus();
                                                                return;
                                                        }
                                                }
                                        }
                                }
                        }
                }
                else if (replacement.IndexOf('?') > -1)
                {
                        // Reached when the original has no '?' but the replacement does.
                        MessageHelper.Show(this, "The wildcard character '?' can only be used in the replacement type if it is specified in the original type.");
                        this.txtReplacementType.Focus();
                        return;
                }

                // The results become visible through the properties only here, together with
                // DialogResult.OK.
                selectedOriginalType = original;
                selectedReplacementType = replacement;
                DialogResult = DialogResult.OK;
                Close();
	}

        private void chkReplaceTypeName_CheckedChanged(object sender, EventArgs e)
	{
                UpdateReplacementControls();
	}

        /// <summary>
        /// Clearing the text when unchecked makes cmdOK_Click see an empty replacement, which it
        /// returns as ReplacementType.
        /// </summary>
        private void UpdateReplacementControls()
        {
                lblReplacementType.Enabled = chkReplaceTypeName.Checked;
                if (chkReplaceTypeName.Checked)
                {
                        txtReplacementType.Enabled = true;
                }
                else
                {
                        txtReplacementType.Enabled = false;
                        txtReplacementType.Text = "";
                }
        }
	#endregion

	#region Dispose method

        protected override void Dispose(bool disposing)
	{
                if (disposing && components != null)
			components.Dispose();

                base.Dispose(disposing);
	}
	#endregion

	#region Windows Forms Designer generated code
        private System.ComponentModel.Container components;
        private Button cmdCancel;
        private Button cmdOK;
        private Panel panel1;
        private Label lblExample;
        private Label lblWildcard;
        private TextBox txtReplacementType;
        private Label lblReplacementType;
        private CheckBox chkReplaceTypeName;
        private TextBox txtOriginalType;
        private Label lblOriginalType;

        private void InitializeComponent()
	{

                cmdCancel = new Button();
                cmdOK = new Button();
                panel1 = new Panel();
                lblExample = new Label();
                lblWildcard = new Label();
                txtReplacementType = new TextBox();
                lblReplacementType = new Label();
                chkReplaceTypeName = new CheckBox();
                txtOriginalType = new TextBox();
                lblOriginalType = new Label();
                panel1.SuspendLayout();
                SuspendLayout();
                //
                //cmdCancel
                //
                cmdCancel.DialogResult = DialogResult.Cancel;
                cmdCancel.Location = new Point(357, 253);
                this.cmdCancel.Name = "cmdCancel";
                this.cmdCancel.Size = new Size(100, 32);
                this.cmdCancel.TabIndex = 6;
                this.cmdCancel.Text = "Cancel";
                this.cmdCancel.UseVisualStyleBackColor = true;
                this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
                //
                //cmdOK
                //
                this.cmdOK.Location = new Point(252, 253);
                this.cmdOK.Name = "cmdOK";
                this.cmdOK.Size = new Size(100, 32);
                this.cmdOK.TabIndex = 5;
                this.cmdOK.Text = "OK";
                this.cmdOK.UseVisualStyleBackColor = true;
                this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
                //
                //panel1
                //
                this.panel1.BackColor = SystemColors.Window;
                this.panel1.BorderStyle = BorderStyle.FixedSingle;
                this.panel1.Controls.Add(this.lblExample);
                this.panel1.Controls.Add(this.lblWildcard);
                this.panel1.Controls.Add(this.txtReplacementType);
                this.panel1.Controls.Add(this.lblReplacementType);
                this.panel1.Controls.Add(this.chkReplaceTypeName);
                this.panel1.Controls.Add(this.txtOriginalType);
                this.panel1.Controls.Add(this.lblOriginalType);
                this.panel1.Location = new Point(15, 15);
                this.panel1.Name = "panel1";
                this.panel1.Size = new Size(442, 227);
                this.panel1.TabIndex = 0;
                //
                //lblExample
                //
                this.lblExample.Location = new Point(12, 195);
                this.lblExample.Name = "label2";
                this.lblExample.Size = new Size(258, 20);
                this.lblExample.TabIndex = 11;
                this.lblExample.Text = "e.g., Foo<?>";
                //
                //lblWildcard
                //
                this.lblWildcard.Location = new Point(12, 170);
                this.lblWildcard.Name = "label1";
                this.lblWildcard.Size = new Size(423, 20);
                this.lblWildcard.TabIndex = 10;
                this.lblWildcard.Text = "Note: For generic types, use \"?\" to mean \"any type\"";
                //
                //txtReplacementType
                //
                this.txtReplacementType.Location = new Point(12, 131);
                this.txtReplacementType.Name = "txtReplacementType";
                this.txtReplacementType.Size = new Size(416, 27);
                this.txtReplacementType.TabIndex = 9;
                //
                //lblReplacementType
                //
                this.lblReplacementType.Location = new Point(12, 106);
                this.lblReplacementType.Name = "lblReplacementType";
                this.lblReplacementType.Size = new Size(273, 20);
                this.lblReplacementType.TabIndex = 8;
                this.lblReplacementType.Text = "Replacement type";
                //
                //chkReplaceTypeName
                //
                this.chkReplaceTypeName.Location = new Point(12, 75);
                this.chkReplaceTypeName.Name = "chkReplaceTypeName";
                this.chkReplaceTypeName.Size = new Size(338, 24);
                this.chkReplaceTypeName.TabIndex = 2;
                this.chkReplaceTypeName.Text = "Replace references to this type";
                this.chkReplaceTypeName.UseVisualStyleBackColor = true;
                this.chkReplaceTypeName.CheckedChanged += new System.EventHandler(this.chkReplaceTypeName_CheckedChanged);
                //
                //txtOriginalType
                //
                this.txtOriginalType.Location = new Point(12, 37);
                this.txtOriginalType.Name = "txtOriginalType";
                this.txtOriginalType.Size = new Size(416, 27);
                this.txtOriginalType.TabIndex = 1;
                //
                //lblOriginalType
                //
                this.lblOriginalType.Location = new Point(12, 12);
                this.lblOriginalType.Name = "lblOriginalType";
                this.lblOriginalType.Size = new Size(351, 20);
                this.lblOriginalType.TabIndex = 0;
                this.lblOriginalType.Text = "Fully qualified original type";
                //
                //frmTypeReplacement
                //
                this.AcceptButton = this.cmdOK;
                AutoScaleDimensions = new SizeF(120.0f, 120.0f);
                AutoScaleMode = AutoScaleMode.Dpi;
                this.CancelButton = this.cmdCancel;
                ClientSize = new Size(472, 298);
                this.Controls.Add(this.panel1);
                this.Controls.Add(this.cmdOK);
                this.Controls.Add(this.cmdCancel);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                Name = "frmTypeReplacement";
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;
                this.Text = "Specify Type";
                this.panel1.ResumeLayout(false);
                this.panel1.PerformLayout();
                ResumeLayout(false);

        }
	#endregion
}
