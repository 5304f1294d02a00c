/*
 * Builds the layout of the miscellaneous options dialog: one bordered panel holding the option
 * checkboxes, two radio groups and two text boxes, with OK and Cancel buttons beneath it. Control
 * values are left blank here and are filled from the saved options by the constructor in the other
 * part of the class.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

#endregion

internal partial class frmMiscOptions
{
    /// <summary>
    /// InitializeComponent never assigns this, so it stays null here and Dispose skips it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.CheckBox chkStringParamsToConstReference;
    private System.Windows.Forms.CheckBox chkFundamentalTypeParamsToConstReference;
    private System.Windows.Forms.CheckBox chkConvertEvents;
    private System.Windows.Forms.CheckBox chkAddHelperClassesForExceptions;
    private System.Windows.Forms.CheckBox chkUseSpacesInNestedGenericLists;
    private System.Windows.Forms.CheckBox chkCopyNonCodeFiles;
    private System.Windows.Forms.CheckBox chkKeepNamesForPureVirtualParameters;
    private System.Windows.Forms.CheckBox chkBypassAssemblyResolutionDialogs;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.RadioButton optKeywordRenamingPrefix;
    private System.Windows.Forms.RadioButton optKeywordRenamingSuffix;
    private System.Windows.Forms.TextBox txtKeywordRenamingTag;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.RadioButton optFieldInitsNone;
    private System.Windows.Forms.RadioButton optFieldInitsAllFields;
    private System.Windows.Forms.RadioButton optFieldInitsReadOnly;
    private System.Windows.Forms.CheckBox chkConvertDisposableDisposeToDestructor;
    private System.Windows.Forms.CheckBox chkGenerateCPlusMainFunction;
    private System.Windows.Forms.CheckBox chkConvertAssemblyInfoAttributesToFields;
    private System.Windows.Forms.CheckBox chkCreateRealStringLiterals;
    private System.Windows.Forms.CheckBox chkConvertObjectInitializersToDesignatedInitializers;
    private System.Windows.Forms.TextBox txtModuleExtension;
    private System.Windows.Forms.Label lblModuleExtension;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Only Cancel carries a DialogResult; OK has none, so closing with OK is left to its click
    /// handler after validation. The radio buttons sit in separate group boxes so that each group
    /// is exclusive on its own. The help button can show only because the minimize and maximize
    /// boxes are turned off.
    /// </summary>
    private void InitializeComponent()
    {
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        panel2 = new System.Windows.Forms.Panel();
        txtModuleExtension = new System.Windows.Forms.TextBox();
        lblModuleExtension = new System.Windows.Forms.Label();
        chkCreateRealStringLiterals = new System.Windows.Forms.CheckBox();
        chkConvertObjectInitializersToDesignatedInitializers = new System.Windows.Forms.CheckBox();
        chkConvertAssemblyInfoAttributesToFields = new System.Windows.Forms.CheckBox();
        chkGenerateCPlusMainFunction = new System.Windows.Forms.CheckBox();
        chkConvertDisposableDisposeToDestructor = new System.Windows.Forms.CheckBox();
        groupBox4 = new System.Windows.Forms.GroupBox();
        optFieldInitsNone = new System.Windows.Forms.RadioButton();
        optFieldInitsAllFields = new System.Windows.Forms.RadioButton();
        optFieldInitsReadOnly = new System.Windows.Forms.RadioButton();
        groupBox3 = new System.Windows.Forms.GroupBox();
        optKeywordRenamingPrefix = new System.Windows.Forms.RadioButton();
        optKeywordRenamingSuffix = new System.Windows.Forms.RadioButton();
        txtKeywordRenamingTag = new System.Windows.Forms.TextBox();
        chkStringParamsToConstReference = new System.Windows.Forms.CheckBox();
        chkFundamentalTypeParamsToConstReference = new System.Windows.Forms.CheckBox();
        chkConvertEvents = new System.Windows.Forms.CheckBox();
        chkAddHelperClassesForExceptions = new System.Windows.Forms.CheckBox();
        chkUseSpacesInNestedGenericLists = new System.Windows.Forms.CheckBox();
        chkCopyNonCodeFiles = new System.Windows.Forms.CheckBox();
        chkKeepNamesForPureVirtualParameters = new System.Windows.Forms.CheckBox();
        chkBypassAssemblyResolutionDialogs = new System.Windows.Forms.CheckBox();
        panel2.SuspendLayout();
        groupBox4.SuspendLayout();
        groupBox3.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(627, 624);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(100, 32);
        cmdCancel.TabIndex = 22;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(522, 624);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(100, 32);
        cmdOK.TabIndex = 21;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
        // 
        // panel2
        // 
        panel2.BackColor = System.Drawing.SystemColors.Window;
        panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel2.Controls.Add(txtModuleExtension);
        panel2.Controls.Add(lblModuleExtension);
        panel2.Controls.Add(chkCreateRealStringLiterals);
        panel2.Controls.Add(chkConvertObjectInitializersToDesignatedInitializers);
        panel2.Controls.Add(chkConvertAssemblyInfoAttributesToFields);
        panel2.Controls.Add(chkGenerateCPlusMainFunction);
        panel2.Controls.Add(chkConvertDisposableDisposeToDestructor);
        panel2.Controls.Add(groupBox4);
        panel2.Controls.Add(groupBox3);
        panel2.Controls.Add(chkStringParamsToConstReference);
        panel2.Controls.Add(chkFundamentalTypeParamsToConstReference);
        panel2.Controls.Add(chkConvertEvents);
        panel2.Controls.Add(chkAddHelperClassesForExceptions);
        panel2.Controls.Add(chkUseSpacesInNestedGenericLists);
        panel2.Controls.Add(chkCopyNonCodeFiles);
        panel2.Controls.Add(chkKeepNamesForPureVirtualParameters);
        panel2.Controls.Add(chkBypassAssemblyResolutionDialogs);
        panel2.Location = new System.Drawing.Point(15, 15);
        panel2.Name = "panel2";
        panel2.Size = new System.Drawing.Size(712, 598);
        panel2.TabIndex = 0;
        // 
        // txtModuleExtension
        // 
        txtModuleExtension.Location = new System.Drawing.Point(516, 563);
        txtModuleExtension.Name = "txtModuleExtension";
        txtModuleExtension.Size = new System.Drawing.Size(175, 22);
        txtModuleExtension.TabIndex = 63;
        // 
        // lblModuleExtension
        // 
        lblModuleExtension.Location = new System.Drawing.Point(12, 565);
        lblModuleExtension.Name = "lblModuleExtension";
        lblModuleExtension.Size = new System.Drawing.Size(282, 20);
        lblModuleExtension.TabIndex = 62;
        lblModuleExtension.Text = "C++20 module file extension";
        // 
        // chkCreateRealStringLiterals
        // 
        chkCreateRealStringLiterals.Location = new System.Drawing.Point(12, 229);
        chkCreateRealStringLiterals.Name = "chkCreateRealStringLiterals";
        chkCreateRealStringLiterals.Size = new System.Drawing.Size(427, 24);
        chkCreateRealStringLiterals.TabIndex = 4;
        chkCreateRealStringLiterals.Text = "Use 's' suffix for string literals (C++14)";
        chkCreateRealStringLiterals.UseVisualStyleBackColor = true;
        // 
        // chkConvertObjectInitializersToDesignatedInitializers
        // 
        chkConvertObjectInitializersToDesignatedInitializers.Location = new System.Drawing.Point(12, 254);
        chkConvertObjectInitializersToDesignatedInitializers.Name = "chkConvertObjectInitializersToDesignatedInitializers";
        chkConvertObjectInitializersToDesignatedInitializers.Size = new System.Drawing.Size(580, 24);
        chkConvertObjectInitializersToDesignatedInitializers.TabIndex = 6;
        chkConvertObjectInitializersToDesignatedInitializers.Text = "Convert object initializers to C++20 designated initializers";
        chkConvertObjectInitializersToDesignatedInitializers.UseVisualStyleBackColor = true;
        // 
        // chkConvertAssemblyInfoAttributesToFields
        // 
        chkConvertAssemblyInfoAttributesToFields.Location = new System.Drawing.Point(12, 529);
        chkConvertAssemblyInfoAttributesToFields.Name = "chkConvertAssemblyInfoAttributesToFields";
        chkConvertAssemblyInfoAttributesToFields.Size = new System.Drawing.Size(427, 24);
        chkConvertAssemblyInfoAttributesToFields.TabIndex = 42;
        chkConvertAssemblyInfoAttributesToFields.Text = "Convert AssemblyInfo attributes to fields";
        chkConvertAssemblyInfoAttributesToFields.UseVisualStyleBackColor = true;
        // 
        // chkGenerateCPlusMainFunction
        // 
        chkGenerateCPlusMainFunction.Location = new System.Drawing.Point(12, 504);
        chkGenerateCPlusMainFunction.Name = "chkGenerateCPlusMainFunction";
        chkGenerateCPlusMainFunction.Size = new System.Drawing.Size(662, 24);
        chkGenerateCPlusMainFunction.TabIndex = 41;
        chkGenerateCPlusMainFunction.Text = "Generate a C++ \'main\' function to call the original \'Main\' method, if found";
        chkGenerateCPlusMainFunction.UseVisualStyleBackColor = true;
        // 
        // chkConvertDisposableDisposeToDestructor
        // 
        chkConvertDisposableDisposeToDestructor.Location = new System.Drawing.Point(12, 479);
        chkConvertDisposableDisposeToDestructor.Name = "chkConvertDisposableDisposeToDestructor";
        chkConvertDisposableDisposeToDestructor.Size = new System.Drawing.Size(542, 24);
        chkConvertDisposableDisposeToDestructor.TabIndex = 40;
        chkConvertDisposableDisposeToDestructor.Text = "Convert System.IDisposable.Dispose methods to destructors";
        chkConvertDisposableDisposeToDestructor.UseVisualStyleBackColor = true;
        // 
        // groupBox4
        // 
        groupBox4.Controls.Add(optFieldInitsNone);
        groupBox4.Controls.Add(optFieldInitsAllFields);
        groupBox4.Controls.Add(optFieldInitsReadOnly);
        groupBox4.Location = new System.Drawing.Point(12, 98);
        groupBox4.Name = "groupBox4";
        groupBox4.Size = new System.Drawing.Size(665, 115);
        groupBox4.TabIndex = 3;
        groupBox4.TabStop = false;
        groupBox4.Text = "Field initializations in constructors";
        // 
        // optFieldInitsNone
        // 
        optFieldInitsNone.Location = new System.Drawing.Point(30, 80);
        optFieldInitsNone.Name = "optFieldInitsNone";
        optFieldInitsNone.Size = new System.Drawing.Size(601, 24);
        optFieldInitsNone.TabIndex = 2;
        optFieldInitsNone.Text = "Keep all instance field initializations within constructor body";
        optFieldInitsNone.UseVisualStyleBackColor = true;
        // 
        // optFieldInitsAllFields
        // 
        optFieldInitsAllFields.Location = new System.Drawing.Point(30, 55);
        optFieldInitsAllFields.Name = "optFieldInitsAllFields";
        optFieldInitsAllFields.Size = new System.Drawing.Size(601, 24);
        optFieldInitsAllFields.TabIndex = 1;
        optFieldInitsAllFields.Text = "Move all instance field initializations to constructor member init list";
        optFieldInitsAllFields.UseVisualStyleBackColor = true;
        // 
        // optFieldInitsReadOnly
        // 
        optFieldInitsReadOnly.Location = new System.Drawing.Point(30, 30);
        optFieldInitsReadOnly.Name = "optFieldInitsReadOnly";
        optFieldInitsReadOnly.Size = new System.Drawing.Size(629, 24);
        optFieldInitsReadOnly.TabIndex = 0;
        optFieldInitsReadOnly.Text = "Move readonly instance field initializations to constructor member init list";
        optFieldInitsReadOnly.UseVisualStyleBackColor = true;
        // 
        // groupBox3
        // 
        groupBox3.Controls.Add(optKeywordRenamingPrefix);
        groupBox3.Controls.Add(optKeywordRenamingSuffix);
        groupBox3.Controls.Add(txtKeywordRenamingTag);
        groupBox3.Location = new System.Drawing.Point(12, 12);
        groupBox3.Name = "groupBox3";
        groupBox3.Size = new System.Drawing.Size(342, 70);
        groupBox3.TabIndex = 0;
        groupBox3.TabStop = false;
        groupBox3.Text = "Renaming tag for C++ keyword conflicts";
        // 
        // optKeywordRenamingPrefix
        // 
        optKeywordRenamingPrefix.Location = new System.Drawing.Point(239, 30);
        optKeywordRenamingPrefix.Name = "optKeywordRenamingPrefix";
        optKeywordRenamingPrefix.Size = new System.Drawing.Size(97, 24);
        optKeywordRenamingPrefix.TabIndex = 2;
        optKeywordRenamingPrefix.Text = "Prefix";
        optKeywordRenamingPrefix.UseVisualStyleBackColor = true;
        // 
        // optKeywordRenamingSuffix
        // 
        optKeywordRenamingSuffix.Checked = true;
        optKeywordRenamingSuffix.Location = new System.Drawing.Point(144, 30);
        optKeywordRenamingSuffix.Name = "optKeywordRenamingSuffix";
        optKeywordRenamingSuffix.Size = new System.Drawing.Size(87, 24);
        optKeywordRenamingSuffix.TabIndex = 1;
        optKeywordRenamingSuffix.TabStop = true;
        optKeywordRenamingSuffix.Text = "Suffix";
        optKeywordRenamingSuffix.UseVisualStyleBackColor = true;
        // 
        // txtKeywordRenamingTag
        // 
        txtKeywordRenamingTag.Location = new System.Drawing.Point(30, 30);
        txtKeywordRenamingTag.Name = "txtKeywordRenamingTag";
        txtKeywordRenamingTag.Size = new System.Drawing.Size(86, 22);
        txtKeywordRenamingTag.TabIndex = 0;
        // 
        // chkStringParamsToConstReference
        // 
        chkStringParamsToConstReference.Location = new System.Drawing.Point(12, 429);
        chkStringParamsToConstReference.Name = "chkStringParamsToConstReference";
        chkStringParamsToConstReference.Size = new System.Drawing.Size(500, 24);
        chkStringParamsToConstReference.TabIndex = 38;
        chkStringParamsToConstReference.Text = "Convert string value parameters to const references";
        chkStringParamsToConstReference.UseVisualStyleBackColor = true;
        // 
        // chkFundamentalTypeParamsToConstReference
        // 
        chkFundamentalTypeParamsToConstReference.Location = new System.Drawing.Point(12, 404);
        chkFundamentalTypeParamsToConstReference.Name = "chkFundamentalTypeParamsToConstReference";
        chkFundamentalTypeParamsToConstReference.Size = new System.Drawing.Size(604, 24);
        chkFundamentalTypeParamsToConstReference.TabIndex = 37;
        chkFundamentalTypeParamsToConstReference.Text = "Convert fundamental type value parameters to const references";
        chkFundamentalTypeParamsToConstReference.UseVisualStyleBackColor = true;
        // 
        // chkConvertEvents
        // 
        chkConvertEvents.Location = new System.Drawing.Point(12, 454);
        chkConvertEvents.Name = "chkConvertEvents";
        chkConvertEvents.Size = new System.Drawing.Size(381, 24);
        chkConvertEvents.TabIndex = 39;
        chkConvertEvents.Text = "Convert events using a helper class";
        chkConvertEvents.UseVisualStyleBackColor = true;
        // 
        // chkAddHelperClassesForExceptions
        // 
        chkAddHelperClassesForExceptions.Location = new System.Drawing.Point(12, 379);
        chkAddHelperClassesForExceptions.Name = "chkAddHelperClassesForExceptions";
        chkAddHelperClassesForExceptions.Size = new System.Drawing.Size(427, 24);
        chkAddHelperClassesForExceptions.TabIndex = 35;
        chkAddHelperClassesForExceptions.Text = "Add helper classes for unconverted exceptions";
        chkAddHelperClassesForExceptions.UseVisualStyleBackColor = true;
        // 
        // chkUseSpacesInNestedGenericLists
        // 
        chkUseSpacesInNestedGenericLists.Location = new System.Drawing.Point(12, 354);
        chkUseSpacesInNestedGenericLists.Name = "chkUseSpacesInNestedGenericLists";
        chkUseSpacesInNestedGenericLists.Size = new System.Drawing.Size(512, 24);
        chkUseSpacesInNestedGenericLists.TabIndex = 33;
        chkUseSpacesInNestedGenericLists.Text = "Use spaces in nested template closing angle brackets";
        chkUseSpacesInNestedGenericLists.UseVisualStyleBackColor = true;
        // 
        // chkCopyNonCodeFiles
        // 
        chkCopyNonCodeFiles.Location = new System.Drawing.Point(12, 279);
        chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
        chkCopyNonCodeFiles.Size = new System.Drawing.Size(500, 24);
        chkCopyNonCodeFiles.TabIndex = 28;
        chkCopyNonCodeFiles.Text = "Copy non-code files in project or folder conversions";
        chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
        // 
        // chkKeepNamesForPureVirtualParameters
        // 
        chkKeepNamesForPureVirtualParameters.Location = new System.Drawing.Point(12, 329);
        chkKeepNamesForPureVirtualParameters.Name = "chkKeepNamesForPureVirtualParameters";
        chkKeepNamesForPureVirtualParameters.Size = new System.Drawing.Size(427, 24);
        chkKeepNamesForPureVirtualParameters.TabIndex = 30;
        chkKeepNamesForPureVirtualParameters.Text = "Preserve names for pure virtual parameters";
        chkKeepNamesForPureVirtualParameters.UseVisualStyleBackColor = true;
        // 
        // chkBypassAssemblyResolutionDialogs
        // 
        chkBypassAssemblyResolutionDialogs.Location = new System.Drawing.Point(12, 304);
        chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
        chkBypassAssemblyResolutionDialogs.Size = new System.Drawing.Size(361, 24);
        chkBypassAssemblyResolutionDialogs.TabIndex = 29;
        chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
        chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
        // 
        // frmMiscOptions
        // 
        AcceptButton = cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        CancelButton = cmdCancel;
        this.ClientSize = new System.Drawing.Size(741, 669);
        this.Controls.Add(panel2);
        this.Controls.Add(cmdCancel);
        this.Controls.Add(cmdOK);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        this.Name = "frmMiscOptions";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        panel2.ResumeLayout(false);
        panel2.PerformLayout();
        groupBox4.ResumeLayout(false);
        groupBox3.ResumeLayout(false);
        groupBox3.PerformLayout();
        this.ResumeLayout(false);
    }
}
