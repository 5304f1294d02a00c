/*
 * Lets the user view and edit a set of conversion settings held in the shared Options object. The
 * constructor copies each setting into its control after InitializeComponent has created the
 * controls. OK validates the two text fields, then writes every control back to Options and closes
 * with DialogResult.OK. Cancel and the window's close box leave Options untouched, and the help
 * button opens a help topic instead of entering context-help mode.
 */
#region Using Directives

using System;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;
using FieldInitializationOption = InstanceFieldOption;

#endregion

internal partial class frmMiscOptions : BaseForm
{
    /// <summary>
    /// InitializeComponent must run first, since every line after it assumes the controls already
    /// exist.
    /// </summary>
    public frmMiscOptions()
    {
        InitializeComponent();

        this.Text = "Miscellaneous Options";

        txtKeywordRenamingTag.Text = Options.KeywordRenaming.Tag;
        txtKeywordRenamingTag.SelectionStart = 0; // Put the cursor in front of the beginning.

        if (Options.KeywordRenaming.UseSuffix)
            optKeywordRenamingSuffix.Checked = true;
        else
            optKeywordRenamingPrefix.Checked = true;

        // Any mode other than the read-only or all-fields values falls through to the None button,
        // so exactly one of the three choices is always shown as selected.
        if (Options.CPlusPlus.FieldInitializationMode == FieldInitializationOption.ReadOnlyInstanceFields)
            optFieldInitsReadOnly.Checked = true;
        else if (Options.CPlusPlus.FieldInitializationMode == FieldInitializationOption.AllInstanceFields)
            optFieldInitsAllFields.Checked = true;
        else
            optFieldInitsNone.Checked = true;

        chkCreateRealStringLiterals.Checked = Options.CPlusPlus.UseStringLiteralSuffix;
        chkConvertObjectInitializersToDesignatedInitializers.Checked = Options.Conversion.UseDesignatedInitializers;
        chkCopyNonCodeFiles.Checked = Options.ProjectConversion.CopyNonCodeFiles;
        chkBypassAssemblyResolutionDialogs.Checked = Options.AssemblyResolution.BypassDialogs;
        chkKeepNamesForPureVirtualParameters.Checked = Options.CPlusPlus.KeepPureVirtualParameterNames;
        chkUseSpacesInNestedGenericLists.Checked = Options.CPlusPlus.UseSpacesInNestedTemplateBrackets;
        chkAddHelperClassesForExceptions.Checked = Options.CPlusPlus.AddExceptionHelperClasses;
        chkFundamentalTypeParamsToConstReference.Checked = Options.CPlusPlus.FundamentalTypeParamsToConstReference;
        chkStringParamsToConstReference.Checked = Options.CPlusPlus.StringParamsToConstReference;
        chkConvertEvents.Checked = Options.Events.UseHelperClass;
        chkConvertDisposableDisposeToDestructor.Checked = Options.Conversion.DisposeToDestructor;
        chkGenerateCPlusMainFunction.Checked = Options.CPlusPlus.GenerateMainFunction;
        chkConvertAssemblyInfoAttributesToFields.Checked = Options.Conversion.AssemblyInfoAttributesToFields;

        txtModuleExtension.Text = Options.CPlusPlus.ModuleFileExtension;
    }

    /// <summary>
    /// Validation happens before anything is written, so a rejected entry leaves Options exactly as
    /// it was. The dialog stays open with focus on the bad field. The tag is trimmed before it is
    /// checked and stored, so a tag typed with surrounding spaces is saved without them. The module
    /// extension only has to be non-empty after trimming.
    /// </summary>
    private void cmdOK_Click(object sender, EventArgs e)
    {
        if (!Options.KeywordRenaming.IsValidTag(txtKeywordRenamingTag.Text.Trim()))
        {
            MessageHelper.ShowMessage(this, "Enter a keyword renaming tag.");
            txtKeywordRenamingTag.Focus();
            return;
        }

        if (txtModuleExtension.Text.Trim().Length == 0)
        {
            MessageHelper.ShowMessage(this, "Enter a C++20 module file extension.");
            txtModuleExtension.Focus();
            return;
        }

        Options.KeywordRenaming.Tag = txtKeywordRenamingTag.Text.Trim();
        // Prefix is the only other choice, so an unchecked Suffix button means the tag is used as
        // a prefix.
        Options.KeywordRenaming.UseSuffix = optKeywordRenamingSuffix.Checked;
        if (optFieldInitsReadOnly.Checked)
            Options.CPlusPlus.FieldInitializationMode = FieldInitializationOption.ReadOnlyInstanceFields;
        else if (optFieldInitsAllFields.Checked)
            Options.CPlusPlus.FieldInitializationMode = FieldInitializationOption.AllInstanceFields;
        else
            Options.CPlusPlus.FieldInitializationMode = FieldInitializationOption.None;
        Options.CPlusPlus.UseStringLiteralSuffix = chkCreateRealStringLiterals.Checked;
        Options.Conversion.UseDesignatedInitializers = chkConvertObjectInitializersToDesignatedInitializers.Checked;
        Options.ProjectConversion.CopyNonCodeFiles = chkCopyNonCodeFiles.Checked;
        Options.AssemblyResolution.BypassDialogs = chkBypassAssemblyResolutionDialogs.Checked;
        Options.CPlusPlus.KeepPureVirtualParameterNames = chkKeepNamesForPureVirtualParameters.Checked;
        Options.CPlusPlus.UseSpacesInNestedTemplateBrackets = chkUseSpacesInNestedGenericLists.Checked;
        Options.CPlusPlus.AddExceptionHelperClasses = chkAddHelperClassesForExceptions.Checked;
        Options.CPlusPlus.FundamentalTypeParamsToConstReference = chkFundamentalTypeParamsToConstReference.Checked;
        Options.CPlusPlus.StringParamsToConstReference = chkStringParamsToConstReference.Checked;
        Options.Events.UseHelperClass = chkConvertEvents.Checked;
        Options.Conversion.DisposeToDestructor = chkConvertDisposableDisposeToDestructor.Checked;
        Options.CPlusPlus.GenerateMainFunction = chkGenerateCPlusMainFunction.Checked;
        Options.Conversion.AssemblyInfoAttributesToFields = chkConvertAssemblyInfoAttributesToFields.Checked;

        Options.CPlusPlus.ModuleFileExtension = txtModuleExtension.Text.Trim();

        // Setting DialogResult lets a caller of ShowDialog see OK, and Close then ends the dialog.
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// The Cancel button's DialogResult is Cancel, so the caller sees Cancel and no option is
    /// saved.
    /// </summary>
    private void cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Setting e.Cancel stops the default behaviour of the title-bar help button, which would
    /// otherwise switch the cursor into context-help mode after the topic opens.
    /// </summary>
    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);

        HelpHelper.ShowHelpTopic("misc-options");

        e.Cancel = true;
    }
}
