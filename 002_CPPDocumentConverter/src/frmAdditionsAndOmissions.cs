/// <summary>
/// A dialog that loads the additions-and-omissions settings from Options.Instance into its text
/// boxes and writes the edited values back only when OK is clicked. The constructor picks one of
/// two layouts. When targeting C++, two multiline boxes take the text for declaration files and for
/// implementation files. For every other target, the implementation row is hidden and everything
/// below it is moved up to close the gap. Cancel closes the dialog without assigning any option.
/// </summary>
internal class frmAdditionsAndOmissions : BaseForm {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox txtCopyUnconvertedTokens;
    private System.Windows.Forms.Label lblCopyCodeUnconverted;
    private System.Windows.Forms.TextBox txtOmitFromConversionTokens;
    private System.Windows.Forms.Label lblOmitCodeRegions;
    private System.Windows.Forms.Label lblAddToTopOfImplementationFilesExample;
    private System.Windows.Forms.TextBox txtAddToTopOfImplementationFiles;
    private System.Windows.Forms.Label lblAddToTopOfImplementationFiles;
    private System.Windows.Forms.Label lblAddToTopExample;
    private System.Windows.Forms.TextBox txtAddToTopOfFiles;
    private System.Windows.Forms.Label lblAddToTopOfFiles;
    public frmAdditionsAndOmissions() {
        InitializeComponent();
        this.Text = "Additions and Omissions";
        txtOmitFromConversionTokens.Text = Options.Instance.OmitFromConversionTokens;
        txtCopyUnconvertedTokens.Text = Options.Instance.CopyUnconvertedTokens;
        // For C++ the designer's default labels are replaced, and the second box shows the
        // implementation-file text.
        if (App.IsTargetCpp) {
            txtAddToTopOfFiles.Text = Options.Instance.AddToTopOfDeclarationFiles;
            // SelectionStart = 0 puts the caret at the start of the loaded text.
            txtAddToTopOfFiles.SelectionStart = 0;
            lblAddToTopOfFiles.Text = "Add to the top of converted declaration files";
            lblAddToTopExample.Text = "(e.g., #include statements or comments)";
            txtAddToTopOfImplementationFiles.Text = Options.Instance.AddToTopOfImplementationFiles;
            lblAddToTopOfImplementationFiles.Text = "Add to the top of converted implementation files";
            lblAddToTopOfImplementationFilesExample.Text = "(e.g., #include statements or comments)";
        }
        else {
            txtAddToTopOfFiles.Text = Options.Instance.AddToTopOfFiles;
            txtAddToTopOfFiles.SelectionStart = 0;
            // These branches differ only in label text. If no target flag matches, the designer's
            // default labels stay.
            if (App.IsTargetJava) {
                lblAddToTopOfFiles.Text = "Add to the top of converted files (below 'package' statement)";
                lblAddToTopExample.Text = "(e.g., 'import' statements or comments)";
            }
            else if (App.IsTargetCSharp || App.IsTargetUsingDirectiveLanguage) {
                lblAddToTopOfFiles.Text = "Add to the top of converted files";
                lblAddToTopExample.Text = "(e.g., 'using' directives or comments)";
            }
            else if (App.IsTargetVB) {
                lblAddToTopOfFiles.Text = "Add to the top of converted files";
                lblAddToTopExample.Text = "(e.g., 'Imports' directives or comments)";
            }
            else if (App.IsTargetImportLanguage) {
                lblAddToTopOfFiles.Text = "Add to the top of converted files";
                lblAddToTopExample.Text = "(e.g., 'import' statements or comments)";
            }
            lblAddToTopOfImplementationFiles.Visible = false;
            lblAddToTopOfImplementationFilesExample.Visible = false;
            txtAddToTopOfImplementationFiles.Visible = false;
            // The offset is the vertical distance between the two add-to-top boxes; with the
            // designer positions it is 96 − 12 = 84. Each control below the hidden row moves up by
            // that amount.
            int offset = txtAddToTopOfImplementationFiles.Top - txtAddToTopOfFiles.Top;
            lblOmitCodeRegions.Top -= offset;
            txtOmitFromConversionTokens.Top -= offset;
            lblCopyCodeUnconverted.Top -= offset;
            txtCopyUnconvertedTokens.Top -= offset;
            cmdCancel.Top -= offset;
            cmdOK.Top -= offset;
            // The panel and the form shrink by the same offset, so the bottom margin under the
            // buttons stays the same.
            panel1.Height -= offset;
            this.Height -= offset;
        }
    }
    /// <summary>
    /// Shows this dialog's help topic. Setting e.Cancel to true stops Windows Forms from entering
    /// its context-help cursor mode.
    /// </summary>
    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e) {
        base.OnHelpButtonClicked(e);
        UiHelper.ShowHelpTopic("additions-and-omissions");
        e.Cancel = true;
    }
    private void cmdOK_Click(object sender, System.EventArgs e) {
        // Which options are written depends on App.UsesDeclarationAndImplementationFiles. The
        // constructor chose its layout by App.IsTargetCpp instead.
        if (App.UsesDeclarationAndImplementationFiles) {
            Options.Instance.AddToTopOfDeclarationFiles = txtAddToTopOfFiles.Text;
            Options.Instance.AddToTopOfImplementationFiles = txtAddToTopOfImplementationFiles.Text;
        }
        else {
            Options.Instance.AddToTopOfFiles = txtAddToTopOfFiles.Text;
        }
        // The token lists are trimmed, but the add-to-top text above is stored exactly as typed,
        // including leading or trailing blank lines.
        Options.Instance.OmitFromConversionTokens = txtOmitFromConversionTokens.Text.Trim();
        Options.Instance.CopyUnconvertedTokens = txtCopyUnconvertedTokens.Text.Trim();
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }
    /// <summary>
    /// No option is assigned here. The button's designer DialogResult of Cancel is what the caller
    /// sees.
    /// </summary>
    private void cmdCancel_Click(object sender, System.EventArgs e) {
        Close();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        txtCopyUnconvertedTokens = new System.Windows.Forms.TextBox();
        lblCopyCodeUnconverted = new System.Windows.Forms.Label();
        txtOmitFromConversionTokens = new System.Windows.Forms.TextBox();
        lblOmitCodeRegions = new System.Windows.Forms.Label();
        lblAddToTopOfImplementationFilesExample = new System.Windows.Forms.Label();
        txtAddToTopOfImplementationFiles = new System.Windows.Forms.TextBox();
        lblAddToTopOfImplementationFiles = new System.Windows.Forms.Label();
        lblAddToTopExample = new System.Windows.Forms.Label();
        txtAddToTopOfFiles = new System.Windows.Forms.TextBox();
        lblAddToTopOfFiles = new System.Windows.Forms.Label();
        panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(712, 286);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(100, 32);
        cmdCancel.TabIndex = 14;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(607, 286);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(100, 32);
        cmdOK.TabIndex = 13;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(cmdOK_Click);
        // 
        // panel1
        // 
        panel1.BackColor = System.Drawing.SystemColors.Window;
        panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel1.Controls.Add(txtCopyUnconvertedTokens);
        panel1.Controls.Add(lblCopyCodeUnconverted);
        panel1.Controls.Add(txtOmitFromConversionTokens);
        panel1.Controls.Add(lblOmitCodeRegions);
        panel1.Controls.Add(lblAddToTopOfImplementationFilesExample);
        panel1.Controls.Add(txtAddToTopOfImplementationFiles);
        panel1.Controls.Add(lblAddToTopOfImplementationFiles);
        panel1.Controls.Add(lblAddToTopExample);
        panel1.Controls.Add(txtAddToTopOfFiles);
        panel1.Controls.Add(lblAddToTopOfFiles);
        panel1.Location = new System.Drawing.Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(797, 260);
        panel1.TabIndex = 0;
        // 
        // txtCopyUnconvertedTokens
        // 
        txtCopyUnconvertedTokens.AcceptsReturn = true;
        txtCopyUnconvertedTokens.Location = new System.Drawing.Point(629, 220);
        txtCopyUnconvertedTokens.Name = "txtCopyUnconvertedTokens";
        txtCopyUnconvertedTokens.Size = new System.Drawing.Size(155, 27);
        txtCopyUnconvertedTokens.TabIndex = 22;
        // 
        // lblCopyCodeUnconverted
        // 
        lblCopyCodeUnconverted.Location = new System.Drawing.Point(12, 222);
        lblCopyCodeUnconverted.Name = "lblCopyCodeUnconverted";
        lblCopyCodeUnconverted.Size = new System.Drawing.Size(611, 20);
        lblCopyCodeUnconverted.TabIndex = 21;
        lblCopyCodeUnconverted.Text = "Copy code unconverted for these preprocessor tokens (semi-colon delimited)";
        // 
        // txtOmitFromConversionTokens
        // 
        txtOmitFromConversionTokens.Location = new System.Drawing.Point(629, 186);
        txtOmitFromConversionTokens.Name = "txtOmitFromConversionTokens";
        txtOmitFromConversionTokens.Size = new System.Drawing.Size(155, 27);
        txtOmitFromConversionTokens.TabIndex = 20;
        // 
        // lblOmitCodeRegions
        // 
        lblOmitCodeRegions.Location = new System.Drawing.Point(12, 188);
        lblOmitCodeRegions.Name = "lblOmitCodeRegions";
        lblOmitCodeRegions.Size = new System.Drawing.Size(611, 20);
        lblOmitCodeRegions.TabIndex = 19;
        lblOmitCodeRegions.Text = "Omit code regions for these preprocessor tokens (semi-colon delimited)";
        // 
        // lblAddToTopOfImplementationFilesExample
        // 
        lblAddToTopOfImplementationFilesExample.Location = new System.Drawing.Point(11, 122);
        lblAddToTopOfImplementationFilesExample.Name = "lblAddToTopOfImplementationFilesExample";
        lblAddToTopOfImplementationFilesExample.Size = new System.Drawing.Size(398, 20);
        lblAddToTopOfImplementationFilesExample.TabIndex = 17;
        lblAddToTopOfImplementationFilesExample.Text = "(e.g., #include statements or comments)";
        // 
        // txtAddToTopOfImplementationFiles
        // 
        txtAddToTopOfImplementationFiles.AcceptsReturn = true;
        txtAddToTopOfImplementationFiles.Location = new System.Drawing.Point(474, 96);
        txtAddToTopOfImplementationFiles.Multiline = true;
        txtAddToTopOfImplementationFiles.Name = "txtAddToTopOfImplementationFiles";
        txtAddToTopOfImplementationFiles.Size = new System.Drawing.Size(310, 72);
        txtAddToTopOfImplementationFiles.TabIndex = 18;
        // 
        // lblAddToTopOfImplementationFiles
        // 
        lblAddToTopOfImplementationFiles.Location = new System.Drawing.Point(11, 98);
        lblAddToTopOfImplementationFiles.Name = "lblAddToTopOfImplementationFiles";
        lblAddToTopOfImplementationFiles.Size = new System.Drawing.Size(419, 20);
        lblAddToTopOfImplementationFiles.TabIndex = 16;
        lblAddToTopOfImplementationFiles.Text = "Add to the top of all converted .cpp files";
        // 
        // lblAddToTopExample
        // 
        lblAddToTopExample.Location = new System.Drawing.Point(12, 38);
        lblAddToTopExample.Name = "lblAddToTopExample";
        lblAddToTopExample.Size = new System.Drawing.Size(397, 20);
        lblAddToTopExample.TabIndex = 14;
        lblAddToTopExample.Text = "(e.g., #include statements or comments)";
        // 
        // txtAddToTopOfFiles
        // 
        txtAddToTopOfFiles.AcceptsReturn = true;
        txtAddToTopOfFiles.Location = new System.Drawing.Point(475, 12);
        txtAddToTopOfFiles.Multiline = true;
        txtAddToTopOfFiles.Name = "txtAddToTopOfFiles";
        txtAddToTopOfFiles.Size = new System.Drawing.Size(310, 72);
        txtAddToTopOfFiles.TabIndex = 15;
        // 
        // lblAddToTopOfFiles
        // 
        lblAddToTopOfFiles.Location = new System.Drawing.Point(12, 14);
        lblAddToTopOfFiles.Name = "lblAddToTopOfFiles";
        lblAddToTopOfFiles.Size = new System.Drawing.Size(430, 20);
        lblAddToTopOfFiles.TabIndex = 13;
        lblAddToTopOfFiles.Text = "Add to the top of all converted header files";
        // 
        // frmAdditionsAndOmissions
        // 
        AcceptButton = cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        CancelButton = cmdCancel;
        this.ClientSize = new System.Drawing.Size(827, 331);
        this.Controls.Add(panel1);
        this.Controls.Add(cmdCancel);
        this.Controls.Add(cmdOK);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        this.Name = "frmAdditionsAndOmissions";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        this.ResumeLayout(false);
    }
}
