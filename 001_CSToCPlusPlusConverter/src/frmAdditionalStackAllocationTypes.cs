/*
 * Lets the user view and change the extra stack-allocation types kept in
 * AdditionalStackAllocationTypes. The constructor copies each stored entry into a list view row,
 * showing the three flags as "Yes" or "No" text. Add, Edit and Delete then change only those rows,
 * using frmAdditionalStackAllocationType to collect each entry's values. Only OK writes back: it
 * clears the store and rebuilds it from the rows, reading a flag as true when its cell reads
 * "Yes", so Cancel leaves the store as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal partial class frmAdditionalStackAllocationTypes : BaseForm
{
	/// <summary>
	/// Attached to the list view in the constructor. Its edit control width is refreshed in OnLoad
	/// and, once the form is shown, in OnResize.
	/// </summary>
	private InplaceEditor _inplaceEditor;
	/// <summary>
	/// Set in OnShown, so that OnResize leaves the editor alone for any resize that happens before
	/// the form first appears.
	/// </summary>
	private bool _formOpened = false;

	private enum Column
	{
		FullyQualifiedType = 0,
		VariablesAreRefIfPossible = 1,
		ParametersAreRefParameters = 2,
		ParametersAreConst = 3
	}
	public frmAdditionalStackAllocationTypes()
	{
		InitializeComponent();

		this.Text = "Additional Stack Allocation Types";

		cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		cmdEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		lsvAdditionalStackAllocationTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		cmdDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

		_inplaceEditor = new InplaceEditor(lsvAdditionalStackAllocationTypes, this);

		FormCursor.SetForm(this);

		// Replaces the designer caption of the fourth column with the text returned by
		// FormHelper.ConvertReferenceArrowSymbols.
		lsvAdditionalStackAllocationTypes.Columns[3].Text = FormHelper.ConvertReferenceArrowSymbols(true);

		// Subitems must stay in the order VariablesAreRefIfPossible, ParametersAreRefParameters,
		// ParametersAreConst, because cmdOK_Click and EditParameter read subitems 1 to 3 in that
		// order.
		foreach (StackAllocationTypeInfo additionalType in AdditionalStackAllocationTypes.List)
		{
			ListViewItem lsvItem = new ListViewItem(additionalType.FullyQualifiedType);
			lsvItem.SubItems.Add(additionalType.VariablesAreRefIfPossible ? "Yes" : "No");
			lsvItem.SubItems.Add(additionalType.ParametersAreRefParameters ? "Yes" : "No");
			lsvItem.SubItems.Add(additionalType.ParametersAreConst ? "Yes" : "No");

			lsvAdditionalStackAllocationTypes.Items.Add(lsvItem);
		}

		// No row is selected yet, so Edit and Delete start out disabled.
		SetButtonStates();
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		// The store is rebuilt from scratch, so rows deleted in this dialog drop out of it.
		// Entries are added in the list view's ascending sort by type text.
		AdditionalStackAllocationTypes.Clear();

		for (int i = 0; i < lsvAdditionalStackAllocationTypes.Items.Count; i++)
		{
			ListViewItem lsvItem = (ListViewItem)lsvAdditionalStackAllocationTypes.Items[i];
			string fullyQualifiedType = lsvItem.Text;
			bool variablesAreRefIfPossible = lsvItem.SubItems[1].Text == "Yes";
			bool parametersAreRefParameters = lsvItem.SubItems[2].Text == "Yes";
			bool parametersAreConst = lsvItem.SubItems[3].Text == "Yes";

			// Add takes the flags in a different order from the columns: const first, then
			// reference parameters, then reference variables.
			AdditionalStackAllocationTypes.Add(fullyQualifiedType, parametersAreConst, parametersAreRefParameters, variablesAreRefIfPossible);
		}

		DialogResult = DialogResult.OK;
		Close();
	}

	/// <summary>
	/// The designer gives cmdCancel DialogResult.Cancel, so the dialog reports Cancel and nothing
	/// is written back.
	/// </summary>
	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Edit and Delete act on exactly one row. MultiSelect is off, so the count is either 0 or 1.
	/// </summary>
	private void SetButtonStates()
	{
		cmdEdit.Enabled = lsvAdditionalStackAllocationTypes.SelectedItems.Count == 1;
		cmdDelete.Enabled = lsvAdditionalStackAllocationTypes.SelectedItems.Count == 1;
	}

	protected override void OnHelpButtonClicked(CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);

		HelpLauncher.ShowHelp("additional-stack-allocation-types");

		// Setting Cancel keeps the form from entering its built-in help-cursor mode once the help
		// page has opened.
		e.Cancel = true;
	}

	private void cmdAdd_Click(object sender, EventArgs e)
	{
		// A new entry starts with an empty type and all three flags off.
		string fullyQualifiedType = "";

		bool variablesAreRefIfPossible = false;
		bool parametersAreRefParameters = false;
		bool parametersAreConst = false;

		using (frmAdditionalStackAllocationType dialog = new frmAdditionalStackAllocationType(fullyQualifiedType, variablesAreRefIfPossible, parametersAreRefParameters, parametersAreConst))
		{
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				ListViewItem lsvItem = new ListViewItem(dialog.FullyQualifiedType);
				lsvItem.SubItems.Add(dialog.VariablesAreRefIfPossible ? "Yes" : "No");
				lsvItem.SubItems.Add(dialog.ParametersAreRefParameters ? "Yes" : "No");
				lsvItem.SubItems.Add(dialog.ParametersAreConst ? "Yes" : "No");

				lsvAdditionalStackAllocationTypes.Items.Add(lsvItem);

				SetButtonStates();
			}
		}
	}

	/// <summary>
	/// Used by both the Edit button and a double-click on a row. It builds the dialog's starting
	/// values from the selected row's text and writes the results back into that same row. If the
	/// dialog is cancelled, the row stays unchanged.
	/// </summary>
	private void EditParameter()
	{
		if (lsvAdditionalStackAllocationTypes.SelectedItems.Count == 1)
		{
			ListViewItem item = lsvAdditionalStackAllocationTypes.SelectedItems[0];

			string fullyQualifiedType = item.Text;
			bool variablesAreRefIfPossible = item.SubItems[1].Text == "Yes";
			bool parametersAreRefParameters = item.SubItems[2].Text == "Yes";
			bool parametersAreConst = item.SubItems[3].Text == "Yes";

			using (frmAdditionalStackAllocationType dialog = new frmAdditionalStackAllocationType(fullyQualifiedType, variablesAreRefIfPossible, parametersAreRefParameters, parametersAreConst))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					item.Text = dialog.FullyQualifiedType;
					item.SubItems[1].Text = dialog.VariablesAreRefIfPossible ? "Yes" : "No";
					item.SubItems[2].Text = dialog.ParametersAreRefParameters ? "Yes" : "No";
					item.SubItems[3].Text = dialog.ParametersAreConst ? "Yes" : "No";
				}
			}
		}
	}

	private void cmdEdit_Click(object sender, EventArgs e)
	{
		EditParameter();
	}

	private void lsvAdditionalStackAllocationTypes_DoubleClick(object sender, EventArgs e)
	{
		EditParameter();
	}

	private void lsvAdditionalStackAllocationTypes_SelectedIndexChanged(object sender, EventArgs e)
	{
		SetButtonStates();
	}

	private void cmdDelete_Click(object sender, EventArgs e)
	{
		if (lsvAdditionalStackAllocationTypes.SelectedItems.Count == 1)
		{
			// Removing the row leaves nothing selected, so the call below disables Edit and Delete
			// again.
			lsvAdditionalStackAllocationTypes.SelectedItems[0].Remove();
			SetButtonStates();
		}
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);
		// Undoes the FormCursor.SetForm call that the constructor made.
		FormCursor.ClearForm(this);
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);

		_formOpened = true;
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);

		if (_formOpened)
		{
			if (_inplaceEditor != null)
				_inplaceEditor.SetEditControlWidth();

			// Also redraw the form's display in case the elements are in new positions.
			this.Invalidate();
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		if (_inplaceEditor != null)
			_inplaceEditor.SetEditControlWidth();
	}

}
