internal class frmSharedSplash : BaseForm
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Label lblDueForRenewalDate;
	private System.Windows.Forms.TextBox txtOrderNumber;
	private System.Windows.Forms.Label lblOrderNumberLabel;
	private System.Windows.Forms.TextBox txtRegCode;
	private System.Windows.Forms.Label lblBuildDate;
	private System.Windows.Forms.Label lblRegistrationCodeLabel;
	private System.Windows.Forms.Label lblProductAndVersion;
	private System.Windows.Forms.Label lblWarning;
	private System.Windows.Forms.Label lblCopyright;
	private System.Windows.Forms.PictureBox picLogo;

	public frmSharedSplash(bool showCloseButton)
	{
		InitializeComponent();
		this.lblCopyright.Text = "Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " " + App.CompanyName + ", Inc.";
		this.lblBuildDate.Text = App.BuildDateText;

		string ver = "22.8.19";
		string expiredNum = App.ExpiredOrderNumber;

		if (App.IsFreeEdition)
		{
			this.lblProductAndVersion.Text = App.ProductName + " - Free Edition (version " + ver + ")";
			this.lblRegistrationCodeLabel.Visible = false;
			this.txtRegCode.Visible = false;
			this.lblDueForRenewalDate.Visible = false;
			// An empty expired order number hides the order row. Otherwise the Free Edition
			// relabels that row as an expired order.
			if (expiredNum.Length > 0)
			{
				this.lblOrderNumberLabel.Text = "Expired order number:";
				this.txtOrderNumber.Text = expiredNum;
				this.txtOrderNumber.SelectionStart = 0;
			}
			else
			{
				this.lblOrderNumberLabel.Visible = false;
				this.txtOrderNumber.Visible = false;
			}
		}
		else
		{
			this.lblProductAndVersion.Text = App.ProductName + " - Premium Edition (version " + ver + ")";

			this.txtRegCode.Text = App.RegistrationCode;
			this.txtRegCode.SelectionStart = 0;

			if (expiredNum.Length > 0)
			{
				this.txtOrderNumber.Text = expiredNum;
			}
			else
			{
				this.lblOrderNumberLabel.Visible = false;
				this.txtOrderNumber.Visible = false;
			}

			// In the Premium Edition the renewal row shows the order-link text only in About mode.
			if (showCloseButton)
			{
				this.lblDueForRenewalDate.Text = App.LinkToOrderText;
			}
			else
			{
				this.lblDueForRenewalDate.Visible = false;
			}
		}

		if (showCloseButton)
		{
			this.Text = "About " + App.ProductName;
			this.TopMost = false;
			if (App.IsFreeEdition)
			{
				int h = this.lblDueForRenewalDate.Height;
				this.cmdClose.Top -= h;
				this.lblCopyright.Top -= h;
				this.panel1.Height -= h;
				this.Height -= h;
			}
		}
		else
		{
			this.Text = "Loading " + App.ProductName + "...";
			this.TopMost = true;
			this.ControlBox = false;
			this.cmdClose.Visible = false;
			// The space left by the hidden button is 1.3 times its height, e.g. 32 * 1.3 = 41.6,
			// which truncates to 41 at the designer size.
			int amountToShrink = (int)((double)this.cmdClose.Height * 1.3);
			if (App.IsFreeEdition)
			{
				amountToShrink += this.lblDueForRenewalDate.Height;
				// The Close button is not moved here because it is hidden.
				this.lblCopyright.Top -= this.lblDueForRenewalDate.Height;
				this.panel1.Height -= this.lblDueForRenewalDate.Height;
			}
			this.Height -= amountToShrink;
		}
	}

	private void cmdClose_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	protected override void Dispose( bool disposing )
	{
		// Owned components are disposed only on an explicit dispose; the base call runs in both
		// cases.
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSharedSplash));
		this.cmdClose = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.lblDueForRenewalDate = new System.Windows.Forms.Label();
		this.txtOrderNumber = new System.Windows.Forms.TextBox();
		this.lblOrderNumberLabel = new System.Windows.Forms.Label();
		this.txtRegCode = new System.Windows.Forms.TextBox();
		this.lblBuildDate = new System.Windows.Forms.Label();
		this.lblRegistrationCodeLabel = new System.Windows.Forms.Label();
		this.lblProductAndVersion = new System.Windows.Forms.Label();
		this.lblCopyright = new System.Windows.Forms.Label();
		this.lblWarning = new System.Windows.Forms.Label();
		this.picLogo = new System.Windows.Forms.PictureBox();
		this.panel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
		this.SuspendLayout();
		// 
		// cmdClose
		// 
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(606, 336);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(90, 32);
		this.cmdClose.TabIndex = 1;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.lblDueForRenewalDate);
		this.panel1.Controls.Add(this.txtOrderNumber);
		this.panel1.Controls.Add(this.lblOrderNumberLabel);
		this.panel1.Controls.Add(this.txtRegCode);
		this.panel1.Controls.Add(this.lblBuildDate);
		this.panel1.Controls.Add(this.lblRegistrationCodeLabel);
		this.panel1.Controls.Add(this.lblProductAndVersion);
		this.panel1.Controls.Add(this.lblCopyright);
		this.panel1.Controls.Add(this.lblWarning);
		this.panel1.Controls.Add(this.picLogo);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(681, 310);
		this.panel1.TabIndex = 0;
		// 
		// lblDueForRenewalDate
		// 
		this.lblDueForRenewalDate.Location = new System.Drawing.Point(12, 253);
		this.lblDueForRenewalDate.Name = "lblDueForRenewalDate";
		this.lblDueForRenewalDate.Size = new System.Drawing.Size(658, 20);
		this.lblDueForRenewalDate.TabIndex = 7;
		this.lblDueForRenewalDate.Text = "<set at runtime>";
		// 
		// txtOrderNumber
		// 
		this.txtOrderNumber.Location = new System.Drawing.Point(529, 219);
		this.txtOrderNumber.MaxLength = 21;
		this.txtOrderNumber.Name = "txtOrderNumber";
		this.txtOrderNumber.ReadOnly = true;
		this.txtOrderNumber.Size = new System.Drawing.Size(141, 22);
		this.txtOrderNumber.TabIndex = 6;
		this.txtOrderNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		// 
		// lblOrderNumberLabel
		// 
		this.lblOrderNumberLabel.Location = new System.Drawing.Point(344, 221);
		this.lblOrderNumberLabel.Name = "lblOrderNumberLabel";
		this.lblOrderNumberLabel.Size = new System.Drawing.Size(164, 20);
		this.lblOrderNumberLabel.TabIndex = 5;
		this.lblOrderNumberLabel.Text = "Order number:";
		// 
		// txtRegCode
		// 
		this.txtRegCode.Location = new System.Drawing.Point(529, 185);
		this.txtRegCode.MaxLength = 21;
		this.txtRegCode.Name = "txtRegCode";
		this.txtRegCode.ReadOnly = true;
		this.txtRegCode.Size = new System.Drawing.Size(141, 22);
		this.txtRegCode.TabIndex = 4;
		this.txtRegCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		// 
		// lblBuildDate
		// 
		this.lblBuildDate.Location = new System.Drawing.Point(12, 187);
		this.lblBuildDate.Name = "lblBuildDate";
		this.lblBuildDate.Size = new System.Drawing.Size(326, 20);
		this.lblBuildDate.TabIndex = 2;
		this.lblBuildDate.Text = "<set at runtime>";
		// 
		// lblRegistrationCodeLabel
		// 
		this.lblRegistrationCodeLabel.Location = new System.Drawing.Point(344, 187);
		this.lblRegistrationCodeLabel.Name = "lblRegistrationCodeLabel";
		this.lblRegistrationCodeLabel.Size = new System.Drawing.Size(179, 20);
		this.lblRegistrationCodeLabel.TabIndex = 3;
		this.lblRegistrationCodeLabel.Text = "Registration code:";
		// 
		// lblProductAndVersion
		// 
		this.lblProductAndVersion.Location = new System.Drawing.Point(206, 12);
		this.lblProductAndVersion.Name = "lblProductAndVersion";
		this.lblProductAndVersion.Size = new System.Drawing.Size(464, 20);
		this.lblProductAndVersion.TabIndex = 0;
		this.lblProductAndVersion.Text = "<set at runtime>";
		// 
		// lblCopyright
		// 
		this.lblCopyright.Location = new System.Drawing.Point(12, 279);
		this.lblCopyright.Name = "lblCopyright";
		this.lblCopyright.Size = new System.Drawing.Size(658, 20);
		this.lblCopyright.TabIndex = 8;
		this.lblCopyright.Text = "Copyright <year range> Sample Vendor, Inc.";
		// 
		// lblWarning
		// 
		this.lblWarning.Location = new System.Drawing.Point(206, 46);
		this.lblWarning.Name = "lblWarning";
		this.lblWarning.Size = new System.Drawing.Size(464, 132);
		this.lblWarning.TabIndex = 1;
		this.lblWarning.Text = resources.GetString("lblWarning.Text");
		// 
		// picLogo
		// 
		this.picLogo.Image = (System.Drawing.Image)resources.GetObject("picLogo.Image");
		this.picLogo.Location = new System.Drawing.Point(12, 12);
		this.picLogo.Name = "picLogo";
		this.picLogo.Size = new System.Drawing.Size(185, 163);
		this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		this.picLogo.TabIndex = 11;
		this.picLogo.TabStop = false;
		// 
		// frmSharedSplash
		// 
		this.AcceptButton = this.cmdClose;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new System.Drawing.Size(711, 382);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdClose);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmSharedSplash";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
		this.ResumeLayout(false);
	}
	#endregion
}
