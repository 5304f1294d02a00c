/*
 * Modal dialog that asks for a .NET Core SDK name and a folder; its combo box is filled from the
 * subfolders of ProjectSettings.NetCoreSDKFolder. OK rejects an empty name, a name already in the
 * caller's list or an empty folder. It then stores both values and sets DialogResult.OK. Cancel
 * clears both to empty strings, so the caller reads SDKName and SDKFolder after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace CSharpToPython;

internal class frmNetCoreSDK : BaseForm
{
	private string SDKNameValueField;
	private string SDKFolderValueField;
	/// <summary>
	/// These are the names already in use. Contains compares them exactly, so names differing only
	/// in case are allowed.
	/// </summary>
	private readonly List<string> existingSDKs;

	private Container components;
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel1;
	private TextBox txtSDKName;
	private Label lblSDKName;
	private Label lblSDKFolder;
	private ComboBox cboSDKFolders;

    public frmNetCoreSDK(List<string> existingSDKs)
	{
		InitializeComponent();

		// Directory.GetDirectories throws if the configured folder does not exist.
		foreach (string SDKFolder in Directory.GetDirectories(ProjectSettings.NetCoreSDKFolder))
			cboSDKFolders.Items.Add(SDKFolder);

		this.existingSDKs = existingSDKs;
	}

	public string SDKName
	{
		get { return SDKNameValueField; }
	}

	public string SDKFolder
    {
        get { return SDKFolderValueField; }
    }

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		SDKNameValueField = "";
		SDKFolderValueField = "";
		this.Close();
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		string SDKName = txtSDKName.Text.Trim();
		if (SDKName.Length == 0)
		{
			MessageBoxEx.Show(this, "You have not entered a .NET Core SDK name.");
			txtSDKName.Focus();
			return;
		}
		if (existingSDKs.Contains(SDKName))
		{
			MessageBoxEx.Show(this, "You already have a .NET Core SDK with this name.");
			txtSDKName.Focus();
			return;
		}

		// The combo box is editable, so the folder can be typed rather than picked from the list.
		string SDKFolder = cboSDKFolders.Text.Trim();
		if (SDKFolder.Length == 0)
		{
			MessageBoxEx.Show(this, "You have not entered a .NET Core SDK folder.");
			cboSDKFolders.Focus();
			return;
		}

		SDKNameValueField = SDKName;
		SDKFolderValueField = SDKFolder;

        DialogResult = DialogResult.OK;
		this.Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer-style layout. Enter triggers OK and Escape triggers Cancel through AcceptButton and
	/// CancelButton.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdCancel = new Button();
		this.cmdOK = new Button();
		this.panel1 = new Panel();
		this.lblSDKFolder = new Label();
		this.cboSDKFolders = new ComboBox();
		this.txtSDKName = new TextBox();
		this.lblSDKName = new Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.Location = new Point(320, 185);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new Size(100, 32);
		this.cmdCancel.TabIndex = 5;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new Point(215, 185);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new Size(100, 32);
		this.cmdOK.TabIndex = 4;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
		//
		// panel1
		//
		this.panel1.BackColor = SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.lblSDKFolder);
		this.panel1.Controls.Add(this.cboSDKFolders);
		this.panel1.Controls.Add(this.txtSDKName);
		this.panel1.Controls.Add(this.lblSDKName);
		this.panel1.Location = new Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(405, 159);
		this.panel1.TabIndex = 0;
		//
		// lblSDKFolder
		//
		this.lblSDKFolder.Location = new Point(12, 86);
		this.lblSDKFolder.Name = "lblSDKFolder";
		this.lblSDKFolder.Size = new Size(379, 20);
		this.lblSDKFolder.TabIndex = 2;
		this.lblSDKFolder.Text = "SDK Folder (in Program Files\\dotnet\\shared)";
		//
		// cboSDKFolders
		//
		this.cboSDKFolders.FormattingEnabled = true;
		this.cboSDKFolders.Location = new Point(12, 111);
		this.cboSDKFolders.Name = "cboSDKFolders";
		this.cboSDKFolders.Size = new Size(379, 28);
		this.cboSDKFolders.TabIndex = 3;
		//
		// txtSDKName
		//
		this.txtSDKName.Location = new Point(12, 38);
		this.txtSDKName.Name = "txtSDKName";
		this.txtSDKName.Size = new Size(379, 27);
		this.txtSDKName.TabIndex = 1;
		//
		// lblSDKName
		//
		this.lblSDKName.Location = new Point(12, 12);
		this.lblSDKName.Name = "lblSDKName";
		this.lblSDKName.Size = new Size(379, 20);
		this.lblSDKName.TabIndex = 0;
		this.lblSDKName.Text = "SDK Name";
		//
		// frmNetCoreSDK
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new SizeF(120F, 120F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new Size(434, 231);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmNetCoreSDK";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = ".NET Core SDK";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}

}
