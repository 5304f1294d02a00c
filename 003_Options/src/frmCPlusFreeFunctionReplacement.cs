/*
 * Collects one rule that maps a C++ free function, identified by its name, optional namespace and
 * minimum argument count, onto an instance or static method or property. One constructor starts a
 * new rule, and the other loads an existing rule and locks the function name. The radio buttons'
 * CheckedChanged handlers switch between the argument-position control and the static-class box.
 * Clicking OK checks the inputs against each other and against existingReplacements, then builds
 * the rule that Replacement returns and closes with DialogResult.OK. In the free edition the
 * property options are hidden and the lower controls move up.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


internal class frmCPlusFreeFunctionReplacement : BaseForm
{
    /// <summary>
    /// Set only by the constructor that takes just the list, so OK always runs the duplicate check
    /// for a new rule.
    /// </summary>
    private readonly bool isNewReplacement;

    /// <summary>
    /// Stays null unless OK passes every check, so a cancelled or closed dialog leaves Replacement
    /// null.
    /// </summary>
    private FunctionReplacement result;

    private System.ComponentModel.IContainer components;
    private Panel panel1;
    private NumericUpDown numMaxNumberArgs;
    private Label label2;
    private NumericUpDown numArgBecomingInstance;
    private Label lblPosition;
    private TextBox txtStaticMemberClass;
    private Label lblStaticMemberClassName;
    private Label label4;
    private NumericUpDown numMinNumberArgs;
    private Label label3;
    private TextBox txtReplacementMethod;
    private TextBox txtFunctionToReplace;
    private Label lblReplacementMember;
    private Label label1;
    private Button cmdOK;
    private Button cmdCancel;
    private RadioButton optStaticProperty;
    private RadioButton optInstanceProperty;
    private RadioButton optStaticMethod;
    private RadioButton optInstanceMethod;
    private TextBox txtFunctionNamespace;
    private Label label5;
    /// <summary>
    /// Name, namespace and minimum argument count of the rule being edited, used to skip the
    /// duplicate check when none of them changed. The name stays empty for a new rule.
    /// </summary>
    private readonly string originalFunctionName = "";
    private readonly string originalFunctionNamespace = "";
    private readonly int originalMinNumberArgs;
    /// <summary>
    /// Rules already defined, searched on OK for one with the same name, namespace and minimum
    /// argument count.
    /// </summary>
    private readonly List<FunctionReplacement> existingReplacements = new List<FunctionReplacement>();

    public frmCPlusFreeFunctionReplacement(List<FunctionReplacement> replacements) : base()
    {
        InitializeComponent();

        existingReplacements = replacements;
        isNewReplacement = true;
        // Matches the designer default, where the instance method option starts checked.
        EnableInstanceSettings();
        if (!App.IsPremium)
        {
            // Runs after InitializeComponent because it shifts controls by a fixed amount from
            // their designer positions; calling it a second time would shift them again.
            AdjustForFreeEdition();
        }
    }

    public frmCPlusFreeFunctionReplacement(FunctionReplacement replacement, List<FunctionReplacement> replacements) : base()
    {
        InitializeComponent();

        existingReplacements = replacements;

        originalFunctionName = replacement.FunctionName;
        originalFunctionNamespace = replacement.FunctionNamespace;
        originalMinNumberArgs = replacement.MinNumberArgs;
        if (replacement.IsInstance)
        {
            EnableInstanceSettings();
        }
        else
        {
            EnableStaticSettings();
        }

        // The name box is locked, so an edited rule's key can change only through its namespace or
        // minimum argument count.
        txtFunctionToReplace.Enabled = false;
        txtFunctionToReplace.Text = replacement.FunctionName;
        txtFunctionNamespace.Text = replacement.FunctionNamespace;
        // The value must lie within the control's range of 0 to 20 set in InitializeComponent,
        // since NumericUpDown throws on values outside its range. Setting the minimum first can
        // raise the maximum through numMinNumberArgs_ValueChanged, and the next line then
        // overwrites it with the stored maximum.
        numMinNumberArgs.Value = replacement.MinNumberArgs;
        numMaxNumberArgs.Value = replacement.MaxNumberArgs;
        // Exactly one of the four flags is true, and checking it fires that button's
        // CheckedChanged handler, which enables the matching instance or static controls again.
        optInstanceMethod.Checked = (replacement.IsInstance && replacement.IsMethod);
        optInstanceProperty.Checked = (replacement.IsInstance && !replacement.IsMethod);
        optStaticMethod.Checked = (!replacement.IsInstance && replacement.IsMethod);
        optStaticProperty.Checked = (!replacement.IsInstance && !replacement.IsMethod);

        txtReplacementMethod.Text = replacement.ReplacementName;
        if (replacement.IsInstance)
        {
            // Must lie between 1 and 20, the limits set on numArgBecomingInstance.
            numArgBecomingInstance.Value = replacement.ArgBecomingInstance;
        }
        else
        {
            txtStaticMemberClass.Text = replacement.StaticMemberClass;
        }

        if (!App.IsPremium)
        {
            AdjustForFreeEdition();
        }
    }

    /// <summary>
    /// Null until OK succeeds, so read it only after the dialog returns DialogResult.OK.
    /// </summary>
    public FunctionReplacement Replacement
    {
        get
        {
            return result;
        }
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        // first do various checks for valid input

        int c = Convert.ToInt32(numMinNumberArgs.Value);
        int i = Convert.ToInt32(numMaxNumberArgs.Value);

        // numMinNumberArgs_ValueChanged only raises the maximum when the minimum rises, so the
        // user can still lower the maximum below the minimum; for example, a minimum of 3 with a
        // maximum of 2 is refused here.
        if (i < c)
        {
            MessageBoxHelper.Show(this, "The maximum number of arguments must be greater than or equal to the minimum number of arguments.");
            numMinNumberArgs.Focus();
            return;
        }

        if (txtFunctionToReplace.Text.Trim().Length == 0)
        {
            MessageBoxHelper.Show(this, "Enter the name of the C++ free function to replace.");
            txtFunctionToReplace.Focus();
            return;
        }

        // check for duplicate replacements in other data grid rows
        if (isNewReplacement || txtFunctionToReplace.Text.Trim() != originalFunctionName || txtFunctionNamespace.Text.Trim() != originalFunctionNamespace || c != originalMinNumberArgs)
        {
            foreach (FunctionReplacement row in existingReplacements)
            {
                // Plain string equality on trimmed text, so names that differ only in case count
                // as distinct, and two rules may share a name and namespace if their minimum
                // counts differ.
                if (row.FunctionName == txtFunctionToReplace.Text.Trim() && row.FunctionNamespace == txtFunctionNamespace.Text.Trim() && row.MinNumberArgs == c)
                {
                    // With a namespace the message shows the qualified form; for example,
                    // namespace "std", name "abs" and c = 1 give "A replacement for std::abs with
                    // 1 argument already exists."
                    if (row.FunctionNamespace.Length > 0)
                    {
                        MessageBoxHelper.Show(this, "A replacement for " + row.FunctionNamespace + "::" + txtFunctionToReplace.Text.Trim() + " with " + c.ToString() + " " + (c == 1 ? "argument" : "arguments") + " already exists.");
                    }
                    else
                    {
                        MessageBoxHelper.Show(this, "A replacement for " + txtFunctionToReplace.Text.Trim() + " with " + c.ToString() + " " + (c == 1 ? "argument" : "arguments") + " already exists.");
                    }

                    txtFunctionToReplace.Focus();
                    return;
                }
            }
        }

        if (txtReplacementMethod.Text.Trim().Length == 0)
        {
            MessageBoxHelper.Show(this, "Enter the name of the method replacing the C++ free function.");
            txtReplacementMethod.Focus();
            return;
        }

        if (optStaticMethod.Checked || optStaticProperty.Checked)
        {
            // A static property takes no arguments, so any minimum above zero is refused.
            if (c > 0 && optStaticProperty.Checked)
            {
                MessageBoxHelper.Show(this, "The number of arguments must be zero to convert to a static property.");
                numMinNumberArgs.Focus();
                return;
            }

            if (txtStaticMemberClass.Text.Trim().Length == 0)
            {
                MessageBoxHelper.Show(this, "Enter the name of the class containing the static member " + txtReplacementMethod.Text.Trim() + ".");
                txtStaticMemberClass.Focus();
                return;
            }
        }

        if (optInstanceMethod.Checked || optInstanceProperty.Checked)
        {
            // An instance method needs at least one argument that can become the object it is
            // called on.
            if (c == 0 && optInstanceMethod.Checked)
            {
                MessageBoxHelper.Show(this, "The number of arguments must be greater than zero to convert to an instance method.");
                numMinNumberArgs.Focus();
                return;
            }

            if (c != 1 && i != 1 && optInstanceProperty.Checked)
            {
                MessageBoxHelper.Show(this, "There must be exactly one expected argument in order to convert to an instance property.");
                numMinNumberArgs.Focus();
                return;
            }

            // The chosen argument must exist in every matching call; for example, with a minimum
            // of 2, position 3 is refused while 1 or 2 pass.
            if (Convert.ToInt32(numArgBecomingInstance.Value) > c)
            {
                MessageBoxHelper.Show(this, "The position of the argument becoming the instance variable must be less than or equal to the minimum number of expected arguments.");
                numArgBecomingInstance.Focus();
                return;
            }
        }

        // everything checks out, so return the grid input
        result = new FunctionReplacement(txtFunctionToReplace.Text.Trim(), txtFunctionNamespace.Text.Trim(), Convert.ToInt32(numMinNumberArgs.Value), Convert.ToInt32(numMaxNumberArgs.Value), optInstanceMethod.Checked || optInstanceProperty.Checked, optInstanceMethod.Checked || optStaticMethod.Checked, txtReplacementMethod.Text.Trim(), txtStaticMemberClass.Text.Trim(), Convert.ToInt32(numArgBecomingInstance.Value));

        // Setting DialogResult before Close lets the caller that showed the dialog modally see OK.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // The designer gives cmdCancel a DialogResult of Cancel, so the caller sees Cancel and
        // Replacement stays null.
        Close();
    }

    private void AdjustForFreeEdition()
    {
        // if the free edition is being used, then convert instance member settings to static
        optInstanceProperty.Visible = false;
        optStaticProperty.Visible = false;

        lblReplacementMember.Text = "New method name:";
        lblStaticMemberClassName.Text = "Static method class name:";

        // The shift is 1.2 times the combined height of the two hidden property buttons; with
        // their designer height of 24 each, that is (24 + 24) * 1.2 = 57.6, truncated to 57
        // pixels.
        int c = (int)((optStaticProperty.Height + optInstanceProperty.Height) * 1.2);

        lblReplacementMember.Top = lblReplacementMember.Top - c;
        txtReplacementMethod.Top = txtReplacementMethod.Top - c;

        lblStaticMemberClassName.Top = lblStaticMemberClassName.Top - c;
        txtStaticMemberClass.Top = txtStaticMemberClass.Top - c;

        lblPosition.Top = lblPosition.Top - c;
        numArgBecomingInstance.Top = numArgBecomingInstance.Top - c;

        cmdCancel.Top = cmdCancel.Top - c;
        cmdOK.Top = cmdOK.Top - c;

        // The panel and the form shrink by the same amount, so no empty band is left where the
        // hidden options were.
        panel1.Height = panel1.Height - c;
        Height = Height - c;
    }

    private void optInstanceMethod_CheckedChanged(object sender, EventArgs e)
    {
        if (optInstanceMethod.Checked)
        {
            EnableInstanceSettings();
        }
    }

    private void optStaticMethod_CheckedChanged(object sender, EventArgs e)
    {
        if (optStaticMethod.Checked)
        {
            EnableStaticSettings();
        }
    }

    private void optInstanceProperty_CheckedChanged(object sender, EventArgs e)
    {
        if (optInstanceProperty.Checked)
        {
            EnableInstanceSettings();
        }
    }

    private void optStaticProperty_CheckedChanged(object sender, EventArgs e)
    {
        if (optStaticProperty.Checked)
        {
            EnableStaticSettings();
        }
    }

    /// <summary>
    /// Instance rules use the argument position and ignore the static class name, so only the
    /// position controls stay enabled.
    /// </summary>
    private void EnableInstanceSettings()
    {
        txtStaticMemberClass.Enabled = false;
        lblStaticMemberClassName.Enabled = false;
        lblPosition.Enabled = true;
        numArgBecomingInstance.Enabled = true;
    }

    private void EnableStaticSettings()
    {
        txtStaticMemberClass.Enabled = true;
        lblStaticMemberClassName.Enabled = true;
        lblPosition.Enabled = false;
        numArgBecomingInstance.Enabled = false;
    }

    private void numMinNumberArgs_ValueChanged(object sender, EventArgs e)
    {
        // Keeps the maximum at least equal to the minimum as the minimum rises; for example,
        // raising the minimum to 4 while the maximum is 2 sets the maximum to 4.
        if (numMinNumberArgs.Value > numMaxNumberArgs.Value)
        {
            numMaxNumberArgs.Value = numMinNumberArgs.Value;
        }
    }
    // Form overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
    {
        // Managed components are released only on an explicit Dispose call, not when called from a
        // finalizer.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        panel1 = new Panel();
        txtFunctionNamespace = new TextBox();
        label5 = new Label();
        optStaticProperty = new RadioButton();
        optInstanceProperty = new RadioButton();
        optStaticMethod = new RadioButton();
        optInstanceMethod = new RadioButton();
        numMaxNumberArgs = new NumericUpDown();
        label2 = new Label();
        numArgBecomingInstance = new NumericUpDown();
        lblPosition = new Label();
        txtStaticMemberClass = new TextBox();
        lblStaticMemberClassName = new Label();
        label4 = new Label();
        numMinNumberArgs = new NumericUpDown();
        label3 = new Label();
        txtReplacementMethod = new TextBox();
        txtFunctionToReplace = new TextBox();
        lblReplacementMember = new Label();
        label1 = new Label();
        cmdOK = new Button();
        cmdCancel = new Button();
        panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)numMaxNumberArgs).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numArgBecomingInstance).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numMinNumberArgs).BeginInit();
        SuspendLayout();
        panel1.BackColor = SystemColors.Window;
        panel1.BorderStyle = BorderStyle.FixedSingle;
        panel1.Controls.Add(txtFunctionNamespace);
        panel1.Controls.Add(label5);
        panel1.Controls.Add(optStaticProperty);
        panel1.Controls.Add(optInstanceProperty);
        panel1.Controls.Add(optStaticMethod);
        panel1.Controls.Add(optInstanceMethod);
        panel1.Controls.Add(numMaxNumberArgs);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(numArgBecomingInstance);
        panel1.Controls.Add(lblPosition);
        panel1.Controls.Add(txtStaticMemberClass);
        panel1.Controls.Add(lblStaticMemberClassName);
        panel1.Controls.Add(label4);
        panel1.Controls.Add(numMinNumberArgs);
        panel1.Controls.Add(label3);
        panel1.Controls.Add(txtReplacementMethod);
        panel1.Controls.Add(txtFunctionToReplace);
        panel1.Controls.Add(lblReplacementMember);
        panel1.Controls.Add(label1);
        panel1.Location = new Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new Size(572, 368);
        panel1.TabIndex = 0;
        txtFunctionNamespace.Location = new Point(311, 46);
        txtFunctionNamespace.Name = "txtFunctionNamespace";
        txtFunctionNamespace.Size = new Size(248, 22);
        txtFunctionNamespace.TabIndex = 3;
        label5.Location = new Point(12, 48);
        label5.Name = "label5";
        label5.Size = new Size(293, 20);
        label5.TabIndex = 2;
        label5.Text = "Function namespace (optional):";
        optStaticProperty.Location = new Point(311, 224);
        optStaticProperty.Name = "optStaticProperty";
        optStaticProperty.Size = new Size(204, 24);
        optStaticProperty.TabIndex = 12;
        optStaticProperty.Text = "Static property";
        optStaticProperty.UseVisualStyleBackColor = true;
        optStaticProperty.CheckedChanged += new EventHandler(optStaticProperty_CheckedChanged);
        optInstanceProperty.Location = new Point(311, 199);
        optInstanceProperty.Name = "optInstanceProperty";
        optInstanceProperty.Size = new Size(227, 24);
        optInstanceProperty.TabIndex = 11;
        optInstanceProperty.Text = "Instance property";
        optInstanceProperty.UseVisualStyleBackColor = true;
        optInstanceProperty.CheckedChanged += new EventHandler(optInstanceProperty_CheckedChanged);
        optStaticMethod.Location = new Point(311, 174);
        optStaticMethod.Name = "optStaticMethod";
        optStaticMethod.Size = new Size(204, 24);
        optStaticMethod.TabIndex = 10;
        optStaticMethod.Text = "Static method";
        optStaticMethod.UseVisualStyleBackColor = true;
        optStaticMethod.CheckedChanged += new EventHandler(optStaticMethod_CheckedChanged);
        optInstanceMethod.Checked = true;
        optInstanceMethod.Location = new Point(311, 149);
        optInstanceMethod.Name = "optInstanceMethod";
        optInstanceMethod.Size = new Size(227, 24);
        optInstanceMethod.TabIndex = 9;
        optInstanceMethod.TabStop = true;
        optInstanceMethod.Text = "Instance method";
        optInstanceMethod.UseVisualStyleBackColor = true;
        optInstanceMethod.CheckedChanged += new EventHandler(optInstanceMethod_CheckedChanged);
        numMaxNumberArgs.Location = new Point(311, 114);
        numMaxNumberArgs.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        numMaxNumberArgs.Name = "numMaxNumberArgs";
        numMaxNumberArgs.Size = new Size(44, 22);
        numMaxNumberArgs.TabIndex = 7;
        label2.Location = new Point(12, 117);
        label2.Name = "label2";
        label2.Size = new Size(293, 20);
        label2.TabIndex = 6;
        label2.Text = "Maximum # of arguments:";
        numArgBecomingInstance.Location = new Point(515, 329);
        numArgBecomingInstance.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        numArgBecomingInstance.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numArgBecomingInstance.Name = "numArgBecomingInstance";
        numArgBecomingInstance.Size = new Size(44, 22);
        numArgBecomingInstance.TabIndex = 30;
        numArgBecomingInstance.Value = new decimal(new int[] { 1, 0, 0, 0 });
        lblPosition.Location = new Point(12, 333);
        lblPosition.Name = "lblPosition";
        lblPosition.Size = new Size(499, 20);
        lblPosition.TabIndex = 29;
        lblPosition.Text = "Position of the argument becoming the instance variable:";
        txtStaticMemberClass.Location = new Point(311, 295);
        txtStaticMemberClass.Name = "txtStaticMemberClass";
        txtStaticMemberClass.Size = new Size(248, 22);
        txtStaticMemberClass.TabIndex = 28;
        lblStaticMemberClassName.Location = new Point(12, 297);
        lblStaticMemberClassName.Name = "lblStaticMemberClassName";
        lblStaticMemberClassName.Size = new Size(293, 20);
        lblStaticMemberClassName.TabIndex = 27;
        lblStaticMemberClassName.Text = "Static member class name:";
        label4.Location = new Point(12, 147);
        label4.Name = "label4";
        label4.Size = new Size(184, 20);
        label4.TabIndex = 8;
        label4.Text = "Replace with:";
        numMinNumberArgs.Location = new Point(311, 80);
        numMinNumberArgs.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        numMinNumberArgs.Name = "numMinNumberArgs";
        numMinNumberArgs.Size = new Size(44, 22);
        numMinNumberArgs.TabIndex = 5;
        numMinNumberArgs.ValueChanged += new EventHandler(numMinNumberArgs_ValueChanged);
        label3.Location = new Point(12, 83);
        label3.Name = "label3";
        label3.Size = new Size(293, 20);
        label3.TabIndex = 4;
        label3.Text = "Minimum # of arguments:";
        txtReplacementMethod.Location = new Point(311, 261);
        txtReplacementMethod.Name = "txtReplacementMethod";
        txtReplacementMethod.Size = new Size(248, 22);
        txtReplacementMethod.TabIndex = 26;
        txtFunctionToReplace.Location = new Point(311, 12);
        txtFunctionToReplace.Name = "txtFunctionToReplace";
        txtFunctionToReplace.Size = new Size(248, 22);
        txtFunctionToReplace.TabIndex = 1;
        lblReplacementMember.Location = new Point(12, 263);
        lblReplacementMember.Name = "lblReplacementMember";
        lblReplacementMember.Size = new Size(293, 20);
        lblReplacementMember.TabIndex = 25;
        lblReplacementMember.Text = "New method or property name:";
        label1.Location = new Point(12, 14);
        label1.Name = "label1";
        label1.Size = new Size(293, 20);
        label1.TabIndex = 0;
        label1.Text = "Library function to replace:";
        cmdOK.Location = new Point(401, 394);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new Size(90, 32);
        cmdOK.TabIndex = 35;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new EventHandler(cmdOK_Click);
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new Point(497, 394);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new Size(90, 32);
        cmdCancel.TabIndex = 36;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new EventHandler(cmdCancel_Click);
        AcceptButton = cmdOK;
        AutoScaleDimensions = new SizeF(120.0f, 120.0f);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new Size(602, 438);
        Controls.Add(cmdOK);
        Controls.Add(cmdCancel);
        Controls.Add(panel1);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmCPlusFreeFunctionReplacement";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Library Free Function Replacement";

        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)numMaxNumberArgs).EndInit();
        ((System.ComponentModel.ISupportInitialize)numArgBecomingInstance).EndInit();
        ((System.ComponentModel.ISupportInitialize)numMinNumberArgs).EndInit();
        ResumeLayout(false);
    }
}
