#pragma warning disable CA1822 // Useless for this code base

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmMiscOptions : BaseForm
{
    // ReSharper disable InconsistentNaming
    private IContainer components;
    private Panel pnlSettings;
    private CheckBox chkConvertCharAndWcharArraysToStrings;
    private CheckBox chkConvertCharAndWcharPointersToStrings;
    private CheckBox chkAssumeUsingNamespaceStdForSnippets;
    private CheckBox chkGenericTypeInference;
    private CheckBox chkInferredTyping;
    private CheckBox chkIncludeCommentedDefineMacro;
    private CheckBox chkExpandMacrosInline;
    private CheckBox chkConvertBOOLTypedefToBool;
    private CheckBox chkTrueFalseMacrosToBoolLiterals;
    private CheckBox chkAssignArrayDefaults;
    private CheckBox chkDetectCopyAssignmentOrConstruction;
    private TextBox txtFileExtensions;
    private Label lblDelimitExtensions;
    private GroupBox groupBox5;
    private RadioButton optUnsignedTypeToLargerSignedType;
    private RadioButton optUnsignedTypeToCorrespondingSignedType;
    private RadioButton optUnsignedTypeToSignedWithBitmasking;
    private GroupBox groupBox4;
    private CheckBox chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes;
    private CheckBox chkConvertCppOptionalToJavaOptional;
    private GroupBox groupBoxConflictRenamingTag;
    private RadioButton optConflictRenamingPrefix;
    private RadioButton optConflictRenamingSuffix;
    private TextBox txtConflictRenamingTag;
    private GroupBox groupBoxKeywordRenamingTag;
    private RadioButton optKeywordRenamingPrefix;
    private RadioButton optKeywordRenamingSuffix;
    private TextBox txtKeywordRenamingTag;
    private Button btnCancel;
    private Button btnOK;
    private CheckBox chkCopyNonCodeFilesInFolderConversions;
    private CheckBox chkMethodOverloadsForOptionalParameters;
    private CheckBox chkConvertTextBlocks;

    // ReSharper restore InconsistentNaming

    /// <summary>Required designer constructor.</summary>
    public frmMiscOptions()
    {
        InitializeComponent();

        Text = "Miscellaneous Options";
        txtConflictRenamingTag.Text = Options.General.ConflictRenamingTag;
        txtConflictRenamingTag.SelectionStart = 0;
        if (Options.General.ConflictRenamingUseSuffix)
            optConflictRenamingSuffix.Checked = true;
        else
            optConflictRenamingPrefix.Checked = true;
        txtKeywordRenamingTag.Text = Options.KeywordRenaming.Tag;
        if (Options.KeywordRenaming.UseSuffix)
            optKeywordRenamingSuffix.Checked = true;
        else
            optKeywordRenamingPrefix.Checked = true;

        if (Options.JavaOutput.UseUnsignedToCorrespondingSignedBitmasking)
            optUnsignedTypeToSignedWithBitmasking.Checked = true;
        else
        {
            if (Options.JavaOutput.UseUnsignedToNextLargerSignedType)
                optUnsignedTypeToLargerSignedType.Checked = true;
            else
                optUnsignedTypeToCorrespondingSignedType.Checked = true;
        }

        chkConvertCppOptionalToJavaOptional.Checked = Options.Types.ConvertOptionalToJavaOptional;
        chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes.Checked = Options.Types.ConvertOptionalArgsToWrapperTypes;

        chkCopyNonCodeFilesInFolderConversions.Checked = Options.General.CopyNonCodeFilesInFolderConversions;
        chkExpandMacrosInline.Checked = Options.Cpp.ExpandMacrosInline;
        chkIncludeCommentedDefineMacro.Checked = Options.Cpp.IncludeCommentedDefineMacro;
        chkAssignArrayDefaults.Checked = Options.Types.AssignArrayDefaults;
        chkDetectCopyAssignmentOrConstruction.Checked = Options.Cpp.DetectCopyAssignmentOrConstruction;
        chkTrueFalseMacrosToBoolLiterals.Checked = Options.Cpp.AlwaysConvertTrueFalseMacrosToBoolLiterals;
        chkConvertBOOLTypedefToBool.Checked = Options.Cpp.ConvertBOOLTypedefToBool;
        chkConvertCharAndWcharPointersToStrings.Checked = Options.Cpp.ConvertCharAndWcharPointersToStrings;
        chkConvertCharAndWcharArraysToStrings.Checked = Options.Cpp.ConvertCharAndWcharArraysToStrings;
        chkInferredTyping.Checked = Options.JavaOutput.UseInferredTyping;
        chkGenericTypeInference.Checked = Options.JavaOutput.UseGenericTypeInference;
        chkAssumeUsingNamespaceStdForSnippets.Checked = Options.Cpp.AssumeUsingNamespaceStdForSingleStatementConversions;
        chkMethodOverloadsForOptionalParameters.Checked = Options.JavaOutput.GenerateMethodOverloadsForOptionalParameters;
        chkConvertTextBlocks.Checked = Options.JavaOutput.ConvertRawStringLiteralsToTextBlocks;

        txtFileExtensions.Text = Options.Cpp.CPPFileExtensions;
    }

    /// <inheritdoc />
    protected override void OnHelpButtonClicked(CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        ProgramHelp.Show("misc-options");
        e.Cancel = true;
    }

    /// <summary>
    /// Records the user's options.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
        if (!Options.General.IsValidConflictRenamingTag(txtConflictRenamingTag.Text.Trim()))
        {
            MessageHelper.Show(this, @"Enter a conflict renaming tag.");
            txtConflictRenamingTag.Focus();
            return;
        }

        if (Options.KeywordRenaming.IsValidTag(txtKeywordRenamingTag.Text.Trim(), txtConflictRenamingTag.Text.Trim(), out var duplicateTag))
        {
            Options.General.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
            Options.General.ConflictRenamingUseSuffix = optConflictRenamingSuffix.Checked;
            Options.KeywordRenaming.Tag = txtKeywordRenamingTag.Text.Trim();
            Options.KeywordRenaming.UseSuffix = optKeywordRenamingSuffix.Checked;
        }
        else
        {
            if (duplicateTag)
                MessageHelper.Show(this, "The keyword renaming tag cannot be identical to the conflict renaming tag.");
            else
                MessageHelper.Show(this, "Enter a keyword renaming tag.");
            txtKeywordRenamingTag.Focus();
            return;
        }

        Options.JavaOutput.UseUnsignedToCorrespondingSignedBitmasking = optUnsignedTypeToSignedWithBitmasking.Checked;
        Options.JavaOutput.UseUnsignedToNextLargerSignedType = optUnsignedTypeToLargerSignedType.Checked;

        Options.Types.ConvertOptionalToJavaOptional = chkConvertCppOptionalToJavaOptional.Checked;
        Options.Types.ConvertOptionalArgsToWrapperTypes = chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes.Checked;

        Options.General.CopyNonCodeFilesInFolderConversions = chkCopyNonCodeFilesInFolderConversions.Checked;
        Options.Cpp.ExpandMacrosInline = chkExpandMacrosInline.Checked;
        Options.Cpp.IncludeCommentedDefineMacro = chkIncludeCommentedDefineMacro.Checked;
        Options.Types.AssignArrayDefaults = chkAssignArrayDefaults.Checked;
        Options.Cpp.DetectCopyAssignmentOrConstruction = chkDetectCopyAssignmentOrConstruction.Checked;
        Options.Cpp.AlwaysConvertTrueFalseMacrosToBoolLiterals = chkTrueFalseMacrosToBoolLiterals.Checked;
        Options.Cpp.ConvertBOOLTypedefToBool = chkConvertBOOLTypedefToBool.Checked;
        Options.Cpp.ConvertCharAndWcharPointersToStrings = chkConvertCharAndWcharPointersToStrings.Checked;
        Options.Cpp.ConvertCharAndWcharArraysToStrings = chkConvertCharAndWcharArraysToStrings.Checked;
        Options.JavaOutput.UseInferredTyping = chkInferredTyping.Checked;
        Options.JavaOutput.UseGenericTypeInference = chkGenericTypeInference.Checked;
        Options.Cpp.AssumeUsingNamespaceStdForSingleStatementConversions = chkAssumeUsingNamespaceStdForSnippets.Checked;
        Options.JavaOutput.GenerateMethodOverloadsForOptionalParameters = chkMethodOverloadsForOptionalParameters.Checked;
        Options.JavaOutput.ConvertRawStringLiteralsToTextBlocks = chkConvertTextBlocks.Checked;
        Options.Cpp.CPPFileExtensions = txtFileExtensions.Text.Trim();

        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Discards the user's changes.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>Required by designer.</summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for support of the designer - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        btnCancel = new Button();
        btnOK = new Button();
        pnlSettings = new Panel();
        chkConvertTextBlocks = new CheckBox();
        chkMethodOverloadsForOptionalParameters = new CheckBox();
        chkCopyNonCodeFilesInFolderConversions = new CheckBox();
        groupBox5 = new GroupBox();
        optUnsignedTypeToLargerSignedType = new RadioButton();
        optUnsignedTypeToCorrespondingSignedType = new RadioButton();
        optUnsignedTypeToSignedWithBitmasking = new RadioButton();
        groupBox4 = new GroupBox();
        chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes = new CheckBox();
        chkConvertCppOptionalToJavaOptional = new CheckBox();
        groupBoxConflictRenamingTag = new GroupBox();
        optConflictRenamingPrefix = new RadioButton();
        optConflictRenamingSuffix = new RadioButton();
        txtConflictRenamingTag = new TextBox();
        groupBoxKeywordRenamingTag = new GroupBox();
        optKeywordRenamingPrefix = new RadioButton();
        optKeywordRenamingSuffix = new RadioButton();
        txtKeywordRenamingTag = new TextBox();
        chkConvertCharAndWcharArraysToStrings = new CheckBox();
        chkConvertCharAndWcharPointersToStrings = new CheckBox();
        chkAssumeUsingNamespaceStdForSnippets = new CheckBox();
        chkGenericTypeInference = new CheckBox();
        chkInferredTyping = new CheckBox();
        chkIncludeCommentedDefineMacro = new CheckBox();
        chkExpandMacrosInline = new CheckBox();
        chkConvertBOOLTypedefToBool = new CheckBox();
        chkTrueFalseMacrosToBoolLiterals = new CheckBox();
        chkAssignArrayDefaults = new CheckBox();
        chkDetectCopyAssignmentOrConstruction = new CheckBox();
        txtFileExtensions = new TextBox();
        lblDelimitExtensions = new Label();
        pnlSettings.SuspendLayout();
        groupBox5.SuspendLayout();
        groupBox4.SuspendLayout();
        groupBoxConflictRenamingTag.SuspendLayout();
        groupBoxKeywordRenamingTag.SuspendLayout();
        SuspendLayout();
        // 
        // btnCancel
        // 
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new Point(666, 658);
        btnCancel.Name = "cmdCancel";
        btnCancel.Size = new Size(90, 32);
        btnCancel.TabIndex = 26;
        btnCancel.Text = @"Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += btnCancel_Click;
        // 
        // btnOK
        // 
        btnOK.Location = new Point(571, 658);
        btnOK.Name = "cmdOK";
        btnOK.Size = new Size(90, 32);
        btnOK.TabIndex = 25;
        btnOK.Text = @"OK";
        btnOK.UseVisualStyleBackColor = true;
        btnOK.Click += btnOK_Click;
        // 
        // pnlSettings
        // 
        pnlSettings.AutoScroll = true;
        pnlSettings.BackColor = SystemColors.Window;
        pnlSettings.BorderStyle = BorderStyle.FixedSingle;
        pnlSettings.Controls.Add(chkConvertTextBlocks);
        pnlSettings.Controls.Add(chkMethodOverloadsForOptionalParameters);
        pnlSettings.Controls.Add(chkCopyNonCodeFilesInFolderConversions);
        pnlSettings.Controls.Add(groupBox5);
        pnlSettings.Controls.Add(groupBox4);
        pnlSettings.Controls.Add(groupBoxConflictRenamingTag);
        pnlSettings.Controls.Add(groupBoxKeywordRenamingTag);
        pnlSettings.Controls.Add(chkConvertCharAndWcharArraysToStrings);
        pnlSettings.Controls.Add(chkConvertCharAndWcharPointersToStrings);
        pnlSettings.Controls.Add(chkAssumeUsingNamespaceStdForSnippets);
        pnlSettings.Controls.Add(chkGenericTypeInference);
        pnlSettings.Controls.Add(chkInferredTyping);
        pnlSettings.Controls.Add(chkIncludeCommentedDefineMacro);
        pnlSettings.Controls.Add(chkExpandMacrosInline);
        pnlSettings.Controls.Add(chkConvertBOOLTypedefToBool);
        pnlSettings.Controls.Add(chkTrueFalseMacrosToBoolLiterals);
        pnlSettings.Controls.Add(chkAssignArrayDefaults);
        pnlSettings.Controls.Add(chkDetectCopyAssignmentOrConstruction);
        pnlSettings.Controls.Add(txtFileExtensions);
        pnlSettings.Controls.Add(lblDelimitExtensions);
        pnlSettings.Location = new Point(15, 15);
        pnlSettings.Name = "panel3";
        pnlSettings.Size = new Size(741, 633);
        pnlSettings.TabIndex = 0;
        // 
        // chkConvertTextBlocks
        // 
        chkConvertTextBlocks.Location = new Point(12, 732);
        chkConvertTextBlocks.Name = "chkConvertToTextBlocks";
        chkConvertTextBlocks.Size = new Size(484, 24);
        chkConvertTextBlocks.TabIndex = 39;
        chkConvertTextBlocks.Text = @"Convert raw string literals to Java 15 text blocks";
        chkConvertTextBlocks.UseMnemonic = false;
        chkConvertTextBlocks.UseVisualStyleBackColor = true;
        // 
        // chkMethodOverloadsForOptionalParameters
        // 
        chkMethodOverloadsForOptionalParameters.Location = new Point(12, 707);
        chkMethodOverloadsForOptionalParameters.Name = "chkMethodOverloadsForOptionalParameters";
        chkMethodOverloadsForOptionalParameters.Size = new Size(484, 24);
        chkMethodOverloadsForOptionalParameters.TabIndex = 38;
        chkMethodOverloadsForOptionalParameters.Text = @"Generate method overloads for optional parameters";
        chkMethodOverloadsForOptionalParameters.UseMnemonic = false;
        chkMethodOverloadsForOptionalParameters.UseVisualStyleBackColor = true;
        // 
        // chkCopyNonCodeFilesInFolderConversions
        // 
        chkCopyNonCodeFilesInFolderConversions.Location = new Point(12, 407);
        chkCopyNonCodeFilesInFolderConversions.Name = "chkCopyNonCodeFilesInFolderConversions";
        chkCopyNonCodeFilesInFolderConversions.Size = new Size(381, 24);
        chkCopyNonCodeFilesInFolderConversions.TabIndex = 4;
        chkCopyNonCodeFilesInFolderConversions.Text = @"Copy non-code files in folder conversions";
        chkCopyNonCodeFilesInFolderConversions.UseVisualStyleBackColor = true;
        // 
        // groupBox5
        // 
        groupBox5.Controls.Add(optUnsignedTypeToLargerSignedType);
        groupBox5.Controls.Add(optUnsignedTypeToCorrespondingSignedType);
        groupBox5.Controls.Add(optUnsignedTypeToSignedWithBitmasking);
        groupBox5.Location = new Point(12, 172);
        groupBox5.Name = "groupBox5";
        groupBox5.Size = new Size(538, 115);
        groupBox5.TabIndex = 2;
        groupBox5.TabStop = false;
        groupBox5.Text = "Conversion of unsigned integer types";
        // 
        // optUnsignedTypeToLargerSignedType
        // 
        optUnsignedTypeToLargerSignedType.Location = new Point(30, 80);
        optUnsignedTypeToLargerSignedType.Name = "optUnsignedTypeToLargerSignedType";
        optUnsignedTypeToLargerSignedType.Size = new Size(403, 24);
        optUnsignedTypeToLargerSignedType.TabIndex = 2;
        optUnsignedTypeToLargerSignedType.Text = @"Convert to the next larger signed type";
        optUnsignedTypeToLargerSignedType.UseVisualStyleBackColor = true;
        // 
        // optUnsignedTypeToCorrespondingSignedType
        // 
        optUnsignedTypeToCorrespondingSignedType.Location = new Point(30, 30);
        optUnsignedTypeToCorrespondingSignedType.Name = "optUnsignedTypeToCorrespondingSignedType";
        optUnsignedTypeToCorrespondingSignedType.Size = new Size(403, 24);
        optUnsignedTypeToCorrespondingSignedType.TabIndex = 0;
        optUnsignedTypeToCorrespondingSignedType.Text = @"Convert to the corresponding signed type";
        optUnsignedTypeToCorrespondingSignedType.UseVisualStyleBackColor = true;
        // 
        // optUnsignedTypeToSignedWithBitmasking
        // 
        optUnsignedTypeToSignedWithBitmasking.Location = new Point(30, 55);
        optUnsignedTypeToSignedWithBitmasking.Name = "optUnsignedTypeToSignedWithBitmasking";
        optUnsignedTypeToSignedWithBitmasking.Size = new Size(498, 24);
        optUnsignedTypeToSignedWithBitmasking.TabIndex = 1;
        optUnsignedTypeToSignedWithBitmasking.Text = @"Convert to the corresponding signed type with bitmasking";
        optUnsignedTypeToSignedWithBitmasking.UseVisualStyleBackColor = true;
        // 
        // groupBox4
        // 
        groupBox4.Controls.Add(chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes);
        groupBox4.Controls.Add(chkConvertCppOptionalToJavaOptional);
        groupBox4.Location = new Point(12, 297);
        groupBox4.Name = "groupBox4";
        groupBox4.Size = new Size(683, 90);
        groupBox4.TabIndex = 3;
        groupBox4.TabStop = false;
        groupBox4.Text = "Conversion of std::optional";
        // 
        // chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes
        // 
        chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes.Location = new Point(30, 55);
        chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes.Name = "chkConvertStdOptionalWithPrimitiveTypeArgsToWrapperTypes";
        chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes.Size = new Size(645, 24);
        chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes.TabIndex = 1;
        chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes.Text = @"Use wrapper types if the type argument is primitive (e.g., optional<int> to Integer)";
        chkConvertOptionalWithPrimitiveTypeArgsToWrapperTypes.UseVisualStyleBackColor = true;
        // 
        // chkConvertCppOptionalToJavaOptional
        // 
        chkConvertCppOptionalToJavaOptional.Location = new Point(30, 30);
        chkConvertCppOptionalToJavaOptional.Name = "chkConvertStdOptionalToJavaOptional";
        chkConvertCppOptionalToJavaOptional.Size = new Size(303, 24);
        chkConvertCppOptionalToJavaOptional.TabIndex = 0;
        chkConvertCppOptionalToJavaOptional.Text = @"Convert to java.util.Optional";
        chkConvertCppOptionalToJavaOptional.UseMnemonic = false;
        chkConvertCppOptionalToJavaOptional.UseVisualStyleBackColor = true;
        // 
        // groupBoxConflictRenamingTag
        // 
        groupBoxConflictRenamingTag.Controls.Add(optConflictRenamingPrefix);
        groupBoxConflictRenamingTag.Controls.Add(optConflictRenamingSuffix);
        groupBoxConflictRenamingTag.Controls.Add(txtConflictRenamingTag);
        groupBoxConflictRenamingTag.Location = new Point(12, 12);
        groupBoxConflictRenamingTag.Name = "groupBox1";
        groupBoxConflictRenamingTag.Size = new Size(342, 70);
        groupBoxConflictRenamingTag.TabIndex = 0;
        groupBoxConflictRenamingTag.TabStop = false;
        groupBoxConflictRenamingTag.Text = "Renaming tag for code element conflicts";
        // 
        // optConflictRenamingPrefix
        // 
        optConflictRenamingPrefix.Location = new Point(239, 30);
        optConflictRenamingPrefix.Name = "optConflictRenamingPrefix";
        optConflictRenamingPrefix.Size = new Size(97, 24);
        optConflictRenamingPrefix.TabIndex = 2;
        optConflictRenamingPrefix.Text = "Prefix";
        optConflictRenamingPrefix.UseVisualStyleBackColor = true;
        // 
        // optConflictRenamingSuffix
        // 
        optConflictRenamingSuffix.Checked = true;
        optConflictRenamingSuffix.Location = new Point(144, 30);
        optConflictRenamingSuffix.Name = "optConflictRenamingSuffix";
        optConflictRenamingSuffix.Size = new Size(87, 24);
        optConflictRenamingSuffix.TabIndex = 1;
        optConflictRenamingSuffix.TabStop = true;
        optConflictRenamingSuffix.Text = "Suffix";
        optConflictRenamingSuffix.UseVisualStyleBackColor = true;
        // 
        // txtConflictRenamingTag
        // 
        txtConflictRenamingTag.Location = new Point(30, 30);
        txtConflictRenamingTag.Name = "txtConflictRenamingTag";
        txtConflictRenamingTag.Size = new Size(86, 22);
        txtConflictRenamingTag.TabIndex = 0;
        // 
        // groupBoxKeywordRenamingTag
        // 
        groupBoxKeywordRenamingTag.Controls.Add(optKeywordRenamingPrefix);
        groupBoxKeywordRenamingTag.Controls.Add(optKeywordRenamingSuffix);
        groupBoxKeywordRenamingTag.Controls.Add(txtKeywordRenamingTag);
        groupBoxKeywordRenamingTag.Location = new Point(12, 92);
        groupBoxKeywordRenamingTag.Name = "groupBox3";
        groupBoxKeywordRenamingTag.Size = new Size(342, 70);
        groupBoxKeywordRenamingTag.TabIndex = 1;
        groupBoxKeywordRenamingTag.TabStop = false;
        groupBoxKeywordRenamingTag.Text = "Renaming tag for Java keyword conflicts";
        // 
        // optKeywordRenamingPrefix
        // 
        optKeywordRenamingPrefix.Location = new Point(239, 30);
        optKeywordRenamingPrefix.Name = "optKeywordRenamingPrefix";
        optKeywordRenamingPrefix.Size = new Size(97, 24);
        optKeywordRenamingPrefix.TabIndex = 2;
        optKeywordRenamingPrefix.Text = "Prefix";
        optKeywordRenamingPrefix.UseVisualStyleBackColor = true;
        // 
        // optKeywordRenamingSuffix
        // 
        optKeywordRenamingSuffix.Checked = true;
        optKeywordRenamingSuffix.Location = new Point(144, 30);
        optKeywordRenamingSuffix.Name = "optKeywordRenamingSuffix";
        optKeywordRenamingSuffix.Size = new Size(87, 24);
        optKeywordRenamingSuffix.TabIndex = 1;
        optKeywordRenamingSuffix.TabStop = true;
        optKeywordRenamingSuffix.Text = "Suffix";
        optKeywordRenamingSuffix.UseVisualStyleBackColor = true;
        // 
        // txtKeywordRenamingTag
        // 
        txtKeywordRenamingTag.Location = new Point(30, 30);
        txtKeywordRenamingTag.Name = "txtKeywordRenamingTag";
        txtKeywordRenamingTag.Size = new Size(86, 22);
        txtKeywordRenamingTag.TabIndex = 0;
        // 
        // chkConvertCharAndWcharArraysToStrings
        // 
        chkConvertCharAndWcharArraysToStrings.Location = new Point(12, 607);
        chkConvertCharAndWcharArraysToStrings.Name = "chkConvertCharacterArraysToStrings";
        chkConvertCharAndWcharArraysToStrings.Size = new Size(516, 24);
        chkConvertCharAndWcharArraysToStrings.TabIndex = 32;
        chkConvertCharAndWcharArraysToStrings.Text = @"Convert char, wchar_t, && char16_t arrays to strings";
        chkConvertCharAndWcharArraysToStrings.UseVisualStyleBackColor = true;
        // 
        // chkConvertCharAndWcharPointersToStrings
        // 
        chkConvertCharAndWcharPointersToStrings.Location = new Point(12, 582);
        chkConvertCharAndWcharPointersToStrings.Name = "chkConvertCharacterPointersToStrings";
        chkConvertCharAndWcharPointersToStrings.Size = new Size(516, 24);
        chkConvertCharAndWcharPointersToStrings.TabIndex = 31;
        chkConvertCharAndWcharPointersToStrings.Text = @"Convert char, wchar_t, && char16_t pointers to strings";
        chkConvertCharAndWcharPointersToStrings.UseVisualStyleBackColor = true;
        // 
        // chkAssumeUsingNamespaceStdForSnippets
        // 
        chkAssumeUsingNamespaceStdForSnippets.Location = new Point(12, 682);
        chkAssumeUsingNamespaceStdForSnippets.Name = "chkAssumeUsingNamespaceStdForSnippets";
        chkAssumeUsingNamespaceStdForSnippets.Size = new Size(516, 24);
        chkAssumeUsingNamespaceStdForSnippets.TabIndex = 37;
        chkAssumeUsingNamespaceStdForSnippets.Text = @"Assume 'using namespace std' for snippet conversions";
        chkAssumeUsingNamespaceStdForSnippets.UseVisualStyleBackColor = true;
        // 
        // chkGenericTypeInference
        // 
        chkGenericTypeInference.Location = new Point(12, 657);
        chkGenericTypeInference.Name = "chkGenericTypeInference";
        chkGenericTypeInference.Size = new Size(396, 24);
        chkGenericTypeInference.TabIndex = 36;
        chkGenericTypeInference.Text = @"Use generic type inference (diamond syntax)";
        chkGenericTypeInference.UseMnemonic = false;
        chkGenericTypeInference.UseVisualStyleBackColor = true;
        // 
        // chkInferredTyping
        // 
        chkInferredTyping.Location = new Point(12, 632);
        chkInferredTyping.Name = "chkInferredTyping";
        chkInferredTyping.Size = new Size(554, 24);
        chkInferredTyping.TabIndex = 35;
        chkInferredTyping.Text = @"Convert inferred typing to Java 10 inferred typing (using 'var')";
        chkInferredTyping.UseVisualStyleBackColor = true;
        // 
        // chkIncludeCommentedDefineMacro
        // 
        chkIncludeCommentedDefineMacro.Location = new Point(12, 457);
        chkIncludeCommentedDefineMacro.Name = "chkIncludeCommentedDefineMacro";
        chkIncludeCommentedDefineMacro.Size = new Size(497, 24);
        chkIncludeCommentedDefineMacro.TabIndex = 26;
        chkIncludeCommentedDefineMacro.Text = @"Include commented original #define macros in output";
        chkIncludeCommentedDefineMacro.UseVisualStyleBackColor = true;
        // 
        // chkExpandMacrosInline
        // 
        chkExpandMacrosInline.Location = new Point(12, 432);
        chkExpandMacrosInline.Name = "chkExpandMacrosInline";
        chkExpandMacrosInline.Size = new Size(363, 24);
        chkExpandMacrosInline.TabIndex = 25;
        chkExpandMacrosInline.Text = @"Expand #define function macros inline";
        chkExpandMacrosInline.UseVisualStyleBackColor = true;
        // 
        // chkConvertBOOLTypedefToBool
        // 
        chkConvertBOOLTypedefToBool.Location = new Point(12, 557);
        chkConvertBOOLTypedefToBool.Name = "chkConvertBOOLTypedefToBool";
        chkConvertBOOLTypedefToBool.Size = new Size(379, 24);
        chkConvertBOOLTypedefToBool.TabIndex = 30;
        chkConvertBOOLTypedefToBool.Text = @"Convert BOOL typedef to boolean";
        chkConvertBOOLTypedefToBool.UseVisualStyleBackColor = true;
        // 
        // chkTrueFalseMacrosToBoolLiterals
        // 
        chkTrueFalseMacrosToBoolLiterals.Location = new Point(12, 532);
        chkTrueFalseMacrosToBoolLiterals.Name = "chkTrueFalseMacrosToBoolLiterals";
        chkTrueFalseMacrosToBoolLiterals.Size = new Size(488, 24);
        chkTrueFalseMacrosToBoolLiterals.TabIndex = 29;
        chkTrueFalseMacrosToBoolLiterals.Text = @"Always convert TRUE/FALSE macros to true/false literals";
        chkTrueFalseMacrosToBoolLiterals.UseVisualStyleBackColor = true;
        // 
        // chkAssignArrayDefaults
        // 
        chkAssignArrayDefaults.Location = new Point(12, 507);
        chkAssignArrayDefaults.Name = "chkAssignArrayDefaults";
        chkAssignArrayDefaults.Size = new Size(322, 24);
        chkAssignArrayDefaults.TabIndex = 28;
        chkAssignArrayDefaults.Text = @"Assign array defaults";
        chkAssignArrayDefaults.UseMnemonic = false;
        chkAssignArrayDefaults.UseVisualStyleBackColor = true;
        // 
        // chkDetectCopyAssignmentOrConstruction
        // 
        chkDetectCopyAssignmentOrConstruction.Location = new Point(12, 482);
        chkDetectCopyAssignmentOrConstruction.Name = "chkDetectCopyAssignmentOrConstruction";
        chkDetectCopyAssignmentOrConstruction.Size = new Size(379, 24);
        chkDetectCopyAssignmentOrConstruction.TabIndex = 27;
        chkDetectCopyAssignmentOrConstruction.Text = @"Detect copy assignment or construction";
        chkDetectCopyAssignmentOrConstruction.UseVisualStyleBackColor = true;
        // 
        // txtFileExtensions
        // 
        txtFileExtensions.Location = new Point(524, 771);
        txtFileExtensions.Name = "txtFileExtensions";
        txtFileExtensions.Size = new Size(175, 22);
        txtFileExtensions.TabIndex = 44;
        // 
        // lblDelimitExtensions
        // 
        lblDelimitExtensions.Location = new Point(12, 773);
        lblDelimitExtensions.Name = "label1";
        lblDelimitExtensions.Size = new Size(508, 34);
        lblDelimitExtensions.TabIndex = 43;
        lblDelimitExtensions.Text = @"C/C++ file extensions (use semi-colons to delimit values):";
        // 
        // frmMiscOptions
        // 
        AcceptButton = btnOK;
        AutoScaleDimensions = new SizeF(120F, 120F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = SystemColors.Control;
        CancelButton = btnCancel;
        ClientSize = new Size(769, 703);
        Controls.Add(pnlSettings);
        Controls.Add(btnCancel);
        Controls.Add(btnOK);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmMiscOptions";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = @"<set at runtime>";
        pnlSettings.ResumeLayout(false);
        pnlSettings.PerformLayout();
        groupBox5.ResumeLayout(false);
        groupBox4.ResumeLayout(false);
        groupBoxConflictRenamingTag.ResumeLayout(false);
        groupBoxConflictRenamingTag.PerformLayout();
        groupBoxKeywordRenamingTag.ResumeLayout(false);
        groupBoxKeywordRenamingTag.PerformLayout();
        ResumeLayout(false);
    }
}
