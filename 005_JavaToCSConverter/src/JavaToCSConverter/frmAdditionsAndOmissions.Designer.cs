using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace JavaToCSConverter
{
	partial class frmAdditionsAndOmissions
	{
		private System.ComponentModel.IContainer components;
        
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
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblAddToTopOfImplementationFilesExample = new System.Windows.Forms.Label();
			this.txtAddToTopOfImplementationFiles = new System.Windows.Forms.TextBox();
			this.lblAddToTopOfImplementationFiles = new System.Windows.Forms.Label();
			this.txtOmitCodeTag = new System.Windows.Forms.TextBox();
			this.lblOmitCode = new System.Windows.Forms.Label();
			this.txtCommentCode = new System.Windows.Forms.TextBox();
			this.lblCommentCode = new System.Windows.Forms.Label();
			this.txtUncommentCodeInCommentsTag = new System.Windows.Forms.TextBox();
			this.lblUncommentWithoutConversion = new System.Windows.Forms.Label();
			this.lblAddToTopExample = new System.Windows.Forms.Label();
			this.txtAddToTopOfFiles = new System.Windows.Forms.TextBox();
			this.lblAddToTopOfFiles = new System.Windows.Forms.Label();
			this.txtUncommentAndConvertCodeInCommentsTag = new System.Windows.Forms.TextBox();
			this.lblUncommentAndConvert = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			//cmdCancel
			//
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(745, 354);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(100, 32);
			this.cmdCancel.TabIndex = 18;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point(640, 354);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(100, 32);
			this.cmdOK.TabIndex = 17;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			//
			//panel1
			//
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblAddToTopOfImplementationFilesExample);
			this.panel1.Controls.Add(this.txtAddToTopOfImplementationFiles);
			this.panel1.Controls.Add(this.lblAddToTopOfImplementationFiles);
			this.panel1.Controls.Add(this.txtOmitCodeTag);
			this.panel1.Controls.Add(this.lblOmitCode);
			this.panel1.Controls.Add(this.txtCommentCode);
			this.panel1.Controls.Add(this.lblCommentCode);
			this.panel1.Controls.Add(this.txtUncommentCodeInCommentsTag);
			this.panel1.Controls.Add(this.lblUncommentWithoutConversion);
			this.panel1.Controls.Add(this.lblAddToTopExample);
			this.panel1.Controls.Add(this.txtAddToTopOfFiles);
			this.panel1.Controls.Add(this.lblAddToTopOfFiles);
			this.panel1.Controls.Add(this.txtUncommentAndConvertCodeInCommentsTag);
			this.panel1.Controls.Add(this.lblUncommentAndConvert);
			this.panel1.Location = new System.Drawing.Point(15, 15);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(830, 328);
			this.panel1.TabIndex = 0;
			//
			//lblAddToTopOfImplementationFilesExample
			//
			this.lblAddToTopOfImplementationFilesExample.Location = new System.Drawing.Point(11, 122);
			this.lblAddToTopOfImplementationFilesExample.Name = "lblAddToTopOfImplementationFilesExample";
			this.lblAddToTopOfImplementationFilesExample.Size = new System.Drawing.Size(419, 20);
			this.lblAddToTopOfImplementationFilesExample.TabIndex = 21;
			this.lblAddToTopOfImplementationFilesExample.Text = "(e.g., #include statements or comments)";
			//
			//txtAddToTopOfImplementationFiles
			//
			this.txtAddToTopOfImplementationFiles.AcceptsReturn = true;
			this.txtAddToTopOfImplementationFiles.Location = new System.Drawing.Point(506, 96);
			this.txtAddToTopOfImplementationFiles.Multiline = true;
			this.txtAddToTopOfImplementationFiles.Name = "txtAddToTopOfImplementationFiles";
			this.txtAddToTopOfImplementationFiles.Size = new System.Drawing.Size(310, 72);
			this.txtAddToTopOfImplementationFiles.TabIndex = 22;
			//
			//lblAddToTopOfImplementationFiles
			//
			this.lblAddToTopOfImplementationFiles.Location = new System.Drawing.Point(11, 98);
			this.lblAddToTopOfImplementationFiles.Name = "lblAddToTopOfImplementationFiles";
			this.lblAddToTopOfImplementationFiles.Size = new System.Drawing.Size(419, 20);
			this.lblAddToTopOfImplementationFiles.TabIndex = 20;
			this.lblAddToTopOfImplementationFiles.Text = "Add to the top of all converted .cpp files";
			//
			//txtOmitCodeTag
			//
			this.txtOmitCodeTag.Location = new System.Drawing.Point(661, 186);
			this.txtOmitCodeTag.Name = "txtOmitCodeTag";
			this.txtOmitCodeTag.Size = new System.Drawing.Size(156, 27);
			this.txtOmitCodeTag.TabIndex = 24;
			//
			//lblOmitCode
			//
			this.lblOmitCode.Location = new System.Drawing.Point(12, 188);
			this.lblOmitCode.Name = "lblOmitCode";
			this.lblOmitCode.Size = new System.Drawing.Size(639, 20);
			this.lblOmitCode.TabIndex = 23;
			this.lblOmitCode.Text = "Omit code from conversion wrapped in the following xml tag comments";
			//
			//txtCommentCode
			//
			this.txtCommentCode.Location = new System.Drawing.Point(661, 220);
			this.txtCommentCode.Name = "txtCommentCode";
			this.txtCommentCode.Size = new System.Drawing.Size(156, 27);
			this.txtCommentCode.TabIndex = 26;
			//
			//lblCommentCode
			//
			this.lblCommentCode.Location = new System.Drawing.Point(12, 222);
			this.lblCommentCode.Name = "lblCommentCode";
			this.lblCommentCode.Size = new System.Drawing.Size(550, 20);
			this.lblCommentCode.TabIndex = 25;
			this.lblCommentCode.Text = "Comment code wrapped in the following xml tag comments";
			//
			//txtUncommentCodeInCommentsTag
			//
			this.txtUncommentCodeInCommentsTag.Location = new System.Drawing.Point(661, 288);
			this.txtUncommentCodeInCommentsTag.Name = "txtUncommentCodeInCommentsTag";
			this.txtUncommentCodeInCommentsTag.Size = new System.Drawing.Size(156, 27);
			this.txtUncommentCodeInCommentsTag.TabIndex = 30;
			//
			//lblUncommentWithoutConversion
			//
			this.lblUncommentWithoutConversion.Location = new System.Drawing.Point(12, 290);
			this.lblUncommentWithoutConversion.Name = "lblUncommentWithoutConversion";
			this.lblUncommentWithoutConversion.Size = new System.Drawing.Size(642, 20);
			this.lblUncommentWithoutConversion.TabIndex = 29;
			this.lblUncommentWithoutConversion.Text = "Uncomment code in comments wrapped in this xml tag - without conversion";
			//
			//lblAddToTopExample
			//
			this.lblAddToTopExample.Location = new System.Drawing.Point(12, 38);
			this.lblAddToTopExample.Name = "lblAddToTopExample";
			this.lblAddToTopExample.Size = new System.Drawing.Size(418, 20);
			this.lblAddToTopExample.TabIndex = 18;
			this.lblAddToTopExample.Text = "(e.g., #include statements or comments)";
			//
			//txtAddToTopOfFiles
			//
			this.txtAddToTopOfFiles.AcceptsReturn = true;
			this.txtAddToTopOfFiles.Location = new System.Drawing.Point(507, 12);
			this.txtAddToTopOfFiles.Multiline = true;
			this.txtAddToTopOfFiles.Name = "txtAddToTopOfFiles";
			this.txtAddToTopOfFiles.Size = new System.Drawing.Size(310, 72);
			this.txtAddToTopOfFiles.TabIndex = 19;
			//
			//lblAddToTopOfFiles
			//
			this.lblAddToTopOfFiles.Location = new System.Drawing.Point(12, 14);
			this.lblAddToTopOfFiles.Name = "lblAddToTopOfFiles";
			this.lblAddToTopOfFiles.Size = new System.Drawing.Size(418, 20);
			this.lblAddToTopOfFiles.TabIndex = 17;
			this.lblAddToTopOfFiles.Text = "Add to the top of all converted header files";
			//
			//txtUncommentAndConvertCodeInCommentsTag
			//
			this.txtUncommentAndConvertCodeInCommentsTag.Location = new System.Drawing.Point(661, 254);
			this.txtUncommentAndConvertCodeInCommentsTag.Name = "txtUncommentAndConvertCodeInCommentsTag";
			this.txtUncommentAndConvertCodeInCommentsTag.Size = new System.Drawing.Size(156, 27);
			this.txtUncommentAndConvertCodeInCommentsTag.TabIndex = 28;
			//
			//lblUncommentAndConvert
			//
			this.lblUncommentAndConvert.Location = new System.Drawing.Point(12, 256);
			this.lblUncommentAndConvert.Name = "lblUncommentAndConvert";
			this.lblUncommentAndConvert.Size = new System.Drawing.Size(639, 20);
			this.lblUncommentAndConvert.TabIndex = 27;
			this.lblUncommentAndConvert.Text = "Uncomment code in comments wrapped in this xml tag - with conversion";
			//
			//frmAdditionsAndOmissions
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120.0f, 120.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(859, 398);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAdditionsAndOmissions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "<set at runtime>";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblAddToTopOfImplementationFilesExample;
		private System.Windows.Forms.TextBox txtAddToTopOfImplementationFiles;
		private System.Windows.Forms.Label lblAddToTopOfImplementationFiles;
		private System.Windows.Forms.TextBox txtOmitCodeTag;
		private System.Windows.Forms.Label lblOmitCode;
		private System.Windows.Forms.TextBox txtCommentCode;
		private System.Windows.Forms.Label lblCommentCode;
		private System.Windows.Forms.TextBox txtUncommentCodeInCommentsTag;
		private System.Windows.Forms.Label lblUncommentWithoutConversion;
		private System.Windows.Forms.Label lblAddToTopExample;
		private System.Windows.Forms.TextBox txtAddToTopOfFiles;
		private System.Windows.Forms.Label lblAddToTopOfFiles;
		private System.Windows.Forms.TextBox txtUncommentAndConvertCodeInCommentsTag;
		private System.Windows.Forms.Label lblUncommentAndConvert;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
    }
}
