/*
 * Shows a fixed-size dialog saying the user's subscription license has expired, with its labels,
 * caption and renewal link filled in by the constructor from App and UpdateInfo values. When the
 * bypass option is not offered, the constructor hides the "don't show again" checkbox and shrinks
 * the layout so no blank strip is left. Closing through the button stores the checkbox state in
 * UserSettings only when the bypass was offered, and clicking the link opens the URL shown in its
 * text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace CSharpToCPlusPlus;

internal class frmPremiumEditionRenewal : BaseForm
{
        public frmPremiumEditionRenewal(bool showBypassOption)
	{
		//This call is required by the designer.
		InitializeComponent();

		//Add any initialization after the InitializeComponent() call.
		this.Text = App.ProductName + " Subscription Expired";
                allowBypass = showBypassOption;
                if (!showBypassOption)
                {
                        chkBypassRenewalNotification.Visible = false;
                        // At the designer's size the checkbox is 24 high, so the panel goes from
                        // 171 to 147 and the Close button's top from 197 to 173, keeping the gap
                        // below the panel.
                        int h = chkBypassRenewalNotification.Height;
                        panel1.Height -= h;
                        cmdClose.Top -= h;
                        Height -= h;
                }

                lblLatestBuildDate.Text = "The date of the latest available version is " + UpdateInfo.LatestVersionDate;
                this.lblBuildDateOfUserVersion.Text = App.UserVersionDescription;
                DateTime expirationDate = App.LicenseExpirationDate;
                // DateTime.MinValue is treated as "no known expiration date", so the caption is
                // written without a date.
                if (expirationDate != DateTime.MinValue)
                {
                        lblCaption.Text = "Your one-year subscription license expired " + expirationDate.ToLongDateString() + " - purchase a new license at";
                }
                else
                {
                        lblCaption.Text = "Your one-year subscription license has expired - purchase a new license at";
                }
                this.linkRenewal.Text = UpdateInfo.RenewalUrl;
	}

	#region Private fields

        private readonly bool allowBypass;

	#endregion

	#region Private event handlers

        private void cmdClose_Click(object sender, EventArgs e)
	{
                // When the checkbox was hidden, its unchecked state is not written back, so any
                // stored setting is left as it was.
                if (allowBypass)
                {
                        UserSettings.BypassRenewalNotification = chkBypassRenewalNotification.Checked;
                }
                Close();
	}

        private void linkRenewal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
                WebHelper.OpenUrl(linkRenewal.Text);
                // Marks the link visited so it is drawn in the visited-link colour for the rest of
                // the dialog's life.
                linkRenewal.LinkVisited = true;
	}
	#endregion

	#region Dispose method

        protected override void Dispose(bool disposing)
	{
                if (disposing && components != null)
			components.Dispose();

                base.Dispose(disposing);
	}
	#endregion

	#region Windows Forms Designer generated code
        private System.ComponentModel.Container components;
        private Button cmdClose;
        private Panel panel1;
        private Label lblLatestBuildDate;
        private Label lblBuildDateOfUserVersion;
        private Label lblCaption;
        private LinkLabel linkRenewal;
        private CheckBox chkBypassRenewalNotification;

        private void InitializeComponent()
	{

                cmdClose = new Button();
                panel1 = new Panel();
                chkBypassRenewalNotification = new CheckBox();
                lblLatestBuildDate = new Label();
                this.lblBuildDateOfUserVersion = new Label();
                lblCaption = new Label();
                linkRenewal = new LinkLabel();
                panel1.SuspendLayout();
                SuspendLayout();
                //
                //cmdClose
                //
                cmdClose.DialogResult = DialogResult.Cancel;
                cmdClose.Location = new Point(667, 197);
                this.cmdClose.Name = "cmdClose";
                this.cmdClose.Size = new Size(100, 32);
                this.cmdClose.TabIndex = 8;
                this.cmdClose.Text = "Close";
                this.cmdClose.UseVisualStyleBackColor = true;
                this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
                //
                //panel1
                //
                this.panel1.BackColor = SystemColors.Window;
                this.panel1.BorderStyle = BorderStyle.FixedSingle;
                this.panel1.Controls.Add(this.chkBypassRenewalNotification);
                this.panel1.Controls.Add(this.lblLatestBuildDate);
                this.panel1.Controls.Add(this.lblBuildDateOfUserVersion);
                this.panel1.Controls.Add(this.lblCaption);
                this.panel1.Controls.Add(this.linkRenewal);
                this.panel1.Location = new Point(15, 15);
                this.panel1.Name = "panel1";
                this.panel1.Size = new Size(752, 171);
                this.panel1.TabIndex = 0;
                //
                //chkBypassRenewalNotification
                //
                this.chkBypassRenewalNotification.Location = new Point(12, 134);
                this.chkBypassRenewalNotification.Name = "chkBypassRenewalNotification";
                this.chkBypassRenewalNotification.Size = new Size(394, 24);
                this.chkBypassRenewalNotification.TabIndex = 13;
                this.chkBypassRenewalNotification.Text = "Don't show this notification again";
                this.chkBypassRenewalNotification.UseVisualStyleBackColor = true;
                //
                //lblLatestBuildDate
                //
                this.lblLatestBuildDate.Location = new Point(12, 12);
                this.lblLatestBuildDate.Name = "lblLatestBuildDate";
                this.lblLatestBuildDate.Size = new Size(735, 20);
                this.lblLatestBuildDate.TabIndex = 8;
                this.lblLatestBuildDate.Text = "<set at runtime>";
                //
                //lblBuildDateOfUserVersion
                //
                this.lblBuildDateOfUserVersion.Location = new Point(12, 39);
                this.lblBuildDateOfUserVersion.Name = "lblBuildDateOfUserVersion";
                this.lblBuildDateOfUserVersion.Size = new Size(735, 20);
                this.lblBuildDateOfUserVersion.TabIndex = 9;
                this.lblBuildDateOfUserVersion.Text = "<set at runtime>";
                //
                //lblCaption
                //
                this.lblCaption.Location = new Point(12, 72);
                this.lblCaption.Name = "lblCaption";
                this.lblCaption.Size = new Size(735, 20);
                this.lblCaption.TabIndex = 10;
                this.lblCaption.Text = "<set at runtime>";
                //
                //linkRenewal
                //
                this.linkRenewal.Location = new Point(12, 97);
                this.linkRenewal.Name = "linkRenewal";
                this.linkRenewal.Size = new Size(735, 20);
                this.linkRenewal.TabIndex = 11;
                this.linkRenewal.TabStop = true;
                this.linkRenewal.Text = "<set at runtime>";
                this.linkRenewal.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkRenewal_LinkClicked);
                //
                //frmPremiumEditionRenewal
                //
                AutoScaleDimensions = new SizeF(120.0f, 120.0f);
                AutoScaleMode = AutoScaleMode.Dpi;
                this.CancelButton = this.cmdClose;
                ClientSize = new Size(782, 243);
                this.Controls.Add(this.panel1);
                this.Controls.Add(this.cmdClose);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                Name = "frmPremiumEditionRenewal";
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;
                this.Text = "Renewals";
                this.panel1.ResumeLayout(false);
                ResumeLayout(false);

        }
	#endregion
}
