using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace JavaToCSConverter
{
	partial class frmRemainingMessages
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
			this.lsvMessages = new System.Windows.Forms.ListView();
			this.ColumnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.cmdOutputToFile = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//lsvMessages
			//
			this.lsvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader1,
            this.ColumnHeader2,
            this.ColumnHeader3});
			this.lsvMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lsvMessages.Location = new System.Drawing.Point(15, 15);
			this.lsvMessages.MultiSelect = false;
			this.lsvMessages.Name = "lsvMessages";
			this.lsvMessages.Size = new System.Drawing.Size(719, 334);
			this.lsvMessages.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lsvMessages.TabIndex = 0;
			this.lsvMessages.UseCompatibleStateImageBehavior = false;
			this.lsvMessages.View = System.Windows.Forms.View.Details;
			//
			//ColumnHeader1
			//
			this.ColumnHeader1.Text = "File";
			this.ColumnHeader1.Width = 295;
			//
			//ColumnHeader2
			//
			this.ColumnHeader2.Text = "Line Number";
			this.ColumnHeader2.Width = 90;
			//
			//ColumnHeader3
			//
			this.ColumnHeader3.Text = "Message";
			this.ColumnHeader3.Width = 325;
			//
			//cmdOutputToFile
			//
			this.cmdOutputToFile.Location = new System.Drawing.Point(489, 361);
			this.cmdOutputToFile.Name = "cmdOutputToFile";
			this.cmdOutputToFile.Size = new System.Drawing.Size(140, 32);
			this.cmdOutputToFile.TabIndex = 32;
			this.cmdOutputToFile.Text = "&Output to File...";
			this.cmdOutputToFile.UseVisualStyleBackColor = true;
			this.cmdOutputToFile.Click += new System.EventHandler(this.cmdOutputToFile_Click);
			//
			//cmdClose
			//
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(634, 361);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(100, 32);
			this.cmdClose.TabIndex = 33;
			this.cmdClose.Text = "Close";
			this.cmdClose.UseVisualStyleBackColor = true;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			//
			//frmRemainingMessages
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(120.0f, 120.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(749, 406);
			this.Controls.Add(this.cmdOutputToFile);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lsvMessages);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(405, 195);
			this.Name = "frmRemainingMessages";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Remaining Conversion Messages";
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.ListView lsvMessages;
		private System.Windows.Forms.ColumnHeader ColumnHeader1;
		private System.Windows.Forms.ColumnHeader ColumnHeader2;
		private System.Windows.Forms.ColumnHeader ColumnHeader3;
		private System.Windows.Forms.Button cmdOutputToFile;
		private System.Windows.Forms.Button cmdClose;
    }
}
