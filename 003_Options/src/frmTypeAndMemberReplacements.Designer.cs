internal partial class frmTypeAndMemberReplacements
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		this.cmdEditClass = new System.Windows.Forms.Button();
		this.cmdEditMember = new System.Windows.Forms.Button();
		this.cmdDeleteMember = new System.Windows.Forms.Button();
		this.cmdAddMember = new System.Windows.Forms.Button();
		this.lblMembers = new System.Windows.Forms.Label();
		this.lsvMembers = new System.Windows.Forms.ListView();
		this.colMemberName = new System.Windows.Forms.ColumnHeader();
		this.colReplacementType = new System.Windows.Forms.ColumnHeader();
		this.colParameters = new System.Windows.Forms.ColumnHeader();
		this.cmdDeleteClass = new System.Windows.Forms.Button();
		this.cmdAddClass = new System.Windows.Forms.Button();
		this.lblClasses = new System.Windows.Forms.Label();
		this.lsvClasses = new System.Windows.Forms.ListView();
		this.colOriginalClass = new System.Windows.Forms.ColumnHeader();
		this.colReplacementClass = new System.Windows.Forms.ColumnHeader();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(588, 643);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 14;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cmdOK.Location = new System.Drawing.Point(493, 643);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(90, 32);
		this.cmdOK.TabIndex = 13;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		// panel1
		//
		this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.cmdEditClass);
		this.panel1.Controls.Add(this.cmdEditMember);
		this.panel1.Controls.Add(this.cmdDeleteMember);
		this.panel1.Controls.Add(this.cmdAddMember);
		this.panel1.Controls.Add(this.lblMembers);
		this.panel1.Controls.Add(this.lsvMembers);
		this.panel1.Controls.Add(this.cmdDeleteClass);
		this.panel1.Controls.Add(this.cmdAddClass);
		this.panel1.Controls.Add(this.lblClasses);
		this.panel1.Controls.Add(this.lsvClasses);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(663, 617);
		this.panel1.TabIndex = 0;
		//
		// cmdEditClass
		//
		this.cmdEditClass.Location = new System.Drawing.Point(105, 267);
		this.cmdEditClass.Name = "cmdEditClass";
		this.cmdEditClass.Size = new System.Drawing.Size(90, 32);
		this.cmdEditClass.TabIndex = 13;
		this.cmdEditClass.Text = "Edit...";
		this.cmdEditClass.UseVisualStyleBackColor = true;
		this.cmdEditClass.Click += new System.EventHandler(this.cmdEditClass_Click);
		//
		// cmdEditMember
		//
		this.cmdEditMember.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.cmdEditMember.Location = new System.Drawing.Point(105, 571);
		this.cmdEditMember.Name = "cmdEditMember";
		this.cmdEditMember.Size = new System.Drawing.Size(90, 32);
		this.cmdEditMember.TabIndex = 18;
		this.cmdEditMember.Text = "Edit...";
		this.cmdEditMember.UseVisualStyleBackColor = true;
		this.cmdEditMember.Click += new System.EventHandler(this.cmdEditMember_Click);
		//
		// cmdDeleteMember
		//
		this.cmdDeleteMember.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.cmdDeleteMember.Location = new System.Drawing.Point(198, 571);
		this.cmdDeleteMember.Name = "cmdDeleteMember";
		this.cmdDeleteMember.Size = new System.Drawing.Size(90, 32);
		this.cmdDeleteMember.TabIndex = 19;
		this.cmdDeleteMember.Text = "Delete";
		this.cmdDeleteMember.UseVisualStyleBackColor = true;
		this.cmdDeleteMember.Click += new System.EventHandler(this.cmdDeleteMember_Click);
		//
		// cmdAddMember
		//
		this.cmdAddMember.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.cmdAddMember.Location = new System.Drawing.Point(12, 571);
		this.cmdAddMember.Name = "cmdAddMember";
		this.cmdAddMember.Size = new System.Drawing.Size(90, 32);
		this.cmdAddMember.TabIndex = 17;
		this.cmdAddMember.Text = "Add...";
		this.cmdAddMember.UseVisualStyleBackColor = true;
		this.cmdAddMember.Click += new System.EventHandler(this.cmdAddMember_Click);
		//
		// lblMembers
		//
		this.lblMembers.Location = new System.Drawing.Point(12, 316);
		this.lblMembers.Name = "lblMembers";
		this.lblMembers.Size = new System.Drawing.Size(313, 20);
		this.lblMembers.TabIndex = 15;
		this.lblMembers.Text = "Members of type to replace:";
		//
		// lsvMembers
		//
		this.lsvMembers.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.lsvMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.lsvMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colMemberName,
			this.colReplacementType,
			this.colParameters});
		this.lsvMembers.FullRowSelect = true;
		this.lsvMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvMembers.HideSelection = false;
		this.lsvMembers.Location = new System.Drawing.Point(12, 341);
		this.lsvMembers.MultiSelect = false;
		this.lsvMembers.Name = "lsvMembers";
		this.lsvMembers.ShowItemToolTips = true;
		this.lsvMembers.Size = new System.Drawing.Size(637, 224);
		this.lsvMembers.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvMembers.TabIndex = 16;
		this.lsvMembers.UseCompatibleStateImageBehavior = false;
		this.lsvMembers.View = System.Windows.Forms.View.Details;
		this.lsvMembers.SelectedIndexChanged += new System.EventHandler(this.lsvMembers_SelectedIndexChanged);
		this.lsvMembers.DoubleClick += new System.EventHandler(this.lsvMembers_DoubleClick);
		//
		// colMemberName
		//
		this.colMemberName.Text = "Member Name";
		this.colMemberName.Width = 150;
		//
		// colReplacementType
		//
		this.colReplacementType.Text = "Member Type";
		this.colReplacementType.Width = 150;
		//
		// colParameters
		//
		this.colParameters.Text = "Arguments";
		this.colParameters.Width = 90;
		//
		// cmdDeleteClass
		//
		this.cmdDeleteClass.Location = new System.Drawing.Point(198, 267);
		this.cmdDeleteClass.Name = "cmdDeleteClass";
		this.cmdDeleteClass.Size = new System.Drawing.Size(90, 32);
		this.cmdDeleteClass.TabIndex = 14;
		this.cmdDeleteClass.Text = "Delete";
		this.cmdDeleteClass.UseVisualStyleBackColor = true;
		this.cmdDeleteClass.Click += new System.EventHandler(this.cmdDeleteClass_Click);
		//
		// cmdAddClass
		//
		this.cmdAddClass.Location = new System.Drawing.Point(12, 267);
		this.cmdAddClass.Name = "cmdAddClass";
		this.cmdAddClass.Size = new System.Drawing.Size(90, 32);
		this.cmdAddClass.TabIndex = 12;
		this.cmdAddClass.Text = "Add...";
		this.cmdAddClass.UseVisualStyleBackColor = true;
		this.cmdAddClass.Click += new System.EventHandler(this.cmdAddClass_Click);
		//
		// lblClasses
		//
		this.lblClasses.Location = new System.Drawing.Point(12, 12);
		this.lblClasses.Name = "lblClasses";
		this.lblClasses.Size = new System.Drawing.Size(198, 20);
		this.lblClasses.TabIndex = 10;
		this.lblClasses.Text = "Type name:";
		//
		// lsvClasses
		//
		this.lsvClasses.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.lsvClasses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.lsvClasses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colOriginalClass,
			this.colReplacementClass});
		this.lsvClasses.FullRowSelect = true;
		this.lsvClasses.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvClasses.HideSelection = false;
		this.lsvClasses.Location = new System.Drawing.Point(12, 37);
		this.lsvClasses.MultiSelect = false;
		this.lsvClasses.Name = "lsvClasses";
		this.lsvClasses.ShowItemToolTips = true;
		this.lsvClasses.Size = new System.Drawing.Size(637, 224);
		this.lsvClasses.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvClasses.TabIndex = 11;
		this.lsvClasses.UseCompatibleStateImageBehavior = false;
		this.lsvClasses.View = System.Windows.Forms.View.Details;
		this.lsvClasses.SelectedIndexChanged += new System.EventHandler(this.lsvClasses_SelectedIndexChanged);
		this.lsvClasses.DoubleClick += new System.EventHandler(this.lsvClasses_DoubleClick);
		//
		// colOriginalClass
		//
		this.colOriginalClass.Text = "Original Type";
		this.colOriginalClass.Width = 160;
		//
		// colReplacementClass
		//
		this.colReplacementClass.Text = "Replacement Type";
		this.colReplacementClass.Width = 150;
		//
		// frmTypeAndMemberReplacements
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(693, 687);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(400, 673);
		this.Name = "frmTypeAndMemberReplacements";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion

	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Button cmdEditClass;
	private System.Windows.Forms.Button cmdEditMember;
	private System.Windows.Forms.Button cmdDeleteMember;
	private System.Windows.Forms.Button cmdAddMember;
	private System.Windows.Forms.Label lblMembers;
	private System.Windows.Forms.ListView lsvMembers;
	private System.Windows.Forms.ColumnHeader colMemberName;
	private System.Windows.Forms.ColumnHeader colReplacementType;
	private System.Windows.Forms.ColumnHeader colParameters;
	private System.Windows.Forms.Button cmdDeleteClass;
	private System.Windows.Forms.Button cmdAddClass;
	private System.Windows.Forms.Label lblClasses;
	private System.Windows.Forms.ListView lsvClasses;
	private System.Windows.Forms.ColumnHeader colOriginalClass;
	private System.Windows.Forms.ColumnHeader colReplacementClass;
}
