using System;
using System.Windows.Forms;

internal partial class frmFreeEditionNag
{
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.
	//Do not modify it using the code editor.
	private System.ComponentModel.Container components;
	private Button cmdClose;
	private Panel panel1;
	private Label lblPurchase;
	private LinkLabel linkPurchasePage;
	private Label lblMessage;
	private void InitializeComponent()
	{
		cmdClose = new System.Windows.Forms.Button();
		panel1 = new System.Windows.Forms.Panel();
		lblPurchase = new System.Windows.Forms.Label();
		linkPurchasePage = new System.Windows.Forms.LinkLabel();
		lblMessage = new System.Windows.Forms.Label();
		panel1.SuspendLayout();
		SuspendLayout();
		//'cmdClose
		cmdClose.DialogResult = DialogResult.Cancel;
		cmdClose.Location = new System.Drawing.Point(677, 137);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new System.Drawing.Size(90, 32);
		cmdClose.TabIndex = 3;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new EventHandler(cmdClose_Click);
		//'panel1
		panel1.BackColor = System.Drawing.SystemColors.Window;
		panel1.BorderStyle = BorderStyle.FixedSingle;
		panel1.Controls.Add(lblPurchase);
		panel1.Controls.Add(linkPurchasePage);
		panel1.Controls.Add(lblMessage);
		panel1.Location = new System.Drawing.Point(15, 15);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(752, 111);
		panel1.TabIndex = 0;
		//'lblPurchase
		lblPurchase.Location = new System.Drawing.Point(12, 55);
		lblPurchase.Name = "lblPurchase";
		lblPurchase.Size = new System.Drawing.Size(735, 20);
		lblPurchase.TabIndex = 4;
		lblPurchase.Text = "<set at runtime>";
		//'linkPurchasePage
		linkPurchasePage.Location = new System.Drawing.Point(12, 80);
		linkPurchasePage.Name = "linkPurchasePage";
		linkPurchasePage.Size = new System.Drawing.Size(735, 20);
		linkPurchasePage.TabIndex = 5;
		linkPurchasePage.TabStop = true;
		linkPurchasePage.Text = "<set at runtime>";
		linkPurchasePage.LinkClicked += new LinkLabelLinkClickedEventHandler(linkPurchasePage_LinkClicked);
		//'lblMessage
		lblMessage.Location = new System.Drawing.Point(12, 12);
		lblMessage.Name = "lblMessage";
		lblMessage.Size = new System.Drawing.Size(735, 36);
		lblMessage.TabIndex = 3;
		lblMessage.Text = "<set at runtime>";
		//'frmFreeEditionNag
		AcceptButton = cmdClose;
		AutoScaleDimensions = new System.Drawing.SizeF(120.0f, 120.0f);
		AutoScaleMode = AutoScaleMode.Dpi;
		BackColor = System.Drawing.SystemColors.Control;
		CancelButton = cmdClose;
		ClientSize = new System.Drawing.Size(782, 181);
		Controls.Add(panel1);
		Controls.Add(cmdClose);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmFreeEditionNag";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "<set at runtime>";
		panel1.ResumeLayout(false);
		ResumeLayout(false);
	}
}
