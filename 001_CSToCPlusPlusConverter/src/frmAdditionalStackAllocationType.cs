/*
 * Dialog for adding or editing one extra stack-allocation type: a type name plus three flags. The
 * constructor copies the caller's values into the controls, and the caller reads the results back
 * through the read-only properties once the dialog closes. Those properties are filled only when
 * OK passes validation. After Cancel they keep their defaults (null and false), so the caller must
 * check DialogResult first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;


partial class frmAdditionalStackAllocationType : BaseForm {
	/// <summary>
	/// These fields stay unset until cmdOK_Click copies the controls into them; the constructor
	/// arguments go only to the controls.
	/// </summary>
	private string _FullyQualifiedType;
	private bool _VariablesAreReferenceVariablesIfPossible;
	private bool _ParametersAreAlwaysReferenceParameters;
	private bool _ValueParametersAreConst;

	#region Constructor

	public frmAdditionalStackAllocationType(string FullyQualifiedType, bool VariablesAreReferenceVariablesIfPossible, bool ParametersAreAlwaysReferenceParameters, bool ValueParametersAreConst) {

		InitializeComponent();

		// A non-empty name means an existing entry is being edited. The argument must not be null,
		// because Length is read directly.
		if (FullyQualifiedType.Length > 0) {
			Text = "Edit Additional Stack Allocation Type";
		} else {
			Text = "Add Additional Stack Allocation Type";
		}

		chkValueParametersAreConst.Text = Constants.StackAllocation(false);

		txtFullyQualifiedType.Text = FullyQualifiedType;
		txtFullyQualifiedType.SelectionStart = 0;

		chkVariablesAreReferenceVariablesIfPossible.Checked = VariablesAreReferenceVariablesIfPossible;
		chkParametersAreAlwaysReferenceParameters.Checked = ParametersAreAlwaysReferenceParameters;
		chkValueParametersAreConst.Checked = ValueParametersAreConst;
	}

	#endregion

	#region Properties

	public string FullyQualifiedType {
		get { return _FullyQualifiedType; }
	}

	public bool VariablesAreReferenceVariablesIfPossible {
		get { return _VariablesAreReferenceVariablesIfPossible; }
	}

	public bool ParametersAreAlwaysReferenceParameters {
		get { return _ParametersAreAlwaysReferenceParameters; }
	}

	public bool ValueParametersAreConst {
		get { return _ValueParametersAreConst; }
	}

	#endregion

	#region Control Events

	#region OK Button

	/// <summary>
	/// A blank or whitespace-only name shows an error and keeps the dialog open. Otherwise the name
	/// is stored trimmed, so "  A.B " becomes "A.B", and DialogResult OK tells the caller the
	/// properties now hold the edit.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e) {
		if (txtFullyQualifiedType.Text.Trim().Length == 0) {
			DialogHelper.ShowError(this, "Enter a fully qualified type name.");
			txtFullyQualifiedType.Focus();
			return;
		}

		_FullyQualifiedType = txtFullyQualifiedType.Text.Trim();
		_VariablesAreReferenceVariablesIfPossible = chkVariablesAreReferenceVariablesIfPossible.Checked;
		_ParametersAreAlwaysReferenceParameters = chkParametersAreAlwaysReferenceParameters.Checked;
		_ValueParametersAreConst = chkValueParametersAreConst.Checked;

		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	#endregion

	#region Cancel Button

	/// <summary>
	/// The designer gives this button DialogResult Cancel, so the caller sees Cancel and the
	/// properties stay unset.
	/// </summary>
	private void cmdCancel_Click(object sender, EventArgs e) {
		Close();
	}

	#endregion

	#endregion
}
