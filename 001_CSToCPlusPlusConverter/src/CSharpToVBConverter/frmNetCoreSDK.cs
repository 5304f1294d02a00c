/*
 * Modal dialog that collects a name and a folder for a .NET Core SDK entry. The folder list is
 * filled from the subdirectories of Settings.DotNetSharedFolder, but the combo text can also be
 * typed freely. OK validates the input, stores it behind SDKName and SDKFolder and closes with
 * DialogResult.OK, while Cancel blanks both. Callers read the two properties after the dialog
 * closes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

namespace CSharpToVBConverter
{
	internal class frmNetCoreSDK : BaseForm
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.TextBox txtSDKName;
		private System.Windows.Forms.Label lblSDKName;
		private System.Windows.Forms.Label lblSDKFolder;
		private System.Windows.Forms.ComboBox cboSDKFolders;

		private string sdkName;
		private string sdkFolder;
		private readonly List<string> existingSDKNames;

		public frmNetCoreSDK(List<string> existingSDKs)
		{
			InitializeComponent();

			// GetDirectories returns full paths, so each entry is a whole path; it throws if the
			// folder does not exist.
			foreach (string folder in Directory.GetDirectories(Settings.DotNetSharedFolder))
			{
				cboSDKFolders.Items.Add(folder);
			}

			existingSDKNames = existingSDKs;
		}

		public string SDKName
		{
			get { return sdkName; }
		}

		public string SDKFolder
		{
			get { return sdkFolder; }
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			sdkName = "";
			sdkFolder = "";
			this.Close();
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			string name = txtSDKName.Text.Trim();
			if (name.Length == 0)
			{
				MessageBoxes.Show(this, "You have not entered a .NET Core SDK name.");
				txtSDKName.Focus();
				return;
			}

			// Exact, case-sensitive match against the trimmed name.
			if (existingSDKNames.Contains(name))
			{
				MessageBoxes.Show(this, "You already have a .NET Core SDK with this name.");
				txtSDKName.Focus();
				return;
			}

			string folder = cboSDKFolders.Text.Trim();
			// Only emptiness is checked, so the folder need not exist or be one of the listed
			// entries.
			if (folder.Length == 0)
			{
				MessageBoxes.Show(this, "You have not entered a .NET Core SDK folder.");
				cboSDKFolders.Focus();
				return;
			}

			sdkName = name;
			sdkFolder = folder;

			DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			cmdCancel = new System.Windows.Forms.Button();
			cmdOK = new System.Windows.Forms.Button();
			panel1 = new System.Windows.Forms.Panel();
			lblSDKFolder = new System.Windows.Forms.Label();
			cboSDKFolders = new System.Windows.Forms.ComboBox();
			txtSDKName = new System.Windows.Forms.TextBox();
			lblSDKName = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdCancel
			// 
			cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cmdCancel.Location = new System.Drawing.Point(320, 185);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new System.Drawing.Size(100, 32);
			cmdCancel.TabIndex = 5;
			cmdCancel.Text = "Cancel";
			cmdCancel.UseVisualStyleBackColor = true;
			cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
			// 
			// cmdOK
			// 
			cmdOK.Location = new System.Drawing.Point(215, 185);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new System.Drawing.Size(100, 32);
			cmdOK.TabIndex = 4;
			cmdOK.Text = "OK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdOK.Click += new System.EventHandler(cmdOK_Click);
			// 
			// panel1
			// 
			panel1.BackColor = System.Drawing.SystemColors.Window;
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel1.Controls.Add(lblSDKFolder);
			panel1.Controls.Add(cboSDKFolders);
			panel1.Controls.Add(txtSDKName);
			panel1.Controls.Add(lblSDKName);
			panel1.Location = new System.Drawing.Point(15, 15);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(405, 159);
			panel1.TabIndex = 0;
			// 
			// lblSDKFolder
			// 
			lblSDKFolder.Location = new System.Drawing.Point(12, 86);
			lblSDKFolder.Name = "lblSDKFolder";
			lblSDKFolder.Size = new System.Drawing.Size(379, 20);
			lblSDKFolder.TabIndex = 2;
			lblSDKFolder.Text = "SDK Folder (in Program Files\\dotnet\\shared)";
			// 
			// cboSDKFolders
			// 
			cboSDKFolders.FormattingEnabled = true;
			cboSDKFolders.Location = new System.Drawing.Point(12, 111);
			cboSDKFolders.Name = "cboSDKFolders";
			cboSDKFolders.Size = new System.Drawing.Size(379, 28);
			cboSDKFolders.TabIndex = 3;
			// 
			// txtSDKName
			// 
			txtSDKName.Location = new System.Drawing.Point(12, 38);
			txtSDKName.Name = "txtSDKName";
			txtSDKName.Size = new System.Drawing.Size(379, 27);
			txtSDKName.TabIndex = 1;
			// 
			// lblSDKName
			// 
			lblSDKName.Location = new System.Drawing.Point(12, 12);
			lblSDKName.Name = "lblSDKName";
			lblSDKName.Size = new System.Drawing.Size(379, 20);
			lblSDKName.TabIndex = 0;
			lblSDKName.Text = "SDK Name";
			// 
			// frmNetCoreSDK
			// 
			this.AcceptButton = cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = cmdCancel;
			this.ClientSize = new System.Drawing.Size(434, 231);
			this.Controls.Add(panel1);
			this.Controls.Add(cmdOK);
			this.Controls.Add(cmdCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNetCoreSDK";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ".NET Core SDK";
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
