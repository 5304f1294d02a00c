/*
 * Dialog that edits general, output, project and Python conversion settings held in the static
 * Options groups. The constructor copies each setting into its control. The change handlers enable
 * dependent controls only when they apply. cmdOK_Click writes every control back and closes with
 * DialogResult.OK, while Cancel closes without touching Options.
 */
using System;
using ConversionGUI.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace CSharpToPython.PythonConverter;
using RegionHandling = CSharpToPython.Region;

class frmMiscOptions : VSForm
{
    IContainer components;
    Button cmdCancel;
    Button cmdOK;
    Panel panel2;
    CheckBox chkCopyNonCodeFiles;
    CheckBox chkBypassAssemblyResolutionDialogs;
    GroupBox groupBox1;
    RadioButton optRegionRemove;
    RadioButton optRegionComment;
    CheckBox chkGeneratePythonMainFunction;
    GroupBox groupBox3;
    Label lblIndentType;
    RadioButton optSpaces;
    RadioButton optTabs;
    Label lblNumberSpaces;
    NumericUpDown numNumberOfSpaces;
    GroupBox groupBox4;
    RadioButton optSlashN;
    RadioButton optSlashRSlashN;
    CheckBox chkWalrusOperator;
    CheckBox chkMatchCase;
    CheckBox chkIncludeTypeHints;
    CheckBox chkLimitOptionalTypeHintsToOuterLevel;

    public frmMiscOptions() : base()
    {
        InitializeComponent();
        Text = "Miscellaneous Options";

        if (Options.General.UseSlashN)
        {
            optSlashN.Checked = true;
        }
        else
        {
            optSlashRSlashN.Checked = true;
        }

        // Any region setting other than CommentRegion shows as Remove, and OK then saves
        // RemoveRegion.
        if (Options.Output.Regions == RegionHandling.CommentRegion)
        {
            optRegionComment.Checked = true;
        }
        else
        {
            optRegionRemove.Checked = true;
        }

        // The spin box accepts only 2 to 8, so a stored count outside that range makes this
        // assignment throw.
        numNumberOfSpaces.Value = Options.General.NumberOfSpaces;
        if (Options.General.UseTabs)
        {
            optTabs.Checked = true;
        }
        else
        {
            optSpaces.Checked = true;
        }

        // Called directly because no CheckedChanged fires when optSpaces keeps its designer
        // default of checked.
        SetIndentControls();
        // If this changes the value, it fires chkIncludeTypeHints_CheckedChanged, which forces the
        // limit box on; the LimitToOuter assignment below must come after it to restore the stored
        // value.
        chkIncludeTypeHints.Checked = Options.Python.IncludeTypeHints;
        if (Options.Python.IncludeTypeHints)
        {
            chkLimitOptionalTypeHintsToOuterLevel.Checked = Options.Python.LimitToOuter;
        }
        else
        {
            // With type hints off, the limit box stays disabled, and the stored LimitToOuter is
            // kept because OK saves it only when hints are on.
            chkLimitOptionalTypeHintsToOuterLevel.Enabled = false;
        }

        chkBypassAssemblyResolutionDialogs.Checked = Options.Projects.BypassAssemblyResolutionDialogs;
        chkCopyNonCodeFiles.Checked = Options.General.CopyNonCodeFiles;
        chkGeneratePythonMainFunction.Checked = Options.Output.GenerateMainFunction;
        chkWalrusOperator.Checked = Options.Python.UseWalrusOperator;
        chkMatchCase.Checked = Options.Python.UseMatchCase;
    }

    void SetIndentControls()
    {
        lblNumberSpaces.Enabled = optSpaces.Checked;
        numNumberOfSpaces.Enabled = optSpaces.Checked;
    }

    /// <summary>
    /// Fires on both check and uncheck, so choosing Tabs also refreshes the spaces controls.
    /// </summary>
    void optSpaces_CheckedChanged(object sender, EventArgs e)
    {
        SetIndentControls();
    }

    /// <summary>
    /// The spaces count is saved even when Tabs is chosen, so it survives a later switch back.
    /// </summary>
    void cmdOK_Click(object sender, EventArgs e)
    {
        Options.General.UseSlashN = optSlashN.Checked;
        if (optRegionComment.Checked)
        {
            Options.Output.Regions = RegionHandling.CommentRegion;
        }
        else
        {
            Options.Output.Regions = RegionHandling.RemoveRegion;
        }

        Options.General.NumberOfSpaces = (int)numNumberOfSpaces.Value;
        Options.General.UseTabs = optTabs.Checked;
        Options.Python.IncludeTypeHints = chkIncludeTypeHints.Checked;
        if (chkIncludeTypeHints.Checked)
        {
            Options.Python.LimitToOuter = chkLimitOptionalTypeHintsToOuterLevel.Checked;
        }

        Options.Projects.BypassAssemblyResolutionDialogs = chkBypassAssemblyResolutionDialogs.Checked;
        Options.General.CopyNonCodeFiles = chkCopyNonCodeFiles.Checked;
        Options.Output.GenerateMainFunction = chkGeneratePythonMainFunction.Checked;
        Options.Python.UseWalrusOperator = chkWalrusOperator.Checked;
        Options.Python.UseMatchCase = chkMatchCase.Checked;

        DialogResult = DialogResult.OK;
        Close();
    }

    void cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Setting Cancel stops the default help-button behaviour once the help topic has been shown.
    /// </summary>
    protected override void OnHelpButtonClicked(CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        Help.ShowDialog("misc-options");
        e.Cancel = true;
    }

    /// <summary>
    /// Turning hints on always checks the limit box, replacing any earlier choice.
    /// </summary>
    void chkIncludeTypeHints_CheckedChanged(object sender, EventArgs e)
    {
        chkLimitOptionalTypeHintsToOuterLevel.Enabled = chkIncludeTypeHints.Checked;
        if (chkIncludeTypeHints.Checked)
        {
            chkLimitOptionalTypeHintsToOuterLevel.Checked = true;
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

    /// <summary>
    /// Designer layout: places the controls, sets the tab order and the 2 to 8 spin range, and
    /// wires the accept and cancel buttons; the placeholder title is replaced in the constructor.
    /// </summary>
    void InitializeComponent()
    {
        this.cmdCancel = new Button();
        this.cmdOK = new Button();
        this.panel2 = new Panel();
        this.chkLimitOptionalTypeHintsToOuterLevel = new CheckBox();
        this.chkIncludeTypeHints = new CheckBox();
        this.chkMatchCase = new CheckBox();
        this.chkWalrusOperator = new CheckBox();
        this.groupBox3 = new GroupBox();
        this.lblIndentType = new Label();
        this.optSpaces = new RadioButton();
        this.optTabs = new RadioButton();
        this.lblNumberSpaces = new Label();
        this.numNumberOfSpaces = new NumericUpDown();
        this.groupBox4 = new GroupBox();
        this.optSlashN = new RadioButton();
        this.optSlashRSlashN = new RadioButton();
        this.chkGeneratePythonMainFunction = new CheckBox();
        this.groupBox1 = new GroupBox();
        this.optRegionRemove = new RadioButton();
        this.optRegionComment = new RadioButton();
        this.chkCopyNonCodeFiles = new CheckBox();
        this.chkBypassAssemblyResolutionDialogs = new CheckBox();
        this.panel2.SuspendLayout();
        this.groupBox3.SuspendLayout();
        ((ISupportInitialize)this.numNumberOfSpaces).BeginInit();
        this.groupBox4.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        //
        // cmdCancel
        //
        this.cmdCancel.DialogResult = DialogResult.Cancel;
        this.cmdCancel.Location = new Point(607, 517);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new Size(100, 32);
        this.cmdCancel.TabIndex = 60;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
        //
        // cmdOK
        //
        this.cmdOK.Location = new Point(502, 517);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new Size(100, 32);
        this.cmdOK.TabIndex = 59;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
        //
        // panel2
        //
        this.panel2.BackColor = SystemColors.Window;
        this.panel2.BorderStyle = BorderStyle.FixedSingle;
        this.panel2.Controls.Add(this.chkLimitOptionalTypeHintsToOuterLevel);
        this.panel2.Controls.Add(this.chkIncludeTypeHints);
        this.panel2.Controls.Add(this.chkMatchCase);
        this.panel2.Controls.Add(this.chkWalrusOperator);
        this.panel2.Controls.Add(this.groupBox3);
        this.panel2.Controls.Add(this.groupBox4);
        this.panel2.Controls.Add(this.chkGeneratePythonMainFunction);
        this.panel2.Controls.Add(this.groupBox1);
        this.panel2.Controls.Add(this.chkCopyNonCodeFiles);
        this.panel2.Controls.Add(this.chkBypassAssemblyResolutionDialogs);
        this.panel2.Location = new Point(15, 15);
        this.panel2.Name = "panel2";
        this.panel2.Size = new Size(692, 491);
        this.panel2.TabIndex = 0;
        //
        // chkLimitOptionalTypeHintsToOuterLevel
        //
        this.chkLimitOptionalTypeHintsToOuterLevel.Location = new Point(45, 324);
        this.chkLimitOptionalTypeHintsToOuterLevel.Name = "chkLimitOptionalTypeHintsToOuterLevel";
        this.chkLimitOptionalTypeHintsToOuterLevel.Size = new Size(396, 24);
        this.chkLimitOptionalTypeHintsToOuterLevel.TabIndex = 7;
        this.chkLimitOptionalTypeHintsToOuterLevel.Text = "Limit 'Optional' type hints to the outer level";
        this.chkLimitOptionalTypeHintsToOuterLevel.UseVisualStyleBackColor = true;
        //
        // chkIncludeTypeHints
        //
        this.chkIncludeTypeHints.Location = new Point(12, 299);
        this.chkIncludeTypeHints.Name = "chkIncludeTypeHints";
        this.chkIncludeTypeHints.Size = new Size(231, 24);
        this.chkIncludeTypeHints.TabIndex = 6;
        this.chkIncludeTypeHints.Text = "Include type hints";
        this.chkIncludeTypeHints.UseVisualStyleBackColor = true;
        this.chkIncludeTypeHints.CheckedChanged += new EventHandler(this.chkIncludeTypeHints_CheckedChanged);
        //
        // chkMatchCase
        //
        this.chkMatchCase.Location = new Point(12, 454);
        this.chkMatchCase.Name = "chkMatchCase";
        this.chkMatchCase.Size = new Size(481, 24);
        this.chkMatchCase.TabIndex = 16;
        this.chkMatchCase.Text = "Convert 'switch/case' to Python 3.10 'match/case'";
        this.chkMatchCase.UseVisualStyleBackColor = true;
        //
        // chkWalrusOperator
        //
        this.chkWalrusOperator.Location = new Point(12, 429);
        this.chkWalrusOperator.Name = "chkWalrusOperator";
        this.chkWalrusOperator.Size = new Size(667, 24);
        this.chkWalrusOperator.TabIndex = 15;
        this.chkWalrusOperator.Text = "Use the Python 3.8 'walrus operator' to handle assignments within expressions";
        this.chkWalrusOperator.UseVisualStyleBackColor = true;
        //
        // groupBox3
        //
        this.groupBox3.Controls.Add(this.lblIndentType);
        this.groupBox3.Controls.Add(this.optSpaces);
        this.groupBox3.Controls.Add(this.optTabs);
        this.groupBox3.Controls.Add(this.lblNumberSpaces);
        this.groupBox3.Controls.Add(this.numNumberOfSpaces);
        this.groupBox3.Location = new Point(12, 177);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new Size(466, 100);
        this.groupBox3.TabIndex = 2;
        this.groupBox3.TabStop = false;
        this.groupBox3.Text = "Indentation";
        //
        // lblIndentType
        //
        this.lblIndentType.Location = new Point(30, 30);
        this.lblIndentType.Name = "lblIndentType";
        this.lblIndentType.Size = new Size(201, 20);
        this.lblIndentType.TabIndex = 0;
        this.lblIndentType.Text = "Preferred type";
        //
        // optSpaces
        //
        this.optSpaces.Checked = true;
        this.optSpaces.Location = new Point(256, 28);
        this.optSpaces.Name = "optSpaces";
        this.optSpaces.Size = new Size(110, 24);
        this.optSpaces.TabIndex = 1;
        this.optSpaces.TabStop = true;
        this.optSpaces.Text = "Spaces";
        this.optSpaces.UseVisualStyleBackColor = true;
        this.optSpaces.CheckedChanged += new EventHandler(this.optSpaces_CheckedChanged);
        //
        // optTabs
        //
        this.optTabs.Location = new Point(373, 28);
        this.optTabs.Name = "optTabs";
        this.optTabs.Size = new Size(87, 24);
        this.optTabs.TabIndex = 2;
        this.optTabs.Text = "Tabs";
        this.optTabs.UseVisualStyleBackColor = true;
        //
        // lblNumberSpaces
        //
        this.lblNumberSpaces.Location = new Point(30, 65);
        this.lblNumberSpaces.Name = "lblNumberSpaces";
        this.lblNumberSpaces.Size = new Size(201, 20);
        this.lblNumberSpaces.TabIndex = 3;
        this.lblNumberSpaces.Text = "Number of spaces";
        //
        // numNumberOfSpaces
        //
        this.numNumberOfSpaces.Location = new Point(256, 62);
        this.numNumberOfSpaces.Maximum = 8;
        this.numNumberOfSpaces.Minimum = 2;
        this.numNumberOfSpaces.Name = "numNumberOfSpaces";
        this.numNumberOfSpaces.Size = new Size(44, 22);
        this.numNumberOfSpaces.TabIndex = 4;
        this.numNumberOfSpaces.Value = 4;
        //
        // groupBox4
        //
        this.groupBox4.Controls.Add(this.optSlashN);
        this.groupBox4.Controls.Add(this.optSlashRSlashN);
        this.groupBox4.Location = new Point(12, 12);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.Size = new Size(213, 65);
        this.groupBox4.TabIndex = 0;
        this.groupBox4.TabStop = false;
        this.groupBox4.Text = "Line endings";
        //
        // optSlashN
        //
        this.optSlashN.Location = new Point(123, 30);
        this.optSlashN.Name = "optSlashN";
        this.optSlashN.Size = new Size(73, 24);
        this.optSlashN.TabIndex = 1;
        this.optSlashN.Text = "\\n";
        this.optSlashN.UseVisualStyleBackColor = true;
        //
        // optSlashRSlashN
        //
        this.optSlashRSlashN.Location = new Point(30, 30);
        this.optSlashRSlashN.Name = "optSlashRSlashN";
        this.optSlashRSlashN.Size = new Size(80, 24);
        this.optSlashRSlashN.TabIndex = 0;
        this.optSlashRSlashN.Text = "\\r\\n";
        this.optSlashRSlashN.UseVisualStyleBackColor = true;
        //
        // chkGeneratePythonMainFunction
        //
        this.chkGeneratePythonMainFunction.Location = new Point(12, 404);
        this.chkGeneratePythonMainFunction.Name = "chkGeneratePythonMainFunction";
        this.chkGeneratePythonMainFunction.Size = new Size(636, 24);
        this.chkGeneratePythonMainFunction.TabIndex = 14;
        this.chkGeneratePythonMainFunction.Text = "Generate a Python 'main' function to call the original C# 'Main' method, if found";
        this.chkGeneratePythonMainFunction.UseVisualStyleBackColor = true;
        //
        // groupBox1
        //
        this.groupBox1.Controls.Add(this.optRegionRemove);
        this.groupBox1.Controls.Add(this.optRegionComment);
        this.groupBox1.Location = new Point(12, 95);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new Size(342, 65);
        this.groupBox1.TabIndex = 1;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Handling of preprocessor '#region'";
        //
        // optRegionRemove
        //
        this.optRegionRemove.Location = new Point(187, 30);
        this.optRegionRemove.Name = "optRegionRemove";
        this.optRegionRemove.Size = new Size(145, 24);
        this.optRegionRemove.TabIndex = 1;
        this.optRegionRemove.Text = "Remove";
        this.optRegionRemove.UseVisualStyleBackColor = true;
        //
        // optRegionComment
        //
        this.optRegionComment.Location = new Point(30, 30);
        this.optRegionComment.Name = "optRegionComment";
        this.optRegionComment.Size = new Size(143, 24);
        this.optRegionComment.TabIndex = 0;
        this.optRegionComment.Text = "Comment";
        this.optRegionComment.UseVisualStyleBackColor = true;
        //
        // chkCopyNonCodeFiles
        //
        this.chkCopyNonCodeFiles.Location = new Point(12, 379);
        this.chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
        this.chkCopyNonCodeFiles.Size = new Size(484, 24);
        this.chkCopyNonCodeFiles.TabIndex = 13;
        this.chkCopyNonCodeFiles.Text = "Copy non-code files in project or folder conversions";
        this.chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
        //
        // chkBypassAssemblyResolutionDialogs
        //
        this.chkBypassAssemblyResolutionDialogs.Location = new Point(12, 354);
        this.chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
        this.chkBypassAssemblyResolutionDialogs.Size = new Size(354, 24);
        this.chkBypassAssemblyResolutionDialogs.TabIndex = 12;
        this.chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
        this.chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
        //
        // frmMiscOptions
        //
        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new SizeF(120F, 120F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new Size(723, 565);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.cmdCancel);
        this.Controls.Add(this.cmdOK);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmMiscOptions";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        this.panel2.ResumeLayout(false);
        this.groupBox3.ResumeLayout(false);
        ((ISupportInitialize)this.numNumberOfSpaces).EndInit();
        this.groupBox4.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
