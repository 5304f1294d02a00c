/*
 * Dialog that shows the standard library conversion settings held in Options.Instance and writes
 * them back when OK is pressed. The constructor copies each setting into its control and replaces
 * the design-time texts. cmdOK_Click copies the controls back into the same properties and closes
 * with DialogResult.OK. Cancel closes without touching Options, and the help button opens a help
 * topic instead of entering help mode.
 */
using System;
namespace CSharpToCPlusPlus;
using StringType = StdStringType;

internal class frmStandardLibraryOptions : BaseForm
{
	public frmStandardLibraryOptions()
	{
		InitializeComponent();
		// The title and the two checkbox labels set below must come after InitializeComponent,
		// which assigns its own design-time text to them.
		this.Text = "Standard Library Options";
		// If the stored string type matches none of the five, no radio button starts checked.
		// Pressing OK then leaves StringType unchanged, because no branch in cmdOK_Click fires.
		if (Options.Instance.StringType == StringType.StdWString)
		{
			optWideCharacters.Checked = true;
		}
		else if (Options.Instance.StringType == StringType.StdString)
		{
			optNarrowCharacters.Checked = true;
		}
		else if (Options.Instance.StringType == StringType.StdU8String)
		{
			optU8Characters.Checked = true;
		}
		else if (Options.Instance.StringType == StringType.StdU16String)
		{
			optU16Characters.Checked = true;
		}
		else if (Options.Instance.StringType == StringType.StdU32String)
		{
			optU32Characters.Checked = true;
		}
		chkConvertArraysToVectors.Checked = Options.Instance.ConvertArraysToVectors;
		chkFixedWidthIntegerTypes.Checked = Options.Instance.FixedWidthIntegerTypes;
		chkConvertObjectToStdAny.Checked = Options.Instance.ConvertObjectToStdAny;
		chkStdScopedLock.Checked = Options.Instance.StdScopedLock;
		chkStdScopedLock.Text = "Convert 'lock' blocks to std::scoped_lock (C++17)";
		chkConvertConstraintsUsingConcepts.Checked = Options.Instance.ConvertConstraintsUsingConcepts;
		chkConvertConstraintsUsingConcepts.Text = "Convert base class and 'new' generic constraints using C++20 concepts";
		chkUseMapContains.Checked = Options.Instance.UseMapContains;
		chkUseStringStartsWithEndsWithMethods.Checked = Options.Instance.UseStringStartsWithEndsWith;
		chkNumbersHeader.Checked = Options.Instance.UseNumbersHeader;
		chkUseStringContainsMethod.Checked = Options.Instance.UseStringContains;
	}

	private System.Windows.Forms.RadioButton optU32Characters;
	private System.Windows.Forms.RadioButton optU16Characters;
	private System.Windows.Forms.RadioButton optNarrowCharacters;
	private System.Windows.Forms.RadioButton optWideCharacters;
	private System.Windows.Forms.CheckBox chkConvertArraysToVectors;
	private System.Windows.Forms.CheckBox chkNumbersHeader;
	private System.Windows.Forms.RadioButton optU8Characters;
	private System.Windows.Forms.CheckBox chkUseStringContainsMethod;

	/// <summary>
	/// Writes every control's state back to the shared options at once, so no change reaches
	/// Options until OK is pressed.
	/// </summary>
	private void cmdOK_Click(System.Object sender, System.EventArgs e) //handles cmdOK.Click
	{
		if (optWideCharacters.Checked)
		{
			Options.Instance.StringType = StringType.StdWString;
		}
		else if (optNarrowCharacters.Checked)
		{
			Options.Instance.StringType = StringType.StdString;
		}
		else if (optU8Characters.Checked)
		{
			Options.Instance.StringType = StringType.StdU8String;
		}
		else if (optU16Characters.Checked)
		{
			Options.Instance.StringType = StringType.StdU16String;
		}
		else if (optU32Characters.Checked)
		{
			Options.Instance.StringType = StringType.StdU32String;
		}
		Options.Instance.ConvertArraysToVectors = chkConvertArraysToVectors.Checked;
		Options.Instance.FixedWidthIntegerTypes = chkFixedWidthIntegerTypes.Checked;
		Options.Instance.ConvertObjectToStdAny = chkConvertObjectToStdAny.Checked;
		Options.Instance.StdScopedLock = chkStdScopedLock.Checked;
		Options.Instance.ConvertConstraintsUsingConcepts = chkConvertConstraintsUsingConcepts.Checked;
		Options.Instance.UseMapContains = chkUseMapContains.Checked;
		Options.Instance.UseStringStartsWithEndsWith = chkUseStringStartsWithEndsWithMethods.Checked;
		Options.Instance.UseNumbersHeader = chkNumbersHeader.Checked;
		Options.Instance.UseStringContains = chkUseStringContainsMethod.Checked;
		// Setting DialogResult tells the caller of ShowDialog that the settings were saved.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	/// <summary>
	/// Leaves Options.Instance as it was. The button's own DialogResult of Cancel is what the
	/// caller receives.
	/// </summary>
	private void cmdCancel_Click(System.Object sender, System.EventArgs e) //handles cmdCancel.Click
	{
		Close();
	}

	/// <summary>
	/// Marks the event cancelled after opening the topic so the form does not switch to its
	/// context-help cursor.
	/// </summary>
	protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
	{
		base.OnHelpButtonClicked(e);
		HelpLauncher.ShowTopic("standard-library-options");
		e.Cancel = true;
	}

	#region Windows Form Designer generated code

	//Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		// Frees the designer components only on an explicit dispose, not from a finalizer.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.CheckBox chkUseMapContains;
	private System.Windows.Forms.CheckBox chkConvertConstraintsUsingConcepts;
	private System.Windows.Forms.CheckBox chkFixedWidthIntegerTypes;
	private System.Windows.Forms.CheckBox chkStdScopedLock;
	private System.Windows.Forms.CheckBox chkConvertObjectToStdAny;
	private System.Windows.Forms.CheckBox chkUseStringStartsWithEndsWithMethods;
	private System.Windows.Forms.GroupBox groupBox1;
	/// <summary>
	/// Builds and lays out the controls. OK and Cancel are set here as AcceptButton and
	/// CancelButton, so Enter and Esc trigger them.
	/// </summary>
	private void InitializeComponent()
	{
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		panel1 = new System.Windows.Forms.Panel();
		chkUseStringContainsMethod = new System.Windows.Forms.CheckBox();
		chkNumbersHeader = new System.Windows.Forms.CheckBox();
		chkConvertArraysToVectors = new System.Windows.Forms.CheckBox();
		groupBox1 = new System.Windows.Forms.GroupBox();
		optU8Characters = new System.Windows.Forms.RadioButton();
		optU32Characters = new System.Windows.Forms.RadioButton();
		optU16Characters = new System.Windows.Forms.RadioButton();
		optNarrowCharacters = new System.Windows.Forms.RadioButton();
		optWideCharacters = new System.Windows.Forms.RadioButton();
		chkUseStringStartsWithEndsWithMethods = new System.Windows.Forms.CheckBox();
		chkUseMapContains = new System.Windows.Forms.CheckBox();
		chkConvertConstraintsUsingConcepts = new System.Windows.Forms.CheckBox();
		chkFixedWidthIntegerTypes = new System.Windows.Forms.CheckBox();
		chkStdScopedLock = new System.Windows.Forms.CheckBox();
		chkConvertObjectToStdAny = new System.Windows.Forms.CheckBox();
		panel1.SuspendLayout();
		groupBox1.SuspendLayout();
		this.SuspendLayout();
		//cmdCancel
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(552, 457);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(100, 32);
		cmdCancel.TabIndex = 2;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += cmdCancel_Click;
		//cmdOK
		cmdOK.Location = new System.Drawing.Point(447, 457);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(100, 32);
		cmdOK.TabIndex = 1;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += cmdOK_Click;
		//panel1
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(chkUseStringContainsMethod);
		panel1.Controls.Add(chkNumbersHeader);
		panel1.Controls.Add(chkConvertArraysToVectors);
		panel1.Controls.Add(groupBox1);
		panel1.Controls.Add(chkUseStringStartsWithEndsWithMethods);
		panel1.Controls.Add(chkUseMapContains);
		panel1.Controls.Add(chkConvertConstraintsUsingConcepts);
		panel1.Controls.Add(chkFixedWidthIntegerTypes);
		panel1.Controls.Add(chkStdScopedLock);
		panel1.Controls.Add(chkConvertObjectToStdAny);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(636, 432);
		panel1.TabIndex = 0;
		//chkUseStringContainsMethod
		chkUseStringContainsMethod.Location = new System.Drawing.Point(12, 396);
		chkUseStringContainsMethod.Name = "chkUseStringContainsMethod";
		chkUseStringContainsMethod.Size = new System.Drawing.Size(386, 24);
		chkUseStringContainsMethod.TabIndex = 14;
		chkUseStringContainsMethod.Text = "Use the std::string 'contains' method (C++ 23)";
		chkUseStringContainsMethod.UseVisualStyleBackColor = true;
		//chkNumbersHeader
		chkNumbersHeader.Location = new System.Drawing.Point(12, 371);
		chkNumbersHeader.Name = "chkNumbersHeader";
		chkNumbersHeader.Size = new System.Drawing.Size(509, 24);
		chkNumbersHeader.TabIndex = 13;
		chkNumbersHeader.Text = "Convert Math.E and Math.PI using numbers header (C++20)";
		chkNumbersHeader.UseVisualStyleBackColor = true;
		//chkConvertArraysToVectors
		chkConvertArraysToVectors.Location = new System.Drawing.Point(12, 196);
		chkConvertArraysToVectors.Name = "chkConvertArraysToVectors";
		chkConvertArraysToVectors.Size = new System.Drawing.Size(353, 24);
		chkConvertArraysToVectors.TabIndex = 1;
		chkConvertArraysToVectors.Text = "Convert arrays to std::vector";
		chkConvertArraysToVectors.UseVisualStyleBackColor = true;
		//groupBox1
		groupBox1.Controls.Add(optU8Characters);
		groupBox1.Controls.Add(optU32Characters);
		groupBox1.Controls.Add(optU16Characters);
		groupBox1.Controls.Add(optNarrowCharacters);
		groupBox1.Controls.Add(optWideCharacters);
		groupBox1.Location = new System.Drawing.Point(12, 12);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new System.Drawing.Size(342, 165);
		groupBox1.TabIndex = 0;
		groupBox1.TabStop = false;
		groupBox1.Text = "String && character conversion";
		//optU8Characters
		optU8Characters.Location = new System.Drawing.Point(30, 80);
		optU8Characters.Name = "optU8Characters";
		optU8Characters.Size = new System.Drawing.Size(271, 24);
		optU8Characters.TabIndex = 2;
		optU8Characters.Text = "std::u8string && char8_t";
		optU8Characters.UseVisualStyleBackColor = true;
		//optU32Characters
		optU32Characters.Location = new System.Drawing.Point(30, 130);
		optU32Characters.Name = "optU32Characters";
		optU32Characters.Size = new System.Drawing.Size(271, 24);
		optU32Characters.TabIndex = 4;
		optU32Characters.Text = "std::u32string && char32_t";
		optU32Characters.UseVisualStyleBackColor = true;
		//optU16Characters
		optU16Characters.Location = new System.Drawing.Point(30, 105);
		optU16Characters.Name = "optU16Characters";
		optU16Characters.Size = new System.Drawing.Size(271, 24);
		optU16Characters.TabIndex = 3;
		optU16Characters.Text = "std::u16string && char16_t";
		optU16Characters.UseVisualStyleBackColor = true;
		//optNarrowCharacters
		optNarrowCharacters.Location = new System.Drawing.Point(30, 55);
		optNarrowCharacters.Name = "optNarrowCharacters";
		optNarrowCharacters.Size = new System.Drawing.Size(271, 24);
		optNarrowCharacters.TabIndex = 1;
		optNarrowCharacters.Text = "std::string && char";
		optNarrowCharacters.UseVisualStyleBackColor = true;
		//optWideCharacters
		optWideCharacters.Location = new System.Drawing.Point(30, 30);
		optWideCharacters.Name = "optWideCharacters";
		optWideCharacters.Size = new System.Drawing.Size(271, 24);
		optWideCharacters.TabIndex = 0;
		optWideCharacters.Text = "std::wstring && wchar_t";
		optWideCharacters.UseVisualStyleBackColor = true;
		//chkUseStringStartsWithEndsWithMethods
		chkUseStringStartsWithEndsWithMethods.Location = new System.Drawing.Point(12, 346);
		chkUseStringStartsWithEndsWithMethods.Name = "chkUseStringStartsWithEndsWithMethods";
		chkUseStringStartsWithEndsWithMethods.Size = new System.Drawing.Size(565, 24);
		chkUseStringStartsWithEndsWithMethods.TabIndex = 11;
		chkUseStringStartsWithEndsWithMethods.Text = "Use std::string 'starts_with' and 'ends_with' methods (C++20)";
		chkUseStringStartsWithEndsWithMethods.UseVisualStyleBackColor = true;
		//chkUseMapContains
		chkUseMapContains.Location = new System.Drawing.Point(12, 321);
		chkUseMapContains.Name = "chkUseMapContains";
		chkUseMapContains.Size = new System.Drawing.Size(565, 24);
		chkUseMapContains.TabIndex = 10;
		chkUseMapContains.Text = "Use std::map and std::unordered_map 'contains' method (C++20)";
		chkUseMapContains.UseVisualStyleBackColor = true;
		//chkConvertConstraintsUsingConcepts
		chkConvertConstraintsUsingConcepts.Location = new System.Drawing.Point(12, 296);
		chkConvertConstraintsUsingConcepts.Name = "chkConvertConstraintsUsingConcepts";
		chkConvertConstraintsUsingConcepts.Size = new System.Drawing.Size(616, 24);
		chkConvertConstraintsUsingConcepts.TabIndex = 9;
		chkConvertConstraintsUsingConcepts.Text = "<concepts - set at runtime>";
		chkConvertConstraintsUsingConcepts.UseVisualStyleBackColor = true;
		//chkFixedWidthIntegerTypes
		chkFixedWidthIntegerTypes.Location = new System.Drawing.Point(12, 221);
		chkFixedWidthIntegerTypes.Name = "chkFixedWidthIntegerTypes";
		chkFixedWidthIntegerTypes.Size = new System.Drawing.Size(592, 24);
		chkFixedWidthIntegerTypes.TabIndex = 2;
		chkFixedWidthIntegerTypes.Text = "Convert to fixed-width integer types";
		chkFixedWidthIntegerTypes.UseVisualStyleBackColor = true;
		//chkStdScopedLock
		chkStdScopedLock.Location = new System.Drawing.Point(12, 271);
		chkStdScopedLock.Name = "chkStdScopedLock";
		chkStdScopedLock.Size = new System.Drawing.Size(565, 24);
		chkStdScopedLock.TabIndex = 7;
		chkStdScopedLock.Text = "<locking - set at runtime>";
		chkStdScopedLock.UseVisualStyleBackColor = true;
		//chkConvertObjectToStdAny
		chkConvertObjectToStdAny.Location = new System.Drawing.Point(12, 246);
		chkConvertObjectToStdAny.Name = "chkConvertObjectToStdAny";
		chkConvertObjectToStdAny.Size = new System.Drawing.Size(427, 24);
		chkConvertObjectToStdAny.TabIndex = 5;
		chkConvertObjectToStdAny.Text = "Convert System.Object to std::any (C++17)";
		chkConvertObjectToStdAny.UseVisualStyleBackColor = true;
		//frmStandardLibraryOptions
		AcceptButton = cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		CancelButton = cmdCancel;
		this.ClientSize = new System.Drawing.Size(664, 503);
		this.Controls.Add(panel1);
		this.Controls.Add(cmdCancel);
		this.Controls.Add(cmdOK);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = "frmStandardLibraryOptions";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
}
