using System.Drawing;
using System.Windows.Forms;

partial class frmStandardLibraryOptions
{
	//Form overrides dispose to clean up the component list.
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.CheckBox chkConvertObjectToStdAny;
	private System.Windows.Forms.CheckBox chkConvertArraysToVectors;
	private System.Windows.Forms.CheckBox chkFixedWidthIntegerTypes;
	private System.Windows.Forms.CheckBox chkStdScopedLock;
	private System.Windows.Forms.CheckBox chkJavaWrapperTypesToOptional;
	private System.Windows.Forms.CheckBox chkUseMapContains;
	private System.Windows.Forms.CheckBox chkConvertConstraintsUsingConcepts;
	private System.Windows.Forms.CheckBox chkUseStringStartsWithEndsWithMethods;
	private System.Windows.Forms.GroupBox groupBox3;
	private System.Windows.Forms.RadioButton optU8Characters;
	private System.Windows.Forms.RadioButton optU32Characters;
	private System.Windows.Forms.RadioButton optU16Characters;
	private System.Windows.Forms.RadioButton optNarrowCharacters;
	private System.Windows.Forms.RadioButton optWideCharacters;
	private System.Windows.Forms.CheckBox chkUseStringContainsMethod;
	private System.Windows.Forms.CheckBox chkNumbersHeader;
	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	[System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		this.cmdCancel = new Button();
		this.cmdOK = new Button();
		this.panel1 = new Panel();
		this.chkUseStringContainsMethod = new CheckBox();
		this.chkNumbersHeader = new CheckBox();
		this.chkUseStringStartsWithEndsWithMethods = new CheckBox();
		this.chkConvertArraysToVectors = new CheckBox();
		this.groupBox3 = new GroupBox();
		this.optU8Characters = new RadioButton();
		this.optU32Characters = new RadioButton();
		this.optU16Characters = new RadioButton();
		this.optNarrowCharacters = new RadioButton();
		this.optWideCharacters = new RadioButton();
		this.chkConvertObjectToStdAny = new CheckBox();
		this.chkConvertConstraintsUsingConcepts = new CheckBox();
		this.chkUseMapContains = new CheckBox();
		this.chkJavaWrapperTypesToOptional = new CheckBox();
		this.chkStdScopedLock = new CheckBox();
		this.chkFixedWidthIntegerTypes = new CheckBox();
		this.panel1.SuspendLayout();
		this.groupBox3.SuspendLayout();
		this.SuspendLayout();
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(551, 478);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(100, 32);
		this.cmdCancel.TabIndex = 2;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		this.cmdOK.Location = new Point(446, 478);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(100, 32);
		this.cmdOK.TabIndex = 1;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.chkUseStringContainsMethod);
		this.panel1.Controls.Add(this.chkNumbersHeader);
		this.panel1.Controls.Add(this.chkConvertArraysToVectors);
		this.panel1.Controls.Add(this.groupBox3);
		this.panel1.Controls.Add(this.chkUseStringStartsWithEndsWithMethods);
		this.panel1.Controls.Add(this.chkUseMapContains);
		this.panel1.Controls.Add(this.chkConvertConstraintsUsingConcepts);
		this.panel1.Controls.Add(this.chkFixedWidthIntegerTypes);
		this.panel1.Controls.Add(this.chkJavaWrapperTypesToOptional);
		this.panel1.Controls.Add(this.chkStdScopedLock);
		this.panel1.Controls.Add(this.chkConvertObjectToStdAny);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(636, 452);
		this.panel1.TabIndex = 0;
		this.chkUseStringContainsMethod.Location = new Point(12, 418);
		this.chkUseStringContainsMethod.Name = "chkUseStringContainsMethod";
		this.chkUseStringContainsMethod.Size = new Size(400, 24);
		this.chkUseStringContainsMethod.TabIndex = 16;
		this.chkUseStringContainsMethod.Text = "Use the std::string 'contains' method (C++ 23)";
		this.chkUseStringContainsMethod.UseVisualStyleBackColor = true;
		this.chkNumbersHeader.Location = new Point(12, 393);
		this.chkNumbersHeader.Name = "chkNumbersHeader";
		this.chkNumbersHeader.Size = new Size(509, 24);
		this.chkNumbersHeader.TabIndex = 15;
		this.chkNumbersHeader.Text = "Convert Math.E and Math.PI using numbers header (C++20)";
		this.chkNumbersHeader.UseVisualStyleBackColor = true;
		this.chkConvertArraysToVectors.Location = new Point(12, 193);
		this.chkConvertArraysToVectors.Name = "chkConvertArraysToVectors";
		this.chkConvertArraysToVectors.Size = new Size(326, 24);
		this.chkConvertArraysToVectors.TabIndex = 1;
		this.chkConvertArraysToVectors.Text = "Convert arrays to std::vector";
		this.chkConvertArraysToVectors.UseVisualStyleBackColor = true;
		this.groupBox3.Controls.Add(this.optU8Characters);
		this.groupBox3.Controls.Add(this.optU32Characters);
		this.groupBox3.Controls.Add(this.optU16Characters);
		this.groupBox3.Controls.Add(this.optNarrowCharacters);
		this.groupBox3.Controls.Add(this.optWideCharacters);
		this.groupBox3.Location = new Point(12, 12);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Size = new Size(342, 165);
		this.groupBox3.TabIndex = 0;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "String && character conversion";
		this.optU8Characters.Location = new Point(30, 80);
		this.optU8Characters.Name = "optU8Characters";
		this.optU8Characters.Size = new Size(271, 24);
		this.optU8Characters.TabIndex = 2;
		this.optU8Characters.Text = "std::u8string && char8_t";
		this.optU8Characters.UseVisualStyleBackColor = true;
		this.optU32Characters.Location = new Point(30, 130);
		this.optU32Characters.Name = "optU32Characters";
		this.optU32Characters.Size = new Size(271, 24);
		this.optU32Characters.TabIndex = 4;
		this.optU32Characters.Text = "std::u32string && char32_t";
		this.optU32Characters.UseVisualStyleBackColor = true;
		this.optU16Characters.Location = new Point(30, 105);
		this.optU16Characters.Name = "optU16Characters";
		this.optU16Characters.Size = new Size(271, 24);
		this.optU16Characters.TabIndex = 3;
		this.optU16Characters.Text = "std::u16string && char16_t";
		this.optU16Characters.UseVisualStyleBackColor = true;
		this.optNarrowCharacters.Location = new Point(30, 55);
		this.optNarrowCharacters.Name = "optNarrowCharacters";
		this.optNarrowCharacters.Size = new Size(271, 24);
		this.optNarrowCharacters.TabIndex = 1;
		this.optNarrowCharacters.Text = "std::string && char";
		this.optNarrowCharacters.UseVisualStyleBackColor = true;
		this.optWideCharacters.Location = new Point(30, 30);
		this.optWideCharacters.Name = "optWideCharacters";
		this.optWideCharacters.Size = new Size(271, 24);
		this.optWideCharacters.TabIndex = 0;
		this.optWideCharacters.Text = "std::wstring && wchar_t";
		this.optWideCharacters.UseVisualStyleBackColor = true;
		this.chkConvertObjectToStdAny.Location = new Point(12, 243);
		this.chkConvertObjectToStdAny.Name = "chkConvertObjectToStdAny";
		this.chkConvertObjectToStdAny.Size = new Size(427, 24);
		this.chkConvertObjectToStdAny.TabIndex = 5;
		this.chkConvertObjectToStdAny.Text = "Convert java.lang.Object to std::any (C++17)";
		this.chkConvertObjectToStdAny.UseVisualStyleBackColor = true;
		this.chkConvertConstraintsUsingConcepts.Location = new Point(12, 293);
		this.chkConvertConstraintsUsingConcepts.Name = "chkConvertConstraintsUsingConcepts";
		this.chkConvertConstraintsUsingConcepts.Size = new Size(616, 24);
		this.chkConvertConstraintsUsingConcepts.TabIndex = 9;
		this.chkConvertConstraintsUsingConcepts.Text = "Convert base class generic constraints using C++20 concepts";
		this.chkConvertConstraintsUsingConcepts.UseVisualStyleBackColor = true;
		this.chkUseMapContains.Location = new Point(12, 318);
		this.chkUseMapContains.Name = "chkUseMapContains";
		this.chkUseMapContains.Size = new Size(565, 24);
		this.chkUseMapContains.TabIndex = 10;
		this.chkUseMapContains.Text = "Use std::map and std::unordered_map 'contains' method (C++20)";
		this.chkUseMapContains.UseVisualStyleBackColor = true;
		this.chkUseStringStartsWithEndsWithMethods.Location = new Point(12, 343);
		this.chkUseStringStartsWithEndsWithMethods.Name = "chkUseStringStartsWithEndsWithMethods";
		this.chkUseStringStartsWithEndsWithMethods.Size = new Size(565, 24);
		this.chkUseStringStartsWithEndsWithMethods.TabIndex = 11;
		this.chkUseStringStartsWithEndsWithMethods.Text = "Use std::string 'starts_with' and 'ends_with' methods (C++20)";
		this.chkUseStringStartsWithEndsWithMethods.UseVisualStyleBackColor = true;
		this.chkJavaWrapperTypesToOptional.Location = new Point(12, 368);
		this.chkJavaWrapperTypesToOptional.Name = "chkJavaWrapperTypesToOptional";
		this.chkJavaWrapperTypesToOptional.Size = new Size(616, 24);
		this.chkJavaWrapperTypesToOptional.TabIndex = 13;
		this.chkJavaWrapperTypesToOptional.Text = "Convert wrapper types (Integer, Boolean, etc.) to std::optional (C++17)";
		this.chkJavaWrapperTypesToOptional.UseVisualStyleBackColor = true;
		this.chkStdScopedLock.Location = new Point(12, 268);
		this.chkStdScopedLock.Name = "chkStdScopedLock";
		this.chkStdScopedLock.Size = new Size(565, 24);
		this.chkStdScopedLock.TabIndex = 7;
		this.chkStdScopedLock.Text = "Convert 'synchronized' blocks to std::scoped_lock (C++17)";
		this.chkStdScopedLock.UseVisualStyleBackColor = true;
		this.chkFixedWidthIntegerTypes.Location = new Point(12, 218);
		this.chkFixedWidthIntegerTypes.Name = "chkFixedWidthIntegerTypes";
		this.chkFixedWidthIntegerTypes.Size = new Size(592, 24);
		this.chkFixedWidthIntegerTypes.TabIndex = 2;
		this.chkFixedWidthIntegerTypes.Text = "Convert to fixed-width integer types";
		this.chkFixedWidthIntegerTypes.UseVisualStyleBackColor = true;
		AcceptButton = cmdOK;
		this.AutoScaleDimensions = new SizeF(120F, 120F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		ClientSize = new Size(664, 523);
		Controls.Add(this.panel1);
		Controls.Add(this.cmdCancel);
		Controls.Add(this.cmdOK);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmStandardLibraryOptions";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.groupBox3.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
