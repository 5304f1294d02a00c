/*
 * Shows and edits miscellaneous converter settings held in the static Options groups. The
 * constructor builds the controls and copies each current setting into its checkbox, text box or
 * radio button. OK validates the conflict renaming tag and only then writes every control back and
 * closes with an OK result. Cancel closes without writing anything, and the help button opens a
 * help topic instead of the standard context-help mode.
 */
using System;

namespace Copyright_LorriVik
{
    internal class frmMiscOptions : BaseForm
    {
        /// <summary>
        /// Designer container, disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cmdCancel;

        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.CheckBox chkCSharpInParams;

        private System.Windows.Forms.CheckBox chkConvertPublicFieldsToAutoProps;

        private System.Windows.Forms.CheckBox chkIncludeCommentedDefineMacro;

        private System.Windows.Forms.CheckBox chkCombineNamespaces;

        private System.Windows.Forms.CheckBox chkConvertCharacterArraysToStrings;

        private System.Windows.Forms.CheckBox chkAssumeUsingNamespaceStdForSnippets;

        private System.Windows.Forms.TextBox txtDefaultNamespace;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.CheckBox chkAccumulateFreeFunctionsAndFieldsInSingleFile;

        private System.Windows.Forms.CheckBox chkConvertCharacterPointersToStrings;

        private System.Windows.Forms.CheckBox chkConvertBOOLTypedefToBool;

        private System.Windows.Forms.CheckBox chkTrueFalseMacrosToBoolLiterals;

        private System.Windows.Forms.CheckBox chkDetectCopyAssignmentOrConstruction;

        private System.Windows.Forms.TextBox txtFileExtensions;

        private System.Windows.Forms.Label lblFileExtensions;

        private System.Windows.Forms.CheckBox chkExpandMacrosInline;

        private System.Windows.Forms.GroupBox groupBox3;

        private System.Windows.Forms.RadioButton optConflictRenamingPrefix;

        private System.Windows.Forms.RadioButton optConflictRenamingSuffix;

        private System.Windows.Forms.TextBox txtConflictRenamingTag;

        private System.Windows.Forms.CheckBox chkCopyNonCodeFilesInFolderConversions;

        private System.Windows.Forms.CheckBox chkUseTargetTypedNew;
        /// <summary>
        /// InitializeComponent has to run first because it creates every control the following
        /// assignments use. The title set here replaces the designer placeholder text.
        /// </summary>
        public frmMiscOptions()
        {
            InitializeComponent();

            Text = "Miscellaneous Options";

            chkCopyNonCodeFilesInFolderConversions.Checked = Options.General.CopyNonCodeFilesInFolderConversions;

            chkExpandMacrosInline.Checked = Options.CppSource.ExpandMacrosInline;
            chkIncludeCommentedDefineMacro.Checked = Options.CppSource.IncludeCommentedDefineMacro;
            chkDetectCopyAssignmentOrConstruction.Checked = Options.CppSource.DetectCopyAssignmentOrConstruction;
            chkTrueFalseMacrosToBoolLiterals.Checked = Options.CppSource.TrueFalseMacrosToBoolLiterals;
            chkConvertBOOLTypedefToBool.Checked = Options.CppSource.ConvertBOOLTypedefToBool;
            chkConvertCharacterPointersToStrings.Checked = Options.CppSource.ConvertCharacterPointersToStrings;
            chkConvertCharacterArraysToStrings.Checked = Options.CppSource.ConvertCharacterArraysToStrings;
            chkAccumulateFreeFunctionsAndFieldsInSingleFile.Checked = Options.Output.AccumulateFreeFunctionsAndFieldsInSingleFile;
            chkAssumeUsingNamespaceStdForSnippets.Checked = Options.CppSource.AssumeUsingNamespaceStdForSnippets;
            chkCombineNamespaces.Checked = Options.Output.CombineNamespaces;
            chkConvertPublicFieldsToAutoProps.Checked = Options.Output.ConvertPublicFieldsToAutoProps;
            chkCSharpInParams.Checked = Options.Parameters.CSharpInParams;
            chkUseTargetTypedNew.Checked = Options.Declarations.UseTargetTypedNew;

            txtConflictRenamingTag.Text = Options.General.ConflictRenamingTag;
            // Puts the caret at the start of the loaded tag text.
            txtConflictRenamingTag.SelectionStart = 0;
            // The designer checks Suffix by default and both radio buttons share groupBox3, so
            // checking one clears the other. The prefix branch is what undoes that designer
            // default.
            if (Options.General.ConflictRenamingTagIsSuffix)
            {
                optConflictRenamingSuffix.Checked = true;
            }
            else
            {
                optConflictRenamingPrefix.Checked = true;
            }

            txtFileExtensions.Text = Options.CppSource.FileExtensions;
            txtDefaultNamespace.Text = Options.Output.DefaultNamespace;
        }


        /// <summary>
        /// Saves settings back to Options. The tag is validated before anything is written, so a
        /// rejected tag leaves every option as it was and the dialog stays open.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The tag and its prefix/suffix choice are saved together, and only when the trimmed
            // tag passes IsValidConflictRenamingTag.
            if (Options.General.IsValidConflictRenamingTag(txtConflictRenamingTag.Text.Trim()))
            {
                Options.General.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
                Options.General.ConflictRenamingTagIsSuffix = optConflictRenamingSuffix.Checked;
            }
            else
            {
                MessageHelper.Show(this, "Enter a conflict renaming tag.");
                txtConflictRenamingTag.Focus();
                return;
            }

            Options.General.CopyNonCodeFilesInFolderConversions = chkCopyNonCodeFilesInFolderConversions.Checked;

            Options.CppSource.ExpandMacrosInline = chkExpandMacrosInline.Checked;
            Options.CppSource.IncludeCommentedDefineMacro = chkIncludeCommentedDefineMacro.Checked;
            Options.CppSource.DetectCopyAssignmentOrConstruction = chkDetectCopyAssignmentOrConstruction.Checked;
            Options.CppSource.TrueFalseMacrosToBoolLiterals = chkTrueFalseMacrosToBoolLiterals.Checked;
            Options.CppSource.ConvertBOOLTypedefToBool = chkConvertBOOLTypedefToBool.Checked;
            Options.CppSource.ConvertCharacterPointersToStrings = chkConvertCharacterPointersToStrings.Checked;
            Options.CppSource.ConvertCharacterArraysToStrings = chkConvertCharacterArraysToStrings.Checked;
            Options.Output.AccumulateFreeFunctionsAndFieldsInSingleFile = chkAccumulateFreeFunctionsAndFieldsInSingleFile.Checked;
            Options.CppSource.AssumeUsingNamespaceStdForSnippets = chkAssumeUsingNamespaceStdForSnippets.Checked;
            Options.Output.CombineNamespaces = chkCombineNamespaces.Checked;
            Options.Output.ConvertPublicFieldsToAutoProps = chkConvertPublicFieldsToAutoProps.Checked;
            Options.Parameters.CSharpInParams = chkCSharpInParams.Checked;
            Options.Declarations.UseTargetTypedNew = chkUseTargetTypedNew.Checked;

            // File extensions are stored trimmed, while the default namespace is stored exactly as
            // typed.
            Options.CppSource.FileExtensions = txtFileExtensions.Text.Trim();
            Options.Output.DefaultNamespace = txtDefaultNamespace.Text;

            // cmdOK has no DialogResult of its own in the designer, so the OK result is set here,
            // after every value has been written.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }


        /// <summary>
        /// cmdCancel carries DialogResult.Cancel from the designer; this handler writes no options,
        /// so edits made in the dialog are discarded.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Setting e.Cancel stops WinForms from switching to its context-help cursor after the
        /// topic is shown.
        /// </summary>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);

            HelpTopics.Show("misc-options");
            e.Cancel = true;
        }


        /// <summary>
        /// Disposes the designer container only when disposing from code, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, nests the options inside panel1 and the renaming controls inside
        /// groupBox3, and wires both button handlers. AcceptButton and CancelButton make Enter
        /// trigger OK and Escape trigger Cancel. Designer defaults such as the checked Suffix
        /// button are overwritten by the constructor afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            cmdCancel = new System.Windows.Forms.Button();
            cmdOK = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            chkUseTargetTypedNew = new System.Windows.Forms.CheckBox();
            chkCopyNonCodeFilesInFolderConversions = new System.Windows.Forms.CheckBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            optConflictRenamingPrefix = new System.Windows.Forms.RadioButton();
            optConflictRenamingSuffix = new System.Windows.Forms.RadioButton();
            txtConflictRenamingTag = new System.Windows.Forms.TextBox();
            chkCSharpInParams = new System.Windows.Forms.CheckBox();
            chkConvertPublicFieldsToAutoProps = new System.Windows.Forms.CheckBox();
            chkIncludeCommentedDefineMacro = new System.Windows.Forms.CheckBox();
            chkCombineNamespaces = new System.Windows.Forms.CheckBox();
            chkConvertCharacterArraysToStrings = new System.Windows.Forms.CheckBox();
            chkAssumeUsingNamespaceStdForSnippets = new System.Windows.Forms.CheckBox();
            txtDefaultNamespace = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            chkAccumulateFreeFunctionsAndFieldsInSingleFile = new System.Windows.Forms.CheckBox();
            chkConvertCharacterPointersToStrings = new System.Windows.Forms.CheckBox();
            chkConvertBOOLTypedefToBool = new System.Windows.Forms.CheckBox();
            chkTrueFalseMacrosToBoolLiterals = new System.Windows.Forms.CheckBox();
            chkDetectCopyAssignmentOrConstruction = new System.Windows.Forms.CheckBox();
            txtFileExtensions = new System.Windows.Forms.TextBox();
            lblFileExtensions = new System.Windows.Forms.Label();
            chkExpandMacrosInline = new System.Windows.Forms.CheckBox();
            panel1.SuspendLayout();
            groupBox3.SuspendLayout();
            SuspendLayout();
            // 
            // cmdCancel
            // 
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.Location = new System.Drawing.Point(599, 553);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(90, 32);
            cmdCancel.TabIndex = 24;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += cmdCancel_Click;
            // 
            // cmdOK
            // 
            cmdOK.Location = new System.Drawing.Point(504, 553);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new System.Drawing.Size(90, 32);
            cmdOK.TabIndex = 23;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            cmdOK.Click += cmdOK_Click;
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.SystemColors.Window;
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Controls.Add(chkUseTargetTypedNew);
            panel1.Controls.Add(chkCopyNonCodeFilesInFolderConversions);
            panel1.Controls.Add(groupBox3);
            panel1.Controls.Add(chkCSharpInParams);
            panel1.Controls.Add(chkConvertPublicFieldsToAutoProps);
            panel1.Controls.Add(chkIncludeCommentedDefineMacro);
            panel1.Controls.Add(chkCombineNamespaces);
            panel1.Controls.Add(chkConvertCharacterArraysToStrings);
            panel1.Controls.Add(chkAssumeUsingNamespaceStdForSnippets);
            panel1.Controls.Add(txtDefaultNamespace);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(chkAccumulateFreeFunctionsAndFieldsInSingleFile);
            panel1.Controls.Add(chkConvertCharacterPointersToStrings);
            panel1.Controls.Add(chkConvertBOOLTypedefToBool);
            panel1.Controls.Add(chkTrueFalseMacrosToBoolLiterals);
            panel1.Controls.Add(chkDetectCopyAssignmentOrConstruction);
            panel1.Controls.Add(txtFileExtensions);
            panel1.Controls.Add(lblFileExtensions);
            panel1.Controls.Add(chkExpandMacrosInline);
            panel1.Location = new System.Drawing.Point(15, 15);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(674, 527);
            panel1.TabIndex = 0;
            // 
            // chkUseTargetTypedNew
            // 
            chkUseTargetTypedNew.Location = new System.Drawing.Point(12, 422);
            chkUseTargetTypedNew.Name = "chkUseTargetTypedNew";
            chkUseTargetTypedNew.Size = new System.Drawing.Size(588, 24);
            chkUseTargetTypedNew.TabIndex = 38;
            chkUseTargetTypedNew.Text = "Use target-typed new in field and local variable declarations";
            chkUseTargetTypedNew.UseVisualStyleBackColor = true;
            // 
            // chkCopyNonCodeFilesInFolderConversions
            // 
            chkCopyNonCodeFilesInFolderConversions.Location = new System.Drawing.Point(12, 97);
            chkCopyNonCodeFilesInFolderConversions.Name = "chkCopyNonCodeFilesInFolderConversions";
            chkCopyNonCodeFilesInFolderConversions.Size = new System.Drawing.Size(412, 24);
            chkCopyNonCodeFilesInFolderConversions.TabIndex = 1;
            chkCopyNonCodeFilesInFolderConversions.Text = "Copy non-code files in folder conversions";
            chkCopyNonCodeFilesInFolderConversions.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(optConflictRenamingPrefix);
            groupBox3.Controls.Add(optConflictRenamingSuffix);
            groupBox3.Controls.Add(txtConflictRenamingTag);
            groupBox3.Location = new System.Drawing.Point(12, 12);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(342, 70);
            groupBox3.TabIndex = 0;
            groupBox3.TabStop = false;
            groupBox3.Text = "Renaming tag for code element conflicts";
            // 
            // optConflictRenamingPrefix
            // 
            optConflictRenamingPrefix.Location = new System.Drawing.Point(239, 30);
            optConflictRenamingPrefix.Name = "optConflictRenamingPrefix";
            optConflictRenamingPrefix.Size = new System.Drawing.Size(97, 24);
            optConflictRenamingPrefix.TabIndex = 2;
            optConflictRenamingPrefix.Text = "Prefix";
            optConflictRenamingPrefix.UseVisualStyleBackColor = true;
            // 
            // optConflictRenamingSuffix
            // 
            optConflictRenamingSuffix.Checked = true;
            optConflictRenamingSuffix.Location = new System.Drawing.Point(144, 30);
            optConflictRenamingSuffix.Name = "optConflictRenamingSuffix";
            optConflictRenamingSuffix.Size = new System.Drawing.Size(87, 24);
            optConflictRenamingSuffix.TabIndex = 1;
            optConflictRenamingSuffix.TabStop = true;
            optConflictRenamingSuffix.Text = "Suffix";
            optConflictRenamingSuffix.UseVisualStyleBackColor = true;
            // 
            // txtConflictRenamingTag
            // 
            txtConflictRenamingTag.Location = new System.Drawing.Point(30, 30);
            txtConflictRenamingTag.Name = "txtConflictRenamingTag";
            txtConflictRenamingTag.Size = new System.Drawing.Size(86, 22);
            txtConflictRenamingTag.TabIndex = 0;
            // 
            // chkCSharpInParams
            // 
            chkCSharpInParams.Location = new System.Drawing.Point(12, 397);
            chkCSharpInParams.Name = "chkCSharpInParams";
            chkCSharpInParams.Size = new System.Drawing.Size(509, 24);
            chkCSharpInParams.TabIndex = 37;
            chkCSharpInParams.Text = "Convert C++ 'const' parameters to C# 'in' parameters";
            chkCSharpInParams.UseVisualStyleBackColor = true;
            // 
            // chkConvertPublicFieldsToAutoProps
            // 
            chkConvertPublicFieldsToAutoProps.Location = new System.Drawing.Point(12, 372);
            chkConvertPublicFieldsToAutoProps.Name = "chkConvertPublicFieldsToAutoProps";
            chkConvertPublicFieldsToAutoProps.Size = new System.Drawing.Size(470, 24);
            chkConvertPublicFieldsToAutoProps.TabIndex = 36;
            chkConvertPublicFieldsToAutoProps.Text = "Convert public fields to automatic properties";
            chkConvertPublicFieldsToAutoProps.UseVisualStyleBackColor = true;
            // 
            // chkIncludeCommentedDefineMacro
            // 
            chkIncludeCommentedDefineMacro.Location = new System.Drawing.Point(12, 147);
            chkIncludeCommentedDefineMacro.Name = "chkIncludeCommentedDefineMacro";
            chkIncludeCommentedDefineMacro.Size = new System.Drawing.Size(508, 24);
            chkIncludeCommentedDefineMacro.TabIndex = 25;
            chkIncludeCommentedDefineMacro.Text = "Include commented original #define macros in output";
            chkIncludeCommentedDefineMacro.UseVisualStyleBackColor = true;
            // 
            // chkCombineNamespaces
            // 
            chkCombineNamespaces.Location = new System.Drawing.Point(12, 347);
            chkCombineNamespaces.Name = "chkCombineNamespaces";
            chkCombineNamespaces.Size = new System.Drawing.Size(613, 24);
            chkCombineNamespaces.TabIndex = 35;
            chkCombineNamespaces.Text = "Combine nested namespaces statements into single C# namespaces";
            chkCombineNamespaces.UseVisualStyleBackColor = true;
            // 
            // chkConvertCharacterArraysToStrings
            // 
            chkConvertCharacterArraysToStrings.Location = new System.Drawing.Point(12, 272);
            chkConvertCharacterArraysToStrings.Name = "chkConvertCharacterArraysToStrings";
            chkConvertCharacterArraysToStrings.Size = new System.Drawing.Size(508, 24);
            chkConvertCharacterArraysToStrings.TabIndex = 30;
            chkConvertCharacterArraysToStrings.Text = "Convert char, wchar_t, && char16_t arrays to strings";
            chkConvertCharacterArraysToStrings.UseVisualStyleBackColor = true;
            // 
            // chkAssumeUsingNamespaceStdForSnippets
            // 
            chkAssumeUsingNamespaceStdForSnippets.Location = new System.Drawing.Point(12, 322);
            chkAssumeUsingNamespaceStdForSnippets.Name = "chkAssumeUsingNamespaceStdForSnippets";
            chkAssumeUsingNamespaceStdForSnippets.Size = new System.Drawing.Size(547, 24);
            chkAssumeUsingNamespaceStdForSnippets.TabIndex = 34;
            chkAssumeUsingNamespaceStdForSnippets.Text = "Assume 'using namespace std' for snippet conversions";
            chkAssumeUsingNamespaceStdForSnippets.UseVisualStyleBackColor = true;
            // 
            // txtDefaultNamespace
            // 
            txtDefaultNamespace.Location = new System.Drawing.Point(488, 489);
            txtDefaultNamespace.Name = "txtDefaultNamespace";
            txtDefaultNamespace.Size = new System.Drawing.Size(175, 22);
            txtDefaultNamespace.TabIndex = 55;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(12, 491);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(470, 20);
            label1.TabIndex = 54;
            label1.Text = "Default namespace (added where no namespace exists):";
            // 
            // chkAccumulateFreeFunctionsAndFieldsInSingleFile
            // 
            chkAccumulateFreeFunctionsAndFieldsInSingleFile.Location = new System.Drawing.Point(12, 297);
            chkAccumulateFreeFunctionsAndFieldsInSingleFile.Name = "chkAccumulateFreeFunctionsAndFieldsInSingleFile";
            chkAccumulateFreeFunctionsAndFieldsInSingleFile.Size = new System.Drawing.Size(651, 24);
            chkAccumulateFreeFunctionsAndFieldsInSingleFile.TabIndex = 33;
            chkAccumulateFreeFunctionsAndFieldsInSingleFile.Text = "Accumulate free functions && fields (not declared in a type) in a single file";
            chkAccumulateFreeFunctionsAndFieldsInSingleFile.UseVisualStyleBackColor = true;
            // 
            // chkConvertCharacterPointersToStrings
            // 
            chkConvertCharacterPointersToStrings.Location = new System.Drawing.Point(12, 247);
            chkConvertCharacterPointersToStrings.Name = "chkConvertCharacterPointersToStrings";
            chkConvertCharacterPointersToStrings.Size = new System.Drawing.Size(508, 24);
            chkConvertCharacterPointersToStrings.TabIndex = 29;
            chkConvertCharacterPointersToStrings.Text = "Convert char, wchar_t, && char16_t pointers to strings";
            chkConvertCharacterPointersToStrings.UseVisualStyleBackColor = true;
            // 
            // chkConvertBOOLTypedefToBool
            // 
            chkConvertBOOLTypedefToBool.Location = new System.Drawing.Point(12, 222);
            chkConvertBOOLTypedefToBool.Name = "chkConvertBOOLTypedefToBool";
            chkConvertBOOLTypedefToBool.Size = new System.Drawing.Size(379, 24);
            chkConvertBOOLTypedefToBool.TabIndex = 28;
            chkConvertBOOLTypedefToBool.Text = "Convert BOOL typedef to bool";
            chkConvertBOOLTypedefToBool.UseVisualStyleBackColor = true;
            // 
            // chkTrueFalseMacrosToBoolLiterals
            // 
            chkTrueFalseMacrosToBoolLiterals.Location = new System.Drawing.Point(12, 197);
            chkTrueFalseMacrosToBoolLiterals.Name = "chkTrueFalseMacrosToBoolLiterals";
            chkTrueFalseMacrosToBoolLiterals.Size = new System.Drawing.Size(526, 24);
            chkTrueFalseMacrosToBoolLiterals.TabIndex = 27;
            chkTrueFalseMacrosToBoolLiterals.Text = "Always convert TRUE/FALSE macros to true/false literals";
            chkTrueFalseMacrosToBoolLiterals.UseVisualStyleBackColor = true;
            // 
            // chkDetectCopyAssignmentOrConstruction
            // 
            chkDetectCopyAssignmentOrConstruction.Location = new System.Drawing.Point(12, 172);
            chkDetectCopyAssignmentOrConstruction.Name = "chkDetectCopyAssignmentOrConstruction";
            chkDetectCopyAssignmentOrConstruction.Size = new System.Drawing.Size(392, 24);
            chkDetectCopyAssignmentOrConstruction.TabIndex = 26;
            chkDetectCopyAssignmentOrConstruction.Text = "Detect copy assignment or construction";
            chkDetectCopyAssignmentOrConstruction.UseVisualStyleBackColor = true;
            // 
            // txtFileExtensions
            // 
            txtFileExtensions.Location = new System.Drawing.Point(488, 455);
            txtFileExtensions.Name = "txtFileExtensions";
            txtFileExtensions.Size = new System.Drawing.Size(175, 22);
            txtFileExtensions.TabIndex = 53;
            // 
            // lblFileExtensions
            // 
            lblFileExtensions.Location = new System.Drawing.Point(12, 457);
            lblFileExtensions.Name = "lblFileExtensions";
            lblFileExtensions.Size = new System.Drawing.Size(470, 20);
            lblFileExtensions.TabIndex = 52;
            lblFileExtensions.Text = "C/C++ file extensions (use semi-colons to delimit values):";
            // 
            // chkExpandMacrosInline
            // 
            chkExpandMacrosInline.Location = new System.Drawing.Point(12, 122);
            chkExpandMacrosInline.Name = "chkExpandMacrosInline";
            chkExpandMacrosInline.Size = new System.Drawing.Size(370, 24);
            chkExpandMacrosInline.TabIndex = 24;
            chkExpandMacrosInline.Text = "Expand #define function macros inline";
            chkExpandMacrosInline.UseVisualStyleBackColor = true;
            // 
            // frmMiscOptions
            // 
            AcceptButton = cmdOK;
            AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.SystemColors.Control;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(704, 598);
            Controls.Add(panel1);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMiscOptions";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "<set at runtime>";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
