/*
 * Shows the property conversion settings. The constructor loads them from Options.Current and
 * NamingHelper, and only OK stores them back. The three naming radio buttons map to
 * NamingConvention values, and any other stored convention is shown as lower camel case. The
 * radios' CheckedChanged handlers decide whether the underscore checkbox can be used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal partial class frmPropertyConversion : BaseForm
{
	public frmPropertyConversion()
	{
		InitializeComponent();

		this.Text = "Property Conversion Options";

		chkConstGetters.Checked = Options.Current.AddConstQualifierToMembersThatDonotModifyTheirClass;
		chkDeclspecProperties.Checked = Options.Current.MarkPropertiesWithDeclspec;
		chkAutomaticPropertiesToFields.Checked = Options.Current.ConvertAutomaticPropertiesToFields;
		chkAdjustSyntaxOfAssemblyPropertyReferences.Checked = Options.Current.AdjustUsageOfAutomaticPropertiesFromOtherAssemblies;

		// Setting a radio's Checked raises its CheckedChanged event, so this switch also sets the
		// initial Enabled state of chkAddUnderscore.
		switch (NamingHelper.Convention)
		{
			case NamingConvention.LowerCamelCase:
				optMethodsLowerCamelCase.Checked = true;
				break;
			case NamingConvention.UpperCamelCase:
				optMethodsUpperCamelCase.Checked = true;
				break;
			case NamingConvention.SnakeCase:
				optMethodsSnakeCase.Checked = true;
				break;
			default:
				optMethodsLowerCamelCase.Checked = true;
				break;
		}

		chkAddUnderscore.Checked = NamingHelper.AddUnderscore;
	}

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);

		HelpLauncher.ShowHelp("property-conversion-options");

		e.Cancel = true;
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		Options.Current.AddConstQualifierToMembersThatDonotModifyTheirClass = chkConstGetters.Checked;
		Options.Current.MarkPropertiesWithDeclspec = chkDeclspecProperties.Checked;
		Options.Current.ConvertAutomaticPropertiesToFields = chkAutomaticPropertiesToFields.Checked;
		Options.Current.AdjustUsageOfAutomaticPropertiesFromOtherAssemblies = chkAdjustSyntaxOfAssemblyPropertyReferences.Checked;

		// The constructor always checks one radio, so the final else stands for snake case.
		if (optMethodsLowerCamelCase.Checked)
		{
			NamingHelper.Convention = NamingConvention.LowerCamelCase;
		}
		else if (optMethodsUpperCamelCase.Checked)
		{
			NamingHelper.Convention = NamingConvention.UpperCamelCase;
		}
		else
		{
			NamingHelper.Convention = NamingConvention.SnakeCase;
		}

		// The checkbox value is saved even while the checkbox is disabled.
		NamingHelper.AddUnderscore = chkAddUnderscore.Checked;

		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// A radio raises CheckedChanged both when it becomes checked and when it becomes unchecked, so
	/// whichever handler runs last sets Enabled. When snake case is selected, its own handler and
	/// the handler of the radio being unchecked both set it to false.
	/// </summary>
	private void optMethodsLowerCamelCase_CheckedChanged(object sender, EventArgs e)
	{
		chkAddUnderscore.Enabled = optMethodsLowerCamelCase.Checked;
	}

	private void optMethodsUpperCamelCase_CheckedChanged(object sender, EventArgs e)
	{
		chkAddUnderscore.Enabled = optMethodsUpperCamelCase.Checked;
	}

	private void optMethodsSnakeCase_CheckedChanged(object sender, EventArgs e)
	{
		chkAddUnderscore.Enabled = !optMethodsSnakeCase.Checked;
	}
}
