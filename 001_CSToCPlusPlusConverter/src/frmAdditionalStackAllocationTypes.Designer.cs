using System.ComponentModel;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal partial class frmAdditionalStackAllocationTypes
{
	private System.ComponentModel.IContainer components = null;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel1;
	private Button cmdEdit;
	private ListView lsvAdditionalStackAllocationTypes;
	private ColumnHeader colFullyQualifiedType;
	private ColumnHeader colVariablesAreRefIfPossible;
	private ColumnHeader colParametersAreRefParameters;
	private ColumnHeader colParametersAreConst;
	private Button cmdDelete;
	private Button cmdAdd;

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
		this.cmdEdit = new System.Windows.Forms.Button();
		this.lsvAdditionalStackAllocationTypes = new System.Windows.Forms.ListView();
		this.colFullyQualifiedType = new System.Windows.Forms.ColumnHeader();
		this.colVariablesAreRefIfPossible = new System.Windows.Forms.ColumnHeader();
		this.colParametersAreRefParameters = new System.Windows.Forms.ColumnHeader();
		this.colParametersAreConst = new System.Windows.Forms.ColumnHeader();
		this.cmdDelete = new System.Windows.Forms.Button();
		this.cmdAdd = new System.Windows.Forms.Button();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(849, 371);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(100, 32);
		this.cmdCancel.TabIndex = 8;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new System.Drawing.Point(744, 371);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(100, 32);
		this.cmdOK.TabIndex = 7;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.cmdEdit);
		this.panel1.Controls.Add(this.lsvAdditionalStackAllocationTypes);
		this.panel1.Controls.Add(this.cmdDelete);
		this.panel1.Controls.Add(this.cmdAdd);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(934, 345);
		this.panel1.TabIndex = 0;
		// 
		// cmdEdit
		// 
		this.cmdEdit.Location = new System.Drawing.Point(118, 300);
		this.cmdEdit.Name = "cmdEdit";
		this.cmdEdit.Size = new System.Drawing.Size(100, 32);
		this.cmdEdit.TabIndex = 7;
		this.cmdEdit.Text = "&Edit...";
		this.cmdEdit.UseVisualStyleBackColor = true;
		this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
		// 
		// lsvAdditionalStackAllocationTypes
		// 
		this.lsvAdditionalStackAllocationTypes.Activation = System.Windows.Forms.ItemActivation.OneClick;
		this.lsvAdditionalStackAllocationTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFullyQualifiedType,
            this.colVariablesAreRefIfPossible,
            this.colParametersAreRefParameters,
            this.colParametersAreConst});
		this.lsvAdditionalStackAllocationTypes.FullRowSelect = true;
		this.lsvAdditionalStackAllocationTypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvAdditionalStackAllocationTypes.Location = new System.Drawing.Point(12, 12);
		this.lsvAdditionalStackAllocationTypes.MultiSelect = false;
		this.lsvAdditionalStackAllocationTypes.Name = "lsvAdditionalStackAllocationTypes";
		this.lsvAdditionalStackAllocationTypes.ShowItemToolTips = true;
		this.lsvAdditionalStackAllocationTypes.Size = new System.Drawing.Size(907, 282);
		this.lsvAdditionalStackAllocationTypes.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvAdditionalStackAllocationTypes.TabIndex = 5;
		this.lsvAdditionalStackAllocationTypes.UseCompatibleStateImageBehavior = false;
		this.lsvAdditionalStackAllocationTypes.View = System.Windows.Forms.View.Details;
		this.lsvAdditionalStackAllocationTypes.SelectedIndexChanged += new System.EventHandler(this.lsvAdditionalStackAllocationTypes_SelectedIndexChanged);
		this.lsvAdditionalStackAllocationTypes.DoubleClick += new System.EventHandler(this.lsvAdditionalStackAllocationTypes_DoubleClick);
		// 
		// colFullyQualifiedType
		// 
		this.colFullyQualifiedType.Text = "Fully Qualified Type";
		this.colFullyQualifiedType.Width = 200;
		// 
		// colVariablesAreRefIfPossible
		// 
		this.colVariablesAreRefIfPossible.Text = "Variables are References, if Possible";
		this.colVariablesAreRefIfPossible.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.colVariablesAreRefIfPossible.Width = 240;
		// 
		// colParametersAreRefParameters
		// 
		this.colParametersAreRefParameters.Text = "Parameters are Reference Parameters";
		this.colParametersAreRefParameters.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.colParametersAreRefParameters.Width = 250;
		// 
		// colParametersAreConst
		// 
		this.colParametersAreConst.Text = "Parameters are \'const\'";
		this.colParametersAreConst.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.colParametersAreConst.Width = 210;
		// 
		// cmdDelete
		// 
		this.cmdDelete.Location = new System.Drawing.Point(224, 300);
		this.cmdDelete.Name = "cmdDelete";
		this.cmdDelete.Size = new System.Drawing.Size(100, 32);
		this.cmdDelete.TabIndex = 8;
		this.cmdDelete.Text = "&Delete";
		this.cmdDelete.UseVisualStyleBackColor = true;
		this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
		// 
		// cmdAdd
		// 
		this.cmdAdd.Location = new System.Drawing.Point(12, 300);
		this.cmdAdd.Name = "cmdAdd";
		this.cmdAdd.Size = new System.Drawing.Size(100, 32);
		this.cmdAdd.TabIndex = 6;
		this.cmdAdd.Text = "&Add...";
		this.cmdAdd.UseVisualStyleBackColor = true;
		this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
		// 
		// frmAdditionalStackAllocationTypes
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(964, 417);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(500, 300);
		this.Name = "frmAdditionalStackAllocationTypes";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	#endregion
}
