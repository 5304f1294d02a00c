/*
 * Shows a tabbed dialog where the user picks a naming convention for each kind of identifier, and
 * writes the choices back into the static ConversionOptions settings. The constructor loads every
 * ConversionOptions value into one radio button per tab and into three underscore check boxes.
 * Only the OK handler copies the controls back, so Cancel, Escape or closing the window leaves the
 * settings as they were. Each tab page holds its own group of radio buttons, so each tab has one
 * selected option at a time. InitializeComponent must run before anything touches the controls,
 * because it creates them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

class frmNamingConventions : DialogFormBase
{
	/// <summary>
	/// Designer component container; Dispose releases it only when it is not null.
	/// </summary>
	private System.ComponentModel.IContainer components;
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
	private TabPage tabFields;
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
	private RadioButton optFieldsUpperCamelCase;
	private RadioButton optFieldsUnchanged;
	private RadioButton optFieldsLowerCamelCase;
	private RadioButton optFieldsSnakeCase;
	private Button cmdCancel;
	private Button cmdOK;
	private CheckBox chkApplyToExternalMethods;
	private TabPage tabLocalConstants;
	private RadioButton optLocalConstantsAllCaps;
	private RadioButton optLocalConstantsUpperCamelCase;
	private RadioButton optLocalConstantsUnchanged;
	private RadioButton optLocalConstantsSnakeCase;
	private CheckBox chkUnderscoreForPrivateMethods;
	private CheckBox chkUnderscoreForPrivateClassConstants;

	public frmNamingConventions(int initialTabIndex)
	{
		// This call must come first because it creates every control that the switches below set.
		// It also assigns the placeholder title that the next line overwrites.
		InitializeComponent();

		this.Text = "Naming Conventions";

		// Each switch maps a stored convention to its radio button. None, and any value the tab
		// has no button for, falls to default and shows as Unchanged. For example, AllCaps stored
		// for locals shows as Unchanged.
		switch (ConversionOptions.LocalsNamingConvention)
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

		switch (ConversionOptions.MethodsNamingConvention)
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

		// The underscore flags are copied straight from the settings, whatever convention is
		// selected above.
		chkUnderscoreForPrivateMethods.Checked = ConversionOptions.UnderscoreForPrivateMethods;

		switch (ConversionOptions.FieldsNamingConvention)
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

		chkUnderscoreForPrivateFields.Checked = ConversionOptions.UnderscoreForPrivateFields;

		// The class constants, local constants and enum values tabs offer AllCaps in place of
		// LowerCamelCase.
		switch (ConversionOptions.ClassConstantsNamingConvention)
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

		chkUnderscoreForPrivateClassConstants.Checked = ConversionOptions.UnderscoreForPrivateClassConstants;

		switch (ConversionOptions.LocalConstantsNamingConvention)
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

		switch (ConversionOptions.EnumValuesNamingConvention)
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

		// Types and namespaces offer only three choices, so a stored LowerCamelCase or AllCaps
		// also shows as Unchanged here.
		switch (ConversionOptions.TypesNamingConvention)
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

		switch (ConversionOptions.NamespacesNamingConvention)
		{
			case NamingConvention.UpperCamelCase:
				optNamespacesUpperCamelCase.Checked = true;
				break;
			case NamingConvention.SnakeCase:
				optNamespacesSnakeCase.Checked = true;
				break;
			default:
				optNamespacesUnchanged.Checked = true;
				break;
		}

		// A value of -1 keeps the first tab. The index is the page's position in tabMain's
		// Controls, not its TabIndex property. For example, 3 opens Local Constants (whose
		// TabIndex is 8) and 7 opens Namespaces.
		if (initialTabIndex > -1)
		{
			tabMain.SelectedIndex = initialTabIndex;
		}
	}

	/// <summary>
	/// Enables the external-methods check box only while a methods convention other than Unchanged
	/// is selected.
	/// </summary>
	private void optMethodsUnchanged_CheckedChanged(object sender, System.EventArgs e)
	{
		chkApplyToExternalMethods.Enabled = !optMethodsUnchanged.Checked;
	}

	/// <summary>
	/// Opens the naming-conventions help topic, then sets Cancel so that the title-bar help button
	/// does not switch the form into pointer-based context help.
	/// </summary>
	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);

		HelpLauncher.ShowTopic("naming-conventions");

		e.Cancel = true;
	}

	/// <summary>
	/// Each chain tests the non-default buttons in turn and falls through to None, so Unchanged is
	/// stored as None. Traced: AllCaps stored for locals displayed as Unchanged, so pressing OK
	/// stores None for locals.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		if (optLocalsSnakeCase.Checked)
		{
			ConversionOptions.LocalsNamingConvention = NamingConvention.SnakeCase;
		}
		else if (optLocalsLowerCamelCase.Checked)
		{
			ConversionOptions.LocalsNamingConvention = NamingConvention.LowerCamelCase;
		}
		else if (optLocalsUpperCamelCase.Checked)
		{
			ConversionOptions.LocalsNamingConvention = NamingConvention.UpperCamelCase;
		}
		else
		{
			ConversionOptions.LocalsNamingConvention = NamingConvention.None;
		}

		if (optMethodsSnakeCase.Checked)
		{
			ConversionOptions.MethodsNamingConvention = NamingConvention.SnakeCase;
		}
		else if (optMethodsLowerCamelCase.Checked)
		{
			ConversionOptions.MethodsNamingConvention = NamingConvention.LowerCamelCase;
		}
		else if (optMethodsUpperCamelCase.Checked)
		{
			ConversionOptions.MethodsNamingConvention = NamingConvention.UpperCamelCase;
		}
		else
		{
			ConversionOptions.MethodsNamingConvention = NamingConvention.None;
		}

		// The check box is copied whatever convention is selected, so the flag is saved even when
		// methods are left Unchanged.
		ConversionOptions.UnderscoreForPrivateMethods = chkUnderscoreForPrivateMethods.Checked;

		if (optFieldsSnakeCase.Checked)
		{
			ConversionOptions.FieldsNamingConvention = NamingConvention.SnakeCase;
		}
		else if (optFieldsLowerCamelCase.Checked)
		{
			ConversionOptions.FieldsNamingConvention = NamingConvention.LowerCamelCase;
		}
		else if (optFieldsUpperCamelCase.Checked)
		{
			ConversionOptions.FieldsNamingConvention = NamingConvention.UpperCamelCase;
		}
		else
		{
			ConversionOptions.FieldsNamingConvention = NamingConvention.None;
		}

		ConversionOptions.UnderscoreForPrivateFields = chkUnderscoreForPrivateFields.Checked;

		if (optClassConstantsSnakeCase.Checked)
		{
			ConversionOptions.ClassConstantsNamingConvention = NamingConvention.SnakeCase;
		}
		else if (optClassConstantsAllCaps.Checked)
		{
			ConversionOptions.ClassConstantsNamingConvention = NamingConvention.AllCaps;
		}
		else if (optClassConstantsUpperCamelCase.Checked)
		{
			ConversionOptions.ClassConstantsNamingConvention = NamingConvention.UpperCamelCase;
		}
		else
		{
			ConversionOptions.ClassConstantsNamingConvention = NamingConvention.None;
		}

		ConversionOptions.UnderscoreForPrivateClassConstants = chkUnderscoreForPrivateClassConstants.Checked;

		if (optLocalConstantsSnakeCase.Checked)
		{
			ConversionOptions.LocalConstantsNamingConvention = NamingConvention.SnakeCase;
		}
		else if (optLocalConstantsAllCaps.Checked)
		{
			ConversionOptions.LocalConstantsNamingConvention = NamingConvention.AllCaps;
		}
		else if (optLocalConstantsUpperCamelCase.Checked)
		{
			ConversionOptions.LocalConstantsNamingConvention = NamingConvention.UpperCamelCase;
		}
		else
		{
			ConversionOptions.LocalConstantsNamingConvention = NamingConvention.None;
		}

		if (optEnumValuesSnakeCase.Checked)
		{
			ConversionOptions.EnumValuesNamingConvention = NamingConvention.SnakeCase;
		}
		else if (optEnumValuesAllCaps.Checked)
		{
			ConversionOptions.EnumValuesNamingConvention = NamingConvention.AllCaps;
		}
		else if (optEnumValuesUpperCamelCase.Checked)
		{
			ConversionOptions.EnumValuesNamingConvention = NamingConvention.UpperCamelCase;
		}
		else
		{
			ConversionOptions.EnumValuesNamingConvention = NamingConvention.None;
		}

		if (optTypesSnakeCase.Checked)
		{
			ConversionOptions.TypesNamingConvention = NamingConvention.SnakeCase;
		}
		else if (optTypesUpperCamelCase.Checked)
		{
			ConversionOptions.TypesNamingConvention = NamingConvention.UpperCamelCase;
		}
		else
		{
			ConversionOptions.TypesNamingConvention = NamingConvention.None;
		}

		if (optNamespacesSnakeCase.Checked)
		{
			ConversionOptions.NamespacesNamingConvention = NamingConvention.SnakeCase;
		}
		else if (optNamespacesUpperCamelCase.Checked)
		{
			ConversionOptions.NamespacesNamingConvention = NamingConvention.UpperCamelCase;
		}
		else
		{
			ConversionOptions.NamespacesNamingConvention = NamingConvention.None;
		}

		// cmdOK has no designer DialogResult, so the result is set here before closing. Callers of
		// ShowDialog see OK only through this path.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	/// <summary>
	/// cmdCancel's designer DialogResult is already Cancel, so Close just ends the dialog without
	/// writing ConversionOptions. Escape also arrives here through CancelButton.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Standard disposal: releases the designer container when disposing explicitly, then lets the
	/// base form release its controls.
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
	/// Builds and lays out every control, with layout suspended while the pages are filled and
	/// resumed without forcing a pass. Radio buttons on each page sit 25 pixels apart starting at
	/// y=12 (12, 37, 62, 87), and check boxes start at y=121. The form is designed at 120 DPI and
	/// scaled through AutoScaleMode.Dpi. AcceptButton makes Enter run cmdOK_Click, and the
	/// placeholder Text is replaced by the constructor.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.tabMain = new System.Windows.Forms.TabControl();
		this.tabLocals = new System.Windows.Forms.TabPage();
		this.optLocalsUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optLocalsUnchanged = new System.Windows.Forms.RadioButton();
		this.optLocalsLowerCamelCase = new System.Windows.Forms.RadioButton();
		this.optLocalsSnakeCase = new System.Windows.Forms.RadioButton();
		this.tabMethods = new System.Windows.Forms.TabPage();
		this.chkUnderscoreForPrivateMethods = new System.Windows.Forms.CheckBox();
		this.chkApplyToExternalMethods = new System.Windows.Forms.CheckBox();
		this.optMethodsUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optMethodsUnchanged = new System.Windows.Forms.RadioButton();
		this.optMethodsLowerCamelCase = new System.Windows.Forms.RadioButton();
		this.optMethodsSnakeCase = new System.Windows.Forms.RadioButton();
		this.tabFields = new System.Windows.Forms.TabPage();
		this.chkUnderscoreForPrivateFields = new System.Windows.Forms.CheckBox();
		this.optFieldsUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optFieldsUnchanged = new System.Windows.Forms.RadioButton();
		this.optFieldsLowerCamelCase = new System.Windows.Forms.RadioButton();
		this.optFieldsSnakeCase = new System.Windows.Forms.RadioButton();
		this.tabLocalConstants = new System.Windows.Forms.TabPage();
		this.optLocalConstantsAllCaps = new System.Windows.Forms.RadioButton();
		this.optLocalConstantsUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optLocalConstantsUnchanged = new System.Windows.Forms.RadioButton();
		this.optLocalConstantsSnakeCase = new System.Windows.Forms.RadioButton();
		this.tabClassConstants = new System.Windows.Forms.TabPage();
		this.chkUnderscoreForPrivateClassConstants = new System.Windows.Forms.CheckBox();
		this.optClassConstantsAllCaps = new System.Windows.Forms.RadioButton();
		this.optClassConstantsUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optClassConstantsUnchanged = new System.Windows.Forms.RadioButton();
		this.optClassConstantsSnakeCase = new System.Windows.Forms.RadioButton();
		this.tabEnumValues = new System.Windows.Forms.TabPage();
		this.optEnumValuesAllCaps = new System.Windows.Forms.RadioButton();
		this.optEnumValuesUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optEnumValuesUnchanged = new System.Windows.Forms.RadioButton();
		this.optEnumValuesSnakeCase = new System.Windows.Forms.RadioButton();
		this.tabTypes = new System.Windows.Forms.TabPage();
		this.optTypesUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optTypesUnchanged = new System.Windows.Forms.RadioButton();
		this.optTypesSnakeCase = new System.Windows.Forms.RadioButton();
		this.tabNamespaces = new System.Windows.Forms.TabPage();
		this.optNamespacesUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optNamespacesUnchanged = new System.Windows.Forms.RadioButton();
		this.optNamespacesSnakeCase = new System.Windows.Forms.RadioButton();
		this.tabMain.SuspendLayout();
		this.tabLocals.SuspendLayout();
		this.tabMethods.SuspendLayout();
		this.tabFields.SuspendLayout();
		this.tabLocalConstants.SuspendLayout();
		this.tabClassConstants.SuspendLayout();
		this.tabEnumValues.SuspendLayout();
		this.tabTypes.SuspendLayout();
		this.tabNamespaces.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(467, 234);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 12;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(362, 234);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 11;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		// tabMain
		//
		this.tabMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.tabMain.Controls.Add(this.tabLocals);
		this.tabMain.Controls.Add(this.tabMethods);
		this.tabMain.Controls.Add(this.tabFields);
		this.tabMain.Controls.Add(this.tabLocalConstants);
		this.tabMain.Controls.Add(this.tabClassConstants);
		this.tabMain.Controls.Add(this.tabEnumValues);
		this.tabMain.Controls.Add(this.tabTypes);
		this.tabMain.Controls.Add(this.tabNamespaces);
		this.tabMain.Location = new System.Drawing.Point(12, 12);
		this.tabMain.Name = "tabMain";
		this.tabMain.SelectedIndex = 0;
		this.tabMain.Size = new System.Drawing.Size(559, 215);
		this.tabMain.TabIndex = 13;
		//
		// tabLocals
		//
		this.tabLocals.BackColor = System.Drawing.SystemColors.Window;
		this.tabLocals.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabLocals.Controls.Add(this.optLocalsUpperCamelCase);
		this.tabLocals.Controls.Add(this.optLocalsUnchanged);
		this.tabLocals.Controls.Add(this.optLocalsLowerCamelCase);
		this.tabLocals.Controls.Add(this.optLocalsSnakeCase);
		this.tabLocals.Location = new System.Drawing.Point(4, 28);
		this.tabLocals.Name = "tabLocals";
		this.tabLocals.Padding = new System.Windows.Forms.Padding(3);
		this.tabLocals.Size = new System.Drawing.Size(551, 183);
		this.tabLocals.TabIndex = 0;
		this.tabLocals.Text = "Locals && Parameters";
		//
		// optLocalsUpperCamelCase
		//
		this.optLocalsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		this.optLocalsUpperCamelCase.Name = "optLocalsUpperCamelCase";
		this.optLocalsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optLocalsUpperCamelCase.TabIndex = 0;
		this.optLocalsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		this.optLocalsUpperCamelCase.UseVisualStyleBackColor = true;
		//
		// optLocalsUnchanged
		//
		this.optLocalsUnchanged.Location = new System.Drawing.Point(12, 87);
		this.optLocalsUnchanged.Name = "optLocalsUnchanged";
		this.optLocalsUnchanged.Size = new System.Drawing.Size(225, 24);
		this.optLocalsUnchanged.TabIndex = 3;
		this.optLocalsUnchanged.Text = "Unchanged";
		this.optLocalsUnchanged.UseVisualStyleBackColor = true;
		//
		// optLocalsLowerCamelCase
		//
		this.optLocalsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
		this.optLocalsLowerCamelCase.Name = "optLocalsLowerCamelCase";
		this.optLocalsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optLocalsLowerCamelCase.TabIndex = 1;
		this.optLocalsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
		this.optLocalsLowerCamelCase.UseVisualStyleBackColor = true;
		//
		// optLocalsSnakeCase
		//
		this.optLocalsSnakeCase.Location = new System.Drawing.Point(12, 62);
		this.optLocalsSnakeCase.Name = "optLocalsSnakeCase";
		this.optLocalsSnakeCase.Size = new System.Drawing.Size(325, 24);
		this.optLocalsSnakeCase.TabIndex = 2;
		this.optLocalsSnakeCase.Text = "Snake case (e.g., snake_case)";
		this.optLocalsSnakeCase.UseVisualStyleBackColor = true;
		//
		// tabMethods
		//
		this.tabMethods.BackColor = System.Drawing.SystemColors.Window;
		this.tabMethods.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabMethods.Controls.Add(this.chkUnderscoreForPrivateMethods);
		this.tabMethods.Controls.Add(this.chkApplyToExternalMethods);
		this.tabMethods.Controls.Add(this.optMethodsUpperCamelCase);
		this.tabMethods.Controls.Add(this.optMethodsUnchanged);
		this.tabMethods.Controls.Add(this.optMethodsLowerCamelCase);
		this.tabMethods.Controls.Add(this.optMethodsSnakeCase);
		this.tabMethods.Location = new System.Drawing.Point(4, 28);
		this.tabMethods.Name = "tabMethods";
		this.tabMethods.Padding = new System.Windows.Forms.Padding(3);
		this.tabMethods.Size = new System.Drawing.Size(551, 183);
		this.tabMethods.TabIndex = 1;
		this.tabMethods.Text = "Methods";
		//
		// chkUnderscoreForPrivateMethods
		//
		this.chkUnderscoreForPrivateMethods.Location = new System.Drawing.Point(12, 121);
		this.chkUnderscoreForPrivateMethods.Name = "chkUnderscoreForPrivateMethods";
		this.chkUnderscoreForPrivateMethods.Size = new System.Drawing.Size(414, 24);
		this.chkUnderscoreForPrivateMethods.TabIndex = 4;
		this.chkUnderscoreForPrivateMethods.Text = "Use a leading underscore for private methods";
		this.chkUnderscoreForPrivateMethods.UseVisualStyleBackColor = true;
		//
		// chkApplyToExternalMethods
		//
		this.chkApplyToExternalMethods.Location = new System.Drawing.Point(12, 146);
		this.chkApplyToExternalMethods.Name = "chkApplyToExternalMethods";
		this.chkApplyToExternalMethods.Size = new System.Drawing.Size(329, 24);
		this.chkApplyToExternalMethods.TabIndex = 5;
		this.chkApplyToExternalMethods.Text = "Apply to external methods";
		this.chkApplyToExternalMethods.UseVisualStyleBackColor = true;
		//
		// optMethodsUpperCamelCase
		//
		this.optMethodsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		this.optMethodsUpperCamelCase.Name = "optMethodsUpperCamelCase";
		this.optMethodsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optMethodsUpperCamelCase.TabIndex = 0;
		this.optMethodsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		this.optMethodsUpperCamelCase.UseVisualStyleBackColor = true;
		//
		// optMethodsUnchanged
		//
		this.optMethodsUnchanged.Location = new System.Drawing.Point(12, 87);
		this.optMethodsUnchanged.Name = "optMethodsUnchanged";
		this.optMethodsUnchanged.Size = new System.Drawing.Size(225, 24);
		this.optMethodsUnchanged.TabIndex = 3;
		this.optMethodsUnchanged.Text = "Unchanged";
		this.optMethodsUnchanged.UseVisualStyleBackColor = true;
		//
		// optMethodsLowerCamelCase
		//
		this.optMethodsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
		this.optMethodsLowerCamelCase.Name = "optMethodsLowerCamelCase";
		this.optMethodsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optMethodsLowerCamelCase.TabIndex = 1;
		this.optMethodsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
		this.optMethodsLowerCamelCase.UseVisualStyleBackColor = true;
		//
		// optMethodsSnakeCase
		//
		this.optMethodsSnakeCase.Location = new System.Drawing.Point(12, 62);
		this.optMethodsSnakeCase.Name = "optMethodsSnakeCase";
		this.optMethodsSnakeCase.Size = new System.Drawing.Size(325, 24);
		this.optMethodsSnakeCase.TabIndex = 2;
		this.optMethodsSnakeCase.Text = "Snake case (e.g., snake_case)";
		this.optMethodsSnakeCase.UseVisualStyleBackColor = true;
		//
		// tabFields
		//
		this.tabFields.BackColor = System.Drawing.SystemColors.Window;
		this.tabFields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabFields.Controls.Add(this.chkUnderscoreForPrivateFields);
		this.tabFields.Controls.Add(this.optFieldsUpperCamelCase);
		this.tabFields.Controls.Add(this.optFieldsUnchanged);
		this.tabFields.Controls.Add(this.optFieldsLowerCamelCase);
		this.tabFields.Controls.Add(this.optFieldsSnakeCase);
		this.tabFields.Location = new System.Drawing.Point(4, 28);
		this.tabFields.Name = "tabFields";
		this.tabFields.Size = new System.Drawing.Size(551, 183);
		this.tabFields.TabIndex = 2;
		this.tabFields.Text = "Fields";
		//
		// chkUnderscoreForPrivateFields
		//
		this.chkUnderscoreForPrivateFields.Location = new System.Drawing.Point(12, 121);
		this.chkUnderscoreForPrivateFields.Name = "chkUnderscoreForPrivateFields";
		this.chkUnderscoreForPrivateFields.Size = new System.Drawing.Size(414, 24);
		this.chkUnderscoreForPrivateFields.TabIndex = 4;
		this.chkUnderscoreForPrivateFields.Text = "Use a leading underscore for private fields";
		this.chkUnderscoreForPrivateFields.UseVisualStyleBackColor = true;
		//
		// optFieldsUpperCamelCase
		//
		this.optFieldsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		this.optFieldsUpperCamelCase.Name = "optFieldsUpperCamelCase";
		this.optFieldsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optFieldsUpperCamelCase.TabIndex = 0;
		this.optFieldsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		this.optFieldsUpperCamelCase.UseVisualStyleBackColor = true;
		//
		// optFieldsUnchanged
		//
		this.optFieldsUnchanged.Location = new System.Drawing.Point(12, 87);
		this.optFieldsUnchanged.Name = "optFieldsUnchanged";
		this.optFieldsUnchanged.Size = new System.Drawing.Size(225, 24);
		this.optFieldsUnchanged.TabIndex = 3;
		this.optFieldsUnchanged.Text = "Unchanged";
		this.optFieldsUnchanged.UseVisualStyleBackColor = true;
		//
		// optFieldsLowerCamelCase
		//
		this.optFieldsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
		this.optFieldsLowerCamelCase.Name = "optFieldsLowerCamelCase";
		this.optFieldsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optFieldsLowerCamelCase.TabIndex = 1;
		this.optFieldsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
		this.optFieldsLowerCamelCase.UseVisualStyleBackColor = true;
		//
		// optFieldsSnakeCase
		//
		this.optFieldsSnakeCase.Location = new System.Drawing.Point(12, 62);
		this.optFieldsSnakeCase.Name = "optFieldsSnakeCase";
		this.optFieldsSnakeCase.Size = new System.Drawing.Size(325, 24);
		this.optFieldsSnakeCase.TabIndex = 2;
		this.optFieldsSnakeCase.Text = "Snake case (e.g., snake_case)";
		this.optFieldsSnakeCase.UseVisualStyleBackColor = true;
		//
		// tabLocalConstants
		//
		this.tabLocalConstants.BackColor = System.Drawing.SystemColors.Window;
		this.tabLocalConstants.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabLocalConstants.Controls.Add(this.optLocalConstantsAllCaps);
		this.tabLocalConstants.Controls.Add(this.optLocalConstantsUpperCamelCase);
		this.tabLocalConstants.Controls.Add(this.optLocalConstantsUnchanged);
		this.tabLocalConstants.Controls.Add(this.optLocalConstantsSnakeCase);
		this.tabLocalConstants.Location = new System.Drawing.Point(4, 28);
		this.tabLocalConstants.Name = "tabLocalConstants";
		this.tabLocalConstants.Size = new System.Drawing.Size(551, 183);
		this.tabLocalConstants.TabIndex = 8;
		this.tabLocalConstants.Text = "Local Constants";
		//
		// optLocalConstantsAllCaps
		//
		this.optLocalConstantsAllCaps.Location = new System.Drawing.Point(12, 37);
		this.optLocalConstantsAllCaps.Name = "optLocalConstantsAllCaps";
		this.optLocalConstantsAllCaps.Size = new System.Drawing.Size(300, 24);
		this.optLocalConstantsAllCaps.TabIndex = 1;
		this.optLocalConstantsAllCaps.Text = "All caps (e.g., ALL_CAPS)";
		this.optLocalConstantsAllCaps.UseVisualStyleBackColor = true;
		//
		// optLocalConstantsUpperCamelCase
		//
		this.optLocalConstantsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		this.optLocalConstantsUpperCamelCase.Name = "optLocalConstantsUpperCamelCase";
		this.optLocalConstantsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optLocalConstantsUpperCamelCase.TabIndex = 0;
		this.optLocalConstantsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		this.optLocalConstantsUpperCamelCase.UseVisualStyleBackColor = true;
		//
		// optLocalConstantsUnchanged
		//
		this.optLocalConstantsUnchanged.Location = new System.Drawing.Point(12, 87);
		this.optLocalConstantsUnchanged.Name = "optLocalConstantsUnchanged";
		this.optLocalConstantsUnchanged.Size = new System.Drawing.Size(225, 24);
		this.optLocalConstantsUnchanged.TabIndex = 3;
		this.optLocalConstantsUnchanged.Text = "Unchanged";
		this.optLocalConstantsUnchanged.UseVisualStyleBackColor = true;
		//
		// optLocalConstantsSnakeCase
		//
		this.optLocalConstantsSnakeCase.Location = new System.Drawing.Point(12, 62);
		this.optLocalConstantsSnakeCase.Name = "optLocalConstantsSnakeCase";
		this.optLocalConstantsSnakeCase.Size = new System.Drawing.Size(325, 24);
		this.optLocalConstantsSnakeCase.TabIndex = 2;
		this.optLocalConstantsSnakeCase.Text = "Snake case (e.g., snake_case)";
		this.optLocalConstantsSnakeCase.UseVisualStyleBackColor = true;
		//
		// tabClassConstants
		//
		this.tabClassConstants.BackColor = System.Drawing.SystemColors.Window;
		this.tabClassConstants.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabClassConstants.Controls.Add(this.chkUnderscoreForPrivateClassConstants);
		this.tabClassConstants.Controls.Add(this.optClassConstantsAllCaps);
		this.tabClassConstants.Controls.Add(this.optClassConstantsUpperCamelCase);
		this.tabClassConstants.Controls.Add(this.optClassConstantsUnchanged);
		this.tabClassConstants.Controls.Add(this.optClassConstantsSnakeCase);
		this.tabClassConstants.Location = new System.Drawing.Point(4, 28);
		this.tabClassConstants.Name = "tabClassConstants";
		this.tabClassConstants.Size = new System.Drawing.Size(551, 183);
		this.tabClassConstants.TabIndex = 3;
		this.tabClassConstants.Text = "Class Constants";
		//
		// chkUnderscoreForPrivateClassConstants
		//
		this.chkUnderscoreForPrivateClassConstants.Location = new System.Drawing.Point(12, 121);
		this.chkUnderscoreForPrivateClassConstants.Name = "chkUnderscoreForPrivateClassConstants";
		this.chkUnderscoreForPrivateClassConstants.Size = new System.Drawing.Size(487, 24);
		this.chkUnderscoreForPrivateClassConstants.TabIndex = 4;
		this.chkUnderscoreForPrivateClassConstants.Text = "Use a leading underscore for private class constants";
		this.chkUnderscoreForPrivateClassConstants.UseVisualStyleBackColor = true;
		//
		// optClassConstantsAllCaps
		//
		this.optClassConstantsAllCaps.Location = new System.Drawing.Point(12, 37);
		this.optClassConstantsAllCaps.Name = "optClassConstantsAllCaps";
		this.optClassConstantsAllCaps.Size = new System.Drawing.Size(300, 24);
		this.optClassConstantsAllCaps.TabIndex = 1;
		this.optClassConstantsAllCaps.Text = "All caps (e.g., ALL_CAPS)";
		this.optClassConstantsAllCaps.UseVisualStyleBackColor = true;
		//
		// optClassConstantsUpperCamelCase
		//
		this.optClassConstantsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		this.optClassConstantsUpperCamelCase.Name = "optClassConstantsUpperCamelCase";
		this.optClassConstantsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optClassConstantsUpperCamelCase.TabIndex = 0;
		this.optClassConstantsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		this.optClassConstantsUpperCamelCase.UseVisualStyleBackColor = true;
		//
		// optClassConstantsUnchanged
		//
		this.optClassConstantsUnchanged.Location = new System.Drawing.Point(12, 87);
		this.optClassConstantsUnchanged.Name = "optClassConstantsUnchanged";
		this.optClassConstantsUnchanged.Size = new System.Drawing.Size(225, 24);
		this.optClassConstantsUnchanged.TabIndex = 3;
		this.optClassConstantsUnchanged.Text = "Unchanged";
		this.optClassConstantsUnchanged.UseVisualStyleBackColor = true;
		//
		// optClassConstantsSnakeCase
		//
		this.optClassConstantsSnakeCase.Location = new System.Drawing.Point(12, 62);
		this.optClassConstantsSnakeCase.Name = "optClassConstantsSnakeCase";
		this.optClassConstantsSnakeCase.Size = new System.Drawing.Size(325, 24);
		this.optClassConstantsSnakeCase.TabIndex = 2;
		this.optClassConstantsSnakeCase.Text = "Snake case (e.g., snake_case)";
		this.optClassConstantsSnakeCase.UseVisualStyleBackColor = true;
		//
		// tabEnumValues
		//
		this.tabEnumValues.BackColor = System.Drawing.SystemColors.Window;
		this.tabEnumValues.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabEnumValues.Controls.Add(this.optEnumValuesAllCaps);
		this.tabEnumValues.Controls.Add(this.optEnumValuesUpperCamelCase);
		this.tabEnumValues.Controls.Add(this.optEnumValuesUnchanged);
		this.tabEnumValues.Controls.Add(this.optEnumValuesSnakeCase);
		this.tabEnumValues.Location = new System.Drawing.Point(4, 28);
		this.tabEnumValues.Name = "tabEnumValues";
		this.tabEnumValues.Size = new System.Drawing.Size(551, 183);
		this.tabEnumValues.TabIndex = 4;
		this.tabEnumValues.Text = "Enum Values";
		//
		// optEnumValuesAllCaps
		//
		this.optEnumValuesAllCaps.Location = new System.Drawing.Point(12, 37);
		this.optEnumValuesAllCaps.Name = "optEnumValuesAllCaps";
		this.optEnumValuesAllCaps.Size = new System.Drawing.Size(300, 24);
		this.optEnumValuesAllCaps.TabIndex = 1;
		this.optEnumValuesAllCaps.Text = "All caps (e.g., ALL_CAPS)";
		this.optEnumValuesAllCaps.UseVisualStyleBackColor = true;
		//
		// optEnumValuesUpperCamelCase
		//
		this.optEnumValuesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		this.optEnumValuesUpperCamelCase.Name = "optEnumValuesUpperCamelCase";
		this.optEnumValuesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optEnumValuesUpperCamelCase.TabIndex = 0;
		this.optEnumValuesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		this.optEnumValuesUpperCamelCase.UseVisualStyleBackColor = true;
		//
		// optEnumValuesUnchanged
		//
		this.optEnumValuesUnchanged.Location = new System.Drawing.Point(12, 87);
		this.optEnumValuesUnchanged.Name = "optEnumValuesUnchanged";
		this.optEnumValuesUnchanged.Size = new System.Drawing.Size(225, 24);
		this.optEnumValuesUnchanged.TabIndex = 3;
		this.optEnumValuesUnchanged.Text = "Unchanged";
		this.optEnumValuesUnchanged.UseVisualStyleBackColor = true;
		//
		// optEnumValuesSnakeCase
		//
		this.optEnumValuesSnakeCase.Location = new System.Drawing.Point(12, 62);
		this.optEnumValuesSnakeCase.Name = "optEnumValuesSnakeCase";
		this.optEnumValuesSnakeCase.Size = new System.Drawing.Size(325, 24);
		this.optEnumValuesSnakeCase.TabIndex = 2;
		this.optEnumValuesSnakeCase.Text = "Snake case (e.g., snake_case)";
		this.optEnumValuesSnakeCase.UseVisualStyleBackColor = true;
		//
		// tabTypes
		//
		this.tabTypes.BackColor = System.Drawing.SystemColors.Window;
		this.tabTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabTypes.Controls.Add(this.optTypesUpperCamelCase);
		this.tabTypes.Controls.Add(this.optTypesUnchanged);
		this.tabTypes.Controls.Add(this.optTypesSnakeCase);
		this.tabTypes.Location = new System.Drawing.Point(4, 28);
		this.tabTypes.Name = "tabTypes";
		this.tabTypes.Size = new System.Drawing.Size(551, 183);
		this.tabTypes.TabIndex = 5;
		this.tabTypes.Text = "Types";
		//
		// optTypesUpperCamelCase
		//
		this.optTypesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		this.optTypesUpperCamelCase.Name = "optTypesUpperCamelCase";
		this.optTypesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optTypesUpperCamelCase.TabIndex = 0;
		this.optTypesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		this.optTypesUpperCamelCase.UseVisualStyleBackColor = true;
		//
		// optTypesUnchanged
		//
		this.optTypesUnchanged.Location = new System.Drawing.Point(12, 62);
		this.optTypesUnchanged.Name = "optTypesUnchanged";
		this.optTypesUnchanged.Size = new System.Drawing.Size(225, 24);
		this.optTypesUnchanged.TabIndex = 2;
		this.optTypesUnchanged.Text = "Unchanged";
		this.optTypesUnchanged.UseVisualStyleBackColor = true;
		//
		// optTypesSnakeCase
		//
		this.optTypesSnakeCase.Location = new System.Drawing.Point(12, 37);
		this.optTypesSnakeCase.Name = "optTypesSnakeCase";
		this.optTypesSnakeCase.Size = new System.Drawing.Size(325, 24);
		this.optTypesSnakeCase.TabIndex = 1;
		this.optTypesSnakeCase.Text = "Snake case (e.g., snake_case)";
		this.optTypesSnakeCase.UseVisualStyleBackColor = true;
		//
		// tabNamespaces
		//
		this.tabNamespaces.BackColor = System.Drawing.SystemColors.Window;
		this.tabNamespaces.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tabNamespaces.Controls.Add(this.optNamespacesUpperCamelCase);
		this.tabNamespaces.Controls.Add(this.optNamespacesUnchanged);
		this.tabNamespaces.Controls.Add(this.optNamespacesSnakeCase);
		this.tabNamespaces.Location = new System.Drawing.Point(4, 28);
		this.tabNamespaces.Name = "tabNamespaces";
		this.tabNamespaces.Size = new System.Drawing.Size(551, 183);
		this.tabNamespaces.TabIndex = 6;
		this.tabNamespaces.Text = "Namespaces";
		//
		// optNamespacesUpperCamelCase
		//
		this.optNamespacesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		this.optNamespacesUpperCamelCase.Name = "optNamespacesUpperCamelCase";
		this.optNamespacesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		this.optNamespacesUpperCamelCase.TabIndex = 0;
		this.optNamespacesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		this.optNamespacesUpperCamelCase.UseVisualStyleBackColor = true;
		//
		// optNamespacesUnchanged
		//
		this.optNamespacesUnchanged.Location = new System.Drawing.Point(12, 62);
		this.optNamespacesUnchanged.Name = "optNamespacesUnchanged";
		this.optNamespacesUnchanged.Size = new System.Drawing.Size(225, 24);
		this.optNamespacesUnchanged.TabIndex = 2;
		this.optNamespacesUnchanged.Text = "Unchanged";
		this.optNamespacesUnchanged.UseVisualStyleBackColor = true;
		//
		// optNamespacesSnakeCase
		//
		this.optNamespacesSnakeCase.Location = new System.Drawing.Point(12, 37);
		this.optNamespacesSnakeCase.Name = "optNamespacesSnakeCase";
		this.optNamespacesSnakeCase.Size = new System.Drawing.Size(325, 24);
		this.optNamespacesSnakeCase.TabIndex = 1;
		this.optNamespacesSnakeCase.Text = "Snake case (e.g., snake_case)";
		this.optNamespacesSnakeCase.UseVisualStyleBackColor = true;
		//
		// frmNamingConventions
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(583, 278);
		this.Controls.Add(this.tabMain);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmNamingConventions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.tabMain.ResumeLayout(false);
		this.tabLocals.ResumeLayout(false);
		this.tabMethods.ResumeLayout(false);
		this.tabFields.ResumeLayout(false);
		this.tabLocalConstants.ResumeLayout(false);
		this.tabClassConstants.ResumeLayout(false);
		this.tabEnumValues.ResumeLayout(false);
		this.tabTypes.ResumeLayout(false);
		this.tabNamespaces.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
