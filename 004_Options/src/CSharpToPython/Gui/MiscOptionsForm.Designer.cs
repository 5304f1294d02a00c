namespace CSharpToPython.Gui;

partial class MiscOptionsForm
{
	private System.ComponentModel.IContainer components = null;

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
			components.Dispose();
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel2 = new System.Windows.Forms.Panel();
		this.chkEnumItemAllCaps = new System.Windows.Forms.CheckBox();
		this.chkConstantsAllCaps = new System.Windows.Forms.CheckBox();
		this.label1 = new System.Windows.Forms.Label();
		this.numUnderscores = new System.Windows.Forms.NumericUpDown();
		this.groupBox3 = new System.Windows.Forms.GroupBox();
		this.lblIndentType = new System.Windows.Forms.Label();
		this.optSpaces = new System.Windows.Forms.RadioButton();
		this.optTabs = new System.Windows.Forms.RadioButton();
		this.lblNumberSpaces = new System.Windows.Forms.Label();
		this.numberOfSpaces = new System.Windows.Forms.NumericUpDown();
		this.groupBox4 = new System.Windows.Forms.GroupBox();
		this.optSlashN = new System.Windows.Forms.RadioButton();
		this.optSlashRSlashN = new System.Windows.Forms.RadioButton();
		this.chkGeneratePythonMainFunction = new System.Windows.Forms.CheckBox();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.optRegionRemove = new System.Windows.Forms.RadioButton();
		this.optRegionComment = new System.Windows.Forms.RadioButton();
		this.chkCopyNonCodeFiles = new System.Windows.Forms.CheckBox();
		this.chkBypassAssemblyResolutionDialogs = new System.Windows.Forms.CheckBox();
		this.chkWalrusOperator = new System.Windows.Forms.CheckBox();
		this.panel2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numUnderscores)).BeginInit();
		this.groupBox3.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numberOfSpaces)).BeginInit();
		this.groupBox4.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(617, 523);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 60;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.btnCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new System.Drawing.Point(522, 523);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(90, 32);
		this.cmdOK.TabIndex = 59;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// panel2
		// 
		this.panel2.BackColor = System.Drawing.SystemColors.Window;
		this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel2.Controls.Add(this.chkWalrusOperator);
		this.panel2.Controls.Add(this.chkEnumItemAllCaps);
		this.panel2.Controls.Add(this.chkConstantsAllCaps);
		this.panel2.Controls.Add(this.label1);
		this.panel2.Controls.Add(this.numUnderscores);
		this.panel2.Controls.Add(this.groupBox3);
		this.panel2.Controls.Add(this.groupBox4);
		this.panel2.Controls.Add(this.chkGeneratePythonMainFunction);
		this.panel2.Controls.Add(this.groupBox1);
		this.panel2.Controls.Add(this.chkCopyNonCodeFiles);
		this.panel2.Controls.Add(this.chkBypassAssemblyResolutionDialogs);
		this.panel2.Location = new System.Drawing.Point(15, 15);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(692, 497);
		this.panel2.TabIndex = 0;
		// 
		// chkEnumItemAllCaps
		// 
		this.chkEnumItemAllCaps.Location = new System.Drawing.Point(12, 357);
		this.chkEnumItemAllCaps.Name = "chkEnumItemAllCaps";
		this.chkEnumItemAllCaps.Size = new System.Drawing.Size(318, 24);
		this.chkEnumItemAllCaps.TabIndex = 7;
		this.chkEnumItemAllCaps.Text = "Convert enum items to all caps";
		this.chkEnumItemAllCaps.UseVisualStyleBackColor = true;
		// 
		// chkConstantsAllCaps
		// 
		this.chkConstantsAllCaps.Location = new System.Drawing.Point(12, 332);
		this.chkConstantsAllCaps.Name = "chkConstantsAllCaps";
		this.chkConstantsAllCaps.Size = new System.Drawing.Size(318, 24);
		this.chkConstantsAllCaps.TabIndex = 6;
		this.chkConstantsAllCaps.Text = "Convert constants to all caps";
		this.chkConstantsAllCaps.UseVisualStyleBackColor = true;
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(12, 297);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(395, 20);
		this.label1.TabIndex = 4;
		this.label1.Text = "Leading underscores for private members:";
		// 
		// numUnderscores
		// 
		this.numUnderscores.Location = new System.Drawing.Point(434, 294);
		this.numUnderscores.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
		this.numUnderscores.Name = "numPrivateUnderscores";
		this.numUnderscores.Size = new System.Drawing.Size(44, 22);
		this.numUnderscores.TabIndex = 5;
		this.numUnderscores.Value = new decimal(new int[] { 2, 0, 0, 0 });
		// 
		// groupBox3
		// 
		this.groupBox3.Controls.Add(this.lblIndentType);
		this.groupBox3.Controls.Add(this.optSpaces);
		this.groupBox3.Controls.Add(this.optTabs);
		this.groupBox3.Controls.Add(this.lblNumberSpaces);
		this.groupBox3.Controls.Add(this.numberOfSpaces);
		this.groupBox3.Location = new System.Drawing.Point(12, 177);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Size = new System.Drawing.Size(466, 100);
		this.groupBox3.TabIndex = 2;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "Indentation";
		// 
		// lblIndentType
		// 
		this.lblIndentType.Location = new System.Drawing.Point(30, 30);
		this.lblIndentType.Name = "lblIndentType";
		this.lblIndentType.Size = new System.Drawing.Size(201, 20);
		this.lblIndentType.TabIndex = 0;
		this.lblIndentType.Text = "Preferred type:";
		// 
		// optSpaces
		// 
		this.optSpaces.Checked = true;
		this.optSpaces.Location = new System.Drawing.Point(256, 28);
		this.optSpaces.Name = "optSpaces";
		this.optSpaces.Size = new System.Drawing.Size(110, 24);
		this.optSpaces.TabIndex = 1;
		this.optSpaces.TabStop = true;
		this.optSpaces.Text = "Spaces";
		this.optSpaces.UseVisualStyleBackColor = true;
		// 
		// optTabs
		// 
		this.optTabs.Location = new System.Drawing.Point(373, 28);
		this.optTabs.Name = "optTabs";
		this.optTabs.Size = new System.Drawing.Size(87, 24);
		this.optTabs.TabIndex = 2;
		this.optTabs.Text = "Tabs";
		this.optTabs.UseVisualStyleBackColor = true;
		// 
		// lblNumberSpaces
		// 
		this.lblNumberSpaces.Location = new System.Drawing.Point(30, 65);
		this.lblNumberSpaces.Name = "lblNumberSpaces";
		this.lblNumberSpaces.Size = new System.Drawing.Size(201, 20);
		this.lblNumberSpaces.TabIndex = 3;
		this.lblNumberSpaces.Text = "Number of spaces:";
		// 
		// numberOfSpaces
		// 
		this.numberOfSpaces.Location = new System.Drawing.Point(256, 62);
		this.numberOfSpaces.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
		this.numberOfSpaces.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
		this.numberOfSpaces.Name = "numNumberOfSpaces";
		this.numberOfSpaces.Size = new System.Drawing.Size(44, 22);
		this.numberOfSpaces.TabIndex = 4;
		this.numberOfSpaces.Value = new decimal(new int[] { 4, 0, 0, 0 });
		// 
		// groupBox4
		// 
		this.groupBox4.Controls.Add(this.optSlashN);
		this.groupBox4.Controls.Add(this.optSlashRSlashN);
		this.groupBox4.Location = new System.Drawing.Point(12, 12);
		this.groupBox4.Name = "groupBox4";
		this.groupBox4.Size = new System.Drawing.Size(213, 65);
		this.groupBox4.TabIndex = 0;
		this.groupBox4.TabStop = false;
		this.groupBox4.Text = "Line endings";
		// 
		// optSlashN
		// 
		this.optSlashN.Location = new System.Drawing.Point(123, 30);
		this.optSlashN.Name = "optSlashN";
		this.optSlashN.Size = new System.Drawing.Size(73, 24);
		this.optSlashN.TabIndex = 1;
		this.optSlashN.Text = "\\n";
		this.optSlashN.UseVisualStyleBackColor = true;
		// 
		// optSlashRSlashN
		// 
		this.optSlashRSlashN.Location = new System.Drawing.Point(30, 30);
		this.optSlashRSlashN.Name = "optSlashRSlashN";
		this.optSlashRSlashN.Size = new System.Drawing.Size(80, 24);
		this.optSlashRSlashN.TabIndex = 0;
		this.optSlashRSlashN.Text = "\\r\\n";
		this.optSlashRSlashN.UseVisualStyleBackColor = true;
		// 
		// chkGeneratePythonMainFunction
		// 
		this.chkGeneratePythonMainFunction.Location = new System.Drawing.Point(12, 432);
		this.chkGeneratePythonMainFunction.Name = "chkGeneratePythonMainFunction";
		this.chkGeneratePythonMainFunction.Size = new System.Drawing.Size(636, 24);
		this.chkGeneratePythonMainFunction.TabIndex = 10;
		this.chkGeneratePythonMainFunction.Text = "Generate a Python 'main' function to call the original C# 'Main' method, if found";
		this.chkGeneratePythonMainFunction.UseVisualStyleBackColor = true;
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.optRegionRemove);
		this.groupBox1.Controls.Add(this.optRegionComment);
		this.groupBox1.Location = new System.Drawing.Point(12, 95);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(342, 65);
		this.groupBox1.TabIndex = 1;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Handling of preprocessor '#region'";
		// 
		// optRegionRemove
		// 
		this.optRegionRemove.Location = new System.Drawing.Point(187, 30);
		this.optRegionRemove.Name = "optRegionRemove";
		this.optRegionRemove.Size = new System.Drawing.Size(145, 24);
		this.optRegionRemove.TabIndex = 1;
		this.optRegionRemove.Text = "Remove";
		this.optRegionRemove.UseVisualStyleBackColor = true;
		// 
		// optRegionComment
		// 
		this.optRegionComment.Location = new System.Drawing.Point(30, 30);
		this.optRegionComment.Name = "optRegionComment";
		this.optRegionComment.Size = new System.Drawing.Size(143, 24);
		this.optRegionComment.TabIndex = 0;
		this.optRegionComment.Text = "Comment";
		this.optRegionComment.UseVisualStyleBackColor = true;
		// 
		// chkCopyNonCodeFiles
		// 
		this.chkCopyNonCodeFiles.Location = new System.Drawing.Point(12, 407);
		this.chkCopyNonCodeFiles.Name = "chkCopyNonCodeFiles";
		this.chkCopyNonCodeFiles.Size = new System.Drawing.Size(484, 24);
		this.chkCopyNonCodeFiles.TabIndex = 9;
		this.chkCopyNonCodeFiles.Text = "Copy non-code files in project or folder conversions";
		this.chkCopyNonCodeFiles.UseVisualStyleBackColor = true;
		// 
		// chkBypassAssemblyResolutionDialogs
		// 
		this.chkBypassAssemblyResolutionDialogs.Location = new System.Drawing.Point(12, 382);
		this.chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
		this.chkBypassAssemblyResolutionDialogs.Size = new System.Drawing.Size(354, 24);
		this.chkBypassAssemblyResolutionDialogs.TabIndex = 8;
		this.chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
		this.chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
		// 
		// chkWalrusOperator
		// 
		this.chkWalrusOperator.Location = new System.Drawing.Point(12, 457);
		this.chkWalrusOperator.Name = "chkWalrusOperator";
		this.chkWalrusOperator.Size = new System.Drawing.Size(667, 24);
		this.chkWalrusOperator.TabIndex = 11;
		this.chkWalrusOperator.Text = "Use the Python 3.8 'walrus operator' to handle assignments within expressions";
		this.chkWalrusOperator.UseVisualStyleBackColor = true;
		// 
		// MiscOptionsForm
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(723, 570);
		this.Controls.Add(this.panel2);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmMiscOptions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.numUnderscores)).EndInit();
		this.groupBox3.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.numberOfSpaces)).EndInit();
		this.groupBox4.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	#endregion

	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel2;
	private System.Windows.Forms.CheckBox chkCopyNonCodeFiles;
	private System.Windows.Forms.CheckBox chkBypassAssemblyResolutionDialogs;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.RadioButton optRegionRemove;
	private System.Windows.Forms.RadioButton optRegionComment;
	private System.Windows.Forms.CheckBox chkGeneratePythonMainFunction;
	private System.Windows.Forms.CheckBox chkConstantsAllCaps;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.NumericUpDown numUnderscores;
	private System.Windows.Forms.GroupBox groupBox3;
	private System.Windows.Forms.Label lblIndentType;
	private System.Windows.Forms.RadioButton optSpaces;
	private System.Windows.Forms.RadioButton optTabs;
	private System.Windows.Forms.Label lblNumberSpaces;
	private System.Windows.Forms.NumericUpDown numberOfSpaces;
	private System.Windows.Forms.GroupBox groupBox4;
	private System.Windows.Forms.RadioButton optSlashN;
	private System.Windows.Forms.RadioButton optSlashRSlashN;
	private System.Windows.Forms.CheckBox chkEnumItemAllCaps;
	private System.Windows.Forms.CheckBox chkWalrusOperator;
}
