/*
 * Dialog for adding or editing one custom string replacement item. The constructor copies the
 * given item's fields into the controls. OK checks the input, builds a new item from the controls
 * and closes with DialogResult.OK. Callers then read CurrentStringItem, which still holds the
 * passed-in, unchanged object if the dialog was cancelled or closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace ElvaLin
{
    /// <summary>
    /// This class is used for adding or modifying string replacement items.
    /// </summary>
    internal class frmCustomStringReplacementItem : frmBaseForm
    {
        /// <summary>
        /// Stores the replacement item being edited.
        /// </summary>
        private CustomStringReplacementItem CurrentItem;

        /// <summary>
        /// Initializes a new instance of the frmCustomStringReplacementItem class.
        /// </summary>
        public frmCustomStringReplacementItem(CustomStringReplacementItem currentItem)
        {
            InitializeComponent();

            // Name the form
            if (currentItem.Find.Length > 0)
            {
                // A non-empty Find value counts as an existing item, so an empty one means a new
                // entry is being added.
                this.Text = "Edit String Replacement Item";
            }
            else
            {
                this.Text = "Add String Replacement Item";
            }

            this.CurrentItem = currentItem;

            txtFind.Text = currentItem.Find;
            // Puts the caret at the start of the pattern rather than after it.
            txtFind.SelectionStart = 0;

            this.txtReplacement.Text = currentItem.Replace;

            // The two radio buttons are set as complements, so exactly one of them starts checked.
            this.optPostConversion.Checked = currentItem.IsAppliedAfterConversion;
            this.optPreConversion.Checked = !currentItem.IsAppliedAfterConversion;

            this.chkActive.Checked = currentItem.IsActive;

            // The CheckedChanged handler is wired in InitializeComponent, so setting true here
            // runs chkRegex_CheckedChanged and disables the dependent boxes; setting false leaves
            // them enabled as designed.
            this.chkRegex.Checked = currentItem.IsRegex;

            this.chkMatchCase.Checked = currentItem.MatchCase;

            this.chkMatchWholeWord.Checked = currentItem.MatchWholeWord;

            this.chkMatchWithinComments.Checked = currentItem.MatchComments;

            this.chkMatchWithinStringLiterals.Checked = currentItem.MatchStringLiterals;
        }

        public CustomStringReplacementItem CurrentStringItem
        {
            get
            {
                // Until OK succeeds this is the object passed to the constructor; OK swaps in a
                // new instance rather than changing that one.
                return CurrentItem;
            }
        }

        /// <summary>
        /// Used for closing this form and setting the proper state of string replace items.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // Make sure an expression to replace was entered
            if (txtFind.Text.Trim().Length == 0)
            {
                MessageBoxFunction.Show(this, "Enter the expression to find.");
                txtFind.Focus();
                // Returning without closing keeps the dialog open for correction; whitespace-only
                // text such as "   " is rejected too, but accepted text is stored untrimmed.
                return;
            }

            if (chkRegex.Checked)
            {
                // make sure our regex doesn't cause an exception when used as a Regex
                string pattern = txtFind.Text; // the Find txt box
                string replacement = txtReplacement.Text; // the Replace txt box
                bool match = chkMatchCase.Checked;
                try
                {
                    // A throwaway replace on a fixed sample string surfaces any exception from
                    // parsing or applying the pattern with the chosen case option; the result is
                    // discarded.
                    Regex.Replace("abc", pattern, replacement, match ? RegexOptions.None : RegexOptions.IgnoreCase);
                }
                catch
                {
                    MessageBoxFunction.Show("The regex for this find & replace caused an exception when tested.");
                    // Leaves the dialog open so the pattern can be edited.
                    return;
                }
            }

            // Store the settings
            this.CurrentItem = new CustomStringReplacementItem(txtFind.Text, txtReplacement.Text, chkActive.Checked, optPostConversion.Checked, chkMatchCase.Checked, chkMatchWholeWord.Checked, chkMatchWithinComments.Checked, chkMatchWithinStringLiterals.Checked, chkRegex.Checked);
            // Setting DialogResult lets a ShowDialog caller tell a confirmed edit from Cancel,
            // whose button the designer binds to DialogResult.Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void chkRegex_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // Whole-word and string-literal matching are unavailable for regex items, so those
            // boxes are disabled while Regex is checked; their checked state is kept and still
            // saved.
            chkMatchWholeWord.Enabled = !(chkRegex.Checked);
            chkMatchWithinStringLiterals.Enabled = !(chkRegex.Checked);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Button cmdCancel;
        private Button cmdOK;

        private Panel panel1;
        private RadioButton optPreConversion;
        private RadioButton optPostConversion;
        private CheckBox chkMatchWithinStringLiterals;
        private CheckBox chkMatchWithinComments;
        private CheckBox chkMatchWholeWord;
        private CheckBox chkMatchCase;
        private CheckBox chkRegex;
        private TextBox txtReplacement;
        private Label lblReplacement;
        private CheckBox chkActive;
        private TextBox txtFind;
        private Label lblTextToFind;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.optPreConversion = new System.Windows.Forms.RadioButton();
            this.optPostConversion = new System.Windows.Forms.RadioButton();
            this.chkMatchWithinStringLiterals = new System.Windows.Forms.CheckBox();
            this.chkMatchWithinComments = new System.Windows.Forms.CheckBox();
            this.chkMatchWholeWord = new System.Windows.Forms.CheckBox();
            this.chkMatchCase = new System.Windows.Forms.CheckBox();
            this.chkRegex = new System.Windows.Forms.CheckBox();
            this.txtReplacement = new System.Windows.Forms.TextBox();
            this.lblReplacement = new System.Windows.Forms.Label();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.lblTextToFind = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(315, 435);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 32);
            this.cmdCancel.TabIndex = 13;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(220, 435);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(90, 32);
            this.cmdOK.TabIndex = 12;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.optPreConversion);
            this.panel1.Controls.Add(this.optPostConversion);
            this.panel1.Controls.Add(this.chkMatchWithinStringLiterals);
            this.panel1.Controls.Add(this.chkMatchWithinComments);
            this.panel1.Controls.Add(this.chkMatchWholeWord);
            this.panel1.Controls.Add(this.chkMatchCase);
            this.panel1.Controls.Add(this.chkRegex);
            this.panel1.Controls.Add(this.txtReplacement);
            this.panel1.Controls.Add(this.lblReplacement);
            this.panel1.Controls.Add(this.chkActive);
            this.panel1.Controls.Add(this.txtFind);
            this.panel1.Controls.Add(this.lblTextToFind);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(390, 409);
            this.panel1.TabIndex = 0;
            // 
            // optPreConversion
            // 
            this.optPreConversion.Location = new System.Drawing.Point(12, 211);
            this.optPreConversion.Name = "optPreConversion";
            this.optPreConversion.Size = new System.Drawing.Size(297, 24);
            this.optPreConversion.TabIndex = 5;
            this.optPreConversion.Text = "Replace before conversion";
            this.optPreConversion.UseVisualStyleBackColor = true;
            // 
            // optPostConversion
            // 
            this.optPostConversion.Location = new System.Drawing.Point(12, 186);
            this.optPostConversion.Name = "optPostConversion";
            this.optPostConversion.Size = new System.Drawing.Size(305, 24);
            this.optPostConversion.TabIndex = 4;
            this.optPostConversion.Text = "Replace after conversion";
            this.optPostConversion.UseVisualStyleBackColor = true;
            // 
            // chkMatchWithinStringLiterals
            // 
            this.chkMatchWithinStringLiterals.Location = new System.Drawing.Point(12, 375);
            this.chkMatchWithinStringLiterals.Name = "chkMatchWithinStringLiterals";
            this.chkMatchWithinStringLiterals.Size = new System.Drawing.Size(305, 24);
            this.chkMatchWithinStringLiterals.TabIndex = 22;
            this.chkMatchWithinStringLiterals.Text = "Match within string literals";
            this.chkMatchWithinStringLiterals.UseVisualStyleBackColor = true;
            // 
            // chkMatchWithinComments
            // 
            this.chkMatchWithinComments.Location = new System.Drawing.Point(12, 350);
            this.chkMatchWithinComments.Name = "chkMatchWithinComments";
            this.chkMatchWithinComments.Size = new System.Drawing.Size(297, 24);
            this.chkMatchWithinComments.TabIndex = 21;
            this.chkMatchWithinComments.Text = "Match within comments";
            this.chkMatchWithinComments.UseVisualStyleBackColor = true;
            // 
            // chkMatchWholeWord
            // 
            this.chkMatchWholeWord.Location = new System.Drawing.Point(12, 325);
            this.chkMatchWholeWord.Name = "chkMatchWholeWord";
            this.chkMatchWholeWord.Size = new System.Drawing.Size(242, 24);
            this.chkMatchWholeWord.TabIndex = 20;
            this.chkMatchWholeWord.Text = "Match whole word";
            this.chkMatchWholeWord.UseVisualStyleBackColor = true;
            // 
            // chkMatchCase
            // 
            this.chkMatchCase.Location = new System.Drawing.Point(12, 300);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Size = new System.Drawing.Size(202, 24);
            this.chkMatchCase.TabIndex = 19;
            this.chkMatchCase.Text = "Match case";
            this.chkMatchCase.UseVisualStyleBackColor = true;
            // 
            // chkRegex
            // 
            this.chkRegex.Location = new System.Drawing.Point(12, 275);
            this.chkRegex.Name = "chkRegex";
            this.chkRegex.Size = new System.Drawing.Size(188, 24);
            this.chkRegex.TabIndex = 18;
            this.chkRegex.Text = "Regex";
            this.chkRegex.UseVisualStyleBackColor = true;
            this.chkRegex.CheckedChanged += new System.EventHandler(this.chkRegex_CheckedChanged);
            // 
            // txtReplacement
            // 
            this.txtReplacement.AcceptsReturn = true;
            this.txtReplacement.AcceptsTab = true;
            this.txtReplacement.Location = new System.Drawing.Point(12, 121);
            this.txtReplacement.Multiline = true;
            this.txtReplacement.Name = "txtReplacement";
            this.txtReplacement.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtReplacement.Size = new System.Drawing.Size(365, 45);
            this.txtReplacement.TabIndex = 3;
            // 
            // lblReplacement
            // 
            this.lblReplacement.Location = new System.Drawing.Point(12, 96);
            this.lblReplacement.Name = "lblReplacement";
            this.lblReplacement.Size = new System.Drawing.Size(169, 20);
            this.lblReplacement.TabIndex = 2;
            this.lblReplacement.Text = "Replacement:";
            // 
            // chkActive
            // 
            this.chkActive.Location = new System.Drawing.Point(12, 250);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(188, 24);
            this.chkActive.TabIndex = 17;
            this.chkActive.Text = "Active";
            this.chkActive.UseVisualStyleBackColor = true;
            // 
            // txtFind
            // 
            this.txtFind.AcceptsReturn = true;
            this.txtFind.AcceptsTab = true;
            this.txtFind.Location = new System.Drawing.Point(12, 37);
            this.txtFind.Multiline = true;
            this.txtFind.Name = "txtFind";
            this.txtFind.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFind.Size = new System.Drawing.Size(365, 45);
            this.txtFind.TabIndex = 1;
            // 
            // lblTextToFind
            // 
            this.lblTextToFind.Location = new System.Drawing.Point(12, 12);
            this.lblTextToFind.Name = "lblTextToFind";
            this.lblTextToFind.Size = new System.Drawing.Size(97, 20);
            this.lblTextToFind.TabIndex = 0;
            this.lblTextToFind.Text = "Find:";
            // 
            // frmCustomStringReplacementItem
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(420, 479);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomStringReplacementItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "<set at runtime>";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
