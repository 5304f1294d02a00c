/*
 * Presents a modal dialog that loads the converter's miscellaneous settings from the shared
 * Options store into checkboxes, radio buttons and text boxes, and writes them back only when OK
 * passes validation. The constructor reads the settings right after InitializeComponent, because
 * every assignment needs the controls to exist. cmdOK_Click checks the two renaming tags first and
 * returns without touching Options if either is rejected. Once both pass, it writes every
 * remaining setting, sets DialogResult to OK and closes. Cancel just closes, so Options keeps the
 * values it had when the dialog opened.
 */
using System;
using System.Windows.Forms;

internal class frmJavaToCppMiscOptions : BaseForm
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	/// <summary>
	/// Hosts nearly all option controls and scrolls, because the controls inside reach down to Y =
	/// 912 while the panel is only 633 pixels tall.
	/// </summary>
	private System.Windows.Forms.Panel panel2;
	private System.Windows.Forms.CheckBox chkStringParamsToConstReference;
	private System.Windows.Forms.CheckBox chkFundamentalTypeParamsToConstReference;
	private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilForSnippetConversions;
	private System.Windows.Forms.CheckBox chkAddHelperClassesForExceptions;
	private System.Windows.Forms.CheckBox chkFunctionalInterfacesToFunctionPointers;
	private System.Windows.Forms.CheckBox chkUseSpacesInNestedGenericLists;
	private System.Windows.Forms.CheckBox chkKeepNamesForPureVirtualParameters;
	/// <summary>
	/// Holds the three field-initialization radio buttons, which are mutually exclusive because
	/// they share this container.
	/// </summary>
	private System.Windows.Forms.GroupBox groupBox4;
	private System.Windows.Forms.RadioButton optFieldInitsNone;
	private System.Windows.Forms.RadioButton optFieldInitsAllFields;
	private System.Windows.Forms.RadioButton optFieldInitsReadOnly;
	/// <summary>
	/// The constructor appends a note to this group's caption when smart pointers are enabled.
	/// </summary>
	private System.Windows.Forms.GroupBox grpRawPointerMemoryMgt;
	private System.Windows.Forms.CheckBox chkAddDeleteForLocalVars;
	private System.Windows.Forms.CheckBox chkDestructorDeleteForClassMembers;
	private System.Windows.Forms.GroupBox groupBox5;
	private System.Windows.Forms.RadioButton optKeywordRenamingPrefix;
	private System.Windows.Forms.RadioButton optKeywordRenamingSuffix;
	private System.Windows.Forms.TextBox txtKeywordRenamingTag;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.RadioButton optConflictRenamingPrefix;
	private System.Windows.Forms.RadioButton optConflictRenamingSuffix;
	private System.Windows.Forms.TextBox txtConflictRenamingTag;
	private System.Windows.Forms.GroupBox groupBox2;
	private System.Windows.Forms.RadioButton optThrowsRemove;
	private System.Windows.Forms.RadioButton optNoExceptFalse;
	private System.Windows.Forms.RadioButton optLegacyThrow;
	private System.Windows.Forms.TextBox txtIgnoreImports;
	private System.Windows.Forms.Label lblIgnoreImports;
	private System.Windows.Forms.CheckBox chkConvertCloseableCloseToDestructor;
	private System.Windows.Forms.CheckBox chkGenerateCPlusMainFunction;
	private System.Windows.Forms.CheckBox chkCopyNonCodeFilesInFolderConversions;
	private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilStreamForSnippetConversions;
	private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilFunctionForSnippetConversions;
	private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilConcurrentForSnippetConversions;
	private System.Windows.Forms.CheckBox chkCreateRealStringLiterals;
	private System.Windows.Forms.CheckBox chkAllowNestedNamespacesInSingleNamespaceStatement;

	public frmJavaToCppMiscOptions()
	{
		InitializeComponent();

		// Replaces the placeholder caption that InitializeComponent assigns.
		Text = "Miscellaneous Options";

		// Conflict renaming tag
		txtConflictRenamingTag.Text = Options.General.ConflictRenamingTag;
		// Puts the caret at the start of the loaded tag.
		txtConflictRenamingTag.SelectionStart = 0;

		// Checking one radio button clears its sibling in the same group, so a stored prefix
		// setting overrides the designer's default Suffix selection.
		if (Options.General.ConflictRenamingUseSuffix)
		{
			optConflictRenamingSuffix.Checked = true;
		}
		else
		{
			optConflictRenamingPrefix.Checked = true;
		}

		// Keyword renaming tag
		txtKeywordRenamingTag.Text = Options.KeywordRenaming.Tag;

		if (Options.KeywordRenaming.UseSuffix)
		{
			optKeywordRenamingSuffix.Checked = true;
		}
		else
		{
			optKeywordRenamingPrefix.Checked = true;
		}

		// Throws conversion method
		if (Options.JavaFeatures.ThrowsConversion == ThrowsConversionMethod.LegacyThrow)
		{
			optLegacyThrow.Checked = true;
		}
		else if (Options.JavaFeatures.ThrowsConversion == ThrowsConversionMethod.NoExcept)
		{
			optNoExceptFalse.Checked = true;
		}
		else if (Options.JavaFeatures.ThrowsConversion == ThrowsConversionMethod.RemoveClause)
		{
			optThrowsRemove.Checked = true;
		}

		// Memory management
		if (Options.CppOutput.UseSmartPointers)
		{
			// The caption becomes "Raw pointer memory management (not applicable for smart pointer
			// option)".
			grpRawPointerMemoryMgt.Text += " (not applicable for smart pointer option)";
			// With smart pointers the two boxes are disabled and never loaded from Options, so
			// they keep their unchecked designer state; OK leaves both stored settings as they are.
			chkDestructorDeleteForClassMembers.Enabled = false;
			chkAddDeleteForLocalVars.Enabled = false;
		}
		else
		{
			chkDestructorDeleteForClassMembers.Checked = Options.CppOutput.DestructorDeleteForClassMembers;
			chkAddDeleteForLocalVars.Checked = Options.CppOutput.AddDeleteForLocalVars;
		}

		// Field initializations in constructors
		if (Options.CppOutput.FieldInitializations == FieldInitializationMode.ReadOnlyInstanceFields)
		{
			optFieldInitsReadOnly.Checked = true;
		}
		else if (Options.CppOutput.FieldInitializations == FieldInitializationMode.AllInstanceFields)
		{
			optFieldInitsAllFields.Checked = true;
		}
		else
		{
			optFieldInitsNone.Checked = true;
		}

		// These one-to-one loads each have a matching write in cmdOK_Click, so a new setting needs
		// a line in both places.
		chkCreateRealStringLiterals.Checked = Options.CppOutput.CreateRealStringLiterals;
		chkAllowNestedNamespacesInSingleNamespaceStatement.Checked = Options.CppOutput.AllowNestedNamespacesInSingleNamespaceStatement;
		chkCopyNonCodeFilesInFolderConversions.Checked = Options.General.CopyNonCodeFilesInFolderConversions;
		chkUseSpacesInNestedGenericLists.Checked = Options.CppOutput.UseSpacesInNestedGenericLists;
		chkKeepNamesForPureVirtualParameters.Checked = Options.CppOutput.KeepNamesForPureVirtualParameters;
		chkFunctionalInterfacesToFunctionPointers.Checked = Options.JavaFeatures.FunctionalInterfacesToFunctionPointers;
		chkAddHelperClassesForExceptions.Checked = Options.CppOutput.AddHelperClassesForExceptions;
		chkAssumeImportJavaUtilForSnippetConversions.Checked = Options.Imports.AssumeImportJavaUtil;
		chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked = Options.Imports.AssumeImportJavaUtilConcurrent;
		chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked = Options.Imports.AssumeImportJavaUtilFunction;
		chkAssumeImportJavaUtilStreamForSnippetConversions.Checked = Options.Imports.AssumeImportJavaUtilStream;
		chkFundamentalTypeParamsToConstReference.Checked = Options.CppOutput.FundamentalTypeParamsToConstReference;
		chkStringParamsToConstReference.Checked = Options.CppOutput.StringParamsToConstReference;
		chkConvertCloseableCloseToDestructor.Checked = Options.JavaFeatures.CloseableCloseToDestructor;
		chkGenerateCPlusMainFunction.Checked = Options.CppOutput.GenerateMainFunction;
		// Loaded as stored, but trimmed when saved.
		txtIgnoreImports.Text = Options.Imports.IgnoreImports;
	}

	/// <summary>
	/// Setting Cancel after the base call stops the title-bar Help button from entering its usual
	/// pointer-help mode, so a click only opens the topic.
	/// </summary>
	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);

		HelpUtility.ShowHelpTopic("misc-options");
		e.Cancel = true;
	}

	/// <summary>
	/// Validates the tags, then commits every control to Options. The dialog stays open on any
	/// validation failure.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		// Conflict renaming tags
		if (!Options.General.IsValidConflictRenamingTag(txtConflictRenamingTag.Text.Trim()))
		{
			MessageHelper.ShowMessage(this, "Enter a conflict renaming tag.");
			txtConflictRenamingTag.Focus();
			return;
		}

		// Keyword renaming tags
		bool tagsIdentical;
		// The conflict tag is trimmed and passed again so the keyword tag can be compared against
		// it. The conflict tag and position are stored only once both tags are valid, so a
		// rejection here leaves Options unchanged.
		if (Options.KeywordRenaming.IsValidTag(txtKeywordRenamingTag.Text.Trim(), txtConflictRenamingTag.Text.Trim(), out tagsIdentical))
		{
			Options.General.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
			Options.General.ConflictRenamingUseSuffix = optConflictRenamingSuffix.Checked;
			Options.KeywordRenaming.Tag = txtKeywordRenamingTag.Text.Trim();
			Options.KeywordRenaming.UseSuffix = optKeywordRenamingSuffix.Checked;
		}
		else
		{
			// tagsIdentical, set by IsValidTag, separates the two rejection reasons so each gets
			// its own message and both move focus to the keyword tag box.
			if (tagsIdentical)
			{
				MessageHelper.ShowMessage(this, "The keyword renaming tag cannot be identical to the conflict renaming tag.");
				txtKeywordRenamingTag.Focus();
				return;
			}
			else
			{
				MessageHelper.ShowMessage(this, "Enter a keyword renaming tag.");
				txtKeywordRenamingTag.Focus();
				return;
			}
		}

		// Throws clause conversion
		if (optLegacyThrow.Checked)
		{
			Options.JavaFeatures.ThrowsConversion = ThrowsConversionMethod.LegacyThrow;
		}
		else if (optNoExceptFalse.Checked)
		{
			Options.JavaFeatures.ThrowsConversion = ThrowsConversionMethod.NoExcept;
		}
		else
		{
			Options.JavaFeatures.ThrowsConversion = ThrowsConversionMethod.RemoveClause;
		}

		// Memory management
		if (chkDestructorDeleteForClassMembers.Enabled)
		{
			Options.CppOutput.DestructorDeleteForClassMembers = chkDestructorDeleteForClassMembers.Checked;
			Options.CppOutput.AddDeleteForLocalVars = chkAddDeleteForLocalVars.Checked;
		}

		// Field initializations in constructors
		if (optFieldInitsReadOnly.Checked)
		{
			Options.CppOutput.FieldInitializations = FieldInitializationMode.ReadOnlyInstanceFields;
		}
		else if (optFieldInitsAllFields.Checked)
		{
			Options.CppOutput.FieldInitializations = FieldInitializationMode.AllInstanceFields;
		}
		else
		{
			Options.CppOutput.FieldInitializations = FieldInitializationMode.None;
		}

		// From here on, nothing can return early, so these writes all happen together or, after a
		// rejection above, not at all.
		Options.CppOutput.CreateRealStringLiterals = chkCreateRealStringLiterals.Checked;
		Options.CppOutput.AllowNestedNamespacesInSingleNamespaceStatement = chkAllowNestedNamespacesInSingleNamespaceStatement.Checked;
		Options.General.CopyNonCodeFilesInFolderConversions = chkCopyNonCodeFilesInFolderConversions.Checked;
		Options.CppOutput.UseSpacesInNestedGenericLists = chkUseSpacesInNestedGenericLists.Checked;
		Options.CppOutput.KeepNamesForPureVirtualParameters = chkKeepNamesForPureVirtualParameters.Checked;
		Options.JavaFeatures.FunctionalInterfacesToFunctionPointers = chkFunctionalInterfacesToFunctionPointers.Checked;
		Options.CppOutput.AddHelperClassesForExceptions = chkAddHelperClassesForExceptions.Checked;
		Options.Imports.AssumeImportJavaUtil = chkAssumeImportJavaUtilForSnippetConversions.Checked;
		Options.Imports.AssumeImportJavaUtilConcurrent = chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked;
		Options.Imports.AssumeImportJavaUtilFunction = chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked;
		Options.Imports.AssumeImportJavaUtilStream = chkAssumeImportJavaUtilStreamForSnippetConversions.Checked;
		Options.CppOutput.FundamentalTypeParamsToConstReference = chkFundamentalTypeParamsToConstReference.Checked;
		Options.CppOutput.StringParamsToConstReference = chkStringParamsToConstReference.Checked;
		Options.JavaFeatures.CloseableCloseToDestructor = chkConvertCloseableCloseToDestructor.Checked;
		Options.CppOutput.GenerateMainFunction = chkGenerateCPlusMainFunction.Checked;
		// Trimming removes only outer whitespace. For example, "  java.awt; " is saved as
		// "java.awt;", while spaces around inner semicolons stay.
		Options.Imports.IgnoreImports = txtIgnoreImports.Text.Trim();

		// Lets a caller of ShowDialog tell that the settings were committed. Cancel gets its
		// result from cmdCancel.DialogResult, set in InitializeComponent.
		DialogResult = DialogResult.OK;
		Close();
	}

	/// <summary>
	/// Writes nothing, so Options keeps the values it had before the dialog opened. The Escape key
	/// reaches this handler too, because cmdCancel is the form's CancelButton.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Releases the designer component container when the form is disposed explicitly, then lets
	/// the base form release its controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the control tree inside SuspendLayout and ResumeLayout pairs so layout runs once. It
	/// wires the OK and Cancel handlers, makes Enter trigger cmdOK (AcceptButton) and Escape
	/// trigger cmdCancel (CancelButton), and shows the Help button by turning off the minimize and
	/// maximize boxes on a fixed dialog. The tab order inside panel2 follows each control's
	/// TabIndex, not its vertical position.
	/// </summary>
	private void InitializeComponent()
	{
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		panel2 = new System.Windows.Forms.Panel();
		chkAssumeImportJavaUtilStreamForSnippetConversions = new System.Windows.Forms.CheckBox();
		chkAssumeImportJavaUtilFunctionForSnippetConversions = new System.Windows.Forms.CheckBox();
		chkAssumeImportJavaUtilConcurrentForSnippetConversions = new System.Windows.Forms.CheckBox();
		chkCopyNonCodeFilesInFolderConversions = new System.Windows.Forms.CheckBox();
		chkGenerateCPlusMainFunction = new System.Windows.Forms.CheckBox();
		chkConvertCloseableCloseToDestructor = new System.Windows.Forms.CheckBox();
		txtIgnoreImports = new System.Windows.Forms.TextBox();
		lblIgnoreImports = new System.Windows.Forms.Label();
		groupBox2 = new System.Windows.Forms.GroupBox();
		optThrowsRemove = new System.Windows.Forms.RadioButton();
		optNoExceptFalse = new System.Windows.Forms.RadioButton();
		optLegacyThrow = new System.Windows.Forms.RadioButton();
		groupBox5 = new System.Windows.Forms.GroupBox();
		optKeywordRenamingPrefix = new System.Windows.Forms.RadioButton();
		optKeywordRenamingSuffix = new System.Windows.Forms.RadioButton();
		txtKeywordRenamingTag = new System.Windows.Forms.TextBox();
		groupBox1 = new System.Windows.Forms.GroupBox();
		optConflictRenamingPrefix = new System.Windows.Forms.RadioButton();
		optConflictRenamingSuffix = new System.Windows.Forms.RadioButton();
		txtConflictRenamingTag = new System.Windows.Forms.TextBox();
		groupBox4 = new System.Windows.Forms.GroupBox();
		optFieldInitsNone = new System.Windows.Forms.RadioButton();
		optFieldInitsAllFields = new System.Windows.Forms.RadioButton();
		optFieldInitsReadOnly = new System.Windows.Forms.RadioButton();
		grpRawPointerMemoryMgt = new System.Windows.Forms.GroupBox();
		chkAddDeleteForLocalVars = new System.Windows.Forms.CheckBox();
		chkDestructorDeleteForClassMembers = new System.Windows.Forms.CheckBox();
		chkStringParamsToConstReference = new System.Windows.Forms.CheckBox();
		chkFundamentalTypeParamsToConstReference = new System.Windows.Forms.CheckBox();
		chkAssumeImportJavaUtilForSnippetConversions = new System.Windows.Forms.CheckBox();
		chkAddHelperClassesForExceptions = new System.Windows.Forms.CheckBox();
		chkFunctionalInterfacesToFunctionPointers = new System.Windows.Forms.CheckBox();
		chkUseSpacesInNestedGenericLists = new System.Windows.Forms.CheckBox();
		chkKeepNamesForPureVirtualParameters = new System.Windows.Forms.CheckBox();
		chkCreateRealStringLiterals = new System.Windows.Forms.CheckBox();
		chkAllowNestedNamespacesInSingleNamespaceStatement = new System.Windows.Forms.CheckBox();
		panel2.SuspendLayout();
		groupBox2.SuspendLayout();
		groupBox5.SuspendLayout();
		groupBox1.SuspendLayout();
		groupBox4.SuspendLayout();
		grpRawPointerMemoryMgt.SuspendLayout();
		SuspendLayout();
		//
		// cmdCancel
		//
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(741, 658);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(90, 32);
		cmdCancel.TabIndex = 3;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += cmdCancel_Click;
		//
		// cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(646, 658);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(90, 32);
		cmdOK.TabIndex = 2;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += cmdOK_Click;
		//
		// panel2
		//
		panel2.AutoScroll = true;
		panel2.BackColor = System.Drawing.SystemColors.Window;
		panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel2.Controls.Add(chkAllowNestedNamespacesInSingleNamespaceStatement);
		panel2.Controls.Add(chkCreateRealStringLiterals);
		panel2.Controls.Add(chkAssumeImportJavaUtilStreamForSnippetConversions);
		panel2.Controls.Add(chkAssumeImportJavaUtilFunctionForSnippetConversions);
		panel2.Controls.Add(chkAssumeImportJavaUtilConcurrentForSnippetConversions);
		panel2.Controls.Add(chkCopyNonCodeFilesInFolderConversions);
		panel2.Controls.Add(chkGenerateCPlusMainFunction);
		panel2.Controls.Add(chkConvertCloseableCloseToDestructor);
		panel2.Controls.Add(txtIgnoreImports);
		panel2.Controls.Add(lblIgnoreImports);
		panel2.Controls.Add(groupBox2);
		panel2.Controls.Add(groupBox5);
		panel2.Controls.Add(groupBox1);
		panel2.Controls.Add(groupBox4);
		panel2.Controls.Add(grpRawPointerMemoryMgt);
		panel2.Controls.Add(chkStringParamsToConstReference);
		panel2.Controls.Add(chkFundamentalTypeParamsToConstReference);
		panel2.Controls.Add(chkAssumeImportJavaUtilForSnippetConversions);
		panel2.Controls.Add(chkAddHelperClassesForExceptions);
		panel2.Controls.Add(chkFunctionalInterfacesToFunctionPointers);
		panel2.Controls.Add(chkUseSpacesInNestedGenericLists);
		panel2.Controls.Add(chkKeepNamesForPureVirtualParameters);
		panel2.Location = new System.Drawing.Point(15, 15);
		panel2.Name = "panel2";
		panel2.Size = new System.Drawing.Size(816, 633);
		panel2.TabIndex = 0;
		//
		// chkAssumeImportJavaUtilStreamForSnippetConversions
		//
		chkAssumeImportJavaUtilStreamForSnippetConversions.Location = new System.Drawing.Point(12, 779);
		chkAssumeImportJavaUtilStreamForSnippetConversions.Name = "chkAssumeImportJavaUtilStreamForSnippetConversions";
		chkAssumeImportJavaUtilStreamForSnippetConversions.Size = new System.Drawing.Size(605, 24);
		chkAssumeImportJavaUtilStreamForSnippetConversions.TabIndex = 44;
		chkAssumeImportJavaUtilStreamForSnippetConversions.Text = "Assume 'import java.util.stream.*' for snippet conversions";
		chkAssumeImportJavaUtilStreamForSnippetConversions.UseVisualStyleBackColor = true;
		//
		// chkAssumeImportJavaUtilFunctionForSnippetConversions
		//
		chkAssumeImportJavaUtilFunctionForSnippetConversions.Location = new System.Drawing.Point(12, 754);
		chkAssumeImportJavaUtilFunctionForSnippetConversions.Name = "chkAssumeImportJavaUtilFunctionForSnippetConversions";
		chkAssumeImportJavaUtilFunctionForSnippetConversions.Size = new System.Drawing.Size(605, 24);
		chkAssumeImportJavaUtilFunctionForSnippetConversions.TabIndex = 43;
		chkAssumeImportJavaUtilFunctionForSnippetConversions.Text = "Assume 'import java.util.function.*' for snippet conversions";
		chkAssumeImportJavaUtilFunctionForSnippetConversions.UseVisualStyleBackColor = true;
		//
		// chkAssumeImportJavaUtilConcurrentForSnippetConversions
		//
		chkAssumeImportJavaUtilConcurrentForSnippetConversions.Location = new System.Drawing.Point(12, 729);
		chkAssumeImportJavaUtilConcurrentForSnippetConversions.Name = "chkAssumeImportJavaUtilConcurrentForSnippetConversions";
		chkAssumeImportJavaUtilConcurrentForSnippetConversions.Size = new System.Drawing.Size(605, 24);
		chkAssumeImportJavaUtilConcurrentForSnippetConversions.TabIndex = 42;
		chkAssumeImportJavaUtilConcurrentForSnippetConversions.Text = "Assume 'import java.util.concurrent.*' for snippet conversions";
		chkAssumeImportJavaUtilConcurrentForSnippetConversions.UseVisualStyleBackColor = true;
		//
		// chkCopyNonCodeFilesInFolderConversions
		//
		chkCopyNonCodeFilesInFolderConversions.Location = new System.Drawing.Point(12, 579);
		chkCopyNonCodeFilesInFolderConversions.Name = "chkCopyNonCodeFilesInFolderConversions";
		chkCopyNonCodeFilesInFolderConversions.Size = new System.Drawing.Size(381, 24);
		chkCopyNonCodeFilesInFolderConversions.TabIndex = 8;
		chkCopyNonCodeFilesInFolderConversions.Text = "Copy non-code files in folder conversions";
		chkCopyNonCodeFilesInFolderConversions.UseVisualStyleBackColor = true;
		//
		// chkGenerateCPlusMainFunction
		//
		chkGenerateCPlusMainFunction.Location = new System.Drawing.Point(12, 879);
		chkGenerateCPlusMainFunction.Name = "chkGenerateCPlusMainFunction";
		chkGenerateCPlusMainFunction.Size = new System.Drawing.Size(644, 24);
		chkGenerateCPlusMainFunction.TabIndex = 49;
		chkGenerateCPlusMainFunction.Text = "Generate a C++ 'main' function to call the original 'main' method, if found";
		chkGenerateCPlusMainFunction.UseVisualStyleBackColor = true;
		//
		// chkConvertCloseableCloseToDestructor
		//
		chkConvertCloseableCloseToDestructor.Location = new System.Drawing.Point(12, 854);
		chkConvertCloseableCloseToDestructor.Name = "chkConvertCloseableCloseToDestructor";
		chkConvertCloseableCloseToDestructor.Size = new System.Drawing.Size(542, 24);
		chkConvertCloseableCloseToDestructor.TabIndex = 48;
		chkConvertCloseableCloseToDestructor.Text = "Convert java.io.Closeable.close methods to destructors";
		chkConvertCloseableCloseToDestructor.UseVisualStyleBackColor = true;
		//
		// txtIgnoreImports
		//
		txtIgnoreImports.Location = new System.Drawing.Point(608, 912);
		txtIgnoreImports.Name = "txtIgnoreImports";
		txtIgnoreImports.Size = new System.Drawing.Size(175, 22);
		txtIgnoreImports.TabIndex = 51;
		//
		// lblIgnoreImports
		//
		lblIgnoreImports.Location = new System.Drawing.Point(14, 914);
		lblIgnoreImports.Name = "lblIgnoreImports";
		lblIgnoreImports.Size = new System.Drawing.Size(590, 34);
		lblIgnoreImports.TabIndex = 50;
		lblIgnoreImports.Text = "Omit conversion of 'import' statements starting with (delimit with semi-colons):";
		//
		// groupBox2
		//
		groupBox2.Controls.Add(optThrowsRemove);
		groupBox2.Controls.Add(optNoExceptFalse);
		groupBox2.Controls.Add(optLegacyThrow);
		groupBox2.Location = new System.Drawing.Point(12, 168);
		groupBox2.Name = "groupBox2";
		groupBox2.Size = new System.Drawing.Size(392, 115);
		groupBox2.TabIndex = 3;
		groupBox2.TabStop = false;
		groupBox2.Text = "Conversion of method 'throws' clause";
		//
		// optThrowsRemove
		//
		optThrowsRemove.Location = new System.Drawing.Point(30, 30);
		optThrowsRemove.Name = "optThrowsRemove";
		optThrowsRemove.Size = new System.Drawing.Size(168, 24);
		optThrowsRemove.TabIndex = 0;
		optThrowsRemove.Text = "Remove";
		optThrowsRemove.UseVisualStyleBackColor = true;
		//
		// optNoExceptFalse
		//
		optNoExceptFalse.Location = new System.Drawing.Point(30, 55);
		optNoExceptFalse.Name = "optNoExceptFalse";
		optNoExceptFalse.Size = new System.Drawing.Size(221, 24);
		optNoExceptFalse.TabIndex = 1;
		optNoExceptFalse.Text = "noexcept(false)";
		optNoExceptFalse.UseVisualStyleBackColor = true;
		//
		// optLegacyThrow
		//
		optLegacyThrow.Location = new System.Drawing.Point(30, 80);
		optLegacyThrow.Name = "optLegacyThrow";
		optLegacyThrow.Size = new System.Drawing.Size(351, 24);
		optLegacyThrow.TabIndex = 2;
		optLegacyThrow.Text = "Legacy C++ 'throw' (deprecated)";
		optLegacyThrow.UseVisualStyleBackColor = true;
		//
		// groupBox5
		//
		groupBox5.Controls.Add(optKeywordRenamingPrefix);
		groupBox5.Controls.Add(optKeywordRenamingSuffix);
		groupBox5.Controls.Add(txtKeywordRenamingTag);
		groupBox5.Location = new System.Drawing.Point(12, 91);
		groupBox5.Name = "groupBox5";
		groupBox5.Size = new System.Drawing.Size(342, 65);
		groupBox5.TabIndex = 1;
		groupBox5.TabStop = false;
		groupBox5.Text = "Renaming tag for C++ keyword conflicts";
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
		// groupBox1
		//
		groupBox1.Controls.Add(optConflictRenamingPrefix);
		groupBox1.Controls.Add(optConflictRenamingSuffix);
		groupBox1.Controls.Add(txtConflictRenamingTag);
		groupBox1.Location = new System.Drawing.Point(12, 12);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new System.Drawing.Size(342, 65);
		groupBox1.TabIndex = 0;
		groupBox1.TabStop = false;
		groupBox1.Text = "Renaming tag for code element conflicts";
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
		// groupBox4
		//
		groupBox4.Controls.Add(optFieldInitsNone);
		groupBox4.Controls.Add(optFieldInitsAllFields);
		groupBox4.Controls.Add(optFieldInitsReadOnly);
		groupBox4.Location = new System.Drawing.Point(12, 393);
		groupBox4.Name = "groupBox4";
		groupBox4.Size = new System.Drawing.Size(665, 115);
		groupBox4.TabIndex = 5;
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
		optFieldInitsAllFields.Size = new System.Drawing.Size(629, 24);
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
		optFieldInitsReadOnly.Text = "Move final instance field initializations to constructor member init list";
		optFieldInitsReadOnly.UseVisualStyleBackColor = true;
		//
		// grpRawPointerMemoryMgt
		//
		grpRawPointerMemoryMgt.Controls.Add(chkAddDeleteForLocalVars);
		grpRawPointerMemoryMgt.Controls.Add(chkDestructorDeleteForClassMembers);
		grpRawPointerMemoryMgt.Location = new System.Drawing.Point(12, 293);
		grpRawPointerMemoryMgt.Name = "grpRawPointerMemoryMgt";
		grpRawPointerMemoryMgt.Size = new System.Drawing.Size(568, 90);
		grpRawPointerMemoryMgt.TabIndex = 4;
		grpRawPointerMemoryMgt.TabStop = false;
		grpRawPointerMemoryMgt.Text = "Raw pointer memory management";
		//
		// chkAddDeleteForLocalVars
		//
		chkAddDeleteForLocalVars.Location = new System.Drawing.Point(30, 55);
		chkAddDeleteForLocalVars.Name = "chkAddDeleteForLocalVars";
		chkAddDeleteForLocalVars.Size = new System.Drawing.Size(532, 24);
		chkAddDeleteForLocalVars.TabIndex = 1;
		chkAddDeleteForLocalVars.Text = "Add 'delete' statements for local variables (with restrictions)";
		chkAddDeleteForLocalVars.UseVisualStyleBackColor = true;
		//
		// chkDestructorDeleteForClassMembers
		//
		chkDestructorDeleteForClassMembers.Location = new System.Drawing.Point(30, 30);
		chkDestructorDeleteForClassMembers.Name = "chkDestructorDeleteForClassMembers";
		chkDestructorDeleteForClassMembers.Size = new System.Drawing.Size(532, 24);
		chkDestructorDeleteForClassMembers.TabIndex = 0;
		chkDestructorDeleteForClassMembers.Text = "Add destructor 'delete' statements for class instance fields";
		chkDestructorDeleteForClassMembers.UseVisualStyleBackColor = true;
		//
		// chkStringParamsToConstReference
		//
		chkStringParamsToConstReference.Location = new System.Drawing.Point(12, 829);
		chkStringParamsToConstReference.Name = "chkStringParamsToConstReference";
		chkStringParamsToConstReference.Size = new System.Drawing.Size(472, 24);
		chkStringParamsToConstReference.TabIndex = 46;
		chkStringParamsToConstReference.Text = "Convert string parameters to const references";
		chkStringParamsToConstReference.UseVisualStyleBackColor = true;
		//
		// chkFundamentalTypeParamsToConstReference
		//
		chkFundamentalTypeParamsToConstReference.Location = new System.Drawing.Point(12, 804);
		chkFundamentalTypeParamsToConstReference.Name = "chkFundamentalTypeParamsToConstReference";
		chkFundamentalTypeParamsToConstReference.Size = new System.Drawing.Size(581, 24);
		chkFundamentalTypeParamsToConstReference.TabIndex = 45;
		chkFundamentalTypeParamsToConstReference.Text = "Convert fundamental type parameters to const references";
		chkFundamentalTypeParamsToConstReference.UseVisualStyleBackColor = true;
		//
		// chkAssumeImportJavaUtilForSnippetConversions
		//
		chkAssumeImportJavaUtilForSnippetConversions.Location = new System.Drawing.Point(12, 704);
		chkAssumeImportJavaUtilForSnippetConversions.Name = "chkAssumeImportJavaUtilForSnippetConversions";
		chkAssumeImportJavaUtilForSnippetConversions.Size = new System.Drawing.Size(493, 24);
		chkAssumeImportJavaUtilForSnippetConversions.TabIndex = 41;
		chkAssumeImportJavaUtilForSnippetConversions.Text = "Assume 'import java.util.*' for snippet conversions";
		chkAssumeImportJavaUtilForSnippetConversions.UseVisualStyleBackColor = true;
		//
		// chkAddHelperClassesForExceptions
		//
		chkAddHelperClassesForExceptions.Location = new System.Drawing.Point(12, 679);
		chkAddHelperClassesForExceptions.Name = "chkAddHelperClassesForExceptions";
		chkAddHelperClassesForExceptions.Size = new System.Drawing.Size(427, 24);
		chkAddHelperClassesForExceptions.TabIndex = 39;
		chkAddHelperClassesForExceptions.Text = "Add helper classes for unconverted exceptions";
		chkAddHelperClassesForExceptions.UseVisualStyleBackColor = true;
		//
		// chkFunctionalInterfacesToFunctionPointers
		//
		chkFunctionalInterfacesToFunctionPointers.Location = new System.Drawing.Point(12, 654);
		chkFunctionalInterfacesToFunctionPointers.Name = "chkFunctionalInterfacesToFunctionPointers";
		chkFunctionalInterfacesToFunctionPointers.Size = new System.Drawing.Size(484, 24);
		chkFunctionalInterfacesToFunctionPointers.TabIndex = 37;
		chkFunctionalInterfacesToFunctionPointers.Text = "Convert Java functional interfaces to C++ function pointers";
		chkFunctionalInterfacesToFunctionPointers.UseVisualStyleBackColor = true;
		//
		// chkUseSpacesInNestedGenericLists
		//
		chkUseSpacesInNestedGenericLists.Location = new System.Drawing.Point(12, 604);
		chkUseSpacesInNestedGenericLists.Name = "chkUseSpacesInNestedGenericLists";
		chkUseSpacesInNestedGenericLists.Size = new System.Drawing.Size(470, 24);
		chkUseSpacesInNestedGenericLists.TabIndex = 35;
		chkUseSpacesInNestedGenericLists.Text = "Use spaces in nested template closing angle brackets";
		chkUseSpacesInNestedGenericLists.UseVisualStyleBackColor = true;
		//
		// chkKeepNamesForPureVirtualParameters
		//
		chkKeepNamesForPureVirtualParameters.Location = new System.Drawing.Point(12, 629);
		chkKeepNamesForPureVirtualParameters.Name = "chkKeepNamesForPureVirtualParameters";
		chkKeepNamesForPureVirtualParameters.Size = new System.Drawing.Size(460, 24);
		chkKeepNamesForPureVirtualParameters.TabIndex = 36;
		chkKeepNamesForPureVirtualParameters.Text = "Preserve names for pure virtual parameters";
		chkKeepNamesForPureVirtualParameters.UseVisualStyleBackColor = true;
		//
		// chkCreateRealStringLiterals
		//
		chkCreateRealStringLiterals.Location = new System.Drawing.Point(12, 529);
		chkCreateRealStringLiterals.Name = "chkCreateRealStringLiterals";
		chkCreateRealStringLiterals.Size = new System.Drawing.Size(427, 24);
		chkCreateRealStringLiterals.TabIndex = 6;
		chkCreateRealStringLiterals.Text = "Use 's' suffix for string literals (C++14)";
		chkCreateRealStringLiterals.UseVisualStyleBackColor = true;
		//
		// chkAllowNestedNamespacesInSingleNamespaceStatement
		//
		chkAllowNestedNamespacesInSingleNamespaceStatement.Location = new System.Drawing.Point(12, 554);
		chkAllowNestedNamespacesInSingleNamespaceStatement.Name = "chkAllowNestedNamespacesInSingleNamespaceStatement";
		chkAllowNestedNamespacesInSingleNamespaceStatement.Size = new System.Drawing.Size(580, 24);
		chkAllowNestedNamespacesInSingleNamespaceStatement.TabIndex = 7;
		chkAllowNestedNamespacesInSingleNamespaceStatement.Text = "Allow nested namespaces in single namespace statements (C++17)";
		chkAllowNestedNamespacesInSingleNamespaceStatement.UseVisualStyleBackColor = true;
		//
		// frmMiscOptions
		//
		AcceptButton = cmdOK;
		AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		BackColor = System.Drawing.SystemColors.Control;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(846, 703);
		Controls.Add(panel2);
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
		panel2.ResumeLayout(false);
		panel2.PerformLayout();
		groupBox2.ResumeLayout(false);
		groupBox5.ResumeLayout(false);
		groupBox5.PerformLayout();
		groupBox1.ResumeLayout(false);
		groupBox1.PerformLayout();
		groupBox4.ResumeLayout(false);
		grpRawPointerMemoryMgt.ResumeLayout(false);
		ResumeLayout(false);
	}
}
