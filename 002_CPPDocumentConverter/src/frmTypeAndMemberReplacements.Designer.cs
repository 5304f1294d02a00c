using System.Drawing;
using System.Windows.Forms;


partial class frmTypeAndMemberReplacements
{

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
		this.colMemberType = new System.Windows.Forms.ColumnHeader();
		this.colArguments = new System.Windows.Forms.ColumnHeader();
		this.cmdDeleteClass = new System.Windows.Forms.Button();
		this.cmdAddClass = new System.Windows.Forms.Button();
		this.lblClasses = new System.Windows.Forms.Label();
		this.lsvClasses = new System.Windows.Forms.ListView();
		this.colOriginalType = new System.Windows.Forms.ColumnHeader();
		this.colReplacementType = new System.Windows.Forms.ColumnHeader();
		this.panel1.SuspendLayout();
		SuspendLayout();



		#region Form

		Text = "<set at runtime>";
		Name = "frmTypeAndMemberReplacements";
		MinimumSize = new System.Drawing.Size(400, 673);

		AcceptButton = this.cmdOK;
		CancelButton = this.cmdCancel;

		ClientSize = new Size(693, 687);

		Controls.Add(this.panel1);
		Controls.Add(this.cmdCancel);
		Controls.Add(this.cmdOK);

		StartPosition = FormStartPosition.CenterScreen;

		ShowIcon = false;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;


		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

		HelpButton = true;

		#endregion


		#region OK, Cancel Buttons

		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(578, 643);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 14;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += OnClick_Cancel;

		this.cmdOK.Location = new System.Drawing.Point(473, 643);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 13;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += OnClick_OK;

		#endregion


		#region Main Panel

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

		#endregion


		#region Member Name Panel

		this.cmdEditClass.Location = new System.Drawing.Point(115, 267);
		this.cmdEditClass.Name = "cmdEditClass";
		this.cmdEditClass.Size = new System.Drawing.Size(100, 32);
		this.cmdEditClass.TabIndex = 13;
		this.cmdEditClass.Text = "Edit...";
		this.cmdEditClass.UseVisualStyleBackColor = true;
		this.cmdEditClass.Click += OnClick_EditClass;

		this.cmdEditMember.Location = new System.Drawing.Point(115, 571);
		this.cmdEditMember.Name = "cmdEditMember";
		this.cmdEditMember.Size = new System.Drawing.Size(100, 32);
		this.cmdEditMember.TabIndex = 18;
		this.cmdEditMember.Text = "Edit...";
		this.cmdEditMember.UseVisualStyleBackColor = true;
		this.cmdEditMember.Click += OnClick_EditMember;

		this.cmdDeleteMember.Location = new System.Drawing.Point(218, 571);
		this.cmdDeleteMember.Name = "cmdDeleteMember";
		this.cmdDeleteMember.Size = new System.Drawing.Size(100, 32);
		this.cmdDeleteMember.TabIndex = 19;
		this.cmdDeleteMember.Text = "Delete";
		this.cmdDeleteMember.UseVisualStyleBackColor = true;
		this.cmdDeleteMember.Click += OnClick_DeleteMember;

		this.cmdAddMember.Location = new System.Drawing.Point(12, 571);
		this.cmdAddMember.Name = "cmdAddMember";
		this.cmdAddMember.Size = new System.Drawing.Size(100, 32);
		this.cmdAddMember.TabIndex = 17;
		this.cmdAddMember.Text = "Add...";
		this.cmdAddMember.UseVisualStyleBackColor = true;
		this.cmdAddMember.Click += OnClick_AddMember;

		this.lblMembers.Location = new System.Drawing.Point(12, 316);
		this.lblMembers.Name = "lblMembers";
		this.lblMembers.Size = new System.Drawing.Size(313, 20);
		this.lblMembers.TabIndex = 15;
		this.lblMembers.Text = "Members of type to replace";

		this.lsvMembers.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.lsvMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colMemberName, this.colMemberType, this.colArguments });
		this.lsvMembers.FullRowSelect = true;
		this.lsvMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvMembers.Location = new System.Drawing.Point(12, 341);
		this.lsvMembers.MultiSelect = false;
		this.lsvMembers.Name = "lsvMembers";
		this.lsvMembers.ShowItemToolTips = true;
		this.lsvMembers.Size = new System.Drawing.Size(637, 224);
		this.lsvMembers.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvMembers.TabIndex = 16;
		this.lsvMembers.UseCompatibleStateImageBehavior = false;
		this.lsvMembers.View = System.Windows.Forms.View.Details;
		this.lsvMembers.SelectedIndexChanged += OnSelectedIndexChanged_MemberListView;
		this.lsvMembers.DoubleClick += OnDoubleClick_MemberListView;


		this.colMemberName.Text = "Member Name";
		this.colMemberName.Width = 150;

		this.colMemberType.Text = "Member Type";
		this.colMemberType.Width = 150;

		this.colArguments.Text = "Arguments";
		this.colArguments.Width = 90;

		#endregion


		#region Class Name Panel

		this.cmdDeleteClass.Location = new System.Drawing.Point(218, 267);
		this.cmdDeleteClass.Name = "cmdDeleteClass";
		this.cmdDeleteClass.Size = new System.Drawing.Size(100, 32);
		this.cmdDeleteClass.TabIndex = 14;
		this.cmdDeleteClass.Text = "Delete";
		this.cmdDeleteClass.UseVisualStyleBackColor = true;
		this.cmdDeleteClass.Click += OnClick_DeleteClass;

		this.cmdAddClass.Location = new System.Drawing.Point(12, 267);
		this.cmdAddClass.Name = "cmdAddClass";
		this.cmdAddClass.Size = new System.Drawing.Size(100, 32);
		this.cmdAddClass.TabIndex = 12;
		this.cmdAddClass.Text = "Add...";
		this.cmdAddClass.UseVisualStyleBackColor = true;
		this.cmdAddClass.Click += OnClick_AddClass;

		this.lblClasses.Location = new System.Drawing.Point(12, 12);
		this.lblClasses.Name = "lblClasses";
		this.lblClasses.Size = new System.Drawing.Size(198, 20);
		this.lblClasses.TabIndex = 10;
		this.lblClasses.Text = "Type name";

		this.lsvClasses.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.lsvClasses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colOriginalType, this.colReplacementType });
		this.lsvClasses.FullRowSelect = true;
		this.lsvClasses.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvClasses.Location = new System.Drawing.Point(12, 37);
		this.lsvClasses.MultiSelect = false;
		this.lsvClasses.Name = "lsvClasses";
		this.lsvClasses.ShowItemToolTips = true;
		this.lsvClasses.Size = new System.Drawing.Size(637, 224);
		this.lsvClasses.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvClasses.TabIndex = 11;
		this.lsvClasses.UseCompatibleStateImageBehavior = false;
		this.lsvClasses.View = System.Windows.Forms.View.Details;
		this.lsvClasses.SelectedIndexChanged += OnSelectedIndexChanged_ClassNameListView;
		this.lsvClasses.DoubleClick += OnDoubleClick_ClassNameListView;


		this.colOriginalType.Text = "Original Type";
		this.colOriginalType.Width = 160;

		this.colReplacementType.Text = "Replacement Type";
		this.colReplacementType.Width = 150;

		#endregion


		this.panel1.ResumeLayout(false);
		ResumeLayout(false);
	}

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Button cmdEditClass;
	private System.Windows.Forms.Button cmdEditMember;
	private System.Windows.Forms.Button cmdDeleteMember;
	private System.Windows.Forms.Button cmdAddMember;
	private System.Windows.Forms.Label lblMembers;
	private System.Windows.Forms.ListView lsvMembers;
	private System.Windows.Forms.ColumnHeader colMemberName;
	private System.Windows.Forms.ColumnHeader colMemberType;
	private System.Windows.Forms.ColumnHeader colArguments;
	private System.Windows.Forms.Button cmdDeleteClass;
	private System.Windows.Forms.Button cmdAddClass;
	private System.Windows.Forms.Label lblClasses;
	private System.Windows.Forms.ListView lsvClasses;
	private System.Windows.Forms.ColumnHeader colOriginalType;
	private System.Windows.Forms.ColumnHeader colReplacementType;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
}
