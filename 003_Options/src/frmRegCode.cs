/*
 * Collects a registration code and a five-digit order number and checks them in a fixed order. If
 * App accepts the pair, it shows the license agreement and saves the registration only once the
 * agreement is accepted. Registered reports that outcome after the dialog closes. The constructor
 * can swap Cancel for a wider free edition button and picks label wording for a new or renewed
 * registration.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

class frmRegCode : FormBase
{
	/// <summary>
	/// Set only in the Unlock handler, after a valid code and an accepted license.
	/// </summary>
	private bool registered;
	
	private System.ComponentModel.Container components;
	private System.Windows.Forms.Button cmdUnlock;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.MaskedTextBox mskOrderNumber;
	private System.Windows.Forms.Label lblOrderNumber;
	private System.Windows.Forms.Label lblRegCode;
	private System.Windows.Forms.Button cmdUseFreeEdition;
	private System.Windows.Forms.TextBox txtRegCode;
	
	public frmRegCode(bool showFreeEditionOption)
	{
		InitializeComponent();
		
		if (showFreeEditionOption)
		{
			cmdCancel.Visible = false;
			cmdUseFreeEdition.Visible = true;
			
			//shift the Unlock button left to keep the buttons together
			int moveDiff = cmdUseFreeEdition.Width - cmdCancel.Width;
			// At design sizes moveDiff is 163 - 90 = 73, so the free edition button starts at 428
			// - 73 = 355 and ends at 518, where Cancel ended. Unlock moves from 333 to 260.
			cmdUseFreeEdition.Left = cmdCancel.Left - moveDiff;
			cmdUnlock.Left -= moveDiff;
		}
		else
		{
			cmdUseFreeEdition.Visible = false;
		}
		
		if (App.IsRenewingRegistration)
		{
			lblRegCode.Text = "Enter your new &registration code:";
			lblOrderNumber.Text = "Enter your new &order number:";
		}
		else
		{
			lblRegCode.Text = "Enter your &registration code:";
			lblOrderNumber.Text = "Enter your &order number:";
		}
	}
	
	public bool Registered
	{
		get
		{
			return registered;
		}
	}

    [System.Diagnostics.DebuggerHidden]
	private void cmdUnlock_Click(System.Object sender, System.EventArgs e)
	{
		string msgData = TextHelper.Normalize(txtRegCode.Text);
		
		// Each check that fails shows a message, focuses the field at fault and returns, so
		// nothing past the first problem is checked or saved.
		if (msgData.Length == 0)
		{
			MessageHelper.ShowInfo(this, "Enter your registration code.");
			txtRegCode.Focus();
			return;
		}
		else if (msgData == App.PreviousRegCode)
		{
			MessageHelper.ShowInfo(this, "Enter the new registration code you received after purchasing.");
			txtRegCode.Focus();
			return;
		}
		
		string orderNumberData = mskOrderNumber.Text.Trim();
		
		if (orderNumberData.Length == 0)
		{
			MessageHelper.ShowInfo(this, "Enter your order number.");
			mskOrderNumber.Focus();
			return;
		}
		
		int orderNumber;
		// A failed parse leaves orderNumber at 0, so non-numeric text gets the same five-digit
		// message as a zero value. A short entry such as 123 parses but fails the 10000 to 80000
		// range check.
		int.TryParse(orderNumberData, out orderNumber);
		
		if (orderNumber == 0)
		{
			MessageHelper.ShowInfo(this, "The order number should be 5 digits.");
			
			mskOrderNumber.Focus();
			return;
		}
		
		if (orderNumber < 10000 || orderNumber > 80000)
		{
			MessageHelper.ShowInfo(this, "Please check the order number you received after purchasing.");
			mskOrderNumber.Focus();
			return;
		}
		
		if (App.IsValidRegistration(msgData, orderNumberData))
		{
			using (frmLicenseAgreement agreement = new frmLicenseAgreement(false))
			{
				agreement.ShowDialog(this);
				
				// The registration is saved and the dialog returns OK only if the agreement is
				// accepted; declining leaves this dialog open for another try.
				if (agreement.Accepted)
				{
					registered = true;
					
					App.SaveRegistration(msgData, orderNumberData);
					
					this.DialogResult = DialogResult.OK;
					
					this.Close();
				}
				else
				{
					MessageHelper.ShowInfo("You have not accepted the license terms.");
				}
			}
		}
		else
		{
			MessageHelper.ShowError(this, LicenseText.InvalidRegCode() + " (" + msgData + "). " + LicenseText.CheckRegCode() + ".");
		}
	}
	
	private void cmdCancel_Click(System.Object sender, System.EventArgs e)
	{
		this.Close();
	}
	
	private void cmdUseFreeEdition_Click(System.Object sender, System.EventArgs e)
	{
		this.Close();
	}

    private void mskOrderNumber_Enter(System.Object sender, System.EventArgs e)
    {
        // Moves the caret to the first mask position whenever the field is entered or clicked, so
        // typed digits fill the five-digit mask from the start.
        mskOrderNumber.SelectionStart = 0;
    }

    private void mskOrderNumber_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        mskOrderNumber.SelectionStart = 0;
    }

    protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	private void InitializeComponent()
	{
		this.cmdUnlock = new System.Windows.Forms.Button();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.mskOrderNumber = new System.Windows.Forms.MaskedTextBox();
		this.lblOrderNumber = new System.Windows.Forms.Label();
		this.lblRegCode = new System.Windows.Forms.Label();
		this.txtRegCode = new System.Windows.Forms.TextBox();
		this.cmdUseFreeEdition = new System.Windows.Forms.Button();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdUnlock
		// 
		this.cmdUnlock.Location = new System.Drawing.Point(333, 111);
		this.cmdUnlock.Name = "cmdUnlock";
		this.cmdUnlock.Size = new System.Drawing.Size(90, 32);
		this.cmdUnlock.TabIndex = 1;
		this.cmdUnlock.Text = "Unlock";
		this.cmdUnlock.UseVisualStyleBackColor = true;
		this.cmdUnlock.Click += new System.EventHandler(this.cmdUnlock_Click);
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(428, 111);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(90, 32);
		this.cmdCancel.TabIndex = 2;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Window;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.mskOrderNumber);
		this.panel1.Controls.Add(this.lblOrderNumber);
		this.panel1.Controls.Add(this.lblRegCode);
		this.panel1.Controls.Add(this.txtRegCode);
		this.panel1.Location = new System.Drawing.Point(15, 15);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(502, 85);
		this.panel1.TabIndex = 0;
		// 
		// mskOrderNumber
		// 
		this.mskOrderNumber.AllowPromptAsInput = false;
		this.mskOrderNumber.Location = new System.Drawing.Point(408, 46);
		this.mskOrderNumber.Mask = "00000";
		this.mskOrderNumber.Name = "mskOrderNumber";
		this.mskOrderNumber.Size = new System.Drawing.Size(82, 22);
		this.mskOrderNumber.TabIndex = 8;
		this.mskOrderNumber.Enter += new System.EventHandler(this.mskOrderNumber_Enter);
		this.mskOrderNumber.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mskOrderNumber_MouseUp);
		// 
		// lblOrderNumber
		// 
		this.lblOrderNumber.Location = new System.Drawing.Point(12, 48);
		this.lblOrderNumber.Name = "lblOrderNumber";
		this.lblOrderNumber.Size = new System.Drawing.Size(377, 20);
		this.lblOrderNumber.TabIndex = 7;
		this.lblOrderNumber.Text = "<enter order number - set at runtime>";
		// 
		// lblRegCode
		// 
		this.lblRegCode.Location = new System.Drawing.Point(12, 14);
		this.lblRegCode.Name = "lblRegCode";
		this.lblRegCode.Size = new System.Drawing.Size(330, 20);
		this.lblRegCode.TabIndex = 5;
		this.lblRegCode.Text = "<enter reg code - set at runtime>";
		// 
		// txtRegCode
		// 
		this.txtRegCode.Location = new System.Drawing.Point(348, 12);
		this.txtRegCode.MaxLength = 21;
		this.txtRegCode.Name = "txtRegCode";
		this.txtRegCode.Size = new System.Drawing.Size(142, 22);
		this.txtRegCode.TabIndex = 6;
		// 
		// cmdUseFreeEdition
		// 
		this.cmdUseFreeEdition.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdUseFreeEdition.Location = new System.Drawing.Point(147, 111);
		this.cmdUseFreeEdition.Name = "cmdUseFreeEdition";
		this.cmdUseFreeEdition.Size = new System.Drawing.Size(163, 32);
		this.cmdUseFreeEdition.TabIndex = 2;
		this.cmdUseFreeEdition.Text = "Use the Free Edition";
		this.cmdUseFreeEdition.UseVisualStyleBackColor = true;
		this.cmdUseFreeEdition.Click += new System.EventHandler(this.cmdUseFreeEdition_Click);
		// 
		// frmRegCode
		// 
		this.AcceptButton = this.cmdUnlock;
		this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(530, 155);
		this.Controls.Add(this.cmdUseFreeEdition);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdUnlock);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmRegCode";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Unlock the Premium Edition";
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);
	}
}
