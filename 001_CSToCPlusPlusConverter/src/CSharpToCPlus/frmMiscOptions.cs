/*
 * Dialog that loads the current conversion settings from Options into its controls when it is
 * built, and writes them back only when OK is pressed with a valid renaming tag. Each check box
 * mirrors one option, so the constructor and cmdOK_Click must pair the same box with the same
 * option in both directions. When smart pointers are on, the raw-pointer boxes are disabled, and
 * their two options are neither shown nor saved. Cancel closes the dialog and leaves every option
 * as it was.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CSharpToCPlus
{
    internal partial class frmMiscOptions : frmBase
    {
        public frmMiscOptions()
        {
            InitializeComponent();
            this.Text = "Miscellaneous Options";

            txtKeywordRenamingTag.Text = Options.KeywordRenaming.Tag;
            txtKeywordRenamingTag.SelectionStart = 0;
            if (Options.KeywordRenaming.UseSuffix)
                optKeywordRenamingSuffix.Checked = true;
            else
                optKeywordRenamingPrefix.Checked = true;

            // In this case the group title gains a note, and both boxes stay unchecked and
            // disabled. cmdOK_Click tests Enabled to decide whether to save them.
            if (Options.CPlus.UseSmartPointers)
            {
                grpRawPointerMemoryMgt.Text += " (not applicable for smart pointer option)";
                chkDestructorDeleteForClassMembers.Enabled = false;
                chkAddDeleteForLocalVars.Enabled = false;
            }
            else
            {
                chkDestructorDeleteForClassMembers.Checked = Options.CPlus.AddDestructorDeleteForClassMembers;
                chkAddDeleteForLocalVars.Checked = Options.CPlus.AddDeleteForLocalVariables;
            }

            // Any FieldInitializations value other than the two matched here shows as the "none"
            // button, so exactly one of the three radio buttons ends up checked.
            if (Options.CPlus.FieldInitializations == FieldInitializationOption.ReadOnlyInstanceFields)
                optFieldInitsReadOnly.Checked = true;
            else if (Options.CPlus.FieldInitializations == FieldInitializationOption.AllInstanceFields)
                optFieldInitsAllFields.Checked = true;
            else
                optFieldInitsNone.Checked = true;

            chkCreateRealStringLiterals.Checked = Options.CPlus.CreateRealStringLiterals;
            chkAllowNestedNamespacesInSingleNamespaceStatement.Checked = Options.CPlus.AllowNestedNamespacesInSingleNamespaceStatement;
            chkConvertObjectInitializersToDesignatedInitializers.Checked = Options.Conversion.ConvertObjectInitializersToDesignatedInitializers;
            chkCopyNonCodeFiles.Checked = Options.Project.CopyNonCodeFiles;
            chkBypassAssemblyResolutionDialogs.Checked = Options.Assembly.BypassAssemblyResolutionDialogs;
            chkKeepNamesForPureVirtualParameters.Checked = Options.CPlus.KeepNamesForPureVirtualParameters;
            chkUseSpacesInNestedGenericLists.Checked = Options.CPlus.UseSpacesInNestedGenericLists;
            chkAddHelperClassesForExceptions.Checked = Options.CPlus.AddHelperClassesForExceptions;
            chkFundamentalTypeParamsToConstReference.Checked = Options.CPlus.FundamentalTypeParamsToConstReference;
            chkStringParamsToConstReference.Checked = Options.CPlus.StringParamsToConstReference;
            chkConvertEvents.Checked = Options.Events.ConvertEvents;
            chkConvertDisposableDisposeToDestructor.Checked = Options.Conversion.ConvertDisposableDisposeToDestructor;
            chkGenerateCPlusMainFunction.Checked = Options.CPlus.GenerateMainFunction;
            chkConvertAssemblyInfoAttributesToFields.Checked = Options.Assembly.ConvertAssemblyInfoAttributesToFields;
        }

        /// <summary>
        /// Saves nothing unless the tag passes validation. On success it copies every control back
        /// into Options and closes with DialogResult.OK.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The tag is trimmed before both the check and the store, so leading or trailing
            // spaces are never saved. On failure the method returns before any option is written
            // and without setting DialogResult, so the dialog stays open with focus on the tag
            // box.
            if (Options.KeywordRenaming.IsValidTag(txtKeywordRenamingTag.Text.Trim()))
            {
                Options.KeywordRenaming.Tag = txtKeywordRenamingTag.Text.Trim();
                Options.KeywordRenaming.UseSuffix = optKeywordRenamingSuffix.Checked;
            }
            else
            {
                MessageHelper.ShowWarning(this, "Enter a keyword renaming tag.");
                txtKeywordRenamingTag.Focus();
                return;
            }

            // When the smart pointer option disabled these boxes, they were never loaded, so
            // these options are left as they are.
            if (chkDestructorDeleteForClassMembers.Enabled)
            {
                Options.CPlus.AddDestructorDeleteForClassMembers = chkDestructorDeleteForClassMembers.Checked;
                Options.CPlus.AddDeleteForLocalVariables = chkAddDeleteForLocalVars.Checked;
            }

            // The radio buttons map back in the same order the constructor used. If somehow none
            // were checked, the option falls back to None.
            if (optFieldInitsReadOnly.Checked)
                Options.CPlus.FieldInitializations = FieldInitializationOption.ReadOnlyInstanceFields;
            else if (optFieldInitsAllFields.Checked)
                Options.CPlus.FieldInitializations = FieldInitializationOption.AllInstanceFields;
            else
                Options.CPlus.FieldInitializations = FieldInitializationOption.None;

            Options.CPlus.CreateRealStringLiterals = chkCreateRealStringLiterals.Checked;
            Options.CPlus.AllowNestedNamespacesInSingleNamespaceStatement = chkAllowNestedNamespacesInSingleNamespaceStatement.Checked;
            Options.Conversion.ConvertObjectInitializersToDesignatedInitializers = chkConvertObjectInitializersToDesignatedInitializers.Checked;
            Options.Project.CopyNonCodeFiles = chkCopyNonCodeFiles.Checked;
            Options.Assembly.BypassAssemblyResolutionDialogs = chkBypassAssemblyResolutionDialogs.Checked;
            Options.CPlus.KeepNamesForPureVirtualParameters = chkKeepNamesForPureVirtualParameters.Checked;
            Options.CPlus.UseSpacesInNestedGenericLists = chkUseSpacesInNestedGenericLists.Checked;
            Options.CPlus.AddHelperClassesForExceptions = chkAddHelperClassesForExceptions.Checked;
            Options.CPlus.FundamentalTypeParamsToConstReference = chkFundamentalTypeParamsToConstReference.Checked;
            Options.CPlus.StringParamsToConstReference = chkStringParamsToConstReference.Checked;
            Options.Events.ConvertEvents = chkConvertEvents.Checked;
            Options.Conversion.ConvertDisposableDisposeToDestructor = chkConvertDisposableDisposeToDestructor.Checked;
            Options.CPlus.GenerateMainFunction = chkGenerateCPlusMainFunction.Checked;
            Options.Assembly.ConvertAssemblyInfoAttributesToFields = chkConvertAssemblyInfoAttributesToFields.Checked;

            // Setting DialogResult before Close lets the caller tell an accepted dialog from one
            // closed by Cancel or by the window's close box.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// No DialogResult is set here, but the designer gives this button DialogResult.Cancel, so
        /// the caller sees Cancel and no option is changed.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the "misc-options" help topic, then sets Cancel so the form does not switch into
        /// its built-in context-help mode after the help button is clicked.
        /// </summary>
        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);
            AppHelp.ShowTopic("misc-options");
            e.Cancel = true;
        }
    }
}
