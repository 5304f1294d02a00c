/*
 * Shows an expired-subscription notice whose labels and link text are filled in the constructor
 * from values held elsewhere in the program. The caller's flag decides whether the "don't show
 * again" checkbox appears and whether its state is saved to _g3269._g3290 when the dialog closes.
 * Clicking the link passes its text to _g3622._g3635 and marks the link visited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// This form is displayed to customers whose renewals are due, or have expired.
/// </summary>
internal class frmPremiumEditionRenewal : _g3268 {

private readonly bool isRequiredExtension;
public frmPremiumEditionRenewal(bool requiredExtension) {
	InitializeComponent();
	this.Text = App.ProductName + " Subscription Expired";
	this.isRequiredExtension = requiredExtension;
	// if this isn't a required extension, don't display the bypass option
	if (! requiredExtension) {
		chkBypassRenewalNotification.Visible = false;
		// Hiding the checkbox alone would leave a blank strip, so the panel, the Close button and
		// the form all shrink by its height; at the designer height of 24, Close moves up from 197
		// to 173.
		int bypassHeight = chkBypassRenewalNotification.Height;
		panel1.Height -= bypassHeight;
		cmdClose.Top -= bypassHeight;
		Height -= bypassHeight;
	}
	lblLatestBuildDate.Text = "The date of the latest available version is " + _g3803.Copyright_LorriVik_g3821;
	lblBuildDateOfUserVersion.Text = App.Copyright_LorriVik_g81;
	DateTime expirationDate = App._g93;
	// DateTime.MinValue is treated as having no date to show, so the caption then leaves the date
	// out.
	if (expirationDate != DateTime.MinValue) {
		lblCaption.Text = "Your one-year subscription license expired " + expirationDate.ToLongDateString() + " - purchase a new license at";
	} else {
		lblCaption.Text = "Your one-year subscription license has expired - purchase a new license at";
	}
	linkRenewal.Text = _g3803._g3817;
}
private void cmdClose_Click(object sender, EventArgs e) {
	// The checkbox is hidden when the notice is not required, so its state is saved only in the
	// required case.
	if (this.isRequiredExtension) {
		_g3269._g3290 = chkBypassRenewalNotification.Checked;
	}
	Close();
}
private void linkRenewal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
	_g3622._g3635(linkRenewal.Text);
	linkRenewal.LinkVisited = true;
}

protected override void Dispose(bool disposing) {
	if (disposing) {
		if (components != null) {
			components.Dispose();
		}
	}
	base.Dispose(disposing);
}
private System.ComponentModel.Container components = null;
private Button cmdClose;
private Panel panel1;
private CheckBox chkBypassRenewalNotification;
private Label lblLatestBuildDate;
private Label lblBuildDateOfUserVersion;
private Label lblCaption;
private LinkLabel linkRenewal;
private void InitializeComponent() {
	this.cmdClose = new Button();
	this.panel1 = new Panel();
	this.chkBypassRenewalNotification = new CheckBox();
	this.lblLatestBuildDate = new Label();
	this.lblBuildDateOfUserVersion = new Label();
	this.lblCaption = new Label();
	this.linkRenewal = new LinkLabel();
	this.panel1.SuspendLayout();
	this.SuspendLayout();
	//
	//cmdClose
	//
	this.cmdClose.DialogResult = DialogResult.Cancel;
	this.cmdClose.Location = new System.Drawing.Point(667, 197);
	this.cmdClose.Name = "cmdClose";
	this.cmdClose.Size = new System.Drawing.Size(100, 32);
	this.cmdClose.TabIndex = 8;
	this.cmdClose.Text = "Close";
	this.cmdClose.UseVisualStyleBackColor = true;
	this.cmdClose.Click += new System.EventHandler(cmdClose_Click);
	//
	//panel1
	//
	this.panel1.BackColor = System.Drawing.SystemColors.Window;
	this.panel1.BorderStyle = BorderStyle.FixedSingle;
	this.panel1.Controls.Add(this.chkBypassRenewalNotification);
	this.panel1.Controls.Add(this.lblLatestBuildDate);
	this.panel1.Controls.Add(this.lblBuildDateOfUserVersion);
	this.panel1.Controls.Add(this.lblCaption);
	this.panel1.Controls.Add(this.linkRenewal);
	this.panel1.Location = new System.Drawing.Point(15, 15);
	this.panel1.Name = "panel1";
	this.panel1.Size = new System.Drawing.Size(752, 171);
	this.panel1.TabIndex = 0;
	//
	//chkBypassRenewalNotification
	//
	this.chkBypassRenewalNotification.Location = new System.Drawing.Point(12, 134);
	this.chkBypassRenewalNotification.Name = "chkBypassRenewalNotification";
	this.chkBypassRenewalNotification.Size = new System.Drawing.Size(394, 24);
	this.chkBypassRenewalNotification.TabIndex = 13;
	this.chkBypassRenewalNotification.Text = "Don't show this notification again";
	this.chkBypassRenewalNotification.UseVisualStyleBackColor = true;
	//
	//lblLatestBuildDate
	//
	this.lblLatestBuildDate.Location = new System.Drawing.Point(12, 12);
	this.lblLatestBuildDate.Name = "lblLatestBuildDate";
	this.lblLatestBuildDate.Size = new System.Drawing.Size(735, 20);
	this.lblLatestBuildDate.TabIndex = 8;
	this.lblLatestBuildDate.Text = "<set at runtime>";
	//
	//lblBuildDateOfUserVersion
	//
	this.lblBuildDateOfUserVersion.Location = new System.Drawing.Point(12, 39);
	this.lblBuildDateOfUserVersion.Name = "lblBuildDateOfUserVersion";
	this.lblBuildDateOfUserVersion.Size = new System.Drawing.Size(735, 20);
	this.lblBuildDateOfUserVersion.TabIndex = 9;
	this.lblBuildDateOfUserVersion.Text = "<set at runtime>";
	//
	//lblCaption
	//
	this.lblCaption.Location = new System.Drawing.Point(12, 72);
	this.lblCaption.Name = "lblCaption";
	this.lblCaption.Size = new System.Drawing.Size(735, 20);
	this.lblCaption.TabIndex = 10;
	this.lblCaption.Text = "<set at runtime>";
	//
	//linkRenewal
	//
	this.linkRenewal.Location = new System.Drawing.Point(12, 97);
	this.linkRenewal.Name = "linkRenewal";
	this.linkRenewal.Size = new System.Drawing.Size(735, 20);
	this.linkRenewal.TabIndex = 11;
	this.linkRenewal.TabStop = true;
	this.linkRenewal.Text = "<set at runtime>";
	this.linkRenewal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkRenewal_LinkClicked);
	//
	//frmPremiumEditionRenewal
	//
	this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
	this.AutoScaleMode = AutoScaleMode.Dpi;
	this.CancelButton = this.cmdClose;
	this.ClientSize = new System.Drawing.Size(782, 243);
	this.Controls.Add(this.panel1);
	this.Controls.Add(this.cmdClose);
	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	this.MaximizeBox = false;
	this.MinimizeBox = false;
	this.Name = "frmPremiumEditionRenewal";
	this.ShowInTaskbar = false;
	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	this.Text = "Renewals";
	this.panel1.ResumeLayout(false);
	this.ResumeLayout(false);
}
}
