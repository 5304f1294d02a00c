using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

class frmNamingConventions : BaseForm
{
    private IContainer components;
    private TabControl tabMain;
    private TabPage tabLocals;
    private RadioButton optLocalsUpperCamelCase;
    private RadioButton optLocalsUnchanged;
    private RadioButton optLocalsLowerCamelCase;
    private RadioButton optLocalsSnakeCase;
    private TabPage tabMethods;
    private RadioButton optMethodsUnchanged;
    private RadioButton optMethodsLowerCamelCase;
    private RadioButton optMethodsSnakeCase;
    private TabPage tabPrivateFields;
    private TabPage tabClassConstants;
    private TabPage tabEnumValues;
    private TabPage tabTypes;
    private TabPage tabNamespaces;
    private RadioButton optMethodsUpperCamelCase;
    private RadioButton optClassConstantsUpperCamelCase;
    private RadioButton optClassConstantsUnchanged;
    private RadioButton optClassConstantsSnakeCase;
    private RadioButton optEnumValuesUpperCamelCase;
    private RadioButton optEnumValuesUnchanged;
    private RadioButton optEnumValuesSnakeCase;
    private RadioButton optClassConstantsAllCaps;
    private RadioButton optEnumValuesAllCaps;
    private RadioButton optTypesUpperCamelCase;
    private RadioButton optTypesUnchanged;
    private RadioButton optTypesSnakeCase;
    private RadioButton optNamespacesUpperCamelCase;
    private RadioButton optNamespacesUnchanged;
    private RadioButton optNamespacesSnakeCase;
    private CheckBox chkUnderscoreForPrivateFields;
    private RadioButton optPrivateFieldsUpperCamelCase;
    private RadioButton optPrivateFieldsUnchanged;
    private RadioButton optPrivateFieldsLowerCamelCase;
    private RadioButton optPrivateFieldsSnakeCase;
    private TabPage tabNonPrivateFields;
    private RadioButton optFieldsUpperCamelCase;
    private RadioButton optFieldsUnchanged;
    private RadioButton optFieldsLowerCamelCase;
    private RadioButton optFieldsSnakeCase;
    private CheckBox chkUnderscoreForNonPrivateFields;
    private Button cmdCancel;
    private Button cmdOK;
    private CheckBox chkApplyToExternalMethods;
    private TabPage tabLocalConstants;
    private RadioButton optLocalConstantsAllCaps;
    private RadioButton optLocalConstantsUpperCamelCase;
    private RadioButton optLocalConstantsUnchanged;
    private RadioButton optLocalConstantsSnakeCase;

    public frmNamingConventions(int initialTabIndex)
    {
        InitializeComponent();
        Text = "Naming Conventions";

        switch (NamingConventionSettings.LocalsAndParameters)
        {
            case NamingConvention.UpperCamelCase:
                optLocalsUpperCamelCase.Checked = true;
                break;
            case NamingConvention.LowerCamelCase:
                optLocalsLowerCamelCase.Checked = true;
                break;
            case NamingConvention.SnakeCase:
                optLocalsSnakeCase.Checked = true;
                break;
            default:
                optLocalsUnchanged.Checked = true;
                break;
        }

        chkApplyToExternalMethods.Visible = false;
        switch (NamingConventionSettings.Methods)
        {
            case NamingConvention.UpperCamelCase:
                optMethodsUpperCamelCase.Checked = true;
                break;
            case NamingConvention.LowerCamelCase:
                optMethodsLowerCamelCase.Checked = true;
                break;
            case NamingConvention.SnakeCase:
                optMethodsSnakeCase.Checked = true;
                break;
            default:
                optMethodsUnchanged.Checked = true;
                break;
        }

        switch (NamingConventionSettings.NonPrivateFields)
        {
            case NamingConvention.UpperCamelCase:
                optFieldsUpperCamelCase.Checked = true;
                break;
            case NamingConvention.LowerCamelCase:
                optFieldsLowerCamelCase.Checked = true;
                break;
            case NamingConvention.SnakeCase:
                optFieldsSnakeCase.Checked = true;
                break;
            default:
                optFieldsUnchanged.Checked = true;
                break;
        }
        chkUnderscoreForNonPrivateFields.Checked = NamingConventionSettings.UnderscoreForNonPrivateFields;

        switch (NamingConventionSettings.PrivateFields)
        {
            case NamingConvention.UpperCamelCase:
                optPrivateFieldsUpperCamelCase.Checked = true;
                break;
            case NamingConvention.LowerCamelCase:
                optPrivateFieldsLowerCamelCase.Checked = true;
                break;
            case NamingConvention.SnakeCase:
                optPrivateFieldsSnakeCase.Checked = true;
                break;
            default:
                optPrivateFieldsUnchanged.Checked = true;
                break;
        }
        chkUnderscoreForPrivateFields.Checked = NamingConventionSettings.UnderscoreForPrivateFields;

        switch (NamingConventionSettings.ClassConstants)
        {
            case NamingConvention.UpperCamelCase:
                optClassConstantsUpperCamelCase.Checked = true;
                break;
            case NamingConvention.AllCaps:
                optClassConstantsAllCaps.Checked = true;
                break;
            case NamingConvention.SnakeCase:
                optClassConstantsSnakeCase.Checked = true;
                break;
            default:
                optClassConstantsUnchanged.Checked = true;
                break;
        }

        switch (NamingConventionSettings.LocalConstants)
        {
            case NamingConvention.UpperCamelCase:
                optLocalConstantsUpperCamelCase.Checked = true;
                break;
            case NamingConvention.AllCaps:
                optLocalConstantsAllCaps.Checked = true;
                break;
            case NamingConvention.SnakeCase:
                optLocalConstantsSnakeCase.Checked = true;
                break;
            default:
                optLocalConstantsUnchanged.Checked = true;
                break;
        }

        switch (NamingConventionSettings.EnumValues)
        {
            case NamingConvention.UpperCamelCase:
                optEnumValuesUpperCamelCase.Checked = true;
                break;
            case NamingConvention.AllCaps:
                optEnumValuesAllCaps.Checked = true;
                break;
            case NamingConvention.SnakeCase:
                optEnumValuesSnakeCase.Checked = true;
                break;
            default:
                optEnumValuesUnchanged.Checked = true;
                break;
        }

        switch (NamingConventionSettings.Types)
        {
            case NamingConvention.UpperCamelCase:
                optTypesUpperCamelCase.Checked = true;
                break;
            case NamingConvention.SnakeCase:
                optTypesSnakeCase.Checked = true;
                break;
            default:
                optTypesUnchanged.Checked = true;
                break;
        }

        tabMain.TabPages.Remove(tabNamespaces);
        if (initialTabIndex > -1)
        {
            tabMain.SelectedIndex = initialTabIndex;
        }
    }

    protected override void OnHelpButtonClicked(CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        HelpSystem.ShowTopic("naming-conventions");
        e.Cancel = true;
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        if (optLocalsSnakeCase.Checked)
            NamingConventionSettings.LocalsAndParameters = NamingConvention.SnakeCase;
        else if (optLocalsLowerCamelCase.Checked)
            NamingConventionSettings.LocalsAndParameters = NamingConvention.LowerCamelCase;
        else if (optLocalsUpperCamelCase.Checked)
            NamingConventionSettings.LocalsAndParameters = NamingConvention.UpperCamelCase;
        else
            NamingConventionSettings.LocalsAndParameters = NamingConvention.None;

        if (optMethodsSnakeCase.Checked)
            NamingConventionSettings.Methods = NamingConvention.SnakeCase;
        else if (optMethodsLowerCamelCase.Checked)
            NamingConventionSettings.Methods = NamingConvention.LowerCamelCase;
        else if (optMethodsUpperCamelCase.Checked)
            NamingConventionSettings.Methods = NamingConvention.UpperCamelCase;
        else
            NamingConventionSettings.Methods = NamingConvention.None;

        if (optFieldsSnakeCase.Checked)
            NamingConventionSettings.NonPrivateFields = NamingConvention.SnakeCase;
        else if (optFieldsLowerCamelCase.Checked)
            NamingConventionSettings.NonPrivateFields = NamingConvention.LowerCamelCase;
        else if (optFieldsUpperCamelCase.Checked)
            NamingConventionSettings.NonPrivateFields = NamingConvention.UpperCamelCase;
        else
            NamingConventionSettings.NonPrivateFields = NamingConvention.None;
        NamingConventionSettings.UnderscoreForNonPrivateFields = chkUnderscoreForNonPrivateFields.Checked;

        if (optPrivateFieldsSnakeCase.Checked)
            NamingConventionSettings.PrivateFields = NamingConvention.SnakeCase;
        else if (optPrivateFieldsLowerCamelCase.Checked)
            NamingConventionSettings.PrivateFields = NamingConvention.LowerCamelCase;
        else if (optPrivateFieldsUpperCamelCase.Checked)
            NamingConventionSettings.PrivateFields = NamingConvention.UpperCamelCase;
        else
            NamingConventionSettings.PrivateFields = NamingConvention.None;
        NamingConventionSettings.UnderscoreForPrivateFields = chkUnderscoreForPrivateFields.Checked;

        if (optClassConstantsSnakeCase.Checked)
            NamingConventionSettings.ClassConstants = NamingConvention.SnakeCase;
        else if (optClassConstantsAllCaps.Checked)
            NamingConventionSettings.ClassConstants = NamingConvention.AllCaps;
        else if (optClassConstantsUpperCamelCase.Checked)
            NamingConventionSettings.ClassConstants = NamingConvention.UpperCamelCase;
        else
            NamingConventionSettings.ClassConstants = NamingConvention.None;

        if (optLocalConstantsSnakeCase.Checked)
            NamingConventionSettings.LocalConstants = NamingConvention.SnakeCase;
        else if (optLocalConstantsAllCaps.Checked)
            NamingConventionSettings.LocalConstants = NamingConvention.AllCaps;
        else if (optLocalConstantsUpperCamelCase.Checked)
            NamingConventionSettings.LocalConstants = NamingConvention.UpperCamelCase;
        else
            NamingConventionSettings.LocalConstants = NamingConvention.None;

        if (optEnumValuesSnakeCase.Checked)
            NamingConventionSettings.EnumValues = NamingConvention.SnakeCase;
        else if (optEnumValuesAllCaps.Checked)
            NamingConventionSettings.EnumValues = NamingConvention.AllCaps;
        else if (optEnumValuesUpperCamelCase.Checked)
            NamingConventionSettings.EnumValues = NamingConvention.UpperCamelCase;
        else
            NamingConventionSettings.EnumValues = NamingConvention.None;

        if (optTypesSnakeCase.Checked)
            NamingConventionSettings.Types = NamingConvention.SnakeCase;
        else if (optTypesUpperCamelCase.Checked)
            NamingConventionSettings.Types = NamingConvention.UpperCamelCase;
        else
            NamingConventionSettings.Types = NamingConvention.None;

        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    //Form overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //'NOTE: The following procedure is required by the 'Windows Form Designer'.
    //'It can be modified using the 'Windows Form Designer.
    //'Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        cmdCancel = new Button();
        cmdOK = new Button();
        tabMain = new TabControl();
        tabLocals = new TabPage();
        optLocalsUpperCamelCase = new RadioButton();
        optLocalsUnchanged = new RadioButton();
        optLocalsLowerCamelCase = new RadioButton();
        optLocalsSnakeCase = new RadioButton();
        tabMethods = new TabPage();
        chkApplyToExternalMethods = new CheckBox();
        optMethodsUpperCamelCase = new RadioButton();
        optMethodsUnchanged = new RadioButton();
        optMethodsLowerCamelCase = new RadioButton();
        optMethodsSnakeCase = new RadioButton();
        tabPrivateFields = new TabPage();
        chkUnderscoreForPrivateFields = new CheckBox();
        optPrivateFieldsUpperCamelCase = new RadioButton();
        optPrivateFieldsUnchanged = new RadioButton();
        optPrivateFieldsLowerCamelCase = new RadioButton();
        optPrivateFieldsSnakeCase = new RadioButton();
        tabNonPrivateFields = new TabPage();
        chkUnderscoreForNonPrivateFields = new CheckBox();
        optFieldsUpperCamelCase = new RadioButton();
        optFieldsUnchanged = new RadioButton();
        optFieldsLowerCamelCase = new RadioButton();
        optFieldsSnakeCase = new RadioButton();
        tabClassConstants = new TabPage();
        optClassConstantsAllCaps = new RadioButton();
        optClassConstantsUpperCamelCase = new RadioButton();
        optClassConstantsUnchanged = new RadioButton();
        optClassConstantsSnakeCase = new RadioButton();
        tabEnumValues = new TabPage();
        optEnumValuesAllCaps = new RadioButton();
        optEnumValuesUpperCamelCase = new RadioButton();
        optEnumValuesUnchanged = new RadioButton();
        optEnumValuesSnakeCase = new RadioButton();
        tabTypes = new TabPage();
        optTypesUpperCamelCase = new RadioButton();
        optTypesUnchanged = new RadioButton();
        optTypesSnakeCase = new RadioButton();
        tabNamespaces = new TabPage();
        optNamespacesUpperCamelCase = new RadioButton();
        optNamespacesUnchanged = new RadioButton();
        optNamespacesSnakeCase = new RadioButton();
        tabLocalConstants = new TabPage();
        optLocalConstantsAllCaps = new RadioButton();
        optLocalConstantsUpperCamelCase = new RadioButton();
        optLocalConstantsUnchanged = new RadioButton();
        optLocalConstantsSnakeCase = new RadioButton();
        tabMain.SuspendLayout();
        tabLocals.SuspendLayout();
        tabMethods.SuspendLayout();
        tabPrivateFields.SuspendLayout();
        tabNonPrivateFields.SuspendLayout();
        tabClassConstants.SuspendLayout();
        tabEnumValues.SuspendLayout();
        tabTypes.SuspendLayout();
        tabNamespaces.SuspendLayout();
        tabLocalConstants.SuspendLayout();
        SuspendLayout();
        //
        //cmdCancel
        //
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(477, 209);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 12;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new EventHandler(cmdCancel_Click);
        //
        //cmdOK
        //
        cmdOK.Location = new System.Drawing.Point(382, 209);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 11;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new EventHandler(cmdOK_Click);
        //
        //tabMain
        //
        tabMain.Appearance = TabAppearance.FlatButtons;
        tabMain.Controls.Add(tabLocals);
        tabMain.Controls.Add(tabMethods);
        tabMain.Controls.Add(tabPrivateFields);
        tabMain.Controls.Add(tabNonPrivateFields);
        tabMain.Controls.Add(tabLocalConstants);
        tabMain.Controls.Add(tabClassConstants);
        tabMain.Controls.Add(tabEnumValues);
        tabMain.Controls.Add(tabTypes);
        tabMain.Controls.Add(tabNamespaces);
        tabMain.Location = new System.Drawing.Point(12, 12);
        tabMain.Name = "tabMain";
        tabMain.SelectedIndex = 0;
        tabMain.Size = new System.Drawing.Size(559, 190);
        tabMain.TabIndex = 13;
        //
        //tabLocals
        //
        tabLocals.BackColor = System.Drawing.SystemColors.Window;
        tabLocals.BorderStyle = BorderStyle.FixedSingle;
        tabLocals.Controls.Add(optLocalsUpperCamelCase);
        tabLocals.Controls.Add(optLocalsUnchanged);
        tabLocals.Controls.Add(optLocalsLowerCamelCase);
        tabLocals.Controls.Add(optLocalsSnakeCase);
        tabLocals.Location = new System.Drawing.Point(4, 28);
        tabLocals.Name = "tabLocals";
        tabLocals.Padding = new Padding(3);
        tabLocals.Size = new System.Drawing.Size(551, 158);
        tabLocals.TabIndex = 0;
        tabLocals.Text = "Locals && Parameters";
        //
        //optLocalsUpperCamelCase
        //
        optLocalsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optLocalsUpperCamelCase.Name = "optLocalsUpperCamelCase";
        optLocalsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optLocalsUpperCamelCase.TabIndex = 0;
        optLocalsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optLocalsUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optLocalsUnchanged
        //
        optLocalsUnchanged.Location = new System.Drawing.Point(12, 87);
        optLocalsUnchanged.Name = "optLocalsUnchanged";
        optLocalsUnchanged.Size = new System.Drawing.Size(225, 24);
        optLocalsUnchanged.TabIndex = 3;
        optLocalsUnchanged.Text = "Unchanged";
        optLocalsUnchanged.UseVisualStyleBackColor = true;
        //
        //optLocalsLowerCamelCase
        //
        optLocalsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
        optLocalsLowerCamelCase.Name = "optLocalsLowerCamelCase";
        optLocalsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
        optLocalsLowerCamelCase.TabIndex = 1;
        optLocalsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
        optLocalsLowerCamelCase.UseVisualStyleBackColor = true;
        //
        //optLocalsSnakeCase
        //
        optLocalsSnakeCase.Location = new System.Drawing.Point(12, 62);
        optLocalsSnakeCase.Name = "optLocalsSnakeCase";
        optLocalsSnakeCase.Size = new System.Drawing.Size(325, 24);
        optLocalsSnakeCase.TabIndex = 2;
        optLocalsSnakeCase.Text = "Snake case (e.g., snake_case)";
        optLocalsSnakeCase.UseVisualStyleBackColor = true;
        //
        //tabMethods
        //
        tabMethods.BackColor = System.Drawing.SystemColors.Window;
        tabMethods.BorderStyle = BorderStyle.FixedSingle;
        tabMethods.Controls.Add(chkApplyToExternalMethods);
        tabMethods.Controls.Add(optMethodsUpperCamelCase);
        tabMethods.Controls.Add(optMethodsUnchanged);
        tabMethods.Controls.Add(optMethodsLowerCamelCase);
        tabMethods.Controls.Add(optMethodsSnakeCase);
        tabMethods.Location = new System.Drawing.Point(4, 28);
        tabMethods.Name = "tabMethods";
        tabMethods.Padding = new Padding(3);
        tabMethods.Size = new System.Drawing.Size(551, 158);
        tabMethods.TabIndex = 1;
        tabMethods.Text = "Methods";
        //
        //chkApplyToExternalMethods
        //
        chkApplyToExternalMethods.Location = new System.Drawing.Point(12, 118);
        chkApplyToExternalMethods.Name = "chkApplyToExternalMethods";
        chkApplyToExternalMethods.Size = new System.Drawing.Size(329, 24);
        chkApplyToExternalMethods.TabIndex = 4;
        chkApplyToExternalMethods.Text = "Apply to external methods";
        chkApplyToExternalMethods.UseVisualStyleBackColor = true;
        //
        //optMethodsUpperCamelCase
        //
        optMethodsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optMethodsUpperCamelCase.Name = "optMethodsUpperCamelCase";
        optMethodsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optMethodsUpperCamelCase.TabIndex = 0;
        optMethodsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optMethodsUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optMethodsUnchanged
        //
        optMethodsUnchanged.Location = new System.Drawing.Point(12, 87);
        optMethodsUnchanged.Name = "optMethodsUnchanged";
        optMethodsUnchanged.Size = new System.Drawing.Size(225, 24);
        optMethodsUnchanged.TabIndex = 3;
        optMethodsUnchanged.Text = "Unchanged";
        optMethodsUnchanged.UseVisualStyleBackColor = true;
        //
        //optMethodsLowerCamelCase
        //
        optMethodsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
        optMethodsLowerCamelCase.Name = "optMethodsLowerCamelCase";
        optMethodsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
        optMethodsLowerCamelCase.TabIndex = 1;
        optMethodsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
        optMethodsLowerCamelCase.UseVisualStyleBackColor = true;
        //
        //optMethodsSnakeCase
        //
        optMethodsSnakeCase.Location = new System.Drawing.Point(12, 62);
        optMethodsSnakeCase.Name = "optMethodsSnakeCase";
        optMethodsSnakeCase.Size = new System.Drawing.Size(325, 24);
        optMethodsSnakeCase.TabIndex = 2;
        optMethodsSnakeCase.Text = "Snake case (e.g., snake_case)";
        optMethodsSnakeCase.UseVisualStyleBackColor = true;
        //
        //tabPrivateFields
        //
        tabPrivateFields.BackColor = System.Drawing.SystemColors.Window;
        tabPrivateFields.BorderStyle = BorderStyle.FixedSingle;
        tabPrivateFields.Controls.Add(chkUnderscoreForPrivateFields);
        tabPrivateFields.Controls.Add(optPrivateFieldsUpperCamelCase);
        tabPrivateFields.Controls.Add(optPrivateFieldsUnchanged);
        tabPrivateFields.Controls.Add(optPrivateFieldsLowerCamelCase);
        tabPrivateFields.Controls.Add(optPrivateFieldsSnakeCase);
        tabPrivateFields.Location = new System.Drawing.Point(4, 28);
        tabPrivateFields.Name = "tabPrivateFields";
        tabPrivateFields.Size = new System.Drawing.Size(551, 158);
        tabPrivateFields.TabIndex = 2;
        tabPrivateFields.Text = "Private Fields";
        //
        //chkUnderscoreForPrivateFields
        //
        chkUnderscoreForPrivateFields.Location = new System.Drawing.Point(12, 118);
        chkUnderscoreForPrivateFields.Name = "chkUnderscoreForPrivateFields";
        chkUnderscoreForPrivateFields.Size = new System.Drawing.Size(329, 24);
        chkUnderscoreForPrivateFields.TabIndex = 4;
        chkUnderscoreForPrivateFields.Text = "Use a leading underscore";
        chkUnderscoreForPrivateFields.UseVisualStyleBackColor = true;
        //
        //optPrivateFieldsUpperCamelCase
        //
        optPrivateFieldsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optPrivateFieldsUpperCamelCase.Name = "optPrivateFieldsUpperCamelCase";
        optPrivateFieldsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optPrivateFieldsUpperCamelCase.TabIndex = 0;
        optPrivateFieldsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optPrivateFieldsUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optPrivateFieldsUnchanged
        //
        optPrivateFieldsUnchanged.Location = new System.Drawing.Point(12, 87);
        optPrivateFieldsUnchanged.Name = "optPrivateFieldsUnchanged";
        optPrivateFieldsUnchanged.Size = new System.Drawing.Size(225, 24);
        optPrivateFieldsUnchanged.TabIndex = 3;
        optPrivateFieldsUnchanged.Text = "Unchanged";
        optPrivateFieldsUnchanged.UseVisualStyleBackColor = true;
        //
        //optPrivateFieldsLowerCamelCase
        //
        optPrivateFieldsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
        optPrivateFieldsLowerCamelCase.Name = "optPrivateFieldsLowerCamelCase";
        optPrivateFieldsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
        optPrivateFieldsLowerCamelCase.TabIndex = 1;
        optPrivateFieldsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
        optPrivateFieldsLowerCamelCase.UseVisualStyleBackColor = true;
        //
        //optPrivateFieldsSnakeCase
        //
        optPrivateFieldsSnakeCase.Location = new System.Drawing.Point(12, 62);
        optPrivateFieldsSnakeCase.Name = "optPrivateFieldsSnakeCase";
        optPrivateFieldsSnakeCase.Size = new System.Drawing.Size(325, 24);
        optPrivateFieldsSnakeCase.TabIndex = 2;
        optPrivateFieldsSnakeCase.Text = "Snake case (e.g., snake_case)";
        optPrivateFieldsSnakeCase.UseVisualStyleBackColor = true;
        //
        //tabNonPrivateFields
        //
        tabNonPrivateFields.BackColor = System.Drawing.SystemColors.Window;
        tabNonPrivateFields.BorderStyle = BorderStyle.FixedSingle;
        tabNonPrivateFields.Controls.Add(chkUnderscoreForNonPrivateFields);
        tabNonPrivateFields.Controls.Add(optFieldsUpperCamelCase);
        tabNonPrivateFields.Controls.Add(optFieldsUnchanged);
        tabNonPrivateFields.Controls.Add(optFieldsLowerCamelCase);
        tabNonPrivateFields.Controls.Add(optFieldsSnakeCase);
        tabNonPrivateFields.Location = new System.Drawing.Point(4, 28);
        tabNonPrivateFields.Name = "tabNonPrivateFields";
        tabNonPrivateFields.Size = new System.Drawing.Size(551, 158);
        tabNonPrivateFields.TabIndex = 7;
        tabNonPrivateFields.Text = "Non-Private Fields";
        //
        //chkUnderscoreForNonPrivateFields
        //
        chkUnderscoreForNonPrivateFields.Location = new System.Drawing.Point(12, 118);
        chkUnderscoreForNonPrivateFields.Name = "chkUnderscoreForNonPrivateFields";
        chkUnderscoreForNonPrivateFields.Size = new System.Drawing.Size(329, 24);
        chkUnderscoreForNonPrivateFields.TabIndex = 4;
        chkUnderscoreForNonPrivateFields.Text = "Use a leading underscore";
        chkUnderscoreForNonPrivateFields.UseVisualStyleBackColor = true;
        //
        //optFieldsUpperCamelCase
        //
        optFieldsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optFieldsUpperCamelCase.Name = "optFieldsUpperCamelCase";
        optFieldsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optFieldsUpperCamelCase.TabIndex = 0;
        optFieldsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optFieldsUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optFieldsUnchanged
        //
        optFieldsUnchanged.Location = new System.Drawing.Point(12, 87);
        optFieldsUnchanged.Name = "optFieldsUnchanged";
        optFieldsUnchanged.Size = new System.Drawing.Size(225, 24);
        optFieldsUnchanged.TabIndex = 3;
        optFieldsUnchanged.Text = "Unchanged";
        optFieldsUnchanged.UseVisualStyleBackColor = true;
        //
        //optFieldsLowerCamelCase
        //
        optFieldsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
        optFieldsLowerCamelCase.Name = "optFieldsLowerCamelCase";
        optFieldsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
        optFieldsLowerCamelCase.TabIndex = 1;
        optFieldsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
        optFieldsLowerCamelCase.UseVisualStyleBackColor = true;
        //
        //optFieldsSnakeCase
        //
        optFieldsSnakeCase.Location = new System.Drawing.Point(12, 62);
        optFieldsSnakeCase.Name = "optFieldsSnakeCase";
        optFieldsSnakeCase.Size = new System.Drawing.Size(325, 24);
        optFieldsSnakeCase.TabIndex = 2;
        optFieldsSnakeCase.Text = "Snake case (e.g., snake_case)";
        optFieldsSnakeCase.UseVisualStyleBackColor = true;
        //
        //tabClassConstants
        //
        tabClassConstants.BackColor = System.Drawing.SystemColors.Window;
        tabClassConstants.BorderStyle = BorderStyle.FixedSingle;
        tabClassConstants.Controls.Add(optClassConstantsAllCaps);
        tabClassConstants.Controls.Add(optClassConstantsUpperCamelCase);
        tabClassConstants.Controls.Add(optClassConstantsUnchanged);
        tabClassConstants.Controls.Add(optClassConstantsSnakeCase);
        tabClassConstants.Location = new System.Drawing.Point(4, 28);
        tabClassConstants.Name = "tabClassConstants";
        tabClassConstants.Size = new System.Drawing.Size(551, 158);
        tabClassConstants.TabIndex = 3;
        tabClassConstants.Text = "Class Constants";
        //
        //optClassConstantsAllCaps
        //
        optClassConstantsAllCaps.Location = new System.Drawing.Point(12, 37);
        optClassConstantsAllCaps.Name = "optClassConstantsAllCaps";
        optClassConstantsAllCaps.Size = new System.Drawing.Size(300, 24);
        optClassConstantsAllCaps.TabIndex = 1;
        optClassConstantsAllCaps.Text = "All caps (e.g., ALL_CAPS)";
        optClassConstantsAllCaps.UseVisualStyleBackColor = true;
        //
        //optClassConstantsUpperCamelCase
        //
        optClassConstantsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optClassConstantsUpperCamelCase.Name = "optClassConstantsUpperCamelCase";
        optClassConstantsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optClassConstantsUpperCamelCase.TabIndex = 0;
        optClassConstantsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optClassConstantsUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optClassConstantsUnchanged
        //
        optClassConstantsUnchanged.Location = new System.Drawing.Point(12, 87);
        optClassConstantsUnchanged.Name = "optClassConstantsUnchanged";
        optClassConstantsUnchanged.Size = new System.Drawing.Size(225, 24);
        optClassConstantsUnchanged.TabIndex = 3;
        optClassConstantsUnchanged.Text = "Unchanged";
        optClassConstantsUnchanged.UseVisualStyleBackColor = true;
        //
        //optClassConstantsSnakeCase
        //
        optClassConstantsSnakeCase.Location = new System.Drawing.Point(12, 62);
        optClassConstantsSnakeCase.Name = "optClassConstantsSnakeCase";
        optClassConstantsSnakeCase.Size = new System.Drawing.Size(325, 24);
        optClassConstantsSnakeCase.TabIndex = 2;
        optClassConstantsSnakeCase.Text = "Snake case (e.g., snake_case)";
        optClassConstantsSnakeCase.UseVisualStyleBackColor = true;
        //
        //tabEnumValues
        //
        tabEnumValues.BackColor = System.Drawing.SystemColors.Window;
        tabEnumValues.BorderStyle = BorderStyle.FixedSingle;
        tabEnumValues.Controls.Add(optEnumValuesAllCaps);
        tabEnumValues.Controls.Add(optEnumValuesUpperCamelCase);
        tabEnumValues.Controls.Add(optEnumValuesUnchanged);
        tabEnumValues.Controls.Add(optEnumValuesSnakeCase);
        tabEnumValues.Location = new System.Drawing.Point(4, 28);
        tabEnumValues.Name = "tabEnumValues";
        tabEnumValues.Size = new System.Drawing.Size(551, 158);
        tabEnumValues.TabIndex = 4;
        tabEnumValues.Text = "Enum Values";
        //
        //optEnumValuesAllCaps
        //
        optEnumValuesAllCaps.Location = new System.Drawing.Point(12, 37);
        optEnumValuesAllCaps.Name = "optEnumValuesAllCaps";
        optEnumValuesAllCaps.Size = new System.Drawing.Size(300, 24);
        optEnumValuesAllCaps.TabIndex = 1;
        optEnumValuesAllCaps.Text = "All caps (e.g., ALL_CAPS)";
        optEnumValuesAllCaps.UseVisualStyleBackColor = true;
        //
        //optEnumValuesUpperCamelCase
        //
        optEnumValuesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optEnumValuesUpperCamelCase.Name = "optEnumValuesUpperCamelCase";
        optEnumValuesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optEnumValuesUpperCamelCase.TabIndex = 0;
        optEnumValuesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optEnumValuesUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optEnumValuesUnchanged
        //
        optEnumValuesUnchanged.Location = new System.Drawing.Point(12, 87);
        optEnumValuesUnchanged.Name = "optEnumValuesUnchanged";
        optEnumValuesUnchanged.Size = new System.Drawing.Size(225, 24);
        optEnumValuesUnchanged.TabIndex = 3;
        optEnumValuesUnchanged.Text = "Unchanged";
        optEnumValuesUnchanged.UseVisualStyleBackColor = true;
        //
        //optEnumValuesSnakeCase
        //
        optEnumValuesSnakeCase.Location = new System.Drawing.Point(12, 62);
        optEnumValuesSnakeCase.Name = "optEnumValuesSnakeCase";
        optEnumValuesSnakeCase.Size = new System.Drawing.Size(325, 24);
        optEnumValuesSnakeCase.TabIndex = 2;
        optEnumValuesSnakeCase.Text = "Snake case (e.g., snake_case)";
        optEnumValuesSnakeCase.UseVisualStyleBackColor = true;
        //
        //tabTypes
        //
        tabTypes.BackColor = System.Drawing.SystemColors.Window;
        tabTypes.BorderStyle = BorderStyle.FixedSingle;
        tabTypes.Controls.Add(optTypesUpperCamelCase);
        tabTypes.Controls.Add(optTypesUnchanged);
        tabTypes.Controls.Add(optTypesSnakeCase);
        tabTypes.Location = new System.Drawing.Point(4, 28);
        tabTypes.Name = "tabTypes";
        tabTypes.Size = new System.Drawing.Size(551, 158);
        tabTypes.TabIndex = 5;
        tabTypes.Text = "Types";
        //
        //optTypesUpperCamelCase
        //
        optTypesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optTypesUpperCamelCase.Name = "optTypesUpperCamelCase";
        optTypesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optTypesUpperCamelCase.TabIndex = 0;
        optTypesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optTypesUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optTypesUnchanged
        //
        optTypesUnchanged.Location = new System.Drawing.Point(12, 62);
        optTypesUnchanged.Name = "optTypesUnchanged";
        optTypesUnchanged.Size = new System.Drawing.Size(225, 24);
        optTypesUnchanged.TabIndex = 2;
        optTypesUnchanged.Text = "Unchanged";
        optTypesUnchanged.UseVisualStyleBackColor = true;
        //
        //optTypesSnakeCase
        //
        optTypesSnakeCase.Location = new System.Drawing.Point(12, 37);
        optTypesSnakeCase.Name = "optTypesSnakeCase";
        optTypesSnakeCase.Size = new System.Drawing.Size(325, 24);
        optTypesSnakeCase.TabIndex = 1;
        optTypesSnakeCase.Text = "Snake case (e.g., snake_case)";
        optTypesSnakeCase.UseVisualStyleBackColor = true;
        //
        //tabNamespaces
        //
        tabNamespaces.BackColor = System.Drawing.SystemColors.Window;
        tabNamespaces.BorderStyle = BorderStyle.FixedSingle;
        tabNamespaces.Controls.Add(optNamespacesUpperCamelCase);
        tabNamespaces.Controls.Add(optNamespacesUnchanged);
        tabNamespaces.Controls.Add(optNamespacesSnakeCase);
        tabNamespaces.Location = new System.Drawing.Point(4, 28);
        tabNamespaces.Name = "tabNamespaces";
        tabNamespaces.Size = new System.Drawing.Size(551, 158);
        tabNamespaces.TabIndex = 6;
        tabNamespaces.Text = "Namespaces";
        //
        //optNamespacesUpperCamelCase
        //
        optNamespacesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optNamespacesUpperCamelCase.Name = "optNamespacesUpperCamelCase";
        optNamespacesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optNamespacesUpperCamelCase.TabIndex = 0;
        optNamespacesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optNamespacesUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optNamespacesUnchanged
        //
        optNamespacesUnchanged.Location = new System.Drawing.Point(12, 62);
        optNamespacesUnchanged.Name = "optNamespacesUnchanged";
        optNamespacesUnchanged.Size = new System.Drawing.Size(225, 24);
        optNamespacesUnchanged.TabIndex = 2;
        optNamespacesUnchanged.Text = "Unchanged";
        optNamespacesUnchanged.UseVisualStyleBackColor = true;
        //
        //optNamespacesSnakeCase
        //
        optNamespacesSnakeCase.Location = new System.Drawing.Point(12, 37);
        optNamespacesSnakeCase.Name = "optNamespacesSnakeCase";
        optNamespacesSnakeCase.Size = new System.Drawing.Size(325, 24);
        optNamespacesSnakeCase.TabIndex = 1;
        optNamespacesSnakeCase.Text = "Snake case (e.g., snake_case)";
        optNamespacesSnakeCase.UseVisualStyleBackColor = true;
        //
        //tabLocalConstants
        //
        tabLocalConstants.BackColor = System.Drawing.SystemColors.Window;
        tabLocalConstants.BorderStyle = BorderStyle.FixedSingle;
        tabLocalConstants.Controls.Add(optLocalConstantsAllCaps);
        tabLocalConstants.Controls.Add(optLocalConstantsUpperCamelCase);
        tabLocalConstants.Controls.Add(optLocalConstantsUnchanged);
        tabLocalConstants.Controls.Add(optLocalConstantsSnakeCase);
        tabLocalConstants.Location = new System.Drawing.Point(4, 28);
        tabLocalConstants.Name = "tabLocalConstants";
        tabLocalConstants.Size = new System.Drawing.Size(551, 158);
        tabLocalConstants.TabIndex = 8;
        tabLocalConstants.Text = "Local Constants";
        //
        //optLocalConstantsAllCaps
        //
        optLocalConstantsAllCaps.Location = new System.Drawing.Point(12, 37);
        optLocalConstantsAllCaps.Name = "optLocalConstantsAllCaps";
        optLocalConstantsAllCaps.Size = new System.Drawing.Size(300, 24);
        optLocalConstantsAllCaps.TabIndex = 1;
        optLocalConstantsAllCaps.Text = "All caps (e.g., ALL_CAPS)";
        optLocalConstantsAllCaps.UseVisualStyleBackColor = true;
        //
        //optLocalConstantsUpperCamelCase
        //
        optLocalConstantsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
        optLocalConstantsUpperCamelCase.Name = "optLocalConstantsUpperCamelCase";
        optLocalConstantsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
        optLocalConstantsUpperCamelCase.TabIndex = 0;
        optLocalConstantsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
        optLocalConstantsUpperCamelCase.UseVisualStyleBackColor = true;
        //
        //optLocalConstantsUnchanged
        //
        optLocalConstantsUnchanged.Location = new System.Drawing.Point(12, 87);
        optLocalConstantsUnchanged.Name = "optLocalConstantsUnchanged";
        optLocalConstantsUnchanged.Size = new System.Drawing.Size(225, 24);
        optLocalConstantsUnchanged.TabIndex = 3;
        optLocalConstantsUnchanged.Text = "Unchanged";
        optLocalConstantsUnchanged.UseVisualStyleBackColor = true;
        //
        //optLocalConstantsSnakeCase
        //
        optLocalConstantsSnakeCase.Location = new System.Drawing.Point(12, 62);
        optLocalConstantsSnakeCase.Name = "optLocalConstantsSnakeCase";
        optLocalConstantsSnakeCase.Size = new System.Drawing.Size(325, 24);
        optLocalConstantsSnakeCase.TabIndex = 2;
        optLocalConstantsSnakeCase.Text = "Snake case (e.g., snake_case)";
        optLocalConstantsSnakeCase.UseVisualStyleBackColor = true;
        //
        //frmNamingConventions
        //
        AcceptButton = cmdOK;
        AutoScaleDimensions = new SizeF(120F, 120F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new Size(583, 253);
        Controls.Add(tabMain);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmNamingConventions";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "<set at runtime>";
        tabMain.ResumeLayout(false);
        tabLocals.ResumeLayout(false);
        tabMethods.ResumeLayout(false);
        tabPrivateFields.ResumeLayout(false);
        tabNonPrivateFields.ResumeLayout(false);
        tabClassConstants.ResumeLayout(false);
        tabEnumValues.ResumeLayout(false);
        tabTypes.ResumeLayout(false);
        tabNamespaces.ResumeLayout(false);
        tabLocalConstants.ResumeLayout(false);
        ResumeLayout(false);
    }
}
