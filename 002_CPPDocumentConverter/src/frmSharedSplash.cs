using System;
using System.Drawing;
using System.Windows.Forms;

class frmSharedSplash : HighDpiForm
{
    private System.ComponentModel.Container components;
    private Button cmdClose;
    private Panel panel1;
    private Label lblDueForRenewalDate;
    private TextBox txtOrderNumber;
    private Label lblOrderNumberLabel;
    private TextBox txtRegCode;
    private Label lblBuildDate;
    private Label lblRegistrationCodeLabel;
    private Label lblProductAndVersion;
    private Label lblCopyright;
    private Label lblWarning;
    private PictureBox picLogo;
    private LinkLabel linkIcons;

    public frmSharedSplash(bool viewingFromHelp)
    {
        InitializeComponent();

        //YEAR OF COPYRIGHT:
        string copyrightYearRange = CopyrightInfo.CopyrightYearRange(App.ProductName);
        lblCopyright.Text = "Copyright © " + copyrightYearRange + " " + App.CompanyName + ", Inc.";

        lblBuildDate.Text = App.BuildDateText;



        // Version text placed in the product label for both editions.
        string BUILD = "24.1.28";





        string orderNumber = App.OrderNumber;
        if (App.IsFreeEdition == true) //free
        {
            lblProductAndVersion.Text = App.ProductName + " - Free Edition (version " + BUILD + ")";

            lblRegistrationCodeLabel.Visible = false;
            txtRegCode.Visible = false;
            lblDueForRenewalDate.Visible = false;


            // A free edition with a stored order number shows it as expired; with an empty one,
            // both the label and the box are hidden.
            if (orderNumber.Length > 0)
            {
                lblOrderNumberLabel.Text = "Expired order number";
                txtOrderNumber.Text = orderNumber;
                // Sets the caret to the start of the read-only box.
                txtOrderNumber.SelectionStart = 0;
            }
            else
            {
                lblOrderNumberLabel.Visible = false;
                txtOrderNumber.Visible = false;
            }
        }
        else
        {
            lblProductAndVersion.Text = App.ProductName + " - Premium Edition (version " + BUILD + ")";

            txtRegCode.Text = App.RegistrationCode;
            txtRegCode.SelectionStart = 0;

            if (orderNumber.Length > 0)
                txtOrderNumber.Text = orderNumber;
            else
            {
                lblOrderNumberLabel.Visible = false;
                txtOrderNumber.Visible = false;
            }

            // Renewal text appears only in the About view, and only when
            // LicenseInfo.HideRenewalDate is false.
            if (viewingFromHelp == true && (LicenseInfo.HideRenewalDate == false))
            {
                lblDueForRenewalDate.Text = App.RenewalDueText;
            }
            else
            {
                lblDueForRenewalDate.Visible = false;
            }
        }

        if (viewingFromHelp == true) //viewing from Help menu
        {
            Text = "About " + App.ProductName;
            TopMost = false;

            if (App.IsFreeEdition == true) //free
            {
                // The free edition always hides the renewal label, so its height is removed; at
                // its designer height of 20, the Close button moves from 336 to 316.
                int shift = lblDueForRenewalDate.Height;
                cmdClose.Top -= shift; // move the OK button up, under the parent panel
                lblCopyright.Top -= shift;
                panel1.Height -= shift; // make the parent panel shorter
                Height -= shift;        // make the form shorter
            }
        }
        else //viewing at application startup
        {
            Text = "Loading " + App.ProductName + "...";
            TopMost = true; // forces the splash form on top of other windows
            ControlBox = false; // disables the X in the title bar
            linkIcons.Visible = false;
            cmdClose.Visible = false;

            // At startup the Close button is hidden, so the form loses 1.3 times its height: at
            // the designer height of 32, (int)41.6 gives 41, plus 20 for the free edition's
            // renewal label, for 61.
            int amount = (int)((cmdClose.Height) * (1.3));

            if (App.IsFreeEdition == true) //free
            {
                amount += lblDueForRenewalDate.Height;
                lblCopyright.Top -= lblDueForRenewalDate.Height;
                panel1.Height -= lblDueForRenewalDate.Height; // make the parent panel shorter
            }

            Height -= amount;
        }
    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void linkIcons_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // Marks the link as visited before opening the site.
        linkIcons.LinkVisited = true;
        ProcessLauncher.StartProcess("https://icons8.com");
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSharedSplash));
        this.cmdClose = new Button();
        this.panel1 = new Panel();
        linkIcons = new LinkLabel();
        this.lblDueForRenewalDate = new Label();
        this.txtOrderNumber = new TextBox();
        this.lblOrderNumberLabel = new Label();
        this.txtRegCode = new TextBox();
        this.lblBuildDate = new Label();
        lblRegistrationCodeLabel = new Label();
        this.lblProductAndVersion = new Label();
        this.lblCopyright = new Label();
        this.lblWarning = new Label();
        this.picLogo = new PictureBox();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
        this.SuspendLayout();
        //
        // cmdClose
        //
        this.cmdClose.DialogResult = DialogResult.Cancel;
        this.cmdClose.Location = new Point(596, 336);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new Size(100, 32);
        this.cmdClose.TabIndex = 1;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
        //
        // panel1
        //
        this.panel1.BackColor = SystemColors.Window;
        this.panel1.BorderStyle = BorderStyle.FixedSingle;
        this.panel1.Controls.Add(linkIcons);
        this.panel1.Controls.Add(this.lblDueForRenewalDate);
        this.panel1.Controls.Add(this.txtOrderNumber);
        this.panel1.Controls.Add(this.lblOrderNumberLabel);
        this.panel1.Controls.Add(this.txtRegCode);
        this.panel1.Controls.Add(this.lblBuildDate);
        this.panel1.Controls.Add(lblRegistrationCodeLabel);
        this.panel1.Controls.Add(this.lblProductAndVersion);
        this.panel1.Controls.Add(this.lblCopyright);
        this.panel1.Controls.Add(this.lblWarning);
        this.panel1.Controls.Add(this.picLogo);
        this.panel1.Location = new Point(15, 15);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(681, 310);
        this.panel1.TabIndex = 0;
        //
        // linkIcons
        //
        linkIcons.Location = new Point(12, 221);
        linkIcons.Name = "linkIcons";
        linkIcons.Size = new Size(310, 25);
        linkIcons.TabIndex = 5;
        linkIcons.TabStop = true;
        linkIcons.Text = "Icons by https://icons8.com";
        linkIcons.LinkClicked += this.linkIcons_LinkClicked;
        //
        // lblDueForRenewalDate
        //
        this.lblDueForRenewalDate.Location = new Point(12, 253);
        this.lblDueForRenewalDate.Name = "lblDueForRenewalDate";
        this.lblDueForRenewalDate.Size = new Size(658, 20);
        this.lblDueForRenewalDate.TabIndex = 8;
        this.lblDueForRenewalDate.Text = "<set at runtime>";
        //
        // txtOrderNumber
        //
        this.txtOrderNumber.Location = new Point(529, 219);
        this.txtOrderNumber.MaxLength = 21;
        this.txtOrderNumber.Name = "txtOrderNumber";
        this.txtOrderNumber.ReadOnly = true;
        this.txtOrderNumber.Size = new Size(141, 27);
        this.txtOrderNumber.TabIndex = 7;
        this.txtOrderNumber.TextAlign = HorizontalAlignment.Center;
        //
        // lblOrderNumberLabel
        //
        this.lblOrderNumberLabel.Location = new Point(344, 221);
        this.lblOrderNumberLabel.Name = "lblOrderNumberLabel";
        this.lblOrderNumberLabel.Size = new Size(164, 20);
        this.lblOrderNumberLabel.TabIndex = 6;
        this.lblOrderNumberLabel.Text = "Order number";
        //
        // txtRegCode
        //
        this.txtRegCode.Location = new Point(529, 185);
        this.txtRegCode.MaxLength = 21;
        this.txtRegCode.Name = "txtRegCode";
        this.txtRegCode.ReadOnly = true;
        this.txtRegCode.Size = new Size(141, 27);
        this.txtRegCode.TabIndex = 4;
        this.txtRegCode.TextAlign = HorizontalAlignment.Center;
        //
        // lblBuildDate
        //
        this.lblBuildDate.Location = new Point(12, 187);
        this.lblBuildDate.Name = "lblBuildDate";
        this.lblBuildDate.Size = new Size(326, 20);
        this.lblBuildDate.TabIndex = 2;
        this.lblBuildDate.Text = "<set at runtime>";
        //
        // lblRegistrationCodeLabel
        //
        lblRegistrationCodeLabel.Location = new Point(344, 187);
        lblRegistrationCodeLabel.Name = "lblRegistrationCodeLabel";
        lblRegistrationCodeLabel.Size = new Size(179, 20);
        lblRegistrationCodeLabel.TabIndex = 3;
        lblRegistrationCodeLabel.Text = "Registration code";
        //
        // lblProductAndVersion
        //
        this.lblProductAndVersion.Location = new Point(206, 12);
        this.lblProductAndVersion.Name = "lblProductAndVersion";
        this.lblProductAndVersion.Size = new Size(464, 20);
        this.lblProductAndVersion.TabIndex = 0;
        this.lblProductAndVersion.Text = "<set at runtime>";
        //
        // lblCopyright
        //
        this.lblCopyright.Location = new Point(12, 279);
        this.lblCopyright.Name = "lblCopyright";
        this.lblCopyright.Size = new Size(658, 20);
        this.lblCopyright.TabIndex = 9;
        this.lblCopyright.Text = "Copyright <year range> LorriVik, Inc.";
        //
        // lblWarning
        //
        this.lblWarning.Location = new Point(206, 46);
        this.lblWarning.Name = "lblWarning";
        this.lblWarning.Size = new Size(464, 132);
        this.lblWarning.TabIndex = 1;
        this.lblWarning.Text = resources.GetString("lblWarning.Text");
        //
        // picLogo
        //
        this.picLogo.Image = (Image)(resources.GetObject("picLogo.Image"));
        this.picLogo.Location = new Point(12, 0);
        this.picLogo.Name = "picLogo";
        this.picLogo.Size = new Size(164, 164);
        this.picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
        this.picLogo.TabIndex = 11;
        this.picLogo.TabStop = false;
        //
        // frmSharedSplash
        //
        this.AcceptButton = this.cmdClose;
        this.AutoScaleDimensions = new SizeF(120F, 120F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new Size(711, 382);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.cmdClose);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmSharedSplash";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
        this.ResumeLayout(false);
    }
}
