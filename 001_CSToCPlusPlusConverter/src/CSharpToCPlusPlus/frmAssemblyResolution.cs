/*
 * Shows the assemblies a conversion could not resolve and lets the user point each one at a dll or
 * exe, drop it for this run, or add it to a saved ignore list. The constructor fills the list with
 * the unresolved references that are not already in the ignore list, and its out parameter reports
 * whether none are left to show. ResolveSelectedAssembly, reached from Browse or a double-click,
 * resolves the chosen file, stores its path in settings and then looks in the same folder for the
 * remaining names. The resolve and ignore handlers close the form once the list is empty, and
 * OnFormClosing records in formClosingOkay whether the caller should go on, which
 * ContinueWithConversion exposes.
 */
namespace CSharpToCPlusPlus
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    internal class frmAssemblyResolution : BaseForm
    {
        /// <summary>
        /// Settings key for the permanent ignore list, stored as one string with a leading colon
        /// and a colon after each name, e.g. ":Foo:Bar:", so a lookup of ":Foo:" cannot match a
        /// name that merely contains Foo.
        /// </summary>
        private const string IGNORED_ASSEMBLIES_CONFIG_KEY = "Ignored assemblies";

        /// <summary>
        /// Set only by the Ignore All and Continue button, so that OnFormClosing skips its
        /// confirmation prompt.
        /// </summary>
        private bool ignoreAllAndContinue;
        /// <summary>
        /// Settings section under which each resolved assembly's chosen path is written, keyed by
        /// the list item text.
        /// </summary>
        private readonly string configSubkey;
        private readonly DataGridViewSetup dgvSetup;
        /// <summary>
        /// Stays false until OnShown, so resizes during creation and initial layout do not adjust
        /// the column width.
        /// </summary>
        private bool formShown = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Button cmdClose;

        private Panel panel1;

        private Button cmdIgnoreForAllConversions;

        private Button cmdIgnoreThisConversion;

        private Label lblIntro;

        private Button cmdAssemblyPath;

        private Label lblAssemblyPath;

        private TextBox txtAssemblyPath;

        private ListView lsvUnresolved;

        private ColumnHeader colUnresolvedAssemblies;

        private Button cmdIgnoreAllAndContinue;

        /// <summary>
        /// Answer read by the caller through ContinueWithConversion; it starts true and is
        /// rewritten by OnFormClosing on every close.
        /// </summary>
        private bool formClosingOkay = true;

        /// <summary>
        /// allAssembliesResolved becomes true only when every unresolved reference was already in
        /// the ignore list, so the caller can skip showing the form. It is set to false first so
        /// every path assigns it.
        /// </summary>
        public frmAssemblyResolution(string configSubkey, string designName, List<AssemblyReferenceInfo> unresolvedAssemblies, out bool allAssembliesResolved)
        {
            this.InitializeComponent();

            allAssembliesResolved = false;

            this.dgvSetup = new DataGridViewSetup(this.lsvUnresolved, this);

            if (designName.Length > 0)
            {
                this.Text += " in " + designName;
            }

            this.lblIntro.Text = "Some referenced assemblies could not be resolved by name or bin path alone. For the best possible conversion, specify the path where " + LorriVik.SpecialCases.App.ProductName + " can find the following assemblies referenced by the original project.";

            this.configSubkey = configSubkey;

            string ignore = TorbeLio.Read(frmAssemblyResolution.IGNORED_ASSEMBLIES_CONFIG_KEY, "");
            foreach (AssemblyReferenceInfo assemblyRefInfo in unresolvedAssemblies)
            {
                bool allowDotNetAssembly;
                assemblyRefInfo.GetAssemblyInfo(out string fullName, out string designItem, out allowDotNetAssembly);
                // Only the full name is checked against the ignore list, wrapped in colons to
                // match the stored format.
                if (CSharpCodeUtil.IndexOf(ignore, ":" + fullName + ":") < 0)
                {
                    ListViewItem item = new ListViewItem();
                    // The text falls back to the design item when there is no full name, and stays
                    // empty when both are empty.
                    if (fullName.Length > 0)
                    {
                        item.Text = fullName;
                    }
                    else if (designItem.Length > 0)
                    {
                        item.Text = designItem;
                    }
                    // The Tag carries the allow-.NET flag, which ResolveSelectedAssembly casts
                    // back to bool and passes to AssemblyReferenceInfo.Resolve.
                    item.Tag = allowDotNetAssembly;
                    this.lsvUnresolved.Items.Add(item);
                }
            }

            // A single entry is preselected so Browse works at once. When nothing remains, the
            // form has nothing to resolve.
            if (this.lsvUnresolved.Items.Count == 1)
            {
                this.lsvUnresolved.Items[0].Selected = true;
            }
            else if (this.lsvUnresolved.Items.Count == 0)
            {
                allAssembliesResolved = true;
            }

            // Both ignore buttons start disabled; lsvUnresolved_SelectedIndexChanged enables them
            // only while exactly one item is selected.
            this.cmdIgnoreThisConversion.Enabled = false;
            this.cmdIgnoreForAllConversions.Enabled = false;
        }

        public bool ContinueWithConversion { get { return this.formClosingOkay; } }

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

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdAssemblyPath_Click(object sender, EventArgs e)
        {
            this.ResolveSelectedAssembly();
        }

        /// <summary>
        /// The close itself is not cancelled here; the outcome only decides what
        /// ContinueWithConversion returns. With items left it is true if the user chose Ignore All
        /// and Continue or confirms the prompt, otherwise false. With an empty list it is true.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (this.lsvUnresolved.Items.Count > 0)
            {
                if (this.ignoreAllAndContinue)
                {
                    this.formClosingOkay = true;
                    return;
                }

                if (SharedForms.Message(this, "Some assemblies have not been resolved. Continue with the conversion anyway?", true))
                {
                    this.formClosingOkay = true;
                    return;
                }

                this.formClosingOkay = false;
                return;
            }

            this.formClosingOkay = true;
        }

        private void lsvUnresolved_DoubleClick(object sender, EventArgs e)
        {
            this.ResolveSelectedAssembly();
        }

        /// <summary>
        /// Needs exactly one selected item, otherwise it prompts and refocuses the list. An empty
        /// path from the file dialog means the user cancelled, and nothing happens.
        /// </summary>
        private void ResolveSelectedAssembly()
        {
            if (this.lsvUnresolved.SelectedItems.Count != 1)
            {
                SharedForms.Message(this, "Select an assembly.");
                this.lsvUnresolved.Focus();
                return;
            }

            string filepath = SharedCommonDialog.GetFilePath("Select the dll/exe for the assembly: " + this.lsvUnresolved.SelectedItems[0].Text, "Assemblies (*.dll;*.exe)|*.dll;*.exe", ".dll", "", "", this);
            if (filepath.Length > 0)
            {
                try
                {
                    SharedCommonDialog.ShowWaitCursor();

                    var selectedItem = this.lsvUnresolved.SelectedItems[0];
                    string error = "";
                    // On success the chosen path is shown and the item removed. The path is saved
                    // under configSubkey and under "lastused", and its folder becomes
                    // DotNetReflection.AdditionalAssemblyLoadPath.
                    if (AssemblyReferenceInfo.Resolve(filepath, (bool)selectedItem.Tag, ref error))
                    {
                        this.txtAssemblyPath.Text = filepath;
                        this.lsvUnresolved.Items.Remove(selectedItem);
                        TorbeLio.Write(this.configSubkey, selectedItem.Text, this.txtAssemblyPath.Text);

                        // use this path for search path in next conversion
                        TorbeLio.Write("lastused", selectedItem.Text, this.txtAssemblyPath.Text);
                        DotNetReflection.AdditionalAssemblyLoadPath = System.IO.Path.GetDirectoryName(filepath);

                        // see if any other assemblies are referenced from this directory
                        string dir = System.IO.Path.GetDirectoryName(filepath);
                        // Tries each remaining name in the chosen folder as a dll, then as an exe;
                        // for folder libs and item Foo the first candidate is libs, the directory
                        // separator, then Foo.dll. After a removal i is decremented so the item
                        // that slid into slot i is not skipped.
                        for (int i = 0; i < this.lsvUnresolved.Items.Count; i++)
                        {
                            string fullPathname = dir + System.IO.Path.DirectorySeparatorChar + this.lsvUnresolved.Items[i].Text + ".dll";
                            if (System.IO.File.Exists(fullPathname))
                            {
                                if (AssemblyReferenceInfo.Resolve(fullPathname, (bool)this.lsvUnresolved.Items[i].Tag, ref error))
                                {
                                    selectedItem = this.lsvUnresolved.Items[i];
                                    this.lsvUnresolved.Items.RemoveAt(i);
                                    i--;
                                    // continue skips the exe check, since slot i now holds a
                                    // different item.
                                    continue;
                                }
                                else if (error.Length > 0)
                                {
                                    SharedForms.ErrorMessage(error);
                                }
                            }

                            fullPathname = dir + System.IO.Path.DirectorySeparatorChar + this.lsvUnresolved.Items[i].Text + ".exe";
                            if (System.IO.File.Exists(fullPathname))
                            {
                                if (AssemblyReferenceInfo.Resolve(fullPathname, (bool)this.lsvUnresolved.Items[i].Tag, ref error))
                                {
                                    selectedItem = this.lsvUnresolved.Items[i];
                                    this.lsvUnresolved.Items.RemoveAt(i);
                                    i--;
                                }
                                else if (error.Length > 0)
                                {
                                    SharedForms.ErrorMessage(error);
                                }
                            }
                        }

                        // Both the chosen assembly and any found in its folder count toward
                        // emptying the list, which ends the dialog.
                        if (this.lsvUnresolved.Items.Count == 0)
                        {
                            SharedForms.InformationMessage("All assemblies have been addressed.");
                            this.Close();
                        }
                    }
                    else if (error.Length > 0)
                    {
                        SharedForms.ErrorMessage(error);
                    }
                }
                catch
                {
                    SharedForms.Message(this, "The file selected could not be loaded as an assembly. See the help file \"Assembly Resolution\" topic.");
                }
                finally
                {
                    SharedCommonDialog.ShowDefaultCursor();
                }
            }
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);

            SharedCommonDialog.DisplayHelp("assembly-resolution");

            // Cancelling the event keeps Windows Forms from entering its context-help mode after
            // the topic is shown.
            e.Cancel = true;
        }

        /// <summary>
        /// Removes the item for this session only; nothing is written to settings, so it comes back
        /// in the next conversion.
        /// </summary>
        private void cmdIgnoreThisConversion_Click(object sender, EventArgs e)
        {
            if (this.lsvUnresolved.SelectedItems.Count != 1)
            {
                SharedForms.Message(this, "Select an assembly.");
                this.lsvUnresolved.Focus();
                return;
            }

            var selectedItem = this.lsvUnresolved.SelectedItems[0];
            this.lsvUnresolved.Items.RemoveAt(selectedItem.Index);

            if (this.lsvUnresolved.Items.Count == 0)
            {
                SharedForms.InformationMessage("All assemblies have been addressed.");
                this.Close();
            }
        }

        private void cmdIgnoreForAllConversions_Click(object sender, EventArgs e)
        {
            if (this.lsvUnresolved.SelectedItems.Count != 1)
            {
                SharedForms.Message(this, "Select an assembly.");
                this.lsvUnresolved.Focus();
                return;
            }

            var selectedItem = this.lsvUnresolved.SelectedItems[0];

            // Appends to the stored list: from an empty setting, adding Foo gives ":Foo:", and
            // then adding Bar gives ":Foo:Bar:".
            string ignore = TorbeLio.Read(frmAssemblyResolution.IGNORED_ASSEMBLIES_CONFIG_KEY, "");
            if (ignore.Length == 0)
            {
                ignore = ":";
            }

            ignore = ignore + selectedItem.Text + ":";
            TorbeLio.Write(frmAssemblyResolution.IGNORED_ASSEMBLIES_CONFIG_KEY, ignore);
            this.lsvUnresolved.Items.RemoveAt(selectedItem.Index);

            if (this.lsvUnresolved.Items.Count == 0)
            {
                SharedForms.InformationMessage("All assemblies have been addressed.");
                this.Close();
            }
        }

        private void cmdIgnoreAllAndContinue_Click(object sender, EventArgs e)
        {
            // The flag must be set before Close, because Close runs OnFormClosing, which reads it.
            this.ignoreAllAndContinue = true;
            this.Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            this.formShown = true;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Before the form is shown, OnLoad has already set the column width once.
            if (this.formShown)
            {
                if (this.dgvSetup != null)
                {
                    this.dgvSetup.SetLastColumnWidth();
                }

                this.Invalidate();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (this.dgvSetup != null)
            {
                this.dgvSetup.SetLastColumnWidth();
            }
        }

        private void lsvUnresolved_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both ignore handlers act on a single selected item, so the buttons follow that same
            // rule.
            this.cmdIgnoreThisConversion.Enabled = (this.lsvUnresolved.SelectedItems.Count == 1);
            this.cmdIgnoreForAllConversions.Enabled = (this.lsvUnresolved.SelectedItems.Count == 1);
        }

        #region codeset

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssemblyResolution));
            this.cmdClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdIgnoreAllAndContinue = new System.Windows.Forms.Button();
            this.cmdIgnoreForAllConversions = new System.Windows.Forms.Button();
            this.cmdIgnoreThisConversion = new System.Windows.Forms.Button();
            this.lblIntro = new System.Windows.Forms.Label();
            this.cmdAssemblyPath = new System.Windows.Forms.Button();
            this.lblAssemblyPath = new System.Windows.Forms.Label();
            this.txtAssemblyPath = new System.Windows.Forms.TextBox();
            this.lsvUnresolved = new System.Windows.Forms.ListView();
            this.colUnresolvedAssemblies = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(563, 385);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(90, 32);
            this.cmdClose.TabIndex = 8;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.cmdIgnoreAllAndContinue);
            this.panel1.Controls.Add(this.cmdIgnoreForAllConversions);
            this.panel1.Controls.Add(this.cmdIgnoreThisConversion);
            this.panel1.Controls.Add(this.lblIntro);
            this.panel1.Controls.Add(this.cmdAssemblyPath);
            this.panel1.Controls.Add(this.lblAssemblyPath);
            this.panel1.Controls.Add(this.txtAssemblyPath);
            this.panel1.Controls.Add(this.lsvUnresolved);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(638, 359);
            this.panel1.TabIndex = 0;
            // 
            // cmdIgnoreAllAndContinue
            // 
            this.cmdIgnoreAllAndContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmdIgnoreAllAndContinue.Location = new System.Drawing.Point(426, 314);
            this.cmdIgnoreAllAndContinue.Name = "cmdIgnoreAllAndContinue";
            this.cmdIgnoreAllAndContinue.Size = new System.Drawing.Size(200, 32);
            this.cmdIgnoreAllAndContinue.TabIndex = 15;
            this.cmdIgnoreAllAndContinue.Text = "Ignore All and &Continue";
            this.cmdIgnoreAllAndContinue.UseVisualStyleBackColor = true;
            this.cmdIgnoreAllAndContinue.Click += new System.EventHandler(this.cmdIgnoreAllAndContinue_Click);
            // 
            // cmdIgnoreForAllConversions
            // 
            this.cmdIgnoreForAllConversions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmdIgnoreForAllConversions.Location = new System.Drawing.Point(219, 314);
            this.cmdIgnoreForAllConversions.Name = "cmdIgnoreForAllConversions";
            this.cmdIgnoreForAllConversions.Size = new System.Drawing.Size(200, 32);
            this.cmdIgnoreForAllConversions.TabIndex = 14;
            this.cmdIgnoreForAllConversions.Text = "Ignore - &All Conversions";
            this.cmdIgnoreForAllConversions.UseVisualStyleBackColor = true;
            this.cmdIgnoreForAllConversions.Click += new System.EventHandler(this.cmdIgnoreForAllConversions_Click);
            // 
            // cmdIgnoreThisConversion
            // 
            this.cmdIgnoreThisConversion.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmdIgnoreThisConversion.Location = new System.Drawing.Point(12, 314);
            this.cmdIgnoreThisConversion.Name = "cmdIgnoreThisConversion";
            this.cmdIgnoreThisConversion.Size = new System.Drawing.Size(200, 32);
            this.cmdIgnoreThisConversion.TabIndex = 13;
            this.cmdIgnoreThisConversion.Text = "Ignore - &This Conversion";
            this.cmdIgnoreThisConversion.UseVisualStyleBackColor = true;
            this.cmdIgnoreThisConversion.Click += new System.EventHandler(this.cmdIgnoreThisConversion_Click);
            // 
            // lblIntro
            // 
            this.lblIntro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIntro.Location = new System.Drawing.Point(12, 12);
            this.lblIntro.Name = "lblIntro";
            this.lblIntro.Size = new System.Drawing.Size(620, 62);
            this.lblIntro.TabIndex = 8;
            this.lblIntro.Text = resources.GetString("lblIntro.Text");
            // 
            // cmdAssemblyPath
            // 
            this.cmdAssemblyPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdAssemblyPath.Location = new System.Drawing.Point(536, 274);
            this.cmdAssemblyPath.Name = "cmdAssemblyPath";
            this.cmdAssemblyPath.Size = new System.Drawing.Size(90, 32);
            this.cmdAssemblyPath.TabIndex = 12;
            this.cmdAssemblyPath.Text = "&Browse...";
            this.cmdAssemblyPath.UseVisualStyleBackColor = true;
            this.cmdAssemblyPath.Click += new System.EventHandler(this.cmdAssemblyPath_Click);
            // 
            // lblAssemblyPath
            // 
            this.lblAssemblyPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAssemblyPath.Location = new System.Drawing.Point(12, 252);
            this.lblAssemblyPath.Name = "lblAssemblyPath";
            this.lblAssemblyPath.Size = new System.Drawing.Size(200, 20);
            this.lblAssemblyPath.TabIndex = 10;
            this.lblAssemblyPath.Text = "Assembly path:";
            // 
            // txtAssemblyPath
            // 
            this.txtAssemblyPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAssemblyPath.Location = new System.Drawing.Point(12, 277);
            this.txtAssemblyPath.Name = "txtAssemblyPath";
            this.txtAssemblyPath.ReadOnly = true;
            this.txtAssemblyPath.Size = new System.Drawing.Size(518, 22);
            this.txtAssemblyPath.TabIndex = 11;
            // 
            // lsvUnresolved
            // 
            this.lsvUnresolved.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvUnresolved.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUnresolvedAssemblies});
            this.lsvUnresolved.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsvUnresolved.HideSelection = false;
            this.lsvUnresolved.Location = new System.Drawing.Point(12, 81);
            this.lsvUnresolved.MultiSelect = false;
            this.lsvUnresolved.Name = "lsvUnresolved";
            this.lsvUnresolved.Size = new System.Drawing.Size(614, 150);
            this.lsvUnresolved.TabIndex = 9;
            this.lsvUnresolved.UseCompatibleStateImageBehavior = false;
            this.lsvUnresolved.View = System.Windows.Forms.View.Details;
            this.lsvUnresolved.SelectedIndexChanged += new System.EventHandler(this.lsvUnresolved_SelectedIndexChanged);
            this.lsvUnresolved.DoubleClick += new System.EventHandler(this.lsvUnresolved_DoubleClick);
            // 
            // colUnresolvedAssemblies
            // 
            this.colUnresolvedAssemblies.Text = "Unresolved Assembly References";
            this.colUnresolvedAssemblies.Width = 545;
            // 
            // frmAssemblyResolution
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(668, 430);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmdClose);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(686, 300);
            this.Name = "frmAssemblyResolution";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resolution of Referenced Assemblies";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
