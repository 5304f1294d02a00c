/*
 * Edits the saved list of types to leave out of conversion. The constructor loads
 * TorbeLio.OmitTypes into a sorted list view, and Add and Delete change only that list view. OK
 * checks every entry before writing the whole list back and returning DialogResult.OK, and Cancel
 * closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using LorriVik.SpecialCases;

namespace CSharpToCPlusPlus
{
    internal class frmBypassTypeConversion : BaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Button cmdCancel;

        private Button cmdOK;

        private Panel panel1;

        private Button cmdDeleteType;

        private Button cmdAddType;

        private ListView lsvOmitTypes;

        private ColumnHeader columnHeader1;

        private Label lblBypass;

        public frmBypassTypeConversion()
        {
            this.InitializeComponent();

            this.Text = "Omit Types from Conversion";

            // The single column takes 95% of the list width; for 574 pixels that is (int)545.3,
            // which is 545.
            this.lsvOmitTypes.Columns[0].Width = (int)(this.lsvOmitTypes.Width * 0.95);

            foreach (string omitType in TorbeLio.OmitTypes)
            {
                ListViewItem listItem = new ListViewItem(omitType);
                this.lsvOmitTypes.Items.Add(listItem);
            }

            // Delete stays disabled until lsvOmitTypes_SelectedIndexChanged sees exactly one
            // selected item.
            this.cmdDeleteType.Enabled = false;
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            List<string> usedTypes = new List<string>();
            foreach (ListViewItem item in this.lsvOmitTypes.Items)
            {
                usedTypes.Add(item.Text);
            }

            // The current entries are passed to frmGetName. The new name is added only when that
            // dialog returns OK, and the list's ascending sort decides its place.
            using (frmGetName form = new frmGetName("Add Type to Omit", "Fully qualified type", usedTypes, true))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    this.lsvOmitTypes.Items.Add(new ListViewItem(form.EnteredName));
                }
            }
        }

        private void cmdDel_Click(object sender, EventArgs e)
        {
            if (this.lsvOmitTypes.SelectedItems.Count == 1)
            {
                // Delete is disabled again because removing the item leaves nothing selected.
                this.lsvOmitTypes.Items.RemoveAt(this.lsvOmitTypes.SelectedIndices[0]);
                this.cmdDeleteType.Enabled = false;
            }
        }

        private void lsvOmitTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.cmdDeleteType.Enabled = (this.lsvOmitTypes.SelectedItems.Count == 1);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            var omitTypes = new List<string>();

            // Entries are checked in list order, which is ascending because of the list's Sorting.
            // The first failing entry shows a message and returns, so nothing is saved until every
            // entry passes.
            for (int index = 0; index < this.lsvOmitTypes.Items.Count; index++)
            {
                string omitType = this.lsvOmitTypes.Items[index].Text;
                if (!StringFunctions.IsValidIdentifier(omitType))
                {
                    SharedForms.Message(this, "The term '" + omitType + "' does not have identifier format.");
                    return;
                }

                if (LanguageKeywords.IsCSharpKeyword(omitType))
                {
                    SharedForms.Message(this, "The term '" + omitType + "' is a " + App.SourceLanguage + " language keyword.");
                    return;
                }

                if (LanguageKeywords.IsCPlusPlusKeyword(omitType))
                {
                    SharedForms.Message(this, "The term '" + omitType + "' is a " + App.ConvertedLanguage + " language keyword.");
                    return;
                }

                omitTypes.Add(omitType);
            }

            // Replaces the stored list wholesale; an empty list view saves an empty list.
            TorbeLio.OmitTypes = omitTypes;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// cmdCancel also carries DialogResult.Cancel and is the form's CancelButton, so Escape
        /// closes the form without saving as well.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);

            SharedCommonDialog.DisplayHelp("bypass-type-conversion");

            // Cancelling the event keeps Windows Forms from entering its context-help mode after
            // the topic is shown.
            e.Cancel = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool BaseDispose)
        {
            if (BaseDispose && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(BaseDispose);
        }

        #region codeset

        private void InitializeComponent()
        {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdDeleteType = new System.Windows.Forms.Button();
            this.cmdAddType = new System.Windows.Forms.Button();
            this.lsvOmitTypes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lblBypass = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(525, 318);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(90, 32);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(430, 318);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(90, 32);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.cmdDeleteType);
            this.panel1.Controls.Add(this.cmdAddType);
            this.panel1.Controls.Add(this.lsvOmitTypes);
            this.panel1.Controls.Add(this.lblBypass);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 292);
            this.panel1.TabIndex = 0;
            // 
            // cmdDeleteType
            // 
            this.cmdDeleteType.Location = new System.Drawing.Point(107, 249);
            this.cmdDeleteType.Name = "cmdDeleteType";
            this.cmdDeleteType.Size = new System.Drawing.Size(90, 32);
            this.cmdDeleteType.TabIndex = 7;
            this.cmdDeleteType.Text = "&Delete";
            this.cmdDeleteType.UseVisualStyleBackColor = true;
            this.cmdDeleteType.Click += new System.EventHandler(this.cmdDel_Click);
            // 
            // cmdAddType
            // 
            this.cmdAddType.Location = new System.Drawing.Point(12, 249);
            this.cmdAddType.Name = "cmdAddType";
            this.cmdAddType.Size = new System.Drawing.Size(90, 32);
            this.cmdAddType.TabIndex = 6;
            this.cmdAddType.Text = "&Add...";
            this.cmdAddType.UseVisualStyleBackColor = true;
            this.cmdAddType.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // lsvOmitTypes
            // 
            this.lsvOmitTypes.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lsvOmitTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lsvOmitTypes.FullRowSelect = true;
            this.lsvOmitTypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsvOmitTypes.HideSelection = false;
            this.lsvOmitTypes.Location = new System.Drawing.Point(12, 37);
            this.lsvOmitTypes.MultiSelect = false;
            this.lsvOmitTypes.Name = "lsvOmitTypes";
            this.lsvOmitTypes.ShowItemToolTips = true;
            this.lsvOmitTypes.Size = new System.Drawing.Size(574, 206);
            this.lsvOmitTypes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lsvOmitTypes.TabIndex = 5;
            this.lsvOmitTypes.UseCompatibleStateImageBehavior = false;
            this.lsvOmitTypes.View = System.Windows.Forms.View.Details;
            this.lsvOmitTypes.SelectedIndexChanged += new System.EventHandler(this.lsvOmitTypes_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 160;
            // 
            // lblBypass
            // 
            this.lblBypass.Location = new System.Drawing.Point(12, 12);
            this.lblBypass.Name = "lblBypass";
            this.lblBypass.Size = new System.Drawing.Size(574, 20);
            this.lblBypass.TabIndex = 4;
            this.lblBypass.Text = "Omit the following types from conversion:";
            // 
            // frmBypassTypeConversion
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(629, 362);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(501, 346);
            this.Name = "frmBypassTypeConversion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "<set at runtime>";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
