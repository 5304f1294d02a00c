using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JavaToCpp
{
internal class frmMiscOptions : BaseForm
{
	public frmMiscOptions()
	{
		InitializeComponent();

		//This call is required by the Windows Form Designer.

		this.Text = "Miscellaneous Options";
		txtConflictRenamingTag.Text = Options.ConflictRenamingTag.Tag;
		txtConflictRenamingTag.SelectionStart = 0;
		if (Options.ConflictRenamingTag.ConflictRenamingIsSuffix)
			optConflictRenamingSuffix.Checked = true;
		else
			optConflictRenamingPrefix.Checked = true;

		txtKeywordRenamingTag.Text = Options.KeywordRenamingTag.Tag;

		if (Options.KeywordRenamingTag.KeywordRenamingIsSuffix == true)
			optKeywordRenamingSuffix.Checked = true;
		else
			optKeywordRenamingPrefix.Checked = true;

		if (Options.ConvertStaticClassesToNamespaces.ThrowsConversion == ConvertStaticClassesToNamespaces.ThrowsConversionSetting.NoExcept)
			optNoExceptFalse.Checked = true;
		else
			optThrowsRemove.Checked = true;

		if (Options.ClassLevel.FieldInitializations == ClassLevel.FieldInitializationsConversion.ReadOnlyInstanceFields)
			optFieldInitsReadOnly.Checked = true;
		else if (Options.ClassLevel.FieldInitializations == ClassLevel.FieldInitializationsConversion.AllInstanceFields)
			optFieldInitsAllFields.Checked = true;
		else
			optFieldInitsNone.Checked = true;

		chkCreateRealStringLiterals.Checked = Options.ClassLevel.CreateRealStringLiterals;
		chkCopyNonCodeFiles.Checked = Options.ConflictRenamingTag.CopyNonCodeFiles;
		chkKeepNamesForPureVirtualParameters.Checked = Options.ClassLevel.KeepNamesForPureVirtualParameters;
		chkUseSpacesInNestedGenericLists.Checked = Options.ClassLevel.UseSpacesInNestedGenericLists;
		chkFunctionalInterfacesToFunctionPointers.Checked = Options.ConvertStaticClassesToNamespaces.FunctionalInterfacesToFunctionPointers;
		chkAddHelperClassesForExceptions.Checked = Options.ClassLevel.AddHelperClassesForExceptions;
		chkAssumeImportJavaUtilForSnippetConversions.Checked = Options.SnippetLevel.AssumeImportJavaUtilForSnippetConversions;
		chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked = Options.SnippetLevel.AssumeImportJavaUtilConcurrentForSnippetConversions;
		chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked = Options.SnippetLevel.AssumeImportJavaUtilFunctionForSnippetConversions;
		chkAssumeImportJavaUtilStreamForSnippetConversions.Checked = Options.SnippetLevel.AssumeImportJavaUtilStreamForSnippetConversions;
		chkFundamentalTypeParamsToConstReference.Checked = Options.ClassLevel.FundamentalTypeParamsToConstReference;
		chkStringParamsToConstReference.Checked = Options.ClassLevel.StringParamsToConstReference;
		chkConvertCloseableCloseToDestructor.Checked = Options.ConvertStaticClassesToNamespaces.ConvertCloseableCloseToDestructor;
		chkGenerateCPlusMainFunction.Checked = Options.ClassLevel.GenerateCPlusMainFunction;
		txtModuleExtension.Text = Options.ClassLevel.ModuleExtension;
		txtIgnoreImports.Text = Options.SnippetLevel.IgnoreImports;
	}
	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		Utility.ShowHtmlHelpFile("misc-options");
		e.Cancel = true;
	}
	private void cmdOK_Click(object sender, EventArgs e)
	{
		string tag = txtConflictRenamingTag.Text.Trim();
		if (Options.ConflictRenamingTag.IsValidTag(tag) == false)
		{
			Utility.DisplayMessage(this, "Enter a conflict renaming tag.");
			txtConflictRenamingTag.Focus();
			return;
		}

		string kwTag = txtKeywordRenamingTag.Text.Trim();
		bool duplicateTags = false;
		if (Options.KeywordRenamingTag.IsValidTag(kwTag, tag, out duplicateTags) == false)
		{
			if (duplicateTags)
			{
				Utility.DisplayMessage(this, "The keyword renaming tag cannot be identical to the conflict renaming tag.");
				txtKeywordRenamingTag.Focus();
				return;
			}
			else
			{
				Utility.DisplayMessage(this, "Enter a keyword renaming tag.");
				txtKeywordRenamingTag.Focus();
				return;
			}
		}

		if (txtModuleExtension.Text.Trim().Length == 0)
		{
			Utility.DisplayMessage(this, "Enter a C++20 module file extension.");
			txtModuleExtension.Focus();
			return;
		}

		Options.ConflictRenamingTag.Tag = txtConflictRenamingTag.Text.Trim();
		Options.ConflictRenamingTag.ConflictRenamingIsSuffix = optConflictRenamingSuffix.Checked;

		Options.KeywordRenamingTag.Tag = txtKeywordRenamingTag.Text.Trim();
		Options.KeywordRenamingTag.KeywordRenamingIsSuffix = optKeywordRenamingSuffix.Checked;

		if (optNoExceptFalse.Checked)
			Options.ConvertStaticClassesToNamespaces.ThrowsConversion = ConvertStaticClassesToNamespaces.ThrowsConversionSetting.NoExcept;
		else
			Options.ConvertStaticClassesToNamespaces.ThrowsConversion = ConvertStaticClassesToNamespaces.ThrowsConversionSetting.RemoveClause;

		if (optFieldInitsReadOnly.Checked == true)
			Options.ClassLevel.FieldInitializations = ClassLevel.FieldInitializationsConversion.ReadOnlyInstanceFields;
		else if (optFieldInitsAllFields.Checked == true)
			Options.ClassLevel.FieldInitializations = ClassLevel.FieldInitializationsConversion.AllInstanceFields;
		else
			Options.ClassLevel.FieldInitializations = ClassLevel.FieldInitializationsConversion.None;

		Options.ClassLevel.CreateRealStringLiterals = chkCreateRealStringLiterals.Checked;
		Options.ConflictRenamingTag.CopyNonCodeFiles = chkCopyNonCodeFiles.Checked;
		Options.ClassLevel.UseSpacesInNestedGenericLists = chkUseSpacesInNestedGenericLists.Checked;
		Options.ClassLevel.KeepNamesForPureVirtualParameters = chkKeepNamesForPureVirtualParameters.Checked;
		Options.ConvertStaticClassesToNamespaces.FunctionalInterfacesToFunctionPointers = chkFunctionalInterfacesToFunctionPointers.Checked;
		Options.ClassLevel.AddHelperClassesForExceptions = chkAddHelperClassesForExceptions.Checked;
		Options.SnippetLevel.AssumeImportJavaUtilForSnippetConversions = chkAssumeImportJavaUtilForSnippetConversions.Checked;
		Options.SnippetLevel.AssumeImportJavaUtilConcurrentForSnippetConversions = chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked;
		Options.SnippetLevel.AssumeImportJavaUtilFunctionForSnippetConversions = chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked;
		Options.SnippetLevel.AssumeImportJavaUtilStreamForSnippetConversions = chkAssumeImportJavaUtilStreamForSnippetConversions.Checked;
		Options.ClassLevel.FundamentalTypeParamsToConstReference = chkFundamentalTypeParamsToConstReference.Checked;
		Options.ClassLevel.StringParamsToConstReference = chkStringParamsToConstReference.Checked;
		Options.ConvertStaticClassesToNamespaces.ConvertCloseableCloseToDestructor = chkConvertCloseableCloseToDestructor.Checked;
		Options.ClassLevel.GenerateCPlusMainFunction = chkGenerateCPlusMainFunction.Checked;
		Options.ClassLevel.ModuleExtension = txtModuleExtension.Text.Trim();
		Options.SnippetLevel.IgnoreImports = txtIgnoreImports.Text.Trim();

		DialogResult = DialogResult.OK;
		this.Close();
	}
	private void cmdCancel_Click(object sender, EventArgs e)
	{
		this.Close();
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (! (components == null))
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	private System.ComponentModel.IContainer components = null;

	#region " Windows Form Designer generated code "

	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel Panel1;
	private System.Windows.Forms.CheckBox chkCreateRealStringLiterals;
	private System.Windows.Forms.CheckBox chkCopyNonCodeFiles;
	private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilStreamForSnippetConversions;
	private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilFunctionForSnippetConversions;
	private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilConcurrentForSnippetConversions;
	private System.Windows.Forms.CheckBox chkGenerateCPlusMainFunction;
	private System.Windows.Forms.CheckBox chkConvertCloseableCloseToDestructor;
	private System.Windows.Forms.GroupBox GroupBox2;
	private System.Windows.Forms.RadioButton optThrowsRemove;
	private System.Windows.Forms.RadioButton optNoExceptFalse;
	private System.Windows.Forms.GroupBox GroupBox5;
	private System.Windows.Forms.RadioButton optKeywordRenamingPrefix;
	private System.Windows.Forms.RadioButton optKeywordRenamingSuffix;
	private System.Windows.Forms.TextBox txtKeywordRenamingTag;
	private System.Windows.Forms.GroupBox GroupBox1;
	private System.Windows.Forms.RadioButton optConflictRenamingPrefix;
	private System.Windows.Forms.RadioButton optConflictRenamingSuffix;
	private System.Windows.Forms.TextBox txtConflictRenamingTag;
	private System.Windows.Forms.GroupBox GroupBox4;
	private System.Windows.Forms.RadioButton optFieldInitsNone;
	private System.Windows.Forms.RadioButton optFieldInitsAllFields;
	private System.Windows.Forms.RadioButton optFieldInitsReadOnly;
	private System.Windows.Forms.CheckBox chkStringParamsToConstReference;
	private System.Windows.Forms.CheckBox chkFundamentalTypeParamsToConstReference;
	private System.Windows.Forms.CheckBox chkAssumeImportJavaUtilForSnippetConversions;
	private System.Windows.Forms.CheckBox chkAddHelperClassesForExceptions;
	private System.Windows.Forms.CheckBox chkFunctionalInterfacesToFunctionPointers;
	private System.Windows.Forms.CheckBox chkUseSpacesInNestedGenericLists;
	private System.Windows.Forms.CheckBox chkKeepNamesForPureVirtualParameters;
	private System.Windows.Forms.TextBox txtModuleExtension;
	private System.Windows.Forms.Label lblModuleExtension;
	private System.Windows.Forms.TextBox txtIgnoreImports;
	private System.Windows.Forms.Label lblIgnoreImports;
	private void InitializeComponent()
	{
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.Panel1 = new System.Windows.Forms.Panel();
			this.txtModuleExtension = new System.Windows.Forms.TextBox();
			this.lblModuleExtension = new System.Windows.Forms.Label();
			this.chkCreateRealStringLiterals = new System.Windows.Forms.CheckBox();
			this.chkAssumeImportJavaUtilConcurrentForSnippetConversions = new System.Windows.Forms.CheckBox();
			this.chkAssumeImportJavaUtilFunctionForSnippetConversions = new System.Windows.Forms.CheckBox();
			this.chkAssumeImportJavaUtilStreamForSnippetConversions = new System.Windows.Forms.CheckBox();
			this.chkCopyNonCodeFiles = new System.Windows.Forms.CheckBox();
			this.chkGenerateCPlusMainFunction = new System.Windows.Forms.CheckBox();
			this.chkConvertCloseableCloseToDestructor = new System.Windows.Forms.CheckBox();
			this.txtIgnoreImports = new System.Windows.Forms.TextBox();
			this.lblIgnoreImports = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.optThrowsRemove = new System.Windows.Forms.RadioButton();
			this.optNoExceptFalse = new System.Windows.Forms.RadioButton();
			this.GroupBox5 = new System.Windows.Forms.GroupBox();
			this.optKeywordRenamingSuffix = new System.Windows.Forms.RadioButton();
			this.optKeywordRenamingPrefix = new System.Windows.Forms.RadioButton();
			this.txtKeywordRenamingTag = new System.Windows.Forms.TextBox();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.optConflictRenamingPrefix = new System.Windows.Forms.RadioButton();
			this.optConflictRenamingSuffix = new System.Windows.Forms.RadioButton();
			this.txtConflictRenamingTag = new System.Windows.Forms.TextBox();
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			this.optFieldInitsNone = new System.Windows.Forms.RadioButton();
			this.optFieldInitsAllFields = new System.Windows.Forms.RadioButton();
			this.optFieldInitsReadOnly = new System.Windows.Forms.RadioButton();
			this.chkStringParamsToConstReference = new System.Windows.Forms.CheckBox();
			this.chkFundamentalTypeParamsToConstReference = new System.Windows.Forms.CheckBox();
			this.chkAssumeImportJavaUtilForSnippetConversions = new System.Windows.Forms.CheckBox();
			this.chkAddHelperClassesForExceptions = new System.Windows.Forms.CheckBox();
			this.chkFunctionalInterfacesToFunctionPointers = new System.Windows.Forms.CheckBox();
			this.chkUseSpacesInNestedGenericLists = new System.Windows.Forms.CheckBox();
			this.chkKeepNamesForPureVirtualParameters = new System.Windows.Forms.CheckBox();
			this.Panel1.SuspendLayout();
			this.GroupBox2.SuspendLayout();
			this.GroupBox5.SuspendLayout();
			this.GroupBox1.SuspendLayout();
			this.GroupBox4.SuspendLayout();
			this.SuspendLayout();
			//
			//cmdCancel
			//
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(731, 658);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(100, 32);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point(626, 658);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(100, 32);
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			//
			//Panel1
			//
			this.Panel1.AutoScroll = true;
			this.Panel1.BackColor = System.Drawing.SystemColors.Window;
			this.Panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel1.Controls.Add(this.txtModuleExtension);
			this.Panel1.Controls.Add(this.lblModuleExtension);
			this.Panel1.Controls.Add(this.chkCreateRealStringLiterals);
			this.Panel1.Controls.Add(this.chkAssumeImportJavaUtilStreamForSnippetConversions);
			this.Panel1.Controls.Add(this.chkAssumeImportJavaUtilFunctionForSnippetConversions);
			this.Panel1.Controls.Add(this.chkAssumeImportJavaUtilConcurrentForSnippetConversions);
			this.Panel1.Controls.Add(this.chkCopyNonCodeFiles);
			this.Panel1.Controls.Add(this.chkGenerateCPlusMainFunction);
			this.Panel1.Controls.Add(this.chkConvertCloseableCloseToDestructor);
			this.Panel1.Controls.Add(this.txtIgnoreImports);
			this.Panel1.Controls.Add(this.lblIgnoreImports);
			this.Panel1.Controls.Add(this.GroupBox2);
			this.Panel1.Controls.Add(this.GroupBox5);
			this.Panel1.Controls.Add(this.GroupBox1);
			this.Panel1.Controls.Add(this.GroupBox4);
			this.Panel1.Controls.Add(this.chkStringParamsToConstReference);
			this.Panel1.Controls.Add(this.chkFundamentalTypeParamsToConstReference);
			this.Panel1.Controls.Add(this.chkAssumeImportJavaUtilForSnippetConversions);
			this.Panel1.Controls.Add(this.chkAddHelperClassesForExceptions);
			this.Panel1.Controls.Add(this.chkFunctionalInterfacesToFunctionPointers);
			this.Panel1.Controls.Add(this.chkUseSpacesInNestedGenericLists);
			this.Panel1.Controls.Add(this.chkKeepNamesForPureVirtualParameters);
			this.Panel1.Location = new System.Drawing.Point(15, 15);
			this.Panel1.Name = "panel2";
			this.Panel1.Size = new System.Drawing.Size(816, 633);
			this.Panel1.TabIndex = 0;
			//
			//txtModuleExtension
			//
			this.txtModuleExtension.Location = new System.Drawing.Point(608, 741);
			this.txtModuleExtension.Name = "txtModuleExtension";
			this.txtModuleExtension.Size = new System.Drawing.Size(175, 22);
			this.txtModuleExtension.TabIndex = 61;
			//
			//lblModuleExtension
			//
			this.lblModuleExtension.Location = new System.Drawing.Point(12, 743);
			this.lblModuleExtension.Name = "lblModuleExtension";
			this.lblModuleExtension.Size = new System.Drawing.Size(282, 20);
			this.lblModuleExtension.TabIndex = 60;
			this.lblModuleExtension.Text = "C++20 module file extension";
			//
			//chkCreateRealStringLiterals
			//
			this.chkCreateRealStringLiterals.Location = new System.Drawing.Point(12, 381);
			this.chkCreateRealStringLiterals.Name = "chkCreateRealStringLiterals";
			this.chkCreateRealStringLiterals.Size = new System.Drawing.Size(427, 24);
			this.chkCreateRealStringLiterals.TabIndex = 6;
			this.chkCreateRealStringLiterals.Text = "Use 's' suffix for string literals (C++14)";
			this.chkCreateRealStringLiterals.UseVisualStyleBackColor = true;
			//
			//chkAssumeImportJavaUtilConcurrentForSnippetConversions
			//
			this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.Location = new System.Drawing.Point(12, 556);
			this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.Name = "chkAssumeImportJavaUtilConcurrentForSnippetConversions";
			this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.Size = new System.Drawing.Size(605, 24);
			this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.TabIndex = 42;
			this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.Text = "Assume 'import java.util.concurrent.*' for snippet conversions";
			this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.UseVisualStyleBackColor = true;
			//
			//chkAssumeImportJavaUtilFunctionForSnippetConversions
			//
			this.chkAssumeImportJavaUtilFunctionForSnippetConversions.Location = new System.Drawing.Point(12, 581);
			this.chkAssumeImportJavaUtilFunctionForSnippetConversions.Name = "chkAssumeImportJavaUtilFunctionForSnippetConversions";
			this.chkAssumeImportJavaUtilFunctionForSnippetConversions.Size = new System.Drawing.Size(605, 24);
			this.chkAssumeImportJavaUtilFunctionForSnippetConversions.TabIndex = 43;
			this.chkAssumeImportJavaUtilFunctionForSnippetConversions.Text = "Assume 'import java.util.function.*' for snippet conversions";
			this.chkAssumeImportJavaUtilFunctionForSnippetConversions.UseVisualStyleBackColor = true;
			//
			//chkAssumeImportJavaUtilStreamForSnippetConversions
			//
			this.chkAssumeImportJavaUtilStreamForSnippetConversions.Location = new System.Drawing.Point(12, 606);
			this.chkAssumeImportJavaUtilStreamForSnippetConversions.Name = "chkAssumeImportJavaUtilStreamForSnippetConversions";
			this.chkAssumeImportJavaUtilStreamForSnippetConversions.Size = new System.Drawing.Size(605, 24);
			this.chkAssumeImportJavaUtilStreamForSnippetConversions.TabIndex = 44;
			this.chkAssumeImportJavaUtilStreamForSnippetConversions.Text = "Assume 'import java.util.stream.*' for snippet conversions";
			this.chkAssumeImportJavaUtilStreamForSnippetConversions.UseVisualStyleBackColor = true;
			//
			//chkCopyNonCodeFiles
			//
			this.chkCopyNonCodeFiles.Location = new System.Drawing.Point(12, 406);
			this.chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
			this.chkCopyNonCodeFiles.Size = new System.Drawing.Size(381, 24);
			this.chkCopyNonCodeFiles.TabIndex = 8;
			this.chkCopyNonCodeFiles.Text = "Copy non-code files in folder conversions";
			this.chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
			//
			//chkGenerateCPlusMainFunction
			//
			this.chkGenerateCPlusMainFunction.Location = new System.Drawing.Point(12, 706);
			this.chkGenerateCPlusMainFunction.Name = "chkGenerateCPlusMainFunction";
			this.chkGenerateCPlusMainFunction.Size = new System.Drawing.Size(644, 24);
			this.chkGenerateCPlusMainFunction.TabIndex = 49;
			this.chkGenerateCPlusMainFunction.Text = "Generate a C++ 'main' function to call the original 'main' method, if found";
			this.chkGenerateCPlusMainFunction.UseVisualStyleBackColor = true;
			//
			//chkConvertCloseableCloseToDestructor
			//
			this.chkConvertCloseableCloseToDestructor.Location = new System.Drawing.Point(12, 681);
			this.chkConvertCloseableCloseToDestructor.Name = "chkConvertCloseableCloseToDestructor";
			this.chkConvertCloseableCloseToDestructor.Size = new System.Drawing.Size(542, 24);
			this.chkConvertCloseableCloseToDestructor.TabIndex = 48;
			this.chkConvertCloseableCloseToDestructor.Text = "Convert java.io.Closeable.close methods to destructors";
			this.chkConvertCloseableCloseToDestructor.UseVisualStyleBackColor = true;
			//
			//txtIgnoreImports
			//
			this.txtIgnoreImports.Location = new System.Drawing.Point(608, 774);
			this.txtIgnoreImports.Name = "txtIgnoreImports";
			this.txtIgnoreImports.Size = new System.Drawing.Size(175, 22);
			this.txtIgnoreImports.TabIndex = 63;
			//
			//lblIgnoreImports
			//
			this.lblIgnoreImports.Location = new System.Drawing.Point(12, 776);
			this.lblIgnoreImports.Name = "lblIgnoreImports";
			this.lblIgnoreImports.Size = new System.Drawing.Size(590, 34);
			this.lblIgnoreImports.TabIndex = 62;
			this.lblIgnoreImports.Text = "Omit conversion of 'import' statements starting with (delimit with semi-colons)";
			//
			//GroupBox2
			//
			this.GroupBox2.Controls.Add(this.optThrowsRemove);
			this.GroupBox2.Controls.Add(this.optNoExceptFalse);
			this.GroupBox2.Location = new System.Drawing.Point(12, 168);
			this.GroupBox2.Name = "groupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(373, 65);
			this.GroupBox2.TabIndex = 3;
			this.GroupBox2.TabStop = false;
			this.GroupBox2.Text = "Conversion of method 'throws' clause";
			//
			//optThrowsRemove
			//
			this.optThrowsRemove.Location = new System.Drawing.Point(30, 30);
			this.optThrowsRemove.Name = "optThrowsRemove";
			this.optThrowsRemove.Size = new System.Drawing.Size(133, 24);
			this.optThrowsRemove.TabIndex = 0;
			this.optThrowsRemove.Text = "Remove";
			this.optThrowsRemove.UseVisualStyleBackColor = true;
			//
			//optNoExceptFalse
			//
			this.optNoExceptFalse.Location = new System.Drawing.Point(184, 30);
			this.optNoExceptFalse.Name = "optNoExceptFalse";
			this.optNoExceptFalse.Size = new System.Drawing.Size(173, 24);
			this.optNoExceptFalse.TabIndex = 1;
			this.optNoExceptFalse.Text = "noexcept(false)";
			this.optNoExceptFalse.UseVisualStyleBackColor = true;
			//
			//GroupBox5
			//
			this.GroupBox5.Controls.Add(this.optKeywordRenamingPrefix);
			this.GroupBox5.Controls.Add(this.optKeywordRenamingSuffix);
			this.GroupBox5.Controls.Add(this.txtKeywordRenamingTag);
			this.GroupBox5.Location = new System.Drawing.Point(12, 91);
			this.GroupBox5.Name = "groupBox5";
			this.GroupBox5.Size = new System.Drawing.Size(342, 65);
			this.GroupBox5.TabIndex = 1;
			this.GroupBox5.TabStop = false;
			this.GroupBox5.Text = "Renaming tag for C++ keyword conflicts";
			//
			//optKeywordRenamingSuffix
			//
			this.optKeywordRenamingSuffix.Checked = true;
			this.optKeywordRenamingSuffix.Location = new System.Drawing.Point(144, 30);
			this.optKeywordRenamingSuffix.Name = "optKeywordRenamingSuffix";
			this.optKeywordRenamingSuffix.Size = new System.Drawing.Size(87, 24);
			this.optKeywordRenamingSuffix.TabIndex = 1;
			this.optKeywordRenamingSuffix.TabStop = true;
			this.optKeywordRenamingSuffix.Text = "Suffix";
			this.optKeywordRenamingSuffix.UseVisualStyleBackColor = true;
			//
			//optKeywordRenamingPrefix
			//
			this.optKeywordRenamingPrefix.Location = new System.Drawing.Point(239, 30);
			this.optKeywordRenamingPrefix.Name = "optKeywordRenamingPrefix";
			this.optKeywordRenamingPrefix.Size = new System.Drawing.Size(97, 24);
			this.optKeywordRenamingPrefix.TabIndex = 2;
			this.optKeywordRenamingPrefix.Text = "Prefix";
			this.optKeywordRenamingPrefix.UseVisualStyleBackColor = true;
			//
			//txtKeywordRenamingTag
			//
			this.txtKeywordRenamingTag.Location = new System.Drawing.Point(30, 30);
			this.txtKeywordRenamingTag.Name = "txtKeywordRenamingTag";
			this.txtKeywordRenamingTag.Size = new System.Drawing.Size(86, 22);
			this.txtKeywordRenamingTag.TabIndex = 0;
			//
			//GroupBox1
			//
			this.GroupBox1.Controls.Add(this.optConflictRenamingPrefix);
			this.GroupBox1.Controls.Add(this.optConflictRenamingSuffix);
			this.GroupBox1.Controls.Add(this.txtConflictRenamingTag);
			this.GroupBox1.Location = new System.Drawing.Point(12, 12);
			this.GroupBox1.Name = "groupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(342, 65);
			this.GroupBox1.TabIndex = 0;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "Renaming tag for code element conflicts";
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
			//GroupBox4
			//
			this.GroupBox4.Controls.Add(this.optFieldInitsNone);
			this.GroupBox4.Controls.Add(this.optFieldInitsAllFields);
			this.GroupBox4.Controls.Add(this.optFieldInitsReadOnly);
			this.GroupBox4.Location = new System.Drawing.Point(12, 245);
			this.GroupBox4.Name = "groupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(665, 115);
			this.GroupBox4.TabIndex = 5;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "Field initializations in constructors";
			//
			//optFieldInitsNone
			//
			this.optFieldInitsNone.Location = new System.Drawing.Point(30, 80);
			this.optFieldInitsNone.Name = "optFieldInitsNone";
			this.optFieldInitsNone.Size = new System.Drawing.Size(601, 24);
			this.optFieldInitsNone.TabIndex = 2;
			this.optFieldInitsNone.Text = "Keep all instance field initializations within constructor body";
			this.optFieldInitsNone.UseVisualStyleBackColor = true;
			//
			//optFieldInitsAllFields
			//
			this.optFieldInitsAllFields.Location = new System.Drawing.Point(30, 55);
			this.optFieldInitsAllFields.Name = "optFieldInitsAllFields";
			this.optFieldInitsAllFields.Size = new System.Drawing.Size(629, 24);
			this.optFieldInitsAllFields.TabIndex = 1;
			this.optFieldInitsAllFields.Text = "Move all instance field initializations to constructor member init list";
			this.optFieldInitsAllFields.UseVisualStyleBackColor = true;
			//
			//optFieldInitsReadOnly
			//
			this.optFieldInitsReadOnly.Location = new System.Drawing.Point(30, 30);
			this.optFieldInitsReadOnly.Name = "optFieldInitsReadOnly";
			this.optFieldInitsReadOnly.Size = new System.Drawing.Size(629, 24);
			this.optFieldInitsReadOnly.TabIndex = 0;
			this.optFieldInitsReadOnly.Text = "Move final instance field initializations to constructor member init list";
			this.optFieldInitsReadOnly.UseVisualStyleBackColor = true;
			//
			//chkStringParamsToConstReference
			//
			this.chkStringParamsToConstReference.Location = new System.Drawing.Point(12, 656);
			this.chkStringParamsToConstReference.Name = "chkStringParamsToConstReference";
			this.chkStringParamsToConstReference.Size = new System.Drawing.Size(472, 24);
			this.chkStringParamsToConstReference.TabIndex = 46;
			this.chkStringParamsToConstReference.Text = "Convert string parameters to const references";
			this.chkStringParamsToConstReference.UseVisualStyleBackColor = true;
			//
			//chkFundamentalTypeParamsToConstReference
			//
			this.chkFundamentalTypeParamsToConstReference.Location = new System.Drawing.Point(12, 631);
			this.chkFundamentalTypeParamsToConstReference.Name = "chkFundamentalTypeParamsToConstReference";
			this.chkFundamentalTypeParamsToConstReference.Size = new System.Drawing.Size(581, 24);
			this.chkFundamentalTypeParamsToConstReference.TabIndex = 45;
			this.chkFundamentalTypeParamsToConstReference.Text = "Convert fundamental type parameters to const references";
			this.chkFundamentalTypeParamsToConstReference.UseVisualStyleBackColor = true;
			//
			//chkAssumeImportJavaUtilForSnippetConversions
			//
			this.chkAssumeImportJavaUtilForSnippetConversions.Location = new System.Drawing.Point(12, 531);
			this.chkAssumeImportJavaUtilForSnippetConversions.Name = "chkAssumeImportJavaUtilForSnippetConversions";
			this.chkAssumeImportJavaUtilForSnippetConversions.Size = new System.Drawing.Size(493, 24);
			this.chkAssumeImportJavaUtilForSnippetConversions.TabIndex = 41;
			this.chkAssumeImportJavaUtilForSnippetConversions.Text = "Assume 'import java.util.*' for snippet conversions";
			this.chkAssumeImportJavaUtilForSnippetConversions.UseVisualStyleBackColor = true;
			//
			//chkAddHelperClassesForExceptions
			//
			this.chkAddHelperClassesForExceptions.Location = new System.Drawing.Point(12, 506);
			this.chkAddHelperClassesForExceptions.Name = "chkAddHelperClassesForExceptions";
			this.chkAddHelperClassesForExceptions.Size = new System.Drawing.Size(427, 24);
			this.chkAddHelperClassesForExceptions.TabIndex = 39;
			this.chkAddHelperClassesForExceptions.Text = "Add helper classes for unconverted exceptions";
			this.chkAddHelperClassesForExceptions.UseVisualStyleBackColor = true;
			//
			//chkFunctionalInterfacesToFunctionPointers
			//
			this.chkFunctionalInterfacesToFunctionPointers.Location = new System.Drawing.Point(12, 481);
			this.chkFunctionalInterfacesToFunctionPointers.Name = "chkFunctionalInterfacesToFunctionPointers";
			this.chkFunctionalInterfacesToFunctionPointers.Size = new System.Drawing.Size(484, 24);
			this.chkFunctionalInterfacesToFunctionPointers.TabIndex = 37;
			this.chkFunctionalInterfacesToFunctionPointers.Text = "Convert Java functional interfaces to C++ function pointers";
			this.chkFunctionalInterfacesToFunctionPointers.UseVisualStyleBackColor = true;
			//
			//chkUseSpacesInNestedGenericLists
			//
			this.chkUseSpacesInNestedGenericLists.Location = new System.Drawing.Point(12, 431);
			this.chkUseSpacesInNestedGenericLists.Name = "chkUseSpacesInNestedGenericLists";
			this.chkUseSpacesInNestedGenericLists.Size = new System.Drawing.Size(470, 24);
			this.chkUseSpacesInNestedGenericLists.TabIndex = 35;
			this.chkUseSpacesInNestedGenericLists.Text = "Use spaces in nested template closing angle brackets";
			this.chkUseSpacesInNestedGenericLists.UseVisualStyleBackColor = true;
			//
			//chkKeepNamesForPureVirtualParameters
			//
			this.chkKeepNamesForPureVirtualParameters.Location = new System.Drawing.Point(12, 456);
			this.chkKeepNamesForPureVirtualParameters.Name = "chkKeepNamesForPureVirtualParameters";
			this.chkKeepNamesForPureVirtualParameters.Size = new System.Drawing.Size(460, 24);
			this.chkKeepNamesForPureVirtualParameters.TabIndex = 36;
			this.chkKeepNamesForPureVirtualParameters.Text = "Preserve names for pure virtual parameters";
			this.chkKeepNamesForPureVirtualParameters.UseVisualStyleBackColor = true;
			//
			//frmMiscOptions
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(846, 703);
			this.Controls.Add(this.Panel1);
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
			this.Panel1.ResumeLayout(false);
			this.Panel1.PerformLayout();
			this.GroupBox2.ResumeLayout(false);
			this.GroupBox5.ResumeLayout(false);
			this.GroupBox5.PerformLayout();
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox1.PerformLayout();
			this.GroupBox4.ResumeLayout(false);
			this.ResumeLayout(false);
	}

	#endregion
}

}
