/*
 * Shows and edits the conversion-message settings: three prefix strings and which messages are
 * enabled. The constructor copies the current prefixes from Options.MessagePrefixes. It then fills
 * a checked list from Messages.AllMessages, checking each entry that Messages.IsMessageInList
 * reports. The select-all and select-none buttons only rebuild the list, and nothing is written
 * until OK stores the prefixes and one setting per listed message. The window size is saved
 * whenever the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal class frmMessageActivation : DorbevoCopyrightForm
{
    public frmMessageActivation()
    {
        InitializeComponent();

        Text = "Conversion Message Options";

        WindowSettings.RestoreSize(this);

        txtNotePrefix.Text = Options.MessagePrefixes.NotePrefix;
        txtNotePrefix.SelectionStart = 0;
        txtWarningPrefix.Text = Options.MessagePrefixes.WarningPrefix;
        txtToDoPrefix.Text = Options.MessagePrefixes.TaskPrefix;

        // Each entry carries its ConversionNote key, so cmdOK_Click can still find the key after
        // the list has been sorted by display text.
        foreach (KeyValuePair<ConversionNote, global::MessageItem> entry in Messages.AllMessages)
            messageList.Items.Add(new MessageItem(entry.Value, entry.Key), Messages.IsMessageInList(entry.Key));
        messageList.Sorted = true;
    }

    private void cmdMessagesDisplayAll_Click(object sender, EventArgs e)
    {
        // The list is rebuilt with every check set the same way rather than toggled in place;
        // these choices are lost unless OK is pressed.
        messageList.Items.Clear();
        foreach (KeyValuePair<ConversionNote, global::MessageItem> entry in Messages.AllMessages)
            messageList.Items.Add(new MessageItem(entry.Value, entry.Key), true);
        messageList.Sorted = true;
    }

    private void cmdMessagesDisplayNone_Click(object sender, EventArgs e)
    {
        messageList.Items.Clear();
        foreach (KeyValuePair<ConversionNote, global::MessageItem> entry in Messages.AllMessages)
            messageList.Items.Add(new MessageItem(entry.Value, entry.Key), false);
        messageList.Sorted = true;
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        Options.MessagePrefixes.NotePrefix = txtNotePrefix.Text;
        Options.MessagePrefixes.WarningPrefix = txtWarningPrefix.Text;
        Options.MessagePrefixes.TaskPrefix = txtToDoPrefix.Text;

        // Checked entries have their stored setting removed and unchecked entries are stored as
        // false, so every message in the list ends up with a definite state.
        foreach (object listItem in messageList.Items)
        {
            MessageItem item = (MessageItem)listItem;
            if (messageList.CheckedItems.Contains(listItem))
                TorbeLio.RemoveMessageSetting(global::MessageItem.GetSettingKey(item.Key));
            else
                TorbeLio.SetMessageSetting(global::MessageItem.GetSettingKey(item.Key), false);
        }

        // The OK button has no DialogResult set in the designer, so the result is assigned here
        // before closing.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // The designer gives this button DialogResult.Cancel, so the caller sees a cancel and no
        // settings are written.
        Close();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);

        // Runs on every close, whether by OK, Cancel or the title bar.
        WindowSettings.SaveSize(this);
    }

    protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        Common.ShowHelp("conversion-message-options");
        // Cancelling keeps the form from switching into its built-in help mode after the help
        // topic has been shown.
        e.Cancel = true;
    }

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;

    private Button cmdCancel;
    private Button cmdOK;
    private Panel panel1;
    private Label label1;
    private TextBox txtNotePrefix;
    private Label label2;
    private TextBox txtWarningPrefix;
    private Label label3;
    private TextBox txtToDoPrefix;
    private CheckedListBox messageList;
    private Button cmdMessagesDisplayAll;
    private Button cmdMessagesDisplayNone;
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        cmdCancel = new Button();
        cmdOK = new Button();
        panel1 = new Panel();
        messageList = new CheckedListBox();
        label3 = new Label();
        txtToDoPrefix = new TextBox();
        label2 = new Label();
        txtWarningPrefix = new TextBox();
        label1 = new Label();
        txtNotePrefix = new TextBox();
        cmdMessagesDisplayNone = new Button();
        cmdMessagesDisplayAll = new Button();
        panel1.SuspendLayout();
        SuspendLayout();
        // 
        // cmdCancel
        // 
        cmdCancel.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(558, 389);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 12;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += cmdCancel_Click;
        // 
        // cmdOK
        // 
        cmdOK.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
        cmdOK.Location = new System.Drawing.Point(463, 389);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 11;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += cmdOK_Click;
        // 
        // Panel1
        // 
        panel1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        panel1.BackColor = System.Drawing.SystemColors.Window;
        panel1.BorderStyle = BorderStyle.FixedSingle;
        panel1.Controls.Add(messageList);
        panel1.Controls.Add(label3);
        panel1.Controls.Add(txtToDoPrefix);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(txtWarningPrefix);
        panel1.Controls.Add(label1);
        panel1.Controls.Add(txtNotePrefix);
        panel1.Controls.Add(cmdMessagesDisplayNone);
        panel1.Controls.Add(cmdMessagesDisplayAll);
        panel1.Location = new System.Drawing.Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(633, 363);
        panel1.TabIndex = 0;
        // 
        // MessageList
        // 
        messageList.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) 
            | AnchorStyles.Right);
        messageList.CheckOnClick = true;
        messageList.FormattingEnabled = true;
        messageList.Location = new System.Drawing.Point(12, 119);
        messageList.Name = "MessageList";
        messageList.Size = new System.Drawing.Size(608, 191);
        messageList.TabIndex = 16;
        // 
        // Label3
        // 
        label3.Location = new System.Drawing.Point(12, 82);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(152, 20);
        label3.TabIndex = 14;
        label3.Text = "ToDo prefix:";
        // 
        // txtToDoPrefix
        // 
        txtToDoPrefix.Location = new System.Drawing.Point(170, 80);
        txtToDoPrefix.Name = "txtToDoPrefix";
        txtToDoPrefix.Size = new System.Drawing.Size(281, 22);
        txtToDoPrefix.TabIndex = 15;
        // 
        // Label2
        // 
        label2.Location = new System.Drawing.Point(12, 48);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(152, 20);
        label2.TabIndex = 12;
        label2.Text = "Warning prefix:";
        // 
        // txtWarningPrefix
        // 
        txtWarningPrefix.Location = new System.Drawing.Point(170, 46);
        txtWarningPrefix.Name = "txtWarningPrefix";
        txtWarningPrefix.Size = new System.Drawing.Size(281, 22);
        txtWarningPrefix.TabIndex = 13;
        // 
        // Label1
        // 
        label1.Location = new System.Drawing.Point(12, 14);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(152, 20);
        label1.TabIndex = 10;
        label1.Text = "Note prefix:";
        // 
        // txtNotePrefix
        // 
        txtNotePrefix.Location = new System.Drawing.Point(170, 12);
        txtNotePrefix.Name = "txtNotePrefix";
        txtNotePrefix.Size = new System.Drawing.Size(281, 22);
        txtNotePrefix.TabIndex = 11;
        // 
        // cmdMessagesDisplayNone
        // 
        cmdMessagesDisplayNone.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
        cmdMessagesDisplayNone.Location = new System.Drawing.Point(137, 318);
        cmdMessagesDisplayNone.Name = "cmdMessagesDisplayNone";
        cmdMessagesDisplayNone.Size = new System.Drawing.Size(120, 32);
        cmdMessagesDisplayNone.TabIndex = 18;
        cmdMessagesDisplayNone.Text = "Select &None";
        cmdMessagesDisplayNone.UseVisualStyleBackColor = true;
        cmdMessagesDisplayNone.Click += cmdMessagesDisplayNone_Click;
        // 
        // cmdMessagesDisplayAll
        // 
        cmdMessagesDisplayAll.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
        cmdMessagesDisplayAll.Location = new System.Drawing.Point(12, 318);
        cmdMessagesDisplayAll.Name = "cmdMessagesDisplayAll";
        cmdMessagesDisplayAll.Size = new System.Drawing.Size(120, 32);
        cmdMessagesDisplayAll.TabIndex = 17;
        cmdMessagesDisplayAll.Text = "Select &All";
        cmdMessagesDisplayAll.UseVisualStyleBackColor = true;
        cmdMessagesDisplayAll.Click += cmdMessagesDisplayAll_Click;
        // 
        // frmMessageActivation
        // 
        AcceptButton = cmdOK;
        AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(662, 432);
        Controls.Add(panel1);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(501, 400);
        Name = "frmMessageActivation";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "<set at runtime>";
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Shadows the global MessageItem, which is why the rest of the form writes global:: for that
    /// type; ToString supplies the text the list displays and sorts by.
    /// </summary>
    private class MessageItem
    {
        public readonly global::MessageItem Value;

        public readonly ConversionNote Key;

        public MessageItem(global::MessageItem value, ConversionNote key)
        {
            Value = value;
            Key = key;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
