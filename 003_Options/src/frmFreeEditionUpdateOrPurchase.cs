/*
 * Shows free-edition users the latest available build date beside the date of their own build,
 * with links to download the free edition again and to the purchase page. The constructor replaces
 * each "<set at runtime>" placeholder with values from App and WebLinks after InitializeComponent
 * has run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class frmFreeEditionUpdateOrPurchase : BaseForm
{
    private System.ComponentModel.Container components;
    private Button cmdClose;
    private Panel panel1;
    private Label lblLatestBuildDate;
    private Label lblBuildDateOfUserVersion;
    private LinkLabel linkUpdate;
    private Label lblPurchase;
    private LinkLabel linkPurchasePage;
    private Label lblFreeEdition;

    public frmFreeEditionUpdateOrPurchase() : base()
    {

        // This call is required by the Windows Form Designer.
        InitializeComponent();

        // Add any initialization after the InitializeComponent() call.
        this.Text = App.ProductName + " Free Edition";
        // These assignments must follow InitializeComponent, which sets each of these label texts
        // to a placeholder.
        lblLatestBuildDate.Text = "The date of the latest available version is " + App.LatestBuildDate;
        lblBuildDateOfUserVersion.Text = App.UserVersionBuildDate;
        linkUpdate.Text = WebLinks.FreeEditionDownloadUrl;
        lblPurchase.Text = "Purchase the Premium Edition of " + App.ProductName.ToString() + ":";
        linkPurchasePage.Text = WebLinks.PurchaseUrl;
    }

    #region "Windows Form Designer generated code "

    private void cmdClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void linkPurchasePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        linkPurchasePage.LinkVisited = true;
        ProcessLauncher.OpenUrl(WebLinks.PurchaseUrl);
    }

    private void linkUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {

        // After opening the download page, the dialog closes and Application.Exit ends the running
        // program, unlike the purchase link, which leaves it open.
        ProcessLauncher.OpenUrl(WebLinks.FreeEditionDownloadUrl);
        Close();
        Application.Exit();
    }
    // Form overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        cmdClose = new Button();
        panel1 = new Panel();
        lblLatestBuildDate = new Label();
        lblBuildDateOfUserVersion = new Label();
        linkUpdate = new LinkLabel();
        lblPurchase = new Label();
        linkPurchasePage = new LinkLabel();
        lblFreeEdition = new Label();
        panel1.SuspendLayout();
        SuspendLayout();
        cmdClose.DialogResult = DialogResult.Cancel;
        cmdClose.Location = new Point(677, 225);
        cmdClose.Name = "cmdClose";
        cmdClose.Size = new Size(90, 32);
        cmdClose.TabIndex = 6;
        cmdClose.Text = "Close";
        cmdClose.UseVisualStyleBackColor = true;
        cmdClose.Click += new EventHandler(cmdClose_Click);
        panel1.BackColor = SystemColors.Window;
        panel1.BorderStyle = BorderStyle.FixedSingle;
        panel1.Controls.Add(lblLatestBuildDate);
        panel1.Controls.Add(lblBuildDateOfUserVersion);
        panel1.Controls.Add(linkUpdate);
        panel1.Controls.Add(lblPurchase);
        panel1.Controls.Add(linkPurchasePage);
        panel1.Controls.Add(lblFreeEdition);
        panel1.Location = new Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new Size(752, 199);
        panel1.TabIndex = 0;
        lblLatestBuildDate.Location = new Point(12, 12);
        lblLatestBuildDate.Name = "lblLatestBuildDate";
        lblLatestBuildDate.Size = new Size(735, 20);
        lblLatestBuildDate.TabIndex = 6;
        lblLatestBuildDate.Text = "<set at runtime>";
        lblBuildDateOfUserVersion.Location = new Point(12, 39);
        lblBuildDateOfUserVersion.Name = "lblBuildDateOfUserVersion";
        lblBuildDateOfUserVersion.Size = new Size(735, 20);
        lblBuildDateOfUserVersion.TabIndex = 7;
        lblBuildDateOfUserVersion.Text = "<set at runtime>";
        linkUpdate.Location = new Point(12, 101);
        linkUpdate.Name = "linkUpdate";
        linkUpdate.Size = new Size(735, 20);
        linkUpdate.TabIndex = 9;
        linkUpdate.TabStop = true;
        linkUpdate.Text = "<set at runtime>";
        linkUpdate.LinkClicked += new LinkLabelLinkClickedEventHandler(linkUpdate_LinkClicked);
        lblPurchase.Location = new Point(12, 138);
        lblPurchase.Name = "lblPurchase";
        lblPurchase.Size = new Size(735, 20);
        lblPurchase.TabIndex = 10;
        lblPurchase.Text = "<set at runtime>";
        linkPurchasePage.Location = new Point(12, 163);
        linkPurchasePage.Name = "linkPurchasePage";
        linkPurchasePage.Size = new Size(735, 20);
        linkPurchasePage.TabIndex = 11;
        linkPurchasePage.TabStop = true;
        linkPurchasePage.Text = "<set at runtime>";
        linkPurchasePage.LinkClicked += new LinkLabelLinkClickedEventHandler(linkPurchasePage_LinkClicked);
        lblFreeEdition.Location = new Point(12, 76);
        lblFreeEdition.Name = "lblFreeEdition";
        lblFreeEdition.Size = new Size(735, 20);
        lblFreeEdition.TabIndex = 8;
        lblFreeEdition.Text = "Install the latest version of the Free Edition:";
        AcceptButton = cmdClose;
        AutoScaleDimensions = new SizeF(120.0f, 120.0f);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = SystemColors.Control;
        CancelButton = cmdClose;
        ClientSize = new Size(782, 269);
        Controls.Add(panel1);
        Controls.Add(cmdClose);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmFreeEditionUpdateOrPurchase";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "<set at runtime>";

        panel1.ResumeLayout(false);
        ResumeLayout(false);
    }
    #endregion
}
