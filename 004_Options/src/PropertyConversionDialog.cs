/*
 * A modal dialog that edits how converted properties are named and whether an underscore is added.
 * The constructor loads both settings from ConverterSettings into three radio buttons and a
 * checkbox, and only the OK handler writes them back. Cancel closes without saving. Each radio
 * button's CheckedChanged handler sets whether the underscore checkbox is enabled. The help button
 * opens a help topic.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToPython;

class PropertyConversionDialog : DialogBase
{
    private IContainer components;
    private Button cmdCancel;
    private Button cmdOK;
    private Panel panel1;
    private GroupBox groupBox1;
    private RadioButton optMethodsUpperCamelCase;
    private RadioButton optMethodsLowerCamelCase;
    private RadioButton optMethodsSnakeCase;
    private CheckBox chkAddUnderscore;

    public PropertyConversionDialog()
    {
        InitializeComponent();

        Text = "Property Conversion Options";

        // Setting Checked here raises the CheckedChanged handlers wired in InitializeComponent, so
        // the underscore checkbox starts enabled for either camel case and disabled for snake
        // case.
        switch (ConverterSettings.PropertyNameConversion)
        {
            case NameConversion.LowerCamelCase:
                optMethodsLowerCamelCase.Checked = true;
                break;
            case NameConversion.UpperCamelCase:
                optMethodsUpperCamelCase.Checked = true;
                break;
            case NameConversion.SnakeCase:
                optMethodsSnakeCase.Checked = true;
                break;
            // Any other stored value is shown as lower camel case, and pressing OK then saves
            // LowerCamelCase.
            default:
                optMethodsLowerCamelCase.Checked = true;
                break;
        }

        chkAddUnderscore.Checked = ConverterSettings.PropertyNameUnderscore;
    }

    protected override void OnHelpButtonClicked(CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);

        HelpLauncher.ShowTopic("property-conversion-options");
        // Cancelling the event keeps the form from entering its built-in help mode once the topic
        // has been opened.
        e.Cancel = true;
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        // Any state other than the two camel options is saved as SnakeCase.
        if (optMethodsLowerCamelCase.Checked)
            ConverterSettings.PropertyNameConversion = NameConversion.LowerCamelCase;
        else if (optMethodsUpperCamelCase.Checked)
            ConverterSettings.PropertyNameConversion = NameConversion.UpperCamelCase;
        else
            ConverterSettings.PropertyNameConversion = NameConversion.SnakeCase;

        ConverterSettings.PropertyNameUnderscore = chkAddUnderscore.Checked;

        // cmdOK has no DialogResult of its own, so this assignment is what lets a ShowDialog
        // caller see OK.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // cmdCancel already carries DialogResult.Cancel, so a modal caller gets Cancel and no
        // setting is changed.
        Close();
    }

    private void optMethodsLowerCamelCase_CheckedChanged(object sender, EventArgs e)
    {
        // Each of these handlers sets Enabled from its own button's Checked value only.
        chkAddUnderscore.Enabled = optMethodsLowerCamelCase.Checked;
    }

    private void optMethodsUpperCamelCase_CheckedChanged(object sender, EventArgs e)
    {
        chkAddUnderscore.Enabled = optMethodsUpperCamelCase.Checked;
    }

    private void optMethodsSnakeCase_CheckedChanged(object sender, EventArgs e)
    {
        // Inverted because the underscore option is not offered for snake case.
        chkAddUnderscore.Enabled = !optMethodsSnakeCase.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls at 120 DPI design coordinates with AutoScaleMode.Dpi. The Text assigned
    /// here is replaced by the constructor right after this call.
    /// </summary>
    private void InitializeComponent()
    {
        cmdCancel = new Button();
        cmdOK = new Button();
        panel1 = new Panel();
        groupBox1 = new GroupBox();
        chkAddUnderscore = new CheckBox();
        optMethodsUpperCamelCase = new RadioButton();
        optMethodsLowerCamelCase = new RadioButton();
        optMethodsSnakeCase = new RadioButton();
        panel1.SuspendLayout();
        groupBox1.SuspendLayout();
        SuspendLayout();
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new Point(408, 199);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new Size(100, 32);
        cmdCancel.TabIndex = 13;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += cmdCancel_Click;
        // 
        // cmdOK
        // 
        cmdOK.Location = new Point(302, 199);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new Size(100, 32);
        cmdOK.TabIndex = 12;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += cmdOK_Click;
        // 
        // panel1
        // 
        panel1.BackColor = SystemColors.Window;
        panel1.BorderStyle = BorderStyle.FixedSingle;
        panel1.Controls.Add(groupBox1);
        panel1.Location = new Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new Size(493, 173);
        panel1.TabIndex = 0;
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(chkAddUnderscore);
        groupBox1.Controls.Add(optMethodsUpperCamelCase);
        groupBox1.Controls.Add(optMethodsLowerCamelCase);
        groupBox1.Controls.Add(optMethodsSnakeCase);
        groupBox1.Location = new Point(12, 12);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(466, 145);
        groupBox1.TabIndex = 4;
        groupBox1.TabStop = false;
        groupBox1.Text = "Naming convention of converted properties";
        // 
        // chkAddUnderscore
        // 
        chkAddUnderscore.Location = new Point(30, 110);
        chkAddUnderscore.Name = "chkAddUnderscore";
        chkAddUnderscore.Size = new Size(430, 24);
        chkAddUnderscore.TabIndex = 3;
        chkAddUnderscore.Text = "Add underscore (e.g., get_Foo and set_Foo)";
        chkAddUnderscore.UseVisualStyleBackColor = true;
        // 
        // optMethodsUpperCamelCase
        // 
        optMethodsUpperCamelCase.Location = new Point(30, 55);
        optMethodsUpperCamelCase.Name = "optMethodsUpperCamelCase";
        optMethodsUpperCamelCase.Size = new Size(430, 24);
        optMethodsUpperCamelCase.TabIndex = 1;
        optMethodsUpperCamelCase.Text = "Upper camel case (e.g., GetFoo and SetFoo)";
        optMethodsUpperCamelCase.UseVisualStyleBackColor = true;
        optMethodsUpperCamelCase.CheckedChanged += optMethodsUpperCamelCase_CheckedChanged;
        // 
        // optMethodsLowerCamelCase
        // 
        optMethodsLowerCamelCase.Location = new Point(30, 30);
        optMethodsLowerCamelCase.Name = "optMethodsLowerCamelCase";
        optMethodsLowerCamelCase.Size = new Size(431, 24);
        optMethodsLowerCamelCase.TabIndex = 0;
        optMethodsLowerCamelCase.Text = "Lower camel case (e.g., getFoo and setFoo)";
        optMethodsLowerCamelCase.UseVisualStyleBackColor = true;
        optMethodsLowerCamelCase.CheckedChanged += optMethodsLowerCamelCase_CheckedChanged;
        // 
        // optMethodsSnakeCase
        // 
        optMethodsSnakeCase.Location = new Point(30, 80);
        optMethodsSnakeCase.Name = "optMethodsSnakeCase";
        optMethodsSnakeCase.Size = new Size(430, 24);
        optMethodsSnakeCase.TabIndex = 2;
        optMethodsSnakeCase.Text = "Snake case (e.g., get_foo and set_foo)";
        optMethodsSnakeCase.UseVisualStyleBackColor = true;
        optMethodsSnakeCase.CheckedChanged += optMethodsSnakeCase_CheckedChanged;
        // 
        // PropertyConversionDialog
        // 
        AcceptButton = cmdOK;
        AutoScaleDimensions = new SizeF(120F, 120F);
        AutoScaleMode = AutoScaleMode.Dpi;
        CancelButton = cmdCancel;
        ClientSize = new Size(522, 243);
        Controls.Add(panel1);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmPropertyConversion";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "<set at runtime>";
        panel1.ResumeLayout(false);
        groupBox1.ResumeLayout(false);
        ResumeLayout(false);
    }
}
