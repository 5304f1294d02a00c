/*
 * Dialog for editing miscellaneous conversion settings held in the shared Options groups. The
 * constructor copies each option into its control; OK validates the conflict renaming tag, writes
 * every control back into Options and closes with DialogResult.OK. Cancel closes without writing
 * anything, so only a successful OK changes settings. InitializeComponent builds the layout, in
 * which each pair of radio buttons shares a group box so that exactly one of them is checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using solbefen_to_csharp_converter.Properties;
using solbefen_to_csharp_converter.UI;

namespace solbefen_to_csharp_converter.UI
{
	class frmMiscOptions : frmRevisions
	{

	#region "Windows Form Designer generated code"

		/// <summary>
		/// The title placeholder set in InitializeComponent is replaced here, after the controls
		/// exist.
		/// </summary>
		public frmMiscOptions() : base()
		{

			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Revision begin:---------------------------------------------------------------------------------------------
			this.Text = "Miscellaneous Options";

			this.txtConflictRenamingTag.Text = Options.RevisionOptions.ConflictRenamingTag;
			// Puts the caret at the start of the tag box.
			this.txtConflictRenamingTag.SelectionStart = 0;

			// Prefix is stored only as "suffix off", so the suffix flag decides which radio button
			// starts checked.
			if (Options.RevisionOptions.ConflictRenamingSuffix)
				this.optConflictRenamingSuffix.Checked = true;
			else
				this.optConflictRenamingPrefix.Checked = true;

			// Every style other than VerbatimString is shown as raw string literals.
			if (Options.CommentOptions.CommentConversionStyle == CommentConversionStyle.VerbatimString)
				this.optVerbatimStrings.Checked = true;
			else
				this.optRawStringLiterals.Checked = true;

			this.chkCopyNonCodeFiles.Checked = Options.RevisionOptions.CopyNonCodeFilesInFolderConversions;
			this.chkExpandMacrosInline.Checked = Options.TypeOptions.ExpandMacrosInline;
			this.chkIncludeCommentedDefineMacro.Checked = Options.TypeOptions.IncludeCommentedDefineMacro;
			this.chkDetectCopyAssignmentOrConstruction.Checked = Options.TypeOptions.DetectCopyAssignmentOrConstruction;
			this.chkTrueFalseMacrosToBoolLiterals.Checked = Options.TypeOptions.TrueFalseMacrosToBoolLiterals;
			this.chkConvertBOOLTypedefToBool.Checked = Options.TypeOptions.ConvertTypedefBOOLToCSharpBool;
			this.chkConvertCharacterPointersToStrings.Checked = Options.TypeOptions.ConvertCharacterArraysAndPointersToStrings;
			this.chkConvertCharacterArraysToStrings.Checked = Options.TypeOptions.ConvertCharacterArraysToStrings;
			this.chkCombineNamespaces.Checked = Options.NamespaceOptions.CombineNamespaces;
			this.chkAssumeUsingNamespaceStdForSnippets.Checked = Options.TypeOptions.AssumeNamespaceStdForSnippetConversion;
			this.chkAccumulateFreeFunctionsAndFieldsInSingleFile.Checked = Options.NamespaceOptions.AccumulateNonMemberFunctionsAndFieldsInSingleClass;
			this.chkConvertPublicFieldsToAutoProps.Checked = Options.NamespaceOptions.ConvertPublicFieldsToAutomaticProperties;
			this.chkCSharpInParams.Checked = Options.MethodOptions.ConvertCPPConstParametersToCSharpInParameters;
			this.chkUseTargetTypedNew.Checked = Options.CommentOptions.UseTargetTypedNew;
			this.chkStringsWithEscapedCharsToVerbatimStrings.Checked = Options.MethodOptions.EscapedCharsToVerbatimStrings;
			// The extensions text is shown exactly as stored, as one semicolon-delimited string.
			this.txtFileExtensions.Text = Options.TypeOptions.FileExtensions;
			this.txtDefaultNamespace.Text = Options.NamespaceOptions.DefaultNamespace;
			//Revision end:-----------------------------------------------------------------------------------------------

		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// The tag is checked after trimming; on failure the warning is shown, focus returns to
			// the box and no option is written, so the dialog stays open.
			if (!Options.RevisionOptions.IsValidConflictRenamingTag(this.txtConflictRenamingTag.Text.Trim()))
			{
				MessageHelper.ShowWarning(this, "Enter a conflict renaming tag.");
				this.txtConflictRenamingTag.Focus();
				return;
			}

			// Stored trimmed, matching the value that passed validation.
			Options.RevisionOptions.ConflictRenamingTag = this.txtConflictRenamingTag.Text.Trim();
			Options.RevisionOptions.ConflictRenamingSuffix = this.optConflictRenamingSuffix.Checked;

			// Exactly one of the two radio buttons is checked, so this maps directly to the two
			// styles.
			if (this.optVerbatimStrings.Checked)
				Options.CommentOptions.CommentConversionStyle = CommentConversionStyle.VerbatimString;
			else
				Options.CommentOptions.CommentConversionStyle = CommentConversionStyle.RawStringLiteral;

			Options.RevisionOptions.CopyNonCodeFilesInFolderConversions = this.chkCopyNonCodeFiles.Checked;
			Options.TypeOptions.ExpandMacrosInline = this.chkExpandMacrosInline.Checked;
			Options.TypeOptions.IncludeCommentedDefineMacro = this.chkIncludeCommentedDefineMacro.Checked;
			Options.TypeOptions.DetectCopyAssignmentOrConstruction = this.chkDetectCopyAssignmentOrConstruction.Checked;
			Options.TypeOptions.TrueFalseMacrosToBoolLiterals = this.chkTrueFalseMacrosToBoolLiterals.Checked;
			Options.TypeOptions.ConvertTypedefBOOLToCSharpBool = this.chkConvertBOOLTypedefToBool.Checked;
			Options.TypeOptions.ConvertCharacterArraysAndPointersToStrings = this.chkConvertCharacterPointersToStrings.Checked;
			Options.TypeOptions.ConvertCharacterArraysToStrings = this.chkConvertCharacterArraysToStrings.Checked;
			Options.NamespaceOptions.AccumulateNonMemberFunctionsAndFieldsInSingleClass = this.chkAccumulateFreeFunctionsAndFieldsInSingleFile.Checked;
			Options.TypeOptions.AssumeNamespaceStdForSnippetConversion = this.chkAssumeUsingNamespaceStdForSnippets.Checked;
			Options.NamespaceOptions.CombineNamespaces = this.chkCombineNamespaces.Checked;
			Options.NamespaceOptions.ConvertPublicFieldsToAutomaticProperties = this.chkConvertPublicFieldsToAutoProps.Checked;
			Options.MethodOptions.ConvertCPPConstParametersToCSharpInParameters = this.chkCSharpInParams.Checked;
			Options.CommentOptions.UseTargetTypedNew = this.chkUseTargetTypedNew.Checked;
			Options.MethodOptions.EscapedCharsToVerbatimStrings = this.chkStringsWithEscapedCharsToVerbatimStrings.Checked;
			// File extensions are stored trimmed, while the default namespace on the next line is
			// stored as typed.
			Options.TypeOptions.FileExtensions = this.txtFileExtensions.Text.Trim();
			Options.NamespaceOptions.DefaultNamespace = this.txtDefaultNamespace.Text;

			// Setting DialogResult tells the caller of ShowDialog that the settings were accepted.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Closes without touching Options; Escape does the same because this button is the form's
		/// CancelButton with DialogResult.Cancel.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Opens the help topic, and setting e.Cancel stops WinForms from switching to its
		/// context-help cursor.
		/// </summary>
		protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
		{
			base.OnHelpButtonClicked(e);
			HelpUtility.ShowHelpTopic("misc-options");
			e.Cancel = true;
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components is never assigned in InitializeComponent, so it can be null here.
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chkIncludeCommentedDefineMacro;
		private System.Windows.Forms.CheckBox chkCombineNamespaces;
		private System.Windows.Forms.CheckBox chkConvertCharacterArraysToStrings;
		private System.Windows.Forms.CheckBox chkAssumeUsingNamespaceStdForSnippets;
		private System.Windows.Forms.CheckBox chkAccumulateFreeFunctionsAndFieldsInSingleFile;
		private System.Windows.Forms.CheckBox chkConvertCharacterPointersToStrings;
		private System.Windows.Forms.CheckBox chkConvertBOOLTypedefToBool;
		private System.Windows.Forms.CheckBox chkTrueFalseMacrosToBoolLiterals;
		private System.Windows.Forms.CheckBox chkDetectCopyAssignmentOrConstruction;
		private System.Windows.Forms.TextBox txtFileExtensions;
		private System.Windows.Forms.Label lblFileExtensions;
		private System.Windows.Forms.CheckBox chkExpandMacrosInline;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Prefix and suffix share groupBox3, which makes them one exclusive radio group apart from
		/// the text box.
		/// </summary>
		private System.Windows.Forms.RadioButton optConflictRenamingPrefix;
		private System.Windows.Forms.RadioButton optConflictRenamingSuffix;
		private System.Windows.Forms.TextBox txtConflictRenamingTag;
		private System.Windows.Forms.CheckBox chkCopyNonCodeFiles;
		private System.Windows.Forms.CheckBox chkCSharpInParams;
		private GroupBox groupBox1;
		/// <summary>
		/// These two share groupBox1, separate from the renaming pair, so each group keeps its own
		/// single checked button.
		/// </summary>
		private RadioButton optRawStringLiterals;
		private RadioButton optVerbatimStrings;
		private CheckBox chkConvertPublicFieldsToAutoProps;
		private TextBox txtDefaultNamespace;
		private Label label1;
		private CheckBox chkUseTargetTypedNew;
		private CheckBox chkStringsWithEscapedCharsToVerbatimStrings;

		/// <summary>
		/// Creates the controls and suspends layout while it sets positions, sizes and tab order,
		/// then resumes. The two option groups and every other control live inside panel1. OK and
		/// Cancel are wired as the form's AcceptButton and CancelButton, and scaling is by DPI
		/// against a 120 DPI design size. The checked defaults set here are overwritten by the
		/// constructor from Options.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.optRawStringLiterals = new System.Windows.Forms.RadioButton();
			this.optVerbatimStrings = new System.Windows.Forms.RadioButton();
			this.chkUseTargetTypedNew = new System.Windows.Forms.CheckBox();
			this.chkCopyNonCodeFiles = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.optConflictRenamingPrefix = new System.Windows.Forms.RadioButton();
			this.optConflictRenamingSuffix = new System.Windows.Forms.RadioButton();
			this.txtConflictRenamingTag = new System.Windows.Forms.TextBox();
			this.chkCSharpInParams = new System.Windows.Forms.CheckBox();
			this.chkConvertPublicFieldsToAutoProps = new System.Windows.Forms.CheckBox();
			this.chkIncludeCommentedDefineMacro = new System.Windows.Forms.CheckBox();
			this.chkCombineNamespaces = new System.Windows.Forms.CheckBox();
			this.chkConvertCharacterArraysToStrings = new System.Windows.Forms.CheckBox();
			this.chkAssumeUsingNamespaceStdForSnippets = new System.Windows.Forms.CheckBox();
			this.txtDefaultNamespace = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkAccumulateFreeFunctionsAndFieldsInSingleFile = new System.Windows.Forms.CheckBox();
			this.chkConvertCharacterPointersToStrings = new System.Windows.Forms.CheckBox();
			this.chkConvertBOOLTypedefToBool = new System.Windows.Forms.CheckBox();
			this.chkTrueFalseMacrosToBoolLiterals = new System.Windows.Forms.CheckBox();
			this.chkDetectCopyAssignmentOrConstruction = new System.Windows.Forms.CheckBox();
			this.txtFileExtensions = new System.Windows.Forms.TextBox();
			this.lblFileExtensions = new System.Windows.Forms.Label();
			this.chkExpandMacrosInline = new System.Windows.Forms.CheckBox();
			this.chkStringsWithEscapedCharsToVerbatimStrings = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			//
			//cmdCancel
			//
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(595, 649);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(100, 32);
			this.cmdCancel.TabIndex = 24;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point(490, 649);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(100, 32);
			this.cmdOK.TabIndex = 23;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			//
			//panel1
			//
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.chkStringsWithEscapedCharsToVerbatimStrings);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.chkUseTargetTypedNew);
			this.panel1.Controls.Add(this.chkCopyNonCodeFiles);
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.chkCSharpInParams);
			this.panel1.Controls.Add(this.chkConvertPublicFieldsToAutoProps);
			this.panel1.Controls.Add(this.chkIncludeCommentedDefineMacro);
			this.panel1.Controls.Add(this.chkCombineNamespaces);
			this.panel1.Controls.Add(this.chkConvertCharacterArraysToStrings);
			this.panel1.Controls.Add(this.chkAssumeUsingNamespaceStdForSnippets);
			this.panel1.Controls.Add(this.txtDefaultNamespace);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.chkAccumulateFreeFunctionsAndFieldsInSingleFile);
			this.panel1.Controls.Add(this.chkConvertCharacterPointersToStrings);
			this.panel1.Controls.Add(this.chkConvertBOOLTypedefToBool);
			this.panel1.Controls.Add(this.chkTrueFalseMacrosToBoolLiterals);
			this.panel1.Controls.Add(this.chkDetectCopyAssignmentOrConstruction);
			this.panel1.Controls.Add(this.txtFileExtensions);
			this.panel1.Controls.Add(this.lblFileExtensions);
			this.panel1.Controls.Add(this.chkExpandMacrosInline);
			this.panel1.Location = new System.Drawing.Point(15, 15);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(680, 623);
			this.panel1.TabIndex = 0;
			//
			//groupBox1
			//
			this.groupBox1.Controls.Add(this.optRawStringLiterals);
			this.groupBox1.Controls.Add(this.optVerbatimStrings);
			this.groupBox1.Location = new System.Drawing.Point(12, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(461, 65);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Conversion of C++ raw string literals";
			//
			//optRawStringLiterals
			//
			this.optRawStringLiterals.Location = new System.Drawing.Point(230, 30);
			this.optRawStringLiterals.Name = "optRawStringLiterals";
			this.optRawStringLiterals.Size = new System.Drawing.Size(218, 24);
			this.optRawStringLiterals.TabIndex = 1;
			this.optRawStringLiterals.Text = "C#11 raw string literals";
			this.optRawStringLiterals.UseVisualStyleBackColor = true;
			//
			//optVerbatimStrings
			//
			this.optVerbatimStrings.Checked = true;
			this.optVerbatimStrings.Location = new System.Drawing.Point(30, 30);
			this.optVerbatimStrings.Name = "optVerbatimStrings";
			this.optVerbatimStrings.Size = new System.Drawing.Size(182, 24);
			this.optVerbatimStrings.TabIndex = 0;
			this.optVerbatimStrings.TabStop = true;
			this.optVerbatimStrings.Text = "Verbatim strings";
			this.optVerbatimStrings.UseVisualStyleBackColor = true;
			//
			//chkUseTargetTypedNew
			//
			this.chkUseTargetTypedNew.Location = new System.Drawing.Point(12, 492);
			this.chkUseTargetTypedNew.Name = "chkUseTargetTypedNew";
			this.chkUseTargetTypedNew.Size = new System.Drawing.Size(588, 24);
			this.chkUseTargetTypedNew.TabIndex = 38;
			this.chkUseTargetTypedNew.Text = "Use target-typed new in field and local variable declarations";
			this.chkUseTargetTypedNew.UseVisualStyleBackColor = true;
			//
			//chkCopyNonCodeFiles
			//
			this.chkCopyNonCodeFiles.Location = new System.Drawing.Point(12, 167);
			this.chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
			this.chkCopyNonCodeFiles.Size = new System.Drawing.Size(412, 24);
			this.chkCopyNonCodeFiles.TabIndex = 2;
			this.chkCopyNonCodeFiles.Text = "Copy non-code files in folder conversions";
			this.chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
			//
			//groupBox3
			//
			this.groupBox3.Controls.Add(this.optConflictRenamingPrefix);
			this.groupBox3.Controls.Add(this.optConflictRenamingSuffix);
			this.groupBox3.Controls.Add(this.txtConflictRenamingTag);
			this.groupBox3.Location = new System.Drawing.Point(12, 12);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(342, 70);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Renaming tag for code element conflicts";
			//
			//optConflictRenamingPrefix
			//
			this.optConflictRenamingPrefix.Location = new System.Drawing.Point(239, 30);
			this.optConflictRenamingPrefix.Name = "optConflictRenamingPrefix";
			this.optConflictRenamingPrefix.Size = new System.Drawing.Size(97, 24);
			this.optConflictRenamingPrefix.TabIndex = 2;
			this.optConflictRenamingPrefix.Text = "Prefix";
			this.optConflictRenamingPrefix.UseVisualStyleBackColor = true;
			//
			//optConflictRenamingSuffix
			//
			this.optConflictRenamingSuffix.Checked = true;
			this.optConflictRenamingSuffix.Location = new System.Drawing.Point(144, 30);
			this.optConflictRenamingSuffix.Name = "optConflictRenamingSuffix";
			this.optConflictRenamingSuffix.Size = new System.Drawing.Size(87, 24);
			this.optConflictRenamingSuffix.TabIndex = 1;
			this.optConflictRenamingSuffix.TabStop = true;
			this.optConflictRenamingSuffix.Text = "Suffix";
			this.optConflictRenamingSuffix.UseVisualStyleBackColor = true;
			//
			//txtConflictRenamingTag
			//
			this.txtConflictRenamingTag.Location = new System.Drawing.Point(30, 30);
			this.txtConflictRenamingTag.Name = "txtConflictRenamingTag";
			this.txtConflictRenamingTag.Size = new System.Drawing.Size(86, 22);
			this.txtConflictRenamingTag.TabIndex = 0;
			//
			//chkCSharpInParams
			//
			this.chkCSharpInParams.Location = new System.Drawing.Point(12, 467);
			this.chkCSharpInParams.Name = "chkCSharpInParams";
			this.chkCSharpInParams.Size = new System.Drawing.Size(509, 24);
			this.chkCSharpInParams.TabIndex = 37;
			this.chkCSharpInParams.Text = "Convert C++ 'const' parameters to C# 'in' parameters";
			this.chkCSharpInParams.UseVisualStyleBackColor = true;
			//
			//chkConvertPublicFieldsToAutoProps
			//
			this.chkConvertPublicFieldsToAutoProps.Location = new System.Drawing.Point(12, 442);
			this.chkConvertPublicFieldsToAutoProps.Name = "chkConvertPublicFieldsToAutoProps";
			this.chkConvertPublicFieldsToAutoProps.Size = new System.Drawing.Size(470, 24);
			this.chkConvertPublicFieldsToAutoProps.TabIndex = 36;
			this.chkConvertPublicFieldsToAutoProps.Text = "Convert public fields to automatic properties";
			this.chkConvertPublicFieldsToAutoProps.UseVisualStyleBackColor = true;
			//
			//chkIncludeCommentedDefineMacro
			//
			this.chkIncludeCommentedDefineMacro.Location = new System.Drawing.Point(12, 217);
			this.chkIncludeCommentedDefineMacro.Name = "chkIncludeCommentedDefineMacro";
			this.chkIncludeCommentedDefineMacro.Size = new System.Drawing.Size(508, 24);
			this.chkIncludeCommentedDefineMacro.TabIndex = 25;
			this.chkIncludeCommentedDefineMacro.Text = "Include commented original #define macros in output";
			this.chkIncludeCommentedDefineMacro.UseVisualStyleBackColor = true;
			//
			//chkCombineNamespaces
			//
			this.chkCombineNamespaces.Location = new System.Drawing.Point(12, 417);
			this.chkCombineNamespaces.Name = "chkCombineNamespaces";
			this.chkCombineNamespaces.Size = new System.Drawing.Size(613, 24);
			this.chkCombineNamespaces.TabIndex = 35;
			this.chkCombineNamespaces.Text = "Combine nested namespaces statements into single C# namespaces";
			this.chkCombineNamespaces.UseVisualStyleBackColor = true;
			//
			//chkConvertCharacterArraysToStrings
			//
			this.chkConvertCharacterArraysToStrings.Location = new System.Drawing.Point(12, 342);
			this.chkConvertCharacterArraysToStrings.Name = "chkConvertCharacterArraysToStrings";
			this.chkConvertCharacterArraysToStrings.Size = new System.Drawing.Size(508, 24);
			this.chkConvertCharacterArraysToStrings.TabIndex = 30;
			this.chkConvertCharacterArraysToStrings.Text = "Convert char, wchar_t, && char16_t arrays to strings";
			this.chkConvertCharacterArraysToStrings.UseVisualStyleBackColor = true;
			//
			//chkAssumeUsingNamespaceStdForSnippets
			//
			this.chkAssumeUsingNamespaceStdForSnippets.Location = new System.Drawing.Point(12, 392);
			this.chkAssumeUsingNamespaceStdForSnippets.Name = "chkAssumeUsingNamespaceStdForSnippets";
			this.chkAssumeUsingNamespaceStdForSnippets.Size = new System.Drawing.Size(547, 24);
			this.chkAssumeUsingNamespaceStdForSnippets.TabIndex = 34;
			this.chkAssumeUsingNamespaceStdForSnippets.Text = "Assume 'using namespace std' for snippet conversions";
			this.chkAssumeUsingNamespaceStdForSnippets.UseVisualStyleBackColor = true;
			//
			//txtDefaultNamespace
			//
			this.txtDefaultNamespace.Location = new System.Drawing.Point(488, 584);
			this.txtDefaultNamespace.Name = "txtDefaultNamespace";
			this.txtDefaultNamespace.Size = new System.Drawing.Size(175, 22);
			this.txtDefaultNamespace.TabIndex = 55;
			//
			//label1
			//
			this.label1.Location = new System.Drawing.Point(12, 586);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(470, 20);
			this.label1.TabIndex = 54;
			this.label1.Text = "Default namespace (added where no namespace exists)";
			//
			//chkAccumulateFreeFunctionsAndFieldsInSingleFile
			//
			this.chkAccumulateFreeFunctionsAndFieldsInSingleFile.Location = new System.Drawing.Point(12, 367);
			this.chkAccumulateFreeFunctionsAndFieldsInSingleFile.Name = "chkAccumulateFreeFunctionsAndFieldsInSingleFile";
			this.chkAccumulateFreeFunctionsAndFieldsInSingleFile.Size = new System.Drawing.Size(651, 24);
			this.chkAccumulateFreeFunctionsAndFieldsInSingleFile.TabIndex = 33;
			this.chkAccumulateFreeFunctionsAndFieldsInSingleFile.Text = "Accumulate free functions && fields (not declared in a type) in a single file";
			this.chkAccumulateFreeFunctionsAndFieldsInSingleFile.UseVisualStyleBackColor = true;
			//
			//chkConvertCharacterPointersToStrings
			//
			this.chkConvertCharacterPointersToStrings.Location = new System.Drawing.Point(12, 317);
			this.chkConvertCharacterPointersToStrings.Name = "chkConvertCharacterPointersToStrings";
			this.chkConvertCharacterPointersToStrings.Size = new System.Drawing.Size(508, 24);
			this.chkConvertCharacterPointersToStrings.TabIndex = 29;
			this.chkConvertCharacterPointersToStrings.Text = "Convert char, wchar_t, && char16_t pointers to strings";
			this.chkConvertCharacterPointersToStrings.UseVisualStyleBackColor = true;
			//
			//chkConvertBOOLTypedefToBool
			//
			this.chkConvertBOOLTypedefToBool.Location = new System.Drawing.Point(12, 292);
			this.chkConvertBOOLTypedefToBool.Name = "chkConvertBOOLTypedefToBool";
			this.chkConvertBOOLTypedefToBool.Size = new System.Drawing.Size(379, 24);
			this.chkConvertBOOLTypedefToBool.TabIndex = 28;
			this.chkConvertBOOLTypedefToBool.Text = "Convert BOOL typedef to bool";
			this.chkConvertBOOLTypedefToBool.UseVisualStyleBackColor = true;
			//
			//chkTrueFalseMacrosToBoolLiterals
			//
			this.chkTrueFalseMacrosToBoolLiterals.Location = new System.Drawing.Point(12, 267);
			this.chkTrueFalseMacrosToBoolLiterals.Name = "chkTrueFalseMacrosToBoolLiterals";
			this.chkTrueFalseMacrosToBoolLiterals.Size = new System.Drawing.Size(526, 24);
			this.chkTrueFalseMacrosToBoolLiterals.TabIndex = 27;
			this.chkTrueFalseMacrosToBoolLiterals.Text = "Always convert TRUE/FALSE macros to true/false literals";
			this.chkTrueFalseMacrosToBoolLiterals.UseVisualStyleBackColor = true;
			//
			//chkDetectCopyAssignmentOrConstruction
			//
			this.chkDetectCopyAssignmentOrConstruction.Location = new System.Drawing.Point(12, 242);
			this.chkDetectCopyAssignmentOrConstruction.Name = "chkDetectCopyAssignmentOrConstruction";
			this.chkDetectCopyAssignmentOrConstruction.Size = new System.Drawing.Size(392, 24);
			this.chkDetectCopyAssignmentOrConstruction.TabIndex = 26;
			this.chkDetectCopyAssignmentOrConstruction.Text = "Detect copy assignment or construction";
			this.chkDetectCopyAssignmentOrConstruction.UseVisualStyleBackColor = true;
			//
			//txtFileExtensions
			//
			this.txtFileExtensions.Location = new System.Drawing.Point(488, 550);
			this.txtFileExtensions.Name = "txtFileExtensions";
			this.txtFileExtensions.Size = new System.Drawing.Size(175, 22);
			this.txtFileExtensions.TabIndex = 53;
			//
			//lblFileExtensions
			//
			this.lblFileExtensions.Location = new System.Drawing.Point(12, 552);
			this.lblFileExtensions.Name = "lblFileExtensions";
			this.lblFileExtensions.Size = new System.Drawing.Size(470, 20);
			this.lblFileExtensions.TabIndex = 52;
			this.lblFileExtensions.Text = "C/C++ file extensions (use semi-colons to delimit values)";
			//
			//chkExpandMacrosInline
			//
			this.chkExpandMacrosInline.Location = new System.Drawing.Point(12, 192);
			this.chkExpandMacrosInline.Name = "chkExpandMacrosInline";
			this.chkExpandMacrosInline.Size = new System.Drawing.Size(370, 24);
			this.chkExpandMacrosInline.TabIndex = 24;
			this.chkExpandMacrosInline.Text = "Expand #define function macros inline";
			this.chkExpandMacrosInline.UseVisualStyleBackColor = true;
			//
			//chkStringsWithEscapedCharsToVerbatimStrings
			//
			this.chkStringsWithEscapedCharsToVerbatimStrings.Location = new System.Drawing.Point(12, 517);
			this.chkStringsWithEscapedCharsToVerbatimStrings.Name = "chkStringsWithEscapedCharsToVerbatimStrings";
			this.chkStringsWithEscapedCharsToVerbatimStrings.Size = new System.Drawing.Size(654, 24);
			this.chkStringsWithEscapedCharsToVerbatimStrings.TabIndex = 39;
			this.chkStringsWithEscapedCharsToVerbatimStrings.Text = "Convert strings with escaped characters to verbatim strings";
			this.chkStringsWithEscapedCharsToVerbatimStrings.UseVisualStyleBackColor = true;
			//
			//frmMiscOptions
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(709, 695);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMiscOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "<set at runtime>";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
		}

	#endregion

	}
}
