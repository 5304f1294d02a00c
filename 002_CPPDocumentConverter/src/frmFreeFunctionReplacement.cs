/*
 * A modal dialog to create or edit one rule that turns a C++ library free function call into a
 * method or property call. One constructor starts a blank rule; the other fills the controls from
 * an existing rule and disables the function name box. Both hide the property options when
 * App.TargetSupportsProperties is false. The radio buttons switch between instance-only and
 * static-only inputs. cmdOK_Click validates the inputs and looks for a duplicate in the shared
 * list, which it only reads; then it builds the result exposed by Replacement and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal partial class frmFreeFunctionReplacement : Form
{
	/// <summary>
	/// Only the first constructor sets this, so for an edit the duplicate check runs only when the
	/// key fields changed.
	/// </summary>
	private readonly bool isNew;
	/// <summary>
	/// These three values are the edited rule's key, compared against the controls in cmdOK_Click.
	/// </summary>
	private readonly string originalFunctionName = "";
	private readonly string originalFunctionNamespace = "";
	private readonly int originalMinimumArguments;
	private readonly List<FreeFunctionReplacement> existingReplacements = new List<FreeFunctionReplacement>();
	/// <summary>
	/// Stays null unless cmdOK_Click passes every check, so callers should read Replacement only
	/// after DialogResult.OK.
	/// </summary>
	private FreeFunctionReplacement replacement;

	public frmFreeFunctionReplacement(List<FreeFunctionReplacement> replacements)
	{
		InitializeComponent();
		existingReplacements = replacements;
		isNew = true;
		// The designer checks Instance method by default, so the static-only inputs start disabled
		// to match.
		EnableInstanceOptions();
		if (!App.TargetSupportsProperties)
		{
			HidePropertyOptions();
		}
	}

	public frmFreeFunctionReplacement(FreeFunctionReplacement existing, List<FreeFunctionReplacement> replacements)
	{
		InitializeComponent();
		existingReplacements = replacements;
		originalFunctionName = existing.FunctionName;
		originalFunctionNamespace = existing.FunctionNamespace;
		originalMinimumArguments = existing.MinimumArguments;

		if (existing.ToInstanceMember)
		{
			EnableInstanceOptions();
		}
		else
		{
			EnableStaticOptions();
		}

		// The name can't change during an edit, but the namespace and minimum count still can, so
		// the duplicate check may still run.
		txtFunctionToReplace.Enabled = false;
		txtFunctionToReplace.Text = existing.FunctionName;
		txtFunctionNamespace.Text = existing.FunctionNamespace;
		// Minimum is set first because its ValueChanged handler may raise the maximum; the next
		// line then writes the stored maximum. Both values must lie in the 0 to 20 range, or
		// NumericUpDown throws.
		numMinNumberArgs.Value = existing.MinimumArguments;
		numMaxNumberArgs.Value = existing.MaximumArguments;
		// Exactly one of these four is true; setting it raises its CheckedChanged handler, which
		// re-applies the enabled state chosen above.
		optInstanceMethod.Checked = existing.ToInstanceMember && existing.IsMethod;
		optInstanceProperty.Checked = existing.ToInstanceMember && !existing.IsMethod;
		optStaticMethod.Checked = !existing.ToInstanceMember && existing.IsMethod;
		optStaticProperty.Checked = !existing.ToInstanceMember && !existing.IsMethod;
		txtReplacementMethod.Text = existing.ReplacementName;

		if (existing.ToInstanceMember)
		{
			// The position control accepts 1 to 20; a static rule leaves it at its default of 1.
			numArgBecomingInstance.Value = existing.InstanceArgumentPosition;
		}
		else
		{
			txtStaticMemberClass.Text = existing.StaticMemberClass;
		}
		if (!App.TargetSupportsProperties)
		{
			HidePropertyOptions();
		}
	}

	public FreeFunctionReplacement Replacement
	{
		get
		{
			return replacement;
		}
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		// Each failed check shows a message, focuses the control at fault and returns, leaving the
		// dialog open and replacement unset.
		int minArgs = Convert.ToInt32(numMinNumberArgs.Value), maxArgs = Convert.ToInt32(numMaxNumberArgs.Value);
		if (maxArgs < minArgs)
		{
			MessageDialog.Show(this, "The maximum number of arguments must be greater than or equal to the minimum number of arguments.");
			numMinNumberArgs.Focus();
			return;
		}
		if (txtFunctionToReplace.Text.Trim().Length == 0)
		{
			MessageDialog.Show(this, "Enter the name of the C++ free function to replace.");
			txtFunctionToReplace.Focus();
			return;
		}

		// The check runs for new rules and for edits that change the name, namespace or minimum
		// argument count, so an edited rule's own entry is never matched against itself.
		if (isNew || txtFunctionToReplace.Text.Trim() != originalFunctionName || txtFunctionNamespace.Text.Trim() != originalFunctionNamespace || minArgs != originalMinimumArguments)
		{
			foreach (FreeFunctionReplacement existing in existingReplacements)
			{
				// Matching is exact and case-sensitive on trimmed text. For example, changing an
				// edited rule's minimum to 2 is rejected if another rule has the same name and
				// namespace with minimum 2.
				if (existing.FunctionName == txtFunctionToReplace.Text.Trim() && existing.FunctionNamespace == txtFunctionNamespace.Text.Trim() && existing.MinimumArguments == minArgs)
				{
					if (existing.FunctionNamespace.Length > 0)
					{
						MessageDialog.Show(this, "A replacement for " + existing.FunctionNamespace + "::" + txtFunctionToReplace.Text.Trim() + " with " + minArgs.ToString() + " " + (minArgs == 1 ? "argument" : "arguments") + " already exists.");
					}
					else
					{
						MessageDialog.Show(this, "A replacement for " + txtFunctionToReplace.Text.Trim() + " with " + minArgs.ToString() + " " + (minArgs == 1 ? "argument" : "arguments") + " already exists.");
					}
					txtFunctionToReplace.Focus();
					return;
				}
			}
		}

		if (txtReplacementMethod.Text.Trim().Length == 0)
		{
			MessageDialog.Show(this, "Enter the name of the method replacing the C++ free function.");
			txtReplacementMethod.Focus();
			return;
		}

		if (optStaticMethod.Checked || optStaticProperty.Checked)
		{
			// A static property takes no arguments, so the minimum must be zero.
			if (minArgs > 0 && optStaticProperty.Checked)
			{
				MessageDialog.Show(this, "The number of arguments must be zero to convert to a static property.");
				numMinNumberArgs.Focus();
				return;
			}

			if (txtStaticMemberClass.Text.Trim().Length == 0)
			{
				MessageDialog.Show(this, "Enter the name of the class containing the static member " + txtReplacementMethod.Text.Trim() + ".");
				txtStaticMemberClass.Focus();
				return;
			}
		}

		if (optInstanceMethod.Checked || optInstanceProperty.Checked)
		{
			// An instance method needs at least one argument to become the instance.
			if (minArgs == 0 && optInstanceMethod.Checked)
			{
				MessageDialog.Show(this, "The number of arguments must be greater than zero to convert to an instance method.");
				numMinNumberArgs.Focus();
				return;
			}
			// An instance property needs a minimum and maximum of exactly 1.
			if ((minArgs != 1 || maxArgs != 1) && optInstanceProperty.Checked)
			{
				MessageDialog.Show(this, "There must be exactly one expected argument in order to convert to an instance property.");
				numMinNumberArgs.Focus();
				return;
			}
			// Positions are 1-based: with a minimum of 2, positions 1 and 2 pass and 3 is
			// rejected.
			if (Convert.ToInt32(numArgBecomingInstance.Value) > minArgs)
			{
				MessageDialog.Show(this, "The position of the argument becoming the instance variable must be less than or equal to the minimum number of expected arguments.");
				numArgBecomingInstance.Focus();
				return;
			}
		}

		// Both the class name and the instance position are always passed, though only one
		// applies. Either instance option sets ToInstanceMember, and either method option sets
		// IsMethod.
		replacement = new FreeFunctionReplacement(txtFunctionToReplace.Text.Trim(), txtFunctionNamespace.Text.Trim(), Convert.ToInt32(numMinNumberArgs.Value), Convert.ToInt32(numMaxNumberArgs.Value), optInstanceMethod.Checked || optInstanceProperty.Checked, optInstanceMethod.Checked || optStaticMethod.Checked, txtReplacementMethod.Text.Trim(), txtStaticMemberClass.Text.Trim(), Convert.ToInt32(numArgBecomingInstance.Value));
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		// The designer gives cmdCancel DialogResult.Cancel, so the caller sees Cancel and
		// replacement stays null.
		Close();
	}

	private void HidePropertyOptions()
	{
		optInstanceProperty.Visible = false;
		optStaticProperty.Visible = false;
		lblReplacementMember.Text = "New method name";
		lblStaticMemberClassName.Text = "Static method class name";
		// With both buttons 24 pixels high, (24 + 24) * 1.2 = 57.6, truncated to 57.
		int offset = (int)((optStaticProperty.Height + optInstanceProperty.Height) * 1.2);
		// Every control below the hidden buttons, the panel and the form move up or shrink by the
		// same amount, closing the gap.
		lblReplacementMember.Top -= offset;
		txtReplacementMethod.Top -= offset;
		lblStaticMemberClassName.Top -= offset;
		txtStaticMemberClass.Top -= offset;
		lblPosition.Top -= offset;
		numArgBecomingInstance.Top -= offset;
		cmdCancel.Top -= offset;
		cmdOK.Top -= offset;
		panel1.Height -= offset;
		Height -= offset;
	}

	private void optInstanceMethod_CheckedChanged(object sender, EventArgs e)
	{
		if (optInstanceMethod.Checked)
		{
			EnableInstanceOptions();
		}
	}

	private void optStaticMethod_CheckedChanged(object sender, EventArgs e)
	{
		if (optStaticMethod.Checked)
		{
			EnableStaticOptions();
		}
	}

	private void optInstanceProperty_CheckedChanged(object sender, EventArgs e)
	{
		if (optInstanceProperty.Checked)
		{
			EnableInstanceOptions();
		}
	}

	private void optStaticProperty_CheckedChanged(object sender, EventArgs e)
	{
		if (optStaticProperty.Checked)
		{
			EnableStaticOptions();
		}
	}

	private void EnableInstanceOptions()
	{
		txtStaticMemberClass.Enabled = false;
		lblStaticMemberClassName.Enabled = false;
		lblPosition.Enabled = true;
		numArgBecomingInstance.Enabled = true;
	}

	private void EnableStaticOptions()
	{
		txtStaticMemberClass.Enabled = true;
		lblStaticMemberClassName.Enabled = true;
		lblPosition.Enabled = false;
		numArgBecomingInstance.Enabled = false;
	}

	private void numMinNumberArgs_ValueChanged(object sender, EventArgs e)
	{
		// Raising the minimum lifts the maximum with it, but lowering it leaves the maximum alone;
		// cmdOK_Click still rejects a maximum below the minimum.
		if (numMinNumberArgs.Value > numMaxNumberArgs.Value)
		{
			numMaxNumberArgs.Value = numMinNumberArgs.Value;
		}
	}
}
