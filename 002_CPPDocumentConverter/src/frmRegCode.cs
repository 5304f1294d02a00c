/// <summary>
/// A dialog that collects a registration code and an order number, checks them in a fixed order,
/// and requires the license terms to be accepted before saving the registration and closing with
/// OK. The caller reads Unlocked after the dialog closes. offerFreeEdition swaps the Cancel button
/// for a free-edition button and removes the title-bar control box. The label wording depends on
/// whether a registration already exists.
/// </summary>
internal class frmRegCode : BaseForm {
    /// <summary>
    /// This is set to true only after a valid registration has been accepted under the license
    /// terms and saved.
    /// </summary>
    private bool unlocked;
    private System.ComponentModel.Container components;
    private System.Windows.Forms.Button cmdUnlock;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.MaskedTextBox mskOrderNumber;
    private System.Windows.Forms.Label lblOrderNumber;
    private System.Windows.Forms.Label lblRegCode;
    private System.Windows.Forms.Button cmdUseFreeEdition;
    private System.Windows.Forms.TextBox txtRegCode;
    public frmRegCode(bool offerFreeEdition) {
        InitializeComponent();
        if (offerFreeEdition) {
            cmdCancel.Visible = false;
            cmdUseFreeEdition.Visible = true;
            // With the designer sizes, the offset is 163 − 100 = 63. The free-edition button goes
            // to 418 − 63 = 355, so its right edge matches Cancel's at 518, and Unlock shifts from
            // 313 to 250.
            int offset = cmdUseFreeEdition.Width - cmdCancel.Width;
            cmdUseFreeEdition.Left = cmdCancel.Left - offset;
            cmdUnlock.Left -= offset;
            ControlBox = false;
        }
        else {
            cmdUseFreeEdition.Visible = false;
        }
        if (App.HasPreviousRegistration) {
            lblRegCode.Text = "Enter your new &registration code";
            lblOrderNumber.Text = "Enter your new &order number";
        }
        else {
            lblRegCode.Text = "Enter your &registration code";
            lblOrderNumber.Text = "Enter your &order number";
        }
    }
    public bool Unlocked {
        get {
            return unlocked;
        }
    }
    [System.Diagnostics.DebuggerHidden()]
    private void cmdUnlock_Click(object sender, System.EventArgs e) {
        // Each check shows a message and focuses the field at fault. The dialog stays open until
        // every check passes.
        string regCode = StringHelper.Normalize(txtRegCode.Text);
        if (regCode.Length == 0) {
            MessageHelper.ShowInfo(this, "Enter your registration code.");
            txtRegCode.Focus();
        }
        else if (regCode == App.CurrentRegCode) {
            MessageHelper.ShowInfo(this, "Enter the new registration code you received after purchasing.");
            txtRegCode.Focus();
        }
        else {
            string orderNumberText = mskOrderNumber.Text.Trim();
            if (orderNumberText.Length == 0) {
                MessageHelper.ShowInfo(this, "Enter your order number.");
                mskOrderNumber.Focus();
            }
            else {
                int orderNumber;
                // TryParse leaves orderNumber at 0 when parsing fails, so empty-looking and
                // unparsable input both land in the "5 digits" message.
                int.TryParse(orderNumberText, out orderNumber);
                if (orderNumber == 0) {
                    MessageHelper.ShowInfo(this, "The order number should be 5 digits.");
                    mskOrderNumber.Focus();
                }
                else if (orderNumber < 10000 || orderNumber > 80000) {
                    MessageHelper.ShowInfo(this, "Please check the order number you received after purchasing.");
                    mskOrderNumber.Focus();
                }
                else if (App.IsValidRegistration(regCode, orderNumberText)) {
                    using (frmLicenseTerms licenseForm = new frmLicenseTerms(false)) {
                        licenseForm.ShowDialog(this);
                        if (licenseForm.Accepted) {
                            unlocked = true;
                            App.SaveRegistration(regCode, orderNumberText);
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                            Close();
                        }
                        else {
                            MessageHelper.ShowInfo("You have not accepted the license terms.");
                        }
                    }
                }
                else {
                    MessageHelper.ShowError(this, RegistrationMessages.InvalidRegCode() + " (" + regCode + "). " + RegistrationMessages.ContactSupport() + ".");
                }
            }
        }
    }
    private void cmdCancel_Click(object sender, System.EventArgs e) {
        Close();
    }
    /// <summary>
    /// Cancel and Use the Free Edition both carry DialogResult Cancel, so the caller sees Unlocked
    /// as false either way.
    /// </summary>
    private void cmdUseFreeEdition_Click(object sender, System.EventArgs e) {
        Close();
    }
    /// <summary>
    /// Enter and MouseUp both move the caret to the first mask position, so typing fills the number
    /// from its first digit.
    /// </summary>
    private void mskOrderNumber_Enter(object sender, System.EventArgs e) {
        mskOrderNumber.SelectionStart = 0;
    }
    private void mskOrderNumber_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
        mskOrderNumber.SelectionStart = 0;
    }
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        cmdUnlock = new System.Windows.Forms.Button();
        cmdCancel = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        mskOrderNumber = new System.Windows.Forms.MaskedTextBox();
        lblOrderNumber = new System.Windows.Forms.Label();
        lblRegCode = new System.Windows.Forms.Label();
        txtRegCode = new System.Windows.Forms.TextBox();
        cmdUseFreeEdition = new System.Windows.Forms.Button();
        panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdUnlock
        // 
        cmdUnlock.Location = new System.Drawing.Point(313, 111);
        cmdUnlock.Name = "cmdUnlock";
        cmdUnlock.Size = new System.Drawing.Size(100, 32);
        cmdUnlock.TabIndex = 1;
        cmdUnlock.Text = "Unlock";
        cmdUnlock.UseVisualStyleBackColor = true;
        cmdUnlock.Click += new System.EventHandler(cmdUnlock_Click);
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(418, 111);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(100, 32);
        cmdCancel.TabIndex = 2;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
        // 
        // panel1
        // 
        panel1.BackColor = System.Drawing.SystemColors.Window;
        panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel1.Controls.Add(mskOrderNumber);
        panel1.Controls.Add(lblOrderNumber);
        panel1.Controls.Add(lblRegCode);
        panel1.Controls.Add(txtRegCode);
        panel1.Location = new System.Drawing.Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(502, 85);
        panel1.TabIndex = 0;
        // 
        // mskOrderNumber
        // 
        mskOrderNumber.AllowPromptAsInput = false;
        mskOrderNumber.Location = new System.Drawing.Point(408, 46);
        mskOrderNumber.Mask = "00000";
        mskOrderNumber.Name = "mskOrderNumber";
        mskOrderNumber.Size = new System.Drawing.Size(82, 22);
        mskOrderNumber.TabIndex = 8;
        mskOrderNumber.Enter += new System.EventHandler(mskOrderNumber_Enter);
        mskOrderNumber.MouseUp += new System.Windows.Forms.MouseEventHandler(mskOrderNumber_MouseUp);
        // 
        // lblOrderNumber
        // 
        lblOrderNumber.Location = new System.Drawing.Point(12, 48);
        lblOrderNumber.Name = "lblOrderNumber";
        lblOrderNumber.Size = new System.Drawing.Size(377, 20);
        lblOrderNumber.TabIndex = 7;
        lblOrderNumber.Text = "<enter order number - set at runtime>";
        // 
        // lblRegCode
        // 
        lblRegCode.Location = new System.Drawing.Point(12, 14);
        lblRegCode.Name = "lblRegCode";
        lblRegCode.Size = new System.Drawing.Size(330, 20);
        lblRegCode.TabIndex = 5;
        lblRegCode.Text = "<enter reg code - set at runtime>";
        // 
        // txtRegCode
        // 
        txtRegCode.Location = new System.Drawing.Point(348, 12);
        txtRegCode.MaxLength = 21;
        txtRegCode.Name = "txtRegCode";
        txtRegCode.Size = new System.Drawing.Size(142, 22);
        txtRegCode.TabIndex = 6;
        // 
        // cmdUseFreeEdition
        // 
        cmdUseFreeEdition.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdUseFreeEdition.Location = new System.Drawing.Point(147, 111);
        cmdUseFreeEdition.Name = "cmdUseFreeEdition";
        cmdUseFreeEdition.Size = new System.Drawing.Size(163, 32);
        cmdUseFreeEdition.TabIndex = 2;
        cmdUseFreeEdition.Text = "Use the Free Edition";
        cmdUseFreeEdition.UseVisualStyleBackColor = true;
        cmdUseFreeEdition.Click += new System.EventHandler(cmdUseFreeEdition_Click);
        // 
        // frmRegCode
        // 
        AcceptButton = cmdUnlock;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        this.ClientSize = new System.Drawing.Size(530, 155);
        this.Controls.Add(cmdUseFreeEdition);
        this.Controls.Add(panel1);
        this.Controls.Add(cmdCancel);
        this.Controls.Add(cmdUnlock);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        this.Name = "frmRegCode";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Unlock the Premium Edition";
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        this.ResumeLayout(false);
    }
}
