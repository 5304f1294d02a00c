using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal class frmRemainingMessages : FormWithWindowState
{
	private readonly ListViewColumnSizer _lsvExceptionExtraMessagesColumnSizer;
	private bool _blnShown;

	private System.ComponentModel.Container components;
	private ColumnHeader colFile;
	private ColumnHeader colLineNumber;
	private ColumnHeader colMessage;
	private ListView lsvMessages;
	private Button cmdOutputToFile;
	private Button cmdClose;

	/// <summary>
	/// strMessages holds file paths; blnNoErrors is true only when no matching line was found in
	/// any of them.
	/// </summary>
	public frmRemainingMessages(List<string> strMessages, out bool blnNoErrors)
	{
		InitializeComponent();

		this._lsvExceptionExtraMessagesColumnSizer = new ListViewColumnSizer(this.lsvMessages, this);

		for (var intCounter = 0; intCounter < strMessages.Count; ++intCounter)
		{
			string strComments;
			FileHandler.ReadAllText(strMessages[intCounter], out strComments);

			var astrComments = StringUtility.Split(strComments);
			for (var intCommentsCounter = 0; intCommentsCounter < astrComments.Length; ++intCommentsCounter)
			{
				if (StringUtility.StartsWith(astrComments[intCommentsCounter], 0, MessageForType.COMMENT_SYMBOL, true, true, true))
				{
					if (StringUtils.IndexOf(astrComments[intCommentsCounter], Options.TaskComments.TodoPrefix) > -1 || StringUtils.IndexOf(astrComments[intCommentsCounter], Options.TaskComments.FixmePrefix) > -1 || StringUtils.IndexOf(astrComments[intCommentsCounter], Options.TaskComments.HackPrefix) > -1)
					{
						var lvi = new ListViewItem(strMessages[intCounter]);
						var intLineNumber = intCommentsCounter + 1;
						lvi.SubItems.Add(intLineNumber.ToString());
						// A trailing carriage return left over from the split is removed before
						// the remaining whitespace is trimmed.
						lvi.SubItems.Add(astrComments[intCommentsCounter].TrimEnd(new char[] {'\r'}).Trim());
						this.lsvMessages.Items.Add(lvi);
					}
				}
			}
		}

		blnNoErrors = this.lsvMessages.Items.Count == 0;
	}

	private void cmdCloseExtraMessages_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void cmdExportExtraMessages_Click(object sender, EventArgs e)
	{
		// An empty path means nothing was chosen, and no file is written.
		var strPath = FilePicker.PickSaveFile("Save Conversion Messages", "Log Files (*.txt)|*.txt|All Files (*.*)|*.*", ".txt", "", "", this);
		if (strPath.Length > 0)
		{
			var strContents = "";
			// The column header texts serve as labels, so each item is written as, for example,
			// "File: path", "Line Number: 3", "Message: text", followed by a dashed separator
			// line.
			var strChosenFile = this.lsvMessages.Columns[0].Text;
			var strChosenLine = this.lsvMessages.Columns[1].Text;
			var strChosenMessage = this.lsvMessages.Columns[2].Text;
			foreach (ListViewItem lvi in this.lsvMessages.Items)
			{
				strContents = strContents + strChosenFile + ": " + lvi.SubItems[0].Text + "\r\n" + strChosenLine + ": " + lvi.SubItems[1].Text + "\r\n" + strChosenMessage + ": " + lvi.SubItems[2].Text + "\r\n--------------------------------------------------------------------------------------\r\n";
			}
			FileHandler.WriteAllText(strPath, strContents, System.Text.Encoding.UTF8);
		}
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		this._blnShown = true;
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		// Resizes that happen before the form is shown skip column sizing; OnLoad does the first
		// sizing.
		if (this._blnShown)
		{
			if (this._lsvExceptionExtraMessagesColumnSizer != null)
			{
				this._lsvExceptionExtraMessagesColumnSizer.ResizeColumns();
			}
			this.Invalidate();
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		if (this._lsvExceptionExtraMessagesColumnSizer != null)
		{
			this._lsvExceptionExtraMessagesColumnSizer.ResizeColumns();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.lsvMessages = new ListView();
		this.colFile = new ColumnHeader();
		this.colLineNumber = new ColumnHeader();
		this.colMessage = new ColumnHeader();
		this.cmdOutputToFile = new Button();
		this.cmdClose = new Button();
		this.SuspendLayout();
		//
		// lsvMessages
		//
		this.lsvMessages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lsvMessages.Columns.AddRange(new ColumnHeader[] {this.colFile, this.colLineNumber, this.colMessage});
		this.lsvMessages.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.lsvMessages.HideSelection = false;
		this.lsvMessages.Location = new Point(15, 15);
		this.lsvMessages.MultiSelect = false;
		this.lsvMessages.Name = "lsvMessages";
		this.lsvMessages.Size = new Size(719, 334);
		this.lsvMessages.Sorting = SortOrder.Ascending;
		this.lsvMessages.TabIndex = 0;
		this.lsvMessages.UseCompatibleStateImageBehavior = false;
		this.lsvMessages.View = View.Details;
		//
		// colFile
		//
		this.colFile.Text = "File";
		this.colFile.Width = 295;
		//
		// colLineNumber
		//
		this.colLineNumber.Text = "Line Number";
		this.colLineNumber.Width = 90;
		//
		// colMessage
		//
		this.colMessage.Text = "Message";
		this.colMessage.Width = 325;
		//
		// cmdOutputToFile
		//
		this.cmdOutputToFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdOutputToFile.Location = new Point(499, 361);
		this.cmdOutputToFile.Name = "cmdOutputToFile";
		this.cmdOutputToFile.Size = new Size(140, 32);
		this.cmdOutputToFile.TabIndex = 32;
		this.cmdOutputToFile.Text = "&Output to File...";
		this.cmdOutputToFile.UseVisualStyleBackColor = true;
		this.cmdOutputToFile.Click += new EventHandler(this.cmdExportExtraMessages_Click);
		//
		// cmdClose
		//
		this.cmdClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdClose.DialogResult = DialogResult.Cancel;
		this.cmdClose.Location = new Point(644, 361);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new Size(90, 32);
		this.cmdClose.TabIndex = 33;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new EventHandler(this.cmdCloseExtraMessages_Click);
		//
		// frmRemainingMessages
		//
		this.AutoScaleDimensions = new SizeF(120F, 120F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new Size(749, 406);
		this.Controls.Add(this.cmdOutputToFile);
		this.Controls.Add(this.cmdClose);
		this.Controls.Add(this.lsvMessages);
		this.MinimizeBox = false;
		this.MinimumSize = new Size(405, 195);
		this.Name = "frmRemainingMessages";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Remaining Conversion Messages";
		this.ResumeLayout(false);
	}
}
