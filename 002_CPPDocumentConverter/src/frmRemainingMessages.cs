/// <summary>
/// A resizable dialog that scans a list of converted files for comment lines containing any of the
/// three configured message tags. Each hit is listed as file path, 1-based line number and trimmed
/// line text. The constructor returns through noMessages whether nothing matched, so the caller can
/// decide not to show the dialog. The list can be saved as a text log. Columns are resized on load
/// and on every resize after the form is first shown.
/// </summary>
internal class frmRemainingMessages : BaseForm {
    private readonly ListViewColumnResizer listViewResizer;
    /// <summary>
    /// This stays false until OnShown, so resize events raised during construction and initial
    /// layout do not resize the columns.
    /// </summary>
    private bool isShown;
    private System.ComponentModel.Container components;
    private System.Windows.Forms.ColumnHeader colFile;
    private System.Windows.Forms.ColumnHeader colLineNumber;
    private System.Windows.Forms.ColumnHeader colMessage;
    private System.Windows.Forms.ListView lsvMessages;
    private System.Windows.Forms.Button cmdOutputToFile;
    private System.Windows.Forms.Button cmdClose;
    public frmRemainingMessages(System.Collections.Generic.List<string> files, out bool noMessages) {
        InitializeComponent();
        // The list stretches with the form, and both buttons stay pinned to its bottom-right
        // corner.
        lsvMessages.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        cmdOutputToFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        listViewResizer = new ListViewColumnResizer(lsvMessages, this);
        for (int fileIndex = 0; fileIndex < files.Count; fileIndex++) {
            string contents;
            FileHelper.ReadFile(files[fileIndex], out contents);
            string[] lines = CodeLineParser.SplitLines(contents);
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
                // Only lines recognised as comments for App.TargetSyntax are checked. Tag matching
                // ignores case, and a line counts if any one of the three tags occurs in it.
                if (CodeLineParser.IsCommentLine(lines[lineIndex], 0, App.TargetSyntax, true, true, true)) {
                    if (StringHelper.IndexOfIgnoreCase(lines[lineIndex], Options.Instance.FirstMessageTag) > -1 || StringHelper.IndexOfIgnoreCase(lines[lineIndex], Options.Instance.SecondMessageTag) > -1 || StringHelper.IndexOfIgnoreCase(lines[lineIndex], Options.Instance.ThirdMessageTag) > -1) {
                        System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(files[fileIndex]);
                        // lineIndex is zero-based, so the first line of a file is reported as 1.
                        int lineNumber = lineIndex + 1;
                        item.SubItems.Add(lineNumber.ToString());
                        item.SubItems.Add(lines[lineIndex].TrimEnd(new char[] { '\r' }).Trim());
                        lsvMessages.Items.Add(item);
                    }
                }
            }
        }
        // This is true when no line matched, which includes an empty files list.
        noMessages = lsvMessages.Items.Count == 0;
    }
    private void cmdClose_Click(object sender, System.EventArgs e) {
        Close();
    }
    private void cmdOutputToFile_Click(object sender, System.EventArgs e) {
        // An empty file name means the save prompt was dismissed, and nothing is written.
        string fileName = UiHelper.PromptSaveFileName("Save Conversion Messages", "Log Files (*.txt)|*.txt|All Files (*.*)|*.*", ".txt", "", "", this);
        if (fileName.Length > 0) {
            string output = "";
            string fileHeader = lsvMessages.Columns[0].Text;
            string lineNumberHeader = lsvMessages.Columns[1].Text;
            string messageHeader = lsvMessages.Columns[2].Text;
            foreach (System.Windows.Forms.ListViewItem item in lsvMessages.Items) {
                // Each item becomes three "Header: value" lines followed by a dashed separator,
                // for example "File: a.h", then "Line Number: 12", then "Message: …". The headers
                // are taken from the column texts.
                output = output + fileHeader + ": " + item.SubItems[0].Text + "\r\n" + lineNumberHeader + ": " + item.SubItems[1].Text + "\r\n" + messageHeader + ": " + item.SubItems[2].Text + "\r\n--------------------------------------------------------------------------------------\r\n";
            }
            // With no items the output is empty, so an empty file is still written.
            FileHelper.WriteFile(fileName, output, System.Text.Encoding.UTF8);
        }
    }
    protected override void OnShown(System.EventArgs e) {
        base.OnShown(e);
        isShown = true;
    }
    protected override void OnResize(System.EventArgs e) {
        base.OnResize(e);
        if (isShown) {
            if (listViewResizer != null) {
                listViewResizer.ResizeColumns();
            }
            this.Invalidate();
        }
    }
    /// <summary>
    /// Columns are fitted once on load. Later resizing is handled in OnResize only after the form
    /// has been shown.
    /// </summary>
    protected override void OnLoad(System.EventArgs e) {
        base.OnLoad(e);
        if (listViewResizer != null) {
            listViewResizer.ResizeColumns();
        }
    }
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        lsvMessages = new System.Windows.Forms.ListView();
        colFile = new System.Windows.Forms.ColumnHeader();
        colLineNumber = new System.Windows.Forms.ColumnHeader();
        colMessage = new System.Windows.Forms.ColumnHeader();
        cmdOutputToFile = new System.Windows.Forms.Button();
        cmdClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lsvMessages
        // 
        lsvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { colFile, colLineNumber, colMessage });
        lsvMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        lsvMessages.Location = new System.Drawing.Point(15, 15);
        lsvMessages.MultiSelect = false;
        lsvMessages.Name = "lsvMessages";
        lsvMessages.Size = new System.Drawing.Size(719, 334);
        lsvMessages.Sorting = System.Windows.Forms.SortOrder.Ascending;
        lsvMessages.TabIndex = 0;
        lsvMessages.UseCompatibleStateImageBehavior = false;
        lsvMessages.View = System.Windows.Forms.View.Details;
        // 
        // File
        // 
        colFile.Text = "File";
        colFile.Width = 295;
        // 
        // Line Number
        // 
        colLineNumber.Text = "Line Number";
        colLineNumber.Width = 90;
        // 
        // Message
        // 
        colMessage.Text = "Message";
        colMessage.Width = 325;
        // 
        // cmdOutputToFile
        // 
        cmdOutputToFile.Location = new System.Drawing.Point(489, 361);
        cmdOutputToFile.Name = "cmdOutputToFile";
        cmdOutputToFile.Size = new System.Drawing.Size(140, 32);
        cmdOutputToFile.TabIndex = 32;
        cmdOutputToFile.Text = "&Output to File...";
        cmdOutputToFile.UseVisualStyleBackColor = true;
        cmdOutputToFile.Click += new System.EventHandler(cmdOutputToFile_Click);
        // 
        // cmdClose
        // 
        cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdClose.Location = new System.Drawing.Point(634, 361);
        cmdClose.Name = "cmdClose";
        cmdClose.Size = new System.Drawing.Size(100, 32);
        cmdClose.TabIndex = 33;
        cmdClose.Text = "Close";
        cmdClose.UseVisualStyleBackColor = true;
        cmdClose.Click += new System.EventHandler(cmdClose_Click);
        // 
        // frmRemainingMessages
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        CancelButton = cmdClose;
        this.ClientSize = new System.Drawing.Size(749, 406);
        this.Controls.Add(cmdOutputToFile);
        this.Controls.Add(cmdClose);
        this.Controls.Add(lsvMessages);
        MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(405, 195);
        this.Name = "frmRemainingMessages";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Remaining Conversion Messages";
        this.ResumeLayout(false);
    }
}
