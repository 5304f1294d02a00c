using System.ComponentModel;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal partial class frmPropertyConversion
{
	private System.ComponentModel.IContainer components = null;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel1;
	private CheckBox chkConstGetters;
	private CheckBox chkAutomaticPropertiesToFields;
	private CheckBox chkAdjustSyntaxOfAssemblyPropertyReferences;
	private CheckBox chkDeclspecProperties;
	private GroupBox groupBox1;
	private RadioButton optMethodsUpperCamelCase;
	private RadioButton optMethodsLowerCamelCase;
	private RadioButton optMethodsSnakeCase;
	private CheckBox chkAddUnderscore;

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.chkAddUnderscore = new System.Windows.Forms.CheckBox();
		this.optMethodsUpperCamelCase = new System.Windows.Forms.RadioButton();
		this.optMethodsLowerCamelCase = new System.Windows.Forms.RadioButton();
		this.optMethodsSnakeCase = new System.Windows.Forms.RadioButton();
		this.chkConstGetters = new System.Windows.Forms.CheckBox();
		this.chkAutomaticPropertiesToFields = new System.Windows.Forms.CheckBox();
		this.chkAdjustSyntaxOfAssemblyPropertyReferences = new System.Windows.Forms.CheckBox();
		this.chkDeclspecProperties = new System.Windows.Forms.CheckBox();
		this.panel1.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(465, 309);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 13;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new System.Drawing.Point(361, 309);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 12;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.groupBox1);
		this.panel1.Controls.Add(this.chkConstGetters);
		this.panel1.Controls.Add(this.chkAutomaticPropertiesToFields);
		this.panel1.Controls.Add(this.chkAdjustSyntaxOfAssemblyPropertyReferences);
		this.panel1.Controls.Add(this.chkDeclspecProperties);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(550, 283);
		this.panel1.TabIndex = 0;
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.chkAddUnderscore);
		this.groupBox1.Controls.Add(this.optMethodsUpperCamelCase);
		this.groupBox1.Controls.Add(this.optMethodsLowerCamelCase);
		this.groupBox1.Controls.Add(this.optMethodsSnakeCase);
		this.groupBox1.Location = new System.Drawing.Point(12, 123);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(523, 147);
		this.groupBox1.TabIndex = 4;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Naming convention of converted properties";
		// 
		// chkAddUnderscore
		// 
		this.chkAddUnderscore.Location = new System.Drawing.Point(30, 111);
		this.chkAddUnderscore.Name = "chkAddUnderscore";
		this.chkAddUnderscore.Size = new System.Drawing.Size(431, 24);
		this.chkAddUnderscore.TabIndex = 3;
		this.chkAddUnderscore.Text = "Add underscore (e.g., get_Foo and set_Foo)";
		this.chkAddUnderscore.UseVisualStyleBackColor = true;
		// 
		// optMethodsUpperCamelCase
		// 
		this.optMethodsUpperCamelCase.Location = new System.Drawing.Point(30, 55);
		this.optMethodsUpperCamelCase.Name = "optMethodsUpperCamelCase";
		this.optMethodsUpperCamelCase.Size = new System.Drawing.Size(449, 24);
		this.optMethodsUpperCamelCase.TabIndex = 1;
		this.optMethodsUpperCamelCase.Text = "Upper camel case (e.g., GetFoo and SetFoo)";
		this.optMethodsUpperCamelCase.UseVisualStyleBackColor = true;
		this.optMethodsUpperCamelCase.CheckedChanged += new System.EventHandler(this.optMethodsUpperCamelCase_CheckedChanged);
		// 
		// optMethodsLowerCamelCase
		// 
		this.optMethodsLowerCamelCase.Location = new System.Drawing.Point(30, 30);
		this.optMethodsLowerCamelCase.Name = "optMethodsLowerCamelCase";
		this.optMethodsLowerCamelCase.Size = new System.Drawing.Size(449, 24);
		this.optMethodsLowerCamelCase.TabIndex = 0;
		this.optMethodsLowerCamelCase.Text = "Lower camel case (e.g., getFoo and setFoo)";
		this.optMethodsLowerCamelCase.UseVisualStyleBackColor = true;
		this.optMethodsLowerCamelCase.CheckedChanged += new System.EventHandler(this.optMethodsLowerCamelCase_CheckedChanged);
		// 
		// optMethodsSnakeCase
		// 
		this.optMethodsSnakeCase.Location = new System.Drawing.Point(30, 80);
		this.optMethodsSnakeCase.Name = "optMethodsSnakeCase";
		this.optMethodsSnakeCase.Size = new System.Drawing.Size(449, 24);
		this.optMethodsSnakeCase.TabIndex = 2;
		this.optMethodsSnakeCase.Text = "Snake case (e.g., get_foo and set_foo)";
		this.optMethodsSnakeCase.UseVisualStyleBackColor = true;
		this.optMethodsSnakeCase.CheckedChanged += new System.EventHandler(this.optMethodsSnakeCase_CheckedChanged);
		// 
		// chkConstGetters
		// 
		this.chkConstGetters.Location = new System.Drawing.Point(12, 37);
		this.chkConstGetters.Name = "chkConstGetters";
		this.chkConstGetters.Size = new System.Drawing.Size(317, 24);
		this.chkConstGetters.TabIndex = 1;
		this.chkConstGetters.Text = "Make accessor methods const";
		this.chkConstGetters.UseVisualStyleBackColor = true;
		// 
		// chkAutomaticPropertiesToFields
		// 
		this.chkAutomaticPropertiesToFields.Location = new System.Drawing.Point(12, 12);
		this.chkAutomaticPropertiesToFields.Name = "chkAutomaticPropertiesToFields";
		this.chkAutomaticPropertiesToFields.Size = new System.Drawing.Size(390, 24);
		this.chkAutomaticPropertiesToFields.TabIndex = 0;
		this.chkAutomaticPropertiesToFields.Text = "Convert automatic properties to fields";
		this.chkAutomaticPropertiesToFields.UseVisualStyleBackColor = true;
		// 
		// chkAdjustSyntaxOfAssemblyPropertyReferences
		// 
		this.chkAdjustSyntaxOfAssemblyPropertyReferences.Location = new System.Drawing.Point(12, 62);
		this.chkAdjustSyntaxOfAssemblyPropertyReferences.Name = "chkAdjustSyntaxOfAssemblyPropertyReferences";
		this.chkAdjustSyntaxOfAssemblyPropertyReferences.Size = new System.Drawing.Size(524, 24);
		this.chkAdjustSyntaxOfAssemblyPropertyReferences.TabIndex = 2;
		this.chkAdjustSyntaxOfAssemblyPropertyReferences.Text = "Adjust syntax of assembly property calls to get/set naming";
		this.chkAdjustSyntaxOfAssemblyPropertyReferences.UseVisualStyleBackColor = true;
		// 
		// chkDeclspecProperties
		// 
		this.chkDeclspecProperties.Location = new System.Drawing.Point(12, 87);
		this.chkDeclspecProperties.Name = "chkDeclspecProperties";
		this.chkDeclspecProperties.Size = new System.Drawing.Size(493, 24);
		this.chkDeclspecProperties.TabIndex = 3;
		this.chkDeclspecProperties.Text = "Mark properties with __declspec (Microsoft-specific)";
		this.chkDeclspecProperties.UseVisualStyleBackColor = true;
		// 
		// frmPropertyConversion
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(579, 353);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmPropertyConversion";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	#endregion
}
