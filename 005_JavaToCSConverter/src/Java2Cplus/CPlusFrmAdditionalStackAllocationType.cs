/*
 * Dialog for adding or editing one additional stack allocation type, which is a type name plus
 * three flags. The constructor fills the controls from its arguments. The OK handler rejects a
 * blank name, then copies the trimmed name and the checkbox states into private fields and closes
 * with DialogResult.OK. The read-only properties return those fields, so a caller should read them
 * only after ShowDialog returns OK.
 */
using System.ComponentModel;
using System.Drawing;

namespace Java2Cplus
{
using System;
using System.Windows.Forms;

	internal class CPlusFrmAdditionalStackAllocationType : Form
	{
		/// <summary>
		/// The OK handler is the only writer of these fields, so after a Cancel they still hold
		/// their defaults of null and false.
		/// </summary>
		private String _mFullyQualifiedType;
		private bool _mReferenceVariables;
		private bool _mReferenceParameters;
		private bool _mConstParameters;

		private IContainer components;
		private Panel _panel1;
		private CheckBox _chkVariablesAreReferenceVariablesIfPossible;
		private CheckBox _chkParametersAreAlwaysReferenceParameters;
		private CheckBox _chkValueParametersAreConst;
		private TextBox _txtFullyQualifiedType;
		private Label _lblFullyQualifiedType;
		private Button _cmdCancel;
		private Button _cmdOK;

		public CPlusFrmAdditionalStackAllocationType(String fullyQualifiedType, bool referenceVariablesIfPossible, bool referenceParameters, bool constParameters)
			: base()
		{
			InitializeComponent();

			// A non-empty name means an existing entry is being edited, so the title says Edit; an
			// empty name gives the Add title.
			if (fullyQualifiedType.Length > 0)
			{
				Text = "Edit Additional Stack Allocation Type";
			}
			else
			{
				Text = "Add Additional Stack Allocation Type";
			}

			// The label text is fetched from the conversion options with false, while the list
			// dialog asks for its column header with true.
			_chkValueParametersAreConst.Text = CPlusConversionOptions.getConstParametersText(false);

			_txtFullyQualifiedType.Text = fullyQualifiedType;
			_txtFullyQualifiedType.SelectionStart = 0;

			_chkVariablesAreReferenceVariablesIfPossible.Checked = referenceVariablesIfPossible;
			_chkParametersAreAlwaysReferenceParameters.Checked = referenceParameters;
			_chkValueParametersAreConst.Checked = constParameters;
		}

		public String FullyQualifiedType
		{
			get
			{
				return _mFullyQualifiedType;
			}
		}

		public bool ReferenceVariablesIfPossible
		{
			get
			{
				return _mReferenceVariables;
			}
		}

		public bool ReferenceParameters
		{
			get
			{
				return _mReferenceParameters;
			}
		}

		public bool ConstParameters
		{
			get
			{
				return _mConstParameters;
			}
		}

		private void _cmdOK_Click(object sender, EventArgs e)
		{
			// A name of only whitespace counts as empty. The dialog stays open and focus returns
			// to the text box.
			if (_txtFullyQualifiedType.Text.Trim().Length == 0)
			{
				MessageUtilities.showRequiredText(this, "Enter a fully qualified type name.");
				_txtFullyQualifiedType.Focus();

				return;
			}

			_mFullyQualifiedType = _txtFullyQualifiedType.Text.Trim();
			_mReferenceVariables = _chkVariablesAreReferenceVariablesIfPossible.Checked;
			_mReferenceParameters = _chkParametersAreAlwaysReferenceParameters.Checked;
			_mConstParameters = _chkValueParametersAreConst.Checked;

			// ShowDialog returns this value, and callers test it before reading the properties.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The button's DialogResult is Cancel, so ShowDialog reports Cancel and the fields are
		/// never written.
		/// </summary>
		private void _cmdCancel_Click(object sender, EventArgs e)
		{
			Close();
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
			_chkVariablesAreReferenceVariablesIfPossible = new CheckBox();
			_chkParametersAreAlwaysReferenceParameters = new CheckBox();
			_chkValueParametersAreConst = new CheckBox();
			_txtFullyQualifiedType = new TextBox();
			_lblFullyQualifiedType = new Label();
			_panel1.SuspendLayout();
			SuspendLayout();
			//
			// cmdCancel
			//
			_cmdCancel.DialogResult = DialogResult.Cancel;
			_cmdCancel.Location = new Point(342, 190);
			_cmdCancel.Name = "cmdCancel";
			_cmdCancel.Size = new Size(90, 32);
			_cmdCancel.TabIndex = 7;
			_cmdCancel.Text = "Cancel";
			_cmdCancel.UseVisualStyleBackColor = true;
			_cmdCancel.Click += new EventHandler(_cmdCancel_Click);
			//
			// cmdOK
			//
			_cmdOK.Location = new Point(247, 190);
			_cmdOK.Name = "cmdOK";
			_cmdOK.Size = new Size(90, 32);
			_cmdOK.TabIndex = 6;
			_cmdOK.Text = "OK";
			_cmdOK.UseVisualStyleBackColor = true;
			_cmdOK.Click += new EventHandler(_cmdOK_Click);
			//
			// panel1
			//
			_panel1.BackColor = SystemColors.Window;
			_panel1.BorderStyle = BorderStyle.FixedSingle;
			_panel1.Controls.Add(_chkVariablesAreReferenceVariablesIfPossible);
			_panel1.Controls.Add(_chkParametersAreAlwaysReferenceParameters);
			_panel1.Controls.Add(_chkValueParametersAreConst);
			_panel1.Controls.Add(_txtFullyQualifiedType);
			_panel1.Controls.Add(_lblFullyQualifiedType);
			_panel1.Location = new Point(15, 15);
			_panel1.Name = "panel1";
			_panel1.Size = new Size(417, 164);
			_panel1.TabIndex = 0;
			//
			// chkVariablesAreReferenceVariablesIfPossible
			//
			_chkVariablesAreReferenceVariablesIfPossible.Location = new Point(12, 79);
			_chkVariablesAreReferenceVariablesIfPossible.Name = "chkVariablesAreReferenceVariablesIfPossible";
			_chkVariablesAreReferenceVariablesIfPossible.Size = new Size(393, 24);
			_chkVariablesAreReferenceVariablesIfPossible.TabIndex = 8;
			_chkVariablesAreReferenceVariablesIfPossible.Text = "Variables are reference variables, if possible";
			_chkVariablesAreReferenceVariablesIfPossible.UseVisualStyleBackColor = true;
			//
			// chkParametersAreAlwaysReferenceParameters
			//
			_chkParametersAreAlwaysReferenceParameters.Location = new Point(12, 104);
			_chkParametersAreAlwaysReferenceParameters.Name = "chkParametersAreAlwaysReferenceParameters";
			_chkParametersAreAlwaysReferenceParameters.Size = new Size(393, 24);
			_chkParametersAreAlwaysReferenceParameters.TabIndex = 9;
			_chkParametersAreAlwaysReferenceParameters.Text = "Parameters are reference parameters";
			_chkParametersAreAlwaysReferenceParameters.UseVisualStyleBackColor = true;
			//
			// chkValueParametersAreConst
			//
			_chkValueParametersAreConst.Location = new Point(12, 129);
			_chkValueParametersAreConst.Name = "chkValueParametersAreConst";
			_chkValueParametersAreConst.Size = new Size(393, 24);
			_chkValueParametersAreConst.TabIndex = 10;
			_chkValueParametersAreConst.Text = "<set at runtime>";
			_chkValueParametersAreConst.UseVisualStyleBackColor = true;
			//
			// txtFullyQualifiedType
			//
			_txtFullyQualifiedType.Location = new Point(12, 37);
			_txtFullyQualifiedType.Name = "txtFullyQualifiedType";
			_txtFullyQualifiedType.Size = new Size(393, 22);
			_txtFullyQualifiedType.TabIndex = 7;
			//
			// lblFullyQualifiedType
			//
			_lblFullyQualifiedType.Location = new Point(12, 12);
			_lblFullyQualifiedType.Name = "lblFullyQualifiedType";
			_lblFullyQualifiedType.Size = new Size(202, 20);
			_lblFullyQualifiedType.TabIndex = 6;
			_lblFullyQualifiedType.Text = "Fully qualified type:";
			//
			// frmCPlusTargetAdditionalStackAllocationType
			//
			AcceptButton = _cmdOK;
			AutoScaleDimensions = new SizeF(120f, 120f);
			AutoScaleMode = AutoScaleMode.Dpi;
			BackColor = SystemColors.Control;
			CancelButton = _cmdCancel;
			ClientSize = new Size(445, 233);
			Controls.Add(_panel1);
			Controls.Add(_cmdCancel);
			Controls.Add(_cmdOK);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmCPlusTargetAdditionalStackAllocationType";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "<set at runtime>";
			_panel1.ResumeLayout(false);
			_panel1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
