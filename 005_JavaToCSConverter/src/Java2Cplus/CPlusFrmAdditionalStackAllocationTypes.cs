/*
 * Dialog that edits the list of additional stack allocation types held by CPlusConversionOptions.
 * Each list view row holds the type name followed by three "Yes"/"No" subitems. Add and Edit open
 * CPlusFrmAdditionalStackAllocationType and write its result into a row, and Delete removes the
 * selected row. The OK button clears the options and rebuilds them from every row, so Cancel
 * discards all changes. Column widths are adjusted on load and on resizes after the form is shown,
 * and the form's sizing is saved whenever it closes.
 */
using System.ComponentModel;
using System.Drawing;

namespace Java2Cplus
{
using System;
using System.Windows.Forms;
using ListViewColumnSorter = global::ListViewColumnResizer;

	internal class CPlusFrmAdditionalStackAllocationTypes : Form
	{
		/// <summary>
		/// These values index SubItems, with 0 being the item text. Their order must match the
		/// column order and the order in which subitems are added.
		/// </summary>
		private enum EnumColumns
		{
			FullyQualifiedType,
			ReferenceVariables,
			ReferenceParameters,
			ConstParameters
		}

		private readonly ListViewColumnSorter __ListViewColumnSorter;

		/// <summary>
		/// This flag becomes true only in OnShown. Resizes that happen earlier, including any
		/// caused by loadSizing in the constructor, therefore skip the column adjustment in
		/// OnResize.
		/// </summary>
		private bool __Initialized;

		private IContainer components;
		private Panel _panel1;
		private Button _cmdEdit;
		private ListView _lsvAdditionalStackAllocationTypes;
		private ColumnHeader _colFullyQualifiedType;
		private ColumnHeader _colReferenceVariables;
		private ColumnHeader _colReferenceParameters;
		private ColumnHeader _colConstParameters;
		private Button _cmdDelete;
		private Button _cmdAdd;
		private Button _cmdCancel;
		private Button _cmdOK;

		public CPlusFrmAdditionalStackAllocationTypes()
			: base()
		{
			InitializeComponent();

			Text = "Additional Stack Allocation Types";

			__ListViewColumnSorter = new ListViewColumnSorter(_lsvAdditionalStackAllocationTypes, this);

			FormSizing.loadSizing(this);

			// Index 3 is the ConstParameters column, whose header text is supplied at runtime.
			_lsvAdditionalStackAllocationTypes.Columns[3].Text = CPlusConversionOptions.getConstParametersText(true);

			// Rows are built in EnumColumns order. The list view sorts ascending by name, so the
			// displayed order can differ from the stored order.
			foreach (CPlusConversionStackAllocationTypeItem __StackAllocationTypeItem in CPlusConversionOptions.AdditionalStackAllocationTypes)
			{
				ListViewItem __ListViewItem = new ListViewItem(__StackAllocationTypeItem.FullyQualifiedType);
				__ListViewItem.SubItems.Add(__StackAllocationTypeItem.ReferenceVariablesIfPossible ? "Yes" : "No");
				__ListViewItem.SubItems.Add(__StackAllocationTypeItem.ReferenceParameters ? "Yes" : "No");
				__ListViewItem.SubItems.Add(__StackAllocationTypeItem.ConstParameters ? "Yes" : "No");

				_lsvAdditionalStackAllocationTypes.Items.Add(__ListViewItem);
			}

			_setCommandButtons();
		}

		private void _cmdOK_Click(object sender, EventArgs e)
		{
			// Clearing first means deleted rows disappear from the options and each remaining row
			// is added once.
			CPlusConversionOptions.clearAdditionalStackAllocationTypes();

			for (int i = 0; i < _lsvAdditionalStackAllocationTypes.Items.Count; i++)
			{
				ListViewItem __FullyQualifiedTypeListViewItem = _lsvAdditionalStackAllocationTypes.Items[i];

				String __FullyQualifiedType = __FullyQualifiedTypeListViewItem.Text;
				// Any subitem text other than exactly "Yes" is read as false.
				bool __Options_CPlus_ReferenceVariablesIfPossible = __FullyQualifiedTypeListViewItem.SubItems[(int)EnumColumns.ReferenceVariables].Text == "Yes";
				bool __Options_CPlus_ReferenceParameters = __FullyQualifiedTypeListViewItem.SubItems[(int)EnumColumns.ReferenceParameters].Text == "Yes";
				bool __Options_CPlus_ConstParameters = __FullyQualifiedTypeListViewItem.SubItems[(int)EnumColumns.ConstParameters].Text == "Yes";

				// The flags are passed in the order const, reference parameters, reference
				// variables, which differs from the dialog constructor's order; keep it as
				// written.
				CPlusConversionOptions.addAdditionalStackAllocationType(__FullyQualifiedType, __Options_CPlus_ConstParameters, __Options_CPlus_ReferenceParameters, __Options_CPlus_ReferenceVariablesIfPossible);
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void _cmdCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// MultiSelect is false, so the selected count is 0 or 1. Both buttons are enabled only
		/// when a row is selected.
		/// </summary>
		private void _setCommandButtons()
		{
			_cmdEdit.Enabled = _lsvAdditionalStackAllocationTypes.SelectedItems.Count == 1;
			_cmdDelete.Enabled = _lsvAdditionalStackAllocationTypes.SelectedItems.Count == 1;
		}

		/// <summary>
		/// Setting Cancel after showing the topic stops Windows Forms from entering its
		/// context-help pointer mode.
		/// </summary>
		protected override void OnHelpButtonClicked(CancelEventArgs e)
		{
			base.OnHelpButtonClicked(e);
			HelpUtilities.showHelp("additional-stack-allocation-types");
			e.Cancel = true;
		}

		private void _cmdAdd_Click(object sender, EventArgs e)
		{
			// An empty name makes the child dialog show its Add title, and all flags start false.
			const String __FullyQualifiedType = "";

			const bool __Options_CPlus_ReferenceVariablesIfPossible = false;
			const bool __Options_CPlus_ReferenceParameters = false;
			const bool __Options_CPlus_ConstParameters = false;

			using (CPlusFrmAdditionalStackAllocationType __TargetAdditionalStackAllocationTypeForm = new CPlusFrmAdditionalStackAllocationType(__FullyQualifiedType, __Options_CPlus_ReferenceVariablesIfPossible, __Options_CPlus_ReferenceParameters, __Options_CPlus_ConstParameters))
			{
				if (__TargetAdditionalStackAllocationTypeForm.ShowDialog(this) == DialogResult.OK)
				{
					ListViewItem __ListViewItem = new ListViewItem(__TargetAdditionalStackAllocationTypeForm.FullyQualifiedType);

					__ListViewItem.SubItems.Add(__TargetAdditionalStackAllocationTypeForm.ReferenceVariablesIfPossible ? "Yes" : "No");
					__ListViewItem.SubItems.Add(__TargetAdditionalStackAllocationTypeForm.ReferenceParameters ? "Yes" : "No");
					__ListViewItem.SubItems.Add(__TargetAdditionalStackAllocationTypeForm.ConstParameters ? "Yes" : "No");

					// With ascending sorting, the new row is placed by its name rather than
					// appended at the end.
					_lsvAdditionalStackAllocationTypes.Items.Add(__ListViewItem);

					_setCommandButtons();
				}
			}
		}

		/// <summary>
		/// Shared by the Edit button and double-click. It seeds the child dialog from the selected
		/// row and overwrites that row only when the dialog returns OK.
		/// </summary>
		private void _editSelectedItem()
		{
			if (_lsvAdditionalStackAllocationTypes.SelectedItems.Count == 1)
			{
				ListViewItem __FullyQualifiedItem = _lsvAdditionalStackAllocationTypes.SelectedItems[0];

				String __FullyQualifiedType = __FullyQualifiedItem.Text;
				bool __Options_CPlus_ReferenceVariablesIfPossible = __FullyQualifiedItem.SubItems[(int)EnumColumns.ReferenceVariables].Text == "Yes";
				bool __Options_CPlus_ReferenceParameters = __FullyQualifiedItem.SubItems[(int)EnumColumns.ReferenceParameters].Text == "Yes";
				bool __Options_CPlus_ConstParameters = __FullyQualifiedItem.SubItems[(int)EnumColumns.ConstParameters].Text == "Yes";

				using (CPlusFrmAdditionalStackAllocationType __TargetAdditionalStackAllocationTypeForm = new CPlusFrmAdditionalStackAllocationType(__FullyQualifiedType, __Options_CPlus_ReferenceVariablesIfPossible, __Options_CPlus_ReferenceParameters, __Options_CPlus_ConstParameters))
				{
					if (__TargetAdditionalStackAllocationTypeForm.ShowDialog(this) == DialogResult.OK)
					{
						__FullyQualifiedItem.Text = __TargetAdditionalStackAllocationTypeForm.FullyQualifiedType;
						__FullyQualifiedItem.SubItems[(int)EnumColumns.ReferenceVariables].Text = __TargetAdditionalStackAllocationTypeForm.ReferenceVariablesIfPossible ? "Yes" : "No";
						__FullyQualifiedItem.SubItems[(int)EnumColumns.ReferenceParameters].Text = __TargetAdditionalStackAllocationTypeForm.ReferenceParameters ? "Yes" : "No";
						__FullyQualifiedItem.SubItems[(int)EnumColumns.ConstParameters].Text = __TargetAdditionalStackAllocationTypeForm.ConstParameters ? "Yes" : "No";
					}
				}
			}
		}

		private void _cmdEdit_Click(object sender, EventArgs e)
		{
			_editSelectedItem();
		}

		private void _lsvAdditionalStackAllocationTypes_DoubleClick(object sender, EventArgs e)
		{
			_editSelectedItem();
		}

		private void _lsvAdditionalStackAllocationTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			_setCommandButtons();
		}

		/// <summary>
		/// Removing a row affects only the list view; the options change only when OK is pressed.
		/// </summary>
		private void _cmdDelete_Click(object sender, EventArgs e)
		{
			if (_lsvAdditionalStackAllocationTypes.SelectedItems.Count == 1)
			{
				_lsvAdditionalStackAllocationTypes.SelectedItems[0].Remove();
				_setCommandButtons();
			}
		}

		/// <summary>
		/// Sizing is saved on every close, Cancel included.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			FormSizing.saveSizing(this);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			__Initialized = true;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The null check guards against a resize arriving before the sorter is assigned in the
			// constructor.
			if (__Initialized)
			{
				if (__ListViewColumnSorter != null)
				{
					__ListViewColumnSorter.adjustColumnWidths();
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Load precedes Shown, so this first width adjustment runs while __Initialized is still
		/// false.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (__ListViewColumnSorter != null)
			{
				__ListViewColumnSorter.adjustColumnWidths();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			_cmdCancel = new Button();
			_cmdOK = new Button();
			_panel1 = new Panel();
			_cmdEdit = new Button();
			_lsvAdditionalStackAllocationTypes = new ListView();
			_colFullyQualifiedType = new ColumnHeader();
			_colReferenceVariables = new ColumnHeader();
			_colReferenceParameters = new ColumnHeader();
			_colConstParameters = new ColumnHeader();
			_cmdDelete = new Button();
			_cmdAdd = new Button();
			_panel1.SuspendLayout();
			SuspendLayout();
			//
			// cmdCancel
			//
			_cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_cmdCancel.DialogResult = DialogResult.Cancel;
			_cmdCancel.Location = new Point(859, 371);
			_cmdCancel.Name = "cmdCancel";
			_cmdCancel.Size = new Size(90, 32);
			_cmdCancel.TabIndex = 8;
			_cmdCancel.Text = "Cancel";
			_cmdCancel.UseVisualStyleBackColor = true;
			_cmdCancel.Click += new EventHandler(_cmdCancel_Click);
			//
			// cmdOK
			//
			_cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_cmdOK.Location = new Point(764, 371);
			_cmdOK.Name = "cmdOK";
			_cmdOK.Size = new Size(90, 32);
			_cmdOK.TabIndex = 7;
			_cmdOK.Text = "OK";
			_cmdOK.UseVisualStyleBackColor = true;
			_cmdOK.Click += new EventHandler(_cmdOK_Click);
			//
			// panel1
			//
			_panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_panel1.BackColor = SystemColors.Window;
			_panel1.BorderStyle = BorderStyle.FixedSingle;
			_panel1.Controls.Add(_cmdEdit);
			_panel1.Controls.Add(_lsvAdditionalStackAllocationTypes);
			_panel1.Controls.Add(_cmdDelete);
			_panel1.Controls.Add(_cmdAdd);
			_panel1.Location = new Point(15, 15);
			_panel1.Name = "panel1";
			_panel1.Size = new Size(934, 345);
			_panel1.TabIndex = 0;
			//
			// cmdEdit
			//
			_cmdEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_cmdEdit.Location = new Point(108, 300);
			_cmdEdit.Name = "cmdEdit";
			_cmdEdit.Size = new Size(90, 32);
			_cmdEdit.TabIndex = 7;
			_cmdEdit.Text = "&Edit...";
			_cmdEdit.UseVisualStyleBackColor = true;
			_cmdEdit.Click += new EventHandler(_cmdEdit_Click);
			//
			// lsvAdditionalStackAllocationTypes
			//
			_lsvAdditionalStackAllocationTypes.Activation = ItemActivation.OneClick;
			_lsvAdditionalStackAllocationTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_lsvAdditionalStackAllocationTypes.Columns.AddRange(new ColumnHeader[] { _colFullyQualifiedType, _colReferenceVariables, _colReferenceParameters, _colConstParameters });
			_lsvAdditionalStackAllocationTypes.FullRowSelect = true;
			_lsvAdditionalStackAllocationTypes.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			_lsvAdditionalStackAllocationTypes.HideSelection = false;
			_lsvAdditionalStackAllocationTypes.Location = new Point(12, 12);
			_lsvAdditionalStackAllocationTypes.MultiSelect = false;
			_lsvAdditionalStackAllocationTypes.Name = "lsvAdditionalStackAllocationTypes";
			_lsvAdditionalStackAllocationTypes.ShowItemToolTips = true;
			_lsvAdditionalStackAllocationTypes.Size = new Size(907, 282);
			_lsvAdditionalStackAllocationTypes.Sorting = SortOrder.Ascending;
			_lsvAdditionalStackAllocationTypes.TabIndex = 5;
			_lsvAdditionalStackAllocationTypes.UseCompatibleStateImageBehavior = false;
			_lsvAdditionalStackAllocationTypes.View = View.Details;
			_lsvAdditionalStackAllocationTypes.SelectedIndexChanged += new EventHandler(_lsvAdditionalStackAllocationTypes_SelectedIndexChanged);
			_lsvAdditionalStackAllocationTypes.DoubleClick += new EventHandler(_lsvAdditionalStackAllocationTypes_DoubleClick);
			//
			// colFullyQualifiedType
			//
			_colFullyQualifiedType.Text = "Fully Qualified Type";
			_colFullyQualifiedType.Width = 200;
			//
			// colReferenceVariables
			//
			_colReferenceVariables.Text = "Variables are References, if Possible";
			_colReferenceVariables.TextAlign = HorizontalAlignment.Center;
			_colReferenceVariables.Width = 240;
			//
			// colReferenceParameters
			//
			_colReferenceParameters.Text = "Parameters are Reference Parameters";
			_colReferenceParameters.TextAlign = HorizontalAlignment.Center;
			_colReferenceParameters.Width = 250;
			//
			// colConstParameters
			//
			_colConstParameters.Text = "Parameters are 'const'";
			_colConstParameters.TextAlign = HorizontalAlignment.Center;
			_colConstParameters.Width = 210;
			//
			// cmdDelete
			//
			_cmdDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_cmdDelete.Location = new Point(204, 300);
			_cmdDelete.Name = "cmdDelete";
			_cmdDelete.Size = new Size(90, 32);
			_cmdDelete.TabIndex = 8;
			_cmdDelete.Text = "&Delete";
			_cmdDelete.UseVisualStyleBackColor = true;
			_cmdDelete.Click += new EventHandler(_cmdDelete_Click);
			//
			// cmdAdd
			//
			_cmdAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_cmdAdd.Location = new Point(12, 300);
			_cmdAdd.Name = "cmdAdd";
			_cmdAdd.Size = new Size(90, 32);
			_cmdAdd.TabIndex = 6;
			_cmdAdd.Text = "&Add...";
			_cmdAdd.UseVisualStyleBackColor = true;
			_cmdAdd.Click += new EventHandler(_cmdAdd_Click);
			//
			// frmCPlusTargetAdditionalStackAllocationTypes
			//
			AcceptButton = _cmdOK;
			AutoScaleDimensions = new SizeF(120f, 120f);
			AutoScaleMode = AutoScaleMode.Dpi;
			BackColor = SystemColors.Control;
			CancelButton = _cmdCancel;
			ClientSize = new Size(964, 417);
			Controls.Add(_panel1);
			Controls.Add(_cmdCancel);
			Controls.Add(_cmdOK);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(500, 300);
			Name = "frmCPlusTargetAdditionalStackAllocationTypes";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "<set at runtime>";
			_panel1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
