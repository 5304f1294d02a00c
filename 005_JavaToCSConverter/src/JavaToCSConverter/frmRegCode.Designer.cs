using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace JavaToCSConverter
{
	partial class frmRegCode
	{
		private System.ComponentModel.Container components;
        
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.cmdUnlock = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.mskOrderNumber = new System.Windows.Forms.MaskedTextBox();
			this.lblOrderNumber = new System.Windows.Forms.Label();
			this.lblRegCode = new System.Windows.Forms.Label();
			this.txtRegCode = new System.Windows.Forms.TextBox();
			this.cmdUseFreeEdition = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			//cmdUnlock
			//
			this.cmdUnlock.Location = new System.Drawing.Point(313, 111);
			this.cmdUnlock.Name = "cmdUnlock";
			this.cmdUnlock.Size = new System.Drawing.Size(100, 32);
			this.cmdUnlock.TabIndex = 1;
			this.cmdUnlock.Text = "Unlock";
			this.cmdUnlock.UseVisualStyleBackColor = true;
			this.cmdUnlock.Click += new System.EventHandler(this.cmdUnlock_Click);
			//
			//cmdCancel
			//
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(418, 111);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(100, 32);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//panel1
			//
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.mskOrderNumber);
			this.panel1.Controls.Add(this.lblOrderNumber);
			this.panel1.Controls.Add(this.lblRegCode);
			this.panel1.Controls.Add(this.txtRegCode);
			this.panel1.Location = new System.Drawing.Point(15, 15);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(502, 85);
			this.panel1.TabIndex = 0;
			//
			//mskOrderNumber
			//
			this.mskOrderNumber.AllowPromptAsInput = false;
			this.mskOrderNumber.Location = new System.Drawing.Point(408, 46);
			this.mskOrderNumber.Mask = "00000";
			this.mskOrderNumber.Name = "mskOrderNumber";
			this.mskOrderNumber.Size = new System.Drawing.Size(82, 22);
			this.mskOrderNumber.TabIndex = 8;
			this.mskOrderNumber.Enter += new System.EventHandler(this.mskOrderNumber_Enter);
			this.mskOrderNumber.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mskOrderNumber_MouseUp);
			//
			//lblOrderNumber
			//
			this.lblOrderNumber.Location = new System.Drawing.Point(12, 48);
			this.lblOrderNumber.Name = "lblOrderNumber";
			this.lblOrderNumber.Size = new System.Drawing.Size(377, 20);
			this.lblOrderNumber.TabIndex = 7;
			this.lblOrderNumber.Text = "<enter order number - set at runtime>";
			//
			//lblRegCode
			//
			this.lblRegCode.Location = new System.Drawing.Point(12, 14);
			this.lblRegCode.Name = "lblRegCode";
			this.lblRegCode.Size = new System.Drawing.Size(330, 20);
			this.lblRegCode.TabIndex = 5;
			this.lblRegCode.Text = "<enter reg code - set at runtime>";
			//
			//txtRegCode
			//
			this.txtRegCode.Location = new System.Drawing.Point(348, 12);
			this.txtRegCode.MaxLength = 21;
			this.txtRegCode.Name = "txtRegCode";
			this.txtRegCode.Size = new System.Drawing.Size(142, 22);
			this.txtRegCode.TabIndex = 6;
			//
			//cmdUseFreeEdition
			//
			this.cmdUseFreeEdition.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdUseFreeEdition.Location = new System.Drawing.Point(147, 111);
			this.cmdUseFreeEdition.Name = "cmdUseFreeEdition";
			this.cmdUseFreeEdition.Size = new System.Drawing.Size(163, 32);
			this.cmdUseFreeEdition.TabIndex = 2;
			this.cmdUseFreeEdition.Text = "Use the Free Edition";
			this.cmdUseFreeEdition.UseVisualStyleBackColor = true;
			this.cmdUseFreeEdition.Click += new System.EventHandler(this.cmdUseFreeEdition_Click);
			//
			//frmRegCode
			//
			this.AcceptButton = this.cmdUnlock;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120.0f, 120.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(530, 155);
			this.Controls.Add(this.cmdUseFreeEdition);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdUnlock);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRegCode";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Unlock the Premium Edition";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdUnlock;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MaskedTextBox mskOrderNumber;
		private System.Windows.Forms.Label lblOrderNumber;
		private System.Windows.Forms.Label lblRegCode;
		private System.Windows.Forms.TextBox txtRegCode;
		private System.Windows.Forms.Button cmdUseFreeEdition;
    }
}
