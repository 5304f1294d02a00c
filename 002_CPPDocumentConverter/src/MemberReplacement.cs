/*
 * Implements a modal dialog for creating or editing one MemberReplacementItem, a rule that maps an
 * original member (instance or static method, field or property, or a constructor) to a
 * replacement member. The constructor loads an existing item into the controls in edit mode. The
 * Update* methods then enable or disable controls according to the chosen option pair.
 * Radio-button handlers rerun those methods whenever a selection changes. cmdOK_Click validates
 * the selections, checks the shared duplicate map, and exposes the result through Replacement.
 */
using System;
using System.Windows.Forms;

internal partial class frmMemberReplacement : BaseForm
{
	/// <summary>
	/// Fixed at construction; decides whether every save is checked for duplicates, and whether the
	/// original-constructor option can ever be enabled.
	/// </summary>
	private readonly bool _isNew;
	/// <summary>
	/// Stays null until cmdOK_Click passes every check, so a cancelled dialog leaves Replacement
	/// null.
	/// </summary>
	private MemberReplacementItem _replacement;
	/// <summary>
	/// Supplied by the caller and only read here; it is passed with _typeKeyString to
	/// MemberReplacementList.ReplacementExists.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberReplacementItem>> _duplicateCheckMap = null;
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Button cmdOK = null;
	private System.Windows.Forms.Button cmdCancel = null;
	private System.Windows.Forms.Panel panel1 = null;
	private System.Windows.Forms.GroupBox grpReplacement = null;
	private System.Windows.Forms.Label lblArgOrderingNote4 = null;
	private System.Windows.Forms.Label lblArgOrderingNote3 = null;
	private System.Windows.Forms.Label lblArgOrderingNote2 = null;
	private System.Windows.Forms.Label lblArgOrderingNote1 = null;
	private System.Windows.Forms.CheckBox chkIncludeCommentedOutMemberCall = null;
	private System.Windows.Forms.TextBox txtNewArgumentOrdering = null;
	private System.Windows.Forms.Label lblNewArgumentList = null;
	private System.Windows.Forms.NumericUpDown numArgBecomingInstance = null;
	private System.Windows.Forms.Label lblArgumentBecomingInstanceObject = null;
	private System.Windows.Forms.TextBox txtNewStaticMemberClass = null;
	private System.Windows.Forms.Label lblNewStaticMemberClass = null;
	private System.Windows.Forms.TextBox txtReplacementMemberName = null;
	private System.Windows.Forms.Label lblNewMemberName = null;
	private System.Windows.Forms.RadioButton optReplacementConstructor = null;
	private System.Windows.Forms.RadioButton optReplacementStaticPropertyOrField = null;
	private System.Windows.Forms.RadioButton optReplacementInstancePropertyOrField = null;
	private System.Windows.Forms.RadioButton optReplacementStaticMethod = null;
	private System.Windows.Forms.RadioButton optReplacementInstanceMethod = null;
	private System.Windows.Forms.GroupBox grpOriginal = null;
	private System.Windows.Forms.TextBox txtOriginalMemberName = null;
	private System.Windows.Forms.Label label1 = null;
	private System.Windows.Forms.NumericUpDown numNumberArgs = null;
	private System.Windows.Forms.Label lblNumberArgs = null;
	private System.Windows.Forms.RadioButton optOriginalConstructor = null;
	private System.Windows.Forms.RadioButton optOriginalStaticPropertyOrField = null;
	private System.Windows.Forms.RadioButton optOriginalInstancePropertyOrField = null;
	private System.Windows.Forms.RadioButton optOriginalStaticMethod = null;
	private System.Windows.Forms.RadioButton optOriginalInstanceMethod = null;
	private System.Windows.Forms.Label lblCorePropertyName = null;
	private System.Windows.Forms.Label lblArgOrderingNote5 = null;
	/// <summary>
	/// _originalMemberName is set only in edit mode and stays "" for new items; cmdOK_Click
	/// compares the edited name against it.
	/// </summary>
	private readonly string _originalMemberName = "", _typeKeyString = "";

	public frmMemberReplacement(bool isNew, MemberReplacementItem member, string typeKeyString, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberReplacementItem>> duplicateCheckMap)
	{
		// Must run first, because every control field is null until the designer code creates it.
		InitializeComponent();

		optOriginalInstancePropertyOrField.Text = "Instance field";
		optOriginalStaticPropertyOrField.Text = "Static field";
		optReplacementInstancePropertyOrField.Text = "Instance field/property";
		optReplacementStaticPropertyOrField.Text = "Static field/property";

		_isNew = isNew;
		_duplicateCheckMap = duplicateCheckMap;
		_typeKeyString = typeKeyString;

		// New items keep the designer defaults (instance method on both sides), so only the
		// enable/disable state needs computing.
		if (isNew)
		{
			UpdateOriginalMemberControls();
			UpdateReplacementMemberControls();
			UpdateArgBecomingInstanceControls();
		}
		else
		{
			_originalMemberName = member.OriginalName;
			// UpdateOriginalMemberControls below resets this box's Enabled from the constructor
			// option, so the box ends up disabled only for constructor rules.
			txtOriginalMemberName.Enabled = false;
			txtOriginalMemberName.Text = member.OriginalName;
			// Setting Checked raises the CheckedChanged handlers wired in InitializeComponent, so
			// the Update* methods already run while these values are being loaded.
			optOriginalInstanceMethod.Checked = (member.OriginalIsInstance && member.OriginalIsMethod);
			optOriginalInstancePropertyOrField.Checked = (member.OriginalIsInstance && !member.OriginalIsMethod);
			optOriginalStaticMethod.Checked = (!member.OriginalIsInstance && member.OriginalIsMethod);
			optOriginalStaticPropertyOrField.Checked = (!member.OriginalIsInstance && !member.OriginalIsMethod && !member.OriginalIsConstructor);
			optOriginalConstructor.Checked = member.OriginalIsConstructor;
			numNumberArgs.Value = member.OriginalArgumentCount;
			chkIncludeCommentedOutMemberCall.Checked = member.IncludeCommentedOutCall;
			txtReplacementMemberName.Text = member.ReplacementName;
			optReplacementInstanceMethod.Checked = (member.ReplacementIsInstance && member.ReplacementIsMethod);
			optReplacementInstancePropertyOrField.Checked = (member.ReplacementIsInstance && !member.ReplacementIsMethod);
			optReplacementStaticMethod.Checked = (!member.ReplacementIsInstance && member.ReplacementIsMethod);
			optReplacementStaticPropertyOrField.Checked = (!member.ReplacementIsInstance && !member.ReplacementIsMethod && !member.ReplacementIsConstructor);
			optReplacementConstructor.Checked = member.ReplacementIsConstructor;
			txtNewArgumentOrdering.Text = member.NewArgumentOrdering;
			// Only one of the two replacement-target fields is loaded; for instance replacements
			// the class box keeps its default text, and otherwise the spinner keeps its default of
			// 1.
			if (member.ReplacementIsInstance)
			{
				numArgBecomingInstance.Value = member.ArgumentBecomingInstance;
			}
			else
			{
				txtNewStaticMemberClass.Text = member.StaticMemberClass;
			}

			// Rerun after all values are loaded, because the handlers fired while the controls
			// were only partly filled.
			UpdateOriginalMemberControls();
			UpdateReplacementMemberControls();
			UpdateArgBecomingInstanceControls();

			// A constructor rule being edited keeps its member kinds fixed; otherwise the
			// original-constructor option is closed off, so a saved rule cannot switch into or out
			// of constructor form.
			if (optOriginalConstructor.Checked)
			{
				optOriginalInstanceMethod.Enabled = false;
				optOriginalInstancePropertyOrField.Enabled = false;
				optOriginalStaticMethod.Enabled = false;
				optOriginalStaticPropertyOrField.Enabled = false;
				optReplacementConstructor.Enabled = false;
				optReplacementInstanceMethod.Enabled = false;
				optReplacementInstancePropertyOrField.Enabled = false;
				optReplacementStaticPropertyOrField.Enabled = false;
			}
			else
			{
				optOriginalConstructor.Enabled = false;
			}
		}
	}

	/// <summary>
	/// Read by the caller after the dialog closes with DialogResult.OK; it is null otherwise.
	/// </summary>
	public MemberReplacementItem Replacement
	{
		get
		{
			return _replacement;
		}
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		string memberName = txtOriginalMemberName.Text.Trim();
		// True when either original instance option is checked; the later "instance" checks treat
		// this flag as meaning an instance original.
		bool originalIsStatic = (optOriginalInstanceMethod.Checked || optOriginalInstancePropertyOrField.Checked);
		// True for either original method kind; a constructor or a field/property leaves it false.
		bool originalHasInstanceChild = (optOriginalInstanceMethod.Checked || optOriginalStaticMethod.Checked);
		bool originalIsConstructor = optOriginalConstructor.Checked;
		int originalNumberParameters = Convert.ToInt32(numNumberArgs.Value);
		string replacementMemberName = txtReplacementMemberName.Text.Trim();
		// True for the instance-method and instance-field/property replacements, so a static or
		// constructor replacement leaves it false.
		bool replacementIsMethod = (optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked);
		bool replacementIsConstructor = optReplacementConstructor.Checked;

		// Constructors have no name, so a blank name is accepted for them.
		if (memberName.Length == 0 && !originalIsConstructor)
		{
			MessageUtility.Show(this, "Enter the name of the original member to replace.");
			txtOriginalMemberName.Focus();
			return;
		}

		// An edit that keeps its original name would match its own entry in the map, so the
		// duplicate lookup is skipped for it.
		if (_isNew || memberName != _originalMemberName)
		{
			if (MemberReplacementList.ReplacementExists(_duplicateCheckMap, _typeKeyString, memberName, originalIsStatic, originalHasInstanceChild, originalIsConstructor, originalNumberParameters))
			{
				if (originalIsConstructor)
				{
					MessageUtility.Show(this, "A replacement for this constructor already exists.");
				}
				else
				{
					MessageUtility.Show(this, "A replacement for " + memberName + " already exists.");
				}
				txtOriginalMemberName.Focus();
				return;
			}
		}

		if (replacementMemberName.Length == 0 && !replacementIsConstructor)
		{
			MessageUtility.Show(this, "Enter the name of the member replacing the original member.");
			txtReplacementMemberName.Focus();
			return;
		}
		// The 'instance' token is allowed only when the original is an instance member and the
		// replacement is static or a constructor, because the new argument list is what carries
		// the old instance.
		if (StringUtility.FindIndex(txtNewArgumentOrdering.Text, "instance", 0, true) > -1)
		{
			if (!originalIsStatic)
			{
				MessageUtility.Show(this, "You've entered 'instance' in the new argument list, but the original member is static.");
				txtNewArgumentOrdering.Focus();
				return;
			}
			if (replacementIsMethod)
			{
				MessageUtility.Show(this, "You've entered 'instance' in the new argument list, but the replacement method is an instance method.");
				txtNewArgumentOrdering.Focus();
				return;
			}
		}
		else if (originalIsStatic && !replacementIsMethod)
		{
			if (optReplacementStaticMethod.Checked)
			{
				if (!MessageUtility.Confirm(this, "You are converting an instance member reference to a static method reference, but not using the instance qualifier - are you sure?", true))
				{
					return;
				}
			}
			else if (replacementIsConstructor)
			{
				if (!MessageUtility.Confirm(this, "You are converting an instance member reference to a constructor reference, but not using the instance qualifier - are you sure?", true))
				{
					return;
				}
			}
		}

		// An instance replacement needs an object to qualify it. From a static method, one
		// argument supplies that object; for example, 2 arguments with position 3 is rejected and
		// position 2 is accepted.
		if (replacementIsMethod)
		{
			if (optOriginalStaticMethod.Checked)
			{
				if (originalNumberParameters == 0)
				{
					MessageUtility.Show(this, "The number of arguments must be greater than zero to convert from a static method to an instance member (one argument is used to qualify the member).");
					numNumberArgs.Focus();
					return;
				}
				if (Convert.ToInt32(numArgBecomingInstance.Value) > originalNumberParameters)
				{
					MessageUtility.Show(this, "The position of the argument becoming the instance variable must be less than or equal to the number of expected arguments.");
					numArgBecomingInstance.Focus();
					return;
				}
			}
			else if (!originalHasInstanceChild && !originalIsStatic)
			{
					if (App.IsJavaConverter)
					{
						MessageUtility.Show(this, "A static field cannot be converted to an instance member (there is nothing that can be used as the new instance object).");
						return;
					}
					MessageUtility.Show(this, "A static field or property cannot be converted to an instance member (there is nothing that can be used as the new instance object).");
					return;
			}
		}
		else if (string.IsNullOrEmpty(txtNewStaticMemberClass.Text.Trim()))
		{
			MessageUtility.Show(this, "Enter the name of the class containing the " + (replacementIsConstructor ? "constructor." : "static member " + replacementMemberName + "."));
			txtNewStaticMemberClass.Focus();
			return;
		}

		// The item's fields are read back from the controls. The argument position and class name
		// are stored even when their controls were disabled, and the constructor flags come
		// straight from the radio buttons.
		_replacement = new MemberReplacementItem(txtOriginalMemberName.Text.Trim(), optOriginalInstanceMethod.Checked || optOriginalInstancePropertyOrField.Checked, optOriginalInstanceMethod.Checked || optOriginalStaticMethod.Checked, optOriginalConstructor.Checked, Convert.ToInt32(numNumberArgs.Value), txtReplacementMemberName.Text.Trim(), optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked, optReplacementInstanceMethod.Checked || optReplacementStaticMethod.Checked, optReplacementConstructor.Checked, txtNewStaticMemberClass.Text.Trim(), Convert.ToInt32(numArgBecomingInstance.Value), chkIncludeCommentedOutMemberCall.Checked, txtNewArgumentOrdering.Text.Trim());
		// The OK button has no designer DialogResult, so the result is set here before closing.
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		// cmdCancel's designer DialogResult is Cancel, so closing here returns Cancel and leaves
		// _replacement null.
		Close();
	}

	/// <summary>
	/// Mirrors UpdateReplacementMemberControls. An original constructor can only become a static
	/// method, and only an original static method may become a constructor.
	/// </summary>
	private void UpdateOriginalMemberControls()
	{
		bool checkMethod = optOriginalStaticMethod.Checked || optOriginalInstanceMethod.Checked || optOriginalConstructor.Checked;

		// The argument count matters only for methods and constructors, since fields and
		// properties take no arguments.
		lblNumberArgs.Enabled = checkMethod;
		numNumberArgs.Enabled = checkMethod;
		txtOriginalMemberName.Enabled = !optOriginalConstructor.Checked;
		optReplacementConstructor.Enabled = optOriginalStaticMethod.Checked;
		optReplacementInstanceMethod.Enabled = !optOriginalConstructor.Checked;
		optReplacementInstancePropertyOrField.Enabled = !optOriginalConstructor.Checked;
		optReplacementStaticPropertyOrField.Enabled = !optOriginalConstructor.Checked;

		// Forcing the static-method replacement raises its handler, which refreshes the
		// replacement-side controls.
		if (optOriginalConstructor.Checked)
		{
			optReplacementStaticMethod.Checked = true;
		}
	}

	/// <summary>
	/// CheckedChanged fires for both the button being unchecked and the one being checked, so each
	/// handler acts only on the checked one, and each switch is handled once.
	/// </summary>
	private void optOriginalInstanceMethod_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOriginalInstanceMethod.Checked)
		{
			UpdateOriginalMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	private void optOriginalInstancePropertyOrField_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOriginalInstancePropertyOrField.Checked)
		{
			UpdateOriginalMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	private void optOriginalStaticMethod_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOriginalStaticMethod.Checked)
		{
			UpdateOriginalMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	private void optOriginalStaticPropertyOrField_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOriginalStaticPropertyOrField.Checked)
		{
			UpdateOriginalMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	private void optOriginalConstructor_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOriginalConstructor.Checked)
		{
			UpdateOriginalMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	/// <summary>
	/// Instance replacements use an argument as the target object, while static and constructor
	/// replacements need a class name, so the two inputs are enabled in opposite states.
	/// </summary>
	private void UpdateReplacementMemberControls()
	{
		bool methodConversion = (optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked);

		txtNewStaticMemberClass.Enabled = !methodConversion;
		lblNewStaticMemberClass.Enabled = !methodConversion;
		lblArgumentBecomingInstanceObject.Enabled = methodConversion;
		numArgBecomingInstance.Enabled = methodConversion;

		lblNewMemberName.Enabled = !optReplacementConstructor.Checked;
		txtReplacementMemberName.Enabled = !optReplacementConstructor.Checked;
		// The original-constructor option opens only for new items, keeping edited rules in their
		// loaded form.
		optOriginalConstructor.Enabled = _isNew && !optReplacementConstructor.Checked;
		optOriginalInstanceMethod.Enabled = !optReplacementConstructor.Checked;
		optOriginalInstancePropertyOrField.Enabled = !optReplacementConstructor.Checked;
		optOriginalStaticPropertyOrField.Enabled = !optReplacementConstructor.Checked;

		if (optReplacementConstructor.Checked)
		{
			// A constructor replacement is allowed only from a static method, so that original
			// kind is forced. Its handler then reruns UpdateOriginalMemberControls, which keeps
			// optReplacementConstructor enabled.
			optOriginalStaticMethod.Checked = true;
		}

		// Field and property replacements take no arguments, so the argument list and its notes
		// are enabled only for methods and constructors.
		bool replacementConstructorOrFieldConversion = (optReplacementInstanceMethod.Checked || optReplacementStaticMethod.Checked || optReplacementConstructor.Checked);

		lblNewArgumentList.Enabled = replacementConstructorOrFieldConversion;
		txtNewArgumentOrdering.Enabled = replacementConstructorOrFieldConversion;
		lblArgOrderingNote1.Enabled = replacementConstructorOrFieldConversion;
		lblArgOrderingNote2.Enabled = replacementConstructorOrFieldConversion;
		lblArgOrderingNote3.Enabled = replacementConstructorOrFieldConversion;
		lblArgOrderingNote4.Enabled = replacementConstructorOrFieldConversion;
		lblArgOrderingNote5.Enabled = replacementConstructorOrFieldConversion;
	}

	private void optReplacementInstanceMethod_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optReplacementInstanceMethod.Checked)
		{
			UpdateReplacementMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	private void optReplacementInstancePropertyOrField_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optReplacementInstancePropertyOrField.Checked)
		{
			UpdateReplacementMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	private void optReplacementStaticMethod_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optReplacementStaticMethod.Checked)
		{
			UpdateReplacementMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	private void optReplacementStaticPropertyOrField_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optReplacementStaticPropertyOrField.Checked)
		{
			UpdateReplacementMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	private void optReplacementConstructor_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optReplacementConstructor.Checked)
		{
			UpdateReplacementMemberControls();
			UpdateArgBecomingInstanceControls();
		}
	}

	/// <summary>
	/// Must run after UpdateReplacementMemberControls, which enables the spinner for any instance
	/// replacement; this method narrows it to the static-method-to-instance-member case that
	/// cmdOK_Click validates.
	/// </summary>
	private void UpdateArgBecomingInstanceControls()
	{
		bool methodConversion = (optOriginalStaticMethod.Checked && (optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked));

		lblArgumentBecomingInstanceObject.Enabled = methodConversion;
		numArgBecomingInstance.Enabled = methodConversion;
	}

	/// <summary>
	/// Releases the designer component container together with the form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && !(components is null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates and lays out both group boxes and wires every CheckedChanged and Click handler. It
	/// checks instance method on both sides by default, limits the argument count to 0–20 and the
	/// instance position to 1–20, and maps Enter and Escape to OK and Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdOK = new System.Windows.Forms.Button();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.grpReplacement = new System.Windows.Forms.GroupBox();
		this.lblCorePropertyName = new System.Windows.Forms.Label();
		this.lblArgOrderingNote4 = new System.Windows.Forms.Label();
		this.lblArgOrderingNote5 = new System.Windows.Forms.Label();
		this.lblArgOrderingNote3 = new System.Windows.Forms.Label();
		this.lblArgOrderingNote2 = new System.Windows.Forms.Label();
		this.lblArgOrderingNote1 = new System.Windows.Forms.Label();
		this.chkIncludeCommentedOutMemberCall = new System.Windows.Forms.CheckBox();
		this.txtNewArgumentOrdering = new System.Windows.Forms.TextBox();
		this.lblNewArgumentList = new System.Windows.Forms.Label();
		this.numArgBecomingInstance = new System.Windows.Forms.NumericUpDown();
		this.lblArgumentBecomingInstanceObject = new System.Windows.Forms.Label();
		this.txtNewStaticMemberClass = new System.Windows.Forms.TextBox();
		this.lblNewStaticMemberClass = new System.Windows.Forms.Label();
		this.txtReplacementMemberName = new System.Windows.Forms.TextBox();
		this.lblNewMemberName = new System.Windows.Forms.Label();
		this.optReplacementConstructor = new System.Windows.Forms.RadioButton();
		this.optReplacementStaticPropertyOrField = new System.Windows.Forms.RadioButton();
		this.optReplacementInstancePropertyOrField = new System.Windows.Forms.RadioButton();
		this.optReplacementStaticMethod = new System.Windows.Forms.RadioButton();
		this.optReplacementInstanceMethod = new System.Windows.Forms.RadioButton();
		this.grpOriginal = new System.Windows.Forms.GroupBox();
		this.txtOriginalMemberName = new System.Windows.Forms.TextBox();
		this.label1 = new System.Windows.Forms.Label();
		this.numNumberArgs = new System.Windows.Forms.NumericUpDown();
		this.lblNumberArgs = new System.Windows.Forms.Label();
		this.optOriginalConstructor = new System.Windows.Forms.RadioButton();
		this.optOriginalStaticPropertyOrField = new System.Windows.Forms.RadioButton();
		this.optOriginalInstancePropertyOrField = new System.Windows.Forms.RadioButton();
		this.optOriginalStaticMethod = new System.Windows.Forms.RadioButton();
		this.optOriginalInstanceMethod = new System.Windows.Forms.RadioButton();
		this.panel1.SuspendLayout();
		this.grpReplacement.SuspendLayout();
		((System.ComponentModel.ISupportInitialize) this.numArgBecomingInstance).BeginInit();
		this.grpOriginal.SuspendLayout();
		((System.ComponentModel.ISupportInitialize) this.numNumberArgs).BeginInit();
		this.SuspendLayout();
	//
	// cmdOK
	//
		this.cmdOK.Location = new System.Drawing.Point(498, 608);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 2;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
	//
	// cmdCancel
	//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(604, 608);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 3;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
	//
	// panel1
	//
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.grpReplacement);
		this.panel1.Controls.Add(this.grpOriginal);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(689, 582);
		this.panel1.TabIndex = 4;
	//
	// grpReplacement
	//
		this.grpReplacement.Controls.Add(this.lblCorePropertyName);
		this.grpReplacement.Controls.Add(this.lblArgOrderingNote4);
		this.grpReplacement.Controls.Add(this.lblArgOrderingNote5);
		this.grpReplacement.Controls.Add(this.lblArgOrderingNote3);
		this.grpReplacement.Controls.Add(this.lblArgOrderingNote2);
		this.grpReplacement.Controls.Add(this.lblArgOrderingNote1);
		this.grpReplacement.Controls.Add(this.chkIncludeCommentedOutMemberCall);
		this.grpReplacement.Controls.Add(this.txtNewArgumentOrdering);
		this.grpReplacement.Controls.Add(this.lblNewArgumentList);
		this.grpReplacement.Controls.Add(this.numArgBecomingInstance);
		this.grpReplacement.Controls.Add(this.lblArgumentBecomingInstanceObject);
		this.grpReplacement.Controls.Add(this.txtNewStaticMemberClass);
		this.grpReplacement.Controls.Add(this.lblNewStaticMemberClass);
		this.grpReplacement.Controls.Add(this.txtReplacementMemberName);
		this.grpReplacement.Controls.Add(this.lblNewMemberName);
		this.grpReplacement.Controls.Add(this.optReplacementConstructor);
		this.grpReplacement.Controls.Add(this.optReplacementStaticPropertyOrField);
		this.grpReplacement.Controls.Add(this.optReplacementInstancePropertyOrField);
		this.grpReplacement.Controls.Add(this.optReplacementStaticMethod);
		this.grpReplacement.Controls.Add(this.optReplacementInstanceMethod);
		this.grpReplacement.Location = new System.Drawing.Point(12, 187);
		this.grpReplacement.Name = "grpReplacement";
		this.grpReplacement.Size = new System.Drawing.Size(662, 380);
		this.grpReplacement.TabIndex = 3;
		this.grpReplacement.TabStop = false;
		this.grpReplacement.Text = "Replacement member";
	//
	// lblCorePropertyName
	//
		this.lblCorePropertyName.Location = new System.Drawing.Point(431, 158);
		this.lblCorePropertyName.Name = "lblCorePropertyName";
		this.lblCorePropertyName.Size = new System.Drawing.Size(226, 20);
		this.lblCorePropertyName.TabIndex = 10;
		this.lblCorePropertyName.Text = "(name without 'get' or 'set')";
		this.lblCorePropertyName.Visible = false;
	//
	// lblArgOrderingNote4
	//
		this.lblArgOrderingNote4.Location = new System.Drawing.Point(60, 323);
		this.lblArgOrderingNote4.Name = "lblArgOrderingNote4";
		this.lblArgOrderingNote4.Size = new System.Drawing.Size(390, 20);
		this.lblArgOrderingNote4.TabIndex = 18;
		this.lblArgOrderingNote4.Text = "All other tokens are included as literals.";
	//
	// lblArgOrderingNote5
	//
		this.lblArgOrderingNote5.Location = new System.Drawing.Point(60, 348);
		this.lblArgOrderingNote5.Name = "lblArgOrderingNote5";
		this.lblArgOrderingNote5.Size = new System.Drawing.Size(351, 20);
		this.lblArgOrderingNote5.TabIndex = 19;
		this.lblArgOrderingNote5.Text = "Example: a1, a3, a2, instance";
	//
	// lblArgOrderingNote3
	//
		this.lblArgOrderingNote3.Location = new System.Drawing.Point(60, 301);
		this.lblArgOrderingNote3.Name = "lblArgOrderingNote3";
		this.lblArgOrderingNote3.Size = new System.Drawing.Size(390, 20);
		this.lblArgOrderingNote3.TabIndex = 17;
		this.lblArgOrderingNote3.Text = "For the original instance, use 'instance'.";
	//
	// lblArgOrderingNote2
	//
		this.lblArgOrderingNote2.Location = new System.Drawing.Point(60, 279);
		this.lblArgOrderingNote2.Name = "lblArgOrderingNote2";
		this.lblArgOrderingNote2.Size = new System.Drawing.Size(541, 20);
		this.lblArgOrderingNote2.TabIndex = 16;
		this.lblArgOrderingNote2.Text = "Use 'a' for original arguments + the original 1-based position.";
	//
	// lblArgOrderingNote1
	//
		this.lblArgOrderingNote1.Location = new System.Drawing.Point(60, 257);
		this.lblArgOrderingNote1.Name = "lblArgOrderingNote1";
		this.lblArgOrderingNote1.Size = new System.Drawing.Size(305, 20);
		this.lblArgOrderingNote1.TabIndex = 15;
		this.lblArgOrderingNote1.Text = "Use a comma-delimited list.";
	//
	// chkIncludeCommentedOutMemberCall
	//
		this.chkIncludeCommentedOutMemberCall.Location = new System.Drawing.Point(30, 95);
		this.chkIncludeCommentedOutMemberCall.Name = "chkIncludeCommentedOutMemberCall";
		this.chkIncludeCommentedOutMemberCall.Size = new System.Drawing.Size(440, 24);
		this.chkIncludeCommentedOutMemberCall.TabIndex = 5;
		this.chkIncludeCommentedOutMemberCall.Text = "Include the original statement as a comment";
		this.chkIncludeCommentedOutMemberCall.UseVisualStyleBackColor = true;
	//
	// txtNewArgumentOrdering
	//
		this.txtNewArgumentOrdering.Location = new System.Drawing.Point(262, 224);
		this.txtNewArgumentOrdering.Name = "txtNewArgumentOrdering";
		this.txtNewArgumentOrdering.Size = new System.Drawing.Size(165, 22);
		this.txtNewArgumentOrdering.TabIndex = 14;
	//
	// lblNewArgumentList
	//
		this.lblNewArgumentList.Location = new System.Drawing.Point(30, 226);
		this.lblNewArgumentList.Name = "lblNewArgumentList";
		this.lblNewArgumentList.Size = new System.Drawing.Size(218, 20);
		this.lblNewArgumentList.TabIndex = 13;
		this.lblNewArgumentList.Text = "New argument list";
	//
	// numArgBecomingInstance
	//
		this.numArgBecomingInstance.Location = new System.Drawing.Point(383, 122);
		this.numArgBecomingInstance.Maximum = new decimal(new int[]{20,0,0,0});
		this.numArgBecomingInstance.Minimum = new decimal(new int[]{1,0,0,0});
		this.numArgBecomingInstance.Name = "numArgBecomingInstance";
		this.numArgBecomingInstance.Size = new System.Drawing.Size(44, 22);
		this.numArgBecomingInstance.TabIndex = 7;
		this.numArgBecomingInstance.Value = new decimal(new int[]{1,0,0,0});
	//
	// lblArgumentBecomingInstanceObject
	//
		this.lblArgumentBecomingInstanceObject.Location = new System.Drawing.Point(30, 124);
		this.lblArgumentBecomingInstanceObject.Name = "lblArgumentBecomingInstanceObject";
		this.lblArgumentBecomingInstanceObject.Size = new System.Drawing.Size(348, 20);
		this.lblArgumentBecomingInstanceObject.TabIndex = 6;
		this.lblArgumentBecomingInstanceObject.Text = "Argument becoming the instance variable";
	//
	// txtNewStaticMemberClass
	//
		this.txtNewStaticMemberClass.Location = new System.Drawing.Point(262, 190);
		this.txtNewStaticMemberClass.Name = "txtNewStaticMemberClass";
		this.txtNewStaticMemberClass.Size = new System.Drawing.Size(165, 22);
		this.txtNewStaticMemberClass.TabIndex = 12;
	//
	// lblNewStaticMemberClass
	//
		this.lblNewStaticMemberClass.Location = new System.Drawing.Point(30, 192);
		this.lblNewStaticMemberClass.Name = "lblNewStaticMemberClass";
		this.lblNewStaticMemberClass.Size = new System.Drawing.Size(155, 20);
		this.lblNewStaticMemberClass.TabIndex = 11;
		this.lblNewStaticMemberClass.Text = "New class";
	//
	// txtReplacementMemberName
	//
		this.txtReplacementMemberName.Location = new System.Drawing.Point(262, 156);
		this.txtReplacementMemberName.Name = "txtReplacementMemberName";
		this.txtReplacementMemberName.Size = new System.Drawing.Size(165, 22);
		this.txtReplacementMemberName.TabIndex = 9;
	//
	// lblNewMemberName
	//
		this.lblNewMemberName.Location = new System.Drawing.Point(30, 158);
		this.lblNewMemberName.Name = "lblNewMemberName";
		this.lblNewMemberName.Size = new System.Drawing.Size(223, 20);
		this.lblNewMemberName.TabIndex = 8;
		this.lblNewMemberName.Text = "New member name";
	//
	// optReplacementConstructor
	//
		this.optReplacementConstructor.Location = new System.Drawing.Point(500, 55);
		this.optReplacementConstructor.Name = "optReplacementConstructor";
		this.optReplacementConstructor.Size = new System.Drawing.Size(154, 24);
		this.optReplacementConstructor.TabIndex = 4;
		this.optReplacementConstructor.Text = "Constructor";
		this.optReplacementConstructor.UseVisualStyleBackColor = true;
		this.optReplacementConstructor.CheckedChanged += new System.EventHandler(this.optReplacementConstructor_CheckedChanged);
	//
	// optReplacementStaticPropertyOrField
	//
		this.optReplacementStaticPropertyOrField.Location = new System.Drawing.Point(265, 55);
		this.optReplacementStaticPropertyOrField.Name = "optReplacementStaticPropertyOrField";
		this.optReplacementStaticPropertyOrField.Size = new System.Drawing.Size(215, 24);
		this.optReplacementStaticPropertyOrField.TabIndex = 3;
		this.optReplacementStaticPropertyOrField.Text = "Static field/property";
		this.optReplacementStaticPropertyOrField.UseVisualStyleBackColor = true;
		this.optReplacementStaticPropertyOrField.CheckedChanged += new System.EventHandler(this.optReplacementStaticPropertyOrField_CheckedChanged);
	//
	// optReplacementInstancePropertyOrField
	//
		this.optReplacementInstancePropertyOrField.Location = new System.Drawing.Point(265, 30);
		this.optReplacementInstancePropertyOrField.Name = "optReplacementInstancePropertyOrField";
		this.optReplacementInstancePropertyOrField.Size = new System.Drawing.Size(229, 24);
		this.optReplacementInstancePropertyOrField.TabIndex = 1;
		this.optReplacementInstancePropertyOrField.Text = "Instance field/property";
		this.optReplacementInstancePropertyOrField.UseVisualStyleBackColor = true;
		this.optReplacementInstancePropertyOrField.CheckedChanged += new System.EventHandler(this.optReplacementInstancePropertyOrField_CheckedChanged);
	//
	// optReplacementStaticMethod
	//
		this.optReplacementStaticMethod.Location = new System.Drawing.Point(30, 55);
		this.optReplacementStaticMethod.Name = "optReplacementStaticMethod";
		this.optReplacementStaticMethod.Size = new System.Drawing.Size(225, 24);
		this.optReplacementStaticMethod.TabIndex = 2;
		this.optReplacementStaticMethod.Text = "Static method";
		this.optReplacementStaticMethod.UseVisualStyleBackColor = true;
		this.optReplacementStaticMethod.CheckedChanged += new System.EventHandler(this.optReplacementStaticMethod_CheckedChanged);
	//
	// optReplacementInstanceMethod
	//
		this.optReplacementInstanceMethod.Checked = true;
		this.optReplacementInstanceMethod.Location = new System.Drawing.Point(30, 30);
		this.optReplacementInstanceMethod.Name = "optReplacementInstanceMethod";
		this.optReplacementInstanceMethod.Size = new System.Drawing.Size(225, 24);
		this.optReplacementInstanceMethod.TabIndex = 0;
		this.optReplacementInstanceMethod.TabStop = true;
		this.optReplacementInstanceMethod.Text = "Instance method";
		this.optReplacementInstanceMethod.UseVisualStyleBackColor = true;
		this.optReplacementInstanceMethod.CheckedChanged += new System.EventHandler(this.optReplacementInstanceMethod_CheckedChanged);
	//
	// grpOriginal
	//
		this.grpOriginal.Controls.Add(this.txtOriginalMemberName);
		this.grpOriginal.Controls.Add(this.label1);
		this.grpOriginal.Controls.Add(this.numNumberArgs);
		this.grpOriginal.Controls.Add(this.lblNumberArgs);
		this.grpOriginal.Controls.Add(this.optOriginalConstructor);
		this.grpOriginal.Controls.Add(this.optOriginalStaticPropertyOrField);
		this.grpOriginal.Controls.Add(this.optOriginalInstancePropertyOrField);
		this.grpOriginal.Controls.Add(this.optOriginalStaticMethod);
		this.grpOriginal.Controls.Add(this.optOriginalInstanceMethod);
		this.grpOriginal.Location = new System.Drawing.Point(12, 12);
		this.grpOriginal.Name = "grpOriginal";
		this.grpOriginal.Size = new System.Drawing.Size(662, 167);
		this.grpOriginal.TabIndex = 2;
		this.grpOriginal.TabStop = false;
		this.grpOriginal.Text = "Original member";
	//
	// txtOriginalMemberName
	//
		this.txtOriginalMemberName.Location = new System.Drawing.Point(262, 92);
		this.txtOriginalMemberName.Name = "txtOriginalMemberName";
		this.txtOriginalMemberName.Size = new System.Drawing.Size(165, 22);
		this.txtOriginalMemberName.TabIndex = 6;
	//
	// label1
	//
		this.label1.Location = new System.Drawing.Point(30, 94);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(225, 20);
		this.label1.TabIndex = 5;
		this.label1.Text = "Original member name";
	//
	// numNumberArgs
	//
		this.numNumberArgs.Location = new System.Drawing.Point(382, 126);
		this.numNumberArgs.Maximum = new decimal(new int[]{20,0,0,0});
		this.numNumberArgs.Name = "numNumberArgs";
		this.numNumberArgs.Size = new System.Drawing.Size(44, 22);
		this.numNumberArgs.TabIndex = 8;
	//
	// lblNumberArgs
	//
		this.lblNumberArgs.Location = new System.Drawing.Point(30, 128);
		this.lblNumberArgs.Name = "lblNumberArgs";
		this.lblNumberArgs.Size = new System.Drawing.Size(332, 20);
		this.lblNumberArgs.TabIndex = 7;
		this.lblNumberArgs.Text = "Expected number of arguments";
	//
	// optOriginalConstructor
	//
		this.optOriginalConstructor.Location = new System.Drawing.Point(500, 55);
		this.optOriginalConstructor.Name = "optOriginalConstructor";
		this.optOriginalConstructor.Size = new System.Drawing.Size(154, 24);
		this.optOriginalConstructor.TabIndex = 4;
		this.optOriginalConstructor.Text = "Constructor";
		this.optOriginalConstructor.UseVisualStyleBackColor = true;
		this.optOriginalConstructor.CheckedChanged += new System.EventHandler(this.optOriginalConstructor_CheckedChanged);
	//
	// optOriginalStaticPropertyOrField
	//
		this.optOriginalStaticPropertyOrField.Location = new System.Drawing.Point(265, 55);
		this.optOriginalStaticPropertyOrField.Name = "optOriginalStaticPropertyOrField";
		this.optOriginalStaticPropertyOrField.Size = new System.Drawing.Size(215, 24);
		this.optOriginalStaticPropertyOrField.TabIndex = 3;
		this.optOriginalStaticPropertyOrField.Text = "Static field/property";
		this.optOriginalStaticPropertyOrField.UseVisualStyleBackColor = true;
		this.optOriginalStaticPropertyOrField.CheckedChanged += new System.EventHandler(this.optOriginalStaticPropertyOrField_CheckedChanged);
	//
	// optOriginalInstancePropertyOrField
	//
		this.optOriginalInstancePropertyOrField.Location = new System.Drawing.Point(265, 30);
		this.optOriginalInstancePropertyOrField.Name = "optOriginalInstancePropertyOrField";
		this.optOriginalInstancePropertyOrField.Size = new System.Drawing.Size(229, 24);
		this.optOriginalInstancePropertyOrField.TabIndex = 1;
		this.optOriginalInstancePropertyOrField.Text = "Instance field/property";
		this.optOriginalInstancePropertyOrField.UseVisualStyleBackColor = true;
		this.optOriginalInstancePropertyOrField.CheckedChanged += new System.EventHandler(this.optOriginalInstancePropertyOrField_CheckedChanged);
	//
	// optOriginalStaticMethod
	//
		this.optOriginalStaticMethod.Location = new System.Drawing.Point(30, 55);
		this.optOriginalStaticMethod.Name = "optOriginalStaticMethod";
		this.optOriginalStaticMethod.Size = new System.Drawing.Size(215, 24);
		this.optOriginalStaticMethod.TabIndex = 2;
		this.optOriginalStaticMethod.Text = "Static method";
		this.optOriginalStaticMethod.UseVisualStyleBackColor = true;
		this.optOriginalStaticMethod.CheckedChanged += new System.EventHandler(this.optOriginalStaticMethod_CheckedChanged);
	//
	// optOriginalInstanceMethod
	//
		this.optOriginalInstanceMethod.Checked = true;
		this.optOriginalInstanceMethod.Location = new System.Drawing.Point(30, 30);
		this.optOriginalInstanceMethod.Name = "optOriginalInstanceMethod";
		this.optOriginalInstanceMethod.Size = new System.Drawing.Size(215, 24);
		this.optOriginalInstanceMethod.TabIndex = 0;
		this.optOriginalInstanceMethod.TabStop = true;
		this.optOriginalInstanceMethod.Text = "Instance method";
		this.optOriginalInstanceMethod.UseVisualStyleBackColor = true;
		this.optOriginalInstanceMethod.CheckedChanged += new System.EventHandler(this.optOriginalInstanceMethod_CheckedChanged);
	//
	// frmMemberReplacement
	//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(718, 652);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmMemberReplacement";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Member Replacement";
		this.panel1.ResumeLayout(false);
		this.grpReplacement.ResumeLayout(false);
		this.grpReplacement.PerformLayout();
		((System.ComponentModel.ISupportInitialize) this.numArgBecomingInstance).EndInit();
		this.grpOriginal.ResumeLayout(false);
		this.grpOriginal.PerformLayout();
		((System.ComponentModel.ISupportInitialize) this.numNumberArgs).EndInit();
		this.ResumeLayout(false);
	}
}
