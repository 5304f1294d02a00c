using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

partial class frmFreeFunctionReplacement : Form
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
	private IContainer components;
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

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.
	//Do not modify it using the code editor.
	[System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		this.panel1 = new System.Windows.Forms.Panel();
		this.txtFunctionNamespace = new System.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.optStaticProperty = new System.Windows.Forms.RadioButton();
		this.optInstanceProperty = new System.Windows.Forms.RadioButton();
		this.optStaticMethod = new System.Windows.Forms.RadioButton();
		this.optInstanceMethod = new System.Windows.Forms.RadioButton();
		this.numMaxNumberArgs = new System.Windows.Forms.NumericUpDown();
		this.label2 = new System.Windows.Forms.Label();
		this.numArgBecomingInstance = new System.Windows.Forms.NumericUpDown();
		this.lblPosition = new System.Windows.Forms.Label();
		this.txtStaticMemberClass = new System.Windows.Forms.TextBox();
		this.lblStaticMemberClassName = new System.Windows.Forms.Label();
		this.label4 = new System.Windows.Forms.Label();
		this.numMinNumberArgs = new System.Windows.Forms.NumericUpDown();
		this.label3 = new System.Windows.Forms.Label();
		this.txtReplacementMethod = new System.Windows.Forms.TextBox();
		this.txtFunctionToReplace = new System.Windows.Forms.TextBox();
		this.lblReplacementMember = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.cmdOK = new System.Windows.Forms.Button();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.panel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.numMaxNumberArgs).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.numArgBecomingInstance).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.numMinNumberArgs).BeginInit();
		this.SuspendLayout();
		//
		//panel1
		//
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.txtFunctionNamespace);
		this.panel1.Controls.Add(this.label5);
		this.panel1.Controls.Add(this.optStaticProperty);
		this.panel1.Controls.Add(this.optInstanceProperty);
		this.panel1.Controls.Add(this.optStaticMethod);
		this.panel1.Controls.Add(this.optInstanceMethod);
		this.panel1.Controls.Add(this.numMaxNumberArgs);
		this.panel1.Controls.Add(this.label2);
		this.panel1.Controls.Add(this.numArgBecomingInstance);
		this.panel1.Controls.Add(this.lblPosition);
		this.panel1.Controls.Add(this.txtStaticMemberClass);
		this.panel1.Controls.Add(this.lblStaticMemberClassName);
		this.panel1.Controls.Add(this.label4);
		this.panel1.Controls.Add(this.numMinNumberArgs);
		this.panel1.Controls.Add(this.label3);
		this.panel1.Controls.Add(this.txtReplacementMethod);
		this.panel1.Controls.Add(this.txtFunctionToReplace);
		this.panel1.Controls.Add(this.lblReplacementMember);
		this.panel1.Controls.Add(this.label1);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(572, 368);
		this.panel1.TabIndex = 0;
		//
		//txtFunctionNamespace
		//
		this.txtFunctionNamespace.Location = new System.Drawing.Point(311, 46);
		this.txtFunctionNamespace.Name = "txtFunctionNamespace";
		this.txtFunctionNamespace.Size = new System.Drawing.Size(248, 27);
		this.txtFunctionNamespace.TabIndex = 3;
		//
		//label5
		//
		this.label5.Location = new System.Drawing.Point(12, 48);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(293, 20);
		this.label5.TabIndex = 2;
		this.label5.Text = "Function namespace (optional)";
		//
		//optStaticProperty
		//
		this.optStaticProperty.Location = new System.Drawing.Point(311, 224);
		this.optStaticProperty.Name = "optStaticProperty";
		this.optStaticProperty.Size = new System.Drawing.Size(204, 24);
		this.optStaticProperty.TabIndex = 12;
		this.optStaticProperty.Text = "Static property";
		this.optStaticProperty.UseVisualStyleBackColor = true;
		this.optStaticProperty.CheckedChanged += new System.EventHandler(this.optStaticProperty_CheckedChanged);
		//
		//optInstanceProperty
		//
		this.optInstanceProperty.Location = new System.Drawing.Point(311, 199);
		this.optInstanceProperty.Name = "optInstanceProperty";
		this.optInstanceProperty.Size = new System.Drawing.Size(227, 24);
		this.optInstanceProperty.TabIndex = 11;
		this.optInstanceProperty.Text = "Instance property";
		this.optInstanceProperty.UseVisualStyleBackColor = true;
		this.optInstanceProperty.CheckedChanged += new System.EventHandler(this.optInstanceProperty_CheckedChanged);
		//
		//optStaticMethod
		//
		this.optStaticMethod.Location = new System.Drawing.Point(311, 174);
		this.optStaticMethod.Name = "optStaticMethod";
		this.optStaticMethod.Size = new System.Drawing.Size(204, 24);
		this.optStaticMethod.TabIndex = 10;
		this.optStaticMethod.Text = "Static method";
		this.optStaticMethod.UseVisualStyleBackColor = true;
		this.optStaticMethod.CheckedChanged += new System.EventHandler(this.optStaticMethod_CheckedChanged);
		//
		//optInstanceMethod
		//
		this.optInstanceMethod.Checked = true;
		this.optInstanceMethod.Location = new System.Drawing.Point(311, 149);
		this.optInstanceMethod.Name = "optInstanceMethod";
		this.optInstanceMethod.Size = new System.Drawing.Size(227, 24);
		this.optInstanceMethod.TabIndex = 9;
		this.optInstanceMethod.TabStop = true;
		this.optInstanceMethod.Text = "Instance method";
		this.optInstanceMethod.UseVisualStyleBackColor = true;
		this.optInstanceMethod.CheckedChanged += new System.EventHandler(this.optInstanceMethod_CheckedChanged);
		//
		//numMaxNumberArgs
		//
		this.numMaxNumberArgs.Location = new System.Drawing.Point(311, 114);
		this.numMaxNumberArgs.Maximum = new decimal(new int[] {20, 0, 0, 0});
		this.numMaxNumberArgs.Name = "numMaxNumberArgs";
		this.numMaxNumberArgs.Size = new System.Drawing.Size(44, 27);
		this.numMaxNumberArgs.TabIndex = 7;
		//
		//label2
		//
		this.label2.Location = new System.Drawing.Point(12, 117);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(293, 20);
		this.label2.TabIndex = 6;
		this.label2.Text = "Maximum # of arguments";
		//
		//numArgBecomingInstance
		//
		this.numArgBecomingInstance.Location = new System.Drawing.Point(515, 329);
		this.numArgBecomingInstance.Maximum = new decimal(new int[] {20, 0, 0, 0});
		this.numArgBecomingInstance.Minimum = new decimal(new int[] {1, 0, 0, 0});
		this.numArgBecomingInstance.Name = "numArgBecomingInstance";
		this.numArgBecomingInstance.Size = new System.Drawing.Size(44, 27);
		this.numArgBecomingInstance.TabIndex = 30;
		this.numArgBecomingInstance.Value = new decimal(new int[] {1, 0, 0, 0});
		//
		//lblPosition
		//
		this.lblPosition.Location = new System.Drawing.Point(12, 333);
		this.lblPosition.Name = "lblPosition";
		this.lblPosition.Size = new System.Drawing.Size(499, 20);
		this.lblPosition.TabIndex = 29;
		this.lblPosition.Text = "Position of the argument becoming the instance variable";
		//
		//txtStaticMemberClass
		//
		this.txtStaticMemberClass.Location = new System.Drawing.Point(311, 295);
		this.txtStaticMemberClass.Name = "txtStaticMemberClass";
		this.txtStaticMemberClass.Size = new System.Drawing.Size(248, 27);
		this.txtStaticMemberClass.TabIndex = 28;
		//
		//lblStaticMemberClassName
		//
		this.lblStaticMemberClassName.Location = new System.Drawing.Point(12, 297);
		this.lblStaticMemberClassName.Name = "lblStaticMemberClassName";
		this.lblStaticMemberClassName.Size = new System.Drawing.Size(293, 20);
		this.lblStaticMemberClassName.TabIndex = 27;
		this.lblStaticMemberClassName.Text = "Static member class name";
		//
		//label4
		//
		this.label4.Location = new System.Drawing.Point(12, 147);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(184, 20);
		this.label4.TabIndex = 8;
		this.label4.Text = "Replace with";
		//
		//numMinNumberArgs
		//
		this.numMinNumberArgs.Location = new System.Drawing.Point(311, 80);
		this.numMinNumberArgs.Maximum = new decimal(new int[] {20, 0, 0, 0});
		this.numMinNumberArgs.Name = "numMinNumberArgs";
		this.numMinNumberArgs.Size = new System.Drawing.Size(44, 27);
		this.numMinNumberArgs.TabIndex = 5;
		this.numMinNumberArgs.ValueChanged += new System.EventHandler(this.numMinNumberArgs_ValueChanged);
		//
		//label3
		//
		this.label3.Location = new System.Drawing.Point(12, 83);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(293, 20);
		this.label3.TabIndex = 4;
		this.label3.Text = "Minimum # of arguments";
		//
		//txtReplacementMethod
		//
		this.txtReplacementMethod.Location = new System.Drawing.Point(311, 261);
		this.txtReplacementMethod.Name = "txtReplacementMethod";
		this.txtReplacementMethod.Size = new System.Drawing.Size(248, 27);
		this.txtReplacementMethod.TabIndex = 26;
		//
		//txtFunctionToReplace
		//
		this.txtFunctionToReplace.Location = new System.Drawing.Point(311, 12);
		this.txtFunctionToReplace.Name = "txtFunctionToReplace";
		this.txtFunctionToReplace.Size = new System.Drawing.Size(248, 27);
		this.txtFunctionToReplace.TabIndex = 1;
		//
		//lblReplacementMember
		//
		this.lblReplacementMember.Location = new System.Drawing.Point(12, 263);
		this.lblReplacementMember.Name = "lblReplacementMember";
		this.lblReplacementMember.Size = new System.Drawing.Size(293, 20);
		this.lblReplacementMember.TabIndex = 25;
		this.lblReplacementMember.Text = "New method or property name";
		//
		//label1
		//
		this.label1.Location = new System.Drawing.Point(12, 14);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(293, 20);
		this.label1.TabIndex = 0;
		this.label1.Text = "Library function to replace";
		//
		//cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(381, 394);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 35;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		//cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(487, 394);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 36;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		//frmFreeFunctionReplacement
		//
		this.AutoScaleDimensions = new SizeF(120.0F, 120.0F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.AcceptButton = this.cmdOK;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(602, 438);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.panel1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmFreeFunctionReplacement";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Library Free Function Replacement";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.numMaxNumberArgs).EndInit();
		((System.ComponentModel.ISupportInitialize)this.numArgBecomingInstance).EndInit();
		((System.ComponentModel.ISupportInitialize)this.numMinNumberArgs).EndInit();
		this.ResumeLayout(false);
	}
}
