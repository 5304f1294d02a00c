/*
 * Shows a message supplied by the caller, with purchase text from CtAppUpdater and a link label
 * whose displayed text is also the address opened when it is clicked. Close serves as both the
 * accept and the cancel button.
 */
using System.ComponentModel;
using System.Windows.Forms;

internal class MessageWithOpenSiteDialog : Form
{
	public MessageWithOpenSiteDialog(string message)
	{
		InitializeComponent();

		this.Text = App.ProductName + " " + CtAppUpdater.GetText();
		this.lblPurchase.Text = CtAppUpdater.GetPurchaseText();
		this.linkPurchasePage.Text = lorriVik_URLs_and_Contact_Info.lorriVik_OrderUrl;
		this.lblMessage.Text = message;
	}

	private void cmdClose_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	private void linkPurchasePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// The link label's own text is passed as the address, so changing that text changes the
		// page that opens.
		linkPurchasePage.LinkVisited = true;
		PathAndDirOps.OpenHttpPage(linkPurchasePage.Text);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.cmdClose = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.lblPurchase = new System.Windows.Forms.Label();
		this.linkPurchasePage = new System.Windows.Forms.LinkLabel();
		this.lblMessage = new System.Windows.Forms.Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdClose
		//
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(667, 137);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(100, 32);
		this.cmdClose.TabIndex = 3;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
		//
		// panel1
		//
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.lblPurchase);
		this.panel1.Controls.Add(this.linkPurchasePage);
		this.panel1.Controls.Add(this.lblMessage);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(752, 111);
		this.panel1.TabIndex = 0;
		//
		// lblPurchase
		//
		this.lblPurchase.Location = new System.Drawing.Point(12, 55);
		this.lblPurchase.Name = "lblPurchase";
		this.lblPurchase.Size = new System.Drawing.Size(735, 20);
		this.lblPurchase.TabIndex = 4;
		this.lblPurchase.Text = "<set at runtime>";
		//
		// linkPurchasePage
		//
		this.linkPurchasePage.Location = new System.Drawing.Point(12, 80);
		this.linkPurchasePage.Name = "linkPurchasePage";
		this.linkPurchasePage.Size = new System.Drawing.Size(735, 20);
		this.linkPurchasePage.TabIndex = 5;
		this.linkPurchasePage.TabStop = true;
		this.linkPurchasePage.Text = "<set at runtime>";
		this.linkPurchasePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPurchasePage_LinkClicked);
		//
		// lblMessage
		//
		this.lblMessage.Location = new System.Drawing.Point(12, 12);
		this.lblMessage.Name = "lblMessage";
		this.lblMessage.Size = new System.Drawing.Size(735, 36);
		this.lblMessage.TabIndex = 3;
		this.lblMessage.Text = "<set at runtime>";
		//
		// MessageWithOpenSiteDialog
		//
		this.AcceptButton = this.cmdClose;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new System.Drawing.Size(782, 181);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdClose);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmFreeEditionNag";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private System.ComponentModel.Container components;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Label lblPurchase;
	private System.Windows.Forms.LinkLabel linkPurchasePage;
	private System.Windows.Forms.Label lblMessage;
}
