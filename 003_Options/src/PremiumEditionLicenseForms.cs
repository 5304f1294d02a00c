/*
 * Two dialogs that report the user's build date against the latest available build and point to a
 * web page: one for updates, one for an expired subscription. Each constructor must call
 * InitializeComponent first, because it then overwrites the designer's "<set at runtime>"
 * placeholder texts with values read from App and WebLinks. The update dialog ends the application
 * once its link is clicked. The renewal dialog stays open after its link is clicked. It can offer
 * a "don't show again" checkbox, whose state is written to Options.Current only when its Close
 * button handler runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmPremiumEditionUpdate:BaseForm
{
    private System.ComponentModel.Container components;
    private System.Windows.Forms.Button cmdClose;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label lblDueForRenewalDate;
    private System.Windows.Forms.Label lblLatestBuildDate;
    private System.Windows.Forms.Label lblBuildDateOfUserVersion;
    private System.Windows.Forms.Label lblCaption;
    private System.Windows.Forms.LinkLabel linkUpdate;
    public frmPremiumEditionUpdate()
    {
        InitializeComponent();
        this.Text = App.ProductName + " Updates";
        lblLatestBuildDate.Text = "The date of the latest available version is " + App.LatestBuildDate;
        lblBuildDateOfUserVersion.Text = App.UserVersionBuildDateText;
        lblCaption.Text = "Install the latest version of " + App.ProductName + " at:";
        linkUpdate.Text = WebLinks.UpdateUrl;
        lblDueForRenewalDate.Text = App.DueForRenewalText;
    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// After the URL is handed to Browser.OpenUrl, the dialog closes and Application.Exit ends the
    /// whole application, not just this form.
    /// </summary>
    private void linkUpdate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        Browser.OpenUrl(linkUpdate.Text);
        this.Close();
        Application.Exit();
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
        this.lblDueForRenewalDate = new System.Windows.Forms.Label();
        this.lblLatestBuildDate = new System.Windows.Forms.Label();
        this.lblBuildDateOfUserVersion = new System.Windows.Forms.Label();
        this.lblCaption = new System.Windows.Forms.Label();
        this.linkUpdate = new System.Windows.Forms.LinkLabel();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdClose
        // 
        this.cmdClose.DialogResult = DialogResult.Cancel;
        this.cmdClose.Location = new System.Drawing.Point(677, 192);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(90, 32);
        this.cmdClose.TabIndex = 8;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += this.cmdClose_Click;
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.SystemColors.Window;
        this.panel1.BorderStyle = BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.lblDueForRenewalDate);
        this.panel1.Controls.Add(this.lblLatestBuildDate);
        this.panel1.Controls.Add(this.lblBuildDateOfUserVersion);
        this.panel1.Controls.Add(this.lblCaption);
        this.panel1.Controls.Add(this.linkUpdate);
        this.panel1.Location = new System.Drawing.Point(15, 15);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(752, 166);
        this.panel1.TabIndex = 0;
        // 
        // lblDueForRenewalDate
        // 
        this.lblDueForRenewalDate.Location = new System.Drawing.Point(12, 130);
        this.lblDueForRenewalDate.Name = "lblDueForRenewalDate";
        this.lblDueForRenewalDate.Size = new System.Drawing.Size(735, 20);
        this.lblDueForRenewalDate.TabIndex = 12;
        this.lblDueForRenewalDate.Text = "<set at runtime>";
        // 
        // lblLatestBuildDate
        // 
        this.lblLatestBuildDate.Location = new System.Drawing.Point(12, 12);
        this.lblLatestBuildDate.Name = "lblLatestBuildDate";
        this.lblLatestBuildDate.Size = new System.Drawing.Size(735, 20);
        this.lblLatestBuildDate.TabIndex = 8;
        this.lblLatestBuildDate.Text = "<set at runtime>";
        // 
        // lblBuildDateOfUserVersion
        // 
        this.lblBuildDateOfUserVersion.Location = new System.Drawing.Point(12, 39);
        this.lblBuildDateOfUserVersion.Name = "lblBuildDateOfUserVersion";
        this.lblBuildDateOfUserVersion.Size = new System.Drawing.Size(735, 20);
        this.lblBuildDateOfUserVersion.TabIndex = 9;
        this.lblBuildDateOfUserVersion.Text = "<set at runtime>";
        // 
        // lblCaption
        // 
        this.lblCaption.Location = new System.Drawing.Point(12, 72);
        this.lblCaption.Name = "lblCaption";
        this.lblCaption.Size = new System.Drawing.Size(735, 20);
        this.lblCaption.TabIndex = 10;
        this.lblCaption.Text = "<set at runtime>";
        // 
        // linkUpdate
        // 
        this.linkUpdate.Location = new System.Drawing.Point(12, 97);
        this.linkUpdate.Name = "linkUpdate";
        this.linkUpdate.Size = new System.Drawing.Size(735, 20);
        this.linkUpdate.TabIndex = 11;
        this.linkUpdate.TabStop = true;
        this.linkUpdate.Text = "<set at runtime>";
        this.linkUpdate.LinkClicked += this.linkUpdate_LinkClicked;
        // 
        // frmPremiumEditionUpdate
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new System.Drawing.Size(782, 237);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.cmdClose);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmPremiumEditionUpdate";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Renewals";
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}

internal class frmPremiumEditionRenewal:BaseForm
{
    /// <summary>
    /// Fixed by the constructor; decides both whether the checkbox is shown and whether
    /// cmdClose_Click saves its state.
    /// </summary>
    readonly private bool allowBypass;
    private System.ComponentModel.Container components;
    private System.Windows.Forms.Button cmdClose;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label lblLatestBuildDate;
    private System.Windows.Forms.Label lblBuildDateOfUserVersion;
    private System.Windows.Forms.Label lblCaption;
    private System.Windows.Forms.LinkLabel linkRenewal;
    private System.Windows.Forms.CheckBox chkBypassRenewalNotification;
    public frmPremiumEditionRenewal(bool canBypass)
    {
        InitializeComponent();
        this.Text = App.ProductName + " Subscription Expired";
        allowBypass = canBypass;
        // Hiding the checkbox would leave an empty strip, so its height is taken off the panel,
        // the Close button's top and the form. With the design values (checkbox 24 high), the
        // panel goes from 171 to 147 and the button top from 197 to 173.
        if (!canBypass) {
            chkBypassRenewalNotification.Visible = false;
            int h = chkBypassRenewalNotification.Height;
            panel1.Height -= h;
            cmdClose.Top -= h;
            this.Height -= h;
        }
        lblLatestBuildDate.Text = "The date of the latest available version is " + App.LatestBuildDate;
        lblBuildDateOfUserVersion.Text = App.UserVersionBuildDateText;
        System.DateTime expiryDate = App.SubscriptionExpiryDate;
        // DateTime.MinValue means no known expiry date, so the caption leaves the date out.
        if (expiryDate != DateTime.MinValue) {
            lblCaption.Text = "Your one-year subscription license expired " + expiryDate.ToLongDateString() + " - purchase a new license at:";
        }
        else {
            lblCaption.Text = "Your one-year subscription license has expired - purchase a new license at:";
        }
        linkRenewal.Text = WebLinks.RenewalUrl;
    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
        // The preference is saved only from this handler, which Escape also reaches through
        // CancelButton. Closing the window by its title-bar box skips it.
        if (allowBypass)
            Options.Current.BypassRenewalNotification = chkBypassRenewalNotification.Checked;
        this.Close();
    }

    /// <summary>
    /// Unlike the update dialog, the form stays open here and the link is only marked as visited.
    /// </summary>
    private void linkRenewal_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        Browser.OpenUrl(linkRenewal.Text);
        linkRenewal.LinkVisited = true;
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
        this.chkBypassRenewalNotification = new System.Windows.Forms.CheckBox();
        this.lblLatestBuildDate = new System.Windows.Forms.Label();
        this.lblBuildDateOfUserVersion = new System.Windows.Forms.Label();
        this.lblCaption = new System.Windows.Forms.Label();
        this.linkRenewal = new System.Windows.Forms.LinkLabel();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdClose
        // 
        this.cmdClose.DialogResult = DialogResult.Cancel;
        this.cmdClose.Location = new System.Drawing.Point(677, 197);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(90, 32);
        this.cmdClose.TabIndex = 8;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += this.cmdClose_Click;
        // 
        // panel1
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
        // chkBypassRenewalNotification
        // 
        this.chkBypassRenewalNotification.Location = new System.Drawing.Point(12, 134);
        this.chkBypassRenewalNotification.Name = "chkBypassRenewalNotification";
        this.chkBypassRenewalNotification.Size = new System.Drawing.Size(394, 24);
        this.chkBypassRenewalNotification.TabIndex = 13;
        this.chkBypassRenewalNotification.Text = "Don't show this notification again";
        this.chkBypassRenewalNotification.UseVisualStyleBackColor = true;
        // 
        // lblLatestBuildDate
        // 
        this.lblLatestBuildDate.Location = new System.Drawing.Point(12, 12);
        this.lblLatestBuildDate.Name = "lblLatestBuildDate";
        this.lblLatestBuildDate.Size = new System.Drawing.Size(735, 20);
        this.lblLatestBuildDate.TabIndex = 8;
        this.lblLatestBuildDate.Text = "<set at runtime>";
        // 
        // lblBuildDateOfUserVersion
        // 
        this.lblBuildDateOfUserVersion.Location = new System.Drawing.Point(12, 39);
        this.lblBuildDateOfUserVersion.Name = "lblBuildDateOfUserVersion";
        this.lblBuildDateOfUserVersion.Size = new System.Drawing.Size(735, 20);
        this.lblBuildDateOfUserVersion.TabIndex = 9;
        this.lblBuildDateOfUserVersion.Text = "<set at runtime>";
        // 
        // lblCaption
        // 
        this.lblCaption.Location = new System.Drawing.Point(12, 72);
        this.lblCaption.Name = "lblCaption";
        this.lblCaption.Size = new System.Drawing.Size(735, 20);
        this.lblCaption.TabIndex = 10;
        this.lblCaption.Text = "<set at runtime>";
        // 
        // linkRenewal
        // 
        this.linkRenewal.Location = new System.Drawing.Point(12, 97);
        this.linkRenewal.Name = "linkRenewal";
        this.linkRenewal.Size = new System.Drawing.Size(735, 20);
        this.linkRenewal.TabIndex = 11;
        this.linkRenewal.TabStop = true;
        this.linkRenewal.Text = "<set at runtime>";
        this.linkRenewal.LinkClicked += this.linkRenewal_LinkClicked;
        // 
        // frmPremiumEditionRenewal
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new System.Drawing.Size(782, 243);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.cmdClose);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmPremiumEditionRenewal";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Renewals";
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
