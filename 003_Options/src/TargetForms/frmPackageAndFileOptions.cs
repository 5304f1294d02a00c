/*
 * Edits the package-naming and output-file settings held in the shared Options object. The
 * constructor copies the current values into the controls. OK writes them back, and Cancel closes
 * without saving. The folder-structure checkbox is tied to the file-per-type checkbox, which
 * enables it and sets it to match.
 */
namespace TargetForms;

internal class frmPackageAndFileOptions : DialogFormBase
{
    #region Fields (10)

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox txtPackageNameIfNoNamespaces;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.CheckBox chkBaseOutputFolderStructureOnPackageStructure;
    private System.Windows.Forms.CheckBox chkFilePerType;
    private System.Windows.Forms.CheckBox chkShowOriginalFileNameForTypesAndMethodDefinitions;
    private System.Windows.Forms.CheckBox chkLowerCasePackageNames;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;

    #endregion Fields

    #region Methods (8)

    public frmPackageAndFileOptions()
    {
        InitializeComponent();

        Text = "Package and File Options";

        // Setting FilePerType can raise CheckedChanged, which overwrites the folder-structure box.
        // That box is therefore loaded next, so the stored value wins.
        txtPackageNameIfNoNamespaces.Text = Options.PackageAndFile.PackageNameIfNoNamespaces;
        txtPackageNameIfNoNamespaces.SelectionStart = 0;
        chkFilePerType.Checked = Options.PackageAndFile.FilePerType;
        chkBaseOutputFolderStructureOnPackageStructure.Checked = Options.PackageAndFile.BaseOutputFolderStructureOnPackageStructure;
        chkLowerCasePackageNames.Checked = Options.PackageAndFile.LowerCasePackageNames;
        // This call is still needed when FilePerType stays false, because then no CheckedChanged
        // event fires to update the enabled state.
        UpdateControlStates();
        chkShowOriginalFileNameForTypesAndMethodDefinitions.Checked = Options.Comments.ShowOriginalFileNameForTypesAndMethodDefinitions;
    }

    private void UpdateControlStates() => chkBaseOutputFolderStructureOnPackageStructure.Enabled = chkFilePerType.Checked;

    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        { base.OnHelpButtonClicked(e); HelpHelper.ShowHelpTopic("package-and-file-options"); e.Cancel = true; }

    private void cmdOK_Click(object sender, System.EventArgs e)
    {
        // Trims whitespace and then trailing dots, so " my.pkg.. " is saved as "my.pkg".
        Options.PackageAndFile.PackageNameIfNoNamespaces = txtPackageNameIfNoNamespaces.Text.Trim().TrimEnd(new char[] {'.'});
        Options.PackageAndFile.FilePerType = chkFilePerType.Checked;
        Options.PackageAndFile.BaseOutputFolderStructureOnPackageStructure = chkBaseOutputFolderStructureOnPackageStructure.Checked;
        Options.PackageAndFile.LowerCasePackageNames = chkLowerCasePackageNames.Checked;
        Options.Comments.ShowOriginalFileNameForTypesAndMethodDefinitions = chkShowOriginalFileNameForTypesAndMethodDefinitions.Checked;
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, System.EventArgs e)
        => Close();

    private void chkFilePerType_CheckedChanged(object sender, System.EventArgs e)
    {
        UpdateControlStates();
        // Turning file-per-type off also clears and disables the folder option, and turning it on
        // checks it again.
        chkBaseOutputFolderStructureOnPackageStructure.Checked = chkFilePerType.Checked;
    }

    private void InitializeComponent()
    {
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        chkLowerCasePackageNames = new System.Windows.Forms.CheckBox();
        txtPackageNameIfNoNamespaces = new System.Windows.Forms.TextBox();
        label2 = new System.Windows.Forms.Label();
        chkBaseOutputFolderStructureOnPackageStructure = new System.Windows.Forms.CheckBox();
        chkFilePerType = new System.Windows.Forms.CheckBox();
        chkShowOriginalFileNameForTypesAndMethodDefinitions = new System.Windows.Forms.CheckBox();
        panel1.SuspendLayout();
        SuspendLayout();

        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(579, 188);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 8;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);

        cmdOK.Location = new System.Drawing.Point(484, 188);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 7;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(cmdOK_Click);

        panel1.BackColor = System.Drawing.SystemColors.Window;
        panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel1.Controls.Add(chkLowerCasePackageNames);
        panel1.Controls.Add(txtPackageNameIfNoNamespaces);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(chkBaseOutputFolderStructureOnPackageStructure);
        panel1.Controls.Add(chkFilePerType);
        panel1.Controls.Add(chkShowOriginalFileNameForTypesAndMethodDefinitions);
        panel1.Location = new System.Drawing.Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(653, 162);
        panel1.TabIndex = 0;

        chkLowerCasePackageNames.Location = new System.Drawing.Point(12, 101);
        chkLowerCasePackageNames.Name = "chkLowerCasePackageNames";
        chkLowerCasePackageNames.Size = new System.Drawing.Size(590, 24);
        chkLowerCasePackageNames.TabIndex = 10;
        chkLowerCasePackageNames.Text = "Convert to lowercase package names (standard Java practice)";
        chkLowerCasePackageNames.UseVisualStyleBackColor = true;

        txtPackageNameIfNoNamespaces.Location = new System.Drawing.Point(410, 12);
        txtPackageNameIfNoNamespaces.Name = "txtPackageNameIfNoNamespaces";
        txtPackageNameIfNoNamespaces.Size = new System.Drawing.Size(230, 22);
        txtPackageNameIfNoNamespaces.TabIndex = 7;

        label2.Location = new System.Drawing.Point(12, 14);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(392, 20);
        label2.TabIndex = 6;
        label2.Text = "Package name if namespace is absent:";

        chkBaseOutputFolderStructureOnPackageStructure.Location = new System.Drawing.Point(12, 76);
        chkBaseOutputFolderStructureOnPackageStructure.Name = "chkBaseOutputFolderStructureOnPackageStructure";
        chkBaseOutputFolderStructureOnPackageStructure.Size = new System.Drawing.Size(636, 24);
        chkBaseOutputFolderStructureOnPackageStructure.TabIndex = 9;
        chkBaseOutputFolderStructureOnPackageStructure.Text = "Base output folder structure on package structure (standard Java practice)";
        chkBaseOutputFolderStructureOnPackageStructure.UseVisualStyleBackColor = true;

        chkFilePerType.Location = new System.Drawing.Point(12, 51);
        chkFilePerType.Name = "chkFilePerType";
        chkFilePerType.Size = new System.Drawing.Size(636, 24);
        chkFilePerType.TabIndex = 8;
        chkFilePerType.Text = "Place types in separate files named after the type (standard Java practice)";
        chkFilePerType.UseVisualStyleBackColor = true;
        chkFilePerType.CheckedChanged += new System.EventHandler(chkFilePerType_CheckedChanged);

        chkShowOriginalFileNameForTypesAndMethodDefinitions.Location = new System.Drawing.Point(12, 126);
        chkShowOriginalFileNameForTypesAndMethodDefinitions.Name = "chkShowOriginalFileNameForTypesAndMethodDefinitions";
        chkShowOriginalFileNameForTypesAndMethodDefinitions.Size = new System.Drawing.Size(590, 24);
        chkShowOriginalFileNameForTypesAndMethodDefinitions.TabIndex = 11;
        chkShowOriginalFileNameForTypesAndMethodDefinitions.Text = "Show the original file name for types and method definitions";
        chkShowOriginalFileNameForTypesAndMethodDefinitions.UseVisualStyleBackColor = true;

        AcceptButton = cmdOK;
        AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(682, 232);
        Controls.Add(panel1);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmPackageAndFileOptions";
        ShowIcon = false;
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
}
