/*
 * Lets the user create or edit one MemberReplacement: the kind, name and argument count of an
 * original member, and the kind, name, class and argument list of the member that replaces it. The
 * radio-button handlers keep the two groups consistent. A constructor on one side forces a static
 * method on the other, and only the inputs that apply to the chosen kinds stay enabled. The OK
 * button runs its checks in a fixed order, stopping at the first failure. The duplicate check uses
 * the caller's category and replacement map. Only when every check passes is the result built,
 * exposed through Replacement, and the dialog closed with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal class frmMemberReplacement : BaseForm
{
	/// <summary>
	/// Fixed at construction. It lets the duplicate check always run for new entries, and it keeps
	/// the original Constructor option disabled when editing.
	/// </summary>
	private readonly bool isNewReplacement;
	/// <summary>
	/// Stays null unless cmdOK_Click passes every check, so callers should read Replacement only
	/// after an OK result.
	/// </summary>
	private MemberReplacement replacement;
	/// <summary>
	/// Passed unchanged to MemberReplacements.ReplacementExists together with category. It is only
	/// read here, never modified.
	/// </summary>
	private readonly Dictionary<string, List<MemberReplacement>> existingReplacements;
	private System.ComponentModel.IContainer components;
	private Button cmdOK;
	private Button cmdCancel;
	private Panel panel1;
	private GroupBox grpReplacement;
	private System.Windows.Forms.Label lblArgOrderingNote4;
	private System.Windows.Forms.Label lblArgOrderingNote3;
	private System.Windows.Forms.Label lblArgOrderingNote2;
	private System.Windows.Forms.Label lblArgOrderingNote1;
	private CheckBox chkIncludeCommentedOutMemberCall;
	private TextBox txtNewArgumentOrdering;
	private System.Windows.Forms.Label lblNewArgumentList;
	private NumericUpDown numArgBecomingInstance;
	private System.Windows.Forms.Label lblArgumentBecomingInstanceObject;
	private TextBox txtNewStaticMemberClass;
	private System.Windows.Forms.Label lblNewStaticMemberClass;
	private TextBox txtReplacementMemberName;
	private System.Windows.Forms.Label lblNewMemberName;
	private RadioButton optReplacementConstructor;
	private RadioButton optReplacementStaticPropertyOrField;
	private RadioButton optReplacementInstancePropertyOrField;
	private RadioButton optReplacementStaticMethod;
	private RadioButton optReplacementInstanceMethod;
	private GroupBox grpOriginal;
	private TextBox txtOriginalMemberName;
	private System.Windows.Forms.Label label1;
	private NumericUpDown numNumberArgs;
	private System.Windows.Forms.Label lblNumberArgs;
	private RadioButton optOriginalConstructor;
	private RadioButton optOriginalStaticPropertyOrField;
	private RadioButton optOriginalInstancePropertyOrField;
	private RadioButton optOriginalStaticMethod;
	private RadioButton optOriginalInstanceMethod;
	private System.Windows.Forms.Label lblCorePropertyName;
	private System.Windows.Forms.Label lblArgOrderingNote5;
	/// <summary>
	/// Name loaded in edit mode, or empty for a new entry. cmdOK_Click compares the trimmed name
	/// against it to decide whether a duplicate check is needed.
	/// </summary>
	private readonly string originalMemberName = "";
	private readonly string category = "";
	public frmMemberReplacement(bool isNew, MemberReplacement existingReplacement, string replacementCategory, Dictionary<string, List<MemberReplacement>> replacements)
	{
		InitializeComponent();
		isNewReplacement = isNew;
		existingReplacements = replacements;

		// Overrides the designer's "field/property" captions with field-only wording.
		optOriginalInstancePropertyOrField.Text = "Instance field";
		optOriginalStaticPropertyOrField.Text = "Static field";
		optReplacementInstancePropertyOrField.Text = "Instance field";
		optReplacementStaticPropertyOrField.Text = "Static field";

		category = replacementCategory;
		// The designer sets the default Checked values before wiring the CheckedChanged handlers,
		// so no handler has run yet. The three update calls apply the enabling rules for those
		// defaults.
		if (isNew)
		{
			UpdateOriginalControls();
			UpdateReplacementControls();
			UpdateArgumentBecomingInstance();
		}
		else
		{
			// Setting Checked on the radio buttons below already fires the wired handlers one by
			// one. The explicit update calls afterward settle the final enabled state once all
			// values are loaded.
			originalMemberName = existingReplacement.OriginalMemberName;
			txtOriginalMemberName.Enabled = false;
			txtOriginalMemberName.Text = existingReplacement.OriginalMemberName;
			optOriginalInstanceMethod.Checked = existingReplacement.OriginalIsInstance && existingReplacement.OriginalIsMethod;
			optOriginalInstancePropertyOrField.Checked = existingReplacement.OriginalIsInstance && !existingReplacement.OriginalIsMethod;
			optOriginalStaticMethod.Checked = !existingReplacement.OriginalIsInstance && existingReplacement.OriginalIsMethod;
			optOriginalStaticPropertyOrField.Checked = !existingReplacement.OriginalIsInstance && !existingReplacement.OriginalIsMethod && !existingReplacement.OriginalIsConstructor;
			optOriginalConstructor.Checked = existingReplacement.OriginalIsConstructor;
			numNumberArgs.Value = existingReplacement.NumberOfArguments;
			chkIncludeCommentedOutMemberCall.Checked = existingReplacement.IncludeCommentedOutMemberCall;
			txtReplacementMemberName.Text = existingReplacement.ReplacementMemberName;
			optReplacementInstanceMethod.Checked = existingReplacement.ReplacementIsInstance && existingReplacement.ReplacementIsMethod;
			optReplacementInstancePropertyOrField.Checked = existingReplacement.ReplacementIsInstance && !existingReplacement.ReplacementIsMethod;
			optReplacementStaticMethod.Checked = !existingReplacement.ReplacementIsInstance && existingReplacement.ReplacementIsMethod;
			optReplacementStaticPropertyOrField.Checked = !existingReplacement.ReplacementIsInstance && !existingReplacement.ReplacementIsMethod && !existingReplacement.ReplacementIsConstructor;
			optReplacementConstructor.Checked = existingReplacement.ReplacementIsConstructor;
			txtNewArgumentOrdering.Text = existingReplacement.NewArgumentOrdering;
			if (existingReplacement.ReplacementIsInstance)
			{
				// NumericUpDown throws if the stored value lies outside its 1 to 20 range.
				// numNumberArgs likewise accepts only 0 to 20.
				numArgBecomingInstance.Value = existingReplacement.ArgumentBecomingInstance;
			}
			else
			{
				txtNewStaticMemberClass.Text = existingReplacement.NewStaticMemberClass;
			}

			UpdateOriginalControls();
			UpdateReplacementControls();
			UpdateArgumentBecomingInstance();

			// Locks the kind of an existing entry. A constructor entry keeps only the replacement
			// static method option enabled. Any other entry cannot be switched to a constructor.
			if (optOriginalConstructor.Checked)
			{
				optOriginalInstanceMethod.Enabled = false; optOriginalInstancePropertyOrField.Enabled = false; optOriginalStaticMethod.Enabled = false; optOriginalStaticPropertyOrField.Enabled = false; optReplacementConstructor.Enabled = false; optReplacementInstanceMethod.Enabled = false; optReplacementInstancePropertyOrField.Enabled = false; optReplacementStaticPropertyOrField.Enabled = false;
			}
			else
			{
				optOriginalConstructor.Enabled = false;
			}
		}
	}

	public MemberReplacement Replacement
	{
		get
		{
			return replacement;
		}
	}

	/// <summary>
	/// Validates in order: original name, duplicate, replacement name, use of 'instance', instance
	/// conversion rules, static class name, operator rules. Each failure shows a message, focuses
	/// the offending control and returns, leaving replacement and DialogResult untouched.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e)
	{
		string originalName = txtOriginalMemberName.Text.Trim();
		bool isInstance = optOriginalInstanceMethod.Checked || optOriginalInstancePropertyOrField.Checked;
		bool isMethod = optOriginalInstanceMethod.Checked || optOriginalStaticMethod.Checked;
		bool isConstructor = optOriginalConstructor.Checked;
		int numberOfArgs = Convert.ToInt32(numNumberArgs.Value);
		string replacementName = txtReplacementMemberName.Text.Trim();
		bool replacementIsInstance = optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked;
		bool replacementIsConstructor = optReplacementConstructor.Checked;

		// A constructor is identified by kind and argument count, so its name may be empty.
		if (originalName.Length == 0 && !isConstructor)
		{
			MessageHelper.ShowMessage(this, "Enter the name of the original member to replace.");
			txtOriginalMemberName.Focus();
			return;
		}
		// When editing without renaming, the check is skipped so the entry is not reported as a
		// duplicate of itself. For example, renaming "foo" to "bar" checks whether "bar" already
		// exists with the same kind and argument count in this category.
		if (isNewReplacement || originalName != originalMemberName)
		{
			if (MemberReplacements.ReplacementExists(existingReplacements, category, originalName, isInstance, isMethod, isConstructor, numberOfArgs))
			{
				if (isConstructor)
				{
					MessageHelper.ShowMessage(this, "A replacement for this constructor already exists.");
				}
				else
				{
					MessageHelper.ShowMessage(this, "A replacement for " + originalName + " already exists.");
				}
				txtOriginalMemberName.Focus();
				return;
			}
		}

		if (replacementName.Length == 0 && !replacementIsConstructor)
		{
			MessageHelper.ShowMessage(this, "Enter the name of the member replacing the original member.");
			txtReplacementMemberName.Focus();
			return;
		}

		// The 'instance' token stands for the original object. It is only allowed when the
		// original is an instance member and the replacement is static or a constructor, because
		// an instance replacement already has the object as its qualifier.
		if (CsPrintHelpers.IndexOfWord(txtNewArgumentOrdering.Text, "instance", 0, true) > -1)
		{
			if (!isInstance)
			{
				MessageHelper.ShowMessage(this, "You've entered 'instance' in the new argument list, but the original member is static.");
				txtNewArgumentOrdering.Focus();
				return;
			}
			if (replacementIsInstance)
			{
				MessageHelper.ShowMessage(this, "You've entered 'instance' in the new argument list, but the replacement method is an instance method.");
				txtNewArgumentOrdering.Focus();
				return;
			}
		}
		else if (isInstance && !replacementIsInstance)
		{
			if (optReplacementStaticMethod.Checked)
			{
				if (!MessageHelper.Confirm(this, "You are converting an instance member reference to a static method reference, but not using the instance qualifier - are you sure?", true))
				{
					return;
				}
			}
			else if (replacementIsConstructor)
			{
				if (!MessageHelper.Confirm(this, "You are converting an instance member reference to a constructor reference, but not using the instance qualifier - are you sure?", true))
				{
					return;
				}
			}
		}

		// A static method can become an instance call only by using one of its arguments as the
		// object. With 2 arguments, position 3 is rejected and positions 1 or 2 pass. Zero
		// arguments is rejected outright.
		if (replacementIsInstance)
		{
			if (optOriginalStaticMethod.Checked)
			{
				if (numberOfArgs == 0)
				{
					MessageHelper.ShowMessage(this, "The number of arguments must be greater than zero to convert from a static method to an instance member (one argument is used to qualify the member).");
					numNumberArgs.Focus();
					return;
				}
				if (Convert.ToInt32(numArgBecomingInstance.Value) > numberOfArgs)
				{
					MessageHelper.ShowMessage(this, "The position of the argument becoming the instance variable must be less than or equal to the number of expected arguments.");
					numArgBecomingInstance.Focus();
					return;
				}
			}
			else if (!isMethod && !isInstance)
			{
				if (App.TargetLacksProperties)
				{
					MessageHelper.ShowMessage(this, "A static field cannot be converted to an instance member (there is nothing that can be used as the new instance object).");
				}
				else
				{
					MessageHelper.ShowMessage(this, "A static field or property cannot be converted to an instance member (there is nothing that can be used as the new instance object).");
				}
				return;
			}
		}
		else if (txtNewStaticMemberClass.Text.Trim().Length == 0)
		{
			if (replacementIsConstructor)
			{
				MessageHelper.ShowMessage(this, "Enter the name of the class containing the constructor.");
			}
			else
			{
				MessageHelper.ShowMessage(this, "Enter the name of the class containing the static member " + replacementName + ".");
			}
			txtNewStaticMemberClass.Focus();
			return;
		}

		// An operator is recognised when "operator" is the first token of the name. Only
		// instance-to-instance operator replacement passes this block.
		if (isMethod && Tokenizer.GetToken(originalName, 0) == "operator")
		{
			if (!isInstance)
			{
				MessageHelper.ShowMessage(this, "C++ to Java Converter does not allow replacing static operator invocations.");
				txtOriginalMemberName.Focus();
				return;
			}
			if (!replacementIsInstance)
			{
				MessageHelper.ShowMessage(this, "C++ to Java Converter only allows replacing operator invocations with instance methods.");
				txtOriginalMemberName.Focus();
				return;
			}
			// Whitespace is removed first, so "operator ( )" and "operator()" are compared the
			// same way.
			string operatorText = WhitespaceHelper.RemoveWhitespace(originalName);
			if (operatorText == "operator," || operatorText == "operator()")
			{
				MessageHelper.ShowMessage(this, "C++ to Java Converter does not allow replacing invocations of this operator.");
				txtOriginalMemberName.Focus();
				return;
			}
		}

		// Re-reads the controls rather than reusing the locals. The argument order must match the
		// MemberReplacement constructor. The class name and the position of the argument becoming
		// the instance are stored whatever the kinds, even when their controls are disabled.
		replacement = new MemberReplacement(txtOriginalMemberName.Text.Trim(), optOriginalInstanceMethod.Checked || optOriginalInstancePropertyOrField.Checked, optOriginalInstanceMethod.Checked || optOriginalStaticMethod.Checked, optOriginalConstructor.Checked, Convert.ToInt32(numNumberArgs.Value), txtReplacementMemberName.Text.Trim(), optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked, optReplacementInstanceMethod.Checked || optReplacementStaticMethod.Checked, optReplacementConstructor.Checked, txtNewStaticMemberClass.Text.Trim(), Convert.ToInt32(numArgBecomingInstance.Value), chkIncludeCommentedOutMemberCall.Checked, txtNewArgumentOrdering.Text.Trim());

		// Setting DialogResult is how a caller of ShowDialog tells an accepted result from a
		// cancel.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		// cmdCancel's DialogResult is Cancel in the designer, so the dialog reports Cancel.
		Close();
	}

	/// <summary>
	/// Only methods and constructors take arguments, so the argument count applies to those kinds
	/// alone. A replacement constructor is offered only for an original static method.
	/// </summary>
	private void UpdateOriginalControls()
	{
		bool enable = optOriginalStaticMethod.Checked || optOriginalInstanceMethod.Checked || optOriginalConstructor.Checked;
		lblNumberArgs.Enabled = enable;
		numNumberArgs.Enabled = enable;
		txtOriginalMemberName.Enabled = !optOriginalConstructor.Checked;
		optReplacementConstructor.Enabled = optOriginalStaticMethod.Checked;
		optReplacementInstanceMethod.Enabled = !optOriginalConstructor.Checked;
		optReplacementInstancePropertyOrField.Enabled = !optOriginalConstructor.Checked;
		optReplacementStaticPropertyOrField.Enabled = !optOriginalConstructor.Checked;
		if (optOriginalConstructor.Checked)
		{
			// Checking this fires optReplacementStaticMethod_CheckedChanged, which refreshes the
			// replacement controls.
			optReplacementStaticMethod.Checked = true;
		}
	}

	/// <summary>
	/// Unchecking a sibling radio button also raises CheckedChanged. Acting only on the newly
	/// checked button runs the updates once per switch.
	/// </summary>
	private void optOriginalInstanceMethod_CheckedChanged(object sender, EventArgs e)
	{
		if (optOriginalInstanceMethod.Checked)
		{
			UpdateOriginalControls();
			UpdateArgumentBecomingInstance();
		}
	}

	private void optOriginalInstancePropertyOrField_CheckedChanged(object sender, EventArgs e)
	{
		if (optOriginalInstancePropertyOrField.Checked)
		{
			UpdateOriginalControls();
			UpdateArgumentBecomingInstance();
		}
	}

	private void optOriginalStaticMethod_CheckedChanged(object sender, EventArgs e)
	{
		if (optOriginalStaticMethod.Checked)
		{
			UpdateOriginalControls();
			UpdateArgumentBecomingInstance();
		}
	}

	private void optOriginalStaticPropertyOrField_CheckedChanged(object sender, EventArgs e)
	{
		if (optOriginalStaticPropertyOrField.Checked)
		{
			UpdateOriginalControls();
			UpdateArgumentBecomingInstance();
		}
	}

	private void optOriginalConstructor_CheckedChanged(object sender, EventArgs e)
	{
		if (optOriginalConstructor.Checked)
		{
			UpdateOriginalControls();
			UpdateArgumentBecomingInstance();
		}
	}

	/// <summary>
	/// Enables the class box for static and constructor replacements.
	/// UpdateArgumentBecomingInstance must run after this method, because the instance-argument
	/// setting here is broader than the final rule.
	/// </summary>
	private void UpdateReplacementControls()
	{
		bool isInstance = optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked;
		txtNewStaticMemberClass.Enabled = !isInstance;
		lblNewStaticMemberClass.Enabled = !isInstance;
		lblArgumentBecomingInstanceObject.Enabled = isInstance;
		numArgBecomingInstance.Enabled = isInstance;
		lblNewMemberName.Enabled = !optReplacementConstructor.Checked;
		txtReplacementMemberName.Enabled = !optReplacementConstructor.Checked;
		// Editing never allows switching to an original constructor. Neither does a constructor
		// replacement, since that needs a static method original.
		optOriginalConstructor.Enabled = isNewReplacement && !optReplacementConstructor.Checked;
		optOriginalInstanceMethod.Enabled = !optReplacementConstructor.Checked;
		optOriginalInstancePropertyOrField.Enabled = !optReplacementConstructor.Checked;
		optOriginalStaticPropertyOrField.Enabled = !optReplacementConstructor.Checked;
		if (optReplacementConstructor.Checked)
		{
			// This mirrors the forced choice in UpdateOriginalControls. It raises
			// optOriginalStaticMethod's handler, which refreshes the original controls.
			optOriginalStaticMethod.Checked = true;
		}

		// Properties and fields take no argument list, so the list and its notes are enabled only
		// for methods and constructors.
		bool usesArgumentList = optReplacementInstanceMethod.Checked || optReplacementStaticMethod.Checked || optReplacementConstructor.Checked;
		lblNewArgumentList.Enabled = usesArgumentList;
		txtNewArgumentOrdering.Enabled = usesArgumentList;
		lblArgOrderingNote1.Enabled = usesArgumentList;
		lblArgOrderingNote2.Enabled = usesArgumentList;
		lblArgOrderingNote3.Enabled = usesArgumentList;
		lblArgOrderingNote4.Enabled = usesArgumentList;
		lblArgOrderingNote5.Enabled = usesArgumentList;
	}

	/// <summary>
	/// Every replacement handler refreshes the replacement controls first, then the instance
	/// argument, so the final rule wins.
	/// </summary>
	private void optReplacementInstanceMethod_CheckedChanged(object sender, EventArgs e)
	{
		if (optReplacementInstanceMethod.Checked)
		{
			UpdateReplacementControls();
			UpdateArgumentBecomingInstance();
		}
	}

	private void optReplacementInstancePropertyOrField_CheckedChanged(object sender, EventArgs e)
	{
		if (optReplacementInstancePropertyOrField.Checked)
		{
			UpdateReplacementControls();
			UpdateArgumentBecomingInstance();
		}
	}

	private void optReplacementStaticMethod_CheckedChanged(object sender, EventArgs e)
	{
		if (optReplacementStaticMethod.Checked)
		{
			UpdateReplacementControls();
			UpdateArgumentBecomingInstance();
		}
	}

	private void optReplacementStaticPropertyOrField_CheckedChanged(object sender, EventArgs e)
	{
		if (optReplacementStaticPropertyOrField.Checked)
		{
			UpdateReplacementControls();
			UpdateArgumentBecomingInstance();
		}
	}

	private void optReplacementConstructor_CheckedChanged(object sender, EventArgs e)
	{
		if (optReplacementConstructor.Checked)
		{
			UpdateReplacementControls();
			UpdateArgumentBecomingInstance();
		}
	}

	/// <summary>
	/// The argument position matters only when a static method becomes an instance method, field or
	/// property. Every other combination disables it, overriding UpdateReplacementControls.
	/// </summary>
	private void UpdateArgumentBecomingInstance()
	{
		bool enable = false;
		if (optOriginalStaticMethod.Checked)
		{
			if (optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked)
			{
				enable = true;
			}
		}

		lblArgumentBecomingInstanceObject.Enabled = enable;
		numArgBecomingInstance.Enabled = enable;
	}

	/// <summary>
	/// Releases the designer's component container, if one was created, before the base form
	/// disposes its controls.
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
	/// Builds the two group boxes with their radio buttons and inputs, and sets the defaults:
	/// instance method on both sides, 0 to 20 arguments, and instance position 1 to 20. It wires
	/// the radio handlers and sets the accept and cancel buttons.
	/// </summary>
	private void InitializeComponent()
	{
		cmdOK = new Button();
		cmdCancel = new Button();
		panel1 = new Panel();
		grpReplacement = new GroupBox();
		lblCorePropertyName = new System.Windows.Forms.Label();
		lblArgOrderingNote4 = new System.Windows.Forms.Label();
		lblArgOrderingNote5 = new System.Windows.Forms.Label();
		lblArgOrderingNote3 = new System.Windows.Forms.Label();
		lblArgOrderingNote2 = new System.Windows.Forms.Label();
		lblArgOrderingNote1 = new System.Windows.Forms.Label();
		chkIncludeCommentedOutMemberCall = new CheckBox();
		txtNewArgumentOrdering = new TextBox();
		lblNewArgumentList = new System.Windows.Forms.Label();
		numArgBecomingInstance = new NumericUpDown();
		lblArgumentBecomingInstanceObject = new System.Windows.Forms.Label();
		txtNewStaticMemberClass = new TextBox();
		lblNewStaticMemberClass = new System.Windows.Forms.Label();
		txtReplacementMemberName = new TextBox();
		lblNewMemberName = new System.Windows.Forms.Label();
		optReplacementConstructor = new RadioButton();
		optReplacementStaticPropertyOrField = new RadioButton();
		optReplacementInstancePropertyOrField = new RadioButton();
		optReplacementStaticMethod = new RadioButton();
		optReplacementInstanceMethod = new RadioButton();
		grpOriginal = new GroupBox();
		txtOriginalMemberName = new TextBox();
		label1 = new System.Windows.Forms.Label();
		numNumberArgs = new NumericUpDown();
		lblNumberArgs = new System.Windows.Forms.Label();
		optOriginalConstructor = new RadioButton();
		optOriginalStaticPropertyOrField = new RadioButton();
		optOriginalInstancePropertyOrField = new RadioButton();
		optOriginalStaticMethod = new RadioButton();
		optOriginalInstanceMethod = new RadioButton();
		panel1.SuspendLayout();
		grpReplacement.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)numArgBecomingInstance).BeginInit();
		grpOriginal.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)numNumberArgs).BeginInit();
		this.SuspendLayout();
		//
		// cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(518, 608);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(90, 32);
		cmdOK.TabIndex = 2;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new System.EventHandler(cmdOK_Click);
		//
		// cmdCancel
		//
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(614, 608);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(90, 32);
		cmdCancel.TabIndex = 3;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
		//
		// panel1
		//
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(grpReplacement);
		panel1.Controls.Add(grpOriginal);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(689, 582);
		panel1.TabIndex = 4;
		//
		// grpReplacement
		//
		grpReplacement.BackColor = System.Drawing.SystemColors.Window;
		grpReplacement.Controls.Add(lblCorePropertyName);
		grpReplacement.Controls.Add(lblArgOrderingNote4);
		grpReplacement.Controls.Add(lblArgOrderingNote5);
		grpReplacement.Controls.Add(lblArgOrderingNote3);
		grpReplacement.Controls.Add(lblArgOrderingNote2);
		grpReplacement.Controls.Add(lblArgOrderingNote1);
		grpReplacement.Controls.Add(chkIncludeCommentedOutMemberCall);
		grpReplacement.Controls.Add(txtNewArgumentOrdering);
		grpReplacement.Controls.Add(lblNewArgumentList);
		grpReplacement.Controls.Add(numArgBecomingInstance);
		grpReplacement.Controls.Add(lblArgumentBecomingInstanceObject);
		grpReplacement.Controls.Add(txtNewStaticMemberClass);
		grpReplacement.Controls.Add(lblNewStaticMemberClass);
		grpReplacement.Controls.Add(txtReplacementMemberName);
		grpReplacement.Controls.Add(lblNewMemberName);
		grpReplacement.Controls.Add(optReplacementConstructor);
		grpReplacement.Controls.Add(optReplacementStaticPropertyOrField);
		grpReplacement.Controls.Add(optReplacementInstancePropertyOrField);
		grpReplacement.Controls.Add(optReplacementStaticMethod);
		grpReplacement.Controls.Add(optReplacementInstanceMethod);
		grpReplacement.Location = new System.Drawing.Point(12, 187);
		grpReplacement.Name = "grpReplacement";
		grpReplacement.Size = new System.Drawing.Size(662, 380);
		grpReplacement.TabIndex = 3;
		grpReplacement.TabStop = false;
		grpReplacement.Text = "Replacement member";
		//
		// lblCorePropertyName
		//
		lblCorePropertyName.Location = new System.Drawing.Point(431, 158);
		lblCorePropertyName.Name = "lblCorePropertyName";
		lblCorePropertyName.Size = new System.Drawing.Size(226, 20);
		lblCorePropertyName.TabIndex = 10;
		lblCorePropertyName.Text = "(name without 'get' or 'set')";
		lblCorePropertyName.Visible = false;
		//
		// lblArgOrderingNote4
		//
		lblArgOrderingNote4.Location = new System.Drawing.Point(60, 323);
		lblArgOrderingNote4.Name = "lblArgOrderingNote4";
		lblArgOrderingNote4.Size = new System.Drawing.Size(390, 20);
		lblArgOrderingNote4.TabIndex = 18;
		lblArgOrderingNote4.Text = "All other tokens are included as literals.";
		//
		// lblArgOrderingNote5
		//
		lblArgOrderingNote5.Location = new System.Drawing.Point(60, 348);
		lblArgOrderingNote5.Name = "lblArgOrderingNote5";
		lblArgOrderingNote5.Size = new System.Drawing.Size(351, 20);
		lblArgOrderingNote5.TabIndex = 19;
		lblArgOrderingNote5.Text = "Example: a1, a3, a2, instance";
		//
		// lblArgOrderingNote3
		//
		lblArgOrderingNote3.Location = new System.Drawing.Point(60, 301);
		lblArgOrderingNote3.Name = "lblArgOrderingNote3";
		lblArgOrderingNote3.Size = new System.Drawing.Size(390, 20);
		lblArgOrderingNote3.TabIndex = 17;
		lblArgOrderingNote3.Text = "For the original instance, use 'instance'.";
		//
		// lblArgOrderingNote2
		//
		lblArgOrderingNote2.Location = new System.Drawing.Point(60, 279);
		lblArgOrderingNote2.Name = "lblArgOrderingNote2";
		lblArgOrderingNote2.Size = new System.Drawing.Size(541, 20);
		lblArgOrderingNote2.TabIndex = 16;
		lblArgOrderingNote2.Text = "Use 'a' for original arguments + the original 1-based position.";
		//
		// lblArgOrderingNote1
		//
		lblArgOrderingNote1.Location = new System.Drawing.Point(60, 257);
		lblArgOrderingNote1.Name = "lblArgOrderingNote1";
		lblArgOrderingNote1.Size = new System.Drawing.Size(305, 20);
		lblArgOrderingNote1.TabIndex = 15;
		lblArgOrderingNote1.Text = "Use a comma-delimited list.";
		//
		// chkIncludeCommentedOutMemberCall
		//
		chkIncludeCommentedOutMemberCall.Location = new System.Drawing.Point(30, 95);
		chkIncludeCommentedOutMemberCall.Name = "chkIncludeCommentedOutMemberCall";
		chkIncludeCommentedOutMemberCall.Size = new System.Drawing.Size(440, 24);
		chkIncludeCommentedOutMemberCall.TabIndex = 5;
		chkIncludeCommentedOutMemberCall.Text = "Include the original statement as a comment";
		chkIncludeCommentedOutMemberCall.UseVisualStyleBackColor = true;
		//
		// txtNewArgumentOrdering
		//
		txtNewArgumentOrdering.Location = new System.Drawing.Point(262, 224);
		txtNewArgumentOrdering.Name = "txtNewArgumentOrdering";
		txtNewArgumentOrdering.Size = new System.Drawing.Size(165, 22);
		txtNewArgumentOrdering.TabIndex = 14;
		//
		// lblNewArgumentList
		//
		lblNewArgumentList.Location = new System.Drawing.Point(30, 226);
		lblNewArgumentList.Name = "lblNewArgumentList";
		lblNewArgumentList.Size = new System.Drawing.Size(218, 20);
		lblNewArgumentList.TabIndex = 13;
		lblNewArgumentList.Text = "New argument list:";
		//
		// numArgBecomingInstance
		//
		numArgBecomingInstance.Location = new System.Drawing.Point(383, 122);
		numArgBecomingInstance.Maximum = new decimal(new int[] {20, 0, 0, 0});
		numArgBecomingInstance.Minimum = new decimal(new int[] {1, 0, 0, 0});
		numArgBecomingInstance.Name = "numArgBecomingInstance";
		numArgBecomingInstance.Size = new System.Drawing.Size(44, 22);
		numArgBecomingInstance.TabIndex = 7;
		numArgBecomingInstance.Value = new decimal(new int[] {1, 0, 0, 0});
		//
		// lblArgumentBecomingInstanceObject
		//
		lblArgumentBecomingInstanceObject.Location = new System.Drawing.Point(30, 124);
		lblArgumentBecomingInstanceObject.Name = "lblArgumentBecomingInstanceObject";
		lblArgumentBecomingInstanceObject.Size = new System.Drawing.Size(348, 20);
		lblArgumentBecomingInstanceObject.TabIndex = 6;
		lblArgumentBecomingInstanceObject.Text = "Argument becoming the instance variable:";
		//
		// txtNewStaticMemberClass
		//
		txtNewStaticMemberClass.Location = new System.Drawing.Point(262, 190);
		txtNewStaticMemberClass.Name = "txtNewStaticMemberClass";
		txtNewStaticMemberClass.Size = new System.Drawing.Size(165, 22);
		txtNewStaticMemberClass.TabIndex = 12;
		//
		// lblNewStaticMemberClass
		//
		lblNewStaticMemberClass.Location = new System.Drawing.Point(30, 192);
		lblNewStaticMemberClass.Name = "lblNewStaticMemberClass";
		lblNewStaticMemberClass.Size = new System.Drawing.Size(155, 20);
		lblNewStaticMemberClass.TabIndex = 11;
		lblNewStaticMemberClass.Text = "New class:";
		//
		// txtReplacementMemberName
		//
		txtReplacementMemberName.Location = new System.Drawing.Point(262, 156);
		txtReplacementMemberName.Name = "txtReplacementMemberName";
		txtReplacementMemberName.Size = new System.Drawing.Size(165, 22);
		txtReplacementMemberName.TabIndex = 9;
		//
		// lblNewMemberName
		//
		lblNewMemberName.Location = new System.Drawing.Point(30, 158);
		lblNewMemberName.Name = "lblNewMemberName";
		lblNewMemberName.Size = new System.Drawing.Size(223, 20);
		lblNewMemberName.TabIndex = 8;
		lblNewMemberName.Text = "New member name:";
		//
		// optReplacementConstructor
		//
		optReplacementConstructor.Location = new System.Drawing.Point(503, 55);
		optReplacementConstructor.Name = "optReplacementConstructor";
		optReplacementConstructor.Size = new System.Drawing.Size(154, 24);
		optReplacementConstructor.TabIndex = 4;
		optReplacementConstructor.Text = "Constructor";
		optReplacementConstructor.UseVisualStyleBackColor = true;
		optReplacementConstructor.CheckedChanged += new System.EventHandler(optReplacementConstructor_CheckedChanged);
		//
		// optReplacementStaticPropertyOrField
		//
		optReplacementStaticPropertyOrField.Location = new System.Drawing.Point(265, 55);
		optReplacementStaticPropertyOrField.Name = "optReplacementStaticPropertyOrField";
		optReplacementStaticPropertyOrField.Size = new System.Drawing.Size(215, 24);
		optReplacementStaticPropertyOrField.TabIndex = 3;
		optReplacementStaticPropertyOrField.Text = "Static field/property";
		optReplacementStaticPropertyOrField.UseVisualStyleBackColor = true;
		optReplacementStaticPropertyOrField.CheckedChanged += new System.EventHandler(optReplacementStaticPropertyOrField_CheckedChanged);
		//
		// optReplacementInstancePropertyOrField
		//
		optReplacementInstancePropertyOrField.Location = new System.Drawing.Point(265, 30);
		optReplacementInstancePropertyOrField.Name = "optReplacementInstancePropertyOrField";
		optReplacementInstancePropertyOrField.Size = new System.Drawing.Size(229, 24);
		optReplacementInstancePropertyOrField.TabIndex = 1;
		optReplacementInstancePropertyOrField.Text = "Instance field/property";
		optReplacementInstancePropertyOrField.UseVisualStyleBackColor = true;
		optReplacementInstancePropertyOrField.CheckedChanged += new System.EventHandler(optReplacementInstancePropertyOrField_CheckedChanged);
		//
		// optReplacementStaticMethod
		//
		optReplacementStaticMethod.Location = new System.Drawing.Point(30, 55);
		optReplacementStaticMethod.Name = "optReplacementStaticMethod";
		optReplacementStaticMethod.Size = new System.Drawing.Size(169, 24);
		optReplacementStaticMethod.TabIndex = 2;
		optReplacementStaticMethod.Text = "Static method";
		optReplacementStaticMethod.UseVisualStyleBackColor = true;
		optReplacementStaticMethod.CheckedChanged += new System.EventHandler(optReplacementStaticMethod_CheckedChanged);
		//
		// optReplacementInstanceMethod
		//
		optReplacementInstanceMethod.Checked = true;
		optReplacementInstanceMethod.Location = new System.Drawing.Point(30, 30);
		optReplacementInstanceMethod.Name = "optReplacementInstanceMethod";
		optReplacementInstanceMethod.Size = new System.Drawing.Size(215, 24);
		optReplacementInstanceMethod.TabIndex = 0;
		optReplacementInstanceMethod.TabStop = true;
		optReplacementInstanceMethod.Text = "Instance method";
		optReplacementInstanceMethod.UseVisualStyleBackColor = true;
		optReplacementInstanceMethod.CheckedChanged += new System.EventHandler(optReplacementInstanceMethod_CheckedChanged);
		//
		// grpOriginal
		//
		grpOriginal.BackColor = System.Drawing.SystemColors.Window;
		grpOriginal.Controls.Add(txtOriginalMemberName);
		grpOriginal.Controls.Add(label1);
		grpOriginal.Controls.Add(numNumberArgs);
		grpOriginal.Controls.Add(lblNumberArgs);
		grpOriginal.Controls.Add(optOriginalConstructor);
		grpOriginal.Controls.Add(optOriginalStaticPropertyOrField);
		grpOriginal.Controls.Add(optOriginalInstancePropertyOrField);
		grpOriginal.Controls.Add(optOriginalStaticMethod);
		grpOriginal.Controls.Add(optOriginalInstanceMethod);
		grpOriginal.Location = new System.Drawing.Point(12, 12);
		grpOriginal.Name = "grpOriginal";
		grpOriginal.Size = new System.Drawing.Size(662, 167);
		grpOriginal.TabIndex = 2;
		grpOriginal.TabStop = false;
		grpOriginal.Text = "Original member";
		//
		// txtOriginalMemberName
		//
		txtOriginalMemberName.Location = new System.Drawing.Point(262, 92);
		txtOriginalMemberName.Name = "txtOriginalMemberName";
		txtOriginalMemberName.Size = new System.Drawing.Size(165, 22);
		txtOriginalMemberName.TabIndex = 6;
		//
		// label1
		//
		label1.Location = new System.Drawing.Point(30, 94);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(225, 20);
		label1.TabIndex = 5;
		label1.Text = "Original member name:";
		//
		// numNumberArgs
		//
		numNumberArgs.Location = new System.Drawing.Point(382, 126);
		numNumberArgs.Maximum = new decimal(new int[] {20, 0, 0, 0});
		numNumberArgs.Name = "numNumberArgs";
		numNumberArgs.Size = new System.Drawing.Size(44, 22);
		numNumberArgs.TabIndex = 8;
		//
		// lblNumberArgs
		//
		lblNumberArgs.Location = new System.Drawing.Point(30, 128);
		lblNumberArgs.Name = "lblNumberArgs";
		lblNumberArgs.Size = new System.Drawing.Size(332, 20);
		lblNumberArgs.TabIndex = 7;
		lblNumberArgs.Text = "Expected number of arguments:";
		//
		// optOriginalConstructor
		//
		optOriginalConstructor.Location = new System.Drawing.Point(503, 55);
		optOriginalConstructor.Name = "optOriginalConstructor";
		optOriginalConstructor.Size = new System.Drawing.Size(154, 24);
		optOriginalConstructor.TabIndex = 4;
		optOriginalConstructor.Text = "Constructor";
		optOriginalConstructor.UseVisualStyleBackColor = true;
		optOriginalConstructor.CheckedChanged += new System.EventHandler(optOriginalConstructor_CheckedChanged);
		//
		// optOriginalStaticPropertyOrField
		//
		optOriginalStaticPropertyOrField.Location = new System.Drawing.Point(265, 55);
		optOriginalStaticPropertyOrField.Name = "optOriginalStaticPropertyOrField";
		optOriginalStaticPropertyOrField.Size = new System.Drawing.Size(215, 24);
		optOriginalStaticPropertyOrField.TabIndex = 3;
		optOriginalStaticPropertyOrField.Text = "Static field/property";
		optOriginalStaticPropertyOrField.UseVisualStyleBackColor = true;
		optOriginalStaticPropertyOrField.CheckedChanged += new System.EventHandler(optOriginalStaticPropertyOrField_CheckedChanged);
		//
		// optOriginalInstancePropertyOrField
		//
		optOriginalInstancePropertyOrField.Location = new System.Drawing.Point(265, 30);
		optOriginalInstancePropertyOrField.Name = "optOriginalInstancePropertyOrField";
		optOriginalInstancePropertyOrField.Size = new System.Drawing.Size(229, 24);
		optOriginalInstancePropertyOrField.TabIndex = 1;
		optOriginalInstancePropertyOrField.Text = "Instance field/property";
		optOriginalInstancePropertyOrField.UseVisualStyleBackColor = true;
		optOriginalInstancePropertyOrField.CheckedChanged += new System.EventHandler(optOriginalInstancePropertyOrField_CheckedChanged);
		//
		// optOriginalStaticMethod
		//
		optOriginalStaticMethod.Location = new System.Drawing.Point(30, 55);
		optOriginalStaticMethod.Name = "optOriginalStaticMethod";
		optOriginalStaticMethod.Size = new System.Drawing.Size(169, 24);
		optOriginalStaticMethod.TabIndex = 2;
		optOriginalStaticMethod.Text = "Static method";
		optOriginalStaticMethod.UseVisualStyleBackColor = true;
		optOriginalStaticMethod.CheckedChanged += new System.EventHandler(optOriginalStaticMethod_CheckedChanged);
		//
		// optOriginalInstanceMethod
		//
		optOriginalInstanceMethod.Checked = true;
		optOriginalInstanceMethod.Location = new System.Drawing.Point(30, 30);
		optOriginalInstanceMethod.Name = "optOriginalInstanceMethod";
		optOriginalInstanceMethod.Size = new System.Drawing.Size(215, 24);
		optOriginalInstanceMethod.TabIndex = 0;
		optOriginalInstanceMethod.TabStop = true;
		optOriginalInstanceMethod.Text = "Instance method";
		optOriginalInstanceMethod.UseVisualStyleBackColor = true;
		optOriginalInstanceMethod.CheckedChanged += new System.EventHandler(optOriginalInstanceMethod_CheckedChanged);
		//
		// frmMemberReplacement
		//
		AcceptButton = cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		CancelButton = cmdCancel;
		this.ClientSize = new System.Drawing.Size(718, 652);
		this.Controls.Add(panel1);
		this.Controls.Add(cmdOK);
		this.Controls.Add(cmdCancel);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = "frmMemberReplacement";
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Member Replacement";
		panel1.ResumeLayout(false);
		grpReplacement.ResumeLayout(false);
		grpReplacement.PerformLayout();
		((System.ComponentModel.ISupportInitialize)numArgBecomingInstance).EndInit();
		grpOriginal.ResumeLayout(false);
		grpOriginal.PerformLayout();
		((System.ComponentModel.ISupportInitialize)numNumberArgs).EndInit();
		this.ResumeLayout(false);
	}
}
