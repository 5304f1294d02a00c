/*
 * Shows a modal dialog in which the user picks a casing convention for each of nine identifier
 * kinds, and writes those picks to the shared static NamingConventionSettings. The constructor
 * builds the controls, copies each current setting into the matching radio button or check box,
 * and can open a given tab first. Settings change only when OK is clicked. cmdOK_Click reads every
 * group back into NamingConventionSettings and returns DialogResult.OK, while Cancel and Esc leave
 * the settings untouched. The help button opens a help topic instead of the usual context-help
 * mode.
 */
namespace CSharpToCPlusPlus;
internal class frmNamingConventions : BaseForm
{
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.TabControl tabMain;

	private System.Windows.Forms.TabPage tabLocals;

	private System.Windows.Forms.RadioButton optLocalsUpperCamelCase;

	private System.Windows.Forms.RadioButton optLocalsUnchanged;

	private System.Windows.Forms.RadioButton optLocalsLowerCamelCase;

	private System.Windows.Forms.RadioButton optLocalsSnakeCase;

	private System.Windows.Forms.TabPage tabMethods;

	private System.Windows.Forms.RadioButton optMethodsUnchanged;

	private System.Windows.Forms.RadioButton optMethodsLowerCamelCase;

	private System.Windows.Forms.RadioButton optMethodsSnakeCase;

	private System.Windows.Forms.TabPage tabPrivateFields;

	private System.Windows.Forms.TabPage tabClassConstants;

	private System.Windows.Forms.TabPage tabEnumValues;

	private System.Windows.Forms.TabPage tabTypes;

	private System.Windows.Forms.TabPage tabNamespaces;

	private System.Windows.Forms.RadioButton optMethodsUpperCamelCase;

	private System.Windows.Forms.RadioButton optClassConstantsUpperCamelCase;

	private System.Windows.Forms.RadioButton optClassConstantsUnchanged;

	private System.Windows.Forms.RadioButton optClassConstantsSnakeCase;

	private System.Windows.Forms.RadioButton optEnumValuesUpperCamelCase;

	private System.Windows.Forms.RadioButton optEnumValuesUnchanged;

	private System.Windows.Forms.RadioButton optEnumValuesSnakeCase;

	private System.Windows.Forms.RadioButton optClassConstantsAllCaps;

	private System.Windows.Forms.RadioButton optEnumValuesAllCaps;

	private System.Windows.Forms.RadioButton optTypesUpperCamelCase;

	private System.Windows.Forms.RadioButton optTypesUnchanged;

	private System.Windows.Forms.RadioButton optTypesSnakeCase;

	private System.Windows.Forms.RadioButton optNamespacesUpperCamelCase;

	private System.Windows.Forms.RadioButton optNamespacesUnchanged;

	private System.Windows.Forms.RadioButton optNamespacesSnakeCase;

	private System.Windows.Forms.CheckBox chkUnderscoreForPrivateFields;

	private System.Windows.Forms.RadioButton optPrivateFieldsUpperCamelCase;

	private System.Windows.Forms.RadioButton optPrivateFieldsUnchanged;

	private System.Windows.Forms.RadioButton optPrivateFieldsLowerCamelCase;

	private System.Windows.Forms.RadioButton optPrivateFieldsSnakeCase;

	private System.Windows.Forms.TabPage tabNonPrivateFields;

	private System.Windows.Forms.RadioButton optFieldsUpperCamelCase;

	private System.Windows.Forms.RadioButton optFieldsUnchanged;

	private System.Windows.Forms.RadioButton optFieldsLowerCamelCase;

	private System.Windows.Forms.RadioButton optFieldsSnakeCase;

	private System.Windows.Forms.CheckBox chkUnderscoreForNonPrivateFields;

	private System.Windows.Forms.Button cmdCancel;

	private System.Windows.Forms.Button cmdOK;

	private System.Windows.Forms.CheckBox chkApplyToExternalMethods;

	private System.Windows.Forms.TabPage tabLocalConstants;

	private System.Windows.Forms.RadioButton optLocalConstantsAllCaps;

	private System.Windows.Forms.RadioButton optLocalConstantsUpperCamelCase;

	private System.Windows.Forms.RadioButton optLocalConstantsUnchanged;

	private System.Windows.Forms.RadioButton optLocalConstantsSnakeCase;

	/// <summary>
	/// initialTabIndex is a position in tabMain's page list, and -1 or lower keeps the first page.
	/// Each switch checks one radio button per group. Because every group sits in its own tab page,
	/// checking one button clears the others in that group.
	/// </summary>
	public frmNamingConventions(int initialTabIndex)
	{
		InitializeComponent();
		// This is set after InitializeComponent, which assigns only a placeholder title, so it
		// must stay below that call.
		Text = "Naming Conventions";
		// Any value without its own case, including None, falls to Unchanged. For example, a
		// stored Locals value of AllCaps shows as Unchanged and is saved back as None if OK is
		// then pressed.
		switch (NamingConventionSettings.Locals)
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
		// The box is hidden unconditionally, so it never appears whatever the Methods choice.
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
		// The underscore flag is stored separately from the casing choice and is loaded whichever
		// convention is selected.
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
		// Constants and enum values offer AllCaps in place of LowerCamelCase, so a stored
		// LowerCamelCase here shows as Unchanged.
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
		// Types and Namespaces have only three options, so a stored AllCaps or LowerCamelCase
		// shows as Unchanged and would be saved as None on OK.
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
		switch (NamingConventionSettings.Namespaces)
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
		// SelectedIndex counts pages in the order InitializeComponent adds them to tabMain: 0
		// Locals, 1 Methods, 2 Private Fields, 3 Non-Private Fields, 4 Local Constants, 5 Class
		// Constants, 6 Enum Values, 7 Types, 8 Namespaces. The pages' own TabIndex values are not
		// used; Non-Private Fields, for example, has TabIndex 7 but sits at position 3.
		if (initialTabIndex > -1)
		{
			tabMain.SelectedIndex = initialTabIndex;
		}
	}

	private void optMethodsUnchanged_CheckedChanged(object sender, System.EventArgs e)
	{
		chkApplyToExternalMethods.Enabled = !optMethodsUnchanged.Checked;
	}

	/// <summary>
	/// The base call first raises HelpButtonClicked for any subscribers. Setting Cancel afterwards
	/// stops the form from switching to the question-mark context-help cursor, so only the help
	/// topic is shown.
	/// </summary>
	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		HelpLauncher.ShowTopic("naming-conventions");
		e.Cancel = true;
	}

	/// <summary>
	/// Each group is tested in a fixed order, and the final else writes None. So both the Unchanged
	/// button and a group with no button checked save None. Values go straight into the shared
	/// settings one group at a time, and the underscore flags are copied as they stand.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		if (optLocalsSnakeCase.Checked)
		{
			NamingConventionSettings.Locals = NamingConvention.SnakeCase;
		}
		else if (optLocalsLowerCamelCase.Checked)
		{
			NamingConventionSettings.Locals = NamingConvention.LowerCamelCase;
		}
		else if (optLocalsUpperCamelCase.Checked)
		{
			NamingConventionSettings.Locals = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.Locals = NamingConvention.None;
		}
		if (optMethodsSnakeCase.Checked)
		{
			NamingConventionSettings.Methods = NamingConvention.SnakeCase;
		}
		else if (optMethodsLowerCamelCase.Checked)
		{
			NamingConventionSettings.Methods = NamingConvention.LowerCamelCase;
		}
		else if (optMethodsUpperCamelCase.Checked)
		{
			NamingConventionSettings.Methods = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.Methods = NamingConvention.None;
		}
		if (optFieldsSnakeCase.Checked)
		{
			NamingConventionSettings.NonPrivateFields = NamingConvention.SnakeCase;
		}
		else if (optFieldsLowerCamelCase.Checked)
		{
			NamingConventionSettings.NonPrivateFields = NamingConvention.LowerCamelCase;
		}
		else if (optFieldsUpperCamelCase.Checked)
		{
			NamingConventionSettings.NonPrivateFields = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.NonPrivateFields = NamingConvention.None;
		}
		NamingConventionSettings.UnderscoreForNonPrivateFields = chkUnderscoreForNonPrivateFields.Checked;
		if (optPrivateFieldsSnakeCase.Checked)
		{
			NamingConventionSettings.PrivateFields = NamingConvention.SnakeCase;
		}
		else if (optPrivateFieldsLowerCamelCase.Checked)
		{
			NamingConventionSettings.PrivateFields = NamingConvention.LowerCamelCase;
		}
		else if (optPrivateFieldsUpperCamelCase.Checked)
		{
			NamingConventionSettings.PrivateFields = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.PrivateFields = NamingConvention.None;
		}
		NamingConventionSettings.UnderscoreForPrivateFields = chkUnderscoreForPrivateFields.Checked;
		if (optClassConstantsSnakeCase.Checked)
		{
			NamingConventionSettings.ClassConstants = NamingConvention.SnakeCase;
		}
		else if (optClassConstantsAllCaps.Checked)
		{
			NamingConventionSettings.ClassConstants = NamingConvention.AllCaps;
		}
		else if (optClassConstantsUpperCamelCase.Checked)
		{
			NamingConventionSettings.ClassConstants = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.ClassConstants = NamingConvention.None;
		}
		if (optLocalConstantsSnakeCase.Checked)
		{
			NamingConventionSettings.LocalConstants = NamingConvention.SnakeCase;
		}
		else if (optLocalConstantsAllCaps.Checked)
		{
			NamingConventionSettings.LocalConstants = NamingConvention.AllCaps;
		}
		else if (optLocalConstantsUpperCamelCase.Checked)
		{
			NamingConventionSettings.LocalConstants = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.LocalConstants = NamingConvention.None;
		}
		if (optEnumValuesSnakeCase.Checked)
		{
			NamingConventionSettings.EnumValues = NamingConvention.SnakeCase;
		}
		else if (optEnumValuesAllCaps.Checked)
		{
			NamingConventionSettings.EnumValues = NamingConvention.AllCaps;
		}
		else if (optEnumValuesUpperCamelCase.Checked)
		{
			NamingConventionSettings.EnumValues = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.EnumValues = NamingConvention.None;
		}
		if (optTypesSnakeCase.Checked)
		{
			NamingConventionSettings.Types = NamingConvention.SnakeCase;
		}
		else if (optTypesUpperCamelCase.Checked)
		{
			NamingConventionSettings.Types = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.Types = NamingConvention.None;
		}
		if (optNamespacesSnakeCase.Checked)
		{
			NamingConventionSettings.Namespaces = NamingConvention.SnakeCase;
		}
		else if (optNamespacesUpperCamelCase.Checked)
		{
			NamingConventionSettings.Namespaces = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingConventionSettings.Namespaces = NamingConvention.None;
		}
		// Setting DialogResult lets a caller of ShowDialog tell OK apart from Cancel. Close then
		// ends the modal loop.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	/// <summary>
	/// cmdCancel carries DialogResult.Cancel from InitializeComponent, so the caller sees Cancel
	/// and NamingConventionSettings keeps its earlier values.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// The components container is disposed only on an explicit Dispose and only if one exists. The
	/// base call then disposes the form and its child controls.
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
	/// Each page is suspended from layout while its controls are added and is resumed at the end.
	/// Within a page, the radio buttons run top to bottom by TabIndex with Unchanged last, and
	/// Method and field pages add a check box below them. AcceptButton and CancelButton make Enter
	/// and Esc act as OK and Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		tabMain = new System.Windows.Forms.TabControl();
		tabLocals = new System.Windows.Forms.TabPage();
		optLocalsUpperCamelCase = new System.Windows.Forms.RadioButton();
		optLocalsUnchanged = new System.Windows.Forms.RadioButton();
		optLocalsLowerCamelCase = new System.Windows.Forms.RadioButton();
		optLocalsSnakeCase = new System.Windows.Forms.RadioButton();
		tabMethods = new System.Windows.Forms.TabPage();
		chkApplyToExternalMethods = new System.Windows.Forms.CheckBox();
		optMethodsUpperCamelCase = new System.Windows.Forms.RadioButton();
		optMethodsUnchanged = new System.Windows.Forms.RadioButton();
		optMethodsLowerCamelCase = new System.Windows.Forms.RadioButton();
		optMethodsSnakeCase = new System.Windows.Forms.RadioButton();
		tabPrivateFields = new System.Windows.Forms.TabPage();
		chkUnderscoreForPrivateFields = new System.Windows.Forms.CheckBox();
		optPrivateFieldsUpperCamelCase = new System.Windows.Forms.RadioButton();
		optPrivateFieldsUnchanged = new System.Windows.Forms.RadioButton();
		optPrivateFieldsLowerCamelCase = new System.Windows.Forms.RadioButton();
		optPrivateFieldsSnakeCase = new System.Windows.Forms.RadioButton();
		tabNonPrivateFields = new System.Windows.Forms.TabPage();
		chkUnderscoreForNonPrivateFields = new System.Windows.Forms.CheckBox();
		optFieldsUpperCamelCase = new System.Windows.Forms.RadioButton();
		optFieldsUnchanged = new System.Windows.Forms.RadioButton();
		optFieldsLowerCamelCase = new System.Windows.Forms.RadioButton();
		optFieldsSnakeCase = new System.Windows.Forms.RadioButton();
		tabLocalConstants = new System.Windows.Forms.TabPage();
		optLocalConstantsAllCaps = new System.Windows.Forms.RadioButton();
		optLocalConstantsUpperCamelCase = new System.Windows.Forms.RadioButton();
		optLocalConstantsUnchanged = new System.Windows.Forms.RadioButton();
		optLocalConstantsSnakeCase = new System.Windows.Forms.RadioButton();
		tabClassConstants = new System.Windows.Forms.TabPage();
		optClassConstantsAllCaps = new System.Windows.Forms.RadioButton();
		optClassConstantsUpperCamelCase = new System.Windows.Forms.RadioButton();
		optClassConstantsUnchanged = new System.Windows.Forms.RadioButton();
		optClassConstantsSnakeCase = new System.Windows.Forms.RadioButton();
		tabEnumValues = new System.Windows.Forms.TabPage();
		optEnumValuesAllCaps = new System.Windows.Forms.RadioButton();
		optEnumValuesUpperCamelCase = new System.Windows.Forms.RadioButton();
		optEnumValuesUnchanged = new System.Windows.Forms.RadioButton();
		optEnumValuesSnakeCase = new System.Windows.Forms.RadioButton();
		tabTypes = new System.Windows.Forms.TabPage();
		optTypesUpperCamelCase = new System.Windows.Forms.RadioButton();
		optTypesUnchanged = new System.Windows.Forms.RadioButton();
		optTypesSnakeCase = new System.Windows.Forms.RadioButton();
		tabNamespaces = new System.Windows.Forms.TabPage();
		optNamespacesUpperCamelCase = new System.Windows.Forms.RadioButton();
		optNamespacesUnchanged = new System.Windows.Forms.RadioButton();
		optNamespacesSnakeCase = new System.Windows.Forms.RadioButton();
		tabMain.SuspendLayout();
		tabLocals.SuspendLayout();
		tabMethods.SuspendLayout();
		tabPrivateFields.SuspendLayout();
		tabNonPrivateFields.SuspendLayout();
		tabLocalConstants.SuspendLayout();
		tabClassConstants.SuspendLayout();
		tabEnumValues.SuspendLayout();
		tabTypes.SuspendLayout();
		tabNamespaces.SuspendLayout();
		SuspendLayout();
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(467, 209);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 12;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += cmdCancel_Click;
		cmdOK.Location = new System.Drawing.Point(362, 209);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 11;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += cmdOK_Click;
		tabMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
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
		tabLocals.BackColor = System.Drawing.SystemColors.Window;
		tabLocals.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabLocals.Controls.Add(optLocalsUpperCamelCase);
		tabLocals.Controls.Add(optLocalsUnchanged);
		tabLocals.Controls.Add(optLocalsLowerCamelCase);
		tabLocals.Controls.Add(optLocalsSnakeCase);
		tabLocals.Location = new System.Drawing.Point(4, 32);
		tabLocals.Name = "tabLocals";
		tabLocals.Padding = new System.Windows.Forms.Padding(3);
		tabLocals.Size = new System.Drawing.Size(551, 154);
		tabLocals.TabIndex = 0;
		tabLocals.Text = "Locals && Parameters";
		optLocalsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optLocalsUpperCamelCase.Name = "optLocalsUpperCamelCase";
		optLocalsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optLocalsUpperCamelCase.TabIndex = 0;
		optLocalsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optLocalsUpperCamelCase.UseVisualStyleBackColor = true;
		optLocalsUnchanged.Location = new System.Drawing.Point(12, 87);
		optLocalsUnchanged.Name = "optLocalsUnchanged";
		optLocalsUnchanged.Size = new System.Drawing.Size(225, 24);
		optLocalsUnchanged.TabIndex = 3;
		optLocalsUnchanged.Text = "Unchanged";
		optLocalsUnchanged.UseVisualStyleBackColor = true;
		optLocalsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
		optLocalsLowerCamelCase.Name = "optLocalsLowerCamelCase";
		optLocalsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
		optLocalsLowerCamelCase.TabIndex = 1;
		optLocalsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
		optLocalsLowerCamelCase.UseVisualStyleBackColor = true;
		optLocalsSnakeCase.Location = new System.Drawing.Point(12, 62);
		optLocalsSnakeCase.Name = "optLocalsSnakeCase";
		optLocalsSnakeCase.Size = new System.Drawing.Size(325, 24);
		optLocalsSnakeCase.TabIndex = 2;
		optLocalsSnakeCase.Text = "Snake case (e.g., snake_case)";
		optLocalsSnakeCase.UseVisualStyleBackColor = true;
		tabMethods.BackColor = System.Drawing.SystemColors.Window;
		tabMethods.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabMethods.Controls.Add(chkApplyToExternalMethods);
		tabMethods.Controls.Add(optMethodsUpperCamelCase);
		tabMethods.Controls.Add(optMethodsUnchanged);
		tabMethods.Controls.Add(optMethodsLowerCamelCase);
		tabMethods.Controls.Add(optMethodsSnakeCase);
		tabMethods.Location = new System.Drawing.Point(4, 32);
		tabMethods.Name = "tabMethods";
		tabMethods.Padding = new System.Windows.Forms.Padding(3);
		tabMethods.Size = new System.Drawing.Size(551, 154);
		tabMethods.TabIndex = 1;
		tabMethods.Text = "Methods";
		chkApplyToExternalMethods.Location = new System.Drawing.Point(12, 118);
		chkApplyToExternalMethods.Name = "chkApplyToExternalMethods";
		chkApplyToExternalMethods.Size = new System.Drawing.Size(329, 24);
		chkApplyToExternalMethods.TabIndex = 4;
		chkApplyToExternalMethods.Text = "Apply to external methods";
		chkApplyToExternalMethods.UseVisualStyleBackColor = true;
		optMethodsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optMethodsUpperCamelCase.Name = "optMethodsUpperCamelCase";
		optMethodsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optMethodsUpperCamelCase.TabIndex = 0;
		optMethodsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optMethodsUpperCamelCase.UseVisualStyleBackColor = true;
		optMethodsUnchanged.Location = new System.Drawing.Point(12, 87);
		optMethodsUnchanged.Name = "optMethodsUnchanged";
		optMethodsUnchanged.Size = new System.Drawing.Size(225, 24);
		optMethodsUnchanged.TabIndex = 3;
		optMethodsUnchanged.Text = "Unchanged";
		optMethodsUnchanged.UseVisualStyleBackColor = true;
		optMethodsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
		optMethodsLowerCamelCase.Name = "optMethodsLowerCamelCase";
		optMethodsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
		optMethodsLowerCamelCase.TabIndex = 1;
		optMethodsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
		optMethodsLowerCamelCase.UseVisualStyleBackColor = true;
		optMethodsSnakeCase.Location = new System.Drawing.Point(12, 62);
		optMethodsSnakeCase.Name = "optMethodsSnakeCase";
		optMethodsSnakeCase.Size = new System.Drawing.Size(325, 24);
		optMethodsSnakeCase.TabIndex = 2;
		optMethodsSnakeCase.Text = "Snake case (e.g., snake_case)";
		optMethodsSnakeCase.UseVisualStyleBackColor = true;
		tabPrivateFields.BackColor = System.Drawing.SystemColors.Window;
		tabPrivateFields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabPrivateFields.Controls.Add(chkUnderscoreForPrivateFields);
		tabPrivateFields.Controls.Add(optPrivateFieldsUpperCamelCase);
		tabPrivateFields.Controls.Add(optPrivateFieldsUnchanged);
		tabPrivateFields.Controls.Add(optPrivateFieldsLowerCamelCase);
		tabPrivateFields.Controls.Add(optPrivateFieldsSnakeCase);
		tabPrivateFields.Location = new System.Drawing.Point(4, 32);
		tabPrivateFields.Name = "tabPrivateFields";
		tabPrivateFields.Size = new System.Drawing.Size(551, 154);
		tabPrivateFields.TabIndex = 2;
		tabPrivateFields.Text = "Private Fields";
		chkUnderscoreForPrivateFields.Location = new System.Drawing.Point(12, 118);
		chkUnderscoreForPrivateFields.Name = "chkUnderscoreForPrivateFields";
		chkUnderscoreForPrivateFields.Size = new System.Drawing.Size(329, 24);
		chkUnderscoreForPrivateFields.TabIndex = 4;
		chkUnderscoreForPrivateFields.Text = "Use a leading underscore";
		chkUnderscoreForPrivateFields.UseVisualStyleBackColor = true;
		optPrivateFieldsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optPrivateFieldsUpperCamelCase.Name = "optPrivateFieldsUpperCamelCase";
		optPrivateFieldsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optPrivateFieldsUpperCamelCase.TabIndex = 0;
		optPrivateFieldsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optPrivateFieldsUpperCamelCase.UseVisualStyleBackColor = true;
		optPrivateFieldsUnchanged.Location = new System.Drawing.Point(12, 87);
		optPrivateFieldsUnchanged.Name = "optPrivateFieldsUnchanged";
		optPrivateFieldsUnchanged.Size = new System.Drawing.Size(225, 24);
		optPrivateFieldsUnchanged.TabIndex = 3;
		optPrivateFieldsUnchanged.Text = "Unchanged";
		optPrivateFieldsUnchanged.UseVisualStyleBackColor = true;
		optPrivateFieldsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
		optPrivateFieldsLowerCamelCase.Name = "optPrivateFieldsLowerCamelCase";
		optPrivateFieldsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
		optPrivateFieldsLowerCamelCase.TabIndex = 1;
		optPrivateFieldsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
		optPrivateFieldsLowerCamelCase.UseVisualStyleBackColor = true;
		optPrivateFieldsSnakeCase.Location = new System.Drawing.Point(12, 62);
		optPrivateFieldsSnakeCase.Name = "optPrivateFieldsSnakeCase";
		optPrivateFieldsSnakeCase.Size = new System.Drawing.Size(325, 24);
		optPrivateFieldsSnakeCase.TabIndex = 2;
		optPrivateFieldsSnakeCase.Text = "Snake case (e.g., snake_case)";
		optPrivateFieldsSnakeCase.UseVisualStyleBackColor = true;
		tabNonPrivateFields.BackColor = System.Drawing.SystemColors.Window;
		tabNonPrivateFields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabNonPrivateFields.Controls.Add(chkUnderscoreForNonPrivateFields);
		tabNonPrivateFields.Controls.Add(optFieldsUpperCamelCase);
		tabNonPrivateFields.Controls.Add(optFieldsUnchanged);
		tabNonPrivateFields.Controls.Add(optFieldsLowerCamelCase);
		tabNonPrivateFields.Controls.Add(optFieldsSnakeCase);
		tabNonPrivateFields.Location = new System.Drawing.Point(4, 32);
		tabNonPrivateFields.Name = "tabNonPrivateFields";
		tabNonPrivateFields.Size = new System.Drawing.Size(551, 154);
		tabNonPrivateFields.TabIndex = 7;
		tabNonPrivateFields.Text = "Non-Private Fields";
		chkUnderscoreForNonPrivateFields.Location = new System.Drawing.Point(12, 118);
		chkUnderscoreForNonPrivateFields.Name = "chkUnderscoreForNonPrivateFields";
		chkUnderscoreForNonPrivateFields.Size = new System.Drawing.Size(329, 24);
		chkUnderscoreForNonPrivateFields.TabIndex = 4;
		chkUnderscoreForNonPrivateFields.Text = "Use a leading underscore";
		chkUnderscoreForNonPrivateFields.UseVisualStyleBackColor = true;
		optFieldsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optFieldsUpperCamelCase.Name = "optFieldsUpperCamelCase";
		optFieldsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optFieldsUpperCamelCase.TabIndex = 0;
		optFieldsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optFieldsUpperCamelCase.UseVisualStyleBackColor = true;
		optFieldsUnchanged.Location = new System.Drawing.Point(12, 87);
		optFieldsUnchanged.Name = "optFieldsUnchanged";
		optFieldsUnchanged.Size = new System.Drawing.Size(225, 24);
		optFieldsUnchanged.TabIndex = 3;
		optFieldsUnchanged.Text = "Unchanged";
		optFieldsUnchanged.UseVisualStyleBackColor = true;
		optFieldsLowerCamelCase.Location = new System.Drawing.Point(12, 37);
		optFieldsLowerCamelCase.Name = "optFieldsLowerCamelCase";
		optFieldsLowerCamelCase.Size = new System.Drawing.Size(443, 24);
		optFieldsLowerCamelCase.TabIndex = 1;
		optFieldsLowerCamelCase.Text = "Lower camel case (e.g., lowerCamelCase)";
		optFieldsLowerCamelCase.UseVisualStyleBackColor = true;
		optFieldsSnakeCase.Location = new System.Drawing.Point(12, 62);
		optFieldsSnakeCase.Name = "optFieldsSnakeCase";
		optFieldsSnakeCase.Size = new System.Drawing.Size(325, 24);
		optFieldsSnakeCase.TabIndex = 2;
		optFieldsSnakeCase.Text = "Snake case (e.g., snake_case)";
		optFieldsSnakeCase.UseVisualStyleBackColor = true;
		tabLocalConstants.BackColor = System.Drawing.SystemColors.Window;
		tabLocalConstants.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabLocalConstants.Controls.Add(optLocalConstantsAllCaps);
		tabLocalConstants.Controls.Add(optLocalConstantsUpperCamelCase);
		tabLocalConstants.Controls.Add(optLocalConstantsUnchanged);
		tabLocalConstants.Controls.Add(optLocalConstantsSnakeCase);
		tabLocalConstants.Location = new System.Drawing.Point(4, 32);
		tabLocalConstants.Name = "tabLocalConstants";
		tabLocalConstants.Size = new System.Drawing.Size(551, 154);
		tabLocalConstants.TabIndex = 8;
		tabLocalConstants.Text = "Local Constants";
		optLocalConstantsAllCaps.Location = new System.Drawing.Point(12, 37);
		optLocalConstantsAllCaps.Name = "optLocalConstantsAllCaps";
		optLocalConstantsAllCaps.Size = new System.Drawing.Size(300, 24);
		optLocalConstantsAllCaps.TabIndex = 1;
		optLocalConstantsAllCaps.Text = "All caps (e.g., ALL_CAPS)";
		optLocalConstantsAllCaps.UseVisualStyleBackColor = true;
		optLocalConstantsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optLocalConstantsUpperCamelCase.Name = "optLocalConstantsUpperCamelCase";
		optLocalConstantsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optLocalConstantsUpperCamelCase.TabIndex = 0;
		optLocalConstantsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optLocalConstantsUpperCamelCase.UseVisualStyleBackColor = true;
		optLocalConstantsUnchanged.Location = new System.Drawing.Point(12, 87);
		optLocalConstantsUnchanged.Name = "optLocalConstantsUnchanged";
		optLocalConstantsUnchanged.Size = new System.Drawing.Size(225, 24);
		optLocalConstantsUnchanged.TabIndex = 3;
		optLocalConstantsUnchanged.Text = "Unchanged";
		optLocalConstantsUnchanged.UseVisualStyleBackColor = true;
		optLocalConstantsSnakeCase.Location = new System.Drawing.Point(12, 62);
		optLocalConstantsSnakeCase.Name = "optLocalConstantsSnakeCase";
		optLocalConstantsSnakeCase.Size = new System.Drawing.Size(325, 24);
		optLocalConstantsSnakeCase.TabIndex = 2;
		optLocalConstantsSnakeCase.Text = "Snake case (e.g., snake_case)";
		optLocalConstantsSnakeCase.UseVisualStyleBackColor = true;
		tabClassConstants.BackColor = System.Drawing.SystemColors.Window;
		tabClassConstants.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabClassConstants.Controls.Add(optClassConstantsAllCaps);
		tabClassConstants.Controls.Add(optClassConstantsUpperCamelCase);
		tabClassConstants.Controls.Add(optClassConstantsUnchanged);
		tabClassConstants.Controls.Add(optClassConstantsSnakeCase);
		tabClassConstants.Location = new System.Drawing.Point(4, 32);
		tabClassConstants.Name = "tabClassConstants";
		tabClassConstants.Size = new System.Drawing.Size(551, 154);
		tabClassConstants.TabIndex = 3;
		tabClassConstants.Text = "Class Constants";
		optClassConstantsAllCaps.Location = new System.Drawing.Point(12, 37);
		optClassConstantsAllCaps.Name = "optClassConstantsAllCaps";
		optClassConstantsAllCaps.Size = new System.Drawing.Size(300, 24);
		optClassConstantsAllCaps.TabIndex = 1;
		optClassConstantsAllCaps.Text = "All caps (e.g., ALL_CAPS)";
		optClassConstantsAllCaps.UseVisualStyleBackColor = true;
		optClassConstantsUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optClassConstantsUpperCamelCase.Name = "optClassConstantsUpperCamelCase";
		optClassConstantsUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optClassConstantsUpperCamelCase.TabIndex = 0;
		optClassConstantsUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optClassConstantsUpperCamelCase.UseVisualStyleBackColor = true;
		optClassConstantsUnchanged.Location = new System.Drawing.Point(12, 87);
		optClassConstantsUnchanged.Name = "optClassConstantsUnchanged";
		optClassConstantsUnchanged.Size = new System.Drawing.Size(225, 24);
		optClassConstantsUnchanged.TabIndex = 3;
		optClassConstantsUnchanged.Text = "Unchanged";
		optClassConstantsUnchanged.UseVisualStyleBackColor = true;
		optClassConstantsSnakeCase.Location = new System.Drawing.Point(12, 62);
		optClassConstantsSnakeCase.Name = "optClassConstantsSnakeCase";
		optClassConstantsSnakeCase.Size = new System.Drawing.Size(325, 24);
		optClassConstantsSnakeCase.TabIndex = 2;
		optClassConstantsSnakeCase.Text = "Snake case (e.g., snake_case)";
		optClassConstantsSnakeCase.UseVisualStyleBackColor = true;
		tabEnumValues.BackColor = System.Drawing.SystemColors.Window;
		tabEnumValues.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabEnumValues.Controls.Add(optEnumValuesAllCaps);
		tabEnumValues.Controls.Add(optEnumValuesUpperCamelCase);
		tabEnumValues.Controls.Add(optEnumValuesUnchanged);
		tabEnumValues.Controls.Add(optEnumValuesSnakeCase);
		tabEnumValues.Location = new System.Drawing.Point(4, 32);
		tabEnumValues.Name = "tabEnumValues";
		tabEnumValues.Size = new System.Drawing.Size(551, 154);
		tabEnumValues.TabIndex = 4;
		tabEnumValues.Text = "Enum Values";
		optEnumValuesAllCaps.Location = new System.Drawing.Point(12, 37);
		optEnumValuesAllCaps.Name = "optEnumValuesAllCaps";
		optEnumValuesAllCaps.Size = new System.Drawing.Size(300, 24);
		optEnumValuesAllCaps.TabIndex = 1;
		optEnumValuesAllCaps.Text = "All caps (e.g., ALL_CAPS)";
		optEnumValuesAllCaps.UseVisualStyleBackColor = true;
		optEnumValuesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optEnumValuesUpperCamelCase.Name = "optEnumValuesUpperCamelCase";
		optEnumValuesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optEnumValuesUpperCamelCase.TabIndex = 0;
		optEnumValuesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optEnumValuesUpperCamelCase.UseVisualStyleBackColor = true;
		optEnumValuesUnchanged.Location = new System.Drawing.Point(12, 87);
		optEnumValuesUnchanged.Name = "optEnumValuesUnchanged";
		optEnumValuesUnchanged.Size = new System.Drawing.Size(225, 24);
		optEnumValuesUnchanged.TabIndex = 3;
		optEnumValuesUnchanged.Text = "Unchanged";
		optEnumValuesUnchanged.UseVisualStyleBackColor = true;
		optEnumValuesSnakeCase.Location = new System.Drawing.Point(12, 62);
		optEnumValuesSnakeCase.Name = "optEnumValuesSnakeCase";
		optEnumValuesSnakeCase.Size = new System.Drawing.Size(325, 24);
		optEnumValuesSnakeCase.TabIndex = 2;
		optEnumValuesSnakeCase.Text = "Snake case (e.g., snake_case)";
		optEnumValuesSnakeCase.UseVisualStyleBackColor = true;
		tabTypes.BackColor = System.Drawing.SystemColors.Window;
		tabTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabTypes.Controls.Add(optTypesUpperCamelCase);
		tabTypes.Controls.Add(optTypesUnchanged);
		tabTypes.Controls.Add(optTypesSnakeCase);
		tabTypes.Location = new System.Drawing.Point(4, 32);
		tabTypes.Name = "tabTypes";
		tabTypes.Size = new System.Drawing.Size(551, 154);
		tabTypes.TabIndex = 5;
		tabTypes.Text = "Types";
		optTypesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optTypesUpperCamelCase.Name = "optTypesUpperCamelCase";
		optTypesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optTypesUpperCamelCase.TabIndex = 0;
		optTypesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optTypesUpperCamelCase.UseVisualStyleBackColor = true;
		optTypesUnchanged.Location = new System.Drawing.Point(12, 62);
		optTypesUnchanged.Name = "optTypesUnchanged";
		optTypesUnchanged.Size = new System.Drawing.Size(225, 24);
		optTypesUnchanged.TabIndex = 2;
		optTypesUnchanged.Text = "Unchanged";
		optTypesUnchanged.UseVisualStyleBackColor = true;
		optTypesSnakeCase.Location = new System.Drawing.Point(12, 37);
		optTypesSnakeCase.Name = "optTypesSnakeCase";
		optTypesSnakeCase.Size = new System.Drawing.Size(325, 24);
		optTypesSnakeCase.TabIndex = 1;
		optTypesSnakeCase.Text = "Snake case (e.g., snake_case)";
		optTypesSnakeCase.UseVisualStyleBackColor = true;
		tabNamespaces.BackColor = System.Drawing.SystemColors.Window;
		tabNamespaces.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		tabNamespaces.Controls.Add(optNamespacesUpperCamelCase);
		tabNamespaces.Controls.Add(optNamespacesUnchanged);
		tabNamespaces.Controls.Add(optNamespacesSnakeCase);
		tabNamespaces.Location = new System.Drawing.Point(4, 32);
		tabNamespaces.Name = "tabNamespaces";
		tabNamespaces.Size = new System.Drawing.Size(551, 154);
		tabNamespaces.TabIndex = 6;
		tabNamespaces.Text = "Namespaces";
		optNamespacesUpperCamelCase.Location = new System.Drawing.Point(12, 12);
		optNamespacesUpperCamelCase.Name = "optNamespacesUpperCamelCase";
		optNamespacesUpperCamelCase.Size = new System.Drawing.Size(443, 24);
		optNamespacesUpperCamelCase.TabIndex = 0;
		optNamespacesUpperCamelCase.Text = "Upper camel case (e.g., UpperCamelCase)";
		optNamespacesUpperCamelCase.UseVisualStyleBackColor = true;
		optNamespacesUnchanged.Location = new System.Drawing.Point(12, 62);
		optNamespacesUnchanged.Name = "optNamespacesUnchanged";
		optNamespacesUnchanged.Size = new System.Drawing.Size(225, 24);
		optNamespacesUnchanged.TabIndex = 2;
		optNamespacesUnchanged.Text = "Unchanged";
		optNamespacesUnchanged.UseVisualStyleBackColor = true;
		optNamespacesSnakeCase.Location = new System.Drawing.Point(12, 37);
		optNamespacesSnakeCase.Name = "optNamespacesSnakeCase";
		optNamespacesSnakeCase.Size = new System.Drawing.Size(325, 24);
		optNamespacesSnakeCase.TabIndex = 1;
		optNamespacesSnakeCase.Text = "Snake case (e.g., snake_case)";
		optNamespacesSnakeCase.UseVisualStyleBackColor = true;
		AcceptButton = cmdOK;
		base.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		BackColor = System.Drawing.SystemColors.Control;
		CancelButton = cmdCancel;
		base.ClientSize = new System.Drawing.Size(583, 253);
		base.Controls.Add(tabMain);
		base.Controls.Add(cmdCancel);
		base.Controls.Add(cmdOK);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		base.HelpButton = true;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "frmNamingConventions";
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		tabMain.ResumeLayout(false);
		tabLocals.ResumeLayout(false);
		tabMethods.ResumeLayout(false);
		tabPrivateFields.ResumeLayout(false);
		tabNonPrivateFields.ResumeLayout(false);
		tabLocalConstants.ResumeLayout(false);
		tabClassConstants.ResumeLayout(false);
		tabEnumValues.ResumeLayout(false);
		tabTypes.ResumeLayout(false);
		tabNamespaces.ResumeLayout(false);
		ResumeLayout(false);
	}
}
